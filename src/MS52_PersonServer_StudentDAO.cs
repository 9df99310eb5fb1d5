/*
 * Reads and writes rows of the MS52_PersonServer_Student table as MS52_PersonServer_StudentInfo
 * entities. Every statement the class sends is limited to the current user's SchoolID. Deletes are
 * soft: they set IsDelete to 1, and the read paths filter on IsDelete=0, except GetAll(true).
 * Every row read goes through the static Load mapper. QueryByEntity and PagedQueryByEntity turn a
 * sample entity into equality conditions and hand them to Query or PagedQuery. Each write comes in
 * a pair of overloads: one passes a null transaction to the other, which uses SQLHelper either
 * inside the given transaction or outside any transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;

using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Utility;
using DALMERO.Entity;


namespace DALMERO.DAL
{
    /// <summary>
    /// Implements ICRUDable and this library's IQueryable for the same entity. The explicit
    /// interface members take Object IDs and cast them to Guid?, while the public overloads take
    /// Guid? directly.
    /// </summary>
    public class MS52_PersonServer_StudentDAO : BaseWSDAO, ICRUDable<MS52_PersonServer_StudentInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS52_PersonServer_StudentInfo>
    {
        #region 构造方法

        /// <summary>
        /// The user info handed to the base becomes CurrentUserInfo. Its SchoolID and PersonID are
        /// read again on every call, so each instance acts for one user and one school.
        /// </summary>
        public MS52_PersonServer_StudentDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }

        #endregion

        #region 创建

        /// <summary>
        /// 创建一条记录,并自动赋值pEntity的TID(如供此方法的调用者使用)。
        /// </summary>
        /// <param name="pEntity"></param>
        public void Create(MS52_PersonServer_StudentInfo pEntity)
        {
            // A null transaction makes the two-argument overload run the insert outside any
            // transaction.
            Create(pEntity, null);
        }

        /// <summary>
        /// 使用指定的数据库事务创建一条记录。
        /// <para>
        ///		在给定事务的情况下执行创建,数据库连接对象将从给定事务对象的Connection属性获取。
        ///		数据库事务管理的有关信息参见.NET FrameWork SDK文档资料。
        /// </para>
        /// <para>并自动赋值pEntity的TID(如供此方法的调用者使用)。</para>
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran">目标事务处理对象</param>
        public void Create(MS52_PersonServer_StudentInfo pEntity, IDbTransaction pTran)
        {
            // A null entity is rejected before any audit field is written, so nothing is mutated
            // on that path.
            if (pEntity == null) { throw new ArgumentNullException("pEntity"); }
            // These assignments overwrite whatever the caller put in the audit fields. The row
            // always lands in the current school, both timestamps come from the local clock, and
            // IsDelete starts at 0 so the readers can see the row. The caller's object is changed
            // in place and afterwards holds the values that were inserted.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;


            // All twelve columns are listed in the same order as the parameter array below, and
            // that order must stay aligned with the index assignments.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [MS52_PersonServer_Student](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[IsRemindContinue],[IsRemindAdd],[IsRemindNaming],[RelationID])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@IsRemindContinue,@IsRemindAdd,@IsRemindNaming,@RelationID);");
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
						new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
						new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
						new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
						new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
						new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
						new SqlParameter("@IsDelete", SqlDbType.Int,4),
						new SqlParameter("@PersonID", SqlDbType.VarChar,50),
						new SqlParameter("@IsRemindContinue", SqlDbType.Int,4),
						new SqlParameter("@IsRemindAdd", SqlDbType.Int,4),
						new SqlParameter("@IsRemindNaming", SqlDbType.Int,4),
						new SqlParameter("@RelationID", SqlDbType.VarChar,50)};
            // TID is sent exactly as the entity holds it, and nothing in this method produces a
            // value for it.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.PersonID;
            parameters[8].Value = pEntity.IsRemindContinue;
            parameters[9].Value = pEntity.IsRemindAdd;
            parameters[10].Value = pEntity.IsRemindNaming;
            parameters[11].Value = pEntity.RelationID;
            // A non-null transaction must be a SqlTransaction because of the cast, otherwise an
            // InvalidCastException is thrown; the insert then runs on that transaction.
            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        #endregion

        #region 读取

        /// <summary>
        /// 获取单个实体对象
        /// </summary>
        /// <param name="pID">用于查找的ID值</param>
        /// <returns>返回单个实体对象(如果存在的话,否则为null)。</returns>
        public MS52_PersonServer_StudentInfo GetByID(Guid? pID)
        {
            // A null ID returns null without touching the database.
            if (pID == null) { return null; }
            string idVal = pID.ToString();

            StringBuilder strSql = new StringBuilder();
            // Rows that are soft-deleted or belong to another school come back as null, exactly as
            // if no row existed.
            strSql.AppendFormat("select * from [MS52_PersonServer_Student] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", idVal, CurrentUserInfo.SchoolID);

            MS52_PersonServer_StudentInfo obj = null;
            using (SqlDataReader dr = base.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is mapped, and the break stops reading, so if rows share a
                // TID the rest are ignored.
                while (dr.Read())
                {
                    Load(dr, out obj);
                    break;
                }
            }
            return obj;
        }

        /// <summary>
        /// 获取单个实体对象
        /// </summary>
        /// <param name="pID">用于查找的ID值</param>
        /// <returns>返回单个实体对象(如果存在的话,否则为null)。</returns>
        MS52_PersonServer_StudentInfo ICRUDable<MS52_PersonServer_StudentInfo>.GetByID(Object pID)
        {
            // Unboxing means pID must be a boxed Guid, a Guid? or null. Any other type, such as a
            // string holding a GUID, throws InvalidCastException.
            return GetByID((Guid?)pID);
        }

        /// <summary>
        /// 获取实体的完整集合
        /// </summary>
        /// <param name="pIncludeDeleted">是否允许被标记为已删除状态的记录也包含在结果集合中返回</param>
        /// <returns>返回实体的完整集合(如果不存在,则为一个长度为0的集合)。</returns>
        public MS52_PersonServer_StudentInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();
            // pIncludeDeleted only drops the IsDelete filter. The school filter applies in both
            // branches.
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [MS52_PersonServer_Student] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [MS52_PersonServer_Student] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            List<MS52_PersonServer_StudentInfo> result = new List<MS52_PersonServer_StudentInfo>();

            using (SqlDataReader dr = base.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {
                    MS52_PersonServer_StudentInfo instance;
                    Load(dr, out instance);
                    result.Add(instance);
                }
            }
            // When no row matches, the result is an empty array, not null.
            return result.ToArray();
        }

        /// <summary>
        /// 获取实体的完整集合
        /// </summary>
        /// <returns>返回实体的完整集合(如果不存在,则为一个长度为0的集合)。</returns>
        public MS52_PersonServer_StudentInfo[] GetAll()
        {
            // The parameterless overload never returns soft-deleted rows.
            return GetAll(false);
        }

        #endregion

        #region 更新

        /// <summary>
        /// 更新一条记录。
        /// </summary>
        /// <param name="pEntity"></param>
        public void Update(MS52_PersonServer_StudentInfo pEntity, IDbTransaction pTran)
        {
            // The null check comes first so that no audit fields are set on a null reference.
            if (pEntity == null) { throw new ArgumentNullException("pEntity"); }

            // SchoolID is forced to the current school, and the WHERE clause matches on it. An
            // entity whose row is in another school, or a TID that does not exist, updates zero
            // rows, and no error is raised because the affected count is not read.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS52_PersonServer_Student] set ");

            // Every listed column is written, including nulls, so a property left null clears that
            // column. UpdateNotNull keeps stored values instead. CreateDateTime, CreatePersonID,
            // SchoolID and IsDelete are never changed here, so this cannot restore a soft-deleted
            // row.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[IsRemindContinue]=@IsRemindContinue,[IsRemindAdd]=@IsRemindAdd,[IsRemindNaming]=@IsRemindNaming,[RelationID]=@RelationID");
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The array order (SET columns first, then TID and SchoolID) matches the index
            // assignments below. Adding a column means updating the SQL, the array and the indexes
            // together.
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
						new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
						new SqlParameter("@PersonID", SqlDbType.VarChar,50),
						new SqlParameter("@IsRemindContinue", SqlDbType.Int,4),
						new SqlParameter("@IsRemindAdd", SqlDbType.Int,4),
						new SqlParameter("@IsRemindNaming", SqlDbType.Int,4),
						new SqlParameter("@RelationID", SqlDbType.VarChar,50),
						new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
						new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.PersonID;
            parameters[3].Value = pEntity.IsRemindContinue;
            parameters[4].Value = pEntity.IsRemindAdd;
            parameters[5].Value = pEntity.IsRemindNaming;
            parameters[6].Value = pEntity.RelationID;
            parameters[7].Value = pEntity.TID;
            parameters[8].Value = pEntity.SchoolID;
            // Same transaction rule as Create: a non-null pTran must be a SqlTransaction.
            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 更新一条记录。
        /// </summary>
        /// <param name="pEntity"></param>
        public void Update(MS52_PersonServer_StudentInfo pEntity)
        {
            this.Update(pEntity, null);
        }

        /// <summary>
        /// 更新一条记录(只有非null值才会被更新)。
        /// </summary>
        /// <param name="pEntity"></param>
        public void UpdateNotNull(MS52_PersonServer_StudentInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null) { throw new ArgumentNullException("pEntity"); }
            // The audit fields are stamped before the null checks, so the last-update columns are
            // included in the SET list whenever their values are non-null.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            // hasSQLSetPart records whether any SET clause was appended. With no clauses, the
            // statement would be invalid SQL.
            bool hasSQLSetPart = false;
            List<SqlParameter> parameters = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS52_PersonServer_Student] set ");

            // Each block appends "column=@param," together with a matching parameter only when the
            // property is non-null. A column whose property is null keeps its stored value.
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter p = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                p.Value = pEntity.LastUpdateDateTime;
                parameters.Add(p);
                hasSQLSetPart = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter p = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                p.Value = pEntity.LastUpdatePersonID;
                parameters.Add(p);
                hasSQLSetPart = true;
            }
            if (pEntity.PersonID != null)
            {
                strSql.Append("[PersonID]=@PersonID,");
                SqlParameter p = new SqlParameter("@PersonID", SqlDbType.VarChar, 50);
                p.Value = pEntity.PersonID;
                parameters.Add(p);
                hasSQLSetPart = true;
            }
            if (pEntity.IsRemindContinue != null)
            {
                strSql.Append("[IsRemindContinue]=@IsRemindContinue,");
                SqlParameter p = new SqlParameter("@IsRemindContinue", SqlDbType.Int, 4);
                p.Value = pEntity.IsRemindContinue;
                parameters.Add(p);
                hasSQLSetPart = true;
            }
            if (pEntity.IsRemindAdd != null)
            {
                strSql.Append("[IsRemindAdd]=@IsRemindAdd,");
                SqlParameter p = new SqlParameter("@IsRemindAdd", SqlDbType.Int, 4);
                p.Value = pEntity.IsRemindAdd;
                parameters.Add(p);
                hasSQLSetPart = true;
            }
            if (pEntity.IsRemindNaming != null)
            {
                strSql.Append("[IsRemindNaming]=@IsRemindNaming,");
                SqlParameter p = new SqlParameter("@IsRemindNaming", SqlDbType.Int, 4);
                p.Value = pEntity.IsRemindNaming;
                parameters.Add(p);
                hasSQLSetPart = true;
            }
            if (pEntity.RelationID != null)
            {
                strSql.Append("[RelationID]=@RelationID,");
                SqlParameter p = new SqlParameter("@RelationID", SqlDbType.VarChar, 50);
                p.Value = pEntity.RelationID;
                parameters.Add(p);
                hasSQLSetPart = true;
            }

            // Returning here skips the database entirely when nothing is to be set.
            if (!hasSQLSetPart) { return; }

            // Removes the trailing comma left by the last SET clause. For example,
            // "...[PersonID]=@PersonID," becomes "...[PersonID]=@PersonID".
            strSql.Remove(strSql.Length - 1, 1);

            // Unlike Update, the school ID is embedded as text rather than bound. TID is still a
            // parameter and is added after all SET parameters.
            strSql.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';", CurrentUserInfo.SchoolID);

            SqlParameter pKey = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            pKey.Value = pEntity.TID;
            parameters.Add(pKey);


            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters.ToArray());
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters.ToArray());
            }
        }

        /// <summary>
        /// 更新一条记录(只有非null值才会被更新)。
        /// </summary>
        /// <param name="pEntity"></param>
        public void UpdateNotNull(MS52_PersonServer_StudentInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
        }

        #endregion

        #region 删除

        /// <summary>
        /// Forwards with a null transaction, so the soft delete runs outside any transaction.
        /// </summary>
        public void Delete(MS52_PersonServer_StudentInfo pEntity)
        {
            this.Delete(pEntity, null);
        }

        public void Delete(MS52_PersonServer_StudentInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null) { throw new ArgumentNullException("pEntity"); }
            // A null TID raises ArgumentException, while Delete(Guid?, ...) silently ignores a
            // null ID.
            if (pEntity.TID == null) { throw new ArgumentException("执行删除时,实体的主键属性值不能为null."); }
            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// Soft delete: the row remains, and IsDelete=1 hides it from GetByID, Query, PagedQuery
        /// and GetAll(false). The entity object passed in is not changed.
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null ID is a no-op, with no exception and no database call.
            if (pID == null) { return; }

            StringBuilder strSql = new StringBuilder();
            // LastUpdateDateTime comes from the database server's getdate() rather than the local
            // DateTime.Now used by Create and Update, so the two clocks can differ.
            strSql.AppendFormat(
                @"update [MS52_PersonServer_Student] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;"
                );

            // The deleting user and the school both come from CurrentUserInfo. A TID belonging to
            // another school matches no row.
            SqlParameter[] parameters = new SqlParameter[] {new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value= CurrentUserInfo.PersonID}
                ,new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value= CurrentUserInfo.SchoolID}
                ,new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}};

            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }

        }

        void ICRUDable<MS52_PersonServer_StudentInfo>.Delete(Object pID, IDbTransaction pTran)
        {
            // The same unboxing rule as GetByID(Object) applies: pID must be a Guid, a Guid? or
            // null.
            Delete((Guid?)pID, pTran);
        }


        public void Delete(MS52_PersonServer_StudentInfo[] pEntities, IDbTransaction pTran)
        {
            // IDs keep the same order as the entities. A null array throws NullReferenceException
            // at Length, and a null element throws ArgumentNullException. An entity with a null
            // TID is not rejected and is passed on as a null ID.
            Guid?[] IDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null) { throw new ArgumentNullException("pEntity"); }
                IDs[i] = pEntities[i].TID;
            }
            // Every entity is marked in one UPDATE statement rather than one statement per entity.
            this.Delete(IDs, pTran);
        }

        public void Delete(MS52_PersonServer_StudentInfo[] pEntities)
        {
            this.Delete(pEntities, null);
        }

        public void Delete(Guid?[] pIDs)
        {
            this.Delete(pIDs, null);
        }

        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty ID array returns without a database call. This also guards the
            // Substring below against an empty list.
            if (pIDs == null || pIDs.Length == 0) { return; }

            // Builds a quoted, comma-separated list. For two IDs a and b it yields "'a','b'," and
            // the trailing comma is cut below.
            StringBuilder strTemp = new StringBuilder();
            foreach (var item in pIDs)
            {
                strTemp.AppendFormat("'{0}',", item.ToString());
            }


            StringBuilder strSql = new StringBuilder();
            // Substring drops the final comma, so the IN list becomes "('a','b')". The user and
            // school stay bound parameters, while the IDs are written into the SQL text.
            strSql.Append(
                @"update [MS52_PersonServer_Student] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + strTemp.ToString().Substring(0, strTemp.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;"
                );
            SqlParameter[] parameters = new SqlParameter[] {new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value= CurrentUserInfo.PersonID}
                ,new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value= CurrentUserInfo.SchoolID}
            };

            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        void ICRUDable<MS52_PersonServer_StudentInfo>.Delete(Object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element while ToArray enumerates. A null pIDs throws
            // ArgumentNullException, and a non-Guid element throws InvalidCastException before any
            // SQL runs.
            Guid?[] IDs = pIDs.Cast<Guid?>().ToArray();
            Delete(IDs, pTran);
        }

        void ICRUDable<MS52_PersonServer_StudentInfo>.Delete(Object[] pIDs)
        {
            Guid?[] IDs = pIDs.Cast<Guid?>().ToArray();
            // Same conversion as the transactional overload, then forwarded without a transaction.
            this.Delete(IDs, null);
        }

        #endregion

        #region 查询

        /// <summary>
        /// The fixed filters (not deleted, current school) always apply first. The caller's
        /// conditions and ordering are appended by SQLUtil after them.
        /// </summary>
        public MS52_PersonServer_StudentInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"select * from [MS52_PersonServer_Student] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);

            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));


            List<MS52_PersonServer_StudentInfo> result = new List<MS52_PersonServer_StudentInfo>();

            // Each row is mapped by Load. No matching rows gives an empty array.
            using (SqlDataReader dr = base.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {
                    MS52_PersonServer_StudentInfo instance;
                    Load(dr, out instance);
                    result.Add(instance);
                }
            }
            return result.ToArray();
        }


        /// <summary>
        /// pCurrentPageIndex is zero-based and pPageSize must be greater than zero. The page rows
        /// and the total count are fetched by two separate commands.
        /// </summary>
        public PagedQueryResult<MS52_PersonServer_StudentInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {

            #region 组织好查询记录集合的SQL

            StringBuilder strSql_QueryEntities = new StringBuilder();
            StringBuilder strSql_QueryRowCount = new StringBuilder();

            #region 查询记录集合的SQL

            // Both statements start with the same fixed filters so that the count matches the set
            // being paged.
            strSql_QueryEntities.AppendFormat("select * from [MS52_PersonServer_Student]  where [IsDelete]=0 and [SchoolID]='{0}'  ", base.CurrentUserInfo.SchoolID);

            strSql_QueryRowCount.AppendFormat("select count(1) from [MS52_PersonServer_Student]  where [IsDelete]=0 and [SchoolID]='{0}'  ", base.CurrentUserInfo.SchoolID);


            // Each condition is appended with " and " to both statements. A null array adds no
            // conditions.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition oWhereCond in pWhereConditions)
                {
                    strSql_QueryEntities.AppendFormat(" and {0}", oWhereCond.GetExpression());
                    strSql_QueryRowCount.AppendFormat(" and {0}", oWhereCond.GetExpression());
                }
            }

            StringBuilder strSql_OrderBy = new StringBuilder();
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy oBy in pOrderBys)
                {
                    // Field names are wrapped in brackets, with any "]" doubled, so a name such as
                    // a]b becomes [a]]b]. A null FieldName becomes []. Any direction other than
                    // Asc sorts descending.
                    strSql_OrderBy.AppendFormat("[{0}] {1},", (oBy.FieldName ?? "").Replace("]", "]]"), oBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Removes the comma after the last ORDER BY term.
                strSql_OrderBy.Remove(strSql_OrderBy.Length - 1, 1);
            }
            else
            {
                // row_number() requires an ORDER BY, so TID descending is used when the caller
                // gives none.
                strSql_OrderBy.Append("[TID] desc");
            }

            // Wraps the filtered query in a derived table numbered by row_number(), so the outer
            // WHERE can pick a range of row numbers.
            strSql_QueryEntities.Insert(0, "select * from (select row_number() over(order by " + strSql_OrderBy.ToString() + ") as ___rn,* from (");
            // For example, a page size of 10 and index 2 give ___rn > 20 and ___rn <= 30, which is
            // rows 21 to 30. Index 0 gives rows 1 to 10.
            strSql_QueryEntities.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            #endregion

            #endregion

            PagedQueryResult<MS52_PersonServer_StudentInfo> qResult = new PagedQueryResult<MS52_PersonServer_StudentInfo>();

            List<MS52_PersonServer_StudentInfo> resultEntities = new List<MS52_PersonServer_StudentInfo>();
            using (SqlDataReader dr = base.SQLHelper.ExecuteReader(strSql_QueryEntities.ToString()))
            {
                while (dr.Read())
                {
                    MS52_PersonServer_StudentInfo instance;
                    Load(dr, out instance);
                    resultEntities.Add(instance);
                }
            }
            qResult.Entities = resultEntities.ToArray();

            // The count uses the same filters but no paging, so RowCount is the total across all
            // pages.
            int iRecordCount = Convert.ToInt32(base.SQLHelper.ExecuteScalar(strSql_QueryRowCount.ToString()));
            qResult.RowCount = iRecordCount;

            int mod;
            // Ceiling division: 25 rows with a page size of 10 give 2 remainder 5, so PageCount is
            // 3. A page size of 0 throws DivideByZeroException here, after both queries have
            // already run.
            qResult.PageCount = Math.DivRem(iRecordCount, pPageSize, out mod);
            if (mod > 0)
            {
                qResult.PageCount++;
            }
            return qResult;
        }


        /// <summary>
        /// The sample entity's non-null properties become equality conditions for Query, which
        /// still adds the school and IsDelete filters.
        /// </summary>
        public MS52_PersonServer_StudentInfo[] QueryByEntity(MS52_PersonServer_StudentInfo pQueryEntity, OrderBy[] pOrderBys)
        {

            IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);
            return Query(wheres, pOrderBys);
        }

        public PagedQueryResult<MS52_PersonServer_StudentInfo> PagedQueryByEntity(MS52_PersonServer_StudentInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {

            // Same conversion as QueryByEntity, with the result paged by PagedQuery.
            IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(wheres, pOrderBys, pPageSize, pCurrentPageIndex);

        }


        /// <summary>
        /// Builds one EqualsCondition for each non-null property. SchoolID and IsDelete are left
        /// out, because Query and PagedQuery already fix them. A null entity throws
        /// NullReferenceException, and an all-null entity yields an empty array, which means no
        /// extra conditions.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS52_PersonServer_StudentInfo pQueryEntity)
        {
            List<EqualsCondition> whereSqlPart = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                whereSqlPart.Add(new EqualsCondition()
                { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                whereSqlPart.Add(new EqualsCondition()
                { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                whereSqlPart.Add(new EqualsCondition()
                { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                whereSqlPart.Add(new EqualsCondition()
                { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                whereSqlPart.Add(new EqualsCondition()
                { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.PersonID != null)
            {
                whereSqlPart.Add(new EqualsCondition()
                { FieldName = "PersonID", Value = pQueryEntity.PersonID });
            }
            if (pQueryEntity.IsRemindContinue != null)
            {
                whereSqlPart.Add(new EqualsCondition()
                { FieldName = "IsRemindContinue", Value = pQueryEntity.IsRemindContinue });
            }
            if (pQueryEntity.IsRemindAdd != null)
            {
                whereSqlPart.Add(new EqualsCondition()
                { FieldName = "IsRemindAdd", Value = pQueryEntity.IsRemindAdd });
            }
            if (pQueryEntity.IsRemindNaming != null)
            {
                whereSqlPart.Add(new EqualsCondition()
                { FieldName = "IsRemindNaming", Value = pQueryEntity.IsRemindNaming });
            }
            if (pQueryEntity.RelationID != null)
            {
                whereSqlPart.Add(new EqualsCondition()
                { FieldName = "RelationID", Value = pQueryEntity.RelationID });
            }
            return whereSqlPart.ToArray();
        }
        #endregion

        #region Load
        /// <summary>
        /// 加载单个实体
        /// </summary>
        /// <param name="pReader"></param>
        /// <param name="pInstance"></param>
        public static void Load(IDataReader pReader, out MS52_PersonServer_StudentInfo pInstance)
        {

            // A new instance is created for each row, so entities returned in one array never
            // share state.
            pInstance = new DALMERO.Entity.MS52_PersonServer_StudentInfo();
            pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            // Marking the handle as loaded flags the entity as coming from the data store rather
            // than being newly built.
            pInstance.PersistenceHandle.Load();  //调用此行代码,当前实体类将标识为已从数据存储中加载(即已经处于持久化状态)。

            // A DBNull column leaves the property at its default. Each cast needs the column's SQL
            // type to map to that CLR type, and a column missing from the reader makes the indexer
            // throw.
            if (pReader["TID"] != DBNull.Value) { pInstance.TID = (Guid?)pReader["TID"]; }
            if (pReader["SchoolID"] != DBNull.Value) { pInstance.SchoolID = (String)pReader["SchoolID"]; }
            if (pReader["CreateDateTime"] != DBNull.Value) { pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"]; }
            if (pReader["CreatePersonID"] != DBNull.Value) { pInstance.CreatePersonID = (String)pReader["CreatePersonID"]; }
            if (pReader["LastUpdateDateTime"] != DBNull.Value) { pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"]; }
            if (pReader["LastUpdatePersonID"] != DBNull.Value) { pInstance.LastUpdatePersonID = (String)pReader["LastUpdatePersonID"]; }
            if (pReader["IsDelete"] != DBNull.Value) { pInstance.IsDelete = (int?)pReader["IsDelete"]; }

            if (pReader["PersonID"] != DBNull.Value) { pInstance.PersonID = (String)pReader["PersonID"]; }
            if (pReader["IsRemindContinue"] != DBNull.Value) { pInstance.IsRemindContinue = (int?)pReader["IsRemindContinue"]; }
            if (pReader["IsRemindAdd"] != DBNull.Value) { pInstance.IsRemindAdd = (int?)pReader["IsRemindAdd"]; }
            if (pReader["IsRemindNaming"] != DBNull.Value) { pInstance.IsRemindNaming = (int?)pReader["IsRemindNaming"]; }
            if (pReader["RelationID"] != DBNull.Value) { pInstance.RelationID = (String)pReader["RelationID"]; }


        }

        #endregion

        #region 自定义扩张

        /// <summary>
        /// 根据关联id查询对应学生列表
        /// </summary>
        /// <param name="listRID"></param>
        /// <returns></returns>
        public MS52_PersonServer_StudentInfo[] QueryByListRID(List<string> listRID)
        {
            // sRID stays empty when the list is empty, so no RelationID filter is added and every
            // row of the current person in the current school is returned. A null list throws
            // NullReferenceException at Count.
            string sRID = "";
            if (listRID.Count > 0)
            {
                sRID += " and RelationID in (";
                for (int i = 0; i < listRID.Count; i++)
                {
                    if (i != 0)
                    {
                        sRID += ",";
                    }
                    // Null entries become '' and single quotes are doubled. For example, ["a",
                    // "b'c"] becomes " and RelationID in ('a','b''c')".
                    sRID += "'" + (listRID[i] ?? "").Replace("'", "''") + "'";
                }
                sRID += ")";
            }
            StringBuilder strSql = new StringBuilder();
            // Besides the usual school and IsDelete filters, the rows are limited to those whose
            // PersonID equals the current user's PersonID.
            strSql.AppendFormat(@"select * from [MS52_PersonServer_Student] 
                    where [IsDelete]=0 and [SchoolID]='{0}' and PersonID='{1}' {2}
            ", this.CurrentUserInfo.SchoolID, this.CurrentUserInfo.PersonID, sRID);

            List<MS52_PersonServer_StudentInfo> result = new List<MS52_PersonServer_StudentInfo>();

            // Rows are mapped by Load in the order the database returns them, since the query has
            // no ORDER BY.
            using (SqlDataReader dr = base.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {
                    MS52_PersonServer_StudentInfo instance;
                    Load(dr, out instance);
                    result.Add(instance);
                }
            }
            return result.ToArray();
        }

        #endregion
    }
}
