/*
 * Builds T-SQL batches for content pages, a per-client daily activity report, course speaking
 * content, study records, speaking and score reports, student profiles with face features, and
 * prize redemptions, then runs each through SQLHelper and returns a DataSet or DataTable. Each
 * method puts its arguments into one SQL string with string.Format. Most string arguments first go
 * through EscapeSql, which doubles single quotes, while Condition and OrderBy fragments and the
 * school ID from CurrentUserInfo go in as given. InsertStudyLogByStudentID is the one method that
 * runs inside a caller-supplied transaction. Batches that create temp tables drop them before they
 * end.
 */
using System;
using System.Text;
using System.Data;
using DALMERO.DAL.Base;
using System.Data.SqlClient;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Utility;
namespace DALMERO.DAL.Module
{
    /// <summary>
    /// Every query method reads the connection through SQLHelper. GetPages and GetSchoolActivite
    /// also need CurrentUserInfo to be a BasicUserInfo, because they cast it to read SchoolID.
    /// </summary>
    public class CMSManageDAO : BaseWSDAO
    {
        /// <summary>
        /// Passes the user info to the base class, which exposes it as CurrentUserInfo for the
        /// queries below.
        /// </summary>
        public CMSManageDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        /// <summary>
        /// Doubles each single quote so a value stays inside its quoted SQL literal: "O'Neil"
        /// becomes "O''Neil". A null input returns null, and string.Format then writes it as an
        /// empty string, giving ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Condition is added straight after the fixed filters, so it must be empty or start with a
        /// connective such as "and ...". Pages are matched to the current school and ordered by the
        /// page's srot column, which is returned as sort.
        /// </summary>
        public DataSet GetPages(string Condition)
        {

            // For one specific PagesID the batch appends "?SchoolID=" plus the school ID to
            // LinkUrl; every other page returns LinkUrl unchanged. The left join keeps a school
            // page even when its SMS08_CMSPages row is missing, and the page columns are then
            // null.
            StringBuilder sql = new StringBuilder(string.Format(@" 
                declare @SchoolID varchar(50)='{0}'  
				
                select a.PagesID,a.SchoolID,c.PageName,c.ImgUrl
                    ,case when a.PagesID='40259982-44E8-4586-8B7B-492546D69369' then c.LinkUrl+'?SchoolID='+@SchoolID
						else c.LinkUrl end as LinkUrl
                    ,c.RM2,c.srot as sort 
                from MS81_CmsSchoolPages as a   
                left join SMS08_CMSPages as c on a.PagesID=c.TID
                where a.Isdelete=0 and a.SchoolID=@SchoolID          
		            {1}          
                order by c.srot
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, Condition));
            // Returns a single result table with one row per non-deleted page linked to the
            // school.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// 商校-日报表
        /// </summary>
        public DataSet GetSchoolActivite(string BeginDate, string EndDate, int start, int end
            , string Condition, string OrderBy)
        {
            // @EndDate is set one day past EndDate and compared with "<", so the whole end day is
            // counted: for an EndDate of day D the upper bound is the start of D+1. Clients come
            // from #client, which holds 'on' clients whose Distributor or ClientId equals the
            // current SchoolID, narrowed further by Condition ({5}). #reindate sums refunds ('提现'
            // capital rows plus '现金退款' receipts, as absolute values) inside the range, and #reall
            // sums the same with no date limit. #temp left-joins one aggregate per metric, so a
            // client with no activity still appears, with zeros from ISNULL. The AllStudentNum
            // count uses roll calls from one month before BeginDate onward, with no upper bound.
            // OrderBy becomes the ROW_NUMBER ordering and must be a valid ORDER BY list; paging
            // keeps __rn greater than start and up to end, so start=20, end=40 returns rows 21
            // through 40.
            StringBuilder sql = new StringBuilder(string.Format(@" 
                	declare @BeginDate varchar(50)='{0}'
                    declare @EndDate varchar(50)=DateAdd(DAY,1,'{1}')

                    --2369bed0-74f6-4424-b82f-f33c2804bc3e
		            select * into #client 
		            from IAS.dbo.Fenvobex_Client where ClientStatus='on'
		            and (Distributor='{2}' or ClientId='{2}')
                    {5}
		     
                    select SchoolID,SUM(ClassAmount) as ReturnAmount
			        into #reindate
			        from (	
				        select SchoolID,abs(Sum(isnull(DoAmount,0))) as ClassAmount 
				        from WSchool.dbo.MS28_StudentCapital
				        where IsDelete=0 and SchoolID in (select ClientId from #client)
					        and CreateDateTime>=@BeginDate and CreateDateTime<@EndDate
					        and DoType='提现'
				        group by SchoolID 
				        union all
				        select SchoolID,abs(SUM(TureMoney)) as ClassAmount from WX.dbo.School_Receipts
				        where IsDelete=0 and SchoolID in (select ClientId from #client)
					         and LastUpdateDateTime>=@BeginDate and LastUpdateDateTime<@EndDate
					         and PayMode='现金退款'
				        group by SchoolID 
			        ) as t 
			        group by SchoolID 
			
			        select SchoolID,SUM(ClassAmount) as ReturnAmount
			        into #reall
			        from (	
				        select SchoolID,abs(Sum(isnull(DoAmount,0))) as ClassAmount 
				        from WSchool.dbo.MS28_StudentCapital
				        where IsDelete=0 and SchoolID in (select ClientId from #client) 
					        and DoType='提现'
				        group by SchoolID 
				        union all
				        select SchoolID,abs(SUM(TureMoney)) as ClassAmount from WX.dbo.School_Receipts
				        where IsDelete=0 and SchoolID in (select ClientId from #client) 
					         and PayMode='现金退款'
				        group by SchoolID 
			        ) as t 
			        group by SchoolID 

                    select c.ClientId,c.UserName as SchoolCode,c.ClientName,convert(varchar(10),c.CreateTime,120) as CreateTime
					        ,c.ClientType,c.Stage
					        ,(case when c.ClientType='vip' then '专案客户'
						          when c.ClientType='league' then '加盟客户'
						          else '项目客户' end) as ClientTypeName  
                        ,STUFF(
                            (select ','+b.RealName from WX.dbo.Split(BussinessMan,',') a
                            inner join IAS.dbo.Fenvobex_Employee b ON b.EmployeeId=a.items
                            for xml path('')),1,1,''
                            )  as BussinessManName
                        ,ISNULL(cz.COrderNum,0) as ZJSNum
                        ,ISNULL(y.CNum,0) as TiNum 
	                    ,ISNULL(con.COrderNum,0) as COrderNum
	                    ,ISNULL(s.StudentNum,0) as StudentNum 
                        ,ISNULL(oa.OrderNum,0) as OrderAddNum
                        ,ISNULL(oc.OrderNum,0) as OrderContinueNum
	                    ,ISNULL(o.OrderNum,0) as OrderNum
	                    ,Convert(decimal(18,1),ISNULL(a.ClassAmount,0)) as ClassAmount
	                    ,Convert(decimal(18,1),ISNULL(r.ReturnAmount,0)) as ReturnAmount
	                    ,ISNULL(q.StudentNum,0) as AllStudentNum
	                    ,Convert(decimal(18,1),ISNULL(aa.ClassAmount,0)) as AllClassAmount 
	                    ,Convert(decimal(18,1),ISNULL(rr.ReturnAmount,0)) as AllReturnAmount 
                        ,isnull(yg.YgNum,0) as YgNum
                        ,isnull(va.ValidNum,0) as ValidNum
                    into #temp
                    from #client as c 
                    left join (
	                    select a.ClientId,COUNT(1) as StudentNum 
	                    from WX.dbo.Fenvobex_Student as a 
	                    where a.ClientId in (select ClientId from #client) and a.StudentStatus='A'
		                    and a.CreateTime>=@BeginDate and a.CreateTime<@EndDate 
	                    group by a.ClientId
                    ) as s on c.ClientId=s.ClientId 
                    left join (
	                    select a.SchoolID,COUNT(distinct StudentID) as StudentNum 
	                    from WX.dbo.School_Quick_Rollcall as a 
	                    where a.SchoolID in (select ClientId from #client) and a.IsDelete=0  
					        and a.CreateDate>=DATEADD(MONTH,-1,@BeginDate) 
	                    group by a.SchoolID
                    ) as q on c.ClientId=q.SchoolID
                    left join (
	                    select SchoolID,Sum(isnull(DoAmount,0)) as ClassAmount 
				        from WSchool.dbo.MS28_StudentCapital
				        where IsDelete=0 and SchoolID in (select ClientId from #client)
					        and CreateDateTime>=@BeginDate and CreateDateTime<@EndDate
					        and DoType='充值'
				        group by SchoolID 
                    ) as a on c.ClientId=a.SchoolID
                    left join (
	                   select SchoolID,Sum(isnull(DoAmount,0)) as ClassAmount 
				        from WSchool.dbo.MS28_StudentCapital
				        where IsDelete=0 and SchoolID in (select ClientId from #client) 
					        and DoType='充值'
				        group by SchoolID  
                    ) as aa on c.ClientId=aa.SchoolID
                    left join ( 
	                    select SchoolID,COUNT(1) as OrderNum from WX.dbo.Student_Order as a
	                    where a.OrderType in ('报名','拓课','升班','续班')
	                    and a.SchoolID in (select ClientId from #client)
	                    and a.OrderDate>=@BeginDate and a.OrderDate<@EndDate 
	                    group by SchoolID
                    ) as o on c.ClientId=o.SchoolID
                    left join ( 
	                    select SchoolID,COUNT(1) as OrderNum from WX.dbo.Student_Order as a
	                    where a.OrderType in ('拓课')
	                    and a.SchoolID in (select ClientId from #client)
	                    and a.OrderDate>=@BeginDate and a.OrderDate<@EndDate 
	                    group by SchoolID
                    ) as oa on c.ClientId=oa.SchoolID
                    left join ( 
	                    select SchoolID,COUNT(1) as OrderNum from WX.dbo.Student_Order as a
	                    where a.OrderType in ('续班')
	                    and a.SchoolID in (select ClientId from #client)
	                    and a.OrderDate>=@BeginDate and a.OrderDate<@EndDate 
	                    group by SchoolID
                    ) as oc on c.ClientId=oc.SchoolID
                    left join (
						select a.SchoolID,COUNT(1) as COrderNum 
						from WSchool.dbo.MS46_SaleConsult as a where a.IsDelete=0 
							and a.SchoolID in (select ClientId from #client)
							and a.CreateDateTime>=@BeginDate and a.CreateDateTime<@EndDate 
				        group by a.SchoolID
                    ) as con on c.ClientId=con.SchoolID
                    left join (
						select a.SchoolID,COUNT(1) as COrderNum 
						from WSchool.dbo.MS46_SaleConsult as a 
                        left join WX.dbo.Student_Channel as c on a.ChannelID=c.ChannelID and a.SchoolID=c.SchoolID
                        where a.IsDelete=0 
							and a.SchoolID in (select ClientId from #client)
							and a.CreateDateTime>=@BeginDate and a.CreateDateTime<@EndDate 
                            and (c.ChannelName='转介绍' or a.ConsultType=6)
				        group by a.SchoolID
                    ) as cz on c.ClientId=cz.SchoolID
                    left join (
                        select SchoolID,COUNT(distinct ConsultID) as CNum from (		
			                select ts46.LastUpdateDateTime,ts46.ConsultID,ts46.FollowType,s.Value as FollowTypeName
								 ,ms46.CreateDateTime,ms46.SchoolID
			                from WSchool.dbo.TS46_03_FollowTypeLog as ts46
			                left join WSchool.dbo.MS46_SaleConsult as ms46 on ts46.ConsultID=ms46.TID
			                left join WSchool.dbo.SCM01_SystemKeyInfo as s on ts46.FollowType=s.[Key] and s.IsDelete=0 
				                and s.IsEnabled=1 and s.CodeCategory='S003' 
		                ) as t 
		                where 1=1 and t.FollowTypeName in ('已体验','已成交')
			                and t.CreateDateTime>=@BeginDate and t.CreateDateTime<@EndDate
		                group by SchoolID 
                    ) as y on c.ClientId=y.SchoolID
                     left join ( 
			            select  SchoolID,count(1) as YgNum
			            from WSchool.dbo.MS46_SaleConsult as ms46  
		                where 1=1 and IsDelete=0 and ms46.IntentionLevel=5
			                and ms46.CreateDateTime>=@BeginDate and ms46.CreateDateTime<@EndDate 
		                group by SchoolID 
                    ) as yg on c.ClientId=yg.SchoolID
                    left join ( 
			            select  SchoolID,count(1) as ValidNum
			            from WSchool.dbo.MS46_SaleConsult as ms46  
		                where 1=1 and IsDelete=0 and ms46.LastFollowType not in (1,7,8)
			                and ms46.CreateDateTime>=@BeginDate and ms46.CreateDateTime<@EndDate 
		                group by SchoolID 
                    ) as va on c.ClientId=va.SchoolID 
			        left join #reindate as r on c.ClientId=r.SchoolID
			        left join #reall as rr on c.ClientId=rr.SchoolID

                     --ClassAmount desc
                    select * 
	                    ,ROW_NUMBER() over (Order by {6}) as __rn
                    into #ready
                    from #temp


                    select * from #ready where __rn>{3} and __rn<={4}
                    select count(1) from #ready

                     select 
                        ISNULL(SUM(ZJSNum),0) as ZJSNum,ISNULL(SUM(TiNum),0) as TiNum
                        ,ISNULL(SUM(COrderNum),0) as COrderNum,ISNULL(SUM(StudentNum),0) as StudentNum 
				        ,ISNULL(SUM(OrderNum),0) as OrderNum ,ISNULL(SUM(ClassAmount),0) as ClassAmount
				        ,ISNULL(SUM(AllStudentNum),0) as AllStudentNum ,ISNULL(SUM(AllClassAmount),0) as AllClassAmount 
                        ,ISNULL(SUM(OrderAddNum),0) as OrderAddNum,ISNULL(SUM(OrderContinueNum),0) as OrderContinueNum 
                        ,ISNULL(SUM(YgNum),0) as YgNum,ISNULL(SUM(ValidNum),0) as ValidNum   
                        ,ISNULL(SUM(ReturnAmount),0) as ReturnAmount
                        ,ISNULL(SUM(AllReturnAmount),0) as AllReturnAmount                                     
                    from #ready

                    drop table #ready
                    drop table #temp
                    drop table #client 
                    drop table #reall
                    drop table #reindate
                 ", EscapeSql(BeginDate), EscapeSql(EndDate)
                   , ((BasicUserInfo)CurrentUserInfo).SchoolID, start, end, Condition, OrderBy));
            // The DataSet holds three tables in order: the page of rows, the total row count
            // before paging, and one row of column sums over every client, not just the page.
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// 商校-视听说
        /// </summary>
        public DataTable GetByCourseID(string CourseID,string CourseMode)
        {
            // Left join from course content to speaking rows, so content of the given mode that
            // has no speaking entries still yields a row whose speaking columns are null.
            StringBuilder strSql = new StringBuilder(string.Format(@" 
               select s.Speaking_Id,s.Content_Id,s.Speaking_Sentence,s.Speaking_Audio_Url,s.Speaking_Pic_Url
	                from SQ_Course_Content as b
	                left join SQ_Course_Content_Speaking as s on s.Content_Id=b.Content_Id
	                where b.Course_Id='{0}' and b.Content_Mode='{1}'
                ", EscapeSql(CourseID), EscapeSql(CourseMode)));
            // Only the first table is used, since the batch contains a single select.
            return SQLHelper.ExecuteDataset(strSql.ToString()).Tables[0];
        }
        /// <summary>
        /// The StudentID argument is compared with Fenvobex_Student.UserName and then resolved to
        /// the internal StudentID before the record lookup.
        /// </summary>
        public DataTable GetStudyLogByStudentID(string CourseID, string StudentID)
        {
            // If no student has that UserName, @studentID stays null and StudentId=@studentID
            // matches nothing, so the table comes back empty. Otherwise, top 1 with CreateDate
            // desc returns only the newest record for that course.
            StringBuilder strSql = new StringBuilder(string.Format(@" 
                 declare @studentID varchar(50)  
				
			   select @studentID=a.StudentID from Fenvobex_Student as a where a.UserName='{0}' 
               select top 1 * from SQ_Course_Learning_Record where StudentId=@studentID
                and CourseId='{1}' 
                order by CreateDate desc
                ", EscapeSql(StudentID), EscapeSql(CourseID)));
            // The result has at most one row; callers should check Rows.Count before reading it.
            return SQLHelper.ExecuteDataset(strSql.ToString()).Tables[0];
        }
        /// <summary>
        /// Runs on the caller's transaction, so the new record is committed or rolled back together
        /// with the caller's other work.
        /// </summary>
        public string InsertStudyLogByStudentID(string StudentID,string CourseID, IDbTransaction pTran)
        {
            // The values are listed without column names, so they fill the table's columns in
            // declared order: student, course, then the current server time from getdate().
            // @@IDENTITY returns the last identity value generated in this session, and it is read
            // back as ReportId.
            StringBuilder strSql = new StringBuilder(string.Format(@" 
               Insert into SQ_Course_Learning_Record values('{0}','{1}',getdate())
                select @@IDENTITY as ReportId;
                ", EscapeSql(StudentID), EscapeSql(CourseID)));
            // The first cell of the first row holds the new ReportId, converted to a string for
            // the caller.
            return SQLHelper.ExecuteDataset(pTran as SqlTransaction, CommandType.Text, strSql.ToString()).Tables[0].Rows[0][0].ToString();
        }
        /// <summary>
        /// 商校-口语测评
        /// </summary>
        public DataSet GetSpeckingLogInfo(string StudyLogID,string UserName)
        {
            // Returns five tables in order: the learning record, the learning report, the student
            // found by UserName, the sum of Overall over the speaking rows (0 when there are
            // none), and the count of those rows. With the sum and count, a caller can form an
            // average without a second query.
            StringBuilder strSql = new StringBuilder(string.Format(@" 
              select * from  SQ_Course_Learning_Record where ReportId='{0}'
              select * from  SQ_Course_Learning_Report where ReportId='{0}'
              select * from Fenvobex_Student where  UserName='{1}'
              select isnull(SUM(Overall),0) as a from SQ_Course_Learning_Record_Speaking where ReportId='{0}'
              select count(1) from SQ_Course_Learning_Record_Speaking where ReportId='{0}'
                ", EscapeSql(StudyLogID), EscapeSql(UserName)));
            // The batch has no temp tables, so the DataSet is exactly those five result sets.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
        ///商校-练习
        /// </summary>
        public DataSet GetScoreInfo(string StudyLogID)
        {
            // One table holding every report row with this ReportId; it is empty when the ID is
            // unknown.
            StringBuilder strSql = new StringBuilder(string.Format(@"  
              select * from  SQ_Course_Learning_Report where ReportId='{0}' 
                ", EscapeSql(StudyLogID)));
            // Returned as a DataSet, so callers read Tables[0].
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 商校-明星报告
        /// </summary>
        public DataSet GetStudentInfo(string Condition)
        {
            // Condition follows "where 1=1", so it must be empty or begin with "and". #temp1
            // numbers each student's non-deleted face features that have a URL, newest
            // LastUpdateDateTime first, and keeps rno=1, which leaves at most one feature per
            // student. The left joins keep students who have no stored feature, and their
            // FeatureID, FeaturesUrl and Remark come back null.
            StringBuilder strSql = new StringBuilder(string.Format(@"  
             select UserName,StudentID into #temp
                from Fenvobex_Student as a
                where 1=1 {0}
                
    
                select * into #temp1 from (
                select ROW_NUMBER() over (Partition by StudentID Order by t.LastUpdateDateTime desc) as rno,t.*
                from Fenvobex_FaceFeatures as t
                where t.IsDelete=0 and t.FeaturesUrl is not null and t.StudentID in (select distinct StudentID from #temp)  
                ) as k where k.rno=1
    
                select t.*
                ,s.UserName as UserID,s.StudentName
                ,s.Gardian_Name as GardianName,s.Gardian_Tel as GardianTel,s.Photo_Url
                ,f.TID as FeatureID,f.FeaturesUrl,f.Remark
                ,s.Study_School_Name,s.Sex,s.Birthday
                from #temp as t
                left join Fenvobex_Student as s on t.StudentID=s.StudentID
                left join #temp1 as f on s.StudentID=f.StudentID 
    
                drop table #temp
                drop table #temp1
                ", Condition));
            // The single result table has one row per student matched by Condition; both temp
            // tables are dropped at the end of the batch.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
        /// 商校-兑奖
        /// </summary>
        public DataSet GetCashScoreList(string StudentID)
        {
            // Redemptions are drawn from the current credits log and the two year-suffixed log
            // tables, combined with union all. A row counts when operate contains either literal,
            // '兑换' or '奖品'. CashScore is the absolute value of integral, so negative deductions
            // come out as positive points. Convert style 120 cut to varchar(10) keeps only the
            // yyyy-mm-dd part of createDate.
            StringBuilder strSql = new StringBuilder(string.Format(@"  
                declare @StudentID varchar(50)='{0}'

                select t.*,p.Prize_Name as  PrizeName
                from (
					select Convert(varchar(10),createDate,120) as CashDate,ABS(integral) as CashScore,prizeId
						,prizeStatus as CashStatus
					from WX.dbo.Fenvobex_Student_Credits_Log
					where userId=@StudentID
						and (operate like '%兑换%' or operate like '%奖品%')
					union all 
					select Convert(varchar(10),createDate,120) as CashDate,ABS(integral) as CashScore,prizeId
						,prizeStatus as CashStatus 
					from WX.dbo.Fenvobex_Student_Credits_Log_2018
					where userId=@StudentID
						and (operate like '%兑换%' or operate like '%奖品%')
					union all 
					select Convert(varchar(10),createDate,120) as CashDate,ABS(integral) as CashScore,prizeId
						,prizeStatus as CashStatus  
					from WX.dbo.Fenvobex_Student_Credits_Log_2019
					where userId=@StudentID
						and (operate like '%兑换%' or operate like '%奖品%')
                ) as t
                left join WX.dbo.School_Prize as p on t.prizeId=p.Prize_Id
                where t.prizeId is not null 
                ", EscapeSql(StudentID)));
            // Rows without a prizeId are dropped by the final where. A prizeId with no matching
            // School_Prize row is kept, and its PrizeName is null.
            return SQLHelper.ExecuteDataset(strSql.ToString());
        }
    }
}
