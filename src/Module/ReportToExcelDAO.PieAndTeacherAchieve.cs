/*
 * Builds and runs two multi-statement T-SQL batches for report export, each scoped to the current
 * user's school and a begin/end date range. In each batch the end date is moved forward one day,
 * so the end day counts in full. TableForPieInDetails yields three share-of-total breakdowns:
 * money collected by class type, lesson-consumed money by class type, and the school's fee items.
 * TableForTeacherAchieve yields seven top-five teacher rankings. Both methods splice the dates
 * into the SQL text after EscapeSqlText doubles their single quotes, stage intermediate data in
 * temp tables that the batch drops at its end, and return whatever DataSet
 * SQLHelper.ExecuteDataset produces.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.App;
using MELNOTIX.ZENVARIX.DAL.Base;

namespace DALMERO.DAL.Module
{
   public partial class ReportToExcelDAO:BaseReportDAO
    {
        #region 报表导出
        /// <summary>
        /// 	1.2.4校长报表的导出
        /// </summary>
        /// <returns></returns>
        public DataSet TableForPieInDetails(string BeginDate, string EndDate)
        {
            // The whole batch is one format string, so any literal brace added to the SQL would
            // have to be doubled for AppendFormat.
            StringBuilder strSql = new StringBuilder();
            // Pipeline: #ClassType holds the school's class types plus a catch-all row with TypeID
            // 0. #order1 holds one row per order-detail line. Its ClassMoney is the order's
            // receipts in range minus any refund order pointing back to it. #order prorates that
            // order-level money over the order's lines by each line's share of ClassAmount. For
            // example, lines of 600 and 400 with 800 received give ratios 0.60 and 0.40, so 480
            // and 320. The ratio is rounded to two decimals before multiplying, so a share of one
            // third becomes 0.33.
            strSql.AppendFormat(@"   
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
					 and s.OrderStatus=2 and p.Class_ID is not null
					 and s.CreateDate>@BeginDate and s.CreateDate<@EndDate
					 and s.OrderType in ('报名','拓课','升班','续班') 
				 
				 select a.thisDate,a.OrderID,OrderNO
						,Convert(decimal(18,2),(case when t.ClassAmount=0 then 0
							else Convert(decimal(18,2),a.ClassAmount/t.ClassAmount)*ClassMoney end)) as ClassMoney
						,ClassNum,ClassPrice,ClassID,TypeID,TypeName
				 into #order
				 from #order1 as a
				 left join (select OrderID,SUM(ClassAmount) as ClassAmount from #order1 group by OrderID) as t
					on a.OrderID=t.OrderID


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
					from School_Class_Student as s
					left join (
						select ClassId,StudentId,COUNT(1) as NamingNum
						from School_Quick_Rollcall as a 
						where a.SchoolID=@SchoolID 
						and  a.OperationType=1 and a.IsDelete=0 and a.TeacherID<>'' 
						and a.CreateDate>=@BeginDate and a.CreateDate<@EndDate
						group by ClassId,StudentId
					) as t  on t.StudentId=s.StudentID and t.ClassId=s.Class_ID 
					left join School_Class_Profile as p on t.ClassID=p.Class_ID
					left join School_Class_Profile_Type as tt on p.Class_Type=tt.TypeID and tt.SchoolID=s.SchoolID
					left join Student_Order_Dtl as d on s.OriginalOrderID=d.OrderID and s.Class_ID=d.ClassID
                    where s.IsDelete=0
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

		        select TypeName as name,ClassMoney as value
					,CONVERT(decimal(18,2),case when @orderShowMoney=0 then 0 else ClassMoney/@orderShowMoney*100 end) as rate
		           from #orderAll
		           
		   
			        select TypeName as name,ClassMoney as value  
			        ,CONVERT(decimal(18,2),case when @namingShowMoney=0 then 0 else ClassMoney/@namingShowMoney*100 end) as rate
		           from #nameAll
		            

		         select tName as name,tMoney as value  
		         into #fee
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
		        
		        declare @feeShowMoney decimal(18,2)=0 
		        select @feeShowMoney=SUM(value) from #fee
		        
		         select  name, value  
			        ,CONVERT(decimal(18,2),case when @feeShowMoney=0 then 0 else value/@feeShowMoney*100 end) as rate
		           from #fee
		            
		         drop table #ClassType 
		         drop table #nameAll
		         drop table #naming
		         drop table #order
		         drop table #orderAll 
		         drop table #fee
		         drop table #order1
            ", CurrentUserInfo.SchoolID, EscapeSqlText(BeginDate), EscapeSqlText(EndDate));

            // Only the plain SELECT statements return rows; SELECT INTO, variable assignments and
            // DROP produce none. The DataSet therefore holds three tables in batch order: order
            // money by type, consumed money by type, then fees. Each has name, value and rate
            // columns.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        
          /// <summary>
        /// 教师绩效
        /// </summary>
        /// <returns></returns>
        public DataSet TableForTeacherAchieve(string BeginDate, string EndDate)
        {
            // The batch below reuses the same three-variable header as the pie report, so both
            // reports share the same school and date handling.
            StringBuilder strSql = new StringBuilder();
            // #org lists each person's organisations with their parent organisation. #orgName
            // folds these into comma-separated strings per person: FOR XML PATH('') concatenates
            // ',' + name, and STUFF removes the leading comma. Parent names are de-duplicated
            // first, and the direct names are not. #person is every contact person of the school
            // whose AccountStatus is 'on'. Its join to #orgName adds no filter, since only
            // contact-person columns are selected.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)= DATEADD(day,1,'{2}')
                
                select ts05.PersonID,ms05.OrgName,ms051.OrgName as ParentOrgName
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
		                select ',' + ParentOrgName 
		                from (
							select distinct PersonID,ParentOrgName from #org
		                ) as t WHERE t.PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as ParentOrgName    
                into #orgName
                FROM #org as c
                GROUP BY  c.PersonID 
 
               select a.ContactPersonId as TeacherID,a.RealName as TeacherName 
		        into #person
		        from IAS.dbo.Fenvobex_ContactPerson as a 
                 left join #orgName as p on  a.ContactPersonId=p.PersonID 
                where a.ClientId=@SchoolID and a.AccountStatus='on' 
                   -- and (p.OrgName like '%教师%' or p.OrgName like '%校长%') 
  
		        --------------带班数----------------------
                select top 5 * from (
			        select p.*,isnull(t.Num,0) as Num from #person as p 
			        left join (
				        select TeacherID,COUNT(1) as Num 
				        from School_Class_Teacher as t
				        where t.SchoolID=@SchoolID  and t.IsDelete=0 and t.IsReplenish=0
				        and t.ClassID in (
                            select Class_ID from School_Class_Profile as a where EndDate>=@BeginDate and BeginDate<@EndDate 
                            and School_ID=@SchoolID and IsDelete=0  
                        )
				        and t.TeacherID<>''  
				        group by TeacherID
                    ) as t on p.TeacherID=t.TeacherID
                ) as t
                order by Num desc 
                --------------学生数------------------------------
                 select p.*,isnull(t.StudentNum,0) as StudentNum 
                into #StudentNum 
                from #person as p 
		        left join (
			       select TeacherID ,COUNT(1) as StudentNum from ( 
						select distinct s.Class_ID,s.StudentID,t.TeacherID 
						from School_Class_Student as s
						left join School_Class_Teacher as t on s.Class_ID=t.ClassID and t.IsDelete=0 and t.IsReplenish=0 
						where s.SchoolID=@SchoolID and s.IsDelete=0
						and t.TeacherID<>'' and t.TeacherID is not null and s.StudyType=1
						and t.ClassID in (
							select Class_ID from School_Class_Profile as a 
							where EndDate>=@BeginDate and BeginDate<@EndDate 
								and School_ID=@SchoolID and IsDelete=0  
						)
					) as t  group by TeacherID
		        ) as t on p.TeacherID=t.TeacherID
                
                select top 5 t.TeacherID,t.TeacherName,t.StudentNum as Num 
                from #StudentNum as t order by StudentNum desc 
                -------------课耗收入-------------------------------
                select top 5 * from (
			        select p.*,isnull(t.Num,0) as Num from #person as p 
			        left join (
				        select TeacherID,SUM(ClassPrice) as Num  from ( 
					        select t.TeacherID,t.StudentId,t.ClassId,t.ClassPrice
					        from (
						        select s.TeacherID,s.StudentId,s.ModuleID,s.ClassId 
						        ,cs.OriginalOrderID,cs.ClassPrice 
						        from School_Quick_Rollcall as s 
						        left join School_Class_Student as cs on s.ModuleID=cs.TID 
						        where s.SchoolID=@SchoolID
						        and s.CreateDate>=@BeginDate and s.CreateDate<@EndDate 
						        and s.IsDelete=0 and s.OperationType=1 and cs.IsDelete=0 
					        ) as t  
					        where t.TeacherID<>'' and t.TeacherID is not null 
				        ) as r 
				        group by TeacherID 
			        ) as t on p.TeacherID=t.TeacherID
		         ) as t
                order by Num desc

                -----------续班率---------------------------
                select top 5 * 
                from (
					 select p.*,isnull(t.Rate,0) as Num 
					 from #person as p 
					 left join (
						select p.*  
							,CONVERT(decimal(18,2),(case when isnull(t.StudentNum,0)=0 then 0 else 
								CONVERT(decimal(18,2),isnull(o.contuneNum,0))/t.StudentNum end)*100) as Rate
						from #person as p 
						left join #StudentNum as t on p.TeacherID=t.TeacherID
						left join (
							select o.RecommendTeacherID as TeacherID,COUNT(1) as contuneNum 
							from Student_Order as o
							where o.OrderType='续班' and o.OrderStatus=2
                                and o.RecommendTeacherID is not null and o.RecommendTeacherID<>'-1'
                                and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
                                and o.SchoolID=@SchoolID
							group by RecommendTeacherID
						) as o on t.TeacherID=o.TeacherID 
					) as t on p.TeacherID=t.TeacherID
				) as t order by t.Num desc
       
                -----------------薪资--------------------------
                 select top 5 * from (
			        select p.*,isnull(t.Num,0) as Num from #person as p 
			        left join ( 
				        select ms41.PersonID as TeacherID,sum(ms41.Salary) as Num
				        from WSchool.dbo.MS41_EmployeeSalary as ms41
				        where ms41.SchoolID=@SchoolID and ms41.IsDelete=0 
				        --and ms41.IsPay=1 
                        and ms41.PayDate>=@BeginDate and ms41.PayDate<@EndDate
				        group by ms41.PersonID
			        ) as t on p.TeacherID=t.TeacherID
		        ) as t
                order by Num desc
                ----------------课时提成-------------------------
                select top 5 * from (
			        select p.*,isnull(t.Num,0) as Num from #person as p 
			        left join ( 
				        select ms41.PersonID as TeacherID,sum(ms41.NamingCommission) as Num
				        from WSchool.dbo.MS41_EmployeeSalary as ms41
				        where ms41.SchoolID=@SchoolID and ms41.IsDelete=0 
				        --and ms41.IsPay=1 
                        and ms41.PayDate>=@BeginDate and ms41.PayDate<@EndDate
				        group by ms41.PersonID
			        ) as t on p.TeacherID=t.TeacherID
                ) as t
                order by Num desc
                ---------------产出比率----------------------------
                select top 5 * from (
			        select p.*,isnull(t.Num,0) as Num from #person as p 
			        left join ( 
				        select t.TeacherID--,SumNamingCommission,TotalSalary
				        ,Convert(decimal(18,2),case when TotalSalary=0 then 0 
					        else Convert(decimal(18,2),SumNamingCommission)/TotalSalary*100 end) as Num
				        from (
					        select ms41.PersonID as TeacherID,sum(NamingCommission) as SumNamingCommission
					        ,SUM(TotalSalary) as TotalSalary
					        from WSchool.dbo.MS41_EmployeeSalary as ms41
					        where ms41.SchoolID=@SchoolID and ms41.IsDelete=0 
					        and ms41.PayDate>=@BeginDate and ms41.PayDate<@EndDate
					        --and ms41.IsPay=1 
					        group by ms41.PersonID
				        ) as t
                   ) as t on p.TeacherID=t.TeacherID
                ) as t
                order by Num desc

                drop table #person
		        drop table #StudentNum
                drop table #org
				drop table #orgName
            ", CurrentUserInfo.SchoolID, EscapeSqlText(BeginDate), EscapeSqlText(EndDate));

            // The DataSet holds seven tables in batch order: class count, student count,
            // consumption income, rate, salary, lesson commission, output ratio. Each has
            // TeacherID, TeacherName and Num.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 转义SQL字符串字面量中的单引号
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubling each quote keeps the value inside the '{1}' and '{2}' literals of the
            // format strings above. A null value is passed through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
