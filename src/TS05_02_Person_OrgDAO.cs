/*
 * Keeps the rows of the TS05_02_Person_Org table for the current user's school. Every statement
 * issued here filters on, or writes, the SchoolID of CurrentUserInfo cast to BasicUserInfo, so
 * that cast must succeed. Writes stamp the audit columns from the same user. Deletes only set
 * IsDelete to 1, and every read except GetAll(true) skips those rows. Each write takes an optional
 * IDbTransaction, which is cast to SqlTransaction and used when it is not null; otherwise the
 * statement runs on its own. Reads map each record through Load, and the by-entity queries turn
 * non-null entity fields into equality conditions before delegating.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using DALMERO.Utility;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
    /// <summary>
    /// 数据访问类:TS05_02_Person_OrgDAO
    /// 对象名称:技术信息注册 负责人 
    /// </summary>
    public class TS05_02_Person_OrgDAO : BaseWSDAO, ICRUDable<TS05_02_Person_OrgInfo>, IQueryable<TS05_02_Person_OrgInfo>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pUserInfo">当前操作用户</param>
        public TS05_02_Person_OrgDAO(WSUserInfo pUserInfo) : base(pUserInfo) {
        }

        #region Insert method 
        /// <summary>
        /// 保存一个新建的TS05_02_Person_OrgInfo类型的对象到DB中
        /// </summary>
        /// <param name="pEntity">业务实体</param>
        public void Create(TS05_02_Person_OrgInfo pEntity) {
            // With no transaction the statement runs on its own through the other overload.
            Create(pEntity, null);
        }	

        /// <summary>
        /// 保存一个新建的TS05_02_Person_OrgInfo类型的对象到DB中
        /// </summary>
        /// <param name="pEntity">业务实体</param>
        /// <param name="pTran">如果有负责执行本方法内对数据库操作的事务</param>
        public void Create(TS05_02_Person_OrgInfo pEntity,IDbTransaction pTran) {
            // The check comes before any field is stamped, so a null argument leaves nothing
            // half-assigned.
            if(pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            //执行保存操作
            #region CreateDateTime assignment code
            pEntity.SchoolID = ((BasicUserInfo)this.CurrentUserInfo).SchoolID;
			#endregion

            #region /*--设置Create信息--*/
            // Any audit values the caller set are overwritten here. CreateDateTime and
            // LastUpdateDateTime come from two separate DateTime.Now calls, so they can differ by
            // a few ticks. IsDelete 0 makes the new row visible to the reads that filter on
            // IsDelete=0.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = ((BasicUserInfo)this.CurrentUserInfo).PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = ((BasicUserInfo)this.CurrentUserInfo).PersonID;
            pEntity.IsDelete = 0;
            #endregion

		
			// TID is inserted exactly as the caller set it, because nothing here generates a key,
			// so pEntity.TID must be filled before Create is called.
			StringBuilder cmdText = new StringBuilder();
		    
			cmdText.Append("insert into [TS05_02_Person_Org](");
			cmdText.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[OrgID],[PersonID],[OldOrgID],[OldPositionID])");
		    cmdText.Append(" values (");
			cmdText.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@OrgID,@PersonID,@OldOrgID,@OldPositionID);");
		

            // The index assignments below depend on this order: index 0 is @TID and index 10 is
            // @OldPositionID. A column added to the insert needs a parameter here and a matching
            // index below.
            SqlParameter[] paras = new SqlParameter[] { 
						new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
                        new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
                        new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
                        new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
                        new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
                        new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
                        new SqlParameter("@IsDelete",SqlDbType.Int,4),
                        new SqlParameter("@OrgID",SqlDbType.VarChar,50),
                        new SqlParameter("@PersonID",SqlDbType.VarChar,50),
                        new SqlParameter("@OldOrgID",SqlDbType.VarChar,50),
                        new SqlParameter("@OldPositionID",SqlDbType.VarChar,50)	};
			paras[0].Value = pEntity.TID;
            paras[1].Value = pEntity.SchoolID;
            paras[2].Value = pEntity.CreateDateTime;
            paras[3].Value = pEntity.CreatePersonID;
            paras[4].Value = pEntity.LastUpdateDateTime;
            paras[5].Value = pEntity.LastUpdatePersonID;
            paras[6].Value = pEntity.IsDelete;
            paras[7].Value = pEntity.OrgID;
            paras[8].Value = pEntity.PersonID;
            paras[9].Value = pEntity.OldOrgID;
            paras[10].Value = pEntity.OldPositionID;
			
            // A non-null pTran is cast to SqlTransaction, so it must really be a SqlTransaction or
            // the cast throws InvalidCastException.
            if(pTran != null) 
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, cmdText.ToString(), paras);
            }
            else
            {
            SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(),paras);
            }
        }
        #endregion Insert method 

        #region Get method

        /// <summary>
        /// 更具主键获取实体。
        /// </summary>
        /// <param name="pID">主键</param>
        public TS05_02_Person_OrgInfo GetByID(Guid? pID)
        {		
            // A null key returns null without touching the database.
            if(pID == null) {
                return null;
            }
            // The key and the SchoolID are placed between quotes inside the SQL text instead of
            // being passed as parameters.
            object cid =pID.ToString();
            StringBuilder cmdText = new StringBuilder();
            cmdText.AppendFormat("select * from [TS05_02_Person_Org] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", cid,((BasicUserInfo)CurrentUserInfo).SchoolID );
                                

            // Only the first row is mapped, and the loop breaks after it. When no row matches,
            // including when the row was soft-deleted or belongs to another school, the method
            // returns null.
            TS05_02_Person_OrgInfo instance = null;
            using(SqlDataReader reader = SQLHelper.ExecuteReader(cmdText.ToString())) {
                while(reader.Read()) {
                    Load(reader,out instance);
                    break;
                }
            }
            return instance;
        }

        /// <summary>
        /// 更具主键获取实体。
        /// </summary>
        /// <param name="pID">主键</param>
        TS05_02_Person_OrgInfo ICRUDable<TS05_02_Person_OrgInfo>.GetByID(object pID)
        {		
            // A boxed Guid or a null unboxes to Guid?. Any other type throws InvalidCastException.
            return GetByID((Guid?)pID);
        }

        /// <summary>
        /// 获取所有的实体对象。
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已经删除了的对象</param>
        public TS05_02_Person_OrgInfo[] GetAll(bool pIncludeDeleted) {
            StringBuilder cmdText = new StringBuilder();
            // Including deleted rows only drops the IsDelete filter, and the "1=1" keeps both
            // texts the same shape. Rows are still limited to the current school.
            if(pIncludeDeleted)
            {
                cmdText.AppendFormat("select * from [TS05_02_Person_Org] where 1=1  and SchoolID='{0}'",((BasicUserInfo)CurrentUserInfo).SchoolID );
            }
            else
            {
                cmdText.AppendFormat("select * from [TS05_02_Person_Org] where IsDelete=0  and SchoolID='{0}'",((BasicUserInfo)CurrentUserInfo).SchoolID );
            }

            // No matching rows gives an empty array, not null.
            List<TS05_02_Person_OrgInfo> instances = new List<TS05_02_Person_OrgInfo>();
            using(SqlDataReader reader = SQLHelper.ExecuteReader(cmdText.ToString())) {
                while(reader.Read()) {
                    TS05_02_Person_OrgInfo instance;
                    Load(reader,out instance);
                    instances.Add(instance);
                }
            }

            return instances.ToArray();
        }

        /// <summary>
        /// 获取所有的实体对象。
        /// </summary>
        public TS05_02_Person_OrgInfo[] GetAll() {
            // The parameterless form excludes soft-deleted rows.
            return GetAll(false);
        }
        
        #endregion Get method

        #region Update method 

        /// <summary>
        /// 更新一个TS05_02_Person_OrgInfo类型的对象
        /// </summary>
        /// <param name="pEntity">业务实体</param>
        /// <param name="pTran">SqlTransaction对象</param>
        public void Update(TS05_02_Person_OrgInfo pEntity,IDbTransaction pTran) {
            // This is the same null guard as Create, and it runs before any stamping.
            if(pEntity == null) {
                throw new ArgumentNullException("pEntity");
            }

			#region UpdateDateTime assignment code
            // SchoolID is replaced with the user's school, and the WHERE clause uses it. A TID
            // belonging to another school therefore matches no row, and nothing changes.
            pEntity.SchoolID = ((BasicUserInfo)CurrentUserInfo).SchoolID;
            #endregion
            #region /*--设置Update信息--*/
            // These two values are written below. The Create audit columns and IsDelete are not in
            // the SET list, so an update never changes them.
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = ((BasicUserInfo)CurrentUserInfo).PersonID;
            #endregion
		
			StringBuilder cmdText = new StringBuilder();
		    
			cmdText.Append("update [TS05_02_Person_Org] set ");
			
			// Unlike UpdateNotNull, every listed column takes the entity's current value whether
			// or not it is set.
			cmdText.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[OrgID]=@OrgID,[PersonID]=@PersonID,[OldOrgID]=@OldOrgID,[OldPositionID]=@OldPositionID");
		    cmdText.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			

            // The key parameters come last here, so @TID is index 6 and @SchoolID is index 7 in
            // the assignments below.
            SqlParameter[] paras = new SqlParameter[] { 
						new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
                        new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
                        new SqlParameter("@OrgID",SqlDbType.VarChar,50),
                        new SqlParameter("@PersonID",SqlDbType.VarChar,50),
                        new SqlParameter("@OldOrgID",SqlDbType.VarChar,50),
                        new SqlParameter("@OldPositionID",SqlDbType.VarChar,50),
                        new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
                        new SqlParameter("@SchoolID",SqlDbType.VarChar,50)	};
			paras[0].Value = pEntity.LastUpdateDateTime;
            paras[1].Value = pEntity.LastUpdatePersonID;
            paras[2].Value = pEntity.OrgID;
            paras[3].Value = pEntity.PersonID;
            paras[4].Value = pEntity.OldOrgID;
            paras[5].Value = pEntity.OldPositionID;
            paras[6].Value = pEntity.TID;
            paras[7].Value = pEntity.SchoolID;
			
            if(pTran != null) {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, cmdText.ToString(), paras);
            } else {
                SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(),paras);
            }
        }

        /// <summary>
        /// 更新一个TS05_02_Person_OrgInfo类型的对象
        /// </summary>
        /// <param name="pEntity">业务实体</param>
        public void Update(TS05_02_Person_OrgInfo pEntity) {
            // Delegates with no transaction.
            Update(pEntity,null);
        }

        /// <summary>
        /// 更新TS05_02_Person_OrgInfo类型的对象中所有具备值的字段到DB中。
        /// </summary>
        /// <param name="pEntity">业务实体</param>
        /// <param name="pTran">如果有负责执行本方法内对数据库操作的事务</param>
        public void UpdateNotNull(TS05_02_Person_OrgInfo pEntity,IDbTransaction pTran) {
            // This null guard runs before the entity is stamped.
            if(pEntity == null) {
                throw new ArgumentNullException("pEntity");
            }

            #region LastUpdateDateTime assignment code
            // SchoolID is stamped here for consistency with Update, but the WHERE clause below
            // takes the school from CurrentUserInfo directly.
            pEntity.SchoolID = ((BasicUserInfo)CurrentUserInfo).SchoolID;
            #endregion
            #region /*--设置Update信息--*/
            // The stamp happens before the column checks, so the LastUpdateDateTime assignment is
            // part of the SET clause.
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = ((BasicUserInfo)CurrentUserInfo).PersonID;
            #endregion

            // The SET clause is built column by column. Each non-null field appends "[col]=@col,"
            // and adds a matching parameter. For example, if only OrgID is set besides the stamps,
            // the clause becomes
            // "[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[OrgID]=@OrgID"
            // once the comma is trimmed.
            List<SqlParameter> parameters = new List<SqlParameter>();
            StringBuilder cmdText = new StringBuilder(); 
           
		    bool hasOneProp = false;
		    cmdText.Append("update [TS05_02_Person_Org] set ");
		    if(pEntity.LastUpdateDateTime.HasValue) {
		    	cmdText.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
		    	SqlParameter parameter = new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
		    	parameter.Value = pEntity.LastUpdateDateTime;
		    	parameters.Add(parameter);
		    	hasOneProp = true;
		    }
		    if(pEntity.LastUpdatePersonID != null) {
		    	cmdText.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
		    	SqlParameter parameter = new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
		    	parameter.Value = pEntity.LastUpdatePersonID;
		    	parameters.Add(parameter);
		    	hasOneProp = true;
		    }
		    // A null field here means leave the column as it is, so this method cannot write NULL
		    // into a column. Update writes every column instead.
		    if(pEntity.OrgID != null) {
		    	cmdText.Append("[OrgID]=@OrgID,");
		    	SqlParameter parameter = new SqlParameter("@OrgID",SqlDbType.VarChar,50);
		    	parameter.Value = pEntity.OrgID;
		    	parameters.Add(parameter);
		    	hasOneProp = true;
		    }
		    if(pEntity.PersonID != null) {
		    	cmdText.Append("[PersonID]=@PersonID,");
		    	SqlParameter parameter = new SqlParameter("@PersonID",SqlDbType.VarChar,50);
		    	parameter.Value = pEntity.PersonID;
		    	parameters.Add(parameter);
		    	hasOneProp = true;
		    }
		    if(pEntity.OldOrgID != null) {
		    	cmdText.Append("[OldOrgID]=@OldOrgID,");
		    	SqlParameter parameter = new SqlParameter("@OldOrgID",SqlDbType.VarChar,50);
		    	parameter.Value = pEntity.OldOrgID;
		    	parameters.Add(parameter);
		    	hasOneProp = true;
		    }
		    if(pEntity.OldPositionID != null) {
		    	cmdText.Append("[OldPositionID]=@OldPositionID,");
		    	SqlParameter parameter = new SqlParameter("@OldPositionID",SqlDbType.VarChar,50);
		    	parameter.Value = pEntity.OldPositionID;
		    	parameters.Add(parameter);
		    	hasOneProp = true;
		    }
		    if(!hasOneProp) {
		    	return;
		    }
		    // This drops the trailing comma left by the last assignment. It is reached only after
		    // at least one assignment has been appended.
		    cmdText.Remove(cmdText.Length - 1,1);
		    // The school is placed in the text from CurrentUserInfo, and TID is the only key
		    // parameter. It is added last, after all the SET parameters.
		    cmdText.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';",((BasicUserInfo)CurrentUserInfo).SchoolID);
		    SqlParameter idParameter = new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
		    idParameter.Value = pEntity.TID;
		    parameters.Add(idParameter);
		
		    if(pTran != null) {
		    	SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,cmdText.ToString(),parameters.ToArray());
		    }
		    else {
		    	SQLHelper.ExecuteNonQuery(CommandType.Text,cmdText.ToString(),parameters.ToArray());
		    }
        }

        /// <summary>
        /// 更新TS05_02_Person_OrgInfo类型的对象中所有具备值的字段到DB中。
        /// </summary>
        /// <param name="pEntity">业务实体</param>
        public void UpdateNotNull(TS05_02_Person_OrgInfo pEntity) {
            // Delegates with no transaction.
            UpdateNotNull(pEntity, null);
        }

        #endregion  Update method 

        #region Delete method 

        /// <summary>
        /// 根据主键删除DB中的对应对象。（您应该首先考虑本方法是执行删除操作。）
        /// </summary>
        /// <param name="pEntity">业务实体对象</param>
        public void Delete(TS05_02_Person_OrgInfo pEntity) {
            // Delegates with no transaction.
            Delete(pEntity, null);
        }

        /// <summary>
        /// 根据主键删除DB中的对应对象。（您应该首先考虑本方法是执行删除操作。）
        /// </summary>
        /// <param name="pEntity">业务实体对象</param>
        /// <param name="pTran">如果有负责执行本方法内对数据库操作的事务</param>
        public void Delete(TS05_02_Person_OrgInfo pEntity,IDbTransaction pTran) {
            if(pEntity == null) {
                throw new ArgumentNullException("pEntity");
            }

            // A missing key is rejected with ArgumentException before any SQL runs.
            if(pEntity.TID == null) {
                throw new  ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

            // The Guid? overload does the work, so deleting an entity is also a soft delete.
            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 根据主键删除DB中对应的对象。（本方法执行逻辑删除操作。）
        /// </summary>
        /// <param name="pID">主键值</param>
        /// <param name="pTran">如果有负责执行本方法内对数据库操作的事务</param>
        public void Delete(Guid? pID,IDbTransaction pTran) {
            // A null key is a silent no-op here, while the entity overload throws for the same
            // case.
            if(pID == null) {
                return;
            }

            StringBuilder cmdText = new StringBuilder();
            // This is a soft delete. The row stays in the table with IsDelete=1, so GetByID,
            // GetAll() and Query stop returning it, while GetAll(true) still returns it. The
            // timestamp comes from the server's getdate(), whereas Create and Update use the
            // client's DateTime.Now.
            cmdText.AppendFormat("update [TS05_02_Person_Org] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");//将记录的删除标志位设为1，可通过系统恢复删除的数据
			
			SqlParameter[] paras = new SqlParameter[]{
				new SqlParameter("@LastUpdatePersonID",SqlDbType.NVarChar,50)
					{ Value = ((BasicUserInfo)CurrentUserInfo).PersonID },
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50)
					{ Value = ((BasicUserInfo)CurrentUserInfo).SchoolID },
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16)
					{ Value = pID },
			};

            // The transaction is cast and chosen the same way as in the insert path.
            if(pTran != null) {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, cmdText.ToString(), paras);
            } else {
                SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), paras);
            }

        }

        /// <summary>
        /// 根据主键删除DB中的对应对象。（您应该首先考虑本方法是执行删除操作。）
        /// </summary>
        /// <param name="pID">实体主键</param>
        /// <param name="pTran">如果有负责执行本方法内对数据库操作的事务</param>
        void ICRUDable<TS05_02_Person_OrgInfo>.Delete(object pID,IDbTransaction pTran) {
            Delete((Guid?)pID, pTran);
        }

        /// <summary>
        /// 根据一组主键值删除DB中的多笔记录。
        /// </summary>
        /// <param name="pEntities">一组实体</param>
        /// <param name="pTran">如果有负责执行本方法内对数据库操作的事务</param>
        public void Delete(TS05_02_Person_OrgInfo[] pEntities,IDbTransaction pTran) {
            // A null array throws NullReferenceException at Length. A null element throws
            // ArgumentNullException named "pEntity". An element with a null TID is passed through
            // as a null id.
            Guid?[] ids = new Guid?[pEntities.Length];
            for(int i = 0 ; i < pEntities.Length ; i++) {
                if(pEntities[i] == null) {
                    throw new ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }

            // All keys go to the array overload, which sends one statement, so the batch is
            // soft-deleted in a single UPDATE.
            Delete(ids,pTran);
        }

        /// <summary>
        /// 根据一组主键值删除DB中的多笔记录。
        /// </summary>
        /// <param name="pEntities">一组实体</param>
        public void Delete(TS05_02_Person_OrgInfo[] pEntities) {
            Delete(pEntities, null);
        }

        /// <summary>
        /// 根据一组主键值删除DB中的多笔记录。
        /// </summary>
        /// <param name="pIDs">实体主键数组</param>
        public void Delete(Guid?[] pIDs) {
            // Delegates with no transaction.
            Delete(pIDs, null);
        }

        /// <summary>
        /// 根据一组主键值删除DB中的多笔记录。
        /// </summary>
        /// <param name="pIDs">实体主键数组</param>
        /// <param name="pTran">如果有负责执行本方法内对数据库操作的事务</param>
        public void Delete(Guid?[] pIDs,IDbTransaction pTran) {
            // A null or empty array does nothing. The check also protects the Substring below,
            // which needs at least one trailing comma.
            if(pIDs==null || pIDs.Length==0) {
                return;
            }

            // 组装主键查询表达式
            StringBuilder idsExpression = new StringBuilder();
            // Each key is quoted and followed by a comma, so two ids give "'id1','id2',". A null
            // Guid? turns into an empty string and becomes ''.
            foreach(Guid? id in pIDs) {
                idsExpression.AppendFormat("'{0}',",id.ToString());
            }

            StringBuilder cmdText = new StringBuilder();
            // The Substring removes the final comma, so the list ends up as "'id1','id2'". The
            // SchoolID filter still limits the update to the current school.
            cmdText.Append("update [TS05_02_Person_Org] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + idsExpression.ToString().Substring(0,idsExpression.ToString().Length-1) + ") and [SchoolID]=@SchoolID;");
			
			SqlParameter[] paras = new SqlParameter[]{
				new SqlParameter("@LastUpdatePersonID",SqlDbType.NVarChar,50)
					{ Value = ((BasicUserInfo)CurrentUserInfo).PersonID },
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50)
					{ Value = ((BasicUserInfo)CurrentUserInfo).SchoolID }
			};

			if(pTran != null) {
            SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, cmdText.ToString(), paras);
            }
            else {
            SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), paras);
            }

        }

        /// <summary>
        /// 根据一组主键值删除DB中的多笔记录。
        /// </summary>
        /// <param name="pIDs">实体主键数组</param>
        /// <param name="pTran">如果有负责执行本方法内对数据库操作的事务</param>
        void ICRUDable<TS05_02_Person_OrgInfo>.Delete(object[] pIDs, IDbTransaction pTran) {
            // A null pIDs throws ArgumentNullException from Cast. Elements must be boxed Guid
            // values or null, otherwise ToArray throws InvalidCastException.
            Guid?[] guids = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Guid?>(pIDs));
            Delete(guids, pTran);
        }

        /// <summary>
        /// 根据一组主键值删除DB中的多笔记录。
        /// </summary>
        /// <param name="pIDs">实体主键数组</param>
        void ICRUDable<TS05_02_Person_OrgInfo>.Delete(object[] pIDs) {
            // This is the same conversion as above, with no transaction.
            Guid?[] guids = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Guid?>(pIDs));
            Delete(guids, null);
        }

        #endregion Delete method 

        #region Query method

        /// <summary>
        /// 按照查询条件和排序条件查询出实体对象的集合。
        /// </summary>
        /// <param name="pWhereConditions">查询条件（如果将参数指定为空引用则表示没有任何查询，返回所有的对象）</param>
        /// <param name="pOrderBys">排序条件（如果将参数指定为空引用则表示由系统默认的排序方式返回结果）</param>
        public TS05_02_Person_OrgInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys) {
            StringBuilder cmdText = new StringBuilder();
			
			// The base filter fixes the rows to undeleted ones of the current school. The
			// generated WHERE text is appended directly after it, so that text has to continue
			// this clause, and the ORDER BY text follows it.
			cmdText.AppendFormat("select * from [TS05_02_Person_Org] where [IsDelete]=0 and [SchoolID]='{0}' ", ((BasicUserInfo)CurrentUserInfo).SchoolID);
            cmdText.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            cmdText.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            // No matching rows gives an empty array.
            List<TS05_02_Person_OrgInfo> instances = new List<TS05_02_Person_OrgInfo>();
            using(SqlDataReader reader = SQLHelper.ExecuteReader(cmdText.ToString())) {
                while(reader.Read()) {
                    TS05_02_Person_OrgInfo instance;
                    Load(reader,out instance);
                    instances.Add(instance);
                }
            }

            return instances.ToArray();
        }

        /// <summary>
        /// 按照查询条件和排序条件查询出实体对象的集合。
        /// </summary>
        public TS05_02_Person_OrgInfo[] QueryByEntity(TS05_02_Person_OrgInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Fields left null add no condition, so an empty entity returns every undeleted row of
            // the school. A null entity throws NullReferenceException inside
            // GetWhereConditionByEntity.
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(conditions, pOrderBys);
        }

        /// <summary>
        /// 按照查询条件和排序条件进行分页查询
        /// </summary>
        /// <param name="pWhereConditions">查询条件（如果将参数指定为空引用则表示没有任何查询，返回所有的对象）</param>
        /// <param name="pOrderBys">排序条件（如果将参数指定为空引用则表示由系统默认的排序方式返回结果）</param>
        /// <param name="pPageSize">分页大小</param>
        /// <param name="pCurrentPageIndex">当前所处页次</param>
        /// <returns>分页返回的查询结果</returns>
        public PagedQueryResult<TS05_02_Person_OrgInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex) {
            // Paging uses two statements. One numbers the filtered rows with row_number() and
            // keeps one window of them, and the other counts all filtered rows for the totals.
            StringBuilder cmdText = new StringBuilder();
            StringBuilder countCmdText = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();
			
			// ##ORDERBY## is a placeholder that is replaced once the ordering text is built. The
			// ___rn column holds each row's position, starting at 1.
			cmdText.AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [TS05_02_Person_Org]  where [IsDelete]=0 and [SchoolID]='{0}'  ", ((BasicUserInfo)CurrentUserInfo).SchoolID);
			countCmdText.AppendFormat("select count(1) from [TS05_02_Person_Org]  where [IsDelete]=0 and [SchoolID]='{0}'  ", ((BasicUserInfo)CurrentUserInfo).SchoolID);

            // Each condition is added with " and " to both statements, so the count matches the
            // rows the window is taken from.
            if(pWhereConditions != null) {
                foreach(IWhereCondition condition in pWhereConditions) {
                    cmdText.AppendFormat(" and {0}",condition.GetExpression());
                    countCmdText.AppendFormat(" and {0}",condition.GetExpression());
                }
            }

            if(pOrderBys != null && pOrderBys.Length>0) {
                foreach(OrderBy order in pOrderBys) {
                    // Each field is wrapped in brackets with any ']' doubled. A null field name
                    // gives "[]". Any direction other than Ascending becomes desc.
                    sbOrder.AppendFormat("[{0}] {1},",(order.FieldName ?? string.Empty).Replace("]", "]]"),(order.Direction == OrderByDirections.Ascending ? "asc" : "desc"));
                }
                // This removes the trailing comma after the last ordering term.
                sbOrder.Remove(sbOrder.Length - 1,1);
            } else { // 如果没有指定排序，以主键的降序进行排序
                // Without an explicit order, rows are numbered by TID descending.
                sbOrder.AppendFormat("[TID] desc");
            }
            cmdText.Replace("##ORDERBY##", sbOrder.ToString());
            // The page index is zero-based. With pPageSize 10 and pCurrentPageIndex 2 the filter
            // is ___rn >20 and ___rn <=30, which gives rows 21 to 30.
            cmdText.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}",pPageSize*pCurrentPageIndex,pPageSize*(pCurrentPageIndex+1));

            PagedQueryResult<TS05_02_Person_OrgInfo> results = new PagedQueryResult<TS05_02_Person_OrgInfo>();
            List<TS05_02_Person_OrgInfo> instances = new List<TS05_02_Person_OrgInfo>();
            using(SqlDataReader reader = SQLHelper.ExecuteReader(cmdText.ToString())) {
                while(reader.Read()) {
                    TS05_02_Person_OrgInfo instance;
                    Load(reader,out instance);
                    instances.Add(instance);
                }
            }
            results.Entities = instances.ToArray();

            // The total is counted separately from the page, so RowCount covers every matching row
            // and not just this window.
            int rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(countCmdText.ToString()));
            results.RowCount = rowCount;

            int remainder;
            // This rounds up. With 25 rows and a page size of 10, DivRem gives 2 with remainder 5,
            // so PageCount becomes 3. A page size of 0 throws DivideByZeroException here, after
            // both queries have already run.
            results.PageCount = Math.DivRem(rowCount,pPageSize,out remainder);
            if(remainder>0) {
                results.PageCount++;
            }
            return results;
        }

        /// <summary>
        /// 根据实体进行分页查询
        /// </summary>
        /// <param name="pQueryEntity">查询条件（如果将参数指定为空引用则表示没有任何查询，返回所有的对象）</param>
        /// <param name="pOrderBys">排序条件（如果将参数指定为空引用则表示由系统默认的排序方式返回结果）</param>
        /// <param name="pPageSize">分页大小</param>
        /// <param name="pCurrentPageIndex">当前所处页次</param>
        /// <returns>分页返回的查询结果</returns>
        public PagedQueryResult<TS05_02_Person_OrgInfo> PagedQueryByEntity(TS05_02_Person_OrgInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // The entity becomes equality conditions exactly as in QueryByEntity.
            IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);

            return PagedQuery(wheres, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        #endregion

        #region Privates methods

        /// <summary>
        /// 将实体类转换为查询条件
        /// </summary>
        /// <param name="pQueryEntity">作为查询条件的实体类</param>
        /// <returns>转换后的查询条件</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS05_02_Person_OrgInfo pQueryEntity)
        {
            // Each non-null property becomes one equality condition. SchoolID and IsDelete are
            // never included, because Query and PagedQuery add them themselves. A null entity
            // throws NullReferenceException at the first check.
            List<EqualsCondition> wheres = new List<EqualsCondition>();

            if (pQueryEntity.TID != null)
            {
                wheres.Add(new EqualsCondition(){ FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                wheres.Add(new EqualsCondition(){ FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                wheres.Add(new EqualsCondition(){ FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                wheres.Add(new EqualsCondition(){ FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                wheres.Add(new EqualsCondition(){ FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.OrgID != null)
            {
                wheres.Add(new EqualsCondition(){ FieldName = "OrgID", Value = pQueryEntity.OrgID });
            }
            if (pQueryEntity.PersonID != null)
            {
                wheres.Add(new EqualsCondition(){ FieldName = "PersonID", Value = pQueryEntity.PersonID });
            }
            if (pQueryEntity.OldOrgID != null)
            {
                wheres.Add(new EqualsCondition(){ FieldName = "OldOrgID", Value = pQueryEntity.OldOrgID });
            }
            if (pQueryEntity.OldPositionID != null)
            {
                wheres.Add(new EqualsCondition(){ FieldName = "OldPositionID", Value = pQueryEntity.OldPositionID });
            }

            return wheres.ToArray();
        }

        #endregion

        #region Load method
	    /// <summary>
        /// 将数据库记录读入实体对象
        /// </summary>
        public static void Load(IDataReader pReader,out TS05_02_Person_OrgInfo pInstance) {
            #region CodeSmith 自动生成代码，你可以在这后面封装代码此

            // A new PersistenceHandle is attached and its Load is called before any column is
            // copied.
            pInstance = new TS05_02_Person_OrgInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();

            // A DBNull column leaves the property at its default. Every named column must be
            // present in the record, and its value must box to the cast type, such as Guid for
            // TID, DateTime for the dates or int for IsDelete, or the cast throws
            // InvalidCastException.
            if(pReader["TID"] != DBNull.Value)
                pInstance.TID = (Guid?)pReader["TID"];
            if(pReader["SchoolID"] != DBNull.Value)
                pInstance.SchoolID = (string)pReader["SchoolID"];
            if(pReader["CreateDateTime"] != DBNull.Value)
                pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            if(pReader["CreatePersonID"] != DBNull.Value)
                pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            if(pReader["LastUpdateDateTime"] != DBNull.Value)
                pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            if(pReader["LastUpdatePersonID"] != DBNull.Value)
                pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            if(pReader["IsDelete"] != DBNull.Value)
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            if(pReader["OrgID"] != DBNull.Value)
                pInstance.OrgID = (string)pReader["OrgID"];
            if(pReader["PersonID"] != DBNull.Value)
                pInstance.PersonID = (string)pReader["PersonID"];
            if(pReader["OldOrgID"] != DBNull.Value)
                pInstance.OldOrgID = (string)pReader["OldOrgID"];
            if(pReader["OldPositionID"] != DBNull.Value)
                pInstance.OldPositionID = (string)pReader["OldPositionID"];

        
            #endregion
        }
		#endregion

        #region CodeSmith外自定义方法
        /// <summary>
        /// 根据工作组编号删除对应成员
        /// </summary>
        /// <param name="OrgID">工作组编号</param>
        /// <param name="pTran">如果有负责执行本方法内对数据库操作的事务</param>
        public void DeleteByOrgID(string OrgID, IDbTransaction pTran)
        {
            // A null or empty OrgID does nothing.
            if (string.IsNullOrEmpty(OrgID))
            {
                return;
            }

            StringBuilder cmdText = new StringBuilder();
            // This soft-deletes every row of the current school that has this OrgID, however many
            // persons those rows hold.
            cmdText.Append("update [TS05_02_Person_Org] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [OrgID]=@OrgID and [SchoolID]=@SchoolID");

            SqlParameter[] paras = new SqlParameter[] {
				new SqlParameter("@LastUpdatePersonID",SqlDbType.NVarChar,50)
					{ Value = ((BasicUserInfo)CurrentUserInfo).PersonID },
				new SqlParameter("@OrgID",SqlDbType.VarChar,50)
					{ Value = OrgID },
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50)
					{ Value = ((BasicUserInfo)CurrentUserInfo).SchoolID }
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, cmdText.ToString(), paras);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), paras);
            }
        }

        /// <summary>
        /// 根据负责人编号删除对应记录
        /// </summary>
        /// <param name="ListPersonID">负责人编号列表</param>
        /// <param name="pTran">如果有负责执行本方法内对数据库操作的事务</param>
        public void DeleteByPersonID(List<string> ListPersonID, IDbTransaction pTran)
        {
            // A null list throws NullReferenceException here, and an empty list does nothing.
            if (ListPersonID.Count > 0)
            {
                List<SqlParameter> paras = new List<SqlParameter>();
                paras.Add(new SqlParameter("@LastUpdatePersonID", SqlDbType.NVarChar, 50)
                    { Value = ((BasicUserInfo)CurrentUserInfo).PersonID });
                paras.Add(new SqlParameter("@SchoolID", SqlDbType.VarChar, 50)
                    { Value = ((BasicUserInfo)CurrentUserInfo).SchoolID });

                // Each person id gets its own parameter. Three ids give
                // "(@PersonID0,@PersonID1,@PersonID2)", with one bound value for each.
                string ln = "(";
                for (int i = 0; i < ListPersonID.Count; i++)
                {
                    if (i != 0)
                    {
                        ln += ",";
                    }

                    ln = ln + "@PersonID" + i;
                    // A null entry is bound as an empty string, so it matches only rows whose
                    // PersonID is ''.
                    paras.Add(new SqlParameter("@PersonID" + i, SqlDbType.VarChar, 50)
                        { Value = ListPersonID[i] ?? string.Empty });
                }

                ln += ")";

                StringBuilder cmdText = new StringBuilder();
                // The IN list is joined onto the text after the SchoolID filter, so only rows of
                // the current school are soft-deleted.
                cmdText.Append("update [TS05_02_Person_Org] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [SchoolID]=@SchoolID and [PersonID] in " + ln);

                if (pTran != null)
                {
                    SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, cmdText.ToString(), paras.ToArray());
                }
                else
                {
                    SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), paras.ToArray());
                }
            }
        }
        #endregion
    }
}
