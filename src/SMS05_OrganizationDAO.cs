/*
 * Reads and writes organization rows in the SMS05_Organization table on SQL Server, using the
 * SQLHelper and CurrentUserInfo that the base class provides. Before building parameterized SQL,
 * each write stamps the audit columns from the current user's PersonID and the clock. Each write
 * takes an optional transaction and makes a plain call when that transaction is null. Deletion is
 * soft: rows get IsDelete=1 and stay in the table, and every read except GetAll(true) filters on
 * IsDelete=0. All reads turn rows into entities through the static Load method, and the
 * entity-based queries turn non-null entity properties into equality conditions before calling
 * Query or PagedQuery.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.App;
#endregion
using DALMERO.Utility;

namespace DALMERO.DAL {
    /// <summary>
    /// The interface members that take object keys are implemented explicitly. Each casts its key
    /// to Guid? and hands off to the public Guid? overload, so both entry points run the same SQL.
    /// </summary>
    public class SMS05_OrganizationDAO : BaseWSDAO
        , ICRUDable<SMS05_OrganizationInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<SMS05_OrganizationInfo> {
        #region Default Constructor
        /// <summary>
        /// Passes the user info to the base class. Every write in this class then reads PersonID
        /// from base.CurrentUserInfo for the audit columns.
        /// </summary>
        public SMS05_OrganizationDAO(WSUserInfo pUserInfo)
            : base(pUserInfo) {
        }
        #endregion

        #region ICRUDable<SMS05Organization> 成员

        /// <summary>
        /// Same as the two-argument overload with no transaction, so the insert runs as its own
        /// statement.
        /// </summary>
        public void Create(SMS05_OrganizationInfo pEntity) {
            this.Create(pEntity, null);
        }

        public void Create(SMS05_OrganizationInfo pEntity, IDbTransaction pTran) {
            if (pEntity == null) {
                throw new ArgumentNullException("pEntity");
            }

            // These stamps overwrite anything the caller set, and the entity is changed in place,
            // so the caller sees the stamped values afterward. The two DateTime.Now reads are
            // separate calls, so the create and update times can differ by a few ticks. IsDelete=0
            // marks the new row live, which the IsDelete=0 filters in every read rely on.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = base.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = base.CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;

            // The column list and the VALUES list must name the same ten fields. Each @name here
            // must also have a matching entry in the parameter array below.
            StringBuilder insertSQL = new StringBuilder();
            insertSQL.Append("insert into [SMS05_Organization](");
            insertSQL.Append("[TID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[OrgName],[Level],[ParentID],[sort])");
            insertSQL.Append(" values (");
            insertSQL.Append("@TID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@OrgName,@Level,@ParentID,@sort);");
            // SQL Server matches parameters by name, but the Value assignments below fill the
            // array by position. Adding or reordering a parameter means changing both blocks
            // together.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@OrgName", SqlDbType.VarChar,50),
					new SqlParameter("@Level", SqlDbType.VarChar,50),
					new SqlParameter("@ParentID", SqlDbType.VarChar,50),
					new SqlParameter("@sort", SqlDbType.Int,4)};
            // TID is copied from the entity as it is, and nothing in this method creates a key, so
            // the caller must set TID before Create.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.CreateDateTime;
            parameters[2].Value = pEntity.CreatePersonID;
            parameters[3].Value = pEntity.LastUpdateDateTime;
            parameters[4].Value = pEntity.LastUpdatePersonID;
            parameters[5].Value = pEntity.IsDelete;
            parameters[6].Value = pEntity.OrgName;
            parameters[7].Value = pEntity.Level;
            parameters[8].Value = pEntity.ParentID;
            parameters[9].Value = pEntity.sort;

            // The transaction is cast to SqlTransaction, so passing an IDbTransaction from another
            // provider throws InvalidCastException before any SQL runs.
            if (pTran != null) {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, insertSQL.ToString(), parameters);
            }
            else {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, insertSQL.ToString(), parameters);
            }
        }

        /// <summary>
        /// Returns null without touching the database when pID is null. Otherwise it formats the
        /// Guid into the statement text and returns null when no live row has that TID.
        /// </summary>
        public SMS05_OrganizationInfo GetByID(Guid? pID) {
            if (pID == null) {
                return null;
            }

            String strpID = pID.ToString();
            StringBuilder selectSQL = new StringBuilder();
            selectSQL.AppendFormat("select * from [SMS05_Organization] where [TID]='{0}' and IsDelete=0", strpID);

            SMS05_OrganizationInfo instance = null;
            // Only the first row is loaded, because the break leaves the loop after one Load. If
            // the reader has no rows, instance stays null.
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(selectSQL.ToString())) {
                while (reader.Read()) {
                    Load(reader, out instance);
                    break;
                }
            }
            return instance;
        }

        /// <summary>
        /// A boxed Guid or null casts cleanly to Guid?, and null then gives a null result. Any
        /// other object type throws InvalidCastException here.
        /// </summary>
        SMS05_OrganizationInfo ICRUDable<SMS05_OrganizationInfo>.GetByID(object pID) {
            Guid? ipID = (Guid?)pID;
            return GetByID(ipID);
        }

        /// <summary>
        /// "where 1=1" gives both branches the same shape. Either way the result is an array, empty
        /// when no rows match, never null.
        /// </summary>
        public SMS05_OrganizationInfo[] GetAll(Boolean pIncludeDeleted) {
            StringBuilder selectSQL = new StringBuilder();
            if (pIncludeDeleted) {
                selectSQL.AppendFormat("select * from [SMS05_Organization] where 1=1 ");
            }
            else {
                selectSQL.AppendFormat("select * from [SMS05_Organization] where IsDelete=0 ");
            }
            List<SMS05_OrganizationInfo> instanceList = new List<SMS05_OrganizationInfo>();
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(selectSQL.ToString())) {
                while (reader.Read()) {
                    SMS05_OrganizationInfo modelInstance;

                    Load(reader, out modelInstance);

                    instanceList.Add(modelInstance);
                }
            }
            return instanceList.ToArray();
        }

        /// <summary>
        /// The parameterless form leaves out soft-deleted rows.
        /// </summary>
        public SMS05_OrganizationInfo[] GetAll() {
            return this.GetAll(false);
        }

        /// <summary>
        /// Unlike UpdateNotNull, this writes every editable column from the entity whatever its
        /// value. The create columns and IsDelete are left untouched. The WHERE clause checks only
        /// TID, so a soft-deleted row is updated too.
        /// </summary>
        public void Update(SMS05_OrganizationInfo pEntity, IDbTransaction pTran) {
            if (pEntity == null) {
                throw new ArgumentNullException("pEntity");
            }

            // Only the last-update stamps are refreshed, in place on the caller's entity, so the
            // original creator and creation time are kept.
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = base.CurrentUserInfo.PersonID;

            StringBuilder updateSQL = new StringBuilder();
            updateSQL.Append("update [SMS05_Organization] set ");
            updateSQL.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[OrgName]=@OrgName,[Level]=@Level,[ParentID]=@ParentID,[sort]=@sort");
            updateSQL.Append(" where [TID]=@TID ;");


            // TID comes last here because it feeds the WHERE clause. The positional Value
            // assignments below follow this same order.
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@OrgName", SqlDbType.VarChar,50),
					new SqlParameter("@Level", SqlDbType.VarChar,50),
					new SqlParameter("@ParentID", SqlDbType.VarChar,50),
					new SqlParameter("@sort", SqlDbType.Int,4),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.OrgName;
            parameters[3].Value = pEntity.Level;
            parameters[4].Value = pEntity.ParentID;
            parameters[5].Value = pEntity.sort;
            parameters[6].Value = pEntity.TID;


            if (pTran != null) {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, updateSQL.ToString(), parameters);
            }
            else {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, updateSQL.ToString(), parameters);
            }
        }


        public void Update(SMS05_OrganizationInfo pEntity) {
            this.Update(pEntity, null);
        }

        /// <summary>
        /// Builds the SET list only from properties that are not null, so a caller can change a few
        /// columns by filling just those properties.
        /// </summary>
        public void UpdateNotNull(SMS05_OrganizationInfo pEntity, IDbTransaction pTran) {
            if (pEntity == null) {
                throw new ArgumentNullException("pEntity");
            }

            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = base.CurrentUserInfo.PersonID;

            // Each non-null property appends "[col]=@col," and adds its parameter, and
            // hasUpdateField records that at least one assignment was added. For example, with
            // OrgName and sort set plus the two stamps, the finished statement is "update
            // [SMS05_Organization] set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[OrgName]=@OrgName,[sort]=@sort
            // where [TID]=@TID;".
            Boolean hasUpdateField = false;
            List<SqlParameter> parameters = new List<SqlParameter>();
            StringBuilder updateSQL = new StringBuilder();
            updateSQL.Append("update [SMS05_Organization] set ");
            if (pEntity.LastUpdateDateTime != null) {
                updateSQL.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter tmpParameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                tmpParameter.Value = pEntity.LastUpdateDateTime;
                parameters.Add(tmpParameter);
                hasUpdateField = true;
            }
            if (pEntity.LastUpdatePersonID != null) {
                updateSQL.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter tmpParameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                tmpParameter.Value = pEntity.LastUpdatePersonID;
                parameters.Add(tmpParameter);
                hasUpdateField = true;
            }
            if (pEntity.OrgName != null) {
                updateSQL.Append("[OrgName]=@OrgName,");
                SqlParameter tmpParameter = new SqlParameter("@OrgName", SqlDbType.VarChar,50);
                tmpParameter.Value = pEntity.OrgName;
                parameters.Add(tmpParameter);
                hasUpdateField = true;
            }
            if (pEntity.Level != null) {
                updateSQL.Append("[Level]=@Level,");
                SqlParameter tmpParameter = new SqlParameter("@Level", SqlDbType.VarChar,50);
                tmpParameter.Value = pEntity.Level;
                parameters.Add(tmpParameter);
                hasUpdateField = true;
            }
            if (pEntity.ParentID != null) {
                updateSQL.Append("[ParentID]=@ParentID,");
                SqlParameter tmpParameter = new SqlParameter("@ParentID", SqlDbType.VarChar,50);
                tmpParameter.Value = pEntity.ParentID;
                parameters.Add(tmpParameter);
                hasUpdateField = true;
            }
            if (pEntity.sort != null) {
                updateSQL.Append("[sort]=@sort,");
                SqlParameter tmpParameter = new SqlParameter("@sort", SqlDbType.Int,4);
                tmpParameter.Value = pEntity.sort;
                parameters.Add(tmpParameter);
                hasUpdateField = true;
            }


            if (!hasUpdateField) {
                return;
            }
            // Drops the trailing comma left by the last appended assignment, so the SET list ends
            // cleanly before the WHERE clause.
            updateSQL.Remove(updateSQL.Length - 1, 1);

            // The key parameter is added after all SET parameters, and it is the only thing that
            // picks the row.
            updateSQL.AppendFormat(" where [TID]=@TID;");
            SqlParameter searchParameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            searchParameter.Value = pEntity.TID;
            parameters.Add(searchParameter);

            if (pTran != null) {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, updateSQL.ToString(), parameters.ToArray());
            }
            else {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, updateSQL.ToString(), parameters.ToArray());
            }
        }

        /// <summary>
        /// Same as the two-argument overload with no transaction.
        /// </summary>
        public void UpdateNotNull(SMS05_OrganizationInfo pEntity) {
            this.UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// Soft-deletes a single entity by its TID, with no transaction.
        /// </summary>
        public void Delete(SMS05_OrganizationInfo pEntity) {
            Delete(pEntity, null);
        }

        /// <summary>
        /// 更新单条记录.
        /// 实际上是更新IsDelete属性为删除状态,并没有实际删除记录.
        /// </summary>
        /// <param name="pEntity">要更新的实体</param>
        /// <param name="pTran">指定的事务.如果需要匹配事务,传入该参数.如果不需要,传入NULL</param>
        public void Delete(SMS05_OrganizationInfo pEntity, IDbTransaction pTran) {
            if (pEntity == null) {
                throw new ArgumentNullException("pEntity");
            }
            // A null key is an error here, while Delete(Guid?, IDbTransaction) just returns on a
            // null key.
            if (pEntity.TID == null) {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// Returns without running SQL when pID is null. The row stays in the table: it is marked
        /// IsDelete=1 and gets new last-update stamps.
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran) {
            if (pID == null) {
                return;
            }
            StringBuilder updateSQL = new StringBuilder();
            // getdate() takes the time from the database server's clock. Create and Update use
            // DateTime.Now on the application side, so the two kinds of stamp can come from
            // different clocks.
            updateSQL.AppendFormat("update [SMS05_Organization] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID;");

            SqlParameter[] parameters = new SqlParameter[] { 
                new SqlParameter() { ParameterName ="@LastUpdatePersonID",SqlDbType =SqlDbType.NVarChar,Size=50,Value= base.CurrentUserInfo.PersonID },
                new SqlParameter() { ParameterName ="@TID",SqlDbType =SqlDbType.UniqueIdentifier,Size=16,Value= pID } 
            };
            if (pTran != null) {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, updateSQL.ToString(), parameters);
            }
            else {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, updateSQL.ToString(), parameters);
            }
        }

        /// <summary>
        /// Casts the object key to Guid? (a boxed Guid or null works, other types throw
        /// InvalidCastException) and soft-deletes through the typed overload.
        /// </summary>
        void ICRUDable<SMS05_OrganizationInfo>.Delete(object pID, IDbTransaction pTran) {
            Guid? ipID = (Guid?)pID;
            this.Delete(ipID, pTran);
        }

        /// <summary>
        /// Collects each entity's TID into a parallel array. A null entity throws before any SQL
        /// runs, so no partial delete happens because of it.
        /// </summary>
        public void Delete(SMS05_OrganizationInfo[] pEntities, IDbTransaction pTran) {
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++) {
                if (pEntities[i] == null) {
                    throw new ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            this.Delete(ids, pTran);
        }

        /// <summary>
        /// Same as the two-argument overload with no transaction.
        /// </summary>
        public void Delete(SMS05_OrganizationInfo[] pEntities) {
            this.Delete(pEntities, null);
        }

        /// <summary>
        /// 删除多条记录.
        /// </summary>
        /// <param name="pIDs">要删除的记录的主键数组</param>
        public void Delete(Guid?[] pIDs) {
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// 删除多条记录.
        /// </summary>
        /// <param name="pIDs">要删除的记录的主键数组</param>
        /// <param name="pTran">指定的事务.如果需要匹配事务,传入该参数.如果不需要,传入NULL</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran) {
            // A null or empty array returns before any SQL is built, so no statement with an empty
            // IN list is ever sent.
            if (pIDs == null || pIDs.Length == 0) {
                return;
            }
            StringBuilder updateSQL = new StringBuilder();
            // Each key is written as a quoted item followed by a comma. For example, two keys give
            // "'k1','k2',", and the Substring below cuts off the final comma to leave "'k1','k2'".
            foreach (Guid? id in pIDs) {
                updateSQL.AppendFormat("'{0}',", id.ToString());
            }
            StringBuilder deleteSQLStr = new StringBuilder();
            // All listed rows are soft-deleted in one UPDATE statement. That keeps them inside a
            // single statement whether or not a transaction is passed.
            deleteSQLStr.Append("update [SMS05_Organization] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                            " where [TID] in (" + updateSQL.ToString().Substring(0, updateSQL.ToString().Length - 1) + ");");

            // Only the person ID is a parameter, because the keys are already written into the IN
            // list text.
            SqlParameter[] parameters =new SqlParameter[]{
                new SqlParameter() { ParameterName ="@LastUpdatePersonID",SqlDbType =SqlDbType.NVarChar,Size=50,Value= base.CurrentUserInfo.PersonID }
            };

            if (pTran != null) {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, deleteSQLStr.ToString(), parameters);
            }
            else {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, deleteSQLStr.ToString(), parameters);
            }
        }

        /// <summary>
        /// Enumerable.Cast unboxes each element to Guid?. Boxed Guids and nulls pass; any other
        /// element throws InvalidCastException when ToArray runs.
        /// </summary>
        void ICRUDable<SMS05_OrganizationInfo>.Delete(object[] pIDs, IDbTransaction pTran) {
            Guid?[] ipIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ipIDs, pTran);
        }

        /// <summary>
        /// Same conversion as the transactional form, then a soft delete with no transaction.
        /// </summary>
        void ICRUDable<SMS05_OrganizationInfo>.Delete(object[] pIDs) {
            Guid?[] ipIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ipIDs, null);
        }

        #endregion


        #region IQueryable<SMS05_OrganizationInfo> 成员

        /// <summary>
        /// Starts from the live-row filter and appends the WHERE and ORDER BY text that SQLUtil
        /// builds from the arguments. It returns an array, empty when nothing matches.
        /// </summary>
        public SMS05_OrganizationInfo[] Query(IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys) {
            StringBuilder selectSQL = new StringBuilder();
        selectSQL.AppendFormat("select * from [SMS05_Organization] where [IsDelete]=0",
                                 base.CurrentUserInfo.SchoolID);

            selectSQL.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            selectSQL.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<SMS05_OrganizationInfo> instanceList = new List<SMS05_OrganizationInfo>();
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(selectSQL.ToString())) {
                while (reader.Read()) {
                    SMS05_OrganizationInfo modelInstance;

                    Load(reader, out modelInstance);

                    instanceList.Add(modelInstance);
                }
            }
            return instanceList.ToArray();
        }

        /// <summary>
        /// Builds two statements side by side: a page query that numbers rows with row_number and
        /// keeps one window of them, and a count query with the same filters. pCurrentPageIndex
        /// counts from zero.
        /// </summary>
        public PagedQueryResult<SMS05_OrganizationInfo> PagedQuery(IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex) {
            StringBuilder selectSQL = new StringBuilder();
            StringBuilder selectSQLCount = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();

            // ##ORDERBY## holds a place for the ORDER BY, which is only known after the conditions
            // are added. It is filled in with Replace once sbOrder is built.
            selectSQL.AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [SMS05_Organization]  where [IsDelete]=0 ",
                                    base.CurrentUserInfo.SchoolID);
            selectSQLCount.AppendFormat("select count(1) from [SMS05_Organization]  where [IsDelete]=0 ",
                                    base.CurrentUserInfo.SchoolID);
            //根据pWhereConditions设置查询条件语句
            if (pWhereConditions != null) {
                // Each condition's expression is appended with " and " to both statements, so the
                // total count matches the set of rows being paged.
                foreach (IWhereCondition iwhere in pWhereConditions) {
                    selectSQL.AppendFormat(" and {0}", iwhere.GetExpression());
                    selectSQLCount.AppendFormat(" and {0}", iwhere.GetExpression());
                }
            }
            //用户设置pOrderBys的值，如果有值则按照对应字段升序或降序排序，如果为空则默认按TID规则排序
            if (pOrderBys != null && pOrderBys.Length > 0) {
                foreach (DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy orderby in pOrderBys) {
                    // Each field name is wrapped in brackets, and any ] inside it is doubled by
                    // EscapeBracketedName. For example, the name a]b becomes [a]]b] in the ORDER
                    // BY list.
                    sbOrder.AppendFormat("[{0}] {1},", EscapeBracketedName(orderby.FieldName), orderby.Direction == OrderByDirections.Ascending ? "asc" : "desc");
                }
                //注意规则结尾多出的 “，” 符号
                sbOrder.Remove(sbOrder.Length - 1, 1);
            }
            else {
                // row_number() needs an ORDER BY, so TID descending is used when the caller gives
                // no ordering.
                sbOrder.AppendFormat("[TID] desc");
            }
            selectSQL.Replace("##ORDERBY##", sbOrder.ToString());
            // Keeps row numbers in the range (size*index, size*(index+1)]. For example, size 10 at
            // index 2 gives ___rn >20 and <=30, which is rows 21 to 30.
            selectSQL.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            PagedQueryResult<SMS05_OrganizationInfo> instance = new PagedQueryResult<SMS05_OrganizationInfo>();
            List<SMS05_OrganizationInfo> instanceList = new List<SMS05_OrganizationInfo>();
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(selectSQL.ToString())) {
                while (reader.Read()) {
                    SMS05_OrganizationInfo modelInstance;

                    Load(reader, out modelInstance);

                    instanceList.Add(modelInstance);
                }
            }
            instance.Entities = instanceList.ToArray();

            //处理记录条数
            int rowCount = Convert.ToInt32(base.SQLHelper.ExecuteScalar(selectSQLCount.ToString()));
            // The count comes from a separate query, so RowCount is the total number of matching
            // live rows, not the number of rows on this page.
            instance.RowCount = rowCount;

            //处理页数
            int remainder;//余数
            // Rounds up: for example, 25 rows at size 10 gives 2 with remainder 5, so PageCount
            // becomes 3. Zero rows gives zero pages.
            instance.PageCount = Math.DivRem(rowCount, pPageSize, out remainder);
            if (remainder > 0)
                instance.PageCount++;

            return instance;
        }


        /// <summary>
        /// Turns the example entity into equality conditions, then runs an ordinary Query with
        /// them.
        /// </summary>
        public SMS05_OrganizationInfo[] QueryByEntity(SMS05_OrganizationInfo pQueryEntity, OrderBy[] pOrderBys) {
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(conditions, pOrderBys);
        }

        /// <summary>
        /// Same conversion as QueryByEntity, then passes the conditions to PagedQuery with the page
        /// arguments.
        /// </summary>
        public PagedQueryResult<SMS05_OrganizationInfo> PagedQueryByEntity(SMS05_OrganizationInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex) {
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(conditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        //根据实体的属性值，生成查询用的条件对象数组
        public static IWhereCondition[] GetWhereConditionByEntity(SMS05_OrganizationInfo pQueryEntity) {
            // Only non-null properties become conditions, and PagedQuery joins them with "and".
            // IsDelete is never turned into a condition, because the queries already force
            // IsDelete=0. An entity with every property null gives an empty array, and a null
            // entity throws NullReferenceException at the first property read.
            List<EqualsCondition> conditionList = new List<EqualsCondition>();
            if (pQueryEntity.TID != null) {
                conditionList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null) {
                conditionList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null) {
                conditionList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null) {
                conditionList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null) {
                conditionList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.OrgName != null) {
                conditionList.Add(new EqualsCondition() { FieldName = "OrgName", Value = pQueryEntity.OrgName });
            }
            if (pQueryEntity.Level != null) {
                conditionList.Add(new EqualsCondition() { FieldName = "Level", Value = pQueryEntity.Level });
            }
            if (pQueryEntity.ParentID != null) {
                conditionList.Add(new EqualsCondition() { FieldName = "ParentID", Value = pQueryEntity.ParentID });
            }
            if (pQueryEntity.sort != null) {
                conditionList.Add(new EqualsCondition() { FieldName = "sort", Value = pQueryEntity.sort });
            }
            return conditionList.ToArray();
        }
        #endregion


        #region 自定义方法
        /// <summary>
        /// Doubles each closing bracket so a name stays inside its [...] quoting, and a null name
        /// stays null.
        /// </summary>
        private static string EscapeBracketedName(string pName) {
            return pName == null ? null : pName.Replace("]", "]]");
        }

        /// <summary>
        /// Always creates a fresh entity and fills it by column name, so the order of columns from
        /// "select *" does not matter. The extra ___rn column in paged results is simply not read.
        /// </summary>
        public static void Load(IDataReader pReader, out SMS05_OrganizationInfo pInstance) {
            pInstance = new SMS05_OrganizationInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();

            // Each column is checked against DBNull first, because casting DBNull to a nullable
            // type throws. A NULL column leaves the property at its default, while a column of an
            // unexpected type throws InvalidCastException.
            if (pReader["TID"] != DBNull.Value)
                pInstance.TID = (Guid?)pReader["TID"];
            if (pReader["CreateDateTime"] != DBNull.Value)
                pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            if (pReader["CreatePersonID"] != DBNull.Value)
                pInstance.CreatePersonID = (String)pReader["CreatePersonID"];
            if (pReader["LastUpdateDateTime"] != DBNull.Value)
                pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            if (pReader["LastUpdatePersonID"] != DBNull.Value)
                pInstance.LastUpdatePersonID = (String)pReader["LastUpdatePersonID"];
            if (pReader["IsDelete"] != DBNull.Value)
                pInstance.IsDelete = (Int32?)pReader["IsDelete"];
            if (pReader["OrgName"] != DBNull.Value)
                pInstance.OrgName = (String)pReader["OrgName"];
            if (pReader["Level"] != DBNull.Value)
                pInstance.Level = (String)pReader["Level"];
            if (pReader["ParentID"] != DBNull.Value)
                pInstance.ParentID = (String)pReader["ParentID"];
            if (pReader["sort"] != DBNull.Value)
                pInstance.sort = (Int32?)pReader["sort"];
        }
        #endregion
    }
}
