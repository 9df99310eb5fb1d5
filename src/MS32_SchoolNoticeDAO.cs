/*
 * Reads and writes rows of the MS32_SchoolNotice table for the current user's school and maps each
 * row to and from MS32_SchoolNoticeInfo. Reads filter on the SchoolID in CurrentUserInfo, and all
 * of them except GetAll(true) also require IsDelete=0. Writes either stamp that SchoolID or match
 * on it. Deletes are logical: they set IsDelete to 1 and keep the row. Every reader row passes
 * through Load, and the query-by-entity methods turn non-null properties into equality conditions
 * for Query or PagedQuery. Each write has an overload that takes an IDbTransaction, which is
 * passed on as a SqlTransaction; passing null runs the command on its own.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Entity;
using DALMERO.Utility;
using System.Text;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
    /// <summary>
    /// MS32_SchoolNotice的数据访问实现
    /// </summary>
    public class MS32_SchoolNoticeDAO : BaseWSDAO, ICRUDable<MS32_SchoolNoticeInfo>, IQueryable<MS32_SchoolNoticeInfo>
	{
        #region Constructors
        /// <summary>
        /// pUserInfo is handed to BaseWSDAO, and every method below reads the school and person
        /// identity through this.CurrentUserInfo. One instance therefore serves one user's school
        /// only.
        /// </summary>
        public MS32_SchoolNoticeDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        #endregion


        #region ICRUDable Members

        /// <summary>
        /// 创建一个MS32_SchoolNoticeInfo实体到数据库中
        /// </summary>
        /// <param name="pEntity">MS32_SchoolNoticeInfo实体</param>
        public void Create(MS32_SchoolNoticeInfo pEntity)
        {
            // 调用第二个具有相同参数的重载方法
            Create(pEntity, null);
        }

        /// <summary>
        /// 创建一个MS32_SchoolNoticeInfo实体到数据库中
        /// </summary>
        /// <param name="pEntity">MS32_SchoolNoticeInfo实体</param>
        /// <param name="pTran">IDbTransaction</param>
        public void Create(MS32_SchoolNoticeInfo pEntity, System.Data.IDbTransaction pTran)
        {
            // A null entity is rejected before any field is stamped, so the caller's object is
            // left untouched in that case.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            

            // Whatever SchoolID, audit values or IsDelete the caller set are overwritten here. An
            // inserted notice therefore always belongs to the current school and starts as not
            // deleted, and these stamped values remain on pEntity after the call.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;

            // DateTime.Now is read twice, so CreateDateTime and LastUpdateDateTime can differ by a
            // few ticks.
            pEntity.CreateDateTime = System.DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;

            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;
            string commandText = @"insert into [MS32_SchoolNotice](";
            commandText += @"[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[Title],[MainContent],[ParentID],[type],[Remark])";
            commandText += @" values (";
            commandText += @"@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@Title,@MainContent,@ParentID,@type,@Remark);";

            // Array positions must match the index assignments below, from @TID at 0 to @Remark at
            // 12. Adding a column means extending the column list, the values list, this array and
            // the assignments together.
            SqlParameter[] parameters = new[] {            
			new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
			new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
			new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
			new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
			new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
			new SqlParameter("@IsDelete",SqlDbType.Int,4),
			new SqlParameter("@PersonID",SqlDbType.VarChar,50),
			new SqlParameter("@Title",SqlDbType.VarChar,500),
			new SqlParameter("@MainContent",SqlDbType.Text),
			new SqlParameter("@ParentID",SqlDbType.VarChar,50),
			new SqlParameter("@type",SqlDbType.VarChar,50),
			new SqlParameter("@Remark",SqlDbType.VarChar,250)};
            // TID is not generated here; the key already on pEntity is inserted as it stands.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.PersonID;
            parameters[8].Value = pEntity.Title;
            parameters[9].Value = pEntity.MainContent;
            parameters[10].Value = pEntity.ParentID;
            parameters[11].Value = pEntity.type;
            parameters[12].Value = pEntity.Remark;

            // A non-null transaction is cast to SqlTransaction, so any other IDbTransaction type
            // throws InvalidCastException. The same pattern holds in every write method below.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, commandText, parameters);
            }
            else
            {
                // With no transaction the insert runs as its own command through SQLHelper.
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, commandText, parameters);
            }
                 	
        }

        /// <summary>
        /// 根据主键查找MS32_SchoolNoticeInfo实体
        /// </summary>
        /// <param name="pID">MS32_SchoolNoticeInfo的TID</param>
        /// <returns>MS32_SchoolNoticeInfo实体或null</returns>
        public MS32_SchoolNoticeInfo GetByID(Guid? pID)
        {
            // A null key returns null without touching the database.
            if (pID == null)
            {
                return null;
            }
            string ID = pID.ToString();
            StringBuilder commandText = new StringBuilder();
            // The query also requires IsDelete=0 and the current SchoolID. A logically deleted
            // notice, or one from another school, therefore yields null just like a missing key.
            commandText.AppendFormat("select * from [MS32_SchoolNotice] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", ID, this.CurrentUserInfo.SchoolID);
            MS32_SchoolNoticeInfo instance = null;
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(commandText.ToString()))
            {
                // Only the first row is mapped; the break stops there even if several rows match.
                while (reader.Read())
                {
                    Load(reader, out instance);
                    break;
                }
            }
            return instance;
        }
        /// <summary>
        /// Interface entry point: the cast unboxes a Guid or accepts null, and any other argument
        /// type throws InvalidCastException.
        /// </summary>
        MS32_SchoolNoticeInfo ICRUDable<MS32_SchoolNoticeInfo>.GetByID(object pID)
        {
            Guid? newpID = (Guid?)pID;
            return GetByID(newpID);
        }


        /// <summary>
        /// 获取指定MS32_SchoolNoticeInfo所有实体
        /// </summary>
        /// <param name="pIncludeDeleted">
        /// true 包括在结果中
        /// false 不包括在结果中
        /// </param>
        /// <returns>所有MS32_SchoolNoticeInfo实体或空集合</returns>
        public MS32_SchoolNoticeInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder commandText = new StringBuilder();
            // The 1=1 placeholder gives this branch the same shape as the other one but drops the
            // IsDelete filter. Both branches still restrict rows to the current school.
            if (pIncludeDeleted == true)
            {
                commandText.AppendFormat("select * from [MS32_SchoolNotice] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            else
            {
                commandText.AppendFormat("select * from [MS32_SchoolNotice] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            // No ORDER BY is given, so row order is whatever the server returns. An empty result
            // becomes an empty array, never null.
            List<MS32_SchoolNoticeInfo> instances = new List<MS32_SchoolNoticeInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(commandText.ToString()))
            {
                while (reader.Read())
                {
                    MS32_SchoolNoticeInfo instance = null;
                    Load(reader, out instance);
                    instances.Add(instance);
                }
            }
            return instances.ToArray();
        }

        /// <summary>
        /// 获取指定MS32_SchoolNoticeInfo所有实体
        /// <para>查询范围不包括已经逻辑删除的记录</para>
        /// </summary>
        /// <returns>所有MS32_SchoolNoticeInfo实体或空集合</returns>
        public MS32_SchoolNoticeInfo[] GetAll()
        {
            // The parameterless form always excludes logically deleted rows.
            return GetAll(false);            
        }

        /// <summary>
        /// 修改MS32_SchoolNoticeInfo实体到数据库中
        /// </summary>
        /// <param name="pEntity">MS32_SchoolNoticeInfo实体</param>
        public void Update(MS32_SchoolNoticeInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // Every column in the SET list below takes its value from pEntity, whether or not the
            // caller set it. CreateDateTime, CreatePersonID, IsDelete and SchoolID are never
            // changed by this method. Use UpdateNotNull to change only the properties that are
            // set.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
                        pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            StringBuilder commandText = new StringBuilder();
            commandText.Append(@"update [MS32_SchoolNotice] set ");
            commandText.Append(@"[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[Title]=@Title,[MainContent]=@MainContent,[ParentID]=@ParentID,[type]=@type,[Remark]=@Remark");
            // Matching on both TID and SchoolID means a key from another school updates nothing.
            // The affected-row count is not read, so a missing row passes silently.
            commandText.Append(@" where [TID]=@TID and [SchoolID]=@SchoolID;");
            
            // The order is the two audit fields, the six content columns, then @TID and @SchoolID,
            // matching indexes 0 to 9 assigned below.
            SqlParameter[] parameters = new[]{
			new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
			new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
			new SqlParameter("@PersonID",SqlDbType.VarChar,50),
			new SqlParameter("@Title",SqlDbType.VarChar,500),
			new SqlParameter("@MainContent",SqlDbType.Text),
			new SqlParameter("@ParentID",SqlDbType.VarChar,50),
			new SqlParameter("@type",SqlDbType.VarChar,50),
			new SqlParameter("@Remark",SqlDbType.VarChar,250),
			new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.PersonID;
            parameters[3].Value = pEntity.Title;
            parameters[4].Value = pEntity.MainContent;
            parameters[5].Value = pEntity.ParentID;
            parameters[6].Value = pEntity.type;
            parameters[7].Value = pEntity.Remark;
            parameters[8].Value = pEntity.TID;
            // SchoolID was just copied from CurrentUserInfo; a null there is sent as DBNull, and
            // an equality against NULL matches no row.
            parameters[9].Value = (object)pEntity.SchoolID ?? DBNull.Value;

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, commandText.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, commandText.ToString(), parameters);
            }
            
        }

        /// <summary>
        /// 修改MS32_SchoolNoticeInfo实体到数据库中
        /// </summary>
        /// <param name="pEntity">MS32_SchoolNoticeInfo实体</param>
        public void Update(MS32_SchoolNoticeInfo pEntity)
        {
            // Runs the full update without a caller transaction.
            Update(pEntity, null);
        }

                /// <summary>
        /// 更新制定对象不为null的属性到数据库中
        /// </summary>
        /// <param name="pEntity">MS32_SchoolNoticeInfo的实体，不能为null</param>
        public void UpdateNotNull(MS32_SchoolNoticeInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
                        
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
                        pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // mark records whether at least one SET clause was appended. Each clause ends with a
            // comma, which is trimmed once all checks are done.
            bool mark = false;
            List<SqlParameter> parameters = new List<SqlParameter>();
            StringBuilder commandText = new StringBuilder();
            commandText.Append(@"update [MS32_SchoolNotice] set ");
            // Each block appends a SET clause and its parameter only when the property is
            // non-null, so a null property keeps that column's stored value. For example, an
            // entity with only Title set, plus the stamped audit fields, gives SET
            // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[Title]=@Title.
            if (pEntity.LastUpdateDateTime != null)
            {
                commandText.Append(@"[LastUpdateDateTime]=@LastUpdateDateTime,");

                SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                parameter.Value = pEntity.LastUpdateDateTime;
                parameters.Add(parameter);

                mark = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                commandText.Append(@"[LastUpdatePersonID]=@LastUpdatePersonID,");

                SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.LastUpdatePersonID;
                parameters.Add(parameter);

                mark = true;
            }
            if (pEntity.PersonID != null)
            {
                commandText.Append(@"[PersonID]=@PersonID,");

                SqlParameter parameter = new SqlParameter("@PersonID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.PersonID;
                parameters.Add(parameter);

                mark = true;
            }
            if (pEntity.Title != null)
            {
                commandText.Append(@"[Title]=@Title,");

                SqlParameter parameter = new SqlParameter("@Title", SqlDbType.VarChar, 500);
                parameter.Value = pEntity.Title;
                parameters.Add(parameter);

                mark = true;
            }
            if (pEntity.MainContent != null)
            {
                commandText.Append(@"[MainContent]=@MainContent,");

                SqlParameter parameter = new SqlParameter("@MainContent", SqlDbType.Text);
                parameter.Value = pEntity.MainContent;
                parameters.Add(parameter);

                mark = true;
            }
            if (pEntity.ParentID != null)
            {
                commandText.Append(@"[ParentID]=@ParentID,");

                SqlParameter parameter = new SqlParameter("@ParentID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.ParentID;
                parameters.Add(parameter);

                mark = true;
            }
            if (pEntity.type != null)
            {
                commandText.Append(@"[type]=@type,");

                SqlParameter parameter = new SqlParameter("@type", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.type;
                parameters.Add(parameter);

                mark = true;
            }
            if (pEntity.Remark != null)
            {
                commandText.Append(@"[Remark]=@Remark,");

                SqlParameter parameter = new SqlParameter("@Remark", SqlDbType.VarChar, 250);
                parameter.Value = pEntity.Remark;
                parameters.Add(parameter);

                mark = true;
            }
			// When no column qualifies, the method returns without sending any command.
			if (!mark)
			{
				return;
			}
            //去掉多余的逗号
            commandText.Remove(commandText.Length - 1, 1);
            // The key and school parameters are appended after the SET parameters; SqlClient binds
            // parameters by name, so their position in the list does not matter.
            commandText.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            SqlParameter nameParameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            nameParameter.Value = pEntity.TID;
            parameters.Add(nameParameter);

            SqlParameter schoolParameter = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // The school filter reads CurrentUserInfo directly, which holds the same value just
            // stamped on pEntity.
            schoolParameter.Value = (object)this.CurrentUserInfo.SchoolID ?? DBNull.Value;
            parameters.Add(schoolParameter);

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, commandText.ToString(), parameters.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, commandText.ToString(), parameters.ToArray());
            }         
        }

        /// <summary>
        /// 更新制定对象不为null的属性到数据库中
        /// </summary>
        /// <param name="pEntity">MS32_SchoolNoticeInfo的实体，不能为null</param>
        public void UpdateNotNull(MS32_SchoolNoticeInfo pEntity)
        {
            // Runs the partial update without a caller transaction.
            UpdateNotNull(pEntity, null);            
        }

		/// <summary>
		/// 删除MS32_SchoolNoticeInfo实体(逻辑删除)
		/// </summary>
		/// <param name="pEntity">MS32_SchoolNoticeInfo实体</param>
		public void Delete(MS32_SchoolNoticeInfo pEntity)
		{
			// Forwards to the transactional overload with no transaction.
			Delete(pEntity, null);
		}
		/// <summary>
		/// 删除MS32_SchoolNoticeInfo实体(逻辑删除)
		/// </summary>
		/// <param name="pEntity">MS32_SchoolNoticeInfo实体</param>
        /// <param name="pTran">IDbTransaction</param>
		public void Delete(MS32_SchoolNoticeInfo pEntity, System.Data.IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
            // Unlike the key overload, which silently ignores a null key, this overload treats a
            // missing TID as a caller error.
            if (pEntity.TID == null)
            {
            	throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            Delete(pEntity.TID, pTran);
		}

        /// <summary>
        /// 根据主键删除指定的MS32_SchoolNoticeInfo实体(逻辑删除)
        /// </summary>
        /// <param name="pID">MS32_SchoolNoticeInfo的TID</param>
        /// <param name="pTran">IDbTransaction</param>
        public void Delete(System.Nullable<System.Guid> pID, System.Data.IDbTransaction pTran)
        {
            // A null key returns without running anything.
            if (pID == null)
            {
            	return;
            }
            StringBuilder commandText = new StringBuilder();
			// The row is kept and flagged IsDelete=1, and LastUpdatePersonID records who deleted
			// it. The timestamp comes from the server's getdate() rather than the application
			// clock used by Create and Update.
			commandText.AppendFormat(@"update [MS32_SchoolNotice] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");            

			// Parameters are named, so their order in this array does not affect binding.
			SqlParameter[] parameters = new[] { 
				new SqlParameter() {
					ParameterName = "@LastUpdatePersonID", 
					SqlDbType = SqlDbType.NVarChar, 
					Size = 50, 
					Value = this.CurrentUserInfo.PersonID
				},                
				new SqlParameter() {
					ParameterName = "@SchoolID", 
					SqlDbType = SqlDbType.VarChar, 
					Size = 50, 
					Value = this.CurrentUserInfo.SchoolID
				},                
				new SqlParameter() {
					ParameterName = "@TID", 
					SqlDbType = SqlDbType.UniqueIdentifier, 
					Size = 16, 
					Value = pID
				}
			};

            if (pTran!=null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, commandText.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, commandText.ToString(), parameters);
            } 
        }
        /// <summary>
        /// Interface entry point: the object is unboxed to Guid? as in GetByID, and a null key ends
        /// in the silent no-op above.
        /// </summary>
        void ICRUDable<MS32_SchoolNoticeInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
        {
            Guid? id = (Guid?)pID;
            Delete(id, pTran);
        }

        /// <summary>
        /// 根据主键删除指定的多个MS32_SchoolNoticeInfo实体(逻辑删除)
        /// </summary>
        /// <param name="pEntities">MS32_SchoolNoticeInfo的TIDs</param>
        /// <param name="pTran">IDbTransaction</param>
        public void Delete(DALMERO.Entity.MS32_SchoolNoticeInfo[] pEntities, System.Data.IDbTransaction pTran)
        {
            // TIDs are collected in array order. A null element throws ArgumentNullException
            // before any command runs.
            System.Nullable<System.Guid>[] pIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
            	if (pEntities[i] == null)
            	{
            		throw new ArgumentNullException("pEntity");
            	}
                pIDs[i] = pEntities[i].TID;
            }
            Delete(pIDs, pTran);
        }

        /// <summary>
        /// 删除MS32_SchoolNoticeInfo实体(逻辑删除)
        /// </summary>
        /// <param name="pEntities">MS32_SchoolNoticeInfo实体</param>
        public void Delete(MS32_SchoolNoticeInfo[] pEntities)
        {
            // Forwards to the transactional overload with no transaction.
            Delete(pEntities, null);
        }

        /// <summary>
        /// 根据实体主键删除MS32_SchoolNoticeInfo实体
        /// </summary>
        /// <param name="pIDs">MS32_SchoolNoticeInfo的TIDs</param>
        public void Delete(System.Nullable<System.Guid>[] pIDs)
        {
            // Forwards to the transactional overload with no transaction.
            Delete(pIDs, null);
        }

        /// <summary>
        /// 根据实体主键删除MS32_SchoolNoticeInfo实体(逻辑删除)
        /// </summary>
        /// <param name="pIDs">MS32_SchoolNoticeInfo的TIDs</param>
        /// <param name="pTran">IDbTransaction</param>
        public void Delete(System.Nullable<System.Guid>[] pIDs, System.Data.IDbTransaction pTran)
        {
            // A null or empty key array does nothing.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            // Keys are quoted and comma-joined, and the trailing comma is cut off below. Two keys
            // a and b give 'a','b' in the IN list, so all keys are flagged by one UPDATE.
            StringBuilder idStr = new StringBuilder();
            foreach (Guid? id in pIDs)
            {
                idStr.AppendFormat("'{0}',", id.ToString());
            }
            StringBuilder commandText = new StringBuilder();
			commandText.Append(@"update [MS32_SchoolNotice] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ");
			// The IN list picks the given keys, and the SchoolID condition leaves keys belonging
			// to other schools untouched.
			commandText.Append(" where [TID] in (" + idStr.ToString().Substring(0, idStr.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters = new[] { 
				new SqlParameter() { 
					ParameterName = "@LastUpdatePersonID", 
					SqlDbType = SqlDbType.NVarChar, 
					Size = 50, 
					Value = this.CurrentUserInfo.PersonID 
				}, 
				new SqlParameter() { 
					ParameterName = "@SchoolID", 
					SqlDbType = SqlDbType.VarChar, 
					Size = 50, 
					Value = this.CurrentUserInfo.SchoolID 
				} 
			};
			
			if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, commandText.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, commandText.ToString(), parameters);
            }
        }

        void ICRUDable<MS32_SchoolNoticeInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
        {
            // Enumerable.Cast<Guid?> unboxes each element; an element of any other type throws
            // InvalidCastException while ToArray enumerates.
            Guid?[] ids = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Guid?>(pIDs));
            Delete(ids, pTran);
        }

        void ICRUDable<MS32_SchoolNoticeInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above, then the delete runs without a caller transaction.
            Guid?[] ids = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Guid?>(pIDs));
            Delete(ids, null);
        }



        #endregion

        #region IQueryable Members
        /// <summary>
        /// 按照指定条件返回对应的结果集
        /// </summary>
        /// <param name="pWhereConditions">组合的查询条件或者为null</param>
        /// <param name="pOrderBys">排序依据或者为null</param>
        /// <returns>满足条件的结果集，如果为空集合，则返回的结果集为空数组</returns>
        public MS32_SchoolNoticeInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder commandText = new StringBuilder();
            // The base filter (not deleted, current school) is always present. Whatever
            // SQLUtil.GenerateWhereSentence and GenerateOrderBySentence return is appended after
            // it as is, so their output has to fit in that position.
            commandText.AppendFormat("select * from [MS32_SchoolNotice] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
            commandText.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            commandText.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            // Each reader row becomes one entity through Load; no matches gives an empty array.
            List<MS32_SchoolNoticeInfo> instances = new List<MS32_SchoolNoticeInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(commandText.ToString()))
            {
                while (reader.Read())
                {
                    MS32_SchoolNoticeInfo instance = null;
                    Load(reader, out instance);
                    instances.Add(instance);
                }
            }
            return instances.ToArray();
        }


        /// <summary>
        /// 分页查询
        /// <para>警告：如果指定了排序依据，则排序列必须唯一，否则可能会取得重复的记录。</para>
        /// </summary>
        /// <param name="pWhereConditions">组合的查询条件</param>
        /// <param name="pOrderBys">排序依据，可以为空，如果为空，则默认按照主键进行倒序排序</param>
        /// <param name="pPageSize">每页的大小</param>
        /// <param name="pCurrentPageIndex">当前页的索引，从0开始计数</param>
        /// <returns>满足条件的结果集，如果为空集合，则返回的结果集为空数组</returns>
        public PagedQueryResult<MS32_SchoolNoticeInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder commandText = new StringBuilder();
            StringBuilder whereCommandText = new StringBuilder();
            StringBuilder orderByText = new StringBuilder();
            // Each OrderBy becomes a bracketed column plus a direction, with any ] in the name
            // doubled so it stays inside the brackets. A field named a]b becomes [a]]b] asc, a
            // null FieldName becomes [], and any direction other than Asc becomes desc.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy item in pOrderBys)
                {
                    orderByText.AppendFormat("[{0}] {1},", (item.FieldName ?? string.Empty).Replace("]", "]]"), item.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Drops the comma left after the last sort column.
                orderByText.Remove(orderByText.Length - 1, 1);
            }
            else
            {
                // Without a sort order, rows are numbered by TID descending. row_number needs an
                // ORDER BY, and windows are only stable when that order is unique, as the summary
                // warns.
                orderByText.Append("[TID] desc");
            }
            // The inner query numbers every matching row as ___rn, and the outer part added below
            // keeps one window of those numbers. In the format string, {0} is the school and {1}
            // is the ordering.
            commandText.AppendFormat("select * from (select row_number() over(order by {1}) as ___rn,* from [MS32_SchoolNotice]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID, orderByText.ToString());
            // A separate count query repeats the same base filter, so RowCount covers every
            // matching row rather than just this page.
            whereCommandText.AppendFormat("select count(1) from [MS32_SchoolNotice]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                // Each condition is joined with and to both queries, keeping the page and the
                // count filtered identically.
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    commandText.AppendFormat(" and {0}", condition.GetExpression());
                    whereCommandText.AppendFormat(" and {0}", condition.GetExpression());
                }
            }
            // The window is (size*index, size*(index+1)]. With page size 10 and index 2 that is
            // ___rn 21 to 30, the third page, because indexes start at 0. An index past the last
            // page returns no rows.
            commandText.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS32_SchoolNoticeInfo> result = new PagedQueryResult<MS32_SchoolNoticeInfo>();
            List<MS32_SchoolNoticeInfo> instances = new List<MS32_SchoolNoticeInfo>();
            // The page is fully read and the reader disposed before the count query runs.
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(commandText.ToString()))
            {
                while (reader.Read())
                {
                    MS32_SchoolNoticeInfo instance = null;
                    Load(reader, out instance);
                    instances.Add(instance);
                }
            }
            result.Entities = instances.ToArray();
            // ExecuteScalar returns the count(1) value, converted to int for RowCount.
            int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(whereCommandText.ToString()));
            result.RowCount = rowCount;
            int lastPageSize = 0;
            // PageCount is the number of full pages, plus one if rows remain. For example, 25 rows
            // at size 10 give 2 remainder 5, so 3 pages. A page size of 0 makes Math.DivRem throw
            // DivideByZeroException after the page query has already run.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out lastPageSize);
            //处理最后一页
            if (lastPageSize > 0)
            {
                result.PageCount++;
            }
            return result;
        }


        /// <summary>
        /// 根据指定的实体查询比较属性进行精确匹配查询
        /// </summary>
        /// <param name="pQueryEntity">MS32_SchoolNoticeInfo的查询实体</param>
        /// <param name="pOrderBys">排序依据,允许为null</param>
        /// <returns>符合条件的MS32_SchoolNoticeInfo实体集合，如果不存在，则返回空数组</returns>
        public MS32_SchoolNoticeInfo[] QueryByEntity(MS32_SchoolNoticeInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // The non-null properties become equality conditions, and Query adds the deleted and
            // school filters itself.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(whereConditions, pOrderBys);
        }

		

		
		/// <summary>
        /// 根据指定的查询实体分页查询满足条件的MS32_SchoolNoticeInfo实体集合
        /// </summary>
        /// <param name="pQueryEntity">MS32_SchoolNoticeInfo的查询实体</param>
        /// <param name="pOrderBys">排序依据,允许为null</param>
        /// <param name="pPageSize">每页的大小</param>
        /// <param name="pCurrentPageIndex">当前页的索引，从0开始计数</param> 
        /// <returns>符合条件的MS32_SchoolNoticeInfo实体集合，如果不存在，则返回空数组</returns>       
        public PagedQueryResult<MS32_SchoolNoticeInfo> PagedQueryByEntity(MS32_SchoolNoticeInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same condition building as QueryByEntity, but handed to PagedQuery with the paging
            // arguments unchanged.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 通用的根据实体查询条件构造方法
        /// </summary>
        /// <param name="pQueryEntity">实体查询对象</param>
        /// <returns>可读的where表达示</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(MS32_SchoolNoticeInfo pQueryEntity)
        {
            // Every non-null property except SchoolID and IsDelete becomes an equality condition;
            // those two are already fixed by Query and PagedQuery. With all properties null the
            // array is empty, and PagedQuery then filters on the base conditions only. A null
            // pQueryEntity throws NullReferenceException at the first property access.
            List<EqualsCondition> listWhereConditions = new List<EqualsCondition>();
			if (pQueryEntity.TID != null)
			{
				listWhereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID});
			}
			if (pQueryEntity.CreateDateTime != null)
			{
				listWhereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
			}
			if (pQueryEntity.CreatePersonID != null)
			{
				listWhereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
			}
			if (pQueryEntity.LastUpdateDateTime != null)
			{
				listWhereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
			}
			if (pQueryEntity.LastUpdatePersonID != null)
			{
				listWhereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
			}
			if (pQueryEntity.PersonID != null)
			{
				listWhereConditions.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID});
			}
			if (pQueryEntity.Title != null)
			{
				listWhereConditions.Add(new EqualsCondition() { FieldName = "Title", Value = pQueryEntity.Title});
			}
			if (pQueryEntity.MainContent != null)
			{
				listWhereConditions.Add(new EqualsCondition() { FieldName = "MainContent", Value = pQueryEntity.MainContent});
			}
			if (pQueryEntity.ParentID != null)
			{
				listWhereConditions.Add(new EqualsCondition() { FieldName = "ParentID", Value = pQueryEntity.ParentID});
			}
			if (pQueryEntity.type != null)
			{
				listWhereConditions.Add(new EqualsCondition() { FieldName = "type", Value = pQueryEntity.type});
			}
			if (pQueryEntity.Remark != null)
			{
				listWhereConditions.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark});
			}
            return listWhereConditions.ToArray();
        }

        #endregion

        #region Internal Methods
        /// <summary>
        /// 通用的加载方法 - 从DataReader里面读取数据
        /// </summary>
        /// <param name="pReader">SqlDataReader</param>
        /// <param name="pInstance">MS32_SchoolNoticeInfo实例</param>
        public static void Load(IDataReader pReader, out MS32_SchoolNoticeInfo pInstance)
        {
            // A fresh instance is created for each row, so entities returned by one call never
            // share state.
            pInstance = new MS32_SchoolNoticeInfo();
            pInstance.PersistenceHandle = new PersistenceHandle();
            pInstance.PersistenceHandle.Load();
			// Columns are read by name, and select * in every caller supplies all of them. A
			// DBNull column leaves the property unset on the new instance.
			if (pReader["TID"] != DBNull.Value)
			{
				// The casts unbox directly, so each column's stored type must match:
				// uniqueidentifier, datetime, int or character data. A mismatch throws
				// InvalidCastException.
				pInstance.TID = (Guid?)pReader["TID"];
			}
			if (pReader["SchoolID"] != DBNull.Value)
			{
				pInstance.SchoolID = (System.String)pReader["SchoolID"];
			}
			if (pReader["CreateDateTime"] != DBNull.Value)
			{
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			}
			if (pReader["CreatePersonID"] != DBNull.Value)
			{
				pInstance.CreatePersonID = (System.String)pReader["CreatePersonID"];
			}
			if (pReader["LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			}
			if (pReader["LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (System.String)pReader["LastUpdatePersonID"];
			}
			if (pReader["IsDelete"] != DBNull.Value)
			{
				// IsDelete unboxes to Int32?, so the column has to hold int values for this read
				// to succeed.
				pInstance.IsDelete = (Int32?)pReader["IsDelete"];
			}
			if (pReader["PersonID"] != DBNull.Value)
			{
				pInstance.PersonID = (System.String)pReader["PersonID"];
			}
			if (pReader["Title"] != DBNull.Value)
			{
				pInstance.Title = (System.String)pReader["Title"];
			}
			if (pReader["MainContent"] != DBNull.Value)
			{
				pInstance.MainContent = (System.String)pReader["MainContent"];
			}
			if (pReader["ParentID"] != DBNull.Value)
			{
				pInstance.ParentID = (System.String)pReader["ParentID"];
			}
			if (pReader["type"] != DBNull.Value)
			{
				pInstance.type = (System.String)pReader["type"];
			}
			if (pReader["Remark"] != DBNull.Value)
			{
				pInstance.Remark = (System.String)pReader["Remark"];
			}
        }
        #endregion
    }
}
