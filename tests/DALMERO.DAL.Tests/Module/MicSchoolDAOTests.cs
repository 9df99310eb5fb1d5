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
    public class MicSchoolDAOTests
    {
        [Fact]
        public void SunQrCodeSetByActivityCodeIsReadByShareNo()
        {
            WSUserInfo user = Part1Rows.NewUser();
            string code = Guid.NewGuid().ToString("N"), shareNo = Guid.NewGuid().ToString("N");
            MS13_WeChart_ActivityInfo activity = new MS13_WeChart_ActivityInfo { TID = Guid.NewGuid(), ActCode = code };
            new MS13_WeChart_ActivityDAO(user).Create(activity);
            new TS13_02_WeChart_Activity_ShareLogDAO(user).Create(new TS13_02_WeChart_Activity_ShareLogInfo { TID = Guid.NewGuid(), ShareNo = shareNo, ActID = activity.TID.ToString() });
            MicSchoolDAO dao = new MicSchoolDAO(user);

            dao.SetActSunQrCodeByActCode(code, "qr/sun.png");

            Assert.Equal("qr/sun.png", dao.GetActSunQrCode(shareNo).Tables[0].Rows.Cast<DataRow>().Single()["SunQrCode"]);
        }

        [Fact]
        public void FrontPageIsCopiedFromTheModelAndShowsItsBannersVideosAndCourses()
        {
            WSUserInfo user = Part1Rows.NewUser();
            string mic = "M" + Guid.NewGuid().ToString("N").Substring(0, 12);
            new MS02_SchoolInfoDAO(user).Create(new MS02_SchoolInfoInfo { TID = Guid.NewGuid(), UserName = mic, ClientName = "Sunny School" });
            new MS15_MicSchoolWebDAO(user).Create(new MS15_MicSchoolWebInfo { TID = Guid.NewGuid(), MicCode = mic, SchoolName = "Sunny Web" });
            new MS17_WeChatFrontPageDAO(Part1Rows.NewUser()).Create(new MS17_WeChatFrontPageInfo { TID = Guid.NewGuid(), MicCode = "Model", BannerTitle = "Model banner" });
            MS17_WeChatFrontPageInfo page = new MS17_WeChatFrontPageInfo { TID = Guid.NewGuid(), MicCode = mic };
            new MS17_WeChatFrontPageDAO(user).Create(page);
            new TS17_02_FrontPageBannerDAO(user).Create(new TS17_02_FrontPageBannerInfo { TID = Guid.NewGuid(), WePageID = page.TID.ToString(), BannerTitle = "Welcome" });
            new TS17_01_WePageVideoDAO(user).Create(new TS17_01_WePageVideoInfo { TID = Guid.NewGuid(), WePageID = page.TID.ToString(), Title = "Open day" });
            new TS15_02_MicWeb_CourseDAO(user).Create(new TS15_02_MicWeb_CourseInfo { TID = Guid.NewGuid(), MicCode = mic, CourseName = "Phonics", CourseStatus = "1", CoursePicture = "..//Img/a.png" });
            MicSchoolDAO dao = new MicSchoolDAO(user);

            DataSet created = dao.CreateFrontPageByModel(mic);

            Assert.Contains(created.Tables[0].Select(), r => r["WebPageID"].ToString() != page.TID.ToString() && r["ClientName"].ToString() == "Sunny School");
            Assert.Equal("Welcome", created.Tables[1].Rows.Cast<DataRow>().Single()["BannerTitle"]);
            Assert.Equal("Open day", created.Tables[2].Rows.Cast<DataRow>().Single()["Title"]);
            Assert.All(dao.GetFront(mic).Tables[0].Select(), r => Assert.Equal("Sunny Web", r["ClientName"]));
            DataSet detail = dao.GetFrontPageDetail(mic);
            Assert.Equal(new[] { 1, 1 }, new[] { detail.Tables[1].Rows.Count, detail.Tables[2].Rows.Count });
            Assert.Equal("Welcome", dao.GetFrontPageBanner(mic).Tables[0].Rows.Cast<DataRow>().Single()["BannerTitle"]);
            Assert.Equal("Open day", dao.GetFrontPageVideo(mic).Tables[0].Rows.Cast<DataRow>().Single()["Title"]);
            DataRow course = dao.GetFrontPageCourse(mic).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("Phonics https://www.campus-admin.example//Admin/Img/a.png", course["CourseName"] + " " + course["CoursePicture"]);
        }
    }
}
