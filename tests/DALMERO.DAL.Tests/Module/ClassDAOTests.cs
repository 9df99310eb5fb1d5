/*
 * Tests of ClassDAO on the rows of one school: the course and class types it lists, and the class
 * products it reads and marks deleted by product id. Each test creates its rows for the school of
 * a user from Rows.User(), and rows of other schools must stay out of the results.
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
    public class ClassDAOTests
    {
        [Fact]
        public void CourseAndClassTypesAreTheSchoolsOwn()
        {
            WSUserInfo user = Rows.User();
            Rows.Insert("School_Course_Type", new { SchoolID = user.SchoolID, TypeID = 2, TypeName = "英语" });
            // A course type of another school, which the Single below must not see.
            Rows.Insert("School_Course_Type", new { SchoolID = Rows.User().SchoolID, TypeID = 3, TypeName = "思维" });
            Rows.Insert("School_Class_Profile_Type", new { TypeID = 4, SchoolID = user.SchoolID, TypeName = "学期班" });
            ClassDAO dao = new ClassDAO(user);

            DataRow course = dao.GetCourseType().Tables[0].Rows.Cast<DataRow>().Single();
            // Key is expected to carry TypeID, and Value to carry TypeName.
            Assert.Equal("2:英语", course["Key"] + ":" + course["Value"]);
            DataRow type = dao.GetClassType().Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("4:学期班", type["Key"] + ":" + type["Value"]);
        }

        [Fact]
        public void PackageDeleteMarksEveryClassOfTheProductOnly()
        {
            WSUserInfo user = Rows.User();
            string product = Guid.NewGuid().ToString();
            MS06_ClassProductDAO products = new MS06_ClassProductDAO(user);
            // Two classes of the product and one class of another product, all marked as packages.
            foreach (string id in new[] { product, product, Guid.NewGuid().ToString() })
            {
                products.Create(new MS06_ClassProductInfo { TID = Guid.NewGuid(), ProductID = id, IsPackage = 1 });
            }

            new ClassDAO(user).DeletePackageByProductID(product, null);

            DataRowCollection rows = Rows.Get("select ProductID,IsDelete from MS06_ClassProduct where SchoolID=@p0 order by IsDelete", user.SchoolID);
            // Ordering by IsDelete puts the untouched row first. The row of the other product
            // stays at 0, and both rows of the product become 1.
            Assert.Equal(new[] { "0:False", "1:True", "1:True" }, rows.Cast<DataRow>().Select(r => r["IsDelete"] + ":" + (r["ProductID"].ToString() == product)));
        }

        [Fact]
        public void GetPackageByProductIDGivesTheLiveClassesOfTheProductWithTheirDates()
        {
            WSUserInfo user = Rows.User();
            string product = Guid.NewGuid().ToString();
            MS06_ClassProductDAO products = new MS06_ClassProductDAO(user);
            foreach (int classID in new[] { 1, 2 })
            {
                products.Create(new MS06_ClassProductInfo { TID = Guid.NewGuid(), ProductID = product, ClassID = classID, BeginDate = new DateTime(2026, 9, 1, 8, 0, 0), EndDate = new DateTime(2027, 1, 15, 23, 59, 59) });
            }
            MS06_ClassProductInfo deleted = new MS06_ClassProductInfo { TID = Guid.NewGuid(), ProductID = product, ClassID = 3 };
            products.Create(deleted);
            // A class of the product that is created and then deleted through the DAO; it must not
            // be listed.
            products.Delete(deleted);

            DataSet data = new ClassDAO(user).GetPackageByProductID(product);

            // Both dates are expected in year-month-day form with the time of day cut off. OrderBy
            // makes the check independent of row order.
            Assert.Equal(new[] { "1 2026-09-01 2027-01-15", "2 2026-09-01 2027-01-15" },
                data.Tables[0].Select().Select(r => r["ClassID"] + " " + r["BeginDate"] + " " + r["EndDate"]).OrderBy(s => s));
        }
    }
}
