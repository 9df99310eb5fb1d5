/*
 * Builds T-SQL batches as formatted strings and runs each one through SQLHelper.ExecuteDataset to
 * return reporting data for the current user's school, taken from CurrentUserInfo.SchoolID. The
 * three report methods chain temp tables to count consults, status stages and orders for each
 * person or channel. They then turn those counts into percentage text, number the rows with
 * ROW_NUMBER over a caller-supplied ordering, and return one page plus a total count. The
 * remaining methods return flat lookup lists for the same school. Date arguments go through
 * EscapeSqlLiteral, while Condition and OrderBy are spliced in verbatim as SQL text.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using DALMERO.Infrastructure.Utility.App;
using MELNOTIX.ZENVARIX.DAL.Base;

namespace DALMERO.DAL.Module
{
    public partial class ReportToExcelDAO : BaseReportDAO
    {
        /// <summary>
        /// 销售专员统计表
        /// </summary>
        public DataSet TableForSaleInfoInCourse(string BeginDate, string EndDate, int start, int end, string Condition, string OrderBy)
        {
            // Placeholders: {0} is the school, {1}/{2} are the date range and {3}/{4} are the page
            // bounds. {5} is Condition, placed straight after the WHERE on #consult, so a
            // non-empty value has to start with a connector such as "and". {6} is OrderBy, used
            // inside ROW_NUMBER, so it must name at least one column of #temp or of the computed
            // rates.
            StringBuilder strSql = new StringBuilder();
            // @EndDate is moved one day forward and used with "<", so the whole end day is
            // included: an end date of day D gives an upper bound of midnight on D+1. #status
            // keeps only the newest log row per consult, the one with __rn=1 when ordered by
            // LastUpdateDateTime desc. The "<>" filter on FollowStatus also drops consults with a
            // NULL status, meaning no log row or no matching key, because the comparison is
            // unknown for NULL. The stage lists are nested, so ShitingCount ≤ YuyueCount ≤
            // ConsultCount. For example, 3 bookings out of 8 consults gives YuyueRate '37.50%',
            // and zero consults gives '0.00%'. Only active persons in #person appear, with zeros
            // where they have no data.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=DATEADD(DAY,1,'{2}')
 
                select p.ContactPersonId as PersonID,p.RealName as PersonName ,AccountStatus
                into #person
                from IAS.dbo.Fenvobex_ContactPerson as p
                where p.ClientId=@SchoolID
                and p.AccountStatus='on'

                select a.FollowPersonID,p.RealName as FollowPersonName,a.TID as ConsultID,a.ChannelID
					,a.ListCourseID as ConsultCourse
                into #con 
                from WSchool.dbo.MS46_SaleConsult as a 
                left join IAS.dbo.Fenvobex_ContactPerson as p on a.FollowPersonID=p.ContactPersonId
                where a.SchoolID=@SchoolID
                and a.FollowPersonID is not null  
                and a.CreateDateTime>=@BeginDate and a.CreateDateTime<@EndDate
                
                select ConsultID,FollowType,FollowTypeName 
                into #status
                from (
					select ts46.LastUpdateDateTime,ts46.ConsultID,ts46.FollowType,s.Value as FollowTypeName
						,ROW_NUMBER() over (partition by ts46.ConsultID order by ts46.LastUpdateDateTime desc) as __rn
					from WSchool.dbo.TS46_03_FollowTypeLog as ts46
					left join WSchool.dbo.SCM01_SystemKeyInfo as s on ts46.FollowType=s.[Key] and s.IsDelete=0 
						and s.IsEnabled=1 and s.CodeCategory='S003' 
					where ts46.IsDelete=0 and ts46.ConsultID in (select ConsultID from #con)
                ) as t where t.__rn=1
                 
                select * 
                into #consult
                from (
					select a.*,s.FollowType,s.FollowTypeName as FollowStatus from #con as a
					left join #status as s on a.ConsultID=s.ConsultID
                ) as a
                where a.FollowStatus<>'已失效'
                {5}

                select RecommendPersonID as PersonID,COUNT(1) as OrderNum,SUM(ClassAmount) as ClassAmount 
                into #order 
                from (
					select a.PersonID as RecommendPersonID,a.InMoney as ClassAmount,a.ModuleID
					from WSchool.dbo.MS40_EmployeeAchievement as a
					where a.InDate>=@BeginDate and a.InDate<@EndDate
					and a.IsDelete=0 and a.InType='sale' 
					and a.SchoolID=@SchoolID
                ) as t group by RecommendPersonID
                
                select p.PersonID,p.PersonName,isnull(c.ConsultCount,0) as ConsultCount
	                ,isnull(y.YuyueCount,0) as YuyueCount,isnull(s.ShitingCount,0) as ShitingCount 
	                ,ISNULL(o.OrderNum,0) as QianDanCount,ISNULL(o.ClassAmount,0) as OrderAmount
                into #temp
                from #person as p
                left join (
	                select FollowPersonID,COUNT(1) as ConsultCount from #consult group by FollowPersonID
                ) as c on p.PersonID=c.FollowPersonID
                left join (
	                select FollowPersonID,COUNT(1) as YuyueCount from #consult where FollowStatus in ('已预约','已体验','已成交')
	                group by FollowPersonID
                ) as y on p.PersonID=y.FollowPersonID
                left join (
	                select FollowPersonID,COUNT(1) as ShitingCount from #consult where FollowStatus in ('已体验','已成交')
	                group by FollowPersonID
                ) as s on p.PersonID=s.FollowPersonID
                left join #order as o on p.PersonID=o.PersonID
                
                select * 
                    ,ROW_NUMBER() over (order by {6}) as __rn 
                into #ready
                from (
                    select t.*
	                    ,Convert(varchar(20),Convert(decimal(18,2),case when ConsultCount=0 then 0 
		                    else CONVERT(decimal(18,2),YuyueCount)/ConsultCount*100 end))+'%' as YuyueRate
	                    ,Convert(varchar(20),Convert(decimal(18,2),case when ConsultCount=0 then 0 
		                    else CONVERT(decimal(18,2),ShitingCount)/ConsultCount*100 end))+'%' as ShitingRate
	                    ,Convert(varchar(20),Convert(decimal(18,2),case when ConsultCount=0 then 0 
		                    else CONVERT(decimal(18,2),QianDanCount)/ConsultCount*100 end))+'%' as QianDanRate
	                    ,Convert(decimal(18,2),case when QianDanCount=0 then 0 
		                    else CONVERT(decimal(18,2),OrderAmount)/QianDanCount end) as AvgOrderAmount  
                    from #temp as t
                ) as t

                select * from #ready where __rn>{3} and __rn<={4}
                select COUNT(1) from #ready

                drop table #consult
                drop table #person
                drop table #ready
                drop table #temp 
                drop table #order
                drop table #con
                drop table #status
            ", CurrentUserInfo.SchoolID, EscapeSqlLiteral(BeginDate), EscapeSqlLiteral(EndDate), start, end, Condition, OrderBy);

            // The batch returns two result sets. Table 0 holds the rows with __rn in (start, end],
            // so start 20 and end 40 gives rows 21 to 40. Table 1 holds a single value, the total
            // row count in #ready, for paging. The temp tables are dropped at the end of the
            // batch.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
		/// 市场专员统计表
		/// </summary>
        public DataSet TableForMarketInfoInCourse(string BeginDate, string EndDate, int start, int end, string Condition, string OrderBy)
        {
            // Attributes consults to the person who created them (CreatePersonID) rather than to
            // the follower. The format argument order differs from the sale report: {5} is OrderBy
            // and {6} is Condition. Condition lands after "where 1=1" on #all, so a non-empty
            // value needs a leading "and" and can filter on the count columns.
            StringBuilder strSql = new StringBuilder();
            // #temp excludes consults with IsDelete set. #datas joins every follow-type log row of
            // those consults, not just the newest one. A consult therefore counts toward a stage
            // if any of its log entries ever had one of the listed statuses. COUNT(distinct
            // ConsultID) stops a consult with several matching log rows from being counted twice.
            // Because the Tiyan list is a subset of the Yuyue list, TiyanNum ≤ YuyueNum. OrderNum
            // and OrderAmount come from achievement rows keyed by PersonID and are not linked to
            // the consults counted here. Each rate divides by ConNum and falls back to '0.00%'
            // when ConNum is 0.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=DATEADD(DAY,1,'{2}')
  
                select * 
                into #temp
                from WSchool.dbo.MS46_SaleConsult as a
                where a.IsDelete=0 and a.SchoolID=@SchoolID
	                and a.CreateDateTime>=@BeginDate and a.CreateDateTime<@EndDate
 
                select ts46.LastUpdateDateTime,ts46.ConsultID,ts46.FollowType,s.Value as FollowTypeName
                     ,ms46.CreateDateTime,ms46.CreatePersonID
                into #datas
                from WSchool.dbo.TS46_03_FollowTypeLog as ts46
                inner join #temp as ms46 on ts46.ConsultID=ms46.TID
                left join WSchool.dbo.SCM01_SystemKeyInfo as s on ts46.FollowType=s.[Key] and s.IsDelete=0 
                    and s.IsEnabled=1 and s.CodeCategory='S003'  
 
                select PersonID,COUNT(1) as OrderNum,SUM(ClassAmount) as ClassAmount 
                into #order 
                from (
	                select a.PersonID,a.InMoney as ClassAmount,a.ModuleID
	                from WSchool.dbo.MS40_EmployeeAchievement as a
	                where a.InDate>=@BeginDate and a.InDate<@EndDate
	                and a.IsDelete=0 and a.InType='sale' 
	                and a.SchoolID=@SchoolID 
                ) as t group by PersonID

                select p.ContactPersonId as PersonID,p.RealName as PersonName ,AccountStatus
                into #person
                from IAS.dbo.Fenvobex_ContactPerson as p
                where p.ClientId=@SchoolID
                and p.AccountStatus='on'
 
                select p.PersonID,p.PersonName
	                ,ISNULL(c.ConNum,0) as ConNum
	                ,ISNULL(y.CNum,0) as YuyueNum
	                ,ISNULL(t.CNum,0) as TiyanNum
	                ,ISNULL(w.CNum,0) as WuxiaoNum
	                ,ISNULL(o.OrderNum,0) as OrderNum
	                ,Convert(decimal(18,2),ISNULL(o.ClassAmount,0)) as OrderAmount
                into #all
                from #person as p
                left join (
	                select a.CreatePersonID,COUNT(1) as ConNum from #temp as a 
	                group by a.CreatePersonID
                ) as c on p.PersonID=c.CreatePersonID
                left join (
	                select CreatePersonID,COUNT(distinct ConsultID) as CNum 
	                from #datas as t 
	                where 1=1 and t.FollowTypeName in ('已预约','已体验','已成交') 
	                group by CreatePersonID 
                ) as y on p.PersonID=y.CreatePersonID
                left join (
	                select CreatePersonID,COUNT(distinct ConsultID) as CNum 
	                from #datas as t 
	                where 1=1 and t.FollowTypeName in ('已体验','已成交') 
	                group by CreatePersonID 
                ) as t on p.PersonID=t.CreatePersonID
                left join (
	                select CreatePersonID,COUNT(distinct ConsultID) as CNum 
	                from #datas as t 
	                where 1=1 and t.FollowTypeName in ('无效') 
	                group by CreatePersonID 
                ) as w on p.PersonID=w.CreatePersonID
                left join #order as o on p.PersonID=o.PersonID
 
                select * 
                    ,ROW_NUMBER() over (order by {5}) as __rn 
                into #ready
                from (
                    select t.*
                        ,Convert(varchar(20),Convert(decimal(18,2),case when ConNum=0 then 0 
                            else CONVERT(decimal(18,2),YuyueNum)/ConNum*100 end))+'%' as YuyueRate
                        ,Convert(varchar(20),Convert(decimal(18,2),case when ConNum=0 then 0 
                            else CONVERT(decimal(18,2),TiyanNum)/ConNum*100 end))+'%' as TiyanRate
                        ,Convert(varchar(20),Convert(decimal(18,2),case when ConNum=0 then 0 
                            else CONVERT(decimal(18,2),OrderNum)/ConNum*100 end))+'%' as OrderRate
                         ,Convert(varchar(20),Convert(decimal(18,2),case when ConNum=0 then 0 
                            else CONVERT(decimal(18,2),WuxiaoNum)/ConNum*100 end))+'%' as WuxiaoRate
                    from #all as t
                    where 1=1 {6}
                ) as t

                select * from #ready where __rn>{3} and __rn<={4}

                select COUNT(1) from #ready

                drop table #all
                drop table #datas
                drop table #order
                drop table #person
                drop table #ready
                drop table #temp

            ", CurrentUserInfo.SchoolID, EscapeSqlLiteral(BeginDate), EscapeSqlLiteral(EndDate), start, end, OrderBy, Condition);

            // Same two-table result as the sale report: the page of rows for (start, end], then
            // the total count.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
		/// 渠道统计表
		/// </summary>
        public DataSet TableForSaleInfoInChannel(string BeginDate, string EndDate, int start, int end,string OrderBy)
        {
            // Groups the same funnel by channel instead of by person. There is no Condition
            // parameter, so {5} is OrderBy. #channel reads Student_Channel from the connection's
            // current database, the same source as GetChannelInfo, so channels without consults or
            // orders still appear with zero counts.
            StringBuilder strSql = new StringBuilder();
            // #status and #consult follow the same newest-log and exclusion rules as the sale
            // report, keeping the latest change time as text in style 120. Orders come from
            // Student_Order rather than the achievement table. Only rows with status 2, one of the
            // two listed order types and a real ChannelID (not '-1', not NULL) are kept. Orders
            // are skipped when a status-2 refund order names them as OriginalOrderID, and that
            // refund check has no date limit. The inner GROUP BY sums detail lines per order, so
            // an order with three detail lines counts once. An order with no detail lines is
            // counted with amount 0.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=DATEADD(DAY,1,'{2}')
  
                select p.ChannelID,p.ChannelName
                into #channel 
                from Student_Channel as p
                where p.SchoolID=@SchoolID
  
                 select a.ChannelID,a.TID as ConsultID 
                into #con 
                from WSchool.dbo.MS46_SaleConsult as a 
                left join IAS.dbo.Fenvobex_ContactPerson as p on a.FollowPersonID=p.ContactPersonId
                where a.SchoolID=@SchoolID
                and a.FollowPersonID is not null  
                and a.CreateDateTime>=@BeginDate and a.CreateDateTime<@EndDate
                
                select ConsultID,FollowType,FollowTypeName,CONVERT(varchar(20),LastUpdateDateTime,120) as LastUpdateDateTime
                into #status
                from (
					select ts46.LastUpdateDateTime,ts46.ConsultID,ts46.FollowType,s.Value as FollowTypeName
						,ROW_NUMBER() over (partition by ts46.ConsultID order by ts46.LastUpdateDateTime desc) as __rn
					from WSchool.dbo.TS46_03_FollowTypeLog as ts46
					left join WSchool.dbo.SCM01_SystemKeyInfo as s on ts46.FollowType=s.[Key] and s.IsDelete=0 
						and s.IsEnabled=1 and s.CodeCategory='S003' 
					where ts46.IsDelete=0 and ts46.ConsultID in (select ConsultID from #con)
                ) as t where t.__rn=1
                
                select * 
                into #consult
                from (
					select a.*,s.FollowType,s.FollowTypeName as FollowStatus  
						,s.LastUpdateDateTime as FollowDate
					from #con as a
					left join #status as s on a.ConsultID=s.ConsultID
                ) as a
                where a.FollowStatus<>'已失效'

                select ChannelID,COUNT(1) as OrderNum,SUM(ClassAmount) as ClassAmount 
                into #order 
                from (
					select OrderID,StudentID,ChannelID,SUM(ClassAmount) as ClassAmount 
					from (
						select o.OrderID,o.StudentID,o.ChannelID,isnull(d.ClassAmount,0) as ClassAmount
						from Student_Order as o
						left join Student_Order_Dtl as d on o.OrderID=d.OrderID
						where o.SchoolID=@SchoolID
                            and o.OrderStatus=2
						    and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
						    and o.OrderType in ('报名','拓课')
						    and o.ChannelID<>'-1' and o.ChannelID is not null
						    and o.OrderID not in (
							    select distinct o.OriginalOrderID from Student_Order as o 
							    where o.SchoolID=@SchoolID and o.OrderStatus=2
							    and o.OrderType in ('退费')
						    )
					) as t
					group by OrderID,StudentID,ChannelID
                ) as t group by ChannelID
                 
                select p.ChannelID,p.ChannelName,isnull(c.ConsultCount,0) as ConsultCount
	                ,isnull(y.YuyueCount,0) as YuyueCount,isnull(s.ShitingCount,0) as ShitingCount 
	                ,ISNULL(o.OrderNum,0) as QianDanCount,ISNULL(o.ClassAmount,0) as OrderAmount
                into #temp
                from #channel as p
                left join (
	                select ChannelID,COUNT(1) as ConsultCount from #consult group by ChannelID
                ) as c on p.ChannelID=c.ChannelID
                left join (
	                select ChannelID,COUNT(1) as YuyueCount from #consult where FollowStatus in ('已预约','已体验','已成交')
	                group by ChannelID
                ) as y on p.ChannelID=y.ChannelID
                left join (
	                select ChannelID,COUNT(1) as ShitingCount from #consult where FollowStatus in ('已体验','已成交')
	                group by ChannelID
                ) as s on p.ChannelID=s.ChannelID
                left join #order as o on p.ChannelID=o.ChannelID
                
                select * 
                    ,ROW_NUMBER() over (order by {5}) as __rn 
                into #ready
                from (
                    select t.*
	                    ,Convert(varchar(20),Convert(decimal(18,2),case when ConsultCount=0 then 0 
		                    else CONVERT(decimal(18,2),YuyueCount)/ConsultCount*100 end))+'%' as YuyueRate
	                    ,Convert(varchar(20),Convert(decimal(18,2),case when ConsultCount=0 then 0 
		                    else CONVERT(decimal(18,2),ShitingCount)/ConsultCount*100 end))+'%' as ShitingRate
	                    ,Convert(varchar(20),Convert(decimal(18,2),case when ConsultCount=0 then 0 
		                    else CONVERT(decimal(18,2),QianDanCount)/ConsultCount*100 end))+'%' as QianDanRate
	                    ,Convert(decimal(18,2),case when QianDanCount=0 then 0 
		                    else CONVERT(decimal(18,2),OrderAmount)/QianDanCount end) as AvgOrderAmount  
                    from #temp as t
                ) as t
                select * from #ready where __rn>{3} and __rn<={4}
                select COUNT(1) from #ready

                drop table #consult
                drop table #channel
                drop table #ready
                drop table #temp
                drop table #order
                drop table #con
                drop table #status
            ", CurrentUserInfo.SchoolID, EscapeSqlLiteral(BeginDate), EscapeSqlLiteral(EndDate), start, end, OrderBy);

            // Returns the page of channel rows for (start, end] as table 0 and the total channel
            // row count as table 1.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
        /// 获取老师信息
        /// </summary>
        public DataSet GetTeacherInfo()
        {
            // Applies the same school and AccountStatus='on' filter as #person in the person
            // reports. The PersonID values here therefore line up with the rows those reports
            // return.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                
                select a.ContactPersonId as PersonID,a.RealName as PersonName 
                from IAS.dbo.Fenvobex_ContactPerson as a 
                where a.ClientId=@SchoolID
                and a.AccountStatus='on'  
            ", CurrentUserInfo.SchoolID);
            // One table with PersonID and PersonName; there is no ORDER BY, so row order is up to
            // the server.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
        /// 获取学生信息
        /// </summary>
        public DataSet GetStudentInfo(string BeginDate,string EndDate)
        {
            // Lists each student that has a non-deleted quick roll call record in the date range.
            // Here the one-day extension of EndDate is applied in the WHERE clause rather than in
            // the declare, with the same inclusive effect on the end day.
            StringBuilder strSql = new StringBuilder();
            // The left join keeps roll calls whose StudentID has no matching student row. Those
            // rows come back with NULL columns, and DISTINCT folds them into a single NULL row.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)='{2}'
  
                Select distinct s.StudentID,s.UserName,s.StudentName 
			    from School_Quick_Rollcall as a 
			    left join Fenvobex_Student as s on a.StudentID=s.StudentID
			    where a.SchoolID=@SchoolID and a.IsDelete=0 
			        and a.CreateDate>=@BeginDate and a.CreateDate<DATEADD(DAY,1,@EndDate)

            ", CurrentUserInfo.SchoolID, EscapeSqlLiteral(BeginDate), EscapeSqlLiteral(EndDate));
            // Returns one table of StudentID, UserName and StudentName.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
        /// 获取班级信息
        /// </summary>
        public DataSet GetClassInfo(string BeginDate, string EndDate)
        {
            // Returns classes whose run overlaps the requested range. A class qualifies when it
            // ends after @BeginDate and starts before the day after @EndDate. A class whose
            // EndDate equals @BeginDate exactly is left out because the comparison is strict.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)='{2}'
 
                select p.Class_ID as ClassID,p.Class_Name as ClassName   
                from School_Class_Profile as p 
                where p.IsDelete=0 and p.School_ID=@SchoolID
                and p.Class_Status='on'
                and p.EndDate>@BeginDate and p.BeginDate<DATEADD(DAY,1,@EndDate) 
                order by ClassID
            ", CurrentUserInfo.SchoolID, EscapeSqlLiteral(BeginDate), EscapeSqlLiteral(EndDate));
            // Only classes with Class_Status 'on' and IsDelete=0 are returned, sorted by ClassID.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
        /// 获取渠道信息
        /// </summary>
        public DataSet GetChannelInfo()
        {
            // Same channel list the channel report uses as its row source, sorted by ChannelID for
            // display.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}' 
                select ChannelID,ChannelName from Student_Channel where SchoolID=@SchoolID order by ChannelID
            ", CurrentUserInfo.SchoolID);
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
        /// 获取课程信息
        /// </summary>
        public DataSet GetCourseInfo()
        {
            // Returns every course row for the school; there is no ORDER BY, so row order is up to
            // the server.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"    
                declare @SchoolID varchar(50)='{0}' 
                select CourseID,CourseName from School_Course where SchoolID=@SchoolID 
            ", CurrentUserInfo.SchoolID);
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
        /// 班级类型
        /// </summary>
        public DataSet GetClassType()
        {
            // Appends a fixed row with TypeID 0 and name '其他' after the school's own class types.
            // UNION ALL keeps duplicates, so a stored type with TypeID 0 would appear next to the
            // fixed row. Without an ORDER BY, the position of the fixed row in the result is not
            // guaranteed.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"    
                declare @SchoolID varchar(50)='{0}' 
                select TypeID,TypeName 
		        from School_Class_Profile_Type where SchoolID=@SchoolID
                union all
                select 0 as TypeID,'其他' as TypeName 
            ", CurrentUserInfo.SchoolID);
            // Returns one table with TypeID and TypeName columns.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
    }
}
