/*
 * Checks that DeleteByCostID makes the person link of cost c1 unreadable through GetByID, while
 * the link of cost c2 stays.
 */
using System;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class TS44_01_CostLinkPersonDAOTests
    {
        [Fact]
        public void DeleteByCostIDSoftDeletesThePersonLinksOfThatCostOnly()
        {
            var dao = new TS44_01_CostLinkPersonDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });
            var link = new TS44_01_CostLinkPersonInfo { TID = Guid.NewGuid(), CostID = "c1", PersonID = "s1" };
            // Both links point at person s1, so only CostID separates the removed row from the
            // kept one.
            var other = new TS44_01_CostLinkPersonInfo { TID = Guid.NewGuid(), CostID = "c2", PersonID = "s1" };
            dao.Create(link);
            dao.Create(other);

            dao.DeleteByCostID("c1", null);

            Assert.Null(dao.GetByID(link.TID));
            Assert.NotNull(dao.GetByID(other.TID));
        }
    }
}
