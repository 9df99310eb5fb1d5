/*
 * Checks that QueryByListRID filters by the user's PersonID as well as by the listed RelationIDs.
 */
using System;
using System.Collections.Generic;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class MS52_PersonServer_StudentDAOTests
    {
        [Fact]
        public void QueryByListRIDReturnsTheCurrentPersonsRowsOfTheListedRelations()
        {
            MS52_PersonServer_StudentDAO dao = new MS52_PersonServer_StudentDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });
            MS52_PersonServer_StudentInfo mine = new MS52_PersonServer_StudentInfo { TID = Guid.NewGuid(), PersonID = "p1", RelationID = "r1" };
            dao.Create(mine);
            // These two extra rows each fail one rule: r3 is not listed, and p2 is not the current
            // person.
            dao.Create(new MS52_PersonServer_StudentInfo { TID = Guid.NewGuid(), PersonID = "p1", RelationID = "r3" });
            dao.Create(new MS52_PersonServer_StudentInfo { TID = Guid.NewGuid(), PersonID = "p2", RelationID = "r1" });

            // r2 has no row, so a listed id without a match adds nothing.
            MS52_PersonServer_StudentInfo[] found = dao.QueryByListRID(new List<string> { "r1", "r2" });

            // Assert.Single fails if either extra row slipped through.
            Assert.Equal(mine.TID, Assert.Single(found).TID);
        }
    }
}
