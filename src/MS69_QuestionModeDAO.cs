/*
 * Reads and writes rows of the [MS69_QuestionMode] table by building SQL text that the inherited
 * SQLHelper runs, and every statement is tied to the current user's SchoolID. Create, Update and
 * UpdateNotNull first overwrite the audit and school fields on the entity passed in, using
 * CurrentUserInfo and DateTime.Now, and then send parameterized statements. Deletes are soft: they
 * set IsDelete to 1 and leave the row in place, and most reads then hide it through an IsDelete=0
 * filter. Every read path turns each row into an entity through the static Load. Each write
 * overload without a transaction passes null, which makes the statement run on its own instead of
 * inside the caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;

namespace DALMERO.DAL
{
    /// <summary>
    /// 试题模式数据访问对象类
    /// </summary>		
    public  class MS69_QuestionModeDAO : BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS69_QuestionModeInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS69_QuestionModeInfo>
    {
        #region Constructor

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="pUserInfo">用户基本信息对象</param>
        public MS69_QuestionModeDAO(WSUserInfo pUserInfo):base(pUserInfo){}

        #endregion
		
        #region ICRUDable<MS69_QuestionMode> 成员
				
        /// <summary>
        /// 创建新实体
        /// </summary>
        /// <param name="pEntity">MS69_QuestionMode实体对象</param>											
        public void Create(MS69_QuestionModeInfo pEntity)
        {
            // Passing null for the transaction makes the insert run on its own connection instead
            // of joining a caller's transaction.
            this.Create(pEntity,null);
        }		
        /// <summary>
        /// 创建新实体
        /// </summary>
        /// <param name="pEntity">MS69_QuestionMode实体对象</param>				
        /// <param name="pTran">事务对象</param>		
        public void Create(MS69_QuestionModeInfo pEntity,  System.Data.IDbTransaction pTran)
        {
            // A null entity is rejected before anything is changed or sent to the database.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }			

            #region  初始化默认值
			
            // These fields are always overwritten, whatever the caller set, so the caller's object
            // is changed by this call. TID is not generated here, so the value the caller put in
            // pEntity.TID is the key that gets inserted.
            pEntity.SchoolID= this.CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime= DateTime.Now;
            pEntity.CreatePersonID= this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime= DateTime.Now;
            pEntity.LastUpdatePersonID= this.CurrentUserInfo.PersonID;
            // Zero marks the row as live. GetByID, GetAll(), Query and PagedQuery only return rows
            // with IsDelete=0.
            pEntity.IsDelete= 0;
																	
            #endregion

            #region  SQL
			
            StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into [MS69_QuestionMode](");
			            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ModeName],[ModeType],[knowledge],[LinkUrl])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ModeName,@ModeType,@knowledge,@LinkUrl);");
			

            // The assignments below fill these parameters by array index, so the parameter order
            // here and the index order there must stay in step when a column is added.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@ModeName", SqlDbType.VarChar,50),
					new SqlParameter("@ModeType", SqlDbType.VarChar,50),
					new SqlParameter("@knowledge", SqlDbType.VarChar,50),
					new SqlParameter("@LinkUrl", SqlDbType.VarChar,150)			};
						
			
            parameters[0].Value = pEntity.TID;			
            parameters[1].Value = pEntity.SchoolID;			
            parameters[2].Value = pEntity.CreateDateTime;			
            parameters[3].Value = pEntity.CreatePersonID;			
            parameters[4].Value = pEntity.LastUpdateDateTime;			
            parameters[5].Value = pEntity.LastUpdatePersonID;			
            parameters[6].Value = pEntity.IsDelete;			
            parameters[7].Value = pEntity.ModeName;			
            parameters[8].Value = pEntity.ModeType;			
            parameters[9].Value = pEntity.knowledge;			
            parameters[10].Value = pEntity.LinkUrl;
						

            // The transaction is cast to SqlTransaction, so a transaction from any other provider
            // throws InvalidCastException here.
            if(pTran!=null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(),parameters);
            }
            #endregion						
        }						
		
		
		
        /// <summary>
        /// 根据唯一标识查找对象
        /// </summary>
        /// <param name="pID">对象唯一标识</param>
        /// <returns>获取到的实体对象，如果没有找到则返回null</returns>
        public  MS69_QuestionModeInfo GetByID(Guid? pID)
        {
            // A null ID returns null at once, without a database round trip.
            if(pID==null)
            {
                return null;
            }
            #region SQL
            // The Guid is formatted into the SQL text as a quoted literal instead of being sent as
            // a parameter.
            string ID_str= pID.ToString();
            StringBuilder strSql=new StringBuilder();
            // A row that is soft-deleted, or that belongs to another school, is not matched, so
            // either case returns null just like a missing ID.
            strSql.AppendFormat("select * from [MS69_QuestionMode] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",ID_str,this.CurrentUserInfo.SchoolID);
            
            MS69_QuestionModeInfo entity=null;			
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // The break means only the first returned row is loaded. If no row comes back,
                // entity stays null.
                while (reader.Read())
                {
                    MS69_QuestionModeDAO.Load(reader,out entity);
                    break;
                }
            }
            #endregion

            return entity;
        }						
				
        MS69_QuestionModeInfo  DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS69_QuestionModeInfo>.GetByID(object pID)
        {
            // Unboxing an object into Guid? accepts null or a boxed Guid. Any other type throws
            // InvalidCastException.
            Guid? id = (Guid?)pID;
            return this.GetByID(id);
        }
		
				
        /// <summary>
        /// 获取所有对象.
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含被删除的对象</param>
        /// <returns>实体对象数组</returns>
        public  MS69_QuestionModeInfo[] GetAll(bool pIncludeDeleted)
        {
            #region  SQL
			
            StringBuilder strSql=new StringBuilder();
            // The "1=1" lets the school filter be appended with "and" in both branches. With
            // pIncludeDeleted true, rows with any IsDelete value are returned.
            if(pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [MS69_QuestionMode] where 1=1 " + " and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [MS69_QuestionMode] where IsDelete=0 "+" and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
            }
															

            // There is no order by clause, so the array order is whatever order the reader yields.
            List<MS69_QuestionModeInfo> entities= new List<MS69_QuestionModeInfo>();										
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    MS69_QuestionModeInfo entity;
                    MS69_QuestionModeDAO.Load(reader,out entity);
                    entities.Add(entity); 
                }
            }
            #endregion	 
      
            return entities.ToArray();
        }
				
		
        /// <summary>
        /// 获取所有未被删除的对象.
        /// </summary>
        /// <returns>实体对象数组</returns>
        public  MS69_QuestionModeInfo[] GetAll()
        {
            // The parameterless form excludes soft-deleted rows.
            return  this.GetAll(false);
        }

				
				
        /// <summary>
        /// 更新现有的对象.
        /// </summary>
        /// <param name="pEntity">MS69_QuestionMode实体对象</param>
        /// <param name="pTran">事务对象</param>
        public  void Update(MS69_QuestionModeInfo pEntity,IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }			

            #region  初始化值
			
            // SchoolID is reset from the current user, and the where clause below matches on it. A
            // TID that belongs to another school therefore updates no rows.
            pEntity.SchoolID= this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime= DateTime.Now;
            pEntity.LastUpdatePersonID= this.CurrentUserInfo.PersonID;
						
            #endregion
            #region  SQL

            StringBuilder strSql=new StringBuilder();
            strSql.Append("update [MS69_QuestionMode] set ");
						
            // Unlike UpdateNotNull, all four content columns are written from the entity every
            // time. The create-time columns and IsDelete are never touched by this statement.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
            strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
            strSql.Append("[ModeName]=@ModeName,");
            strSql.Append("[ModeType]=@ModeType,");
            strSql.Append("[knowledge]=@knowledge,");
            strSql.Append("[LinkUrl]=@LinkUrl");
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

			
            // The values below are assigned by index, so this order (the six set columns, then
            // TID, then SchoolID) must match those assignments.
            SqlParameter[] parameters = {
								        new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),										        new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),										        new SqlParameter("@ModeName", SqlDbType.VarChar,50),										        new SqlParameter("@ModeType", SqlDbType.VarChar,50),										        new SqlParameter("@knowledge", SqlDbType.VarChar,50),										        new SqlParameter("@LinkUrl", SqlDbType.VarChar,150),										        new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
								        new SqlParameter("@SchoolID", SqlDbType.VarChar,50)			};
						
            parameters[0].Value = pEntity.LastUpdateDateTime;						
            parameters[1].Value = pEntity.LastUpdatePersonID;						
            parameters[2].Value = pEntity.ModeName;						
            parameters[3].Value = pEntity.ModeType;						
            parameters[4].Value = pEntity.knowledge;						
            parameters[5].Value = pEntity.LinkUrl;						
            parameters[6].Value = pEntity.TID;
            parameters[7].Value = pEntity.SchoolID;
						
            if(pTran!=null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(),parameters);
            }
            #endregion						
        }
		 

				
        /// <summary>
        /// 更新现有的对象.
        /// </summary>
        /// <param name="pEntity">MS69_QuestionMode实体对象</param>
        public  void Update(MS69_QuestionModeInfo pEntity)
        {
            // This overload runs the update outside any transaction.
            this.Update(pEntity,null);
        }
		 
				
				
				
        /// <summary>
        /// 动态更新现有的对象.
        /// 更新实体Entity中所有不为null的属性
        /// </summary>
        /// <param name="pEntity">MS69_QuestionMode实体对象</param>
        /// <param name="pTran">事务对象</param>
        public  void UpdateNotNull(MS69_QuestionModeInfo pEntity,IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			
            #region  初始化值
			
            // LastUpdateDateTime is given a value just here, so its clause below is always
            // included, and every call stamps the update time.
            pEntity.SchoolID= this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime= DateTime.Now;
            pEntity.LastUpdatePersonID= this.CurrentUserInfo.PersonID;
						
            #endregion
            
            // hasFields records whether at least one set clause was appended. The statement is
            // only sent when it is true.
            bool hasFields = false;
            List<SqlParameter> parameters = new List<SqlParameter>();
            StringBuilder strSql=new StringBuilder();
            strSql.Append("update [MS69_QuestionMode] set ");
						
            // Each block appends a clause ending with a comma together with its parameter. A
            // property that is null leaves that column unchanged in the row.
            if(pEntity.LastUpdateDateTime != null){
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
			SqlParameter pLastUpdateDateTime =new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
            pLastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
            parameters.Add(pLastUpdateDateTime); 	
                hasFields = true;
            }	
						
            if(pEntity.LastUpdatePersonID != null){
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
			SqlParameter pLastUpdatePersonID =new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
            pLastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
            parameters.Add(pLastUpdatePersonID); 	
                hasFields = true;
            }	
						
            // Only null skips a column, so an empty string is still written.
            if(pEntity.ModeName != null){
                strSql.Append("[ModeName]=@ModeName,");
			SqlParameter pModeName =new SqlParameter("@ModeName", SqlDbType.VarChar,50);
            pModeName.Value = pEntity.ModeName;
            parameters.Add(pModeName); 	
                hasFields = true;
            }	
						
            if(pEntity.ModeType != null){
                strSql.Append("[ModeType]=@ModeType,");
			SqlParameter pModeType =new SqlParameter("@ModeType", SqlDbType.VarChar,50);
            pModeType.Value = pEntity.ModeType;
            parameters.Add(pModeType); 	
                hasFields = true;
            }	
						
            if(pEntity.knowledge != null){
                strSql.Append("[knowledge]=@knowledge,");
			SqlParameter pknowledge =new SqlParameter("@knowledge", SqlDbType.VarChar,50);
            pknowledge.Value = pEntity.knowledge;
            parameters.Add(pknowledge); 	
                hasFields = true;
            }	
						
            if(pEntity.LinkUrl != null){
                strSql.Append("[LinkUrl]=@LinkUrl,");
			SqlParameter pLinkUrl =new SqlParameter("@LinkUrl", SqlDbType.VarChar,150);
            pLinkUrl.Value = pEntity.LinkUrl;
            parameters.Add(pLinkUrl); 	
                hasFields = true;
            }	
			
            // With no clause appended, the method returns before any SQL is sent.
            if(!hasFields)
            {
                return;
            }
            // This drops the comma after the last clause. For example, "set [ModeName]=@ModeName,"
            // becomes "set [ModeName]=@ModeName".
            strSql.Remove(strSql.Length-1, 1); 
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter pTID =new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            pTID.Value = pEntity.TID;
            parameters.Add(pTID); 	
            SqlParameter pSchoolID =new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
            // The school filter comes straight from CurrentUserInfo, which is the same value
            // written into the entity above.
            pSchoolID.Value = this.CurrentUserInfo.SchoolID;
            parameters.Add(pSchoolID);
						
            if(pTran!=null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parameters.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(),parameters.ToArray());
            }
        }
				
				
        /// <summary>
        /// 动态更新现有的对象.
        /// 更新实体Entity中所有不为null的属性
        /// </summary>
        /// <param name="pEntity">MS69_QuestionMode实体对象</param>
        public  void UpdateNotNull(MS69_QuestionModeInfo pEntity)
        {
            this.UpdateNotNull(pEntity,null);
        }

		
        /// <summary>
        /// 删除现有的对象.
        /// </summary>
        /// <param name="pEntity">MS69_QuestionMode实体对象</param>		
        public  void Delete(MS69_QuestionModeInfo pEntity)
        {
            // This overload runs the delete outside any transaction.
            this.Delete(pEntity,null);
        }


        /// <summary>
        /// 删除现有的对象.
        /// </summary>
        /// <param name="pEntity">MS69_QuestionMode实体对象</param>		
        /// <param name="pTran">事务对象</param>
        public  void Delete(MS69_QuestionModeInfo pEntity,IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // An entity without a key is rejected with ArgumentException. The ID overload it calls
            // would instead return quietly on null.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }			
            
            this.Delete(pEntity.TID,pTran);
        }

        /// <summary>
        /// 根据编号删除一个对象实例
        /// </summary>
        /// <param name="pID">对象实例唯一编号</param>
        /// <param name="pTran">事务对象</param>
        public  void Delete(Guid? pID,IDbTransaction pTran)
        {
            // A null ID is a silent no-op, and nothing is sent to the database.
            if (pID == null)
            {
                return;
            }
            StringBuilder strSql=new StringBuilder();
            // This is a soft delete. It sets IsDelete=1 and stamps the time with the database's
            // getdate(), not with the application's DateTime.Now. The row stays in the table, and
            // GetAll(true) still returns it.
            strSql.AppendFormat("update [MS69_QuestionMode] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The person ID is sent as NVarChar here, while Create and Update send it as VarChar.
            SqlParameter[] parameters = {
			   new SqlParameter(){ ParameterName="@LastUpdatePersonID",SqlDbType= SqlDbType.NVarChar ,Size=50 , Value= this.CurrentUserInfo.PersonID}, 
			   new SqlParameter(){ ParameterName="@SchoolID",SqlDbType= SqlDbType.VarChar ,Size=50 , Value=this.CurrentUserInfo.SchoolID},			   new SqlParameter(){ ParameterName="@TID",SqlDbType= SqlDbType.UniqueIdentifier ,Size=16 , Value=pID}			};
            if(pTran!=null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(),parameters);
            }
        }
        void  DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS69_QuestionModeInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
        {
            // Converts the object key the same way as the interface GetByID, then reuses the Guid?
            // overload.
            Guid ? id = (Guid?)pID;
            this.Delete(id,pTran);
        }
				
				
        /// <summary>
        /// 批量删除对象.
        /// </summary>
        /// <param name="pEntities">MS69_QuestionMode实体对象</param>
        /// <param name="pTran">事务对象</param>
        public  void Delete(MS69_QuestionModeInfo[] pEntities,IDbTransaction pTran)
        {
            // All IDs are collected before any SQL runs, so a null entry anywhere in the array
            // throws and nothing is deleted.
            Guid? [] ids= new Guid? [pEntities.Length];
            for(int i =0; i<pEntities.Length;i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                // A null TID is not rejected here, unlike the single-entity Delete, and it is
                // passed on in the ID list.
                ids[i] = pEntities[i].TID;
            }
			
            this.Delete(ids,pTran);
        }
		
		
        /// <summary>
        /// 批量删除对象.
        /// </summary>
        /// <param name="pEntities">MS69_QuestionMode实体对象</param>
        public  void Delete(MS69_QuestionModeInfo[] pEntities)
        {
            this.Delete(pEntities,null);
        }
        /// <summary>
        /// 批量删除对象.
        /// </summary>
        /// <param name="pIDs">实体的ID</param>
        public  void Delete(Guid?[]  pIDs)
        {
            this.Delete(pIDs,null);
        }
		
        /// <summary>
        /// 批量删除对象.
        /// </summary>
        /// <param name="pIDs">实体的ID</param>
        /// <param name="pTran">事务对象</param>
        public  void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty list returns without touching the database.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            #region  Make SQL
            StringBuilder strIDS = new StringBuilder();
            foreach (Guid ? id in pIDs)
            {
                // Each ID is quoted and followed by a comma. For IDs A and B this builds
                // "'A','B',", and the Substring below removes the final comma to give "'A','B'".
                strIDS.AppendFormat("'{0}',",id.ToString());
            }
						
            StringBuilder strSql = new StringBuilder();
            // One statement soft-deletes every listed row in the current school in a single round
            // trip. IDs belonging to other schools are not matched.
            strSql.Append(@"update [MS69_QuestionMode] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
" where [TID] in (" + strIDS.ToString().Substring(0, strIDS.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
						
            SqlParameter[] parameters = {
			   new SqlParameter(){ ParameterName="@LastUpdatePersonID",SqlDbType= SqlDbType.NVarChar ,Size=50 , Value= this.CurrentUserInfo.PersonID}, 
			   new SqlParameter(){ ParameterName="@SchoolID",SqlDbType= SqlDbType.VarChar ,Size=50 , Value=this.CurrentUserInfo.SchoolID}			};
            #endregion

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
        void  DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS69_QuestionModeInfo>.Delete(Object[]  pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element, so null and boxed Guid values pass. Any other
            // element type throws InvalidCastException when ToArray enumerates the sequence.
            Guid?[] ids= pIDs.Cast<Guid ?>().ToArray();
            this.Delete(ids,pTran);
        }
		
        void  DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS69_QuestionModeInfo>.Delete(Object[]  pIDs)
        {
            Guid?[] ids = pIDs.Cast<Guid ?>().ToArray();
            // Same conversion as above, but run without a transaction.
            this.Delete(ids,null);
        }
		
        #endregion

        #region IQueryable<MS69_QuestionMode> 成员

        /// <summary>
        /// 根据条件进行组合并查找对象实例
        /// </summary>
        /// <param name="pWhereConditions">组成查询条件的对象实例</param>
        /// <param name="pOrderBys">组成查询条件的对象实例</param>
        /// <returns>符合条件的对象实例数组</returns>
        public   MS69_QuestionModeInfo[]  Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();
            // The where and order by text produced by SQLUtil is appended directly after this base
            // filter, which keeps only live rows of the current school.
            strSql.AppendFormat("select * from [MS69_QuestionMode] where [IsDelete]=0 and [SchoolID]='{0}' ",this.CurrentUserInfo.SchoolID);
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<MS69_QuestionModeInfo> entities = new List<MS69_QuestionModeInfo>();
            // Every row is materialized through Load, in the order set by the generated order by
            // clause.
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {										
                    MS69_QuestionModeInfo entity;
                    MS69_QuestionModeDAO.Load(reader,out entity);
                    entities.Add(entity); 
                }
            }
            return entities.ToArray();
        }     
      
        /// <summary>
        /// 根据条件进行组合并查找对象实例(支持分页)
        /// </summary>
        /// <param name="pWhereConditions">组成查询条件的对象实例</param>
        /// <param name="pOrderBys">组成查询条件的对象实例</param>
        /// <param name="pPageSize">分页大小</param>
        /// <param name="pCurrentPageIndex">当前页码</param>
        /// <returns>符合条件的对象实例数组</returns>
        public   PagedQueryResult<MS69_QuestionModeInfo>  PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {

            StringBuilder strSqlData = new StringBuilder();
            StringBuilder strSqlCount = new StringBuilder();
            // The data query and the count query get the same filters, so RowCount describes the
            // same set of rows that is being paged.
            strSqlData.Append(string.Format("select * from [MS69_QuestionMode]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID));
            strSqlCount.Append(string.Format("select count(1) from [MS69_QuestionMode]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID));
            if(pWhereConditions!=null){
                foreach (IWhereCondition wc in pWhereConditions)
                {
                    // Each condition's expression is joined with "and" after the base filter. This
                    // path calls GetExpression directly instead of going through
                    // SQLUtil.GenerateWhereSentence.
                    strSqlData.AppendFormat(" and {0}", wc.GetExpression());
                    strSqlCount.AppendFormat(" and {0}", wc.GetExpression());
                }
            }
            StringBuilder strSqlOrder = new StringBuilder();
            if( pOrderBys != null && pOrderBys.Length>0){
                foreach ( OrderBy ob in pOrderBys)
                {
                    // Each field name is wrapped in brackets after QuoteIdentifierPart doubles any
                    // closing bracket, so a name "a]b" becomes "[a]]b]".
                    strSqlOrder.AppendFormat("[{0}] {1},", QuoteIdentifierPart(ob.FieldName), ob.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // This removes the comma after the last order item.
                strSqlOrder.Remove(strSqlOrder.Length - 1, 1);
            }
            else
            {
                // Without caller ordering, row numbers follow TID in descending order, so the page
                // boundaries still come from a fixed order.
                strSqlOrder.Append("[TID] desc");
            }

            // The filtered select becomes derived table t, and row_number over the chosen order
            // numbers its rows as ___rn. The outer query then keeps one page of those numbers.
            strSqlData.Insert(0, "select * from (select row_number() over(order by " + strSqlOrder.ToString() + ") as ___rn,* from (");
            // The page index is zero-based. With a page size of 10, index 0 keeps ___rn 1 to 10
            // and index 2 keeps ___rn 21 to 30.
            strSqlData.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1)); 
			
            PagedQueryResult<MS69_QuestionModeInfo> result = new  PagedQueryResult<MS69_QuestionModeInfo>();
            //Query Data
            List<MS69_QuestionModeInfo> entities = new List<MS69_QuestionModeInfo>();												
					// The page rows are read and loaded first. The total count is then fetched by
					// a separate statement.
					using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSqlData.ToString()))
            {
                while (reader.Read())
                {
                    MS69_QuestionModeInfo entity;
                    MS69_QuestionModeDAO.Load(reader, out entity);
                    entities.Add(entity);
                }
            }
            result.Entities = entities.ToArray();

            //Query Count

            int count = Convert.ToInt32(this.SQLHelper.ExecuteScalar(strSqlCount.ToString()));
            // RowCount is the total number of matching rows across all pages, not the number of
            // rows on this page.
            result.RowCount = count;
            int rest=0;
            // This rounds up. A count of 25 with a page size of 10 gives 2 with remainder 5, so
            // PageCount is 3, while a count of 20 gives exactly 2. A page size of 0 throws
            // DivideByZeroException here, after the data query has already run.
            result.PageCount = Math.DivRem(count, pPageSize, out rest);
            if (rest > 0)
            {
                result.PageCount++;
            }
            return result;
        }
																						
        /// <summary>
        /// 根据传入的实体进行查找对象实例
        /// </summary>
        /// <param name="pQueryEntity">MS69_QuestionMode实体对象</param>
        /// <param name="pOrderBys">组成查询条件的对象实例</param>
        /// <returns>符合条件的对象实例数组</returns>
        public   MS69_QuestionModeInfo[]  QueryByEntity(MS69_QuestionModeInfo pQueryEntity, OrderBy[] pOrderBys)
        {			
            // A null query entity throws NullReferenceException inside GetWhereConditionByEntity.
            IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);
			return Query(wheres, pOrderBys);
        }      
      
        /// <summary>
        /// 根据传入的实体进行查找对象实例(支持分页)
        /// </summary>
        /// <param name="pQueryEntity">MS69_QuestionMode实体对象</param>
        /// <param name="pOrderBys">组成查询条件的对象实例</param>
        /// <param name="pPageSize">分页大小</param>
        /// <param name="pCurrentPageIndex">当前页码</param>
        /// <returns>符合条件的对象实例数组</returns>
        public   PagedQueryResult<MS69_QuestionModeInfo>  PagedQueryByEntity(MS69_QuestionModeInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {

            // The conditions built from the entity are joined with "and" in PagedQuery, so every
            // non-null property must match.
            IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(wheres,pOrderBys,pPageSize,pCurrentPageIndex);
        }
        #endregion
        #region ---------------------Private Method ---------------------

        private static string QuoteIdentifierPart(string pName)
        {
            // Doubling "]" keeps the name inside the brackets added by PagedQuery. A null name
            // stays null.
            return pName == null ? null : pName.Replace("]", "]]");
        }
		
        public static IWhereCondition[] GetWhereConditionByEntity(MS69_QuestionModeInfo pQueryEntity)
        {
            // SchoolID and IsDelete are never turned into conditions here, because Query and
            // PagedQuery add those filters themselves.
            List<EqualsCondition> wheres = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.ModeName != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "ModeName", Value = pQueryEntity.ModeName });
            }
            if (pQueryEntity.ModeType != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "ModeType", Value = pQueryEntity.ModeType });
            }
            if (pQueryEntity.knowledge != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "knowledge", Value = pQueryEntity.knowledge });
            }
            if (pQueryEntity.LinkUrl != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "LinkUrl", Value = pQueryEntity.LinkUrl });
            }
            return wheres.ToArray();
        }
		

#endregion			
        #region ---------------------Load Entity

        /// <summary>
        /// Each call creates a new entity, gives it a new PersistenceHandle, and calls that
        /// handle's Load before copying any columns.
        /// </summary>
        public static void Load(IDataReader pReader, out MS69_QuestionModeInfo pInstance)
        {
            pInstance = new MS69_QuestionModeInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();

            // Every column is read by name, so a result set missing any of these columns makes the
            // reader throw. A SQL NULL leaves the property at its default.
            if (pReader["TID"] != DBNull.Value)
            {
                // These are direct casts of the boxed values, so each column must come back as the
                // matching CLR type (Guid, string, DateTime or int), or the cast throws
                // InvalidCastException.
                pInstance.TID = (Guid ? ) pReader["TID"];
            }
            if (pReader["SchoolID"] != DBNull.Value)
            {
                pInstance.SchoolID = (string)pReader["SchoolID"];
            }
            if (pReader["CreateDateTime"] != DBNull.Value)
            {
                pInstance.CreateDateTime = (DateTime ? ) pReader["CreateDateTime"];
            }
            if (pReader["CreatePersonID"] != DBNull.Value)
            {
                pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            }
            if (pReader["LastUpdateDateTime"] != DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (DateTime ? ) pReader["LastUpdateDateTime"];
            }
            if (pReader["LastUpdatePersonID"] != DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            }
            if (pReader["IsDelete"] != DBNull.Value)
            {
                // IsDelete must come back as a 32-bit integer for this unboxing to succeed.
                pInstance.IsDelete = (int ? ) pReader["IsDelete"];
            }
            if (pReader["ModeName"] != DBNull.Value)
            {
                pInstance.ModeName = (string)pReader["ModeName"];
            }
            if (pReader["ModeType"] != DBNull.Value)
            {
                pInstance.ModeType = (string)pReader["ModeType"];
            }
            if (pReader["knowledge"] != DBNull.Value)
            {
                pInstance.knowledge = (string)pReader["knowledge"];
            }
            if (pReader["LinkUrl"] != DBNull.Value)
            {
                pInstance.LinkUrl = (string)pReader["LinkUrl"];
            }
        }

        #endregion
		
    }	
}
