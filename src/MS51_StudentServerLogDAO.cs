/*
 * Reads and writes rows of the MS51_StudentServerLog table in SQL Server, always limited to the
 * SchoolID of the current user. Create stamps the audit columns and inserts a row, and the update
 * methods rewrite either every editable column or only the non-null ones. Deletes are soft: they
 * set IsDelete=1 and never remove rows. GetByID, GetAll, Query and PagedQuery build select text,
 * run it through SQLHelper and turn each row into an entity with Load, and the *ByEntity variants
 * first turn an example entity into equality conditions. Every write takes an optional
 * IDbTransaction; with null, SQLHelper runs the statement on its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

using System.Data.SqlClient;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.DAL.Base;
using DALMERO.DAL;

namespace DALMERO.DAL
{
    /// <summary>
    /// 数据访问类:MS51_StudentServerLog
    /// </summary>
    public class MS51_StudentServerLogDAO : BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS51_StudentServerLogInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<DALMERO.Entity.MS51_StudentServerLogInfo>
    {
        #region  extensibility method define
        #region  CRUD
        /// <summary>
        /// The user info goes to BaseWSDAO, and every method below reads SchoolID and PersonID from
        /// CurrentUserInfo to scope rows and fill the audit columns.
        /// </summary>
        public MS51_StudentServerLogDAO(WSUserInfo pUserInfo)
            :
            base(pUserInfo)
        {

        }

        #region  插入
        public void Create(DALMERO.Entity.MS51_StudentServerLogInfo pEntity)
        {
            // Passing null for the transaction makes the insert run through SQLHelper without a
            // transaction.
            this.Create(pEntity, null);
        }

        /// <param name="pEntity">参数实体</param>
        public void Create(DALMERO.Entity.MS51_StudentServerLogInfo pEntity, System.Data.IDbTransaction pTran)
        {
            // The check comes first because the lines below write to the entity and would
            // otherwise fail on a null.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // These stamps overwrite whatever the caller set, and because the entity itself is
            // changed, the caller sees the stored values afterwards. The two DateTime.Now reads
            // are separate calls, so the creation and update times can differ by a few ticks.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = System.DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;

            // TID is taken from the entity as it is, because this method does not generate a key,
            // so the caller must assign it before calling.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("insert into [MS51_StudentServerLog](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[Title],[Content],[IsImportant],[StudentID],[PersonID])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@Title,@Content,@IsImportant,@StudentID,@PersonID);");

            // Each parameter's position in this array is the index used in the assignments below,
            // so reordering it means reindexing them. The sizes match the declared varchar widths,
            // for example 150 for Title and 800 for Content.
            SqlParameter[] paras = {
				    new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
				    new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
				    new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
				    new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
				    new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
				    new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
				    new SqlParameter("@IsDelete", SqlDbType.Int,4),
				    new SqlParameter("@Title", SqlDbType.VarChar,150),
				    new SqlParameter("@Content", SqlDbType.VarChar,800),
				    new SqlParameter("@IsImportant", SqlDbType.Int,4),
				    new SqlParameter("@StudentID", SqlDbType.VarChar,50),
				    new SqlParameter("@PersonID", SqlDbType.VarChar,50)};
            paras[0].Value = pEntity.TID;
            paras[1].Value = pEntity.SchoolID;
            paras[2].Value = pEntity.CreateDateTime;
            paras[3].Value = pEntity.CreatePersonID;
            paras[4].Value = pEntity.LastUpdateDateTime;
            paras[5].Value = pEntity.LastUpdatePersonID;
            paras[6].Value = pEntity.IsDelete;
            paras[7].Value = pEntity.Title;
            paras[8].Value = pEntity.Content;
            paras[9].Value = pEntity.IsImportant;
            paras[10].Value = pEntity.StudentID;
            paras[11].Value = pEntity.PersonID;
            // The cast means a transaction that is not a SqlTransaction throws
            // InvalidCastException before anything runs.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paras);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paras);
            }
        }

        #endregion

        #region  读取单个实体

        /// <summary>
        /// 获取单个实体
        /// </summary>
        public DALMERO.Entity.MS51_StudentServerLogInfo GetByID(System.Guid? pID)
        {
            // A missing key returns null without going to the database.
            if (!pID.HasValue)
            {
                return null;
            }
            // The Guid is written into the SQL as its hyphenated text inside quotes.
            string spID = pID.ToString();
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Rows that are soft-deleted or belong to another school are filtered out, so the
            // method returns null for them, just as it does for an unknown key.
            strSql.AppendFormat("select * from [MS51_StudentServerLog] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", spID, this.CurrentUserInfo.SchoolID);
            DALMERO.Entity.MS51_StudentServerLogInfo pInstance = null;
            // Only the first row is loaded. The break stops reading even if the key somehow
            // matched more than one row.
            using (SqlDataReader __reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (__reader.Read())
                {
                    Load(__reader, out pInstance);
                    break;
                }
            }
            return pInstance;
        }
        //结构性实现接口基方法
        DALMERO.Entity.MS51_StudentServerLogInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS51_StudentServerLogInfo>.GetByID(object pID)
        {
            // A boxed Guid or null casts cleanly, and null then yields null through the overload
            // above. Any other type throws InvalidCastException.
            System.Guid? ___keyVal = (System.Guid?)pID;
            return this.GetByID(___keyVal);
        }

        #endregion

        #region  得到全部对象

        /// <summary>
        /// 得到全部对象集合
        /// </summary>
        public DALMERO.Entity.MS51_StudentServerLogInfo[] GetAll(bool pIncludeDeleted)
        {
            // Both branches keep the school filter. pIncludeDeleted only decides whether rows with
            // IsDelete=1 are returned.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [MS51_StudentServerLog] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [MS51_StudentServerLog] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID); ;

            }
            // When no row matches, the result is an empty array, never null.
            IList<DALMERO.Entity.MS51_StudentServerLogInfo> pInstanceArr = new List<DALMERO.Entity.MS51_StudentServerLogInfo>();
            using (SqlDataReader __reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (__reader.Read())
                {
                    DALMERO.Entity.MS51_StudentServerLogInfo pInstance;
                    Load(__reader, out pInstance);
                    pInstanceArr.Add(pInstance);
                }
            }
            return pInstanceArr.ToArray();
        }
        public DALMERO.Entity.MS51_StudentServerLogInfo[] GetAll()
        {
            // By default, soft-deleted rows are left out.
            return this.GetAll(false);
        }
        #endregion

        #region  更新对象

        /// <summary>
        /// 更新对象
        /// </summary>
        public void Update(DALMERO.Entity.MS51_StudentServerLogInfo pEntity,System.Data.IDbTransaction pTran)
        {
            // Validated before the entity is stamped below.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // SchoolID is forced to the current school, and the update stamps are refreshed on the
            // caller's entity.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // The SET list leaves out SchoolID, IsDelete and the creation columns, so this method
            // cannot move a row to another school, undelete it or change who created it. Every
            // other listed column is written from the entity, unlike in UpdateNotNull.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("update [MS51_StudentServerLog] set ");
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[Title]=@Title,[Content]=@Content,[IsImportant]=@IsImportant,[StudentID]=@StudentID,[PersonID]=@PersonID");
            // Matching on SchoolID as well as TID means a TID from another school updates nothing.
            // The affected row count is not checked, so that case raises no error.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] paras = {
				    new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
				    new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
				    new SqlParameter("@Title", SqlDbType.VarChar,150),
				    new SqlParameter("@Content", SqlDbType.VarChar,800),
				    new SqlParameter("@IsImportant", SqlDbType.Int,4),
				    new SqlParameter("@StudentID", SqlDbType.VarChar,50),
				    new SqlParameter("@PersonID", SqlDbType.VarChar,50),
				    new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
				    new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            paras[0].Value = pEntity.LastUpdateDateTime;
            paras[1].Value = pEntity.LastUpdatePersonID;
            paras[2].Value = pEntity.Title;
            paras[3].Value = pEntity.Content;
            paras[4].Value = pEntity.IsImportant;
            paras[5].Value = pEntity.StudentID;
            paras[6].Value = pEntity.PersonID;
            paras[7].Value = pEntity.TID;
            // If the current user has no SchoolID, an empty string is used, so the statement only
            // matches rows whose SchoolID is empty.
            paras[8].Value = this.CurrentUserInfo.SchoolID ?? string.Empty;
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), paras);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), paras);
            }
        }
        public void Update(DALMERO.Entity.MS51_StudentServerLogInfo pEntity)
        {
            // Runs the full-column update without a transaction.
            this.Update(pEntity, null);
        }
        /// <summary>
        /// 指定列的值更新对象
        /// </summary>
        public void UpdateNotNull(DALMERO.Entity.MS51_StudentServerLogInfo pEntity, System.Data.IDbTransaction pTran)
        {
            //首先提取参数,生成SQL
            if (pEntity == null)
            {
                // Validated before the entity is changed.
                throw new System.ArgumentNullException("pEntity");
            }
            // The stamps are set before the column checks, so LastUpdateDateTime always has a
            // value when it is tested below.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // canUpdate records whether at least one SET item was appended. Each item ends with a
            // comma that is trimmed later.
            bool canUpdate = false;
            List<SqlParameter> paras = new List<SqlParameter>();
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("update [MS51_StudentServerLog] set ");
            // Because the stamp above has just been set, this branch is taken on every call.
            if (pEntity.LastUpdateDateTime.HasValue)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter para = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                para.Value = pEntity.LastUpdateDateTime;
                paras.Add(para);
                canUpdate = true;
            }
            // This column is only skipped when the current user's PersonID is null.
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter para = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                para.Value = pEntity.LastUpdatePersonID;
                paras.Add(para);
                canUpdate = true;
            }
            // A null property means "leave the column unchanged", while an empty string is not
            // null and is written.
            if (pEntity.Title != null)
            {
                strSql.Append("[Title]=@Title,");
                SqlParameter para = new SqlParameter("@Title", SqlDbType.VarChar,150);
                para.Value = pEntity.Title;
                paras.Add(para);
                canUpdate = true;
            }
            if (pEntity.Content != null)
            {
                strSql.Append("[Content]=@Content,");
                SqlParameter para = new SqlParameter("@Content", SqlDbType.VarChar,800);
                para.Value = pEntity.Content;
                paras.Add(para);
                canUpdate = true;
            }
            // For nullable value columns the test is HasValue. For example, IsImportant=0 is
            // written, but an unset IsImportant leaves the column as it is.
            if (pEntity.IsImportant.HasValue)
            {
                strSql.Append("[IsImportant]=@IsImportant,");
                SqlParameter para = new SqlParameter("@IsImportant", SqlDbType.Int,4);
                para.Value = pEntity.IsImportant;
                paras.Add(para);
                canUpdate = true;
            }
            if (pEntity.StudentID != null)
            {
                strSql.Append("[StudentID]=@StudentID,");
                SqlParameter para = new SqlParameter("@StudentID", SqlDbType.VarChar,50);
                para.Value = pEntity.StudentID;
                paras.Add(para);
                canUpdate = true;
            }
            if (pEntity.PersonID != null)
            {
                strSql.Append("[PersonID]=@PersonID,");
                SqlParameter para = new SqlParameter("@PersonID", SqlDbType.VarChar,50);
                para.Value = pEntity.PersonID;
                paras.Add(para);
                canUpdate = true;
            }
            // With no SET item, the statement would read "set  where", so the method returns
            // without executing anything.
            if (!canUpdate)
            {
                return;
            }
            // Drops the trailing comma. For example, "set [Title]=@Title,[Content]=@Content,"
            // becomes "set [Title]=@Title,[Content]=@Content" before the WHERE is appended.
            strSql.Remove(strSql.Length - 1, 1); ;
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The WHERE parameters are added after the SET ones. Their position in the list does
            // not matter because SqlClient matches text parameters by name.
            SqlParameter wherePara = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            wherePara.Value = pEntity.TID;
            paras.Add(wherePara);
            SqlParameter schoolPara = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // As in Update, a missing SchoolID falls back to an empty string, so only rows with an
            // empty SchoolID can match.
            schoolPara.Value = (object)this.CurrentUserInfo.SchoolID ?? string.Empty;
            paras.Add(schoolPara);
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paras.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paras.ToArray());
            }
        }
        //指定列的值更新对象
        public void UpdateNotNull(DALMERO.Entity.MS51_StudentServerLogInfo pEntity)
        {
            // Runs the partial update without a transaction.
            this.UpdateNotNull(pEntity, null);
        }
        #endregion

        #region  删除对象

        /// <summary>
        /// 根据实体删除
        /// </summary>
        public void Delete(DALMERO.Entity.MS51_StudentServerLogInfo pEntity)
        {
            // Runs the soft delete without a transaction.
            this.Delete(pEntity, null);
        }

        public void Delete(DALMERO.Entity.MS51_StudentServerLogInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // Unlike Delete by ID, which silently ignores a null key, deleting an entity with no
            // TID is an error.
            if (pEntity.TID == null)
            {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // The entity only supplies its key. Its other properties are neither read nor changed.
            this.Delete(pEntity.TID, pTran);
        }


        /// <summary>
        /// 根据ID删除
        /// </summary>
        public void Delete(System.Guid? pID, System.Data.IDbTransaction pTran)
        {
            // A null key is a no-op, with no SQL and no exception.
            if (pID == null)
            {
                return;
            }

            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // This is a soft delete: the row stays, IsDelete becomes 1 and the audit columns are
            // updated. From then on GetByID, GetAll(false), Query and PagedQuery skip the row. The
            // update time comes from the server's getdate(), while Create and Update use the
            // application's DateTime.Now.
            strSql.AppendFormat("update [MS51_StudentServerLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The editing person and the school both come from the current user, so the method can
            // only mark rows of that school.
            SqlParameter[] paras = new SqlParameter[] { new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID },new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID },new SqlParameter() { ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value = pID } };    
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), paras);

            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), paras);
            }
        }

        //结构性实现接口基方法
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS51_StudentServerLogInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
        {
            // A boxed Guid or null casts cleanly, and any other object throws InvalidCastException
            // before any SQL runs.
            System.Guid? ___tempPara = (System.Guid?)pID;
            this.Delete(___tempPara, pTran);
        }

        public void Delete(DALMERO.Entity.MS51_StudentServerLogInfo[] pEntities, System.Data.IDbTransaction pTran)
        {
            // The keys are collected first, so a null element throws ArgumentNullException before
            // anything is deleted. A null TID is kept as a null entry in the key array.
            System.Guid?[] pIDs = new System.Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new System.ArgumentNullException("pEntity");
                }
                pIDs[i] = pEntities[i].TID;
            }
            // All keys are handed to the batch overload, which deletes them in one statement.
            this.Delete(pIDs, pTran);
        }
        public void Delete(DALMERO.Entity.MS51_StudentServerLogInfo[] pEntities)
        {
            // Runs the batch soft delete without a transaction.
            this.Delete(pEntities, null);
        }
        /// <summary>
        /// 根据ID集合删除
        /// </summary>
        public void Delete(System.Guid?[] pIDs)
        {
            // Runs the batch soft delete without a transaction.
            this.Delete(pIDs, null);
        }
        /// <summary>
        /// 根据ID集合删除(带事务)
        /// </summary>
        public void Delete(System.Guid?[] pIDs, System.Data.IDbTransaction pTran)
        {
            // A null or empty key array does nothing, which also keeps the IN list below from
            // being empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            System.Text.StringBuilder sbPKs = new StringBuilder();
            // Each key is written as a quoted string followed by a comma, and a null entry gives
            // an empty quoted string. Two keys give "'k1','k2',", and the last character is cut
            // off in the statement below.
            foreach (System.Guid? __enumItem in pIDs)
            {
                sbPKs.AppendFormat("'{0}',", __enumItem.ToString());
            }

            // One UPDATE marks the whole batch. The SchoolID condition limits it to the current
            // school's rows, and keys from other schools are skipped without an error.
            strSql.Append("update [MS51_StudentServerLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + sbPKs.ToString().Substring(0, sbPKs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            // Only the audit person and the school are bound as parameters, because the keys are
            // already part of the SQL text.
            SqlParameter[] paras = new SqlParameter[] { new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID },new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID } };    
            if (pTran != null)
            {
                // Within a transaction, the batch is rolled back together with the caller's other
                // work.
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), paras);

            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), paras);
            }
        }



        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS51_StudentServerLogInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element, so every item must be a Guid or null, or
            // enumeration throws InvalidCastException.
            System.Guid?[] pPKs = (System.Guid?[])pIDs.Cast<System.Guid?>().ToArray();
            this.Delete(pPKs, pTran);
        }
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS51_StudentServerLogInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above, run without a transaction.
            System.Guid?[] pPKs = (System.Guid?[])pIDs.Cast<System.Guid?>().ToArray();
            this.Delete(pPKs, null);
        }
        #endregion
        #endregion
        #region move_from_primary_dao_相关代码

        /// <summary>
        /// The base text already filters out deleted rows and other schools. Whatever SQLUtil
        /// builds from the conditions and orderings is appended after that filter.
        /// </summary>
        public DALMERO.Entity.MS51_StudentServerLogInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.AppendFormat("select * from [MS51_StudentServerLog] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            IList<DALMERO.Entity.MS51_StudentServerLogInfo> pInstanceArr = new List<DALMERO.Entity.MS51_StudentServerLogInfo>();
            // Rows are read in the order the statement returns them, and no match gives an empty
            // array.
            using (SqlDataReader __reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (__reader.Read())
                {
                    DALMERO.Entity.MS51_StudentServerLogInfo pInstance;
                    Load(__reader, out pInstance);
                    pInstanceArr.Add(pInstance);
                }
            }
            return pInstanceArr.ToArray();
        }
        /// <summary>
        /// 分页查询,顺序按照主键逆序输出
        /// </summary>
        /// <param name="pPageSize">每页的记录数(需大于0)</param>
        /// <param name="pCurrentPageIndex">当前页索引</param>
        /// <returns>查询结果</returns>
        public PagedQueryResult<DALMERO.Entity.MS51_StudentServerLogInfo> PagedQuery(
            IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Two statements share the same filters: one reads the page of rows, the other counts
            // every matching row for RowCount and PageCount.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            System.Text.StringBuilder strSqlCount = new System.Text.StringBuilder();
            strSql.AppendFormat("select * from [MS51_StudentServerLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            strSqlCount.AppendFormat("select count(1) from [MS51_StudentServerLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            // Each condition is added with " and ", so all of them must hold. A null array adds no
            // conditions.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition _iWhereExpression in pWhereConditions)
                {
                    strSql.AppendFormat(" and {0}", _iWhereExpression.GetExpression());
                    strSqlCount.AppendFormat(" and {0}", _iWhereExpression.GetExpression());
                }
            }
            System.Text.StringBuilder strOrderBy = new System.Text.StringBuilder();
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy _orderby in pOrderBys)
                {
                    // Each field name is wrapped in brackets with any "]" doubled, so the name
                    // stays a single bracketed identifier. A direction other than Asc becomes
                    // desc.
                    strOrderBy.AppendFormat("[{0}] {1},", (_orderby.FieldName ?? string.Empty).Replace("]", "]]"), _orderby.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Removes the comma after the last ORDER BY item.
                strOrderBy.Remove(strOrderBy.Length - 1, 1); ;

            }
            else
            {
                // Without an ordering, rows are numbered by TID descending.
                strOrderBy.Append("[TID] desc");
            }
            // This wraps the filtered select as a subquery and numbers its rows. The result is:
            // select * from (select row_number() over(order by X) as ___rn,* from (filtered
            // select) as t ) as a where ___rn > A and ___rn <= B.
            strSql.Insert(0, "select * from (select row_number() over(order by " + strOrderBy.ToString() + ") as ___rn,* from (");
            strSql.Append(") as t");
            // pCurrentPageIndex counts from zero. With a page size of 10 and index 2, the bounds
            // are ___rn > 20 and ___rn <= 30, which returns rows 21 to 30. An index past the last
            // page returns an empty page.
            strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            PagedQueryResult<DALMERO.Entity.MS51_StudentServerLogInfo> pReturnValue = new PagedQueryResult<DALMERO.Entity.MS51_StudentServerLogInfo>();
            IList<DALMERO.Entity.MS51_StudentServerLogInfo> pArray = new List<DALMERO.Entity.MS51_StudentServerLogInfo>();
            // The extra ___rn column is in the result but Load never reads it.
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    DALMERO.Entity.MS51_StudentServerLogInfo entity = null;
                    Load(reader, out entity);
                    pArray.Add(entity);
                }
            }
            // Entities holds only the current page, while RowCount below covers every matching
            // row.
            pReturnValue.Entities = pArray.ToArray();

            //取得记录总数
            int pRowCount = Convert.ToInt32(base.SQLHelper.ExecuteScalar(strSqlCount.ToString()));
            // The count is a separate query run after the rows are read, so rows changed in
            // between can make it differ from what the pages showed.
            pReturnValue.RowCount = pRowCount;
            int pMod;
            // Pages are rounded up. For example, 25 rows with a page size of 10 give a quotient of
            // 2 and a remainder of 5, so PageCount is 3. A page size of 0 makes DivRem throw
            // DivideByZeroException after the row query has already run.
            pReturnValue.PageCount = System.Math.DivRem(pRowCount, pPageSize, out pMod);
            if (pMod > 0)
            {
                pReturnValue.PageCount++;
            }
            return pReturnValue;
        }
        public DALMERO.Entity.MS51_StudentServerLogInfo[] QueryByEntity(MS51_StudentServerLogInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Non-null properties of the example entity become equality filters, on top of the
            // live-row and school filters that Query always adds.
            IWhereCondition[] _whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(_whereConditions, pOrderBys);
        }
        public PagedQueryResult<DALMERO.Entity.MS51_StudentServerLogInfo> PagedQueryByEntity(
            DALMERO.Entity.MS51_StudentServerLogInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion as QueryByEntity, then one page of the result is returned.
            IWhereCondition[] _whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(_whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// pQueryEntity must not be null, because its properties are read straight away. Each
        /// non-null property gives one EqualsCondition, and an entity with all properties null
        /// gives an empty array, meaning no extra filter. SchoolID and IsDelete are left out here
        /// because the queries always add those filters themselves.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(DALMERO.Entity.MS51_StudentServerLogInfo pQueryEntity)
        {
            System.Collections.Generic.IList<EqualsCondition> __tempList = new System.Collections.Generic.List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                __tempList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                __tempList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                __tempList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                __tempList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                __tempList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.Title != null)
            {
                __tempList.Add(new EqualsCondition() { FieldName = "Title", Value = pQueryEntity.Title });
            }
            if (pQueryEntity.Content != null)
            {
                __tempList.Add(new EqualsCondition() { FieldName = "Content", Value = pQueryEntity.Content });
            }
            if (pQueryEntity.IsImportant != null)
            {
                __tempList.Add(new EqualsCondition() { FieldName = "IsImportant", Value = pQueryEntity.IsImportant });
            }
            if (pQueryEntity.StudentID != null)
            {
                __tempList.Add(new EqualsCondition() { FieldName = "StudentID", Value = pQueryEntity.StudentID });
            }
            if (pQueryEntity.PersonID != null)
            {
                __tempList.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID });
            }
            // The conditions come out in a fixed order, starting with TID and ending with
            // PersonID.
            return __tempList.ToArray();
        }

        #endregion
        #endregion
        /// <summary>
        /// Builds a new entity from the current reader row, so the reader must already be
        /// positioned on a row. A persistence handle is attached before the columns are copied.
        /// </summary>
        public static void Load(IDataReader pReader, out DALMERO.Entity.MS51_StudentServerLogInfo pInstance)
        {
            pInstance = new DALMERO.Entity.MS51_StudentServerLogInfo();
            ((DALMERO.Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            ((DALMERO.Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle.Load();
            // A column is copied only when it is not DBNull, so a database null leaves the
            // property at its default. The casts require the column types to match, for example
            // uniqueidentifier to Guid, datetime to DateTime, int to Int32 and varchar to String.
            // Any other type throws InvalidCastException, and a missing column name throws when it
            // is read.
            if (pReader["TID"] != DBNull.Value) pInstance.TID = (System.Guid?)pReader["TID"];
            if (pReader["SchoolID"] != DBNull.Value) pInstance.SchoolID = (System.String)pReader["SchoolID"];
            if (pReader["CreateDateTime"] != DBNull.Value) pInstance.CreateDateTime = (System.DateTime?)pReader["CreateDateTime"];
            if (pReader["CreatePersonID"] != DBNull.Value) pInstance.CreatePersonID = (System.String)pReader["CreatePersonID"];
            if (pReader["LastUpdateDateTime"] != DBNull.Value) pInstance.LastUpdateDateTime = (System.DateTime?)pReader["LastUpdateDateTime"];
            if (pReader["LastUpdatePersonID"] != DBNull.Value) pInstance.LastUpdatePersonID = (System.String)pReader["LastUpdatePersonID"];
            if (pReader["IsDelete"] != DBNull.Value) pInstance.IsDelete = (System.Int32?)pReader["IsDelete"];
            if (pReader["Title"] != DBNull.Value) pInstance.Title = (System.String)pReader["Title"];
            if (pReader["Content"] != DBNull.Value) pInstance.Content = (System.String)pReader["Content"];
            if (pReader["IsImportant"] != DBNull.Value) pInstance.IsImportant = (System.Int32?)pReader["IsImportant"];
            if (pReader["StudentID"] != DBNull.Value) pInstance.StudentID = (System.String)pReader["StudentID"];
            if (pReader["PersonID"] != DBNull.Value) pInstance.PersonID = (System.String)pReader["PersonID"];
        }
    }

}
