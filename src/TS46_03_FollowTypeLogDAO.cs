/*
 * Reads and writes rows of the [TS46_03_FollowTypeLog] table, always limited to the school in
 * CurrentUserInfo.SchoolID. Create, Update and UpdateNotNull first write the caller's school and
 * audit stamps onto the entity and then send parameterised SQL. Reads show only rows with
 * IsDelete=0 unless GetAll(true) asks for all rows. Deletes are logical: they set IsDelete=1.
 * Query, PagedQuery and the query-by-entity helpers turn each result row into an entity through
 * the static Load method. Every write that takes a transaction casts the IDbTransaction to
 * SqlTransaction and runs on it; when the transaction is null, the helper runs the command on its
 * own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Entity;
using DALMERO.Utility;
namespace DALMERO.DAL
{
	/// <summary>
	/// Explicit interface members take object ids, cast them to Guid? and hand them to the typed
	/// overloads, so a single code path does the work.
	/// </summary>
	public class TS46_03_FollowTypeLogDAO : BaseWSDAO, ICRUDable<TS46_03_FollowTypeLogInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS46_03_FollowTypeLogInfo>
	{
		/// <summary>
		/// The user info goes to the base class. Every method below reads SchoolID and PersonID
		/// from CurrentUserInfo.
		/// </summary>
		public TS46_03_FollowTypeLogDAO(WSUserInfo pUserInfo) : base(pUserInfo) {}
        #region ICRUDable<TS46_03_FollowTypeLogInfo> 成员

        public void Create(TS46_03_FollowTypeLogInfo pEntity)
        {
            // A null transaction sends the insert through the non-transactional ExecuteNonQuery
            // branch.
            Create(pEntity, null);
        }

        public void Create(TS46_03_FollowTypeLogInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            //试图插入的对象的字段值设置。
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
			// The entity passed in is changed in place: SchoolID, the create and update stamps and
			// IsDelete=0 are always overwritten, so values the caller set there are ignored. The
			// two timestamps come from separate DateTime.Now calls and can differ by a few ticks.
			pEntity.CreateDateTime=DateTime.Now;
			pEntity.CreatePersonID=CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime=DateTime.Now;
			pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
			pEntity.IsDelete=0;

            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into [TS46_03_FollowTypeLog](");

            // TID is inserted as the entity carries it; this method never assigns it, so the
            // caller must fill it in first.
            sbSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ConsultID],[FollowType])");
            sbSql.Append(" values (");
            sbSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ConsultID,@FollowType);");

			// Each position in this array is matched by the index assignments below. Reordering
			// parameters means renumbering those assignments too.
			SqlParameter[] paramList = {
			new SqlParameter ("@TID", System.Data.SqlDbType.UniqueIdentifier,16),
			new SqlParameter ("@SchoolID", System.Data.SqlDbType.VarChar,50),
			new SqlParameter ("@CreateDateTime", System.Data.SqlDbType.DateTime,8),
			new SqlParameter ("@CreatePersonID", System.Data.SqlDbType.VarChar,50),
			new SqlParameter ("@LastUpdateDateTime", System.Data.SqlDbType.DateTime,8),
			new SqlParameter ("@LastUpdatePersonID", System.Data.SqlDbType.VarChar,50),
			new SqlParameter ("@IsDelete", System.Data.SqlDbType.Int,4),
			new SqlParameter ("@ConsultID", System.Data.SqlDbType.VarChar,50),
			new SqlParameter ("@FollowType", System.Data.SqlDbType.Int,4)
			};
			paramList[0].Value = pEntity.TID;
			paramList[1].Value = pEntity.SchoolID;
			paramList[2].Value = pEntity.CreateDateTime;
			paramList[3].Value = pEntity.CreatePersonID;
			paramList[4].Value = pEntity.LastUpdateDateTime;
			paramList[5].Value = pEntity.LastUpdatePersonID;
			paramList[6].Value = pEntity.IsDelete;
			paramList[7].Value = pEntity.ConsultID;
			paramList[8].Value = pEntity.FollowType;
            // A transaction that is not a SqlTransaction fails the cast with InvalidCastException
            // before any SQL is run.
            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, sbSql.ToString(),paramList);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sbSql.ToString(), paramList);
            }
        }
        public TS46_03_FollowTypeLogInfo GetByID(Guid? pID)
        {
            // A null id returns null without touching the database.
            if (!pID.HasValue)
            {
                return null;
            }
            var id = pID.ToString();
            StringBuilder sbSql = new StringBuilder();
            // The row must match the id, the current school and IsDelete=0. A soft-deleted row or
            // a row from another school therefore gives null.
            sbSql.AppendFormat("select * from [TS46_03_FollowTypeLog] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id,CurrentUserInfo.SchoolID);
            TS46_03_FollowTypeLogInfo result = default(TS46_03_FollowTypeLogInfo);
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                // The break keeps only the first row. If the reader has no rows, result keeps its
                // default of null.
                while (reader.Read())
                {
                    Load(reader, out result);
                    break;
                }
            }
            return result;
        }
    
        TS46_03_FollowTypeLogInfo ICRUDable<TS46_03_FollowTypeLogInfo>.GetByID(object pID)
        {
            // A boxed Guid, a Guid? or null all cast fine. Any other type throws
            // InvalidCastException.
            Guid? typeValue = (Guid?)pID;
            return GetByID(typeValue);
        }
        /// <summary>
        /// 获取[TS46_03_FollowTypeLog]的所有对象。
        /// </summary>
        /// <param name="pIncludeDeleted">如果为true，则查出所有数据。
        /// 否则只查出IsDelete不为1的数据。</param>
        /// <returns></returns>
        public TS46_03_FollowTypeLogInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder sbSql = new StringBuilder();
            // The "1=1" branch gives both SQL texts the same shape. The {0} slot is always filled
            // with an empty string, so only the IsDelete filter differs.
            if (pIncludeDeleted)
            {
			sbSql.AppendFormat("select * from [TS46_03_FollowTypeLog] where 1=1 {0} and SchoolID='{1}'","",CurrentUserInfo.SchoolID);
            }
            else
            {
				sbSql.AppendFormat("select * from [TS46_03_FollowTypeLog] where IsDelete=0 {0} and SchoolID='{1}'","",CurrentUserInfo.SchoolID);
            }
            
            List<TS46_03_FollowTypeLogInfo> resultList = new List<TS46_03_FollowTypeLogInfo>();
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    TS46_03_FollowTypeLogInfo instance;
                    Load(reader, out instance);
                    resultList.Add(instance);
                }
            }
            // If nothing matches, the result is an empty array, never null.
            return resultList.ToArray();
        }

        public TS46_03_FollowTypeLogInfo[] GetAll()
        {
            // The parameterless overload leaves out soft-deleted rows.
            return GetAll(false);
        }

 
        /// <summary>
        /// Only the two update stamps, ConsultID and FollowType are written. SchoolID, the create
        /// stamps and IsDelete stay as they are in the row. The row is matched by TID together with
        /// the current school, so a TID from another school updates nothing.
        /// </summary>
        public void Update(TS46_03_FollowTypeLogInfo pEntity, System.Data.IDbTransaction pTran)
        {
           if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            //试图更新的对象的字段值设置。
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime=DateTime.Now;
			pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;

            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [TS46_03_FollowTypeLog] set ");

            sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ConsultID]=@ConsultID,[FollowType]=@FollowType");
            sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

			SqlParameter[] paramList = {
			new SqlParameter ("@LastUpdateDateTime", System.Data.SqlDbType.DateTime,8),
			new SqlParameter ("@LastUpdatePersonID", System.Data.SqlDbType.VarChar,50),
			new SqlParameter ("@ConsultID", System.Data.SqlDbType.VarChar,50),
			new SqlParameter ("@FollowType", System.Data.SqlDbType.Int,4),
			new SqlParameter ("@TID", System.Data.SqlDbType.UniqueIdentifier,16),
			new SqlParameter ("@SchoolID", System.Data.SqlDbType.VarChar,50)
			};
			paramList[0].Value = pEntity.LastUpdateDateTime;
			paramList[1].Value = pEntity.LastUpdatePersonID;
			paramList[2].Value = pEntity.ConsultID;
			paramList[3].Value = pEntity.FollowType;
			paramList[4].Value = pEntity.TID;
			// A null SchoolID is passed as DBNull because SqlParameter needs DBNull to send a
			// database NULL.
			paramList[5].Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value;

            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, sbSql.ToString(), paramList);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sbSql.ToString(), paramList);
            }
        }

 /// <summary>
 /// Delegates with a null transaction, so the update runs without one.
 /// </summary>
 public void Update(TS46_03_FollowTypeLogInfo pEntity)
        {
            Update(pEntity, null);
        }
 /// <summary>
 /// Builds the SET list only from the entity properties that are not null, so null properties keep
 /// their stored values rather than being cleared.
 /// </summary>
 public void UpdateNotNull(TS46_03_FollowTypeLogInfo pEntity,System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            //试图更新的对象的字段值设置。
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime=DateTime.Now;
			pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;

            // Records whether at least one "column=@param," clause was appended, so that an empty
            // SET list is never sent.
            bool existsUpdateField = false;
            List<SqlParameter> sqlParamList = new List<SqlParameter>();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [TS46_03_FollowTypeLog] set ");

            // Each block below appends a clause that ends in a comma and adds a matching parameter
            // to the list. The final comma is trimmed after the last block.
            if (pEntity.LastUpdateDateTime!=null){
			        sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
					SqlParameter paramLastUpdateDateTime=new SqlParameter ("@LastUpdateDateTime", System.Data.SqlDbType.DateTime,8);
					paramLastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
					sqlParamList.Add(paramLastUpdateDateTime);
            existsUpdateField = true; 
			}
			if (pEntity.LastUpdatePersonID != null)
			 {
			        sbSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
					SqlParameter paramLastUpdatePersonID=new SqlParameter ("@LastUpdatePersonID", System.Data.SqlDbType.VarChar,50);
					paramLastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
					sqlParamList.Add(paramLastUpdatePersonID);
            existsUpdateField = true; 
			}
			if (pEntity.ConsultID != null)
			 {
			        sbSql.Append("[ConsultID]=@ConsultID,");
					SqlParameter paramConsultID=new SqlParameter ("@ConsultID", System.Data.SqlDbType.VarChar,50);
					paramConsultID.Value = pEntity.ConsultID;
					sqlParamList.Add(paramConsultID);
            existsUpdateField = true; 
			}
			if (pEntity.FollowType != null)
			{
			        sbSql.Append("[FollowType]=@FollowType,");
					SqlParameter paramFollowType=new SqlParameter ("@FollowType", System.Data.SqlDbType.Int,4);
					paramFollowType.Value = pEntity.FollowType;
					sqlParamList.Add(paramFollowType);
            existsUpdateField = true; 
			}
            // If no property qualified, the method returns without running any SQL.
            if(existsUpdateField==false){return;}
            // Drops the trailing comma from the last clause. For example, "set
            // [ConsultID]=@ConsultID," becomes "set [ConsultID]=@ConsultID" before the WHERE
            // clause is added.
            sbSql.Remove(sbSql.Length - 1, 1);
            sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// The key parameters are added after the SET parameters. SqlClient binds parameters by
			// name, so the order in the list does not matter.
			SqlParameter paramTID=new SqlParameter ("@TID", System.Data.SqlDbType.UniqueIdentifier,16);
			paramTID.Value=pEntity.TID;
			sqlParamList.Add(paramTID);
			SqlParameter paramSchoolID=new SqlParameter ("@SchoolID", System.Data.SqlDbType.VarChar,50);
			paramSchoolID.Value=(object)CurrentUserInfo.SchoolID ?? DBNull.Value;
			sqlParamList.Add(paramSchoolID);
            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, sbSql.ToString(), sqlParamList.ToArray());
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sbSql.ToString(), sqlParamList.ToArray());
            }

        }
        /// <summary>
        /// Delegates with a null transaction.
        /// </summary>
        public void UpdateNotNull(TS46_03_FollowTypeLogInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
        }
 
        public void Delete(TS46_03_FollowTypeLogInfo pEntity)
        {
            // Delegates with a null transaction, so the logical delete runs without one.
            Delete(pEntity, null);
        }
        public void Delete(TS46_03_FollowTypeLogInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // An entity without a TID is rejected here. The Guid? overload it calls would
            // otherwise return quietly on a null id.
            if (pEntity.TID==null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            Delete(pEntity.TID, pTran);
        }
		/// <summary>
		/// 按照特定的ID删除数据，为了统一软件代码的规范性，所有的删除都是逻辑删除。
		/// </summary>
        public void Delete(Guid? pID, System.Data.IDbTransaction pTran)
        {
            if (!pID.HasValue)
            {
                return;
            }

            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat("update [TS46_03_FollowTypeLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameterList = { 
                                       new SqlParameter(){ParameterName="@LastUpdatePersonID", SqlDbType =System.Data.SqlDbType.NVarChar, Size=50, Value =CurrentUserInfo.PersonID }
                                      ,new SqlParameter(){ParameterName="@SchoolID", SqlDbType =System.Data.SqlDbType.VarChar, Size=50, Value = CurrentUserInfo.SchoolID}
                                      ,new SqlParameter(){ParameterName="@TID", SqlDbType =System.Data.SqlDbType.UniqueIdentifier, Size=16, Value = pID  }
                                      };

            // Same transaction choice as the other writes: the cast needs a SqlTransaction, and a
            // null transaction runs the command alone.
            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, sbSql.ToString(), parameterList);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sbSql.ToString(), parameterList);
            }
        }

        void ICRUDable<TS46_03_FollowTypeLogInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
        {
            // A null object becomes a null Guid?, which the typed overload ignores.
            Guid? typeValue = (Guid?)pID;
            this.Delete(typeValue,pTran);
        }

        public void Delete(TS46_03_FollowTypeLogInfo[] pEntities, System.Data.IDbTransaction pTran)
        {
           // All TIDs are gathered before any SQL runs. A null entity throws before the database
           // is touched. An empty array flows through to the id overload, which returns without
           // work.
           Guid?[] idArray = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                    throw new System.ArgumentNullException("pEntity");
                idArray[i] = pEntities[i].TID;
            }
            Delete(idArray, pTran);
        }

        /// <summary>
        /// Delegates with a null transaction.
        /// </summary>
        public void Delete(TS46_03_FollowTypeLogInfo[] pEntities)
        {
            Delete(pEntities, null);
        }


        /// <summary>
        /// Delegates with a null transaction.
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }

        public void Delete(Guid?[] pIDs, System.Data.IDbTransaction pTran)
        {
            // A null or empty id list is a no-op.
            if (pIDs == null || pIDs.Length == 0) return;

            StringBuilder idBuilder = new StringBuilder();
            // Each id is quoted and followed by a comma. For example, two ids produce
            // "'id1','id2',", and the Substring below cuts off the last character to remove the
            // trailing comma.
            foreach (Guid? id in pIDs)
            {
               idBuilder.AppendFormat("'{0}',", id.ToString());
            }

            StringBuilder sbSql = new StringBuilder();
            // One UPDATE covers every listed id, so all matched rows get the same getdate() stamp
            // and person. Only rows of the current school are affected.
            sbSql.Append("update [TS46_03_FollowTypeLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                " where [TID] in (" + idBuilder.ToString().Substring(0, idBuilder.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] parameterList = { 
                                       new SqlParameter(){ParameterName="@LastUpdatePersonID", SqlDbType =System.Data.SqlDbType.NVarChar, Size=50, Value =CurrentUserInfo.PersonID }
                                      ,new SqlParameter(){ParameterName="@SchoolID", SqlDbType =System.Data.SqlDbType.VarChar, Size=50, Value = CurrentUserInfo.SchoolID}
                                      };

            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, sbSql.ToString(), parameterList);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sbSql.ToString(), parameterList);
            }
        }

        void ICRUDable<TS46_03_FollowTypeLogInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element. Null elements become null Guid? values, and
            // elements of any other type throw InvalidCastException when ToArray enumerates them.
            Guid?[] typeValue=pIDs.Cast<Guid?>().ToArray();
            this.Delete(typeValue, pTran);
        }

        void ICRUDable<TS46_03_FollowTypeLogInfo>.Delete(object[] pIDs)
        {
             // Same conversion as above, with no transaction.
             Guid?[] typeValue=pIDs.Cast<Guid?>().ToArray();
            this.Delete(typeValue, null);
        }
		#endregion


		#region IQueryable<TS46_03_FollowTypeLogInfo> 成员

		/// <summary>
		/// The fixed prefix already limits results to the school's rows that are not deleted. The
		/// fragments from SQLUtil are appended directly after it, so they must follow that WHERE
		/// clause.
		/// </summary>
		public TS46_03_FollowTypeLogInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat("select * from [TS46_03_FollowTypeLog] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);
            sbSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			sbSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<TS46_03_FollowTypeLogInfo> resultList = new List<TS46_03_FollowTypeLogInfo>();
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    TS46_03_FollowTypeLogInfo instance;
					Load(reader, out instance);
                    resultList.Add(instance);
                }
            }
            // If nothing matches, the result is an empty array.
            return resultList.ToArray();

		}

        public PagedQueryResult<TS46_03_FollowTypeLogInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			StringBuilder sbSql = new StringBuilder();
            StringBuilder sbSqlCount = new StringBuilder();
            var tempSchoolID = CurrentUserInfo.SchoolID;
            // The data query and the count query get the same filters, so RowCount describes the
            // same set of rows that pages are cut from.
            sbSql.AppendFormat("select * from [TS46_03_FollowTypeLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ", tempSchoolID);
            sbSqlCount.AppendFormat("select count(1) from [TS46_03_FollowTypeLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ", tempSchoolID);
            if (pWhereConditions != null)
            {
                foreach (var condition in pWhereConditions)
                {
                    // Each condition's expression is joined with " and ". A null conditions array
                    // adds no extra filter.
                    sbSql.AppendFormat(" and {0}", condition.GetExpression());
                    sbSqlCount.AppendFormat(" and {0}", condition.GetExpression());
                }
            }

            StringBuilder sbOrderBy = new StringBuilder();
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (var orderBy in pOrderBys)
                {
                    // Each field is bracketed, with any "]" doubled. For example, Follow]Type
                    // becomes [Follow]]Type]. Any direction other than Ascending sorts descending.
                    sbOrderBy.AppendFormat("[{0}] {1},", (orderBy.FieldName ?? string.Empty).Replace("]", "]]"), orderBy.Direction == OrderByDirections.Ascending ? "asc" : "desc");
                }
                sbOrderBy.Remove(sbOrderBy.Length - 1, 1);
            }
            else
            {
                // With no ordering given, row_number still needs an ORDER BY, so TID descending is
                // used.
                sbOrderBy.Append("[TID] desc");
            }

            // Wraps the filtered select as derived table t and numbers its rows from 1 in the
            // chosen order as ___rn.
            sbSql.Insert(0, "select * from (select row_number() over(order by " + sbOrderBy.ToString() + ") as ___rn,* from (");
            // Page index is zero-based. For example, pPageSize 10 and pCurrentPageIndex 2 keep
            // ___rn 21 to 30 (>20 and <=30).
            sbSql.AppendFormat(" ) as t ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
			
			PagedQueryResult<TS46_03_FollowTypeLogInfo> result = new PagedQueryResult<TS46_03_FollowTypeLogInfo>();
            List<TS46_03_FollowTypeLogInfo> resultList = new List<TS46_03_FollowTypeLogInfo>();
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    TS46_03_FollowTypeLogInfo instance;
                    Load(reader, out instance);
                    resultList.Add(instance);
                }
            }
            result.Entities = resultList.ToArray();

            // The total is read in a separate round trip after the page rows have been loaded.
            var count = Convert.ToInt32(base.SQLHelper.ExecuteScalar(sbSqlCount.ToString()));
            result.RowCount = count;
            int remainder = 0;
            // Rounds the page count up. For example, 25 rows at 10 per page gives 2 remainder 5,
            // which becomes 3 pages. A page size of 0 makes DivRem throw DivideByZeroException.
            result.PageCount = Math.DivRem(count, pPageSize, out remainder);
            if (remainder > 0)
            {
                result.PageCount++;
            }
			return result;

		}
        /// <summary>
        /// Executes a query such that the query condition is based on an entity object.
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <param name="pOrderBys"></param>
        /// <returns></returns>
        public TS46_03_FollowTypeLogInfo[] QueryByEntity(TS46_03_FollowTypeLogInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Turns the entity's non-null properties into equality conditions. Query then adds its
            // own school and IsDelete filters.
            var whereConditionList = GetWhereConditionByEntity(pQueryEntity);
			return this.Query(whereConditionList, pOrderBys);
        }
        /// <summary>
        /// 执行分页查询，分页查询的条件基于一个实体对象。
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <param name="pOrderBys"></param>
        /// <param name="pPageSize"></param>
        /// <param name="pCurrentPageIndex"></param>
        /// <returns></returns>
        public PagedQueryResult<TS46_03_FollowTypeLogInfo> PagedQueryByEntity(TS46_03_FollowTypeLogInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same condition building as above, followed by the paged query.
            var whereConditionList = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(whereConditionList, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 获取等值查询的条件。
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <returns></returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS46_03_FollowTypeLogInfo pQueryEntity)
        {
            // SchoolID and IsDelete are never added here, because both query methods already fix
            // them. A null pQueryEntity throws NullReferenceException at the first property check.
            // An entity with every property null gives an empty condition array.
            List<EqualsCondition> whereConditionList = new List<EqualsCondition>();

			if (pQueryEntity.TID != null)
			{whereConditionList.Add(new EqualsCondition() { FieldName = "TID",  Value = pQueryEntity.TID });}

			if (pQueryEntity.CreateDateTime != null)
			{whereConditionList.Add(new EqualsCondition() { FieldName = "CreateDateTime",  Value = pQueryEntity.CreateDateTime });}

			if (pQueryEntity.CreatePersonID != null)
			{whereConditionList.Add(new EqualsCondition() { FieldName = "CreatePersonID",  Value = pQueryEntity.CreatePersonID });}

			if (pQueryEntity.LastUpdateDateTime != null)
			{whereConditionList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime",  Value = pQueryEntity.LastUpdateDateTime });}

			if (pQueryEntity.LastUpdatePersonID != null)
			{whereConditionList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID",  Value = pQueryEntity.LastUpdatePersonID });}

			if (pQueryEntity.ConsultID != null)
			{whereConditionList.Add(new EqualsCondition() { FieldName = "ConsultID",  Value = pQueryEntity.ConsultID });}

			if (pQueryEntity.FollowType != null)
			{whereConditionList.Add(new EqualsCondition() { FieldName = "FollowType",  Value = pQueryEntity.FollowType });}

            return whereConditionList.ToArray();
        }
     #endregion

        #region 由SQLDataReader加载对象。

        /// <summary>
        /// Builds a new entity from the current reader row and attaches a freshly created
        /// PersistenceHandle, on which Load is called before any field is copied.
        /// </summary>
        public static void Load(System.Data.IDataReader pReader, out TS46_03_FollowTypeLogInfo pInstance)
        {
            pInstance =new TS46_03_FollowTypeLogInfo();
        	((DALMERO.Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
        	((DALMERO.Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle.Load();

			// Each column is copied only when it is not DBNull, so a NULL column leaves that
			// property at its default. Each cast needs a matching column type; for example, TID
			// must hold a uniqueidentifier, or the unboxing throws InvalidCastException. A column
			// name missing from the result set makes the reader's indexer throw.
			if (pReader["TID"]!=System.DBNull.Value)
			{			
				pInstance.TID=(Guid?)pReader["TID"];
			}
			if (pReader["SchoolID"]!=System.DBNull.Value)
			{
				pInstance.SchoolID=(System.String)pReader["SchoolID"];
			}
			if (pReader["CreateDateTime"]!=System.DBNull.Value)
			{			
				pInstance.CreateDateTime=(System.DateTime?)pReader["CreateDateTime"];
			}
			if (pReader["CreatePersonID"]!=System.DBNull.Value)
			{
				pInstance.CreatePersonID=(System.String)pReader["CreatePersonID"];
			}
			if (pReader["LastUpdateDateTime"]!=System.DBNull.Value)
			{			
				pInstance.LastUpdateDateTime=(System.DateTime?)pReader["LastUpdateDateTime"];
			}
			if (pReader["LastUpdatePersonID"]!=System.DBNull.Value)
			{
				pInstance.LastUpdatePersonID=(System.String)pReader["LastUpdatePersonID"];
			}
			if (pReader["IsDelete"]!=System.DBNull.Value)
			{			
				pInstance.IsDelete=(System.Int32?)pReader["IsDelete"];
			}
			if (pReader["ConsultID"]!=System.DBNull.Value)
			{
				pInstance.ConsultID=(System.String)pReader["ConsultID"];
			}
			if (pReader["FollowType"]!=System.DBNull.Value)
			{			
				pInstance.FollowType=(System.Int32?)pReader["FollowType"];
			}

        }

        #endregion
	}
}
