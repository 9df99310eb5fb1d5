/*
 * Maps rows of the MS37_SchoolStage table to MS37_SchoolStageInfo objects for the school of the
 * user passed to the constructor. Every read, update and delete filters on a SchoolID taken from
 * CurrentUserInfo, and writes stamp the audit columns from the same user, so one instance works
 * within one school. Deletes are soft: they set IsDelete to 1, and the reads here skip such rows
 * unless GetAll(true) is used. Each write has an overload that takes an IDbTransaction and runs on
 * it through SQLHelper, and an overload without one that passes null and runs on its own. Every
 * row is turned into an object by the static Load method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DALMERO.Entity;
using DALMERO.Utility;
using System.Data.SqlClient;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using System.Data;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{

    /// <summary>
    /// Implements both the CRUD contract and the query contract for MS37_SchoolStageInfo;
    /// object-typed interface members are implemented explicitly and forward to the Guid?-typed
    /// public overloads.
    /// </summary>
    public class MS37_SchoolStageDAO : BaseWSDAO, ICRUDable<MS37_SchoolStageInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS37_SchoolStageInfo>
    {
        /// <summary>
        /// The user info given here becomes CurrentUserInfo in the base class, and its SchoolID and
        /// PersonID scope and stamp every statement this object issues.
        /// </summary>
        public MS37_SchoolStageDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {

        }

        public void Create(MS37_SchoolStageInfo pEntity)
        {
            // Passing null as the transaction makes the other overload run the insert without a
            // transaction.
            this.Create(pEntity, null);
        }

        public void Create(MS37_SchoolStageInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null) { throw new ArgumentNullException("pEntity"); }

            // The caller's SchoolID is always overwritten, so an entity can only be inserted into
            // the current user's school.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // Creation and last-update times are read in two separate DateTime.Now calls, so they
            // can differ by a few ticks; both use the web server's clock, not the database's.
            pEntity.CreateDateTime = System.DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // New rows always start as not deleted, whatever IsDelete the caller set.
            pEntity.IsDelete = 0;

            StringBuilder sbSql = new StringBuilder();

            sbSql.Append("insert into [MS37_SchoolStage](");
            sbSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[Stage],[BeginDate],[EndDate])");

            sbSql.Append(" values (");
            // TID is inserted exactly as the entity carries it; no key is generated here, so the
            // caller must assign it beforehand.
            sbSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@Stage,@BeginDate,@EndDate);");

            SqlParameter[] pars = new SqlParameter[]{
					 new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16)
					,new SqlParameter("@SchoolID", SqlDbType.VarChar,50)
					,new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8)
					,new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50)
					,new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8)
					,new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50)
					,new SqlParameter("@IsDelete", SqlDbType.Int,4)
					,new SqlParameter("@Stage", SqlDbType.VarChar,50)
					,new SqlParameter("@BeginDate", SqlDbType.DateTime,8)
					,new SqlParameter("@EndDate", SqlDbType.DateTime,8)};
            // Values are bound by array index, so the order of these assignments must match the
            // order of the parameter array above; adding a column means adding it to both the SQL
            // and the same position in both lists.
            pars[0].Value = pEntity.TID;
            pars[1].Value = pEntity.SchoolID;
            pars[2].Value = pEntity.CreateDateTime;
            pars[3].Value = pEntity.CreatePersonID;
            pars[4].Value = pEntity.LastUpdateDateTime;
            pars[5].Value = pEntity.LastUpdatePersonID;
            pars[6].Value = pEntity.IsDelete;
            pars[7].Value = pEntity.Stage;
            pars[8].Value = pEntity.BeginDate;
            pars[9].Value = pEntity.EndDate;

            if (pTran != null)
            {
                // The IDbTransaction is cast to SqlTransaction, so passing any other transaction
                // implementation throws InvalidCastException.
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), pars);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), pars);
            }
        }

        /// <summary>
        /// 根据指定的主键值，获取数据库中相应的记录对象
        /// </summary>
        /// <param name=" pID ">值为null，函数直接返回null</param>
        /// <returns></returns>
        public MS37_SchoolStageInfo GetByID(Guid? pID)
        {
            // A null id returns null without touching the database.
            if (pID == null) { return null; }

            string mID = pID.ToString();
            StringBuilder sbSql = new StringBuilder();
            // The id and school are written into the SQL text, and the query also requires
            // IsDelete=0, so soft-deleted rows and rows of other schools are never returned.
            sbSql.AppendFormat("select * from [MS37_SchoolStage] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", mID, CurrentUserInfo.SchoolID);

            MS37_SchoolStageInfo instance = null;

            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                // At most one row is read; the break stops after the first, and if nothing
                // matches, instance stays null and null is returned.
                while (reader.Read())
                {
                    Load(reader, out instance);
                    break;
                }
            }

            return instance;
        }

        MS37_SchoolStageInfo ICRUDable<MS37_SchoolStageInfo>.GetByID(object pID)
        {
            // The object id is unboxed to Guid?, so a boxed Guid or null works and any other type
            // throws InvalidCastException.
            return GetByID((Guid?)pID);
        }

        public MS37_SchoolStageInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder sbSql = new StringBuilder();

            // With pIncludeDeleted true the IsDelete filter is dropped; the 1=1 only keeps the
            // shape of the where clause, so soft-deleted rows come back too.
            if (pIncludeDeleted)
            {
                sbSql.AppendFormat("select * from [MS37_SchoolStage] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                sbSql.AppendFormat("select * from [MS37_SchoolStage] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }

            List<MS37_SchoolStageInfo> resultList = new List<MS37_SchoolStageInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    MS37_SchoolStageInfo instance;
                    Load(reader, out instance);
                    resultList.Add(instance);
                }
            }

            // Returns an empty array, never null, when the school has no matching rows.
            return resultList.ToArray();
        }

        public MS37_SchoolStageInfo[] GetAll()
        {
            // The parameterless form excludes soft-deleted rows.
            return this.GetAll(false);
        }

        public void Update(MS37_SchoolStageInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null) { throw new ArgumentNullException("pEntity"); }

            // SchoolID is reset to the current user's school so the entity matches the scope used
            // in the where clause below.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [MS37_SchoolStage] set ");
            // Only the editable columns and the update audit fields are written; creation fields,
            // SchoolID and IsDelete stay unchanged. Null properties are written too, overwriting
            // stored values, unlike UpdateNotNull.
            sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[Stage]=@Stage,[BeginDate]=@BeginDate,[EndDate]=@EndDate");
            // Matching on both TID and SchoolID means a TID from another school updates no row
            // rather than changing that school's data.
            sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            SqlParameter[] pars = new SqlParameter[]{
					 new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8)
					,new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50)
					,new SqlParameter("@Stage", SqlDbType.VarChar,50)
					,new SqlParameter("@BeginDate", SqlDbType.DateTime,8)
					,new SqlParameter("@EndDate", SqlDbType.DateTime,8)
					,new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16)
					,new SqlParameter("@SchoolID", SqlDbType.VarChar,50)
                    };
            pars[0].Value = pEntity.LastUpdateDateTime;
            pars[1].Value = pEntity.LastUpdatePersonID;
            pars[2].Value = pEntity.Stage;
            pars[3].Value = pEntity.BeginDate;
            pars[4].Value = pEntity.EndDate;
            pars[5].Value = pEntity.TID;
            // The school parameter comes from CurrentUserInfo directly, and a null school is sent
            // as DBNull so the parameter is still supplied.
            pars[6].Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value;

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), pars);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), pars);
            }
        }

        /// <summary>
        /// Same full-column update without a transaction.
        /// </summary>
        public void Update(MS37_SchoolStageInfo pEntity)
        {
            this.Update(pEntity, null);
        }

        /// <summary>
        /// Builds the SET list only from non-null properties, so a partially filled entity updates
        /// just the fields it carries and keeps the stored values of the rest.
        /// </summary>
        public void UpdateNotNull(MS37_SchoolStageInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null) { throw new ArgumentNullException("pEntity"); }

            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            // These two audit values are set just before the checks below, so for
            // LastUpdateDateTime the clause is written on every call, keeping the update time
            // current even when no business field is given.
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            bool isSet = false;

            List<SqlParameter> pars = new List<SqlParameter>();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [MS37_SchoolStage] set ");
            // Each clause ends with a comma and adds its parameter and sets isSet; for example,
            // with only Stage and the audit fields set, the SET list becomes the two audit columns
            // plus [Stage]=@Stage, followed by a trailing comma.
            if (pEntity.LastUpdateDateTime != null) { sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,"); SqlParameter tmppar = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8); tmppar.Value = pEntity.LastUpdateDateTime; pars.Add(tmppar); isSet = true; }
            if (pEntity.LastUpdatePersonID != null) { sbSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,"); SqlParameter tmppar = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50); tmppar.Value = pEntity.LastUpdatePersonID; pars.Add(tmppar); isSet = true; }
            if (pEntity.Stage != null) { sbSql.Append("[Stage]=@Stage,"); SqlParameter tmppar = new SqlParameter("@Stage", SqlDbType.VarChar, 50); tmppar.Value = pEntity.Stage; pars.Add(tmppar); isSet = true; }
            if (pEntity.BeginDate != null) { sbSql.Append("[BeginDate]=@BeginDate,"); SqlParameter tmppar = new SqlParameter("@BeginDate", SqlDbType.DateTime, 8); tmppar.Value = pEntity.BeginDate; pars.Add(tmppar); isSet = true; }
            if (pEntity.EndDate != null) { sbSql.Append("[EndDate]=@EndDate,"); SqlParameter tmppar = new SqlParameter("@EndDate", SqlDbType.DateTime, 8); tmppar.Value = pEntity.EndDate; pars.Add(tmppar); isSet = true; }

            // If nothing was added, no statement is sent, because an empty SET list would not be
            // valid SQL.
            if (!isSet) { return; }

            // Drops the trailing comma left by the last clause added above, so the where clause
            // can follow.
            sbSql.Remove(sbSql.Length - 1, 1);

            sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter par = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            par.Value = pEntity.TID;
            pars.Add(par);
            SqlParameter schoolPar = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // As in Update, a null school is sent as DBNull so the parameter is always present.
            schoolPar.Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value;
            pars.Add(schoolPar);
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), pars.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), pars.ToArray());
            }
        }

        public void UpdateNotNull(MS37_SchoolStageInfo pEntity)
        {
            // Partial update without a transaction.
            this.UpdateNotNull(pEntity, null);
        }

        public void Delete(MS37_SchoolStageInfo pEntity)
        {
            this.Delete(pEntity, null);
        }

        public void Delete(MS37_SchoolStageInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null) { throw new ArgumentNullException("pEntity"); }

            // Unlike Delete(Guid?), which silently ignores a null id, the entity form throws when
            // the key is missing.
            if (pEntity.TID == null) { throw new ArgumentException("执行删除时,实体的主键属性值不能为null."); }

            this.Delete(pEntity.TID, pTran);
        }

        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null id is a no-op: no statement is run and no error is raised.
            if (pID == null) { return; }

            StringBuilder sbSql = new StringBuilder();

            // This is a soft delete: the row is kept with IsDelete=1. The update time comes from
            // the database's getdate(), not from DateTime.Now as in Create and Update, so it
            // follows the server clock.
            sbSql.AppendFormat("update [MS37_SchoolStage] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The person id is sent as NVarChar here while the writes above send it as VarChar.
            SqlParameter[] pars = new SqlParameter[]{
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=base.CurrentUserInfo.PersonID},
                 new SqlParameter(){ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar,Size=50,Value=base.CurrentUserInfo.SchoolID},
                new SqlParameter(){ParameterName = "@TID",SqlDbType = SqlDbType.UniqueIdentifier,Size = 16,Value =pID}
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), pars);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), pars);
            }
        }


        void ICRUDable<MS37_SchoolStageInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // The object id is unboxed to Guid?; any other type throws InvalidCastException before
            // any SQL runs.
            this.Delete((Guid?)pID, pTran);
        }

        public void Delete(MS37_SchoolStageInfo[] pEntities, IDbTransaction pTran)
        {
            // Collects the keys first, so a null entity anywhere in the array throws before any
            // row is deleted; a null array throws when its Length is read.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null) { throw new ArgumentNullException("pEntity"); }
                ids[i] = pEntities[i].TID;
            }
            // The keys go to the batch overload, which marks them all deleted in a single
            // statement.
            this.Delete(ids, pTran);
        }

        public void Delete(MS37_SchoolStageInfo[] pEntities)
        {
            this.Delete(pEntities, null);
        }

        public void Delete(Guid?[] pIDs)
        {
            this.Delete(pIDs, null);
        }

        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty list returns early; without this, trimming the trailing comma below
            // would call Substring with a length of -1 and throw.
            if (pIDs == null || pIDs.Length == 0) { return; }

            StringBuilder sbIDs = new StringBuilder();

            foreach (Guid? id in pIDs)
            {
                // Each key is quoted and followed by a comma, e.g. two ids give 'id1','id2',
                // before the last comma is removed below.
                sbIDs.AppendFormat("'{0}',", id.ToString());
            }

            StringBuilder sbSql = new StringBuilder();
            // The key list is written into the SQL text while the person and school go in as
            // parameters, and the SchoolID condition limits the soft delete to the current
            // school's rows.
            sbSql.Append("update [MS37_SchoolStage] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + sbIDs.ToString().Substring(0, sbIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] pars = new SqlParameter[]{
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=base.CurrentUserInfo.PersonID},
                 new SqlParameter(){ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar,Size=50,Value=base.CurrentUserInfo.SchoolID}
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), pars);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), pars);
            }
        }

        void ICRUDable<MS37_SchoolStageInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast unboxes each element to Guid?, so an element of any other type throws
            // InvalidCastException while the array is being built, before the delete runs.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, pTran);
        }

        void ICRUDable<MS37_SchoolStageInfo>.Delete(object[] pIDs)
        {
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            // Same conversion, then the batch delete without a transaction.
            this.Delete(ids, null);
        }

        #region IQueryable<MS37_SchoolStageInfo> 成员

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="pWhereConditions"></param>
        /// <param name="pOrderBys"></param>
        /// <returns></returns>
        public MS37_SchoolStageInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder sbSql = new StringBuilder();
            // The base filter always restricts results to non-deleted rows of the current school;
            // caller conditions are appended after it and can only narrow this set.
            sbSql.AppendFormat("select * from [MS37_SchoolStage] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);

            // The where and order-by text come from SQLUtil and are appended in that order, so the
            // order-by must be the last part of the statement.
            sbSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));

            sbSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<MS37_SchoolStageInfo> resultList = new List<MS37_SchoolStageInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    MS37_SchoolStageInfo instance;
                    Load(reader, out instance);
                    resultList.Add(instance);
                }
            }

            return resultList.ToArray();
        }


        /// <summary>
        /// 带分页查询
        /// </summary>
        /// <param name="pWhereConditions"></param>
        /// <param name="pOrderBys"></param>
        /// <param name="pPageSize"></param>
        /// <param name="pCurrentPageIndex"></param>
        /// <returns></returns>
        public Infrastructure.Utility.DataAccess.PagedQueryResult<MS37_SchoolStageInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Builds two statements with the same filters: one reads a page of rows and the other
            // counts every matching row, to compute RowCount and PageCount.
            StringBuilder sbSql = new StringBuilder();
            StringBuilder sbSqlCount = new StringBuilder();
            sbSql.AppendFormat("select * from [MS37_SchoolStage]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            sbSqlCount.AppendFormat("select count(1) from [MS37_SchoolStage]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);

            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    // Each condition's expression is prefixed with " and " and added to both
                    // statements, so the rows returned and the count use the same filter.
                    sbSql.AppendFormat(" and {0}", condition.GetExpression());
                    sbSqlCount.AppendFormat(" and {0}", condition.GetExpression());
                }
            }

            StringBuilder sbOrderBy = new StringBuilder();
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy order in pOrderBys)
                {
                    // Each field name is wrapped in brackets with any "]" doubled, so a name with
                    // brackets stays a single quoted identifier; a null name becomes an empty []
                    // identifier.
                    sbOrderBy.AppendFormat("[{0}] {1},", (order.FieldName ?? string.Empty).Replace("]", "]]"), order.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Removes the comma left after the last sort column.
                sbOrderBy.Remove(sbOrderBy.Length - 1, 1);
            }
            else
            {
                // Without a sort order the pages are numbered by TID descending, which gives
                // row_number a fixed order so pages follow on from one another.
                sbOrderBy.Append("[TID] desc");
            }

            // Wraps the filtered select as subquery t and numbers its rows in the chosen order as
            // ___rn, so the outer query can pick a range of row numbers.
            sbSql.Insert(0, string.Format("select * from (select row_number() over(order by {0}) as ___rn,t.* from (", sbOrderBy.ToString()));
            // Page index is zero-based: with page size 10 and index 2 the range is ___rn > 20 and
            // ___rn <= 30, i.e. rows 21 to 30; index 0 gives rows 1 to 10.
            sbSql.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS37_SchoolStageInfo> queryResult = new PagedQueryResult<MS37_SchoolStageInfo>();
            List<MS37_SchoolStageInfo> resultList = new List<MS37_SchoolStageInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    MS37_SchoolStageInfo instance;
                    Load(reader, out instance);
                    resultList.Add(instance);
                }
            }
            queryResult.Entities = resultList.ToArray();

            // The count runs as a separate query after the page is read, so the two can differ if
            // rows change in between.
            int rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(sbSqlCount.ToString()));
            queryResult.RowCount = rowCount;
            int yushu = 0; ;
            // PageCount is rounded up: 25 rows at page size 10 give quotient 2 and remainder 5,
            // which becomes 3 pages. A page size of 0 makes DivRem throw DivideByZeroException,
            // after the page query has already run.
            queryResult.PageCount = Math.DivRem(rowCount, pPageSize, out yushu);
            if (yushu > 0)
            {
                queryResult.PageCount++;
            }

            return queryResult;
        }

        public MS37_SchoolStageInfo[] QueryByEntity(MS37_SchoolStageInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Each non-null property of the sample entity becomes an equality condition, so
            // QueryByEntity finds rows matching all given fields within the current school.
            IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);

            return this.Query(wheres, pOrderBys);
        }

        public PagedQueryResult<MS37_SchoolStageInfo> PagedQueryByEntity(MS37_SchoolStageInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion as QueryByEntity, with the paging rules of PagedQuery.
            IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);

            return this.PagedQuery(wheres, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 将实体类转换为查询条件
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <returns></returns>
        public static IWhereCondition[] GetWhereConditionByEntity(MS37_SchoolStageInfo pQueryEntity)
        {
            // SchoolID and IsDelete are never turned into conditions, because the query methods
            // already fix them to the current school and to not deleted. A null entity throws
            // NullReferenceException on the first property read.
            List<EqualsCondition> swcList = new List<EqualsCondition>();

            if (pQueryEntity.TID != null)
            {
                swcList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                swcList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                swcList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                swcList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                swcList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.Stage != null)
            {
                swcList.Add(new EqualsCondition() { FieldName = "Stage", Value = pQueryEntity.Stage });
            }
            if (pQueryEntity.BeginDate != null)
            {
                swcList.Add(new EqualsCondition() { FieldName = "BeginDate", Value = pQueryEntity.BeginDate });
            }
            if (pQueryEntity.EndDate != null)
            {
                swcList.Add(new EqualsCondition() { FieldName = "EndDate", Value = pQueryEntity.EndDate });
            }

            // An entity with no properties set gives an empty array, so PagedQuery adds no extra
            // filter.
            return swcList.ToArray();
        }

        public static void Load(IDataReader pReader, out MS37_SchoolStageInfo pInstance)
        {
            // Always creates a new instance, so callers get a fresh object for every row.
            pInstance = new MS37_SchoolStageInfo();
            pInstance.PersistenceHandle = new PersistenceHandle();
            // The new instance gets a new PersistenceHandle and its Load is called before the
            // columns are copied.
            pInstance.PersistenceHandle.Load();

            // Each column is copied only when it is not DBNull, so database nulls leave the
            // property at its default; the casts expect the column types used in the insert, e.g.
            // uniqueidentifier to Guid? and int to int?.
            if (pReader["TID"] != DBNull.Value) { pInstance.TID = (Guid?)pReader["TID"]; }
            if (pReader["SchoolID"] != DBNull.Value) { pInstance.SchoolID = (string)pReader["SchoolID"]; }
            if (pReader["CreateDateTime"] != DBNull.Value) { pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"]; }
            if (pReader["CreatePersonID"] != DBNull.Value) { pInstance.CreatePersonID = (string)pReader["CreatePersonID"]; }
            if (pReader["LastUpdateDateTime"] != DBNull.Value) { pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"]; }
            if (pReader["LastUpdatePersonID"] != DBNull.Value) { pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"]; }
            // IsDelete is read like any other column, so rows fetched by GetAll(true) show their
            // soft-delete flag.
            if (pReader["IsDelete"] != DBNull.Value) { pInstance.IsDelete = (int?)pReader["IsDelete"]; }
            if (pReader["Stage"] != DBNull.Value) { pInstance.Stage = (string)pReader["Stage"]; }
            if (pReader["BeginDate"] != DBNull.Value) { pInstance.BeginDate = (DateTime?)pReader["BeginDate"]; }
            if (pReader["EndDate"] != DBNull.Value) { pInstance.EndDate = (DateTime?)pReader["EndDate"]; }
        }

        #endregion
    }

}
