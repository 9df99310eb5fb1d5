/*
 * Checks that DeleteByOrgID removes only the menu rows of the given organisation. Both rows share
 * the school and MenuID and differ only in OrgID, so the surviving row shows the delete filters by
 * OrgID.
 */
using System;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class SMS06_Org_MenuDAOTests
    {
        [Fact]
        public void DeleteByOrgIDDeletesOnlyTheMenusOfThatOrganization()
        {
            SMS06_Org_MenuDAO dao = new SMS06_Org_MenuDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });
            string orgID = Guid.NewGuid().ToString();
            SMS06_Org_MenuInfo gone = new SMS06_Org_MenuInfo { TID = Guid.NewGuid(), OrgID = orgID, MenuID = "m1" };
            SMS06_Org_MenuInfo kept = new SMS06_Org_MenuInfo { TID = Guid.NewGuid(), OrgID = Guid.NewGuid().ToString(), MenuID = "m1" };
            dao.Create(gone);
            dao.Create(kept);

            dao.DeleteByOrgID(orgID, null);

            Assert.Null(dao.GetByID(gone.TID));
            Assert.NotNull(dao.GetByID(kept.TID));
        }
    }
}
