/*
 * Reads and writes rows of the MS31_SchoolCommunity table for the school of the user given to the
 * constructor, and maps each row to an MS31_SchoolCommunityInfo through the static Load method.
 * Writes first stamp SchoolID and audit fields from CurrentUserInfo onto the entity, then build
 * parameterized SQL. Each write joins the caller's transaction when one is passed and otherwise
 * runs on its own. Deletes are soft: they set IsDelete to 1 instead of removing rows. Every read
 * is limited to the current SchoolID. The query-by-entity methods turn non-null properties into
 * equality conditions and pass them to Query or PagedQuery, which add them after the fixed school
 * and not-deleted filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;

using DALMERO.Entity;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL
{

	/// <summary>
	/// Implements both ICRUDable and IQueryable for the same entity type; the interface members
	/// that take object keys are implemented explicitly and cast to Guid? before calling the typed
	/// overloads.
	/// </summary>
	public  class MS31_SchoolCommunityDAO : BaseWSDAO,ICRUDable<MS31_SchoolCommunityInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS31_SchoolCommunityInfo>
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public MS31_SchoolCommunityDAO(DALMERO.Utility.WSUserInfo pUserInfo) : base(pUserInfo){}

		/// <summary>
		/// 增加新实体。
		/// </summary>
		public void Create(MS31_SchoolCommunityInfo pEntity)
		{
				// Passing a null transaction makes the second overload take its non-transactional
				// branch.
				this.Create(pEntity,null);
		}
		/// <summary>
		/// 增加新实体。
		/// </summary>
		public void Create(MS31_SchoolCommunityInfo pEntity, IDbTransaction pTran)
		{
			#region Check
			if( pEntity == null)
			{
				throw new System.ArgumentNullException("pEntity");
			}
			#endregion
			
            // Overwrites whatever the caller put in SchoolID, the create and update audit fields
            // and IsDelete, so a new row always belongs to the current user's school and starts as
            // not deleted. These values stay on the passed entity after the call. TID is not
            // assigned here, so the caller must set it before calling.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			// DateTime.Now is read twice, so CreateDateTime and LastUpdateDateTime can differ by a
			// few ticks. These are the application's clock, not the database server's.
			pEntity.CreateDateTime = System.DateTime.Now;
			pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.IsDelete = 0;
						
			#region SQL
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [MS31_SchoolCommunity](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[Title],[MainContent],[ParentID],[IsTop],[IsEssence],[IsNew],[LastAnswerDateTime],[Remark])");
			strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@Title,@MainContent,@ParentID,@IsTop,@IsEssence,@IsNew,@LastAnswerDateTime,@Remark);");
						
			// Each parameter's index matches its assignment below. Adding a column means editing
			// the column list, the values list, this array and the assignments, all at the same
			// position.
			SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
		        	new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
		        	new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
		        	new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
		        	new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
		        	new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
		        	new SqlParameter("@IsDelete", SqlDbType.Int,4),
		        	new SqlParameter("@PersonID", SqlDbType.VarChar,50),
		        	new SqlParameter("@Title", SqlDbType.VarChar,500),
		        	new SqlParameter("@MainContent", SqlDbType.Text),
		        	new SqlParameter("@ParentID", SqlDbType.VarChar,50),
		        	new SqlParameter("@IsTop", SqlDbType.Int,4),
		        	new SqlParameter("@IsEssence", SqlDbType.Int,4),
		        	new SqlParameter("@IsNew", SqlDbType.Int,4),
		        	new SqlParameter("@LastAnswerDateTime", SqlDbType.DateTime,8),
		        	new SqlParameter("@Remark", SqlDbType.VarChar,250)			};
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.PersonID;
            parameters[8].Value = pEntity.Title;
            parameters[9].Value = pEntity.MainContent;
            parameters[10].Value = pEntity.ParentID;
            parameters[11].Value = pEntity.IsTop;
            parameters[12].Value = pEntity.IsEssence;
            parameters[13].Value = pEntity.IsNew;
            parameters[14].Value = pEntity.LastAnswerDateTime;
            parameters[15].Value = pEntity.Remark;
			#endregion
			
			// With a transaction the insert joins it, so the caller's commit or rollback decides
			// whether the row stays.
			if(pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery(pTran as SqlTransaction,CommandType.Text,strSql.ToString(),parameters);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),parameters);
			}
		}
		
		/// <summary>
		/// 根据主键返回实体
		/// </summary>
		public MS31_SchoolCommunityInfo GetByID(Guid? pID)
		{
			// A null key returns null without touching the database.
			if(pID == null)
			{
				return null;
			}
			string tid=pID.ToString();
                        
			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			// A soft-deleted row, or a row with this TID that belongs to another school, returns
			// null just like a missing row.
			strSql.AppendFormat("select * from [MS31_SchoolCommunity] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",tid,this.CurrentUserInfo.SchoolID);

			MS31_SchoolCommunityInfo entity=null;			
			using(SqlDataReader rd=this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				// Only the first matching row is loaded. The reader is disposed by the using block
				// even on the early return.
				if(rd.Read())
				{
					Load(rd, out entity);
					return entity;
				}
			}
			return entity;
		}
		
		/// <summary>
		/// 根据主键返回实体
		/// </summary>
		MS31_SchoolCommunityInfo ICRUDable<MS31_SchoolCommunityInfo>.GetByID(object pID)
		{
		    // A boxed Guid or null casts cleanly to Guid?; an object of any other type throws
		    // InvalidCastException.
		    return this.GetByID((Guid?)pID);
		}
		
		/// <summary>
		/// 返回全部实体
		/// </summary>
		public MS31_SchoolCommunityInfo[] GetAll(bool pIncludeDeleted)
		{			
			StringBuilder strSql=new StringBuilder();
			// Including deleted rows drops only the IsDelete filter; the school filter stays in
			// both branches, and "1=1" just keeps the clause shape the same.
			if(pIncludeDeleted)
			{
				strSql.AppendFormat("select * from [MS31_SchoolCommunity] where 1=1  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
			}
			else
			{
				strSql.AppendFormat("select * from [MS31_SchoolCommunity] where IsDelete=0  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
			}

            List<MS31_SchoolCommunityInfo> entities=new List<MS31_SchoolCommunityInfo>();
			using(SqlDataReader rd=this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while(rd.Read())
				{
					MS31_SchoolCommunityInfo entity;
					Load(rd,out entity);
					entities.Add(entity);
				}
			}
			return entities.ToArray();
		}
		/// <summary>
		/// 返回全部实体
		/// </summary>
		public MS31_SchoolCommunityInfo[] GetAll()
		{
		    // The parameterless form leaves out soft-deleted rows.
		    return this.GetAll(false);
		}
		/// <summary>
		/// 更新实体
		/// </summary>
		public void Update(MS31_SchoolCommunityInfo pEntity, IDbTransaction pTran)
		{
			#region Check
			if(pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			#endregion
			
            // SchoolID is reset on the entity, and the current user's SchoolID is used again in
            // the WHERE clause. Only a row with this TID in the current school can change.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
						
			#region SQL
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [MS31_SchoolCommunity] set ");
			// CreateDateTime, CreatePersonID, SchoolID and IsDelete are not in the SET list, so a
			// full update keeps the creation audit and the deletion flag. Every listed column is
			// written from the entity whether or not the property was set, unlike UpdateNotNull.
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[Title]=@Title,[MainContent]=@MainContent,[ParentID]=@ParentID,[IsTop]=@IsTop,[IsEssence]=@IsEssence,[IsNew]=@IsNew,[LastAnswerDateTime]=@LastAnswerDateTime,[Remark]=@Remark");
            
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
						
			// The parameter order matches the assignments that follow; the two key parameters come
			// last, after the eleven SET values.
			SqlParameter[] parameters = {
		        	new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
		        	new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
		        	new SqlParameter("@PersonID", SqlDbType.VarChar,50),
		        	new SqlParameter("@Title", SqlDbType.VarChar,500),
		        	new SqlParameter("@MainContent", SqlDbType.Text),
		        	new SqlParameter("@ParentID", SqlDbType.VarChar,50),
		        	new SqlParameter("@IsTop", SqlDbType.Int,4),
		        	new SqlParameter("@IsEssence", SqlDbType.Int,4),
		        	new SqlParameter("@IsNew", SqlDbType.Int,4),
		        	new SqlParameter("@LastAnswerDateTime", SqlDbType.DateTime,8),
		        	new SqlParameter("@Remark", SqlDbType.VarChar,250),
		        	new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
		        	new SqlParameter("@SchoolID", SqlDbType.VarChar,50)			};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.PersonID;
            parameters[3].Value = pEntity.Title;
            parameters[4].Value = pEntity.MainContent;
            parameters[5].Value = pEntity.ParentID;
            parameters[6].Value = pEntity.IsTop;
            parameters[7].Value = pEntity.IsEssence;
            parameters[8].Value = pEntity.IsNew;
            parameters[9].Value = pEntity.LastAnswerDateTime;
            parameters[10].Value = pEntity.Remark;
            parameters[11].Value = pEntity.TID;
            // Uses the same school value that was just written to pEntity.SchoolID.
            parameters[12].Value = this.CurrentUserInfo.SchoolID;
			#endregion
			
			if(pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery(pTran as SqlTransaction,CommandType.Text,strSql.ToString(),parameters);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),parameters);
			}
		}
		/// <summary>
		/// 更新实体
		/// </summary>
		public void Update(MS31_SchoolCommunityInfo pEntity)
		{
		    this.Update(pEntity,null);
		}
		/// <summary>
		/// 更新值不为Null的属性
		/// </summary>
		public void UpdateNotNull(MS31_SchoolCommunityInfo pEntity, IDbTransaction pTran)
		{
			#region Check
			if(pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			#endregion
						
            // Stamps the entity the same way Update does. Because LastUpdateDateTime is set here,
            // its clause below is appended on every call.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
						
			// Records whether at least one SET clause was appended.
			bool needUpdate=false;//是否需要Update
			
			//Builder sql
			List<SqlParameter> parameterList=new List<SqlParameter>();
			
			// Each clause below ends with a comma; the final comma is trimmed before the WHERE
			// clause is added.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [MS31_SchoolCommunity] set ");
									
			
			// A null property means "leave the column as it is", so this method cannot set a
			// column to NULL.
			if(pEntity.LastUpdateDateTime!=null)
			{
				strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter parameter=new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
				parameter.Value = pEntity.LastUpdateDateTime;
				parameterList.Add(parameter);
				needUpdate=true;
			}
						
			if(pEntity.LastUpdatePersonID!=null)
			{
				strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter parameter=new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.LastUpdatePersonID;
				parameterList.Add(parameter);
				needUpdate=true;
			}
						
			if(pEntity.PersonID!=null)
			{
				strSql.Append("[PersonID]=@PersonID,");
				SqlParameter parameter=new SqlParameter("@PersonID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.PersonID;
				parameterList.Add(parameter);
				needUpdate=true;
			}
						
			if(pEntity.Title!=null)
			{
				strSql.Append("[Title]=@Title,");
				SqlParameter parameter=new SqlParameter("@Title", SqlDbType.VarChar,500);
				parameter.Value = pEntity.Title;
				parameterList.Add(parameter);
				needUpdate=true;
			}
						
			if(pEntity.MainContent!=null)
			{
				strSql.Append("[MainContent]=@MainContent,");
				SqlParameter parameter=new SqlParameter("@MainContent", SqlDbType.Text);
				parameter.Value = pEntity.MainContent;
				parameterList.Add(parameter);
				needUpdate=true;
			}
						
			if(pEntity.ParentID!=null)
			{
				strSql.Append("[ParentID]=@ParentID,");
				SqlParameter parameter=new SqlParameter("@ParentID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.ParentID;
				parameterList.Add(parameter);
				needUpdate=true;
			}
						
			if(pEntity.IsTop!=null)
			{
				strSql.Append("[IsTop]=@IsTop,");
				SqlParameter parameter=new SqlParameter("@IsTop", SqlDbType.Int,4);
				parameter.Value = pEntity.IsTop;
				parameterList.Add(parameter);
				needUpdate=true;
			}
						
			if(pEntity.IsEssence!=null)
			{
				strSql.Append("[IsEssence]=@IsEssence,");
				SqlParameter parameter=new SqlParameter("@IsEssence", SqlDbType.Int,4);
				parameter.Value = pEntity.IsEssence;
				parameterList.Add(parameter);
				needUpdate=true;
			}
						
			if(pEntity.IsNew!=null)
			{
				strSql.Append("[IsNew]=@IsNew,");
				SqlParameter parameter=new SqlParameter("@IsNew", SqlDbType.Int,4);
				parameter.Value = pEntity.IsNew;
				parameterList.Add(parameter);
				needUpdate=true;
			}
						
			if(pEntity.LastAnswerDateTime!=null)
			{
				strSql.Append("[LastAnswerDateTime]=@LastAnswerDateTime,");
				SqlParameter parameter=new SqlParameter("@LastAnswerDateTime", SqlDbType.DateTime,8);
				parameter.Value = pEntity.LastAnswerDateTime;
				parameterList.Add(parameter);
				needUpdate=true;
			}
						
			if(pEntity.Remark!=null)
			{
				strSql.Append("[Remark]=@Remark,");
				SqlParameter parameter=new SqlParameter("@Remark", SqlDbType.VarChar,250);
				parameter.Value = pEntity.Remark;
				parameterList.Add(parameter);
				needUpdate=true;
			}
									
			// When no clause was added, returns without sending a statement.
			if(!needUpdate)return;
			
			// For example "set [Title]=@Title,[Remark]=@Remark," becomes "set
			// [Title]=@Title,[Remark]=@Remark" before " where ..." is appended.
			strSql.Remove(strSql.Length-1,1);
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			// The key and school parameters are added last. SqlClient binds parameters by name, so
			// their position in the list does not matter.
			SqlParameter parameterKey=new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			parameterKey.Value=pEntity.TID;
			parameterList.Add(parameterKey);
			
			SqlParameter parameterSchool=new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
			parameterSchool.Value=this.CurrentUserInfo.SchoolID;
			parameterList.Add(parameterSchool);
			
			if(pTran!=null)
			{
			    this.SQLHelper.ExecuteNonQuery(pTran as SqlTransaction,CommandType.Text,strSql.ToString(),parameterList.ToArray());
			}
			else
			{
			    this.SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),parameterList.ToArray());
			}
		}
		/// <summary>
		/// 更新值不为Null的属性
		/// </summary>
		public void UpdateNotNull(MS31_SchoolCommunityInfo pEntity)
		{
		    this.UpdateNotNull(pEntity,null);
		}
		/// <summary>
		/// 根据实体执行删除。
		/// </summary>
		public void Delete(MS31_SchoolCommunityInfo pEntity)
		{
			// Delegates with no transaction; the soft delete runs on its own.
			this.Delete(pEntity,null);
		}
		/// <summary>
		/// 根据实体执行删除。
		/// </summary>
		public void Delete(MS31_SchoolCommunityInfo pEntity, IDbTransaction pTran)
		{
			#region Check
			if(pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			// Unlike the Guid? overload, which quietly returns on null, this entity overload
			// rejects a missing key.
			if(pEntity.TID == null)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			#endregion
		    this.Delete(pEntity.TID,pTran);
		}
		
				/// <summary>
		/// 根据主键删除对象
		/// </summary>
		public void Delete(Guid? pID, IDbTransaction pTran)
		{
			if(pID == null)return;

			System.Text.StringBuilder strSql=new System.Text.StringBuilder();
			// Soft delete: the row stays in the table with IsDelete=1 and disappears from every
			// read in this class. getdate() stamps the database server's clock, whereas Create and
			// Update use the application's DateTime.Now.
			strSql.AppendFormat("update [MS31_SchoolCommunity] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			SqlParameter[] parameters ={
										   new SqlParameter()
									       {
										       ParameterName = "@LastUpdatePersonID",
										       SqlDbType = SqlDbType.NVarChar,
										       Size = 50,
										       Value=this.CurrentUserInfo.PersonID
									       },
									       new SqlParameter()
									       {
										       ParameterName = "@SchoolID",
										       SqlDbType = SqlDbType.VarChar,
										       Size = 50,
										       Value=this.CurrentUserInfo.SchoolID
									       }, 
									       new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16)		
								   };
            // The key is the third parameter, index 2, and is filled after the array is built.
            parameters[2].Value = pID;
            
			if(pTran!=null)
			{
				this.SQLHelper.ExecuteNonQuery(pTran as SqlTransaction,CommandType.Text,strSql.ToString(),parameters);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),parameters);
			}
		}

		/// <summary>
		/// 根据主键删除对象
		/// </summary>
		void ICRUDable<MS31_SchoolCommunityInfo>.Delete(object pID, IDbTransaction pTran)
		{
		   // Casts the object key as the explicit GetByID does, with the same InvalidCastException
		   // for a non-Guid value.
		   this.Delete((Guid?)pID,pTran);
		}

		/// <summary>
		/// 根据实体删除
		/// </summary>
        public void Delete(MS31_SchoolCommunityInfo[] pEntities, IDbTransaction pTran)
		{
		    // Keys are copied in order. A null element throws before any SQL runs, so nothing in
		    // the batch is deleted by this call.
		    Guid?[] ids=new Guid?[pEntities.Length];
            for (int i= 0;i< pEntities.Length;i++)
            {
                if(pEntities[i]==null)
				{
					throw new ArgumentNullException("pEntity");
				}
                ids[i] = pEntities[i].TID;
            }
			// An empty entity array gives an empty key array, which the key overload ignores.
			this.Delete(ids,pTran);
		}

		/// <summary>
		/// 根据实体删除
		/// </summary>
		public void Delete(MS31_SchoolCommunityInfo[] pEntities)
		{
			this.Delete(pEntities, null);
		}


		/// <summary>
		/// 根据主键删除
		/// </summary>
		public void Delete(Guid?[] pIDs)
		{
			this.Delete(pIDs, null);
		}
		
		/// <summary>
		/// 根据主键删除
		/// </summary>
		public void Delete(Guid?[] pIDs, IDbTransaction pTran)
		{
			// A null or empty key array sends no statement.
			if(pIDs==null || pIDs.Length==0)return;
			
			StringBuilder tids=new StringBuilder();
			foreach (var id in pIDs)
			{
				// Each key is quoted and followed by a comma. For two keys G1 and G2 this builds
				// "'G1','G2',", and the Substring below drops the final comma to give "'G1','G2'".
				tids.AppendFormat("'{0}',",id.ToString());
			}
            
			StringBuilder strSql=new StringBuilder();
			// All keys go into one UPDATE, so the whole batch is soft-deleted or none of it is.
			// Keys that belong to another school match no row and are left alone.
			strSql.Append("update [MS31_SchoolCommunity] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + tids.ToString().Substring(0,  tids.ToString().Length-1) + ") and [SchoolID]=@SchoolID;");
			
			SqlParameter[] parameters ={
										   new SqlParameter()
									       {
										       ParameterName = "@LastUpdatePersonID",
										       SqlDbType = SqlDbType.NVarChar,
										       Size = 50,
										       Value=this.CurrentUserInfo.PersonID
									       },
									       new SqlParameter()
									       {
										       ParameterName = "@SchoolID",
										       SqlDbType = SqlDbType.VarChar,
										       Size = 50,
										       Value=this.CurrentUserInfo.SchoolID
									       }
								   };
			if(pTran!=null)
			{
				this.SQLHelper.ExecuteNonQuery(pTran as SqlTransaction,CommandType.Text,strSql.ToString(),parameters);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),parameters);
			}
		}

		/// <summary>
		/// 根据主键删除
		/// </summary>
		void ICRUDable<MS31_SchoolCommunityInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
		   // Cast<Guid?> unboxes each element. A non-Guid element throws while ToArray enumerates,
		   // before any SQL runs.
		   this.Delete(pIDs.Cast<Guid?>().ToArray(),pTran);
		}
		/// <summary>
		/// 根据主键删除
		/// </summary>
		void ICRUDable<MS31_SchoolCommunityInfo>.Delete(object[] pIDs)
		{
		    this.Delete(pIDs.Cast<Guid?>().ToArray(),null);
		}
		#region IQueryable部分 ...
		
		/// <summary>
		/// 根据条件和排序返回对象数组
		/// </summary>
		public MS31_SchoolCommunityInfo[] Query(IWhereCondition[] pWhereConditions,OrderBy[] pOrderBys)
		{
			//构造语句
			StringBuilder strSql=new StringBuilder();
			// The fixed not-deleted and school filters come first. The condition and order text
			// that SQLUtil builds is appended after them.
			strSql.AppendFormat("select * from [MS31_SchoolCommunity] where [IsDelete]=0 and [SchoolID]='{0}' ",this.CurrentUserInfo.SchoolID);
			//处理条件
			strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			//处理排序
			strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			

			List<MS31_SchoolCommunityInfo> entities = new List<MS31_SchoolCommunityInfo>();
			// Every matching row is loaded into memory before the array is returned.
			using(SqlDataReader rd=this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while(rd.Read())
				{
					MS31_SchoolCommunityInfo entity;
					Load(rd,out entity);
					entities.Add(entity);
				}
			}
			return entities.ToArray();
		}
		/// <summary>
		/// 根据条件、排序和分页参数返回分页结果
		/// </summary>
		public PagedQueryResult<MS31_SchoolCommunityInfo> PagedQuery(IWhereCondition[] pWhereConditions,OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex )
		{
			// Two statements are built side by side: one returns the requested page, and the other
			// counts all matching rows with the same filter.
			StringBuilder pagedStrSql=new StringBuilder();
			StringBuilder rowCountStrSql=new StringBuilder();
			//构造语句
			pagedStrSql.AppendFormat("select * from [MS31_SchoolCommunity]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
			rowCountStrSql.AppendFormat("select count(1) from [MS31_SchoolCommunity]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
			//处理条件
			if(pWhereConditions!=null)
			{
				foreach(IWhereCondition condition in pWhereConditions)
				{
					// Each condition is joined with " and " to both statements in the same way, so
					// RowCount describes exactly the set being paged.
					pagedStrSql.AppendFormat(" and {0}",condition.GetExpression());
					rowCountStrSql.AppendFormat(" and {0}",condition.GetExpression());
				}
			}

			StringBuilder orderStrSql=new StringBuilder();
			if(pOrderBys != null && pOrderBys.Length > 0)
			{
				foreach(OrderBy order in pOrderBys)
				{
					// Each field is bracketed and followed by a comma, and the last comma is
					// removed after the loop. For example, Title ascending and IsTop descending
					// give "[Title] asc,[IsTop] desc".
					orderStrSql.AppendFormat("[{0}] {1},",order.FieldName,(order.Direction == OrderByDirections.Asc?"asc":"desc"));
				}
				orderStrSql.Remove(orderStrSql.Length-1,1);
			}
			else
			{
				// row_number needs an ordering, so TID descending is used when the caller gives
				// none.
				orderStrSql.Append("[TID] desc");
			}
			// Wraps the filtered query as t and numbers its rows as ___rn in the chosen order. The
			// outer query, aliased a, then keeps only one slice of those numbers.
			pagedStrSql.Insert(0,"select * from (select row_number() over(order by " + orderStrSql.ToString() + ") as ___rn,* from (");
			pagedStrSql.Append(") as t");

			// The page index is zero-based. With pPageSize 10 and pCurrentPageIndex 2 the filter
			// is ___rn > 20 and ___rn <= 30, which returns rows 21 to 30.
			pagedStrSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}",pPageSize*pCurrentPageIndex, pPageSize*(pCurrentPageIndex+1));


			//返回结果
			PagedQueryResult<MS31_SchoolCommunityInfo> result = new PagedQueryResult<MS31_SchoolCommunityInfo>();
			List<MS31_SchoolCommunityInfo> entities = new List<MS31_SchoolCommunityInfo>();
			using(SqlDataReader rd=this.SQLHelper.ExecuteReader(pagedStrSql.ToString()))
			{
				while(rd.Read())
				{
					MS31_SchoolCommunityInfo entity;
					Load(rd,out entity);
					entities.Add(entity);
				}
			}
			result.Entities =entities.ToArray();

			//得到总行数
			int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(rowCountStrSql.ToString()));
			result.RowCount = rowCount;

			int mod;
            // Rounds the page count up. For 25 rows and a page size of 10, DivRem gives 2 with
            // remainder 5, so the count becomes 3. Zero rows give 0 pages. A pPageSize of 0 makes
            // DivRem throw DivideByZeroException.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out mod);
			
            // 如果余数大于0，则页数要增加1
            if (mod > 0)
            {
               result.PageCount++;
            }

			return result;
		}


		/// <summary>
		/// 根据实体的属性值作为过滤条件返回对象数组
		/// </summary>
		public MS31_SchoolCommunityInfo[] QueryByEntity(MS31_SchoolCommunityInfo pQueryEntity, OrderBy[] pOrderBys)
		{
		    
			// pQueryEntity must not be null, because building the conditions reads its properties
			// directly.
			IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            
            return this.Query(conditions, pOrderBys);
		}
		/// <summary>
		/// 根据实体的属性值作为过滤条件、排序和分页参数返回分页结果
		/// </summary>
		public PagedQueryResult<MS31_SchoolCommunityInfo> PagedQueryByEntity(MS31_SchoolCommunityInfo pQueryEntity,OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex )
		{
			IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);

			return this.PagedQuery(conditions,pOrderBys,pPageSize,pCurrentPageIndex);
		}

		/// <summary>
		/// 更据传入的实体对象得到查询条件部分。
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(MS31_SchoolCommunityInfo pQueryEntity)
		{
			// Builds one equality condition for each non-null property. SchoolID and IsDelete are
			// not turned into conditions, because Query and PagedQuery always add their own
			// filters for them.
			List<EqualsCondition> conditionList = new List<EqualsCondition>();

            		    
		    // Nullable ToString returns an empty string when TID has no value, so a TID with no
		    // value adds no condition.
		    if(!string.IsNullOrEmpty(pQueryEntity.TID.ToString()))
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID});
		    }

		    if(pQueryEntity.CreateDateTime!=null)
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
		    }

		    if(pQueryEntity.CreatePersonID!=null)
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
		    }

		    if(pQueryEntity.LastUpdateDateTime!=null)
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
		    }

		    if(pQueryEntity.LastUpdatePersonID!=null)
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
		    }

		    if(pQueryEntity.PersonID!=null)
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID});
		    }

		    if(pQueryEntity.Title!=null)
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "Title", Value = pQueryEntity.Title});
		    }

		    if(pQueryEntity.MainContent!=null)
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "MainContent", Value = pQueryEntity.MainContent});
		    }

		    if(pQueryEntity.ParentID!=null)
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "ParentID", Value = pQueryEntity.ParentID});
		    }

		    if(pQueryEntity.IsTop!=null)
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "IsTop", Value = pQueryEntity.IsTop});
		    }

		    if(pQueryEntity.IsEssence!=null)
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "IsEssence", Value = pQueryEntity.IsEssence});
		    }

		    if(pQueryEntity.IsNew!=null)
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "IsNew", Value = pQueryEntity.IsNew});
		    }

		    if(pQueryEntity.LastAnswerDateTime!=null)
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "LastAnswerDateTime", Value = pQueryEntity.LastAnswerDateTime});
		    }

		    if(pQueryEntity.Remark!=null)
		    {
				conditionList.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark});
		    }

			// If every property is null, the array is empty and the query uses only the school and
			// not-deleted filters.
			return conditionList.ToArray();
		}
		
		#endregion IQueryable成员
		
		#region 私有方法 ...
		/// <summary>
		/// 加载实体
		/// </summary>
		public static void Load(IDataReader pReader, out MS31_SchoolCommunityInfo pInstance)
		{
			// A new instance is created for each row, and a PersistenceHandle is attached and
			// loaded before the fields are filled.
			pInstance = new MS31_SchoolCommunityInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();

            // Each column is read by name, so the select must return every column listed here. A
            // DBNull leaves the property at its default. The direct casts need the exact CLR
            // types, such as Guid for TID and int for the flag columns; any other column type
            // throws InvalidCastException.
            if (pReader["TID"] != DBNull.Value)pInstance.TID = (Guid)pReader["TID"];
            if (pReader["SchoolID"] != DBNull.Value)pInstance.SchoolID = (string)pReader["SchoolID"];
            if (pReader["CreateDateTime"] != DBNull.Value)pInstance.CreateDateTime = (System.DateTime)pReader["CreateDateTime"];
            if (pReader["CreatePersonID"] != DBNull.Value)pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            if (pReader["LastUpdateDateTime"] != DBNull.Value)pInstance.LastUpdateDateTime = (System.DateTime)pReader["LastUpdateDateTime"];
            if (pReader["LastUpdatePersonID"] != DBNull.Value)pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            if (pReader["IsDelete"] != DBNull.Value)pInstance.IsDelete = (int)pReader["IsDelete"];
            if (pReader["PersonID"] != DBNull.Value)pInstance.PersonID = (string)pReader["PersonID"];
            if (pReader["Title"] != DBNull.Value)pInstance.Title = (string)pReader["Title"];
            if (pReader["MainContent"] != DBNull.Value)pInstance.MainContent = (string)pReader["MainContent"];
            if (pReader["ParentID"] != DBNull.Value)pInstance.ParentID = (string)pReader["ParentID"];
            if (pReader["IsTop"] != DBNull.Value)pInstance.IsTop = (int)pReader["IsTop"];
            if (pReader["IsEssence"] != DBNull.Value)pInstance.IsEssence = (int)pReader["IsEssence"];
            if (pReader["IsNew"] != DBNull.Value)pInstance.IsNew = (int)pReader["IsNew"];
            if (pReader["LastAnswerDateTime"] != DBNull.Value)pInstance.LastAnswerDateTime = (System.DateTime)pReader["LastAnswerDateTime"];
            if (pReader["Remark"] != DBNull.Value)pInstance.Remark = (string)pReader["Remark"];
		}
		#endregion 私有方法...
	}
}
