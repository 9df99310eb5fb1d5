/*
 * Reads system menu rows from SMS01_SystemMenu and soft-deletes API details. Each read streams
 * rows from a SqlDataReader, turns each row into an SMS01_SystemMenuInfo through
 * SMS01_SystemMenuDAO.Load, and returns an array that is empty when nothing matches. Reads only
 * take rows with IsDelete 0 and IsSystem 1. They differ by ParentID: top-level entries, the
 * children of one entry, or all rows.
 */
using System.Collections.Generic;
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
    /// <summary>
    /// SMS01_SystemMenu 
    /// 菜单资源定义表
    /// </summary>
    public class SystemMenuDAO : BaseWSDAO
    {
        public SystemMenuDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        { }

        #region 自定义

        /// <summary>
        ///  查询模式菜单 
        /// </summary>
        public SMS01_SystemMenuInfo[] GetModeList()
        {
            string sql = string.Format(@" 
             select * from SMS01_SystemMenu where IsDelete=0 and IsSystem=1 and ParentID is null
                ");
            List<SMS01_SystemMenuInfo> aList = new List<SMS01_SystemMenuInfo>();
            // The using block closes the reader even if Load throws partway through the rows.
            using (SqlDataReader dr = this.SQLHelper.ExecuteReader(sql.ToString()))
            {
                while (dr.Read())
                {
                    SMS01_SystemMenuInfo tmpEntity;
                    // Load fills tmpEntity from the current row. Entities keep the order the
                    // database returns, since no ORDER BY is given.
                    SMS01_SystemMenuDAO.Load(dr, out tmpEntity);
                    aList.Add(tmpEntity);
                }
            }
            return aList.ToArray();
        }
        /// <summary>
        ///  查询模式菜单 
        /// </summary>
        public SMS01_SystemMenuInfo[] GetPageListByModeID(string ModeID)
        {
            // A null ModeID becomes '' and ParentID='' never matches a null ParentID, so this
            // never returns top-level entries; GetModeList covers those.
            string sql = string.Format(@" 
             select * from SMS01_SystemMenu where IsDelete=0 and IsSystem=1 
                and ParentID=@ModeID
                ");
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@ModeID", Value = ModeID ?? string.Empty }
                                };
            List<SMS01_SystemMenuInfo> aList = new List<SMS01_SystemMenuInfo>();
            using (SqlDataReader dr = this.SQLHelper.ExecuteReader(CommandType.Text, sql.ToString(), paramters))
            {
                while (dr.Read())
                {
                    SMS01_SystemMenuInfo tmpEntity;
                    SMS01_SystemMenuDAO.Load(dr, out tmpEntity);
                    aList.Add(tmpEntity);
                }
            }
            return aList.ToArray();
        }

        public SMS01_SystemMenuInfo[] GetSysCatelogList()
        {
            // Same filter without any ParentID condition, so top-level entries and their children
            // come back mixed in one array.
            string sql = string.Format(@" 
             select * from SMS01_SystemMenu where IsDelete=0 and IsSystem=1 
                ");
            List<SMS01_SystemMenuInfo> aList = new List<SMS01_SystemMenuInfo>();
            using (SqlDataReader dr = this.SQLHelper.ExecuteReader(sql.ToString()))
            {
                while (dr.Read())
                {
                    SMS01_SystemMenuInfo tmpEntity;
                    SMS01_SystemMenuDAO.Load(dr, out tmpEntity);
                    aList.Add(tmpEntity);
                }
            }
            return aList.ToArray();
        }



        /// <summary>
        /// 按接口ID删除接口明细
        /// </summary>
        public void DeleteApiDetailByApiTid(string pID, IDbTransaction pTran)
        {
            // A null id returns without touching the database; an empty string still runs the
            // update.
            if (pID == null)
            {
                return;
            }
            StringBuilder sbSql = new StringBuilder();
            // Soft delete: sets IsDelete=1 and stamps the time and the current account and person
            // ids on every SMS05_SystemApiDetail row with that ApiID, so several rows can change
            // at once.
            sbSql.AppendFormat(@"update [SMS05_SystemApiDetail] set [LastUpdateDateTime]=getdate(),[LastUpdateAccountID]=@LastUpdateAccountID,[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [ApiID]=@ApiID;");
            SqlParameter[] paramters = {
						new SqlParameter()
						{ ParameterName = "@LastUpdateAccountID", SqlDbType = SqlDbType.NVarChar,Size=50,Value = ((BasicUserInfo)this.CurrentUserInfo).AccountID },
						new SqlParameter()
						{ ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar,Size=50,Value = ((BasicUserInfo)this.CurrentUserInfo).PersonID },
						new SqlParameter()
						{ ParameterName = "@ApiID", SqlDbType = SqlDbType.NVarChar,Size=50,Value = pID }
                                };
            // With a transaction, the update runs inside it and commits or rolls back with the
            // caller's other work. The cast throws unless pTran is a SqlTransaction. Without a
            // transaction, the update runs on its own.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, sbSql.ToString(), paramters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sbSql.ToString(), paramters);
            }
        }
        #endregion
    }
}
