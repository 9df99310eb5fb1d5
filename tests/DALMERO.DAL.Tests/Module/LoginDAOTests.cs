/*
 * Checks that LoginDAO.GetLoginInfo returns exactly one row for a login name, joining the person's
 * name, login and telephone with the client name of the school. The school row is keyed by the
 * user's SchoolID, and its UserName is the login with a "C" in front.
 */
using System;
using System.Data;
using System.Linq;
using DALMERO.DAL.Module;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class LoginDAOTests
    {
        [Fact]
        public void LoginInfoIsThePersonWithThatLoginName()
        {
            WSUserInfo user = Rows.User();
            string login = "t" + Guid.NewGuid().ToString("N");
            new MS02_SchoolInfoDAO(user).Create(new MS02_SchoolInfoInfo { TID = Guid.Parse(user.SchoolID), UserName = "C" + login, ClientName = "Sunny School" });
            MS07_CMSPersonInfoInfo person = new MS07_CMSPersonInfoInfo { TID = Guid.NewGuid(), LoginName = login, RealName = "Lily", Telephone = "139" };
            new MS07_CMSPersonInfoDAO(user).Create(person);
            // A second person whose login only extends the first must not match, so Single fails
            // if the lookup matches by prefix instead of exactly.
            new MS07_CMSPersonInfoDAO(user).Create(new MS07_CMSPersonInfoInfo { TID = Guid.NewGuid(), LoginName = login + "x", RealName = "Tom" });

            DataRow row = new LoginDAO(user).GetLoginInfo(login).Rows.Cast<DataRow>().Single();

            Assert.Equal(person.TID.ToString(), row["PersonID"].ToString());
            Assert.Equal("Lily/" + login + "/139/Sunny School", row["PersonName"] + "/" + row["UserName"] + "/" + row["TelNo"] + "/" + row["SchoolName"]);
        }
    }
}
