/*
 * Reads the current school's score rules, spoken-practice course content, learning records and
 * reports, student details with face-feature rows, and prize redemptions from credit logs. Each
 * method formats one SQL batch with string.Format and runs it through SQLHelper. Single-query
 * reads return Tables[0]; the multi-statement reads return the DataSet, whose tables follow the
 * order of their select statements. InsertStudyLogByStudentID is the only write: it runs on the
 * caller's transaction and returns the new identity as a string.
 */
using System;
using System.Data;
using System.Linq;
using DALMERO.DAL.Base;
using DALMERO.Utility;
using System.Data.SqlClient;
using DALMERO.Entity;
using System.Data.Sql;
using DALMERO.Infrastructure.Utility;

namespace DALMERO.DAL.Module
{
   public class ScoreDAO : BaseWSDAO
    {
       private static string SqlEscape(string value)
       {
           return value == null ? null : value.Replace("'", "''");
       }

       public ScoreDAO(WSUserInfo pUserInfo)
           : base(pUserInfo)
        {

        }



       #region 评分

       /// <summary>
       /// 获取系统默认行为分
       /// </summary>
       public DataTable GetSystemScoreInfo()
       {
           // Only system rules (IsSystem=1) for the user's school, ordered by sort and then
           // LastUpdateDateTime; ScoreType is the [type] column under another name.
           string str = string.Format(@" 
                declare @SchoolID varchar(50)='{0}'  
				select TID,ScoreName,Score,[type] as ScoreType from MS11_SchoolScore
                where SchoolID=@SchoolID and IsDelete=0 and IsSystem=1
                order by sort,LastUpdateDateTime
            ", this.CurrentUserInfo.SchoolID);
           return SQLHelper.ExecuteDataset(str.ToString()).Tables[0];
       }

       public DataTable GetScoreSetInfo(string Typee)
       {
           // Narrows the system rules to one [type], ordered by name; a null Typee becomes empty
           // text and matches only ''.
           string str = string.Format(@" 
                 declare @SchoolID varchar(50)='{0}'  
				select TID,ScoreName,Score,[type] as ScoreType from MS11_SchoolScore
                where SchoolID=@SchoolID and IsDelete=0 and IsSystem=1 and [type]='{1}'
                order by ScoreName
                 ", this.CurrentUserInfo.SchoolID,SqlEscape(Typee));
           return SQLHelper.ExecuteDataset(str.ToString()).Tables[0];
       }


       /// <summary>
       /// 口语点评
       /// </summary>
       public DataTable GetByCourseID(string CourseID,string CourseMode)
        {
           // The left join keeps content rows that have no speaking row, so those come back with
           // null speaking columns.
           string str = string.Format(@" 
               select s.Speaking_Id,s.Content_Id,s.Speaking_Sentence,s.Speaking_Audio_Url,s.Speaking_Pic_Url
	                from SQ_Course_Content as b
	                left join SQ_Course_Content_Speaking as s on s.Content_Id=b.Content_Id
	                where b.Course_Id='{0}' and b.Content_Mode='{1}'
                ", SqlEscape(CourseID), SqlEscape(CourseMode));
            return SQLHelper.ExecuteDataset(str.ToString()).Tables[0];
        }


       /// <summary>
       /// 是否已经生成报告
       /// </summary>
        public DataTable GetStudyLogByStudentID(string CourseID,string StudentID)
        {
           // The StudentID argument is compared with UserName to find the real StudentID. With no
           // match, @studentID stays null, StudentId=null matches nothing, and the table is empty.
           // Otherwise only the newest record by CreateDate is returned.
           string str = string.Format(@" 
                 declare @studentID varchar(50)  
				
			   select @studentID=a.StudentID from Colago_Student as a where a.UserName='{0}' 
               select top 1 * from SQ_Course_Learning_Record where StudentId=@studentID
                and CourseId='{1}' 
                order by CreateDate desc
                ", SqlEscape(StudentID), SqlEscape(CourseID));
            return SQLHelper.ExecuteDataset(str.ToString()).Tables[0];
        }


       /// <summary>
       /// 插入生成报告
       /// </summary>
       public string InsertStudyLogByStudentID(string StudentID, string CourseID, IDbTransaction pTran)
       {
           // The values are positional, so the insert depends on the table's column order and
           // count. @@IDENTITY is the last identity value made in the session, read from
           // Rows[0][0].
           string str = string.Format(@" 
               Insert into SQ_Course_Learning_Record values('{0}','{1}',getdate())
                select @@IDENTITY as ReportId;
                ", SqlEscape(StudentID), SqlEscape(CourseID));
           return SQLHelper.ExecuteDataset((SqlTransaction)pTran, CommandType.Text, str.ToString()).Tables[0].Rows[0][0].ToString();
       }


        /// <summary>
        /// 作业大厅显示评分
        /// </summary>
        public DataSet GetSpeckingLogInfo(string StudyLogID, string UserName)
        {
            // The DataSet holds five tables: record, report, student by user name, summed Overall
            // (0 when none) and the speaking-row count. Overall 80 and 90 give 170 and 2, so the
            // average is 85.
            string str = string.Format(@" 
              select * from  SQ_Course_Learning_Record where ReportId='{0}'
              select * from  SQ_Course_Learning_Report where ReportId='{0}'
              select * from Colago_Student where  UserName='{1}'
              select isnull(SUM(Overall),0) as a from SQ_Course_Learning_Record_Speaking where ReportId='{0}'
              select count(1) from SQ_Course_Learning_Record_Speaking where ReportId='{0}'
                ", SqlEscape(StudyLogID), SqlEscape(UserName));
            return SQLHelper.ExecuteDataset(str.ToString());
        }
       /// <summary>
       /// 获取评分值
       /// </summary>
       public DataSet GetScoreInfo(string StudyLogID)
        {
            string str = string.Format(@"  
              select * from  SQ_Course_Learning_Report where ReportId='{0}' 
                ", SqlEscape(StudyLogID));
            return SQLHelper.ExecuteDataset(str.ToString());
        }


       /// <summary>
       /// 获取学生信息
       /// </summary>
       public DataSet GetStudentInfo(string Condition)
        {
            // Condition is appended after "where 1=1", so it must be empty or start with "and".
            // Each student keeps only the newest non-deleted face-feature row that has a
            // FeaturesUrl (rno=1); students without one get null feature columns. The select-into
            // statements yield no result sets, so one table comes back.
            string str = string.Format(@"  
             select UserName,StudentID into #temp
                from Colago_Student as a
                where 1=1 {0}
                

                select * into #temp1 from (
                select ROW_NUMBER() over (Partition by StudentID Order by t.LastUpdateDateTime desc) as rno,t.*
                from Colago_FaceFeatures as t
                where t.IsDelete=0 and t.FeaturesUrl is not null and t.StudentID in (select distinct StudentID from #temp)  
                ) as k where k.rno=1
    
                select t.*
                ,s.UserName as UserID,s.StudentName
                ,s.Gardian_Name as GardianName,s.Gardian_Tel as GardianTel,s.Photo_Url
                ,f.TID as FeatureID,f.FeaturesUrl,f.Remark
                ,s.Study_School_Name,s.Sex,s.Birthday
                from #temp as t
                left join Colago_Student as s on t.StudentID=s.StudentID
                left join #temp1 as f on s.StudentID=f.StudentID 
    
                drop table #temp
                drop table #temp1
                ", Condition);
            return SQLHelper.ExecuteDataset(str.ToString());
        }

       /// <summary>
       /// 获取积分记录
       /// </summary>
       public DataSet GetCashScoreList(string StudentID)
       {
           // Unions the current log with two year-suffixed logs, keeping rows whose operate
           // matches either pattern and whose prizeId is set. ABS turns a deduction of -50 into
           // CashScore 50. Style 120 cut to varchar(10) gives a yyyy-mm-dd date, and union all
           // keeps duplicate rows.
           string str = string.Format(@"  
                declare @StudentID varchar(50)='{0}'

                select t.*,p.Prize_Name as  PrizeName
                from (
					select Convert(varchar(10),createDate,120) as CashDate,ABS(integral) as CashScore,prizeId
						,prizeStatus as CashStatus
					from WX.dbo.Colago_Student_Credits_Log
					where userId=@StudentID
						and (operate like '%兑换%' or operate like '%奖品%')
					union all 
					select Convert(varchar(10),createDate,120) as CashDate,ABS(integral) as CashScore,prizeId
						,prizeStatus as CashStatus 
					from WX.dbo.Colago_Student_Credits_Log_2018
					where userId=@StudentID
						and (operate like '%兑换%' or operate like '%奖品%')
					union all 
					select Convert(varchar(10),createDate,120) as CashDate,ABS(integral) as CashScore,prizeId
						,prizeStatus as CashStatus  
					from WX.dbo.Colago_Student_Credits_Log_2019
					where userId=@StudentID
						and (operate like '%兑换%' or operate like '%奖品%')
                ) as t
                left join WX.dbo.School_Prize as p on t.prizeId=p.Prize_Id
                where t.prizeId is not null 
                ", SqlEscape(StudentID));
           return SQLHelper.ExecuteDataset(str.ToString());
       }
       #endregion
   }
}
