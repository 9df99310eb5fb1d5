/*
 * Tests that CMSManageDAO reads speaking course content, a study log and a report score from rows
 * put straight into the tables with Rows.Insert.
 */
using System;
using System.Data;
using System.Linq;
using DALMERO.DAL.Module;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class CMSManageDAOTests
    {
        [Fact]
        public void SpeakingContentStudyLogAndReportAreRead()
        {
            // One random integer from one million up serves as the course, content and report id
            // alike, keeping these rows apart from the integer keys of other tests in the same
            // file.
            int course = new Random().Next(1000000, int.MaxValue), report = course;
            string student = Guid.NewGuid().ToString(), user = "u" + course;
            Rows.Insert("SQ_Course_Content", new { Content_Id = course, Course_Id = course, Content_Mode = "speak" });
            Rows.Insert("SQ_Course_Content_Speaking", new { Speaking_Id = 1, Content_Id = course, Speaking_Sentence = "Good morning" });
            Rows.Insert("SQ_Course_Learning_Record", new { ReportId = report, StudentId = student, CourseId = course });
            Rows.Insert("SQ_Course_Learning_Report", new { ReportId = report, StudentID = student, Overall = 75m });
            Rows.Insert("SQ_Course_Learning_Record_Speaking", new { ReportId = report, Overall = 40m });
            Rows.Insert("SQ_Course_Learning_Record_Speaking", new { ReportId = report, Overall = 50m });
            Rows.Insert("Fenvobex_Student", new { StudentID = student, UserName = user });
            CMSManageDAO dao = new CMSManageDAO(Rows.User());

            Assert.Equal("Good morning", dao.GetByCourseID(course.ToString(), "speak").Rows.Cast<DataRow>().Single()["Speaking_Sentence"]);
            // The same course read in another content mode gives no rows.
            Assert.Empty(dao.GetByCourseID(course.ToString(), "read").Rows);
            DataSet log = dao.GetSpeckingLogInfo(report.ToString(), user);
            // Five tables are expected: the learning record, the report with Overall 75, and the
            // student found by user name. After those come 90 and 2, the sum (40 + 50) and the
            // count of the two speaking records.
            Assert.Equal(student + "/75/" + student + "/90/2", log.Tables[0].Rows[0]["StudentId"] + "/" + Convert.ToInt32(log.Tables[1].Rows[0]["Overall"])
                + "/" + log.Tables[2].Rows[0]["StudentID"] + "/" + Convert.ToInt32(log.Tables[3].Rows[0][0]) + "/" + log.Tables[4].Rows[0][0]);
            Assert.Equal(75m, dao.GetScoreInfo(report.ToString()).Tables[0].Rows.Cast<DataRow>().Single()["Overall"]);
        }
    }
}
