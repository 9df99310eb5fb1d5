/*
 * Exercises OrderOnLineDAO's product list, order storage, series totals, student checks and order
 * detail reads. GetProductOL and similar lookups take a filter string beginning with " and ", so
 * tests narrow it to a fresh GUID key. ExtSql runs a parameterised statement that the test
 * supplies; here it writes the order header that the detail rows and series lookup then refer to.
 * Each check reads one table of the returned DataSet and compares values formatted by the query.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using DALMERO.DAL.Module;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class OrderOnLineDAOTests
    {
        [Fact]
        public void GetProductOLListsTheValidProductsOfASeries()
        {
            string key = Guid.NewGuid().ToString();
            // Only this row has a SeriesID and valid status, so the second and third products test
            // each filter on its own.
            Rows.Insert("Fenvobex_Product", new { ProductID = "a" + key, ProductName = key, SeriesID = "s", ProductPrice = 9.5m, ProductStatus = "valid" });
            Rows.Insert("Fenvobex_Product", new { ProductID = "b" + key, ProductName = key, SeriesID = "", ProductStatus = "valid" });
            Rows.Insert("Fenvobex_Product", new { ProductID = "c" + key, ProductName = key, SeriesID = "s", ProductStatus = "invalid" });

            DataRow row = Rows.Single(new OrderOnLineDAO(Rows.User()).GetProductOL(" and ProductName='" + key + "'").Tables[0]);
            Assert.Equal("a" + key, row["ProductID"]);
            // CostPrice was never set and reads back as 0.
            Assert.Equal(new[] { 9.5m, 0m }, new[] { Convert.ToDecimal(row["ProductPrice"]), Convert.ToDecimal(row["CostPrice"]) });
        }

        [Fact]
        public void ExtSqlStoresAnOrderWhoseSeriesGetSeriesByOrderIDSums()
        {
            WSUserInfo user = Rows.User();
            string order = Guid.NewGuid().ToString();
            Rows.Insert("Fenvobex_Product", new { ProductID = "p" + order, SeriesID = "s" + order, ProductDuration = 30 });
            OrderOnLineDAO dao = new OrderOnLineDAO(user);

            // The order is written by raw SQL with SqlParameters; no order id exists before this
            // call for the details to refer to.
            dao.ExtSql("insert into MS61_OrderOnline (TID,IsDelete,OrderNo) values (@TID,0,@OrderNo)",
                new[] { new SqlParameter("@TID", order), new SqlParameter("@OrderNo", "N1") }, null);
            // Two detail rows of the same 30-day product, BuyNum 1 each.
            for (int i = 0; i < 2; i++)
            {
                new TS61_01_OrderDetailDAO(user).Create(new TS61_01_OrderDetailInfo { TID = Guid.NewGuid(), OrderID = order, ProductID = "p" + order, BuyNum = 1 });
            }

            DataRow row = Rows.Single(dao.GetSeriesByOrderID(order).Tables[0]);
            Assert.Equal("s" + order, row["SeriesID"]);
            // Durations are summed per series: 30 + 30 gives 60.
            Assert.Equal(60, Convert.ToInt32(row["ProductDuration"]));
        }

        [Fact]
        public void CheckStudentSeriesAndUsernameFindTheStudentsRightAndLogin()
        {
            WSUserInfo user = Rows.User();
            string student = Guid.NewGuid().ToString();
            Rows.Insert("Fenvobex_Student", new { StudentID = student, ClientId = user.SchoolID, UserName = student + "u" });
            // The student's right is to course c1 only, so c2 must find nothing.
            Rows.Insert("tbl_Product_Student", new { StudentID = student, CourseID = "c1" });
            OrderOnLineDAO dao = new OrderOnLineDAO(user);

            Rows.Single(dao.CheckStudentSeries(student, "c1").Tables[0]);
            Assert.Empty(dao.CheckStudentSeries(student, "c2").Tables[0].Rows);
            Assert.Equal(student, dao.CheckStudentUsername(student + "u").Tables[0].Rows[0]["StudentID"]);
            // A DAO built for another Rows.User() finds no student for the same username, so the
            // lookup is limited by the DAO's user.
            Assert.Empty(new OrderOnLineDAO(Rows.User()).CheckStudentUsername(student + "u").Tables[0].Rows);
        }

        [Fact]
        public void GetOrderByIDGivesTheOrderWithItsDatesAndItsDetailsWithTheirProducts()
        {
            WSUserInfo user = Rows.User();
            MS61_OrderOnlineDAO orders = new MS61_OrderOnlineDAO(user);
            MS61_OrderOnlineInfo order = new MS61_OrderOnlineInfo { TID = Guid.NewGuid(), OrderNo = "No1", IsPay = 1, OrderAmount = 99.5m, OrderDate = new DateTime(2026, 11, 2, 10, 20, 30, 500), PayDate = new DateTime(2026, 11, 2, 10, 25, 0, 250) };
            orders.Create(order);
            // A second order keeps the head lookup honest, which must return only the requested
            // one.
            orders.Create(new MS61_OrderOnlineInfo { TID = Guid.NewGuid(), OrderNo = "No2" });
            TS61_01_OrderDetailDAO details = new TS61_01_OrderDetailDAO(user);
            string product = Guid.NewGuid().ToString();
            Rows.Insert("Fenvobex_Product", new { ProductID = product, ProductName = "课程", ProductDuration = 12 });
            details.Create(new TS61_01_OrderDetailInfo { TID = Guid.NewGuid(), OrderID = order.TID.ToString(), ProductID = product, ProductName = "课程", BuyNum = 2, BuyPrice = 30m });
            details.Create(new TS61_01_OrderDetailInfo { TID = Guid.NewGuid(), OrderID = order.TID.ToString(), ProductName = "教材", BuyNum = 1, BuyPrice = 39.5m });
            // A detail of another order must not be returned with this one.
            details.Create(new TS61_01_OrderDetailInfo { TID = Guid.NewGuid(), OrderID = Guid.NewGuid().ToString(), ProductName = "其他" });

            DataSet data = new OrderOnLineDAO(user).GetOrderByID(order.TID.ToString());

            DataRow head = Rows.Single(data.Tables[0]);
            // Dates are formatted to whole seconds, so 10:20:30.500 reads as 10:20:30, and the
            // amount is formatted here to two decimals.
            Assert.Equal("No1 1 99.50 2026-11-02 10:20:30 2026-11-02 10:25:00", string.Join(" ", head["OrderNo"], head["IsPay"], Convert.ToDecimal(head["OrderAmount"]).ToString("0.00"), head["OrderDate"], head["PayDate"]));
            // The detail without a ProductID has no joined duration and ends in an empty field;
            // rows are sorted as strings since their order is not asserted.
            Assert.Equal(new[] { "教材 1 39.5 ", "课程 2 30 12" },
                data.Tables[1].Select().Select(r => string.Join(" ", r["ProductName"], r["BuyNum"], Convert.ToDecimal(r["BuyPrice"]), r["ProductDuration"])).OrderBy(s => s));
        }
    }
}
