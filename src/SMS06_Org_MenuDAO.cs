/*
 * Reads and writes rows of the [SMS06_Org_Menu] table, each linking an OrgID to a MenuID under a
 * Guid TID key, using the SQLHelper and CurrentUserInfo inherited from BaseWSDAO. Writes stamp the
 * audit columns with the current user's PersonID. Deletes are soft: they set IsDelete to 1 and
 * keep the row, and every read except GetAll(true) filters on IsDelete=0. Each write has an
 * overload taking an IDbTransaction and a shorter one that passes null to run outside a
 * transaction. Every read maps rows to entities through the static Load, and the filtered and
 * paged queries take IWhereCondition objects that GetWhereConditionByEntity can build from an
 * example entity.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
    /// <summary>
    /// 表[SMS06_Org_Menu]的DAO类。
    /// </summary>
    public class SMS06_Org_MenuDAO : BaseWSDAO, ICRUDable<SMS06_Org_MenuInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<SMS06_Org_MenuInfo>
    {
        /// <summary>
        /// Passes the user info to BaseWSDAO; the methods below read CurrentUserInfo and SQLHelper
        /// from that base.
        /// </summary>
        public SMS06_Org_MenuDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }



        /// <summary>
        /// 创建一个新的实体。
        /// </summary>
        /// <param name="pEntity">实体类实例。</param>
        public void Create(SMS06_Org_MenuInfo pEntity)
        {
            // A null transaction sends the two-argument overload down its non-transactional
            // branch.
            this.Create(pEntity, null);
        }

        /// <summary>
        /// 在事务中创建一个新的实体。
        /// </summary>
        /// <param name="pEntity">实体类实例。</param>
        /// <param name="pTran">事务实例。</param>
        public void Create(SMS06_Org_MenuInfo pEntity, IDbTransaction pTran)
        {
            // Checked first so that a null entity fails before any audit field is written.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }


            // The caller's entity is changed in place: both person IDs and both timestamps are
            // overwritten and IsDelete is reset, so values the caller set there are discarded.
            // DateTime.Now is read twice, so the two times can differ slightly.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // Zero makes the new row visible to GetByID, GetAll() and the query methods, which all
            // filter on IsDelete=0.
            pEntity.IsDelete = 0;

            // TID is not generated here; the insert uses pEntity.TID as given, so the caller
            // supplies the key.
            StringBuilder sb = new StringBuilder();
            sb.Append("insert into [SMS06_Org_Menu](");
            sb.Append("[TID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[OrgID],[MenuID])");
            sb.Append(" values (");
            sb.Append("@TID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@OrgID,@MenuID);");

			// Fixed-size types carry their byte sizes (16 for uniqueidentifier, 8 for datetime, 4
			// for int) and the varchar columns a length of 50.
			SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@OrgID", SqlDbType.VarChar,50),
					new SqlParameter("@MenuID", SqlDbType.VarChar,50)};
            // Values are assigned by array index, so reordering the parameter array requires
            // reordering these assignments to match.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.CreateDateTime;
            parameters[2].Value = pEntity.CreatePersonID;
            parameters[3].Value = pEntity.LastUpdateDateTime;
            parameters[4].Value = pEntity.LastUpdatePersonID;
            parameters[5].Value = pEntity.IsDelete;
            parameters[6].Value = pEntity.OrgID;
            parameters[7].Value = pEntity.MenuID;
            // The transaction is cast to SqlTransaction, so any other IDbTransaction
            // implementation throws InvalidCastException here.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
            }
        }


        /// <summary>
        /// 根据ID读取实体。
        /// </summary>
        /// <param name="pID">实体ID。</param>
        /// <returns>具有该ID的实体。</returns>
        public SMS06_Org_MenuInfo GetByID(Guid? pID)
        {
            // A null ID returns null without querying the database.
            if (pID == null)
            {
                return null;
            }

            // Nullable Guid formats as its standard hyphenated text, which is quoted into the SQL
            // and compared with [TID].
            String pKey = pID.ToString();
            StringBuilder sb = new StringBuilder();

            // Soft-deleted rows are excluded, so the ID of a deleted row returns null just like an
            // unknown ID.
            sb.AppendFormat("select * from [SMS06_Org_Menu] where [TID]='{0}' and IsDelete=0", pKey);

            SMS06_Org_MenuInfo item = null;

            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sb.ToString()))
            {                
                // Only the first row is mapped before the loop breaks; if no row comes back, item
                // stays null and null is returned.
                while (reader.Read())
                {
                    Load(reader, out item);

                    break;
                }
            }

            return item;
        }

        #region ICRUDable 成员
        /// <summary>
        /// The boxed key is cast to Guid?, so a value of another type throws InvalidCastException,
        /// while null gives a null result through the typed overload.
        /// </summary>
        SMS06_Org_MenuInfo ICRUDable<SMS06_Org_MenuInfo>.GetByID(object pID)
        {
            Guid? pKey = (Guid?)pID;

            return this.GetByID(pKey);
        }
        #endregion
        /// <summary>
        /// 读取所有记录。
        /// </summary>
        /// <returns>实体列表。</returns>
        public SMS06_Org_MenuInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder sb = new StringBuilder();

            // With pIncludeDeleted true the "1=1" condition keeps every row, soft-deleted ones
            // included; otherwise only rows with IsDelete=0 are read.
            if (pIncludeDeleted)
            {
                sb.AppendFormat("select * from [SMS06_Org_Menu] where 1=1 ");
            }else
            {               

                sb.AppendFormat("select * from [SMS06_Org_Menu] where IsDelete=0 ");
            }


            // No ORDER BY is sent, so rows come back in whatever order SQL Server returns them.
            List<SMS06_Org_MenuInfo> items = new List<SMS06_Org_MenuInfo>();

            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sb.ToString()))
            {           
                while (reader.Read())
                {
                    SMS06_Org_MenuInfo item;

                    Load(reader, out item);

                    items.Add(item);
                }
            }

            // An empty table or no matching rows gives an empty array, not null.
            return items.ToArray();
        }
        /// <summary>
        /// The parameterless form leaves out soft-deleted rows.
        /// </summary>
        public SMS06_Org_MenuInfo[] GetAll()
        {
            return GetAll(false);
        }
        /// <summary>
        /// 更新一个实体。
        /// </summary>
        /// <param name="pEntity">要更新的实体。</param>
        /// <param name="pTran">事务实例。</param>
        public void Update(SMS06_Org_MenuInfo pEntity, IDbTransaction pTran)
        {
            // Checked before the audit fields are stamped, as in Create.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // Only the update stamps are refreshed; the create columns and IsDelete are never
            // written by this method, so it cannot restore a soft-deleted row or change its
            // creator.
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
                       
            StringBuilder sb = new StringBuilder();

            // Unlike UpdateNotNull, all four columns are written every time, whatever the entity
            // holds.
            sb.Append("update [SMS06_Org_Menu] set ");
            sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[OrgID]=@OrgID,[MenuID]=@MenuID");
            // The row is matched on TID alone, so soft-deleted rows are updated too; an unknown
            // TID changes no rows, and the affected-row count is not checked.
            sb.Append(" where [TID]=@TID ;");

			// Here @TID is last in the array, unlike in Create, and the index assignments below
			// depend on that order.
			SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@OrgID", SqlDbType.VarChar,50),
					new SqlParameter("@MenuID", SqlDbType.VarChar,50),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.OrgID;
            parameters[3].Value = pEntity.MenuID;
            parameters[4].Value = pEntity.TID;
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
            }
        }
        /// <summary>
        /// 更新一个实体。
        /// </summary>
        /// <param name="pEntity">要更新的实体。</param>
        public void Update(SMS06_Org_MenuInfo pEntity)
        {
            // Runs the update without a transaction.
            this.Update(pEntity, null);
        }
        /// <summary>
        /// 更新一个实体的非空字段。
        /// </summary>
        /// <param name="pEntity">要更新的实体。</param>
        /// <param name="pTran">事务实例。</param>
        public void UpdateNotNull(SMS06_Org_MenuInfo pEntity, IDbTransaction pTran)
        {
            // Checked before any SQL is built.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // Because these are set just before the checks below, LastUpdateDateTime is always
            // included, and LastUpdatePersonID is included unless the current user's PersonID is
            // null.
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;            
            
            // Records whether any SET clause was appended, so that no statement is sent when there
            // is nothing to write.
            bool isNeededUpdate = false;
            List<SqlParameter> parameters = new List<SqlParameter>();
            StringBuilder sb = new StringBuilder();

            // Each non-null field appends "[col]=@col," with a matching parameter; null fields are
            // left out, so their database values stay unchanged.
            sb.Append("update [SMS06_Org_Menu] set ");
            if (pEntity.LastUpdateDateTime != null)
            {
                sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");

                SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                parameter.Value = pEntity.LastUpdateDateTime;
                parameters.Add(parameter);

                isNeededUpdate = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                sb.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");

                SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.LastUpdatePersonID;
                parameters.Add(parameter);

                isNeededUpdate = true;
            }
            if (pEntity.OrgID != null)
            {
                sb.Append("[OrgID]=@OrgID,");

                SqlParameter parameter = new SqlParameter("@OrgID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.OrgID;
                parameters.Add(parameter);

                isNeededUpdate = true;
            }
            if (pEntity.MenuID != null)
            {
                sb.Append("[MenuID]=@MenuID,");

                SqlParameter parameter = new SqlParameter("@MenuID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.MenuID;
                parameters.Add(parameter);

                isNeededUpdate = true;
            }            
           
            // Returns before the comma trim below, which on an empty list would cut the trailing
            // space of "set " and break the statement.
            if (!isNeededUpdate)
            {
                return;
            }
            
            // Drops the trailing comma of the last clause, e.g. "set [OrgID]=@OrgID," becomes "set
            // [OrgID]=@OrgID".
            sb.Remove(sb.Length - 1, 1);

            sb.AppendFormat(" where [TID]=@TID;");

            // The key goes last in the list; SqlClient matches parameters by name, so the order in
            // the list does not affect the SQL.
            SqlParameter pk = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            pk.Value = pEntity.TID;            
            parameters.Add(pk);
            

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters.ToArray());
            }
        }
        /// <summary>
        /// 更新一个实体的非空字段。
        /// </summary>
        /// <param name="pEntity">要更新的实体。</param>
        public void UpdateNotNull(SMS06_Org_MenuInfo pEntity)
        {
            // Runs the partial update without a transaction.
            this.UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// 删除一个实体。
        /// </summary>
        /// <param name="pEntity">要删除的实体。</param>
        public void Delete(SMS06_Org_MenuInfo pEntity)
        {
            // Runs the delete without a transaction.
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// 在事务中删除一个实体。
        /// </summary>
        /// <param name="pEntity">要删除的实体。</param>
        /// <param name="pTran">事务实例。</param>
        public void Delete(SMS06_Org_MenuInfo pEntity, IDbTransaction pTran)
        {
            // A null entity throws ArgumentNullException.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // A null key throws here, while Delete(Guid?, IDbTransaction) called with null simply
            // returns.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

            // Delegates to the ID-based overload, which performs the soft delete.
            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 在事务中删除一个实体。
        /// </summary>
        /// <param name="pID">要删除的实体的ID。</param>
        /// <param name="pTran">事务实例。</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null ID is ignored and no statement is sent.
            if (pID == null)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            // Soft delete: IsDelete becomes 1 and the row remains, still readable through
            // GetAll(true). The timestamp comes from the server's getdate(), while Create and
            // Update use the client's DateTime.Now. Rows already deleted are matched again and get
            // fresh stamps.
            sb.AppendFormat("update [SMS06_Org_Menu] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID;");

            // The person ID is read from CurrentUserInfo at call time, so it reflects the user at
            // the moment of the delete.
            var parameters = new[]{
                    new SqlParameter{ParameterName="@LastUpdatePersonID", SqlDbType= SqlDbType.NVarChar, Size=50, Value=this.CurrentUserInfo.PersonID},
                    new SqlParameter{ParameterName="@TID", SqlDbType=SqlDbType.UniqueIdentifier, Size=16, Value=pID},
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
            }
        }

        #region ICRUDable 成员

        /// <summary>
        /// Casts the boxed key to Guid?; a value of another type throws InvalidCastException before
        /// anything is deleted.
        /// </summary>
        void ICRUDable<SMS06_Org_MenuInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? pKey = (Guid?)pID;

            this.Delete(pKey, pTran);
        }

        #endregion

        #region ICRUDable 成员



        /// <summary>
        /// 删除指定实体。
        /// </summary>
        /// <param name="pEntities">要删除的实体列表。</param>
        /// <param name="pTran">事务实例。</param>
        public void Delete(SMS06_Org_MenuInfo[] pEntities, IDbTransaction pTran)
        {
            // A null pEntities array fails on Length with NullReferenceException; keys are
            // collected in the same order as the entities.
            Guid?[] typedKeys = new Guid?[pEntities.Length];

            for (int i = 0; i < pEntities.Length; i++)
            {
                // A null element throws before any SQL runs, so either no entity is deleted or all
                // of them go in one statement.
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                // Null TIDs are copied through unchecked here, unlike the single-entity Delete.
                typedKeys[i] = pEntities[i].TID;
            }

            // All keys are passed on together so that one UPDATE covers the whole batch.
            Delete(typedKeys, pTran);
        }

        /// <summary>
        /// 删除指定实体。
        /// </summary>
        /// <param name="pEntities">要删除的实体列表。</param>
        public void Delete(SMS06_Org_MenuInfo[] pEntities)
        {
            // Runs the batch delete without a transaction.
            this.Delete(pEntities, null);
        }

        /// <summary>
        /// 删除指定ID的实体。
        /// </summary>
        /// <param name="pIDs">要删除的实体的ID列表。</param>
        public void Delete(Guid?[] pIDs)
        {
            // Runs the ID-based batch delete without a transaction.
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// 在事务中删除指定ID的实体。
        /// </summary>
        /// <param name="pIDs">要删除的实体的ID列表。</param>
        /// <param name="pTran">事务实例。</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // This return is also what protects the Substring below: with no keys the text would
            // be empty, Length - 1 would be -1, and Substring would throw
            // ArgumentOutOfRangeException.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }


            StringBuilder sb = new StringBuilder();
            foreach (Guid? key in pIDs)
            {
                // Each key is quoted and followed by a comma, e.g. two keys give "'g1','g2',", and
                // the trailing comma is cut when the statement is built.
                sb.AppendFormat("'{0}',", key.ToString());
            }

            StringBuilder sbSql = new StringBuilder();
            // One UPDATE soft-deletes every listed row; duplicate keys in the IN list match the
            // same row once.
            sbSql.Append("update [SMS06_Org_Menu] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 "
                + " where [TID] in (" + sb.ToString().Substring(0, sb.ToString().Length - 1) + ");");

            // Only the person ID is a parameter; the keys are written into the statement text
            // itself.
            var parameters = new[]{
                    new SqlParameter{ParameterName="@LastUpdatePersonID", SqlDbType= SqlDbType.NVarChar, Size=50, Value=this.CurrentUserInfo.PersonID},
            };

            // Same transaction handling as the single delete, so the batch runs as one statement
            // inside or outside the caller's transaction.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }

        #endregion

        #region ICRUDable 成员

        void ICRUDable<SMS06_Org_MenuInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element while ToArray runs; an element that is not a boxed
            // Guid or null throws InvalidCastException before any delete.
            Guid?[] typedKeys = pIDs.Cast<Guid?>().ToArray();

            this.Delete(typedKeys, pTran);
        }

        void ICRUDable<SMS06_Org_MenuInfo>.Delete(object[] pIDs)
        {
            // Same conversion as the transactional form, then runs without a transaction.
            Guid?[] typedKeys = pIDs.Cast<Guid?>().ToArray();

            this.Delete(typedKeys, null);
        }

        #endregion



        #region IQueryable 成员
        /// <summary>
        /// 在SELECT语句上执行查询。
        /// </summary>
        /// <param name="pWhereConditions">where条件列表。</param>
        /// <param name="pOrderBys">排序方式列表。</param>
        /// <returns>实体列表。</returns>
        public SMS06_Org_MenuInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder sb = new StringBuilder();
            // The query starts from non-deleted rows; the conditions and ordering text from
            // SQLUtil are appended directly after this filter.
            sb.AppendFormat("select * from [SMS06_Org_Menu] where [IsDelete]=0"
                , this.CurrentUserInfo.SchoolID);

            // The text SQLUtil returns is concatenated as is, so its shape (leading "and",
            // spacing) decides whether the statement parses.
            sb.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sb.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<SMS06_Org_MenuInfo> items = new List<SMS06_Org_MenuInfo>();

            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sb.ToString()))
            {                
                // Each row is turned into a new entity by Load.
                while (reader.Read())
                {
                    SMS06_Org_MenuInfo item;

                    Load(reader, out item);

                    items.Add(item);
                }
            }

            // An empty result gives an empty array.
            return items.ToArray();
        }

        /// <summary>
        /// 在SELECT语句上执行分页查询。
        /// </summary>
        /// <param name="pWhereConditions">where条件列表。</param>
        /// <param name="pOrderBys">排序方式列表。</param>
        /// <param name="pPageSize">每一页包含的记录数。</param>
        /// <param name="pCurrentPageIndex">当前页页码。</param>
        /// <returns>分页查询结果。</returns>
        public PagedQueryResult<SMS06_Org_MenuInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Three builders: the paged row query, a matching count query, and the ORDER BY list
            // that is substituted into the first.
            StringBuilder sb = new StringBuilder();            
            StringBuilder sbRowCountSql = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();

            // ROW_NUMBER numbers the filtered rows in the requested order; ##ORDERBY## is a
            // placeholder filled in below. The outer select * also returns ___rn, but Load reads
            // by column name and ignores it.
            sb.AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [SMS06_Org_Menu]  where [IsDelete]=0 "
                , this.CurrentUserInfo.SchoolID);


            // The count query uses the same filters without paging, so RowCount is the total
            // number of matching rows rather than the size of this page.
            sbRowCountSql.AppendFormat("select count(1) from [SMS06_Org_Menu]  where [IsDelete]=0 "
                , this.CurrentUserInfo.SchoolID);


                      
            // Each condition is appended with " and " to both statements, so the page and the
            // count always filter the same rows; a null array adds no conditions.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    sb.AppendFormat(" and {0}", condition.GetExpression());
                    sbRowCountSql.AppendFormat(" and {0}", condition.GetExpression()); 
                }
            }

            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy orderBy in pOrderBys)
                {
                    // Field names are bracketed with any "]" doubled so that a name cannot close
                    // the bracket early, and a null name becomes "[]". Every direction other than
                    // Asc becomes desc, e.g. OrgID ascending gives "[OrgID] asc,".
                    sbOrder.AppendFormat("[{0}] {1},", (orderBy.FieldName ?? string.Empty).Replace("]", "]]"), (orderBy.Direction == OrderByDirections.Asc) ? "asc" : "desc");
                }
                // Removes the trailing comma; this branch only runs when at least one ordering was
                // appended, so the builder is never empty here.
                sbOrder.Remove(sbOrder.Length - 1, 1);
            }
            else
            {                
                // ROW_NUMBER requires an ORDER BY, so without caller orderings the rows are
                // numbered by TID descending.
                sbOrder.AppendFormat("[TID] desc");
            }

            sb.Replace("##ORDERBY##", sbOrder.ToString());
            // The page index is zero-based: size 20 and index 2 give ___rn > 40 and <= 60, which
            // are rows 41 to 60, and index 0 gives rows 1 to 20.
            sb.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<SMS06_Org_MenuInfo> result = new PagedQueryResult<SMS06_Org_MenuInfo>();

            List<SMS06_Org_MenuInfo> items = new List<SMS06_Org_MenuInfo>();            
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sb.ToString()))
            {               
                while (reader.Read())
                {
                    SMS06_Org_MenuInfo item;

                    Load(reader, out item);

                    items.Add(item);
                }
            }
            result.Entities = items.ToArray();

            // The count runs as a separate statement after the page is read, so rows changed in
            // between can make RowCount disagree with the page contents.
            int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(sbRowCountSql.ToString()));

            result.RowCount = rowCount;

            int iMod = 0;
            // Ceiling division: 45 rows at size 20 gives 2 remainder 5, so 3 pages; 0 rows gives 0
            // pages. A page size of 0 throws DivideByZeroException here, after the page query has
            // already run.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out iMod);
            if (iMod > 0)
                result.PageCount++;

            return result;
        }
        #endregion
        #region IQueryable 成员

        /// <summary>
        /// Turns the non-null fields of the example entity into equality filters and runs the
        /// unpaged query.
        /// </summary>
        public SMS06_Org_MenuInfo[] QueryByEntity(SMS06_Org_MenuInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(whereConditions, pOrderBys);
        }

        /// <summary>
        /// Same conversion as QueryByEntity, with the paging arguments passed straight through to
        /// PagedQuery.
        /// </summary>
        public PagedQueryResult<SMS06_Org_MenuInfo> PagedQueryByEntity(SMS06_Org_MenuInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);

            PagedQueryResult<SMS06_Org_MenuInfo> result = PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);

            return result;
        }

        /// <summary>
        /// Each non-null property except IsDelete becomes one EqualsCondition; IsDelete is left out
        /// because the query methods add IsDelete=0 themselves. An entity with every field null
        /// gives an empty array, so every non-deleted row matches, and a null entity throws
        /// NullReferenceException.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(SMS06_Org_MenuInfo pQueryEntity)
        {
            List<EqualsCondition> whereConditions = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }

            if (pQueryEntity.CreateDateTime != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }

            if (pQueryEntity.CreatePersonID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }

            if (pQueryEntity.LastUpdateDateTime != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }

            if (pQueryEntity.LastUpdatePersonID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }


            if (pQueryEntity.OrgID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "OrgID", Value = pQueryEntity.OrgID });
            }

            if (pQueryEntity.MenuID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "MenuID", Value = pQueryEntity.MenuID });
            }

            return whereConditions.ToArray();
        }
        #endregion

        #region 私有函数


        /// <summary>
        /// Builds one entity from the reader's current row; callers must have advanced the reader
        /// with Read first.
        /// </summary>
        public static void Load(IDataReader pReader, out SMS06_Org_MenuInfo pInstance)
        {
            // A new PersistenceHandle is attached, and its Load is called before any property is
            // filled.
            pInstance = new SMS06_Org_MenuInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
            // Each column is checked for DBNull before casting, since the casts would throw on it;
            // null columns leave the property at its default. The casts require matching column
            // types (uniqueidentifier, datetime, int, varchar), and a mismatch throws
            // InvalidCastException.
            if (pReader["TID"] != System.DBNull.Value)
            {
                pInstance.TID = (Guid?)pReader["TID"];
            }
            if (pReader["CreateDateTime"] != System.DBNull.Value)
            {
                pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            }
            if (pReader["CreatePersonID"] != System.DBNull.Value)
            {
                pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            }
            if (pReader["LastUpdateDateTime"] != System.DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            }
            if (pReader["LastUpdatePersonID"] != System.DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            }
            if (pReader["IsDelete"] != System.DBNull.Value)
            {
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            }
            if (pReader["OrgID"] != System.DBNull.Value)
            {
                pInstance.OrgID = (string)pReader["OrgID"];
            }
            if (pReader["MenuID"] != System.DBNull.Value)
            {
                pInstance.MenuID = (string)pReader["MenuID"];
            }
        }

        /// <summary>
        /// Soft-deletes every row for the given organisation in one statement; a null or empty
        /// OrgID does nothing. There is no IsDelete filter, so rows already deleted get fresh
        /// stamps too.
        /// </summary>
        public void DeleteByOrgID(string OrgID, IDbTransaction pTran)
        {
            if (string.IsNullOrEmpty(OrgID))
            {
                return;
            }


            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [SMS06_Org_Menu] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 "
                + " where [OrgID]=@OrgID");

            // Unlike the batch delete, the OrgID is sent as a parameter rather than written into
            // the statement text.
            var parameters = new[]{
                    new SqlParameter{ParameterName="@LastUpdatePersonID", SqlDbType= SqlDbType.NVarChar, Size=50, Value=this.CurrentUserInfo.PersonID},
                    new SqlParameter{ParameterName="@OrgID", SqlDbType= SqlDbType.VarChar, Size=50, Value=OrgID},
            };

            // Same transaction handling as the other writes; the cast requires a SqlTransaction.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }

        #endregion
    }
}
