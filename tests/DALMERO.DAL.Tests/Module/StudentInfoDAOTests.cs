using System;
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
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = user.PersonID, ClientId = user.SchoolID, Username = "pa", RealName = "Pa", AccountStatus = "on" });
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = "off", ClientId = user.SchoolID, Username = "off", RealName = "Poff", AccountStatus = "off" });
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = "other", ClientId = user.SchoolID, Username = "other", RealName = "Other", AccountStatus = "on" });

            System.Data.DataRow row = Rows.Single(new StudentInfoDAO(user).GetClassPaList(" and p.RealName like 'P%'").Tables[0]);
            Assert.Equal(user.PersonID, row["PersonID"]);
        }

        [Fact]
        public void DeleteStuInfoMarksTheStudentDeletedAndTakesItOutOfItsClasses()
        {
            string student = Guid.NewGuid().ToString();
            Rows.Insert("Fenvobex_Student", new { StudentID = student, StudentStatus = "A" });
            Rows.Insert("School_Class_Student", new { ClassID = "c", StudentID = student, IsDelete = 0 });

            new StudentInfoDAO(Rows.User()).DeleteStuInfo(student, null);

            Assert.Equal("D", Rows.Get("select StudentStatus from Fenvobex_Student where StudentID=@p0", student)[0][0]);
            Assert.Equal(1, Rows.Get("select IsDelete from School_Class_Student where StudentID=@p0", student)[0][0]);
        }
    }
}
