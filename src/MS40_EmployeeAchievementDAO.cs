/*
 * Maps rows of the MS40_EmployeeAchievement table to MS40_EmployeeAchievementInfo objects and
 * back, with inserts, full and partial updates, soft deletes, key lookups and filtered or paged
 * queries. Every statement is scoped by the SchoolID of the CurrentUserInfo supplied through the
 * constructor, and writes stamp the current PersonID into the audit columns. Deletes only set
 * IsDelete to 1, and every read except GetAll(true) filters on IsDelete=0, so deleted rows drop
 * out of lookups. Each read path feeds its SqlDataReader rows through the static Load method. Each
 * write overload without a transaction passes null to the transactional overload, which then picks
 * the matching SQLHelper call.
 */
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Entity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

namespace DALMERO.DAL
{
	/// <summary>
	/// Implements both the CRUD and the query interfaces for the entity. The explicit interface
	/// members take object keys, cast them to Guid? and hand them to the typed overloads, so a
	/// boxed key of any other type fails with InvalidCastException at that cast.
	/// </summary>
	public  class MS40_EmployeeAchievementDAO:BaseWSDAO,DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS40_EmployeeAchievementInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<DALMERO.Entity.MS40_EmployeeAchievementInfo>
	{
		#region  CRUD
		/// <summary>
		/// 构造器
		/// </summary>
        public MS40_EmployeeAchievementDAO(DALMERO.Utility.WSUserInfo pUserInfo)
            : base(pUserInfo)
		{
		}

		/// <summary>
		/// 添加一个实体对象
		/// </summary>
		/// <param name="pEntity">实体对象</param>
	    public void Create(MS40_EmployeeAchievementInfo pEntity)
		{
		   // Passing null makes the two-argument overload run the insert through SQLHelper without
		   // a transaction.
		   Create(pEntity,null);
		}
		/// <summary>
		/// 使用指定的事务，添加一个实体对象
		/// </summary>
		/// <param name="pEntity">实体对象</param>
		/// <param name="pTran">事务处理对象</param>
		public void Create(MS40_EmployeeAchievementInfo pEntity, System.Data.IDbTransaction pTran)
		{
		
			// A null entity is rejected before any field is stamped, so in that case the caller's
			// object is left unchanged.
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
            //添加字段：学校ID
            pEntity.SchoolID = CurrentUserInfo.SchoolID;

            // These audit values overwrite whatever the caller set, together with SchoolID above.
            // An insert therefore records the current time and user as both creator and last
            // updater, and every new row starts with IsDelete 0.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;

			// The column list and the values list must keep the same order and the same count, 15
			// each. A column added here needs a matching placeholder, parameter and value
			// assignment below.
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("insert into [MS40_EmployeeAchievement](");
			strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[InMoney],[InDate],[InType],[AuditDate],[Status],[AuditPersonID],[ModuleID])");
			strSql.Append(" values (");
			strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@InMoney,@InDate,@InType,@AuditDate,@Status,@AuditPersonID,@ModuleID);");
			
