/*
 * Checks the pick lists of SchoolProductDAO. Product structures at levels 1 to 3, an active and an
 * inactive client, and a product type are seeded, all tagged with a fresh key. The test then
 * asserts which tagged names each list includes or leaves out.
 */
using System;
using DALMERO.DAL.Module;
using Xunit;

namespace DALMERO.DAL.Tests.Module
{
    [Collection("Database")]
    public class SchoolProductDAOTests
    {
        [Fact]
        public void PickListsOfferTheStructureLevelsClientsAndProductTypes()
        {
            string key = Guid.NewGuid().ToString();
            Rows.Insert("Fenvobex_Product_Struct", new { StructID = 9101, StructName = "one-" + key, Level = 1 });
            Rows.Insert("Fenvobex_Product_Struct", new { StructID = 9102, StructName = "two-" + key, Level = 2 });
            Rows.Insert("Fenvobex_Product_Struct", new { StructID = 9103, StructName = "three-" + key, Level = 3 });
            // 老师系统 carries no key, so the check below finds it by its 系统 text.
            Rows.Insert("Fenvobex_Product_Struct", new { StructID = 9104, StructName = "老师系统", Level = 3 });
            Rows.Insert("Fenvobex_Client", new { ClientId = key, UserName = "u-" + key, ClientName = "on", ClientStatus = "on" });
            Rows.Insert("Fenvobex_Client", new { ClientId = "x" + key, UserName = "x-" + key, ClientName = "off", ClientStatus = "off" });
            Rows.Insert("Fenvobex_Product", new { ProductID = key, ProductType = "type-" + key });
            SchoolProductDAO dao = new SchoolProductDAO(Rows.User());

            Assert.Contains("one-" + key, Rows.Column(dao.GetStructOneList(), "StructName"));
            Assert.DoesNotContain("two-" + key, Rows.Column(dao.GetStructOneList(), "StructName"));
            // The condition is raw SQL appended to the DAO's query, so it starts with a space and
            // "and".
            Assert.Equal(new[] { "two-" + key }, Rows.Column(dao.GetStructSecList(" and StructID=9102"), "StructName"));
            string[] three = Rows.Column(dao.GetStructThreeList(), "StructName");
            // Third-level names are expected with 类 appended, so three-<key> reads as
            // three-<key>类. The only entry containing 系统 is expected to be 系统类, which is not the
            // seeded 老师系统.
            Assert.Contains("three-" + key + "类", three);
            Assert.Equal(new[] { "系统类" }, Array.FindAll(three, n => n.Contains("系统")));
            // Of the two clients, only the one with ClientStatus "on" is expected in the list.
            Assert.Contains("u-" + key, Rows.Column(dao.GetClientList(), "UserName"));
            Assert.DoesNotContain("x-" + key, Rows.Column(dao.GetClientList(), "UserName"));
            Assert.Contains("type-" + key, Rows.Column(dao.GetProductType(), "ProductType"));
        }
    }
}
