/*
 * Maps rows of the MS04_Student table to MS04_StudentInfo objects and back, always within the
 * school of the current user. It can insert rows, read them by ID, all at once, by conditions or
 * one page at a time, rewrite a row in full or only its non-null fields, and mark rows deleted by
 * setting IsDelete to 1 without removing them. Every statement, read or write, includes
 * CurrentUserInfo.SchoolID, so one instance only reaches one school's rows. Writes run inside the
 * IDbTransaction passed in when there is one, and otherwise run on their own through SQLHelper.
 * Every read turns rows into objects through the shared static Load, and the entity-based queries
 * turn a filled-in entity into equality conditions before handing off to Query or PagedQuery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.DAL.Base;
using DALMERO.Utility;

namespace DALMERO.DAL
{
    /// <summary>
    /// MS04_Student数据访问对象类
    /// </summary>
    public class MS04_StudentDAO : BaseWSDAO, ICRUDable<MS04_StudentInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS04_StudentInfo>
    {
        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="pUserInfo">操作用户</param>
        public MS04_StudentDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }
                
        #region ICRUDable<MS04_StudentInfo> 成员
        
        /// <summary>
        /// 创建一个新的对象
        /// </summary>
        /// <param name="pEntity">实体对象</param>
        public void Create(MS04_StudentInfo pEntity)
        {
            // Passing a null transaction makes the two-argument overload run the insert on its own
            // through SQLHelper.
            this.Create(pEntity, null);
        }

        /// <summary>
        /// 创建一个新的对象
        /// </summary>
        /// <param name="pEntity">实体对象</param>
        /// <param name="pTran">事务</param>
        public void Create(MS04_StudentInfo pEntity, IDbTransaction pTran)
        {
            // A null entity is rejected before any of its fields are touched, so nothing is
            // mutated on failure.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // Ownership and audit fields are overwritten from the current user whatever the caller
            // put there, so the inserted row belongs to the caller's school and the caller's
            // entity carries these values after the call returns. The two timestamps come from
            // separate DateTime.Now calls.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // New rows start with IsDelete 0; the Delete overloads set it to 1, and every read
            // here filters on 0 except GetAll(true).
            pEntity.IsDelete = 0;

            // TID is not generated here; whatever the entity holds is inserted, so the caller
            // supplies the key before calling.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [MS04_Student](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[UserName],[Password],[StudentName],[Sex],[Birthday],[ParentName],[PhotoID],[TelNo],[Email],[QQ],[IsEnabled],[Remark])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@UserName,@Password,@StudentName,@Sex,@Birthday,@ParentName,@PhotoID,@TelNo,@Email,@QQ,@IsEnabled,@Remark);");
            
            // The SQL binds parameters by name, but the value assignments below address this array
            // by index, so the position of each entry must match the index used for it there.
            SqlParameter[] paramters ={
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@UserName", SqlDbType.VarChar,50),
					new SqlParameter("@Password", SqlDbType.VarChar,50),
					new SqlParameter("@StudentName", SqlDbType.VarChar,100),
					new SqlParameter("@Sex", SqlDbType.Int,4),
					new SqlParameter("@Birthday", SqlDbType.DateTime),
					new SqlParameter("@ParentName", SqlDbType.VarChar,150),
					new SqlParameter("@PhotoID", SqlDbType.VarChar,50),
					new SqlParameter("@TelNo", SqlDbType.VarChar,50),
					new SqlParameter("@Email", SqlDbType.VarChar,50),
					new SqlParameter("@QQ", SqlDbType.VarChar,50),
					new SqlParameter("@IsEnabled", SqlDbType.Int,4),
					new SqlParameter("@Remark", SqlDbType.VarChar,250)};


            // Indices 0 to 18 follow the array above. Adding a column means adding it to the
            // column list, the values list, the parameter array and this block at the same
            // position.
            paramters[0].Value = pEntity.TID;
            paramters[1].Value = pEntity.SchoolID;
            paramters[2].Value = pEntity.CreateDateTime;
            paramters[3].Value = pEntity.CreatePersonID;
            paramters[4].Value = pEntity.LastUpdateDateTime;
            paramters[5].Value = pEntity.LastUpdatePersonID;
            paramters[6].Value = pEntity.IsDelete;
            paramters[7].Value = pEntity.UserName;
            paramters[8].Value = pEntity.Password;
            paramters[9].Value = pEntity.StudentName;
            paramters[10].Value = pEntity.Sex;
            paramters[11].Value = pEntity.Birthday;
            paramters[12].Value = pEntity.ParentName;
            paramters[13].Value = pEntity.PhotoID;
            paramters[14].Value = pEntity.TelNo;
            paramters[15].Value = pEntity.Email;
            paramters[16].Value = pEntity.QQ;
            paramters[17].Value = pEntity.IsEnabled;
            paramters[18].Value = pEntity.Remark;


            // The transaction is cast to SqlTransaction, so only a SQL Server transaction works
            // here; any other IDbTransaction implementation throws InvalidCastException.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paramters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paramters);
            }
        }

        /// <summary>
        /// 根据ID获取实体信息
        /// </summary>
        /// <param name="pTID">ID</param>
        /// <returns>实体对象</returns>
        public MS04_StudentInfo GetByID(Guid? pID)
        {
            // A null ID returns null at once without querying the database.
            if (!pID.HasValue)
            {
                return null;
            }
            // Guid formatting yields the standard hyphenated form, which is placed inside quotes
            // in the SQL text below.
            string strID = pID.ToString();

            MS04_StudentInfo entityInstanct = null;
            StringBuilder strSql = new StringBuilder();
            // Rows that are marked deleted or belong to another school are excluded, so such an ID
            // yields null just like an unknown one.
            strSql.AppendFormat("select * from [MS04_Student] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strID, this.CurrentUserInfo.SchoolID);

            using (SqlDataReader dataReader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is read and then the loop stops; with no row the result stays
                // null.
                while (dataReader.Read())
                {
                    Load(dataReader, out entityInstanct);
                    break;
                }
            }


            return entityInstanct;
        }

        /// <summary>
        /// The object is unboxed to Guid?: a boxed Guid works, null gives a null result through the
        /// check above, and any other type throws InvalidCastException.
        /// </summary>
        MS04_StudentInfo ICRUDable<MS04_StudentInfo>.GetByID(Object pID)
        {
            Guid? _pID = (Guid?)pID;
            return this.GetByID(_pID);
        }

        /// <summary>
        /// 获取全部实体对象
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已经逻辑删除的对象</param>
        /// <returns>实体对象集合</returns>
        public MS04_StudentInfo[] GetAll(Boolean pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();
            // With pIncludeDeleted true, the 1=1 placeholder drops the deleted filter but the
            // school filter still applies.
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [MS04_Student] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [MS04_Student] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }

            // Each row becomes an entity through Load; with no rows the result is an empty array,
            // never null.
            List<MS04_StudentInfo> l_Result = new List<MS04_StudentInfo>();
            using (SqlDataReader dataReader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dataReader.Read())
                {
                    MS04_StudentInfo instance;
                    Load(dataReader, out instance);
                    l_Result.Add(instance);
                }
            }


            return l_Result.ToArray();
        }


        /// <summary>
        /// 获取全部没有被逻辑删除的实体对象
        /// </summary>
        /// <returns>实体对象集合</returns>
        public MS04_StudentInfo[] GetAll()
        {
            // The default leaves out rows marked deleted.
            return this.GetAll(false);
        }

        /// <summary>
        /// 更新实例对象
        /// </summary>
        /// <param name="pEntity">实例对象</param>
        /// <param name="pTran">事务</param>
        public void Update(MS04_StudentInfo pEntity, IDbTransaction pTran)
        {
            // Same null check as Create, done before the entity is changed.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // SchoolID on the entity is reset to the current user's school. CreateDateTime,
            // CreatePersonID, SchoolID and IsDelete are not in the SET list, so an update never
            // changes creation audit data, ownership or the deleted flag.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS04_Student] set ");
            // Every listed column is written from the entity whether or not the caller changed it,
            // unlike UpdateNotNull, which sets only the non-null properties.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[UserName]=@UserName,[Password]=@Password,[StudentName]=@StudentName,[Sex]=@Sex,[Birthday]=@Birthday,[ParentName]=@ParentName,[PhotoID]=@PhotoID,[TelNo]=@TelNo,[Email]=@Email,[QQ]=@QQ,[IsEnabled]=@IsEnabled,[Remark]=@Remark");
            // Matching on both TID and SchoolID means a TID from another school matches no row;
            // the affected-row count from ExecuteNonQuery is not checked, so that case passes
            // without error.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Parameter order here differs from Create, and the indices below follow this array,
            // not the one in Create.
            SqlParameter[] paramters ={
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@UserName", SqlDbType.VarChar,50),
					new SqlParameter("@Password", SqlDbType.VarChar,50),
					new SqlParameter("@StudentName", SqlDbType.VarChar,100),
					new SqlParameter("@Sex", SqlDbType.Int,4),
					new SqlParameter("@Birthday", SqlDbType.DateTime),
					new SqlParameter("@ParentName", SqlDbType.VarChar,150),
					new SqlParameter("@PhotoID", SqlDbType.VarChar,50),
					new SqlParameter("@TelNo", SqlDbType.VarChar,50),
					new SqlParameter("@Email", SqlDbType.VarChar,50),
					new SqlParameter("@QQ", SqlDbType.VarChar,50),
					new SqlParameter("@IsEnabled", SqlDbType.Int,4),
					new SqlParameter("@Remark", SqlDbType.VarChar,250),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};


            paramters[0].Value = pEntity.LastUpdateDateTime;
            paramters[1].Value = pEntity.LastUpdatePersonID;
            paramters[2].Value = pEntity.UserName;
            paramters[3].Value = pEntity.Password;
            paramters[4].Value = pEntity.StudentName;
            paramters[5].Value = pEntity.Sex;
            paramters[6].Value = pEntity.Birthday;
            paramters[7].Value = pEntity.ParentName;
            paramters[8].Value = pEntity.PhotoID;
            paramters[9].Value = pEntity.TelNo;
            paramters[10].Value = pEntity.Email;
            paramters[11].Value = pEntity.QQ;
            paramters[12].Value = pEntity.IsEnabled;
            paramters[13].Value = pEntity.Remark;
            paramters[14].Value = pEntity.TID;
            // SchoolID comes from the current user, the same value just written to the entity
            // above.
            paramters[15].Value = this.CurrentUserInfo.SchoolID;


            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paramters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paramters);
            }
        }

        /// <summary>
        /// 更新实例对象
        /// </summary>
        /// <param name="pEntity">实例对象</param>
        public void Update(MS04_StudentInfo pEntity)
        {
            // Forwards with a null transaction, so the update runs on its own.
            this.Update(pEntity, null);
        }

        /// <summary>
        /// 更新实例对象中不为null的属性到数据库对应的记录中，主键不能为Null.
        /// </summary>
        /// <param name="pEntity">pEntity</param>
        /// <param name="pTran">事务</param>
        public void UpdateNotNull(MS04_StudentInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // As in Update, the school and update stamp are set on the entity first, which means
            // the LastUpdateDateTime block below always runs and every call writes at least the
            // update time.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            // hasValue records whether any SET item was appended. Each item ends with a comma that
            // is trimmed after the last one.
            Boolean hasValue = false;
            List<SqlParameter> paramters = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS04_Student] set ");
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                parameter.Value = pEntity.LastUpdateDateTime;
                paramters.Add(parameter);
                hasValue = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.LastUpdatePersonID;
                paramters.Add(parameter);
                hasValue = true;
            }
            // Each remaining property follows one pattern: when it is non-null, "[Col]=@Col," is
            // appended together with a matching typed parameter, and when it is null the column is
            // left as it is. An empty string is not null, so it is written.
            if (pEntity.UserName != null)
            {
                strSql.Append("[UserName]=@UserName,");
                SqlParameter parameter = new SqlParameter("@UserName", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.UserName;
                paramters.Add(parameter);
                hasValue = true;
            }
            if (pEntity.Password != null)
            {
                strSql.Append("[Password]=@Password,");
                SqlParameter parameter = new SqlParameter("@Password", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.Password;
                paramters.Add(parameter);
                hasValue = true;
            }
            if (pEntity.StudentName != null)
            {
                strSql.Append("[StudentName]=@StudentName,");
                SqlParameter parameter = new SqlParameter("@StudentName", SqlDbType.VarChar, 100);
                parameter.Value = pEntity.StudentName;
                paramters.Add(parameter);
                hasValue = true;
            }
            // Sex, IsEnabled and Birthday are nullable value types, so the null test skips them
            // only when they have no value; a 0 is still written.
            if (pEntity.Sex != null)
            {
                strSql.Append("[Sex]=@Sex,");
                SqlParameter parameter = new SqlParameter("@Sex", SqlDbType.Int, 4);
                parameter.Value = pEntity.Sex;
                paramters.Add(parameter);
                hasValue = true;
            }
            if (pEntity.Birthday != null)
            {
                strSql.Append("[Birthday]=@Birthday,");
                SqlParameter parameter = new SqlParameter("@Birthday", SqlDbType.DateTime);
                parameter.Value = pEntity.Birthday;
                paramters.Add(parameter);
                hasValue = true;
            }
            if (pEntity.ParentName != null)
            {
                strSql.Append("[ParentName]=@ParentName,");
                SqlParameter parameter = new SqlParameter("@ParentName", SqlDbType.VarChar, 150);
                parameter.Value = pEntity.ParentName;
                paramters.Add(parameter);
                hasValue = true;
            }
            if (pEntity.PhotoID != null)
            {
                strSql.Append("[PhotoID]=@PhotoID,");
                SqlParameter parameter = new SqlParameter("@PhotoID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.PhotoID;
                paramters.Add(parameter);
                hasValue = true;
            }
            if (pEntity.TelNo != null)
            {
                strSql.Append("[TelNo]=@TelNo,");
                SqlParameter parameter = new SqlParameter("@TelNo", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.TelNo;
                paramters.Add(parameter);
                hasValue = true;
            }
            if (pEntity.Email != null)
            {
                strSql.Append("[Email]=@Email,");
                SqlParameter parameter = new SqlParameter("@Email", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.Email;
                paramters.Add(parameter);
                hasValue = true;
            }
            if (pEntity.QQ != null)
            {
                strSql.Append("[QQ]=@QQ,");
                SqlParameter parameter = new SqlParameter("@QQ", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.QQ;
                paramters.Add(parameter);
                hasValue = true;
            }
            if (pEntity.IsEnabled != null)
            {
                strSql.Append("[IsEnabled]=@IsEnabled,");
                SqlParameter parameter = new SqlParameter("@IsEnabled", SqlDbType.Int, 4);
                parameter.Value = pEntity.IsEnabled;
                paramters.Add(parameter);
                hasValue = true;
            }
            if (pEntity.Remark != null)
            {
                strSql.Append("[Remark]=@Remark,");
                SqlParameter parameter = new SqlParameter("@Remark", SqlDbType.VarChar, 250);
                parameter.Value = pEntity.Remark;
                paramters.Add(parameter);
                hasValue = true;
            }
            // With no SET item the text would end in "set ", which is not a valid statement, so
            // the method returns without executing.
            if (!hasValue)
            {
                return;
            }
            // Drops the trailing comma, e.g. "set [UserName]=@UserName," becomes "set
            // [UserName]=@UserName".
            strSql.Remove(strSql.Length - 1, 1);
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The key and school parameters are added last; their place in the list does not
            // matter because SQL binds them by name.
            SqlParameter pTID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            pTID.Value = pEntity.TID;
            paramters.Add(pTID);
            SqlParameter pSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            pSchoolID.Value = this.CurrentUserInfo.SchoolID;
            paramters.Add(pSchoolID);

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paramters.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paramters.ToArray());
            }
        }

        /// <summary>
        /// 更新实例对象中不为null的属性到数据库对应的记录中，主键不能为Null.
        /// </summary>
        /// <param name="pEntity">实例对象</param>
        public void UpdateNotNull(MS04_StudentInfo pEntity)
        {
            // Forwards with a null transaction.
            this.UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// 删除实体信息
        /// </summary>
        /// <param name="pTID">待删除的实体</param>
        public void Delete(MS04_StudentInfo pEntity)
        {

            // Forwards with a null transaction.
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// 删除实体信息
        /// </summary>
        /// <param name="pTID">待删除的实体</param>
        /// <param name="pTran">事务</param>
        public void Delete(MS04_StudentInfo pEntity, IDbTransaction pTran)
        {

            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // An entity without a key throws here, whereas the Guid? overload it calls returns
            // silently for a null ID.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

            // The actual soft delete is done by the ID overload with the same transaction.
            this.Delete(pEntity.TID, pTran);

        }

        /// <summary>
        /// 删除实体信息
        /// </summary>
        /// <param name="pTID">待删除的实体ID</param>
        /// <param name="pTran">事务</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null ID does nothing and raises no error.
            if (pID == null)
            {
                return;
            }

            StringBuilder strSql = new StringBuilder();
            // Marks the row deleted instead of removing it. The update time here comes from the
            // database server's getdate(), while Create and Update stamp with the application's
            // DateTime.Now.
            strSql.AppendFormat("update [MS04_Student] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Parameters are built with object initializers and bound by name, so their order in
            // the array does not matter.
            SqlParameter[] paramters ={
										  new SqlParameter  
										  {   ParameterName="@LastUpdatePersonID",
										      SqlDbType=SqlDbType.NVarChar,
											  Size=50,
											  Value=this.CurrentUserInfo.PersonID  
										  },
										  new SqlParameter  
										  {   ParameterName="@SchoolID",
										      SqlDbType=SqlDbType.VarChar,
											  Size=50,
											  Value=this.CurrentUserInfo.SchoolID  
										  },
										  new SqlParameter  
										  {   ParameterName="@TID",
										      SqlDbType=SqlDbType.UniqueIdentifier,
											  Size=16,
											  Value=pID  
										  }};


            // Same transaction rule as Create: when one is passed it must be a SqlTransaction.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paramters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paramters);
            }
        }

        /// <summary>
        /// Unboxes to Guid?, so null becomes a no-op and a non-Guid object throws
        /// InvalidCastException.
        /// </summary>
        void ICRUDable<MS04_StudentInfo>.Delete(Object pID, IDbTransaction pTran)
        {
            Guid? _pID = (Guid?)pID;
            this.Delete(_pID, pTran);
        }

        /// <summary>
        /// 删除多个实体信息
        /// </summary>
        /// <param name="pEntities">待删除的实体集合</param>
        /// <param name="pTran">事务</param>
        public void Delete(MS04_StudentInfo[] pEntities, IDbTransaction pTran)
        {

            // pEntities itself must not be null, since its Length is read first. A null element
            // throws ArgumentNullException, and an entity with a null TID is passed on as a null
            // entry.
            Guid?[] IDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                IDs[i] = pEntities[i].TID;
            }
            // All collected IDs are marked deleted in a single UPDATE by the Guid?[] overload.
            this.Delete(IDs, pTran);
        }

        /// <summary>
        /// 删除多个实体信息
        /// </summary>
        /// <param name="pEntities">实体集合</param>
        public void Delete(MS04_StudentInfo[] pEntities)
        {
            // Forwards with a null transaction.
            this.Delete(pEntities, null);
        }

        /// <summary>
        /// 删除多个实体信息
        /// </summary>
        /// <param name="pTIDList">主键集合</param>
        public void Delete(Guid?[] pIDs)
        {
            // Forwards with a null transaction.
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// 删除多个实体信息
        /// </summary>
        /// <param name="pTIDList">待删除的主键集合</param>
        /// <param name="pTran">事务</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array does nothing, which also keeps the IN list below from being
            // empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            // Builds a quoted, comma-separated list; two IDs give "'a','b',", and the Substring
            // below drops the final comma before it goes inside IN (...).
            StringBuilder strIDs = new StringBuilder();
            foreach (Guid? id in pIDs)
            {
                strIDs.AppendFormat("'{0}',", id.ToString());
            }

            StringBuilder strSql = new StringBuilder();
            // Every listed ID in the current school is marked deleted in one statement; IDs that
            // do not exist or belong to another school are simply not matched.
            strSql.Append("update [MS04_Student] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + strIDs.ToString().Substring(0, strIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] paramters ={
										  new SqlParameter  
										  {   ParameterName="@LastUpdatePersonID",
										      SqlDbType=SqlDbType.NVarChar,
											  Size=50,
											  Value=this.CurrentUserInfo.PersonID  
										  },
										  new SqlParameter  
										  {   ParameterName="@SchoolID",
										      SqlDbType=SqlDbType.VarChar,
											  Size=50,
											  Value=this.CurrentUserInfo.SchoolID  
										  }};


            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paramters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paramters);
            }
        }

        /// <summary>
        /// Enumerable.Cast unboxes each element to Guid?, so each element must be a boxed Guid or
        /// null; other types throw InvalidCastException during ToArray, and a null array throws
        /// ArgumentNullException.
        /// </summary>
        void ICRUDable<MS04_StudentInfo>.Delete(Object[] pIDs, IDbTransaction pTran)
        {
            Guid?[] _pIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(_pIDs, pTran);
        }

        /// <summary>
        /// Same conversion as above, run without a transaction.
        /// </summary>
        void ICRUDable<MS04_StudentInfo>.Delete(Object[] pIDs)
        {
            Guid?[] _pIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(_pIDs, null);
        }

        #endregion

        #region IQueryable<MS04_StudentInfo> 成员

        /// <summary>
        /// 根据多个查询条件获取实体信息集合，各个查询条件之间是“并且”的关系
        /// </summary>
        /// <param name="pWhereConditions">pWhereConditions</param>
        /// <param name="pOrderBys">指定排序条件</param>
        /// <returns>实体信息集合</returns>
        public MS04_StudentInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            // The fixed filter always excludes deleted rows and other schools; whatever SQLUtil
            // produces for the conditions and then the ordering is appended after it, in that
            // order.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("select * from [MS04_Student] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);

            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<MS04_StudentInfo> l_Result = new List<MS04_StudentInfo>();
            // As in GetAll, an empty result gives an empty array.
            using (SqlDataReader dataReader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dataReader.Read())
                {
                    MS04_StudentInfo instance;
                    Load(dataReader, out instance);
                    l_Result.Add(instance);
                }
            }


            return l_Result.ToArray();
        }

        /// <summary>
        /// 根据多个查询条件获取实体信息集合，各个查询条件之间是“并且”的关系，返回分页结果集
        /// </summary>
        /// <param name="pWhereConditions">查询条件</param>
        /// <param name="pOrderBys">指定排序条件</param>
        /// <param name="pPageSize">每一页大小</param>
        /// <param name="pCurrentPageIndex">当前分页下标</param>
        /// <returns>分页结果集</returns>
        public PagedQueryResult<MS04_StudentInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Two statements are built side by side: strSql1 returns the rows of one page and
            // strSql2 counts every matching row. Both get the same filters, so the count covers
            // exactly the rows being paged.
            StringBuilder strSql1 = new StringBuilder();
            StringBuilder strOrderBy = new StringBuilder();

            StringBuilder strSql2 = new StringBuilder();

            strSql1.AppendFormat("select * from [MS04_Student]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);

            strSql2.AppendFormat("select count(1) from [MS04_Student]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);

            // Each condition's own expression text is joined with " and", so all conditions must
            // hold; null conditions add nothing. Unlike Query, this path does not go through
            // SQLUtil.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    strSql1.AppendFormat(" and {0}", condition.GetExpression());
                    strSql2.AppendFormat(" and {0}", condition.GetExpression());
                }
            }


            // Each OrderBy becomes "[Field] asc," or "[Field] desc,", with any direction other
            // than Asc treated as desc, and the last comma is removed. With no ordering given,
            // [TID] desc is used, so row_number() always has an ORDER BY.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy orderBy in pOrderBys)
                {

                    strOrderBy.AppendFormat("[{0}] {1},", orderBy.FieldName, orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                strOrderBy.Remove(strOrderBy.Length - 1, 1);
            }
            else
            {
                strOrderBy.AppendFormat("[TID] desc");
            }

            // The replacement is limited to the first 8 characters, which are exactly "select *",
            // so only the leading select is rewritten. With the default order, the text becomes
            // "select * from (select row_number() over(order by [TID] desc) as ___rn,* from
            // [MS04_Student] where ...".
            strSql1.Replace("select *", "select * from (select row_number() over(order by " + strOrderBy + ") as ___rn,*", 0, 8);
            // Page indices start at 0: with pPageSize 10 and pCurrentPageIndex 2, rows with ___rn
            // from 21 to 30 are kept. The extra ___rn column is ignored by Load, which reads by
            // column name.
            strSql1.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS04_StudentInfo> l_Result = new PagedQueryResult<MS04_StudentInfo>();

            List<MS04_StudentInfo> l_List = new List<MS04_StudentInfo>();
            using (SqlDataReader dataReader = this.SQLHelper.ExecuteReader(strSql1.ToString()))
            {
                while (dataReader.Read())
                {
                    MS04_StudentInfo instance;
                    Load(dataReader, out instance);
                    l_List.Add(instance);
                }
            }
            // Entities holds only the current page; RowCount and PageCount below describe the
            // whole filtered set.
            l_Result.Entities = l_List.ToArray();

            // The count runs as a second, separate statement after the page has been read.
            int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(strSql2.ToString()));
            l_Result.RowCount = rowCount;
            // PageCount rounds up: 25 rows with pPageSize 10 gives 2 remainder 5, so 3 pages, and
            // 20 rows give exactly 2. A pPageSize of 0 makes Math.DivRem throw
            // DivideByZeroException.
            l_Result.PageCount = Math.DivRem(rowCount, pPageSize, out Int32 n_Rem);
            if (n_Rem > 0)
            {
                l_Result.PageCount++;
            }

            return l_Result;
        }

        /// <summary>
        /// 根据多个查询条件获取实体信息集合，各个查询条件之间是“并且”的关系
        /// 本方法自动将实体对象的属性转换为<列名，值>的匹配方式来构造查询条件。总是假设实体属性名称与数据库的字段名称相同，大小写不区分。
        /// </summary>
        /// <param name="pQueryEntity">封装了查询条件的实体</param>
        /// <param name="pOrderBys">pOrderBys</param>
        /// <returns>实体信息集合</returns>
        public MS04_StudentInfo[] QueryByEntity(MS04_StudentInfo pQueryEntity, OrderBy[] pOrderBys)
        {

            // Each non-null property of the entity becomes an equality condition, and Query
            // applies them on top of its fixed school and deleted filters.
            IWhereCondition[] _wheres = GetWhereConditionByEntity(pQueryEntity);

            return this.Query(_wheres, pOrderBys);
        }

        /// <summary>
        /// 根据多个查询条件获取实体信息集合，各个查询条件之间是“并且”的关系，返回分页结果集
        /// 本方法自动将实体对象的属性转换为<列名，值>的匹配方式来构造查询条件。总是假设实体属性名称与数据库的字段名称相同，大小写不区分。
        /// </summary>
        /// <param name="pQueryEntity">封装了查询条件的实体</param>
        /// <param name="pOrderBys">排序规则</param>
        /// <param name="pPageSize">每一页大小</param>
        /// <param name="pCurrentPageIndex">当前分页下标</param>
        /// <returns>分页结果集</returns>
        public PagedQueryResult<MS04_StudentInfo> PagedQueryByEntity(MS04_StudentInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion as QueryByEntity, but the result is paged; paging arguments follow
            // PagedQuery's rules.
            IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(wheres, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 根据实例对象构造一个查询条件集合
        /// </summary>
        /// <param name="pQueryEntity">pQueryEntity</param>
        /// <returns>IWhereCondition[]</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(MS04_StudentInfo pQueryEntity)
        {
            // Each non-null property becomes an EqualsCondition whose field name is the property
            // name. SchoolID and IsDelete are never added, because the fixed filter in Query and
            // PagedQuery already covers them. A null pQueryEntity throws NullReferenceException at
            // its first property read, and an entity with no values set gives an empty array,
            // meaning every non-deleted row of the school.
            List<EqualsCondition> l_Result = new List<EqualsCondition>();

            if (pQueryEntity.TID != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.UserName != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "UserName", Value = pQueryEntity.UserName });
            }
            if (pQueryEntity.Password != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "Password", Value = pQueryEntity.Password });
            }
            if (pQueryEntity.StudentName != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "StudentName", Value = pQueryEntity.StudentName });
            }
            if (pQueryEntity.Sex != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "Sex", Value = pQueryEntity.Sex });
            }
            if (pQueryEntity.Birthday != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "Birthday", Value = pQueryEntity.Birthday });
            }
            if (pQueryEntity.ParentName != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "ParentName", Value = pQueryEntity.ParentName });
            }
            if (pQueryEntity.PhotoID != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "PhotoID", Value = pQueryEntity.PhotoID });
            }
            if (pQueryEntity.TelNo != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "TelNo", Value = pQueryEntity.TelNo });
            }
            if (pQueryEntity.Email != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "Email", Value = pQueryEntity.Email });
            }
            if (pQueryEntity.QQ != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "QQ", Value = pQueryEntity.QQ });
            }
            if (pQueryEntity.IsEnabled != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "IsEnabled", Value = pQueryEntity.IsEnabled });
            }
            if (pQueryEntity.Remark != null)
            {
                l_Result.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });
            }

            // The EqualsCondition array is returned as IWhereCondition[] through array covariance,
            // without copying.
            return l_Result.ToArray();
        }

        #endregion

        /// <summary>
        /// 读取数据库记录到实例对象
        /// </summary>
        /// <param name="pReader">数据库读取器</param>
        /// <param name="pInstance">返回的实例对象</param>
        public static void Load(IDataReader pReader, out MS04_StudentInfo pInstance)
        {
            // The fresh entity gets a new PersistenceHandle, and Load is called on it before any
            // property is filled from the row.
            pInstance = new MS04_StudentInfo();
            ((Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle = new Infrastructure.Utility.Entity.PersistenceHandle();
            ((Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle.Load();

            // Each column is read by name, so every column named here must be in the result set,
            // or the reader throws IndexOutOfRangeException. The queries here all use select *. A
            // DBNull value leaves the property as the new instance set it.
            if (pReader["TID"] != DBNull.Value)
            {
                // Direct casts require matching database types: uniqueidentifier for Guid,
                // character types for String, datetime for DateTime and int for the int? fields;
                // any other stored type throws InvalidCastException.
                pInstance.TID = (Guid?)pReader["TID"];
            }
            if (pReader["SchoolID"] != DBNull.Value)
            {
                pInstance.SchoolID = (String)pReader["SchoolID"];
            }
            if (pReader["CreateDateTime"] != DBNull.Value)
            {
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
                // IsDelete, Sex and IsEnabled are unboxed from int, matching the Int parameters
                // used when writing them.
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            }
            if (pReader["UserName"] != DBNull.Value)
            {
                pInstance.UserName = (String)pReader["UserName"];
            }
            if (pReader["Password"] != DBNull.Value)
            {
                pInstance.Password = (String)pReader["Password"];
            }
            if (pReader["StudentName"] != DBNull.Value)
            {
                pInstance.StudentName = (String)pReader["StudentName"];
            }
            if (pReader["Sex"] != DBNull.Value)
            {
                pInstance.Sex = (int?)pReader["Sex"];
            }
            if (pReader["Birthday"] != DBNull.Value)
            {
                pInstance.Birthday = (DateTime?)pReader["Birthday"];
            }
            if (pReader["ParentName"] != DBNull.Value)
            {
                pInstance.ParentName = (String)pReader["ParentName"];
            }
            if (pReader["PhotoID"] != DBNull.Value)
            {
                pInstance.PhotoID = (String)pReader["PhotoID"];
            }
            if (pReader["TelNo"] != DBNull.Value)
            {
                pInstance.TelNo = (String)pReader["TelNo"];
            }
            if (pReader["Email"] != DBNull.Value)
            {
                pInstance.Email = (String)pReader["Email"];
            }
            if (pReader["QQ"] != DBNull.Value)
            {
                pInstance.QQ = (String)pReader["QQ"];
            }
            if (pReader["IsEnabled"] != DBNull.Value)
            {
                pInstance.IsEnabled = (int?)pReader["IsEnabled"];
            }
            if (pReader["Remark"] != DBNull.Value)
            {
                // Remark is the last column read; a column added to the table is ignored here
                // until a matching block is added.
                pInstance.Remark = (String)pReader["Remark"];
            }
        }
    }
}
