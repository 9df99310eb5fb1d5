/*
 * Checks the LaudDAO lookups behind likes and shares. These find who owns a liked or shared
 * record, which class and score rule apply, and how many likes or shares exist. The file also
 * checks LaudDAO's logging of old-style credits and its post-with-parent lookup.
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
    public class LaudDAOTests
    {
        [Fact]
        public void RecordOwnerClassAndScoreRuleForLikesAndShares()
        {
            WSUserInfo user = Rows.User();
            // The RType stored with a like names the record's table in full, and the same text is
            // passed to the lookup.
            const string logTable = "WSchool.dbo.MS75_StudentExamingLog";
            // The report reuses the homework number, so the differing classes, 41 and 42, show
            // which table each lookup read.
            int homework = new Random().Next(1000000, int.MaxValue), report = homework;
            string student = Guid.NewGuid().ToString();
            Rows.Insert("School_Homework", new { Homework_ID = homework, Class_ID = 41 });
            MS75_StudentExamingLogInfo log = new MS75_StudentExamingLogInfo { TID = Guid.NewGuid(), StudentID = student, HomeworkID = homework.ToString() };
            new MS75_StudentExamingLogDAO(user).Create(log);
            // Score rules by name give 2 for '作业点赞' and 3 for '作业分享'. The like expects 2 and the
            // share expects 3.
            new MS11_SchoolScoreDAO(user).Create(new MS11_SchoolScoreInfo { TID = Guid.NewGuid(), ScoreName = "作业点赞", type = "common", Score = 2 });
            new MS11_SchoolScoreDAO(user).Create(new MS11_SchoolScoreInfo { TID = Guid.NewGuid(), ScoreName = "作业分享", type = "common", Score = 3 });
            new MS33_DoLaudDAO(user).Create(new MS33_DoLaudInfo { TID = Guid.NewGuid(), RecordID = log.TID.ToString(), RType = logTable, RCount = 1 });
            // The student's ClientId is the user's school, which the share lookup returns as
            // SchoolID.
            Rows.Insert("Fenvobex_Student", new { StudentID = Guid.Parse(student), ClientId = Guid.Parse(user.SchoolID) });
            Rows.Insert("SQ_Course_Learning_Report", new { ReportId = report, ClassID = 42, StudentID = student });
            new MS36_DoShareDAO(user).Create(new MS36_DoShareInfo { TID = Guid.NewGuid(), RecordID = report.ToString(), RType = "SQ_Course_Learning_Report" });
            LaudDAO dao = new LaudDAO(user);

            DataSet liked = dao.GetClassAndScoreByRecord(log.TID.ToString(), logTable);
            DataRow owner = liked.Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(student + "/41/2", owner["StudentID"] + "/" + owner["ClassID"] + "/" + owner["Score"]);
            // The second table counts likes on the record, which here is the single MS33_DoLaud
            // row.
            Assert.Equal(1, Convert.ToInt32(liked.Tables[1].Rows[0][0]));
            DataSet shared = dao.GetPersonShareInfo(student, report.ToString(), "SQ_Course_Learning_Report");
            Assert.Equal(user.SchoolID + "/3", shared.Tables[0].Rows[0]["SchoolID"] + "/" + shared.Tables[0].Rows[0]["Score"]);
            Assert.Equal(1, Convert.ToInt32(shared.Tables[1].Rows[0][0]));
            Assert.Equal(42, Convert.ToInt32(shared.Tables[2].Rows.Cast<DataRow>().Single()["ClassID"]));
        }

        [Fact]
        public void OldScoreIsLoggedWithTheDefaultOrGivenTitle()
        {
            string parent = Guid.NewGuid().ToString();
            LaudDAO dao = new LaudDAO(Rows.User());

            // Without a title the entry is logged as '作业点赞'. The overload with a title stores it
            // as given, apostrophe included.
            dao.SaveOldScore(parent, 2, "51", null);
            dao.SaveOldScore(parent, 3, "51", "作业分享", null);
            dao.SaveOldScore(parent, 4, "51", "Tom's 分享", null);

            // Rows are ordered by integral, so they line up with the three calls.
            DataRowCollection log = Rows.Get("select operate,integral,ClassID from Fenvobex_Student_Credits_Log where userId=@p0 order by integral", parent);
            Assert.Equal(new[] { "作业点赞/2/51", "作业分享/3/51", "Tom's 分享/4/51" }, log.Cast<DataRow>().Select(r => r["operate"] + "/" + r["integral"] + "/" + r["ClassID"]));
        }

        [Fact]
        public void OrgNoteIDGivesThePostAndItsParent()
        {
            WSUserInfo user = Rows.User();
            MS31_SchoolCommunityInfo post = new MS31_SchoolCommunityInfo { TID = Guid.NewGuid() };
            MS31_SchoolCommunityInfo reply = new MS31_SchoolCommunityInfo { TID = Guid.NewGuid(), ParentID = post.TID.ToString() };
            new MS31_SchoolCommunityDAO(user).Create(post);
            new MS31_SchoolCommunityDAO(user).Create(reply);

            // The expectation matches CommunityDAO's method of the same name: the reply first,
            // then its parent post.
            Assert.Equal(new[] { reply.TID.ToString(), post.TID.ToString() },
                new LaudDAO(user).GetOrgNoteID(reply.TID.ToString()).Rows.Cast<DataRow>().Select(r => r["TID"].ToString()));
        }
    }
}
