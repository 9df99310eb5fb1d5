/*
 * Reads and writes rows of the TS46_04_AppointClass table for the school of the current user,
 * mapping each row to a TS46_04_AppointClassInfo. Every statement is limited to
 * CurrentUserInfo.SchoolID, and the writes fill in the audit columns (creator, last updater,
 * timestamps) from that same user. Deletes are logical: they set IsDelete to 1, and the reads skip
 * such rows unless GetAll(true) is used. Reads go through SQLHelper.ExecuteReader, and each row
 * becomes an entity through the static Load method. Writes run inside a transaction when the
 * caller passes one and on their own connection when it is null; the overloads without a
 * transaction simply pass null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.DataAccess;

using DALMERO.Entity;
using DALMERO.DAL.Base;
using DALMERO.Utility;

namespace DALMERO.DAL
{
    /// <summary>
    /// 数据访问类:TS46_04_AppointClassDAO。
    /// </summary>
	public class TS46_04_AppointClassDAO:BaseWSDAO,ICRUDable<TS46_04_AppointClassInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS46_04_AppointClassInfo>
    {
		#region 构造函数

		/// <summary>
        /// 缺省构造函数。
        /// </summary>
        public TS46_04_AppointClassDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

		#endregion

		#region ICRUDable<TS46_04_AppointClassInfo> 成员
		
		/// <summary>
		/// 创建一条新记录。
		/// </summary>
		/// <param name="pEntity">需要新创建的数据实体。</param>
		public void Create(TS46_04_AppointClassInfo pEntity)
		{
			// Passing null makes the insert run on its own, outside any transaction.
			Create(pEntity,null);
		}

		/// <summary>
		/// 创建一条新记录, 指定插入到的事务中。
		/// </summary>
		/// <param name="pEntity">需要新创建的数据实体。</param>
		/// <param name="pTran">指定插入到的事务，如果传递null值表示不指定任何事务</param>
		public void Create(TS46_04_AppointClassInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
				throw new ArgumentNullException("pEntity");			
			// Audit and tenant fields are overwritten on the caller's entity, so any SchoolID,
			// creator or IsDelete the caller set is replaced, and the entity shows the stored
			// values after the call.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			// Both timestamps come from the application server clock, while the logical deletes
			// below stamp the database clock with getdate().
			pEntity.CreateDateTime = System.DateTime.Now;
			pEntity.CreatePersonID = CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			// A new row always starts as not deleted, so GetByID, GetAll() and Query can see it
			// straight away.
			pEntity.IsDelete = 0;
			StringBuilder sbSql = new StringBuilder();
			sbSql.Append("insert into [TS46_04_AppointClass](");
			sbSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ConsultID],[ClassID],[AppointDate],[IsAttend],[AppointNo])");
			sbSql.Append(" values (");
			sbSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ConsultID,@ClassID,@AppointDate,@IsAttend,@AppointNo);");			
			// The parameter order here must match the index assignments below, because values are
			// set by position; parameter 0 is @TID, parameter 11 is @AppointNo.
			SqlParameter[] parameters ={					
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
				new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
				new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete", SqlDbType.Int,4),
				new SqlParameter("@ConsultID", SqlDbType.VarChar,50),
				new SqlParameter("@ClassID", SqlDbType.Int,4),
				new SqlParameter("@AppointDate", SqlDbType.DateTime),
				new SqlParameter("@IsAttend", SqlDbType.Int,4),
				new SqlParameter("@AppointNo", SqlDbType.VarChar,50)};
						
			// The key is taken from the entity as given and is not generated here, so the caller
			// must set TID before Create.
			parameters[0].Value = pEntity.TID;			
			parameters[1].Value = pEntity.SchoolID;			
			parameters[2].Value = pEntity.CreateDateTime;			
			parameters[3].Value = pEntity.CreatePersonID;			
			parameters[4].Value = pEntity.LastUpdateDateTime;			
			parameters[5].Value = pEntity.LastUpdatePersonID;			
			parameters[6].Value = pEntity.IsDelete;			
			parameters[7].Value = pEntity.ConsultID;			
			parameters[8].Value = pEntity.ClassID;			
			parameters[9].Value = pEntity.AppointDate;			
			parameters[10].Value = pEntity.IsAttend;			
			parameters[11].Value = pEntity.AppointNo;			
			// The transaction is cast to SqlTransaction, so any other IDbTransaction
			// implementation throws InvalidCastException at this point.
			if (pTran != null)
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
			else
				SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
		}

		/// <summary>
		/// 根据指定的ID值得到数据实体。
		/// </summary>
		/// <param name="pKeyID">数据实体的ID值。</param>
		public TS46_04_AppointClassInfo GetByID(System.Guid? pID)
		{
			// A missing ID returns null without querying the database.
			if(!pID.HasValue) return null;
			string strWhere = pID.ToString();
			StringBuilder sbSql = new StringBuilder();
			// Besides matching the key, the row must be undeleted and belong to the current
			// school, so a valid TID from another school also returns null.
			sbSql.AppendFormat("select * from [TS46_04_AppointClass] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",strWhere, CurrentUserInfo.SchoolID);

			TS46_04_AppointClassInfo retValue = null;
			using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
			{
				// Only the first row is loaded, and the break ends the loop; if no row matches,
				// retValue stays null.
				while (reader.Read())
				{
					Load(reader, out retValue);
					break;
				}
			}

			return retValue;
		}

		/// <summary>
		/// 根据指定的ID值得到数据实体。
		/// </summary>
		/// <param name="pKeyID">数据实体的ID值。</param>
		TS46_04_AppointClassInfo ICRUDable<TS46_04_AppointClassInfo>.GetByID(object pID)
		{
            // Unboxing to Guid? accepts a boxed Guid or null, and any other type throws
            // InvalidCastException.
            Guid? _pID = (Guid?)pID;
			return GetByID(_pID);
		}

		/// <summary>
		/// 得到指定表名的全部记录。
		/// </summary>
		/// <param name="pIncludeDeleted">是否包含逻辑删除记录</param>
		public TS46_04_AppointClassInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder sbSql = new StringBuilder();
			// With pIncludeDeleted the "1=1" clause keeps the SQL shape but drops the IsDelete
			// filter; the school filter applies either way.
			if (pIncludeDeleted)
				sbSql.AppendFormat("select * from [TS46_04_AppointClass] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
			else
				sbSql.AppendFormat("select * from [TS46_04_AppointClass] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
			List<TS46_04_AppointClassInfo> retValue = new List<TS46_04_AppointClassInfo>();
			using (SqlDataReader dataReader = SQLHelper.ExecuteReader(sbSql.ToString()))
			{
				while (dataReader.Read())
				{
					TS46_04_AppointClassInfo entity;
					Load(dataReader, out entity);
					retValue.Add(entity);
				}
			}
			// Returns an empty array, not null, when no rows match.
			return retValue.ToArray();
		}

		/// <summary>
		/// 得到指定表名的全部记录。
		/// </summary>
		public TS46_04_AppointClassInfo[] GetAll()
		{
			// The parameterless overload excludes logically deleted rows.
			return GetAll(false);
		}
		
		/// <summary>
		/// 更新一条记录。
		/// </summary>
		/// <param name="pEntity">需要更新的数据实体。(主键值必须为Not Null)</param>
		/// <param name="pTran">指定更新的事务，如果传递null值表示不指定任何事务</param>
		public void Update(TS46_04_AppointClassInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
				throw new ArgumentNullException("pEntity");			
			// The caller's SchoolID is replaced, and the WHERE clause below uses
			// CurrentUserInfo.SchoolID directly, so a row can only be updated within the current
			// school.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			StringBuilder sbSql = new StringBuilder();
			sbSql.Append("update [TS46_04_AppointClass] set ");
			// Every business column is written, including ones that are null on the entity;
			// UpdateNotNull is the variant that skips null properties. SchoolID, the Create audit
			// columns and IsDelete are never changed here.
			sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ConsultID]=@ConsultID,[ClassID]=@ClassID,[AppointDate]=@AppointDate,[IsAttend]=@IsAttend,[AppointNo]=@AppointNo");
			// The WHERE does not test IsDelete, so a logically deleted row with a matching TID is
			// updated too; a TID from another school matches zero rows and nothing changes.
			sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters ={					
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@ConsultID", SqlDbType.VarChar,50),
				new SqlParameter("@ClassID", SqlDbType.Int,4),
				new SqlParameter("@AppointDate", SqlDbType.DateTime),
				new SqlParameter("@IsAttend", SqlDbType.Int,4),
				new SqlParameter("@AppointNo", SqlDbType.VarChar,50),
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
						
			// Indexes follow the array above: 0 to 6 are the SET values, 7 is @TID and 8 is
			// @SchoolID.
			parameters[0].Value = pEntity.LastUpdateDateTime;			
			parameters[1].Value = pEntity.LastUpdatePersonID;			
			parameters[2].Value = pEntity.ConsultID;			
			parameters[3].Value = pEntity.ClassID;			
			parameters[4].Value = pEntity.AppointDate;			
			parameters[5].Value = pEntity.IsAttend;			
			parameters[6].Value = pEntity.AppointNo;			
			parameters[7].Value = pEntity.TID;			
			parameters[8].Value = CurrentUserInfo.SchoolID;
			if (pTran != null)
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
			else
				SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
		}

		/// <summary>
		/// 更新一条记录。
		/// </summary>
		/// <param name="pEntity">需要更新的数据实体。(主键值必须为Not Null)</param>
		public void Update(TS46_04_AppointClassInfo pEntity)
		{
			// Runs the full update without a transaction.
			Update(pEntity,null);
		}

        /// <summary>
        /// 更新一条数据, 忽略属性值为Null的属性。
        /// </summary>
        /// <param name="pEntity">需要更新的数据实体。</param>
        public void UpdateNotNull(TS46_04_AppointClassInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");
			// The audit fields are set before the null checks below, so they are included in the
			// SET list like any other non-null property.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // Records whether any SET clause was added, so that no statement with an empty SET
            // list is ever run.
            bool hasAnyUpdated = false;
            // A list is used because the number of parameters depends on how many properties are
            // non-null.
            List<SqlParameter> parameters = new List<SqlParameter>(); 
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [TS46_04_AppointClass] set ");

            // LastUpdateDateTime was set just above, so this clause is always written.
            if (pEntity.LastUpdateDateTime != null)
            {
                sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                parameter.Value = pEntity.LastUpdateDateTime;
                parameters.Add(parameter);
                hasAnyUpdated = true;
            }

            // Each block below appends "column=@param," and its parameter together, keeping the
            // SQL text and the parameter list in step. With ConsultID and IsAttend set and the
            // rest null, for example, the SET list holds the two audit columns plus those two.
            if (pEntity.LastUpdatePersonID != null)
            {
                sbSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                parameter.Value = pEntity.LastUpdatePersonID;
                parameters.Add(parameter);
                hasAnyUpdated = true;
            }

            if (pEntity.ConsultID != null)
            {
                sbSql.Append("[ConsultID]=@ConsultID,");
                SqlParameter parameter = new SqlParameter("@ConsultID", SqlDbType.VarChar,50);
                parameter.Value = pEntity.ConsultID;
                parameters.Add(parameter);
                hasAnyUpdated = true;
            }

            if (pEntity.ClassID != null)
            {
                sbSql.Append("[ClassID]=@ClassID,");
                SqlParameter parameter = new SqlParameter("@ClassID", SqlDbType.Int,4);
                parameter.Value = pEntity.ClassID;
                parameters.Add(parameter);
                hasAnyUpdated = true;
            }

            if (pEntity.AppointDate != null)
            {
                sbSql.Append("[AppointDate]=@AppointDate,");
                SqlParameter parameter = new SqlParameter("@AppointDate", SqlDbType.DateTime);
                parameter.Value = pEntity.AppointDate;
                parameters.Add(parameter);
                hasAnyUpdated = true;
            }

            if (pEntity.IsAttend != null)
            {
                sbSql.Append("[IsAttend]=@IsAttend,");
                SqlParameter parameter = new SqlParameter("@IsAttend", SqlDbType.Int,4);
                parameter.Value = pEntity.IsAttend;
                parameters.Add(parameter);
                hasAnyUpdated = true;
            }

            if (pEntity.AppointNo != null)
            {
                sbSql.Append("[AppointNo]=@AppointNo,");
                SqlParameter parameter = new SqlParameter("@AppointNo", SqlDbType.VarChar,50);
                parameter.Value = pEntity.AppointNo;
                parameters.Add(parameter);
                hasAnyUpdated = true;
            }
            // If nothing is non-null, the method returns without touching the database.
            if (!hasAnyUpdated) return;
            // Removes the trailing comma left by the last clause that was appended.
            sbSql.Remove(sbSql.Length - 1, 1);
			// The key and school parameters are appended after the SET parameters; SqlClient binds
			// them by name, so their place in the list does not matter.
			sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter pIdParameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            pIdParameter.Value = pEntity.TID;
            parameters.Add(pIdParameter);
            SqlParameter schoolIdParameter = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
            schoolIdParameter.Value = CurrentUserInfo.SchoolID;
            parameters.Add(schoolIdParameter);
            // The list is copied to an array because SQLHelper takes a SqlParameter array.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters.ToArray());
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters.ToArray());
        }

		/// <summary>
		/// 更新一条数据 , 忽略属性值为Null的属性。
		/// </summary>
		/// <param name="pEntity">需要更新的数据实体。</param>
		public void UpdateNotNull(TS46_04_AppointClassInfo pEntity)
		{
			// Runs the partial update without a transaction.
			UpdateNotNull(pEntity,null);
		}
		
		/// <summary>
		/// 删除指定ID的记录。
		/// </summary>
		/// <param name="pEntity">需要删除的数据实体。(主键值必须为Not Null)</param>
		public void Delete(TS46_04_AppointClassInfo pEntity)
		{
			// Soft-deletes a single entity outside any transaction.
			Delete(pEntity,null);
		}
		
		/// <summary>
		/// 删除指定ID的记录。
		/// </summary>
		/// <param name="pEntity">需要删除的数据实体。(主键值必须为Not Null)</param>
		/// <param name="pTran">指定进行删除的事务中，如果传递null值表示不指定任何事务</param>
		public void Delete(TS46_04_AppointClassInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
				throw new ArgumentNullException("pEntity");
			// A null entity key is rejected here, whereas the ID overload just below returns
			// silently for a null ID.
			if (!pEntity.TID.HasValue)
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			// The entity overload only extracts TID; the database work is done by the Guid?
			// overload.
			Delete(pEntity.TID,pTran);
		}
		
		/// <summary>
		/// 删除指定ID的记录。
		/// </summary>
		/// <param name="pID">需要删除的数据实体的ID值。</param>
		/// <param name="pTran">指定进行删除的事务中，如果传递null值表示不指定任何事务</param>
		public void Delete(System.Guid? pID, IDbTransaction pTran)
		{
			// A null ID is a silent no-op.
			if(!pID.HasValue) return;
			StringBuilder sbSql = new StringBuilder();
			// Nothing is removed: the row is marked IsDelete=1 and stamped with the database time
			// and the current person, and the school filter keeps other schools' rows untouched.
			sbSql.AppendFormat("update [TS46_04_AppointClass] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			// @LastUpdatePersonID is sent as NVarChar here, while Create and Update send the same
			// column as VarChar.
			SqlParameter[] parameters = {
				new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID},
				new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID},
				new SqlParameter() { ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value = pID} };
			if(pTran!=null)
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text,sbSql.ToString(),parameters);
			else
				SQLHelper.ExecuteNonQuery(CommandType.Text,sbSql.ToString(),parameters);
		}
		
		/// <summary>
		/// 删除指定ID的记录。
		/// </summary>
		/// <param name="pID">需要删除的数据实体的ID值。</param>
		/// <param name="pTran">指定进行删除的事务中，如果传递null值表示不指定任何事务</param>
		void ICRUDable<TS46_04_AppointClassInfo>.Delete(object pID, IDbTransaction pTran)
		{
            // Same unboxing rule as the object GetByID: only Guid or null casts without throwing.
            Guid? _pID = (Guid?)pID;
			Delete(_pID,pTran);
		}

		/// <summary>
		/// 批量删除多条记录
		/// </summary>
		/// <param name="pEntities">需要删除的实体数组</param>
		public void Delete(TS46_04_AppointClassInfo[] pEntities, IDbTransaction pTran)
		{
			// A null pEntities array throws NullReferenceException on this line, before the null
			// check for each element.
			Guid?[] pIDArray = new Guid?[pEntities.Length];
			for (int i = 0; i < pEntities.Length; i++) 
            {
                // A null element stops the whole batch before any SQL runs, so nothing is marked
                // deleted.
                if (pEntities[i] == null)
                    throw new ArgumentNullException("pEntity");
                pIDArray[i] = pEntities[i].TID;
            }
			// Hands the collected keys to the batch ID overload, which builds a single UPDATE for
			// all of them.
			Delete(pIDArray, pTran);
		}

		/// <summary>
		/// 批量删除多条记录
		/// </summary>
		/// <param name="pEntities">需要删除的实体数组</param>
		public void Delete(TS46_04_AppointClassInfo[] pEntities)
		{
			Delete(pEntities,null);
		}

		/// <summary>
		/// 批量删除多条记录
		/// </summary>
		/// <param name="pIDArray">需要删除的ID数组</param>
		public void Delete(System.Guid?[] pIDs)
		{
			Delete(pIDs,null);
		}

		/// <summary>
		/// 批量删除多条记录
		/// </summary>
		/// <param name="pIDArray">需要删除的ID数组</param>
		/// <param name="pTran">指定进行删除的事务中，如果传递null值表示不指定任何事务</param>
		public void Delete(System.Guid?[] pIDs, IDbTransaction pTran)
		{
			// A null or empty array does nothing, which also keeps the IN list below from being
			// empty.
			if(pIDs == null || pIDs.Length==0) return;
			StringBuilder sbWhere = new StringBuilder();
			// Each ID is quoted and followed by a comma, giving for two IDs a list like 'a','b',
			// with a trailing comma.
			foreach (var m_pID in pIDs)
			{
				sbWhere.AppendFormat("'{0}',", m_pID.ToString());			
			}

			StringBuilder sbSql = new StringBuilder();
			// Substring removes the final comma, and the list goes into one IN clause, so every
			// listed row of the current school is marked deleted in a single statement.
			sbSql.Append("update [TS46_04_AppointClass] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
							" where [TID] in (" + sbWhere.ToString().Substring(0, sbWhere.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

			// Only the person and school are parameters; the IDs are already embedded in the SQL
			// text.
			SqlParameter[] parameters = {
				new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID},
				new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID},
			};
			if(pTran!=null)
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text,sbSql.ToString(),parameters);
			else
				SQLHelper.ExecuteNonQuery(CommandType.Text,sbSql.ToString(),parameters);
		}

		/// <summary>
		/// 批量删除多条记录
		/// </summary>
		/// <param name="pIDArray">需要删除的ID数组</param>
		void ICRUDable<TS46_04_AppointClassInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
            // Cast<Guid?> unboxes each element lazily, so a non-Guid element throws
            // InvalidCastException during ToArray, before any SQL runs.
            Guid?[] pIDArray = pIDs.Cast<Guid?>().ToArray();
			Delete(pIDArray, pTran);
		}

		/// <summary>
		/// 批量删除多条记录
		/// </summary>
		/// <param name="pIDArray">需要删除的ID数组</param>
		void ICRUDable<TS46_04_AppointClassInfo>.Delete(object[] pIDs)
		{
			// Same conversion as above, then the batch delete runs without a transaction.
			Guid?[] pIDArray = pIDs.Cast<Guid?>().ToArray();
			Delete(pIDArray,null);
		}
		
		#endregion

		#region IQueryable<TS46_04_AppointClassInfo> 成员

		/// <summary>
		/// 根据一组条件查询符合条件的记录集
        /// 如果条件为NULL 忽略此条件
        /// 如果条件不为NULL 在生成查询语句时自动过滤IsDelete标记为1的数据
		/// </summary>
		/// <param name="pWhereConditions">用于查询的条件数组</param>
		/// <param name="pOrderBys">用于排序的排序方式。传递null或者OrderBy数组中的项为null将使用FieldName升序方式；</param>
		public TS46_04_AppointClassInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			// Builds the base filter (undeleted rows of the current school), then appends the
			// fragments that SQLUtil makes from the caller's conditions and sort order.
			StringBuilder sbSql = new StringBuilder();
			// The trailing space separates this filter from the appended WHERE fragment.
			sbSql.AppendFormat("select * from [TS46_04_AppointClass] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID); 
			sbSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			sbSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<TS46_04_AppointClassInfo> retValue = new List<TS46_04_AppointClassInfo>();
            using (SqlDataReader dataReader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (dataReader.Read())
                {
                    TS46_04_AppointClassInfo entity;
                    Load(dataReader, out entity);
                    retValue.Add(entity);
                }
            }
            // Returns an empty array when nothing matches.
            return retValue.ToArray();
		}

        /// <summary>
        /// 根据分页信息及一组条件查询符合条件的记录集
        /// 如果条件为NULL 忽略此条件
        /// </summary>
        /// <param name="pWhereConditions">用于查询的条件数组</param>
        /// <param name="pOrderBys">用于排序的排序方式。传递null或者OrderBy数组中的项为null将使用FieldName升序方式；</param>
        /// <param name="pPageSize">用于分页的每页记录数</param>
        /// <param name="pCurrentPageIndex">要获取的页索引值，第1页的PageIndex值为0</param>
        public PagedQueryResult<TS46_04_AppointClassInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder sbSql = new StringBuilder();
            StringBuilder sbOrderSql = new StringBuilder();
            StringBuilder sbCountSql = new StringBuilder();
            // The SELECT keyword is left off on purpose, because the row_number wrapper is
            // inserted in front of this text further down.
            sbSql.AppendFormat(" * from [TS46_04_AppointClass]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
            // The count query gets the same base filter and the same conditions below, so RowCount
            // counts exactly the rows that paging works through.
            sbCountSql.AppendFormat("select count(1) from [TS46_04_AppointClass]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
            // Each condition is joined with "and" using its GetExpression text, so every condition
            // must hold; a null array adds no conditions.
            if (pWhereConditions != null)
                foreach (IWhereCondition whereCondition in pWhereConditions)
                {
                    sbSql.AppendFormat(" and {0}",whereCondition.GetExpression());
                    sbCountSql.AppendFormat(" and {0}",whereCondition.GetExpression());
                }

            if (pOrderBys != null && pOrderBys.Length>0)
            {
                foreach (OrderBy orderBy in pOrderBys)
                {
                    // Field names are wrapped in brackets, and any Direction other than Asc sorts
                    // descending.
                    sbOrderSql.AppendFormat("[{0}] {1},", orderBy.FieldName, orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Drops the trailing comma after the last ORDER BY item.
                sbOrderSql.Remove(sbOrderSql.Length - 1, 1);
            }
            else
            {   //主键默认排序
                // With no sort given, rows are numbered by TID descending, so each page has a
                // fixed order.
                sbOrderSql.AppendFormat("[TID] desc");                
            }

            // Turns the text into "select * from (select row_number() over(order by ...) as ___rn,
            // * from ...", numbering every filtered row from 1.
            sbSql.Insert(0, "select * from (select row_number() over(order by " + sbOrderSql.ToString() + ") as ___rn,");
            // Page index 0 is the first page. With pPageSize 20 and pCurrentPageIndex 2, the
            // bounds are ___rn > 40 and ___rn <= 60, which gives rows 41 to 60.
            sbSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1) );

            // The page's entities and the totals are filled into this result object in two
            // separate database round trips.
            PagedQueryResult<TS46_04_AppointClassInfo> retValue = new PagedQueryResult<TS46_04_AppointClassInfo>();
            List<TS46_04_AppointClassInfo> entities = new List<TS46_04_AppointClassInfo>();
            using (SqlDataReader dataReader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (dataReader.Read())
                {
                    TS46_04_AppointClassInfo entity;
                    Load(dataReader, out entity);
                    entities.Add(entity);
                }
            }
            retValue.Entities = entities.ToArray();

            // A second query returns the total matching rows, independent of the page requested.
            int rdCount = Convert.ToInt32(SQLHelper.ExecuteScalar(sbCountSql.ToString()));
            retValue.RowCount = rdCount;
            int remainder = 0;
            // Rounds up: 45 rows at 20 per page gives 2 remainder 5, so the count below becomes 3
            // pages. A pPageSize of 0 makes Math.DivRem throw DivideByZeroException after the page
            // has been read.
            retValue.PageCount = Math.DivRem(rdCount, pPageSize, out remainder);
            if (remainder > 0)
                retValue.PageCount++;
            return retValue;
        }

        #endregion
		   
		#region 属性查询方式与动态查询（QueryByEntity）
		
		/// <summary>
        /// 根据实体属性进行查询(只能进行 == 方式的查询； 如果实体属性为 NULL 自动忽略此空属性)
        /// </summary>
        /// <param name="pQueryEntity">用于动态查询的实体对象, 其包含作为查询条件的属性</param>
        /// <param name="pOrderBys">调用者自定义的排序方式列表</param>
        public TS46_04_AppointClassInfo[] QueryByEntity(TS46_04_AppointClassInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Equality conditions are built from the non-null properties, and Query adds the
            // school and IsDelete filters on top.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(whereConditions, pOrderBys);
        }

        /// <summary>
        /// 根据分页信息与实体属性进行查询, (只能进行 == 方式的查询； 如果实体属性为 NULL 自动忽略此空属性)
        /// </summary>
        /// <param name="pQueryEntity">用于动态查询的实体对象, 其包含作为查询条件的属性</param>
        /// <param name="pOrderBys">调用者自定义的排序方式列表</param>
        /// <param name="pPageSize">用于分页的每页记录数</param>
        /// <param name="pCurrentPageIndex">要获取的页索引值，第1页的PageIndex值为0</param>
        public PagedQueryResult<TS46_04_AppointClassInfo> PagedQueryByEntity(TS46_04_AppointClassInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same equality conditions as QueryByEntity, with paging and a total count added by
            // PagedQuery.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        
		/// <summary>
		///  该方法可以通过传入的TS46_04_AppointClassInfo有值属性证器拼接成查询条件:
		///					1、整数 及 日期类型: 等值比较"="
		///					2、字符串： 等值比较"="
		///					3、不支持对象类型。
		/// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(TS46_04_AppointClassInfo pQueryEntity)
        {
        	// A null pQueryEntity throws NullReferenceException at the first property check below.
        	List<EqualsCondition> whereConditions = new List<EqualsCondition>();
        	
			// Each non-null property adds one equality condition. SchoolID and IsDelete are never
			// added here because the queries above already filter on them, so an entity with
			// nothing set yields an empty array and matches every undeleted row of the school.
			if (pQueryEntity.TID.HasValue)
			{	
				whereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
				
        	
        	
			if (pQueryEntity.CreateDateTime.HasValue)
			{	
				whereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
				
        	
        	
			if (pQueryEntity.CreatePersonID != null)
			{	
				whereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
				
        	
        	
			if (pQueryEntity.LastUpdateDateTime.HasValue)
			{	
				whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
				
        	
        	
			if (pQueryEntity.LastUpdatePersonID != null)
			{	
				whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
				
        	
        	
			if (pQueryEntity.ConsultID != null)
			{	
				whereConditions.Add(new EqualsCondition() { FieldName = "ConsultID", Value = pQueryEntity.ConsultID });
			}
				
        	
        	
			if (pQueryEntity.ClassID.HasValue)
			{	
				whereConditions.Add(new EqualsCondition() { FieldName = "ClassID", Value = pQueryEntity.ClassID });
			}
				
        	
        	
			if (pQueryEntity.AppointDate.HasValue)
			{	
				whereConditions.Add(new EqualsCondition() { FieldName = "AppointDate", Value = pQueryEntity.AppointDate });
			}
				
        	
        	
			if (pQueryEntity.IsAttend.HasValue)
			{	
				whereConditions.Add(new EqualsCondition() { FieldName = "IsAttend", Value = pQueryEntity.IsAttend });
			}
				
        	
        	
			if (pQueryEntity.AppointNo != null)
			{	
				whereConditions.Add(new EqualsCondition() { FieldName = "AppointNo", Value = pQueryEntity.AppointNo });
			}
				        	
        	// Returned as IWhereCondition[], which the query methods accept.
        	return whereConditions.ToArray();
        }
        #endregion
        
        #region  获取实体信息

		/// <summary>
		/// 从DataReader的当前位置获取一个TS46_04_AppointClassInfo实体
		/// </summary>
		/// <param name="reader">一个有效的IDataReader</param>
		/// <param name="pInstance">如果没有发生异常，则为一个有效的TS46_04_AppointClassInfo实体</param>
		public static void Load(IDataReader pReader, out TS46_04_AppointClassInfo pInstance)
		{
			// A fresh entity is created for each row, and a new PersistenceHandle is attached and
			// its Load called before the columns are copied.
			pInstance = new TS46_04_AppointClassInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();
			// Each column is copied only when it is not DBNull, so a NULL column leaves its
			// property at the default of a new entity.
			if (pReader["TID"] != DBNull.Value)
				pInstance.TID = (System.Guid)pReader["TID"];
			if (pReader["SchoolID"] != DBNull.Value)
				pInstance.SchoolID = (System.String)pReader["SchoolID"];
			if (pReader["CreateDateTime"] != DBNull.Value)
				pInstance.CreateDateTime = (System.DateTime)pReader["CreateDateTime"];
			if (pReader["CreatePersonID"] != DBNull.Value)
				pInstance.CreatePersonID = (System.String)pReader["CreatePersonID"];
			if (pReader["LastUpdateDateTime"] != DBNull.Value)
				pInstance.LastUpdateDateTime = (System.DateTime)pReader["LastUpdateDateTime"];
			if (pReader["LastUpdatePersonID"] != DBNull.Value)
				pInstance.LastUpdatePersonID = (System.String)pReader["LastUpdatePersonID"];
			// The casts here are direct, so a column whose SQL type does not map to the CLR type
			// named in the cast (for example IsDelete not being int) throws InvalidCastException.
			if (pReader["IsDelete"] != DBNull.Value)
				pInstance.IsDelete = (System.Int32)pReader["IsDelete"];
			if (pReader["ConsultID"] != DBNull.Value)
				pInstance.ConsultID = (System.String)pReader["ConsultID"];
			if (pReader["ClassID"] != DBNull.Value)
				pInstance.ClassID = (System.Int32)pReader["ClassID"];
			if (pReader["AppointDate"] != DBNull.Value)
				pInstance.AppointDate = (System.DateTime)pReader["AppointDate"];
			if (pReader["IsAttend"] != DBNull.Value)
				pInstance.IsAttend = (System.Int32)pReader["IsAttend"];
			if (pReader["AppointNo"] != DBNull.Value)
				pInstance.AppointNo = (System.String)pReader["AppointNo"];
		}

		#endregion
    }
}