			// TID is inserted as given: this method does not generate it, so the caller must
			// assign it first. Sizes follow the column types: 16 bytes for uniqueidentifier, 8 for
			// datetime and money, 4 for int.
			System.Data.SqlClient.SqlParameter[] parameters = new System.Data.SqlClient.SqlParameter[]{
					new System.Data.SqlClient.SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier,16),
					new System.Data.SqlClient.SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@CreateDateTime", System.Data.SqlDbType.DateTime,8),
					new System.Data.SqlClient.SqlParameter("@CreatePersonID", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime,8),
					new System.Data.SqlClient.SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@IsDelete", System.Data.SqlDbType.Int,4),
					new System.Data.SqlClient.SqlParameter("@PersonID", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@InMoney", System.Data.SqlDbType.Money,8),
					new System.Data.SqlClient.SqlParameter("@InDate", System.Data.SqlDbType.DateTime,8),
					new System.Data.SqlClient.SqlParameter("@InType", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@AuditDate", System.Data.SqlDbType.DateTime,8),
					new System.Data.SqlClient.SqlParameter("@Status", System.Data.SqlDbType.Int,4),
					new System.Data.SqlClient.SqlParameter("@AuditPersonID", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@ModuleID", System.Data.SqlDbType.VarChar,50)};
			// The indices must follow the order of the parameter array above. Parameters bind to
			// the SQL by name, but values are assigned here by position.
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.PersonID;
			parameters[8].Value = pEntity.InMoney;
			parameters[9].Value = pEntity.InDate;
			parameters[10].Value = pEntity.InType;
			parameters[11].Value = pEntity.AuditDate;
			parameters[12].Value = pEntity.Status;
			parameters[13].Value = pEntity.AuditPersonID;
			parameters[14].Value = pEntity.ModuleID;

			// The transaction arrives as IDbTransaction but is cast to SqlTransaction, so a
			// transaction from any other provider throws InvalidCastException here.
			if(pTran != null)
			{
           		SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,System.Data.CommandType.Text,strSql.ToString(),parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text,strSql.ToString(),parameters);
			}
		}


		/// <summary>
		/// 根据实体对象的主键值获取实体对象
		/// </summary>
		public MS40_EmployeeAchievementInfo GetByID(Guid? pID)
		{
		    // A null key returns null without touching the database, the same result as a key that
		    // matches no row.
		    if(pID == null)
			{
			    return null;
			}

			string strID=null;
            // Guid?.ToString() yields the GUID's standard hyphenated text, which is placed inside
            // quotes in the query below.
            strID = pID.ToString();

			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			// The row must match the key, must not be deleted and must belong to the current
			// user's school. A deleted row, or one from another school, gives null.
			strSql.AppendFormat("select * from [MS40_EmployeeAchievement] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'"
			                 ,strID,CurrentUserInfo.SchoolID);


			MS40_EmployeeAchievementInfo value = null;
			// The using block disposes the reader even if Load throws on a column type mismatch.
			using (System.Data.SqlClient.SqlDataReader sqlDataReader = SQLHelper.ExecuteReader(strSql.ToString()))
			{
				// Only the first row is loaded, and the break stops right after it. If several
				// rows matched, the rest would be ignored.
				while (sqlDataReader.Read())
				{
					MS40_EmployeeAchievementDAO.Load(sqlDataReader, out value);
					break;
				}
			}

			return value;
		}

		/// <summary>
		/// This interface form of GetByID unboxes the key. A null object becomes a null Guid? and
		/// so returns null.
		/// </summary>
		MS40_EmployeeAchievementInfo Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS40_EmployeeAchievementInfo>.GetByID(object pID)
		{
			Guid? _pID=(Guid?)pID;
			return GetByID(_pID);
		}

		/// <summary>
		/// 获取MS40_EmployeeAchievementInfo全部实体对象
		/// </summary>
		public MS40_EmployeeAchievementInfo[] GetAll(bool pIncludeDeleted)
		{
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // With pIncludeDeleted true the WHERE clause keeps only the school condition (1=1 only
            // anchors the AND), so soft-deleted rows are returned as well. False adds IsDelete=0.
            if (pIncludeDeleted == true)
            { strSql.AppendFormat("select * from [MS40_EmployeeAchievement] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID); }
            else
            { strSql.AppendFormat("select * from [MS40_EmployeeAchievement] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID); }
	       	// A table with no matching rows gives an empty array, not null.
	       	List<MS40_EmployeeAchievementInfo> values = new List<MS40_EmployeeAchievementInfo>();
			using (System.Data.SqlClient.SqlDataReader sqlDataReader = SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (sqlDataReader.Read())
				{
					MS40_EmployeeAchievementInfo value;
					MS40_EmployeeAchievementDAO.Load(sqlDataReader, out value);
					values.Add(value);
				}
			}

			return values.ToArray();
		}

		public MS40_EmployeeAchievementInfo[] GetAll()
		{
			// The parameterless form excludes soft-deleted rows, like the other read methods.
			return GetAll(false);
		}

		/// <summary>
		/// 更新数据库里的实体对象,并将在更新过程中使用指定的事务对象
		/// </summary>
		/// <param name="pEntity">实体对象</param>
		/// <param name="pTran">事务处理对象</param>
		public void Update(MS40_EmployeeAchievementInfo pEntity, System.Data.IDbTransaction pTran)
		{

		    // Same null guard as Create. It runs before the entity's SchoolID and audit fields are
		    // overwritten.
		    if(pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}

            //添加字段：学校ID
            pEntity.SchoolID = CurrentUserInfo.SchoolID;

            // Only the last-update audit fields are refreshed. CreateDateTime, CreatePersonID and
            // IsDelete are not in the SET list, so an update keeps the creation record and cannot
            // bring back a deleted row.
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            
			// Every editable column is written, nulls included, so a property left null on the
			// entity clears that column. UpdateNotNull is the variant that skips nulls.
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			strSql.Append("update [MS40_EmployeeAchievement] set ");
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[InMoney]=@InMoney,[InDate]=@InDate,[InType]=@InType,[AuditDate]=@AuditDate,[Status]=@Status,[AuditPersonID]=@AuditPersonID,[ModuleID]=@ModuleID");
			// TID and SchoolID appear only in the WHERE clause. The key can't be changed through
			// this method, and a row owned by another school is not matched.
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

			System.Data.SqlClient.SqlParameter[] parameters = new System.Data.SqlClient.SqlParameter[]{
					new System.Data.SqlClient.SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime,8),
					new System.Data.SqlClient.SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@PersonID", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@InMoney", System.Data.SqlDbType.Money,8),
					new System.Data.SqlClient.SqlParameter("@InDate", System.Data.SqlDbType.DateTime,8),
					new System.Data.SqlClient.SqlParameter("@InType", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@AuditDate", System.Data.SqlDbType.DateTime,8),
					new System.Data.SqlClient.SqlParameter("@Status", System.Data.SqlDbType.Int,4),
					new System.Data.SqlClient.SqlParameter("@AuditPersonID", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@ModuleID", System.Data.SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier,16),
					new System.Data.SqlClient.SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar,50)};
			// Positions 0 to 11 follow the array above, where TID and SchoolID come last even
			// though the SQL names them last only in the WHERE clause.
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.PersonID;
			parameters[3].Value = pEntity.InMoney;
			parameters[4].Value = pEntity.InDate;
			parameters[5].Value = pEntity.InType;
			parameters[6].Value = pEntity.AuditDate;
			parameters[7].Value = pEntity.Status;
			parameters[8].Value = pEntity.AuditPersonID;
			parameters[9].Value = pEntity.ModuleID;
			parameters[10].Value = pEntity.TID;
			// A null SchoolID is sent as DBNull. In SQL, SchoolID = NULL matches no row, so the
			// update then changes nothing.
			parameters[11].Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value;

		    // The row count returned by ExecuteNonQuery is discarded. An update whose TID matches
		    // no row of this school leaves the table as it was and raises nothing here.
		    if(pTran != null)
		    {
			  SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text,strSql.ToString(),parameters);
		    }
		    else
		    {
			  SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text,strSql.ToString(),parameters);
		    }
		}
		/// <summary>
		/// 更新数据库里的实体对象
		/// </summary>
		/// <param name="pEntity">实体对象</param>
		public void Update(MS40_EmployeeAchievementInfo pEntity)
		{
		    // Forwards null, so the full update runs without a transaction.
		    Update(pEntity,null);
		}

		/// <summary>
		/// 更新数据库里的实体对象中不为null的字段
		/// </summary>
		/// <param name="pEntity">实体对象</param>
		/// <param name="pTran">事务处理对象</param>
        public void UpdateNotNull(MS40_EmployeeAchievementInfo pEntity, System.Data.IDbTransaction pTran)
		{
		
		    // Null guard, checked before the entity's school and audit fields are overwritten.
		    if(pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}

            //添加字段：学校ID
            pEntity.SchoolID = CurrentUserInfo.SchoolID;

            // LastUpdateDateTime is assigned here, so its branch below always adds a column and a
            // parameter. The SET list therefore always contains this audit column.
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;


            bool isUpdated = false;//判断是否已经有更新字段，没有的话就不会做更新操作。

            // A List is used because the number of parameters depends on how many properties are
            // non-null. TID and SchoolID are appended after all the property checks.
            System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> parameters = new List<SqlParameter>();

            System.Text.StringBuilder strSql=new System.Text.StringBuilder();
            strSql.Append("update [MS40_EmployeeAchievement] set ");
            
            // Each block below adds one "column=@param," fragment with its typed parameter, and
            // only when the property is non-null. The order of the blocks sets the order of the
            // SET list but does not affect binding, which is by name.
            if(pEntity.LastUpdateDateTime!=null)
            {			
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter temp = new System.Data.SqlClient.SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime,8);
                temp.Value = pEntity.LastUpdateDateTime;
                parameters.Add(temp);
                isUpdated = true;
            }
            
            if(pEntity.LastUpdatePersonID!=null)
            {			
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter temp = new System.Data.SqlClient.SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar,50);
                temp.Value = pEntity.LastUpdatePersonID;
                parameters.Add(temp);
                isUpdated = true;
            }
            
            if(pEntity.PersonID!=null)
            {			
                strSql.Append("[PersonID]=@PersonID,");
                SqlParameter temp = new System.Data.SqlClient.SqlParameter("@PersonID", System.Data.SqlDbType.VarChar,50);
                temp.Value = pEntity.PersonID;
                parameters.Add(temp);
                isUpdated = true;
            }
            
            // Example: an entity with only InMoney set besides the audit fields, and a non-null
            // current PersonID, yields "set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[InMoney]=@InMoney,"
            // before the trailing comma is trimmed.
            if(pEntity.InMoney!=null)
            {			
                strSql.Append("[InMoney]=@InMoney,");
                SqlParameter temp = new System.Data.SqlClient.SqlParameter("@InMoney", System.Data.SqlDbType.Money,8);
                temp.Value = pEntity.InMoney;
                parameters.Add(temp);
                isUpdated = true;
            }
            
            if(pEntity.InDate!=null)
            {			
                strSql.Append("[InDate]=@InDate,");
                SqlParameter temp = new System.Data.SqlClient.SqlParameter("@InDate", System.Data.SqlDbType.DateTime,8);
                temp.Value = pEntity.InDate;
                parameters.Add(temp);
                isUpdated = true;
            }
            
            if(pEntity.InType!=null)
            {			
                strSql.Append("[InType]=@InType,");
                SqlParameter temp = new System.Data.SqlClient.SqlParameter("@InType", System.Data.SqlDbType.VarChar,50);
                temp.Value = pEntity.InType;
                parameters.Add(temp);
                isUpdated = true;
            }
            
            if(pEntity.AuditDate!=null)
            {			
                strSql.Append("[AuditDate]=@AuditDate,");
                SqlParameter temp = new System.Data.SqlClient.SqlParameter("@AuditDate", System.Data.SqlDbType.DateTime,8);
                temp.Value = pEntity.AuditDate;
                parameters.Add(temp);
                isUpdated = true;
            }
            
            if(pEntity.Status!=null)
            {			
                strSql.Append("[Status]=@Status,");
                SqlParameter temp = new System.Data.SqlClient.SqlParameter("@Status", System.Data.SqlDbType.Int,4);
                temp.Value = pEntity.Status;
                parameters.Add(temp);
                isUpdated = true;
            }
            
            if(pEntity.AuditPersonID!=null)
            {			
                strSql.Append("[AuditPersonID]=@AuditPersonID,");
                SqlParameter temp = new System.Data.SqlClient.SqlParameter("@AuditPersonID", System.Data.SqlDbType.VarChar,50);
                temp.Value = pEntity.AuditPersonID;
                parameters.Add(temp);
                isUpdated = true;
            }
            
            if(pEntity.ModuleID!=null)
            {			
                strSql.Append("[ModuleID]=@ModuleID,");
                SqlParameter temp = new System.Data.SqlClient.SqlParameter("@ModuleID", System.Data.SqlDbType.VarChar,50);
                temp.Value = pEntity.ModuleID;
                parameters.Add(temp);
                isUpdated = true;
            }

            // Returning here keeps the code from sending "set  where", which would be invalid SQL.
            if (!isUpdated)
                return;
            
            // Drops the comma after the last SET fragment. This relies on every fragment ending in
            // exactly one comma.
            strSql.Remove(strSql.Length - 1, 1);
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The key and school parameters are added last. As in Update, TID and SchoolID are
            // never written, and only rows of the current school are matched.
            SqlParameter tmp = new System.Data.SqlClient.SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier,16);
            tmp.Value = pEntity.TID;
            parameters.Add(tmp);

