/*
 * Reads and writes TS02_PersonPhoto rows, each a person ID and photo URL, scoped to the current
 * user's school. Every write forces SchoolID and the audit columns from CurrentUserInfo. Deletes
 * are soft: they set IsDelete to 1, and every read except GetAll(true) filters on IsDelete=0 and
 * the current SchoolID. Each write takes an optional transaction, and the overloads without one
 * pass null so the command runs on its own. Rows read back go through the static Load, which turns
 * each reader row into an entity. Query and PagedQuery either take conditions directly or get them
 * from an example entity via GetWhereConditionByEntity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;


namespace DALMERO.DAL
{
    /// <summary>
    /// TS02_PersonPhoto数据库访问类
    /// </summary>
    public class TS02_PersonPhotoDAO : BaseWSDAO, ICRUDable< TS02_PersonPhotoInfo >, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS02_PersonPhotoInfo>
    {
        #region 构造器

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="pUserInfo"></param>
        public TS02_PersonPhotoDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }
		
		#endregion

        

        #region ICreatable接口实现

        /// <summary>
        /// 增加一条新的记录。此方法会将pEntity的主键属性设置成新创建的记录的主键值。
        /// </summary>
        /// <param name="pEntity"></param>
        public void Create(TS02_PersonPhotoInfo pEntity)
        {
            // Passes a null transaction, so the insert runs on its own outside any transaction.
            this.Create(pEntity, null);
        }

        /// <summary>
        /// 在事务中增加一条新的记录。此方法会将pEntity的主键属性设置成新创建的记录的主键值。
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void Create(TS02_PersonPhotoInfo pEntity, IDbTransaction pTran)
        {
            // A null entity is rejected before any of its properties are overwritten.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            //强制设置公共属性
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            // Values the caller set here are discarded. CreateDateTime and LastUpdateDateTime each
            // read the clock separately, so they can differ by a few ticks.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // New rows start as not deleted, so the reads below, which filter on IsDelete=0, can
            // see them at once.
            pEntity.IsDelete = 0;

            // Column list and value list must stay in the same order; a column added to one needs
            // a matching entry in the other and in insertParams.
            StringBuilder insertSql = new StringBuilder();
            insertSql.Append("insert into [TS02_PersonPhoto](");
            insertSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[PhotoUrl])");
            insertSql.Append(" values (");
            insertSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@PhotoUrl);");
           

            // Parameters are filled by array index below, so the order here must match the index
            // assignments that follow.
            SqlParameter[] insertParams = new SqlParameter[]{
					new SqlParameter("@TID",SqlDbType.UniqueIdentifier, 16),
					new SqlParameter("@SchoolID",SqlDbType.VarChar, 50),
					new SqlParameter("@CreateDateTime",SqlDbType.DateTime, 8),
					new SqlParameter("@CreatePersonID",SqlDbType.VarChar, 50),
					new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime, 8),
					new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar, 50),
					new SqlParameter("@IsDelete",SqlDbType.Int, 4),
					new SqlParameter("@PersonID",SqlDbType.VarChar, 50),
					new SqlParameter("@PhotoUrl",SqlDbType.VarChar, 250)};
            // A key is made here only when the caller gave none; a caller-supplied TID is inserted
            // unchanged. Either way the entity holds the key the row was stored under.
            if (pEntity.TID == null)
            {
                pEntity.TID = Guid.NewGuid();
            }
            // Indexes 0 to 8 follow the array order above: index 0 is @TID and index 8 is
            // @PhotoUrl.
            insertParams[0].Value = pEntity.TID;
            insertParams[1].Value = pEntity.SchoolID;
            insertParams[2].Value = pEntity.CreateDateTime;
            insertParams[3].Value = pEntity.CreatePersonID;
            insertParams[4].Value = pEntity.LastUpdateDateTime;
            insertParams[5].Value = pEntity.LastUpdatePersonID;
            insertParams[6].Value = pEntity.IsDelete;
            insertParams[7].Value = pEntity.PersonID;
            insertParams[8].Value = pEntity.PhotoUrl;
            // The transaction is cast to SqlTransaction, so an IDbTransaction of another provider
            // fails with InvalidCastException before anything runs.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, insertSql.ToString(), insertParams);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, insertSql.ToString(), insertParams);
            }
        }

         #endregion

        #region IRetrievable接口实现

        /// <summary>
		/// 根据主键获取记录，如果没有找到记录，返回null。
		/// </summary>
		public TS02_PersonPhotoInfo GetByID(Guid? pID)
        {
			// A null key returns null without touching the database.
			if (pID == null)
			{
				return null;
			}
			string id = pID.ToString();
            StringBuilder cmdText = new StringBuilder();
            // The Guid text is inlined into the quoted literal, and SchoolID goes through
            // EscapeSqlValue. A record of another school, or one already soft-deleted, reads as
            // not found.
            cmdText.AppendFormat("select * from [TS02_PersonPhoto] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id, EscapeSqlValue(this.CurrentUserInfo.SchoolID));
			TS02_PersonPhotoInfo re = null;
            using (SqlDataReader rdr = this.SQLHelper.ExecuteReader(cmdText.ToString()))
            {
				// Only the first row is loaded; the loop exits after one pass, and with no rows re
				// stays null.
				while (rdr.Read())
				{            
					TS02_PersonPhotoDAO.Load(rdr, out re);
					break;                
				}
            }
            return re;
        }

		 /// <summary>
		 /// Interface form of GetByID. Passing null gives null, a boxed Guid is converted, and any
		 /// other type throws InvalidCastException from the cast.
		 /// </summary>
		 TS02_PersonPhotoInfo ICRUDable<TS02_PersonPhotoInfo>.GetByID(object pID)
		{
			Guid? tpId = (Guid?)pID;
            return this.GetByID(tpId);
		}


        /// <summary>
        /// 获取全部记录。
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已被逻辑删除的记录。true：包含。false：不包含。</param>
        public TS02_PersonPhotoInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder cmdText = new StringBuilder();
            // With true, only the school filter applies, so soft-deleted rows (IsDelete=1) are
            // returned too.
            if (pIncludeDeleted)
            {
                cmdText.AppendFormat("select * from [TS02_PersonPhoto] where 1=1  and SchoolID='{0}'", EscapeSqlValue(this.CurrentUserInfo.SchoolID));
            }
            else
            {
                cmdText.AppendFormat("select * from [TS02_PersonPhoto] where IsDelete=0  and SchoolID='{0}'", EscapeSqlValue(this.CurrentUserInfo.SchoolID));
            }
            List<TS02_PersonPhotoInfo> vList = new List<TS02_PersonPhotoInfo>();

            using (SqlDataReader rdr = this.SQLHelper.ExecuteReader(cmdText.ToString()))
            {
                while (rdr.Read())
                {
                    TS02_PersonPhotoInfo entity;
                    TS02_PersonPhotoDAO.Load(rdr, out entity);
                    vList.Add(entity);
                }
            }
            // Returns an empty array, not null, when no row matches.
            return vList.ToArray();
        }

        /// <summary>
        /// 获取全部记录。
        /// </summary>
        public TS02_PersonPhotoInfo[] GetAll()
        {
            // The parameterless form excludes soft-deleted rows.
            return GetAll(false);
        }

        #endregion
       
       

        #region IUpdatable接口实现

        /// <summary>
		/// 在事务中更新整个实体（实体的主键属性不为null），无返回值。
		/// </summary>
		public void Update(TS02_PersonPhotoInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // SchoolID is overwritten from the current user, and the WHERE clause uses it. A TID
            // that belongs to another school matches no row, and since the affected count is
            // ignored, no error is raised.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            
            
            StringBuilder updateSql = new StringBuilder();
            updateSql.Append("update [TS02_PersonPhoto] set ");
            // Only these four columns change; SchoolID, CreateDateTime, CreatePersonID and
            // IsDelete keep their stored values. Null PersonID or PhotoUrl values are written as
            // given.
            updateSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[PhotoUrl]=@PhotoUrl");
            updateSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Filled by index below; indexes 4 and 5 feed the WHERE clause.
            SqlParameter[] updateParams = new SqlParameter[]{  
					new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime, 8),
					new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar, 50),
					new SqlParameter("@PersonID",SqlDbType.VarChar, 50),
					new SqlParameter("@PhotoUrl",SqlDbType.VarChar, 250),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar, 50)};
            updateParams[0].Value = pEntity.LastUpdateDateTime;
            updateParams[1].Value = pEntity.LastUpdatePersonID;
            updateParams[2].Value = pEntity.PersonID;
            updateParams[3].Value = pEntity.PhotoUrl;
            updateParams[4].Value = pEntity.TID;
            updateParams[5].Value = pEntity.SchoolID;
           
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, updateSql.ToString(), updateParams);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, updateSql.ToString(), updateParams);
            }
        }

        /// <summary>
        /// 更新整个实体（实体的主键属性不为null），无返回值。
        /// </summary>
        public void Update(TS02_PersonPhotoInfo pEntity)
        {
            // Same update without a transaction.
            this.Update(pEntity, null);
        }

        /// <summary>
        /// 更新整个实体（实体的主键属性不为null），无返回值。忽略属性值为null的属性。
        /// </summary>
        public void UpdateNotNull(TS02_PersonPhotoInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // These forced values mean the two LastUpdate columns are set along with whatever
            // non-null properties follow.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            // Records whether any column was added to the SET list, so that an empty SET is never
            // sent.
            bool hasSetFlag = false;
            List<SqlParameter> insertParams = new List<SqlParameter>();
            StringBuilder updateSql = new StringBuilder();
            updateSql.Append("update [TS02_PersonPhoto] set ");
            // Each non-null property adds "[Col]=@Col," and a matching parameter. A null property
            // leaves its column untouched, so this form cannot clear a column to NULL.
            if (pEntity.LastUpdateDateTime != null)
            {
                updateSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                insertParams.Add(new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8) {Value = pEntity.LastUpdateDateTime});
                hasSetFlag = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                updateSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                insertParams.Add(new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50){Value = pEntity.LastUpdatePersonID});
                hasSetFlag = true;
            }
            if (pEntity.PersonID != null)
            {
                updateSql.Append("[PersonID]=@PersonID,");
                insertParams.Add(new SqlParameter("@PersonID", SqlDbType.VarChar, 50){Value = pEntity.PersonID});
                hasSetFlag = true;
            }
            if (pEntity.PhotoUrl != null)
            {
                updateSql.Append("[PhotoUrl]=@PhotoUrl,");
                insertParams.Add(new SqlParameter("@PhotoUrl", SqlDbType.VarChar, 250){Value = pEntity.PhotoUrl});
                hasSetFlag = true;
            }
            
            // Returns without running any statement when no column was added.
            if (!hasSetFlag)
            {
                return;
            }
            // Drops the trailing comma; "set [PersonID]=@PersonID," becomes "set
            // [PersonID]=@PersonID".
            updateSql.Remove(updateSql.Length - 1, 1);
            // Here the school is inlined as an escaped literal, unlike Update, which passes it as
            // a parameter; the filter is the same.
            updateSql.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';", EscapeSqlValue(this.CurrentUserInfo.SchoolID));
            SqlParameter whereParam = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            whereParam.Value = pEntity.TID;
            // @TID is added last because it is only used by the WHERE clause.
            insertParams.Add(whereParam);

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, updateSql.ToString(), insertParams.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, updateSql.ToString(), insertParams.ToArray());
            }
        }

        /// <summary>
        /// 更新整个实体（实体的主键属性不为null），无返回值。忽略属性值为null的属性。
        /// </summary>
        public void UpdateNotNull(TS02_PersonPhotoInfo pEntity)
        {
            // Same partial update without a transaction.
            this.UpdateNotNull(pEntity, null);
        }

        #endregion

        #region ICRUDable接口实现

        #region 删除

        /// <summary>
        /// 删除一条记录。
        /// </summary>
        /// <param name="pEntity"></param>
        public void Delete(TS02_PersonPhotoInfo pEntity)
        {
            // Soft-deletes the entity's row without a transaction.
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// 在事务中删除一条记录。
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void Delete(TS02_PersonPhotoInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // A missing key is an error here, while Delete(Guid?, ...) treats a null key as a
            // silent no-op.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 根据主键删除记录。
        /// </summary>
        /// <param name="pID"></param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // Null key returns without running a statement.
            if (pID == null)
            {
                return;
            }
            StringBuilder sql = new StringBuilder();
            // Soft delete: the row stays in the table with IsDelete=1. LastUpdateDateTime comes
            // from the database server's getdate(), not the application clock used by Create and
            // Update.
            sql.AppendFormat(
                "update [TS02_PersonPhoto] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Parameters are bound by name, so their order here does not matter.
            SqlParameter[] cmdParameters = new SqlParameter[]{
					new SqlParameter(){ParameterName = "@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID},
	new SqlParameter(){ParameterName = "@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=this.CurrentUserInfo.SchoolID},
					new SqlParameter(){ParameterName = "@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}
            };

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), cmdParameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), cmdParameters);
            }
        }
		/// <summary>
		/// Interface form; a non-Guid argument throws InvalidCastException from the cast.
		/// </summary>
		void ICRUDable<TS02_PersonPhotoInfo>.Delete(object pID, IDbTransaction pTran)
		{
			Guid? tpId = (Guid?)pID;
            this.Delete(tpId, pTran);
		}
        /// <summary>
        /// 根据实体数组，删除一组记录。
        /// </summary>
        /// <param name="pEntities"></param>
        public void Delete(TS02_PersonPhotoInfo[] pEntities, IDbTransaction pTran)
        {
            // A null array throws NullReferenceException at Length.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                // All entities are checked before the single statement runs, so one null entry
                // means no row is deleted.
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                // A null TID is carried into the key array as is.
                ids[i] = pEntities[i].TID;
            }
            // All keys go into one UPDATE, not one statement per entity.
            Delete(ids, pTran);
        }

        /// <summary>
        /// 根据实体数组，删除一组记录。
        /// </summary>
        /// <param name="pEntities"></param>
        public void Delete(TS02_PersonPhotoInfo[] pEntities)
        {
            this.Delete(pEntities, null);
        }

        /// <summary>
        /// 根据主键数组，删除一组记录。
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            // Soft-deletes the listed keys without a transaction.
            this.Delete(pIDs, null);
        }
        
        /// <summary>
        /// 根据主键数组，删除一组记录。
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns at once; this also keeps the IN list below from being
            // empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
           
           StringBuilder tmpStr = new StringBuilder();
            // Each key is written as a quoted literal followed by a comma; two keys give
            // "'k1','k2',".
            foreach (Guid? tpId in pIDs)
            {
                tmpStr.AppendFormat("'{0}',", tpId.ToString());
            }

            StringBuilder sql = new StringBuilder();
            // Substring drops the final comma, giving "in ('k1','k2')". The whole batch is one
            // statement, and rows of other schools or unknown keys are skipped.
            sql.Append("update [TS02_PersonPhoto] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                       " where [TID] in (" + tmpStr.ToString().Substring(0, tmpStr.ToString().Length - 1) +
                       ") and [SchoolID]=@SchoolID;");
          

            // Only the audit and school values are parameters; the keys are already part of the
            // SQL text.
            SqlParameter[] cmdParams = new SqlParameter[]{
					new SqlParameter(){ParameterName = "@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID},
					new SqlParameter(){ParameterName = "@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=this.CurrentUserInfo.SchoolID}
            };

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text, sql.ToString(), cmdParams);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), cmdParams);
            }
        }
		void ICRUDable<TS02_PersonPhotoInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
			// Cast<Guid?> accepts boxed Guids and nulls; any other element type throws
			// InvalidCastException when ToArray enumerates.
			Guid?[] tpIds = pIDs.Cast<Guid?>().ToArray();
            this.Delete(tpIds, pTran);
		}

         void ICRUDable<TS02_PersonPhotoInfo>.Delete(object[] pIDs)
		{
			Guid?[] tpIds = pIDs.Cast<Guid?>().ToArray();
            // Same conversion, with no transaction.
            this.Delete(tpIds, null);
		}
        #endregion

        #endregion

       
        #region IQueryable接口的实现

        #region 集合对象查询方法

        /// <summary>
        /// The base filter limits rows to undeleted ones of the current school. The text from
        /// SQLUtil's where and order-by helpers is appended to it unchanged.
        /// </summary>
        public TS02_PersonPhotoInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder cmdText = new StringBuilder();
            cmdText.AppendFormat("select * from [TS02_PersonPhoto] where [IsDelete]=0 and [SchoolID]='{0}' ", EscapeSqlValue(this.CurrentUserInfo.SchoolID));
            cmdText.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            cmdText.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<TS02_PersonPhotoInfo> infoList = new List<TS02_PersonPhotoInfo>();
            using (SqlDataReader rdr = this.SQLHelper.ExecuteReader(cmdText.ToString()))
            {
                while (rdr.Read())
                {
                    TS02_PersonPhotoInfo info;
                    TS02_PersonPhotoDAO.Load(rdr, out info);
                    infoList.Add(info);
                }
            }
            return infoList.ToArray();
        }


        /// <summary>
        /// Builds two statements with the same filter: a page query numbered by row_number and a
        /// count query. Both run separately, outside any transaction.
        /// </summary>
        public PagedQueryResult<TS02_PersonPhotoInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder cmdText = new StringBuilder();
            StringBuilder cmdCount = new StringBuilder();
            cmdText.AppendFormat(" from [TS02_PersonPhoto]  where [IsDelete]=0 and [SchoolID]='{0}'  ", EscapeSqlValue(this.CurrentUserInfo.SchoolID));
            cmdCount.AppendFormat("select count(1) from [TS02_PersonPhoto]  where [IsDelete]=0 and [SchoolID]='{0}'  ", EscapeSqlValue(this.CurrentUserInfo.SchoolID));
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition wc in pWhereConditions)
                {
                    // Each condition is added to both statements, so the row count and page count
                    // describe the same rows as the page.
                    cmdText.AppendFormat(" and {0}", wc.GetExpression());
                    cmdCount.AppendFormat(" and {0}", wc.GetExpression());
                }
            }

            // Collects "[Field] asc|desc" pairs; the same ordering decides which rows fall on each
            // page.
            StringBuilder orderBy = new StringBuilder();
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy ob in pOrderBys)
                {
                    // A field name of "a]b" becomes "[a]]b]", so a bracket in the name stays
                    // inside the identifier.
                    orderBy.AppendFormat("[{0}] {1},", EscapeSqlIdentifier(ob.FieldName),
                        ob.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Drops the trailing comma after the last pair.
                orderBy.Remove(orderBy.Length - 1, 1);
            }
            else
            {
                // With no ordering given, rows are numbered by TID descending, so pages are still
                // stable from call to call.
                orderBy.Append("[TID] desc");
            }
            // Prefixes the filter text with the row_number wrapper, so the whole statement reads
            // "select * from (select row_number() ... ,* from ... where ...".
            cmdText.Insert(0, string.Format("select * from (select row_number() over(order by {0}) as ___rn,*", orderBy));
            // Page index is zero-based: size 10 and index 2 give ___rn > 20 and ___rn <= 30, which
            // are rows 21 to 30.
            cmdText.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex,
                pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<TS02_PersonPhotoInfo> vReturn = new PagedQueryResult<TS02_PersonPhotoInfo>();
            List<TS02_PersonPhotoInfo> infos = new List<TS02_PersonPhotoInfo>();
            using (SqlDataReader rdr = this.SQLHelper.ExecuteReader(cmdText.ToString()))
            {
                while (rdr.Read())
                {
                    TS02_PersonPhotoInfo info;
                    TS02_PersonPhotoDAO.Load(rdr, out info);
                    infos.Add(info);
                }
            }
            vReturn.Entities = infos.ToArray();

            // Total matching rows, counted separately from the page read.
            int vRowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(cmdCount.ToString()));
            vReturn.RowCount = vRowCount;
            int vRest;
            // 25 rows at page size 10 gives a quotient of 2 and a remainder of 5, which rounds up
            // to 3 pages. A page size of zero throws DivideByZeroException here, after the page
            // query has already run.
            vReturn.PageCount = Math.DivRem(vRowCount, pPageSize, out vRest);
            if (vRest > 0)
            {
                vReturn.PageCount++;
            }
            return vReturn;
        }



        /// <summary>
        /// 依条件实体查询符合条件的实体集合。
        /// </summary>
        public TS02_PersonPhotoInfo[] QueryByEntity(TS02_PersonPhotoInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // The example entity's non-null properties become equality conditions for Query.
            var al = GetWhereConditionByEntity(pQueryEntity);
            return Query(al, pOrderBys);
        }

        /// <summary>
        /// 依条件实体查询符合条件的实体集合，若无符合条件的实体，则返回一个空的实体集合。
        /// </summary>
        public PagedQueryResult<TS02_PersonPhotoInfo> PagedQueryByEntity(TS02_PersonPhotoInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion, then paging as in PagedQuery.
            var al = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(al, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        
        #endregion
       

        /// <summary>
        /// 根据实体属性，得到查询条件。属性为null的被过滤掉，其余属性均作为相等条件。
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <returns></returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS02_PersonPhotoInfo pQueryEntity)
        {
            // Each non-null property becomes one equality condition, joined by AND later; an
            // entity with all properties null gives an empty array and so matches every visible
            // row. SchoolID and IsDelete are never added here because the queries already filter
            // on them. A null entity throws NullReferenceException.
            List<EqualsCondition> al = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
				al.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
				al.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
				al.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
				al.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
				al.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.PersonID != null)
            {
				al.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID });
            }
            if (pQueryEntity.PhotoUrl != null)
            {
				al.Add(new EqualsCondition() { FieldName = "PhotoUrl", Value = pQueryEntity.PhotoUrl });
            }
            return al.ToArray();
        }
        
        #endregion
       
 
        #region private 私有方法

       
        /// <summary>
        /// 从DataReader载入到实体
        /// </summary>
        public static void Load(IDataReader pReader, out TS02_PersonPhotoInfo pInstance)
        {
            // Every call creates a new instance and persistence handle, so entities from different
            // rows never share state.
            pInstance = new TS02_PersonPhotoInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();

			// A DBNull column leaves its property at null rather than failing the cast.
			if (pReader["TID"] != DBNull.Value)
			{
				// The direct casts require the column types to match: uniqueidentifier to Guid,
				// strings to string, datetime to DateTime, int to int. Another type throws
				// InvalidCastException.
				pInstance.TID = (Guid?)pReader["TID"];
			}
            if (pReader["SchoolID"] != DBNull.Value)
			{
				pInstance.SchoolID = (string)pReader["SchoolID"];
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
				// IsDelete must come back as a SQL int; a bit or tinyint column would fail this
				// cast.
				pInstance.IsDelete = (int?)pReader["IsDelete"];
			}
            if (pReader["PersonID"] != DBNull.Value)
			{
				pInstance.PersonID = (string)pReader["PersonID"];
			}
            if (pReader["PhotoUrl"] != DBNull.Value)
			{
				pInstance.PhotoUrl = (string)pReader["PhotoUrl"];
			}
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string EscapeSqlValue(string pValue)
        {
            // Doubles each single quote so a value stays inside a '...' literal: "ab'c" becomes
            // "ab''c". Null stays null.
            return pValue == null ? null : pValue.Replace("'", "''");
        }

        /// <summary>
        /// 转义方括号标识符中的右方括号
        /// </summary>
        private static string EscapeSqlIdentifier(string pName)
        {
            // Doubles each closing bracket so a name stays inside [...]: "a]b" becomes "a]]b".
            // Null stays null.
            return pName == null ? null : pName.Replace("]", "]]");
        }

        #endregion

       
  }

}
