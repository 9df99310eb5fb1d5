/*
 * Maps rows of the MS17_WeChatFrontPage table to and from MS17_WeChatFrontPageInfo objects for the
 * school of the user passed to the constructor. Every write stamps that user's school and person
 * ID onto the row, and every read, update and delete filters on that school, so one instance works
 * only with that school's rows. Deletes are soft: they set IsDelete to 1, and all reads except
 * GetAll(true) skip such rows. Each write has an overload taking an IDbTransaction and a shorter
 * one that passes null. Every result set goes through the static Load method to become entities.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL
{
    /// <summary>
    ///他袄薄撤嵌悠涤熏荧峡捞磅靖拱捞绰 Data Access Object 努贰胶 胶歹甫 唱鸥郴绰 努贰胶涝聪促. 
    /// </summary>
    public class MS17_WeChatFrontPageDAO : BaseWSDAO, ICRUDable<MS17_WeChatFrontPageInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS17_WeChatFrontPageInfo>
    {
        #region Constructors and Destructor

        /// <summary>
        /// 盎脚钦聪促.
        /// </summary>
        /// <param name="pUserInfo">窍疵记沥焊甫 盎脚攫聪促.</param>
        public MS17_WeChatFrontPageDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        #endregion
        #region ICRUDable Members

        /// <summary>
        /// 贸府 捞亥飘 汲沥 傍蜡 肯券
        /// </summary>
        /// <param name="pEntity"></param>
        public void Create(MS17_WeChatFrontPageInfo pEntity)
        {
            // Passing null makes the full overload run the insert on its own, outside any
            // transaction.
            this.Create(pEntity, null);

        }

        /// <summary>
        /// 贸府 捞亥飘 汲沥 傍蜡 率肯券
        /// </summary>
        /// <param name="pEntity"></param>
        public void Create(MS17_WeChatFrontPageInfo pEntity, IDbTransaction pTran)
        {
            //=============巩力搬俊辑 荤侩窍绰，喀俊父 贸府窍搁 登绰俺
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // The caller's audit and school values are overwritten, so the entity comes back
            // holding what was stored. Only TID and the banner, code and remark fields come from
            // the caller, and TID is not generated here, so the caller must set it before calling.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // New rows start as not deleted. Delete later sets this to 1 instead of removing the
            // row.
            pEntity.IsDelete = 0;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [MS17_WeChatFrontPage](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[BannerTitle],[BannerSubtitle],[BannerImgUrl],[SchoolCode],[MicCode],[Remark])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@BannerTitle,@BannerSubtitle,@BannerImgUrl,@SchoolCode,@MicCode,@Remark);");


            // Column list, VALUES list, this array and the index-based assignments below must stay
            // in the same order. Adding a column means adding it at the same position in all four.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@BannerTitle", SqlDbType.VarChar,500),
					new SqlParameter("@BannerSubtitle", SqlDbType.VarChar,500),
					new SqlParameter("@BannerImgUrl", SqlDbType.VarChar,150),
					new SqlParameter("@SchoolCode", SqlDbType.VarChar,50),
					new SqlParameter("@MicCode", SqlDbType.VarChar,50),
					new SqlParameter("@Remark", SqlDbType.VarChar,500)};
            // The audit values written here are the ones stamped onto the entity a few lines
            // above, not whatever the caller passed in.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.BannerTitle;
            parameters[8].Value = pEntity.BannerSubtitle;
            parameters[9].Value = pEntity.BannerImgUrl;
            parameters[10].Value = pEntity.SchoolCode;
            parameters[11].Value = pEntity.MicCode;
            parameters[12].Value = pEntity.Remark;

            // A supplied transaction is cast to SqlTransaction, so any other IDbTransaction
            // implementation throws InvalidCastException. Without one, the helper runs the
            // statement by itself.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 弃泵登绰 单捞磐甫 哪覆聪促.
        /// </summary>
        /// <returns></returns>
        public MS17_WeChatFrontPageInfo GetByID(Guid? pID)
        {
            // A null ID returns null without touching the database.
            if (pID == null)
            {
                return null;
            }
            // Guid ToString gives the standard hyphenated text, which SQL Server converts when
            // comparing it with the uniqueidentifier TID column.
            string strID = pID.ToString();
            StringBuilder strSql = new StringBuilder();
            // Rows that are soft-deleted or belong to another school are not found. For them the
            // method returns null, just as for a TID that does not exist.
            strSql.AppendFormat("select * from [MS17_WeChatFrontPage] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strID, this.CurrentUserInfo.SchoolID);
            MS17_WeChatFrontPageInfo result = null;
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is loaded, and the break stops the loop after it. result
                // stays null if the reader returns no rows.
                while (reader.Read())
                {
                    Load(reader, out result);
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 弃泵登绰 单捞磐甫 哪覆聪促.
        /// </summary>
        /// <returns></returns>
        MS17_WeChatFrontPageInfo ICRUDable<MS17_WeChatFrontPageInfo>.GetByID(object pID)
        {
            // A boxed Guid or null unboxes to Guid?, and any other key type throws
            // InvalidCastException here.
            Guid? id = (Guid?)pID;
            return this.GetByID(id);
        }

        /// <summary>
        /// 赣魄 单捞磐甫 哪澜.
        /// </summary>
        /// <returns></returns>
        public MS17_WeChatFrontPageInfo[] GetAll(bool pIncludeDeleted)
        {
            //=============巩力搬俊辑 荤侩窍绰,喀俊父 贸府窍搁 登绰俺
            StringBuilder strSql = new StringBuilder();
            // Both branches keep the school filter. The flag only decides whether soft-deleted
            // rows (IsDelete=1) are included.
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [MS17_WeChatFrontPage] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [MS17_WeChatFrontPage] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }

            // Rows are collected in a list and returned as an array. No matching rows gives an
            // empty array, not null.
            IList<MS17_WeChatFrontPageInfo> result = new List<MS17_WeChatFrontPageInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    MS17_WeChatFrontPageInfo val;
                    Load(reader, out val);
                    result.Add(val);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// 赣魄 单捞磐甫 哪澜.
        /// </summary>
        /// <returns></returns>
        public MS17_WeChatFrontPageInfo[] GetAll()
        {
            // The parameterless form hides soft-deleted rows.
            return this.GetAll(false);
        }

        /// <summary>
        /// 绢恫 捞亥飘 汲沥 傍蜡 肯券
        /// </summary>
        /// <param name="pEntity"></param>
        public void Update(MS17_WeChatFrontPageInfo pEntity, IDbTransaction pTran)
        {
            //=============巩力搬俊辑 荤侩窍绰，喀俊父 贸府窍搁 登绰俺
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }


            // Only the LastUpdate fields are restamped. CreateDateTime, CreatePersonID and
            // IsDelete are not in the SET list below, so an update cannot change them or restore a
            // deleted row.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS17_WeChatFrontPage] set ");
            // Every listed column is written from the entity whether or not its property is set.
            // UpdateNotNull is the variant that skips null properties.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[BannerTitle]=@BannerTitle,[BannerSubtitle]=@BannerSubtitle,[BannerImgUrl]=@BannerImgUrl,[SchoolCode]=@SchoolCode,[MicCode]=@MicCode,[Remark]=@Remark");
            // Matching on SchoolID as well as TID means a TID from another school matches no rows.
            // The affected-row count is not checked, so that case and a missing TID both return
            // without error.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@BannerTitle", SqlDbType.VarChar,500),
					new SqlParameter("@BannerSubtitle", SqlDbType.VarChar,500),
					new SqlParameter("@BannerImgUrl", SqlDbType.VarChar,150),
					new SqlParameter("@SchoolCode", SqlDbType.VarChar,50),
					new SqlParameter("@MicCode", SqlDbType.VarChar,50),
					new SqlParameter("@Remark", SqlDbType.VarChar,500),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.BannerTitle;
            parameters[3].Value = pEntity.BannerSubtitle;
            parameters[4].Value = pEntity.BannerImgUrl;
            parameters[5].Value = pEntity.SchoolCode;
            parameters[6].Value = pEntity.MicCode;
            parameters[7].Value = pEntity.Remark;
            parameters[8].Value = pEntity.TID;
            // The school filter takes the current user's school directly, which equals the value
            // just stamped onto the entity.
            parameters[9].Value = this.CurrentUserInfo.SchoolID;

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 绢恫 捞亥飘 汲沥 率肯券
        /// </summary>
        /// <param name="pEntity"></param>
        public void Update(MS17_WeChatFrontPageInfo pEntity)
        {
            // Runs the full update with no transaction.
            this.Update(pEntity, null);
        }

        /// <summary>
        /// 悼利牢 绢恫 捞亥飘 汲沥 傍蜡 肯券
        /// 困狼绢:牢 惑怕俊辑 酒囱堕腪捞飘 茄促窍搁 Update肺 贸府瞪 巴捞促.
        /// 悼利牢 绢恫 捞亥飘 汲沥 率肯券
        /// 困狼绢:牢 惑怕俊辑 酒囱堕腪捞飘 茄促窍搁 Update肺 贸府瞪 巴捞促.
        /// </summary>
        /// <param name="pEntity"></param>
        public void UpdateNotNull(MS17_WeChatFrontPageInfo pEntity, IDbTransaction pTran)
        {
            //=============巩力搬俊辑 荤侩窍绰，喀俊父 贸府窍搁 登绰俺
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // Stamping these before the checks below makes LastUpdateDateTime non-null. The SET
            // list therefore always starts with it, and the audit time is refreshed even when no
            // content property is set.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;



            // Tracks whether at least one column fragment was appended. With none, the statement
            // would read 'set  where', so the method returns before running it.
            bool isSetValue = false;

            List<SqlParameter> parameterList = new List<SqlParameter>();

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS17_WeChatFrontPage] set ");
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                parameterList.Add(new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8) { Value = pEntity.LastUpdateDateTime });
                isSetValue = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                parameterList.Add(new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50) { Value = pEntity.LastUpdatePersonID });
                isSetValue = true;
            }
            // Each non-null property adds one 'column=@param,' fragment and its parameter, and a
            // null property leaves its column as stored. An empty string is not null, so it does
            // overwrite the column.
            if (pEntity.BannerTitle != null)
            {
                strSql.Append("[BannerTitle]=@BannerTitle,");
                parameterList.Add(new SqlParameter("@BannerTitle", SqlDbType.VarChar, 500) { Value = pEntity.BannerTitle });
                isSetValue = true;
            }
            if (pEntity.BannerSubtitle != null)
            {
                strSql.Append("[BannerSubtitle]=@BannerSubtitle,");
                parameterList.Add(new SqlParameter("@BannerSubtitle", SqlDbType.VarChar, 500) { Value = pEntity.BannerSubtitle });
                isSetValue = true;
            }
            if (pEntity.BannerImgUrl != null)
            {
                strSql.Append("[BannerImgUrl]=@BannerImgUrl,");
                parameterList.Add(new SqlParameter("@BannerImgUrl", SqlDbType.VarChar, 150) { Value = pEntity.BannerImgUrl });
                isSetValue = true;
            }
            if (pEntity.SchoolCode != null)
            {
                strSql.Append("[SchoolCode]=@SchoolCode,");
                parameterList.Add(new SqlParameter("@SchoolCode", SqlDbType.VarChar, 50) { Value = pEntity.SchoolCode });
                isSetValue = true;
            }
            if (pEntity.MicCode != null)
            {
                strSql.Append("[MicCode]=@MicCode,");
                parameterList.Add(new SqlParameter("@MicCode", SqlDbType.VarChar, 50) { Value = pEntity.MicCode });
                isSetValue = true;
            }
            if (pEntity.Remark != null)
            {
                strSql.Append("[Remark]=@Remark,");
                parameterList.Add(new SqlParameter("@Remark", SqlDbType.VarChar, 500) { Value = pEntity.Remark });
                isSetValue = true;
            }
            if (!isSetValue)
            {
                return;
            }
            // Drops the trailing comma left by the last fragment, e.g. '...[Remark]=@Remark,'
            // becomes '...[Remark]=@Remark'.
            strSql.Remove(strSql.Length - 1, 1);
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // Parameters are matched by name, so adding SchoolID before TID here does not have to
            // follow their order in the SQL text.
            parameterList.Add(new SqlParameter("@SchoolID", SqlDbType.VarChar, 50) { Value = this.CurrentUserInfo.SchoolID });
            SqlParameter idParameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16) { Value = pEntity.TID };
            parameterList.Add(idParameter);

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameterList.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameterList.ToArray());
            }
        }
        /// <summary>
        /// 悼利牢 绢恫 捞亥飘 汲沥 率肯券
        /// 困狼绢:牢 惑怕俊辑 酒囱堕腪捞飘 茄促窍搁 Update肺 贸府瞪 巴捞促.
        /// </summary>
        /// <param name="pEntity"></param>
        public void UpdateNotNull(MS17_WeChatFrontPageInfo pEntity)
        {
            // Runs the partial update with no transaction.
            this.UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// 昆钎 捞亥飘 纠鼠.
        /// </summary>
        /// <param name="pEntity">昆钎窍绊磊窍绰 俺眉.</param>
        public void Delete(MS17_WeChatFrontPageInfo pEntity)
        {
            // Runs the soft delete with no transaction.
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// 昆钎 捞亥飘 纠鼠.
        /// </summary>
        /// <param name="pEntity">昆钎窍绊磊窍绰 俺眉.</param>
        public void Delete(MS17_WeChatFrontPageInfo pEntity, IDbTransaction pTran)
        {
            if (null == pEntity)
            {
                throw new ArgumentNullException("pEntity");
            }
            // Delete(Guid?) returns quietly on a null ID, but this overload treats an entity
            // without a TID as a caller error and throws ArgumentException.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // Only the TID is used, so the other entity properties play no part in the delete.
            this.Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// 昆钎 捞亥飘 纠鼠.
        /// </summary>
        /// <param name="pID">昆磐啊甫 绊诛 TID啊甫 厚啊钦聪促.</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            //=============巩力搬俊辑 荤侩窍绰，喀俊父 贸府窍搁 登绰俺
            if (pID == null)
            {
                // A null ID does nothing and is not treated as an error.
                return;
            }

            StringBuilder strSql = new StringBuilder();
            // Soft delete: the row stays in the table with IsDelete=1. The time comes from the
            // database server's getdate(), not the application's DateTime.Now used by Create and
            // Update.
            strSql.AppendFormat("update [MS17_WeChatFrontPage] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters ={
                                       new SqlParameter(){
                                        	ParameterName ="@LastUpdatePersonID",
                                            SqlDbType=System.Data.SqlDbType.NVarChar,
                                            Size=50,
                                            Value=this.CurrentUserInfo.PersonID},
                                       new SqlParameter(){                                       
                                            ParameterName="@SchoolID",
                                            SqlDbType=System.Data.SqlDbType.VarChar,
                                            Size=50,
                                            Value=this.CurrentUserInfo.SchoolID},
                                       new SqlParameter(){
                                        	ParameterName ="@TID",
                                            SqlDbType=System.Data.SqlDbType.UniqueIdentifier,
                                            Size=16,
                                            Value=pID}
                                   };
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
            }


        }

        /// <summary>
        /// 昆钎 捞亥飘 纠鼠.
        /// </summary>
        /// <param name="pID">昆磐啊甫 绊诛 TID啊甫 厚啊钦聪促.</param>
        void ICRUDable<MS17_WeChatFrontPageInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // Same unboxing rule as the explicit GetByID: only a boxed Guid or null is accepted.
            Guid? id = (Guid?)pID;
            this.Delete(id, pTran);
        }

        /// <summary>
        /// 昆钎 捞亥飘绊audaudLw纠鼠窍绰 巨荤林甫 肯傈登绰 吧肺.
        /// </summary>
        /// <param name="pEntities">昆钎窍绊磊窍绰 俺眉殿甸.</param>
        public void Delete(MS17_WeChatFrontPageInfo[] pEntities, IDbTransaction pTran)
        {
            // All entities are checked before any SQL runs, so one null element throws
            // ArgumentNullException and nothing is deleted. The collected IDs are then
            // soft-deleted in a single statement.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (null == pEntities[i])
                {
                    throw new ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            this.Delete(ids, pTran);
        }

        /// <summary>
        /// 昆钎 捞亥飘绊audaudLw纠鼠窍绰 巨荤林甫 肯傈登绰 吧肺.
        /// </summary>
        /// <param name="pEntities">昆钎窍绊磊窍绰 俺眉殿甸.</param>
        public void Delete(MS17_WeChatFrontPageInfo[] pEntities)
        {
            // Runs the batch soft delete with no transaction.
            this.Delete(pEntities, null);
        }

        /// <summary>
        /// 昆钎 捞亥飘绊audaudLw纠鼠窍绰 巨荤林甫 肯傈登绰 吧肺.
        /// </summary>
        /// <param name="pIDs">昆钎窍妨绰 俺眉父钦TID啊殿甸.</param>
        public void Delete(Guid?[] pIDs)
        {
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// 昆钎 捞亥飘绊audaudLw纠鼠窍绰 巨荤林甫 肯傈登绰 吧肺.
        /// </summary>
        /// <param name="pIDs">昆钎窍妨绰 俺眉父钦TID啊殿甸.</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            //=============巩力搬俊辑 荤侩窍绰，喀俊父 贸府窍搁 登绰俺
            if (pIDs == null || pIDs.Length == 0)
            {
                // A null or empty array returns without running any statement. This also avoids
                // building an empty IN list.
                return;
            }

            StringBuilder idsSb = new StringBuilder();
            foreach (Guid? id in pIDs)
            {
                // Each ID is written into the SQL text in quotes followed by a comma, e.g. two IDs
                // give 'a','b',. The Substring below cuts off the final comma.
                idsSb.AppendFormat("'{0}',", id.ToString());
            }
            StringBuilder strSql = new StringBuilder();
            // All listed IDs are soft-deleted in one statement, still limited to the current
            // school, so IDs belonging to another school are left unchanged.
            strSql.Append("update [MS17_WeChatFrontPage] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + idsSb.ToString().Substring(0, idsSb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters ={ 
                                       new SqlParameter(){
                                        	ParameterName ="@LastUpdatePersonID",
                                            SqlDbType=System.Data.SqlDbType.NVarChar,
                                            Size=50,
                                            Value=this.CurrentUserInfo.PersonID},
                                       new SqlParameter(){                                       
                                            ParameterName="@SchoolID",
                                            SqlDbType=System.Data.SqlDbType.VarChar,
                                            Size=50,
                                            Value=this.CurrentUserInfo.SchoolID}};

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
            }

        }

        /// <summary>
        /// 昆钎 捞亥飘绊audaudLw纠鼠窍绰 巨荤林甫 肯傈登绰 吧肺.
        /// </summary>
        /// <param name="pEntities">昆钎窍绊磊窍绰 俺眉殿甸.</param>
        void ICRUDable<MS17_WeChatFrontPageInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element. An element that is neither a Guid nor null throws
            // InvalidCastException when ToArray enumerates it.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, pTran);
        }

        /// <summary>
        /// 昆钎 捞亥飘绊audaudLw纠鼠窍绰 巨荤林甫 肯傈登绰 吧肺.
        /// </summary>
        /// <param name="pEntities">昆钎窍绊磊窍绰 俺眉殿甸.</param>
        void ICRUDable<MS17_WeChatFrontPageInfo>.Delete(object[] pIDs)
        {
            // Same conversion as the transactional overload, then the batch delete runs with no
            // transaction.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, null);
        }
        #endregion

        #region IQueryable Members

        /// <summary>
        /// 辑狼力府炼扒苞 沥纺惑铰 脚俊磊混扁蒲 Where 炼扒款康氓 荤侩 其捞霖 邓府俊 钦聪促. IS NULL 鳖瘤 脚虐矫错绰 荤侩磊 乔俊 嘎傈馆啊瘤 捍庇胶酚捞磐俊 父韩愁聪促.
        /// </summary>
        /// <param name="pWhereConditions">厘鉴等 Where 炼扒甸(AND扒栏肺 涝瘤登聪促)</param>        
        /// <param name="pOrderBys">沥纺 扑诀侩 炼扒阑 瘤沥钦聪促.</param>
        /// <returns>循俊 何钦捞 啊瓷窍 扑诀啊瘤 沥纺俊 富登绰 巨荤霖掺 丰府俊 甘俊 寇几鳖瘤 啊瘤绰 鸥涝捞 焊厘凳.</returns>
        public MS17_WeChatFrontPageInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();
            // The soft-delete and school filters are written first, and the text produced by
            // SQLUtil for the conditions and ordering is appended after them.
            strSql.AppendFormat("select * from [MS17_WeChatFrontPage] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            IList<MS17_WeChatFrontPageInfo> result = new List<MS17_WeChatFrontPageInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    MS17_WeChatFrontPageInfo val;
                    Load(reader, out val);
                    result.Add(val);
                }
            }
            // An empty array is returned when nothing matches.
            return result.ToArray();
        }

        /// <summary>
        /// 乞绢柳 辑狼力府炼扒拌 沥纺惑铰 傈芭秦捞飘, 胶飘费飘, 扑诀 炼扒甫 富绢 咯矾哭 巨荤林甫 沥狼 单捞磐 鸥涝 窍唱甫 弊措肺 规康绰 鸥涝俊 薯柳.
        /// </summary>
        /// <param name="pWhereConditions">厘鉴等 Where 炼扒甸(AND扒栏肺 涝瘤登聪促)</param>        
        /// <param name="pOrderBys">沥纺 扑诀侩 炼扒阑 瘤沥钦聪促.</param>        
        /// <param name="pPageSize">茄 局公霸殿狼 单捞磐 荐.</param>
        /// <param name="pPageNumber">0何磐 矫累. 拱巩俺.</param>
        /// <returns>订捞冻捞记(PageResult)甫 檬扁拳, 单捞磐 府胶飘客 鸥涝登绢乐绰 登葛 葛龙 檬扁拳 钦 鸥涝阑 拌滚捞窍咯 滚券扁.</returns>
        public PagedQueryResult<MS17_WeChatFrontPageInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Two statements are built side by side: the row query and a count(1) query with the
            // same filters. RowCount therefore reflects all matching rows, not just the page.
            StringBuilder totalSQLSB = new StringBuilder();
            StringBuilder countSQLSB = new StringBuilder();
            StringBuilder orderSQLSB = new StringBuilder();
            totalSQLSB.AppendFormat("select * from [MS17_WeChatFrontPage]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            countSQLSB.AppendFormat("select count(1) from [MS17_WeChatFrontPage]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition where in pWhereConditions)
                {
                    // Each condition's expression is joined with AND to both queries, keeping the
                    // count in step with the rows.
                    totalSQLSB.AppendFormat(" and {0}", where.GetExpression());
                    countSQLSB.AppendFormat(" and {0}", where.GetExpression());
                }
            }
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                orderSQLSB.Append(" order by ");
                foreach (OrderBy order in pOrderBys)
                {
                    // Field names are wrapped in brackets with any ']' doubled, so each name stays
                    // one identifier, and a null name becomes '[]'. E.g. FieldName BannerTitle
                    // with a non-ascending direction gives '[BannerTitle] desc,'.
                    orderSQLSB.AppendFormat("[{0}] {1},", (order.FieldName ?? string.Empty).Replace("]", "]]"), order.Direction == OrderByDirections.Ascending ? "asc" : "desc");
                }
                // Removes the comma after the last ordering.
                orderSQLSB.Remove(orderSQLSB.Length - 1, 1);
            }
            else
            {
                // row_number needs an ORDER BY, so without orderings TID descending is used. This
                // keeps rows in the same order from one page request to the next.
                orderSQLSB.AppendFormat(" order by [TID] desc");
            }
            // Wraps the filtered select as a derived table numbered by row_number in the chosen
            // order. The extra ___rn column reaches the reader, but Load reads columns by name and
            // ignores it.
            totalSQLSB.Insert(0, "select * from (select row_number() over(" + orderSQLSB.ToString() + ") as ___rn,* from (");
            // The page index is zero-based. With pPageSize 10 and pCurrentPageIndex 2, the bounds
            // are ___rn > 20 and ___rn <= 30, i.e. rows 21 to 30.
            totalSQLSB.AppendFormat(") as t ) as a where ___rn >{0} and ___rn <={1}", (pPageSize * pCurrentPageIndex), (pPageSize * (pCurrentPageIndex + 1)));

            PagedQueryResult<MS17_WeChatFrontPageInfo> result = new PagedQueryResult<MS17_WeChatFrontPageInfo>();
            IList<MS17_WeChatFrontPageInfo> entityList = new List<MS17_WeChatFrontPageInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(totalSQLSB.ToString()))
            {
                while (reader.Read())
                {
                    MS17_WeChatFrontPageInfo info;
                    Load(reader, out info);
                    entityList.Add(info);
                }
            }
            // Entities holds only the current page. A page past the end gives an empty array,
            // while RowCount and PageCount still describe the full result.
            result.Entities = entityList.ToArray();

            // The count runs as a separate statement after the page has been read, with no
            // transaction joining the two.
            int count = Convert.ToInt32(this.SQLHelper.ExecuteScalar(countSQLSB.ToString()));
            result.RowCount = count;
            int totalPageCalBase = 0;
            // Page count is the count divided by page size, rounded up. 25 rows at 10 per page
            // gives quotient 2 with remainder 5, so 3 pages, and 0 rows gives 0 pages. A page size
            // of 0 makes Math.DivRem throw DivideByZeroException.
            result.PageCount = Math.DivRem(count, pPageSize, out totalPageCalBase);
            if (totalPageCalBase > 0)
            {
                result.PageCount++;
            }
            return result;
        }

        /// <summary>
        /// 辑狼力府炼扒苞 沥纺惑铰 巨荤霖 沥寸 俺眉甫 牢磊肺 罐疽阑锭 贸府登绰 肋寸钦聪促.
        /// 捻钎 Entity俊 爱樊洒 厘鉴登绰 加己婴 null 加己篮 公矫窍瘤父 , 蔼 DateTime, int 鸥涝牢 锭绰 扁夯蔼捞 乞绰 蔼捞啊 陛涝 利侩登聪 夸 medium 甸绢 淀牢啊 殿廉肺 咯怕客咯具钦聪促.
        /// </summary>
        /// <param name="pQueryEntity">拌狼扁傅绊绰 扁绢登绰 啊柳 捞亥飘 免仿洒甫 啊柳啊绊乐绰 俺眉. </param>
        /// <param name="pOrderBys">沥纺 扑诀侩 炼扒甸.</param>
        /// <returns></returns>
        public MS17_WeChatFrontPageInfo[] QueryByEntity(MS17_WeChatFrontPageInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Non-null properties become equality conditions, which Query applies on top of its
            // own school and soft-delete filters.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.Query(whereConditions, pOrderBys);
        }

        /// <summary>
        /// QueryByEntity 鳖瘤 公矫 啊瓷秦瘤风喊 己瞒俊 蝶扼 咯矾哭万府 傈芭 函锅蔼 沥纺惑铰夯 俊搁磐窍绊
        /// 其唱费 蛮炔窍绊 措扁秦具 窍绰 栏肺 巨 扁涝俊 仅刚 脚疙肺 蝶肺 沥狼窍扁肺 茄农.
        /// 订捞冻捞记(PageResult) 鸥涝狼 匙苞甫 馆券入聪促.
        /// </summary>
        /// <param name="pQueryEntity">窃荐 扁霖.</param>
        /// <param name="pOrderBys">沥纺 炼扒.</param>
        /// <param name="pPageSize">肺林档 1 捞惑捞绢具 茄促.</param>
        /// <param name="pCurrentPageIndex">货肺窍妨绰 技捞瘤 锅龋.</param>
        /// <returns></returns>
        public PagedQueryResult<MS17_WeChatFrontPageInfo> PagedQueryByEntity(MS17_WeChatFrontPageInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion as QueryByEntity, but the conditions go to the paged query, so the
            // page rules and page-count arithmetic of PagedQuery apply.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 厘隔 Entity俊 Where 炼扒俊 蒲篮 墨皋普苞 窍扼固磐甫 眠免 焊霖促.
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <returns></returns>
        public static IWhereCondition[] GetWhereConditionByEntity(MS17_WeChatFrontPageInfo pQueryEntity)
        {
            // pQueryEntity must not be null, because its properties are read without a check.
            // SchoolID and IsDelete are not turned into conditions, since Query and PagedQuery
            // already filter on them.
            List<EqualsCondition> parameterList = new List<EqualsCondition>();

            // Each non-null property adds one EqualsCondition naming its column, and null
            // properties add nothing. An entity with no properties set yields an empty array, and
            // PagedQuery then adds no extra condition.
            if (pQueryEntity.TID != null)
            {
                parameterList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                parameterList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                parameterList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                parameterList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                parameterList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.BannerTitle != null)
            {
                parameterList.Add(new EqualsCondition() { FieldName = "BannerTitle", Value = pQueryEntity.BannerTitle });
            }
            if (pQueryEntity.BannerSubtitle != null)
            {
                parameterList.Add(new EqualsCondition() { FieldName = "BannerSubtitle", Value = pQueryEntity.BannerSubtitle });
            }
            if (pQueryEntity.BannerImgUrl != null)
            {
                parameterList.Add(new EqualsCondition() { FieldName = "BannerImgUrl", Value = pQueryEntity.BannerImgUrl });
            }
            if (pQueryEntity.SchoolCode != null)
            {
                parameterList.Add(new EqualsCondition() { FieldName = "SchoolCode", Value = pQueryEntity.SchoolCode });
            }
            if (pQueryEntity.MicCode != null)
            {
                parameterList.Add(new EqualsCondition() { FieldName = "MicCode", Value = pQueryEntity.MicCode });
            }
            if (pQueryEntity.Remark != null)
            {
                parameterList.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });
            }
            return parameterList.ToArray();
        }

        #endregion

        #region 咀记 皋家 官操扁

        /// <summary>
        /// IDataReader捞 啊府懦栏肺 何磐 Entity俺眉甫 积己秦辑 蔼阑 盎脚柯促.
        /// DBNull.Value 喊促绰 鸥涝俊 蝶弗 扁夯蔼栏肺 蔼阑 汲沥
        /// </summary>
        public static void Load(IDataReader pReader, out MS17_WeChatFrontPageInfo pInstance)
        {
            // A new entity is created for every row, so each call to Load returns an independent
            // object.
            pInstance = new MS17_WeChatFrontPageInfo();
            pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();


            // Columns are read by name, so the order of SELECT * columns does not matter, and a
            // missing column makes the indexer throw. DBNull columns are skipped and keep the
            // entity's default. Other values are cast directly, so a column whose database type
            // does not match its cast (e.g. IsDelete not an int) throws InvalidCastException.
            if (pReader["TID"] != System.DBNull.Value)
            {
                pInstance.TID = (System.Guid?)pReader["TID"];
            }
            if (pReader["SchoolID"] != System.DBNull.Value)
            {
                pInstance.SchoolID = (System.String)pReader["SchoolID"];
            }
            if (pReader["CreateDateTime"] != System.DBNull.Value)
            {
                pInstance.CreateDateTime = (System.DateTime?)pReader["CreateDateTime"];
            }
            if (pReader["CreatePersonID"] != System.DBNull.Value)
            {
                pInstance.CreatePersonID = (System.String)pReader["CreatePersonID"];
            }
            if (pReader["LastUpdateDateTime"] != System.DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (System.DateTime?)pReader["LastUpdateDateTime"];
            }
            if (pReader["LastUpdatePersonID"] != System.DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (System.String)pReader["LastUpdatePersonID"];
            }
            if (pReader["IsDelete"] != System.DBNull.Value)
            {
                pInstance.IsDelete = (System.Int32?)pReader["IsDelete"];
            }
            if (pReader["BannerTitle"] != System.DBNull.Value)
            {
                pInstance.BannerTitle = (System.String)pReader["BannerTitle"];
            }
            if (pReader["BannerSubtitle"] != System.DBNull.Value)
            {
                pInstance.BannerSubtitle = (System.String)pReader["BannerSubtitle"];
            }
            if (pReader["BannerImgUrl"] != System.DBNull.Value)
            {
                pInstance.BannerImgUrl = (System.String)pReader["BannerImgUrl"];
            }
            if (pReader["SchoolCode"] != System.DBNull.Value)
            {
                pInstance.SchoolCode = (System.String)pReader["SchoolCode"];
            }
            if (pReader["MicCode"] != System.DBNull.Value)
            {
                pInstance.MicCode = (System.String)pReader["MicCode"];
            }
            if (pReader["Remark"] != System.DBNull.Value)
            {
                pInstance.Remark = (System.String)pReader["Remark"];
            }
        }
        #endregion
    }
}
