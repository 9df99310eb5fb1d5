/*
 * Reads and writes rows of the MS19_SchoolActivityRight table, always scoped to the school in
 * CurrentUserInfo, which comes from the base class. Create and the Update methods stamp the audit
 * fields and force SchoolID before building parameterized SQL. Every Delete overload is logical:
 * it sets IsDelete to 1 and leaves the row in place. The read and query methods filter to
 * non-deleted rows of the current school, except GetAll(true), and turn each row into an entity
 * through Load. Each write joins the caller's transaction when one is given; otherwise SQLHelper
 * runs the statement on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.Log;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
	/// <summary>
	///<para>分校模块活动权限(MS19_SchoolActivityRight)数据操作类。本代码由程序自动生成。</para>
	///</summary>
	public class MS19_SchoolActivityRightDAO : BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS19_SchoolActivityRightInfo>, 
	        DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS19_SchoolActivityRightInfo>
	{
		///<summary>
		///构造方法。
		///</summary>
		///<param name="pUserInfo">用户基本信息,请从Filter得到此信息。</param>
		public MS19_SchoolActivityRightDAO(WSUserInfo pUserInfo):
			base(pUserInfo)
		{
		}
		#region ICRUDable成员
		///<summary>
		///创建MS19_SchoolActivityRight的实体记录。
		///</summary>
		///<param name="pEntity">MS19_SchoolActivityRight的实体记录。要求：不能为空。</param>
		public void Create(MS19_SchoolActivityRightInfo pEntity)
		{
			// Passing null makes the overload below run the insert as a standalone command through
			// SQLHelper instead of inside a transaction.
			Create(pEntity,null);
		}
	
		///<summary>
		///在事务中创建MS19_SchoolActivityRight的实体记录。
		///</summary>
		///<param name="pEntity">MS19_SchoolActivityRight的实体记录。要求：不能为空。</param>
		///<param name="pTran">事务</param>
		[InsertAction(EntityType=typeof(MS19_SchoolActivityRightInfo),Method="Create",EntityIDFieldName="TID")]
		public void Create(MS19_SchoolActivityRightInfo pEntity,IDbTransaction pTran)
		{
			if(pEntity == null)
				throw new ArgumentNullException("pEntity");
            #region 设置需要动态赋值的字段值
            
            // These assignments overwrite whatever SchoolID, creator, timestamps or IsDelete the
            // caller set, so every new row belongs to the current user's school and starts as not
            // deleted (IsDelete 0). TID is not generated here; it is inserted exactly as the
            // entity carries it.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
        	// Both timestamps read the application server's clock through separate DateTime.Now
        	// calls, so CreateDateTime and LastUpdateDateTime can differ by a few ticks.
        	pEntity.CreateDateTime = DateTime.Now;
        	pEntity.CreatePersonID = CurrentUserInfo.PersonID;
        	pEntity.LastUpdateDateTime = DateTime.Now;
        	pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
        	pEntity.IsDelete = 0;
            #endregion
            
			StringBuilder tSBSQL = new StringBuilder();
			
			tSBSQL.Append("insert into [MS19_SchoolActivityRight](");
			// The column list and the value list below must stay in the same order: twelve
			// columns, matching the twelve parameters built next.
			tSBSQL.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ActID],[ProductID],[EndDate],[ModuleID],[Remark]");
			tSBSQL.Append(") values (");
			tSBSQL.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ActID,@ProductID,@EndDate,@ModuleID,@Remark);");
			
			SqlParameter[] tParams = new SqlParameter[]{
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
				new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete", SqlDbType.Int,4),
				new SqlParameter("@ActID", SqlDbType.VarChar,50),
				new SqlParameter("@ProductID", SqlDbType.VarChar,50),
				new SqlParameter("@EndDate", SqlDbType.DateTime,8),
				new SqlParameter("@ModuleID", SqlDbType.VarChar,50),
				new SqlParameter("@Remark", SqlDbType.VarChar,500)};
			// Values are assigned by array index, so this order must match the parameter array
			// above; adding a parameter in the middle shifts every index after it.
			tParams[0].Value = pEntity.TID;
			tParams[1].Value = pEntity.SchoolID;
			tParams[2].Value = pEntity.CreateDateTime;
			tParams[3].Value = pEntity.CreatePersonID;
			tParams[4].Value = pEntity.LastUpdateDateTime;
			tParams[5].Value = pEntity.LastUpdatePersonID;
			tParams[6].Value = pEntity.IsDelete;
			tParams[7].Value = pEntity.ActID;
			tParams[8].Value = pEntity.ProductID;
			tParams[9].Value = pEntity.EndDate;
			tParams[10].Value = pEntity.ModuleID;
			tParams[11].Value = pEntity.Remark;
			// A supplied transaction must be a SqlTransaction, because any other IDbTransaction
			// implementation throws InvalidCastException at the cast. Without one, SQLHelper runs
			// the statement by itself.
			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, tSBSQL.ToString(),tParams);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, tSBSQL.ToString(),tParams);
			}	
		}
		
		///<summary>
		///根据指定的ID获取MS19_SchoolActivityRight的实体记录。<para>注：如果存在ID相同但是不同子类型的对象，这里只会返回基类型的对象，比如当你指定了一个猫的ID之后，你可能只会获
		///得1个动物的实体类，而不是猫。</para>
		///</summary>
		///<param name="pID">MS19_SchoolActivityRight的ID。要求：不能为空。</param>
		///<returns>MS19_SchoolActivityRight的实体记录，如果没有找到就返回null。</returns>
		[SelectMethod(EntityType=typeof(MS19_SchoolActivityRightInfo),Method="GetByID")]
		public MS19_SchoolActivityRightInfo GetByID(Guid? pID)
		{
			// A null ID returns null without touching the database, the same result as an ID with
			// no matching row.
			if(pID == null )
			    return null;
            
            string tID = pID.ToString();
			StringBuilder tSBSQL = new StringBuilder();
			
			// The lookup also requires IsDelete=0 and the current school, so a soft-deleted row or
			// another school's row is reported as not found. The ID is placed into the SQL text in
			// its Guid string form.
			tSBSQL.AppendFormat("select * from [MS19_SchoolActivityRight] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",tID,CurrentUserInfo.SchoolID);
			 // Stays null when the reader yields no row.
			 MS19_SchoolActivityRightInfo tInstance = null;
			using(SqlDataReader tReader = SQLHelper.ExecuteReader(tSBSQL.ToString()))
			{
				while(tReader.Read())
	            {
				    #region 加载数据
					Load(tReader,out tInstance);
					#endregion		            	
					// Only the first row is loaded; the break ends the loop after a single Load
					// call.
					break;
	            }
            }
			return tInstance;
		}
		
        /// <summary>
        /// The untyped ID is unboxed to Guid?. A boxed Guid or null works, but any other type, such
        /// as a Guid written as a string, throws InvalidCastException before any query runs.
        /// </summary>
        MS19_SchoolActivityRightInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS19_SchoolActivityRightInfo>.GetByID(object pID)
        {
            Guid? tTypedID;
            tTypedID = (Guid?)pID;
            return GetByID(tTypedID);
        }
		
        ///<summary>
		///获取MS19_SchoolActivityRight所有实体记录。注：默认情况下，只返回未删除的记录，如果不作特别声明，请认为已经删除的记录是不需要返回的。
		///</summary>
        ///<param name="pIncludeDeleted">如果包含已经被逻辑删除的记录请指定为true。</param>
		///<returns>MS19_SchoolActivityRight的实体对象数组。要求：数组长度大于等于0，不可以为null。</returns>
		public MS19_SchoolActivityRightInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder tSBSQL = new StringBuilder();
			
			// Both branches keep the school filter. The "1=1" form only drops the IsDelete test,
			// so logically deleted rows are included.
			if(pIncludeDeleted )
            {
                tSBSQL.AppendFormat("select * from [MS19_SchoolActivityRight] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
            else
            {
				tSBSQL.AppendFormat("select * from [MS19_SchoolActivityRight] where IsDelete=0  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
			// With no matching rows the method returns an empty array, never null.
			List<MS19_SchoolActivityRightInfo> tResult = new List<MS19_SchoolActivityRightInfo>();
			using(SqlDataReader tReader = SQLHelper.ExecuteReader(tSBSQL.ToString()))
			{
				while(tReader.Read())
	            {
				    MS19_SchoolActivityRightInfo tInstance;
				    #region 填充实体数据
					Load(tReader,out tInstance);
					#endregion
					tResult.Add(tInstance);
	            }
            }
			return tResult.ToArray(); 
		}
		
		///<summary>
		///获取MS19_SchoolActivityRight所有实体记录。注：只返回未被逻辑删除的记录。
		///</summary>
		///<returns>MS19_SchoolActivityRight的实体对象数组。要求：数组长度大于等于0，不可以为null。</returns>
		public MS19_SchoolActivityRightInfo[] GetAll()
		{
		    // The parameterless form excludes logically deleted rows.
		    return GetAll(false);
		}
		
		///<summary>
		///更新一条MS19_SchoolActivityRight的记录。
		///</summary>
		///<param name="pEntity">MS19_SchoolActivityRight的实体记录。要求：不能为空。</param>
		///<param name="pTran">事务</param>
		[UpdateAction(EntityType=typeof(MS19_SchoolActivityRightInfo),Method="Update")]
		public void Update(MS19_SchoolActivityRightInfo pEntity,IDbTransaction pTran)
		{
			if(pEntity == null)
				throw new ArgumentNullException("pEntity");
            #region 设置需要动态赋值的字段值
            
            // As in Create, SchoolID is forced to the current school and the update audit fields
            // are stamped. CreateDateTime, CreatePersonID and IsDelete are not in the SET list, so
            // this method never changes them and cannot undo a soft delete.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
        	pEntity.LastUpdateDateTime = DateTime.Now;
        	pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            #endregion
            
			StringBuilder tSBSQL = new StringBuilder();
			
			tSBSQL.Append("update [MS19_SchoolActivityRight] set ");
			// Every listed column is written. A null property is not skipped here, unlike in
			// UpdateNotNull.
			tSBSQL.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ActID]=@ActID,[ProductID]=@ProductID,[EndDate]=@EndDate,[ModuleID]=@ModuleID,[Remark]=@Remark");
			// The match uses both TID and the current school and does not test IsDelete. A TID
			// that belongs to another school matches no row, and this method does not report how
			// many rows changed.
			tSBSQL.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			SqlParameter[] tParams = new SqlParameter[]{
			    new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@ActID", SqlDbType.VarChar,50),
				new SqlParameter("@ProductID", SqlDbType.VarChar,50),
				new SqlParameter("@EndDate", SqlDbType.DateTime,8),
				new SqlParameter("@ModuleID", SqlDbType.VarChar,50),
				new SqlParameter("@Remark", SqlDbType.VarChar,500),
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
			// The index order must match the array above: the SET parameters first, then TID and
			// SchoolID.
			tParams[0].Value = pEntity.LastUpdateDateTime;
			tParams[1].Value = pEntity.LastUpdatePersonID;
			tParams[2].Value = pEntity.ActID;
			tParams[3].Value = pEntity.ProductID;
			tParams[4].Value = pEntity.EndDate;
			tParams[5].Value = pEntity.ModuleID;
			tParams[6].Value = pEntity.Remark;
			tParams[7].Value = pEntity.TID;
			// The value is taken from CurrentUserInfo directly; after the stamping above it equals
			// pEntity.SchoolID.
			tParams[8].Value = CurrentUserInfo.SchoolID;
			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, tSBSQL.ToString(),tParams);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, tSBSQL.ToString(),tParams);
			}   
		}
		
		///<summary>
		///更新一条MS19_SchoolActivityRight的记录。
		///</summary>
		///<param name="pEntity">MS19_SchoolActivityRight的实体记录。要求：不能为空。</param>
		[UpdateAction(EntityType=typeof(MS19_SchoolActivityRightInfo),Method="Update")]
		public void Update(MS19_SchoolActivityRightInfo pEntity)
		{
			// Runs the update without a transaction.
			Update(pEntity,null);
		}

		/// <summary>
		/// 更新一条MS19_SchoolActivityRight的记录，但是只处理MS19_SchoolActivityRight实体中不为null的属性。
		/// </summary>
		/// <param name="pEntity">MS19_SchoolActivityRight的实体记录。要求：不能为空。</param>
		/// <param name="pTran">事务</param>
		[UpdateAction(EntityType = typeof(MS19_SchoolActivityRightInfo))]
		public void UpdateNotNull(MS19_SchoolActivityRightInfo pEntity, IDbTransaction pTran)
		{
		    if(pEntity == null)
		        throw new ArgumentNullException("pEntity");
            #region 设置需要动态赋值的字段值
            
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
        	pEntity.LastUpdateDateTime = DateTime.Now;
        	pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            #endregion
            
            // tChanged records whether at least one SET clause was appended. Each block below
            // appends "column=@param," with a trailing comma.
            bool tChanged = false;
		    List<SqlParameter> tParamList = new List<SqlParameter>();
		    StringBuilder tSBSQL = new StringBuilder();
		    tSBSQL.Append("update [MS19_SchoolActivityRight] set ");
		    
		    // A property is written only when it is non-null, so this method cannot set a column
		    // to NULL. LastUpdateDateTime was just stamped from DateTime.Now, so it is always part
		    // of the SET list.
		    if(pEntity.LastUpdateDateTime != null)
            {
                tSBSQL.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter tParam = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
                tParam.Value = pEntity.LastUpdateDateTime;
                tParamList.Add(tParam);
                tChanged = true;
            }
            if(pEntity.LastUpdatePersonID != null)
            {
                tSBSQL.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter tParam = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                tParam.Value = pEntity.LastUpdatePersonID;
                tParamList.Add(tParam);
                tChanged = true;
            }
            if(pEntity.ActID != null)
            {
                tSBSQL.Append("[ActID]=@ActID,");
                SqlParameter tParam = new SqlParameter("@ActID", SqlDbType.VarChar,50);
                tParam.Value = pEntity.ActID;
                tParamList.Add(tParam);
                tChanged = true;
            }
            if(pEntity.ProductID != null)
            {
                tSBSQL.Append("[ProductID]=@ProductID,");
                SqlParameter tParam = new SqlParameter("@ProductID", SqlDbType.VarChar,50);
                tParam.Value = pEntity.ProductID;
                tParamList.Add(tParam);
                tChanged = true;
            }
            if(pEntity.EndDate != null)
            {
                tSBSQL.Append("[EndDate]=@EndDate,");
                SqlParameter tParam = new SqlParameter("@EndDate", SqlDbType.DateTime,8);
                tParam.Value = pEntity.EndDate;
                tParamList.Add(tParam);
                tChanged = true;
            }
            if(pEntity.ModuleID != null)
            {
                tSBSQL.Append("[ModuleID]=@ModuleID,");
                SqlParameter tParam = new SqlParameter("@ModuleID", SqlDbType.VarChar,50);
                tParam.Value = pEntity.ModuleID;
                tParamList.Add(tParam);
                tChanged = true;
            }
            if(pEntity.Remark != null)
            {
                tSBSQL.Append("[Remark]=@Remark,");
                SqlParameter tParam = new SqlParameter("@Remark", SqlDbType.VarChar,500);
                tParam.Value = pEntity.Remark;
                tParamList.Add(tParam);
                tChanged = true;
            }
            // If no clause was appended, no statement is sent.
            if(!tChanged)
                return;
            // Removes the trailing comma of the last clause. With only Remark set besides the
            // audit fields, the text becomes "update [MS19_SchoolActivityRight] set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[Remark]=@Remark
            // where [TID]=@TID and [SchoolID]=@SchoolID;".
            tSBSQL.Remove(tSBSQL.Length - 1, 1);
            tSBSQL.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // TID and SchoolID are added after the SET parameters. SqlClient binds text-command
            // parameters by name, so their position in the list does not matter.
            SqlParameter tParam2 = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            tParam2.Value = pEntity.TID;
            tParamList.Add(tParam2);
            SqlParameter tParam3 = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
            tParam3.Value = CurrentUserInfo.SchoolID;
            tParamList.Add(tParam3);
            if(pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, tSBSQL.ToString(), tParamList.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, tSBSQL.ToString(), tParamList.ToArray());
            }
		}

        /// <summary>
        /// 更新一条MS19_SchoolActivityRight的记录，但是只处理MS19_SchoolActivityRight实体中不为null的属性。
        /// </summary>
        /// <param name="pEntity">MS19_SchoolActivityRight的实体记录。要求：不能为空。</param>
        [UpdateAction(EntityType = typeof(MS19_SchoolActivityRightInfo), Method = "UpdateNotNull")]
        public void UpdateNotNull(MS19_SchoolActivityRightInfo pEntity)
        {
            // Runs the partial update without a transaction.
            UpdateNotNull(pEntity,null);
        }
		
		///<summary>
		///删除一条记录。
		///</summary>
		///<param name="pEntity">MS19_SchoolActivityRight的实体记录。要求：不能为空。</param>
		public void Delete(MS19_SchoolActivityRightInfo pEntity)
		{
			// Runs the logical delete without a transaction.
			Delete(pEntity,null);
		}
		
		///<summary>
		///在事务中删除一条记录。
		///</summary>
		///<param name="pEntity">MS19_SchoolActivityRight的实体记录。要求：不能为空。</param>
		///<param name="pTran">事务</param>
		[DeleteAction(EntityType=typeof(MS19_SchoolActivityRightInfo),EntityIDFieldName="TID")]
		public void Delete(MS19_SchoolActivityRightInfo pEntity,IDbTransaction pTran)
		{
			if(pEntity == null)
				throw new ArgumentNullException("pEntity");
			// The ID overload silently ignores a null ID, but this overload rejects an entity
			// without a TID with an ArgumentException.
			if(!pEntity.TID.HasValue)
				throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
			Delete(pEntity.TID,pTran);
		}
			
		///<summary>
		///删除一个MS19_SchoolActivityRight ID相等的记录。
		///</summary>
		///<param name="pID">MS19_SchoolActivityRight的实体对象的ID。名为：ID。要求：不能为空。</param>
		///<param name="pTran">事务</param>
		[DeleteAction(EntityType=typeof(MS19_SchoolActivityRightInfo),EntityIDFieldName="TID")]
		public void Delete(Guid? pID,IDbTransaction pTran)
		{
			// A null ID does nothing and raises no exception.
			if(pID == null )
			    return;
            StringBuilder tSBSQL = new StringBuilder();
			// The delete is logical: the row stays with IsDelete=1. Its timestamp comes from the
			// database clock through getdate(), not from DateTime.Now as in Create and Update. The
			// reads in this class then skip the row, except GetAll(true).
			tSBSQL.AppendFormat("update [MS19_SchoolActivityRight] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			// The parameters are named in their initializers, so their order in this array is
			// free.
			SqlParameter[] tParameters = new SqlParameter[] { 
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
			    new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}};
			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, tSBSQL.ToString(),tParameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, tSBSQL.ToString(),tParameters);
			}
		}

        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS19_SchoolActivityRightInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? tTypedID;
            tTypedID = (Guid?)pID;
            Delete(tTypedID, pTran);
        }

		///<summary>
		///删除多个MS19_SchoolActivityRight ID相等的记录。
		///</summary>
		///<param name="pEntities">MS19_SchoolActivityRight对象。要求：不能包含null成员。</param>
		///<param name="pTran">事务</param>
		[DeleteAction(EntityType=typeof(MS19_SchoolActivityRightInfo),EntityIDFieldName="TID")]
		public void Delete(MS19_SchoolActivityRightInfo[] pEntities,IDbTransaction pTran)
		{
            // A null pEntities throws NullReferenceException at the Length read. The IDs are
            // gathered first, so a null member throws before any SQL is sent. An entity with a
            // null TID is not rejected here and passes through to the ID overload.
            Guid?[] tIDs = new Guid?[pEntities.Length];
			for(int i = 0;i < pEntities.Length;++i)
			{
				if(pEntities[i] == null)
					throw new ArgumentNullException("pEntity");
				tIDs[i] = pEntities[i].TID;
			}
			// A single statement marks every listed row as deleted.
			Delete(tIDs,pTran);
		}
		///<summary>
		///删除多个MS19_SchoolActivityRight ID相等的记录。
		///</summary>
		///<param name="pEntities">MS19_SchoolActivityRight对象。要求：不能包含null成员。</param>
        [DeleteAction(EntityType = typeof(MS19_SchoolActivityRightInfo), EntityIDFieldName = "TID")]
		public void Delete(MS19_SchoolActivityRightInfo[] pEntities)
		{
			// Runs the batch delete without a transaction.
			Delete(pEntities,null);
		}
		///<summary>
		///删除多个MS19_SchoolActivityRight ID相等的记录。
		///</summary>
		///<param name="pIDs">MS19_SchoolActivityRight的实体对象的ID的数组。名为：ID。要求：不能为空。</param>
		[DeleteAction(EntityType=typeof(MS19_SchoolActivityRightInfo),EntityIDFieldName="TID")]
		public void Delete(Guid?[] pIDs)
		{
			// Runs the batch delete without a transaction.
			Delete(pIDs,null);
		}
		///<summary>
		///删除多个MS19_SchoolActivityRight ID相等的记录。
		///</summary>
		///<param name="pIDs">MS19_SchoolActivityRight的实体对象的ID的数组。名为：ID。要求：不能为空。</param>
		///<param name="pTran">事务</param>
		[DeleteAction(EntityType=typeof(MS19_SchoolActivityRightInfo),EntityIDFieldName="TID")]
		public void Delete(Guid?[] pIDs,IDbTransaction pTran)
		{
            // A null or empty array does nothing.
            if(pIDs == null || pIDs.Length == 0)
			    return;
            StringBuilder tSBIDs = new StringBuilder();
            // Each ID becomes a quoted literal followed by a comma. Two IDs give "'id1','id2',",
            // and the Substring below cuts the final comma before the list goes inside IN (...).
            foreach(var tTID in pIDs)
            {
                tSBIDs.AppendFormat("'{0}',", tTID.ToString());
            }
            StringBuilder tSBSQL = new StringBuilder();
			// This is the same logical delete as the single-ID overload. There is no IsDelete
			// test, so rows that are already deleted still match and get their LastUpdate fields
			// refreshed.
			tSBSQL.Append("update [MS19_SchoolActivityRight] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                " where [TID] in (" + tSBIDs.ToString().Substring(0,tSBIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
			
			SqlParameter[] tParameters = new SqlParameter[] { 
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
			    new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}};
			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, tSBSQL.ToString(),tParameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, tSBSQL.ToString(),tParameters);
			}
		}
		
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS19_SchoolActivityRightInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element while ToArray runs, so a non-Guid element throws
            // InvalidCastException before any SQL runs. A null pIDs makes Cast throw
            // ArgumentNullException.
            Guid?[] tTypedIDs = pIDs.Cast<Guid?>().ToArray<Guid?>();
            Delete(tTypedIDs, pTran);
        }

        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS19_SchoolActivityRightInfo>.Delete(object[] pIDs)
        {
            // Same conversion as the transactional form, then the delete runs without a
            // transaction.
            Guid?[] tTypedIDs = pIDs.Cast<Guid?>().ToArray<Guid?>();
            Delete(tTypedIDs, null);
        }
		#endregion ICRUDable成员
		#region IQueryable成员
	    ///<summary>
		///获取满足指定条件的实体对象。请根据实际情况注释WhereCondition和OrderBy类，也可以自行添加扩展方法。
		///</summary>
		///<param name="pWhereConditions">逻辑过滤条件对象。</param>
		///<param name="pOrderBys">排序条件对象。</param>
		///<quer>要求：pWhereCondition的成员不能为null。</quer>
		///<returns>MS19_SchoolActivityRight的实体对象数组。要求：数组长度大于等于0，不可以为null。</returns>
	    [QueryAction(EntityType=typeof(MS19_SchoolActivityRightInfo))]
		public MS19_SchoolActivityRightInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
	        StringBuilder tSBSQL = new StringBuilder();
			
		    // The base filter keeps only non-deleted rows of the current school. The text that
		    // SQLUtil builds from the conditions and the order list is appended directly after it.
		    tSBSQL.AppendFormat("select * from [MS19_SchoolActivityRight] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);
            
            tSBSQL.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            tSBSQL.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<MS19_SchoolActivityRightInfo > tResult = new List<MS19_SchoolActivityRightInfo>();
			using(SqlDataReader tReader = SQLHelper.ExecuteReader(tSBSQL.ToString()))
			{
				while(tReader.Read())
	            {
				    MS19_SchoolActivityRightInfo tInstance;
				    #region 填充实体数据 
                    Load(tReader,out tInstance);
				    #endregion
				    tResult.Add(tInstance);
	            }
            }
			return tResult.ToArray(); 
		}
		
	    ///<summary>
		///获取满足指定条件的实体对象。请根据实际情况注释WhereCondition和OrderBy类，也可以自行添加扩展方法。
		///</summary>
        /// <param name="pWhereConditions">逻辑过滤条件对象。</param>
        /// <param name="pOrderBys">排序条件对象。</param>
        /// <param name="pPageSize">页大小。</param>
        /// <param name="pCurrentPageIndex">页索引,页索引从0开始。</param>
		///<returns>MS19_SchoolActivityRight的实体对象数组。要求：数组长度大于等于0，不可以为null。</returns>
	    [QueryAction(EntityType = typeof(MS19_SchoolActivityRightInfo))]
        public PagedQueryResult<MS19_SchoolActivityRightInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder tSBSQL = new StringBuilder();
            StringBuilder tSBCountSQL = new StringBuilder();
            
		    // The row query and the count query start from identical filters, so RowCount
		    // describes the same set that the page is cut from.
		    tSBSQL.AppendFormat("select * from [MS19_SchoolActivityRight]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
            
		    tSBCountSQL.AppendFormat("select count(1) from [MS19_SchoolActivityRight]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
		    if(pWhereConditions != null)
		    {
	            foreach(var tWhereCondition in pWhereConditions)
	            {
	                // Each condition's expression is appended with " and " to both queries. A null
	                // member throws NullReferenceException at GetExpression.
	                tSBSQL.AppendFormat(" and {0}" , tWhereCondition.GetExpression());
	                tSBCountSQL.AppendFormat(" and {0}" , tWhereCondition.GetExpression());
	            }
            }
            StringBuilder tSBOrderBy = new StringBuilder();
            if(pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach(var tOrderBy in pOrderBys)
                {
                    // Each field name is wrapped in brackets with any "]" doubled, and a null name
                    // becomes "[]". Any direction other than Asc sorts descending. Each entry ends
                    // with a comma, which the Remove below cuts off.
                    tSBOrderBy.AppendFormat("[{0}] {1},", (tOrderBy.FieldName ?? string.Empty).Replace("]", "]]"), tOrderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                tSBOrderBy.Remove(tSBOrderBy.Length - 1, 1);
            }
            else
            {
                // With no order given, rows are numbered by TID descending.
                tSBOrderBy.Append("[TID] desc");
            }
            // The filtered query becomes the derived table t. row_number() numbers its rows in the
            // chosen order as ___rn, and the outer query then keeps a single page.
            tSBSQL.Insert(0, "select * from (select row_number() over (order by " + tSBOrderBy.ToString() + ") as ___rn, t.* from (");
            // With pPageSize 10 and pCurrentPageIndex 2, the page keeps ___rn 21 through 30; index
            // 0 keeps 1 through 10.
            tSBSQL.AppendFormat(") as t ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            
            PagedQueryResult<MS19_SchoolActivityRightInfo> tReuslt = new PagedQueryResult<MS19_SchoolActivityRightInfo>();
            List<MS19_SchoolActivityRightInfo > tEntities = new List<MS19_SchoolActivityRightInfo>();
            using(SqlDataReader tReader = SQLHelper.ExecuteReader(tSBSQL.ToString()))
			{
				while(tReader.Read())
	            {
				    MS19_SchoolActivityRightInfo tInstance;
				    #region 填充实体数据
					Load(tReader,out tInstance);
				    #endregion
				    tEntities.Add(tInstance);
	            }
            }
            tReuslt.Entities = tEntities.ToArray();

            // The count runs as a second command after the page reader has been disposed.
            int tRowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(tSBCountSQL.ToString()));
            tReuslt.RowCount = tRowCount;
            int tRemainder;
            // This rounds up. 25 rows at page size 10 gives DivRem 2 with remainder 5, so 3 pages;
            // 0 rows gives 0 pages. A pPageSize of 0 throws DivideByZeroException here, after the
            // page query has already run and returned no rows.
            tReuslt.PageCount = Math.DivRem(tRowCount, pPageSize, out tRemainder);
            if(tRemainder > 0)
            {
                ++tReuslt.PageCount;
            }
            return tReuslt;
        }
        
        /// <summary>
        /// 根据实体对象查询符合条件的实体对象。
        /// </summary>
        /// <param name="pQueryEntity">实体对象。</param>
        /// <param name="pOrderBys">排序条件。</param>
        /// <returns>MS19_SchoolActivityRight的实体对象数组。</returns>
        [QueryAction(EntityType=typeof(MS19_SchoolActivityRightInfo))]
        public MS19_SchoolActivityRightInfo[] QueryByEntity(MS19_SchoolActivityRightInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Non-null properties become equality conditions and Query is reused, so the school
            // and IsDelete filters still apply.
            var tConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(tConditions, pOrderBys);
        }
        
        /// <summary>
        /// 根据实体对象查询符合条件的分页实体对象。
        /// </summary>
        /// <param name="pQueryEntity">实体对象。</param>
        /// <param name="pOrderBys">排序条件。</param>
        /// <param name="pPageSize">页大小。</param>
        /// <param name="pCurrentPageIndex">
        /// 当前页索引。
        /// 页索引从0开始。
        /// </param>
        /// <returns>MS19_SchoolActivityRight的分页实体对象。</returns>
        [QueryAction(EntityType = typeof(MS19_SchoolActivityRightInfo))]
        public PagedQueryResult<MS19_SchoolActivityRightInfo> PagedQueryByEntity(MS19_SchoolActivityRightInfo pQueryEntity
            , OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Builds the same equality conditions as QueryByEntity; PagedQuery joins them with "
            // and ".
            var tConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(tConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 根据传入的实体返回查询条件数组。
        /// </summary>
        /// <param name="pQueryEntity">传入的实体。</param>
        /// <returns>查询条件数组。</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(MS19_SchoolActivityRightInfo pQueryEntity)
        {
            // pQueryEntity must not be null, because the first property read would throw
            // NullReferenceException. SchoolID and IsDelete are never turned into conditions; the
            // Query methods already restrict rows to the current school and to non-deleted rows.
            List<EqualsCondition> tConditions = new List<EqualsCondition>();
            // Each non-null property adds one EqualsCondition on the column of the same name. An
            // entity with only ActID and ModuleID set yields exactly two conditions. Date fields
            // such as EndDate must match the stored value exactly.
            if(pQueryEntity.TID != null)
            {
                tConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
	        if(pQueryEntity.CreateDateTime != null)
            {
                tConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
	        if(pQueryEntity.CreatePersonID != null)
            {
                tConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
	        if(pQueryEntity.LastUpdateDateTime != null)
            {
                tConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
	        if(pQueryEntity.LastUpdatePersonID != null)
            {
                tConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
	        if(pQueryEntity.ActID != null)
            {
                tConditions.Add(new EqualsCondition() { FieldName = "ActID", Value = pQueryEntity.ActID });
            }
	        if(pQueryEntity.ProductID != null)
            {
                tConditions.Add(new EqualsCondition() { FieldName = "ProductID", Value = pQueryEntity.ProductID });
            }
	        if(pQueryEntity.EndDate != null)
            {
                tConditions.Add(new EqualsCondition() { FieldName = "EndDate", Value = pQueryEntity.EndDate });
            }
	        if(pQueryEntity.ModuleID != null)
            {
                tConditions.Add(new EqualsCondition() { FieldName = "ModuleID", Value = pQueryEntity.ModuleID });
            }
	        if(pQueryEntity.Remark != null)
            {
                tConditions.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });
            }
            return tConditions.ToArray();
        }

		#endregion IQueryable成员
		#region DAO Helper
		///<summary>
		///把IDataReader中的数据填充到MS19_SchoolActivityRightInfo对象中。不适用于二进制大对象。
		///</summary>
        ///<param name="pReader">数据Reader。</param>
        ///<param name="pInstance">把Reader中的数据填充到pInstance中。</param>
		public static void Load(IDataReader pReader,out MS19_SchoolActivityRightInfo pInstance)
		{
			// Each call creates a new instance, which is returned through the out parameter.
			pInstance = new MS19_SchoolActivityRightInfo();
			pInstance.PersistenceHandle = new PersistenceHandle();
			pInstance.PersistenceHandle.Load();
			// A DBNull column leaves the property at its default. Otherwise the unboxing cast must
			// match the column type: uniqueidentifier to Guid?, datetime to DateTime?, character
			// columns to string. A mismatch throws InvalidCastException. Columns are read by name,
			// so extra columns in the row, such as ___rn from PagedQuery, are ignored.
			if(pReader["TID"] != DBNull.Value) pInstance.TID = (Guid?)pReader["TID"];
			if(pReader["SchoolID"] != DBNull.Value) pInstance.SchoolID = (string)pReader["SchoolID"];
			if(pReader["CreateDateTime"] != DBNull.Value) pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			if(pReader["CreatePersonID"] != DBNull.Value) pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			if(pReader["LastUpdateDateTime"] != DBNull.Value) pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			if(pReader["LastUpdatePersonID"] != DBNull.Value) pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			// IsDelete must come back as a 32-bit int. A column read as any other type fails the
			// Int32? unboxing.
			if(pReader["IsDelete"] != DBNull.Value) pInstance.IsDelete = (Int32?)pReader["IsDelete"];
			if(pReader["ActID"] != DBNull.Value) pInstance.ActID = (string)pReader["ActID"];
			if(pReader["ProductID"] != DBNull.Value) pInstance.ProductID = (string)pReader["ProductID"];
			if(pReader["EndDate"] != DBNull.Value) pInstance.EndDate = (DateTime?)pReader["EndDate"];
			if(pReader["ModuleID"] != DBNull.Value) pInstance.ModuleID = (string)pReader["ModuleID"];
			if(pReader["Remark"] != DBNull.Value) pInstance.Remark = (string)pReader["Remark"];
		}
		#endregion DAO Helper
	
	}//end of class
} //end of namespace
