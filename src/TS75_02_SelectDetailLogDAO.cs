/*
 * Reads and writes rows of the TS75_02_SelectDetailLog table as TS75_02_SelectDetailLogInfo
 * entities, scoped to the school of the user given at construction. Every statement either stamps
 * or filters on CurrentUserInfo.SchoolID, and writes also stamp the audit columns from
 * CurrentUserInfo and the clock. Deletion is logical: it sets IsDelete to 1, and every read except
 * GetAll(true) filters on IsDelete=0. Read paths build SQL text, stream the rows through the
 * static Load and collect the entities; writes go through SQLHelper either inside the caller's
 * transaction or on their own. Entity-based queries first turn the entity's non-null properties
 * into equality conditions and then reuse Query or PagedQuery.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Utility;

namespace DALMERO.DAL
{
    ///<summary>
    /// 表[TS75_02_SelectDetailLog]DAO
    ///</summary>
    public class TS75_02_SelectDetailLogDAO : BaseWSDAO, ICRUDable<TS75_02_SelectDetailLogInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS75_02_SelectDetailLogInfo>
    {
        ///<summary>
        /// 根据指定用户信息实例构造
        ///</summary>
        ///<param name="pUserInfo">执行数据存取操作的用户信息</param>
        public TS75_02_SelectDetailLogDAO(WSUserInfo pUserInfo)
            : base(pUserInfo) { }
        #region Create
        ///<summary>
        /// 向数据库中添加一条记录, 实体的主键属性值不能为null
        ///</summary>
        ///<param name="pEntity">准备添加的实体,实体的主键属性值不能为null</param>
        ///<exception cref="System.ArgumentNullException"><paramref name="pEntity"/>is null</exception>
        public void Create(TS75_02_SelectDetailLogInfo pEntity)
        {
            // Passing null means the insert runs outside any transaction; the two-argument
            // overload does all the work.
            this.Create(pEntity, null);
        }

        ///<summary>
        /// 向数据库中添加一条记录, 实体的主键属性值不能为null
        ///</summary>
        ///<param name="pEntity">准备添加的实体,实体的主键属性值不能为null</param>
        ///<param name="pTran">执行数据库操作的事务,如果不需要事务，则值为null</param>
        ///<exception cref="System.ArgumentNullException"><paramref name="pEntity"/>is null</exception>
        public void Create(TS75_02_SelectDetailLogInfo pEntity, IDbTransaction pTran)
        {
            // The null check comes first because the stamping below writes into the entity.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // The school and audit columns are overwritten from the current user and the clock, so
            // any values the caller set for them are discarded. The entity object itself is
            // changed, so after the call the caller sees the stamped values.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // New rows start live with IsDelete set to 0, so the IsDelete=0 filters in GetByID,
            // GetAll() and Query return them.
            pEntity.IsDelete = 0;
            StringBuilder pSbSql = new StringBuilder();

            pSbSql.Append("insert into [TS75_02_SelectDetailLog](");
            pSbSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[DetailID],[ExQuestionID],[StudentAnswer],[IsRight],[AnswerTime])");
            pSbSql.Append(" values (");
            pSbSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@DetailID,@ExQuestionID,@StudentAnswer,@IsRight,@AnswerTime);");
            // The parameters are in the same order as the column list above, and the index-based
            // assignments below depend on that order. Adding a column means changing the column
            // list, the value list, this array and the indexes together.
            SqlParameter[] parameters = { new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
					 new SqlParameter("@SchoolID", SqlDbType.VarChar, 50),
					 new SqlParameter("@CreateDateTime", SqlDbType.DateTime, 8),
					 new SqlParameter("@CreatePersonID", SqlDbType.VarChar, 50),
					 new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
					 new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
					 new SqlParameter("@IsDelete", SqlDbType.Int, 4),
					 new SqlParameter("@DetailID", SqlDbType.VarChar, 50),
					 new SqlParameter("@ExQuestionID", SqlDbType.VarChar, 50),
					 new SqlParameter("@StudentAnswer", SqlDbType.VarChar, 50),
					 new SqlParameter("@IsRight", SqlDbType.Int, 4),
					 new SqlParameter("@AnswerTime", SqlDbType.Int, 4)
               };
            // TID is not generated here, so the caller must fill it in before calling Create.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.DetailID;
            parameters[8].Value = pEntity.ExQuestionID;
            parameters[9].Value = pEntity.StudentAnswer;
            parameters[10].Value = pEntity.IsRight;
            parameters[11].Value = pEntity.AnswerTime;
            // A non-null transaction is cast to SqlTransaction, so passing any other
            // IDbTransaction implementation throws InvalidCastException before any SQL is sent.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, pSbSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, pSbSql.ToString(), parameters);
            }
        }
        #endregion

        #region Get
        ///<summary>
        /// 获取指定标识的实体,如果不存在,返回null
        ///</summary>
        ///<param name="pID">准备获取的实体的唯一标识</param>
        ///<returns>获取的实体,如果不存在,返回null</returns>
        public TS75_02_SelectDetailLogInfo GetByID(Guid? pID)
        {
            // A null ID returns null without querying the database.
            if (pID == null)
            {
                return null;
            }
            string pIDStr = pID.ToString();
            StringBuilder pSbSql = new StringBuilder();
            // The row must also be live and belong to the current school. A TID that exists only
            // as a deleted row, or only under another school, therefore also gives null.
            pSbSql.AppendFormat("select * from [TS75_02_SelectDetailLog] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", pIDStr, this.CurrentUserInfo.SchoolID);

            TS75_02_SelectDetailLogInfo pEntity = null;
            using (System.Data.SqlClient.SqlDataReader pReader = SQLHelper.ExecuteReader(pSbSql.ToString()))
            {
                // Only the first row is loaded because break ends the loop at once. An empty
                // result leaves pEntity null, and that null is returned.
                while (pReader.Read())
                {
                    Load(pReader, out pEntity);
                    break;
                }
            }
            return pEntity;
        }
        TS75_02_SelectDetailLogInfo ICRUDable<TS75_02_SelectDetailLogInfo>.GetByID(object pID)
        {
            // Unboxing a boxed Guid into Guid? works, and a null object gives a null Guid?, which
            // GetByID turns into a null result. A value of any other type throws
            // InvalidCastException.
            Guid? pIDObject = (Guid?)pID;
            return this.GetByID(pIDObject);
        }
        ///<summary>
        /// 获取所有的实体
        ///</summary>
        ///<param name="pIncludeDeleted">是否包括已逻辑删除的对象</param>
        ///<returns>获取的所有实体</returns>
        public TS75_02_SelectDetailLogInfo[] GetAll(Boolean pIncludeDeleted)
        {
            StringBuilder pSbSql = new StringBuilder();
            // Even when deleted rows are included, the results stay limited to the current school.
            // The 1=1 only keeps this branch in the same shape as the other one.
            if (pIncludeDeleted)
            {
                pSbSql.AppendFormat("select * from [TS75_02_SelectDetailLog] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                pSbSql.AppendFormat("select * from [TS75_02_SelectDetailLog] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }

            // Every row read becomes a new entity, and an empty table gives an empty array, not
            // null.
            List<TS75_02_SelectDetailLogInfo> pEntities = new List<TS75_02_SelectDetailLogInfo>();
            using (System.Data.SqlClient.SqlDataReader pReader = SQLHelper.ExecuteReader(pSbSql.ToString()))
            {
                while (pReader.Read())
                {
                    TS75_02_SelectDetailLogInfo pEntity;
                    Load(pReader, out pEntity);
                    pEntities.Add(pEntity);
                }
            }
            return pEntities.ToArray();
        }
        ///<summary>
        /// 获取所有的实体(不包括已逻辑删除的对象)
        ///</summary>
        ///<returns>获取的所有实体</returns>
        public TS75_02_SelectDetailLogInfo[] GetAll()
        {
            // This overload leaves out logically deleted rows.
            return this.GetAll(false);
        }
        #endregion


        #region Update

        ///<summary>
        /// 更新一条已存在的数据库记录, 实体的主键属性值不能为null
        ///</summary>
        ///<param name="pEntity">准备进行更新操作的实体,实体的主键属性值不能为null</param>
        ///<param name="pTran">执行数据库操作的事务,如果不需要事务，则值为null</param>
        ///<exception cref="System.ArgumentNullException"><paramref name="pEntity"/>is null</exception>
        public void Update(TS75_02_SelectDetailLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // Unlike Create, only SchoolID and the two LastUpdate columns are stamped.
            // CreateDateTime, CreatePersonID and IsDelete are not in the SET list, so they keep
            // their stored values whatever the entity holds.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            StringBuilder pSbSql = new StringBuilder();

            pSbSql.Append("update [TS75_02_SelectDetailLog] set ");
            pSbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[DetailID]=@DetailID,[ExQuestionID]=@ExQuestionID,[StudentAnswer]=@StudentAnswer,[IsRight]=@IsRight,[AnswerTime]=@AnswerTime");
            // The match is on both TID and SchoolID, so an entity whose TID belongs to another
            // school changes no row. This method does not check the affected-row count.
            pSbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Every column listed is included whatever its value. UpdateNotNull is the variant
            // that leaves out null properties.
            SqlParameter[] parameters = { new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
					 new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
					 new SqlParameter("@DetailID", SqlDbType.VarChar, 50),
					 new SqlParameter("@ExQuestionID", SqlDbType.VarChar, 50),
					 new SqlParameter("@StudentAnswer", SqlDbType.VarChar, 50),
					 new SqlParameter("@IsRight", SqlDbType.Int, 4),
					 new SqlParameter("@AnswerTime", SqlDbType.Int, 4),
					 new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
					 new SqlParameter("@SchoolID", SqlDbType.VarChar, 50)
               };
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.DetailID;
            parameters[3].Value = pEntity.ExQuestionID;
            parameters[4].Value = pEntity.StudentAnswer;
            parameters[5].Value = pEntity.IsRight;
            parameters[6].Value = pEntity.AnswerTime;
            // @TID and @SchoolID come last because they feed the WHERE clause, not the SET list.
            // Parameters bind by name, so their position matters only for the index assignments.
            parameters[7].Value = pEntity.TID;
            parameters[8].Value = pEntity.SchoolID;
            if (pTran != null)
            {
                // As in Create, a non-null transaction must be a SqlTransaction for the cast to
                // succeed.
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, pSbSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, pSbSql.ToString(), parameters);
            }
        }
        ///<summary>
        /// 更新一条已存在的数据库记录, 实体的主键属性值不能为null
        ///</summary>
        ///<param name="pEntity">准备进行更新操作的实体,实体的主键属性值不能为null</param>
        ///<exception cref="System.ArgumentNullException"><paramref name="pEntity"/>is null</exception>

        public void Update(TS75_02_SelectDetailLogInfo pEntity)
        {
            // Null here means the update runs without a transaction.
            this.Update(pEntity, null);
        }

        ///<summary>
        /// 更新一条已存在的数据库记录(对于实体的属性为null，将不做更新操作)
        ///</summary>
        ///<param name="pEntity">准备进行更新操作的实体,实体的主键属性值不能为null</param>
        ///<param name="pTran">执行数据库操作的事务,如果不需要事务，则值为null</param>
        ///<exception cref="System.ArgumentNullException"><paramref name="pEntity"/>is null</exception>
        public void UpdateNotNull(TS75_02_SelectDetailLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

            // The same stamping as in Update runs before the null checks below, so the LastUpdate
            // checks test the values just assigned rather than the caller's values.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            // pIsModified records whether any SET clause was appended. Each clause ends with a
            // comma that is trimmed once all properties have been checked.
            Boolean pIsModified = false;
            List<SqlParameter> pParameterList = new List<SqlParameter>();
            StringBuilder pSbSql = new StringBuilder();
            pSbSql.Append("update [TS75_02_SelectDetailLog] set ");
            if (pEntity.LastUpdateDateTime != null)
            {
                pSbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter pParameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                pParameter.Value = pEntity.LastUpdateDateTime;
                pParameterList.Add(pParameter);
                pIsModified = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                pSbSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter pParameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                pParameter.Value = pEntity.LastUpdatePersonID;
                pParameterList.Add(pParameter);
                pIsModified = true;
            }
            // From here on, each business column is written only when its property is non-null, so
            // a null property keeps the stored value instead of clearing it.
            if (pEntity.DetailID != null)
            {
                pSbSql.Append("[DetailID]=@DetailID,");
                SqlParameter pParameter = new SqlParameter("@DetailID", SqlDbType.VarChar, 50);
                pParameter.Value = pEntity.DetailID;
                pParameterList.Add(pParameter);
                pIsModified = true;
            }
            if (pEntity.ExQuestionID != null)
            {
                pSbSql.Append("[ExQuestionID]=@ExQuestionID,");
                SqlParameter pParameter = new SqlParameter("@ExQuestionID", SqlDbType.VarChar, 50);
                pParameter.Value = pEntity.ExQuestionID;
                pParameterList.Add(pParameter);
                pIsModified = true;
            }
            if (pEntity.StudentAnswer != null)
            {
                pSbSql.Append("[StudentAnswer]=@StudentAnswer,");
                SqlParameter pParameter = new SqlParameter("@StudentAnswer", SqlDbType.VarChar, 50);
                pParameter.Value = pEntity.StudentAnswer;
                pParameterList.Add(pParameter);
                pIsModified = true;
            }
            if (pEntity.IsRight != null)
            {
                pSbSql.Append("[IsRight]=@IsRight,");
                SqlParameter pParameter = new SqlParameter("@IsRight", SqlDbType.Int, 4);
                pParameter.Value = pEntity.IsRight;
                pParameterList.Add(pParameter);
                pIsModified = true;
            }
            if (pEntity.AnswerTime != null)
            {
                pSbSql.Append("[AnswerTime]=@AnswerTime,");
                SqlParameter pParameter = new SqlParameter("@AnswerTime", SqlDbType.Int, 4);
                pParameter.Value = pEntity.AnswerTime;
                pParameterList.Add(pParameter);
                pIsModified = true;
            }
            // With nothing to set, the method returns without touching the database, because an
            // empty SET list would not be valid SQL.
            if (!pIsModified)
            {
                return;
            }
            // This drops the trailing comma of the last SET clause. For example, "set
            // [DetailID]=@DetailID,[IsRight]=@IsRight," becomes "set
            // [DetailID]=@DetailID,[IsRight]=@IsRight" before the WHERE clause is appended.
            pSbSql.Remove(pSbSql.Length - 1, 1);
            pSbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The key and school parameters are added after the SET parameters, but binding is by
            // name, so their place in the list does not matter.
            SqlParameter pPrimaryKeyParameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            pPrimaryKeyParameter.Value = pEntity.TID;
            pParameterList.Add(pPrimaryKeyParameter);
            SqlParameter pSchoolIDParameter = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // CurrentUserInfo.SchoolID is read directly here; it is the same value stamped into
            // pEntity.SchoolID above.
            pSchoolIDParameter.Value = this.CurrentUserInfo.SchoolID;
            pParameterList.Add(pSchoolIDParameter);

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, pSbSql.ToString(), pParameterList.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, pSbSql.ToString(), pParameterList.ToArray());
            }
        }
        ///<summary>
        /// 更新一条已存在的数据库记录(对于实体的属性为null，将不做更新操作)
        ///</summary>
        ///<param name="pEntity">准备进行更新操作的实体,实体的主键属性值不能为null</param>
        ///<exception cref="System.ArgumentNullException"><paramref name="pEntity"/>is null</exception>
        public void UpdateNotNull(TS75_02_SelectDetailLogInfo pEntity)
        {
            // Null here means the partial update runs without a transaction.
            this.UpdateNotNull(pEntity, null);
        }
        #endregion
        #region Delete
        ///<summary>
        /// 删除一条已存在的数据库记录, 实体的主键属性值不能为null
        ///</summary>
        ///<param name="pEntity">准备进行删除操作的实体,实体的主键属性值不能为null</param>
        ///<exception cref="System.ArgumentNullException"><paramref name="pEntity"/>is null</exception>
        ///<exception cref="System.ArgumentException">当<paramref name="pEntity"/>主键属性的值为null时引发</exception>
        public void Delete(TS75_02_SelectDetailLogInfo pEntity)
        {
            // Null here means the soft delete runs without a transaction.
            this.Delete(pEntity, null);
        }

        ///<summary>
        /// 删除一条已存在的数据库记录, 实体的主键属性值不能为null
        ///</summary>
        ///<param name="pEntity">准备进行删除操作的实体,实体的主键属性值不能为null</param>
        ///<param name="pTran">执行数据库操作的事务,如果不需要事务，则值为null</param>
        ///<exception cref="System.ArgumentNullException"><paramref name="pEntity"/>is null</exception>
        ///<exception cref="System.ArgumentException">当<paramref name="pEntity"/>的主键属性的值为null时引发</exception>
        public void Delete(TS75_02_SelectDetailLogInfo pEntity, IDbTransaction pTran)
        {
            // The entity overloads reject a null entity, but the ID overload below simply ignores
            // a null ID.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // A missing key is rejected with ArgumentException, whereas the Guid? overload returns
            // silently when given a null ID.
            if (pEntity.TID == null)
            {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // The actual soft delete happens in the ID overload, which is keyed by TID and the
            // current school.
            this.Delete(pEntity.TID, pTran);
        }

        ///<summary>
        /// 删除一条已存在的数据库记录
        ///</summary>
        ///<param name="pID">准备删除的实体的标识</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null ID is a no-op, with no exception and no query.
            if (pID == null)
            {
                return;
            }
            StringBuilder pSbSql = new StringBuilder();
            // This is a soft delete: the row stays in the table with IsDelete=1.
            // LastUpdateDateTime comes from the database server's getdate(), not from the
            // application clock that Create and Update use.
            pSbSql.AppendFormat("update [TS75_02_SelectDetailLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The parameters are supplied by name, so their order in this array does not have to
            // follow the SQL text.
            SqlParameter[] parameters = new SqlParameter[]{new SqlParameter() 
            { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID },new SqlParameter()
            { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID },
               new SqlParameter() { ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier,Size = 16, Value = pID } };

            // A non-null transaction is cast to SqlTransaction exactly as in the write methods
            // above.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, pSbSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, pSbSql.ToString(), parameters);
            }
        }
        void ICRUDable<TS75_02_SelectDetailLogInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // A boxed Guid or null converts to Guid?; any other type throws InvalidCastException
            // before any SQL is built.
            Guid? pIDObject = (Guid?)pID;
            this.Delete(pIDObject, pTran);
        }

        ///<summary>
        /// 删除一组数据库记录
        ///</summary>
        ///<param name="pEntities">准备删除的实体集合</param>
        ///<param name="pTran">执行数据库操作的事务,如果不需要事务，则值为null</param>
        ///<exception cref="System.ArgumentNullException"><paramref name="pEntities"/>集合中的元素为null</exception>
        public void Delete(TS75_02_SelectDetailLogInfo[] pEntities, IDbTransaction pTran)
        {
            // pEntities itself must not be null, because its Length is read before any check.
            Guid?[] pIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                // Every element is checked before any SQL runs, so a null element stops the whole
                // batch with nothing deleted. The exception names "pEntity", not the array
                // parameter.
                if (pEntities[i] == null)
                {
                    throw new System.ArgumentNullException("pEntity");
                }
                // A null TID is passed through as a null Guid?. Unlike the single-entity Delete,
                // no ArgumentException is raised for it here.
                pIDs[i] = pEntities[i].TID;
            }
            this.Delete(pIDs, pTran);
        }

        ///<summary>
        /// 删除一组数据库记录
        ///</summary>
        ///<param name="pEntities">准备删除的实体集合</param>
        ///<exception cref="System.ArgumentNullException"><paramref name="pEntities"/>集合中的元素为null</exception>
        public void Delete(TS75_02_SelectDetailLogInfo[] pEntities)
        {
            // Null here means the batch runs without a transaction.
            this.Delete(pEntities, null);
        }

        ///<summary>
        /// 删除一条已存在的数据库记录
        ///</summary>
        ///<param name="pIDs">准备删除的实体的标识数组</param>
        public void Delete(Guid?[] pIDs)
        {
            // Null here means the batch runs without a transaction.
            this.Delete(pIDs, null);
        }

        ///<summary>
        /// 删除一条已存在的数据库记录
        ///</summary>
        ///<param name="pIDs">准备删除的实体的标识数组</param>
        ///<param name="pTran">执行数据库操作的事务,如果不需要事务，则值为null</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns early; otherwise the IN list below would have nothing
            // in it.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            StringBuilder pValueSb = new StringBuilder();
            // Each ID is quoted and followed by a comma. For example, IDs a and b give 'a','b',
            // and the trailing comma is cut off by the Substring call below.
            foreach (Guid? pID in pIDs)
            {
                pValueSb.AppendFormat("'{0}',", pID.ToString());
            }
            StringBuilder pSbSql = new StringBuilder();
            // One UPDATE statement soft-deletes all listed rows of the current school. IDs that
            // belong to other schools are left unchanged by the SchoolID filter.
            pSbSql.Append("update [TS75_02_SelectDetailLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                " where [TID] in (" + pValueSb.ToString().Substring(0, pValueSb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            // Only the person and school values are bound as parameters; the IDs are already in
            // the SQL text.
            SqlParameter[] parameters = new SqlParameter[]{new SqlParameter() 
            { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID },new SqlParameter()
            { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID } };
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, pSbSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, pSbSql.ToString(), parameters);
            }
        }
        void ICRUDable<TS75_02_SelectDetailLogInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element when ToArray enumerates it, so an element that is
            // not a Guid throws InvalidCastException before any SQL is built.
            Guid?[] pIDsObject = pIDs.Cast<Guid?>().ToArray();
            this.Delete(pIDsObject, pTran);
        }

        void ICRUDable<TS75_02_SelectDetailLogInfo>.Delete(object[] pIDs)
        {
            // This is the same conversion as the overload above, with no transaction.
            Guid?[] pIDsObject = pIDs.Cast<Guid?>().ToArray();
            this.Delete(pIDsObject, null);
        }
        #endregion

        #region Query

        ///<summary>
        /// 按照一定的查询条件查询出实体的记录
        ///</summary>
        ///<param name="pWhereConditions">过滤条件</param>
        ///<param name="pOrderBys">排序条件</param>
        ///<returns>查询结果的实体集合</returns>
        public TS75_02_SelectDetailLogInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder pSbSql = new StringBuilder();
            // The base filter limits results to live rows of the current school. The generated
            // WHERE and ORDER BY fragments are appended directly after it as text.
            pSbSql.AppendFormat("select * from [TS75_02_SelectDetailLog] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
            pSbSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            pSbSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<TS75_02_SelectDetailLogInfo> pEntities = new List<TS75_02_SelectDetailLogInfo>();
            // Rows are streamed and each one is loaded into a new entity. An empty result gives an
            // empty array, not null.
            using (System.Data.SqlClient.SqlDataReader pReader = SQLHelper.ExecuteReader(pSbSql.ToString()))
            {
                while (pReader.Read())
                {
                    TS75_02_SelectDetailLogInfo pEntity;
                    Load(pReader, out pEntity);
                    pEntities.Add(pEntity);
                }
            }
            return pEntities.ToArray();
        }

        ///<summary>
        /// 独立分页函数
        ///</summary>
        ///<param name="pWhereConditions">过滤条件</param>
        ///<param name="pOrderBys">排序条件</param>
        ///<param name="pPageSize">每页大小</param>
        ///<param name="pCurrentPageIndex">当期页码，页码从0开始</param>
        ///<returns>PagedQueryResult</returns>
        public PagedQueryResult<TS75_02_SelectDetailLogInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Three builders are used: one for the body of the row query, one for the ORDER BY
            // list inside row_number(), and one for a count query with the same filters.
            StringBuilder pSqlSb = new StringBuilder();
            StringBuilder pOrderSqlSb = new StringBuilder();
            StringBuilder pCountSqlSb = new StringBuilder();
            // The body starts at " * from" with no select keyword. The Insert below adds a prefix
            // so the final text reads select * from (select row_number() over(order by ...) as
            // ___rn, * from ...).
            pSqlSb.AppendFormat(" * from [TS75_02_SelectDetailLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            pCountSqlSb.AppendFormat("select count(1) from [TS75_02_SelectDetailLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition pWhereCondition in pWhereConditions)
                {
                    // Each condition is joined with AND into both the row query and the count
                    // query, so RowCount describes the same filtered set that the pages come from.
                    pSqlSb.AppendFormat(" and {0}", pWhereCondition.GetExpression());
                    pCountSqlSb.AppendFormat(" and {0}", pWhereCondition.GetExpression());
                }
            }

            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy pOrder in pOrderBys)
                {
                    // Field names are wrapped in brackets with any ] doubled, so a name such as
                    // a]b becomes [a]]b]. Any direction other than Asc is written as desc.
                    pOrderSqlSb.AppendFormat("[{0}] {1},", (pOrder.FieldName ?? string.Empty).Replace("]", "]]"), pOrder.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // This removes the trailing comma left by the last ORDER BY entry.
                pOrderSqlSb.Remove(pOrderSqlSb.Length - 1, 1);
            }
            else
            {
                // When the caller gives no ordering, rows are numbered by TID descending, because
                // row_number() requires an ORDER BY.
                pOrderSqlSb.AppendFormat("[TID] desc");
            }

            pSqlSb.Insert(0, "select * from (select row_number() over(order by " + pOrderSqlSb.ToString() + ") as ___rn,");
            // The page window works like this: with pPageSize 20 and pCurrentPageIndex 2, ___rn
            // must be greater than 40 and at most 60, which selects rows 41 to 60. The outer order
            // by ___rn returns the page in numbered order.
            pSqlSb.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<TS75_02_SelectDetailLogInfo> pResult = new PagedQueryResult<TS75_02_SelectDetailLogInfo>();

            List<TS75_02_SelectDetailLogInfo> pEntities = new List<TS75_02_SelectDetailLogInfo>();
            using (System.Data.SqlClient.SqlDataReader pReader = SQLHelper.ExecuteReader(pSqlSb.ToString()))
            {
                while (pReader.Read())
                {
                    TS75_02_SelectDetailLogInfo pEntity;
                    Load(pReader, out pEntity);
                    pEntities.Add(pEntity);
                }
            }

            // The entities hold only the requested page; the total count comes from the separate
            // query below.
            pResult.Entities = pEntities.ToArray();


            // The count runs as a separate query after the page has been read. It ignores paging,
            // so it reports every matching live row of the school.
            int pRowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(pCountSqlSb.ToString()));
            pResult.RowCount = pRowCount;
            int pN = 0;

            // PageCount rounds up. For example, 45 rows with page size 20 gives a quotient of 2
            // and a remainder of 5, and the increment makes 3 pages; 40 rows gives exactly 2
            // pages. A pPageSize of 0 makes Math.DivRem throw DivideByZeroException here, after
            // both queries have already run.
            pResult.PageCount = Math.DivRem(pRowCount, pPageSize, out pN);
            if (pN > 0)
                 pResult.PageCount++;
            return pResult;
        }

        ///<summary>
        /// 根据实体的属性,进行实体查询
        ///</summary>
        ///<param name="pQueryEntity">封装了查询条件的实体，实体属性可以为null(如果属性类型为值类型，则属性类型需要为Nullable),以实体做为查询条件</param>
        ///<param name="pOrderBys">排序条件</param>
        ///<returns>符合查询条件的实体集合</returns>
        public TS75_02_SelectDetailLogInfo[] QueryByEntity(TS75_02_SelectDetailLogInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // The entity's non-null properties become equality conditions, and the result then
            // follows the same path and filters as Query.
            IWhereCondition[] pConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.Query(pConditions, pOrderBys);
        }

        ///<summary>
        /// 根据实体的属性,进行实体的分页查询
        ///</summary>
        ///<param name="pQueryEntity">封装了查询条件的实体，实体属性可以为null(如果属性类型为值类型，则属性类型需要为Nullable),以实体做为查询条件</param>
        ///<param name="pOrderBys">排序条件</param>
        ///<param name="pPageSize">分页大小</param>
        ///<param name="pCurrentPageIndex">当前页码，页码从从0开始</param>
        ///<returns>符合查询条件的实体集合</returns>
        public PagedQueryResult<TS75_02_SelectDetailLogInfo> PagedQueryByEntity(TS75_02_SelectDetailLogInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // This is the same conversion as QueryByEntity, followed by the row_number() paging of
            // PagedQuery.
            IWhereCondition[] pConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(pConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        ///<summary>
        /// 根据指定的实体对象构造其可以作为相等查询的组合查询条件
        ///</summary>
        ///<param name="pQueryEntity">封装了查询信息的实体</param>
        ///<returns>相等查询的组合查询条件IWhereCondition[]</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS75_02_SelectDetailLogInfo pQueryEntity)
        {
            // pQueryEntity must not be null, because its properties are read without a check.
            // SchoolID and IsDelete are never turned into conditions here; Query and PagedQuery
            // add their own filters on those columns.
            List<EqualsCondition> switchItems = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                switchItems.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                switchItems.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                switchItems.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                switchItems.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                switchItems.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.DetailID != null)
            {
                switchItems.Add(new EqualsCondition() { FieldName = "DetailID", Value = pQueryEntity.DetailID });
            }
            if (pQueryEntity.ExQuestionID != null)
            {
                switchItems.Add(new EqualsCondition() { FieldName = "ExQuestionID", Value = pQueryEntity.ExQuestionID });
            }
            if (pQueryEntity.StudentAnswer != null)
            {
                switchItems.Add(new EqualsCondition() { FieldName = "StudentAnswer", Value = pQueryEntity.StudentAnswer });
            }
            if (pQueryEntity.IsRight != null)
            {
                switchItems.Add(new EqualsCondition() { FieldName = "IsRight", Value = pQueryEntity.IsRight });
            }
            if (pQueryEntity.AnswerTime != null)
            {
                switchItems.Add(new EqualsCondition() { FieldName = "AnswerTime", Value = pQueryEntity.AnswerTime });
            }
            // If no property is set, the array is empty, and PagedQuery then adds no extra
            // condition beyond its school and IsDelete filter.
            return switchItems.ToArray();
        }
        #endregion

        #region Load

        ///<summary>
        /// 从指定IDataReader中加载实体
        ///</summary>
        ///<param name="pReader">IDataReader</param>
        ///<param name="pInstance">输出被加载实体的引用</param>
        public static void Load(IDataReader pReader, out TS75_02_SelectDetailLogInfo pInstance)
        {
            // A new entity is created for every row, and its persistence handle is attached and
            // loaded before any property is filled.
            pInstance = new DALMERO.Entity.TS75_02_SelectDetailLogInfo();
            pInstance.PersistenceHandle = new Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();
            // Each column is copied only when it is not DBNull, so a NULL column leaves the
            // property at its default value. The casts unbox the reader value, so a column whose
            // database type does not match the cast type throws InvalidCastException.
            if (pReader["TID"] != DBNull.Value)
            {
                // TID is read as a Guid, matching the UniqueIdentifier parameter used when writing
                // it.
                pInstance.TID = (Guid?)pReader["TID"];
            }
            if (pReader["SchoolID"] != DBNull.Value)
            {
                pInstance.SchoolID = (String)pReader["SchoolID"];
            }
            if (pReader["CreateDateTime"] != DBNull.Value)
            {
                // The date columns unbox to DateTime?, matching the SqlDbType.DateTime parameters
                // used on write.
                pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            }
            if (pReader["CreatePersonID"] != DBNull.Value)
            {
                pInstance.CreatePersonID = (String)pReader["CreatePersonID"];
            }
            if (pReader["LastUpdateDateTime"] != DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            }
            if (pReader["LastUpdatePersonID"] != DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (String)pReader["LastUpdatePersonID"];
            }
            if (pReader["IsDelete"] != DBNull.Value)
            {
                // IsDelete, IsRight and AnswerTime are read as Int32, matching the SqlDbType.Int
                // parameters used when writing them.
                pInstance.IsDelete = (Int32?)pReader["IsDelete"];
            }
            if (pReader["DetailID"] != DBNull.Value)
            {
                pInstance.DetailID = (String)pReader["DetailID"];
            }
            if (pReader["ExQuestionID"] != DBNull.Value)
            {
                pInstance.ExQuestionID = (String)pReader["ExQuestionID"];
            }
            if (pReader["StudentAnswer"] != DBNull.Value)
            {
                pInstance.StudentAnswer = (String)pReader["StudentAnswer"];
            }
            if (pReader["IsRight"] != DBNull.Value)
            {
                pInstance.IsRight = (Int32?)pReader["IsRight"];
            }
            if (pReader["AnswerTime"] != DBNull.Value)
            {
                pInstance.AnswerTime = (Int32?)pReader["AnswerTime"];
            }


        }
        #endregion
    }
}
