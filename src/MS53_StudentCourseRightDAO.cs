/*
 * Reads and writes rows of the MS53_StudentCourseRight table, and every statement is limited to
 * the SchoolID of the user passed to the constructor. Create, Update and UpdateNotNull stamp audit
 * columns from that user before they build parameterized SQL. Deletes are soft: they set IsDelete
 * to 1, and the reads skip those rows unless asked to keep them. All readers turn rows into
 * entities through the shared static Load, and the entity-based queries turn non-null properties
 * into equality conditions before they reuse Query or PagedQuery. Each write method takes an
 * optional transaction and runs inside it when one is given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;
namespace DALMERO.DAL
{
    /// <summary>
    /// Every query and write adds a SchoolID filter, so one instance only ever sees and changes
    /// rows of the current user's school.
    /// </summary>
    public class MS53_StudentCourseRightDAO : BaseWSDAO,ICRUDable<MS53_StudentCourseRightInfo> , DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS53_StudentCourseRightInfo>
    {
        /// <summary>
        /// The user info handed to the base class becomes CurrentUserInfo, which supplies SchoolID
        /// and PersonID to every method below.
        /// </summary>
        public MS53_StudentCourseRightDAO(WSUserInfo pUserInfo): base(pUserInfo)
        {
        }
        #region ICRUDable 成员
        /// <summary>
        /// Passes a null transaction, so the insert runs without the caller's transaction.
        /// </summary>
        public void Create(MS53_StudentCourseRightInfo pEntity)
        {
            Create(pEntity, null);
        }
        public void Create(MS53_StudentCourseRightInfo pEntity, IDbTransaction pTran)
        {
            // The entity is changed in place, so after the call the caller sees the school, audit
            // stamps and IsDelete value that were written. TID is not generated here, and the
            // caller must set it before calling.
            if (pEntity == null) throw new ArgumentNullException("pEntity");
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            // CreateDateTime and LastUpdateDateTime come from two separate DateTime.Now calls, so
            // they can differ by a few ticks.
            pEntity.CreateDateTime =  DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime =  DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;
            StringBuilder strb = new StringBuilder();
            strb.Append("insert into [MS53_StudentCourseRight](");
			// The column list and the values list below must keep the same order, because SQL
			// pairs them by position.
			strb.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[StudentID],[SeriesID],[EndDate],[ModuleID],[Remark])");
			strb.Append(" values (");
            strb.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@StudentID,@SeriesID,@EndDate,@ModuleID,@Remark);");
// The array indexes 0 to 11 must line up with the assignments that follow: parameters[9] is
// EndDate, for example, so a new column added here needs matching changes in both lists.
SqlParameter[] parameters = {
				            new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				            new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
				            new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
				            new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
				            new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				            new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				            new SqlParameter("@IsDelete",SqlDbType.Int,4),
				            new SqlParameter("@StudentID",SqlDbType.VarChar,50),
				            new SqlParameter("@SeriesID",SqlDbType.VarChar,50),
				            new SqlParameter("@EndDate",SqlDbType.DateTime,8),
				            new SqlParameter("@ModuleID",SqlDbType.VarChar,50),
				            new SqlParameter("@Remark",SqlDbType.VarChar,500)};
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.StudentID;
            parameters[8].Value = pEntity.SeriesID;
            parameters[9].Value = pEntity.EndDate;
            parameters[10].Value = pEntity.ModuleID;
            parameters[11].Value = pEntity.Remark;
            // With a transaction the insert commits or rolls back together with the caller's other
            // statements; without one the helper overload that takes no transaction is used.
            if (pTran != null)
            {this.SQLHelper.ExecuteNonQuery(pTran as System.Data.SqlClient.SqlTransaction, CommandType.Text, strb.ToString(), parameters); }
            else
            {this.SQLHelper.ExecuteNonQuery( CommandType.Text, strb.ToString(), parameters); }
        }
        /// <summary>
        /// Returns null when pID is null, when no row matches, or when the row is soft-deleted or
        /// belongs to another school.
        /// </summary>
        public MS53_StudentCourseRightInfo GetByID(Guid? pID)
        {
            if (pID == null) return null;
            // Guid's ToString gives the hyphenated form, which is put inside quotes and compared
            // with the uniqueidentifier column.
            string assertValue = pID.ToString();
            StringBuilder strb = new StringBuilder();
            strb.AppendFormat("select * from [MS53_StudentCourseRight] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", assertValue,this.CurrentUserInfo.SchoolID);
            MS53_StudentCourseRightInfo instance = null;
            // Only the first row is loaded because of the break; TID is matched exactly, so at
            // most one row is expected.
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strb.ToString()))
            { while (reader.Read()) { Load(reader, out instance); break; } }
            return instance;
        }
        /// <summary>
        /// The interface version unboxes the object to Guid?; a boxed Guid or null works, and any
        /// other type throws InvalidCastException.
        /// </summary>
        MS53_StudentCourseRightInfo ICRUDable<MS53_StudentCourseRightInfo>.GetByID(object pID)
        {
            Guid? assertValue = (Guid?)pID;
            return GetByID(assertValue);
        }
        /// <summary>
        /// Returns every row of the current school, keeping or dropping soft-deleted rows according
        /// to pIncludeDeleted, in whatever order the database gives.
        /// </summary>
        public MS53_StudentCourseRightInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strb = new StringBuilder();
            if (pIncludeDeleted)
            {
                // The "1=1" only keeps the WHERE clause in the same shape as the other branch; the
                // school filter is still applied.
                strb.AppendFormat("select * from [MS53_StudentCourseRight] where 1=1  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
            }
            else
            {
                strb.AppendFormat("select * from [MS53_StudentCourseRight] where IsDelete=0  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
            }
            List<MS53_StudentCourseRightInfo> lst = new List<MS53_StudentCourseRightInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strb.ToString()))
            {
                while (reader.Read())
                {
                    MS53_StudentCourseRightInfo instance;
                    Load(reader, out instance);
                    lst.Add(instance);
                }
            }
            return lst.ToArray();
        }
        /// <summary>
        /// The parameterless overload leaves out soft-deleted rows.
        /// </summary>
        public MS53_StudentCourseRightInfo[] GetAll()
        {
            return GetAll(false);
        }
        /// <summary>
        /// Writes every editable column from the entity, so a property left null is sent as null
        /// instead of keeping the old value; UpdateNotNull keeps old values instead.
        /// CreateDateTime, CreatePersonID, IsDelete and SchoolID are never changed here.
        /// </summary>
        public void Update(MS53_StudentCourseRightInfo pEntity,IDbTransaction pTran)
        {
            if (pEntity == null) throw new ArgumentNullException("pEntity");
            // Setting SchoolID first keeps the entity in step with the school filter used in the
            // WHERE clause.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime =  DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            StringBuilder strb = new StringBuilder();
            strb.Append("update [MS53_StudentCourseRight] set ");
			strb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[StudentID]=@StudentID,[SeriesID]=@SeriesID,[EndDate]=@EndDate,[ModuleID]=@ModuleID,[Remark]=@Remark");
			// The WHERE clause does not test IsDelete, so a soft-deleted row can still be updated.
			// A TID from another school, or one that does not exist, matches no row.
			strb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
// The order of this array has to match the index assignments below, with TID and SchoolID last
// because they only serve the WHERE clause.
SqlParameter[] parameters = {
				            new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				            new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				            new SqlParameter("@StudentID",SqlDbType.VarChar,50),
				            new SqlParameter("@SeriesID",SqlDbType.VarChar,50),
				            new SqlParameter("@EndDate",SqlDbType.DateTime,8),
				            new SqlParameter("@ModuleID",SqlDbType.VarChar,50),
				            new SqlParameter("@Remark",SqlDbType.VarChar,500),
				            new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				            new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.StudentID;
            parameters[3].Value = pEntity.SeriesID;
            parameters[4].Value = pEntity.EndDate;
            parameters[5].Value = pEntity.ModuleID;
            parameters[6].Value = pEntity.Remark;
            parameters[7].Value = pEntity.TID;
            // The filter uses the current user's school directly; it equals pEntity.SchoolID only
            // because that was overwritten above.
            parameters[8].Value = this.CurrentUserInfo.SchoolID;
            if (pTran != null)
            {this.SQLHelper.ExecuteNonQuery(pTran as System.Data.SqlClient.SqlTransaction, CommandType.Text, strb.ToString(), parameters); }
            else
            {this.SQLHelper.ExecuteNonQuery( CommandType.Text, strb.ToString(), parameters); }
        }
        public void Update(MS53_StudentCourseRightInfo pEntity)
        {
            Update(pEntity, null);
        }
        public void UpdateNotNull(MS53_StudentCourseRightInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null) throw new ArgumentNullException("pEntity");
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime =  DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // Set by every branch that adds a column; it decides whether any statement is sent at
            // all.
            bool needUpdateFlag = false;
            List<SqlParameter> lstParameters = new List<SqlParameter>();
            StringBuilder strb = new StringBuilder();
            strb.Append("update [MS53_StudentCourseRight] set " );
            // The audit stamps set just above take part in this null test like any other property.
            if(pEntity.LastUpdateDateTime!=null)
            {
                strb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter p = new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
				p.Value = pEntity.LastUpdateDateTime;
				lstParameters.Add(p);
                needUpdateFlag = true;
            }
            if(pEntity.LastUpdatePersonID!=null)
            {
                strb.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter p = new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
				p.Value = pEntity.LastUpdatePersonID;
				lstParameters.Add(p);
                needUpdateFlag = true;
            }
            if(pEntity.StudentID!=null)
            {
                strb.Append("[StudentID]=@StudentID,");
				SqlParameter p = new SqlParameter("@StudentID",SqlDbType.VarChar,50);
				p.Value = pEntity.StudentID;
				lstParameters.Add(p);
                needUpdateFlag = true;
            }
            if(pEntity.SeriesID!=null)
            {
                strb.Append("[SeriesID]=@SeriesID,");
				SqlParameter p = new SqlParameter("@SeriesID",SqlDbType.VarChar,50);
				p.Value = pEntity.SeriesID;
				lstParameters.Add(p);
                needUpdateFlag = true;
            }
            if(pEntity.EndDate!=null)
            {
                strb.Append("[EndDate]=@EndDate,");
				SqlParameter p = new SqlParameter("@EndDate",SqlDbType.DateTime,8);
				p.Value = pEntity.EndDate;
				lstParameters.Add(p);
                needUpdateFlag = true;
            }
            if(pEntity.ModuleID!=null)
            {
                strb.Append("[ModuleID]=@ModuleID,");
				SqlParameter p = new SqlParameter("@ModuleID",SqlDbType.VarChar,50);
				p.Value = pEntity.ModuleID;
				lstParameters.Add(p);
                needUpdateFlag = true;
            }
            if(pEntity.Remark!=null)
            {
                strb.Append("[Remark]=@Remark,");
				SqlParameter p = new SqlParameter("@Remark",SqlDbType.VarChar,500);
				p.Value = pEntity.Remark;
				lstParameters.Add(p);
                needUpdateFlag = true;
            }

			// If no column was added, nothing is executed and the method returns quietly.
			if (!needUpdateFlag) return ;
            // Every SET clause ends with a comma, so the last character is removed before WHERE is
            // appended.
            strb.Remove(strb.Length - 1, 1);
            strb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// The key parameters are added after the SET parameters; order does not matter here
			// because they are matched by name.
			SqlParameter pc = new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
			pc.Value = pEntity.TID;
			lstParameters.Add(pc);
			SqlParameter ps = new SqlParameter("@SchoolID",SqlDbType.VarChar,50);
			ps.Value = this.CurrentUserInfo.SchoolID;
			lstParameters.Add(ps);
            if (pTran != null)
            { this.SQLHelper.ExecuteNonQuery(pTran as System.Data.SqlClient.SqlTransaction, CommandType.Text, strb.ToString(), lstParameters.ToArray()); }
            else
            { this.SQLHelper.ExecuteNonQuery(CommandType.Text, strb.ToString(), lstParameters.ToArray()); }
        }
        /// <summary>
        /// Runs UpdateNotNull without a transaction.
        /// </summary>
        public void UpdateNotNull(MS53_StudentCourseRightInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
        }
        /// <summary>
        /// Soft-deletes without a transaction through the overloads below.
        /// </summary>
        public void Delete(MS53_StudentCourseRightInfo pEntity)
        {
            Delete(pEntity, null);
        }
        public void Delete(MS53_StudentCourseRightInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null) throw new ArgumentNullException("pEntity");
            // A null TID throws here, unlike Delete(Guid?, ...), which just returns on a null id.
            if (pEntity.TID == null) throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// Soft delete: the row stays in the table with IsDelete set to 1, which GetByID,
        /// GetAll(false), Query and PagedQuery then filter out. A null pID does nothing.
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            if (pID == null) return;
            StringBuilder builder = new StringBuilder();
            // LastUpdateDateTime comes from the database server's getdate() here, while Create and
            // Update take DateTime.Now on the application machine.
            builder.AppendFormat("update [MS53_StudentCourseRight] set" +
                                                    " [LastUpdateDateTime]=getdate()," +
                                                    "[LastUpdatePersonID]=@LastUpdatePersonID," +
                                                    "[IsDelete]=1" +
            				                        " where [TID]=@TID and [SchoolID]=@SchoolID;" );
            // Parameters are matched by name, so their order in this array does not affect the
            // statement.
            SqlParameter[] parameters = {
                                        new SqlParameter(){ParameterName="@LastUpdatePersonID", SqlDbType=System.Data.SqlDbType.NVarChar , Size=50, Value=this.CurrentUserInfo.PersonID },
                                        new SqlParameter(){ParameterName="@SchoolID", SqlDbType=System.Data.SqlDbType.VarChar , Size=50, Value=this.CurrentUserInfo.SchoolID },
                                        new SqlParameter(){ParameterName="@TID", SqlDbType=System.Data.SqlDbType.UniqueIdentifier , Size=16, Value=pID }};
            if (pTran != null) { this.SQLHelper.ExecuteNonQuery(pTran as System.Data.SqlClient.SqlTransaction,
                                                    CommandType.Text, 
                                                    builder.ToString(), 
                                                    parameters); }
            else { this.SQLHelper.ExecuteNonQuery(CommandType.Text, 
                                                    builder.ToString(), 
                                                    parameters); }
        }
        /// <summary>
        /// Unboxes the key like the interface GetByID; a value that is not a Guid throws
        /// InvalidCastException.
        /// </summary>
        void ICRUDable<MS53_StudentCourseRightInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? assertValue = (Guid?)pID;
            Delete(assertValue, pTran);
        }
        /// <summary>
        /// Collects each entity's TID in array order and soft-deletes them all in one statement; a
        /// null element throws ArgumentNullException before anything runs.
        /// </summary>
        public void Delete(MS53_StudentCourseRightInfo[] pEntities, IDbTransaction pTran)
        {
            Guid?[] parameters = new Guid?[pEntities.Length];
            for(int i=0,count=pEntities.Length ;i<count;++i)
            {
                if (pEntities[i] == null) throw new ArgumentNullException("pEntity");
                parameters[i] = pEntities[i].TID;
            }
            Delete(parameters, pTran);
        }
        public void Delete(MS53_StudentCourseRightInfo[] pEntities)
        {
            Delete(pEntities, null);
        }
        /// <summary>
        /// Runs the batch soft delete without a transaction.
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }
        /// <summary>
        /// A null or empty array returns without running a statement. Otherwise all ids go into one
        /// IN list, so one execution marks every matching row of the current school.
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            if (pIDs == null || pIDs.Length == 0) return;
            StringBuilder assertValue = new StringBuilder();
            // Each id is quoted and followed by a comma; for ids g1 and g2 the text is
            // "'g1','g2',".
            foreach(Guid? eachID in pIDs)
            {
                assertValue.AppendFormat("'{0}',", eachID.ToString());
            }
            StringBuilder builder = new StringBuilder();
            builder.Append("update [MS53_StudentCourseRight] set ");
            builder.Append(" [LastUpdateDateTime]=getdate()," );
            builder.Append(" [LastUpdatePersonID]=@LastUpdatePersonID," );
            builder.Append(" [IsDelete]=1 ");
            // Substring drops the trailing comma, so the example becomes "[TID] in ('g1','g2')".
            // Ids of other schools are left alone by the SchoolID filter.
            builder.Append(" where [TID] in (" + assertValue.ToString().Substring(0, assertValue.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;" );
            SqlParameter[] parameters = {
                    new SqlParameter(){ParameterName="@LastUpdatePersonID", SqlDbType=System.Data.SqlDbType.NVarChar , Size=50, Value=this.CurrentUserInfo.PersonID },
                    new SqlParameter(){ParameterName="@SchoolID", SqlDbType=System.Data.SqlDbType.VarChar , Size=50, Value=this.CurrentUserInfo.SchoolID }};
            if (pTran != null)
            { this.SQLHelper.ExecuteNonQuery(pTran as System.Data.SqlClient.SqlTransaction, 
                                                    CommandType.Text, 
                                                    builder.ToString(), 
                                                    parameters); }
            else
            { this.SQLHelper.ExecuteNonQuery(CommandType.Text, builder.ToString(), parameters); }
        }
        /// <summary>
        /// Cast&lt;Guid?&gt; accepts boxed Guid values and nulls; any other element type throws
        /// InvalidCastException when the array is built.
        /// </summary>
        void ICRUDable<MS53_StudentCourseRightInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            Guid?[] assertValue = pIDs.Cast<Guid?>().ToArray();
            Delete(assertValue, pTran);
        }
        void ICRUDable<MS53_StudentCourseRightInfo>.Delete(object[] pIDs)
        {
            Guid?[] assertValue = pIDs.Cast<Guid?>().ToArray();
            Delete(assertValue,null);
        }
        #endregion

        #region IQueryable 成员
        /// <summary>
        /// Takes only rows that are not deleted and belong to the current school, then appends the
        /// generated condition and ordering text. The condition text is appended right after the
        /// fixed filter, so it has to continue that WHERE clause.
        /// </summary>
        public MS53_StudentCourseRightInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("select * from [MS53_StudentCourseRight] where [IsDelete]=0 and [SchoolID]='{0}' ",this.CurrentUserInfo.SchoolID );
            builder.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            builder.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<MS53_StudentCourseRightInfo> list = new List<MS53_StudentCourseRightInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(builder.ToString()))
            {   
                while (reader.Read()){ MS53_StudentCourseRightInfo instance; Load(reader, out instance); list.Add(instance);}
            }
            return list.ToArray();
        }
        /// <summary>
        /// Returns one page plus totals. pCurrentPageIndex counts from zero. Two queries are built
        /// side by side so the row count uses exactly the same filter as the page.
        /// </summary>
        public PagedQueryResult<MS53_StudentCourseRightInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder builderCount = new StringBuilder();
            builder.AppendFormat("select * from [MS53_StudentCourseRight]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
            builderCount.AppendFormat("select count(1) from [MS53_StudentCourseRight]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
            // Each condition is joined with " and " to both builders; a null array leaves just the
            // fixed filter.
            if (pWhereConditions != null) 
            { foreach (IWhereCondition condition in pWhereConditions)

                {
                    builder.AppendFormat(" and {0}", condition.GetExpression());
                    builderCount.AppendFormat(" and {0}", condition.GetExpression());
                }

            }
            StringBuilder builderOrder = new StringBuilder();
            // Field names are wrapped in brackets, and any "]" inside a name is doubled so the
            // name stays inside its brackets. The trailing comma is then removed.
            if (pOrderBys != null && pOrderBys.Length > 0)
            { foreach (OrderBy orderBy in pOrderBys) 
                { builderOrder.AppendFormat(" [{0}] {1},", (orderBy.FieldName ?? string.Empty).Replace("]", "]]"), orderBy.Direction ==OrderByDirections.Ascending? "asc" : "desc"); } builderOrder.Remove(builderOrder.Length - 1, 1); }
            else
            {
                // With no ordering given, row numbers follow TID descending, so pages still have a
                // fixed order.
                builderOrder.AppendFormat(" [TID] desc");
            }
            // Inserting at position 0 turns the filtered select into the derived table t, which
            // row_number() numbers in the chosen order.
            builder.Insert(0, "select * from (select row_number() over(order by" + builderOrder.ToString() + ") as ___rn,t.* from (");
            // With pPageSize 10 and pCurrentPageIndex 2 this keeps ___rn 21 to 30, the third page,
            // still in numbered order.
            builder.AppendFormat(" ) as t ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            PagedQueryResult<MS53_StudentCourseRightInfo> result = new PagedQueryResult<MS53_StudentCourseRightInfo>();
            List<MS53_StudentCourseRightInfo> list = new List<MS53_StudentCourseRightInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(builder.ToString()))
            {      
                while (reader.Read()){ MS53_StudentCourseRightInfo instance; Load(reader, out instance); list.Add(instance); }
            }
            result.Entities = list.ToArray();
            // The count runs as a second statement after the page has been read, and it counts all
            // matching rows, not just this page.
            int iRowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(builderCount.ToString()));
            result.RowCount = iRowCount;
            int remainder = 0;
            // Rounds up: 25 rows with pPageSize 10 gives 2 remainder 5, so PageCount is 3. A
            // pPageSize of 0 makes Math.DivRem throw DivideByZeroException.
            result.PageCount = Math.DivRem(iRowCount, pPageSize, out remainder);
            if (remainder > 0) { result.PageCount++;}
            return result;
        }
        /// <summary>
        /// Uses equality on each non-null property of pQueryEntity, then runs the same filtered
        /// query as Query.
        /// </summary>
        public MS53_StudentCourseRightInfo[] QueryByEntity(MS53_StudentCourseRightInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(conditions, pOrderBys);
        }
        /// <summary>
        /// Same as QueryByEntity, but paged through PagedQuery.
        /// </summary>
        public PagedQueryResult<MS53_StudentCourseRightInfo> PagedQueryByEntity(MS53_StudentCourseRightInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(conditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        #endregion
        /// <summary>
        /// 根据实体中不为空的属性值，生成 IWhereCondition数组。
        /// </summary>
        /// <param name="pQueryEntity">包含不为空的属性值的实体。</param>
        /// <returns>IWhereCondition数组。</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(MS53_StudentCourseRightInfo pQueryEntity)
        {
            // SchoolID and IsDelete are never turned into conditions, since Query and PagedQuery
            // always add them themselves. A null pQueryEntity throws NullReferenceException at the
            // first check, and an entity with every property null gives an empty array, so there
            // is no extra filter.
            List<EqualsCondition> lstConditions = new List<EqualsCondition>();
            if (pQueryEntity.TID !=null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID});
            }
            if (pQueryEntity.CreateDateTime !=null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
            }
            if (pQueryEntity.LastUpdateDateTime !=null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
            }
            if (pQueryEntity.StudentID != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "StudentID", Value = pQueryEntity.StudentID});
            }
            if (pQueryEntity.SeriesID != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "SeriesID", Value = pQueryEntity.SeriesID});
            }
            if (pQueryEntity.EndDate !=null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "EndDate", Value = pQueryEntity.EndDate});
            }
            if (pQueryEntity.ModuleID != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "ModuleID", Value = pQueryEntity.ModuleID});
            }
            if (pQueryEntity.Remark != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark});
            }
            return lstConditions.ToArray();
        }
        #region 加载实体
        /// <summary>
        /// Builds a new entity from the reader's current row; callers must have called Read first.
        /// Columns are read by name, so the column order of "select *" does not matter.
        /// </summary>
        public static void Load(IDataReader pReader, out MS53_StudentCourseRightInfo pInstance)
        {
            pInstance = new MS53_StudentCourseRightInfo();
            // Every loaded entity gets a new PersistenceHandle, and its Load is called before any
            // field is filled.
            pInstance.PersistenceHandle = new PersistenceHandle();
            pInstance.PersistenceHandle.Load();
            // A DBNull column leaves the property at its default value instead of casting DBNull,
            // which would throw.
            if (DBNull.Value != pReader["TID"])
            {
                // The casts unbox the column value, so each column's database type has to match:
                // uniqueidentifier to Guid?, int to int?, datetime to DateTime?, character columns
                // to string. A mismatch throws InvalidCastException.
                pInstance.TID = ((Guid?)(pReader["TID"]));
            }
            if (DBNull.Value != pReader["SchoolID"])
            {
                pInstance.SchoolID = ((string)(pReader["SchoolID"]));
            }
            if (DBNull.Value != pReader["CreateDateTime"])
            {
                pInstance.CreateDateTime = ((DateTime?)(pReader["CreateDateTime"]));
            }
            if (DBNull.Value != pReader["CreatePersonID"])
            {
                pInstance.CreatePersonID = ((string)(pReader["CreatePersonID"]));
            }
            if (DBNull.Value != pReader["LastUpdateDateTime"])
            {
                pInstance.LastUpdateDateTime = ((DateTime?)(pReader["LastUpdateDateTime"]));
            }
            if (DBNull.Value != pReader["LastUpdatePersonID"])
            {
                pInstance.LastUpdatePersonID = ((string)(pReader["LastUpdatePersonID"]));
            }
            if (DBNull.Value != pReader["IsDelete"])
            {
                pInstance.IsDelete = ((int?)(pReader["IsDelete"]));
            }
            if (DBNull.Value != pReader["StudentID"])
            {
                pInstance.StudentID = ((string)(pReader["StudentID"]));
            }
            if (DBNull.Value != pReader["SeriesID"])
            {
                pInstance.SeriesID = ((string)(pReader["SeriesID"]));
            }
            if (DBNull.Value != pReader["EndDate"])
            {
                pInstance.EndDate = ((DateTime?)(pReader["EndDate"]));
            }
            if (DBNull.Value != pReader["ModuleID"])
            {
                pInstance.ModuleID = ((string)(pReader["ModuleID"]));
            }
            if (DBNull.Value != pReader["Remark"])
            {
                pInstance.Remark = ((string)(pReader["Remark"]));
            }
        }
        #endregion
    }
}
