/*
 * Reads and writes rows of the share-log table in SQL Server, always scoped to the current user's
 * school: every read filters on the SchoolID from CurrentUserInfo, and every write stamps that
 * SchoolID plus audit fields from the same user. Create inserts a full row, Update rewrites every
 * editable column, UpdateNotNull writes only the non-null ones, and the Delete overloads
 * soft-delete by setting IsDelete to 1 instead of removing rows. Reads run through SQLHelper
 * readers and turn each row into an entity with the static Load method. Write overloads that take
 * an IDbTransaction cast it to SqlTransaction before use, and run stand-alone when it is null.
 * Interface members that take Object keys cast them to Guid? and forward to the typed overloads.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.DAL.Base;
using DALMERO.Utility;
using DALMERO.Entity;
namespace DALMERO.DAL
{
    /// <summary>
    ///TS13_02_WeChart_Activity_ShareLogDAO: TS13_02_WeChart_Activity_ShareLog表数据访问实现.
    /// </summary>
    public class TS13_02_WeChart_Activity_ShareLogDAO : BaseWSDAO, ICRUDable<TS13_02_WeChart_Activity_ShareLogInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS13_02_WeChart_Activity_ShareLogInfo>
    {

        /// <summary>
        /// TS13_02_WeChart_Activity_ShareLogDAO
        /// </summary>
        /// <param name="pUserInfo">当前用户</param>
        public TS13_02_WeChart_Activity_ShareLogDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        #region ICRUDable Members

        /// <summary>
        /// Create
        /// </summary>
        /// <param name="pEntity"></param>
        public void Create(TS13_02_WeChart_Activity_ShareLogInfo pEntity)
        {
            // Passing null for the transaction makes the insert run as its own statement rather
            // than inside a caller's transaction.
            this.Create(pEntity, null);
        }

        /// <summary>
        /// Create
        /// 特别注意并发时TID的重复问题
        /// 
        /// </summary>
        /// <param name="pEntity">实体</param>
        /// <param name="pTran"></param>
        public void Create(TS13_02_WeChart_Activity_ShareLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // Whatever the caller put in SchoolID, the audit fields and IsDelete is overwritten
            // here. Only TID and the share fields come from the entity, and TID is not generated
            // in this method, so the caller must assign it.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // CreateDateTime and LastUpdateDateTime come from two separate DateTime.Now reads, so
            // they can differ by a small amount.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;
            StringBuilder strSql = new StringBuilder();

            strSql.Append("insert into [TS13_02_WeChart_Activity_ShareLog](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ShareNo],[ActID],[ShareSchoolID],[MicCode],[SharePersonID])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ShareNo,@ActID,@ShareSchoolID,@MicCode,@SharePersonID);");

            // The declared sizes cap the text values, for example 250 characters for ActID and
            // ShareSchoolID but 50 for ShareNo and MicCode.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@ShareNo", SqlDbType.VarChar,50),
					new SqlParameter("@ActID", SqlDbType.VarChar,250),
					new SqlParameter("@ShareSchoolID", SqlDbType.VarChar,250),
					new SqlParameter("@MicCode", SqlDbType.VarChar,50),
					new SqlParameter("@SharePersonID", SqlDbType.VarChar,50)};
            // Values are bound by array index, so this order must match the parameter array above
            // exactly. Reordering one list without the other would put values under the wrong
            // parameter names.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.ShareNo;
            parameters[8].Value = pEntity.ActID;
            parameters[9].Value = pEntity.ShareSchoolID;
            parameters[10].Value = pEntity.MicCode;
            parameters[11].Value = pEntity.SharePersonID;

            // A non-null transaction must really be a SqlTransaction, because the cast throws
            // InvalidCastException for any other IDbTransaction.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }


        /// <summary>
        ///GetByID
        /// </summary>
        /// <param name="pID"></param>
        /// <returns></returns>
        public TS13_02_WeChart_Activity_ShareLogInfo GetByID(Guid? pID)
        {
            // A null id returns null without going to the database.
            if (pID == null)
            {
                return null;
            }
            // The Guid is formatted straight into the SQL text. The filter also requires
            // IsDelete=0 and the current school, so a soft-deleted row or another school's row
            // yields null, just as a missing id does.
            string keyValues = pID.ToString();

            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat("select * from [TS13_02_WeChart_Activity_ShareLog] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", keyValues, CurrentUserInfo.SchoolID);

            TS13_02_WeChart_Activity_ShareLogInfo entity = null;
            using (SqlDataReader sdr = this.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                // Only the first row is turned into an entity. The break stops reading after it,
                // and if there are no rows entity stays null.
                while (sdr.Read())
                {
                    Load(sdr, out entity);
                    break;
                }
            }
            return entity;
        }


        /// <summary>
        /// GetByID
        /// </summary>
        /// <param name="pID"></param>
        /// <returns></returns>
        TS13_02_WeChart_Activity_ShareLogInfo ICRUDable<TS13_02_WeChart_Activity_ShareLogInfo>.GetByID(Object pID)
        {
            // Unboxing to Guid? accepts a boxed Guid or null. Any other runtime type throws
            // InvalidCastException before a query is built.
            Guid? id = (Guid?)pID;
            return this.GetByID(id);
        }


        /// <summary>
        ///GetAll
        /// </summary>
        /// <param name="pIncludeDeleted"></param>
        /// <returns></returns>
        public TS13_02_WeChart_Activity_ShareLogInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder sbSql = new StringBuilder();
            // True drops the IsDelete filter but keeps the school filter, so soft-deleted rows
            // come back only for the current school. The '1=1' keeps the WHERE clause well formed
            // when no other condition precedes the school filter.
            if (pIncludeDeleted)
            {
                sbSql.AppendFormat("select * from [TS13_02_WeChart_Activity_ShareLog] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                sbSql.AppendFormat("select * from [TS13_02_WeChart_Activity_ShareLog] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            List<TS13_02_WeChart_Activity_ShareLogInfo> entities = new List<TS13_02_WeChart_Activity_ShareLogInfo>();
            using (SqlDataReader objReader = this.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (objReader.Read())
                {
                    TS13_02_WeChart_Activity_ShareLogInfo entity;
                    Load(objReader, out entity);
                    entities.Add(entity);
                }
            }
            // When no rows match, the result is an empty array, not null.
            return entities.ToArray();
        }
        /// <summary>
        ///GetAll
        /// </summary>
        /// <returns></returns>
        public TS13_02_WeChart_Activity_ShareLogInfo[] GetAll()
        {
            // The parameterless form leaves out soft-deleted rows.
            return this.GetAll(false);
        }
        /// <summary>
        ///Update
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void Update(TS13_02_WeChart_Activity_ShareLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // SchoolID is reset from the current user, and the WHERE clause below also uses the
            // current user's SchoolID. Because of this, an update can only touch a row of the
            // caller's own school, whatever SchoolID the entity held.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            StringBuilder strSql = new StringBuilder();

            strSql.Append("update [TS13_02_WeChart_Activity_ShareLog] set ");
            // The SET list leaves out SchoolID, IsDelete and the create-audit columns. So Update
            // cannot move a row to another school, undelete it, or change who created it. Every
            // share column is written from the entity, unlike UpdateNotNull, which skips nulls.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ShareNo]=@ShareNo,[ActID]=@ActID,[ShareSchoolID]=@ShareSchoolID,[MicCode]=@MicCode,[SharePersonID]=@SharePersonID");
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@ShareNo", SqlDbType.VarChar,50),
					new SqlParameter("@ActID", SqlDbType.VarChar,250),
					new SqlParameter("@ShareSchoolID", SqlDbType.VarChar,250),
					new SqlParameter("@MicCode", SqlDbType.VarChar,50),
					new SqlParameter("@SharePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.ShareNo;
            parameters[3].Value = pEntity.ActID;
            parameters[4].Value = pEntity.ShareSchoolID;
            parameters[5].Value = pEntity.MicCode;
            parameters[6].Value = pEntity.SharePersonID;
            parameters[7].Value = pEntity.TID;
            // A null SchoolID is sent as DBNull. Under standard ANSI null comparison,
            // '[SchoolID]=NULL' matches no row, so the update then changes nothing.
            parameters[8].Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value;

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                // Without a transaction the update runs on its own, through the same SQLHelper
                // call used by Create.
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="pEntity"></param>
        public void Update(TS13_02_WeChart_Activity_ShareLogInfo pEntity)
        {
            this.Update(pEntity, null);
        }

        /// <summary>
        /// UpdateNotNull
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void UpdateNotNull(TS13_02_WeChart_Activity_ShareLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // needUpdateField records whether at least one 'column=@param,' pair was appended to
            // the SET list.
            bool needUpdateField = false;
            List<SqlParameter> parameterList = new List<SqlParameter>();

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS13_02_WeChart_Activity_ShareLog] set ");

            // LastUpdateDateTime was assigned just above, so this clause is included on every
            // call. Each call therefore refreshes the update stamp, even if no share field is set.
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                parameter.Value = pEntity.LastUpdateDateTime;
                parameterList.Add(parameter);
                needUpdateField = true;
            }

            // This is null only when CurrentUserInfo.PersonID is null, because the value was
            // copied from it above.
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.LastUpdatePersonID;
                parameterList.Add(parameter);
                needUpdateField = true;
            }

            // For this column and the ones after it, null means 'leave unchanged'. This method
            // therefore cannot clear a column to NULL, while an empty string is still written.
            if (pEntity.ShareNo != null)
            {
                strSql.Append("[ShareNo]=@ShareNo,");
                SqlParameter parameter = new SqlParameter("@ShareNo", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.ShareNo;
                parameterList.Add(parameter);
                needUpdateField = true;
            }

            if (pEntity.ActID != null)
            {
                strSql.Append("[ActID]=@ActID,");
                SqlParameter parameter = new SqlParameter("@ActID", SqlDbType.VarChar, 250);
                parameter.Value = pEntity.ActID;
                parameterList.Add(parameter);
                needUpdateField = true;
            }

            if (pEntity.ShareSchoolID != null)
            {
                strSql.Append("[ShareSchoolID]=@ShareSchoolID,");
                SqlParameter parameter = new SqlParameter("@ShareSchoolID", SqlDbType.VarChar, 250);
                parameter.Value = pEntity.ShareSchoolID;
                parameterList.Add(parameter);
                needUpdateField = true;
            }

            if (pEntity.MicCode != null)
            {
                strSql.Append("[MicCode]=@MicCode,");
                SqlParameter parameter = new SqlParameter("@MicCode", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.MicCode;
                parameterList.Add(parameter);
                needUpdateField = true;
            }

            if (pEntity.SharePersonID != null)
            {
                strSql.Append("[SharePersonID]=@SharePersonID,");
                SqlParameter parameter = new SqlParameter("@SharePersonID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.SharePersonID;
                parameterList.Add(parameter);
                needUpdateField = true;
            }


            if (!needUpdateField)
            {
                return;
            }
            // This removes the trailing comma left by the last appended pair. For example, 'set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[ShareNo]=@ShareNo,' becomes '...=@ShareNo'
            // before the WHERE clause is added.
            strSql.Remove(strSql.Length - 1, 1);
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The key parameters are added after the SET parameters. SqlClient binds text-command
            // parameters by name, so their position in the list does not matter here.
            SqlParameter tidParameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            tidParameter.Value = pEntity.TID;
            parameterList.Add(tidParameter);
            SqlParameter schoolParameter = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // As in Update, the WHERE clause uses the current user's school, not the entity's, and
            // a null school becomes DBNull.
            schoolParameter.Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value;
            parameterList.Add(schoolParameter);

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameterList.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameterList.ToArray());
            }
        }
        /// <summary>
        /// UpdateNotNull
        /// </summary>
        /// <param name="pEntity"></param>
        public void UpdateNotNull(TS13_02_WeChart_Activity_ShareLogInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="pEntity"></param>
        public void Delete(TS13_02_WeChart_Activity_ShareLogInfo pEntity)
        {
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void Delete(TS13_02_WeChart_Activity_ShareLogInfo pEntity, IDbTransaction pTran)
        {
            // Unlike the Guid? overload, which returns silently on null, this overload throws both
            // for a null entity and for an entity with no TID.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            if (pEntity.TID == null)
            {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // This forwards to the id-based soft delete. The entity object itself is not changed,
            // so its IsDelete and LastUpdate fields stay as they were.
            this.Delete(pEntity.TID, pTran);
        }



        /// <summary>
        /// Delete
        /// 
        /// </summary>
        /// <param name="pID"></param>
        /// <param name="pTran"></param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null id is a silent no-op rather than an error.
            if (pID == null)
            {
                return;
            }
            StringBuilder strSql = new StringBuilder();
            // This is a soft delete: the row stays, IsDelete becomes 1 and reads that filter
            // IsDelete=0 no longer return it, though GetAll(true) still does. The stamp comes from
            // the database server's getdate(), while Create and Update use the application's
            // DateTime.Now.
            strSql.AppendFormat("update [TS13_02_WeChart_Activity_ShareLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The update person is bound as NVarChar here, while Create and Update bind it as
            // VarChar. The school filter limits the delete to the current user's rows.
            SqlParameter[] prams = {
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
                new SqlParameter{ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}};
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), prams);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), prams);
            }
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="pID"></param>
        /// <param name="pTran"></param>
        void ICRUDable<TS13_02_WeChart_Activity_ShareLogInfo>.Delete(Object pID, IDbTransaction pTran)
        {
            // The same unboxing rule as the Object GetByID applies: null forwards as null and
            // becomes a no-op, and a non-Guid object throws.
            Guid? id = (Guid?)pID;
            this.Delete(id, pTran);
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="pEntities"></param>
        /// <param name="pTran"></param>
        public void Delete(TS13_02_WeChart_Activity_ShareLogInfo[] pEntities, IDbTransaction pTran)
        {
            // A null element throws ArgumentNullException before any SQL runs. An entity whose TID
            // is null is passed on as a null entry in the id list.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            // All ids go to the batch overload, so the whole array is soft-deleted in one UPDATE
            // statement.
            this.Delete(ids, pTran);
        }
        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="pEntities"></param>
        public void Delete(TS13_02_WeChart_Activity_ShareLogInfo[] pEntities)
        {
            this.Delete(pEntities, null);
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="pIDs"></param>
        public void Delete(Guid?[] pIDs)
        {
            this.Delete(pIDs, null);
        }


        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="pIDs"></param>
        /// <param name="pTran"></param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty id list does nothing, which also keeps the IN list below from being
            // empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            StringBuilder keyStrBuilder = new StringBuilder();
            foreach (Guid? keyValue in pIDs)
            {
                // Each id is quoted and followed by a comma. For two ids a and b the builder holds
                // 'a','b', and the Substring below drops the last comma, giving "'a','b'".
                keyStrBuilder.AppendFormat("'{0}',", keyValue.ToString());
            }
            StringBuilder strSql = new StringBuilder();
            // All ids go into one UPDATE through an IN list of literals rather than parameters.
            // Only the person and school are parameters, and the school filter applies to every
            // listed id.
            strSql.Append("update [TS13_02_WeChart_Activity_ShareLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 "
                    + " where [TID] in (" + keyStrBuilder.ToString().Substring(0, keyStrBuilder.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] prams = {
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}};

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), prams);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), prams);
            }
        }


        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="pIDs"></param>
        /// <param name="pTran"></param>
        void ICRUDable<TS13_02_WeChart_Activity_ShareLogInfo>.Delete(Object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> throws ArgumentNullException for a null array. Each element must be a
            // boxed Guid or null, otherwise ToArray throws InvalidCastException while it
            // enumerates.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, pTran);
        }
        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="pIDs"></param>
        void ICRUDable<TS13_02_WeChart_Activity_ShareLogInfo>.Delete(Object[] pIDs)
        {
            // This is the same conversion as the transactional overload, run with no transaction.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, null);
        }

        #endregion

        #region IQueryable Members

        /// <summary>
        /// Query
        /// </summary>
        /// <param name="pWhereConditions"></param>
        /// <param name="pOrderBys"></param>
        /// <returns></returns>
        public TS13_02_WeChart_Activity_ShareLogInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();

            // The fixed filter on IsDelete and the current school always applies. The helper's
            // WHERE and ORDER BY output is appended directly after it, with no separator added
            // here.
            strSql.AppendFormat("select * from [TS13_02_WeChart_Activity_ShareLog] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            //执行查询
            List<TS13_02_WeChart_Activity_ShareLogInfo> entities = new List<TS13_02_WeChart_Activity_ShareLogInfo>();
            // Every matching row is loaded into memory at once. An empty result gives an empty
            // array.
            using (SqlDataReader objReader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (objReader.Read())
                {
                    TS13_02_WeChart_Activity_ShareLogInfo entity;
                    Load(objReader, out entity);
                    entities.Add(entity);
                }
            }
            return entities.ToArray();

        }

        /// <summary>
        /// PagedQuery
        /// </summary>
        /// <param name="pWhereConditions"></param>
        /// <param name="pOrderBys">
        /// 排序 特别注意：如果要按更新时间倒序排序，排序字段应该设置成：[LastUpdateDateTime]
        /// </param>
        /// <param name="pPageSize"></param>
        /// <param name="pCurrentPageIndex"></param>
        /// <returns></returns>
        public PagedQueryResult<TS13_02_WeChart_Activity_ShareLogInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSqlCount = new StringBuilder();

            // The inner select numbers the filtered rows with row_number over the requested order.
            // The outer select then keeps only one page window of those numbers.
            strSql.Append("select * from (select row_number() over(");
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                strSql.Append(" order by ");
                foreach (OrderBy orderBy in pOrderBys)
                {
                    // Each field name is wrapped in brackets, with any ']' doubled so the name
                    // stays a single identifier, and a null name becomes '[]'. Any direction other
                    // than Asc is written as desc.
                    strSql.AppendFormat("[{0}] {1},", (orderBy.FieldName ?? string.Empty).Replace("]", "]]"), orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // This removes the trailing comma after the last 'field direction,' pair.
                strSql.Remove(strSql.Length - 1, 1);
            }
            else
            {
                // Without any order-by input, the rows are numbered by TID descending, because
                // row_number needs an ORDER BY.
                strSql.AppendFormat(" order by [TID] desc");
            }
            // The count query uses the same base filter as the page query, so RowCount describes
            // the same set that the pages are cut from.
            strSql.AppendFormat(") as ___rn,* from [TS13_02_WeChart_Activity_ShareLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            strSqlCount.AppendFormat("select count(1) from [TS13_02_WeChart_Activity_ShareLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);

            if (pWhereConditions != null)
            {
                foreach (IWhereCondition whereCondition in pWhereConditions)
                {
                    // Each condition's expression is joined with ' and ' into both the page query
                    // and the count query, so both always see the same filter.
                    strSql.AppendFormat(" and {0}", whereCondition.GetExpression());
                    strSqlCount.AppendFormat(" and {0}", whereCondition.GetExpression());
                }
            }

            // The page index is zero-based. With page size 10, index 0 keeps rows 1 to 10 and
            // index 2 keeps rows 21 to 30. A page past the end, or a negative index, returns no
            // entities.
            strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * (pCurrentPageIndex), pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<TS13_02_WeChart_Activity_ShareLogInfo> result = new PagedQueryResult<TS13_02_WeChart_Activity_ShareLogInfo>();
            //执行查询
            List<TS13_02_WeChart_Activity_ShareLogInfo> entities = new List<TS13_02_WeChart_Activity_ShareLogInfo>();
            using (SqlDataReader objReader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (objReader.Read())
                {
                    TS13_02_WeChart_Activity_ShareLogInfo entity;
                    Load(objReader, out entity);
                    entities.Add(entity);
                }
            }
            result.Entities = entities.ToArray();

            // The count is a second database round trip, made after the page rows have been read.
            int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(strSqlCount.ToString()));
            result.RowCount = rowCount;
            int divResult = 0;
            // PageCount is rowCount divided by pPageSize, rounded up. For example, 25 rows at size
            // 10 gives 2 with remainder 5, so 3 pages, while 20 rows gives exactly 2. A page size
            // of 0 throws DivideByZeroException here, after both queries have run.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out divResult);
            if (divResult > 0) result.PageCount++;
            return result;

        }

        /// <summary>
        /// QueryByEntity
        /// </summary>
        /// <param name="pQueryEntity">查询实体</param>
        /// <param name="pOrderBys"></param>
        /// <returns></returns>
        public TS13_02_WeChart_Activity_ShareLogInfo[] QueryByEntity(TS13_02_WeChart_Activity_ShareLogInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // The entity is turned into equality conditions, which then go through the same path
            // as Query, including the fixed school and IsDelete filter.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(whereConditions, pOrderBys);
        }

        /// <summary>
        /// PagedQueryByEntity
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <param name="pOrderBys"></param>
        /// <param name="pPageSize"></param>
        /// <param name="pCurrentPageIndex"></param>
        /// <returns></returns>
        public PagedQueryResult<TS13_02_WeChart_Activity_ShareLogInfo> PagedQueryByEntity(TS13_02_WeChart_Activity_ShareLogInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // The filter built from the entity is used for both the page query and the count query
            // inside PagedQuery.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 根据实体属性值得到查询语句
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <returns></returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS13_02_WeChart_Activity_ShareLogInfo pQueryEntity)
        {
            //组合查询条件
            List<EqualsCondition> whereConditions = new List<EqualsCondition>();

            // Each non-null property becomes one equality condition. SchoolID and IsDelete are
            // never added, because the query methods already apply their own school and IsDelete
            // filter. A null query entity throws NullReferenceException at this first property
            // access.
            if (pQueryEntity.TID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }

            if (pQueryEntity.CreateDateTime != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }

            if (pQueryEntity.CreatePersonID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }

            if (pQueryEntity.LastUpdateDateTime != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }

            if (pQueryEntity.LastUpdatePersonID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }

            if (pQueryEntity.ShareNo != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "ShareNo", Value = pQueryEntity.ShareNo });
            }

            if (pQueryEntity.ActID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "ActID", Value = pQueryEntity.ActID });
            }

            if (pQueryEntity.ShareSchoolID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "ShareSchoolID", Value = pQueryEntity.ShareSchoolID });
            }

            if (pQueryEntity.MicCode != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "MicCode", Value = pQueryEntity.MicCode });
            }

            if (pQueryEntity.SharePersonID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "SharePersonID", Value = pQueryEntity.SharePersonID });
            }


            // An entity with no non-null properties gives an empty array, and in PagedQuery this
            // adds no extra clause.
            return whereConditions.ToArray();
        }
        #endregion

        /// <summary>
        ///Load
        /// </summary>
        /// <param name="pReader"></param>
        /// <param name="pInstance"></param>
        public static void Load(IDataReader pReader, out TS13_02_WeChart_Activity_ShareLogInfo pInstance)
        {
            // A fresh entity is created and its PersistenceHandle is attached and loaded before
            // any column value is copied in.
            pInstance = new TS13_02_WeChart_Activity_ShareLogInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();

            // Columns are read by name, so the result set must contain every one of these columns.
            // Extra columns, such as ___rn from PagedQuery, are ignored, and a DBNull value leaves
            // the property at its default.
            if (pReader["TID"] != DBNull.Value)
            {
                // The cast needs the column to come back as a uniqueidentifier, that is a boxed
                // Guid. Any other type throws InvalidCastException.
                pInstance.TID = (Guid?)pReader["TID"];
            }
            if (pReader["SchoolID"] != DBNull.Value)
            {
                pInstance.SchoolID = (String)pReader["SchoolID"];
            }
            if (pReader["CreateDateTime"] != DBNull.Value)
            {
                pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            }
            if (pReader["CreatePersonID"] != DBNull.Value)
            {
                pInstance.CreatePersonID = (String)pReader["CreatePersonID"];
            }
            if (pReader["LastUpdateDateTime"] != DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            }
            if (pReader["LastUpdatePersonID"] != DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (String)pReader["LastUpdatePersonID"];
            }
            if (pReader["IsDelete"] != DBNull.Value)
            {
                // Unboxing to int? needs a boxed Int32. A column returned as another numeric type,
                // such as smallint or bit, would throw InvalidCastException.
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            }
            if (pReader["ShareNo"] != DBNull.Value)
            {
                pInstance.ShareNo = (String)pReader["ShareNo"];
            }
            if (pReader["ActID"] != DBNull.Value)
            {
                pInstance.ActID = (String)pReader["ActID"];
            }
            if (pReader["ShareSchoolID"] != DBNull.Value)
            {
                pInstance.ShareSchoolID = (String)pReader["ShareSchoolID"];
            }
            if (pReader["MicCode"] != DBNull.Value)
            {
                pInstance.MicCode = (String)pReader["MicCode"];
            }
            if (pReader["SharePersonID"] != DBNull.Value)
            {
                // This is the last column mapped. Any table column not listed above is never
                // copied into the entity.
                pInstance.SharePersonID = (String)pReader["SharePersonID"];
            }

        }

    }
}
