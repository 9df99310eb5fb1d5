/*
 * Checks that DeleteByOrderID makes the detail row of order o1 unreadable through GetByID, while
 * the row of order o2 stays.
 */
using System;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class TS61_01_OrderDetailDAOTests
    {
        [Fact]
        public void DeleteByOrderIDSoftDeletesTheDetailRowsOfThatOrderOnly()
        {
            var dao = new TS61_01_OrderDetailDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });
            var detail = new TS61_01_OrderDetailInfo { TID = Guid.NewGuid(), OrderID = "o1", ProductID = "x", BuyNum = 1, BuyPrice = 2m };
            // Product, quantity and price match the first row, so the assertions hold only if the
            // delete selects by OrderID.
            var other = new TS61_01_OrderDetailInfo { TID = Guid.NewGuid(), OrderID = "o2", ProductID = "x", BuyNum = 1, BuyPrice = 2m };
            dao.Create(detail);
            dao.Create(other);

            dao.DeleteByOrderID("o1", null);

            Assert.Null(dao.GetByID(detail.TID));
            Assert.NotNull(dao.GetByID(other.TID));
        }
    }
}
