/*
 * Reads and writes rows of the MS87_PreLesson table on SQL Server through the base class's
 * SQLHelper, always limited to the school of the user given to the constructor. Create and the
 * Update methods stamp school, time and person values onto the caller's entity before sending
 * parameterized SQL. Deletes never remove rows: they set IsDelete to 1, and every read except
 * GetAll(true) filters on IsDelete=0. Every read passes each returned row through the static Load
 * method, which copies columns onto a new entity. Queries take prepared condition and order
 * objects, or derive equality conditions from a sample entity through GetWhereConditionByEntity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Utility;

namespace DALMERO.DAL
{
    /// <summary>
    /// <para>表名：MS87_PreLesson</para>
    /// <para>表说明：备课表（表记录单位：优质课）</para>
    /// </summary>
    public class MS87_PreLessonDAO : BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS87_PreLessonInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS87_PreLessonInfo>
    {
        /// <summary>
        /// Hands the user info to the base class; the methods below read CurrentUserInfo from it
        /// for the school they filter by and the person they stamp.
        /// </summary>
        public MS87_PreLessonDAO(DALMERO.Utility.WSUserInfo pUserInfo)
            :base(pUserInfo)
        {
        }

        #region ICRUDable 成员

        /// <summary>
        /// 向数据库中插入一条新记录.
        /// </summary>
        /// <param name="pEntity">要插入的数据库记录所对应的实体</param>
        public void Create(MS87_PreLessonInfo pEntity)
        {
            // Passing null runs the insert outside any transaction.
            this.Create(pEntity, null);
        }

        /// <summary>
        /// 向数据库中插入一条新记录.
        /// </summary>
        /// <param name="pEntity">要插入的数据库记录所对应的实体</param>
        /// <param name="pTran">要参与事务的SqlTransaction</param>
        public void Create(MS87_PreLessonInfo pEntity, IDbTransaction pTran)
        {
            // A null entity is rejected before any field is stamped or any SQL is built.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // These stamps overwrite the caller's own entity object, so any school, time, person
            // or IsDelete value the caller set is replaced, and after the call the object holds
            // what was stored. TID is not generated here, so the caller must assign it before
            // calling.
            pEntity.SchoolID =  this.CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // New rows always start undeleted; the Delete overloads later flip this to 1.
            pEntity.IsDelete = 0;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [MS87_PreLesson](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[RoomID],[PreType],[PreTitle],[PreContent],[PreImgUrl],[PreFileUrl],[Remark],[sort],[IsLock])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@RoomID,@PreType,@PreTitle,@PreContent,@PreImgUrl,@PreFileUrl,@Remark,@sort,@IsLock);");
            // Array positions must match the index assignments below; adding a column means adding
            // it to the column list, the values list, this array and the assignments at the same
            // position.
            SqlParameter[] parameters = { 
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@RoomID", SqlDbType.VarChar,50),
					new SqlParameter("@PreType", SqlDbType.VarChar,50),
					new SqlParameter("@PreTitle", SqlDbType.VarChar,500),
					new SqlParameter("@PreContent", SqlDbType.VarChar,5000),
					new SqlParameter("@PreImgUrl", SqlDbType.VarChar,500),
					new SqlParameter("@PreFileUrl", SqlDbType.VarChar,500),
					new SqlParameter("@Remark", SqlDbType.VarChar,500),
					new SqlParameter("@sort", SqlDbType.Int,4),
					new SqlParameter("@IsLock", SqlDbType.Int,4)};
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.RoomID;
            parameters[8].Value = pEntity.PreType;
            parameters[9].Value = pEntity.PreTitle;
            parameters[10].Value = pEntity.PreContent;
            parameters[11].Value = pEntity.PreImgUrl;
            parameters[12].Value = pEntity.PreFileUrl;
            parameters[13].Value = pEntity.Remark;
            parameters[14].Value = pEntity.sort;
            parameters[15].Value = pEntity.IsLock;
            // A non-null transaction is cast to SqlTransaction, so any other IDbTransaction
            // implementation throws InvalidCastException here; the Update and Delete methods use
            // the same cast.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        #region ICRUDable 成员

        /// <summary>
        /// 依据主键从数据库中获取相应记录，并构造MS87_PreLessonInfo实体.
        /// </summary>
        /// <param name="pID">用于检索的主键</param>
        /// <returns>如果查询到记录则返回该数据实体，否则返回null</returns>
        public MS87_PreLessonInfo GetByID(System.Guid? pID)
        {
            // A null key returns null without touching the database.
            if (pID == null)
                return null;
            // The key goes into the SQL text in its default string form, which SQL Server converts
            // for comparison with the TID column.
            string strPID = pID.ToString();
            StringBuilder strSql = new StringBuilder();
            // A row is found only if it is undeleted and belongs to the current user's school, so
            // a TID from another school yields null just like a missing one.
            strSql.AppendFormat("select * from [MS87_PreLesson] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",strPID,this.CurrentUserInfo.SchoolID);
            MS87_PreLessonInfo searchObject = null;
            using (SqlDataReader dataReader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // At most one row is loaded; the break stops after the first even if more rows
                // match.
                while (dataReader.Read())
                {
                    Load(dataReader, out searchObject);
                    break;
                }
            }
            // Stays null when no row matched.
            return searchObject;
        }
        MS87_PreLessonInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS87_PreLessonInfo>.GetByID(object pID)
        {
            // The cast succeeds for a boxed Guid or null; any other type, such as a string holding
            // a GUID, throws InvalidCastException.
            System.Guid? local = (System.Guid?)pID;
            return this.GetByID(local);
        }

        #endregion

        /// <summary>
        /// 加载当前学校中的所有记录.
        /// </summary>
        /// <param name="pIncludeDeleted">是否已经被删除的记录</param>
        /// <returns></returns>
        public MS87_PreLessonInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql=new StringBuilder();
            // true also returns soft-deleted rows; both branches stay limited to the current
            // school, and 1=1 only keeps the same where shape as the other branch.
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [MS87_PreLesson] where 1=1  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [MS87_PreLesson] where IsDelete=0  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);            
            }
            List<MS87_PreLessonInfo> entities = new List<MS87_PreLessonInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    MS87_PreLessonInfo instance;
                    // Each row becomes a new entity through Load; no match gives an empty array,
                    // not null.
                    Load(reader, out instance);
                    entities.Add(instance);
                }
            }
            return entities.ToArray();
        }

        public MS87_PreLessonInfo[] GetAll()
        {
            // The parameterless form leaves out soft-deleted rows.
            return GetAll(false);
        }

        /// <summary>
        /// 更新数据库中的一条记录.
        /// </summary>
        /// <param name="pEntity">数据库记录对应的数据实体</param>
        /// <param name="pTran">要参与事务的SqlTransaction</param>
        public void Update(MS87_PreLessonInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // SchoolID is reset from the current user, so the where clause below can only match a
            // row in that school, whatever school the entity held.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime =  DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // Every column in the SET list is sent from the entity whether the caller set it or
            // not; UpdateNotNull sends only non-null properties. The create columns, SchoolID and
            // IsDelete are not in the SET list, so they never change here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS87_PreLesson] set ");
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[RoomID]=@RoomID,[PreType]=@PreType,[PreTitle]=@PreTitle,[PreContent]=@PreContent,[PreImgUrl]=@PreImgUrl,[PreFileUrl]=@PreFileUrl,[Remark]=@Remark,[sort]=@sort,[IsLock]=@IsLock");
            // Matching on TID and SchoolID means a key from another school updates no row;
            // IsDelete is not checked, so soft-deleted rows are updated too.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = { 
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),					
					new SqlParameter("@RoomID", SqlDbType.VarChar,50),
					new SqlParameter("@PreType", SqlDbType.VarChar,50),
					new SqlParameter("@PreTitle", SqlDbType.VarChar,500),
					new SqlParameter("@PreContent", SqlDbType.VarChar,5000),
					new SqlParameter("@PreImgUrl", SqlDbType.VarChar,500),
					new SqlParameter("@PreFileUrl", SqlDbType.VarChar,500),
					new SqlParameter("@Remark", SqlDbType.VarChar,500),
					new SqlParameter("@sort", SqlDbType.Int,4),
					new SqlParameter("@IsLock", SqlDbType.Int,4),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            // Indexes follow the array above, with TID and SchoolID last because they feed the
            // where clause.
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.RoomID;
            parameters[3].Value = pEntity.PreType;
            parameters[4].Value = pEntity.PreTitle;
            parameters[5].Value = pEntity.PreContent;
            parameters[6].Value = pEntity.PreImgUrl;
            parameters[7].Value = pEntity.PreFileUrl;
            parameters[8].Value = pEntity.Remark;
            parameters[9].Value = pEntity.sort;
            parameters[10].Value = pEntity.IsLock;
            parameters[11].Value = pEntity.TID;
            parameters[12].Value = pEntity.SchoolID;
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 更新数据库中的一条记录.
        /// </summary>
        /// <param name="pEntity">数据库记录对应的数据实体</param>
        public void Update(MS87_PreLessonInfo pEntity)
        {
            this.Update(pEntity, null);
        }

        /// <summary>
        /// 更新数据库中的一条记录中非空的项.
        /// 属性为NULL的项忽略.
        /// </summary>
        /// <param name="pEntity">数据库记录对应的数据实体</param>
        /// <param name="pTran">要参与事务的SqlTransaction</param>
        public void UpdateNotNull(MS87_PreLessonInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
          
            // These stamps are set on the caller's entity before the null checks below, so they
            // are treated like any other supplied value.
            pEntity.SchoolID =  this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime =  DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // required records whether any column reached the SET list; the statement is sent only
            // if one did.
            bool required = false;
            List<SqlParameter> parameters = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS87_PreLesson] set ");
            // LastUpdateDateTime was just assigned DateTime.Now, so this branch always runs and
            // required is already true by the check below; every call writes at least the
            // timestamp.
            if (pEntity.LastUpdateDateTime.HasValue)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                var sqlParameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                sqlParameter.Value = pEntity.LastUpdateDateTime;
                parameters.Add(sqlParameter);
                required = true;
            }
            // Skipped only when the current user's PersonID is null.
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                var sqlParameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                sqlParameter.Value = pEntity.LastUpdatePersonID;
                parameters.Add(sqlParameter);
                required = true;
            }
            // Each remaining column follows one pattern: a null property is left out of both the
            // SET text and the parameter list, so its stored value stays. Example: with only
            // PreTitle set (and a non-null person) the text becomes set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PreTitle]=@PreTitle,
            // with the trailing comma cut later.
            if (pEntity.RoomID != null)
            {
                strSql.Append("[RoomID]=@RoomID,");
                var sqlParameter = new SqlParameter("@RoomID", SqlDbType.VarChar, 50);
                sqlParameter.Value = pEntity.RoomID;
                parameters.Add(sqlParameter);
                required = true;
            }
            if (pEntity.PreType != null)
            {
                strSql.Append("[PreType]=@PreType,");
                var sqlParameter = new SqlParameter("@PreType", SqlDbType.VarChar, 50);
                sqlParameter.Value = pEntity.PreType;
                parameters.Add(sqlParameter);
                required = true;
            }
            if (pEntity.PreTitle != null)
            {
                strSql.Append("[PreTitle]=@PreTitle,");
                var sqlParameter = new SqlParameter("@PreTitle", SqlDbType.VarChar, 500);
                sqlParameter.Value = pEntity.PreTitle;
                parameters.Add(sqlParameter);
                required = true;
            }
            if (pEntity.PreContent != null)
            {
                strSql.Append("[PreContent]=@PreContent,");
                var sqlParameter = new SqlParameter("@PreContent", SqlDbType.VarChar, 5000);
                sqlParameter.Value = pEntity.PreContent;
                parameters.Add(sqlParameter);
                required = true;
            }
            if (pEntity.PreImgUrl != null)
            {
                strSql.Append("[PreImgUrl]=@PreImgUrl,");
                var sqlParameter = new SqlParameter("@PreImgUrl", SqlDbType.VarChar, 500);
                sqlParameter.Value = pEntity.PreImgUrl;
                parameters.Add(sqlParameter);
                required = true;
            }
            if (pEntity.PreFileUrl != null)
            {
                strSql.Append("[PreFileUrl]=@PreFileUrl,");
                var sqlParameter = new SqlParameter("@PreFileUrl", SqlDbType.VarChar, 500);
                sqlParameter.Value = pEntity.PreFileUrl;
                parameters.Add(sqlParameter);
                required = true;
            }
            if (pEntity.Remark != null)
            {
                strSql.Append("[Remark]=@Remark,");
                var sqlParameter = new SqlParameter("@Remark", SqlDbType.VarChar, 500);
                sqlParameter.Value = pEntity.Remark;
                parameters.Add(sqlParameter);
                required = true;
            }
            // sort and IsLock are compared with null only, so a value of 0 is still written.
            if (pEntity.sort != null)
            {
                strSql.Append("[sort]=@sort,");
                var sqlParameter = new SqlParameter("@sort", SqlDbType.Int, 4);
                sqlParameter.Value = pEntity.sort;
                parameters.Add(sqlParameter);
                required = true;
            }
            if (pEntity.IsLock != null)
            {
                strSql.Append("[IsLock]=@IsLock,");
                var sqlParameter = new SqlParameter("@IsLock", SqlDbType.Int, 4);
                sqlParameter.Value = pEntity.IsLock;
                parameters.Add(sqlParameter);
                required = true;
            }
            if (!required)
                return;
            // Drops the comma left by the last appended column, e.g. ...[IsLock]=@IsLock, becomes
            // ...[IsLock]=@IsLock before the where clause.
            strSql.Remove(strSql.Length - 1, 1);
            // TID and SchoolID are added after the SET parameters; SqlClient binds parameters by
            // name, so their position in the list does not matter.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            var sqlParameter2 = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            sqlParameter2.Value = pEntity.TID;
            parameters.Add(sqlParameter2);
            var sqlParameter3 = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // Uses the user's school directly, the same value stamped onto the entity above.
            sqlParameter3.Value = this.CurrentUserInfo.SchoolID;
            parameters.Add(sqlParameter3);
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters.ToArray());
            }
        }
        /// <summary>
        /// 更新数据库中的一条记录中非空的项.
        /// 属性为NULL的项忽略.
        /// </summary>
        /// <param name="pEntity">数据库记录对应的数据实体</param>
        public void UpdateNotNull(MS87_PreLessonInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// 从数据库中删除一条记录.
        /// </summary>
        /// <param name="pEntity">数据库中记录所对应的数据实体</param>
        public void Delete(MS87_PreLessonInfo pEntity)
        {
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// 从数据库中删除一条记录.
        /// </summary>
        /// <param name="pEntity">数据库中记录所对应的数据实体</param>
        /// <param name="pTran">要参与事务的SqlTransaction</param>
        public void Delete(MS87_PreLessonInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // An entity without a key throws, unlike Delete(Guid?, IDbTransaction), which silently
            // ignores a null key.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 依据数据库主键删除一条记录.
        /// </summary>
        /// <param name="pID">主键</param>
        /// <param name="pTran">要参与事务的SqlTransaction</param>
        public void Delete(System.Guid? pID, IDbTransaction pTran)
        {
            // A null key is a silent no-op.
            if (pID == null)
                return;
            StringBuilder strSql = new StringBuilder();
            // The delete is soft: the row stays and only IsDelete becomes 1, which hides it from
            // GetByID, GetAll(false), Query and PagedQuery. The time here comes from the database
            // server's getdate(), while Create and Update use the application's DateTime.Now.
            strSql.AppendFormat("update [MS87_PreLesson] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The school parameter comes from the current user, so a key belonging to another
            // school matches no row.
            SqlParameter[] parameters ={ new SqlParameter(){
                                            ParameterName = "@LastUpdatePersonID",
                                            SqlDbType=SqlDbType.NVarChar,
                                            Size=50,
                                            Value = this.CurrentUserInfo.PersonID
                                        },new SqlParameter(){
                                            ParameterName = "@SchoolID",
                                            SqlDbType=SqlDbType.VarChar,
                                            Size=50,
                                            Value = this.CurrentUserInfo.SchoolID
                                        },new SqlParameter(){
                                            ParameterName = "@TID",
                                            SqlDbType=SqlDbType.UniqueIdentifier,
                                            Size=16,
                                            Value = pID
                                        }};

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
        /// <summary>
        /// Converts the boxed key the same way as the explicit GetByID; a value that is neither a
        /// Guid nor null throws InvalidCastException.
        /// </summary>
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS87_PreLessonInfo>.Delete(object pID, IDbTransaction pTran)
        {
            System.Guid? local = (System.Guid?)pID;
            this.Delete(local, pTran);
        }

        /// <summary>
        /// 从数据库中删除多条记录.
        /// </summary>
        /// <param name="pEntities">数据库中记录所对应的数据实体</param>
        /// <param name="pTran">要参与事务的SqlTransaction</param>
        public void Delete(MS87_PreLessonInfo[] pEntities, IDbTransaction pTran)
        {
            // pEntities is used without a null check, so a null array throws
            // NullReferenceException when Length is read.
            System.Guid?[] array = new System.Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                MS87_PreLessonInfo entity = pEntities[i];
                // A null element stops the whole call before any SQL runs, so none of the entities
                // is deleted.
                if (entity == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                // Unlike Delete(MS87_PreLessonInfo, IDbTransaction), a null TID is copied through
                // here rather than rejected.
                array[i] = entity.TID;
            }
            // All keys go out in a single statement through the Guid?[] overload.
            this.Delete(array, pTran);
        }

        /// <summary>
        /// 从数据库中删除多条记录.
        /// </summary>
        /// <param name="pEntities">数据库中记录所对应的数据实体</param>
        public void Delete(MS87_PreLessonInfo[] pEntities)
        {
            this.Delete(pEntities, null);
        }

        /// <summary>
        /// 依据数据库主键从数据库中删除多条记录.
        /// </summary>
        /// <param name="pIDs">主键</param>
        public void Delete(System.Guid?[] pIDs)
        {
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// 依据数据库主键数组从数据库中删除多条记录.
        /// </summary>
        /// <param name="pIDs">主键数组</param>
        /// <param name="pTran">要参与事务的SqlTransaction</param>
        public void Delete(System.Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns without a database call, which also keeps the IN list
            // below from being empty.
            if (pIDs == null || pIDs.Length == 0)
                return;
            StringBuilder strIDs = new StringBuilder();
            // Each key becomes a quoted literal followed by a comma; for keys A and B the text is
            // 'A','B', and the Substring below cuts the final comma before it is placed inside in
            // (...).
            foreach (System.Guid? id in pIDs)
            {
                strIDs.AppendFormat("'{0}',", id.ToString());
            }
            StringBuilder strSql = new StringBuilder();
            // Keys are written into the text while the person and school go as parameters; a
            // listed TID that belongs to another school is left unchanged.
            strSql.Append("update [MS87_PreLesson] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + strIDs.ToString().Substring(0, strIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters ={ new SqlParameter(){
                                            ParameterName = "@LastUpdatePersonID",
                                            SqlDbType=SqlDbType.NVarChar,
                                            Size=50,
                                            Value = this.CurrentUserInfo.PersonID
                                        },new SqlParameter(){
                                            ParameterName = "@SchoolID",
                                            SqlDbType=SqlDbType.VarChar,
                                            Size=50,
                                            Value = this.CurrentUserInfo.SchoolID
                                        }};
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS87_PreLessonInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast accepts each element only as a boxed Guid or null, and any other type throws
            // InvalidCastException when ToArray enumerates it. A null pIDs throws from Cast before
            // the null check in the Guid?[] overload is reached.
            System.Guid?[] array = System.Linq.Enumerable.ToArray<System.Guid?>(System.Linq.Enumerable.Cast<System.Guid?>(pIDs));
            this.Delete(array, pTran);
        }
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS87_PreLessonInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above, but with no transaction.
            System.Guid?[] array = System.Linq.Enumerable.ToArray<System.Guid?>(System.Linq.Enumerable.Cast<System.Guid?>(pIDs));
            this.Delete(array, null);
        }

        #endregion

        #region IQueryable 成员

        /// <summary>
        /// 根据条件和排序进行查询
        /// </summary>
        /// <param name="pWhereConditions">条件集合</param>
        /// <param name="pOrderBys">排序集合</param>
        /// <returns>查询结果</returns>
        public MS87_PreLessonInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();
            // The base filter limits results to undeleted rows of the current school; the where
            // and order-by text from SQLUtil is appended after it unchanged.
            strSql.AppendFormat("select * from [MS87_PreLesson] where [IsDelete]=0 and [SchoolID]='{0}' ",this.CurrentUserInfo.SchoolID);
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<MS87_PreLessonInfo> entities = new List<MS87_PreLessonInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    MS87_PreLessonInfo instance;
                    // No match gives an empty array.
                    Load(reader, out instance);
                    entities.Add(instance);
                }
            }
            return entities.ToArray();
        }

        /// <summary>
        /// 执行分页查询.
        /// </summary>
        /// <param name="pWhereConditions">查询条件数组</param>
        /// <param name="pOrderBys">排序条件数组</param>
        /// <param name="pPageSize">分页的大小</param>
        /// <param name="pCurrentPageIndex">当前页in，
        /// 这个值等于总记录数/pPageSize.
        /// 如果余数为0则其真实值为pCurrentPageIndex，
        /// 否则其真实值为pCurrentPageIndex+1;</param>
        /// <returns>分页查询结果类</returns>
        public PagedQueryResult<MS87_PreLessonInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSqlCount = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();
            // An inner query numbers the rows in the requested order so the outer where can cut
            // out one page; ##ORDERBY## is a placeholder replaced once the order list is built
            // below.
            strSql.AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [MS87_PreLesson]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
            // The count query starts from the same base filter and gets the same extra conditions,
            // so RowCount describes the set being paged.
            strSqlCount.AppendFormat("select count(1) from [MS87_PreLesson]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
           if (pWhereConditions != null)
            {
                foreach (var wc in pWhereConditions)
                {
                    // Each condition's expression is joined with and after the base filter, in
                    // both queries alike.
                    strSql.AppendFormat(" and {0}", wc.GetExpression());
                    strSqlCount.AppendFormat(" and {0}", wc.GetExpression());
                }
            }

            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (var ob in pOrderBys)
                {
                    // Field names are wrapped in brackets with any ] doubled, so a]b becomes
                    // [a]]b], and a null name becomes []. Any direction other than Asc sorts
                    // descending.
                    sbOrder.AppendFormat("[{0}] {1},",
                        (ob.FieldName ?? string.Empty).Replace("]", "]]"),
                        ob.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Removes the comma after the last order item.
                sbOrder.Remove(sbOrder.Length - 1, 1);
            }
            else
            {
                // row_number needs an order, so TID descending is used when no order is given.
                sbOrder.AppendFormat("[TID] desc");
            }
            strSql.Replace("##ORDERBY##", sbOrder.ToString());
            // pCurrentPageIndex is zero-based: size 10 and index 2 give ___rn >20 and ___rn <=30,
            // rows 21 to 30, and index 0 gives rows 1 to 10.
            strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            var pagedQueryResult = new PagedQueryResult<MS87_PreLessonInfo>();
            List<MS87_PreLessonInfo> entities = new List<MS87_PreLessonInfo>();
            // The outer select also returns ___rn; Load reads columns by name, so that extra
            // column is ignored.
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    MS87_PreLessonInfo instance;
                    Load(reader, out instance);
                    entities.Add(instance);
                }
            }
            pagedQueryResult.Entities = entities.ToArray();

            // The count runs as a separate query after the page has been read.
            var rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(strSqlCount.ToString()));
            pagedQueryResult.RowCount = rowCount; 
            var yushu = 0;
            // The page count rounds up: 25 rows with size 10 gives quotient 2 and remainder 5, so
            // 3 pages, while 20 rows gives exactly 2. A page size of 0 makes DivRem throw
            // DivideByZeroException after both queries have already run.
            pagedQueryResult.PageCount = Math.DivRem(rowCount, pPageSize, out yushu);
            if (yushu > 0)
                pagedQueryResult.PageCount++;

            return pagedQueryResult;
        }

        /// <summary> 
        /// 根据实体属性查询
        /// </summary> 
        /// <param name="pQueryEntity">实体</param> 
        /// <param name="pOrderBys">排序属性</param>  
        public MS87_PreLessonInfo[] QueryByEntity(MS87_PreLessonInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Non-null properties of the sample become conditions, and Query then adds the school
            // and IsDelete filter; a sample with nothing set returns every undeleted row of the
            // school.
            var wcs = MS87_PreLessonDAO.GetWhereConditionByEntity(pQueryEntity);

            return this.Query(wcs, pOrderBys);
        }
        /// <summary> 
        /// 根据实体属性分页查询
        /// </summary> 
        /// <param name="pQueryEntity">实体</param> 
        /// <param name="pOrderBys">排序属性</param> 
        /// <param name="pPageSize">每页记录数</param> 
        /// <param name="pCurrentPageIndex">当前页索引</param>
        public PagedQueryResult<MS87_PreLessonInfo> PagedQueryByEntity(MS87_PreLessonInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conditions as QueryByEntity, handed to PagedQuery with the page size and
            // zero-based index.
            var wcs = MS87_PreLessonDAO.GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(wcs, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 通过实体类构造查询条件集合.
        /// </summary>
        /// <param name="pQueryEntity">用于查询的实体类</param>
        /// <returns>构造出来的查询条件集合</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(MS87_PreLessonInfo pQueryEntity)
        {
            // pQueryEntity is used without a null check, so null throws NullReferenceException at
            // the first property read. SchoolID and IsDelete never become conditions here, because
            // the query methods add those filters themselves.
            List<EqualsCondition> whereConditions = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "TID",
                    Value = pQueryEntity.TID
                });
            }
            // Every check tests for null only, so any non-null value, including 0 for sort or
            // IsLock, produces a condition.
            if (pQueryEntity.CreateDateTime != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "CreateDateTime",
                    Value = pQueryEntity.CreateDateTime
                });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "CreatePersonID",
                    Value = pQueryEntity.CreatePersonID
                });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "LastUpdateDateTime",
                    Value = pQueryEntity.LastUpdateDateTime
                });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "LastUpdatePersonID",
                    Value = pQueryEntity.LastUpdatePersonID
                });
            }
            if (pQueryEntity.RoomID != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "RoomID",
                    Value = pQueryEntity.RoomID
                });
            }
            if (pQueryEntity.PreType != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "PreType",
                    Value = pQueryEntity.PreType
                });
            }
            if (pQueryEntity.PreTitle != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "PreTitle",
                    Value = pQueryEntity.PreTitle
                });
            }
            if (pQueryEntity.PreContent != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "PreContent",
                    Value = pQueryEntity.PreContent
                });
            }
            if (pQueryEntity.PreImgUrl != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "PreImgUrl",
                    Value = pQueryEntity.PreImgUrl
                });
            }
            if (pQueryEntity.PreFileUrl != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "PreFileUrl",
                    Value = pQueryEntity.PreFileUrl
                });
            }
            if (pQueryEntity.Remark != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "Remark",
                    Value = pQueryEntity.Remark
                });
            }
            if (pQueryEntity.sort != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "sort",
                    Value = pQueryEntity.sort
                });
            }
            if (pQueryEntity.IsLock != null)
            {
                whereConditions.Add(new EqualsCondition()
                {
                    FieldName = "IsLock",
                    Value = pQueryEntity.IsLock
                });
            }
            // Conditions come out in the fixed property order above, and the EqualsCondition array
            // is returned as the IWhereCondition[] the query methods take.
            return whereConditions.ToArray();
        }
        #endregion

        #region  私有方法

        /// <summary>
        /// 加载实体.
        /// </summary>
        /// <param name="pReader">数据读取器</param>
        /// <param name="pInstance">待加载的实体类</param>
        public static void Load(IDataReader pReader, out MS87_PreLessonInfo pInstance )
        {
            // A new entity is built for each row; a PersistenceHandle is attached and its Load is
            // called before any column is copied.
            pInstance = new MS87_PreLessonInfo();
            ((DALMERO.Infrastructure.Utility.Entity.IEntity)(pInstance)).PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            ((DALMERO.Infrastructure.Utility.Entity.IEntity)(pInstance)).PersistenceHandle.Load();
     
            // Each column is copied only when it is not DBNull, so a NULL in the database leaves
            // the property at its default. The casts are direct unboxing, so the stored type must
            // match: a uniqueidentifier for TID, int for the int columns and text for the string
            // columns, or InvalidCastException is thrown. Every column named here must be in the
            // result set, because SqlDataReader throws IndexOutOfRangeException for a missing
            // name.
            if (pReader["TID"] != DBNull.Value)
            {
                pInstance.TID = (System.Guid)pReader["TID"];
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
                // IsDelete is read back, so callers of GetAll(true) can tell soft-deleted rows
                // apart.
                pInstance.IsDelete = (System.Int32?)pReader["IsDelete"];
            }
            if (pReader["RoomID"] != DBNull.Value)
            {
                pInstance.RoomID = (System.String)pReader["RoomID"];
            }
            if (pReader["PreType"] != DBNull.Value)
            {
                pInstance.PreType = (System.String)pReader["PreType"];
            }
            if (pReader["PreTitle"] != DBNull.Value)
            {
                pInstance.PreTitle = (System.String)pReader["PreTitle"];
            }
            if (pReader["PreContent"] != DBNull.Value)
            {
                pInstance.PreContent = (System.String)pReader["PreContent"];
            }
            if (pReader["PreImgUrl"] != DBNull.Value)
            {
                pInstance.PreImgUrl = (System.String)pReader["PreImgUrl"];
            }
            if (pReader["PreFileUrl"] != DBNull.Value)
            {
                pInstance.PreFileUrl = (System.String)pReader["PreFileUrl"];
            }
            if (pReader["Remark"] != DBNull.Value)
            {
                pInstance.Remark = (System.String)pReader["Remark"];
            }
            if (pReader["sort"] != DBNull.Value)
            {
                // sort and IsLock are read as nullable ints, which matches the null checks used
                // for them in UpdateNotNull and GetWhereConditionByEntity.
                pInstance.sort = (System.Int32?)pReader["sort"];
            }
            if (pReader["IsLock"] != DBNull.Value)
            {
                pInstance.IsLock = (System.Int32?)pReader["IsLock"];
            }
        }

        #endregion
    }
}
