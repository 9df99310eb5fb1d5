/*
 * Checks SystemMenuDAO's three menu levels on fresh menu ids, and the soft deletion of an API's
 * detail rows.
 */
using System;
using System.Linq;
using DALMERO.DAL.Module;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class SystemMenuDAOTests
    {
        [Fact]
        public void ModesPagesAndCatalogueListTheSystemMenusByLevel()
        {
            Guid mode = Guid.NewGuid(), page = Guid.NewGuid(), other = Guid.NewGuid();
            // The mode has no ParentID and the page points to the mode's id as text; "other" has
            // IsSystem 0. Modes are expected to include only the mode, and the page list to give
            // the single page. The catalogue is expected to hold both system menus but not
            // "other".
            Rows.Insert("SMS01_SystemMenu", new { TID = mode, IsDelete = 0, IsSystem = 1, MenuName = "mode" });
            Rows.Insert("SMS01_SystemMenu", new { TID = page, IsDelete = 0, IsSystem = 1, MenuName = "page", ParentID = mode.ToString() });
            Rows.Insert("SMS01_SystemMenu", new { TID = other, IsDelete = 0, IsSystem = 0, MenuName = "other" });
            SystemMenuDAO dao = new SystemMenuDAO(Rows.User());

            Guid?[] modes = dao.GetModeList().Select(m => m.TID).ToArray();
            Assert.Contains(mode, modes);
            Assert.DoesNotContain(page, modes);
            Assert.Equal("page", Assert.Single(dao.GetPageListByModeID(mode.ToString())).MenuName);
            Guid?[] all = dao.GetSysCatelogList().Select(m => m.TID).ToArray();
            Assert.Contains(mode, all);
            Assert.Contains(page, all);
            Assert.DoesNotContain(other, all);
        }

        [Fact]
        public void DeleteApiDetailByApiTidMarksTheApisDetailsDeletedByTheUser()
        {
            WSUserInfo user = Rows.User();
            string api = Guid.NewGuid().ToString();
            // The detail row is expected to be kept, with IsDelete set to 1 and the last-update
            // person and account taken from the user.
            Rows.Insert("SMS05_SystemApiDetail", new { ApiID = api, IsDelete = 0 });

            new SystemMenuDAO(user).DeleteApiDetailByApiTid(api, null);

            System.Data.DataRow row = Rows.Get("select * from SMS05_SystemApiDetail where ApiID=@p0", api)[0];
            Assert.Equal(1, row["IsDelete"]);
            Assert.Equal(user.PersonID, row["LastUpdatePersonID"]);
            Assert.Equal(user.AccountID, row["LastUpdateAccountID"]);
        }
    }
}
