/*
 * Reads and writes rows of the RS01_Person_Role table, which pair a PersonID with a RoleID, and
 * scopes every statement to the SchoolID of the current user held by the base class. Create and
 * both update paths stamp school and audit fields onto the entity before building parameterized
 * SQL. Delete never removes rows: it sets IsDelete to 1, and every read except GetAll(true)
 * filters IsDelete=0. Each read method turns result rows into entities through the static Load
 * method. Writes that take a transaction run on it when one is passed and otherwise run
 * standalone.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;
using DALMERO.DAL.Base;
namespace DALMERO.DAL
{
    /// <summary>此类是RS01_Person_Role实体的数据库访问对象.
    ///</summary>	
    public class RS01_Person_RoleDAO : BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<RS01_Person_RoleInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<RS01_Person_RoleInfo>
    {
        #region 构造函数

        /// <summary>初始化RS01_Person_RoleInfo的新实例.
        /// </summary>
        public RS01_Person_RoleDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        #endregion //构造函数

        #region 添加方法成员

        /// <summary>将  插入数据库
        ///</summary>
        /// <param name="pEntity">要插入的实体对象</param>
        public void Create(RS01_Person_RoleInfo pEntity)
        {
            // Passing null as the transaction makes the insert run on its own, outside any caller
            // transaction.
            Create(pEntity, null);
        }

        /// <summary>将  插入数据库
        ///</summary>
        /// <param name="pEntity">要插入的实体对象</param>
        /// <param name="pTran">数据库事务,传入null则不使用数据库事务.</param>
        public void Create(RS01_Person_RoleInfo pEntity, System.Data.IDbTransaction pTran)
        {
            #region 检查参数
            // The check runs before any field is stamped, so a null argument throws without
            // touching the database.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            #endregion

            // Whatever the caller put in SchoolID, audit fields or IsDelete is overwritten here,
            // so a new row always belongs to the current user's school and starts as not deleted
            // (IsDelete 0) with creator and last updater set to the current person.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = System.DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;

            // TID is written as given on the entity and is not generated in this method, so the
            // caller must assign it before calling.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [RS01_Person_Role](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[RoleID])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@RoleID);");
            // Each parameter's index matches the order of the Value assignments below; reordering
            // this array without reordering those lines would put values into the wrong columns.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@RoleID", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.PersonID;
            parameters[8].Value = pEntity.RoleID;

            // The transaction is cast to SqlTransaction, so a transaction object of any other
            // IDbTransaction type throws InvalidCastException here.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
        }

        #endregion //添加方法成员

        #region GetByID方法成员

        /// <summary>获取==的实例.
        ///</summary>
        /// <param name="pID">TID</param>
        public RS01_Person_RoleInfo GetByID(System.Guid? pID)
        {
            // A null key returns null at once without querying, the same result as when no row
            // matches.
            if (pID == null)
            {
                return null;
            }

            string strTID = pID.ToString();

            StringBuilder strSql = new StringBuilder();
            // The row must match the key, be not deleted and belong to the current user's school,
            // so a row of another school or a soft-deleted row gives null.
            strSql.AppendFormat("select * from [RS01_Person_Role] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strTID, this.CurrentUserInfo.SchoolID);
            RS01_Person_RoleInfo entity = null;
            using (SqlDataReader dr = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is loaded; the break leaves the loop, and if the reader has
                // no rows entity stays null.
                while (dr.Read())
                {
                    RS01_Person_RoleDAO.Load(dr, out entity);
                    break;
                }
            }
            return entity;
        }

        /// <summary>
        /// Explicit implementation for the generic interface; the object key is unboxed to Guid?,
        /// so a boxed Guid or null works and any other type throws InvalidCastException.
        /// </summary>
        RS01_Person_RoleInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<RS01_Person_RoleInfo>.GetByID(object pID)
        {
            System.Guid? id = (System.Guid?)pID;
            return this.GetByID(id);
        }


        #endregion

        #region GetAll方法成员

        /// <summary>
        /// Both branches limit rows to the current school; only the IsDelete filter differs.
        /// </summary>
        public RS01_Person_RoleInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();
            if (pIncludeDeleted)
            {
                // Here "1=1" stands in for the IsDelete filter, so soft-deleted rows are returned
                // together with live ones.
                strSql.AppendFormat("select * from [RS01_Person_Role] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [RS01_Person_Role] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }

            // An empty result gives an empty array, never null.
            List<RS01_Person_RoleInfo> result = new List<RS01_Person_RoleInfo>();
            using (SqlDataReader dr = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {
                    RS01_Person_RoleInfo value; //value
                    RS01_Person_RoleDAO.Load(dr, out value);

                    result.Add(value);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// The parameterless form leaves out soft-deleted rows.
        /// </summary>
        public RS01_Person_RoleInfo[] GetAll()
        {
            return GetAll(false);
        }
        #endregion //GetAll方法成员

        #region UpdateByEntity方法成员

        /// <summary>使用实体对象的数据将数据库中对应的记录更新
        ///</summary>
        /// <param name="pEntity">实体对象,若一个字段的值为null,则直接将字段的值设置为NULL</param>
        /// <param name="pTran">数据库事务,传入null则不使用数据库事务.</param>
        public void Update(RS01_Person_RoleInfo pEntity, System.Data.IDbTransaction pTran)
        {
            #region 检查参数
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            #endregion

            // SchoolID on the entity is reset to the current school, so the caller cannot move a
            // row to another school through Update.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [RS01_Person_Role] set ");
            // CreateDateTime, CreatePersonID and IsDelete are not in the SET list, so creation
            // audit data and the deleted flag keep their stored values.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[RoleID]=@RoleID");
            // The WHERE clause also matches SchoolID, so a TID that belongs to another school
            // updates nothing, and because the affected-row count is not read, no error is raised
            // in that case.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@RoleID", SqlDbType.VarChar,50),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.PersonID;
            parameters[3].Value = pEntity.RoleID;
            parameters[4].Value = pEntity.TID;
            // The SchoolID parameter comes from the current user rather than from the entity, and
            // a null SchoolID is sent as DBNull.
            parameters[5].Value = (object)this.CurrentUserInfo.SchoolID ?? System.DBNull.Value;

            // As in Create, a supplied transaction must be a SqlTransaction or the cast throws.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>使用实体对象的数据将数据库中对应的记录更新
        ///</summary>
        /// <param name="pEntity">实体对象,若一个字段的值为null,则直接将字段的值设置为NULL</param>
        public void Update(RS01_Person_RoleInfo pEntity)
        {
            // Updates outside any caller transaction.
            Update(pEntity, null);
        }

        #endregion //UpdateByEntity方法成员

        #region UpdateNotNull方法成员

        /// <summary>使用实体对象不为null的属性数据来更新记录.
        ///</summary>
        /// <param name="pEntity">实体对象,仅将值不为null的属性更新到数据库</param>
        /// <param name="pTran">数据库事务,传入null则不使用数据库事务.</param>
        public void UpdateNotNull(RS01_Person_RoleInfo pEntity, System.Data.IDbTransaction pTran)
        {
            // Unlike Update, this variant writes only the columns whose entity values are
            // non-null, so partial entities can be saved without clearing the other columns.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

            // The audit fields are set before the column checks, so the checks below see the new
            // time and current person rather than the caller's values.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            // Records whether any SET clause was appended.
            bool existColumn = false;
            // Parameters are collected in a list because their number depends on which properties
            // are non-null.
            System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> paraList = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();

            StringBuilder strSql = new StringBuilder();
            // Each included column appends "col=@col," with a trailing comma; the last comma is
            // stripped after the checks.
            strSql.Append("update [RS01_Person_Role] set ");
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                System.Data.SqlClient.SqlParameter para = new System.Data.SqlClient.SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime);
                para.Value = pEntity.LastUpdateDateTime;
                paraList.Add(para);
                existColumn = true;
            }

            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                System.Data.SqlClient.SqlParameter para = new System.Data.SqlClient.SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar, 50);
                para.Value = pEntity.LastUpdatePersonID;
                paraList.Add(para);
                existColumn = true;
            }

            // A null PersonID leaves the stored PersonID untouched instead of writing NULL.
            if (pEntity.PersonID != null)
            {
                strSql.Append("[PersonID]=@PersonID,");
                System.Data.SqlClient.SqlParameter para = new System.Data.SqlClient.SqlParameter("@PersonID", System.Data.SqlDbType.VarChar, 50);
                para.Value = pEntity.PersonID;
                paraList.Add(para);
                existColumn = true;
            }

            // A null RoleID likewise leaves the stored RoleID unchanged.
            if (pEntity.RoleID != null)
            {
                strSql.Append("[RoleID]=@RoleID,");
                System.Data.SqlClient.SqlParameter para = new System.Data.SqlClient.SqlParameter("@RoleID", System.Data.SqlDbType.VarChar, 50);
                para.Value = pEntity.RoleID;
                paraList.Add(para);
                existColumn = true;
            }

            if (!existColumn)
            { //传入的实体中没有任何属性不为null
                return;
            }

            // Drops the trailing comma of the last SET clause, e.g. "...[RoleID]=@RoleID," becomes
            // "...[RoleID]=@RoleID" before the WHERE clause is added.
            strSql.Remove(strSql.Length - 1, 1);
            // Scoped by key and current school exactly as in Update.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The key and school parameters are added after the SET parameters; their position in
            // the list does not matter because SQL Server binds parameters by name.
            System.Data.SqlClient.SqlParameter parameter = new System.Data.SqlClient.SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier, 16);
            parameter.Value = pEntity.TID;
            paraList.Add(parameter);
            System.Data.SqlClient.SqlParameter schoolParameter = new System.Data.SqlClient.SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar, 50);
            // A null current SchoolID is sent as DBNull.
            schoolParameter.Value = (object)this.CurrentUserInfo.SchoolID ?? System.DBNull.Value;
            paraList.Add(schoolParameter);

            // A non-null transaction must be a SqlTransaction or the cast throws.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), paraList.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), paraList.ToArray());
            }
        }

        /// <summary>使用实体对象不为null的属性数据来更新记录.
        ///</summary>
        /// <param name="pEntity">实体对象,仅将值不为null的属性更新到数据库</param>
        public void UpdateNotNull(RS01_Person_RoleInfo pEntity)
        {
            // Runs without a caller transaction.
            UpdateNotNull(pEntity, null);
        }

        #endregion //UpdateNotNull方法成员

        #region Delete方法成员

        /// <summary>更新实体对象对应的数据库记录的IsDelete字段为1(逻辑删除)
        ///</summary>
        /// <param name="pEntity">要删除的实体对象</param>
        public void Delete(RS01_Person_RoleInfo pEntity)
        {
            // Soft delete outside any caller transaction.
            Delete(pEntity, null);
        }

        /// <summary>更新实体对象对应的数据库记录的IsDelete字段为1(逻辑删除)
        ///</summary>
        /// <param name="pEntity">要删除的实体对象</param>
        /// <param name="pTran">数据库事务,传入null则不使用数据库事务.</param>
        public void Delete(RS01_Person_RoleInfo pEntity, System.Data.IDbTransaction pTran)
        {
            #region 检查参数
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // An entity without a key is rejected with an exception, unlike Delete(Guid?), which
            // silently ignores a null ID.
            if (!pEntity.TID.HasValue)
            {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            #endregion

            // Delegates to the ID-based overload, which performs the UPDATE.
            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>根据ID删除记录--逻辑删除
        ///</summary>
        /// <param name="pID">主键</param>
        public void Delete(System.Guid? pID, System.Data.IDbTransaction pTran)
        {
            // A null ID returns without running any SQL and without error.
            if (pID == null)
            {
                return;
            }
            StringBuilder strSql = new StringBuilder();
            // The row is kept and only flagged; LastUpdateDateTime comes from the database
            // server's getdate(), whereas Create and Update use the application's DateTime.Now.
            strSql.AppendFormat("update [RS01_Person_Role] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The parameters are named, so their order in this array does not matter.
            SqlParameter[] parameters = new SqlParameter[3];
            parameters[0] = new SqlParameter()
            {
                ParameterName = "@LastUpdatePersonID",
                SqlDbType = SqlDbType.NVarChar,
                Size = 50,
                Value = this.CurrentUserInfo.PersonID
            };
            parameters[1] = new SqlParameter()
            {
                ParameterName = "@SchoolID",
                SqlDbType = SqlDbType.VarChar,
                Size = 50,
                Value = this.CurrentUserInfo.SchoolID
            };
            parameters[2] = new SqlParameter()
            {
                ParameterName = "@TID",
                SqlDbType = SqlDbType.UniqueIdentifier,
                Size = 16,
                Value = pID
            };
            // The transaction, when given, must be a SqlTransaction.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// Explicit interface form; the object key is unboxed to Guid?, so a non-Guid value throws
        /// InvalidCastException before any SQL runs.
        /// </summary>
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<RS01_Person_RoleInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
        {
            this.Delete((System.Nullable<System.Guid>)pID, pTran);
        }

        /// <summary>根据实体ID批量删除记录--逻辑删除方式批量删除记录 
        ///</summary>
        public void Delete(RS01_Person_RoleInfo[] pEntities, System.Data.IDbTransaction pTran)
        {
            // Keys are collected first so the whole batch becomes one UPDATE in the Guid?[]
            // overload.
            System.Guid?[] ids = new System.Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                // A null element throws before any SQL is sent, so no row in the batch is flagged.
                if (pEntities[i] == null)
                {
                    throw new System.ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            // Entities whose TID is null are passed on to the ID overload as they are.
            this.Delete(ids, pTran);
        }

        /// <summary>根据实体ID批量删除记录--逻辑删除方式批量删除记录 
        ///</summary>
        public void Delete(RS01_Person_RoleInfo[] pEntities)
        {
            // Batch soft delete without a caller transaction.
            this.Delete(pEntities, null);
        }

        /// <summary>根据ID批量删除记录--逻辑删除方式批量删除记录 
        ///</summary>
        public void Delete(System.Guid?[] pIDs)
        {
            // Batch soft delete by key without a caller transaction.
            this.Delete(pIDs, null);
        }

        /// <summary>根据ID批量删除记录--逻辑删除方式批量删除记录 
        ///</summary>
        public void Delete(System.Guid?[] pIDs, System.Data.IDbTransaction pTran)
        {
            // A null or empty array returns with no SQL, which also avoids building an empty IN
            // list.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            // Builds a comma-separated list of quoted keys for the IN clause.
            StringBuilder strIDs = new StringBuilder();
            foreach (System.Guid? pID in pIDs)
            {
                // Each key is appended with a trailing comma; for two keys the text is
                // "'k1','k2',", and the final comma is cut off when the statement is assembled.
                strIDs.AppendFormat("'{0}',", pID.ToString());
            }

            StringBuilder strSql = new StringBuilder();
            // One statement flags all listed rows of the current school at once; keys that belong
            // to another school or do not exist are simply not matched.
            strSql.Append(
                "update [RS01_Person_Role] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                " where [TID] in (" + strIDs.ToString().Substring(0, strIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            // Only the updater and school are parameters; the keys are inlined into the SQL text.
            SqlParameter[] parameters = new SqlParameter[2];
            parameters[0] = new SqlParameter()
            {
                ParameterName = "@LastUpdatePersonID",
                SqlDbType = SqlDbType.NVarChar,
                Size = 50,
                Value = this.CurrentUserInfo.PersonID
            };
            parameters[1] = new SqlParameter()
            {
                ParameterName = "@SchoolID",
                SqlDbType = SqlDbType.VarChar,
                Size = 50,
                Value = this.CurrentUserInfo.SchoolID
            };
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {

                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// The object array is converted element by element with Cast&lt;Guid?&gt;, which throws
        /// InvalidCastException for any element that is neither null nor a boxed Guid.
        /// </summary>
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<RS01_Person_RoleInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
        {
            // The conversion finishes before the delete starts, so a bad element stops the whole
            // batch.
            System.Guid?[] ids = pIDs.Cast<System.Guid?>().ToArray();
            this.Delete(ids, pTran);
        }

        /// <summary>
        /// Same conversion as above, then the batch runs without a caller transaction.
        /// </summary>
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<RS01_Person_RoleInfo>.Delete(object[] pIDs)
        {
            System.Guid?[] ids = pIDs.Cast<System.Guid?>().ToArray();
            this.Delete(ids, null);
        }
        #endregion //Delete方法成员

        #region Query方法成员

        /// <summary>根据查询条件返回=的实体对象数组
        ///</summary>
        /// <param name="pWhereConditions">查询条件数组</param>
        /// <param name="pOrderBys">排序对象数组</param>
        public RS01_Person_RoleInfo[] Query(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();
            // The base filter keeps only live rows of the current school; the generated WHERE and
            // ORDER BY text from SQLUtil is appended directly after it.
            strSql.AppendFormat("select * from [RS01_Person_Role] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
            strSql.Append(Infrastructure.Utility.DataAccess.Query.SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(Infrastructure.Utility.DataAccess.Query.SQLUtil.GenerateOrderBySentence(pOrderBys));

            // An empty result gives an empty array.
            List<RS01_Person_RoleInfo> result = new List<RS01_Person_RoleInfo>();
            using (SqlDataReader dr = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {
                    RS01_Person_RoleInfo value; //value
                    RS01_Person_RoleDAO.Load(dr, out value);

                    result.Add(value);
                }
            }
            return result.ToArray();
        }

        /// <summary>返回Query方法返回结果的分页形式.
        ///</summary>
        /// <param name="pWhereConditions">查询条件数组</param>
        /// <param name="pOrderBys">排序对象数组</param>
        /// <param name="pPageSize">一页的大小</param>
        /// <param name="pCurrentPageIndex">当前的页的索引,值类似:0,1,2,3....N</param>        
        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<RS01_Person_RoleInfo> PagedQuery(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder sbSql = new StringBuilder();
            StringBuilder strCountSql = new StringBuilder();
            StringBuilder sbOrderBy = new StringBuilder();

            // The page query and the count query start from the same filter and receive the same
            // conditions, so RowCount counts exactly the rows being paged.
            sbSql.AppendFormat("select * from [RS01_Person_Role]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            strCountSql.AppendFormat("select count(1) from [RS01_Person_Role]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            // Each condition adds " and <expression>" to both queries; a null array adds nothing,
            // so only the school and IsDelete filters apply.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    sbSql.AppendFormat(" and {0}", condition.GetExpression());
                    strCountSql.AppendFormat(" and {0}", condition.GetExpression());
                }
            }
            // With no sort fields given, the default order below is used, because ROW_NUMBER needs
            // an ORDER BY.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                sbOrderBy.Append("order by ");
                foreach (Infrastructure.Utility.DataAccess.Query.OrderBy orderBy in pOrderBys)
                {
                    // Each field name is put in square brackets and any direction other than Asc
                    // becomes desc, e.g. two fields give "order by [RoleID] asc,[TID] desc,"
                    // before the trailing comma is removed.
                    sbOrderBy.AppendFormat("[{0}] {1},", orderBy.FieldName, orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Removes the trailing comma left by the loop.
                sbOrderBy.Remove(sbOrderBy.Length - 1, 1);
            }
            else
            {
                // Default ordering by key, newest-first by TID value, keeps page contents stable
                // between calls.
                sbOrderBy.Append("order by [TID] desc");
            }
            // Rows are numbered over the filtered set and the page keeps numbers in (size*index,
            // size*(index+1)]; e.g. page size 10 and index 2 give ___rn > 20 and <= 30, rows 21 to
            // 30. The index is zero-based.
            string strPagedSql = string.Format("select * from (select *,row_number() OVER ({0}) as ___rn from ({1}) as t) as a where ___rn >{2} and ___rn <={3}", sbOrderBy, sbSql, pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<RS01_Person_RoleInfo> result = new Infrastructure.Utility.DataAccess.PagedQueryResult<RS01_Person_RoleInfo>();

            List<RS01_Person_RoleInfo> list = new List<RS01_Person_RoleInfo>();
            // The extra ___rn column in the result is ignored because Load reads columns by name.
            using (SqlDataReader dr = this.SQLHelper.ExecuteReader(strPagedSql))
            {
                while (dr.Read())
                {
                    RS01_Person_RoleInfo value; //value
                    RS01_Person_RoleDAO.Load(dr, out value);

                    list.Add(value);
                }
            }
            // An index past the last page yields an empty Entities array, not an error.
            result.Entities = list.ToArray();

            // The count runs as a separate query after the page has been read.
            int intRowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(strCountSql.ToString()));
            result.RowCount = intRowCount;
            int yushu = 0;
            // Integer division gives the full pages and the remainder; e.g. 25 rows with page size
            // 10 give 2 remainder 5. A page size of zero makes DivRem throw DivideByZeroException.
            result.PageCount = Math.DivRem(intRowCount, pPageSize, out yushu);
            // A non-zero remainder means one partly filled page, so 25 rows at 10 per page give 3
            // pages.
            if (yushu > 0)
            {
                result.PageCount++;
            }
            return result;
        }

        /// <summary>据对象的属性进行精确查询(Equals,并且关系)
        ///</summary>
        /// <param name="pQueryEntity">查询实体</param>
        /// <param name="pOrderBys">排序对象数组</param>
        public RS01_Person_RoleInfo[] QueryByEntity(RS01_Person_RoleInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {

            // Only non-null properties become conditions; SchoolID and IsDelete are not turned
            // into conditions because Query filters on both itself.
            DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.Query(whereConditions, pOrderBys);
        }

        /// <summary>根据对象的属性进行精确查询(Equals,并且关系),返回结果的分页形式.
        ///</summary>
        /// <param name="pQueryEntity">查询实体</param>
        /// <param name="pOrderBys">排序对象数组</param>
        /// <param name="pPageSize">一页的大小</param>
        /// <param name="pCurrentPageIndex">当前的页的索引,值类似:0,1,2,3....N</param>
        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<RS01_Person_RoleInfo> PagedQueryByEntity(RS01_Person_RoleInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion of the query entity, then paging as in PagedQuery.
            DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>根据对象的属性值将对象转换为查询条件--主要在QueryByEntity方法中使用
        ///</summary>
        /// <param name="pQueryEntity">实体对象</param>
        /// <returns>查询条件数组</returns>
        public static DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] GetWhereConditionByEntity(RS01_Person_RoleInfo pQueryEntity)
        {
            // Each non-null property becomes one equality condition and the conditions are joined
            // with AND by the query methods; SchoolID and IsDelete are left out here because the
            // queries already filter them.
            List<DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition> conditionList = new List<DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition>();
            // A null query entity throws NullReferenceException at this first property access.
            if (pQueryEntity.TID != null)
            {
                DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition condition = new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition();
                condition.FieldName = "TID";
                condition.Value = pQueryEntity.TID;
                conditionList.Add(condition);
            }
            // Date conditions match the stored value exactly, so a value that differs by any
            // fraction of a second finds nothing.
            if (pQueryEntity.CreateDateTime != null)
            {
                DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition condition = new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition();
                condition.FieldName = "CreateDateTime";
                condition.Value = pQueryEntity.CreateDateTime;
                conditionList.Add(condition);
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition condition = new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition();
                condition.FieldName = "CreatePersonID";
                condition.Value = pQueryEntity.CreatePersonID;
                conditionList.Add(condition);
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition condition = new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition();
                condition.FieldName = "LastUpdateDateTime";
                condition.Value = pQueryEntity.LastUpdateDateTime;
                conditionList.Add(condition);
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition condition = new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition();
                condition.FieldName = "LastUpdatePersonID";
                condition.Value = pQueryEntity.LastUpdatePersonID;
                conditionList.Add(condition);
            }

            // PersonID and RoleID conditions allow looking up all roles of one person or all
            // persons holding one role.
            if (pQueryEntity.PersonID != null)
            {
                DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition condition = new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition();
                condition.FieldName = "PersonID";
                condition.Value = pQueryEntity.PersonID;
                conditionList.Add(condition);
            }
            if (pQueryEntity.RoleID != null)
            {
                DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition condition = new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition();
                condition.FieldName = "RoleID";
                condition.Value = pQueryEntity.RoleID;
                conditionList.Add(condition);
            }
            // If every property is null the array is empty, which for PagedQuery adds no condition
            // and returns all live rows of the school.
            return conditionList.ToArray();
        }
        #endregion //Query方法成员

        #region	公开方法成员

        /// <summary>数据加载到实例中
        ///</summary>
        /// <param name="pReader">IDataReader</param>
        /// <param name="pInstance">实例</param>
        public static void Load(System.Data.IDataReader pReader, out RS01_Person_RoleInfo pInstance)
        {
            // A new instance is always created, so the out parameter is set even if a column read
            // below throws.
            pInstance = new RS01_Person_RoleInfo();
            // The persistence handle is created and loaded before the fields are filled.
            pInstance.PersistenceHandle = new Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();

            // Columns holding DBNull are skipped, leaving that property at its default (null for
            // these nullable types) instead of failing the cast.
            if ((pReader["TID"] != System.DBNull.Value))
            {
                // The casts unbox the reader's values directly, so a column whose database type
                // does not match the property type throws InvalidCastException.
                pInstance.TID = (System.Guid?)pReader["TID"];
            }
            if ((pReader["SchoolID"] != System.DBNull.Value))
            {
                pInstance.SchoolID = (System.String)pReader["SchoolID"];
            }
            if ((pReader["CreateDateTime"] != System.DBNull.Value))
            {
                pInstance.CreateDateTime = (System.DateTime?)pReader["CreateDateTime"];
            }
            if ((pReader["CreatePersonID"] != System.DBNull.Value))
            {
                pInstance.CreatePersonID = (System.String)pReader["CreatePersonID"];
            }
            if ((pReader["LastUpdateDateTime"] != System.DBNull.Value))
            {
                pInstance.LastUpdateDateTime = (System.DateTime?)pReader["LastUpdateDateTime"];
            }
            if ((pReader["LastUpdatePersonID"] != System.DBNull.Value))
            {
                pInstance.LastUpdatePersonID = (System.String)pReader["LastUpdatePersonID"];
            }
            // IsDelete is loaded as well, so entities read through GetAll(true) show whether each
            // row is soft-deleted.
            if ((pReader["IsDelete"] != System.DBNull.Value))
            {
                // The column must come back as a 32-bit integer for this unboxing cast to succeed.
                pInstance.IsDelete = (System.Int32?)pReader["IsDelete"];
            }
            if ((pReader["PersonID"] != System.DBNull.Value))
            {
                pInstance.PersonID = (System.String)pReader["PersonID"];
            }
            if ((pReader["RoleID"] != System.DBNull.Value))
            {
                pInstance.RoleID = (System.String)pReader["RoleID"];
            }
        }

        #endregion //公开方法成员
    }
}
