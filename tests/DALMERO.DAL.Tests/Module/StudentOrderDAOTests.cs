/*
 * Checks StudentOrderDAO's walk-in order inserts and its void request flag. The ids returned by
 * AddStudent and AddReceivable key every later query.
 */
using System;
using System.Data;
using DALMERO.DAL.Module;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class StudentOrderDAOTests
    {
        [Fact]
        public void AddStudentReceivableAndReceiptsStoreTheWalkInOrdersRows()
        {
            WSUserInfo user = Rows.User();
            StudentOrderDAO dao = new StudentOrderDAO(user);

            // The phone number is expected to become the student's UserName, and ClientId the
            // user's school.
            string student = dao.AddStudent("Tom", "男", "Ann", "13800000001", null, null);
            // The order id is only a label here. No Student_Order row is seeded, and the test
            // reads just the receivable row.
            string receive = dao.AddReceivable("o-" + student, 120m, null);
            dao.AddReceipts(receive, 100m, "acc", "inv", "cash", null);
            Rows.Insert("Fenvobex_WeiXinUser_StudentUser", new { StudentID = student, OpenID = "open-" + student });

            DataRow row = Rows.Get("select * from Fenvobex_Student where StudentID=@p0", student)[0];
            Assert.Equal(user.SchoolID, row["ClientId"]);
            Assert.Equal("13800000001", row["UserName"]);
            Assert.Equal(120m, Rows.Get("select ReceiveMoney from School_Receivable where TID=@p0 and OrderID=@p1", receive, "o-" + student)[0][0]);
            Assert.Equal(100m, Rows.Get("select TureMoney from School_Receipts where ReceiveID=@p0 and SchoolID=@p1", receive, user.SchoolID)[0][0]);
            Assert.Equal("open-" + student, dao.GetStudentWeChatInfo(student).Tables[0].Rows[0]["OpenID"]);
        }

        [Fact]
        public void DeleteOrderCaptialFlagsTheOrdersVoidRequest()
        {
            WSUserInfo user = Rows.User();
            string order = Guid.NewGuid().ToString();
            // DeleteOrderCaptial is expected to keep the order row and mark a void request. It
            // sets IsApplyToVaild from 0 to 1 and copies OrderStatus 2 into BeforeAuditStatus. It
            // also stamps the user's PersonID and a request time.
            Rows.Insert("Student_Order", new { OrderID = order, OrderStatus = 2, IsApplyToVaild = 0 });

            new StudentOrderDAO(user).DeleteOrderCaptial(order, null);

            DataRow row = Rows.Get("select * from Student_Order where OrderID=@p0", order)[0];
            Assert.Equal(1, row["IsApplyToVaild"]);
            Assert.Equal(2, row["BeforeAuditStatus"]);
            Assert.Equal(user.PersonID, row["ApplyToVaildPersonID"]);
            Assert.NotEqual(DBNull.Value, row["ApplyToVaildDateTime"]);
        }
    }
}
