/*
 * Checks that DeleteByOrgID removes one organization's menu row and leaves another's. GetAll must
 * then return only the kept row's TID.
 */
using System;
using System.Linq;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    /// <summary>
    /// xUnit never runs two classes of the same collection in parallel, so the database tests here
    /// do not overlap.
    /// </summary>
    [Collection("Database")]
    public class TS05_01_Menu_OrgDAOTests
    {
        [Fact]
        public void DeleteByOrgIDDeletesOnlyTheMenusOfThatOrganization()
        {
            TS05_01_Menu_OrgDAO dao = new TS05_01_Menu_OrgDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });
            string orgID = Guid.NewGuid().ToString();
            TS05_01_Menu_OrgInfo kept = new TS05_01_Menu_OrgInfo { TID = Guid.NewGuid(), MenuID = "m1", OrgID = Guid.NewGuid().ToString() };
            dao.Create(new TS05_01_Menu_OrgInfo { TID = Guid.NewGuid(), MenuID = "m1", OrgID = orgID });
            dao.Create(kept);

            dao.DeleteByOrgID(orgID, null);

            // Assert.Equal compares sequences element by element, so a second surviving row would
            // fail the test as surely as a missing one.
            Assert.Equal(new Guid?[] { kept.TID }, dao.GetAll().Select(e => e.TID));
        }
    }
}
