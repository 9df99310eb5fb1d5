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
    public class CwCloudDAOTests
    {
        [Fact]
        public void KeyListsGiveTypesWithIconsAndTheLessonKinds()
        {
            WSUserInfo user = Part1Rows.NewUser();
            string key = Guid.NewGuid().ToString("N").Substring(0, 10);
            SCM01_SystemKeyInfoDAO keys = new SCM01_SystemKeyInfoDAO(user);
            keys.Create(new SCM01_SystemKeyInfoInfo { TID = Guid.NewGuid(), CodeCategory = "S005", Key = key, Value = "绘本" + key, Remark = "book.png", IsEnabled = 1 });
            keys.Create(new SCM01_SystemKeyInfoInfo { TID = Guid.NewGuid(), CodeCategory = "S006", Key = key, Value = "单词" + key });
            keys.Create(new SCM01_SystemKeyInfoInfo { TID = Guid.NewGuid(), CodeCategory = "S007", Key = key, Value = "PK" + key });
            CwCloudDAO dao = new CwCloudDAO(user);

            DataRow type = dao.GetCwType().Tables[0].Select().Single(r => r["Key"].ToString() == key);
            Assert.Equal("http://www.portal.example/WebSiteResourcesFiles/C0064/NewTableIcon/book.png", type["IconUrl"]);
            Assert.Contains(dao.GetCwPkType().Tables[0].Select(), r => r["Value"].ToString() == "单词" + key);
            Assert.Contains(dao.GetCwPkMode().Tables[0].Select(), r => r["Value"].ToString() == "PK" + key);
        }

        [Fact]
        public void ClassroomsShowTheirTypeEditionAndLessonsUntilTheLessonsAreDropped()
        {
            WSUserInfo user = Part1Rows.NewUser();
            string tree = Guid.NewGuid().ToString(), key = Guid.NewGuid().ToString("N").Substring(0, 10);
            new SCM01_SystemKeyInfoDAO(user).Create(new SCM01_SystemKeyInfoInfo { TID = Guid.NewGuid(), CodeCategory = "S005", Key = key, Value = "绘本", IsEnabled = 1 });
            MS84_CwModelInfo model = new MS84_CwModelInfo { TID = Guid.NewGuid(), EditionNo = "E2" };
            new MS84_CwModelDAO(user).Create(model);
            MS86_DecClassroomInfo newest = new MS86_DecClassroomInfo { TID = Guid.NewGuid(), TreeID = tree, Title = "Room 1", CwType = key, CwModelID = model.TID.ToString(), CwModelEdNo = "E2", sort = 1, IsLock = 0 };
            MS86_DecClassroomInfo older = new MS86_DecClassroomInfo { TID = Guid.NewGuid(), TreeID = tree, Title = "Room 2", CwType = key, CwModelID = model.TID.ToString(), CwModelEdNo = "E1", sort = 2, IsLock = 0 };
            new MS86_DecClassroomDAO(user).Create(newest);
            new MS86_DecClassroomDAO(user).Create(older);
            Guid scene = Guid.NewGuid();
            Part1Rows.Insert("MS88_CwGameScene", new { TID = scene, Title = "Forest", FileUrl = "forest.html" });
            new TS86_01_ClassroomCwDetailDAO(user).Create(new TS86_01_ClassroomCwDetailInfo { TID = Guid.NewGuid(), RoomID = newest.TID.ToString(), Title = "Lesson 1", PKMode = scene.ToString(), sort = 1 });
            CwCloudDAO dao = new CwCloudDAO(user);

            Assert.Equal(new[] { "Room 1:绘本:1", "Room 2:绘本:0" }, dao.GetCwRoomList(tree).Tables[0].Select().Select(r => r["Title"] + ":" + r["CwTypeName"] + ":" + r["IsNewest"]));
            DataRow lesson = dao.GetCwPannelDetail(newest.TID.ToString(), "").Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("Lesson 1:Forest:forest.html", lesson["Title"] + ":" + lesson["SgName"] + ":" + lesson["SgUrl"]);
            DataRow forUpdate = dao.GetCwAIDtlForUpdate(newest.TID.ToString()).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("Room 1:" + scene, forUpdate["Title"] + ":" + forUpdate["PKMode"]);

            dao.DeleteOldCw(newest.TID.ToString(), null);

            Assert.Empty(dao.GetCwPannelDetail(newest.TID.ToString(), "").Tables[0].Rows);
        }
    }
}
