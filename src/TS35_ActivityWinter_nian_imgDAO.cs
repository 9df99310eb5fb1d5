/*
 * Reads and writes rows of the TS35_ActivityWinter_nian_img table for one school: each query is
 * filtered by CurrentUserInfo.SchoolID, and every write stamps that school and the current
 * PersonID onto the row. Creates and updates go through parameterized SQL, while reads build SQL
 * text and turn each result row into an entity through the static Load method. Deletes are
 * logical: they set IsDelete to 1 and never remove a row. Most write methods come in a pair, where
 * the short overload passes a null transaction and the long one either runs on the given
 * SqlTransaction or runs on its own. The explicit interface members cast their object arguments to
 * Guid? and forward to the typed overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
	/// <summary>
	/// 数据访问类:TS35_ActivityWinter_nian_imgDAO
	/// </summary>
	public class TS35_ActivityWinter_nian_imgDAO:DALMERO.DAL.Base.BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS35_ActivityWinter_nian_imgInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS35_ActivityWinter_nian_imgInfo>
	{
		#region [ Constructor ]
		/// <summary>
		/// The user info goes to the base class; the CurrentUserInfo that every method reads for
		/// SchoolID and PersonID comes from there.
		/// </summary>
		public TS35_ActivityWinter_nian_imgDAO(WSUserInfo pUserInfo) : base(pUserInfo)
		{
		}
		#endregion

		#region ICRUDable 成员

		#region [ Default interface ]
		/// <summary>
		///
		/// </summary>
		/// <param name="pEntity">实体类</param>
		public void Create(TS35_ActivityWinter_nian_imgInfo pEntity)
		{
			// A null transaction makes the overload below run the insert on its own rather than
			// inside a caller's transaction.
			Create(pEntity, null);
		}
		/// <summary>
		///
		/// </summary>
		/// <param name="pEntity">实体类</param>
		/// <param name="pTran">事务处理</param>
		public void Create(TS35_ActivityWinter_nian_imgInfo pEntity, IDbTransaction pTran)
		{
			// The check comes before the audit fields are stamped, so a null entity fails before
			// any SQL is built.
			if (pEntity==null)
			{
				throw new ArgumentNullException("pEntity");
			}
			// The caller's SchoolID and audit values are overwritten, so a new row always belongs
			// to the current user's school and starts as not deleted (IsDelete 0). TID is not
			// generated here; it is inserted just as the entity holds it.
			pEntity.SchoolID=CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime=DateTime.Now;
			pEntity.CreatePersonID=CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime=DateTime.Now;
			pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
			pEntity.IsDelete=0;
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [TS35_ActivityWinter_nian_img](");
			strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ImgID],[ICount],[PersonID])");
			strSql.Append(" values (");
			strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ImgID,@ICount,@PersonID);");
			// Parameter order matches the arParms indexes used below, and the sizes match the
			// column types listed in the insert.
			SqlParameter[] arParms=new SqlParameter[]{
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
				new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete",SqlDbType.Int,4),
				new SqlParameter("@ImgID",SqlDbType.VarChar,50),
				new SqlParameter("@ICount",SqlDbType.Int,4),
				new SqlParameter("@PersonID",SqlDbType.VarChar,50)				};
			arParms[0].Value = pEntity.TID;
			arParms[1].Value = pEntity.SchoolID;
			arParms[2].Value = pEntity.CreateDateTime;
			arParms[3].Value = pEntity.CreatePersonID;
			arParms[4].Value = pEntity.LastUpdateDateTime;
			arParms[5].Value = pEntity.LastUpdatePersonID;
			arParms[6].Value = pEntity.IsDelete;
			arParms[7].Value = pEntity.ImgID;
			arParms[8].Value = pEntity.ICount;
			arParms[9].Value = pEntity.PersonID;
			// With a transaction the insert joins the caller's unit of work; the cast means the
			// transaction must be a SqlTransaction.
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,strSql.ToString(),arParms);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),arParms);
			}
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="pID">唯一标识</param>
		public TS35_ActivityWinter_nian_imgInfo GetByID(Guid? pID)
		{
			// A missing id returns null without a database call, the same result as an id with no
			// live row.
			if (!pID.HasValue)
			{
				return null;
			}
			string id=pID.ToString();
			StringBuilder strSql=new StringBuilder();
			// Only rows that are not logically deleted and that belong to the current school can
			// be found. A deleted or foreign row therefore reads as null.
			strSql.AppendFormat("select * from [TS35_ActivityWinter_nian_img] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",id,CurrentUserInfo.SchoolID);
			TS35_ActivityWinter_nian_imgInfo instance=null;
			using (SqlDataReader dr=SQLHelper.ExecuteReader(strSql.ToString()))
			{
				// At most one row is loaded; the break stops after the first, so the result is
				// null when no row matches.
				while (dr.Read())
				{
					Load(dr, out instance);
					break;
				}
			}
			return instance;
		}

		TS35_ActivityWinter_nian_imgInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS35_ActivityWinter_nian_imgInfo>.GetByID(object pID)
		{
			// The object must be a boxed Guid or null. A null gives a null Guid? and so a null
			// result, and a value of any other type throws InvalidCastException.
			Guid? tPID=(Guid?)pID;
			return GetByID(tPID);
		}
		/// <summary>
		/// 查询所有记录
		/// </summary>
		/// <param name="pIncludeDeleted">是否包含已逻辑删除的记录</param>
		/// <returns></returns>
		public TS35_ActivityWinter_nian_imgInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder strSql=new StringBuilder();
			// With pIncludeDeleted the IsDelete filter is replaced by 1=1, so deleted rows come
			// back too, but the school filter stays in both branches.
			if ( pIncludeDeleted )
			{
				strSql.AppendFormat("select * from [TS35_ActivityWinter_nian_img] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
			}
			else
			{
				strSql.AppendFormat("select * from [TS35_ActivityWinter_nian_img] where IsDelete=0  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
			}
			List<TS35_ActivityWinter_nian_imgInfo> list_instance=new List<TS35_ActivityWinter_nian_imgInfo>();
			using (SqlDataReader reader=SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (reader.Read())
				{
					TS35_ActivityWinter_nian_imgInfo instance;
					Load(reader,out instance);
					list_instance.Add(instance);
				}
			}
			// An empty table gives an empty array, never null.
			return list_instance.ToArray();
		}

		/// <summary>
		/// 查询所有记录,不包含已逻辑删除的记录
		/// </summary>
		/// <returns>符合条件的记录</returns>
		public TS35_ActivityWinter_nian_imgInfo[] GetAll()
		{
			return GetAll(false);
		}

		/// <summary>
		///
		/// </summary>
        /// <param name="pEntity">实体类</param>
        /// <param name="pTran">事务处理</param>
		public void Update(TS35_ActivityWinter_nian_imgInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity==null)
			{
				throw new ArgumentNullException("pEntity");
			}
			// SchoolID is forced to the current school, so the where clause below cannot touch a
			// row from another school even if the entity carries a different SchoolID.
			pEntity.SchoolID=CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime=DateTime.Now;
			pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [TS35_ActivityWinter_nian_img] set ");
			// Every listed column is written, nulls included; CreateDateTime, CreatePersonID and
			// IsDelete are left out, so an update neither changes the creation stamp nor deletes
			// or restores a row.
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ImgID]=@ImgID,[ICount]=@ICount,[PersonID]=@PersonID");
			// The where clause does not test IsDelete, so a logically deleted row can still be
			// updated.
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] arParms=new SqlParameter[]{
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@ImgID",SqlDbType.VarChar,50),
				new SqlParameter("@ICount",SqlDbType.Int,4),
				new SqlParameter("@PersonID",SqlDbType.VarChar,50),
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
			// The indexes follow the array order above: the set columns first, then TID and
			// SchoolID for the where clause.
			arParms[0].Value = pEntity.LastUpdateDateTime;
			arParms[1].Value = pEntity.LastUpdatePersonID;
			arParms[2].Value = pEntity.ImgID;
			arParms[3].Value = pEntity.ICount;
			arParms[4].Value = pEntity.PersonID;
			arParms[5].Value = pEntity.TID;
			arParms[6].Value = pEntity.SchoolID;
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,strSql.ToString(),arParms);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),arParms);
			}
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="pEntity">实体类</param>
		public void Update(TS35_ActivityWinter_nian_imgInfo pEntity)
		{
			Update(pEntity,null);
		}

		/// <summary>
		///
		/// </summary>
        /// <param name="pEntity">实体类</param>
        /// <param name="pTran">事务处理</param>
		public void UpdateNotNull(TS35_ActivityWinter_nian_imgInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity==null)
			{
				throw new ArgumentNullException("pEntity");
			}
			pEntity.SchoolID=CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime=DateTime.Now;
			pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
			// isExec records whether any set clause was added; each branch below adds one column
			// and its parameter only when the entity value is not null.
			bool isExec=false;
			List<SqlParameter> arParams = new List<SqlParameter>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [TS35_ActivityWinter_nian_img] set ");
			// A null value is left out of the set list rather than written as NULL, which is what
			// separates this method from Update.
			if (pEntity.LastUpdateDateTime!=null)
			{
				strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter parameter=new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
				parameter.Value = pEntity.LastUpdateDateTime;
				arParams.Add(parameter);
				isExec=true;
			}
			if (pEntity.LastUpdatePersonID!=null)
			{
				strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter parameter=new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
				parameter.Value = pEntity.LastUpdatePersonID;
				arParams.Add(parameter);
				isExec=true;
			}
			// For example, an entity with only ImgID set yields "set
			// [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ImgID]=@ImgID,"
			// before the trailing comma is trimmed.
			if (pEntity.ImgID!=null)
			{
				strSql.Append("[ImgID]=@ImgID,");
				SqlParameter parameter=new SqlParameter("@ImgID",SqlDbType.VarChar,50);
				parameter.Value = pEntity.ImgID;
				arParams.Add(parameter);
				isExec=true;
			}
			if (pEntity.ICount!=null)
			{
				strSql.Append("[ICount]=@ICount,");
				SqlParameter parameter=new SqlParameter("@ICount",SqlDbType.Int,4);
				parameter.Value = pEntity.ICount;
				arParams.Add(parameter);
				isExec=true;
			}
			if (pEntity.PersonID!=null)
			{
				strSql.Append("[PersonID]=@PersonID,");
				SqlParameter parameter=new SqlParameter("@PersonID",SqlDbType.VarChar,50);
				parameter.Value = pEntity.PersonID;
				arParams.Add(parameter);
				isExec=true;
			}
			if (!isExec) return;
			// Every appended set clause ends with a comma, so the last character is dropped before
			// the where clause is added.
			strSql.Remove(strSql.Length-1, 1);
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter pSchoolID=new SqlParameter("@SchoolID",SqlDbType.VarChar,50);
			// A null SchoolID is sent as DBNull, so the comparison in the where clause then
			// matches no row.
			pSchoolID.Value=(object)CurrentUserInfo.SchoolID ?? DBNull.Value;
			arParams.Add(pSchoolID);
			// SqlClient binds parameters by name, so adding SchoolID before TID is harmless.
			SqlParameter pID=new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
			pID.Value=pEntity.TID;
			arParams.Add(pID);
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,strSql.ToString(),arParams.ToArray());
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),arParams.ToArray());
			}
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="pEntity">实体类</param>
		public void UpdateNotNull(TS35_ActivityWinter_nian_imgInfo pEntity)
		{
			UpdateNotNull(pEntity,null);
		}
		/// <summary>
		///
		/// </summary>
		/// <param name="pEntity">实体类</param>
		public void Delete(TS35_ActivityWinter_nian_imgInfo pEntity)
		{
			Delete(pEntity,null);
		}
		/// <summary>
		///
		/// </summary>
		/// <param name="pEntity">实体类</param>
		/// <param name="pTran">事务处理</param>
		public void Delete(TS35_ActivityWinter_nian_imgInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity==null)
			{
				throw new ArgumentNullException("pEntity");
			}
			// The entity overload needs an id; unlike the Guid? overload, which quietly does
			// nothing for a null id, it throws here.
			if (!pEntity.TID.HasValue)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			Delete(pEntity.TID, pTran);
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="pID">唯一标识</param>
		/// <param name="pTran">事务处理</param>
		public void Delete(Guid? pID, IDbTransaction pTran)
		{
			// A null id is a no-op, so no row is touched and no error is raised.
			if (!pID.HasValue) return;
			StringBuilder strSql=new StringBuilder();
			// The timestamp comes from the database clock via getdate(), not from DateTime.Now as
			// in Create and Update. IsDelete=1 hides the row from GetByID, GetAll(false), Query
			// and PagedQuery.
			strSql.AppendFormat("update [TS35_ActivityWinter_nian_img] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] arParms =new SqlParameter[]{
				new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
				new SqlParameter(){ParameterName="@TID",SqlDbType =SqlDbType.UniqueIdentifier,Size=16,Value=pID}
			};
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,strSql.ToString(),arParms);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),arParms);
			}
		}

		void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS35_ActivityWinter_nian_imgInfo>.Delete(object pID, IDbTransaction pTran)
		{
			// Same cast rule as the interface GetByID: a boxed Guid or null works, and any other
			// type throws InvalidCastException.
			Guid? tPID=(Guid?)pID;
			Delete(tPID, pTran);
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="pEntities">实体类</param>
		/// <param name="pTran">事务处理</param>
		public void Delete(TS35_ActivityWinter_nian_imgInfo[] pEntities, IDbTransaction pTran)
		{
			// The whole array is checked before any SQL runs, so one null element throws and
			// nothing is deleted. A null array throws when its Length is read.
			Guid?[] arISD =new Guid?[pEntities.Length];
			for (int i = 0; i < pEntities.Length; i++)
			{
				if (pEntities[i]==null)
				{
					throw new ArgumentNullException("pEntity");
				}
				arISD[i]=pEntities[i].TID;
			}
			Delete(arISD, pTran);
		}

	    /// <summary>
		///
		/// </summary>
		/// <param name="pEntities">实体类</param>
		public void Delete(TS35_ActivityWinter_nian_imgInfo[] pEntities)
		{
			Delete(pEntities,null);
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="pIDs">唯一标识</param>
		public void Delete(Guid?[] pIDs)
		{
			Delete(pIDs,null);
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="pIDs">唯一标识</param>
		/// <param name="pTran">事务处理</param>
		public void Delete(Guid?[] pIDs, IDbTransaction pTran)
		{
			// A null or empty array returns early, which also keeps the trim below from cutting an
			// empty string.
			if (pIDs==null||pIDs.Length==0)
			{
				return;
			}
			StringBuilder id=new StringBuilder();
			foreach(Guid? sid in pIDs)
			{
				// Each id is quoted and followed by a comma; for two ids the text becomes
				// "'id1','id2',", and the Substring below drops the last comma to leave
				// "'id1','id2'".
				id.AppendFormat("'{0}',",sid.ToString());
			}
			StringBuilder strSql=new StringBuilder();
			// All the ids are soft-deleted in one statement, still limited to the current school;
			// ids from other schools are silently skipped.
			strSql.Append("update [TS35_ActivityWinter_nian_img] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 "+
						  " where [TID] in ("+id.ToString().Substring(0,id.ToString().Length-1)+") and [SchoolID]=@SchoolID;");
			SqlParameter[] arParms =new SqlParameter[]{
				new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}};
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,strSql.ToString(),arParms);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),arParms);
			}
		}

		void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS35_ActivityWinter_nian_imgInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
			// Cast<Guid?> unboxes each element, so every item must be a boxed Guid or null or the
			// call throws InvalidCastException.
			Guid?[] array = pIDs.Cast<Guid?>().ToArray();
			Delete(array, pTran);
		}

		void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS35_ActivityWinter_nian_imgInfo>.Delete(object[] pIDs)
		{
			Guid?[] array = pIDs.Cast<Guid?>().ToArray();
			Delete(array);
		}
		#endregion

		#endregion


		#region IQueryable 成员

		#region [ Default interface ]

		/// <summary>
		/// 查询数据
		/// </summary>
		/// <param name="pWhereConditions">查询条件</param>
		/// <param name="pOrderBys">排序条件</param>
		/// <returns></returns>
		public TS35_ActivityWinter_nian_imgInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder strSql=new StringBuilder();
			// The live-row and school filters are fixed; the caller's conditions and ordering are
			// appended after them.
			strSql.AppendFormat("select * from [TS35_ActivityWinter_nian_img] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
			// The text returned for the caller's conditions is appended straight after the fixed
			// filter, so it has to fit there.
			strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			List<TS35_ActivityWinter_nian_imgInfo> list_instance=new List<TS35_ActivityWinter_nian_imgInfo>();
			using (SqlDataReader reader=SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (reader.Read())
				{
					TS35_ActivityWinter_nian_imgInfo instance;
					Load(reader,out instance);
					list_instance.Add(instance);
				}
			}
			return list_instance.ToArray();
		}
		/// <summary>
		/// 分页查询数据
		/// </summary>
		/// <param name="pWhereConditions">查询条件</param>
		/// <param name="pOrderBys">排序条件</param>
		/// <param name="pPageSize">每页记录数</param>
		/// <param name="pCurrentPageIndex">当前页索引号从 0 开始</param>
		/// <returns></returns>
		public PagedQueryResult<TS35_ActivityWinter_nian_imgInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			StringBuilder strSql=new StringBuilder();
			StringBuilder strOrderBy=new StringBuilder();
			StringBuilder strSqlCount=new StringBuilder();
			// The select keyword is left off on purpose: the row_number prefix inserted below
			// supplies it and becomes the first column.
			strSql.AppendFormat(" * from [TS35_ActivityWinter_nian_img]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
			// The count query gets the same filters but no ordering or paging, so RowCount counts
			// all matching rows, not just those on one page.
			strSqlCount.AppendFormat("select count(1) from [TS35_ActivityWinter_nian_img]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
			if (pWhereConditions != null)
			{
				foreach(IWhereCondition condition in pWhereConditions)
				{
					// Each condition is joined with "and", so every condition must hold; a null
					// array adds no filter.
					strSql.AppendFormat(" and {0}", condition.GetExpression());
					strSqlCount.AppendFormat(" and {0}", condition.GetExpression());
				}
			}
			if (pOrderBys!=null && pOrderBys.Length>0)
			{
				foreach(OrderBy item in pOrderBys)
				{
					 // Each field name is wrapped in brackets with any "]" doubled, and the
					 // direction becomes asc or desc. The trailing comma is removed after the
					 // loop.
					 strOrderBy.AppendFormat("[{0}] {1},", (item.FieldName ?? string.Empty).Replace("]", "]]"), (item.Direction == OrderByDirections.Asc ? "asc" : "desc"));
				}
				strOrderBy.Remove(strOrderBy.Length - 1, 1);
			}
			else
			{
				// Without an ordering, rows are numbered by TID descending, so the pages still
				// follow a fixed order.
				strOrderBy.AppendFormat("[TID] desc");
			}
			// The filtered select becomes a subquery with a ___rn row number. For example, "select
			// * from (select row_number() over(order by [TID] desc) as ___rn, * from [...] where
			// ...) as a".
			strSql.Insert(0, "select * from (select row_number() over(order by " + strOrderBy.ToString() + ") as ___rn,");
			// The page index starts at 0. With pPageSize 10 and pCurrentPageIndex 2 the bounds are
			// ___rn > 20 and ___rn <= 30, which gives rows 21 to 30 in row-number order.
			strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn",pPageSize*pCurrentPageIndex,pPageSize*(pCurrentPageIndex+1));
			PagedQueryResult<TS35_ActivityWinter_nian_imgInfo> pqr=new PagedQueryResult<TS35_ActivityWinter_nian_imgInfo>();
			List<TS35_ActivityWinter_nian_imgInfo> list_instance=new List<TS35_ActivityWinter_nian_imgInfo>();
			using (SqlDataReader reader=SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (reader.Read())
				{
					TS35_ActivityWinter_nian_imgInfo instance;
					Load(reader,out instance);
					list_instance.Add(instance);
				}
			}
			pqr.Entities=list_instance.ToArray();
			// The count runs as a second, separate query after the page has been read.
			int rowCount=Convert.ToInt32(SQLHelper.ExecuteScalar(strSqlCount.ToString()));
			pqr.RowCount=rowCount;
			int pcount=0;
			// PageCount rounds up. With rowCount 25 and pPageSize 10, DivRem gives 2 with
			// remainder 5, so PageCount becomes 3; with rowCount 0 it stays 0. pPageSize has to be
			// positive, because a zero divisor throws DivideByZeroException.
			pqr.PageCount=Math.DivRem(rowCount,pPageSize,out pcount);
			if (pcount>0)
			{
				pqr.PageCount+=1;
			}
			return pqr;
		}

		/// <summary>
		/// 通过特定的实体类进行查询,实体类的ID不要赋值,如果想通过ID查询,请使用GetByID函数
		/// </summary>
		/// <param name="pQueryEntity">查询条件实体类</param>
		/// <param name="pOrderBys">如果排序条件</param>
		/// <returns></returns>
		public TS35_ActivityWinter_nian_imgInfo[] QueryByEntity(TS35_ActivityWinter_nian_imgInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			// The entity's non-null fields become equality conditions, and Query then adds the
			// school and live-row filters.
			IWhereCondition[] tWhereConditions = GetWhereConditionByEntity(pQueryEntity);
			return Query(tWhereConditions, pOrderBys);
		}
		/// <summary>
		/// 通过特定的实体类进行查询,实体类的ID不要赋值,如果想通过ID查询,请使用GetByID函数
		/// </summary>
        /// <param name="pQueryEntity">查询条件实体类</param>
		/// <param name="pOrderBys">如果排序条件</param>
		/// <param name="pPageSize">每页记录数</param>
		/// <param name="pCurrentPageIndex">当前页索引号从 0 开始</param>
		/// <returns></returns>
		public PagedQueryResult<TS35_ActivityWinter_nian_imgInfo> PagedQueryByEntity(TS35_ActivityWinter_nian_imgInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			IWhereCondition[] tWhereConditions = GetWhereConditionByEntity(pQueryEntity);
			return PagedQuery(tWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		/// <summary>
		/// 根据Entity提供的信息生成查询条件
		/// </summary>
		/// <param name="pQueryEntity"></param>
		/// <returns></returns>
		public static IWhereCondition[] GetWhereConditionByEntity(TS35_ActivityWinter_nian_imgInfo pQueryEntity)
		{
			// pQueryEntity must not be null, because the first property read would throw
			// NullReferenceException.
			List<EqualsCondition> tList = new List<EqualsCondition>();
			// Only non-null properties become conditions, so an entity with every field null
			// produces an empty array and matches all live rows of the school. SchoolID and
			// IsDelete are never turned into conditions; the queries already filter on them.
			if (pQueryEntity.TID!=null)
			{
				tList.Add(new EqualsCondition()
				{
					FieldName = "TID",
					Value = pQueryEntity.TID
				});
			}
			if (pQueryEntity.CreateDateTime!=null)
			{
				tList.Add(new EqualsCondition()
				{
					FieldName = "CreateDateTime",
					Value = pQueryEntity.CreateDateTime
				});
			}
			if (pQueryEntity.CreatePersonID!=null)
			{
				tList.Add(new EqualsCondition()
				{
					FieldName = "CreatePersonID",
					Value = pQueryEntity.CreatePersonID
				});
			}
			if (pQueryEntity.LastUpdateDateTime!=null)
			{
				tList.Add(new EqualsCondition()
				{
					FieldName = "LastUpdateDateTime",
					Value = pQueryEntity.LastUpdateDateTime
				});
			}
			if (pQueryEntity.LastUpdatePersonID!=null)
			{
				tList.Add(new EqualsCondition()
				{
					FieldName = "LastUpdatePersonID",
					Value = pQueryEntity.LastUpdatePersonID
				});
			}
			if (pQueryEntity.ImgID!=null)
			{
				tList.Add(new EqualsCondition()
				{
					FieldName = "ImgID",
					Value = pQueryEntity.ImgID
				});
			}
			if (pQueryEntity.ICount!=null)
			{
				tList.Add(new EqualsCondition()
				{
					FieldName = "ICount",
					Value = pQueryEntity.ICount
				});
			}
			if (pQueryEntity.PersonID!=null)
			{
				tList.Add(new EqualsCondition()
				{
					FieldName = "PersonID",
					Value = pQueryEntity.PersonID
				});
			}
			return tList.ToArray();
		}
		#endregion
		#endregion

		#region [ private method ]

		#region [ private General Method]
		/// <summary>
		/// Builds a new entity from the reader's current row, so the caller must already have
		/// called Read. Each column is read by name, which requires every listed column to be in
		/// the result; select * supplies them, and the ___rn column in paged results is ignored.
		/// </summary>
		public static void Load(IDataReader pReader,out TS35_ActivityWinter_nian_imgInfo pInstance)
		{
			pInstance= new TS35_ActivityWinter_nian_imgInfo();
			// Each loaded entity gets its own new PersistenceHandle, and Load is called on it
			// before the fields are filled.
			pInstance.PersistenceHandle=new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
			pInstance.PersistenceHandle.Load();
			// A database NULL leaves the property at its default instead of being cast, since
			// casting DBNull to Guid? or a string would throw.
			if (pReader["TID"]!=DBNull.Value)
			{
				// The direct casts require the column types to match: uniqueidentifier for TID,
				// datetime for the date columns, int for IsDelete and ICount, and a string type
				// for the rest.
				pInstance.TID=(Guid?)pReader["TID"];
			}
			if (pReader["SchoolID"]!=DBNull.Value)
			{
				pInstance.SchoolID=(string)pReader["SchoolID"];
			}
			if (pReader["CreateDateTime"]!=DBNull.Value)
			{
				pInstance.CreateDateTime=(DateTime?)pReader["CreateDateTime"];
			}
			if (pReader["CreatePersonID"]!=DBNull.Value)
			{
				pInstance.CreatePersonID=(string)pReader["CreatePersonID"];
			}
			if (pReader["LastUpdateDateTime"]!=DBNull.Value)
			{
				pInstance.LastUpdateDateTime=(DateTime?)pReader["LastUpdateDateTime"];
			}
			if (pReader["LastUpdatePersonID"]!=DBNull.Value)
			{
				pInstance.LastUpdatePersonID=(string)pReader["LastUpdatePersonID"];
			}
			if (pReader["IsDelete"]!=DBNull.Value)
			{
				pInstance.IsDelete=(int?)pReader["IsDelete"];
			}
			if (pReader["ImgID"]!=DBNull.Value)
			{
				pInstance.ImgID=(string)pReader["ImgID"];
			}
			if (pReader["ICount"]!=DBNull.Value)
			{
				pInstance.ICount=(int?)pReader["ICount"];
			}
			if (pReader["PersonID"]!=DBNull.Value)
			{
				pInstance.PersonID=(string)pReader["PersonID"];
			}
		}
		#endregion
		#endregion
	}
}
