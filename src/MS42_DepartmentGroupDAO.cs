/*
 * Reads and writes rows of the [MS42_DepartmentGroup] table for the current user's school and maps
 * each row to MS42_DepartmentGroupInfo. The user info given to the constructor scopes all the
 * work: every write stamps audit columns from base.CurrentUserInfo, and every read filters on its
 * SchoolID. Deletes never remove rows. They set IsDelete to 1, and every read except GetAll(true)
 * skips those rows. Most write methods pair an overload without a transaction, which passes null,
 * with a core method that runs through the transaction only when one is given. Every reader maps
 * rows through the static Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALMERO.Entity;
using DALMERO.Utility;
using System.Data.SqlClient;
using System.Data;
using DALMERO.DAL.Base;
using System.Text;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
namespace DALMERO.DAL
{ 
    /// <summary>
    /// MS42_DepartmentGroup 数据访问对象
    /// </summary>
    public class MS42_DepartmentGroupDAO : BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS42_DepartmentGroupInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS42_DepartmentGroupInfo>
    { 
         /// <summary>
        /// 构造函数
        /// </summary>
        public MS42_DepartmentGroupDAO(DALMERO.Utility.WSUserInfo pUserInfo) :base(pUserInfo)
        {
        }
        #region ICRUDable 成员

        public void Create(MS42_DepartmentGroupInfo pEntity)
        {
		    this.Create(pEntity,null);
		}

		public void Create(MS42_DepartmentGroupInfo pEntity,System.Data.IDbTransaction pTran)
		{
			if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // These assignments overwrite whatever the caller set for SchoolID, the audit columns
            // and IsDelete, and the entity keeps the stamped values after the call. TID is
            // inserted exactly as the entity holds it, because nothing in this method generates
            // one.
            pEntity.SchoolID=base.CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime=System.DateTime.Now					;
			pEntity.CreatePersonID=base.CurrentUserInfo.PersonID					;
			pEntity.LastUpdateDateTime=System.DateTime.Now					;
			pEntity.LastUpdatePersonID=base.CurrentUserInfo.PersonID					;
			pEntity.IsDelete=((int)0);
		    
            StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into [MS42_DepartmentGroup](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[HeadImgUrl],[GroupName],[GroupType],[ManagePersonID],[Remark])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@HeadImgUrl,@GroupName,@GroupType,@ManagePersonID,@Remark);");					
		
			SqlParameter[] parameters= new SqlParameter[]{
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@HeadImgUrl", SqlDbType.VarChar,150),
					new SqlParameter("@GroupName", SqlDbType.VarChar,150),
					new SqlParameter("@GroupType", SqlDbType.VarChar,50),
					new SqlParameter("@ManagePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@Remark", SqlDbType.VarChar,500)};
			// Values are bound by array index, so each index here must match the order of the
			// parameter array above. Moving a parameter without moving its index would write a
			// value into the wrong column.
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.HeadImgUrl;
			parameters[8].Value = pEntity.GroupName;
			parameters[9].Value = pEntity.GroupType;
			parameters[10].Value = pEntity.ManagePersonID;
			parameters[11].Value = pEntity.Remark;

			// The transaction is cast to SqlTransaction, so any other IDbTransaction
			// implementation fails with InvalidCastException before the insert runs.
			if(pTran!=null)
			{
			    base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parameters);
			}
			else
			{
			    base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);    			
			}
		}

		/// <summary>
		/// Returns null both for a missing id and when no live row in the current school has that
		/// TID. When a row is found, only the first row read is mapped.
		/// </summary>
		public MS42_DepartmentGroupInfo GetByID(Guid? pID)
		{
		    if (!pID.HasValue)
            {
                return null;
            }
            string ht_where=pID.ToString();
            StringBuilder strSql=new StringBuilder();
            // IsDelete=0 hides soft-deleted rows, so a group removed through Delete can't be
            // fetched by id here. The SchoolID check keeps a TID from another school from
            // matching.
            strSql.AppendFormat("select * from [MS42_DepartmentGroup] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",ht_where,CurrentUserInfo.SchoolID);
			MS42_DepartmentGroupInfo entity = null;
			using (SqlDataReader rdr = base.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                if(rdr.Read())
                {
                    MS42_DepartmentGroupDAO.Load(rdr, out entity);
                }
            }
            return entity;
		}

		/// <summary>
		/// Unboxing a null object gives a null Guid?, which returns null. A boxed value of any
		/// other type throws InvalidCastException.
		/// </summary>
		MS42_DepartmentGroupInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS42_DepartmentGroupInfo>.GetByID(object pID)
        {
            Guid? realPID=(Guid?)pID;
            return GetByID(realPID);
        }

        /// <summary>
        /// The "1=1" branch drops only the IsDelete filter and keeps the school filter, so
        /// soft-deleted rows of other schools still stay out. An empty result gives an empty array,
        /// not null.
        /// </summary>
        public MS42_DepartmentGroupInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [MS42_DepartmentGroup] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [MS42_DepartmentGroup] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }            

            List<MS42_DepartmentGroupInfo> entities = new List<MS42_DepartmentGroupInfo>();
            using (SqlDataReader rdr = base.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while(rdr.Read())
                {
                    MS42_DepartmentGroupInfo entity;
                    MS42_DepartmentGroupDAO.Load(rdr, out entity);
                    entities.Add(entity);
                }
            }
            return entities.ToArray();
        }

        public MS42_DepartmentGroupInfo[] GetAll()
        {
	        return GetAll(false);
        }

		/// <summary>
		/// Writes all seven editable columns from the entity, whatever their values, whereas
		/// UpdateNotNull skips null properties. The create-time columns and IsDelete are left
		/// alone. The row is matched on both TID and the current SchoolID. The affected-row count
		/// is not checked, so a TID from another school updates nothing and raises no error.
		/// </summary>
		public void Update(MS42_DepartmentGroupInfo pEntity,IDbTransaction pTran)
		{
		    if(pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			// SchoolID is reset to the current user's school so that @SchoolID in the where clause
			// limits the update to that school.
			pEntity.SchoolID=base.CurrentUserInfo.SchoolID					;
			pEntity.LastUpdateDateTime=System.DateTime.Now					;
			pEntity.LastUpdatePersonID=base.CurrentUserInfo.PersonID					;

			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [MS42_DepartmentGroup] set ");
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[HeadImgUrl]=@HeadImgUrl,[GroupName]=@GroupName,[GroupType]=@GroupType,[ManagePersonID]=@ManagePersonID,[Remark]=@Remark");
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");	
								
		
			SqlParameter[] parameters= new SqlParameter[]{
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@HeadImgUrl", SqlDbType.VarChar,150),
					new SqlParameter("@GroupName", SqlDbType.VarChar,150),
					new SqlParameter("@GroupType", SqlDbType.VarChar,50),
					new SqlParameter("@ManagePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@Remark", SqlDbType.VarChar,500),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
			// Indexes follow the array order above, with @TID and @SchoolID last because they feed
			// the where clause.
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.HeadImgUrl;
			parameters[3].Value = pEntity.GroupName;
			parameters[4].Value = pEntity.GroupType;
			parameters[5].Value = pEntity.ManagePersonID;
			parameters[6].Value = pEntity.Remark;
			parameters[7].Value = pEntity.TID;
			parameters[8].Value = pEntity.SchoolID;

			if(pTran!=null)
			{
			    base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parameters);
			}
			else
			{
			    base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);    			
			}
		}
		
		public void Update(MS42_DepartmentGroupInfo pEntity)
		{
			this.Update(pEntity,null);
		}	

		public void UpdateNotNull(MS42_DepartmentGroupInfo pEntity, System.Data.IDbTransaction pTran)
		{
			if(pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			pEntity.SchoolID=base.CurrentUserInfo.SchoolID					;
			pEntity.LastUpdateDateTime=System.DateTime.Now					;
			pEntity.LastUpdatePersonID=base.CurrentUserInfo.PersonID					;	
			
			bool needUpdate = false;
			List<SqlParameter> paramList = new List<SqlParameter>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [MS42_DepartmentGroup] set ");
			// The two audit properties were stamped just above, so these two branches run whenever
			// the stamped values are non-null.
			if(pEntity.LastUpdateDateTime!=null)
			{
				strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter param =new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
				param.Value=pEntity.LastUpdateDateTime					;
				paramList.Add(param);
				needUpdate = true;
			}
			if(pEntity.LastUpdatePersonID!=null)
			{
				strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter param =new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				param.Value=pEntity.LastUpdatePersonID					;
				paramList.Add(param);
				needUpdate = true;
			}
			if(pEntity.HeadImgUrl!=null)
			{
				strSql.Append("[HeadImgUrl]=@HeadImgUrl,");
				SqlParameter param =new SqlParameter("@HeadImgUrl", SqlDbType.VarChar,150);
				param.Value=pEntity.HeadImgUrl					;
				paramList.Add(param);
				needUpdate = true;
			}
			if(pEntity.GroupName!=null)
			{
				strSql.Append("[GroupName]=@GroupName,");
				SqlParameter param =new SqlParameter("@GroupName", SqlDbType.VarChar,150);
				param.Value=pEntity.GroupName					;
				paramList.Add(param);
				needUpdate = true;
			}
			if(pEntity.GroupType!=null)
			{
				strSql.Append("[GroupType]=@GroupType,");
				SqlParameter param =new SqlParameter("@GroupType", SqlDbType.VarChar,50);
				param.Value=pEntity.GroupType					;
				paramList.Add(param);
				needUpdate = true;
			}
			if(pEntity.ManagePersonID!=null)
			{
				strSql.Append("[ManagePersonID]=@ManagePersonID,");
				SqlParameter param =new SqlParameter("@ManagePersonID", SqlDbType.VarChar,50);
				param.Value=pEntity.ManagePersonID					;
				paramList.Add(param);
				needUpdate = true;
			}
			if(pEntity.Remark!=null)
			{
				strSql.Append("[Remark]=@Remark,");
				SqlParameter param =new SqlParameter("@Remark", SqlDbType.VarChar,500);
				param.Value=pEntity.Remark					;
				paramList.Add(param);
				needUpdate = true;
			}
			
			// Leaving here when no property produced a SET entry also keeps the comma trim below
			// from cutting into "set ".
			if (!needUpdate)
            {
                return;
            }
			// Drops the trailing comma of the last SET entry. For example, "set
			// [GroupName]=@GroupName," becomes "set [GroupName]=@GroupName" before the where
			// clause is added.
			strSql.Remove(strSql.Length-1,1);
			// The current SchoolID is written into the SQL text here, while TID goes in as a
			// parameter, and together they limit the update to that school's row.
			strSql.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';", CurrentUserInfo.SchoolID);				

			// @TID is added after the SET parameters. That order does not matter because SqlClient
			// binds text-command parameters by name.
			SqlParameter param1 = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			param1.Value=pEntity.TID					;
			paramList.Add(param1);
			
			
			
			if(pTran!=null)
			{
			    base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),paramList.ToArray());
			}
			else
			{
			    base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paramList.ToArray());    			
			}
		}		
		
		public void UpdateNotNull(MS42_DepartmentGroupInfo pEntity)
		{
			this.UpdateNotNull(pEntity,null);
		}

		public void Delete(MS42_DepartmentGroupInfo pEntity)
		{
			this.Delete(pEntity,null);
		}

		/// <summary>
		/// Rejects a null entity and a null TID with exceptions. The id-based Delete it calls would
		/// instead return silently for a null id.
		/// </summary>
		public void Delete(MS42_DepartmentGroupInfo pEntity, System.Data.IDbTransaction pTran)
		{
		    if(pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            if(pEntity.TID==null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            
            Delete(pEntity.TID,pTran);
		}

		/// <summary>
		/// A null id returns without touching the database. Otherwise this is a soft delete: the
		/// row stays, IsDelete becomes 1, and LastUpdateDateTime takes the database server's
		/// getdate() rather than the application clock. GetAll(true) still returns the row
		/// afterwards.
		/// </summary>
		public void Delete(Guid? pID,System.Data.IDbTransaction pTran)
		{
            if (!pID.HasValue)
            {
                return;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("update [MS42_DepartmentGroup] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=base.CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar,Size=50,Value=base.CurrentUserInfo.SchoolID},
                new SqlParameter(){ParameterName="@TID",SqlDbType=System.Data.SqlDbType.UniqueIdentifier,Size=16,Value=pID}
            };
			if (pTran != null)
			{
				base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
			}
			else
			{
				base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
			}
		}

        /// <summary>
        /// Unboxes the id to Guid?, so a null object ends in the silent return above. A value that
        /// is not a Guid throws InvalidCastException.
        /// </summary>
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS42_DepartmentGroupInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
        {
            Guid? realpID = (Guid?)pID;
            Delete(realpID,pTran);
        }

       
        /// <summary>
        /// Checks every element for null before deleting anything, so one null entry aborts the
        /// whole batch with no rows changed. All the ids then go to one statement.
        /// </summary>
        public void Delete(MS42_DepartmentGroupInfo[] pEntities, IDbTransaction pTran)
        {
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            Delete(ids,pTran);
        }

        public void Delete(MS42_DepartmentGroupInfo[] pEntities)
        {
            Delete(pEntities, null);
        }

        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }

        /// <summary>
        /// A null or empty array returns early. That also matters below, because trimming the last
        /// comma from an empty builder would call Substring with length -1 and throw.
        /// </summary>
        public void Delete(Guid?[] pIDs, System.Data.IDbTransaction pTran)
        {
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            StringBuilder idsString = new StringBuilder();
            // Each id is quoted and followed by a comma, and the last comma is cut off in the
            // where clause. For two ids a and b, "'a','b'," becomes the IN list "'a','b'".
            foreach (Guid? id in pIDs)
            {
                idsString.AppendFormat("'{0}',", id.ToString());
            }
            
            StringBuilder strSql=new StringBuilder();
			// One UPDATE soft-deletes every listed id in the current school. The rows change
			// together under the optional transaction, and ids from other schools are left as they
			// are.
			strSql.Append("update [MS42_DepartmentGroup] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ");
			strSql.Append(" where [TID] in (" + idsString.ToString().Substring(0, idsString.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters= new SqlParameter[]{
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=base.CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar,Size=50,Value=base.CurrentUserInfo.SchoolID}
            };
            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);  
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// Cast&lt;Guid?&gt; unboxes each element while ToArray runs, so a non-Guid element throws
        /// InvalidCastException before any SQL runs.
        /// </summary>
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS42_DepartmentGroupInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
        {
            Guid?[] realPIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(realPIDs,pTran);
        }

        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<MS42_DepartmentGroupInfo>.Delete(object[] pIDs)
        {
            Guid?[] realPIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(realPIDs,null);
        }

		#endregion

		#region IQueryable 成员

		/// <summary>
		/// Starts from the live rows of the current school and appends the where and order-by text
		/// that SQLUtil generates from the arguments. The rows are mapped with Load, and no matches
		/// give an empty array.
		/// </summary>
		public MS42_DepartmentGroupInfo[] Query(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {
            StringBuilder selecttSql = new StringBuilder();
            selecttSql.AppendFormat("select * from [MS42_DepartmentGroup] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);

            //生成where语句
            selecttSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));

            //生成Order By语句
            selecttSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<MS42_DepartmentGroupInfo> entities = new List<MS42_DepartmentGroupInfo>();
            using (SqlDataReader rdr = this.SQLHelper.ExecuteReader(selecttSql.ToString()))
            {
                while(rdr.Read())
                {
                    MS42_DepartmentGroupInfo entity;
                    MS42_DepartmentGroupDAO.Load(rdr, out entity);
                    entities.Add(entity);
                }
            }
            return entities.ToArray();
        }

		/// <summary>
		/// Builds two statements with the same filter: one reads a single page of rows and the
		/// other counts all matching rows. pCurrentPageIndex is zero-based. The count query runs as
		/// a separate statement after the page has been read.
		/// </summary>
		public PagedQueryResult<MS42_DepartmentGroupInfo> PagedQuery(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
            StringBuilder selecttSql = new StringBuilder();
            StringBuilder countSql = new StringBuilder();
            selecttSql.AppendFormat("select * from [MS42_DepartmentGroup]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            countSql.AppendFormat("select count(1) from [MS42_DepartmentGroup]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);

            //合并条件语句
            if (pWhereConditions != null)
            {
                // Each condition's expression is appended to both statements with " and " so the
                // page and the count always use the same filter.
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    selecttSql.AppendFormat(" and {0}", condition.GetExpression());
                    countSql.AppendFormat(" and {0}", condition.GetExpression());
                }
            }

            //合并排序语句
            StringBuilder orderSql = new StringBuilder();
            // ROW_NUMBER needs an ORDER BY, so when the caller gives no ordering, [TID] desc is
            // used as the default. Caller orderings become "[Field] asc" or "[Field] desc" joined
            // by commas, with the trailing comma removed.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy orderBy in pOrderBys)
                {
                    orderSql.AppendFormat("[{0}] {1},", orderBy.FieldName, orderBy.Direction == OrderByDirections.ASC ? "asc" : "desc");
                }
                orderSql.Remove(orderSql.Length - 1, 1);
            }
            else
            {
                orderSql.Append("[TID] desc");
            }
            // Wraps the filtered select in a subquery that numbers its rows as ___rn in the chosen
            // order, so that the page can be cut by row number.
            selecttSql.Insert(0, "select * from (select row_number() over(order by " + orderSql.ToString() + ") as ___rn,* from (");
            // Keeps rows with ___rn above pPageSize*index and at most pPageSize*(index+1). With a
            // page size of 10 and index 2, that gives rows 21 through 30.
            selecttSql.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            
            PagedQueryResult<MS42_DepartmentGroupInfo> result = new PagedQueryResult<MS42_DepartmentGroupInfo>();
            List<MS42_DepartmentGroupInfo> entities = new List<MS42_DepartmentGroupInfo>();
            using (SqlDataReader rdr = this.SQLHelper.ExecuteReader(selecttSql.ToString()))
            {
                while(rdr.Read())
                {
                    MS42_DepartmentGroupInfo entity;
                    MS42_DepartmentGroupDAO.Load(rdr, out entity);
                    entities.Add(entity);
                }
            }
            result.Entities = entities.ToArray();

            Int32 rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(countSql.ToString()));
            result.RowCount = rowCount;
            int moreRecordCount;
            // Rounds the page count up. For 25 rows and a page size of 10, DivRem gives 2 with a
            // remainder of 5, so PageCount becomes 3. A page size of 0 throws
            // DivideByZeroException here, after the page query has already run.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out moreRecordCount);
            if (moreRecordCount > 0)
            {
                result.PageCount++;
            }

            return result;
		}

        /// <summary>
        /// Turns every non-null property of the sample entity into an equality condition and passes
        /// the conditions to Query.
        /// </summary>
        public MS42_DepartmentGroupInfo[] QueryByEntity(MS42_DepartmentGroupInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return Query(whereConditions, pOrderBys);
        }

        public PagedQueryResult<MS42_DepartmentGroupInfo> PagedQueryByEntity(MS42_DepartmentGroupInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// Builds one EqualsCondition for each non-null property, ANDed together by the query
        /// methods. SchoolID and IsDelete are never added because the queries already filter on
        /// them. A null sample throws NullReferenceException. A sample with every property null
        /// gives an empty array, and PagedQuery then returns all live rows of the school.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS42_DepartmentGroupInfo pQueryEntity)
        {
            List<EqualsCondition> whereParams = new List<EqualsCondition>();
			if(pQueryEntity.TID!=null)
			{
				whereParams.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID  });
			}
			if(pQueryEntity.CreateDateTime!=null)
			{
				whereParams.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime  });
			}
			if(pQueryEntity.CreatePersonID!=null)
			{
				whereParams.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID  });
			}
			if(pQueryEntity.LastUpdateDateTime!=null)
			{
				whereParams.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime  });
			}
			if(pQueryEntity.LastUpdatePersonID!=null)
			{
				whereParams.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID  });
			}
			if(pQueryEntity.HeadImgUrl!=null)
			{
				whereParams.Add(new EqualsCondition() { FieldName = "HeadImgUrl", Value = pQueryEntity.HeadImgUrl  });
			}
			if(pQueryEntity.GroupName!=null)
			{
				whereParams.Add(new EqualsCondition() { FieldName = "GroupName", Value = pQueryEntity.GroupName  });
			}
			if(pQueryEntity.GroupType!=null)
			{
				whereParams.Add(new EqualsCondition() { FieldName = "GroupType", Value = pQueryEntity.GroupType  });
			}
			if(pQueryEntity.ManagePersonID!=null)
			{
				whereParams.Add(new EqualsCondition() { FieldName = "ManagePersonID", Value = pQueryEntity.ManagePersonID  });
			}
			if(pQueryEntity.Remark!=null)
			{
				whereParams.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark  });
			}
			
			return whereParams.ToArray();
        }

		#endregion
		
		#region 私有方法

		/// <summary>
		/// Creates a new entity and gives it a PersistenceHandle whose Load is called before any
		/// column is copied. Each column is read by name, so the row must contain all twelve
		/// columns, and extra columns such as ___rn from PagedQuery are ignored. A DBNull column
		/// leaves the property at its default. The casts are direct, so a column whose type differs
		/// from the cast target throws InvalidCastException.
		/// </summary>
		public static void Load(IDataReader pReader,out MS42_DepartmentGroupInfo pInstance)
		{		
			pInstance=new MS42_DepartmentGroupInfo();
			((DALMERO.Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle=new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
			((DALMERO.Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle.Load();								
			if (pReader["TID"] != DBNull.Value)
			{
				pInstance.TID=(System.Guid)pReader["TID"];						
			}
			if (pReader["SchoolID"] != DBNull.Value)
			{
				pInstance.SchoolID=(System.String)pReader["SchoolID"];						
			}
			if (pReader["CreateDateTime"] != DBNull.Value)
			{
				pInstance.CreateDateTime=(System.DateTime)pReader["CreateDateTime"];						
			}
			if (pReader["CreatePersonID"] != DBNull.Value)
			{
				pInstance.CreatePersonID=(System.String)pReader["CreatePersonID"];						
			}
			if (pReader["LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime=(System.DateTime)pReader["LastUpdateDateTime"];						
			}
			if (pReader["LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID=(System.String)pReader["LastUpdatePersonID"];						
			}
			if (pReader["IsDelete"] != DBNull.Value)
			{
				pInstance.IsDelete=(System.Int32)pReader["IsDelete"];						
			}
			if (pReader["HeadImgUrl"] != DBNull.Value)
			{
				pInstance.HeadImgUrl=(System.String)pReader["HeadImgUrl"];						
			}
			if (pReader["GroupName"] != DBNull.Value)
			{
				pInstance.GroupName=(System.String)pReader["GroupName"];						
			}
			if (pReader["GroupType"] != DBNull.Value)
			{
				pInstance.GroupType=(System.String)pReader["GroupType"];						
			}
			if (pReader["ManagePersonID"] != DBNull.Value)
			{
				pInstance.ManagePersonID=(System.String)pReader["ManagePersonID"];						
			}
			if (pReader["Remark"] != DBNull.Value)
			{
				pInstance.Remark=(System.String)pReader["Remark"];						
			}
		}

		#endregion		
	}
}
