/*
 * Exercises three methods of MS05_OrganizationDAO against the database. Each test takes fresh
 * random school IDs, so rows left by other runs cannot match. QueryByListTID returns
 * MS46_SaleConsultInfo, so it is checked with consult rows. AddOrgInfo is checked with client rows
 * inserted straight into Fenvobex_Client. UpdateOrgInfo is checked with two organisations of one
 * school.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class MS05_OrganizationDAOTests
    {
        /// <summary>
        /// A new Guid as SchoolID gives a school with no rows yet. PersonID p1 is the value later
        /// expected as CreatePersonID.
        /// </summary>
        private static WSUserInfo NewSchool()
        {
            return new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" };
        }

        [Fact]
        public void QueryByListTIDReturnsTheListedConsultsOfTheSchool()
        {
            WSUserInfo user = NewSchool();
            MS46_SaleConsultDAO consults = new MS46_SaleConsultDAO(user);
            Guid?[] ids = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
            foreach (Guid? id in ids)
            {
                consults.Create(new MS46_SaleConsultInfo { TID = id, StudentName = "s" });
            }
            // This consult belongs to another school and its TID is not in the list, so it must be
            // absent from the result.
            new MS46_SaleConsultDAO(NewSchool()).Create(new MS46_SaleConsultInfo { TID = Guid.NewGuid(), StudentName = "s" });

            // Only the first and third ids are listed, as strings. The result order is not
            // asserted, so both sides are sorted before comparing.
            MS46_SaleConsultInfo[] found = new MS05_OrganizationDAO(user).QueryByListTID(new List<string> { ids[0].ToString(), ids[2].ToString() });

            Assert.Equal(new[] { ids[0], ids[2] }.OrderBy(id => id), found.Select(c => c.TID).OrderBy(id => id));
        }

        [Fact]
        public void AddOrgInfoAddsTheOrganisationToEveryActiveClient()
        {
            WSUserInfo active = NewSchool(), closed = NewSchool();
            using (SqlConnection connection = new SqlConnection(ConfigurationManager.AppSettings["conn"]))
            {
                connection.Open();
                // ClientId holds each user's SchoolID, so a DAO built from that user reads what
                // AddOrgInfo wrote for that client. Only one client has status 'on'.
                SqlCommand command = new SqlCommand("insert into Fenvobex_Client (ClientId, ClientStatus) values (@active, 'on'), (@closed, 'off')", connection);
                command.Parameters.AddWithValue("@active", active.SchoolID);
                command.Parameters.AddWithValue("@closed", closed.SchoolID);
                command.ExecuteNonQuery();
            }

            // The caller is a third school. The new row is then looked for under the active and
            // the closed clients, not under the caller.
            new MS05_OrganizationDAO(NewSchool()).AddOrgInfo(new MS05_OrganizationInfo { OrgName = "Sales", Level = "2", ParentID = "root", sort = 3 });

            // Assert.Single also proves exactly one organisation was added for the active client.
            MS05_OrganizationInfo org = Assert.Single(new MS05_OrganizationDAO(active).GetAll());
            Assert.Equal(("Sales", "2", "root", 3, "p1"), (org.OrgName, org.Level, org.ParentID, org.sort, org.CreatePersonID));
            Assert.Empty(new MS05_OrganizationDAO(closed).GetAll());
        }

        [Fact]
        public void UpdateOrgInfoChangesOnlyTheGivenOrganisation()
        {
            MS05_OrganizationDAO orgs = new MS05_OrganizationDAO(NewSchool());
            MS05_OrganizationInfo target = new MS05_OrganizationInfo { TID = Guid.NewGuid(), OrgName = "Old", Level = "1", sort = 1 };
            MS05_OrganizationInfo other = new MS05_OrganizationInfo { TID = Guid.NewGuid(), OrgName = "Other", Level = "1", sort = 2 };
            orgs.Create(target);
            orgs.Create(other);

            // sort is not given here, and the stored sort is expected to stay 1.
            orgs.UpdateOrgInfo(new MS05_OrganizationInfo { TID = target.TID, OrgName = "New", Level = "2", ParentID = other.TID.ToString() });

            MS05_OrganizationInfo changed = orgs.GetByID(target.TID);
            Assert.Equal(("New", "2", other.TID.ToString(), 1), (changed.OrgName, changed.Level, changed.ParentID, changed.sort));
            MS05_OrganizationInfo kept = orgs.GetByID(other.TID);
            // The other organisation keeps its name, level and null ParentID, so only the row with
            // the target's TID changed.
            Assert.Equal(("Other", "1", (string)null), (kept.OrgName, kept.Level, kept.ParentID));
        }
    }
}
