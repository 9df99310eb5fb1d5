/*
 * Data access for a single log table, keyed by the Guid column TID, with each operation limited to
 * the school in CurrentUserInfo. Writes come in through Create, Update and UpdateNotNull, which
 * stamp the audit columns from the current user. Deletes are soft: they set IsDelete to 1 and
 * leave the row in place. The read methods (GetByID, GetAll, Query, PagedQuery and the
 * QueryByEntity variants) skip soft-deleted rows, except GetAll(true), and each one turns rows
 * into entities through the shared static Load. Every write method has two forms: one enlists in a
 * caller's transaction, and one runs with no transaction.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;

using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.DAL.Base;
using DALMERO.Entity;

namespace DALMERO.DAL
{	
	/// <summary>
	/// MS14_WeChat_InActivity_LogInfoDAO
	/// </summary>
    public class MS14_WeChat_InActivity_LogDAO : BaseWSDAO, ICRUDable<MS14_WeChat_InActivity_LogInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS14_WeChat_InActivity_LogInfo>
    {
        /// <summary>
        /// The base receives pUserInfo. Every method below reads SchoolID and PersonID from
        /// CurrentUserInfo, both to stamp rows and to restrict rows to one school.
        /// </summary>
        public MS14_WeChat_InActivity_LogDAO(WSUserInfo pUserInfo):base(pUserInfo)
        {
        }        

	    #region public void Create(MS14_WeChat_InActivity_LogInfo pEntity)
	    /// <summary>
	    /// 创建一个新的实体记录到数据库中
	    /// </summary>
	    public void Create(MS14_WeChat_InActivity_LogInfo pEntity)
	    {
	        // A null transaction sends Create down the non-transactional ExecuteNonQuery branch.
	        this.Create(pEntity,null);
        }
	    #endregion

        #region public void Create(MS14_WeChat_InActivity_LogInfo pEntity,IDbTransaction pTran)
	    /// <summary>
	    /// 创建一个新的实体记录到数据库中
	    /// </summary>
	    public void Create(MS14_WeChat_InActivity_LogInfo pEntity,IDbTransaction pTran)
	    {
	        // The entity is checked before anything else, so a null entity fails here and not on
	        // the first property assignment.
	        if (pEntity == null)
	        {
	            throw new ArgumentNullException("pEntity");
	        }


            // These assignments overwrite whatever the caller set for school, audit fields and
            // IsDelete, so a new row always belongs to the current school and starts as not
            // deleted. TID is not generated here and must already be set on the entity.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.IsDelete = 0;
	        // Column list and value list are written in the same order, and the parameter array
	        // below follows that order too, so parameters[n] binds the nth column.
	        var sql = new StringBuilder();
	        sql.Append("insert into [MS14_WeChat_InActivity_Log](");
            sql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ActivityID],[PersonID],[OpenID],[WeName],[WeImgUrl],[MicCode],[UploadImgUrl],[UpLoadName],[InTitle],[AudioUrl],[VideoUrl],[AudioTime],[PhoneNo])");
            sql.Append(" values (");
            sql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ActivityID,@PersonID,@OpenID,@WeName,@WeImgUrl,@MicCode,@UploadImgUrl,@UpLoadName,@InTitle,@AudioUrl,@VideoUrl,@AudioTime,@PhoneNo);");
		    // Sizes match the column widths the statement expects, for example 150 for OpenID and
		    // 500 for the URL columns; longer strings are passed to the server at these declared
		    // sizes.
		    SqlParameter[] parameters = {
						new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16) ,            
						new SqlParameter("@SchoolID", SqlDbType.VarChar,50) ,            
						new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8) ,            
						new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50) ,            
						new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8) ,            
						new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50) ,            
						new SqlParameter("@IsDelete", SqlDbType.Int,4) ,            
						new SqlParameter("@ActivityID", SqlDbType.VarChar,50) ,            
						new SqlParameter("@PersonID", SqlDbType.VarChar,50) ,            
						new SqlParameter("@OpenID", SqlDbType.VarChar,150) ,            
						new SqlParameter("@WeName", SqlDbType.VarChar,150) ,            
						new SqlParameter("@WeImgUrl", SqlDbType.VarChar,150) ,            
						new SqlParameter("@MicCode", SqlDbType.VarChar,50) ,            
						new SqlParameter("@UploadImgUrl", SqlDbType.VarChar,500) ,            
						new SqlParameter("@UpLoadName", SqlDbType.VarChar,250) ,            
						new SqlParameter("@InTitle", SqlDbType.VarChar,500) ,            
						new SqlParameter("@AudioUrl", SqlDbType.VarChar,500) ,            
						new SqlParameter("@VideoUrl", SqlDbType.VarChar,500) ,            
						new SqlParameter("@AudioTime", SqlDbType.VarChar,50) ,            
						new SqlParameter("@PhoneNo", SqlDbType.VarChar,50)             
              
            };



			// Indexes 0 to 19 must stay in step with the parameter array above; inserting a column
			// means shifting every later index.
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.ActivityID;
			parameters[8].Value = pEntity.PersonID;
			parameters[9].Value = pEntity.OpenID;
			parameters[10].Value = pEntity.WeName;
			parameters[11].Value = pEntity.WeImgUrl;
			parameters[12].Value = pEntity.MicCode;
			parameters[13].Value = pEntity.UploadImgUrl;
			parameters[14].Value = pEntity.UpLoadName;
			parameters[15].Value = pEntity.InTitle;
			parameters[16].Value = pEntity.AudioUrl;
			parameters[17].Value = pEntity.VideoUrl;
			parameters[18].Value = pEntity.AudioTime;
			parameters[19].Value = pEntity.PhoneNo;
     
            // pTran is cast to SqlTransaction, so any other IDbTransaction implementation fails
            // with an InvalidCastException instead of running outside the transaction.
            if(pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }else{
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
	    }
	    #endregion

        #region public MS14_WeChat_InActivity_LogInfo GetByID(Guid pID)
	    /// <summary>
	    /// 获取指定的实体记录
	    /// </summary>
	    public MS14_WeChat_InActivity_LogInfo GetByID(Guid? pID)
	    {
	        // A null id returns null without a database call, the same result as an id with no
	        // matching row.
	        if (pID == null)
	        {
	            return null;
	        }
		    // The variable holds the record id as a string, despite its name; it is placed into
		    // the TID comparison along with the current SchoolID.
		    var schoolIDStr = pID.ToString();
	        var sql = new StringBuilder();
            // The row must be not deleted and belong to the current school, so a valid TID from
            // another school also returns null.
            sql.AppendFormat("select * from [MS14_WeChat_InActivity_Log] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",schoolIDStr,this.CurrentUserInfo.SchoolID);
			MS14_WeChat_InActivity_LogInfo entity=null;
            using (var reader = this.SQLHelper.ExecuteReader(sql.ToString()))
            {
                // Only the first row is loaded; the break leaves the loop even if more rows match.
                while (reader.Read())
                {
                    MS14_WeChat_InActivity_LogDAO.Load(reader, out entity); 
				    break;
                }
            }
            // Stays null when the reader returned no rows.
            return entity;
	    }

        /// <summary>
        /// Unboxing to Guid? accepts a boxed Guid or null; any other object type throws
        /// InvalidCastException before the query runs.
        /// </summary>
        MS14_WeChat_InActivity_LogInfo ICRUDable<MS14_WeChat_InActivity_LogInfo>.GetByID(object pID)
        {
            var id = (Guid?)pID;
            return this.GetByID(id);
        }
        #endregion

        #region public MS14_WeChat_InActivity_LogInfo[] GetAll()
	    /// <summary>
	    /// 获取指定的实体记录
	    /// </summary>
	    public MS14_WeChat_InActivity_LogInfo[] GetAll(Boolean pIncludeDeleted)
	    {
	        var sql = new StringBuilder();
	        // With pIncludeDeleted true, the only filter is the school; the "1=1" keeps the
	        // SchoolID condition as a plain "and" clause.
	        if (pIncludeDeleted)
	        {
                sql.AppendFormat("select * from [MS14_WeChat_InActivity_Log] where 1=1  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
	        }
	        else
	        {
	            sql.AppendFormat("select * from [MS14_WeChat_InActivity_Log] where IsDelete=0  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
	        }
            // Rows are collected in reader order; no order by is given, so the order is whatever
            // the server returns. An empty table gives an empty array, not null.
            var entities = new List<MS14_WeChat_InActivity_LogInfo>();
            using (var reader = this.SQLHelper.ExecuteReader(sql.ToString()))
            {
                while (reader.Read())
                {
                    MS14_WeChat_InActivity_LogInfo entity;
                    Load(reader, out entity);
                    entities.Add(entity);
                }
            }
            return entities.ToArray();
	    }

        /// <summary>
        /// The parameterless overload returns only rows where IsDelete is 0.
        /// </summary>
        public MS14_WeChat_InActivity_LogInfo[] GetAll()
        {
            return this.GetAll(false);
        }
        #endregion

        #region public void Update
	    /// <summary>
	    /// Rewrites every editable column from the entity, null values included; CreateDateTime,
	    /// CreatePersonID and IsDelete are not in the set list, so Update can neither change
	    /// creation data nor undelete a row.
	    /// </summary>
	    public void Update(MS14_WeChat_InActivity_LogInfo pEntity,IDbTransaction pTran)
	    {
	        if (pEntity == null)
	        {
	            throw new ArgumentNullException("pEntity");
	        }


            // SchoolID is forced to the current school before it is bound into the where clause,
            // so the statement can only touch rows of that school, even if the entity was loaded
            // with a different SchoolID.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
	        var sql = new StringBuilder();
            sql.Append("update [MS14_WeChat_InActivity_Log] set ");
            sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ActivityID]=@ActivityID,[PersonID]=@PersonID,[OpenID]=@OpenID,[WeName]=@WeName,[WeImgUrl]=@WeImgUrl,[MicCode]=@MicCode,[UploadImgUrl]=@UploadImgUrl,[UpLoadName]=@UpLoadName,[InTitle]=@InTitle,[AudioUrl]=@AudioUrl,[VideoUrl]=@VideoUrl,[AudioTime]=@AudioTime,[PhoneNo]=@PhoneNo");
		    // The where clause does not test IsDelete, so a soft-deleted row with this TID is
		    // still updated.
		    sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The key parameters TID and SchoolID come last here, at indexes 15 and 16, unlike
            // Create where TID is first.
            SqlParameter[] parameters = {
						new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8) ,            
						new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50) ,            
						new SqlParameter("@ActivityID", SqlDbType.VarChar,50) ,            
						new SqlParameter("@PersonID", SqlDbType.VarChar,50) ,            
						new SqlParameter("@OpenID", SqlDbType.VarChar,150) ,            
						new SqlParameter("@WeName", SqlDbType.VarChar,150) ,            
						new SqlParameter("@WeImgUrl", SqlDbType.VarChar,150) ,            
						new SqlParameter("@MicCode", SqlDbType.VarChar,50) ,            
						new SqlParameter("@UploadImgUrl", SqlDbType.VarChar,500) ,            
						new SqlParameter("@UpLoadName", SqlDbType.VarChar,250) ,            
						new SqlParameter("@InTitle", SqlDbType.VarChar,500) ,            
						new SqlParameter("@AudioUrl", SqlDbType.VarChar,500) ,            
						new SqlParameter("@VideoUrl", SqlDbType.VarChar,500) ,            
						new SqlParameter("@AudioTime", SqlDbType.VarChar,50) ,            
						new SqlParameter("@PhoneNo", SqlDbType.VarChar,50) ,            
						new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16) ,
						new SqlParameter("@SchoolID", SqlDbType.VarChar,50)
              
            };


			// Each index lines up with the parameter array above; a mismatch would bind a value to
			// the wrong column.
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.ActivityID;
			parameters[3].Value = pEntity.PersonID;
			parameters[4].Value = pEntity.OpenID;
			parameters[5].Value = pEntity.WeName;
			parameters[6].Value = pEntity.WeImgUrl;
			parameters[7].Value = pEntity.MicCode;
			parameters[8].Value = pEntity.UploadImgUrl;
			parameters[9].Value = pEntity.UpLoadName;
			parameters[10].Value = pEntity.InTitle;
			parameters[11].Value = pEntity.AudioUrl;
			parameters[12].Value = pEntity.VideoUrl;
			parameters[13].Value = pEntity.AudioTime;
			parameters[14].Value = pEntity.PhoneNo;
			parameters[15].Value = pEntity.TID;
			parameters[16].Value = pEntity.SchoolID;
     
            // The same transaction choice as in Create; a non-SqlTransaction pTran throws on the
            // cast.
            if(pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }else{
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
	    }
	    /// <summary>
	    /// Runs Update outside any transaction.
	    /// </summary>
	    public void Update(MS14_WeChat_InActivity_LogInfo pEntity)
	    {
	        this.Update(pEntity,null);
	    }
	    #endregion

        #region public void UpdateNotNull(MS14_WeChat_InActivity_LogInfo pEntity)
	    /// <summary>
	    /// 将指定的实体类中Not Null的属性作为字段更新值更新数据库<br></br>
	    /// 注意：
	    /// 把实体类中的属性赋值为null值时，程序会过滤到对应的客户端无法辨认的值，
	    /// 导致这种null值不能更新的字段而产生异常，为了防止此情况，不是必要
	    /// 不建议使用此方法，建议用自定义SQL解决
	    /// </summary>
	    public void UpdateNotNull(MS14_WeChat_InActivity_LogInfo pEntity,IDbTransaction pTran)
	    {
	        if (pEntity == null)
	        {
	            throw new ArgumentNullException("pEntity");
	        }


            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
	        // updateKeys records whether at least one set fragment was appended; the
	        // trailing-comma removal further down needs at least one fragment to be present.
	        var updateKeys = false;
	        var parameters = new List<SqlParameter>();
            var sql = new StringBuilder();
            sql.Append("update [MS14_WeChat_InActivity_Log] set ");
			// Each non-null property adds a "[Column]=@Column," fragment plus its parameter, so
			// null properties keep their database values. LastUpdateDateTime has just been set
			// above, so its fragment is always included.
			if (pEntity.LastUpdateDateTime != null)
			{
				sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
			    parameters.Add(new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8){ Value=pEntity.LastUpdateDateTime});
				updateKeys=true;
			}
			if (pEntity.LastUpdatePersonID != null)
			{
				sql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
			    parameters.Add(new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50){ Value=pEntity.LastUpdatePersonID});
				updateKeys=true;
			}
			if (pEntity.ActivityID != null)
			{
				sql.Append("[ActivityID]=@ActivityID,");
			    parameters.Add(new SqlParameter("@ActivityID",SqlDbType.VarChar,50){ Value=pEntity.ActivityID});
				updateKeys=true;
			}
			if (pEntity.PersonID != null)
			{
				sql.Append("[PersonID]=@PersonID,");
			    parameters.Add(new SqlParameter("@PersonID",SqlDbType.VarChar,50){ Value=pEntity.PersonID});
				updateKeys=true;
			}
			if (pEntity.OpenID != null)
			{
				sql.Append("[OpenID]=@OpenID,");
			    parameters.Add(new SqlParameter("@OpenID",SqlDbType.VarChar,150){ Value=pEntity.OpenID});
				updateKeys=true;
			}
			if (pEntity.WeName != null)
			{
				sql.Append("[WeName]=@WeName,");
			    parameters.Add(new SqlParameter("@WeName",SqlDbType.VarChar,150){ Value=pEntity.WeName});
				updateKeys=true;
			}
			if (pEntity.WeImgUrl != null)
			{
				sql.Append("[WeImgUrl]=@WeImgUrl,");
			    parameters.Add(new SqlParameter("@WeImgUrl",SqlDbType.VarChar,150){ Value=pEntity.WeImgUrl});
				updateKeys=true;
			}
			if (pEntity.MicCode != null)
			{
				sql.Append("[MicCode]=@MicCode,");
			    parameters.Add(new SqlParameter("@MicCode",SqlDbType.VarChar,50){ Value=pEntity.MicCode});
				updateKeys=true;
			}
			if (pEntity.UploadImgUrl != null)
			{
				sql.Append("[UploadImgUrl]=@UploadImgUrl,");
			    parameters.Add(new SqlParameter("@UploadImgUrl",SqlDbType.VarChar,500){ Value=pEntity.UploadImgUrl});
				updateKeys=true;
			}
			if (pEntity.UpLoadName != null)
			{
				sql.Append("[UpLoadName]=@UpLoadName,");
			    parameters.Add(new SqlParameter("@UpLoadName",SqlDbType.VarChar,250){ Value=pEntity.UpLoadName});
				updateKeys=true;
			}
			if (pEntity.InTitle != null)
			{
				sql.Append("[InTitle]=@InTitle,");
			    parameters.Add(new SqlParameter("@InTitle",SqlDbType.VarChar,500){ Value=pEntity.InTitle});
				updateKeys=true;
			}
			if (pEntity.AudioUrl != null)
			{
				sql.Append("[AudioUrl]=@AudioUrl,");
			    parameters.Add(new SqlParameter("@AudioUrl",SqlDbType.VarChar,500){ Value=pEntity.AudioUrl});
				updateKeys=true;
			}
			if (pEntity.VideoUrl != null)
			{
				sql.Append("[VideoUrl]=@VideoUrl,");
			    parameters.Add(new SqlParameter("@VideoUrl",SqlDbType.VarChar,500){ Value=pEntity.VideoUrl});
				updateKeys=true;
			}
			if (pEntity.AudioTime != null)
			{
				sql.Append("[AudioTime]=@AudioTime,");
			    parameters.Add(new SqlParameter("@AudioTime",SqlDbType.VarChar,50){ Value=pEntity.AudioTime});
				updateKeys=true;
			}
			if (pEntity.PhoneNo != null)
			{
				sql.Append("[PhoneNo]=@PhoneNo,");
			    parameters.Add(new SqlParameter("@PhoneNo",SqlDbType.VarChar,50){ Value=pEntity.PhoneNo});
				updateKeys=true;
			}
			if(updateKeys==false)
			{
			    return;
			}
            // Drops the final comma. For example, "set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[PhoneNo]=@PhoneNo," becomes "...=@PhoneNo"
            // before the where clause is added.
            sql.Remove(sql.Length - 1, 1);
		    // Unlike Update, the school is put into the text as a literal taken from
		    // CurrentUserInfo; only TID is a parameter.
		    sql.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';",this.CurrentUserInfo.SchoolID);
			// The key parameter is added last, after all the set parameters, because the where
			// clause was added after the set list.
			var pPrimaryKey = new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16){ Value=pEntity.TID};
            parameters.Add(pPrimaryKey);
			if(pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters.ToArray());
			}else{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters.ToArray());
			}
            
	    }
	    /// <summary>
	    /// Runs UpdateNotNull outside any transaction.
	    /// </summary>
	    public void UpdateNotNull(MS14_WeChat_InActivity_LogInfo pEntity)
	    {
	        this.UpdateNotNull(pEntity, null);
	    }
	    #endregion

        #region public void Delete(MS14_WeChat_InActivity_LogInfo pEntity)
	    /// <summary>
	    /// Soft-deletes the entity's row without a transaction.
	    /// </summary>
	    public void Delete(MS14_WeChat_InActivity_LogInfo pEntity)
	    {
	        this.Delete(pEntity, null);
	    }
        /// <summary>
        /// 根据指定的数据实体中的主键信息删除指定数据记录
        /// </summary>
        public void Delete(MS14_WeChat_InActivity_LogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // A missing key is rejected here with an ArgumentException; the id-based overload
            // would instead return silently on null.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

            // Passes only the key on; the other properties of the entity play no part in the
            // delete.
            this.Delete(pEntity.TID,pTran);
        }
        #endregion

        #region public void Delete(Guid pID)
        /// <summary>
        /// Soft delete by id: the row stays in the table with IsDelete set to 1. The read methods
        /// here filter on IsDelete=0, except GetAll(true), so the row drops out of them.
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null id does nothing and raises no error.
            if(pID == null)
            {
                return;
            }

            

            var sql = new StringBuilder();
            // LastUpdateDateTime uses the server clock (getdate()), whereas Create and Update
            // stamp DateTime.Now from the application machine.
            sql.AppendFormat("update [MS14_WeChat_InActivity_Log] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // LastUpdatePersonID is declared NVarChar here, while the insert and update methods
            // declare it VarChar.
            var parameters = new[]
            {
                new SqlParameter() {ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID}, 
                new SqlParameter() {ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID}, 
                new SqlParameter() { ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value = pID} 
            };
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
        }

        /// <summary>
        /// The interface form unboxes the id to Guid?; a non-Guid object throws
        /// InvalidCastException.
        /// </summary>
        void ICRUDable<MS14_WeChat_InActivity_LogInfo>.Delete(object pID, IDbTransaction pTran)
        {
            var id = (Guid?)pID;
            this.Delete(id, pTran);
        }
        #endregion

        #region public void Delete(MS14_WeChat_InActivity_LogInfo[] pEntities)
        /// <summary>
        /// pEntities must not be null, since its Length is read first; an empty array reaches the
        /// id overload, which returns without a query.
        /// </summary>
        public void Delete(MS14_WeChat_InActivity_LogInfo[] pEntities, IDbTransaction pTran)
        {
            // The id array is filled in the same order as the entities.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                // A null element throws before any SQL runs, so a partly null array deletes
                // nothing.
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                // TID is copied without a null check, unlike the single-entity Delete.
                ids[i] = pEntities[i].TID;
            }
            this.Delete(ids, pTran);
        }
        public void Delete(MS14_WeChat_InActivity_LogInfo[] pEntities)
        {
            this.Delete(pEntities,null);
        }
        #endregion

        #region public void Delete(Guid[] pIDs)
        /// <summary>
        /// Soft-deletes all given ids in one statement, without a transaction.
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            this.Delete(pIDs,null);
        }

        public void Delete(Guid?[] pIDs,IDbTransaction pTran)
        {
            // A null or empty array returns early; otherwise the IN list below would be empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            var ids = new StringBuilder();
            // Each id is quoted and followed by a comma. For example, ids a and b give "'a','b',".
            foreach (var id in pIDs)
            {
                ids.AppendFormat("'{0}',",id.ToString());
            }
            var sql = new StringBuilder();
            // Substring removes the last comma, so "'a','b'," becomes "[TID] in ('a','b')". All
            // rows are updated in one statement, limited to the current school.
            sql.Append("update [MS14_WeChat_InActivity_Log] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + ids.ToString().Substring(0, ids.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            // Only the person and school are parameters; the ids are already in the statement
            // text.
            var parameters = new[]
            {
                new SqlParameter() {ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID}, 
                new SqlParameter() {ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID}
            };
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
        }

        void ICRUDable<MS14_WeChat_InActivity_LogInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element; an element that is not a Guid or null throws
            // InvalidCastException while ToArray runs, before any SQL executes.
            var ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, pTran);
        }

        /// <summary>
        /// The same conversion as above, without a transaction.
        /// </summary>
        void ICRUDable<MS14_WeChat_InActivity_LogInfo>.Delete(object[] pIDs)
        {
            var ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, null);
        }
        #endregion

        #region
        /// <summary>
        /// Returns the non-deleted rows of the current school, narrowed by the given conditions and
        /// ordered by the given sort. The result is an empty array when nothing matches.
        /// </summary>
        public MS14_WeChat_InActivity_LogInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            var sql = new StringBuilder();
			// The base filter on IsDelete and school comes first; the fragments built by SQLUtil
			// are appended right after it, with nothing in between.
			sql.AppendFormat("select * from [MS14_WeChat_InActivity_Log] where [IsDelete]=0 and [SchoolID]='{0}' ",this.CurrentUserInfo.SchoolID);

			sql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			sql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            
			var entities=new List<MS14_WeChat_InActivity_LogInfo>();
            // The whole result set is read into memory before returning.
            using (var reader = this.SQLHelper.ExecuteReader(sql.ToString()))
            {
                while (reader.Read())
                {
                    MS14_WeChat_InActivity_LogInfo entity;
                    Load(reader, out entity);
                    entities.Add(entity);
                }
            }
            return entities.ToArray();
        }
	    #endregion

        /// <summary>
        /// pCurrentPageIndex counts from zero and pPageSize is the number of rows per page; the
        /// method runs one query for the page rows and a second one for the total count.
        /// </summary>
        public PagedQueryResult<MS14_WeChat_InActivity_LogInfo> PagedQuery(IWhereCondition[] pWhereConditions,
            OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
			var sql = new StringBuilder();
			var countSql = new StringBuilder();
            // ROW_NUMBER over the requested sort numbers the filtered rows so that the outer query
            // can cut out one page.
            sql.Append("select * from (select row_number()over( order by ");
				if (pOrderBys != null && pOrderBys.Length>0)
				{
					foreach(var orderBy in pOrderBys){
						// Each field name is put in brackets with any "]" doubled to "]]", so it
						// is read as one quoted identifier; any direction other than Asc becomes
						// desc.
						sql.AppendFormat(" [{0}] {1},",(orderBy.FieldName ?? string.Empty).Replace("]", "]]"),orderBy.Direction==OrderByDirections.Asc ? "asc" : "desc");
					}
					// Removes the trailing comma after the last sort term.
					sql.Remove(sql.Length-1,1);
				}else{
				    // With no sort given, rows are numbered by TID descending.
				    sql.AppendFormat(" [TID] desc");
				}
            // The row number is exposed as ___rn next to all table columns. Load reads columns by
            // name, so this extra column is ignored.
            sql.AppendFormat(") ___rn,* from [MS14_WeChat_InActivity_Log]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
            // The count query uses the same base filter as the page query, so RowCount counts the
            // same set of rows that is being paged.
            countSql.AppendFormat("select count(1) from [MS14_WeChat_InActivity_Log]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
				// Each condition's expression is appended with "and" to both queries in the same
				// order, so the two queries stay in step. A null array adds no filter.
				if(pWhereConditions!=null)
				{
					foreach(var whereCondition in pWhereConditions)
					{
                        sql.AppendFormat(" and {0}", whereCondition.GetExpression());
                        countSql.AppendFormat(" and {0}", whereCondition.GetExpression());
					}
				}
			 
			 
			 // Keeps ___rn in (size*index, size*(index+1)]. For example, size 10 and index 2 give
			 // ___rn >20 and <=30, which is rows 21 to 30.
			 sql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}",pPageSize*pCurrentPageIndex,pPageSize*(pCurrentPageIndex+1));
			 var result=new PagedQueryResult<MS14_WeChat_InActivity_LogInfo>();
			 var entities=new List<MS14_WeChat_InActivity_LogInfo>();
			 using(var reader = SQLHelper.ExecuteReader(sql.ToString()))
			 {
				while(reader.Read())
				{
					MS14_WeChat_InActivity_LogInfo entity;
					Load(reader,out entity);
					entities.Add(entity); 
				}
			 }
			 result.Entities=entities.ToArray();
			 // The count is read in a separate round trip after the page reader has been disposed.
			 var rowCount=Convert.ToInt32(SQLHelper.ExecuteScalar(countSql.ToString()));
			 result.RowCount=rowCount;
			 int mod;
			 // Page count is rounded up. For example, 25 rows at 10 per page give 2 with remainder
			 // 5, so 3 pages. A pPageSize of 0 makes DivRem throw DivideByZeroException.
			 result.PageCount = Math.DivRem(rowCount, pPageSize, out mod);
			 if(mod>0)
				result.PageCount++;
			 return result;
        }

        #region public MS14_WeChat_InActivity_LogInfo[] QueryByEntity(MS14_WeChat_InActivity_LogInfo pQueryEntity, OrderBy[] pOrderBys)
		/// <summary>
		/// Turns the non-null properties of the sample entity into equality filters and runs Query
		/// with them.
		/// </summary>
		public MS14_WeChat_InActivity_LogInfo[] QueryByEntity(MS14_WeChat_InActivity_LogInfo pQueryEntity, OrderBy[] pOrderBys)
		{
            var whereConditions = GetWhereConditionByEntity(pQueryEntity);

            return this.Query(whereConditions, pOrderBys);
		}

        #endregion

        #region public PagedQueryResult<MS14_WeChat_InActivity_LogInfo> PagedQueryByEntity(MS14_WeChat_InActivity_LogInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		/// <summary>
		/// Same as QueryByEntity, but paged. A sample entity with every property null gives no
		/// extra filters, so the page covers all non-deleted rows of the school.
		/// </summary>
		public PagedQueryResult<MS14_WeChat_InActivity_LogInfo> PagedQueryByEntity(MS14_WeChat_InActivity_LogInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			var whereConditions = GetWhereConditionByEntity(pQueryEntity);
		    return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}

        #endregion

        #region public static IWhereCondition[] GetWhereConditionByEntity(MS14_WeChat_InActivity_LogInfo pQueryEntity)
        /// <summary>
        /// pQueryEntity must not be null, since its properties are read without a check.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS14_WeChat_InActivity_LogInfo pQueryEntity)
        {
            // Each non-null property becomes one EqualsCondition on the column of the same name.
            // SchoolID and IsDelete are not included here, because the query methods add those
            // filters themselves.
            var expressions = new List<EqualsCondition>();
                // A null property is left out, not matched against NULL, so an unset field places
                // no restriction on the results.
                if(pQueryEntity.TID != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "TID", Value = pQueryEntity.TID});
                }
                if(pQueryEntity.CreateDateTime != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
                }
                if(pQueryEntity.CreatePersonID != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
                }
                if(pQueryEntity.LastUpdateDateTime != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
                }
                if(pQueryEntity.LastUpdatePersonID != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
                }
                if(pQueryEntity.ActivityID != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "ActivityID", Value = pQueryEntity.ActivityID});
                }
                if(pQueryEntity.PersonID != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "PersonID", Value = pQueryEntity.PersonID});
                }
                if(pQueryEntity.OpenID != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "OpenID", Value = pQueryEntity.OpenID});
                }
                if(pQueryEntity.WeName != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "WeName", Value = pQueryEntity.WeName});
                }
                if(pQueryEntity.WeImgUrl != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "WeImgUrl", Value = pQueryEntity.WeImgUrl});
                }
                if(pQueryEntity.MicCode != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "MicCode", Value = pQueryEntity.MicCode});
                }
                if(pQueryEntity.UploadImgUrl != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "UploadImgUrl", Value = pQueryEntity.UploadImgUrl});
                }
                if(pQueryEntity.UpLoadName != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "UpLoadName", Value = pQueryEntity.UpLoadName});
                }
                if(pQueryEntity.InTitle != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "InTitle", Value = pQueryEntity.InTitle});
                }
                if(pQueryEntity.AudioUrl != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "AudioUrl", Value = pQueryEntity.AudioUrl});
                }
                if(pQueryEntity.VideoUrl != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "VideoUrl", Value = pQueryEntity.VideoUrl});
                }
                if(pQueryEntity.AudioTime != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "AudioTime", Value = pQueryEntity.AudioTime});
                }
                if(pQueryEntity.PhoneNo != null)
                {
                    expressions.Add(new EqualsCondition() {FieldName = "PhoneNo", Value = pQueryEntity.PhoneNo});
                }
            
            // The array may be empty when every property is null.
            return expressions.ToArray();
        }
		#endregion

        #region public static void Load(IDataReader pReader,out MS14_WeChat_InActivity_LogInfo pInstance)
        /// <summary>
	    /// 根据数据库返回的SqlDataReader实例，生成MS14_WeChat_InActivity_LogInfo实例
	    /// 该方法只适用于单表映射，对于关联类实体，请自定义Load方法。
        /// 对于关联实体，基类中定义的公共Load方法不管用
	    /// </summary>
	    public static void Load(IDataReader pReader,out MS14_WeChat_InActivity_LogInfo pInstance)
        {
             // Creates the entity, attaches a new PersistenceHandle and calls Load on it before
             // any property is filled.
             pInstance = new MS14_WeChat_InActivity_LogInfo();((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
             ((IEntity)pInstance).PersistenceHandle.Load();
            // Each column is read by name, so the result set must contain every column listed
            // here, and its position does not matter. A DBNull value leaves the property at its
            // default.
            if (pReader["TID"] != DBNull.Value)
            {
                    // The casts need the column types to match: TID must come back as a Guid, the
                    // date columns as DateTime and IsDelete as Int32, or the cast throws
                    // InvalidCastException.
                    pInstance.TID = (System.Guid?)pReader["TID"];
            }
            if (pReader["SchoolID"] != DBNull.Value)
            {
                    pInstance.SchoolID = (System.String)pReader["SchoolID"];
            }
            if (pReader["CreateDateTime"] != DBNull.Value)
            {
                    pInstance.CreateDateTime = (System.DateTime?)pReader["CreateDateTime"];
            }
            if (pReader["CreatePersonID"] != DBNull.Value)
            {
                    pInstance.CreatePersonID = (System.String)pReader["CreatePersonID"];
            }
            if (pReader["LastUpdateDateTime"] != DBNull.Value)
            {
                    pInstance.LastUpdateDateTime = (System.DateTime?)pReader["LastUpdateDateTime"];
            }
            if (pReader["LastUpdatePersonID"] != DBNull.Value)
            {
                    pInstance.LastUpdatePersonID = (System.String)pReader["LastUpdatePersonID"];
            }
            if (pReader["IsDelete"] != DBNull.Value)
            {
                    // IsDelete is 0 for active rows and 1 for soft-deleted ones, as written by
                    // Create and the Delete methods.
                    pInstance.IsDelete = (System.Int32?)pReader["IsDelete"];
            }
            if (pReader["ActivityID"] != DBNull.Value)
            {
                    pInstance.ActivityID = (System.String)pReader["ActivityID"];
            }
            if (pReader["PersonID"] != DBNull.Value)
            {
                    pInstance.PersonID = (System.String)pReader["PersonID"];
            }
            if (pReader["OpenID"] != DBNull.Value)
            {
                    pInstance.OpenID = (System.String)pReader["OpenID"];
            }
            if (pReader["WeName"] != DBNull.Value)
            {
                    pInstance.WeName = (System.String)pReader["WeName"];
            }
            if (pReader["WeImgUrl"] != DBNull.Value)
            {
                    pInstance.WeImgUrl = (System.String)pReader["WeImgUrl"];
            }
            if (pReader["MicCode"] != DBNull.Value)
            {
                    pInstance.MicCode = (System.String)pReader["MicCode"];
            }
            if (pReader["UploadImgUrl"] != DBNull.Value)
            {
                    pInstance.UploadImgUrl = (System.String)pReader["UploadImgUrl"];
            }
            if (pReader["UpLoadName"] != DBNull.Value)
            {
                    pInstance.UpLoadName = (System.String)pReader["UpLoadName"];
            }
            if (pReader["InTitle"] != DBNull.Value)
            {
                    pInstance.InTitle = (System.String)pReader["InTitle"];
            }
            if (pReader["AudioUrl"] != DBNull.Value)
            {
                    pInstance.AudioUrl = (System.String)pReader["AudioUrl"];
            }
            if (pReader["VideoUrl"] != DBNull.Value)
            {
                    pInstance.VideoUrl = (System.String)pReader["VideoUrl"];
            }
            if (pReader["AudioTime"] != DBNull.Value)
            {
                    pInstance.AudioTime = (System.String)pReader["AudioTime"];
            }
            if (pReader["PhoneNo"] != DBNull.Value)
            {
                    pInstance.PhoneNo = (System.String)pReader["PhoneNo"];
            }
        }
		#endregion
	}
}
