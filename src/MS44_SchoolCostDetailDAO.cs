/*
 * Maps rows of the MS44_SchoolCostDetail table to MS44_SchoolCostDetailInfo objects and back,
 * always scoped to the current user's SchoolID. Writes stamp the audit columns from
 * CurrentUserInfo, and deletes are logical: they set IsDelete to 1 instead of removing rows. Reads
 * filter on SchoolID and, except GetAll(true), on IsDelete=0. Each overload without a transaction
 * forwards to the one taking IDbTransaction with null, and that argument picks the transactional
 * or the plain SQLHelper call. Every read path turns rows into entities through the static Load
 * method, and the query-by-entity methods first turn an entity into equality conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.DAL.Base;
using DALMERO.Utility;
namespace DALMERO.DAL
{
	/// <summary>
	/// Data access object for MS44_SchoolCostDetail, serving both the project's CRUD interface and
	/// its query interface; it keeps no state of its own beyond what the base class holds.
	/// </summary>
	public  class MS44_SchoolCostDetailDAO : BaseWSDAO, ICRUDable<MS44_SchoolCostDetailInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS44_SchoolCostDetailInfo>
	{
		/// <summary>
		/// The CurrentUserInfo used by every method is not declared here, so it comes from the base
		/// class built from this user info; its SchoolID and PersonID drive all filtering and audit
		/// stamping.
		/// </summary>
		public MS44_SchoolCostDetailDAO(WSUserInfo pUserInfo) : base(pUserInfo){ }
		public void Create(MS44_SchoolCostDetailInfo pEntity)
		{
			// A null transaction makes the other overload run the insert through the
			// non-transactional SQLHelper call.
			this.Create( pEntity,  null);
		}
		#region ICRUDable 成员
		/// <summary>
		/// 在事务中执行添加一个实体
		/// </summary>
		public void Create(MS44_SchoolCostDetailInfo pEntity, IDbTransaction pTran)
		{
			// Reject a null entity before any of its fields are overwritten.
			if(pEntity == null)
				throw new System.ArgumentNullException("pEntity");
			// The caller's SchoolID is overwritten with the current user's, so a row is always
			// created under the current school. The two DateTime.Now reads below are separate
			// calls, so creation and last-update times can differ slightly.
			pEntity.SchoolID=this.CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = System.DateTime.Now;
			pEntity.CreatePersonID=this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID=this.CurrentUserInfo.PersonID;
			// New rows start as not deleted, which the IsDelete=0 filters on the read methods need
			// in order to see them.
			pEntity.IsDelete=0;
			
			StringBuilder sqlBuilder = new StringBuilder();
			sqlBuilder.Append("insert into [MS44_SchoolCostDetail](");
			// TID is inserted from the entity and not generated here, so the caller supplies the
			// key before calling Create.
			sqlBuilder.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[LabelDate],[CostName],[CostType],[IsOrlModel],[CostMoney],[Remark])");
			sqlBuilder.Append(" values (");
			sqlBuilder.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@LabelDate,@CostName,@CostType,@IsOrlModel,@CostMoney,@Remark);");
			
		    // Array order must match the index assignments that follow (TID is 0, Remark is 12);
		    // reorder both together.
		    SqlParameter[] sqlParameters = {		
                     new SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier, 16),
                     new SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar, 50),
                     new SqlParameter("@CreateDateTime", System.Data.SqlDbType.DateTime, 8),
                     new SqlParameter("@CreatePersonID", System.Data.SqlDbType.VarChar, 50),
                     new SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime, 8),
                     new SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar, 50),
                     new SqlParameter("@IsDelete", System.Data.SqlDbType.Int, 4),
                     new SqlParameter("@LabelDate", System.Data.SqlDbType.VarChar, 50),
                     new SqlParameter("@CostName", System.Data.SqlDbType.VarChar, 150),
                     new SqlParameter("@CostType", System.Data.SqlDbType.Int, 4),
                     new SqlParameter("@IsOrlModel", System.Data.SqlDbType.Int, 4),
                     new SqlParameter("@CostMoney", System.Data.SqlDbType.Money, 8),
                     new SqlParameter("@Remark", System.Data.SqlDbType.VarChar, 500)};	
			sqlParameters[0].Value = pEntity.TID; 
			sqlParameters[1].Value = pEntity.SchoolID; 
			sqlParameters[2].Value = pEntity.CreateDateTime; 
			sqlParameters[3].Value = pEntity.CreatePersonID; 
			sqlParameters[4].Value = pEntity.LastUpdateDateTime; 
			sqlParameters[5].Value = pEntity.LastUpdatePersonID; 
			sqlParameters[6].Value = pEntity.IsDelete; 
			sqlParameters[7].Value = pEntity.LabelDate; 
			sqlParameters[8].Value = pEntity.CostName; 
			sqlParameters[9].Value = pEntity.CostType; 
			sqlParameters[10].Value = pEntity.IsOrlModel; 
			sqlParameters[11].Value = pEntity.CostMoney; 
			sqlParameters[12].Value = pEntity.Remark; 
			// The transaction is cast to SqlTransaction, so any other IDbTransaction
			// implementation throws InvalidCastException at this cast.
			if(pTran != null)
				 SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlBuilder.ToString(), sqlParameters);
			else
				 SQLHelper.ExecuteNonQuery(CommandType.Text, sqlBuilder.ToString(), sqlParameters);
		}
		/// <summary>
		/// 通过主键获取一个实体
		/// </summary>
		public  MS44_SchoolCostDetailInfo GetByID(System.Guid? pID)
		{
			// A null key returns null without touching the database.
			if(pID==null)
				return null;
		    string id_str = pID.ToString();
			StringBuilder sqlstr = new StringBuilder();
			// A row is found only if it has this TID, is not logically deleted and belongs to the
			// current school; any other case yields null from the method.
			sqlstr.AppendFormat("select * from [MS44_SchoolCostDetail] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id_str, CurrentUserInfo.SchoolID);	
			MS44_SchoolCostDetailInfo entity = null;
			
			using(SqlDataReader reader=SQLHelper.ExecuteReader(sqlstr.ToString()))
			{
				// The loop body returns on the first row, so it acts as a single if; returning
				// inside the using still disposes the reader.
				while(reader.Read())
				{
				    MS44_SchoolCostDetailDAO.Load(reader,out entity);
					return entity;
				}
			}
			return null;
		}
		/// <summary>
		/// 通过主键获取一个实体
		/// </summary>
		MS44_SchoolCostDetailInfo ICRUDable<MS44_SchoolCostDetailInfo>.GetByID(object pID)
		{ 
			// A boxed Guid or null converts to Guid? here; an object of any other type throws
			// InvalidCastException.
			System.Guid? id=(System.Guid?)pID; 
			return this.GetByID(id);
		}
		/// <summary>
		/// 获取所有实体
		/// </summary>
		/// <param name="pIncludeDeleted">是否包含逻辑删除的实体</param>
		public MS44_SchoolCostDetailInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder sqlBuilder =new StringBuilder();
			// With pIncludeDeleted true, the 1=1 placeholder leaves the school filter as the only
			// condition, so deleted rows are returned too.
			if(pIncludeDeleted)
				sqlBuilder.AppendFormat("select * from [MS44_SchoolCostDetail] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
			else
				sqlBuilder.AppendFormat("select * from [MS44_SchoolCostDetail] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
			
			List<MS44_SchoolCostDetailInfo> entities=new List<MS44_SchoolCostDetailInfo>();
			using(SqlDataReader reader=SQLHelper.ExecuteReader(sqlBuilder.ToString()))
			{
				while(reader.Read())
				{
				    MS44_SchoolCostDetailInfo entity;
				    MS44_SchoolCostDetailDAO.Load(reader, out entity);
					entities.Add(entity);
				}
			}
			// No matching rows gives an empty array, not null.
			return entities.ToArray();
		}
		  
		
		/// <summary>
		/// 获取所有实体
		/// </summary>
		public MS44_SchoolCostDetailInfo[] GetAll()
		{
			// The parameterless form excludes logically deleted rows.
			return  GetAll(false);
		}
		
		/// <summary>
		/// 修改一个实体在事务中
		/// </summary>
		public void Update(MS44_SchoolCostDetailInfo pEntity, IDbTransaction pTran)
		{
			// Like Create, SchoolID and the last-update fields are overwritten from the current
			// user; creation fields and IsDelete are not in the set list, so they keep their
			// stored values.
			if(pEntity == null)
				throw new System.ArgumentNullException("pEntity");
			pEntity.SchoolID=this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID=this.CurrentUserInfo.PersonID;
			
			StringBuilder sqlBuilder = new StringBuilder();
			sqlBuilder.Append("update [MS44_SchoolCostDetail] set ");
			// Every listed column is written from the entity, including null properties, unlike
			// UpdateNotNull, which skips them.
			sqlBuilder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[LabelDate]=@LabelDate,[CostName]=@CostName,[CostType]=@CostType,[IsOrlModel]=@IsOrlModel,[CostMoney]=@CostMoney,[Remark]=@Remark");
			// Matching on both TID and SchoolID means a key from another school updates nothing;
			// no error is raised, since the affected count is not checked. IsDelete is not
			// filtered, so a logically deleted row can still be updated.
			sqlBuilder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
            SqlParameter[] sqlParameters = {
                     new SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime, 8),
                     new SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar, 50),
                     new SqlParameter("@LabelDate", System.Data.SqlDbType.VarChar, 50),
                     new SqlParameter("@CostName", System.Data.SqlDbType.VarChar, 150),
                     new SqlParameter("@CostType", System.Data.SqlDbType.Int, 4),
                     new SqlParameter("@IsOrlModel", System.Data.SqlDbType.Int, 4),
                     new SqlParameter("@CostMoney", System.Data.SqlDbType.Money, 8),
                     new SqlParameter("@Remark", System.Data.SqlDbType.VarChar, 500),
                     new SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier, 16),
                     new SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar, 50)};
			sqlParameters[0].Value = pEntity.LastUpdateDateTime; 
			sqlParameters[1].Value = pEntity.LastUpdatePersonID; 
			sqlParameters[2].Value = pEntity.LabelDate; 
			sqlParameters[3].Value = pEntity.CostName; 
			sqlParameters[4].Value = pEntity.CostType; 
			sqlParameters[5].Value = pEntity.IsOrlModel; 
			sqlParameters[6].Value = pEntity.CostMoney; 
			sqlParameters[7].Value = pEntity.Remark; 
			sqlParameters[8].Value = pEntity.TID; 
			// The school parameter comes from the current user, with null turned into an empty
			// string, so a user without a school matches only rows whose SchoolID is empty.
			sqlParameters[9].Value = CurrentUserInfo.SchoolID ?? string.Empty; 
			if(pTran != null)
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlBuilder.ToString(), sqlParameters);
			else
				SQLHelper.ExecuteNonQuery(CommandType.Text, sqlBuilder.ToString(), sqlParameters);
				
		}
		/// <summary>
		/// 修改一个实体
		/// </summary>
		public  void Update(MS44_SchoolCostDetailInfo pEntity)
		{
			// Forwards with a null transaction, giving a standalone update.
			this.Update( pEntity,  null);
		}
		/// <summary>
		///修改一个实体的部分属性
		/// </summary>
		public void UpdateNotNull(MS44_SchoolCostDetailInfo pEntity, IDbTransaction pTran)
		{
			// Builds the set list only from non-null properties, so callers can change some
			// columns without overwriting the rest; nessesaryComma records whether any column was
			// added.
			if(pEntity == null)
				throw new System.ArgumentNullException("pEntity");
			// SchoolID and the last-update fields are stamped first, so the checks below see the
			// stamped values.
			pEntity.SchoolID=this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID=this.CurrentUserInfo.PersonID;
			
			bool nessesaryComma = false;
			List<SqlParameter> sp = new List<SqlParameter>();
			StringBuilder sqlBuilder = new StringBuilder();
			sqlBuilder.Append("update [MS44_SchoolCostDetail] set ");
			// LastUpdateDateTime was assigned just above, so this branch runs on every call and
			// the timestamp is always written.
			if(pEntity.LastUpdateDateTime!=null)
			{
				sqlBuilder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,"); 
				SqlParameter p0 = new SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime, 8); 
				p0.Value = pEntity.LastUpdateDateTime;
				sp.Add(p0);
				nessesaryComma = true;
			}
			if(pEntity.LastUpdatePersonID!=null)
			{
				sqlBuilder.Append("[LastUpdatePersonID]=@LastUpdatePersonID,"); 
				SqlParameter p1 = new SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar, 50); 
				p1.Value = pEntity.LastUpdatePersonID;
				sp.Add(p1);
				nessesaryComma = true;
			}
			// From here on, each property is written only when the caller set it; a null property
			// leaves its column unchanged rather than clearing it.
			if(pEntity.LabelDate!=null)
			{
				sqlBuilder.Append("[LabelDate]=@LabelDate,"); 
				SqlParameter p2 = new SqlParameter("@LabelDate", System.Data.SqlDbType.VarChar, 50); 
				p2.Value = pEntity.LabelDate;
				sp.Add(p2);
				nessesaryComma = true;
			}
			if(pEntity.CostName!=null)
			{
				sqlBuilder.Append("[CostName]=@CostName,"); 
				SqlParameter p3 = new SqlParameter("@CostName", System.Data.SqlDbType.VarChar, 150); 
				p3.Value = pEntity.CostName;
				sp.Add(p3);
				nessesaryComma = true;
			}
			if(pEntity.CostType!=null)
			{
				sqlBuilder.Append("[CostType]=@CostType,"); 
				SqlParameter p4 = new SqlParameter("@CostType", System.Data.SqlDbType.Int, 4); 
				p4.Value = pEntity.CostType;
				sp.Add(p4);
				nessesaryComma = true;
			}
			if(pEntity.IsOrlModel!=null)
			{
				sqlBuilder.Append("[IsOrlModel]=@IsOrlModel,"); 
				SqlParameter p5 = new SqlParameter("@IsOrlModel", System.Data.SqlDbType.Int, 4); 
				p5.Value = pEntity.IsOrlModel;
				sp.Add(p5);
				nessesaryComma = true;
			}
			if(pEntity.CostMoney!=null)
			{
				sqlBuilder.Append("[CostMoney]=@CostMoney,"); 
				SqlParameter p6 = new SqlParameter("@CostMoney", System.Data.SqlDbType.Money, 8); 
				p6.Value = pEntity.CostMoney;
				sp.Add(p6);
				nessesaryComma = true;
			}
			if(pEntity.Remark!=null)
			{
				sqlBuilder.Append("[Remark]=@Remark,"); 
				SqlParameter p7 = new SqlParameter("@Remark", System.Data.SqlDbType.VarChar, 500); 
				p7.Value = pEntity.Remark;
				sp.Add(p7);
				nessesaryComma = true;
			}
			if(!nessesaryComma) 
				return;
			// Drops the trailing comma left by the last fragment, e.g.
			// "[LastUpdateDateTime]=@LastUpdateDateTime,[CostName]=@CostName," loses its final
			// comma before the where clause is added.
			sqlBuilder.Remove(sqlBuilder.Length-1,1);
			sqlBuilder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");	
			SqlParameter p_pKey = new SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier, 16); 
			p_pKey.Value = pEntity.TID; 
			sp.Add(p_pKey);
			SqlParameter p_school = new SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar, 50); 
			// Same school scoping as Update: the key must belong to the current school, and a null
			// school becomes an empty string.
			p_school.Value = CurrentUserInfo.SchoolID ?? string.Empty; 
			sp.Add(p_school);
			
			if(pTran != null)
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlBuilder.ToString(), sp.ToArray());
			else
				SQLHelper.ExecuteNonQuery(CommandType.Text, sqlBuilder.ToString(), sp.ToArray());
		}
		
		/// <summary>
		/// 修改一个实体的部分属性
		/// </summary>
		public  void UpdateNotNull(MS44_SchoolCostDetailInfo pEntity)
		{
			// Forwards with a null transaction.
			this.UpdateNotNull(pEntity, null);
		}				
		
		/// <summary>
		/// 逻辑删除一个实体
		/// (即：修改实体的IsDelete属性值。1表示已删除。0表示未删除。)
		/// </summary>
		public void Delete(MS44_SchoolCostDetailInfo pEntity)
		{
			// Forwards with a null transaction.
			this.Delete(pEntity, null);
		}
		/// <summary>
		/// 在事务中逻辑删除一个实体
		/// (即：修改实体的IsDelete属性值。1表示已删除。0表示未删除。)
		/// </summary>
		public void Delete(MS44_SchoolCostDetailInfo pEntity, IDbTransaction pTran)
		{
			if(pEntity == null)
				throw new System.ArgumentNullException("pEntity");
			// Unlike the Guid? overload, which returns silently on null, an entity without a key
			// is rejected with an exception.
			if(pEntity.TID==null )
			    throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
			 this.Delete(pEntity.TID, pTran);
		}
		
		/// <summary>
		/// 在事务中逻辑删除指定主键值的实体
		/// </summary>
		public void Delete(System.Guid? pID, IDbTransaction pTran)
		{
			// A null key is ignored without error.
			if(pID==null)
				return;
			StringBuilder sqlstr= new StringBuilder();
		    // The timestamp here comes from the database server's getdate(), whereas Create and
		    // Update use the application's DateTime.Now. Parameters are matched by name, so their
		    // order in the array does not matter.
		    sqlstr.AppendFormat("update [MS44_SchoolCostDetail] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] sqlParameters = new SqlParameter[] 
                        {
                            new SqlParameter { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID },
                            new SqlParameter { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value =CurrentUserInfo.SchoolID },
                            new SqlParameter { ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value = pID}
                        };
			if(pTran != null)
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlstr.ToString(), sqlParameters);
			else
				SQLHelper.ExecuteNonQuery(CommandType.Text, sqlstr.ToString(), sqlParameters);
		}
		
		/// <summary>
		/// 在事务中逻辑删除指定主键值的实体
		/// </summary>
		void ICRUDable<MS44_SchoolCostDetailInfo>.Delete(object pID, IDbTransaction pTran)
		{ 
			// A boxed Guid or null converts; any other type throws InvalidCastException.
			System.Guid? id=(System.Guid?)pID; 
			this.Delete(id,pTran);
		}
		/// <summary>
		/// 在事务中逻辑删除一组实体。<see cref="DALMERO.Infrastructure.Utility.DataAccess.ICRUDable{T}.Delete(T, IDbTransaction)"/>
		/// </summary>
		public void Delete(MS44_SchoolCostDetailInfo[] pEntities, IDbTransaction pTran)
		{
			// A null array throws NullReferenceException at Length; a null element throws
			// ArgumentNullException, while an element with a null TID is passed on as a null key.
			System.Guid?[] pIDs=new System.Guid?[pEntities.Length];
			for(int i=0;i<pEntities.Length;i++)
			{
			    if(pEntities[i] == null)
				   throw new System.ArgumentNullException("pEntity");
				pIDs[i] = pEntities[i].TID;
			}
			this.Delete(pIDs,pTran);
		}
		/// <summary>
		/// 逻辑删除一组实体。<see cref="DALMERO.Infrastructure.Utility.DataAccess.ICRUDable{T}.Delete(T[])"/>
		/// </summary>
		public void Delete(MS44_SchoolCostDetailInfo[] pEntities)
		{
			this.Delete(pEntities, null);
		}
		/// <summary>
		/// 逻辑删除一组指定主键值的实体。<see cref="DALMERO.Infrastructure.Utility.DataAccess.ICRUDable{T}.Delete(object[])"/>
		/// </summary>
		public void Delete(System.Guid?[] pIDs)
		{
		    this.Delete(pIDs, null);
		}
		/// <summary>
		/// 在事务中逻辑删除一组指定主键值的实体。<see cref="DALMERO.Infrastructure.Utility.DataAccess.ICRUDable{T}.Delete(object[], IDbTransaction)"/>
		/// </summary>
		public void Delete(System.Guid?[] pIDs, IDbTransaction pTran)
		{
		    // A null or empty key list returns without running any statement.
		    if(pIDs == null || pIDs.Length == 0)
			   return;
			StringBuilder strIDs=new StringBuilder();
			// Each key is quoted and followed by a comma, so two keys give "'id1','id2',"; the
			// Substring below removes the final comma. A null Guid? turns into an empty string and
			// so appears as ''.
			foreach(System.Guid? id in pIDs)
				strIDs.AppendFormat("'{0}',",id.ToString());
		    StringBuilder sqlBuilder = new StringBuilder();
			// All keys are soft-deleted by a single statement, and only those in the current
			// school are affected; keys from other schools are skipped without error.
			sqlBuilder.Append("update [MS44_SchoolCostDetail] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in ("+strIDs.ToString().Substring(0, strIDs.ToString().Length-1)+") and [SchoolID]=@SchoolID;");
		    SqlParameter[] sqlParameters = new SqlParameter[] 
                        {
                            new SqlParameter { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID },
                            new SqlParameter { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value =CurrentUserInfo.SchoolID }
                        };
			if(pTran != null)
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlBuilder.ToString(), sqlParameters);
			else
				SQLHelper.ExecuteNonQuery(CommandType.Text, sqlBuilder.ToString(), sqlParameters);
		}
		/// <summary>
		/// 在事务中逻辑删除一组指定主键值的实体。<see cref="DALMERO.Infrastructure.Utility.DataAccess.ICRUDable{T}.Delete(object[], IDbTransaction)"/>
		/// </summary>
		void  ICRUDable<MS44_SchoolCostDetailInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
			// Enumerable.Cast throws ArgumentNullException for a null array and
			// InvalidCastException for any element that is not a boxed Guid or null.
			Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
		    this.Delete(ids, pTran);
		}
		/// <summary>
		/// 逻辑删除一组指定主键值的实体。<see cref="DALMERO.Infrastructure.Utility.DataAccess.ICRUDable{T}.Delete(object[])"/>
		/// </summary>
		void  ICRUDable<MS44_SchoolCostDetailInfo>.Delete(object[] pIDs)
		{
		    // Same conversion as the transactional overload, then forwarded with a null
		    // transaction.
		    Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
			this.Delete(ids, null);
		}
		#endregion
		#region IQueryable 成员

		/// <summary>
		/// 查询
		/// </summary>
		public MS44_SchoolCostDetailInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
    		// Fixed filters come first: only rows that are not deleted and that belong to the
    		// current school can be returned, whatever conditions the caller passes.
    		StringBuilder sqlstr = new StringBuilder();
			sqlstr.AppendFormat("select * from [MS44_SchoolCostDetail] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
			// Whatever text SQLUtil produces for the conditions and the ordering is appended
			// directly after the fixed filter.
			sqlstr.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			sqlstr.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			List<MS44_SchoolCostDetailInfo> entities = new List<MS44_SchoolCostDetailInfo>();
			using(SqlDataReader reader = SQLHelper.ExecuteReader(sqlstr.ToString()))
			{
				while(reader.Read())
				{
				   MS44_SchoolCostDetailInfo entity;
				   MS44_SchoolCostDetailDAO.Load(reader,out entity);
				   entities.Add(entity);
				}
			}
			return entities.ToArray();
		}

	    /// <summary>
	    /// 分页显示:MS44_SchoolCostDetail
	    /// </summary>
	    /// <param name="pWhereConditions">查询条件数组. 如果为Null或数组长度为0, 则表示无条件查询， 否则， 使用AND联接所有条件</param>
	    /// <param name="pOrderBys">排序条件数组,如果为Null或数组长度为0, 则表示无排序条件</param>
	    /// <param name="pPageSize">页面大小, 表示每页记录. 必须是正整数, 必须大于或等于1</param>
	    /// <param name="pCurrentPageIndex">当前页面索引, 第一页的索引是0</param>
	    public PagedQueryResult<MS44_SchoolCostDetailInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
		    // Two statements share the same filter: sqlstr1 fetches one page of rows and sqlstr2
		    // counts all matching rows, so RowCount and PageCount describe the whole result.
		    StringBuilder sqlstr1 = new StringBuilder();
			StringBuilder sqlstr2 = new StringBuilder();
			StringBuilder orderstr = new StringBuilder();
			sqlstr1.AppendFormat("select * from [MS44_SchoolCostDetail]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
			sqlstr2.AppendFormat("select count(1) from [MS44_SchoolCostDetail]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
			if(pWhereConditions != null)
			{
			    foreach(IWhereCondition condition in pWhereConditions)
				{
				    // Each condition's expression is appended with " and " to both statements,
				    // which keeps the count in step with the page query.
				    sqlstr1.AppendFormat(" and {0}",condition.GetExpression());
					sqlstr2.AppendFormat(" and {0}",condition.GetExpression());
				}
			}
			if(pOrderBys != null && pOrderBys.Length > 0)
			{
				foreach(OrderBy order in pOrderBys)
				{
					// Field names are wrapped in brackets; any Direction other than Asc sorts
					// descending.
					orderstr.AppendFormat("[{0}] {1},", order.FieldName, order.Direction == OrderByDirections.Asc ? "asc" : "desc");
				}
				// Removes the trailing comma after the last order term.
				orderstr.Remove(orderstr.Length-1, 1);
			}
			else
			    orderstr.Append("[TID] desc");
			// Wraps the filtered select as derived table t and numbers its rows in the chosen
			// order, so a page can be cut by row number.
			sqlstr1.Insert(0, "select * from (select row_number() over(order by " + orderstr.ToString() + ") as ___rn, t.* from (");
		    // Pages are zero-based: with a page size of 10 and index 2, rows with ___rn from 21 to
		    // 30 are returned; index 0 gives rows 1 to 10.
		    sqlstr1.AppendFormat(") as t ) as a where ___rn >{0} and ___rn <={1} order by ___rn",pPageSize * pCurrentPageIndex,pPageSize * (pCurrentPageIndex+1));
			PagedQueryResult<MS44_SchoolCostDetailInfo> result = new PagedQueryResult<MS44_SchoolCostDetailInfo>();
			List<MS44_SchoolCostDetailInfo> pageOfRecords = new List<MS44_SchoolCostDetailInfo>();
			using(SqlDataReader reader = SQLHelper.ExecuteReader(sqlstr1.ToString()))
			{
				while(reader.Read())
				{
					MS44_SchoolCostDetailInfo entity;
					MS44_SchoolCostDetailDAO.Load(reader,out entity);
					pageOfRecords.Add(entity);
				}
			}
			result.Entities = pageOfRecords.ToArray();	
			// The count is a separate round trip outside any transaction, so rows written between
			// the two statements can make it differ from the page.
			int totalRecords = Convert.ToInt32(SQLHelper.ExecuteScalar(sqlstr2.ToString()));
			result.RowCount = totalRecords;
			int more;
			// Rounds up: 25 rows at 10 per page gives a quotient of 2 and a remainder of 5, so
			// PageCount becomes 3. A page size of 0 throws DivideByZeroException here.
			result.PageCount = System.Math.DivRem(totalRecords, pPageSize,out more);
			if(more > 0)
				result.PageCount++;
			return result;
						
		}
		/// <summary>
		/// 根据实体的非空属性进行相等查询
		/// </summary>	
		public MS44_SchoolCostDetailInfo[] QueryByEntity(MS44_SchoolCostDetailInfo pQueryEntity, OrderBy[] pOrderBys)
		{
		      // Equality conditions from the entity's non-null properties, combined with the fixed
		      // school and IsDelete filters inside Query.
		      return Query(GetWhereConditionByEntity(pQueryEntity), pOrderBys);
		}	
		/// <summary>
		/// 根据实体的非空属性进行相等查询
		/// </summary>	
		public PagedQueryResult<MS44_SchoolCostDetailInfo> PagedQueryByEntity(MS44_SchoolCostDetailInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
		    // Same conversion as QueryByEntity, but the result is paged.
		    IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);
		    return PagedQuery(wheres, pOrderBys, pPageSize, pCurrentPageIndex);
		}
		/// <summary>
		/// 根据实体的非空属性值获得查询组合条件数组（组合条件间是AND关系）
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(MS44_SchoolCostDetailInfo pQueryEntity)
		{
			// A null query entity throws NullReferenceException on the first property read; an
			// entity with no properties set gives an empty array, which matches every row the
			// caller's filters allow.
			List<EqualsCondition> whereList = new List<EqualsCondition>();
			
			// SchoolID and IsDelete are not turned into conditions, since Query and PagedQuery
			// already fix them to the current school and not deleted.
			if(pQueryEntity.TID!=null)
			{
			    whereList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
			if(pQueryEntity.CreateDateTime!=null)
			{
			    whereList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			if(pQueryEntity.CreatePersonID!=null)
			{
			    whereList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			if(pQueryEntity.LastUpdateDateTime!=null)
			{
			    whereList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			if(pQueryEntity.LastUpdatePersonID!=null)
			{
			    whereList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			if(pQueryEntity.LabelDate!=null)
			{
			    whereList.Add(new EqualsCondition() { FieldName = "LabelDate", Value = pQueryEntity.LabelDate });
			}
			if(pQueryEntity.CostName!=null)
			{
			    whereList.Add(new EqualsCondition() { FieldName = "CostName", Value = pQueryEntity.CostName });
			}
			if(pQueryEntity.CostType!=null)
			{
			    whereList.Add(new EqualsCondition() { FieldName = "CostType", Value = pQueryEntity.CostType });
			}
			if(pQueryEntity.IsOrlModel!=null)
			{
			    whereList.Add(new EqualsCondition() { FieldName = "IsOrlModel", Value = pQueryEntity.IsOrlModel });
			}
			if(pQueryEntity.CostMoney!=null)
			{
			    whereList.Add(new EqualsCondition() { FieldName = "CostMoney", Value = pQueryEntity.CostMoney });
			}
			if(pQueryEntity.Remark!=null)
			{
			    whereList.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });
			}
			return whereList.ToArray();
		}		
		#endregion

		/// <summary>
		/// Builds a fresh entity from the reader's current row; callers must have called Read
		/// first. Columns are read by name, so each select feeding this needs all thirteen columns.
		/// </summary>
		public static void Load(IDataReader pReader, out MS44_SchoolCostDetailInfo pInstance)
		{
		    pInstance = new MS44_SchoolCostDetailInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle() { IsNewEntity = false, IsDirty = false };
			// A SQL NULL leaves the property at its default instead of being assigned; every other
			// value is cast straight to the property's type, and a column type that does not match
			// throws InvalidCastException.
			if(pReader["TID"] != DBNull.Value) 
				pInstance.TID = (System.Guid?)pReader["TID"];
			if(pReader["SchoolID"] != DBNull.Value) 
				pInstance.SchoolID = (System.String)pReader["SchoolID"];
			if(pReader["CreateDateTime"] != DBNull.Value) 
				pInstance.CreateDateTime = (System.DateTime?)pReader["CreateDateTime"];
			if(pReader["CreatePersonID"] != DBNull.Value) 
				pInstance.CreatePersonID = (System.String)pReader["CreatePersonID"];
			if(pReader["LastUpdateDateTime"] != DBNull.Value) 
				pInstance.LastUpdateDateTime = (System.DateTime?)pReader["LastUpdateDateTime"];
			if(pReader["LastUpdatePersonID"] != DBNull.Value) 
				pInstance.LastUpdatePersonID = (System.String)pReader["LastUpdatePersonID"];
			if(pReader["IsDelete"] != DBNull.Value) 
				pInstance.IsDelete = (int?)pReader["IsDelete"];
			if(pReader["LabelDate"] != DBNull.Value) 
				pInstance.LabelDate = (System.String)pReader["LabelDate"];
			if(pReader["CostName"] != DBNull.Value) 
				pInstance.CostName = (System.String)pReader["CostName"];
			if(pReader["CostType"] != DBNull.Value) 
				pInstance.CostType = (int?)pReader["CostType"];
			if(pReader["IsOrlModel"] != DBNull.Value) 
				pInstance.IsOrlModel = (int?)pReader["IsOrlModel"];
			// A money column is returned by the reader as a decimal, which is why it is cast to
			// Decimal?.
			if(pReader["CostMoney"] != DBNull.Value) 
				pInstance.CostMoney = (System.Decimal?)pReader["CostMoney"];
			if(pReader["Remark"] != DBNull.Value) 
				pInstance.Remark = (System.String)pReader["Remark"];
		}
    }
}
