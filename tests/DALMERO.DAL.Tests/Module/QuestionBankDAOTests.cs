/*
 * Exercises QuestionBankDAO's question modes, system codes, elements and options, exam paper
 * sorting, editions and exam plans. Tests seed modes, codes, papers and plan rows through their
 * DAOs under fresh GUID keys, then read the DataSet tables the DAO builds. Several lookups take
 * raw filter and order text or follow ids across tables, so each test creates the chain of linked
 * rows a query walks: plan mode to exam, mode to questions, question mode to knowledge codes. The
 * last test ends by deleting the plan mode and checking that the exam no longer finds it.
 */
using System;
using System.Data;
using DALMERO.DAL.Module;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class QuestionBankDAOTests
    {
        [Fact]
        public void ModeAndKeyListsGiveTheQuestionModesAndTheCodes()
        {
            WSUserInfo user = Rows.User();
            string type = Guid.NewGuid().ToString();
            Guid word = Guid.NewGuid(), line = Guid.NewGuid();
            MS69_QuestionModeDAO modes = new MS69_QuestionModeDAO(user);
            // Both modes share one fresh ModeType, so type-level lists must fold them into a
            // single entry.
            modes.Create(new MS69_QuestionModeInfo { TID = word, ModeName = "Word", ModeType = type, knowledge = "k", LinkUrl = "a" });
            modes.Create(new MS69_QuestionModeInfo { TID = line, ModeName = "Line", ModeType = type, knowledge = "k", LinkUrl = "b" });
            SCM01_SystemKeyInfoDAO keys = new SCM01_SystemKeyInfoDAO(user);
            keys.Create(new SCM01_SystemKeyInfoInfo { TID = Guid.NewGuid(), CodeCategory = type, Key = "2", Value = "child", Language = "CN", IsEnabled = 1, sort = 1 });
            keys.Create(new SCM01_SystemKeyInfoInfo { TID = Guid.NewGuid(), CodeCategory = type, Key = "1", Value = "top", Language = "CN", IsEnabled = 1, sort = 2 });
            // Rows.Get runs the update with the type as @p0, making key "2" a child of key "1".
            Rows.Get("update SCM01_SystemKeyInfo set ParentID='1' where CodeCategory=@p0 and [Key]='2'", type);
            Rows.Insert("MS77_ExamPlanModeInfo", new { TID = Guid.NewGuid(), Name = type, ntype = 1, IsDelete = 0 });
            QuestionBankDAO dao = new QuestionBankDAO(user);

            // Table 0 of the mode list gives one row per ModeType, while table 1 lists each mode.
            Assert.Single(Array.FindAll(Rows.Column(dao.GetQuestionModeList(), "ModeType"), t => t == type));
            Assert.Contains(line.ToString(), Rows.Column(dao.GetQuestionModeList(), "TID", 1));
            // The filter text carries an order clause too, so LinkUrl b sorts before a.
            Assert.Equal(new[] { "Line", "Word" }, Rows.Column(dao.GetQuestionModeByType(" and ModeType='" + type + "' order by LinkUrl desc"), "ModeName"));
            // Exam question types are named as the mode type, a dash, then the mode name.
            Assert.Equal(new[] { type + "—Line", type + "—Word" }, Array.FindAll(Rows.Column(dao.GetExamQsType(), "ModeName"), n => n.StartsWith(type)));
            DataSet codes = dao.GetQsCommonType(type);
            // Table 0 keeps only top-level codes; table 1 holds every code of the category ordered
            // by sort, child (1) before top (2).
            Assert.Equal(new[] { "top" }, Rows.Column(codes, "Value"));
            Assert.Equal(new[] { "child", "top" }, Rows.Column(codes, "Value", 1));
            Assert.Single(Array.FindAll(Rows.Column(dao.GetEleQsModeType(), "ModeType"), t => t == type));
            Assert.Contains(type, Rows.Column(dao.GetExamMode(), "ModeName"));
        }

        [Fact]
        public void ElementsAndOptionsAreReadByTitleAndParent()
        {
            WSUserInfo user = Rows.User();
            string title = Guid.NewGuid().ToString();
            for (int i = 0; i < 2; i++)
            {
                // Two elements share a title and two options share that title as ParentID.
                new MS70_Questions_ElementDAO(user).Create(new MS70_Questions_ElementInfo { TID = Guid.NewGuid(), EN_Title = title, CN_Title = "cn" });
                new MS71_QuestionsBankDAO(user).Create(new MS71_QuestionsBankInfo { TID = Guid.NewGuid(), ParentID = title, OptionCode = "o" + i });
            }
            QuestionBankDAO dao = new QuestionBankDAO(user);

            // One row comes back even though two elements carry the title.
            Assert.Equal(title, Rows.Single(dao.GetElementForCheck(" and EN_Title='" + title + "'").Tables[0])["EN_Title"]);
            Assert.Equal(2, dao.GetQsOptionByPID(title).Tables[0].Rows.Count);
        }

        [Fact]
        public void ExamPaperSortsAndEditionsAreRead()
        {
            WSUserInfo user = Rows.User();
            string exam = Guid.NewGuid().ToString();
            Guid last = Guid.NewGuid();
            TS72_01_ExamDetailDAO details = new TS72_01_ExamDetailDAO(user);
            details.Create(new TS72_01_ExamDetailInfo { TID = Guid.NewGuid(), ExamID = exam, sort = 3 });
            details.Create(new TS72_01_ExamDetailInfo { TID = last, ExamID = exam, sort = 5 });
            MS73_ExamPaper_EditionDAO editions = new MS73_ExamPaper_EditionDAO(user);
            editions.Create(new MS73_ExamPaper_EditionInfo { TID = Guid.NewGuid(), ECode = exam, EName = "Book", Language = "CN", ImgUrl = "i" });
            editions.Create(new MS73_ExamPaper_EditionInfo { TID = Guid.NewGuid(), ECode = exam + "1", EName = "Unit", Language = "CN", ParentID = exam });
            QuestionBankDAO dao = new QuestionBankDAO(user);

            // The highest sort of the exam's details is 5.
            Assert.Equal(5, Convert.ToInt32(dao.GetMaxSort(exam).Tables[0].Rows[0][0]));
            // The detail with sort 5 ranks second after sort 3, giving rn 2.
            Assert.Equal(2, Convert.ToInt32(dao.GetThisSort(last.ToString()).Tables[0].Rows[0]["rn"]));
            DataSet all = dao.GetEditionList();
            Assert.Contains(exam, Rows.Column(all, "ECode"));
            Assert.Contains(exam + "1", Rows.Column(all, "ECode", 1));
            // Only the edition whose ParentID is the exam code counts as next.
            Assert.Equal(new[] { "Unit" }, Rows.Column(dao.GetNextEditionList(exam), "EName"));
        }

        [Fact]
        public void ExamPlansGiveTheirModesQuestionsAndExamsAndLetTheExamGo()
        {
            WSUserInfo user = Rows.User();
            Guid exam = Guid.NewGuid(), mode = Guid.NewGuid(), qsMode = Guid.NewGuid();
            string plan = Guid.NewGuid().ToString(), examId = exam.ToString(), modeId = mode.ToString(), qsModeId = qsMode.ToString();
            new MS72_ExamPaperDAO(user).Create(new MS72_ExamPaperInfo { TID = exam, TestName = "Test", ExamCode = "E1" });
            new TS76_01_ExamPlan_ModeDAO(user).Create(new TS76_01_ExamPlan_ModeInfo { TID = mode, PlanID = plan, ModeName = "M", ExamID = examId, ExamCode = "E1" });
            // PlanNum 4 is what the plan lookup later returns for this mode's question type.
            new TS76_02_ExamPlan_DetailDAO(user).Create(new TS76_02_ExamPlan_DetailInfo { TID = Guid.NewGuid(), ModeID = modeId, QsTypeID = qsModeId, PlanNum = 4 });
            new TS76_03_PlanDetail_QsInfoDAO(user).Create(new TS76_03_PlanDetail_QsInfoInfo { TID = Guid.NewGuid(), ModeID = modeId, QsMode = qsModeId, QsID = "q1" });
            new MS69_QuestionModeDAO(user).Create(new MS69_QuestionModeInfo { TID = qsMode, ModeName = "Word", ModeType = "T" });
            // The question is counted for edition "ed" because that value is one of its
            // comma-separated edition_type entries.
            new MS71_QuestionsBankDAO(user).Create(new MS71_QuestionsBankInfo { TID = Guid.NewGuid(), ele_Mode = "题干", Qs_Mode = qsModeId, edition_type = "a,ed,b" });
            new TS72_01_ExamDetailDAO(user).Create(new TS72_01_ExamDetailInfo { TID = Guid.NewGuid(), ExamID = examId, OriginalQsCode = "q1" });
            Rows.Insert("TS69_01_Knowledge", new { ModeID = qsModeId, KCode = plan, IsDelete = 0 });
            new MS76_ExamPlanDAO(user).Create(new MS76_ExamPlanInfo { TID = Guid.NewGuid(), Name = "late", Range = plan + "b", PlanType = "p" });
            new MS76_ExamPlanDAO(user).Create(new MS76_ExamPlanInfo { TID = Guid.NewGuid(), Name = "early", Range = plan + "a", PlanType = "p" });
            QuestionBankDAO dao = new QuestionBankDAO(user);

            Assert.Equal("Test", dao.GetPlanExamTable(modeId).Tables[0].Rows[0]["ExamName"]);
            Assert.Equal(4, dao.GetQsTypeListForUpdate(plan).Tables[0].Rows[0]["PlanNum"]);
            DataSet num = dao.GetQsNumByMode(modeId, "ed", qsModeId);
            // QsNum counts the one matching bank question; AddNum counts the one question already
            // added to the plan mode.
            Assert.Equal(new[] { 1, 1 }, new[] { Convert.ToInt32(num.Tables[0].Rows[0]["QsNum"]), Convert.ToInt32(num.Tables[0].Rows[0]["AddNum"]) });
            // Table 1 holds the knowledge codes of the question mode, here the plan id stored as
            // KCode.
            Assert.Equal(new[] { plan }, Rows.Column(num, "KCode", 1));
            Assert.Equal(new[] { "q1" }, Rows.Column(dao.GetQsForSyncExam(modeId), "QsID"));
            Assert.Equal(new[] { "q1" }, Rows.Column(dao.GetQsInExamForSyncExam(examId), "OriginalQsCode"));
            Assert.Equal(new[] { "early" }, Rows.Column(dao.GetPlanIsHasMode(plan, "p"), "Name"));
            Rows.Single(dao.GetPlanByExamIDForDelete(examId).Tables[0]);

            // Deleting by the mode id removes the mode that pointed at the exam, so the lookup by
            // exam id then finds nothing.
            dao.DeletePlanByExamID(modeId, null);
            Assert.Empty(dao.GetPlanByExamIDForDelete(examId).Tables[0].Rows);
        }
    }
}
