/*
 * Reads and writes rows of the TS31_02_NoteUpLoad table through SQLHelper, and every statement
 * here is limited to the SchoolID of the current user, which is obtained by casting
 * CurrentUserInfo to BasicUserInfo. Create and the Update methods stamp the audit columns on the
 * entity before building parameterized SQL. Deletes never remove rows: they set IsDelete to 1, and
 * the read methods skip those rows, except GetAll(true). Each read method turns reader rows into
 * entities through the static Load method. Every overload without a transaction passes null, and
 * in that case the statement runs outside any transaction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using DALMERO.Utility;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL
{
    /// <summary>
    /// 数据访问实现:系统附件
    /// </summary>
    public class TS31_02_NoteUpLoadDAO : BaseWSDAO, ICRUDable<TS31_02_NoteUpLoadInfo>, IQueryable<TS31_02_NoteUpLoadInfo>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pUserInfo"></param>
        public TS31_02_NoteUpLoadDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }

        #region 创建

        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="pEntity"></param>
        public void Create(TS31_02_NoteUpLoadInfo pEntity)
        {
            // Passing a null transaction makes the insert run on its own rather than inside a
            // caller's transaction.
            Create(pEntity, null);
        }

        /// <summary>
        /// 创建一个实体对象
        /// </summary>
        /// <param name="pEntity">要创建的实体对象</param>
        /// <param name="pTran">事务对象</param>
        public void Create(TS31_02_NoteUpLoadInfo pEntity, System.Data.IDbTransaction pTran)
        {
            // The null check runs before anything is written to the entity, so a null argument
            // fails before the current user is read.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            //由对象解析值，并生成SQL语句和参数
            //设置创建人，默认值，创建时间等默认值
            BasicUserInfo _basicUserInfo = (BasicUserInfo)CurrentUserInfo;
            // The caller's SchoolID is always replaced with the current user's, so a row is only
            // ever inserted for that school. The creator and the last updater both start as the
            // same person.
            pEntity.SchoolID = _basicUserInfo.SchoolID; 
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = _basicUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = _basicUserInfo.PersonID;
            // A value of 0 marks the row as live. GetByID, Query and PagedQuery only return rows
            // where IsDelete=0.
            pEntity.IsDelete = 0;
            // The column list and the values list are built separately and joined when the
            // statement runs. Both must name the same 11 columns in the same order.
            StringBuilder _strSql_Field = new StringBuilder();
            StringBuilder _strSql_Param = new StringBuilder();
            _strSql_Field.Append("insert into [TS31_02_NoteUpLoad](");
            // TID comes from the entity, and Create never generates a key, so the caller must set
            // TID before calling it.
            _strSql_Field.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[NoteID],[FilesUrl],[Type])");
            _strSql_Param.Append(" values (");
            _strSql_Param.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@NoteID,@FilesUrl,@Type");
            _strSql_Param.Append(");");
            #region 参数
            // The array positions matter, because the values below are assigned by index rather
            // than by name. FilesUrl allows 150 characters and the other text columns allow 50.
            SqlParameter[] _params = new SqlParameter[]{
				new SqlParameter("@TID",System.Data.SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",System.Data.SqlDbType.VarChar,50),
				new SqlParameter("@CreateDateTime",System.Data.SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID",System.Data.SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime",System.Data.SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",System.Data.SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete",System.Data.SqlDbType.Int,4),
				new SqlParameter("@PersonID",System.Data.SqlDbType.VarChar,50),
				new SqlParameter("@NoteID",System.Data.SqlDbType.VarChar,50),
				new SqlParameter("@FilesUrl",System.Data.SqlDbType.VarChar,150),
				new SqlParameter("@Type",System.Data.SqlDbType.VarChar,50)};
			// Each index must match the declaration order above. For example, index 9 is @FilesUrl
			// and index 10 is @Type, so inserting a new parameter in the middle shifts every later
			// assignment.
			_params[0].Value = pEntity.TID;
			_params[1].Value = pEntity.SchoolID;
			_params[2].Value = pEntity.CreateDateTime;
			_params[3].Value = pEntity.CreatePersonID;
			_params[4].Value = pEntity.LastUpdateDateTime;
			_params[5].Value = pEntity.LastUpdatePersonID;
			_params[6].Value = pEntity.IsDelete;
			_params[7].Value = pEntity.PersonID;
			_params[8].Value = pEntity.NoteID;
			_params[9].Value = pEntity.FilesUrl;
			_params[10].Value = pEntity.Type;
            #endregion
            // When a transaction is given, it is cast to SqlTransaction. Any other IDbTransaction
            // implementation throws InvalidCastException here.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, _strSql_Field.ToString() + _strSql_Param.ToString(), _params);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, _strSql_Field.ToString() + _strSql_Param.ToString(), _params);
            }
        }
        #endregion

        #region 查询根据主键
        /// <summary>
        /// 根据主键获取一个实体对象
        /// </summary>
        /// <param name="pID">主键</param>
        /// <returns></returns>
        public TS31_02_NoteUpLoadInfo GetByID(Guid? pID)
        {
            // A null id returns null without touching the database.
            if (pID == null) return null;
            string primaryKeyValue = pID.ToString();

            StringBuilder _strSql = new StringBuilder();
            // The Guid and SchoolID are written into the SQL text. The IsDelete=0 filter means a
            // soft-deleted row is reported as not found, the same as a missing row.
            _strSql.AppendFormat("select * from [TS31_02_NoteUpLoad] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", primaryKeyValue, ((BasicUserInfo)CurrentUserInfo).SchoolID);

            TS31_02_NoteUpLoadInfo _result = null;
            // The using block disposes the reader even if Load throws.
            using (System.Data.SqlClient.SqlDataReader _dataReader = SQLHelper.ExecuteReader(_strSql.ToString()))
            {
                // If no row matches, the loop never runs and the method returns null.
                while (_dataReader.Read())
                {
                    TS31_02_NoteUpLoadDAO.Load(_dataReader, out _result);
                    // Only the first row is mapped. Any further matching rows are ignored.
                    break;//只找第一个
                }
            }
            return _result;
        }

        /// <summary>
        /// The object argument is unboxed to Guid?, so it must be a boxed Guid or null. Any other
        /// type throws InvalidCastException.
        /// </summary>
        TS31_02_NoteUpLoadInfo ICRUDable<TS31_02_NoteUpLoadInfo>.GetByID(object pID)
        {
            Guid? id = (Guid?)pID;
            return GetByID(id);
        }
        #endregion

        #region 查询所有
        /// <summary>
        /// 获取所有
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已删的记录</param>
        /// <returns></returns>
        public TS31_02_NoteUpLoadInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder _strSql = new StringBuilder();
            // When deleted rows are included, 1=1 only takes the place of the IsDelete test. The
            // SchoolID filter still applies in both branches.
            if (pIncludeDeleted)
            {
                _strSql.AppendFormat("select * from [TS31_02_NoteUpLoad] where 1=1  and SchoolID='{0}'", ((BasicUserInfo)CurrentUserInfo).SchoolID);
            }
            else
            {
                _strSql.AppendFormat("select * from [TS31_02_NoteUpLoad] where IsDelete=0  and SchoolID='{0}'", ((BasicUserInfo)CurrentUserInfo).SchoolID);
            }
            // If there are no rows, an empty array is returned, never null.
            List<TS31_02_NoteUpLoadInfo> _resultList = new List<TS31_02_NoteUpLoadInfo>();
            using (SqlDataReader _dataReader = SQLHelper.ExecuteReader(_strSql.ToString()))
            {
                while (_dataReader.Read())
                {
                    TS31_02_NoteUpLoadInfo _entity;
                    TS31_02_NoteUpLoadDAO.Load(_dataReader, out _entity);
                    _resultList.Add(_entity);
                }
            }
            return _resultList.ToArray();
        }
        /// <summary>
        /// 获取所有
        /// </summary>
        /// <returns></returns>
        public TS31_02_NoteUpLoadInfo[] GetAll()
        {
            // The parameterless form excludes soft-deleted rows.
            return this.GetAll(false);
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改一个实体对象
        /// </summary>
        /// <param name="pEntity">要修改的实体对象</param>
        /// <param name="pTran">事务对象</param>
        public void Update(TS31_02_NoteUpLoadInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            //由对象自身解析值，并生成SQL语句和参数
            pEntity.SchoolID = ((BasicUserInfo)CurrentUserInfo).SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = ((BasicUserInfo)CurrentUserInfo).PersonID;
            StringBuilder _strSql_Value = new StringBuilder();
            _strSql_Value.Append("update [TS31_02_NoteUpLoad] set ");
            // Unlike UpdateNotNull, all six columns are written whatever the entity holds, so the
            // entity should be fully loaded before calling this.
            _strSql_Value.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[NoteID]=@NoteID,[FilesUrl]=@FilesUrl,[Type]=@Type");
            // If the TID does not exist, or belongs to another school, no row is updated and no
            // error is raised, because the affected-row count from ExecuteNonQuery is discarded.
            _strSql_Value.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            #region 参数
            SqlParameter[] _params = new SqlParameter[]{
				new SqlParameter("@LastUpdateDateTime",System.Data.SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",System.Data.SqlDbType.VarChar,50),
				new SqlParameter("@PersonID",System.Data.SqlDbType.VarChar,50),
				new SqlParameter("@NoteID",System.Data.SqlDbType.VarChar,50),
				new SqlParameter("@FilesUrl",System.Data.SqlDbType.VarChar,150),
				new SqlParameter("@Type",System.Data.SqlDbType.VarChar,50),
				new SqlParameter("@TID",System.Data.SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",System.Data.SqlDbType.VarChar,50)};
			// As in Create, values are assigned by position. Indexes 6 and 7 are the key
			// parameters listed last in the declaration.
			_params[0].Value = pEntity.LastUpdateDateTime;
			_params[1].Value = pEntity.LastUpdatePersonID;
			_params[2].Value = pEntity.PersonID;
			_params[3].Value = pEntity.NoteID;
			_params[4].Value = pEntity.FilesUrl;
			_params[5].Value = pEntity.Type;
			_params[6].Value = pEntity.TID;
			// A null SchoolID on the current user is sent as DBNull.Value, because ADO.NET needs
			// DBNull to pass a SQL NULL.
			_params[7].Value = (object)((BasicUserInfo)CurrentUserInfo).SchoolID ?? DBNull.Value;
            #endregion
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, _strSql_Value.ToString(), _params);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, _strSql_Value.ToString(), _params);
            }
        }
        /// <summary>
        /// 修改一个实体对象
        /// </summary>
        /// <param name="pEntity">要修改的实体对象</param>
        public void Update(TS31_02_NoteUpLoadInfo pEntity)
        {
            // This overload runs outside any transaction.
            this.Update(pEntity, null);
        }
        /// <summary>
        /// 根据实体对象中不为空的属性更新相应数据表的数据
        /// </summary>
        /// <param name="pEntity"></param>
        public void UpdateNotNull(TS31_02_NoteUpLoadInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            //由对象自身解析值，并生成SQL语句和参数
            pEntity.SchoolID = ((BasicUserInfo)CurrentUserInfo).SchoolID;
            // LastUpdateDateTime is stamped just before the checks below, so its branch always
            // runs and that column is always part of the SET list.
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = ((BasicUserInfo)CurrentUserInfo).PersonID;
            bool _isChanged = false;
            // Each SET fragment and its parameter are added together, so the SQL text and the
            // parameter list stay in step.
            List<SqlParameter> _paramList = new List<SqlParameter>();
            StringBuilder _strSql_Value = new StringBuilder();
            _strSql_Value.Append("update [TS31_02_NoteUpLoad] set ");

            // For each property, a non-null value adds "[Column]=@Column," to the statement. Null
            // means "leave this column as it is", while an empty string counts as a value and is
            // written.
            if (pEntity.LastUpdateDateTime != null)
            {
                _strSql_Value.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter _LastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime, 8);
                _LastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
                _paramList.Add(_LastUpdateDateTime);
                _isChanged = true;
            }
            // LastUpdatePersonID can still be skipped here if the current user's PersonID is null.
            if (pEntity.LastUpdatePersonID != null)
            {
                _strSql_Value.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter _LastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar, 50);
                _LastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
                _paramList.Add(_LastUpdatePersonID);
                _isChanged = true;
            }
            // The remaining properties come from the caller. Setting only Type, for example,
            // updates Type plus the two audit columns and nothing else.
            if (pEntity.PersonID != null)
            {
                _strSql_Value.Append("[PersonID]=@PersonID,");
                SqlParameter _PersonID = new SqlParameter("@PersonID", System.Data.SqlDbType.VarChar, 50);
                _PersonID.Value = pEntity.PersonID;
                _paramList.Add(_PersonID);
                _isChanged = true;
            }
            if (pEntity.NoteID != null)
            {
                _strSql_Value.Append("[NoteID]=@NoteID,");
                SqlParameter _NoteID = new SqlParameter("@NoteID", System.Data.SqlDbType.VarChar, 50);
                _NoteID.Value = pEntity.NoteID;
                _paramList.Add(_NoteID);
                _isChanged = true;
            }
            if (pEntity.FilesUrl != null)
            {
                _strSql_Value.Append("[FilesUrl]=@FilesUrl,");
                SqlParameter _FilesUrl = new SqlParameter("@FilesUrl", System.Data.SqlDbType.VarChar, 150);
                _FilesUrl.Value = pEntity.FilesUrl;
                _paramList.Add(_FilesUrl);
                _isChanged = true;
            }
            if (pEntity.Type != null)
            {
                _strSql_Value.Append("[Type]=@Type,");
                SqlParameter _Type = new SqlParameter("@Type", System.Data.SqlDbType.VarChar, 50);
                _Type.Value = pEntity.Type;
                _paramList.Add(_Type);
                _isChanged = true;
            }
            if (!_isChanged)
            {
                return;
            }
            // This drops the trailing comma of the last SET fragment. For example, "set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[Type]=@Type," becomes "...=@Type".
            _strSql_Value.Remove(_strSql_Value.Length - 1, 1);
            _strSql_Value.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The key parameters are appended after the SET parameters. Their position in the list
            // does not matter, because SqlClient matches parameters by name.
            SqlParameter _Param_TID = new SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier, 16);
            _Param_TID.Value = pEntity.TID;
            _paramList.Add(_Param_TID);
            SqlParameter _Param_SchoolID = new SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar, 50);
            // As in Update, a null school on the current user is sent as DBNull.Value.
            _Param_SchoolID.Value = (object)((BasicUserInfo)CurrentUserInfo).SchoolID ?? DBNull.Value;
            _paramList.Add(_Param_SchoolID);
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, _strSql_Value.ToString(), _paramList.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, _strSql_Value.ToString(), _paramList.ToArray());
            }
        }
        /// <summary>
        /// 根据实体对象中不为空的属性更新相应数据表的数据
        /// </summary>
        /// <param name="pEntity"></param>
        public void UpdateNotNull(TS31_02_NoteUpLoadInfo pEntity)
        {
            // This overload runs outside any transaction.
            this.UpdateNotNull(pEntity, null);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除一个实体对象
        /// </summary>
        /// <param name="pEntity">要删除的实体对象</param>
        public void Delete(TS31_02_NoteUpLoadInfo pEntity)
        {
            // This overload runs outside any transaction.
            Delete(pEntity, null);
        }
        /// <summary>
        /// 删除一个实体对象
        /// </summary>
        /// <param name="pEntity">要删除的实体对象</param>
        /// <param name="pTran">事务对象</param>
        public void Delete(TS31_02_NoteUpLoadInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // A missing key is rejected with an exception here. The Guid? overload would instead
            // return silently for a null id.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // The entity only supplies its key. Its other properties are ignored by the delete.
            this.Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// 删除一个实体对象
        /// </summary>
        /// <param name="pID"></param>
        public void Delete(Guid? pID, System.Data.IDbTransaction pTran)
        {
            // A null id makes the call a no-op, with no query and no exception.
            if (pID == null) return;

            StringBuilder _strSql = new StringBuilder();
            // This is a soft delete: the row stays, IsDelete becomes 1, and the timestamp comes
            // from the database server's getdate() rather than the application clock.
            _strSql.AppendFormat(@"update [TS31_02_NoteUpLoad] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // These parameters are matched by name, so their order in the array does not matter.
            // The person and school come from the current user, not from the row.
            SqlParameter[] _params = new SqlParameter[] {
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=((BasicUserInfo)CurrentUserInfo).PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar,Size=50,Value=((BasicUserInfo)CurrentUserInfo).SchoolID},
                new SqlParameter(){ParameterName="@TID",SqlDbType=System.Data.SqlDbType.UniqueIdentifier,Size=16,Value=pID}
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, _strSql.ToString(), _params);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, _strSql.ToString(), _params);
            }
        }
        /// <summary>
        /// The object argument must be a boxed Guid or null, otherwise the unboxing cast throws.
        /// </summary>
        void ICRUDable<TS31_02_NoteUpLoadInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
        {
            Guid? id = (Guid?)pID;
            this.Delete(id, pTran);
        }

        /// <summary>
        /// 删除一组实体对象
        /// </summary>
        /// <param name="pEntities">要删除的实体对象数组</param>
        /// <param name="pTran">事务对象</param>
        public void Delete(TS31_02_NoteUpLoadInfo[] pEntities, System.Data.IDbTransaction pTran)
        {
            // A null array throws NullReferenceException at Length. A null element throws
            // ArgumentNullException before any SQL runs, so nothing is deleted in that case.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                    throw new ArgumentNullException("pEntity");
                // Unlike the single-entity Delete, a null TID is not rejected here. It is passed
                // on as a null entry in the id array.
                ids[i] = pEntities[i].TID;
            }
            // All ids go into one UPDATE statement, so the whole set is soft-deleted by a single
            // command.
            this.Delete(ids, pTran);
        }
        /// <summary>
        /// 删除一组实体对象
        /// </summary>
        /// <param name="pEntities">要删除的实体对象数组</param>
        public void Delete(TS31_02_NoteUpLoadInfo[] pEntities)
        {
            // This overload runs outside any transaction.
            this.Delete(pEntities, null);
        }
        /// <summary>
        /// 删除一组实体对象
        /// </summary>
        /// <param name="pIDs">实体对象标识数组</param>
        public void Delete(Guid?[] pIDs)
        {
            // This overload runs outside any transaction.
            this.Delete(pIDs, null);
        }
        /// <summary>
        /// 删除一组指定的实体对象
        /// </summary>
        /// <param name="pIDs"></param>
        public void Delete(Guid?[] pIDs, System.Data.IDbTransaction pTran)
        {
            // A null or empty array returns early. This also guarantees the id text below is
            // non-empty, so the Substring call has a trailing comma to strip.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            StringBuilder _strIDs = new StringBuilder();
            // Each id is quoted and followed by a comma. For example, two ids give 'g1','g2', and
            // the last comma is cut off when the IN list is built below.
            foreach (Guid? _ID in pIDs)
            {
                _strIDs.AppendFormat("'{0}',", _ID.ToString());
            }

            StringBuilder _strSql = new StringBuilder();
            // The ids are written into the IN list as literals, and only the person and school are
            // parameters. The SchoolID filter leaves rows of other schools untouched, even if
            // their ids are in the list.
            _strSql.Append(@"update [TS31_02_NoteUpLoad] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + _strIDs.ToString().Substring(0, _strIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] _params = new SqlParameter[] {
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=((BasicUserInfo)CurrentUserInfo).PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar,Size=50,Value=((BasicUserInfo)CurrentUserInfo).SchoolID}
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, _strSql.ToString(), _params);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, _strSql.ToString(), _params);
            }
        }

        void ICRUDable<TS31_02_NoteUpLoadInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element, so every element must be a boxed Guid or null.
            // ToArray performs all the casts before any delete runs. A null array makes Cast throw
            // ArgumentNullException.
            Guid?[] ids = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Guid?>(pIDs));
            this.Delete(ids, pTran);
        }

        void ICRUDable<TS31_02_NoteUpLoadInfo>.Delete(object[] pIDs)
        {
            // This is the same conversion as the transactional overload, but it runs with no
            // transaction.
            Guid?[] ids = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Guid?>(pIDs));
            this.Delete(ids, null);
        }
        #endregion

        #region 高级查询
        /// <summary>
        /// 高级查询
        /// </summary>
        /// <param name="pWhereConditions"></param>
        /// <param name="pOrderBys"></param>
        /// <returns></returns>
        public TS31_02_NoteUpLoadInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder _strSql = new StringBuilder();
            // Soft-deleted rows and other schools are always excluded. The WHERE and ORDER BY text
            // from SQLUtil is appended after this base filter exactly as returned.
            _strSql.AppendFormat("select * from [TS31_02_NoteUpLoad] where [IsDelete]=0 and [SchoolID]='{0}' ", ((BasicUserInfo)CurrentUserInfo).SchoolID);
            _strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            _strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            // If nothing matches, the result is an empty array.
            List<TS31_02_NoteUpLoadInfo> _resultList = new List<TS31_02_NoteUpLoadInfo>();
            using (SqlDataReader _dataReader = SQLHelper.ExecuteReader(_strSql.ToString()))
            {
                while (_dataReader.Read())
                {
                    TS31_02_NoteUpLoadInfo _entity;
                    TS31_02_NoteUpLoadDAO.Load(_dataReader, out _entity);
                    _resultList.Add(_entity);
                }
            }
            return _resultList.ToArray();
        }

        #endregion

        #region 分页查询
        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="pWhereConditions">查询条件</param>
        /// <param name="pOrderBys">排序方式</param>
        /// <param name="pPageSize">页大小</param>
        /// <param name="pCurrentPageIndex">当前页码</param>
        /// <returns></returns>
        public PagedQueryResult<TS31_02_NoteUpLoadInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Two statements are built side by side: one selects the page and one counts all
            // matching rows. Both receive the same filters so the total agrees with the pages.
            StringBuilder _strSql = new StringBuilder();
            StringBuilder _strCountSql = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();
            // ##ORDERBY## is a placeholder that is replaced once the order list is known.
            // row_number numbers the filtered rows from 1 in that order, and the outer query
            // selects the page by that number.
            _strSql.AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [TS31_02_NoteUpLoad]  where [IsDelete]=0 and [SchoolID]='{0}'  ", ((BasicUserInfo)CurrentUserInfo).SchoolID);
            _strCountSql.AppendFormat("select count(1) from [TS31_02_NoteUpLoad]  where [IsDelete]=0 and [SchoolID]='{0}'  ", ((BasicUserInfo)CurrentUserInfo).SchoolID);
            // Each condition is joined with " and " to both statements. With null conditions, only
            // the base filter applies.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition _condition in pWhereConditions)
                {
                    _strSql.AppendFormat(" and {0}", _condition.GetExpression());
                    _strCountSql.AppendFormat(" and {0}", _condition.GetExpression());
                }
            }
            // Each field name is wrapped in brackets and sorts ascending only for
            // OrderByDirections.Asc; any other direction gives desc. The trailing comma is then
            // removed.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy _orderBy in pOrderBys)
                {
                    sbOrder.AppendFormat("[{0}] {1},", _orderBy.FieldName, _orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                sbOrder.Remove(sbOrder.Length - 1, 1);
            }
            else
            {
                // row_number requires an order, so [TID] desc is used when none is given.
                sbOrder.AppendFormat("[TID] desc");
            }
            _strSql.Replace("##ORDERBY##", sbOrder.ToString());
            // Page indexes start at 0. For example, a page size of 10 with index 2 gives ___rn>20
            // and ___rn<=30, which is rows 21 to 30.
            _strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            PagedQueryResult<TS31_02_NoteUpLoadInfo> _result = new PagedQueryResult<TS31_02_NoteUpLoadInfo>();
            List<TS31_02_NoteUpLoadInfo> _entityList = new List<TS31_02_NoteUpLoadInfo>();
            // The page is read and its reader closed before the count query runs. Each uses its
            // own SQLHelper call.
            using (SqlDataReader _dataReader = SQLHelper.ExecuteReader(_strSql.ToString()))
            {
                while (_dataReader.Read())
                {
                    TS31_02_NoteUpLoadInfo _entity;
                    TS31_02_NoteUpLoadDAO.Load(_dataReader, out _entity);
                    _entityList.Add(_entity);
                }
            }
            // Each entity is loaded from a row that also carries the ___rn column. Load ignores
            // that column.
            _result.Entities = _entityList.ToArray();
            int _count = Convert.ToInt32(SQLHelper.ExecuteScalar(_strCountSql.ToString()));
            _result.RowCount = _count;
            int _remainder = 0;
            // This rounds the page count up. For example, 25 rows with a page size of 10 gives 2
            // with remainder 5, which becomes 3 pages, and 0 rows gives 0 pages. A page size of 0
            // throws DivideByZeroException.
            _result.PageCount = Math.DivRem(_count, pPageSize, out _remainder);
            if (_remainder > 0)
            {
                _result.PageCount++;
            }
            return _result;
        }
        #endregion

        /// <summary>
        /// 根据查询实体查询一组实体对象
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <param name="pOrderBys"></param>
        /// <returns></returns>
        public TS31_02_NoteUpLoadInfo[] QueryByEntity(TS31_02_NoteUpLoadInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Every non-null property of the query entity becomes an equality filter. Query then
            // adds the IsDelete and SchoolID filters itself.
            IWhereCondition[] _where = GetWhereConditionByEntity(pQueryEntity);
            return Query(_where, pOrderBys);
        }

        /// <summary>
        /// 根据查询实体查询分页结果
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <param name="pOrderBys"></param>
        /// <param name="pPageSize"></param>
        /// <param name="pCurrentPageIndex"></param>
        /// <returns></returns>
        public PagedQueryResult<TS31_02_NoteUpLoadInfo> PagedQueryByEntity(TS31_02_NoteUpLoadInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // This uses the same equality filters as QueryByEntity, but the results come back one
            // page at a time with the row and page counts.
            IWhereCondition[] _where = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(_where, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        /// <summary>
        /// 根据查询实体创建查询条件
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <returns></returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS31_02_NoteUpLoadInfo pQueryEntity)
        {
            // One EqualsCondition is added for each non-null property. SchoolID and IsDelete are
            // skipped, because the query methods already filter on them. A query entity with every
            // property null gives an empty array, so no extra filter is added. A null query entity
            // throws NullReferenceException.
            List<EqualsCondition> _where = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                // Setting TID narrows the query to at most one row, since TID is the key GetByID
                // and Delete use.
                _where.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                _where.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                _where.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                _where.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                _where.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.PersonID != null)
            {
                _where.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID });
            }
            if (pQueryEntity.NoteID != null)
            {
                _where.Add(new EqualsCondition() { FieldName = "NoteID", Value = pQueryEntity.NoteID });
            }
            if (pQueryEntity.FilesUrl != null)
            {
                _where.Add(new EqualsCondition() { FieldName = "FilesUrl", Value = pQueryEntity.FilesUrl });
            }
            if (pQueryEntity.Type != null)
            {
                _where.Add(new EqualsCondition() { FieldName = "Type", Value = pQueryEntity.Type });
            }
            return _where.ToArray();
        }

        #region 加载实体
        /// <summary>
        /// 加载一个实体对象
        /// </summary>
        /// <param name="pReader">SQL语句执行得到的DataReader</param>
        /// <param name="pInstance">要加载数据的实体对象</param>
        public static void Load(System.Data.IDataReader pReader, out TS31_02_NoteUpLoadInfo pInstance)
        {
            // Each row becomes a new instance with its own new PersistenceHandle, and that
            // handle's Load is called before any column is copied.
            pInstance = new TS31_02_NoteUpLoadInfo();
            ((DALMERO.Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            ((DALMERO.Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle.Load();
            // A database NULL leaves the property at its default value. Each cast expects the
            // exact CLR type of the column; for example, IsDelete must come back as int, otherwise
            // InvalidCastException is thrown. Reading by name requires every column to be present
            // in the result, which select * provides.
            if (pReader["TID"] != System.DBNull.Value)
            {
                pInstance.TID = (System.Guid)pReader["TID"];
            }
            if (pReader["SchoolID"] != System.DBNull.Value)
            {
                pInstance.SchoolID = (System.String)pReader["SchoolID"];
            }
            if (pReader["CreateDateTime"] != System.DBNull.Value)
            {
                pInstance.CreateDateTime = (System.DateTime)pReader["CreateDateTime"];
            }
            if (pReader["CreatePersonID"] != System.DBNull.Value)
            {
                pInstance.CreatePersonID = (System.String)pReader["CreatePersonID"];
            }
            if (pReader["LastUpdateDateTime"] != System.DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (System.DateTime)pReader["LastUpdateDateTime"];
            }
            if (pReader["LastUpdatePersonID"] != System.DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (System.String)pReader["LastUpdatePersonID"];
            }
            if (pReader["IsDelete"] != System.DBNull.Value)
            {
                pInstance.IsDelete = (System.Int32)pReader["IsDelete"];
            }
            if (pReader["PersonID"] != System.DBNull.Value)
            {
                pInstance.PersonID = (System.String)pReader["PersonID"];
            }
            if (pReader["NoteID"] != System.DBNull.Value)
            {
                pInstance.NoteID = (System.String)pReader["NoteID"];
            }
            if (pReader["FilesUrl"] != System.DBNull.Value)
            {
                pInstance.FilesUrl = (System.String)pReader["FilesUrl"];
            }
            if (pReader["Type"] != System.DBNull.Value)
            {
                pInstance.Type = (System.String)pReader["Type"];
            }
        }
        #endregion
        
    }
}
