/*
 * Reads and writes rows of the TS72_04_ExamDetail_WordAudio table, each tying a DetailID to an
 * AudioUrl and a sort value. Every statement is limited to the current user's SchoolID, and the
 * writes also stamp that user's id and the time onto the row. Rows are never physically removed:
 * delete sets IsDelete to 1, and every read other than GetAll(true) filters on IsDelete=0. Writes
 * run through SQLHelper, either inside the caller's transaction or on their own. Reads stream a
 * SqlDataReader through the static Load method to build one entity per row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
namespace DALMERO.DAL
{
	/// <summary>
	/// Object:TS72_04_ExamDetail_WordAudioDAO.
	/// </summary>
	public class TS72_04_ExamDetail_WordAudioDAO:BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS72_04_ExamDetail_WordAudioInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS72_04_ExamDetail_WordAudioInfo>
    {

        /// <summary>
        /// Construct with user info.
        /// </summary>
		public TS72_04_ExamDetail_WordAudioDAO(WSUserInfo pUserInfo):base(pUserInfo){}

        /// <summary>
        /// Escape a value that is written into a SQL string literal.
        /// </summary>
        private static string EscapeSqlValue(string pValue)
        {
            // Doubles each single quote so the value can sit inside a '...' literal; for example
            // a'b becomes a''b. Null passes through as null.
            return pValue == null ? null : pValue.Replace("'", "''");
        }

        /// <summary>
        /// Escape a name that is written into a bracketed SQL identifier.
        /// </summary>
        private static string EscapeSqlIdentifier(string pName)
        {
            // Doubles each closing bracket so a name can sit inside [...]; for example x]y becomes
            // x]]y. Null passes through as null.
            return pName == null ? null : pName.Replace("]", "]]");
        }
		
        #region ICRUDable Members
        /// <summary>
        /// Create a record.
        /// </summary>
        /// <param name="pEntity">Entity object.</param>
        public void Create(TS72_04_ExamDetail_WordAudioInfo pEntity)
        {
            Create(pEntity, null);
        }
        /// <summary>
        /// Create a record with transaction.
        /// </summary>
        /// <param name="pEntity">Entity object.</param>
        /// <param name="pTran">Transaction object.</param>
        public void Create(TS72_04_ExamDetail_WordAudioInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
	            throw new ArgumentNullException("pEntity");
            }

            // The school, creator, updater and both timestamps are always overwritten from the
            // current user and the local clock, so any values the caller set are discarded and the
            // passed entity is changed in place.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = System.DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // New rows always start as not deleted, so they are visible to GetByID, GetAll() and
            // Query.
            pEntity.IsDelete = 0;

            StringBuilder strSql=new StringBuilder();	
			strSql.Append("insert into [TS72_04_ExamDetail_WordAudio](");			
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[DetailID],[AudioUrl],[sort])");		
			strSql.Append(" values (");						
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@DetailID,@AudioUrl,@sort);"); 
            // The SQL placeholders are matched by name, but the index-based Value assignments
            // below depend on this array's order, so a new column must be added at the same
            // position in both places.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@DetailID", SqlDbType.VarChar,50),
					new SqlParameter("@AudioUrl", SqlDbType.VarChar,150),
					new SqlParameter("@sort", SqlDbType.Int,4)};
			// TID is not generated here, so the caller must set the key before calling Create.
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.DetailID;
			parameters[8].Value = pEntity.AudioUrl;
			parameters[9].Value = pEntity.sort;

            // The transaction is cast to SqlTransaction, so a transaction from another ADO.NET
            // provider throws InvalidCastException before any SQL runs.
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
        /// Get entity by ID.
        /// </summary>
        /// <param name="pID">ID.</param>
        /// <returns>Entity</returns>
        public TS72_04_ExamDetail_WordAudioInfo GetByID(Guid? pID)
        {         
            // A null id returns null without touching the database.
            if (pID == null)
            {
                return null;
            }

            string ___ID= pID.ToString();

            StringBuilder strSql=new StringBuilder();
            // The Guid text is written straight into the literal. The school filter and IsDelete=0
            // mean a row that is soft-deleted or belongs to another school comes back as null,
            // just like a missing row.
            strSql.AppendFormat("select * from [TS72_04_ExamDetail_WordAudio] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",___ID,EscapeSqlValue(this.CurrentUserInfo.SchoolID));
            TS72_04_ExamDetail_WordAudioInfo entity=null;
            using (SqlDataReader reader=this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is loaded; the break stops the read even if more rows match.
                while (reader.Read())
                {
                    TS72_04_ExamDetail_WordAudioDAO.Load(reader, out entity);
                    break;
                }
            }
            return entity;
        }
        TS72_04_ExamDetail_WordAudioInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS72_04_ExamDetail_WordAudioInfo>.GetByID(object pID)
        {
            // Unboxes the object key. A boxed Guid or null works, and null gives a null result;
            // any other type throws InvalidCastException.
            Guid? pid2 = (Guid?)pID;
            return GetByID(pid2);
        }
        /// <summary>
        /// Get all entities.
        /// </summary>
        /// <param name="pIncludeDeleted">Set true to let the result include the entity that has been deleted.</param>
        /// <returns>List entity.</returns>
        public TS72_04_ExamDetail_WordAudioInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql=new StringBuilder();
            // The 1=1 keeps both branches in the same where ... and SchoolID shape; only the
            // IsDelete filter differs.
            if(pIncludeDeleted){
                 strSql.AppendFormat("select * from [TS72_04_ExamDetail_WordAudio] where 1=1  and SchoolID='{0}'",EscapeSqlValue(this.CurrentUserInfo.SchoolID));
            }
            else
            {
                strSql.AppendFormat("select * from [TS72_04_ExamDetail_WordAudio] where IsDelete=0  and SchoolID='{0}'",EscapeSqlValue(this.CurrentUserInfo.SchoolID));
            }
            System.Collections.Generic.List<TS72_04_ExamDetail_WordAudioInfo> list = new System.Collections.Generic.List<TS72_04_ExamDetail_WordAudioInfo>();
            using (SqlDataReader reader=this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while(reader.Read())
               {
					TS72_04_ExamDetail_WordAudioInfo entity;
                    TS72_04_ExamDetail_WordAudioDAO.Load(reader, out entity);
                    list.Add(entity);
               }
            }   
            return list.ToArray();
        }
        /// <summary>
        /// Get all entities.
        /// </summary>
        /// <returns>Entity list.</returns>
        public TS72_04_ExamDetail_WordAudioInfo[] GetAll(){
           // Excludes soft-deleted rows.
           return  GetAll(false);
           
        }
        /// <summary>
        /// Update a entity.
        /// </summary>
        /// <param name="pEntity">Entity object.</param>
        public  void Update(TS72_04_ExamDetail_WordAudioInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // The entity's SchoolID is reset to the current user's school, so the where clause can
            // only match rows of that school. An update that matches no row raises no error
            // because the affected count is ignored.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            StringBuilder strSql=new StringBuilder();
            strSql.Append("update [TS72_04_ExamDetail_WordAudio] set ");
            // Only these five columns change. The creation fields, SchoolID and IsDelete stay as
            // stored, so Update cannot restore a soft-deleted row.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[DetailID]=@DetailID,[AudioUrl]=@AudioUrl,[sort]=@sort");
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@DetailID", SqlDbType.VarChar,50),
					new SqlParameter("@AudioUrl", SqlDbType.VarChar,150),
					new SqlParameter("@sort", SqlDbType.Int,4),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.DetailID;
			parameters[3].Value = pEntity.AudioUrl;
			parameters[4].Value = pEntity.sort;
			parameters[5].Value = pEntity.TID;
			parameters[6].Value = pEntity.SchoolID;

            if (pTran != null)
            {
                 this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                 this.SQLHelper.ExecuteNonQuery( CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// Update a entity.
        /// </summary>
        /// <param name="pEntity">Entity object.</param>
        public  void Update(TS72_04_ExamDetail_WordAudioInfo pEntity)
        {
            Update(pEntity,null);
        }

        /// <summary>
        /// 更新非NULL属性值的字段。
        /// <remarks>
        ///  对于引用类型的属性，如果其值为NULL 则忽略该字段
        /// </remarks>
        /// </summary>
        /// <param name="pEntity">Entity object.</param>
        public void UpdateNotNull(TS72_04_ExamDetail_WordAudioInfo pEntity, IDbTransaction pTran)
        {
	        if (pEntity == null)
	        {
		        throw new ArgumentNullException("pEntity");
	        }

	        // The audit fields are stamped before the null checks below, so LastUpdateDateTime is
	        // always written along with whichever other properties are non-null.
	        pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
	        pEntity.LastUpdateDateTime = System.DateTime.Now;
	        pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            bool oFlag = false;
            List<SqlParameter> listSqlParams = new List<SqlParameter>();
            StringBuilder strSql=new StringBuilder();
            strSql.Append("update [TS72_04_ExamDetail_WordAudio] set ");

	            // Each included column is appended with a trailing comma and gets a matching
	            // parameter; a null property leaves its column untouched rather than setting it to
	            // NULL.
	            if (pEntity.LastUpdateDateTime != null)
	            {
		            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
		            SqlParameter param = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
		            param.Value = pEntity.LastUpdateDateTime;
                    listSqlParams.Add(param);
		            oFlag = true;
	            }
	            if (pEntity.LastUpdatePersonID != null)
	            {
		            strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
		            SqlParameter param = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
		            param.Value = pEntity.LastUpdatePersonID;
                    listSqlParams.Add(param);
		            oFlag = true;
	            }
	            if (pEntity.DetailID != null)
	            {
		            strSql.Append("[DetailID]=@DetailID,");
		            SqlParameter param = new SqlParameter("@DetailID", SqlDbType.VarChar,50);
		            param.Value = pEntity.DetailID;
                    listSqlParams.Add(param);
		            oFlag = true;
	            }
	            if (pEntity.AudioUrl != null)
	            {
		            strSql.Append("[AudioUrl]=@AudioUrl,");
		            SqlParameter param = new SqlParameter("@AudioUrl", SqlDbType.VarChar,150);
		            param.Value = pEntity.AudioUrl;
                    listSqlParams.Add(param);
		            oFlag = true;
	            }
	            if (pEntity.sort != null)
	            {
		            strSql.Append("[sort]=@sort,");
		            SqlParameter param = new SqlParameter("@sort", SqlDbType.Int,4);
		            param.Value = pEntity.sort;
                    listSqlParams.Add(param);
		            oFlag = true;
	            }

	        if (!oFlag)
	        {
		        return;
	        }

	        // Drops the final comma. For example, "set
	        // [LastUpdateDateTime]=@LastUpdateDateTime,[sort]=@sort," becomes "... [sort]=@sort"
	        // before the where clause is added.
	        strSql.Remove(strSql.Length-1, 1);
            // Here SchoolID is written into the SQL as an escaped literal instead of a parameter,
            // and only @TID is bound.
            strSql.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';",EscapeSqlValue(this.CurrentUserInfo.SchoolID));
            SqlParameter param2 = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            param2.Value = pEntity.TID;
            listSqlParams.Add(param2);

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),listSqlParams.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(),listSqlParams.ToArray());
	        }
        }

        /// <summary>
        /// 更新非NULL属性值的字段。
        /// <remarks>
        ///  对于引用类型的属性，如果其值为NULL 则忽略该字段
        /// </remarks>
        /// </summary>
        /// <param name="pEntity">Entity object.</param>
        public  void UpdateNotNull(TS72_04_ExamDetail_WordAudioInfo pEntity)
        {
            UpdateNotNull(pEntity,null);
        }
        /// <summary>
        /// Delete a entity.
        /// </summary>
        /// <param name="pEntity">Entity</param>
        public  void Delete(TS72_04_ExamDetail_WordAudioInfo pEntity)
        {
	        Delete(pEntity,null);
        }
        /// <summary>
        /// Delete a entity.
        /// </summary>
        /// <param name="pEntity">Entity</param>
        public  void Delete(TS72_04_ExamDetail_WordAudioInfo pEntity,IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // A null key throws here, while Delete(Guid?, IDbTransaction) silently ignores a null
            // id.
            if (pEntity.TID ==null)
            {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
	        Delete(pEntity.TID,pTran);
        }
        /// <summary>
        /// Delete by id.
        /// </summary>
        /// <param name="pID">对象主键</param>
        public  void Delete(Guid? pID,IDbTransaction pTran)
        {
            // A null id is a no-op: no SQL runs and no error is raised.
            if (pID == null)
            {
                return;
            }

            StringBuilder strSql = new StringBuilder();
            // This is a soft delete. The row stays in the table with IsDelete=1 and the database
            // server's getdate() as the update time, unlike Create and Update, which use the
            // application's DateTime.Now.
            strSql.AppendFormat("update [TS72_04_ExamDetail_WordAudio] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters ={
new SqlParameter() {ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID},
new SqlParameter() {ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=this.CurrentUserInfo.SchoolID},
new SqlParameter() {ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}};
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS72_04_ExamDetail_WordAudioInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? pid2 = (Guid?)pID;
            Delete(pid2, pTran);
        }
        /// <summary>
        /// 批量删除。
        /// </summary>
        /// <param name="pEntities">Entities.</param>        
        public void Delete(TS72_04_ExamDetail_WordAudioInfo[] pEntities,IDbTransaction pTran)
        {
            // Keys are copied in order. A null entity throws before any SQL runs, so nothing is
            // deleted from a batch containing one.
            Guid?[] pkId=new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length;i++ )
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                pkId[i] = pEntities[i].TID;
            }


            // All keys go into one statement, so the batch is marked deleted together or not at
            // all.
            this.Delete(pkId,pTran);
        }

        /// <summary>
        /// 批量删除。
        /// </summary>
        /// <param name="pEntities">Entities.</param>        
        public void Delete(TS72_04_ExamDetail_WordAudioInfo[] pEntities)
        {
            Delete(pEntities,null);
        }
        /// <summary>
        /// 批量删除。
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs,null);
        }
        /// <summary>
        /// 批量删除。
        /// </summary>
        public void Delete(Guid?[] pIDs,IDbTransaction pTran)
        {
            // A null or empty array is a no-op, which also stops the comma trimming below from
            // running on an empty string.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            StringBuilder id = new StringBuilder();
            foreach (Guid? pID in pIDs)
            {
                 // Each key becomes a quoted literal followed by a comma; two ids give 'g1','g2',
                 // for example.
                 id.AppendFormat("'{0}',", pID.ToString()); 
            }
            StringBuilder strSql = new StringBuilder();
            // Substring drops the trailing comma, so the example becomes [TID] in ('g1','g2'). The
            // school parameter still limits the update to the current school's rows.
            strSql.Append(("update [TS72_04_ExamDetail_WordAudio] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ")
            +"where [TID] in ("+id.ToString().Substring(0,id.ToString().Length-1)+") and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters ={
new SqlParameter() {ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID},
new SqlParameter() {ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=this.CurrentUserInfo.SchoolID}};
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS72_04_ExamDetail_WordAudioInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast unboxes each element to Guid?. Any element that is not a Guid or null throws
            // InvalidCastException while the array is built, before any SQL runs.
            Guid?[] pid3 = pIDs.Cast<Guid?>().ToArray();
            Delete(pid3, pTran);
        }
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS72_04_ExamDetail_WordAudioInfo>.Delete(object[] pIDs)
        {
            Guid?[] pid2 = pIDs.Cast<Guid?>().ToArray();
            Delete(pid2, null);
        }
        #endregion
        #region IQueryable Members

        public TS72_04_ExamDetail_WordAudioInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            // Every query starts with the not-deleted and current-school filters, so the caller's
            // conditions can only narrow this set.
            string str_Where = @" where [IsDelete]=0 and [SchoolID]='{0}' ";
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("select * from [TS72_04_ExamDetail_WordAudio]" + str_Where,EscapeSqlValue(this.CurrentUserInfo.SchoolID));

            // The generated condition text and order-by text are appended directly after the fixed
            // where clause.
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<TS72_04_ExamDetail_WordAudioInfo> list = new List<TS72_04_ExamDetail_WordAudioInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS72_04_ExamDetail_WordAudioInfo entity;
                    TS72_04_ExamDetail_WordAudioDAO.Load(reader, out entity);
                    list.Add(entity);
                }
            }
            return list.ToArray();
        }
        /// <summary>
        /// 分页查询。
        /// </summary>
        /// <param name="pWhereConditions">查询条件。</param>
        /// <param name="pOrderBys">排序。</param>
        /// <param name="pPageSize">每页的行数。</param>
        /// <param name="pCurrentPageIndex">当前页，值从 0 开始。</param>
        public PagedQueryResult<TS72_04_ExamDetail_WordAudioInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            #region sql
            string str_Where = @" where [IsDelete]=0 and [SchoolID]='{0}' ";
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSqlCount = new StringBuilder(string.Format("select count(1) from [TS72_04_ExamDetail_WordAudio]" + str_Where,EscapeSqlValue(this.CurrentUserInfo.SchoolID)));

            #region order by

            StringBuilder strOrderBy = new StringBuilder();
            // Each OrderBy becomes [Field] asc or desc, joined by commas. The last comma is then
            // removed, so two fields give [sort] asc,[TID] desc.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy orderBy in pOrderBys)
                {
                    strOrderBy.AppendFormat("[{0}] {1},", EscapeSqlIdentifier(orderBy.FieldName), orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                strOrderBy.Remove(strOrderBy.Length - 1, 1);
            }
            else
            {
                    // ROW_NUMBER needs an order, so [TID] desc is used when the caller gives none.
                    strOrderBy.Append("[TID] desc");
            }
            #endregion

            // The inner select numbers the filtered rows as ___rn in the requested order, and the
            // outer select cuts one page out of them.
            strSql.AppendFormat("select * from (select ROW_NUMBER() over(order by {1}) as ___rn,* from [TS72_04_ExamDetail_WordAudio]" + str_Where,
                                EscapeSqlValue(this.CurrentUserInfo.SchoolID), strOrderBy.ToString());


	            #region where在count中
	            // Each condition is appended to both the inner page query and the count query, so
	            // RowCount and PageCount describe the same filtered set as the page. These appends
	            // must come before the closing parenthesis added next.
	            if(pWhereConditions!=null)
	            {
	                 foreach(IWhereCondition wc in  pWhereConditions){
					    strSql.AppendFormat(" and {0}", wc.GetExpression());
					    strSqlCount.AppendFormat(" and {0}", wc.GetExpression());
				    }
	            }

	            #endregion

            // Page index is zero-based. With page size 10 and index 2 this keeps rows where ___rn
            // > 20 and ___rn <= 30, that is rows 21 to 30, ordered by ___rn.
            strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            #endregion


            #region query
            PagedQueryResult<TS72_04_ExamDetail_WordAudioInfo> oPagedQueryResult = new PagedQueryResult<TS72_04_ExamDetail_WordAudioInfo>();
            List<TS72_04_ExamDetail_WordAudioInfo> list = new List<TS72_04_ExamDetail_WordAudioInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS72_04_ExamDetail_WordAudioInfo entity;
                    TS72_04_ExamDetail_WordAudioDAO.Load(reader, out entity);
                    list.Add(entity);
                }
            }
            oPagedQueryResult.Entities = list.ToArray();

            // The count runs as a separate statement after the page is read, so the two results
            // are not taken from one snapshot.
            int oRowCount = System.Convert.ToInt32(this.SQLHelper.ExecuteScalar(strSqlCount.ToString()));
            oPagedQueryResult.RowCount = oRowCount;
            int rest = 0;
            // Ceiling division: 25 rows at 10 per page gives 2 with remainder 5, which raises
            // PageCount to 3. The page size must be non-zero, or DivRem throws
            // DivideByZeroException after the page query has already run.
            oPagedQueryResult.PageCount = System.Math.DivRem(oRowCount, pPageSize, out rest);
            if (rest > 0)
            {
                oPagedQueryResult.PageCount++;
            }
            #endregion

            return oPagedQueryResult;
        }
        public TS72_04_ExamDetail_WordAudioInfo[] QueryByEntity(TS72_04_ExamDetail_WordAudioInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Turns the sample entity's non-null properties into equality conditions, then runs an
            // ordinary Query.
            IWhereCondition[] oWheres = GetWhereConditionByEntity(pQueryEntity);
            return Query(oWheres, pOrderBys);
        }
        public PagedQueryResult<TS72_04_ExamDetail_WordAudioInfo> PagedQueryByEntity(TS72_04_ExamDetail_WordAudioInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] oWheres = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(oWheres, pOrderBys, pPageSize, pCurrentPageIndex);
        }
      
        public static IWhereCondition[] GetWhereConditionByEntity(TS72_04_ExamDetail_WordAudioInfo pQueryEntity)
        {
            List<EqualsCondition> oWheres = new List<EqualsCondition>();
            // Adds one equality condition per non-null property. SchoolID and IsDelete are left
            // out because Query and PagedQuery already add them from the current user.
            if (pQueryEntity.TID != null)
            {
                oWheres.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                oWheres.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                oWheres.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                oWheres.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                oWheres.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.DetailID != null)
            {
                oWheres.Add(new EqualsCondition() { FieldName = "DetailID", Value = pQueryEntity.DetailID });
            }
            if (pQueryEntity.AudioUrl != null)
            {
                oWheres.Add(new EqualsCondition() { FieldName = "AudioUrl", Value = pQueryEntity.AudioUrl });
            }
            if (pQueryEntity.sort != null)
            {
                oWheres.Add(new EqualsCondition() { FieldName = "sort", Value = pQueryEntity.sort });
            }
            return oWheres.ToArray();
        }
        #endregion

        #region Load
	    public static void Load(IDataReader pReader, out TS72_04_ExamDetail_WordAudioInfo pInstance)
	    {
		    // Builds a fresh entity for the current reader row and calls Load on a new
		    // PersistenceHandle before any field is copied.
		    pInstance = new TS72_04_ExamDetail_WordAudioInfo();
		    pInstance.PersistenceHandle = new PersistenceHandle();
		    pInstance.PersistenceHandle.Load();

               
            // Each column is looked up by its FN_ name; a DBNull value is skipped, so that
            // property keeps its default. The casts expect the column types the insert uses:
            // uniqueidentifier, datetime, int and strings.
            if( pReader[ TS72_04_ExamDetail_WordAudioInfo.FN_TID]!=DBNull.Value)	{
   		        pInstance.TID = (Guid?)pReader[TS72_04_ExamDetail_WordAudioInfo.FN_TID]; 
            }
            if( pReader[ TS72_04_ExamDetail_WordAudioInfo.FN_SchoolID]!=DBNull.Value)	{
   		        pInstance.SchoolID = (string)pReader[TS72_04_ExamDetail_WordAudioInfo.FN_SchoolID]; 
            }
            if( pReader[ TS72_04_ExamDetail_WordAudioInfo.FN_CreateDateTime]!=DBNull.Value)	{
   		        pInstance.CreateDateTime = (DateTime?)pReader[TS72_04_ExamDetail_WordAudioInfo.FN_CreateDateTime]; 
            }
            if( pReader[ TS72_04_ExamDetail_WordAudioInfo.FN_CreatePersonID]!=DBNull.Value)	{
   		        pInstance.CreatePersonID = (string)pReader[TS72_04_ExamDetail_WordAudioInfo.FN_CreatePersonID]; 
            }
            if( pReader[ TS72_04_ExamDetail_WordAudioInfo.FN_LastUpdateDateTime]!=DBNull.Value)	{
   		        pInstance.LastUpdateDateTime = (DateTime?)pReader[TS72_04_ExamDetail_WordAudioInfo.FN_LastUpdateDateTime]; 
            }
            if( pReader[ TS72_04_ExamDetail_WordAudioInfo.FN_LastUpdatePersonID]!=DBNull.Value)	{
   		        pInstance.LastUpdatePersonID = (string)pReader[TS72_04_ExamDetail_WordAudioInfo.FN_LastUpdatePersonID]; 
            }
            if( pReader[ TS72_04_ExamDetail_WordAudioInfo.FN_IsDelete]!=DBNull.Value)	{
   		        pInstance.IsDelete = (int?)pReader[TS72_04_ExamDetail_WordAudioInfo.FN_IsDelete]; 
            }
            if( pReader[ TS72_04_ExamDetail_WordAudioInfo.FN_DetailID]!=DBNull.Value)	{
   		        pInstance.DetailID = (string)pReader[TS72_04_ExamDetail_WordAudioInfo.FN_DetailID]; 
            }
            if( pReader[ TS72_04_ExamDetail_WordAudioInfo.FN_AudioUrl]!=DBNull.Value)	{
   		        pInstance.AudioUrl = (string)pReader[TS72_04_ExamDetail_WordAudioInfo.FN_AudioUrl]; 
            }
            if( pReader[ TS72_04_ExamDetail_WordAudioInfo.FN_sort]!=DBNull.Value)	{
   		        pInstance.sort = (int?)pReader[TS72_04_ExamDetail_WordAudioInfo.FN_sort]; 
            }        
	    }
    #endregion
    }
}
