/*
 * Reads and writes rows of the SMS01_SystemMenu table as SMS01_SystemMenuInfo entities, using SQL
 * text run through SQLHelper. Inserts and updates stamp the audit columns with the current time
 * and with a PersonID taken by casting CurrentUserInfo to BasicUserInfo. Each write overload that
 * takes an IDbTransaction runs inside it when it is non-null; otherwise the command runs on its
 * own, and reads never take a transaction. Deletes are soft: they set IsDelete to 1 and keep the
 * row, and every read except GetAll(true) filters on IsDelete=0. Entity-based searches turn
 * non-null properties into equality conditions and pass them to Query or PagedQuery, which build
 * each row with the static Load method.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

using DALMERO.Entity;
using DALMERO.DAL.Base;
using DALMERO.Utility;

namespace DALMERO.DAL
{
	/// <summary>
	/// 数据访问SMS01_SystemMenu,提供对数据库表SMS01_SystemMenu的增、删、改、查操作.
	/// </summary>
	public class SMS01_SystemMenuDAO : BaseWSDAO, ICRUDable<SMS01_SystemMenuInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<SMS01_SystemMenuInfo>
	{
	    /// <summary>构造SMS01_SystemMenuDAO</summary>
        public SMS01_SystemMenuDAO(WSUserInfo pUserInfo) : base(pUserInfo)
		{
		}
		#region 增加 ///

        /// <summary>向数据库增加一条新信息.</summary>
        /// <param name="pEntity">要增加的实体.</param>
        public void Create(SMS01_SystemMenuInfo pEntity)
        {
            // Runs with no transaction; the two-argument overload stamps the audit fields and
            // sends the insert.
            Create(pEntity, null);
        }

        /// <summary>向数据库增加一条新信息.在事务中执行.</summary>
        /// <param name="pEntity">要增加的实体.</param>
        /// <param name="pTran">传入的事务，可以为null.</param>
        public void Create(SMS01_SystemMenuInfo pEntity, IDbTransaction pTran)
        {
            // A null entity is rejected before any field is stamped, so nothing is mutated or
            // sent.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

            // The entity itself is changed, so after the call the caller sees the stamped audit
            // values; any values it set for these fields are overwritten. The two DateTime.Now
            // calls are separate and can differ slightly.
            pEntity.CreateDateTime = DateTime.Now;
            // The cast throws InvalidCastException if CurrentUserInfo is not a BasicUserInfo;
            // every write method in this class relies on the same cast.
            pEntity.CreatePersonID= ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).PersonID;
            // New rows start as not deleted, which is the state that GetByID, Query and PagedQuery
            // filter for.
            pEntity.IsDelete = 0;
            var sb = new StringBuilder();
            sb.Append("insert into [SMS01_SystemMenu](");
            // The column order here must match the value list below and the positions in the
            // parameter array, because values are assigned by index.
            sb.Append("[TID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[MenuName],[MenuUrl],[ImgUrl],[SpeClass],[sort],[ParentID],[Level],[Remark])");
            sb.Append(" values (");
            sb.Append("@TID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@MenuName,@MenuUrl,@ImgUrl,@SpeClass,@sort,@ParentID,@Level,@Remark);");

                
                
                // The types and sizes follow the column order above; index 0 is TID and index 13
                // is Remark.
                SqlParameter[] parameters = new SqlParameter[]{
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@MenuName", SqlDbType.VarChar,150),
					new SqlParameter("@MenuUrl", SqlDbType.VarChar,150),
					new SqlParameter("@ImgUrl", SqlDbType.VarChar,150),
					new SqlParameter("@SpeClass", SqlDbType.VarChar,150),
					new SqlParameter("@sort", SqlDbType.Int,4),
					new SqlParameter("@ParentID", SqlDbType.VarChar,50),
					new SqlParameter("@Level", SqlDbType.Int,4),
					new SqlParameter("@Remark", SqlDbType.VarChar,150)
                };

				// Create does not generate TID, so the row gets whatever key the entity already
				// carries.
				parameters[0].Value =pEntity.TID;
				parameters[1].Value =pEntity.CreateDateTime;
				parameters[2].Value =pEntity.CreatePersonID;
				parameters[3].Value =pEntity.LastUpdateDateTime;
				parameters[4].Value =pEntity.LastUpdatePersonID;
				parameters[5].Value =pEntity.IsDelete;
				parameters[6].Value =pEntity.MenuName;
				parameters[7].Value =pEntity.MenuUrl;
				parameters[8].Value =pEntity.ImgUrl;
				parameters[9].Value =pEntity.SpeClass;
				parameters[10].Value =pEntity.sort;
				parameters[11].Value =pEntity.ParentID;
				parameters[12].Value =pEntity.Level;
				parameters[13].Value =pEntity.Remark;
			
                // With a transaction, the cast to SqlTransaction means only a SqlClient
                // transaction can be passed in; the other branch lets SQLHelper run the command
                // without one.
                if (pTran != null)
                {
                    SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters);
                }
                else
                {
                    SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sb.ToString(), parameters);
                }
        }

        #endregion

        #region 实现接口ICRUDable<SMS01_SystemMenuInfo>

        /// <summary>
        /// Explicit interface implementation: a boxed Guid or null unboxes to Guid?, and null then
        /// gives a null result. Any other object type throws InvalidCastException.
        /// </summary>
        SMS01_SystemMenuInfo ICRUDable<SMS01_SystemMenuInfo>.GetByID(Object pID)
        {
            Guid? id = (Guid?)pID;
            return this.GetByID(id);
        }

        #endregion  /// 实现接口ICRUDable<SMS01_SystemMenuInfo>

        #region 根据ID查询信息

        /// <summary>根据GID查询信息</summary>
        /// <param name="pID">GID.</param>
        /// <returns>GID对应的数据对象.</returns>
        public SMS01_SystemMenuInfo GetByID(System.Guid? pID)
        {
            // A null key returns null without querying the database.
            if (pID == null)
            {
                return null;
            }

            string id = pID.ToString();
            StringBuilder sb = new StringBuilder();

            // Guid.ToString gives the hyphenated form, which SQL Server compares against the
            // uniqueidentifier column. Because of the IsDelete=0 filter, a soft-deleted menu looks
            // the same as a missing one: the result is null.
            sb.AppendFormat("select * from [SMS01_SystemMenu] where [TID]='{0}' and IsDelete=0", id);

            SMS01_SystemMenuInfo instance = null;
            // The reader is disposed by the using block even if Load throws.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sb.ToString()))
            {
                // Only the first row is loaded and break ends the loop; when no row matches,
                // instance stays null.
                while (reader.Read())
                {
                    Load(reader, out instance);
                    break;
                }
            }

            return instance;
        }

        #endregion


        #region 查询所有 ///

        /// <summary>查询所有</summary>
        /// <remarks>查询所有.</remarks>
        public SMS01_SystemMenuInfo[] GetAll(bool pIncludeDeleted)
        {
            var sb = new StringBuilder();
            // With pIncludeDeleted true, soft-deleted rows are returned too; "where 1=1" keeps
            // both branches in the same shape.
            if (pIncludeDeleted)
            {
                sb.AppendFormat("select * from [SMS01_SystemMenu] where 1=1 ");
            }
            else 
            {
                sb.AppendFormat("select * from [SMS01_SystemMenu] where IsDelete=0 ");
            }

            List<SMS01_SystemMenuInfo> lst = new List<SMS01_SystemMenuInfo>();
            // Every row is loaded into a new entity; an empty result gives an empty array, never
            // null.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sb.ToString()))
            {
                while (reader.Read())
                {
                    SMS01_SystemMenuInfo entitySMS01_SystemMenu;
                    Load(reader, out entitySMS01_SystemMenu);
                    lst.Add(entitySMS01_SystemMenu);
                }
            }
            return lst.ToArray();
        }

        /// <summary>查询所有.不包含已经标记为删除的记录.</summary>
        public SMS01_SystemMenuInfo[] GetAll()
        {
            // This overload leaves out rows marked with IsDelete=1.
            return this.GetAll(false);
        }

        #endregion

        #region 修改数据 ///

        /// <summary>更新一条数据.</summary>
        /// <remarks>将TID等于pEntity.TID的所有记录全部更新成pEntity的对应属性的值.</remarks>
        public void Update(SMS01_SystemMenuInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // Only the last-update audit fields are restamped; the creation fields and IsDelete
            // are not in the SET list, so Update never changes them.
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).PersonID;

            StringBuilder sb = new StringBuilder();
            sb.Append("update [SMS01_SystemMenu] set ");
            // Every editable column is written whatever its value, unlike UpdateNotNull. The WHERE
            // clause does not test IsDelete, so a soft-deleted row is updated as well.
            sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[MenuName]=@MenuName,[MenuUrl]=@MenuUrl,[ImgUrl]=@ImgUrl,[SpeClass]=@SpeClass,[sort]=@sort,[ParentID]=@ParentID,[Level]=@Level,[Remark]=@Remark");
            sb.Append(" where [TID]=@TID ;");
			// TID is last here, at index 10, and is used only in the WHERE clause.
			SqlParameter[] parameters = new SqlParameter[]{
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@MenuName", SqlDbType.VarChar,150),
					new SqlParameter("@MenuUrl", SqlDbType.VarChar,150),
					new SqlParameter("@ImgUrl", SqlDbType.VarChar,150),
					new SqlParameter("@SpeClass", SqlDbType.VarChar,150),
					new SqlParameter("@sort", SqlDbType.Int,4),
					new SqlParameter("@ParentID", SqlDbType.VarChar,50),
					new SqlParameter("@Level", SqlDbType.Int,4),
					new SqlParameter("@Remark", SqlDbType.VarChar,150),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16)};
			
				parameters[0].Value =pEntity.LastUpdateDateTime;
				parameters[1].Value =pEntity.LastUpdatePersonID;
				parameters[2].Value =pEntity.MenuName;
				parameters[3].Value =pEntity.MenuUrl;
				parameters[4].Value =pEntity.ImgUrl;
				parameters[5].Value =pEntity.SpeClass;
				parameters[6].Value =pEntity.sort;
				parameters[7].Value =pEntity.ParentID;
				parameters[8].Value =pEntity.Level;
				parameters[9].Value =pEntity.Remark;
				parameters[10].Value =pEntity.TID;
			
            // Same transaction choice as Create: a non-null transaction must be a SqlTransaction.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sb.ToString(), parameters);
            }
        }

        /// <summary>更新一条数据.</summary>
        public void Update(SMS01_SystemMenuInfo pEntity)
        {
            // Runs with no transaction.
            this.Update(pEntity, null);
        }

        /// <summary>更新一条数据,但是只更新非空的字段.</summary>
        /// <remarks>将pEntity中不为null的属性更新到对应的列.</remarks>
        public void UpdateNotNull(SMS01_SystemMenuInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // These stamps are set before the null checks below, so the two audit columns are
            // written along with whatever other properties are non-null.
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).PersonID;
        
            StringBuilder sb = new StringBuilder();
            sb.Append("update [SMS01_SystemMenu] set ");
            // exists records whether at least one SET item was added.
            bool exists = false;
            List<SqlParameter> lstParameters = new List<SqlParameter>();
            // Each non-null property appends "[col]=@col," and adds a matching parameter. A null
            // property leaves its column unchanged in the row.
            if (pEntity.LastUpdateDateTime != null)
            {
                sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");

                SqlParameter parameterLastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                parameterLastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
                lstParameters.Add(parameterLastUpdateDateTime);
                exists = true;
            }
            
            if (pEntity.LastUpdatePersonID != null)
            {
                sb.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");

                SqlParameter parameterLastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                parameterLastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
                lstParameters.Add(parameterLastUpdatePersonID);
                exists = true;
            }
            
            if (pEntity.MenuName != null)
            {
                sb.Append("[MenuName]=@MenuName,");

                SqlParameter parameterMenuName = new SqlParameter("@MenuName", SqlDbType.VarChar, 150);
                parameterMenuName.Value = pEntity.MenuName;
                lstParameters.Add(parameterMenuName);
                exists = true;
            }
            
            if (pEntity.MenuUrl != null)
            {
                sb.Append("[MenuUrl]=@MenuUrl,");

                SqlParameter parameterMenuUrl = new SqlParameter("@MenuUrl", SqlDbType.VarChar, 150);
                parameterMenuUrl.Value = pEntity.MenuUrl;
                lstParameters.Add(parameterMenuUrl);
                exists = true;
            }
            
            if (pEntity.ImgUrl != null)
            {
                sb.Append("[ImgUrl]=@ImgUrl,");

                SqlParameter parameterImgUrl = new SqlParameter("@ImgUrl", SqlDbType.VarChar, 150);
                parameterImgUrl.Value = pEntity.ImgUrl;
                lstParameters.Add(parameterImgUrl);
                exists = true;
            }
            
            if (pEntity.SpeClass != null)
            {
                sb.Append("[SpeClass]=@SpeClass,");

                SqlParameter parameterSpeClass = new SqlParameter("@SpeClass", SqlDbType.VarChar, 150);
                parameterSpeClass.Value = pEntity.SpeClass;
                lstParameters.Add(parameterSpeClass);
                exists = true;
            }
            
            if (pEntity.sort != null)
            {
                sb.Append("[sort]=@sort,");

                SqlParameter parametersort = new SqlParameter("@sort", SqlDbType.Int, 4);
                parametersort.Value = pEntity.sort;
                lstParameters.Add(parametersort);
                exists = true;
            }
            
            if (pEntity.ParentID != null)
            {
                sb.Append("[ParentID]=@ParentID,");

                SqlParameter parameterParentID = new SqlParameter("@ParentID", SqlDbType.VarChar, 50);
                parameterParentID.Value = pEntity.ParentID;
                lstParameters.Add(parameterParentID);
                exists = true;
            }
            
            if (pEntity.Level != null)
            {
                sb.Append("[Level]=@Level,");

                SqlParameter parameterLevel = new SqlParameter("@Level", SqlDbType.Int, 4);
                parameterLevel.Value = pEntity.Level;
                lstParameters.Add(parameterLevel);
                exists = true;
            }
            
            if (pEntity.Remark != null)
            {
                sb.Append("[Remark]=@Remark,");

                SqlParameter parameterRemark = new SqlParameter("@Remark", SqlDbType.VarChar, 150);
                parameterRemark.Value = pEntity.Remark;
                lstParameters.Add(parameterRemark);
                exists = true;
            }
            
            if (!exists)
            {
                return;
            }

            // Removes the trailing comma from the last SET item. For example, with only MenuName
            // and sort set beyond the audit fields, the text ends
            // "[MenuName]=@MenuName,[sort]=@sort," and becomes "...[sort]=@sort".
            sb.Remove(sb.Length - 1, 1);

            sb.AppendFormat(" where [TID]=@TID;");

            // TID is added last. Its position in the list does not matter, because the text
            // command binds parameters by name.
            SqlParameter parameterTID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            parameterTID.Value = pEntity.TID;
            lstParameters.Add(parameterTID);

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), lstParameters.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sb.ToString(), lstParameters.ToArray());
            }
        }

        /// <summary>更新一条数据.</summary>
        public void UpdateNotNull(SMS01_SystemMenuInfo pEntity)
        {
            // Runs with no transaction.
            this.UpdateNotNull(pEntity, null);
        }

        #endregion

        #region 根据主关键字删除数据 ///

        /// <summary>执行删除.参数为实体.</summary>
        /// <remarks>执行删除.</remarks>
        public void Delete(SMS01_SystemMenuInfo pEntity)
        {
            // Runs with no transaction.
            this.Delete(pEntity, null);
        }

        /// <summary>执行删除.参数为实体.</summary>
        /// <remarks>执行删除.根据主关键字删除.</remarks>
        public void Delete(SMS01_SystemMenuInfo pEntity, IDbTransaction pTran)
        {
            // Rejects a null entity with ArgumentNullException before any key is checked.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

            // An entity without a key throws here, whereas Delete(Guid?) returns silently on a
            // null key.
            if (pEntity.TID == null)
            {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

            // Passes the entity's key to the single-key soft delete.
            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>执行删除</summary>
        /// <remarks>根据主键进行删除,在事务中.</remarks>
        public void Delete(System.Guid? pID, IDbTransaction pTran)
        {
            // A null key is a no-op; nothing is sent.
            if (pID == null)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            // The soft delete keeps the row. LastUpdateDateTime comes from the server's getdate(),
            // while Create and Update use the client's DateTime.Now. The WHERE clause does not
            // test IsDelete, so deleting an already deleted row only restamps it.
            sb.AppendFormat("update [SMS01_SystemMenu] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID;");

            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter() { 
                    // The user's PersonID is passed as a parameter, while the key goes in as a
                    // typed uniqueidentifier.
                    ParameterName = "@LastUpdatePersonID",
                     SqlDbType =  System.Data.SqlDbType.NVarChar,
                    Size = 50,
                    Value = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).PersonID
                },
                new SqlParameter() { 
                    ParameterName = "@TID",
                     SqlDbType =  System.Data.SqlDbType.UniqueIdentifier,
                    Size = 16,
                    Value = pID
                }
            };

            // Same transaction choice as the other writes.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sb.ToString(), parameters);
            }
        }

        /// <summary>执行删除</summary>
        /// <remarks>根据主键进行删除.</remarks>
        public void Delete(System.Guid? pID)
        {
            // Runs with no transaction.
            this.Delete(pID, null);
        }

        #endregion

        #region 根据主关键字删除数据接口 ///

        /// <summary>执行删除.参数为主键.</summary>
        void ICRUDable<SMS01_SystemMenuInfo>.Delete(Object pID, IDbTransaction pTran)
        {
            // A boxed Guid or null unboxes to Guid?, and null then makes the delete a no-op; any
            // other type throws InvalidCastException.
            Guid? id = (Guid?)pID;
            this.Delete(id, pTran);
        }

        /// <summary>执行删除.参数为实体数组.</summary>
        /// <remarks>执行删除,一次删除多个主键的记录.</remarks>
        public void Delete(SMS01_SystemMenuInfo[] pEntities, IDbTransaction pTran)
        {
            // A null array throws NullReferenceException on Length. A null element throws
            // ArgumentNullException partway through collecting keys, before any SQL is sent.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length;i++)
            {
                if (pEntities[i] == null)
                {
                    throw new System.ArgumentNullException("pEntity");
                }
                // The key is copied as it is, including a null key.
                ids[i] = pEntities[i].TID;
            }
            // All collected keys go into one soft-delete statement.
            this.Delete(ids, pTran);
        }

        /// <summary>执行删除.参数为实体数组.</summary>
        /// <remarks>执行删除,一次删除多个主键的记录.</remarks>
        public void Delete(SMS01_SystemMenuInfo[] pEntities)
        {
            // Runs with no transaction.
            this.Delete(pEntities, null);
        }

        /// <summary>执行删除.参数为主键数组.</summary>
        /// <remarks>根据主键进行删除,一次删除多个主键的记录.</remarks>
        public void Delete(System.Guid?[] pIDs)
        {
            // Runs with no transaction.
            this.Delete(pIDs, null);
        }

        /// <summary>执行删除.参数为主键数组.</summary>
        /// <remarks>根据主键进行删除,一次删除多个主键的记录,在事务中.</remarks>
        public void Delete(System.Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns before any SQL is built, which also keeps the IN list
            // below from being empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            StringBuilder sbIDs = new StringBuilder();
            // Each key becomes a quoted literal followed by a comma. For example, two keys a and b
            // give "'a','b',".
            foreach (Guid? pID in pIDs)
            {
                sbIDs.AppendFormat("'{0}',", pID.ToString());
            }

            StringBuilder sbSQL = new StringBuilder();
            // Substring drops the final comma, so "'a','b'," becomes "'a','b'". The check above
            // guarantees the string is never empty here. Every listed row is marked deleted and
            // restamped in one statement.
            sbSQL.Append("update [SMS01_SystemMenu] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                " where [TID] in (" + sbIDs.ToString().Substring(0, sbIDs.ToString().Length - 1) + ");");

            
            // Only the user ID is a parameter here, because the keys are already written into the
            // IN list.
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter() { 
                    ParameterName = "@LastUpdatePersonID",
                     SqlDbType =  System.Data.SqlDbType.NVarChar,
                    Size = 50,
                    Value = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).PersonID
                }
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSQL.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sbSQL.ToString(), parameters);
            }
        }

        /// <summary>执行删除.参数为主键数组.</summary>
        /// <remarks>根据主键进行删除,一次删除多个主键的记录,在事务中.</remarks>
        void ICRUDable<SMS01_SystemMenuInfo>.Delete(Object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element as ToArray enumerates. A non-Guid element throws
            // InvalidCastException, and a null array throws ArgumentNullException.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, pTran);
        }

        /// <summary>执行删除.参数为主键数组.</summary>
        /// <remarks>根据主键进行删除,一次删除多个主键的记录.</remarks>
        void ICRUDable<SMS01_SystemMenuInfo>.Delete(Object[] pIDs)
        {
            // Same conversion as above, run with no transaction.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, null);
        }

        #endregion

        #region 根据条件查询信息.

        /// <summary>根据条件查询信息.</summary>
        public SMS01_SystemMenuInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder sbSQL = new StringBuilder();
            // Deleted rows are always excluded. The text from SQLUtil for the conditions and then
            // the ordering is appended straight after this predicate.
            sbSQL.AppendFormat("select * from [SMS01_SystemMenu] where [IsDelete]=0");

            sbSQL.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));

            sbSQL.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<SMS01_SystemMenuInfo> lstReturn = new List<SMS01_SystemMenuInfo>();
            // Rows are loaded in the order the database returns them; no match gives an empty
            // array.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSQL.ToString()))
            {
                while (reader.Read())
                {
                    SMS01_SystemMenuInfo instanceSMS01_SystemMenu;
                    Load(reader, out instanceSMS01_SystemMenu);
                    lstReturn.Add(instanceSMS01_SystemMenu);
                }
            }

            return lstReturn.ToArray();
        }

        #endregion

        #region 根据条件分页查询信息.

        /// <summary>根据条件分页查询信息.</summary>
        public PagedQueryResult<SMS01_SystemMenuInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys,
            int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder sbSQL = new StringBuilder();
            StringBuilder sbTotalCount = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();
            // The inner query numbers the rows with row_number in the requested order. ##ORDERBY##
            // is a placeholder, filled in once the ORDER BY text has been built below.
            sbSQL.AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [SMS01_SystemMenu]  where [IsDelete]=0 ", ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID);
            // The count query uses the same filters as the page query, so RowCount counts every
            // matching row, not just one page.
            sbTotalCount.AppendFormat("select count(1) from [SMS01_SystemMenu]  where [IsDelete]=0 ", ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID);

            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    // Each condition's expression is ANDed into both queries in the same way;
                    // GetExpression is called once for each query.
                    sbSQL.AppendFormat(" and {0}", condition.GetExpression());
                    sbTotalCount.AppendFormat(" and {0}", condition.GetExpression());
                }
            }

            if (pOrderBys != null && pOrderBys.Length>0)
            {
                foreach (OrderBy orderBy in pOrderBys)
                {
                    // Field names are wrapped in brackets, with "]" doubled so the name stays a
                    // single identifier. Any direction other than Asc becomes desc; for example,
                    // sort with Asc gives "[sort] asc,".
                    sbOrder.AppendFormat("[{0}] {1},", orderBy.FieldName == null ? null : orderBy.FieldName.Replace("]", "]]"), orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }

                // Removes the trailing comma after the last ORDER BY item.
                sbOrder.Remove(sbOrder.Length - 1, 1);
            }
            else
            {
                // row_number requires an ORDER BY, so without orderings the rows are numbered by
                // TID descending.
                sbOrder.AppendFormat("[TID] desc");
            }

            sbSQL.Replace("##ORDERBY##", sbOrder.ToString());
            // The page index starts at zero. Rows with ___rn above size*index and at most
            // size*(index+1) are kept; for example, size 10 and index 2 keep rows 21 to 30.
            sbSQL.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}"
                , pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<SMS01_SystemMenuInfo> pagedQueryResult = new PagedQueryResult<SMS01_SystemMenuInfo>();

            List<SMS01_SystemMenuInfo> lstReturn = new List<SMS01_SystemMenuInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSQL.ToString()))
            {
                while (reader.Read())
                {
                    SMS01_SystemMenuInfo instanceSMS01_SystemMenu;
                    Load(reader, out instanceSMS01_SystemMenu);
                    lstReturn.Add(instanceSMS01_SystemMenu);
                }
            }

            pagedQueryResult.Entities = lstReturn.ToArray();

            // The total count is a second round trip, made after the page rows are read.
            int rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(sbTotalCount.ToString()));
            pagedQueryResult.RowCount = rowCount;
            int pageCount = 0;
            // DivRem returns the whole pages and puts the remainder in pageCount. For example, 25
            // rows with size 10 give 2 remainder 5, so PageCount becomes 3. A page size of 0
            // throws DivideByZeroException here.
            pagedQueryResult.PageCount = Math.DivRem(rowCount, pPageSize, out pageCount);
            if (pageCount > 0)
            {
                pagedQueryResult.PageCount++;
            }

            return pagedQueryResult;
        }

        #endregion

        #region 根据实体查询 ///

        /// <summary>
        /// Equality search on every non-null property of pQueryEntity; Query still excludes deleted
        /// rows.
        /// </summary>
        public SMS01_SystemMenuInfo[] QueryByEntity(SMS01_SystemMenuInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            return this.Query(conditions, pOrderBys);
        }

        /// <summary>根据实体查询</summary>
        public PagedQueryResult<SMS01_SystemMenuInfo> PagedQueryByEntity(SMS01_SystemMenuInfo pQueryEntity, OrderBy[] pOrderBys,
            int pPageSize, int pCurrentPageIndex)
        {
            // Same conditions as QueryByEntity, but paged and counted through PagedQuery.
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(conditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        #endregion

        #region 将实体属性转化成where条件

        /// <summary>
        /// Each non-null property becomes an EqualsCondition on the column of the same name. For
        /// example, ParentID "x" and Level 2 give two conditions. IsDelete is never turned into a
        /// condition, and a null pQueryEntity throws NullReferenceException at the first check.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(SMS01_SystemMenuInfo pQueryEntity)
        {
            List<EqualsCondition> lstWhereCondition = new List<EqualsCondition>();

            if (pQueryEntity.TID != null)
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.MenuName != null)
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "MenuName", Value = pQueryEntity.MenuName });
            }
            if (pQueryEntity.MenuUrl != null)
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "MenuUrl", Value = pQueryEntity.MenuUrl });
            }
            if (pQueryEntity.ImgUrl != null)
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "ImgUrl", Value = pQueryEntity.ImgUrl });
            }
            if (pQueryEntity.SpeClass != null)
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "SpeClass", Value = pQueryEntity.SpeClass });
            }
            if (pQueryEntity.sort != null)
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "sort", Value = pQueryEntity.sort });
            }
            if (pQueryEntity.ParentID != null)
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "ParentID", Value = pQueryEntity.ParentID });
            }
            if (pQueryEntity.Level != null)
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "Level", Value = pQueryEntity.Level });
            }
            if (pQueryEntity.Remark != null)
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });
            }
            // Array covariance lets the EqualsCondition[] be returned as IWhereCondition[].
            return lstWhereCondition.ToArray();
        }
        #endregion

        #region EntityLoad ///

        /// <summary>
        /// Builds a new entity for the reader's current row and gives it a new PersistenceHandle,
        /// on which Load() is called before any field is read. Columns are read by name, so an
        /// extra column such as PagedQuery's ___rn is ignored.
        /// </summary>
        public static void Load(IDataReader pReader, out SMS01_SystemMenuInfo pInstance)
        {
            pInstance = new SMS01_SystemMenuInfo();
            pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();

            // A DBNull column leaves the property at its default. The casts unbox the column
            // value, so a column whose type differs from the expected Guid, DateTime, Int32 or
            // String throws InvalidCastException.
            if (pReader["TID"] != System.DBNull.Value)
            {
                pInstance.TID = (System.Guid?)pReader["TID"];
            }

            if (pReader["CreateDateTime"] != System.DBNull.Value)
            {
                pInstance.CreateDateTime = (System.DateTime?)pReader["CreateDateTime"];
            }

            if (pReader["CreatePersonID"] != System.DBNull.Value)
            {
                pInstance.CreatePersonID = (System.String)pReader["CreatePersonID"];
            }

            if (pReader["LastUpdateDateTime"] != System.DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (System.DateTime?)pReader["LastUpdateDateTime"];
            }

            if (pReader["LastUpdatePersonID"] != System.DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (System.String)pReader["LastUpdatePersonID"];
            }

            // IsDelete is read into the entity, so rows returned by GetAll(true) show whether they
            // are soft-deleted.
            if (pReader["IsDelete"] != System.DBNull.Value)
            {
                pInstance.IsDelete = (System.Int32?)pReader["IsDelete"];
            }

            if (pReader["MenuName"] != System.DBNull.Value)
            {
                pInstance.MenuName = (System.String)pReader["MenuName"];
            }

            if (pReader["MenuUrl"] != System.DBNull.Value)
            {
                pInstance.MenuUrl = (System.String)pReader["MenuUrl"];
            }

            if (pReader["ImgUrl"] != System.DBNull.Value)
            {
                pInstance.ImgUrl = (System.String)pReader["ImgUrl"];
            }

            if (pReader["SpeClass"] != System.DBNull.Value)
            {
                pInstance.SpeClass = (System.String)pReader["SpeClass"];
            }

            // sort and Level are unboxed as Int32?, which matches the int parameters used when
            // writing them.
            if (pReader["sort"] != System.DBNull.Value)
            {
                pInstance.sort = (System.Int32?)pReader["sort"];
            }

            if (pReader["ParentID"] != System.DBNull.Value)
            {
                pInstance.ParentID = (System.String)pReader["ParentID"];
            }

            if (pReader["Level"] != System.DBNull.Value)
            {
                pInstance.Level = (System.Int32?)pReader["Level"];
            }

            // Remark is the last mapped column; properties whose columns are DBNull stay unset on
            // the returned entity.
            if (pReader["Remark"] != System.DBNull.Value)
            {
                pInstance.Remark = (System.String)pReader["Remark"];
            }
            
        }

        #endregion
    }
}
