/*
 * Stores "lauds" rows in the MS34_Lauds table of a SQL Server database and reads them back, always
 * scoped to the school of the user the object was built with. Create, Update and UpdateNotNull
 * fill the audit columns from that user before writing. The Delete overloads only flag rows with
 * IsDelete=1 and never remove them, and every read except GetAll(true) filters those rows out.
 * Each write can join a caller's transaction or run alone, and each read turns rows into entities
 * through the static Load method.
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
	/// Data-access object for MS34_Lauds: the public Guid-typed members do the work, and the
	/// explicit interface members only cast object arguments to Guid? and forward to them.
	/// </summary>
	public class MS34_LaudsDAO : BaseWSDAO, ICRUDable<MS34_LaudsInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS34_LaudsInfo>
	{

			
		#region 基本方法
		/// <summary>
		/// The user info goes to the base class, which supplies the CurrentUserInfo and SQLHelper
		/// members that every method below depends on.
		/// </summary>
		public MS34_LaudsDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
		{

		}

		/// <summary>
		/// 创建一个新的实体实例
		/// </summary>
		/// <param name="pEntity">要创建的实体</param>
		public void Create(MS34_LaudsInfo pEntity)
		{
			// Passing null makes the insert run on its own rather than inside a caller's
			// transaction.
			Create(pEntity,null);
		}

		/// <summary>
		/// 创建一个新的实体实例
		/// </summary>
		/// <param name="pEntity">要创建的实体</param>
		/// <param name="pTran">要参与的事务，如果不使用事物，请指定为null。</param>
		public void Create(MS34_LaudsInfo pEntity, IDbTransaction pTran)
		{
			// A null entity is rejected before any field is touched, so nothing is sent to the
			// database.
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			
			// Caller values for school, audit fields and IsDelete are overwritten here, so an
			// entity always lands in the current user's school as a live row; TID is not generated
			// here and must already be set by the caller.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.IsDelete = 0;
			

			StringBuilder sb = new StringBuilder();
			sb.Append("insert into [MS34_Lauds](");
			sb.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[RecordID],[LaudNum],[RType]");
			sb.Append(") values (");
			sb.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@RecordID,@LaudNum,@RType);");

			SqlParameter[] Parameters = {
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
				new SqlParameter("@SchoolID", SqlDbType.VarChar, 50),
				new SqlParameter("@CreateDateTime", SqlDbType.DateTime, 8),
				new SqlParameter("@CreatePersonID", SqlDbType.VarChar, 50),
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
				new SqlParameter("@IsDelete", SqlDbType.Int, 4),
				new SqlParameter("@RecordID", SqlDbType.VarChar, 50),
				new SqlParameter("@LaudNum", SqlDbType.Int, 4),
				new SqlParameter("@RType", SqlDbType.VarChar, 50)
			};
			
			Parameters[0].Value = pEntity.TID;
			Parameters[1].Value = pEntity.SchoolID;
			Parameters[2].Value = pEntity.CreateDateTime;
			Parameters[3].Value = pEntity.CreatePersonID;
			Parameters[4].Value = pEntity.LastUpdateDateTime;
			Parameters[5].Value = pEntity.LastUpdatePersonID;
			Parameters[6].Value = pEntity.IsDelete;
			Parameters[7].Value = pEntity.RecordID;
			Parameters[8].Value = pEntity.LaudNum;
			Parameters[9].Value = pEntity.RType;

			// The transaction is cast to SqlTransaction, so an IDbTransaction of any other
			// provider fails with InvalidCastException before the command runs.
			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), Parameters);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery( CommandType.Text, sb.ToString(), Parameters);
			}
		}
		

		/// <summary>
		/// 根据ID获取实体
		/// </summary>
		/// <param name="pID">ID</param>
		public MS34_LaudsInfo GetByID(Guid? pID)
		{
			// A null ID short-circuits to null without a query, which is the same result as an ID
			// that matches no live row.
			if (pID == null)
			{
				return null;
			}

            string sID = pID.ToString();
			StringBuilder sb = new StringBuilder();
			// Besides the ID, the row must be live and belong to the current user's school, so a
			// soft-deleted row or one from another school also yields null.
			sb.AppendFormat("select * from [MS34_Lauds] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", sID, this.CurrentUserInfo.SchoolID);

            MS34_LaudsInfo instance = null;
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sb.ToString()))
			{
                // Only the first row is loaded and the loop exits immediately, so instance stays
                // null when the reader is empty.
                while (reader.Read())
                {
                    Load(reader, out instance);
                    break;
                }
			}
			return instance;
		}

		#region ICRUDable<MS34_LaudsInfo> 成员

		/// <summary>
		/// 根据ID获取实体
		/// </summary>
		/// <param name="pID">ID</param>
		MS34_LaudsInfo ICRUDable<MS34_LaudsInfo>.GetByID(object pID)
		{
		    // Unboxing cast: a boxed Guid or null works, while an ID of any other type, such as a
		    // string, throws InvalidCastException.
		    Guid? id = (Guid?) pID;
		    return this.GetByID(id);
		}

		#endregion

		/// <summary>
		/// 获取点赞表（MS34_Lauds）表中全部数据
		/// </summary>
		/// <param name="pIncludeDeleted">数据状态为已经删除的实体是否要包含在返回结果内</param>
		public MS34_LaudsInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder sb = new StringBuilder();
			// With true, the filter keeps only the school restriction, so soft-deleted rows are
			// returned too; the "1=1" keeps the clause shape the same for both branches.
			if (pIncludeDeleted)
			{
				sb.AppendFormat("select * from [MS34_Lauds] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
			}
			else
			{
				sb.AppendFormat("select * from [MS34_Lauds] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
			}

			List<MS34_LaudsInfo> l = new List<MS34_LaudsInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sb.ToString()))
			{
				while (reader.Read())
				{
					MS34_LaudsInfo instance;
					Load(reader, out instance);
					l.Add(instance);
				}
			}
			return l.ToArray();
		}

		/// <summary>
		/// 获取点赞表（MS34_Lauds）表中全部数据
		/// </summary>
		public MS34_LaudsInfo[] GetAll()
		{
            // The parameterless overload returns live rows only.
            return this.GetAll(false);
		}

		/// <summary>
		/// 更新一个实体实例
		/// </summary>
		/// <param name="pEntity">要更新的实体</param>
		/// <param name="pTran">要参与的事务，如果不使用事物，请指定为null。</param>
		public void Update(MS34_LaudsInfo pEntity, IDbTransaction pTran)
		{
			// Only the five columns in the SET list change; the creation audit fields and IsDelete
			// in the database stay as they were, even if the entity carries other values.
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			
			// SchoolID is overwritten with the current user's school but is not in the SET list;
			// the where clause matches TID and the current user's school.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			// The update time comes from the application clock here, while the Delete overloads
			// use the database server's getdate().
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;


			StringBuilder sb = new StringBuilder();
			sb.Append("update [MS34_Lauds] set ");
			sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[RecordID]=@RecordID,[LaudNum]=@LaudNum,[RType]=@RType");
			sb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

			SqlParameter[] Parameters = {
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
				new SqlParameter("@RecordID", SqlDbType.VarChar, 50),
				new SqlParameter("@LaudNum", SqlDbType.Int, 4),
				new SqlParameter("@RType", SqlDbType.VarChar, 50),
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
				new SqlParameter("@SchoolID", SqlDbType.VarChar, 50)
			};
			
			Parameters[0].Value = pEntity.LastUpdateDateTime;
			Parameters[1].Value = pEntity.LastUpdatePersonID;
			Parameters[2].Value = pEntity.RecordID;
			Parameters[3].Value = pEntity.LaudNum;
			Parameters[4].Value = pEntity.RType;
			Parameters[5].Value = pEntity.TID;
			Parameters[6].Value = (object)this.CurrentUserInfo.SchoolID ?? DBNull.Value;

			// The affected row count is not checked, so a TID that does not exist in the current
			// school updates nothing and raises no error.
			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), Parameters);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery( CommandType.Text, sb.ToString(), Parameters);
			}
		}

		/// <summary>
		/// 更新一个实体实例
		/// </summary>
		/// <param name="pEntity">要更新的实体</param>
		public void Update(MS34_LaudsInfo pEntity)
		{
			this.Update(pEntity, null);
		}

		/// <summary>
		/// 根据主键更新非NULL字段
		/// </summary>
		/// <param name="pEntity">要更新的实体</param>
		/// <param name="pTran">要参与的事务，如果不使用事物，请指定为null。</param>
		public void UpdateNotNull(MS34_LaudsInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}

			// As in Update, the audit fields are refreshed before the SET list is built, so the
			// LastUpdate columns are written together with whichever data columns are non-null.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;


			// boolStart records whether at least one column was added to the SET list.
			Boolean boolStart = false;
			List<SqlParameter> lstParameters = new List<SqlParameter>();
			StringBuilder sb = new StringBuilder();
			sb.Append("update [MS34_Lauds] set ");
			if (pEntity.LastUpdateDateTime != null)
			{
				sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter Parameter_LastUpdateDateTime =new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
				Parameter_LastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
				lstParameters.Add(Parameter_LastUpdateDateTime);
			
				boolStart =true;
			}

			if (pEntity.LastUpdatePersonID != null)
			{
				sb.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter Parameter_LastUpdatePersonID =new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
				Parameter_LastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
				lstParameters.Add(Parameter_LastUpdatePersonID);
			
				boolStart =true;
			}

			// Here null means "leave unchanged", so this method cannot set RecordID, LaudNum or
			// RType back to NULL; Update is needed for that.
			if (pEntity.RecordID != null)
			{
				sb.Append("[RecordID]=@RecordID,");
				SqlParameter Parameter_RecordID =new SqlParameter("@RecordID", SqlDbType.VarChar, 50);
				Parameter_RecordID.Value = pEntity.RecordID;
				lstParameters.Add(Parameter_RecordID);
			
				boolStart =true;
			}

			if (pEntity.LaudNum != null)
			{
				sb.Append("[LaudNum]=@LaudNum,");
				SqlParameter Parameter_LaudNum =new SqlParameter("@LaudNum", SqlDbType.Int, 4);
				Parameter_LaudNum.Value = pEntity.LaudNum;
				lstParameters.Add(Parameter_LaudNum);
			
				boolStart =true;
			}

			if (pEntity.RType != null)
			{
				sb.Append("[RType]=@RType,");
				SqlParameter Parameter_RType =new SqlParameter("@RType", SqlDbType.VarChar, 50);
				Parameter_RType.Value = pEntity.RType;
				lstParameters.Add(Parameter_RType);
			
				boolStart =true;
			}

			if(!boolStart)
			{
				//如果什么字段不为null，则直接返回，不用更新了。
				return;
			}

			// Each column fragment ends with a comma, so the last one is dropped here; for example
			// "set [LastUpdateDateTime]=@LastUpdateDateTime,[LaudNum]=@LaudNum," becomes
			// "...=@LaudNum" before the where clause is appended.
			sb.Remove(sb.Length - 1, 1);
			// Like Update, this update also matches SchoolID, so a row from another school is
			// left unchanged.
			sb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

			SqlParameter Parameter_TID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
			Parameter_TID.Value = pEntity.TID;
			lstParameters.Add(Parameter_TID);

			SqlParameter Parameter_SchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
			// A null school becomes DBNull, and since "=NULL" matches no row under standard SQL
			// comparison, nothing is updated then.
			Parameter_SchoolID.Value = (object)this.CurrentUserInfo.SchoolID ?? DBNull.Value;
			lstParameters.Add(Parameter_SchoolID);

			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), lstParameters.ToArray());
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery( CommandType.Text, sb.ToString(), lstParameters.ToArray());
			}
		}

		/// <summary>
		/// 根据主键更新非NULL字段
		/// </summary>
		/// <param name="pEntity">要更新的实体</param>
		public void UpdateNotNull(MS34_LaudsInfo pEntity)
		{
			this.UpdateNotNull(pEntity, null);
		}

		/// <summary>
		/// 删除一个实体
		/// </summary>
		/// <param name="pEntity">要删除的实体</param>
		public void Delete( MS34_LaudsInfo pEntity)
		{
			this.Delete(pEntity, null);
		}
		
		public void Delete(MS34_LaudsInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			
			// A missing primary key is reported as an error here, whereas Delete(Guid?, ...)
			// called directly with null simply returns.
			if (pEntity.TID == null)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}

			this.Delete(pEntity.TID, pTran);
		}
		
		/// <summary>
		/// 根据ID删除实体
		/// </summary>
		/// <param name="pID">ID</param>
		/// <param name="pTran">要参与的事务，如果不使用事物，请指定为null。</param>
		public void Delete(Guid? pID, IDbTransaction pTran)
		{
			if (pID == null)
			{
				return;
			}

			StringBuilder sb = new StringBuilder();
			// Soft delete: the row keeps all its data and gets IsDelete=1 plus a fresh update
			// stamp, so the reads in this class no longer return it.
			sb.AppendFormat("update [MS34_Lauds] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            SqlParameter[] Parameters = new SqlParameter[]
            {
                new SqlParameter()
                {
                    // This parameter is declared NVarChar, while Create and Update send
                    // LastUpdatePersonID as VarChar.
                    ParameterName="@LastUpdatePersonID",
                    SqlDbType=SqlDbType.NVarChar,
                    Size =50,
                    Value=this.CurrentUserInfo.PersonID
                },
                                    new SqlParameter()
                {
                    ParameterName="@SchoolID",
                    SqlDbType=SqlDbType.VarChar,
                    Size =50,
                    Value=this.CurrentUserInfo.SchoolID
                },
                                    new SqlParameter()
                {
                    ParameterName="@TID",
                    SqlDbType=SqlDbType.UniqueIdentifier,
                    Size =16,
                    Value=pID
                }
            };

			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(),Parameters);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(),Parameters);
			}
		}

		/// <summary>
		/// 根据ID删除实体
		/// </summary>
		/// <param name="pID">ID</param>
		void ICRUDable<MS34_LaudsInfo>.Delete(object pID, IDbTransaction pTran)
		{
            // Same unboxing rule as the interface GetByID: the argument must be a boxed Guid or
            // null.
            Guid? id = (Guid?)pID;
		    this.Delete(id, pTran);
		}
		
		/// <summary>
		/// 删除一批实体。
		/// </summary>
		/// <param name="pEntities">要删除的实体数组</param>
		/// <param name="pTran">要参与的事务，如果不使用事物，请指定为null。</param>
		public void Delete(MS34_LaudsInfo[] pEntities, IDbTransaction pTran)
		{
			// A null array fails here with NullReferenceException; the elements are all checked
			// before the single batch update, so one null element stops the whole delete and no
			// row is flagged.
			Guid?[] ids = new Guid?[pEntities.Length];
			for (int i = 0; i < pEntities.Length; i++)
			{
				if (pEntities[i] == null)
				{
					// The argument name reported is "pEntity", not the array parameter's name.
					throw new ArgumentNullException("pEntity");
				}
				ids[i] = pEntities[i].TID;
			}

			// The collected TIDs go through the batch overload, so the whole array is flagged in
			// one statement.
			this.Delete(ids, pTran);
		}

		/// <summary>
		/// 删除一批实体。
		/// </summary>
		/// <param name="pEntities">要删除的实体数组</param>
		public void Delete(MS34_LaudsInfo[] pEntities)
		{
			this.Delete(pEntities, null);
		}

		/// <summary>
		/// 根据ID删除一批实体。
		/// </summary>
		/// <param name="pIDs">要删除的ID数组。</param>
		public void Delete(Guid?[] pIDs)
		{
			this.Delete(pIDs, null);
		}
		
		/// <summary>
		/// 根据ID删除一批实体。
		/// </summary>
		/// <param name="pIDs">要删除的ID数组。</param>
		/// <param name="pTran">要参与的事务，如果不使用事物，请指定为null。</param>
		public void Delete(Guid?[] pIDs, IDbTransaction pTran)
		{
			// An empty array returns early, because it would otherwise produce an empty "in ()"
			// list that SQL Server rejects.
			if (pIDs == null || pIDs.Length == 0)
			{
				return;
			}
			
			StringBuilder ids = new StringBuilder();
			foreach (Guid? id in pIDs)
			{
				// Each ID is quoted and comma-terminated, e.g. two IDs give "'id1','id2',", and
				// the Substring below cuts the last comma to give "in ('id1','id2')".
				ids.AppendFormat("'{0}',", id.ToString());
			}

			StringBuilder sb = new StringBuilder();
			// The school condition still applies, so IDs from another school in the list are
			// silently left unchanged.
			sb.Append("update [MS34_Lauds] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1"
				+ "  where [TID] in (" + ids.ToString().Substring(0, ids.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] Parameters = new SqlParameter[] {
                new SqlParameter()
                {
                    ParameterName="@LastUpdatePersonID",
                    SqlDbType=SqlDbType.NVarChar,
                    Size =50,
                    Value=this.CurrentUserInfo.PersonID
                },
                                    new SqlParameter()
                {
                    ParameterName="@SchoolID",
                    SqlDbType=SqlDbType.VarChar,
                    Size =50,
                    Value=this.CurrentUserInfo.SchoolID
                }
            };

			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), Parameters);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(),Parameters);
			}
		}
		

		/// <summary>
		/// 根据ID删除一批实体。
		/// </summary>
		/// <param name="pIDs">要删除的ID数组。</param>
		/// <param name="pTran">要参与的事务，如果不使用事物，请指定为null。</param>
		void ICRUDable<MS34_LaudsInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
		    // Cast<Guid?> unboxes each element, so the whole array must hold boxed Guids or nulls,
		    // otherwise enumeration throws InvalidCastException before any SQL runs.
		    Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
		    this.Delete(ids, pTran);
		}
		
		
		/// <summary>
		/// 根据ID删除一批实体。
		/// </summary>
		/// <param name="pIDs">要删除的ID数组。</param>
		void ICRUDable<MS34_LaudsInfo>.Delete(object[] pIDs)
		{
		    Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
		    this.Delete(ids,null);
		}
		

		#endregion
		
		#region IQueryable<MS34_LaudsInfo> 成员

		/// <summary>
		/// 使用条件进行查询,返回实体数组
		/// </summary>
		/// <param name="pWhereConditions">查询条件</param>
		/// <param name="pOrderBys">排序条件</param>
		public MS34_LaudsInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder sb = new StringBuilder();
			
			
			// The school and IsDelete filter comes first, so the caller's conditions can only
			// narrow the result and cannot reach deleted rows or other schools.
			sb.AppendFormat("select * from [MS34_Lauds] where [IsDelete]=0 and [SchoolID]='{0}' ",this.CurrentUserInfo.SchoolID);


			// The output of the where and order-by helpers is appended directly after the fixed
			// filter, so whatever they produce must continue that clause.
			sb.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			sb.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
		
			List<MS34_LaudsInfo> l = new List<MS34_LaudsInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sb.ToString()))
			{
				while (reader.Read())
				{
					MS34_LaudsInfo instance;
					Load(reader, out instance);
					l.Add(instance);
				}
			}
			return l.ToArray();
		}
		/// <summary>
		/// 使用条件进行查询,分页返回实体数组
		/// </summary>
		/// <param name="pWhereConditions">查询条件</param>
		/// <param name="pOrderBys">排序条件</param>
		/// <param name="pPageSize">每页记录数</param>
		/// <param name="pCurrentPageIndex">当前页序号</param>
		public PagedQueryResult<MS34_LaudsInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys,  int pPageSize,  int pCurrentPageIndex)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sbCount = new StringBuilder();
			StringBuilder sbOrderBy = new StringBuilder();
			
	

			// Page query and count query start from the same fixed filter and receive the same
			// extra conditions below, so RowCount and PageCount describe the same set of rows as
			// Entities.
			sb.AppendFormat("select * from [MS34_Lauds]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
			sbCount.AppendFormat("select count(1) from [MS34_Lauds]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
			
			
			if (pWhereConditions != null)
			{
				foreach (IWhereCondition condition in pWhereConditions)
				{
					// Each condition is joined with " and ", so all of them must hold;
					// GetExpression is called separately for each of the two queries.
					sb.AppendFormat(" and {0}",condition.GetExpression());
					sbCount.AppendFormat(" and {0}",condition.GetExpression());
				}
			}
			
			if (pOrderBys != null && pOrderBys.Length > 0)
			{
				sbOrderBy.Append(" order by");
				foreach (OrderBy orderBy in pOrderBys)
				{
					// Field names are wrapped in brackets with any "]" doubled, so a name
					// containing "]" stays one identifier; for example "a]b" becomes "[a]]b]".
					sbOrderBy.AppendFormat(" [{0}] {1},", (orderBy.FieldName ?? string.Empty).Replace("]", "]]"), (orderBy.Direction == OrderByDirections.Asc) ? "asc" : "desc");
				}
				sbOrderBy.Remove(sbOrderBy.Length - 1, 1);
			}
			else
			{
				// Without an order, paging falls back to TID descending, because row_number()
				// requires an over() ordering.
				sbOrderBy.Append(" order by [TID] desc");
			}

			// The filtered query is wrapped as a derived table and numbered with ___rn, so the
			// outer query can cut out one page by row number.
			sb.Insert(0, "select * from (select row_number() over(" + sbOrderBy.ToString() + ") as ___rn,t.* from (");
			sb.Append(") as t");
			// The page index is zero-based: with pPageSize=10 and pCurrentPageIndex=2 the bounds
			// are ___rn>20 and ___rn<=30, which returns rows 21 to 30.
			sb.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}",pPageSize * pCurrentPageIndex,pPageSize * (pCurrentPageIndex+1));

		 	
			PagedQueryResult<MS34_LaudsInfo> result = new PagedQueryResult<MS34_LaudsInfo>();
			
			List<MS34_LaudsInfo> l = new List<MS34_LaudsInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sb.ToString()))
			{
				while (reader.Read())
				{
					MS34_LaudsInfo instance;
					Load(reader, out instance);
					l.Add(instance);
				}
			}
			result.Entities = l.ToArray();	

			// The count runs as a second, separate command after the page has been read, with no
			// transaction around both.
			int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(sbCount.ToString()));
			result.RowCount = rowCount;
			
			int rest = 0;
			// Ceiling division: rowCount=25 and pPageSize=10 give a quotient of 2 and a remainder
			// of 5, so PageCount becomes 3; a pPageSize of 0 makes Math.DivRem throw
			// DivideByZeroException after both queries have run.
			result.PageCount = (int)Math.DivRem(rowCount,pPageSize, out rest);
			if (rest > 0)
			{
				result.PageCount++;
			}
			return result;
		}
		
	
		#endregion
		#region bool IQueryable<MS34_LaudsInfo>.QueryByEntity(MS34_LaudsInfo pQueryEntity, OrderBy[] pOrderBys, MS34_LaudsInfo[] pResult) 成员

		/// <summary>
		/// 根据查询实体查询，返回实体列表
		/// </summary>
		/// <param name="pQueryEntity">查询实体</param>
		/// <param name="pOrderBys">排序条件</param>
		public MS34_LaudsInfo[] QueryByEntity(MS34_LaudsInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			// The entity is turned into equality conditions and then sent through the normal Query
			// path, so the school and deletion filters still apply.
			IWhereCondition[] l = GetWhereConditionByEntity(pQueryEntity);
			return this.Query(l, pOrderBys);
		}
		#endregion	
		#region bool IQueryable<MS34_LaudsInfo>.PagedQueryByEntity(MS34_LaudsInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex, MS34_LaudsInfo[] pResult) 成员

		/// <summary>
		/// 根据查询实体查询，返回实体列表
		/// </summary>
		/// <param name="pQueryEntity">查询实体</param>
		/// <param name="pOrderBys">排序条件</param>
		/// <param name="pPageSize">每页记录数</param>
		/// <param name="pCurrentPageIndex">当前页序号</param>
		public PagedQueryResult<MS34_LaudsInfo> PagedQueryByEntity(MS34_LaudsInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			IWhereCondition[] l = GetWhereConditionByEntity(pQueryEntity);
			return this.PagedQuery(l, pOrderBys, pPageSize, pCurrentPageIndex);
		}
		#endregion


		/// <summary>
		/// 根据查询实体生成示例的where条件，相等的运算符
		/// </summary>
		/// <param name="pQueryEntity"></param>
		/// <returns></returns>
		public static IWhereCondition[] GetWhereConditionByEntity(MS34_LaudsInfo pQueryEntity)
		{
			List<EqualsCondition> l = new List<EqualsCondition>();
			// Every non-null property becomes one equality condition, so they combine with AND; an
			// entity with RecordID="x" and LaudNum=3 yields two conditions, and a null
			// pQueryEntity throws NullReferenceException.
			if (pQueryEntity.TID != null)
			{
				// SchoolID and IsDelete are deliberately not turned into conditions here, because
				// the query methods already add them from the current user.
				l.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
			if (pQueryEntity.CreateDateTime != null)
			{
				l.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			if (pQueryEntity.CreatePersonID != null)
			{
				l.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			if (pQueryEntity.LastUpdateDateTime != null)
			{
				l.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			if (pQueryEntity.LastUpdatePersonID != null)
			{
				l.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			if (pQueryEntity.RecordID != null)
			{
				l.Add(new EqualsCondition() { FieldName = "RecordID", Value = pQueryEntity.RecordID });
			}
			if (pQueryEntity.LaudNum != null)
			{
				l.Add(new EqualsCondition() { FieldName = "LaudNum", Value = pQueryEntity.LaudNum });
			}
			if (pQueryEntity.RType != null)
			{
				l.Add(new EqualsCondition() { FieldName = "RType", Value = pQueryEntity.RType });
			}

			return l.ToArray();
		}
		
	

		#region 加载实体
		/// <summary>
		/// 从IDataReader中加载实体
		/// </summary>
		/// <param name="pReader">IDataReader实例</param>
		/// <param name="pInstance">加载后的实体。</param>
		public static void Load(IDataReader pReader, out MS34_LaudsInfo pInstance)
		{
			// A fresh entity is created for each row; a DBNull column leaves its property unset
			// instead of being assigned.
			pInstance = new MS34_LaudsInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();
			
		    // Each column is read by name and cast directly, so the table must contain all ten
		    // columns with matching types, e.g. IsDelete and LaudNum as int; otherwise indexing or
		    // casting throws.
		    if (pReader["TID"] != System.DBNull.Value) pInstance.TID = (Guid? )pReader["TID"];
		    if (pReader["SchoolID"] != System.DBNull.Value) pInstance.SchoolID = (String)pReader["SchoolID"];
		    if (pReader["CreateDateTime"] != System.DBNull.Value) pInstance.CreateDateTime = (DateTime? )pReader["CreateDateTime"];
		    if (pReader["CreatePersonID"] != System.DBNull.Value) pInstance.CreatePersonID = (String)pReader["CreatePersonID"];
		    if (pReader["LastUpdateDateTime"] != System.DBNull.Value) pInstance.LastUpdateDateTime = (DateTime? )pReader["LastUpdateDateTime"];
		    if (pReader["LastUpdatePersonID"] != System.DBNull.Value) pInstance.LastUpdatePersonID = (String)pReader["LastUpdatePersonID"];
		    if (pReader["IsDelete"] != System.DBNull.Value) pInstance.IsDelete = (Int32? )pReader["IsDelete"];
		    if (pReader["RecordID"] != System.DBNull.Value) pInstance.RecordID = (String)pReader["RecordID"];
		    if (pReader["LaudNum"] != System.DBNull.Value) pInstance.LaudNum = (Int32? )pReader["LaudNum"];
		    if (pReader["RType"] != System.DBNull.Value) pInstance.RType = (String)pReader["RType"];
		}
	    #endregion

	}
}
