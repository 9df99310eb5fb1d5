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
    public class ActivityDAOTests
    {
        [Fact]
        public void TemplatesAreSharedAndOwnActivitiesStayWithTheSchool()
        {
            WSUserInfo user = Rows.User();
            MS30_ActivityTemplateDAO templates = new MS30_ActivityTemplateDAO(user);
            MS30_ActivityTemplateInfo temp = new MS30_ActivityTemplateInfo { TID = Guid.NewGuid(), Title = "Spring fair", TempType = "temp" };
            MS30_ActivityTemplateInfo mine = new MS30_ActivityTemplateInfo { TID = Guid.NewGuid(), Title = "Our fair", TempType = "my" };
            templates.Create(temp);
            templates.Create(mine);
            // A "my" template of another user's school; the Single on GetMyActivity below fails if
            // that query returns it.
            new MS30_ActivityTemplateDAO(Rows.User()).Create(new MS30_ActivityTemplateInfo { TID = Guid.NewGuid(), TempType = "my" });
            ActivityDAO dao = new ActivityDAO(user);

            DataRow[] shared = dao.GetTempInfo().Select();
            // Contains and DoesNotContain rather than an exact list, since other rows of the
            // shared file may be returned as well.
            Assert.Contains(shared, r => r["TID"].ToString() == temp.TID.ToString());
            Assert.DoesNotContain(shared, r => r["TID"].ToString() == mine.TID.ToString());
            Assert.Equal(mine.TID.ToString(), dao.GetMyActivity().Rows.Cast<DataRow>().Single()["TID"].ToString());
            // GetActivityByID is expected to find the shared template by the string form of its
            // TID.
            Assert.Equal("Spring fair", dao.GetActivityByID(temp.TID.ToString()).Rows[0]["Title"]);
        }

        [Fact]
        public void CommonActivityIsFoundByType()
        {
            // A random type for each run, so that no row from another test has it.
            string actType = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid id = Guid.NewGuid();
            Rows.Insert("MS33_Common_Activity_Testing", new { TID = id, ActType = actType });
            // A row whose type only begins with actType; the Single below fails if the type is
            // matched as a prefix rather than as a whole value.
            Rows.Insert("MS33_Common_Activity_Testing", new { TID = Guid.NewGuid(), ActType = actType + "x" });

            DataTable rows = new ActivityDAO(Rows.User()).GetCommonActivity(actType);

            Assert.Equal(id.ToString(), rows.Rows.Cast<DataRow>().Single()["TID"].ToString());
        }

        [Fact]
        public void WinterActivityLevelsCountDistinctClassesAndEnergySumsPerImage()
        {
            WSUserInfo user = Rows.User();
            MS35_ActivityWinter_nianDAO levels = new MS35_ActivityWinter_nianDAO(user);
            // Each triple is AType, Level, ClassNo. Level 2 of type 1 holds class 1 once and class
            // 2 twice.
            foreach (int[] l in new[] { new[] { 1, 2, 1 }, new[] { 1, 2, 2 }, new[] { 1, 2, 2 }, new[] { 1, 3, 1 }, new[] { 2, 5, 1 } })
            {
                levels.Create(new MS35_ActivityWinter_nianInfo { TID = Guid.NewGuid(), PersonID = user.PersonID, AType = l[0], Level = l[1], ClassNo = l[2] });
            }
            TS35_ActivityWinter_nian_imgDAO images = new TS35_ActivityWinter_nian_imgDAO(user);
            images.Create(new TS35_ActivityWinter_nian_imgInfo { TID = Guid.NewGuid(), PersonID = user.PersonID, ImgID = "a", ICount = 2 });
            images.Create(new TS35_ActivityWinter_nian_imgInfo { TID = Guid.NewGuid(), PersonID = user.PersonID, ImgID = "a", ICount = 3 });
            images.Create(new TS35_ActivityWinter_nian_imgInfo { TID = Guid.NewGuid(), PersonID = user.PersonID, ImgID = "b", ICount = 1 });
            ActivityDAO dao = new ActivityDAO(user);

            DataTable level = dao.GetWA_Level(user.PersonID, 1);
            // For type 1, the expected ClassNo column holds the count of distinct classes per
            // level. Level 3 has class 1 only, giving 1. Level 2 has classes 1, 2 and 2, giving 2.
            // Level 3 is expected first, so the rows come in descending level, and the type 2 row
            // is left out.
            Assert.Equal(new[] { "3:1", "2:2" }, level.Rows.Cast<DataRow>().Select(r => r["Level"] + ":" + r["ClassNo"]));
            DataTable energy = dao.GetWA_Level_Img(user.PersonID);
            // ICount is summed per image: a gives 2 + 3 = 5, and b gives 1.
            Assert.Equal(new[] { "a:5", "b:1" }, energy.Rows.Cast<DataRow>().Select(r => r["ImgID"] + ":" + r["LevelNum"]));
            // Only the triple 1, 2, 2 occurs twice among the levels, so two rows are expected.
            Assert.Equal(2, dao.GetWA_LevelForCheck(user.PersonID, 1, 2, 2).Rows.Count);
        }
    }
}
