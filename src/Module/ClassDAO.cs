/*
 * Builds and runs T-SQL batches that read classes, courses, teachers, enrollments and class
 * products (packages) for the current user's school, and one update that marks a product deleted.
 * Each query method fills a StringBuilder through AppendFormat, placing the school or person from
 * CurrentUserInfo and the caller's values directly into the text, then hands the whole batch to
 * SQLHelper. The two private helpers shape caller values first: EscapeSql doubles quotes for
 * values that sit inside quoted literals, and ToIdList rebuilds an integer IN list. The listing
 * queries share one pattern: they stage rows in temp tables, join comma-joined names back, number
 * rows with ROW_NUMBER, return one page and then a total count, and drop the temp tables.
 */
using MELNOTIX.ZENVARIX.DAL.Base;
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

using DALMERO.Infrastructure.Utility.App;
using DALMERO.Utility;
namespace DALMERO.DAL.Module
{
    /// <summary>
    /// Declares no fields of its own. The queries read only CurrentUserInfo, using SchoolID to
    /// scope the selects and PersonID to stamp the delete. Because the SQL text is built by
    /// AppendFormat, any literal brace added to a query would need doubling.
    /// </summary>
    public class ClassDAO : BaseReportDAO
    {
        public ClassDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }

        /// <summary>
        /// Doubles every single quote so a value placed between quotes in the SQL text stays one
        /// literal: O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Null stays null. string.Format writes a null argument as an empty string, so the
            // quoted placeholder then becomes ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Normalizes a comma-separated ID list for an IN clause by parsing each entry as an int
        /// and rebuilding the text. Trace: "('3', 7)" is trimmed and loses its outer parentheses to
        /// give "'3', 7". That splits into "'3'" and " 7", each piece drops its spaces and single
        /// quotes, they parse to 3 and 7, and the result is "(3,7)".
        /// </summary>
        private static string ToIdList(string ids)
        {
            string inner = ids.Trim();
            // Only a matching outer pair is stripped, so callers may pass either "(1,2)" or "1,2".
            // A null argument fails at Trim with NullReferenceException.
            if (inner.StartsWith("(") && inner.EndsWith(")"))
            {
                inner = inner.Substring(1, inner.Length - 2);
            }
            // int.Parse throws FormatException for an empty piece, such as the one in "1,,2" or in
            // "()", and OverflowException past the Int32 range. Each surviving entry is rewritten
            // as the canonical invariant form of its number.
            var values = inner.Split(',')
                .Select(s => int.Parse(s.Trim().Trim('\'').Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            // The output always carries its own parentheses, which is why the SQL that uses it
            // writes "in {0}" with none around the placeholder.
            return "(" + string.Join(",", values) + ")";
        }

        /// <summary>
        ///  选择课程列表
        /// </summary>
        public DataSet GetCourseType()
        {
            StringBuilder sql = new StringBuilder();
            // Returns the current school's course types as Key/Value rows. SchoolID sits inside
            // quotes, so the comparison is against a string literal.
            sql.AppendFormat(@"  
               select TypeID as [Key],TypeName as Value from WX.dbo.School_Course_Type
                where SchoolID='{0}' 
            ", CurrentUserInfo.SchoolID);

            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        ///  选择班级类型
        /// </summary>
        public DataSet GetClassType()
        {
            StringBuilder sql = new StringBuilder();
            // Same Key/Value shape as GetCourseType, read from the class profile types of the
            // current school.
            sql.AppendFormat(@"   
                select TypeID as [Key],TypeName as Value from WX.dbo.School_Class_Profile_Type
                where SchoolID='{0}'
            ", CurrentUserInfo.SchoolID);

            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        ///  获取班级基础信息
        /// </summary>
        public DataSet GetClassBaseInfo(string ClassID)
        {
            StringBuilder sql = new StringBuilder();
            // ClassID is parsed to an int and written back in invariant form, so a non-numeric or
            // out-of-range ID throws before any SQL runs. The batch stages the class's courses,
            // online series and non-replenish teachers in temp tables, then joins each back as one
            // comma-joined string. For courses A and B, FOR XML PATH('') yields ",A,B", and
            // STUFF(...,1,1,'') drops the leading comma to give "A,B". StudentNum counts distinct
            // students with IsDelete=0 and StudyType=1.
            sql.AppendFormat(@"   
			    declare @ClassID int={0}

                select a.ClassID,c.CourseName 
			    into #course
                from WX.dbo.School_Class_Course as a 
                left join WX.dbo.School_Course as c on c.CourseID=a.CourseId
                where a.IsDelete=0 and a.ClassID=@ClassID
            
                select c.Class_ID as ClassID,sc.SeriesName 
                into #series
                from WX.dbo.School_Class_Profile as c
                left join WX.dbo.School_Class_Course_Selected as s on c.Class_ID=s.Class_Id
                left join WX.dbo.CMS_S_Series as sc on s.Course_Id=sc.SeriesID
                where c.Class_ID=@ClassID  
            
                 select c.ClassID as ClassID,p.RealName as TeacherName 
                into #teacher
                from WX.dbo.School_Class_Teacher as c
                left join IAS.dbo.Fenvobex_ContactPerson as p on c.TeacherID=p.ContactPersonId 
                where c.IsDelete=0 and c.IsReplenish=0 and c.ClassID=@ClassID 

             select c.Class_Name,Convert(varchar(10),c.BeginDate,120) as BeginDate
	                ,Convert(varchar(10),c.EndDate,120) as EndDate,isnull(c.Class_Number,0) as Class_Number
	                ,isnull(c.Class_Capacity,0) as Class_Capacity,c.CourseID,isnull(a.CourseName,'') as CourseName,isnull(t.TypeName,'') as TypeName
	                ,isnull(sc.SeriesName,'') as CourseNameOnLine
	                ,c.Photo_Url as BLOG_URL,isnull(c.ClassPeriod,0) as ClassPeriod
	                ,p.RealName as ClassPAName,te.TeacherName ,Convert(decimal(18,2),isnull(c.Class_Price,0)) as ClassPrice
                    ,isnull(
					    (select COUNT(distinct StudentID) 
					    from WX.dbo.School_Class_Student as aa where aa.IsDelete=0 and aa.StudyType=1
					    and Class_ID=c.Class_ID),0) as StudentNum
                from WX.dbo.School_Class_Profile as c
                left join (
				    select ClassID,(STUFF((select ',' + CourseName from #course WHERE ClassID = c.ClassID
                        FOR XML PATH('')), 1, 1, '')) as CourseName from #course as c group by ClassID
			    ) as a on c.Class_ID=a.ClassID
                left join WX.dbo.School_Class_Profile_Type as t on c.Class_Type=t.TypeID and c.School_ID=t.SchoolID
                left join WX.dbo.School_Class_Course_Selected as s on c.Class_ID=s.Class_Id
                left join IAS.dbo.Fenvobex_ContactPerson as p on c.ClassPA=p.ContactPersonId
                left join (
				    select ClassID,(STUFF((select ',' + SeriesName from #series WHERE ClassID = c.ClassID
                        FOR XML PATH('')), 1, 1, '')) as SeriesName from #series as c group by ClassID
			    ) as sc on c.Class_ID=sc.ClassID
			    left join (
				    select ClassID,(STUFF((select ',' + TeacherName from #teacher WHERE ClassID = c.ClassID
                        FOR XML PATH('')), 1, 1, '')) as TeacherName from #teacher as c group by ClassID
			    ) as te on c.Class_ID=te.ClassID
                where c.Class_ID=@ClassID 

                drop table #course
                drop table #series
			    drop table #teacher 
            ", int.Parse(ClassID, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));

            // SELECT INTO and DROP produce no rows, so the batch's only result set is the final
            // detail select. It is empty when no class has that ID.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        ///  获取班级列表
        /// </summary>
        public DataSet GetClassListForChoose(int start, int end, string Condition)
        {
            // Condition is appended after "where 1=1" in the select that fills #ready, so it must
            // start with "and". It may reference the aliases c (#class), s (#student) and n
            // (#naming), but not computed output columns such as SurplusMoney.
            StringBuilder sql = new StringBuilder();
            // #teacher and #course keep only classes that have at least one student row with
            // IsDelete=0 and StudyType=1. A class without such students still appears through
            // #class, but its teacher and course columns are null. #class holds the school's
            // classes that are neither invalid nor deleted, and #student counts distinct active
            // students. #naming counts distinct combinations of class, roll-call date and DoType,
            // so repeated roll-call rows with the same DoType on one day count once.
            sql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'
	
                select a.ClassID,a.TeacherID,p.RealName as TeacherName
				into #teacher
				from School_Class_Teacher as a 
				left join IAS.dbo.Fenvobex_ContactPerson as p on a.TeacherID=p.ContactPersonId
				where a.SchoolID=@SchoolID and a.IsDelete=0
				and a.ClassID in (
					select ClassID from School_Class_Student as c where c.IsDelete=0 and c.StudyType=1
						and c.SchoolID=@SchoolID)
						
				select a.ClassID,Convert(varchar(10),a.CourseID) as CourseID,p.CourseName as CourseName
					,Convert(varchar(10),t.TypeID) as CourseTypeID,t.TypeName as CourseTypeName
				into #course
				from School_Class_Course as a 
				left join School_Course as p on a.CourseID=p.CourseId and a.SchoolID=p.SchoolId
				left join School_Course_Type as t on p.TypeID=t.TypeID and a.SchoolID=t.SchoolID
				where a.SchoolID=@SchoolID and a.IsDelete=0
				and a.ClassID in (
					select ClassID from School_Class_Student as c where c.IsDelete=0 and c.StudyType=1
						 and c.SchoolID=@SchoolID)

	           select p.Class_ID as ClassID,p.Class_Name as ClassName,p.Class_Type as ClassTypeID,pt.TypeName as ClassTypeName 
		            ,isnull(p.Class_Capacity,0) as ClassCapacity,t.TeacherName as TeacherName,t.TeacherID
		            ,CONVERT(varchar(10),p.BeginDate,120) as BeginDate,CONVERT(varchar(10),p.EndDate,120) as EndDate
		            ,isnull(p.Class_Price,0) as ClassPrice,dbo.F_GetClassOpenState(p.Class_ID) as OpenStatus
		            ,isnull(p.Class_Number,0) as ClassNumber
                    ,co.CourseTypeID,co.CourseTypeName,co.CourseName,co.CourseID
	            into #class
	            from School_Class_Profile as p
	            left join School_Class_Profile_Type as pt on p.Class_Type=pt.TypeID and p.School_ID=pt.SchoolID 
	            LEFT join (
	            select ClassID
		            ,(STUFF((select ',' + CourseName from #course WHERE ClassID = c.ClassID
			            FOR XML PATH('')), 1, 1, '')) as CourseName  
					,(STUFF((select ',' + CourseID from #course WHERE ClassID = c.ClassID
						FOR XML PATH('')), 1, 1, '')) as CourseID 
					,(STUFF((select ',' + CourseTypeID from #course WHERE ClassID = c.ClassID
						FOR XML PATH('')), 1, 1, '')) as CourseTypeID 
					,(STUFF((select ',' + CourseTypeName from #course WHERE ClassID = c.ClassID
						FOR XML PATH('')), 1, 1, '')) as CourseTypeName 
		            from #course as c group by ClassID
				) as co on p.Class_ID=co.ClassID
	            LEFT join (
					select ClassID
						,(STUFF((select ',' + TeacherName from #teacher WHERE ClassID = c.ClassID
							FOR XML PATH('')), 1, 1, '')) as TeacherName 
						,(STUFF((select ',' + TeacherID from #teacher WHERE ClassID = c.ClassID
							FOR XML PATH('')), 1, 1, '')) as TeacherID
						from #teacher as c group by ClassID
				) as t on p.Class_ID=t.ClassID 
	            left join IAS.dbo.Fenvobex_ContactPerson cp on cp.ContactPersonId=t.TeacherID
	            where p.School_ID=@SchoolID and p.Class_Status<>'invalid' and p.IsDelete=0 
	 
	            select Class_ID as ClassID,COUNT(distinct StudentID) as StudentNum 
	            into #student
	            from School_Class_Student 
	            where Class_ID in (Select distinct ClassID from #class) and IsDelete=0 and StudyType=1
	            group by Class_ID
	
	            select ClassID,COUNT(1) as ClassNum 
                into #naming
                from (
                select distinct ClassId,CONVERT(varchar(10),CreateDate,120) as CreateDate,DoType
	            from School_Quick_Rollcall where ClassId in (select distinct ClassID from #class)
		            and IsDelete=0
                ) as t group by t.ClassId
    
                select c.*,Isnull(s.StudentNum,0) as StudentNum,Isnull(n.ClassNum,0) as NamingNum
		            ,c.ClassNumber-Isnull(n.ClassNum,0) as SurplusClassNum
		            ,(case when c.ClassNumber*isnull(c.ClassPrice,0)=0 then 0 else
                             Convert(decimal(18,2),Convert(decimal(18,2),c.ClassNumber-isnull(n.ClassNum,0))/c.ClassNumber*c.ClassPrice)
                            end
                            ) as SurplusMoney
		            ,ROW_NUMBER() over (Order by c.ClassID desc) as __rn
	            into #ready
                from #class as c
	            left join #student as s on c.ClassID=s.ClassID
	            left join #naming as n on c.ClassID=n.ClassId
                where 1=1 {3}
	
	            select * from #ready where __rn>{1} and __rn<={2}
	            select COUNT(1) from #ready
	
	            drop table #class
	            drop table #naming
	            drop table #ready
	            drop table #student
                drop table #teacher
	            drop table #course
            ", CurrentUserInfo.SchoolID, start, end, Condition);

            // SurplusMoney is the unused share of the class price. With 20 planned sessions, 5
            // roll-call sessions and a price of 1000, it is (20-5)/20*1000 = 750.00. It is 0
            // whenever ClassNumber or the price is 0, which also keeps the division off zero. Rows
            // are numbered by ClassID descending, and the page is __rn > start and __rn <= end, so
            // start 20 and end 40 return rows 21 to 40. A second result set gives the unpaged
            // total.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        ///  获取班级列表下单选择
        /// </summary>
        public DataSet GetClassListForOrderChoose(int start, int end,string StudentID, string Condition)
        {

            // When a student is given, an extra filter drops classes where that student already
            // has a row with IsDelete=0 and StudyType=1. With no student the filter text stays
            // empty, and every qualifying class product is listed.
            string con = "";
            if (!string.IsNullOrEmpty(StudentID))
            {
                con += "and a.Class_ID not in (select sc.Class_ID from WX.dbo.School_Class_Student as sc "+
                    " where sc.IsDelete = 0 and sc.StudyType = 1 and sc.StudentID = '" + EscapeSql(StudentID) + "')";
            }

            // Condition fills {4} in the final select over #all aliased a, after "where 1=1", so
            // it must start with "and". The student filter fills {3} earlier, inside the #temp
            // staging query.
            StringBuilder sql = new StringBuilder();
            // Stages class-product rows with a ProductID whose class ends after now and is not
            // common, not invalid, not deleted and not of the excluded Class_Type. Products are
            // then rolled up by ProductID, name, school and date strings, with ClassNum and
            // ClassPrice summed over their classes. Teacher names, class types, course types and
            // summed student counts are joined back per product, the text ones as comma-joined
            // strings.
            sql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'
	
                select ms06.ProductID,ms06.ProductName,ms06.SchoolID
	                ,CONVERT(varchar(10),ms06.BeginDate,120) as BeginDate
	                ,CONVERT(varchar(10),ms06.EndDate,120) as EndDate 
	                ,ms06.ClassID,ms06.ClassNum,ms06.ClassPrice 
                into #temp
                from WSchool.dbo.MS06_ClassProduct as ms06 
                inner join WX.dbo.School_Class_Profile as a on ms06.ClassID=a.Class_ID 
                where ms06.IsDelete=0 and ProductID is not null 
	                and a.IsDelete=0 and a.IsCommon=0 and a.Class_Status<>'invalid'
	                and a.EndDate>GETDATE() 
	                and ms06.SchoolID=@SchoolID 
                    and a.Class_Type<>38
                    {3}
 
                select t.ProductID,t.ClassID,count(distinct s.StudentID ) as StudentNum
                into #student
                from #temp as t
                inner join WX.dbo.School_Class_Student as s on t.ClassID=s.Class_ID and s.IsDelete=0 and s.StudyType=1
                group by t.ProductID,t.ClassID

                select t.ProductID,p.RealName as TeacherName
                into #teacher
                from #temp as t
                left join WX.dbo.School_Class_Teacher as a on t.ClassID=a.ClassID and a.IsDelete=0 and a.IsReplenish=0
                left join IAS.dbo.Fenvobex_ContactPerson as p on a.TeacherID=p.ContactPersonId

                select t.ProductID,p.TypeID as ClassTypeID,p.TypeName as ClassTypeName
                into #type
                from #temp as t
                left join WX.dbo.School_Class_Profile as a on t.ClassID=a.Class_ID  
                left join WX.dbo.School_Class_Profile_Type as p on a.Class_Type=p.TypeID and p.SchoolID=t.SchoolID

                select t.ProductID,ct.TypeID as CourseTypeID,ct.TypeName as CourseTypeName
                into #course
                from #temp as t
                left join WX.dbo.School_Class_Course as a on t.ClassID=a.ClassID and a.IsDelete=0
                left join WX.dbo.School_Course as p on a.CourseID=p.CourseId and p.SchoolId=t.SchoolID
                left join WX.dbo.School_Course_Type as ct on p.TypeID=ct.TypeID and t.SchoolID=ct.SchoolID
 
                select p.*  
	                ,t.TeacherName,ct.ClassTypeID,ct.ClassTypeName
	                ,c.CourseTypeID,c.CourseTypeName
	                ,ISNULL(s.StudentNum,0) as StudentNum
	                ,(case when p.ClassNum<=s.StudentNum then '已满员' 
		                  when p.ClassNum>s.StudentNum and p.BeginDate>GETDATE() then '未开始'
		                  when p.ClassNum>s.StudentNum and p.EndDate<GETDATE() then '已结束'
		                  else '招生中'
	                 end) as ClassStatus
                into #all
                from (
	                select ProductID,ProductName,SchoolID,BeginDate,EndDate
		                ,SUM(ClassNum) as ClassNum,SUM(ClassPrice) as ClassPrice 
	                from #temp as t
	                group by ProductID,ProductName,SchoolID,BeginDate,EndDate
                ) as p
                left join ( 
	                select ProductID
		                ,(STUFF((select ',' + TeacherName from #teacher WHERE ProductID = c.ProductID
			                FOR XML PATH('')), 1, 1, '')) as TeacherName  
	                from #teacher as c group by ProductID
                ) as t on p.ProductID=t.ProductID
                left join ( 
	                select ProductID
		                ,(STUFF((select ',' + ClassTypeName from #type WHERE ProductID = c.ProductID
			                FOR XML PATH('')), 1, 1, '')) as ClassTypeName  
		                ,(STUFF((select ',' + Convert(varchar(10),ClassTypeID) from #type WHERE ProductID = c.ProductID
			                FOR XML PATH('')), 1, 1, '')) as ClassTypeID  
	                from #type as c group by ProductID
                ) as ct on p.ProductID=ct.ProductID
                left join ( 
	                select ProductID
		                ,(STUFF((select ',' + CourseTypeName from #course WHERE ProductID = c.ProductID
			                FOR XML PATH('')), 1, 1, '')) as CourseTypeName  
		                ,(STUFF((select ',' + Convert(varchar(10),CourseTypeID) from #course WHERE ProductID = c.ProductID
			                FOR XML PATH('')), 1, 1, '')) as CourseTypeID  
	                from #course as c group by ProductID
                ) as c on p.ProductID=c.ProductID
                left join (
	                select ProductID,SUM(StudentNum) as StudentNum from #student group by ProductID
                ) as s on p.ProductID=s.ProductID

                select a.ProductID,a.ProductName,a.ClassTypeName,a.CourseTypeName
	                ,Convert(varchar(10),a.StudentNum)+'/'+Convert(varchar(10),a.ClassNum) as ClassStudentNum
	                ,a.TeacherName,a.BeginDate+'~'+a.EndDate as ClassDate,Convert(decimal(18,2),a.ClassPrice) as ClassPrice,a.ClassStatus
	                ,ROW_NUMBER() over (Order by a.BeginDate desc) as __rn
                into #ready
                from #all as a
                where 1=1 {4}

                select * from #ready where __rn>{1} and __rn<={2}
                select COUNT(1) from #ready

                drop table #temp
                drop table #all
                drop table #course
                drop table #ready
                drop table #student
                drop table #teacher
                drop table #type
            ", CurrentUserInfo.SchoolID, start, end, con,Condition);

            // ClassStudentNum reads enrolled over capacity, such as 12/30, and ClassDate joins the
            // two date strings as begin~end. ClassStatus tests capacity first, so a full product
            // gets the first label whatever its dates. When a product has no student rows,
            // StudentNum is null in that comparison, every test is unknown and the last label
            // applies. Rows are numbered by BeginDate descending before the page is cut.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        ///  班级选择
        /// </summary>
        public DataSet GetStudentClassList(int start, int end, string Condition)
        {
            // Runs the same batch text as GetClassListForChoose, so the rules given there for
            // Condition, NamingNum, SurplusMoney and paging hold here. A change meant for both
            // lists has to be made in both methods.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'
	
                select a.ClassID,a.TeacherID,p.RealName as TeacherName
				into #teacher
				from School_Class_Teacher as a 
				left join IAS.dbo.Fenvobex_ContactPerson as p on a.TeacherID=p.ContactPersonId
				where a.SchoolID=@SchoolID and a.IsDelete=0
				and a.ClassID in (
					select ClassID from School_Class_Student as c where c.IsDelete=0 and c.StudyType=1
						and c.SchoolID=@SchoolID)
						
				select a.ClassID,Convert(varchar(10),a.CourseID) as CourseID,p.CourseName as CourseName
					,Convert(varchar(10),t.TypeID) as CourseTypeID,t.TypeName as CourseTypeName
				into #course
				from School_Class_Course as a 
				left join School_Course as p on a.CourseID=p.CourseId and a.SchoolID=p.SchoolId
				left join School_Course_Type as t on p.TypeID=t.TypeID and a.SchoolID=t.SchoolID
				where a.SchoolID=@SchoolID and a.IsDelete=0
				and a.ClassID in (
					select ClassID from School_Class_Student as c where c.IsDelete=0 and c.StudyType=1
						 and c.SchoolID=@SchoolID)

	           select p.Class_ID as ClassID,p.Class_Name as ClassName,p.Class_Type as ClassTypeID,pt.TypeName as ClassTypeName 
		            ,isnull(p.Class_Capacity,0) as ClassCapacity,t.TeacherName as TeacherName,t.TeacherID
		            ,CONVERT(varchar(10),p.BeginDate,120) as BeginDate,CONVERT(varchar(10),p.EndDate,120) as EndDate
		            ,isnull(p.Class_Price,0) as ClassPrice,dbo.F_GetClassOpenState(p.Class_ID) as OpenStatus
		            ,isnull(p.Class_Number,0) as ClassNumber
                    ,co.CourseTypeID,co.CourseTypeName,co.CourseName,co.CourseID
	            into #class
	            from School_Class_Profile as p
	            left join School_Class_Profile_Type as pt on p.Class_Type=pt.TypeID and p.School_ID=pt.SchoolID 
	            LEFT join (
	            select ClassID
		            ,(STUFF((select ',' + CourseName from #course WHERE ClassID = c.ClassID
			            FOR XML PATH('')), 1, 1, '')) as CourseName  
					,(STUFF((select ',' + CourseID from #course WHERE ClassID = c.ClassID
						FOR XML PATH('')), 1, 1, '')) as CourseID 
					,(STUFF((select ',' + CourseTypeID from #course WHERE ClassID = c.ClassID
						FOR XML PATH('')), 1, 1, '')) as CourseTypeID 
					,(STUFF((select ',' + CourseTypeName from #course WHERE ClassID = c.ClassID
						FOR XML PATH('')), 1, 1, '')) as CourseTypeName 
		            from #course as c group by ClassID
				) as co on p.Class_ID=co.ClassID
	            LEFT join (
					select ClassID
						,(STUFF((select ',' + TeacherName from #teacher WHERE ClassID = c.ClassID
							FOR XML PATH('')), 1, 1, '')) as TeacherName 
						,(STUFF((select ',' + TeacherID from #teacher WHERE ClassID = c.ClassID
							FOR XML PATH('')), 1, 1, '')) as TeacherID
						from #teacher as c group by ClassID
				) as t on p.Class_ID=t.ClassID 
	            left join IAS.dbo.Fenvobex_ContactPerson cp on cp.ContactPersonId=t.TeacherID
	            where p.School_ID=@SchoolID and p.Class_Status<>'invalid' and p.IsDelete=0 
	 
	            select Class_ID as ClassID,COUNT(distinct StudentID) as StudentNum 
	            into #student
	            from School_Class_Student 
	            where Class_ID in (Select distinct ClassID from #class) and IsDelete=0 and StudyType=1
	            group by Class_ID
	
	            select ClassID,COUNT(1) as ClassNum 
                into #naming
                from (
                select distinct ClassId,CONVERT(varchar(10),CreateDate,120) as CreateDate,DoType
	            from School_Quick_Rollcall where ClassId in (select distinct ClassID from #class)
		            and IsDelete=0
                ) as t group by t.ClassId
    
                select c.*,Isnull(s.StudentNum,0) as StudentNum,Isnull(n.ClassNum,0) as NamingNum
		            ,c.ClassNumber-Isnull(n.ClassNum,0) as SurplusClassNum
		            ,(case when c.ClassNumber*isnull(c.ClassPrice,0)=0 then 0 else
                             Convert(decimal(18,2),Convert(decimal(18,2),c.ClassNumber-isnull(n.ClassNum,0))/c.ClassNumber*c.ClassPrice)
                            end
                            ) as SurplusMoney
		            ,ROW_NUMBER() over (Order by c.ClassID desc) as __rn
	            into #ready
                from #class as c
	            left join #student as s on c.ClassID=s.ClassID
	            left join #naming as n on c.ClassID=n.ClassId
                where 1=1 {3}
	
	            select * from #ready where __rn>{1} and __rn<={2}
	            select COUNT(1) from #ready
	
	            drop table #class
	            drop table #naming
	            drop table #ready
	            drop table #student
                drop table #teacher
	            drop table #course
            ", CurrentUserInfo.SchoolID, start, end, Condition);

            // Returns the page of classes, then the total count of #ready.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        ///  班级选择
        /// </summary>
        public DataSet GetMyClassInfoForAdd(int start, int end, string Condition, string StudentID)
        {
            // Parameters map to placeholders in this order: SchoolID {0}, escaped StudentID {1},
            // start {2}, end {3}, Condition {4}. Condition follows "ProductID is not null" on
            // #ready aliased t, so it must start with "and".
            StringBuilder sql = new StringBuilder();
            // Builds one list of the student's own enrollments plus open class products the
            // student has not joined. #naming counts the student's distinct roll-call rows per
            // ModuleID and is matched to an enrollment's TID. #Pay sums receipt TureMoney over the
            // receivables of each original order. The first half of the union takes ProductID from
            // the order line, or else from the rn=1 class-product row of that class. The second
            // half adds zero-filled rows with an empty StudentID.
            sql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'
		        declare @StudentID varchar(50)='{1}' 
		        select ModuleID,COUNT(1) as NamingNum
                into #naming
                from (
                    select distinct ClassId,StudentId,CONVERT(varchar(10),CreateDate,120) as CreateDate
                    ,ModuleID,SchoolID,DoType,AttendID
                    from WX.dbo.School_Quick_Rollcall 
                    where StudentId=@StudentID and SchoolID=@SchoolID  
                ) as t group by ModuleID
	        
	              select s.OriginalOrderID as OrderID,isnull(SUM(e.TureMoney),0) as PayMoney 
	              into #Pay
	              from WX.dbo.School_Class_Student as s
	              left join WX.dbo.School_Receivable as r on s.OriginalOrderID=r.OrderID 
			        and r.SchoolID=s.SchoolID and r.IsDelete=0
	              left join WX.dbo.School_Receipts as e on r.TID=e.ReceiveID
			        and e.SchoolID=s.SchoolID and e.IsDelete=0
	              where s.StudentId=@StudentID and s.SchoolID=@SchoolID
                  group by s.OriginalOrderID
		 
                select * into #temp from ( 
				select a.SchoolID,a.Class_ID as ClassID,a.StudentID 
					,isnull(d.ClassAmount,0) as ClassAmount,isnull(d.OrderID,0) as OrderID
					,(isnull(d.ClassNum,0)-isnull(n.NamingNum,0)) as SurplusClassNum
					,(case when isnull(n.NamingNum,0)=0 then isnull(m.PayMoney,0)
						when ISNULL(d.ClassNum,0)=0 then 0
						else ISNULL(m.PayMoney,0)*(1-ISNULL(n.NamingNum,0)/ISNULL(d.ClassNum,0)) 
						end
						) as SurplusAmount 
					,so.OrderNO,so.RecommendPersonID,cc.RealName as RecommendPersonName
					,(case when d.ProductID is null then pd.ProductID else d.ProductID end) as ProductID 
				from WX.dbo.School_Class_Student as a 
				left join WX.dbo.Student_Order_Dtl as d on a.OriginalOrderID=d.OrderID and a.Class_ID=d.ClassID
				left join WX.dbo.Student_Order as so on d.OrderID=so.OrderID
				left join #naming as n on a.TID=n.ModuleID 
				left join #Pay as m on a.OriginalOrderID=m.OrderID
				left join IAS.dbo.Fenvobex_ContactPerson as cc on so.RecommendPersonID=cc.ContactPersonId
				left join (
					select * from (
						select ClassID, ProductID 
							,ROW_NUMBER() over (partition by ClassID order by ClassID) as rn 
						from WSchool.dbo.MS06_ClassProduct 
						where IsDelete=0 and SchoolID=@SchoolID
						and ClassID in (select Class_ID from WX.dbo.School_Class_Student where StudentID=@StudentID and IsDelete=0 and StudyType=1)
					) as t where t.rn=1
				) as pd on a.Class_ID=pd.ClassID
				where a.IsDelete=0 and a.StudyType=1 and a.StudentID=@StudentID and a.SchoolID=@SchoolID
				union all
				select ms06.SchoolID,ms06.ClassID,'' as StudentID,ms06.ClassPrice as ClassAmount
					,0 as OrderID,0 as SurplusClassNum,0 as SurplusAmount,null as OrderNo,null as RecommendPersonID
					,null as RecommendPersonName
					,ms06.ProductID 
				from WSchool.dbo.MS06_ClassProduct as ms06 
				inner join WX.dbo.School_Class_Profile as a on ms06.ClassID=a.Class_ID 
				where ms06.IsDelete=0 and ProductID is not null 
					and a.IsDelete=0 and a.IsCommon=0 and a.Class_Status<>'invalid'
					and a.EndDate>GETDATE() 
					and ms06.SchoolID=@SchoolID
					and a.Class_ID not in (select Class_ID from WX.dbo.School_Class_Student where StudentID=@StudentID and IsDelete=0 and StudyType=1)
				) as t
				   
                select distinct t.ProductID,p.RealName as TeacherName
                into #teacher
                from #temp as t
                left join WX.dbo.School_Class_Teacher as a on t.ClassID=a.ClassID and a.IsDelete=0 and a.IsReplenish=0
                left join IAS.dbo.Fenvobex_ContactPerson as p on a.TeacherID=p.ContactPersonId

                select distinct t.ProductID,p.TypeID as ClassTypeID,p.TypeName as ClassTypeName
                into #type
                from #temp as t
                left join WX.dbo.School_Class_Profile as a on t.ClassID=a.Class_ID  
                left join WX.dbo.School_Class_Profile_Type as p on a.Class_Type=p.TypeID and p.SchoolID=t.SchoolID

                select distinct t.ProductID,ct.TypeID as CourseTypeID,ct.TypeName as CourseTypeName
                into #course
                from #temp as t
                left join WX.dbo.School_Class_Course as a on t.ClassID=a.ClassID and a.IsDelete=0
                left join WX.dbo.School_Course as p on a.CourseID=p.CourseId and p.SchoolId=t.SchoolID
                left join WX.dbo.School_Course_Type as ct on p.TypeID=ct.TypeID and t.SchoolID=ct.SchoolID
            
           	    select a.ClassID,a.StudentID,ms06.ProductName as ClassName
           		    ,convert(varchar(10),p.BeginDate,120)+'~'+convert(varchar(10),p.EndDate,120) as ClassDate
           		    ,ct.ClassTypeName,t.TeacherName,null as TeacherID
           		    ,isnull(a.ClassAmount,0) as ClassAmount,isnull(a.OrderID,0) as OrderID
           		    ,isnull(a.SurplusClassNum,0) as SurplusClassNum,a.SurplusAmount
           		    ,c.CourseTypeName as CourseName,OpenState=WX.dbo.F_GetClassOpenState(a.ClassID)
           		    ,a.ProductID,a.OrderNO
           	    into #ready
           	    from #temp as a 
			    left join WX.dbo.School_Class_Profile as p on a.ClassID=p.Class_ID
			    left join ( 
                    select ProductID
	                    ,(STUFF((select ',' + ClassTypeName from #type WHERE ProductID = c.ProductID
		                    FOR XML PATH('')), 1, 1, '')) as ClassTypeName  
	                    ,(STUFF((select ',' + Convert(varchar(10),ClassTypeID) from #type WHERE ProductID = c.ProductID
		                    FOR XML PATH('')), 1, 1, '')) as ClassTypeID  
                    from #type as c group by ProductID
                ) as ct on a.ProductID=ct.ProductID
                    left join ( 
                    select ProductID
	                    ,(STUFF((select ',' + TeacherName from #teacher WHERE ProductID = c.ProductID
		                    FOR XML PATH('')), 1, 1, '')) as TeacherName  
                    from #teacher as c group by ProductID
                ) as t on a.ProductID=t.ProductID
                left join ( 
                    select ProductID
	                    ,(STUFF((select ',' + CourseTypeName from #course WHERE ProductID = c.ProductID
		                    FOR XML PATH('')), 1, 1, '')) as CourseTypeName  
	                    ,(STUFF((select ',' + Convert(varchar(10),CourseTypeID) from #course WHERE ProductID = c.ProductID
		                    FOR XML PATH('')), 1, 1, '')) as CourseTypeID  
                    from #course as c group by ProductID
                ) as c on a.ProductID=c.ProductID
                left join (
				    select distinct ProductID,ProductName from WSchool.dbo.MS06_ClassProduct where IsDelete=0 and SchoolID=@SchoolID
                ) as ms06 on a.ProductID=ms06.ProductID

		           select * 
			        ,ROW_NUMBER() over (order by t.StudentID desc,t.ClassID desc) as __rn
		          into #all
		          from #ready as t where ProductID is not null {4}
		  
		          select * from #all where __rn>{2} and __rn<={3}
		          select COUNT(1) from #all
		   
                  drop table #temp 
                  drop table #Pay
                  drop table #ready
                  drop table #all
                  drop table #course
                  drop table #naming
                  drop table #teacher
                  drop table #type
                ", CurrentUserInfo.SchoolID, EscapeSql(StudentID), start, end, Condition);

            // SurplusAmount is the whole payment when no roll call exists, 0 when the order line
            // has no sessions, and otherwise the payment times 1 minus called over ordered
            // sessions. ClassName is the product name, not the class name. Sorting by StudentID
            // descending puts the student's rows before the empty-ID product rows, with ClassID
            // descending within each group. Rows still lacking a ProductID are dropped before
            // numbering, and the total count comes second.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        ///  删除套餐包
        /// </summary>
        public void DeletePackageByProductID(string ProductID,IDbTransaction pTran)
        {
            // Marks every still-active row of the product as deleted and stamps the update time
            // and the current PersonID. Rows already at IsDelete=1 are left alone, so a repeated
            // call changes nothing.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
	            update WSchool.dbo.MS06_ClassProduct set IsDelete=1,LastUpdateDateTime=getdate()
                    ,LastUpdatePersonID='{1}' where IsDelete=0 and ProductID='{0}' 
            ",EscapeSql(ProductID), CurrentUserInfo.PersonID);

            // Runs on the caller's transaction, so commit or rollback is the caller's job. pTran
            // must be a SqlTransaction, or the cast throws InvalidCastException.
            SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString());
        }

        /// <summary>
        ///  获取套餐包列表
        /// </summary>
        public DataSet GetPackageList(int start, int end, string Condition)
        {
            // Condition goes inside the inner select over MS06_ClassProduct aliased c, before
            // numbering. It must start with "and", and it narrows both the page and the total.
            StringBuilder sql = new StringBuilder();
            // Numbers distinct package rows (IsPackage=1) by creation date descending.
            // CreateDateTime is cut to a yyyy-mm-dd string, so packages created on the same day
            // have no set order among themselves. The page is cut into #show first, so the class,
            // teacher, course and series lookups touch only that page's products.
            sql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'
	
              	select ProductID,ProductName ,BeginDate,EndDate
						,ROW_NUMBER() over (order by CreateDateTime desc) as __rn
				into #temp
				from (
					select distinct c.ProductID,c.ProductName,Convert(varchar(10),c.BeginDate,120) as BeginDate
						,Convert(varchar(10),c.EndDate ,120) as EndDate,Convert(varchar(10),c.CreateDateTime,120) as CreateDateTime
					from WSchool.dbo.MS06_ClassProduct as c  
					where c.IsDelete=0 and c.SchoolID=@SchoolID and c.IsPackage=1 {3}
				) as t

                select * into #show from #temp where __rn>{1} and __rn<={2}

                select c.ProductID,c.ClassID,p.Class_Name as ClassName,isnull(p.Class_Price,0) as ClassPrice 
	                ,c.ClassNum as PackClassNum,c.ClassPrice PackClassPrice,isnull(p.Class_Number,0) as Class_Number 
                    ,isnull(p.ClassPeriod,0) as ClassPeriod
                into #class 
                from WSchool.dbo.MS06_ClassProduct as c 
                left join WX.dbo.School_Class_Profile as p on c.ClassID=p.Class_ID
                where c.ProductID in (select ProductID from #show) and c.IsDelete=0
 
                select c.ProductID,p.RealName as TeacherName into #teacher from #class as c
                left join WX.dbo.School_Class_Teacher as t on c.ClassID=t.ClassID and t.IsDelete=0 and t.IsReplenish=0
                left join IAS.dbo.Fenvobex_ContactPerson as p on t.TeacherID=p.ContactPersonId
 
                select distinct c.ProductID,sc.CourseName as CourseName into #course  from #class as c
                left join WX.dbo.School_Class_Course as t on c.ClassID=t.ClassID and t.IsDelete=0 
                left join WX.dbo.School_Course as sc on t.CourseID=sc.CourseId and sc.SchoolId=t.SchoolID 
                where sc.CourseName is not null
  
                select c.ProductID,s.SeriesName as SeriesName into #series from #class as c
                left join WX.dbo.School_Class_Course_Selected as t on c.ClassID=t.Class_Id  
                inner join WX.dbo.CMS_S_Series s on s.SeriesID=t.Course_Id 


                select s.*,c.ClassName,t.TeacherName,cn.CourseName,se.SeriesName
	                ,ISNULL(cc.ClassNum,0) as ClassNum ,ISNULL(cc.ClassPeriod,0) as ClassPeriod,ISNULL(cc.ClassPrice,0) as ClassPrice
	                ,ISNULL(cc.PackClassNum,0) as PackClassNum,ISNULL(cc.PackClassPrice,0) as PackClassPrice
                from #show as s
                left join (
	                select s.ProductID
	                    ,(STUFF(( select ',' + ClassName from #class WHERE ProductID = s.ProductID
                           FOR XML PATH('')),1,1,'')) as ClassName 
                    from #class as s group by s.ProductID
                ) as c on s.ProductID=c.ProductID
                left join (
	                select s.ProductID
	                    ,(STUFF(( select ',' + TeacherName from #teacher WHERE ProductID = s.ProductID
                           FOR XML PATH('')),1,1,'')) as TeacherName 
                    from #teacher as s group by s.ProductID
                ) as t on s.ProductID=t.ProductID
                left join (
	                select s.ProductID
	                    ,(STUFF(( select ',' + CourseName from #course WHERE ProductID = s.ProductID
                           FOR XML PATH('')),1,1,'')) as CourseName 
                    from #course as s group by s.ProductID
                ) as cn on s.ProductID=cn.ProductID
                left join (
	                select s.ProductID
	                    ,(STUFF(( select ',' + SeriesName from #series WHERE ProductID = s.ProductID
                           FOR XML PATH('')),1,1,'')) as SeriesName 
                    from #series as s group by s.ProductID
                ) as se on s.ProductID=se.ProductID
                left join (
	                select s.ProductID,SUM(s.ClassPrice) as ClassPrice,SUM(s.Class_Number) as ClassNum
                        ,SUM(s.ClassPeriod) as ClassPeriod
		                ,SUM(s.PackClassNum) as PackClassNum,SUM(s.PackClassPrice) as PackClassPrice
                    from #class as s group by s.ProductID
                ) as cc on s.ProductID=cc.ProductID

                select COUNT(1) from #temp

                drop table #temp
                drop table #class
                drop table #course
                drop table #series
                drop table #show
                drop table #teacher

            ", CurrentUserInfo.SchoolID, start, end, Condition);

            // The first result set holds each page product with comma-joined class, teacher,
            // course and series names, plus sums over its classes. ClassPrice and ClassNum add the
            // classes' own price and Class_Number, while PackClassPrice and PackClassNum add the
            // package's per-class values; two classes at 500 and 300 give a ClassPrice of 800.
            // Courses without a name and classes without a series add nothing to those lists. The
            // second result set is the count from #temp, the total before paging.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        ///  根据ID获取套餐包
        /// </summary>
        public DataSet GetPackageByProductID(string ProductID)
        {
            StringBuilder sql = new StringBuilder();
            // Returns one row per non-deleted class row of the product, each repeating the
            // product's name and dates alongside its ClassID. The escaped ID is compared as a
            // string literal.
            sql.AppendFormat(@"   
             select ProductID,ProductName,Convert(varchar(10),BeginDate,120) as BeginDate,Convert(varchar(10),EndDate,120) as EndDate,ClassID 
             from WSchool.dbo.MS06_ClassProduct as a where 1=1
             and a.ProductID='{0}' and IsDelete=0
           
            ", EscapeSql(ProductID));

            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        ///  根据班级ID获取详情
        /// </summary>
        public DataSet GetClassDetailInfoByClassID(string classId, string ProductID, string StudentID)
        {
            // classId goes through ToIdList and fills both "in {0}" places, so malformed IDs throw
            // before any SQL runs. ProductID and StudentID are escaped and only select the package
            // price and set the IsAttend flag.
            StringBuilder sql = new StringBuilder();
            // For each listed class, #naming keeps the single student with the most roll-call rows
            // of OperationType 1, and that count stands for sessions held. It sets NamingNum, sets
            // IsBegin to 1 once any exist, and yields the remaining count. SurplusAmount is price
            // per session times remaining sessions: a price of 1200 over 24 sessions with 6 held
            // gives 1200/24*18 = 900.00, and a class with no sessions gives 0.
            sql.AppendFormat(@"    
                select * into #class from WX.dbo.School_Class_Profile as a where a.Class_ID in {0}

                select * 
				into #naming
				from (
					select *,ROW_NUMBER() over (partition by t.ClassId Order by t.CNum desc) as __rn
					from (
						select q.ClassId,q.StudentId,COUNT(1) as CNum 
						from WX.dbo.School_Quick_Rollcall as q  
						where q.IsDelete=0 and q.OperationType=1 and q.ClassId in (select s.Class_ID from #class as s)
						group by q.ClassId,q.StudentId
					) as t    
				) as q where q.__rn=1

	            select t.ClassID,p.RealName as TeacherName into #teacher
	            from WX.dbo.School_Class_Teacher as t 
	            left join IAS.dbo.Fenvobex_ContactPerson as p on t.TeacherID=p.ContactPersonId
	            where t.IsDelete=0 and t.IsReplenish=0 and t.ClassID in (select class_ID from #class)
 
	            select distinct t.ClassID ,sc.CourseName as CourseName into #course  
	            from WX.dbo.School_Class_Course as t 
	            left join WX.dbo.School_Course as sc on t.CourseID=sc.CourseId and sc.SchoolId=t.SchoolID 
	            where t.ClassID in (select class_ID from #class) and t.IsDelete=0 and sc.CourseName is not null

	            select t.Class_Id,s.SeriesName as SeriesName into #series 
	            from   WX.dbo.School_Class_Course_Selected as t 
	            inner join WX.dbo.CMS_S_Series s on s.SeriesID=t.Course_Id 
	            where t.Class_Id in (select class_ID from #class)
 
                select c.Class_ID as ClassID,c.Class_Name as ClassName,p.RealName as ClassPaName
		            ,CONVERT(varchar(10),c.BeginDate,120)+'~'+CONVERT(varchar(10),c.EndDate,120) as ClassDate
		            ,t.TypeName as ClassTypeName,th.TeacherName,co.CourseName,se.SeriesName
		            ,isnull(c.Class_Price,0) as ClassPrice,isnull(c.Class_Number,0) as ClassNum
		            ,ISNULL(cp.ClassPrice,0) as PackClassPrice,ISNULL(cp.ClassNum,0) as PackClassNum
                    ,isnull(c.ClassPeriod,0) as ClassPeriod
                    ,(case when ss.TID IS null then 0 else 1 end) as IsAttend
		            ,(case when ISNULL(n.CNum,0)=0 then 0 else 1 end) as IsBegin
		            ,ISNULL(n.CNum,0) as NamingNum,isnull(c.Class_Number,0)-ISNULL(n.CNum,0) as SurplusNum
		            ,Convert(decimal(18,2),case when isnull(c.Class_Number,0)=0 then 0 
						else (Convert(decimal(18,2),isnull(c.Class_Price,0))/isnull(c.Class_Number,0))*(isnull(c.Class_Number,0)-ISNULL(n.CNum,0)) 
						end) as SurplusAmount 
                from #class as c
                left join IAS.dbo.Fenvobex_ContactPerson as p on c.ClassPA=p.ContactPersonId
                left join WX.dbo.School_Class_Profile_Type as t on c.Class_Type=t.TypeID and c.School_ID=t.SchoolID
                left join WSchool.dbo.MS06_ClassProduct as cp on c.Class_ID=cp.ClassID and cp.IsDelete=0
		            and cp.ProductID ='{1}'
                left join #naming as n on c.Class_ID=n.ClassId
		        left join (
					select Class_ID,TID from WX.dbo.School_Class_Student as s 
					where s.IsDelete=0 and s.StudyType=1 
						and s.StudentID='{2}'	
		        ) as ss on c.Class_ID=ss.Class_ID
	            left join (
                    select s.ClassID
                        ,(STUFF(( select ',' + TeacherName from #teacher WHERE ClassID = s.ClassID
                           FOR XML PATH('')),1,1,'')) as TeacherName 
                    from #teacher as s group by s.ClassID
                ) as th on c.Class_ID=th.ClassID
	            left join (
                    select s.ClassID
                        ,(STUFF(( select ',' + CourseName from #course WHERE ClassID = s.ClassID
                           FOR XML PATH('')),1,1,'')) as CourseName 
                    from #course as s group by s.ClassID
                ) as co on c.Class_ID=co.ClassID
	            left join (
                    select s.Class_Id
                        ,(STUFF(( select ',' + SeriesName from #series WHERE Class_Id = s.Class_Id
                           FOR XML PATH('')),1,1,'')) as SeriesName 
                    from #series as s group by s.Class_Id
                ) as se on c.Class_ID=se.Class_Id
 
	  
	            select cs.ClassID,s.FeesID,s.FeesName,s.FeesPrice,FeesType 
                from WX.dbo.tb_Class_SundryFees cs 
                inner join WX.dbo.tb_SundryFees s on s.FeesID=cs.FeesID 
                where ClassID in {0}
 
             drop table #class
             drop table #course
             drop table #series
             drop table #teacher
             drop table #naming
            ", ToIdList(classId), EscapeSql(ProductID), EscapeSql(StudentID));

            // IsAttend is 1 when StudentID has a row with IsDelete=0 and StudyType=1 in that
            // class. A second result set lists the sundry fees linked to the same class IDs, and a
            // class with no fees adds no rows there.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
    }
}
