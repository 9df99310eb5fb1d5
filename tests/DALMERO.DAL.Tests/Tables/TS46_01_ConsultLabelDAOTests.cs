/*
 * Checks that DeleteByConsultID makes the label row of consult c1 unreadable through GetByID and
 * leaves the row of consult c2.
 */
using System;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class TS46_01_ConsultLabelDAOTests
    {
        [Fact]
        public void DeleteByConsultIDSoftDeletesTheLabelsOfThatConsultOnly()
        {
            var dao = new TS46_01_ConsultLabelDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });
            var label = new TS46_01_ConsultLabelInfo { TID = Guid.NewGuid(), ConsultID = "c1", LabelID = "l1", LabelName = "a" };
            // This row has the same label ID and name as the first, so only ConsultID can tell the
            // delete which row to drop.
            var other = new TS46_01_ConsultLabelInfo { TID = Guid.NewGuid(), ConsultID = "c2", LabelID = "l1", LabelName = "a" };
            dao.Create(label);
            dao.Create(other);

            dao.DeleteByConsultID("c1", null);

            Assert.Null(dao.GetByID(label.TID));
            Assert.NotNull(dao.GetByID(other.TID));
        }
    }
}
