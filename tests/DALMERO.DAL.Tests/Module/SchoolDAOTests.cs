/*
 * Runs SchoolDAO against the database named by the conn setting. Each test seeds rows with
 * Rows.Insert under fresh GUID keys and builds the DAO for a user from Rows.User. It then reads
 * results back through the DAO or Rows. The fresh keys keep one run's rows apart from rows left by
 * earlier runs, so most assertions filter by key or use Contains rather than counting whole
 * tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DALMERO.DAL.Module;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    /// <summary>
    /// xUnit runs test classes that share the Database collection one after another, so these
    /// classes do not write the shared tables concurrently.
    /// </summary>
    [Collection("Database")]
    public class SchoolDAOTests
    {
        [Fact]
        public void InitialisationAndPassThroughMethodsRunTheCallersSql()
        {
            string school = Guid.NewGuid().ToString();
            SchoolDAO dao = new SchoolDAO(Rows.User());
            string select = "select * from Fenvobex_Client where ClientId='" + school + "'";

            // The order of these calls matters. SyncOldSchool's insert creates the client row, and
            // InitSchool, SaveUrl and UpdateSchoolLat then update that row by ClientId. Any of
            // those updates run before the insert would match no row.
            dao.InitSchoolScore(school, null);
            dao.SyncOldSchool("insert into Fenvobex_Client (ClientId,ClientName) values (@ClientId,'old')", new[] { new SqlParameter("@ClientId", school) }, null);
            dao.InitSchool("update Fenvobex_Client set ClientStatus='on' where ClientId='" + school + "'", null);
            dao.SaveUrl("update Fenvobex_Client set UserName='url' where ClientId='" + school + "'");
            dao.UpdateSchoolLat("update Fenvobex_Client set lat='31.2' where ClientId='" + school + "'");

            // No School_Integral_Rule row is inserted by the test, so InitSchoolScore is expected
            // to create one for the school, with Register 200 and Bad5 -5.
            DataRow score = dao.GetDataSet("select * from School_Integral_Rule where SchoolId='" + school + "'").Tables[0].Rows[0];
            Assert.Equal(200, score["Register"]);
            Assert.Equal(-5, score["Bad5"]);
            DataRow client = dao.ReInitSchool(select, null).Rows[0];
            Assert.Equal(new object[] { "old", "on", "url", "31.2" }, new[] { client["ClientName"], client["ClientStatus"], client["UserName"], client["lat"] });
        }

        [Fact]
        public void ClientListsShowTheClientsTheirTypesAndTheirManagers()
        {
            string key = Guid.NewGuid().ToString();
            // BussinessMan holds the comma-separated text "e0,<key>e1". The manager list is
            // therefore expected to include employee <key>e1 and to leave out <key>e2, which this
            // client does not name.
            Rows.Insert("Fenvobex_Client", new { ClientId = key, UserName = "u" + key, ClientType = "vip", BussinessMan = "e0," + key + "e1", lng = "121.4", lat = "31.2" });
            Rows.Insert("Fenvobex_Employee", new { EmployeeId = key + "e1", RealName = "Manager", LoginName = "m", AccountStatus = "on" });
            Rows.Insert("Fenvobex_Employee", new { EmployeeId = key + "e2", RealName = "Other", LoginName = "o", AccountStatus = "on" });
            SchoolDAO dao = new SchoolDAO(Rows.User());

            Assert.Contains("121.4", Rows.Column(dao.GetAllClient(), "lng"));
            // The type 专案客户 is not seeded here, so GetClientType is expected to supply it whatever
            // this test inserts.
            Assert.Contains("专案客户", Rows.Column(dao.GetClientType(), "ClientTypeName"));
            Assert.Contains(key + "e1", Rows.Column(dao.GetManagePersonList(), "BussinessMan"));
            Assert.DoesNotContain(key + "e2", Rows.Column(dao.GetManagePersonList(), "BussinessMan"));
        }

        [Fact]
        public void GetSysLoginPersonOrgGivesTheEmployeesPosition()
        {
            WSUserInfo user = Rows.User();
            // The employee's Position holds the EmpPositionId of the next row, which links the
            // two.
            Rows.Insert("Fenvobex_Employee", new { EmployeeId = user.PersonID, Position = "pos" + user.PersonID });
            Rows.Insert("Fenvobex_EmpPosition", new { EmpPositionId = "pos" + user.PersonID, PositionName = "Sales" });

            Assert.Equal("Sales", new SchoolDAO(user).GetSysLoginPersonOrg().Tables[0].Rows[0]["PositionName"]);
        }

        [Fact]
        public void CmsAdminReadsPersonsPositionsSalesmenAndSubjects()
        {
            WSUserInfo user = Rows.User();
            MS07_CMSPersonInfoInfo person = new MS07_CMSPersonInfoInfo { TID = Guid.NewGuid(), RealName = "Li", LoginName = user.PersonID, AccountStatus = "on", Mobile = "139" };
            new MS07_CMSPersonInfoDAO(user).Create(person);
            Rows.Insert("Fenvobex_EmpPosition", new { EmpPositionId = user.SchoolID, PositionName = "Teacher", PositionStatus = "Valid", PositionSort = 1 });
            Rows.Insert("CMS_T_Subject", new { RID = 8101, SubjectName = "Maths", SubjectStatus = 1, SubjectSort = 1 });
            SchoolDAO dao = new SchoolDAO(user);

            Assert.Equal("139", dao.GetPersonByID(person.TID.ToString()).Tables[0].Rows[0]["Mobile"]);
            // Rows.Single fails unless GetBussinessMan returns exactly one row, the person created
            // above.
            Assert.Equal("Li", Rows.Single(dao.GetBussinessMan().Tables[0])["PersonName"]);
            Assert.Equal("Li", dao.CheckUserName(user.PersonID).Tables[0].Rows[0]["RealName"]);
            Assert.Contains(user.SchoolID, Rows.Column(dao.GetPoison(), "PositionID"));
            Assert.Contains("Maths", Rows.Column(dao.GetRigths(), "SubjectName"));
        }
    }
}
