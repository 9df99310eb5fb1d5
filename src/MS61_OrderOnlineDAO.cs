/////////
//文 件 名: MS61_OrderOnlineDAO.cs
//备    注: 订餐人员表 
//创建时间: 2017/11/10 17:57:15

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using System.Data;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
    /// <summary>
    /// MS61_OrderOnlineDAO
    /// 
    /// </summary>
    public class MS61_OrderOnlineDAO : BaseWSDAO, ICRUDable<MS61_OrderOnlineInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS61_OrderOnlineInfo>
    {
        /// <summary>
        /// The base constructor receives the user info, and every method below reads SchoolID and
        /// PersonID from this.CurrentUserInfo. Inserts stamp the current school onto the row.
        /// Reads, updates and soft deletes filter on SchoolID, so a caller only ever sees or
        /// changes rows of its own school.
        /// </summary>
        public MS61_OrderOnlineDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }

        #region ICRUDable<T> 成员
        /// <summary>
        /// 根据实体新增数据行
        /// </summary>
        /// <param name="pEntity">实体</param>
        public void Create(MS61_OrderOnlineInfo pEntity)
        {
            // Passing null for the transaction sends the insert down the non-transactional
            // ExecuteNonQuery branch at the end of the two-argument overload.
            this.Create(pEntity, null);
        }

        /// <summary>
        /// 根据实体新增数据行
        /// </summary>
        /// <param name="pEntity">实体</param>
        /// <param name="pTran">事务</param>
        public void Create(MS61_OrderOnlineInfo pEntity, IDbTransaction pTran)
        {
            // The null check runs before any entity property is touched, so a null argument fails
            // with ArgumentNullException rather than a NullReferenceException further down.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // The audit and ownership fields are written onto the caller's own object, so after
            // the call the caller sees the stamped values, and anything it had put there is
            // replaced. CreateDateTime and LastUpdateDateTime come from two separate DateTime.Now
            // reads, so they can differ by a few ticks.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // IsDelete 0 marks the row as live. GetByID, GetAll(false), Query and PagedQuery only
            // return rows with IsDelete=0, and the Delete overloads set it to 1 instead of
            // removing the row.
            pEntity.IsDelete = 0;

            // TID is taken from the entity and is not generated here, so the caller decides the
            // key before inserting.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into [MS61_OrderOnline](");
            // This column list and the placeholder list two lines below name the same 21 columns
            // in the same order. A new column must be added to both lists, to the parameter array
            // and to the index assignments.
            sbSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[StudentID],[OpenID],[OrderType],[OrderNo],[OrderDate],[TransactionID],[OrderAmount],[IsPay],[PayDate],[OpenName],[PhoneNo],[MicCode],[IsRebate],[Address])");
            sbSql.Append(" values (");
            sbSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@StudentID,@OpenID,@OrderType,@OrderNo,@OrderDate,@TransactionID,@OrderAmount,@IsPay,@PayDate,@OpenName,@PhoneNo,@MicCode,@IsRebate,@Address);");


            // Parameters are bound by name, but the values below are assigned by array index.
            // Inserting a declaration here shifts every later index, and each assignment after it
            // must move with it.
            SqlParameter[] parameters ={
			     new SqlParameter("@TID",System.Data.SqlDbType.UniqueIdentifier,16),
			     new SqlParameter("@SchoolID",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@CreateDateTime",System.Data.SqlDbType.DateTime,8),
			     new SqlParameter("@CreatePersonID",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@LastUpdateDateTime",System.Data.SqlDbType.DateTime,8),
			     new SqlParameter("@LastUpdatePersonID",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@IsDelete",System.Data.SqlDbType.Int,4),
			     new SqlParameter("@StudentID",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@OpenID",System.Data.SqlDbType.VarChar,150),
			     new SqlParameter("@OrderType",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@OrderNo",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@OrderDate",System.Data.SqlDbType.DateTime,8),
			     new SqlParameter("@TransactionID",System.Data.SqlDbType.VarChar,150),
			     new SqlParameter("@OrderAmount",System.Data.SqlDbType.Money,8),
			     new SqlParameter("@IsPay",System.Data.SqlDbType.Int,4),
			     new SqlParameter("@PayDate",System.Data.SqlDbType.DateTime,8),
			     new SqlParameter("@OpenName",System.Data.SqlDbType.VarChar,150),
			     new SqlParameter("@PhoneNo",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@MicCode",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@IsRebate",System.Data.SqlDbType.Int,4),
			     new SqlParameter("@Address",System.Data.SqlDbType.VarChar,1500)			     
            };

            // Each index must point at the declaration in the same position above. For example,
            // index 13 is @OrderAmount typed Money, and it receives pEntity.OrderAmount.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.StudentID;
            parameters[8].Value = pEntity.OpenID;
            parameters[9].Value = pEntity.OrderType;
            parameters[10].Value = pEntity.OrderNo;
            parameters[11].Value = pEntity.OrderDate;
            parameters[12].Value = pEntity.TransactionID;
            parameters[13].Value = pEntity.OrderAmount;
            parameters[14].Value = pEntity.IsPay;
            parameters[15].Value = pEntity.PayDate;
            parameters[16].Value = pEntity.OpenName;
            parameters[17].Value = pEntity.PhoneNo;
            parameters[18].Value = pEntity.MicCode;
            parameters[19].Value = pEntity.IsRebate;
            parameters[20].Value = pEntity.Address;

            // With a transaction, the interface-typed argument is cast to SqlTransaction, so a
            // transaction from another ADO.NET provider fails here with InvalidCastException
            // before any SQL runs.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 根据ID获取数据行
        /// </summary>
        /// <param name="pID">ID</param>
        public MS61_OrderOnlineInfo GetByID(Guid? pID)
        {
            // A null id returns null without reaching the database.
            if (pID == null) return null;

            // Guid.ToString produces the hyphenated form that is placed between quotes as the TID
            // literal. SchoolID is inlined the same way, not passed as a parameter.
            string strID = pID.ToString();

            StringBuilder sbSql = new StringBuilder();
            // Only a live row of the current school matches. A soft-deleted row, or a row owned by
            // another school, yields null just as a missing id does.
            sbSql.AppendFormat("select * from [MS61_OrderOnline] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strID, this.CurrentUserInfo.SchoolID);

            MS61_OrderOnlineInfo entity = null;
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                // The loop reads at most one row and then breaks, so only the first returned row
                // is used. With no rows, entity keeps its null initial value.
                while (reader.Read())
                {
                    // Load is static and allocates a fresh instance through its out parameter. The
                    // reader is positioned on the current row by the Read call above.
                    DAL.MS61_OrderOnlineDAO.Load(reader, out entity);
                    break;
                }
            }

            return entity;
        }

        /// <summary>
        /// The object-typed interface version unboxes to Guid?. A boxed Guid or null works, and any
        /// other runtime type, such as a string, throws InvalidCastException.
        /// </summary>
        MS61_OrderOnlineInfo ICRUDable<MS61_OrderOnlineInfo>.GetByID(object pID)
        {
            Guid? pT_ID = (Guid?)pID;
            return this.GetByID(pT_ID);
        }

        /// <summary>
        /// 获取所有数据
        /// </summary>
        public MS61_OrderOnlineInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder sbSql = new StringBuilder();
            // Even when pIncludeDeleted is true the school filter stays, so soft-deleted rows of
            // other schools are never returned. The always-true 1=1 keeps both statements with the
            // same shape.
            if (pIncludeDeleted)
            {
                sbSql.AppendFormat("select * from [MS61_OrderOnline] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            else
            {
                sbSql.AppendFormat("select * from [MS61_OrderOnline] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }

            // All rows are copied into the list while the reader is open, and the using block
            // closes the reader before the array is returned.
            System.Collections.Generic.List<MS61_OrderOnlineInfo> list = new System.Collections.Generic.List<MS61_OrderOnlineInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    MS61_OrderOnlineInfo item;
                    MS61_OrderOnlineDAO.Load(reader, out item);
                    list.Add(item);
                }
            }

            // An empty result gives an empty array, never null.
            return list.ToArray();
        }

        public MS61_OrderOnlineInfo[] GetAll()
        {
            // The parameterless form hides soft-deleted rows.
            return this.GetAll(false);
        }

        /// <summary>
        /// 根据实体更新数据行
        /// </summary>
        /// <param name="pEntity">更新后的实体</param>
        /// <param name="pTran">事务</param>
        public void Update(MS61_OrderOnlineInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // SchoolID is reset to the current school on the passed entity. The WHERE clause uses
            // CurrentUserInfo.SchoolID, so an id belonging to another school matches zero rows.
            // Because the ExecuteNonQuery result is not read, that outcome produces no error.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;



            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [MS61_OrderOnline] set ");
            // The SET list leaves out TID, SchoolID, CreateDateTime, CreatePersonID and IsDelete,
            // so this method cannot change ownership or creation audit, or undo a soft delete.
            // Every other column takes the entity's current value. The WHERE has no IsDelete
            // condition, so soft-deleted rows are updated too.
            sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[StudentID]=@StudentID,[OpenID]=@OpenID,[OrderType]=@OrderType,[OrderNo]=@OrderNo,[OrderDate]=@OrderDate,[TransactionID]=@TransactionID,[OrderAmount]=@OrderAmount,[IsPay]=@IsPay,[PayDate]=@PayDate,[OpenName]=@OpenName,[PhoneNo]=@PhoneNo,[MicCode]=@MicCode,[IsRebate]=@IsRebate,[Address]=@Address");
            sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // There are 18 parameters: the 16 SET values in SET-clause order, then TID and
            // SchoolID for the WHERE clause.
            SqlParameter[] parameters ={
			     new SqlParameter("@LastUpdateDateTime",System.Data.SqlDbType.DateTime,8),
			     new SqlParameter("@LastUpdatePersonID",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@StudentID",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@OpenID",System.Data.SqlDbType.VarChar,150),
			     new SqlParameter("@OrderType",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@OrderNo",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@OrderDate",System.Data.SqlDbType.DateTime,8),
			     new SqlParameter("@TransactionID",System.Data.SqlDbType.VarChar,150),
			     new SqlParameter("@OrderAmount",System.Data.SqlDbType.Money,8),
			     new SqlParameter("@IsPay",System.Data.SqlDbType.Int,4),
			     new SqlParameter("@PayDate",System.Data.SqlDbType.DateTime,8),
			     new SqlParameter("@OpenName",System.Data.SqlDbType.VarChar,150),
			     new SqlParameter("@PhoneNo",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@MicCode",System.Data.SqlDbType.VarChar,50),
			     new SqlParameter("@IsRebate",System.Data.SqlDbType.Int,4),
			     new SqlParameter("@Address",System.Data.SqlDbType.VarChar,1500),			     			     
			     new SqlParameter("@TID",System.Data.SqlDbType.UniqueIdentifier,16),
			     new SqlParameter("@SchoolID",System.Data.SqlDbType.VarChar,50)};

            // Index 0 to 15 follow the SET order above. For example, index 8 is @OrderAmount and
            // index 15 is @Address.
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.StudentID;
            parameters[3].Value = pEntity.OpenID;
            parameters[4].Value = pEntity.OrderType;
            parameters[5].Value = pEntity.OrderNo;
            parameters[6].Value = pEntity.OrderDate;
            parameters[7].Value = pEntity.TransactionID;
            parameters[8].Value = pEntity.OrderAmount;
            parameters[9].Value = pEntity.IsPay;
            parameters[10].Value = pEntity.PayDate;
            parameters[11].Value = pEntity.OpenName;
            parameters[12].Value = pEntity.PhoneNo;
            parameters[13].Value = pEntity.MicCode;
            parameters[14].Value = pEntity.IsRebate;
            parameters[15].Value = pEntity.Address;
            // TID and SchoolID are the last parameters, matching the WHERE clause position in the array above.
            parameters[16].Value = pEntity.TID;
            // The value comes from CurrentUserInfo rather than the entity, although the step near
            // the top of the method has already made the two equal.
            parameters[17].Value = this.CurrentUserInfo.SchoolID;

            // As in Create, a non-null transaction must be a SqlTransaction or the cast throws.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 根据实体更新数据行
        /// </summary>
        /// <param name="pEntity">更新后的实体</param>
        public void Update(MS61_OrderOnlineInfo pEntity)
        {
            // Delegates with no transaction.
            this.Update(pEntity, null);
        }

        /// <summary>
        /// 根据实体非空属性更新数据行
        /// </summary>
        /// <param name="pEntity">更新后的实体</param>
        /// <param name="pTran">事务</param>
        public void UpdateNotNull(MS61_OrderOnlineInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // LastUpdateDateTime is assigned DateTime.Now here, so it is always non-null when
            // checked below. Every call therefore writes at least that column, even if all
            // business properties are null.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;


            // needUpdate records whether any SET assignment was appended, and it decides whether
            // the statement is built and run at all.
            bool needUpdate = false;
            // Parameters are added in step with the SET fragments, so each column that appears in
            // the SQL has exactly one matching parameter.
            List<SqlParameter> parameters = new List<SqlParameter>();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [MS61_OrderOnline] set ");

            // Each block below follows the same rule: a null property leaves its column unchanged,
            // and a non-null one appends "col=@col," plus its parameter. For that reason this
            // method cannot set a column to NULL; Update writes every column instead.
            if (pEntity.LastUpdateDateTime != null)
            {
                sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");


                SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime, 8);
                parameter.Value = pEntity.LastUpdateDateTime;
                parameters.Add(parameter);

                needUpdate = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                sbSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");


                SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar, 50);
                parameter.Value = pEntity.LastUpdatePersonID;
                parameters.Add(parameter);

                needUpdate = true;
            }
            // The business columns start here. Their order only affects the text of the SQL,
            // because parameters are matched by name.
            if (pEntity.StudentID != null)
            {
                sbSql.Append("[StudentID]=@StudentID,");


                SqlParameter parameter = new SqlParameter("@StudentID", System.Data.SqlDbType.VarChar, 50);
                parameter.Value = pEntity.StudentID;
                parameters.Add(parameter);

                needUpdate = true;
            }
            if (pEntity.OpenID != null)
            {
                sbSql.Append("[OpenID]=@OpenID,");


                SqlParameter parameter = new SqlParameter("@OpenID", System.Data.SqlDbType.VarChar, 150);
                parameter.Value = pEntity.OpenID;
                parameters.Add(parameter);

                needUpdate = true;
            }
            if (pEntity.OrderType != null)
            {
                sbSql.Append("[OrderType]=@OrderType,");


                SqlParameter parameter = new SqlParameter("@OrderType", System.Data.SqlDbType.VarChar, 50);
                parameter.Value = pEntity.OrderType;
                parameters.Add(parameter);

                needUpdate = true;
            }
            if (pEntity.OrderNo != null)
            {
                sbSql.Append("[OrderNo]=@OrderNo,");


                SqlParameter parameter = new SqlParameter("@OrderNo", System.Data.SqlDbType.VarChar, 50);
                parameter.Value = pEntity.OrderNo;
                parameters.Add(parameter);

                needUpdate = true;
            }
            if (pEntity.OrderDate != null)
            {
                sbSql.Append("[OrderDate]=@OrderDate,");


                SqlParameter parameter = new SqlParameter("@OrderDate", System.Data.SqlDbType.DateTime, 8);
                parameter.Value = pEntity.OrderDate;
                parameters.Add(parameter);

                needUpdate = true;
            }
            if (pEntity.TransactionID != null)
            {
                sbSql.Append("[TransactionID]=@TransactionID,");


                SqlParameter parameter = new SqlParameter("@TransactionID", System.Data.SqlDbType.VarChar, 150);
                parameter.Value = pEntity.TransactionID;
                parameters.Add(parameter);

                needUpdate = true;
            }
            // OrderAmount is bound as Money. Money holds four decimal places, so a value with more
            // decimal places is rounded by the server.
            if (pEntity.OrderAmount != null)
            {
                sbSql.Append("[OrderAmount]=@OrderAmount,");


                SqlParameter parameter = new SqlParameter("@OrderAmount", System.Data.SqlDbType.Money, 8);
                parameter.Value = pEntity.OrderAmount;
                parameters.Add(parameter);

                needUpdate = true;
            }
            // A non-null IsPay is written even when it equals 0, because only null counts as "no
            // change".
            if (pEntity.IsPay != null)
            {
                sbSql.Append("[IsPay]=@IsPay,");


                SqlParameter parameter = new SqlParameter("@IsPay", System.Data.SqlDbType.Int, 4);
                parameter.Value = pEntity.IsPay;
                parameters.Add(parameter);

                needUpdate = true;
            }
            if (pEntity.PayDate != null)
            {
                sbSql.Append("[PayDate]=@PayDate,");


                SqlParameter parameter = new SqlParameter("@PayDate", System.Data.SqlDbType.DateTime, 8);
                parameter.Value = pEntity.PayDate;
                parameters.Add(parameter);

                needUpdate = true;
            }
            if (pEntity.OpenName != null)
            {
                sbSql.Append("[OpenName]=@OpenName,");


                SqlParameter parameter = new SqlParameter("@OpenName", System.Data.SqlDbType.VarChar, 150);
                parameter.Value = pEntity.OpenName;
                parameters.Add(parameter);

                needUpdate = true;
            }
            if (pEntity.PhoneNo != null)
            {
                sbSql.Append("[PhoneNo]=@PhoneNo,");


                SqlParameter parameter = new SqlParameter("@PhoneNo", System.Data.SqlDbType.VarChar, 50);
                parameter.Value = pEntity.PhoneNo;
                parameters.Add(parameter);

                needUpdate = true;
            }
            if (pEntity.MicCode != null)
            {
                sbSql.Append("[MicCode]=@MicCode,");


                SqlParameter parameter = new SqlParameter("@MicCode", System.Data.SqlDbType.VarChar, 50);
                parameter.Value = pEntity.MicCode;
                parameters.Add(parameter);

                needUpdate = true;
            }
            if (pEntity.IsRebate != null)
            {
                sbSql.Append("[IsRebate]=@IsRebate,");


                SqlParameter parameter = new SqlParameter("@IsRebate", System.Data.SqlDbType.Int, 4);
                parameter.Value = pEntity.IsRebate;
                parameters.Add(parameter);

                needUpdate = true;
            }
            // This is the last optional column, so the fragment it appends carries the trailing
            // comma that is removed further down.
            if (pEntity.Address != null)
            {
                sbSql.Append("[Address]=@Address,");


                SqlParameter parameter = new SqlParameter("@Address", System.Data.SqlDbType.VarChar, 1500);
                parameter.Value = pEntity.Address;
                parameters.Add(parameter);

                needUpdate = true;
            }

            if (!needUpdate)
            {
                return;
            }

            // Every appended fragment ends with a comma, and dropping the last character removes
            // the final one. For example, "set [IsPay]=@IsPay," becomes "set [IsPay]=@IsPay"
            // before the WHERE clause is added.
            sbSql.Remove(sbSql.Length - 1, 1);
            // Like Update, this matches on TID and SchoolID only, with no IsDelete condition.
            sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The key parameters go after the SET parameters. Position does not matter, because
            // SqlClient matches them to the SQL by name.
            SqlParameter pTIDParameter = new SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier, 16);
            pTIDParameter.Value = pEntity.TID;
            parameters.Add(pTIDParameter);

            SqlParameter pSchoolIDParameter = new SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar, 50);
            // The school again comes from CurrentUserInfo, which confines the update to the
            // caller's school.
            pSchoolIDParameter.Value = this.CurrentUserInfo.SchoolID;
            parameters.Add(pSchoolIDParameter);

            // The list is turned into an array for either execution path, and a non-null
            // transaction is cast to SqlTransaction.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters.ToArray());
            }
        }

        /// <summary>
        /// 根据实体非空属性更新数据行
        /// </summary>
        /// <param name="pEntity">更新后的实体</param>
        public void UpdateNotNull(MS61_OrderOnlineInfo pEntity)
        {
            // Delegates with no transaction.
            this.UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// 根据实体删除数据行
        /// </summary>
        /// <param name="pEntity">实体</param>
        public void Delete(MS61_OrderOnlineInfo pEntity)
        {
            // Delegates with no transaction.
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// 根据实体删除数据行
        /// </summary>
        /// <param name="pEntity">实体</param>
        /// <param name="pTran">事务</param>
        public void Delete(MS61_OrderOnlineInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // Deleting by entity requires a key and throws if TID is null. Delete(Guid?,
            // IDbTransaction) instead returns quietly on a null id.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

            // Only TID is used; the entity's other properties have no effect on the soft delete.
            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 根据pID删除数据行
        /// </summary>
        /// <param name="pID">pID</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null id is a no-op with no database call.
            if (pID == null) return;

            StringBuilder sbSql = new StringBuilder();
            // This is a soft delete: the row stays and IsDelete becomes 1, so the read methods
            // that filter IsDelete=0 stop returning it. The timestamp comes from the database
            // server's getdate(), while Create and Update use this process's DateTime.Now.
            sbSql.AppendFormat("update [MS61_OrderOnline] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The three parameters are bound by name, so their order here need not follow the
            // order in the SQL text.
            SqlParameter[] parameters ={                                      
			new SqlParameter()
			{
			    ParameterName = "@LastUpdatePersonID",
			    SqlDbType = System.Data.SqlDbType.NVarChar,
			    Size = 50,
			    Value = this.CurrentUserInfo.PersonID
			},
			new SqlParameter()
			{
			    ParameterName = "@SchoolID",
			    SqlDbType = System.Data.SqlDbType.VarChar,
			    Size = 50,
			    Value = this.CurrentUserInfo.SchoolID
			},
			new SqlParameter()
			{
			    ParameterName = "@TID",
				SqlDbType = System.Data.SqlDbType.UniqueIdentifier,
				Size = 16,
				Value = pID
			}};

            // The transaction path is chosen the same way as in Create and Update.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }

        void ICRUDable<MS61_OrderOnlineInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // Unboxes the object id the same way as the interface GetByID; a value of another type
            // throws InvalidCastException.
            Guid? pT_ID = (Guid?)pID;
            this.Delete(pT_ID, pTran);
        }

        public void Delete(MS61_OrderOnlineInfo[] pEntities, IDbTransaction pTran)
        {
            // The ids array has the same length and order as pEntities. It is filled first so that
            // all rows are soft-deleted by one statement.
            Guid?[] Ts_ID = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                // A null element aborts the whole call before any SQL runs, so no row is changed.
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                Ts_ID[i] = pEntities[i].TID;
            }
            // Hands every collected id to the batch overload, which issues a single UPDATE.
            this.Delete(Ts_ID, pTran);
        }


        public void Delete(MS61_OrderOnlineInfo[] pEntities)
        {
            // Delegates with no transaction.
            this.Delete(pEntities, null);
        }


        public void Delete(Guid?[] pIDs)
        {
            // Delegates with no transaction.
            this.Delete(pIDs, null);
        }

        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns without building SQL. This also keeps the IN list
            // below from being empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            // The ids are collected as quoted literals, each followed by a comma. Two ids give
            // "'id1','id2',".
            StringBuilder sb = new StringBuilder();

            foreach (Guid? pID in pIDs)
            {
                sb.AppendFormat("'{0}',", pID.ToString());
            }

            StringBuilder sbSql = new StringBuilder();
            // Substring drops the trailing comma, so "'id1','id2'," becomes "'id1','id2'". One
            // statement marks every listed id of the current school as deleted. Ids that are
            // absent or belong to another school match nothing.
            sbSql.Append("update [MS61_OrderOnline] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 "
               + " where [TID] in (" + sb.ToString().Substring(0, sb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            // Only the person and school are parameters here; the ids are already part of the SQL
            // text.
            SqlParameter[] parameters ={                                      
			new SqlParameter()
			{
			    ParameterName = "@LastUpdatePersonID",
			    SqlDbType = System.Data.SqlDbType.NVarChar,
			    Size = 50,
			    Value = this.CurrentUserInfo.PersonID
			},
			new SqlParameter()
			{
			    ParameterName = "@SchoolID",
			    SqlDbType = System.Data.SqlDbType.VarChar,
			    Size = 50,
			    Value = this.CurrentUserInfo.SchoolID
			}};

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }

        void ICRUDable<MS61_OrderOnlineInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element when ToArray enumerates. Boxed Guids and nulls
            // pass, and any other element type throws InvalidCastException part-way through.
            Guid?[] Ts_ID = pIDs.Cast<Guid?>().ToArray();
            this.Delete(Ts_ID, pTran);
        }

        void ICRUDable<MS61_OrderOnlineInfo>.Delete(object[] pIDs)
        {
            // Same conversion as the transactional interface overload, run with no transaction.
            Guid?[] Ts_ID = pIDs.Cast<Guid?>().ToArray();
            this.Delete(Ts_ID, null);
        }

        #endregion ICRUDable<T> 成员
        #region IQueryable<T> 成员
        public MS61_OrderOnlineInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder sbSql = new StringBuilder();
            // The base filter keeps only live rows of the current school. The trailing space
            // separates it from the fragments SQLUtil appends for the conditions and ordering.
            sbSql.AppendFormat("select * from [MS61_OrderOnline] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
            sbSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sbSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            System.Collections.Generic.List<MS61_OrderOnlineInfo> list = new System.Collections.Generic.List<MS61_OrderOnlineInfo>();
            // Rows are loaded through the same static Load used by GetByID and GetAll.
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    MS61_OrderOnlineInfo item;
                    MS61_OrderOnlineDAO.Load(reader, out item);
                    list.Add(item);
                }
            }
            // No matching rows gives an empty array.
            return list.ToArray();
        }

        public PagedQueryResult<MS61_OrderOnlineInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder sbSql = new StringBuilder();
            // Two statements are built side by side: one returns the page of rows, the other
            // counts every matching row for RowCount and PageCount.
            StringBuilder sbCountSql = new StringBuilder();
            StringBuilder sbOrderBy = new StringBuilder();

            // Both statements start with the same live-row and school predicates. The conditions
            // below are appended to both, so the count always matches the filtered data.
            sbSql.AppendFormat("select * from [MS61_OrderOnline]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            sbCountSql.AppendFormat("select count(1) from [MS61_OrderOnline]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);

            // Each condition is ANDed onto both statements through its GetExpression text. A null
            // array adds no extra filter.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition item in pWhereConditions)
                {
                    sbSql.AppendFormat(" and {0}", item.GetExpression());
                    sbCountSql.AppendFormat(" and {0}", item.GetExpression());
                }
            }

            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy item in pOrderBys)
                {
                    // Each field name is wrapped in brackets, and any direction other than Asc
                    // becomes desc. For example, OrderNo Asc and OrderDate Desc give "[OrderNo]
                    // asc,[OrderDate] desc," before the trailing comma is removed.
                    sbOrderBy.AppendFormat("[{0}] {1},", item.FieldName, item.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                sbOrderBy.Remove(sbOrderBy.Length - 1, 1);
            }
            else
            {
                // Without caller ordering, TID desc gives row_number an ordering to number the
                // rows by.
                sbOrderBy.Append("[TID] desc");
            }

            // The filtered select becomes derived table t. The middle query numbers its rows with
            // row_number under the chosen ordering into ___rn, and the outer query, aliased a,
            // keeps one window of those numbers.
            sbSql.Insert(0, "select * from (select row_number() over(order by " + sbOrderBy.ToString() + ") ___rn,t.* from (");
            // The page index is zero-based. With page size 20 and index 2 the filter is ___rn > 40
            // and ___rn <= 60, which returns rows 41 to 60. An index past the last page returns an
            // empty array.
            sbSql.AppendFormat(") as t ) as a where ___rn >{0} and ___rn <={1}", pPageSize * (pCurrentPageIndex), pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS61_OrderOnlineInfo> result = new PagedQueryResult<MS61_OrderOnlineInfo>();
            List<MS61_OrderOnlineInfo> list = new List<MS61_OrderOnlineInfo>();
            // The page query runs and its reader is closed before the count query is sent.
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    MS61_OrderOnlineInfo item;
                    MS61_OrderOnlineDAO.Load(reader, out item);
                    list.Add(item);
                }
            }
            result.Entities = list.ToArray();

            // RowCount counts every matching row, not just the rows on this page. It is fetched
            // with a separate ExecuteScalar call on the count statement.
            int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(sbCountSql.ToString()));
            result.RowCount = rowCount;

            int mod;
            // DivRem and the increment give ceiling division. For 45 rows of size 20, DivRem
            // returns 2 with remainder 5, so PageCount is 3. For 40 rows it stays 2, and 0 rows
            // give 0 pages.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out mod);
            if (mod > 0)
                result.PageCount++;

            return result;
        }

        public MS61_OrderOnlineInfo[] QueryByEntity(MS61_OrderOnlineInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Each non-null property of the query entity becomes an equality condition. Query then
            // ANDs them after the live-row and school filter.
            IWhereCondition[] pWhereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.Query(pWhereConditions, pOrderBys);
        }

        public PagedQueryResult<MS61_OrderOnlineInfo> PagedQueryByEntity(MS61_OrderOnlineInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same entity-to-conditions step as QueryByEntity, followed by the paged query.
            IWhereCondition[] pWhereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(pWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        #endregion IQueryable<T> 成员

        /// <summary>
        /// 从实体中产生查询条件
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS61_OrderOnlineInfo pQueryEntity)
        {
            // Each non-null property adds one EqualsCondition. SchoolID and IsDelete are never
            // added, because Query and PagedQuery already filter on both. An entity with every
            // property null gives an empty array; passed to PagedQuery, that selects every live
            // row of the school.
            List<EqualsCondition> list = new List<EqualsCondition>();


            if (pQueryEntity.TID != null)
            {
                list.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            // Date properties are matched by equality, so a condition here only finds rows whose
            // stored DateTime equals the given value exactly.
            if (pQueryEntity.CreateDateTime != null)
            {
                list.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                list.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                list.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                list.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }

            // String properties are compared for equality, so an empty string is a real condition,
            // unlike null, which means "any value".
            if (pQueryEntity.StudentID != null)
            {
                list.Add(new EqualsCondition() { FieldName = "StudentID", Value = pQueryEntity.StudentID });
            }
            if (pQueryEntity.OpenID != null)
            {
                list.Add(new EqualsCondition() { FieldName = "OpenID", Value = pQueryEntity.OpenID });
            }
            if (pQueryEntity.OrderType != null)
            {
                list.Add(new EqualsCondition() { FieldName = "OrderType", Value = pQueryEntity.OrderType });
            }
            if (pQueryEntity.OrderNo != null)
            {
                list.Add(new EqualsCondition() { FieldName = "OrderNo", Value = pQueryEntity.OrderNo });
            }
            if (pQueryEntity.OrderDate != null)
            {
                list.Add(new EqualsCondition() { FieldName = "OrderDate", Value = pQueryEntity.OrderDate });
            }
            if (pQueryEntity.TransactionID != null)
            {
                list.Add(new EqualsCondition() { FieldName = "TransactionID", Value = pQueryEntity.TransactionID });
            }
            // A non-null numeric value such as OrderAmount 0 or IsPay 0 still adds a condition;
            // only null is skipped.
            if (pQueryEntity.OrderAmount != null)
            {
                list.Add(new EqualsCondition() { FieldName = "OrderAmount", Value = pQueryEntity.OrderAmount });
            }
            if (pQueryEntity.IsPay != null)
            {
                list.Add(new EqualsCondition() { FieldName = "IsPay", Value = pQueryEntity.IsPay });
            }
            if (pQueryEntity.PayDate != null)
            {
                list.Add(new EqualsCondition() { FieldName = "PayDate", Value = pQueryEntity.PayDate });
            }
            if (pQueryEntity.OpenName != null)
            {
                list.Add(new EqualsCondition() { FieldName = "OpenName", Value = pQueryEntity.OpenName });
            }
            if (pQueryEntity.PhoneNo != null)
            {
                list.Add(new EqualsCondition() { FieldName = "PhoneNo", Value = pQueryEntity.PhoneNo });
            }
            if (pQueryEntity.MicCode != null)
            {
                list.Add(new EqualsCondition() { FieldName = "MicCode", Value = pQueryEntity.MicCode });
            }
            if (pQueryEntity.IsRebate != null)
            {
                list.Add(new EqualsCondition() { FieldName = "IsRebate", Value = pQueryEntity.IsRebate });
            }
            if (pQueryEntity.Address != null)
            {
                list.Add(new EqualsCondition() { FieldName = "Address", Value = pQueryEntity.Address });
            }


            // The list of EqualsCondition is returned as an array of the IWhereCondition interface
            // that Query and PagedQuery accept.
            return list.ToArray();

        }

        /// <summary>
        /// 从IDataReader中生成实体
        /// </summary>
        public static void Load(IDataReader pReader, out MS61_OrderOnlineInfo pInstance)
        {
            // Each call allocates a new instance, so entities returned by the read methods never
            // share state.
            pInstance = new MS61_OrderOnlineInfo();

            // A new PersistenceHandle is attached to the instance, and its Load method is called
            // before any column values are copied.
            pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();


            // Columns are read by name, so the query must return all 21 of these columns, which
            // select * does. A DBNull column leaves the property at its default of null.
            if (pReader["TID"] != DBNull.Value) pInstance.TID = (Guid?)pReader["TID"];
            if (pReader["SchoolID"] != DBNull.Value) pInstance.SchoolID = (string)pReader["SchoolID"];
            if (pReader["CreateDateTime"] != DBNull.Value) pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            if (pReader["CreatePersonID"] != DBNull.Value) pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            if (pReader["LastUpdateDateTime"] != DBNull.Value) pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            if (pReader["LastUpdatePersonID"] != DBNull.Value) pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            // Unboxing to int? requires an int column. A column of another integer type would
            // throw InvalidCastException on this line, and the same holds for IsPay and IsRebate.
            if (pReader["IsDelete"] != DBNull.Value) pInstance.IsDelete = (int?)pReader["IsDelete"];
            if (pReader["StudentID"] != DBNull.Value) pInstance.StudentID = (string)pReader["StudentID"];
            if (pReader["OpenID"] != DBNull.Value) pInstance.OpenID = (string)pReader["OpenID"];
            if (pReader["OrderType"] != DBNull.Value) pInstance.OrderType = (string)pReader["OrderType"];
            if (pReader["OrderNo"] != DBNull.Value) pInstance.OrderNo = (string)pReader["OrderNo"];
            if (pReader["OrderDate"] != DBNull.Value) pInstance.OrderDate = (DateTime?)pReader["OrderDate"];
            if (pReader["TransactionID"] != DBNull.Value) pInstance.TransactionID = (string)pReader["TransactionID"];
            // A Money column comes back from SqlDataReader as decimal, which is why the decimal?
            // unbox works.
            if (pReader["OrderAmount"] != DBNull.Value) pInstance.OrderAmount = (decimal?)pReader["OrderAmount"];
            if (pReader["IsPay"] != DBNull.Value) pInstance.IsPay = (int?)pReader["IsPay"];
            if (pReader["PayDate"] != DBNull.Value) pInstance.PayDate = (DateTime?)pReader["PayDate"];
            if (pReader["OpenName"] != DBNull.Value) pInstance.OpenName = (string)pReader["OpenName"];
            if (pReader["PhoneNo"] != DBNull.Value) pInstance.PhoneNo = (string)pReader["PhoneNo"];
            if (pReader["MicCode"] != DBNull.Value) pInstance.MicCode = (string)pReader["MicCode"];
            if (pReader["IsRebate"] != DBNull.Value) pInstance.IsRebate = (int?)pReader["IsRebate"];
            // Address is the last column in the table order used by Create, so a new column read
            // would be added after it.
            if (pReader["Address"] != DBNull.Value) pInstance.Address = (string)pReader["Address"];
        }
    }
}
