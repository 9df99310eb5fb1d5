/*
 * Tests the two bulk deletes of the person-organization DAO: DeleteByOrgID for one organization
 * and DeleteByPersonID for a list of people. Each test creates its rows through a DAO whose user
 * has a fresh random SchoolID, then runs the delete. It then compares GetAll with the single row
 * that must survive.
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
    public class TS05_02_Person_OrgDAOTests
    {
        [Fact]
        public void DeleteByOrgIDDeletesOnlyTheMembersOfThatOrganization()
        {
            TS05_02_Person_OrgDAO dao = new TS05_02_Person_OrgDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });
            string orgID = Guid.NewGuid().ToString();
            // The kept row has the same PersonID "a" as the deleted one, so the delete has to
            // select on OrgID, not on the person.
            TS05_02_Person_OrgInfo kept = new TS05_02_Person_OrgInfo { TID = Guid.NewGuid(), OrgID = Guid.NewGuid().ToString(), PersonID = "a" };
            dao.Create(new TS05_02_Person_OrgInfo { TID = Guid.NewGuid(), OrgID = orgID, PersonID = "a" });
            dao.Create(kept);

            dao.DeleteByOrgID(orgID, null);

            Assert.Equal(new Guid?[] { kept.TID }, dao.GetAll().Select(e => e.TID));
        }

        [Fact]
        public void DeleteByPersonIDDeletesTheRowsOfEveryListedPerson()
        {
            TS05_02_Person_OrgDAO dao = new TS05_02_Person_OrgDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });
            string first = Guid.NewGuid().ToString(), second = Guid.NewGuid().ToString();
            // The kept row shares OrgID o1 with the first deleted row, and the two deleted rows
            // lie in different organizations. Only PersonID can therefore decide which rows go.
            TS05_02_Person_OrgInfo kept = new TS05_02_Person_OrgInfo { TID = Guid.NewGuid(), OrgID = "o1", PersonID = Guid.NewGuid().ToString() };
            dao.Create(new TS05_02_Person_OrgInfo { TID = Guid.NewGuid(), OrgID = "o1", PersonID = first });
            dao.Create(new TS05_02_Person_OrgInfo { TID = Guid.NewGuid(), OrgID = "o2", PersonID = second });
            dao.Create(kept);

            dao.DeleteByPersonID(new List<string> { first, second }, null);

            Assert.Equal(new Guid?[] { kept.TID }, dao.GetAll().Select(e => e.TID));
        }
    }
}
