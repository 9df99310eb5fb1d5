/*
 * Builds and runs one T-SQL batch per report on the teacher, sales and course-selection statistics
 * screens, each scoped to the school of the current user. Every method formats a SQL template with
 * the school id taken from CurrentUserInfo, the two date bounds and, for some reports, paging,
 * filter or sort text. It then hands the finished text to SQLHelper.ExecuteDataset and returns the
 * resulting DataSet unchanged. All methods share the same date convention: the end date is pushed
 * forward one day and compared with a strict less-than, so the whole end day is included. The two
 * paged lists number their rows into a temp table and return a page, a total count and a totals
 * row, in that order.
 */
using MELNOTIX.ZENVARIX.DAL.Base;
using System;
using System.Data;
using System.Linq;
using System.Text;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL.Module
{
    /// <summary>
    /// 报表导出接口
    /// </summary>
    public partial class ReportToExcelDAO : BaseReportDAO
    {
        //教师统计——获取数据
        public DataSet TableForTeacherList(string BeginDate, string EndDate, int start, int end ,string Condition,string OrderBy)
        {
            // Builds the teacher statistics list: one row per active contact person of the school,
            // with class, student, renewal and upgrade counts, salary figures and roll-call
            // consumption, filtered, sorted and paged in SQL.
            StringBuilder sb = new StringBuilder();
            // Placeholders: {0} school id, {1}/{2} begin and end date text, {3}/{4} paging bounds,
            // {5} extra filter text appended after "where 1=1" (so it must be empty or start with
            // "and"), {6} the ORDER BY list for ROW_NUMBER (it must not be empty). Doubling single
            // quotes in the dates keeps each value inside its quoted literal, and a null date
            // becomes an empty string. The cast to BasicUserInfo throws if CurrentUserInfo is
            // another type. In #orgName, FOR XML PATH joins a person's org names and STUFF removes
            // the leading comma: rows A and B give ",A,B", then "A,B". Parent names are made
            // distinct first, so a shared parent appears once.
            sb.AppendFormat(@"   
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

               select a.ContactPersonId as PersonID, a.Username,a.RealName
	            ,isnull(a.Telephone,'') as Telephone
				,p.OrgName as PositionName
              into #teacher
            from IAS.dbo.Fenvobex_ContactPerson as a
            left join #orgName as p on  a.ContactPersonId=p.PersonID 
            where a.ClientId=@SchoolID and a.AccountStatus='on'
                --and (p.OrgName like '%教师%' or p.OrgName like '%校长%') 
               
			select  t.Class_ID,s.TeacherID as Teacher_ID 
            into #class
            from School_Class_Profile as t 
            left join School_Class_Teacher as s on t.Class_ID=s.ClassID and s.IsDelete=0 and s.IsReplenish=0
            where t.School_ID=@SchoolID
                and  t.EndDate>=@BeginDate and t.BeginDate<=@EndDate and t.IsDelete=0
		            
            --班级数量	
            select Teacher_ID,COUNT(1) as ClassNum into #ClassNum from #class group by Teacher_ID
            --学生数量
            select t.Teacher_ID,COUNT(t.StudentID) as StudentNum
            into #StudentNum
            from (
                select c.*,s.StudentID 
                from #class as c
                left join School_Class_Student as s on c.Class_ID=s.Class_ID and s.IsDelete=0 and s.StudyType=1
            ) as t group by Teacher_ID
            --续班数
           select o.RecommendTeacherID as Teacher_ID,COUNT(1) as contuneNum 
            into #contuneNum
            from Student_Order as o
            left join Student_Order_Dtl as d on o.OrderID=d.OrderID 
			where o.OrderType='续班' and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate and o.OrderStatus=2
                and o.SchoolID=@SchoolID and o.RecommendTeacherID<>'-1' and o.RecommendTeacherID is not null
			group by RecommendTeacherID

            --升班数
            select o.RecommendTeacherID as Teacher_ID,COUNT(1) as upNum 
            into #upNum
            from Student_Order as o
            left join Student_Order_Dtl as d on o.OrderID=d.OrderID 
			where o.OrderType='升班' and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate and o.OrderStatus=2
                and o.SchoolID=@SchoolID and o.RecommendTeacherID<>'-1' and o.RecommendTeacherID is not null
			group by RecommendTeacherID
              
              ----------实时课耗--------------
	        select TeacherID,SUM(ClassPrice) as Num into #NamingAmount from ( 
		        select t.TeacherID,t.StudentId,t.ClassId,t.ClassPrice
		        from (
			        select s.TeacherID,s.StudentId,s.ModuleID,s.ClassId 
			        ,cs.OriginalOrderID ,cs.ClassPrice
			        from School_Quick_Rollcall as s 
			        left join School_Class_Student as cs on s.ModuleID=cs.TID 
			        where s.SchoolID=@SchoolID
			        and s.CreateDate>=@BeginDate and s.CreateDate<@EndDate
			        and s.IsDelete=0 and s.OperationType=1 and cs.IsDelete=0
		        ) as t  
		        where t.TeacherID<>'' and t.TeacherID is not null
	        ) as r 
	        group by TeacherID 
           
            select * 
            ,ROW_NUMBER() over (order by {6}) as __rn
            into #temp
            from ( 
                select t.* 
                ,isnull(s.StudentNum,0) as StudentNum
                ,isnull(c.ClassNum,0) as ClassNum
                ,isnull(a.contuneNum,0) as ContuneNum
                 ,Convert(varchar(20),(case when isnull(s.StudentNum,0)=0 then 0 
                    else CONVERT(decimal(18,2),CONVERT(decimal(18,2),isnull(a.contuneNum,0))/s.StudentNum*100) end))+'%' as ContuneRate
                ,isnull(u.upNum,0) as UpNum
                ,Convert(varchar(20),(case when isnull(s.StudentNum,0)=0 then 0 
                    else CONVERT(decimal(18,2),CONVERT(decimal(18,2),isnull(u.upNum,0))/s.StudentNum*100) end))+'%' as UpRate 
                ,isnull(ms41.Salary,0) as Salary
                ,isnull(ms41.NamingCommission,0) as ExtractMoney
                ,ISNULL(ms41.BonusMoney,0) as BonusMoney
                ,isnull(ms41.TotalSalary,0) as AllMoney
                ,isnull(n.Num,0) as NamingAchievement
                ,Convert(varchar(10),Convert(decimal(18,2),case when isnull(ms41.TotalSalary,0)=0 then 0
                    else isnull(ms41.NamingCommission,0)/Convert(decimal(18,2),ms41.TotalSalary)*100 end))+'%' as ccRate
                from #teacher as t
                left join (
                    select PersonID,SUM(Salary) as Salary,SUM(NamingCommission) as NamingCommission
                        ,SUM(BonusMoney) as BonusMoney,SUM(TotalSalary) as TotalSalary
                    from WSchool.dbo.MS41_EmployeeSalary
                    where IsDelete=0 and PayDate>=@BeginDate and PayDate<@EndDate
                    group by PersonID
                ) as ms41 on t.PersonID=ms41.PersonID
                left join #ClassNum as c on t.PersonID=c.Teacher_ID
                left join #StudentNum as s on t.PersonID=s.Teacher_ID
                left join #contuneNum as a on t.PersonID=a.Teacher_ID
                left join #upNum as u on t.PersonID=u.Teacher_ID 
                left join #NamingAmount as n on t.PersonID=n.TeacherID
            ) as t where 1=1 {5}

            select * from #temp where __rn>{3} and __rn<={4}
            
            select count(1) from #temp

            select isnull(SUM(Salary),0) as Salary,isnull(SUM(ClassNum),0) as ClassNum,isnull(SUM(StudentNum),0) as StudentNum
                ,isnull(SUM(ExtractMoney),0) as ExtractMoney,isnull(SUM(BonusMoney),0) as BonusMoney,isnull(SUM(AllMoney),0) as AllMoney
                from #temp
 
            drop table #temp
            drop table #ClassNum
            drop table #StudentNum 
            drop table #class
            drop table #contuneNum 
            drop table #teacher
            drop table #upNum 
            drop table #NamingAmount
            drop table #org
			drop table #orgName
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, (BeginDate ?? string.Empty).Replace("'", "''"), (EndDate ?? string.Empty).Replace("'", "''"),start,end,Condition,OrderBy);

            // The batch yields three result sets in order: the requested page, the count of all
            // filtered rows, and sums taken over all filtered rows rather than over the page. With
            // start 20 and end 40, the page holds rows numbered 21 to 40. Student counts use
            // COUNT(StudentID) over a left join, so a class with no students adds 0. Renewal and
            // upgrade counts use COUNT(1) after joining order details, so they count detail rows,
            // and a header with no detail still counts once. A rate such as 3 renewals over 12
            // students gives 25.00%. A zero student count yields 0 instead of a division. Only
            // roll-call rows with a live class-student match add to NamingAchievement, because the
            // cs.IsDelete test sits in the WHERE clause.
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
        //销售统计——获取数据
        public DataSet TableForSaleAchieve(string BeginDate, string EndDate)
        {
            // Builds six top-five rankings of staff for the sales overview, all limited to the
            // current school and the widened date range.
            StringBuilder sb = new StringBuilder();
            // The first two sets rank RecommendPersonID by summed detail ClassAmount and by
            // counted StudentID. Both use only completed orders (OrderStatus=2) whose OrderType is
            // one of the two listed values, and they exclude the -1 recommender. The sign rate
            // divides that order count by the person's consultations that are not marked expired:
            // 3 orders over 12 consultations gives 0.25, and zero consultations gives 0. It covers
            // every active contact person, so people with no activity can still appear. The
            // salary, commission and output-ratio sets read only paid salary rows (IsPay=1). The
            // output ratio is SaleCommission over TotalSalary times 100, for example 500 over 5000
            // gives 10.00. When values tie at the fifth place, which rows are kept is not fixed.
            sb.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 

		        -------------学费收入-------------------------------
                select top 5 t.PersonID,p.RealName as PersonName,t.ClassAmount as Num from (
			        select o.RecommendPersonID as PersonID,sum(d.ClassAmount) as ClassAmount
			        from Student_Order as o
			        left join Student_Order_Dtl as d on o.OrderID=d.OrderID
			        where o.SchoolID=@SchoolID and o.OrderStatus=2
                        and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
				        and o.RecommendPersonID<>'-1' and o.OrderType in ('报名','拓课')                                
			        group by o.RecommendPersonID
                ) as t
                left join IAS.dbo.Fenvobex_ContactPerson as p on t.PersonID=p.ContactPersonId
                order by t.ClassAmount desc
        
                    -------------招生人数-------------------------------
                select top 5 t.PersonID,p.RealName as PersonName,t.StudentNum as Num from (
			        select o.RecommendPersonID as PersonID,count(StudentID) as StudentNum
			        from Student_Order as o 
			        where o.SchoolID=@SchoolID and o.OrderStatus=2
                        and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
				        and o.RecommendPersonID<>'-1' and o.OrderType in ('报名','拓课')                                
			        group by o.RecommendPersonID
                ) as t
                left join IAS.dbo.Fenvobex_ContactPerson as p on t.PersonID=p.ContactPersonId
                order by t.StudentNum desc
                    -------------签单率-------------------------------
                    select top 5 PersonID, PersonName
			        ,Convert(decimal(18,2),case when conNum=0 then 0 
				        else Convert(decimal(18,2),OrderNum)/conNum end) as Num
                    from (
			            select s.ContactPersonId as PersonID,s.RealName as PersonName 
				        ,isnull(o.OrderNum,0) as OrderNum,ISNULL(c.conCount,0) as conNum
			            from  IAS.dbo.Fenvobex_ContactPerson as s
			            left join (
				        select o.RecommendPersonID as PersonID,count(StudentID) as OrderNum
				        from Student_Order as o 
				        where o.SchoolID=@SchoolID and o.OrderStatus=2
                            and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
					        and o.RecommendPersonID<>'-1' and o.OrderType in ('报名','拓课')                                
				        group by o.RecommendPersonID
			            ) as o on s.ContactPersonId=o.PersonID
			            left join ( 
				            select s.FollowMan,COUNT(1) as conCount from Student_Consult as s
				            where s.SchoolID=@SchoolID
					            and s.FollowMan<>'-1' and s.FollowStatus<>'已失效' 
					            and s.CreateDate>=@BeginDate and s.CreateDate<@EndDate
				            group by FollowMan
			            ) as c on s.ContactPersonId=c.FollowMan
			            where s.ClientId=@SchoolID and s.AccountStatus='on'
                    ) as t
                    order by Num desc
         
                    -----------------薪资--------------------------
                select top 5 ms41.PersonID,p.RealName as PersonName,sum(ms41.Salary) as Num
                from WSchool.dbo.MS41_EmployeeSalary as ms41
                left join IAS.dbo.Fenvobex_ContactPerson as p on ms41.PersonID=p.ContactPersonId
                where ms41.SchoolID=@SchoolID and ms41.IsDelete=0 
                and ms41.IsPay=1 and ms41.PayDate>=@BeginDate and ms41.PayDate<@EndDate
                group by ms41.PersonID,p.RealName
                order by Num desc
         
                    ----------------课时提成-------------------------
                select top 5 ms41.PersonID as PersonID,p.RealName as PersonName,sum(ms41.SaleCommission) as Num
                from WSchool.dbo.MS41_EmployeeSalary as ms41
                left join IAS.dbo.Fenvobex_ContactPerson as p on ms41.PersonID=p.ContactPersonId
                where ms41.SchoolID=@SchoolID and ms41.IsDelete=0 
                and ms41.IsPay=1 and ms41.PayDate>=@BeginDate and ms41.PayDate<@EndDate
                group by ms41.PersonID,p.RealName
                order by Num desc
         
                ---------------产出比率----------------------------
                select top 5 t.PersonID,PersonName
                ,Convert(decimal(18,2),case when TotalSalary=0 then 0 
                    else Convert(decimal(18,2),SumSaleCommission)/TotalSalary*100 end) as Num
                from (
                    select ms41.PersonID as PersonID,p.RealName as PersonName,sum(SaleCommission) as SumSaleCommission
                    ,SUM(TotalSalary) as TotalSalary
                    from WSchool.dbo.MS41_EmployeeSalary as ms41
                    left join IAS.dbo.Fenvobex_ContactPerson as p on ms41.PersonID=p.ContactPersonId
                    where ms41.SchoolID=@SchoolID and ms41.IsDelete=0 
                    and ms41.PayDate>=@BeginDate and ms41.PayDate<@EndDate
                    and ms41.IsPay=1 
                    group by ms41.PersonID,p.RealName
                ) as t
                order by Num desc
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, (BeginDate ?? string.Empty).Replace("'", "''"), (EndDate ?? string.Empty).Replace("'", "''"));

            // Each of the six selects returns its own result set, in the order written above. None
            // of them creates temp tables, so nothing needs dropping.
            return SQLHelper.ExecuteDataset(sb.ToString());
        }

        //销售统计——获取数据
        public DataSet TableForSaleList(string BeginDate, string EndDate, int start, int end, string Condition, string OrderBy)
        {
            // Builds the paged sales staff list: for each active contact person, appointment,
            // sign-up and order money counts plus salary figures, filtered by Condition and
            // ordered by OrderBy.
            StringBuilder sb = new StringBuilder();
            // Uses the same placeholder layout as the teacher list: {3}/{4} are exclusive and
            // inclusive row bounds, {5} is filter text after "where 1=1" and {6} is the ROW_NUMBER
            // order. #temp keeps only completed orders recommended by people in #person, and only
            // detail rows with DtlType=0, since that test sits in WHERE. ClassMoney is the amount
            // minus the discount: 1000 less 100 gives 900. OrderNum counts #temp rows of the two
            // listed order types, but ClassAllMoney sums every type in #temp. AppointNum counts
            // each person's consultations in the booked status whose FollowDate falls in range.
            sb.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}')  

                select ts05.PersonID,ms05.OrgName,ms051.OrgName as ParentOrgName
				into #org
				from WSchool.dbo.TS05_02_Person_Org as ts05
				left join WSchool.dbo.MS05_Organization as ms05 on ts05.OrgID=ms05.TID and ms05.IsDelete=0
				left join WSchool.dbo.MS05_Organization as ms051 on ms05.ParentID=ms051.TID and ms051.IsDelete=0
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

                select a.ContactPersonId as PersonID, a.Username,a.RealName as PersonName
	                ,isnull(a.Telephone,'') as Telephone,ISNULL(a.Salary,0) as Salary
				    ,p.OrgName as PositionName
                into #person
                from IAS.dbo.Fenvobex_ContactPerson as a
                left join #orgName as p on a.ContactPersonId=p.PersonID
                where a.ClientId=@SchoolID and a.AccountStatus='on'
  
            select o.OrderID,o.OrderNO,o.RecommendPersonID,o.OrderType
	            ,(d.ClassAmount-d.ClassDisCount) as ClassMoney
            into #temp
            from Student_Order as o
            left join Student_Order_Dtl as d on o.OrderID=d.OrderID
            where o.RecommendPersonID in (select PersonID from #person)
	            and d.DtlType=0 and o.OrderStatus=2
	            and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
            -----------预约数
              select FollowMan,COUNT(1) as AppointSum into #appoint from Student_Consult 
             where FollowMan in (select PersonID from #person) and FollowStatus='已预约'
              and FollowDate>=@BeginDate and FollowDate<@EndDate and FollowMan!='-1'   group by FollowMan
            -----------报名数
            select RecommendPersonID,COUNT(1) as OrderNum into #InNum from #temp where OrderType in ('报名','拓课') 
            group by RecommendPersonID
            -----------签单金额
            select RecommendPersonID,SUM(ClassMoney) as ClassAllMoney into #OrderMoney from #temp group by RecommendPersonID
             
             select t.*,ROW_NUMBER() over (order by {6}) as __rn
             into #All
             from (
             select t.*,Convert(decimal(18,0),isnull(i.OrderNum,0)) as OrderNum,Convert(decimal(18,2),ISNULL(m.ClassAllMoney,0)) as ClassMoney
	            ,Convert(decimal(18,2),ISNULL(ms41.SaleCommission ,0)) as Commission,Convert(decimal(18,2),ISNULL(ms41.BonusMoney,0)) as BonusMoney
	            ,Convert(decimal(18,2),ISNULL(ms41.TotalSalary,0)) as TotalMoney,Convert(decimal(18,0),isnull(a.AppointSum,0)) as AppointNum
             
                ,isnull(ms41.SaleAchievement,0) as SaleAchievement
                ,Convert(varchar(10),Convert(decimal(18,2),case when isnull(ms41.TotalSalary,0)=0 then 0
                    else isnull(ms41.SaleCommission,0)/Convert(decimal(18,2),ms41.TotalSalary)*100 end))+'%' as ccRate
             from #person as t
             left join #InNum as i on t.PersonID=i.RecommendPersonID
             left join #OrderMoney as m on t.PersonID=m.RecommendPersonID 
             left join #appoint as a on t.PersonID=a.FollowMan
             left join (
                select PersonID,SUM(SaleCommission) as SaleCommission,SUM(BonusMoney) as BonusMoney
                    ,SUM(TotalSalary) as TotalSalary,SUM(SaleAchievement) as SaleAchievement
                from WSchool.dbo.MS41_EmployeeSalary
                where IsDelete=0 and PayDate>=@BeginDate and PayDate<@EndDate
                group by PersonID
             ) as ms41 on t.PersonID=ms41.PersonID
            ) as t where 1=1  {5}

            select * from #All where __rn>{3} and __rn<={4}
            select COUNT(1) from #All

             select *
            ,(case when isnull(t.OrderNum,0)=0 then 0 else Convert(decimal(18,2),CONVERT(decimal(18,2),t.ClassMoney)/CONVERT(decimal(18,2),t.OrderNum)) end) as AvgMoney 
            from (
            select SUM(AppointNum) as AppointNum,SUM(OrderNum) OrderNum,SUM(ClassMoney) as ClassMoney
             from #All
            ) as t
 
            drop table #OrderMoney 
            drop table #person
            drop table #InNum
            drop table #All
            drop table #temp 
            drop table #appoint 
            drop table #org
            drop table #orgName
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, (BeginDate ?? string.Empty).Replace("'", "''"), (EndDate ?? string.Empty).Replace("'", "''"),start,end, Condition,OrderBy);

            // Returns the page, the total filtered count, and one summary row. AvgMoney in that
            // row is ClassMoney divided by OrderNum: 9000 over 6 gives 1500.00, and zero orders
            // gives 0. The summary sums cover all filtered rows, not just the page.
            return SQLHelper.ExecuteDataset(sb.ToString());
        }


        //选课统计——学费金额top5
        public DataSet TableForStudentInClassMoney(string BeginDate, string EndDate, string SortType)
        {
            // Ranks the school's students by the tuition attached to the enrolments created in the
            // date range, and returns the top five.
            StringBuilder sb = new StringBuilder();
            // For each enrolment, the amount comes from the order detail that matches both the
            // order and the class, unless OriginalOrderID is null or 0. In that case the class
            // profile price is used instead: an enrolment with no order in a class priced 1200
            // adds 1200. A missing price or detail adds 0. SortType is reduced to exactly "desc"
            // (any case) or "asc", so null or any other value sorts ascending. That means "top 5"
            // returns the lowest five totals unless desc is asked for.
            sb.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}')  

                select top 5 t.StudentID,t.StudentName,Convert(decimal(18,2),SUM(t.ClassAmount)) as Num
                from (
				    select s.StudentID,cs.StudentName,s.Class_ID as ClassID
					    ,(case when s.OriginalOrderID IS null OR  s.OriginalOrderID=0 then isnull(p.Class_Price,0)
						    else ISNULL(d.ClassAmount,0) end) as ClassAmount 
				    from School_Class_Student as s 
				    left join Student_Order_Dtl as d on s.OriginalOrderID=d.OrderID and s.Class_ID=d.ClassID
				    left join School_Class_Profile as p on s.Class_ID=p.Class_ID
				    left join Fenvobex_Student as cs on s.StudentID=cs.StudentID
				    where s.SchoolID=@SchoolID 
					    and s.CreateDateTime>=@BeginDate and s.CreateDateTime<@EndDate
					    and s.IsDelete=0
			    ) as t group by t.StudentID,t.StudentName
			    order by Num {3}
 
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, (BeginDate ?? string.Empty).Replace("'", "''"), (EndDate ?? string.Empty).Replace("'", "''"), string.Equals(SortType, "desc", StringComparison.OrdinalIgnoreCase) ? "desc" : "asc");

            // A single result set of StudentID, StudentName and Num.
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
        //选课统计——实时课耗金额top5
        public DataSet TableForStudentInNaming(string BeginDate, string EndDate, string SortType)
        {
            // Ranks students by the summed ClassPrice of their roll-call records in the date
            // range, keeping the top five.
            StringBuilder sb = new StringBuilder();
            // Each roll-call row with OperationType=1 is matched to class-student rows on both
            // student and class. The s.IsDelete=0 test is in WHERE, so roll-calls with no live
            // class-student row contribute nothing. Each matched pair adds that row's ClassPrice
            // once. Sort direction follows the same desc-or-asc mapping as the tuition ranking.
            sb.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 

               select top 5 StudentID,StudentName,SUM(ClassPrice) as Num
                from (
				    select t.ClassId,t.StudentId,t.StudentName,t.ModuleID,t.ClassPrice 
				    from (
				    select q.ClassId,q.StudentId,q.ModuleID,cs.StudentName,s.ClassPrice
				    from School_Quick_Rollcall as q
				    left join Fenvobex_Student as cs on q.StudentId=cs.StudentID 
				    left join School_Class_Student as s on q.StudentId=s.StudentID and q.ClassId=s.Class_ID 
				    where q.SchoolID=@SchoolID and s.IsDelete=0
					    and q.CreateDate>=@BeginDate and q.CreateDate<@EndDate
					    and q.OperationType=1
			       ) as t
               ) as t 
               group by StudentID,StudentName
               order by Num {3} 
 
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, (BeginDate ?? string.Empty).Replace("'", "''"), (EndDate ?? string.Empty).Replace("'", "''"), string.Equals(SortType, "desc", StringComparison.OrdinalIgnoreCase) ? "desc" : "asc");

            // A single result set of StudentID, StudentName and Num.
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
        //选课统计——实时课耗课时数top5
        public DataSet TableForStudentInClassNum(string BeginDate, string EndDate, string SortType)
        {
            // Ranks students by how many distinct classes they were enrolled into within the date
            // range, keeping the top five.
            StringBuilder sb = new StringBuilder();
            // DISTINCT on student, name and class collapses repeated live enrolment rows in one
            // class before counting, so a student added twice to the same class counts 1. The
            // count comes from School_Class_Student creation times, not from roll-call records.
            // The sort uses the same desc-or-asc mapping as the other rankings.
            sb.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 

                select top 5 StudentID,StudentName,COUNT(1) as Num 
                from (
				    select distinct a.StudentID,cs.StudentName,a.Class_ID 
				    from School_Class_Student as a
				    left join Fenvobex_Student as cs on a.StudentId=cs.StudentID
				    where a.SchoolID=@SchoolID and a.IsDelete=0 
					    and a.CreateDateTime>=@BeginDate and a.CreateDateTime<@EndDate
                ) as t group by StudentID,StudentName
                order by Num {3}
             
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, (BeginDate ?? string.Empty).Replace("'", "''"), (EndDate ?? string.Empty).Replace("'", "''"), string.Equals(SortType, "desc", StringComparison.OrdinalIgnoreCase) ? "desc" : "asc");

            // A single result set of StudentID, StudentName and Num.
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
        //选课统计——学生报读科目
        public DataSet TableForStudentInSubject(string BeginDate, string EndDate, string SortType)
        {
            // Builds the subject-count chart data and summary averages for students enrolled in
            // the date range.
            StringBuilder sb = new StringBuilder();
            // #temp counts distinct classes per student, and the first result set groups students
            // by that count as name/value pairs. For example, students with 1, 1 and 3 classes
            // give the name "1" plus the suffix character with value 2, and "3" plus the suffix
            // with value 1. #naming sums roll-call ClassPrice per student the same way as the
            // consumption ranking. The SELECT INTO statements return no rows themselves. The
            // summary still returns one row when #temp is empty, because it aggregates without
            // GROUP BY. In that case StudentNum is 0 and AvgClassNum is null. With 1, 1 and 3
            // classes, AvgClassNum is 1.67.
            sb.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
			    declare @BeginDate varchar(50)='{1}'
			    declare @EndDate varchar(50)=DATEADD(day,1,'{2}')  

                declare @StudentNum int=0
			
			    select  StudentID,StudentName,COUNT(1) as ClassNum 
			    into #temp
                from (
				    select distinct a.StudentID,cs.StudentName,a.Class_ID 
				    from School_Class_Student as a
				    left join Fenvobex_Student as cs on a.StudentId=cs.StudentID
				    where a.SchoolID=@SchoolID and a.IsDelete=0 
					    and a.CreateDateTime>=@BeginDate and a.CreateDateTime<@EndDate
                ) as t group by StudentID,StudentName
                order by ClassNum desc
             
                select @StudentNum=COUNT(1) from #temp
              
                select ClassNum as name,sNum as value
                from (
				    select Convert(varchar(10),ClassNum)+'科' as ClassNum,COUNT(1) as sNum from #temp group by ClassNum
                ) as t
            
                select   StudentID,StudentName,isnull(SUM(ClassPrice),0) as NamingMoney
                into #naming
                from (
				    select t.ClassId,t.StudentId,t.StudentName,t.ModuleID,t.ClassPrice
				    from (
				    select q.ClassId,q.StudentId,q.ModuleID,cs.StudentName,s.ClassPrice
				    from School_Quick_Rollcall as q
				    left join Fenvobex_Student as cs on q.StudentId=cs.StudentID 
				    left join School_Class_Student as s on q.StudentID=s.StudentID and q.ClassID=s.Class_ID 
				    where q.SchoolID=@SchoolID and s.IsDelete=0
					    and q.CreateDate>=@BeginDate and q.CreateDate<@EndDate
					    and q.OperationType=1
			        ) as t
                ) as t 
                group by StudentID,StudentName
                order by NamingMoney desc
           
                select isnull(@StudentNum,0) as StudentNum
				    ,Convert(decimal(18,2),AVG(Convert(decimal(18,2),ClassNum))) as AvgClassNum
				    ,( select Convert(decimal(18,2),AVG(Convert(decimal(18,2),NamingMoney))) from #naming) as AvgNamingMoney
			    from #temp
            
                drop table #temp
                drop table #naming
             
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, (BeginDate ?? string.Empty).Replace("'", "''"), (EndDate ?? string.Empty).Replace("'", "''"), SortType);

            // Returns two result sets: the class-count distribution, then the single summary row.
            return SQLHelper.ExecuteDataset(sb.ToString());


        }
    }
}
