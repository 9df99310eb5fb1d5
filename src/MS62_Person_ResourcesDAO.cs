/*
 * Reads and writes rows of the MS62_Person_Resources table, always scoped to the SchoolID of the
 * current user. Create and the Update methods overwrite SchoolID and the audit columns from
 * CurrentUserInfo before building parameterized SQL, so callers cannot choose them. Deletes are
 * soft: they set IsDelete to 1, and every read except GetAll(true) filters on IsDelete=0, so
 * deleted rows drop out of lookups. Every read sends each row through the static Load method to
 * build an entity. Each write has an overload without a transaction that passes null, which makes
 * the statement run through the SQLHelper overload that takes no transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.DAL
{
    /// <summary>
    /// The IQueryable interface is written with its full namespace because System.Linq is imported
    /// and also defines IQueryable&lt;T&gt;, so the short name would be ambiguous. CurrentUserInfo,
    /// used by every method, is not declared here; its SchoolID and PersonID drive every filter and
    /// audit stamp.
    /// </summary>
    public class MS62_Person_ResourcesDAO : BaseWSDAO, ICRUDable<MS62_Person_ResourcesInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS62_Person_ResourcesInfo>
    {
        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="pUserInfo"></param>
        public MS62_Person_ResourcesDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        /// <summary>
        /// 创建一条新记录
        /// </summary>
        /// <param name="pEntity">要创建的实体</param>
        public void Create(MS62_Person_ResourcesInfo pEntity)
        {
            // A null transaction sends the insert down the SQLHelper branch that takes no
            // transaction.
            Create(pEntity, null);
        }

        /// <summary>
        /// 创建一条新记录
        /// </summary>
        /// <param name="pEntity">要创建的实体</param>
        /// <param name="pTran">SqlTransaction对象</param>
        public void Create(MS62_Person_ResourcesInfo pEntity, IDbTransaction pTran)
        {
            // The check comes before any property is changed, so a null argument leaves nothing
            // half-stamped.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            // These values replace whatever the caller set. DateTime.Now is read twice, so the
            // create and last-update stamps can differ by a tick. IsDelete 0 is what makes the new
            // row visible to GetByID, GetAll() and Query.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = System.DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;

            // All 15 columns are written, TID included. Nothing here assigns TID, so it goes in
            // exactly as the entity holds it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [MS62_Person_Resources](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[ProductID],[PType],[IsRenew],[ProductName],[ThisPayDate],[NextPayDate],[ProductPrice])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@ProductID,@PType,@IsRenew,@ProductName,@ThisPayDate,@NextPayDate,@ProductPrice);");
            // The array is filled by position below, so index k here must stay the same parameter
            // as parameters[k].Value. Adding a column means adding it to the column list, the
            // values list, this array and the assignments in matching order.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@ProductID", SqlDbType.VarChar,50),
					new SqlParameter("@PType", SqlDbType.VarChar,50),
					new SqlParameter("@IsRenew", SqlDbType.Int,4),
					new SqlParameter("@ProductName", SqlDbType.VarChar,500),
					new SqlParameter("@ThisPayDate", SqlDbType.DateTime),
					new SqlParameter("@NextPayDate", SqlDbType.DateTime),
					new SqlParameter("@ProductPrice", SqlDbType.Money,8)};
            // Audit and SchoolID values come from the entity, which was stamped just above, so
            // they equal the CurrentUserInfo values.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.PersonID;
            parameters[8].Value = pEntity.ProductID;
            parameters[9].Value = pEntity.PType;
            parameters[10].Value = pEntity.IsRenew;
            parameters[11].Value = pEntity.ProductName;
            parameters[12].Value = pEntity.ThisPayDate;
            parameters[13].Value = pEntity.NextPayDate;
            parameters[14].Value = pEntity.ProductPrice;

            // The IDbTransaction is cast to SqlTransaction. Any other implementation throws
            // InvalidCastException here, before any SQL runs.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }
        /// <summary>
        /// 根据指定主键获取实体
        /// </summary>
        /// <param name="pID">主键实体</param>
        /// <returns>选定的实体</returns>
        public MS62_Person_ResourcesInfo GetByID(Guid? pID)
        {
            // A null key returns null without a database round trip.
            if (pID == null)
                return null;
            // The Guid text and SchoolID are put into the SQL text directly, not passed as
            // parameters.
            string pIDString = pID.ToString();
            StringBuilder strSql = new StringBuilder();
            // The row must match the key, be undeleted and belong to the current school. A
            // soft-deleted row or a row of another school gives null, the same result as a missing
            // key.
            strSql.AppendFormat("select * from [MS62_Person_Resources] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", pIDString, CurrentUserInfo.SchoolID);
            MS62_Person_ResourcesInfo ms62_person_resourcesInfo = null;
            using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is mapped, because of the break. If the reader has no rows,
                // the variable stays null and null is returned.
                while (dr.Read())
                {
                    Load(dr, out ms62_person_resourcesInfo);
                    break;
                }
            }

            return ms62_person_resourcesInfo;
        }
        /// <summary>
        /// 根据指定主键获取实体
        /// </summary>
        /// <param name="pID">主键实体</param>
        /// <returns>选定的实体</returns>
        MS62_Person_ResourcesInfo ICRUDable<MS62_Person_ResourcesInfo>.GetByID(object pID)
        {
            // Unboxing to Guid? works for a boxed Guid or null. Any other type, such as a string
            // holding a GUID, throws InvalidCastException.
            Guid? pk = (Guid?)pID;
            return GetByID(pk);
        }
        /// <summary>
        /// 检索所有记录列表
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已删除记录</param>
        /// <returns>所有记录组成的数组</returns>
        public MS62_Person_ResourcesInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();
            // When true, only the IsDelete filter is dropped. The school filter stays, so deleted
            // rows of other schools are still left out.
            if (pIncludeDeleted)
                strSql.AppendFormat("select * from [MS62_Person_Resources] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            else
                strSql.AppendFormat("select * from [MS62_Person_Resources] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            // With no rows the result is an empty array, never null.
            List<MS62_Person_ResourcesInfo> list = new List<MS62_Person_ResourcesInfo>();
            using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {
                    MS62_Person_ResourcesInfo ms62_person_resourcesInfo;
                    Load(dr, out ms62_person_resourcesInfo);
                    list.Add(ms62_person_resourcesInfo);
                }
            }

            return list.ToArray();
        }
        /// <summary>
        /// 检索所有记录列表
        /// </summary>
        /// <returns>所有未删除的记录组成的数组</returns>
        public MS62_Person_ResourcesInfo[] GetAll()
        {
            // The overload without arguments excludes soft-deleted rows.
            return GetAll(false);
        }
        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="pEntity">要修改的记录实体</param>
        /// <param name="pTran">SqlTransaction对象</param>
        public void Update(MS62_Person_ResourcesInfo pEntity, IDbTransaction pTran)
        {
            // The row to change is found by TID plus the current SchoolID. If no row matches,
            // nothing changes, and this method raises no error because the ExecuteNonQuery result
            // is not checked.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");
            //避免因客户端数据引起的问题
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // The last-update stamp is set here. The create columns and IsDelete are not in the
            // SET list, so an update never undeletes a row or alters who created it.
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS62_Person_Resources] set ");
            // Every listed column is written whatever the entity holds. Unlike UpdateNotNull, an
            // unset property is sent as the parameter value too.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[ProductID]=@ProductID,[PType]=@PType,[IsRenew]=@IsRenew,[ProductName]=@ProductName,[ThisPayDate]=@ThisPayDate,[NextPayDate]=@NextPayDate,[ProductPrice]=@ProductPrice");
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // Twelve parameters, with the WHERE-clause ones (TID, SchoolID) last. Indices below
            // must follow this order.
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@ProductID", SqlDbType.VarChar,50),
					new SqlParameter("@PType", SqlDbType.VarChar,50),
					new SqlParameter("@IsRenew", SqlDbType.Int,4),
					new SqlParameter("@ProductName", SqlDbType.VarChar,500),
					new SqlParameter("@ThisPayDate", SqlDbType.DateTime),
					new SqlParameter("@NextPayDate", SqlDbType.DateTime),
					new SqlParameter("@ProductPrice", SqlDbType.Money,8),																								
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
			
            // SchoolID at index 11 comes from the entity, which was stamped from CurrentUserInfo
            // at the top of the method.
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.PersonID;
            parameters[3].Value = pEntity.ProductID;
            parameters[4].Value = pEntity.PType;
            parameters[5].Value = pEntity.IsRenew;
            parameters[6].Value = pEntity.ProductName;
            parameters[7].Value = pEntity.ThisPayDate;
            parameters[8].Value = pEntity.NextPayDate;
            parameters[9].Value = pEntity.ProductPrice;
            parameters[10].Value = pEntity.TID;
            parameters[11].Value = pEntity.SchoolID;

            // The same transaction rule as in Create applies: a non-Sql transaction fails at the
            // cast.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }
        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="pEntity">要修改的记录实体</param>
        public void Update(MS62_Person_ResourcesInfo pEntity)
        {
            // Runs the full-column update without a transaction.
            Update(pEntity, null);
        }
        /// <summary>
        /// 修改记录，并忽略NULL字段
        /// </summary>
        /// <param name="pEntity">要修改的记录实体</param>
        /// <param name="pTran">SqlTransaction对象</param>
        public void UpdateNotNull(MS62_Person_ResourcesInfo pEntity, IDbTransaction pTran)
        {
            // Only properties that are not null become SET assignments, so existing column values
            // survive for unset fields. Example: an entity with only ProductName and IsRenew set,
            // and a non-null current PersonID, gives "set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[IsRenew]=@IsRenew,[ProductName]=@ProductName
            // where [TID]=@TID and [SchoolID]=@SchoolID".
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");
            //避免因客户端数据引起的问题
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            // isExec records whether at least one SET fragment was added, and the SQL and
            // parameter list grow in step.
            bool isExec = false;
            List<SqlParameter> list = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS62_Person_Resources] set ");
            // LastUpdateDateTime was just set from DateTime.Now, so this branch is taken every
            // time and the statement always has at least one assignment.
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                parameter.Value = pEntity.LastUpdateDateTime;
                list.Add(parameter);
                isExec = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.LastUpdatePersonID;
                list.Add(parameter);
                isExec = true;
            }
            if (pEntity.PersonID != null)
            {
                strSql.Append("[PersonID]=@PersonID,");
                SqlParameter parameter = new SqlParameter("@PersonID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.PersonID;
                list.Add(parameter);
                isExec = true;
            }
            if (pEntity.ProductID != null)
            {
                strSql.Append("[ProductID]=@ProductID,");
                SqlParameter parameter = new SqlParameter("@ProductID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.ProductID;
                list.Add(parameter);
                isExec = true;
            }
            if (pEntity.PType != null)
            {
                strSql.Append("[PType]=@PType,");
                SqlParameter parameter = new SqlParameter("@PType", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.PType;
                list.Add(parameter);
                isExec = true;
            }
            if (pEntity.IsRenew != null)
            {
                strSql.Append("[IsRenew]=@IsRenew,");
                SqlParameter parameter = new SqlParameter("@IsRenew", SqlDbType.Int, 4);
                parameter.Value = pEntity.IsRenew;
                list.Add(parameter);
                isExec = true;
            }
            if (pEntity.ProductName != null)
            {
                strSql.Append("[ProductName]=@ProductName,");
                SqlParameter parameter = new SqlParameter("@ProductName", SqlDbType.VarChar, 500);
                parameter.Value = pEntity.ProductName;
                list.Add(parameter);
                isExec = true;
            }
            if (pEntity.ThisPayDate != null)
            {
                strSql.Append("[ThisPayDate]=@ThisPayDate,");
                SqlParameter parameter = new SqlParameter("@ThisPayDate", SqlDbType.DateTime);
                parameter.Value = pEntity.ThisPayDate;
                list.Add(parameter);
                isExec = true;
            }
            if (pEntity.NextPayDate != null)
            {
                strSql.Append("[NextPayDate]=@NextPayDate,");
                SqlParameter parameter = new SqlParameter("@NextPayDate", SqlDbType.DateTime);
                parameter.Value = pEntity.NextPayDate;
                list.Add(parameter);
                isExec = true;
            }
            if (pEntity.ProductPrice != null)
            {
                strSql.Append("[ProductPrice]=@ProductPrice,");
                SqlParameter parameter = new SqlParameter("@ProductPrice", SqlDbType.Money, 8);
                parameter.Value = pEntity.ProductPrice;
                list.Add(parameter);
                isExec = true;
            }

            if (!isExec)
                return;
            // Every fragment ends with a comma. This drops the last one before WHERE is appended,
            // so "...=@ProductName," becomes "...=@ProductName".
            strSql.Remove(strSql.Length - 1, 1);
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The key parameters are added after all SET parameters. They are matched by name, so
            // their place in the list does not matter.
            SqlParameter updatePKParameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            updatePKParameter.Value = pEntity.TID;
            list.Add(updatePKParameter);
            SqlParameter schoolIDParameter = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // The value comes straight from CurrentUserInfo, the same value copied into
            // pEntity.SchoolID above.
            schoolIDParameter.Value = CurrentUserInfo.SchoolID;
            list.Add(schoolIDParameter);

            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), list.ToArray());
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), list.ToArray());
        }
        /// <summary>
        /// 修改记录，并忽略NULL字段
        /// </summary>
        /// <param name="pEntity">要修改的记录实体</param>
        public void UpdateNotNull(MS62_Person_ResourcesInfo pEntity)
        {
            // Runs the partial update without a transaction.
            UpdateNotNull(pEntity, null);
        }
        /// <summary>
        /// 删除一条记录
        /// </summary>
        /// <param name="pEntity">要删除的记录实体</param>
        public void Delete(MS62_Person_ResourcesInfo pEntity)
        {
            // Runs the soft delete without a transaction.
            Delete(pEntity, null);
        }
        /// <summary>
        /// 删除一条记录
        /// </summary>
        /// <param name="pEntity">要删除的记录实体</param>
        /// <param name="pTran">SqlTransaction对象</param>
        public void Delete(MS62_Person_ResourcesInfo pEntity, IDbTransaction pTran)
        {
            // The entity overload treats a null TID as an error. The Guid? overload it calls
            // returns silently on null instead.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            if (pEntity.TID == null)
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");

            // Delegates to the key-based soft delete, so both paths produce the same UPDATE.
            Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// 删除一条记录
        /// </summary>
        /// <param name="pID">要删除的记录实体</param>
        /// <param name="pTran">SqlTransaction对象</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null key is a silent no-op: no statement runs and no exception is thrown.
            if (pID == null)
                return;
            StringBuilder strSql = new StringBuilder();
            // Soft delete: the row stays but gets IsDelete=1. Its last-update time comes from the
            // database clock (getdate()), not the application clock that Create and Update use.
            // Only a row of the current school can be marked.
            strSql.AppendFormat("update [MS62_Person_Resources] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The parameters are matched by name, so their order here does not need to follow the
            // SQL.
            SqlParameter[] parameters = {
					new SqlParameter() {ParameterName="@LastUpdatePersonID", SqlDbType= SqlDbType.NVarChar, Size= 50, Value = CurrentUserInfo.PersonID},
				    new SqlParameter() {ParameterName="@SchoolID", SqlDbType= SqlDbType.VarChar, Size= 50, Value = CurrentUserInfo.SchoolID},
					new SqlParameter() {ParameterName="@TID", SqlDbType= SqlDbType.UniqueIdentifier, Size=16, Value = pID}};
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        /// <param name="pID">要删除的记录实体</param>
        /// <param name="pTran">SqlTransaction对象</param>
        void ICRUDable<MS62_Person_ResourcesInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // The same unboxing rule as the object-based GetByID: a boxed Guid or null works, and
            // other types throw.
            Guid? pk = (Guid?)pID;
            Delete(pk, pTran);
        }
        /// <summary>
        /// 删除一批记录
        /// </summary>
        /// <param name="pEntities">要删除的记录实体</param>
        /// <param name="pTran">SqlTransaction对象</param>
        public void Delete(MS62_Person_ResourcesInfo[] pEntities, IDbTransaction pTran)
        {
            // The keys are gathered first and then removed in one statement. A null element throws
            // ArgumentNullException before any SQL runs, and its message names "pEntity".
            Guid?[] pIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                    throw new ArgumentNullException("pEntity");

                pIDs[i] = pEntities[i].TID;
            }
            // Hands the collected keys, in entity order, to the batch soft delete.
            Delete(pIDs, pTran);
        }
        /// <summary>
        /// 删除一批记录
        /// </summary>
        /// <param name="pEntities">要删除的记录实体</param>
        public void Delete(MS62_Person_ResourcesInfo[] pEntities)
        {
            // Runs the batch soft delete without a transaction.
            Delete(pEntities, null);
        }
        /// <summary>
        /// 删除一批记录
        /// </summary>
        /// <param name="pIDs">要删除的记录主键数组</param>
        public void Delete(Guid?[] pIDs)
        {
            // Runs the batch soft delete by key without a transaction.
            Delete(pIDs, null);
        }
        /// <summary>
        /// 删除一批记录
        /// </summary>
        /// <param name="pIDs">要删除的记录主键数组</param>
        /// <param name="pTran">SqlTransaction对象</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns early. Without this, the Substring below would get
            // length -1 and throw.
            if (pIDs == null || pIDs.Length == 0)
                return;
            // Each key becomes a quoted literal followed by a comma. For two keys the builder
            // holds "'a','b',", and the Substring below drops the final comma to give "'a','b'".
            StringBuilder IDListBuilder = new StringBuilder();
            foreach (Guid? pID in pIDs)
                IDListBuilder.AppendFormat("'{0}',", pID.ToString());

            StringBuilder strSql = new StringBuilder();
            // The keys go into an IN list in the SQL text, while PersonID and SchoolID stay
            // parameters. One statement soft-deletes every listed row of the current school.
            strSql.Append("update [MS62_Person_Resources] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                " where [TID] in (" + IDListBuilder.ToString().Substring(0, IDListBuilder.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = {
					new SqlParameter() {ParameterName="@LastUpdatePersonID", SqlDbType= SqlDbType.NVarChar, Size= 50, Value = CurrentUserInfo.PersonID},
				    new SqlParameter() {ParameterName="@SchoolID", SqlDbType= SqlDbType.VarChar, Size= 50, Value = CurrentUserInfo.SchoolID}};
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一批记录
        /// </summary>
        /// <param name="pIDs">要删除的记录主键数组</param>
        /// <param name="pTran">SqlTransaction对象</param>
        void ICRUDable<MS62_Person_ResourcesInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> is lazy. Each element is unboxed when ToArray runs, so a single element
            // of the wrong type throws InvalidCastException before any delete runs.
            Guid?[] pks = pIDs.Cast<Guid?>().ToArray();
            Delete(pks, pTran);
        }
        /// <summary>
        /// 删除一批记录
        /// </summary>
        /// <param name="pIDs">要删除的记录主键数组</param>
        void ICRUDable<MS62_Person_ResourcesInfo>.Delete(object[] pIDs)
        {
            // The same conversion as the transactional overload, run without a transaction.
            Guid?[] pks = pIDs.Cast<Guid?>().ToArray();
            Delete(pks, null);
        }

        /// <summary>
        /// 根据条件查询记录
        /// </summary>
        /// <param name="pWhereConditions">用于指定查询条件的"IWhereCondition"实体数组</param>
        /// <param name="pOrderBys">用于指定排序方向的实体数组</param>
        /// <returns>包含所有符合指定条件的记录的数组</returns>
        public MS62_Person_ResourcesInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            // The base filter (undeleted, current school) always applies. It ends with a space so
            // the text from SQLUtil can be appended directly.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("select * from [MS62_Person_Resources] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            // The WHERE and ORDER BY text comes from SQLUtil, unlike PagedQuery, which builds the
            // same parts inline.
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<MS62_Person_ResourcesInfo> list = new List<MS62_Person_ResourcesInfo>();
            using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {
                    MS62_Person_ResourcesInfo ms62_person_resourcesInfo;
                    Load(dr, out ms62_person_resourcesInfo);
                    list.Add(ms62_person_resourcesInfo);
                }
            }
            return list.ToArray();
        }
        /// <summary>
        /// 根据指定条件查询记录，并分页返回结果
        /// </summary>
        /// <param name="pWhereConditions">用于指定查询条件的实体数组</param>
        /// <param name="pOrderBys">用于指定排序方向的实体数组</param>
        /// <param name="pPageSize">指定页的大小</param>
        /// <param name="pCurrentPageIndex">指定当前页的索引</param>
        /// <returns>包含所有符合条件的记录的数组(根据排序方向排序)</returns>
        public PagedQueryResult<MS62_Person_ResourcesInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Two statements share one filter: one fetches the page and one counts every match.
            // Each condition is added to both, so RowCount describes the same rows being paged.
            StringBuilder strGetPageSql = new StringBuilder();
            StringBuilder strGetCountSql = new StringBuilder();
            strGetPageSql.AppendFormat("select * from [MS62_Person_Resources]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            strGetCountSql.AppendFormat("select count(1) from [MS62_Person_Resources]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            // A null condition array adds nothing. Each condition is joined with " and " using its
            // GetExpression text.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    strGetPageSql.AppendFormat(" and {0}", condition.GetExpression());
                    strGetCountSql.AppendFormat(" and {0}", condition.GetExpression());
                }
            }
            StringBuilder strGetOrderSql = new StringBuilder();
            // Each field name is wrapped in brackets. A direction of Asc gives "asc" and any other
            // value gives "desc", then the trailing comma is removed.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy order in pOrderBys)
                {
                    strGetOrderSql.AppendFormat("[{0}] {1},", order.FieldName, order.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                strGetOrderSql.Remove(strGetOrderSql.Length - 1, 1);
            }
            else
            {
                // With no ordering given, rows are numbered by TID descending, so the row_number()
                // window always has an ORDER BY.
                strGetOrderSql.Append("[TID] desc");
            }
            // The filtered query is wrapped so each row gets a ___rn number. Rows are kept when
            // pageSize*index < ___rn <= pageSize*(index+1), so the index is zero-based. Example:
            // size 10, index 2 gives rows 21 to 30.
            strGetPageSql.Insert(0, "select * from (select row_number() over(order by " + strGetOrderSql.ToString() + ") as ___rn,* from (");
            strGetPageSql.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            PagedQueryResult<MS62_Person_ResourcesInfo> result = new PagedQueryResult<MS62_Person_ResourcesInfo>();
            List<MS62_Person_ResourcesInfo> list = new List<MS62_Person_ResourcesInfo>();
            // The page rows also carry the ___rn column. Load reads columns by name, so it ignores
            // it.
            using (SqlDataReader dr = SQLHelper.ExecuteReader(strGetPageSql.ToString()))
            {
                while (dr.Read())
                {
                    MS62_Person_ResourcesInfo ms62_person_resourcesInfo;
                    Load(dr, out ms62_person_resourcesInfo);
                    list.Add(ms62_person_resourcesInfo);
                }
            }
            result.Entities = list.ToArray();

            // The count is a separate query run after the page has been read, so both can see the
            // same rows only if the data does not change between them.
            int totalCount = Convert.ToInt32(SQLHelper.ExecuteScalar(strGetCountSql.ToString()));
            result.RowCount = totalCount;
            int mod;
            // Page count rounds up. For 23 rows at size 10, DivRem gives 2 with remainder 3, so
            // PageCount becomes 3. A page size of 0 makes DivRem throw DivideByZeroException,
            // after the page query has already run.
            int pageCount = Math.DivRem(totalCount, pPageSize, out mod);
            result.PageCount = pageCount;
            if (mod > 0) result.PageCount++;

            return result;
        }
        /// <summary>
        /// 根据指定实体查询记录
        /// </summary>
        /// <param name="pQueryEntity">用于指定查询条件的实体</param>
        /// <param name="pOrderBys">用于指定排序方向的实体数组</param>
        /// <returns>包含所有符合指定实体所包含的条件的数组(根据排序方向排序)</returns>
        public MS62_Person_ResourcesInfo[] QueryByEntity(MS62_Person_ResourcesInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Every non-null property of the example entity becomes an equality filter, and Query
            // adds the school and IsDelete filters.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(whereConditions, pOrderBys);
        }
        /// <summary>
        /// 根据指定实体查询记录，并分页返回结果
        /// </summary>
        /// <param name="pQueryEntity">用于指定查询条件的实体</param>
        /// <param name="pOrderBys">用于指定排序方向的实体数组</param>
        /// <param name="pPageSize">指定页的大小</param>
        /// <param name="pCurrentPageIndex">指定当前页的索引</param>
        /// <returns>包含所有符合指定实体所包含的条件的数组(根据排序方向排序)</returns> 
        public PagedQueryResult<MS62_Person_ResourcesInfo> PagedQueryByEntity(MS62_Person_ResourcesInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // The same conversion as QueryByEntity, sent through the inline paging path.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        /// <summary>
        /// Turns every non-null property except SchoolID and IsDelete into an EqualsCondition.
        /// Those two are left out because the query methods always add them. pQueryEntity must not
        /// be null, since its properties are read directly. An entity with nothing set gives an
        /// empty array, which PagedQuery turns into no extra filters.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS62_Person_ResourcesInfo pQueryEntity)
        {
            List<EqualsCondition> list = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                list.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                list.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                list.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                list.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                list.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.PersonID != null)
            {
                list.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID });
            }
            if (pQueryEntity.ProductID != null)
            {
                list.Add(new EqualsCondition() { FieldName = "ProductID", Value = pQueryEntity.ProductID });
            }
            if (pQueryEntity.PType != null)
            {
                list.Add(new EqualsCondition() { FieldName = "PType", Value = pQueryEntity.PType });
            }
            if (pQueryEntity.IsRenew != null)
            {
                list.Add(new EqualsCondition() { FieldName = "IsRenew", Value = pQueryEntity.IsRenew });
            }
            if (pQueryEntity.ProductName != null)
            {
                list.Add(new EqualsCondition() { FieldName = "ProductName", Value = pQueryEntity.ProductName });
            }
            if (pQueryEntity.ThisPayDate != null)
            {
                list.Add(new EqualsCondition() { FieldName = "ThisPayDate", Value = pQueryEntity.ThisPayDate });
            }
            if (pQueryEntity.NextPayDate != null)
            {
                list.Add(new EqualsCondition() { FieldName = "NextPayDate", Value = pQueryEntity.NextPayDate });
            }
            if (pQueryEntity.ProductPrice != null)
            {
                list.Add(new EqualsCondition() { FieldName = "ProductPrice", Value = pQueryEntity.ProductPrice });
            }

            return list.ToArray();
        }
        /// <summary>
        /// 从DataReader的当前位置加载一条记录
        /// </summary>
        /// <param name="pReader">DataReader</param>
        /// <param name="pInstance">加载后的对象</param>
        public static void Load(IDataReader pReader, out MS62_Person_ResourcesInfo pInstance)
        {
            // A new entity gets a PersistenceHandle, and its Load() is called before any field is
            // filled. Columns are read by name, so column order and extra columns such as ___rn do
            // not matter. A column that is DBNull leaves its property unassigned.
            pInstance = new MS62_Person_ResourcesInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
			// The casts are direct unboxing: a uniqueidentifier column must arrive as Guid, a
			// datetime as DateTime and a varchar as string, or InvalidCastException is thrown.
			if(pReader["TID"] != DBNull.Value)
				pInstance.TID = (Guid?)pReader["TID"];
			if(pReader["SchoolID"] != DBNull.Value)
				pInstance.SchoolID = (string)pReader["SchoolID"];
			if(pReader["CreateDateTime"] != DBNull.Value)
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			if(pReader["CreatePersonID"] != DBNull.Value)
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			if(pReader["LastUpdateDateTime"] != DBNull.Value)
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			if(pReader["LastUpdatePersonID"] != DBNull.Value)
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			// An int column is needed here; a column of any other numeric type would fail to unbox
			// to int?.
			if(pReader["IsDelete"] != DBNull.Value)
				pInstance.IsDelete = (int?)pReader["IsDelete"];
			if(pReader["PersonID"] != DBNull.Value)
				pInstance.PersonID = (string)pReader["PersonID"];
			if(pReader["ProductID"] != DBNull.Value)
				pInstance.ProductID = (string)pReader["ProductID"];
			if(pReader["PType"] != DBNull.Value)
				pInstance.PType = (string)pReader["PType"];
			if(pReader["IsRenew"] != DBNull.Value)
				pInstance.IsRenew = (int?)pReader["IsRenew"];
			if(pReader["ProductName"] != DBNull.Value)
				pInstance.ProductName = (string)pReader["ProductName"];
			if(pReader["ThisPayDate"] != DBNull.Value)
				pInstance.ThisPayDate = (DateTime?)pReader["ThisPayDate"];
			if(pReader["NextPayDate"] != DBNull.Value)
				pInstance.NextPayDate = (DateTime?)pReader["NextPayDate"];
			// A money column comes back as decimal, which is the only type the decimal? unboxing
			// accepts.
			if(pReader["ProductPrice"] != DBNull.Value)
				pInstance.ProductPrice = (decimal?)pReader["ProductPrice"];
        }
    }
}
