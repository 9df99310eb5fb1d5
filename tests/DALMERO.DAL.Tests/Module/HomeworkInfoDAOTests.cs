/*
 * Checks HomeworkInfoDAO's lookups: a submission by its code, with its class and summed score, the
 * school's integral rule, an exam's question types, and a course's module list in sort order. Each
 * test inserts its own rows under random ids so they can be told apart in the shared database.
 */
using System;
using System.Data;
using System.Linq;
using DALMERO.DAL.Module;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class HomeworkInfoDAOTests
    {
        [Fact]
        public void SubmissionIsFoundByCodeWithItsClassAndScore()
        {
            WSUserInfo user = Rows.User();
            string code = Guid.NewGuid().ToString("N"), student = Guid.NewGuid().ToString();
            // A random id above one million keeps this School_Homework row from colliding with
            // others in the shared database.
            int homework = new Random().Next(1000000, int.MaxValue);
            Rows.Insert("School_Homework", new { Homework_ID = homework, Class_ID = 31 });
            MS75_StudentExamingLogInfo log = new MS75_StudentExamingLogInfo { TID = Guid.NewGuid(), StudentID = student, HomeworkID = homework.ToString(), SubmitCode = code };
            new MS75_StudentExamingLogDAO(user).Create(log);
            foreach (int integral in new[] { 5, 7 })
            {
                new TS75_01_ExamDetailLogDAO(user).Create(new TS75_01_ExamDetailLogInfo { TID = Guid.NewGuid(), LogID = log.TID.ToString(), Integral = integral });
            }
            HomeworkInfoDAO dao = new HomeworkInfoDAO(user);

            Assert.Equal(log.TID.ToString(), dao.GetSubmitIDBySubmitCode(code).Tables[0].Rows.Cast<DataRow>().Single()["TID"].ToString());
            // The class comes from the School_Homework row whose Homework_ID matches the log's
            // HomeworkID.
            Assert.Equal(31, Convert.ToInt32(dao.GetHomeworkByCode(code, student).Tables[0].Rows.Cast<DataRow>().Single()["ClassID"]));
            Assert.Equal(new[] { 5, 7 }, dao.GetHomeworkByID(log.TID.ToString()).Tables[0].Select().Select(r => Convert.ToInt32(r["Integral"])).OrderBy(i => i));
            // The score sums the detail Integral values: 5 + 7 = 12.
            Assert.Equal(12, Convert.ToInt32(dao.GetScoreByID(log.TID.ToString()).Tables[0].Rows[0]["Integral"]));
        }

        [Fact]
        public void IntegralRuleAndQuestionTypesOfAnExam()
        {
            WSUserInfo user = Rows.User();
            Rows.Insert("School_Integral_Rule", new { SchoolId = user.SchoolID, FinishTest = 3 });
            MS72_ExamPaperInfo exam = new MS72_ExamPaperInfo { TID = Guid.NewGuid(), TestName = "Unit 1", ExamCode = Guid.NewGuid().ToString("N") };
            MS69_QuestionModeInfo mode = new MS69_QuestionModeInfo { TID = Guid.NewGuid(), ModeName = "听音选图" };
            new MS72_ExamPaperDAO(user).Create(exam);
            new MS69_QuestionModeDAO(user).Create(mode);
            new TS72_01_ExamDetailDAO(user).Create(new TS72_01_ExamDetailInfo { TID = Guid.NewGuid(), ExamID = exam.TID.ToString(), Qs_Mode = mode.TID.ToString() });
            HomeworkInfoDAO dao = new HomeworkInfoDAO(user);

            DataRow rule = dao.GetReportSetIntegral().Tables[0].Rows.Cast<DataRow>().Single();
            // FinishSpoken is not set by the insert and is expected to read 0.
            Assert.Equal("3/0", rule["FinishTest"] + "/" + rule["FinishSpoken"]);
            // The exam is found by its ExamCode. Its detail's Qs_Mode is a mode TID, which gives
            // ModeName beside the exam's TestName.
            DataRow type = dao.GetHomeworkQsType(exam.ExamCode).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("听音选图/Unit 1", type["ModeName"] + "/" + type["TestName"]);
        }

        [Fact]
        public void HomeworkPageListsTheCoursesModulesInSortOrder()
        {
            int course = new Random().Next(1000000, int.MaxValue);
            Rows.Insert("CMS_S_YOYO_Mode", new { Mode_Id = 2, Course_Id = course, Mode_Name = "Listen", Mode_Sort = 2 });
            Rows.Insert("CMS_S_YOYO_Mode", new { Mode_Id = 1, Course_Id = course, Mode_Name = "Read", Mode_Sort = 1 });
            // This module belongs to another course. Its Mode_Sort 0 would put it first if the
            // course filter let it through.
            Rows.Insert("CMS_S_YOYO_Mode", new { Mode_Id = 3, Course_Id = course - 1, Mode_Name = "Other", Mode_Sort = 0 });

            DataSet page = new HomeworkInfoDAO(Rows.User()).GetHomeworkPage(course.ToString());

            // Modules come back in Mode_Sort order, not insertion order.
            Assert.Equal(new[] { "Read", "Listen" }, page.Tables[0].Select().Select(r => r["Mode_Name"].ToString()));
        }
    }
}
