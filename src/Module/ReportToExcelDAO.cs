/*
 * Builds the T-SQL batches behind seven Excel reports for one school: lesson-credit use per
 * teacher and per student, unused credits per class, student enrolments, sales orders with
 * refunds, enrolment channels, and an order cash-flow list. Each public method passes the school
 * id from CurrentUserInfo and the caller's begin and end date strings through EscapeSql, formats
 * them into a batch, runs it with SQLHelper.ExecuteDataset and returns the DataSet. Inside each
 * batch, temp tables are filled in order, each built from the earlier ones, then read by the final
 * selects and dropped at the end. The methods keep no fields of their own between calls.
 */
using MELNOTIX.ZENVARIX.DAL;
using MELNOTIX.ZENVARIX.DAL.Base;
using System;
using System.Linq;
using System.Text;
using System.Data;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Utility;

namespace DALMERO.DAL.Module
{
    /// <summary>
    /// 生成Excel用的法
    /// </summary>
    public partial class ReportToExcelDAO : BaseReportDAO
    {
        /// <summary>
        /// The user info goes to the base class; every report reads the school id from
        /// CurrentUserInfo.SchoolID to limit its rows to that school.
        /// </summary>
        public ReportToExcelDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubling each single quote keeps the value inside the one quoted literal it is
            // formatted into, so a name containing a quote does not end the literal early. A null
            // input returns null, and String.Format writes a null argument as an empty string,
            // which gives the literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 教学统计

