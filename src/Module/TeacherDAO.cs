/*
 * Builds T-SQL batches for a teacher's dashboard and runs them through the SQLHelper inherited
 * from BaseReportDAO, returning each result as a DataSet. Every read method takes the person ID,
 * and all but GetClassByPa also the school ID, from the current user info, and formats them
 * directly into the SQL text with StringBuilder.AppendFormat. The continue, add and naming to-do
 * lists share one base query over person-to-student links in classes that have not yet ended, and
 * differ in which remind flag must be 1 and which figures they add. Each paged list returns its
 * page as the first table and a total count as the second. GetHeadCount counts the same flags for
 * a header, and SaveRemind changes a flag inside the caller's transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using MELNOTIX.ZENVARIX.DAL.Base;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Utility;
namespace DALMERO.DAL.Module
{
    /// <summary>
    /// Holds no state of its own; every method builds one SQL batch and runs it once, so the
    /// methods can be called in any order.
    /// </summary>
    public class TeacherDAO: BaseReportDAO
    {
        /// <summary>
        /// Every read method casts CurrentUserInfo to BasicUserInfo, so the user info given here
        /// has to be of that type for those calls to succeed.
        /// </summary>
        public TeacherDAO(WSUserInfo pUserInfo) : base(pUserInfo) {}
        public DataSet GetClassByPa()
        {
            // AppendFormat treats braces as placeholders, so any literal brace added to these SQL
            // strings must be doubled.
            StringBuilder sb = new StringBuilder();
            // Keeps only classes whose ClassPA is the current person, whose EndDate is today or
            // later, that are not deleted, not common and have status 'on'. The columns are
            // renamed to ClassID, ImgUrl and ClassName.
            sb.AppendFormat(@"  
                select Class_ID as ClassID,Photo_Url as ImgUrl,Class_Name as ClassName
			    from WX.dbo.School_Class_Profile as a
			    where a.ClassPA='{0}' and EndDate>=GETDATE()
				    and a.IsDelete=0 and a.IsCommon=0 and a.Class_Status='on' 
            ", ((BasicUserInfo)this.CurrentUserInfo).PersonID);
            // Returns a single table with one row for each matching class, or no rows when the
            // person is ClassPA of no running class.
            return this.SQLHelper.ExecuteDataset(sb.ToString());
        }

        /// <summary>
        /// 获取成果信息
        /// </summary>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public DataSet GetSchoolAchieve(string BeginDate,string EndDate)
        {
            // Returns one row of five sums for the current school and person, with each sum set to
            // 0 through isnull when there are no matching orders.
            StringBuilder sb = new StringBuilder();

            // DATEADD(DAY,1,EndDate) makes the end day inclusive, because orders are kept while
            // OrderDate is below midnight after it. Only these two dates pass through EscapeSql,
            // which doubles single quotes. The left join to the detail table gives one row for
            // each detail line, so an order with three lines adds all three ClassAmount values.
            // Orders that appear as OriginalOrderID on a '退费' order in the same school are left
            // out. #intro keeps orders whose consult record names this person as introducer;
            // because the WHERE tests s.IntroducePersonID, orders without a consult match drop out
            // of it.
            sb.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'   
                declare @PersonID varchar(50)='{1}' 
                declare @BeginDate varchar(50)='{2}'
                declare @EndDate varchar(50)=DATEADD(DAY,1,'{3}') 
 
	            select s.OrderID,s.OrderType,s.RecommendClassPA as ClassPA,d.ClassAmount as OrderMoney 
		            ,s.ConsultID
	            into #order
                from WX.dbo.Student_Order as s
                left join WX.dbo.Student_Order_Dtl as d on s.OrderID=d.OrderID
                where s.OrderDate>=@BeginDate and s.OrderDate<@EndDate and s.SchoolID=@SchoolID 
                    and s.OrderType in ('报名','拓课','升班','续班') 
		            and s.OrderID not in (
			            select distinct o.OriginalOrderID from WX.dbo.Student_Order as o 
			            where o.SchoolID=@SchoolID
			            and o.OrderType in ('退费')
		            )
	
	            select o.*,s.IntroducePersonID
	            into #intro
	            from #order as o
	            left join WSchool.dbo.MS46_SaleConsult as s on o.ConsultID=s.TID
	            where s.IntroducePersonID=@PersonID
	   
	            select isnull((select SUM(OrderMoney) from #order),0) as SchoolAchieve
		            ,isnull((select SUM(OrderMoney) from #order where ClassPA=@PersonID and OrderType='拓课'),0) as AddAmount
		            ,isnull((select SUM(OrderMoney) from #order where ClassPA=@PersonID and OrderType='续班'),0) as ContinueAmount
		            ,isnull((select SUM(OrderMoney) from #order where ClassPA=@PersonID),0) as OrderAmount
		            ,isnull((select SUM(OrderMoney) from #intro),0) as IntroduceAmount
		
	            drop table #order
	            drop table #intro
            ",((BasicUserInfo)this.CurrentUserInfo).SchoolID,((BasicUserInfo)this.CurrentUserInfo).PersonID,EscapeSql(BeginDate),EscapeSql(EndDate));

            // The caller reads one table with the columns SchoolAchieve, AddAmount,
            // ContinueAmount, OrderAmount and IntroduceAmount. The last four are limited to this
            // person as ClassPA or as introducer.
            return this.SQLHelper.ExecuteDataset(sb.ToString());
        }

        /// <summary>
        /// 获取续班待办
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataSet GetContinueInfo(int start,int end)
        {
            // Lists links that have IsRemindContinue=1 and returns the number of lessons each
            // student has left.
            StringBuilder sb = new StringBuilder();

            // The WHERE tests columns of s and p, so a link only stays in #temp when its
            // class-student row exists and is not deleted and its class EndDate is still ahead.
            // ClassNum comes from the order detail when OriginalOrderID is set and non-zero, and
            // from the class's Class_Number otherwise. Rate is ClassPeriod/Class_Number, or 1 when
            // ClassPeriod is null or 0; for example ClassPeriod 40 and Class_Number 20 give Rate
            // 2. SurplusNum subtracts the count of non-deleted rollcall rows with OperationType=1
            // for this link, so 20 lessons with 5 rollcalls leave 15, and SurplusPeriod is then
            // 15×2=30. Teacher names are joined with commas through FOR XML PATH, and STUFF
            // removes the leading comma.
            sb.AppendFormat(@"    
                declare @SchoolID varchar(50)='{0}'   
			    declare @PersonID varchar(50)='{1}'
	            
		             select ms52.TID,ms52.RelationID,c.StudentID,c.UserName as StudentUserName,c.StudentName
			             ,p.Class_ID as ClassID,p.Class_Name as ClassName 
                         ,c.Gardian_Tel as ParentPhone
                         ,s.OverClassDate as EndDate
                         ,s.OriginalOrderID,s.StudyType,p.Class_Number
                         ,isnull((case when s.OriginalOrderID IS null or s.OriginalOrderID=0 then p.Class_Number
	                        else d.ClassNum end ),0) as ClassNum
                         ,Convert(varchar(10),p.BeginDate,120) as ClassBeginDate
                         ,Convert(varchar(10),p.EndDate,120) as ClassEndDate
                         ,(case when p.ClassPeriod is null or p.ClassPeriod=0 then 1
				            else p.ClassPeriod/isnull(p.Class_Number,1) end) as Rate 
                    into #temp
                    from  WSchool.dbo.MS52_PersonServer_Student as ms52
                    left join WX.dbo.School_Class_Student as s on ms52.RelationID=s.TID
                    left join WX.dbo.Fenvobex_Student as c on s.StudentID=c.StudentID
                    left join WX.dbo.School_Class_Profile as p on s.Class_ID=p.Class_ID 
                    left join WX.dbo.Student_Order_Dtl as d on s.OriginalOrderID=d.OrderID and s.Class_ID=d.ClassID
                    where s.IsDelete=0 and p.EndDate>GETDATE() and s.SchoolID=@SchoolID and p.IsCommon=0
			            and ms52.PersonID=@PersonID
			            and ms52.IsRemindContinue=1
			 
                    select t.ClassID,cp.RealName as TeacherName 
                    into #teacher
                    from WX.dbo.School_Class_Teacher as t
                    left join IAS.dbo.Fenvobex_ContactPerson as cp on t.TeacherID=cp.ContactPersonId
                    where t.IsDelete=0 and t.IsReplenish=0 
                        and t.ClassID in (select distinct ClassID from #temp)
    
                    select m.TID,m.StudentID,m.StudentUserName,m.StudentName
			             ,m.ClassID,m.ClassName,t.TeacherName
			             ,m.ClassEndDate as EndDate
			             ,m.ClassNum-ISNULL(n.NamingNum,0) as SurplusNum 
                         ,(m.ClassNum-ISNULL(n.NamingNum,0))*m.Rate as SurplusPeriod 
                         ,m.ParentPhone   
                    into #data
                    from #temp as m
                    left join (
                        select ClassID,( STUFF(( 
	                        select ',' + TeacherName 
	                        from #teacher WHERE ClassID = c.ClassID
	                        FOR XML PATH('')), 1, 1, '') )  as TeacherName    
                        from #teacher as c
                        group by ClassID
                    ) as t on m.ClassID=t.ClassID 
                    left join (
                        select q.ModuleID,count(q.CreateDate) as NamingNum 
                        from WX.dbo.School_Quick_Rollcall as q
                        inner join #temp as t on q.ModuleID=t.RelationID  
                        where q.IsDelete=0 and q.OperationType=1
                        group by q.ModuleID
                    ) as n on m.RelationID=n.ModuleID 
 
                    select * 
                        ,ROW_NUMBER() over (Order by t.StudentUserName desc) as __rn
                    into #ready
                    from #data as t
                    where 1=1  

                    select * from #ready where __rn>{2} and __rn<={3}
                    select COUNT(1) from #ready

                    drop table #temp
                    drop table #data
                    drop table #ready
                    drop table #teacher  
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID,((BasicUserInfo)this.CurrentUserInfo).PersonID,start,end);

            // Rows are numbered by StudentUserName descending, and the first table holds rows with
            // __rn above start and up to end, so start 0 and end 10 give rows 1 to 10. The second
            // table is the unpaged total.
            return this.SQLHelper.ExecuteDataset(sb.ToString());
        }

        /// <summary>
        /// 拓课待办
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataSet GetAddInfo(int start,int end)
        {
            // Lists links that have IsRemindAdd=1 and shows, for each student, a count of current
            // class enrolments.
            StringBuilder sb = new StringBuilder();

            // #temp is built as in GetContinueInfo but filtered on IsRemindAdd. #inclass counts
            // non-deleted class-student rows with StudyType=1 that match a #temp student and
            // class, grouped by student. It is joined back on StudentID alone, so every class row
            // of the same student shows the same InClassNum, and students with no match show 0.
            sb.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'   
                declare @PersonID varchar(50)='{1}'
	              
	           select  ms52.TID,ms52.RelationID,c.StudentID,c.UserName as StudentUserName,c.StudentName
			        ,p.Class_ID as ClassID,p.Class_Name as ClassName 
                    ,c.Gardian_Tel as ParentPhone
                    ,s.OverClassDate as EndDate
                    ,s.OriginalOrderID,s.StudyType,p.Class_Number
                    ,isnull((case when s.OriginalOrderID IS null or s.OriginalOrderID=0 then p.Class_Number
	                else d.ClassNum end ),0) as ClassNum
                    ,Convert(varchar(10),p.BeginDate,120) as ClassBeginDate
                    ,Convert(varchar(10),p.EndDate,120) as ClassEndDate
                    ,(case when p.ClassPeriod is null or p.ClassPeriod=0 then 1
				    else p.ClassPeriod/isnull(p.Class_Number,1) end) as Rate 
                into #temp
                from  WSchool.dbo.MS52_PersonServer_Student as ms52
                left join WX.dbo.School_Class_Student as s on ms52.RelationID=s.TID
                left join WX.dbo.Fenvobex_Student as c on s.StudentID=c.StudentID
                left join WX.dbo.School_Class_Profile as p on s.Class_ID=p.Class_ID 
                left join WX.dbo.Student_Order_Dtl as d on s.OriginalOrderID=d.OrderID and s.Class_ID=d.ClassID
                where s.IsDelete=0 and p.EndDate>GETDATE() and s.SchoolID=@SchoolID and p.IsCommon=0
			        and ms52.PersonID=@PersonID
			        and ms52.IsRemindAdd=1 
  
		        select s.StudentID,COUNT(1) as InClassNum
		        into #inclass 
		        from WX.dbo.School_Class_Student as s
		        inner join #temp as t on s.StudentID=t.StudentID and s.Class_ID=t.ClassID
		        where s.IsDelete=0 and s.StudyType=1  
		        group by s.StudentID
		         
	            select t.ClassID,cp.RealName as TeacherName 
	            into #teacher
	            from WX.dbo.School_Class_Teacher as t
	            left join IAS.dbo.Fenvobex_ContactPerson as cp on t.TeacherID=cp.ContactPersonId
	            where t.IsDelete=0 and t.IsReplenish=0 
		            and t.ClassID in (select distinct ClassID from #temp)
		    
	            select m.TID,m.StudentID,m.StudentUserName,m.StudentName
					 ,m.ClassID,m.ClassName,t.TeacherName
					 ,ISNULL(i.InClassNum,0) as InClassNum
                     ,m.ParentPhone  
	            into #data
	            from #temp as m
	            left join (
		            select ClassID,( STUFF(( 
			            select ',' + TeacherName 
			            from #teacher WHERE ClassID = c.ClassID
			            FOR XML PATH('')), 1, 1, '') )  as TeacherName    
		            from #teacher as c
		            group by ClassID
	            ) as t on m.ClassID=t.ClassID 
                left join #inclass as i on m.StudentID=i.StudentID
 
	            select * 
		            ,ROW_NUMBER() over (Order by t.StudentUserName desc) as __rn
	            into #ready
	            from #data as t
	            where 1=1 
	
	            select * from #ready where __rn>{2} and __rn<={3}
	            select COUNT(1) from #ready
	
                drop table #temp
                drop table #data
                drop table #ready
                drop table #teacher  
                drop table #inclass
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID,start,end);

            // Paging and the second count table work as in GetContinueInfo: __rn above start and
            // up to end, ordered by StudentUserName descending.
            return this.SQLHelper.ExecuteDataset(sb.ToString());
        }

        /// <summary>
        /// 点名待办
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataSet GetNamingInfo(int start,int end)
        {
            // Lists links that have IsRemindNaming=1 together with an attendance rate for each
            // link.
            StringBuilder sb = new StringBuilder();

            // #attends counts, for each class, the distinct ClassAttends TIDs that have at least
            // one rollcall row whose AttendID matches the TID converted to text. AttendRate is the
            // link's rollcall count (OperationType=1, not deleted) divided by that class count,
            // times 100, as decimal(18,2). For example 6 of 8 gives 75.00. When the class has no
            // counted attends the CASE uses 1, so the rate shows as 100.
            sb.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'    
                declare @PersonID varchar(50)='{1}'
	 
	            select  ms52.TID,ms52.RelationID,c.StudentID,c.UserName as StudentUserName,c.StudentName
			        ,p.Class_ID as ClassID,p.Class_Name as ClassName 
                    ,c.Gardian_Tel as ParentPhone
                    ,s.OverClassDate as EndDate
                    ,s.OriginalOrderID,s.StudyType,p.Class_Number
                    ,isnull((case when s.OriginalOrderID IS null or s.OriginalOrderID=0 then p.Class_Number
	                else d.ClassNum end ),0) as ClassNum
                    ,Convert(varchar(10),p.BeginDate,120) as ClassBeginDate
                    ,Convert(varchar(10),p.EndDate,120) as ClassEndDate
                    ,(case when p.ClassPeriod is null or p.ClassPeriod=0 then 1
				    else p.ClassPeriod/isnull(p.Class_Number,1) end) as Rate 
                into #temp
                from  WSchool.dbo.MS52_PersonServer_Student as ms52
                left join WX.dbo.School_Class_Student as s on ms52.RelationID=s.TID
                left join WX.dbo.Fenvobex_Student as c on s.StudentID=c.StudentID
                left join WX.dbo.School_Class_Profile as p on s.Class_ID=p.Class_ID 
                left join WX.dbo.Student_Order_Dtl as d on s.OriginalOrderID=d.OrderID and s.Class_ID=d.ClassID
                where s.IsDelete=0 and p.EndDate>GETDATE() and s.SchoolID=@SchoolID and p.IsCommon=0
			        and ms52.PersonID=@PersonID
			        and ms52.IsRemindNaming=1  

                select ClassID,COUNT(1)  as AttendNum
				into #attends
		        from (
					select distinct r.ClassId,a.TID from WX.dbo.School_ClassAttends as a
					left join WX.dbo.School_Quick_Rollcall as r on Convert(varchar(50),a.TID)=r.AttendID
					where a.ClassID in (select distinct ClassID from #temp) and r.Id is not null
		        ) as t
		        group by t.ClassID
		        order by t.ClassID
		           
	            select t.ClassID,cp.RealName as TeacherName 
	            into #teacher
	            from WX.dbo.School_Class_Teacher as t
	            left join IAS.dbo.Fenvobex_ContactPerson as cp on t.TeacherID=cp.ContactPersonId
	            where t.IsDelete=0 and t.IsReplenish=0 
		            and t.ClassID in (select distinct ClassID from #temp)
		    
	            select m.TID,m.StudentID,m.StudentUserName,m.StudentName
					 ,m.ClassID,m.ClassName,t.TeacherName
                     ,m.ParentPhone 
					 ,Convert(decimal(18,2),(case when ISNULL(at.attendNum,0)=0 then 1 else 
						Convert(decimal(18,2),ISNULL(n.NamingNum,0))/ISNULL(at.attendNum,0) end)*100) as AttendRate 
	            into #data
	            from #temp as m
	            left join (
		            select ClassID,( STUFF(( 
			            select ',' + TeacherName 
			            from #teacher WHERE ClassID = c.ClassID
			            FOR XML PATH('')), 1, 1, '') )  as TeacherName    
		            from #teacher as c
		            group by ClassID
	            ) as t on m.ClassID=t.ClassID 
	            left join (
		            select q.ModuleID,count(q.CreateDate) as NamingNum 
		            from WX.dbo.School_Quick_Rollcall as q
		            inner join #temp as t on q.ModuleID=t.RelationID  
		            where q.IsDelete=0 and q.OperationType=1
		            group by q.ModuleID
	            ) as n on m.RelationID=n.ModuleID
                left join #attends as at on m.ClassID=at.ClassID 
 
	            select * 
		            ,ROW_NUMBER() over (Order by t.StudentUserName desc) as __rn
	            into #ready
	            from #data as t
	            where 1=1  
	
	            select * from #ready where __rn>{2} and __rn<={3}
	            select COUNT(1) from #ready
	
                drop table #temp
                drop table #data
                drop table #ready
                drop table #teacher 
                drop table #attends 
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID, start, end);

            // Returns the requested page and then the total count, in the same layout as the other
            // to-do lists.
            return this.SQLHelper.ExecuteDataset(sb.ToString());
        }

        /// <summary>
        /// 获取头部计数
        /// </summary>
        /// <returns></returns>
        public DataSet GetHeadCount()
        {
            // Gives the header counts for the three remind flags and for consult records.
            StringBuilder sb = new StringBuilder();

            // DISTINCT on the link columns keeps one row for each link, so each count counts links
            // and not joined rows. A link with several flags set adds to each matching count.
            // IntroduceCount counts non-deleted consult records that name this person as
            // introducer.
            sb.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'    
                declare @PersonID varchar(50)='{1}'
	  
               select distinct ms52.TID,ms52.RelationID,ms52.IsRemindContinue,ms52.IsRemindAdd,ms52.IsRemindNaming
                into #temp 
			         from  WSchool.dbo.MS52_PersonServer_Student as ms52
                    left join WX.dbo.School_Class_Student as s on ms52.RelationID=s.TID
			        left join WX.dbo.School_Class_Profile as p on s.Class_ID=p.Class_ID  
			        where s.IsDelete=0 and p.EndDate>GETDATE() and s.SchoolID=@SchoolID and p.IsCommon=0
			            and ms52.PersonID=@PersonID
				        and (ms52.IsRemindContinue=1 or ms52.IsRemindAdd=1 or ms52.IsRemindNaming=1 )
         
                select 
			        isnull((select COUNT(1) from #temp where IsRemindContinue=1),0) as ContinueCount
			        ,isnull((select COUNT(1) from #temp where IsRemindAdd=1),0) as AddCount
			        ,isnull((select COUNT(1) from #temp where IsRemindNaming=1),0) as NamingCount
                    ,isnull((select COUNT(1) from WSchool.dbo.MS46_SaleConsult as a 
						where a.IsDelete=0 and a.IntroducePersonID=@PersonID),0) as IntroduceCount
		        drop table #temp
            ",((BasicUserInfo)this.CurrentUserInfo).SchoolID,((BasicUserInfo)this.CurrentUserInfo).PersonID);

            // The caller reads one row with ContinueCount, AddCount, NamingCount and
            // IntroduceCount.
            return this.SQLHelper.ExecuteDataset(sb.ToString());
        }

        /// <summary>
        /// 介绍待办
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataSet GetIntroduceInfo(int start,int end)
        {
            // Lists the consult records that name this person as introducer in the current school,
            // newest CreateDateTime first.
            StringBuilder sb = new StringBuilder();

            // Rows are numbered before paging, and only the page rows in #temp are joined to the
            // follow person's name and the follow type name. The type name comes from key rows in
            // category 'S003' that are enabled and not deleted. A missing lookup leaves the name
            // null and does not drop the row. The count table is taken from #all, so it covers
            // every matching record and not just the page.
            sb.AppendFormat(@"    
                declare @SchoolID varchar(50)='{0}'   
			    declare @PersonID varchar(50)='{1}'

	            -- a.CreateDateTime desc
                select * 
					,ROW_NUMBER() over (Order by a.CreateDateTime desc) as __rn
				into #all
				from ( 
					select 
						
						ms46.TID,ms46.StudentName,ms46.ParentTel,ms46.ListCourseName
						,ms46.FollowPersonID
						,ISNULL(ms46.CallNum,0) as CallNum  
						,ms46.LastFollowContent as FollowContent
						,Convert(varchar(20),ms46.LastFollowDate,120) as FollowDate  
						,ms46.LastFollowType 
						,ms46.CreateDateTime
					from WSchool.dbo.MS46_SaleConsult as ms46  
					where ms46.SchoolID=@SchoolID and ms46.IsDelete=0  
                        and ms46.IntroducePersonID=@PersonID
                ) as a
                   
                select * into #temp from #all where __rn>{2} and __rn<={3}
				 
                select a.* 
                    ,a.LastFollowType as FollowType,sm3.Value as FollowTypeName
                    ,f.RealName as FollowPersonName
                into #ready
                from #temp as a 
             
				left join IAS.dbo.Fenvobex_ContactPerson as f on a.FollowPersonID=f.ContactPersonId 
			    left join  WSchool.dbo.SCM01_SystemKeyInfo as sm3 on a.LastFollowType=sm3.[Key] and sm3.CodeCategory='S003'
						and sm3.IsDelete=0 and sm3.IsEnabled=1 
                where 1=1 

                select * from #ready order by __rn
                select COUNT(1) from #all

                drop table #temp
                drop table #all 
                drop table #ready 
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID,start,end);

            // The first table is ordered by __rn so the page keeps the CreateDateTime order.
            return this.SQLHelper.ExecuteDataset(sb.ToString());
        }

        /// <summary>
        /// Sets the column named by RemindName to value on every link row that Condition selects.
        /// Both strings are placed into the SQL unchanged, so RemindName must be a column name and
        /// Condition a complete WHERE expression.
        /// </summary>
        public void SaveRemind(string RemindName,string Condition,int value,IDbTransaction pTran)
        {
            StringBuilder sb = new StringBuilder();

            // The integer value is formatted as a plain number, so 1 or 0 suits the remind flags
            // read above with =1.
            sb.AppendFormat(@"   
	            update WSchool.dbo.MS52_PersonServer_Student set {0}={1} 
                    where {2}
            ",RemindName,value,Condition);

            // The update runs inside the caller's transaction, so it is committed or rolled back
            // with the caller's other work. pTran is cast to SqlTransaction, so it must be one.
            this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString());
        }

        /// <summary>
        /// Used only for the two date strings in GetSchoolAchieve. It doubles each single quote so
        /// the value stays within its quoted SQL literal, and null is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
