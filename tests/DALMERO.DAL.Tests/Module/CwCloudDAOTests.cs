/*
 * Exercises CwCloudDAO over courseware data: system-key lists for types and PK settings,
 * classrooms and their lessons, step trees, model lessons with game scenes, labels, and smart
 * classes with their students. Rows are created through entity DAOs or Rows.Insert with fresh
 * Guids and random key text, so each assertion can pick out the test's own rows from a shared
 * database. Several reads join lessons to MS88_CwGameScene through the scene TID stored in PKMode
 * or PKType. Classrooms are joined to S005 keys through CwType.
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
    public class CwCloudDAOTests
    {
        [Fact]
        public void KeyListsGiveTypesWithIconsAndTheLessonKinds()
        {
            WSUserInfo user = Rows.User();
            // Random key text keeps these S005, S006 and S007 rows apart from other rows. The
            // values carry the key too, so Contains can't match another test's row.
            string key = Guid.NewGuid().ToString("N").Substring(0, 10);
            SCM01_SystemKeyInfoDAO keys = new SCM01_SystemKeyInfoDAO(user);
            keys.Create(new SCM01_SystemKeyInfoInfo { TID = Guid.NewGuid(), CodeCategory = "S005", Key = key, Value = "绘本" + key, Remark = "book.png", IsEnabled = 1 });
            keys.Create(new SCM01_SystemKeyInfoInfo { TID = Guid.NewGuid(), CodeCategory = "S006", Key = key, Value = "单词" + key });
            keys.Create(new SCM01_SystemKeyInfoInfo { TID = Guid.NewGuid(), CodeCategory = "S007", Key = key, Value = "PK" + key });
            CwCloudDAO dao = new CwCloudDAO(user);

            DataRow type = dao.GetCwType().Tables[0].Select().Single(r => r["Key"].ToString() == key);
            // IconUrl is a fixed address prefix followed by the key's Remark file name.
            Assert.Equal("http://www.portal.example/WebSiteResourcesFiles/C0064/NewTableIcon/book.png", type["IconUrl"]);
            Assert.Contains(dao.GetCwPkType().Tables[0].Select(), r => r["Value"].ToString() == "单词" + key);
            Assert.Contains(dao.GetCwPkMode().Tables[0].Select(), r => r["Value"].ToString() == "PK" + key);
        }

        [Fact]
        public void ClassroomsShowTheirTypeEditionAndLessonsUntilTheLessonsAreDropped()
        {
            WSUserInfo user = Rows.User();
            string tree = Guid.NewGuid().ToString(), key = Guid.NewGuid().ToString("N").Substring(0, 10);
            new SCM01_SystemKeyInfoDAO(user).Create(new SCM01_SystemKeyInfoInfo { TID = Guid.NewGuid(), CodeCategory = "S005", Key = key, Value = "绘本", IsEnabled = 1 });
            MS84_CwModelInfo model = new MS84_CwModelInfo { TID = Guid.NewGuid(), EditionNo = "E2" };
            new MS84_CwModelDAO(user).Create(model);
            // Room 1's edition E2 equals the model's EditionNo, while Room 2's E1 does not. The
            // sort values 1 and 2 set the list order.
            MS86_DecClassroomInfo newest = new MS86_DecClassroomInfo { TID = Guid.NewGuid(), TreeID = tree, Title = "Room 1", CwType = key, CwModelID = model.TID.ToString(), CwModelEdNo = "E2", sort = 1, IsLock = 0 };
            MS86_DecClassroomInfo older = new MS86_DecClassroomInfo { TID = Guid.NewGuid(), TreeID = tree, Title = "Room 2", CwType = key, CwModelID = model.TID.ToString(), CwModelEdNo = "E1", sort = 2, IsLock = 0 };
            new MS86_DecClassroomDAO(user).Create(newest);
            new MS86_DecClassroomDAO(user).Create(older);
            Guid scene = Guid.NewGuid();
            Rows.Insert("MS88_CwGameScene", new { TID = scene, Title = "Forest", FileUrl = "forest.html" });
            new TS86_01_ClassroomCwDetailDAO(user).Create(new TS86_01_ClassroomCwDetailInfo { TID = Guid.NewGuid(), RoomID = newest.TID.ToString(), Title = "Lesson 1", PKMode = scene.ToString(), sort = 1 });
            CwCloudDAO dao = new CwCloudDAO(user);

            // IsNewest reads 1 where the room's CwModelEdNo matches its model's current EditionNo
            // and 0 otherwise. CwTypeName is the S005 value for the room's CwType.
            Assert.Equal(new[] { "Room 1:绘本:1", "Room 2:绘本:0" }, dao.GetCwRoomList(tree).Tables[0].Select().Select(r => r["Title"] + ":" + r["CwTypeName"] + ":" + r["IsNewest"]));
            // The lesson's PKMode holds the scene's TID, so SgName and SgUrl come from that
            // scene's Title and FileUrl.
            DataRow lesson = dao.GetCwPannelDetail(newest.TID.ToString(), "").Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("Lesson 1:Forest:forest.html", lesson["Title"] + ":" + lesson["SgName"] + ":" + lesson["SgUrl"]);
            DataRow forUpdate = dao.GetCwAIDtlForUpdate(newest.TID.ToString()).Tables[0].Rows.Cast<DataRow>().Single();
            // This row pairs the room's Title with its lesson's PKMode.
            Assert.Equal("Room 1:" + scene, forUpdate["Title"] + ":" + forUpdate["PKMode"]);

            // After this call the room has no lessons left to show.
            dao.DeleteOldCw(newest.TID.ToString(), null);

            Assert.Empty(dao.GetCwPannelDetail(newest.TID.ToString(), "").Tables[0].Rows);
        }

        [Fact]
        public void TreeInListIDSplitsRootsFromBranchesInSortOrder()
        {
            WSUserInfo user = Rows.User();
            MS85_CwStepTreeInfo root = new MS85_CwStepTreeInfo { TID = Guid.NewGuid(), FstName = "Level A", sort = 1 };
            new MS85_CwStepTreeDAO(user).Create(root);
            // Units are created out of sort order, so the check on the second table proves it is
            // sorted by sort and not by insertion.
            new MS85_CwStepTreeDAO(user).Create(new MS85_CwStepTreeInfo { TID = Guid.NewGuid(), ParentID = root.TID.ToString(), FstName = "Unit 2", sort = 2 });
            new MS85_CwStepTreeDAO(user).Create(new MS85_CwStepTreeInfo { TID = Guid.NewGuid(), ParentID = root.TID.ToString(), FstName = "Unit 1", sort = 1 });
            // This root belongs to another user's school, and the SchoolID filter below must
            // exclude it.
            new MS85_CwStepTreeDAO(Rows.User()).Create(new MS85_CwStepTreeInfo { TID = Guid.NewGuid(), FstName = "Other" });

            // The argument is SQL text appended to the query's filter. The first table is expected
            // to hold the root, and the second the units under it.
            DataSet tree = new CwCloudDAO(user).GetCwTreeInListID(" and SchoolID='" + user.SchoolID + "'");

            Assert.Equal("Level A", tree.Tables[0].Rows.Cast<DataRow>().Single()["FstName"]);
            Assert.Equal(new[] { "Unit 1", "Unit 2" }, tree.Tables[1].Select().Select(r => r["FstName"].ToString()));
        }

        [Fact]
        public void ModelLessonsAreReadInOrderWithTheirScenes()
        {
            WSUserInfo user = Rows.User();
            // A random SType isolates this test's scenes. Mode and type are the scene TIDs that
            // the first lesson will reference.
            string model = Guid.NewGuid().ToString(), sceneType = Guid.NewGuid().ToString("N");
            Guid mode = Guid.NewGuid(), type = Guid.NewGuid();
            Rows.Insert("MS88_CwGameScene", new { TID = mode, Title = "Forest", FileUrl = "forest.html", IsDelete = 0, SType = sceneType, Remark = "Y" });
            Rows.Insert("MS88_CwGameScene", new { TID = type, Title = "Words", FileUrl = "words.html", IsDelete = 0, SType = sceneType });
            // A scene with IsDelete 1 must be absent from the scene list.
            Rows.Insert("MS88_CwGameScene", new { TID = Guid.NewGuid(), Title = "Gone", IsDelete = 1, SType = sceneType });
            TS84_01_CwModelDetailDAO details = new TS84_01_CwModelDetailDAO(user);
            details.Create(new TS84_01_CwModelDetailInfo { TID = Guid.NewGuid(), ModelID = model, Title = "Lesson 2", sort = 2 });
            details.Create(new TS84_01_CwModelDetailInfo { TID = Guid.NewGuid(), ModelID = model, Title = "Lesson 1", sort = 1, PKMode = mode.ToString(), PKType = type.ToString(), RM2 = "cover.png" });
            CwCloudDAO dao = new CwCloudDAO(user);

            // Forest is the only scene with Remark 'Y' and is expected with HasGame 1. Words is
            // expected with 0.
            Assert.Equal(new[] { "Forest:1", "Words:0" }, dao.GetCwGameScene(sceneType).Tables[0].Select().Select(r => r["Title"] + ":" + r["HasGame"]).OrderBy(t => t));
            Assert.Equal(2, dao.GetModeDetailForUpdate(model).Tables[0].Rows.Count);
            // Lessons come back ordered by sort, although Lesson 2 was created first.
            Assert.Equal(new[] { "Lesson 1", "Lesson 2" }, dao.GetCwModelForSync(model).Tables[0].Select().Select(r => r["Title"].ToString()));
            DataRow shown = dao.GetModelForShow(model).Tables[0].Rows[0];
            // The show row for Lesson 1 resolves PKMode to the Forest scene's title and file and
            // PKType to the Words scene's title. It takes RM2 as ImgName.
            Assert.Equal("Lesson 1:Forest:forest.html:Words:cover.png", string.Join(":", new[] { "Title", "SgName", "SgUrl", "PKTypeName", "ImgName" }.Select(c => shown[c])));
        }

        [Fact]
        public void LabelsForUpdateAreTheOnesThePersonMade()
        {
            WSUserInfo user = Rows.User();
            new MS83_CwLabelDAO(user).Create(new MS83_CwLabelInfo { TID = Guid.NewGuid(), LabelNo = "L001", LabelName = "Phonics" });
            // Another user's label must not appear among the labels the current person made.
            new MS83_CwLabelDAO(Rows.User()).Create(new MS83_CwLabelInfo { TID = Guid.NewGuid(), LabelNo = "L002", LabelName = "Maths" });

            Assert.Equal("L001:Phonics", new CwCloudDAO(user).GetLabelForUpdate().Tables[0].Select().Select(r => r["LabelNo"] + ":" + r["LabelName"]).Single());
        }

        [Fact]
        public void SmartClassShowsItsRoomLessonsAndStudentsWhoAreCreatedRenamedAndRemoved()
        {
            WSUserInfo user = Rows.User();
            MS85_CwStepTreeInfo room = new MS85_CwStepTreeInfo { TID = Guid.NewGuid(), FstName = "Room A" };
            new MS85_CwStepTreeDAO(user).Create(room);
            // Creates two steps under the room: one unlocked and one with IsLock 1, which the room
            // base must leave out.
            new MS85_CwStepTreeDAO(user).Create(new MS85_CwStepTreeInfo { TID = Guid.NewGuid(), ParentID = room.TID.ToString(), FstName = "Step 1", IsLock = 0 });
            new MS85_CwStepTreeDAO(user).Create(new MS85_CwStepTreeInfo { TID = Guid.NewGuid(), ParentID = room.TID.ToString(), FstName = "Locked", IsLock = 1 });
            MS95_CmsClassInfo cmsClass = new MS95_CmsClassInfo { TID = Guid.NewGuid(), ClassName = "Smart 1", CwRoomID = room.TID.ToString() };
            new MS95_CmsClassDAO(user).Create(cmsClass);
            string id = cmsClass.TID.ToString(), student = Guid.NewGuid().ToString();
            CwCloudDAO dao = new CwCloudDAO(user);

            // Creates the student record. The check below shows it also stores a guardian name,
            // formed from the student name plus '家长', and the user's school as ClientId.
            dao.CreateStudentInfo(student, "Amy", "pad01", "amy.png", null);
            // Binds the student to the smart class, which the student lists below read.
            new MS96_CmsClass_StudentDAO(user).Create(new MS96_CmsClass_StudentInfo { TID = Guid.NewGuid(), StudentID = student, CwClassID = id, IsBinding = 1 });

            DataSet detail = dao.GetCmsClassDetail(id);
            // CwName is the FstName of the step-tree node named by the class's CwRoomID.
            Assert.Equal("Smart 1:Room A", detail.Tables[0].Rows[0]["ClassName"] + ":" + detail.Tables[0].Rows[0]["CwName"]);
            Assert.Equal("Amy:pad01:amy.png", detail.Tables[1].Select().Select(r => r["StudentName"] + ":" + r["UserName"] + ":" + r["ImgUrl"]).Single());
            Assert.Equal("Amy家长:" + user.SchoolID, Rows.Get("select Gardian_Name,ClientId from Fenvobex_Student where StudentID=@p0", student).Cast<DataRow>().Select(r => r["Gardian_Name"] + ":" + r["ClientId"]).Single());
            DataSet roomBase = dao.GetClassRoomBase(id);
            Assert.Equal("Room A", roomBase.Tables[0].Rows[0]["CwName"]);
            // Only the unlocked step comes back in the second table.
            Assert.Equal("Step 1", roomBase.Tables[1].Rows.Cast<DataRow>().Single()["FstName"]);

            dao.UpdateStudentInfo(student, "Amy Li", "amy2.png", null);
            Assert.Equal("Amy Li:amy2.png", dao.GetCmsClassStudent(id).Tables[0].Select().Select(r => r["StudentName"] + ":" + r["ImgUrl"]).Single());

            // Removing the student from the class empties the class's student list.
            dao.RemoveStudentForCmsClass(student, id, null);
            Assert.Empty(dao.GetCmsClassStudent(id).Tables[0].Rows);
        }
    }
}
