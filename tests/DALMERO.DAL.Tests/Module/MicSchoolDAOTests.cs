/*
 * Exercises MicSchoolDAO over a school's micro site: activity QR codes, a front page built from a
 * model page, public QR and city data, admin detail views, activity templates and account binding.
 * Each test seeds rows under fresh GUIDs, random city or template numbers and "M" codes so that
 * they cannot clash with rows other tests leave in the shared database. Results are read by table
 * index from the returned DataSets, and stored relative image paths are expected back with
 * absolute prefixes the queries add. Several lookups join across tables by id strings, so each
 * test creates the linking row (share log, client, template title) that the query follows.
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
    public class MicSchoolDAOTests
    {
        /// <summary>
        /// The QR code is written by the activity's ActCode but read by a share number, so the
        /// share log whose ActID points at the activity is the only link between the write and the
        /// read.
        /// </summary>
        [Fact]
        public void SunQrCodeSetByActivityCodeIsReadByShareNo()
        {
            WSUserInfo user = Rows.User();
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
            WSUserInfo user = Rows.User();
            // M plus twelve hex characters makes a micro-site code that no other test uses.
            string mic = "M" + Guid.NewGuid().ToString("N").Substring(0, 12);
            new MS02_SchoolInfoDAO(user).Create(new MS02_SchoolInfoInfo { TID = Guid.NewGuid(), UserName = mic, ClientName = "Sunny School" });
            new MS15_MicSchoolWebDAO(user).Create(new MS15_MicSchoolWebInfo { TID = Guid.NewGuid(), MicCode = mic, SchoolName = "Sunny Web" });
            // The model page is created through a second Rows.User() and only its MicCode "Model"
            // ties it to the copy.
            new MS17_WeChatFrontPageDAO(Rows.User()).Create(new MS17_WeChatFrontPageInfo { TID = Guid.NewGuid(), MicCode = "Model", BannerTitle = "Model banner" });
            MS17_WeChatFrontPageInfo page = new MS17_WeChatFrontPageInfo { TID = Guid.NewGuid(), MicCode = mic };
            // The school already has a page of its own carrying the banner and video seeded next,
            // which the created page is expected to show.
            new MS17_WeChatFrontPageDAO(user).Create(page);
            new TS17_02_FrontPageBannerDAO(user).Create(new TS17_02_FrontPageBannerInfo { TID = Guid.NewGuid(), WePageID = page.TID.ToString(), BannerTitle = "Welcome" });
            new TS17_01_WePageVideoDAO(user).Create(new TS17_01_WePageVideoInfo { TID = Guid.NewGuid(), WePageID = page.TID.ToString(), Title = "Open day" });
            new TS15_02_MicWeb_CourseDAO(user).Create(new TS15_02_MicWeb_CourseInfo { TID = Guid.NewGuid(), MicCode = mic, CourseName = "Phonics", CourseStatus = "1", CoursePicture = "..//Img/a.png" });
            MicSchoolDAO dao = new MicSchoolDAO(user);

            DataSet created = dao.CreateFrontPageByModel(mic);

            // Table 0 must hold a page row with a new WebPageID, joined to the ClientName of the
            // MS02 school whose UserName is the code.
            Assert.Contains(created.Tables[0].Select(), r => r["WebPageID"].ToString() != page.TID.ToString() && r["ClientName"].ToString() == "Sunny School");
            // Only the banner and video seeded for this school come back, one of each; the model's
            // banner is not among them.
            Assert.Equal("Welcome", created.Tables[1].Rows.Cast<DataRow>().Single()["BannerTitle"]);
            Assert.Equal("Open day", created.Tables[2].Rows.Cast<DataRow>().Single()["Title"]);
            // GetFront takes ClientName from the site's SchoolName in MS15, not from the MS02
            // ClientName used by the create call.
            Assert.All(dao.GetFront(mic).Tables[0].Select(), r => Assert.Equal("Sunny Web", r["ClientName"]));
            DataSet detail = dao.GetFrontPageDetail(mic);
            Assert.Equal(new[] { 1, 1 }, new[] { detail.Tables[1].Rows.Count, detail.Tables[2].Rows.Count });
            Assert.Equal("Welcome", dao.GetFrontPageBanner(mic).Tables[0].Rows.Cast<DataRow>().Single()["BannerTitle"]);
            Assert.Equal("Open day", dao.GetFrontPageVideo(mic).Tables[0].Rows.Cast<DataRow>().Single()["Title"]);
            DataRow course = dao.GetFrontPageCourse(mic).Tables[0].Rows.Cast<DataRow>().Single();
            // The stored course picture path comes back with its leading dots replaced by the
            // admin site's absolute prefix.
            Assert.Equal("Phonics https://www.campus-admin.example//Admin/Img/a.png", course["CourseName"] + " " + course["CoursePicture"]);
        }

        [Fact]
        public void PublicInfoGivesQrCodeSchoolAndIssuedCities()
        {
            WSUserInfo user = Rows.User();
            string mic = "M" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // A city id of at least one million, and its neighbour below, is unlikely to be taken
            // by an existing city.
            int city = new Random().Next(1000000, int.MaxValue);
            new MS15_MicSchoolWebDAO(user).Create(new MS15_MicSchoolWebInfo { TID = Guid.NewGuid(), MicCode = mic, SchoolName = "Sunny", QrCodeUrl = "../Qr/a.png" });
            Rows.Insert("Fenvobex_City", new { cityId = city, cityName = "Hangzhou", cityIsIssue = 1 });
            Rows.Insert("Fenvobex_City", new { cityId = city - 1, cityName = "Hidden", cityIsIssue = 0 });
            MicSchoolDAO dao = new MicSchoolDAO(user);

            DataRow qr = dao.GetSchoolQrInfo(mic).Tables[0].Rows.Cast<DataRow>().Single();
            // The QR path loses its leading dots and gains the files site's MicSchoolFiles prefix.
            Assert.Equal("https://www.school-files.example/MicSchoolFiles/Qr/a.png Sunny", qr["QrCodeUrl"] + " " + qr["SchoolName"]);
            // The school id comes from the site row created through this user's DAO, so it equals
            // user.SchoolID.
            Assert.Equal(user.SchoolID, dao.GetSchoolIDByMicCode(mic).Tables[0].Rows.Cast<DataRow>().Single()["SchoolID"]);
            Assert.Equal(user.SchoolID, dao.CheckMicCode(mic).Tables[0].Rows.Cast<DataRow>().Single()["SchoolID"]);
            // An unknown code gives an empty table rather than no table.
            Assert.Empty(dao.CheckMicCode(mic + "x").Tables[0].Rows);
            DataRow[] cities = dao.GetCityInfo().Tables[0].Select();
            Assert.Contains(cities, r => r["cityName"].ToString() == "Hangzhou");
            // Only cities with cityIsIssue 1 are listed, so the hidden one must be missing.
            Assert.DoesNotContain(cities, r => r["cityName"].ToString() == "Hidden");
        }

        [Fact]
        public void AdminDetailsOfTheSiteTeachersCoursesAndStudents()
        {
            WSUserInfo user = Rows.User();
            string mic = "M" + Guid.NewGuid().ToString("N").Substring(0, 12), shown = Guid.NewGuid().ToString(), staff = Guid.NewGuid().ToString();
            int city = new Random().Next(1000000, int.MaxValue);
            Rows.Insert("Fenvobex_City", new { cityId = city, cityName = "Ningbo" });
            new MS15_MicSchoolWebDAO(user).Create(new MS15_MicSchoolWebInfo { TID = Guid.NewGuid(), MicCode = mic, SchoolName = "Sunny", City = city.ToString() });
            // The client row under the user's SchoolID and the site code supplies table 1:
            // ClientName becomes SchoolName and Address_City resolves to the city name.
            Rows.Insert("Fenvobex_Client", new { ClientId = user.SchoolID, UserName = mic, ClientStatus = "on", ClientName = "Sunny Ltd", Address_City = city.ToString() });
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = shown, RealName = "Ms Wang", Major = "English" });
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = staff, RealName = "Mr Zhao", Major = "Maths" });
            new TS15_03_MicWeb_TeacherDAO(user).Create(new TS15_03_MicWeb_TeacherInfo { TID = Guid.NewGuid(), TeacherID = shown, RealName = "Wang Li", Major = "Phonics" });
            TS15_02_MicWeb_CourseInfo course = new TS15_02_MicWeb_CourseInfo { TID = Guid.NewGuid(), CourseName = "Phonics", VideoTitle = "Lesson one" };
            new TS15_02_MicWeb_CourseDAO(user).Create(course);
            TS15_01_MicWeb_StudentInfo style = new TS15_01_MicWeb_StudentInfo { TID = Guid.NewGuid(), StyleTitle = "Show day" };
            new TS15_01_MicWeb_StudentDAO(user).Create(style);
            MicSchoolDAO dao = new MicSchoolDAO(user);

            DataSet web = dao.GetMicWebDetail(mic);
            // Table 0 reads the site's own SchoolName and turns its City id into the city name.
            Assert.Equal("Sunny Ningbo", web.Tables[0].Rows[0]["SchoolName"] + " " + web.Tables[0].Rows[0]["City"]);
            Assert.Equal("Sunny Ltd Ningbo", web.Tables[1].Rows[0]["SchoolName"] + " " + web.Tables[1].Rows[0]["City"]);
            // A person with a site teacher row comes back with the site's RealName and Major and
            // IsShow 1, and anyone else comes back with their own details and IsShow 0.
            Func<string, string> teacher = id => dao.GetMicTeacherDetail(id).Tables[0].Select().Select(r => r["RealName"] + " " + r["Major"] + " " + r["IsShow"]).Single();
            Assert.Equal("Wang Li Phonics 1", teacher(shown));
            Assert.Equal("Mr Zhao Maths 0", teacher(staff));
            Assert.Equal("Lesson one", dao.GetMicCourseDetail(course.TID.ToString()).Tables[0].Rows.Cast<DataRow>().Single()["VideoTitle"]);
            Assert.Equal("Show day", dao.GetMicStudentDetail(style.TID.ToString()).Tables[0].Rows.Cast<DataRow>().Single()["StyleTitle"]);
        }

        [Fact]
        public void ActivityTemplateBackgroundAndShareAreRead()
        {
            WSUserInfo user = Rows.User();
            int template = new Random().Next(1000000, int.MaxValue);
            string title = "Fair " + template, shareNo = Guid.NewGuid().ToString("N");
            Rows.Insert("Activity_Template", new { TemplateID = template, TemplateTitle = title, TemplateComment = "From the template", ActBackImgUrl = "back.png" });
            // The activity template is matched to this row by title, so the title carries the
            // random number to stay unique.
            new MS12_WeChart_Activity_TempDAO(user).Create(new MS12_WeChart_Activity_TempInfo { TID = Guid.NewGuid(), Title = title, Content = "", Link = "fair.html" });
            // OrgActivityID holds the template number, the link GetActBackImg follows from the
            // activity to the template's background.
            MS13_WeChart_ActivityInfo activity = new MS13_WeChart_ActivityInfo { TID = Guid.NewGuid(), OrgActivityID = template.ToString() };
            new MS13_WeChart_ActivityDAO(user).Create(activity);
            new TS13_02_WeChart_Activity_ShareLogDAO(user).Create(new TS13_02_WeChart_Activity_ShareLogInfo { TID = Guid.NewGuid(), ShareNo = shareNo, ActID = activity.TID.ToString(), SharePersonID = "p1" });
            MicSchoolDAO dao = new MicSchoolDAO(user);

            DataRow temp = dao.GetActTempDetail(template.ToString()).Tables[0].Rows.Cast<DataRow>().Single();
            // ActivityUrl comes from the MS12 Link, and Content comes from the template's comment
            // because the MS12 Content is empty.
            Assert.Equal("fair.html From the template back.png", temp["ActivityUrl"] + " " + temp["Content"] + " " + temp["ActBackImgUrl"]);
            Assert.Equal("back.png", dao.GetActBackImg(activity.TID.ToString()).Tables[0].Rows.Cast<DataRow>().Single()["ActBackImgUrl"]);
            DataRow share = dao.GetShareInfo(shareNo).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(activity.TID + " p1", share["ActID"] + " " + share["SharePersonID"]);
        }

        [Fact]
        public void BindingFindsTheWeChatPersonAndTheAccountsOfTheUsername()
        {
            WSUserInfo user = Rows.User();
            string name = "u" + Guid.NewGuid().ToString("N").Substring(0, 10), openId = Guid.NewGuid().ToString("N"), teacher = Guid.NewGuid().ToString();
            new MS10_WeChart_PersonDAO(user).Create(new MS10_WeChart_PersonInfo { TID = Guid.NewGuid(), OpenID = openId, UserName = name, Remark = "wx", WeName = "Wx Wang" });
            Rows.Insert("Fenvobex_Client", new { ClientId = user.SchoolID, UserName = "C" + name });
            // The account's client UserName becomes the MicCode shown on the teacher's row in
            // table 2.
            Rows.Insert("Fenvobex_ContactPerson", new { ContactPersonId = teacher, ClientId = user.SchoolID, RealName = "Ms Wang", AccountStatus = "on", Username = name });

            DataSet bind = new MicSchoolDAO(user).GetUserInfoForBind(openId, name);

            Assert.Equal(new[] { 1, 1 }, new[] { bind.Tables[0].Rows.Count, bind.Tables[1].Rows.Count });
            // Table 2 lists the account first, with the teacher default photo, and then the WeChat
            // person with an empty MicCode and the student default photo.
            Assert.Equal(new[] { "Ms Wang:C" + name + ":../TeacherUpLoadImages/defaltPhoto.png", "Wx Wang::../StudentUpLoadImages/defaltPhoto.png" },
                bind.Tables[2].Select().Select(r => r["PersonName"] + ":" + r["MicCode"] + ":" + r["PhotoUrl"]));
        }
    }
}
