/*
 * Reads and writes rows of the [TS15_03_MicWeb_Teacher] table on behalf of one logged-in user, and
 * every statement is limited to that user's CurrentUserInfo.SchoolID. Deleting is logical: rows
 * get IsDelete=1 and stay in the table, and every read except GetAll(true) skips them. Each write
 * method takes an optional IDbTransaction; the overloads without one pass null, and the work then
 * runs through SQLHelper without a transaction. Each read turns rows into entities through the
 * static Load method, and GetWhereConditionByEntity turns a sample entity into equality conditions
 * that QueryByEntity and PagedQueryByEntity pass to Query and PagedQuery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Entity;
using DALMERO.DAL.Base;


namespace DALMERO.DAL
{
    /// <summary>
    /// 数据访问层
    /// </summary>
    public class TS15_03_MicWeb_TeacherDAO : BaseWSDAO, ICRUDable<TS15_03_MicWeb_TeacherInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS15_03_MicWeb_TeacherInfo>
    {
        /// <summary>
        /// The user info goes to the base class, and every method below reads the school and person
        /// identifiers from CurrentUserInfo, so one instance serves one user and one school.
        /// </summary>
        public TS15_03_MicWeb_TeacherDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        #region ICRUDable 成员

        /// <summary>
        /// 创建一个新的实体
        /// </summary>
        /// <param name="pEntity">要创建的实体</param>
        public void Create(TS15_03_MicWeb_TeacherInfo pEntity)
        {
            // A null transaction makes the two-argument overload run the insert on its own instead
            // of inside a caller's transaction.
            Create(pEntity, null);
        }
        /// <summary>
        /// 创建一个新的实体
        /// </summary>
        /// <param name="pTran">数据库事务对象</param>
        /// <param name="pEntity">要创建的实体</param>
        public void Create(TS15_03_MicWeb_TeacherInfo pEntity, IDbTransaction pTran)
        {
            // The check comes before any stamping, because the next step writes into the entity
            // and would fail on null anyway.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }


            #region 设置公共字段的值
            // The caller's entity is changed in place: whatever SchoolID, audit fields or IsDelete
            // it carried are replaced, and after the call the caller sees the values that were
            // stored. TID is not assigned here, so the caller supplies the key.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // CreateDateTime and LastUpdateDateTime come from two separate DateTime.Now calls, so
            // they can differ by a few ticks. The time is the application server's clock, while
            // the Delete methods use the database's getdate().
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;
            #endregion

            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [TS15_03_MicWeb_Teacher](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[MicID],[TeacherID],[Major],[TeachingCharacteristics],[Pic_Url],[SchoolCode],[MicCode],[RealName],[Remark],[IsShow])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@MicID,@TeacherID,@Major,@TeachingCharacteristics,@Pic_Url,@SchoolCode,@MicCode,@RealName,@Remark,@IsShow);");

            // The parameter order matches the column list in the insert text, and the index-based
            // assignments below rely on that order. Adding a column means changing the column
            // list, the value list, this array and the indexes together.
            SqlParameter[] parameters = new SqlParameter[] {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@MicID", SqlDbType.VarChar,50),
					new SqlParameter("@TeacherID", SqlDbType.VarChar,500),
					new SqlParameter("@Major", SqlDbType.VarChar,500),
					new SqlParameter("@TeachingCharacteristics", SqlDbType.VarChar,500),
					new SqlParameter("@Pic_Url", SqlDbType.VarChar,150),
					new SqlParameter("@SchoolCode", SqlDbType.VarChar,50),
					new SqlParameter("@MicCode", SqlDbType.VarChar,50),
					new SqlParameter("@RealName", SqlDbType.VarChar,50),
					new SqlParameter("@Remark", SqlDbType.VarChar,500),
					new SqlParameter("@IsShow", SqlDbType.Int,4)};

            // Each value is copied from the entity after the stamping above, so parameters 1 to 6
            // carry the values set by this method and not the caller's.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.MicID;
            parameters[8].Value = pEntity.TeacherID;
            parameters[9].Value = pEntity.Major;
            parameters[10].Value = pEntity.TeachingCharacteristics;
            parameters[11].Value = pEntity.Pic_Url;
            parameters[12].Value = pEntity.SchoolCode;
            parameters[13].Value = pEntity.MicCode;
            parameters[14].Value = pEntity.RealName;
            parameters[15].Value = pEntity.Remark;
            parameters[16].Value = pEntity.IsShow;

            // The transaction is cast to SqlTransaction, so an IDbTransaction from any other
            // provider throws InvalidCastException here before anything runs.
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
        /// 根据主键，获得一个实体
        /// </summary>
        /// <param name="pID">主键的值</param>
        /// <returns>获得的实体</returns>
        public TS15_03_MicWeb_TeacherInfo GetByID(Guid? pID)
        {
            // A missing key returns null at once, the same result as a key that matches no row.
            if (!pID.HasValue)
            {
                return null;
            }

            string strID=pID.ToString();

            StringBuilder strSql = new StringBuilder();
            // The key is written into the text in its standard Guid form. Rows from another school
            // and logically deleted rows are filtered out, so such a key returns null just like an
            // unknown one.
            strSql.AppendFormat("select * from [TS15_03_MicWeb_Teacher] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",strID,CurrentUserInfo.SchoolID);
          
            TS15_03_MicWeb_TeacherInfo entity = null;
                      
            using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is mapped, and the break stops the loop. If nothing is read,
                // entity keeps its initial null.
                while (dr.Read())
                {
                    TS15_03_MicWeb_TeacherDAO.Load(dr, out entity);
                    break;
                }
            }

            return entity;
        }
        /// <summary>
        /// 根据主键，获得一个实体
        /// </summary>
        /// <param name="pID">主键的值</param>
        /// <returns>获得的实体</returns>
        TS15_03_MicWeb_TeacherInfo ICRUDable<TS15_03_MicWeb_TeacherInfo>.GetByID(object pID)
        {
            // Unboxing to Guid? accepts a boxed Guid or null. Any other type, such as a string
            // key, throws InvalidCastException.
            System.Guid? _id = (System.Guid?)pID;
            return GetByID(_id);
        }

        /// <summary>
        /// 获得所有的实体
        /// </summary>
        /// <param name="pIncludeDeleted">是否包括已经被删除的对象。true-包括 false-不包括</param>
        /// <returns>获得的实体列表</returns>
        public TS15_03_MicWeb_TeacherInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();

            // Both branches filter by the user's school; they differ only in whether rows with
            // IsDelete=1 are included.
            if (pIncludeDeleted)
            {
                // "1=1" stands where the IsDelete filter would go, so both statements end with the
                // same "and SchoolID=..." clause.
                strSql.AppendFormat("select * from [TS15_03_MicWeb_Teacher] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [TS15_03_MicWeb_Teacher] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }


            // Rows are collected in reader order. The statement has no ORDER BY, so the order of
            // the returned array is not fixed, and a school with no rows gets an empty array, not
            // null.
            List<TS15_03_MicWeb_TeacherInfo> listEntities = new List<TS15_03_MicWeb_TeacherInfo>();
            using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {
                    TS15_03_MicWeb_TeacherInfo _TS15_03_MicWeb_TeacherEntity;
                    TS15_03_MicWeb_TeacherDAO.Load(dr, out _TS15_03_MicWeb_TeacherEntity);

                    listEntities.Add(_TS15_03_MicWeb_TeacherEntity);
                }
            }

            return listEntities.ToArray();
        }
        /// <summary>
        /// 获得所有未被删除的对象
        /// </summary>
        /// <returns>获得的实体列表</returns>
        public TS15_03_MicWeb_TeacherInfo[] GetAll()
        {
            // The parameterless overload returns only rows that are not logically deleted.
            return GetAll(false);
        }
        /// <summary>
        /// 修改对象 只有主键一致。所有属性都将被修改
        /// 
        /// 使用此方法时应谨慎，如果只要更新个别栏位
        /// 请使用UpdateNotNull
        /// </summary>
        /// <param name="pTran">数据库事务对象</param>
        /// <param name="pEntity">要修改的对象</param>
        public void Update(TS15_03_MicWeb_TeacherInfo pEntity, IDbTransaction pTran)
        {
            // Update writes every column in its SET list from the entity, so a null property
            // stores NULL over the existing value.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            #region 设置公共字段的值
            // SchoolID is reset to the current user's school before the statement is built, but
            // the WHERE clause takes it again straight from CurrentUserInfo. Either way, a TID
            // belonging to another school matches no row, and nothing changes.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            #endregion
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS15_03_MicWeb_Teacher] set ");

            // CreateDateTime, CreatePersonID, SchoolID and IsDelete are not in this list, so an
            // update never changes who created a row or when, and never deletes or restores it.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[MicID]=@MicID,[TeacherID]=@TeacherID,[Major]=@Major,[TeachingCharacteristics]=@TeachingCharacteristics,[Pic_Url]=@Pic_Url,[SchoolCode]=@SchoolCode,[MicCode]=@MicCode,[RealName]=@RealName,[Remark]=@Remark,[IsShow]=@IsShow");
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The parameters are matched by name, so the order here differs from the SET list
            // without harm. The index assignments below still have to follow this array's order.
            SqlParameter[] parameters = new SqlParameter[] {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@MicID", SqlDbType.VarChar,50),
					new SqlParameter("@TeacherID", SqlDbType.VarChar,500),
					new SqlParameter("@Major", SqlDbType.VarChar,500),
					new SqlParameter("@TeachingCharacteristics", SqlDbType.VarChar,500),
					new SqlParameter("@Pic_Url", SqlDbType.VarChar,150),
					new SqlParameter("@SchoolCode", SqlDbType.VarChar,50),
					new SqlParameter("@MicCode", SqlDbType.VarChar,50),
					new SqlParameter("@RealName", SqlDbType.VarChar,50),
					new SqlParameter("@Remark", SqlDbType.VarChar,500),
					new SqlParameter("@IsShow", SqlDbType.Int,4),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.MicID;
            parameters[3].Value = pEntity.TeacherID;
            parameters[4].Value = pEntity.Major;
            parameters[5].Value = pEntity.TeachingCharacteristics;
            parameters[6].Value = pEntity.Pic_Url;
            parameters[7].Value = pEntity.SchoolCode;
            parameters[8].Value = pEntity.MicCode;
            parameters[9].Value = pEntity.RealName;
            parameters[10].Value = pEntity.Remark;
            parameters[11].Value = pEntity.IsShow;
            parameters[12].Value = pEntity.TID;
            // The school filter value is read from CurrentUserInfo and not from the entity, though
            // both hold the same value after the stamping above.
            parameters[13].Value = CurrentUserInfo.SchoolID;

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
        /// 修改对象 只有主键一致。所有属性都将被修改
        /// 
        /// 使用此方法时应谨慎，如果只要更新个别栏位
        /// 请使用UpdateNotNull
        /// </summary>
        /// <param name="pEntity">要修改的对象</param>
        public void Update(TS15_03_MicWeb_TeacherInfo pEntity)
        {
            // Same as the transactional overload, run without a transaction.
            Update(pEntity, null);
        }
        /// <summary>
        /// 更新实体的非空属性(属性：Not Null)
        /// </summary>
        /// <param name="pTran">数据库事务对象</param>
        /// <param name="pEntity">包含要更新信息的实体</param>
        public void UpdateNotNull(TS15_03_MicWeb_TeacherInfo pEntity, IDbTransaction pTran)
        {
            // UpdateNotNull writes only the properties that are not null, so a caller can change
            // one field by filling only that property and TID.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            #region 设置公共字段的值
            // Because LastUpdateDateTime is stamped here, its branch below always adds an
            // assignment, so the SET list always holds at least that column.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            #endregion

            // flag records whether any assignment was added, and paraList grows in step with the
            // SET text so that every placeholder has a matching parameter.
            bool flag = false;
            List<SqlParameter> paraList = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS15_03_MicWeb_Teacher] set ");
			// Each block adds one "[Column]=@Column," piece and its parameter together. A new
			// column needs both, or the statement refers to a placeholder with no parameter.
			if (pEntity.LastUpdateDateTime != null)
			{
				SqlParameter para_LastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
                para_LastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
				paraList.Add(para_LastUpdateDateTime);
				strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				flag = true;
			}
			if (pEntity.LastUpdatePersonID != null)
			{
				SqlParameter para_LastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                para_LastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
				paraList.Add(para_LastUpdatePersonID);
				strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				flag = true;
			}
			if (pEntity.MicID != null)
			{
				SqlParameter para_MicID = new SqlParameter("@MicID", SqlDbType.VarChar,50);
                para_MicID.Value = pEntity.MicID;
				paraList.Add(para_MicID);
				strSql.Append("[MicID]=@MicID,");
				flag = true;
			}
			if (pEntity.TeacherID != null)
			{
				SqlParameter para_TeacherID = new SqlParameter("@TeacherID", SqlDbType.VarChar,500);
                para_TeacherID.Value = pEntity.TeacherID;
				paraList.Add(para_TeacherID);
				strSql.Append("[TeacherID]=@TeacherID,");
				flag = true;
			}
			if (pEntity.Major != null)
			{
				SqlParameter para_Major = new SqlParameter("@Major", SqlDbType.VarChar,500);
                para_Major.Value = pEntity.Major;
				paraList.Add(para_Major);
				strSql.Append("[Major]=@Major,");
				flag = true;
			}
			if (pEntity.TeachingCharacteristics != null)
			{
				SqlParameter para_TeachingCharacteristics = new SqlParameter("@TeachingCharacteristics", SqlDbType.VarChar,500);
                para_TeachingCharacteristics.Value = pEntity.TeachingCharacteristics;
				paraList.Add(para_TeachingCharacteristics);
				strSql.Append("[TeachingCharacteristics]=@TeachingCharacteristics,");
				flag = true;
			}
			if (pEntity.Pic_Url != null)
			{
				SqlParameter para_Pic_Url = new SqlParameter("@Pic_Url", SqlDbType.VarChar,150);
                para_Pic_Url.Value = pEntity.Pic_Url;
				paraList.Add(para_Pic_Url);
				strSql.Append("[Pic_Url]=@Pic_Url,");
				flag = true;
			}
            if (pEntity.SchoolCode != null)
            {
                SqlParameter para_SchoolCode = new SqlParameter("@SchoolCode", SqlDbType.VarChar, 50);
                para_SchoolCode.Value = pEntity.SchoolCode;
                paraList.Add(para_SchoolCode);
                strSql.Append("[SchoolCode]=@SchoolCode,");
                flag = true;
            }
            if (pEntity.MicCode != null)
            {
                SqlParameter para_MicCode = new SqlParameter("@MicCode", SqlDbType.VarChar, 50);
                para_MicCode.Value = pEntity.MicCode;
                paraList.Add(para_MicCode);
                strSql.Append("[MicCode]=@MicCode,");
                flag = true;
            }
            if (pEntity.RealName != null)
            {
                SqlParameter para_RealName = new SqlParameter("@RealName", SqlDbType.VarChar, 50);
                para_RealName.Value = pEntity.RealName;
                paraList.Add(para_RealName);
                strSql.Append("[RealName]=@RealName,");
                flag = true;
            }
			if (pEntity.Remark != null)
			{
				SqlParameter para_Remark = new SqlParameter("@Remark", SqlDbType.VarChar,500);
                para_Remark.Value = pEntity.Remark;
				paraList.Add(para_Remark);
				strSql.Append("[Remark]=@Remark,");
				flag = true;
			}
			// IsShow is written when it holds any value, including 0. Only null leaves the stored
			// value as it is.
			if (pEntity.IsShow != null)
			{
				SqlParameter para_IsShow = new SqlParameter("@IsShow", SqlDbType.Int,4);
                para_IsShow.Value = pEntity.IsShow;
				paraList.Add(para_IsShow);
				strSql.Append("[IsShow]=@IsShow,");
				flag = true;
			}
            

            // With no assignments there is nothing to send, and the method returns before building
            // the WHERE clause.
            if (!flag)
            {
                return;
            }

            // Every SET piece ends with a comma, so the last one is dropped. For example,
            // "[LastUpdateDateTime]=@LastUpdateDateTime,[IsShow]=@IsShow," becomes
            // "...[IsShow]=@IsShow" before " where" is added.
            strSql.Remove(strSql.Length - 1, 1);
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The key and school parameters are added after the optional ones. Their position in
            // the list does not matter, because they are bound by name.
            SqlParameter para_TID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            para_TID.Value = pEntity.TID;
            paraList.Add(para_TID);
            SqlParameter para_SchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            para_SchoolID.Value = CurrentUserInfo.SchoolID;
            paraList.Add(para_SchoolID);

            // The same transaction rule as in Create applies: a transaction that is not a
            // SqlTransaction fails on the cast.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paraList.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paraList.ToArray());

            }
            return;

        }
        /// <summary>
        /// 更新实体的非空属性(属性：Not Null)
        /// </summary>
        /// <param name="pEntity">包含更新信息的实体</param>
        public void UpdateNotNull(TS15_03_MicWeb_TeacherInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
        }
        /// <summary>
        /// 逻辑删除一个实体(请谨慎使用)
        /// </summary>
        /// <param name="pEntity">要删除的实体</param>
        public void Delete(TS15_03_MicWeb_TeacherInfo pEntity)
        {
            Delete(pEntity, null);
        }
        /// <summary>
        /// 逻辑删除一个实体(请谨慎使用)
        /// </summary>
        /// <param name="pTran">数据库事务对象</param>
        /// <param name="pEntity">要删除的实体</param>
        public void Delete(TS15_03_MicWeb_TeacherInfo pEntity, IDbTransaction pTran)
        {
            // A null entity is refused here, unlike the Guid? overload, which treats a missing key
            // as a no-op.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // An entity without a key is treated as a caller error and throws, while Delete(Guid?,
            // ...) silently ignores a null key.
            if (!pEntity.TID.HasValue)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// 根据实体ID，逻辑删除实体对象(请谨慎使用)
        /// </summary>
        /// <param name="pTran">数据库事务对象</param>
        /// <param name="pID">实体ID</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null key means nothing to delete, and the method returns without touching the
            // database.
            if (!pID.HasValue) { return; }
            StringBuilder strSql = new StringBuilder();
            // The row is kept: it gets IsDelete=1 and a new last-update stamp. getdate() uses the
            // database server's clock, unlike Create and Update, which use DateTime.Now on the
            // application side.
            strSql.AppendFormat("update [TS15_03_MicWeb_Teacher] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;"); 

            // The person ID is sent as NVarChar here, while Create and Update send it as VarChar.
            // The school again comes from CurrentUserInfo, so a key from another school updates no
            // rows.
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID },
                new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value =CurrentUserInfo.SchoolID},new SqlParameter() { ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value = pID}};

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(),parameters);
            }
        }
        /// <summary>
        /// 根据实体ID，逻辑删除实体对象(请谨慎使用)
        /// </summary>
        /// <param name="pTran">数据库事务对象</param>
        /// <param name="pID">实体ID</param>
        void ICRUDable<TS15_03_MicWeb_TeacherInfo>.Delete(object pID, IDbTransaction pTran)
        {
            System.Guid? _id = (System.Guid?)pID;
            Delete(_id, pTran);
        }
        /// <summary>
        /// 批量逻辑删除一批实体
        /// </summary>
        /// <param name="pTran">事务对象</param>
        /// <param name="pEntities">要删除的实体数组</param>
        public void Delete(TS15_03_MicWeb_TeacherInfo[] pEntities, IDbTransaction pTran)
        {
            // The array is read before any check, so a null pEntities throws
            // NullReferenceException from .Length and not ArgumentNullException.
            Guid?[] pIDs = new Guid?[pEntities.Length];

            for (int i = 0; i < pEntities.Length; i++)
            {
                // A null element aborts the whole batch before any SQL runs. The exception names
                // "pEntity" and not the array parameter. An element whose TID is null is copied as
                // null and not rejected.
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                pIDs[i] = pEntities[i].TID;
            }

            Delete(pIDs, pTran);
        }
        /// <summary>
        /// 批量逻辑删除一批实体
        /// </summary>
        /// <param name="pEntities">要删除的实体数组</param>
        public void Delete(TS15_03_MicWeb_TeacherInfo[] pEntities)
        {
            Delete(pEntities, null);
        }
        /// <summary>
        /// 批量逻辑删除一批实体
        /// </summary>
        /// <param name="pIDs">要删除的对象的主键数组</param>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }
        /// <summary>
        /// 批量逻辑删除一批实体
        /// </summary>
        /// <param name="pTran">事务对象</param>
        /// <param name="pIDs">要删除的对象的主键数组</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns at once, which also keeps the IN list below from being
            // empty.
            if (pIDs == null || pIDs.Length == 0) { return; }

            StringBuilder strpIDs = new StringBuilder();
            // Each ID becomes a quoted item followed by a comma. For IDs g1 and g2 the builder
            // holds "'g1','g2',", and the Substring below drops the last character, giving
            // "'g1','g2'".
            foreach (Guid? _pid in pIDs)
            {
                strpIDs.AppendFormat("'{0}',", _pid.ToString());
            }
            StringBuilder strSql = new StringBuilder();
            // All listed rows are marked in one statement, so inside a transaction the batch
            // succeeds or fails as a whole. Only rows of the current school are affected, and IDs
            // that match nothing are ignored.
            strSql.Append("update [TS15_03_MicWeb_Teacher] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + strpIDs.ToString().Substring(0, strpIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            // Only the person and school values are bound as parameters, because the IDs are
            // already written into the IN list text.
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID },
                new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value =CurrentUserInfo.SchoolID}};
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
        /// 根据实体ID，批量逻辑删除实体对象(请谨慎使用)
        /// </summary>
        /// <param name="pTran">数据库事务对象</param>
        /// <param name="pIDs">实体ID数组</param>
        void ICRUDable<TS15_03_MicWeb_TeacherInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?>() runs lazily, and ToArray forces it: boxed Guid values and nulls
            // convert, while any other element type throws InvalidCastException. A null pIDs
            // throws from Cast before the null check in the typed overload can run.
            Guid?[] _pIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(_pIDs, pTran);
        }

        /// <summary>
        /// 根据实体ID，批量逻辑删除实体对象(请谨慎使用)
        /// </summary>
        /// <param name="pIDs">实体ID数组</param>
        void ICRUDable<TS15_03_MicWeb_TeacherInfo>.Delete(object[] pIDs)
        {

            // Same conversion as the transactional overload, then the batch runs without a
            // transaction.
            Guid?[] _pIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(_pIDs, null);

        }

        #endregion

        #region IQueryable<TS15_03_MicWeb_Teacher> 成员

        /// <summary>
        /// 使用Where查询条件，对实体对象进行查询
        /// </summary>
        /// <param name="pWhereConditions">Where查询条件</param>
        /// <returns>获得的实体列表</returns>
        public TS15_03_MicWeb_TeacherInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {

            StringBuilder strSql = new StringBuilder();
            // The base filter ends with a space, so whatever the SQLUtil helpers return is
            // appended straight after it. The school and IsDelete filters always apply, whatever
            // conditions are passed.
            strSql.AppendFormat("select * from [TS15_03_MicWeb_Teacher] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
            // The WHERE and ORDER BY fragments are produced by SQLUtil, so their form (including
            // any leading "and" or "order by") is decided there and not in this method.
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));


            List<TS15_03_MicWeb_TeacherInfo> listEntities = new List<TS15_03_MicWeb_TeacherInfo>();
            // Every row from the query is mapped with Load; with no matches the result is an empty
            // array.
            using (SqlDataReader dr = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {

                    TS15_03_MicWeb_TeacherInfo _TS15_03_MicWeb_TeacherEntity;
                    TS15_03_MicWeb_TeacherDAO.Load(dr, out _TS15_03_MicWeb_TeacherEntity);

                    listEntities.Add(_TS15_03_MicWeb_TeacherEntity);
                }
            }
            return listEntities.ToArray();
        }

        /// <summary>
        /// 使用Where查询条件，分页对实体对象进行查询
        /// </summary>
        /// <param name="pWhereConditions">Where查询条件</param>
        /// <param name="pPageSize">每页显示的记录数</param>
        /// <param name="pCurrentPageIndex">当前显示页的索引。第一页的索引为0</param>
        /// <returns>使用分页查询的结果</returns>
        public PagedQueryResult<TS15_03_MicWeb_TeacherInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder strSql = new StringBuilder();           
            StringBuilder strSqlCount = new StringBuilder();
            StringBuilder strOrderBy = new StringBuilder();
            // PagedQuery builds its own ORDER BY for row_number(), because the window function
            // needs an ordering even when the caller gives none.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy _order in pOrderBys)
                {
                    // Field names go through QuoteName, so each one ends up as a bracketed
                    // identifier. For example, RealName with Desc gives "[RealName] desc,", and
                    // the trailing comma is removed after the loop.
                    strOrderBy.AppendFormat("{0} {1},", QuoteName(_order.FieldName), _order.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }

                strOrderBy.Remove(strOrderBy.Length - 1, 1);
            }
            else
            {
                // Without caller ordering, rows are numbered by TID in descending order, so page
                // boundaries stay fixed between calls while the data does not change.
                strOrderBy.Append("[TID] desc");
            }
            // The inner query numbers the filtered rows in the column ___rn, and the outer query,
            // closed further down, keeps only the rows of the requested page. The caller's
            // conditions must therefore be added before the closing parenthesis.
            strSql.AppendFormat("select * from (select row_number() over(order by {0}) as ___rn,* from [TS15_03_MicWeb_Teacher]  where [IsDelete]=0 and [SchoolID]='{1}'  ", strOrderBy.ToString(), this.CurrentUserInfo.SchoolID);
            // The count query repeats the same base filter, and the loop below gives it the same
            // conditions, so RowCount describes the same set of rows that is being paged.
            strSqlCount.AppendFormat("select count(1) from [TS15_03_MicWeb_Teacher]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);

            if (pWhereConditions != null)
            {

                foreach (IWhereCondition _condition in pWhereConditions)
                {
                    // Each condition is joined with " and " using its own GetExpression text. This
                    // differs from Query, which lets SQLUtil build the WHERE fragment.
                    strSql.AppendFormat(" and {0}", _condition.GetExpression());
                    strSqlCount.AppendFormat(" and {0}", _condition.GetExpression());
                }
            }

            // Pages are zero-based. With pPageSize 10 and pCurrentPageIndex 2, the filter is ___rn
            // >20 and ___rn <=30, which returns rows 21 to 30; an index past the last page returns
            // no rows.
            strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            

            PagedQueryResult<TS15_03_MicWeb_TeacherInfo> _result = new PagedQueryResult<TS15_03_MicWeb_TeacherInfo>();
            List<TS15_03_MicWeb_TeacherInfo> listEntities = new List<TS15_03_MicWeb_TeacherInfo>();
            using (SqlDataReader dr = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {
                    TS15_03_MicWeb_TeacherInfo _TS15_03_MicWeb_TeacherEntity;
                    TS15_03_MicWeb_TeacherDAO.Load(dr, out _TS15_03_MicWeb_TeacherEntity);

                    listEntities.Add(_TS15_03_MicWeb_TeacherEntity);
                }
            }

            _result.Entities = listEntities.ToArray();

            // The count runs as a separate statement after the page has been read.
            int _rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(strSqlCount.ToString()));
            _result.RowCount = _rowCount;
            int _tmpPageCount = 0;
            // Math.DivRem gives the number of full pages, and a remainder adds one partial page.
            // For example, 25 rows with page size 10 give 2 remainder 5, so PageCount is 3, and 0
            // rows give 0 pages. A pPageSize of 0 throws DivideByZeroException here.
            _result.PageCount = Math.DivRem(_rowCount, pPageSize, out _tmpPageCount);
            if (_tmpPageCount > 0)
            {
                _result.PageCount++;
            }

            return _result;
        }

        /// <summary>
        /// 使用查询实体对象，对实体对象进行查询。实体对象中非空的属性为Where查询条件
        /// </summary>
        /// <param name="pQueryEntity">实体对象（其中非空的属性为Where查询条件）</param>
        /// <returns>获得的实体列表</returns>
        public TS15_03_MicWeb_TeacherInfo[] QueryByEntity(TS15_03_MicWeb_TeacherInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // The sample entity's non-null properties become equality conditions, and the school
            // and deleted filters come from Query itself.
            IWhereCondition[] _whereConditions = TS15_03_MicWeb_TeacherDAO.GetWhereConditionByEntity(pQueryEntity);
            return this.Query(_whereConditions, pOrderBys);
        }
        /// <summary>
        /// 使用查询实体对象，分页对实体对象进行查询。实体对象中非空的属性为Where查询条件。
        /// </summary>
        /// <param name="pQueryEntity">实体对象（其中非空的属性为Where查询条件)</param>
        /// <param name="pPageSize">每页显示的记录数</param>
        /// <param name="pCurrentPageIndex">当前显示页的索引。第一页的索引为0</param>
        /// <returns>使用分页查询的实体列表</returns>
        public PagedQueryResult<TS15_03_MicWeb_TeacherInfo> PagedQueryByEntity(TS15_03_MicWeb_TeacherInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Paging and ordering follow PagedQuery, and the conditions come from the sample
            // entity as in QueryByEntity.
            IWhereCondition[] _whereConditions = TS15_03_MicWeb_TeacherDAO.GetWhereConditionByEntity(pQueryEntity);

            return this.PagedQuery(_whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 根据查询实体对象获得Where条件数组
        /// </summary>
        /// <param name="pQueryEntity">实体对象（其中非空的属性为Where查询条件)</param>
        /// <returns></returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS15_03_MicWeb_TeacherInfo pQueryEntity)
        {

            // A null pQueryEntity throws NullReferenceException at the first property check. Every
            // property left null adds no condition, so an all-null entity returns an empty array
            // and the query matches every row of the school that is not deleted.
            List<EqualsCondition> _listConditions = new List<EqualsCondition>();

            // SchoolID and IsDelete have no condition here, because Query and PagedQuery already
            // filter on both; a value set in those properties of the sample is ignored.
            if (pQueryEntity.TID != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.MicID != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "MicID", Value = pQueryEntity.MicID });
            }
            if (pQueryEntity.TeacherID != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "TeacherID", Value = pQueryEntity.TeacherID });
            }
            if (pQueryEntity.Major != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "Major", Value = pQueryEntity.Major });
            }
            if (pQueryEntity.TeachingCharacteristics != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "TeachingCharacteristics", Value = pQueryEntity.TeachingCharacteristics });
            }
            if (pQueryEntity.Pic_Url != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "Pic_Url", Value = pQueryEntity.Pic_Url });
            }
            if (pQueryEntity.SchoolCode != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "SchoolCode", Value = pQueryEntity.SchoolCode });
            }
            if (pQueryEntity.MicCode != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "MicCode", Value = pQueryEntity.MicCode });
            }
            if (pQueryEntity.RealName != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "RealName", Value = pQueryEntity.RealName });
            }
            if (pQueryEntity.Remark != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });
            }
            if (pQueryEntity.IsShow != null)
            {
                _listConditions.Add(new EqualsCondition() { FieldName = "IsShow", Value = pQueryEntity.IsShow });
            }

            // All conditions are exact matches on the given value, and they are combined with AND
            // by the query methods.
            return _listConditions.ToArray();

        }

        #endregion

        #region 内部使用方法
        /// <summary>
        /// 将字段名包装为SQL Server的方括号标识符
        /// </summary>
        /// <param name="pName">字段名</param>
        /// <returns>带方括号的标识符</returns>
        private static string QuoteName(string pName)
        {
            // The name is wrapped in square brackets, and any "]" inside it is doubled, so
            // "Real]Name" becomes "[Real]]Name]". A null name gives "[]".
            return "[" + (pName ?? string.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// DataReader转换为实体对象
        /// </summary>
        /// <param name="pReader"></param>
        /// <param name="pInstance"></param>
        public static void Load(IDataReader pReader, out TS15_03_MicWeb_TeacherInfo pInstance)
        {
            // A new entity is created for each row, and a PersistenceHandle is attached and its
            // Load() called before the columns are copied.
            pInstance = new TS15_03_MicWeb_TeacherInfo();
            #region 持久化对象设置

            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();

            #endregion


            // Each column is read by name, so the reader must contain all these columns, as the
            // "select *" queries above provide. A DBNull column leaves the property at its default
            // value.
            if (pReader["TID"] != DBNull.Value)
            {
                // The cast unboxes the column value directly, so it works only when the column
                // type matches the property: uniqueidentifier to Guid?, datetime to DateTime?, int
                // to int? and character data to string. A type mismatch throws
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
            if (pReader["IsDelete"] != DBNull.Value)
            {
                // A boxed int unboxes to int?, so an int column reads into the nullable property
                // without conversion.
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            }
            if (pReader["MicID"] != DBNull.Value)
            {
                pInstance.MicID = (string)pReader["MicID"];
            }
            if (pReader["TeacherID"] != DBNull.Value)
            {
                pInstance.TeacherID = (string)pReader["TeacherID"];
            }
            if (pReader["Major"] != DBNull.Value)
            {
                pInstance.Major = (string)pReader["Major"];
            }
            if (pReader["TeachingCharacteristics"] != DBNull.Value)
            {
                pInstance.TeachingCharacteristics = (string)pReader["TeachingCharacteristics"];
            }
            if (pReader["Pic_Url"] != DBNull.Value)
            {
                pInstance.Pic_Url = (string)pReader["Pic_Url"];
            }
            if (pReader["SchoolCode"] != DBNull.Value)
            {
                pInstance.SchoolCode = (string)pReader["SchoolCode"];
            }
            if (pReader["MicCode"] != DBNull.Value)
            {
                pInstance.MicCode = (string)pReader["MicCode"];
            }
            if (pReader["RealName"] != DBNull.Value)
            {
                pInstance.RealName = (string)pReader["RealName"];
            }
            if (pReader["Remark"] != DBNull.Value)
            {
                pInstance.Remark = (string)pReader["Remark"];
            }
            if (pReader["IsShow"] != DBNull.Value)
            {
                pInstance.IsShow = (int?)pReader["IsShow"];
            }
        }
        #endregion
    }
}
