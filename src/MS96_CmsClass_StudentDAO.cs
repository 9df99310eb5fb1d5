/*
 * Reads and writes rows of the MS96_CmsClass_Student table, scoping every query and write to the
 * SchoolID taken from CurrentUserInfo. Create and the Update methods stamp audit fields on the
 * passed entity before running parameterized SQL. Deletes are soft: they set IsDelete=1 instead of
 * removing rows. Reads skip soft-deleted rows, except GetAll(true), and turn each reader row into
 * an entity through the static Load method. Each write takes an optional transaction; when one is
 * given, the command runs on it as a SqlTransaction, and otherwise the SQLHelper overload without
 * a transaction is used.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Utility;
using DALMERO.DAL.Base;
using System.Linq;

namespace DALMERO.DAL
{
	/// <summary>
	/// 表MS96_CmsClass_Student的数据访问操作类。
	/// </summary>
	public class MS96_CmsClass_StudentDAO : BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS96_CmsClass_StudentInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS96_CmsClass_StudentInfo>
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pUserInfo">当前用户</param>
		public MS96_CmsClass_StudentDAO(WSUserInfo pUserInfo) : base(pUserInfo)
		{ }

		#endregion

		
		public void Create(MS96_CmsClass_StudentInfo pEntity)
		{
			Create(pEntity, null);
		}

		/// <summary>
		/// Stamps the school and audit fields on pEntity itself, so the caller's object holds the
		/// stored values after the call. TID is inserted as the caller set it; no key is generated
		/// here.
		/// </summary>
		public void Create(MS96_CmsClass_StudentInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}


			// SchoolID always comes from the current user and overwrites whatever the caller set,
			// so new rows belong to the user's school.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			// CreateDateTime and LastUpdateDateTime come from two separate reads of the local
			// clock, so they can differ slightly. The delete methods use the database's getdate()
			// instead.
			pEntity.CreateDateTime = System.DateTime.Now;
			pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			// New rows start as not deleted, so the IsDelete=0 filtered reads can see them.
			pEntity.IsDelete = 0;
            
            StringBuilder strSql = new StringBuilder();
			strSql.Append("insert into [MS96_CmsClass_Student](");
			strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[StudentID],[IsBinding],[CwClassID])");
			strSql.Append(" values (");
			strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@StudentID,@IsBinding,@CwClassID);");

			// Values are assigned by index below in the same order as this array. Adding a column
			// means changing the column list, the values list, this array and the indices
			// together.
			SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@StudentID", SqlDbType.VarChar,50),
					new SqlParameter("@IsBinding", SqlDbType.Int,4),
					new SqlParameter("@CwClassID", SqlDbType.VarChar,50)};
					
				parameters[0].Value = pEntity.TID;
				parameters[1].Value = pEntity.SchoolID;
				parameters[2].Value = pEntity.CreateDateTime;
				parameters[3].Value = pEntity.CreatePersonID;
				parameters[4].Value = pEntity.LastUpdateDateTime;
				parameters[5].Value = pEntity.LastUpdatePersonID;
				parameters[6].Value = pEntity.IsDelete;
				parameters[7].Value = pEntity.StudentID;
				parameters[8].Value = pEntity.IsBinding;
				parameters[9].Value = pEntity.CwClassID;

            // A non-null pTran is cast to SqlTransaction before use, so any other IDbTransaction
            // makes the cast throw InvalidCastException.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters);
            else
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
		}

		/// <summary>
		/// Returns null for a null id, or when no live row of the current school has that TID.
		/// Soft-deleted rows are not found.
		/// </summary>
		public MS96_CmsClass_StudentInfo GetByID(Guid? pID)
		{
			if (pID == null)
				return null;
			string strID = pID.ToString();
			StringBuilder strSql = new StringBuilder();
			strSql.AppendFormat("select * from [MS96_CmsClass_Student] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strID, this.CurrentUserInfo.SchoolID);
			MS96_CmsClass_StudentInfo model = null;
			using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
			{
				// Only the first matching row is loaded; the break stops the loop after it.
				while (dr.Read())
				{
					MS96_CmsClass_StudentDAO.Load(dr,out model);
					break;
				}
			}
			return model;
		}

		/// <summary>
		/// pID must be a boxed Guid or null; any other type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		MS96_CmsClass_StudentInfo ICRUDable<MS96_CmsClass_StudentInfo>.GetByID(object pID)
		{
			return this.GetByID((Guid?)pID);
		}

		/// <summary>
		/// When pIncludeDeleted is true the IsDelete filter is dropped, and 1=1 keeps the where
		/// clause valid. Rows are still limited to the current school.
		/// </summary>
		public MS96_CmsClass_StudentInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder strSql = new StringBuilder();
			if (pIncludeDeleted)
			{
				strSql.AppendFormat("select * from [MS96_CmsClass_Student] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
			}
			else
			{
				strSql.AppendFormat("select * from [MS96_CmsClass_Student] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
			}

			System.Collections.Generic.List<MS96_CmsClass_StudentInfo> list = new System.Collections.Generic.List<MS96_CmsClass_StudentInfo>();
			using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (dr.Read())
				{
					MS96_CmsClass_StudentInfo model;
					MS96_CmsClass_StudentDAO.Load(dr, out model);
					list.Add(model);
				}
			}
			return list.ToArray();
		}

		public MS96_CmsClass_StudentInfo[] GetAll()
		{
			return this.GetAll(false);
		}

		/// <summary>
		/// Full update: StudentID, IsBinding and CwClassID are overwritten even when they are null
		/// on the entity. The creation fields and IsDelete are left as they are.
		/// </summary>
		public void Update(MS96_CmsClass_StudentInfo pEntity, IDbTransaction pTran)
		{

			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}


			// Because SchoolID is forced to the current user's, the WHERE clause only matches that
			// school's rows. A TID that belongs to another school updates nothing and raises no
			// error.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            
            StringBuilder strSql = new StringBuilder();
			strSql.Append("update [MS96_CmsClass_Student] set ");
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[StudentID]=@StudentID,[IsBinding]=@IsBinding,[CwClassID]=@CwClassID");
			// The WHERE clause does not test IsDelete, so a soft-deleted row with this TID is
			// updated as well.
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

			SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@StudentID", SqlDbType.VarChar,50),
					new SqlParameter("@IsBinding", SqlDbType.Int,4),
					new SqlParameter("@CwClassID", SqlDbType.VarChar,50),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
					
				parameters[0].Value = pEntity.LastUpdateDateTime;
				parameters[1].Value = pEntity.LastUpdatePersonID;
				parameters[2].Value = pEntity.StudentID;
				parameters[3].Value = pEntity.IsBinding;
				parameters[4].Value = pEntity.CwClassID;
				parameters[5].Value = pEntity.TID;
				parameters[6].Value = pEntity.SchoolID;

            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters);
            else
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
		}

		public void Update(MS96_CmsClass_StudentInfo pEntity)
		{
			this.Update(pEntity, null);
		}

		/// <summary>
		/// Partial update: only columns whose entity value is non-null are written, so null means
		/// "leave unchanged" rather than "set to NULL". Use Update to clear a column.
		/// </summary>
		public void UpdateNotNull(MS96_CmsClass_StudentInfo pEntity, System.Data.IDbTransaction pTran)
		{

			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}


			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

			// isNeedUpdate records whether any SET clause was added. LastUpdateDateTime was
			// assigned just above, so its branch always adds one.
			bool isNeedUpdate = false;
			List<SqlParameter> parameters = new List<SqlParameter>();
			StringBuilder strSql = new StringBuilder();
			strSql.Append("update [MS96_CmsClass_Student] set ");
			if (pEntity.LastUpdateDateTime  != null)
			{
				strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
				parameter.Value = pEntity.LastUpdateDateTime;
				parameters.Add(parameter);
				isNeedUpdate  = true;
			}

			if (pEntity.LastUpdatePersonID  != null)
			{
				strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.LastUpdatePersonID;
				parameters.Add(parameter);
				isNeedUpdate  = true;
			}

			if (pEntity.StudentID  != null)
			{
				strSql.Append("[StudentID]=@StudentID,");
				SqlParameter parameter = new SqlParameter("@StudentID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.StudentID;
				parameters.Add(parameter);
				isNeedUpdate  = true;
			}

			if (pEntity.IsBinding  != null)
			{
				strSql.Append("[IsBinding]=@IsBinding,");
				SqlParameter parameter = new SqlParameter("@IsBinding", SqlDbType.Int,4);
				parameter.Value = pEntity.IsBinding;
				parameters.Add(parameter);
				isNeedUpdate  = true;
			}

			if (pEntity.CwClassID  != null)
			{
				strSql.Append("[CwClassID]=@CwClassID,");
				SqlParameter parameter = new SqlParameter("@CwClassID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.CwClassID;
				parameters.Add(parameter);
				isNeedUpdate  = true;
			}

			if(!isNeedUpdate)
			{
				return ;
			}
            
			// Each SET clause ends with a comma, and this drops the last one. For example,
			// "...[CwClassID]=@CwClassID," becomes "...[CwClassID]=@CwClassID" before the WHERE
			// clause is appended.
			strSql.Remove(strSql.Length - 1, 1);
			// The school filter is written into the text from CurrentUserInfo; only TID is added
			// as a bound parameter below.
			strSql.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';", this.CurrentUserInfo.SchoolID);
            
			SqlParameter p = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			p.Value = pEntity.TID;
            parameters.Add(p);

            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters.ToArray());
            else
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters.ToArray());
		}

		public void UpdateNotNull(MS96_CmsClass_StudentInfo pEntity)
		{
			this.UpdateNotNull(pEntity, null);
		}

		public void Delete(MS96_CmsClass_StudentInfo pEntity)
		{
			this.Delete(pEntity, null);
		}

		/// <summary>
		/// Needs a non-null entity whose TID has a value, otherwise it throws ArgumentNullException
		/// or ArgumentException. It then soft-deletes that row by key.
		/// </summary>
		public void Delete(MS96_CmsClass_StudentInfo pEntity, System.Data.IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}

			if (!pEntity.TID.HasValue)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}

			this.Delete(pEntity.TID, pTran);
		}

		/// <summary>
		/// Soft delete: sets IsDelete=1 and records who made the change and when, using the
		/// server's getdate(). A null id returns without a database call, and rows of other schools
		/// are not matched.
		/// </summary>
		public void Delete(Guid? pID, IDbTransaction pTran)
		{
			if (pID == null)
			{
				return;
			}
			StringBuilder strSql = new StringBuilder();
			strSql.AppendFormat("update [MS96_CmsClass_Student] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

			SqlParameter[] parameters ={
					new SqlParameter(){ParameterName = "@LastUpdatePersonID", SqlDbType = System.Data.SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID},
					new SqlParameter(){ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID},
					new SqlParameter(){ParameterName = "@TID", SqlDbType = System.Data.SqlDbType.UniqueIdentifier, Size = 16, Value = pID}};
				
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters);
            else
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
		}

		/// <summary>
		/// pID must be a boxed Guid or null; any other type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		void ICRUDable<MS96_CmsClass_StudentInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
		{
			this.Delete((Guid?)pID, pTran);
		}

	
		/// <summary>
		/// Collects the TIDs in input order and soft-deletes them in one statement. A null element
		/// throws ArgumentNullException before anything is written, so the delete never happens
		/// partway.
		/// </summary>
		public void Delete(MS96_CmsClass_StudentInfo[] pEntities, IDbTransaction pTran)
		{
			Guid?[] ids = new Guid?[pEntities.Length];
			for (int i = 0; i < pEntities.Length; i++)
			{
				if (pEntities[i] == null)
				{
					throw new ArgumentNullException("pEntity");
				}
				ids[i] = pEntities[i].TID;
			}
			this.Delete(ids, pTran);
		}

		public void Delete(MS96_CmsClass_StudentInfo[] pEntities)
		{
			this.Delete(pEntities, null);
		}


		public void Delete(Guid?[] pIDs)
		{
			this.Delete(pIDs, null);
		}

		/// <summary>
		/// Soft-deletes all listed ids in a single UPDATE ... IN statement, limited to the current
		/// school. A null or empty array returns without a database call.
		/// </summary>
		public void Delete(Guid?[] pIDs, IDbTransaction pTran)
		{
			if (pIDs == null || pIDs.Length == 0)
			{
				return;
			}
			StringBuilder sb = new StringBuilder();
			// Each id is quoted and followed by a comma; two ids give 'id1','id2', and the
			// Substring below removes the final comma.
			foreach (var id in pIDs)
			{
				sb.AppendFormat("'{0}',", id.ToString());
			}

			StringBuilder strSql = new StringBuilder();
			strSql.Append("update [MS96_CmsClass_Student] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                " where [TID] in (" + sb.ToString().Substring(0, sb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            
			SqlParameter[] parameters ={
					new SqlParameter(){ParameterName = "@LastUpdatePersonID", SqlDbType = System.Data.SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID},
					new SqlParameter(){ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID}};

			if (pTran != null)
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters);
			else
				SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
		}

		/// <summary>
		/// Every element must be a boxed Guid or null; otherwise Cast&lt;Guid?&gt; throws
		/// InvalidCastException when the array is built.
		/// </summary>
		void ICRUDable<MS96_CmsClass_StudentInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
		{
			Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
			this.Delete(ids, pTran);
		}

		void ICRUDable<MS96_CmsClass_StudentInfo>.Delete(object[] pIDs)
		{
			Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
			this.Delete(ids, null);
		}

		/// <summary>
		/// Always limits results to live rows of the current school, then appends the where and
		/// order-by text that SQLUtil builds from the given conditions and orderings.
		/// </summary>
		public MS96_CmsClass_StudentInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.AppendFormat("select * from [MS96_CmsClass_Student] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
			strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			
			System.Collections.Generic.List<MS96_CmsClass_StudentInfo> list = new System.Collections.Generic.List<MS96_CmsClass_StudentInfo>();
			using (SqlDataReader dr = base.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (dr.Read())
				{
					MS96_CmsClass_StudentInfo model;
					MS96_CmsClass_StudentDAO.Load(dr,out model);
					list.Add(model);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Returns one page numbered with ROW_NUMBER, plus the total row count and page count from
		/// a separate COUNT query with the same filters. pCurrentPageIndex starts at zero.
		/// </summary>
		public PagedQueryResult<MS96_CmsClass_StudentInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSqlCount = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();
            // ##ORDERBY## is a placeholder for the ROW_NUMBER window. It is replaced once the
            // ordering is built, after the where conditions have been appended.
            strSql.AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [MS96_CmsClass_Student]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            strSqlCount.AppendFormat("select count(1) from [MS96_CmsClass_Student]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            
            // Each condition's expression is appended to both the page query and the count query,
            // joined by "and", so the count covers the same filtered rows.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    strSql.AppendFormat(" and {0}",condition.GetExpression());
                    strSqlCount.AppendFormat(" and {0}",condition.GetExpression());
                }
            }
            
			if (pOrderBys != null && pOrderBys.Length > 0)
			{
				foreach (var ob in pOrderBys)
				{
					// Field names are wrapped in brackets with any ] doubled, so each name is read
					// as one identifier. Any direction other than Asc becomes desc.
					sbOrder.AppendFormat("[{0}] {1},", (ob.FieldName ?? string.Empty).Replace("]", "]]"), (ob.Direction == OrderByDirections.Asc) ? "asc" : "desc");
				}
				// Removes the trailing comma after the last ordering.
				sbOrder.Remove(sbOrder.Length - 1, 1);
			}
			else
			{
				// With no orderings given, rows are numbered by TID descending, which fixes the
				// row order used for paging.
				sbOrder.AppendFormat("[TID] desc");
			}
			
			strSql.Replace("##ORDERBY##", sbOrder.ToString());
			// A page holds the rows numbered above size*index and up to size*(index+1). For
			// example, size 10 and index 2 give ___rn 21 to 30.
			strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, (pPageSize * (pCurrentPageIndex + 1)));
			

			PagedQueryResult<MS96_CmsClass_StudentInfo> result = new PagedQueryResult<MS96_CmsClass_StudentInfo>();
			var list = new System.Collections.Generic.List<MS96_CmsClass_StudentInfo>();
			using (SqlDataReader dr = base.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (dr.Read())
				{
					MS96_CmsClass_StudentInfo info;
					MS96_CmsClass_StudentDAO.Load(dr,out info);
					list.Add(info);
				}
			}
			result.Entities = list.ToArray();
			// The count runs as a second query after the page reader is disposed. If rows change
			// in between, the count can disagree with the page.
			int count = Convert.ToInt32(base.SQLHelper.ExecuteScalar(strSqlCount.ToString()));
			result.RowCount = count;
			int remainder = 0;
			// The page count is rounded up: 25 rows at size 10 gives 2 with remainder 5, so 3
			// pages. pPageSize must not be zero, because Math.DivRem divides by it.
			result.PageCount = Math.DivRem(count, pPageSize, out remainder);
			if (remainder > 0)
			{
			    result.PageCount++;
			}
			return result;
		}

		/// <summary>
		/// Turns the non-null properties of pQueryEntity into equality conditions and runs Query
		/// with them.
		/// </summary>
		public MS96_CmsClass_StudentInfo[] QueryByEntity(MS96_CmsClass_StudentInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			IWhereCondition[] where = GetWhereConditionByEntity(pQueryEntity);
			return this.Query(where, pOrderBys);
		}
		
		/// <summary>
		/// Same filtering as QueryByEntity, but returns the paged result from PagedQuery.
		/// </summary>
		public PagedQueryResult<MS96_CmsClass_StudentInfo> PagedQueryByEntity(MS96_CmsClass_StudentInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			IWhereCondition[] where = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(where, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		/// <summary>
		/// Adds one EqualsCondition per non-null property, and callers AND them together. SchoolID
		/// and IsDelete are skipped because the queries add those filters themselves. An entity
		/// with every property null gives no conditions, and pQueryEntity itself must not be null.
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(MS96_CmsClass_StudentInfo pQueryEntity)
		{
			List<EqualsCondition> conditions = new List<EqualsCondition>();
			if (pQueryEntity.TID != null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
			if (pQueryEntity.CreateDateTime != null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			if (pQueryEntity.CreatePersonID != null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			if (pQueryEntity.LastUpdateDateTime != null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			if (pQueryEntity.LastUpdatePersonID != null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			if (pQueryEntity.StudentID != null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "StudentID", Value = pQueryEntity.StudentID });
			}
			if (pQueryEntity.IsBinding != null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "IsBinding", Value = pQueryEntity.IsBinding });
			}
			if (pQueryEntity.CwClassID != null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "CwClassID", Value = pQueryEntity.CwClassID });
			}

			return conditions.ToArray();
		}

		/// <summary>
		/// Maps the reader's current row onto a new entity, reading columns by name, so extra
		/// columns such as ___rn are ignored. A DBNull column leaves the property at its default
		/// value. Each cast needs the stored type to match: uniqueidentifier, datetime, int or
		/// string.
		/// </summary>
		public static void Load(IDataReader pReader, out MS96_CmsClass_StudentInfo pInstance)
		{
			pInstance = new MS96_CmsClass_StudentInfo();
			pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
			pInstance.PersistenceHandle.Load();

			if (pReader["TID"] != DBNull.Value)
				pInstance.TID = (System.Guid?)pReader["TID"];
			if (pReader["SchoolID"] != DBNull.Value)
				pInstance.SchoolID = (System.String)pReader["SchoolID"];
			if (pReader["CreateDateTime"] != DBNull.Value)
				pInstance.CreateDateTime = (System.DateTime?)pReader["CreateDateTime"];
			if (pReader["CreatePersonID"] != DBNull.Value)
				pInstance.CreatePersonID = (System.String)pReader["CreatePersonID"];
			if (pReader["LastUpdateDateTime"] != DBNull.Value)
				pInstance.LastUpdateDateTime = (System.DateTime?)pReader["LastUpdateDateTime"];
			if (pReader["LastUpdatePersonID"] != DBNull.Value)
				pInstance.LastUpdatePersonID = (System.String)pReader["LastUpdatePersonID"];
			if (pReader["IsDelete"] != DBNull.Value)
				pInstance.IsDelete = (System.Int32?)pReader["IsDelete"];
			if (pReader["StudentID"] != DBNull.Value)
				pInstance.StudentID = (System.String)pReader["StudentID"];
			if (pReader["IsBinding"] != DBNull.Value)
				pInstance.IsBinding = (System.Int32?)pReader["IsBinding"];
			if (pReader["CwClassID"] != DBNull.Value)
				pInstance.CwClassID = (System.String)pReader["CwClassID"];
		}
	}
}
