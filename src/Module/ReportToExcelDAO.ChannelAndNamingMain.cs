/*
 * Builds and runs T-SQL batches for the recruitment-channel reports and for the teacher and
 * student roll-call ("naming") reports. Each public method formats one batch string with the
 * current user's SchoolID and the caller's dates, and hands it to SQLHelper.ExecuteDataset. Each
 * batch stages rows in temp tables and then selects one or more result sets, which come back
 * together as one DataSet. The three naming methods return a page of rows, a total row count and a
 * row of sums, in that order. ToSqlText doubles quotes in the text values before they are placed
 * inside quoted SQL literals.
 */
using System;
using System.Linq;
using System.Text;
using MELNOTIX.ZENVARIX.DAL.Base;
using System.Data;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL.Module
{
    /// <summary>
    /// 类名：ReportToExcelDAO
    /// 描述：导出Excel相关表的数据获取。
    /// </summary>
    public partial class ReportToExcelDAO : BaseReportDAO
    {
        #region  ======招生渠道报表相关 2016年7月29日 ======

        /// <summary>
        ///  招生渠道报表中招生渠道统计
        /// </summary>
        /// <param name="BeginDate">开始时间</param>
        /// <param name="EndDate">结束时间</param> 
        public DataSet ReportForSaleInfoInChannel(string BeginDate, string EndDate)
        {
            // The whole report is a single multi-statement batch, so its temp tables live only for
            // this one ExecuteDataset call and are dropped at its end.
            StringBuilder strSql = new StringBuilder();
            // The placeholders are {0} SchoolID, {1} begin date and {2} end date; @EndDate is
            // moved one day forward and compared with "<", so an end date of 2016-07-29 keeps rows
            // created at any time on that day. Orders pointed to by a completed '退费' order's
            // OriginalOrderID are left out of #order. The batch yields three result sets. The
            // first has per-person totals with AllRate. The second has one row for every person of
            // the school crossed with every channel, so pairs with no activity still show zeros.
            // The third is the channel list. A rate is 100% when sales ≥ consults and sales ≠ 0,
            // and 0 when consults are 0; otherwise it is sales/consults, so 3 of 4 gives 0.75
            // shown as 75 with '%'.
            strSql.AppendFormat(@"   
            declare @SchoolID varchar(50)='{0}'
			declare @BeginDate varchar(50)='{1}'
			declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 
			
			select OrderID, OriginalOrderID 
	            into #return
	            from Student_Order as a 
	            where a.SchoolID=@SchoolID and a.OrderStatus=2
	            and a.OrderType in ('退费') 
   
	            select s.StudentName,s.ParentTel as PhoneNo,s.ParentName,s.ChannelID,s.FollowMan
		            ,c.ChannelName,p.RealName as FollowPersonName
	            into #consult
	            from Student_Consult as s
	            left join Student_Channel as c on s.ChannelID=c.ChannelID and s.SchoolID=c.SchoolID
	            left join IAS.dbo.Fenvobex_ContactPerson as p on s.FollowMan=p.ContactPersonId
	            where s.SchoolID=@SchoolID and s.FollowMan<>'-1' and s.FollowStatus<>'已失效' 
	            and s.CreateDate>=@BeginDate and s.CreateDate<@EndDate
	 
	            select o.ChannelID,o.StudentID,o.OrderID,s.UserName,o.RecommendPersonID as SalePersonID
	            into #order
	            from Student_Order as o
	            left join Fenvobex_Student as s on o.StudentID=s.StudentID
	            where o.SchoolID=@SchoolID  and o.OrderStatus=2
	            and o.OrderType in ('报名','拓课','升班','续班')  
	            and o.OrderID not in (select OriginalOrderID from #return)
	            and o.RecommendPersonID<>'-1'
				and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
				
	            select t.*
		            ,CONVERT(varchar(20),CONVERT(decimal(18,2),
			                case when t.SaleNum>=t.ConsultNum and t.SaleNum<>0 then 1
			                when t.ConsultNum=0 then 0
			                else Convert(decimal(18,2),t.SaleNum)/t.ConsultNum end
			                )*100)+'%' as AllRate
	            from (
		            select p.ContactPersonId as PersonID,p.RealName as PersonName,isnull(c.ConsultNum,0) as ConsultNum,isnull(s.SaleNum,0) as SaleNum
		            from IAS.dbo.Fenvobex_ContactPerson as p 
		            left join (
			            select t.FollowMan,COUNT(1) as ConsultNum from #consult as t group by t.FollowMan
		            ) as c on p.ContactPersonId=c.FollowMan
		            left join (
			            select t.SalePersonID,COUNT(1) as SaleNum from #order as t group by t.SalePersonID
		            ) as s on p.ContactPersonId=s.SalePersonID
		            where p.ClientId=@SchoolID 
	            ) as t 
	
	            select t.ChannelID,isnull(c.ChannelName,'其他') as ChannelName  
	            into #channel
	            from (
		            select ChannelID from #consult
		            union
		            select ChannelID from #order
	            ) as t
	            left join Student_Channel as c on t.ChannelID=c.ChannelID and c.SchoolID=@SchoolID 
	
	            select p.ContactPersonId as PersonID,c.ChannelID
	            into #cross 
	            from IAS.dbo.Fenvobex_ContactPerson as p 
	            cross join #channel as c 
	            where p.ClientId=@SchoolID 
				
				select * 
					,CONVERT(varchar(20),CONVERT(decimal(18,2),
			                case when t.orNum>=t.conNum and t.orNum<>0 then 1
			                when t.conNum=0 then 0
			                else Convert(decimal(18,2),t.orNum)/t.conNum end
			                )*100)+'%' as Rate 
				from (
					select c.*,ISNULL(t.conNum,0) as conNum,ISNULL(k.orNum,0) as orNum  
					from #cross as c
					left join (
						select FollowMan,ChannelID,COUNT(1) as conNum from #consult group by FollowMan,ChannelID
					) as t on c.ChannelID=t.ChannelID and c.PersonID=t.FollowMan
					left join (
						select SalePersonID,ChannelID,COUNT(1) as orNum from #order group by SalePersonID,ChannelID
					) as k on k.ChannelID=c.ChannelID and c.PersonID=k.SalePersonID
				) as t
				
	            select * from #channel

                drop table #consult
                drop table #order
                drop table #return
	            drop table #channel
	            drop table #cross 
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ToSqlText(BeginDate), ToSqlText(EndDate));
            // The SELECT INTO statements return nothing, so the DataSet holds only the three plain
            // selects: person totals, person-by-channel counts, and the channel table, where a
            // channel with no Student_Channel row is named '其他'.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        ///  招生渠道报表中课程统计
        /// </summary>
        /// <param name="BeginDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        public DataSet ReportForSaleInfoInCourse(string BeginDate, string EndDate)
        {
            // Uses the same staging as ReportForSaleInfoInChannel; only the second result set
            // differs.
            StringBuilder strSql = new StringBuilder();
            // Same placeholders and same one-day-forward exclusive end date as the channel report.
            // The person-by-channel result set here returns only the raw conNum and orNum counts,
            // without the Rate percentage column. Callers that need a per-pair rate must compute
            // it themselves from those two counts.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 

                select OrderID, OriginalOrderID 
	            into #return
	            from Student_Order as a 
	            where a.SchoolID=@SchoolID and a.OrderStatus=2
	            and a.OrderType in ('退费') 
   
	            select s.StudentName,s.ParentTel as PhoneNo,s.ParentName,s.ChannelID,s.FollowMan
		            ,c.ChannelName,p.RealName as FollowPersonName
	            into #consult
	            from Student_Consult as s
	            left join Student_Channel as c on s.ChannelID=c.ChannelID and s.SchoolID=c.SchoolID
	            left join IAS.dbo.Fenvobex_ContactPerson as p on s.FollowMan=p.ContactPersonId
	            where s.SchoolID=@SchoolID and s.FollowMan<>'-1' and s.FollowStatus<>'已失效'
	            and s.CreateDate>=@BeginDate and s.CreateDate<@EndDate
	 
	            select o.ChannelID,o.StudentID,o.OrderID,s.UserName,o.RecommendPersonID as SalePersonID
	            into #order
	            from Student_Order as o
	            left join Fenvobex_Student as s on o.StudentID=s.StudentID
	            where o.SchoolID=@SchoolID and o.OrderStatus=2
	            and o.OrderType in ('报名','拓课','升班','续班')  
	            and o.OrderID not in (select OriginalOrderID from #return)
	            and o.RecommendPersonID<>'-1'
	            and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
	
	            select t.*
		            ,CONVERT(varchar(20),CONVERT(decimal(18,2),
			                case when t.SaleNum>=t.ConsultNum and t.SaleNum<>0 then 1
			                when t.ConsultNum=0 then 0
			                else Convert(decimal(18,2),t.SaleNum)/t.ConsultNum end
			                )*100)+'%' as AllRate
	            from (
		            select p.ContactPersonId as PersonID,p.RealName as PersonName,isnull(c.ConsultNum,0) as ConsultNum,isnull(s.SaleNum,0) as SaleNum
		            from IAS.dbo.Fenvobex_ContactPerson as p 
		            left join (
			            select t.FollowMan,COUNT(1) as ConsultNum from #consult as t group by t.FollowMan
		            ) as c on p.ContactPersonId=c.FollowMan
		            left join (
			            select t.SalePersonID,COUNT(1) as SaleNum from #order as t group by t.SalePersonID
		            ) as s on p.ContactPersonId=s.SalePersonID
		            where p.ClientId=@SchoolID 
	            ) as t 
	
	            select t.ChannelID,isnull(c.ChannelName,'其他') as ChannelName  
	            into #channel
	            from (
		            select ChannelID from #consult
		            union
		            select ChannelID from #order
	            ) as t
	            left join Student_Channel as c on t.ChannelID=c.ChannelID and c.SchoolID=@SchoolID 
	
	            select p.ContactPersonId as PersonID,c.ChannelID
	            into #cross 
	            from IAS.dbo.Fenvobex_ContactPerson as p 
	            cross join #channel as c 
	            where p.ClientId=@SchoolID 

	            select c.*,ISNULL(t.conNum,0) as conNum,ISNULL(k.orNum,0) as orNum  
	            from #cross as c
	            left join (
		            select FollowMan,ChannelID,COUNT(1) as conNum from #consult group by FollowMan,ChannelID
	            ) as t on c.ChannelID=t.ChannelID and c.PersonID=t.FollowMan
	            left join (
		            select SalePersonID,ChannelID,COUNT(1) as orNum from #order group by SalePersonID,ChannelID
	            ) as k on k.ChannelID=c.ChannelID and c.PersonID=k.SalePersonID
	
	            select * from #channel

                drop table #consult
                drop table #order
                drop table #return
	            drop table #channel
	            drop table #cross 
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ToSqlText(BeginDate), ToSqlText(EndDate));
            // Returns three result sets in this order: person totals with AllRate,
            // person-by-channel counts, and the channel list.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        #endregion

        #region ====== 导出教师配班统计报表相关 2017-07-06 ======
        /// <summary>
        /// 主表
        /// </summary>
        /// <param name="BeginDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <param name="start">开始位置</param>
        /// <param name="end">结束位数</param>
        /// <param name="OrderBy">排序</param>
        public DataSet TableForTeacherNamingMain(string BeginDate, string EndDate, int start, int end, string OrderBy)
        {
            // The batch produces three result sets: the requested page of per-teacher rows, the
            // row count of #ready for paging, and the column sums over all of #ready.
            StringBuilder strSql = new StringBuilder();
            // {3} and {4} are the paging bounds and {5} is the ROW_NUMBER ordering text, inserted
            // as given. #naming counts OperationType=1 roll-call rows per teacher and sums their
            // ClassPrice. The filter cs.IsDelete=0 in the WHERE also drops roll-calls with no
            // matching School_Class_Student row. #all holds staff with AccountStatus 'on' ×
            // classes they teach (not replenish) × students. Only classes whose dates overlap the
            // period are kept, which also removes staff with no such class. ClassAmount comes from
            // 'sale' achievement rows. AvgNamingAmount is NamingAmount/NamingNum, or 0 when
            // NamingNum is 0. The page keeps __rn > start and ≤ end, so start 20 and end 40 give
            // rows 21 to 40.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 

                select TeacherID,COUNT(StudentId) as StudentNum,SUM(ClassPrice) as Num 
                into #naming 
                from ( 
		            select t.TeacherID,t.StudentId,t.ClassId,t.ClassPrice 
		            from (
			            select s.TeacherID,s.StudentId,s.ModuleID,s.ClassId 
			            ,cs.OriginalOrderID,cs.ClassPrice 
			            from School_Quick_Rollcall as s
			            left join School_Class_Profile as p on s.ClassId=p.Class_ID
			            left join School_Class_Student as cs on s.ModuleID=cs.TID 
			            where s.SchoolID=@SchoolID
			            and s.CreateDate>=@BeginDate and s.CreateDate<@EndDate 
			            and s.IsDelete=0 and s.OperationType=1  and cs.IsDelete=0
		            ) as t  
		            where t.TeacherID<>'' and t.TeacherID is not null
	            ) as r 
	            group by TeacherID 
 
                select a.ContactPersonId as PersonID,a.RealName as PersonName
                into #temp
                from IAS.dbo.Fenvobex_ContactPerson as a 
                where a.ClientId=@SchoolID
                and a.AccountStatus='on' 

                select t.* 
                into #all
                from (
	                select t.*,ct.ClassID,p.BeginDate
		               --  ,(Convert(decimal(18,2),(case when d.ClassAmount is null then ISNULL(p.Class_Price,0) else d.ClassAmount End))) as ClassAmount
		               -- ,(case when d.ClassNum is null then ISNULL(p.Class_Number,0) else d.ClassNum End) as ClassNumber 
		               -- ,s.TID as RTID,s.OriginalOrderID,s.StudentID 
	                from #temp as t
	                left join School_Class_Teacher as ct on t.PersonID=ct.TeacherID
		                and ct.IsDelete=0 and ct.IsReplenish=0
	                left join School_Class_Student as s on ct.ClassID=s.Class_ID
		                and s.IsDelete=0  
	                left join School_Class_Profile as p on ct.ClassID=p.Class_ID
	                left join Student_Order_Dtl as d on s.OriginalOrderID=d.OrderID  and s.Class_ID=d.ClassID
	                where  p.EndDate>=@BeginDate and p.BeginDate<@EndDate 
                ) as t  
                --left join #naming as n on t.PersonID=n.TeacherID and t.ClassID=n.ClassId and t.StudentID=n.StudentId 
                order by t.ClassID desc

                select * 
                    ,ROW_NUMBER() over (order by {5}) as __rn
                into #ready
                from (
                    select t.*
	                    ,(Convert(decimal(18,2),case when t.NamingNum=0 then 0
	                     else (Convert(decimal(18,2),t.NamingAmount)/t.NamingNum) end)) as AvgNamingAmount  
                    from (
	                    select t.*,ISNULL(na.NamingAmount,0) as NamingAmount
		                    ,isnull(c.ClassNum,0) as ClassNum,ISNULL(s.StudentNum,0) as StudentNum
		                    ,ISNULL(a.ClassAmount,0) as ClassAmount,ISNULL(n.NamingNum,0) as NamingNum
	                    from #temp as t
	                    left join (
		                    select PersonID,count(distinct ClassID) as ClassNum from #all group by PersonID
	                    ) as c on t.PersonID=c.PersonID
	                    left join (
		                    select PersonID,COUNT(1) as StudentNum from  #all  as t group by PersonID
	                    ) as s on t.PersonID=s.PersonID
	                    left join (
		                    select PersonID,SUM(InMoney) as ClassAmount from NorvoRo.dbo.MS40_EmployeeAchievement 
							where SchoolID=@SchoolID	 
							and InDate>=@BeginDate and InDate<@EndDate
							and IsDelete=0 and InType='sale'
							group by PersonID 
	                    ) as a on t.PersonID=a.PersonID
	                    left join (
		                    select TeacherID,SUM(StudentNum) as NamingNum from #naming group by TeacherID
	                    ) as n on t.PersonID=n.TeacherID
	                    left join (
		                    select TeacherID,SUM(Num) as NamingAmount from #naming group by TeacherID
	                    ) as na on t.PersonID=na.TeacherID
                    ) as t
                ) as t

                select * from #ready where __rn>{3} and __rn<={4}
                select COUNT(1) from #ready

                select SUM(ClassNum) as ClassNum,SUM(StudentNum) as StudentNum 
	                ,SUM(ClassAmount) as ClassAmount,SUM(NamingNum) as NamingNum
	                ,SUM(NamingAmount) as NamingAmount,SUM(AvgNamingAmount) as AvgNamingAmount
                from #ready

                drop table #all
                drop table #naming
                drop table #ready
                drop table #temp
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, ToSqlText(BeginDate), ToSqlText(EndDate), start, end, OrderBy);
            // The totals row adds up the per-teacher AvgNamingAmount values, so that total is a
            // sum of averages, not the overall amount divided by the overall count.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 详情
        /// </summary>
        /// <param name="BeginDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        public DataSet TableForTeacherNamingDetail(string BeginDate, string EndDate, int start, int end,string TeacherID)
        {
            // Returns per teacher-and-class rows ordered by ClassAmount descending, paged by start
            // and end, followed by the total row count and a totals row.
            StringBuilder strSql = new StringBuilder();
            // This text fills the {5} slot after "where 1=1"; when it stays empty, rows for every
            // active teacher are returned.
            string condition = "";
            // Both null and "" mean no teacher filter.
            if (TeacherID != "" && TeacherID != null)
            {
                // The escaped TeacherID goes inside a quoted literal matched against the PersonID
                // column of the per-class rows.
                condition = condition + " and t.PersonID='" + ToSqlText(TeacherID) + "'";
            }            
            // #naming counts OperationType=1 roll-calls per class, student and teacher. #all joins
            // each teacher's overlapping classes and students to those counts and sets
            // NamingAmount = ClassPrice × NamingNum, for example 100 × 6 = 600. #ready reduces
            // this to one row per teacher and class with distinct students. ClassAmount there is
            // summed only over rows with an enrolment record (RTID not null). The totals row
            // divides the summed NamingAmount by the summed NamingNum, so its average is weighted
            // by count; it is 0 when no roll-calls exist.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=DATEADD(day,1,'{2}')
 
                select ClassId,StudentId,TeacherID,COUNT(1) as NamingNum
                into #naming
                from School_Quick_Rollcall as a
                where a.SchoolID=@SchoolID
                and a.OperationType=1 and a.IsDelete=0 and a.TeacherID<>''
                and a.CreateDate>=@BeginDate and a.CreateDate<@EndDate
                group by ClassId,StudentId,TeacherID
 
                select a.ContactPersonId as PersonID,a.RealName as PersonName
                into #temp
                from IAS.dbo.Fenvobex_ContactPerson as a 
                where a.ClientId=@SchoolID
                and a.AccountStatus='on' 
 
                select t.*,isnull(n.NamingNum,0) as NamingNum
	                ,ClassPrice*isnull(n.NamingNum,0)  as NamingAmount 
                into #all
                from (
	                select t.*,ct.ClassID,p.BeginDate,p.Class_Name as ClassName,s.ClassPrice
		                ,isnull(s.ClassAmount,0) as ClassAmount
		                ,s.TID as RTID,s.OriginalOrderID,s.StudentID 
	                from #temp as t
	                left join School_Class_Teacher as ct on t.PersonID=ct.TeacherID
		                and ct.IsDelete=0 and ct.IsReplenish=0
	                left join School_Class_Student as s on ct.ClassID=s.Class_ID
		                and s.IsDelete=0  
	                left join School_Class_Profile as p on ct.ClassID=p.Class_ID 
	                where p.EndDate>=@BeginDate and p.BeginDate<@EndDate 
                ) as t  
                left join #naming as n on t.PersonID=n.TeacherID and t.ClassID=n.ClassId and t.StudentID=n.StudentId 
                order by t.ClassID desc
  
                select t.*
	                ,(Convert(decimal(18,2),case when t.NamingNum=0 then 0
	                 else (Convert(decimal(18,2),t.NamingAmount)/t.NamingNum) end)) as AvgNamingAmount 
	                ,ROW_NUMBER() over (order by t.ClassAmount desc) as __rn
                into #ready
                from ( 
	                select t.*
		                ,ISNULL(s.StudentNum,0) as StudentNum,ISNULL(a.ClassAmount,0) as ClassAmount
		                ,ISNULL(n.NamingNum,0) as NamingNum,ISNULL(na.NamingAmount,0) as NamingAmount
	                from (
		                select distinct PersonID,PersonName,ClassID,ClassName from #all
	                ) as t 
	                left join (
		                select PersonID,ClassID,COUNT(distinct StudentID) as StudentNum from #all group by PersonID,ClassID
	                ) as s on t.PersonID=s.PersonID and t.ClassID=s.ClassID
	                left join (
		                select PersonID,ClassID,SUM(ClassAmount) as ClassAmount from #all where RTID is not null group by PersonID,ClassID
	                ) as a on t.PersonID=a.PersonID and t.ClassID=a.ClassID
	                left join (
		                select PersonID,ClassID,SUM(NamingNum) as NamingNum from #all group by PersonID,ClassID
	                ) as n on t.PersonID=n.PersonID and t.ClassID=n.ClassID
	                left join (
		                select PersonID,ClassID,SUM(NamingAmount) as NamingAmount from #all group by PersonID,ClassID
	                ) as na on t.PersonID=na.PersonID and t.ClassID=na.ClassID
                ) as t where 1=1 {5}
 
                select * from #ready where __rn>{3} and __rn<={4}
                select COUNT(1) from #ready

                select SUM(StudentNum) as StudentNum 
	                ,SUM(ClassAmount) as ClassAmount,SUM(NamingNum) as NamingNum
	                ,SUM(NamingAmount) as NamingAmount
                     ,(case when SUM(NamingNum)=0 then 0 else 
                     Convert(decimal(18,2),SUM(NamingAmount)/SUM(NamingNum)) end) as AvgNamingAmount 
                from #ready

                drop table #all
                drop table #naming
                drop table #ready
                drop table #temp 
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, ToSqlText(BeginDate), ToSqlText(EndDate), start, end,condition);
            // The result sets come back in order: the page, the count of #ready, and the totals
            // row.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 导出学生点名统计报表
        /// </summary>
        /// <param name="BeginDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <param name="start">开始位置</param>
        /// <param name="end">结束位置</param>
        /// <param name="OrderBy">排序</param>
        /// <param name="Condition">加载不同条件</param>
        public DataSet TableForStudentNamingMain(string BeginDate, string EndDate, int start, int end, string OrderBy,string Condition)
        {
            // Reports one row per student who has any non-deleted roll-call in the period,
            // whatever its OperationType. The rows are paged and ordered by the OrderBy text and
            // restricted by the Condition text. The page is followed by the total count and a
            // totals row.
            StringBuilder strSql = new StringBuilder();
            // {5} is the ordering text and {6} is Condition, added after "where 1=1" so it filters
            // per-class rows on #temp columns such as ClassStatus from dbo.F_GetClassOpenState.
            // ClassAmount and ClassNum come from the order detail when the enrolment's original
            // order matches one; otherwise they come from the class profile. The remaining values
            // are derived from those. For example, 20 lessons at 2000 in total, with 5 namings at
            // ClassPrice 100, give NamingAmount 500, SuplusNamingNum 15 and SuplusAmount 1500.
            // Students whose classes are all removed by Condition still appear, with zeros,
            // because #ready starts from #student.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=DATEADD(DAY,1,'{2}')
 
                Select distinct s.StudentID,s.UserName,s.StudentName 
			    into #student
			    from School_Quick_Rollcall as a 
			    left join Fenvobex_Student as s on a.StudentID=s.StudentID
			    where a.SchoolID=@SchoolID and a.IsDelete=0 
			    and a.CreateDate>=@BeginDate and a.CreateDate<@EndDate

                select ClassId,StudentId,COUNT(1) as NamingNum
                into #naming
                from School_Quick_Rollcall as a
                where a.SchoolID=@SchoolID 
                and  a.OperationType=1 and a.IsDelete=0 and a.TeacherID<>''
                and a.StudentID in (Select StudentID from #student)
                and a.CreateDate>=@BeginDate and a.CreateDate<@EndDate
                group by ClassId,StudentId
  
                select *
	                ,ClassPrice as AvgClassPrice
	                ,t.ClassAmount-t.NamingAmount as SuplusAmount
                into #temp
                from (  
	                select r.StudentID,r.Class_ID as ClassID
		                ,ISNULL(n.NamingNum,0) as NamingNum,r.ClassPrice
		                 ,r.ClassPrice*ISNULL(n.NamingNum,0) as NamingAmount
		                ,Convert(decimal(18,2),(case when d.OrderID is null then isnull(p.Class_Price,0) 
			                  else isnull(d.ClassAmount,0) end)) as ClassAmount
		                ,(case when d.OrderID is null then isnull(p.Class_Number,0) 
			                  else isnull(d.ClassNum,0) end) as ClassNum
			            ,(case when d.OrderID is null then isnull(p.Class_Number,0)-ISNULL(n.NamingNum,0) 
			                  else isnull(d.ClassNum,0)-ISNULL(n.NamingNum,0) end) as SuplusNamingNum
			            ,dbo.F_GetClassOpenState(r.Class_ID) as ClassStatus
	                from School_Class_Student as r
	                left join #naming as n on r.Class_ID=n.ClassId and r.StudentID=n.StudentId
	                left join School_Class_Profile as p on r.Class_ID=p.Class_ID
	                left join Student_Order_Dtl as d on r.OriginalOrderID=d.OrderID  and r.Class_ID=d.ClassID
	                where r.StudentID in (Select StudentID from #student) and r.IsDelete=0
                     and r.IsDelete=0  
                ) as t where 1=1 {6}--and t.ClassStatus='未开始'

                select t.*
	                ,ROW_NUMBER() over (Order by {5}) as __rn 
                into #ready
                from (
	                select s.*
		                ,isnull(c.ClassCount,0) as ClassCount
		                ,ISNULL(t.ClassNum,0) as ClassNum,ISNULL(t.ClassAmount,0) as ClassAmount
		                ,ISNULL(t.AvgClassPrice,0) as AvgClassPrice,ISNULL(t.NamingNum,0) as NamingNum
		                ,ISNULL(t.NamingAmount,0) as NamingAmount,ISNULL(t.SuplusNamingNum,0) as SuplusNamingNum
		                ,isnull(t.SuplusAmount,0) as SuplusAmount
	                from #student as s
	                left join (
		                select StudentID,COUNT(distinct ClassID) as ClassCount from #temp group by StudentID
	                ) as c on s.StudentID=c.StudentID
	                left join (
		                select StudentID,sum(ClassNum) as ClassNum,SUM(ClassAmount) as ClassAmount 
			                ,SUM(AvgClassPrice) as AvgClassPrice,SUM(NamingNum) as NamingNum
			                ,SUM(NamingAmount) as NamingAmount,SUM(SuplusNamingNum) as SuplusNamingNum
			                ,SUM(SuplusAmount) as SuplusAmount
		                from #temp group by StudentID
	                ) as t on s.StudentID=t.StudentID
                ) as t

                select * from #ready where __rn>{3} and __rn<={4}

                select COUNT(1) from #ready

                select sum(ClassCount) as ClassCount
	                ,sum(ClassNum) as ClassNum,SUM(ClassAmount) as ClassAmount 
	                ,SUM(AvgClassPrice) as AvgClassPrice,SUM(NamingNum) as NamingNum
	                ,SUM(NamingAmount) as NamingAmount,SUM(SuplusNamingNum) as SuplusNamingNum
	                ,SUM(SuplusAmount) as SuplusAmount
                from #ready

                drop table #naming
                drop table #ready
                drop table #student
                drop table #temp
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, ToSqlText(BeginDate), ToSqlText(EndDate), start, end,OrderBy,Condition);
            // AvgClassPrice in each student row, and in the totals row, is a sum of per-class
            // ClassPrice values, not an average.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }      
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string ToSqlText(string value)
        {
            // Doubling each single quote keeps the value inside the quoted literal it is formatted
            // into, so O'Neil becomes O''Neil. A null input stays null, and AppendFormat writes a
            // null argument as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
