/*
 * Reads and writes rows of the MS18_WeChat_InActivity_Help table for the current user's school,
 * mapping each row to an MS18_WeChat_InActivity_HelpInfo entity. Every write stamps audit columns
 * from CurrentUserInfo and a clock, and every read and write filters on that user's SchoolID, so
 * rows of other schools stay out of reach. Deletes are soft: they set IsDelete to 1, and every
 * read path except GetAll(true) skips such rows. Short overloads and explicit interface members
 * forward to one worker per operation, which runs its statement through SQLHelper, inside the
 * caller's transaction when one is given. Rows come back through the static Load mapper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using System.Data.SqlClient;
using DALMERO.Utility;
using DALMERO.DAL.Base;
 
namespace DALMERO.DAL
{ 
	/// <summary>
	///<Description>邀请表</Description>
	/// </summary>	
	public class MS18_WeChat_InActivity_HelpDAO : BaseWSDAO,ICRUDable<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo>
	{
		/// <summary>
		/// The user info goes to the base class; the methods below read the current SchoolID and
		/// PersonID through CurrentUserInfo, which is not declared in this class.
		/// </summary>
		public MS18_WeChat_InActivity_HelpDAO(WSUserInfo pUserInfo)
			: base(pUserInfo)
		{
		}

		public void Create( DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo pEntity)
		{
			// A null transaction makes the worker below run the insert through the SQLHelper
			// overload that takes no transaction.
			Create(pEntity, null);
		}

		/// <summary>
		/// TID is not generated here, so the caller must set it before calling. SchoolID, the audit
		/// columns and IsDelete are overwritten, so any values the caller put there are ignored.
		/// </summary>
		public void Create( DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			
			//初始化字段
            pEntity.SchoolID = CurrentUserInfo.SchoolID;   
			
			// DateTime.Now is read separately for the create and update stamps, so the two values
			// can differ by a few ticks. Both use the application's clock, not the database
			// server's.
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = CurrentUserInfo.PersonID;
			
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			
			pEntity.IsDelete = 0;

			StringBuilder builder=new StringBuilder();
			builder.Append("insert into [MS18_WeChat_InActivity_Help](");
			builder.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[ActID],[EndDate])");
			builder.Append(" values (");
			builder.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@ActID,@EndDate);");

			// The order of this array must match the index assignments below: ten parameters,
			// indexed 0 to 9, in the same order as the column list.
			SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@ActID", SqlDbType.VarChar,150),
					new SqlParameter("@EndDate", SqlDbType.DateTime,8)};
			
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.PersonID;
			parameters[8].Value = pEntity.ActID;
			parameters[9].Value = pEntity.EndDate;

			// A non-null pTran is cast to SqlTransaction, so passing any other IDbTransaction
			// implementation throws InvalidCastException.
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, builder.ToString(), parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, builder.ToString(), parameters);
			}
		}

        /// <summary>
        /// Returns null both for a null id and when no live row of the current school has that TID.
        /// A row that was soft-deleted counts as missing.
        /// </summary>
        public DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo GetByID(Guid? pID)
		{
			if (pID == null)
			{
				return null;
			}

			string id=pID.ToString();
			StringBuilder sb=new StringBuilder();
			sb.AppendFormat("select * from [MS18_WeChat_InActivity_Help] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id,CurrentUserInfo.SchoolID);
			DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo result=null;
			using (SqlDataReader reader = SQLHelper.ExecuteReader(sb.ToString()))
			{
				// Only the first row is mapped, and the break stops the loop there. TID is
				// expected to be unique, so at most one row is read.
				while (reader.Read())
				{
					Load(reader, out result);
					break;
				}
			}

			return result;
		}

        /// <summary>
        /// Unboxing the object to Guid? accepts a boxed Guid or null. Any other type throws
        /// InvalidCastException before the query runs.
        /// </summary>
        DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo ICRUDable<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo>.GetByID(object pID)
        {
            Guid? id = (Guid?)pID;
            return GetByID(id);
        }

		/// <summary>
		/// The rows are always limited to the current school. Only the IsDelete filter depends on
		/// pIncludeDeleted.
		/// </summary>
		public DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder builder=new StringBuilder();
			if(pIncludeDeleted)
			{
				// The where 1=1 clause lets the SchoolID condition be appended with "and" in both
				// branches.
				builder.AppendFormat("select * from [MS18_WeChat_InActivity_Help] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
			}
			else
			{
				builder.AppendFormat("select * from [MS18_WeChat_InActivity_Help] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
			}

			List<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo> result=new List<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo>();
			using (SqlDataReader reader = SQLHelper.ExecuteReader(builder.ToString()))
			{
				while (reader.Read())
				{
					DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo entity;
					Load(reader, out entity);
					result.Add(entity);
				}
			}
			return result.ToArray();
		}

        public DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo[] GetAll()
		{
			return GetAll(false);
		}

        /// <summary>
        /// Every column in the set clause is written from the entity as it is, so a null property
        /// is not skipped. UpdateNotNull is the variant that leaves null properties out of the
        /// statement.
        /// </summary>
        public void Update(DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}			
						
			// The entity's SchoolID is forced to the current school before it is bound in the
			// where clause. If the TID belongs to another school, no row matches and nothing
			// changes.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;   
			
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			StringBuilder builder=new StringBuilder();
			builder.Append("update [MS18_WeChat_InActivity_Help] set ");
			// CreateDateTime, CreatePersonID, SchoolID and IsDelete are never written by this
			// statement, so updating cannot undo a soft delete.
			builder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[ActID]=@ActID,[EndDate]=@EndDate");
			builder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

			SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@ActID", SqlDbType.VarChar,150),
					new SqlParameter("@EndDate", SqlDbType.DateTime,8),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.PersonID;
			parameters[3].Value = pEntity.ActID;
			parameters[4].Value = pEntity.EndDate;
			parameters[5].Value = pEntity.TID;
			parameters[6].Value = pEntity.SchoolID;

			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, builder.ToString(), parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, builder.ToString(), parameters);
			}
		}

        public void Update(DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo pEntity)
        {
			Update(pEntity, null);
        }

        /// <summary>
        /// Builds the set clause one column at a time, adding a column and its parameter only when
        /// the matching entity property is non-null. This leaves the other stored values untouched.
        /// </summary>
        public void UpdateNotNull( DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			
			pEntity.SchoolID = CurrentUserInfo.SchoolID;   
			
			// These stamps are set just before the checks below, so the audit columns take part in
			// the set clause like the other properties.
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			bool preIsAnyFieldDirty = false;
			List<SqlParameter> parmList = new List<SqlParameter>();
			StringBuilder builder=new StringBuilder();
			builder.Append("update [MS18_WeChat_InActivity_Help] set ");
			
			if (pEntity.LastUpdateDateTime!=null)
			{														
				builder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter LastUpdateDateTimeParam=new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
				LastUpdateDateTimeParam.Value=pEntity.LastUpdateDateTime;
				parmList.Add(LastUpdateDateTimeParam);
				preIsAnyFieldDirty = true;
			}
			
			if (pEntity.LastUpdatePersonID!=null)
			{														
				builder.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter LastUpdatePersonIDParam=new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				LastUpdatePersonIDParam.Value=pEntity.LastUpdatePersonID;
				parmList.Add(LastUpdatePersonIDParam);
				preIsAnyFieldDirty = true;
			}
			
			if (pEntity.PersonID!=null)
			{														
				builder.Append("[PersonID]=@PersonID,");
				SqlParameter PersonIDParam=new SqlParameter("@PersonID", SqlDbType.VarChar,50);
				PersonIDParam.Value=pEntity.PersonID;
				parmList.Add(PersonIDParam);
				preIsAnyFieldDirty = true;
			}
			
			if (pEntity.ActID!=null)
			{														
				builder.Append("[ActID]=@ActID,");
				SqlParameter ActIDParam=new SqlParameter("@ActID", SqlDbType.VarChar,150);
				ActIDParam.Value=pEntity.ActID;
				parmList.Add(ActIDParam);
				preIsAnyFieldDirty = true;
			}
			
			if (pEntity.EndDate!=null)
			{														
				builder.Append("[EndDate]=@EndDate,");
				SqlParameter EndDateParam=new SqlParameter("@EndDate", SqlDbType.DateTime,8);
				EndDateParam.Value=pEntity.EndDate;
				parmList.Add(EndDateParam);
				preIsAnyFieldDirty = true;
			}
			

			if (!preIsAnyFieldDirty)
			{
				return;
			}

			//move the last ',' away
			builder.Remove(builder.Length - 1, 1);
			builder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter cloneParam=new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			cloneParam.Value=pEntity.TID;		 
			parmList.Add(cloneParam);
			SqlParameter schoolIDParam=new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
			// The SchoolID parameter takes CurrentUserInfo.SchoolID directly, which is the same
			// value assigned to the entity above.
			schoolIDParam.Value=CurrentUserInfo.SchoolID;
			parmList.Add(schoolIDParam);

			if (null != pTran)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, builder.ToString(), parmList.ToArray());
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, builder.ToString(), parmList.ToArray());
			}
		}

        public void UpdateNotNull(DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo pEntity)
        {
			UpdateNotNull(pEntity, null);
        }

        public void Delete(DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo pEntity)
        {
			Delete(pEntity, null);
        }

        /// <summary>
        /// Unlike Delete(Guid?, ...), which quietly returns on a null id, this overload throws
        /// ArgumentException when the entity has no TID.
        /// </summary>
        public void Delete(DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo pEntity, IDbTransaction pTran)
        {
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			if (pEntity.TID == null)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			Delete(pEntity.TID, pTran);
        }


        /// <summary>
        /// This is a soft delete: the row stays in the table with IsDelete=1, so GetAll(true) still
        /// returns it. A null id returns without running any statement.
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
		{
			if(pID==null)
			{
				return;				
			}
			
			StringBuilder updateSql=new StringBuilder();				
			// getdate() stamps the delete with the database server's clock, while Create and
			// Update use DateTime.Now on the application side.
			updateSql.AppendFormat("update [MS18_WeChat_InActivity_Help] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			SqlParameter[] parameterList=new SqlParameter[]
			{
				new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
                new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}
			};

			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, updateSql.ToString(), parameterList);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, updateSql.ToString(), parameterList);
			}
		}

        void ICRUDable<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? id = (Guid?)pID;
            Delete(id, pTran);
        }

        /// <summary>
        /// A null array throws NullReferenceException when its Length is read. A null element
        /// throws ArgumentNullException before any statement runs, so no row is deleted in that
        /// case.
        /// </summary>
        public void Delete(DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo[] pEntities, IDbTransaction pTran)
        {
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            { 
                if(pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }            
            Delete(ids, pTran);
        }

        public void Delete(DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo[] pEntities)
        {
            Delete(pEntities, null);
        }

        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }

		/// <summary>
		/// Soft-deletes every listed id with one update statement. A null or empty array returns
		/// without touching the database.
		/// </summary>
		public void Delete(Guid?[] pIDs,IDbTransaction pTran)
        {
            if (null == pIDs || pIDs.Length == 0)
            {
                return;
            }
            StringBuilder builder = new StringBuilder();
            foreach(Guid? id in pIDs)
            {
                // Each id is written as a quoted literal followed by a comma. The Substring below
                // drops the final comma, so for the ids g1 and g2 the list reads 'g1','g2'.
                builder.AppendFormat("'{0}',", id.ToString());                
            }

            StringBuilder updateSql = new StringBuilder();
            updateSql.Append("update [MS18_WeChat_InActivity_Help] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                             " where [TID] in (" + builder.ToString().Substring(0, builder.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] parameterList = new SqlParameter[]
			{
				new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}
			};

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, updateSql.ToString(), parameterList);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, updateSql.ToString(), parameterList);
            }
        
        }

        void ICRUDable<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element and throws InvalidCastException for anything that
            // is not a Guid or null. A null array throws ArgumentNullException.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, pTran);
        }

        void ICRUDable<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo>.Delete(object[] pIDs)
        {
            Guid?[] ids =pIDs.Cast<Guid?>().ToArray();            
            Delete(ids, null);
        }

        /// <summary>
        /// The live-row and school filter always comes first. Whatever SQLUtil generates for the
        /// conditions and order is appended right after it, so that text must continue the where
        /// clause.
        /// </summary>
        public DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat("select * from [MS18_WeChat_InActivity_Help] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);

			builder.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			builder.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			
			List<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo> result=new List<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo>();
			using (SqlDataReader reader = SQLHelper.ExecuteReader(builder.ToString()))
			{
				while (reader.Read())
				{
					DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo entity;
					Load(reader, out entity);
					result.Add(entity);
				}
			}
			return result.ToArray();
		}
		
		/// <summary>
		/// pCurrentPageIndex is zero-based. The data query and the count query receive the same
		/// conditions, so RowCount counts exactly the rows being paged. With pPageSize 0, the page
		/// is empty and Math.DivRem throws DivideByZeroException.
		/// </summary>
		public PagedQueryResult<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			StringBuilder builder=new StringBuilder();
			StringBuilder orderBuilder = new StringBuilder();
			StringBuilder countBuilder=new StringBuilder();
			builder.AppendFormat("select * from [MS18_WeChat_InActivity_Help]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
			countBuilder.AppendFormat("select count(1) from [MS18_WeChat_InActivity_Help]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);

			if(null!=pWhereConditions)
			{
				foreach (IWhereCondition condition in pWhereConditions)
				{
					// Each condition is joined with " and ", so all conditions must hold at once.
					builder.AppendFormat(" and {0}", condition.GetExpression());
					countBuilder.AppendFormat(" and {0}", condition.GetExpression());
				}
			}
			
            if(pOrderBys != null && pOrderBys.Length != 0)
			{
				foreach (OrderBy ob in pOrderBys)
				{
					// Any direction other than Asc becomes desc. The remove after the loop drops
					// the trailing comma, so sorting by Name ascending and then TID descending
					// gives "[Name] asc,[TID] desc".
					orderBuilder.AppendFormat("[{0}] {1},", QuoteIdentifierPart(ob.FieldName), (ob.Direction == OrderByDirections.Asc ? "asc" : "desc"));
				}
                orderBuilder.Remove(orderBuilder.Length - 1, 1);
            }
            else
            {
                // Without an explicit order, newest-first by TID is used, because row_number()
                // requires an order by clause.
                orderBuilder.AppendFormat("[TID] desc");
            }

			// Limiting the replace to the first 8 characters touches only the leading "select *".
			// This turns the query into a derived table that numbers its rows as ___rn.
			builder.Replace("select *", "select * from (select row_number() over(order by " + orderBuilder + ") as ___rn,*", 0, 8);
			// The page window is (size*index, size*(index+1)]. For example, size 10 and index 2
			// select rows 21 through 30.
			builder.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

			PagedQueryResult<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo> result = new PagedQueryResult<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo>();
			List<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo> list=new List<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo>();
			using (SqlDataReader reader = SQLHelper.ExecuteReader(builder.ToString()))
			{
				while (reader.Read())
				{
					DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo entity;
					Load(reader, out entity);
					list.Add(entity);
				}
			}			
			result.Entities = list.ToArray();
			// RowCount is assigned before Math.DivRem reuses rowCount for the remainder. For
			// example, 25 rows with size 10 give a quotient of 2 and a remainder of 5, so
			// PageCount becomes 3.
			int rowCount=Convert.ToInt32(SQLHelper.ExecuteScalar(countBuilder.ToString()));
			result.RowCount = rowCount;
			result.PageCount = Math.DivRem(rowCount, pPageSize, out rowCount);
			if (rowCount > 0)
			{
				result.PageCount++;
			}
			return result;			
		}




		/// <summary>
		/// Doubling each ] keeps the field name inside its [ ] brackets, so a name such as a]b is
		/// written as [a]]b].
		/// </summary>
		private static string QuoteIdentifierPart(string pName)
		{
			return pName == null ? null : pName.Replace("]", "]]");
		}

		/// <summary>
		/// Each non-null property of the query entity becomes a condition. An entity with every
		/// property null returns all live rows of the current school.
		/// </summary>
		public DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo[] QueryByEntity(DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			IWhereCondition[] whereConditions=GetWhereConditionByEntity(pQueryEntity);
			return this.Query(whereConditions, pOrderBys);
		}

		public PagedQueryResult<DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo> PagedQueryByEntity(DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		/// <summary>
		/// Produces one EqualsCondition per non-null property, named after its column. SchoolID and
		/// IsDelete are left out because Query and PagedQuery already add both filters. A null
		/// entity throws NullReferenceException.
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo pQueryEntity)
		{	
			List<EqualsCondition> list=new List<EqualsCondition>();						
			if (pQueryEntity.TID != null)
			{			
				list.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID});
			}			
			if (pQueryEntity.CreateDateTime != null)
			{			
				list.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
			}			
			if (pQueryEntity.CreatePersonID != null)
			{			
				list.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
			}			
			if (pQueryEntity.LastUpdateDateTime != null)
			{			
				list.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
			}			
			if (pQueryEntity.LastUpdatePersonID != null)
			{			
				list.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
			}			
			if (pQueryEntity.PersonID != null)
			{			
				list.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID});
			}			
			if (pQueryEntity.ActID != null)
			{			
				list.Add(new EqualsCondition() { FieldName = "ActID", Value = pQueryEntity.ActID});
			}			
			if (pQueryEntity.EndDate != null)
			{			
				list.Add(new EqualsCondition() { FieldName = "EndDate", Value = pQueryEntity.EndDate});
			}			
			return list.ToArray();
		}

		/// <summary>
		/// The new instance gets a fresh PersistenceHandle, and its Load is called before any field
		/// is filled. Every column is read by name, so the reader must contain all ten columns, as
		/// the select * queries above do.
		/// </summary>
		public static void Load(IDataReader pReader, out DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo pInstance)
		{
			pInstance = new DALMERO.Entity.MS18_WeChat_InActivity_HelpInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();
			
			if (pReader["TID"] != DBNull.Value)
			{
				// A DBNull column is skipped, so the property keeps its default. The casts unbox
				// the values directly and throw InvalidCastException if a column's database type
				// does not match the property type.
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
				pInstance.IsDelete = (Int32?)pReader["IsDelete"];
			}
			if (pReader["PersonID"] != DBNull.Value)
			{
                pInstance.PersonID = (string)pReader["PersonID"];
			}
			if (pReader["ActID"] != DBNull.Value)
			{
                pInstance.ActID = (string)pReader["ActID"];
			}
			if (pReader["EndDate"] != DBNull.Value)
			{
				pInstance.EndDate = (DateTime?)pReader["EndDate"];
			}
		}
	}
}
