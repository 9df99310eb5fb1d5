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

            dao.SavePersonalMenu(user.PersonID, granted.TID + "," + other.TID, null);

            DataSet mine = dao.GetMineMenuList();
            Assert.Equal(new[] { "Classes", "Costs" }, mine.Tables[0].Select().Select(r => r["MenuName"].ToString()));
            string[] ids = { granted.TID.ToString(), other.TID.ToString() };
            Assert.Equal(new[] { "Classes:1", "Costs:0" }, mine.Tables[1].Select().Where(r => ids.Contains(r["MenuID"].ToString())).Select(r => r["MenuName"] + ":" + r["IsRight"]));
            DataSet page = dao.GetMenuPageList();
            Assert.Contains(page.Tables[0].Select(), r => r["MenuID"].ToString() == granted.TID.ToString());
            DataRow checkedMenu = page.Tables[1].Select().Single(r => r["MenuID"].ToString() == granted.TID.ToString());
            Assert.Equal("1/1", checkedMenu["IsCheck"] + "/" + checkedMenu["IsRight"]);

            dao.SavePersonalMenu(user.PersonID, "", null);

            Assert.Empty(dao.GetMineMenuList().Tables[0].Rows);
        }

        [Fact]
        public void NavigationListsGiveMenusOrganisationsAndTheirMenus()
        {
            WSUserInfo user = Rows.User();
            SMS01_SystemMenuInfo menu = new SMS01_SystemMenuInfo { TID = Guid.NewGuid(), MenuName = "Reports", MenuUrl = "/reports", Level = 1, sort = 5 };
            new SMS01_SystemMenuDAO(user).Create(menu);
            SMS05_OrganizationInfo org = new SMS05_OrganizationInfo { TID = Guid.NewGuid(), OrgName = "教师", Level = "1" };
            new SMS05_OrganizationDAO(user).Create(org);
            new SMS06_Org_MenuDAO(user).Create(new SMS06_Org_MenuInfo { TID = Guid.NewGuid(), OrgID = org.TID.ToString(), MenuID = menu.TID.ToString() });
            MenuDAO dao = new MenuDAO(user);

            Assert.Contains(dao.GetMenuForTree().Select(), r => r["TID"].ToString() == menu.TID.ToString());
            Assert.Contains(dao.GetMenuParentNode().Tables[0].Select(), r => r["TID"].ToString() == menu.TID.ToString());
            Assert.Equal("/reports", dao.GetMenuDetail(menu.TID.ToString()).Tables[0].Rows.Cast<DataRow>().Single()["MenuUrl"]);
            Assert.Equal("教师", dao.GetOrgDetail(org.TID.ToString()).Tables[0].Rows.Cast<DataRow>().Single()["OrgName"]);
            Assert.Equal(menu.TID.ToString(), dao.GetOrgMenu(org.TID.ToString()).Tables[0].Rows.Cast<DataRow>().Single()["MenuID"]);
        }

        [Fact]
        public void SystemIsConfigGivesTheSchoolsSyncFlag()
        {
            string code = "S" + Guid.NewGuid().ToString("N").Substring(0, 10);
            Rows.Insert("Fenvobex_Client", new { ClientId = Guid.NewGuid().ToString(), UserName = code, IsSync = "1" });

            Assert.Equal("1", new MenuDAO(Rows.User()).GetSystemIsConfig(code).Tables[0].Rows.Cast<DataRow>().Single()["IsSync"]);
        }
    }
}
