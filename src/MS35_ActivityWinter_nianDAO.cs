/*
 * Reads and writes rows of the MS35_ActivityWinter_nian table for the current user's school,
 * mapping each row to an MS35_ActivityWinter_nianInfo. Every statement is limited to
 * CurrentUserInfo.SchoolID, and writes stamp audit columns from the same user info. Reads return
 * only rows whose IsDelete is 0, except GetAll(true). Deletes are soft: they set IsDelete to 1
 * rather than removing rows. Every read funnels through the static Load, and the by-entity queries
 * turn non-null properties into equality conditions before calling Query or PagedQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using DALMERO.Entity;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.DAL
{
	/// <summary>
	/// Implements both the CRUD and query interfaces, and routes the explicit object-keyed
	/// interface members to the Guid?-typed overloads.
	/// </summary>
	public class MS35_ActivityWinter_nianDAO:BaseWSDAO,ICRUDable<MS35_ActivityWinter_nianInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS35_ActivityWinter_nianInfo>
	{


		/// <summary>
		/// The user info passed here becomes CurrentUserInfo, whose SchoolID scopes every query and
		/// whose PersonID fills the audit columns on create, update and delete.
		/// </summary>
		public MS35_ActivityWinter_nianDAO( WSUserInfo pUserInfo ):base(pUserInfo)
        {	
        }
        #region ICRUDable<MS35_ActivityWinter_nianInfo> 成员

        public void Create( MS35_ActivityWinter_nianInfo pEntity )
        {
             // A null transaction makes the insert run on its own connection through SQLHelper
             // rather than inside a caller's transaction.
             Create( pEntity, null );
        }
            
        public void Create( MS35_ActivityWinter_nianInfo pEntity,IDbTransaction pTran)
		{
			if(pEntity == null)
			{
				throw new ArgumentNullException( "pEntity" );
			}	
			// The caller's SchoolID, audit and IsDelete values are overwritten before the insert,
			// so a created row always belongs to the current school and starts not deleted. TID is
			// not generated here and must already be set by the caller.
			pEntity.SchoolID= CurrentUserInfo.SchoolID;	

			pEntity.CreateDateTime = DateTime.Now;	

			pEntity.CreatePersonID= CurrentUserInfo.PersonID;	

			pEntity.LastUpdateDateTime = DateTime.Now;	

			pEntity.LastUpdatePersonID= CurrentUserInfo.PersonID;	

			pEntity.IsDelete= 0;	

			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [MS35_ActivityWinter_nian](");
			strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[AType],[Level],[ClassNo])");
			strSql.Append(" values (");
			strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@AType,@Level,@ClassNo);");
			// Parameter positions must match the indexes used below: for example, index 8 is
			// @AType and receives pEntity.AType. Reordering one list without the other binds
			// values to the wrong columns.
			SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@AType", SqlDbType.Int,4),
					new SqlParameter("@Level", SqlDbType.Int,4),
					new SqlParameter("@ClassNo", SqlDbType.Int,4)};
			
			parameters[0].Value = pEntity.TID;
			
			parameters[1].Value = pEntity.SchoolID;
								
			parameters[2].Value = pEntity.CreateDateTime;
			
			parameters[3].Value = pEntity.CreatePersonID;
			
			parameters[4].Value = pEntity.LastUpdateDateTime;
			
			parameters[5].Value = pEntity.LastUpdatePersonID;
			
			parameters[6].Value = pEntity.IsDelete;
			
			parameters[7].Value = pEntity.PersonID;
			
			parameters[8].Value = pEntity.AType;
			
			parameters[9].Value = pEntity.Level;
			
			parameters[10].Value = pEntity.ClassNo;
			
			
	
			// The transaction is cast to SqlTransaction, so a non-SQL Server IDbTransaction fails
			// with InvalidCastException.
			if(pTran != null)
			{
        		SQLHelper.ExecuteNonQuery( (SqlTransaction)pTran, CommandType.Text,  strSql.ToString(),parameters );
			}
			else
			{
				SQLHelper.ExecuteNonQuery( CommandType.Text,  strSql.ToString(),parameters );
			}
		}
				
		/// <summary>
		/// A null id returns null without touching the database. A soft-deleted row, or a row of
		/// another school, also yields null.
		/// </summary>
		public MS35_ActivityWinter_nianInfo GetByID(Guid? pID)
		{
			if(pID==null)
			{
				return null;
			}
			string pid=pID.ToString();
			MS35_ActivityWinter_nianInfo entity=null;
			StringBuilder strSql=new StringBuilder();
			strSql.AppendFormat("select * from [MS35_ActivityWinter_nian] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",pid,CurrentUserInfo.SchoolID);
			using(SqlDataReader reader=SQLHelper.ExecuteReader( strSql.ToString() ))
			{
				// Only the first row is loaded; the loop breaks straight after it, so the result
				// is null when the reader returns nothing.
				while(reader.Read())
				{
					Load(reader,out entity);
					break;
				}
			}
			return entity;
		}
		
		MS35_ActivityWinter_nianInfo ICRUDable<MS35_ActivityWinter_nianInfo>.GetByID(object pID)
		{
			// An id that is not a boxed Guid or null throws InvalidCastException.
			Guid? pid=(Guid?)pID;
			return GetByID(pid);
		}		
		
				
		public MS35_ActivityWinter_nianInfo[] GetAll(bool pIncludeDeleted )
		{
			StringBuilder strSql=new StringBuilder();
						
			// Including deleted rows drops only the IsDelete filter; the SchoolID filter still
			// applies.
			if(pIncludeDeleted)
			{
				strSql.AppendFormat("select * from [MS35_ActivityWinter_nian] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
			}
			else
			{
				strSql.AppendFormat("select * from [MS35_ActivityWinter_nian] where IsDelete=0  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
			}
			List<MS35_ActivityWinter_nianInfo> entities = new List<MS35_ActivityWinter_nianInfo>();
			using(SqlDataReader reader=SQLHelper.ExecuteReader( strSql.ToString() ))
			{
				while(reader.Read())
				{
					MS35_ActivityWinter_nianInfo entity;
					Load(reader,out entity);
					entities.Add(entity);
				}
			}
			return entities.ToArray();
		}
		
		public MS35_ActivityWinter_nianInfo[] GetAll()
		{
			return GetAll(false);
		}
		
		public void Update(MS35_ActivityWinter_nianInfo pEntity,IDbTransaction pTran)
		{
			if(pEntity == null)
			{
				throw new ArgumentNullException( "pEntity" );
			}	
			// The WHERE clause matches on both TID and the current SchoolID, so a TID from another
			// school updates zero rows without error. CreateDateTime, CreatePersonID and IsDelete
			// are never changed here.
			pEntity.SchoolID=CurrentUserInfo.SchoolID;	

			pEntity.LastUpdateDateTime=DateTime.Now;
			
			pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
			
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [MS35_ActivityWinter_nian] set ");
			
			// Unlike UpdateNotNull, every editable column is written from the entity, including
			// properties the caller left null.
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[AType]=@AType,[Level]=@Level,[ClassNo]=@ClassNo");
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters = {
			                            	
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@AType", SqlDbType.Int,4),
					new SqlParameter("@Level", SqlDbType.Int,4),
					new SqlParameter("@ClassNo", SqlDbType.Int,4),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
			

			
			parameters[0].Value = pEntity.LastUpdateDateTime;
			
			parameters[1].Value = pEntity.LastUpdatePersonID;
			
			parameters[2].Value = pEntity.PersonID;
			
			parameters[3].Value = pEntity.AType;
			
			parameters[4].Value = pEntity.Level;
			
			parameters[5].Value = pEntity.ClassNo;
			
			parameters[6].Value = pEntity.TID;
			parameters[7].Value = pEntity.SchoolID;
			

			
			
			
	
			
			if(pTran != null)
			{
        		SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text,  strSql.ToString(),parameters );
			}
			else
			{
				SQLHelper.ExecuteNonQuery( CommandType.Text,  strSql.ToString(),parameters );
			}
		}
		
		public void Update(MS35_ActivityWinter_nianInfo pEntity)
		{
			Update(pEntity,null);
		}
		
		public void UpdateNotNull(MS35_ActivityWinter_nianInfo pEntity,IDbTransaction pTran)
		{
			if(pEntity == null)
			{
				throw new ArgumentNullException( "pEntity" );
			}	
			// SchoolID is forced to the current school before it is used in the WHERE clause, so a
			// caller cannot update another school's row by setting it.
			pEntity.SchoolID=CurrentUserInfo.SchoolID;	

			pEntity.LastUpdateDateTime=DateTime.Now;
			
			pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
			
			
			// Only non-null properties join the SET list, so null properties keep their stored
			// values instead of being overwritten.
			bool isChanged=false;
			List<SqlParameter> paramList=new List<SqlParameter>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [MS35_ActivityWinter_nian] set ");
			
			// LastUpdateDateTime was assigned just above, so its SET clause is written on every
			// call that gets this far.
			if(pEntity.LastUpdateDateTime!=null)
			{
				strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter parameter=new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
				parameter.Value=pEntity.LastUpdateDateTime;
				paramList.Add(parameter);
				isChanged=true;
			}
			
			if(pEntity.LastUpdatePersonID!=null)
			{
				strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter parameter=new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				parameter.Value=pEntity.LastUpdatePersonID;
				paramList.Add(parameter);
				isChanged=true;
			}
			
			if(pEntity.PersonID!=null)
			{
				strSql.Append("[PersonID]=@PersonID,");
				SqlParameter parameter=new SqlParameter("@PersonID", SqlDbType.VarChar,50);
				parameter.Value=pEntity.PersonID;
				paramList.Add(parameter);
				isChanged=true;
			}
			
			if(pEntity.AType!=null)
			{
				strSql.Append("[AType]=@AType,");
				SqlParameter parameter=new SqlParameter("@AType", SqlDbType.Int,4);
				parameter.Value=pEntity.AType;
				paramList.Add(parameter);
				isChanged=true;
			}
			
			if(pEntity.Level!=null)
			{
				strSql.Append("[Level]=@Level,");
				SqlParameter parameter=new SqlParameter("@Level", SqlDbType.Int,4);
				parameter.Value=pEntity.Level;
				paramList.Add(parameter);
				isChanged=true;
			}
			
			if(pEntity.ClassNo!=null)
			{
				strSql.Append("[ClassNo]=@ClassNo,");
				SqlParameter parameter=new SqlParameter("@ClassNo", SqlDbType.Int,4);
				parameter.Value=pEntity.ClassNo;
				paramList.Add(parameter);
				isChanged=true;
			}
						
			// With no column to set, the method returns before building any SQL, so no statement
			// without a SET clause is sent.
			if(!isChanged)
		    {
				return;
			}
			
			// Each SET fragment ends with a comma. This drops the last one, turning
			// "[LastUpdateDateTime]=@LastUpdateDateTime,[AType]=@AType," into a list with no
			// trailing comma before the WHERE is added.
			strSql.Remove(strSql.Length-1,1);
			                                        			
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter paraTID=new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			paraTID.Value = pEntity.TID;
			paramList.Add(paraTID);
			SqlParameter paraSchoolID=new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
			paraSchoolID.Value = CurrentUserInfo.SchoolID ?? string.Empty;
			paramList.Add(paraSchoolID);
			
			if(pTran != null)
			{
        		SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text,  strSql.ToString(),paramList.ToArray() );
			}
			else
			{
				SQLHelper.ExecuteNonQuery( CommandType.Text,  strSql.ToString(),paramList.ToArray() );
			}
			
		}
		
		public void UpdateNotNull(MS35_ActivityWinter_nianInfo pEntity)
		{
			UpdateNotNull(pEntity,null);
		}
		
		public void Delete(MS35_ActivityWinter_nianInfo pEntity)
		{
			Delete(pEntity,null);
		}
		
		public void Delete(MS35_ActivityWinter_nianInfo pEntity,IDbTransaction pTran)
		{
			if(pEntity == null)
			{
				throw new ArgumentNullException( "pEntity" );
			}	
			// An entity without a TID is rejected here, whereas Delete(Guid?, ...) silently
			// returns for a null id.
			if( !pEntity.TID.HasValue )
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			Delete(pEntity.TID,pTran);
		}
		
		public void Delete(Guid? pID,IDbTransaction pTran)
		{
			if(pID==null)
			{
				return;
			}

			StringBuilder strSql=new StringBuilder();
			// The delete is a soft delete: the row stays but IsDelete becomes 1, so the reads in
			// this class stop returning it. The update time comes from the database server's
			// getdate(), not the application clock.
			strSql.AppendFormat("update [MS35_ActivityWinter_nian] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
					
			SqlParameter[] paras={new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
				new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}
			};
			
			
			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text,  strSql.ToString(),paras );
			}
			else
			{
				SQLHelper.ExecuteNonQuery( CommandType.Text,  strSql.ToString(),paras );
			}
		}
		
		void ICRUDable<MS35_ActivityWinter_nianInfo>.Delete(object pID,IDbTransaction pTran)
		{
			Guid? pid=(Guid?)pID;
			Delete(pid,pTran);
		}
		
		public void Delete(MS35_ActivityWinter_nianInfo[] pEntities,IDbTransaction pTran)
		{
			// Every element is checked before any SQL runs. A null entity throws
			// ArgumentNullException and nothing is deleted, even if earlier elements were valid.
			Guid?[] paras=new Guid?[pEntities.Length];
			for(int i=0;i<pEntities.Length;i++)
			{
				if(pEntities[i] == null)
				{
					throw new ArgumentNullException( "pEntity" );
				}	
				paras[i]=pEntities[i].TID;
			}
			Delete(paras,pTran);
		}
		
		public void Delete(MS35_ActivityWinter_nianInfo[] pEntities)
		{
			Delete(pEntities,null);
		}
		
		public void Delete( Guid?[] pIDs )
		{
			Delete(pIDs,null);
		}
		
		public void Delete(Guid?[] pIDs,IDbTransaction pTran)
		{
			// A null or empty array returns without running SQL; this also guards the Substring
			// below from a negative length.
			if(pIDs == null||pIDs.Length==0)
			{
				return;
			}
			StringBuilder strIDs=new StringBuilder();
			foreach(Guid? id in pIDs)
			{
				// Each id is quoted and followed by a comma. For two ids, a and b, the loop builds
				// "'a','b',", and the Substring below drops the final comma to give the IN list
				// "'a','b'".
				strIDs.AppendFormat("'{0}',",id.ToString());
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [MS35_ActivityWinter_nian] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 "+" where [TID] in ("+strIDs.ToString().Substring(0,strIDs.ToString().Length-1)+") and [SchoolID]=@SchoolID;");
			SqlParameter[] paras={new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
			};
			
			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text,  strSql.ToString(),paras );
			}
			else
			{
				SQLHelper.ExecuteNonQuery( CommandType.Text,  strSql.ToString(),paras );
			}
		}
		
		void ICRUDable<MS35_ActivityWinter_nianInfo>.Delete(object[] pIDs,IDbTransaction pTran)
		{
			// Cast<Guid?> is forced by ToArray, so any element that is not a Guid or null throws
			// InvalidCastException before the delete runs.
			Guid?[] pids=pIDs.Cast<Guid?>().ToArray();
			Delete(pids,pTran);
		}
		
		void ICRUDable<MS35_ActivityWinter_nianInfo>.Delete(object[] pIDs)
		{
			Guid?[] pids=pIDs.Cast<Guid?>().ToArray();
			Delete(pids,null);
		}
		
		#endregion
		
		#region IQueryable<MS35_ActivityWinter_nianInfo> 成员
		
		public MS35_ActivityWinter_nianInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder strSql=new StringBuilder();
			// The deleted-row and school filters are always present, so SQLUtil's WHERE and ORDER
			// BY fragments are appended after them.
			strSql.AppendFormat("select * from [MS35_ActivityWinter_nian] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);
			strSql.Append( SQLUtil.GenerateWhereSentence(pWhereConditions));
			strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			
		    List<MS35_ActivityWinter_nianInfo> entities = new List<MS35_ActivityWinter_nianInfo>();
			using(SqlDataReader reader=SQLHelper.ExecuteReader( strSql.ToString() ))
			{
				while(reader.Read())
				{
					MS35_ActivityWinter_nianInfo entity;
					Load(reader,out entity);
					entities.Add(entity);
				}
			}
			return entities.ToArray();
		}
		
		public PagedQueryResult<MS35_ActivityWinter_nianInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			StringBuilder strSql=new StringBuilder();		
			StringBuilder strOrderBy = new StringBuilder();
            StringBuilder strCountSQL=new StringBuilder();		

			// The data query and the count query start with identical filters and receive the same
			// extra conditions below, so RowCount matches the rows the pages are cut from.
			strSql.AppendFormat("select * from [MS35_ActivityWinter_nian]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
			strCountSQL.AppendFormat("select count(1) from [MS35_ActivityWinter_nian]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
			
			if(pWhereConditions!=null)
			{
				foreach(IWhereCondition wc in pWhereConditions)
				{
					// Each condition's expression is ANDed in directly here, instead of going
					// through SQLUtil as Query does.
					strSql.AppendFormat(" and {0}",wc.GetExpression());
					strCountSQL.AppendFormat(" and {0}",wc.GetExpression());
				}
			}
			
			if(pOrderBys!=null&&pOrderBys.Length>0)
			{
				foreach(OrderBy ob in pOrderBys)
				{
					// Each field name is bracketed with any "]" doubled, and the direction maps
					// Asc to "asc" and anything else to "desc". For example, Level ascending and
					// TID descending give "[Level] asc,[TID] desc," before the trailing comma is
					// removed.
					strOrderBy.AppendFormat("[{0}] {1},", (ob.FieldName ?? string.Empty).Replace("]", "]]") ,ob.Direction==OrderByDirections.Asc?"asc":"desc");
				}
				strOrderBy.Remove(strOrderBy.Length-1,1);
			}
			else
			{
				// Without an order, pages are cut by TID descending, so row_number has a
				// deterministic order to number.
				strOrderBy.AppendFormat("[TID] desc");
			}
			// Only the first "select *" at the start of the query is rewritten. It becomes "select
			// * from (select row_number() over(order by ...) as ___rn,*", wrapping the filtered
			// query in a derived table that numbers its rows.
			strSql.Replace("select *", "select * from (select row_number() over(order by " + strOrderBy + ") as ___rn,*", 0, 8);
			// pCurrentPageIndex is zero-based. With a page size of 10 and index 2, this keeps rows
			// where ___rn is greater than 20 and at most 30, that is, rows 21 to 30.
			strSql.AppendFormat( " ) as a where ___rn >{0} and ___rn <={1}", pPageSize*( pCurrentPageIndex), pPageSize*( pCurrentPageIndex + 1));
							

			PagedQueryResult<MS35_ActivityWinter_nianInfo> result=new PagedQueryResult<MS35_ActivityWinter_nianInfo>();
			List<MS35_ActivityWinter_nianInfo> entities = new List<MS35_ActivityWinter_nianInfo>();
			using(SqlDataReader reader=SQLHelper.ExecuteReader( strSql.ToString() ))
			{
				while(reader.Read())
				{
					MS35_ActivityWinter_nianInfo entity;
					Load(reader,out entity);
					entities.Add(entity);
				}
			}
			result.Entities=entities.ToArray();	
			
			// The total is counted separately after the page is read, so the two queries are not
			// tied to one snapshot.
			int totalRow=Convert.ToInt32( SQLHelper.ExecuteScalar(strCountSQL.ToString()));	
			result.RowCount=totalRow;
			int remainder=0;
			// The page count rounds up: 25 rows with a page size of 10 gives a quotient of 2 and a
			// remainder of 5, so the count is 3. A page size of 0 throws DivideByZeroException
			// here, after the page query has already run.
			result.PageCount=Math.DivRem(totalRow,pPageSize,out remainder);
			if(remainder>0)
			{
				result.PageCount=result.PageCount+1;
			}
			
			return result;
		}
		
		public MS35_ActivityWinter_nianInfo[] QueryByEntity(MS35_ActivityWinter_nianInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			// The conditions built from the entity are added on top of Query's own IsDelete and
			// SchoolID filters.
			IWhereCondition[] where=GetWhereConditionByEntity(pQueryEntity);
			return Query(where,pOrderBys);
		}
		
		public PagedQueryResult<MS35_ActivityWinter_nianInfo> PagedQueryByEntity(MS35_ActivityWinter_nianInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			IWhereCondition[] where=GetWhereConditionByEntity(pQueryEntity);
			return PagedQuery(where,pOrderBys, pPageSize, pCurrentPageIndex);
		}
		
		public static IWhereCondition[] GetWhereConditionByEntity(MS35_ActivityWinter_nianInfo pQueryEntity)
		{
			// Each non-null property becomes one EqualsCondition. SchoolID and IsDelete are never
			// turned into conditions, because Query and PagedQuery add those filters themselves.
			// An entity with every property null yields an empty array.
			List<EqualsCondition> whereList=new List<EqualsCondition >();
			if(pQueryEntity.TID != null)
			{
				whereList.Add(new EqualsCondition(){ FieldName="TID", Value=pQueryEntity.TID});
			}				
			if(pQueryEntity.CreateDateTime != null)
			{
				whereList.Add(new EqualsCondition(){ FieldName="CreateDateTime", Value=pQueryEntity.CreateDateTime});
			}				
			if(pQueryEntity.CreatePersonID != null)
			{
				whereList.Add(new EqualsCondition(){ FieldName="CreatePersonID", Value=pQueryEntity.CreatePersonID});
			}				
			if(pQueryEntity.LastUpdateDateTime != null)
			{
				whereList.Add(new EqualsCondition(){ FieldName="LastUpdateDateTime", Value=pQueryEntity.LastUpdateDateTime});
			}				
			if(pQueryEntity.LastUpdatePersonID != null)
			{
				whereList.Add(new EqualsCondition(){ FieldName="LastUpdatePersonID", Value=pQueryEntity.LastUpdatePersonID});
			}				
			if(pQueryEntity.PersonID != null)
			{
				whereList.Add(new EqualsCondition(){ FieldName="PersonID", Value=pQueryEntity.PersonID});
			}				
			if(pQueryEntity.AType != null)
			{
				whereList.Add(new EqualsCondition(){ FieldName="AType", Value=pQueryEntity.AType});
			}				
			if(pQueryEntity.Level != null)
			{
				whereList.Add(new EqualsCondition(){ FieldName="Level", Value=pQueryEntity.Level});
			}				
			if(pQueryEntity.ClassNo != null)
			{
				whereList.Add(new EqualsCondition(){ FieldName="ClassNo", Value=pQueryEntity.ClassNo});
			}				
			return whereList.ToArray();
		}
		
		#endregion
		
		#region 辅助方法
		public static void Load(IDataReader pReader,out MS35_ActivityWinter_nianInfo pInstance)
		{
			// The new instance gets a PersistenceHandle, and its Load is called before any
			// property is filled from the reader.
			pInstance = new MS35_ActivityWinter_nianInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();
			// Columns holding DBNull are skipped, so the matching property keeps its default. Each
			// cast requires the database column type to match, for example an int column for
			// AType, or the cast throws InvalidCastException.
			if(pReader["TID"]!=DBNull.Value)
			{
				pInstance.TID =(Guid?) pReader["TID"];
			}
			if(pReader["SchoolID"]!=DBNull.Value)
			{
				pInstance.SchoolID =(string) pReader["SchoolID"];
			}
			if(pReader["CreateDateTime"]!=DBNull.Value)
			{
				pInstance.CreateDateTime =(DateTime?) pReader["CreateDateTime"];
			}
			if(pReader["CreatePersonID"]!=DBNull.Value)
			{
				pInstance.CreatePersonID =(string) pReader["CreatePersonID"];
			}
			if(pReader["LastUpdateDateTime"]!=DBNull.Value)
			{
				pInstance.LastUpdateDateTime =(DateTime?) pReader["LastUpdateDateTime"];
			}
			if(pReader["LastUpdatePersonID"]!=DBNull.Value)
			{
				pInstance.LastUpdatePersonID =(string) pReader["LastUpdatePersonID"];
			}
			if(pReader["IsDelete"]!=DBNull.Value)
			{
				pInstance.IsDelete =(int?) pReader["IsDelete"];
			}
			if(pReader["PersonID"]!=DBNull.Value)
			{
				pInstance.PersonID =(string) pReader["PersonID"];
			}
			if(pReader["AType"]!=DBNull.Value)
			{
				pInstance.AType =(int?) pReader["AType"];
			}
			if(pReader["Level"]!=DBNull.Value)
			{
				pInstance.Level =(int?) pReader["Level"];
			}
			if(pReader["ClassNo"]!=DBNull.Value)
			{
				pInstance.ClassNo =(int?) pReader["ClassNo"];
			}
		}
		#endregion
	}
}
