/*
 * Checks SchoolOrderDAO's walk-in order path and its order detail report. The first test chains
 * the DAO's own return values. The id from AddStudent keys the seeded links. The id from
 * AddReceivable keys AddReceipts and the final queries. The second test seeds one detail row and
 * one special row of an order and expects one formatted line for each.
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
    public class SchoolOrderDAOTests
    {
        [Fact]
        public void AWalkInOrdersRowsAreStoredAndDeleteOrderCaptialRemovesThem()
        {
            WSUserInfo user = Rows.User();
            SchoolOrderDAO dao = new SchoolOrderDAO(user);
            string order = Guid.NewGuid().ToString();
            // A null birthday is not used here; the date string is passed. The returned student id
            // is expected to be stored with ClientId set to the user's school.
            string student = dao.AddStudent("Tom", "男", "Ann", "13800000002", "2015-01-02", null);
            Rows.Insert("Student_Order", new { OrderID = order, SchoolID = user.SchoolID });
            Rows.Insert("Fenvobex_WeiXinUser_StudentUser", new { StudentID = student, OpenID = "open-" + student });
            MS28_StudentCapitalInfo capital = new MS28_StudentCapitalInfo { TID = Guid.NewGuid(), StudentID = student, OrderID = order };
            new MS28_StudentCapitalDAO(user).Create(capital);
            string receive = dao.AddReceivable(order, 120m, null);
            dao.AddReceipts(receive, 120m, "acc", "inv", "cash", null);

            Assert.Equal(user.SchoolID, Rows.Get("select ClientId from Fenvobex_Student where StudentID=@p0", student)[0][0]);
            Assert.Equal("open-" + student, dao.GetStudentWeChatInfo(student).Tables[0].Rows[0]["OpenID"]);
            // DeleteOrderCaptial runs after the reads. It is expected to remove the order row and
            // the capital entity outright, but to keep the receivable and receipts and only set
            // IsDelete to 1.
            dao.DeleteOrderCaptial(order, null);

            Assert.Equal(0, Rows.Get("select * from Student_Order where OrderID=@p0", order).Count);
            Assert.Null(new MS28_StudentCapitalDAO(user).GetByID(capital.TID));
            Assert.Equal(1, Rows.Get("select IsDelete from School_Receivable where TID=@p0", receive)[0][0]);
            Assert.Equal(1, Rows.Get("select IsDelete from School_Receipts where ReceiveID=@p0", receive)[0][0]);
        }

        [Fact]
        public void GetAccOrderDetailNamesTheRechargeKindOrTheProduct()
        {
            string order = Guid.NewGuid().ToString();
            Rows.Insert("Fenvobex_Product", new { ProductID = "p-" + order, ProductName = "Book" });
            Rows.Insert("School_Order", new { OrderID = order, OrderType = "打款" });
            // Worked example: the detail row's Number 3 and Amount 50 are expected as 150.00,
            // named by RechargeType 3 as 优惠券. The special row's 2 and 7.5 are expected as 15.00,
            // named by its product Book.
            Rows.Insert("School_Order_Dtl", new { OrderID = order, Number = 3, Amount = 50m, RechargeType = 3, Notes = "n" });
            Rows.Insert("School_Order_Special", new { OrderID = order, ProductID = "p-" + order, Number = 2, Amount = 7.5m, Notes = "s" });

            DataRowCollection rows = new SchoolOrderDAO(Rows.User()).GetAccOrderDetail(order).Tables[0].Rows;

            // Converting and formatting turns each row into text such as "1|150.00|n|优惠券", so the
            // comparison holds whatever numeric column types the query returns.
            Func<DataRow, string> text = r => string.Format("{0:0}|{1:0.00}|{2}|{3}", Convert.ToInt32(r[0]), Convert.ToDecimal(r[1]), r[2], r[3]);
            Assert.Equal(new[] { "1|150.00|n|优惠券", "2|15.00|s|Book" }, rows.Cast<DataRow>().Select(text));
        }
    }
}
