/*
 * Reads homework modes, submission logs, scores and report data. Each method runs one
 * parameterised T-SQL batch through the inherited SQLHelper and returns the raw DataSet, so
 * callers pick result tables by position in the order the batch's result-producing SELECTs run.
 * SELECT ... INTO and variable-assignment SELECTs return no table. A null string argument is sent
 * as an empty string rather than DBNull. Tables such as MS75_StudentExamingLog have no database
 * prefix, so they resolve in the connection's default database, unlike the WX.dbo and IAS.dbo
 * tables. The SQL text goes through a format call with no arguments, so it must not contain { or
 * }.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL.Module
{
    public class HomeworkInfoDAO : BaseWSDAO
    {
        /// <summary>
        /// Only forwards the user info to BaseWSDAO; nothing else is set up here.
        /// </summary>
        public HomeworkInfoDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        { }

        #region 自定义
        /// <summary>
        /// 获取作业首页
        /// </summary>
        /// <param name="CourseID">课程ID</param>
        public DataSet GetHomeworkPage(string CourseID)
        {
            StringBuilder sb = new StringBuilder();
            // Returns one table with every mode of the course, ordered by Mode_Sort ascending; an
            // unknown course gives an empty table.
            sb.AppendFormat(@" 
                select Mode_Id,Mode_Cover_Pic,Mode_Name,Mode_Type,Mode_BgColor,Mode_Sort,Statistic_Type,LinkUrl
                from WX.dbo.CMS_S_YOYO_Mode 
                where Course_Id=@CourseID order by Mode_Sort asc 
            ");
            // The course id is bound as a parameter, not spliced into the SQL text, so the query
            // text stays the same for every course.
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@CourseID", Value = CourseID ?? string.Empty }
                                };
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sb.ToString(), paramters);
        }


        /// <summary>
        /// 获取作业详情
        /// </summary>
        public DataSet GetHomeworkDetailPage(string ModeID)
        {
            // Produces two tables: [0] the mode's detail rows ordered by sort, and [1] the mode of
            // the same course whose Mode_Sort is one higher. Example: if the mode has Mode_Sort 3,
            // table 1 holds that course's modes with Mode_Sort 4. If it is the last mode, table 1
            // is empty. An unknown ModeID leaves @sort at 0, but the Course_Id subquery is then
            // empty, so table 1 is empty too.
            string sql = string.Format(@" 
              select * from WX.dbo.CMS_S_YOYO_Mode_Detail where Mode_Id=@ModeID  order by sort

                declare @sort int=0
				select  @sort=Mode_Sort
                from WX.dbo.CMS_S_YOYO_Mode 
                where Mode_Id=@ModeID   
				select * 
				from WX.dbo.CMS_S_YOYO_Mode 
				where Course_Id in (select Course_Id from WX.dbo.CMS_S_YOYO_Mode where Mode_Id=@ModeID )
					and Mode_Sort=@sort+1
                ");
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@ModeID", Value = ModeID ?? string.Empty }
                                };
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sql.ToString(), paramters);
        }
        /// <summary>
        /// 获取作业首页和作业详情
        /// </summary>
        /// <param name="ModeID">模块ID</param>
        public DataSet GetHomeworkPageByModeID(string ModeID)
        {
            // Same next-mode lookup as GetHomeworkDetailPage. Here table 0 is the mode's own row,
            // with the column list GetHomeworkPage uses. Table 1 is the course's mode whose
            // Mode_Sort is one higher, or empty.
            string sql = string.Format(@" 
                select Mode_Id,Mode_Cover_Pic,Mode_Name,Mode_Type,Mode_BgColor,Mode_Sort,Statistic_Type,LinkUrl
                from WX.dbo.CMS_S_YOYO_Mode 
                where Mode_Id=@ModeID order by Mode_Sort asc 

                declare @sort int=0
				select  @sort=Mode_Sort
                from WX.dbo.CMS_S_YOYO_Mode 
                where Mode_Id=@ModeID   
				select * 
				from WX.dbo.CMS_S_YOYO_Mode 
				where Course_Id in (select Course_Id from WX.dbo.CMS_S_YOYO_Mode where Mode_Id=@ModeID )
					and Mode_Sort=@sort+1
                ");
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@ModeID", Value = ModeID ?? string.Empty }
                                };
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sql.ToString(), paramters);
        }

        public DataSet GetSubmitIDBySubmitCode(string SubmitCode)
        {
            // Returns all columns of every non-deleted submission log row carrying the code; if
            // the code repeats, several rows come back.
            string sql = string.Format(@" 
              select * from MS75_StudentExamingLog where SubmitCode=@SubmitCode and IsDelete=0

                ");
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@SubmitCode", Value = SubmitCode ?? string.Empty }
                                };
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sql.ToString(), paramters);
        }
        /// <summary>
        /// 根据提交CODE 显示列表
        /// </summary>
        public DataSet GetHomeworkByCode(string SubmitCode,string StudentID)
        {
            // Lists the student's submission log rows for the code. The left join keeps rows whose
            // HomeworkID has no School_Homework match, and their ClassID becomes 0. Deleted log
            // rows are not excluded here.
            string sql = string.Format(@" 
                select s.TID,s.StudentID,s.HomeworkID,s.CourseUnitName,s.SubmitCode,s.SeriesID,s.CourseID,s.TableRemark
	                ,isnull(h.Class_ID,0) as ClassID
                from MS75_StudentExamingLog as s
                left join WX.dbo.School_Homework as h on s.HomeworkID=h.Homework_ID
                where s.SubmitCode=@SubmitCode and s.StudentID=@StudentID
                ");
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@SubmitCode", Value = SubmitCode ?? string.Empty },
                        new SqlParameter()
                        { ParameterName = "@StudentID", Value = StudentID ?? string.Empty }
                                };
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sql.ToString(), paramters);
        }

        /// <summary>
        /// 根据提交明细 加积分
        /// </summary>
        public DataSet GetHomeworkByID(string SubmitID)
        {
            // Returns rows only while IsAddScore is 0 or null, so an empty table means either the
            // TID is unknown or IsAddScore is already set. Each non-deleted detail row gives one
            // output row: three details give three rows, repeating the log columns with per-detail
            // scores. Nulls come back as 0. Putting e.IsDelete=0 in the ON clause keeps a log with
            // no live details as one row, with TID1 null and scores 0.
            string sql = string.Format(@" 
                 
				    select s.TID,s.StudentID,s.HomeworkID,s.CourseUnitName,s.SubmitCode,s.SeriesID,s.CourseID,s.TableRemark
	                    ,isnull(h.Class_ID,0) as ClassID
                        ,isnull(s.IsAddScore,0) as IsAddScore
	                    ,e.TID as TID1,isnull(e.TalkScore,0) as TalkScore,isnull(e.TestScore,0) as TestScore,isnull(e.Integral,0) as Integral
                        ,s.SchoolID
                    from MS75_StudentExamingLog as s
                    left join TS75_01_ExamDetailLog as e on s.TID=e.LogID and e.IsDelete=0
                    left join WX.dbo.School_Homework as h on s.HomeworkID=h.Homework_ID
                    where isnull(s.IsAddScore,0)=0 and s.TID=@SubmitID  
                ");
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@SubmitID", Value = SubmitID ?? string.Empty }
                                };
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sql.ToString(), paramters);
        }

        public DataSet GetScoreByID(string SubmitID)
        {
            // Sums Integral over the same joined rows as GetHomeworkByID, but without the
            // IsAddScore filter. Example: details with Integral 5, null and 3 give 8. An aggregate
            // without GROUP BY always yields one row, so an unknown TID gives 0 through the outer
            // isnull.
            string sql = string.Format(@"  
				select isnull(SUM(Integral),0)  as Integral
				from (
					select s.TID,s.StudentID,s.HomeworkID,s.CourseUnitName,s.SubmitCode,s.SeriesID,s.CourseID,s.TableRemark
						,isnull(h.Class_ID,0) as ClassID
						,isnull(s.IsAddScore,0) as IsAddScore
						,e.TID as TID1,isnull(e.TalkScore,0) as TalkScore,isnull(e.TestScore,0) as TestScore,isnull(e.Integral,0) as Integral
						,s.SchoolID
					from MS75_StudentExamingLog as s
					left join TS75_01_ExamDetailLog as e on s.TID=e.LogID and e.IsDelete=0
					left join WX.dbo.School_Homework as h on s.HomeworkID=h.Homework_ID
					where s.TID=@SubmitID
                ) as t 
                ");
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@SubmitID", Value = SubmitID ?? string.Empty }
                                };
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sql.ToString(), paramters);
        }


        /// <summary>
        /// 作业报告（基本信息 试题明细 对话明细）
        /// </summary>
        public DataSet GetReportByTID(string TID)
        {
            // The DataSet holds eight tables in this order: [0] report summary, [1] exam detail
            // rows, [2] selection answers, [3] talk answers, [4] answered questions with mode and
            // knowledge data, then the question [5] options, [6] line images and [7] word audio.
            // Tables 5 to 7 link to table 4 through DetailID. The other temp-table steps return
            // nothing and are dropped at the end.
            StringBuilder sb = new StringBuilder();
            // In the summary, a null TalkScore or TestScore counts as -1 per detail before
            // summing, and 1 is then added. Details with TalkScore 70 and null give 70 - 1 + 1 =
            // 70, while two nulls give -1. Name and photo come from Colago_Student and fall back
            // to MS10_WeChart_Person when null. The WHERE requires d.IsDelete=0, so a log with no
            // live detail rows yields an empty table 0.
            sb.AppendFormat(@" 
                --a7c2e178-fb18-40c8-9e16-e118a6a796bf
                declare @LogID varchar(50)=@TID
                select TID,SchoolID,CourseUnitName,SchoolName,StudentID,StudentName,PhotoUrl,EBookUrl
					,SUM(ExamingTime) as ExamingTime
					,SUM(TalkScore)+1 as TalkScore
					,SUM(TestScore)+1 as TestScore
                from (
					select s.TID,s.SchoolID,s.CourseUnitName
						,c.ClientName as SchoolName
						,d.ExamingTime,isnull(d.TalkScore,-1) as TalkScore,isnull(d.TestScore,-1) as TestScore
						,s.StudentID,s.EBookUrl
						,case when cs.StudentName IS null then w.WeName else cs.StudentName end as StudentName
						,case when cs.Photo_Url IS null then w.WeImgUrl else cs.Photo_Url end as PhotoUrl
					from MS75_StudentExamingLog as s 
					left join IAS.dbo.Colago_Client as c on s.SchoolID=c.ClientId
					left join TS75_01_ExamDetailLog as d on s.TID=d.LogID
					left join WX.dbo.Colago_Student as cs on s.StudentID=cs.StudentID
					left join MS10_WeChart_Person as w on s.StudentID=w.TID
					where s.TID=@LogID and d.IsDelete=0
                ) as t
                group by TID,SchoolID,CourseUnitName,SchoolName,StudentID,StudentName,PhotoUrl,EBookUrl
                
                select * 
                from TS75_01_ExamDetailLog as a  
                where a.IsDelete=0 and a.LogID=@LogID
                
                select a.TID,a.DetailID,a.ExQuestionID,a.StudentAnswer,a.IsRight,a.AnswerTime 
                into #select 
                from TS75_02_SelectDetailLog as a 
                where a.IsDelete=0 
					and a.DetailID in (select TID from TS75_01_ExamDetailLog where IsDelete=0 and LogID=@LogID)
                
                select a.TID,a.DetailID,a.ExQuestionID,a.Integrity,a.Fluency,a.Speaks,a.Phoneme
					,a.TalkScore,a.StudentAudioUrl,a.AnswerTime,a.QsTitle,a.SysAudioUrl
                into #talk 
                from TS75_03_TalkDetailLog as a 
                where a.IsDelete=0 
					and a.DetailID in (select TID from TS75_01_ExamDetailLog where IsDelete=0 and LogID=@LogID)
                
                select * from #select
                select * from #talk
                
                select m.TID,m.ModeName,m.ModeType
					,k.KCode,c.Value as KName 
				into #kt
                from MS69_QuestionMode as m
                 left join TS69_01_Knowledge as k on m.TID=k.ModeID
                left join SCM01_SystemKeyInfo as c on k.KCOde=c.[Key] and c.CodeCategory='Q015' and c.IsDelete=0
	                and c.IsEnabled=1 and c.[Language]='CN'
	               
				SELECT c.TID,c.ModeName,c.ModeType
                    ,( STUFF(( 
		                select ',' + KCode 
		                from #kt WHERE TID = c.TID
                        FOR XML PATH('')), 1, 1, '') )  as KCode    
                     ,( STUFF(( 
		                select ',' + KName 
		                from #kt WHERE TID = c.TID
                        FOR XML PATH('')), 1, 1, '') )  as KName   
                into #know
                FROM #kt as c
                GROUP BY  c.TID,c.ModeName,c.ModeType
	             
                select a.TID,a.ExamID,a.Qs_Mode,a.EN_Title,a.CN_Title,a.Qs_Img,a.Qs_Audio,a.OriginalQsCode
					,a.IsShowAudio,a.IsShowImg,a.IsShowTitle,a.Answer
					,q.ModeName,q.ModeType,q.LinkUrl
					,n.KCode,n.KName
				into #question
                from TS72_01_ExamDetail as a
                left join MS69_QuestionMode as q on a.Qs_Mode=q.TID
                left join #know as n on a.Qs_Mode=n.TID
                where a.TID in 
					(select ExQuestionID from #select
					 union all
					 select ExQuestionID from #talk 
					)
                
                select * from #question
                
                select a.TID,a.DetailID,a.OptionText,a.OptionImg,a.OptionAudio,a.Code,a.sort 
                from TS72_02_ExamDetail_Options as a
                where a.IsDelete=0 and a.DetailID in (select TID from #question)
                order by a.sort
                
                select a.TID,a.DetailID,a.ImgType,a.ImgUrl,a.sort
                from TS72_03_ExamDetail_LineImgs as a
                where a.IsDelete=0 and a.DetailID in (select TID from #question)
                order by a.ImgType,a.sort
                
                select a.TID,a.DetailID,a.AudioUrl,a.sort
                from TS72_04_ExamDetail_WordAudio as a
                where a.IsDelete=0 and a.DetailID in (select TID from #question)
                order by a.sort
                
                drop table #know
                drop table #kt
                drop table #select
                drop table #talk
                drop table #question
            ");
            // The id is copied into the varchar(50) @LogID, so a longer id is truncated before
            // every lookup in the batch.
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@TID", Value = TID ?? string.Empty }
                                };
            // #kt and #know build, per question mode, comma-joined knowledge codes and names.
            // STUFF drops the leading comma that FOR XML PATH leaves, so codes A and B become
            // 'A,B'. #question takes every question answered in either answer table. Ids repeated
            // by the UNION ALL do not duplicate rows, because IN only tests membership.
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sb.ToString(), paramters);
        }

        /// <summary>
        /// 作业报告（雷达图内容）
        /// </summary>
        public DataSet GetReportTotalRadar(string TID)
        {
            // First scores each answer. Selection answers, from details whose TalkScore is -1,
            // score IsRight*100. Talk answers, from details whose TestScore is -1, score the
            // average TalkScore per detail and question. Scores are then averaged per knowledge
            // code. A mode with several codes counts toward each. Example: 100, 0 and a talk
            // average of 75 under one code give 175 / 3 = 58.33, which rounds to 58. Every enabled
            // CN key of category Q015 is listed in sort order, and a key with no answers scores 0.
            string sql = string.Format(@"  
                declare @LogID varchar(50)=@TID

                select s.Score,k.KCode
                into #temp
                from (
					select a.TID,s.IsRight*100 as Score,s.ExQuestionID,a.ExamID
					from TS75_01_ExamDetailLog as a 
					left join TS75_02_SelectDetailLog as s on a.TID=s.DetailID 
					where a.LogID=@LogID and a.IsDelete=0 and a.TalkScore=-1
						and s.IsDelete=0
					union all
					select a.TID,avg(s.TalkScore) as Score,s.ExQuestionID,a.ExamID
					from TS75_01_ExamDetailLog as a 
					left join TS75_03_TalkDetailLog as s on a.TID=s.DetailID 
					where a.LogID=@LogID and a.IsDelete=0 and a.TestScore=-1
						and s.IsDelete=0
                    group by a.TID,s.ExQuestionID,a.ExamID
                ) as s 
                left join TS72_01_ExamDetail as t on s.ExQuestionID=t.TID
                left join MS69_QuestionMode as m on t.Qs_Mode=m.TID
                left join TS69_01_Knowledge as k on m.TID=k.ModeID 

                
                select KCode,round((case when KCodeNum=0 then 0 else Convert(decimal(18,2),SumScore)/KCodeNum end),0) as AvgScore 
                into #avg
                from (
                select t.KCode,isnull(t.SumScore,0) as SumScore,isnull(n.KCodeNum,0) as KCodeNum
                from (
					select KCode,SUM(Score) as SumScore from #temp group by KCode) as t
                left join (
					select KCode,COUNT(1) as KCodeNum from #temp group by KCode) as n
					on t.KCode=n.KCode
                ) as t
                

                
                select [Key] as KCode,c.Value as KName
	                ,Convert(decimal(18,0),ISNULL(a.AvgScore,0)) as AvgScore 
                from SCM01_SystemKeyInfo as c
                left join #avg as a on c.[Key]=a.KCode
                where c.CodeCategory='Q015' and c.IsDelete=0
	                and c.IsEnabled=1 and c.[Language]='CN'
                order by c.sort
                

                drop table #temp  
                drop table #avg
                ");
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@TID", Value = TID ?? string.Empty }
                                };
            // Only the final SELECT produces a result set, so table 0 is the whole radar list.
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sql.ToString(), paramters);
        }


        /// <summary>
        /// 作业报告（雷达图内容） 对话题
        /// </summary>
        public DataSet GetReportTalkRadar(string TID)
        {
            // Averages the four talk metrics over the live talk rows of details whose TestScore is
            // -1, rounded to whole numbers. Null metrics count as 0, so 80 and null average to 40.
            // Aggregates without GROUP BY always give one #temp row, so no talk rows means every
            // score is 0. The result is four rows in a fixed order: Integrity, Fluency, Speaks,
            // Phoneme, each with a Chinese label.
            string sql = string.Format(@"   
                declare @LogID varchar(50)=@TID
                 select ROUND(isnull(Avg(isnull(s.Fluency,0)),0),0) as Fluency
	                ,ROUND(isnull(Avg(isnull(s.Integrity,0)),0),0) as Integrity
	                ,ROUND(isnull(Avg(isnull(s.Speaks,0)),0),0) as Speaks
	                ,ROUND(isnull(Avg(isnull(s.Phoneme,0)),0),0) as Phoneme
                into #temp
                from TS75_01_ExamDetailLog as a 
                left join TS75_03_TalkDetailLog as s on a.TID=s.DetailID 
                where a.LogID=@LogID and a.IsDelete=0 and a.TestScore=-1
	                and s.IsDelete=0
  
                select '完整度' as KName,'Integrity' as Code,(select top 1 Integrity from #temp) as Score
                union all
                select '流利度' as KName,'Fluency' as Code,(select top 1 Fluency from #temp) as Score
                union all
                select '发音' as KName,'Speaks' as Code,(select top 1 Speaks from #temp) as Score
                union all
                select '音素' as KName,'Phoneme' as Code,(select top 1 Phoneme from #temp) as Score

                drop table #temp
                ");
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@TID", Value = TID ?? string.Empty }
                                };
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sql.ToString(), paramters);
        }


        /// <summary>
        /// 获取设置积分的默认值
        /// </summary>
        public DataSet GetReportSetIntegral()
        {
            // Reads the integral rule of CurrentUserInfo's school, with a missing FinishTest or
            // FinishSpoken returned as 0. A school without a rule row gives an empty table.
            string sql = string.Format(@"    
                select SchoolId,isnull(FinishTest,0) as FinishTest
                    ,isnull(FinishSpoken,0) as FinishSpoken 
                from WX.dbo.School_Integral_Rule
                where SchoolId=@SchoolID
                ");
            // The cast to BasicUserInfo throws InvalidCastException if CurrentUserInfo is of
            // another type.
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@SchoolID", Value = (object)((BasicUserInfo)CurrentUserInfo).SchoolID ?? string.Empty }
                                };
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sql.ToString(), paramters);
        }
        //类型
        public DataSet GetHomeworkQsType(string ExamCode)
        {
            StringBuilder sb = new StringBuilder();
            // Lists the non-deleted questions of every paper whose ExamCode matches, with the mode
            // name, link and paper TestName. If several papers share the code, all of them
            // contribute rows.
            sb.AppendFormat(@" 
                select a.TID,a.ExamID,q.ModeName,q.LinkUrl,e.TestName
                from TS72_01_ExamDetail as a
                left join MS69_QuestionMode as q on a.Qs_Mode=q.TID
                left join MS72_ExamPaper as e on a.ExamID=e.TID
                where a.IsDelete=0 and a.ExamID in (select TID from MS72_ExamPaper where ExamCode=@ExamCode)

            ");
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@ExamCode", Value = ExamCode ?? string.Empty }
                                };
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sb.ToString(), paramters);
        }
        #endregion
    }
}
