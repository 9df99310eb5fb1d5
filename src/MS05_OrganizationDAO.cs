/*
 * Reads and writes rows of the MS05_Organization table, always scoped to the school of the user
 * passed to the constructor and read back through CurrentUserInfo. Create, Update and
 * UpdateNotNull stamp audit columns on the caller's entity before building parameterized SQL.
 * Deletes are soft: they set IsDelete to 1, and every read except GetAll(true) skips such rows.
 * Each read turns its rows into entities through the static Load. Every write accepts an optional
 * transaction and otherwise runs through SQLHelper's non-transactional overload. The hand-added
 * methods at the end build SQL text directly, and one of them reads a different table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using DALMERO.Utility;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Entity;

namespace DALMERO.DAL
{
	/// <summary>
	/// 这是类MS05_OrganizationDAO 的数据存取类
	/// </summary>
	public class MS05_OrganizationDAO : BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS05_OrganizationInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<DALMERO.Entity.MS05_OrganizationInfo>
	{
		/// <summary>
		/// 初始化
		/// </summary>
		public MS05_OrganizationDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
		{
		}

		#region ICRUDable Members

        /// <summary>
        /// 创建一个新的数据存储
        /// </summary>
        public void Create(DALMERO.Entity.MS05_OrganizationInfo pEntity)
        {
            // Passing a null transaction makes the two-argument overload take its
            // non-transactional branch.
            Create(pEntity, null);
        }

        /// <summary>
        /// 创建一个新的数据存储
        /// </summary>
        public void Create(DALMERO.Entity.MS05_OrganizationInfo pEntity, IDbTransaction pTran)
        {
            // The check runs before any stamping, so a null entity never reaches the SQL step.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            //begin auto generat code
            pEntity.SchoolID=CurrentUserInfo.SchoolID;
            // DateTime.Now is read separately for the create and update stamps, so the two values
            // may differ by a few ticks; the caller's entity keeps the stamped values after the
            // call.
            pEntity.CreateDateTime=DateTime.Now;
            pEntity.CreatePersonID=CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime=DateTime.Now;
            pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
            // Zero marks a live row; the reads below filter on IsDelete=0 unless asked to include
            // deleted rows.
            pEntity.IsDelete=0;

            StringBuilder lstrSQL = new StringBuilder();
            lstrSQL.Append("insert into [MS05_Organization](");
            // TID is taken from the entity and nothing here assigns it, so the caller must set the
            // key before calling Create.
            lstrSQL.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[OrgName],[Level],[ParentID],[sort])");
            lstrSQL.Append(" values (");
            lstrSQL.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@OrgName,@Level,@ParentID,@sort);");

            // The position of each parameter matters, because the assignments below address them
            // by index rather than by name.
            SqlParameter[] lstrParams = new SqlParameter[]{
			 new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
			 new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
			 new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
			 new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
			 new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
			 new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
			 new SqlParameter("@IsDelete",SqlDbType.Int,4),
			 new SqlParameter("@OrgName",SqlDbType.VarChar,50),
			 new SqlParameter("@Level",SqlDbType.VarChar,50),
			 new SqlParameter("@ParentID",SqlDbType.VarChar,50),
			 new SqlParameter("@sort",SqlDbType.Int,4)};
			// Indexes 0 to 10 pair one to one with the array above; reordering one side without
			// the other binds values to the wrong columns.
			lstrParams[0].Value = pEntity.TID ;
			lstrParams[1].Value = pEntity.SchoolID ;
			lstrParams[2].Value = pEntity.CreateDateTime ;
			lstrParams[3].Value = pEntity.CreatePersonID ;
			lstrParams[4].Value = pEntity.LastUpdateDateTime ;
			lstrParams[5].Value = pEntity.LastUpdatePersonID ;
			lstrParams[6].Value = pEntity.IsDelete ;
			lstrParams[7].Value = pEntity.OrgName ;
			lstrParams[8].Value = pEntity.Level ;
			lstrParams[9].Value = pEntity.ParentID ;
			lstrParams[10].Value = pEntity.sort ;

			// The transaction is cast to SqlTransaction, so passing any other IDbTransaction
			// implementation throws InvalidCastException.
			if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lstrSQL.ToString(), lstrParams);
			else
                SQLHelper.ExecuteNonQuery(CommandType.Text, lstrSQL.ToString(), lstrParams);

			//end auto generate code
		}
				
		
		/// <summary>
		/// 根据主键读取数据
		/// </summary>
		public DALMERO.Entity.MS05_OrganizationInfo GetByID(Guid? pID)
		{
			// A null key returns null without touching the database.
			if (pID==null)
				return null;
			
		    //begin auto generat code
            string TID=pID.ToString();

            IDataReader ldr = null;
            StringBuilder lstrSQL = new StringBuilder();
            // Only a live row of the current school can match, so a row deleted or owned by
            // another school also yields null.
            lstrSQL.AppendFormat("select * from [MS05_Organization] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",TID,CurrentUserInfo.SchoolID);

            // This reader is not in a using block and is closed by hand further down.
            ldr = SQLHelper.ExecuteReader(lstrSQL.ToString());
			 
			 DALMERO.Entity.MS05_OrganizationInfo lClass = null;
			// The break stops after the first row; when no row matches, lClass stays null and null
			// is returned.
			while (ldr.Read())
			{
                Load(ldr, out lClass);
				break;
			}

            if (ldr != null)
            {
                ldr.Close();
                ldr.Dispose();
            }

			return lClass;
			//end auto generate code
		}
		
		/// <summary>
		/// Explicit interface member: the object is unboxed to Guid?, so a null argument gives null
		/// and a value of any other type throws InvalidCastException.
		/// </summary>
		DALMERO.Entity.MS05_OrganizationInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS05_OrganizationInfo>.GetByID(object pID)
		{
			Guid? TID=(Guid?)pID;
            return GetByID(TID);
		}
		
		/// <summary>
		/// 读取所有的数据
		/// </summary>
		public DALMERO.Entity.MS05_OrganizationInfo[] GetAll(bool pIncludeDeleted)
		{
            //begin auto generat code
			StringBuilder lstrSQL = new StringBuilder();

			// Including deleted rows drops only the IsDelete filter; the school filter stays, so
			// rows of other schools are never returned.
			if(pIncludeDeleted)
            {
                lstrSQL.AppendFormat("select * from [MS05_Organization] where 1=1 " +
                    " and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            } 
			else
            {
                lstrSQL.AppendFormat("select * from [MS05_Organization] where IsDelete=0 " +
                    " and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            } 
			// Every matching row is loaded into memory and returned as an array; no rows give an
			// empty array, not null.
			List<DALMERO.Entity.MS05_OrganizationInfo> lstResult = new List<DALMERO.Entity.MS05_OrganizationInfo>();
			using (IDataReader ldr = SQLHelper.ExecuteReader(lstrSQL.ToString()))
			{
				while (ldr.Read())
				{
					DALMERO.Entity.MS05_OrganizationInfo lObj;
					Load(ldr, out lObj);
					lstResult.Add(lObj);
				}
			}
			return lstResult.ToArray();

			//end auto generate code
		}

		/// <summary>
		/// 读取所有的数据
		/// </summary>
		public DALMERO.Entity.MS05_OrganizationInfo[] GetAll()
		{
			// The parameterless form excludes soft-deleted rows.
			return GetAll (false);
		}
		#endregion

		#region 实例方法
        
		/// <summary>
        /// 更新对象(全字段更新）
		/// </summary>
		public void Update(DALMERO.Entity.MS05_OrganizationInfo pEntity, IDbTransaction pTran)
		{
            // A null entity is rejected before its fields are overwritten.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

			// SchoolID is forced to the current user's value, so the WHERE clause below can only
			// match a row of the current school.
			pEntity.SchoolID=CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime=DateTime.Now;
			pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;

			StringBuilder lstrSQL = new StringBuilder();
			// Full update: every editable column is written, including null values, while creation
			// fields, SchoolID and IsDelete stay untouched.
			lstrSQL.Append("update [MS05_Organization] set ");
			lstrSQL.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
			lstrSQL.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
			lstrSQL.Append("[OrgName]=@OrgName,");
			lstrSQL.Append("[Level]=@Level,");
			lstrSQL.Append("[ParentID]=@ParentID,");
			lstrSQL.Append("[sort]=@sort");

			lstrSQL.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// The parameter order differs from the SQL text, which is harmless because SqlClient
			// binds by name; only the index assignments below must match this array.
			SqlParameter[] lstrParams = new SqlParameter[]{
			new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
			new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
			new SqlParameter("@OrgName",SqlDbType.VarChar,50),
			new SqlParameter("@Level",SqlDbType.VarChar,50),
			new SqlParameter("@ParentID",SqlDbType.VarChar,50),
			new SqlParameter("@sort",SqlDbType.Int,4),
			new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
			lstrParams[0].Value = pEntity.LastUpdateDateTime ;
			lstrParams[1].Value = pEntity.LastUpdatePersonID ;
			lstrParams[2].Value = pEntity.OrgName ;
			lstrParams[3].Value = pEntity.Level ;
			lstrParams[4].Value = pEntity.ParentID ;
			lstrParams[5].Value = pEntity.sort ;
			lstrParams[6].Value = pEntity.TID;
			lstrParams[7].Value = pEntity.SchoolID;
			if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lstrSQL.ToString(), lstrParams);
			else
                SQLHelper.ExecuteNonQuery(CommandType.Text, lstrSQL.ToString(), lstrParams);
        }
        /// <summary>
        /// Convenience form that runs the full update without a transaction.
        /// </summary>
        public void Update(DALMERO.Entity.MS05_OrganizationInfo pEntity)
        {
            Update(pEntity, null);
        }

        /// <summary>
        /// Partial update: only properties that are not null go into the SET list, so null means
        /// leave the column as it is.
        /// </summary>
        public void UpdateNotNull(DALMERO.Entity.MS05_OrganizationInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime=DateTime.Now;
            pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;

            // Despite its name, lblnIsFirstField becomes true as soon as any SET item has been
            // appended.
            bool lblnIsFirstField = false;

            List<SqlParameter> lstParams = new List<SqlParameter>();
            StringBuilder lstrSQL = new StringBuilder();
            lstrSQL.Append("update [MS05_Organization] set ");
			// The timestamp was set from DateTime.Now just above, so this branch adds it whenever
			// the property keeps that value.
			if (pEntity.LastUpdateDateTime != null)
			{
				lstrSQL.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter lstrParam = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                lstrParam.Value = pEntity.LastUpdateDateTime ;
                lstParams.Add(lstrParam);
			    lblnIsFirstField = true;
			}
			if (pEntity.LastUpdatePersonID != null)
			{
				lstrSQL.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter lstrParam = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                lstrParam.Value = pEntity.LastUpdatePersonID ;
                lstParams.Add(lstrParam);
			    lblnIsFirstField = true;
			}
			// Only null skips a column; an empty string is not null and overwrites the stored name
			// with an empty value.
			if (pEntity.OrgName != null)
			{
				lstrSQL.Append("[OrgName]=@OrgName,");
                SqlParameter lstrParam = new SqlParameter("@OrgName", SqlDbType.VarChar,50);
                lstrParam.Value = pEntity.OrgName ;
                lstParams.Add(lstrParam);
			    lblnIsFirstField = true;
			}
			if (pEntity.Level != null)
			{
				lstrSQL.Append("[Level]=@Level,");
                SqlParameter lstrParam = new SqlParameter("@Level", SqlDbType.VarChar,50);
                lstrParam.Value = pEntity.Level ;
                lstParams.Add(lstrParam);
			    lblnIsFirstField = true;
			}
			if (pEntity.ParentID != null)
			{
				lstrSQL.Append("[ParentID]=@ParentID,");
                SqlParameter lstrParam = new SqlParameter("@ParentID", SqlDbType.VarChar,50);
                lstrParam.Value = pEntity.ParentID ;
                lstParams.Add(lstrParam);
			    lblnIsFirstField = true;
			}
			if (pEntity.sort != null)
			{
				lstrSQL.Append("[sort]=@sort,");
                SqlParameter lstrParam = new SqlParameter("@sort", SqlDbType.Int,4);
                lstrParam.Value = pEntity.sort ;
                lstParams.Add(lstrParam);
			    lblnIsFirstField = true;
			}
            // With nothing to set, the method returns without sending any SQL.
            if (!lblnIsFirstField)
                return;

            // Drops the trailing comma: "set [OrgName]=@OrgName," becomes "set
            // [OrgName]=@OrgName".
            lstrSQL.Remove(lstrSQL.Length - 1, 1);

            //begin append where condition
            lstrSQL.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';", CurrentUserInfo.SchoolID);
            // TID is bound as a parameter, while the school value was written into the SQL text
            // just above.
            SqlParameter param = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            param.Value = pEntity.TID;
            lstParams.Add(param);

			if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lstrSQL.ToString(), lstParams.ToArray());
			else
                SQLHelper.ExecuteNonQuery(CommandType.Text, lstrSQL.ToString(), lstParams.ToArray());
        }
        /// <summary>
        /// Convenience form that runs the partial update without a transaction.
        /// </summary>
        public void UpdateNotNull(DALMERO.Entity.MS05_OrganizationInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
        }

		/// <summary>
		/// 从数据库里删除对象
		/// </summary>
		public void Delete(DALMERO.Entity.MS05_OrganizationInfo pEntity)
        {
            // Convenience form that soft-deletes without a transaction.
            Delete(pEntity, null);
        }

        /// <summary>
        /// 从数据库里删除对象，带事务处理
        /// </summary>
        public void Delete(DALMERO.Entity.MS05_OrganizationInfo pEntity, IDbTransaction pTran)
        {
            // A null entity is an ArgumentNullException, and an entity without a key is an
            // ArgumentException.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            if (pEntity.TID == null)
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");

            // Delegates to the key-based overload, which marks the row deleted.
            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 从数据库里删除对象
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
			// A null key returns silently, with no exception and no SQL.
			if (pID==null)
				return;

			//begin auto generat code
            StringBuilder lstrSQL = new StringBuilder();
            // Soft delete: the row stays in the table with IsDelete=1, and the update time comes
            // from the database clock via getdate() rather than DateTime.Now.
            lstrSQL.AppendFormat("update [MS05_Organization] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

			// LastUpdatePersonID is bound as NVarChar here, while Create and Update bind the same
			// column as VarChar.
			SqlParameter[] lstrParams= new SqlParameter[]{
				new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
				new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}
			};

			if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lstrSQL.ToString(), lstrParams);
			else
                SQLHelper.ExecuteNonQuery(CommandType.Text, lstrSQL.ToString(), lstrParams);

			//end auto generate code
		}
		/// <summary>
		/// Unboxes the object key to Guid? before delegating; a non-Guid value throws
		/// InvalidCastException.
		/// </summary>
		void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS05_OrganizationInfo>.Delete(object pID, IDbTransaction pTran)
		{
			Guid? TID=(Guid?)pID;
            Delete(TID, pTran);
		}

		/// <summary>
		/// 从数据库里删除多个对象
		/// </summary>
        public void Delete(DALMERO.Entity.MS05_OrganizationInfo[] pEntities, IDbTransaction pTran)
        {
            // A null element throws before any SQL runs, so none of the batch is deleted; an
            // entity with a null TID is kept and later becomes '' in the IN list.
            Guid?[] lIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                    throw new ArgumentNullException("pEntity");

                lIDs[i] = pEntities[i].TID;
            }
            // All keys are deleted by a single UPDATE statement.
            Delete(lIDs, pTran);
        }

        /// <summary>
        /// 从数据库里删除多个对象
        /// </summary>
        public void Delete(DALMERO.Entity.MS05_OrganizationInfo[] pEntities)
        {
            // Convenience form that runs the batch delete without a transaction.
            Delete(pEntities, null);
        }

        /// <summary>
        /// 从数据库里删除多个对象
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            // Convenience form that runs the key batch delete without a transaction.
            Delete(pIDs, null);
        }

        /// <summary>
        /// 从数据库里删除多个对象
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // The early return also keeps the Substring below from being called with length -1 on
            // an empty builder.
            if (pIDs == null || pIDs.Length==0)
                return;

            // Builds a quoted, comma-separated key list; Guid ToString gives the hyphenated form,
            // and a null Guid? gives an empty string.
            StringBuilder lstrIDs = new StringBuilder();
            foreach (Guid? lID in pIDs)
            {
                // Two keys produce "'k1','k2',"; the Substring below removes the final comma,
                // giving "'k1','k2'".
                lstrIDs.AppendFormat("'{0}',", lID.ToString());
            }

			//begin auto generat code
            StringBuilder lstrSQL = new StringBuilder();
            // Only the keys are written into the text; the person and school values are bound as
            // parameters, and rows of other schools are left untouched.
            lstrSQL.Append("update [MS05_Organization] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + lstrIDs.ToString().Substring(0, lstrIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] lstrParams = new SqlParameter[] {
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType= SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}
                
            };

			if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lstrSQL.ToString(), lstrParams);
			else
                SQLHelper.ExecuteNonQuery(CommandType.Text, lstrSQL.ToString(), lstrParams);

			//end auto generate code
		}
		void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS05_OrganizationInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
			// Cast unboxes each element while ToArray enumerates, so a single non-Guid element
			// throws before any SQL runs.
			Guid?[] lIDs=pIDs.Cast<Guid?>().ToArray();
            Delete(lIDs,  pTran);
        }
		void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS05_OrganizationInfo>.Delete(object[] pIDs)
		{
			// Same conversion as the transactional form, then delegates with no transaction.
			Guid?[] lIDs=pIDs.Cast<Guid?>().ToArray();
            Delete(lIDs, null);
        }

		#endregion
		#region IQueryable接口成员
        /// <summary>
        /// 按照条件进行查找
        /// </summary>
        public DALMERO.Entity.MS05_OrganizationInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            // Only live rows of the current school are searched, with caller conditions and
            // ordering appended after that base filter.
            StringBuilder lstrSQL = new StringBuilder();
            //begin auto generat code
            lstrSQL.AppendFormat("select * from [MS05_Organization] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);
            // The text returned by SQLUtil is appended verbatim after the base filter, followed by
            // the ORDER BY text.
            lstrSQL.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            lstrSQL.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			
			// Rows are read in database order and returned as an array, empty when nothing
			// matches.
			List<DALMERO.Entity.MS05_OrganizationInfo> lstResult = new List<DALMERO.Entity.MS05_OrganizationInfo>();
			using (IDataReader ldr = SQLHelper.ExecuteReader(lstrSQL.ToString()))
			{
				while (ldr.Read())
				{
					DALMERO.Entity.MS05_OrganizationInfo lObj;
					Load(ldr, out lObj);
					lstResult.Add(lObj);
				}
			}
			return lstResult.ToArray();
			//end auto generate code
        }

        /// <summary>
        /// 按照分页条件进行查找
        /// </summary>
        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS05_OrganizationInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            //begin auto generat code
            StringBuilder lstrSQL = new StringBuilder();
            // Three builders: the page query, its ORDER BY list for row_number, and a count query
            // sharing the same filters.
            StringBuilder lstrOrderBy = new StringBuilder();
            StringBuilder lstrCountSQL = new StringBuilder();
            lstrSQL.AppendFormat("select * from [MS05_Organization]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
            // The count query has no paging, so RowCount reflects every matching row rather than
            // just this page.
            lstrCountSQL.AppendFormat("select count(1) from [MS05_Organization]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);

            if (pWhereConditions != null)
            {
                foreach (IWhereCondition lWhereCondition in pWhereConditions)
                {
                    // Each condition is added with "and" to both statements, keeping the page and
                    // the total count filtered alike.
                    lstrSQL.AppendFormat(" and {0}", lWhereCondition.GetExpression());
                    lstrCountSQL.AppendFormat(" and {0}", lWhereCondition.GetExpression());
                }
            }
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy lOrderBy in pOrderBys)
                {
                    // Each field name is bracketed with any "]" doubled: "a]b" becomes "[a]]b]
                    // asc"; a null name gives "[]".
                    lstrOrderBy.AppendFormat("[{0}] {1},", lOrderBy.FieldName == null ? null : lOrderBy.FieldName.Replace("]", "]]"), (lOrderBy.Direction == OrderByDirections.Asc) ? "asc" : "desc");
                }
                // Removes the trailing comma after the last ORDER BY item.
                lstrOrderBy.Remove(lstrOrderBy.Length - 1, 1);
            }
            else
            {
                // Without caller ordering, pages are numbered by TID descending.
                lstrOrderBy.AppendFormat("[TID] desc");
            }
            // Rewrites only the first eight characters, "select *", so the query gains a
            // row_number column ___rn over the chosen order and becomes an inner query.
            lstrSQL.Replace("select *", "select * from (select row_number() over(order by " + lstrOrderBy + ") as ___rn,*", 0, 8);
            // Page indexes start at zero: page size 10 and index 2 give ___rn > 20 and ___rn <=
            // 30, which is rows 21 to 30.
            lstrSQL.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}",pPageSize*pCurrentPageIndex,pPageSize*(pCurrentPageIndex+1));
            
			DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS05_OrganizationInfo> lResult = new DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS05_OrganizationInfo>();
            List<DALMERO.Entity.MS05_OrganizationInfo> lstResult = new List<DALMERO.Entity.MS05_OrganizationInfo>();
            using (IDataReader ldr = SQLHelper.ExecuteReader(lstrSQL.ToString()))
            {
                while (ldr.Read())
                {
                    DALMERO.Entity.MS05_OrganizationInfo lObj;
                    Load(ldr, out lObj);
                    lstResult.Add(lObj);
                }
            }
            // Entities holds only the current page; a page past the end gives an empty array.
            lResult.Entities = lstResult.ToArray();

            // The count runs as a separate statement after the page has been read.
            object lobj= SQLHelper.ExecuteScalar(lstrCountSQL.ToString());
 			
 			//总记录数
			int lintRowCount = Convert.ToInt32(lobj);
			lResult.RowCount = lintRowCount;

			//总页数
			int llngReminder;
			// Rounds up: 25 rows with page size 10 gives 2 with remainder 5, so PageCount becomes
			// 3; a page size of 0 throws DivideByZeroException.
			lResult.PageCount = Math.DivRem(lintRowCount, pPageSize, out llngReminder);
			if (llngReminder > 0)
			    lResult.PageCount++;

			return lResult;
			//end auto generate code
        }

        /// <summary>
        /// Every non-null property of the sample entity becomes an equality condition; SchoolID and
        /// IsDelete are not turned into conditions, because Query already filters on both.
        /// </summary>
        public DALMERO.Entity.MS05_OrganizationInfo[] QueryByEntity(DALMERO.Entity.MS05_OrganizationInfo pQueryEntity,  DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {
            IWhereCondition[] lWhereConditions = GetWhereConditionByEntity(pQueryEntity);

            return Query(lWhereConditions, pOrderBys);
        }

        /// <summary>
        /// Same entity-to-condition step as QueryByEntity, passed on to the paged search.
        /// </summary>
        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS05_OrganizationInfo> PagedQueryByEntity(DALMERO.Entity.MS05_OrganizationInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] lWhereConditions = GetWhereConditionByEntity(pQueryEntity);

            return PagedQuery(lWhereConditions, pOrderBys,  pPageSize, pCurrentPageIndex);
        }
        /// <summary>
        /// Static and stateless; a null sample entity throws NullReferenceException on the first
        /// property access.
        /// </summary>
        public static DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] GetWhereConditionByEntity(DALMERO.Entity.MS05_OrganizationInfo pQueryEntity)
        {
            List<EqualsCondition> lstWheres = new List<EqualsCondition>();
            //begin auto generat code
			if(pQueryEntity.TID!=null)
			{
				// Each condition holds the field name and the typed value; how it becomes SQL is
				// left to EqualsCondition.
				lstWheres.Add(new EqualsCondition(){FieldName="TID",Value=pQueryEntity.TID});
			}
			if(pQueryEntity.CreateDateTime!=null)
			{
				lstWheres.Add(new EqualsCondition(){FieldName="CreateDateTime",Value=pQueryEntity.CreateDateTime});
			}
			if(pQueryEntity.CreatePersonID!=null)
			{
				lstWheres.Add(new EqualsCondition(){FieldName="CreatePersonID",Value=pQueryEntity.CreatePersonID});
			}
			if(pQueryEntity.LastUpdateDateTime!=null)
			{
				lstWheres.Add(new EqualsCondition(){FieldName="LastUpdateDateTime",Value=pQueryEntity.LastUpdateDateTime});
			}
			if(pQueryEntity.LastUpdatePersonID!=null)
			{
				lstWheres.Add(new EqualsCondition(){FieldName="LastUpdatePersonID",Value=pQueryEntity.LastUpdatePersonID});
			}
			if(pQueryEntity.OrgName!=null)
			{
				lstWheres.Add(new EqualsCondition(){FieldName="OrgName",Value=pQueryEntity.OrgName});
			}
			if(pQueryEntity.Level!=null)
			{
				lstWheres.Add(new EqualsCondition(){FieldName="Level",Value=pQueryEntity.Level});
			}
			if(pQueryEntity.ParentID!=null)
			{
				lstWheres.Add(new EqualsCondition(){FieldName="ParentID",Value=pQueryEntity.ParentID});
			}
			if(pQueryEntity.sort!=null)
			{
				lstWheres.Add(new EqualsCondition(){FieldName="sort",Value=pQueryEntity.sort});
			}

			//end auto generate code

            return lstWheres.ToArray();
        }
		#endregion
        
		#region 取得Entity对象
		/// <summary>
		/// 把DataReader里的当前数据加载到MS05_OrganizationInfo对象里
		/// </summary>
		public static void Load(IDataReader pReader, out DALMERO.Entity.MS05_OrganizationInfo pInstance)
		{
			// A fresh entity gets a new PersistenceHandle on which Load is called before any
			// column is copied.
			pInstance = new DALMERO.Entity.MS05_OrganizationInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();

			//begin Load from reader
			if (pReader["TID"] != DBNull.Value) 
			    pInstance.TID=(Guid?)(pReader["TID"]);
			// A DBNull column leaves the property at its default; the casts unbox directly, so a
			// column whose database type differs from the property type throws
			// InvalidCastException.
			if (pReader["SchoolID"] != DBNull.Value) 
			    pInstance.SchoolID=(string)(pReader["SchoolID"]);
			if (pReader["CreateDateTime"] != DBNull.Value) 
			    pInstance.CreateDateTime=(DateTime?)(pReader["CreateDateTime"]);
			if (pReader["CreatePersonID"] != DBNull.Value) 
			    pInstance.CreatePersonID=(string)(pReader["CreatePersonID"]);
			if (pReader["LastUpdateDateTime"] != DBNull.Value) 
			    pInstance.LastUpdateDateTime=(DateTime?)(pReader["LastUpdateDateTime"]);
			if (pReader["LastUpdatePersonID"] != DBNull.Value) 
			    pInstance.LastUpdatePersonID=(string)(pReader["LastUpdatePersonID"]);
			// IsDelete is copied as well, so entities from GetAll(true) show which rows are
			// soft-deleted.
			if (pReader["IsDelete"] != DBNull.Value) 
			    pInstance.IsDelete=(int?)(pReader["IsDelete"]);
			if (pReader["OrgName"] != DBNull.Value) 
			    pInstance.OrgName=(string)(pReader["OrgName"]);
			if (pReader["Level"] != DBNull.Value) 
			    pInstance.Level=(string)(pReader["Level"]);
			if (pReader["ParentID"] != DBNull.Value) 
			    pInstance.ParentID=(string)(pReader["ParentID"]);
			if (pReader["sort"] != DBNull.Value) 
			    pInstance.sort=(int?)(pReader["sort"]);
			//end Load from reader
		}
		#endregion
        #region 手工添加方法
        #region 根据机构TIDS取单据
        /// <summary>
        /// 根据机构TIDS取单据
        /// </summary>
        public MS46_SaleConsultInfo[] QueryByListTID(List<string> listTID)
        {

            #region 部门
            // Builds an optional "and TID in (...)" clause; with an empty list the clause stays
            // empty and all live rows of the school are returned.
            string org = "";
            if (listTID.Count > 0)
            {
                org = org + " and TID in (";
                for (int i = 0; i < listTID.Count; i++)
                {
                    if (i != 0)
                    {
                        org = org + ",";
                    }
                    // Single quotes are doubled, so "a'b" becomes 'a''b'; a null entry becomes ''.
                    org = org + "'" + (listTID[i] == null ? null : listTID[i].Replace("'", "''")) + "'";
                }

                org = org + ")";
            }
            #endregion

            StringBuilder lstrSQL = new StringBuilder();
            // Reads the MS46_SaleConsult table rather than this DAO's table, with the same school
            // and live-row filters.
            lstrSQL.AppendFormat("select * from [MS46_SaleConsult] where [IsDelete]=0 and [SchoolID]='{0}'  {1}", CurrentUserInfo.SchoolID, org);

            List<MS46_SaleConsultInfo> lstResult = new List<MS46_SaleConsultInfo>();
            using (IDataReader ldr = SQLHelper.ExecuteReader(lstrSQL.ToString()))
            {
                while (ldr.Read())
                {
                    MS46_SaleConsultInfo lObj;
                    // Rows are materialized by MS46_SaleConsultDAO's Load, since they belong to
                    // that table.
                    MS46_SaleConsultDAO.Load(ldr, out lObj);
                    lstResult.Add(lObj);
                }
            }
            return lstResult.ToArray();

        }

        #endregion


        #region 增加机构信息
        /// <summary>
        /// Inserts one organization row for every row of the IAS client table whose ClientStatus is
        /// 'on', using each ClientId as SchoolID, so the current school is not used.
        /// </summary>
        public void AddOrgInfo(MS05_OrganizationInfo info)
        {
            StringBuilder sb = new StringBuilder();
            string pater = "";
            // An empty or null ParentID becomes SQL null; otherwise the value is written in
            // quotes.
            if (string.IsNullOrEmpty(info.ParentID))
            {
                pater = " null as ParentID";
            }
            else
            {
                pater =" '"+ info.ParentID + "' as ParentID";
            }
            // Each inserted row gets a new key from NEWID(), database-clock timestamps and the
            // current PersonID as both creator and updater; OrgName is quoted, while Level and
            // sort are written bare into the select list.
            sb.AppendFormat("\r\n                insert into MS05_Organization" +
                "\r\n                select NEWID(),t.SchoolID,GETDATE(),'{4}',GETDATE(),'{4}',0" +
                "\r\n\t                ,t.OrgName,t.Level,t.ParentID,t.sort " +
                "\r\n                from (" +
                "\r\n\t                select  a.ClientId as SchoolID,c.* from IAS.dbo.Fenvobex_Client as a " +
                "\r\n\t                cross join (" +
                "\r\n\t\t                select '{0}' as OrgName,{1} as Level,{2},{3} as sort" +
                "\r\n\t                ) as c" +
                "\r\n\t                where a.ClientStatus='on'  " +
                "\r\n                ) as t " +
                "\r\n            ", info.OrgName, info.Level, pater, info.sort, CurrentUserInfo.PersonID);
            // Runs without a transaction or parameters, as one statement.
            SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString());
        }
        #endregion

        #region 修改机构信息
        
        /// <summary>
        /// Updates only OrgName, Level and ParentID that are not empty; sort and the audit columns
        /// are not changed by this method.
        /// </summary>
        public void UpdateOrgInfo(MS05_OrganizationInfo info)
        {
            string pater = "";
            if (string.IsNullOrEmpty(info.ParentID))
            {
                pater = " null as ParentID";
            }
            else
            {
                pater =" '"+ info.ParentID + "' as ParentID";
            }
            string str = "";
            str = str+@"update MS05_Organization set";
            // An empty or null value leaves that column unchanged, unlike UpdateNotNull, where an
            // empty string is written.
            if (!string.IsNullOrEmpty(info.OrgName))
            {
                str = str + " OrgName ='"+info.OrgName + "',";
            }
            if (!string.IsNullOrEmpty(info.Level))
            {
                str = str + " Level ='" + info.Level + "',";
            }
            if (!string.IsNullOrEmpty(info.ParentID))
            {
                str = str + " ParentID ='" + info.ParentID + "',";
            }
            // TrimEnd removes the comma after the last SET item: "set OrgName ='x', Level ='1',"
            // becomes "set OrgName ='x', Level ='1'".
            str = str.TrimEnd(',') + " where TID=@TID and SchoolID=@SchoolID";
            // Key and school are bound as parameters, so only the current school's row with this
            // TID can change.
            SQLHelper.ExecuteNonQuery(CommandType.Text, str, new SqlParameter("@TID", SqlDbType.UniqueIdentifier) { Value = info.TID }, new SqlParameter("@SchoolID", SqlDbType.VarChar, 50) { Value = CurrentUserInfo.SchoolID });
        }
        #endregion
        #endregion
    }
}
