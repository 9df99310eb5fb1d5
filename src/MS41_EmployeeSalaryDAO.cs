/*
 * Reads and writes salary rows in the MS41_EmployeeSalary table, limited to the school of the user
 * passed to the constructor and read back through CurrentUserInfo. Create, Update and
 * UpdateNotNull stamp ownership and audit fields on the entity, then run parameterized statements
 * through SQLHelper, either inside a caller's transaction or on their own. Reads other than
 * GetAll(true) filter on IsDelete=0 and the current SchoolID, and each row is turned into an
 * entity by the static Load. Deletes never remove rows; they set IsDelete to 1.
 * GetWhereConditionByEntity turns the non-null properties of a sample entity into equality
 * conditions for Query and PagedQuery.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

using DALMERO.DAL.Base;
namespace DALMERO.DAL
{
    ///<summary>
    ///工资表数据访问类
    ///</summary>
    public class MS41_EmployeeSalaryDAO : BaseWSDAO, ICRUDable<MS41_EmployeeSalaryInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS41_EmployeeSalaryInfo>
    {
 

        /// <summary>
        /// Hands the user to the base class; every method below reads SchoolID and PersonID from
        /// CurrentUserInfo to scope rows and to stamp audit columns.
        /// </summary>
        public MS41_EmployeeSalaryDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        #region ICRUDable 成员

        /// <summary>
        /// 创建新的工资表。
        /// </summary>
        /// <param name="pEntity"></param>
        public void Create(MS41_EmployeeSalaryInfo pEntity)
        {
            // Passing null for the transaction selects the SQLHelper overload that runs the insert
            // on its own.
            Create(pEntity, null);
        }

        /// <summary>
        /// 创建新的工资表。
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void Create(MS41_EmployeeSalaryInfo pEntity, IDbTransaction pTran)
        {
            // Checked before any property is stamped, so a null entity never reaches the database.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }



            // The school, creation and update fields and IsDelete are overwritten from the current
            // user and the application clock, so values the caller set on these properties are
            // ignored. IsDelete 0 makes the new row visible to the filtered reads. The passed
            // entity is changed in place, so the caller sees the stamped values after the call.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;


            // TID is taken from the entity as it is and is not generated here, so the caller must
            // assign the key before calling Create.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [MS41_EmployeeSalary](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[Salary],[SaleCommission],[NamingCommission],[FeeMoney],[SaleAchievement],[NamingAchievement],[TotalSalary],[LabelDate],[IsPay],[PayDate],[PayPersonID],[AuditDate],[AuditPersonID],[Remark],[BonusMoney],[OtherAddMoney],[OtherMinusMoney],[LeaveMoney])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@Salary,@SaleCommission,@NamingCommission,@FeeMoney,@SaleAchievement,@NamingAchievement,@TotalSalary,@LabelDate,@IsPay,@PayDate,@PayPersonID,@AuditDate,@AuditPersonID,@Remark,@BonusMoney,@OtherAddMoney,@OtherMinusMoney,@LeaveMoney);");

            // Array position is the binding contract for the index assignments below: adding or
            // moving a column means changing the column list, the placeholder list, this array and
            // the index assignments together, or values land in the wrong parameter.
            SqlParameter[] parameters = new SqlParameter[]{
		            new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
                    new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
                    new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
                    new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
                    new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@IsDelete", SqlDbType.Int,4),
                    new SqlParameter("@PersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@Salary", SqlDbType.Money),
                    new SqlParameter("@SaleCommission", SqlDbType.Money),
                    new SqlParameter("@NamingCommission", SqlDbType.Money),
                    new SqlParameter("@FeeMoney", SqlDbType.Money),
                    new SqlParameter("@SaleAchievement", SqlDbType.Money),
                    new SqlParameter("@NamingAchievement", SqlDbType.Money),
                    new SqlParameter("@TotalSalary", SqlDbType.Money),
                    new SqlParameter("@LabelDate", SqlDbType.VarChar,50),
                    new SqlParameter("@IsPay", SqlDbType.Int,4),
                    new SqlParameter("@PayDate", SqlDbType.DateTime),
                    new SqlParameter("@PayPersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@AuditDate", SqlDbType.DateTime),
                    new SqlParameter("@AuditPersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@Remark", SqlDbType.VarChar,500),
                    new SqlParameter("@BonusMoney", SqlDbType.Money),
                    new SqlParameter("@OtherAddMoney", SqlDbType.Money),
                    new SqlParameter("@OtherMinusMoney", SqlDbType.Money),
                    new SqlParameter("@LeaveMoney", SqlDbType.Money)             
              };
            // Index 0 is @TID and index 25 is @LeaveMoney; the assignments follow the declaration
            // order above one for one.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.PersonID;
            parameters[8].Value = pEntity.Salary;
            parameters[9].Value = pEntity.SaleCommission;
            parameters[10].Value = pEntity.NamingCommission;
            parameters[11].Value = pEntity.FeeMoney;
            parameters[12].Value = pEntity.SaleAchievement;
            parameters[13].Value = pEntity.NamingAchievement;
            parameters[14].Value = pEntity.TotalSalary;
            parameters[15].Value = pEntity.LabelDate;
            parameters[16].Value = pEntity.IsPay;
            parameters[17].Value = pEntity.PayDate;
            parameters[18].Value = pEntity.PayPersonID;
            parameters[19].Value = pEntity.AuditDate;
            parameters[20].Value = pEntity.AuditPersonID;
            parameters[21].Value = pEntity.Remark;
            parameters[22].Value = pEntity.BonusMoney;
            parameters[23].Value = pEntity.OtherAddMoney;
            parameters[24].Value = pEntity.OtherMinusMoney;
            parameters[25].Value = pEntity.LeaveMoney;

            // A non-null transaction is cast to SqlTransaction, so an IDbTransaction of another
            // provider throws InvalidCastException here.
            if (pTran != null)
            {
                // Joining the caller's transaction lets this insert commit or roll back together
                // with the caller's other writes on that transaction.
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 根据主键获取工资表的实例。
        /// </summary>
        /// <param name="pID">主键</param>
        /// <returns>工资表的实例。</returns>
        public MS41_EmployeeSalaryInfo GetByID(Guid? pID)
        {
            // A null key returns null without running a query.
            if (pID == null)
            {
                return null;
            }
            string strPID=pID.ToString();

            StringBuilder strSql = new StringBuilder();
            // Soft-deleted rows and rows of other schools are excluded, so such a key also yields
            // null.
            strSql.AppendFormat("select * from [MS41_EmployeeSalary] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strPID,CurrentUserInfo.SchoolID );

            MS41_EmployeeSalaryInfo entity = null;
            // The using block disposes the reader even when Load throws, for example on a column
            // type mismatch.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is used: the loop breaks after one Load, and entity stays
                // null when the reader returns no rows.
                while (reader.Read())
                {
                    Load(reader, out entity);
                    break;
                }
            }

            return entity;
        }
        /// <summary>
        /// 根据主键获取工资表的实例。
        /// </summary>
        /// <param name="pID">主键</param>
        /// <returns>工资表的实例。</returns>
        MS41_EmployeeSalaryInfo ICRUDable<MS41_EmployeeSalaryInfo>.GetByID(object pID)
        {
            // Unboxing accepts a boxed Guid or null; any other runtime type throws
            // InvalidCastException before the query runs.
            Guid? pTypePID=(Guid?)pID;
            return GetByID(pTypePID);
        }
        /// <summary>
        /// 获取所有的工资表列表。
        /// </summary>
        /// <param name="pIncludeDeleted">指示是否包含已删除标记的实例。默认为不包含已删除标记的数据。</param>
        /// <returns>所有的工资表列表。</returns>
        public MS41_EmployeeSalaryInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();
            // With pIncludeDeleted true, the 1=1 keeps the where clause well formed while only the
            // IsDelete filter is dropped; the school filter applies in both branches.
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [MS41_EmployeeSalary] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [MS41_EmployeeSalary] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }

            // Each row becomes a new entity; an empty result gives an empty array, never null.
            var instanceList = new List<MS41_EmployeeSalaryInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    MS41_EmployeeSalaryInfo entity = null;
                    Load(reader, out entity);

                    instanceList.Add(entity);
                }
            }

            return instanceList.ToArray();
        }

        /// <summary>
        /// 获取所有的工资表列表。
        /// </summary>
        /// <returns>所有的工资表列表。不包含已删除标记的实例，若要包含已删除的实例，请使用带参数的重载。</returns>
        public MS41_EmployeeSalaryInfo[] GetAll()
        {
            return GetAll(false);
        }

        /// <summary>
        /// 更新工资表的实例（根据主键）。
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void Update(MS41_EmployeeSalaryInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // SchoolID is forced to the current school, and the update time and person are stamped
            // on the entity before the statement is built. CreateDateTime, CreatePersonID and
            // IsDelete are not in the SET list, so Update never changes them.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;


            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS41_EmployeeSalary] set ");
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[Salary]=@Salary,[SaleCommission]=@SaleCommission,[NamingCommission]=@NamingCommission,[FeeMoney]=@FeeMoney,[SaleAchievement]=@SaleAchievement,[NamingAchievement]=@NamingAchievement,[TotalSalary]=@TotalSalary,[LabelDate]=@LabelDate,[IsPay]=@IsPay,[PayDate]=@PayDate,[PayPersonID]=@PayPersonID,[AuditDate]=@AuditDate,[AuditPersonID]=@AuditPersonID,[Remark]=@Remark,[BonusMoney]=@BonusMoney,[OtherAddMoney]=@OtherAddMoney,[OtherMinusMoney]=@OtherMinusMoney,[LeaveMoney]=@LeaveMoney");
            // The match needs both key and school, so a TID that belongs to another school changes
            // no row; nothing here checks how many rows were affected.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Unlike Create, the SET parameters come first and @TID and @SchoolID come last, at
            // indexes 21 and 22, matching the assignments below.
            SqlParameter[] parameters = new SqlParameter[]{
                    new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
                    new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@PersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@Salary", SqlDbType.Money),
                    new SqlParameter("@SaleCommission", SqlDbType.Money),
                    new SqlParameter("@NamingCommission", SqlDbType.Money),
                    new SqlParameter("@FeeMoney", SqlDbType.Money),
                    new SqlParameter("@SaleAchievement", SqlDbType.Money),
                    new SqlParameter("@NamingAchievement", SqlDbType.Money),
                    new SqlParameter("@TotalSalary", SqlDbType.Money),
                    new SqlParameter("@LabelDate", SqlDbType.VarChar,50),
                    new SqlParameter("@IsPay", SqlDbType.Int,4),
                    new SqlParameter("@PayDate", SqlDbType.DateTime),
                    new SqlParameter("@PayPersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@AuditDate", SqlDbType.DateTime),
                    new SqlParameter("@AuditPersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@Remark", SqlDbType.VarChar,500),
                    new SqlParameter("@BonusMoney", SqlDbType.Money),
                    new SqlParameter("@OtherAddMoney", SqlDbType.Money),
                    new SqlParameter("@OtherMinusMoney", SqlDbType.Money),
                    new SqlParameter("@LeaveMoney", SqlDbType.Money)  ,
                    new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
                    new SqlParameter("@SchoolID", SqlDbType.VarChar,50)
              };
            // Every SET column is bound from the entity whatever its value, unlike UpdateNotNull,
            // which skips null properties.
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.PersonID;
            parameters[3].Value = pEntity.Salary;
            parameters[4].Value = pEntity.SaleCommission;
            parameters[5].Value = pEntity.NamingCommission;
            parameters[6].Value = pEntity.FeeMoney;
            parameters[7].Value = pEntity.SaleAchievement;
            parameters[8].Value = pEntity.NamingAchievement;
            parameters[9].Value = pEntity.TotalSalary;
            parameters[10].Value = pEntity.LabelDate;
            parameters[11].Value = pEntity.IsPay;
            parameters[12].Value = pEntity.PayDate;
            parameters[13].Value = pEntity.PayPersonID;
            parameters[14].Value = pEntity.AuditDate;
            parameters[15].Value = pEntity.AuditPersonID;
            parameters[16].Value = pEntity.Remark;
            parameters[17].Value = pEntity.BonusMoney;
            parameters[18].Value = pEntity.OtherAddMoney;
            parameters[19].Value = pEntity.OtherMinusMoney;
            parameters[20].Value = pEntity.LeaveMoney;
            parameters[21].Value = pEntity.TID;
            // The school used for matching comes from the current user, with DBNull when it is
            // null, not from the entity.
            parameters[22].Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value;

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
        /// 更新工资表的实例（根据主键）。
        /// </summary>
        /// <param name="pEntity"></param>
        public void Update(MS41_EmployeeSalaryInfo pEntity)
        {
            // Passes null so the update runs without a transaction.
            Update(pEntity, null);
        }

        /// <summary>
        /// 更新工资表的实例（根据主键）,仅更新对象中不为null的属性对应的字段。
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void UpdateNotNull(MS41_EmployeeSalaryInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // These are stamped before the checks below, so LastUpdateDateTime is never null there
            // and its column is written on every call.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            // Records whether any SET fragment was appended; it drives the early return further
            // down.
            bool modified = false;

            List<SqlParameter> parameterList = new List<SqlParameter>();

            // Each non-null property appends a fragment ending in a comma plus a parameter of the
            // same name, so the SQL text and the parameter list grow in step. Example: a caller
            // entity with only Salary and Remark set produces SET entries for LastUpdateDateTime,
            // LastUpdatePersonID (when the user's PersonID is not null), Salary and Remark.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS41_EmployeeSalary] set ");
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                parameter.Value =  pEntity.LastUpdateDateTime;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                parameter.Value =  pEntity.LastUpdatePersonID;
                parameterList.Add(parameter);
                modified = true;
            }
            // A property left null keeps the stored value, so this method never sets a column to
            // NULL.
            if (pEntity.PersonID != null)
            {
                strSql.Append("[PersonID]=@PersonID,");
                SqlParameter parameter = new SqlParameter("@PersonID", SqlDbType.VarChar,50);
                parameter.Value =  pEntity.PersonID;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.Salary != null)
            {
                strSql.Append("[Salary]=@Salary,");
                SqlParameter parameter = new SqlParameter("@Salary", SqlDbType.Money);
                parameter.Value =  pEntity.Salary;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.SaleCommission != null)
            {
                strSql.Append("[SaleCommission]=@SaleCommission,");
                SqlParameter parameter = new SqlParameter("@SaleCommission", SqlDbType.Money);
                parameter.Value =  pEntity.SaleCommission;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.NamingCommission != null)
            {
                strSql.Append("[NamingCommission]=@NamingCommission,");
                SqlParameter parameter = new SqlParameter("@NamingCommission", SqlDbType.Money);
                parameter.Value =  pEntity.NamingCommission;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.FeeMoney != null)
            {
                strSql.Append("[FeeMoney]=@FeeMoney,");
                SqlParameter parameter = new SqlParameter("@FeeMoney", SqlDbType.Money);
                parameter.Value =  pEntity.FeeMoney;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.SaleAchievement != null)
            {
                strSql.Append("[SaleAchievement]=@SaleAchievement,");
                SqlParameter parameter = new SqlParameter("@SaleAchievement", SqlDbType.Money);
                parameter.Value =  pEntity.SaleAchievement;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.NamingAchievement != null)
            {
                strSql.Append("[NamingAchievement]=@NamingAchievement,");
                SqlParameter parameter = new SqlParameter("@NamingAchievement", SqlDbType.Money);
                parameter.Value =  pEntity.NamingAchievement;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.TotalSalary != null)
            {
                strSql.Append("[TotalSalary]=@TotalSalary,");
                SqlParameter parameter = new SqlParameter("@TotalSalary", SqlDbType.Money);
                parameter.Value =  pEntity.TotalSalary;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.LabelDate != null)
            {
                strSql.Append("[LabelDate]=@LabelDate,");
                SqlParameter parameter = new SqlParameter("@LabelDate", SqlDbType.VarChar,50);
                parameter.Value =  pEntity.LabelDate;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.IsPay != null)
            {
                strSql.Append("[IsPay]=@IsPay,");
                SqlParameter parameter = new SqlParameter("@IsPay", SqlDbType.Int,4);
                parameter.Value =  pEntity.IsPay;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.PayDate != null)
            {
                strSql.Append("[PayDate]=@PayDate,");
                SqlParameter parameter = new SqlParameter("@PayDate", SqlDbType.DateTime);
                parameter.Value =  pEntity.PayDate;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.PayPersonID != null)
            {
                strSql.Append("[PayPersonID]=@PayPersonID,");
                SqlParameter parameter = new SqlParameter("@PayPersonID", SqlDbType.VarChar,50);
                parameter.Value =  pEntity.PayPersonID;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.AuditDate != null)
            {
                strSql.Append("[AuditDate]=@AuditDate,");
                SqlParameter parameter = new SqlParameter("@AuditDate", SqlDbType.DateTime);
                parameter.Value =  pEntity.AuditDate;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.AuditPersonID != null)
            {
                strSql.Append("[AuditPersonID]=@AuditPersonID,");
                SqlParameter parameter = new SqlParameter("@AuditPersonID", SqlDbType.VarChar,50);
                parameter.Value =  pEntity.AuditPersonID;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.Remark != null)
            {
                strSql.Append("[Remark]=@Remark,");
                SqlParameter parameter = new SqlParameter("@Remark", SqlDbType.VarChar,500);
                parameter.Value =  pEntity.Remark;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.BonusMoney != null)
            {
                strSql.Append("[BonusMoney]=@BonusMoney,");
                SqlParameter parameter = new SqlParameter("@BonusMoney", SqlDbType.Money);
                parameter.Value =  pEntity.BonusMoney;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.OtherAddMoney != null)
            {
                strSql.Append("[OtherAddMoney]=@OtherAddMoney,");
                SqlParameter parameter = new SqlParameter("@OtherAddMoney", SqlDbType.Money);
                parameter.Value =  pEntity.OtherAddMoney;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.OtherMinusMoney != null)
            {
                strSql.Append("[OtherMinusMoney]=@OtherMinusMoney,");
                SqlParameter parameter = new SqlParameter("@OtherMinusMoney", SqlDbType.Money);
                parameter.Value =  pEntity.OtherMinusMoney;
                parameterList.Add(parameter);
                modified = true;
            }
            if (pEntity.LeaveMoney != null)
            {
                strSql.Append("[LeaveMoney]=@LeaveMoney,");
                SqlParameter parameter = new SqlParameter("@LeaveMoney", SqlDbType.Money);
                parameter.Value =  pEntity.LeaveMoney;
                parameterList.Add(parameter);
                modified = true;
            }

            if (!modified)
            {
                return;
            }

            // Removes the trailing comma left by the last appended fragment before the where
            // clause is added.
            strSql.Remove(strSql.Length - 1, 1);
            // Key and school parameters are added after the SET parameters; SqlClient binds
            // parameters by name, so their position in the list does not matter here.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter p = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            p.Value =  pEntity.TID;
            parameterList.Add(p);
            SqlParameter pSchool = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            pSchool.Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value;
            parameterList.Add(pSchool);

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
        /// 更新工资表的实例（根据主键）,仅更新对象中不为null的属性对应的字段。
        /// </summary>
        /// <param name="pEntity"></param>
        public void UpdateNotNull(MS41_EmployeeSalaryInfo pEntity)
        {
            // Runs the partial update without a transaction.
            UpdateNotNull(pEntity, null);
        }


        /// <summary>
        /// 删除工资表的实例（根据主键）。
        /// </summary>
        /// <param name="pEntity"></param>
        public void Delete(MS41_EmployeeSalaryInfo pEntity)
        {
            // Passes null so the soft delete runs without a transaction.
            Delete(pEntity, null);
        }

        /// <summary>
        /// 删除工资表的实例（根据主键）。
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void Delete(MS41_EmployeeSalaryInfo pEntity, IDbTransaction pTran)
        {
            // The key overload silently returns on a null key, but this overload treats an entity
            // without TID as an argument error.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // Delegates to the key overload, which marks the row deleted within the current
            // school.
            Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// 根据主键删除某工资表实例。
        /// </summary>
        /// <param name="pID"></param>
        /// <param name="pTran"></param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null key does nothing: no query and no exception.
            if (pID == null)
            {
                return;
            }

            StringBuilder strSql = new StringBuilder();
            // Soft delete: the row remains and IsDelete becomes 1, so the filtered reads stop
            // returning it. LastUpdateDateTime takes the database server's getdate(), unlike
            // Create and Update, which use the application clock. Only a row of the current school
            // can match.
            strSql.AppendFormat("update [MS41_EmployeeSalary] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = new SqlParameter[]{
				 new SqlParameter(){ ParameterName ="@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50,Value=CurrentUserInfo.PersonID},
                 new SqlParameter(){ ParameterName ="@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50,Value=CurrentUserInfo.SchoolID},
			     new SqlParameter(){ ParameterName  ="@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16,Value=pID }
			};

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
        /// 根据主键删除某工资表实例。
        /// </summary>
        /// <param name="pID"></param>
        /// <param name="pTran"></param>
        void ICRUDable<MS41_EmployeeSalaryInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // Same unboxing rule as the interface GetByID: a boxed Guid or null, otherwise
            // InvalidCastException.
            Guid? pTypePID=(Guid?)pID;
            Delete(pTypePID, pTran);
        }

        /// <summary>
        /// 删除工资表实例集合。
        /// </summary>
        /// <param name="pEntities"></param>
        /// <param name="pTran"></param>
        public void Delete(MS41_EmployeeSalaryInfo[] pEntities, IDbTransaction pTran)
        {
            //检验每个对象，收集主键值列表。
            var IDList = new Guid?[pEntities.Length];
            // Every element is checked before any delete runs, so a single null element throws and
            // nothing is marked deleted.
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                IDList[i] = pEntities[i].TID;
            }

            // All collected keys go to the list overload, so the whole set is marked in one
            // statement.
            Delete(IDList, pTran);
        }

        /// <summary>
        /// 删除工资表实例集合。
        /// </summary>
        /// <param name="pEntities"></param>
        public void Delete(MS41_EmployeeSalaryInfo[] pEntities)
        {
            Delete(pEntities, null);
        }

        /// <summary>
        /// 根据主键列表删除相关工资表实例。
        /// </summary>
        /// <param name="pIDs">主键列表。</param>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }

        /// <summary>
        /// 根据主键列表删除相关工资表实例。
        /// </summary>
        /// <param name="pIDs">主键列表。</param>
        /// <param name="pTran"></param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty key array returns without a query, which also keeps the IN list
            // below from being empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            StringBuilder strSql = new StringBuilder();
            // Builds a list of quoted keys, each followed by a comma. Two keys give two quoted
            // values and a trailing comma, which the Substring below cuts off.
            foreach (Guid? pID in pIDs)
           {
              strSql.AppendFormat("'{0}',", pID.ToString());
           }
           //执行删除时调整变更为删除标记。
           StringBuilder pSBSql = new StringBuilder();
           // One statement marks every listed key of the current school as deleted; listed keys
           // that match no row of this school are simply not updated.
           pSBSql.Append("update [MS41_EmployeeSalary] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + strSql.ToString().Substring(0, strSql.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
           SqlParameter[] parameters = new SqlParameter[]{
                 new SqlParameter() {ParameterName =  "@LastUpdatePersonID", SqlDbType =SqlDbType.NVarChar, Size = 50,Value=CurrentUserInfo.PersonID},
                 new SqlParameter() {ParameterName =  "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50,Value=CurrentUserInfo.SchoolID}
             };

            // With a transaction, the soft delete joins it, so a rollback restores the IsDelete
            // flags of all listed rows.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pSBSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, pSBSql.ToString(), parameters);
            }

        }

        /// <summary>
        /// 根据主键列表删除相关工资表实例。
        /// </summary>
        /// <param name="pIDs">主键列表。</param>
        /// <param name="pTran"></param>
        void ICRUDable<MS41_EmployeeSalaryInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Each element must be a boxed Guid or null; otherwise Cast throws
            // InvalidCastException while ToArray enumerates, before any SQL runs.
            Guid?[] pPIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(pPIDs, pTran);
        }
        /// <summary>
        /// 根据主键列表删除相关工资表实例。
        /// </summary>
        /// <param name="pIDs">主键列表。</param>
        void ICRUDable<MS41_EmployeeSalaryInfo>.Delete(object[] pIDs)
        {
            // Same conversion as the transactional overload, then the soft delete runs without a
            // transaction.
            Guid?[] pPIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(pPIDs, null); 
        }

        #endregion

        #region IQueryable 成员

        /// <summary>
        /// 根据查询条件实例集和排序条件实例集获取工资表实例集。
        /// </summary>
        /// <param name="pWhereConditions"></param>
        /// <param name="pOrderBys"></param>
        /// <returns></returns>
        public MS41_EmployeeSalaryInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();
            // The fixed filter keeps soft-deleted rows and other schools out whatever conditions
            // the caller passes; the generated where and order-by text is appended after it.
            strSql.AppendFormat("select * from [MS41_EmployeeSalary] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);
            //获取查询条件的where语句并添加到strSql中。
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            //根据排序对象集获取排序语句语句。
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            var instanceList = new List<MS41_EmployeeSalaryInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    MS41_EmployeeSalaryInfo entity = null;
                    Load(reader, out entity);

                    instanceList.Add(entity);
                }
            }

            return instanceList.ToArray();
        }

        /// <summary>
        /// 根据查询条件实例集和排序条件实例集分页获取工资表实例集。
        /// </summary>
        /// <param name="pWhereConditions"></param>
        /// <param name="pOrderBys"></param>
        /// <param name="pPageSize">页尺寸。</param>
        /// <param name="pCurrentPageIndex">当前页码。</param>
        /// <returns>工资表实例集</returns>
        public PagedQueryResult<MS41_EmployeeSalaryInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder pageSql = new StringBuilder();
            StringBuilder pageCountSql = new StringBuilder();

            // The page query and the count query start from the same filter and receive the same
            // conditions, so RowCount counts exactly the rows that paging walks through.
            pageSql.AppendFormat("select * from [MS41_EmployeeSalary]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
            pageCountSql.AppendFormat("select count(1) from [MS41_EmployeeSalary]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);

            //获取带查询条件的查询语句。
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition wc in pWhereConditions)
                {
                    // Each condition's expression is joined with and, so all of them must hold; a
                    // null array adds nothing.
                    pageSql.AppendFormat(" and {0}", wc.GetExpression());
                    pageCountSql.AppendFormat(" and {0}", wc.GetExpression());
                }
            }
       
            //添加排序语句。
            StringBuilder pageOrderSql = new StringBuilder();
            // Field names are wrapped in square brackets and each term ends in a comma, which the
            // Remove below trims. Any direction other than Asc becomes desc. Example: Salary
            // ascending then PayDate descending gives [Salary] asc,[PayDate] desc.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy ob in pOrderBys)
                {
                    pageOrderSql.AppendFormat("[{0}] {1},", ob.FieldName,
                        ob.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                pageOrderSql.Remove(pageOrderSql.Length - 1, 1);
            }
            else//需要以主键倒序
            {
                // ROW_NUMBER needs an ORDER BY, so without caller ordering the key in descending
                // order is used.
                pageOrderSql.Append("[TID] desc");
            }

            //获取查询对象当前页所在数据块的数据
            pageSql.Insert(0, "select * from (select row_number() over(order by " + pageOrderSql.ToString() + ") as ___rn,* from (");
            // The filtered query, wrapped as derived table t, receives a row number ___rn in the
            // chosen order, and the outer query keeps one window of it. pCurrentPageIndex is
            // zero-based. Example: page size 20 and index 2 keep ___rn above 40 and up to 60, that
            // is rows 41 to 60; index 0 keeps rows 1 to 20.
            pageSql.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}",
                 pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            // The result is filled in two steps: page entities first, then RowCount and PageCount
            // from a separate count query.
            PagedQueryResult<MS41_EmployeeSalaryInfo> pResult = new PagedQueryResult<MS41_EmployeeSalaryInfo>();

            #region Load Safety
           
            //获取当前页的数据集合
            List<MS41_EmployeeSalaryInfo> pEntList = new List<MS41_EmployeeSalaryInfo>();
            // The reader also returns the ___rn column; Load reads columns by name, so that extra
            // column is ignored.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(pageSql.ToString()))
            {
                while (reader.Read())
                {
                    MS41_EmployeeSalaryInfo entity = null;
                    Load(reader, out entity);
                    pEntList.Add(entity);
                }
            }
            pResult.Entities = pEntList.ToArray();
            #endregion
         
            //查询对象中一共含有的符合条件的实例总数
            int pRowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(pageCountSql.ToString()));
            // The count runs as a second query after the page has been read, with the same
            // conditions but no ordering or window.
            pResult.RowCount = pRowCount;
            //查询对象中一共含有的符合条件的分页总数
            int pRem = 0;
            // Integer division gives the number of full pages and the remainder. Example: 45 rows
            // at page size 20 give 2 with remainder 5, raised to 3 below. A page size of 0 makes
            // this division throw DivideByZeroException after both queries have run.
            pResult.PageCount = Math.DivRem(pRowCount, pPageSize, out pRem);
            //如果有余数，分页总数为当前分页总数加1
            if (pRem > 0)
            {
                ++pResult.PageCount;
            }

            return pResult;
        }

        /// <summary>
        /// 根据实例对象获取实例集
        /// </summary>
        /// <param name="pQueryEntity">工资表实例</param>
        /// <param name="pOrderBys">分页查询的排序条件字段实例集</param>
        /// <returns>工资表实例集</returns>
        public MS41_EmployeeSalaryInfo[] QueryByEntity(MS41_EmployeeSalaryInfo pQueryEntity,OrderBy[] pOrderBys)
        {
            // The sample's non-null properties become equality conditions; Query adds the school
            // and IsDelete filter itself.
            return Query(GetWhereConditionByEntity(pQueryEntity), pOrderBys);
        }

        /// <summary>
        /// 根据实例对象分页获取实例集
        /// </summary>
        /// <param name="pQueryEntity">工资表实例</param>
        /// <param name="pOrderBys">分页查询的排序条件字段实例集</param>
        /// <param name="pPageSize">页尺寸。</param>
        /// <param name="pCurrentPageIndex">当前页码。</param>
        /// <returns>工资表实例集</returns>
        public PagedQueryResult<MS41_EmployeeSalaryInfo> PagedQueryByEntity(MS41_EmployeeSalaryInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize,int pCurrentPageIndex)
        {
            IWhereCondition[] pWhereConditions = GetWhereConditionByEntity(pQueryEntity);
            // Same conversion as QueryByEntity, followed by the paged query with the caller's
            // ordering and window.
            return PagedQuery(pWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

         /// <summary>
        /// 根据实例对象获取对应的查询逻辑条件实例组
        /// </summary>
        /// <param name="pQueryEntity">工资表实例</param>
        /// <returns>查询逻辑条件实例组</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(MS41_EmployeeSalaryInfo pQueryEntity)
        {
 			// Being static, this method can be called without a DAO instance. A null pQueryEntity
 			// throws NullReferenceException at the first property read. SchoolID and IsDelete are
 			// never turned into conditions, because the queries add their own filter. Example: a
 			// sample with only PersonID and IsPay set yields two conditions. A sample with nothing
 			// set yields an empty array, which in PagedQuery adds no filter beyond school and
 			// deletion.
 			List<EqualsCondition> pWhereList = new List<EqualsCondition>();
            if (pQueryEntity.TID!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "TID", Value =  pQueryEntity.TID});	
			}
            if (pQueryEntity.CreateDateTime!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "CreateDateTime", Value =  pQueryEntity.CreateDateTime});	
			}
            if (pQueryEntity.CreatePersonID!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "CreatePersonID", Value =  pQueryEntity.CreatePersonID});	
			}
            if (pQueryEntity.LastUpdateDateTime!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "LastUpdateDateTime", Value =  pQueryEntity.LastUpdateDateTime});	
			}
            if (pQueryEntity.LastUpdatePersonID!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "LastUpdatePersonID", Value =  pQueryEntity.LastUpdatePersonID});	
			}
            if (pQueryEntity.PersonID!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "PersonID", Value =  pQueryEntity.PersonID});	
			}
            if (pQueryEntity.Salary!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "Salary", Value =  pQueryEntity.Salary});	
			}
            if (pQueryEntity.SaleCommission!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "SaleCommission", Value =  pQueryEntity.SaleCommission});	
			}
            if (pQueryEntity.NamingCommission!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "NamingCommission", Value =  pQueryEntity.NamingCommission});	
			}
            if (pQueryEntity.FeeMoney!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "FeeMoney", Value =  pQueryEntity.FeeMoney});	
			}
            if (pQueryEntity.SaleAchievement!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "SaleAchievement", Value =  pQueryEntity.SaleAchievement});	
			}
            if (pQueryEntity.NamingAchievement!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "NamingAchievement", Value =  pQueryEntity.NamingAchievement});	
			}
            if (pQueryEntity.TotalSalary!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "TotalSalary", Value =  pQueryEntity.TotalSalary});	
			}
            if (pQueryEntity.LabelDate!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "LabelDate", Value =  pQueryEntity.LabelDate});	
			}
            if (pQueryEntity.IsPay!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "IsPay", Value =  pQueryEntity.IsPay});	
			}
            if (pQueryEntity.PayDate!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "PayDate", Value =  pQueryEntity.PayDate});	
			}
            if (pQueryEntity.PayPersonID!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "PayPersonID", Value =  pQueryEntity.PayPersonID});	
			}
            if (pQueryEntity.AuditDate!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "AuditDate", Value =  pQueryEntity.AuditDate});	
			}
            if (pQueryEntity.AuditPersonID!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "AuditPersonID", Value =  pQueryEntity.AuditPersonID});	
			}
            if (pQueryEntity.Remark!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "Remark", Value =  pQueryEntity.Remark});	
			}
            if (pQueryEntity.BonusMoney!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "BonusMoney", Value =  pQueryEntity.BonusMoney});	
			}
            if (pQueryEntity.OtherAddMoney!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "OtherAddMoney", Value =  pQueryEntity.OtherAddMoney});	
			}
            if (pQueryEntity.OtherMinusMoney!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "OtherMinusMoney", Value =  pQueryEntity.OtherMinusMoney});	
			}
            if (pQueryEntity.LeaveMoney!=null)
			{
			    pWhereList.Add(new EqualsCondition(){ FieldName= "LeaveMoney", Value =  pQueryEntity.LeaveMoney});	
			}
            return pWhereList.ToArray();
        }
        #endregion

        #region custom method

        /// <summary>
        /// 从数据库读取工资表对象数据。
        /// </summary>
        /// <param name="pReader"></param>
        /// <param name="pInstance">工资表的实例。</param>
        public static void Load(IDataReader pReader, out MS41_EmployeeSalaryInfo pInstance)
        {
            // A new instance is built on every call and returned through the out parameter. A
            // PersistenceHandle is attached and its Load is called before any field is filled.
            pInstance = new MS41_EmployeeSalaryInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
            // Columns are read by name, so the result set must contain every column listed here,
            // or the reader's indexer throws. A DBNull column leaves its property unassigned. The
            // casts unbox directly, so column types must be uniqueidentifier, varchar, datetime,
            // int and money as bound on insert; any other type throws InvalidCastException.
            if (pReader["TID"] != DBNull.Value)
            {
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
			    // IsDelete and IsPay are read as int, matching the Int parameters used when
			    // writing them.
			    pInstance.IsDelete = (int?)pReader["IsDelete"];
            }
            if (pReader["PersonID"] != DBNull.Value)
            {
			    pInstance.PersonID = (string)pReader["PersonID"];
            }
            if (pReader["Salary"] != DBNull.Value)
            {
			    pInstance.Salary = (decimal?)pReader["Salary"];
            }
            if (pReader["SaleCommission"] != DBNull.Value)
            {
			    pInstance.SaleCommission = (decimal?)pReader["SaleCommission"];
            }
            if (pReader["NamingCommission"] != DBNull.Value)
            {
			    pInstance.NamingCommission = (decimal?)pReader["NamingCommission"];
            }
            if (pReader["FeeMoney"] != DBNull.Value)
            {
			    pInstance.FeeMoney = (decimal?)pReader["FeeMoney"];
            }
            if (pReader["SaleAchievement"] != DBNull.Value)
            {
			    pInstance.SaleAchievement = (decimal?)pReader["SaleAchievement"];
            }
            if (pReader["NamingAchievement"] != DBNull.Value)
            {
			    pInstance.NamingAchievement = (decimal?)pReader["NamingAchievement"];
            }
            if (pReader["TotalSalary"] != DBNull.Value)
            {
			    pInstance.TotalSalary = (decimal?)pReader["TotalSalary"];
            }
            if (pReader["LabelDate"] != DBNull.Value)
            {
			    pInstance.LabelDate = (string)pReader["LabelDate"];
            }
            if (pReader["IsPay"] != DBNull.Value)
            {
			    pInstance.IsPay = (int?)pReader["IsPay"];
            }
            if (pReader["PayDate"] != DBNull.Value)
            {
			    pInstance.PayDate = (DateTime?)pReader["PayDate"];
            }
            if (pReader["PayPersonID"] != DBNull.Value)
            {
			    pInstance.PayPersonID = (string)pReader["PayPersonID"];
            }
            if (pReader["AuditDate"] != DBNull.Value)
            {
			    pInstance.AuditDate = (DateTime?)pReader["AuditDate"];
            }
            if (pReader["AuditPersonID"] != DBNull.Value)
            {
			    pInstance.AuditPersonID = (string)pReader["AuditPersonID"];
            }
            if (pReader["Remark"] != DBNull.Value)
            {
			    pInstance.Remark = (string)pReader["Remark"];
            }
            if (pReader["BonusMoney"] != DBNull.Value)
            {
			    pInstance.BonusMoney = (decimal?)pReader["BonusMoney"];
            }
            if (pReader["OtherAddMoney"] != DBNull.Value)
            {
			    pInstance.OtherAddMoney = (decimal?)pReader["OtherAddMoney"];
            }
            if (pReader["OtherMinusMoney"] != DBNull.Value)
            {
			    pInstance.OtherMinusMoney = (decimal?)pReader["OtherMinusMoney"];
            }
            if (pReader["LeaveMoney"] != DBNull.Value)
            {
			    pInstance.LeaveMoney = (decimal?)pReader["LeaveMoney"];
            }
        }

        #endregion
    }
}
