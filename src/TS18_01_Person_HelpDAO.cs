/*
 * Reads and writes rows of the TS18_01_Person_Help table, scoped to the current user's school, and
 * maps each row to a TS18_01_Person_HelpInfo through Load. Each write first stamps the entity from
 * CurrentUserInfo (SchoolID, person ID and the current time), then runs parameterized SQL through
 * SQLHelper. Deletes never remove rows: they set IsDelete to 1, and every reader except
 * GetAll(true) filters on IsDelete=0. Each write accepts an optional IDbTransaction, which
 * SQLHelper receives cast to SqlTransaction when it is given. The overloads without a transaction,
 * the object-typed interface members and the entity-based queries all pass through to a few core
 * methods.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.DAL.Base;
using DALMERO.Utility;
using DALMERO.Entity;
namespace DALMERO.DAL
{
    /// <summary>
    /// The interface members that take object IDs are implemented explicitly, so they can be
    /// reached only through ICRUDable. They unbox to Guid?, which succeeds only for a boxed Guid or
    /// null and throws InvalidCastException for any other value.
    /// </summary>
    public class TS18_01_Person_HelpDAO : BaseWSDAO ,DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS18_01_Person_HelpInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS18_01_Person_HelpInfo>
    {
        		
        		
        		/// <summary>
		/// 构造函数
        /// </summary>
        public TS18_01_Person_HelpDAO(WSUserInfo pUserInfo) : base(pUserInfo) {}
         
       
        /// <summary>
        /// 向数据库中添加一条新记录。执行成功后，会自动将实体的主键属性设置为数据库中的此记录的主键值。时间：2016-8-6
        /// </summary>
        /// <param name="pEntity">需要添加的实体</param>
        public void Create(TS18_01_Person_HelpInfo pEntity)
        {
                // Passing null runs the insert without a transaction.
                Create(pEntity, null);
        }
        
        /// <summary>
        /// 向数据库中添加一条新记录。执行成功后，会自动将实体的主键属性设置为数据库中的此记录的主键值。时间：2016-8-6
        /// </summary>
        /// <param name="pEntity">需要添加的实体</param>
        /// <param name="pTran">SqlTransaction实例</param>
        public void Create(TS18_01_Person_HelpInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

                // The caller's SchoolID, audit fields and IsDelete are overwritten, so a new row
                // always belongs to the current school and starts with IsDelete 0. CreateDateTime
                // and LastUpdateDateTime come from two separate DateTime.Now reads, so they can
                // differ slightly.
                pEntity.SchoolID = CurrentUserInfo.SchoolID;
                pEntity.CreateDateTime = System.DateTime.Now;
                pEntity.CreatePersonID = CurrentUserInfo.PersonID;
                pEntity.LastUpdateDateTime = System.DateTime.Now;
                pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
                pEntity.IsDelete = 0;
                // A TID set by the caller is kept. Only a null TID gets a fresh Guid, and because
                // that value is written into pEntity, the caller can read the new key after the
                // call.
                if (pEntity.TID == null)
                {
                    pEntity.TID = Guid.NewGuid();
                }
                          
            StringBuilder strSql = new StringBuilder();
			
			strSql.Append("insert into [TS18_01_Person_Help](");
			// The column list, the values list and the parameter array below must stay in the same
			// order, because the values are assigned by array index.
			strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[HelpID],[OpenID],[PhoneNo],[WeName],[WeImgUrl],[PersonID])");
			strSql.Append(" values (");
			strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@HelpID,@OpenID,@PhoneNo,@WeName,@WeImgUrl,@PersonID);");
			
			
			
            SqlParameter[] sqlParameter = new SqlParameter[]
                {
                    new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),   
					new SqlParameter("@SchoolID",SqlDbType.VarChar,50),   
					new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),   
					new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),   
					new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),   
					new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),   
					new SqlParameter("@IsDelete",SqlDbType.Int,4),   
					new SqlParameter("@HelpID",SqlDbType.VarChar,50),   
					new SqlParameter("@OpenID",SqlDbType.VarChar,150),   
					new SqlParameter("@PhoneNo",SqlDbType.VarChar,150),   
					new SqlParameter("@WeName",SqlDbType.VarChar,150),   
					new SqlParameter("@WeImgUrl",SqlDbType.VarChar,550),   
					new SqlParameter("@PersonID",SqlDbType.VarChar,50)
			};
            // Index i must match the i-th parameter declared above: 0 is @TID and 12 is @PersonID.
            // Inserting a column in the middle means shifting every later index.
            sqlParameter[0].Value = pEntity.TID;
			sqlParameter[1].Value = pEntity.SchoolID;
			sqlParameter[2].Value = pEntity.CreateDateTime;
			sqlParameter[3].Value = pEntity.CreatePersonID;
			sqlParameter[4].Value = pEntity.LastUpdateDateTime;
			sqlParameter[5].Value = pEntity.LastUpdatePersonID;
			sqlParameter[6].Value = pEntity.IsDelete;
			sqlParameter[7].Value = pEntity.HelpID;
			sqlParameter[8].Value = pEntity.OpenID;
			sqlParameter[9].Value = pEntity.PhoneNo;
			sqlParameter[10].Value = pEntity.WeName;
			sqlParameter[11].Value = pEntity.WeImgUrl;
			sqlParameter[12].Value = pEntity.PersonID;

            // With a transaction, the insert commits or rolls back together with the caller's
            // other work on that transaction.
            if (pTran != null)
			{
        	    SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), sqlParameter);
			}
			else
			{
        	    SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), sqlParameter);
			}
        }

                    /// <summary>
        /// 根据实体主键属性获取实体， 时间：2016-8-6
        /// </summary>
        /// <param name="pID">实体主键属性</param>
        /// <returns>实体</returns>
         public TS18_01_Person_HelpInfo GetByID(Guid? pID)
        {
            // A null key returns null without querying.
            if (pID == null)
            {
                  return null;
            }
            
            string pIDStr = pID.ToString();

            StringBuilder StrSql = new StringBuilder();
            // A row of another school, or a row with IsDelete=1, is not matched, so the method
            // returns null for it just as it does for an unknown TID.
            StrSql.AppendFormat("select * from [TS18_01_Person_Help] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",pIDStr, CurrentUserInfo.SchoolID);
        
         	TS18_01_Person_HelpInfo Instance = null;
        	
            using (SqlDataReader sdr = SQLHelper.ExecuteReader(StrSql.ToString()))
            {
                // Only the first row is loaded because the break ends the loop after it. With no
                // rows, Instance stays null.
                while (sdr.Read())
                {
                    Load(sdr,out Instance);
                    break;
                }
            }

            return Instance;
        }

            /// <summary>
        /// 根据实体ID获取实体， 时间：2016-8-6
        /// </summary>
        /// <param name="pID">实体主键属性<param>
        /// <returns></returns>
        DALMERO.Entity.TS18_01_Person_HelpInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS18_01_Person_HelpInfo>.GetByID(object pID)
        {
            // Unboxing to Guid? accepts only a boxed Guid or null. Any other object throws
            // InvalidCastException before any query runs.
            Guid? pID_converted = (Guid?)pID;
            
            return GetByID(pID_converted);
        }

       
		            /// <summary>
        /// 获取TS18_01_Person_Help表中全部记录组成的实体数组。时间：2016-8-6
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已经被标记为删除的记录</param>
        /// <returns>包含了表中全部记录组成的实体数组</returns>
        public TS18_01_Person_HelpInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder StrSql = new StringBuilder();
            
            // With pIncludeDeleted, the where 1=1 clause keeps the statement valid while only the
            // SchoolID filter applies, so rows marked IsDelete=1 are returned as well.
            if (pIncludeDeleted)
            {
                StrSql.AppendFormat("select * from [TS18_01_Person_Help] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                StrSql.AppendFormat("select * from [TS18_01_Person_Help] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }

            List<TS18_01_Person_HelpInfo> Instances = new List<TS18_01_Person_HelpInfo>();
            
            using (SqlDataReader sdr = SQLHelper.ExecuteReader(StrSql.ToString()))
            {
                while (sdr.Read())
                {
                    TS18_01_Person_HelpInfo Instance;
                    Load(sdr, out Instance);
                    Instances.Add(Instance);
                }
            }

            // When no rows match, the result is an empty array, never null.
            return Instances.ToArray();
        }

                     /// <summary>
        /// 获取TS18_01_Person_Help表中未删除的记录组成的实体数组。时间：2016-8-6
        /// </summary>
        /// <returns>包含了表中未删除记录组成的实体数组</returns>
        public TS18_01_Person_HelpInfo[] GetAll()
        {
            // Deleted rows are excluded.
            return GetAll(false);
        }

       
        /// <summary>
        /// 更新一条记录.时间：2016-8-6
        /// </summary>
        /// <param name="pEntity">需要修改的实体</param>
        /// <param name="pTran">SqlTransaction实例</param>
        public void Update(TS18_01_Person_HelpInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

                // The SchoolID is forced to the current school before the where clause uses it, so
                // an entity carrying another school's SchoolID can only update rows of the current
                // school.
                pEntity.SchoolID = CurrentUserInfo.SchoolID;
                pEntity.LastUpdateDateTime = System.DateTime.Now;
                pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            StringBuilder strSql = new StringBuilder();
			
			// Unlike in UpdateNotNull, the set list here is fixed and sends all eight columns.
			// SchoolID, the Create fields and IsDelete are never set here, so Update cannot change
			// a row's school, its creation audit or its deletion flag.
			strSql.Append("update [TS18_01_Person_Help] set ");
			
			
			
						strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
						strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
						strSql.Append("[HelpID]=@HelpID,");
						strSql.Append("[OpenID]=@OpenID,");
						strSql.Append("[PhoneNo]=@PhoneNo,");
						strSql.Append("[WeName]=@WeName,");
						strSql.Append("[WeImgUrl]=@WeImgUrl,");
						strSql.Append("[PersonID]=@PersonID");
			// If the TID belongs to another school or to no row, the statement affects nothing and
			// no error is raised.
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
            SqlParameter[] sqlParameter = new SqlParameter[]
                {
					new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),								
					new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),								
					new SqlParameter("@HelpID",SqlDbType.VarChar,50),								
					new SqlParameter("@OpenID",SqlDbType.VarChar,150),								
					new SqlParameter("@PhoneNo",SqlDbType.VarChar,150),								
					new SqlParameter("@WeName",SqlDbType.VarChar,150),								
					new SqlParameter("@WeImgUrl",SqlDbType.VarChar,550),								
					new SqlParameter("@PersonID",SqlDbType.VarChar,50),								  
                    new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
                    new SqlParameter("@SchoolID",SqlDbType.VarChar,50)
			};
			
			// These indexes follow the array above: 0 to 7 are the set columns and 8 and 9 are the
			// @TID and @SchoolID keys of the where clause.
			sqlParameter[0].Value = pEntity.LastUpdateDateTime;
			sqlParameter[1].Value = pEntity.LastUpdatePersonID;
			sqlParameter[2].Value = pEntity.HelpID;
			sqlParameter[3].Value = pEntity.OpenID;
			sqlParameter[4].Value = pEntity.PhoneNo;
			sqlParameter[5].Value = pEntity.WeName;
			sqlParameter[6].Value = pEntity.WeImgUrl;
			sqlParameter[7].Value = pEntity.PersonID;
			sqlParameter[8].Value = pEntity.TID;
			sqlParameter[9].Value = pEntity.SchoolID;
			
            if (pTran != null)
			{
        	    SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), sqlParameter);
			}
			else
			{
        	    SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), sqlParameter);
			}
        }

        /// <summary>
        /// 更新一条记录, 时间：2016-8-6
        /// </summary>
        /// <param name="pEntity">需要修改的实体</param>
        public void Update(TS18_01_Person_HelpInfo pEntity)
        {
            // Runs the update without a transaction.
            Update(pEntity, null);
        }
        
        

         /// <summary>
        /// 更新数据库中一行实体的非空属性. 更新条件为TID . 时间：2016-8-6
        /// </summary>
        /// <param name="pEntity">ITS18_01_Person_HelpEntity实例</param>
        /// <param name="pTran">SqlTransaction实例</param>
        public void UpdateNotNull(TS18_01_Person_HelpInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
                // These stamps are applied before the null checks below, so the audit columns take
                // part in the update like any other set property.
                pEntity.SchoolID = CurrentUserInfo.SchoolID;
                pEntity.LastUpdateDateTime = System.DateTime.Now;
                pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            // NeedUpdate records whether at least one set clause was appended. Without one, the
            // statement would read "set  where", which is invalid SQL.
            bool NeedUpdate=false;
            List<SqlParameter> SqlParameterList = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS18_01_Person_Help] set ");

			// LastUpdateDateTime has just been assigned DateTime.Now, so this test passes for it,
			// and the update goes ahead even when no data column is set.
			if(pEntity.LastUpdateDateTime != null)
			{
             	strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");

				SqlParameter LastUpdateDateTimeParam= new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
				LastUpdateDateTimeParam.Value=pEntity.LastUpdateDateTime;
				SqlParameterList.Add(LastUpdateDateTimeParam);
    			NeedUpdate=true;
			}

			if(pEntity.LastUpdatePersonID != null)
			{
             	strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");

				SqlParameter LastUpdatePersonIDParam= new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
				LastUpdatePersonIDParam.Value=pEntity.LastUpdatePersonID;
				SqlParameterList.Add(LastUpdatePersonIDParam);
    			NeedUpdate=true;
			}

			// A null property is left out of the statement, so its stored value is kept. This is
			// how UpdateNotNull differs from Update.
			if(pEntity.HelpID != null)
			{
             	strSql.Append("[HelpID]=@HelpID,");

				SqlParameter HelpIDParam= new SqlParameter("@HelpID",SqlDbType.VarChar,50);
				HelpIDParam.Value=pEntity.HelpID;
				SqlParameterList.Add(HelpIDParam);
    			NeedUpdate=true;
			}

			if(pEntity.OpenID != null)
			{
             	strSql.Append("[OpenID]=@OpenID,");

				SqlParameter OpenIDParam= new SqlParameter("@OpenID",SqlDbType.VarChar,150);
				OpenIDParam.Value=pEntity.OpenID;
				SqlParameterList.Add(OpenIDParam);
    			NeedUpdate=true;
			}

			if(pEntity.PhoneNo != null)
			{
             	strSql.Append("[PhoneNo]=@PhoneNo,");

				SqlParameter PhoneNoParam= new SqlParameter("@PhoneNo",SqlDbType.VarChar,150);
				PhoneNoParam.Value=pEntity.PhoneNo;
				SqlParameterList.Add(PhoneNoParam);
    			NeedUpdate=true;
			}

			if(pEntity.WeName != null)
			{
             	strSql.Append("[WeName]=@WeName,");

				SqlParameter WeNameParam= new SqlParameter("@WeName",SqlDbType.VarChar,150);
				WeNameParam.Value=pEntity.WeName;
				SqlParameterList.Add(WeNameParam);
    			NeedUpdate=true;
			}

			if(pEntity.WeImgUrl != null)
			{
             	strSql.Append("[WeImgUrl]=@WeImgUrl,");

				SqlParameter WeImgUrlParam= new SqlParameter("@WeImgUrl",SqlDbType.VarChar,550);
				WeImgUrlParam.Value=pEntity.WeImgUrl;
				SqlParameterList.Add(WeImgUrlParam);
    			NeedUpdate=true;
			}

			if(pEntity.PersonID != null)
			{
             	strSql.Append("[PersonID]=@PersonID,");

				SqlParameter PersonIDParam= new SqlParameter("@PersonID",SqlDbType.VarChar,50);
				PersonIDParam.Value=pEntity.PersonID;
				SqlParameterList.Add(PersonIDParam);
    			NeedUpdate=true;
			}

            // Returns without touching the database when no set clause was appended.
            if (!NeedUpdate)
            {
                return;
            }


            // Each clause ends with a comma, so the last character is dropped. For example, "set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[HelpID]=@HelpID," becomes "...=@HelpID"
            // before the where clause is added.
            strSql.Remove(strSql.Length-1, 1);
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter TIDParam= new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
			TIDParam.Value=pEntity.TID;
			SqlParameterList.Add(TIDParam);
            SqlParameter SchoolIDParam= new SqlParameter("@SchoolID",SqlDbType.VarChar,50);
			// The value is read from CurrentUserInfo, the same value stamped into pEntity above. A
			// null SchoolID is sent as DBNull.
			SchoolIDParam.Value=(object)CurrentUserInfo.SchoolID ?? DBNull.Value;
			SqlParameterList.Add(SchoolIDParam);
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), SqlParameterList.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), SqlParameterList.ToArray());
            }
        }

        /// <summary>
        /// 更新数据库的一个行实体的非空属性. 更新条件为TID。时间：2016-8-6
        /// </summary>
        /// <param name="pEntity">ITS18_01_Person_HelpEntity实例</param>
        public void UpdateNotNull(TS18_01_Person_HelpInfo pEntity)
        {
            // Runs without a transaction.
            UpdateNotNull(pEntity, null);
        }
        
       
		/// <summary>
		/// 从数据库中删除一条记录. 时间：2016-8-6
		/// </summary>
		/// <param name="pEntity">需要删除的实体</param>
		public void Delete(TS18_01_Person_HelpInfo pEntity)
		{
		    // Runs without a transaction.
		    Delete(pEntity, null);
		}
		
		/// <summary>
		/// 删除数据库的一行. 时间：2016-8-6
		/// </summary>
		/// <param name="pEntity">TS18_01_Person_Help实体</param>
		/// <param name="pTran">SqlTransaction实例</param>
		public void Delete(TS18_01_Person_HelpInfo pEntity, IDbTransaction pTran)
		{
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // A null key throws here, whereas calling Delete(Guid?, IDbTransaction) directly with
            // null simply returns. The check therefore turns a silent no-op into an error for
            // entity callers.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

		    Delete(pEntity.TID, pTran);
		}
		
		/// <summary>
		/// 根据实体主键删除一行,时间：2016-8-6
		/// </summary>
		/// <param name="pID">TID</param>
		/// <param name="pTran">SqlTransaction实例</param>
		public void Delete(Guid? pID, IDbTransaction pTran)
		{
            // A null ID deletes nothing and raises no error.
            if (pID == null)
            {
                return;
            }

            StringBuilder strSql = new StringBuilder();
			// This is a soft delete: the row stays and only IsDelete, LastUpdatePersonID and
			// LastUpdateDateTime change. The timestamp comes from the database server's getdate(),
			// while Create and Update use the application's DateTime.Now.
			strSql.AppendFormat(
@"update [TS18_01_Person_Help] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			
            SqlParameter[] sqlParameter = new SqlParameter[]
            {
            new SqlParameter("@LastUpdatePersonID", SqlDbType.NVarChar,50  ) { Value=CurrentUserInfo.PersonID }, 	
            new SqlParameter("@SchoolID", SqlDbType.VarChar,50  ) { Value=CurrentUserInfo.SchoolID },
            new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16) { Value=pID}};

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text,
                    strSql.ToString(), sqlParameter);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, 
                    strSql.ToString(), sqlParameter);
            }
		}

		
        /// <summary>
		/// 根据实体ID删除一行. 时间：2016-8-6
		/// </summary>
		/// <param name="pID">TID<param>
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS18_01_Person_HelpInfo>.Delete(object pID,IDbTransaction pTran)
        {
            Guid? pID_converted = (Guid?)pID;
            
            Delete(pID_converted, pTran);
        }

        /// <summary>
        /// 根据实体删除多行. 时间：2016-8-6
        /// </summary>
        /// <param name="pEntities">实体数组</param>
		/// <param name="pTran">SqlTransaction实例</param>
        public void Delete(TS18_01_Person_HelpInfo[] pEntities, IDbTransaction pTran)
        {
            // The IDs are collected first so that one statement marks all of them. A null element
            // throws ArgumentNullException before any SQL runs, so nothing is deleted in that
            // case.
            Guid?[] pIDs = new Guid?[pEntities.Length];

            for (int i = 0; i < pEntities.Length;i++ )
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }                                    

                pIDs[i] = pEntities[i].TID;
            }
            

            // All entities are marked deleted in a single update through the ID-array overload.
            Delete(pIDs, pTran);
        }

		/// <summary>
		/// 根据实体删除多行
		/// </summary>
		/// <param name="pEntities">实体数组</param>
        public void Delete(TS18_01_Person_HelpInfo[] pEntities)
        {
            // Runs without a transaction.
            Delete(pEntities, null);
        }

        /// <summary>
		/// 根据实体ID删除多行. 时间：2016-8-6
		/// </summary>
		/// <param name="pIDs">实体ID数组</param>
        public void Delete(Guid?[] pIDs)
        {
            // Runs without a transaction.
            Delete(pIDs, null);
        }

        /// <summary>
        /// 根据实体ID删除多行, 事务性方法。时间：2016-8-6
        /// </summary>
        /// <param name="pIDs">实体ID数组</param>
		/// <param name="pTran">SqlTransaction实例</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // Returning early on an empty array also protects the Substring below. On an empty
            // builder, Length - 1 would be -1 and Substring would throw.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }                        

            StringBuilder sbTIDs = new StringBuilder();
                         
            // Each ID is written quoted and followed by a comma into an inline IN list. The IDs
            // are not sent as parameters.
            foreach (var k in pIDs)
            {
                sbTIDs.AppendFormat("'{0}',", k.ToString());
            }



            StringBuilder sbSQL = new StringBuilder();
            sbSQL.Append("update [TS18_01_Person_Help] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ");
            // For two IDs a and b, the builder holds "'a','b',", and Substring drops the last
            // comma, giving "where [TID] in ('a','b')".
            sbSQL.Append(string.Format( " where [TID] in ({0}) and [SchoolID]=@SchoolID;", sbTIDs.ToString().Substring(0, sbTIDs.ToString().Length -1)));
            
            // Only the audit person and the school are parameters, because the IDs are already
            // inside the SQL text.
            SqlParameter[] sqlParameter = new SqlParameter[]
            {
            new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID },
            new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID }};
                                                 
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSQL.ToString(), sqlParameter);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSQL.ToString(), sqlParameter);
            }
        }

        /// <summary>
        /// 根据一组实体ID，删除表中的多行.
        /// </summary>
        /// <param name="pIDs">实体ID列表</param>
		/// <param name="pTran">SqlTransaction实例</param>
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS18_01_Person_HelpInfo>.Delete(object[] pIDs,IDbTransaction pTran)
        {
            // Cast<Guid?> throws ArgumentNullException for a null array. ToArray throws
            // InvalidCastException for any element that is not a boxed Guid or null, so a bad
            // element stops the whole batch before any SQL runs.
            Guid?[] pIDs_converted = pIDs.Cast<Guid?>().ToArray();
            
            this.Delete(pIDs_converted, pTran);
        }

		/// <summary>
		/// 根据一组实体ID，删除表中的多行
		/// <param name="pID">实体ID列表<param>
		/// </summary>
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS18_01_Person_HelpInfo>.Delete(object[] pIDs)
        {
           // Same conversion as the transactional overload, but the update runs without a
           // transaction.
           Guid?[] pIDs_converted = pIDs.Cast<Guid?>().ToArray();
            
            this.Delete(pIDs_converted);
        }

        /// <summary>
        /// 根据查询条件（Query对象）获取数据，并带排序。 使用此方法前必须实例化数据对象，时间：2016-8-6
        /// </summary>
        /// <param name="pWhereConditions">Query属性</param>
        /// <param name="pOrderBys">OrderBy数组对象</param>
        /// <returns>TS18_01_Person_HelpInfo[]</returns>             
        public TS18_01_Person_HelpInfo[] Query(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder StrSql = new StringBuilder();
            // The soft-delete and school filters always come first. The SQLUtil where text and
            // order text are then appended after them, in that order.
            StrSql.AppendFormat("select * from [TS18_01_Person_Help] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
			StrSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			StrSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));


            List<TS18_01_Person_HelpInfo> Instances = new List<TS18_01_Person_HelpInfo>();

            // Reads take no transaction, so they do not see uncommitted writes made on a caller's
            // transaction through another connection.
            using (SqlDataReader sdr = SQLHelper.ExecuteReader(StrSql.ToString()))
            {
                while (sdr.Read())
                {
                    TS18_01_Person_HelpInfo Instance;
                    Load(sdr,out Instance);
                    Instances.Add(Instance);
                }
            }

            return Instances.ToArray();
        }

        /// <summary>
        /// 分页取记录,时间：2016-8-6
        /// </summary>
        /// <param name="pWhereConditions">Query属性</param>
        /// <param name="pOrderBys">OrderBy数组对象</param>
        /// <param name="pPageSize">每页记录数</param>
        /// <param name="pCurrentPageIndex">页的索引，从0开始</param>
        /// <returns>PagedQueryResult&lt;TS18_01_Person_HelpEntity[]&gt;</returns>            
        public PagedQueryResult<TS18_01_Person_HelpInfo> PagedQuery(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, 
            OrderBy[] pOrderBys,
            int pPageSize,
            int pCurrentPageIndex)
        {
            // Two statements share the same filters: one reads a single page of rows and the other
            // counts every matching row for the paging totals.
            StringBuilder GetRecordSql = new StringBuilder();
            StringBuilder GetCountSql = new StringBuilder();
            
            // The record statement deliberately begins with "* from". The ROW_NUMBER prefix
            // inserted further down completes it into a valid select.
            GetRecordSql.AppendFormat(
                "* from [TS18_01_Person_Help]  where [IsDelete]=0 and [SchoolID]='{0}'  ",
                CurrentUserInfo.SchoolID );
            GetCountSql.AppendFormat(
                "select count(1) from [TS18_01_Person_Help]  where [IsDelete]=0 and [SchoolID]='{0}'  ",
                CurrentUserInfo.SchoolID );

            if (pWhereConditions != null)
            {
                foreach (DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition oQuery in pWhereConditions)
                {
                    // Each condition is joined with "and" to both statements, so the page rows and
                    // the total count always use the same filter.
                    GetRecordSql.AppendFormat(" and {0}", oQuery.GetExpression());
                    GetCountSql.AppendFormat(" and {0}", oQuery.GetExpression());
                }
            }

            StringBuilder OrderBySql = new StringBuilder();
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy Order in pOrderBys)
                {
                                    
                    // Field names are bracketed and any "]" is doubled, so a name such as a]b
                    // becomes [a]]b]. A null FieldName yields []. Any direction other than Asc
                    // sorts descending.
                    OrderBySql.AppendFormat("[{0}] {1},", (Order.FieldName ?? string.Empty).Replace("]", "]]"), (Order.Direction == OrderByDirections.Asc ? "asc" : "desc"));
                }
                // Drops the trailing comma left by the last sort column.
                OrderBySql.Remove(OrderBySql.Length - 1, 1);
            }
            else
            {
                // With no sort given, rows are numbered by TID descending, so paging still has a
                // deterministic order.
                OrderBySql.Append("[TID] desc");
            }
            // The statement becomes "select * from (select ROW_NUMBER() OVER(order by ...) as
            // ___rn,* from ... ) as a", numbering the filtered rows in sort order starting at 1.
            GetRecordSql.Insert(0, string.Format("select * from (select ROW_NUMBER() OVER(order by {0}) as ___rn,", OrderBySql));

            // The page window is zero-based. For pPageSize 10 and pCurrentPageIndex 2, it keeps
            // ___rn > 20 and <= 30, which are rows 21 to 30.
            GetRecordSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", (pPageSize * pCurrentPageIndex), (pPageSize * (pCurrentPageIndex + 1)));
               
            PagedQueryResult<TS18_01_Person_HelpInfo> oPagedInstances = new PagedQueryResult<TS18_01_Person_HelpInfo>();

            List<TS18_01_Person_HelpInfo> Instances = new List<TS18_01_Person_HelpInfo>();
             
            using (SqlDataReader sdr = SQLHelper.ExecuteReader(GetRecordSql.ToString()))
            {
                while (sdr.Read())
                {
                    TS18_01_Person_HelpInfo TS18_01_Person_HelpInfo;
                    Load(sdr,out TS18_01_Person_HelpInfo);
                    Instances.Add(TS18_01_Person_HelpInfo);
                }
            }

            oPagedInstances.Entities = Instances.ToArray();
            
            // The count runs as a separate query after the rows are read, so RowCount reflects the
            // table at that moment.
            var count1 = Convert.ToInt32(SQLHelper.ExecuteScalar(GetCountSql.ToString()));
            oPagedInstances.RowCount = count1;

            int TotalPageCount = 0;

            // The page count rounds up. For 25 rows and a page size of 10, DivRem gives 2 with
            // remainder 5, so PageCount becomes 3. A pPageSize of 0 makes DivRem throw
            // DivideByZeroException.
            oPagedInstances.PageCount = Math.DivRem(count1, pPageSize, out TotalPageCount);
            if (TotalPageCount > 0)
            {
                oPagedInstances.PageCount++;
            }
            
            return oPagedInstances;
        }
        
        /// <summary>
        /// 根据实体查询
		/// <param name="pQueryEntity">实体的属性作为查询字段值</param>
		/// <param name="pOrderBys">OrderBy数组对象</param>
        /// </summary>
        public TS18_01_Person_HelpInfo[] QueryByEntity(TS18_01_Person_HelpInfo pQueryEntity, OrderBy[] pOrderBys)
        {			
            // Every non-null property of the entity becomes an equality condition, and the deleted
            // and school filters of Query still apply.
            var oWhereConditions = GetWhereConditionByEntity(pQueryEntity);
            
			return Query(oWhereConditions, pOrderBys);
        }

        /// <summary>
        /// 根据实体分页查询。时间：2014-8-6
        /// </summary>
        /// <param name="pQueryEntity">实体的属性作为查询字段值</param>
        /// <param name="pOrderBys">排序</param>
        /// <param name="pPageSize">每页记录数</param>
        /// <param name="pCurrentPageIndex">当前页索引</param>
        /// <returns>PagedQueryResult</returns>
		public PagedQueryResult<TS18_01_Person_HelpInfo> PagedQueryByEntity(TS18_01_Person_HelpInfo pQueryEntity, 
			OrderBy[] pOrderBys,
			int pPageSize,
			int pCurrentPageIndex)
        {
            // Same conversion as QueryByEntity, but the conditions go to PagedQuery, which joins
            // each one with "and".
            var oWhereConditions = GetWhereConditionByEntity(pQueryEntity);

            return PagedQuery(oWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 根据实体返回查询条件
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <returns>IWhereCondition[]</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS18_01_Person_HelpInfo pQueryEntity)
        {
        	// SchoolID and IsDelete are never turned into conditions, because the queries already
        	// filter on the current school and on IsDelete=0. An entity with no other property set
        	// yields an empty array.
        	List<EqualsCondition> oList = new List<EqualsCondition>();
			if(pQueryEntity.TID != null)
			{
				oList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
			if(pQueryEntity.CreateDateTime != null)
			{
				oList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			if(pQueryEntity.CreatePersonID != null)
			{
				oList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			if(pQueryEntity.LastUpdateDateTime != null)
			{
				oList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			if(pQueryEntity.LastUpdatePersonID != null)
			{
				oList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			if(pQueryEntity.HelpID != null)
			{
				oList.Add(new EqualsCondition() { FieldName = "HelpID", Value = pQueryEntity.HelpID });
			}
			if(pQueryEntity.OpenID != null)
			{
				oList.Add(new EqualsCondition() { FieldName = "OpenID", Value = pQueryEntity.OpenID });
			}
			if(pQueryEntity.PhoneNo != null)
			{
				oList.Add(new EqualsCondition() { FieldName = "PhoneNo", Value = pQueryEntity.PhoneNo });
			}
			if(pQueryEntity.WeName != null)
			{
				oList.Add(new EqualsCondition() { FieldName = "WeName", Value = pQueryEntity.WeName });
			}
			if(pQueryEntity.WeImgUrl != null)
			{
				oList.Add(new EqualsCondition() { FieldName = "WeImgUrl", Value = pQueryEntity.WeImgUrl });
			}
			if(pQueryEntity.PersonID != null)
			{
				oList.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID });
			}			
			
			return oList.ToArray();
        }


		/// <summary>
        /// 把Read方法读入的SqlDataReader对象中的数据赋值给一个新的<see cref="TS18_01_Person_HelpInfo"/>实体。
        /// </summary>
        /// <param name="pReader">从数据库读取的IDataReader接口实例</param>
        /// <param name="pInstance">TS18_01_Person_HelpEntity实例</param>
        public static new void Load(IDataReader pReader,out TS18_01_Person_HelpInfo pInstance)
        {   
        	// A new instance is created for each row, and its PersistenceHandle is created and
        	// loaded before any field is copied.
        	pInstance = new TS18_01_Person_HelpInfo();
			pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
			pInstance.PersistenceHandle.Load();
         	
			// Each column is copied only when it is not DBNull, so a NULL column leaves the
			// property at its default. The casts require matching column types: IsDelete, for
			// example, must come back as int, or unboxing throws InvalidCastException. A missing
			// column makes the reader's indexer throw IndexOutOfRangeException.
			if (pReader["TID"] != DBNull.Value)
				pInstance.TID = (Guid?)pReader["TID"];
			if (pReader["SchoolID"] != DBNull.Value)
				pInstance.SchoolID = (string)pReader["SchoolID"];
			if (pReader["CreateDateTime"] != DBNull.Value)
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			if (pReader["CreatePersonID"] != DBNull.Value)
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			if (pReader["LastUpdateDateTime"] != DBNull.Value)
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			if (pReader["LastUpdatePersonID"] != DBNull.Value)
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			if (pReader["IsDelete"] != DBNull.Value)
				pInstance.IsDelete = (int?)pReader["IsDelete"];
			if (pReader["HelpID"] != DBNull.Value)
				pInstance.HelpID = (string)pReader["HelpID"];
			if (pReader["OpenID"] != DBNull.Value)
				pInstance.OpenID = (string)pReader["OpenID"];
			if (pReader["PhoneNo"] != DBNull.Value)
				pInstance.PhoneNo = (string)pReader["PhoneNo"];
			if (pReader["WeName"] != DBNull.Value)
				pInstance.WeName = (string)pReader["WeName"];
			if (pReader["WeImgUrl"] != DBNull.Value)
				pInstance.WeImgUrl = (string)pReader["WeImgUrl"];
			if (pReader["PersonID"] != DBNull.Value)
				pInstance.PersonID = (string)pReader["PersonID"];
		}            
    }
}
