/*
 * Checks that MS46_SaleConsultDAO.QueryByListTID returns exactly the consults whose TID appears in
 * a list of Guid strings, in a school of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class MS46_SaleConsultDAOTests
    {
        [Fact]
        public void QueryByListTIDReturnsTheListedConsults()
        {
            MS46_SaleConsultDAO dao = new MS46_SaleConsultDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });
            Guid[] ids = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
            foreach (Guid id in ids)
            {
                dao.Create(new MS46_SaleConsultInfo { TID = id, StudentName = "s" });
            }

            // The middle id is left out, so a query that ignored the list would return three rows.
            MS46_SaleConsultInfo[] found = dao.QueryByListTID(new List<string> { ids[0].ToString(), ids[2].ToString() });

            // No order is asserted, so both sides are sorted before comparing.
            Assert.Equal(new[] { ids[0], ids[2] }.OrderBy(x => x), found.Select(x => x.TID.Value).OrderBy(x => x));
        }
    }
}
