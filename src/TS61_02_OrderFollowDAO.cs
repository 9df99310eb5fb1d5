/*
 * Reads and writes rows of the TS61_02_OrderFollow table, always scoped to the school of the user
 * given to the constructor. Create, Update and UpdateNotNull stamp audit columns from
 * CurrentUserInfo on the entity, then send parameterized SQL through SQLHelper, inside the
 * caller's transaction when one is given. Every read builds a SELECT filtered by IsDelete=0
 * (except GetAll(true)) and SchoolID, and turns each row into an entity through the static Load.
 * Deletes are soft: they set IsDelete to 1, which hides the row from those reads. The entity-based
 * queries turn an entity's non-null properties into equality conditions and reuse Query or
 * PagedQuery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Utility;
using System.Data.SqlClient;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
	/// <summary>
	/// TS61_02_OrderFollowDAO:数据访问类
    /// </summary>
	public class TS61_02_OrderFollowDAO : BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.TS61_02_OrderFollowInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<DALMERO.Entity.TS61_02_OrderFollowInfo>
	{
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="pUserInfo"></param>
        public TS61_02_OrderFollowDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {

        }

        #region ICRUDable 成员

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="pInstance">实体变量</param>
        public void Create(DALMERO.Entity.TS61_02_OrderFollowInfo pEntity)
        {
            // Passing a null transaction makes the insert run through SQLHelper's overload without
            // a transaction, as its own statement.
            Create(pEntity, null);
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="pInstance">实体变量</param>
        /// <param name="pTran">SqlTransaction</param>
        public void Create(DALMERO.Entity.TS61_02_OrderFollowInfo pEntity, IDbTransaction pTran)
        {
            // The null check comes before any property of the entity is changed, so a rejected
            // call leaves nothing half-stamped.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            //设置系统字段
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // Audit fields overwrite whatever the caller set. The two DateTime.Now reads are
            // separate, so CreateDateTime and LastUpdateDateTime can differ by a few ticks.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // New rows start as not deleted. Every read except GetAll(true) filters on IsDelete=0,
            // so a row with any other value would not be returned.
            pEntity.IsDelete = 0;

			StringBuilder lstrSQL=new StringBuilder();
			// TID is inserted exactly as the entity carries it and nothing here assigns one, so
			// the caller must set it before calling Create.
			lstrSQL.Append("insert into [TS61_02_OrderFollow](");
			lstrSQL.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[OrderID],[Content])");
			lstrSQL.Append(" values (");
			lstrSQL.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@OrderID,@Content);");

            
			// Array positions matter, because the Value assignments below address parameters by
			// index 0 to 8 in this same order.
			SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@OrderID", SqlDbType.VarChar,50),
					new SqlParameter("@Content", SqlDbType.VarChar,5000)};
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.OrderID;
			parameters[8].Value = pEntity.Content;
            // A non-null pTran is cast to SqlTransaction, so any other IDbTransaction
            // implementation throws InvalidCastException here.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lstrSQL.ToString(), parameters);
            }
            else
            {

                SQLHelper.ExecuteNonQuery(CommandType.Text, lstrSQL.ToString(), parameters);
            }
        }

        /// <summary>
        /// 获取一个实体
        /// </summary>
        /// <param name="pID">主键</param>
        public DALMERO.Entity.TS61_02_OrderFollowInfo GetByID(Guid? pID)
        {
            // A null id returns null at once, without a database round trip.
            if (pID==null)
                return null;
            string lstrID=pID.ToString();

            StringBuilder lstrSQL=new StringBuilder();
            // The id and the current user's SchoolID are formatted into the text, so a row of
            // another school, or a soft-deleted row, is not found.
            lstrSQL.AppendFormat("select * from [TS61_02_OrderFollow] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",lstrID,CurrentUserInfo.SchoolID);
            DALMERO.Entity.TS61_02_OrderFollowInfo lObjInfo = null;
            using (SqlDataReader Reader = SQLHelper.ExecuteReader(lstrSQL.ToString()))
            {
                // The break means at most the first row is loaded. When no row matches, lObjInfo
                // stays null and null is returned.
                while (Reader.Read())
                {
                    Load(Reader, out lObjInfo);
                    break;
                }
            }
			
			return lObjInfo;
        }

        /// <summary>
        /// The object id is unboxed to Guid?. A boxed Guid or null works, and any other type throws
        /// InvalidCastException before the query runs.
        /// </summary>
        DALMERO.Entity.TS61_02_OrderFollowInfo ICRUDable<TS61_02_OrderFollowInfo>.GetByID(object pID)
        {
            Guid? lobjID = (Guid?)pID;
            return this.GetByID(lobjID);
        }

        /// <summary>
        /// 获取所有实体集合
        /// </summary>
		/// <param name="pIncludeDeleted">是否包含已经软删除的记录</param>
		public DALMERO.Entity.TS61_02_OrderFollowInfo[] GetAll(Boolean pIncludeDeleted)
        {
            StringBuilder lstrSQL = new StringBuilder();
            // With true, only the school filter applies, so soft-deleted rows are included. The
            // 1=1 keeps both branches the same shape.
            if (pIncludeDeleted)
            {
                lstrSQL.AppendFormat("select * from [TS61_02_OrderFollow] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                lstrSQL.AppendFormat("select * from [TS61_02_OrderFollow] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }

            List<DALMERO.Entity.TS61_02_OrderFollowInfo> lResult = new List<DALMERO.Entity.TS61_02_OrderFollowInfo>();
            DALMERO.Entity.TS61_02_OrderFollowInfo lobjInfo;
            using (SqlDataReader Reader = SQLHelper.ExecuteReader(lstrSQL.ToString()))
            {
                while (Reader.Read())
                {
                    Load(Reader, out lobjInfo);
                    lResult.Add(lobjInfo);
                }
            }
            // When nothing matches, the result is an empty array, never null.
            return lResult.ToArray();
        }

        /// <summary>
        /// 获取所有实体集合
        /// </summary>
        public DALMERO.Entity.TS61_02_OrderFollowInfo[] GetAll()
        {
            // The parameterless form leaves soft-deleted rows out.
            return this.GetAll(false);
        }

        /// <summary>
        /// 更新实体
        /// </summary>
        /// <param name="pInstance">实体变量</param>
        public void Update(DALMERO.Entity.TS61_02_OrderFollowInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            //设置系统字段
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // Only the last-update stamp is refreshed. SchoolID is overwritten just above from the
            // current user, so the WHERE clause below can match only rows of that school.
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            StringBuilder lstrSQL = new StringBuilder();
            // The SET list holds only the last-update stamp, OrderID and Content. Creation fields
            // and IsDelete are never changed by Update.
            lstrSQL.Append("update [TS61_02_OrderFollow] set ");
			// OrderID and Content are always written, even when the entity holds null for them.
			// UpdateNotNull is the form that skips null properties.
			lstrSQL.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[OrderID]=@OrderID,[Content]=@Content");
			lstrSQL.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");



            // The order must follow the index assignments below. TID and SchoolID come last
            // because they feed the WHERE clause.
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@OrderID", SqlDbType.VarChar,50),
					new SqlParameter("@Content", SqlDbType.VarChar,5000),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.OrderID;
			parameters[3].Value = pEntity.Content;
			parameters[4].Value = pEntity.TID;
			parameters[5].Value = pEntity.SchoolID;

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lstrSQL.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, lstrSQL.ToString(), parameters);
            }
        }

        /// <summary>
        /// 更新实体
        /// </summary>
        /// <param name="pInstance">实体变量</param>
        public void Update(DALMERO.Entity.TS61_02_OrderFollowInfo pEntity)
        {
            // A null transaction runs the update through SQLHelper's overload without a
            // transaction.
            this.Update(pEntity, null);
        }

        /// <summary>
        /// 更新非NULL字段
        /// </summary>
        /// <param name="pEntity">实体变量</param>
        public void UpdateNotNull(DALMERO.Entity.TS61_02_OrderFollowInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            //设置系统字段
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // The flag records whether at least one column was added to the SET list.
            Boolean lblnIsNeedUpdate = false;
            List<SqlParameter> lSqlParameterList = new List<SqlParameter>();
            StringBuilder lstrSQL = new StringBuilder();
            lstrSQL.Append("update [TS61_02_OrderFollow] set ");

            // LastUpdateDateTime was assigned just above, so it is always part of the SET list.
            if (pEntity.LastUpdateDateTime!= null)
            {
                lstrSQL.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter lobjLastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                lobjLastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
                lSqlParameterList.Add(lobjLastUpdateDateTime);
                lblnIsNeedUpdate = true;
            }
            if (pEntity.LastUpdatePersonID!= null)
            {
                lstrSQL.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter lobjLastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                lobjLastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
                lSqlParameterList.Add(lobjLastUpdatePersonID);
                lblnIsNeedUpdate = true;
            }
            // A null property means its column is left unchanged. This method therefore cannot set
            // a column to NULL.
            if (pEntity.OrderID!= null)
            {
                lstrSQL.Append("[OrderID]=@OrderID,");
                SqlParameter lobjOrderID = new SqlParameter("@OrderID", SqlDbType.VarChar,50);
                lobjOrderID.Value = pEntity.OrderID;
                lSqlParameterList.Add(lobjOrderID);
                lblnIsNeedUpdate = true;
            }
            if (pEntity.Content!= null)
            {
                lstrSQL.Append("[Content]=@Content,");
                SqlParameter lobjContent = new SqlParameter("@Content", SqlDbType.VarChar,5000);
                lobjContent.Value = pEntity.Content;
                lSqlParameterList.Add(lobjContent);
                lblnIsNeedUpdate = true;
            }
            
            // When no column was added, the method returns without touching the database.
            if (lblnIsNeedUpdate == false)
            {
                return;
            }
            // Each fragment ends with a comma, so the last one is cut. For example, "set
            // [OrderID]=@OrderID," becomes "set [OrderID]=@OrderID" before the WHERE clause is
            // added.
            lstrSQL.Remove(lstrSQL.Length - 1, 1);
            lstrSQL.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // TID and SchoolID are appended after the SET parameters. Order does not matter here,
            // because SqlClient binds parameters by name.
            SqlParameter lobjTID= new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            lobjTID.Value = pEntity.TID;
            lSqlParameterList.Add(lobjTID);
            SqlParameter lobjSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // A null SchoolID is sent as DBNull.Value.
            lobjSchoolID.Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value;
            lSqlParameterList.Add(lobjSchoolID);
            
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lstrSQL.ToString(), lSqlParameterList.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, lstrSQL.ToString(), lSqlParameterList.ToArray());
            }
        }
        /// <summary>
        /// 更新非NULL字段
        /// </summary>
        /// <param name="pEntity">实体变量</param>
        public void UpdateNotNull(DALMERO.Entity.TS61_02_OrderFollowInfo pEntity)
        {
            // A null transaction runs the statement through SQLHelper's overload without a
            // transaction.
            this.UpdateNotNull(pEntity, null);
        }


        /// <summary>
        /// 删除实体
        /// </summary>
        /// <param name="pInstance"></param>
        public void Delete(DALMERO.Entity.TS61_02_OrderFollowInfo pEntity)
        {
            // Passes a null transaction to the two-argument form.
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// 删除实体
        /// </summary>
        /// <param name="TS61_02_OrderFollowInfo">实体变量</param>
        ///  <param name="pTran">SqlTransaction</param>
        public void Delete(DALMERO.Entity.TS61_02_OrderFollowInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // An entity with a null TID raises ArgumentException, while Delete(Guid?, ...) simply
            // returns on a null id.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 通过ID删除
        /// </summary>
        /// <param name="pID"></param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null id is a silent no-op.
            if (pID==null)
                return;

            StringBuilder lstrSQL = new StringBuilder();
            // The row is kept and IsDelete is set to 1, which hides it from GetByID,
            // GetAll(false), Query and PagedQuery. The timestamp comes from the server's
            // getdate(), not from the local DateTime.Now used by Create and Update.
            lstrSQL.AppendFormat("update [TS61_02_OrderFollow] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // @LastUpdatePersonID is declared as NVarChar here, while Create and Update use
            // VarChar for the same column.
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdatePersonID", SqlDbType.NVarChar,50){Value=this.CurrentUserInfo.PersonID },
                    new SqlParameter("@SchoolID", SqlDbType.VarChar,50){Value=this.CurrentUserInfo.SchoolID },
                    new SqlParameter("@TID", SqlDbType.UniqueIdentifier) {Size=16, Value=pID }
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lstrSQL.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, lstrSQL.ToString(), parameters);
            }
        }

        void ICRUDable<TS61_02_OrderFollowInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // Unboxes to Guid?, with the same cast rules as the explicit GetByID.
            Guid? lobjID = (Guid?)pID;
            this.Delete(lobjID, pTran);
        }


        /// <summary>
        /// 批量删除，在一个事物中删除
        /// </summary>
        /// <param name="pEntities">实体</param>
        /// <param name="pTran">事物，为null则不开启事物</param>
        public void Delete(DALMERO.Entity.TS61_02_OrderFollowInfo[] pEntities, IDbTransaction pTran)
        {
            // A null array throws NullReferenceException when Length is read. A null element
            // throws ArgumentNullException while the ids are collected, before any SQL runs, so
            // nothing is deleted.
            Guid?[] lIDX = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                lIDX[i] = pEntities[i].TID;
            }
            // All ids are soft-deleted by one UPDATE statement, inside pTran when one is given.
            this.Delete(lIDX, pTran);
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="pEntity">实体数组变量</param>
        public void Delete(DALMERO.Entity.TS61_02_OrderFollowInfo[] pEntities)
        {
            // A null transaction runs the single UPDATE as its own statement.
            this.Delete(pEntities, null);
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="pIDs">IDs</param>
        public void Delete(Guid?[] pIDs)
        {
            // A null transaction runs the single UPDATE as its own statement.
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// 批量删除，在一个事物中删除
        /// </summary>
        /// <param name="pIDs">ID</param>
        ///  <param name="pTran">事物，为null则不开启事物</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns without any database call. This guard also keeps the
            // IN list below from being empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            StringBuilder lIDs = new StringBuilder();
            foreach (Guid? lint in pIDs)
            {
                // Each id is quoted and followed by a comma. For example, two ids give
                // 'id1','id2', and the Substring below drops the final comma.
                lIDs.AppendFormat("'{0}',", lint.ToString());
            }
            StringBuilder lstrSQL = new StringBuilder();
            // Only the ids are formatted into the text. The person and school values go in as
            // parameters, and the school filter still limits the update to the current user's
            // rows.
            lstrSQL.Append("update [TS61_02_OrderFollow] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                " where [TID] in (" + lIDs.ToString().Substring(0, lIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdatePersonID", SqlDbType.NVarChar,50){Value=this.CurrentUserInfo.PersonID },
                    new SqlParameter("@SchoolID", SqlDbType.VarChar,50){Value=this.CurrentUserInfo.SchoolID }
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lstrSQL.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, lstrSQL.ToString(), parameters);
            }
        }

        void ICRUDable<TS61_02_OrderFollowInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element. An element that is not a Guid or null throws
            // InvalidCastException when ToArray enumerates the sequence.
            Guid?[] lIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(lIDs, pTran);
        }
        

        void ICRUDable<TS61_02_OrderFollowInfo>.Delete(object[] pIDs)
        {
            // Same conversion as the two-argument form, then the ids are deleted without a
            // transaction.
            Guid?[] lIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(lIDs, null);
        }
        #endregion

       

        #region IQueryable 成员

        /// <summary>
        /// 根据查询条件对象和排序对象查询
        /// </summary>
        /// <param name="pQueryEntity">查询条件对象本身</param>
        /// <param name="pOrderBys">排序条件</param>
        /// <returns>查询到的实体数组</returns>
        public DALMERO.Entity.TS61_02_OrderFollowInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder lstrSQL = new StringBuilder();
            // The base filter always applies, and SQLUtil appends the caller's conditions and
            // ordering after it.
            lstrSQL.AppendFormat("select * from [TS61_02_OrderFollow] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            lstrSQL.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            lstrSQL.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<DALMERO.Entity.TS61_02_OrderFollowInfo> lResult = new List<DALMERO.Entity.TS61_02_OrderFollowInfo>();
            DALMERO.Entity.TS61_02_OrderFollowInfo lobjInfo;
            using (SqlDataReader Reader = SQLHelper.ExecuteReader(lstrSQL.ToString()))
            {
                while (Reader.Read())
                {
                    Load(Reader, out lobjInfo);
                    lResult.Add(lobjInfo);
                }
            }
            // Returns an empty array when nothing matches.
            return lResult.ToArray();
        }

        /// <summary>
        /// 分页查询，查询指定页面的数据
        /// </summary>
        /// <param name="pWhereConditions">where条件集合</param>
        /// <param name="pOrderBys">排序条件集合</param>
        /// <param name="pPageSize">每一页的行数</param>
        /// <param name="currentPageIndex">当前页的索引</param>
        /// <returns></returns>
        public PagedQueryResult<DALMERO.Entity.TS61_02_OrderFollowInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder strSelectSQL = new StringBuilder();
            StringBuilder strOrderSQL = new StringBuilder();
            StringBuilder strCountSQL = new StringBuilder();

            // The select text starts mid-statement with " * from". The row_number prefix is
            // inserted in front of it once the ORDER BY is known.
            strSelectSQL.AppendFormat(" * from [TS61_02_OrderFollow]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            strCountSQL.AppendFormat("select count(1) from [TS61_02_OrderFollow]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    // Each condition is appended to both the page query and the count query, so
                    // RowCount describes the same filtered set as the page.
                    strSelectSQL.AppendFormat(" and {0}", condition.GetExpression());
                    strCountSQL.AppendFormat(" and {0}", condition.GetExpression());
                }
            }
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy orderBy in pOrderBys)
                {
                    // Each field name is wrapped in brackets, with any "]" doubled. A null
                    // FieldName becomes an empty bracket pair.
                    strOrderSQL.AppendFormat("[{0}] {1},", (orderBy.FieldName ?? string.Empty).Replace("]", "]]"), orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                strOrderSQL.Remove(strOrderSQL.Length - 1, 1);
            }
            else
            {
                // Without caller ordering, rows are numbered by TID descending, because
                // row_number() requires an ORDER BY.
                strOrderSQL.AppendFormat("[TID] desc");
            }
            // Wraps the filtered select in a derived table named a, adding the ___rn column so the
            // page can be cut by row number.
            strSelectSQL.Insert(0, "select * from (select row_number() over(order by " + strOrderSQL.ToString() + ") as ___rn,");
            // The page index is zero-based. With pPageSize 10 and pCurrentPageIndex 2, the rows
            // returned are ___rn 21 to 30, in ___rn order.
            strSelectSQL.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<DALMERO.Entity.TS61_02_OrderFollowInfo> pResult = new PagedQueryResult<DALMERO.Entity.TS61_02_OrderFollowInfo>();
            DALMERO.Entity.TS61_02_OrderFollowInfo vobjInfo;
            List<DALMERO.Entity.TS61_02_OrderFollowInfo> resultBuf = new List<DALMERO.Entity.TS61_02_OrderFollowInfo>();
            using (SqlDataReader Reader = SQLHelper.ExecuteReader(strSelectSQL.ToString()))
            {
                while (Reader.Read())
                {
                    Load(Reader, out vobjInfo);
                    resultBuf.Add(vobjInfo);
                }
            }
            pResult.Entities = resultBuf.ToArray();
            // The count runs as a separate statement after the reader is disposed, so rows added
            // in between can make the count and the page disagree.
            int RowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(strCountSQL.ToString()));
            pResult.RowCount = RowCount;
            int reminder = 0;
            // DivRem rounds down and the remainder adds one page. For example, 25 rows with a page
            // size of 10 gives 2 remainder 5, so PageCount is 3. A pPageSize of 0 throws
            // DivideByZeroException here.
            pResult.PageCount = System.Math.DivRem(RowCount, pPageSize, out reminder);
            if (reminder > 0)
                pResult.PageCount++;

            return pResult;
        }


        /// <summary>
        /// 根据实体附加查询条件查询
        /// </summary>
        /// <param name="pQueryEntity">实体对象本身</param>
        /// <param name="pOrderBys">排序条件</param>
        /// <returns>查询到的实体数组</returns>
        public DALMERO.Entity.TS61_02_OrderFollowInfo[] QueryByEntity(DALMERO.Entity.TS61_02_OrderFollowInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // SchoolID and IsDelete on the query entity are ignored, because Query always adds its
            // own filters for them.
            IWhereCondition[] lWhereCondition = GetWhereConditionByEntity(pQueryEntity);



            return Query(lWhereCondition, pOrderBys);
        }

        /// <summary>
        /// 根据实体附加查询条件分页查询
        /// </summary>
        /// <param name="pQueryEntity">实体对象本身</param>
        /// <param name="pOrderBys">排序条件</param>
        /// <param name="pPageSize">每一页的行数</param>
        /// <param name="pCurrentPageIndex">当前页的索引</param>
        /// <returns>查询结果</returns>
        public PagedQueryResult<DALMERO.Entity.TS61_02_OrderFollowInfo> PagedQueryByEntity(DALMERO.Entity.TS61_02_OrderFollowInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] lWhereCondition = GetWhereConditionByEntity(pQueryEntity);
            // Same condition building as QueryByEntity, then the paging rules of PagedQuery apply.
            return PagedQuery(lWhereCondition, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 根据实体的属性，生成对应的条件
        /// </summary>
        /// <param name="pQueryEntity">条件实体</param>
        /// <returns>条件对象数组</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(DALMERO.Entity.TS61_02_OrderFollowInfo pQueryEntity)
        {

            // A null pQueryEntity throws NullReferenceException. An entity with every listed
            // property null gives an empty array, which matches all non-deleted rows of the
            // current school.
            List<EqualsCondition> lEqualList = new List<EqualsCondition>();
            if (pQueryEntity.TID!=null)
            {
				lEqualList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
			if (pQueryEntity.CreateDateTime!=null)
			{
				lEqualList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			if (pQueryEntity.CreatePersonID!=null)
			{
				lEqualList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			if (pQueryEntity.LastUpdateDateTime!=null)
			{
				lEqualList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			if (pQueryEntity.LastUpdatePersonID!=null)
			{
				lEqualList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			if (pQueryEntity.OrderID!=null)
			{
				lEqualList.Add(new EqualsCondition() { FieldName = "OrderID", Value = pQueryEntity.OrderID });
			}
			if (pQueryEntity.Content!=null)
			{
				// Content is compared for exact equality, not by a partial match.
				lEqualList.Add(new EqualsCondition() { FieldName = "Content", Value = pQueryEntity.Content });
			}

            return lEqualList.ToArray();
        }

		#endregion

        #region 其它

        /// <summary>
        /// Builds a fresh entity from the reader's current row. Callers must call Read first, and
        /// the reader must expose every column used below, as the select * queries do.
        /// </summary>
        public static void Load(IDataReader pReader,out DALMERO.Entity.TS61_02_OrderFollowInfo pInstance)
        {
            pInstance = new DALMERO.Entity.TS61_02_OrderFollowInfo();
			pInstance.PersistenceHandle = new PersistenceHandle();
            // PersistenceHandle.Load is called before any property is filled.
            pInstance.PersistenceHandle.Load();
            
			// A DBNull column leaves the matching property at its default, so nullable properties
			// stay null.
			if (pReader["TID"] != System.DBNull.Value)
			{
				pInstance.TID = (Guid?)pReader["TID"];
			}
			if (pReader["SchoolID"] != System.DBNull.Value)
			{
				pInstance.SchoolID = (String)pReader["SchoolID"];
			}
			if (pReader["CreateDateTime"] != System.DBNull.Value)
			{
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			}
			if (pReader["CreatePersonID"] != System.DBNull.Value)
			{
				pInstance.CreatePersonID = (String)pReader["CreatePersonID"];
			}
			if (pReader["LastUpdateDateTime"] != System.DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			}
			if (pReader["LastUpdatePersonID"] != System.DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (String)pReader["LastUpdatePersonID"];
			}
			if (pReader["IsDelete"] != System.DBNull.Value)
			{
				// IsDelete is unboxed as Int32?, so the column must come back as int, or the cast
				// throws InvalidCastException.
				pInstance.IsDelete = (Int32?)pReader["IsDelete"];
			}
			if (pReader["OrderID"] != System.DBNull.Value)
			{
				pInstance.OrderID = (String)pReader["OrderID"];
			}
			if (pReader["Content"] != System.DBNull.Value)
			{
				pInstance.Content = (String)pReader["Content"];
			}
        }
        #endregion


	}


}
