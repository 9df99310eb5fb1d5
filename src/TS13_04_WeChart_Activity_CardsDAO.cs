/*
 * Reads and writes rows of the TS13_04_WeChart_Activity_Cards table for the school of the user
 * passed to the constructor, and every statement here either filters on or stamps the SchoolID
 * taken from CurrentUserInfo. Create, Update and UpdateNotNull fill audit columns on the entity
 * before building parameterised SQL, while every Delete overload only sets IsDelete to 1 and
 * leaves the row in place. GetByID, GetAll, Query and PagedQuery turn each result row into an
 * entity through the static Load. QueryByEntity and PagedQueryByEntity first turn a sample entity
 * into equality conditions through GetWhereConditionByEntity. Each write takes an optional
 * transaction: when one is given it is cast to SqlTransaction, otherwise SQLHelper runs the
 * command without one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Entity;
using DALMERO.Utility;
using System.Text;
using DALMERO.DAL.Base;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
namespace DALMERO.DAL
{
	/// <summary>
	/// Implements both the CRUD and the query interfaces for the card entity. The interface members
	/// that take Object keys cast them to Guid? and forward to the typed overloads, so passing
	/// anything other than a Guid or null fails with an InvalidCastException.
	/// </summary>
	public class TS13_04_WeChart_Activity_CardsDAO : BaseWSDAO,ICRUDable<TS13_04_WeChart_Activity_CardsInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS13_04_WeChart_Activity_CardsInfo>
	{
		/// <summary>
		/// The user info is handed to BaseWSDAO and read back as CurrentUserInfo; its SchoolID and
		/// PersonID feed every filter and audit stamp below.
		/// </summary>
		public TS13_04_WeChart_Activity_CardsDAO(WSUserInfo pUserInfo) 
			: base(pUserInfo)
		{
		}
		public void Create(TS13_04_WeChart_Activity_CardsInfo pEntity)
		{
			Create(pEntity, null);
		}
		/// <summary>
		/// Inserts one row. TID is written exactly as the caller set it, so the caller has to
		/// supply the key before calling.
		/// </summary>
		public void Create(TS13_04_WeChart_Activity_CardsInfo pEntity,IDbTransaction pTran)
		{
			if (null == pEntity)
			{
				throw new System.ArgumentNullException("pEntity");
			}
  			// These stamps overwrite whatever the caller put in the entity, so after the call the
  			// passed object holds the school, times and person that were stored, and a new row
  			// always starts with IsDelete 0.
  			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
 			pEntity.CreateDateTime = DateTime.Now;
 			pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
 			pEntity.LastUpdateDateTime = DateTime.Now;
 			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
 			pEntity.IsDelete= 0;
 
			StringBuilder sb = new StringBuilder();
			sb.Append("insert into [TS13_04_WeChart_Activity_Cards]");
			sb.Append("(");
			sb.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ActID],[FrontImgUrl],[Title],[sort],[IsLock],[Content]");
			sb.Append(") values (");
			sb.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ActID,@FrontImgUrl,@Title,@sort,@IsLock,@Content);");
			// The array order must match the index assignments below: index 0 is @TID and index 12
			// is @Content.
			SqlParameter[] parameters =
			{
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
				new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete",SqlDbType.Int,4),
				 new SqlParameter("@ActID",SqlDbType.VarChar,250),
				 new SqlParameter("@FrontImgUrl",SqlDbType.VarChar,1000),
				 new SqlParameter("@Title",SqlDbType.VarChar,1000),
				 new SqlParameter("@sort",SqlDbType.Int,4),
				 new SqlParameter("@IsLock",SqlDbType.VarChar,50),
				 new SqlParameter("@Content",SqlDbType.VarChar,1000)			};
				parameters[0].Value = pEntity.TID;
				parameters[1].Value = pEntity.SchoolID;
				parameters[2].Value = pEntity.CreateDateTime;
				parameters[3].Value = pEntity.CreatePersonID;
				parameters[4].Value = pEntity.LastUpdateDateTime;
				parameters[5].Value = pEntity.LastUpdatePersonID;
				parameters[6].Value = pEntity.IsDelete;
				parameters[7].Value = pEntity.ActID;
				parameters[8].Value = pEntity.FrontImgUrl;
				parameters[9].Value = pEntity.Title;
				parameters[10].Value = pEntity.sort;
				parameters[11].Value = pEntity.IsLock;
				parameters[12].Value = pEntity.Content;
				// A non-null transaction has to be a SqlTransaction, or the cast throws before
				// anything is written.
				if (pTran != null)
			    SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters);
			else
				SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
		}
		/// <summary>
		/// Returns null both for a null ID and when no live row of the current school has that key,
		/// so a row with IsDelete 1 counts as missing.
		/// </summary>
		public TS13_04_WeChart_Activity_CardsInfo GetByID(Guid? pID)
		{
			if(pID==null) return null;
			string id=pID.ToString();
			StringBuilder sb=new StringBuilder();
			// The key is compared as the text produced by Guid.ToString, and the school comes from
			// the current user, not from the caller.
			sb.AppendFormat("select * from [TS13_04_WeChart_Activity_Cards] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",id,CurrentUserInfo.SchoolID);
			TS13_04_WeChart_Activity_CardsInfo entity = null;
			using (var reder = SQLHelper.ExecuteReader(sb.ToString()))
			{
				// The loop exits after the first row, so only that row is loaded even if more than
				// one matched.
				while (reder.Read())
				{
					Load(reder, out entity);
					break;
				}
			}
			return entity;
		}
		TS13_04_WeChart_Activity_CardsInfo ICRUDable<TS13_04_WeChart_Activity_CardsInfo>.GetByID(Object pID)
		{
			return this.GetByID((Guid?)pID );
		}
		/// <summary>
		/// With pIncludeDeleted true, the 1=1 placeholder keeps the same shape as the IsDelete=0
		/// branch so the school filter can always follow with and. Both branches fill the {0} slot
		/// with an empty string, and rows come back in whatever order the database returns them.
		/// </summary>
		public TS13_04_WeChart_Activity_CardsInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder sb=new StringBuilder();
			if (pIncludeDeleted)
			{
				sb.AppendFormat("select * from [TS13_04_WeChart_Activity_Cards] where 1=1 {0} and SchoolID='{1}'", "", CurrentUserInfo.SchoolID);
			}
			else
			{
				sb.AppendFormat("select * from [TS13_04_WeChart_Activity_Cards] where IsDelete=0 {0} and SchoolID='{1}'", "", CurrentUserInfo.SchoolID);
			}
			List<TS13_04_WeChart_Activity_CardsInfo> result = new List<TS13_04_WeChart_Activity_CardsInfo>();
			using (var reader =SQLHelper.ExecuteReader(sb.ToString()))
			{
				while (reader.Read())
				{
					TS13_04_WeChart_Activity_CardsInfo entity;
					Load(reader, out entity);
					result.Add(entity);
				}
			}
			return result.ToArray();
		}
		/// <summary>
		/// The parameterless form returns only rows not marked deleted.
		/// </summary>
		public TS13_04_WeChart_Activity_CardsInfo[] GetAll()
		{
			return GetAll(false);		
		}
		/// <summary>
		/// Overwrites every editable column from ActID through Content with the entity's values,
		/// including properties the caller left unset. CreateDateTime, CreatePersonID and IsDelete
		/// are never touched here; UpdateNotNull changes only the properties that are set.
		/// </summary>
		public  void Update(TS13_04_WeChart_Activity_CardsInfo pEntity,IDbTransaction pTran)
		{
		if (null == pEntity)
		{
			throw new System.ArgumentNullException("pEntity");
		}
		 		// SchoolID is reset from the current user and reused in the WHERE clause, so a TID
		 		// belonging to another school matches no row and nothing changes.
		 		pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
		 		pEntity.LastUpdateDateTime = DateTime.Now;
		 		pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
		
			StringBuilder sb = new StringBuilder();
			sb.Append("update [TS13_04_WeChart_Activity_Cards] set ");
			sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ActID]=@ActID,[FrontImgUrl]=@FrontImgUrl,[Title]=@Title,[sort]=@sort,[IsLock]=@IsLock,[Content]=@Content");
			sb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
		
				 // The parameter order follows the SET clause and then the key columns, so indices
				 // 8 and 9 are @TID and @SchoolID.
				 SqlParameter[] parameters =
				 {
					new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
					 new SqlParameter("@ActID",SqlDbType.VarChar,250),
					 new SqlParameter("@FrontImgUrl",SqlDbType.VarChar,1000),
					 new SqlParameter("@Title",SqlDbType.VarChar,1000),
					 new SqlParameter("@sort",SqlDbType.Int,4),
					 new SqlParameter("@IsLock",SqlDbType.VarChar,50),
					 new SqlParameter("@Content",SqlDbType.VarChar,1000),
					new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID",SqlDbType.VarChar,50)				};

				parameters[0].Value = pEntity.LastUpdateDateTime;
				parameters[1].Value = pEntity.LastUpdatePersonID;
				parameters[2].Value = pEntity.ActID;
				parameters[3].Value = pEntity.FrontImgUrl;
				parameters[4].Value = pEntity.Title;
				parameters[5].Value = pEntity.sort;
				parameters[6].Value = pEntity.IsLock;
				parameters[7].Value = pEntity.Content;
				parameters[8].Value = pEntity.TID;
				parameters[9].Value = pEntity.SchoolID;				if (pTran != null)
			SQLHelper.ExecuteNonQuery((SqlTransaction )pTran, CommandType.Text, sb.ToString(), parameters);
			else
				SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
		}
		public  void Update(TS13_04_WeChart_Activity_CardsInfo pEntity)
		{
			this.Update(pEntity,null);
		}	
		/// <summary>
		/// Builds the SET list only from properties that are not null, appending each clause with a
		/// trailing comma together with a matching parameter, so a property left null keeps its
		/// stored value.
		/// </summary>
		public void UpdateNotNull(TS13_04_WeChart_Activity_CardsInfo pEntity, IDbTransaction pTran)
		{
			if (null == pEntity)
			{
				throw new System.ArgumentNullException("pEntity");
			}
  			// The two update stamps are filled before the null checks below, so they join the SET
  			// list like any property set by the caller.
  			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
  			pEntity.LastUpdateDateTime = DateTime.Now;
 			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

			bool someFieldHasValue = false;
			List<SqlParameter> parameters = new List<SqlParameter>();
			StringBuilder sb = new StringBuilder();
			sb.Append("update [TS13_04_WeChart_Activity_Cards] set ");

			if (pEntity.LastUpdateDateTime != null)
			{
				sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter p = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
				p.Value = pEntity.LastUpdateDateTime;
				parameters.Add(p);
				someFieldHasValue = true;
			}
			if (pEntity.LastUpdatePersonID != null)
			{
				sb.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter p = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				p.Value = pEntity.LastUpdatePersonID;
				parameters.Add(p);
				someFieldHasValue = true;
			}
			if (pEntity.ActID != null)
			{
                sb.Append("[ActID]=@ActID,");
                SqlParameter p = new SqlParameter("@ActID", SqlDbType.VarChar,250);
				p.Value = pEntity.ActID;
				parameters.Add(p);
				someFieldHasValue = true;
			}
			if (pEntity.FrontImgUrl != null)
			{
                sb.Append("[FrontImgUrl]=@FrontImgUrl,");
                SqlParameter p = new SqlParameter("@FrontImgUrl", SqlDbType.VarChar,1000);
				p.Value = pEntity.FrontImgUrl;
				parameters.Add(p);
				someFieldHasValue = true;
			}
			if (pEntity.Title != null)
			{
                sb.Append("[Title]=@Title,");
                SqlParameter p = new SqlParameter("@Title", SqlDbType.VarChar,1000);
				p.Value = pEntity.Title;
				parameters.Add(p);
				someFieldHasValue = true;
			}
			if (pEntity.sort != null)
			{
                sb.Append("[sort]=@sort,");
                SqlParameter p = new SqlParameter("@sort", SqlDbType.Int,4);
				p.Value = pEntity.sort;
				parameters.Add(p);
				someFieldHasValue = true;
			}
			if (pEntity.IsLock != null)
			{
                sb.Append("[IsLock]=@IsLock,");
                SqlParameter p = new SqlParameter("@IsLock", SqlDbType.VarChar,50);
				p.Value = pEntity.IsLock;
				parameters.Add(p);
				someFieldHasValue = true;
			}
			if (pEntity.Content != null)
			{
                sb.Append("[Content]=@Content,");
                SqlParameter p = new SqlParameter("@Content", SqlDbType.VarChar,1000);
				p.Value = pEntity.Content;
				parameters.Add(p);
				someFieldHasValue = true;
			}
			// Without any clause the statement would end at "set" with nothing after it, so the
			// method returns before touching the database.
			if (!someFieldHasValue)	//没有字段需要更新
			{
				return;
			}

			// Example: with only Title set besides the stamps, the text so far ends in
			// "[Title]=@Title," and this removal leaves "[Title]=@Title" before the WHERE clause
			// is added.
			sb.Remove(sb.Length - 1, 1);//去掉末尾的","
			sb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter p3 = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
			p3.Value = pEntity.TID;
			parameters.Add(p3);
			SqlParameter p4 = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
			// The school comes from the current user here, which is the same value just stamped on
			// the entity.
			p4.Value = this.CurrentUserInfo.SchoolID;
			parameters.Add(p4);
			if (pTran != null)
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters.ToArray());
			else
				SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters.ToArray());
		}

		public void UpdateNotNull(TS13_04_WeChart_Activity_CardsInfo pEntity)
		{
			this.UpdateNotNull(pEntity,null);
		}

		public void Delete(TS13_04_WeChart_Activity_CardsInfo pEntity)
		{
		this.Delete(pEntity,null);
		}
		/// <summary>
		/// 根据实体删除数据
		/// </summary>
		/// <param name="pEntity">待删除的实体，传入原实体否则报错</param>
		/// <param name="pTran">事务</param>
		public void Delete(TS13_04_WeChart_Activity_CardsInfo pEntity,IDbTransaction pTran)
		{
		if (null == pEntity)
		{
			throw new System.ArgumentNullException("pEntity");
		}
		// A null key is rejected here, while Delete by ID quietly ignores a null key.
		if (pEntity.TID == null)
		{
			throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
		} 
		this.Delete(pEntity.TID,pTran);
	    }
		/// <summary>
		/// 根据主键删除数据
		/// </summary>
		/// <param name="pID">待删除的主键</param>
		/// <param name="pTran">事务</param>
		public void Delete(Guid? pID,IDbTransaction pTran)
		{
			// A null ID does nothing rather than throwing.
			if (pID ==null)
   			{
				return;
  			}													
 			StringBuilder sb = new StringBuilder();
			// This is a soft delete: the row stays, but IsDelete becomes 1, which hides it from
			// GetByID, GetAll(false), Query and PagedQuery. The update time comes from the
			// server's getdate() rather than DateTime.Now as in Create and Update.
			sb.AppendFormat("update [TS13_04_WeChart_Activity_Cards] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1");
			sb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters =
			{
				new SqlParameter()
				{
					ParameterName = "@LastUpdatePersonID",
					SqlDbType = System.Data.SqlDbType.NVarChar,
					Size = 50,
					Value = CurrentUserInfo.PersonID
				},
				new SqlParameter()
				{
					ParameterName = "@SchoolID",
					SqlDbType = System.Data.SqlDbType.VarChar,
					Size = 50,
					Value = CurrentUserInfo.SchoolID
				},
				new SqlParameter()
				{
					ParameterName = "@TID",
					SqlDbType = System.Data.SqlDbType.UniqueIdentifier,
					Size = 16,
					Value = pID
				}
			};
			if (pTran!=null)
			SQLHelper.ExecuteNonQuery((SqlTransaction )pTran, CommandType.Text, sb.ToString(), parameters);
			else
				SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
		}

		void ICRUDable<TS13_04_WeChart_Activity_CardsInfo>.Delete(Object pID, IDbTransaction pTran)
		{
			this.Delete((Guid?)pID,pTran );
		}

		/// <summary>
		/// Collects the keys in input order and hands them to the batch delete. A null element
		/// throws ArgumentNullException, reported under the name pEntity, before any SQL runs, so
		/// no row changes; an entity whose TID is null is not rejected here the way the
		/// single-entity Delete rejects it.
		/// </summary>
		public void Delete(TS13_04_WeChart_Activity_CardsInfo[] pEntities,IDbTransaction pTran)
		{
			// The key array has the same length as the input, so an empty input reaches the batch
			// delete as an empty array and returns there.
			Guid?[] ids = new Guid?[pEntities.Length];
			for (int i = 0; i < pEntities.Length ; i++)
			{
				if (null == pEntities[i])
				{
					throw new System.ArgumentNullException("pEntity");
				}
				ids[i] = pEntities[i].TID;
			}
			this.Delete(ids ,pTran); 		
		}

		public void Delete(TS13_04_WeChart_Activity_CardsInfo[] pEntities)
		{
			this.Delete(pEntities, null);
		}

		/// <summary>
		/// 批量删除
		/// </summary>
		public void Delete(Guid?[] pIDs)
		{
			this.Delete(pIDs, null);
		}

		/// <summary>
		/// 批量删除
		/// </summary>
		public void Delete(Guid?[] pIDs, IDbTransaction pTran)
		{
			// Null or empty input is a no-op.
			if (pIDs == null || pIDs.Length == 0)
			{
				return;
			}
			// Each key is quoted and followed by a comma. Example with keys a and b: the builder
			// holds 'a','b', and the Substring below drops the last comma, leaving 'a','b' inside
			// IN (...).
			StringBuilder idBuilder = new StringBuilder();
			foreach (var item in pIDs)
			{
				idBuilder.AppendFormat("'{0}',", item.ToString());
			}
			StringBuilder sb = new StringBuilder();
			// All listed rows of the current school are soft deleted in one statement, and keys
			// belonging to other schools are passed over by the SchoolID filter.
			sb.Append("update [TS13_04_WeChart_Activity_Cards] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + idBuilder.ToString().Substring(0, idBuilder.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters =
			{
				new SqlParameter()
				{
					ParameterName = "@LastUpdatePersonID",
					SqlDbType = System.Data.SqlDbType.NVarChar,
					Size = 50,
					Value = CurrentUserInfo.PersonID
				},
				new SqlParameter()
				{
					ParameterName = "@SchoolID",
					SqlDbType = System.Data.SqlDbType.VarChar,
					Size = 50,
					Value = CurrentUserInfo.SchoolID
				}
			};
			if (pTran != null)
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters);
			else
				SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
		}

		void ICRUDable<TS13_04_WeChart_Activity_CardsInfo>.Delete(Object[] pIDs, IDbTransaction pTran)
		{
			// Cast<Guid?> throws InvalidCastException on the first element that is neither a Guid
			// nor null.
			Guid?[] ids= pIDs.Cast<Guid?>().ToArray();
			this.Delete(ids,pTran );
		}
		void ICRUDable<TS13_04_WeChart_Activity_CardsInfo>.Delete(Object[] pIDs)
		{
			Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
			this.Delete(ids, null);
		}
		/// <summary>
		/// 根据条件查询，排序
		/// </summary>
		public TS13_04_WeChart_Activity_CardsInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder sb = new StringBuilder();
			// Starts from live rows of the current school; the text ends with a space so the
			// fragments SQLUtil builds from the conditions and the order can follow directly.
			sb.AppendFormat("select * from [TS13_04_WeChart_Activity_Cards] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
			sb.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			sb.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

			List<TS13_04_WeChart_Activity_CardsInfo> result = new List<TS13_04_WeChart_Activity_CardsInfo>();
			using (var reader =SQLHelper.ExecuteReader(sb.ToString()))
			{
				while (reader.Read())
				{
					TS13_04_WeChart_Activity_CardsInfo entity;
					Load(reader, out entity);
					result.Add(entity);
				}
			}
			return result.ToArray();
		
		}
		/// <summary>
		/// 根据条件分页,排序
		/// </summary>
		public PagedQueryResult<TS13_04_WeChart_Activity_CardsInfo> PagedQuery( IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			StringBuilder sb=new StringBuilder();
			StringBuilder sb2=new StringBuilder();
			StringBuilder sbOrder=new StringBuilder();
			// sb holds the page query, sb2 a matching count query and sbOrder the ORDER BY list.
			// The page query is written with the ##ORDERBY## marker because the order list is only
			// known after the conditions are appended.
			sb.AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [TS13_04_WeChart_Activity_Cards]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
			sb2.AppendFormat("select count(1) from [TS13_04_WeChart_Activity_Cards]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
			// Each condition is appended with " and " to both queries, so the count and the page
			// always use the same filter.
			if (pWhereConditions != null)
			{
				foreach (var item in pWhereConditions)
				{
					sb.AppendFormat(" and {0}", item.GetExpression());
					sb2.AppendFormat(" and {0}", item.GetExpression());
				}
			}
			if (pOrderBys != null && pOrderBys.Length>0)
			{
				foreach (var item in pOrderBys)
				{
					// Each field name is wrapped in brackets with any "]" doubled, so a]b becomes
					// [a]]b], and any direction other than Asc sorts descending. The trailing
					// comma is removed after the loop.
					sbOrder.AppendFormat("[{0}] {1},", item.FieldName == null ? null : item.FieldName.Replace("]", "]]"), item.Direction == OrderByDirections.Asc ? "asc" : "desc");
				}
				sbOrder.Remove(sbOrder.Length - 1, 1);
			}
			else
			{
				// ROW_NUMBER needs an ORDER BY, so when no order is given the pages follow TID
				// descending.
				sbOrder.AppendFormat("[TID] desc");
			}

			sb.Replace("##ORDERBY##", sbOrder.ToString());
			// pCurrentPageIndex is zero-based: with page size 10, index 0 keeps rows 1 to 10 and
			// index 2 keeps rows 21 to 30.
			sb.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

			PagedQueryResult<TS13_04_WeChart_Activity_CardsInfo> result = new PagedQueryResult<TS13_04_WeChart_Activity_CardsInfo>();
			List<TS13_04_WeChart_Activity_CardsInfo> result2 = new List<TS13_04_WeChart_Activity_CardsInfo>();
			using (var reader =SQLHelper.ExecuteReader(sb.ToString()))
			{
				while (reader.Read())
				{
					TS13_04_WeChart_Activity_CardsInfo entity;
					Load(reader, out entity);
					result2.Add(entity);
				}
			}
			result.Entities = result2.ToArray();
 
			// The total comes from a second query that runs after the page reader is closed, so
			// rows added or deleted between the two can make RowCount differ from what the pages
			// show.
			int rowCount=Convert.ToInt32(SQLHelper.ExecuteScalar(sb2.ToString()));
			result.RowCount = rowCount;
			int mod;
            // PageCount rounds up: 25 rows with page size 10 gives quotient 2 and remainder 5, so
            // 3 pages. A page size of 0 makes DivRem throw DivideByZeroException after the page
            // query has already run.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out mod);
			if (mod>0)
			{
				result.PageCount++;
			}
			return result;
		}

		/// <summary>
		/// 按照指定实例查询(相等匹配,不支持like,between)
		/// </summary>
		/// <param name="pQueryEntity"></param>
		/// <returns></returns>
		public TS13_04_WeChart_Activity_CardsInfo[] QueryByEntity(TS13_04_WeChart_Activity_CardsInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			// Only equality on the set properties is available here; for ranges or patterns, build
			// IWhereCondition objects and call Query.
			IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);
			return  Query(wheres, pOrderBys);
		}
		/// <summary>
		/// 按照指定实例查询(相等匹配,不支持like,between)
		/// </summary>
		public PagedQueryResult<TS13_04_WeChart_Activity_CardsInfo> PagedQueryByEntity(TS13_04_WeChart_Activity_CardsInfo pQueryEntity, OrderBy[] pOrderBys, 
			int pPageSize, int pCurrentPageIndex)
		{
			IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);
			return  PagedQuery(wheres, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		/// <summary>
		/// Adds one EqualsCondition per non-null property, in column order. SchoolID and IsDelete
		/// are left out because Query and PagedQuery already filter on them. An entity with no
		/// properties set yields an empty array, so PagedQuery adds no condition beyond those two
		/// filters, and a null entity throws NullReferenceException.
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(TS13_04_WeChart_Activity_CardsInfo pQueryEntity)
		{
			List<EqualsCondition> wheres=new List<EqualsCondition>();
			if (pQueryEntity.TID !=null )
			{
				wheres.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
			if (pQueryEntity.CreateDateTime !=null )
			{
				wheres.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			if (pQueryEntity.CreatePersonID != null)
			{
				wheres.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			if (pQueryEntity.LastUpdateDateTime !=null )
			{
				wheres.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			if (pQueryEntity.LastUpdatePersonID != null)
			{
				wheres.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			if (pQueryEntity.ActID != null)
			{
                wheres.Add(new EqualsCondition() { FieldName = "ActID", Value = pQueryEntity.ActID });
			}
			if (pQueryEntity.FrontImgUrl != null)
			{
                wheres.Add(new EqualsCondition() { FieldName = "FrontImgUrl", Value = pQueryEntity.FrontImgUrl });
			}
			if (pQueryEntity.Title != null)
			{
                wheres.Add(new EqualsCondition() { FieldName = "Title", Value = pQueryEntity.Title });
			}
			if (pQueryEntity.sort !=null )
			{
				wheres.Add(new EqualsCondition() { FieldName = "sort", Value = pQueryEntity.sort });
			}
			if (pQueryEntity.IsLock != null)
			{
                wheres.Add(new EqualsCondition() { FieldName = "IsLock", Value = pQueryEntity.IsLock });
			}
			if (pQueryEntity.Content != null)
			{
                wheres.Add(new EqualsCondition() { FieldName = "Content", Value = pQueryEntity.Content });
			}
			return wheres.ToArray();
		}
		/// <summary>
		/// 从DataReader中读取出数据
		/// </summary>
		public static void Load(IDataReader pReader, out TS13_04_WeChart_Activity_CardsInfo pInstance)
		{
			// Creates the entity and attaches a fresh PersistenceHandle, calling its Load, before
			// any property is set. A column holding DBNull is skipped, so that property keeps
			// whatever value the entity's constructor gives it.
			pInstance = new TS13_04_WeChart_Activity_CardsInfo();
  			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			(( IEntity)pInstance).PersistenceHandle.Load();
			// Each column is read by name, so a result lacking any of these columns fails here.
			// The select * queries in this class return them all.
			if (pReader["TID"] != DBNull.Value)
			{
				pInstance.TID =  (Guid?)pReader["TID"];
			}			
			if (pReader["SchoolID"] != DBNull.Value)
			{
				pInstance.SchoolID = (string)pReader["SchoolID"];
			}			
			if (pReader["CreateDateTime"] != DBNull.Value)
			{
				pInstance.CreateDateTime =  (DateTime?)pReader["CreateDateTime"];
			}			
			if (pReader["CreatePersonID"] != DBNull.Value)
			{
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			}			
			if (pReader["LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime =  (DateTime?)pReader["LastUpdateDateTime"];
			}			
			if (pReader["LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			}			
			if (pReader["IsDelete"] != DBNull.Value)
			{
				pInstance.IsDelete =  (int?)pReader["IsDelete"];
			}			
			if (pReader["ActID"] != DBNull.Value)
			{
                pInstance.ActID = (string)pReader["ActID"];
			}			
			if (pReader["FrontImgUrl"] != DBNull.Value)
			{
                pInstance.FrontImgUrl = (string)pReader["FrontImgUrl"];
			}			
			if (pReader["Title"] != DBNull.Value)
			{
                pInstance.Title = (string)pReader["Title"];
			}			
			if (pReader["sort"] != DBNull.Value)
			{
				pInstance.sort =  (int?)pReader["sort"];
			}			
			if (pReader["IsLock"] != DBNull.Value)
			{
                pInstance.IsLock = (string)pReader["IsLock"];
			}			
			if (pReader["Content"] != DBNull.Value)
			{
                pInstance.Content = (string)pReader["Content"];
			}			
		}
	}
}
