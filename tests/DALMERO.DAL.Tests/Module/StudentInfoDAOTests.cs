/*
 * Checks three StudentInfoDAO methods, each on rows seeded for that test alone. They are the staff
 * list of a school, soft deletion of a student, and the export of a class's students.
 */
using System;
using System.Data;
using System.Linq;
using DALMERO.DAL.Module;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class StudentInfoDAOTests
    {
        [Fact]
        public void GetClassPaListListsTheSchoolsActiveStaffMatchingTheCondition()
        {
            WSUserInfo user = Rows.User();
            // The three contact persons isolate both filters. "Poff" matches the name condition
            // but is "off", and "Other" is "on" but fails 'P%'. Only the user's own row is
            // expected back.
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = user.PersonID, ClientId = user.SchoolID, Username = "pa", RealName = "Pa", AccountStatus = "on" });
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = "off", ClientId = user.SchoolID, Username = "off", RealName = "Poff", AccountStatus = "off" });
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = "other", ClientId = user.SchoolID, Username = "other", RealName = "Other", AccountStatus = "on" });

            // The condition is raw SQL appended to the query, using the alias p for the contact
            // person table.
            System.Data.DataRow row = Rows.Single(new StudentInfoDAO(user).GetClassPaList(" and p.RealName like 'P%'").Tables[0]);
            Assert.Equal(user.PersonID, row["PersonID"]);
        }

        [Fact]
        public void DeleteStuInfoMarksTheStudentDeletedAndTakesItOutOfItsClasses()
        {
            string student = Guid.NewGuid().ToString();
            // Status "A" is expected to become "D". The class link keeps its row and only has
            // IsDelete set to 1.
            Rows.Insert("Fenvobex_Student", new { StudentID = student, StudentStatus = "A" });
            Rows.Insert("School_Class_Student", new { ClassID = "c", StudentID = student, IsDelete = 0 });

            new StudentInfoDAO(Rows.User()).DeleteStuInfo(student, null);

            Assert.Equal("D", Rows.Get("select StudentStatus from Fenvobex_Student where StudentID=@p0", student)[0][0]);
            Assert.Equal(1, Rows.Get("select IsDelete from School_Class_Student where StudentID=@p0", student)[0][0]);
        }

        [Fact]
        public void ExportStudentByClassIDGivesTheClassesStudyingStudentsWithAgeAndRecommender()
        {
            // A random class id of at least 100000 keeps this test's class apart from others.
            // Next's upper bound is exclusive.
            int classID = new Random().Next(100000, int.MaxValue);
            string key = Guid.NewGuid().ToString();
            string recommender = "r" + key;
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = recommender, RealName = "推荐人" });
            Rows.Insert("Student_Order", new { OrderID = "o" + key, RecommendPersonID = recommender });
            // The birthday lies 8 years and 30 days back, so Age is expected as 8. The added 10
            // hours check that only the yyyy-MM-dd date is exported.
            Rows.Insert("Fenvobex_Student", new { StudentID = "s1" + key, StudentName = "小明", Sex = "male", Gardian2_Name = "妈妈", Gardian2_Tel = "139", Birthday = DateTime.Today.AddYears(-8).AddDays(-30).AddHours(10) });
            Rows.Insert("Fenvobex_Student", new { StudentID = "s2" + key, StudentName = "小红" });
            // Only s1 and s2 are expected in the export. s3 has StudyType 2, s4 has IsDelete 1,
            // and neither has a student row.
            Rows.Insert("School_Class_Student", new { Class_ID = classID, StudentID = "s1" + key, IsDelete = 0, StudyType = 1, OriginalOrderID = "o" + key });
            Rows.Insert("School_Class_Student", new { Class_ID = classID, StudentID = "s2" + key, IsDelete = 0, StudyType = 1 });
            Rows.Insert("School_Class_Student", new { Class_ID = classID, StudentID = "s3" + key, IsDelete = 0, StudyType = 2 });
            Rows.Insert("School_Class_Student", new { Class_ID = classID, StudentID = "s4" + key, IsDelete = 1, StudyType = 1 });

            DataSet data = new StudentInfoDAO(Rows.User()).ExportStudentByClassID(classID.ToString());

            string birthday = DateTime.Today.AddYears(-8).AddDays(-30).ToString("yyyy-MM-dd");
            // Sex "male" is expected as 男, and s2's unset Sex as 女. Its missing birthday, guardian
            // and recommender come out empty, because DBNull joins as empty text, and its Age is
            // 0. Sorting makes the check independent of row order.
            Assert.Equal(new[] { "小明 男 " + birthday + " 8 妈妈 139 推荐人", "小红 女  0   " },
                data.Tables[0].Select().Select(r => string.Join(" ", new[] { "StudentName", "Sex", "Birthday", "Age", "Gardian2_Name", "Gardian2_Tel", "RecommendPersonName" }.Select(c => r[c]))).OrderBy(s => s));
        }
    }
}