        #region 教师学分统计
        /// <summary>
        /// 教师学分统计
        /// </summary>
        public DataSet ReportForTeacherNaming(String BeginDate, String EndDate)
        {
            StringBuilder sql = new StringBuilder();
            // Placeholder {0} is the school id, {1} the begin date and {2} the end date. @EndDate
            // is set one day past the given end, and every range test uses >= @BeginDate and <
            // @EndDate, so the whole end day is included. #naming counts roll-calls with
            // OperationType 1 that are not deleted, have a non-empty TeacherID and fall in the
            // range, per class, student and teacher. #temp holds the school's contact persons
            // whose AccountStatus is 'on'. In #all, NamingAmount is ClassAmount / ClassNum *
            // NamingNum, or 0 when ClassNum is 0. For example, 1200 over 24 lessons with 6
            // roll-calls gives 300.00.
            sql.AppendFormat(@"   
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
	                ,(Convert(decimal(18,2),(case when t.ClassNumber=0 then 0
		                else (Convert(decimal(18,2),t.ClassAmount)/t.ClassNumber)*isnull(n.NamingNum,0)
	                 end))) as NamingAmount
                into #all
                from (
	                select t.*,ct.ClassID,p.BeginDate,s.ClassAmount,s.ClassNum as ClassNumber  
		                ,s.TID as RTID,s.OriginalOrderID,s.StudentID 
	                from #temp as t
	                left join School_Class_Teacher as ct on t.PersonID=ct.TeacherID
		                and ct.IsDelete=0 and ct.IsReplenish=0
	                left join School_Class_Student as s on ct.ClassID=s.Class_ID
		                and s.IsDelete=0  
	                left join School_Class_Profile as p on ct.ClassID=p.Class_ID 
	                where p.BeginDate>=@BeginDate and p.BeginDate<@EndDate
                ) as t  
                left join #naming as n on t.PersonID=n.TeacherID and t.ClassID=n.ClassId and t.StudentID=n.StudentId 
                order by t.ClassID desc

                select t.PersonID as TeacherID,t.PersonName,t.ClassNum,t.StudentNum,t.NamingAmount,t.NamingNum 
                from (
	                select t.*,ISNULL(na.NamingAmount,0) as NamingAmount
		                ,isnull(c.ClassNum,0) as ClassNum,ISNULL(s.StudentNum,0) as StudentNum
		                ,ISNULL(a.ClassAmount,0) as ClassAmount,ISNULL(n.NamingNum,0) as NamingNum
	                from #temp as t
	                left join (
		                select PersonID,count(distinct ClassID) as ClassNum from #all group by PersonID
	                ) as c on t.PersonID=c.PersonID
	                left join (
		                select PersonID,COUNT(distinct StudentID) as StudentNum from #all group by PersonID
	                ) as s on t.PersonID=s.PersonID
	                left join (
		                select PersonID,SUM(ClassAmount) as ClassAmount from #all where RTID is not null group by PersonID
	                ) as a on t.PersonID=a.PersonID
	                left join (
		                select PersonID,SUM(NamingNum) as NamingNum from #all group by PersonID
	                ) as n on t.PersonID=n.PersonID
	                left join (
		                select PersonID,SUM(NamingAmount) as NamingAmount from #all group by PersonID
	                ) as na on t.PersonID=na.PersonID
                ) as t
                order by t.NamingAmount desc
                
				select a.PersonID as TeacherID,a.ClassID,p.Class_Name as ClassName
					,isnull(s.StudentNum,0) as StudentNum,isnull(n.NamingNum,0) as NamingNum
					,isnull(na.NamingAmount,0) as NamingAmount
				into #ready
				from (
					select distinct PersonID,ClassID from #all
                ) as a
                left join School_Class_Profile as p on a.ClassID=p.Class_ID
				left join (
	                 select PersonID,COUNT(distinct StudentID) as StudentNum from #all group by PersonID
                ) as s on a.PersonID=s.PersonID
                left join (
	                select PersonID,SUM(NamingNum) as NamingNum from #all group by PersonID
                ) as n on a.PersonID=n.PersonID
                left join (
	                select PersonID,SUM(NamingAmount) as NamingAmount from #all group by PersonID
                ) as na on a.PersonID=na.PersonID
                
                select * from #ready order by ClassId
                
				select distinct ClassId,ClassName
				from #ready as a 
				order by a.ClassId
                
                drop table #ready
                drop table #all
                drop table #naming 
                drop table #temp
            ", EscapeSql(CurrentUserInfo.SchoolID), EscapeSql(BeginDate), EscapeSql(EndDate));

            // The batch returns three result sets, in this order. First, one row per active
            // teacher ordered by NamingAmount descending; teachers with no matching classes still
            // appear, with zeros. Second, the teacher-class rows from #ready. Third, the distinct
            // classes from #ready.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion

        #region 学员学分匹配统计
        /// <summary>
        /// 学员学分匹配统计
        /// </summary>
        public DataSet ReportForStudentNaming(string BeginDate, string EndDate)
        {
            // The SQL is assembled as text. The only outside values in it are the three escaped
            // arguments.
            StringBuilder sql = new StringBuilder();
            // #student holds the school's students whose CreateTime falls in the range. The
            // roll-call counts in #naming are not limited by date. For each student-class row,
            // ClassAmount and ClassNum come from the order detail matched by OriginalOrderID and
            // class. When no detail matches, they come from the class profile's price and lesson
            // count. NamingAmount is ClassPrice * NamingNum, and SuplusAmount is ClassAmount minus
            // NamingAmount. For example, ClassAmount 1000, ClassNum 20, NamingNum 5 and ClassPrice
            // 50 give NamingAmount 250, SuplusNamingNum 15, SuplusAmount 750 and AvgClassPrice
            // 50.00. SuplusNamingNum is 0 whenever ClassNum is 0.
            sql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(DAY,1,'{2}')

                select StudentID,UserName,StudentName,isnull(a.Gardian_Tel,'') as PhoneNo
                into #student
                from Fenvobex_Student as a
                where a.ClientId=@SchoolID
                and a.CreateTime>=@BeginDate and a.CreateTime<@EndDate

                select ClassId,StudentId,COUNT(1) as NamingNum
                into #naming
                from School_Quick_Rollcall as a
                where a.SchoolID=@SchoolID
                and a.OperationType=1 and a.IsDelete=0 and a.TeacherID<>''
                and a.StudentID in (Select StudentID from #student)
                group by ClassId,StudentId
 
                select *
	                ,(Convert(decimal(18,2),case when t.ClassNum=0 then 0
		                 else (Convert(decimal(18,2),t.ClassAmount)/t.ClassNum) end)) as AvgClassPrice
	                ,t.ClassAmount-t.NamingAmount as SuplusAmount
                into #temp
                from (
	                select t.*
		                 ,ClassPrice*NamingNum as NamingAmount
		                 ,(case when t.ClassNum=0 then 0 else t.ClassNum-t.NamingNum end) as SuplusNamingNum 
	                from (
		                select r.StudentID,r.Class_ID as ClassID
			                ,ISNULL(n.NamingNum,0) as NamingNum,r.ClassPrice
			                ,Convert(decimal(18,2),(case when d.OrderID is null then isnull(p.Class_Price,0) 
			                  else isnull(d.ClassAmount,0) end)) as ClassAmount
			                ,(case when d.OrderID is null then isnull(p.Class_Number,0) 
			                  else isnull(d.ClassNum,0) end) as ClassNum
		                from School_Class_Student as r
		                left join #naming as n on r.Class_ID=n.ClassId and r.StudentID=n.StudentId
		                left join School_Class_Profile as p on r.Class_ID=p.Class_ID
		                left join Student_Order_Dtl as d on r.OriginalOrderID=d.OrderID  and r.Class_ID=d.ClassID
		                where r.StudentID in (Select StudentID from #student) and r.IsDelete=0
	                ) as t
                ) as t

				select t.* 
                from (
	                select s.*
		                ,isnull(c.ClassCount,0) as ClassCount
		                ,ISNULL(t.ClassNum,0) as SumClassNum,ISNULL(t.NamingNum,0) as SumNamingNum
		                ,ISNULL(t.SuplusNamingNum,0) as SumSuplusNum,ISNULL(t.ClassAmount,0) as SumClassAmount
		                ,ISNULL(t.NamingAmount,0) as SumNamingAmount,isnull(t.SuplusAmount,0) as SumSuplusAmount 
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
				order by SumClassAmount desc
				 
				select t.StudentID,t.ClassID,t.ClassNum as SumClassNum,t.NamingNum as SumNamingNum,t.SuplusNamingNum as SumSuplusNum
					,t.ClassAmount as SumClassAmount,t.NamingAmount as SumNamingAmount,t.SuplusAmount as SumSuplusAmount
					,p.Class_Name as ClassName
				 from #temp as t
				 left join School_Class_Profile as p on t.ClassID=p.Class_ID

				select distinct ClassID,ClassName from (
					select t.StudentID,t.ClassID,t.ClassNum as SumClassNum,t.NamingNum as SumNamingNum,t.SuplusNamingNum as SumSuplusNum
						,t.ClassAmount as SumClassAmount,t.NamingAmount as SumNamingAmount,t.SuplusAmount as SumSuplusAmount
						,p.Class_Name as ClassName
					 from #temp as t
					 left join School_Class_Profile as p on t.ClassID=p.Class_ID
				) as t

                drop table #naming 
                drop table #student
                drop table #temp
       
            ", EscapeSql(CurrentUserInfo.SchoolID), EscapeSql(BeginDate), EscapeSql(EndDate));

            // The batch returns three result sets. First, one summary row per student in #student,
            // ordered by SumClassAmount descending; students with no classes get zeros. Second,
            // the per student and class detail with the class name. Third, the distinct classes in
            // that detail.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion

        #region 班级结余学分统计
        /// <summary>
        /// 班级结余学分统计
        /// </summary>
        public DataSet ReportForSuplusNaming(string BeginDate, string EndDate)
        {
            // The SQL is assembled as text. The only outside values in it are the three escaped
            // arguments.
            StringBuilder sql = new StringBuilder();
            // #class takes active ('on'), non-deleted classes of the school whose own date span
            // overlaps the range, because EndDate >= @BeginDate and BeginDate < @EndDate. It holds
            // one row per enrolled student. Because of the left join, a class with no students
            // still gets one row with a null StudentID and the profile price. Roll-calls here are
            // counted per class and student, with no date or teacher filter. Per student, the
            // lesson price is ClassAmount / ClassNum. For example, 900 over 30 lessons with 10
            // roll-calls gives NamingAmount 300, SuplusNamingNum 20 and SuplusNamingAmount 600.
            // These values are then summed per class.
            sql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(DAY,1,'{2}')
                
                select p.Class_ID as ClassID,p.Class_Name as ClassName 
	                ,s.StudentID
	                ,Convert(decimal(18,2),(case when d.DtlID is null then isnull(p.Class_Price,0) else isnull(d.ClassAmount,0) end)) as ClassAmount
	                ,(case when d.DtlID is null then isnull(p.Class_Number,0) else isnull(d.ClassNum,0) end) as ClassNum
                into #class
                from School_Class_Profile as p
                left join School_Class_Student as s on p.Class_ID=s.Class_ID and s.IsDelete=0
                left join Student_Order_Dtl d on s.OriginalOrderID=d.OrderID and s.Class_ID=d.ClassID
                where p.IsDelete=0 and p.School_ID=@SchoolID
                and p.Class_Status='on'
                and p.EndDate>=@BeginDate and p.BeginDate<@EndDate
                order by ClassID

                select q.StudentId,q.ClassId,COUNT(1) as NamingNum 
                into #naming
                from School_Quick_Rollcall as q
                where q.IsDelete=0 and q.OperationType=1 
	                and q.ClassId in (select distinct ClassID from #class)
                group by q.StudentId,q.ClassId

                 select * 
					 ,Convert(decimal(18,2),case when ClassNum=0 then 0
								else CONVERT(decimal(18,2),t.ClassAmount)/ClassNum end) as AvgNamingPrice
	                ,ROW_NUMBER() over (order by ClassAmount desc) as __rn
                
                from (
	                select ClassID,ClassName,SUM(ClassAmount) as ClassAmount
		                ,SUM(ClassNum) as ClassNum,SUM(NamingNum) as NamingNum
		                ,SUM(SuplusNamingNum) as SuplusNamingNum,SUM(NamingAmount) as NamingAmount
		                ,SUM(SuplusNamingAmount) as SuplusNamingAmount  
	                from (
		                select c.*,isnull(n.NamingNum,0) as NamingNum
			                ,c.ClassNum-isnull(n.NamingNum,0) as SuplusNamingNum
			                ,Convert(decimal(18,2),(case when ClassNum=0 then 0
				                else ClassAmount/ClassNum end)*isnull(n.NamingNum,0)) as NamingAmount 
			                ,c.ClassAmount-Convert(decimal(18,2),(case when ClassNum=0 then 0
				                else ClassAmount/ClassNum end)*isnull(n.NamingNum,0)) as SuplusNamingAmount  
		                from #class as c
		                left join #naming as n on c.ClassID=n.ClassId and c.StudentID=n.StudentId
	                ) as t group by ClassID,ClassName
                ) as t
 
                drop table #class
                drop table #naming 
            ", EscapeSql(CurrentUserInfo.SchoolID), EscapeSql(BeginDate), EscapeSql(EndDate));

            // The batch returns one result set with one row per class. AvgNamingPrice divides the
            // class totals, and __rn numbers the rows by ClassAmount descending. The select itself
            // has no ORDER BY.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion      
        #endregion

        #region 报表

        #region 学员报名统计
        /// <summary>
        /// 学员报名统计
        /// </summary>
        public DataSet ReportForStudentEnter(string BeginDate, string EndDate)
        {
            // The SQL is assembled as text. The only outside values in it are the three escaped
            // arguments.
            StringBuilder sql = new StringBuilder();

            // #order keeps completed orders (OrderStatus 2) of the four enrolment types whose
            // OrderDate is in the range. The displayed OrderDate column, however, is taken from
            // CreateDate. The STUFF ... FOR XML PATH step joins each order's class names with
            // commas and then removes the leading comma; for example, A and B become ',A,B' and
            // then 'A,B'. Orders without a class name are dropped from #ready. Age is shown as
            // '其他' when the birthday is missing or DATEDIFF in years is below 3. Any Sex value
            // other than 'male' is shown as 女.
            sql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}')
                 
                select s.OrderID,Convert(varchar(10),s.CreateDate,120) as OrderDate,s.TotalAmount,s.ReceivableAmount
	                ,c.ChannelName,p.RealName as SalePersonName ,pp.RealName as CreatePersonName
	                ,s.StudentID
                into #order
                from Student_Order as s
                left join Student_Channel as c on s.ChannelID=c.ChannelID and c.SchoolID=s.SchoolID
                left join IAS.dbo.Fenvobex_ContactPerson as p on s.RecommendPersonID=p.ContactPersonId and s.SchoolID=p.ClientId
                left join IAS.dbo.Fenvobex_ContactPerson as pp on s.CreatePersonID=pp.ContactPersonId and s.SchoolID=pp.ClientId
                where s.SchoolID=@SchoolID and s.OrderStatus=2 and s.OrderDate>=@BeginDate and s.OrderDate< @EndDate
                and s.OrderType in ('报名','拓课','升班','续班')
 
                select d.OrderID,c.Class_Name as ClassName
                into #class
                from Student_Order_Dtl as d
                inner join School_Class_Profile as c on d.ClassID=c.Class_ID
                where d.OrderID in (select OrderID from #order) 
                and d.IsDelete=0 and d.ClassID is not null

                SELECT OrderID 
                    ,( STUFF(( 
		                select ',' + ClassName 
		                from #class WHERE OrderID = c.OrderID
                        FOR XML PATH('')), 1, 1, '') )  as ClassName      
                into #classReady
                FROM #class as c
                GROUP BY OrderID 
 
                select o.*,c.ClassName,s.StudentName,s.Gardian_Tel as PhoneNo
	                ,(case when  s.Birthday is null or s.Birthday='' then '其他'
		                  when DATEDIFF ( year, s.Birthday, GetDate())<3 then '其他'  
		                  else Convert(varchar(10),DATEDIFF ( year, s.Birthday, GetDate())) end)
		                  as Age
	                , (case when s.Sex='male' then '男' else '女' end) as Sex
                into #ready
                from #order as o
                left join #classReady as c on o.OrderID=c.OrderID
                left join Fenvobex_Student as s on o.StudentID=s.StudentID
                where c.ClassName is not null
 
                select * 
	                ,ROW_NUMBER() over (order by t.StudentName) as __rn
                from #ready as t

                drop table #classReady
                drop table #class
                drop table #order
                drop table #ready 
            ", EscapeSql(CurrentUserInfo.SchoolID), EscapeSql(BeginDate), EscapeSql(EndDate));

            // The batch returns one result set of enrolment rows. __rn numbers them by
            // StudentName.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion

        #region 销售人员业绩指标
        /// <summary>
        /// 销售人员业绩指标
        /// </summary>
        public DataSet ReportForSalesKPI(string BeginDate, string EndDate)
        {
            // The SQL is assembled as text. The only outside values in it are the three escaped
            // arguments.
            StringBuilder sql = new StringBuilder();
            // #order has one row per order detail line, not one per order. It keeps completed
            // orders of the four types created in the range. The WHERE tests on d.ClassID and
            // p.Class_ID drop orders that have no detail or no class profile. ClassAmount is the
            // class list price, while ClassOrderAmount is the amount in the detail. #return holds
            // completed 退费 orders that point back to these orders. In the final join, an order
            // with no refund gets ReturnOrderID 0 and ReturnMoney 0. The refund amount is repeated
            // on every detail row of its original order.
            sql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
				declare @BeginDate varchar(50)='{1}'
				declare @EndDate varchar(50)=DATEADD(DAY,1,'{2}')
                
               select Convert(varchar(10),o.CreateDate,120) as OrderDate,o.OrderID,s.StudentName,d.ClassID
	                ,p.Class_Name as ClassName
	                ,p.Class_Price as ClassAmount
	                ,d.ClassAmount as ClassOrderAmount
	                ,o.OrderType,o.OrderNO
                into #order
                from Student_Order as o
                left join Student_Order_Dtl as d on o.OrderID=d.OrderID
                left join School_Class_Profile as p on d.ClassID=p.Class_ID
                left join Fenvobex_Student as s on o.StudentID=s.StudentID
                where o.SchoolID=@SchoolID and o.OrderStatus=2 and d.ClassID<>0 and d.ClassID is not null
                 and p.Class_ID is not null 
                 and o.CreateDate>=@BeginDate and o.CreateDate<@EndDate
                 and o.OrderType in ('报名','拓课','升班','续班') 
                 order by o.CreateDate
 
                 select o.OrderID,o.NetReceiptsAmount,o.OriginalOrderID
                 into #return
                 from Student_Order as o
                 where o.OriginalOrderID in (select OrderID from #order)
                 and OrderType='退费' and o.OrderStatus=2
 
                 select o.*
	                ,isnull(r.OrderID,0) as ReturnOrderID,isnull(r.NetReceiptsAmount,0) as ReturnMoney
	                ,ROW_NUMBER() over (Order by OrderDate desc) as __rn 
                 from #order as o 
                 left join #return as r on o.OrderID=r.OriginalOrderID
   
                 drop table #order 
                 drop table #return
            ", EscapeSql(CurrentUserInfo.SchoolID), EscapeSql(BeginDate), EscapeSql(EndDate));

            // The batch returns one result set. __rn numbers the rows by OrderDate descending.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion

        #region 招生渠道统计表
        /// <summary>
        /// 招生渠道统计表
        /// </summary>
        public DataSet ReportForChannel(string BeginDate, string EndDate)
        {
            // The SQL is assembled as text. The only outside values in it are the three escaped
            // arguments.
            StringBuilder sql = new StringBuilder();
            // #consult keeps consultations created in the range that have a channel other than
            // '-1' and a status other than 已失效. #order counts completed 报名 and 拓课 orders in the
            // range, one per order, student and channel group, and sums their detail amounts. Any
            // order that a completed 退费 order of the school points back to is excluded, whatever
            // the refund's date. Each rate divides a count by ConsultCount, times 100, with two
            // decimals and a '%' sign; for example, 3 of 8 gives 37.50%. Orders and consultations
            // are counted separately, so QianDanRate is not capped at 100.
            sql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(DAY,1,'{2}')

               select p.ChannelID,p.ChannelName
                into #channel 
                from Student_Channel as p
                where p.SchoolID=@SchoolID
  
                select a.ChannelID,a.ConsultID,a.FollowStatus,a.FollowDate
                into #consult
                from Student_Consult as a  
                where a.SchoolID=@SchoolID
                and a.ChannelID is not null and a.ChannelID<>'-1'
                and a.CreateDate>=@BeginDate and a.CreateDate<@EndDate
                and a.FollowStatus<>'已失效'

                select ChannelID,COUNT(1) as OrderNum,SUM(ClassAmount) as ClassAmount 
                into #order 
                from (
					select OrderID,StudentID,ChannelID,SUM(ClassAmount) as ClassAmount 
					from (
						select o.OrderID,o.StudentID,o.ChannelID,isnull(d.ClassAmount,0) as ClassAmount
						from Student_Order as o
						left join Student_Order_Dtl as d on o.OrderID=d.OrderID
						where o.SchoolID=@SchoolID and o.OrderStatus=2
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
	                select ChannelID,COUNT(1) as YuyueCount from #consult where FollowStatus='已预约'
	                group by ChannelID
                ) as y on p.ChannelID=y.ChannelID
                left join (
	                select ChannelID,COUNT(1) as ShitingCount from #consult where FollowStatus='已试听'
	                group by ChannelID
                ) as s on p.ChannelID=s.ChannelID
                left join #order as o on p.ChannelID=o.ChannelID

                select t.*
	                ,Convert(varchar(20),Convert(decimal(18,2),case when ConsultCount=0 then 0 
		                else CONVERT(decimal(18,2),YuyueCount)/ConsultCount*100 end))+'%' as YuyueRate
	                ,Convert(varchar(20),Convert(decimal(18,2),case when ConsultCount=0 then 0 
		                else CONVERT(decimal(18,2),ShitingCount)/ConsultCount*100 end))+'%' as ShitingRate
	                ,Convert(varchar(20),Convert(decimal(18,2),case when ConsultCount=0 then 0 
		                else CONVERT(decimal(18,2),QianDanCount)/ConsultCount*100 end))+'%' as QianDanRate
	                ,Convert(decimal(18,2),case when QianDanCount=0 then 0 
		                else CONVERT(decimal(18,2),OrderAmount)/QianDanCount end) as AvgOrderAmount 
	                ,ROW_NUMBER() over (order by ConsultCount desc) as __rn
                
                from #temp as t
 
                drop table #consult
                drop table #channel 
                drop table #temp
                drop table #order
            ", EscapeSql(CurrentUserInfo.SchoolID), EscapeSql(BeginDate), EscapeSql(EndDate));

            // The batch returns one result set with every channel of the school, including
            // channels with zero counts. __rn numbers the rows by ConsultCount descending.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion

        #region 订单流水科目统计
        /// <summary>
        /// 订单流水科目统计
        /// </summary>
        public DataSet ReportForOrderAccounting(string BeginDate, string EndDate)
        {
            // The SQL is assembled as text. The only outside values in it are the three escaped
            // arguments.
            StringBuilder sql = new StringBuilder();
            // #return takes completed 换课 and 退费 orders of the school, with no date limit, that
            // point to an original order. It uses RollOutAmount for 换课 and NetReceiptsAmount for
            // 退费. #temp lists every completed order of any type whose OrderDate is in the range,
            // and shows the returned money under the name RollOutAmount, or 0 when there is none.
            // An order with more than one such follow-up order appears once per follow-up.
            sql.AppendFormat(@"   
            declare @SchoolID varchar(50)='{0}'
			declare @BeginDate varchar(50)='{1}'
			declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 
			
			select a.OriginalOrderID
				,(case when a.OrderType='换课' then a.RollOutAmount
				 else a.NetReceiptsAmount end) as ReturnMoney 
			into #return
			from Student_Order as a 
			where a.SchoolID=@SchoolID and a.OrderStatus=2 and a.OriginalOrderID is not null
			and a.OriginalOrderID<>0 and a.OrderType in ('换课','退费')
			
			  select s.StudentName,s.Gardian_Tel as PhoneNo
	                ,(case when  s.Birthday is null or s.Birthday='' then '其他'
		                  when DATEDIFF ( year, s.Birthday, GetDate())<3 then '其他'  
		                  else Convert(varchar(10),DATEDIFF ( year, s.Birthday, GetDate())) end)
		                  as Age
	                , (case when s.Sex='male' then '男' else '女' end) as Sex
	                ,a.OrderID,Convert(varchar(10),a.OrderDate,120) as OrderDate
	                ,a.ReceivableAmount,a.NetReceiptsAmount 
	                ,isnull(r.ReturnMoney,0) as RollOutAmount
                into #temp
                from Student_Order as a
                left join Fenvobex_Student as s on a.StudentID=s.StudentID
                left join #return as r on a.OrderID=r.OriginalOrderID
                where a.SchoolID=@SchoolID and a.OrderStatus=2 
                    and a.OrderDate>=@BeginDate and a.OrderDate<@EndDate

                select *,ROW_NUMBER() over (Order by StudentName) as __rn from #temp as t 
 
                drop table #temp
                drop table #return
            ", EscapeSql(CurrentUserInfo.SchoolID), EscapeSql(BeginDate), EscapeSql(EndDate));

            // The batch returns one result set. __rn numbers the rows by StudentName.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion

        #endregion
    }
}
