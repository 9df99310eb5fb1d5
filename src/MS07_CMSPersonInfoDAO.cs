/*
 * Maps rows of the MS07_CMSPersonInfo table to MS07_CMSPersonInfoInfo objects and back, with
 * create, read, update, soft-delete and query operations. Every read and write is limited to the
 * current user's SchoolID. Reads skip rows whose IsDelete is not 0, except GetAll(true), and
 * deletes only set IsDelete to 1. Writes go through SQLHelper.ExecuteNonQuery, inside the caller's
 * transaction when one is passed, and reads go through SQLHelper.ExecuteReader with each row
 * turned into an entity by Load. Overloads without a transaction, and explicit interface members
 * taking object IDs, forward to the Guid?-based methods, while QueryByEntity and
 * PagedQueryByEntity turn a sample entity into equality conditions for Query and PagedQuery.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.SqlClient;

using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;

using System.Collections.Generic;

#endregion

namespace DALMERO.DAL
{
    /// <summary>
    ///
    /// </summary>
    public class MS07_CMSPersonInfoDAO : BaseWSDAO, ICRUDable<MS07_CMSPersonInfoInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS07_CMSPersonInfoInfo>
    {
		#region Constructor


		/// <summary>
		/// Keeps no state of its own: the user info goes to BaseWSDAO, and the methods below read
		/// the current school and person through CurrentUserInfo and run their SQL through
		/// SQLHelper, both inherited members.
		/// </summary>
		public MS07_CMSPersonInfoDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {

        }

		#endregion

		#region ICreatable Members

		/// <summary>
		/// 描述：创建实体
		/// </summary>
		/// <param name="pEntity">对象实体</param>
        public void Create(MS07_CMSPersonInfoInfo pEntity)
		{
            // Passing null as the transaction makes the two-argument overload run the insert as a
            // statement of its own rather than inside a caller's transaction.
            Create(pEntity, null);
		}

        /// <summary>
        /// 描述：创建实体
        /// </summary>
        /// <param name="pEntity">对象实体</param>
        /// <param name="pTran">事务对象</param>
        public void Create(MS07_CMSPersonInfoInfo pEntity, IDbTransaction pTran)
        {
            // The null check comes before any property is stamped, so a null entity fails with
            // ArgumentNullException and no SQL is sent.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            //必要的系统固定赋值
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // The caller's values for SchoolID, the create and update stamps and IsDelete are
            // overwritten, so a new row always belongs to the current user's school and is
            // credited to the current person. The two timestamps come from separate DateTime.Now
            // calls on the application's clock, so they can differ by a few ticks.
            pEntity.CreateDateTime = System.DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // IsDelete 0 marks the row as live. GetByID, GetAll(), Query and PagedQuery only
            // return rows with IsDelete=0, so a row stored with any other value would not be found
            // by them.
            pEntity.IsDelete = 0;

            // TID is taken from the entity as it stands; this method does not generate a key, so
            // the caller must set pEntity.TID before calling. The column list and the
            // @-placeholder list must name the same columns, and both are matched to the
            // parameters by name.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [MS07_CMSPersonInfo](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[LoginName],[Password],[RealName],[Sex],[Origin],[MaritalStatus],[Birthday],[Address],[Telephone],[Mobile],[ContactMan],[ContactManTele],[IDCardNo],[Education],[Position],[OnboardTime],[AccountStatus],[Email],[QQ],[MSN],[SalaryAccount],[EntryDate],[PhotoUrl])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@LoginName,@Password,@RealName,@Sex,@Origin,@MaritalStatus,@Birthday,@Address,@Telephone,@Mobile,@ContactMan,@ContactManTele,@IDCardNo,@Education,@Position,@OnboardTime,@AccountStatus,@Email,@QQ,@MSN,@SalaryAccount,@EntryDate,@PhotoUrl);");
            // Types and sizes here describe the target columns. The assignment block below fills
            // the parameters by array index, so each position must stay fixed: for example
            // parameters[19] must remain @IDCardNo. Adding a column means adding it to the column
            // list, the values list, this array and the assignment block at the same position.
            SqlParameter[] parameters = new SqlParameter[] {
					
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16), 
					
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50), 
					
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime), 
					
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50), 
					
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime), 
					
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50), 
					
					new SqlParameter("@IsDelete", SqlDbType.Int,4), 
					
					new SqlParameter("@LoginName", SqlDbType.NVarChar,200), 
					
					new SqlParameter("@Password", SqlDbType.NVarChar,200), 
					
					new SqlParameter("@RealName", SqlDbType.NVarChar,200), 
					
					new SqlParameter("@Sex", SqlDbType.VarChar,10), 
					
					new SqlParameter("@Origin", SqlDbType.VarChar,1000), 
					
					new SqlParameter("@MaritalStatus", SqlDbType.VarChar,10), 
					
					new SqlParameter("@Birthday", SqlDbType.VarChar,250), 
					
					new SqlParameter("@Address", SqlDbType.VarChar,1000), 
					
					new SqlParameter("@Telephone", SqlDbType.VarChar,50), 
					
					new SqlParameter("@Mobile", SqlDbType.VarChar,50), 
					
					new SqlParameter("@ContactMan", SqlDbType.VarChar,50), 
					
					new SqlParameter("@ContactManTele", SqlDbType.VarChar,50), 
					
					new SqlParameter("@IDCardNo", SqlDbType.VarChar,18), 
					
					new SqlParameter("@Education", SqlDbType.VarChar,50), 
					
					new SqlParameter("@Position", SqlDbType.VarChar,36), 
					
					new SqlParameter("@OnboardTime", SqlDbType.DateTime), 
					
					new SqlParameter("@AccountStatus", SqlDbType.NVarChar,20), 
					
					new SqlParameter("@Email", SqlDbType.NVarChar,200), 
					
					new SqlParameter("@QQ", SqlDbType.NVarChar,100), 
					
					new SqlParameter("@MSN", SqlDbType.NVarChar,100), 
					
					new SqlParameter("@SalaryAccount", SqlDbType.VarChar,50), 
					
					new SqlParameter("@EntryDate", SqlDbType.DateTime), 
					
					new SqlParameter("@PhotoUrl", SqlDbType.NVarChar,510)};
            // Each index matches the position in the array above. A nullable property with no
            // value boxes to null when it is assigned to Value.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.LoginName;
            parameters[8].Value = pEntity.Password;
            parameters[9].Value = pEntity.RealName;
            parameters[10].Value = pEntity.Sex;
            parameters[11].Value = pEntity.Origin;
            parameters[12].Value = pEntity.MaritalStatus;
            parameters[13].Value = pEntity.Birthday;
            parameters[14].Value = pEntity.Address;
            parameters[15].Value = pEntity.Telephone;
            parameters[16].Value = pEntity.Mobile;
            parameters[17].Value = pEntity.ContactMan;
            parameters[18].Value = pEntity.ContactManTele;
            parameters[19].Value = pEntity.IDCardNo;
            parameters[20].Value = pEntity.Education;
            parameters[21].Value = pEntity.Position;
            parameters[22].Value = pEntity.OnboardTime;
            parameters[23].Value = pEntity.AccountStatus;
            parameters[24].Value = pEntity.Email;
            parameters[25].Value = pEntity.QQ;
            parameters[26].Value = pEntity.MSN;
            parameters[27].Value = pEntity.SalaryAccount;
            parameters[28].Value = pEntity.EntryDate;
            parameters[29].Value = pEntity.PhotoUrl;
            // With a transaction the insert joins it and commits or rolls back with the caller's
            // other work. The IDbTransaction is cast to SqlTransaction, so only a SqlClient
            // transaction may be passed; any other kind throws InvalidCastException before the
            // statement runs.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                // Without a transaction SQLHelper runs the insert on its own, so a later failure
                // in the caller's logic cannot roll this row back.
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
		#endregion

		#region IReadable Members

        /// <summary>
        /// 描述：根据ID取得实体对象
        /// </summary>
        /// <returns>实体对象</returns>
        public MS07_CMSPersonInfoInfo GetByID(Guid? pID)
        {

            // A null ID returns null without a database call, the same result the caller gets for
            // an ID that matches no row.
            if (pID == null)
            {
                return null;
            }
            // The nullable Guid formats in the hyphenated 36-character form, which is quoted into
            // the statement and compared with the TID column.
            string id = pID.ToString();
            StringBuilder strSql = new StringBuilder();
            // The lookup also requires IsDelete=0 and the current school, so a soft-deleted row or
            // a row of another school yields null just as a missing ID does.
            strSql.AppendFormat("select * from [MS07_CMSPersonInfo] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id, this.CurrentUserInfo.SchoolID);

            // Stays null when the reader returns no rows, and that null is what the method
            // returns.
            MS07_CMSPersonInfoInfo result = null;
            //执行查询
            using (
                SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is loaded; the break ends the loop, so any further matching
                // rows are ignored.
                while (reader.Read())
                {
                    Load(reader, out result);
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 描述：根据ID取得实体对象
        /// </summary>
        /// <returns>实体对象</returns>
        MS07_CMSPersonInfoInfo ICRUDable<MS07_CMSPersonInfoInfo>.GetByID(object pID)
        {
            // Casting object to Guid? accepts a boxed Guid or null; a value of any other type,
            // such as a string holding a Guid, throws InvalidCastException before any query runs.
            Guid? id = (Guid?)pID;
            return GetByID(id);
        }

        /// <summary>
        /// 描述：获取所有的未经删除的实体
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已经删除的实体，如果此值为真，
        /// 则除返回后续情况中的实体外，还返回已经被删除的实体集合。</param>
        /// <returns>实体对象集合</returns>
        public MS07_CMSPersonInfoInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();

            //查询所有未被删除的实体
            if (pIncludeDeleted)
            {
                // With pIncludeDeleted true the "1=1" placeholder takes the place of the IsDelete
                // test, so deleted and live rows are both returned, but still only for the current
                // school.
                strSql.AppendFormat("select * from [MS07_CMSPersonInfo] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [MS07_CMSPersonInfo] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }

            // With no rows the list stays empty and the method returns an empty array, not null.
            List<MS07_CMSPersonInfoInfo> result = new List<MS07_CMSPersonInfoInfo>();
            //执行查询
            using (
                SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    MS07_CMSPersonInfoInfo entity;
                    Load(reader, out entity);
                    result.Add(entity);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// 描述：获取所有的未经删除的实体
        /// </summary>
        /// <returns>实体对象集合</returns>
        public MS07_CMSPersonInfoInfo[] GetAll()
        {
            // The parameterless overload leaves out soft-deleted rows.
            return GetAll(false);
        }
		#endregion

		#region IUpdatable Members

		/// <summary>
		/// 描述：执行更新实体操作
		/// </summary>
		/// <param name="pEntity">对象实体</param>
        /// <param name="pTran">事务对象</param>
        public void Update(MS07_CMSPersonInfoInfo pEntity, IDbTransaction pTran)
		{
            // A null entity is rejected before any stamp is written onto it.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // SchoolID is stamped on the entity for the caller's benefit, but the WHERE clause
            // below takes the school from CurrentUserInfo directly, so an update can only reach a
            // row in the current user's school. CreateDateTime, CreatePersonID and IsDelete are
            // not in the SET list, so Update neither rewrites creation data nor brings a
            // soft-deleted row back.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS07_CMSPersonInfo] set ");
            // Every column in this list is sent, whatever the entity holds; UpdateNotNull is the
            // variant that leaves a column alone when its property is null.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[LoginName]=@LoginName,[Password]=@Password,[RealName]=@RealName,[Sex]=@Sex,[Origin]=@Origin,[MaritalStatus]=@MaritalStatus,[Birthday]=@Birthday,[Address]=@Address,[Telephone]=@Telephone,[Mobile]=@Mobile,[ContactMan]=@ContactMan,[ContactManTele]=@ContactManTele,[IDCardNo]=@IDCardNo,[Education]=@Education,[Position]=@Position,[OnboardTime]=@OnboardTime,[AccountStatus]=@AccountStatus,[Email]=@Email,[QQ]=@QQ,[MSN]=@MSN,[SalaryAccount]=@SalaryAccount,[EntryDate]=@EntryDate,[PhotoUrl]=@PhotoUrl");
            // Both the key and the school must match. When no row matches, nothing changes, and
            // since the row count from ExecuteNonQuery is not read here, this method reports
            // nothing in that case.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // Unlike Create, TID and SchoolID come last here, at indices 25 and 26, and the
            // assignment block below follows this order, not the order used in Create.
            SqlParameter[] parameters = new SqlParameter[] {					
					
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime), 
					
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50), 
					
					new SqlParameter("@LoginName", SqlDbType.NVarChar,200), 
					
					new SqlParameter("@Password", SqlDbType.NVarChar,200), 
					
					new SqlParameter("@RealName", SqlDbType.NVarChar,200), 
					
					new SqlParameter("@Sex", SqlDbType.VarChar,10), 
					
					new SqlParameter("@Origin", SqlDbType.VarChar,1000), 
					
					new SqlParameter("@MaritalStatus", SqlDbType.VarChar,10), 
					
					new SqlParameter("@Birthday", SqlDbType.VarChar,250), 
					
					new SqlParameter("@Address", SqlDbType.VarChar,1000), 
					
					new SqlParameter("@Telephone", SqlDbType.VarChar,50), 
					
					new SqlParameter("@Mobile", SqlDbType.VarChar,50), 
					
					new SqlParameter("@ContactMan", SqlDbType.VarChar,50), 
					
					new SqlParameter("@ContactManTele", SqlDbType.VarChar,50), 
					
					new SqlParameter("@IDCardNo", SqlDbType.VarChar,18), 
					
					new SqlParameter("@Education", SqlDbType.VarChar,50), 
					
					new SqlParameter("@Position", SqlDbType.VarChar,36), 
					
					new SqlParameter("@OnboardTime", SqlDbType.DateTime), 
					
					new SqlParameter("@AccountStatus", SqlDbType.NVarChar,20), 
					
					new SqlParameter("@Email", SqlDbType.NVarChar,200), 
					
					new SqlParameter("@QQ", SqlDbType.NVarChar,100), 
					
					new SqlParameter("@MSN", SqlDbType.NVarChar,100), 
					
					new SqlParameter("@SalaryAccount", SqlDbType.VarChar,50), 
					
					new SqlParameter("@EntryDate", SqlDbType.DateTime), 
					
					new SqlParameter("@PhotoUrl", SqlDbType.NVarChar,510), 
					
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16), 
					
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            // Indices 0 to 24 follow the SET list; changing the array above means shifting these
            // assignments the same way.
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.LoginName;
            parameters[3].Value = pEntity.Password;
            parameters[4].Value = pEntity.RealName;
            parameters[5].Value = pEntity.Sex;
            parameters[6].Value = pEntity.Origin;
            parameters[7].Value = pEntity.MaritalStatus;
            parameters[8].Value = pEntity.Birthday;
            parameters[9].Value = pEntity.Address;
            parameters[10].Value = pEntity.Telephone;
            parameters[11].Value = pEntity.Mobile;
            parameters[12].Value = pEntity.ContactMan;
            parameters[13].Value = pEntity.ContactManTele;
            parameters[14].Value = pEntity.IDCardNo;
            parameters[15].Value = pEntity.Education;
            parameters[16].Value = pEntity.Position;
            parameters[17].Value = pEntity.OnboardTime;
            parameters[18].Value = pEntity.AccountStatus;
            parameters[19].Value = pEntity.Email;
            parameters[20].Value = pEntity.QQ;
            parameters[21].Value = pEntity.MSN;
            parameters[22].Value = pEntity.SalaryAccount;
            parameters[23].Value = pEntity.EntryDate;
            parameters[24].Value = pEntity.PhotoUrl;
            parameters[25].Value = pEntity.TID;
            // A null current school is sent as an empty string rather than a null parameter value.
            parameters[26].Value = this.CurrentUserInfo.SchoolID ?? string.Empty;
            // The same transaction rule as in Create holds: only a SqlTransaction can be passed,
            // since the IDbTransaction is cast to it.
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
        /// 描述：执行更新实体操作
        /// </summary>
        /// <param name="pEntity">对象实体</param>
        public void Update(MS07_CMSPersonInfoInfo pEntity)
        {
            // Runs the full-column update without a transaction.
            Update(pEntity, null);
        }

        /// <summary>
        /// 描述：执行更新实体操作,值为 null 的属性不会被更新至数据库
        /// </summary>
        /// <param name="pEntity">对象实体</param>
        /// <param name="pTran">事务对象</param>
        public void UpdateNotNull(MS07_CMSPersonInfoInfo pEntity, IDbTransaction pTran)
        {
            // A null entity is rejected before any stamp is written onto it.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // The stamps are written onto the entity first, so the null tests below see the new
            // update time and the current PersonID rather than whatever the caller left in them.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            bool hasFiled = false; //是否有字段被update
            //用来保存参数
            List<SqlParameter> parameters = new List<SqlParameter>();

            // Each non-null property appends "[Column]=@Column," to the text and one matching
            // parameter to the list, so the SQL and the parameters grow together. For example,
            // with a non-null PersonID and only RealName and Mobile set by the caller, the text
            // becomes "set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[RealName]=@RealName,[Mobile]=@Mobile,"
            // with four parameters.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS07_CMSPersonInfo] set ");

            // The update time stamped above goes through the same null test as every other
            // property.
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter param = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                param.Value = pEntity.LastUpdateDateTime;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter param = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                param.Value = pEntity.LastUpdatePersonID;
                parameters.Add(param);
                hasFiled = true;
            }
            // An empty string is not null, so it is written and replaces the stored value; only a
            // null property leaves its column unchanged.
            if (pEntity.LoginName != null)
            {
                strSql.Append("[LoginName]=@LoginName,");
                SqlParameter param = new SqlParameter("@LoginName", SqlDbType.NVarChar, 200);
                param.Value = pEntity.LoginName;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.Password != null)
            {
                strSql.Append("[Password]=@Password,");
                SqlParameter param = new SqlParameter("@Password", SqlDbType.NVarChar, 200);
                param.Value = pEntity.Password;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.RealName != null)
            {
                strSql.Append("[RealName]=@RealName,");
                SqlParameter param = new SqlParameter("@RealName", SqlDbType.NVarChar, 200);
                param.Value = pEntity.RealName;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.Sex != null)
            {
                strSql.Append("[Sex]=@Sex,");
                SqlParameter param = new SqlParameter("@Sex", SqlDbType.VarChar, 10);
                param.Value = pEntity.Sex;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.Origin != null)
            {
                strSql.Append("[Origin]=@Origin,");
                SqlParameter param = new SqlParameter("@Origin", SqlDbType.VarChar, 1000);
                param.Value = pEntity.Origin;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.MaritalStatus != null)
            {
                strSql.Append("[MaritalStatus]=@MaritalStatus,");
                SqlParameter param = new SqlParameter("@MaritalStatus", SqlDbType.VarChar, 10);
                param.Value = pEntity.MaritalStatus;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.Birthday != null)
            {
                strSql.Append("[Birthday]=@Birthday,");
                SqlParameter param = new SqlParameter("@Birthday", SqlDbType.VarChar, 250);
                param.Value = pEntity.Birthday;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.Address != null)
            {
                strSql.Append("[Address]=@Address,");
                SqlParameter param = new SqlParameter("@Address", SqlDbType.VarChar, 1000);
                param.Value = pEntity.Address;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.Telephone != null)
            {
                strSql.Append("[Telephone]=@Telephone,");
                SqlParameter param = new SqlParameter("@Telephone", SqlDbType.VarChar, 50);
                param.Value = pEntity.Telephone;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.Mobile != null)
            {
                strSql.Append("[Mobile]=@Mobile,");
                SqlParameter param = new SqlParameter("@Mobile", SqlDbType.VarChar, 50);
                param.Value = pEntity.Mobile;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.ContactMan != null)
            {
                strSql.Append("[ContactMan]=@ContactMan,");
                SqlParameter param = new SqlParameter("@ContactMan", SqlDbType.VarChar, 50);
                param.Value = pEntity.ContactMan;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.ContactManTele != null)
            {
                strSql.Append("[ContactManTele]=@ContactManTele,");
                SqlParameter param = new SqlParameter("@ContactManTele", SqlDbType.VarChar, 50);
                param.Value = pEntity.ContactManTele;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.IDCardNo != null)
            {
                strSql.Append("[IDCardNo]=@IDCardNo,");
                SqlParameter param = new SqlParameter("@IDCardNo", SqlDbType.VarChar, 18);
                param.Value = pEntity.IDCardNo;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.Education != null)
            {
                strSql.Append("[Education]=@Education,");
                SqlParameter param = new SqlParameter("@Education", SqlDbType.VarChar, 50);
                param.Value = pEntity.Education;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.Position != null)
            {
                strSql.Append("[Position]=@Position,");
                SqlParameter param = new SqlParameter("@Position", SqlDbType.VarChar, 36);
                param.Value = pEntity.Position;
                parameters.Add(param);
                hasFiled = true;
            }
            // Null skips the column, so UpdateNotNull cannot set a date column back to NULL; that
            // takes Update, which sends every column.
            if (pEntity.OnboardTime != null)
            {
                strSql.Append("[OnboardTime]=@OnboardTime,");
                SqlParameter param = new SqlParameter("@OnboardTime", SqlDbType.DateTime);
                param.Value = pEntity.OnboardTime;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.AccountStatus != null)
            {
                strSql.Append("[AccountStatus]=@AccountStatus,");
                SqlParameter param = new SqlParameter("@AccountStatus", SqlDbType.NVarChar, 20);
                param.Value = pEntity.AccountStatus;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.Email != null)
            {
                strSql.Append("[Email]=@Email,");
                SqlParameter param = new SqlParameter("@Email", SqlDbType.NVarChar, 200);
                param.Value = pEntity.Email;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.QQ != null)
            {
                strSql.Append("[QQ]=@QQ,");
                SqlParameter param = new SqlParameter("@QQ", SqlDbType.NVarChar, 100);
                param.Value = pEntity.QQ;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.MSN != null)
            {
                strSql.Append("[MSN]=@MSN,");
                SqlParameter param = new SqlParameter("@MSN", SqlDbType.NVarChar, 100);
                param.Value = pEntity.MSN;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.SalaryAccount != null)
            {
                strSql.Append("[SalaryAccount]=@SalaryAccount,");
                SqlParameter param = new SqlParameter("@SalaryAccount", SqlDbType.VarChar, 50);
                param.Value = pEntity.SalaryAccount;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.EntryDate != null)
            {
                strSql.Append("[EntryDate]=@EntryDate,");
                SqlParameter param = new SqlParameter("@EntryDate", SqlDbType.DateTime);
                param.Value = pEntity.EntryDate;
                parameters.Add(param);
                hasFiled = true;
            }
            if (pEntity.PhotoUrl != null)
            {
                strSql.Append("[PhotoUrl]=@PhotoUrl,");
                SqlParameter param = new SqlParameter("@PhotoUrl", SqlDbType.NVarChar, 510);
                param.Value = pEntity.PhotoUrl;
                parameters.Add(param);
                hasFiled = true;
            }
            
            // When no clause was added the method returns before the WHERE is built, so no bare
            // "update ... set " text is sent.
            if (!hasFiled)
            {
                return;
            }
            // Removes the comma after the last SET clause: "...,[Mobile]=@Mobile," becomes
            // "...,[Mobile]=@Mobile" before the WHERE is appended.
            strSql.Remove(strSql.Length - 1, 1);
            // As in Update, both the key and the current school must match, so a row of another
            // school is never changed.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            //添加主键条件
            SqlParameter prmID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            // The key parameters are added after the SET parameters; SqlClient binds by name, so
            // their place in the list does not have to match their place in the text.
            prmID.Value = pEntity.TID;
            parameters.Add(prmID);
            SqlParameter prmSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // As in Update, a null current school is sent as an empty string.
            prmSchoolID.Value = this.CurrentUserInfo.SchoolID ?? string.Empty;
            parameters.Add(prmSchoolID);
            
            if (pTran != null)
            {
                // The list is copied to an array because ExecuteNonQuery takes the parameters as
                // an array; the transaction is cast to SqlTransaction as in the other writes.
                this.SQLHelper.ExecuteNonQuery(
                    (SqlTransaction)pTran, CommandType.Text,
                    strSql.ToString(), parameters.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters.ToArray());
            }
        }
        /// <summary>
        /// 描述：执行更新实体操作,值为 null 的属性不会被更新至数据库
        /// </summary>
        /// <param name="pEntity">对象实体</param>
        public void UpdateNotNull(MS07_CMSPersonInfoInfo pEntity)
        {
            // Runs the partial update without a transaction.
            UpdateNotNull(pEntity, null);
        }
		#endregion

		#region IDeletable Members

		/// <summary>
		/// 描述：执行删除实体操作，将删除主键等于pEntity参数的ID值的记录。
		/// </summary>
		/// <param name="pEntity">对象实体</param>
		public void Delete(MS07_CMSPersonInfoInfo pEntity)
		{
            // Forwards with no transaction; the entity is then checked and reduced to its TID.
            Delete(pEntity, null);
		}

        /// <summary>
        /// 描述：执行删除实体操作，将删除主键等于pEntity参数的ID值的记录。
        /// </summary>
        /// <param name="pEntity">对象实体</param>
        /// <param name="pTran">事务对象</param>
        public void Delete(MS07_CMSPersonInfoInfo pEntity, IDbTransaction pTran)
        {
            // A null entity throws ArgumentNullException before its key is read.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // An entity whose TID has no value is rejected with ArgumentException, whereas
            // Delete(Guid?, ...) returns silently for a null ID.
            if (!pEntity.TID.HasValue)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // Only the key is passed on; the other properties of the entity play no part in the
            // delete.
            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 描述：执行删除实体操作，将删除主键等于pID参数的记录。
        /// </summary>
        /// <param name="pID">主键值</param>
        /// <param name="pTran">事务对象</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null ID returns without any SQL and without an exception.
            if (pID == null)
            {
                return;
            }
            StringBuilder strSql = new StringBuilder();

            // This is a soft delete: the row stays in the table with IsDelete=1, drops out of
            // GetByID, GetAll(), Query and PagedQuery, and still appears in GetAll(true).
            // LastUpdateDateTime comes from getdate() on the database server here, while Create
            // and Update use DateTime.Now on the application side. Deleting an already deleted row
            // only refreshes the two update stamps. The text has no format items, so AppendFormat
            // adds it unchanged.
            strSql.AppendFormat("update [MS07_CMSPersonInfo] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Named parameters bind by name, so their order here need not follow the statement.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter(){ParameterName = "@LastUpdatePersonID",SqlDbType = SqlDbType.NVarChar,Size = 50,Value = this.CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName = "@SchoolID",SqlDbType = SqlDbType.VarChar,Size = 50,Value = this.CurrentUserInfo.SchoolID},
                new SqlParameter(){ParameterName = "@TID",SqlDbType = SqlDbType.UniqueIdentifier,Size = 16,Value = pID},
			};
            // The transaction is cast to SqlTransaction here, as in Create and Update.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery(
                    (SqlTransaction)pTran, CommandType.Text,
                    strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 描述：执行删除实体操作，将删除主键等于pID参数的记录。
        /// </summary>
        /// <param name="pID">主键值</param> 
        void ICRUDable<MS07_CMSPersonInfoInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // The cast accepts a boxed Guid or null; a null ID then returns without SQL, and any
            // other type throws InvalidCastException.
            Guid? id = (Guid?)pID;
            Delete(id, pTran);
        }

        /// <summary>
        /// 描述：执行删除一组实体操作。
        /// </summary>
        /// <param name="pEntities">对象实体的集合</param>
        /// <param name="pTran">事务对象</param>
        public void Delete(MS07_CMSPersonInfoInfo[] pEntities, IDbTransaction pTran)
        {
            // The keys are gathered first, so a null element throws ArgumentNullException before
            // any row is touched.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            // All keys are then soft-deleted together by the Guid?[] overload in one statement.
            Delete(ids, pTran);
        }

		/// <summary>
		/// 描述：执行删除一组实体操作。
		/// </summary>
		/// <param name="pEntities">对象实体的集合</param>
		public void Delete(MS07_CMSPersonInfoInfo[] pEntities)
		{
			// Deletes the whole set of entities without a transaction.
			Delete(pEntities, null);
		}

        /// <summary>
        /// 描述：执行删除一组实体操作。
        /// </summary>
        /// <param name="pIDs">主键值的集合</param>
        public void Delete(Guid?[] pIDs)
        {
            // Deletes all given keys without a transaction.
            Delete(pIDs, null);
        }

        /// <summary>
        /// 描述：执行删除一组实体操作。
        /// </summary>
        /// <param name="pIDs">主键值的集合</param>
        /// <param name="pTran">事务对象</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns at once; without this check the Substring below would
            // run on an empty string with a length of -1.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            // Each ID is quoted and followed by a comma, so two IDs give "'id1','id2',"; the
            // Substring below drops the final comma, giving "'id1','id2'" inside IN (...).
            StringBuilder condition = new StringBuilder();
            foreach (Guid? entity in pIDs)
            {
                condition.AppendFormat("'{0}',", entity.ToString());
            }

            StringBuilder strSql = new StringBuilder();
            // All listed rows are soft-deleted by one statement and receive the same database time
            // and the same LastUpdatePersonID.
            strSql.Append("update [MS07_CMSPersonInfo] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1");
            strSql.Append(" where [TID] in (" + condition.ToString().Substring(0, condition.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            // Only the person and school are parameters; the IDs are written into the statement
            // text itself.
            SqlParameter[] parameters = new SqlParameter[] {
                new SqlParameter(){ParameterName = "@LastUpdatePersonID",SqlDbType = SqlDbType.NVarChar,Size = 50,Value = this.CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName = "@SchoolID",SqlDbType = SqlDbType.VarChar,Size = 50,Value = this.CurrentUserInfo.SchoolID}};

			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery(
					(SqlTransaction)pTran, CommandType.Text,
					strSql.ToString(), parameters);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
			}
        }
        void ICRUDable<MS07_CMSPersonInfoInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast converts each element to Guid?, which works for a boxed Guid or null; any other
            // element throws InvalidCastException while ToArray enumerates, before any SQL runs. A
            // null array makes Cast throw ArgumentNullException.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, pTran);
        }
        void ICRUDable<MS07_CMSPersonInfoInfo>.Delete(object[] pIDs)
        {
            // Same conversion as the transactional overload, then deletes without a transaction.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, null);
        }
		#endregion
		#region IQueryable Members

		/// <summary>
		/// 描述：根据一系列查询条件获取指定实体的集合
		/// </summary>
        /// <param name="pWhereConditions">Where条件对象集</param>
        /// <param name="pOrderBys">排序字段对象</param>
		/// <returns>实体对象集合</returns>
        public MS07_CMSPersonInfoInfo[] Query(
            DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
		{
            StringBuilder strSql = new StringBuilder();
            // The base filter keeps only live rows of the current school; the trailing space
            // separates it from whatever SQLUtil.GenerateWhereSentence appends, and the order text
            // from GenerateOrderBySentence comes after that.
            strSql.AppendFormat("select * from [MS07_CMSPersonInfo] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);

            //组合查询条件
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));

            //组合排序字段
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            // Rows are loaded in reader order, so the array follows the ORDER BY built above; with
            // no rows an empty array is returned.
            List<MS07_CMSPersonInfoInfo> result = new List<MS07_CMSPersonInfoInfo>();
			//执行查询
			using (
				SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (reader.Read())
				{
					MS07_CMSPersonInfoInfo entity;
                    Load(reader, out entity);
                    result.Add(entity);
				}
			}

			return result.ToArray();
		}

        /// <summary>
        /// 描述：根据一系列查询条件获取指定实体的集合(支持分页)
        /// </summary>
        /// <param name="pWhereConditions">Where条件对象集</param>
        /// <param name="pOrderBys">排序字段对象</param>
        /// <param name="pPageSize">每页的数量</param>
        /// <param name="pCurrentPageIndex">当前的页码</param>
        /// <returns>实体对象集合</returns>
        public PagedQueryResult<MS07_CMSPersonInfoInfo> PagedQuery(
            DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions,
            DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // strSql becomes the page query, strWhereSql the count query with the same filters,
            // and strOrderBySql the ORDER BY list used inside ROW_NUMBER. Both queries start with
            // the same IsDelete and school filter, so the count covers the same set of rows that
            // is being paged.
            StringBuilder strSql = new StringBuilder();
            StringBuilder strWhereSql = new StringBuilder();
            StringBuilder strOrderBySql = new StringBuilder();
            strSql.AppendFormat("from [MS07_CMSPersonInfo]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            strWhereSql.AppendFormat("select count(1) from [MS07_CMSPersonInfo]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);

            //组合查询条件
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition wc in pWhereConditions)
                {
                    // Each condition is appended as " and expression" to both the page query and
                    // the count query, so RowCount counts exactly the filtered set. Conditions are
                    // only ever joined with AND, and GetExpression is called once for each
                    // builder.
                    strSql.AppendFormat(" and {0}", wc.GetExpression());
                    strWhereSql.AppendFormat(" and {0}", wc.GetExpression());
                }
            }

            //组合排序字段
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy ob in pOrderBys)
                {
                    // The field name is wrapped in brackets, with any "]" inside it doubled so the
                    // name stays one bracketed identifier, and a null name becomes "[]". Ascending
                    // gives "asc" and any other direction gives "desc". For example, FieldName
                    // "RealName" with Ascending adds "[RealName] asc,".
                    strOrderBySql.AppendFormat("[{0}] {1},", (ob.FieldName ?? string.Empty).Replace("]", "]]"),
                     (ob.Direction == DALMERO.Infrastructure.Utility.DataAccess.Query.OrderByDirections.Ascending ? "asc" : "desc"));
                }
                // Drops the comma left after the last order term.
                strOrderBySql.Remove(strOrderBySql.Length - 1, 1);
            }
            else
            {
                // ROW_NUMBER needs an ORDER BY, so [TID] desc is used when the caller gives no
                // order.
                strOrderBySql.Append("[TID] desc");
            }

            // Puts "select * from (select ROW_NUMBER() OVER (order by ...) as ___rn,* " in front
            // of the "from ..." text, so the inner query numbers every filtered row from 1 in the
            // requested order.
            strSql.Insert(0, string.Format("select * from (select ROW_NUMBER() OVER (order by {0}) as ___rn,* ", strOrderBySql));
            // The page index is zero-based: with pPageSize 10 and pCurrentPageIndex 2 the window
            // is ___rn > 20 and ___rn <= 30, that is rows 21 to 30, and index 0 gives rows 1 to
            // 10. The outer "order by ___rn" returns the page in the numbered order.
            strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));


            PagedQueryResult<MS07_CMSPersonInfoInfo> result = new PagedQueryResult<MS07_CMSPersonInfoInfo>();
            List<MS07_CMSPersonInfoInfo> listObj = new List<MS07_CMSPersonInfoInfo>();
            //执行查询
            using (
                SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Load reads columns by name, so the extra ___rn column in each row is ignored.
                while (reader.Read())
                {
                    MS07_CMSPersonInfoInfo entity;
                    Load(reader, out entity);
                    listObj.Add(entity);
                }
            }

            // Entities holds only the current page; a page past the end gives an empty array while
            // RowCount still reports the full total.
            result.Entities = listObj.ToArray();

            //取得总的记录数
            int rowCount = System.Convert.ToInt32(this.SQLHelper.ExecuteScalar(strWhereSql.ToString()));
            // RowCount is the total number of filtered rows across all pages, not the number of
            // rows on this page.
            result.RowCount = rowCount;
            int remain = 0;
            // DivRem gives the number of whole pages and a remainder, and any remainder adds one
            // partial page: 25 rows at page size 10 give 2 remainder 5, so PageCount is 3; 20 rows
            // give exactly 2; 0 rows give 0. A pPageSize of 0 makes DivRem throw
            // DivideByZeroException, after the page query has already run.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out remain);
            if (remain > 0)
            {
                result.PageCount++;
            }
            return result;
        }

        /// <summary>
        /// 描述：根据实体类的属性查询指定实体的集合
        /// 1)属性值为 Null 时不会被包含进查询条件；
        /// 2)其余属性都作为等于条件包含进查询条件；
        /// </summary>
        /// <param name="pQueryEntity">查询实体条件</param>
        /// <param name="pOrderBys">排序字段</param>
        /// <returns>实体对象集合</returns>
        public MS07_CMSPersonInfoInfo[] QueryByEntity(MS07_CMSPersonInfoInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // The conditions go through Query, so its live-row and school filter still applies on
            // top of them.
            var whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(whereConditions, pOrderBys);
        }

        /// <summary>
        /// 描述：根据实体类的属性查询指定实体的集合(支持分页)
        /// 1)属性值为 Null 时不会被包含进查询条件；
        /// 2)其余属性都作为等于条件包含进查询条件；
        /// </summary>
        /// <param name="pQueryEntity">查询实体条件</param>
        /// <param name="pOrderBys">排序字段</param>
        /// <param name="pPageSize">每页的数量</param>
        /// <param name="pCurrentPageIndex">当前的页码</param>
        /// <returns>实体对象集合</returns>
        public PagedQueryResult<MS07_CMSPersonInfoInfo> PagedQueryByEntity(MS07_CMSPersonInfoInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion as QueryByEntity, with the paging, counting and ordering rules of
            // PagedQuery.
            var whereConditions = GetWhereConditionByEntity(pQueryEntity);
            var pagedQueryResult = PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
            return pagedQueryResult;
        }

        /// <summary>
        /// 描述：根据实体对象信息获取 whereCondition 集合
        /// </summary>
        /// <param name="pQueryEntity">查询实体条件</param>
        public static IWhereCondition[] GetWhereConditionByEntity(MS07_CMSPersonInfoInfo pQueryEntity)
        {
            //初始化
            var whereConditionList = new List<EqualsCondition>();
            //筛选条件
            
			if (pQueryEntity.TID != null)
            {
                // pQueryEntity must not be null, since its properties are read directly. Each
                // non-null property adds one EqualsCondition on the column of the same name, and
                // SchoolID and IsDelete get no condition here; Query and PagedQuery filter on both
                // anyway.
                whereConditionList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
			
			if (pQueryEntity.CreateDateTime != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
			
			if (pQueryEntity.CreatePersonID != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
			
			if (pQueryEntity.LastUpdateDateTime != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
			
			if (pQueryEntity.LastUpdatePersonID != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
			
			// As with the other string properties, an empty string is not null, so it becomes a
			// condition and only rows with exactly that stored value match.
			if (pQueryEntity.LoginName != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "LoginName", Value = pQueryEntity.LoginName });
            }
			
			if (pQueryEntity.Password != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "Password", Value = pQueryEntity.Password });
            }
			
			if (pQueryEntity.RealName != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "RealName", Value = pQueryEntity.RealName });
            }
			
			if (pQueryEntity.Sex != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "Sex", Value = pQueryEntity.Sex });
            }
			
			if (pQueryEntity.Origin != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "Origin", Value = pQueryEntity.Origin });
            }
			
			if (pQueryEntity.MaritalStatus != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "MaritalStatus", Value = pQueryEntity.MaritalStatus });
            }
			
			if (pQueryEntity.Birthday != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "Birthday", Value = pQueryEntity.Birthday });
            }
			
			if (pQueryEntity.Address != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "Address", Value = pQueryEntity.Address });
            }
			
			if (pQueryEntity.Telephone != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "Telephone", Value = pQueryEntity.Telephone });
            }
			
			if (pQueryEntity.Mobile != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "Mobile", Value = pQueryEntity.Mobile });
            }
			
			if (pQueryEntity.ContactMan != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "ContactMan", Value = pQueryEntity.ContactMan });
            }
			
			if (pQueryEntity.ContactManTele != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "ContactManTele", Value = pQueryEntity.ContactManTele });
            }
			
			if (pQueryEntity.IDCardNo != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "IDCardNo", Value = pQueryEntity.IDCardNo });
            }
			
			if (pQueryEntity.Education != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "Education", Value = pQueryEntity.Education });
            }
			
			if (pQueryEntity.Position != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "Position", Value = pQueryEntity.Position });
            }
			
			if (pQueryEntity.OnboardTime != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "OnboardTime", Value = pQueryEntity.OnboardTime });
            }
			
			if (pQueryEntity.AccountStatus != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "AccountStatus", Value = pQueryEntity.AccountStatus });
            }
			
			if (pQueryEntity.Email != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "Email", Value = pQueryEntity.Email });
            }
			
			if (pQueryEntity.QQ != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "QQ", Value = pQueryEntity.QQ });
            }
			
			if (pQueryEntity.MSN != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "MSN", Value = pQueryEntity.MSN });
            }
			
			if (pQueryEntity.SalaryAccount != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "SalaryAccount", Value = pQueryEntity.SalaryAccount });
            }
			
			if (pQueryEntity.EntryDate != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "EntryDate", Value = pQueryEntity.EntryDate });
            }
			
			if (pQueryEntity.PhotoUrl != null)
            {
                whereConditionList.Add(new EqualsCondition() { FieldName = "PhotoUrl", Value = pQueryEntity.PhotoUrl });
            }
			
            // An entity with every property null gives an empty array, and PagedQuery then adds no
            // extra condition. ToArray yields EqualsCondition[], which converts to
            // IWhereCondition[] by array covariance.
            return whereConditionList.ToArray();
        }

		#endregion

		#region Help functions

		/// <summary>
		/// A fresh entity is created for each row, and its PersistenceHandle is created and has
		/// Load() called on it before any property is set. Columns are read by the names in the
		/// entity's FieldName_ constants, so column order and extra columns such as ___rn do not
		/// matter, but every named column must be present in the reader.
		/// </summary>
		public static void Load(IDataReader pReader, out MS07_CMSPersonInfoInfo pInstance)
		{
			pInstance = new MS07_CMSPersonInfoInfo ();
			pInstance.PersistenceHandle = new PersistenceHandle ();
			pInstance.PersistenceHandle.Load ();

			// A DBNull column leaves the property at its default, null for these nullable and
			// string properties. A non-null value is cast directly, so the column type must match:
			// TID must hold a uniqueidentifier to unbox as Guid.
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_TID] != DBNull.Value)
			{ 
				pInstance.TID = (System.Guid?)pReader [MS07_CMSPersonInfoInfo.FieldName_TID];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_SchoolID] != DBNull.Value)
			{ 
				pInstance.SchoolID = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_SchoolID];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_CreateDateTime] != DBNull.Value)
			{ 
				pInstance.CreateDateTime = (System.DateTime?)pReader [MS07_CMSPersonInfoInfo.FieldName_CreateDateTime];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_CreatePersonID] != DBNull.Value)
			{ 
				pInstance.CreatePersonID = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_CreatePersonID];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_LastUpdateDateTime] != DBNull.Value)
			{ 
				pInstance.LastUpdateDateTime = (System.DateTime?)pReader [MS07_CMSPersonInfoInfo.FieldName_LastUpdateDateTime];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_LastUpdatePersonID] != DBNull.Value)
			{ 
				pInstance.LastUpdatePersonID = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_LastUpdatePersonID];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_IsDelete] != DBNull.Value)
			{ 
				// IsDelete unboxes as Int32, so the column must be int; a smallint or bit value
				// would throw InvalidCastException here.
				pInstance.IsDelete = (System.Int32?)pReader [MS07_CMSPersonInfoInfo.FieldName_IsDelete];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_LoginName] != DBNull.Value)
			{ 
				pInstance.LoginName = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_LoginName];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_Password] != DBNull.Value)
			{ 
				pInstance.Password = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_Password];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_RealName] != DBNull.Value)
			{ 
				pInstance.RealName = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_RealName];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_Sex] != DBNull.Value)
			{ 
				pInstance.Sex = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_Sex];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_Origin] != DBNull.Value)
			{ 
				pInstance.Origin = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_Origin];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_MaritalStatus] != DBNull.Value)
			{ 
				pInstance.MaritalStatus = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_MaritalStatus];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_Birthday] != DBNull.Value)
			{ 
				// Birthday is read as a string, matching the VarChar parameter used when it is
				// written, so no date conversion happens in either direction.
				pInstance.Birthday = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_Birthday];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_Address] != DBNull.Value)
			{ 
				pInstance.Address = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_Address];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_Telephone] != DBNull.Value)
			{ 
				pInstance.Telephone = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_Telephone];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_Mobile] != DBNull.Value)
			{ 
				pInstance.Mobile = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_Mobile];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_ContactMan] != DBNull.Value)
			{ 
				pInstance.ContactMan = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_ContactMan];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_ContactManTele] != DBNull.Value)
			{ 
				pInstance.ContactManTele = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_ContactManTele];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_IDCardNo] != DBNull.Value)
			{ 
				pInstance.IDCardNo = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_IDCardNo];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_Education] != DBNull.Value)
			{ 
				pInstance.Education = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_Education];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_Position] != DBNull.Value)
			{ 
				pInstance.Position = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_Position];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_OnboardTime] != DBNull.Value)
			{ 
				// OnboardTime and EntryDate are true dates, written as DateTime parameters and
				// read back by unboxing as DateTime.
				pInstance.OnboardTime = (System.DateTime?)pReader [MS07_CMSPersonInfoInfo.FieldName_OnboardTime];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_AccountStatus] != DBNull.Value)
			{ 
				pInstance.AccountStatus = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_AccountStatus];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_Email] != DBNull.Value)
			{ 
				pInstance.Email = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_Email];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_QQ] != DBNull.Value)
			{ 
				pInstance.QQ = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_QQ];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_MSN] != DBNull.Value)
			{ 
				pInstance.MSN = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_MSN];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_SalaryAccount] != DBNull.Value)
			{ 
				pInstance.SalaryAccount = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_SalaryAccount];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_EntryDate] != DBNull.Value)
			{ 
				pInstance.EntryDate = (System.DateTime?)pReader [MS07_CMSPersonInfoInfo.FieldName_EntryDate];
			}
			if (pReader [MS07_CMSPersonInfoInfo.FieldName_PhotoUrl] != DBNull.Value)
			{ 
				pInstance.PhotoUrl = (System.String)pReader [MS07_CMSPersonInfoInfo.FieldName_PhotoUrl];
			}
        }

		#endregion
	}
}
