/*
 * Checks that GetByTypeID finds a cost type by its numeric TypeID rather than its TID. A fresh
 * school holds two types, so returning the wrong row would be caught.
 */
using System;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class MS45_SchoolCostTypeDAOTests
    {
        [Fact]
        public void GetByTypeIDReturnsTheTypeWithThatID()
        {
            MS45_SchoolCostTypeDAO dao = new MS45_SchoolCostTypeDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });
            dao.Create(new MS45_SchoolCostTypeInfo { TID = Guid.NewGuid(), TypeID = 3, TypeName = "rent" });
            MS45_SchoolCostTypeInfo wages = new MS45_SchoolCostTypeInfo { TID = Guid.NewGuid(), TypeID = 4, TypeName = "wages" };
            dao.Create(wages);

            // Wages is the second row created, so a lookup that just returned the first row would
            // fail.
            Assert.Equal(wages.TID, dao.GetByTypeID(4).TID);
        }
    }
}
