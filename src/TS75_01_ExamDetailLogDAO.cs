/*
 * Reads and writes rows of the [TS75_01_ExamDetailLog] table as TS75_01_ExamDetailLogInfo
 * entities. Every read, update and delete is limited to the current user's SchoolID, and deletes
 * only set IsDelete to 1 rather than removing rows. Each overload without a transaction passes
 * null to its transactional twin, which then runs the command either on the given SqlTransaction
 * or on its own. Every read path turns rows into entities through the shared static Load, and the
 * entity-based queries build equality conditions from non-null properties before reusing Query and
 * PagedQuery. A custom section also reads question rows of [TS72_01_ExamDetail] and soft-deletes
 * an attempt's answer rows together with their child rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.DAL.Base;
using DALMERO.Utility;

namespace DALMERO.DAL
{	
	/// <summary>
	///TS75_01_ExamDetailLogDAO数据访问。
	///表 [TS75_01_ExamDetailLog-答题明细表日志]。
	/// </summary>
	public class TS75_01_ExamDetailLogDAO : BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS75_01_ExamDetailLogInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS75_01_ExamDetailLogInfo>
	{
		/// <summary>
		/// pUserInfo is handed to the base class; the methods below read SchoolID and PersonID from
		/// CurrentUserInfo to stamp and scope every row they touch.
		/// </summary>
		public TS75_01_ExamDetailLogDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        { }
		
		/// <summary>
		/// Runs the insert with no transaction by passing null, which makes the transactional
		/// overload call SQLHelper without one.
		/// </summary>
		public void Create(TS75_01_ExamDetailLogInfo pEntity)
        {
           this.Create(pEntity,null);
        }

        /// <summary>
        /// 创建TS75_01_ExamDetailLog数据(带数据库事务)
        /// </summary>
        /// <param name="pEntity">待创建的实体</param>
        /// <param name="pTran">指定的事务</param>
        public void Create(TS75_01_ExamDetailLogInfo pEntity, IDbTransaction pTran)
        {
            // Checked first so that a null entity fails before any system field is written or any
            // SQL is built.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            #region 设置系统字段

            // These system fields overwrite whatever the caller put in them, so the stored row
            // always takes the current user's school and person and the current local time; TID is
            // not set here and must already be on the entity.
            pEntity.SchoolID=CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime=DateTime.Now;
            pEntity.CreatePersonID=CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime=DateTime.Now;
            pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
            // New rows start as not deleted; every read filters on IsDelete=0, so a row inserted
            // with another value would never be found.
            pEntity.IsDelete=0;
            #endregion

            #region 生成SQL

            // The column list and the values list must stay in the same order, and sqlParams below
            // is filled by index in that same order, so adding a column means editing all three
            // places together.
            StringBuilder sbCreateSQL = new StringBuilder();
            sbCreateSQL.Append("insert into [TS75_01_ExamDetailLog](");
            sbCreateSQL.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[LogID],[ExamID],[ExamingTime],[TestScore],[TalkScore],[Integral])");
            sbCreateSQL.Append(" values (");
            sbCreateSQL.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@LogID,@ExamID,@ExamingTime,@TestScore,@TalkScore,@Integral);");

            SqlParameter[] sqlParams ={new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
                  new SqlParameter("@SchoolID",SqlDbType.VarChar,50),new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),new SqlParameter("@IsDelete",SqlDbType.Int,4),new SqlParameter("@LogID",SqlDbType.VarChar,50),new SqlParameter("@ExamID",SqlDbType.VarChar,50),new SqlParameter("@ExamingTime",SqlDbType.Int,4),new SqlParameter("@TestScore",SqlDbType.Int,4),new SqlParameter("@TalkScore",SqlDbType.Int,4),new SqlParameter("@Integral",SqlDbType.Int,4)};
            
            // Index 0 is @TID and index 12 is @Integral; each assignment depends on the order in
            // which the parameters were created above.
            sqlParams[0].Value=pEntity.TID;
            sqlParams[1].Value=pEntity.SchoolID;
            sqlParams[2].Value=pEntity.CreateDateTime;
            sqlParams[3].Value=pEntity.CreatePersonID;
            sqlParams[4].Value=pEntity.LastUpdateDateTime;
            sqlParams[5].Value=pEntity.LastUpdatePersonID;
            sqlParams[6].Value=pEntity.IsDelete;
            sqlParams[7].Value=pEntity.LogID;
            sqlParams[8].Value=pEntity.ExamID;
            sqlParams[9].Value=pEntity.ExamingTime;
            sqlParams[10].Value=pEntity.TestScore;
            sqlParams[11].Value=pEntity.TalkScore;
            sqlParams[12].Value=pEntity.Integral;
          
            #endregion

            // A non-null transaction is cast to SqlTransaction, so passing any other
            // IDbTransaction implementation throws InvalidCastException before the command runs.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbCreateSQL.ToString(), sqlParams);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbCreateSQL.ToString(), sqlParams);
            }
        }

        /// <summary>
        /// 根据ID获取TS75_01_ExamDetailLog数据
        /// </summary>
        /// <param name="pID">ID</param>
        /// <returns>TS75_01_ExamDetailLog数据实体</returns>
        public TS75_01_ExamDetailLogInfo GetByID(Guid? pID)
        {
            // A null key returns null at once and never reaches the database, the same as a key
            // with no matching row.
            if (pID == null)
            {
                return null;
            }
            string keyValue = pID.ToString();

            StringBuilder sbSql = new StringBuilder();
            // Soft-deleted rows and rows of other schools are excluded, so a TID that exists but
            // belongs to another school also yields null.
            sbSql.AppendFormat("select * from [TS75_01_ExamDetailLog] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",keyValue,CurrentUserInfo.SchoolID);

            TS75_01_ExamDetailLogInfo pInstance=null;
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                // Only the first row is read; TID is the lookup key, so at most one row is
                // expected.
                if (reader.Read())
                {
                    Load(reader, out pInstance);
                }
            }

            // Null when the reader had no row, otherwise the entity built by Load.
            return pInstance;
        }

        /// <summary>
        /// 根据ID获取TS75_01_ExamDetailLog数据
        /// </summary>
        /// <param name="pID">ID</param>
        /// <returns>TS75_01_ExamDetailLog数据实体</returns>
        TS75_01_ExamDetailLogInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS75_01_ExamDetailLogInfo>.GetByID(Object pID)
        {
            // The explicit interface takes an object: a boxed Guid or null unboxes to Guid?, while
            // any other type (for example a string holding a GUID) throws InvalidCastException.
            Guid? pval;
            pval = (Guid?)(pID);
            return GetByID(pval);
        }

        /// <summary>
        /// 获取全部TS75_01_ExamDetailLog数据
        /// </summary>
        /// <returns>TS75_01_ExamDetailLog数据集合</returns>
        public TS75_01_ExamDetailLogInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder sbSql = new StringBuilder();

            // True keeps soft-deleted rows in the result ("1=1" only keeps the same WHERE shape);
            // both branches still limit rows to the current school.
            if (pIncludeDeleted)
            {
                sbSql.AppendFormat("select * from [TS75_01_ExamDetailLog] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                sbSql.AppendFormat("select * from [TS75_01_ExamDetailLog] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            
            List<TS75_01_ExamDetailLogInfo> pInstances = new List<TS75_01_ExamDetailLogInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    TS75_01_ExamDetailLogInfo pInstance;
                    Load(reader, out pInstance);
                    pInstances.Add(pInstance);
                }
            }

            // An empty table gives an empty array, never null.
            return pInstances.ToArray();
        }

        /// <summary>
        /// 获取没有删除的全部TS75_01_ExamDetailLog数据
        /// </summary>
        /// <returns>TS75_01_ExamDetailLog数据集合</returns>
        public TS75_01_ExamDetailLogInfo[] GetAll()
        {
            // The parameterless form hides soft-deleted rows.
            return this.GetAll(false);
        }

        /// <summary>
        /// Writes all eight data columns from the entity whether or not they hold values, unlike
        /// UpdateNotNull; CreateDateTime, CreatePersonID and IsDelete are left untouched, so this
        /// cannot restore a soft-deleted row.
        /// </summary>
        public void Update(TS75_01_ExamDetailLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            #region 设置系统字段

            // SchoolID is forced to the current school before it is used in the WHERE clause, so
            // an entity carrying another school's ID can only match rows of the current school.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            #endregion

            #region 生成SQL

            StringBuilder sbUpdateSQL = new StringBuilder();
            sbUpdateSQL.Append("update [TS75_01_ExamDetailLog] set ");
            // The column order here sets the parameter indexes 0 to 7 used below; @TID and
            // @SchoolID come last at 8 and 9.
            sbUpdateSQL.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[LogID]=@LogID,[ExamID]=@ExamID,[ExamingTime]=@ExamingTime,[TestScore]=@TestScore,[TalkScore]=@TalkScore,[Integral]=@Integral");
            // The row is matched by TID and school only; no check is made on how many rows
            // changed, so a missing TID updates nothing without an error.
            sbUpdateSQL.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            SqlParameter[] sqlParams ={
                                new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),new SqlParameter("@LogID",SqlDbType.VarChar,50),new SqlParameter("@ExamID",SqlDbType.VarChar,50),new SqlParameter("@ExamingTime",SqlDbType.Int,4),new SqlParameter("@TestScore",SqlDbType.Int,4),new SqlParameter("@TalkScore",SqlDbType.Int,4),new SqlParameter("@Integral",SqlDbType.Int,4),
                                      new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
                                      new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
            
            // Each index pairs with the parameter in the same position of sqlParams, for example
            // index 4 is @ExamingTime.
            sqlParams[0].Value=pEntity.LastUpdateDateTime;
            sqlParams[1].Value=pEntity.LastUpdatePersonID;
            sqlParams[2].Value=pEntity.LogID;
            sqlParams[3].Value=pEntity.ExamID;
            sqlParams[4].Value=pEntity.ExamingTime;
            sqlParams[5].Value=pEntity.TestScore;
            sqlParams[6].Value=pEntity.TalkScore;
            sqlParams[7].Value=pEntity.Integral;
            sqlParams[8].Value=pEntity.TID;
            sqlParams[9].Value=pEntity.SchoolID;
            #endregion

            // Same transaction rule as Create: a non-null pTran must be a SqlTransaction.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbUpdateSQL.ToString(), sqlParams);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbUpdateSQL.ToString(), sqlParams);
            }
        }
        
        /// <summary>
        /// 更新TS75_01_ExamDetailLog数据
        /// </summary>
        /// <param name="pEntity">待创建的实体 </param>
		public void Update(TS75_01_ExamDetailLogInfo pEntity)
		{
			// Forwards with a null transaction so the update runs on its own.
			this.Update(pEntity,null);
		}

		/// <summary>
        /// 更新TS75_01_ExamDetailLog数据(带数据库事务)
        /// </summary>
        /// <param name="pEntity">待创建的实体</param>
		/// <param name="pTran">指定的事务</param>
        public void UpdateNotNull(TS75_01_ExamDetailLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            #region 设置系统字段

            // As in Update, the system fields are stamped before the SQL is built, so
            // LastUpdateDateTime and LastUpdatePersonID are set by the time the checks below run.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            #endregion

            #region 生成SQL

            // existColumn records whether any SET clause was added; paramList grows in step with
            // the SET clauses, so each appended column has exactly one parameter.
            bool existColumn = false;
            List<SqlParameter> paramList = new List<SqlParameter>();
            StringBuilder sbUpdateSQL = new StringBuilder();
            // Each SET clause ends with a comma, and the last comma is removed after all checks;
            // since LastUpdateDateTime was just set to DateTime.Now it is non-null here, so this
            // first clause is added on every call that gets this far.
            sbUpdateSQL.Append("update [TS75_01_ExamDetailLog] set ");		if (pEntity.LastUpdateDateTime!=null)
                {
                    sbUpdateSQL.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");

                    SqlParameter paramLastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                    paramLastUpdateDateTime.Value = (Object)pEntity.LastUpdateDateTime;
                    paramList.Add(paramLastUpdateDateTime);
            
		            existColumn=true;
                }

			// LastUpdatePersonID comes from CurrentUserInfo.PersonID, so it is written only when
			// that value is not null.
			if (pEntity.LastUpdatePersonID!=null)
                {
                    sbUpdateSQL.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");

                    SqlParameter paramLastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                    paramLastUpdatePersonID.Value = (Object)pEntity.LastUpdatePersonID;
                    paramList.Add(paramLastUpdatePersonID);
            
		            existColumn=true;
                }

			// From here on, a null property means "leave the column as it is": for example, an
			// entity with only TestScore=80 set produces SET [LastUpdateDateTime]=...,
			// [LastUpdatePersonID]=..., [TestScore]=@TestScore.
			if (pEntity.LogID!=null)
                {
                    sbUpdateSQL.Append("[LogID]=@LogID,");

                    SqlParameter paramLogID = new SqlParameter("@LogID", SqlDbType.VarChar, 50);
                    paramLogID.Value = (Object)pEntity.LogID;
                    paramList.Add(paramLogID);
            
		            existColumn=true;
                }

			if (pEntity.ExamID!=null)
                {
                    sbUpdateSQL.Append("[ExamID]=@ExamID,");

                    SqlParameter paramExamID = new SqlParameter("@ExamID", SqlDbType.VarChar, 50);
                    paramExamID.Value = (Object)pEntity.ExamID;
                    paramList.Add(paramExamID);
            
		            existColumn=true;
                }

			// ExamingTime, TestScore, TalkScore and Integral are tested against null, so a value
			// of 0 is still written.
			if (pEntity.ExamingTime!=null)
                {
                    sbUpdateSQL.Append("[ExamingTime]=@ExamingTime,");

                    SqlParameter paramExamingTime = new SqlParameter("@ExamingTime", SqlDbType.Int, 4);
                    paramExamingTime.Value = (Object)pEntity.ExamingTime;
                    paramList.Add(paramExamingTime);
            
		            existColumn=true;
                }

			if (pEntity.TestScore!=null)
                {
                    sbUpdateSQL.Append("[TestScore]=@TestScore,");

                    SqlParameter paramTestScore = new SqlParameter("@TestScore", SqlDbType.Int, 4);
                    paramTestScore.Value = (Object)pEntity.TestScore;
                    paramList.Add(paramTestScore);
            
		            existColumn=true;
                }

			if (pEntity.TalkScore!=null)
                {
                    sbUpdateSQL.Append("[TalkScore]=@TalkScore,");

                    SqlParameter paramTalkScore = new SqlParameter("@TalkScore", SqlDbType.Int, 4);
                    paramTalkScore.Value = (Object)pEntity.TalkScore;
                    paramList.Add(paramTalkScore);
            
		            existColumn=true;
                }

			if (pEntity.Integral!=null)
                {
                    sbUpdateSQL.Append("[Integral]=@Integral,");

                    SqlParameter paramIntegral = new SqlParameter("@Integral", SqlDbType.Int, 4);
                    paramIntegral.Value = (Object)pEntity.Integral;
                    paramList.Add(paramIntegral);
            
		            existColumn=true;
                }

			// If no column was added the method returns without touching the database.
			if (existColumn==false)
            {
                return;
            }
            else
            {
                // Drops the trailing comma of the last SET clause, for example
                // "[TestScore]=@TestScore," becomes "[TestScore]=@TestScore".
                sbUpdateSQL.Remove(sbUpdateSQL.Length - 1, 1);
            }

			// Unlike Update, the school is written into the SQL text rather than passed as a
			// parameter; the row is still matched on TID and the current school.
			sbUpdateSQL.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';",CurrentUserInfo.SchoolID);


			// @TID is added after the SET parameters; a null TID is sent as a null value, and the
			// WHERE clause then matches no row.
			SqlParameter paramTID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
                    paramTID.Value = (Object)pEntity.TID;
                    paramList.Add(paramTID);
			#endregion

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbUpdateSQL.ToString(), paramList.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbUpdateSQL.ToString(), paramList.ToArray());
            }
        }

		/// <summary>
        /// 更新TS75_01_ExamDetailLog数据,空字段不会更新
        /// </summary>
        /// <param name="pEntity">待创建的实体 </param>
		public void UpdateNotNull(TS75_01_ExamDetailLogInfo pEntity)
		{
			// Forwards with a null transaction.
			this.UpdateNotNull(pEntity,null);
		}

		 /// <summary>
        /// 更新TS75_01_ExamDetailLog数据
        /// 将IsDelete字段设置为1，不做物理删除。
        /// </summary>
        /// <param name="pEntity">待创建的实体 </param>
        public void Delete(TS75_01_ExamDetailLogInfo pEntity)
        {
           // Soft-deletes one entity without a transaction.
           this.Delete(pEntity,null);
        }

		 /// <summary>
        /// 更新TS75_01_ExamDetailLog数据(带数据库事务)
        /// 将IsDelete字段设置为1，不做物理删除。
        /// </summary>
        /// <param name="pEntity">待创建的实体 </param>
		/// <param name="pTran">指定的事务</param>
        public void Delete(TS75_01_ExamDetailLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // A null key is rejected here with ArgumentException, whereas the Guid? overload below
            // just returns on null.
            if(pEntity.TID == null )
            {       
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // Only the entity's TID is used; its other properties do not affect which row is
            // marked.
            this.Delete(pEntity.TID,pTran);
        }

        /// <summary>
        /// 根据ID更新TS75_01_ExamDetailLog数据(带数据库事务)
        /// 将IsDelete字段设置为1，不做物理删除。
        /// </summary>
        /// <param name="pID">主键 </param>
        /// <param name="pTran">指定的事务</param>
        public void Delete(Guid? pID,IDbTransaction pTran)
        {
			// A null key returns without any database call.
			if(pID == null)
            {
                 return;
            }
            #region 生成SQL

            StringBuilder sbDeleteSQL = new StringBuilder();
            
            // The timestamp comes from the database server's getdate(), not from the application
            // clock used by Create and Update.
            sbDeleteSQL.AppendFormat("update [TS75_01_ExamDetailLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            
            // PersonID is sent as NVarChar(50) here, while Create and Update send it as
            // VarChar(50).
            SqlParameter[] sqlParams ={
				new SqlParameter(){ParameterName = "@LastUpdatePersonID", SqlDbType = System.Data.SqlDbType.NVarChar,Size = 50, Value = this.CurrentUserInfo.PersonID},
        		new SqlParameter(){ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar,Size = 50, Value = this.CurrentUserInfo.SchoolID},
        		new SqlParameter(){ParameterName = "@TID", SqlDbType = System.Data.SqlDbType.UniqueIdentifier,Size = 16, Value = pID}};
            #endregion

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbDeleteSQL.ToString(), sqlParams);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbDeleteSQL.ToString(), sqlParams);
            }
        }

		/// <summary>
        /// 更新TS75_01_ExamDetailLog数据(带数据库事务)
        /// 将IsDelete字段设置为1，不做物理删除。
        /// </summary>
        /// <param name="pID">待创建的实体 </param>
        /// <param name="pTran">指定的事务</param>
        void ICRUDable<TS75_01_ExamDetailLogInfo>.Delete(Object pID, IDbTransaction pTran)
        {
            // Same unboxing rule as the interface GetByID: only a boxed Guid or null is accepted.
            Guid? pval;
            pval = (Guid?)(pID);
            this.Delete(pval,pTran);
        }

		/// <summary>
        /// 更新TS75_01_ExamDetailLog数据(带数据库事务)
        /// 将IsDelete字段设置为1，不做物理删除。
        /// </summary>
        /// <param name="pEntities">待创建的实体 </param>
        public void Delete(TS75_01_ExamDetailLogInfo[] pEntities, IDbTransaction pTran)
        {
            // The IDs are collected first and then sent in one statement, so a null element raises
            // ArgumentNullException before anything is written; pEntities itself must not be null,
            // since its Length is read first.
            Guid?[] ids = new Guid?[pEntities.Length];
            for(int i = 0; i < pEntities.Length; i++)
            {
                if(pEntities[i] == null )
                {       
                    throw new System.ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            // Hands the collected keys to the Guid?[] overload, which builds a single IN list.
            this.Delete(ids,pTran);
        }

        	/// <summary>
        /// 更新TS75_01_ExamDetailLog数据(不带数据库事务)
        /// 将IsDelete字段设置为1，不做物理删除。
        /// </summary>
        /// <param name="pEntities">待创建的实体 </param>
        public void Delete(TS75_01_ExamDetailLogInfo[] pEntities)
        {
			 // Forwards with a null transaction.
			 this.Delete(pEntities,null);
        }        

		/// <summary>
        /// 更新TS75_01_ExamDetailLog数据(不带数据库事务)
        /// 将IsDelete字段设置为1，不做物理删除。
        /// </summary>
        /// <param name="pIDs">主键数组 </param>
        public void Delete(Guid?[] pIDs)
        {
			 // Forwards with a null transaction.
			 this.Delete(pIDs,null);
        }
 
        /// <summary>
        /// 更新TS75_01_ExamDetailLog数据(带数据库事务)
        /// 将IsDelete字段设置为1，不做物理删除。
        /// </summary>
        /// <param name="pIDs">主键数组 </param>
        /// <param name="pTran">指定的事务</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns before any SQL is built, which also keeps the IN list
            // below from being empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            #region 生成SQL
            StringBuilder sbIDs = new StringBuilder();
            // Each key is quoted and followed by a comma; for keys a and b this builds "'a','b',".
            foreach (var pid in pIDs)
            {
                sbIDs.AppendFormat("'{0}',", pid.ToString());
            }

            StringBuilder sbDeleteSQL = new StringBuilder();
            
            sbDeleteSQL.Append("update [TS75_01_ExamDetailLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ");
            // Substring cuts the final comma, so the example becomes "'a','b'" inside IN (...);
            // the school filter still applies to every key.
            sbDeleteSQL.Append(" where [TID] in (" + sbIDs.ToString().Substring(0, sbIDs.ToString().Length-1) + ") and [SchoolID]=@SchoolID;");
            
            // Only the person and school are parameters here; the keys are already written into
            // the SQL text.
            SqlParameter[] sqlParams ={
				new SqlParameter(){ParameterName = "@LastUpdatePersonID", SqlDbType = System.Data.SqlDbType.NVarChar,Size = 50, Value = this.CurrentUserInfo.PersonID},
        		new SqlParameter(){ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar,Size = 50, Value = this.CurrentUserInfo.SchoolID}};
            #endregion
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbDeleteSQL.ToString(), sqlParams);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbDeleteSQL.ToString(), sqlParams);
            }
        }

		/// <summary>
        /// 更新TS75_01_ExamDetailLog数据(带数据库事务)
        /// 将IsDelete字段设置为1，不做物理删除。
        /// </summary>
        /// <param name="pIDs">主键数组 </param>
        /// <param name="pTran">指定的事务</param>
        void ICRUDable<TS75_01_ExamDetailLogInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element, so the array may hold boxed Guid values or nulls;
            // any other element type throws InvalidCastException when ToArray runs.
            Guid?[] pids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(pids, pTran);
        }

		/// <summary>
        /// 更新TS75_01_ExamDetailLog数据(不带数据库事务)
        /// 将IsDelete字段设置为1，不做物理删除。
        /// </summary>
        /// <param name="pIDs">主键数组 </param>
        void ICRUDable<TS75_01_ExamDetailLogInfo>.Delete(object[] pIDs)
        {
             // Same conversion as the transactional interface overload, then runs without a
             // transaction.
             Guid?[] pids = pIDs.Cast<Guid?>().ToArray();
             this.Delete(pids,null);
        }

        /// <summary>
        /// Returns every matching row with no paging; a query with no matches gives an empty array.
        /// </summary>
        public TS75_01_ExamDetailLogInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
			StringBuilder sbSql = new StringBuilder();
            // The base filter (not deleted, current school) is fixed, and the text from SQLUtil is
            // appended after it, so caller conditions can only narrow this set.
            sbSql.AppendFormat("select * from [TS75_01_ExamDetailLog] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);

            // The text SQLUtil returns is appended straight after the base WHERE clause, followed
            // by its ORDER BY text.
            sbSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sbSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<TS75_01_ExamDetailLogInfo> pInstances = new List<TS75_01_ExamDetailLogInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    TS75_01_ExamDetailLogInfo pInstance;
                    Load(reader, out pInstance);
                    pInstances.Add(pInstance);
                }
            }
            return pInstances.ToArray();
        }

        #region 通过SQL分页

        /// <summary>
        /// pCurrentPageIndex counts from zero; the page's rows and the total count come from two
        /// separate queries.
        /// </summary>
        public PagedQueryResult<TS75_01_ExamDetailLogInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder sbSql = new StringBuilder();
            StringBuilder sbOrderSql = new StringBuilder();
            StringBuilder sbSqlCount = new StringBuilder();

            // The leading "select" is missing on purpose: the row_number wrapper is inserted in
            // front of this text further down.
            sbSql.AppendFormat(" * from [TS75_01_ExamDetailLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            // The count query gets the same base filter and, below, the same caller conditions, so
            // RowCount and PageCount describe the same rows that are paged.
            sbSqlCount.AppendFormat("select count(1) from [TS75_01_ExamDetailLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);

            // A null array adds no conditions; each condition's expression is joined with " and "
            // to both queries.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition wc in pWhereConditions)
                {
                    sbSql.AppendFormat(" and {0}", wc.GetExpression());
                    sbSqlCount.AppendFormat(" and {0}", wc.GetExpression());
                }
            }

            // Field names are wrapped in brackets with any "]" doubled, so a name like a]b becomes
            // [a]]b]; every direction other than Asc sorts descending.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy ob in pOrderBys)
                {
                    sbOrderSql.AppendFormat("[{0}] {1},", (ob.FieldName ?? string.Empty).Replace("]", "]]"), (ob.Direction==OrderByDirections.Asc?"asc":"desc"));
                }

                // Removes the trailing comma after the last ORDER BY item.
                sbOrderSql.Remove(sbOrderSql.Length - 1, 1);
            }
            else
            {
                // Without a caller ordering, rows are numbered by TID descending so that the pages
                // have a fixed order.
                sbOrderSql.AppendFormat("[TID] desc");
            }

            sbSql.Insert(0, "select * from (select row_number() over(order by " + sbOrderSql.ToString() + ") as ___rn,");
            // With pPageSize 10 and pCurrentPageIndex 2 this keeps ___rn from 21 to 30, which is
            // the third page.
            sbSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", (pPageSize * pCurrentPageIndex), (pPageSize * (pCurrentPageIndex + 1)));


            PagedQueryResult<TS75_01_ExamDetailLogInfo> pagedResult = new PagedQueryResult<TS75_01_ExamDetailLogInfo>();

            List<TS75_01_ExamDetailLogInfo> pInstances = new List<TS75_01_ExamDetailLogInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    TS75_01_ExamDetailLogInfo pInstance;
                    Load(reader, out pInstance);
                    pInstances.Add(pInstance);
                }
            }

            pagedResult.Entities = pInstances.ToArray();
            // The count runs after the reader is disposed, as a second round trip.
            int rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(sbSqlCount.ToString()));
            pagedResult.RowCount = rowCount;
            int remainder = 0;
            // Integer division rounded up: 25 rows with a page size of 10 gives 2 remainder 5, so
            // PageCount becomes 3; a page size of 0 makes Math.DivRem throw DivideByZeroException.
            pagedResult.PageCount = Math.DivRem(rowCount, pPageSize, out remainder);
            if (remainder > 0)
            {
                pagedResult.PageCount++;
            }

            return pagedResult;
        }

        #endregion

        #region 根据类实例生成Where条件

        /// <summary>
        /// Turns the non-null properties of the sample entity into equality conditions and runs the
        /// unpaged Query.
        /// </summary>
        public TS75_01_ExamDetailLogInfo[] QueryByEntity(TS75_01_ExamDetailLogInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.Query(whereConditions, pOrderBys);
        }

        /// <summary>
        /// Same condition building as QueryByEntity, passed to the paged query.
        /// </summary>
        public PagedQueryResult<TS75_01_ExamDetailLogInfo> PagedQueryByEntity(TS75_01_ExamDetailLogInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);

            return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// pQueryEntity must not be null, since its properties are read directly; SchoolID and
        /// IsDelete are not turned into conditions because the queries already filter on them.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(TS75_01_ExamDetailLogInfo pQueryEntity)
        {

            List<EqualsCondition> equalsConditionList = new List<EqualsCondition>();

            // Every set property becomes an exact-equality match, for example ExamID "E1" and
            // TestScore 0 give ExamID = 'E1' and TestScore = 0.
            if (pQueryEntity.TID!=null)
                    equalsConditionList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            if (pQueryEntity.CreateDateTime!=null)
                    equalsConditionList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            if (pQueryEntity.CreatePersonID!=null)
                    equalsConditionList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            if (pQueryEntity.LastUpdateDateTime!=null)
                    equalsConditionList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            if (pQueryEntity.LastUpdatePersonID!=null)
                    equalsConditionList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            if (pQueryEntity.LogID!=null)
                    equalsConditionList.Add(new EqualsCondition() { FieldName = "LogID", Value = pQueryEntity.LogID });
            if (pQueryEntity.ExamID!=null)
                    equalsConditionList.Add(new EqualsCondition() { FieldName = "ExamID", Value = pQueryEntity.ExamID });
            if (pQueryEntity.ExamingTime!=null)
                    equalsConditionList.Add(new EqualsCondition() { FieldName = "ExamingTime", Value = pQueryEntity.ExamingTime });
            if (pQueryEntity.TestScore!=null)
                    equalsConditionList.Add(new EqualsCondition() { FieldName = "TestScore", Value = pQueryEntity.TestScore });
            if (pQueryEntity.TalkScore!=null)
                    equalsConditionList.Add(new EqualsCondition() { FieldName = "TalkScore", Value = pQueryEntity.TalkScore });
            if (pQueryEntity.Integral!=null)
                    equalsConditionList.Add(new EqualsCondition() { FieldName = "Integral", Value = pQueryEntity.Integral });

            // An entity with no set properties gives an empty array, so the query returns every
            // non-deleted row of the school.
            return equalsConditionList.ToArray();
        }
        #endregion

        /// <summary>
        /// Builds one entity from the reader's current row; callers must have called Read first,
        /// and every read path in this class uses this mapper.
        /// </summary>
        public static void Load(IDataReader pReader, out TS75_01_ExamDetailLogInfo pInstance)
	{
		// A new PersistenceHandle is created and its Load is called before the column values are
		// copied in.
		pInstance = new TS75_01_ExamDetailLogInfo();
		pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
		pInstance.PersistenceHandle.Load();
				// Columns are read by name, so the result set must contain every column listed
				// here; a DBNull value leaves the property at its default.
				if (pReader["TID"] != DBNull.Value)
                {
                    // The casts expect the stored SQL types, uniqueidentifier for TID and int for
                    // the score and time columns; any other column type throws
                    // InvalidCastException.
                    pInstance.TID = (Guid?)pReader["TID"];
                }
        		if (pReader["SchoolID"] != DBNull.Value)
                {
                    pInstance.SchoolID = (string)pReader["SchoolID"];
                }
        		if (pReader["CreateDateTime"] != DBNull.Value)
                {
                    pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
                }
        		if (pReader["CreatePersonID"] != DBNull.Value)
                {
                    pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
                }
        		if (pReader["LastUpdateDateTime"] != DBNull.Value)
                {
                    pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
                }
        		if (pReader["LastUpdatePersonID"] != DBNull.Value)
                {
                    pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
                }
        		// IsDelete is read like the other columns, so entities from GetAll(true) show
        		// whether a row is soft-deleted.
        		if (pReader["IsDelete"] != DBNull.Value)
                {
                    pInstance.IsDelete = (int?)pReader["IsDelete"];
                }
        		if (pReader["LogID"] != DBNull.Value)
                {
                    pInstance.LogID = (string)pReader["LogID"];
                }
        		if (pReader["ExamID"] != DBNull.Value)
                {
                    pInstance.ExamID = (string)pReader["ExamID"];
                }
        		if (pReader["ExamingTime"] != DBNull.Value)
                {
                    pInstance.ExamingTime = (int?)pReader["ExamingTime"];
                }
        		if (pReader["TestScore"] != DBNull.Value)
                {
                    pInstance.TestScore = (int?)pReader["TestScore"];
                }
        		if (pReader["TalkScore"] != DBNull.Value)
                {
                    pInstance.TalkScore = (int?)pReader["TalkScore"];
                }
        		if (pReader["Integral"] != DBNull.Value)
                {
                    pInstance.Integral = (int?)pReader["Integral"];
                }
        	}
        

        #region 自定义扩展
        /// <summary>
        /// 通过测试ID获取测试题目
        /// </summary>
        /// <param name="ExamID"></param>
        /// <returns></returns>
        public TS72_01_ExamDetailInfo[] QueryByExamID(string ExamID)
        {
            // A null or empty ExamID returns null, while an ExamID with no questions returns an
            // empty array.
            if (String.IsNullOrEmpty(ExamID))
            {
                return null;
            }
            //通过测试ID获取测试试卷题目
            StringBuilder sbSql = new StringBuilder();
            // This reads the question table [TS72_01_ExamDetail], not this class's table, and has
            // no SchoolID filter; single quotes in ExamID are doubled so the value stays inside
            // its string literal.
            sbSql.AppendFormat("select * from [TS72_01_ExamDetail] where ExamID='{0}' and IsDelete=0", ExamID.Replace("'", "''"));

            List<TS72_01_ExamDetailInfo> pInstances = new List<TS72_01_ExamDetailInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    TS72_01_ExamDetailInfo pInstance;
                    // Rows are mapped with the Load method of TS72_01_ExamDetailDAO because they
                    // belong to that table.
                    TS72_01_ExamDetailDAO.Load(reader, out pInstance);
                    pInstances.Add(pInstance);
                }
            }

            return pInstances.ToArray();
        }
        /// <summary>
        /// 删除原来的答题记录
        /// </summary>
        /// <param name="LogID"></param>
        /// <param name="pTran"></param>
        public void DeleteByLogID(string LogID, string ExamID, IDbTransaction pTran)
        {
            // The batch marks, in order, the choice-answer rows and talk-answer rows whose
            // DetailID points at a matching log row, and then the matching log rows themselves;
            // within each table, only rows still at IsDelete=0 are changed.
            StringBuilder sbSql = new StringBuilder();

            // The subqueries select TIDs without an IsDelete filter, and no statement here filters
            // on SchoolID or sets LastUpdatePersonID.
            sbSql.Append(@"  
                ---删除答题明细记录
                update TS75_02_SelectDetailLog set IsDelete=1,LastUpdateDateTime=GETDATE() where IsDelete=0 
                    and DetailID in (select TID from TS75_01_ExamDetailLog where LogID=@LogID and ExamID=@ExamID) 
                update TS75_03_TalkDetailLog set IsDelete=1,LastUpdateDateTime=GETDATE() where IsDelete=0
                    and DetailID in (select TID from TS75_01_ExamDetailLog where LogID=@LogID and ExamID=@ExamID) 

               ---删除答题记录
                update TS75_01_ExamDetailLog set IsDelete=1,LastUpdateDateTime=GETDATE() 
                    where IsDelete=0 and LogID=@LogID and ExamID=@ExamID
            ");

            // A null LogID or ExamID is sent as an empty string, so it matches only rows whose
            // column holds an empty string.
            SqlParameter[] sqlParams = {
                new SqlParameter(){ParameterName = "@LogID", SqlDbType = System.Data.SqlDbType.VarChar, Size = 50, Value = (object)LogID ?? string.Empty},
                new SqlParameter(){ParameterName = "@ExamID", SqlDbType = System.Data.SqlDbType.VarChar, Size = 50, Value = (object)ExamID ?? string.Empty}};
            // With a transaction the three updates run inside it, so a rollback undoes all of them
            // together.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), sqlParams);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), sqlParams);
            }
        }
        #endregion

    }
}