            SqlParameter schoolParameter = new System.Data.SqlClient.SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar,50);
            schoolParameter.Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value;
            parameters.Add(schoolParameter);
            
		    if(pTran != null)
		    {
			  SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), parameters.ToArray());
		    }
		    else
		    {
			  SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters.ToArray());
		    }
		    
		}
		/// <summary>
		/// 更新数据库里的实体对象中不为null的字段
		/// </summary>
		/// <param name="pEntity">实体对象</param>
        public void UpdateNotNull(MS40_EmployeeAchievementInfo pEntity)
		{
		    // Forwards null, so only non-null fields are updated and no transaction is used.
		    UpdateNotNull(pEntity, null);
		}
		/// <summary>
		/// 将指定的实体对象从数据库里删除
		/// </summary>
		/// <param name="pEntity">实体对象</param>
		public void Delete(MS40_EmployeeAchievementInfo pEntity)
		{
		   // Forwards null, so the soft delete runs without a transaction.
		   Delete(pEntity,null);
		}
		/// <summary>
		/// 使用指定的事务对象，将指定的实体对象从数据库里删除
		/// </summary>
		/// <param name="pEntity">实体对象</param>
		/// <param name="pTran">事务处理对象</param>
		public void Delete(MS40_EmployeeAchievementInfo pEntity, System.Data.IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}

			// Rejects an entity with no key, rather than letting the key-based overload return
			// quietly on null.
			if (pEntity.TID == null)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}

			// Delegates to the key-based overload, so deleting by entity uses only its TID; the
			// entity's other properties are ignored.
			Delete(pEntity.TID, pTran);
		}
		/// <summary>
		/// 根据实体对象的主键值，将指定的实体对象从数据库里删除
		/// </summary>
		/// <param name="pID">主键值</param>
		/// <param name="pTran">事务处理对象</param>
		public void Delete(Guid? pID, System.Data.IDbTransaction pTran)
		{
		    // A null key is a no-op: nothing is executed and no exception is raised.
		    if(pID == null)
			{
			    return;
			}

			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			// This is a soft delete. The row stays, IsDelete is set to 1, and the update time
			// comes from the database server's getdate() rather than the application clock used by
			// Create and Update. Rows of another school are not matched.
			strSql.AppendFormat("update [MS40_EmployeeAchievement] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

			// Parameters are built with object initializers. They bind by name, so their order
			// here does not have to match the SQL text.
			System.Data.SqlClient.SqlParameter[] parameters = new System.Data.SqlClient.SqlParameter[]{					
			          new System.Data.SqlClient.SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                        new SqlParameter(){ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID},
                        new System.Data.SqlClient.SqlParameter(){ParameterName="@TID",SqlDbType=System.Data.SqlDbType.UniqueIdentifier,Size=16,Value=pID}
                        };

			if(pTran != null)
			{
		        SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,System.Data.CommandType.Text,strSql.ToString(),parameters);
			}
			else
			{
			     SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text,strSql.ToString(),parameters);
			}
		}
        /// <summary>
        /// 以下代码是自动生成的，请不要删除或者修改
        /// </summary>
		void Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS40_EmployeeAchievementInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
		{
			// The interface member unboxes the object key. A null key becomes a null Guid? and is
			// then ignored by the typed overload.
			Guid? _pID=(Guid?)pID;
		    Delete(_pID,pTran);
		}


		/// <summary>
		/// 将指定的实体对象集合从数据库里删除
		/// </summary>
		/// <param name="pEntities">实体对象集合</param>
		/// <param name="pTran">事务</param>
		public void Delete(MS40_EmployeeAchievementInfo[] pEntities, System.Data.IDbTransaction pTran)
		{
			// Keys are collected first, so a null element stops the call with
			// ArgumentNullException before any row is changed. A null TID inside a non-null entity
			// is not rejected here and is passed on.
			Guid?[] _TIDS=new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                _TIDS[i] = pEntities[i].TID;
            }
            

			// All collected keys go into one batched statement, not one statement per entity.
			Delete(_TIDS,pTran);
		}
		/// <summary>
		/// 将指定的实体对象集合从数据库里删除
		/// </summary>
		/// <param name="pEntities">实体对象集合</param>
		public void Delete(MS40_EmployeeAchievementInfo[] pEntities)
		{
			// Forwards null, so the batch delete runs without a transaction.
			Delete(pEntities,null);
		}


		/// <summary>
		/// 将指定主键值的实体对象集合从数据库里删除
		/// </summary>
		/// <param name="pIDs">主键值集合</param>
		public void Delete(Guid?[] pIDs)
		{
			Delete(pIDs,null);
		}

		/// <summary>
		/// 将指定主键值的实体对象集合从数据库里删除
		/// </summary>
		/// <param name="pIDs">主键值集合</param>
		/// <param name="pTran">事务</param>
		public void Delete(Guid?[] pIDs, System.Data.IDbTransaction pTran)
		{
            // A null or empty array executes nothing. This also keeps the IN list below from ever
            // being empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            // Builds a comma-separated list of quoted GUID strings. For two keys A and B the text
            // is 'A','B', with the trailing comma still in place.
            StringBuilder str = new StringBuilder();
            foreach (var _TID in pIDs)
            {
                str.AppendFormat("'{0}',", _TID.ToString() );
            }

			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			// Substring drops the trailing comma, so the list reads in ('A','B'). The school
			// condition still limits the batch to the current school's rows.
			strSql.Append("update [MS40_EmployeeAchievement] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + str.ToString().Substring(0, str.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

			System.Data.SqlClient.SqlParameter[] parameters = new System.Data.SqlClient.SqlParameter[]{					
			          new System.Data.SqlClient.SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                        new SqlParameter(){ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID}};

            // Unlike the single-key delete, the keys are placed inside the SQL text. Only the
            // person and school values are sent as parameters.
            if (pTran != null)
            {
               SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,System.Data.CommandType.Text,strSql.ToString(),parameters);
			}
			else
			{
			    SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text,strSql.ToString(),parameters);
			}
		}
		void Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS40_EmployeeAchievementInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
		{
		    // Cast<Guid?> unboxes each element. A null array makes Cast throw
		    // ArgumentNullException, and an element of another type throws InvalidCastException
		    // once ToArray enumerates it.
		    Guid?[] _pIDs=pIDs.Cast<Guid?>().ToArray();
			Delete(_pIDs,pTran);
		}
		void Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS40_EmployeeAchievementInfo>.Delete(object[] pIDs)
		{
		    Guid?[] _pIDs=pIDs.Cast<Guid?>().ToArray();
			// Same conversion as above, without a transaction.
			Delete(_pIDs,null);
		}

		#endregion

		#region IQueryable member
		public MS40_EmployeeAchievementInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
            // Query starts from the filter for not-deleted rows of the current school. The output
            // of SQLUtil.GenerateWhereSentence and GenerateOrderBySentence is appended as is, so
            // it has to fit after this text.
            strSql.AppendFormat("select * from [MS40_EmployeeAchievement] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);

			strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

	       	List<MS40_EmployeeAchievementInfo> values = new List<MS40_EmployeeAchievementInfo>();
			// Each row is mapped through Load. When no rows match, the result is an empty array.
			using (System.Data.SqlClient.SqlDataReader sqlDataReader = SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (sqlDataReader.Read())
				{
					MS40_EmployeeAchievementInfo value;
					MS40_EmployeeAchievementDAO.Load(sqlDataReader, out value);
					values.Add(value);
				}
			}

			return values.ToArray();
		}
        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS40_EmployeeAchievementInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
             // Two statements are built side by side: mySql1 fetches the page and myCountSql
             // counts all matching rows. Both get exactly the same conditions, so the total agrees
             // with the filtered data.
             System.Text.StringBuilder mySql1 = new System.Text.StringBuilder();
            mySql1.AppendFormat("select * from [MS40_EmployeeAchievement]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);

             System.Text.StringBuilder myCountSql = new System.Text.StringBuilder();
             myCountSql.AppendFormat("select count(1) from [MS40_EmployeeAchievement]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            

            // A null condition array adds nothing. Otherwise each condition's GetExpression text
            // is joined to both statements with " and ".
            if (pWhereConditions != null)
            {
                foreach (DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition _condition in pWhereConditions)
                {
                    mySql1.AppendFormat(" and {0}", _condition.GetExpression());
                    myCountSql.AppendFormat(" and {0}", _condition.GetExpression());

                }
            }


            System.Text.StringBuilder myOrderSql = new System.Text.StringBuilder();
            // Without an ordering, rows are numbered by TID descending. row_number requires an
            // ORDER BY, so this default cannot be left out.
            if (pOrderBys == null || pOrderBys.Length == 0)
            {
                myOrderSql.Append("[TID] desc");

            }
            else
            {
                foreach (DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy _orderBy in pOrderBys)
                {
                    // Each field name is wrapped in brackets and followed by asc or desc and a
                    // comma; any direction other than Asc becomes desc. The trailing comma is
                    // removed on the next line.
                    myOrderSql.AppendFormat("[{0}] {1},", _orderBy.FieldName, _orderBy.Direction == DALMERO.Infrastructure.Utility.DataAccess.Query.OrderByDirections.Asc ? "asc" : "desc");
                }
                myOrderSql.Remove(myOrderSql.Length - 1, 1);

            }

            // The filtered select becomes the inner subquery t. row_number over the chosen order
            // numbers its rows from 1 as ___rn, and the outer filter keeps one page.
            mySql1.Insert(0, "select * from (select row_number() over(order by " + myOrderSql.ToString() + ") as ___rn,* from (");
            // pCurrentPageIndex is zero-based. With pPageSize 10 and index 2 the bounds are ___rn
            // > 20 and ___rn <= 30, which selects rows 21 to 30.
            mySql1.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));


            DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS40_EmployeeAchievementInfo> _pagedQueryResult = new DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<MS40_EmployeeAchievementInfo>();
            List<DALMERO.Entity.MS40_EmployeeAchievementInfo> _myDytsortingExRippinfoInfos = new List<DALMERO.Entity.MS40_EmployeeAchievementInfo>();


            using (System.Data.SqlClient.SqlDataReader sqlDataReader = SQLHelper.ExecuteReader(mySql1.ToString()))
            {
                while (sqlDataReader.Read())
                {
                    DALMERO.Entity.MS40_EmployeeAchievementInfo _myDytsortingExRippinfoInfo;
                    MS40_EmployeeAchievementDAO.Load(sqlDataReader, out _myDytsortingExRippinfoInfo);
                    _myDytsortingExRippinfoInfos.Add(_myDytsortingExRippinfoInfo);
                }
            }

            // A page past the end gives an empty Entities array; RowCount and PageCount are still
            // filled below.
            _pagedQueryResult.Entities = _myDytsortingExRippinfoInfos.ToArray();

            // The total comes from a second round trip with the same filter and no paging.
            int _rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(myCountSql.ToString()));
            _pagedQueryResult.RowCount = _rowCount;
            int _pageCountRemainder;
            // Page counts are rounded up: 25 rows at 10 per page gives 2 with remainder 5, so
            // PageCount becomes 3, and 0 rows give 0 pages. A pPageSize of 0 makes Math.DivRem
            // throw DivideByZeroException after the page query has already run.
            _pagedQueryResult.PageCount = Math.DivRem(_rowCount, pPageSize, out _pageCountRemainder);
            if (_pageCountRemainder > 0)
            {
                _pagedQueryResult.PageCount++;
            }

            return _pagedQueryResult;
		}
		#endregion
        #region IQueryable<T> Members
        public MS40_EmployeeAchievementInfo[] QueryByEntity(MS40_EmployeeAchievementInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Non-null properties of the sample entity become equality conditions, which Query
            // appends after its own deleted and school filters.
            var _whereConditions = MS40_EmployeeAchievementDAO.GetWhereConditionByEntity(pQueryEntity);
            return Query(_whereConditions, pOrderBys);
        }


        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<MS40_EmployeeAchievementInfo> PagedQueryByEntity(MS40_EmployeeAchievementInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conditions as QueryByEntity, passed to PagedQuery. Paging and the row count
            // therefore both respect the sample entity.
            var _whereConditions = MS40_EmployeeAchievementDAO.GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(_whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }


        /// <summary>
        /// Builds one EqualsCondition for each non-null property. SchoolID and IsDelete are never
        /// added, since the queries already fix them. A sample with no properties set yields an
        /// empty array and so matches every not-deleted row of the school. A null pQueryEntity
        /// throws NullReferenceException at the first check.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS40_EmployeeAchievementInfo pQueryEntity)
        {

            #region 根据实体属性生成对应的where条件语句
            var _tempList = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                _tempList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                _tempList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                _tempList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                _tempList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                _tempList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.PersonID != null)
            {
                _tempList.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID });
            }
            if (pQueryEntity.InMoney != null)
            {
                _tempList.Add(new EqualsCondition() { FieldName = "InMoney", Value = pQueryEntity.InMoney });
            }
            if (pQueryEntity.InDate != null)
            {
                _tempList.Add(new EqualsCondition() { FieldName = "InDate", Value = pQueryEntity.InDate });
            }
            if (pQueryEntity.InType != null)
            {
                _tempList.Add(new EqualsCondition() { FieldName = "InType", Value = pQueryEntity.InType });
            }
            if (pQueryEntity.AuditDate != null)
            {
                _tempList.Add(new EqualsCondition() { FieldName = "AuditDate", Value = pQueryEntity.AuditDate });
            }
            if (pQueryEntity.Status != null)
            {
                _tempList.Add(new EqualsCondition() { FieldName = "Status", Value = pQueryEntity.Status });
            }
            if (pQueryEntity.AuditPersonID != null)
            {
                _tempList.Add(new EqualsCondition() { FieldName = "AuditPersonID", Value = pQueryEntity.AuditPersonID });
            }
            if (pQueryEntity.ModuleID != null)
            {
                _tempList.Add(new EqualsCondition() { FieldName = "ModuleID", Value = pQueryEntity.ModuleID });
            }

            #endregion

            return _tempList.ToArray();
        }

        #endregion
		#region Load
		/// <summary>
		///  以下代码是自动生成，请不要删除或者修改
		/// </summary>
		public static void Load(System.Data.IDataReader pReader, out MS40_EmployeeAchievementInfo pInstance)
		 {
		    // A new entity is created for every row. Its persistence handle is attached and Load
		    // is called on it before any field is assigned.
		    pInstance=new MS40_EmployeeAchievementInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
		    
		    // Each column is copied only when it is not DBNull, so a NULL column leaves the
		    // property at its default. Columns are read by name, so a result set missing one of
		    // them throws. The casts need the database types to match: uniqueidentifier to Guid,
		    // money to decimal, int to Int32, datetime to DateTime.
		    if(pReader["TID"]!=System.DBNull.Value)
			    pInstance.TID=(Guid?)pReader["TID"];
		    
		    if(pReader["SchoolID"]!=System.DBNull.Value)
			    pInstance.SchoolID=(String)pReader["SchoolID"];
            
		    if(pReader["CreateDateTime"]!=System.DBNull.Value)
			    pInstance.CreateDateTime=(DateTime?)pReader["CreateDateTime"];
		    
		    if(pReader["CreatePersonID"]!=System.DBNull.Value)
			    pInstance.CreatePersonID=(String)pReader["CreatePersonID"];
		    
		    if(pReader["LastUpdateDateTime"]!=System.DBNull.Value)
			    pInstance.LastUpdateDateTime=(DateTime?)pReader["LastUpdateDateTime"];
		    
		    if(pReader["LastUpdatePersonID"]!=System.DBNull.Value)
			    pInstance.LastUpdatePersonID=(String)pReader["LastUpdatePersonID"];
		    
		    if(pReader["IsDelete"]!=System.DBNull.Value)
			    pInstance.IsDelete=(Int32?)pReader["IsDelete"];
		    
		    if(pReader["PersonID"]!=System.DBNull.Value)
			    pInstance.PersonID=(String)pReader["PersonID"];
		    
		    if(pReader["InMoney"]!=System.DBNull.Value)
			    pInstance.InMoney=(decimal?)pReader["InMoney"];
		    
		    if(pReader["InDate"]!=System.DBNull.Value)
			    pInstance.InDate=(DateTime?)pReader["InDate"];
		    
		    if(pReader["InType"]!=System.DBNull.Value)
			    pInstance.InType=(String)pReader["InType"];
		    
		    if(pReader["AuditDate"]!=System.DBNull.Value)
			    pInstance.AuditDate=(DateTime?)pReader["AuditDate"];
		    
		    if(pReader["Status"]!=System.DBNull.Value)
			    pInstance.Status=(Int32?)pReader["Status"];
		    
		    if(pReader["AuditPersonID"]!=System.DBNull.Value)
			    pInstance.AuditPersonID=(String)pReader["AuditPersonID"];
		    
		    if(pReader["ModuleID"]!=System.DBNull.Value)
			    pInstance.ModuleID=(String)pReader["ModuleID"];
		}
		#endregion
	}
}
