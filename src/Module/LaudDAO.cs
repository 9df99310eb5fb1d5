/*
 * Reads and writes like and share data: like totals for a record, the school's score rule for a
 * like or share, and credit-log rows inside the caller's transaction. Queries are SQL text built
 * with AppendFormat. Values go through Esc, and table names go through SqlName unless an equality
 * test has already fixed the name to a literal. Reads return the whole DataSet, so callers pick
 * result sets by position. The SaveOldScore overloads run on the transaction passed in, so they
 * commit or roll back with the caller's other work.
 */
using System;
using System.Data;
using System.Linq;
using DALMERO.DAL.Base;
using DALMERO.Utility;
using System.Text;
using System.Data.SqlClient;
using DALMERO.Entity;
using System.Data.Sql;
using DALMERO.Infrastructure.Utility;

namespace DALMERO.DAL.Module
{
    public class LaudDAO : BaseWSDAO
    {
        public LaudDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {

        }   
        /// <summary>
        /// Doubles single quotes so a value stays one string literal; null stays null and is
        /// formatted as empty text.
        /// </summary>
        private static string Esc(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Splits on dots and brackets each part, doubling any ']' so a part cannot close its
        /// bracket early; "a.dbo.T" becomes "[a].[dbo].[T]". A null name throws.
        /// </summary>
        private static string SqlName(string name)
        {
            return string.Join(".", name.Split('.').Select(p => "[" + p.Replace("]", "]]") + "]").ToArray());
        }

        #region 点赞
        public DataSet GetRecordLaudNum(string RecordID,string RType,string PersonID)
        {
            StringBuilder str = new StringBuilder();
            // The total is a stored balance plus the live rows after it: LaudNum from MS34_Lauds
            // plus RCount from MS33_DoLaud rows updated after the balance's LastUpdateDateTime.
            // With no balance row, the date stays 1900-01-01 and every live row counts. Example: a
            // balance of 10 plus two later rows of 1 gives 12. The second table is this person's
            // own RCount total for the record, with no date cutoff.
            str.AppendFormat(@"  
                declare @RecordID varchar(50)='{0}'  
                declare @RType varchar(50)='{1}'  
                declare @PersonID varchar(50)='{2}'  
                declare @BalanceDate datetime ='1900-01-01'
                select @BalanceDate=LastUpdateDateTime 
                from MS34_Lauds 
                where RecordID=@RecordID and RType=@RType and IsDelete=0

                select isnull(SUM(sNum),0) as SumNum from (
	                select LaudNum as sNum from MS34_Lauds where RecordID=@RecordID and RType=@RType and IsDelete=0
	                union all
	                select SUM(RCount) as sNum from MS33_DoLaud  where IsDelete=0 and RecordID=@RecordID and RType=@RType
	                and LastUpdateDateTime>@BalanceDate
                ) as t  

                select isnull(SUM(RCount),0) from dbo.MS33_DoLaud
                where IsDelete=0 and RecordID=@RecordID and PersonID=@PersonID
                and RType=@RType
            ", Esc(RecordID), Esc(RType), Esc(PersonID));
            return SQLHelper.ExecuteDataset(str.ToString());
        }
        public DataSet GetClassAndScoreByRecord(string RecordID,string RecordTableName)
        {
            StringBuilder str = new StringBuilder();
            // The branch picks the key column by table. Names containing that database prefix join
            // the homework table and get ClassID -1 when there is no class. The learning-report
            // table uses ReportId, and any other table uses RecordID. Each branch counts existing
            // likes whose RType equals the table name, and isnull gives Score 0 when the school
            // has no matching rule.
            if (RecordTableName.Contains("WSchool.dbo."))
            {
               str.AppendFormat(@"   
                     select a.TID as RecordID,a.StudentID,a.SchoolID,s.TID as ScoreID,isnull(s.Score,0) as Score,s.ScoreName
						,h.Homework_ID,isnull(h.Class_ID,-1) as ClassID
                    from {2} as a 
                    left join WX.dbo.School_Homework as h on a.HomeworkID=h.Homework_ID
                    left join MS11_SchoolScore as s on a.SchoolID=s.SchoolID and s.ScoreName='作业点赞' and s.[type]='common'
                    where a.TID='{0}'

                    select COUNT(1) from MS33_DoLaud where RecordID='{0}' and RType='{1}'
                ", Esc(RecordID), Esc(RecordTableName), SqlName(RecordTableName));  
            }
            else if (RecordTableName=="SQ_Course_Learning_Report")
            {
                 // RecordTableName is known here to equal that literal, so it serves directly as
                 // both the table name and the RType value.
                 str.AppendFormat(@"   
                    select a.ReportId as RecordID,a.ClassID,a.StudentID,p.School_ID as SchoolID,s.TID as ScoreID,isnull(s.Score,0) as Score,s.ScoreName
                    from WX.dbo.{1} as a
                    left join WX.dbo.School_Class_Profile as p on a.ClassID=p.Class_ID
                    left join MS11_SchoolScore as s on p.School_ID=s.SchoolID and s.ScoreName='作业点赞' and s.[type]='common'
                    where a.ReportId='{0}'

                    select COUNT(1) from MS33_DoLaud where RecordID='{0}' and RType='{1}'
                ", Esc(RecordID), RecordTableName);  
            }
            else
            {
                str.AppendFormat(@"   
                    select a.RecordID,a.ClassID,a.StudentID,p.School_ID as SchoolID,s.TID as ScoreID,isnull(s.Score,0) as Score,s.ScoreName
                    from WX.dbo.{2} as a
                    left join WX.dbo.School_Class_Profile as p on a.ClassID=p.Class_ID
                    left join MS11_SchoolScore as s on p.School_ID=s.SchoolID and s.ScoreName='作业点赞' and s.[type]='common'
                    where RecordID='{0}'

                    select COUNT(1) from MS33_DoLaud where RecordID='{0}' and RType='{1}'
                ", Esc(RecordID), Esc(RecordTableName), SqlName(RecordTableName));  
            }
            return SQLHelper.ExecuteDataset(str.ToString());
        }
        public DataSet GetPersonShareInfo(string PersonID, string RecordID, string RecordTableName)
        {
            StringBuilder str = new StringBuilder();
            // Three tables come back: the student row with the school's share rule (Score 0 if the
            // school has none), the count of non-deleted shares of this record with RType equal to
            // the table name, and the record's ID and ClassID. This branch uses the fixed literal
            // as the table name in {2}; the other branch uses the bracketed form in {3}.
            if (RecordTableName == "SQ_Course_Learning_Report")
            {
                 str.AppendFormat(@"    
                    select a.StudentID,a.ClientId as SchoolID,s.TID as ScoreID,isnull(s.Score,0) as Score,s.ScoreName
                    from WX.dbo.Colago_Student as a 
                    left join MS11_SchoolScore as s on a.ClientId=s.SchoolID and s.ScoreName='作业分享' and s.[type]='common'
                    where a.StudentID='{0}'

                    select COUNT(1) 
                    from MS36_DoShare as ms36
                    where ms36.IsDelete=0 and ms36.RecordID='{1}'
                    and RType='{2}'

                    select a.ReportId as RecordID,a.ClassID 
                    from WX.dbo.{2} as a 
                    where a.ReportId='{1}'
                ", Esc(PersonID), Esc(RecordID), RecordTableName);
            }
            else
            {
                str.AppendFormat(@"   
                    select a.StudentID,a.ClientId as SchoolID,s.TID as ScoreID,isnull(s.Score,0) as Score,s.ScoreName
                    from WX.dbo.Colago_Student as a 
                    left join MS11_SchoolScore as s on a.ClientId=s.SchoolID and s.ScoreName='作业分享' and s.[type]='common'
                    where a.StudentID='{0}'

                    select COUNT(1) 
                    from MS36_DoShare as ms36
                    where ms36.IsDelete=0 and ms36.RecordID='{1}'
                    and RType='{2}'

                    select a.RecordID as RecordID,a.ClassID 
                    from WX.dbo.{3} as a 
                    where a.RecordID='{1}' 
                ", Esc(PersonID), Esc(RecordID), Esc(RecordTableName), SqlName(RecordTableName));
            }
     
            return SQLHelper.ExecuteDataset(str.ToString());
        }
        /// <summary>
        /// Inserts one credit-log row with a fixed operate text and the score as given, in the
        /// caller's transaction. pTran must be a SqlTransaction, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public void SaveOldScore(string ParentID,int score,string ClassID,IDbTransaction pTran)
        {
            StringBuilder str = new StringBuilder();
            str.AppendFormat(@"
                insert into WX.dbo.Colago_Student_Credits_Log(userId,operate,integral,createDate,ClassID)
                select '{0}','作业点赞',{1},getdate(),'{2}'
            ", Esc(ParentID), score, Esc(ClassID));
            SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, str.ToString());
        }
        /// <summary>
        /// Same insert, but the operate text comes from Title, escaped like the other values.
        /// </summary>
        public void SaveOldScore(string ParentID, int score, string ClassID,string Title, IDbTransaction pTran)
        {
            StringBuilder str = new StringBuilder();
            str.AppendFormat(@"
                insert into WX.dbo.Colago_Student_Credits_Log(userId,operate,integral,createDate,ClassID)
                select '{0}','{3}',{1},getdate(),'{2}'
            ", Esc(ParentID), score, Esc(ClassID), Esc(Title));
            SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, str.ToString());
        }
        /// <summary>
        /// Same query as CommunityDAO.GetOrgNoteID: the TID and its non-null ParentID, with no
        /// IsDelete filter.
        /// </summary>
        public DataTable GetOrgNoteID(string ParentID)
        {
            StringBuilder str=new StringBuilder();
            str.AppendFormat(@"  
                select * from (
                    select TID 
                    from MS31_SchoolCommunity where TID='{0}'
                    union all
                    select ParentID as TID
                    from MS31_SchoolCommunity where TID='{0}'
                ) as t where t.TID is not null
            ", Esc(ParentID));
            return SQLHelper.ExecuteDataset(str.ToString()).Tables[0];
        }
        #endregion
    }
}
