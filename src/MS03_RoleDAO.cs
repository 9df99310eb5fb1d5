/*
 * Reads and writes rows of the [MS03_Role] table, always scoped to the current user's SchoolID.
 * Create and Update stamp audit fields from CurrentUserInfo before sending parameterized SQL.
 * Delete never removes rows: it sets IsDelete=1. Reads (GetByID, GetAll, Query, PagedQuery) select
 * only live rows of the school unless told otherwise, and each of them turns result rows into
 * entities through the shared static Load. Every write takes an optional IDbTransaction: when one
 * is given the command joins it, otherwise SQLHelper runs the command on its own.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using DALMERO.Utility;
using DALMERO.Entity;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

namespace DALMERO.DAL
{

	/// <summary>
	/// Every statement here adds a SchoolID filter or stamp taken from CurrentUserInfo, so one
	/// instance only ever sees and changes rows of a single school.
	/// </summary>
	public class MS03_RoleDAO : BaseWSDAO ,ICRUDable<DALMERO.Entity.MS03_RoleInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<DALMERO.Entity.MS03_RoleInfo>
	{
		
	    public MS03_RoleDAO(WSUserInfo pUserInfo): base(pUserInfo) {
		
		}

		#region ICreatable
		/// <summary>
        /// 创建一个新的实体
		/// </summary>
		public void Create(DALMERO.Entity.MS03_RoleInfo pEntity)
		{
            // A null transaction makes the overload below run the insert outside any transaction.
            Create(pEntity, null);
		}
        /// <summary>
        /// 创建一个新的实体,并指定数据库事务
        /// </summary>
        public void Create(DALMERO.Entity.MS03_RoleInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // SchoolID and all four audit fields are overwritten with the current user and the
            // current time, so any values the caller set there are discarded; TID is not generated
            // here and is inserted as the caller supplied it.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // New rows always start as not deleted, which every read filter relies on.
            pEntity.IsDelete = 0;
            
            StringBuilder cmdText = new StringBuilder();
            cmdText.Append("insert into [MS03_Role](");
            cmdText.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[RoleName])");
            cmdText.Append(" values (");
            cmdText.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@RoleName);");
            
			
			SqlParameter[] parms = new SqlParameter[] { 
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
				new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete",SqlDbType.Int,4),
				new SqlParameter("@RoleName",SqlDbType.VarChar,50)

			 };
			// The indexes follow the order of the parms array above, which matches the column list
			// in the insert text; reordering one side without the other binds values to the wrong
			// columns.
			parms[0].Value = pEntity.TID;
			parms[1].Value = pEntity.SchoolID;
			parms[2].Value = pEntity.CreateDateTime;
			parms[3].Value = pEntity.CreatePersonID;
			parms[4].Value = pEntity.LastUpdateDateTime;
			parms[5].Value = pEntity.LastUpdatePersonID;
			parms[6].Value = pEntity.IsDelete;
			parms[7].Value = pEntity.RoleName;
			

            if (pTran != null)
            {
			    // The cast assumes the transaction is a SqlTransaction; any other IDbTransaction
			    // type becomes null through 'as'.
			    SQLHelper.ExecuteNonQuery(pTran as SqlTransaction, CommandType.Text, cmdText.ToString(), parms);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), parms);
            }
		}
        #endregion ICreatable
		
		#region IRetrievable
        /// <summary>
        ///    通过ID获取一个特定的实体
        /// </summary>
		public DALMERO.Entity.MS03_RoleInfo GetByID(System.Guid? pID)
		{
            // A null ID returns null without touching the database.
            if (pID == null)
            {
                return null;
            }
			string strPID = pID.ToString();

            StringBuilder cmdText = new StringBuilder();
            // The row must match the ID, be live (IsDelete=0) and belong to the current school; a
            // soft-deleted or other-school row gives the same null result as a missing one.
            cmdText.AppendFormat("select * from [MS03_Role] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strPID,CurrentUserInfo.SchoolID);
            DALMERO.Entity.MS03_RoleInfo entity = null;
			using (SqlDataReader reader = SQLHelper.ExecuteReader(cmdText.ToString()))
			{
				// Only the first row is loaded; the break stops the loop, so entity stays null
				// when the reader is empty.
				while (reader.Read())
				{
					Load(reader, out entity);
					break;
				}
			}
			return entity;
		}
        
        /// <summary>
        /// The explicit interface member unboxes the object to Guid?; a null passes through, a
        /// boxed Guid works, and any other type throws InvalidCastException.
        /// </summary>
        DALMERO.Entity.MS03_RoleInfo ICRUDable<DALMERO.Entity.MS03_RoleInfo>.GetByID(object pID)
        {
            return this.GetByID((System.Guid?)pID);
        }
        #endregion IRetrivable
		
        #region IListable
        /// <summary>
        /// 读取实体列表
        /// </summary>
        public DALMERO.Entity.MS03_RoleInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder cmdText = new StringBuilder();
            // Both branches keep the school filter; "1=1" only stands in for the IsDelete filter
            // so the text keeps the same shape when deleted rows are included.
            if (pIncludeDeleted)
            {
                cmdText.AppendFormat("select * from [MS03_Role] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
            else
            {
                cmdText.AppendFormat("select * from [MS03_Role] where IsDelete=0  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }


            List<DALMERO.Entity.MS03_RoleInfo> entities = new List<DALMERO.Entity.MS03_RoleInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(cmdText.ToString()))
            {
                while (reader.Read())
                {
                    DALMERO.Entity.MS03_RoleInfo entity;
                    Load(reader, out entity);
                    entities.Add(entity);
                }
            }
            // An empty table or school gives an empty array, never null.
            return entities.ToArray();
        }
        /// <summary>
        /// 读取实体列表
        /// </summary>
		public DALMERO.Entity.MS03_RoleInfo[] GetAll()
		{
            // The parameterless form excludes soft-deleted rows.
            return this.GetAll(false);
        }
        #endregion IListable

        #region IUpdatable
        /// <summary>
        /// 更新一个实体，并指定数据库事务
        /// </summary>
        public void Update(DALMERO.Entity.MS03_RoleInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			// Only the last-update fields are refreshed; creation fields, IsDelete and TID are
			// left as they are in the database.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            
            StringBuilder cmdText = new StringBuilder();
			cmdText.Append("update [MS03_Role] set ");
            
            cmdText.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[RoleName]=@RoleName");
            // Matching on SchoolID as well as TID means a TID from another school updates zero
            // rows without an error.
            cmdText.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			SqlParameter[] parms = new SqlParameter[] { 
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@RoleName",SqlDbType.VarChar,50),
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50)

			 };
			// Indexes follow the parms array order above, which matches the parameter names in the
			// statement.
			parms[0].Value = pEntity.LastUpdateDateTime;
			parms[1].Value = pEntity.LastUpdatePersonID;
			parms[2].Value = pEntity.RoleName;
			parms[3].Value = pEntity.TID;
			parms[4].Value = pEntity.SchoolID;

			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery(pTran as SqlTransaction, CommandType.Text, cmdText.ToString(), parms);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), parms);
			}
        }
        /// <summary>
        /// 更新一个实体
        /// </summary>
		public void Update(DALMERO.Entity.MS03_RoleInfo pEntity)
		{
            this.Update(pEntity, null); 
		}
        /// <summary>
        /// 更新一个实体，支持仅更新对象中不为空的字段，并指定数据库事务。
        /// </summary>
        public void UpdateNotNull(DALMERO.Entity.MS03_RoleInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			// SchoolID is forced to the current user's school even though the where clause below
			// reads CurrentUserInfo directly.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // Tracks whether the SET list got at least one column; with none the statement would
            // be invalid SQL, so the method returns early instead.
            bool isAnyColumnAssigned = false;
            
            
            List<SqlParameter> parms = new List<SqlParameter>();
            StringBuilder cmdText = new StringBuilder();
			cmdText.Append("update [MS03_Role] set ");
            
			// LastUpdateDateTime was just set to DateTime.Now, so this column is always written.
			if (pEntity.LastUpdateDateTime != null)
			{
				cmdText.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				parms.Add(new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8){Value = pEntity.LastUpdateDateTime});
                isAnyColumnAssigned = true;
            }			
			if (pEntity.LastUpdatePersonID != null)
			{
				cmdText.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				parms.Add(new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50){Value = pEntity.LastUpdatePersonID});
                isAnyColumnAssigned = true;
            }			
			// A null RoleName leaves the stored name unchanged, while an empty string would
			// overwrite it, because only null is tested.
			if (pEntity.RoleName != null)
			{
				cmdText.Append("[RoleName]=@RoleName,");
				parms.Add(new SqlParameter("@RoleName", SqlDbType.VarChar,50){Value = pEntity.RoleName});
                isAnyColumnAssigned = true;
            }
            if (!isAnyColumnAssigned)
            {
                return;
            }
            // Drops the trailing comma left by the last appended "col=@col," piece, e.g.
            // "...[RoleName]=@RoleName," becomes "...[RoleName]=@RoleName".
            cmdText.Remove(cmdText.Length - 1, 1);
			cmdText.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			parms.Add(new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16){Value = pEntity.TID});
			// A null SchoolID is sent as DBNull, since an SqlParameter value cannot be a CLR null.
			parms.Add(new SqlParameter("@SchoolID", SqlDbType.VarChar,50){Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value});
			
			
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery(pTran as SqlTransaction, CommandType.Text, cmdText.ToString(), parms.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), parms.ToArray());
            }
        }
        /// <summary>
        /// 更新一个实体，支持仅更新对象中不为空的字段
        /// </summary>
		public void UpdateNotNull(DALMERO.Entity.MS03_RoleInfo pEntity)
		{
            this.UpdateNotNull(pEntity, null); 
		}
        #endregion IUpdatable
		
		#region IDeletable
        /// <summary>
        /// 删除一个特定的实体
        /// </summary>
        public void Delete(DALMERO.Entity.MS03_RoleInfo pEntity)
        {
            Delete(pEntity, null);
        }
        /// <summary>
        /// 删除一个特定的实体，并指定数据库事务
        /// </summary>
        public void Delete(DALMERO.Entity.MS03_RoleInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // Unlike the Guid? overload, which silently ignores a null ID, deleting through an
            // entity without a primary key throws.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            this.Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// 根据主键删除一个特定的的实体
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
           
            // A null ID is a no-op rather than an error.
            if(pID == null)
            {
                return;
            }
                  
            StringBuilder cmdText = new StringBuilder();
            // Soft delete: the row stays in the table with IsDelete=1 and a database-side
            // getdate() timestamp, so reads that filter IsDelete=0 stop returning it.
            cmdText.AppendFormat("update [MS03_Role] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] parms = new SqlParameter[] { 
					new SqlParameter{ParameterName = "@LastUpdatePersonID", SqlDbType = System.Data.SqlDbType.NVarChar, Size = 50, Value = (object) CurrentUserInfo.PersonID}, 
					new SqlParameter{ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar, Size = 50, Value = (object) CurrentUserInfo.SchoolID}, 
					new SqlParameter{ParameterName = "@TID", SqlDbType = System.Data.SqlDbType.UniqueIdentifier, Size = 16, Value = (object) pID}
				 };
            // Same transaction handling as Create: with a transaction the command joins it,
            // otherwise it runs alone.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery(pTran as SqlTransaction, CommandType.Text, cmdText.ToString(), parms);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), parms);
            }
        }
        
        void ICRUDable<DALMERO.Entity.MS03_RoleInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Delete((Guid?)pID, pTran); 
        }
        
        /// <summary>
        /// 删除特定的一组实体
        /// </summary>
        public void Delete(DALMERO.Entity.MS03_RoleInfo[] pEntities, IDbTransaction pTran)
        {
            // IDs are gathered first so the whole group is marked deleted in a single UPDATE by
            // the Guid?[] overload.
            Guid?[] pids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                // A null element aborts before any SQL runs, so no row of the group is marked
                // deleted.
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                else
                {
                    pids[i] = (Guid?)pEntities[i].TID;
                }
            }
            this.Delete(pids, pTran);
        }
        
        /// <summary>
        /// 删除特定的一组实体
        /// </summary>
		public void Delete(DALMERO.Entity.MS03_RoleInfo[] pEntities)
		{
            this.Delete(pEntities, null);
		}
        
        /// <summary>
        /// 根据主键删除一组特定的实体
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            this.Delete(pIDs, null);
        }
        
        /// <summary>
        /// 根据主键删除一组特定的实体，并指定数据库事务
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty ID array returns at once; this also keeps the Substring below from
            // running on an empty list.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            
            StringBuilder tidStr = new StringBuilder();
            foreach (Guid? guid in pIDs)
            {
                // Each ID is written into the SQL as a quoted literal followed by a comma, e.g.
                // two IDs give "'a','b',".
                tidStr.AppendFormat("'{0}',", guid.ToString());
            }
            StringBuilder cmdText = new StringBuilder();
            // The Substring drops the final comma, turning "'a','b'," into "'a','b'" inside the IN
            // list; the school filter still applies, so IDs from other schools are left untouched.
            cmdText.Append("update [MS03_Role] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + tidStr.ToString().Substring(0, tidStr.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
			SqlParameter[] parms = new SqlParameter[] { 
				new SqlParameter{ParameterName = "@LastUpdatePersonID", SqlDbType = System.Data.SqlDbType.NVarChar, Size = 50, Value = (object) CurrentUserInfo.PersonID}, 
				new SqlParameter{ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar, Size = 50, Value = (object) CurrentUserInfo.SchoolID}
			 };
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery(pTran as SqlTransaction, CommandType.Text, cmdText.ToString(), parms);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), parms);
            }
        }
        
        void ICRUDable<DALMERO.Entity.MS03_RoleInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element; boxed Guids and nulls convert, and any other
            // element type throws when the array is materialized, before any SQL runs.
            Guid?[] pids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(pids, pTran);
        }     
        
        void ICRUDable<DALMERO.Entity.MS03_RoleInfo>.Delete(object[] pIDs)
        {
            Guid?[] pids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(pids, null);
        }
        #endregion IDeletable
		
        #region IQueryable
        /// <summary>
        /// 根据条件和排序表达式填充列表
        /// </summary>
        public DALMERO.Entity.MS03_RoleInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder cmdText = new StringBuilder();
            // The live-row and school filters come first, so the text produced from the caller's
            // conditions has to start in a form that can follow them.
            cmdText.AppendFormat("select * from [MS03_Role] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            cmdText.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            cmdText.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<DALMERO.Entity.MS03_RoleInfo> entities = new List<DALMERO.Entity.MS03_RoleInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(cmdText.ToString()))
            {
                while (reader.Read())
                {
                    DALMERO.Entity.MS03_RoleInfo entity;
                    Load(reader, out entity);
                    entities.Add(entity);
                }
            }
            return entities.ToArray();
        }

        /// <summary>
        /// 根据条件、排序表达式以及分页参数，填充分页列表
        /// </summary>
        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS03_RoleInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder cmdText = new StringBuilder();
            StringBuilder orderByText = new StringBuilder();
            StringBuilder rowCountCmdText = new StringBuilder();
            // The data query and the count query start from the same filters and receive the same
            // appended conditions, so RowCount describes exactly the set being paged.
            cmdText.AppendFormat("select * from [MS03_Role]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            rowCountCmdText.AppendFormat("select count(1) from [MS03_Role]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    // Each condition is ANDed onto both statements; a null array adds nothing.
                    cmdText.AppendFormat(" and {0}", condition.GetExpression());
                    rowCountCmdText.AppendFormat(" and {0}", condition.GetExpression());
                }
            }
            // Builds the ROW_NUMBER ordering, e.g. two OrderBys on RoleName asc and CreateDateTime
            // desc give "[RoleName] asc,[CreateDateTime] desc" once the trailing comma is removed.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
    			foreach (OrderBy orderBy in pOrderBys)
    			{
    				orderByText.AppendFormat("[{0}] {1},", orderBy.FieldName, orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
    			}
    			orderByText.Remove(orderByText.Length - 1, 1);
            }
            else
            {
                // Without an order, TID descending is used so ROW_NUMBER still gets the order it
                // requires.
                orderByText.AppendFormat("[TID] desc");
            }
            // Replaces only the leading "select *" in the first 8 characters, wrapping the
            // filtered select in a derived table that numbers rows as ___rn.
            cmdText.Replace("select *", "select * from (select row_number() over(order by " + orderByText + ") as ___rn,*", 0, 8);
            // Page index is zero-based: with pPageSize 10 and pCurrentPageIndex 2 the range is
            // ___rn > 20 and ___rn <= 30, i.e. rows 21 to 30.
            cmdText.AppendFormat(@" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
           
            PagedQueryResult<DALMERO.Entity.MS03_RoleInfo> result = new PagedQueryResult<DALMERO.Entity.MS03_RoleInfo>();
            List<DALMERO.Entity.MS03_RoleInfo> entities = new List<DALMERO.Entity.MS03_RoleInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(cmdText.ToString()))
            {
                while (reader.Read())
                {
                    DALMERO.Entity.MS03_RoleInfo entity;
                    Load(reader, out entity);
                    entities.Add(entity);
                }
            }
            result.Entities = entities.ToArray();
            
            // The count runs after the page reader is disposed, as a separate command.
            int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(rowCountCmdText.ToString()));
            result.RowCount = rowCount;
            int remainder;
            // Pages round up: 25 rows at size 10 give 2 with remainder 5, so PageCount becomes 3;
            // 0 rows give 0 pages, and a pPageSize of 0 makes DivRem throw DivideByZeroException.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out remainder);
            if (remainder > 0)
            {
                result.PageCount++;
            }

            return result;
        }
        #region 根据实体对象来查询列表
        /// <summary>
        /// 根据传入的实体属性不为NULL的值作为查询条件进行查询
        /// </summary>
        public DALMERO.Entity.MS03_RoleInfo[] QueryByEntity(DALMERO.Entity.MS03_RoleInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Non-null properties become equality conditions, so an entity with every property
            // null queries all live rows of the school.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(whereConditions, pOrderBys);
        }
        /// <summary>
        /// 根据实体对象，排序表达式以及分页参数,根据实体属性不为NULL的值作为查询条件进行分页查询
        /// </summary>
        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS03_RoleInfo> PagedQueryByEntity(DALMERO.Entity.MS03_RoleInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 通过实体对象的属性值，获取查询条件，实体属性为空则不作为条件因素
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(DALMERO.Entity.MS03_RoleInfo pQueryEntity)
        {
            // SchoolID and IsDelete are never turned into conditions, since Query and PagedQuery
            // already filter on them; a null pQueryEntity throws NullReferenceException on the
            // first property read.
            List<EqualsCondition> whereConditions = new List<EqualsCondition>();
            
			if(pQueryEntity.TID != null)
			{
				// Every condition is an exact match; date values must equal the stored value
				// precisely to match.
				whereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID});
			}
			if(pQueryEntity.CreateDateTime != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
			}
			if(pQueryEntity.CreatePersonID != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
			}
			if(pQueryEntity.LastUpdateDateTime != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
			}
			if(pQueryEntity.LastUpdatePersonID != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
			}
			if(pQueryEntity.RoleName != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "RoleName", Value = pQueryEntity.RoleName});
			}

            return whereConditions.ToArray();
        }
        #endregion 根据实体对象来查询列表
        #endregion IQueryable
        
        #region Load
		/// <summary>
		///  填充一个实体的属性
		/// </summary>
		public static void Load(IDataReader pReader, out DALMERO.Entity.MS03_RoleInfo pInstance)
		{
			// A fresh entity is created for each row and given a new persistence handle whose Load
			// is called before any column is copied.
			pInstance = new DALMERO.Entity.MS03_RoleInfo();
			((DALMERO.Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
			((DALMERO.Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle.Load();
			// Columns holding DBNull are skipped, so those properties keep the defaults of a new
			// entity; the casts require the column types to match, e.g. IsDelete must be an int
			// column or the cast throws.
			if (pReader["TID"] != DBNull.Value)
			{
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
				pInstance.IsDelete = (int?)pReader["IsDelete"];
			}
			if (pReader["RoleName"] != DBNull.Value)
			{
				pInstance.RoleName = (String)pReader["RoleName"];
			}
		}
		#endregion Load
    }
}
