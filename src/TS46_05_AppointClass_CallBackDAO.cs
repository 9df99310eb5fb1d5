/*
 * Reads and writes rows of the TS46_05_AppointClass_CallBack table for the current user's school,
 * mapping each row to a TS46_05_AppointClass_CallBackInfo. Every read, update and delete filters
 * on the SchoolID taken from CurrentUserInfo cast to BasicUserInfo. Reads skip rows whose IsDelete
 * is not 0 unless GetAll is asked to include them, and deletes only set that flag, so rows are
 * never removed. Writes stamp the audit fields on the entity before building parameters, and they
 * run inside the caller's transaction when one is passed, otherwise on their own. All reads turn
 * rows into entities through the static Load. The entity-based queries turn non-null properties
 * into equality conditions before reusing Query or PagedQuery.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.App;

#endregion

namespace DALMERO.DAL
{
	/// <summary>
	/// TS46_05_AppointClass_CallBack数据操作类。
	/// </summary>
	public class TS46_05_AppointClass_CallBackDAO : BaseWSDAO,ICRUDable<TS46_05_AppointClass_CallBackInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS46_05_AppointClass_CallBackInfo>
    {

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="pUserInfo">WSUserInfo用户对象</param>
		public TS46_05_AppointClass_CallBackDAO(WSUserInfo pUserInfo):base(pUserInfo){}


		/// <summary>
		/// <para>添加数据.</para>
		/// <para>新增失败会抛出异常.</para>
		/// </summary>
		/// <param name="pEntity">数据实体</param>
        public void Create(TS46_05_AppointClass_CallBackInfo pEntity)
        {
            // Passing null makes the two-argument overload run the insert without a transaction.
            this.Create(pEntity, null);
        }
        /// <summary>
        /// <para>添加数据.</para>
        /// <para>新增失败会抛出异常.</para>
        /// </summary>
        /// <param name="pEntity">数据实体</param>
        /// <param name="pTran">SqlTransaction事务对象,传递null表示不使用事务。</param>
        public void Create(TS46_05_AppointClass_CallBackInfo pEntity, System.Data.IDbTransaction pTran)
        {
            // The entity is checked first because the audit stamping below writes into it.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
                        
            // The caller's values for SchoolID, the create and update stamps and IsDelete are
            // overwritten here, so the inserted row always belongs to the current user's school
            // and starts undeleted. TID is not generated here and is inserted exactly as the
            // entity holds it.
            pEntity.SchoolID = ((BasicUserInfo)this.CurrentUserInfo).SchoolID;
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = ((BasicUserInfo)this.CurrentUserInfo).PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = ((BasicUserInfo)this.CurrentUserInfo).PersonID;
			pEntity.IsDelete = 0;

			// The column list and the value list must stay in the same order, one placeholder per
			// column, or values land in the wrong columns.
			StringBuilder sb = new StringBuilder();
			sb.Append("insert into [TS46_05_AppointClass_CallBack](");
			sb.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ConsultID],[AppointID],[Content])");
			sb.Append(" values (");
			sb.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ConsultID,@AppointID,@Content);");

			// The sizes follow the declared column types, for example 500 for Content. The index
			// of each parameter here is the position its value is assigned to below, so adding a
			// column means extending both lists at the same index.
			SqlParameter[] paras = new SqlParameter[]{
				 new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16)
				,new SqlParameter("@SchoolID", SqlDbType.VarChar,50)
				,new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8)
				,new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50)
				,new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8)
				,new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50)
				,new SqlParameter("@IsDelete", SqlDbType.Int,4)
				,new SqlParameter("@ConsultID", SqlDbType.VarChar,50)
				,new SqlParameter("@AppointID", SqlDbType.VarChar,50)
				,new SqlParameter("@Content", SqlDbType.VarChar,500)};

			paras[0].Value = pEntity.TID;
			paras[1].Value = pEntity.SchoolID;
			paras[2].Value = pEntity.CreateDateTime;
			paras[3].Value = pEntity.CreatePersonID;
			paras[4].Value = pEntity.LastUpdateDateTime;
			paras[5].Value = pEntity.LastUpdatePersonID;
			paras[6].Value = pEntity.IsDelete;
			paras[7].Value = pEntity.ConsultID;
			paras[8].Value = pEntity.AppointID;
			paras[9].Value = pEntity.Content;

            // A non-null transaction is cast to SqlTransaction, so any other IDbTransaction
            // implementation throws InvalidCastException here. The early return keeps the
            // statement from running a second time outside the transaction.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), paras);
                return;
            }
			this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), paras);
		} 

        /// <summary>
        /// 根据主键获取数据
        /// </summary>
        /// <param name="pID">数据对象标识</param>
        public TS46_05_AppointClass_CallBackInfo GetByID(Guid? pID)
        {
            // A null key returns null without touching the database, the same result as a key with
            // no matching row.
            if (pID == null)
            {
                return null;
            }

            string pIDString = pID.ToString();

            StringBuilder strSql = new StringBuilder();

            // Only rows of the current school that are not soft-deleted match, so a deleted row or
            // another school's row yields null as if it were absent.
            strSql.AppendFormat("select * from [TS46_05_AppointClass_CallBack] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", pIDString, ((BasicUserInfo)this.CurrentUserInfo).SchoolID);

            TS46_05_AppointClass_CallBackInfo instance = null;
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is read. TID is the lookup key, so one row at most is
                // expected, and instance stays null when nothing matches.
                if (reader.Read())
                {
                    TS46_05_AppointClass_CallBackDAO.Load(reader, out instance);
                }
            }
            return instance;
        }

		/// <summary>
		/// 根据主键获取数据
		/// </summary>
		/// <param name="pID">数据对象标识</param>
        TS46_05_AppointClass_CallBackInfo ICRUDable<TS46_05_AppointClass_CallBackInfo>.GetByID(object pID)
        {
			// The object must be a boxed Guid or null. Any other type throws InvalidCastException
			// on this unboxing cast.
			Guid? cpID=(Guid?)pID;
			return this.GetByID(cpID);
		}
		    
		/// <summary>
		/// 获取全部数据
		/// </summary>
		/// <param name="pIncludeDeleted">是否包含已经打上删除标记的数据</param>
		public TS46_05_AppointClass_CallBackInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder strSql = new StringBuilder();
			// Both branches keep the school filter. Only the IsDelete filter depends on the flag,
			// with 1=1 standing in as a neutral condition when deleted rows are included.
			if (pIncludeDeleted)
			{
				strSql.AppendFormat("select * from [TS46_05_AppointClass_CallBack] where 1=1  and SchoolID='{0}'", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);	
			}
			else
			{
				strSql.AppendFormat("select * from [TS46_05_AppointClass_CallBack] where IsDelete=0  and SchoolID='{0}'", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);
			}
            List<TS46_05_AppointClass_CallBackInfo> entities = new List<TS46_05_AppointClass_CallBackInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS46_05_AppointClass_CallBackInfo instance;
                    TS46_05_AppointClass_CallBackDAO.Load(reader, out instance);
                    entities.Add(instance);
                }
            }
            return entities.ToArray();
		}

		/// <summary>
		/// 获取全部数据(排除已经打上删除标记的数据)
		/// </summary>
		public TS46_05_AppointClass_CallBackInfo[] GetAll()
		{
			// The parameterless form therefore returns only rows that are not soft-deleted.
			return GetAll(false);
		}

		/// <summary>
		/// <para>更新数据.将对象的可修改属性更新到数据库.</para>
		/// <para>更新失败会抛出异常.</para>
		/// </summary>
        /// <param name="pEntity">要更新的数据实体对象</param>
		/// <param name="pTran">SqlTransaction事务对象,传递null表示不使用事务</param>
        public void Update(TS46_05_AppointClass_CallBackInfo pEntity,System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
                        
            // SchoolID is forced to the current school so the WHERE clause below cannot reach
            // another school's row. The update stamps are refreshed on the entity itself, so the
            // caller sees the new values after the call.
            pEntity.SchoolID = ((BasicUserInfo)this.CurrentUserInfo).SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = ((BasicUserInfo)this.CurrentUserInfo).PersonID;

			StringBuilder sb = new StringBuilder();
			// Only the update stamps and the three business columns are written. CreateDateTime,
			// CreatePersonID and IsDelete keep their stored values, so Update cannot undelete a
			// row.
			sb.Append("update [TS46_05_AppointClass_CallBack] set ");
			sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ConsultID]=@ConsultID,[AppointID]=@AppointID,[Content]=@Content");
			// A TID belonging to another school matches no row, and the statement then changes
			// nothing.
			sb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
						
			SqlParameter[] paras = new SqlParameter[]{
				 new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8)
				,new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50)
				,new SqlParameter("@ConsultID", SqlDbType.VarChar,50)
				,new SqlParameter("@AppointID", SqlDbType.VarChar,50)
				,new SqlParameter("@Content", SqlDbType.VarChar,500)
				,new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};

			paras[0].Value = pEntity.LastUpdateDateTime;
			paras[1].Value = pEntity.LastUpdatePersonID;
			paras[2].Value = pEntity.ConsultID;
			paras[3].Value = pEntity.AppointID;
			paras[4].Value = pEntity.Content;
			paras[5].Value = pEntity.TID;
			paras[6].Value = pEntity.SchoolID;

			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,sb.ToString(),paras);
				return;
			}
			this.SQLHelper.ExecuteNonQuery(CommandType.Text,sb.ToString(),paras);
		} 

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="pEntity">TS46_05_AppointClass_CallBackInfo对象</param>
        public void Update(TS46_05_AppointClass_CallBackInfo pEntity)
        {
            // Passing null makes the two-argument overload run the update without a transaction.
            this.Update(pEntity, null);
        }

        /// <summary>
        /// 更新非null的字段
        /// </summary>
        public void UpdateNotNull(TS46_05_AppointClass_CallBackInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // The stamps are applied before the null checks, so both update columns are included
            // whenever their stamped values are non-null. A LastUpdateDateTime just set to
            // DateTime.Now always passes its check, so the timestamp is written on every call.
            pEntity.SchoolID = ((BasicUserInfo)this.CurrentUserInfo).SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = ((BasicUserInfo)this.CurrentUserInfo).PersonID;
            bool hasSetClause=false;
            List<SqlParameter> parameterList = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS46_05_AppointClass_CallBack] set ");

            // Each non-null property appends one "column=@param," clause and its parameter. Null
            // properties are left out, so their stored values stay unchanged instead of being
            // cleared.
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter parameter1 = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                parameter1.Value = pEntity.LastUpdateDateTime;
                parameterList.Add(parameter1);
                hasSetClause = true;
            }
            // Every clause ends with a comma, and the trailing one is trimmed once all properties
            // have been checked.
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter parameter1 = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                parameter1.Value = pEntity.LastUpdatePersonID;
                parameterList.Add(parameter1);
                hasSetClause = true;
            }
            if (pEntity.ConsultID != null)
            {
                strSql.Append("[ConsultID]=@ConsultID,");
                SqlParameter parameter1 = new SqlParameter("@ConsultID", SqlDbType.VarChar, 50);
                parameter1.Value = pEntity.ConsultID;
                parameterList.Add(parameter1);
                hasSetClause = true;
            }
            if (pEntity.AppointID != null)
            {
                strSql.Append("[AppointID]=@AppointID,");
                SqlParameter parameter1 = new SqlParameter("@AppointID", SqlDbType.VarChar, 50);
                parameter1.Value = pEntity.AppointID;
                parameterList.Add(parameter1);
                hasSetClause = true;
            }
            if (pEntity.Content != null)
            {
                strSql.Append("[Content]=@Content,");
                SqlParameter parameter1 = new SqlParameter("@Content", SqlDbType.VarChar, 500);
                parameter1.Value = pEntity.Content;
                parameterList.Add(parameter1);
                hasSetClause = true;
            }

            // Without any SET clause the statement would not be valid SQL, so the method returns
            // before running it.
            if (!hasSetClause)
            {
                return;
            }

            // This removes the comma left by the last appended clause. For example, "set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[Content]=@Content," becomes
            // "...=@Content".
            strSql.Remove(strSql.Length - 1, 1);
            // Unlike Update, the school value is written into the SQL text rather than passed as a
            // parameter, and only TID is passed as a parameter for the key.
            strSql.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            SqlParameter parameterPK = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            parameterPK.Value = pEntity.TID;
            parameterList.Add(parameterPK);
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, strSql.ToString(), parameterList.ToArray());
                return;
            }
            this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameterList.ToArray());
        }
        /// <summary>
        /// Runs the partial update without a transaction.
        /// </summary>
        public void UpdateNotNull(TS46_05_AppointClass_CallBackInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
        }

        /// <summary>
		/// <para>执行删除时,参数对象的主键属性必须有值.</para>
		/// <para>删除失败会抛出异常.</para>
		/// </summary>
		/// <param name="pEntity">数据实体对象</param>
        public void Delete(TS46_05_AppointClass_CallBackInfo pEntity)
        {
            this.Delete(pEntity, null);
        }
        /// <summary>
        /// <para>执行删除时,参数对象的主键属性必须有值.</para>
        /// <para>删除失败会抛出异常.</para>
		/// </summary>
		/// <param name="pEntity">数据实体对象</param>
        public void Delete(TS46_05_AppointClass_CallBackInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // The entity overload rejects a null key with an exception, whereas Delete(Guid?,
            // IDbTransaction) silently ignores one.
            if (pEntity.TID==null)
            {
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
            // The same soft delete by key is used, with the caller's transaction passed along.
            this.Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// 根据主键删除指定的数据
        /// </summary>
        /// <param name="pID">数据对象标识</param>
        /// <param name="pTran">SqlTransaction事务对象,传递null表示不使用事务</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null key is a no-op. No row is touched and no error is raised.
            if (pID == null)
            {
                return;
            }
            StringBuilder strSql = new StringBuilder();
            // Deletion only sets IsDelete to 1 and refreshes the update stamps. The timestamp
            // comes from the database server's getdate(), unlike Create and Update, which use the
            // application's DateTime.Now. The school filter keeps another school's row with the
            // same TID untouched.
            strSql.AppendFormat("update [TS46_05_AppointClass_CallBack] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] paras = new SqlParameter[] { 
                                new SqlParameter{ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=((BasicUserInfo)this.CurrentUserInfo).PersonID},
						        new SqlParameter{ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=((BasicUserInfo)this.CurrentUserInfo).SchoolID},
						        new SqlParameter{ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}};
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paras);
                return;
            }
            this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paras);
        }
		/// <summary>
		/// 根据主键删除指定的数据
		/// </summary>
		/// <param name="pID">数据对象标识</param>
		/// <param name="pTran">SqlTransaction事务对象,传递null表示不使用事务</param>
        void ICRUDable<TS46_05_AppointClass_CallBackInfo>.Delete(object pID, IDbTransaction pTran)
        {
			// The object must be a boxed Guid or null, otherwise the cast throws
			// InvalidCastException.
			Guid? cpID=(Guid?)pID;
			this.Delete(cpID,pTran);
		}
		/// <summary>
		/// <para>批量删除TS46_05_AppointClass_CallBackInfo数据对象.</para>
		/// </summary>
		/// <param name="pEntities">TS46_05_AppointClass_CallBackInfo数据对象数组</param>
		/// <param name="pTran">SqlTransaction事务对象,传递null表示不使用事务</param>
        public void Delete(TS46_05_AppointClass_CallBackInfo[] pEntities, IDbTransaction pTran)
        {
            // Keys are collected in array order. A null element throws before any SQL runs, so a
            // batch is either fully submitted or not at all.
            Guid?[] pIDs = new Guid?[pEntities.Length];
            for (int i=0;i<pEntities.Length;i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                pIDs[i] = pEntities[i].TID;
            }
            this.Delete(pIDs, pTran);
        }
		/// <summary>
		/// <para>批量删除TS46_05_AppointClass_CallBackInfo数据对象.</para>
		/// </summary>
		/// <param name="pEntities">TS46_05_AppointClass_CallBackInfo数据对象数组</param>
        public void Delete(TS46_05_AppointClass_CallBackInfo[] pEntities)
        {
            this.Delete(pEntities, null);
        }
		/// <summary>
		/// 批量删除多个TS46_05_AppointClass_CallBackInfo数据对象
		/// </summary>
		/// <param name="pIDs">标识数组</param>
        public void Delete(Guid?[] pIDs)
        {
            this.Delete(pIDs, null);
        }
		/// <summary>
		/// 批量删除多个TS46_05_AppointClass_CallBackInfo数据对象
		/// </summary>
		/// <param name="pIDs">标识数组</param>
		/// <param name="pTran">SqlTransaction事务对象,传递null表示不使用事务</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty key array returns without running SQL. This also protects the
            // Substring below from a negative length.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            // Each key becomes a quoted literal followed by a comma. For two keys the builder
            // holds "'a','b',", and the last character is cut off when the IN list is built.
            StringBuilder pkValueBuilder = new StringBuilder();
            foreach (Guid? pk in pIDs)
            {
                pkValueBuilder.AppendFormat("'{0}',", pk.ToString());
            }

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS46_05_AppointClass_CallBack] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ");
            // All keys go into a single UPDATE, so the whole batch is soft-deleted in one
            // statement. The school filter still applies, so keys from other schools are skipped.
            strSql.Append(" where [TID] in (" + pkValueBuilder.ToString().Substring(0, pkValueBuilder.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] paras = new SqlParameter[] { 
						        new SqlParameter{ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=((BasicUserInfo)this.CurrentUserInfo).PersonID},
						        new SqlParameter{ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=((BasicUserInfo)this.CurrentUserInfo).SchoolID}};
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),paras);
                return;
            }
            this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paras);
        }
		/// <summary>
		/// 批量删除多个TS46_05_AppointClass_CallBackInfo数据对象
		/// </summary>
		/// <param name="pIDs">标识数组</param>
		/// <param name="pTran">SqlTransaction事务对象,传递null表示不使用事务</param>
        void ICRUDable<TS46_05_AppointClass_CallBackInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
			// Each element must be a boxed Guid or null. Cast throws InvalidCastException for any
			// other element type when ToArray enumerates it.
			Guid?[] cpIDs=pIDs.Cast<Guid?>().ToArray();
            this.Delete(cpIDs, pTran);
        }
		/// <summary>
		/// 批量删除多个TS46_05_AppointClass_CallBackInfo数据对象
		/// </summary>
		/// <param name="pIDs">标识数组</param>
        void ICRUDable<TS46_05_AppointClass_CallBackInfo>.Delete(object[] pIDs)
        {
			Guid?[] cpIDs=pIDs.Cast<Guid?>().ToArray();
            this.Delete(cpIDs, null);
        }
		/// <summary>
		/// 根据条件查询数据
		/// </summary>
		/// <param name="pWhereConditions">条件数组</param>
		/// <param name="pOrderBys">排序数组</param>
		/// <returns></returns>
        public TS46_05_AppointClass_CallBackInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();
			// The soft-delete and school filters are always present, and the fragments produced by
			// SQLUtil for the caller's conditions and ordering are appended after them. The
			// trailing space keeps the appended text from running into the base clause.
			strSql.AppendFormat("select * from [TS46_05_AppointClass_CallBack] where [IsDelete]=0 and [SchoolID]='{0}' ",((BasicUserInfo)this.CurrentUserInfo).SchoolID);
			// Whatever GenerateWhereSentence returns is concatenated as is, so it must begin with
			// its own connective to follow the fixed WHERE clause.
			strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			List<TS46_05_AppointClass_CallBackInfo> entities=new List<TS46_05_AppointClass_CallBackInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
                while (reader.Read())
                {
					TS46_05_AppointClass_CallBackInfo instance;
                    TS46_05_AppointClass_CallBackDAO.Load(reader, out instance);
					entities.Add(instance);
				}
            }
            return entities.ToArray();
        }

        
        /// <summary>
		/// 根据条件分页查询数据
		/// </summary>
		/// <param name="pWhereConditions">条件数组</param>
		/// <param name="pOrderBys">排序数组</param>
		/// <param name="pPageSize">每页条数</param>
		/// <param name="pCurrentPageIndex">当前页码.首页为0,以后累加</param>
		/// <returns></returns>
        public PagedQueryResult<TS46_05_AppointClass_CallBackInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys,int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strOrder = new StringBuilder();
			StringBuilder strCount=new StringBuilder();

			// The select list starts without "select" on purpose, because the row_number wrapper
			// is inserted in front of this text further down.
			strSql.AppendFormat(" * from [TS46_05_AppointClass_CallBack]  where [IsDelete]=0 and [SchoolID]='{0}'  ",((BasicUserInfo)this.CurrentUserInfo).SchoolID);
			strCount.AppendFormat("select count(1) from [TS46_05_AppointClass_CallBack]  where [IsDelete]=0 and [SchoolID]='{0}'  ",((BasicUserInfo)this.CurrentUserInfo).SchoolID);
			
			// Each condition is added to both the page query and the count query, so RowCount and
			// PageCount describe the same filtered set as the returned page.
			if(pWhereConditions!=null)
			{
				foreach(IWhereCondition item in pWhereConditions)
				{
					strSql.AppendFormat(" and {0}", item.GetExpression());
					strCount.AppendFormat(" and {0}", item.GetExpression());
				}
			}

			if(pOrderBys!=null && pOrderBys.Length>0)
			{
				foreach(OrderBy item in pOrderBys)
				{
					// Field names are wrapped in brackets with any "]" doubled, so a name stays
					// one bracketed identifier. Each item ends with a comma, and the last one is
					// trimmed after the loop.
					strOrder.AppendFormat("[{0}] {1}," ,item.FieldName.Replace("]","]]"),item.Direction==OrderByDirections.Asc ?"asc":"desc");
				}
				strOrder.Remove(strOrder.Length-1,1);
			}
			else
			{
				// row_number() needs an ORDER BY, so TID descending is used when the caller gives
				// no ordering.
				strOrder.AppendFormat("[TID] desc");
			}
			// The result reads "select * from (select row_number() over(order by ...) as ___rn, *
			// from [table] where ...) as a ...", numbering the filtered rows from 1 in the chosen
			// order.
			strSql.Insert(0, "select * from (select row_number() over(order by " + strOrder.ToString() + ") as ___rn,");
			// Page indexes start at 0. With pPageSize 20 and pCurrentPageIndex 2, rows with ___rn
			// greater than 40 and up to 60 are returned, in ___rn order.
			strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn",pPageSize*pCurrentPageIndex,pPageSize*(pCurrentPageIndex+1));

			PagedQueryResult<TS46_05_AppointClass_CallBackInfo> result = new PagedQueryResult<TS46_05_AppointClass_CallBackInfo>() ;
			List<TS46_05_AppointClass_CallBackInfo> entities=new List<TS46_05_AppointClass_CallBackInfo>();

			using (SqlDataReader reader=this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while(reader.Read())
				{
					TS46_05_AppointClass_CallBackInfo instance;
                    TS46_05_AppointClass_CallBackDAO.Load(reader, out instance);
					entities.Add(instance);
				}
			}
			result.Entities=entities.ToArray();
							
			// The total is counted in a separate query after the page has been read, over the same
			// filters but with no paging.
			int rowCount= System.Convert.ToInt32 ( this.SQLHelper.ExecuteScalar (strCount.ToString ( ) ) ) ;
			result.RowCount=rowCount;

			int remainder;
			// pPageSize must not be 0, because DivRem divides by it. With 45 rows and a page size
			// of 20, DivRem gives 2 with remainder 5, and the remainder adds a third page.
			result.PageCount=System.Math.DivRem(rowCount,pPageSize,out remainder);
			if(remainder>0)
			{
				result.PageCount++;
			}

			return result;
        }

		/// <summary>
		/// 根据传入的实体查询数据
		/// </summary>
		/// <param name="pQueryEntity">查询条件实体</param>
		/// <param name="pOrderBys">排序数组</param>
		/// <returns></returns>
		public TS46_05_AppointClass_CallBackInfo[] QueryByEntity (TS46_05_AppointClass_CallBackInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			// An entity whose properties are all null yields no conditions, and every undeleted
			// row of the school is returned.
			return Query(GetWhereConditionByEntity(pQueryEntity), pOrderBys);
		}

		/// <summary>
		/// 根据传入的实体分页查询数据
		/// </summary>
		/// <param name="pQueryEntity">查询条件实体</param>
		/// <param name="pOrderBys">排序数组</param>
		/// <param name="pPageSize">每页条数</param>
		/// <param name="pCurrentPageIndex">当前页码.首页为0,以后累加</param>
		/// <returns></returns>
		public PagedQueryResult<TS46_05_AppointClass_CallBackInfo> PagedQueryByEntity (TS46_05_AppointClass_CallBackInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return PagedQuery (whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		/// <summary>
		/// 根据传入的实体生成WhereCondition数组
		/// </summary>
		/// <param name="pQueryEntity">查询条件实体</param>
		public static IWhereCondition[] GetWhereConditionByEntity(TS46_05_AppointClass_CallBackInfo pQueryEntity)
		{
			// SchoolID and IsDelete are never turned into conditions. Query and PagedQuery already
			// add fixed filters for them, so values set on the query entity for those two are
			// ignored.
			List<EqualsCondition> whereConditions = new List<EqualsCondition> ( ) ;
			// Each non-null property adds one equality condition, and the conditions are combined
			// by the query methods. For example, an entity with only ConsultID and Content set
			// gives two conditions, on those two columns.
			if(pQueryEntity.TID != null)
			{
				whereConditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){FieldName="TID",Value=pQueryEntity.TID});
			}
			if(pQueryEntity.CreateDateTime != null)
			{
				whereConditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){FieldName="CreateDateTime",Value=pQueryEntity.CreateDateTime});
			}
			if(pQueryEntity.CreatePersonID != null)
			{
				whereConditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){FieldName="CreatePersonID",Value=pQueryEntity.CreatePersonID});
			}
			if(pQueryEntity.LastUpdateDateTime != null)
			{
				whereConditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){FieldName="LastUpdateDateTime",Value=pQueryEntity.LastUpdateDateTime});
			}
			if(pQueryEntity.LastUpdatePersonID != null)
			{
				whereConditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){FieldName="LastUpdatePersonID",Value=pQueryEntity.LastUpdatePersonID});
			}
			if(pQueryEntity.ConsultID != null)
			{
				whereConditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){FieldName="ConsultID",Value=pQueryEntity.ConsultID});
			}
			if(pQueryEntity.AppointID != null)
			{
				whereConditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){FieldName="AppointID",Value=pQueryEntity.AppointID});
			}
			if(pQueryEntity.Content != null)
			{
				whereConditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){FieldName="Content",Value=pQueryEntity.Content});
			}
			return whereConditions.ToArray ( ) ;
		}

		/// <summary>
		/// 根据SqlDataReader装载查询出来的数据到TS46_05_AppointClass_CallBackInfo对象中
		/// </summary>
		/// <param name="pReader">SqlDataReader：数据源</param>
		/// <param name="pInstance">TS46_05_AppointClass_CallBackInfo对象：要装载数据的对象</param>
        public static void Load(IDataReader pReader, out TS46_05_AppointClass_CallBackInfo pInstance)
        {
            // A new instance is created for every row, so loaded entities never share state.
            pInstance = new TS46_05_AppointClass_CallBackInfo();
			pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
			pInstance.PersistenceHandle.Load();
			// A column is copied only when it is not DBNull, so a NULL column leaves the property
			// at its default. Every listed column must exist in the reader, which the "select *"
			// queries in this class provide.
			if (pReader["TID"] != DBNull.Value) pInstance.TID =(System.Guid)pReader["TID"];
			if (pReader["SchoolID"] != DBNull.Value) pInstance.SchoolID =(string)pReader["SchoolID"];
			if (pReader["CreateDateTime"] != DBNull.Value) pInstance.CreateDateTime =(System.DateTime)pReader["CreateDateTime"];
			if (pReader["CreatePersonID"] != DBNull.Value) pInstance.CreatePersonID =(string)pReader["CreatePersonID"];
			if (pReader["LastUpdateDateTime"] != DBNull.Value) pInstance.LastUpdateDateTime =(System.DateTime)pReader["LastUpdateDateTime"];
			if (pReader["LastUpdatePersonID"] != DBNull.Value) pInstance.LastUpdatePersonID =(string)pReader["LastUpdatePersonID"];
			// These are direct casts, so the column types must match exactly. IsDelete must come
			// back as a 32-bit integer, and TID as a uniqueidentifier.
			if (pReader["IsDelete"] != DBNull.Value) pInstance.IsDelete =(System.Int32)pReader["IsDelete"];
			if (pReader["ConsultID"] != DBNull.Value) pInstance.ConsultID =(string)pReader["ConsultID"];
			if (pReader["AppointID"] != DBNull.Value) pInstance.AppointID =(string)pReader["AppointID"];
			if (pReader["Content"] != DBNull.Value) pInstance.Content =(string)pReader["Content"];
		}
	}
}
