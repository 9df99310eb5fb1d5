/*
 * Reads and writes rows of the MS02_SchoolInfo table, always scoped to the school of the current
 * user taken from CurrentUserInfo. Create and the update methods first stamp the audit fields on
 * the entity and then send a parameterised insert or update. The delete methods never remove rows;
 * they set IsDelete to 1, and the read methods other than GetAll(true) hide such rows. Every read
 * passes each row through the static Load, which maps the reader's columns onto a new entity. Each
 * write method accepts an optional transaction that selects which SQLHelper overload runs, and the
 * entity-based queries turn the non-null properties of a sample entity into equality conditions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

using DALMERO.Utility;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
    /// <summary>
    /// MS02_SchoolInfoDAO
    /// </summary>
    public class MS02_SchoolInfoDAO : BaseWSDAO, ICRUDable<MS02_SchoolInfoInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS02_SchoolInfoInfo>
    {
        #region ..Constructor..
        /// <summary>
        /// constructor
        /// </summary>
        public MS02_SchoolInfoDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        { }
        #endregion

        #region ..Methods..
        #region ..ICRUDable Members..
        /// <summary>
        /// 创建
        /// </summary>
        public void Create(MS02_SchoolInfoInfo pEntity)
        {
            // Passing a null transaction makes the overload below run the insert through the
            // SQLHelper call that takes no transaction.
            this.Create(pEntity, null);
        }
        /// <summary>
        /// 创建
        /// </summary>
        public void Create(MS02_SchoolInfoInfo pEntity, IDbTransaction pTran)
        {
            // The entity is checked before any of its fields are stamped, so a null argument fails
            // before anything reaches the database.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            // Any SchoolID the caller set is overwritten with the current user's school, so every
            // row created here belongs to the session's school and is visible to the
            // school-filtered reads.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // Create and last-update times come from two separate DateTime.Now calls on the
            // application clock, so the two values can differ by a few ticks.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // Zero marks the row as live; every read except GetAll(true) filters on IsDelete=0,
            // and the delete methods later set it to 1.
            pEntity.IsDelete = 0;

            // No TID is generated here: whatever key the entity carries is inserted as the primary
            // value that GetByID, Update and Delete later match on.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [MS02_SchoolInfo](");
            // The 33 column names here, the placeholders in the values list, the parameter array
            // and the index assignments below must stay in the same order; adding a column means
            // editing all four in step.
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ParentID],[UserName],[Password],[ClientName],[InsertName],[ClientType],[Distributor],[IsValidUser],[ValidTime_St],[ValidTime_Ed],[BussinessMan],[BussinessManName],[ContactsName],[ContactsPhone],[Address_Province],[Address_City],[Address_District],[Address_Detail],[Postcode],[Remark],[ClientStatus],[IsSync],[Stage],[lng],[lat],[IsWhiteList])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ParentID,@UserName,@Password,@ClientName,@InsertName,@ClientType,@Distributor,@IsValidUser,@ValidTime_St,@ValidTime_Ed,@BussinessMan,@BussinessManName,@ContactsName,@ContactsPhone,@Address_Province,@Address_City,@Address_District,@Address_Detail,@Postcode,@Remark,@ClientStatus,@IsSync,@Stage,@lng,@lat,@IsWhiteList);");
            // Types and sizes mirror the table columns; TID is a uniqueidentifier, Remark is ntext
            // with no size, and the flags IsDelete and IsWhiteList are int.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@ParentID", SqlDbType.NChar,72),
					new SqlParameter("@UserName", SqlDbType.NVarChar,200),
					new SqlParameter("@Password", SqlDbType.NVarChar,200),
					new SqlParameter("@ClientName", SqlDbType.NVarChar,1000),
					new SqlParameter("@InsertName", SqlDbType.NVarChar,1000),
					new SqlParameter("@ClientType", SqlDbType.NVarChar,100),
					new SqlParameter("@Distributor", SqlDbType.VarChar,50),
					new SqlParameter("@IsValidUser", SqlDbType.VarChar,50),
					new SqlParameter("@ValidTime_St", SqlDbType.DateTime),
					new SqlParameter("@ValidTime_Ed", SqlDbType.DateTime),
					new SqlParameter("@BussinessMan", SqlDbType.VarChar,1000),
					new SqlParameter("@BussinessManName", SqlDbType.VarChar,1000),
					new SqlParameter("@ContactsName", SqlDbType.VarChar,50),
					new SqlParameter("@ContactsPhone", SqlDbType.VarChar,50),
					new SqlParameter("@Address_Province", SqlDbType.NVarChar,20),
					new SqlParameter("@Address_City", SqlDbType.NVarChar,20),
					new SqlParameter("@Address_District", SqlDbType.NVarChar,20),
					new SqlParameter("@Address_Detail", SqlDbType.NVarChar,1000),
					new SqlParameter("@Postcode", SqlDbType.NVarChar,20),
					new SqlParameter("@Remark", SqlDbType.NText),
					new SqlParameter("@ClientStatus", SqlDbType.VarChar,50),
					new SqlParameter("@IsSync", SqlDbType.VarChar,10),
					new SqlParameter("@Stage", SqlDbType.VarChar,50),
					new SqlParameter("@lng", SqlDbType.VarChar,50),
					new SqlParameter("@lat", SqlDbType.VarChar,50),
					new SqlParameter("@IsWhiteList", SqlDbType.Int,4)};
            // Each index matches the position of the parameter in the array above, so index 0 is
            // @TID and index 32 is @IsWhiteList; a shifted index would bind a value to the wrong
            // column.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.ParentID;
            parameters[8].Value = pEntity.UserName;
            parameters[9].Value = pEntity.Password;
            parameters[10].Value = pEntity.ClientName;
            parameters[11].Value = pEntity.InsertName;
            parameters[12].Value = pEntity.ClientType;
            parameters[13].Value = pEntity.Distributor;
            parameters[14].Value = pEntity.IsValidUser;
            parameters[15].Value = pEntity.ValidTime_St;
            parameters[16].Value = pEntity.ValidTime_Ed;
            parameters[17].Value = pEntity.BussinessMan;
            parameters[18].Value = pEntity.BussinessManName;
            parameters[19].Value = pEntity.ContactsName;
            parameters[20].Value = pEntity.ContactsPhone;
            parameters[21].Value = pEntity.Address_Province;
            parameters[22].Value = pEntity.Address_City;
            parameters[23].Value = pEntity.Address_District;
            parameters[24].Value = pEntity.Address_Detail;
            parameters[25].Value = pEntity.Postcode;
            parameters[26].Value = pEntity.Remark;
            parameters[27].Value = pEntity.ClientStatus;
            parameters[28].Value = pEntity.IsSync;
            parameters[29].Value = pEntity.Stage;
            parameters[30].Value = pEntity.lng;
            parameters[31].Value = pEntity.lat;
            parameters[32].Value = pEntity.IsWhiteList;

            // The transaction is cast to SqlTransaction, so a caller that passes another
            // IDbTransaction implementation gets an InvalidCastException before the statement
            // runs.
            if (pTran != null)
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            else
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }
        /// <summary>
        /// 依ID获取
        /// </summary>
        public MS02_SchoolInfoInfo GetByID(Guid? pID)
        {
            // A missing id returns null without any database call.
            if (!pID.HasValue)
                return null;
            // Guid.ToString gives the hyphenated 36-character form, which is placed inside quotes
            // in the statement below.
            string var_ID = pID.ToString();
            StringBuilder strSql = new StringBuilder();
            // Besides the key, the row must be live and belong to the current school, so a
            // soft-deleted row or one from another school also yields null.
            strSql.AppendFormat("select * from [MS02_SchoolInfo] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", var_ID, CurrentUserInfo.SchoolID);

            MS02_SchoolInfoInfo entity = null;
            using (SqlDataReader rdr = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is mapped; the break ends the loop, so any further rows with
                // the same TID are ignored.
                while (rdr.Read())
                {
                    Load(rdr, out entity);
                    break;
                }
            }
            // Stays null when the reader returned no row.
            return entity;
        }
        /// <summary>
        /// Explicit ICRUDable implementation: a boxed Guid unboxes to Guid?, null becomes a null
        /// Guid? and so returns null, and any other type throws InvalidCastException.
        /// </summary>
        MS02_SchoolInfoInfo ICRUDable<MS02_SchoolInfoInfo>.GetByID(object pID)
        {
            Guid? var_ID = (Guid?)pID;
            return GetByID(var_ID);
        }
        /// <summary>
        /// 取得所有
        /// </summary>
        public MS02_SchoolInfoInfo[] GetAll(bool pIncludeDeleted)
        {
            // With pIncludeDeleted true the always-true 1=1 stands in for the IsDelete filter, so
            // soft-deleted rows are returned too; both forms still restrict to the current school.
            StringBuilder strSql = new StringBuilder();
            if (pIncludeDeleted)
                strSql.AppendFormat("select * from [MS02_SchoolInfo] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            else
                strSql.AppendFormat("select * from [MS02_SchoolInfo] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);

            // When no row matches, the method returns an empty array rather than null.
            List<MS02_SchoolInfoInfo> entities = new List<MS02_SchoolInfoInfo>();
            using (SqlDataReader rdr = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (rdr.Read())
                {
                    MS02_SchoolInfoInfo entity;
                    Load(rdr, out entity);
                    entities.Add(entity);
                }
            }
            return entities.ToArray();
        }
        public MS02_SchoolInfoInfo[] GetAll()
        {
						// The parameterless form hides soft-deleted rows.
						return this.GetAll(false); 
        }
        /// <summary>
        /// 修改
        /// </summary>
        public void Update(MS02_SchoolInfoInfo pEntity, IDbTransaction pTran)
        {
            // The null check comes before the audit stamping, which writes to the entity.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            // SchoolID is reset to the current school and used in the where clause, so a TID
            // belonging to another school updates nothing; the affected-row count from
            // ExecuteNonQuery is not checked.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS02_SchoolInfo] set ");
            // Unlike UpdateNotNull, every listed column is written from the entity whatever its
            // value; CreateDateTime, CreatePersonID, IsDelete and SchoolID are not in the set
            // list, so this method never changes them.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ParentID]=@ParentID,[UserName]=@UserName,[Password]=@Password,[ClientName]=@ClientName,[InsertName]=@InsertName,[ClientType]=@ClientType,[Distributor]=@Distributor,[IsValidUser]=@IsValidUser,[ValidTime_St]=@ValidTime_St,[ValidTime_Ed]=@ValidTime_Ed,[BussinessMan]=@BussinessMan,[BussinessManName]=@BussinessManName,[ContactsName]=@ContactsName,[ContactsPhone]=@ContactsPhone,[Address_Province]=@Address_Province,[Address_City]=@Address_City,[Address_District]=@Address_District,[Address_Detail]=@Address_Detail,[Postcode]=@Postcode,[Remark]=@Remark,[ClientStatus]=@ClientStatus,[IsSync]=@IsSync,[Stage]=@Stage,[lng]=@lng,[lat]=@lat,[IsWhiteList]=@IsWhiteList");
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // Thirty parameters: the 28 set columns in set-list order, then @TID and @SchoolID for
            // the where clause at indexes 28 and 29.
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@ParentID", SqlDbType.NChar,72),
					new SqlParameter("@UserName", SqlDbType.NVarChar,200),
					new SqlParameter("@Password", SqlDbType.NVarChar,200),
					new SqlParameter("@ClientName", SqlDbType.NVarChar,1000),
					new SqlParameter("@InsertName", SqlDbType.NVarChar,1000),
					new SqlParameter("@ClientType", SqlDbType.NVarChar,100),
					new SqlParameter("@Distributor", SqlDbType.VarChar,50),
					new SqlParameter("@IsValidUser", SqlDbType.VarChar,50),
					new SqlParameter("@ValidTime_St", SqlDbType.DateTime),
					new SqlParameter("@ValidTime_Ed", SqlDbType.DateTime),
					new SqlParameter("@BussinessMan", SqlDbType.VarChar,1000),
					new SqlParameter("@BussinessManName", SqlDbType.VarChar,1000),
					new SqlParameter("@ContactsName", SqlDbType.VarChar,50),
					new SqlParameter("@ContactsPhone", SqlDbType.VarChar,50),
					new SqlParameter("@Address_Province", SqlDbType.NVarChar,20),
					new SqlParameter("@Address_City", SqlDbType.NVarChar,20),
					new SqlParameter("@Address_District", SqlDbType.NVarChar,20),
					new SqlParameter("@Address_Detail", SqlDbType.NVarChar,1000),
					new SqlParameter("@Postcode", SqlDbType.NVarChar,20),
					new SqlParameter("@Remark", SqlDbType.NText),
					new SqlParameter("@ClientStatus", SqlDbType.VarChar,50),
					new SqlParameter("@IsSync", SqlDbType.VarChar,10),
					new SqlParameter("@Stage", SqlDbType.VarChar,50),
					new SqlParameter("@lng", SqlDbType.VarChar,50),
					new SqlParameter("@lat", SqlDbType.VarChar,50),
					new SqlParameter("@IsWhiteList", SqlDbType.Int,4),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            // Indexes follow the array above; index 28 is the key and index 29 the freshly stamped
            // school.
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.ParentID;
            parameters[3].Value = pEntity.UserName;
            parameters[4].Value = pEntity.Password;
            parameters[5].Value = pEntity.ClientName;
            parameters[6].Value = pEntity.InsertName;
            parameters[7].Value = pEntity.ClientType;
            parameters[8].Value = pEntity.Distributor;
            parameters[9].Value = pEntity.IsValidUser;
            parameters[10].Value = pEntity.ValidTime_St;
            parameters[11].Value = pEntity.ValidTime_Ed;
            parameters[12].Value = pEntity.BussinessMan;
            parameters[13].Value = pEntity.BussinessManName;
            parameters[14].Value = pEntity.ContactsName;
            parameters[15].Value = pEntity.ContactsPhone;
            parameters[16].Value = pEntity.Address_Province;
            parameters[17].Value = pEntity.Address_City;
            parameters[18].Value = pEntity.Address_District;
            parameters[19].Value = pEntity.Address_Detail;
            parameters[20].Value = pEntity.Postcode;
            parameters[21].Value = pEntity.Remark;
            parameters[22].Value = pEntity.ClientStatus;
            parameters[23].Value = pEntity.IsSync;
            parameters[24].Value = pEntity.Stage;
            parameters[25].Value = pEntity.lng;
            parameters[26].Value = pEntity.lat;
            parameters[27].Value = pEntity.IsWhiteList;
            parameters[28].Value = pEntity.TID;
            parameters[29].Value = pEntity.SchoolID;

            // Same transaction handling as Create: a non-null transaction must be a
            // SqlTransaction.
            if (pTran != null)
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            else
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }
        /// <summary>
        /// Runs the full-column update without a transaction.
        /// </summary>
        public void Update(MS02_SchoolInfoInfo pEntity)
        {
            this.Update(pEntity, null);
        }
        /// <summary>
        /// 修改(null属性不被修改)
        /// </summary>
        public void UpdateNotNull(MS02_SchoolInfoInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            // The audit stamps are written to the entity before the null checks below, so both
            // last-update columns are included whenever they hold a value after stamping.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            // pFlag records whether at least one set clause was appended; without one the
            // statement would be invalid.
            bool pFlag = false;
            List<SqlParameter> paraList = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            // Each block below appends "[Column]=@Column," and its matching parameter only when
            // the property is not null, so a null property leaves the stored value unchanged. For
            // example, with only ClientName set besides the stamps, the statement becomes "update
            // [MS02_SchoolInfo] set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ClientName]=@ClientName
            // where [TID]=@TID and [SchoolID]=@SchoolID;".
            strSql.Append("update [MS02_SchoolInfo] set ");
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter sqlPara = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                sqlPara.Value = pEntity.LastUpdateDateTime;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter sqlPara = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                sqlPara.Value = pEntity.LastUpdatePersonID;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            // ParentID is bound as fixed-length NChar of 72, the same type used by Create and
            // Update.
            if (pEntity.ParentID != null)
            {
                strSql.Append("[ParentID]=@ParentID,");
                SqlParameter sqlPara = new SqlParameter("@ParentID", SqlDbType.NChar,72);
                sqlPara.Value = pEntity.ParentID;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.UserName != null)
            {
                strSql.Append("[UserName]=@UserName,");
                SqlParameter sqlPara = new SqlParameter("@UserName", SqlDbType.NVarChar,200);
                sqlPara.Value = pEntity.UserName;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.Password != null)
            {
                strSql.Append("[Password]=@Password,");
                SqlParameter sqlPara = new SqlParameter("@Password", SqlDbType.NVarChar,200);
                sqlPara.Value = pEntity.Password;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.ClientName != null)
            {
                strSql.Append("[ClientName]=@ClientName,");
                SqlParameter sqlPara = new SqlParameter("@ClientName", SqlDbType.NVarChar,1000);
                sqlPara.Value = pEntity.ClientName;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.InsertName != null)
            {
                strSql.Append("[InsertName]=@InsertName,");
                SqlParameter sqlPara = new SqlParameter("@InsertName", SqlDbType.NVarChar,1000);
                sqlPara.Value = pEntity.InsertName;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.ClientType != null)
            {
                strSql.Append("[ClientType]=@ClientType,");
                SqlParameter sqlPara = new SqlParameter("@ClientType", SqlDbType.NVarChar,100);
                sqlPara.Value = pEntity.ClientType;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.Distributor != null)
            {
                strSql.Append("[Distributor]=@Distributor,");
                SqlParameter sqlPara = new SqlParameter("@Distributor", SqlDbType.VarChar,50);
                sqlPara.Value = pEntity.Distributor;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.IsValidUser != null)
            {
                strSql.Append("[IsValidUser]=@IsValidUser,");
                SqlParameter sqlPara = new SqlParameter("@IsValidUser", SqlDbType.VarChar,50);
                sqlPara.Value = pEntity.IsValidUser;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.ValidTime_St != null)
            {
                strSql.Append("[ValidTime_St]=@ValidTime_St,");
                SqlParameter sqlPara = new SqlParameter("@ValidTime_St", SqlDbType.DateTime);
                sqlPara.Value = pEntity.ValidTime_St;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.ValidTime_Ed != null)
            {
                strSql.Append("[ValidTime_Ed]=@ValidTime_Ed,");
                SqlParameter sqlPara = new SqlParameter("@ValidTime_Ed", SqlDbType.DateTime);
                sqlPara.Value = pEntity.ValidTime_Ed;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.BussinessMan != null)
            {
                strSql.Append("[BussinessMan]=@BussinessMan,");
                SqlParameter sqlPara = new SqlParameter("@BussinessMan", SqlDbType.VarChar,1000);
                sqlPara.Value = pEntity.BussinessMan;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.BussinessManName != null)
            {
                strSql.Append("[BussinessManName]=@BussinessManName,");
                SqlParameter sqlPara = new SqlParameter("@BussinessManName", SqlDbType.VarChar,1000);
                sqlPara.Value = pEntity.BussinessManName;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.ContactsName != null)
            {
                strSql.Append("[ContactsName]=@ContactsName,");
                SqlParameter sqlPara = new SqlParameter("@ContactsName", SqlDbType.VarChar,50);
                sqlPara.Value = pEntity.ContactsName;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.ContactsPhone != null)
            {
                strSql.Append("[ContactsPhone]=@ContactsPhone,");
                SqlParameter sqlPara = new SqlParameter("@ContactsPhone", SqlDbType.VarChar,50);
                sqlPara.Value = pEntity.ContactsPhone;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.Address_Province != null)
            {
                strSql.Append("[Address_Province]=@Address_Province,");
                SqlParameter sqlPara = new SqlParameter("@Address_Province", SqlDbType.NVarChar,20);
                sqlPara.Value = pEntity.Address_Province;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.Address_City != null)
            {
                strSql.Append("[Address_City]=@Address_City,");
                SqlParameter sqlPara = new SqlParameter("@Address_City", SqlDbType.NVarChar,20);
                sqlPara.Value = pEntity.Address_City;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.Address_District != null)
            {
                strSql.Append("[Address_District]=@Address_District,");
                SqlParameter sqlPara = new SqlParameter("@Address_District", SqlDbType.NVarChar,20);
                sqlPara.Value = pEntity.Address_District;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.Address_Detail != null)
            {
                strSql.Append("[Address_Detail]=@Address_Detail,");
                SqlParameter sqlPara = new SqlParameter("@Address_Detail", SqlDbType.NVarChar,1000);
                sqlPara.Value = pEntity.Address_Detail;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.Postcode != null)
            {
                strSql.Append("[Postcode]=@Postcode,");
                SqlParameter sqlPara = new SqlParameter("@Postcode", SqlDbType.NVarChar,20);
                sqlPara.Value = pEntity.Postcode;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            // Remark is ntext, so the parameter carries no size, as in the insert.
            if (pEntity.Remark != null)
            {
                strSql.Append("[Remark]=@Remark,");
                SqlParameter sqlPara = new SqlParameter("@Remark", SqlDbType.NText);
                sqlPara.Value = pEntity.Remark;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.ClientStatus != null)
            {
                strSql.Append("[ClientStatus]=@ClientStatus,");
                SqlParameter sqlPara = new SqlParameter("@ClientStatus", SqlDbType.VarChar,50);
                sqlPara.Value = pEntity.ClientStatus;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.IsSync != null)
            {
                strSql.Append("[IsSync]=@IsSync,");
                SqlParameter sqlPara = new SqlParameter("@IsSync", SqlDbType.VarChar,10);
                sqlPara.Value = pEntity.IsSync;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.Stage != null)
            {
                strSql.Append("[Stage]=@Stage,");
                SqlParameter sqlPara = new SqlParameter("@Stage", SqlDbType.VarChar,50);
                sqlPara.Value = pEntity.Stage;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.lng != null)
            {
                strSql.Append("[lng]=@lng,");
                SqlParameter sqlPara = new SqlParameter("@lng", SqlDbType.VarChar,50);
                sqlPara.Value = pEntity.lng;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            if (pEntity.lat != null)
            {
                strSql.Append("[lat]=@lat,");
                SqlParameter sqlPara = new SqlParameter("@lat", SqlDbType.VarChar,50);
                sqlPara.Value = pEntity.lat;
                paraList.Add(sqlPara);
                pFlag = true;
            }
            // IsWhiteList is compared with null like the other properties, so it is written only
            // when the entity carries a value for it.
            if (pEntity.IsWhiteList != null)
            {
                strSql.Append("[IsWhiteList]=@IsWhiteList,");
                SqlParameter sqlPara = new SqlParameter("@IsWhiteList", SqlDbType.Int,4);
                sqlPara.Value = pEntity.IsWhiteList;
                paraList.Add(sqlPara);
                pFlag = true;
            }

            // When no clause was appended, the method returns without touching the database.
            if (!pFlag)
                return;
            // Drops the trailing comma left by the last appended clause, for example
            // "...,[ClientName]=@ClientName," becomes "...,[ClientName]=@ClientName".
            strSql.Remove(strSql.Length - 1, 1);
            // The key and school parameters are appended after the set parameters; because they
            // are bound by name, their position in the list does not matter.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter para = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            para.Value = pEntity.TID;
            paraList.Add(para);
            SqlParameter schoolPara = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // A null school is sent as DBNull; under SQL Server's default null handling, SchoolID
            // = NULL matches no row, so nothing is updated.
            schoolPara.Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value;
            paraList.Add(schoolPara);

            if (pTran != null)
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paraList.ToArray());
            else
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paraList.ToArray());
        }
        /// <summary>
        /// Runs the partial update without a transaction.
        /// </summary>
        public void UpdateNotNull(MS02_SchoolInfoInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
        }
        /// <summary>
        /// 删除
        /// </summary>
        public void Delete(MS02_SchoolInfoInfo pEntity)
        {
            // Runs the single-entity soft delete without a transaction.
            this.Delete(pEntity, null);
        }
        /// <summary>
        /// 删除
        /// </summary>
        public void Delete(MS02_SchoolInfoInfo pEntity, IDbTransaction pTran)
        {
            // The entity form rejects a null entity and an entity without TID, throwing
            // ArgumentException with the message shown, whereas the id form below silently ignores
            // a null id.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");
            if (!pEntity.TID.HasValue)
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            // Delegates to the id-based soft delete so both paths share one statement.
            this.Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// A null id is a no-op: no exception and no database call.
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            if (!pID.HasValue)
                return;
            StringBuilder strSql = new StringBuilder();
            // Soft delete: the row stays in the table with IsDelete=1, which hides it from
            // GetByID, Query and GetAll(false); its update time comes from the database server's
            // getdate() rather than the application clock used by Create and Update.
            strSql.AppendFormat("update [MS02_SchoolInfo] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The person and school come from the current user; the school condition means ids
            // from another school are left untouched.
            SqlParameter[] parameters = {
	                new SqlParameter(){ParameterName ="@LastUpdatePersonID",SqlDbType = SqlDbType.NVarChar,Size = 50,Value=CurrentUserInfo.PersonID},
					new SqlParameter(){ParameterName ="@SchoolID",SqlDbType = SqlDbType.VarChar,Size = 50,Value=CurrentUserInfo.SchoolID},
					new SqlParameter(){ParameterName ="@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value = pID}};
            if (pTran != null)
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            else
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }
        /// <summary>
        /// Explicit interface form: the object is unboxed to Guid?, so a null id becomes a no-op
        /// and a non-Guid throws InvalidCastException.
        /// </summary>
        void ICRUDable<MS02_SchoolInfoInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? var_ID = (Guid?)pID;
            Delete(var_ID, pTran);
        }
        /// <summary>
        /// 删除多行
        /// </summary>
        public void Delete(MS02_SchoolInfoInfo[] pEntities, IDbTransaction pTran)
        {
            // All entities are checked before any SQL is built, so a null element throws
            // ArgumentNullException and no row of the batch is deleted.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                    throw new ArgumentNullException("pEntity");
                ids[i] = pEntities[i].TID;
            }
            // Delegates to the id-array form, which soft-deletes all rows in one statement.
            Delete(ids, pTran);
        }
        public void Delete(MS02_SchoolInfoInfo[] pEntities)
        {
            // Runs the batch soft delete without a transaction.
            this.Delete(pEntities, null);
        }
        public void Delete(Guid?[] pIDs)
        {
            // Runs the id-array soft delete without a transaction.
            this.Delete(pIDs, null);
        }
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array is a no-op, which also keeps the Substring below from working
            // on an empty list.
            if (pIDs == null || pIDs.Length == 0)
                return;
            // Builds a quoted, comma-separated id list; for ids a and b it produces "'a','b',",
            // and the Substring in the statement below drops the trailing comma to give in
            // ('a','b').
            StringBuilder pID = new StringBuilder();
            foreach (var id in pIDs)
            {
                pID.AppendFormat("'{0}',", id.ToString());
            }
            StringBuilder strSql = new StringBuilder();
            // All ids are marked deleted and stamped with getdate() by a single update, so within
            // a transaction the batch succeeds or fails as one statement.
            strSql.Append("update [MS02_SchoolInfo] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + pID.ToString().Substring(0, pID.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            // Only the person and school are parameters; the ids are already part of the statement
            // text.
            SqlParameter[] parameters ={ new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID }, 
                new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID } };

            if (pTran != null)
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            else
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }
        /// <summary>
        /// Cast unboxes each element to Guid?, and ToArray runs it fully, so an element of another
        /// type throws InvalidCastException before any SQL is sent.
        /// </summary>
        void ICRUDable<MS02_SchoolInfoInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            Guid?[] var_IDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(var_IDs, pTran);
        }
        /// <summary>
        /// Same conversion as above, run without a transaction.
        /// </summary>
        void ICRUDable<MS02_SchoolInfoInfo>.Delete(object[] pIDs)
        {
            Guid?[] var_IDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(var_IDs, null);
        }
        #endregion

        #region ..IQueryable Members..
        /// <summary>
        /// 依条件查询数据
        /// </summary>
        public MS02_SchoolInfoInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            // The base filter fixes the query to live rows of the current school; the text
            // returned by SQLUtil for the conditions is appended directly after it, followed by
            // the order-by text.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("select * from [MS02_SchoolInfo] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<MS02_SchoolInfoInfo> entities = new List<MS02_SchoolInfoInfo>();
            using (SqlDataReader rdr = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (rdr.Read())
                {
                    MS02_SchoolInfoInfo entity;
                    Load(rdr, out entity);
                    entities.Add(entity);
                }
            }
            // Returns an empty array when nothing matches.
            return entities.ToArray();
        }
        /// <summary>
        /// 依条件查询数据,返回分页的查询结果
        /// </summary>
        /// <param name="pPageSize">每页记录数</param>
        /// <param name="pCurrentPageIndex">页的索引[页码-1]</param>
        public PagedQueryResult<MS02_SchoolInfoInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Three builders: the page query, the order-by list reused inside row_number, and a
            // count query that receives the same filters but no paging.
            StringBuilder strSql = new StringBuilder();
            StringBuilder strOrderBy = new StringBuilder();
						StringBuilder strCountSql = new StringBuilder();
			      strSql.AppendFormat("select * from [MS02_SchoolInfo]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
			      strCountSql.AppendFormat("select count(1) from [MS02_SchoolInfo]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);

			      // Each condition's expression is appended with " and " to both the page query
			      // and the count query, so RowCount counts exactly the rows the pages are drawn
			      // from.
			      if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    strSql.AppendFormat(" and {0}", condition.GetExpression());
										strCountSql.AppendFormat(" and {0}", condition.GetExpression());
                }
            }

            // Each field name is bracketed and any "]" in it is doubled, so the name stays one
            // bracketed identifier; Asc maps to asc and any other direction to desc.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy ob in pOrderBys)
                {
                    strOrderBy.AppendFormat("[{0}] {1},", (ob.FieldName ?? string.Empty).Replace("]", "]]"), ob.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Removes the trailing comma after the last order-by entry.
                strOrderBy.Remove(strOrderBy.Length - 1, 1);
            }
            else
            {
                // row_number requires an ordering, so without order-bys the rows are numbered by
                // TID descending.
                strOrderBy.AppendFormat("[TID] desc");
            }

            // Only the first eight characters, the leading "select *", are replaced, wrapping the
            // query as "select * from (select row_number() over(order by [TID] desc) as ___rn,*
            // from [MS02_SchoolInfo] where ..." so every row gets its position in ___rn.
            strSql.Replace("select *", "select * from (select row_number() over(order by " + strOrderBy + ") as ___rn,*", 0, 8);
            // The page index is zero-based: with pPageSize 10 and pCurrentPageIndex 2 the filter
            // becomes ___rn >20 and ___rn <=30, which returns rows 21 to 30.
            strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS02_SchoolInfoInfo> result = new PagedQueryResult<MS02_SchoolInfoInfo>();
            List<MS02_SchoolInfoInfo> entities = new List<MS02_SchoolInfoInfo>();
            // The reader is disposed before the count query runs, so the two commands are not open
            // at the same time.
            using (SqlDataReader rdr = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (rdr.Read())
                {
                    MS02_SchoolInfoInfo entity;
                    Load(rdr, out entity);
                    entities.Add(entity);
                }
            }
            result.Entities = entities.ToArray();
            // The count query runs separately after the page has been read, applying the same
            // filters without paging.
            int rows = Convert.ToInt32(this.SQLHelper.ExecuteScalar(strCountSql.ToString()));
            result.RowCount = rows;
            int remainder;
            // Integer division plus a remainder check rounds the page count up: 25 rows with
            // pPageSize 10 gives 2 remainder 5, so PageCount is 3; a pPageSize of 0 throws
            // DivideByZeroException here after the page query has returned no rows.
            result.PageCount = Math.DivRem(rows, pPageSize, out remainder);
            if (remainder > 0)
                result.PageCount++;

            return result;
        }
        /// <summary>
        /// 依实体类型的条件进行查询(目前只支持等值,AND查询)
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <param name="pOrderBys"></param>
        public MS02_SchoolInfoInfo[] QueryByEntity(MS02_SchoolInfoInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // A null sample entity throws NullReferenceException in GetWhereConditionByEntity;
            // every non-null property becomes an equality condition combined with AND.
            IWhereCondition[] whereCondition = GetWhereConditionByEntity(pQueryEntity);
            return this.Query(whereCondition, pOrderBys);
        }
        /// <summary>
        /// 依实体的条件进行查询,返回分页的查询结果(目前只支持等值,AND查询)
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <param name="pPageSize"></param>
        /// <param name="pCurrentPageIndex"></param>
        /// <param name="pOrderBys"></param>
        public PagedQueryResult<MS02_SchoolInfoInfo> PagedQueryByEntity(MS02_SchoolInfoInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion as QueryByEntity, then paged with the same page size and zero-based
            // index rules as PagedQuery.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        /// <summary>
        /// 由一个实例实体得到查询条件,供IQueryable接口的方法使用(只适用于单个表,不适用于视图)
        /// 目前只支持等值条件,多个条件之间只支持AND
        /// 如果需要其它查询条件的支持，请直接使用语句查询或修改代码生成器以生成更多条件的支持。
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS02_SchoolInfoInfo pQueryEntity)
        {
            // SchoolID and IsDelete are not turned into conditions here because Query and
            // PagedQuery always add them; the list of EqualsCondition converts to
            // IWhereCondition[] through array covariance.
            List<EqualsCondition> whereConditions = new List<EqualsCondition>();

            // Example: a sample entity with only UserName and IsWhiteList set yields two
            // conditions, so only rows matching both values are returned.
            if (pQueryEntity.TID != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });

            if (pQueryEntity.CreateDateTime != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });

            if (pQueryEntity.CreatePersonID != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });

            if (pQueryEntity.LastUpdateDateTime != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });

            if (pQueryEntity.LastUpdatePersonID != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });

            if (pQueryEntity.ParentID != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "ParentID", Value = pQueryEntity.ParentID });

            if (pQueryEntity.UserName != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "UserName", Value = pQueryEntity.UserName });

            if (pQueryEntity.Password != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "Password", Value = pQueryEntity.Password });

            if (pQueryEntity.ClientName != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "ClientName", Value = pQueryEntity.ClientName });

            if (pQueryEntity.InsertName != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "InsertName", Value = pQueryEntity.InsertName });

            if (pQueryEntity.ClientType != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "ClientType", Value = pQueryEntity.ClientType });

            if (pQueryEntity.Distributor != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "Distributor", Value = pQueryEntity.Distributor });

            if (pQueryEntity.IsValidUser != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "IsValidUser", Value = pQueryEntity.IsValidUser });

            if (pQueryEntity.ValidTime_St != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "ValidTime_St", Value = pQueryEntity.ValidTime_St });

            if (pQueryEntity.ValidTime_Ed != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "ValidTime_Ed", Value = pQueryEntity.ValidTime_Ed });

            if (pQueryEntity.BussinessMan != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "BussinessMan", Value = pQueryEntity.BussinessMan });

            if (pQueryEntity.BussinessManName != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "BussinessManName", Value = pQueryEntity.BussinessManName });

            if (pQueryEntity.ContactsName != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "ContactsName", Value = pQueryEntity.ContactsName });

            if (pQueryEntity.ContactsPhone != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "ContactsPhone", Value = pQueryEntity.ContactsPhone });

            if (pQueryEntity.Address_Province != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "Address_Province", Value = pQueryEntity.Address_Province });

            if (pQueryEntity.Address_City != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "Address_City", Value = pQueryEntity.Address_City });

            if (pQueryEntity.Address_District != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "Address_District", Value = pQueryEntity.Address_District });

            if (pQueryEntity.Address_Detail != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "Address_Detail", Value = pQueryEntity.Address_Detail });

            if (pQueryEntity.Postcode != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "Postcode", Value = pQueryEntity.Postcode });

            if (pQueryEntity.Remark != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });

            if (pQueryEntity.ClientStatus != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "ClientStatus", Value = pQueryEntity.ClientStatus });

            if (pQueryEntity.IsSync != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "IsSync", Value = pQueryEntity.IsSync });

            if (pQueryEntity.Stage != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "Stage", Value = pQueryEntity.Stage });

            if (pQueryEntity.lng != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "lng", Value = pQueryEntity.lng });

            if (pQueryEntity.lat != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "lat", Value = pQueryEntity.lat });

            if (pQueryEntity.IsWhiteList != null)
                whereConditions.Add(new EqualsCondition() { FieldName = "IsWhiteList", Value = pQueryEntity.IsWhiteList });

            // Returns an empty array when every property is null, in which case the queries return
            // all live rows of the current school.
            return whereConditions.ToArray();
        }
        #endregion
        /// <summary>
        /// 加载一个实体
        /// </summary>
        public static void Load(IDataReader pReader, out MS02_SchoolInfoInfo pInstance)
        {
            // A new entity is created and given a persistence handle whose Load is called before
            // any property is set from the row.
            pInstance = new MS02_SchoolInfoInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();

            // Columns are read by name, so the result set must contain every column listed here; a
            // DBNull leaves the property at its default, and each cast requires the stored type to
            // match (uniqueidentifier to Guid?, datetime to DateTime?, int to int?, text types to
            // string), otherwise InvalidCastException is thrown.
            if (pReader["TID"] != DBNull.Value)
				pInstance.TID = (Guid?)pReader["TID"];
            if (pReader["SchoolID"] != DBNull.Value)
                pInstance.SchoolID =(string)pReader["SchoolID"];
            if (pReader["CreateDateTime"] != DBNull.Value)
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            if (pReader["CreatePersonID"] != DBNull.Value)
                pInstance.CreatePersonID =(string)pReader["CreatePersonID"];
            if (pReader["LastUpdateDateTime"] != DBNull.Value)
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            if (pReader["LastUpdatePersonID"] != DBNull.Value)
                pInstance.LastUpdatePersonID =(string)pReader["LastUpdatePersonID"];
            // IsDelete is read back as well, so rows returned by GetAll(true) show whether they
            // were soft-deleted.
            if (pReader["IsDelete"] != DBNull.Value)
				pInstance.IsDelete = (int?)pReader["IsDelete"];
            if (pReader["ParentID"] != DBNull.Value)
                pInstance.ParentID =(string)pReader["ParentID"];
            if (pReader["UserName"] != DBNull.Value)
                pInstance.UserName =(string)pReader["UserName"];
            if (pReader["Password"] != DBNull.Value)
                pInstance.Password =(string)pReader["Password"];
            if (pReader["ClientName"] != DBNull.Value)
                pInstance.ClientName =(string)pReader["ClientName"];
            if (pReader["InsertName"] != DBNull.Value)
                pInstance.InsertName =(string)pReader["InsertName"];
            if (pReader["ClientType"] != DBNull.Value)
                pInstance.ClientType =(string)pReader["ClientType"];
            if (pReader["Distributor"] != DBNull.Value)
                pInstance.Distributor =(string)pReader["Distributor"];
            if (pReader["IsValidUser"] != DBNull.Value)
                pInstance.IsValidUser =(string)pReader["IsValidUser"];
            if (pReader["ValidTime_St"] != DBNull.Value)
				pInstance.ValidTime_St = (DateTime?)pReader["ValidTime_St"];
            if (pReader["ValidTime_Ed"] != DBNull.Value)
				pInstance.ValidTime_Ed = (DateTime?)pReader["ValidTime_Ed"];
            if (pReader["BussinessMan"] != DBNull.Value)
                pInstance.BussinessMan =(string)pReader["BussinessMan"];
            if (pReader["BussinessManName"] != DBNull.Value)
                pInstance.BussinessManName =(string)pReader["BussinessManName"];
            if (pReader["ContactsName"] != DBNull.Value)
                pInstance.ContactsName =(string)pReader["ContactsName"];
            if (pReader["ContactsPhone"] != DBNull.Value)
                pInstance.ContactsPhone =(string)pReader["ContactsPhone"];
            if (pReader["Address_Province"] != DBNull.Value)
                pInstance.Address_Province =(string)pReader["Address_Province"];
            if (pReader["Address_City"] != DBNull.Value)
                pInstance.Address_City =(string)pReader["Address_City"];
            if (pReader["Address_District"] != DBNull.Value)
                pInstance.Address_District =(string)pReader["Address_District"];
            if (pReader["Address_Detail"] != DBNull.Value)
                pInstance.Address_Detail =(string)pReader["Address_Detail"];
            if (pReader["Postcode"] != DBNull.Value)
                pInstance.Postcode =(string)pReader["Postcode"];
            // Remark is ntext in the parameters above; the reader returns it as a string like the
            // other text columns.
            if (pReader["Remark"] != DBNull.Value)
                pInstance.Remark =(string)pReader["Remark"];
            if (pReader["ClientStatus"] != DBNull.Value)
                pInstance.ClientStatus =(string)pReader["ClientStatus"];
            if (pReader["IsSync"] != DBNull.Value)
                pInstance.IsSync =(string)pReader["IsSync"];
            if (pReader["Stage"] != DBNull.Value)
                pInstance.Stage =(string)pReader["Stage"];
            if (pReader["lng"] != DBNull.Value)
                pInstance.lng =(string)pReader["lng"];
            if (pReader["lat"] != DBNull.Value)
                pInstance.lat =(string)pReader["lat"];
            // IsWhiteList is the last column mapped, matching the last column of the insert and
            // update lists.
            if (pReader["IsWhiteList"] != DBNull.Value)
				pInstance.IsWhiteList = (int?)pReader["IsWhiteList"];
        }
        #endregion
    }
}
