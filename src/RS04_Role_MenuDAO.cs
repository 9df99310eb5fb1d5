/*
 * Reads and writes rows of the RS04_Role_Menu table, which pairs a RoleID with a MenuID plus a
 * sort value and a remark, always limited to the school of the current user. Writes stamp audit
 * columns (creator, last updater, timestamps) from CurrentUserInfo. Deletes are soft: they set
 * IsDelete to 1, and every read except GetAll(true) filters on IsDelete=0. Each reading method
 * builds SQL text, runs it through SQLHelper and turns each returned row into an entity with the
 * static Load method. Overloads without a transaction pass null to the ones that take one, and the
 * object-typed interface members cast their keys to Guid? and forward to the typed versions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Data;
using System.Data.SqlClient;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
    /// <summary>
    /// Implements the CRUD and query interfaces for RS04_Role_MenuInfo; every statement below reads
    /// SchoolID and PersonID from CurrentUserInfo to filter by school and fill audit columns.
    /// </summary>
    public class RS04_Role_MenuDAO : DALMERO.DAL.Base.BaseWSDAO, ICRUDable<RS04_Role_MenuInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<RS04_Role_MenuInfo>
	{
		/// <summary>
		/// The user info is handed to the base class; the SchoolID and PersonID later read through
		/// CurrentUserInfo decide which school's rows are visible and who is recorded as creator or
		/// updater.
		/// </summary>
		public RS04_Role_MenuDAO(WSUserInfo pUserInfo) : base(pUserInfo){}

		#region ICRUDable 成员

		#region Create

        /// <summary>
        /// 创建一条数据
        /// </summary>
		/// <param name="pEntity">传入实体</param>
        public void Create(RS04_Role_MenuInfo pEntity)
        {
            // A null transaction makes the worker overload run the insert on its own, outside any
            // transaction.
            Create(pEntity, null);
        }

		/// <summary>
        /// 在指定的事务中创建一条数据
        /// </summary>
		/// <param name="pEntity">传入实体</param>
        /// <param name="pTran">指定的事务</param>
        public void Create(RS04_Role_MenuInfo pEntity, System.Data.IDbTransaction pTran)
        {
			if (pEntity == null) throw new ArgumentNullException("pEntity");
            // A SchoolID supplied by the caller is overwritten, so rows are inserted only for the
            // current user's school; the passed entity itself is changed, so the caller sees the
            // stamped values afterwards.
            pEntity.SchoolID =  CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime = System.DateTime.Now;
			pEntity.CreatePersonID = CurrentUserInfo.PersonID;
			
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			
			// New rows start as not deleted; IsDelete=0 is what GetByID, Query and PagedQuery
			// filter on.
			pEntity.IsDelete = 0;
			
			
            // TID is not generated here: whatever key the entity carries is inserted as it is, so
            // callers assign it before calling.
            StringBuilder dSql = new StringBuilder();
            dSql.Append("insert into [RS04_Role_Menu](");
dSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[RoleID],[MenuID],[sort],[Remark])");
dSql.Append(" values (");
dSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@RoleID,@MenuID,@sort,@Remark);");

            // Parameter order must match the index assignments below, from paras[0] for @TID to
            // paras[10] for @Remark.
            SqlParameter[] paras = new SqlParameter[] {
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
new SqlParameter("@SchoolID", SqlDbType.VarChar, 50),
new SqlParameter("@CreateDateTime", SqlDbType.DateTime, 8),
new SqlParameter("@CreatePersonID", SqlDbType.VarChar, 50),
new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
new SqlParameter("@IsDelete", SqlDbType.Int, 4),
new SqlParameter("@RoleID", SqlDbType.VarChar, 50),
new SqlParameter("@MenuID", SqlDbType.VarChar, 50),
new SqlParameter("@sort", SqlDbType.Int, 4),
new SqlParameter("@Remark", SqlDbType.VarChar, 50)
			};
			
			paras[0].Value = pEntity.TID;
paras[1].Value = pEntity.SchoolID;
paras[2].Value = pEntity.CreateDateTime;
paras[3].Value = pEntity.CreatePersonID;
paras[4].Value = pEntity.LastUpdateDateTime;
paras[5].Value = pEntity.LastUpdatePersonID;
paras[6].Value = pEntity.IsDelete;
paras[7].Value = pEntity.RoleID;
paras[8].Value = pEntity.MenuID;
paras[9].Value = pEntity.sort;
paras[10].Value = pEntity.Remark;

            // With a transaction the command joins it through a cast to SqlTransaction, so any
            // other IDbTransaction type makes the cast throw InvalidCastException; without one,
            // SQLHelper runs the statement by itself.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, dSql.ToString(), paras);
			}
			else
			{
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, dSql.ToString(), paras);
			}		
		}
		#endregion Create

		#region GetByID

		/// <summary>
        /// 读取一条数据
        /// </summary>
		/// <param name="pID">实体标识</param>
        /// <returns></returns>
        public RS04_Role_MenuInfo GetByID(Guid? pID)
        {
			// A null key returns null without touching the database.
			if (!pID.HasValue) return null;
			string dIDString = pID.ToString();

            StringBuilder dSql = new StringBuilder();
			
			
			// The row must match the key, must not be soft-deleted and must belong to the current
			// user's school; otherwise no row comes back and the result stays null.
			dSql.AppendFormat("select * from [RS04_Role_Menu] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",dIDString,CurrentUserInfo.SchoolID);
			
            RS04_Role_MenuInfo dResult = null;
            using (SqlDataReader dReader = this.SQLHelper.ExecuteReader(dSql.ToString()))
            {
                // Only the first row is loaded; the break leaves the loop after it.
                while (dReader.Read())
                {
                    RS04_Role_MenuDAO.Load(dReader,out dResult);break;
                }
            }

            return dResult;
		}

		/// <summary>
		/// 读取一条数据
		/// </summary>
		/// <param name="pID">实体标识</param>
		/// <returns></returns>
		RS04_Role_MenuInfo ICRUDable<RS04_Role_MenuInfo>.GetByID(object pID)
		{
			// Unboxing to Guid? accepts null or a boxed Guid; a null key then yields null from
			// GetByID, and any other type makes the cast throw InvalidCastException.
			Guid? dID = (Guid?)pID;
			return this.GetByID(dID);
		}
		#endregion GetByID

		#region GetAll

        /// <summary>
        /// 读取整张表的数据
        /// </summary>
        /// <returns></returns>
		public RS04_Role_MenuInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder dSql = new StringBuilder();

            // With pIncludeDeleted true, the IsDelete filter is dropped and soft-deleted rows are
            // returned too; both branches still limit the rows to the current school.
            if (pIncludeDeleted)
            {                
				// 1=1 gives the school filter an existing where clause it can join with 'and'.
				dSql.AppendFormat("select * from [RS04_Role_Menu] where 1=1 ");
				dSql.AppendFormat(" and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
            else
            {
                dSql.AppendFormat("select * from [RS04_Role_Menu] where IsDelete=0 ");				
				dSql.AppendFormat(" and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
			
			List<RS04_Role_MenuInfo> dResult = new List<RS04_Role_MenuInfo>();
			using (SqlDataReader dReader = this.SQLHelper.ExecuteReader(dSql.ToString()))
			{
			   // Every row of the filtered set is loaded; when no row matches, the result is an
			   // empty array, not null.
			   while (dReader.Read())
			   {
			       RS04_Role_MenuInfo dEntity;
			       RS04_Role_MenuDAO.Load(dReader,out dEntity);
			       dResult.Add(dEntity);
			   }
			}

			return dResult.ToArray();
		}

        /// <summary>
        /// 读取整张表的数据
        /// </summary>
        /// <returns></returns>
		public RS04_Role_MenuInfo[] GetAll()
		{
			// By default soft-deleted rows are left out.
			return this.GetAll(false);
		}
		#endregion GetAll

		#region Update

		/// <summary>
        /// 在指定的事务中更新一条数据
        /// </summary>
		/// <param name="pEntity">传入实体</param>
        /// <param name="pTran">指定的事务</param>
		public void Update(RS04_Role_MenuInfo pEntity, System.Data.IDbTransaction pTran)
		{
			if (pEntity == null) throw new ArgumentNullException("pEntity");
            // As in Create, SchoolID and the last-update stamps are written back into the caller's
            // entity.
            pEntity.SchoolID =  CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = System.DateTime.Now; pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			

			StringBuilder dSql = new StringBuilder();
			dSql.Append("update [RS04_Role_Menu] set ");
			// Every editable column is written, so a null RoleID, MenuID, sort or Remark on the
			// entity sets that column to null; the creation audit columns, SchoolID and IsDelete
			// are not changed here, and UpdateNotNull is the variant that skips nulls.
			dSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[RoleID]=@RoleID,[MenuID]=@MenuID,[sort]=@sort,[Remark]=@Remark");
			// Matching on SchoolID as well as TID means a key from another school updates no row,
			// and no error is raised.
			dSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			SqlParameter[] paras = new SqlParameter[] {
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
new SqlParameter("@RoleID", SqlDbType.VarChar,50),
new SqlParameter("@MenuID", SqlDbType.VarChar,50),
new SqlParameter("@sort", SqlDbType.Int,4),
new SqlParameter("@Remark", SqlDbType.VarChar,50),
new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
new SqlParameter("@SchoolID", SqlDbType.VarChar,50)
			};
			
			paras[0].Value = pEntity.LastUpdateDateTime;
paras[1].Value = pEntity.LastUpdatePersonID;
paras[2].Value = pEntity.RoleID;
paras[3].Value = pEntity.MenuID;
paras[4].Value = pEntity.sort;
paras[5].Value = pEntity.Remark;
paras[6].Value = pEntity.TID;
// The where value is taken from CurrentUserInfo directly, the same value just stamped on the
// entity.
paras[7].Value = CurrentUserInfo.SchoolID;

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, dSql.ToString(), paras);
			}
			else
			{
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, dSql.ToString(), paras);
			}
		}

        /// <summary>
        /// 更新一条数据
        /// </summary>
		/// <param name="pEntity">传入实体</param>
        public void Update(RS04_Role_MenuInfo pEntity)
        {
            // Runs the full update without a transaction.
            Update(pEntity,null);
        }
		#endregion Update
		
		#region UpdateNotNull
		/// <summary>
        /// 在指定的事务中更新一条数据
        /// </summary>
		/// <param name="pEntity">传入实体</param>
        /// <param name="pTran">指定的事务</param>
		public void UpdateNotNull(RS04_Role_MenuInfo pEntity, System.Data.IDbTransaction pTran)
		{
            if (pEntity == null) throw new ArgumentNullException("pEntity");

		 	pEntity.SchoolID =  CurrentUserInfo.SchoolID;
			  pEntity.LastUpdateDateTime = System.DateTime.Now; pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			
			
			// Set when any column is added to the set clause; if none is, the method returns
			// before building the where clause or running anything.
			bool dIsExcuteUpdate = false;
			List<SqlParameter> dParaList = new List<SqlParameter>();

            StringBuilder dSql = new StringBuilder();
			dSql.Append("update [RS04_Role_Menu] set ");


			
			// Each block below adds 'column=@param,' and a matching parameter only when the
			// property is non-null, so null properties leave their columns untouched; for example,
			// with a non-null PersonID and only MenuID and Remark set, the set clause holds
			// LastUpdateDateTime, LastUpdatePersonID, MenuID and Remark.
			if (pEntity.LastUpdateDateTime != null)
			{				
				dSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				
				SqlParameter dPara = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
				dPara.Value = pEntity.LastUpdateDateTime;
				dParaList.Add(dPara);				

                dIsExcuteUpdate = true;
				
			}
			if (pEntity.LastUpdatePersonID != null)
			{				
				dSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				
				SqlParameter dPara = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
				dPara.Value = pEntity.LastUpdatePersonID;
				dParaList.Add(dPara);				

                dIsExcuteUpdate = true;
				
			}
			if (pEntity.RoleID != null)
			{				
				dSql.Append("[RoleID]=@RoleID,");
				
				SqlParameter dPara = new SqlParameter("@RoleID", SqlDbType.VarChar, 50);
				dPara.Value = pEntity.RoleID;
				dParaList.Add(dPara);				

                dIsExcuteUpdate = true;
				
			}
			if (pEntity.MenuID != null)
			{				
				dSql.Append("[MenuID]=@MenuID,");
				
				SqlParameter dPara = new SqlParameter("@MenuID", SqlDbType.VarChar, 50);
				dPara.Value = pEntity.MenuID;
				dParaList.Add(dPara);				

                dIsExcuteUpdate = true;
				
			}
			if (pEntity.sort != null)
			{				
				dSql.Append("[sort]=@sort,");
				
				SqlParameter dPara = new SqlParameter("@sort", SqlDbType.Int, 4);
				dPara.Value = pEntity.sort;
				dParaList.Add(dPara);				

                dIsExcuteUpdate = true;
				
			}
			if (pEntity.Remark != null)
			{				
				dSql.Append("[Remark]=@Remark,");
				
				SqlParameter dPara = new SqlParameter("@Remark", SqlDbType.VarChar, 50);
				dPara.Value = pEntity.Remark;
				dParaList.Add(dPara);				

                dIsExcuteUpdate = true;
				
			}
			
			if(!dIsExcuteUpdate)
			{
				return;
			}

            // Drops the trailing comma left by the last appended assignment, so
            // '[Remark]=@Remark,' becomes '[Remark]=@Remark'.
            dSql.Remove(dSql.Length - 1, 1);
			
			// The where parameters are appended after the set parameters; SqlClient binds them by
			// name, so their position in the list does not matter.
			dSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter dWherePara = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
			dWherePara.Value = pEntity.TID;
			dParaList.Add(dWherePara);
			SqlParameter dSchoolPara = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
			dSchoolPara.Value = CurrentUserInfo.SchoolID;
			dParaList.Add(dSchoolPara);

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, dSql.ToString(), dParaList.ToArray());
			}
		    else
			{
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, dSql.ToString(), dParaList.ToArray());
			}		
		}

        /// <summary>
        /// 更新一条数据
        /// </summary>
		/// <param name="pEntity">传入实体</param>
        public void UpdateNotNull(RS04_Role_MenuInfo pEntity)
        {
            // Runs the partial update without a transaction.
            UpdateNotNull(pEntity, null);
        }
		#endregion UpdateNotNull
		

		#region Delete

        /// <summary>
        /// 在不使用事务中根据实体主键删除该实体在数据库中的记录
        /// </summary>
        /// <param name="pEntity">传入实体</param>
		public void Delete(RS04_Role_MenuInfo pEntity)
        {
            // Runs the soft delete without a transaction.
            Delete(pEntity,null);
        }

        /// <summary>
        /// 在指定的事务中根据实体主键删除该实体在数据库中的记录
        /// </summary>
        /// <param name="pEntity">传入实体</param>
        /// <param name="pTran">指定的事务</param>
		public void Delete(RS04_Role_MenuInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null) throw new ArgumentNullException("pEntity");
			// An entity without a key is rejected with ArgumentException, while Delete(Guid?, ...)
			// returns silently for a null key.
			if(!pEntity.TID.HasValue) throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");

			this.Delete(pEntity.TID, pTran);
        }
		

        /// <summary>
        /// 在指定的事务中根据实体主键删除数据库中对应的一条记录
        /// </summary>
        /// <param name="pID">指定的实体主键</param>
        /// <param name="pTran">指定的事务</param>
		public void Delete(Guid? pID,System.Data.IDbTransaction pTran)
		{
			// For a null key nothing is marked deleted and no error is raised.
			if (!pID.HasValue) return;
            StringBuilder dSql = new StringBuilder();
			
			
			// Soft delete: the row stays in the table with IsDelete=1, so reads filtering on
			// IsDelete=0 stop returning it; getdate() takes the time from the database server,
			// whereas Create and Update use the application's clock.
			dSql.AppendFormat("update [RS04_Role_Menu] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] dParams = new SqlParameter[]
			{
				new SqlParameter(){ParameterName="@LastUpdatePersonID", SqlDbType=SqlDbType.NVarChar, Size=50,Value=CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName="@SchoolID", SqlDbType=SqlDbType.VarChar, Size=50,Value=CurrentUserInfo.SchoolID},
				new SqlParameter(){ParameterName="@TID", SqlDbType=SqlDbType.UniqueIdentifier, Size=16,Value=pID}
			};
			
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, dSql.ToString(),dParams);
			}
		    else
			{
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, dSql.ToString(),dParams);
			}
		}
		
		/// <summary>
        /// 在指定的事务中根据实体主键删除数据库中对应的一条记录
        /// </summary>
        /// <param name="pID">指定的实体主键</param>
        /// <param name="pTran">指定的事务</param>
		void ICRUDable<RS04_Role_MenuInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
		{
			// Same unboxing rule as the interface GetByID: null or a boxed Guid, anything else
			// throws InvalidCastException.
			Guid? dID = (Guid?)pID;
			this.Delete(dID,pTran);
		}
		
		/// <summary>
        /// 在指定的事务中根据实体主键删除该实体在数据库中的记录
        /// </summary>
        /// <param name="pEntities">传入实体</param>
        /// <param name="pTran">指定的事务</param>
		public void Delete(RS04_Role_MenuInfo[] pEntities, System.Data.IDbTransaction pTran)
        {
            // Keys are collected first, so a null element stops the call before any row is
            // changed.
            Guid?[] dIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length;i++ )
            {
                // A null element aborts the whole batch with ArgumentNullException before the
                // update runs.
                if (pEntities[i] == null) throw new ArgumentNullException("pEntity");
                dIDs[i] = pEntities[i].TID;
            }

			// All keys go to one update statement, so the batch is marked deleted in a single
			// round trip.
			this.Delete(dIDs,pTran);
        }

		/// <summary>
        /// 在不使用事务中根据实体主键删除该实体在数据库中的记录
        /// </summary>
        /// <param name="pEntities">传入实体</param>
		public void Delete(RS04_Role_MenuInfo[] pEntities)
        {
			this.Delete(pEntities,null);
        }
		
		/// <summary>
        /// 在不使用事务中根据实体主键删除数据库中的对应记录
        /// </summary>
        /// <param name="pIDs">传入实体主键</param>
		public void Delete(Guid?[] pIDs)
		{
			this.Delete(pIDs, null);
		}

        /// <summary>
        /// 在指定的事务中根据实体主键删除数据库中的对应记录
        /// </summary>
        /// <param name="pIDs">传入实体主键</param>
        /// <param name="pTran">指定的事务</param>
		public void Delete(Guid?[] pIDs, System.Data.IDbTransaction pTran)
        {
			// A null or empty key array does nothing, which also keeps the in list below from
			// being empty.
			if (pIDs == null || pIDs.Length == 0) return;
            StringBuilder dWhere = new StringBuilder();
			foreach (Guid? dItem in pIDs)
			{
				// Each key is written quoted and followed by a comma, so two keys give two quoted
				// values separated by a comma plus one trailing comma.
				dWhere.AppendFormat("'{0}',",dItem.ToString());
			}

            StringBuilder dSql = new StringBuilder();
			// The Substring cuts the trailing comma from the in list; the current person and
			// school are still passed as parameters, and listed keys belonging to another school
			// are left unchanged.
			dSql.Append("update [RS04_Role_Menu] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " + " where [TID] in (" + dWhere.ToString().Substring(0, dWhere.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
			SqlParameter[] dParams = new SqlParameter[]
			{
				new SqlParameter(){ParameterName="@LastUpdatePersonID", SqlDbType=SqlDbType.NVarChar, Size=50,Value=CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName="@SchoolID", SqlDbType=SqlDbType.VarChar, Size=50,Value=CurrentUserInfo.SchoolID}
			};
			
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, dSql.ToString(),dParams);
			}
		    else
			{
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, dSql.ToString(),dParams);
			}
		}
		
		
		/// <summary>
        /// 在指定的事务中根据实体主键删除数据库中的对应记录
        /// </summary>
        /// <param name="pIDs">传入实体主键</param>
        /// <param name="pTran">指定的事务</param>
		void ICRUDable<RS04_Role_MenuInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
		{
			// Cast<Guid?> unboxes each element, so every element must be null or a boxed Guid, or
			// enumerating the cast throws InvalidCastException.
			Guid?[] dIDs = pIDs.Cast<Guid?>().ToArray();
			this.Delete(dIDs, pTran);
		}
		
		/// <summary>
        /// 在不使用事务中根据实体主键删除数据库中的对应记录
        /// </summary>
        /// <param name="pIDs">传入实体主键</param>
		void ICRUDable<RS04_Role_MenuInfo>.Delete(object[] pIDs)
		{
		    Guid?[] dIDs = pIDs.Cast<Guid?>().ToArray();
			this.Delete(dIDs, null);
		}
		#endregion Delete
		
		#endregion

		#region IQueryable 成员
		
		#region Query
		/// <summary>
        /// 根据一系列查询条件查询出对应的实体
        /// </summary>
        /// <param name="pWhereConditions">查询条件数组</param>
        /// <param name="pOrderBys">排序方式</param>
        /// <returns>返回实体数组</returns>
        public RS04_Role_MenuInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder dSql = new StringBuilder();
            // Base filter: only live rows of the current school; the caller's conditions and
            // ordering are appended after it.
            dSql.AppendFormat("select * from [RS04_Role_Menu] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            dSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            dSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

			List<RS04_Role_MenuInfo> dResult = new List<RS04_Role_MenuInfo>();
            using (SqlDataReader dReader = this.SQLHelper.ExecuteReader(dSql.ToString()))
            {
				// An empty result gives an empty array, not null.
				while (dReader.Read())
				{
					RS04_Role_MenuInfo dEntity;
					RS04_Role_MenuDAO.Load(dReader,out dEntity);
					dResult.Add(dEntity);
				}
			}
			return dResult.ToArray();
		}
		#endregion Query

        #region PagedQuery
		/// <summary>
        /// 根据一系列查询条件分页查询对应的实体，结果中包含分页信息
        /// </summary>
        /// <param name="pWhereConditions">查询条件数组</param>
        /// <param name="pOrderBys">排序方式</param>
        /// <param name="pPageSize">每页记录数</param>
        /// <param name="pCurrentPageIndex">当前页</param>
        /// <returns>返回PagedQueryResult实例，包含实体实例数组与分页信息</returns>
        public PagedQueryResult<RS04_Role_MenuInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Three builders are used: the page query, a count query with the same filter, and the
            // order-by list used inside row_number().
            StringBuilder dSql = new StringBuilder();
			StringBuilder dCountSql = new StringBuilder();
			StringBuilder dOrderBySql = new StringBuilder();
			
			dSql.AppendFormat(@"select * from [RS04_Role_Menu]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
			dCountSql.AppendFormat(@"select count(1) from [RS04_Role_Menu]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
			
			// Each condition is added with 'and' to both the page SQL and the count SQL, so
			// RowCount counts the same filtered set the page is cut from.
			if (pWhereConditions != null)
			{
				foreach (IWhereCondition dWhere in pWhereConditions)
				{
					dSql.AppendFormat(" and {0}", dWhere.GetExpression());
					dCountSql.AppendFormat(" and {0}", dWhere.GetExpression());
				}
			}

			if (pOrderBys != null && pOrderBys.Length > 0)
			{
				foreach (OrderBy dOrderBy in pOrderBys)
				{
					// Field names are put in brackets with any ']' doubled, and any direction
					// other than Asc becomes desc; for example, sort Asc then RoleID Desc gives '
					// [sort] asc, [RoleID] desc,'.
					dOrderBySql.AppendFormat(" [{0}] {1},", (dOrderBy.FieldName ?? string.Empty).Replace("]", "]]"), (dOrderBy.Direction == OrderByDirections.Asc ? "asc" : "desc"));
				}

				// Removes the trailing comma after the last order-by entry.
				dOrderBySql.Remove(dOrderBySql.Length - 1, 1);
			}
			else
				dOrderBySql.Append(" [TID] desc");
			
			// Wraps the filtered select so each row gets a 1-based ___rn according to the chosen
			// ordering; the page is then picked by that number.
			dSql.Insert(0, "select * from (select row_number() over(order by" + dOrderBySql.ToString() + ") as ___rn,t.* from (");
			// pCurrentPageIndex is zero-based: with page size 10 and index 2, the bounds are ___rn
			// > 20 and ___rn <= 30, so rows 21 to 30 are returned.
			dSql.AppendFormat(" ) as t ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex+1));
			
			
			PagedQueryResult<RS04_Role_MenuInfo> dResult = new PagedQueryResult<RS04_Role_MenuInfo>();
			List<RS04_Role_MenuInfo> dList = new List<RS04_Role_MenuInfo>();
            using (SqlDataReader dReader = this.SQLHelper.ExecuteReader(dSql.ToString()))
            {
				// Only the rows of the requested page are read here.
				while (dReader.Read())
				{
					RS04_Role_MenuInfo dEntity;
					RS04_Role_MenuDAO.Load(dReader,out dEntity);
					dList.Add(dEntity);
				}
			}
			dResult.Entities=dList.ToArray();
			
			// The count runs as a second statement, after the page reader has been disposed by the
			// using block.
			int dRowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(dCountSql.ToString()));
            dResult.RowCount = dRowCount;
            int dMod = 0;
            // Pages are rows divided by page size, rounded up: 25 rows at 10 per page give 2
            // remainder 5, so PageCount becomes 3. A page size of 0 makes Math.DivRem throw
            // DivideByZeroException after the page query has already run.
            dResult.PageCount = Math.DivRem(dRowCount, pPageSize, out dMod);
            if (dMod > 0) dResult.PageCount += 1;
			return dResult;
		}
		#endregion

        #region QueryByEntity
		/// <summary>
        /// 根据给定的实体查询条件对象查询一系列满足条件的实体
        /// </summary>
        /// <param name="pQueryEntity">实体查询条件对象</param>
        /// <param name="pOrderBys">排序方式数组</param>
        /// <returns>符合查询条件的实体数组</returns>
        public RS04_Role_MenuInfo[] QueryByEntity(RS04_Role_MenuInfo pQueryEntity, OrderBy[] pOrderBys)
        {
			// Only equality filters on non-null properties are produced; the school and IsDelete
			// filters come from Query itself.
			IWhereCondition[] dWhereConditions = GetWhereConditionByEntity(pQueryEntity);
			return this.Query(dWhereConditions, pOrderBys);
        }

		/// <summary>
        /// 根据给定的实体查询条件对象查询一系列满足条件的实体，并进行分页
        /// </summary>
        /// <param name="pQueryEntity">实体查询条件对象</param>
        /// <param name="pOrderBys">排序方式数组</param>
        /// <param name="pPageSize">每页记录数</param>
        /// <param name="pCurrentPageIndex">当前页</param>
        /// <returns></returns>
		public PagedQueryResult<RS04_Role_MenuInfo> PagedQueryByEntity(RS04_Role_MenuInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conditions as QueryByEntity, passed on to PagedQuery with the paging arguments
            // unchanged.
            IWhereCondition[] dWhereConditions = RS04_Role_MenuDAO.GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(dWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

		/// <summary>
		/// 根据RS04_Role_MenuInfo实体对象中不为null的属性作为相等条件进行and运算，属性与数据库列映射方式参见ORM配置文件
		/// </summary>
		/// <param name="pQueryEntity">提供查询条件的实体对象</param>
		/// <returns></returns>
		public static IWhereCondition[] GetWhereConditionByEntity(RS04_Role_MenuInfo pQueryEntity)
        {

            // Each non-null property of the sample becomes one field=value condition, and the
            // queries join them with 'and'; SchoolID and IsDelete are skipped because the queries
            // always add those. A sample with only RoleID set yields one condition, and an
            // all-null sample yields an empty array and so no extra filter.
            List<EqualsCondition> dResult = new List<EqualsCondition>();

            #region 根据实体构造where条件

			if (pQueryEntity.TID != null)
			{
                dResult.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
			
			if (pQueryEntity.CreateDateTime != null)
			{
                dResult.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			
			if (pQueryEntity.CreatePersonID != null)
			{
                dResult.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			
			if (pQueryEntity.LastUpdateDateTime != null)
			{
                dResult.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			
			if (pQueryEntity.LastUpdatePersonID != null)
			{
                dResult.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			
			if (pQueryEntity.RoleID != null)
			{
                dResult.Add(new EqualsCondition() { FieldName = "RoleID", Value = pQueryEntity.RoleID });
			}
			
			if (pQueryEntity.MenuID != null)
			{
                dResult.Add(new EqualsCondition() { FieldName = "MenuID", Value = pQueryEntity.MenuID });
			}
			
			if (pQueryEntity.sort != null)
			{
                dResult.Add(new EqualsCondition() { FieldName = "sort", Value = pQueryEntity.sort });
			}
			
			if (pQueryEntity.Remark != null)
			{
                dResult.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });
			}
			

            #endregion

            return dResult.ToArray(); 
        }
		
		#endregion
		#endregion

		#region Load
        /// <summary>
        /// 从DataReader的当前记录中加载数据、组装成一个实体对象
        /// </summary>
        /// <param name="pReader">DataReader</param>
        /// <param name="pInstance">返回组装的实体对象</param>
		public static void Load(IDataReader pReader,out RS04_Role_MenuInfo pInstance)
        {
            // A new entity is created for each row, with a new PersistenceHandle on which Load()
            // is called before the columns are copied.
            pInstance = new RS04_Role_MenuInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
			
			
// A column holding DBNull leaves the property at its default; other values are unboxed by direct
// cast, so column types must match: TID uniqueidentifier, the date columns datetime, IsDelete and
// sort int, the rest strings. A column missing from the result makes the reader's indexer throw.
if (pReader["TID"] != DBNull.Value) pInstance.TID = (Guid?)pReader["TID"];
if (pReader["SchoolID"] != DBNull.Value) pInstance.SchoolID = (string)pReader["SchoolID"];
if (pReader["CreateDateTime"] != DBNull.Value) pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
if (pReader["CreatePersonID"] != DBNull.Value) pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
if (pReader["LastUpdateDateTime"] != DBNull.Value) pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
if (pReader["LastUpdatePersonID"] != DBNull.Value) pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
if (pReader["IsDelete"] != DBNull.Value) pInstance.IsDelete = (int?)pReader["IsDelete"];
if (pReader["RoleID"] != DBNull.Value) pInstance.RoleID = (string)pReader["RoleID"];
if (pReader["MenuID"] != DBNull.Value) pInstance.MenuID = (string)pReader["MenuID"];
if (pReader["sort"] != DBNull.Value) pInstance.sort = (int?)pReader["sort"];
if (pReader["Remark"] != DBNull.Value) pInstance.Remark = (string)pReader["Remark"];
		}
		#endregion Load
    }
}
