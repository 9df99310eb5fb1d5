/*
 * Reads and writes rows of the TS44_01_CostLinkPerson table, which pairs a CostID with a PersonID,
 * always scoped to the current user's SchoolID. Create, Update and UpdateNotNull stamp the audit
 * columns from CurrentUserInfo and send parameterised statements. Delete never removes rows; it
 * sets IsDelete to 1 and refreshes the update stamp. Every read goes through the static Load,
 * which maps a reader row onto an entity by column name. Each write method takes an optional
 * transaction: a non-null one is cast to SqlTransaction, and null runs the statement on its own
 * through SQLHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Utility;

namespace DALMERO.DAL
{
	/// <summary>
	/// Data access object for one table, bound to one user through the base class. Every statement
	/// adds a SchoolID filter taken from CurrentUserInfo, so one instance only sees or changes rows
	/// of that user's school.
	/// </summary>
	public class TS44_01_CostLinkPersonDAO : BaseWSDAO, ICRUDable<TS44_01_CostLinkPersonInfo>, IQueryable<TS44_01_CostLinkPersonInfo>
    {
        #region	构造器

        /// <summary>
        /// The user info is handed to the base class, which exposes it as CurrentUserInfo. All
        /// audit stamps and school filters in this class read from it.
        /// </summary>
        public TS44_01_CostLinkPersonDAO(WSUserInfo  pUserInfo) : base(pUserInfo)
        {
        }

		#endregion

		#region	基本方法

		#region	ICRUDable<T> 成员
		/// <summary>
		/// 创建
		/// </summary>
		/// <param name="pEntity">实体对象</param>
		/// <exception cref="ArgumentNullException">当 <paramref name="pEntity"/> 为 <c>unll</c>时引发该异常。</exception>
        public void Create(TS44_01_CostLinkPersonInfo pEntity)
        {
			Create(pEntity,null);
        }
		
		/// <summary>
		/// 创建
		/// </summary>
		/// <param name="pEntity">实体对象</param> 
		/// <param name="pTran">事务对象</param>
		/// <exception cref="ArgumentNullException">当 <paramref name="pEntity"/> 为 <c>unll</c>时引发该异常。</exception>
		public void Create(TS44_01_CostLinkPersonInfo pEntity, IDbTransaction pTran)
		{
			if(pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
 

 			// The audit and tenancy fields are overwritten here, so any values the caller set on
 			// them are lost. IsDelete starts at 0, which keeps the new row visible to GetByID,
 			// GetAll and Query. The caller's TID is inserted unchanged.
 			pEntity.SchoolID = CurrentUserInfo.SchoolID;
 			pEntity.CreateDateTime = System.DateTime.Now;
 			pEntity.CreatePersonID = CurrentUserInfo.PersonID;
 			pEntity.LastUpdateDateTime = System.DateTime.Now;
 			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
 			pEntity.IsDelete = 0;
 
 
            StringBuilder SQLString = new StringBuilder();
			SQLString.Append("insert into [TS44_01_CostLinkPerson](");
			SQLString.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[CostID],[PersonID])");
			SQLString.Append(" values (");
			SQLString.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@CostID,@PersonID);");

			
            // Each SqlParameter is matched by its position in the assignments below, so adding a
            // column means adding it to the column list, the values list, this array and the index
            // assignments at the same position.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@CostID", SqlDbType.VarChar,50),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50)};

			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.CostID;
			parameters[8].Value = pEntity.PersonID;


			// A non-null transaction must really be a SqlTransaction, or the cast throws
			// InvalidCastException before anything is sent.
			if(pTran!=null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, SQLString.ToString(),parameters);
			}
			else
			{
            	SQLHelper.ExecuteNonQuery(CommandType.Text, SQLString.ToString(),parameters);
			}
		}

		/// <summary>
		/// 按主键获取对象实例
		/// </summary>
		/// <param name="pID">主键</param> 
		/// <returns></returns> 
		public TS44_01_CostLinkPersonInfo GetByID(Guid? pID)
		{
			// A null key returns null without querying the database.
			if(pID == null) return null;
			string strPID = pID.ToString();
			
            StringBuilder SQLString=new StringBuilder();
            // The id and the SchoolID are placed into the SQL text, not bound as parameters. A row
            // that exists but is soft-deleted, or that belongs to another school, yields null just
            // like a missing row.
            SQLString.AppendFormat("select * from [TS44_01_CostLinkPerson] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strPID,CurrentUserInfo.SchoolID);

			TS44_01_CostLinkPersonInfo entity = null;
            using(SqlDataReader dr=SQLHelper.ExecuteReader(SQLString.ToString()))
            {
                // Only the first row is loaded, then the loop breaks, so the result is null when
                // no row matches.
                while (dr.Read())
                {
                    Load(dr, out entity);
                    break;
                }
			}
			return entity;
		}

		 /// <summary>
		 /// Explicit interface form. A pID that is neither a Guid nor null throws
		 /// InvalidCastException at the cast.
		 /// </summary>
		 TS44_01_CostLinkPersonInfo ICRUDable<TS44_01_CostLinkPersonInfo>.GetByID(object pID)
        { 
            return this.GetByID((Guid?)pID);
        }
        
        /// <summary>
        /// 展开某一service下的所有TS44_01_CostLinkPersonInfo为TS44_01_CostLinkPersonInfo[]
        /// </summary>
        /// <param name="pIncludeDeleted">是否包括已经逻辑删除的item,为True时包括已经删除的</param>
        /// <returns>返回TS44_01_CostLinkPersonInfo[]数组</returns>
		public TS44_01_CostLinkPersonInfo[] GetAll(bool pIncludeDeleted)
		{
            StringBuilder SQLString=new StringBuilder();
	        // When deleted rows are included, the "1=1" placeholder keeps the same "where ... and
	        // SchoolID" shape, so the school filter still applies in both branches.
	        if(pIncludeDeleted)
	        {
                SQLString.AppendFormat("select * from [TS44_01_CostLinkPerson] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
	        }
	        else
            {
                SQLString.AppendFormat("select * from [TS44_01_CostLinkPerson] where IsDelete=0  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }

			List<TS44_01_CostLinkPersonInfo> list=new List<TS44_01_CostLinkPersonInfo>();
            using(SqlDataReader dr = SQLHelper.ExecuteReader(SQLString.ToString()))
            {
                while (dr.Read())
                {
					TS44_01_CostLinkPersonInfo instance;
					Load(dr, out instance);
					list.Add(instance);
                }
            }

			return list.ToArray();
		}
	        
	        /// <summary>
	        /// 展开某一service下的所有TS44_01_CostLinkPersonInfo为TS44_01_CostLinkPersonInfo[]
	        /// </summary>
	        /// <returns>返回TS44_01_CostLinkPersonInfo[]数组</returns>
	        public TS44_01_CostLinkPersonInfo[] GetAll()
	        {
	            return this.GetAll(false);
	        }
		#endregion
		
		#region	ICRUDable<XXXInfo> 成员
		
		/// <summary>
		/// 修改,根据对象属性反射 ，更改为对象所有属性都修改，不判断属性是否为NULL
		/// </summary>
		/// <param name="pEntity">实体类。</param>
        /// <param name="pTran">事务类。</param>
        /// <exception cref="ArgumentNullException">当 <paramref name="pEntity"/> 为 <c>unll</c>时引发该异常。</exception>
		public void Update(TS44_01_CostLinkPersonInfo pEntity, IDbTransaction pTran)
		{
 			if(pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			
			// SchoolID is reset from the user, and the WHERE clause below also binds the user's
			// SchoolID. Together they keep the update from reaching another school's row even if
			// the entity carried a different value.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			
 
 
 			StringBuilder SQLString=new StringBuilder();
            SQLString.Append("update [TS44_01_CostLinkPerson] set ");
			// All four editable columns are written, even when the entity holds null for them.
			// Create fields and IsDelete are never touched here, so a soft-deleted row stays
			// deleted.
			SQLString.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[CostID]=@CostID,[PersonID]=@PersonID");
			// The row is matched on TID and school. If nothing matches (wrong id or other school),
			// the statement changes zero rows and no error is raised here.
			SQLString.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");


			SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@CostID", SqlDbType.VarChar,50),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};

			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.CostID;
			parameters[3].Value = pEntity.PersonID;
			parameters[4].Value = pEntity.TID;
			// A null SchoolID is sent as an empty string.
			parameters[5].Value = CurrentUserInfo.SchoolID ?? string.Empty;


			if(pTran!=null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,SQLString.ToString(),parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text,SQLString.ToString(),parameters);
			}

		}
		
        /// <summary>
        /// 修改,根据对象属性反射 ，更改为对象所有属性都修改，不判断属性是否为NULL
        /// </summary>
        /// <param name="pEntity">实体类。</param>
        /// <exception cref="ArgumentNullException">当 <paramref name="pEntity"/> 为 <c>unll</c>时引发该异常。</exception>

		public void Update(TS44_01_CostLinkPersonInfo pEntity)
		{
            Update(pEntity, null);
		}
		/// <summary>
		/// 部分修改，更改对象有赋值的属性，对象为NULL的属性不更改
		/// </summary>
		/// <param name="pEntity">实体类</param>
        /// <param name="pTran">事务类</param>
        /// <exception cref="ArgumentNullException">当 <paramref name="pEntity"/> 为 <c>unll</c>时引发该异常。</exception>
		public void UpdateNotNull(TS44_01_CostLinkPersonInfo pEntity, IDbTransaction pTran)
        {
 			if(pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			
			// The same stamping as Update happens before the null checks. LastUpdateDateTime and
			// LastUpdatePersonID are therefore tested against the freshly stamped values, not the
			// caller's.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			

            bool bHasUpdate=false;
            List<SqlParameter> parameters=new List<SqlParameter>();
			StringBuilder SQLString=new StringBuilder();
            SQLString.Append("update [TS44_01_CostLinkPerson] set ");
            // Each non-null property adds a "col=@col," fragment and its parameter. Properties
            // left null keep their stored value.
            if(pEntity.LastUpdateDateTime!=null)
            {
                SQLString.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                var parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
				parameter.Value = pEntity.LastUpdateDateTime;
				parameters.Add(parameter);
                bHasUpdate=true;
            }
            if(pEntity.LastUpdatePersonID!=null)
            {
                SQLString.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                var parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.LastUpdatePersonID;
				parameters.Add(parameter);
                bHasUpdate=true;
            }
            if(pEntity.CostID!=null)
            {
                SQLString.Append("[CostID]=@CostID,");
                var parameter = new SqlParameter("@CostID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.CostID;
				parameters.Add(parameter);
                bHasUpdate=true;
            }
            if(pEntity.PersonID!=null)
            {
                SQLString.Append("[PersonID]=@PersonID,");
                var parameter = new SqlParameter("@PersonID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.PersonID;
				parameters.Add(parameter);
                bHasUpdate=true;
            }
            if(!bHasUpdate)
            {
                return;
            }
            // Each fragment ends with a comma, so the last character is dropped. For example "set
            // [CostID]=@CostID," becomes "set [CostID]=@CostID" before the WHERE clause is
            // appended.
            SQLString.Remove(SQLString.Length-1,1);
            SQLString.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// The key parameters are added after the SET parameters. Order does not matter here
			// because SqlParameter binds by name.
			var schoolParameter = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
			schoolParameter.Value = CurrentUserInfo.SchoolID ?? string.Empty;
			parameters.Add(schoolParameter);
			var pkParameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			pkParameter.Value = pEntity.TID;
			parameters.Add(pkParameter);

			if(pTran!=null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,SQLString.ToString(),parameters.ToArray());
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text,SQLString.ToString(),parameters.ToArray());
			}
		}
        /// <summary>
        /// 部分修改，更改对象有赋值的属性，对象为NULL的属性不更改
        /// </summary>
        /// <param name="pEntity">实体类。</param>
        /// <exception cref="ArgumentNullException">当 <paramref name="pEntity"/> 为 <c>unll</c>时引发该异常。</exception>

		public void UpdateNotNull(TS44_01_CostLinkPersonInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
		} 

        /// <summary>
		/// 删除(更改本条记录的IsDelete字段)
		/// </summary>
		/// <param name="pEntity">实体对象</param>
		/// <exception cref="ArgumentNullException">当 <paramref name="pEntity"/> 为 <c>unll</c>时引发该异常。</exception>
		public void Delete(TS44_01_CostLinkPersonInfo pEntity)
		{
			Delete(pEntity, null);			
		}
		
        /// <summary>
        /// 删除(更改本条记录的IsDelete字段)
        /// </summary>
        /// <param name="pEntity">实体对象.</param>
        /// <exception cref="ArgumentNullException">当 <paramref name="pEntity"/> 为 <c>unll</c>时引发该异常。</exception>
		/// <exception cref="ArgumentNullException">当 主键属性为 <c>unll</c>时引发该异常。</exception>
        public void Delete(TS44_01_CostLinkPersonInfo pEntity, IDbTransaction pTran)
        {
			if(pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			// A missing key throws ArgumentException, not ArgumentNullException, before any
			// database work.
			if(pEntity.TID == null)
			{
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			// Passes on to the Guid-based overload, so entity deletion and id deletion run the
			// same soft-delete statement.
			Delete(pEntity.TID, pTran);
        }
        
		/// <summary>
		/// 删除(更改本条记录的IsDelete字段)
		/// </summary>
		/// <param name="pID">实体对象的主键</param>
		public void Delete(Guid? pID, IDbTransaction pTran)
		{
		    // A null id is ignored silently. No statement is sent.
		    if(pID==null)
		    {
		        return;
		    }
			StringBuilder SQLString=new StringBuilder();
			// This is a soft delete. It sets IsDelete=1, and LastUpdateDateTime comes from the
			// server's getdate(), not the client clock used by Create and Update. The statement
			// does not test IsDelete, so deleting an already deleted row refreshes its stamp.
			SQLString.AppendFormat("update [TS44_01_CostLinkPerson] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

			// LastUpdatePersonID is typed NVarChar here, while Create and Update send it as
			// VarChar.
			SqlParameter[] parameters = {
											new SqlParameter(){ParameterName = "@LastUpdatePersonID", SqlDbType=SqlDbType.NVarChar,Size =50,Value =CurrentUserInfo.PersonID},
											new SqlParameter(){ParameterName = "@SchoolID", SqlDbType=SqlDbType.VarChar,Size =50,Value =CurrentUserInfo.SchoolID},
											new SqlParameter(){ParameterName = "@TID", SqlDbType=SqlDbType.UniqueIdentifier,Size =16,Value =pID},
										};
			
			if(pTran!=null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,SQLString.ToString(),parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text,SQLString.ToString(),parameters);
			}
		}

		/// <summary>
		/// Explicit interface form. A non-Guid, non-null pID throws InvalidCastException at the
		/// cast.
		/// </summary>
		void ICRUDable<TS44_01_CostLinkPersonInfo>.Delete(object pID, IDbTransaction pTran)
        { 
            this.Delete((Guid?)pID, pTran);
        }

		/// <summary>
		/// 删除(更改本条记录的IsDelete字段)
		/// </summary>
        /// <param name="pEntities">对象数组.</param>
        /// <param name="pTran">事务类。</param>
        /// <exception cref="ArgumentNullException">当 <paramref name="pEntity"/> 为 <c>unll</c>时引发该异常。</exception>
		public void Delete(TS44_01_CostLinkPersonInfo[] pEntities, IDbTransaction pTran)
        {
            // Ids are collected first, and the loop throws on a null element before anything is
            // sent. One null entry therefore stops the whole batch. Entities whose TID is null go
            // through as null ids.
            var ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            Delete(ids, pTran);
        }
        
		/// <summary>
		/// 删除(更改本条记录的IsDelete字段)
		/// </summary>
        /// <param name="pEntities">对象数组.</param>
        /// <exception cref="ArgumentNullException">当 <paramref name="pEntity"/> 为 <c>unll</c>时引发该异常。</exception>
		public void Delete(TS44_01_CostLinkPersonInfo[] pEntities)
        {
            Delete(pEntities, null);
        }
        
		public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }
        
		/// <summary>
		/// 删除(更改本条记录的IsDelete字段)
		/// </summary>
        /// <param name="pIDs">实体对象的主键.</param>
        /// <param name="pTran">事务类。</param>
		public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty id array returns without touching the database, which also avoids
            // building an empty "in ()" list.
            if (pIDs == null || pIDs.Length == 0) return;

            StringBuilder SQLString=new StringBuilder();
            StringBuilder strIDs = new StringBuilder();
            foreach (Guid? id in pIDs)
            {
                // Each id is quoted and followed by a comma, for example "'id1','id2',". The
                // Substring below cuts the final comma, giving "in ('id1','id2')". A null Guid?
                // formats as an empty string and becomes ''.
                strIDs.AppendFormat("'{0}',", id.ToString());
            }

            SQLString = new StringBuilder();
            // The whole batch is one UPDATE, limited to the current school. Ids belonging to other
            // schools are left alone, with no error.
            SQLString.Append("update [TS44_01_CostLinkPerson] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                "where [TID] in (" + strIDs.ToString().Substring(0, strIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] parameters = {
											new SqlParameter(){ParameterName = "@LastUpdatePersonID", SqlDbType=SqlDbType.NVarChar,Size =50,Value =CurrentUserInfo.PersonID},
											new SqlParameter(){ParameterName = "@SchoolID", SqlDbType=SqlDbType.VarChar,Size =50,Value =CurrentUserInfo.SchoolID},
								};

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, SQLString.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, SQLString.ToString(), parameters);
            }

        }

        void ICRUDable<TS44_01_CostLinkPersonInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element while ToArray enumerates. Anything other than a
            // boxed Guid or null throws InvalidCastException before Delete runs.
            Guid?[] ids = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Guid?>(pIDs));
            this.Delete(ids, pTran);
        }


        void ICRUDable<TS44_01_CostLinkPersonInfo>.Delete(object[] pIDs)
        {
            Guid?[] ids = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Guid?>(pIDs));
            this.Delete(ids, null);
        }
        #endregion

        #region	IQueryable<XXXInfo> 成员
        
        #region hard code 
        #region 条件查询
        /// <summary>
        /// 按照指定条件查询记录
        /// </summary>
        /// <param name="pWhereConditions">查询条件数组。</param>
        /// <param name="pOrderBys">排序条件数组。</param>
        /// <returns>查询所返回的可枚举结果</returns>
        public TS44_01_CostLinkPersonInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder SQLString=new StringBuilder();
			// The base filter always hides soft-deleted rows and other schools. Whatever the two
			// SQLUtil helpers return is appended verbatim after it, so the combined text is the
			// whole statement.
			SQLString.AppendFormat("select * from [TS44_01_CostLinkPerson] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);
			
			SQLString.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			SQLString.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            
            List<TS44_01_CostLinkPersonInfo> list=new List<TS44_01_CostLinkPersonInfo>();
            using (var dr = this.SQLHelper.ExecuteReader(SQLString.ToString()))
            {
                while (dr.Read())
                {
					TS44_01_CostLinkPersonInfo instance;
					Load(dr, out instance);
					list.Add(instance);
                }
            }
			return list.ToArray();
        }
        
        /// <summary>
        /// 按照指定条件获取分页对象
        /// </summary>
        /// <param name="pWhereConditions">查询条件数组。</param>
        /// <param name="pOrderBys">排序条件数组。</param>
        /// <param name="pPageSize">分页大小</param>
        /// <param name="pCurrentPageIndex">当前为第几页,从0开始</param>
        /// <returns>查询所返回的可枚举结果</returns>

        public PagedQueryResult<TS44_01_CostLinkPersonInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder SQLString=new StringBuilder();
            StringBuilder SQLOrderString=new StringBuilder();
            StringBuilder SQLCountString=new StringBuilder();
			// The text starts without "select", because the ROW_NUMBER wrapper is inserted in
			// front of it later. The count query repeats the same filter, so RowCount matches the
			// rows that are paged.
			SQLString.AppendFormat(" * from [TS44_01_CostLinkPerson]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
			SQLCountString.AppendFormat("select count(1) from [TS44_01_CostLinkPerson]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
			
			// Each condition's expression is joined with "and" to both the page query and the
			// count query. A null array leaves only the base filter.
			if (pWhereConditions != null)
			{
				foreach (IWhereCondition wc in pWhereConditions)
				{
					SQLString.AppendFormat(" and {0}", wc.GetExpression()); 
					SQLCountString.AppendFormat(" and {0}", wc.GetExpression());
				}
			}
			if (pOrderBys != null && pOrderBys.Length > 0)
			{
				foreach (OrderBy ob in pOrderBys)
				{
					// Field names are wrapped in brackets, and any "]" is doubled, so "a]b"
					// becomes "[a]]b]". A null name becomes "[]". A direction other than Asc sorts
					// descending.
					SQLOrderString.AppendFormat("[{0}] {1},", (ob.FieldName ?? string.Empty).Replace("]", "]]"), ob.Direction == OrderByDirections.Asc ? "asc" : "desc");
				}
				SQLOrderString.Remove(SQLOrderString.Length - 1, 1);
			}
			else
			{
				// With no sort given, rows are numbered by TID descending, so paging order is
				// still fixed.
				SQLOrderString.AppendFormat("[TID] desc");
			}
			// The filtered select becomes a derived table numbered by ___rn in the chosen order,
			// for example "select * from (select row_number() over(order by [TID] desc) as ___rn,
			// * from ...".
			SQLString.Insert(0, "select * from (select row_number() over(order by " + SQLOrderString.ToString() + ") as ___rn,");
			// The page index is zero-based. With pPageSize 10 and pCurrentPageIndex 2 the window
			// is ___rn >20 and ___rn <=30, which is rows 21 to 30.
			SQLString.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * (pCurrentPageIndex), pPageSize * (pCurrentPageIndex + 1));
            PagedQueryResult<TS44_01_CostLinkPersonInfo> result=new PagedQueryResult<TS44_01_CostLinkPersonInfo>();
            List<TS44_01_CostLinkPersonInfo> list=new List<TS44_01_CostLinkPersonInfo>();
            using(var dr=SQLHelper.ExecuteReader(SQLString.ToString()))
            {
                while (dr.Read())
                {
					TS44_01_CostLinkPersonInfo instance;
					Load(dr, out instance);
					list.Add(instance);
                }
            }
            result.Entities = list.ToArray();

            // A second round trip counts every matching row, not just the page. The count and the
            // page are not read in one transaction.
            object obj = SQLHelper.ExecuteScalar(SQLCountString.ToString());
            var cnt = Convert.ToInt32(obj);
            result.RowCount = cnt;
            int iMod;
            // This rounds the page count up. For example, 25 rows with a page size of 10 gives 2
            // remainder 5, so PageCount is 3. A page size of 0 throws DivideByZeroException here,
            // after the page query has already run.
            result.PageCount = Math.DivRem(cnt, pPageSize, out iMod);
            if (iMod > 0)
                result.PageCount++;
            return result;
        }
        #endregion
        
        #region 按实体查询
        /// <summary>
		/// 按照指定条件查询记录
		/// </summary>
		/// <param name="pQueryEntity">查询实体。</param>
		/// <param name="pOrderBys">排序条件数组。</param>
		/// <returns>查询所返回的可枚举结果</returns>
        public TS44_01_CostLinkPersonInfo[] QueryByEntity(TS44_01_CostLinkPersonInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            return Query(GetWhereConditionByEntity(pQueryEntity), pOrderBys);
        }
        
        /// <summary>
        /// 按照指定条件获取分页对象
        /// </summary>
        /// <param name="pQueryEntity">查询实体。</param>
        /// <param name="pOrderBys">排序条件数组。</param>
        /// <param name="pPageSize">分页大小</param>
        /// <param name="pCurrentPageIndex">当前为第几页,从0开始</param>
        /// <returns>查询所返回的可枚举结果</returns>
        public PagedQueryResult<TS44_01_CostLinkPersonInfo> PagedQueryByEntity(TS44_01_CostLinkPersonInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            var whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// Each non-null property becomes one equality condition, and the conditions are joined
        /// with "and" by the query methods. SchoolID and IsDelete are skipped because Query and
        /// PagedQuery already filter on them. An entity with every property null gives an empty
        /// array, which returns all live rows of the school.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(TS44_01_CostLinkPersonInfo pQueryEntity)
        {
			List<EqualsCondition> conditionList = new List<EqualsCondition>();
			if(pQueryEntity.TID!=null)
			{
				conditionList.Add(new EqualsCondition(){FieldName="TID",Value = pQueryEntity.TID});
			}
			if(pQueryEntity.CreateDateTime!=null)
			{
				conditionList.Add(new EqualsCondition(){FieldName="CreateDateTime",Value = pQueryEntity.CreateDateTime});
			}
			if(pQueryEntity.CreatePersonID!=null)
			{
				conditionList.Add(new EqualsCondition(){FieldName="CreatePersonID",Value = pQueryEntity.CreatePersonID});
			}
			if(pQueryEntity.LastUpdateDateTime!=null)
			{
				conditionList.Add(new EqualsCondition(){FieldName="LastUpdateDateTime",Value = pQueryEntity.LastUpdateDateTime});
			}
			if(pQueryEntity.LastUpdatePersonID!=null)
			{
				conditionList.Add(new EqualsCondition(){FieldName="LastUpdatePersonID",Value = pQueryEntity.LastUpdatePersonID});
			}
			if(pQueryEntity.CostID!=null)
			{
				conditionList.Add(new EqualsCondition(){FieldName="CostID",Value = pQueryEntity.CostID});
			}
			if(pQueryEntity.PersonID!=null)
			{
				conditionList.Add(new EqualsCondition(){FieldName="PersonID",Value = pQueryEntity.PersonID});
			}
            return conditionList.ToArray();
        }
        
        #endregion
        
        #endregion
        
#endregion

#endregion

#region 数据载入方法
        /// <summary>
        /// 从DataReader载入数据到MODEL
        /// </summary>
        /// <param name="pReader">数据读取器</param>
        /// <param name="pInstance">输出的MODEL</param>
		public static void Load(IDataReader pReader, out TS44_01_CostLinkPersonInfo pInstance)
        {
			// A fresh entity is built for each row. Columns that are DBNull keep the property's
			// default.
			pInstance = new TS44_01_CostLinkPersonInfo();
            // Each loaded entity gets a new PersistenceHandle, and its Load method is called
            // before any field is copied.
            pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();
			// Columns are read by name, so the reader must return all nine columns; the callers'
			// "select *" provides them. Each cast requires the column's database type to match,
			// for example uniqueidentifier for TID and int for IsDelete.
			if(pReader["TID"] != DBNull.Value)
			{
				pInstance.TID = (Guid?)pReader["TID"];
			}
			if(pReader["SchoolID"] != DBNull.Value)
			{
				pInstance.SchoolID = (string)pReader["SchoolID"];
			}
			if(pReader["CreateDateTime"] != DBNull.Value)
			{
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			}
			if(pReader["CreatePersonID"] != DBNull.Value)
			{
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			}
			if(pReader["LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			}
			if(pReader["LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			}
			if(pReader["IsDelete"] != DBNull.Value)
			{
				pInstance.IsDelete = (int?)pReader["IsDelete"];
			}
			if(pReader["CostID"] != DBNull.Value)
			{
				pInstance.CostID = (string)pReader["CostID"];
			}
			if(pReader["PersonID"] != DBNull.Value)
			{
				pInstance.PersonID = (string)pReader["PersonID"];
			}
        }
        

#endregion 
		
#region 其它方法

/// <summary>
/// Despite the parameter name, TID is matched against the CostID column. All live links of that
/// cost in the current school are soft-deleted in one statement.
/// </summary>
public void DeleteByCostID(string TID,IDbTransaction pTran) 
        {
            StringBuilder SQLString = new StringBuilder();
            // Only rows with IsDelete=0 are stamped, so links that were already deleted keep their
            // earlier update time and person.
            SQLString.Append(@"
                    Update [TS44_01_CostLinkPerson] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 
                    where [CostID]=@CostID and IsDelete=0 and SchoolID=@SchoolID");

            SqlParameter[] parameters = {
											new SqlParameter(){ParameterName = "@LastUpdatePersonID", SqlDbType=SqlDbType.VarChar,Size =50,Value =CurrentUserInfo.PersonID ?? string.Empty},
											new SqlParameter(){ParameterName = "@CostID", SqlDbType=SqlDbType.VarChar,Size =50,Value =TID ?? string.Empty},
											new SqlParameter(){ParameterName = "@SchoolID", SqlDbType=SqlDbType.VarChar,Size =50,Value =CurrentUserInfo.SchoolID ?? string.Empty},
										};

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, SQLString.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, SQLString.ToString(), parameters);
            }
        
        }
	#endregion
	}
}
