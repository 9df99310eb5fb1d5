/*
 * Reads and writes talk detail log rows in the [TS75_03_TalkDetailLog] table for a single school,
 * CurrentUserInfo.SchoolID. Every statement here either filters on that school or stamps it onto
 * the entity. Writes go through SQLHelper.ExecuteNonQuery, either inside a caller's SqlTransaction
 * or on their own. Deletes are soft: they set IsDelete to 1 and leave the row in place. Reads
 * build SQL text, run it through SQLHelper.ExecuteReader and pass each row to the static Load,
 * which maps columns onto a new entity. The object-typed ICRUDable members only cast their ids and
 * forward to the Guid? overloads.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;
using DALMERO.DAL.Base;
using DALMERO.Entity;


namespace DALMERO.DAL
{
    /// <summary>
    /// 表[TS75_03_TalkDetailLog] 的数据访问类。
    /// </summary>
    public class TS75_03_TalkDetailLogDAO : BaseWSDAO, ICRUDable<TS75_03_TalkDetailLogInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS75_03_TalkDetailLogInfo>
    {

        /// <summary>
        /// The class declares no fields. The school and person ids that every method uses are read
        /// from CurrentUserInfo at call time.
        /// </summary>
        public TS75_03_TalkDetailLogDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }

        #region  CreateV

        /// <summary>
        /// 创建一个TS75_03_TalkDetailLogInfo实体。
        /// </summary>
        public void Create(TS75_03_TalkDetailLogInfo pEntity)
        {
            // Runs the insert outside any transaction by passing a null transaction to the
            // overload below.
            Create(pEntity, (IDbTransaction)null);
        }

        /// <summary>
        /// (事务)创建一个TS75_03_TalkDetailLogInfo实体。
        /// </summary>
        public void Create(TS75_03_TalkDetailLogInfo pEntity, IDbTransaction pTran)
        {

            // A null entity is rejected before any parameter is built or any SQL runs.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // The caller's SchoolID is overwritten with the current user's, so a row can only be
            // created for that school. The passed entity is changed in place and keeps these
            // values after the call.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;

            // Both the creation stamp and the last-update stamp come from the application clock
            // here. The soft deletes below stamp with the database server's getdate() instead.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // Forcing 0 makes the new row active, so GetByID, GetAll(false), Query and PagedQuery,
            // which all filter on IsDelete=0, can see it.
            pEntity.IsDelete = 0;

            // TID is written exactly as the entity carries it. Nothing in this method assigns a
            // key, so the caller sets it before calling.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [TS75_03_TalkDetailLog](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[DetailID],[ExQuestionID],[Integrity],[Fluency],[Speaks],[Phoneme],[TalkScore],[StudentAudioUrl],[AnswerTime],[QsTitle],[SysAudioUrl])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@DetailID,@ExQuestionID,@Integrity,@Fluency,@Speaks,@Phoneme,@TalkScore,@StudentAudioUrl,@AnswerTime,@QsTitle,@SysAudioUrl);");
            // The values are assigned by index below, so this array's order must match both the
            // placeholder list and the assignments. Adding a column means changing all three
            // places together.
            SqlParameter[] parameters = new SqlParameter[]{
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@DetailID", SqlDbType.VarChar,50),
					new SqlParameter("@ExQuestionID", SqlDbType.VarChar,50),
					new SqlParameter("@Integrity", SqlDbType.Int,4),
					new SqlParameter("@Fluency", SqlDbType.Int,4),
					new SqlParameter("@Speaks", SqlDbType.Int,4),
					new SqlParameter("@Phoneme", SqlDbType.Int,4),
					new SqlParameter("@TalkScore", SqlDbType.Int,4),
					new SqlParameter("@StudentAudioUrl", SqlDbType.VarChar,250),
					new SqlParameter("@AnswerTime", SqlDbType.Int,4),
					new SqlParameter("@QsTitle", SqlDbType.Text),
					new SqlParameter("@SysAudioUrl", SqlDbType.VarChar,250)};
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.DetailID;
            parameters[8].Value = pEntity.ExQuestionID;
            parameters[9].Value = pEntity.Integrity;
            parameters[10].Value = pEntity.Fluency;
            parameters[11].Value = pEntity.Speaks;
            parameters[12].Value = pEntity.Phoneme;
            parameters[13].Value = pEntity.TalkScore;
            parameters[14].Value = pEntity.StudentAudioUrl;
            parameters[15].Value = pEntity.AnswerTime;
            // QsTitle is bound as SqlDbType.Text with no size, unlike the sized varchar columns
            // around it.
            parameters[16].Value = pEntity.QsTitle;
            parameters[17].Value = pEntity.SysAudioUrl;


            // With a transaction, the insert commits or rolls back with the caller's other work.
            // pTran must really be a SqlTransaction, or the cast throws InvalidCastException.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
        #endregion  CreateV

        #region  GetByIDV

        /// <summary>
        /// 通过TID获取实体
        /// </summary>
        public TS75_03_TalkDetailLogInfo GetByID(Guid? pID)
        {

            // A null id returns null without touching the database, the same result as an id that
            // matches no row.
            if (pID == null)
            {
                return null;
            }

            string strPKID = pID.ToString();
            StringBuilder strSql = new StringBuilder();
            // Rows that are soft-deleted or belong to another school are filtered out, so they
            // also come back as null.
            strSql.AppendFormat("select * from [TS75_03_TalkDetailLog] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",
                    strPKID, CurrentUserInfo.SchoolID);

            TS75_03_TalkDetailLogInfo entity = null;

            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // The loop breaks after the first row, so at most one entity is loaded. When there
                // is no row, entity stays null.
                while (reader.Read())
                {
                    Load(reader, out entity);
                    break;
                }
            }

            return entity;
        }

        TS75_03_TalkDetailLogInfo ICRUDable<TS75_03_TalkDetailLogInfo>.GetByID(object pID)
        {
            // A boxed Guid or a null unboxes to Guid? here. Any other id type throws
            // InvalidCastException before a query runs.
            Guid? id = (Guid?)pID;

            return GetByID(id);
        }

        #endregion  GetByIDV

        #region  GetAllV

        /// <summary>
        /// 获取了"所有"TS75_03_TalkDetailLogInfo实体
        /// </summary>

        public TS75_03_TalkDetailLogInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();
            // pIncludeDeleted only chooses between no delete filter ("1=1") and IsDelete=0. The
            // school filter applies either way.
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [TS75_03_TalkDetailLog] where 1=1  and SchoolID='{0}'",
                     CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [TS75_03_TalkDetailLog] where IsDelete=0  and SchoolID='{0}'",
                     CurrentUserInfo.SchoolID);
            }

            // No ORDER BY is sent, so the array comes back in whatever order the server returns
            // rows.
            List<TS75_03_TalkDetailLogInfo> entityList = new List<TS75_03_TalkDetailLogInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS75_03_TalkDetailLogInfo entity;

                    Load(reader, out entity);

                    entityList.Add(entity);
                }
            }

            // When nothing matches, ToArray gives an empty array, not null.
            return entityList.ToArray();
        }

        /// <summary>
        /// 获取了"所有"TS75_03_TalkDetailLogInfo实体
        /// </summary>

        public TS75_03_TalkDetailLogInfo[] GetAll()
        {
            // The parameterless form returns active rows only.
            return GetAll(false);
        }

        #endregion  GetAllV

        #region  Update

        /// <summary>
        /// 更新一个实体。
        /// </summary>

        public void Update(TS75_03_TalkDetailLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // As in Create, the entity's SchoolID is replaced by the current user's. The
            // last-update stamps are also refreshed on the caller's object.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;

            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS75_03_TalkDetailLog] set ");
            // CreateDateTime, CreatePersonID and IsDelete are not in the SET list. So Update never
            // changes who created a row, and it cannot bring back a soft-deleted one.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[DetailID]=@DetailID,[ExQuestionID]=@ExQuestionID,[Integrity]=@Integrity,[Fluency]=@Fluency,[Speaks]=@Speaks,[Phoneme]=@Phoneme,[TalkScore]=@TalkScore,[StudentAudioUrl]=@StudentAudioUrl,[AnswerTime]=@AnswerTime,[QsTitle]=@QsTitle,[SysAudioUrl]=@SysAudioUrl");
            // The WHERE matches on both TID and the current school. A TID belonging to another
            // school updates no rows, and this method raises no error for it.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The two key parameters come last, after the thirteen SET parameters, so that they
            // line up with the index assignments below.
            SqlParameter[] parameters = new SqlParameter[]{
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@DetailID", SqlDbType.VarChar,50),
					new SqlParameter("@ExQuestionID", SqlDbType.VarChar,50),
					new SqlParameter("@Integrity", SqlDbType.Int,4),
					new SqlParameter("@Fluency", SqlDbType.Int,4),
					new SqlParameter("@Speaks", SqlDbType.Int,4),
					new SqlParameter("@Phoneme", SqlDbType.Int,4),
					new SqlParameter("@TalkScore", SqlDbType.Int,4),
					new SqlParameter("@StudentAudioUrl", SqlDbType.VarChar,250),
					new SqlParameter("@AnswerTime", SqlDbType.Int,4),
					new SqlParameter("@QsTitle", SqlDbType.Text),
					new SqlParameter("@SysAudioUrl", SqlDbType.VarChar,250),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.DetailID;
            parameters[3].Value = pEntity.ExQuestionID;
            parameters[4].Value = pEntity.Integrity;
            parameters[5].Value = pEntity.Fluency;
            parameters[6].Value = pEntity.Speaks;
            parameters[7].Value = pEntity.Phoneme;
            parameters[8].Value = pEntity.TalkScore;
            parameters[9].Value = pEntity.StudentAudioUrl;
            parameters[10].Value = pEntity.AnswerTime;
            parameters[11].Value = pEntity.QsTitle;
            parameters[12].Value = pEntity.SysAudioUrl;
            parameters[13].Value = pEntity.TID;
            // The school value is read from CurrentUserInfo again rather than from the entity.
            // After the assignment above, both hold the same value.
            parameters[14].Value = CurrentUserInfo.SchoolID;

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 更新一个实体。
        /// </summary>

        public void Update(TS75_03_TalkDetailLogInfo pEntity)
        {
            // Updates outside any transaction.
            Update(pEntity, (IDbTransaction)null);
        }

        /// <summary>
        /// 更新一个实体,只更新属性值不为null的属性。
        /// </summary>

        public void UpdateNotNull(TS75_03_TalkDetailLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // As in Update, the school is overwritten and the stamps refreshed before any clause
            // is built. The stamps then join the SET list like any other non-null property.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;

            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // IsHaveField records whether any SET clause was appended. parameterList grows in step
            // with the clauses, so only placeholders that appear in the text are sent.
            bool IsHaveField = false;
            List<SqlParameter> parameterList = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS75_03_TalkDetailLog] set ");
            // Each block below appends "column=@param," and a matching parameter only when the
            // property is non-null, so null properties leave their columns untouched. Example:
            // with only TalkScore set to 85 and a non-null PersonID, the SET list becomes
            // LastUpdateDateTime, LastUpdatePersonID and TalkScore.
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                parameter.Value = pEntity.LastUpdateDateTime;
                parameterList.Add(parameter);
                IsHaveField = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.LastUpdatePersonID;
                parameterList.Add(parameter);
                IsHaveField = true;
            }
            if (pEntity.DetailID != null)
            {
                strSql.Append("[DetailID]=@DetailID,");
                SqlParameter parameter = new SqlParameter("@DetailID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.DetailID;
                parameterList.Add(parameter);
                IsHaveField = true;
            }
            if (pEntity.ExQuestionID != null)
            {
                strSql.Append("[ExQuestionID]=@ExQuestionID,");
                SqlParameter parameter = new SqlParameter("@ExQuestionID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.ExQuestionID;
                parameterList.Add(parameter);
                IsHaveField = true;
            }
            if (pEntity.Integrity != null)
            {
                strSql.Append("[Integrity]=@Integrity,");
                SqlParameter parameter = new SqlParameter("@Integrity", SqlDbType.Int, 4);
                parameter.Value = pEntity.Integrity;
                parameterList.Add(parameter);
                IsHaveField = true;
            }
            if (pEntity.Fluency != null)
            {
                strSql.Append("[Fluency]=@Fluency,");
                SqlParameter parameter = new SqlParameter("@Fluency", SqlDbType.Int, 4);
                parameter.Value = pEntity.Fluency;
                parameterList.Add(parameter);
                IsHaveField = true;
            }
            if (pEntity.Speaks != null)
            {
                strSql.Append("[Speaks]=@Speaks,");
                SqlParameter parameter = new SqlParameter("@Speaks", SqlDbType.Int, 4);
                parameter.Value = pEntity.Speaks;
                parameterList.Add(parameter);
                IsHaveField = true;
            }
            if (pEntity.Phoneme != null)
            {
                strSql.Append("[Phoneme]=@Phoneme,");
                SqlParameter parameter = new SqlParameter("@Phoneme", SqlDbType.Int, 4);
                parameter.Value = pEntity.Phoneme;
                parameterList.Add(parameter);
                IsHaveField = true;
            }
            if (pEntity.TalkScore != null)
            {
                strSql.Append("[TalkScore]=@TalkScore,");
                SqlParameter parameter = new SqlParameter("@TalkScore", SqlDbType.Int, 4);
                parameter.Value = pEntity.TalkScore;
                parameterList.Add(parameter);
                IsHaveField = true;
            }
            if (pEntity.StudentAudioUrl != null)
            {
                strSql.Append("[StudentAudioUrl]=@StudentAudioUrl,");
                SqlParameter parameter = new SqlParameter("@StudentAudioUrl", SqlDbType.VarChar, 250);
                parameter.Value = pEntity.StudentAudioUrl;
                parameterList.Add(parameter);
                IsHaveField = true;
            }
            if (pEntity.AnswerTime != null)
            {
                strSql.Append("[AnswerTime]=@AnswerTime,");
                SqlParameter parameter = new SqlParameter("@AnswerTime", SqlDbType.Int, 4);
                parameter.Value = pEntity.AnswerTime;
                parameterList.Add(parameter);
                IsHaveField = true;
            }
            if (pEntity.QsTitle != null)
            {
                strSql.Append("[QsTitle]=@QsTitle,");
                SqlParameter parameter = new SqlParameter("@QsTitle", SqlDbType.Text);
                parameter.Value = pEntity.QsTitle;
                parameterList.Add(parameter);
                IsHaveField = true;
            }
            if (pEntity.SysAudioUrl != null)
            {
                strSql.Append("[SysAudioUrl]=@SysAudioUrl,");
                SqlParameter parameter = new SqlParameter("@SysAudioUrl", SqlDbType.VarChar, 250);
                parameter.Value = pEntity.SysAudioUrl;
                parameterList.Add(parameter);
                IsHaveField = true;
            }
            // If no clause was appended, the method returns without touching the database.
            if (!IsHaveField)
            {
                return;
            }
            // Every clause ends in a comma, so the last character is dropped before the WHERE is
            // added. This relies on at least one clause, which the check above guarantees.
            strSql.Remove(strSql.Length - 1, 1);
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The key and school parameters are added after the SET parameters. Their position
            // does not matter because SqlClient binds them by name, but the WHERE text always
            // needs both.
            SqlParameter t = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            t.Value = pEntity.TID;
            parameterList.Add(t);

            SqlParameter s = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            s.Value = CurrentUserInfo.SchoolID;
            parameterList.Add(s);

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameterList.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameterList.ToArray());
            }
        }

        /// <summary>
        /// 更新一个实体,只更新属性值不为null的属性。
        /// </summary>

        public void UpdateNotNull(TS75_03_TalkDetailLogInfo pEntity)
        {
            // Updates only the non-null properties, outside any transaction.
            UpdateNotNull(pEntity, null);
        }

        #endregion  Update

        #region  DeleteV

        /// <summary>
        /// 删除一个实体。
        /// </summary>
        public void Delete(TS75_03_TalkDetailLogInfo pEntity)
        {
            // Soft-deletes the entity's row outside any transaction.
            Delete(pEntity, (IDbTransaction)null);
        }

        /// <summary>
        /// (事务)删除一个实体。
        /// </summary>
        public void Delete(TS75_03_TalkDetailLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // This overload throws when the entity has no key. The Guid? overload it calls quietly
            // ignores a null id instead.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // Forwards the key to the id overload, which performs the soft delete.
            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// (事务)根据PKID删除一个实体。
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {

            // A null id returns silently, with nothing written.
            if (pID == null)
            {
                return;
            }

            StringBuilder strSql = new StringBuilder();

            // The delete is soft: the row stays and IsDelete becomes 1, so every read here, which
            // filters on IsDelete=0, stops returning it. The stamp uses the server's getdate(),
            // and only a row of the current school is matched.
            strSql.AppendFormat("update [TS75_03_TalkDetailLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // These parameters are set by name, so their order in the array need not follow the
            // SQL text. LastUpdatePersonID is bound as NVarChar here, while Create and Update bind
            // it as VarChar.
            SqlParameter[] parameters = new SqlParameter[]{
														   new SqlParameter() { 
														       ParameterName = "@LastUpdatePersonID",  
														       SqlDbType = SqlDbType.NVarChar, Size = 50, 
														       Value = CurrentUserInfo.PersonID
										   },
														   new SqlParameter() { 
														       ParameterName = "@SchoolID",  
														       SqlDbType = SqlDbType.VarChar, Size = 50, 
														       Value = CurrentUserInfo.SchoolID
										   },
														   new SqlParameter() { 
														       ParameterName = "@TID",  
														       SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, 
														       Value = pID
										   }};
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        void ICRUDable<TS75_03_TalkDetailLogInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? id = (Guid?)pID;

            // Forwards to the Guid? overload, so a null id is ignored rather than rejected.
            this.Delete(id, pTran);
        }

        #endregion  DeleteV

        #region  BatchDelete

        /// <summary>
        /// (事务)删除一组实体
        /// </summary>
        public void Delete(TS75_03_TalkDetailLogInfo[] pEntities, IDbTransaction pTran)
        {

            // The ids are collected in the same order as the entities. A null entity throws
            // ArgumentNullException before any SQL runs, so nothing in the batch is deleted.
            Guid?[] idList = new Guid?[pEntities.Length];

            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                idList[i] = pEntities[i].TID;
            }
            // All ids go out in one UPDATE through the Guid?[] overload, so the batch is marked
            // deleted as a single statement.
            Delete(idList, pTran);
        }


        /// <summary>
        /// 删除一组实体
        /// </summary>
        public void Delete(TS75_03_TalkDetailLogInfo[] pEntities)
        {
            // Soft-deletes the entities outside any transaction.
            Delete(pEntities, null);
        }

        /// <summary>
        /// 根据主键删除一批实体
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            // Soft-deletes by id outside any transaction.
            Delete(pIDs, null);
        }


        /// <summary>
        /// (事务)根据主键删除一批实体
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns before any SQL is built. This also keeps the
            // trailing-comma trim below from running on an empty string.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            StringBuilder strWhere = new StringBuilder();

            // Each id is written into the text as a quoted literal followed by a comma. For two
            // ids the builder holds "'<id1>','<id2>',", and the Substring in the statement below
            // drops that final comma to form the IN list.
            foreach (Guid? id in pIDs)
            {
                strWhere.AppendFormat("'{0}',", id.ToString());
            }

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS75_03_TalkDetailLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" +
            strWhere.ToString().Substring(0, strWhere.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            // Only the person and school are parameters, because the ids are already in the text.
            // Ids belonging to another school match no row and are skipped without error.
            SqlParameter[] parameters = new SqlParameter[]{
														   new SqlParameter() { 
														       ParameterName = "@LastUpdatePersonID",  
														       SqlDbType = SqlDbType.NVarChar, Size = 50, 
														       Value = CurrentUserInfo.PersonID
										   },
														   new SqlParameter() { 
														       ParameterName = "@SchoolID",  
														       SqlDbType = SqlDbType.VarChar, Size = 50, 
														       Value = CurrentUserInfo.SchoolID
										   }};
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }


        void ICRUDable<TS75_03_TalkDetailLogInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element, so every element must be a boxed Guid or null.
            // Anything else throws InvalidCastException while the array is built.
            Guid?[] guids = pIDs.Cast<Guid?>().ToArray();

            Delete(guids, pTran);
        }

        void ICRUDable<TS75_03_TalkDetailLogInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above, then deletes outside any transaction.
            Guid?[] guids = pIDs.Cast<Guid?>().ToArray();

            Delete(guids, null);
        }

        #endregion  BatchDelete

        #region  GetByWhereConditionV

        /// <summary>
        /// 获取实体
        /// </summary>

        public TS75_03_TalkDetailLogInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();
            // Query always starts from the active rows of the current school. The trailing space
            // lets the appended text follow directly.
            strSql.AppendFormat("select * from [TS75_03_TalkDetailLog] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);

            // The output of SQLUtil.GenerateWhereSentence is appended right after the school
            // filter, followed by the ORDER BY text. Whatever the helper returns has to read as a
            // continuation of the WHERE clause already in place.
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));

            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<TS75_03_TalkDetailLogInfo> entityList = new List<TS75_03_TalkDetailLogInfo>();

            // Each row is mapped by Load and added in reader order, which follows the generated
            // ORDER BY.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS75_03_TalkDetailLogInfo entity;

                    Load(reader, out entity);

                    entityList.Add(entity);
                }
            }

            // An empty result is an empty array, not null.
            return entityList.ToArray();
        }

        /// <summary>
        /// 分页查询
        /// </summary>

        public PagedQueryResult<TS75_03_TalkDetailLogInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Builds two statements from the same filter: strSql fetches one page and strCountSql
            // counts every matching row. RowCount and PageCount therefore describe the whole
            // filtered set, not just the page.
            StringBuilder strSql = new StringBuilder();
            StringBuilder strCountSql = new StringBuilder();
            StringBuilder strOrderBy = new StringBuilder();

            strSql.AppendFormat("select * from [TS75_03_TalkDetailLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            strCountSql.AppendFormat("select count(1) from [TS75_03_TalkDetailLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);

            if (pWhereConditions != null)
            {

                // Each condition's expression is added with " and " to both statements, so the
                // page query and the count cover the same rows. A null array adds nothing.
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    strSql.AppendFormat(" and {0}", condition.GetExpression());
                    strCountSql.AppendFormat(" and {0}", condition.GetExpression());
                }
            }

            if (pOrderBys != null && pOrderBys.Length > 0)
            {

                foreach (OrderBy field in pOrderBys)
                {
                    // Field names are wrapped in brackets with any "]" doubled, so a name like a]b
                    // becomes [a]]b]. Any direction other than Asc sorts descending, and the
                    // trailing comma is removed after the loop.
                    strOrderBy.AppendFormat("[{0}] {1},", (field.FieldName ?? string.Empty).Replace("]", "]]"), field.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                strOrderBy.Remove(strOrderBy.Length - 1, 1);
            }
            else
            {
                // With no order fields, the page falls back to TID descending, because
                // row_number() needs an ordering to number rows.
                strOrderBy.Append("[TID] desc");
            }

            // The filtered select is wrapped so each row gets a ___rn number in the chosen order,
            // and the outer query keeps one window of those numbers. pCurrentPageIndex is
            // zero-based: with page size 20 and index 2 the bounds are ___rn > 40 and ___rn <= 60,
            // which is rows 41 to 60.
            strSql.Insert(0, "select * from (select row_number() over(order by " + strOrderBy.ToString() + ") as ___rn, t.* from (");
            strSql.AppendFormat(" ) as t ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));


            PagedQueryResult<TS75_03_TalkDetailLogInfo> result = new PagedQueryResult<TS75_03_TalkDetailLogInfo>();

            List<TS75_03_TalkDetailLogInfo> entityList = new List<TS75_03_TalkDetailLogInfo>();

            // The extra ___rn column does no harm because Load reads columns by name.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS75_03_TalkDetailLogInfo entity;

                    Load(reader, out entity);

                    entityList.Add(entity);
                }
            }

            // An index past the last page gives an empty Entities array, while RowCount still
            // holds the full count.
            result.Entities = entityList.ToArray();

            //总记录数
            int count = Convert.ToInt32(SQLHelper.ExecuteScalar(strCountSql.ToString()));
            result.RowCount = count;
            // Math.DivRem returns the number of whole pages and the remainder, and a non-zero
            // remainder adds one partial page. With 45 rows and page size 20, DivRem gives 2 with
            // 5 left over, so PageCount is 3. A page size of zero makes DivRem throw
            // DivideByZeroException after both queries have run.
            int more = 0;

            //总页数
            result.PageCount = Math.DivRem(count, pPageSize, out more);
            if (more > 0)
                result.PageCount++;

            return result;
        }

        /// <summary>
        /// 通过实体来获取实体,对象间的只能是and逻辑运算
        /// </summary>

        public TS75_03_TalkDetailLogInfo[] QueryByEntity(TS75_03_TalkDetailLogInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Turns the example entity into AND-ed equality conditions and hands them to Query, so
            // the active-row and school filters still apply.
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(conditions, pOrderBys);
        }


        /// <summary>
        /// 通过实体来分页查询实体,对象间的只能是and逻辑运算
        /// </summary>
        public PagedQueryResult<TS75_03_TalkDetailLogInfo> PagedQueryByEntity(TS75_03_TalkDetailLogInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // The same conditions feed PagedQuery, which both pages and counts them.
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(conditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// Every non-null property except SchoolID and IsDelete becomes an EqualsCondition on the
        /// column of the same name. Those two are left out because Query and PagedQuery already
        /// filter on them. An entity with no non-null properties yields an empty array. The method
        /// is static, so it can be called without a DAO instance.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(TS75_03_TalkDetailLogInfo pQueryEntity)
        {
            // The list holds EqualsCondition, and the resulting EqualsCondition[] is returned as
            // IWhereCondition[] through array covariance.
            List<EqualsCondition> conditionList = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }

            if (pQueryEntity.CreateDateTime != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }

            if (pQueryEntity.CreatePersonID != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }

            if (pQueryEntity.LastUpdateDateTime != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }

            if (pQueryEntity.LastUpdatePersonID != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }

            if (pQueryEntity.DetailID != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "DetailID", Value = pQueryEntity.DetailID });
            }

            if (pQueryEntity.ExQuestionID != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "ExQuestionID", Value = pQueryEntity.ExQuestionID });
            }

            if (pQueryEntity.Integrity != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "Integrity", Value = pQueryEntity.Integrity });
            }

            if (pQueryEntity.Fluency != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "Fluency", Value = pQueryEntity.Fluency });
            }

            if (pQueryEntity.Speaks != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "Speaks", Value = pQueryEntity.Speaks });
            }

            if (pQueryEntity.Phoneme != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "Phoneme", Value = pQueryEntity.Phoneme });
            }

            if (pQueryEntity.TalkScore != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "TalkScore", Value = pQueryEntity.TalkScore });
            }

            if (pQueryEntity.StudentAudioUrl != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "StudentAudioUrl", Value = pQueryEntity.StudentAudioUrl });
            }

            if (pQueryEntity.AnswerTime != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "AnswerTime", Value = pQueryEntity.AnswerTime });
            }

            if (pQueryEntity.QsTitle != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "QsTitle", Value = pQueryEntity.QsTitle });
            }

            if (pQueryEntity.SysAudioUrl != null)
            {
                conditionList.Add(new EqualsCondition() { FieldName = "SysAudioUrl", Value = pQueryEntity.SysAudioUrl });
            }


            return conditionList.ToArray();
        }
        #endregion  GetByWhereConditionV

        /// <summary>
        /// Every read method uses Load to turn the reader's current row into a new entity. It never
        /// advances the reader, so the caller's Read loop decides which rows get mapped.
        /// </summary>
        public static void Load(IDataReader pReader, out TS75_03_TalkDetailLogInfo pInstance)
        {
            pInstance = new TS75_03_TalkDetailLogInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();

            ((IEntity)pInstance).PersistenceHandle.Load();
            // A column is copied only when it is not DBNull, so a database NULL leaves the
            // property at its default null. Columns are read by name, so the select must return
            // every column listed here or reading fails.
            if (pReader["TID"] != DBNull.Value)
            {
                // The casts expect these column types: uniqueidentifier for TID, int for IsDelete,
                // the score columns and AnswerTime, datetime for the stamps, and character data
                // for the rest. A different stored type makes the cast throw InvalidCastException.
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

            if (pReader["IsDelete"] != DBNull.Value)
            {
                // IsDelete is read back as well, so callers of GetAll(true) can tell soft-deleted
                // rows apart by a value of 1.
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            }

            if (pReader["DetailID"] != DBNull.Value)
            {
                pInstance.DetailID = (string)pReader["DetailID"];
            }

            if (pReader["ExQuestionID"] != DBNull.Value)
            {
                pInstance.ExQuestionID = (string)pReader["ExQuestionID"];
            }

            if (pReader["Integrity"] != DBNull.Value)
            {
                pInstance.Integrity = (int?)pReader["Integrity"];
            }

            if (pReader["Fluency"] != DBNull.Value)
            {
                pInstance.Fluency = (int?)pReader["Fluency"];
            }

            if (pReader["Speaks"] != DBNull.Value)
            {
                pInstance.Speaks = (int?)pReader["Speaks"];
            }

            if (pReader["Phoneme"] != DBNull.Value)
            {
                pInstance.Phoneme = (int?)pReader["Phoneme"];
            }

            if (pReader["TalkScore"] != DBNull.Value)
            {
                pInstance.TalkScore = (int?)pReader["TalkScore"];
            }

            if (pReader["StudentAudioUrl"] != DBNull.Value)
            {
                pInstance.StudentAudioUrl = (string)pReader["StudentAudioUrl"];
            }

            if (pReader["AnswerTime"] != DBNull.Value)
            {
                pInstance.AnswerTime = (int?)pReader["AnswerTime"];
            }

            if (pReader["QsTitle"] != DBNull.Value)
            {
                pInstance.QsTitle = (string)pReader["QsTitle"];
            }

            if (pReader["SysAudioUrl"] != DBNull.Value)
            {
                pInstance.SysAudioUrl = (string)pReader["SysAudioUrl"];
            }

        }

    }
}
