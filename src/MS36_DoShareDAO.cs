/*
 * Reads and writes rows of the MS36_DoShare table, limited to the school of the user held in
 * CurrentUserInfo from the base class. Every insert, update, soft delete and select carries that
 * SchoolID, so an instance only reads or changes that school's rows. Writes go through
 * SQLHelper.ExecuteNonQuery, inside the caller's transaction when one is passed and without one
 * otherwise. Reads step through a SqlDataReader and build each entity with the static Load method.
 * Deletes set IsDelete to 1 and keep the row, and every read except GetAll(true) filters on
 * IsDelete=0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.Utility;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
namespace DALMERO.DAL
{
    ///<summary>
    ///MS36_DoShareDAO 的摘要说明
    ///</summary>
    public class MS36_DoShareDAO:BaseWSDAO , ICRUDable<MS36_DoShareInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS36_DoShareInfo>
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public MS36_DoShareDAO(WSUserInfo pUserInfo):base(pUserInfo) {}
       
        #endregion

        #region ICRUDable 成员
        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="pEntity">MS36_DoShare实体类</param>
        public void Create(MS36_DoShareInfo pEntity) 
        {
            // Passes a null transaction, so the insert runs without a caller-supplied transaction.
            Create(pEntity, null);
        }
        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="pEntity">MS36_DoShare实体类</param>
        /// <param name="pTran"></param>
        public void Create(MS36_DoShareInfo pEntity, IDbTransaction pTran)
        {
            // A null entity is rejected before any of its fields are stamped.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // The tenant and audit fields are overwritten whatever the caller put there, so a new
            // row always belongs to the current school and starts with IsDelete 0.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // DateTime.Now is read twice, so CreateDateTime and LastUpdateDateTime can differ by a
            // few ticks.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;
            StringBuilder sql = new StringBuilder();
            sql.Append("insert into [MS36_DoShare](");
            // TID is not generated here; the value already on the entity is inserted as it stands.
            sql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[RecordID],[RType])");
            sql.Append(" values (");
            sql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@RecordID,@RType);");
            // Values are assigned to these parameters by array index below, so this order and the
            // index assignments must change together.
            SqlParameter[] parameters = { 
					new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
                    new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
                    new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
                    new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
                    new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
                    new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
                    new SqlParameter("@IsDelete",SqlDbType.Int,4),
                    new SqlParameter("@PersonID",SqlDbType.VarChar,50),
                    new SqlParameter("@RecordID",SqlDbType.VarChar,50),
                    new SqlParameter("@RType",SqlDbType.VarChar,50)
            }; 

            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.PersonID;
            parameters[8].Value = pEntity.RecordID;
            parameters[9].Value = pEntity.RType;
            // A passed transaction is cast to SqlTransaction, so any other IDbTransaction
            // implementation throws InvalidCastException here.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
        }
        /// <summary>
        /// 通过ID查询
        /// </summary>
        /// <param name="pID">主键ID</param>
        /// <returns>MS36_DoShare实体类</returns>
        public MS36_DoShareInfo GetByID(Guid? pID)
        {
            // A null ID returns null without a database call.
            if(!pID.HasValue)
            {
                return null;
            }
            string pIDStr= pID.ToString();
            StringBuilder sql= new StringBuilder();
            // The Guid is written into the SQL text in its hyphenated string form. The IsDelete
            // and SchoolID filters mean a soft-deleted row or a row from another school also gives
            // null.
            sql.AppendFormat("select * from [MS36_DoShare] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",pIDStr,CurrentUserInfo.SchoolID);
            MS36_DoShareInfo instance = null;
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sql.ToString()))
            {
                // Only the first row is loaded; the break stops the loop, and instance stays null
                // when nothing matched.
                while (reader.Read())
                {
                    Load(reader, out instance);
                    break;
                }
            }
            return instance;
        }

        /// <summary>
        /// The object is cast to Guid?; a boxed Guid or null works, while any other type throws
        /// InvalidCastException.
        /// </summary>
        MS36_DoShareInfo ICRUDable<MS36_DoShareInfo>.GetByID(Object pID)
        {
            Guid? pID_cast = (Guid?)pID;
            return GetByID(pID_cast);
        }

        /// <summary>
        /// 获取该类所有未删除对象
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含逻辑删除的对象</param>
        /// <returns>MS36_DoShare对象数组</returns>
        public MS36_DoShareInfo[] GetAll(Boolean pIncludeDeleted)
        {
            StringBuilder sql= new StringBuilder();
            // Passing true drops only the IsDelete filter; the school filter always stays, and
            // "1=1" keeps the WHERE clause valid.
            if(pIncludeDeleted)
            {
                sql.AppendFormat("select * from [MS36_DoShare] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
            else
            {
                sql.AppendFormat("select * from [MS36_DoShare] where IsDelete=0  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
            List<MS36_DoShareInfo> entityList=new List<MS36_DoShareInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sql.ToString()))
            {
                while (reader.Read())
                {
                    MS36_DoShareInfo instance;
                    Load(reader, out instance);
                    entityList.Add(instance);
                }
            }
            // No matching rows gives an empty array, not null.
            return entityList.ToArray();
        }
        /// <summary>
        /// 获取该类所有未删除对象
        /// </summary>
        /// <returns>MS36_DoShare对象数组</returns>
        public MS36_DoShareInfo[] GetAll()
        {
            // The parameterless form excludes soft-deleted rows.
            return GetAll(false);
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="pEntity">MS36_DoShare实体类</param>
        /// <param name="pTran"></param>
        public void Update(MS36_DoShareInfo pEntity,IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // Only the last-update fields are stamped. CreateDateTime, CreatePersonID and IsDelete
            // are not in the SET list, so their stored values survive an update.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            StringBuilder sql= new StringBuilder();
            sql.Append("update [MS36_DoShare] set ");
            // Every listed column is written. A null PersonID, RecordID or RType on the entity is
            // sent as is rather than skipped, unlike UpdateNotNull.
            sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[RecordID]=@RecordID,[RType]=@RType");
            // Matching on both TID and SchoolID means a TID from another school changes no row.
            // The affected-row count is not checked, so that case raises no error here. IsDelete
            // is not filtered, so a soft-deleted row can still be updated.
            sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = { 
					new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
                    new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
                    new SqlParameter("@PersonID",SqlDbType.VarChar,50),
                    new SqlParameter("@RecordID",SqlDbType.VarChar,50),
                    new SqlParameter("@RType",SqlDbType.VarChar,50),
                    new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
                    new SqlParameter("@SchoolID",SqlDbType.VarChar,50)
            }; 
            	
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.PersonID;
            parameters[3].Value = pEntity.RecordID;
            parameters[4].Value = pEntity.RType;
            parameters[5].Value = pEntity.TID;
            // SchoolID is taken from CurrentUserInfo, the same value just stamped on the entity.
            parameters[6].Value = CurrentUserInfo.SchoolID;
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="pEntity">MS36_DoShare实体类</param>
        public void Update(MS36_DoShareInfo pEntity)
        {
            // Forwards a null transaction to the two-argument form.
            Update(pEntity,null);
        }
        /// <summary>
        /// 修改非空内容
        /// </summary>
        /// <param name="pEntity">MS36_DoShare实体类</param>
        /// <param name="pTran"></param>
        public void UpdateNotNull(MS36_DoShareInfo pEntity,IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // The flag records whether any SET piece was appended. Each column is added only when
            // its property is non-null, so a null property leaves the stored value unchanged
            // instead of overwriting it.
            bool isExistColumnflag = false;
            List<SqlParameter> parameterList = new List<SqlParameter>();
            StringBuilder sql= new StringBuilder();
            sql.Append("update [MS36_DoShare] set ");
            // Each block appends "[Column]=@Column," and a matching parameter. The parameter list
            // grows in step with the SQL text, and the parameters are bound by name, not position.
            if (pEntity.LastUpdateDateTime != null)
                {
                sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter paraLastUpdateDateTime= new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
                paraLastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
                parameterList.Add(paraLastUpdateDateTime);
                isExistColumnflag = true;
            }
            if (pEntity.LastUpdatePersonID != null)
                {
                sql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter paraLastUpdatePersonID= new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
                paraLastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
                parameterList.Add(paraLastUpdatePersonID);
                isExistColumnflag = true;
            }
            if (pEntity.PersonID != null)
                {
                sql.Append("[PersonID]=@PersonID,");
                SqlParameter paraPersonID= new SqlParameter("@PersonID",SqlDbType.VarChar,50);
                paraPersonID.Value = pEntity.PersonID;
                parameterList.Add(paraPersonID);
                isExistColumnflag = true;
            }
            if (pEntity.RecordID != null)
                {
                sql.Append("[RecordID]=@RecordID,");
                SqlParameter paraRecordID= new SqlParameter("@RecordID",SqlDbType.VarChar,50);
                paraRecordID.Value = pEntity.RecordID;
                parameterList.Add(paraRecordID);
                isExistColumnflag = true;
            }
            if (pEntity.RType != null)
                {
                sql.Append("[RType]=@RType,");
                SqlParameter paraRType= new SqlParameter("@RType",SqlDbType.VarChar,50);
                paraRType.Value = pEntity.RType;
                parameterList.Add(paraRType);
                isExistColumnflag = true;
            }
            if(!isExistColumnflag)
            {
                   return;
            }
            // Removes the comma left by the last appended piece. For example, "set
            // [PersonID]=@PersonID," becomes "set [PersonID]=@PersonID" before the WHERE clause is
            // added.
            sql.Remove(sql.Length-1,1);
            sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
    		// The key and school parameters go last. Because SQL Server binds parameters by name,
    		// their place in the list does not matter.
    		SqlParameter paraTID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            paraTID.Value=pEntity.TID;
            parameterList.Add(paraTID);
            SqlParameter paraSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            paraSchoolID.Value = CurrentUserInfo.SchoolID;
            parameterList.Add(paraSchoolID);
            // As in Update, the transaction must be a SqlTransaction or the cast throws.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, sql.ToString(), parameterList.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameterList.ToArray());
            }
        }

        /// <summary>
        /// 修改非空内容
        /// </summary>
        /// <param name="pEntity">MS36_DoShare实体类</param>
        public void UpdateNotNull(MS36_DoShareInfo pEntity)
        {
            // Forwards a null transaction to the two-argument form.
            UpdateNotNull(pEntity,null);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pEntity">MS36_DoShare实体类</param>
        public void Delete(MS36_DoShareInfo pEntity) 
        {
            // Forwards a null transaction to the two-argument form.
            Delete(pEntity,null);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pEntity">MS36_DoShare实体类</param>
        /// <param name="pTran">事务</param>
        public void Delete(MS36_DoShareInfo pEntity,IDbTransaction pTran) 
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // An entity without a TID throws here, whereas Delete(Guid?, ...) returns silently on
            // a null ID.
            if(!pEntity.TID.HasValue)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pID">主键ID</param>
        /// <param name="pTran">事务</param>
        public void Delete(Guid? pID,IDbTransaction pTran) 
        {
            // A null ID returns without running any SQL.
            if (!pID.HasValue)
            {
                return;
            }
            StringBuilder sql = new StringBuilder();
			// This is a soft delete: it sets IsDelete to 1 and stamps the time with the server's
			// getdate(), not the application clock that Create and Update use. The row stays in
			// the table but drops out of every read except GetAll(true).
			sql.AppendFormat("update [MS36_DoShare] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			// LastUpdatePersonID is typed NVarChar here, while Create and Update send it as
			// VarChar.
			SqlParameter[] parameters= {
			    new SqlParameter(){ParameterName="@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar,Size=50 ,Value =CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName="@SchoolID", SqlDbType = SqlDbType.VarChar,Size=50 ,Value =CurrentUserInfo.SchoolID},
				new SqlParameter(){ParameterName="@TID",SqlDbType = SqlDbType.UniqueIdentifier,Size=16,Value = pID}
            };
           
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
        }

        /// <summary>
        /// Unboxes the object to Guid?; a value of another type throws InvalidCastException.
        /// </summary>
        void ICRUDable<MS36_DoShareInfo>.Delete(Object pID,IDbTransaction pTran)
        {
            Guid? pID_cast = (Guid?)pID;
            Delete(pID_cast, pTran);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pEntities">MS36_DoShare实体</param>
        /// <param name="pTran">事务</param>
        public void Delete(MS36_DoShareInfo[] pEntities,IDbTransaction pTran)
        {
            // A null array element throws before any SQL runs. An entity whose TID is null is
            // still copied, as a null entry, into the ID array passed on.
            Guid?[] pIDs = new Guid?[pEntities.Length];
            for(int i=0;i<pEntities.Length;i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                pIDs[i] = pEntities[i].TID;
            }
            // All collected IDs are soft-deleted in one statement by the array overload.
            Delete(pIDs,pTran);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pEntities">MS36_DoShare实体</param>
        public void Delete(MS36_DoShareInfo[] pEntities) 
        {
            // Forwards a null transaction to the array overload.
            Delete(pEntities,null);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pIDs">主键ID数组</param>
        public void Delete(Guid?[] pIDs) 
        {
            // Forwards a null transaction to the array overload.
            Delete(pIDs,null);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pIDs">主键ID数组</param>
        /// <param name="pTran">事务</param>
        public void Delete(Guid?[] pIDs,IDbTransaction pTran) 
        {
            // A null or empty array returns early, which also stops an empty IN list from being
            // built below.
            if(pIDs== null || pIDs.Length == 0)
            {
            	return ;
            }
            StringBuilder sb = new StringBuilder();
            // Each ID is quoted and followed by a comma, so two IDs give 'id1','id2', with a
            // trailing comma. Nullable ToString on a null entry returns an empty string, giving
            // ''.
            foreach(Guid? id in pIDs)
            {
                sb.AppendFormat("'{0}',",id.ToString());
            }
            StringBuilder sql= new StringBuilder();
			// Substring removes the trailing comma from the quoted list. One UPDATE flags all
			// listed rows, but only those in the current school, stamping getdate() as in the
			// single delete.
			sql.Append("update [MS36_DoShare] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + sb.ToString().Substring(0, sb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters= {
			    new SqlParameter(){ParameterName="@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar,Size=50 ,Value =CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName="@SchoolID", SqlDbType = SqlDbType.VarChar,Size=50 ,Value =CurrentUserInfo.SchoolID}
            };
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
        }

        void ICRUDable<MS36_DoShareInfo>.Delete(Object[] pIDs,IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element as ToArray runs, so a non-Guid element throws
            // InvalidCastException. A null array throws ArgumentNullException from Cast before the
            // null check in Delete is reached.
            Guid?[] pIDs_cast = pIDs.Cast<Guid?>().ToArray();
            Delete(pIDs_cast, pTran);
        }

        void ICRUDable<MS36_DoShareInfo>.Delete(Object[] pIDs)
        {
            // Same conversion as above, then runs without a transaction.
            Guid?[] pIDs_cast = pIDs.Cast<Guid?>().ToArray();
            Delete(pIDs_cast,null);
        }

        #endregion
        
        #region IQueryable 成员
        /// <summary>
        /// 条件查询
        /// </summary>
        /// <param name="pWhereConditions">查询条件</param>
        /// <param name="pOrderBys">排序方式</param>
        /// <returns>MS36_DoShare类对象数组</returns>
        public MS36_DoShareInfo[] Query(IWhereCondition[] pWhereConditions,OrderBy[] pOrderBys) 
        {
            StringBuilder sql = new StringBuilder();
            // The base filter limits results to undeleted rows of the current school. Text from
            // SQLUtil for the conditions and ordering is appended directly after it.
            sql.AppendFormat("select * from [MS36_DoShare] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            sql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<MS36_DoShareInfo> entityList = new List<MS36_DoShareInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sql.ToString()))
            {
                // Every matching row is loaded, so the whole result set is held in memory at once.
                while (reader.Read())
                {
                    MS36_DoShareInfo instance;
                    Load(reader, out instance);
                    entityList.Add(instance);
                }
            }
            return entityList.ToArray();
        }
        /// <summary>
        /// 分页条件查询
        /// </summary>
        /// <param name="pWhereConditions">查询条件</param>
        /// <param name="pOrderBys">排序方式</param>
        /// <param name="pPageSize">每页多少行</param>
        /// <param name="pCurrentPageIndex">当前第多少页</param>
        /// <returns></returns>
        public PagedQueryResult<MS36_DoShareInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys,int pPageSize,int pCurrentPageIndex) 
        {
            StringBuilder sql = new StringBuilder();
            StringBuilder countSql = new StringBuilder();
			// The paged query starts at the table name. The SELECT and row-number wrapper is
			// inserted in front of it once the ORDER BY text is known.
			sql.AppendFormat("[MS36_DoShare]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
			// The count query carries the same filters as the page query, so RowCount counts the
			// rows that pages are cut from.
			countSql.AppendFormat("select count(1) from [MS36_DoShare]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            if (pWhereConditions != null) 
            {
                foreach (IWhereCondition whereCondition in pWhereConditions) 
                {
                    // Each condition's expression is added with " and " to both queries, keeping
                    // the two filters identical. Null conditions add nothing, leaving only the
                    // school and IsDelete filters.
                    sql.AppendFormat(" and {0}", whereCondition.GetExpression());
                    countSql.AppendFormat(" and {0}", whereCondition.GetExpression());
                }
            }
            StringBuilder orderBy = new StringBuilder();
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy ob in pOrderBys)
                {
                    // Each field name is bracketed with any "]" doubled, so the name stays inside
                    // the brackets. A null name becomes "[]". Asc maps to "asc" and any other
                    // direction to "desc".
                    orderBy.AppendFormat(" [{0}] {1},", (ob.FieldName ?? string.Empty).Replace("]", "]]") , ob.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Removes the comma after the last sort column.
                orderBy.Remove(orderBy.Length - 1, 1);
            }
            else
            {
                // row_number() needs an ORDER BY, so ordering by TID descending is used when none
                // is given.
                orderBy.Append(" [TID] desc");
            }
            // The leading space in the ORDER BY text gives, for example, "order by [TID] desc".
            // The outer query then filters on the ___rn column this wrapper adds.
            sql.Insert(0, string.Format("select * from (select row_number() over(order by{0}) as ___rn,* from ", orderBy));
            // The page index is zero-based. With page size 10 and index 2 the bounds are ___rn >
            // 20 and <= 30, returning rows 21 to 30. Index 0 returns rows 1 to 10.
            sql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex,pPageSize * (pCurrentPageIndex + 1));
            
			PagedQueryResult <MS36_DoShareInfo> result = new PagedQueryResult <MS36_DoShareInfo>();
			List<MS36_DoShareInfo> lst = new List<MS36_DoShareInfo>();
            // The page and the count run as two separate statements with no shared transaction, so
            // rows changed between them can make RowCount disagree with the page just read.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sql.ToString())) 
            {
                while (reader.Read()) 
                {
                    MS36_DoShareInfo instance;
                    Load(reader, out instance);
                    lst.Add(instance);
                }
            }
            result.Entities = lst.ToArray();
            //记录总数
            int rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(countSql.ToString()));
            result.RowCount = rowCount;
            //页总数
            int remainder = 0;
            // Integer division plus a rounding-up step. For example, 25 rows with page size 10
            // give 2 remainder 5, so PageCount becomes 3. A page size of 0 throws
            // DivideByZeroException here, after the page query has already run.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out remainder);
            if (remainder > 0)
            {
                result.PageCount++;
            }
            return result;
        }
        /// <summary>
        /// 通过实体对象的属性值进行精确匹配，多个条件之间默认为 And 关系。
        /// </summary>
        /// <param name="pQueryEntity">包含了查询数据的实体对象</param>
        /// <param name="pOrderBys">排序方式</param>
        /// <returns></returns>
        public MS36_DoShareInfo[] QueryByEntity(MS36_DoShareInfo pQueryEntity,OrderBy[] pOrderBys) 
        {
            // Only non-null properties become equality conditions. Query adds the school and
            // IsDelete filters itself, so they are not taken from the entity.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(whereConditions, pOrderBys);
        }

        /// <summary>
        ///  通过实体对象的属性值进行精确匹配，多个条件之间默认为 And 关系。
        /// </summary>
        /// <param name="pQueryEntity">包含了查询数据的实体对象</param>
        /// <param name="pOrderBys">排序方式</param>
        /// <param name="pPageSize">每页多少行</param>
        /// <param name="pCurrentPageIndex">当前第多少页</param>
        /// <returns></returns>
        public PagedQueryResult<MS36_DoShareInfo> PagedQueryByEntity(MS36_DoShareInfo pQueryEntity, OrderBy[] pOrderBys,int pPageSize,int pCurrentPageIndex)
        {
            // Builds the same equality conditions and hands them to PagedQuery with the caller's
            // paging values.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 根据实体的若干属性组装精确匹配的查询条件。
        /// </summary>
        /// <param name="pQueryEntity">包含了查询数据的实体对象</param>
        /// <returns></returns>
        public static IWhereCondition[] GetWhereConditionByEntity(MS36_DoShareInfo pQueryEntity)
        {
            // A null query entity throws NullReferenceException at the first property read. An
            // entity with every listed property null gives an empty array, which in PagedQuery
            // adds no conditions beyond school and IsDelete. SchoolID and IsDelete are not turned
            // into conditions here.
            List<EqualsCondition> conditionList = new List<EqualsCondition>();
            if(pQueryEntity.TID != null)
            {
              conditionList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if(pQueryEntity.CreateDateTime != null)
            {
              conditionList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if(pQueryEntity.CreatePersonID != null)
            {
              conditionList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if(pQueryEntity.LastUpdateDateTime != null)
            {
              conditionList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if(pQueryEntity.LastUpdatePersonID != null)
            {
              conditionList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if(pQueryEntity.PersonID != null)
            {
              conditionList.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID });
            }
            if(pQueryEntity.RecordID != null)
            {
              conditionList.Add(new EqualsCondition() { FieldName = "RecordID", Value = pQueryEntity.RecordID });
            }
            if(pQueryEntity.RType != null)
            {
              conditionList.Add(new EqualsCondition() { FieldName = "RType", Value = pQueryEntity.RType });
            }
            return conditionList.ToArray();
        }
        #endregion
        #region private method
        /// <summary>
        /// Creates a fresh entity, attaches a new PersistenceHandle and calls its Load, then copies
        /// each column by name. A column holding DBNull leaves its property at the default. The
        /// columns must exist in the reader, and their stored types must unbox to the casts used
        /// (Guid for TID, DateTime for dates, int for IsDelete, string for text), or an
        /// InvalidCastException is thrown.
        /// </summary>
        public static void Load(IDataReader pReader, out MS36_DoShareInfo pInstance)
        {
            pInstance = new MS36_DoShareInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
            if (pReader["TID"] != DBNull.Value) 
            {
				//主键
                pInstance.TID = (Guid?)pReader["TID"];
            }
            if (pReader["SchoolID"] != DBNull.Value) 
            {
				//学校标识
                pInstance.SchoolID = (string)pReader["SchoolID"];
            }
            if (pReader["CreateDateTime"] != DBNull.Value) 
            {
				//创建时间
                pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            }
            if (pReader["CreatePersonID"] != DBNull.Value) 
            {
				//创建人标识
                pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            }
            if (pReader["LastUpdateDateTime"] != DBNull.Value) 
            {
				//最后一次修改时间
                pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            }
            if (pReader["LastUpdatePersonID"] != DBNull.Value) 
            {
				//最后一次修改人标识
                pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            }
            // The cast to int? needs a boxed int, so IsDelete must be read as an int column; a bit
            // or smallint value would fail to unbox.
            if (pReader["IsDelete"] != DBNull.Value) 
            {
				//是否删除
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            }
            if (pReader["PersonID"] != DBNull.Value) 
            {
				//用户标识
                pInstance.PersonID = (string)pReader["PersonID"];
            }
            if (pReader["RecordID"] != DBNull.Value) 
            {
				//记录ID
                pInstance.RecordID = (string)pReader["RecordID"];
            }
            if (pReader["RType"] != DBNull.Value) 
            {
				//记录类型  课 KE   作业 ZY  et_wrong
                pInstance.RType = (string)pReader["RType"];
            }
        }
        #endregion
    }
}
