/*
 * Reads and writes rows of the TS32_01_NoticeRead table, and every statement is limited to the
 * SchoolID of the current user held by the base class. Each write comes as a pair: the overload
 * without a transaction passes null to the one taking an IDbTransaction. That overload runs on the
 * transaction, cast to SqlTransaction, when one is given, and through SQLHelper alone otherwise.
 * Deletes are logical: they set IsDelete to 1 and stamp the updater, and GetByID, GetAll(), Query
 * and PagedQuery skip such rows. Every read that returns entities builds them row by row through
 * Load, and the by-entity queries first turn the entity's non-null properties into equality
 * conditions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;

namespace DALMERO.DAL
{
    /// <summary>
    /// 通告阅读(TS32_01_NoticeReadInfo)的数据访问实现。
    /// </summary>
    public class TS32_01_NoticeReadDAO : BaseWSDAO, ICRUDable<TS32_01_NoticeReadInfo>, IQueryable<TS32_01_NoticeReadInfo> {
    
        #region 构造函数

        /// <summary>
        /// 初始化TS32_01_NoticeReadDAO类的新实例
        /// </summary>
        /// <param name="pUserInfo">当前用户对象</param>
        public TS32_01_NoticeReadDAO(WSUserInfo pUserInfo) : base(pUserInfo) {
        }

        #endregion
       
        #region ICRUDable 成员
        /// <summary>
        /// 添加通告阅读实体
        /// </summary>
        /// <param name="pEntity">通告阅读实体对象</param>
        public void Create(TS32_01_NoticeReadInfo pEntity) {
            // Passing null makes the transactional overload run the insert on its own, outside any
            // caller transaction.
            this.Create(pEntity, null);
        }     

        /// <summary>
        /// 添加新通告阅读实体
        /// </summary>
        /// <param name="pEntity">通告阅读实体对象</param>
        /// <param name="pTran">数据库事务</param> 
        public void Create(TS32_01_NoticeReadInfo pEntity, IDbTransaction pTran){
            if (pEntity == null){
                throw new ArgumentNullException("pEntity");
            } 
            // The school, audit and delete columns are overwritten here, so any values the caller
            // set for them are replaced, and the entity passed in is changed as a side effect. TID
            // is not generated here and is inserted as the caller set it.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            // CreateDateTime and LastUpdateDateTime come from two separate DateTime.Now reads on
            // the application side, so they can differ slightly.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			// New rows start as not deleted (0), the value the reads in this class filter on.
			pEntity.IsDelete = 0;
            StringBuilder sqlBuilder = new StringBuilder(); 
			// The column list, the values list and the parameter array below are matched by
			// position, so adding a column means changing all three together.
			sqlBuilder.Append("insert into [TS32_01_NoticeRead](");
			sqlBuilder.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[NoteID],[Type],[DoCount])");
			sqlBuilder.Append(" values (");
			sqlBuilder.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@NoteID,@Type,@DoCount);");
			// Sizes follow the column types: 16 bytes for uniqueidentifier, 8 for datetime, 4 for
			// int and 50 characters for the varchar columns.
			SqlParameter[] parameters = new SqlParameter[]{				
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
				new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete",SqlDbType.Int,4),
				new SqlParameter("@PersonID",SqlDbType.VarChar,50),
				new SqlParameter("@NoteID",SqlDbType.VarChar,50),
				new SqlParameter("@Type",SqlDbType.VarChar,50),
				new SqlParameter("@DoCount",SqlDbType.Int,4)
};
             
			// The indexes follow the order of the array above, not the parameter names, so
			// reordering the array needs these lines reordered too.
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.PersonID;
			parameters[8].Value = pEntity.NoteID;
			parameters[9].Value = pEntity.Type;
			parameters[10].Value = pEntity.DoCount;
 
            // A non-null pTran must be a SqlTransaction, and any other IDbTransaction makes the
            // cast throw InvalidCastException. Running on the caller's transaction lets the insert
            // commit or roll back with the rest of its work.
            if (pTran != null){
               base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlBuilder.ToString(),parameters);
            }
            else {
               base.SQLHelper.ExecuteNonQuery(CommandType.Text, sqlBuilder.ToString(),parameters);
            }
        }
        /// <summary>
        /// 根据主键获取通告阅读对象的详细信息
        /// </summary>
        public TS32_01_NoticeReadInfo GetByID(Guid? pID) {
            // A missing key gives null without querying the database.
            if (!pID.HasValue){
				return null;
			}
			// Nullable<Guid>.ToString gives the hyphenated form, which SQL Server converts when
			// comparing it with the uniqueidentifier TID column.
			string id = pID.ToString();
		
            StringBuilder commandText = new StringBuilder();
            // Rows marked deleted or belonging to another school are filtered out, so a TID that
            // exists only in another school still gives null.
            commandText.AppendFormat("select * from [TS32_01_NoticeRead] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id,this.CurrentUserInfo.SchoolID); 

            // Stays null when no row matches.
            TS32_01_NoticeReadInfo instance = null;
            // The using block disposes the reader, closing it even if Load throws.
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader( commandText.ToString()))
            {
                // Only the first row is loaded, because the break stops reading after one pass of
                // the loop.
                while (reader.Read())
                {
                    Load(reader, out instance);
                    break;
                }
            }

            return instance;
        }
        /// <summary>
        /// This is the explicit ICRUDable member. The object key must be a Guid or null: any other
        /// boxed type makes the cast throw InvalidCastException, while null passes through and
        /// returns null.
        /// </summary>
        TS32_01_NoticeReadInfo ICRUDable<TS32_01_NoticeReadInfo>.GetByID(object pID){
		    Guid? TID=(Guid?)pID;
			return this.GetByID(TID);
	    }
        /// <summary>
        /// 获取所有通告阅读
        /// </summary>
        /// <param name="pIncludeDeleted">指示是否包含已逻辑删除的数据.如果包含则为true；不包含则为false。</param>
        /// <returns>通告阅读实体对象的数组</returns>
        public TS32_01_NoticeReadInfo[] GetAll(bool pIncludeDeleted) {
            StringBuilder sqlBuilder = new StringBuilder();
            // With pIncludeDeleted true, 1=1 is always true, so only the SchoolID clause filters
            // and this school's deleted rows are returned as well.
            if(pIncludeDeleted)
            {
                sqlBuilder.AppendFormat("select * from [TS32_01_NoticeRead] where 1=1 " + " and SchoolID='{0}'" , this.CurrentUserInfo.SchoolID);
            } else { 
                sqlBuilder.AppendFormat("select * from [TS32_01_NoticeRead] where IsDelete=0 " + " and SchoolID='{0}'" , this.CurrentUserInfo.SchoolID);
            }

            // No order by is added, so rows come back in whatever order the database returns them.
            // No match gives an empty array, not null.
            List<TS32_01_NoticeReadInfo> targetList = new List<TS32_01_NoticeReadInfo>();
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(sqlBuilder.ToString())){
                while (reader.Read())
                {
                    TS32_01_NoticeReadInfo instance;
		            Load(reader, out instance);
		            targetList.Add(instance);
                }
            }

            return targetList.ToArray();
        }
        /// <summary>
        /// 获取所有通告阅读
		/// （排除已逻辑删除的通告阅读）
        /// </summary>
        /// <returns>通告阅读实体对象的数组</returns>
        public TS32_01_NoticeReadInfo[] GetAll() {
		    // Returns only the rows that are not logically deleted.
		    return this.GetAll(false);
        }

        /// <summary>
        /// 根据通告阅读的主键修改发通告阅读的实体对象
		/// （实体对象的所有属性都将被更新）
        /// </summary>
        /// <param name="pEntity">通告阅读实体对象</param>
        /// <param name="pTran">数据库事务</param>        
        public void Update(TS32_01_NoticeReadInfo pEntity, IDbTransaction pTran){
            if (pEntity == null){
                throw new ArgumentNullException("pEntity");
            }
  
			// SchoolID is reset to the current user's school before it is used in the where
			// clause. An update can therefore reach only that school's rows, and a TID from
			// another school changes nothing.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			StringBuilder sqlBuilder = new StringBuilder();
			// Every editable column is written, including nulls from the entity. The creation
			// stamps and IsDelete are left as stored, so this update does not bring back a deleted
			// row.
			sqlBuilder.Append("update [TS32_01_NoticeRead] set ");
			sqlBuilder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[NoteID]=@NoteID,[Type]=@Type,[DoCount]=@DoCount");
            sqlBuilder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
             
			// The set columns come first and the two where keys last; the index assignments below
			// depend on this order.
			SqlParameter[] parameters = new SqlParameter[]{				
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@PersonID",SqlDbType.VarChar,50),
				new SqlParameter("@NoteID",SqlDbType.VarChar,50),
				new SqlParameter("@Type",SqlDbType.VarChar,50),
				new SqlParameter("@DoCount",SqlDbType.Int,4),
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50)
};
             
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.PersonID;
			parameters[3].Value = pEntity.NoteID;
			parameters[4].Value = pEntity.Type;
			parameters[5].Value = pEntity.DoCount;
			parameters[6].Value = pEntity.TID;
			parameters[7].Value = pEntity.SchoolID;
		
            if (pTran != null){
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlBuilder.ToString(),parameters);
            }
            else {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, sqlBuilder.ToString(),parameters);
            }
        }
        /// <summary>
        /// 根据通告阅读的主键修改发通告阅读的实体对象
		/// （实体对象的所有属性都将被更新）
        /// </summary>
        /// <param name="pEntity">通告阅读实体对象</param>
        public void Update(TS32_01_NoticeReadInfo pEntity){
            // Forwards with a null transaction, so the update runs on its own.
            this.Update(pEntity, null);
        }

		/// <summary>
        /// 根据通告阅读的主键修改发通告阅读的实体对象
		/// （只有实体对象的值不为空的属性才更新）
        /// </summary>
        /// <param name="pEntity">通告阅读实体对象</param>
        /// <param name="pTran">数据库事务</param>        
        public void UpdateNotNull(TS32_01_NoticeReadInfo pEntity, IDbTransaction pTran) {
            if (pEntity == null){
                throw new ArgumentNullException("pEntity");
            }
			
			// The stamping is the same as in Update. The where clause below takes SchoolID
			// straight from CurrentUserInfo rather than from the entity.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            // Records whether any set clause was appended; without one the text would read "set
            // where", so the method returns before touching the database.
            bool hanUpdate = false;

            List<SqlParameter> parameterList = new List<SqlParameter>();
			StringBuilder sqlBuilder = new StringBuilder();
			sqlBuilder.Append("update [TS32_01_NoticeRead] set ");
			// Each non-null property appends "column=@param," and its parameter, while null
			// properties keep their stored value. LastUpdateDateTime is assigned just above, so
			// the timestamp column is written on every call.
			if (pEntity.LastUpdateDateTime != null){
				sqlBuilder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter para = new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime, 8);
				para.Value = pEntity.LastUpdateDateTime;
			    parameterList.Add(para);
				hanUpdate = true;
			}
			if (pEntity.LastUpdatePersonID != null){
				sqlBuilder.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter para = new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar, 50);
				para.Value = pEntity.LastUpdatePersonID;
			    parameterList.Add(para);
				hanUpdate = true;
			}
			if (pEntity.PersonID != null){
				sqlBuilder.Append("[PersonID]=@PersonID,");
				SqlParameter para = new SqlParameter("@PersonID",SqlDbType.VarChar, 50);
				para.Value = pEntity.PersonID;
			    parameterList.Add(para);
				hanUpdate = true;
			}
			if (pEntity.NoteID != null){
				sqlBuilder.Append("[NoteID]=@NoteID,");
				SqlParameter para = new SqlParameter("@NoteID",SqlDbType.VarChar, 50);
				para.Value = pEntity.NoteID;
			    parameterList.Add(para);
				hanUpdate = true;
			}
			if (pEntity.Type != null){
				sqlBuilder.Append("[Type]=@Type,");
				SqlParameter para = new SqlParameter("@Type",SqlDbType.VarChar, 50);
				para.Value = pEntity.Type;
			    parameterList.Add(para);
				hanUpdate = true;
			}
			// Example: if the current user has a PersonID and only DoCount is set besides the
			// stamps, the set part becomes
			// [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[DoCount]=@DoCount,
			// with a trailing comma.
			if (pEntity.DoCount != null){
				sqlBuilder.Append("[DoCount]=@DoCount,");
				SqlParameter para = new SqlParameter("@DoCount",SqlDbType.Int, 4);
				para.Value = pEntity.DoCount;
			    parameterList.Add(para);
				hanUpdate = true;
			}
            if (!hanUpdate){
                return;
            }
            // Removes that trailing comma. This runs only after at least one clause was added, so
            // the removed character is always a comma.
            sqlBuilder.Remove(sqlBuilder.Length-1,1);
 
            sqlBuilder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The key parameters are appended last. SqlClient binds parameters of a text command
            // by name, so their position in the list does not matter here.
            SqlParameter parameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
			parameter.Value = pEntity.TID;
			parameterList.Add(parameter);		
            SqlParameter schoolParameter = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
			schoolParameter.Value = this.CurrentUserInfo.SchoolID;
			parameterList.Add(schoolParameter);
		
            if (pTran != null){
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlBuilder.ToString(),parameterList.ToArray());
            }
            else {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, sqlBuilder.ToString(),parameterList.ToArray());
            }
        }
        /// <summary>
        /// 根据通告阅读的主键修改发通告阅读的实体对象
		/// （只有实体对象的值不为空的属性才更新）
        /// </summary>
        /// <param name="pEntity">通告阅读实体对象</param>
        public void UpdateNotNull(TS32_01_NoticeReadInfo pEntity) {
            // Forwards with a null transaction.
            this.UpdateNotNull(pEntity, null);
        }
        
        /// <summary>
        /// 根据通告阅读的主键删除一个通告阅读的实体对象。
        /// </summary>
        /// <param name="pEntity">要删除的通告阅读实体对象</param>
        public void Delete(TS32_01_NoticeReadInfo pEntity) {
            // Forwards with a null transaction.
            this.Delete(pEntity, null);
        }
        /// <summary>
        /// 根据通告阅读的主键删除一个通告阅读的实体对象。
        /// </summary>
        /// <param name="pEntity">要删除的通告阅读实体对象</param>
        /// <param name="pTran">数据库事务</param>
        public void Delete(TS32_01_NoticeReadInfo pEntity, IDbTransaction pTran) {
            if (pEntity == null){
                throw new ArgumentNullException("pEntity");
            }
            // Unlike Delete(Guid?, IDbTransaction), which returns quietly on a null key, this
            // overload rejects an entity whose TID is null.
            if (pEntity.TID == null) {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }				
			this.Delete(pEntity.TID,pTran);
        }
        /// <summary>
        /// 根据主键删除一个通告阅读的实体对象
        /// </summary>
        /// <param name="pID">要删除的通告阅读对象的主键</param>
        /// <param name="pTran">数据库事务</param>
        public void Delete(Guid? pID, IDbTransaction pTran) {
            // A null key does nothing and raises no error.
            if (pID == null) {
                return;
            }
            StringBuilder sqlBuilder = new StringBuilder();
            // This is a logical delete: the row stays and IsDelete becomes 1. LastUpdateDateTime
            // comes from getdate(), the database server's clock, whereas Create and Update use the
            // application's DateTime.Now. The where clause does not check IsDelete, so deleting a
            // row that is already deleted just refreshes these stamps.
            sqlBuilder.AppendFormat("update [TS32_01_NoticeRead] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size=50,Value = CurrentUserInfo.PersonID},
                    new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size=50,Value = CurrentUserInfo.SchoolID},
                    new SqlParameter() { ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size=16,Value = pID}
            };
            if (pTran != null){
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlBuilder.ToString(),parameters);
            }
            else {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, sqlBuilder.ToString(),parameters);
            }
        }
        /// <summary>
        /// This is the explicit interface member. A null object is ignored through the Guid?
        /// overload, and a value that is not a Guid throws InvalidCastException.
        /// </summary>
        void ICRUDable<TS32_01_NoticeReadInfo>.Delete(object pID, IDbTransaction pTran){
		    Guid? TID=(Guid?)pID;
		    this.Delete(TID, pTran);
	    }
        /// <summary>
        /// 删除通告阅读的实体对象。
        /// </summary>
        /// <param name="pEntities">要删除的通告阅读实体对象的数组</param>
        /// <param name="pTran">数据库事务</param>
        public void Delete(TS32_01_NoticeReadInfo[] pEntities,IDbTransaction pTran) {
            // pEntities must not be null, because its Length is read first. A null element throws
            // ArgumentNullException, reported under the name pEntity, before anything is deleted,
            // and a null TID is copied unchanged.
            Guid?[] TIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++) {
                if (pEntities[i]==null) {
                    throw new ArgumentNullException("pEntity");
                }
                TIDs[i] = pEntities[i].TID;
            }
            // All keys go into one statement, so the entities are marked deleted together by a
            // single update.
            this.Delete(TIDs, pTran);
        }
        /// <summary>
        /// 删除通告阅读的实体对象。
        /// </summary>
        /// <param name="pEntities">要删除的通告阅读实体对象的数组</param>
        public void Delete(TS32_01_NoticeReadInfo[] pEntities){
            this.Delete(pEntities, null);
        }
        /// <summary>
        /// 根据通告阅读的主键删除一个或多个通告阅读的实体对象
        /// </summary>
        /// <param name="pIDs">要删除的通告阅读的主键的数组</param>
        public void Delete(Guid?[] pIDs){
            this.Delete(pIDs, null);
        }
        /// <summary>
        /// 根据通告阅读的主键删除一个或多个通告阅读的实体对象
        /// </summary>
        /// <param name="pIDs">要删除的通告阅读的主键的数组</param>
        /// <param name="pTran">数据库事务</param>
        public void Delete(Guid?[] pIDs,IDbTransaction pTran) {
            // Null or empty input does nothing. This guard also keeps the Substring below from
            // getting a negative length, which would throw ArgumentOutOfRangeException.
            if (pIDs == null || pIDs.Length == 0) {
                return;
            }
            
			// Builds a quoted, comma-separated key list: for keys a and b the builder holds
			// 'a','b', and the Substring below cuts the final comma.
			StringBuilder sqlIds = new StringBuilder();
			foreach (Guid? id in pIDs){
                sqlIds.AppendFormat("'{0}',",id.ToString());
            }
			

            StringBuilder LogicalDeleteSqlBuilder = new StringBuilder();
            // Marks every listed key of the current school as deleted in one statement. Keys that
            // are absent or belong to another school match no row and cause no error.
            LogicalDeleteSqlBuilder.Append("update [TS32_01_NoticeRead] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + sqlIds.ToString().Substring(0 , sqlIds.ToString().Length -1) + ") and [SchoolID]" + "=@SchoolID;");
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size=50,Value = CurrentUserInfo.PersonID},
                    new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size=50,Value = CurrentUserInfo.SchoolID}
            };
            if (pTran != null){
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, LogicalDeleteSqlBuilder.ToString(), parameters);
            }
            else {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, LogicalDeleteSqlBuilder.ToString(), parameters);
            }
								
        }

		/// <summary>
		/// Each object must be a Guid or null; the first element of another type makes the cast
		/// throw InvalidCastException before any delete runs. Array.ConvertAll throws
		/// ArgumentNullException on a null array, unlike the Guid?[] overload, which ignores it.
		/// </summary>
		void ICRUDable<TS32_01_NoticeReadInfo>.Delete(object[] pIDs, IDbTransaction pTran){
		    Guid?[] TIDs = Array.ConvertAll(pIDs ,delegate(object IDvalue){ return (Guid?)IDvalue; } );
		    this.Delete(TIDs, pTran);
	    }
	    /// <summary>
	    /// Same conversion as above, run without a transaction.
	    /// </summary>
	    void ICRUDable<TS32_01_NoticeReadInfo>.Delete(object[] pIDs){
		    Guid?[] TIDs = Array.ConvertAll(pIDs ,delegate(object IDvalue){ return (Guid?)IDvalue; } );
            this.Delete(TIDs, null);
        }

        #endregion 
		
		#region IQueryable 成员

        /// <summary>
        /// 根据指定的查询条件、排序方式查询通告阅读的实体对象。
        /// 该方法不提供分页功能
        /// </summary>
        /// <param name="pWhereConditions">要满足的查询条件</param>
        /// <param name="pOrderBys">指定的排序方式</param>
        /// <returns>通告阅读实体对象的数组</returns>
        public TS32_01_NoticeReadInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys) {
            StringBuilder sqlBuilder = new StringBuilder();
            // The not-deleted and school filters always come first, then whatever SQLUtil builds
            // from the conditions and orderings. There is no paging, so every matching row is
            // loaded into memory at once.
            sqlBuilder.AppendFormat("select * from [TS32_01_NoticeRead] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID ); 
            sqlBuilder.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sqlBuilder.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<TS32_01_NoticeReadInfo> targetList = new List<TS32_01_NoticeReadInfo>();
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(sqlBuilder.ToString())){
                while (reader.Read())
                {
                    TS32_01_NoticeReadInfo instance;
		            Load(reader, out instance);
		            targetList.Add(instance);
                }
            }

            return targetList.ToArray();
        }

        /// <summary>
        /// 根据指定的查询条件、排序方式分页查询通告阅读的实体对象。
        /// </summary>
        /// <param name="pWhereConditions">要满足的查询条件</param>
        /// <param name="pOrderBys">指定的排序方式</param>
        /// <param name="pPageSize">每页大小</param>
        /// <param name="pCurrentPageIndex">当前页的索引(第一页的索引为0)</param>
        /// <returns>一个包装了查询结果和分页信息的对象</returns>
        public PagedQueryResult<TS32_01_NoticeReadInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex) {
            // These hold the body of the page query, a count query with the same filters, and the
            // ordering used inside row_number().
            StringBuilder sqlBuilder = new StringBuilder();
            StringBuilder selectCountSqlBuilder = new StringBuilder();
            StringBuilder orderByBuilder = new StringBuilder();

            // The body starts at " * from" with no select, because the row_number prefix is
            // inserted in front once the ordering is known.
            sqlBuilder.AppendFormat(" * from [TS32_01_NoticeRead]  where [IsDelete]=0 and [SchoolID]='{0}'  " , this.CurrentUserInfo.SchoolID ); 
            selectCountSqlBuilder.AppendFormat("select count(1) from [TS32_01_NoticeRead]  where [IsDelete]=0 and [SchoolID]='{0}'  " , this.CurrentUserInfo.SchoolID ); 

            // 拼凑where语句
            if (pWhereConditions != null){
                // Each expression is appended with "and" to both queries, so the count covers
                // exactly the rows being paged.
                foreach (IWhereCondition whereCondition in pWhereConditions){
                    sqlBuilder.AppendFormat(" and {0}", whereCondition.GetExpression());
                    selectCountSqlBuilder.AppendFormat(" and {0}", whereCondition.GetExpression());
                }
            }
            
            // 拼凑order by 语句
            if (pOrderBys != null && pOrderBys.Length > 0) {
                foreach (OrderBy orderBy in pOrderBys) {        
                    // Each field name is put in square brackets, with any ']' doubled so the name
                    // cannot close the bracket early. Any direction other than Asc becomes desc,
                    // and the trailing comma is removed afterwards.
                    orderByBuilder.AppendFormat("[{0}] {1},", QuoteIdentifierPart(orderBy.FieldName), orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                orderByBuilder.Remove(orderByBuilder.Length - 1, 1);
            }
            else {            
                // row_number() needs an ordering, so without one the rows are numbered by TID,
                // descending.
                orderByBuilder.Append("[TID] desc");
            }
            // After this insert the text reads "select * from (select row_number() over(order by
            // ...) as ___rn, * from [TS32_01_NoticeRead] where ...", and the outer part appended
            // next picks one page.
            sqlBuilder.Insert(0, "select * from (select row_number() over(order by " + orderByBuilder.ToString() + ") as ___rn,");

            // A page holds the rows with ___rn above size*index and up to size*(index+1). With
            // pPageSize 10 and pCurrentPageIndex 2 that is rows 21 to 30, and index 0 gives rows 1
            // to 10.
            sqlBuilder.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex +1 ));


            PagedQueryResult<TS32_01_NoticeReadInfo> pagedResult = new PagedQueryResult<TS32_01_NoticeReadInfo>();
            List<TS32_01_NoticeReadInfo> targetList = new List<TS32_01_NoticeReadInfo>();
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(sqlBuilder.ToString())){
                while (reader.Read())
                {
                    TS32_01_NoticeReadInfo instance;
		            Load(reader, out instance);
		            targetList.Add(instance);
                }
            }
			// At most pPageSize entities. The extra ___rn column is ignored because Load reads
			// columns by name.
			pagedResult.Entities = targetList.ToArray();
			// The count runs as a second, separate statement, so rows changed between the two
			// reads can make RowCount differ from what the pages hold.
			int totalCount= Convert.ToInt32(base.SQLHelper.ExecuteScalar(selectCountSqlBuilder.ToString()));
            pagedResult.RowCount = totalCount;
            int yushu = 0;
			// Page count rounds total/size up: 25 rows at 10 per page give 2 with remainder 5,
			// raised to 3, while 20 rows give exactly 2. A pPageSize of 0 makes Math.DivRem throw
			// DivideByZeroException after the page query has already run.
			pagedResult.PageCount = Math.DivRem (totalCount, pPageSize, out yushu);
			if (yushu > 0) {
                pagedResult.PageCount++;
			}
			return pagedResult;
        }

        #endregion
         
		#region 根据实体查找 
		/// <summary>
		/// Turns the non-null properties of pQueryEntity into equality conditions and runs the
		/// unpaged Query with them.
		/// </summary>
		public TS32_01_NoticeReadInfo[] QueryByEntity(TS32_01_NoticeReadInfo pQueryEntity, OrderBy[] pOrderBys) {
		    IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return this.Query(whereConditions, pOrderBys);
		}
		/// <summary>
		/// With the same conditions, this pages through PagedQuery. An entity whose properties are
		/// all null adds no conditions, so every non-deleted row of the school is paged.
		/// </summary>
		public PagedQueryResult<TS32_01_NoticeReadInfo> PagedQueryByEntity(TS32_01_NoticeReadInfo pQueryEntity, OrderBy[] pOrderBys,
		                                               int pPageSize, int pCurrentPageIndex) {
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		/// <summary>
        /// 根据传入非空和非默认值的属性,构造相应的等于查询条件
        /// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(TS32_01_NoticeReadInfo pQueryEntity)
        {
            // Adds one EqualsCondition per non-null property; for example, an entity with only
            // PersonID and NoteID set gives two conditions. SchoolID and IsDelete never become
            // conditions, since the query methods add those filters themselves. A null
            // pQueryEntity throws NullReferenceException at the first check.
            List<EqualsCondition> conditionList = new List<EqualsCondition>();
            if (pQueryEntity.TID !=null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime !=null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID !=null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime !=null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID !=null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.PersonID !=null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID });
            }
            if (pQueryEntity.NoteID !=null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "NoteID", Value = pQueryEntity.NoteID });
            }
            if (pQueryEntity.Type !=null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "Type", Value = pQueryEntity.Type });
            }
            if (pQueryEntity.DoCount !=null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "DoCount", Value = pQueryEntity.DoCount });
            }
             return conditionList.ToArray();
        }
		#endregion
		
        #region 私有方法
        /// <summary>
        /// 转义方括号标识符中的右方括号
        /// </summary>
        /// <param name="pName">字段名</param>
        /// <returns>可放入方括号中的字段名</returns>
        private static string QuoteIdentifierPart(string pName)
        {
            // Doubles every ']' so the name can sit inside square brackets, so a]b becomes a]]b. A
            // null name is returned as null.
            return pName == null ? pName : pName.Replace("]", "]]");
        }

        /// <summary>
        /// 装载通告阅读实体
        /// </summary>
        /// <param name="pReader">包含通告阅读的记录集</param>
        /// <param name="pInstance">装载出的通告阅读实体</param>
        public static void Load(IDataReader pReader, out TS32_01_NoticeReadInfo pInstance)
        {
            // A new entity is made for each row, and its PersistenceHandle is created and Load()
            // called on it before any column is copied.
            pInstance = new TS32_01_NoticeReadInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();
			// Each column is copied only when it is not DBNull, so a SQL NULL leaves the property
			// at its default. The casts unbox the stored value, so a column whose database type
			// differs from the property type makes the cast throw InvalidCastException.
			if (pReader["TID"]!=DBNull.Value) {
                pInstance.TID= (Guid?)(pReader["TID"]);
            } 
			if (pReader["SchoolID"]!=DBNull.Value) {
                pInstance.SchoolID= (string)(pReader["SchoolID"]);
            } 
			if (pReader["CreateDateTime"]!=DBNull.Value) {
                pInstance.CreateDateTime= (DateTime?)(pReader["CreateDateTime"]);
            } 
			if (pReader["CreatePersonID"]!=DBNull.Value) {
                pInstance.CreatePersonID= (string)(pReader["CreatePersonID"]);
            } 
			if (pReader["LastUpdateDateTime"]!=DBNull.Value) {
                pInstance.LastUpdateDateTime= (DateTime?)(pReader["LastUpdateDateTime"]);
            } 
			if (pReader["LastUpdatePersonID"]!=DBNull.Value) {
                pInstance.LastUpdatePersonID= (string)(pReader["LastUpdatePersonID"]);
            } 
			if (pReader["IsDelete"]!=DBNull.Value) {
                pInstance.IsDelete= (int?)(pReader["IsDelete"]);
            } 
			if (pReader["PersonID"]!=DBNull.Value) {
                pInstance.PersonID= (string)(pReader["PersonID"]);
            } 
			if (pReader["NoteID"]!=DBNull.Value) {
                pInstance.NoteID= (string)(pReader["NoteID"]);
            } 
			if (pReader["Type"]!=DBNull.Value) {
                pInstance.Type= (string)(pReader["Type"]);
            } 
			if (pReader["DoCount"]!=DBNull.Value) {
                pInstance.DoCount= (int?)(pReader["DoCount"]);
            } 
        }

        #endregion
    }
}
