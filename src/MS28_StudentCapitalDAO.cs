/*
 * Reads and writes rows of the MS28_StudentCapital table for the school of the user passed to the
 * constructor; every statement adds that user's SchoolID to its filter or its values. Create and
 * the two update paths stamp audit fields from the current user and the local clock before
 * building parameterized SQL. Every read goes through the static Load method, which maps one
 * reader row to an entity. Deletes are soft: they set IsDelete to 1, and GetByID, Query and
 * PagedQuery return only rows with IsDelete=0. Each write has an overload taking an IDbTransaction
 * that must be a SqlTransaction, and a plain overload that passes null so the statement runs on
 * its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;
using System.Data.SqlClient;
using System.Data;

namespace DALMERO.DAL
{
	/// <summary>
	/// Data-access object for MS28_StudentCapitalInfo, implementing the generic CRUD and query
	/// contracts with Guid? keys; the explicit interface members unbox object keys and forward to
	/// the typed overloads.
	/// </summary>
	public class MS28_StudentCapitalDAO : BaseWSDAO, ICRUDable<MS28_StudentCapitalInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS28_StudentCapitalInfo>
	{
		/// <summary>
		/// The user info handed to the base class supplies CurrentUserInfo, whose SchoolID and
		/// PersonID are read by every method below.
		/// </summary>
		public MS28_StudentCapitalDAO( WSUserInfo pUserInfo) : base(pUserInfo)
		{
		}
		public void Create( MS28_StudentCapitalInfo pEntity)
		{
			Create(pEntity, null);
		}
		/// <summary>
		/// TID comes from the caller and is not generated here, while the school, the audit fields
		/// and IsDelete are overwritten on the passed entity itself, so the caller sees the stamped
		/// values after the call.
		/// </summary>
		public void Create( MS28_StudentCapitalInfo pEntity , IDbTransaction pTran)
		{
			if (pEntity == null) throw new ArgumentNullException("pEntity");
			
			// Forcing SchoolID from the current user keeps the new row inside that user's school,
			// whatever value the entity arrived with.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.IsDelete = 0;
			StringBuilder strSql = new StringBuilder();
			strSql.Append(
				@"insert into [MS28_StudentCapital]("
					+ "[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[StudentID],[OrderID],[OrderNo],[DoType],[DoAmount],[surplusAmount])");
			strSql.Append(
				@" values ("
					+ "@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@StudentID,@OrderID,@OrderNo,@DoType,@DoAmount,@surplusAmount);");
			// The parameter order here must match the index assignments below: index 0 is TID and
			// index 12 is surplusAmount.
			SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@StudentID", SqlDbType.VarChar,50),
					new SqlParameter("@OrderID", SqlDbType.VarChar,50),
					new SqlParameter("@OrderNo", SqlDbType.VarChar,50),
					new SqlParameter("@DoType", SqlDbType.VarChar,150),
					new SqlParameter("@DoAmount", SqlDbType.Money),
					new SqlParameter("@surplusAmount", SqlDbType.Money)};
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.StudentID;
			parameters[8].Value = pEntity.OrderID;
			parameters[9].Value = pEntity.OrderNo;
			parameters[10].Value = pEntity.DoType;
			parameters[11].Value = pEntity.DoAmount;
			parameters[12].Value = pEntity.surplusAmount;
			// A non-null transaction is cast to SqlTransaction, so any other IDbTransaction
			// implementation raises InvalidCastException here.
			if(pTran!=null)
			{
				base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
			}
			else
			{
				base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
			}
		}
		/// <summary>
		/// Returns null both for a null key and when no live row of the current school has that
		/// TID.
		/// </summary>
		public MS28_StudentCapitalInfo GetByID( Guid? pID)
		{
		   if (!pID.HasValue) return null;
		   string strPID = pID.ToString();
		   StringBuilder strSql=new StringBuilder();
		   strSql.AppendFormat("select * from [MS28_StudentCapital] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",strPID,this.CurrentUserInfo.SchoolID);
		   MS28_StudentCapitalInfo entity = null;
		   using(SqlDataReader rdr=base.SQLHelper.ExecuteReader(strSql.ToString()))
		   {
			 // The break keeps only the first row read; TID matches at most one live row per
			 // school only if the table keeps it unique.
			 while(rdr.Read())
			 {
				Load(rdr, out entity);
				break;
			 }
		   }
		   return entity;
		}
        #region ICRUDable<MS28_StudentCapitalInfo> 成员

        MS28_StudentCapitalInfo ICRUDable<MS28_StudentCapitalInfo>.GetByID(object pID)
        {
            // Unboxing accepts a boxed Guid or null; a key of any other type throws
            // InvalidCastException.
            Guid? _pID = (Guid?)pID;
            return GetByID(_pID);
        }
        #endregion
        /// <summary>
        /// With pIncludeDeleted true the filter is only the school, so soft-deleted rows
        /// (IsDelete=1) come back as well; GetAll() asks for live rows only.
        /// </summary>
        public MS28_StudentCapitalInfo[] GetAll(bool pIncludeDeleted)
		{
		   StringBuilder strSql=new StringBuilder();
		   if(pIncludeDeleted)
		   {
			strSql.AppendFormat("select * from [MS28_StudentCapital] where 1=1  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
		   }
		   else
		   {
			strSql.AppendFormat("select * from [MS28_StudentCapital] where IsDelete=0  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
		   }
		   List<MS28_StudentCapitalInfo> entityList = new List<MS28_StudentCapitalInfo>();
		   using(SqlDataReader rdr=base.SQLHelper.ExecuteReader(strSql.ToString()))
		   {
			 while(rdr.Read())
			 {
				MS28_StudentCapitalInfo entity;
				Load(rdr, out entity);
				entityList.Add(entity);
			 }
		   }
		   return entityList.ToArray();
		}
		public MS28_StudentCapitalInfo[] GetAll()
		{
		   return GetAll(false);
		}
		/// <summary>
		/// Writes every column listed in the SET clause from the entity, including empty ones,
		/// unlike UpdateNotNull; the creation columns and IsDelete are never changed here.
		/// </summary>
		public void Update( MS28_StudentCapitalInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null) throw new ArgumentNullException("pEntity");
			
			// The WHERE clause below matches on this SchoolID, so an entity belonging to another
			// school updates no rows.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			StringBuilder strSql = new StringBuilder();
			strSql.Append(@"update [MS28_StudentCapital] set ");
			strSql.Append(@"[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[StudentID]=@StudentID,[OrderID]=@OrderID,[OrderNo]=@OrderNo,[DoType]=@DoType,[DoAmount]=@DoAmount,[surplusAmount]=@surplusAmount");
			strSql.Append(@" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@StudentID", SqlDbType.VarChar,50),
					new SqlParameter("@OrderID", SqlDbType.VarChar,50),
					new SqlParameter("@OrderNo", SqlDbType.VarChar,50),
					new SqlParameter("@DoType", SqlDbType.VarChar,150),
					new SqlParameter("@DoAmount", SqlDbType.Money),
					new SqlParameter("@surplusAmount", SqlDbType.Money),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.StudentID;
			parameters[3].Value = pEntity.OrderID;
			parameters[4].Value = pEntity.OrderNo;
			parameters[5].Value = pEntity.DoType;
			parameters[6].Value = pEntity.DoAmount;
			parameters[7].Value = pEntity.surplusAmount;
			parameters[8].Value = pEntity.TID;
			parameters[9].Value = pEntity.SchoolID;
			if(pTran!=null)
			{
				base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
			}
			else
			{
				base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
			}
		}
		public void Update( MS28_StudentCapitalInfo pEntity)
		{
			Update(pEntity,null);
		}
		/// <summary>
		/// Builds a SET clause holding only the columns whose entity value is not null, each with
		/// its own parameter, so unset properties keep their stored values.
		/// </summary>
		public void UpdateNotNull( MS28_StudentCapitalInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null) throw new ArgumentNullException("pEntity");
			
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // doUpdate records whether any column made it into the SET clause; if none did, the
            // method returns before running a statement with an empty SET.
            bool doUpdate = false;
			List<SqlParameter> paramList = new List<SqlParameter>();
			StringBuilder strSql = new StringBuilder();
			strSql.Append(@"update [MS28_StudentCapital] set ");
			if(pEntity.LastUpdateDateTime != null)
			{
				strSql.Append(@"[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter param=new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
				param.Value = pEntity.LastUpdateDateTime;
				paramList.Add(param);
				doUpdate=true;
			}
			if(pEntity.LastUpdatePersonID != null)
			{
				strSql.Append(@"[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter param=new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				param.Value = pEntity.LastUpdatePersonID;
				paramList.Add(param);
				doUpdate=true;
			}
			if(pEntity.StudentID != null)
			{
				strSql.Append(@"[StudentID]=@StudentID,");
				SqlParameter param=new SqlParameter("@StudentID", SqlDbType.VarChar,50);
				param.Value = pEntity.StudentID;
				paramList.Add(param);
				doUpdate=true;
			}
			if(pEntity.OrderID != null)
			{
				strSql.Append(@"[OrderID]=@OrderID,");
				SqlParameter param=new SqlParameter("@OrderID", SqlDbType.VarChar,50);
				param.Value = pEntity.OrderID;
				paramList.Add(param);
				doUpdate=true;
			}
			if(pEntity.OrderNo != null)
			{
				strSql.Append(@"[OrderNo]=@OrderNo,");
				SqlParameter param=new SqlParameter("@OrderNo", SqlDbType.VarChar,50);
				param.Value = pEntity.OrderNo;
				paramList.Add(param);
				doUpdate=true;
			}
			if(pEntity.DoType != null)
			{
				strSql.Append(@"[DoType]=@DoType,");
				SqlParameter param=new SqlParameter("@DoType", SqlDbType.VarChar,150);
				param.Value = pEntity.DoType;
				paramList.Add(param);
				doUpdate=true;
			}
			if(pEntity.DoAmount != null)
			{
				strSql.Append(@"[DoAmount]=@DoAmount,");
				SqlParameter param=new SqlParameter("@DoAmount", SqlDbType.Money);
				param.Value = pEntity.DoAmount;
				paramList.Add(param);
				doUpdate=true;
			}
			if(pEntity.surplusAmount != null)
			{
				strSql.Append(@"[surplusAmount]=@surplusAmount,");
				SqlParameter param=new SqlParameter("@surplusAmount", SqlDbType.Money);
				param.Value = pEntity.surplusAmount;
				paramList.Add(param);
				doUpdate=true;
			}
		   if(!doUpdate)
		   {
			return;
		   }
			// Every appended assignment ends with a comma, so the last one is trimmed: with only
			// the two audit fields and StudentID set, the clause ends in "[StudentID]=@StudentID"
			// before the WHERE is added.
			strSql.Remove(strSql.Length-1,1);
			strSql.Append(@" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter param1=new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			param1.Value = pEntity.TID;
			paramList.Add(param1);
			SqlParameter param2=new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
			// The school is taken from the current user here, and a null SchoolID is sent as
			// DBNull.Value.
			param2.Value = (object)this.CurrentUserInfo.SchoolID ?? DBNull.Value;
			paramList.Add(param2);
			if(pTran!=null)
			{
				base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paramList.ToArray());
			}
			else
			{
				base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paramList.ToArray());
			}
		}
		public void UpdateNotNull( MS28_StudentCapitalInfo pEntity)
		{
			UpdateNotNull(pEntity,null);
		}
		public void Delete(MS28_StudentCapitalInfo pEntity)
		{
			Delete(pEntity, null);
		}
		/// <summary>
		/// Requires an entity with a TID; a null entity or missing key throws instead of silently
		/// doing nothing.
		/// </summary>
		public void Delete( MS28_StudentCapitalInfo pEntity , IDbTransaction pTran)
		{
			if (pEntity == null) throw new ArgumentNullException("pEntity");
			if (!pEntity.TID.HasValue) throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			Delete(pEntity.TID,pTran);
		}
		/// <summary>
		/// A null key returns without touching the database, unlike the entity overload, which
		/// throws.
		/// </summary>
		public void Delete(Guid? pID, IDbTransaction pTran)
		{
			if(!pID.HasValue)return;
			StringBuilder strSql = new StringBuilder();
			// The timestamp comes from the database server's getdate(), whereas Create and Update
			// use the application's DateTime.Now.
			strSql.AppendFormat(@"update [MS28_StudentCapital] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] paramArray = new SqlParameter[] {
				new SqlParameter {ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID}
				,new SqlParameter {ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=this.CurrentUserInfo.SchoolID}
				,new SqlParameter {ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}					
			};
			if(pTran!=null)
			{
				base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paramArray);
			}
			else
			{
				base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString() ,paramArray);
			}
		}
        #region ICRUDable<MS28_StudentCapitalInfo> 成员
        void ICRUDable<MS28_StudentCapitalInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? _pID = (Guid?)pID;
            Delete(_pID, pTran);
        }
        #endregion
        /// <summary>
        /// A null element throws ArgumentNullException before any SQL runs, so either all keys are
        /// gathered or nothing is deleted; a null array fails at the Length read.
        /// </summary>
        public void Delete(MS28_StudentCapitalInfo[] pEntities, IDbTransaction pTran)
		{
			Guid?[] pIDs = new Guid?[pEntities.Length];
			for (int i = 0; i < pEntities.Length; i++)
			{
				if (pEntities[i] == null) throw new ArgumentNullException("pEntity");
				pIDs[i] = pEntities[i].TID;
			}
			Delete(pIDs,pTran);
		}
		public void Delete(MS28_StudentCapitalInfo[] pEntities)
		{
			Delete(pEntities,null);
		}
		public void Delete(Guid?[] pIDs)
		{
			Delete(pIDs,null);
		}
		/// <summary>
		/// All keys are soft-deleted in one UPDATE through an IN list; a null or empty array
		/// returns without a database call.
		/// </summary>
		public void Delete(Guid?[] pIDs, IDbTransaction pTran)
		{
			if (pIDs == null || pIDs.Length == 0) return;
			StringBuilder strIDs= new StringBuilder();
			foreach (Guid? id in pIDs)
			{
				// Each key is quoted and followed by a comma, e.g. two keys give 'a','b', and the
				// Substring below drops the last comma.
				strIDs.AppendFormat("'{0}',", id.ToString());
			}
			StringBuilder strSql = new StringBuilder();
			strSql.Append("update [MS28_StudentCapital] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + strIDs.ToString().Substring(0, strIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
			SqlParameter[] paramArray = new SqlParameter[] {
				new SqlParameter {ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID}
				,new SqlParameter {ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=this.CurrentUserInfo.SchoolID}
			};
			if(pTran!=null)
			{
				base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),paramArray);
			}
			else
			{
				base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(),paramArray);
			}
		}
        #region ICRUDable<MS28_StudentCapitalInfo> 成员
        void ICRUDable<MS28_StudentCapitalInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element, so every element must be a boxed Guid or null, or
            // the ToArray call throws InvalidCastException.
            Guid?[] pGIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(pGIDs, pTran);
        }

        void ICRUDable<MS28_StudentCapitalInfo>.Delete(object[] pIDs)
        {
            Guid?[] pGIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(pGIDs, null);
        }
        #endregion

        #region IQueryable<MS28_StudentCapitalInfo> 成员

        /// <summary>
        /// The fixed filter on IsDelete and school comes first; SQLUtil's WHERE and ORDER BY
        /// fragments are appended after it as returned.
        /// </summary>
        public MS28_StudentCapitalInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.AppendFormat("select * from [MS28_StudentCapital] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
			strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			List<MS28_StudentCapitalInfo> entityList = new List<MS28_StudentCapitalInfo>();
			using(SqlDataReader rdr=base.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				 while(rdr.Read())
				 {
					MS28_StudentCapitalInfo entity;
					Load(rdr, out entity);
					entityList.Add(entity);
				 }
			}
			return entityList.ToArray();
        }

        /// <summary>
        /// Returns one page of live rows for the school plus the total row count and page count;
        /// pCurrentPageIndex is zero-based.
        /// </summary>
        public PagedQueryResult<MS28_StudentCapitalInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder strSql =new StringBuilder();
            StringBuilder strOrderBy = new StringBuilder();
            StringBuilder strCountSql=new StringBuilder();
            strSql.AppendFormat("select * from [MS28_StudentCapital]  " +
                "where [IsDelete]=0 and [SchoolID]='{0}'  ", 
                this.CurrentUserInfo.SchoolID);
            // The count query gets the same base filter and the same extra conditions as the page
            // query, so RowCount describes the whole filtered set and not just this page.
            strCountSql.AppendFormat("select count(1) from [MS28_StudentCapital]  " +
                "where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);

            if (pWhereConditions != null)
            {
                foreach (IWhereCondition var in pWhereConditions)
                {
                    // Each condition's expression is joined with " and "; with null or no
                    // conditions only the base filter applies.
                    strSql.AppendFormat(" and {0}", var.GetExpression());
                    strCountSql.AppendFormat(" and {0}", var.GetExpression());
                }
            }
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy var in pOrderBys)
                {
                    // Field names are bracketed with any "]" doubled, so "A]B" becomes "[A]]B]"; a
                    // null name yields "[]".
                    strOrderBy.AppendFormat("[{0}] {1},", (var.FieldName ?? string.Empty).Replace("]", "]]"), (var.Direction == OrderByDirections.Asc) ? "asc" : "desc");
                }
                strOrderBy.Remove(strOrderBy.Length - 1, 1);
            }
            else
            {
                // Without explicit sort fields, row numbers follow TID descending so that pages
                // are cut from a fixed order.
                strOrderBy.AppendFormat("[TID] desc");
            }
            // The replace is limited to the first 8 characters, exactly the leading "select *",
            // turning the query into an inner select that numbers rows as ___rn.
            strSql.Replace("select *", "select * from (select row_number() over(order by " + strOrderBy + ") as ___rn,*", 0, 8);
            // With pPageSize 10 and pCurrentPageIndex 2 the filter keeps ___rn 21 to 30, the third
            // page.
            strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", (pPageSize * pCurrentPageIndex), pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS28_StudentCapitalInfo> queryResult = new PagedQueryResult<MS28_StudentCapitalInfo>();
            List<MS28_StudentCapitalInfo> entityList = new List<MS28_StudentCapitalInfo>();
            using (SqlDataReader rdr = base.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (rdr.Read())
                {
                    MS28_StudentCapitalInfo entity;
                    Load(rdr, out entity);
                    entityList.Add(entity);
                }
            }
            queryResult.Entities = entityList.ToArray();
            int rowCount = Convert.ToInt32(base.SQLHelper.ExecuteScalar(strCountSql.ToString()));
            queryResult.RowCount = rowCount;
            int rowCountRemainder;
            // DivRem gives whole pages and a remainder that adds one partial page: 25 rows at 10
            // per page give 2 remainder 5, so PageCount is 3. A page size of 0 makes DivRem throw
            // DivideByZeroException.
            queryResult.PageCount = Math.DivRem(rowCount, pPageSize, out rowCountRemainder);
            if (rowCountRemainder > 0) queryResult.PageCount += 1;
            return queryResult;
        }

        #endregion

        #region IQueryable<MS28_StudentCapitalInfo> 成员

        /// <summary>
        /// Turns the example entity's non-null properties into equality conditions and runs Query
        /// with them.
        /// </summary>
        public MS28_StudentCapitalInfo[] QueryByEntity(MS28_StudentCapitalInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            IWhereCondition[] _wheres = GetWhereConditionByEntity(pQueryEntity);
            return Query(_wheres, pOrderBys);
        }

        #endregion
        #region IQueryable<MS28_StudentCapitalInfo> 成员

        /// <summary>
        /// Same as QueryByEntity but paged; see PagedQuery for the page window and counts.
        /// </summary>
        public PagedQueryResult<MS28_StudentCapitalInfo> PagedQueryByEntity(MS28_StudentCapitalInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] _wheres = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(_wheres, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        /// <summary>
        /// Each non-null property of the example entity becomes one equality condition; SchoolID
        /// and IsDelete are left out because the query methods add their own filters for them. A
        /// null entity throws NullReferenceException, and an all-null entity gives an empty array.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS28_StudentCapitalInfo pQueryEntity)
        {
            List<EqualsCondition> _wheres=new List<EqualsCondition>();
			if(pQueryEntity.TID != null)
			{
				_wheres.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
			if(pQueryEntity.CreateDateTime != null)
			{
				_wheres.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			if(pQueryEntity.CreatePersonID != null)
			{
				_wheres.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			if(pQueryEntity.LastUpdateDateTime != null)
			{
				_wheres.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			if(pQueryEntity.LastUpdatePersonID != null)
			{
				_wheres.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			if(pQueryEntity.StudentID != null)
			{
				_wheres.Add(new EqualsCondition() { FieldName = "StudentID", Value = pQueryEntity.StudentID });
			}
			if(pQueryEntity.OrderID != null)
			{
				_wheres.Add(new EqualsCondition() { FieldName = "OrderID", Value = pQueryEntity.OrderID });
			}
			if(pQueryEntity.OrderNo != null)
			{
				_wheres.Add(new EqualsCondition() { FieldName = "OrderNo", Value = pQueryEntity.OrderNo });
			}
			if(pQueryEntity.DoType != null)
			{
				_wheres.Add(new EqualsCondition() { FieldName = "DoType", Value = pQueryEntity.DoType });
			}
			if(pQueryEntity.DoAmount != null)
			{
				_wheres.Add(new EqualsCondition() { FieldName = "DoAmount", Value = pQueryEntity.DoAmount });
			}
			if(pQueryEntity.surplusAmount != null)
			{
				_wheres.Add(new EqualsCondition() { FieldName = "surplusAmount", Value = pQueryEntity.surplusAmount });
			}
			return _wheres.ToArray();
        }
        #endregion
        /// <summary>
        /// Maps the reader's current row to a new entity; a column holding DBNull leaves its
        /// property at the default, and every column read here must exist in the result set, which
        /// the select * queries above provide.
        /// </summary>
        public static void Load( IDataReader pReader,out MS28_StudentCapitalInfo pInstance )
		{
			pInstance = new MS28_StudentCapitalInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();
			// The casts require the stored types to match: uniqueidentifier to Guid?, int to int?,
			// money to decimal?, datetime to DateTime?; a different column type throws
			// InvalidCastException.
			if (pReader["TID"]!=DBNull.Value)
				pInstance.TID= (Guid?)pReader["TID"];
			if (pReader["SchoolID"]!=DBNull.Value)
				pInstance.SchoolID= (string)pReader["SchoolID"];
			if (pReader["CreateDateTime"]!=DBNull.Value)
				pInstance.CreateDateTime= (DateTime?)pReader["CreateDateTime"];
			if (pReader["CreatePersonID"]!=DBNull.Value)
				pInstance.CreatePersonID= (string)pReader["CreatePersonID"];
			if (pReader["LastUpdateDateTime"]!=DBNull.Value)
				pInstance.LastUpdateDateTime= (DateTime?)pReader["LastUpdateDateTime"];
			if (pReader["LastUpdatePersonID"]!=DBNull.Value)
				pInstance.LastUpdatePersonID= (string)pReader["LastUpdatePersonID"];
			if (pReader["IsDelete"]!=DBNull.Value)
				pInstance.IsDelete= (int?)pReader["IsDelete"];
			if (pReader["StudentID"]!=DBNull.Value)
				pInstance.StudentID= (string)pReader["StudentID"];
			if (pReader["OrderID"]!=DBNull.Value)
				pInstance.OrderID= (string)pReader["OrderID"];
			if (pReader["OrderNo"]!=DBNull.Value)
				pInstance.OrderNo= (string)pReader["OrderNo"];
			if (pReader["DoType"]!=DBNull.Value)
				pInstance.DoType= (string)pReader["DoType"];
			if (pReader["DoAmount"]!=DBNull.Value)
				pInstance.DoAmount= (decimal?)pReader["DoAmount"];
			if (pReader["surplusAmount"]!=DBNull.Value)
				pInstance.surplusAmount= (decimal?)pReader["surplusAmount"];
		}
	}
}
