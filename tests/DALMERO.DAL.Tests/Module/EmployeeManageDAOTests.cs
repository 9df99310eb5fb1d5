/*
 * Exercises EmployeeManageDAO against the shared database: organisation and menu trees,
 * per-organisation menu access, account status changes, activation of teachers and students, and
 * the school's balance figures. Tree reads return two tables: parents in the first, and children
 * with their ParentID in the second. Other tests write straight to Fenvobex_ContactPerson,
 * Fenvobex_Student and the School_Order tables with Rows.Insert and read the results back with
 * Rows.Get.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DALMERO.DAL.Module;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class EmployeeManageDAOTests
    {
        [Fact]
        public void OrgNodesAreDepartmentsAndTheirOrganisations()
        {
            WSUserInfo user = Rows.User();
            SMS05_OrganizationInfo department = new SMS05_OrganizationInfo { TID = Guid.NewGuid(), OrgName = "Sales", Level = "2" };
            // The team is Level 3 under the Level 2 department, and only the department belongs in
            // the first table.
            SMS05_OrganizationInfo team = new SMS05_OrganizationInfo { TID = Guid.NewGuid(), OrgName = "Phone team", Level = "3", ParentID = department.TID.ToString() };
            new SMS05_OrganizationDAO(user).Create(department);
            new SMS05_OrganizationDAO(user).Create(team);
            EmployeeManageDAO dao = new EmployeeManageDAO(user);

            // Both methods are expected to return the same two-table shape for this data.
            foreach (DataSet nodes in new[] { dao.GetOrgNodeList(), dao.GetOrgForSysTree() })
            {
                Assert.Contains(nodes.Tables[0].Select(), r => r["OrgID"].ToString() == department.TID.ToString() && r["OrgName"].ToString() == "Sales");
                Assert.DoesNotContain(nodes.Tables[0].Select(), r => r["OrgID"].ToString() == team.TID.ToString());
                Assert.Contains(nodes.Tables[1].Select(), r => r["OrgID"].ToString() == team.TID.ToString() && r["ParentID"].ToString() == department.TID.ToString());
            }
        }

        [Fact]
        public void MenusAreListedByLevelAndOpenWhereThePersonsOrgHasThem()
        {
            WSUserInfo user = Rows.User();
            SMS01_SystemMenuInfo open = new SMS01_SystemMenuInfo { TID = Guid.NewGuid(), MenuName = "Students", Level = 1 };
            SMS01_SystemMenuInfo closed = new SMS01_SystemMenuInfo { TID = Guid.NewGuid(), MenuName = "Salaries", Level = 1 };
            SMS01_SystemMenuInfo child = new SMS01_SystemMenuInfo { TID = Guid.NewGuid(), MenuName = "Student list", Level = 2, ParentID = open.TID.ToString() };
            foreach (SMS01_SystemMenuInfo menu in new[] { open, closed, child })
            {
                new SMS01_SystemMenuDAO(user).Create(menu);
            }
            string org = Guid.NewGuid().ToString();
            // Places the user's person in a new organisation, which is granted only the 'open'
            // menu below.
            Rows.Insert("SMS07_PersonOrg", new { TID = Guid.NewGuid(), SchoolID = user.SchoolID, IsDelete = 0, OrgID = org, PersonID = user.PersonID });
            new SMS06_Org_MenuDAO(user).Create(new SMS06_Org_MenuInfo { TID = Guid.NewGuid(), OrgID = org, MenuID = open.TID.ToString() });
            EmployeeManageDAO dao = new EmployeeManageDAO(user);

            DataSet nodes = dao.GetMenuNodeList();
            Assert.Contains(nodes.Tables[0].Select(), r => r["TID"].ToString() == open.TID.ToString());
            Assert.Contains(nodes.Tables[1].Select(), r => r["TID"].ToString() == child.TID.ToString() && r["ParentID"].ToString() == open.TID.ToString());
            // ToDictionary throws if a menu TID comes back twice, so this also requires one row
            // per level-1 menu.
            Dictionary<string, string> menus = dao.GetOrgMenu(1).Tables[0].Select().ToDictionary(r => r["TID"].ToString(), r => r["IsOpen"].ToString());
            // IsOpen is 1 for the menu granted to the person's organisation and 0 for the menu
            // that isn't.
            Assert.Equal("1/0", menus[open.TID.ToString()] + "/" + menus[closed.TID.ToString()]);
        }

        [Fact]
        public void StatusChangesOnlyForTheListedPersons()
        {
            // Three contacts start 'on'. Only the first and third are passed, so the middle one
            // proves that unlisted persons keep their status.
            string[] persons = { Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), Guid.NewGuid().ToString() };
            foreach (string person in persons)
            {
                Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = person, AccountStatus = "on" });
            }

            new EmployeeManageDAO(Rows.User()).ChangePersonStatus(new List<string> { persons[0], persons[2] }, "invalid", null);

            Assert.Equal(new[] { "invalid", "on", "invalid" }, persons.Select(p => Rows.Get("select AccountStatus from Fenvobex_ContactPerson where ContactPersonId=@p0", p)[0][0].ToString()));
        }

        [Fact]
        public void TeachersAndStudentsAreActivatedAndTheSchoolsMembershipsRead()
        {
            WSUserInfo user = Rows.User();
            string teacher = Guid.NewGuid().ToString(), student = Guid.NewGuid().ToString();
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = teacher, IsActivation = 0 });
            Rows.Insert("Fenvobex_Student", new { StudentID = student, IsActivation = 0 });
            new MS62_Person_ResourcesDAO(user).Create(new MS62_Person_ResourcesInfo { TID = Guid.NewGuid(), PersonID = teacher, PType = "教师会员" });
            new MS62_Person_ResourcesDAO(user).Create(new MS62_Person_ResourcesInfo { TID = Guid.NewGuid(), PersonID = student, PType = "学生会员" });
            EmployeeManageDAO dao = new EmployeeManageDAO(user);

            // The end date is passed as yyyy-MM-dd text and read back as a stored date.
            dao.ActivateTeacher(teacher, "2031-01-31", null);
            dao.ActivateStudent(student, "2031-02-28", null);

            Assert.Equal("1 2031-01-31", Rows.Get("select IsActivation,ActivateEndDate from Fenvobex_ContactPerson where ContactPersonId=@p0", teacher).Cast<DataRow>().Select(r => r[0] + " " + ((DateTime)r[1]).ToString("yyyy-MM-dd")).Single());
            Assert.Equal("1 2031-02-28", Rows.Get("select IsActivation,ActivateEndDate from Fenvobex_Student where StudentID=@p0", student).Cast<DataRow>().Select(r => r[0] + " " + ((DateTime)r[1]).ToString("yyyy-MM-dd")).Single());
            // Only the resource with PType '学生会员' is expected, so the teacher's '教师会员' row must
            // not match.
            Assert.Equal(student, dao.GetActivateByPerson("学生会员").Tables[0].Rows.Cast<DataRow>().Single()["PersonID"]);
        }

        [Fact]
        public void SurplusIsTheSchoolsRechargesLessItsDeductions()
        {
            WSUserInfo user = Rows.User();
            string order = Guid.NewGuid().ToString(), product = Guid.NewGuid().ToString();
            // Creates one order for the school with three detail rows and two special rows. Only
            // the first special row uses the product asked about.
            Rows.Insert("School_Order", new { OrderID = order, ClientID = user.SchoolID });
            Rows.Insert("School_Order_Dtl", new { OrderID = order, Number = 1, Amount = 100m, RechargeType = 1 });
            Rows.Insert("School_Order_Dtl", new { OrderID = order, Number = 2, Amount = 20m, RechargeType = 2 });
            Rows.Insert("School_Order_Dtl", new { OrderID = order, Number = 1, Amount = -30m, RechargeType = 3 });
            Rows.Insert("School_Order_Special", new { OrderID = order, ProductID = product, Number = 1, Amount = -25m });
            Rows.Insert("School_Order_Special", new { OrderID = order, ProductID = "other", Number = 1, Amount = -5m });

            DataSet money = new EmployeeManageDAO(user).GetSchoolSuplusMoney(product);

            // The first values of the three tables trace as follows. The first is 1×100 + 2×20 +
            // 1×(−30) = 110 over all detail rows. The second is 100, from the RechargeType 1 row
            // alone. The third is −25, from the special row for this product, with the other
            // product's −5 left out.
            Assert.Equal(new[] { 110m, 100m, -25m }, money.Tables.Cast<DataTable>().Select(t => Convert.ToDecimal(t.Rows[0][0])));
        }
    }
}
