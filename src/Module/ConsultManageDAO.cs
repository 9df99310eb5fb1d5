/*
 * Builds and runs T-SQL batches behind a sales consultation module: lookup lists for filters,
 * consult and appointment lists, follow-up history, reminder lists and counts, and order and staff
 * statistics. Each public method formats one SQL text with StringBuilder.AppendFormat and returns
 * the DataSet from SQLHelper.ExecuteDataset. SchoolID and PersonID come from CurrentUserInfo cast
 * to BasicUserInfo, caller dates and IDs pass through EscapeSqlValue, and caller-built fragments
 * such as Range, Condition and OrderBy go in as they are. Paged queries number rows with
 * ROW_NUMBER in temp tables and return the page first, then a total count, sometimes followed by
 * totals. Methods keep no state of their own and need no call order.
 */
using System;
using System.Data;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Utility;
namespace DALMERO.DAL.Module
{
    /// <summary>
    /// Every query method casts CurrentUserInfo to BasicUserInfo, so an instance built from user
    /// info of another type fails with InvalidCastException on its first query, not at
    /// construction.
    /// </summary>
    public class ConsultManageDAO : BaseWSDAO
    {
        /// <summary>
        /// Only forwards the user info to BaseWSDAO; nothing is checked here, and the cast to
        /// BasicUserInfo happens later inside each query method.
        /// </summary>
        public ConsultManageDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        { }

        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value stays inside the surrounding '...' literal:
            // a'b becomes a''b, which SQL Server reads back as a'b. Null is returned as null, and
            // AppendFormat writes a null argument as an empty string, giving the literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取是否为主管理,超级管理
        /// </summary>
        /// <returns></returns>
        public DataSet GetLoginInfo()
        {
            var MySql = new StringBuilder();
            // Returns the PersonID of each non-deleted member of every non-deleted group whose
            // manager is the current user. The member table is left-joined, so a managed group
            // without members still yields a row with a null PersonID. An empty table therefore
            // means the user manages no group, while a non-empty one does not prove the group has
            // members.
            MySql.AppendFormat(
                @"   
				select ts42.PersonID 
				from MS42_DepartmentGroup as ms42
				left join TS42_01_GroupMember as ts42 on ms42.TID=ts42.GroupID and ts42.IsDelete=0
				where ms42.ManagePersonID='{0}' and ms42.IsDelete=0 
            ", ((BasicUserInfo)this.CurrentUserInfo).PersonID);

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 创建人列表
        /// </summary>
        /// <param name="IsPrincipal">是否校长</param>
        /// <returns></returns>
        public DataSet GetCreatePersonList(bool IsPrincipal)
        {
            var MySql = new StringBuilder();
            // Principals get every active account of the school; anyone else gets only themselves
            // plus members of the groups they manage whose organization name contains 市场 (market).
            if (!IsPrincipal)
            {
                // The first union arm adds the current user with the fixed GroupName 市场, so that
                // row always passes the closing LIKE '%市场%' and the user is listed even when
                // managing no group. Members are tested by the OrgName of their group's GroupType
                // organization; a member whose organization is missing gets a null GroupName and
                // is dropped. DISTINCT removes the user's second row when they are also a member
                // of a group they manage. PersonName is null for an ID with no contact record.
                MySql.AppendFormat(
                    @"  
                    select distinct t.PersonID,p.RealName as PersonName from (
					    select '{0}' as PersonID,'市场' as GroupName
					    union all
					    select ts42.PersonID,ms05.OrgName as GroupName
					    from MS42_DepartmentGroup as ms42
					    left join TS42_01_GroupMember as ts42 on ms42.TID=ts42.GroupID and ts42.IsDelete=0
                        left join MS05_Organization as ms05 on ms42.GroupType=ms05.TID					    
                        where ms42.ManagePersonID='{0}' and ms42.IsDelete=0
				    ) as t 
				    left join IAS.dbo.Colago_ContactPerson as p on t.PersonID=p.ContactPersonId 
                    where t.GroupName like '%市场%'
                ", ((BasicUserInfo)this.CurrentUserInfo).PersonID);
            }
            else
            {
                // Filters on the school's ID, matched against ClientId, and returns only accounts
                // with AccountStatus 'on'. The columns are aliased PersonID and PersonName like
                // the other branch, so callers read one shape.
                MySql.AppendFormat(
                    @"  
                    select c.ContactPersonId as PersonID,c.RealName as PersonName 
				    from IAS.dbo.Colago_ContactPerson as c 
				    where c.ClientId='{0}' and c.AccountStatus='on' 
                ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            }

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 获取来源渠道
        /// </summary>
        /// <returns></returns>
        public DataSet GetChannelList()
        {
            var MySql = new StringBuilder();
            // Returns the channels of the current school, ordered by ChannelID. The consult
            // queries join channels back on ChannelID together with SchoolID, because channel IDs
            // are matched per school there.
            MySql.AppendFormat(
                @"   
                declare @SchoolID varchar(50)='{0}'
                select ChannelID,ChannelName from WX.dbo.Student_Channel 
                where SchoolID=@SchoolID order by ChannelID
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 获取机构级咨询类型
        /// </summary>
        /// <returns></returns>
        public DataSet GetConsultTypeList()
        {
            var MySql = new StringBuilder();
            // AppendFormat is called with no arguments yet still parses its text as a format
            // string, so any brace added to this SQL must be written doubled or the call throws
            // FormatException. The query returns enabled, non-deleted entries of code category
            // S001, ordered by sort. The list queries match these Key values against
            // MS46_SaleConsult.ConsultType to produce ConsultTypeName.
            MySql.AppendFormat(
                @"   
                select [Key],Value from SCM01_SystemKeyInfo as a where a.CodeCategory='S001'
	            and a.IsDelete=0 and a.IsEnabled=1
	            order by sort	
            ");

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 获取机构级意向度
        /// </summary>
        /// <returns></returns>
        public DataSet GetIntentionLevelList()
        {
            var MySql = new StringBuilder();
            // Category S002 in the same shape; its Key values are matched against
            // MS46_SaleConsult.IntentionLevel to produce IntentionLevelName in the consult and
            // reminder queries.
            MySql.AppendFormat(
                @"   
                select [Key],Value from SCM01_SystemKeyInfo as a where a.CodeCategory='S002'
	            and a.IsDelete=0 and a.IsEnabled=1
	            order by sort	
            ");

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 跟进状态
        /// </summary>
        /// <returns></returns>
        public DataSet GetFollowStatusList()
        {
            var MySql = new StringBuilder();
            // Category S003; its Key values are the follow types stored in LastFollowType and
            // TS46_03_FollowTypeLog.FollowType, which other queries filter by number. The
            // statistics queries match the Value texts (已预约, 已体验, 已到店, 无效) literally, so editing
            // those texts changes their counts.
            MySql.AppendFormat(
                @"   
                select [Key],Value from SCM01_SystemKeyInfo as a where a.CodeCategory='S003'
	            and a.IsDelete=0 and a.IsEnabled=1
	            order by sort	
            ");

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 标签列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetLabelList()
        {
            var MySql = new StringBuilder();
            // Labels of the current school with no ORDER BY, so row order is left to the server;
            // LabelID is what TS46_01_ConsultLabel stores per consult in GetConsultDetail.
            MySql.AppendFormat(
                @"   
                 declare @SchoolID varchar(50)='{0}' 
                 select LabelID, LabelName from WX.dbo.Student_Label where SchoolID = @SchoolID
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }


        /// <summary>
        /// 课程列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetCourseList()
        {
            var MySql = new StringBuilder();
            // Courses of the current school with no ORDER BY; callers that need a stable order
            // must sort the table themselves.
            MySql.AppendFormat(
                @"   
                 declare @SchoolID varchar(50)='{0}' 
                 select  CourseId, CourseName from WX.dbo.School_Course where SchoolId = @SchoolID
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 跟进人列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetFollowManList(string Range, string CommonCon)
        {
            // Range and CommonCon go into the batch as raw SQL after the last WHERE, so each must
            // be empty or a predicate starting with and that uses only the aliases a, s and t of
            // the closing SELECT.
            var MySql = new StringBuilder();
            // Step one fills #org with one row per non-deleted person-to-organization link in the
            // school, carrying the organization's parent. Step two collapses it to one row per
            // person in #orgName: each STUFF(... FOR XML PATH('')) builds a comma list and STUFF
            // drops the leading comma, so organizations A and B give ',A,B', then 'A,B'. Parent
            // lists read DISTINCT rows, so two positions under one parent list that parent once.
            // Step three keeps only the newest log row per consult in #temp, where ROW_NUMBER
            // gives 1 to the latest LastUpdateDateTime.
            MySql.AppendFormat(
                @"   
                declare @SchoolID varchar(50)='{0}'

                select ts05.OrgID,ms05.ParentID,ts05.PersonID,ms05.OrgName,ms051.OrgName as ParentOrgName
				into #org
				from WSchool.dbo.SMS07_PersonOrg as ts05
				left join WSchool.dbo.SMS05_Organization as ms05 on ts05.OrgID=ms05.TID and ms05.IsDelete=0
				left join WSchool.dbo.SMS05_Organization as ms051 on ms05.ParentID=ms051.TID and ms051.IsDelete=0
				where  ts05.IsDelete=0 and ts05.SchoolID=@SchoolID
				order by ts05.PersonID
				
				SELECT c.PersonID 
                    ,( STUFF(( 
		                select ',' + OrgName 
		                from #org WHERE PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as OrgName   
                        ,( STUFF(( 
		                select ',' + OrgID 
		                from #org WHERE PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as OrgID     
                     ,( STUFF(( 
		                select ',' + ParentOrgName 
		                from (
							select distinct PersonID,ParentOrgName from #org
		                ) as t WHERE t.PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as ParentOrgName    
                         ,( STUFF(( 
		                select ',' + ParentID 
		                from (
							select distinct PersonID,ParentID from #org
		                ) as t WHERE t.PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as ParentID    
                into #orgName
                FROM #org as c
                GROUP BY  c.PersonID  
 
	            select * into #temp from (
					select ts46.ConsultID,ts46.FollowType
						,ROW_NUMBER() over (PARTITION by ConsultID order by LastUpdateDateTime desc) as __rn 
					from TS46_03_FollowTypeLog as ts46 
					where ts46.IsDelete=0 and ts46.SchoolID=@SchoolID
				) as t where __rn=1 
					
	            select  a.ContactPersonId as PersonID,a.RealName as PersonName,a.UserName
                    ,s.ParentID as OrganizationID,s.OrgID as PositionID
		            ,s.ParentOrgName as OrganizationName,s.OrgName as PositionName
		            ,ISNULL(Nums,0) as OrderNum 
	            from  IAS.dbo.Colago_ContactPerson as a
	            left join #orgName as s on a.ContactPersonId=s.PersonID
	            left join (
	                select FollowPersonID,COUNT(1) as Nums from (
						select ms46.FollowPersonID,ms46.TID,t.FollowType
						from MS46_SaleConsult as ms46 
						left join #temp as t on ms46.TID=t.ConsultID
						where ms46.IsDelete=0 
							and ms46.SchoolID=@SchoolID
		            ) as t where 1=1 and FollowType not in (6,7) 
	                group by FollowPersonID
	            ) as t on a.ContactPersonId=t.FollowPersonID
	            where a.AccountStatus='on' and a.ClientId=@SchoolID
	             {1} {2}
                drop table #temp 
                drop table #org 
		        drop table #orgName 
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, Range, CommonCon);

            // The final SELECT lists the school's active accounts with their organization lists
            // and OrderNum: the number of non-deleted consults each one follows whose latest
            // follow type is neither 6 nor 7. A consult without any log row has a null FollowType,
            // which NOT IN evaluates as unknown, so it is not counted. ISNULL turns a person with
            // nothing counted into 0.
            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }


        /// <summary>
        /// 扫描二维码列表
        /// </summary>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataSet GetListByQrCode(string BeginDate, string EndDate, int start, int end)
        {
            // start is an exclusive offset and end an inclusive bound on ROW_NUMBER: start 0 and
            // end 10 return rows 1 to 10, start 10 and end 20 return rows 11 to 20.
            var MySql = new StringBuilder();
            // Selects consults the current user created in the school whose StudentID holds the
            // literal text 扫码 (scan code). @EndDate adds one day to EndDate so the whole end day
            // is included; the lower bound uses a strict >, so a row stamped exactly at BeginDate
            // is left out. Rows are numbered by CreateDateTime1, the full datetime, because
            // CreateDateTime is only the yyyy-mm-dd text from style 120 cut to 10 characters.
            MySql.AppendFormat(
                @"   
                declare @SchoolID varchar(50)='{0}'
                declare @PersonID varchar(50)='{1}'
                declare @BeginDate varchar(50)='{2}'
                declare @EndDate varchar(50)=DateAdd(day,1,'{3}')
 
                 select ms46.TID,CONVERT(varchar(10),ms46.CreateDateTime,120) as CreateDateTime
                    ,ms46.CreateDateTime as CreateDateTime1
                    ,ms46.StudentName,ms46.ParentTel
                into #all
                from MS46_SaleConsult as ms46
                where ms46.SchoolID=@SchoolID and ms46.IsDelete=0 
                    and ms46.CreatePersonID=@PersonID and ms46.StudentID='扫码'
	                and ms46.CreateDateTime>@BeginDate and ms46.CreateDateTime<@EndDate
                     
                select t.* 
					,ROW_NUMBER() over (Order by CreateDateTime1 desc) as __rn
				into #ready
                from #all as t  
                where 1=1  
  
                select * from #ready where __rn>{4} and __rn<={5}
                select COUNT(1) from #ready

                drop table #all 
                drop table #ready   
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID, EscapeSqlValue(BeginDate), EscapeSqlValue(EndDate), start, end);

            // Two tables come back: the page rows, then one row with the unnamed total count of
            // all matching rows.
            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }


        /// <summary>
        /// 咨询列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetConsultListForMarket(string Condition, string BeginDate, string EndDate, int start, int end,
            string Range, string OrderBy)
        {
            // Condition and Range are inserted as raw SQL into the WHERE on MS46_SaleConsult and
            // may use the aliases ms46, c, f, sc and sm1 to sm3. OrderBy goes inside ROW_NUMBER()
            // OVER (ORDER BY ...) on #all, so it must be non-empty and name #all columns. Sorting
            // on CreateDateTime sorts date text and ignores the time; CreateDateTime1 keeps the
            // time.
            var MySql = new StringBuilder();
            // All lookups are joined while filling #all, before any paging, so every matching
            // consult pays for them. DATEDIFF(year) counts calendar-year boundaries: a birthday
            // late in one year and a today early in the next gives an Age of 1, and a null or
            // empty Birthday gives 0. sm1, sm2 and sm3 resolve IntentionLevel (S002), ConsultType
            // (S001) and LastFollowType (S003) against enabled, non-deleted entries only, leaving
            // the name null otherwise. The date window and paging follow GetListByQrCode.
            MySql.AppendFormat(
                @"   
                declare @SchoolID varchar(50)='{0}'
                declare @PersonID varchar(50)='{1}'
                declare @BeginDate varchar(50)='{2}'
                declare @EndDate varchar(50)=DateAdd(day,1,'{3}')
 
                 select ms46.TID,CONVERT(varchar(10),ms46.CreateDateTime,120) as CreateDateTime
                    ,ms46.CreateDateTime as CreateDateTime1
                    ,c.RealName as CreatePersonName
	                ,ms46.OrderNo,ms46.StudentName,ms46.ParentTel
	                ,(case when ms46.Birthday IS null OR ms46.Birthday='' then 0
		                else DATEDIFF(year,ms46.Birthday,getdate()) end) as Age
	                ,ms46.ListCourseName,sc.ChannelName
	                ,ms46.IntentionLevel,sm1.Value as IntentionLevelName
                    ,ms46.ConsultType,sm2.Value as ConsultTypeName  
                    ,ms46.CreatePersonID,ms46.CustomSource
                    ,ms46.Stage
                    ,ms46.LastFollowType as FollowType,sm3.Value as FollowTypeName
                    ,ms46.FollowPersonID,f.RealName as FollowPersonName,ms46.InvitationPerson,ms46.OldSchoolName
                    ,ISNULL(ms46.CallNum,0) as CallNum 
                    ,Convert(varchar(20),ms46.LastFollowDate,120) as FollowDate 
                    ,ms46.LastFollowContent as FollowContent,ms46.WeChatNo,ms46.Institution
                into #all
                from MS46_SaleConsult as ms46
                left join IAS.dbo.Colago_ContactPerson as c on ms46.CreatePersonID=c.ContactPersonId
                left join IAS.dbo.Colago_ContactPerson as f on ms46.FollowPersonID=f.ContactPersonId
                left join WX.dbo.Student_Channel as sc on ms46.ChannelID=sc.ChannelID and ms46.SchoolID=sc.SchoolID
                left join SCM01_SystemKeyInfo as sm1 on ms46.IntentionLevel=sm1.[Key] and sm1.CodeCategory='S002'
	                and sm1.IsDelete=0 and sm1.IsEnabled=1
                left join SCM01_SystemKeyInfo as sm2 on ms46.ConsultType=sm2.[Key] and sm2.CodeCategory='S001'
	                and sm2.IsDelete=0 and sm2.IsEnabled=1 
	            left join SCM01_SystemKeyInfo as sm3 on ms46.LastFollowType=sm3.[Key] and sm3.CodeCategory='S003'
						and sm3.IsDelete=0 and sm3.IsEnabled=1  
                where ms46.SchoolID=@SchoolID and ms46.IsDelete=0 
	                and ms46.CreateDateTime>@BeginDate and ms46.CreateDateTime<@EndDate
                    {6} {7}

                --CreateDateTime desc
                select t.* 
					,ROW_NUMBER() over (Order by {8}) as __rn
				into #ready
                from #all as t  
                where 1=1  
  
                select * from #ready where __rn>{4} and __rn<={5}
                select COUNT(1) from #ready

                drop table #all 
                drop table #ready   
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID, EscapeSqlValue(BeginDate), EscapeSqlValue(EndDate), start, end,
            Condition, Range, OrderBy);

            // Returns the page, then the total count of #ready, which equals that of #all since no
            // further filter is applied.
            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 咨询列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetConsultListForSale(string Condition, string BeginDate, string EndDate, int start, int end,
            string Range, string OrderBy)
        {
            // Condition and Range are inserted into the inner WHERE and can only use ms46 and c.
            // OrderBy is placed in ROW_NUMBER over the inner select's columns. It may name
            // CreateDate, ShareDate and the like, but not ChannelName or the lookup names, which
            // are added only after paging.
            var MySql = new StringBuilder();
            // Numbering happens first over bare consult rows in #all, and the page is cut into
            // #temp. Only those page rows are then joined to the follower name, channel and the
            // S002, S001 and S003 lookups into #ready, so lookup joins scale with the page size.
            // The count comes from #all and covers every match. ShareDate is FollowDate to the
            // minute, CreateDate keeps the full creation time for sorting, and Age follows the
            // same year-boundary rule as the market list.
            MySql.AppendFormat(
                @"   
                declare @SchoolID varchar(50)='{0}'
                declare @PersonID varchar(50)='{1}'
                declare @BeginDate varchar(50)='{2}'
                declare @EndDate varchar(50)=DateAdd(day,1,'{3}')
 
                -- a.ShareDate desc,a.CreateDate desc
                select * 
					,ROW_NUMBER() over (Order by {8}) as __rn
				into #all
				from ( 
					select ms46.TID,ms46.CreateDateTime as CreateDate
						,CONVERT(varchar(10),ms46.CreateDateTime,120) as CreateDateTime
						,ms46.OrderNo,ms46.StudentName,ms46.ParentTel
						,(case when ms46.Birthday IS null OR ms46.Birthday='' then 0
							else DATEDIFF(year,ms46.Birthday,getdate()) end) as Age
						,ms46.ListCourseName,ms46.ChannelID,ms46.SchoolID
						,ms46.IntentionLevel
						,ms46.ConsultType
						,ms46.CreatePersonID,ms46.CustomSource
						,ms46.Stage,ms46.Content 
						,ms46.FollowPersonID
						,ms46.InvitationPerson,ms46.OldSchoolName
						,Convert(varchar(16),ms46.FollowDate,120) as ShareDate  
						,ISNULL(ms46.CallNum,0) as CallNum  
						,Convert(varchar(20),ms46.LastFollowDate,120) as FollowDate  
						,ms46.LastFollowContent as FollowContent
						,ms46.LastFollowType ,c.RealName as CreatePersonName
                        ,ms46.WeChatNo,ms46.Institution
					from MS46_SaleConsult as ms46  
                    left join IAS.dbo.Colago_ContactPerson as c on ms46.CreatePersonID=c.ContactPersonId
					where ms46.SchoolID=@SchoolID and ms46.IsDelete=0 
						and ms46.CreateDateTime>@BeginDate and ms46.CreateDateTime<@EndDate
						{6} {7}  
                ) as a

                select * into #temp from #all where __rn>{4} and __rn<={5}
				 
                select a.*
                    ,sc.ChannelName,sm1.Value as IntentionLevelName,sm2.Value as ConsultTypeName  
                    ,a.LastFollowType as FollowType,sm3.Value as FollowTypeName
                    ,f.RealName as FollowPersonName 
                into #ready
                from #temp as a  
				left join IAS.dbo.Colago_ContactPerson as f on a.FollowPersonID=f.ContactPersonId
				left join WX.dbo.Student_Channel as sc on a.ChannelID=sc.ChannelID and a.SchoolID=sc.SchoolID
				left join SCM01_SystemKeyInfo as sm1 on a.IntentionLevel=sm1.[Key] and sm1.CodeCategory='S002'
				    and sm1.IsDelete=0 and sm1.IsEnabled=1
				left join SCM01_SystemKeyInfo as sm2 on a.ConsultType=sm2.[Key] and sm2.CodeCategory='S001'
				    and sm2.IsDelete=0 and sm2.IsEnabled=1  
			    left join SCM01_SystemKeyInfo as sm3 on a.LastFollowType=sm3.[Key] and sm3.CodeCategory='S003'
					and sm3.IsDelete=0 and sm3.IsEnabled=1 
                where 1=1 

                select * from #ready order by __rn
                select COUNT(1) from #all

                drop table #temp
                drop table #all 
                drop table #ready 
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID, EscapeSqlValue(BeginDate), EscapeSqlValue(EndDate), start, end,
            Condition, Range, OrderBy);

            var aaa=this.SQLHelper.ExecuteDataset(MySql.ToString());
            // WriteTextLog receives an empty first argument and the complete SQL text. It runs
            // only after ExecuteDataset has returned, so a batch that throws is not logged by this
            // call.
            NetLogs.WriteTextLog("",MySql.ToString());
            // Two tables: page rows ordered by __rn, then the count of #all.
            return aaa;
        }

        /// <summary>
        /// 跟进记录
        /// </summary>
        /// <returns></returns>
        public DataSet GetFollowRecordList(string ConsultID)
        {
            var MySql = new StringBuilder();
            // Returns all non-deleted follow records of one consult, newest first, with the
            // creator's name from Colago_ContactPerson. Style 120 cut to 19 characters keeps
            // yyyy-mm-dd hh:mi:ss, and cut to 16 drops the seconds from NextConsultDate. A null
            // ConsultID becomes the empty literal ''.
            MySql.AppendFormat(
                @"  
                select CONVERT(varchar(19),ts46.CreateDateTime,120) as CreateDateTime 
	                ,ts46.Content,p.RealName as PersonName
                    ,CONVERT(varchar(16),ts46.NextConsultDate,120) as NextConsultDate 
                from TS46_02_FollowRecord as ts46
                left join IAS.dbo.Colago_ContactPerson as p on ts46.CreatePersonID=p.ContactPersonId
                where ts46.ConsultID='{0}' and IsDelete=0
                order by ts46.CreateDateTime desc
            ", EscapeSqlValue(ConsultID));

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 咨询列表的头部数据
        /// </summary>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public DataSet GetConsultHead(string BeginDate, string EndDate, string Range)
        {
            // Range is inserted twice, after 1=1 in both derived tables. PersonID is the only
            // column both expose, so Range must refer to nothing else. In the first table it
            // filters by who wrote the follow record, in the second by the order's
            // RecommendPersonID.
            var MySql = new StringBuilder();
            // Unlike the list queries, both windows here use >= BeginDate and < EndDate plus one
            // day. The single row carries OrderNum as a count of orders, OrderMoney as the SUM of
            // NetReceiptsAmount, and FollowNum from the variable filled first. With no orders in
            // range OrderNum is 0 but OrderMoney is null, because SUM over no rows is null and no
            // ISNULL is applied.
            MySql.AppendFormat(
                @"  
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=Dateadd(DAY,1,'{2}')

                declare @FollowNum int=0
                select @FollowNum=COUNT(1) from (
	                select ts46.CreatePersonID as PersonID,ts46.ConsultID 
	                from TS46_02_FollowRecord as ts46
	                where ts46.IsDelete=0 and ts46.CreateDateTime>=@BeginDate and ts46.CreateDateTime<@EndDate
		                and ts46.SchoolID=@SchoolID
                ) as t where 1=1 {3}

                select COUNT(OrderID) as OrderNum,SUM(OrderMoney) as OrderMoney,@FollowNum as FollowNum
                from (
	                select s.OrderID,s.NetReceiptsAmount as OrderMoney ,RecommendPersonID as PersonID
	                from WX.dbo.Student_Order as s
	                where s.OrderDate>=@BeginDate and s.OrderDate<@EndDate and s.SchoolID=@SchoolID
                ) as t where 1=1 {3} 
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, EscapeSqlValue(BeginDate), EscapeSqlValue(EndDate), Range);

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 销售报表歌订单列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetOrderForSale(string BeginDate, string EndDate, int start, int end, string Range)
        {
            // Range is appended to the WHERE that fills #person (alias p on Colago_ContactPerson).
            // It narrows which active salespeople's orders are included, not the orders directly.
            // start and end page the result as elsewhere.
            var MySql = new StringBuilder();
            // #order takes school orders dated in the window whose RecommendPersonID is in
            // #person, and #money sums TureMoney of non-deleted receipts over non-deleted
            // receivables per order. #sp lists each order's classes with any sundry fees, #sp1
            // makes one text per class, and #content joins those per order with '；', a single
            // character STUFF can strip. Class X with fees F1 and F2 gives '课程:X*1  教材:F1*1,F2*1';
            // a class without fees gives only the course part. Under default NULL concatenation, a
            // null ClassName makes that text null.
            MySql.AppendFormat(
                @"  
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=Dateadd(DAY,1,'{2}')
            
                select ContactPersonId as PersonID,RealName as PersonName 
	            into #person
	            from IAS.dbo.Colago_ContactPerson as p
	            where p.AccountStatus='on' and p.ClientId=@SchoolID
                {5}
           
				select CONVERT(varchar(10),o.OrderDate,120) as OrderDate
					,o.OrderNO,s.StudentName,s.Gardian_Tel as PhoneNo
					,o.RecommendPersonID as SalePersonID,p.RealName as SalePersonName
					,c.ChannelName,o.ReceivableAmount
					,o.OrderID,o.CreateDate
				into #order
				from WX.dbo.Student_Order as o
				left join WX.dbo.Colago_Student as s on o.StudentID=s.StudentID
				left join IAS.dbo.Colago_ContactPerson as p on o.RecommendPersonID=p.ContactPersonId and p.ClientId=@SchoolID
				left join WX.dbo.Student_Channel as c on o.ChannelID=c.ChannelID and c.SchoolID=@SchoolID
				where o.SchoolID=@SchoolID and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
				and o.RecommendPersonID in (select PersonID from #person)
				
				select s.OrderID,sum(isnull(r.TureMoney,0)) as OrderMoney 
				into #money
				from WX.dbo.School_Receivable as s
				left join WX.dbo.School_Receipts as r on s.TID=r.ReceiveID and r.IsDelete=0
				where s.IsDelete=0 and s.OrderID in (select OrderID from #order)
				group by s.OrderID
				
				select d.OrderID,d.ClassID,p.Class_Name as ClassName,fs.FeesName 
				into #sp
				from WX.dbo.Student_Order_Dtl as d
				left join WX.dbo.School_Class_Profile as p on d.ClassID=p.Class_ID
				left join WX.dbo.tb_Class_SundryFees as f on d.ClassID=f.ClassID
	            left join WX.dbo.tb_SundryFees as fs on f.FeesID=fs.FeesID
				where d.OrderID in (select OrderID from #order)
				 
				select t.OrderID
					,(case when t.FeeName is null then '课程:'+t.ClassName+'*1'
					      else '课程:'+t.ClassName+'*1'+'  教材:'+t.FeeName end) as Content
				into #sp1
				from (
					select t.OrderID,t.ClassID,t.ClassName 
						,( STUFF(( SELECT ',' + FeesName+'*1'
									   FROM #sp
									   WHERE ClassID = t.ClassID and OrderID=t.OrderID
									   FOR XML PATH('')), 1, 1, '')) as FeeName  
					from #sp as t
					group by t.OrderID,t.ClassID,t.ClassName
				) as t
				  
	            select t.OrderID
		            ,( STUFF(( SELECT    '；' + Content
                            FROM      #sp1
                            WHERE     OrderID = t.OrderID
                        FOR XML PATH('')), 1, 1, '') ) as content
		        into #content
	            from #sp1 as t 
	            group by t.OrderID  
				
				select o.OrderID,o.CreateDate,o.SalePersonID
					,o.OrderDate,o.OrderNO,o.StudentName,o.PhoneNo,o.SalePersonName,o.ChannelName
					,c.content as Content,o.ReceivableAmount
					,ISNULL(m.OrderMoney,0) as ReceiptsAmount 
					,o.ReceivableAmount-ISNULL(m.OrderMoney,0) as SurplusMoney 
					,ROW_NUMBER() over (Order by o.CreateDate desc) as __rn
				into #ready
				from #order as o
				left join #money as m on o.OrderID=m.OrderID
				left join #content as c on o.OrderID=c.OrderID

				select * from #ready as a where a.__rn>{3} and __rn<={4}
				select COUNT(1) from #ready
				
				select isnull(SUM(ReceivableAmount),0) as ReceivableAmount
					,isnull(SUM(ReceiptsAmount),0) as ReceiptsAmount,isnull(SUM(SurplusMoney),0) as SurplusMoney
				from #ready
				
				drop table #content
				drop table #money
				drop table #order
				drop table #person
				drop table #ready
				drop table #sp
				drop table #sp1
 
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, EscapeSqlValue(BeginDate), EscapeSqlValue(EndDate), start, end,
            Range);

            // Three tables: the page, the total count, and one totals row over all of #ready, with
            // each sum 0 when nothing matches. SurplusMoney is receivable minus received, for
            // example 1200 − 500 = 700, and an order with no receipts counts as fully unpaid.
            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 咨询详情
        /// </summary>
        /// <returns></returns>
        public DataSet GetConsultDetail(string ConsultID)
        {
            var MySql = new StringBuilder();
            // Returns two tables for one consult: its detail row, looked up by TID, and its
            // non-deleted labels. Here sm1 resolves ConsultType against S001 and sm2 resolves
            // IntentionLevel against S002, the reverse of the aliases in the list queries.
            // Photo_Url comes from Colago_Student, so it is null while StudentID points to no
            // student. A label whose LabelID has no Student_Label row for the same school keeps
            // its ID with a null name.
            MySql.AppendFormat(
                @"  
                declare @ConsultID varchar(50)='{0}'

                select ms46.TID,ms46.StudentID,ms46.StudentName,ms46.Sex,ms46.ParentName,ms46.ParentTel
					,CONVERT(varchar(10),ms46.Birthday,120) as Birthday,ms46.ChannelID,s.Photo_Url
					,ms46.ConsultType,ms46.ListCourseID,ms46.ListCourseName,ms46.IntentionLevel
					,ms46.Content,ms46.FollowPersonID,ms46.OldSchoolName,ms46.InvitationPerson
					,ms46.LastFollowType as FollowType,sm3.Value as FollowTypeName 
                    ,ms46.Stage,ms46.IntroducePersonID
                    ,isnull(ms46.CallNum,0) as CallNum,Convert(varchar(20),ms46.LastFollowDate,120) as LastFollowDate
                    ,sc.ChannelName,sm2.Value as IntentionLevelName
                    ,sm1.Value as ConsultTypeName
                    ,ms46.WeChatNo
                from MS46_SaleConsult as ms46
                left join IAS.dbo.Colago_ContactPerson as c on ms46.CreatePersonID=c.ContactPersonId 
                left join WX.dbo.Colago_Student as s on ms46.StudentID=s.StudentID   
	            left join SCM01_SystemKeyInfo as sm3 on ms46.LastFollowType=sm3.[Key] and sm3.CodeCategory='S003'
						and sm3.IsDelete=0 and sm3.IsEnabled=1 
				left join WX.dbo.Student_Channel as sc on ms46.ChannelID=sc.ChannelID and sc.SchoolID=ms46.SchoolID
				left join SCM01_SystemKeyInfo as sm2 on ms46.IntentionLevel=sm2.[Key] and sm2.CodeCategory='S002'
						and sm2.IsDelete=0 and sm2.IsEnabled=1 
                left join SCM01_SystemKeyInfo as sm1 on ms46.ConsultType=sm1.[Key] and sm1.CodeCategory='S001'
						and sm1.IsDelete=0 and sm1.IsEnabled=1 
                where ms46.TID= @ConsultID
                
                select a.LabelID,s.LabelName
                from TS46_01_ConsultLabel as a 
                left join WX.dbo.Student_Label as s on a.LabelID=s.LabelID and a.SchoolID=s.SchoolID
                where a.ConsultID= @ConsultID and a.IsDelete=0 

            ", EscapeSqlValue(ConsultID));

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 统计报表列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetStatisticsForMarket(string BeginDate, string EndDate, int start, int end, string Range)
        {
            // Range is appended to the WHERE that fills #person, which here keeps accounts in any
            // AccountStatus. The last SELECT picks the current user's own row by PersonID, so that
            // fourth table is empty when Range or the final filter drops the user.
            var MySql = new StringBuilder();
            // #con holds consults created by those people in the window. #order counts orders
            // whose ConsultID text equals the consult TID converted to varchar(50), summing
            // ReceivableAmount. #status keeps every distinct follow type a consult's non-deleted
            // log ever reached, not only the latest, so a consult logged as 已预约 and later 已体验 adds
            // 1 to both YuyueNum and AttendNum, while 无效 feeds InvalidNum. The outer filter keeps
            // active accounts plus inactive ones that created consults in the window. Rows rank by
            // ConsultNum, then YuyueNum, both descending.
            MySql.AppendFormat(
                @"  
                declare @SchoolID varchar(50)='{0}'   
	            declare @BeginDate varchar(50)='{1}'
	            declare @EndDate varchar(50)=DATEADD(DAY,1,'{2}') 
	
	            select ContactPersonId as PersonID,RealName as PersonName,AccountStatus
	            into #person
	            from IAS.dbo.Colago_ContactPerson as p
	            where p.ClientId=@SchoolID --p.AccountStatus='on' and
                {5}	             

	          select ms46.CreatePersonID PersonID,ms46.TID as ConsultID
               into #con
               from MS46_SaleConsult as ms46
               inner join #person as p on ms46.CreatePersonID=p.PersonID
               where ms46.IsDelete=0 and ms46.SchoolID=@SchoolID
                and ms46.CreateDateTime>=@BeginDate and ms46.CreateDateTime<@EndDate
	            
	            select t.PersonID,COUNT(OrderID) as OrderNum,SUM(ReceivableAmount) as OrderMoney 
				into #order
				from (
				   select c.ConsultID,c.PersonID,o.OrderID,o.ReceivableAmount 
				   from #con as c
				   left join WX.dbo.Student_Order as o on  Convert(varchar(50),c.ConsultID)=o.ConsultID
				) as t where t.OrderID is not null
				group by PersonID
	             
	            select distinct c.ConsultID,c.PersonID,ts46.FollowType,s.Value as FollowTypeName
	            into #status
	            from #con as c
	            left join WSchool.dbo.TS46_03_FollowTypeLog as ts46 on c.ConsultID=ts46.ConsultID and ts46.IsDelete=0
				left join WSchool.dbo.SCM01_SystemKeyInfo as s on ts46.FollowType=s.[Key] and s.IsDelete=0 
					and s.IsEnabled=1 and s.CodeCategory='S003' 
				
				select * 
					,ROW_NUMBER() over (order by ConsultNum desc,YuyueNum desc) as __rn
				into #ready
				from (
					select p.PersonID,p.PersonName,p.AccountStatus,isnull(c.ConsultNum,0) as ConsultNum 
						,ISNULL(y.YuyueCount,0) as YuyueNum,ISNULL(s.ShitingCount,0) as AttendNum
						,ISNULL(w.InvalidCount,0) as InvalidNum
						,isnull(o.OrderNum,0) as OrderNum,ISNULL(o.OrderMoney,0) as OrderMoney
					from #person as p
					left join (
						select PersonID,COUNT(1) as ConsultNum from #con group by PersonID
					) as c on p.PersonID=c.PersonID
					left join (
						select PersonID,COUNT(distinct ConsultID) as YuyueCount from #status where FollowTypeName in ('已预约')
						group by PersonID
					) as y on p.PersonID=y.PersonID
					left join (
						select PersonID,COUNT(distinct ConsultID) as ShitingCount from #status where FollowTypeName in ('已体验')
						group by PersonID
					) as s on p.PersonID=s.PersonID
					left join (
						select PersonID,COUNT(distinct ConsultID) as InvalidCount from #status where FollowTypeName in ('无效')
						group by PersonID
					) as w on p.PersonID=w.PersonID
					left join #order as o on p.PersonID=o.PersonID
	            ) as t
	            where t.AccountStatus='on' or t.ConsultNum>0
				
	            select * from #ready where __rn>{3} and __rn<={4}
	            select COUNT(1) from #ready
	
	            select isnull(SUM(ConsultNum),0) as ConsultNum
					,isnull(SUM(YuyueNum),0) as YuyueNum,isnull(SUM(AttendNum),0) as AttendNum 
					,isnull(SUM(OrderNum),0) as OrderNum,isnull(SUM(OrderMoney),0) as OrderMoney 
	            from #ready

                select * from #ready where PersonID='{6}'	 
 
	            drop table #person
	            drop table #ready 
	            drop table #con
	            drop table #order
	            drop table #status
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, EscapeSqlValue(BeginDate), EscapeSqlValue(EndDate), start, end,
            Range, ((BasicUserInfo)this.CurrentUserInfo).PersonID);

            // Four tables: the page, the total count, a totals row for ConsultNum, YuyueNum,
            // AttendNum, OrderNum and OrderMoney (InvalidNum is not summed), and the current
            // user's row.
            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 统计报表列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetStatisticsForSale(string BeginDate, string EndDate, int start, int end,
            string Range)
        {
            // Range is appended to the WHERE that fills #person, which is limited to active
            // accounts, so it narrows which follow persons are ranked. Results come back as page,
            // count, totals and the current user's row, as in GetStatisticsForMarket.
            var MySql = new StringBuilder();
            // #con takes every non-deleted consult in the school with a follow person, with no
            // date filter. The window is applied to log entries instead, and because that WHERE
            // tests ts46 after a left join, consults without a log change in the window drop out.
            // ConsultNum counts distinct consults per follow person with such a change; AttendNum
            // matches 已体验 or 已到店, YuyueNum matches 已预约, and InvalidNum matches 无效. Orders count
            // only types 报名, 拓课, 升班 and 续班 whose recommend person is neither '-1' nor null,
            // skipping any order named as OriginalOrderID by a 退费 order.
            MySql.AppendFormat(
                @"  
                declare @SchoolID varchar(50)='{0}'   
	            declare @BeginDate varchar(50)='{1}'
	            declare @EndDate varchar(50)=DateAdd(day,1,'{2}') 
	
	            select ContactPersonId as PersonID,RealName as PersonName 
	            into #person
	            from IAS.dbo.Colago_ContactPerson as p
	            where p.AccountStatus='on' and p.ClientId=@SchoolID
                {5}	             

	            select distinct ms46.TID,ms46.FollowPersonID
	            into #con
	            from MS46_SaleConsult as ms46 
	            where ms46.IsDelete=0 and ms46.SchoolID=@SchoolID 
	            and ms46.FollowPersonID is not null
	               
                select * 
                into #consult
                from (
					select a.*,ts46.FollowType,s.value as FollowStatus 
					from #con as a
					left join WSchool.dbo.TS46_03_FollowTypeLog as ts46 on a.TID=ts46.ConsultID and ts46.IsDelete=0
					left join WSchool.dbo.SCM01_SystemKeyInfo as s on ts46.FollowType=s.[Key] and s.IsDelete=0 
						and s.IsEnabled=1 and s.CodeCategory='S003' 
					where ts46.LastUpdateDateTime>=@BeginDate and ts46.LastUpdateDateTime<@EndDate
                ) as a
                where 1=1 
     
	            select PersonID,COUNT(OrderID) as OrderNum,SUM(OrderMoney) as OrderMoney
	            into #order
                from (
                    select s.OrderID,d.ClassAmount as OrderMoney ,RecommendPersonID as PersonID
                    from WX.dbo.Student_Order as s
                    left join WX.dbo.Student_Order_Dtl as d on s.OrderID=d.OrderID
                    where s.OrderDate>=@BeginDate and s.OrderDate<@EndDate and s.SchoolID=@SchoolID
			            and s.RecommendPersonID<>'-1'
                        and s.OrderType in ('报名','拓课','升班','续班')
						and s.RecommendPersonID<>'-1' and s.RecommendPersonID is not null
						and s.OrderID not in (
							select distinct o.OriginalOrderID from WX.dbo.Student_Order as o 
							where o.SchoolID=@SchoolID
							and o.OrderType in ('退费')
						)
                ) as t where 1=1  
	            group by PersonID 
	             
	           select p.PersonID,p.PersonName,isnull(c.ConsultNum,0) as ConsultNum
					,isnull(y.YuyueCount,0) as YuyueNum,isnull(s.ShitingCount,0) as AttendNum
                    ,isnull(w.InvalidCount,0) as InvalidNum
					,ISNULL(o.OrderNum,0) as OrderNum
		            ,ISNULL(o.OrderMoney,0) as OrderMoney
		            ,ROW_NUMBER() over (order by isnull(c.ConsultNum,0) desc,ISNULL(o.OrderMoney,0) desc) as __rn
	            into #ready
	            from #person as p
	            left join (
		            select FollowPersonID,COUNT(distinct TID) as ConsultNum from #consult group by FollowPersonID
	            ) as c	on p.PersonID=c.FollowPersonID
	            left join (
	                select FollowPersonID,COUNT(distinct TID) as ShitingCount from #consult where FollowStatus in ('已体验','已到店')
	                group by FollowPersonID
                ) as s on p.PersonID=s.FollowPersonID
	             left join (
	                select FollowPersonID,COUNT(distinct TID) as YuyueCount from #consult where FollowStatus in ('已预约')
	                group by FollowPersonID
                ) as y on p.PersonID=y.FollowPersonID
                left join (
					select FollowPersonID,COUNT(distinct TID) as InvalidCount from #consult where FollowStatus in ('无效') 
	                group by FollowPersonID
                ) as w on p.PersonID=w.FollowPersonID 
	            left join #order as o on p.PersonID=o.PersonID
	
	            select * from #ready where __rn>{3} and __rn<={4}
	            select COUNT(1) from #ready
	
	            select isnull(SUM(ConsultNum),0) as ConsultNum
					,isnull(SUM(YuyueNum),0) as YuyueNum,isnull(SUM(AttendNum),0) as AttendNum 
					,isnull(SUM(OrderNum),0) as OrderNum,isnull(SUM(OrderMoney),0) as OrderMoney 
	            from #ready
	 
                select * from #ready where PersonID='{6}'

	            drop table #order
	            drop table #con
	            drop table #person
	            drop table #ready  
	            drop table #consult  
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, EscapeSqlValue(BeginDate), EscapeSqlValue(EndDate), start, end,
            Range, ((BasicUserInfo)this.CurrentUserInfo).PersonID);

            // OrderMoney sums ClassAmount over order detail rows, and OrderNum counts those joined
            // rows, so one order with three detail lines adds 3 to OrderNum. Ranking is by
            // ConsultNum, then OrderMoney, both descending.
            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 约课列表
        /// </summary>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="Range"></param>
        /// <returns></returns>
        public DataSet GetAppiontList(string BeginDate, string EndDate, int start, int end,
            string Range,string Condition)
        {
            // Range is appended to the WHERE that fills #person (active accounts, alias p), and an
            // appointment is kept when the consult's creator is in #person. Condition filters
            // #ready after the latest callback is joined, so it may use #temp columns and Content.
            // ROW_NUMBER is evaluated after that WHERE, so paging numbers only the rows that pass.
            var MySql = new StringBuilder();
            // #app counts every non-deleted appointment per class from now on, shown as AppointNum
            // beside each row. AStatus is chosen in order: a future, unattended appointment is 未开始
            // (not started); a past one still unattended on today's date is 进行中 (in progress); an
            // earlier unattended one is 已过期 (expired); IsAttend 1 is 已到课 (attended); anything else
            // is 已过期. A class with several regular teachers repeats the appointment once per
            // teacher. #call keeps the newest callback per appointment.
            MySql.AppendFormat(
                @"  
                declare @SchoolID varchar(50)='{0}'   
	            declare @BeginDate varchar(50)='{1}'
	            declare @EndDate varchar(50)=DateAdd(day,1,'{2}')
	
	            select ContactPersonId as PersonID,RealName as PersonName 
	            into #person
	            from IAS.dbo.Colago_ContactPerson as p
	            where p.AccountStatus='on' and p.ClientId=@SchoolID
                {5}	            

                select ClassID,COUNT(1) as AppointNum 
	            into #app
	            from TS46_04_AppointClass as a
	            where a.IsDelete=0 and a.SchoolID=@SchoolID   
                     and a.AppointDate>=GETDATE()
                group by ClassID

	            select ts46.TID,ts46.ConsultID, ts46.AppointNo,ms46.StudentName,ms46.ParentTel
	                ,p.Class_Name as ClassName,c.CourseName
	                ,cp.RealName as TeacherName
	                ,Convert(varchar(20),ts46.AppointDate,120) as AppointDate
	                ,(case when ts46.AppointDate>GETDATE() and ts46.IsAttend=0 then '未开始'
		                  when ts46.AppointDate<=GETDATE() and ts46.IsAttend=0 and Convert(varchar(10),ts46.AppointDate,120)=Convert(varchar(10),GETDATE(),120) then '进行中'
		                  when ts46.AppointDate<=GETDATE() and ts46.IsAttend=0 then '已过期'
                          when ts46.IsAttend=1 then '已到课'
		                  else '已过期' end) as AStatus
	                ,ms46.FollowPersonID,cf.RealName as FollowPersonName
                    ,ISNULL(a.AppointNum,0) as AppointNum
                into #temp
                from TS46_04_AppointClass as ts46
                left join MS46_SaleConsult as ms46 on ts46.ConsultID=ms46.TID
                left join WX.dbo.School_Class_Profile as p on ts46.ClassID=p.Class_ID
                left join WX.dbo.School_Course as c on p.CourseID=c.CourseId
                left join WX.dbo.School_Class_Teacher as t on p.Class_ID=t.ClassID and t.IsDelete=0 and t.IsReplenish=0
                left join IAS.dbo.Colago_ContactPerson as cp on t.TeacherID=cp.ContactPersonId
                left join IAS.dbo.Colago_ContactPerson as cf on ms46.FollowPersonID=cf.ContactPersonId
                left join #app as a on ts46.ClassID=a.ClassID
                where ts46.SchoolID=@SchoolID and ts46.IsDelete=0 
	                and ts46.CreateDateTime>=@BeginDate and ts46.CreateDateTime<@EndDate
                    and ms46.CreatePersonID in (select PersonID from #person)

                select * 
                into #call
                from (
	                select ts46.AppointID,ts46.Content
		                ,ROW_NUMBER() over (partition by ts46.AppointID order by ts46.CreateDateTime desc) as __rn 
	                from TS46_05_AppointClass_CallBack as ts46
	                where ts46.IsDelete=0 and ts46.SchoolID=@SchoolID
	                and ts46.AppointID in (select TID from #temp)
                ) as t
                where t.__rn=1

                select t.*,c.Content
	                ,ROW_NUMBER() over (order by t.AppointNo desc) as __rn
                into #ready
                from #temp as t
                left join #call as c on t.TID=c.AppointID
                where 1=1 {6}
	                

                select * from #ready where __rn>{3} and __rn<={4}
                select COUNT(1) from #ready

                drop table #call
                drop table #ready
                drop table #temp
                drop table #person
                drop table #app
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, EscapeSqlValue(BeginDate), EscapeSqlValue(EndDate), start, end,
            Range, Condition);

            // Two tables: the page, numbered by AppointNo descending, then the total count.
            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 销售报表约课列表
        /// </summary>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="Range"></param>
        /// <returns></returns>
        public DataSet GetAppiontListForSale(string BeginDate, string EndDate, int start, int end,
            string Range, string Condition)
        {
            // Runs the same batch as GetAppiontList except for the person filter. Here an
            // appointment is kept when the consult's follow person, not its creator, is in
            // #person, so Range selects by who follows the consult.
            var MySql = new StringBuilder();
            // Status texts, the future-appointment count per class, the newest-callback join and
            // the paging rules match GetAppiontList line for line. The two reports stay comparable
            // only while both batches are edited together.
            MySql.AppendFormat(
                @"  
                declare @SchoolID varchar(50)='{0}'   
	            declare @BeginDate varchar(50)='{1}'
	            declare @EndDate varchar(50)=DateAdd(day,1,'{2}')
	
	            select ContactPersonId as PersonID,RealName as PersonName 
	            into #person
	            from IAS.dbo.Colago_ContactPerson as p
	            where p.AccountStatus='on' and p.ClientId=@SchoolID
                {5}	            

                select ClassID,COUNT(1) as AppointNum 
	            into #app
	            from TS46_04_AppointClass as a
	            where a.IsDelete=0 and a.SchoolID=@SchoolID   
                     and a.AppointDate>=GETDATE()
                group by ClassID

	            select ts46.TID,ts46.ConsultID, ts46.AppointNo,ms46.StudentName,ms46.ParentTel
	                ,p.Class_Name as ClassName,c.CourseName
	                ,cp.RealName as TeacherName
	                ,Convert(varchar(20),ts46.AppointDate,120) as AppointDate
	                ,(case when ts46.AppointDate>GETDATE() and ts46.IsAttend=0 then '未开始'
		                  when ts46.AppointDate<=GETDATE() and ts46.IsAttend=0 and Convert(varchar(10),ts46.AppointDate,120)=Convert(varchar(10),GETDATE(),120) then '进行中'
		                  when ts46.AppointDate<=GETDATE() and ts46.IsAttend=0 then '已过期'
                          when ts46.IsAttend=1 then '已到课'
		                  else '已过期' end) as AStatus
	                ,ms46.FollowPersonID,cf.RealName as FollowPersonName
                    ,ISNULL(a.AppointNum,0) as AppointNum
                into #temp
                from TS46_04_AppointClass as ts46
                left join MS46_SaleConsult as ms46 on ts46.ConsultID=ms46.TID
                left join WX.dbo.School_Class_Profile as p on ts46.ClassID=p.Class_ID
                left join WX.dbo.School_Course as c on p.CourseID=c.CourseId
                left join WX.dbo.School_Class_Teacher as t on p.Class_ID=t.ClassID and t.IsDelete=0 and t.IsReplenish=0
                left join IAS.dbo.Colago_ContactPerson as cp on t.TeacherID=cp.ContactPersonId
                left join IAS.dbo.Colago_ContactPerson as cf on ms46.FollowPersonID=cf.ContactPersonId
                left join #app as a on ts46.ClassID=a.ClassID
                where ts46.SchoolID=@SchoolID and ts46.IsDelete=0 
	                and ts46.CreateDateTime>=@BeginDate and ts46.CreateDateTime<@EndDate
                    and ms46.FollowPersonID in (select PersonID from #person)

                select * 
                into #call
                from (
	                select ts46.AppointID,ts46.Content
		                ,ROW_NUMBER() over (partition by ts46.AppointID order by ts46.CreateDateTime desc) as __rn 
	                from TS46_05_AppointClass_CallBack as ts46
	                where ts46.IsDelete=0 and ts46.SchoolID=@SchoolID
	                and ts46.AppointID in (select TID from #temp)
                ) as t
                where t.__rn=1

                select t.*,c.Content
	                ,ROW_NUMBER() over (order by t.AppointNo desc) as __rn
                into #ready
                from #temp as t
                left join #call as c on t.TID=c.AppointID
                where 1=1 {6}
	                

                select * from #ready where __rn>{3} and __rn<={4}
                select COUNT(1) from #ready

                drop table #call
                drop table #ready
                drop table #temp
                drop table #person
                drop table #app
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, EscapeSqlValue(BeginDate), EscapeSqlValue(EndDate), start, end,
            Range, Condition);

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 根据手机号查询可能存在的数据
        /// </summary>
        /// <param name="PhoneNo"></param>
        /// <returns></returns>
        public DataSet GetPhoneNoForCheck(string PhoneNo)
        {
            var MySql = new StringBuilder();
            // The format string uses {1} for the phone number before {0} for the school, so
            // argument order matters. The match on ParentTel is exact: the same number stored with
            // spaces or a prefix is not found.
            MySql.AppendFormat(
                @"  
                select TID,StudentName,ParentTel as PhoneNo,ParentName from MS46_SaleConsult where IsDelete=0 and ParentTel='{1}' and SchoolID='{0}' 
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, EscapeSqlValue(PhoneNo));

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 查询是否为组管理
        /// </summary>
        public DataSet CheckIsGroupManage()
        {
            var MySql = new StringBuilder();
            // Returns every column of each non-deleted group the current user manages, so an empty
            // table means the user is not a group manager. GetLoginInfo tests the same
            // ManagePersonID but returns the members instead.
            MySql.AppendFormat(
                @"   
                 select * from MS42_DepartmentGroup as a where a.ManagePersonID='{0}' and IsDelete=0 
            ", ((BasicUserInfo)this.CurrentUserInfo).PersonID);

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 跟进回访提醒列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetRemindFollowing(string Condition, int start, int end)
        {
            // start and end page as elsewhere. Condition is appended to the WHERE on
            // MS46_SaleConsult, so it may use a, sm2 and sm3.
            var MySql = new StringBuilder();
            // Lists consults the current user follows whose LastFollowType is not 6, 7 or 8; a
            // null LastFollowType fails NOT IN and is excluded. Age is whole years from days: 3652
            // days / 365.25 = 9.998, floored to 9, and a null Birthday gives 0. FollowNum is
            // CallNum as stored and may be null. ROW_NUMBER runs after the WHERE, ordering by
            // FollowDate, newest first.
            MySql.AppendFormat(
                @"  
                declare @SchoolID varchar(50)='{0}'
                declare @PersonID varchar(50)='{1}'
 
                select a.TID as ConsultID
	                ,Convert(varchar(10),a.CreateDateTime,120) as CreateDateTime
	                ,a.StudentName,a.ParentTel
	                ,(case when a.Birthday is null then 0
	                    else FLOOR(datediff(DY,a.Birthday,getdate())/365.25) end) as Age
	                ,a.ListCourseName,a.IntentionLevel,sm2.Value as IntentionLevelName
	                ,a.LastFollowType as FollowType,sm3.Value as FollowTypeName
	                ,a.CallNum as FollowNum
	                ,ROW_Number() over (order by a.FollowDate desc) as __rn
                into #temp
                from MS46_SaleConsult as a
                left join SCM01_SystemKeyInfo as sm3 on a.LastFollowType=sm3.[Key] and sm3.CodeCategory='S003'
		                and sm3.IsDelete=0 and sm3.IsEnabled=1 
                left join SCM01_SystemKeyInfo as sm2 on a.IntentionLevel=sm2.[Key] and sm2.CodeCategory='S002'
		                and sm2.IsDelete=0 and sm2.IsEnabled=1 
                where a.IsDelete=0 and a.SchoolID=@SchoolID
                and a.FollowPersonID=@PersonID
                and a.LastFollowType not in (6,7,8)
                {4}
 
                select * from #temp as t where t.__rn>{2} and t.__rn<={3}

                select COUNT(1) from #temp

                drop table #temp  
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID, start, end, Condition);

            // Two tables: page rows and the total count.
            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }


        /// <summary>
        /// 今日随读提醒列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetRemindDaily(string Condition, int start, int end)
        {
            // Condition filters #ready, so it may use #temp columns plus TeacherName, CourseName
            // and AppointNum.
            var MySql = new StringBuilder();
            // #temp holds today's unattended appointments, dates compared as yyyy-mm-dd text, for
            // consults the user follows. Teachers and courses of those classes are gathered
            // separately and folded into comma lists per class, so two teachers give 'T1,T2'
            // rather than extra rows. AppointNum counts unattended appointments of the class from
            // the start of today. AppointTime is style 108 cut to hh:mm; as zero-padded 24-hour
            // text it sorts in clock order, so '09:30' comes before '14:00'.
            MySql.AppendFormat(
                @"  
                declare @SchoolID varchar(50)='{0}'
                declare @PersonID varchar(50)='{1}'

                select a.TID as AppointID,a.ConsultID,CONVERT(varchar(5),a.AppointDate,108) as AppointTime,m.StudentName,m.ParentTel
	                ,p.Class_Name as ClassName
	                ,a.ClassID,a.IsAttend
                into #temp
                from TS46_04_AppointClass as a 
                left join MS46_SaleConsult as m on a.ConsultID=m.TID
                left join WX.dbo.School_Class_Profile as p on a.ClassID=p.Class_ID 
                where a.IsDelete=0 and a.SchoolID=@SchoolID  and a.IsAttend=0
                and m.FollowPersonID=@PersonID
                and Convert(varchar(10),a.AppointDate,120)= Convert(varchar(10),getdate(),120)
  
                select t.ClassID,cp.RealName as TeacherName 
                into #teacher
                from WX.dbo.School_Class_Teacher as t
                inner join #temp as p on t.ClassID=p.ClassID
                left join IAS.dbo.Colago_ContactPerson as cp on t.TeacherID=cp.ContactPersonId
                where t.IsDelete=0 and t.IsReplenish=0
 
                select s.Class_Id as ClassID,c.CourseName 
                into #course
                from WX.dbo.School_Class_Course_Selected as s
                inner join #temp as p on s.Class_Id=p.ClassID
                left join WX.dbo.School_Course as c on s.Course_Id=c.CourseId
 
                select t.*,te.TeacherName 
	                ,c.CourseName,ISNULL(a.AppointNum,0) as AppointNum
	                ,ROW_NUMBER() over (order by t.AppointTime asc) as __rn
                into #ready
                from #temp as t
                left join (
	                select t.ClassID 
		                ,( STUFF(( 
			                select ',' + TeacherName 
			                from #teacher WHERE ClassID = t.ClassID
			                FOR XML PATH('')), 1, 1, '') )  as TeacherName    
                    from #teacher as t
                    group by t.ClassID 
                ) as te on t.ClassID=te.ClassID
                left join (
	                select t.ClassID 
		                ,( STUFF(( 
			                select ',' + CourseName 
			                from #course WHERE ClassID = t.ClassID
			                FOR XML PATH('')), 1, 1, '') )  as CourseName    
                    from #course as t
                    group by t.ClassID 
                ) as c on t.ClassID=c.ClassID
                left join (
	                select a.ClassID,COUNT(1) as AppointNum 
	                from TS46_04_AppointClass as a 
	                where a.IsDelete=0 and a.IsAttend=0 and a.AppointDate>=Convert(varchar(10),GETDATE(),120)
		                and a.ClassID in (
			                select distinct ClassID from #temp
		                ) 
	                group by a.ClassID
                ) as a on t.ClassID=a.ClassID 
                where 1=1 {4}
 
                select * from #ready where __rn>{2} and __rn<={3}
                select COUNT(1) from #ready

                drop table #course
                drop table #ready
                drop table #teacher
                drop table #temp
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID, start, end, Condition);

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 今日欠费
        /// </summary>
        /// <returns></returns>
        public DataSet GetRemindOrderAmount(string Condition, int start, int end)
        {
            // Condition goes after t.SurplusMoney>0 in the final WHERE and may use t and c
            // columns.
            var MySql = new StringBuilder();
            // Collects orders recommended by the current user of types 报名, 拓课, 升班 or 续班. #pay sums
            // non-deleted receipts per order; #class lists each order's classes, later joined into
            // one comma list. SurplusMoney = ReceivableAmount − DisAmount − paid, with a missing
            // discount or payment read as 0. An order at 1000 − 100 − 600 = 300 stays in the list,
            // while a fully paid order at 0 is dropped. Rows are numbered by OrderID descending.
            MySql.AppendFormat(
                @"  
                declare @SchoolID varchar(50)='{0}'
                declare @PersonID varchar(50)='{1}'

                select s.OrderID,Convert(varchar(10),s.OrderDate,120) as OrderDate
	                ,cs.StudentName,cs.Gardian_Tel as ParentTel,s.OrderType,s.ReceivableAmount
	                ,p.RealName as CreatePersonName,isnull(s.DisAmount,0) as DisAmount
                into #order
                from WX.dbo.Student_Order as s
                left join WX.dbo.Colago_Student as cs on s.StudentID=cs.StudentID
                left join IAS.dbo.Colago_ContactPerson as p on s.CreatePersonID=p.ContactPersonId
                where s.RecommendPersonID=@PersonID
	                and OrderType in ('报名','拓课','升班','续班')

                select OrderID,SUM(PayMoney) as PayMoney 
                into #pay
                from (
	                select r.OrderID,isnull(p.TureMoney,0) as PayMoney 
	                from WX.dbo.School_Receivable as r
	                left join WX.dbo.School_Receipts as p on r.TID=p.ReceiveID and p.IsDelete=0
	                where r.IsDelete=0 and r.OrderID in (select OrderID from #order )
                ) as t
                group by OrderID

                select o.OrderID,d.ClassID,p.Class_Name as ClassName
                into #class
                from #order as o
                left join WX.dbo.Student_Order_Dtl as d on o.OrderID=d.OrderID
                left join WX.dbo.School_Class_Profile as p on d.ClassID=p.Class_ID
 
                select t.OrderID,t.OrderDate,t.StudentName,t.ParentTel
	                ,c.ClassName,t.OrderType,t.CreatePersonName,t.ReceivableAmount,t.PayMoney,t.SurplusMoney
	                ,ROW_NUMBER() over (order by t.OrderID desc) as __rn
                into #ready
                from (
	                select o.*,ISNULL(p.PayMoney,0) as PayMoney
		               ,o.ReceivableAmount-o.DisAmount-ISNULL(p.PayMoney,0) as SurplusMoney
	                from #order as o
	                left join #pay as p on o.OrderID=p.OrderID
                ) as t
                left join (
	                select a.OrderID 
		                ,( STUFF(( 
			                select ',' + ClassName 
			                from #class WHERE OrderID = a.OrderID
			                FOR XML PATH('')), 1, 1, '') )  as ClassName    
                    from #class as a
                    group by a.OrderID 
                ) as c on t.OrderID=c.OrderID
                where t.SurplusMoney>0 {4}

                select * from #ready as a where __rn>{2} and __rn<={3}
                select COUNT(1) from #ready

                drop table #order
                drop table #pay
                drop table #class
                drop table #ready

            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID, start, end, Condition);

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 今日回访
        /// </summary>
        /// <param name="Condition"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataSet GetRemindBackFollow(string Condition, int start, int end)
        {
            // Condition is appended to the WHERE over the follow record ts and the consult a.
            var MySql = new StringBuilder();
            // Returns one row per follow record, not per consult, whose NextConsultDate falls
            // within today, from midnight to the next midnight. Only consults the user follows
            // with LastFollowType 9 qualify, and a consult with two records due today appears
            // twice. FollowNum counts all its non-deleted follow records through a correlated
            // subquery. Age follows the day-based rule of GetRemindFollowing, and rows are
            // numbered by the consult's CreateDateTime, newest first.
            MySql.AppendFormat(
                @"  
                declare @SchoolID varchar(50)='{0}'
                declare @PersonID varchar(50)='{1}'
 
                select a.TID as ConsultID
	                ,Convert(varchar(16),ts.NextConsultDate,120) as BackDateTime
	                ,a.StudentName,a.ParentTel
	                ,(case when a.Birthday is null then 0
	                    else FLOOR(datediff(DY,a.Birthday,getdate())/365.25) end) as Age
	                ,a.ListCourseName,a.IntentionLevel,sm2.Value as IntentionLevelName
	                ,a.LastFollowType as FollowType,sm3.Value as FollowTypeName
	                ,(select COUNT(1) from TS46_02_FollowRecord where ConsultID=a.TID and IsDelete=0) as FollowNum
	                ,ROW_Number() over (order by a.CreateDateTime desc) as __rn
                into #temp
                from TS46_02_FollowRecord as ts 
                inner join MS46_SaleConsult as a on ts.ConsultID=a.TID 
                left join SCM01_SystemKeyInfo as sm2 on a.IntentionLevel=sm2.[Key] and sm2.CodeCategory='S002'
		                and sm2.IsDelete=0 and sm2.IsEnabled=1 
                left join SCM01_SystemKeyInfo as sm3 on a.LastFollowType=sm3.[Key] and sm3.CodeCategory='S003'
		                and sm3.IsDelete=0 and sm3.IsEnabled=1 
                where ts.IsDelete=0 and ts.SchoolID=@SchoolID
                and a.FollowPersonID=@PersonID and a.LastFollowType=9
                and ts.NextConsultDate>=Convert(varchar(10),GETDATE(),120) 
                and ts.NextConsultDate<Dateadd(day,1,Convert(varchar(10),GETDATE(),120))
                {4}
 
                select * from #temp as t where t.__rn>{2} and t.__rn<={3}

                select COUNT(1) from #temp

                drop table #temp  
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID, start, end, Condition);

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 提醒条数
        /// </summary>
        /// <returns></returns>
        public DataSet GetRemindNum()
        {
            // Returns one row with four counts for the current user: RemindNum, BackNum,
            // AppointNum and OrderNum.
            var MySql = new StringBuilder();
            // #ftype keeps each followed consult's newest follow-type log row. #course counts
            // consults whose latest logged type is not 6, 7 or 8; consults with no log get a null
            // type and are not counted. #appoint uses GetRemindDaily's today-unattended rule, and
            // #back counts follow records due today on consults whose latest logged type is 9.
            // #amount counts orders of the four enrolment types still owing, where SurplusMoney is
            // ReceivableAmount minus receipts. Each count is COUNT(1) over its temp table, so
            // duplicate rows add up.
            MySql.AppendFormat(
                @"  
                declare @SchoolID varchar(50)='{0}'
                declare @PersonID varchar(50)='{1}'

              select ConsultID, FollowType
                into #ftype
                from (
	                select ConsultID,ts46.LastUpdateDateTime,ts46.FollowType
		                ,ROW_NUMBER() over (partition by ConsultID order by ts46.LastUpdateDateTime desc) as __rn
	                from TS46_03_FollowTypeLog as ts46 
	                inner join MS46_SaleConsult as ms46 on ts46.ConsultID=ms46.TID and ms46.IsDelete=0
	                where ts46.SchoolID=@SchoolID
		                and ms46.FollowPersonID=@PersonID
		                and ts46.IsDelete=0
                ) as t where t.__rn=1

                select a.TID as ConsultID,a.StudentName,a.ParentTel,t.FollowType  
                into #course
                from MS46_SaleConsult as a
                left join #ftype as t on a.TID=t.ConsultID
                where a.IsDelete=0 and a.SchoolID=@SchoolID
                and a.FollowPersonID=@PersonID
                and t.FollowType not in (6,7,8)
             
				select a.TID as AppointID,a.ConsultID,m.StudentName,m.ParentTel 
	                ,a.ClassID,a.IsAttend
                into #appoint
                from TS46_04_AppointClass as a 
                left join MS46_SaleConsult as m on a.ConsultID=m.TID 
                where a.IsDelete=0 and a.SchoolID=@SchoolID  and a.IsAttend=0
                and m.FollowPersonID=@PersonID
                and Convert(varchar(10),a.AppointDate,120)= Convert(varchar(10),getdate(),120)
   
            select s.OrderID,Convert(varchar(10),s.OrderDate,120) as OrderDate
	                 ,s.OrderType,s.ReceivableAmount 
                into #order
                from WX.dbo.Student_Order as s 
                where s.RecommendPersonID=@PersonID
	                and OrderType in ('报名','拓课','升班','续班')
	                
				select * 
				into #amount
				from (
					select o.*,ISNULL(p.PayMoney,0) as PayMoney
						,o.ReceivableAmount-ISNULL(p.PayMoney,0) as SurplusMoney
					from #order as o
					left join (
						select OrderID,SUM(PayMoney) as PayMoney  
							from (
								select r.OrderID,isnull(p.TureMoney,0) as PayMoney 
								from WX.dbo.School_Receivable as r
								left join WX.dbo.School_Receipts as p on r.TID=p.ReceiveID and p.IsDelete=0
								where r.IsDelete=0 and r.OrderID in (select OrderID from #order )
							) as t
							group by OrderID
					) as p on o.OrderID=p.OrderID
                ) as t
                where t.SurplusMoney>0 
  
                select a.TID as ConsultID,Convert(varchar(16),ts.NextConsultDate,120) as BackDateTime 
	                ,a.StudentName,a.ParentTel ,t.FollowType 
                into #back
                from TS46_02_FollowRecord as ts 
                inner join MS46_SaleConsult as a on ts.ConsultID=a.TID
                left join #ftype as t on a.TID=t.ConsultID 
                where ts.IsDelete=0 and ts.SchoolID=@SchoolID
                and a.FollowPersonID=@PersonID and t.FollowType=9
                and ts.NextConsultDate>=Convert(varchar(10),GETDATE(),120) 
                and ts.NextConsultDate<Dateadd(day,1,Convert(varchar(10),GETDATE(),120))
               
                select (select COUNT(1) from #course) as RemindNum
					,(select COUNT(1) from #back) as BackNum
					,(select COUNT(1) from #appoint) as AppointNum
					,( select COUNT(1) from #amount) as OrderNum
                  
                drop table #ftype 
                drop table #amount
                drop table #appoint
                drop table #back
                drop table #course
                drop table #order
                
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID);

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 全校业绩
        /// </summary>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public DataSet GetSchoolAchieve(string BeginDate, string EndDate)
        {
            var MySql = new StringBuilder();
            // Personal figures cover consults the current user follows whose follow-type log
            // changed in the window. ConsultNum counts them, AttendNum those with a logged 已体验 or
            // 已到店, and YuyueNum those with 已预约. #order groups qualifying orders by
            // RecommendPersonID with the same type and refund exclusions as GetStatisticsForSale,
            // keeping any recommend person, null included. OrderNum and OrderMoney read the user's
            // own group, SchoolAchieve sums OrderMoney over every group, and one row returns with
            // 0 wherever nothing matched.
            MySql.AppendFormat(
                @"  
                 declare @SchoolID varchar(50)='{0}'
                 declare @PersonID varchar(50)='{1}'
                 declare @BeginDate varchar(50)='{2}'
                 declare @EndDate varchar(50)=Dateadd(DAY,1,'{3}')
 
                select * 
                into #consult
                from (
					select ms46.TID,ms46.FollowPersonID,ts46.FollowType,s.value as FollowStatus 
					from MS46_SaleConsult as ms46
					left join TS46_03_FollowTypeLog as ts46 on ms46.TID=ts46.ConsultID and ts46.IsDelete=0 
					left join WSchool.dbo.SCM01_SystemKeyInfo as s on ts46.FollowType=s.[Key] and s.IsDelete=0 
						and s.IsEnabled=1 and s.CodeCategory='S003' 
					where  ms46.IsDelete=0 and ms46.SchoolID=@SchoolID and ms46.FollowPersonID=@PersonID
						and ts46.LastUpdateDateTime>=@BeginDate and ts46.LastUpdateDateTime<@EndDate 
                ) as a
                where 1=1 
                 
	            select PersonID,COUNT(OrderID) as OrderNum,SUM(OrderMoney) as OrderMoney
	            into #order
                from (
                    select s.OrderID,d.ClassAmount as OrderMoney ,RecommendPersonID as PersonID
                    from WX.dbo.Student_Order as s
                    left join WX.dbo.Student_Order_Dtl as d on s.OrderID=d.OrderID
                    where s.OrderDate>=@BeginDate and s.OrderDate<@EndDate and s.SchoolID=@SchoolID 
                        and s.OrderType in ('报名','拓课','升班','续班') 
						and s.OrderID not in (
							select distinct o.OriginalOrderID from WX.dbo.Student_Order as o 
							where o.SchoolID=@SchoolID
							and o.OrderType in ('退费')
						)
                ) as t where 1=1  
	            group by PersonID 
	
				select 
					isnull((select COUNT(distinct TID) from #consult),0) as ConsultNum
					,isnull((select COUNT(distinct TID) from #consult where FollowStatus in ('已体验','已到店')),0) as AttendNum
					,isnull((select COUNT(distinct TID) from #consult where FollowStatus in ('已预约')),0) as YuyueNum
					,isnull((select OrderNum from #order where PersonID=@PersonID),0) as OrderNum
					,isnull((select OrderMoney from #order where PersonID=@PersonID),0) as OrderMoney
					,isnull((select sum(OrderMoney) from #order),0) as SchoolAchieve
	  
	            drop table #order 
	            drop table #consult 
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID, EscapeSqlValue(BeginDate), EscapeSqlValue(EndDate));

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 试听班级列表
        /// </summary>
        /// <param name="Condition"></param>
        /// <returns></returns>
        public DataSet GetAuditionClassList(string Condition, int start, int end)
        {
            // Condition filters #ready and may use its columns, such as ClassName, CourseName or
            // TeacherName; paging is applied afterwards.
            var MySql = new StringBuilder();
            // #class takes the school's non-deleted classes with status 'on' whose EndDate is not
            // yet past. InDate joins the begin and end dates as 'yyyy-mm-dd~yyyy-mm-dd'. Regular
            // teachers and linked courses are gathered per class and folded into comma lists;
            // #teacher uses an inner join, so a class with no teacher gets a null TeacherName.
            // AppointNum counts non-deleted appointments of the class from the start of today, and
            // rows are numbered by ClassID.
            MySql.AppendFormat(
                @"  
                 declare @SchoolID varchar(50)='{0}' 

                select p.Class_ID as ClassID,p.Class_Name as ClassName,t.TypeName as ClassTypeName
	                ,CONVERT(varchar(10),p.BeginDate,120)+'~'+CONVERT(varchar(10),p.EndDate,120) as InDate
                into #class
                from WX.dbo.School_Class_Profile as p
                left join WX.dbo.School_Class_Profile_Type as t on p.Class_Type=t.TypeID and p.School_ID=t.SchoolID
                where p.School_ID=@SchoolID and p.IsDelete=0 and p.Class_Status='on'
	                and p.EndDate>=GETDATE()
	                --and t.TypeName like '%招生%'

                select c.ClassID,t.TeacherID,p.RealName as TeacherName
                into #teacher
                from #class as c
                inner join WX.dbo.School_Class_Teacher as t on c.ClassID=t.ClassID 
	                and t.IsDelete=0 and t.IsReplenish=0
                left join IAS.dbo.Colago_ContactPerson as p on t.TeacherID=p.ContactPersonId

                select c.ClassID,sc.CourseName 
                into #course
                from #class as c
                left join WX.dbo.School_Class_Course as s on c.ClassID=s.ClassID and s.IsDelete=0 
	                and s.SchoolID=@SchoolID
                left join WX.dbo.School_Course as sc on s.CourseID=sc.CourseId 
	                and sc.SchoolId=@SchoolID

                select t.ClassID,COUNT(1) as AppointNum 
                into #appoint
                from (
	                select c.ClassID,a.TID as AppointID 
	                from #class as c
	                inner join WSchool.dbo.TS46_04_AppointClass as a on c.ClassID=a.ClassID
		                and a.IsDelete=0
	                where a.AppointDate>=Convert(varchar(10),GETDATE(),120)
                ) as t	
                group by ClassID

                select c.ClassID,c.ClassName,c.InDate,c.ClassTypeName,s.CourseName,t.TeacherName
	                ,isnull(a.AppointNum,0) as AppointNum
	                ,ROW_NUMBER() over (Order by c.ClassID) as __rn
                into #ready
                from #class as c
                left join (
	                select a.ClassID 
		                ,( STUFF(( 
			                select ',' + CourseName 
			                from #course WHERE ClassID = a.ClassID
			                FOR XML PATH('')), 1, 1, '') )  as CourseName    
                    from #course as a
                    group by a.ClassID 
                ) as s on c.ClassID=s.ClassID
                left join (
	                select a.ClassID 
		                ,( STUFF(( 
			                select ',' + TeacherName 
			                from #teacher WHERE ClassID = a.ClassID
			                FOR XML PATH('')), 1, 1, '') )  as TeacherName    
                    from #teacher as a
                    group by a.ClassID 
                ) as t on c.ClassID=t.ClassID
                left join #appoint as a on c.ClassID=a.ClassID
                where 1=1 {3}

                select * from #ready where __rn>{1} and __rn<={2}
                select COUNT(1) from #ready

                drop table #appoint
                drop table #class
                drop table #course
                drop table #teacher
                drop table #ready
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, start, end, Condition);

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 要报个咨询列表
        /// </summary>
        /// <param name="Condition"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataSet GetConsultInfoForOrder(string Condition, int start, int end)
        {
            // Condition is appended after a.OrderID is null, outside the derived table, so it must
            // start with and and may use only that table's columns.
            var MySql = new StringBuilder();
            // Lists consults the current user follows that no Student_Order references through
            // ConsultID, excluding LastFollowType 1, 7 and 8. The left join to orders plus the
            // OrderID is null test keeps only consults without any order. SexName maps 0 to 女
            // (female), 1 to 男 (male), and anything else, null included, to 未知 (unknown). Rows are
            // numbered by LastFollowDate, newest first.
            MySql.AppendFormat(
                @"  
                declare @SchoolID varchar(50)='{0}'
                declare @PersonID varchar(50)='{1}' 
  
                select *
					,ROW_NUMBER() over (Order by LastFollowDate desc) as __rn
				into #all
				from ( 
					select ms46.TID,ms46.StudentName,ms46.Sex 
						,(case when ms46.Sex=0 then '女'
							  when ms46.Sex=1 then '男'
							  else '未知' end) as SexName
						,CONVERT(varchar(10),ms46.Birthday,120) as Birthday
						,ms46.ParentName,ms46.ParentTel 
						,ms46.ListCourseName 
						,ms46.FollowPersonID,p.RealName as FollowPersonName 
						,ms46.LastFollowDate 
						,o.OrderID
					from MS46_SaleConsult as ms46  
					left join WX.dbo.Student_Order as o on ms46.TID=o.ConsultID
					left join SCM01_SystemKeyInfo as sm3 on ms46.LastFollowType=sm3.[Key] and sm3.CodeCategory='S003'
						and sm3.IsDelete=0 and sm3.IsEnabled=1 
					left join IAS.dbo.Colago_ContactPerson as p on ms46.FollowPersonID=p.ContactPersonId
					where ms46.SchoolID=@SchoolID and ms46.IsDelete=0 
						and ms46.LastFollowType not in (1,7,8)
						and ms46.FollowPersonID=@PersonID  
				) as a where a.OrderID is null
                {4}                

                select *  
                from #all where __rn>{2} and __rn<={3}
				   
                select COUNT(1) from #all
 
                drop table #all  
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID, start, end, Condition);

            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }

        /// <summary>
        /// 获取跟进和约课记录
        /// </summary>
        /// <param name="ConsultID"></param>
        /// <returns></returns>
        public DataSet GetFollowAppointInfo(string ConsultID, int start, int end, string Condition)
        {
            // start and end page the merged history. Condition is appended after 1=1 on the outer
            // derived table, so it may use that table's columns, such as IsAppoint.
            var MySql = new StringBuilder();
            // Merges a consult's non-deleted follow records (IsAppoint 0, IsAttend 0) with its
            // non-deleted appointments (IsAppoint 1, empty Content, IsAttend as stored) into one
            // timeline. NextDate is the next consult date for a record and the appointment date
            // for an appointment. The person shown is LastUpdatePersonID, so it names the last
            // editor rather than the creator. Rows are numbered by CreateDateTime, newest first;
            // that column is yyyy-mm-dd hh:mi text, so ties within one minute keep no fixed order.
            MySql.AppendFormat(
                @"  
                declare @ConsultID varchar(50)='{0}'  
                select * 
				    ,ROW_NUMBER() over (Order by t.CreateDateTime desc) as __rn
                into #temp
                from (
				    select t.TID,t.ConsultID,CONVERT(varchar(16),t.CreateDateTime,120) as CreateDateTime
					    ,p.RealName as FollowPersonName,Content
					    ,CONVERT(varchar(16),t.NextDate,120) as NextDate
					    ,IsAppoint,IsAttend 
				    from (
					    select TID,ConsultID,a.CreateDateTime,a.LastUpdatePersonID,a.Content 
						    ,a.NextConsultDate as NextDate,0 as IsAppoint,0 as IsAttend
					    from TS46_02_FollowRecord as a where IsDelete=0 and a.ConsultID=@ConsultID
					    union all
					    select TID,ConsultID,a.CreateDateTime,a.LastUpdatePersonID,'' as Content 
						    ,a.AppointDate as NextDate,1 as IsAppoint,a.IsAttend
					    from TS46_04_AppointClass as a
					    where IsDelete=0 and ConsultID=@ConsultID
				    ) as t
				    left join IAS.dbo.Colago_ContactPerson as p on t.LastUpdatePersonID=p.ContactPersonId
                ) as t where 1=1 {3}
                
                select * from #temp where __rn>{1} and __rn<={2}
                select count(1) from #temp
                drop table #temp
            ", EscapeSqlValue(ConsultID), start, end, Condition);

            // Two tables: the page of the merged history and its total count.
            return this.SQLHelper.ExecuteDataset(MySql.ToString());
        }
    }
}
