/*
 * Checks UserInfoDAO's login lookup, its principal check and its token check, each on rows keyed
 * by fresh ids.
 */
using System;
using DALMERO.DAL.Module;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class UserInfoDAOTests
    {
        [Fact]
        public void CheckLoginFindsAnActiveTeacherOrAStudentOfAnActiveSchool()
        {
            WSUserInfo user = Rows.User();
            string name = Guid.NewGuid().ToString();
            Rows.Insert("Fenvobex_Client", new { ClientId = user.SchoolID, ClientStatus = "on" });
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = user.PersonID, ClientId = user.SchoolID, Username = name, Password = "pw", AccountStatus = "on" });
            // The teacher and the student share one user name, so the third argument decides which
            // table is searched. "0" with the student's password is expected to find nothing.
            Rows.Insert("Fenvobex_Student", new { StudentID = "s-" + name, ClientId = user.SchoolID, UserName = name, Password = "spw" });
            UserInfoDAO dao = new UserInfoDAO(user);

            Assert.Equal(user.PersonID, dao.CheckLogin(name, "pw", "0").Rows[0]["ContactPersonId"]);
            Assert.Equal(0, dao.CheckLogin(name, "spw", "0").Rows.Count);
            Assert.Equal("s-" + name, dao.CheckLogin(name, "spw", "1").Rows[0]["StudentID"]);
        }

        [Fact]
        public void CheckIsPrincipalIsTrueOnlyForAPrincipalsOrganisation()
        {
            WSUserInfo user = Rows.User();
            Guid org = Guid.NewGuid();
            // The organisation named 校长 exists but is not yet linked, so the check is expected to
            // be false. After the SMS07_PersonOrg row links the user's school and person to it, a
            // new DAO is expected to return true.
            new SMS05_OrganizationDAO(user).Create(new DALMERO.Entity.SMS05_OrganizationInfo { TID = org, OrgName = "校长" });
            Assert.False(new UserInfoDAO(user).CheckIsPrincipal());

            Rows.Insert("SMS07_PersonOrg", new { SchoolID = user.SchoolID, PersonID = user.PersonID, OrgID = org.ToString(), IsDelete = 0 });
            Assert.True(new UserInfoDAO(user).CheckIsPrincipal());
        }

        [Fact]
        public void CheckLoginTokenTakesTodaysLastWebLoginOrAnyOfTodayForASharedAccount()
        {
            WSUserInfo user = Rows.User();
            string person = user.PersonID;
            string yesterdayOnly = Guid.NewGuid().ToString();
            // This fixed person id is expected to accept any token logged today, not only the
            // latest one.
            string shared = "596d5b37-5200-45e9-a94d-b1798dcf318d";
            foreach (object[] login in new[]
            {
                new object[] { person, 8, "old", "web" }, new object[] { person, 9, "new", "web" }, new object[] { person, 10, "app", "app" },
                new object[] { yesterdayOnly, -1, "yest", "web" },
                new object[] { shared, 8, "a", "web" }, new object[] { shared, 9, "b", "web" }, new object[] { shared, -1, "c", "web" }
            })
            {
                // Each entry is a person, an hour offset from today's midnight, a token and a
                // platform. Offset -1 puts the login at 23:00 yesterday.
                Rows.Insert("SMS02_UserLogin_Log", new { PersonID = login[0], SchoolID = user.SchoolID, LogDate = DateTime.Today.AddHours((int)login[1]), TokenID = login[2], Platform = login[3], IsDelete = 0 });
            }
            UserInfoDAO dao = new UserInfoDAO(user);

            // Only today's last web token is expected to pass, and "NEW" matches the stored "new"
            // despite case. The earlier "old", the app-platform token, yesterday's token and a
            // null token are all expected to fail.
            Assert.Equal(new[] { true, false, false, false, false }, new[] { dao.CheckLoginToken(person, "NEW"), dao.CheckLoginToken(person, "old"), dao.CheckLoginToken(person, "app"), dao.CheckLoginToken(yesterdayOnly, "yest"), dao.CheckLoginToken(person, null) });
            // For the fixed id, both of today's tokens pass, while c, logged yesterday, fails.
            Assert.Equal(new[] { true, true, false }, new[] { dao.CheckLoginToken(shared, "a"), dao.CheckLoginToken(shared, "b"), dao.CheckLoginToken(shared, "c") });
        }
    }
}
