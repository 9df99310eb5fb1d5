/*
 * Checks that DeleteByGroupID makes every member row of group g1 unreadable through GetByID, while
 * the row of group g2 stays readable.
 */
using System;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class TS42_01_GroupMemberDAOTests
    {
        [Fact]
        public void DeleteByGroupIDSoftDeletesTheMembersOfThatGroupOnly()
        {
            var dao = new TS42_01_GroupMemberDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });
            var a = new TS42_01_GroupMemberInfo { TID = Guid.NewGuid(), GroupID = "g1", PersonID = "m1" };
            var b = new TS42_01_GroupMemberInfo { TID = Guid.NewGuid(), GroupID = "g1", PersonID = "m2" };
            // Person m1 also belongs to g2, so a delete that matched on PersonID instead of
            // GroupID would remove this row and fail the last assertion.
            var other = new TS42_01_GroupMemberInfo { TID = Guid.NewGuid(), GroupID = "g2", PersonID = "m1" };
            dao.Create(a);
            dao.Create(b);
            dao.Create(other);

            dao.DeleteByGroupID("g1", null);

            Assert.Null(dao.GetByID(a.TID));
            Assert.Null(dao.GetByID(b.TID));
            Assert.NotNull(dao.GetByID(other.TID));
        }
    }
}
