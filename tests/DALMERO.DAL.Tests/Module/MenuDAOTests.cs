/*
 * Exercises MenuDAO against the shared test database, covering personal menus, the navigation
 * tree, organisation menus, the school's sync flag and the resource, notice and account summaries.
 * Each test seeds its own rows under fresh GUIDs or codes, through the per-table DAOs or
 * Rows.Insert, and then reads the returned DataSet by table position. Rows.User supplies the
 * WSUserInfo whose SchoolID and PersonID tie the seeded rows to the queries. Because other tests
 * write into the same tables, most checks filter by the seeded ids or use Contains rather than
 * counting whole tables.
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
    /// <summary>
    /// Classes in the same xUnit collection are not run in parallel with each other, so these tests
    /// do not interleave with others sharing the database collection.
    /// </summary>
    [Collection("Database")]
    public class MenuDAOTests
    {
        [Fact]
        public void PersonalMenusAreSavedListedWithRightsAndCleared()
        {
            WSUserInfo user = Rows.User();
            SMS01_SystemMenuInfo granted = new SMS01_SystemMenuInfo { TID = Guid.NewGuid(), MenuName = "Classes", Level = 1, sort = 1 };
            SMS01_SystemMenuInfo other = new SMS01_SystemMenuInfo { TID = Guid.NewGuid(), MenuName = "Costs", Level = 1, sort = 2 };
            new SMS01_SystemMenuDAO(user).Create(granted);
            new SMS01_SystemMenuDAO(user).Create(other);
            string org = Guid.NewGuid().ToString();
            Rows.Insert("SMS07_PersonOrg", new { TID = Guid.NewGuid(), SchoolID = user.SchoolID, IsDelete = 0, OrgID = org, PersonID = user.PersonID });
            new SMS06_Org_MenuDAO(user).Create(new SMS06_Org_MenuInfo { TID = Guid.NewGuid(), OrgID = org, MenuID = granted.TID.ToString() });
            MenuDAO dao = new MenuDAO(user);

            // Both menu ids go in as one comma-separated string, granted first.
            dao.SavePersonalMenu(user.PersonID, granted.TID + "," + other.TID, null);

            DataSet mine = dao.GetMineMenuList();
            // Table 0 holds the saved personal menus by name, and the expected order matches their
            // sort values 1 and 2.
            Assert.Equal(new[] { "Classes", "Costs" }, mine.Tables[0].Select().Select(r => r["MenuName"].ToString()));
            string[] ids = { granted.TID.ToString(), other.TID.ToString() };
            // Table 1 also lists menus created by other tests, so it is filtered to the two seeded
            // ids; Classes has IsRight 1 through the person's organisation grant, and Costs has 0
            // because no organisation of the person grants it.
            Assert.Equal(new[] { "Classes:1", "Costs:0" }, mine.Tables[1].Select().Where(r => ids.Contains(r["MenuID"].ToString())).Select(r => r["MenuName"] + ":" + r["IsRight"]));
            DataSet page = dao.GetMenuPageList();
            Assert.Contains(page.Tables[0].Select(), r => r["MenuID"].ToString() == granted.TID.ToString());
            // In the page list, IsCheck marks a menu the person saved and IsRight marks one an
            // organisation grants, so granted must show 1 for both.
            DataRow checkedMenu = page.Tables[1].Select().Single(r => r["MenuID"].ToString() == granted.TID.ToString());
            Assert.Equal("1/1", checkedMenu["IsCheck"] + "/" + checkedMenu["IsRight"]);

            // An empty id string replaces the saved set with nothing, so the two menus saved above
            // must disappear from table 0.
            dao.SavePersonalMenu(user.PersonID, "", null);

            Assert.Empty(dao.GetMineMenuList().Tables[0].Rows);
        }

        [Fact]
        public void NavigationListsGiveMenusOrganisationsAndTheirMenus()
        {
            WSUserInfo user = Rows.User();
            SMS01_SystemMenuInfo menu = new SMS01_SystemMenuInfo { TID = Guid.NewGuid(), MenuName = "Reports", MenuUrl = "/reports", Level = 1, sort = 5 };
            new SMS01_SystemMenuDAO(user).Create(menu);
            // Level is a string on organisations but an int on menus.
            SMS05_OrganizationInfo org = new SMS05_OrganizationInfo { TID = Guid.NewGuid(), OrgName = "教师", Level = "1" };
            new SMS05_OrganizationDAO(user).Create(org);
            new SMS06_Org_MenuDAO(user).Create(new SMS06_Org_MenuInfo { TID = Guid.NewGuid(), OrgID = org.TID.ToString(), MenuID = menu.TID.ToString() });
            MenuDAO dao = new MenuDAO(user);

            // GetMenuForTree returns a DataTable directly, while the other lookups return
            // DataSets.
            Assert.Contains(dao.GetMenuForTree().Select(), r => r["TID"].ToString() == menu.TID.ToString());
            Assert.Contains(dao.GetMenuParentNode().Tables[0].Select(), r => r["TID"].ToString() == menu.TID.ToString());
            Assert.Equal("/reports", dao.GetMenuDetail(menu.TID.ToString()).Tables[0].Rows.Cast<DataRow>().Single()["MenuUrl"]);
            Assert.Equal("教师", dao.GetOrgDetail(org.TID.ToString()).Tables[0].Rows.Cast<DataRow>().Single()["OrgName"]);
            Assert.Equal(menu.TID.ToString(), dao.GetOrgMenu(org.TID.ToString()).Tables[0].Rows.Cast<DataRow>().Single()["MenuID"]);
        }

        [Fact]
        public void SystemIsConfigGivesTheSchoolsSyncFlag()
        {
            // S plus ten hex characters gives a client UserName that no other test reuses.
            string code = "S" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Rows.Insert("Fenvobex_Client", new { ClientId = Guid.NewGuid().ToString(), UserName = code, IsSync = "1" });

            // The flag is looked up by the client's UserName and comes back as the stored string
            // "1", not as a number.
            Assert.Equal("1", new MenuDAO(Rows.User()).GetSystemIsConfig(code).Tables[0].Rows.Cast<DataRow>().Single()["IsSync"]);
        }

        [Fact]
        public void GetResAndNewsGivesActivationValidResourcesNewestNoticesQuestionsAndResourcesNearTheirEnd()
        {
            string person = Guid.NewGuid().ToString();
            // The stored end date has a time of day, but table 0 returns only the date as a
            // year-month-day string.
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = person, ActivateEndDate = new DateTime(2027, 1, 2, 3, 4, 5) });
            // Three rights end 10 days ahead, 60 days ahead and 1 day ago; their ProductIDs are
            // the person id plus the day count, linking each right to its own directory entry.
            foreach (int days in new[] { 10, 60, -1 })
            {
                Rows.Insert("CMS_T_Directory", new { ProductID = person + days, ChineseName = "资源" + days, EnglishName = "Res" + days });
                // Adding 18 hours keeps each end time later on its day, so the day counts asserted
                // below do not depend on the hour the test runs.
                Rows.Insert("School_Order_Right", new { UseContactPersonID = person, ProductID = person + days, UseValidDate = DateTime.Today.AddDays(days).AddHours(18) });
            }
            // Six notices on six consecutive days, each at 08:30:15.500, so the newest-first order
            // and the minute precision of the output can both be checked.
            for (int i = 1; i <= 6; i++)
            {
                Rows.Insert("System_Notice", new { NoticeId = "n" + i, NoticeTitle = "通知" + i, NoticeDate = new DateTime(2026, 1, i, 8, 30, 15, 500) });
            }
            Rows.Insert("School_CommonQuestion", new { TID = "q1", IsDelete = 0, QsTitle = "Q1", sort = 1 });
            Rows.Insert("School_CommonQuestion", new { TID = "q2", IsDelete = 0, QsTitle = "Q2", sort = 2 });
            Rows.Insert("School_CommonQuestion", new { TID = "q3", IsDelete = 1, QsTitle = "Q3", sort = 3 });

            DataSet data = new MenuDAO(Rows.User()).GetResAndNews(person);

            Assert.Equal("2027-01-02", Rows.Single(data.Tables[0])["ActivateEndDate"]);
            string soon = DateTime.Today.AddDays(10).ToString("yyyy-MM-dd");
            // Table 1 keeps only rights still valid, so the right that ended yesterday is missing;
            // the rows are sorted as strings here because the query's order is not asserted.
            Assert.Equal(new[] { soon + " 资源10", DateTime.Today.AddDays(60).ToString("yyyy-MM-dd") + " 资源60" },
                data.Tables[1].Select().Select(r => r["EndDate"] + " " + r["ChineseName"]).OrderBy(s => s));
            // Table 2 returns five notices, newest first, so the oldest of the six drops out and
            // each time is cut to hours and minutes.
            Assert.Equal(new[] { "n6 2026-01-06 08:30", "n5 2026-01-05 08:30", "n4 2026-01-04 08:30", "n3 2026-01-03 08:30", "n2 2026-01-02 08:30" },
                data.Tables[2].Select().Select(r => r["NoticeId"] + " " + r["NoticeDate"]));
            // Q3 is deleted and left out; the remaining titles come back with the higher sort
            // first.
            Assert.Equal(new[] { "Q2", "Q1" }, Rows.Column(data, "QsTitle", 3));
            // Table 4 keeps only the right near its end: the 10-day right appears with diffdays
            // 10, while the 60-day one and the expired one do not.
            DataRow near = Rows.Single(data.Tables[4]);
            Assert.Equal(soon + " Res10 10", near["EndDate"] + " " + near["EnglishName"] + " " + near["diffdays"]);
        }

        [Fact]
        public void GetAccountResInfoGivesThePersonTheOrganisationsAndResourcesByStatus()
        {
            WSUserInfo user = Rows.User();
            string person = user.PersonID;
            // Telephone is empty so the account row has to fall back to Mobile for PhoneNo.
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = person, Username = "t1", RealName = "王老师", Sex = "female", Telephone = "", Mobile = "13800000003", IsActivation = 1, ActivateEndDate = new DateTime(2027, 1, 2, 3, 4, 5) });
            new MS62_Person_ResourcesDAO(user).Create(new MS62_Person_ResourcesInfo { TID = Guid.NewGuid(), PersonID = person, IsRenew = 1 });
            SMS05_OrganizationInfo department = new SMS05_OrganizationInfo { TID = Guid.NewGuid(), OrgName = "教学部" };
            // The organisation's parent is the department, whose name table 1 returns as
            // BumenName.
            SMS05_OrganizationInfo org = new SMS05_OrganizationInfo { TID = Guid.NewGuid(), OrgName = "教师", ParentID = department.TID.ToString() };
            new SMS05_OrganizationDAO(user).Create(department);
            new SMS05_OrganizationDAO(user).Create(org);
            Rows.Insert("SMS07_PersonOrg", new { SchoolID = user.SchoolID, PersonID = person, OrgID = org.TID.ToString(), IsDelete = 0 });
            foreach (int days in new[] { -3, 5, 100 })
            {
                Rows.Insert("CMS_T_Directory", new { ProductID = person + days, ChineseName = "资源" + days });
                // UseDate gives BeginDate and UseValidDate gives EndDate; 9 hours past midnight
                // keeps the day counts whole.
                Rows.Insert("School_Order_Right", new { UseContactPersonID = person, ProductID = person + days, UseDate = new DateTime(2026, 2, 3, 4, 5, 6), UseValidDate = DateTime.Today.AddDays(days).AddHours(9) });
            }
            // A right for another person on the same product must not show up, so table 2 is
            // limited to UseContactPersonID.
            Rows.Insert("School_Order_Right", new { UseContactPersonID = Guid.NewGuid().ToString(), ProductID = person + 5, UseValidDate = DateTime.Today });

            DataSet data = new MenuDAO(user).GetAccountResInfo(person);

            DataRow account = Rows.Single(data.Tables[0]);
            Assert.Equal("女 13800000003 是 2027-01-02 ../TeacherUpLoadImages/defaltPhoto.png 是",
                string.Join(" ", new[] { "Sex", "PhoneNo", "IsActivation", "ActivateEndDate", "ImgUrl", "IsRenew" }.Select(c => account[c])));
            DataRow orgRow = Rows.Single(data.Tables[1]);
            Assert.Equal("教师/教学部", orgRow["OrgName"] + "/" + orgRow["BumenName"]);
            Func<int, string> day = d => DateTime.Today.AddDays(d).ToString("yyyy-MM-dd");
            // DiffDay counts days to EndDate and stops at 0, so -3 gives 0; ResStatus is the
            // Chinese for near-expiry at 5 days, normal at 100 and expired at -3, and the rows are
            // asserted in that order without sorting.
            Assert.Equal(new[] { "资源5 2026-02-03 " + day(5) + " 5 临期", "资源100 2026-02-03 " + day(100) + " 100 正常", "资源-3 2026-02-03 " + day(-3) + " 0 已过期" },
                data.Tables[2].Select().Select(r => string.Join(" ", r["ChineseName"], r["BeginDate"], r["EndDate"], r["DiffDay"], r["ResStatus"])));
        }
    }
}
