using System;
using System.Linq;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class SMS01_SystemMenuDAOTests
    {
        [Fact]
        public void DeleteByIDMarksTheMenuDeleted()
        {
            SMS01_SystemMenuDAO dao = new SMS01_SystemMenuDAO(new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = "p1" });
            SMS01_SystemMenuInfo menu = new SMS01_SystemMenuInfo { TID = Guid.NewGuid(), MenuName = "home" };
            dao.Create(menu);

            dao.Delete(menu.TID);

            Assert.Null(dao.GetByID(menu.TID));
            Assert.Equal(1, dao.GetAll(true).Single(m => m.TID == menu.TID).IsDelete);
        }
    }
}
