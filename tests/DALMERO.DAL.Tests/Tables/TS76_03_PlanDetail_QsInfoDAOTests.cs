/*
 * Checks that DeleteByDetailID removes only the row that matches both the question and the mode.
 * It uses three rows: one matching both, one sharing only the mode and one sharing only the
 * question.
 */
using System;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class TS76_03_PlanDetail_QsInfoDAOTests
    {
        [Fact]
        public void DeleteByDetailIDSoftDeletesTheQuestionOfThatModeOnly()
        {
            var dao = new TS76_03_PlanDetail_QsInfoDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });
            var row = new TS76_03_PlanDetail_QsInfoInfo { TID = Guid.NewGuid(), ModeID = "m1", QsID = "q1" };
            var otherQs = new TS76_03_PlanDetail_QsInfoInfo { TID = Guid.NewGuid(), ModeID = "m1", QsID = "q2" };
            var otherMode = new TS76_03_PlanDetail_QsInfoInfo { TID = Guid.NewGuid(), ModeID = "m2", QsID = "q1" };
            dao.Create(row);
            dao.Create(otherQs);
            dao.Create(otherMode);

            // The first argument is matched against QsID and the second against ModeID, as the
            // surviving rows show. A delete on either key alone would remove one of the rows
            // asserted to stay.
            dao.DeleteByDetailID("q1", "m1", null);

            Assert.Null(dao.GetByID(row.TID));
            Assert.NotNull(dao.GetByID(otherQs.TID));
            Assert.NotNull(dao.GetByID(otherMode.TID));
        }
    }
}
