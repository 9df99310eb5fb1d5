/*
 * Checks TeacherDAO's class list for the user as class adviser, and its generic flag update on a
 * person-student row.
 */
using System;
using DALMERO.DAL.Module;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class TeacherDAOTests
    {
        [Fact]
        public void GetClassByPaListsTheAdvisersRunningClasses()
        {
            WSUserInfo user = Rows.User();
            // The two classes differ only in EndDate, 30 days ahead against yesterday. Only
            // "running" is expected, returned under the column ClassName.
            Rows.Insert("School_Class_Profile", new { Class_ID = "c-" + user.PersonID, Class_Name = "running", ClassPA = user.PersonID, EndDate = DateTime.Now.AddDays(30), IsDelete = 0, IsCommon = 0, Class_Status = "on" });
            Rows.Insert("School_Class_Profile", new { Class_ID = "e-" + user.PersonID, Class_Name = "ended", ClassPA = user.PersonID, EndDate = DateTime.Now.AddDays(-1), IsDelete = 0, IsCommon = 0, Class_Status = "on" });

            System.Data.DataRow row = Rows.Single(new TeacherDAO(user).GetClassByPa().Tables[0]);
            Assert.Equal("running", row["ClassName"]);
        }

        [Fact]
        public void SaveRemindSetsTheNamedFlagOnTheChosenRows()
        {
            WSUserInfo user = Rows.User();
            MS52_PersonServer_StudentDAO table = new MS52_PersonServer_StudentDAO(user);
            MS52_PersonServer_StudentInfo row = new MS52_PersonServer_StudentInfo { TID = Guid.NewGuid(), PersonID = user.PersonID, IsRemindAdd = 0 };
            table.Create(row);

            // SaveRemind takes a column name, a raw where condition and a value. Only the row
            // named by TID is expected to change, from 0 to 1.
            new TeacherDAO(user).SaveRemind("IsRemindAdd", "TID='" + row.TID + "'", 1, null);

            Assert.Equal(1, table.GetByID(row.TID).IsRemindAdd);
        }
    }
}
