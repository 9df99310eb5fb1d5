/*
 * Checks ScoreDAO on one course (7) and one speaking report (700), seeded under fixed ids. It
 * reads the course's speaking content and the report's tables.
 */
using System.Data;
using DALMERO.DAL.Module;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class ScoreDAOTests
    {
        [Fact]
        public void TheSpeakingCourseAndItsReportAreRead()
        {
            // Both content rows belong to course 7, but only the "speak" one has a speaking
            // sentence. GetByCourseID for mode "speak" is expected to return that single row.
            Rows.Insert("SQ_Course_Content", new { Content_Id = 71, Course_Id = 7, Content_Mode = "speak" });
            Rows.Insert("SQ_Course_Content", new { Content_Id = 72, Course_Id = 7, Content_Mode = "read" });
            Rows.Insert("SQ_Course_Content_Speaking", new { Speaking_Id = 1, Content_Id = 71, Speaking_Sentence = "Hello" });
            Rows.Insert("SQ_Course_Learning_Record", new { ReportId = 700, StudentId = "s700", CourseId = 7 });
            Rows.Insert("SQ_Course_Learning_Report", new { ReportId = 700, Overall = 80m });
            Rows.Insert("SQ_Course_Learning_Record_Speaking", new { ReportId = 700, Overall = 60m });
            Rows.Insert("SQ_Course_Learning_Record_Speaking", new { ReportId = 700, Overall = 90m });
            Rows.Insert("Fenvobex_Student", new { StudentID = "s700", UserName = "u700" });
            ScoreDAO dao = new ScoreDAO(Rows.User());

            Assert.Equal("Hello", Rows.Single(dao.GetByCourseID("7", "speak"))["Speaking_Sentence"]);
            // GetSpeckingLogInfo is expected to return five tables in a fixed order: record,
            // report, student, a sum and a count.
            DataSet log = dao.GetSpeckingLogInfo("700", "u700");
            Assert.Equal("s700", log.Tables[0].Rows[0]["StudentId"]);
            Assert.Equal(80m, log.Tables[1].Rows[0]["Overall"]);
            Assert.Equal("s700", log.Tables[2].Rows[0]["StudentID"]);
            // The two speaking records give 60 + 90 = 150 and a count of 2. Convert is used
            // because the aggregate's column type is not fixed.
            Assert.Equal(150m, System.Convert.ToDecimal(log.Tables[3].Rows[0][0]));
            Assert.Equal(2, System.Convert.ToInt32(log.Tables[4].Rows[0][0]));
            Assert.Equal(80m, dao.GetScoreInfo("700").Tables[0].Rows[0]["Overall"]);
        }
    }
}
