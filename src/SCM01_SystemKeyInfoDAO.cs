/*
 * Stores, reads and soft-deletes rows of the SCM01_SystemKeyInfo table as SCM01_SystemKeyInfoInfo
 * entities, running each statement through the base class's SQLHelper. Writes stamp audit columns
 * from CurrentUserInfo.PersonID and the clock; every overload without a transaction calls the one
 * with a null IDbTransaction, which runs the statement on its own connection. Deletes never remove
 * rows: they set IsDelete to 1. Nearly every read filters IsDelete=0 and turns each row into an
 * entity through the shared static Load. QueryByEntity and PagedQueryByEntity turn a sample entity
 * into equality conditions and pass them to Query and PagedQuery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;

namespace DALMERO.DAL
{
	/// <summary>
	/// Data-access class for one table, keyed by the Guid column TID, serving callers through its
	/// public methods and through the ICRUDable and IQueryable interfaces.
	/// </summary>
	public class SCM01_SystemKeyInfoDAO : DALMERO.DAL.Base.BaseWSDAO,
		ICRUDable<SCM01_SystemKeyInfoInfo>,
		DALMERO.Infrastructure.Utility.DataAccess.IQueryable<SCM01_SystemKeyInfoInfo>
	{
		/// <summary>
		/// The user info passed to the base class becomes CurrentUserInfo, whose PersonID fills the
		/// audit columns on every write.
		/// </summary>
		public SCM01_SystemKeyInfoDAO(WSUserInfo pUserInfo) : base(pUserInfo)
		{
		}
		#region Insert & Update & Delete

		/// <summary>
		/// Insert that runs without a transaction.
		/// </summary>
		public void Create(SCM01_SystemKeyInfoInfo pEntity)
		{
			Create(pEntity, null);
		}

		/// <summary>
		/// Inserts the entity as a new row; TID is taken from the entity as given, so the caller
		/// must set it before calling.
		/// </summary>
		public void Create(SCM01_SystemKeyInfoInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}

			// The audit fields are written onto the caller's entity itself, so after the call it
			// holds the same stamps as the stored row.
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			// New rows always start as not deleted, whatever IsDelete the caller set.
			pEntity.IsDelete = 0;

			StringBuilder sb = new StringBuilder();
			sb.Append("insert into [SCM01_SystemKeyInfo](");
			sb.Append("[TID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[CodeCategory],[Key],[Value],[Language],[sort],[IsEnabled],[Remark])");
			sb.Append(" values (");
			sb.Append("@TID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@CodeCategory,@Key,@Value,@Language,@sort,@IsEnabled,@Remark);");
			SqlParameter[] pars = {
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete", SqlDbType.Int,4),
				new SqlParameter("@CodeCategory", SqlDbType.VarChar,50),
				new SqlParameter("@Key", SqlDbType.VarChar,50),
				new SqlParameter("@Value", SqlDbType.VarChar,50),
				new SqlParameter("@Language", SqlDbType.VarChar,50),
				new SqlParameter("@sort", SqlDbType.Int,4),
				new SqlParameter("@IsEnabled", SqlDbType.Int,4),
				new SqlParameter("@Remark", SqlDbType.VarChar,150)};
			// Each value goes to the array slot of the same index, so the parameter list above and
			// these assignments must keep the same order.
			pars[0].Value = pEntity.TID;
			pars[1].Value = pEntity.CreateDateTime;
			pars[2].Value = pEntity.CreatePersonID;
			pars[3].Value = pEntity.LastUpdateDateTime;
			pars[4].Value = pEntity.LastUpdatePersonID;
			pars[5].Value = pEntity.IsDelete;
			pars[6].Value = pEntity.CodeCategory;
			pars[7].Value = pEntity.Key;
			pars[8].Value = pEntity.Value;
			pars[9].Value = pEntity.Language;
			pars[10].Value = pEntity.sort;
			pars[11].Value = pEntity.IsEnabled;
			pars[12].Value = pEntity.Remark;

			// With a transaction the insert joins it, and it only takes effect if the caller
			// commits; the IDbTransaction must really be a SqlTransaction or the cast throws
			// InvalidCastException.
			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), pars);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), pars);
			}
		}

		/// <summary>
		/// Returns the first non-deleted row whose TID matches, or null when pID is null or no such
		/// row exists.
		/// </summary>
		public SCM01_SystemKeyInfoInfo GetByID(Guid? pID)
		{
			if (pID == null)
			{
				return null;
			}
			string strID = pID.ToString();
			StringBuilder strSql = new StringBuilder();
			strSql.AppendFormat("select * from [SCM01_SystemKeyInfo] where [TID]='{0}' and IsDelete=0", strID);
			SCM01_SystemKeyInfoInfo entity = null;
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				// The break stops after one row, so if several rows matched, only the first one
				// the reader returns is loaded.
				while (reader.Read())
				{
					Load(reader, out entity);
					break;
				}
			}
			return entity;
		}

		/// <summary>
		/// An object holding a Guid, or null, unboxes to Guid?; any other type throws
		/// InvalidCastException here.
		/// </summary>
		SCM01_SystemKeyInfoInfo ICRUDable<SCM01_SystemKeyInfoInfo>.GetByID(object pID)
		{
			Guid? id = (Guid?)pID;
			return this.GetByID(id);
		}

		/// <summary>
		/// Reads the whole table into an array; an empty table gives an empty array, not null.
		/// </summary>
		public SCM01_SystemKeyInfoInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder sqlBuilder = new StringBuilder();
			// The "where 1=1" branch adds no filter, so soft-deleted rows come back too; the other
			// branch keeps only IsDelete=0.
			if (pIncludeDeleted == true)
			{
				sqlBuilder.AppendFormat("select * from [SCM01_SystemKeyInfo] where 1=1 ");
			}
			else
			{
				sqlBuilder.AppendFormat("select * from [SCM01_SystemKeyInfo] where IsDelete=0 ");
			}
			List<SCM01_SystemKeyInfoInfo> list = new List<SCM01_SystemKeyInfoInfo>();

			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sqlBuilder.ToString()))
			{
				while (reader.Read())
				{
					SCM01_SystemKeyInfoInfo theInfo;
					Load(reader, out theInfo);
					list.Add(theInfo);
				}
			}
			return list.ToArray();
		}

		public SCM01_SystemKeyInfoInfo[] GetAll()
		{
			return GetAll(false);
		}

		/// <summary>
		/// Overwrites every data column of the row with TID = pEntity.TID, including columns the
		/// entity leaves null. It does not touch the Create columns or IsDelete, and it has no
		/// IsDelete filter, so it also rewrites a soft-deleted row.
		/// </summary>
		public void Update(SCM01_SystemKeyInfoInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}

			// The clock and user stamps are set on the entity before they are copied into the
			// parameters, so both show the same values.
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			StringBuilder sb = new StringBuilder();
			sb.Append("update [SCM01_SystemKeyInfo] set ");
			sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[CodeCategory]=@CodeCategory,[Key]=@Key,[Value]=@Value,[Language]=@Language,[sort]=@sort,[IsEnabled]=@IsEnabled,[Remark]=@Remark");
			sb.Append(" where [TID]=@TID ;");
			SqlParameter[] pars = {					
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@CodeCategory", SqlDbType.VarChar,50),
					new SqlParameter("@Key", SqlDbType.VarChar,50),
					new SqlParameter("@Value", SqlDbType.VarChar,50),
					new SqlParameter("@Language", SqlDbType.VarChar,50),
					new SqlParameter("@sort", SqlDbType.Int,4),
					new SqlParameter("@IsEnabled", SqlDbType.Int,4),
					new SqlParameter("@Remark", SqlDbType.VarChar,150),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16)};
			pars[0].Value = pEntity.LastUpdateDateTime;
			pars[1].Value = pEntity.LastUpdatePersonID;
			pars[2].Value = pEntity.CodeCategory;
			pars[3].Value = pEntity.Key;
			pars[4].Value = pEntity.Value;
			pars[5].Value = pEntity.Language;
			pars[6].Value = pEntity.sort;
			pars[7].Value = pEntity.IsEnabled;
			pars[8].Value = pEntity.Remark;
			// @TID is last in the array but is bound by name, so its place in the array does not
			// affect the where clause.
			pars[9].Value = pEntity.TID;

			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), pars);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), pars);
			}
		}

		public void Update(SCM01_SystemKeyInfoInfo pEntity)
		{
			Update(pEntity, null);
		}

		/// <summary>
		/// Partial update: only properties that are non-null on the entity are written, so a row
		/// can be changed without first loading it in full.
		/// </summary>
		public void UpdateNotNull(SCM01_SystemKeyInfoInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}

			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			// existsColumn records whether any set clause was added; each block below sets it when
			// it appends one.
			bool existsColumn = false;
			List<SqlParameter> list = new List<SqlParameter>();
			StringBuilder sb = new StringBuilder();
			sb.Append("update [SCM01_SystemKeyInfo] set ");
			// Each block adds "[Column]=@Column," and its parameter together, so the SQL and the
			// parameter list always match.
			if(pEntity.LastUpdateDateTime!=null)
			{
				sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter par = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
				par.Value = pEntity.LastUpdateDateTime;
				list.Add(par);
				existsColumn=true;
			}
			if(pEntity.LastUpdatePersonID!=null)
			{
				sb.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter par = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				par.Value = pEntity.LastUpdatePersonID;
				list.Add(par);
				existsColumn=true;
			}
			if(pEntity.CodeCategory!=null)
			{
				sb.Append("[CodeCategory]=@CodeCategory,");
				SqlParameter par = new SqlParameter("@CodeCategory", SqlDbType.VarChar,50);
				par.Value = pEntity.CodeCategory;
				list.Add(par);
				existsColumn=true;
			}
			if(pEntity.Key!=null)
			{
				sb.Append("[Key]=@Key,");
				SqlParameter par = new SqlParameter("@Key", SqlDbType.VarChar,50);
				par.Value = pEntity.Key;
				list.Add(par);
				existsColumn=true;
			}
			if(pEntity.Value!=null)
			{
				sb.Append("[Value]=@Value,");
				SqlParameter par = new SqlParameter("@Value", SqlDbType.VarChar,50);
				par.Value = pEntity.Value;
				list.Add(par);
				existsColumn=true;
			}
			if(pEntity.Language!=null)
			{
				sb.Append("[Language]=@Language,");
				SqlParameter par = new SqlParameter("@Language", SqlDbType.VarChar,50);
				par.Value = pEntity.Language;
				list.Add(par);
				existsColumn=true;
			}
			if(pEntity.sort!=null)
			{
				sb.Append("[sort]=@sort,");
				SqlParameter par = new SqlParameter("@sort", SqlDbType.Int,4);
				par.Value = pEntity.sort;
				list.Add(par);
				existsColumn=true;
			}
			if(pEntity.IsEnabled!=null)
			{
				sb.Append("[IsEnabled]=@IsEnabled,");
				SqlParameter par = new SqlParameter("@IsEnabled", SqlDbType.Int,4);
				par.Value = pEntity.IsEnabled;
				list.Add(par);
				existsColumn=true;
			}
			if(pEntity.Remark!=null)
			{
				sb.Append("[Remark]=@Remark,");
				SqlParameter par = new SqlParameter("@Remark", SqlDbType.VarChar,150);
				par.Value = pEntity.Remark;
				list.Add(par);
				existsColumn=true;
			}
			// With no column to set the method returns without running anything, since "update ...
			// set where ..." would not parse.
			if(!existsColumn)
			{
				return;
			}
			// Drops the trailing comma left by the last clause; for example "set
			// [Key]=@Key,[sort]=@sort," becomes "set [Key]=@Key,[sort]=@sort".
			sb.Remove(sb.Length - 1, 1);
			sb.AppendFormat(" where [TID]=@TID;");
			SqlParameter para = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			para.Value = pEntity.TID;
			list.Add(para);
if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), list.ToArray());
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), list.ToArray());
			}
		}

		/// <summary>
		/// Partial update that runs without a transaction.
		/// </summary>
		public void UpdateNotNull(SCM01_SystemKeyInfoInfo pEntity)
		{
			UpdateNotNull(pEntity, null);
		}

		/// <summary>
		/// 删除记录，[Entity]的主键不能为空
		/// </summary>
		public void Delete(SCM01_SystemKeyInfoInfo pEntity)
		{
			Delete(pEntity, null);
		}

		/// <summary>
		/// 删除记录，[Entity]的主键不能为空
		/// </summary>
		public void Delete(SCM01_SystemKeyInfoInfo pEntity, IDbTransaction pTran)
		{
			// Both checks run before anything reaches the database, so an entity with no key
			// throws instead of being passed on as a null ID, which the overload below would skip
			// without any error.
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			if (pEntity.TID == null)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}

			// Hands over to the single-ID soft delete, inside the same transaction if one was
			// given.
			Delete(pEntity.TID, pTran);
		}

		/// <summary>
		/// 根据ID值删除记录
		/// </summary>
		public void Delete(Guid? pID, IDbTransaction pTran)
		{
			// A null ID is skipped without running anything, unlike the entity overload, which
			// throws.
			if (pID == null)
			{
				return;
			}
			StringBuilder strSql = new StringBuilder();
			// Soft delete: the row stays and IsDelete becomes 1, so every read with an IsDelete=0
			// filter stops returning it. The time comes from the database clock through getdate(),
			// whereas Create and Update use the application clock.
			strSql.AppendFormat("update [SCM01_SystemKeyInfo] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID;");
			SqlParameter[] pars = new SqlParameter[] {
				new SqlParameter()
				{ ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
				new SqlParameter()
				{ ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}
				};
if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), pars);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), pars);
			}
		}

		/// <summary>
		/// Unboxes the object key as in the interface GetByID, then soft-deletes it.
		/// </summary>
		void ICRUDable<SCM01_SystemKeyInfoInfo>.Delete(object pID, IDbTransaction pTran)
		{
			Guid? id = (Guid?)pID;
			Delete(id, pTran);
		}

		/// <summary>
		/// Collects every TID first and throws on the first null element before any SQL runs, so a
		/// bad array deletes nothing; a null array throws at pEntities.Length.
		/// </summary>
		public void Delete(SCM01_SystemKeyInfoInfo[] pEntities, IDbTransaction pTran)
		{
			Guid?[] ids = new Guid?[pEntities.Length];
			for (int i = 0; i < pEntities.Length; i++)
			{
				// The exception names "pEntity" even though the argument is the array.
				if (pEntities[i] == null)
				{
					throw new ArgumentNullException("pEntity");
				}
				ids[i] = pEntities[i].TID;
			}
			Delete(ids, pTran);
		}

		public void Delete(SCM01_SystemKeyInfoInfo[] pEntities)
		{
			Delete(pEntities, null);
		}

		public void Delete(Guid?[] pIDs)
		{
			Delete(pIDs, null);
		}

		/// <summary>
		/// 删除记录
		/// </summary>
		public void Delete(Guid?[] pIDs, IDbTransaction pTran)
		{
			// Null or empty input returns early, which also keeps the IN list below from being
			// empty.
			if (pIDs == null || pIDs.Length == 0)
			{
				return;
			}
			StringBuilder idBuider = new StringBuilder();
			// Each ID is written as a quoted literal plus a comma, for example two IDs give
			// "'a','b',".
			foreach (var item in pIDs)
			{
				idBuider.AppendFormat("'{0}',", item.ToString());
			}
			StringBuilder strSql = new StringBuilder();
			// Substring cuts the final comma, so "'a','b'," becomes "'a','b'" inside IN (...); all
			// listed rows are soft-deleted in one statement.
			strSql.Append("update [SCM01_SystemKeyInfo] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + idBuider.ToString().Substring(0, idBuider.ToString().Length - 1) + ");");
			SqlParameter[] pars = new SqlParameter[] {
				new SqlParameter()
				{ ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID}
				};

if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), pars);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), pars);
			}
		}

		/// <summary>
		/// Cast&lt;Guid?&gt;() unboxes each element and throws InvalidCastException if any element
		/// is not a Guid or null.
		/// </summary>
		void ICRUDable<SCM01_SystemKeyInfoInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
			Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
			Delete(ids, pTran);
		}

		/// <summary>
		/// Same conversion as the overload above, then runs without a transaction.
		/// </summary>
		void ICRUDable<SCM01_SystemKeyInfoInfo>.Delete(object[] pIDs)
		{
			Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
			Delete(ids, null);
		}

		#endregion
		#region Query
		/// <summary>
		/// 根据条件，查询所有符合条件的记录
		/// </summary>
		public SCM01_SystemKeyInfoInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder sqlBuilder = new StringBuilder();

			// The IsDelete=0 filter comes first, and the where and order-by text built from the
			// arguments is appended after it.
			sqlBuilder.AppendFormat("select * from [SCM01_SystemKeyInfo] where [IsDelete]=0", this.CurrentUserInfo.SchoolID);
			sqlBuilder.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			sqlBuilder.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			List<SCM01_SystemKeyInfoInfo> list = new List<SCM01_SystemKeyInfoInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sqlBuilder.ToString()))
			{
				while (reader.Read())
				{
					SCM01_SystemKeyInfoInfo theInfo;
					Load(reader, out theInfo);
					list.Add(theInfo);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// 根据条件，查询所有符合条件的记录（分页）
		/// </summary>
		/// <param name="pWhereConditions">查询条件</param>
		/// <param name="pOrderBys">排序方式</param>
		/// <param name="pPageSize">每页数据容量</param>
		/// <param name="pCurrentPageIndex">需要检索的页（从0开始）</param>
		public PagedQueryResult<SCM01_SystemKeyInfoInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			StringBuilder sqlBuilder = new StringBuilder();
			StringBuilder sqlBuilder1 = new StringBuilder();
			// Two queries share one filter: sqlBuilder fetches the page's rows and sqlBuilder1
			// counts every matching row, so RowCount and PageCount match the same conditions.
			sqlBuilder.AppendFormat("select * from [SCM01_SystemKeyInfo]  where [IsDelete]=0 ", this.CurrentUserInfo.SchoolID);
			sqlBuilder1.AppendFormat("select count(1) from [SCM01_SystemKeyInfo]  where [IsDelete]=0 ", this.CurrentUserInfo.SchoolID);
			// Each condition is added with " and ", so null or empty conditions leave only the
			// IsDelete filter and every non-deleted row matches.
			if (pWhereConditions != null)
			{
				foreach (var item in pWhereConditions)
				{
					sqlBuilder.AppendFormat(" and {0}", item.GetExpression());
					sqlBuilder1.AppendFormat(" and {0}", item.GetExpression());
				}
			}
			StringBuilder orderBuilder = new StringBuilder();
			// Each field name goes inside brackets with any "]" doubled, so the name stays one
			// bracketed identifier; the trailing comma is removed after the loop.
			if (pOrderBys != null && pOrderBys.Length > 0)
			{
				orderBuilder.Append(" order by ");
				foreach (var item in pOrderBys)
				{
					orderBuilder.AppendFormat("[{0}] {1},", item.FieldName == null ? null : item.FieldName.Replace("]", "]]"), item.Direction == OrderByDirections.Asc ? "asc" : "desc");
				}
				orderBuilder.Remove(orderBuilder.Length - 1, 1);
			}
			else
			{
				// Without a given order the rows are numbered by TID descending, because
				// row_number() needs an order.
				orderBuilder.AppendFormat(" order by [TID] desc");
			}
			// Wraps the filtered select in a derived table and numbers its rows in the chosen
			// order as ___rn; this has to run after the where clauses are added, since it puts
			// text in front of the finished query.
			sqlBuilder.Insert(0, "select * from (select row_number() over(" + orderBuilder.ToString() + ") as ___rn,* from (");
			// Keeps rows with ___rn in (size*index, size*(index+1)]. For example, size 10 and
			// index 2 keep rows 21 to 30; index 0 keeps rows 1 to 10.
			sqlBuilder.AppendFormat(" ) as t ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
			PagedQueryResult<SCM01_SystemKeyInfoInfo> result = new PagedQueryResult<SCM01_SystemKeyInfoInfo>();
			List<SCM01_SystemKeyInfoInfo> list = new List<SCM01_SystemKeyInfoInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sqlBuilder.ToString()))
			{
				while (reader.Read())
				{
					SCM01_SystemKeyInfoInfo theInfo;
					Load(reader, out theInfo);
					list.Add(theInfo);
				}
			}
			result.Entities = list.ToArray();
			// The count runs as its own query after the page is read.
			int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(sqlBuilder1.ToString()));	//总记录数
			result.RowCount = rowCount;
			// DivRem gives the number of full pages and reuses rowCount for the remainder, which
			// is safe because RowCount was stored just before. For example, 25 rows at size 10
			// give 2 full pages with 5 left over. A page size of 0 throws DivideByZeroException
			// here.
			int pagecount = Math.DivRem(rowCount, pPageSize, out rowCount);
			result.PageCount = pagecount;
			// A non-zero remainder means one more, partly filled page, so 25 rows at size 10 give
			// 3 pages.
			if (rowCount > 0)
			{
				result.PageCount++;
			}
			return result;
		}

		/// <summary>
		///  根据实体中的属性执行“等于”操作，并把这些条件通过逻辑“与”进行连接，进行查询
		/// </summary>
		/// <param name="pQueryEntity">要查询的条件</param>
		/// <param name="pOrderBys">排序方式</param>
		public SCM01_SystemKeyInfoInfo[] QueryByEntity(SCM01_SystemKeyInfoInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			// Each non-null property of the sample entity becomes one equality condition, and
			// Query joins them with AND.
			IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return Query(whereConditions, pOrderBys);
		}

		/// <summary>
		/// 根据实体中的属性执行“等于”操作，并把这些条件通过逻辑“与”进行连接，进行查询（分页）
		/// </summary>
		/// <param name="pQueryEntity">要查询的条件</param>
		/// <param name="pOrderBys">排序方式</param>
		/// <param name="pPageSize">每页数据容量</param>
		/// <param name="pCurrentPageIndex">需要检索的页（从0开始）</param>
		public PagedQueryResult<SCM01_SystemKeyInfoInfo> PagedQueryByEntity(SCM01_SystemKeyInfoInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		#endregion

		/// <summary>
		/// Builds one equality condition per non-null property of the entity, using the column
		/// names of the table. A null entity throws NullReferenceException, and an entity with
		/// every property null gives an empty array, which adds no filter.
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(SCM01_SystemKeyInfoInfo pQueryEntity)
		{
			List<IWhereCondition> whereConditions = new List<IWhereCondition>();
			// Audit and key columns are included, so a sample entity with a non-null audit field
			// also filters on that field.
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
			if (pQueryEntity.CodeCategory != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "CodeCategory", Value = pQueryEntity.CodeCategory });
			}
			if (pQueryEntity.Key != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "Key", Value = pQueryEntity.Key });
			}
			if (pQueryEntity.Value != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "Value", Value = pQueryEntity.Value });
			}
			if (pQueryEntity.Language != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "Language", Value = pQueryEntity.Language });
			}
			if (pQueryEntity.sort != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "sort", Value = pQueryEntity.sort });
			}
			if (pQueryEntity.IsEnabled != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "IsEnabled", Value = pQueryEntity.IsEnabled });
			}
			if (pQueryEntity.Remark != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });
			}
			return whereConditions.ToArray();
		}

		#region Load
		/// <summary>
		/// Builds an entity from the reader's current row, reading each column by name; the select
		/// * queries in this class must return every column read here.
		/// </summary>
		public static void Load(IDataReader pReader, out SCM01_SystemKeyInfoInfo pInstance)
		{
			// A fresh entity gets a new PersistenceHandle whose Load() is called before any field
			// is set.
			pInstance = new SCM01_SystemKeyInfoInfo();
			(pInstance as IEntity).PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
			(pInstance as IEntity).PersistenceHandle.Load();
			// DBNull columns are skipped, so the matching properties keep their default values.
			if (pReader["TID"] != DBNull.Value)
			{
				// Each cast expects the column's database type (uniqueidentifier, datetime,
				// varchar or int); a column of another type throws InvalidCastException.
				pInstance.TID = (Guid?)pReader["TID"];
			}
			if (pReader["CreateDateTime"] != DBNull.Value)
			{
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			}
			if (pReader["CreatePersonID"] != DBNull.Value)
			{
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			}
			if (pReader["LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			}
			if (pReader["LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			}
			if (pReader["IsDelete"] != DBNull.Value)
			{
				pInstance.IsDelete = (int?)pReader["IsDelete"];
			}
			if (pReader["CodeCategory"] != DBNull.Value)
			{
				pInstance.CodeCategory = (string)pReader["CodeCategory"];
			}
			if (pReader["Key"] != DBNull.Value)
			{
				pInstance.Key = (string)pReader["Key"];
			}
			if (pReader["Value"] != DBNull.Value)
			{
				pInstance.Value = (string)pReader["Value"];
			}
			if (pReader["Language"] != DBNull.Value)
			{
				pInstance.Language = (string)pReader["Language"];
			}
			if (pReader["sort"] != DBNull.Value)
			{
				pInstance.sort = (int?)pReader["sort"];
			}
			if (pReader["IsEnabled"] != DBNull.Value)
			{
				pInstance.IsEnabled = (int?)pReader["IsEnabled"];
			}
			if (pReader["Remark"] != DBNull.Value)
			{
				pInstance.Remark = (string)pReader["Remark"];
			}
		}
		#endregion
	}
}
