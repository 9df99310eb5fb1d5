/*
 * Stores and reads rows of the TS05_01_Menu_Org table, each pairing a MenuID with an OrgID, and
 * scopes every statement to the SchoolID of the current user. Writes stamp the creation and
 * last-update columns from the current user and clock. Deletes only set IsDelete to 1, and most
 * reads skip such rows. The entity-based query methods turn a sample entity into equality
 * conditions for Query or PagedQuery, and each read maps rows to entities through Load. Every
 * write takes an optional transaction that, when given, must be a SqlTransaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using DALMERO.Utility;
using DALMERO.Entity;
using DALMERO.DAL.Base;

using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

namespace DALMERO.DAL
{
    /// <summary>
    /// TS05_01_Menu_OrgDAO:实体类(TS05_01_Menu_Org)数据访问类
    /// </summary>
    public class TS05_01_Menu_OrgDAO : BaseWSDAO, ICRUDable<TS05_01_Menu_OrgInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS05_01_Menu_OrgInfo>
    {
        /// <summary>
        /// 用户上下文信息
        /// </summary>
        /// <param name="pUserInfo">用户上下文信息</param>
        public TS05_01_Menu_OrgDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }
        #region ICRUDable<TS05_01_Menu_OrgInfo> 成员

        /// <summary>
        /// 创建实体数据
        /// </summary>
        /// <param name="pEntity">要创建的实体</param>
        public void Create(TS05_01_Menu_OrgInfo pEntity)
        {
            // Passing null for the transaction runs the insert on the helper's own connection
            // instead of inside a caller's transaction.
            this.Create(pEntity, null);
        }

        /// <summary>
        /// 创建实体数据
        /// </summary>
        /// <param name="pEntity">要创建的实体</param>
        /// <param name="pTran">数据库事务</param>
        public void Create(TS05_01_Menu_OrgInfo pEntity, IDbTransaction pTran)
        {
            // Only a null entity is rejected here; a null MenuID or OrgID is passed on to the
            // database as it is.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // Whatever the caller put in SchoolID, the audit columns and IsDelete is overwritten,
            // so the row always belongs to the current user's school and starts as not deleted.
            // The as-cast yields null when CurrentUserInfo is not a BasicUserInfo, and the member
            // access then throws NullReferenceException; every method that reads SchoolID or
            // PersonID this way has the same precondition.
            pEntity.SchoolID = (CurrentUserInfo as BasicUserInfo).SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = (CurrentUserInfo as BasicUserInfo).PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = (CurrentUserInfo as BasicUserInfo).PersonID;
            pEntity.IsDelete = 0;


            // TID is not generated here: the caller must set it on the entity before calling, and
            // it is inserted as given.
            StringBuilder lSqlSentence = new StringBuilder();
            lSqlSentence.Append("insert into [TS05_01_Menu_Org](");
            lSqlSentence.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[MenuID],[OrgID])");
            lSqlSentence.Append(" values (");
            lSqlSentence.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@MenuID,@OrgID);");


            // The order of this array must match the index assignments below, because values are
            // set by position, not by name.
            SqlParameter[] lSqlParameters = new SqlParameter[]{
                new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
                new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
                new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
                new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
                new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
                new SqlParameter("@IsDelete", SqlDbType.Int,4),
                new SqlParameter("@MenuID", SqlDbType.VarChar,50),
                new SqlParameter("@OrgID", SqlDbType.VarChar,50)};

            // The values are read back from the entity after the overrides above, so the database
            // gets the school, time and person just stamped.
            lSqlParameters[0].Value =pEntity.TID;
            lSqlParameters[1].Value =pEntity.SchoolID;
            lSqlParameters[2].Value =pEntity.CreateDateTime;
            lSqlParameters[3].Value =pEntity.CreatePersonID;
            lSqlParameters[4].Value =pEntity.LastUpdateDateTime;
            lSqlParameters[5].Value =pEntity.LastUpdatePersonID;
            lSqlParameters[6].Value =pEntity.IsDelete;
            lSqlParameters[7].Value =pEntity.MenuID;
            lSqlParameters[8].Value =pEntity.OrgID;

            // A non-null transaction is cast to SqlTransaction, so any other IDbTransaction
            // implementation throws InvalidCastException; with a transaction the statement runs on
            // its connection and commit or rollback stays with the caller.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lSqlSentence.ToString(), lSqlParameters);
                return;
            }
            this.SQLHelper.ExecuteNonQuery(CommandType.Text, lSqlSentence.ToString(), lSqlParameters);
        }

        /// <summary>
        /// 按主键获取实体
        /// </summary>
        /// <param name="pID">主键值</param>
        /// <returns>查询实体记录</returns>
        public TS05_01_Menu_OrgInfo GetByID(Guid? pID)
        {
            // A null key returns null without touching the database, the same result as a key with
            // no matching row.
            if (pID == null)
                return null;
            string lID = pID.ToString();

            StringBuilder lSqlSentence = new StringBuilder();
            // Besides the key, the row must be not deleted and belong to the current school, so a
            // soft-deleted row or one from another school also yields null.
            lSqlSentence.AppendFormat("select * from [TS05_01_Menu_Org] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",lID,(CurrentUserInfo as BasicUserInfo).SchoolID);

            TS05_01_Menu_OrgInfo lResult = null;
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(lSqlSentence.ToString()))
            {
                // Only the first row is mapped; the break leaves any further rows unread.
                while (reader.Read())
                {
                    Load(reader, out lResult);
                    break;
                }
            }
            return lResult;
        }
        TS05_01_Menu_OrgInfo ICRUDable<TS05_01_Menu_OrgInfo>.GetByID(object pID)
        {
           // Unboxing null gives a null Guid?, which returns null; a boxed value of any other type
           // than Guid throws InvalidCastException.
           Guid? lID = (Guid?)pID;
           return GetByID(lID);
         }

        /// <summary>
        /// 获取所有查询记录
        /// </summary>
        /// <param name="pIncludeDeleted">是否返回已删除的记录</param>
        /// <returns>所有查询记录列表</returns>
        public TS05_01_Menu_OrgInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder lSqlSentence = new StringBuilder();
            // With pIncludeDeleted true, the always-true 1=1 keeps the same shape as the other
            // branch while dropping only the IsDelete filter; the school filter applies in both
            // branches.
            if (pIncludeDeleted)
            {
                lSqlSentence.AppendFormat("select * from [TS05_01_Menu_Org] where 1=1  and SchoolID='{0}'", (CurrentUserInfo as BasicUserInfo).SchoolID);
            }
            else
            {
                lSqlSentence.AppendFormat("select * from [TS05_01_Menu_Org] where IsDelete=0  and SchoolID='{0}'", (CurrentUserInfo as BasicUserInfo).SchoolID);
            }

           List<TS05_01_Menu_OrgInfo> lResult = new List<TS05_01_Menu_OrgInfo>();

            // Rows come back in whatever order the database returns them, since no order by is
            // added.
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(lSqlSentence.ToString()))
            {
                while (reader.Read())
                {
                    TS05_01_Menu_OrgInfo lInstance;
                    Load(reader, out lInstance);
                    lResult.Add(lInstance);
                }
            }
            return lResult.ToArray();
         }

        /// <summary>
        /// 获取所有查询记录
        /// </summary>
        /// <returns>所有查询记录列表</returns>
        public TS05_01_Menu_OrgInfo[] GetAll()
        {
            // The parameterless overload returns only rows that are not deleted.
            return GetAll(false);
         }

        /// <summary>
        /// 更新实体数据
        /// </summary>
        /// <param name="pEntity">要更新的实体</param>
        /// <param name="pTran">数据库事务</param>
        public void Update(TS05_01_Menu_OrgInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // SchoolID is reset to the current school before it is used in the where clause, so an
            // update can only reach rows of that school.
            pEntity.SchoolID = (CurrentUserInfo as BasicUserInfo).SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = (CurrentUserInfo as BasicUserInfo).PersonID;

            StringBuilder lSqlSentence = new StringBuilder();
            // All four columns are always written, so a null MenuID or OrgID on the entity sets
            // the column to null; use UpdateNotNull to leave such columns unchanged. Creation
            // columns and IsDelete are not touched, and the where clause does not check IsDelete.
            lSqlSentence.Append("update [TS05_01_Menu_Org] set ");
            lSqlSentence.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[MenuID]=@MenuID,[OrgID]=@OrgID");
            lSqlSentence.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");


            SqlParameter[] lSqlParameters = new SqlParameter[]{
                new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
                new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
                new SqlParameter("@MenuID", SqlDbType.VarChar,50),
                new SqlParameter("@OrgID", SqlDbType.VarChar,50),
                new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};

            lSqlParameters[0].Value =pEntity.LastUpdateDateTime;
            lSqlParameters[1].Value =pEntity.LastUpdatePersonID;
            lSqlParameters[2].Value =pEntity.MenuID;
            lSqlParameters[3].Value =pEntity.OrgID;
            lSqlParameters[4].Value =pEntity.TID;
            lSqlParameters[5].Value =pEntity.SchoolID;

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lSqlSentence.ToString(), lSqlParameters);
                return;
            }
            this.SQLHelper.ExecuteNonQuery(CommandType.Text, lSqlSentence.ToString(), lSqlParameters);
        }
        /// <summary>
        /// Same as the two-argument overload run without a transaction.
        /// </summary>
        public void Update(TS05_01_Menu_OrgInfo pEntity)
        {
            this.Update(pEntity, null);
         }

        /// <summary>
        /// 更新实体数据
        /// </summary>
        /// <param name="pEntity">要更新的实体</param>
        /// <param name="pTran">数据库事务</param>
        public void UpdateNotNull(TS05_01_Menu_OrgInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // The stamping happens before the null checks below, so the LastUpdateDateTime and
            // LastUpdatePersonID checks test the values just set here, not what the caller passed.
            pEntity.SchoolID = (CurrentUserInfo as BasicUserInfo).SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = (CurrentUserInfo as BasicUserInfo).PersonID;

             // Records whether any set-clause was appended; without one the statement would be
             // "update ... set" with nothing to set.
             bool lHaveData = false;

            List<SqlParameter> lSqlParameterList = new List<SqlParameter>();

            StringBuilder lSqlSentence = new StringBuilder();
            lSqlSentence.Append("update [TS05_01_Menu_Org] set ");

            // Each non-null property adds a "[Column]=@Param," fragment and its parameter; null
            // properties are left out, so those columns keep their stored values.
            if (pEntity.LastUpdateDateTime != null)
            {
                 lSqlSentence.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");

                 SqlParameter lSqlParameterLastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
               lSqlParameterLastUpdateDateTime.Value =pEntity.LastUpdateDateTime;
                 lSqlParameterList.Add(lSqlParameterLastUpdateDateTime);

                lHaveData = true;
            }

            if (pEntity.LastUpdatePersonID != null)
            {
                 lSqlSentence.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");

                 SqlParameter lSqlParameterLastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
               lSqlParameterLastUpdatePersonID.Value =pEntity.LastUpdatePersonID;
                 lSqlParameterList.Add(lSqlParameterLastUpdatePersonID);

                lHaveData = true;
            }

            if (pEntity.MenuID != null)
            {
                 lSqlSentence.Append("[MenuID]=@MenuID,");

                 SqlParameter lSqlParameterMenuID = new SqlParameter("@MenuID", SqlDbType.VarChar,50);
               lSqlParameterMenuID.Value =pEntity.MenuID;
                 lSqlParameterList.Add(lSqlParameterMenuID);

                lHaveData = true;
            }

            if (pEntity.OrgID != null)
            {
                 lSqlSentence.Append("[OrgID]=@OrgID,");

                 SqlParameter lSqlParameterOrgID = new SqlParameter("@OrgID", SqlDbType.VarChar,50);
               lSqlParameterOrgID.Value =pEntity.OrgID;
                 lSqlParameterList.Add(lSqlParameterOrgID);

                lHaveData = true;
            }
            // When no column qualifies, the method returns quietly without running any statement.
            if (!lHaveData)
                return;
            // Drops the trailing comma left by the last fragment, e.g. "set [MenuID]=@MenuID,"
            // becomes "set [MenuID]=@MenuID" before the where clause is added.
            lSqlSentence.Remove(lSqlSentence.Length - 1, 1);
            lSqlSentence.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The where parameters are added after the set parameters; their order in the list
            // does not matter because SqlClient binds by name.
            SqlParameter lSqlParameterSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            lSqlParameterSchoolID.Value = (CurrentUserInfo as BasicUserInfo).SchoolID;
            lSqlParameterList.Add(lSqlParameterSchoolID);
                        
            SqlParameter lSqlParameterTID= new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            lSqlParameterTID.Value =pEntity.TID;
            lSqlParameterList.Add(lSqlParameterTID);
            // A transaction, if given, must be a SqlTransaction, as in Create.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lSqlSentence.ToString(), lSqlParameterList.ToArray());
                return;
            }
            
            this.SQLHelper.ExecuteNonQuery(CommandType.Text, lSqlSentence.ToString(), lSqlParameterList.ToArray());

        }
        /// <summary>
        /// Same as the two-argument overload run without a transaction.
        /// </summary>
        public void UpdateNotNull(TS05_01_Menu_OrgInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
         }
         
        /// <summary>
        /// 删除实体数据
        /// </summary>
        /// <param name="pEntity">要删除的实体</param>
        public void Delete(TS05_01_Menu_OrgInfo pEntity)
        {
            // Runs the logical delete without a transaction.
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// 删除实体数据
        /// </summary>
        /// <param name="pEntity">要删除的实体</param>
        /// <param name="pTran">数据库事务</param>
        public void Delete(TS05_01_Menu_OrgInfo pEntity, IDbTransaction pTran)
        {
            // Unlike Delete by key, which returns quietly on a null key, this overload throws for
            // a null entity or a missing TID.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            if (!pEntity.TID.HasValue)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
             // Delegates to the key overload, which does the actual update.
             this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 按主键删除实体数据
        /// 提醒：此处为逻辑删除
        /// </summary>
        /// <param name="pID">主键值</param>
        /// <param name="pTran">数据库事务</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null key is ignored rather than rejected, so nothing is written.
            if(pID==null)
            {
                return;
            }
            StringBuilder lSqlSentence = new StringBuilder();


            // The delete is an update that sets IsDelete to 1 and stamps the database server's
            // getdate(), whereas Create and Update stamp DateTime.Now taken on the application
            // side. The row stays in the table and GetAll(true) still returns it.
            lSqlSentence.AppendFormat("update [TS05_01_Menu_Org] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Parameters here are bound by name, so their order in the array does not matter.
            SqlParameter[] lSqlParameters = new SqlParameter[] {                
               new SqlParameter()
                {
                    ParameterName = "@LastUpdatePersonID",
                    SqlDbType = System.Data.SqlDbType.NVarChar,
                    Size = 50,
                    Value=(CurrentUserInfo as BasicUserInfo).PersonID
                },
                new SqlParameter()
                {
                    ParameterName = "@SchoolID",
                    SqlDbType = System.Data.SqlDbType.VarChar,
                    Size = 50,
                    Value=(CurrentUserInfo as BasicUserInfo).SchoolID
                },
                new SqlParameter()
                {
                    ParameterName = "@TID",
                    SqlDbType = System.Data.SqlDbType.UniqueIdentifier,
                    Size = 16,
                    Value =pID
                }
            };


            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lSqlSentence.ToString(), lSqlParameters);
                return;
            }
            this.SQLHelper.ExecuteNonQuery(CommandType.Text, lSqlSentence.ToString(), lSqlParameters);
        }
        void ICRUDable<TS05_01_Menu_OrgInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // Same cast rules as the explicit GetByID: null becomes a no-op, and a non-Guid value
            // throws InvalidCastException.
            Guid? lID = (Guid?)pID;
            this.Delete(lID, pTran);
        }
        /// <summary>
        /// 删除实体数据
        /// </summary>
        /// <param name="pEntities">要删除的实体数组</param>
        /// <param name="pTran">数据库事务</param>
        public void Delete(TS05_01_Menu_OrgInfo[] pEntities, IDbTransaction pTran)
        {
            // A null array throws NullReferenceException on Length, and a null element throws
            // ArgumentNullException; an entity whose TID is null is passed on as a null key.
            Guid?[] lIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                lIDs[i] = pEntities[i].TID;
             }
            // All keys are deleted in one statement by the key-array overload.
            this.Delete(lIDs, pTran);
         }

        /// <summary>
        /// 删除实体数据
        /// </summary>
        /// <param name="pEntities">要删除的实体数组</param>
        public void Delete(TS05_01_Menu_OrgInfo[] pEntities)
        {
            // Runs the array delete without a transaction.
            this.Delete(pEntities, null);
        }

        /// <summary>
        /// 按主键数组删除实体数据
        /// 提醒：此处为逻辑删除
        /// </summary>
        /// <param name="pIDs">主键值数组</param>
        public void Delete(Guid?[] pIDs)
        {
            // Runs the key-array delete without a transaction.
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// 按主键数组删除实体数据
        /// 提醒：此处为逻辑删除
        /// </summary>
        /// <param name="pIDs">主键值数组</param>
        /// <param name="pTran">数据库事务</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns before any SQL is built, which also keeps the in-list
            // below from being empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            StringBuilder lConditionSentence = new StringBuilder();

            // Each key is written into the SQL text as a quoted literal followed by a comma, e.g.
            // two keys give "'k1','k2',".
            foreach (Guid? lID in pIDs)
            {
                lConditionSentence.AppendFormat("'{0}',", lID.ToString());
            }

            StringBuilder lSqlSentence = new StringBuilder();
            // The Substring drops the final comma, so the example above becomes "in ('k1','k2')".
            // Only rows of the current school are marked deleted, and all listed keys are handled
            // in a single statement.
            lSqlSentence.Append("update [TS05_01_Menu_Org] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " + " where [TID] in (" + lConditionSentence.ToString().Substring(0, lConditionSentence.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] lSqlParameters = new SqlParameter[]{               
               new SqlParameter()
                {
                    ParameterName = "@LastUpdatePersonID",
                    SqlDbType = System.Data.SqlDbType.NVarChar,
                    Size = 50,
                    Value=(CurrentUserInfo as BasicUserInfo).PersonID
                },
                new SqlParameter()
                {
                    ParameterName = "@SchoolID",
                    SqlDbType = System.Data.SqlDbType.VarChar,
                    Size = 50,
                    Value=(CurrentUserInfo as BasicUserInfo).SchoolID
                }
            };


            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lSqlSentence.ToString(), lSqlParameters);
                return;
            }

            this.SQLHelper.ExecuteNonQuery(CommandType.Text, lSqlSentence.ToString(), lSqlParameters);
        }

        /// <summary>
        /// Cast&lt;Guid?&gt; throws ArgumentNullException for a null array; when ToArray runs it
        /// throws InvalidCastException for any element that is not a Guid or null.
        /// </summary>
        void ICRUDable<TS05_01_Menu_OrgInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            Guid?[] lIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(lIDs, pTran);
        }

        void ICRUDable<TS05_01_Menu_OrgInfo>.Delete(object[] pIDs)
        {
            // Same conversion as the transactional overload, then runs without a transaction.
            Guid?[] lIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(lIDs, null);
        }

        #endregion

        #region IQueryable<TS05_01_Menu_OrgInfo> 成员

        /// <summary>
        /// 按指定条件和排序方式查询记录
        /// </summary>
        /// <param name="pWhereConditions">查询条件组</param>
        /// <param name="pOrderBys">排序方式</param>
        /// <returns>指定条件和排序方式的记录数组</returns>
        public TS05_01_Menu_OrgInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder lSqlSentence = new StringBuilder();

            // The base filter is fixed: only rows that are not deleted and belong to the current
            // school. The trailing space separates it from the where and order-by text that
            // SQLUtil appends below.
            lSqlSentence.AppendFormat("select * from [TS05_01_Menu_Org] where [IsDelete]=0 and [SchoolID]='{0}' ", (CurrentUserInfo as BasicUserInfo).SchoolID);
            // The caller's conditions and ordering come from SQLUtil, while PagedQuery builds its
            // own; the two can differ in how they render the same input.
            lSqlSentence.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            lSqlSentence.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<TS05_01_Menu_OrgInfo> lResult = new List<TS05_01_Menu_OrgInfo>();

            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(lSqlSentence.ToString()))
            {
                while (reader.Read())
                {
                    TS05_01_Menu_OrgInfo lInstance;
                    Load(reader, out lInstance);
                    lResult.Add(lInstance);
                }
            }
            return lResult.ToArray();
        }

        /// <summary>
        /// 按指定条件和排序方式分页查询记录
        /// </summary>
        /// <param name="pWhereConditions">查询条件组</param>
        /// <param name="pOrderBys">排序方式</param>
        /// <param name="pPageSize">每页记录数</param>
        /// <param name="pCurrentPageIndex">当前页索引</param>
        /// <returns>指定条件和排序方式的记录数组</returns>
        public PagedQueryResult<TS05_01_Menu_OrgInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder lSqlSentence = new StringBuilder(),lSqlSentenceCount=new StringBuilder();

            // Two statements are built in parallel: one for the page of rows and one for the total
            // count, with the same base filter.
            lSqlSentence.AppendFormat("select * from [TS05_01_Menu_Org]  where [IsDelete]=0 and [SchoolID]='{0}'  ", (CurrentUserInfo as BasicUserInfo).SchoolID);
            lSqlSentenceCount.AppendFormat("select count(1) from [TS05_01_Menu_Org]  where [IsDelete]=0 and [SchoolID]='{0}'  ", (CurrentUserInfo as BasicUserInfo).SchoolID);

            // Each condition's expression is joined with " and " into both statements, so the
            // count matches the filter of the page query.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition lCondition in pWhereConditions)
                {
                    lSqlSentence.AppendFormat(" and {0}", lCondition.GetExpression());
                    lSqlSentenceCount.AppendFormat(" and {0}",lCondition.GetExpression());
                }
            }

            StringBuilder lOrderBySentence = new StringBuilder();
            // Field names are wrapped in brackets with any "]" doubled, and each direction other
            // than Asc becomes desc. The trailing comma is then removed, e.g. two fields give "
            // order by [MenuID] asc,[OrgID] desc".
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                lOrderBySentence.Append(" order by ");
                foreach (OrderBy lOrderBy in pOrderBys)
                {
                    lOrderBySentence.AppendFormat("[{0}] {1},", (lOrderBy.FieldName ?? string.Empty).Replace("]", "]]"), lOrderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                lOrderBySentence.Remove(lOrderBySentence.Length - 1, 1);
            }
            else
            {
                // Without an ordering, TID descending gives row_number a fixed order so that pages
                // do not overlap.
                lOrderBySentence.Append(" order by [TID] desc");
            }
            // The filtered select is wrapped to number its rows by the chosen ordering. The
            // ordering lives only inside over(), and the outer statement adds no order by.
            lSqlSentence.Insert(0, string.Format("select * from (select row_number() over({0}) as ___rn,* from (", lOrderBySentence.ToString()));

            // pCurrentPageIndex is zero-based: with page size 10 and index 2 the filter is ___rn >
            // 20 and ___rn <= 30, i.e. rows 21 to 30.
            lSqlSentence.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            PagedQueryResult<TS05_01_Menu_OrgInfo> lResult = new PagedQueryResult<TS05_01_Menu_OrgInfo>();
            List<TS05_01_Menu_OrgInfo> lEntities = new List<TS05_01_Menu_OrgInfo>();

            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(lSqlSentence.ToString()))
            {
                while (reader.Read())
                {
                    TS05_01_Menu_OrgInfo lInstance;
                    Load(reader, out lInstance);
                    lEntities.Add(lInstance);
                }
            }
            lResult.Entities = lEntities.ToArray();

            // The count is run after the page is read and counts all matching rows, not only those
            // on the page.
            int lRowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(lSqlSentenceCount.ToString()));
            lResult.RowCount = lRowCount;
            int lRemainder = 0;
            // The page count rounds up: 25 rows at page size 10 gives DivRem 2 with remainder 5,
            // so 3 pages. A page size of 0 makes Math.DivRem throw DivideByZeroException.
            lResult.PageCount = Math.DivRem(lRowCount, pPageSize, out lRemainder);
            if (lRemainder > 0) lResult.PageCount++;
            return lResult;
        }

        /// <summary>
        /// 按实体查询记录
        /// </summary>
        /// <param name="pQueryEntity">查询条件（为NULL或new的值则会忽略改条件）</param>
        /// <param name="pOrderBys">排序方式</param>
        /// <returns>指定条件的记录数组</returns>
        public TS05_01_Menu_OrgInfo[] QueryByEntity(TS05_01_Menu_OrgInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // The sample entity becomes equality conditions, then the regular query runs, so
            // school and deletion filtering still apply.
            IWhereCondition[] lWhereConditions =
                TS05_01_Menu_OrgDAO.GetWhereConditionByEntity(pQueryEntity);

            return this.Query(lWhereConditions, pOrderBys);
        }

        /// <summary>
        /// 按实体分页查询记录
        /// </summary>
        /// <param name="pQueryEntity">查询条件（为NULL或new的值则会忽略改条件）</param>
        /// <param name="pOrderBys">排序方式</param>
        /// <param name="pPageSize">每页记录数</param>
        /// <param name="pCurrentPageIndex">当前页索引</param>
        /// <returns>指定条件的记录数组</returns>
        public PagedQueryResult<TS05_01_Menu_OrgInfo> PagedQueryByEntity(TS05_01_Menu_OrgInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // The same conditions feed the paged query, so paging rules and the default TID
            // ordering are unchanged.
            IWhereCondition[] lWhereConditions =
                TS05_01_Menu_OrgDAO.GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(lWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 按输入实体查询条件返回条件组
        /// </summary>
        /// <param name="pQueryEntity">输入实体</param>
        /// <returns>条件组</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS05_01_Menu_OrgInfo pQueryEntity)
        {
            // A null entity throws NullReferenceException on the first property access. SchoolID
            // and IsDelete are never turned into conditions, because Query and PagedQuery already
            // filter on them.
            List<EqualsCondition> lList = new List<EqualsCondition>();
            // Each non-null property adds one equality condition, so an entity with only OrgID set
            // gives one condition on OrgID, and an entity with nothing set gives an empty array,
            // which matches every row.
            if (pQueryEntity.TID != null)    {
                lList.Add(new EqualsCondition() { FieldName = "TID", Value =pQueryEntity.TID});
            }
            if (pQueryEntity.CreateDateTime != null)    {
                lList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value =pQueryEntity.CreateDateTime});
            }
            if (pQueryEntity.CreatePersonID != null)    {
                lList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value =pQueryEntity.CreatePersonID});
            }
            if (pQueryEntity.LastUpdateDateTime != null)    {
                lList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value =pQueryEntity.LastUpdateDateTime});
            }
            if (pQueryEntity.LastUpdatePersonID != null)    {
                lList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value =pQueryEntity.LastUpdatePersonID});
            }
            if (pQueryEntity.MenuID != null)    {
                lList.Add(new EqualsCondition() { FieldName = "MenuID", Value =pQueryEntity.MenuID});
            }
            if (pQueryEntity.OrgID != null)    {
                lList.Add(new EqualsCondition() { FieldName = "OrgID", Value =pQueryEntity.OrgID});
            }
            return lList.ToArray();
        }
        #endregion
        
        /// <summary>
        /// 从SqlDataReader中加载实体
        /// </summary>
        /// <param name="pReader">SqlDataReader</param>
        /// <param name="pInstance">查询实体记录</param>
        public static void Load(IDataReader pReader, out TS05_01_Menu_OrgInfo pInstance)
        {
            // Each instance gets a new PersistenceHandle, and its Load call is made before any
            // property is filled from the reader.
            pInstance = new TS05_01_Menu_OrgInfo();
            //开启实体状态管理服务
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();

            // Columns are looked up by name, so the select must return every one of these columns.
            // A DBNull column leaves the property at its default; otherwise the value is cast
            // directly, which throws InvalidCastException if the column type does not match.
            if (((IDataRecord)pReader)["TID"] != DBNull.Value)
            {
                pInstance.TID = (Guid?)((IDataRecord)pReader)["TID"];
            }
            if (((IDataRecord)pReader)["SchoolID"] != DBNull.Value)
            {
                pInstance.SchoolID = (string)((IDataRecord)pReader)["SchoolID"];
            }
            if (((IDataRecord)pReader)["CreateDateTime"] != DBNull.Value)
            {
                pInstance.CreateDateTime = (DateTime?)((IDataRecord)pReader)["CreateDateTime"];
            }
            if (((IDataRecord)pReader)["CreatePersonID"] != DBNull.Value)
            {
                pInstance.CreatePersonID = (string)((IDataRecord)pReader)["CreatePersonID"];
            }
            if (((IDataRecord)pReader)["LastUpdateDateTime"] != DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (DateTime?)((IDataRecord)pReader)["LastUpdateDateTime"];
            }
            if (((IDataRecord)pReader)["LastUpdatePersonID"] != DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (string)((IDataRecord)pReader)["LastUpdatePersonID"];
            }
            if (((IDataRecord)pReader)["IsDelete"] != DBNull.Value)
            {
                pInstance.IsDelete = (int?)((IDataRecord)pReader)["IsDelete"];
            }
            if (((IDataRecord)pReader)["MenuID"] != DBNull.Value)
            {
                pInstance.MenuID = (string)((IDataRecord)pReader)["MenuID"];
            }
            if (((IDataRecord)pReader)["OrgID"] != DBNull.Value)
            {
                pInstance.OrgID = (string)((IDataRecord)pReader)["OrgID"];
            }
         }

        /// <summary>
        /// 按组织ID删除实体数据
        /// 提醒：此处为逻辑删除
        /// </summary>
        /// <param name="OrgID">组织ID</param>
        /// <param name="pTran">数据库事务</param>
        public void DeleteByOrgID(string OrgID, IDbTransaction pTran)
        {
            // A null or empty OrgID returns without writing anything.
            if (string.IsNullOrEmpty(OrgID))
            {
                return;
            }
            StringBuilder lSqlSentence = new StringBuilder();
            // Marks every row of the organisation in the current school as deleted, whatever its
            // MenuID, and stamps the database server time.
            lSqlSentence.Append("update [TS05_01_Menu_Org] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [OrgID]=@OrgID and [SchoolID]=@SchoolID");

            SqlParameter[] lSqlParameters = new SqlParameter[]{
                new SqlParameter()
                {
                    ParameterName = "@LastUpdatePersonID",
                    SqlDbType = System.Data.SqlDbType.NVarChar,
                    Size = 50,
                    Value=(CurrentUserInfo as BasicUserInfo).PersonID
                },
                new SqlParameter()
                {
                    ParameterName = "@OrgID",
                    SqlDbType = System.Data.SqlDbType.VarChar,
                    Size = 50,
                    Value=OrgID
                },
                new SqlParameter()
                {
                    ParameterName = "@SchoolID",
                    SqlDbType = System.Data.SqlDbType.VarChar,
                    Size = 50,
                    Value=(CurrentUserInfo as BasicUserInfo).SchoolID
                }
            };

            // A transaction, if given, must be a SqlTransaction; without one the statement runs on
            // the helper's own connection.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lSqlSentence.ToString(), lSqlParameters);
                return;
            }
            this.SQLHelper.ExecuteNonQuery(CommandType.Text, lSqlSentence.ToString(), lSqlParameters);
        }
    }
}
