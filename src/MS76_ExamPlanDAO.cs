/*
 * Reads and writes rows of the [MS76_ExamPlan] table as MS76_ExamPlanInfo objects, limited to the
 * school of CurrentUserInfo. Each read filters on that SchoolID, and each write sets SchoolID and
 * the audit columns from the current user before the SQL is built. Deletes are soft: they set
 * IsDelete to 1 and leave the row in place, and reads skip such rows unless GetAll(true) is used.
 * The overloads without a transaction pass null to the ones that take one, and those run through
 * SQLHelper either inside the given SqlTransaction or on their own. Load turns the current reader
 * row into an entity for every read method.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Entity;
using DALMERO.DAL.Base;
using DALMERO.Utility;
namespace DALMERO.DAL
{
	/// <summary>
	/// MS76_ExamPlan数据访问对象。
	/// </summary>
	public class MS76_ExamPlanDAO:BaseWSDAO, ICRUDable<MS76_ExamPlanInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS76_ExamPlanInfo>
	{
    /// <summary>
	/// 构造函数。
	/// </summary>
	/// <param name="pUserInfo">用户信息对象</param>
	public MS76_ExamPlanDAO(WSUserInfo pUserInfo):base(pUserInfo)
	{    }
	#region ICRUDable 成员
	
	/// <summary>
	/// 创建一个新的MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pEntity">要创建的MS76_ExamPlanInfo对象</param>
	public void Create(MS76_ExamPlanInfo pEntity)
	{
	// Passing null makes the two-argument overload run the insert outside any transaction.
	Create(pEntity, null);
	}
	/// <summary>
	/// 在指定的事务中创建一个新的MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pEntity">要创建的MS76_ExamPlanInfo对象</param>
	/// <param name="pTran">要用来创建的事务对象</param>
	public void Create(MS76_ExamPlanInfo pEntity,IDbTransaction pTran)
	{
		if(pEntity==null)
		{
			throw new ArgumentNullException("pEntity");
		}
		// These assignments overwrite whatever the caller put in the entity. SchoolID, creator and
		// updater come from the current user, both timestamps come from the local clock, and
		// IsDelete is forced to 0 so the new row is visible to the reads. TID is taken from the
		// entity as given and is not set here.
		pEntity.SchoolID=CurrentUserInfo.SchoolID;
		pEntity.CreateDateTime=DateTime.Now;
		pEntity.CreatePersonID=CurrentUserInfo.PersonID;
		pEntity.LastUpdateDateTime=DateTime.Now;
		pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
		pEntity.IsDelete=0;
		StringBuilder strSql=new StringBuilder();
		strSql.Append("insert into [MS76_ExamPlan](");
		strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[Name],[Range],[IsComplete],[IsEnabled],[PlanType])");
		strSql.Append(" values (");
		strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@Name,@Range,@IsComplete,@IsEnabled,@PlanType);");
		// The position of each parameter in this array is what the index assignments below rely
		// on. The sizes match the column types named in the insert.
		SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@Name", SqlDbType.VarChar,150),
					new SqlParameter("@Range", SqlDbType.VarChar,150),
					new SqlParameter("@IsComplete", SqlDbType.Int,4),
					new SqlParameter("@IsEnabled", SqlDbType.Int,4),
					new SqlParameter("@PlanType", SqlDbType.VarChar,150)};
		// Indexes must stay in step with the array above. For example, index 7 is @Name and index
		// 11 is @PlanType; reordering either side silently writes values into the wrong columns.
		parameters[0].Value = pEntity.TID;
		parameters[1].Value = pEntity.SchoolID;
		parameters[2].Value = pEntity.CreateDateTime;
		parameters[3].Value = pEntity.CreatePersonID;
		parameters[4].Value = pEntity.LastUpdateDateTime;
		parameters[5].Value = pEntity.LastUpdatePersonID;
		parameters[6].Value = pEntity.IsDelete;
		parameters[7].Value = pEntity.Name;
		parameters[8].Value = pEntity.Range;
		parameters[9].Value = pEntity.IsComplete;
		parameters[10].Value = pEntity.IsEnabled;
		parameters[11].Value = pEntity.PlanType;
		// The cast means only a SqlTransaction is accepted. Any other IDbTransaction
		// implementation throws InvalidCastException here.
		if(pTran!=null)
		{
			SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, strSql.ToString(), parameters);
		}
		else
		{
			SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
		}
	}
	/// <summary>
	/// 通过ID来获取MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pID">要获取的MS76_ExamPlanInfo对象的ID</param>
	/// <returns>指定ID的MS76_ExamPlanInfo对象</returns>
	public MS76_ExamPlanInfo GetByID(Guid? pID)
	{
		// A null ID returns null without touching the database.
		if (pID == null)
		{
			return null;
		}
		string pIDStr=pID.ToString();
		StringBuilder strSql=new StringBuilder();
		// The ID is matched only among undeleted rows of the current school. A soft-deleted row or
		// another school's row therefore yields null, exactly like a missing one.
		strSql.AppendFormat("select * from [MS76_ExamPlan] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", pIDStr,CurrentUserInfo.SchoolID);
		MS76_ExamPlanInfo pInstance=null;
		using(SqlDataReader pReader=SQLHelper.ExecuteReader(strSql.ToString()))
		{
			// Only the first row is loaded, and the break stops there. With no rows, pInstance
			// keeps its initial null.
			while(pReader.Read())
			{
				Load(pReader,out pInstance);
				break;
			}
		}
		return pInstance;
	}
	/// <summary>
	/// 通过ID来获取MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pID">要获取的MS76_ExamPlanInfo对象的ID</param>
	/// <returns>指定ID的MS76_ExamPlanInfo对象</returns>
	MS76_ExamPlanInfo ICRUDable<MS76_ExamPlanInfo>.GetByID(object pID)
	{
		// An unboxing cast: a boxed Guid or null works, and any other type throws
		// InvalidCastException.
		Guid? pIDStr=(Guid?)pID;
		return GetByID(pIDStr);
	}
	/// <summary>
	/// 获取所有的MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pIncludeDeleted">是否要包括标记为已删除的</param>
	/// <returns>所有对象的列表</returns>
	public MS76_ExamPlanInfo[] GetAll(Boolean pIncludeDeleted)
	{
		StringBuilder strSql=new StringBuilder();
		// Both branches keep the school filter. Only the IsDelete condition differs, and 1=1
		// stands in for it when deleted rows are wanted.
		if(pIncludeDeleted)
		{
			strSql.AppendFormat("select * from [MS76_ExamPlan] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
		}
		else
		{
			strSql.AppendFormat("select * from [MS76_ExamPlan] where IsDelete=0  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
		}
		List<MS76_ExamPlanInfo>list=new List<MS76_ExamPlanInfo>();
		using(SqlDataReader pReader=SQLHelper.ExecuteReader(strSql.ToString()))
		{
			while(pReader.Read())
			{
				MS76_ExamPlanInfo pInstance;
				Load(pReader,out pInstance);
				list.Add(pInstance);
			}
		}
		// No matching rows gives an empty array, not null.
		return list.ToArray();
	}
	/// <summary>
	/// 获取所有的MS76_ExamPlanInfo对象。
	/// </summary>
	/// <returns>所有对象的列表</returns>
	public MS76_ExamPlanInfo[] GetAll()
	{
		// The parameterless form excludes soft-deleted rows.
		return GetAll(false);
	}
	/// <summary>
	/// 更新一个MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pEntity">要更新的MS76_ExamPlanInfo对象</param>
	/// <param name="pTran">要使用的事务</param>
	public void Update(MS76_ExamPlanInfo pEntity,IDbTransaction pTran)
	{
		if(pEntity==null)
		{
			throw new ArgumentNullException("pEntity");
		}
		// All editable columns are rewritten from the entity, so a null property clears its
		// column. SchoolID, the creator fields and IsDelete are never changed by this statement.
		// SchoolID is assigned only so the entity agrees with the where clause.
		pEntity.SchoolID=CurrentUserInfo.SchoolID;
		pEntity.LastUpdateDateTime=DateTime.Now;
		pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
		StringBuilder strSql=new StringBuilder();
		strSql.Append("update [MS76_ExamPlan] set ");
		strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[Name]=@Name,[Range]=@Range,[IsComplete]=@IsComplete,[IsEnabled]=@IsEnabled,[PlanType]=@PlanType");
		// Because of the school filter, a TID belonging to another school updates nothing. The
		// affected-row count is not checked, so that case raises no error.
		strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
		SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@Name", SqlDbType.VarChar,150),
					new SqlParameter("@Range", SqlDbType.VarChar,150),
					new SqlParameter("@IsComplete", SqlDbType.Int,4),
					new SqlParameter("@IsEnabled", SqlDbType.Int,4),
					new SqlParameter("@PlanType", SqlDbType.VarChar,150),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
		
		parameters[0].Value = pEntity.LastUpdateDateTime;
		parameters[1].Value = pEntity.LastUpdatePersonID;
		parameters[2].Value = pEntity.Name;
		parameters[3].Value = pEntity.Range;
		parameters[4].Value = pEntity.IsComplete;
		parameters[5].Value = pEntity.IsEnabled;
		parameters[6].Value = pEntity.PlanType;
		parameters[7].Value = pEntity.TID;
		// A null SchoolID on the current user is sent as an empty string instead of a null value.
		parameters[8].Value = (object)CurrentUserInfo.SchoolID ?? string.Empty;
		
		if(pTran!=null)
		{
			SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, strSql.ToString(), parameters);
		}
		else
		{
			SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
		}
    }
    /// <summary>
    /// 更新一个MS76_ExamPlanInfo对象。
    /// </summary>
    /// <param name="pEntity">要更新的MS76_ExamPlanInfo对象</param>
    public void Update(MS76_ExamPlanInfo pEntity)
	{
		// Passing null runs the update without a transaction.
		Update(pEntity,null);
	}
	/// <summary>
	/// 使用指定的MS76_ExamPlanInfo对象更新数据库中对应的条目,但不更新Null值。
	/// </summary>
	/// <param name="pEntity">要更新的MS76_ExamPlanInfo对象</param>
	/// <param name="pTran">更新时使用的事务</param>
	public void UpdateNotNull(MS76_ExamPlanInfo pEntity,IDbTransaction pTran)
	{
		if(pEntity==null)
		{
			throw new ArgumentNullException("pEntity");
		}
		// LastUpdateDateTime is given a value before the checks below. The first check therefore
		// always adds a SET clause, and the early return further down is not reached through this
		// method.
		pEntity.SchoolID=CurrentUserInfo.SchoolID;
		pEntity.LastUpdateDateTime=DateTime.Now;
		pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
		// isContainField records whether at least one SET clause was appended. It decides whether
		// any statement runs at all.
		bool isContainField=false;
		List<SqlParameter> param=new List<SqlParameter>();
		StringBuilder strSql=new StringBuilder();
		strSql.Append("update [MS76_ExamPlan] set ");
		if(pEntity.LastUpdateDateTime != null)
		{
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
			SqlParameter pLastUpdateDateTimeParam=new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime);
			pLastUpdateDateTimeParam.Value=pEntity.LastUpdateDateTime;
			param.Add(pLastUpdateDateTimeParam);
			isContainField=true;
		}
		if(pEntity.LastUpdatePersonID != null)
		{
			strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
			SqlParameter pLastUpdatePersonIDParam=new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
			pLastUpdatePersonIDParam.Value=pEntity.LastUpdatePersonID;
			param.Add(pLastUpdatePersonIDParam);
			isContainField=true;
		}
		// Null properties are skipped, so their columns keep their stored values. For example, if
		// Name is the only non-null editable field, the SET list has LastUpdateDateTime,
		// LastUpdatePersonID (when the user has a PersonID) and Name.
		if(pEntity.Name != null)
		{
			strSql.Append("[Name]=@Name,");
			SqlParameter pNameParam=new SqlParameter("@Name",SqlDbType.VarChar,150);
			pNameParam.Value=pEntity.Name;
			param.Add(pNameParam);
			isContainField=true;
		}
		if(pEntity.Range != null)
		{
			strSql.Append("[Range]=@Range,");
			SqlParameter pRangeParam=new SqlParameter("@Range",SqlDbType.VarChar,150);
			pRangeParam.Value=pEntity.Range;
			param.Add(pRangeParam);
			isContainField=true;
		}
		if(pEntity.IsComplete != null)
		{
			strSql.Append("[IsComplete]=@IsComplete,");
			SqlParameter pIsCompleteParam=new SqlParameter("@IsComplete",SqlDbType.Int,4);
			pIsCompleteParam.Value=pEntity.IsComplete;
			param.Add(pIsCompleteParam);
			isContainField=true;
		}
		if(pEntity.IsEnabled != null)
		{
			strSql.Append("[IsEnabled]=@IsEnabled,");
			SqlParameter pIsEnabledParam=new SqlParameter("@IsEnabled",SqlDbType.Int,4);
			pIsEnabledParam.Value=pEntity.IsEnabled;
			param.Add(pIsEnabledParam);
			isContainField=true;
		}
		if(pEntity.PlanType != null)
		{
			strSql.Append("[PlanType]=@PlanType,");
			SqlParameter pPlanTypeParam=new SqlParameter("@PlanType",SqlDbType.VarChar,150);
			pPlanTypeParam.Value=pEntity.PlanType;
			param.Add(pPlanTypeParam);
			isContainField=true;
		}
		if(!isContainField)
		{
			return;
		}
		// Drops the comma left after the last SET clause.
		strSql.Remove(strSql.Length-1,1);
		strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
		// Parameters are bound by name, so adding the key and school parameters after the SET
		// parameters does not matter.
		SqlParameter IDparameter=new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
		IDparameter.Value=pEntity.TID;
		param.Add(IDparameter);
		SqlParameter schoolIDParameter=new SqlParameter("@SchoolID",SqlDbType.VarChar,50);
		schoolIDParameter.Value=(object)CurrentUserInfo.SchoolID ?? string.Empty;
		param.Add(schoolIDParameter);
		if(pTran!=null)
		{
			SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, strSql.ToString(), param.ToArray());
		}
		else
		{
			SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), param.ToArray());
		}
	}
	/// <summary>
	/// 更新一个MS76_ExamPlanInfo对象,但不更新Null值。
	/// </summary>
	/// <param name="pEntity">要更新的MS76_ExamPlanInfo对象</param>
	public void UpdateNotNull(MS76_ExamPlanInfo pEntity)
	{
		// Passing null runs the partial update without a transaction.
		UpdateNotNull(pEntity,null);
	}
	
    /// <summary>
	/// 删除一个MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pEntity">要删除的MS76_ExamPlanInfo对象</param>
	public void Delete(MS76_ExamPlanInfo pEntity)
	{
		// Passing null runs the soft delete without a transaction.
		Delete(pEntity,null);
	}
	/// <summary>
	/// 在指定的事务中删除一个MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pEntity">要删除的MS76_ExamPlanInfo对象</param>
	/// <param name="pTran">执行删除时用的事务</param>
	public void Delete(MS76_ExamPlanInfo pEntity,IDbTransaction pTran)
	{
		if(pEntity==null)
		{
			throw new ArgumentNullException("pEntity");
		}
		// An entity without a key is rejected here. Delete(Guid?, ...) quietly returns on a null
		// ID instead.
		if(pEntity.TID==null)
		{
			throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
		}
		Delete(pEntity.TID,pTran);
	}
	/// <summary>
	/// 在指定的事务中删除ID指定的MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pID">要删除的MS76_ExamPlanInfo对象的ID</param>
	/// <param name="pTran">执行删除时用的事务</param>
	public void Delete(Guid? pID,IDbTransaction pTran)
	{
		// A null ID does nothing.
		if(pID==null)
		{
			return ;
		}
		StringBuilder strSql=new StringBuilder();
		// A soft delete. The timestamp comes from the server clock via getdate(), not from
		// DateTime.Now as in Create and Update. Rows of other schools are left untouched.
		strSql.AppendFormat("update [MS76_ExamPlan] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
		SqlParameter[] parameters={
			new SqlParameter
				{ ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
			new SqlParameter
				{ ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
			new SqlParameter
				{ ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}
		};
		if(pTran!=null)
		{
			SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text,strSql.ToString(), parameters);
		}
		else
		{
			SQLHelper.ExecuteNonQuery( CommandType.Text,strSql.ToString(), parameters);
		}
	}
	/// <summary>
	/// 在指定的事务中删除ID指定的MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pID">要删除的MS76_ExamPlanInfo对象的ID</param>
	/// <param name="pTran">执行删除时用的事务</param>
	void ICRUDable<MS76_ExamPlanInfo>.Delete(object pID,IDbTransaction pTran)
	{
		// The same unboxing rule as in GetByID(object) applies: a non-Guid value throws
		// InvalidCastException.
		Guid? pIDTemp=(Guid?)pID;
		Delete(pIDTemp,pTran);
	}
	/// <summary>
	/// 在指定的事务中删除多个MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pEntities">要删除的MS76_ExamPlanInfo对象数组</param>
	/// <param name="pTran">执行删除时用的事务</param>
	public void Delete(MS76_ExamPlanInfo[] pEntities,IDbTransaction pTran)
	{
		// A null array fails at Length. A null element throws ArgumentNullException, and nothing
		// has been deleted at that point. An entity whose TID is null passes through as a null ID.
		Guid?[] ids=new Guid?[pEntities.Length];
		for (int i = 0; i < pEntities.Length; i++)
		{
			if(pEntities[i]==null)
			{
				throw new ArgumentNullException("pEntity");
			}
			ids[i]=pEntities[i].TID;
		}
		Delete(ids,pTran);
	}
    /// <summary>
	/// 删除多个MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pEntities">要删除的MS76_ExamPlanInfo对象数组</param>
	public void Delete(MS76_ExamPlanInfo[] pEntities)
	{
		Delete(pEntities,null);
	}
	/// <summary>
	/// 删除多个ID指定的MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pIDs">要删除的MS76_ExamPlanInfo对象ID数组</param>
	public void Delete(Guid?[] pIDs)
	{
		Delete(pIDs,null);
	}
	/// <summary>
	/// 在指定的事务中删除多个ID指定的MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pIDs">要删除的MS76_ExamPlanInfo对象ID数组</param>
	/// <param name="pTran">执行删除时用的事务</param>
	public void Delete(Guid?[] pIDs,IDbTransaction pTran)
	{
		// A null or empty list does nothing. This also keeps the Substring below from running on
		// an empty string.
		if (pIDs == null||pIDs.Length==0)
		{
			return ;
		}
		StringBuilder strIDs=new StringBuilder();
		foreach(Guid? id in pIDs)
		{
			// Each ID is quoted and followed by a comma. For example, two IDs give 'a','b', and
			// the Substring below cuts the last comma. A null entry contributes '' because a
			// Nullable without a value prints as an empty string.
			strIDs.AppendFormat("'{0}',", id.ToString());
		}
		StringBuilder strSql=new StringBuilder();
		// One statement marks every listed row of the current school as deleted. IDs from other
		// schools are ignored.
		strSql.Append("update [MS76_ExamPlan] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 "+" where [TID] in (" + strIDs.ToString().Substring(0,strIDs.ToString().Length-1) + ") and [SchoolID]=@SchoolID;");
		SqlParameter[] parameters={
			new SqlParameter
				{ ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
			new SqlParameter
				{ ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}
		};
		if(pTran!=null)
		{
			SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, strSql.ToString(), parameters);
		}
		else
		{
			SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
		}
	}
	/// <summary>
	/// 删除多个ID指定的MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pIDs">要删除的MS76_ExamPlanInfo对象ID数组</param>
	/// <param name="pTran">执行删除时用的事务</param>
	void ICRUDable<MS76_ExamPlanInfo>.Delete(object[] pIDs,IDbTransaction pTran)
	{
		// Enumerable.Cast unboxes each element, so each element must be a boxed Guid or null. A
		// null pIDs makes Cast throw ArgumentNullException.
		Guid?[] ids=pIDs.Cast<Guid?>().ToArray();
		Delete(ids,pTran);
	}
	/// <summary>
	/// 删除多个ID指定的MS76_ExamPlanInfo对象。
	/// </summary>
	/// <param name="pIDs">要删除的MS76_ExamPlanInfo对象ID数组</param>
	void ICRUDable<MS76_ExamPlanInfo>.Delete(object[] pIDs)
	{
		// The same conversion as above, then the delete runs without a transaction.
		Guid?[] ids=pIDs.Cast<Guid?>().ToArray();
		Delete(ids,null);
	}
	#endregion
	#region IQueryable 成员
	/// <summary>
	/// 使用指定的条件获取MS76_ExamPlanInfo对象列表。
	/// </summary>
	/// <param name="pWhereConditions">条件对象数组</param>
	/// <param name="pOrderBys">排序对象</param>
	/// <returns>符合条件的MS76_ExamPlanInfo对象</returns>
	public MS76_ExamPlanInfo[] Query(IWhereCondition[] pWhereConditions,OrderBy[] pOrderBys)
	{
		StringBuilder strSql=new StringBuilder();
		// The fixed filter always applies. The space at the end separates it from the fragments
		// that SQLUtil appends.
		strSql.AppendFormat( "select * from [MS76_ExamPlan] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);
		strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
		strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
		List<MS76_ExamPlanInfo> list=new List<MS76_ExamPlanInfo>();
		using(SqlDataReader pReader=SQLHelper.ExecuteReader(strSql.ToString()))
		{
			while (pReader.Read())
			{
				MS76_ExamPlanInfo pInstance;
				Load(pReader,out pInstance);
				list.Add(pInstance);
			}
		}
		return list.ToArray();
    }
    /// <summary>
	/// 使用指定的条件分页获取MS76_ExamPlanInfo对象列表。
	/// </summary>
	/// <param name="pWhereConditions">条件对象数组</param>
	/// <param name="pOrderBys">排序对象</param>
	/// <param name="pPageSize">每页大小</param>
	/// <param name="pCurrentPageIndex">当前页索引</param>
	/// <returns>符合条件的MS76_ExamPlanInfo对象</returns>
	public PagedQueryResult<MS76_ExamPlanInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys,int pPageSize,int pCurrentPageIndex)
	{
		StringBuilder strSqlSelect=new StringBuilder();
		StringBuilder strSqlSelectCount=new StringBuilder();
		// Unlike Query, this method builds its own condition and order text. Each condition's
		// expression is joined with " and " to both the data query and the count query, so
		// RowCount reflects the same filter as the page.
		strSqlSelect.AppendFormat("select * from [MS76_ExamPlan]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
		strSqlSelectCount.AppendFormat("select count(1) from [MS76_ExamPlan]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
		if(pWhereConditions!=null)
		{
			foreach(IWhereCondition c in pWhereConditions)
			{
				strSqlSelect.AppendFormat(" and {0}",c.GetExpression());
				strSqlSelectCount.AppendFormat(" and {0}",c.GetExpression());
			}
		}
		StringBuilder strSqlOrderBy=new StringBuilder();
		// Each sort entry becomes "[Field] asc" or "[Field] desc" followed by a comma, and the
		// last comma is removed. With no sort entries, [TID] desc is used, because row_number()
		// needs an order.
		if(pOrderBys!=null && pOrderBys.Length>0)
		{
			foreach(OrderBy o in pOrderBys)
			{
				strSqlOrderBy.AppendFormat("[{0}] {1},",o.FieldName,o.Direction==OrderByDirections.Asc?"asc":"desc" );
			}
			strSqlOrderBy.Remove(strSqlOrderBy.Length-1,1);
		}
		else
		{
			strSqlOrderBy.Append("[TID] desc");
		}
		// The filtered select becomes derived table t. Its rows are numbered as ___rn in the
		// chosen order, and the outer query keeps only one page.
		strSqlSelect.Insert(0,"select * from (select row_number() over(order by "+strSqlOrderBy.ToString()+") as ___rn,* from (");
		// Page index is zero-based. For example, pPageSize 10 and index 2 give ___rn >20 and <=30,
		// which is rows 21 to 30.
		strSqlSelect.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}",pPageSize*pCurrentPageIndex,pPageSize*(pCurrentPageIndex+1));
		PagedQueryResult<MS76_ExamPlanInfo> result=new PagedQueryResult<MS76_ExamPlanInfo>();
		List<MS76_ExamPlanInfo> list=new List<MS76_ExamPlanInfo>();
		using(SqlDataReader pReader=SQLHelper.ExecuteReader(strSqlSelect.ToString()))
		{
			while (pReader.Read())
            {
                MS76_ExamPlanInfo pInstance;
				Load(pReader,out pInstance);
				list.Add(pInstance);
			}
		}
		result.Entities=list.ToArray();
		// The count runs as a separate query after the page has been read, and without any
		// transaction.
		int rc=Convert.ToInt32(SQLHelper.ExecuteScalar(strSqlSelectCount.ToString()));
		result.RowCount=rc;
		int m;
		// This rounds up. For example, 25 rows at size 10 give a quotient of 2 and a remainder of
		// 5, so PageCount is 3. A page size of 0 throws DivideByZeroException here.
		result.PageCount=Math.DivRem(rc,pPageSize,out m);
		if(m>0)
		{
			result.PageCount++;
		}
		return result;
	}
	/// <summary>
	/// 使用指定的实体条件获取MS76_ExamPlanInfo对象列表。
	/// </summary>
	/// <param name="pQueryEntity">作为查询条件的实体对象，对象的属性带值则为查询条件。</param>
	/// <param name="pOrderBys">排序对象</param>
	/// <returns>符合条件的MS76_ExamPlanInfo对象</returns>
	public MS76_ExamPlanInfo[] QueryByEntity(MS76_ExamPlanInfo pQueryEntity, OrderBy[] pOrderBys)
	{
		// Each non-null property of the query entity becomes an equality condition, and Query ANDs
		// them onto the school and IsDelete filter.
		IWhereCondition[] pWhereConditions=GetWhereConditionByEntity(pQueryEntity);
		return Query(pWhereConditions,pOrderBys);
	}
	/// <summary>
	/// 分页使用指定的实体条件获取MS76_ExamPlanInfo对象列表。
	/// </summary>
	/// <param name="pQueryEntity">作为查询条件的实体对象，对象的属性带值则为查询条件。</param>
	/// <param name="pOrderBys">排序对象</param>
	/// <param name="pPageSize">每页大小</param>
	/// <param name="pCurrentPageIndex">当前页索引</param>
	/// <returns>符合条件的MS76_ExamPlanInfo对象</returns>
	public PagedQueryResult<MS76_ExamPlanInfo> PagedQueryByEntity(MS76_ExamPlanInfo pQueryEntity, OrderBy[] pOrderBys,int pPageSize,int pCurrentPageIndex)
	{
		// The same entity-to-condition conversion, then paging as in PagedQuery.
		IWhereCondition[] pWhereConditions=GetWhereConditionByEntity(pQueryEntity);
		return PagedQuery(pWhereConditions,pOrderBys,pPageSize,pCurrentPageIndex);
		
	}
	/// <summary>
	/// 根据实体获取查询条件对象集合。
	/// </summary>
	/// <param name="pQueryEntity">作为查询条件的实体对象，对象的属性带值则为查询条件。</param>
	public static IWhereCondition[] GetWhereConditionByEntity(MS76_ExamPlanInfo pQueryEntity)
	{
		// A null pQueryEntity fails at the first property access. SchoolID and IsDelete are not
		// turned into conditions, because the query methods add those filters themselves.
		List<EqualsCondition> list=new List<EqualsCondition>();
		if(pQueryEntity.TID!=null)
		{
			list.Add(new EqualsCondition{FieldName="TID",Value=pQueryEntity.TID});
		}
		if(pQueryEntity.CreateDateTime!=null)
		{
			list.Add(new EqualsCondition{FieldName="CreateDateTime",Value=pQueryEntity.CreateDateTime});
		}
		if(pQueryEntity.CreatePersonID!=null)
		{
			list.Add(new EqualsCondition{FieldName="CreatePersonID",Value=pQueryEntity.CreatePersonID});
		}
		if(pQueryEntity.LastUpdateDateTime!=null)
		{
			list.Add(new EqualsCondition{FieldName="LastUpdateDateTime",Value=pQueryEntity.LastUpdateDateTime});
		}
		if(pQueryEntity.LastUpdatePersonID!=null)
		{
			list.Add(new EqualsCondition{FieldName="LastUpdatePersonID",Value=pQueryEntity.LastUpdatePersonID});
		}
		if(pQueryEntity.Name!=null)
		{
			list.Add(new EqualsCondition{FieldName="Name",Value=pQueryEntity.Name});
		}
		if(pQueryEntity.Range!=null)
		{
			list.Add(new EqualsCondition{FieldName="Range",Value=pQueryEntity.Range});
		}
		if(pQueryEntity.IsComplete!=null)
		{
			list.Add(new EqualsCondition{FieldName="IsComplete",Value=pQueryEntity.IsComplete});
		}
		if(pQueryEntity.IsEnabled!=null)
		{
			list.Add(new EqualsCondition{FieldName="IsEnabled",Value=pQueryEntity.IsEnabled});
		}
		if(pQueryEntity.PlanType!=null)
		{
			list.Add(new EqualsCondition{FieldName="PlanType",Value=pQueryEntity.PlanType});
		}
		return list.ToArray();
    }
    #endregion
    /// <summary>
	/// 将DataReader的当前结果集的当前行转换成特定类型的对象。
	/// </summary>
	/// <param name="pReader">包含数据的SqlDataReader</param>
	/// <param name="pInstance">包装成对象的数据</param>
	public static void Load(IDataReader pReader,out MS76_ExamPlanInfo pInstance)
	{
		// Each instance gets its own PersistenceHandle, and Load is called on it before any field
		// is filled.
		pInstance=new MS76_ExamPlanInfo();
		pInstance.PersistenceHandle= new PersistenceHandle();
		pInstance.PersistenceHandle.Load();
		// DBNull columns are skipped, so those properties keep whatever the constructor set. The
		// casts are unboxing, so each column's stored type must match exactly; for example,
		// IsDelete must come back as a 32-bit integer.
		if(pReader["TID"]!=DBNull.Value)
		{
			pInstance.TID=(Guid?)pReader["TID"];
		}
		if(pReader["SchoolID"]!=DBNull.Value)
		{
			pInstance.SchoolID=(String)pReader["SchoolID"];
		}
		if(pReader["CreateDateTime"]!=DBNull.Value)
		{
			pInstance.CreateDateTime=(DateTime?)pReader["CreateDateTime"];
		}
		if(pReader["CreatePersonID"]!=DBNull.Value)
		{
			pInstance.CreatePersonID=(String)pReader["CreatePersonID"];
		}
		if(pReader["LastUpdateDateTime"]!=DBNull.Value)
		{
			pInstance.LastUpdateDateTime=(DateTime?)pReader["LastUpdateDateTime"];
		}
		if(pReader["LastUpdatePersonID"]!=DBNull.Value)
		{
			pInstance.LastUpdatePersonID=(String)pReader["LastUpdatePersonID"];
		}
		if(pReader["IsDelete"]!=DBNull.Value)
		{
			pInstance.IsDelete=(Int32?)pReader["IsDelete"];
		}
		if(pReader["Name"]!=DBNull.Value)
		{
			pInstance.Name=(String)pReader["Name"];
		}
		if(pReader["Range"]!=DBNull.Value)
		{
			pInstance.Range=(String)pReader["Range"];
		}
		if(pReader["IsComplete"]!=DBNull.Value)
		{
			pInstance.IsComplete=(Int32?)pReader["IsComplete"];
		}
		if(pReader["IsEnabled"]!=DBNull.Value)
		{
			pInstance.IsEnabled=(Int32?)pReader["IsEnabled"];
		}
		if(pReader["PlanType"]!=DBNull.Value)
		{
			pInstance.PlanType=(String)pReader["PlanType"];
		}
	}
	/// <summary>
	/// 使用指定的条件删除试卷相应所有信息。
	/// </summary>
	/// <param name="PlanID">结构ID</param>
	/// <param name="pTran">删除时用的事务</param>
	public void DeleteByExamID(string PlanID,IDbTransaction pTran)
	{
		// A null or empty ID does nothing.
		if (string.IsNullOrEmpty(PlanID))
		{
			return;
		}
		StringBuilder strSql=new StringBuilder();
		// The batch runs only if the plan exists in the current school. It first soft-deletes the
		// plan. Next it soft-deletes the detail and question rows whose ModeID belongs to a
		// TS76_01_ExamPlan_Mode row of that plan, and last it marks those mode rows themselves.
		// The child updates carry no SchoolID filter; they rely on the exists check having matched
		// the plan in the current school.
		strSql.Append(
            @" 
            if exists (select 1 from MS76_ExamPlan where TID=@TID and SchoolID=@SchoolID)
            begin
            update MS76_ExamPlan set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID
            where TID=@TID and SchoolID=@SchoolID

            update TS76_02_ExamPlan_Detail set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID
            where ModeID in (select TID from TS76_01_ExamPlan_Mode where PlanID=@TID)

            update TS76_03_PlanDetail_QsInfo set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID
            where ModeID in (select TID from TS76_01_ExamPlan_Mode where PlanID=@TID)

            update TS76_01_ExamPlan_Mode set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID
            where PlanID=@TID 
            end
            ");
		// @TID is sent as text and compared with the TID column by the server. A PersonID or
		// SchoolID of null is sent as an empty string.
		SqlParameter[] parameters={
			new SqlParameter
				{ ParameterName="@PersonID",SqlDbType=SqlDbType.VarChar,Size=50,Value=(object)CurrentUserInfo.PersonID ?? string.Empty},
			new SqlParameter
				{ ParameterName="@TID",SqlDbType=SqlDbType.VarChar,Size=50,Value=PlanID},
			new SqlParameter
				{ ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=(object)CurrentUserInfo.SchoolID ?? string.Empty}
		};
		if(pTran!=null)
		{
			SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, strSql.ToString(), parameters);
		}
		else
		{
			SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
		}
		
		
    }
     /// <summary>
	/// 改变试卷完成状态。
	/// </summary>
	/// <param name="ModeDetailID">模块ID</param>
	/// <param name="pTran">更改时用的事务</param>
	public void ChangeIsCompleteByModeDetailID(string ModeDetailID,IDbTransaction pTran)
	{
		// A null or empty ID does nothing.
		if (string.IsNullOrEmpty(ModeDetailID))
		{
			return;
		}
		StringBuilder strSql=new StringBuilder();
		// The mode row with this TID supplies its PlanID, and that plan in the current school gets
		// IsComplete=1. If no mode row matches, no plan changes. Nothing here sets IsComplete back
		// to 0.
		strSql.Append(
            @" 
            update MS76_ExamPlan set IsComplete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID
            where TID in (select PlanID from TS76_01_ExamPlan_Mode where TID=@TID) and SchoolID=@SchoolID
 
            ");
		SqlParameter[] parameters={
			new SqlParameter
				{ ParameterName="@PersonID",SqlDbType=SqlDbType.VarChar,Size=50,Value=(object)CurrentUserInfo.PersonID ?? string.Empty},
			new SqlParameter
				{ ParameterName="@TID",SqlDbType=SqlDbType.VarChar,Size=50,Value=ModeDetailID},
			new SqlParameter
				{ ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=(object)CurrentUserInfo.SchoolID ?? string.Empty}
		};
		if(pTran!=null)
		{
			SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, strSql.ToString(), parameters);
		}
		else
		{
			SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
		}


    }
    /// <summary>
	/// 改变试卷结构的完成状态。
	/// </summary>
	/// <param name="PlanID">试卷结构</param>
	/// <param name="pTran">更改时用的事务</param>
	public void ChangeIsCompleteByPlanID(string PlanID, IDbTransaction pTran)
    {
        // A null or empty ID does nothing.
        if (string.IsNullOrEmpty(PlanID))
        {
            return;
        }
        StringBuilder strSql = new StringBuilder();
        // Marks the plan itself complete, keyed directly by its TID within the current school.
        // This is the same effect as ChangeIsCompleteByModeDetailID without the lookup through the
        // mode table.
        strSql.Append(
            @" 
            update MS76_ExamPlan set IsComplete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID
            where TID =@TID and SchoolID=@SchoolID
 
            ");
        SqlParameter[] parameters = {
			new SqlParameter
				{ ParameterName="@PersonID",SqlDbType=SqlDbType.VarChar,Size=50,Value=(object)CurrentUserInfo.PersonID ?? string.Empty},
			new SqlParameter
				{ ParameterName="@TID",SqlDbType=SqlDbType.VarChar,Size=50,Value=PlanID},
			new SqlParameter
				{ ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=(object)CurrentUserInfo.SchoolID ?? string.Empty}
		};
        // Runs inside the caller's SqlTransaction when one is given, otherwise on its own.
        if (pTran != null)
        {
            SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
        }
        else
        {
            SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }

    }
    }
}
