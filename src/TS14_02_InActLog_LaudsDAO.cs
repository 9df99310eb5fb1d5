/*
 * Reads and writes rows of the TS14_02_InActLog_Lauds table. Every statement it sends either
 * writes or filters on the current user's SchoolID, taken from CurrentUserInfo on the base class.
 * Each write has an overload that takes an IDbTransaction: when that is non-null the SQL runs on
 * it as a SqlTransaction through SQLHelper, and otherwise SQLHelper runs the SQL on its own.
 * Deletes never remove rows; they set IsDelete=1 and stamp the update person and time, and
 * GetByID, GetAll(false), Query and PagedQuery skip rows with IsDelete=1. All readers turn rows
 * into entities through the static Load, and the entity-based queries first turn an example entity
 * into equality conditions with GetWhereConditionByEntity.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.DAL.Base;
using DALMERO.Utility;

#endregion

namespace DALMERO.DAL
{
    /// <summary>
    /// The explicit ICRUDable members take IDs as object and cast them to Guid? before calling the
    /// typed overloads, so any boxed value other than a Guid or null throws InvalidCastException.
    /// </summary>
    public class TS14_02_InActLog_LaudsDAO:BaseWSDAO,ICRUDable<TS14_02_InActLog_LaudsInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS14_02_InActLog_LaudsInfo>
    {
          #region Create
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="pUserInfo">用户信息</param>
        public TS14_02_InActLog_LaudsDAO(WSUserInfo pUserInfo):base(pUserInfo)
        {
        }
        /// <summary>
        /// 创建TS14_02_InActLog_Lauds
        /// </summary>
        /// <param name="pEntity">创建TS14_02_InActLog_Lauds的参数实例</param>
        public void Create(TS14_02_InActLog_LaudsInfo pEntity)
        {
          // A null transaction makes the two-argument overload run the insert through SQLHelper
          // without a transaction.
          Create(pEntity,null);
        }

        /// <summary>
        /// 创建TS14_02_InActLog_Lauds (提供事务支持)
        /// </summary>
        /// <param name="pEntity">创建TS14_02_InActLog_Lauds的参数实例</param>
        /// <param name="pTran">提供执行的事务</param>
        public void Create(TS14_02_InActLog_LaudsInfo pEntity, IDbTransaction pTran)
        {
            // The entity is checked before any audit field is touched, so a null argument changes
            // nothing and sends no SQL.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // Any SchoolID and audit values the caller set are overwritten here, so the row is
            // always stored under the current user's school and person.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // DateTime.Now is read twice, so CreateDateTime and LastUpdateDateTime can differ by a
            // few ticks on the new row.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // IsDelete=0 makes the new row visible to every read method that filters on
            // IsDelete=0.
            pEntity.IsDelete = 0;
            StringBuilder sql = new StringBuilder();
            sql.Append("insert into [TS14_02_InActLog_Lauds](");
            // TID is inserted as whatever pEntity.TID holds; this method does not assign one, so
            // the caller sets the key before calling Create.
            sql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[LogID],[OpenID],[PersonID],[WeName],[WeImgUrl],[LNum])");
            sql.Append(" values (");
            sql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@LogID,@OpenID,@PersonID,@WeName,@WeImgUrl,@LNum);");

						// The array order fixes the indices used below; adding a column means
						// changing the column list, the value list, this array and the index
						// assignments together.
						var parameters=new SqlParameter[]
						{
							new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
							new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
							new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
							new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
							new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
							new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
							new SqlParameter("@IsDelete", SqlDbType.Int,4),
							new SqlParameter("@LogID", SqlDbType.VarChar,50),
							new SqlParameter("@OpenID", SqlDbType.VarChar,150),
							new SqlParameter("@PersonID", SqlDbType.VarChar,150),
							new SqlParameter("@WeName", SqlDbType.VarChar,100),
							new SqlParameter("@WeImgUrl", SqlDbType.VarChar,250),
							new SqlParameter("@LNum", SqlDbType.Int,4)
						};
				// Index n here must match element n of the array above, for example index 12 is
				// @LNum.
				parameters[0].Value = pEntity.TID;
				parameters[1].Value = pEntity.SchoolID;
				parameters[2].Value = pEntity.CreateDateTime;
				parameters[3].Value = pEntity.CreatePersonID;
				parameters[4].Value = pEntity.LastUpdateDateTime;
				parameters[5].Value = pEntity.LastUpdatePersonID;
				parameters[6].Value = pEntity.IsDelete;
				parameters[7].Value = pEntity.LogID;
				parameters[8].Value = pEntity.OpenID;
				parameters[9].Value = pEntity.PersonID;
				parameters[10].Value = pEntity.WeName;
				parameters[11].Value = pEntity.WeImgUrl;
				parameters[12].Value = pEntity.LNum;
            if (pTran != null)
            {
                // The cast means the transaction must be a SqlTransaction; any other
                // IDbTransaction throws InvalidCastException before the insert runs.
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
        }
        #endregion

        #region GetByID
        /// <summary>
        /// 获取TS14_02_InActLog_Lauds
        /// </summary>
        public TS14_02_InActLog_LaudsInfo GetByID(Guid? pID)
        {
            // A null ID returns null at once without querying the database.
            if (!pID.HasValue)
            {
                return null;
            }
            // Nullable Guid formats as the standard hyphenated form, which is placed in quotes
            // directly in the SQL text.
            string strpID = pID.ToString();
            StringBuilder strSql = new StringBuilder();
            // Soft-deleted rows and rows of other schools are excluded, so GetByID returns null
            // for them just as for a missing ID.
            strSql.AppendFormat("select * from [TS14_02_InActLog_Lauds] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strpID, CurrentUserInfo.SchoolID);
            TS14_02_InActLog_LaudsInfo model = null;
            using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // The loop breaks after the first row, so at most one row is read even if several
                // rows share the TID.
                while (dr.Read())
                {
                    TS14_02_InActLog_LaudsDAO.Load(dr, out model);
                    break;
                }
            }
            // Stays null when the reader returned no row.
            return model;
        }

        /// <summary>
        /// A boxed Guid or null unboxes to Guid? here; any other argument type throws
        /// InvalidCastException.
        /// </summary>
        TS14_02_InActLog_LaudsInfo ICRUDable<TS14_02_InActLog_LaudsInfo>.GetByID(object pID )
        {	
            Guid? _pID=(Guid?)pID;
            return this.GetByID(_pID);
        }

        #endregion

		#region GetAll
        /// <summary>
        /// 获取TS14_02_InActLog_Lauds全部数据
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已经删除数据，true包含删除的数据，false不包含删除的数据</param>
        public TS14_02_InActLog_LaudsInfo[] GetAll(bool pIncludeDeleted)
        {
             StringBuilder strSql = new StringBuilder();
            // Even with deleted rows included, the result is still limited to the current user's
            // school; "1=1" only keeps both branches in the same shape.
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [TS14_02_InActLog_Lauds] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [TS14_02_InActLog_Lauds] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            // With no matching rows the list stays empty and an empty array is returned, never
            // null.
            List<TS14_02_InActLog_LaudsInfo> result=new List<TS14_02_InActLog_LaudsInfo>();
            using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {
                    TS14_02_InActLog_LaudsInfo _resultTemp;
                    TS14_02_InActLog_LaudsDAO.Load(dr, out _resultTemp);
                    result.Add(_resultTemp);
                }
            }
             return result.ToArray();
        }

         /// <summary>
         /// 获取TS14_02_InActLog_Lauds全部数据
         /// </summary>
         public TS14_02_InActLog_LaudsInfo[] GetAll()
        {
            // The parameterless overload leaves out soft-deleted rows.
            return this.GetAll(false);
         }

        #endregion
				
		#region Update
		/// <summary>
        /// 更新TS14_02_InActLog_Lauds (提供事务支持)
        /// </summary>
        /// <param name="pEntity">更新的实例</param>
        public void Update(TS14_02_InActLog_LaudsInfo pEntity, IDbTransaction pTran)
        {
            // As in Create, a null entity throws before any field is changed.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			// SchoolID is forced to the current school, so the WHERE below matches only that
			// school's rows; a TID that belongs to another school updates zero rows and raises no
			// error.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
		
			
            StringBuilder sql = new StringBuilder();
            sql.Append("update [TS14_02_InActLog_Lauds] set ");
   					// Only these columns are written; SchoolID, CreateDateTime, CreatePersonID and
   					// IsDelete are never changed by Update, so it cannot undelete a row.
   					sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[LogID]=@LogID,[OpenID]=@OpenID,[PersonID]=@PersonID,[WeName]=@WeName,[WeImgUrl]=@WeImgUrl,[LNum]=@LNum");
			sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The last two parameters feed the WHERE clause; the index assignments below follow
            // this exact order.
            var parameters=new SqlParameter[]
            {
                                    			new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
                    			new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
                    			new SqlParameter("@LogID", SqlDbType.VarChar,50),
                    			new SqlParameter("@OpenID", SqlDbType.VarChar,150),
                    			new SqlParameter("@PersonID", SqlDbType.VarChar,150),
                    			new SqlParameter("@WeName", SqlDbType.VarChar,100),
                    			new SqlParameter("@WeImgUrl", SqlDbType.VarChar,250),
                    			new SqlParameter("@LNum", SqlDbType.Int,4),
                			new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
                			new SqlParameter("@SchoolID", SqlDbType.VarChar,50)
            };
						parameters[0].Value = pEntity.LastUpdateDateTime;
			            parameters[1].Value = pEntity.LastUpdatePersonID;
			            parameters[2].Value = pEntity.LogID;
			            parameters[3].Value = pEntity.OpenID;
			            parameters[4].Value = pEntity.PersonID;
			            parameters[5].Value = pEntity.WeName;
			            parameters[6].Value = pEntity.WeImgUrl;
			            parameters[7].Value = pEntity.LNum;
						parameters[8].Value = pEntity.TID;
						parameters[9].Value = pEntity.SchoolID;		
            // A non-null transaction is cast to SqlTransaction, as in Create.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery( (SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }

        }

        /// <summary>
        /// 更新TS14_02_InActLog_Lauds
        /// </summary>
        /// <param name="pEntity">更新的实体</param>
        public void Update(TS14_02_InActLog_LaudsInfo pEntity)
        {
            // Runs the update without a transaction.
            this.Update(pEntity,null);
        }

        /// <summary>
        /// 更新TS14_02_InActLog_Lauds 只更新非空字段 (提供事务支持)
        /// </summary>
        /// <param name="pEntity">更新的实例</param>
        /// <param name="pTran">提供执行的事务</param>
        public void UpdateNotNull(TS14_02_InActLog_LaudsInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
               throw new ArgumentNullException("pEntity");
            }
			// The audit fields are refreshed first, so the checks below see these new values
			// rather than the caller's.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			        // The parameter list grows with the SET clause, one entry per non-null
			        // property.
			        List<SqlParameter> parameters=new List<SqlParameter>();

            // hasField records whether any SET assignment was appended; when none was, the method
            // returns without sending SQL.
            bool hasField = false;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS14_02_InActLog_Lauds] set ");
    
    					// This check sees the DateTime.Now assigned above, so the update time is
    					// written whenever this branch is reached with that value set.
    					if (pEntity.LastUpdateDateTime !=null)
					{
						strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
						SqlParameter param = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
            			param.Value = pEntity.LastUpdateDateTime;
						parameters.Add(param);
						hasField = true;
					}

    					// Each block below follows one pattern: a non-null property appends
    					// "[Col]=@Col," and its parameter, while a null property leaves that
    					// column as it is in the database, so this method cannot set a column to
    					// NULL.
    					if (pEntity.LastUpdatePersonID !=null)
					{
						strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
						SqlParameter param = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
            			param.Value = pEntity.LastUpdatePersonID;
						parameters.Add(param);
						hasField = true;
					}

    					// A null LogID leaves the stored LogID unchanged.
    					if (pEntity.LogID !=null)
					{
						strSql.Append("[LogID]=@LogID,");
						SqlParameter param = new SqlParameter("@LogID", SqlDbType.VarChar,50);
            			param.Value = pEntity.LogID;
						parameters.Add(param);
						hasField = true;
					}

    					// A null OpenID leaves the stored OpenID unchanged.
    					if (pEntity.OpenID !=null)
					{
						strSql.Append("[OpenID]=@OpenID,");
						SqlParameter param = new SqlParameter("@OpenID", SqlDbType.VarChar,150);
            			param.Value = pEntity.OpenID;
						parameters.Add(param);
						hasField = true;
					}

    					// A null PersonID leaves the stored PersonID unchanged.
    					if (pEntity.PersonID !=null)
					{
						strSql.Append("[PersonID]=@PersonID,");
						SqlParameter param = new SqlParameter("@PersonID", SqlDbType.VarChar,150);
            			param.Value = pEntity.PersonID;
						parameters.Add(param);
						hasField = true;
					}

    					// A null WeName leaves the stored WeName unchanged.
    					if (pEntity.WeName !=null)
					{
						strSql.Append("[WeName]=@WeName,");
						SqlParameter param = new SqlParameter("@WeName", SqlDbType.VarChar,100);
            			param.Value = pEntity.WeName;
						parameters.Add(param);
						hasField = true;
					}

    					// A null WeImgUrl leaves the stored WeImgUrl unchanged.
    					if (pEntity.WeImgUrl !=null)
					{
						strSql.Append("[WeImgUrl]=@WeImgUrl,");
						SqlParameter param = new SqlParameter("@WeImgUrl", SqlDbType.VarChar,250);
            			param.Value = pEntity.WeImgUrl;
						parameters.Add(param);
						hasField = true;
					}

    					// A null LNum leaves the stored LNum unchanged.
    					if (pEntity.LNum !=null)
					{
						strSql.Append("[LNum]=@LNum,");
						SqlParameter param = new SqlParameter("@LNum", SqlDbType.Int,4);
            			param.Value = pEntity.LNum;
						parameters.Add(param);
						hasField = true;
					}

							// With no column to set, the method returns and the database is not
							// touched.
							if (!hasField)
            {
                return;
            }
					        // Drops the trailing comma of the last assignment, so "set
					        // [LastUpdateDateTime]=@LastUpdateDateTime,[LNum]=@LNum," becomes a
					        // valid SET list before the WHERE is added.
					        strSql.Remove(strSql.Length - 1, 1);
        	        			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// The key parameters are added after the SET parameters; SqlClient binds parameters by
			// name, so their position in the list does not matter.
			SqlParameter tpram = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            tpram.Value = pEntity.TID;
            parameters.Add(tpram);
			SqlParameter spram = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
            // Uses CurrentUserInfo.SchoolID directly, the same value just assigned to
            // pEntity.SchoolID.
            spram.Value = CurrentUserInfo.SchoolID;
            parameters.Add(spram);
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters.ToArray());
            }
        }

        /// <summary>
        /// 更新TS14_02_InActLog_Lauds 只更新非空字段
        /// </summary>
        /// <param name="pEntity">实体</param>
        public void UpdateNotNull(TS14_02_InActLog_LaudsInfo pEntity)
        {
            // Runs the partial update without a transaction.
            this.UpdateNotNull(pEntity,null);
        }
		#endregion
				
		#region Delete
        /// <summary>
        /// 删除TS14_02_InActLog_Lauds（实体类型）
        /// </summary>
        /// <param name="pEntity">删除的实体对象</param>
        public void Delete(TS14_02_InActLog_LaudsInfo pEntity)
        {
             // Soft-deletes without a transaction.
             Delete(pEntity, null);
        }

        /// <summary>
        /// 删除TS14_02_InActLog_Lauds
        /// </summary>
        /// <param name="pEntity">删除的实体对象</param>
        /// <param name="pTran">提供执行的事务</param>
        public void Delete(TS14_02_InActLog_LaudsInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // A null TID throws here, unlike the Guid? overload, which treats a null ID as a
            // no-op.
            if (pEntity.TID==null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // Hands the TID to the ID-based overload, which does the soft delete.
            this.Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// 删除TS14_02_InActLog_Lauds（标识类型）
        /// </summary>
        /// <param name="pID">删除的标识</param>
        /// <param name="pTran">提供执行的事务</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null ID sends no SQL and raises no error.
            if (pID == null)
            {
                return;
            }
            StringBuilder sql = new StringBuilder();
            // getdate() stamps the row with the database server's clock, while Create and Update
            // use the application's DateTime.Now.
            sql.AppendFormat("update [TS14_02_InActLog_Lauds] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The person and school come from the current user; only the TID comes from the
            // caller.
            var parameters = new SqlParameter[]
            {
                new SqlParameter
                {
                    ParameterName = "@LastUpdatePersonID",
                    SqlDbType = SqlDbType.NVarChar,
                    Size = 50,
                    Value = CurrentUserInfo.PersonID
                },
                new SqlParameter 
                {
                	ParameterName = "@SchoolID",
                	SqlDbType = SqlDbType.VarChar ,
                	Size =50 ,
                	Value =CurrentUserInfo.SchoolID
                },
                new SqlParameter 
                {
                	ParameterName = "@TID",
                	SqlDbType = SqlDbType.UniqueIdentifier ,
                	Size =16 ,
                	Value =pID
                }
            };
            // A non-null transaction must be a SqlTransaction, as in the other writes.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
        }

        /// <summary>
        /// Casts the object key to Guid? and delegates, so a null key does nothing.
        /// </summary>
        void ICRUDable<TS14_02_InActLog_LaudsInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? _pID=(Guid?)pID;
            this.Delete(_pID,pTran);
        }
        
		#endregion

        #region 批量删除
        /// <summary>
        /// 批量删除TS14_02_InActLog_Lauds（根据实体）
        /// </summary>
        /// <param name="pTran">提供执行的事务</param>
        /// <param name="pEntities">删除的实体对象数组</param>
        public void Delete(TS14_02_InActLog_LaudsInfo[] pEntities, IDbTransaction pTran)
        {
             // pEntities itself must not be null, since reading Length on a null array throws
             // NullReferenceException.
             Guid?[] pIDs = new Guid?[pEntities.Length];
             for (int i = 0; i < pEntities.Length; i++)
             {
                 // A null element throws before any SQL runs, so no row of the batch is deleted;
                 // elements whose TID is null are passed on unchanged.
                 if (pEntities[i] == null)
                 {
                     throw new ArgumentNullException("pEntity");
                 }
                 pIDs[i] = pEntities[i].TID;
             }
             // All collected IDs are handed to the ID-array overload, which marks them in a single
             // statement.
             this.Delete(pIDs, pTran);
        }

        /// <summary>
        /// 批量删除TS14_02_InActLog_Lauds（根据实体）
        /// </summary>
        /// <param name="pEntities">删除的实体对象数组</param>
         public void Delete(TS14_02_InActLog_LaudsInfo[] pEntities)     
        {
            // Runs the batch delete without a transaction.
            this.Delete(pEntities, null);
         }

        /// <summary>
        /// 批量删除TS14_02_InActLog_Lauds（根据标识类型）
        /// </summary>
        /// <param name="pIDs">删除的实体对象标识数组</param>
        public void Delete(Guid?[] pIDs)
        {
            // Runs the ID-based batch delete without a transaction.
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// 批量删除TS14_02_InActLog_Lauds（根据标识类型）
        /// </summary>
        /// <param name="pTran">提供执行的事务</param>
        /// <param name="pIDs">删除的实体对象标识数组</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // Null or empty input returns early; this also keeps the Substring below from being
            // asked for length -1 on an empty list.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            StringBuilder sIDs = new StringBuilder();
            // Each ID is written in quotes followed by a comma, so two IDs produce "'A','B',"; the
            // Substring below cuts the final comma to give "'A','B'".
            foreach (var option in pIDs)
            {
               sIDs.AppendFormat("'{0}',",option.ToString());
            }
            StringBuilder sql = new StringBuilder();
            // One UPDATE marks every listed TID in the current school as deleted; IDs that match
            // no row of that school are ignored.
            sql.Append("update [TS14_02_InActLog_Lauds] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in ("+sIDs.ToString().Substring(0, sIDs.ToString().Length - 1)+") and [SchoolID]=@SchoolID;");
            var parameters = new SqlParameter[]
            {
                new SqlParameter
                {
                    ParameterName = "@LastUpdatePersonID",
                    SqlDbType = SqlDbType.NVarChar,
                    Size = 50,
                    Value = CurrentUserInfo.PersonID
                },
                new SqlParameter 
                {
                	ParameterName = "@SchoolID",
                	SqlDbType = SqlDbType.VarChar ,
                	Size =50 ,
                	Value =CurrentUserInfo.SchoolID
                }
            };
            // A non-null transaction is cast to SqlTransaction, as in the single delete.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(),parameters);
            }
            else
            {
                  SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(),parameters);
            }
        }

        void ICRUDable<TS14_02_InActLog_LaudsInfo>.Delete(object [] pIDs, IDbTransaction pTran )
        {
            // Enumerable.Cast unboxes each element to Guid?; a null becomes a null ID and any
            // non-Guid element throws InvalidCastException when the array is built.
            Guid?[] _pIDs=pIDs.Cast<Guid?>().ToArray();
             this.Delete(_pIDs, pTran);
        }

        void ICRUDable<TS14_02_InActLog_LaudsInfo>.Delete(object [] pIDs )
        {
             // Same cast as above, then runs the batch delete without a transaction.
             Guid?[] _pIDs=pIDs.Cast<Guid?>().ToArray();
             this.Delete(_pIDs, null);
        }

        #endregion

		#region Query

        /// <summary>
        /// 按照条件进行查询
        /// </summary>
        /// <param name="pWhereConditions">查询条件数组</param>
        /// <param name="pOrderBys">排序规则数组</param>
        /// <returns>符合条件的实体对象集合</returns>
        public TS14_02_InActLog_LaudsInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder sql = new StringBuilder();
            // The base filter already excludes deleted rows and other schools; the caller's
            // conditions cannot widen it.
            sql.AppendFormat("select * from [TS14_02_InActLog_Lauds] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            // The fragments from SQLUtil are appended directly after the SchoolID filter, with no
            // separator added here.
            sql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
             List<TS14_02_InActLog_LaudsInfo> result = new List<TS14_02_InActLog_LaudsInfo>();
             using (SqlDataReader dr = SQLHelper.ExecuteReader(sql.ToString()))
             {
                 while (dr.Read())
                 {
                     TS14_02_InActLog_LaudsInfo _modelTemp;
                     TS14_02_InActLog_LaudsDAO.Load(dr, out _modelTemp);
                     result.Add(_modelTemp);
                 }
             }
             // Returns an empty array, not null, when nothing matches.
             return result.ToArray();
        }

        /// <summary>
        /// 按照条件查询(返回分页数据)
        /// </summary>
        /// <param name="pWhereConditions">查询条件数组</param>
        /// <param name="pOrderBys">排序规则数组</param>
        /// <param name="pPageSize">每页记录数</param>
        /// <param name="pCurrentPageIndex">当前页索引</param>
        /// <returns>符合条件的分页数据</returns>
        public PagedQueryResult<TS14_02_InActLog_LaudsInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder sqlOrigin = new StringBuilder();
            StringBuilder sqlCount = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();
            // ##ORDERBY## is a placeholder filled in once the sort is known; the inner query
            // numbers the filtered rows as ___rn, and the outer query picks one page of them.
            sqlOrigin.AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [TS14_02_InActLog_Lauds]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            // The count query uses the same base filter and, through the loop below, the same
            // conditions, so RowCount matches the paged set.
            sqlCount.AppendFormat("select count(1) from [TS14_02_InActLog_Lauds]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                // Each condition is added to both queries with " and ", keeping the page and the
                // count in step.
                foreach (var item in pWhereConditions)
                {
                    sqlOrigin.AppendFormat(" and {0}", item.GetExpression());
                    sqlCount.AppendFormat(" and {0}", item.GetExpression());
                }
            }
            if (pOrderBys != null&&pOrderBys.Length>0)
            {
                foreach (var order in pOrderBys)
                {
                    // Field names are bracketed with any "]" doubled, so a name "a]b" becomes
                    // "[a]]b]"; any direction other than Asc becomes desc.
                    sbOrder.AppendFormat("[{0}] {1},", (order.FieldName ?? string.Empty).Replace("]", "]]"), order.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Removes the comma after the last sort item.
                sbOrder.Remove(sbOrder.Length - 1, 1);
            }
            else
            {
                // Without sort rules the rows are numbered by TID descending, because row_number()
                // needs an ORDER BY.
                sbOrder.AppendFormat("[TID] desc");
            }
            sqlOrigin.Replace("##ORDERBY##", sbOrder.ToString());
            // The page index starts at zero: page size 10 with index 2 selects ___rn 21 to 30.
            sqlOrigin.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex+1));
            //分配结果
            PagedQueryResult<TS14_02_InActLog_LaudsInfo> result = new PagedQueryResult<TS14_02_InActLog_LaudsInfo>();
            List<TS14_02_InActLog_LaudsInfo> list = new List<TS14_02_InActLog_LaudsInfo>();
            // Runs the page query first; the count query below is a separate round trip.
            using (SqlDataReader dr = SQLHelper.ExecuteReader(sqlOrigin.ToString()))
            {
                while (dr.Read())
                {
                    TS14_02_InActLog_LaudsInfo _modelTemp;
                    TS14_02_InActLog_LaudsDAO.Load(dr, out _modelTemp);
                    list.Add(_modelTemp);
                }
            }
            // An empty page gives an empty array.
            result.Entities = list.ToArray();
            //计算行数
            int _rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(sqlCount.ToString()));
            result.RowCount = _rowCount;
            //计算页数
            int temp = 0;
            // Rounds up: 25 rows at page size 10 gives quotient 2 with remainder 5, so PageCount
            // becomes 3. A page size of 0 makes DivRem throw DivideByZeroException, after both
            // queries have already run.
            result.PageCount = Math.DivRem(_rowCount, pPageSize, out temp);
            if (temp > 0)
            {
                result.PageCount++;
            }

            return result;
        }
        /// <summary>
        /// 按照条件查询(返回不分页数据)
        /// </summary>
        /// <param name="pQueryEntity">实例条件</param>
        /// <param name="pOrderBys">排序规则</param>
        /// <returns>符合条件的数据</returns>
        public TS14_02_InActLog_LaudsInfo[] QueryByEntity(TS14_02_InActLog_LaudsInfo pQueryEntity, OrderBy[] pOrderBys)
        {
             // A null query entity makes GetWhereConditionByEntity throw NullReferenceException;
             // an entity with every field null gives no conditions, so only the base filter
             // applies.
             IWhereCondition [] whereConditions=GetWhereConditionByEntity(pQueryEntity);
             return this.Query(whereConditions,pOrderBys);
        }
        /// <summary>
        /// 按照条件查询(返回分页数据)
        /// </summary>
        /// <param name="pQueryEntity">实例条件</param>
        /// <param name="pOrderBys">排序规则</param>
        /// <param name="pPageSize">每页记录数</param>
        /// <param name="pCurrentPageIndex">当前页索引</param>
        /// <returns>符合条件的数据</returns>
        public PagedQueryResult<TS14_02_InActLog_LaudsInfo> PagedQueryByEntity(TS14_02_InActLog_LaudsInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion as QueryByEntity, then pages the result through PagedQuery.
            IWhereCondition [] whereConditions=GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(whereConditions,pOrderBys,pPageSize,pCurrentPageIndex);
        }
        /// <summary>
        /// 从实例条件到查询条件转化
        /// <param name="pQueryEntity">查询实体</param>
        /// </summary>
        public static IWhereCondition [] GetWhereConditionByEntity(TS14_02_InActLog_LaudsInfo pQueryEntity)
        {
            // SchoolID and IsDelete are never turned into conditions because Query and PagedQuery
            // add those filters themselves; each other non-null property becomes one equality
            // condition.
            List<EqualsCondition> whereConditions = new List<EqualsCondition>();
				if (pQueryEntity.TID != null)
				{
				   // The conditions follow property order, so the caller's example entity decides
				   // which columns are matched.
				   whereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
				}
				if (pQueryEntity.CreateDateTime != null)
				{
				   whereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
				}
				if (pQueryEntity.CreatePersonID != null)
				{
				   whereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
				}
				if (pQueryEntity.LastUpdateDateTime != null)
				{
				   whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
				}
				if (pQueryEntity.LastUpdatePersonID != null)
				{
				   whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
				}
				if (pQueryEntity.LogID != null)
				{
				   whereConditions.Add(new EqualsCondition() { FieldName = "LogID", Value = pQueryEntity.LogID });
				}
				if (pQueryEntity.OpenID != null)
				{
				   whereConditions.Add(new EqualsCondition() { FieldName = "OpenID", Value = pQueryEntity.OpenID });
				}
				if (pQueryEntity.PersonID != null)
				{
				   whereConditions.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID });
				}
				if (pQueryEntity.WeName != null)
				{
				   whereConditions.Add(new EqualsCondition() { FieldName = "WeName", Value = pQueryEntity.WeName });
				}
				if (pQueryEntity.WeImgUrl != null)
				{
				   whereConditions.Add(new EqualsCondition() { FieldName = "WeImgUrl", Value = pQueryEntity.WeImgUrl });
				}
				if (pQueryEntity.LNum != null)
				{
				   whereConditions.Add(new EqualsCondition() { FieldName = "LNum", Value = pQueryEntity.LNum });
				}
            // Returns an empty array rather than null when no property is set.
            return whereConditions.ToArray();
        }

        /// <summary>
        /// 加载实例
        /// </summary>
        /// <param name="pReader">数据来源</param>
        /// <param name="pInstance">外部实例</param>
        public static void Load(IDataReader pReader, out TS14_02_InActLog_LaudsInfo pInstance)
        {
            // Builds a new instance for the reader's current row; the caller must have called
            // Read() and got true before calling Load. A new PersistenceHandle is attached and its
            // Load() called before any column is copied.
            pInstance = new TS14_02_InActLog_LaudsInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            pInstance.PersistenceHandle.Load();
            
					// Columns are read by name, so the query must return every column read here;
					// select * in this class supplies them.
					if (pReader["TID"] != DBNull.Value)
					{
                        // A DBNull column leaves the property at its default; a non-null value
                        // whose type differs from the cast target throws InvalidCastException.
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
                        // IsDelete is read as int?, so the stored column must come back as a
                        // 32-bit integer.
                        pInstance.IsDelete = (int?)pReader["IsDelete"];
					}
				
					if (pReader["LogID"] != DBNull.Value)
					{
                        pInstance.LogID = (string)pReader["LogID"];
					}
				
					if (pReader["OpenID"] != DBNull.Value)
					{
                        pInstance.OpenID = (string)pReader["OpenID"];
					}
				
					if (pReader["PersonID"] != DBNull.Value)
					{
                        pInstance.PersonID = (string)pReader["PersonID"];
					}
				
					if (pReader["WeName"] != DBNull.Value)
					{
                        pInstance.WeName = (string)pReader["WeName"];
					}
				
					if (pReader["WeImgUrl"] != DBNull.Value)
					{
                        pInstance.WeImgUrl = (string)pReader["WeImgUrl"];
					}
				
					if (pReader["LNum"] != DBNull.Value)
					{
                        // LNum is likewise read as int?, matching the Int parameter used when
                        // writing it.
                        pInstance.LNum = (int?)pReader["LNum"];
					}
				
        }
        #endregion
    }
}
