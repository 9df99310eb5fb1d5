/*
 * Reads and writes rows of the TS14_01_InActLog_Imgs table, each holding a log ID, an image URL
 * and a MicCode, for the user given to the constructor. Every read, update and delete is limited
 * to that user's SchoolID, and reads skip rows whose IsDelete flag is 1 unless GetAll is asked to
 * include them. Deletion is logical: the row stays and IsDelete is set to 1. Writes take an
 * optional IDbTransaction and run as a standalone command when it is null. Every row read becomes
 * an entity through the static Load method, and query methods can take conditions built from an
 * example entity by GetWhereConditionByEntity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

using DALMERO.Entity;
using DALMERO.DAL.Base;

using DALMERO.Utility;


namespace DALMERO.DAL
{
    /// <summary>
    ///  TS14_01_InActLog_ImgsDAO数据访问层
    /// </summary>
	public class TS14_01_InActLog_ImgsDAO : DALMERO.DAL.Base.BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS14_01_InActLog_ImgsInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS14_01_InActLog_ImgsInfo>
    {
	#region  构造方法
	
		/// <summary>
		/// pUserInfo goes to the base class. The methods below rely on CurrentUserInfo for two
		/// values: the SchoolID that scopes each statement and the PersonID that stamps each write.
		/// </summary>
		public TS14_01_InActLog_ImgsDAO(WSUserInfo pUserInfo): base(pUserInfo)
		{
		
		}
		
	#endregion


        #region  插入方法

        /// <summary>
        /// 插入TS14_01_InActLog_ImgsInfo信息实体
        /// </summary>
        public void Create(TS14_01_InActLog_ImgsInfo pEntity)
        {
            // Passing null runs the insert as its own command rather than inside a transaction.
            Create(pEntity, null);
        }

        /// <summary>
        /// 插入TS14_01_InActLog_ImgsInfo信息实体
        /// </summary>
        public void Create(TS14_01_InActLog_ImgsInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            //各种公共字段赋值
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // The entity is changed in place. SchoolID above, both audit pairs and IsDelete=0 are
            // overwritten, so the caller's object carries the stored values after the call. TID is
            // not generated here and is inserted exactly as the entity holds it.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;

            // Ten columns, listed in the same order as the values list and the parameter array
            // below.
            StringBuilder sb = new StringBuilder();
            sb.Append("insert into [TS14_01_InActLog_Imgs](");
            sb.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[LogID],[ImgUrl],[MicCode])");
            sb.Append(" values (");
            sb.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@LogID,@ImgUrl,@MicCode);");
            
            // Sizes follow the column types: ImgUrl takes up to 250 characters, the other text
            // columns 50.
            SqlParameter[] parameters = new SqlParameter[]
				    {
							new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
							new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
							new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
							new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
							new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
							new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
							new SqlParameter("@IsDelete", SqlDbType.Int,4),
							new SqlParameter("@LogID", SqlDbType.VarChar,50),
							new SqlParameter("@ImgUrl", SqlDbType.VarChar,250),
							new SqlParameter("@MicCode", SqlDbType.VarChar,50)};
            // Indexes 0 to 9 must stay aligned with the parameter array above. Adding a column
            // means adding it to the column list, the values list, the array and this block.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.LogID;
            parameters[8].Value = pEntity.ImgUrl;
            parameters[9].Value = pEntity.MicCode;
            // A supplied transaction must be a SqlTransaction because it is cast before use; any
            // other IDbTransaction implementation throws InvalidCastException.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
            }
            

        }
        #endregion

        #region GetByID
       
        /// <summary>
        /// 读取TS14_01_InActLog_ImgsInfo实体
        /// </summary>
        public TS14_01_InActLog_ImgsInfo GetByID(Guid? pID)
        {
			// A null ID returns null without touching the database.
			if(pID==null)
			{
			    return null;
			}

			string sqlID = pID.ToString();
            StringBuilder sb = new StringBuilder();
            // Only an undeleted row of the current school can be found. A row in another school,
            // or one with IsDelete=1, yields null as if it did not exist.
            sb.AppendFormat("select * from [TS14_01_InActLog_Imgs] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", sqlID,CurrentUserInfo.SchoolID);

            TS14_01_InActLog_ImgsInfo entity = null;
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sb.ToString()))
            {
                // At most one row is loaded, because the break stops after the first. If the
                // reader has no rows, entity stays null.
                while (reader.Read())
                {
                    Load(reader, out entity);
                    break;
                }
            }
            return entity;

        }

        /// <summary>
        /// Unboxing to Guid? accepts a boxed Guid or null; any other type, such as a string, throws
        /// InvalidCastException.
        /// </summary>
        TS14_01_InActLog_ImgsInfo ICRUDable<TS14_01_InActLog_ImgsInfo>.GetByID(object pID)
        {
            Guid? id = (Guid?)pID;
            return GetByID(id);
        }

        /// <summary>
        /// 取得TS14_01_InActLog_ImgsInfo实体
        /// </summary>
        public TS14_01_InActLog_ImgsInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder sb = new StringBuilder();
            // With pIncludeDeleted the 1=1 filter drops the IsDelete check but keeps the school
            // restriction, so rows of other schools are still never returned.
            if (pIncludeDeleted)
            {
                sb.AppendFormat("select * from [TS14_01_InActLog_Imgs] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
            else
            {
                sb.AppendFormat("select * from [TS14_01_InActLog_Imgs] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            List<TS14_01_InActLog_ImgsInfo> lst = new List<TS14_01_InActLog_ImgsInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(sb.ToString()))
            {
                while (reader.Read())
                {
                    TS14_01_InActLog_ImgsInfo entity;
                    Load(reader, out entity);
                    lst.Add(entity);
                }
            }
            // No matching rows give an empty array, not null.
            return lst.ToArray();

        }

        /// <summary>
        /// 取得TS14_01_InActLog_ImgsInfo实体
        /// </summary>
        public TS14_01_InActLog_ImgsInfo[] GetAll()
        {
            // Defaults to undeleted rows only.
            return GetAll(false);
        }
        #endregion 

        #region  UpdateByID方法

        #region  UpdateByID

        /// <summary>
        /// 修改一个TS14_01_InActLog_ImgsInfo实体
        /// </summary>
        public void Update(TS14_01_InActLog_ImgsInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            //各种公共字段赋值
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            StringBuilder sb = new StringBuilder();
            // IsDelete, CreateDateTime and CreatePersonID are not in the set list, so Update never
            // changes them. LogID, ImgUrl and MicCode are written from the entity whatever it
            // holds, unlike UpdateNotNull, which skips null properties.
            sb.Append("update [TS14_01_InActLog_Imgs] set ");
            sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[LogID]=@LogID,[ImgUrl]=@ImgUrl,[MicCode]=@MicCode");
            // The row is matched by TID and the current school. A TID from another school matches
            // nothing, and the affected-row count is not checked here.
            sb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            
            SqlParameter[] parameters = new SqlParameter[]
				    {
							new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
							new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
							new SqlParameter("@LogID", SqlDbType.VarChar,50),
							new SqlParameter("@ImgUrl", SqlDbType.VarChar,250),
							new SqlParameter("@MicCode", SqlDbType.VarChar,50),
							new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
							new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.LogID;
            parameters[3].Value = pEntity.ImgUrl;
            parameters[4].Value = pEntity.MicCode;
            parameters[5].Value = pEntity.TID;
            // SchoolID comes from the current user, the same value just assigned to the entity.
            parameters[6].Value = CurrentUserInfo.SchoolID;
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
            }

        }

        /// <summary>
        /// 修改一个TS14_01_InActLog_ImgsInfo实体
        /// </summary>
        public void Update(TS14_01_InActLog_ImgsInfo pEntity)
        {
            Update(pEntity, null);
        }
        #endregion 

        #region  UpdateByIDAndNotNull

        /// <summary>
        /// 修改一个TS14_01_InActLog_ImgsInfo实体（不为空的属性才修改）
        /// </summary>
        public void UpdateNotNull(TS14_01_InActLog_ImgsInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            //各种公共字段赋值
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			// flag records whether at least one set clause was appended. Without one the statement
			// would end in "set" with nothing to set, so the method returns before running it.
			bool flag=false;
			List<SqlParameter> lstParam=new List<SqlParameter>();
		    StringBuilder sb = new StringBuilder();
		    sb.Append("update [TS14_01_InActLog_Imgs] set ");
			// Each non-null property adds its clause with a trailing comma and its own parameter,
			// so lstParam holds exactly the parameters the set list refers to.
			if(pEntity.LastUpdateDateTime != null)
			{
				sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter parameter=new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
				parameter.Value = pEntity.LastUpdateDateTime;
				lstParam.Add(parameter);
				flag=true;
			}
			if(pEntity.LastUpdatePersonID != null)
			{
				sb.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter parameter=new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.LastUpdatePersonID;
				lstParam.Add(parameter);
				flag=true;
			}
			if(pEntity.LogID != null)
			{
				sb.Append("[LogID]=@LogID,");
				SqlParameter parameter=new SqlParameter("@LogID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.LogID;
				lstParam.Add(parameter);
				flag=true;
			}
			if(pEntity.ImgUrl != null)
			{
				sb.Append("[ImgUrl]=@ImgUrl,");
				SqlParameter parameter=new SqlParameter("@ImgUrl", SqlDbType.VarChar,250);
				parameter.Value = pEntity.ImgUrl;
				lstParam.Add(parameter);
				flag=true;
			}
			if(pEntity.MicCode != null)
			{
				sb.Append("[MicCode]=@MicCode,");
				SqlParameter parameter=new SqlParameter("@MicCode", SqlDbType.VarChar,50);
				parameter.Value = pEntity.MicCode;
				lstParam.Add(parameter);
				flag=true;
			}
			if(!flag)
			{
			     return;
			}
			
			//移除最后一个","
			sb.Remove(sb.Length - 1, 1);
			// The Remove just above strips the comma after the last set clause, for example
			// "[ImgUrl]=@ImgUrl," becomes "[ImgUrl]=@ImgUrl", before the where clause is added.
			sb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// The TID and SchoolID parameters are added after the set parameters because they
			// belong to the where clause; SqlClient binds parameters by name, so list order
			// doesn't matter.
			SqlParameter p=new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			p.Value = pEntity.TID;
			lstParam.Add(p);
			SqlParameter pSchool=new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
			pSchool.Value = CurrentUserInfo.SchoolID;
			lstParam.Add(pSchool);
			
			if(pTran != null)
			{
			    SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), lstParam.ToArray());
			}
			else
			{
			    SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), lstParam.ToArray());				
			}
 
        }

        /// <summary>
        /// 修改一个TS14_01_InActLog_ImgsInfo实体（不为空的属性才修改）
        /// </summary>
        public void UpdateNotNull(TS14_01_InActLog_ImgsInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
        }
        #endregion

        #endregion

        #region  DeleteByID方法

        #region  DeleteByObject

        /// <summary>
        /// 删除一个TS14_01_InActLog_ImgsInfo实体（逻辑删除）
        /// </summary>
        public void Delete(TS14_01_InActLog_ImgsInfo pEntity)
        {
            Delete(pEntity, null);
        }
        /// <summary>
        /// 删除一个TS14_01_InActLog_ImgsInfo实体（逻辑删除）
        /// </summary>
        public void Delete(TS14_01_InActLog_ImgsInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			// An entity without a TID is rejected with an exception here, whereas Delete(Guid?,
			// ...) simply returns on a null ID.
			if(pEntity.TID==null)
			{
			    throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 删除一个TS14_01_InActLog_ImgsInfo实体（逻辑删除）
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null ID does nothing and is not an error.
            if (pID == null)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            // The row is kept and IsDelete becomes 1. LastUpdateDateTime takes the database
            // server's getdate(), not the application's DateTime.Now used by Create and Update, so
            // the two clocks may differ.
            sb.AppendFormat("update [TS14_01_InActLog_Imgs] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Parameters are bound by name, so their order here differs from the SQL without
            // effect.
            SqlParameter[] lstParam =
            {
                    new SqlParameter { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size=50, Value = CurrentUserInfo.PersonID },
                    new SqlParameter { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size=50, Value = CurrentUserInfo.SchoolID },
                    new SqlParameter { ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size=16,Value = pID }
                };
           
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), lstParam);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), lstParam);
            }
        }

        /// <summary>
        /// Same unboxing rule as the explicit GetByID: only a boxed Guid or null is accepted.
        /// </summary>
        void ICRUDable<TS14_01_InActLog_ImgsInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? id = (Guid?)pID;
            Delete(id, pTran);
        }

        /// <summary>
        /// 删除多个TS14_01_InActLog_ImgsInfo实体（逻辑删除）
        /// </summary>
        public void Delete(TS14_01_InActLog_ImgsInfo[] pEntities, IDbTransaction pTran)
        {
            // Every element is checked while the IDs are collected, so a null entry throws
            // ArgumentNullException before any row is deleted. An empty array reaches the ID
            // overload and does nothing.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            // All IDs go to the database in a single statement, not one statement per entity.
            Delete(ids, pTran);
        }

        /// <summary>
        /// 删除多个TS14_01_InActLog_ImgsInfo实体（逻辑删除）
        /// </summary>
        public void Delete(TS14_01_InActLog_ImgsInfo[] pEntities)
        {
            Delete(pEntities, null);
        }
        #endregion

        #region DeleteByID

        /// <summary>
        /// 删除多个TS14_01_InActLog_ImgsInfo实体（逻辑删除）
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }

        /// <summary>
        /// 删除多个TS14_01_InActLog_ImgsInfo实体（逻辑删除）
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {

            // A null or empty array returns early, which also keeps the IN list below from being
            // empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            foreach (Guid? id in pIDs)
            {
                // Each ID is quoted and followed by a comma, so two IDs give 'a','b', with a final
                // comma. The Substring below drops that comma to form in ('a','b').
                sb.AppendFormat("'{0}',", id.ToString());
            }
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [TS14_01_InActLog_Imgs] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + sb.ToString().Substring(0, sb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            
            SqlParameter[] lstParam =
            {   
                    new SqlParameter { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size=50, Value = CurrentUserInfo.PersonID },
                    new SqlParameter { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar,Size=50, Value = CurrentUserInfo.SchoolID }
                };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), lstParam);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), lstParam);
            }
        }

        void ICRUDable<TS14_01_InActLog_ImgsInfo>.Delete(object[] pIDs ,IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element while ToArray builds the array, so a non-Guid entry
            // throws InvalidCastException before any SQL runs.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, pTran);
        }

        void ICRUDable<TS14_01_InActLog_ImgsInfo>.Delete(object[] pIDs)
        {
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, null);
        }
        #endregion
        #endregion
        
        #region  Q方法
        /// <summary>
        /// 根据查询条件对象和查询条件表达式返回实体对象数组
        /// </summary>
        public TS14_01_InActLog_ImgsInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder sb = new StringBuilder();
            // The IsDelete and SchoolID filter is fixed. The text SQLUtil builds from
            // pWhereConditions and pOrderBys is appended after it, so that text must follow on
            // from this base where clause.
            sb.AppendFormat("select * from [TS14_01_InActLog_Imgs] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            sb.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sb.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<TS14_01_InActLog_ImgsInfo> lst = new List<TS14_01_InActLog_ImgsInfo>();
            using (var reader = SQLHelper.ExecuteReader(sb.ToString()))
            {
                while (reader.Read())
                {
                    TS14_01_InActLog_ImgsInfo entity;
                    Load(reader, out entity);
                    lst.Add(entity);
                }
            }
            return lst.ToArray();
        }

        /// <summary>
        /// 根据查询条件对象和查询条件表达式返回实体对象数组
        /// </summary>
        public PagedQueryResult<TS14_01_InActLog_ImgsInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys,int pPageSize, int pCurrentPageIndex)
        {
            // Two statements share the same filters. sbLimit fetches one page through row_number,
            // and sbCount counts all matching rows for RowCount and PageCount.
            StringBuilder sbLimit = new StringBuilder();
            StringBuilder sbCount = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();
            // ##ORDERBY## is a placeholder, because this select text is written before the order
            // clause is built below; the Replace further down fills it in.
            sbLimit.AppendFormat("select * from (select row_number() over(##ORDERBY##) as ___rn,* from [TS14_01_InActLog_Imgs]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            sbCount.AppendFormat("select count(1) from [TS14_01_InActLog_Imgs]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            if(pWhereConditions!=null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    // Each condition is appended with "and" to both builders, so the count covers
                    // exactly the rows being paged.
                    sbLimit.AppendFormat(" and {0}", condition.GetExpression());
                    sbCount.AppendFormat(" and {0}", condition.GetExpression());
                }
            }
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                sbOrder.Append(" order by ");
                foreach (OrderBy orderBy in pOrderBys)
                {
                    // Field names are wrapped in brackets with any ] doubled, so each stays one
                    // quoted identifier. Every entry ends in a comma, which the Remove below
                    // strips from the last one.
                    sbOrder.AppendFormat("[{0}] {1},", (orderBy.FieldName ?? string.Empty).Replace("]", "]]"), (orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc"));
                }
                sbOrder.Remove(sbOrder.Length - 1, 1);
            }
            else
            {
                // Without orderings, rows are numbered by TID descending, since row_number() needs
                // an order.
                sbOrder.AppendFormat(" order by [TID] desc");
            }
            sbLimit.Replace("##ORDERBY##", sbOrder.ToString());
            // pCurrentPageIndex is zero-based. With pPageSize 10 and index 2, the filter keeps
            // ___rn 21 to 30; index 0 gives rows 1 to 10.
            sbLimit.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            PagedQueryResult<TS14_01_InActLog_ImgsInfo> pagedResult = new PagedQueryResult<TS14_01_InActLog_ImgsInfo>();
            List<TS14_01_InActLog_ImgsInfo> lst = new List<TS14_01_InActLog_ImgsInfo>();
            using (var reader =  SQLHelper.ExecuteReader(sbLimit.ToString()))
            {
                while (reader.Read())
                {
                    TS14_01_InActLog_ImgsInfo entity;
                    Load(reader, out entity);
                    lst.Add(entity);
                }
            }
            // Entities holds only this page, while RowCount below counts every matching row.
            pagedResult.Entities = lst.ToArray();

            int rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(sbCount.ToString()));
            pagedResult.RowCount = rowCount;
            int remainder;
            // PageCount rounds up: 25 rows at 10 per page gives DivRem 2 remainder 5, so 3 pages,
            // and 0 rows give 0 pages. A pPageSize of 0 makes Math.DivRem throw
            // DivideByZeroException after the page query has already run.
            pagedResult.PageCount = Math.DivRem(rowCount, pPageSize, out remainder);
            if (remainder > 0)
            {
               pagedResult.PageCount += 1;
            }
            return pagedResult;
        }

        
        /// <summary>
        /// 根据实体对象的属性值取得实体对象集合
        /// 属性之间是且的关系,实体对象没有设置属性值,那么默认为取得所有属性值
        /// </summary>
        public TS14_01_InActLog_ImgsInfo[] QueryByEntity(TS14_01_InActLog_ImgsInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // An entity with no properties set yields no conditions, so all undeleted rows of the
            // current school are returned.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return Query(whereConditions, pOrderBys);
        }

        /// <summary>
        /// 根据实体对象的属性值取得实体对象集合,按页取值
        /// 属性之间是且的关系,实体对象没有设置属性值,那么默认为取得所有属性值     
        /// 注意：这个方法受数据库类型影响了!
        /// </summary>
        public PagedQueryResult<TS14_01_InActLog_ImgsInfo> PagedQueryByEntity(TS14_01_InActLog_ImgsInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same as QueryByEntity, but paged through PagedQuery with its zero-based page index.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }


        /// <summary>
        /// 根据实体对象的属性值生成的查询条件数组
        /// 属性之间是且的关系,实体对象没有设置属性值,那么默认为取得所有属性值
        /// </summary>
        /// <param name="pQueryEntity">查询对象</param>
        /// <returns>当前实体对象的属性值所生成的查询条件数组</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS14_01_InActLog_ImgsInfo pQueryEntity)
        {
            // Only non-null properties become equality conditions, and the query methods join them
            // with "and". SchoolID and IsDelete are never added, because Query and PagedQuery
            // already restrict to the current school and undeleted rows. A null pQueryEntity
            // throws NullReferenceException on the first check.
            List<EqualsCondition> lstConditions = new List<EqualsCondition>();
			if(pQueryEntity.TID != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID});
            }
			if(pQueryEntity.CreateDateTime != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
            }
			if(pQueryEntity.CreatePersonID != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
            }
			if(pQueryEntity.LastUpdateDateTime != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
            }
			if(pQueryEntity.LastUpdatePersonID != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
            }
			if(pQueryEntity.LogID != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "LogID", Value = pQueryEntity.LogID});
            }
			if(pQueryEntity.ImgUrl != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "ImgUrl", Value = pQueryEntity.ImgUrl});
            }
			if(pQueryEntity.MicCode != null)
            {
                lstConditions.Add(new EqualsCondition() { FieldName = "MicCode", Value = pQueryEntity.MicCode});
            }
            
            return lstConditions.ToArray();
        }
        #endregion
        
        #region 数据库字段和实体属性映射的方法
        /// <summary>
        /// 将读取的值赋给实体对象
        /// </summary>
        /// <param name="pReader">读取当前数据的IDataReader</param>
        /// <param name="pInstance">需赋值的实例</param>
        public static void Load(IDataReader pReader,out TS14_01_InActLog_ImgsInfo pInstance)
        {
            // A new entity is created for every row, so entities from different rows never share
            // an instance.
            pInstance = new TS14_01_InActLog_ImgsInfo();
            pInstance.PersistenceHandle = new Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();
            // Each column is checked for DBNull first, so a null column leaves the property at its
            // default instead of failing the cast. The reader must expose every column named here,
            // which select * provides; PagedQuery's extra ___rn column is ignored.
            if ( pReader["TID"] != DBNull.Value)
            {
                pInstance.TID = (Guid?)pReader["TID"];
            }
            if ( pReader["SchoolID"] != DBNull.Value)
            {
                pInstance.SchoolID = (String)pReader["SchoolID"];
            }
            if ( pReader["CreateDateTime"] != DBNull.Value)
            {
                pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            }
            if ( pReader["CreatePersonID"] != DBNull.Value)
            {
                pInstance.CreatePersonID = (String)pReader["CreatePersonID"];
            }
            if ( pReader["LastUpdateDateTime"] != DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            }
            if ( pReader["LastUpdatePersonID"] != DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (String)pReader["LastUpdatePersonID"];
            }
            if ( pReader["IsDelete"] != DBNull.Value)
            {
                // IsDelete is unboxed to Int32?, so the column must come back as an int; any other
                // numeric type would throw InvalidCastException.
                pInstance.IsDelete = (Int32?)pReader["IsDelete"];
            }
            if ( pReader["LogID"] != DBNull.Value)
            {
                pInstance.LogID = (String)pReader["LogID"];
            }
            if ( pReader["ImgUrl"] != DBNull.Value)
            {
                pInstance.ImgUrl = (String)pReader["ImgUrl"];
            }
            if ( pReader["MicCode"] != DBNull.Value)
            {
                pInstance.MicCode = (String)pReader["MicCode"];
            }

        }
        #endregion
    }
}
