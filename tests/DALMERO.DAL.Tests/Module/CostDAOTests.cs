/*
 * Checks CostDAO's reads of one school's cost types and cost templates, with a second user's cost
 * type kept out of every result.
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
    public class CostDAOTests
    {
        [Fact]
        public void CostTypesAndTemplatesOfTheSchool()
        {
            WSUserInfo user = Rows.User();
            new MS45_SchoolCostTypeDAO(user).Create(new MS45_SchoolCostTypeInfo { TID = Guid.NewGuid(), TypeID = 1, TypeName = "房租" });
            new MS45_SchoolCostTypeDAO(user).Create(new MS45_SchoolCostTypeInfo { TID = Guid.NewGuid(), TypeID = 3, TypeName = "水电" });
            new MS45_SchoolCostTypeDAO(Rows.User()).Create(new MS45_SchoolCostTypeInfo { TID = Guid.NewGuid(), TypeID = 9, TypeName = "别校" });
            new MS43_SchoolCostModelDAO(user).Create(new MS43_SchoolCostModelInfo { TID = Guid.NewGuid(), CostName = "电费", CostType = 3, CostMoney = 120.5m });
            CostDAO dao = new CostDAO(user);

            // The maximum TypeID is 3, taken from this school's 1 and 3. The other school's 9
            // would win if it were counted.
            Assert.Equal(3, Convert.ToInt32(dao.GetMaxCostTypeNo().Tables[0].Rows[0]["TypeID"]));
            Assert.Equal(2, dao.GetTypeList().Tables[0].Rows.Count);
            DataRow model = dao.GetModelList().Tables[0].Rows.Cast<DataRow>().Single();
            // The template's CostType 3 is matched to the type with TypeID 3, so its CostTypeName
            // is that type's name.
            Assert.Equal("电费/水电", model["CostName"] + "/" + model["CostTypeName"]);
            Assert.Equal(120.5m, Convert.ToDecimal(model["CostMoney"]));
        }
    }
}
