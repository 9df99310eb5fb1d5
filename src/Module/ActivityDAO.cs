/*
 * Reads activity templates and winter-activity records by formatting literal SQL text with
 * StringBuilder.AppendFormat and running it through SQLHelper.ExecuteDataset. Each method returns
 * only the first result table. String arguments are embedded after doubling single quotes; integer
 * arguments are formatted directly into the text. The school filter in GetMyActivity comes from
 * CurrentUserInfo, which the base class receives at construction, so an instance is tied to one
 * user.
 */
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
    public class ActivityDAO : BaseWSDAO
    {
        /// <summary>
        /// The user info goes to BaseWSDAO, which exposes it as CurrentUserInfo; GetMyActivity
        /// reads SchoolID from it.
        /// </summary>
        public ActivityDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {

        }
        /// <summary>
        /// 获取临时的
        /// </summary>
        public DataTable GetTempInfo()
        {
            StringBuilder str = new StringBuilder();
            // Returns every non-deleted row of type 'temp' with no school filter, so every caller
            // gets the same set.
            str.AppendFormat(@"  
                select ms30.TID,ms30.SchoolID,ms30.Title,ms30.Category,ms30.PageLink,ms30.MainContent,ms30.CoverImgUrl,ms30.QRCodeUrl,ms30.ZipUrl
	                ,ms30.ZipContent,ms30.TempType,ms30.ActivityDate,ms30.ActiveAddress,ms30.Remark
	                from MS30_ActivityTemplate as ms30 
                    where ms30.IsDelete=0 and ms30.TempType='temp' 
            ");
            return SQLHelper.ExecuteDataset(str.ToString()).Tables[0];
        }

        /// <summary>
        /// 获取我的
        /// </summary>
        public DataTable GetMyActivity( )
        {
            StringBuilder str = new StringBuilder();
            // Same column list as GetTempInfo, narrowed to the 'my' rows of the current user's
            // school.
            str.AppendFormat(@"  
                select ms30.TID,ms30.SchoolID,ms30.Title,ms30.Category,ms30.PageLink,ms30.MainContent,ms30.CoverImgUrl,ms30.QRCodeUrl,ms30.ZipUrl
	                ,ms30.ZipContent,ms30.TempType,ms30.ActivityDate,ms30.ActiveAddress,ms30.Remark
	                from MS30_ActivityTemplate as ms30 
                    where ms30.IsDelete=0 and ms30.TempType='my' and ms30.SchoolID='{0}'
            ",this.CurrentUserInfo.SchoolID);
            return SQLHelper.ExecuteDataset(str.ToString()).Tables[0];
        }

        /// <summary>
        /// 获取详情
        /// </summary>
        public DataTable GetActivityByID(string TID)
        {
            StringBuilder str = new StringBuilder();
            // Looks up by TID alone and has no IsDelete filter, so a deleted template is still
            // returned; an unknown TID gives an empty table. A null TID throws on Replace before
            // any query runs.
            str.AppendFormat(@"  
                select ms30.TID,ms30.SchoolID,ms30.Title,ms30.Category,ms30.PageLink,ms30.MainContent,ms30.CoverImgUrl,ms30.QRCodeUrl,ms30.ZipUrl
	                ,ms30.ZipContent,ms30.TempType,ms30.ActivityDate,ms30.ActiveAddress,ms30.Remark
	                from MS30_ActivityTemplate as ms30 
                    where ms30.TID='{0}'
            ",TID.Replace("'", "''"));
            return SQLHelper.ExecuteDataset(str.ToString()).Tables[0];
        }

        /// <summary>
        /// 通用活动
        /// </summary>
        public DataTable GetCommonActivity(string ActType)
        {
            StringBuilder str = new StringBuilder();
            // select * returns every column of the table, so callers depend on its current column
            // set; a null ActType throws on Replace.
            str.AppendFormat(@"  
                select * from  MS33_Common_Activity_Testing as ms30 
                    where ms30.ActType='{0}'
            ", ActType.Replace("'", "''"));
            return SQLHelper.ExecuteDataset(str.ToString()).Tables[0];
        }


        /// <summary>
        /// 冬季活动，获取每个人的评级
        /// </summary>
        public DataTable GetWA_Level(string PersonID,int AType)
        {
            StringBuilder str = new StringBuilder();
            // The inner distinct collapses repeated (PersonID, Level, ClassNo) rows, so the output
            // ClassNo is the number of distinct classes per level, not a row count. Example: rows
            // (Level 2, class 1), (Level 2, class 1), (Level 2, class 3) and (Level 1, class 1)
            // give Level 2 → 2 and Level 1 → 1, with the highest level first.
            str.AppendFormat(@"  
               select  PersonID,[Level],COUNT(1) as ClassNo
                from ( select distinct PersonID,[Level],ClassNo from dbo.MS35_ActivityWinter_nian
                where IsDelete=0 and PersonID='{0}' 
	                and AType={1}  ) as t
                group by PersonID,[Level] 
                order by [Level] desc 
            ", PersonID.Replace("'", "''"), AType);
            return SQLHelper.ExecuteDataset(str.ToString()).Tables[0];
        }

        /// <summary>
        /// 冬季活动，获取冬季活动能量值
        /// </summary>
        public DataTable GetWA_Level_Img(string PersonID)
        {
            StringBuilder str = new StringBuilder();
            // Sums ICount per ImgID over the person's non-deleted rows; ICount 2 and 3 under one
            // ImgID give LevelNum 5. An ImgID with no rows is absent, not zero.
            str.AppendFormat(@"  
                select  ImgID,SUM(ICount) as LevelNum
                    from TS35_ActivityWinter_nian_img 
                    where IsDelete=0 and PersonID='{0}'  
                    group by ImgID
                    order by ImgID
            ", PersonID.Replace("'", "''"));
            return SQLHelper.ExecuteDataset(str.ToString()).Tables[0];
        }
        /// <summary>
        /// 获取评级记录，用于检查
        /// </summary>
        public DataTable GetWA_LevelForCheck(string PersonID, int AType,int Level, int ClassNo)
        {
            StringBuilder str = new StringBuilder();
            // All four keys must match, so a non-empty table means a record for this person, type,
            // level and class already exists.
            str.AppendFormat(@"  
                select TID,SchoolID,PersonID,AType,[Level],ClassNo from MS35_ActivityWinter_nian 
                where IsDelete=0 and PersonID='{0}' and AType={1} and [Level]={2} and ClassNo={3}
            ", PersonID.Replace("'", "''"), AType,Level,ClassNo);
            return SQLHelper.ExecuteDataset(str.ToString()).Tables[0];
        }
    }
}
