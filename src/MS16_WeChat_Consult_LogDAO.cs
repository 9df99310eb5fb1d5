/*
 * Maps rows of the MS16_WeChat_Consult_Log table to MS16_WeChat_Consult_LogInfo objects and back,
 * covering insert, lookup by key, listing, full and partial update, soft delete and filtered or
 * paged queries. Each SQL statement it builds carries the current user's SchoolID, either as the
 * inserted value or in the where clause, so one school's calls never read or change another
 * school's rows. Deletes only set IsDelete to 1, and most reads filter on IsDelete=0. Every row
 * read goes through the static Load, and an entity used as a filter is turned into equality
 * conditions by GetWhereConditionByEntity before reaching Query or PagedQuery. Write methods take
 * an optional transaction, and the overloads without one forward null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Utility;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

namespace DALMERO.DAL
{

	/// <summary>
	/// <para>表说明:微网站咨询日志(手机注册,登录).</para>
	///  <para>数据库表: MS16_WeChat_Consult_Log</para>
	/// </summary>
	public class MS16_WeChat_Consult_LogDAO : BaseWSDAO, ICRUDable<MS16_WeChat_Consult_LogInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS16_WeChat_Consult_LogInfo>
	{
        #region Constructor

        /// <summary>
        /// The user info passed to the base is what the methods later read as CurrentUserInfo. Its
        /// SchoolID scopes each statement, and its PersonID fills the create and update audit
        /// columns.
        /// </summary>
        public MS16_WeChat_Consult_LogDAO(DALMERO.Utility.WSUserInfo pUserInfo) : base(pUserInfo) { }

        #endregion Constructor

        #region Create

        /// <summary>
        /// 根据实体插入一条记录
        /// </summary>
        public void Create(MS16_WeChat_Consult_LogInfo pEntity)
        {
            // A null transaction makes the worker overload use the helper's non-transactional
            // ExecuteNonQuery.
            Create(pEntity, null);
        }

        /// <summary>
        /// 根据实体插入一条记录(带事务处理)
        /// </summary>
        public void Create(MS16_WeChat_Consult_LogInfo pEntity, IDbTransaction pTran)
        {
            // The null check comes before any audit stamping, so a null entity throws
            // ArgumentNullException without touching anything else.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // The audit columns are overwritten on the caller's own entity object, so values the
            // caller put in SchoolID, the create and update fields or IsDelete are discarded.
            // After the call the object holds the stamped values. TID is not generated here and is
            // inserted exactly as the caller set it.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // DateTime.Now is read twice, so CreateDateTime and LastUpdateDateTime may differ by a
            // few ticks.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // New rows always start as not deleted, which is what the IsDelete=0 filters in the
            // read methods rely on.
            pEntity.IsDelete = 0;

            // The column list and the values list must name the same 19 columns in the same order.
            // Adding a column means editing both strings, the parameter array and the value
            // assignments below.
            StringBuilder insertSql = new StringBuilder();
            insertSql.Append("insert into [MS16_WeChat_Consult_Log](");
            insertSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ContentID],[openid],[PersonName],[PhoneNo],[Sex],[Birthday],[Remark],[ChannelName],[WeName],[WeImgUrl],[MicCode],[RecommendPersonName])");
            insertSql.Append(" values (");
            insertSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ContentID,@openid,@PersonName,@PhoneNo,@Sex,@Birthday,@Remark,@ChannelName,@WeName,@WeImgUrl,@MicCode,@RecommendPersonName);");

            // Lengths here describe the parameters sent to SQL Server. The values are filled
            // positionally below, so index N must match the Nth parameter declared.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@ContentID", SqlDbType.VarChar,50),
					new SqlParameter("@openid", SqlDbType.VarChar,150),
					new SqlParameter("@PersonName", SqlDbType.VarChar,50),
					new SqlParameter("@PhoneNo", SqlDbType.VarChar,50),
					new SqlParameter("@Sex", SqlDbType.VarChar,50),
					new SqlParameter("@Birthday", SqlDbType.DateTime),
					new SqlParameter("@Remark", SqlDbType.VarChar,1500),
					new SqlParameter("@ChannelName", SqlDbType.VarChar,500),
					new SqlParameter("@WeName", SqlDbType.VarChar,150),
					new SqlParameter("@WeImgUrl", SqlDbType.VarChar,50),
					new SqlParameter("@MicCode", SqlDbType.VarChar,50),
					new SqlParameter("@RecommendPersonName", SqlDbType.VarChar,250)};
            // Index-to-field pairing: for example, parameters[8] is @openid and receives
            // pEntity.openid. Reordering the array without reordering these lines would send
            // values to the wrong columns.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.ContentID;
            parameters[8].Value = pEntity.openid;
            parameters[9].Value = pEntity.PersonName;
            parameters[10].Value = pEntity.PhoneNo;
            parameters[11].Value = pEntity.Sex;
            parameters[12].Value = pEntity.Birthday;
            parameters[13].Value = pEntity.Remark;
            parameters[14].Value = pEntity.ChannelName;
            parameters[15].Value = pEntity.WeName;
            parameters[16].Value = pEntity.WeImgUrl;
            parameters[17].Value = pEntity.MicCode;
            parameters[18].Value = pEntity.RecommendPersonName;

            // The cast to SqlTransaction means any other IDbTransaction implementation throws
            // InvalidCastException here.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, insertSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, insertSql.ToString(), parameters);
            }
        }

        #endregion Create

        #region GetByID

        /// <summary>
        /// 根据ID得到实体
        /// </summary>
        /// <param name="pID">主键属性索引</param>
        /// <returns>当找不到记录时返回null</returns>
        public MS16_WeChat_Consult_LogInfo GetByID(Guid? pID)
        {
            // A null key returns null without querying, the same result as a key that matches no
            // row.
            if (null == pID)
            {
                return null;
            }

            object id = pID;
            StringBuilder builder = new StringBuilder();
            // The lookup also requires IsDelete=0 and the caller's SchoolID. A soft-deleted row,
            // or a row of another school, is reported as not found.
            builder.AppendFormat("select * from [MS16_WeChat_Consult_Log] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id, CurrentUserInfo.SchoolID);

            MS16_WeChat_Consult_LogInfo model = null;

            using (SqlDataReader reader = SQLHelper.ExecuteReader(builder.ToString()))
            {
                // The break after the first Load means only the first matching row is
                // materialised, even if the reader returns more.
                while (reader.Read())
                {
                    Load(reader, out model);
                    break;
                }
            }

            return model;
        }

        /// <summary>
        /// 根据ID得到实体
        /// </summary>
        /// <returns>当找不到记录时返回null</returns>
        MS16_WeChat_Consult_LogInfo ICRUDable<MS16_WeChat_Consult_LogInfo>.GetByID(object pID)
        {
            // The explicit interface form unboxes the object key. A boxed Guid or null works,
            // while any other type throws InvalidCastException.
            Guid? id = (Guid?)pID;
            return GetByID(id);
        }

        #endregion GetByID

        #region GetAll

        /// <summary>
        /// 得到全部实体集合
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已删除</param>
        /// <returns>当找不到记录时返回空集合</returns>
        public MS16_WeChat_Consult_LogInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder builder = new StringBuilder();
            // Even with deleted rows included, the result stays limited to the current school. The
            // 1=1 only fills the place of the IsDelete filter.
            if (pIncludeDeleted)
            {
                builder.AppendFormat("select * from [MS16_WeChat_Consult_Log] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                builder.AppendFormat("select * from [MS16_WeChat_Consult_Log] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }

            // An empty result gives a zero-length array, never null.
            List<MS16_WeChat_Consult_LogInfo> resultList = new List<MS16_WeChat_Consult_LogInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(builder.ToString()))
            {
                while (reader.Read())
                {
                    MS16_WeChat_Consult_LogInfo info;
                    Load(reader, out info);
                    resultList.Add(info);
                }
            }
            return resultList.ToArray();
        }

        /// <summary>
        /// 得到全部实体集合
        /// </summary>
        /// <returns>当找不到记录时返回空集合</returns>
        public MS16_WeChat_Consult_LogInfo[] GetAll()
        {
            // The parameterless form excludes soft-deleted rows.
            return GetAll(false);
        }

        #endregion GetAll

        #region Update

        /// <summary>
        /// 修改微网站咨询日志(手机注册,登录)记录(带事务处理)
        /// </summary>
        public void Update(MS16_WeChat_Consult_LogInfo pEntity, IDbTransaction pTran)
        {
            // As in Create, a null entity throws before its audit fields are stamped.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // SchoolID is reset from the current user and then used only in the where clause.
            // Together with TID, this means the update matches zero rows when the TID belongs to
            // another school.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;


            // Only the update audit columns and the data columns are set. CreateDateTime,
            // CreatePersonID, IsDelete and SchoolID are never changed by this statement. Every
            // listed column is written from the entity, including properties the caller left null.
            StringBuilder updateSql = new StringBuilder();
            updateSql.Append("update [MS16_WeChat_Consult_Log] set ");
            updateSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ContentID]=@ContentID,[openid]=@openid,[PersonName]=@PersonName,[PhoneNo]=@PhoneNo,[Sex]=@Sex,[Birthday]=@Birthday,[Remark]=@Remark,[ChannelName]=@ChannelName,[WeName]=@WeName,[WeImgUrl]=@WeImgUrl,[MicCode]=@MicCode,[RecommendPersonName]=@RecommendPersonName");
            updateSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Here the key parameters come last, @TID at index 14 and @SchoolID at index 15,
            // matching the assignments below.
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@ContentID", SqlDbType.VarChar,50),
					new SqlParameter("@openid", SqlDbType.VarChar,150),
					new SqlParameter("@PersonName", SqlDbType.VarChar,50),
					new SqlParameter("@PhoneNo", SqlDbType.VarChar,50),
					new SqlParameter("@Sex", SqlDbType.VarChar,50),
					new SqlParameter("@Birthday", SqlDbType.DateTime),
					new SqlParameter("@Remark", SqlDbType.VarChar,1500),
					new SqlParameter("@ChannelName", SqlDbType.VarChar,500),
					new SqlParameter("@WeName", SqlDbType.VarChar,150),
					new SqlParameter("@WeImgUrl", SqlDbType.VarChar,50),
					new SqlParameter("@MicCode", SqlDbType.VarChar,50),
					new SqlParameter("@RecommendPersonName", SqlDbType.VarChar,250),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.ContentID;
            parameters[3].Value = pEntity.openid;
            parameters[4].Value = pEntity.PersonName;
            parameters[5].Value = pEntity.PhoneNo;
            parameters[6].Value = pEntity.Sex;
            parameters[7].Value = pEntity.Birthday;
            parameters[8].Value = pEntity.Remark;
            parameters[9].Value = pEntity.ChannelName;
            parameters[10].Value = pEntity.WeName;
            parameters[11].Value = pEntity.WeImgUrl;
            parameters[12].Value = pEntity.MicCode;
            parameters[13].Value = pEntity.RecommendPersonName;
            parameters[14].Value = pEntity.TID;
            parameters[15].Value = pEntity.SchoolID;

            // Same transaction rule as Create: a non-null transaction must be a SqlTransaction.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, updateSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, updateSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 修改微网站咨询日志(手机注册,登录)记录
        /// </summary>
        public void Update(MS16_WeChat_Consult_LogInfo pEntity)
        {
            // Forwards without a transaction.
            Update(pEntity, null);
        }

		/// <summary>
		/// 修改指定实体数据非Null属性到数据库(带事务处理)
		/// </summary>
		public void UpdateNotNull(MS16_WeChat_Consult_LogInfo pEntity,  IDbTransaction pTran)
		{
			// Null entities are rejected before any stamping or SQL building.
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
            // Because LastUpdateDateTime and LastUpdatePersonID are stamped here, the checks below
            // always see them set when the current user supplies a PersonID. The partial update
            // therefore still refreshes the audit columns.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            // isFirst remains true only if no property added a "column=@param," fragment.
            bool isFirst = true;
			// Each non-null property appends its own assignment and parameter. The SQL and the
			// parameter list grow in step, and a null property leaves its column as it is in the
			// database.
			List<SqlParameter> paramList = new List<SqlParameter>();
			StringBuilder updateSql = new StringBuilder();
			updateSql.Append("update [MS16_WeChat_Consult_Log] set ");
            // For example, if only PhoneNo is set by the caller, the set clause becomes
            // "[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PhoneNo]=@PhoneNo,"
            // before the trailing comma is removed.
            if (pEntity.LastUpdateDateTime != null)
            {
                updateSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter para = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                para.Value = pEntity.LastUpdateDateTime;
                paramList.Add(para);
                isFirst = false;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                updateSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter para = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                para.Value = pEntity.LastUpdatePersonID;
                paramList.Add(para);
                isFirst = false;
            }
            if (pEntity.ContentID != null)
            {
                updateSql.Append("[ContentID]=@ContentID,");
                SqlParameter para = new SqlParameter("@ContentID", SqlDbType.VarChar,50);
                para.Value = pEntity.ContentID;
                paramList.Add(para);
                isFirst = false;
            }
            if (pEntity.openid != null)
            {
                updateSql.Append("[openid]=@openid,");
                SqlParameter para = new SqlParameter("@openid", SqlDbType.VarChar,150);
                para.Value = pEntity.openid;
                paramList.Add(para);
                isFirst = false;
            }
            if (pEntity.PersonName != null)
            {
                updateSql.Append("[PersonName]=@PersonName,");
                SqlParameter para = new SqlParameter("@PersonName", SqlDbType.VarChar,50);
                para.Value = pEntity.PersonName;
                paramList.Add(para);
                isFirst = false;
            }
            if (pEntity.PhoneNo != null)
            {
                updateSql.Append("[PhoneNo]=@PhoneNo,");
                SqlParameter para = new SqlParameter("@PhoneNo", SqlDbType.VarChar,50);
                para.Value = pEntity.PhoneNo;
                paramList.Add(para);
                isFirst = false;
            }
            if (pEntity.Sex != null)
            {
                updateSql.Append("[Sex]=@Sex,");
                SqlParameter para = new SqlParameter("@Sex", SqlDbType.VarChar,50);
                para.Value = pEntity.Sex;
                paramList.Add(para);
                isFirst = false;
            }
            // Birthday follows the same rule: null keeps the stored value, so this method cannot
            // clear a column to NULL.
            if (pEntity.Birthday != null)
            {
                updateSql.Append("[Birthday]=@Birthday,");
                SqlParameter para = new SqlParameter("@Birthday", SqlDbType.DateTime);
                para.Value = pEntity.Birthday;
                paramList.Add(para);
                isFirst = false;
            }
            if (pEntity.Remark != null)
            {
                updateSql.Append("[Remark]=@Remark,");
                SqlParameter para = new SqlParameter("@Remark", SqlDbType.VarChar,1500);
                para.Value = pEntity.Remark;
                paramList.Add(para);
                isFirst = false;
            }
            if (pEntity.ChannelName != null)
            {
                updateSql.Append("[ChannelName]=@ChannelName,");
                SqlParameter para = new SqlParameter("@ChannelName", SqlDbType.VarChar,500);
                para.Value = pEntity.ChannelName;
                paramList.Add(para);
                isFirst = false;
            }
            if (pEntity.WeName != null)
            {
                updateSql.Append("[WeName]=@WeName,");
                SqlParameter para = new SqlParameter("@WeName", SqlDbType.VarChar,150);
                para.Value = pEntity.WeName;
                paramList.Add(para);
                isFirst = false;
            }
            if (pEntity.WeImgUrl != null)
            {
                updateSql.Append("[WeImgUrl]=@WeImgUrl,");
                SqlParameter para = new SqlParameter("@WeImgUrl", SqlDbType.VarChar,50);
                para.Value = pEntity.WeImgUrl;
                paramList.Add(para);
                isFirst = false;
            }
            if (pEntity.MicCode != null)
            {
                updateSql.Append("[MicCode]=@MicCode,");
                SqlParameter para = new SqlParameter("@MicCode", SqlDbType.VarChar,50);
                para.Value = pEntity.MicCode;
                paramList.Add(para);
                isFirst = false;
            }
            if (pEntity.RecommendPersonName != null)
            {
                updateSql.Append("[RecommendPersonName]=@RecommendPersonName,");
                SqlParameter para = new SqlParameter("@RecommendPersonName", SqlDbType.VarChar,250);
                para.Value = pEntity.RecommendPersonName;
                paramList.Add(para);
                isFirst = false;
            }
			// Returning here skips the database call entirely rather than sending an update with
			// an empty set clause.
			if (isFirst) return;
			// Each fragment ends with a comma, so the last character is dropped before the where
			// clause is appended.
			updateSql.Remove(updateSql.Length-1, 1);
			updateSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// The key parameters are added after the set parameters. Their order in the list does
			// not matter because SqlClient binds by name.
			SqlParameter last = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			last.Value = pEntity.TID;
			paramList.Add(last);
			SqlParameter school = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
			// Unlike Update, the school here comes straight from the current user, with null
			// replaced by an empty string.
			school.Value = CurrentUserInfo.SchoolID ?? string.Empty;
			paramList.Add(school);

			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, updateSql.ToString(), paramList.ToArray());
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, updateSql.ToString(), paramList.ToArray());
			}
		}

		/// <summary>
		/// 修改指定实体数据非Null属性到数据库
		/// </summary>
		public void UpdateNotNull(MS16_WeChat_Consult_LogInfo pEntity)
		{
			UpdateNotNull( pEntity, null);
		}
		#endregion Update

		#region Delete

		/// <summary>
		/// 根据微网站咨询日志(手机注册,登录)实体删除一条微网站咨询日志(手机注册,登录)记录
		/// </summary>
		public void Delete(MS16_WeChat_Consult_LogInfo pEntity)
		{
			// Delegates to the transactional overload, which validates the entity and its key.
			Delete(pEntity, null);
		}


		/// <summary>
		/// 根据微网站咨询日志(手机注册,登录)实体删除一条微网站咨询日志(手机注册,登录)记录(带事务处理)
		/// </summary>
		public void Delete(MS16_WeChat_Consult_LogInfo pEntity, IDbTransaction pTran)
		{
			// Two failure modes are separated: a null entity raises ArgumentNullException, and an
			// entity without a TID raises ArgumentException. Both happen before any SQL.
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
            if (!pEntity.TID.HasValue)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

            // The actual work is the soft delete by key below.
            Delete(pEntity.TID, pTran);
		}

        /// <summary>
        /// 根据ID删除一条微网站咨询日志(手机注册,登录)记录(带事务处理)
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null key is silently ignored here, unlike the entity overload above, which throws
            // for a missing TID.
            if (null == pID)
            {
                return;
            }

            StringBuilder deleteSql = new StringBuilder();
            // The "delete" is a soft delete. It stamps LastUpdateDateTime with the database
            // server's getdate() rather than the application's DateTime.Now, and sets IsDelete to
            // 1. The row stays in the table but disappears from the IsDelete=0 reads.
            deleteSql.AppendFormat("update [MS16_WeChat_Consult_Log] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Parameters are named, so their order in this array is free. @LastUpdatePersonID is
            // typed NVarChar here, while the insert and update methods use VarChar for the same
            // column.
            SqlParameter[] parameters = {
                                            new SqlParameter{ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                                            new SqlParameter{ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
                                            new SqlParameter{ParameterName="@TID",SqlDbType=System.Data.SqlDbType.UniqueIdentifier ,Size=16,Value=pID}
                                        };

            // A non-null transaction must be a SqlTransaction.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, deleteSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, deleteSql.ToString(), parameters);
            }
        }

		/// <summary>
        /// 根据对象ID删除记录
        /// </summary>
        void ICRUDable<MS16_WeChat_Consult_LogInfo>.Delete(object pID, IDbTransaction pTran) 
        {
            // Unboxes to Guid?, so null becomes a no-op delete and a non-Guid object throws
            // InvalidCastException.
            Guid? id = (Guid?)pID;
            Delete(id, pTran);
        }

		/// <summary>
		/// 根据微网站咨询日志(手机注册,登录)实体删除多条微网站咨询日志(手机注册,登录)记录(带事务处理)
		/// </summary>
		public void Delete(MS16_WeChat_Consult_LogInfo[] pEntities, IDbTransaction pTran)
		{
            // All keys are collected before anything is deleted. A null element anywhere in the
            // array throws, so no row is changed for that call. A null array itself fails when
            // Length is read.
            Guid?[] ids = new Guid?[pEntities.Length];
			for (int i=0;i< pEntities.Length;i++)
			{
                if (null == pEntities[i])
                {
                    throw new ArgumentNullException("pEntity");
                }
                // An entity whose TID is null still contributes a null entry to the key array.
                ids[i] = pEntities[i].TID;
			}
            // The whole batch becomes one update statement through the key-array overload.
            Delete(ids, pTran);
		}

		/// <summary>
		/// 根据微网站咨询日志(手机注册,登录)实体删除多条微网站咨询日志(手机注册,登录)记录
		/// </summary>
		public void Delete(MS16_WeChat_Consult_LogInfo[] pEntities)
		{
			// Forwards without a transaction.
			Delete(pEntities, null);
		}

		/// <summary>
		/// 根据微网站咨询日志(手机注册,登录)ID删除多条微网站咨询日志(手机注册,登录)记录
		/// </summary>
		public void Delete(Guid?[] pIDs)
		{
			// Forwards without a transaction.
			Delete(pIDs, null);
		}

		/// <summary>
        /// 根据ID删除多条微网站咨询日志(手机注册,登录)记录(带事务处理)
		/// </summary>
		public void Delete(Guid?[] pIDs, IDbTransaction pTran)
		{
			// A null or empty key array is a no-op, which also keeps the IN list below from being
			// empty.
			if (pIDs == null || pIDs.Length == 0)
			{
				return;
			}
			StringBuilder builder = new StringBuilder();
			// Each key is written as a quoted literal followed by a comma. For keys a and b, the
			// builder holds "'a','b',".
			foreach (Guid? id in pIDs)
			{
                builder.AppendFormat("'{0}',", id.ToString());
			}
            StringBuilder deleteSql = new StringBuilder();
            // Substring drops the final comma, giving "in ('a','b')". All listed rows are
            // soft-deleted in a single statement, still limited to the current school.
            deleteSql.Append("update [MS16_WeChat_Consult_Log] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + builder.ToString().Substring(0, builder.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");


            // Only the audit person and the school are parameters. The keys are already inside the
            // SQL text.
            SqlParameter[] parameters = {
                                            new SqlParameter{ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                                            new SqlParameter{ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}
                                        };

			// A non-null transaction must be a SqlTransaction.
			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, deleteSql.ToString(), parameters);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, deleteSql.ToString(),parameters);
			}
		}
        /// <summary>
        /// 根据ID删除多条微网站咨询日志(手机注册,登录)记录(带事务处理)
        /// </summary>
        void ICRUDable<MS16_WeChat_Consult_LogInfo>.Delete(object[] pIDs, IDbTransaction pTran) 
        {
            // Cast<Guid?> runs when ToArray enumerates it. Each element must be a boxed Guid or
            // null, or InvalidCastException is thrown before any SQL runs.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, pTran);
        }
        /// <summary>
        /// 根据ID删除多条微网站咨询日志(手机注册,登录)记录
        /// </summary>
        void ICRUDable<MS16_WeChat_Consult_LogInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above, with no transaction.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, null);
        }
		#endregion Delete

        #region Query

        /// <summary>
        /// 使用给定的查询条件查询微网站咨询日志(手机注册,登录)实体集合
        /// </summary>
        /// <returns>当找不到记录时返回空集合</returns>
        public MS16_WeChat_Consult_LogInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder builder = new StringBuilder();
            // The base filter always holds: not deleted and the current school. The trailing space
            // lets the generated where and order fragments be appended directly.
            builder.AppendFormat("select * from [MS16_WeChat_Consult_Log] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            //添加查询条件
            builder.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            //添加排序
            builder.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            // No matches yields an empty array.
            List<MS16_WeChat_Consult_LogInfo> resultList = new List<MS16_WeChat_Consult_LogInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(builder.ToString()))
            {
                while (reader.Read())
                {
                    MS16_WeChat_Consult_LogInfo info;
                    Load(reader, out info);
                    resultList.Add(info);
                }
            }
            return resultList.ToArray();
        }

        /// <summary>
        /// 使用给定的查询条件分页查询微网站咨询日志(手机注册,登录)实体集合
        /// </summary>
        /// <returns>当找不到记录时返回空集合</returns>
        public PagedQueryResult<MS16_WeChat_Consult_LogInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {

            // Three builders are needed: the row query, a count query with the same filters, and
            // the order expression used in row_number().
            StringBuilder builder = new StringBuilder();
            StringBuilder orderSb = new StringBuilder();
            StringBuilder cntSb = new StringBuilder();
            //拼查询条件部分
            builder.AppendFormat("select * from [MS16_WeChat_Consult_Log]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            // The count uses the same base filter and receives the same conditions, so RowCount
            // matches the set being paged.
            cntSb.AppendFormat("select count(1) from [MS16_WeChat_Consult_Log]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            // Each condition is prefixed with " and ", so all conditions must hold together. A
            // null array adds no filter.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition item in pWhereConditions)
                {
                    builder.AppendFormat(" and {0}", item.GetExpression());
                    cntSb.AppendFormat(" and {0}", item.GetExpression());
                }
            }

            // Each sort field is wrapped in brackets, with "]" doubled. A null field name becomes
            // "[]".
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy sort in pOrderBys)
                {
                    orderSb.AppendFormat("[{0}] {1},", (sort.FieldName ?? string.Empty).Replace("]", "]]"), sort.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Drops the comma after the last sort column.
                orderSb.Remove(orderSb.Length - 1, 1);
            }
            else
            {
                // Without an explicit order, rows are numbered by TID descending, so paging still
                // has a fixed order.
                orderSb.AppendFormat("[TID] desc");
            }

            // Only the first eight characters, the leading "select *", are rewritten. This wraps
            // the filtered query in a row_number() subquery whose ___rn column numbers rows from 1
            // in the chosen order.
            builder.Replace("select *", "select * from (select row_number() over(order by " + orderSb + ") as ___rn,*", 0, 8);
            // Page indexes start at zero. With pPageSize 20 and pCurrentPageIndex 2, the filter is
            // ___rn > 40 and ___rn <= 60, which returns rows 41 to 60.
            builder.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS16_WeChat_Consult_LogInfo> resultList = new PagedQueryResult<MS16_WeChat_Consult_LogInfo>();
            List<MS16_WeChat_Consult_LogInfo> result = new List<MS16_WeChat_Consult_LogInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(builder.ToString()))
            {
                while (reader.Read())
                {
                    MS16_WeChat_Consult_LogInfo info;
                    Load(reader, out info);
                    result.Add(info);
                }
            }
            // Entities holds only the requested page. An index past the end gives an empty array,
            // while RowCount and PageCount are still filled in.
            resultList.Entities = result.ToArray();


            // The count runs as a separate statement after the page is read, so rows changed in
            // between can make the two disagree.
            int rowCnt = Convert.ToInt32(SQLHelper.ExecuteScalar(cntSb.ToString()));
            resultList.RowCount = rowCnt;
            int remainder = 0;
            // PageCount is a rounded-up division. For example, 45 rows with pPageSize 20 gives
            // quotient 2 and remainder 5, so 3 pages. A pPageSize of zero makes DivRem throw
            // DivideByZeroException after the page query has already run.
            resultList.PageCount = Math.DivRem(rowCnt, pPageSize, out remainder);
            if (remainder > 0)
            {
                resultList.PageCount++;
            }

            return resultList;
        }

        /// <summary>
        /// 使用给定的实体作为动态条件查询实体集,查询条件是"与"的关系(and).
        /// 给定的实体仅取其属性不为NULL的
        /// </summary>
        /// <param name="pQueryEntity">查询条件实体</param>
        /// <returns>当找不到记录时返回空集合</returns>
        public MS16_WeChat_Consult_LogInfo[] QueryByEntity(MS16_WeChat_Consult_LogInfo pQueryEntity, OrderBy[] pOrderBys)
        {
             // Properties that are null on the query entity add no condition. An entity with
             // nothing set therefore lists all undeleted rows of the school in the requested
             // order.
             IWhereCondition[] conditions= GetWhereConditionByEntity(pQueryEntity);
            return Query(conditions, pOrderBys);
        }

        /// <summary>
        /// 使用给定的实体作为动态条件查询
        /// 实体集,查询条件是"与"的关系(and).给定的实体仅取其属性
        /// 不为NULL的将其作为条件属性及取值,分页返回结果
        /// </summary>
        /// <param name="pQueryEntity">查询条件实体</param>
        /// <returns>当找不到记录时返回空集合</returns>
        public PagedQueryResult<MS16_WeChat_Consult_LogInfo> PagedQueryByEntity(MS16_WeChat_Consult_LogInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
             // Same mapping as QueryByEntity, with paging. Page size and index follow the
             // PagedQuery rules above.
             IWhereCondition[] conditions= GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(conditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        #endregion Query

		#region Util
 
		/// <summary>
		/// 把实体转为查询条件
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(MS16_WeChat_Consult_LogInfo pQueryEntity)
		{
			// Each non-null property becomes one equality condition named after its column.
			// SchoolID and IsDelete are not mapped because the query methods add those filters
			// themselves. A null query entity throws NullReferenceException at the first property
			// read.
			List<EqualsCondition> conditions = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                // For example, an entity with only TID and PhoneNo set produces two conditions,
                // which PagedQuery joins with "and".
                conditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.ContentID != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "ContentID", Value = pQueryEntity.ContentID });
            }
            if (pQueryEntity.openid != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "openid", Value = pQueryEntity.openid });
            }
            if (pQueryEntity.PersonName != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "PersonName", Value = pQueryEntity.PersonName });
            }
            if (pQueryEntity.PhoneNo != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "PhoneNo", Value = pQueryEntity.PhoneNo });
            }
            if (pQueryEntity.Sex != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "Sex", Value = pQueryEntity.Sex });
            }
            if (pQueryEntity.Birthday != null)
            {
                // Equality on Birthday and the other DateTime columns only matches rows with
                // exactly the same stored value.
                conditions.Add(new EqualsCondition() { FieldName = "Birthday", Value = pQueryEntity.Birthday });
            }
            if (pQueryEntity.Remark != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });
            }
            if (pQueryEntity.ChannelName != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "ChannelName", Value = pQueryEntity.ChannelName });
            }
            if (pQueryEntity.WeName != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "WeName", Value = pQueryEntity.WeName });
            }
            if (pQueryEntity.WeImgUrl != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "WeImgUrl", Value = pQueryEntity.WeImgUrl });
            }
            if (pQueryEntity.MicCode != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "MicCode", Value = pQueryEntity.MicCode });
            }
            if (pQueryEntity.RecommendPersonName != null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "RecommendPersonName", Value = pQueryEntity.RecommendPersonName });
            }
            // The result is never null. It is empty when no property is set.
            return conditions.ToArray();
		}
		
		
        /// <summary>
        /// 从DataReader载入实体
        /// </summary>
        public static void Load(IDataReader pReader, out MS16_WeChat_Consult_LogInfo pInstance)
        {
            // A fresh entity is built for every row. Its PersistenceHandle is created and has Load
            // called on it before any field is copied.
            pInstance = new MS16_WeChat_Consult_LogInfo();
            pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();
			// Each column is read by name. A column missing from the result set makes the reader's
			// indexer throw, and a DBNull column leaves that property at its default value.
			if (pReader["TID"] != DBNull.Value)
			{
				// The casts expect the exact CLR types SqlClient returns: uniqueidentifier as
				// Guid, varchar as string, datetime as DateTime, int as int. A different column
				// type throws InvalidCastException.
				pInstance.TID = (Guid)pReader["TID"];
			}
			if (pReader["SchoolID"] != DBNull.Value)
			{
				pInstance.SchoolID = (string)pReader["SchoolID"];
			}
			if (pReader["CreateDateTime"] != DBNull.Value)
			{
				pInstance.CreateDateTime = (DateTime)pReader["CreateDateTime"];
			}
			if (pReader["CreatePersonID"] != DBNull.Value)
			{
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			}
			if (pReader["LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (DateTime)pReader["LastUpdateDateTime"];
			}
			if (pReader["LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			}
			if (pReader["IsDelete"] != DBNull.Value)
			{
				// IsDelete must be an int column. For example, a bit column would come back as
				// bool and fail this cast.
				pInstance.IsDelete = (int)pReader["IsDelete"];
			}
			if (pReader["ContentID"] != DBNull.Value)
			{
				pInstance.ContentID = (string)pReader["ContentID"];
			}
			if (pReader["openid"] != DBNull.Value)
			{
				pInstance.openid = (string)pReader["openid"];
			}
			if (pReader["PersonName"] != DBNull.Value)
			{
				pInstance.PersonName = (string)pReader["PersonName"];
			}
			if (pReader["PhoneNo"] != DBNull.Value)
			{
				pInstance.PhoneNo = (string)pReader["PhoneNo"];
			}
			if (pReader["Sex"] != DBNull.Value)
			{
				pInstance.Sex = (string)pReader["Sex"];
			}
			if (pReader["Birthday"] != DBNull.Value)
			{
				pInstance.Birthday = (DateTime)pReader["Birthday"];
			}
			if (pReader["Remark"] != DBNull.Value)
			{
				pInstance.Remark = (string)pReader["Remark"];
			}
			if (pReader["ChannelName"] != DBNull.Value)
			{
				pInstance.ChannelName = (string)pReader["ChannelName"];
			}
			if (pReader["WeName"] != DBNull.Value)
			{
				pInstance.WeName = (string)pReader["WeName"];
			}
			if (pReader["WeImgUrl"] != DBNull.Value)
			{
				pInstance.WeImgUrl = (string)pReader["WeImgUrl"];
			}
			if (pReader["MicCode"] != DBNull.Value)
			{
				pInstance.MicCode = (string)pReader["MicCode"];
			}
			if (pReader["RecommendPersonName"] != DBNull.Value)
			{
				// RecommendPersonName is the last mapped column. A new table column is ignored
				// until a matching read is added here and in the other column lists.
				pInstance.RecommendPersonName = (string)pReader["RecommendPersonName"];
			}
        }

		#endregion Util

	}
}
