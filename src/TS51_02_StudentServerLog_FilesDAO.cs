/*
 * Maps rows of the TS51_02_StudentServerLog_Files table to TS51_02_StudentServerLog_FilesInfo
 * objects and back, with every read and write limited to the current user's SchoolID. Writes use
 * parameterized SQL. Reads build select text and turn each row into an entity through Load.
 * Deletes are soft: they set IsDelete to 1, and the reads then skip those rows. Each overload
 * without a transaction passes null to the overload that takes an IDbTransaction, which runs the
 * command on that transaction if one is given and otherwise runs it directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.Utility;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

namespace DALMERO.DAL
{
	/// <summary>
	/// TS51_02_StudentServerLog_FilesDAO
	/// </summary>
	public class TS51_02_StudentServerLog_FilesDAO : DALMERO.DAL.Base.BaseWSDAO , ICRUDable<TS51_02_StudentServerLog_FilesInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS51_02_StudentServerLog_FilesInfo>
	{
		#region Constructor
		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="pUserInfo">用户信息</param>
		public TS51_02_StudentServerLog_FilesDAO(WSUserInfo pUserInfo) : base(pUserInfo)
		{
		}
		#endregion Constructor

		#region ICRUDable Members

		#region 增加
		/// <summary>
		/// 增加
		/// </summary>
		/// <param name="pEntity">实体类</param>
		public void Create(TS51_02_StudentServerLog_FilesInfo pEntity)
		{
			// A null transaction makes the other overload run the insert on its own, outside any
			// transaction.
			this.Create(pEntity,null);
		}
		/// <summary>
		/// 增加
		/// </summary>
		/// <param name="pEntity">实体类</param>
		/// <param name="pTran">事务</param>
		public void Create(TS51_02_StudentServerLog_FilesInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
				throw new ArgumentNullException("pEntity");

			// The school always comes from the current user and overwrites any value the caller
			// set, so a new row belongs to the caller's school.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;

			// Both audit pairs are stamped with the same user, but from two separate DateTime.Now
			// reads, so the two times can differ slightly.
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			// New rows start as not deleted; every read except GetAll(true) filters on IsDelete=0.
			pEntity.IsDelete = 0;

			// The key is inserted exactly as pEntity.TID holds it; nothing in this method assigns
			// a TID, so the caller must set it first.
			StringBuilder strSql = new StringBuilder();
			strSql.Append("insert into [TS51_02_StudentServerLog_Files](");
			strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[LogID],[FilesUrl])");
			strSql.Append(" values (");
			strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@LogID,@FilesUrl);");

			SqlParameter[] cmdParameters = new SqlParameter[]
			{
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
				new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete", SqlDbType.Int,4),
				new SqlParameter("@LogID", SqlDbType.VarChar,50),
				new SqlParameter("@FilesUrl", SqlDbType.VarChar,250)};
							// Each index must match the position in the declaration array above,
							// so adding a column means updating both lists in the same order.
							cmdParameters[0].Value = pEntity.TID;
							cmdParameters[1].Value = pEntity.SchoolID;
							cmdParameters[2].Value = pEntity.CreateDateTime;
							cmdParameters[3].Value = pEntity.CreatePersonID;
							cmdParameters[4].Value = pEntity.LastUpdateDateTime;
							cmdParameters[5].Value = pEntity.LastUpdatePersonID;
							cmdParameters[6].Value = pEntity.IsDelete;
							cmdParameters[7].Value = pEntity.LogID;
							cmdParameters[8].Value = pEntity.FilesUrl;


			// The cast means only a SqlTransaction can be passed; any other IDbTransaction throws
			// InvalidCastException here.
			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), cmdParameters);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), cmdParameters);
			}
		}
		#endregion

		#region 获取一条数据
		/// <summary>
		/// 获取一条数据
		/// </summary>
		/// <param name="pID">主键</param>
		/// <returns>实体类对象</returns>
		public TS51_02_StudentServerLog_FilesInfo GetByID(Guid? pID)
		{
			// A key without a value returns null without querying the database.
			if (pID == null || pID.HasValue==false ) return null;
			string pPrimaryKey = pID.ToString();
			StringBuilder strSql = new StringBuilder();
			// The row must be not deleted and belong to the caller's school, so a soft-deleted row
			// or another school's row yields null just like a missing key.
			strSql.AppendFormat("select * from [TS51_02_StudentServerLog_Files] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'" , pPrimaryKey, CurrentUserInfo.SchoolID);
			TS51_02_StudentServerLog_FilesInfo pInstance = null;
			using (SqlDataReader _reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				// Only the first row is loaded and the loop then breaks; when no row matches,
				// pInstance stays null and that is what is returned.
				while (_reader.Read())
				{
					Load(_reader, out pInstance);
					break;
				}
			}
			return pInstance;
		}

		/// <summary>
		/// 获取一条数据
		/// </summary>
		/// <param name="pID">主键</param>
		/// <returns>实体类对象</returns>
		TS51_02_StudentServerLog_FilesInfo ICRUDable<TS51_02_StudentServerLog_FilesInfo>.GetByID(object pID)
		{
			// Unboxing from object: a null becomes an empty Guid? and returns null, a boxed Guid
			// works, and any other type throws InvalidCastException.
			Guid? pPrimaryKey = (Guid?)pID;
			return GetByID(pPrimaryKey);
		}
		#endregion

		#region 全部获取
		/// <summary>
		/// 全部记录
		/// </summary>
		/// <param name="pIncludeDeleted">是否包含已删除的项</param>
		/// <returns>实体类列表</returns>
		public TS51_02_StudentServerLog_FilesInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder strSql = new StringBuilder();
			// Including deleted rows replaces the IsDelete filter with the always-true 1=1 but
			// keeps the school filter.
			if (pIncludeDeleted)
				strSql.AppendFormat("select * from [TS51_02_StudentServerLog_Files] where 1=1  and SchoolID='{0}'" ,CurrentUserInfo.SchoolID);
			else
				strSql.AppendFormat("select * from [TS51_02_StudentServerLog_Files] where IsDelete=0  and SchoolID='{0}'" ,CurrentUserInfo.SchoolID);
			List<TS51_02_StudentServerLog_FilesInfo> result = new List<TS51_02_StudentServerLog_FilesInfo>();

			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (reader.Read())
				{
					TS51_02_StudentServerLog_FilesInfo info;
					Load(reader, out info);
					result.Add(info);
				}
			}
			// No matching rows gives an empty array, never null.
			return result.ToArray();
		}

		/// <summary>
		/// 全部记录(缺省排除已删除项)
		/// </summary>
		/// <returns>实体类列表</returns>
		public TS51_02_StudentServerLog_FilesInfo[] GetAll()
		{
			// The parameterless form leaves out soft-deleted rows.
			return GetAll(false);
		}
		#endregion

		#region 修改
		/// <summary>
		/// 修改
		/// </summary>
		/// <param name="pEntity">实体类</param>
		/// <param name="pTran">Transaction事务</param>
		public void Update(TS51_02_StudentServerLog_FilesInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
				throw new ArgumentNullException("pEntity");

			// The school from the current user is also used in the where clause below, so an
			// update can only touch a row of the caller's school.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;

			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			StringBuilder strSql = new StringBuilder();
			// Only the last-update pair, LogID and FilesUrl are written; the create fields,
			// SchoolID and IsDelete are never changed by Update.
			strSql.Append("update [TS51_02_StudentServerLog_Files] set ");
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[LogID]=@LogID,[FilesUrl]=@FilesUrl");
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

			SqlParameter[] cmdParameters = new SqlParameter[]
			{
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@LogID", SqlDbType.VarChar,50),
				new SqlParameter("@FilesUrl", SqlDbType.VarChar,250),
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
							cmdParameters[0].Value = pEntity.LastUpdateDateTime;
							cmdParameters[1].Value = pEntity.LastUpdatePersonID;
							cmdParameters[2].Value = pEntity.LogID;
							cmdParameters[3].Value = pEntity.FilesUrl;
							cmdParameters[4].Value = pEntity.TID;
							// A null school is sent as an empty string, so such a user only
							// matches rows whose SchoolID is empty.
							cmdParameters[5].Value = CurrentUserInfo.SchoolID ?? string.Empty;

			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), cmdParameters);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), cmdParameters);
			}
		}

		/// <summary>
		/// 修改
		/// </summary>
		/// <param name="pEntity">实体类</param>
		public void Update(TS51_02_StudentServerLog_FilesInfo pEntity)
		{
			// Runs the full update without a transaction.
			this.Update(pEntity,null);
		}

		/// <summary>
		/// 修改，只修改非空属性
		/// </summary>
		/// <param name="pEntity">实体类</param>
		/// <param name="pTran">事务</param>
		public void UpdateNotNull(TS51_02_StudentServerLog_FilesInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
				throw new ArgumentNullException("pEntity");

			pEntity.SchoolID = CurrentUserInfo.SchoolID;

			// Because LastUpdateDateTime is assigned here, the first block below always adds that
			// column, so every call writes at least the update time.
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			bool bOk = false;
			List<SqlParameter> cmdParameters = new List<SqlParameter>();
			StringBuilder strSql = new StringBuilder();
			strSql.Append("update [TS51_02_StudentServerLog_Files] set ");
			if (pEntity.LastUpdateDateTime != null)
				{
					strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
					SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
							parameter.Value = pEntity.LastUpdateDateTime;
							cmdParameters.Add(parameter);
						bOk = true;
				}
			// If the current user has no PersonID, the column is left out and keeps its stored
			// value.
			if (pEntity.LastUpdatePersonID != null)
				{
					strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
					SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
							parameter.Value = pEntity.LastUpdatePersonID;
							cmdParameters.Add(parameter);
						bOk = true;
				}
			// Each non-null property appends "[Col]=@Col," and its parameter; a null property
			// leaves that column unchanged, unlike Update, which writes all four.
			if (pEntity.LogID != null)
				{
					strSql.Append("[LogID]=@LogID,");
					SqlParameter parameter = new SqlParameter("@LogID", SqlDbType.VarChar,50);
							parameter.Value = pEntity.LogID;
							cmdParameters.Add(parameter);
						bOk = true;
				}
			if (pEntity.FilesUrl != null)
				{
					strSql.Append("[FilesUrl]=@FilesUrl,");
					SqlParameter parameter = new SqlParameter("@FilesUrl", SqlDbType.VarChar,250);
							parameter.Value = pEntity.FilesUrl;
							cmdParameters.Add(parameter);
						bOk = true;
				}
			if (!bOk)
				return;
			// Drops the trailing comma of the last assignment, for example "set [LogID]=@LogID,"
			// becomes "set [LogID]=@LogID".
			strSql.Remove(strSql.Length-1,1);
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// The key and school parameters go after the set parameters; SqlClient binds them by
			// name, so their order in the list has no effect.
			SqlParameter pPrimaryKeyParmeter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
				pPrimaryKeyParmeter.Value = pEntity.TID;
				cmdParameters.Add(pPrimaryKeyParmeter);
			SqlParameter pSchoolIDParmeter = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
				pSchoolIDParmeter.Value = CurrentUserInfo.SchoolID ?? string.Empty;
				cmdParameters.Add(pSchoolIDParmeter);

			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), cmdParameters.ToArray());
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), cmdParameters.ToArray());
			}

		}

		/// <summary>
		/// 修改，只修改非空属性
		/// </summary>
		/// <param name="pEntity">实体类</param>
		public void UpdateNotNull(TS51_02_StudentServerLog_FilesInfo pEntity)
		{
			// Runs the partial update without a transaction.
			this.UpdateNotNull(pEntity,null);
		}
		#endregion

		#region 删除
		/// <summary>
		/// 删除（推荐使用）
		/// </summary>
		/// <param name="pEntity">实体类</param>
		public void Delete(TS51_02_StudentServerLog_FilesInfo pEntity)
		{
			// Runs the soft delete without a transaction.
			this.Delete(pEntity,null);
		}

		/// <summary>
		/// 删除（推荐使用,用完该方法之后要记日志）
		/// </summary>
		/// <param name="pEntity">实体类</param>
		/// <param name="pTran">事务对象</param>
		public void Delete(TS51_02_StudentServerLog_FilesInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
				throw new ArgumentNullException("pEntity");

			// The entity form demands a key and throws, while the Guid? form called next treats a
			// missing key as a silent no-op.
			if (!pEntity.TID.HasValue)
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");

			this.Delete(pEntity.TID,pTran);
		}

		/// <summary>
		/// 删除（推荐使用，用完该方法之后要记日志）
		/// </summary>
		/// <param name="pID">主键ID</param>
		/// <param name="pTran">事务对象</param>
		public void Delete(Guid? pID, IDbTransaction pTran)
		{
			// A missing key does nothing and raises no error.
			if (pID == null || pID.HasValue==false )
				return;
			StringBuilder strSql = new StringBuilder();
			// Soft delete: the row stays in the table with IsDelete=1, and the update time comes
			// from the database server's getdate(), not from the application clock used by Create
			// and Update.
			strSql.AppendFormat("update [TS51_02_StudentServerLog_Files] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters = {
										   new SqlParameter{ParameterName = "@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value = CurrentUserInfo.PersonID}, 
				new SqlParameter{ParameterName = "@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value = CurrentUserInfo.SchoolID},
				new SqlParameter{ParameterName = "@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value = pID}
			               };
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
		/// 删除（推荐使用,用完该方法之后要记日志）
		/// </summary>
		/// <param name="pID">主键ID</param>
		/// <param name="pTran">事务对象</param>
		void ICRUDable<TS51_02_StudentServerLog_FilesInfo>.Delete(object pID, IDbTransaction pTran)
		{
			// Same unboxing rule as the object GetByID: null is a no-op, and a non-Guid value
			// throws InvalidCastException.
			Guid? pPrimaryKey = (Guid?)pID;
			Delete(pPrimaryKey, pTran);
		}

		/// <summary>
		/// 删除（推荐使用）,批量删除
		/// </summary>
		/// <param name="pEntities">实体类</param>
		/// <param name="pTran">事务对象</param>
		public void Delete(TS51_02_StudentServerLog_FilesInfo[] pEntities, IDbTransaction pTran)
		{
			// A null array throws NullReferenceException here; a null element throws
			// ArgumentNullException, while an element with a null TID is passed on as it is.
			Guid?[] pIDs = new Guid?[pEntities.Length];
			for (int i = 0; i < pEntities.Length; i++)
			{
                if (pEntities[i] == null)
                    throw new ArgumentNullException("pEntity");

				pIDs[i] = pEntities[i].TID;
			}
			// All keys go out in one statement through the Guid?[] overload.
			Delete(pIDs,pTran);
		}
		/// <summary>
		/// 删除（推荐使用），批量删除
		/// </summary>
		/// <param name="pEntities">实体类</param>
		public void Delete(TS51_02_StudentServerLog_FilesInfo[] pEntities)
		{
			// Runs the batch soft delete without a transaction.
			this.Delete(pEntities,null);
		}

		/// <summary>
		/// 删除（推荐使用）
		/// </summary>
		/// <param name="pIDs">主键ID</param>
		public void Delete(Guid?[] pIDs)
		{
			// Runs the batch soft delete without a transaction.
			this.Delete(pIDs,null);
		}

		/// <summary>
		/// 删除（推荐使用）
		/// </summary>
		/// <param name="pIDs">主键ID</param>
		/// <param name="pTran">事务对象</param>
		public void Delete(Guid?[] pIDs, IDbTransaction pTran)
		{
			// This guard also protects the Substring below, which would get a length of -1 on an
			// empty list.
			if (pIDs == null || pIDs.Length == 0)
				return;

			StringBuilder strWhere = new StringBuilder();
			// Each key becomes a quoted literal followed by a comma, as in "'id1','id2',"; a null
			// Guid? turns into ''.
			foreach (Guid? item in pIDs)
			{
				strWhere.AppendFormat("'{0}',",item.ToString());
			}

			StringBuilder strSql = new StringBuilder();
			// The Substring cuts the trailing comma so the IN list becomes "'id1','id2'"; the
			// school parameter still limits the update to the caller's rows.
			strSql.Append("update [TS51_02_StudentServerLog_Files] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
						  " where [TID] in (" + strWhere.ToString().Substring(0, strWhere.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters = {
										   new SqlParameter{ParameterName = "@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value = CurrentUserInfo.PersonID}, 
				new SqlParameter{ParameterName = "@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value = CurrentUserInfo.SchoolID}
			               };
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
		/// 删除，批量删除
		/// </summary>
		/// <param name="pIDs">主键ID</param>
		/// <param name="pTran">事务对象</param>
		void ICRUDable<TS51_02_StudentServerLog_FilesInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
			// Cast throws ArgumentNullException for a null array and InvalidCastException for any
			// element that is not a boxed Guid or null.
			Guid?[] pPrimaryKeys = pIDs.Cast<Guid?>().ToArray();
			Delete(pPrimaryKeys, pTran);
		}

		/// <summary>
		/// 删除，批量删除
		/// </summary>
		/// <param name="pIDs">主键ID</param>
		void ICRUDable<TS51_02_StudentServerLog_FilesInfo>.Delete(object[] pIDs)
		{
			// Same conversion as above, then a batch delete without a transaction.
			Guid?[] pPrimaryKeys = pIDs.Cast<Guid?>().ToArray();
			Delete(pPrimaryKeys, null);
		}
		#endregion

		#endregion ICRUDable Members

		#region IQueryable Members

		#region 根据条件查询
		/// <summary>
		/// 根据条件查询
		/// </summary>
		/// <param name="pWhereConditions">条件项集合(where id=@id)</param>
		/// <param name="pOrderBys">排序项集合</param>
		/// <returns>实体类列表</returns>
		public TS51_02_StudentServerLog_FilesInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder strSql = new StringBuilder();
			// The base filter always limits results to non-deleted rows of the caller's school;
			// SQLUtil adds the caller's conditions and ordering after it.
			strSql.AppendFormat("select * from [TS51_02_StudentServerLog_Files] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);

			strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));


			List<TS51_02_StudentServerLog_FilesInfo> result = new List<TS51_02_StudentServerLog_FilesInfo>();

			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (reader.Read())
				{
					TS51_02_StudentServerLog_FilesInfo info;
					Load(reader, out info);
					result.Add(info);
				}
			}
			// An empty array is returned when nothing matches.
			return result.ToArray();
		}
		#endregion

		#region 根据条件分页查询
		/// <summary>
		/// 根据条件分页查询
		/// </summary>
		/// <param name="pWhereConditions">条件项集合</param>
		/// <param name="pOrderBys">排序项集合</param>
		/// <param name="pPageSize">页大小</param>
		/// <param name="pCurrentPageIndex">当前页序号</param>
		/// <returns>实体类列表</returns>
		public PagedQueryResult<TS51_02_StudentServerLog_FilesInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			StringBuilder strSql = new StringBuilder();
			StringBuilder strOrderSql = new StringBuilder();
			StringBuilder sbCountSql = new StringBuilder();
			// The select keyword is left off on purpose, because the row_number wrapper that
			// starts with "select" is inserted in front of this text later.
			strSql.AppendFormat(" * from [TS51_02_StudentServerLog_Files] "); 
			strSql.AppendFormat(" where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID); 

			// The count query gets the same base filter and the same conditions, so RowCount
			// describes the full filtered set and not just one page.
			sbCountSql.AppendFormat("select count(1) from [TS51_02_StudentServerLog_Files] "); 
			sbCountSql.AppendFormat(" where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID); 
			if (pWhereConditions != null)
			{
				foreach (IWhereCondition item in pWhereConditions)
				{
					// GetExpression is called once for each query, and each condition is joined to
					// the filter with "and".
					strSql.AppendFormat(" and {0}", item.GetExpression());
					sbCountSql.AppendFormat(" and {0}", item.GetExpression());
				}
			}
			if (pOrderBys == null || pOrderBys.Length == 0)
			{
				// Without a caller order, rows are numbered by TID descending, so the pages still
				// come out in a fixed order.
				strOrderSql.AppendFormat("[TID] desc");
			}
			else
			{
				foreach (OrderBy item in pOrderBys)
				{
					// Field names are bracketed with "]" doubled, so a name stays a single
					// identifier; only Asc gives "asc", and any other direction gives "desc".
					strOrderSql.AppendFormat("[{0}] {1},", (item.FieldName ?? string.Empty).Replace("]", "]]"), item.Direction == OrderByDirections.Asc ? "asc" : "desc");
				}
				// Drops the comma after the last order item.
				strOrderSql.Remove(strOrderSql.Length - 1, 1);
			}
			// Wraps the query so every row gets a number; the extra ___rn column is harmless
			// because Load reads columns by name.
			strSql.Insert(0, "select * from (select row_number() over(order by " + strOrderSql.ToString() + ") as ___rn,");
			// The page index is zero-based: with page size 10 and index 2 this keeps rows where
			// ___rn > 20 and ___rn <= 30, that is rows 21 to 30.
			strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

			PagedQueryResult<TS51_02_StudentServerLog_FilesInfo> result = new PagedQueryResult<TS51_02_StudentServerLog_FilesInfo>();

			List<TS51_02_StudentServerLog_FilesInfo> items = new List<TS51_02_StudentServerLog_FilesInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (reader.Read())
				{
					TS51_02_StudentServerLog_FilesInfo info;
					Load(reader, out info);
					items.Add(info);
				}
			}
			result.Entities = items.ToArray();

			// A second round trip gets the total count for the same filter.
			int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(sbCountSql.ToString()));
			result.RowCount = rowCount;

			int remainder = 0;
			// The page count rounds up: 25 rows with size 10 gives 2 remainder 5, so 3 pages; a
			// page size of 0 throws DivideByZeroException.
			result.PageCount = Math.DivRem(rowCount,pPageSize,out remainder);
			if (remainder > 0)
				result.PageCount++;
			return result;
		}
		#endregion

		#region 根据实体条件查询
		/// <summary>
		/// 根据实体条件查询
		/// </summary>
		/// <param name="pQueryEntity">条件项集合(where 的统一组合条件都为=)</param>
		/// <param name="pOrderBys">排序项</param>
		/// <returns>实体类列表</returns>
		public TS51_02_StudentServerLog_FilesInfo[] QueryByEntity(TS51_02_StudentServerLog_FilesInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			// A null query entity throws NullReferenceException inside GetWhereConditionByEntity.
			IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return Query(whereConditions, pOrderBys);
		}
		#endregion
		
		#region 根据实体条件分页查询
		/// <summary>
		/// 根据实体条件分页查询
		/// </summary>
		/// <param name="pQueryEntity">条件项集合(where 的统一组合条件都为=)</param>
		/// <param name="pOrderBys">排序项</param>
		/// <param name="pPageSize">页大小</param>
		/// <param name="pCurrentPageIndex">当前页序号</param>
		/// <returns>实体类列表</returns>
		public PagedQueryResult<TS51_02_StudentServerLog_FilesInfo> PagedQueryByEntity(TS51_02_StudentServerLog_FilesInfo pQueryEntity,OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			// Same entity-to-conditions step as QueryByEntity, then the paged query.
			IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}
		#endregion
		
		#region 把一个实体对象中的成员转换为条件项集合
		/// <summary>
		/// 把一个实体对象中的成员转换为条件项集合
		/// </summary>
		/// <param name="pQueryEntity">实体条件对象</param>
		/// <returns>条件项集合</returns>
		public static IWhereCondition[] GetWhereConditionByEntity(TS51_02_StudentServerLog_FilesInfo pQueryEntity)
		{
			// SchoolID and IsDelete are never turned into conditions, because Query and PagedQuery
			// already filter on them; an entity with every property null gives no conditions and
			// so matches all non-deleted rows of the school.
			List<EqualsCondition> whereConditions = new List<EqualsCondition>();
			if (pQueryEntity.TID != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}

			if (pQueryEntity.CreateDateTime != null)
			{
				// Date fields are matched by exact equality, so a value must equal the stored time
				// exactly to match.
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
			if (pQueryEntity.LogID != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "LogID", Value = pQueryEntity.LogID });
			}
			if (pQueryEntity.FilesUrl != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "FilesUrl", Value = pQueryEntity.FilesUrl });
			}
			return whereConditions.ToArray();

		}
		#endregion

		#endregion IQueryable Members

		#region Private Members
		/// <summary>
		/// 根据DataReader给实体类赋值
		/// </summary>
		/// <param name="pReader">DataReader</param>
		/// <param name="pInstance">实体类对象</param>
		public static void Load(IDataReader pReader, out TS51_02_StudentServerLog_FilesInfo pInstance)
		{
			// Each row gets a new entity with its own PersistenceHandle, and Load is called on
			// that handle before any field is copied.
			pInstance = new TS51_02_StudentServerLog_FilesInfo();
			pInstance.PersistenceHandle = new PersistenceHandle();
			pInstance.PersistenceHandle.Load();

			// A DBNull column is skipped and its property keeps its default; a column that is not
			// in the reader makes the indexer throw, and a column of another type makes the direct
			// cast throw InvalidCastException.
			if (pReader["TID"] != DBNull.Value)
			{
				pInstance.TID = (Guid)pReader["TID"];
			}
			if (pReader["SchoolID"] != DBNull.Value)
			{
				pInstance.SchoolID = (string)pReader["SchoolID"];
			}
			if (pReader["CreateDateTime"] != DBNull.Value)
			{
				pInstance.CreateDateTime = (DateTime)pReader["CreateDateTime"];
			}
			if (pReader["CreatePersonID"] != DBNull.Value)
			{
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			}
			if (pReader["LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (DateTime)pReader["LastUpdateDateTime"];
			}
			if (pReader["LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			}
			if (pReader["IsDelete"] != DBNull.Value)
			{
				// The cast needs an int column, which matches the Int parameter that Create uses
				// for IsDelete.
				pInstance.IsDelete = (int)pReader["IsDelete"];
			}
			if (pReader["LogID"] != DBNull.Value)
			{
				pInstance.LogID = (string)pReader["LogID"];
			}
			if (pReader["FilesUrl"] != DBNull.Value)
			{
				pInstance.FilesUrl = (string)pReader["FilesUrl"];
			}
		}
		#endregion Private Members
	}
}
