/*
 * Stores and reads follow-record rows in the TS46_02_FollowRecord table for the current user's
 * school, with create, read, update, soft delete and filtered or paged query operations. Every
 * read and write is scoped to base.CurrentUserInfo.SchoolID. Deletes only set IsDelete to 1, and
 * reads filter on IsDelete=0, except GetAll(true). Writes stamp audit columns on the passed entity
 * and then build parameterized SQL, running inside the caller's transaction when one is given and
 * as a standalone command otherwise. Query results go through the static Load method, which maps
 * one reader row to a new entity, and GetWhereConditionByEntity turns a sample entity into
 * equality conditions for the query methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;

using DALMERO.Utility;
using DALMERO.Entity;
namespace DALMERO.DAL
{
	/// <summary>
	/// Data access object bound to one user context: the user info passed to the constructor
	/// supplies the school and person IDs used for scoping and for the audit columns in every
	/// method.
	/// </summary>
	public class TS46_02_FollowRecordDAO:BaseWSDAO,ICRUDable<TS46_02_FollowRecordInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS46_02_FollowRecordInfo>
	{
        public TS46_02_FollowRecordDAO(WSUserInfo pUserInfo) : base(pUserInfo)
        { }
				#region ICRUDable<TS46_02_FollowRecordInfo> 成员

		public void Create(TS46_02_FollowRecordInfo pEntity)
		{
			// A null transaction makes the overload below run the insert as a standalone command.
			this.Create(pEntity, (IDbTransaction)null);
		}

		/// <remarks>
		/// 执行添加时，下列属性由方法内部自动赋值。
		/// SchoolID = base.CurrentUserInfo.SchoolID;
		/// CreateDateTime = DateTime.Now;
		/// CreatePersonID = base.CurrentUserInfo.PersonID;
		/// LastUpdateDateTime = DateTime.Now;
		/// LastUpdatePersonID = base.CurrentUserInfo.PersonID;
		/// IsDelete = 0;
		/// </remarks>
		public void Create(TS46_02_FollowRecordInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == (TS46_02_FollowRecordInfo)null)
			{
				throw new ArgumentNullException("pEntity");
			}

			// The audit fields are written onto the caller's own instance, so after Create returns
			// the entity carries the stored school, timestamps, creator and IsDelete=0. Any values
			// the caller set in these six properties are overwritten.
			pEntity.SchoolID = base.CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = base.CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = base.CurrentUserInfo.PersonID;
			pEntity.IsDelete = 0;


			// TID is taken from the entity as it is and is not generated here, so the caller must
			// assign the key before calling.
			var strSql = new StringBuilder();
			strSql.Append("insert into [TS46_02_FollowRecord](");
			strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ConsultID],[Content],[NextConsultDate])");
			strSql.Append(" values (");
			strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ConsultID,@Content,@NextConsultDate);");

			//构建参数
			var pars = new[]{
								new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
								new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
								new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
								new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
								new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
								new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
								new SqlParameter("@IsDelete", SqlDbType.Int,4),
								new SqlParameter("@ConsultID", SqlDbType.VarChar,50),
								new SqlParameter("@Content", SqlDbType.VarChar,800),
								new SqlParameter("@NextConsultDate", SqlDbType.DateTime,8)};






			// Array positions must match the parameter order declared above: index 0 is @TID and
			// index 9 is @NextConsultDate.
			pars[0].Value = pEntity.TID;
			pars[1].Value = pEntity.SchoolID;
			pars[2].Value = pEntity.CreateDateTime;
			pars[3].Value = pEntity.CreatePersonID;
			pars[4].Value = pEntity.LastUpdateDateTime;
			pars[5].Value = pEntity.LastUpdatePersonID;
			pars[6].Value = pEntity.IsDelete;
			pars[7].Value = pEntity.ConsultID;
			pars[8].Value = pEntity.Content;
			pars[9].Value = pEntity.NextConsultDate;

			// A non-null transaction is cast to SqlTransaction before use, so any other
			// IDbTransaction implementation throws InvalidCastException.
			if (pTran != null)
			{
				base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), pars);
			}
			else
			{
				base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), pars);
			}
		}


		/// <remarks>
		/// 根据主键，返回 TS46_02_FollowRecord 中的一条记录。
		/// </remarks>
		public TS46_02_FollowRecordInfo GetByID(Guid? pID)
		{
			// A null key returns null without querying the database.
			if (pID == null)
			{
				return null;
			}
			string CID = pID.ToString();

			var sb = new StringBuilder();
			// The row must also be non-deleted and belong to the current school, so a TID from
			// another school or a soft-deleted row yields null.
			sb.AppendFormat("select * from [TS46_02_FollowRecord] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", CID,  base.CurrentUserInfo.SchoolID);
			
			TS46_02_FollowRecordInfo instance = null;

			using (SqlDataReader reader = base.SQLHelper.ExecuteReader(sb.ToString()))
			{
				// Only the first row is mapped because the loop breaks after one Load, and
				// instance stays null when the reader returns no rows.
				while (reader.Read())
				{
					Load(reader,out  instance);
					break;
				}
			}
			return instance;

		}


		TS46_02_FollowRecordInfo ICRUDable<TS46_02_FollowRecordInfo>.GetByID(object pID)
		{
			// Unboxing to Guid? accepts a boxed Guid or null. An object of any other type throws
			// InvalidCastException.
			Guid? id=(Guid?) pID;
			return this.GetByID(id);
		}
		/// <remarks>
		/// 查询符合特定条件的数据。Where(i=>true).取出 TS46_02_FollowRecord 的所有记录。
		/// 参数 pIncludeDeleted 用于控制是否包含已删除数据。
		/// </remarks>
		public TS46_02_FollowRecordInfo[] GetAll(bool pIncludeDeleted)
		{
			var sb = new StringBuilder();

			// With pIncludeDeleted true only the school filter applies, so rows with IsDelete=1
			// are returned too.
			if (pIncludeDeleted)
			{
				sb.AppendFormat("select * from [TS46_02_FollowRecord] where 1=1  and SchoolID='{0}'", base.CurrentUserInfo.SchoolID);
			}
			else
			{
				sb.AppendFormat("select * from [TS46_02_FollowRecord] where IsDelete=0  and SchoolID='{0}'", base.CurrentUserInfo.SchoolID);
			}


			// Rows are mapped in reader order, and an empty result gives an empty array, not null.
			var list = new List<TS46_02_FollowRecordInfo>();

			using (SqlDataReader reader = base.SQLHelper.ExecuteReader(sb.ToString()))
			{
				while (reader.Read())
				{
					TS46_02_FollowRecordInfo instance;
					Load(reader, out instance);
					list.Add(instance);
				}
			}

			return list.ToArray();
		}


		/// <remarks>
		/// 相当于调用 GetAll(false); 默认不包含已删除数据。
		/// </remarks>
		public TS46_02_FollowRecordInfo[] GetAll()
		{
			return this.GetAll(false);
		}

		/// <remarks>
		/// 执行修改时，下列属性由方法内部自动赋值。
		/// SchoolID = base.CurrentUserInfo.SchoolID;
		/// LastUpdateDateTime = DateTime.Now;
		/// LastUpdatePersonID = base.CurrentUserInfo.PersonID;
		/// </remarks>
		public void Update(TS46_02_FollowRecordInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == (TS46_02_FollowRecordInfo)null)
			{
				throw new ArgumentNullException("pEntity");
			}

			// SchoolID is reset to the current school before it is bound in the WHERE clause, so
			// the update only reaches a row in the current user's school. If the TID belongs to
			// another school, no row changes and no error is raised.
			pEntity.SchoolID = base.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = base.CurrentUserInfo.PersonID;

			var strSql = new StringBuilder();
			strSql.Append("update [TS46_02_FollowRecord] set ");
			// All five columns are written unconditionally, so null properties on the entity clear
			// the stored values. CreateDateTime, CreatePersonID and IsDelete are never changed
			// here. UpdateNotNull is the variant that leaves null properties untouched.
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ConsultID]=@ConsultID,[Content]=@Content,[NextConsultDate]=@NextConsultDate");
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");


			//构建参数
			var pars = new[]{
								
								new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
								new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
								new SqlParameter("@ConsultID", SqlDbType.VarChar,50),
								new SqlParameter("@Content", SqlDbType.VarChar,800),
								new SqlParameter("@NextConsultDate", SqlDbType.DateTime,8),
								new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
								new SqlParameter("@SchoolID",SqlDbType.VarChar,50)
							};






			// Indices follow the parameter array above: 0 to 4 are the SET values, 5 is @TID and 6
			// is @SchoolID for the WHERE clause.
			pars[0].Value = pEntity.LastUpdateDateTime;
			pars[1].Value = pEntity.LastUpdatePersonID;
			pars[2].Value = pEntity.ConsultID;
			pars[3].Value = pEntity.Content;
			pars[4].Value = pEntity.NextConsultDate;
			pars[5].Value = pEntity.TID;
			pars[6].Value = pEntity.SchoolID;

			if (pTran != null)
			{
				base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), pars);
			}
			else
			{
				base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), pars);
			}
		}




		public void Update(TS46_02_FollowRecordInfo pEntity)
		{
			this.Update(pEntity, (IDbTransaction)null);
		}


		/// <remarks>
		/// 该方法根据传入实体实例构造 sql 语句，实现数据的非空更新。
		/// 传入实体实例属性不为 null 的属性，都会被更新到数据库。
		/// 执行修改时，下列属性由方法内部自动赋值。
		/// SchoolID = base.CurrentUserInfo.SchoolID;
		/// LastUpdateDateTime = DateTime.Now;
		/// LastUpdatePersonID = base.CurrentUserInfo.PersonID;
		/// 该方法不会更新空属性值到数据库中，请见谅。
		/// </remarks>

		public void UpdateNotNull(TS46_02_FollowRecordInfo pEntity, IDbTransaction pTran)
		{

			if (pEntity == (TS46_02_FollowRecordInfo)null)
			{
				throw new ArgumentNullException("pEntity");
			}

			pEntity.SchoolID = base.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = base.CurrentUserInfo.PersonID;
	
			// flag records whether at least one SET assignment was appended. Without one the
			// statement would have an empty SET list, so the method returns before executing.
			bool flag = false;

			var pars = new List<SqlParameter>();
			var sb = new StringBuilder();
			sb.Append("update [TS46_02_FollowRecord] set ");

	    
		    // Each non-null property appends one "[Column]=@Param," fragment together with its
		    // matching parameter, which keeps the clause and the parameter list in step. For
		    // example, an entity whose Content is set but whose ConsultID and NextConsultDate are
		    // null adds "[Content]=@Content," and nothing for the other two.
		    if (pEntity.LastUpdateDateTime != null)
		    {
		    	sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
		    	var par = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
		    	par.Value = pEntity.LastUpdateDateTime;
		    	pars.Add(par);

		    	flag = true;
		    }
		    
		    if (pEntity.LastUpdatePersonID != null)
		    {
		    	sb.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
		    	var par = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
		    	par.Value = pEntity.LastUpdatePersonID;
		    	pars.Add(par);

		    	flag = true;
		    }
		    
		    if (pEntity.ConsultID != null)
		    {
		    	sb.Append("[ConsultID]=@ConsultID,");
		    	var par = new SqlParameter("@ConsultID", SqlDbType.VarChar,50);
		    	par.Value = pEntity.ConsultID;
		    	pars.Add(par);

		    	flag = true;
		    }
		    
		    if (pEntity.Content != null)
		    {
		    	sb.Append("[Content]=@Content,");
		    	var par = new SqlParameter("@Content", SqlDbType.VarChar,800);
		    	par.Value = pEntity.Content;
		    	pars.Add(par);

		    	flag = true;
		    }
		    
		    if (pEntity.NextConsultDate != null)
		    {
		    	sb.Append("[NextConsultDate]=@NextConsultDate,");
		    	var par = new SqlParameter("@NextConsultDate", SqlDbType.DateTime,8);
		    	par.Value = pEntity.NextConsultDate;
		    	pars.Add(par);

		    	flag = true;
		    }
			        
		    if (!flag)
		    {
		    	return;
		    }
		    
		    // Drops the trailing comma left by the last fragment, so "[Content]=@Content," becomes
		    // "[Content]=@Content" before the WHERE clause is appended.
		    sb.Remove(sb.Length - 1, 1);
		    sb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
		    
		    
		    // The key parameters are added after the SET list so they do not affect flag.
		    // @SchoolID is bound from the current user rather than from the entity, which matches
		    // the value stamped above.
		    var par1 = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
		    par1.Value = pEntity.TID;
		    pars.Add(par1);

		    var par2 = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
		    par2.Value = base.CurrentUserInfo.SchoolID;
		    pars.Add(par2);
		    
		    if (pTran != null)
		    {
		    	base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), pars.ToArray());
		    }
		    else
		    {
		    	base.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), pars.ToArray());
		    }

		}



		public void UpdateNotNull(TS46_02_FollowRecordInfo pEntity)
		{
			this.UpdateNotNull(pEntity, (IDbTransaction)null);
		}

		/// <remarks>
		/// 根据实体主键删除 TS46_02_FollowRecord 中的一条数据。
		/// </remarks>
		public void Delete(TS46_02_FollowRecordInfo pEntity)
		{
			// Deletion is logical: the row stays in the table with IsDelete set to 1, and the read
			// methods that filter on IsDelete=0 stop returning it.
			this.Delete(pEntity, (IDbTransaction)null);
		}


		/// <summary>
		/// 根据实体主键删除 TS46_02_FollowRecord 中的一条数据
		/// </summary>
		public void Delete(TS46_02_FollowRecordInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == (TS46_02_FollowRecordInfo)null)
			{
				throw new ArgumentNullException("pEntity");
			}
			// Deleting through an entity with no TID throws ArgumentException, whereas
			// Delete(Guid?, ...) silently ignores a null key.
			if (pEntity.TID == null)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}

			Delete(pEntity.TID, pTran);
		}




		public void Delete(Guid? pID, IDbTransaction pTran)
		{
			// A null key returns without running any statement.
			if (pID == null)
			{
				return;
			}

			var sb = new StringBuilder();
			// The timestamp comes from the database server's getdate() rather than DateTime.Now as
			// in Create and Update. The deleting user's PersonID is recorded as the last updater,
			// and the school filter leaves rows of other schools untouched.
			sb.AppendFormat("update [TS46_02_FollowRecord] set [LastUpdateDateTime]=getdate()," +
				"[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

			var pars = new[]{
							new SqlParameter{ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar,Size=50, Value = base.CurrentUserInfo.PersonID},
							new SqlParameter{ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar,Size=50, Value = base.CurrentUserInfo.SchoolID},
							new SqlParameter{ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier,Size=16, Value = pID}
							};


			if (pTran != null)
			{
				base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), pars);
			}
			else
			{
				base.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), pars);
			}
		}


		void ICRUDable<TS46_02_FollowRecordInfo>.Delete(object pID, IDbTransaction pTran)
		{
			Guid? id=(Guid?) pID;
			this.Delete(id, pTran);
		}


		public void Delete(TS46_02_FollowRecordInfo[] pEntities, IDbTransaction pTran)
		{
			// Every element is checked before any SQL runs, so a single null entry throws
			// ArgumentNullException and nothing is deleted. A null pEntities array throws at
			// pEntities.Length.
			var ids = new Guid?[pEntities.Length];

			for (int i = 0; i < pEntities.Length; i++)
			{
				if (pEntities[i] == (TS46_02_FollowRecordInfo)null)
				{
					throw new ArgumentNullException("pEntity");
				}
				ids[i] = pEntities[i].TID;
			}
	
			Delete(ids, pTran);
		}


		public void Delete(TS46_02_FollowRecordInfo[] pEntities)
		{
			this.Delete(pEntities, (IDbTransaction)null);
		}


		public void Delete(Guid?[] pIDs)
		{
			this.Delete(pIDs, (IDbTransaction) null);

		}

		public void Delete(Guid?[] pIDs, IDbTransaction pTran)
		{
			// A null or empty array returns without a query, which also keeps the IN list below
			// from being empty.
			if (pIDs == null || pIDs.Length == 0)
			{
				return;
			}

			var sbIDs = new StringBuilder();
			// Each ID becomes a quoted literal followed by a comma, so two IDs give
			// "'id1','id2',". The Substring below drops the last comma, leaving "'id1','id2'"
			// inside IN (...).
			foreach (var id in pIDs)
			{
				sbIDs.AppendFormat("'{0}',", id.ToString());
			}

			var sb = new StringBuilder();
			// All listed rows of the current school are soft-deleted by one statement, so they
			// change together whether or not a transaction is supplied.
			sb.Append("update [TS46_02_FollowRecord] set [LastUpdateDateTime]=getdate()," +
				"[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + sbIDs.ToString().Substring(0, sbIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

			var pars = new[]{
							new SqlParameter{ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar,Size=50, Value = base.CurrentUserInfo.PersonID},
							new SqlParameter{ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar,Size=50, Value = base.CurrentUserInfo.SchoolID}
							};


			if (pTran != null)
			{
				base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), pars);
			}
			else
			{
				base.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), pars);
			}
		}


		void ICRUDable<TS46_02_FollowRecordInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
			// Cast<Guid?> unboxes each element while ToArray runs, so an element that is neither a
			// Guid nor null throws InvalidCastException before any delete. A null pIDs array
			// throws ArgumentNullException from Cast.
			var ids = pIDs.Cast<Guid?>().ToArray();

			this.Delete(ids, pTran);
			
		}



		void ICRUDable<TS46_02_FollowRecordInfo>.Delete(object[] pIDs)
		{
			var ids = pIDs.Cast<Guid?>().ToArray();

			this.Delete(ids, (IDbTransaction)null);

		}

		#endregion



		#region IQueryable<TS46_02_FollowRecordInfo> 成员

		/// <remarks>
		/// 根据查询条件和排序方式对获取相应数据结果集。
		/// </remarks>
		public TS46_02_FollowRecordInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			var strSql = new StringBuilder();
			// Soft-deleted rows and rows of other schools are always excluded. The condition and
			// order text from SQLUtil is appended after this base filter.
			strSql.AppendFormat("select * from [TS46_02_FollowRecord] where [IsDelete]=0 and [SchoolID]='{0}' ", base.CurrentUserInfo.SchoolID);

			strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

			var list = new List<TS46_02_FollowRecordInfo>();


			using (SqlDataReader reader = base.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (reader.Read())
				{
					TS46_02_FollowRecordInfo instance;
					Load(reader, out instance);
					list.Add(instance);
				}
			}

			return list.ToArray();
		}


		/// <remarks>
		/// 根据传入的非分页查询条件查询分页数据。
		/// </remarks>
		public PagedQueryResult<TS46_02_FollowRecordInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{

			// Three builders are filled in parallel: sbQuery holds the inner select body, sbCount
			// holds a count statement with the same filters, and sbOrder holds the ORDER BY list
			// used by row_number.
			var sbQuery = new StringBuilder();
			var sbOrder = new StringBuilder();
			var sbCount = new StringBuilder();


			//构造查询语句
			sbQuery.AppendFormat(" * from [TS46_02_FollowRecord]  where [IsDelete]=0 and [SchoolID]='{0}'  ", base.CurrentUserInfo.SchoolID);

			//构造计数语句
			sbCount.AppendFormat("select count(1) from [TS46_02_FollowRecord]  where [IsDelete]=0 and [SchoolID]='{0}'  ", base.CurrentUserInfo.SchoolID);


			// Every condition is appended to both the page query and the count query, so RowCount
			// reflects the same rows that paging draws from. A null array adds no filters.
			if (pWhereConditions != null)
			{
				foreach (var con in pWhereConditions)
				{
					sbQuery.AppendFormat(" and {0}", con.GetExpression());
					sbCount.AppendFormat(" and {0}", con.GetExpression());
				}
			}

			if (pOrderBys != null && pOrderBys.Length > 0)
			{
				foreach (var ord in pOrderBys)
				{
					// Each sort key renders as "[Field] asc" or "[Field] desc" with a trailing
					// comma, which the Remove below drops. Any direction other than Asc is treated
					// as desc.
					sbOrder.AppendFormat("[{0}] {1},", ord.FieldName, ord.Direction == OrderByDirections.Asc ? "asc" : "desc");
				}

				sbOrder.Remove(sbOrder.Length - 1, 1);
			
			}
			else
			{
		    	// Without sort keys the rows are numbered by TID descending, so row_number always
		    	// has an ORDER BY.
		    	sbOrder.AppendFormat("[TID] desc");
			}

			// The body is wrapped so that each row gets a ___rn number in the chosen order, and
			// the outer filter then keeps a single page.
			sbQuery.Insert(0, "select * from (select row_number() over(order by " + sbOrder.ToString() + ") as ___rn,");
			// pCurrentPageIndex is zero-based. With pPageSize 10 and index 2 the bounds are ___rn
			// > 20 and ___rn <= 30, i.e. rows 21 to 30, while index 0 gives rows 1 to 10.
			sbQuery.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

			var result = new PagedQueryResult<TS46_02_FollowRecordInfo>();
			var list = new List<TS46_02_FollowRecordInfo>();
			
			using (SqlDataReader reader = base.SQLHelper.ExecuteReader(sbQuery.ToString()))
			{
				while (reader.Read())
				{
					TS46_02_FollowRecordInfo instance;
					Load(reader, out instance);
					list.Add(instance);
				}
			}

			result.Entities = list.ToArray();



			// The count is a second statement that counts all matching rows across every page, not
			// just the entities of the current page.
			int iCount = Convert.ToInt32(base.SQLHelper.ExecuteScalar(sbCount.ToString()));
			result.RowCount = iCount;
			int mod;
			// PageCount rounds up: 25 rows at 10 per page give 2 with remainder 5, so 3 pages,
			// while 20 rows give exactly 2. A pPageSize of 0 throws DivideByZeroException here,
			// after the page query has already run.
			result.PageCount = Math.DivRem(iCount, pPageSize, out mod);

			if (mod > 0)
				result.PageCount++;

			return result;
		}

		#endregion


		/// <remarks>
		/// 根据传入的实体实例属性构造 sql 查询语句，取得符合
		/// 实体实例属性特定值的结果集。当需要根据当前实体的
		/// 属性值进行过滤的时候推荐使用此方法。实例属性的取值
		/// 对应的数据库表字段取决于 EntityMapping 特性的配置。
		/// </remarks>
		public TS46_02_FollowRecordInfo[] QueryByEntity(TS46_02_FollowRecordInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			// The sample entity's non-null properties become equality conditions, which Query
			// combines with its own IsDelete and school filter.
			var list = GetWhereConditionByEntity(pQueryEntity);
			return this.Query(list, pOrderBys);
		}


		/// <remarks>
		/// 根据传入的实体实例属性构造 sql 分页查询语句，
		/// 取得符合实体实例属性特定值的结果集。当需要根据
		/// 当前实体的属性值进行过滤的时候推荐使用此方法。
		/// 实例属性的取值对应的数据库表字段取决于 EntityMapping
		/// 特性的配置。
		/// </remarks>
		public PagedQueryResult<TS46_02_FollowRecordInfo> PagedQueryByEntity(TS46_02_FollowRecordInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			var list = GetWhereConditionByEntity(pQueryEntity);
			return this.PagedQuery(list, pOrderBys, pPageSize, pCurrentPageIndex);
		}



		/// <remarks>
		/// 根据当前实体实例属性值构造查询参数。
		/// 目前的规则是：基类数值型属性如果不等于 null，
		/// 字符型属性如果不等于 null 且不等于 string.Empty，
		/// 这些属性将被用来构造进行数据库查询的 where 条件。
		/// </remarks>
		public static IWhereCondition[] GetWhereConditionByEntity(TS46_02_FollowRecordInfo pQueryEntity)
		{
			// Only null is tested, so an empty-string property still produces a condition that
			// matches an empty column value. A null pQueryEntity throws NullReferenceException at
			// the first property access.
			var list = new List<EqualsCondition>();

			// SchoolID and IsDelete are never turned into conditions, so setting them on the
			// sample entity has no effect. The query methods add their own filters on those
			// columns.
			if (pQueryEntity.TID != null)
			{
				list.Add(new EqualsCondition { FieldName = "TID", Value = pQueryEntity.TID });
			}
			if (pQueryEntity.CreateDateTime != null)
			{
				list.Add(new EqualsCondition { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			if (pQueryEntity.CreatePersonID != null)
			{
				list.Add(new EqualsCondition { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			if (pQueryEntity.LastUpdateDateTime != null)
			{
				list.Add(new EqualsCondition { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			if (pQueryEntity.LastUpdatePersonID != null)
			{
				list.Add(new EqualsCondition { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			if (pQueryEntity.ConsultID != null)
			{
				list.Add(new EqualsCondition { FieldName = "ConsultID", Value = pQueryEntity.ConsultID });
			}
			if (pQueryEntity.Content != null)
			{
				list.Add(new EqualsCondition { FieldName = "Content", Value = pQueryEntity.Content });
			}
			if (pQueryEntity.NextConsultDate != null)
			{
				list.Add(new EqualsCondition { FieldName = "NextConsultDate", Value = pQueryEntity.NextConsultDate });
			}

			return list.ToArray();
		}

		#region 私有辅助方法
		/// <summary>
		/// Builds a fresh entity for each row, so callers get independent instances. The reader
		/// must already be positioned on a row by Read().
		/// </summary>
		public static void Load(IDataReader pReader,out TS46_02_FollowRecordInfo pInstance)
		{
			pInstance = new TS46_02_FollowRecordInfo();
			// The persistence handle is attached and its Load is called before any column is
			// copied onto the instance.
			pInstance.PersistenceHandle = new PersistenceHandle(pInstance);
			pInstance.PersistenceHandle.Load();
			
		     
		        
		        // Every column is read by name. A DBNull leaves the property at its default, and a
		        // result set missing any of these ten columns makes the name lookup throw. The
		        // casts need the stored types to match exactly; for example, IsDelete must come
		        // back as an int.
		        if (pReader["TID"] != DBNull.Value)
		        {
		        	pInstance.TID =(Guid?) pReader["TID"];
		        }
		           
		    
		        
		        if (pReader["SchoolID"] != DBNull.Value)
		        {
		        	pInstance.SchoolID =(System.String) pReader["SchoolID"];
		        }
		           
		    
		        
		        if (pReader["CreateDateTime"] != DBNull.Value)
		        {
		        	pInstance.CreateDateTime =(DateTime?) pReader["CreateDateTime"];
		        }
		           
		    
		        
		        if (pReader["CreatePersonID"] != DBNull.Value)
		        {
		        	pInstance.CreatePersonID =(System.String) pReader["CreatePersonID"];
		        }
		           
		    
		        
		        if (pReader["LastUpdateDateTime"] != DBNull.Value)
		        {
		        	pInstance.LastUpdateDateTime =(DateTime?) pReader["LastUpdateDateTime"];
		        }
		           
		    
		        
		        if (pReader["LastUpdatePersonID"] != DBNull.Value)
		        {
		        	pInstance.LastUpdatePersonID =(System.String) pReader["LastUpdatePersonID"];
		        }
		           
		    
		        
		        if (pReader["IsDelete"] != DBNull.Value)
		        {
		        	pInstance.IsDelete =(Int32?) pReader["IsDelete"];
		        }
		           
		    
		        
		        if (pReader["ConsultID"] != DBNull.Value)
		        {
		        	pInstance.ConsultID =(System.String) pReader["ConsultID"];
		        }
		           
		    
		        
		        if (pReader["Content"] != DBNull.Value)
		        {
		        	pInstance.Content =(System.String) pReader["Content"];
		        }
		           
		    
		        
		        if (pReader["NextConsultDate"] != DBNull.Value)
		        {
		        	pInstance.NextConsultDate =(DateTime?) pReader["NextConsultDate"];
		        }
		           

		}

		#endregion
	}
}
