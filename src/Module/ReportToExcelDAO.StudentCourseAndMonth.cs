/*
 * Builds report queries about a school's students, classes, courses and monthly income as single
 * SQL batches and runs each through SQLHelper.ExecuteDataset, returning the DataSet. Every method
 * takes the school ID from CurrentUserInfo cast to BasicUserInfo and passes both date bounds
 * through EscapeSqlLiteral. It fills the batch with StringBuilder.AppendFormat, so placeholder
 * indexes must match argument order. Each batch sets @EndDate to the given end date plus one day
 * and compares with < @EndDate, so the whole end day is included. Working sets live in session
 * temp tables dropped at the end of the same batch. The paged reports return a page of rows
 * numbered __rn, then a total count, and in two cases a totals row.
 */
using MELNOTIX.ZENVARIX.DAL.Base;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL.Module
{
    public partial class ReportToExcelDAO : BaseReportDAO
    {
        /// <summary>
        /// 转义SQL字符串字面量中的单引号
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value stays inside the quoted literal it is
            // formatted into; for example ab'c becomes ab''c. Null stays null, and AppendFormat
            // then inserts an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 学生消课情况统计表
        /// <summary>
        /// Returns three tables for students who have at least one non-deleted rollcall record in
        /// the range: a page of per-student rows, the count of all rows passing Condition, and one
        /// row of column sums over those rows. The start bound is exclusive and the end bound
        /// inclusive, so start 20 and end 40 yield rows 21 to 40. Condition is placed verbatim
        /// after where 1=1 and must be empty or begin with and. OrderBy becomes the ORDER BY list
        /// of ROW_NUMBER.
        /// </summary>
        public DataSet TableForStudentList(string BeginDate, string EndDate, int start, int end, string Condition,string OrderBy)
        {
            // #naming counts only rollcalls with OperationType 1 and a non-empty TeacherID inside
            // the range, per class and student. #order counts detail rows of paid orders
            // (OrderStatus 2) per student and order type. An order whose detail join finds nothing
            // still counts once, and an order with three detail lines counts three.
            StringBuilder sqlText = new StringBuilder();
            // For each class enrolment, the price and lesson count come from the original order's
            // detail line when one matches, otherwise from the class profile. Consumed money is
            // attended lessons times price per lesson: 1200 for 24 lessons with 6 attended gives 6
            // × 50 = 300, leaving 18 lessons and 900. A lesson count of zero yields 0 instead of a
            // division. ROW_NUMBER is evaluated after the WHERE holding Condition, so page numbers
            // run without gaps over the filtered rows.
            sqlText.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 
 
			 Select distinct s.StudentID,s.UserName,s.StudentName,s.Gardian_Tel
			    into #student
			    from School_Quick_Rollcall as a 
			    left join Colago_Student as s on a.StudentID=s.StudentID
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

            --续班 升班 拓课
            select StudentID,OrderType,COUNT(1) as ClassNum
            into #order 
            from (
            select o.OrderID,o.StudentID,d.ClassID,o.OrderType
            from Student_Order as o
            left join Student_Order_Dtl as d on o.OrderID=d.OrderID
            where o.OrderType in ('报名','续班','升班','拓课') and o.OrderStatus=2
                and o.StudentID in (select StudentID from #student)
				and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
             ) as t group by StudentID,OrderType
  
            --消耗课时以及剩余课时
            select StudentID,sum(NamingNum) as NamingNum,sum(SurplusNamingNum) as SurplusClassNum
	            ,sum(AlreadyMoney) as AlreadyMoney,sum(ClassAmount-AlreadyMoney) as SurplusMoney
                ,SUM(ClassAmount) as ClassAmount
            into #classMoney
            from (
				select t.StudentID,t.NamingNum,(t.ClassNum-t.NamingNum) as SurplusNamingNum
					,(Convert(decimal(18,2),case when t.ClassNum=0 then 0 
						else t.NamingNum*(Convert(decimal(18,2),ClassAmount)/ClassNum) end)) as AlreadyMoney
					,ClassAmount
				from (
					select r.StudentID,r.Class_ID as ClassID
			                ,ISNULL(n.NamingNum,0) as NamingNum
			                ,Convert(decimal(18,2),(case when d.OrderID is null then isnull(p.Class_Price,0) 
				                  else isnull(d.ClassAmount,0) end)) as ClassAmount
			                ,(case when d.OrderID is null then isnull(p.Class_Number,0) 
				                  else isnull(d.ClassNum,0) end) as ClassNum
		                from School_Class_Student as r
		                left join #naming as n on r.Class_ID=n.ClassId and r.StudentID=n.StudentId
		                left join School_Class_Profile as p on r.Class_ID=p.Class_ID
		                left join Student_Order_Dtl as d on r.OriginalOrderID=d.OrderID and r.Class_ID=d.ClassID
		                where r.StudentID in (Select StudentID from #student) and r.IsDelete=0
                         and r.IsDelete=0 
				) as t
            ) as t group by StudentID
              
            select *,ROW_NUMBER() over (Order by {6}) as __rn
            into #temp
            from (
            select t.*
            ,isnull((select SUM(ClassNum) from #order where StudentID=t.StudentID and OrderType='报名'),0) as InNum
            ,isnull((select SUM(ClassNum) from #order where StudentID=t.StudentID and OrderType='续班'),0) as ContinueNum
            ,isnull((select SUM(ClassNum) from #order where StudentID=t.StudentID and OrderType='拓课'),0) as AddNum
            ,isnull((select SUM(ClassNum) from #order where StudentID=t.StudentID and OrderType='升班'),0) as UpNum
            ,Convert(decimal(18,2),isnull(c.AlreadyMoney,0)) as AlreadyMoney
            ,isnull(c.NamingNum,0) as NamingNum
            ,isnull(c.SurplusClassNum,0) as SurplusClassNum
            ,isnull(c.SurplusMoney,0) as SurplusMoney,isnull(c.ClassAmount,0) as PayMoney
			from #student as t
            left join #classMoney as c on t.StudentID=c.StudentID 
            ) as k where 1=1  {5}

            select * from #temp where __rn>{3} and __rn<={4}
			select count(1) from #temp
			
            select SUM(InNum) as InNum,SUM(ContinueNum) as ContinueNum,SUM(UpNum) as UpNum,SUM(AddNum) as AddNum,SUM(NamingNum) as NamingNum
            ,SUM(SurplusClassNum) as SurplusClassNum ,SUM(PayMoney) as PayMoney
            ,SUM(AlreadyMoney) as AlreadyMoney
            ,SUM(SurplusMoney) as SurplusMoney
             from #temp
 
            drop table #classMoney 
            drop table #order
            drop table #student 
            drop table #temp
            drop table #naming 
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, EscapeSqlLiteral(BeginDate), EscapeSqlLiteral(EndDate), start, end, Condition, OrderBy);
            // The DataSet tables arrive in batch order: page rows, total count, then totals.
            return SQLHelper.ExecuteDataset(sqlText.ToString());
        }
        #endregion

        #region 开班统计表
        /// <summary>
        /// 开班 统计 学科园地
        /// </summary>
        /// <param name="BeginDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <returns>数据集</returns>
        public DataSet TableForCourseAchieve(string BeginDate, string EndDate)
        {
            // A class qualifies when it is not deleted, has a non-zero CourseID, and its dates
            // overlap the range: it ends on or after BeginDate and starts on or before the day
            // after EndDate.
            StringBuilder sqlText = new StringBuilder();
            // Produces three top-five lists per course, each ordered descending: number of
            // classes, number of enrolment rows, and enrolment revenue. Because students are left
            // joined, a class with nobody enrolled still adds 1 to the second count. Revenue per
            // student uses the class price when OriginalOrderID is null or 0, otherwise the
            // matching order detail amount, so a detail that cannot be found yields 0. Ties at
            // fifth place are cut in an unspecified order.
            sqlText.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 

                select top 5 CourseId,CourseName,COUNT(1) as Num
			    from (
				    select c.CourseId,c.CourseName,p.Class_ID as ClassID,p.Class_Name as ClassName
				    from School_Class_Profile as p
				    left join School_Course as c on c.CourseId=p.CourseID and p.School_ID=c.SchoolId
				    where p.School_ID=@SchoolID 
					     and p.EndDate>=@BeginDate and p.BeginDate<=@EndDate
					     and p.IsDelete=0 and p.CourseID<>0 
			    ) as t group by CourseId,CourseName
			    order by Num desc
			
			    select top 5 CourseId,CourseName,COUNT(1) as Num
			    from (
				    select c.CourseId,c.CourseName,p.Class_ID as ClassID,p.Class_Name as ClassName
					    ,s.StudentID
				    from School_Class_Profile as p
				    left join School_Course as c on c.CourseId=p.CourseID and p.School_ID=c.SchoolId
				    left join School_Class_Student as s on p.Class_ID=s.Class_ID and s.IsDelete=0
				    where p.School_ID=@SchoolID 
					     and p.EndDate>=@BeginDate and p.BeginDate<=@EndDate
					     and p.IsDelete=0 and p.CourseID<>0 
			    ) as t group by CourseId,CourseName
			    order by Num desc
			 
			    select top 5 CourseId,CourseName,sum(ClassAmount) as Num
			    from ( 
				    select c.CourseId,c.CourseName,p.Class_ID as ClassID,p.Class_Name as ClassName
					    ,s.StudentID
					    ,(case when s.OriginalOrderID is null OR s.OriginalOrderID=0 then isnull(p.Class_Price,0)
						    else isnull(d.ClassAmount,0) end) as ClassAmount
				    from School_Class_Profile as p
				    left join School_Course as c on c.CourseId=p.CourseID and p.School_ID=c.SchoolId
				    left join School_Class_Student as s on p.Class_ID=s.Class_ID and s.IsDelete=0
				    left join Student_Order_Dtl as d on s.OriginalOrderID=d.OrderID and s.Class_ID=d.ClassID
				    where p.School_ID=@SchoolID 
					     and p.EndDate>=@BeginDate and p.BeginDate<=@EndDate
					     and p.IsDelete=0 and p.CourseID<>0 
			    ) as t group by CourseId,CourseName
			    order by Num desc
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, EscapeSqlLiteral(BeginDate), EscapeSqlLiteral(EndDate));
            // Returns three tables, one per ranking, in the order the selects appear.
            return SQLHelper.ExecuteDataset(sqlText.ToString());
        }

        /// <summary>
        /// 扣费 统计 学科园地
        /// </summary>
        /// <param name="BeginDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <returns>数据集</returns>
        public DataSet TableForCourseList(string BeginDate, string EndDate, int start, int end, string Condition)
        {
            // Class rows cover every non-deleted class of the school, including classes with no
            // activity, so their money and counts default to 0. Sales money per class is
            // ClassAmount minus ClassDisCount of DtlType 0 lines on paid, non-refund orders in the
            // range. The student count is the number of distinct students whose original order is
            // one of those orders.
            StringBuilder sqlText = new StringBuilder();
            // Refund and course-change orders in the range are tied, through OriginalOrderID and
            // OriginalClassID, to the detail line they reference, and through that line to the
            // enrolment TID. Rollcalls whose ModuleID equals that TID count as lessons used, with
            // no date filter. The refunded value is the unused share of the line money: 2000 over
            // 20 lessons with 5 used gives 15/20 × 2000 = 1500. Rows are numbered by ClassMoney
            // descending after Condition is applied.
            sqlText.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}')  

                select s.Class_ID,s.Class_Number,s.Class_Price,s.Class_Name
	                ,t.TypeName as ClassTypeName
                 into #class
                 from School_Class_Profile as s
                 left join School_Class_Profile_Type as t on s.Class_Type=t.TypeID and s.School_ID=t.SchoolID
                 where s.School_ID=@SchoolID and s.IsDelete=0
 
                 select s.OrderID,s.OrderDate,t.ClassID,(t.ClassAmount-t.ClassDisCount) as ClassMoney
                 into #order
                 from Student_Order as s
                 left join Student_Order_Dtl as t on s.OrderID=t.OrderID
                 where t.DtlType=0 and t.ClassID in (select distinct Class_ID from #class)
	                and s.SchoolID=@SchoolID and s.OrderStatus=2
                    and s.OrderDate>=@beginDate and s.OrderDate<@endDate
                    and s.OrderType!='退费'
 
                 select ClassID,SUM(ClassMoney) as ClassMoney
                 into #ClassMoney
                 from #order
                 group by ClassID
 
                 select Class_ID,COUNT(1) as StudentNum
                 into #student
                 from (
                 select distinct Class_ID,StudentID 
                 from School_Class_Student as s
                 where s.OriginalOrderID in (select distinct OrderID from #order)
                  and s.IsDelete=0
                  ) as t group by Class_ID
  
                 select s.OriginalClassID,s.OriginalOrderID,s.StudentID
	                ,t.ClassID,(t.ClassAmount-t.ClassDisCount) as ClassMoney,t.DtlType
	                ,t.ClassNum
	                ,k.TID,k.StudyType
                 into #temp
                 from Student_Order as s
                 left join Student_Order_Dtl as t on s.OriginalOrderID=t.OrderID  and s.OriginalClassID=t.ClassID
                 left join School_Class_Student as k on k.OriginalOrderID=t.OrderID and k.Class_ID=t.ClassID and k.IsDelete=0
                 where t.DtlType!=0 and t.ClassID in (select distinct Class_ID from #class)
	                and s.SchoolID=@SchoolID and s.OrderStatus=2
                    and s.OrderDate>=@beginDate and s.OrderDate<@endDate
                    and s.OrderType in ('退费','换课')
 
                 select ModuleID,COUNT(1) as NamingNum
                 into #Naming
                 from School_Quick_Rollcall as t 
                 where t.ModuleID in (select TID from #temp) and t.IsDelete=0
                 group by ModuleID
 
                 select t.ClassID,SUM(t.SuplusMoney) as BackMoney 
                 into #back
                 from (
                 select t.*,isnull(n.NamingNum,0) as NamingNum,
                (case when CONVERT(decimal(18,2),ClassNum)*ClassMoney=0 then 0 else 
                 Convert(decimal(18,2),Convert(decimal(18,2),t.ClassNum-isnull(n.NamingNum,0))/CONVERT(decimal(18,2),ClassNum)*ClassMoney)
                 end) as SuplusMoney 
                 from #temp as t
                 left join #Naming as n on t.TID=n.ModuleID
                 ) as t group by ClassID
 
                 select t.*,ROW_NUMBER() over (order by t.ClassMoney desc) as __rn
                 into #All
                 from (
                 select c.*,isnull(s.StudentNum,0) as StudentNum
	                ,isnull(o.ClassMoney,0) as ClassMoney,isnull(b.BackMoney ,0) as BackMoney
	                ,Convert(decimal(18,2),(case when isnull(s.StudentNum,0)=0 then 0
	                 else CONVERT(decimal(18,2),isnull(o.ClassMoney,0))/CONVERT(decimal(18,2),isnull(s.StudentNum,0))
	                 end)) as AvgMoney 
                 from #class as c
                 left join #student as s on c.Class_ID=s.Class_ID
                 left join #ClassMoney as o on c.Class_ID=o.ClassID
                 left join #back as b on c.Class_ID=b.ClassID
                 ) as t where 1=1  {5}
 
                 select * from #All where __rn>{3} and __rn<={4}
                 select COUNT(1) from #All
                 select *
	                ,Convert(decimal(18,2),(case when isnull(t.StudentNum,0)=0 then 0
	                 else CONVERT(decimal(18,2),isnull(t.ClassMoney,0))/CONVERT(decimal(18,2),isnull(t.StudentNum,0))
	                 end)) as AvgMoney  
                 from (
				     select SUM(StudentNum) as StudentNum,SUM(ClassMoney) as ClassMoney,SUM(BackMoney) as BackMoney
				     from #All 
                 ) as t
  
                 drop table #class
                 drop table #ClassMoney
                 drop table #Naming
                 drop table #back
                 drop table #All
                 drop table #order
                 drop table #student
                 drop table #temp  
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, EscapeSqlLiteral(BeginDate), EscapeSqlLiteral(EndDate),start,end,Condition);
            // The tables are the page, the filtered count, and a totals row. Its AvgMoney divides
            // total money by total students rather than averaging per-class averages, and is 0
            // when there are no students.
            return SQLHelper.ExecuteDataset(sqlText.ToString());
        }
        #endregion

        /// <summary>
        /// 学生按月统计表
        /// </summary>
        /// <param name="BeginDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <param name="start">开始条数</param>
        /// <param name="end">结束条数</param>
        /// <param name="head">表头</param>
        /// <param name="showhead">需要显示的表头</param>
        /// <param name="OrderBy">排序条件</param>
        public DataSet TableForStudentInMonthList(string BeginDate, string EndDate, int start, int end,string head,string showhead, string OrderBy)
        {
            // Months come from master.dbo.spt_values numbers 0 to @months added to BeginDate and
            // formatted as yyyy-MM. With the end moved one day on, a range from the 10th of one
            // month to the 5th two months later has a month difference of 2 and lists three
            // months. Months without orders still get a row.
            StringBuilder sqlText = new StringBuilder();
            // Sale orders created in the range are grouped by the month of their order date and by
            // class type. An order whose class has no type row gets TypeID 0, which matches the
            // fallback row added to #ClassType. Each line's money is receipts minus the part of
            // the receivable that is not on that line: receivable 1000, line amount 800 and 600
            // received give 600 - 200 = 400. head must be the parenthesised list of type-name
            // columns for the PIVOT IN clause, and showhead the matching select list for those
            // columns.
            sqlText.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 

                declare @months int
                set @months=DATEDIFF(month,@BeginDate,@EndDate)
                select convert(varchar(7),DATEADD(month,number,@BeginDate) ,120) AS StatisticsMonth
                into #month
                from master.dbo.spt_values 
                where type='p' AND number<=@months

                select * 
                into #ClassType
                from (
				    select TypeID,TypeName  
		            from School_Class_Profile_Type where SchoolID=@SchoolID
                    union all
                    select 0 as TypeID,'其他' as TypeName  
                ) as t
 
                 select  convert(varchar(7),s.orderDate ,120) as thisDate, s.OrderID,s.OrderNO
                ,isnull(t.TypeID,0) as TypeID,isnull(t.TypeName,'其他') as TypeName
                ,s.ReceivableAmount
		        ,(d.ClassAmount) as ClassMoney  
		        ,d.ClassID 
		        into #order
		        from Student_Order as s
		        left join Student_Order_Dtl as d on s.OrderID=d.OrderID
		        left join School_Class_Profile as p on d.ClassID=p.Class_ID
		        left join School_Class_Profile_Type as t on p.Class_Type=t.TypeID and t.SchoolID=s.SchoolID
		        where  s.SchoolID=@SchoolID and d.ClassID<>0 and d.ClassID is not null
                 and p.Class_ID is not null and s.OrderStatus=2
                 and s.CreateDate>=@BeginDate and s.CreateDate<@EndDate
                 and s.OrderType in ('报名','拓课','升班','续班') 

		        select OrderID,isnull(SUM(TureMoney),0) as TureMoney 
                 into #receipts
				 from (
					 select sr.OrderID,sr.ReceiveMoney,r.TureMoney
					 from School_Receivable as sr 
					 left join School_Receipts as r on sr.TID=r.ReceiveID
					 where sr.IsDelete=0 and sr.OrderID in (select OrderID from #order)
				 ) as t group by OrderID
 
		       select t.thisDate, t.OrderID,t.OrderNO
					,t.TypeID,t.TypeName,t.ClassID  
					,isnull(r.TureMoney,0)-(isnull(t.ReceivableAmount,0)-isnull(t.ClassMoney,0)) as ClassMoney
		        into #orderAll
		        from #order as t 
		        left join #receipts as r on t.OrderID=r.OrderID
 
				select t.TypeName,thisDate,SUM(ClassMoney) as ClassMoney--,COUNT(OrderID) as StudentNum
				into #ready
				from #ClassType as t
				left join #orderAll as o on t.TypeID=o.TypeID  
				group by t.TypeID,t.TypeName,thisDate
				order by t.TypeID,thisDate
					
				select thisDate,SUM(ClassMoney) as ClassMoney,COUNT(OrderID) as StudentNum 
				into #classdate
				from #ClassType as t
				left join #orderAll as o on t.TypeID=o.TypeID  
				group by thisDate
				order by  thisDate
					
				select * into #typedate from #ready as r
				pivot
				(  
					sum(ClassMoney) for
					r.TypeName in  {6}
				) as t 
				order by thisDate
				 
                select *  
                     ,ROW_NUMBER() over (order by {5}) as __rn
                into #all 
                from (
				    select m.StatisticsMonth,isnull(c.StudentNum,0) as StudentNum,isnull(c.ClassMoney,0) as ClassMoney
					    ,{7}
				    from #month as m
				    left join #classdate as c on m.StatisticsMonth=c.thisDate
				    left join #typedate as t on m.StatisticsMonth=t.thisDate
		         ) as t

		         select * from #all where __rn>{3} and __rn<={4}
		         select COUNT(1) from #all
		         
		         drop table #ClassType  
		         drop table #order
		         drop table #orderAll 
				 drop table #ready
				 drop table #classdate
				 drop table #month
				 drop table #typedate
				 drop table #all 
                 drop table #receipts
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, EscapeSqlLiteral(BeginDate), EscapeSqlLiteral(EndDate), start, end,OrderBy, head, showhead);
            // Returns two tables: the page of month rows numbered __rn, and the count of all
            // months. StudentNum counts order detail rows per month.
            return SQLHelper.ExecuteDataset(sqlText.ToString());
        }

        /// <summary>
        /// Returns one table with a row per month in the range, in ascending order. Each row gives
        /// the sum of order-line ClassAmount and the count of order lines for paid, non-refund
        /// orders dated in the range whose class has a type of this school. Months without such
        /// orders show 0 for both values.
        /// </summary>
        public DataSet TableForStudentInMonthLine(string BeginDate, string EndDate)
        {
            // Month rows are built the same way as in TableForStudentInMonthList, from spt_values
            // numbers 0 to the month difference.
            StringBuilder sqlText = new StringBuilder();
            // Statements using select into return no rows to the caller, so the final unassigned
            // select is the only result table. Lines whose class has no matching type are excluded
            // by the TypeName not null test.
            sqlText.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 

                declare @months int
                set @months=DATEDIFF(month,@BeginDate,@EndDate)
                select convert(varchar(7),DATEADD(month,number,@BeginDate) ,120) AS StatisticsMonth
                into #month
                from master.dbo.spt_values 
                where type='p' AND number<=@months
  
				select TypeID,TypeName into #ClassType 
		        from School_Class_Profile_Type where SchoolID=@SchoolID

		        select  convert(varchar(7),s.orderDate ,120) as thisDate, s.OrderID,s.OrderNO
		        ,(d.ClassAmount) as ClassMoney,d.ClassNum
		        ,(case when d.ClassNum=0 then 0 else Convert(decimal(18,2),(d.ClassAmount-d.ClassDisCount)/d.ClassNum) end) as ClassPrice
		        ,d.ClassID
		        ,t.TypeName,t.TypeID
		        into #order
		        from Student_Order as s
		        left join Student_Order_Dtl as d on s.OrderID=d.OrderID
		        left join School_Class_Profile as p on d.ClassID=p.Class_ID
		        left join School_Class_Profile_Type as t on p.Class_Type=t.TypeID and t.SchoolID=s.SchoolID
		        where s.SchoolID=@SchoolID and s.OrderStatus=2
		        and s.OrderType<>'退费'  and s.OrderDate>=@BeginDate and s.OrderDate<@EndDate
		        and d.DtlID is not null
		        and t.TypeName is not null
  
		        select t.*,sum(isnull(o.ClassMoney,0)) as ClassMoney
		        into #orderAll
		        from #ClassType as t
		        left join #order as o on t.TypeID=o.TypeID
		        group by t.TypeID,t.TypeName
		        order by t.TypeID
	
				select m.StatisticsMonth,isnull(t.ClassMoney,0) as ClassMoney,isnull(t.StudentNum,0) as StudentNum 
				from #month as m
				left join (
					select thisDate,SUM(ClassMoney) as ClassMoney,COUNT(OrderID) as StudentNum  
					from #ClassType as t
					left join #order as o on t.TypeID=o.TypeID  
					group by thisDate
				) as t on m.StatisticsMonth=t.thisDate
				order by StatisticsMonth
				  
		         drop table #ClassType  
		         drop table #order
		         drop table #orderAll  
				 drop table #month
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, EscapeSqlLiteral(BeginDate), EscapeSqlLiteral(EndDate));
            return SQLHelper.ExecuteDataset(sqlText.ToString());
        }

        /// <summary>
        /// Returns one table with one row, SumClassMoney: money received for lines of paid sale
        /// orders created after BeginDate and before the day after EndDate, less refunds, or 0 when
        /// nothing matches.
        /// </summary>
        public DataSet MonthFinancialAmount(string BeginDate, string EndDate)
        {
            // Per order, the money is the receipts whose LastUpdateDateTime falls in the range,
            // minus the NetReceiptsAmount of a paid refund order created in the range that names
            // this order as OriginalOrderID. This order-level figure is repeated on each of the
            // order's lines.
            StringBuilder sqlText = new StringBuilder();
            // The order money is then split across the order's lines by each line's share of the
            // order's ClassAmount, with the ratio rounded to two decimals. Lines of 600 and 400
            // with 500 received get 0.60 × 500 = 300 and 0.40 × 500 = 200. A ratio such as 1/3
            // becomes 0.33, so shares need not add up exactly, and an order total of 0 gives 0.
            sqlText.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 
 
                select  convert(varchar(7),s.orderDate ,120) as thisDate, s.OrderID,s.OrderNO
						 ,isnull(m.ClassMoney,0)-isnull(r.ReturnMoney,0) as ClassMoney,d.ClassNum
						,(case when d.ClassNum=0 then 0 else Convert(decimal(18,2),(d.ClassAmount-d.ClassDisCount)/d.ClassNum) end) as ClassPrice
						,d.ClassAmount 
						,d.ClassID
						,isnull(t.TypeID,0) as TypeID,isnull(t.TypeName,'其他') as TypeName 
					into #order1
					from Student_Order as s
					left join Student_Order_Dtl as d on s.OrderID=d.OrderID
					left join School_Class_Profile as p on d.ClassID=p.Class_ID
					left join School_Class_Profile_Type as t on p.Class_Type=t.TypeID and t.SchoolID=s.SchoolID
					left join (
						select r.OrderID,sum(t.TureMoney) as ClassMoney from School_Receivable as r
						left join School_Receipts as t on r.TID=t.ReceiveID 
						where r.IsDelete=0 and t.IsDelete=0 and r.SchoolID=@SchoolID 
							and t.LastUpdateDateTime>=@BeginDate and t.LastUpdateDateTime<@EndDate
						group by r.OrderID
					) as m on s.OrderID=m.OrderID 
					left join (
						select s.OriginalOrderID,s.NetReceiptsAmount as ReturnMoney
						from Student_Order as s  
						where  s.SchoolID=@SchoolID and s.OrderStatus=2
						 and s.CreateDate>=@BeginDate and s.CreateDate<@EndDate
						 and s.OrderType in ('退费') 
					) as r on s.OrderID=r.OriginalOrderID 
					where  s.SchoolID=@SchoolID and d.ClassID<>0 and d.ClassID is not null
					 and p.Class_ID is not null and s.OrderStatus=2
					 and s.CreateDate>@BeginDate and s.CreateDate<@EndDate
					 and s.OrderType in ('报名','拓课','升班','续班') 
				 
				 select isnull(SUM(ClassMoney),0) SumClassMoney
				 from (
					 select a.thisDate,a.OrderID,OrderNO
						,Convert(decimal(18,2),(case when t.ClassAmount=0 then 0
							else Convert(decimal(18,2),a.ClassAmount/t.ClassAmount)*ClassMoney end)) as ClassMoney
						,ClassNum,ClassPrice,ClassID,TypeID,TypeName 
					 from #order1 as a
					 left join (select OrderID,SUM(ClassAmount) as ClassAmount from #order1 group by OrderID) as t
						on a.OrderID=t.OrderID
				 ) as t
   
		         drop table #order1
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, EscapeSqlLiteral(BeginDate), EscapeSqlLiteral(EndDate));
            // The temp table is dropped inside the batch, so the DataSet holds only the sum.
            return SQLHelper.ExecuteDataset(sqlText.ToString());
        }
    }
}
