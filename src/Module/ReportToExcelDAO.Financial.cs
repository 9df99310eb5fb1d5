/*
 * Builds three report DataSets for the Excel export. Each method fills one T-SQL batch with the
 * current user's school ID and the quote-escaped begin and end dates, runs it through
 * SQLHelper.ExecuteDataset, and gets back one DataTable per SELECT the batch returns, in the order
 * the batch runs them. Every batch sets its end bound to the day after EndDate, so filters written
 * as < @EndDate include the whole last day. The batches build temp tables, aggregate from them and
 * drop them at the end. SqlText is the helper used to double quotes in the date strings.
 */
using MELNOTIX.ZENVARIX.DAL.Base;
using System;

using System.Data;
using System.Text;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL.Module
{
    //导出报表
    public partial class ReportToExcelDAO : BaseReportDAO
    {
        /// <summary>
        /// 财务详情
        /// </summary>
        public DataSet TableForFinancialDetails(string BeginDate,string EndDate)
        {
            // Sums order revenue and roll-call (lesson consumption) revenue per class type, lists
            // the month's costs, and counts classes per order type. The cast of CurrentUserInfo to
            // BasicUserInfo throws InvalidCastException if the current user object is a different
            // type.
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 
 
                select * 
			    into #ClassType 
			    from (
				    select TypeID,TypeName 
				    from School_Class_Profile_Type where SchoolID=@SchoolID
				    union all 
				    select 0 as TypeID,'其他' as TypeName
			    ) as t

             select  convert(varchar(7),s.orderDate ,120) as thisDate, s.OrderID,s.OrderNO
                ,(d.ClassAmount) as ClassMoney,d.ClassNum
                ,(case when d.ClassNum=0 then 0 else Convert(decimal(18,2),(d.ClassAmount)/d.ClassNum) end) as ClassPrice
                ,d.ClassID
               ,isnull(t.TypeName,'其他') as TypeName,isnull(t.TypeID,0) as TypeID
                into #order
                from Student_Order as s
                left join Student_Order_Dtl as d on s.OrderID=d.OrderID
                left join School_Class_Profile as p on d.ClassID=p.Class_ID
                left join School_Class_Profile_Type as t on p.Class_Type=t.TypeID and t.SchoolID=s.SchoolID
                where s.SchoolID=@SchoolID and d.ClassID<>0 and d.ClassID is not null
                 and p.Class_ID is not null and s.OrderStatus=2
                 and s.CreateDate>=@BeginDate and s.CreateDate<@EndDate
                 and s.OrderType in ('报名','拓课','升班','续班') 
	
               select t.TypeID,t.TypeName
					,Convert(decimal(18,2),case when  ClassNum=0 then 0 else ClassAmount/ClassNum end)*t.NamingNum as NamingMoney
				into #naming
				from (
					select t.ClassId, isnull(tt.TypeID,0) as TypeID,isnull(tt.TypeName,'其他') as TypeName
						,NamingNum
						,(case when s.OriginalOrderID=0 OR s.OriginalOrderID is null then isnull(p.Class_Price,0)
							else isnull(d.ClassAmount,0) end ) as ClassAmount
						,(case when s.OriginalOrderID=0 OR s.OriginalOrderID is null then isnull(p.Class_Number,0)
							else isnull(d.ClassNum,0) end ) as ClassNum
					from (
						select ClassId,StudentId,COUNT(1) as NamingNum
						from School_Quick_Rollcall as a 
						where a.SchoolID=@SchoolID 
						and  a.OperationType=1 and a.IsDelete=0 and a.TeacherID<>'' 
						and a.CreateDate>=@BeginDate and a.CreateDate<@EndDate
						group by ClassId,StudentId
					) as t 
					left join School_Class_Student as s on t.StudentId=s.StudentID and t.ClassId=s.Class_ID
					left join School_Class_Profile as p on t.ClassID=p.Class_ID
					left join School_Class_Profile_Type as tt on p.Class_Type=tt.TypeID and tt.SchoolID=s.SchoolID
					left join Student_Order_Dtl as d on s.OriginalOrderID=d.OrderID and s.Class_ID=d.ClassID
                ) as t
 
		       select t.*,sum(isnull(o.ClassMoney,0)) as ClassMoney
               into #orderAll
               from #ClassType as t
               left join #order as o on t.TypeID=o.TypeID
               group by t.TypeID,t.TypeName
               order by t.TypeID
   
               select t.*,sum(isnull(o.NamingMoney,0)) as ClassMoney
               into #nameAll
               from #ClassType as t
               left join #naming as o on t.TypeID=o.TypeID
               group by t.TypeID,t.TypeName
               order by t.TypeID
   
               declare @orderShowMoney decimal(18,2)=0
               declare @namingShowMoney decimal(18,2)=0
   
               select @orderShowMoney=SUM(ClassMoney) from #orderAll
               select @namingShowMoney=SUM(ClassMoney) from #nameAll
   
               select t.TypeName,t.ShowMoney,CONVERT(decimal(18,2),t.Rate) as Rate from (
	               select TypeName,ClassMoney as ShowMoney
			            ,(case when @orderShowMoney=0 then 0 
				            else Convert(decimal(18,4),(Convert(decimal(18,2),ClassMoney)/@orderShowMoney)) 
			              end )*100 as Rate 
	               from #orderAll
	               union all
	               select '课程收入总计' as  TypeName,@orderShowMoney as ShowMoney,100 as Rate 
	               union all
	               select TypeName,ClassMoney as ShowMoney 
			            ,(case when @namingShowMoney=0 then 0 
				            else Convert(decimal(18,4),(Convert(decimal(18,2),ClassMoney)/@namingShowMoney)) 
			              end )*100 as Rate 
	               from #nameAll
	               union all
	               select '课耗收入总计' as  TypeName,@namingShowMoney as ShowMoney ,100 as Rate
               ) as t
      
	             select * 
	             into #cost
	             from (
		            select '底薪' as tName,  isnull(sum(isnull(s.Salary,0)),0) as tMoney
		            from WSchool.dbo.MS41_EmployeeSalary as s
		            where s.IsDelete=0 and s.LabelDate=CONVERT(varchar(7),@BeginDate)
		            and s.SchoolID=@SchoolID and s.IsPay=1
		             union all
		            select '课耗提成' as tName, isnull(sum(t.NamingCommission),0) as tMoney
		            from WSchool.dbo.MS41_EmployeeSalary as t
		            where t.IsDelete=0 and t.IsPay=1  
			            and t.LabelDate=CONVERT(varchar(7),@BeginDate)
			            and t.SchoolID=@SchoolID
		            union all
		            select '招生提成' as tName, isnull(sum(t.SaleCommission),0) as tMoney
		            from WSchool.dbo.MS41_EmployeeSalary as t
		            where t.IsDelete=0 and t.IsPay=1  
			            and t.LabelDate=CONVERT(varchar(7),@BeginDate)
			            and t.SchoolID=@SchoolID
		              union all
		            select CostName as tName, isnull(CostMoney,0) as tMoney  
		            from WSchool.dbo.MS44_SchoolCostDetail as s
		            where SchoolID=@SchoolID  and IsDelete=0
			          and Convert(date,s.LabelDate+'-01')>=@BeginDate and Convert(date,s.LabelDate+'-01')<@EndDate
			            and s.CostName is not null
		            union all
		            select '奖金' as tName, isnull(sum(BonusMoney),0) as tMoney  
		            from WSchool.dbo.MS41_EmployeeSalary as t
		            where t.IsDelete=0 and t.IsPay=1  
			            and t.LabelDate=CONVERT(varchar(7),@BeginDate)
			            and t.SchoolID=@SchoolID
	            ) as t
	
                declare @AllCost decimal(18,2)=0
                select @AllCost=SUM(tMoney) from #cost
    
                select * 
		            ,(case when @AllCost=0 then 0 
			            else Convert(decimal(18,4),(Convert(decimal(18,2),tMoney)/@AllCost)) 
		              end )*100 as Rate 
                from #cost
                union all
                select '当月现金结余' as tName,@orderShowMoney-@AllCost,0
                union all
                select '当月课耗结余' as tName,@namingShowMoney-@AllCost,0
     
			    select Value into #tm from School_SystemKeyInfo 
			    where CodeCategory='C002' and IsEnabled=1 and IsDelete=0 and [Language]='CN' order by sort
     
                 select OrderType,COUNT(ClassID) as ClassCount  
                 into #type
                 from ( 
		             select o.OrderID,o.OrderNO,d.ClassID,d.DtlType,o.OrderType 
		             from Student_Order as o
		             left join Student_Order_Dtl as d on o.OrderID=d.OrderID
		             where o.SchoolID=@SchoolID and o.OrderStatus=2
			            and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
			            and o.OrderType<>'退费' and d.ClassID<>0
			            and d.DtlType=0
                 ) as t
                 group by t.OrderType
     
                 declare @SumClass int=0 
     
                 select @SumClass=SUM(ClassCount) 
                 from #type as t
     
			    select * from (
				    select m.Value as OrderType,isnull(t.ClassCount,0) as ClassCount
					     ,Convert(decimal(18,2),(case when @SumClass=0 then 0 
						    else Convert(decimal(18,4),(Convert(decimal(18,2),isnull(t.ClassCount,0))/@SumClass)) 
					      end )*100) as Rate 
				    from #tm as m 
				    left join #type as t on m.Value=t.OrderType
			    ) as k where 1=1 
                    --and k.OrderType <>'退费' and k.OrderType <>'杂费' and k.OrderType <>'报名' and k.OrderType <>'换课'
                    and k.OrderType not in ('退费','杂费','报名','换课')
                 drop table #ClassType
                 drop table #cost
                 drop table #nameAll
                 drop table #naming
                 drop table #order
                 drop table #orderAll
                 drop table #type 
                 drop table #tm
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, SqlText(BeginDate), SqlText(EndDate));
            // The whole batch runs as one command, so the temp tables it creates are visible to
            // every later statement in it. The returned DataSet holds the three tables described
            // above, in that order.
            return SQLHelper.ExecuteDataset(sbSQL.ToString());
        }

        /// <summary>
        /// 日常运营收支详情表
        /// </summary>
        public DataSet LabelForFinancialDetails(string BeginDate, string EndDate)
        {
            // Produces one summary row of operating figures for the period: class count, enrolment
            // figures, rates, and average consumption per student.
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 
 
              -------有效班级数
		    select Class_ID as ClassID
		    into #class
		    from School_Class_Profile as p
			where p.School_ID=@SchoolID and p.IsDelete=0 
				and p.EndDate>=@BeginDate and p.BeginDate<@EndDate
				  
			declare @NamingMoney decimal(18,2)=0
            select @NamingMoney=sum(CONVERT(decimal(18,2),case when ClassNum=0 then 0 else
					CONVERT(decimal(18,2),ClassAmount)/ClassNum end))
            from (
				select q.id,q.StudentId,q.OperationType,q.ClassId,s.TID
					,(case when s.OriginalOrderID is null OR s.OriginalOrderID=0 then ISNULL(p.Class_Price,0)
						else isnull(d.ClassAmount,0) end) as ClassAmount
					,(case when s.OriginalOrderID is null OR s.OriginalOrderID=0 then ISNULL(p.Class_Number,0)
						else isnull(d.ClassNum,0) end) as ClassNum
				from School_Quick_Rollcall as q
				left join School_Class_Student as s on q.ClassId=s.Class_ID and q.StudentId=s.StudentID and s.IsDelete=0
				left join Student_Order_Dtl as d on s.OriginalOrderID=d.OrderID and s.Class_ID=d.ClassID
				left join School_Class_Profile as p on q.ClassId=p.Class_ID
				where q.IsDelete=0 and q.SchoolID=@SchoolID
				and q.CreateDate>=@BeginDate and q.CreateDate<@EndDate 
				and q.OperationType=1 and q.TeacherID<>''
				and q.ClassId in (Select distinct ClassId from #class)
				and s.TID is not null
			) as t
				 
			-------在读人数  在读人次
			select s.Class_ID as ClassID,s.StudentID 
			into #ship
			from School_Class_Student as s
			where s.IsDelete=0 and s.Class_ID in  (select ClassID from #class)
			and s.SchoolID=@SchoolID
			 
			------拓课率、续班率 
		     
			select a.OrderID,OrderType,a.ReceivableAmount,a.OriginalClassID into #order from Student_Order as a 
			where a.SchoolID=@SchoolID and a.StudentID in (select distinct StudentID from #ship)
			and a.OrderDate>@BeginDate and a.OrderDate<@EndDate and a.OrderStatus=2
			and a.OrderType in ('报名','拓课','升班','续班')
 
			declare @OrderNum decimal(18,2)=0
		    
			select @OrderNum=COUNT(1) from #order
			 
			declare @Return decimal(18,2)=0
            declare @ReturnCount decimal(18,2)=0
			select @Return=isnull(sum(NetReceiptsAmount),0) 
                ,@ReturnCount=COUNT(OrderID)
            from Student_Order as o 
			where  o.OrderType='退费' and o.OrderStatus=2
			and o.OriginalOrderID in (select OrderID from #order)
			  
			  
			  declare @ClassNum int=0
			  declare @StudentNum int=0
			  declare @StudentCount int=0
			  declare @AddRate decimal(18,2)=0
			  declare @ContinueRate decimal(18,2)=0
			  declare @AvgNamingMoney decimal(18,2)=0
			  declare @ReturnRate decimal(18,2)=0
			  
			  	select @ClassNum=COUNT(ClassID) from #class
			select @StudentNum=COUNT(distinct StudentID) from #ship
			select @StudentCount=COUNT(1) from #ship
			
			select @AvgNamingMoney=Convert(decimal(18,2),case when @StudentNum=0 then 0 else @NamingMoney/@StudentNum end)
 
			select @AddRate=Convert(decimal(18,2),case when ISNULL(StudentNum,0)=0 then 0 else
				 Convert(Decimal(18,2),ISNULL(StudyNum,0))/ISNULL(StudentNum,0) end)  
			from (
				select COUNT(1) as StudyNum,COUNT(distinct StudentID) as StudentNum from #ship  
			) as t
			
			select @ContinueRate= Convert(decimal(18,2),(
				case when  ISNULL(StudentNum,0)=0 then 0 else 
				(select COUNT(1) from #order as o where OrderType='续班')/Convert(decimal(18,2),ISNULL(StudentNum,0))*100 end))
			from (
				select COUNT(distinct StudentID) as StudentNum from #ship as s
				where ClassID in (select o.OriginalClassID from #order as o where OrderType='续班')
			) as t 
   
			 select @ReturnRate=Convert(decimal(18,2),case when sumMoney=0 then 0 else @Return/sumMoney end) 
			 from (
				 select sum(isnull(r.TureMoney,0)) as sumMoney
				 from School_Receivable as s 
				 left join School_Receipts as r on s.TID=r.ReceiveID and r.IsDelete=0
				 where s.IsDelete=0 and s.OrderID in (select OrderID from #order)
			 ) as t
  
			 select @ClassNum as ClassNum,@StudentNum as StudentNum,@StudentCount as StudentCount
				,@AddRate as AddRate,@ContinueRate as ContinueRate,@AvgNamingMoney as AvgOrderMoney
				,@ReturnRate as ReturnRate
                ,Convert(decimal(18,2),(case when @ClassNum=0 then 0 else (Convert(decimal(18,2),@StudentNum)/@ClassNum) end)) as AvgSNumInClass
                ,Convert(decimal(18,2),(case when @OrderNum=0 then 0 else (Convert(decimal(18,2),@ReturnCount)/@OrderNum)*100 end)) as ReturnFeeRate
			     
			drop table #class
			drop table #order
			drop table #ship
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, SqlText(BeginDate), SqlText(EndDate));
            // The DataSet holds a single table with one row, whose columns carry the names set in
            // the final SELECT.
            return SQLHelper.ExecuteDataset(sbSQL.ToString());
        }

        /// <summary>
        /// 课收明细报表
        /// </summary>
        public DataSet TableForLineInDetails(string BeginDate, string EndDate)
        {
            // Gives one row per day of BeginDate's month, with that day's order revenue, that
            // day's consumption revenue, and an even daily share of the month's total cost.
            StringBuilder sbSQL = new StringBuilder();
            // #days uses the type 'P' rows of master..spt_values as a number series. It adds each
            // number to the first of the month, taken from the first eight characters of
            // @BeginDate plus '01', and keeps the dates up to the month's last day. A 30-day month
            // therefore yields days 1 to 30, and @countDay is 30, whatever EndDate is. Order
            // revenue per detail line is ClassAmount minus ClassDisCount, grouped by the day of
            // OrderDate. #naming links each roll-call through its enrolment's OriginalOrderID to
            // the per-lesson price in #order. It gets 0 when that order is not in #order, such as
            // an order placed outside the period. #cost adds every cost row into a single value.
            // Here the free-form costs come from School_Cost by CostDate rather than from the
            // cost-detail table. AvgCost spreads that total evenly over the days, so 9000 over 30
            // days gives 300.00 on every row. The left joins from #days keep days with no
            // activity, and those days show 0.
            sbSQL.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 
 
               select  day(dateadd(dd,number,convert(varchar(8),@BeginDate,120)+'01'))  as tDay 
            into #days
            from master..spt_values
            where type='P' and
            dateadd(dd,number,convert(varchar(8),@BeginDate,120)+'01')<=dateadd(dd,-1,convert(varchar(8),dateadd(mm,1,@BeginDate),120)+'01')
 
            declare @countDay int=0
            select @countDay=COUNT(1) from #days
 
            select  day(s.orderDate) as tDay, s.OrderID,s.OrderNO
                ,(d.ClassAmount-d.ClassDisCount) as ClassMoney,d.ClassNum
                ,(case when d.ClassNum=0 then 0 else Convert(decimal(18,2),(d.ClassAmount-d.ClassDisCount)/d.ClassNum) end) as ClassPrice
                ,d.ClassID
                into #order
                from Student_Order as s
                left join Student_Order_Dtl as d on s.OrderID=d.OrderID
                where s.SchoolID=@SchoolID and s.OrderStatus=2
                and s.OrderType<>'退费'  and s.OrderDate>=@BeginDate and s.OrderDate<=@EndDate
                and d.DtlID is not null and d.ClassID<>0
  
	            select day(q.CreateDate) as tDay,q.DoType,isnull(o.ClassPrice,0) as NamingMoney
	            into #naming
	            from School_Quick_Rollcall as q
	            left join School_Class_Student as s on q.ModuleID=s.TID  
	            left join #order as o on s.OriginalOrderID=o.OrderID
	            where q.SchoolID=@SchoolID and
		            q.CreateDate>=@BeginDate and q.CreateDate<@EndDate
   
	            select SUM(tMoney) as tMoney
	            into #cost
	            from ( 
		              select '底薪' as tName,  isnull(sum(isnull(s.Salary,0)),0) as tMoney
		            from WSchool.dbo.MS41_EmployeeSalary as s
		            where s.IsDelete=0 and s.LabelDate=CONVERT(varchar(7),@BeginDate)
		            and s.SchoolID=@SchoolID and s.IsPay=1
		             union all
		            select '课耗提成' as tName, isnull(sum(t.NamingCommission),0) as tMoney
		            from WSchool.dbo.MS41_EmployeeSalary as t
		            where t.IsDelete=0 and t.IsPay=1  
			            and t.LabelDate=CONVERT(varchar(7),@BeginDate)
			            and t.SchoolID=@SchoolID
		            union all
		            select '招生提成' as tName, isnull(sum(t.SaleCommission),0) as tMoney
		            from WSchool.dbo.MS41_EmployeeSalary as t
		            where t.IsDelete=0 and t.IsPay=1  
			            and t.LabelDate=CONVERT(varchar(7),@BeginDate)
			            and t.SchoolID=@SchoolID
		              union all
		            select CostName as tName, isnull(CostMoney,0) as tMoney  
		            from School_Cost as s
		            where SchoolID=@SchoolID  and IsDelete=0
			            and s.CostDate>=@BeginDate and s.CostDate<@EndDate
		            union all
		            select '奖金' as tName, isnull(sum(BonusMoney),0) as tMoney  
		            from WSchool.dbo.MS41_EmployeeSalary as t
		            where t.IsDelete=0 and t.IsPay=1  
			            and t.LabelDate=CONVERT(varchar(7),@BeginDate)
			            and t.SchoolID=@SchoolID
	            ) as t
 
	            select t.tDay,t.ClassMoney,t.NamingMoney
		            ,Convert(decimal(18,2),Convert(decimal(18,2),CostMoney)/Convert(decimal(18,2),countDay)) as AvgCost
	            from (	
	            select s.tDay,isnull(o.ClassMoney,0) as ClassMoney,isnull(n.NamingMoney,0) as NamingMoney
		            ,(select tMoney from #cost) as CostMoney,@countDay as countDay 
	            from #days as s
	            left join 
		            (select tDay,sum(ClassMoney) as ClassMoney from #order group by tDay)
		            as o on s.tDay=o.tDay
	            left join 
		            (select tDay,sum(NamingMoney) as NamingMoney from #naming group by tDay)
		            as n on s.tDay=n.tDay
	            ) as t
   
	            drop table #days
	            drop table #order
	            drop table #cost
	            drop table #naming
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, SqlText(BeginDate), SqlText(EndDate));
            // The single table has one row per day, with tDay, ClassMoney, NamingMoney and AvgCost
            // columns.
            return SQLHelper.ExecuteDataset(sbSQL.ToString());
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubles each single quote so that the value stays inside the quoted literal it is
            // placed in within the batch: O'Neil becomes O''Neil. A null value is returned as
            // null, unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
