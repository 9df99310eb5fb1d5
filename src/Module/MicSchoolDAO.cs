/*
 * Runs read and write queries against SQL Server for a school's micro site and its activities,
 * returning each batch's result sets as a DataSet. Each method formats caller values into a T-SQL
 * batch with AppendFormat and hands the text to SQLHelper.ExecuteDataset. Most string arguments
 * first pass through SqlText, while Condition and OrderBy fragments and the SchoolID and PersonID
 * read from CurrentUserInfo go into the text unchanged. Paged lists number rows with ROW_NUMBER
 * into a temp table, return the slice rn > start and rn <= end, then return the total count.
 * Methods share no state beyond the user info given to the constructor, and no call order between
 * them is required.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using DALMERO.Utility;

namespace DALMERO.DAL.Module
{
    using DALMERO.DAL.Base;
    using DALMERO.Entity;

    /// <summary>
    /// Any SELECT that returns rows becomes a DataTable, in batch order, while DECLARE, SELECT
    /// INTO, variable assignment and DROP add none. For that reason the table indexes described for
    /// each method count only the row-returning selects. Because every batch is built with
    /// AppendFormat, a literal brace added to the SQL must be written doubled. Placeholders such as
    /// {0} are matched by position against the argument list after the string, and that order often
    /// differs from where they appear in the SQL.
    /// </summary>
    public class MicSchoolDAO : BaseWSDAO
    {
        /// <summary>
        /// The user info goes straight to the base constructor, and this class declares no fields
        /// of its own.
        /// </summary>
        public MicSchoolDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        { }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' T-SQL literal, so
            // O'Neil becomes O''Neil. A null argument stays null, and AppendFormat writes a null
            // argument as empty text, so the literal ends up as ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取微校信息
        /// </summary>
        public DataSet GetMicSchoolInfo(string MicCode)
        {
            // @MicCode is declared once and reused by all four selects, so the escaped code is
            // written into the text only one time. The result is four tables: table 0 is the site
            // profile, table 1 has up to 12 student showcase rows, table 2 has up to 12 courses
            // and table 3 has up to 12 teachers with IsShow=1.
            StringBuilder strSql = new StringBuilder();
            // Each image column drops the first two characters of the stored path and puts the
            // file host in front. For example, "../a.png" has length 8, RIGHT(...,6) gives
            // "/a.png", and the output is host plus "/a.png". The course select also skips rows
            // whose CoursePicture is the empty string.
            strSql.AppendFormat(@"  
                declare @MicCode varchar(50)='{0}'
                 select TID,SchoolID,BannerTitle,BannerSubtitle,SchoolName,ContactPerson
	                ,ContactNumber,ShowContactPerson,Province,City,District,DetailAddress
	                ,SchoolIntroduce,TeacherIntroduce,CourseIntroduce,StudentIntroduce,Feature,SchoolCode,MicCode
	                ,'https://www.school-files.example/MicSchoolFiles'+RIGHT(LogoUrl,len(LogoUrl)-2) as LogoUrl
	                ,'https://www.school-files.example/MicSchoolFiles'+RIGHT(QrCodeUrl,len(QrCodeUrl)-2) as QrCodeUrl
	                ,'https://www.school-files.example/MicSchoolFiles'+RIGHT(Pic1,len(Pic1)-2) as Pic1
	                ,'https://www.school-files.example/MicSchoolFiles'+RIGHT(Pic2,len(Pic2)-2) as Pic2
	                ,'https://www.school-files.example/MicSchoolFiles'+RIGHT(Pic3,len(Pic3)-2) as Pic3
	                ,'https://www.school-files.example/MicSchoolFiles'+RIGHT(Pic4,len(Pic4)-2) as Pic4 
                from MS15_MicSchoolWeb where IsDelete=0 and MicCode=@MicCode
  
                select top 12 MicID,StyleTitle,StyleDate 
	                ,'https://www.school-files.example/MicSchoolFiles'+RIGHT(StylePhoto,len(StylePhoto)-2) as StylePhoto 
                from TS15_01_MicWeb_Student as a where IsDelete=0 and a.MicCode=@MicCode

                select top 12 MicID,TID,CourseName,CourseTarget,CourseRemark,CourseStatus 
	                ,'https://www.school-files.example/MicSchoolFiles'+RIGHT(CoursePicture,len(CoursePicture)-2) as CoursePicture 
                from TS15_02_MicWeb_Course as a where IsDelete=0 and a.MicCode=@MicCode and CoursePicture<>''

                select top 12 MicID,TeacherID,Major,TeachingCharacteristics,RealName,Remark
	                ,'https://www.school-files.example/MicSchoolFiles'+RIGHT(Pic_Url,len(Pic_Url)-2) as Pic_Url 
                from TS15_03_MicWeb_Teacher as a where IsDelete=0 and a.MicCode=@MicCode and IsShow=1

            "
            , SqlText(MicCode));
            // Table 0 can be empty when no non-deleted site row has this MicCode. The three list
            // tables are still returned, filtered by the same code.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取模板活动列表
        /// </summary>
        public DataSet GetActivityTemp(string MicCode)
        {
            // @SchoolID comes from the first non-deleted site row for the fixed MicCode literal
            // written in the query, skipping rows whose SchoolID is 'sync'. When no such row
            // exists, @SchoolID keeps its declared value and the main select filters on that
            // value.
            StringBuilder strSql = new StringBuilder();
            // {0} is the current user's SchoolID, and it is used only inside the rights subquery.
            // That subquery keeps, per ActID, the latest rights EndDate that is not before today,
            // so IsHasRight is 1 only when an unexpired, non-deleted rights row exists. ActStatus
            // takes the first label while BeginDate is still ahead. It takes the second label once
            // EndDate plus one day has passed, so an EndDate stored at midnight of day D keeps the
            // activity open through all of day D. In every other case it takes the third label.
            strSql.AppendFormat(@"   
                    declare @SchoolID varchar(50)=''
                    select @SchoolID= SchoolID from (
	                    select top 1 SchoolID from MS15_MicSchoolWeb where IsDelete=0 and SchoolID<>'sync' and MicCode='C0064' 
                    ) as t
    
                    select a.TID as ActivityID,a.SchoolID,a.ActName,a.ActTitle,a.Content
                        ,a.ImgUrl,a.AudioUrl,a.VideoUrl,a.OrgActivityID,a.ActivityUrl,a.MicCode
                        ,Convert(varchar(10),a.BeginDate,120) as BeginDate
                        ,Convert(varchar(10),a.EndDate ,120) as EndDate
                        ,case when a.BeginDate>GETDATE() then '未开始'
                              when Dateadd(day,1,a.EndDate)<GETDATE() then '已结束' 
                              when a.BeginDate<=GETDATE() or Dateadd(day,1,a.EndDate)>=GETDATE() then '进行中' end as ActStatus
                        ,t.TemplatePhoto as FirstImg,t.TemplateCategory as Category,t.LargeCategory 
                        ,a.ActType,t.ActBackImgUrl
                        ,p.RealName as ReleasePersonName
		,REPLACE(p.Pic_Url,'../','https://www.campus-admin.example/Admin/') as ReleasePersonImgUrl
                        ,a.ActCode
                        ,(case when r.EndDate IS null then 0 else 1 end) IsHasRight
                    from MS13_WeChart_Activity as a 
                    left join IAS.dbo.Fenvobex_ContactPerson as p on a.ReleasePersonID = p.ContactPersonId
                    left join WX.dbo.Activity_Template as t on a.OrgActivityID=t.TemplateID 
                    left join (
						select ActID,MAX(EndDate) as EndDate 
						from MS19_SchoolActivityRight as r 
						where r.IsDelete=0 and r.SchoolID='{0}' and EndDate>=Convert(varchar(10),GETDATE(),120)
						group by ActID
                    ) as r on a.TID=r.ActID
                    where a.IsDelete=0   and a.IsTemp=1 and a.SchoolID=@SchoolID
                    order by a.CreateDateTime desc 
            "
            , CurrentUserInfo.SchoolID);
            // Returns a single table of template activities (IsTemp=1) for that school, newest
            // CreateDateTime first.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取模板活动详情
        /// </summary>
        public DataSet GetActTempDetail(string TempID)
        {
            // Templates are joined to MS12 rows by equal title text, not by an ID. A template
            // whose title matches several MS12 rows therefore comes back as several rows, and a
            // template with no title match is dropped by the inner join.
            StringBuilder strSql = new StringBuilder();
            // Content falls back to the template's TemplateComment only when p.Content is exactly
            // ''. A NULL p.Content fails that test, so the else branch returns it as NULL.
            strSql.AppendFormat(@"    
                select TemplateID as OrgActivityID,TemplateTitle as ActTitle,TemplateCategory as Category
	                ,p.Link as ActivityUrl,TemplatePhoto as FirstImg
	                ,LargeCategory  
                    ,(case when p.Content='' then t.TemplateComment else p.Content end) as Content
                    ,p.ActType,t.ActBackImgUrl
                from WX.dbo.Activity_Template as t 
                inner join MS12_WeChart_Activity_Temp as p on t.TemplateTitle=p.Title
                where TemplateID='{0}' 
            ", SqlText(TempID));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取活动列表
        /// </summary>
        public DataSet GetActivityList(string MicCode, string Condition, int start, int end)
        {
            // The inner select gives each activity an ActTypeName label. The values 'common',
            // 'super', 'card' and 'show' each have their own label, and any other value, NULL
            // included, gets the same label as 'common'. CreateDate keeps the full datetime for
            // ordering, and CreateDateTime is cut down to yyyy-mm-dd text for display.
            StringBuilder strSql = new StringBuilder();
            // Condition is placed after "where 1=1" and must therefore be empty or begin with
            // "and". It must refer to the derived column names such as ActType, IsRelease or
            // CreateDate. WHERE runs before ROW_NUMBER, so rn numbers only the filtered rows, and
            // the count table and the page slice agree. With start 20 and end 30, #ready holds rn
            // 21 to 30, which is ten rows.
            strSql.AppendFormat(@"   
                select * 
	                ,ROW_NUMBER() over (order by CreateDate desc ) as rn
                into #temp
                from (
	                select t.TID as ActivityID,t.SchoolID,t.MicCode,t.ActName,t.ActTitle
		                ,Convert(varchar(10),t.BeginDate,120)+'~'+Convert(varchar(10),t.EndDate,120) as ActivityDate
		                ,case when t.ActType='common' then '普通活动' 
			                  when t.ActType='super' then '全校区活动' 
			                  when t.ActType='card' then '打卡活动' 
                              when t.ActType='show' then '展示活动' 
			                  else '普通活动' end as ActTypeName,t.ActType
		                ,isnull(p.RealName,'') as CreatePersonName,CreateDateTime as CreateDate
		                ,Convert(varchar(10),t.CreateDateTime,120) as CreateDateTime
		                ,t.IsRelease,t.ReleasePersonID
                        ,case when t.ResTempID is null then 0 else 1 end as IsResTemp
                        ,t.ActCode
	                from MS13_WeChart_Activity as t
	                left join IAS.dbo.Fenvobex_ContactPerson as p on t.CreatePersonID=p.ContactPersonId
	                where t.IsDelete=0 and t.MicCode='{0}' and t.IsTemp=0
                ) as t where 1=1 {1}

                select * into #ready from #temp where rn>{2} and rn<={3}

                select t.*,Isnull(c.InNum ,0) as InNum
                    ,p.RealName as ReleasePersonName
		,REPLACE(p.Pic_Url,'../','https://www.campus-admin.example/Admin/') as ReleasePersonImgUrl
                from #ready as t
                left join ( 
                    select ActivityID,count(PersonID+''+OpenID) as InNum
	                from MS14_WeChat_InActivity_Log as g
	                where g.IsDelete=0 and g.ActivityID in (select ActivityID from #ready)
	                group by g.ActivityID 
                ) as c on t.ActivityID=c.ActivityID
                left join IAS.dbo.Fenvobex_ContactPerson as p on t.ReleasePersonID =p.ContactPersonId

                select count(1) from #temp

                drop table #ready
                drop table #temp
            "
            ,SqlText(MicCode), Condition, start, end);
            // Returns two tables. Table 0 is the page of rows with InNum and the releaser's name
            // and photo, and table 1 is the filtered total. InNum uses count() over
            // PersonID+''+OpenID, which skips a row whenever that concatenation is NULL.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取活动详情
        /// </summary>
        public DataSet GetActivityDetail(string ActivityID, string ActCode)
        {
            // temp stays empty when ActivityID is given. Otherwise it holds a statement that sets
            // @ActID from ActCode.
            StringBuilder strSql = new StringBuilder();
            string temp = "";
            // The ActCode lookup goes into {1}, right after the DECLARE, so @ActID is set before
            // any select reads it. If several activities share the ActCode, the SELECT assignment
            // keeps the value from the last row it reads. If none match, @ActID keeps the value
            // from ActivityID, which is empty text here.
            if (string.IsNullOrEmpty(ActivityID)) {
                temp = " select @ActID=TID from MS13_WeChart_Activity where ActCode='"+ SqlText(ActCode) + "'";
            }
            // Returns four tables in this order: the activity with its releaser, its images, its
            // cards ordered by sort, and its content blocks ordered by sort. Every table is
            // filtered by @ActID alone. The releaser photo is built by replacing the leading '../'
            // in Pic_Url with the admin site base.
            strSql.AppendFormat(@"   
                declare @ActID varchar(50)='{0}'
                {1}

                select a.TID as ActivityID,a.ActName,a.ActTitle,Convert(varchar(10),a.BeginDate,120) as BeginDate,Convert(varchar(10),a.EndDate ,120) as EndDate
	                ,a.Content,a.ImgUrl as BannerImgUrl,a.AudioUrl,a.AudioTime,a.VideoUrl,a.ActivityUrl,a.OrgActivityID,a.MicCode,a.ActType,a.ActBackImgUrl 
                    ,a.ShareImgUrl,a.ActIntroduce,a.ShareTitle
                    ,p.RealName as ReleasePersonName,isnull(a.UnLockNum,0) as UnLockNum
		,REPLACE(p.Pic_Url,'../','https://www.campus-admin.example/Admin/') as ReleasePersonImgUrl
                    ,case when a.ResTempID is null then 0 else 1 end as IsResTemp
                    ,ActTipsImgUrl,ActCode,TempQrCode
                from MS13_WeChart_Activity as a
                left join IAS.dbo.Fenvobex_ContactPerson as p on a.ReleasePersonID =p.ContactPersonId
                where a.TID=@ActID 

                select TID,ImgUrl from TS13_WeChart_Activity_Imgs
                where IsDelete=0 and ActID=@ActID 

                select * from TS13_04_WeChart_Activity_Cards where IsDelete=0 and ActID=@ActID order by sort

                select TID,Content,CType,sort,CardsID from TS13_03_WeChart_Activity_Content
                where IsDelete=0 and ActID=@ActID 
                order by sort
            "
            , SqlText(ActivityID), temp);
            // When both ActivityID and ActCode match nothing, all four tables come back with no
            // rows.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取本机构的发布活动
        /// </summary>
        public DataSet GetReleaseActivity(string MicCode)
        {
            // @SchoolID is resolved from the site row for this MicCode, skipping 'sync' rows. If
            // nothing matches, it stays at its declared value, and only 'super' activities can
            // still pass the final filter.
            StringBuilder strSql = new StringBuilder();
            // Published, non-template activities are listed for the resolved school, together with
            // every 'super' activity from any school. InNum counts only participation logs whose
            // SchoolID equals @SchoolID, so a 'super' activity from another school shows only this
            // school's participants. Rows are ordered newest CreateDateTime first.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)=''
                select @SchoolID= SchoolID from (
	                select top 1 SchoolID from MS15_MicSchoolWeb where IsDelete=0 and SchoolID<>'sync' and MicCode='{0}' 
                ) as t
    
                select a.TID as ActivityID,a.SchoolID,a.ActName,a.ActTitle,a.Content
                    ,a.ImgUrl,a.AudioUrl,a.VideoUrl,a.OrgActivityID,a.ActivityUrl,a.MicCode
                    ,Convert(varchar(10),a.BeginDate,120) as BeginDate
                    ,Convert(varchar(10),a.EndDate ,120) as EndDate
                    ,case when a.BeginDate>GETDATE() then '未开始'
                          when Dateadd(day,1,a.EndDate)<GETDATE() then '已结束' 
                          when a.BeginDate<=GETDATE() or Dateadd(day,1,a.EndDate)>=GETDATE() then '进行中' end as ActStatus
                    ,t.TemplatePhoto as FirstImg,t.TemplateCategory as Category,t.LargeCategory
                    ,ISNULL(c.InNum,0) as InNum
                    ,a.ActType,t.ActBackImgUrl
                    ,p.RealName as ReleasePersonName
		,REPLACE(p.Pic_Url,'../','https://www.campus-admin.example/Admin/') as ReleasePersonImgUrl
                    ,a.ActCode
                from MS13_WeChart_Activity as a 
                left join IAS.dbo.Fenvobex_ContactPerson as p on a.ReleasePersonID = p.ContactPersonId
                left join WX.dbo.Activity_Template as t on a.OrgActivityID=t.TemplateID
                left join (
                    select ActivityID,count(PersonID+''+OpenID) as InNum
	                from MS14_WeChat_InActivity_Log as g
	                where g.IsDelete=0 and g.SchoolID=@SchoolID
	                group by g.ActivityID
                ) as c on a.TID=c.ActivityID
                where a.IsDelete=0 and a.IsRelease=1  and a.IsTemp=0 and (a.SchoolID=@SchoolID or a.ActType='super') 
                order by a.CreateDateTime desc 
            "
            , SqlText(MicCode));
            // Returns one table. ActStatus follows the same three-branch date rule used for the
            // template list.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取发布的活动详情
        /// </summary>
        public DataSet GetReleaseActDetail(string ActivityID, string ActCode, int start, int end)
        {
            // Here the ActCode fragment is placeholder {2}, not {1} as in GetActivityDetail,
            // because {1} is taken by the current user's PersonID.
            StringBuilder strSql = new StringBuilder();
            string temp = "";
            if (string.IsNullOrEmpty(ActivityID)) {
                temp = " select @ActID=TID from MS13_WeChart_Activity where ActCode='"+ SqlText(ActCode) + "'";
            }
            // ActBackImgUrl uses the activity's own value unless it is NULL, in which case it
            // takes the template's value. Returns five tables: the activity row, image URLs,
            // cards, content blocks and the unlock figures. start and end are passed in but no
            // placeholder refers to them, so this batch is never paged.
            strSql.AppendFormat(@"   
                declare @ActID varchar(50)='{0}'
                {2}

                select a.TID as ActivityID,a.SchoolID,a.ActName,a.ActTitle,a.Content
                    ,a.ImgUrl,a.AudioUrl,a.VideoUrl,a.OrgActivityID,a.ActivityUrl,a.MicCode
                    ,Convert(varchar(10),a.BeginDate,120) as BeginDate
                    ,Convert(varchar(10),a.EndDate ,120) as EndDate
                    ,case when a.BeginDate>GETDATE() then '未开始'
                          when Dateadd(day,1,a.EndDate)<GETDATE() then '已结束' 
                          when a.BeginDate<=GETDATE() or Dateadd(day,1,a.EndDate)>=GETDATE() then '进行中' end as ActStatus
                    ,t.TemplatePhoto as FirstImg,t.TemplateCategory as Category,t.LargeCategory
                    ,ISNULL(c.InNum,0) as InNum
                    ,isnull(a.AudioTime,0) as AudioTime
                    ,a.ActType,isnull(a.UnLockNum,0) as UnLockNum
                    ,case when a.ActBackImgUrl is not null then a.ActBackImgUrl 
                        else t.ActBackImgUrl end as ActBackImgUrl
                    ,a.ShareImgUrl,a.ActIntroduce,a.ShareTitle
                    ,p.RealName as ReleasePersonName
		,REPLACE(p.Pic_Url,'../','https://www.campus-admin.example/Admin/') as ReleasePersonImgUrl
                    ,a.ActTipsImgUrl,a.ActCode,a.TempQrCode
                from MS13_WeChart_Activity as a 
                left join WX.dbo.Activity_Template as t on a.OrgActivityID=t.TemplateID
                left join IAS.dbo.Fenvobex_ContactPerson as p on a.ReleasePersonID = p.ContactPersonId
                left join (
                    select ActivityID,count(PersonID+''+OpenID) as InNum
	                from MS14_WeChat_InActivity_Log as g
	                where g.IsDelete=0 and g.ActivityID=@ActID
	                group by g.ActivityID
                ) as c on a.TID=c.ActivityID
                where a.IsDelete=0 and a.TID=@ActID
                order by a.CreateDateTime desc 

                select ImgUrl from TS13_WeChart_Activity_Imgs where IsDelete=0 and ActID=@ActID
 
                select * from TS13_04_WeChart_Activity_Cards where IsDelete=0 and ActID=@ActID order by sort

                select TID,Content,CType,sort,CardsID from TS13_03_WeChart_Activity_Content
                where IsDelete=0 and ActID=@ActID
                order by sort
 
                select isnull(UnLockNum- HelpNum,0) as MinuNum,UnLockNum
                from (
                    select h.TID as HelpID,a.TID as ActID,isnull(a.UnLockNum,0) as UnLockNum 
                        ,(select COUNT(distinct PhoneNo) from TS18_01_Person_Help as p where p.IsDelete=0 and p.HelpID=h.TID) as HelpNum
                    from  MS13_WeChart_Activity as a 
                    left join MS18_WeChat_InActivity_Help as h on h.ActID=a.TID and h.PersonID='{1}'
                    where a.TID=@ActID  
                ) as t
            "
            , SqlText(ActivityID), CurrentUserInfo.PersonID, temp);
            // The last table is the current user's progress toward UnLockNum. HelpNum counts
            // distinct PhoneNo on the user's help records for this activity. For example,
            // UnLockNum 5 with 3 distinct phones gives MinuNum 2. With no help record, h.TID is
            // NULL, the count is 0, and MinuNum equals UnLockNum.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取活动参与人列表
        /// </summary>
        public DataSet GetInActList(string ActivityID, string OpenID, string OrderBy, string Condition, int start, int end)
        {
            // Placeholder order is {0} ActivityID, {1} start, {2} end, {3} OpenID, {4} OrderBy and
            // {5} Condition. Only ActivityID and OpenID go through SqlText.
            StringBuilder strSql = new StringBuilder();
            // #laud totals LNum for each log of the activity, with two rules split at the
            // hard-coded cutoff date. Laud rows before the cutoff are summed directly. Rows on or
            // after it are first reduced to distinct (LogID, OpenID, day, LNum), so three 1-point
            // lauds from one OpenID on one day add 1, not 3. The outer GROUP BY adds the two parts
            // together. #my keeps, for each log, only the newest laud by the given OpenID, which
            // sets IsLaud and LaudDate.
            strSql.AppendFormat(@"   
                select LogID,SUM(LNum) as LNum  
				into #laud
				from (
					select d.LogID,SUM(LNum) as LNum  
					from TS14_02_InActLog_Lauds as d 
					where IsDelete=0 and d.LogID in (
						select TID from MS14_WeChat_InActivity_Log where IsDelete=0 and ActivityID='{0}'
					) and d.CreateDateTime<'2020-01-15'
					group by LogID
					union all
					select LogID,SUM(LNum) as LNum  from (
						select distinct d.LogID,OpenID,Convert(varchar(10),CreateDateTime,120) as CreateDateTime,LNum  
						from TS14_02_InActLog_Lauds as d 
						where IsDelete=0 and d.LogID in (
							select TID from MS14_WeChat_InActivity_Log where IsDelete=0 and ActivityID='{0}'
						) and d.CreateDateTime>='2020-01-15'
					) as t group by LogID
				) as t  group by LogID
 
				select LogID,OpenID,LaudDate 
 	            into #my
 	            from (
 	            select d.LogID,d.OpenID,Convert(varchar(10),d.CreateDateTime,120) as LaudDate
 		            ,ROW_NUMBER() over (Partition by LogID order by d.CreateDateTime desc) as rn 
		            from TS14_02_InActLog_Lauds as d 
		            where IsDelete=0 
			            and d.OpenID='{3}'
			            and d.LogID in (
				            select TID from MS14_WeChat_InActivity_Log where IsDelete=0 and ActivityID='{0}'
			            ) 
	            ) as t where rn=1			 
 
                --CreateDateTime desc
                select TID,ActivityID,PersonID,OpenID,WeName,WeImgUrl  ,InTitle,AudioUrl,VideoUrl
                    ,InDate,LNum,IsLaud,AudioTime
                    ,SchoolName
                    ,(case when OpenID='{3}' then 1 else 0 end) as IsMy
                    ,t.LaudDate
                    ,row_number() over (Order by {4}) as rn
                into #temp
                from (
                    select t.TID,t.ActivityID,t.PersonID,t.OpenID,t.WeName,t.WeImgUrl,t.CreateDateTime
                        ,t.InTitle,t.AudioUrl,t.VideoUrl
	                    ,Convert(varchar(19),t.CreateDateTime,120) as InDate
                        ,t.UploadImgUrl,t.UploadName,ISNULL(d.LNum,0) as LNum
                        ,case when m.OpenID is null or m.OpenID='' then 0 else 1 end as IsLaud
                        ,m.LaudDate
                        ,w.SchoolName,isnull(t.AudioTime,'0') as AudioTime
                    from MS14_WeChat_InActivity_Log as t
                    left join MS15_MicSchoolWeb as w on t.MicCode=w.MicCode and w.IsDelete=0
                    left join #laud as d on t.TID=d.LogID
                    left join #my as m on t.TID=m.LogID
                    where t.IsDelete=0 and t.ActivityID='{0}'
                ) as t where 1=1 {5}

                select * from #temp where rn>{1} and rn<={2}

                select LogID,ImgUrl from TS14_01_InActLog_Imgs 
                where IsDelete=0 and LogID in (select TID from #temp where rn>{1} and rn<={2})
 
                select count(1) from #temp
                
                drop table #temp
                drop table #laud
                drop table #my 
            "
            , SqlText(ActivityID), start, end, SqlText(OpenID), OrderBy, Condition);
            // OrderBy is placed inside ROW_NUMBER's ORDER BY, so it must be a non-empty list over
            // the derived columns, such as "LNum desc". Condition, like the other list filters,
            // must be empty or begin with "and", and it filters before numbering. Returns three
            // tables: the page of logs, the images of exactly those page rows (selected with the
            // same rn window), and the total count.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取参与活动详情
        /// </summary>
        public DataSet GetInActDetail(string LogID, string OpenID)
        {
            // Uses the same cutoff-split laud totals and newest-laud-per-OpenID logic as the
            // participant list, but limited to the single LogID.
            StringBuilder strSql = new StringBuilder();
            // #temp holds at most the one log with this TID, so rn is 1 and no paging applies.
            // SchoolName comes from the site row matching the log's MicCode.
            strSql.AppendFormat(@"   
                select LogID,SUM(LNum) as LNum  
				into #laud
				from (
					select d.LogID,SUM(LNum) as LNum  
					from TS14_02_InActLog_Lauds as d 
					where IsDelete=0 and d.LogID='{0}'
					    and d.CreateDateTime<'2020-01-15'
					group by LogID
					union all
					select LogID,SUM(LNum) as LNum  from (
						select distinct d.LogID,OpenID,Convert(varchar(10),CreateDateTime,120) as CreateDateTime,LNum  
						from TS14_02_InActLog_Lauds as d 
						where IsDelete=0 and d.LogID='{0}'
						    and d.CreateDateTime>='2020-01-15'
					) as t group by LogID
				) as t  group by LogID

                select LogID,OpenID,LaudDate 
 	            into #my
 	            from (
 	            select d.LogID,d.OpenID,Convert(varchar(10),d.CreateDateTime,120) as LaudDate
 		            ,ROW_NUMBER() over (Partition by LogID order by d.CreateDateTime desc) as rn 
		            from TS14_02_InActLog_Lauds as d 
		            where IsDelete=0 
			            and d.OpenID='{1}'
					    and d.LogID ='{0}'
	            ) as t where rn=1			
  
                select TID,ActivityID,PersonID,OpenID,WeName,WeImgUrl  ,InTitle,AudioUrl,VideoUrl
                    ,InDate,LNum,IsLaud,AudioTime,SchoolName,LaudDate
                    ,row_number() over (Order by CreateDateTime desc) as rn
                into #temp
                from (
                    select t.TID,t.ActivityID,t.PersonID,t.OpenID,t.WeName,t.WeImgUrl,t.CreateDateTime
                        ,t.InTitle,t.AudioUrl,t.VideoUrl
	                    ,Convert(varchar(19),t.CreateDateTime,120) as InDate
                        ,t.UploadImgUrl,t.UploadName,ISNULL(d.LNum,0) as LNum
                        ,case when m.OpenID is null or m.OpenID='' then 0 else 1 end as IsLaud,LaudDate
                        ,isnull(t.AudioTime,'0') as AudioTime,p.SchoolName
                    from MS14_WeChat_InActivity_Log as t
                    left join MS15_MicSchoolWeb as p on t.MicCode=p.MicCode and p.IsDelete=0
                    left join #laud as d on t.TID=d.LogID
                    left join #my as m on t.TID=m.LogID
                    where t.IsDelete=0 and t.TID='{0}'
                ) as t

                select * from #temp

                select LogID,ImgUrl from TS14_01_InActLog_Imgs 
                where IsDelete=0 and LogID='{0}'

                select distinct LogID,OpenID,WeName,WeImgUrl from TS14_02_InActLog_Lauds where IsDelete=0 and LogID='{0}'
  
                drop table #temp
                drop table #laud
                drop table #my 
            "
            , SqlText(LogID), SqlText(OpenID));
            // Returns three tables: the log row, its images and its lauders. The lauder list is
            // DISTINCT over LogID, OpenID, WeName and WeImgUrl, so one OpenID whose WeName or
            // WeImgUrl changed between lauds appears once per variant.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取参加我的活动记录
        /// </summary>
        public DataSet GetMyInActLog(string OpenID)
        {
            // {0} is the current user's PersonID, used to pick that user's logs, and {1} is the
            // OpenID whose lauds set IsLaud.
            StringBuilder strSql = new StringBuilder();
            // ROW_NUMBER is partitioned by ActivityID and ordered by newest first, and the filter
            // on rn=1 keeps only the user's latest log per activity. The person join matches
            // PersonID against either OrgPersonID or TID, both cast to varchar(50). WeName prefers
            // the person record unless it is NULL or empty, and WeImgUrl prefers it unless it is
            // NULL.
            strSql.AppendFormat(@"    	    
                select LogID,SUM(LNum) as LNum  
				into #laud
				from (
					select d.LogID,SUM(LNum) as LNum  
					from TS14_02_InActLog_Lauds as d 
					where IsDelete=0 and d.LogID in (
						select TID from MS14_WeChat_InActivity_Log where IsDelete=0 and PersonID='{0}'
					) and d.CreateDateTime<'2020-01-15'
					group by LogID
					union all
					select LogID,SUM(LNum) as LNum  from (
						select distinct d.LogID,OpenID,Convert(varchar(10),CreateDateTime,120) as CreateDateTime,LNum  
						from TS14_02_InActLog_Lauds as d 
						where IsDelete=0 and d.LogID in (
							select TID from MS14_WeChat_InActivity_Log where IsDelete=0 and PersonID='{0}'
						) and d.CreateDateTime>='2020-01-15'
					) as t group by LogID
				) as t  group by LogID
   
                select LogID,OpenID,LaudDate 
 	            into #my
 	            from (
 	            select d.LogID,d.OpenID,Convert(varchar(10),d.CreateDateTime,120) as LaudDate
 		            ,ROW_NUMBER() over (Partition by LogID order by d.CreateDateTime desc) as rn 
		            from TS14_02_InActLog_Lauds as d 
		            where IsDelete=0 
			            and d.OpenID='{1}'
					    and d.LogID in (select LogID from MS14_WeChat_InActivity_Log where IsDelete=0 and PersonID='{0}')
	            ) as t where rn=1	
                 
                select t.TID as LogID,p.OrgPersonID as PersonID, a.ActName,t.CreateDateTime,t.UploadImgUrl,t.UpLoadName
	            ,(case when p.WeName IS null or p.WeName='' then t.WeName else p.WeName end) as WeName
	            ,(case when p.WeImgUrl IS null then t.WeImgUrl else p.WeImgUrl end) as WeImgUrl
                ,InTitle,t.AudioUrl,t.VideoUrl
                ,LNum,IsLaud,t.AudioTime,t.LaudDate
                into #temp
	            from (
		            select a.TID,Convert(varchar(19),a.CreateDateTime,120) as CreateDateTime,a.ActivityID
			            ,a.PersonID,a.WeName,a.WeImgUrl,InTitle,AudioUrl,VideoUrl
						,a.UploadImgUrl,a.UpLoadName,ISNULL(d.LNum,0) as LNum
                        ,case when m.OpenID is null or m.OpenID='' then 0 else 1 end as IsLaud,m.LaudDate
                        ,isnull(a.AudioTime,'0') as AudioTime
			            ,ROW_NUMBER() over (partition by ActivityID order by a.CreateDateTime desc) as rn
		            from MS14_WeChat_InActivity_Log as a 
		            left join #laud as d on a.TID=d.LogID
					left join #my as m on a.TID=m.LogID
		            where a.IsDelete=0 and PersonID='{0}'
	            ) as t 
	            left join MS13_WeChart_Activity as a on t.ActivityID=a.TID
	            left join MS10_WeChart_Person as p on p.IsDelete=0 and
                     (t.PersonID=Convert(varchar(50),p.OrgPersonID) or t.PersonID=Convert(varchar(50),p.TID)) 
	            where t.rn=1 

                select * from #temp

                select LogID,ImgUrl from TS14_01_InActLog_Imgs where IsDelete=0 and LogID in (select LogID from #temp)

                select distinct LogID,OpenID,WeName,WeImgUrl from TS14_02_InActLog_Lauds where IsDelete=0 and LogID in (select LogID from #temp)

               drop table #temp
                drop table #laud
                drop table #my
     
            "
            , CurrentUserInfo.PersonID, SqlText(OpenID));
            // Returns three tables: the latest log per activity, the images of those logs, and the
            // distinct lauders of those logs.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取我的微信用户信息
        /// </summary>
        public DataSet GetMyWxInfo()
        {
            // Rows are matched where either OrgPersonID or TID equals the current PersonID.
            // Birthday and Sex come from the contact person record when one joins, otherwise from
            // the student record, and otherwise they are NULL.
            StringBuilder strSql = new StringBuilder();
            // A NULL or empty Birthday is replaced by a fixed literal date before the yyyy-mm-dd
            // conversion. 'male' and 'female' map to their labels, and any other Sex value, NULL
            // included, gets the same label as 'male'.
            strSql.AppendFormat(@"     
                 select a.OpenID,OrgPersonID as PersonID,WeName as PersonName, WeImgUrl,WeName 
	                ,c.ClientName as SchoolName
	                ,(case when p.ContactPersonId is not null then p.Birthday
	                      when s.StudentID is not null then s.Birthday 
	                      else null end) as Birthday
	                ,(case when p.ContactPersonId IS not null then p.Sex
		                  when s.StudentID IS not null then s.Sex
		                  else null end) as Sex
	               ,a.PhoneNo
	               ,a.UserName
                 into #temp
                 from MS10_WeChart_Person as a
                 left join IAS.dbo.Fenvobex_ContactPerson as p on a.OrgPersonID=p.ContactPersonId
                 left join WX.dbo.Fenvobex_Student as s on a.OrgPersonID=s.StudentID
                 left join IAS.dbo.Fenvobex_Client as c on a.SchoolID=c.ClientId
                 where (a.OrgPersonID='{0}' or a.TID='{0}')
 
                 select t.OpenID,t.PersonID,t.PersonName,t.WeName,t.WeImgUrl,t.SchoolName
	                ,Convert(varchar(10),(case when t.Birthday is null or t.Birthday ='' then '2019-01-01' else t.Birthday end),120) as Birthday
	                ,(case when t.Sex='male' then '男'
		                  when t.Sex='female' then '女'
		                  else '男' end) as Sex
	                ,PhoneNo,UserName
                 from #temp as t
 
                 drop table #temp 
            "
            , CurrentUserInfo.PersonID);
            // Returns one table, with one row per matching person record, which can be several
            // rows or none.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取学校二维码
        /// </summary>
        public DataSet GetSchoolQrInfo(string MicCode)
        {
            // The QR path is rebuilt with the same drop-two-characters-and-prefix rule used by
            // GetMicSchoolInfo. Returns one row per non-deleted site with this code.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"     
                 select 'https://www.school-files.example/MicSchoolFiles'+RIGHT(QrCodeUrl,len(QrCodeUrl)-2) as QrCodeUrl
                    ,SchoolName,ContactNumber,DetailAddress 
                 from MS15_MicSchoolWeb where IsDelete=0 and MicCode='{0}'
            "
            , SqlText(MicCode));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取活动背景图
        /// </summary>
        public DataSet GetActBackImg(string ActivityID)
        {
            // Returns only the template's background image. The activity's own ActBackImgUrl is
            // not read here, unlike in GetReleaseActDetail, and the left join yields NULL when the
            // activity has no template.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"     
                select a.TID as ActID,t.ActBackImgUrl 
                from MS13_WeChart_Activity as a
                left join WX.dbo.Activity_Template as t on a.OrgActivityID=t.TemplateID
                where TID='{0}'
            "
            , SqlText(ActivityID));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取分享信息
        /// </summary>
        public DataSet GetShareInfo(string ShareNo)
        {
            // Resolves a ShareNo to the shared activity, the sharing school and person, and the
            // MicCode, taking only non-deleted share rows.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@" 
                select  ShareNo,ActID,ShareSchoolID,SharePersonID,MicCode 
                 from TS13_02_WeChart_Activity_ShareLog where IsDelete=0 and ShareNo='{0}' 
            "
            , SqlText(ShareNo));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取咨询记录
        /// </summary>
        public DataSet GetMyConsult(int start, int end)
        {
            // Placeholder order is {0} start, {1} end and {2} the current user's SchoolID. Returns
            // two tables: the page of consult records, newest first, with the date cut to
            // yyyy-mm-dd, and the total count for the school.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"     
                  select CONVERT(varchar(10),CreateDateTime,120) as CreateDateTime 
	                ,PersonName,PhoneNo
                    ,Row_Number() over (Order by CreateDateTime desc) as rn
                  into #temp
                  from MS16_WeChat_Consult_Log
                  where IsDelete=0 and SchoolID='{2}'
                    
                  select * from #temp where rn>{0} and rn<={1}
                  select count(1) from #temp
                  drop table #temp 
            "
            , start, end,CurrentUserInfo.SchoolID);
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 绑微信获取账户信息
        /// </summary>
        public DataSet GetUserInfoForBind(string OpenID,string Username)
        {
            // Returns three tables. Table 0 holds person rows bound to this OpenID, and table 1
            // holds person rows with this UserName. Table 2 gathers login candidates for the
            // UserName: active contact persons labeled 'teacher', students with status 'A' labeled
            // 'student', and person rows whose Remark is 'wx', which are also labeled 'teacher'.
            // An empty photo is replaced by a default relative path.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"     
                select TID,OpenID,WeName,WeImgUrl,UserName,Password,OrgPersonID,OrgPersonName,AccType,Remark,MicCode
                from MS10_WeChart_Person 
                where IsDelete=0 and OpenID='{0}'

                select TID,OpenID,WeName,WeImgUrl,UserName,Password,OrgPersonID,OrgPersonName,AccType,Remark,MicCode
                from MS10_WeChart_Person 
                where IsDelete=0 and UserName='{1}'
 
                 select * 
                 from (
	                 select a.ClientId as SchoolID,a.ContactPersonId as PersonID,a.RealName as PersonName,a.Username,a.Password,'teacher' as AccType
		                ,c.UserName as MicCode 
                        ,(case when a.Pic_Url='' or Pic_Url IS null then '../TeacherUpLoadImages/defaltPhoto.png' else Pic_Url end) as PhotoUrl
                        ,'' as Remark	  	                 
                     from IAS.dbo.Fenvobex_ContactPerson as a
	                 left join IAS.dbo.Fenvobex_Client as c on a.ClientId=c.ClientId
	                 where a.AccountStatus='on' and a.Username='{1}'
	                 union all
	                 select s.ClientId as SchoolID,s.StudentID as PersonID,s.StudentName as PersonName,s.UserName,s.Password,'student' as AccType
		                 ,c.UserName as MicCode 
                         ,(case when s.Photo_Url='' or Photo_Url IS null then '../StudentUpLoadImages/defaltPhoto.png' else Photo_Url end) as PhotoUrl
                         ,'' as Remark	                 
                     from WX.dbo.Fenvobex_Student as s
	                 left join IAS.dbo.Fenvobex_Client as c on s.ClientId=c.ClientId
	                 where s.StudentStatus='A' and s.UserName='{1}'
                     union all
	                 select s.SchoolID as SchoolID,s.OrgPersonID as PersonID,s.WeName as PersonName,s.UserName,s.Password,'teacher' as AccType
		                 ,s.MicCode as MicCode 
                         ,(case when s.WeImgUrl='' or WeImgUrl IS null then '../StudentUpLoadImages/defaltPhoto.png' else WeImgUrl end) as PhotoUrl
                         ,s.Remark
	                 from MS10_WeChart_Person as s 
	                 where s.UserName='{1}' and s.Remark='wx'
                 ) as t
            "
            , SqlText(OpenID),SqlText(Username));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        #region 微官网

        /// <summary>
        /// 获取微官网列表
        /// </summary>
        public DataSet GetMicWebList(string Condition, int start, int end)
        {
            // The innermost select resolves Username to the contact person's Username when one
            // matches the MicCode, and otherwise to the person row's UserName. The middle
            // ROW_NUMBER keeps, per resolved Username, only the row with the highest MicCode. The
            // outer UserName and Password prefer the person row's values (MicUserName, MicPsd) and
            // fall back to the resolved ones.
            StringBuilder strSql = new StringBuilder();
            // Condition follows "t.rn=1", so it must be empty or begin with "and". The outer rn is
            // computed only over surviving rows, ordered by MicCode descending. Returns two
            // tables: the page and the total count.
            strSql.AppendFormat(@"   
                select MicID,MicCode,UserName,[Password],SchoolName,BannerTitle,MicUrl,LogoUrl
	                ,ROW_NUMBER() over (Order by MicCode desc) as rn
                into #temp
                from (
	                select MicID,(case when MicUserName IS null then Username else MicUserName end) as UserName
		                ,(case when MicPsd IS null then [Password] else MicPsd end) as [Password]
		                ,MicCode,SchoolName,BannerTitle,MicUrl,LogoUrl
		                ,ROW_NUMBER() over (Partition by Username Order by MicCode desc) as rn
	                from (
		                select ms10.UserName as MicUserName,ms10.[Password] as MicPsd
							,ms15.BannerTitle,ms15.MicCode,ms15.SchoolName 
			                ,'http://www.campus-admin.example/MicroWebsite/index.aspx?username='+ms15.MicCode as MicUrl
			                ,(case when p.Username is null then ms10.UserName else p.Username end) as Username
			                ,(case when p.[Password] is null then ms10.[Password] else p.[Password] end) as [Password] 
                            ,ms15.TID as MicID
                            ,ms15.LogoUrl
		                from MS15_MicSchoolWeb as ms15
		                left join MS10_WeChart_Person as ms10 on ms15.MicCode=ms10.UserName and ms10.IsDelete=0
		                left join IAS.dbo.Fenvobex_ContactPerson as p on ms15.MicCode=p.Username
		                where ms15.IsDelete=0 --and ms15.TID='1D30F868-0AC5-48AD-A8F6-524FE41BE59A'
	                ) as t 
                ) as t where t.rn=1 {0}
 
                select * from #temp where rn>{1} and rn<={2}
                select COUNT(1) from #temp
                drop table #temp

            "
            ,Condition,start,end);
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取微官网详情
        /// </summary>
        public DataSet GetMicWebDetail(string MicCode)
        {
            // All three selects run on every call, and each returns its own table. Table 0 is the
            // existing site, with Province, City and District turned into names by matching cityId
            // as text. Table 1 is the client whose UserName is this code, shown with placeholder
            // images. Table 2 is the fixed template site row, with address fields and MicCode
            // blanked.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                ---已有微官网
                select TID as MicID,BannerTitle,BannerSubtitle,SchoolName,LogoUrl,QrCodeUrl
	                ,t.ContactPerson,ContactNumber,ShowContactPerson
                    ,p.cityName Province,c.cityName City,d.cityName District,DetailAddress
                  --  ,Province,City,District
	                ,Pic1,Pic2,Pic3,Pic4 
	                ,SchoolIntroduce,TeacherIntroduce,CourseIntroduce,StudentIntroduce
	                ,Feature,MicCode
                from MS15_MicSchoolWeb as t
                left join WX.dbo.Fenvobex_City p on CAST(p.cityId as varchar(10)) =t.Province
                left join WX.dbo.Fenvobex_City c on CAST(c.cityId as varchar(10)) =t.City
                left join WX.dbo.Fenvobex_City d on CAST(d.cityId as varchar(10)) =t.District
                where IsDelete=0 and t.MicCode='{0}'
                ----没有微官网，但是加盟校
                select '' as MicID,'' as BannerTitle,'' as BannerSubtitle,c.ClientName as SchoolName 
	                ,'../SchoolUpLoadImages/uploadImgBig.png' LogoUrl
                    ,'../SchoolUpLoadImages/uploadImgBig.png' QrCodeUrl
	                ,'' as ContactPerson,c.Telephone as ContactNumber,'' as ShowContactPerson
                    ,p.cityName Province,cx.cityName City,d.cityName District 
	              --  ,c.Address_Province Province,c.Address_City as City,c.Address_District District
	                ,c.Address_Detail DetailAddress 
                    ,'../SchoolUpLoadImages/uploadImgBig.png' Pic1
                    ,'../SchoolUpLoadImages/uploadImgBig.png' Pic2
                    ,'../SchoolUpLoadImages/uploadImgBig.png' Pic3
                    ,'../SchoolUpLoadImages/uploadImgBig.png' Pic4
	                ,c.Remark SchoolIntroduce,'' TeacherIntroduce,'' CourseIntroduce,'' StudentIntroduce
	                ,'' Feature,UserName as MicCode
                from IAS.dbo.Fenvobex_Client as c
                left join WX.dbo.Fenvobex_City p on CAST(p.cityId as varchar(10)) =c.Address_Province
                left join WX.dbo.Fenvobex_City cx on CAST(cx.cityId as varchar(10)) =c.Address_City
                left join WX.dbo.Fenvobex_City d on CAST(d.cityId as varchar(10)) =c.Address_District
                where UserName='{0}' and ClientStatus='on'
                ----没有官网，并且不是加盟校，需要新增，调取C0064
                select '' as MicID,BannerTitle,BannerSubtitle,SchoolName
                    ,'../SchoolUpLoadImages/uploadImgBig.png' LogoUrl
                    ,'../SchoolUpLoadImages/uploadImgBig.png' QrCodeUrl
	                ,t.ContactPerson,ContactNumber,ShowContactPerson
                    ,'' as Province,'' as City,'' as District,'' as DetailAddress
	                ,Pic1,Pic2,Pic3,Pic4 
	                ,SchoolIntroduce,TeacherIntroduce,CourseIntroduce,StudentIntroduce
	                ,Feature,'' as MicCode
                from MS15_MicSchoolWeb as t 
                where IsDelete=0 and t.MicCode='C0064'
            "
            , SqlText(MicCode));
            // A code with no site row and no active client still gets table 2, because that select
            // does not depend on the argument.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取教师列表
        /// </summary>
        public DataSet GetMicTeacherList(string MicCode, string Condition, int start, int end)
        {
            // #temp holds the teachers already saved for this site. The union adds active contact
            // persons of the client whose UserName is this code, skipping those already in #temp,
            // with TID NULL and IsShow 0.
            StringBuilder strSql = new StringBuilder();
            // The union uses "select * from #temp", so the column order of #temp must stay
            // positionally equal to the first branch: TID, TeacherID, Major,
            // TeachingCharacteristics, Pic_Url, RealName, IsShow. Rows are numbered with IsShow
            // descending and then RealName, so shown teachers come first. An empty Pic_Url gets
            // the default photo. Condition is placeholder {3} and must begin with "and".
            strSql.AppendFormat(@"   
                select TID,TeacherID,Major,TeachingCharacteristics,Pic_Url,RealName,IsShow
                into #temp
                from TS15_03_MicWeb_Teacher as t
                where t.IsDelete=0 and t.MicCode='{0}'

                select TID,TeacherID,RealName,Major,TeachingCharacteristics,IsShow
	                ,case when Pic_Url='' or Pic_Url is null then '../TeacherUpLoadImages/defaltPhoto.png'
		                else Pic_Url end as Pic_Url 
	                ,ROW_NUMBER() over (Order by IsShow Desc,RealName) as rn
                into #temp1
                from (
	                select null as TID,ContactPersonId as TeacherID,Major,TeachingCharacteristics,Pic_Url,RealName,0 as IsShow 
	                from IAS.dbo.Fenvobex_ContactPerson as p
	                where p.AccountStatus='on' and p.ClientId in (select ClientId from IAS.dbo.Fenvobex_Client where UserName='{0}')
		                and p.ContactPersonId not in (select TeacherID from #temp)
	                union all
	                select * from #temp
                ) as t where 1=1 {3} 

                select * from #temp1 where rn>{1} and rn<={2}
                select COUNT(1) from #temp1
                drop table #temp
                drop table #temp1 
            "
           , SqlText(MicCode), start, end,Condition);
            // Returns two tables: the page of teachers and the count of all candidates after
            // Condition.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取教师详情
        /// </summary>
        public DataSet GetMicTeacherDetail(string TeacherID)
        {
            // The site teacher row gets IsShow 1 and the contact person row gets IsShow 0. TOP 1
            // ordered by IsShow descending therefore prefers the site row when both exist. TID is
            // converted to varchar so it can share a column with the '' of the second branch.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                select top 1 *
                from (
	                select Convert(Varchar(50),TID) as TID,TeacherID,RealName,Major,TeachingCharacteristics,Pic_Url,1 as IsShow 
		                from TS15_03_MicWeb_Teacher as a 
	                where a.TeacherID='{0}'
	                union all
	                select '' as TID,ContactPersonId as TeacherID,RealName,Major,TeachingCharacteristics,Pic_Url,0 as IsShow 
	                from IAS.dbo.Fenvobex_ContactPerson as p 
	                where p.ContactPersonId='{0}'
                ) as t
                order by t.IsShow desc

            "
           , SqlText(TeacherID));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取课程列表
        /// </summary>
        public DataSet GetMicCourseList(string MicCode, string Condition, int start, int end)
        {
            // Condition ({3}) follows the MicCode filter directly and must be empty or begin with
            // "and". Rows are numbered newest CreateDateTime first. Returns two tables: the page
            // and the total count.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                select TID,CourseName,CourseTarget,CourseRemark,CoursePicture,CourseStatus,MicCode 
	                ,ROW_NUMBER() over (Order by CreateDateTime desc) as rn
                into #temp
                from  TS15_02_MicWeb_Course as t
                where IsDelete=0 and MicCode='{0}' {3}

                select * from #temp where rn>{1} and rn<={2}
                select COUNT(1) from #temp
                drop table #temp 
            "
           , SqlText(MicCode), start, end,Condition);
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取课程详情
        /// </summary>
        public DataSet GetMicCourseDetail(string TID)
        {
            // Returns the course together with its video and link fields, or no row if the course
            // is deleted or not found.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                select TID,CourseName,CourseTarget,CourseRemark,CoursePicture,CourseStatus,MicCode 
                     ,VideoUrl,VideoTitle,VideoName,VideoFrontImgUrl,IsLink,LinkUrl 
                from  TS15_02_MicWeb_Course
                where IsDelete=0 and TID='{0}'  
            "
           , SqlText(TID));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取学员风采列表
        /// </summary>
        public DataSet GetMicStudentList(string MicCode, string Condition, int start, int end)
        {
            // Uses the same paging layout as the course list: Condition is {3} and must begin with
            // "and", rows are newest first, and two tables come back, the page and the count.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                select TID,StyleTitle,StylePhoto,MicCode 
	                ,ROW_NUMBER() over (Order by CreateDateTime desc) as rn
                into #temp
                from  TS15_01_MicWeb_Student as t
                where IsDelete=0 and MicCode='{0}' {3}

                select * from #temp where rn>{1} and rn<={2}
                select COUNT(1) from #temp
                drop table #temp
            "
           , SqlText(MicCode), start, end,Condition);
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取学员风采详情
        /// </summary>
        public DataSet GetMicStudentDetail(string TID)
        {
            // The single row comes back with an rn column, so it has the same columns as a list
            // row.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                select TID,StyleTitle,StylePhoto,MicCode 
	                ,ROW_NUMBER() over (Order by CreateDateTime desc) as rn 
                from  TS15_01_MicWeb_Student
                where IsDelete=0 and TID='{0}'  
            "
           , SqlText(TID));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取学校ID
        /// </summary>
        public DataSet GetSchoolIDByMicCode(string MicCode)
        {
            // Collects SchoolID candidates from the client table (ClientId where UserName is this
            // code) and from non-deleted site rows, then returns one row of them. An empty table
            // means neither source knows the code.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                select top 1 * 
                from (
	                select ClientId as SchoolID from IAS.dbo.Fenvobex_Client where UserName='{0}'
	                union all
	                select SchoolID from MS15_MicSchoolWeb where IsDelete=0 and MicCode='{0}'
                ) as t 
            "
           , SqlText(MicCode));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
        /// 检查编码
        /// </summary>
        public DataSet CheckMicCode(string MicCode)
        {
            // Only non-deleted site rows are checked, so an empty table means no live site uses
            // this MicCode.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                select *
                from (
	                --select ClientId as SchoolID from IAS.dbo.Fenvobex_Client where ClientStatus='on' and UserName='{0}'
	                --union all
	                select SchoolID from MS15_MicSchoolWeb where IsDelete=0 and MicCode='{0}'
                ) as t
            "
           , SqlText(MicCode));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取城市
        /// </summary>
        public DataSet GetCityInfo()
        {
            // Returns every city row with cityIsIssue=1. These are the IDs that site and client
            // address fields are matched against as text.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"    
                select cityId,cityName,citySortId from WX.dbo.Fenvobex_City as a where a.cityIsIssue=1
            "
           );
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取阳光二维码
        /// </summary>
        public DataSet GetActSunQrCode(string ShareNo)
        {
            // Follows the share log from ShareNo to the activity and returns its SunQrCode. There
            // is one row per activity referenced by non-deleted share rows with that number.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"     
            select SunQrCode from MS13_WeChart_Activity 
            where TID in (select ActID from TS13_02_WeChart_Activity_ShareLog where IsDelete=0 and ShareNo='{0}')

            "
           , SqlText(ShareNo));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 设置阳光二维码
        /// </summary>
        public DataSet SetActSunQrCode(string ActID, string QrCode)
        {
            // The argument named ActID is matched against ShareNo in the share log, not against
            // the activity's TID. Every activity referenced by a non-deleted share row with that
            // number gets the new SunQrCode.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@" 
                Update MS13_WeChart_Activity set SunQrCode='{0}' 
                where TID in (select ActID from TS13_02_WeChart_Activity_ShareLog where IsDelete=0 and ShareNo='{1}')
            "
           ,SqlText(QrCode), SqlText(ActID));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// Sets SunQrCode on every activity whose ActCode equals the given code. No IsDelete filter
        /// is applied, and when no activity matches, no rows change.
        /// </summary>
        public DataSet SetActSunQrCodeByActCode(string ActCode, string QrCode)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@" 
                Update MS13_WeChart_Activity set SunQrCode='{0}' 
                where ActCode ='{1}'
            "
           , SqlText(QrCode), SqlText(ActCode));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        #endregion

        #region 机构组成员展厅banner
        /// <summary>
        /// 获取首页
        /// </summary>
        public DataSet GetFront(string MicCode)
        {
            // Returns the non-deleted front page rows for this code, with the school name taken
            // from the site row by MicCode.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                select a.TID as WebPageID,a.Remark,a.MicCode ,s.SchoolName ClientName
                from MS17_WeChatFrontPage as a
                left join MS15_MicSchoolWeb as s on a.MicCode=s.MicCode
                where a.IsDelete=0 and a.MicCode='{0}'
            "
           , SqlText(MicCode));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
        /// 按模板创建首页
        /// </summary>
        public DataSet CreateFrontPageByModel(string MicCode)
        {
            // Placeholder order is {0} the current user's SchoolID, {1} PersonID, used for both
            // creator and modifier, and {2} the escaped MicCode.
            StringBuilder strSql = new StringBuilder();

            // The INSERT has no column list, so the select's values must match MS17's column order
            // exactly. Each row whose MicCode is 'Model' becomes a new page with a fresh NEWID and
            // the banner fields copied. Nothing checks for an existing page, so each call adds
            // more page rows. Only page rows are copied, so the banner and video tables list only
            // rows already tied to pages of this code.
            strSql.AppendFormat(@"  
                insert into MS17_WeChatFrontPage
                select Newid(),'{0}',getdate(),'{1}',getdate(),'{1}',0
	                ,BannerTitle,BannerSubtitle,BannerImgUrl,'{2}','{2}',null
                from MS17_WeChatFrontPage where MicCode='Model'
 
                select a.TID as WebPageID,a.Remark,a.MicCode ,s.ClientName
                from MS17_WeChatFrontPage as a
                left join MS02_SchoolInfo as s on a.MicCode=s.UserName
                where a.IsDelete=0 and a.MicCode='{2}'

                select TID,WePageID,BannerTitle,BannerSubtitle,BannerImgUrl,IsLink,LinkUrl
                from TS17_02_FrontPageBanner
                where IsDelete=0 and WePageID in (select TID from MS17_WeChatFrontPage where IsDelete=0 and MicCode='{2}')
                order by CreateDateTime desc
 
                select TID,WePageID,VType,Title,FrontImgUrl,VideoUrl,VideoName
                from TS17_01_WePageVideo
                where IsDelete=0 and WePageID in (select TID from MS17_WeChatFrontPage where IsDelete=0 and MicCode='{2}')
                order by CreateDateTime desc 
            "
          , CurrentUserInfo.SchoolID, CurrentUserInfo.PersonID, SqlText(MicCode));
            // Returns three tables: the code's pages, with the client name taken from MS02 by
            // UserName, then banners and then videos, each newest first.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取首页
        /// </summary>
        public DataSet GetFrontPageDetail(string MicCode)
        {
            // Same three-table layout as the one returned after creation: page, banners, videos.
            // Here the client name comes from MS02, whereas GetFront takes it from the site row.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                select a.TID,a.Remark,s.ClientName
                from MS17_WeChatFrontPage as a
                left join MS02_SchoolInfo as s on a.MicCode=s.UserName
                where a.IsDelete=0 and a.MicCode='{0}'

                select TID,WePageID,BannerTitle,BannerSubtitle,BannerImgUrl,IsLink,LinkUrl
                from TS17_02_FrontPageBanner
                where IsDelete=0 and WePageID in (select TID from MS17_WeChatFrontPage where IsDelete=0 and MicCode='{0}')
                order by CreateDateTime desc
 
                select TID,WePageID,VType,Title,FrontImgUrl,VideoUrl,VideoName
                from TS17_01_WePageVideo
                where IsDelete=0 and WePageID in (select TID from MS17_WeChatFrontPage where IsDelete=0 and MicCode='{0}')
                order by CreateDateTime desc
            "
            , SqlText(MicCode));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取视频
        /// </summary>
        public DataSet GetFrontPageVideo(string MicCode)
        {
            // Returns the videos of all non-deleted pages for this code, newest first.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"    
                select TID,WePageID,VType,Title,FrontImgUrl,VideoUrl,VideoName
                from TS17_01_WePageVideo
                where IsDelete=0 
                    and WePageID in (select TID from MS17_WeChatFrontPage where IsDelete=0 and MicCode='{0}')
                   
                order by CreateDateTime desc
            "
            , SqlText(MicCode));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取banner
        /// </summary>
        public DataSet GetFrontPageBanner(string MicCode)
        {
            // Returns the banners of all non-deleted pages for this code, newest first.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"    
                select TID,WePageID,BannerTitle,BannerSubtitle,BannerImgUrl,IsLink,LinkUrl 
                from TS17_02_FrontPageBanner
                where IsDelete=0 
                    and WePageID in (select TID from MS17_WeChatFrontPage where IsDelete=0 and MicCode='{0}')
                order by CreateDateTime desc 
            "
            , SqlText(MicCode));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
        /// 获取课程
        /// </summary>
        public DataSet GetFrontPageCourse(string MicCode)
        {
            // Each media path first has '//' collapsed to '/', then loses its first two
            // characters, and is then prefixed with the admin base. For example, "..//img/a.png"
            // becomes "../img/a.png" (length 12), and SUBSTRING from 3 for 10 characters gives
            // "/img/a.png". NULL or empty paths return ''. Only courses with CourseStatus=1 are
            // listed, newest first.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"    
                 select TID,CourseName,CourseTarget,CourseRemark
	                ,case when CoursePicture='' or CoursePicture is null then ''
		                else 'https://www.campus-admin.example//Admin'+substring(REPLACE(CoursePicture,'//','/'),3,len(REPLACE(CoursePicture,'//','/'))-2) end as CoursePicture
	                ,VideoTitle,VideoName,IsLink--,LinkUrl
	                ,case when VideoUrl='' or VideoUrl is null then ''
		                else 'https://www.campus-admin.example//Admin'+substring(REPLACE(VideoUrl,'//','/'),3,len(REPLACE(VideoUrl,'//','/'))-2) end as VideoUrl
	                ,case when VideoFrontImgUrl='' or VideoFrontImgUrl is null then ''
		                else 'https://www.campus-admin.example//Admin'+substring(REPLACE(VideoFrontImgUrl,'//','/'),3,len(REPLACE(VideoFrontImgUrl,'//','/'))-2) end as VideoFrontImgUrl
                 from TS15_02_MicWeb_Course 
                 where IsDelete=0 and CourseStatus=1 and MicCode='{0}'
                Order by CreateDateTime desc
            "
            , SqlText(MicCode));
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        #endregion
    }
}
