/*
 * Checks WxManageDAO in four tests. The first covers lookups of a WeChat person and the sync calls
 * that rewrite logs, then the person row itself. The second covers activity help counts, card
 * unlocking and the deletes of activity content and logs. The third covers a template's purchase
 * data, and the fourth the template list with the school's rights. Rows come from the table DAOs'
 * Create or from Rows.Insert, all under fresh GUIDs.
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
    public class WxManageDAOTests
    {
        [Fact]
        public void WeChatPersonsAreFoundAndSynchronised()
        {
            WSUserInfo user = Rows.User();
            string key = Guid.NewGuid().ToString();
            MS10_WeChart_PersonDAO persons = new MS10_WeChart_PersonDAO(user);
            // WeImgUrl is empty, and GetPersonInWx is expected to give a HeadImgUrl ending in
            // defaltPhoto.png. OrgPersonID, WeName and MicCode are the values the sync calls below
            // copy into logs.
            MS10_WeChart_PersonInfo person = new MS10_WeChart_PersonInfo { TID = Guid.NewGuid(), UserName = key, OpenID = "o" + key, AccType = "open", PhoneNo = key, WeImgUrl = "", OrgPersonID = "org", WeName = "We", MicCode = "mic" };
            persons.Create(person);
            MS14_WeChat_InActivity_LogDAO logs = new MS14_WeChat_InActivity_LogDAO(user);
            // oldLog is tied to a person id, while openLog has an empty PersonID and only the
            // person's OpenID.
            MS14_WeChat_InActivity_LogInfo oldLog = new MS14_WeChat_InActivity_LogInfo { TID = Guid.NewGuid(), PersonID = "old" + key };
            MS14_WeChat_InActivity_LogInfo openLog = new MS14_WeChat_InActivity_LogInfo { TID = Guid.NewGuid(), PersonID = "", OpenID = "o" + key };
            logs.Create(oldLog);
            logs.Create(openLog);
            // The school's UserName "mic<key>" is expected back as MicCode for both the teacher
            // and the student of that school.
            Rows.Insert("Fenvobex_Client", new { ClientId = user.SchoolID, UserName = "mic" + key });
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = user.PersonID, ClientId = user.SchoolID, Username = "t" + key, AccountStatus = "on" });
            Rows.Insert("Fenvobex_Student", new { StudentID = key, ClientId = user.SchoolID, UserName = "s" + key, StudentStatus = "A" });
            WxManageDAO dao = new WxManageDAO(user);

            Assert.EndsWith("defaltPhoto.png", (string)dao.GetPersonInWx(key).Tables[0].Rows[0]["HeadImgUrl"]);
            // The PersonID column is expected to hold the WeChat person's TID.
            Assert.Equal(person.TID, dao.GetPersonByOpenID("o" + key).Tables[0].Rows[0]["PersonID"]);
            Assert.Equal(key, dao.GetPersonInWxByOpenId("o" + key).Tables[0].Rows[0]["UserName"]);
            Assert.Equal(key, dao.GetPersonForPhoneNo(key).Tables[0].Rows[0]["UserName"]);
            Assert.Equal("mic" + key, dao.GetPersonInTeacher("t" + key).Tables[0].Rows[0]["MicCode"]);
            Assert.Equal("mic" + key, dao.GetPersonInStudent("s" + key).Tables[0].Rows[0]["MicCode"]);
            Assert.Equal(key, dao.GetInfoByOpenID("select * from Fenvobex_Student where StudentID='" + key + "'").Tables[0].Rows[0]["StudentID"]);

            // The first SyncMs15 overload is expected to give the new person id to logs found by
            // OpenID, so openLog gets "new<key>".
            dao.SyncMs15("o" + key, "new" + key, null);
            Assert.Equal("new" + key, logs.GetByID(openLog.TID).PersonID);
            // This call must follow the one above. oldLog, found by the old id, is expected to get
            // the person's OrgPersonID and OpenID. openLog, now carrying "new<key>", gets WeName
            // and MicCode.
            dao.SyncMs15(person, "old" + key, "new" + key, null);
            Assert.Equal(new[] { "org", "o" + key, "We", "mic" }, new[] { logs.GetByID(oldLog.TID).PersonID, logs.GetByID(oldLog.TID).OpenID, logs.GetByID(openLog.TID).WeName, logs.GetByID(openLog.TID).MicCode });
            // SyncOpenID replaces the person's OpenID. SyncMs10 then removes the person row, so it
            // runs last, after every read of that person.
            dao.SyncOpenID(person.TID.ToString(), "p" + key, null);
            Assert.Equal("p" + key, persons.GetByID(person.TID).OpenID);
            dao.SyncMs10(person.TID.ToString(), null);
            Assert.Null(persons.GetByID(person.TID));
        }

        [Fact]
        public void ActivityContentIsReadUnlockedAndDeleted()
        {
            WSUserInfo user = Rows.User();
            Guid act = Guid.NewGuid(), card = Guid.NewGuid(), help = Guid.NewGuid(), log = Guid.NewGuid();
            string actId = act.ToString(), cardId = card.ToString();
            new MS13_WeChart_ActivityDAO(user).Create(new MS13_WeChart_ActivityInfo { TID = act, UnLockNum = 3 });
            // The card starts locked as "1", and UnLockCard below is expected to turn it into "0".
            new TS13_04_WeChart_Activity_CardsDAO(user).Create(new TS13_04_WeChart_Activity_CardsInfo { TID = card, ActID = actId, IsLock = "1" });
            TS13_WeChart_Activity_ImgsInfo img = new TS13_WeChart_Activity_ImgsInfo { TID = Guid.NewGuid(), ActID = actId };
            new TS13_WeChart_Activity_ImgsDAO(user).Create(img);
            TS13_03_WeChart_Activity_ContentDAO contents = new TS13_03_WeChart_Activity_ContentDAO(user);
            TS13_03_WeChart_Activity_ContentInfo ofAct = new TS13_03_WeChart_Activity_ContentInfo { TID = Guid.NewGuid(), ActID = actId };
            TS13_03_WeChart_Activity_ContentInfo ofCard = new TS13_03_WeChart_Activity_ContentInfo { TID = Guid.NewGuid(), CardsID = cardId };
            // A second card id gives DeleteActContentByCardID its own row, apart from the one
            // DeleteActContentByCard removes.
            TS13_03_WeChart_Activity_ContentInfo ofCard2 = new TS13_03_WeChart_Activity_ContentInfo { TID = Guid.NewGuid(), CardsID = "2" + cardId };
            contents.Create(ofAct);
            contents.Create(ofCard);
            contents.Create(ofCard2);
            new MS18_WeChat_InActivity_HelpDAO(user).Create(new MS18_WeChat_InActivity_HelpInfo { TID = help, ActID = actId, PersonID = user.PersonID });
            // The three help rows carry only two distinct phone numbers. The expected HelpNum is
            // 2, and the expected MinuNum is 1 against the activity's UnLockNum of 3.
            foreach (string phone in new[] { "1", "1", "2" })
            {
                new TS18_01_Person_HelpDAO(user).Create(new TS18_01_Person_HelpInfo { TID = Guid.NewGuid(), HelpID = help.ToString(), PhoneNo = phone, WeName = "w" + phone, PersonID = user.PersonID });
            }
            new MS14_WeChat_InActivity_LogDAO(user).Create(new MS14_WeChat_InActivity_LogInfo { TID = log });
            TS14_01_InActLog_ImgsInfo logImg = new TS14_01_InActLog_ImgsInfo { TID = Guid.NewGuid(), LogID = log.ToString() };
            TS14_02_InActLog_LaudsInfo laud = new TS14_02_InActLog_LaudsInfo { TID = Guid.NewGuid(), LogID = log.ToString() };
            new TS14_01_InActLog_ImgsDAO(user).Create(logImg);
            new TS14_02_InActLog_LaudsDAO(user).Create(laud);
            WxManageDAO dao = new WxManageDAO(user);

            // The row is not inspected; Rows.Single only asserts that exactly one card-help row
            // comes back.
            Rows.Single(dao.GetCardHelpByPerson(user.PersonID, actId).Tables[0]);
            DataSet helps = dao.GetActHelpList(user.PersonID, actId);
            Assert.Equal(3, helps.Tables[0].Rows.Count);
            Assert.Equal(1, Convert.ToInt32(helps.Tables[1].Rows[0]["MinuNum"]));
            DataSet unlock = dao.GetHelpNumForUnlock(help.ToString(), user.PersonID);
            Assert.Equal(2, Convert.ToInt32(unlock.Tables[0].Rows[0]["HelpNum"]));
            Assert.Equal(3, unlock.Tables[1].Rows.Count);
            dao.UnLockCard(actId, null);
            // IsLock is compared as text, so the check holds whatever type the column has.
            Assert.Equal("0", dao.GetCardsByActID(actId).Tables[0].Rows[0]["IsLock"].ToString());

            dao.DeleteActImgs(actId, null);
            dao.DeleteActContent(actId, null);
            dao.DeleteActContentByCard(cardId, null);
            dao.DeleteActContentByCardID("2" + cardId, null);
            // Each delete is expected to remove rows outright, so GetByID returns null.
            // DeleteInCLog also removes the log's image and laud rows.
            dao.DeleteInCLog(log.ToString(), null);
            Assert.Null(new TS13_WeChart_Activity_ImgsDAO(user).GetByID(img.TID));
            Assert.Null(contents.GetByID(ofAct.TID));
            Assert.Null(contents.GetByID(ofCard.TID));
            Assert.Null(contents.GetByID(ofCard2.TID));
            Assert.Null(new MS14_WeChat_InActivity_LogDAO(user).GetByID(log));
            Assert.Null(new TS14_01_InActLog_ImgsDAO(user).GetByID(logImg.TID));
            Assert.Null(new TS14_02_InActLog_LaudsDAO(user).GetByID(laud.TID));
        }

        [Fact]
        public void GetActTempForBuyGivesTheTemplateTheSchoolsLastPaidOrderAndTheLinkedProduct()
        {
            WSUserInfo user = Rows.User();
            Guid temp = Guid.NewGuid();
            new MS13_WeChart_ActivityDAO(user).Create(new MS13_WeChart_ActivityInfo { TID = temp, ActName = "Temp", LinkProductID = "p" + temp });
            Rows.Insert("Fenvobex_Product", new { ProductID = "p" + temp, ProductName = "Act", ProductStatus = "valid" });
            // The orders are inserted as o1, o3, o2. Only o3 is expected back, the highest id, not
            // o2, which was inserted last.
            foreach (string order in new[] { "o1", "o3", "o2" })
            {
                Rows.Insert("School_Order", new { OrderID = order + temp, ClientID = user.SchoolID, OrderStatus = 1 });
            }

            DataSet data = new WxManageDAO(user).GetActTempForBuy(temp.ToString());

            Assert.Equal("Temp", data.Tables[0].Rows[0]["ActName"]);
            Assert.Equal("o3" + temp, Rows.Single(data.Tables[1])["OrderID"]);
            Assert.Equal("Act", Rows.Single(data.Tables[2])["ProductName"]);
        }

        [Fact]
        public void GetActTempListGivesTheTemplatesWithTheSchoolsValidRightAndProductPrice()
        {
            WSUserInfo user = Rows.User();
            // The templates are created through a DAO for this fixed school id, not for the user's
            // school.
            MS13_WeChart_ActivityDAO activities = new MS13_WeChart_ActivityDAO(new WSUserInfo { SchoolID = "a7c2e178-fb18-40c8-9e16-e118a6a796bf", PersonID = user.PersonID });
            string type = Guid.NewGuid().ToString();
            // All three templates share a fresh ActType. NoTemp has IsTemp 0 and is expected to be
            // absent from the list.
            MS13_WeChart_ActivityInfo paid = new MS13_WeChart_ActivityInfo { TID = Guid.NewGuid(), ActName = "Paid", ActType = type, IsTemp = 1, LinkProductID = "p" + type };
            MS13_WeChart_ActivityInfo expired = new MS13_WeChart_ActivityInfo { TID = Guid.NewGuid(), ActName = "Expired", ActType = type, IsTemp = 1 };
            foreach (MS13_WeChart_ActivityInfo activity in new[] { paid, expired, new MS13_WeChart_ActivityInfo { TID = Guid.NewGuid(), ActName = "NoTemp", ActType = type, IsTemp = 0 } })
            {
                activities.Create(activity);
            }
            Rows.Insert("Fenvobex_Product", new { ProductID = "p" + type, ProductPrice = 19.9m });
            // Both rights belong to the user's school. The one ending in 30 days is expected as
            // IsHasRight 1, and the one that ended yesterday as 0.
            new MS19_SchoolActivityRightDAO(user).Create(new MS19_SchoolActivityRightInfo { TID = Guid.NewGuid(), ActID = paid.TID.ToString(), EndDate = DateTime.Today.AddDays(30) });
            new MS19_SchoolActivityRightDAO(user).Create(new MS19_SchoolActivityRightInfo { TID = Guid.NewGuid(), ActID = expired.TID.ToString(), EndDate = DateTime.Today.AddDays(-1) });

            // The condition is raw SQL appended to the query, using the alias t for the activity
            // table.
            DataSet data = new WxManageDAO(user).GetActTempList(" and t.ActType='" + type + "'");

            // Expired has no linked product, so its price is DBNull and prints empty. The stored
            // 19.9 is expected to come back with two decimals as 19.90.
            Assert.Equal(new[] { "Expired 0 ", "Paid 1 19.90" },
                data.Tables[0].Select().Select(r => r["ActName"] + " " + r["IsHasRight"] + " " + (r["ProductPrice"] is DBNull ? "" : Convert.ToDecimal(r["ProductPrice"]).ToString())).OrderBy(s => s));
        }
    }
}
