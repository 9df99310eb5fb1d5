/*
 * Reads and writes rows of the TS38_02_SchoolServerLog_Files table for the school of the current
 * user, mapping each row to a TS38_02_SchoolServerLog_FilesInfo entity through the shared Load
 * method. Every write stamps SchoolID, person and time values taken from CurrentUserInfo, and
 * every read except GetAll(true) keeps only rows with IsDelete=0 and that SchoolID. Deletes are
 * soft: they set IsDelete=1 instead of removing rows. Most write methods have a pair of overloads,
 * one that takes an IDbTransaction and one that runs the command on its own. QueryByEntity and
 * PagedQueryByEntity turn a sample entity into equality conditions and pass them to Query or
 * PagedQuery.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using System;

using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.DAL
{
	/// <summary>
	/// TS38_02_SchoolServerLog_Files数据访问对象类。
	/// </summary>
	public class TS38_02_SchoolServerLog_FilesDAO : BaseWSDAO, ICRUDable<TS38_02_SchoolServerLog_FilesInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS38_02_SchoolServerLog_FilesInfo>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TS38_02_SchoolServerLog_FilesDAO"/> class.
		/// </summary>
		/// <param name="pUserInfo">The p user info.</param>
        public TS38_02_SchoolServerLog_FilesDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
		{}
		#region ICRUDable<TS38_02_SchoolServerLog_FilesInfo> 成员

		/// <summary>
		/// 插入一个新的实体对象。
		/// </summary>
		/// <param name="pEntity">要添加的实体对象。</param>
		/// <exception cref="System.ArgumentNullException" />
        public void Create(TS38_02_SchoolServerLog_FilesInfo pEntity)
        {
            // Passes a null transaction, so the insert runs as its own command through SQLHelper.
            Create(pEntity, null);
        }

        /// <summary>
        /// Creates the specified p entity.
        /// </summary>
        /// <param name="pEntity">要添加的实体对象。</param>
        /// <param name="pTran">The p tran.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void Create(TS38_02_SchoolServerLog_FilesInfo pEntity, IDbTransaction pTran)
		{
			// Checked before any property is touched, so a null argument fails with
			// ArgumentNullException rather than NullReferenceException.
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}



            // The caller's values for these audit fields are overwritten: the row always takes the
            // current user's school and person, and IsDelete starts at 0. TID is not generated
            // here, so the caller must set it before calling.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			// CreateDateTime and LastUpdateDateTime each call DateTime.Now separately, so the two
			// values can differ by a few ticks.
			pEntity.CreateDateTime = System.DateTime.Now;
			pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.IsDelete = 0;
			StringBuilder sql = new StringBuilder();
			sql.Append("insert into [TS38_02_SchoolServerLog_Files](");
			// The column list and the values list must stay in the same order as the parameters
			// array and the index assignments below.
			sql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[LogID],[FilesUrl])");
			sql.Append(" values (");
			sql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@LogID,@FilesUrl);");
			SqlParameter[] parameters = 
			{
				 new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16)
				,new SqlParameter("@SchoolID",SqlDbType.VarChar,50)
				,new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8)
				,new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50)
				,new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8)
				,new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50)
				,new SqlParameter("@IsDelete",SqlDbType.Int,4)
				,new SqlParameter("@LogID",SqlDbType.VarChar,50)
				,new SqlParameter("@FilesUrl",SqlDbType.VarChar,250)

			};
			// Index positions match the order of the parameters array above; adding a column means
			// updating the SQL, the array and these assignments together.
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.LogID;
			parameters[8].Value = pEntity.FilesUrl;

			// A supplied transaction must be a SqlTransaction, because the cast throws
			// InvalidCastException for any other IDbTransaction.
			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,sql.ToString(),parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(),parameters);			
			}

			
		}


		/// <summary>
		/// 获得一个实体对象。
		/// </summary>
		/// <param name="pID">实体对象的ID。</param>
		/// <returns>返回的实体对象。</returns>
		/// <see cref="TS38_02_SchoolServerLog_FilesInfo"/>
		public TS38_02_SchoolServerLog_FilesInfo GetByID(Guid? pID)
		{
			// A null ID gives null at once, without reaching the database.
			if(pID == null)
				return null;
			string key = pID.ToString();
			StringBuilder sql = new StringBuilder();
			// The GUID text is placed inside the SQL string, while the school filter is passed as
			// a parameter. Rows with IsDelete=1 are never returned here.
			sql.AppendFormat("select * from [TS38_02_SchoolServerLog_Files] where [TID]='{0}' and IsDelete=0 and SchoolID=@SchoolID ",key);
			TS38_02_SchoolServerLog_FilesInfo instance = null;
			using(SqlDataReader reader = SQLHelper.ExecuteReader(CommandType.Text, sql.ToString(), new SqlParameter("@SchoolID", SqlDbType.VarChar, 50) { Value = this.CurrentUserInfo.SchoolID }))
			{
				// Only the first matching row is loaded, and the break ends the loop. If no row
				// matches, instance stays null and null is returned.
				while( reader.Read())
				{
					Load(reader, out instance);
					break;
				}
			}
			return instance;
		}
		/// <summary>
		/// 获得一个实体对象。
		/// </summary>
		/// <param name="pID">实体对象的ID。</param>
		/// <returns>返回的实体对象。</returns>
		/// <see cref="TS38_02_SchoolServerLog_FilesInfo"/>
		TS38_02_SchoolServerLog_FilesInfo ICRUDable<TS38_02_SchoolServerLog_FilesInfo>.GetByID(object pID)
		{
			// The boxed key is cast to Guid?. A null pID gives a null result, while a boxed value
			// of any other type throws InvalidCastException.
			Guid? guid = (Guid?)pID;
			return GetByID(guid);
		}

		/// <summary>
		/// 获得实体对象集合
		/// </summary>
		/// <param name="pIncludeDeleted">指示已经被删除的实体是否要被查询。</param>
		/// <returns>实体对象集合</returns>
		public TS38_02_SchoolServerLog_FilesInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder sql = new StringBuilder();
			// With pIncludeDeleted true, soft-deleted rows are returned too; the school filter
			// applies in both branches.
			if(pIncludeDeleted)
			{
				sql.AppendFormat("select * from [TS38_02_SchoolServerLog_Files] where 1=1  and SchoolID='{0}'",
                    this.CurrentUserInfo.SchoolID);
			}
			else
			{
				sql.AppendFormat("select * from [TS38_02_SchoolServerLog_Files] where IsDelete=0  and SchoolID='{0}'",
                    this.CurrentUserInfo.SchoolID);
			}
			List<TS38_02_SchoolServerLog_FilesInfo> instances = new List<TS38_02_SchoolServerLog_FilesInfo>();

			// Each row becomes a new entity through Load. An empty result gives an empty array,
			// not null.
			using(SqlDataReader reader = SQLHelper.ExecuteReader(sql.ToString()))
			{
				while( reader.Read())
				{
					TS38_02_SchoolServerLog_FilesInfo inst;
					Load(reader, out inst);
					instances.Add(inst);
				}
			}
			return instances.ToArray();
		}

		/// <summary>
		/// 获得所有未删除的实体对象集合.
		/// </summary>
		/// <returns>实体对象集合。</returns>
		public TS38_02_SchoolServerLog_FilesInfo[] GetAll()
		{
			// Soft-deleted rows are left out.
			return GetAll(false);
		}


		/// <summary>
		/// 更新一个实体对象。
		/// </summary>
		/// <param name="pEntity">包含了更新信息的实体对象。</param>
		/// <exception cref="System.ArgumentNullException"/>
		public void Update(TS38_02_SchoolServerLog_FilesInfo pEntity, IDbTransaction pTran)
		{
			// Like Create, this overwrites SchoolID and the last-update fields from the current
			// user before building the command.
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			StringBuilder sql = new StringBuilder();
			sql.Append("update [TS38_02_SchoolServerLog_Files] set ");
			// Every listed column is written from the entity as it stands. CreateDateTime,
			// CreatePersonID and IsDelete are never changed by an update; UpdateNotNull is the
			// variant that skips null properties.
			sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[LogID]=@LogID,[FilesUrl]=@FilesUrl");
			// The row must match both TID and the current user's school. If another school's row
			// has this TID, nothing is changed and no error is raised.
			sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters = 
			{
				 new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8)
				,new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50)
				,new SqlParameter("@LogID",SqlDbType.VarChar,50)
				,new SqlParameter("@FilesUrl",SqlDbType.VarChar,250)
				,new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16)
				,new SqlParameter("@SchoolID",SqlDbType.VarChar,50)

			};
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.LogID;
			parameters[3].Value = pEntity.FilesUrl;
			parameters[4].Value = pEntity.TID;
			// A null SchoolID on the user is sent as DBNull so the parameter is still supplied.
			parameters[5].Value = (object)this.CurrentUserInfo.SchoolID ?? DBNull.Value;

			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,sql.ToString(),parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(),parameters);			
			}


		}
        /// <summary>
        /// Updates the specified p entity.
        /// </summary>
        /// <param name="pEntity">The p entity.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void Update(TS38_02_SchoolServerLog_FilesInfo pEntity)
		{
            // Delegates with no transaction.
            Update(pEntity, null);
		}

        /// <summary>
        /// Updates the not null.
        /// </summary>
        /// <param name="pEntity">The p entity.</param>
        /// <param name="pTran">The p tran.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void UpdateNotNull(TS38_02_SchoolServerLog_FilesInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
            // These three fields are stamped before the null checks below, so LastUpdateDateTime
            // always passes its check. The SET clause therefore always contains at least the
            // update time and date.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			// needUpdateFlag records whether any column was appended; without at least one, the
			// statement would have an empty SET clause.
			bool needUpdateFlag = false;
			List<SqlParameter> paramsList = new List<SqlParameter>();
			StringBuilder sql = new StringBuilder();
			sql.Append("update [TS38_02_SchoolServerLog_Files] set ");
			if(pEntity.LastUpdateDateTime != null)
			{
				sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter LastUpdateDateTimeParam = new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
				LastUpdateDateTimeParam.Value = pEntity.LastUpdateDateTime;
				paramsList.Add(LastUpdateDateTimeParam);
				needUpdateFlag = true;
			}
			if(pEntity.LastUpdatePersonID != null)
			{
				sql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter LastUpdatePersonIDParam = new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
				LastUpdatePersonIDParam.Value = pEntity.LastUpdatePersonID;
				paramsList.Add(LastUpdatePersonIDParam);
				needUpdateFlag = true;
			}
			// Only properties that are not null are written. For example, an entity with LogID set
			// and FilesUrl null updates LogID and leaves FilesUrl as it is in the row, whereas
			// Update would write null to it.
			if(pEntity.LogID != null)
			{
				sql.Append("[LogID]=@LogID,");
				SqlParameter LogIDParam = new SqlParameter("@LogID",SqlDbType.VarChar,50);
				LogIDParam.Value = pEntity.LogID;
				paramsList.Add(LogIDParam);
				needUpdateFlag = true;
			}
			if(pEntity.FilesUrl != null)
			{
				sql.Append("[FilesUrl]=@FilesUrl,");
				SqlParameter FilesUrlParam = new SqlParameter("@FilesUrl",SqlDbType.VarChar,250);
				FilesUrlParam.Value = pEntity.FilesUrl;
				paramsList.Add(FilesUrlParam);
				needUpdateFlag = true;
			}
			
			if(!needUpdateFlag)
			{
				return;
			}
			// Removes the trailing comma left by the last appended assignment, such as
			// "[FilesUrl]=@FilesUrl," becoming "[FilesUrl]=@FilesUrl", before the WHERE clause is
			// added.
			sql.Remove(sql.Length-1,1);
			sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// The key and school parameters are added after the optional ones; SqlClient binds by
			// name, so the list order does not have to match the SQL.
			SqlParameter pkParam = new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
			pkParam.Value = pEntity.TID;
			paramsList.Add(pkParam);
			SqlParameter schoolParam = new SqlParameter("@SchoolID",SqlDbType.VarChar,50);
			schoolParam.Value = (object)this.CurrentUserInfo.SchoolID ?? DBNull.Value;
			paramsList.Add(schoolParam);

			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,sql.ToString(),paramsList.ToArray());
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(),paramsList.ToArray());			
			}

		}
        /// <summary>
        /// Updates the not null.
        /// </summary>
        /// <param name="pEntity">The p entity.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void UpdateNotNull(TS38_02_SchoolServerLog_FilesInfo pEntity)
        {
            // Delegates with no transaction.
            UpdateNotNull(pEntity, null);
        }
        /// <summary>
        /// 删除一个实体对象。
        /// </summary>
        /// <param name="pEntity">包含了删除信息的实体对象。</param>
        /// <exception cref="System.ArgumentNullException"/>
        /// <exception cref="System.ArgumentException"/>
        public void Delete(TS38_02_SchoolServerLog_FilesInfo pEntity)
        {
            // Delegates with no transaction.
            Delete(pEntity, null);
        }

        /// <summary>
        /// Deletes the specified p entity.
        /// </summary>
        /// <param name="pEntity">The p entity.</param>
        /// <param name="pTran">The p tran.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        public void Delete(TS38_02_SchoolServerLog_FilesInfo pEntity, IDbTransaction pTran)
		{

			// A null entity or a null TID throws, while the Guid? overload below returns quietly
			// on a null ID.
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			if (pEntity.TID == null)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			// Hands off to the ID-based soft delete.
			Delete(pEntity.TID, pTran);
		}
        /// <summary>
        /// 删除一个对象
        /// </summary>
        /// <param name="pID"></param>
        /// <param name="pTran"></param>
        public void Delete(Guid? pID, IDbTransaction pTran)
		{
			// A null ID is ignored without an error.
			if(pID == null)
				return;
			StringBuilder sql = new StringBuilder();
			// This is a soft delete. The row stays in place with IsDelete=1, and its update time
			// comes from the database clock through getdate(), not from DateTime.Now.
			sql.AppendFormat("update [TS38_02_SchoolServerLog_Files] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter{ParameterName = "@LastUpdatePersonID",SqlDbType = SqlDbType.NVarChar,Size = 50,Value = this.CurrentUserInfo.PersonID},
				new SqlParameter{ParameterName = "@TID",SqlDbType = SqlDbType.UniqueIdentifier,Size = 16,Value = pID},
				new SqlParameter{ParameterName = "@SchoolID",SqlDbType = SqlDbType.VarChar,Size = 50,Value = (object)this.CurrentUserInfo.SchoolID ?? DBNull.Value}
			};
			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,sql.ToString(),parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(),parameters);			
			}
		}
		/// <summary>
		/// Unboxes the key the same way as the interface GetByID, then soft deletes by ID.
		/// </summary>
		void ICRUDable<TS38_02_SchoolServerLog_FilesInfo>.Delete(object pID, IDbTransaction pTran)
		{
			Guid? guid = (Guid?)pID;
			Delete(guid, pTran);
		}

		/// <summary>
		/// 删除对象集合.
		/// </summary>
		/// <param name="pEntities">待删除的对象集合。</param>
		/// <param name="pTran">事务对象。</param>
		/// <exception cref="System.ArgumentNullException"/>
		/// <exception cref="System.ArgumentException"/>
		public void Delete(TS38_02_SchoolServerLog_FilesInfo[] pEntities, IDbTransaction pTran)
		{
			// Each entity's TID is collected in order. A null entity throws before any SQL runs,
			// so a bad element aborts the whole batch.
			Guid?[] pks = new Guid?[pEntities.Length];
			for (int i=0; i<pEntities.Length; i++)
			{
				if (pEntities[i] == null)
				{
					throw new ArgumentNullException("pEntity");
				}
				pks[i] = pEntities[i].TID;
			}
			// The collected keys go to the batch ID overload, which issues one UPDATE for all of
			// them.
			Delete(pks, pTran);
		}

        /// <summary>
        /// Deletes the specified p entities.
        /// </summary>
        /// <param name="pEntities">The p entities.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        public void Delete(TS38_02_SchoolServerLog_FilesInfo[] pEntities)
        {
            // Delegates with no transaction.
            Delete(pEntities, null);
        }

        /// <summary>
        /// Deletes the specified p I ds.
        /// </summary>
        /// <param name="pIDs">The p I ds.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        public void Delete(Guid?[] pIDs)
        {
            // Delegates with no transaction.
            Delete(pIDs, null);
        }

        /// <summary>
        /// Deletes the specified p I ds.
        /// </summary>
        /// <param name="pIDs">The p I ds.</param>
        /// <param name="pTran">The p tran.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
		{
			// A null or empty array returns early. This is required because with no IDs the
			// Substring below would be given a length of -1 and throw.
			if(pIDs == null || pIDs.Length == 0)
				return;


			StringBuilder sb = new StringBuilder();
			foreach (Guid? id in pIDs)
			{
                // Builds a quoted, comma-separated list. Two IDs produce "'<id1>','<id2>',", and
                // the Substring below drops the final comma.
                sb.AppendFormat("'{0}',", id);
			}
			StringBuilder sql = new StringBuilder();
            // All the IDs are soft deleted in a single statement, limited to the current user's
            // school. IDs that match no row are skipped without error.
            sql.Append("update [TS38_02_SchoolServerLog_Files] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 "
                    + " where [TID] in (" + sb.ToString().Substring(0, sb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
			// Unlike the single-ID delete, the school value is passed here without the DBNull
			// fallback.
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter{ParameterName = "@LastUpdatePersonID",SqlDbType = SqlDbType.NVarChar,Size = 50,Value = this.CurrentUserInfo.PersonID},
				new SqlParameter{
					ParameterName = "@SchoolID",
					SqlDbType = SqlDbType.VarChar,
					Size = 50,
					Value = this.CurrentUserInfo.SchoolID}
			};

			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,sql.ToString(),parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(),parameters);			
			}
		}



		/// <summary>
		/// Deletes the specified p I ds.
		/// </summary>
		/// <param name="pIDs">The p I ds.</param>
		/// <param name="pTran">The p tran.</param>
		void ICRUDable<TS38_02_SchoolServerLog_FilesInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
			// Each object is unboxed to Guid? by Cast. An element of another type throws
			// InvalidCastException when ToArray enumerates it.
			Guid?[] guids = pIDs.Cast<Guid?>().ToArray();
			Delete(guids, pTran);
		}

		/// <summary>
		/// Deletes the specified p I ds.
		/// </summary>
		/// <param name="pIDs">The p I ds.</param>
		void ICRUDable<TS38_02_SchoolServerLog_FilesInfo>.Delete(object[] pIDs)
		{
			// Same conversion as above, with no transaction.
			Guid?[] guids = pIDs.Cast<Guid?>().ToArray();
			Delete(guids, null);
		}

		#endregion

		#region IQueryable<TS38_02_SchoolServerLog_FilesInfo> 成员
		/// <summary>
		/// 根据指定的条件获得对象列表。
		/// </summary>
		/// <param name="pWhereConditions">指定的条件。</param>
		/// <param name="pOrderBys">The order bys.</param>
		/// <returns>
		/// 对象列表。
		/// </returns>
		public TS38_02_SchoolServerLog_FilesInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder sql = new StringBuilder();
            // The soft-delete and school filters are always applied first; the conditions and
            // ordering built by SQLUtil are appended after them.
            sql.AppendFormat("select * from [TS38_02_SchoolServerLog_Files] where [IsDelete]=0 and [SchoolID]='{0}' ",this.CurrentUserInfo.SchoolID);
			sql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			sql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

			List<TS38_02_SchoolServerLog_FilesInfo> instances = new List<TS38_02_SchoolServerLog_FilesInfo>();
			// Runs without a transaction, and returns an empty array when nothing matches.
			using(SqlDataReader reader = SQLHelper.ExecuteReader(sql.ToString()))
			{
				while( reader.Read())
				{
					TS38_02_SchoolServerLog_FilesInfo inst;
					Load(reader, out inst);
					instances.Add(inst);
				}
			}
			return instances.ToArray();
		}
		#endregion

		#region IQueryable<TS38_02_SchoolServerLog_FilesInfo> 成员
		/// <summary>
		/// Pageds the query.
		/// </summary>
		/// <param name="pWhereConditions">The p where conditions.</param>
		/// <param name="pPageSize">Size of the p page.</param>
		/// <param name="pCurrentPageIndex">Index of the p current page.</param>
		/// <param name="pOrderBys">The p order bys.</param>
		/// <returns></returns>
		public PagedQueryResult<TS38_02_SchoolServerLog_FilesInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
            StringBuilder cmdText = new StringBuilder();
            StringBuilder countText = new StringBuilder();
            StringBuilder orderText = new StringBuilder();
            // The row query and the count query start from the same filters, so RowCount and
            // PageCount describe the same set of rows that the pages are drawn from.
            cmdText.AppendFormat(" from [TS38_02_SchoolServerLog_Files]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            countText.AppendFormat("select count(1) from [TS38_02_SchoolServerLog_Files]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                // Each condition's expression is appended with "and" to both texts, keeping them
                // the same. A null array adds nothing.
                foreach (IWhereCondition item in pWhereConditions)
                {
                    cmdText.AppendFormat(" and {0}", item.GetExpression());
                    countText.AppendFormat(" and {0}", item.GetExpression());
                }
            }
            // With no sort given, rows are numbered by TID descending so paging still has a fixed
            // order for row_number.
            if (pOrderBys == null || pOrderBys.Length == 0)
            {
                orderText.Append(" order by [TID] desc");
            }
            else
            {
                string direction = null;
                orderText.Append(" order by ");
                foreach (OrderBy item in pOrderBys)
                {
                    direction = item.Direction == OrderByDirections.Asc ? "asc" : "desc";
                    // Any ']' in a field name is doubled so it stays inside the bracket quoting. A
                    // null field name becomes an empty name.
                    orderText.AppendFormat("[{0}] {1},", (item.FieldName ?? string.Empty).Replace("]", "]]"), direction);
                }
                // Drops the trailing comma after the last ORDER BY item.
                orderText.Remove(orderText.Length - 1, 1);
            }
            // Wraps the filtered rows in a subquery that numbers them as ___rn. Load reads columns
            // by name, so this extra column is ignored when entities are filled.
            cmdText.Insert(0, "select * from (select row_number() over(" + orderText.ToString() + ") as ___rn,*");


            // The page index is zero-based. With pPageSize 10 and pCurrentPageIndex 2, rows with
            // ___rn from 21 to 30 are returned, and index 0 returns rows 1 to 10.
            cmdText.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn",
                pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            PagedQueryResult<TS38_02_SchoolServerLog_FilesInfo> result = new PagedQueryResult<TS38_02_SchoolServerLog_FilesInfo>();
            List<TS38_02_SchoolServerLog_FilesInfo> instances = new List<TS38_02_SchoolServerLog_FilesInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(cmdText.ToString()))
            {
                while (reader.Read())
                {
                    TS38_02_SchoolServerLog_FilesInfo inst;
                    Load(reader, out inst);
                    instances.Add(inst);
                }
            }
            result.Entities = instances.ToArray();
            // The total comes from a second query run after the page is read, so it counts every
            // matching row, not only the current page.
            int count = Convert.ToInt32(SQLHelper.ExecuteScalar(countText.ToString()));
            result.RowCount = count;
            int mod = 0;
            // Pages are rounded up: 25 rows with a size of 10 give 2 remainder 5, so PageCount is
            // 3. A pPageSize of 0 makes DivRem throw DivideByZeroException.
            result.PageCount = Math.DivRem(count, pPageSize, out mod);
            if (mod > 0)
                result.PageCount++;
            return result;
		}
		#endregion
		#region IQueryable<TS38_02_SchoolServerLog_FilesInfo> 成员

		/// <summary>
		/// 根据实例进行查询
		/// </summary>
		/// <param name="pQueryEntity">指定的查询实例</param>
		/// <param name="pOrderBys">The order bys.</param>
		/// <returns></returns>
		public TS38_02_SchoolServerLog_FilesInfo[] QueryByEntity(TS38_02_SchoolServerLog_FilesInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			// The sample entity's non-null properties become equality conditions, and Query adds
			// the school and IsDelete filters.
			IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return Query(whereConditions, pOrderBys);
		}

		#endregion


		#region IQueryable<TS38_02_SchoolServerLog_FilesInfo> 成员

		/// <summary>
		/// Pageds the query by entity.
		/// </summary>
		/// <param name="pQueryEntity">指定的查询实例.</param>
		/// <param name="pOrderBys">The order bys.</param>
		/// <param name="pPageSize">Size of the p page.</param>
		/// <param name="pCurrentPageIndex">Index of the p current page.</param>
		/// <returns></returns>
		public PagedQueryResult<TS38_02_SchoolServerLog_FilesInfo> PagedQueryByEntity(TS38_02_SchoolServerLog_FilesInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			// The same conversion as QueryByEntity, with paging applied by PagedQuery.
			IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);

			return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		#endregion



		/// <summary>
		/// 根据指定条件，获得指定实例Where语句（不包含where关键字）
		/// </summary>
		/// <param name="pQueryEntity">指定的查询实例</param>
		/// <returns>The where condition by entity.</returns>
		public static IWhereCondition[] GetWhereConditionByEntity(TS38_02_SchoolServerLog_FilesInfo pQueryEntity)
		{
			// Only properties that are not null become conditions, joined by the callers with
			// "and". SchoolID and IsDelete are never added because Query and PagedQuery already
			// filter on them. A null pQueryEntity throws NullReferenceException on the first
			// check.
			List<EqualsCondition> conditionList = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.LogID != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "LogID", Value = pQueryEntity.LogID });
            }
            if (pQueryEntity.FilesUrl != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "FilesUrl", Value = pQueryEntity.FilesUrl });
            }

			// An entity with no properties set gives an empty array, which applies no extra
			// filter.
			return conditionList.ToArray();
		}

		#region 私有方法

		/// <summary>
		/// 从SqlDataReader中读取属性值，填充实体
		/// </summary>
		/// <param name="pReader">包含记录信息的SqlDataReader。</param>
		/// <param name="pInstance">返回的实体。</param>
		public static void Load(IDataReader pReader, out TS38_02_SchoolServerLog_FilesInfo pInstance)
		{
			// Each call creates a new entity and gives it a new PersistenceHandle, calling Load on
			// the handle before any column is copied.
			pInstance = new TS38_02_SchoolServerLog_FilesInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();
			// Columns are read by name, so the result set must include every column listed here.
			// DBNull values leave the matching property at its default.
			if(pReader["TID"] != DBNull.Value)
			{
				// The unbox to Guid? requires the column to be a uniqueidentifier, and the other
				// casts likewise need the column's SQL type to match.
				pInstance.TID = (Guid?)pReader["TID"];
			}
			if(pReader["SchoolID"] != DBNull.Value)
			{
				pInstance.SchoolID = (String)pReader["SchoolID"];
			}
			if(pReader["CreateDateTime"] != DBNull.Value)
			{
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			}
			if(pReader["CreatePersonID"] != DBNull.Value)
			{
				pInstance.CreatePersonID = (String)pReader["CreatePersonID"];
			}
			if(pReader["LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			}
			if(pReader["LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (String)pReader["LastUpdatePersonID"];
			}
			if(pReader["IsDelete"] != DBNull.Value)
			{
				// IsDelete must come back as an int. A column of another numeric type would make
				// this unbox throw InvalidCastException.
				pInstance.IsDelete = (Int32?)pReader["IsDelete"];
			}
			if(pReader["LogID"] != DBNull.Value)
			{
				pInstance.LogID = (String)pReader["LogID"];
			}
			if(pReader["FilesUrl"] != DBNull.Value)
			{
				pInstance.FilesUrl = (String)pReader["FilesUrl"];
			}
		}

		#endregion

	} //end of class
} //end of namespace
