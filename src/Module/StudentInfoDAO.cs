/*
 * Builds and runs read-only T-SQL batches that list, page and summarise students, their classes,
 * attendance, study results and service logs for the school in CurrentUserInfo, plus one
 * parameterized soft-delete. Most queries format literal values straight into the SQL text, copy
 * the rows into temp tables, number them with ROW_NUMBER, return the page where the number is
 * above start and at most end, return a total count as a later table, and drop their temp tables
 * in the same batch. Condition, OrderBy and Range arguments are pasted into the SQL verbatim, so
 * callers pass fragments that already begin with a connective such as "and". Text identifiers go
 * through EscapeSqlText and class ids through ToSqlInt before they are formatted in.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.Utility;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.App;


namespace DALMERO.DAL.Module
{
    /// <summary>
    /// Query methods for student data; each returns the DataSet produced by
    /// SQLHelper.ExecuteDataset, whose tables appear in the order the batch's SELECT statements
    /// produce rows.
    /// </summary>
    public class StudentInfoDAO : BaseWSDAO
    {
        /// <summary>
        /// The user info passed here becomes CurrentUserInfo, whose SchoolID and PersonID scope
        /// every formatted query below.
        /// </summary>
        public StudentInfoDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }


        /// <summary>
        /// Condition must start with "and"; start is an exclusive offset and end an inclusive
        /// bound, so start=20, end=40 returns rows 21 to 40.
        /// </summary>
        public DataSet GetStudentForWindows(string Condition,int start,int end)
        {
            // Format slots are not in argument order: {0} is SchoolID, {1}/{2} the page bounds,
            // {3} the Condition. Students with an empty or null name or status 'D' are skipped,
            // Sex becomes one of two display labels, and rows are numbered by StudentName.
            string SQL = string.Format(@"  
              select  StudentID,UserName,StudentName,Convert(varchar(10),Birthday,120) as Birthday
				,case when Sex='male' then '男' else '女' end as Sex
	            ,Gardian_Name,Gardian_Tel,Photo_Url
	            ,ROW_NUMBER() over (order by StudentName) as __rn
	         into #temp
             from  WX.dbo.Fenvobex_Student as a
             where StudentName!='' and StudentName is not null and a.StudentStatus<>'D'		
			 and ClientId='{0}' 
             {3}
			 
			 select * from #temp where __rn>{1} and __rn<={2}
			 select COUNT(1) from #temp
			 drop table #temp
                ", CurrentUserInfo.SchoolID, start, end, Condition);

            // Table 0 holds the page, table 1 the count of all matching rows in #temp.
            return SQLHelper.ExecuteDataset(SQL.ToString());
        }

        /// <summary>
        /// 分班学生列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetStudentForOverClass(int start, int end, string Condition, string OrderBy, string Range)
        {
            // Builds the class-roster report for the school's open non-common classes, with
            // attendance figures and the current person's reminder flags.
            StringBuilder sql = new StringBuilder();
            // Range ({5}) filters the base #temp rows before any figures are computed, while
            // Condition ({3}) filters #data afterwards, so it can test derived columns such as
            // AttendRate or SurplusNum; OrderBy ({4}) must be a valid non-empty ORDER BY list.
            // ClassNum uses the class's Class_Number when OriginalOrderID is null or 0, otherwise
            // the order detail's ClassNum. #attends counts, per class, the distinct attends that
            // have a rollcall; NamingNum counts rollcalls with OperationType 1 per enrollment TID.
            // AttendRate is NamingNum/AttendNum*100, e.g. 8 of 10 gives 80.00, and 100 when the
            // class has no attends; SurplusNum is ClassNum minus NamingNum, e.g. 20-8=12. Teacher
            // names per class are joined with commas by FOR XML PATH, and STUFF removes the
            // leading comma.
            sql.AppendFormat(@"  
	            declare @SchoolID varchar(50)='{0}' 
                declare @PersonID varchar(50)='{6}'    
	            --declare @BeginDate varchar(50)='{1}'
	            --declare @EndDate varchar(50)=DateAdd(day,1,'{2}')

	            select s.TID,c.StudentID,c.UserName as StudentUserName,c.StudentName
                     ,c.Gardian_Tel as ParentPhone,p.Class_ID as ClassID,p.Class_Name as ClassName
		             ,cp.RealName as ClassPaName,s.OverClassDate as EndDate
                     ,s.OriginalOrderID,s.StudyType,p.Class_Number
		             ,isnull((case when s.OriginalOrderID IS null or s.OriginalOrderID=0 then p.Class_Number
			            else d.ClassNum end ),0) as ClassNum
                     ,Convert(varchar(10),p.BeginDate,120) as ClassBeginDate
                     ,Convert(varchar(10),p.EndDate,120) as ClassEndDate
                     ,isnull(ms52.IsRemindContinue,0) as IsRemindContinue
                     ,isnull(ms52.IsRemindAdd,0) as IsRemindAdd
                     ,isnull(ms52.IsRemindNaming,0) as IsRemindNaming
	            into #temp 
                from WX.dbo.School_Class_Student as s
	            left join WSchool.dbo.MS52_PersonServer_Student as ms52 on s.TID=ms52.RelationID and ms52.IsDelete=0
					and ms52.PersonID=@PersonID
	            left join WX.dbo.Fenvobex_Student as c on s.StudentID=c.StudentID
	            left join WX.dbo.School_Class_Profile as p on s.Class_ID=p.Class_ID
	            left join IAS.dbo.Fenvobex_ContactPerson as cp on p.ClassPA=cp.ContactPersonId
	            left join WX.dbo.Student_Order_Dtl as d on s.OriginalOrderID=d.OrderID and s.Class_ID=d.ClassID
	            where s.IsDelete=0 and p.EndDate>GETDATE() and s.SchoolID=@SchoolID  and p.IsCommon=0
                    {5}                

                select ClassID,COUNT(1)  as AttendNum
				into #attends
		        from (
					select distinct r.ClassId,a.TID from WX.dbo.School_ClassAttends as a
					left join WX.dbo.School_Quick_Rollcall as r on Convert(varchar(50),a.TID)=r.AttendID
					where a.ClassID in (select distinct ClassID from #temp) and r.Id is not null
		        ) as t
		        group by t.ClassID
		        order by t.ClassID
		         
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
                     ,m.ParentPhone,m.ClassID,m.ClassName ,m.ClassPaName 
                     ,m.OriginalOrderID,m.StudyType,m.Class_Number ,m.ClassNum 
                     ,m.ClassBeginDate as BeginDate
                     ,m.ClassEndDate as EndDate
                   -- ,m.EndDate,Convert(varchar(10),d.NamingDate,120) as BeginDate 
                    ,t.TeacherName
		            ,ISNULL(n.NamingNum,0) as NamingNum,ClassNum-ISNULL(n.NamingNum,0) as SurplusNum
                    ,ISNULL(at.attendNum,0) as AttendNum
		            ,Convert(decimal(18,2),(case when ISNULL(at.attendNum,0)=0 then 1 else 
						Convert(decimal(18,2),ISNULL(n.NamingNum,0))/ISNULL(at.attendNum,0) end)*100) as AttendRate
                    ,ISNULL(i.InClassNum,0) as InClassNum
                    ,IsRemindContinue,IsRemindAdd,IsRemindNaming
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
		            select q.ModuleID,min(q.CreateDate) as NamingDate 
		            from WX.dbo.School_Quick_Rollcall as q
		            inner join #temp as t on q.ModuleID=t.TID  
		            where q.IsDelete=0 and q.OperationType=1
		            group by q.ModuleID
	            ) as d on m.TID=d.ModuleID
	            left join (
		            select q.ModuleID,count(q.CreateDate) as NamingNum 
		            from WX.dbo.School_Quick_Rollcall as q
		            inner join #temp as t on q.ModuleID=t.TID  
		            where q.IsDelete=0 and q.OperationType=1
		            group by q.ModuleID
	            ) as n on m.TID=n.ModuleID
                left join #attends as at on m.ClassID=at.ClassID
                left join #inclass as i on m.StudentID=i.StudentID

	--t.NamingNum desc
	            select * 
		            ,ROW_NUMBER() over (Order by {4}) as __rn
	            into #ready
	            from #data as t
	            where 1=1 {3}
	
	            select * from #ready where __rn>{1} and __rn<={2}
	            select COUNT(1) from #ready
	
                drop table #temp
                drop table #data
                drop table #ready
                drop table #teacher 
                drop table #attends
                drop table #inclass
                ", CurrentUserInfo.SchoolID, start, end, Condition, OrderBy, Range, CurrentUserInfo.PersonID);

            // Table 0 is the requested page from #ready, table 1 the total row count after
            // Condition.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }


        /// <summary>
        /// 学生列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetStudentList(int start,int end,string Condition,string OrderBy)
        {
            // Lists the school's active students (status 'A') with their class, course and class
            // PA names, credit total, face-feature count, last service date and account state.
            var sql = new StringBuilder();
            // #class holds each student's StudyType=1 enrollments in classes whose EndDate is
            // still ahead; three STUFF/FOR XML PATH subqueries turn it into distinct
            // comma-separated lists per student. AccountType compares the activation EndDate with
            // now and now+45 days: beyond 45 days, within them, past, or a fourth label when
            // EndDate is null or equals a boundary exactly. Age is FLOOR(days/365.25), so 3653
            // days gives 10, and 0 with no birthday. Condition ({3}) filters #temp before
            // numbering by OrderBy ({4}).
            sql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'   
                
                select s.StudentID,s.Class_ID as ClassID,p.Class_Name as ClassName
                ,p.ClassPA,cp.RealName as ClassPaName,c.CourseID,sc.CourseName
                into #class
                from WX.dbo.School_Class_Student as s
                left join WX.dbo.School_Class_Profile as p on s.Class_ID=p.Class_ID
                left join IAS.dbo.Fenvobex_ContactPerson as cp on p.ClassPA=cp.ContactPersonId
                left join WX.dbo.School_Class_Course as c on p.Class_ID=c.ClassID and c.SchoolID=s.SchoolID and c.IsDelete=0
                left join WX.dbo.School_Course as sc on c.CourseID=sc.CourseId 
                where s.SchoolID=@SchoolID and s.IsDelete=0 and s.StudyType=1
                and p.EndDate>GETDATE()

                select UserName,ClientId,s.StudentID,StudentName,Birthday,CONVERT(varchar(10),CreateTime,120) CreateTime,
	                c.ClassName,cn.CourseName,p.ClassPaName,p.ClassPa
	                ,Integral=(select ISNUll(SUM(integral),0) from WX.dbo.Fenvobex_Student_Credits_Log where userId=s.StudentID) 
	                ,(select COUNT(1) from WX.dbo.Fenvobex_FaceFeatures where StudentID=s.StudentID and IsDelete=0) as IsFeatures
	                ,ss.LastServerDate
	                ,t.EndDate
	                ,(case when t.EndDate>DATEADD(DAY,45,GETDATE()) then '使用中'
		                when t.EndDate>GETDATE() and t.EndDate<DATEADD(DAY,45,GETDATE()) then '即将过期'
		                when t.EndDate<GETDATE() then '已过期'
		                else '未激活'
		                End) as AccountType 
	                ,(case when s.Birthday is null then 0
		                else FLOOR(datediff(DY,s.Birthday,getdate())/365.25) end) as Age
                into #temp
                from WX.dbo.Fenvobex_Student s 
                left join (
	                select t.StudentID 
		                ,( STUFF(( 
			                select distinct ',' + ClassName 
			                from #class WHERE StudentID = t.StudentID
			                FOR XML PATH('')), 1, 1, '') )  as ClassName    
	                from #class as t
	                group by t.StudentID 
                ) as c on s.StudentID=c.StudentID
                left join (
	                select t.StudentID 
		                ,( STUFF(( 
			                select distinct ',' + CourseName 
			                from #class WHERE StudentID = t.StudentID
			                FOR XML PATH('')), 1, 1, '') )  as CourseName    
	                from #class as t
	                group by t.StudentID 
                ) as cn on s.StudentID=cn.StudentID
                left join (
	                select t.StudentID 
		                ,( STUFF(( 
			                select distinct ',' + ClassPa 
			                from #class WHERE StudentID = t.StudentID
			                FOR XML PATH('')), 1, 1, '') )  as ClassPa    
		                ,( STUFF(( 
			                select distinct ',' + ClassPaName 
			                from #class WHERE StudentID = t.StudentID
			                FOR XML PATH('')), 1, 1, '') )  as ClassPaName    
	                from #class as t
	                group by t.StudentID 
                ) as p on s.StudentID=p.StudentID
                left join (
		                select StudentID,Convert(varchar(16),MAX(LastUpdateDateTime),120) as LastServerDate
		                from WSchool.dbo.MS51_StudentServerLog where IsDelete=0 and SchoolID=@SchoolID
		                group by StudentID
                ) as ss on s.StudentID=ss.StudentID
                left join WX.dbo.School_AccountActivation as t on s.StudentID=t.PersonID and s.ClientId=t.SchoolID and t.IsDelete=0
                where s.ClientId =@SchoolID  and StudentStatus='A' 
                           
                --t.CreateTime desc
                select * 
                    ,ROW_NUMBER() over (order by {4}) as __rn
                into #ready
                from #temp as t
                where 1=1 {3}
 
                select * from #ready where __rn>{1} and __rn<={2}
    
                select COUNT(1) from #ready
    
                drop table #temp
                drop table #ready
                drop table #class
                ", CurrentUserInfo.SchoolID, start, end, Condition, OrderBy);

            // Returns the page and then the count of filtered rows.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }


        /// <summary>
        /// 获取学生详情基本信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetStudentInfo(int start, int end, string Condition)
        {
            // Returns a student's profile columns paged by CreateTime; Condition usually narrows
            // it to one StudentID.
            var sql = new StringBuilder();
            // ABO is always returned as null, Address comes from Student_Addr1, and WeChatNo is
            // read from the QQ column; Condition ({3}) is appended after the ClientId test.
            sql.AppendFormat(@"  
	            select StudentID,StudentName,UserName,[Password]
				    ,(case when Sex='male' then '男' else '女' end) as Sex
				    ,a.Gardian_Name,a.Gardian_Tel,a.Birthday,null as ABO
				    ,Student_Addr1 as [Address]--,a.Address_Country,a.Address_Province,a.Address_City,a.Address_District
				    ,a.Study_School_Name,Emails as Email,QQ as WeChatNo,a.My_Hobby
				    ,Photo_Url 
				    ,ROW_NUMBER() over (Order by a.CreateTime) as __rn
			    into #temp
			    from WX.dbo.Fenvobex_Student as a
			    where 1=1 and a.ClientId='{0}' {3}
			
			    select * from #temp where __rn>{1} and __rn<={2}
			    select count(1) from #temp
			    drop table #temp
                ", CurrentUserInfo.SchoolID, start, end,Condition);

            // Table 0 is the page of profiles, table 1 their total.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// 获取学生班级信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetStudentClass(string StudentID, string Condition)
        {
            // Splits one student's enrollments in active, undeleted classes into current and
            // history tables.
            var sql = new StringBuilder();
            // IsHistory is 0 only when the class EndDate is still ahead and StudyType is 1; every
            // other enrollment, including StudyType values other than 1, counts as history. The
            // WHERE tests on p drop rows that have no matching class profile.
            sql.AppendFormat(@"   
                select a.TID,a.Class_ID,a.StudentID,a.StudyType 
	                ,p.Class_Name,p.Photo_Url
                    ,(case when p.EndDate>GETDATE() and a.StudyType=1 then 0
						else 1 end) as IsHistory
                into #temp
                from WX.dbo.School_Class_Student as a
                left join WX.dbo.School_Class_Profile as p on a.Class_ID=p.Class_ID
                where a.IsDelete=0 and p.Class_Status='on' and p.IsDelete=0 
					--and p.EndDate>=GETDATE() 
                    and a.SchoolID='{0}' and a.StudentID='{1}' 
                    {2}

                select * from #temp where IsHistory=0
                select * from #temp where IsHistory=1

                drop table #temp 
                ", CurrentUserInfo.SchoolID, EscapeSqlText(StudentID),Condition);

            // Table 0 holds current classes, table 1 history classes.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// 获取学生学习状况
        /// </summary>
        /// <returns></returns>
        public DataSet GetStudentStudyInfo(string StudentID)
        {
            // Gathers one student's product, order, credit and report statistics in a single batch
            // of four result tables.
            var sql = new StringBuilder();
            // Table 0 counts products with UseTime past ('over') versus still ahead ('using'),
            // defaulting each to 0. Table 1 counts and sums the student's orders of the four
            // listed types; because it groups by StudentID it has no row when there are no such
            // orders. Table 2 sums credits, skipping logs whose prizeStatus is the unprocessed
            // value (null counts as processed), with CashCount counting redemption entries; it
            // also has no row without credit logs. #temp unions nine record tables, keeping only
            // class homework records (HomeworkId not -1) with a non-zero score or rate. Likes are
            // matched to reports by comparing ids as varchar(50) plus the ReType name, and table 3
            // returns ReportNum and LaudNum.
            sql.AppendFormat(@"   
                 declare @StudentID varchar(50)='{0}'
 
                 select resType,COUNT(1) as Num 
                 into #res
                 from (
	                 select * 
		                ,case when UseTime<GETDATE() then 'over' else 'using' end as resType
	                 from WX.dbo.tbl_Product_Student
	                 where StudentID=@StudentID
                 ) as a
                 group by a.resType

                 select ISNULL((select Num from #res where resType='using'),0) as UseNum
	                ,ISNULL((select Num from #res where resType='over'),0) as OverNum
 
                 select COUNT(1) as OrderNum,SUM(ReceivableAmount) as OrderAmount 
                 from WX.dbo.Student_Order
                 where StudentID=@StudentID and OrderType in ('报名','拓课','升班','续班')
                 group by StudentID
 
                 select SumScore 
	                ,isnull(( select COUNT(1) from WX.dbo.Fenvobex_Student_Credits_Log
		                where userId=@StudentID
		                and operate like '%兑换%'),0) as CashCount
                 from (
	                 select userId,SUM(integral) as SumScore 
	                 from WX.dbo.Fenvobex_Student_Credits_Log
	                 where userId=@StudentID and isnull(prizeStatus,'已处理')<>'未处理'
	                 group by userId
                 ) as t
   
                select * into #temp from (
	                select   StudentId,a.ReportId,'SQ_Course_Learning_Report' as ReType 
	                from WX.dbo.SQ_Course_Learning_Report as a 
	                where a.ClassId is not null and a.HomeworkId<>-1 
		                and a.StudentId=@StudentID  
		                and (isnull(a.SpokenScore,0)+isnull(a.TestScore,0))<>0 
	                union all
	                select a.StudentId,a.RecordID as ReportId,'Math_Test_Record' as ReType 
	                from  WX.dbo.Math_Test_Record as a 
	                where ClassId is not null and HomeworkId<>-1 
		                and a.StudentId=@StudentID  
		                and isnull(a.TestScore,0)<>0
	                union all
	                select a.StudentId,a.RecordID as ReportId,'CMS_S_HandQuick_Test_Record' as ReType
	                from  WX.dbo.CMS_S_HandQuick_Test_Record as a 
	                where ClassId is not null and HomeworkId<>-1 
		                and a.StudentId=@StudentID 
		                and isnull(a.CorrectRate,0)<>0
	                union all
	                select a.StudentId,a.RecordID as ReportId,'CMS_S_AbelChinese_TestRecord' as ReType  
	                from  WX.dbo.CMS_S_AbelChinese_TestRecord as a      
	                where ClassId is not null and HomeworkId<>-1  
		                and a.StudentId=@StudentID  
		                and isnull(a.CorrectRate,0)<>0
	                union all
	                select a.StudentId,a.Id as ReportId,'Assess_Test_Record' as ReType  
	                from  WX.dbo.Assess_Test_Record  as a 
	                where ClassId is not null and HomeworkId<>-1 
		                and a.StudentId=@StudentID  
		                and isnull(a.BiShiScore,0)<>0
	                union all
	                select a.StudentId,a.RecordID as ReportId,'CMS_S_SmallWorldChinese_TestRecord' as ReType 
	                from  WX.dbo.CMS_S_SmallWorldChinese_TestRecord  as a  
	                where  ClassId is not null and HomeworkId<>-1    
		                and a.StudentId=@StudentID 
		                and isnull(a.CorrectRate,0)<>0
	                union all
	                select a.StudentId as CreateDate,a.RecordID as ReportId,'CMS_S_YOYO_Learning_Record' as ReType
	                from  WX.dbo.CMS_S_YOYO_Learning_Record as a    
	                where ClassId is not null and HomeworkId<>-1   
		                and a.StudentId=@StudentID 
		                and (isnull(a.OralScore,0)+isnull(a.TestScore,0))<>0
                    union all
	                select a.StudentId,a.RecordID as ReportId,'CMS_S_AbbyProgramming_LearningRecord' as ReType 
	                from WX.dbo.CMS_S_AbbyProgramming_LearningRecord as a   
	                where ClassId is not null and HomeworkId<>-1    
		                and a.StudentId=@StudentID
		                and (isnull(a.CorrectRate,0))<>0
	                union all
	                select a.StudentId,a.RecordID as ReportId,'CMS_S_Art_TestRecord' as ReType 
	                from WX.dbo.CMS_S_Art_TestRecord as a   
	                where ClassId is not null and HomeworkId<>-1  
		                and a.StudentId=@StudentID
		                and (isnull(a.CorrectRate,0))<>0        
                ) as t

                select a.*,d.TID 
                into #laud
                from #temp as a
               inner join WSchool.dbo.MS33_DoLaud as d on convert(varchar(50),a.ReportId)=convert(varchar(50),d.RecordID) and a.ReType=d.RType and d.IsDelete=0

                select (select COUNT(1) from #temp) as ReportNum
	                ,(select COUNT(1) from #laud) as LaudNum
	
                drop table #laud
                drop table #temp
                drop table #res

                ", EscapeSqlText(StudentID));

            // StudentID is quote-escaped, so the value stays inside the @StudentID literal.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// 基本考勤信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetStudentBaseAttendInfo(string StudentID,string ClassID)
        {
            // Summarises one student's use of lessons in one class, both as lesson counts and
            // scaled into periods.
            var sql = new StringBuilder();
            // @NumberRate is ClassPeriod/Class_Number with integer division, raised to 1 when the
            // quotient is 0: 40/20 gives 2, 10/20 gives 1; it stays 0 when no class row matches.
            // #naming counts rollcalls by OperationType and AttendType, with no attend row treated
            // as AttendType 0. AttendNum is type 1 with AttendType 0, AddClassNum type 1 with
            // AttendType 1, LeaveNum types 2 and 3, OutNum type 0. SurplusNum =
            // ClassNum-AttendNum-AddClassNum, e.g. 20-8-2=10; with rate 2 UsedPeriod and
            // SurplusPeriod are both 20. Table 0 gives used/surplus, table 1 the full breakdown,
            // one row per matching enrollment.
            sql.AppendFormat(@"   
                declare @ClassID int={0}
	            declare @StudentID varchar(50)='{1}'
	            declare @NumberRate int=0
	            select @NumberRate=(case when ISNULL(p.ClassPeriod,1)/ISNULL(p.Class_Number,1)=0 then 1
			            else ISNULL(p.ClassPeriod,1)/ISNULL(p.Class_Number,1) end)
	            from WX.dbo.School_Class_Profile as p
	            where p.Class_ID=@ClassID
	
	            select q.OperationType,isnull(c.AttendType,0) as AttendType,COUNT(1) as AttendNum 
                into #naming
                from WX.dbo.School_Quick_Rollcall as q  
                left join WX.dbo.School_ClassAttends as c on q.AttendID=c.TID and c.IsDelete=0
                where q.StudentId=@StudentID
	                        and q.ClassId=@ClassID and q.IsDelete=0
                group by OperationType,c.AttendType

                select isnull(t.ClassNum,0) as ClassNum,ISNULL(t.AttendNum,0) as AttendNum,ISNULL(t.AddClassNum,0) as AddClassNum
                    ,ISNULL(t.LeaveNum,0) as LeaveNum,ISNULL(t.OutNum,0) as OutNum
                    ,isnull(t.ClassNum,0)-ISNULL(t.AttendNum,0)-ISNULL(t.AddClassNum,0) as SurplusNum
                into #base
                from (
                    select s.* 
                        ,isnull((Select sum(AttendNum) from #naming where OperationType=1 and AttendType=0),0) as AttendNum
                        ,isnull((Select sum(AttendNum) from #naming where OperationType=1 and AttendType=1),0) as AddClassNum
                        ,isnull((Select sum(AttendNum) from #naming where OperationType in (2,3)),0) as LeaveNum
                        ,isnull((Select sum(AttendNum) from #naming where OperationType=0),0) as OutNum
                    from WX.dbo.School_Class_Student as s
                    left join WX.dbo.School_Class_Profile as p on s.Class_ID=p.Class_ID
                    left join WX.dbo.Student_Order_Dtl as d on s.OriginalOrderID=d.OrderID 
                    where s.StudentID=@StudentID and s.Class_ID=@ClassID
                    and s.IsDelete=0
                ) as t
    
                select (AttendNum+AddClassNum) as UsedNum,SurplusNum
		            ,(AttendNum+AddClassNum)*@NumberRate as UsedPeriod,SurplusNum*@NumberRate as SurplusPeriod 
	            from #base
	
	            select ClassNum,AttendNum,AddClassNum,LeaveNum,OutNum,SurplusNum 
		            ,ClassNum*@NumberRate as ClassPeriod,AttendNum*@NumberRate as AttendPeriod,AddClassNum*@NumberRate as AddPeriod
		            ,LeaveNum*@NumberRate as LeavePeriod,OutNum*@NumberRate as OutPeriod,SurplusNum*@NumberRate as SurplusPeriod
	            from #base
	
                drop table #naming 
	            drop table #base 
	
                ", ToSqlInt(ClassID), EscapeSqlText(StudentID));

            // ClassID goes through ToSqlInt, so a non-numeric value queries class 0; StudentID is
            // quote-escaped for the literal.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        
        /// <summary>
        /// 导出学生详情基本信息
        /// </summary>
        /// <returns></returns>
        public DataSet ExportStudentByClassID(string ClassID)
        {
            // Export rows for a class's StudyType=1, undeleted enrollments, with guardian details
            // and the recommender from the enrollment's original order.
            var sql = new StringBuilder();
            // Age uses the same FLOOR(days/365.25) rule as GetStudentList and is 0 without a
            // birthday; students without an order or recommender still appear, with null
            // recommender columns.
            sql.AppendFormat(@"   
               
                select s.StudentName,s.UserName,s.Password,s.Gardian_Name,s.Gardian_Tel,s.Gardian2_Name,s.Gardian2_Tel
	                ,Convert(varchar(10),s.Birthday,120) as Birthday,(case when s.Sex='male' then '男' else '女' end) as Sex
	                ,(case when s.Birthday is null then 0
	                    else FLOOR(datediff(DY,s.Birthday,getdate())/365.25) end) as Age
	                ,o.RecommendPersonID,p.RealName as RecommendPersonName
                from WX.dbo.School_Class_Student as a
                left join WX.dbo.Fenvobex_Student as s on a.StudentID=s.StudentID
                left join WX.dbo.Student_Order as o on a.OriginalOrderID=o.OrderID
                left join IAS.dbo.Fenvobex_ContactPerson as p on o.RecommendPersonID=p.ContactPersonId
                where a.IsDelete=0 and a.StudyType=1
                and a.Class_ID={0}

                ",ToSqlInt(ClassID));

            // A ClassID that fails to parse becomes 0 and matches that class id.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// 学生动态
        /// </summary>
        /// <param name="StudentID"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataSet GetServerLog(string StudentID,string Condition, int start, int end)
        {
            // Pages one student's service logs newest first; #all keeps just the page so images
            // and files are fetched only for those logs. LogID is compared with TID converted to
            // varchar(50). Slots {2}/{3} are start/end and {4} is Condition, appended to the log
            // filter. The log and attachment tables are not database-qualified, so they resolve in
            // the connection's default database.
            string sql = string.Format(@"  
                declare @SchoolID varchar(50)='{0}'
				declare @StudentID varchar(50)='{1}'
                     
                select a.TID,a.Title,a.Content,a.IsImportant
	                ,Convert(varchar(16),a.LastUpdateDateTime,120) as LastUpdateDateTime
	                ,Convert(varchar(10),a.LastUpdateDateTime,120) as TitleDate
	                ,a.PersonID,p.RealName as PersonName
                    ,ROW_NUMBER() over (Order by a.LastUpdateDateTime desc) as __rn
	            into #ready
                from MS51_StudentServerLog as a
                left join IAS.dbo.Fenvobex_ContactPerson as p on a.PersonID=p.ContactPersonId
                where a.IsDelete=0 and a.SchoolID=@SchoolID and a.StudentID=@StudentID  {4}

                select * into #all from #ready where __rn>{2} and __rn<={3}
                select * from #all
                
               select a.TID,a.LogID,a.ImgUrl from TS51_01_StudentServerLog_Img as a
                where a.IsDelete=0  and a.LogID in (select Convert(varchar(50),TID) from #all)
 
                select a.TID,a.LogID,a.FilesUrl from TS51_02_StudentServerLog_Files as a
                where a.IsDelete=0  and a.LogID in (select Convert(varchar(50),TID) from #all)

                select count(1) from #ready
 
                drop table #all
                drop table #ready
                ", CurrentUserInfo.SchoolID,EscapeSqlText(StudentID) ,start, end, Condition);

            // Tables in order: log page, its images, its files, then the total log count.
            return SQLHelper.ExecuteDataset(sql);
        }


        /// <summary>
        /// 班级动态发布人 列表
        /// </summary>
        /// <param name="StudentID"></param>
        /// <param name="Condition"></param>
        /// <returns></returns>
        public DataSet GetServerPersonList(string StudentID,string Condition)
        {
          // Lists distinct people linked to a student: the ClassPA of each class the student is
          // enrolled in, plus everyone who posted an undeleted service log for the student, with
          // their RealName. Condition ({1}) is appended after "where 1=1" and can refer to
          // PersonID or cp columns.
          string  sql= string.Format(@"    
                 declare @StudentID varchar(50)='{0}'
                 select distinct  PersonID,cp.RealName
	             from (
					 select p.ClassPA as PersonID
					 from WX.dbo.School_Class_Student as a 
					 left join WX.dbo.School_Class_Profile as p on a.Class_ID=p.Class_ID 
					 where a.StudentID=@StudentID and p.ClassPA is not null
					 union all
					 select PersonID from Wschool.dbo.MS51_StudentServerLog as a
					 where a.IsDelete=0 and a.StudentID=@StudentID
                 ) as t
                 left join IAS.dbo.Fenvobex_ContactPerson as cp on t.PersonID=cp.ContactPersonId
                 where 1=1
                  {1}  
            ", EscapeSqlText(StudentID),Condition);

            // Returns one table of PersonID and RealName pairs.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }


        /// <summary>
        /// 获取学生动态详情
        /// </summary>
        /// <param name="LogID"></param>
        /// <returns></returns>
        public DataSet GetServerLogDetail(string LogID)
        {
            // Loads one log with its images and files as three tables; the log row is read
            // whatever its IsDelete value, while images and files skip deleted rows. @LogID is a
            // varchar compared with TID, so a non-numeric id can fail when the statement runs.
            string sql = string.Format(@"    
                declare @LogID varchar(50)='{0}'
                
                select a.TID, a.Title, a.Content, a.IsImportant 
                    , p.RealName as PersonName
                from MS51_StudentServerLog as a
                left join IAS.dbo.Fenvobex_ContactPerson as p on a.PersonID= p.ContactPersonId
                where a.TID= @LogID
                order by a.LastUpdateDateTime desc


                select a.TID, a.LogID, a.ImgUrl from TS51_01_StudentServerLog_Img as a
                where a.IsDelete= 0 and a.LogID= @LogID


                select a.TID, a.LogID, a.FilesUrl from TS51_02_StudentServerLog_Files as a
                where a.IsDelete= 0 and a.LogID= @LogID
            ", EscapeSqlText(LogID));

            // LogID is quote-escaped before being formatted into the literal.
            return SQLHelper.ExecuteDataset(sql);
        }


        /// <summary>
        /// 获取班级课程顾问
        /// </summary>
        /// <param name="Condition"></param>
        /// <returns></returns>
        public DataSet GetClassPaList(string Condition)
        {
            // Lists contact persons of the current school whose AccountStatus is 'on', with
            // Condition appended to narrow the list.
            string sql = string.Format(@"     
                
                select ContactPersonId as PersonID,Username,RealName as PersonName 
                from IAS.dbo.Fenvobex_ContactPerson as p 
                where p.AccountStatus='on' and p.ClientId='{0}'
                    {1}
 
            ", CurrentUserInfo.SchoolID, Condition);

            // Returns a single table of PersonID, Username and PersonName.
            return SQLHelper.ExecuteDataset(sql);
        }



        /// <summary>
        /// 学生列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetStuList(int start, int end, string Condition, string OrderBy)
        {
            // Lists the school's active students with credits, latest capital balance, activation
            // and renewal info, and class and course names for the page.
            var sql = new StringBuilder();
            // #score sums credit logs per student; #capital keeps each student's newest undeleted
            // MS28 row (rn=1 by CreateDateTime desc), so AcAmount is 0 when none exists. Age here
            // is DATEDIFF(YEAR), which counts year boundaries, so someone born at the end of one
            // year is 1 early in the next, unlike the 365.25 rule elsewhere. Condition ({3})
            // filters before numbering by OrderBy ({4}); #show holds only the page, so class and
            // course names are joined only for its students. Results: page ordered by rn, filtered
            // total, and SumAcAmount over all filtered rows, not just the page.
            sql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'   
                
                select StudentID 
			    into #student
			    from WX.dbo.Fenvobex_Student as t
			    where ClientId =@SchoolID  and StudentStatus='A'
			
			    select userId as StudentID,SUM(integral) as Integral
			    into #score
		        from WX.dbo.Fenvobex_Student_Credits_Log 
		        where userId  in (Select StudentID from #student) group by userId
			 
			    select * 
	            into #capital
	            from (
		            select StudentID,surplusAmount 
			            ,ROW_NUMBER() over (partition by StudentID order by CreateDateTime desc) as rn
		            from WSchool.dbo.MS28_StudentCapital as a
		            where a.IsDelete=0 and a.StudentID in (Select StudentID from #student)
	            ) as t where t.rn=1

	            --CreateTime desc
	            select * 
				    ,ROW_NUMBER() over (Order by {4}) as rn
			    into #temp
	            from (
				    select
					    t.StudentID,t.UserName,t.StudentName,ISNULL(c.Integral,0) as Integral
					    ,case when t.Birthday='' or t.Birthday is null then 0 
						    else DATEDIFF(YEAR,t.Birthday,GETDATE()) end as Age
					    ,Convert(decimal(18,2),ISNULL(p.surplusAmount,0)) as AcAmount
					    ,CONVERT(varchar(16),CreateTime,120) CreateTime 
					    ,(case when IsActivation='1' then '已激活' else '未激活'End) as AccountType 
					    ,(select COUNT(1) from WX.dbo.Fenvobex_FaceFeatures where StudentID=t.StudentID and IsDelete=0) as IsFeatures
					    ,ActivateEndDate,IsActivation 
					    ,r.IsRenew,CONVERT(varchar(16),r.ThisPayDate,120) as ThisPayDate,CONVERT(varchar(10),r.NextPayDate,120) as NextPayDate 
                        ,r.TID as ActivateID 
                        ,(case when r.IsRenew=1 then '开启' else '关闭' End) as IsRenewName 
                        ,(case when t.IsFormal=1 then '正式' else '非正式' End) as IsFormalName 
				    from WX.dbo.Fenvobex_Student as t
				    inner join #student as s on t.StudentID=s.StudentID
				    left join #score as c on t.StudentID=c.StudentID
				    left join #capital as p on t.StudentID=p.StudentID
				    left join MS62_Person_Resources as r on t.StudentID=r.PersonID and r.IsDelete=0 and r.PType='学生会员'
					    and r.SchoolID=@SchoolID
			    ) as t where 1=1 {3}
			
			    select * into #show from #temp where rn>{1} and rn<={2}
			 
	            select distinct c.Class_Name,StudentID 
	            into #class
	            from WX.dbo.School_Class_Student cs 
	            inner join WX.dbo.School_Class_Profile c on c.Class_ID=cs.Class_ID
	            where cs.IsDelete=0 and cs.StudyType=1 
		            and cs.StudentID in (Select StudentID from #show)
	        
	            select distinct cs.StudentID, co.CourseName 
	            into #course
	            from WX.dbo.School_Class_Student cs 
	            inner join WX.dbo.School_Class_Profile c on c.Class_ID=cs.Class_ID
	            left join WX.dbo.School_Class_Course as sc on sc.ClassID=c.Class_ID  
	            inner join WX.dbo.School_Course co on co.CourseId=sc.CourseId 
	            where cs.IsDelete=0 and cs.StudyType=1 and sc.IsDelete=0
		            and cs.StudentID in (Select StudentID from #show)
	         
	            select t.*,c.Class_Name as ClassName,u.CourseName 
	            from #show as t
	            left join (
		            SELECT StudentID 
                        ,( STUFF(( 
                            select ',' + Class_Name 
                            from #class WHERE StudentID = c.StudentID
                            FOR XML PATH('')), 1, 1, '') )  as Class_Name       
                    FROM #class as c
                    GROUP BY StudentID 
	            ) as c on t.StudentID=c.StudentID
	            left join (
		            SELECT StudentID 
                        ,( STUFF(( 
                            select ',' + CourseName 
                            from #course WHERE StudentID = c.StudentID
                            FOR XML PATH('')), 1, 1, '') )  as CourseName       
                    FROM #course as c
                    GROUP BY StudentID 
	            ) as u on t.StudentID=u.StudentID 
                order by rn
	        
	            select COUNT(1) from #temp
	            select Convert(decimal(18,2),isnull(SUM(AcAmount),0)) as SumAcAmount from #temp
	        
	            drop table #capital
                drop table #class
                drop table #course
                drop table #temp 
                drop table #score
                drop table #show
                drop table #student
	        
                ", CurrentUserInfo.SchoolID, start, end, Condition, OrderBy);

            // Tables: page with ClassName and CourseName, total count, then the balance sum.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }


        /// <summary>
        /// 删除学生
        /// </summary>
        /// <param name="StudentID"></param>
        public void DeleteStuInfo(string StudentID,IDbTransaction pTran)
        {
            // Soft delete: status 'D' hides the student from the 'A'-only lists and from
            // GetStudentForWindows, and every enrollment row gets IsDelete=1. Both updates run as
            // one batch.
            string SQL = @"
                 update WX.dbo.Fenvobex_Student set StudentStatus='D' where StudentID=@StudentID
                 update WX.dbo.School_Class_Student set IsDelete=1 where StudentID=@StudentID
            ";
            // StudentID is passed as a parameter, so it needs no escaping here.
            SqlParameter[] cmdParms = new SqlParameter[] {
                new SqlParameter("@StudentID",StudentID)
             };

            // With a caller transaction the updates commit or roll back with that transaction;
            // pTran must be a SqlTransaction or the cast throws InvalidCastException.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, SQL.ToString(), cmdParms);
            }
            else
            {
                // Without a transaction the batch runs through SQLHelper's own connection
                // handling.
                SQLHelper.ExecuteNonQuery(CommandType.Text, SQL.ToString(), cmdParms);
            }
        }

        /// <summary>
        /// Makes text usable inside a single-quoted T-SQL literal by doubling each quote, e.g.
        /// O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Null stays null, and string.Format writes a null argument as empty text, giving the
            // literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Turns a class id string into an int to be formatted into the SQL.
        /// </summary>
        private static int ToSqlInt(string value)
        {
            int result;
            // Null, non-numeric or out-of-range input makes TryParse fail and leave result at 0,
            // so such ids become class 0 instead of throwing.
            int.TryParse(value, out result);
            return result;
        }

    }
}
