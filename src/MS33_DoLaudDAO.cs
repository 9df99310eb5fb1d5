/*
 * Reads and writes rows of the MS33_DoLaud table for a single school, taken from the
 * CurrentUserInfo held by the base class, so every insert, update, soft delete and select is
 * stamped with or filtered by that SchoolID. Writes build parameterized SQL and run it through
 * SQLHelper.ExecuteNonQuery, and most of them come as a pair: an overload taking a transaction and
 * one that passes null for it. Reads build select text, run SQLHelper.ExecuteReader and turn each
 * row into an entity through the static Load. Deletes never remove rows but set IsDelete to 1, and
 * every read except GetAll(true) filters on IsDelete=0. The by-entity queries turn non-null entity
 * properties into equality conditions and pass them to Query or PagedQuery.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Linq;
using System.Data.SqlClient;
using DALMERO.Utility;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.Entity;

namespace DALMERO.DAL
{

    /// <summary>
    /// 表MS33_DoLaud的数据访问类
    /// </summary>
    public class MS33_DoLaudDAO : BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS33_DoLaudInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<DALMERO.Entity.MS33_DoLaudInfo>
    {
        #region Constructor
        ///<summary>
        ///初始化DAO。
        ///</summary>
        public MS33_DoLaudDAO(WSUserInfo pUserInfo) : base(pUserInfo)
    {}
        #endregion

        #region ICRUDable 成员
        /// <summary>
        /// 插入数据记录，事务可选。
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void Create(DALMERO.Entity.MS33_DoLaudInfo pEntity, IDbTransaction pTran)
        {
            // The null check runs before any stamping, so a null argument throws without touching
            // CurrentUserInfo or building SQL.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            // These assignments overwrite whatever the caller put in SchoolID, the create and
            // update stamps and IsDelete, so a new row always belongs to the current school and
            // starts undeleted; the two DateTime.Now reads are separate calls and can differ by a
            // few ticks.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
		    pEntity.CreateDateTime = DateTime.Now;
		    pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
		    pEntity.LastUpdateDateTime = DateTime.Now;
		    pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
		    pEntity.IsDelete = 0;

            StringBuilder stb = new StringBuilder();

            stb.Append("insert into [MS33_DoLaud](");
            stb.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[RecordID],[RType],[RCount])");
            stb.Append(" values (");
            stb.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@RecordID,@RType,@RCount);");

            
            // TID is inserted exactly as the entity carries it; nothing in this method assigns a
            // key, so the caller must set TID before calling Create.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@RecordID", SqlDbType.VarChar,50),
					new SqlParameter("@RType", SqlDbType.VarChar,50),
					new SqlParameter("@RCount", SqlDbType.Int,4)};
            // Values are matched to parameters by array position, so reordering or adding a
            // declaration above means shifting these indexes with it.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.PersonID;
            parameters[8].Value = pEntity.RecordID;
            parameters[9].Value = pEntity.RType;
            parameters[10].Value = pEntity.RCount;

            // A non-null transaction is cast to SqlTransaction, so any other IDbTransaction
            // implementation fails with InvalidCastException before the statement runs.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, stb.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, stb.ToString(), parameters);
            }
        }
        /// <summary>
        /// 插入数据记录。
        /// </summary>
        /// <param name="pEntity"></param>
        /// <remarks>
        /// 等价于调用Create(pEntity, null)
        /// </remarks>
        public void Create(DALMERO.Entity.MS33_DoLaudInfo pEntity)
        {
            Create(pEntity, null);
        }

	    /// <summary>
    /// 按照主键获取数据实体 
    /// </summary>
    /// <param name="pID"></param>
    /// <returns></returns>
    public DALMERO.Entity.MS33_DoLaudInfo GetByID(Guid? pID)
    {
        // A null key returns null at once, with no database round trip.
        if (pID == null)
            return null;

        string strID = pID.ToString();

        StringBuilder strSql = new StringBuilder();
        // The key is written into the SQL as its GUID string form; a row that is soft deleted or
        // belongs to another school is not matched, so the caller gets null just as for a missing
        // key.
        strSql.AppendFormat("select * from [MS33_DoLaud] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",strID,this.CurrentUserInfo.SchoolID);

        DALMERO.Entity.MS33_DoLaudInfo instance = null;
        using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
        {
            // Only the first row is loaded and the loop then breaks; if the reader has no rows,
            // instance stays null and that is what the method returns.
            while (dr.Read())
            {
                Load(dr, out instance);
                break;
            }
        }
        return instance;
    }
    DALMERO.Entity.MS33_DoLaudInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS33_DoLaudInfo>.GetByID(object pID)
    {
        // The object key is unboxed to Guid?, so a boxed Guid or null works, while any other type
        // throws InvalidCastException.
        Guid? id = (Guid?)pID;
        return GetByID(id);
    }

    /// <summary>
    /// 按照自定义条件以及排序获取数据列表
    /// </summary>
    /// <param name="pIncludeDeleted">是否包含“已经被逻辑删除”的数据</param>
    /// <returns></returns>
    public DALMERO.Entity.MS33_DoLaudInfo[] GetAll(bool pIncludeDeleted)
    {
        StringBuilder stb = new StringBuilder();

        // With pIncludeDeleted true the always-true 1=1 leaves both live and soft-deleted rows,
        // still limited to the current school.
        if (pIncludeDeleted)
        {
            stb.AppendFormat("select * from [MS33_DoLaud] where 1=1  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
        }
        else
        {
            stb.AppendFormat("select * from [MS33_DoLaud] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
        }
        
        // The select has no order by clause, so the order of the returned array is whatever order
        // SQL Server returns rows in.
        List<DALMERO.Entity.MS33_DoLaudInfo> result = new List<DALMERO.Entity.MS33_DoLaudInfo>();
        using (SqlDataReader sdr = SQLHelper.ExecuteReader(stb.ToString()))
        {
            while (sdr.Read())
            {
                DALMERO.Entity.MS33_DoLaudInfo instance;
                Load(sdr, out instance);
                result.Add(instance);
            }
        }
        return result.ToArray();
    }
    /// <summary>
    /// 按照自定义条件以及排序获取匹配数据列表(不包含已经被逻辑标记为删除的数据)。
    /// </summary>
    /// <returns></returns>
    public DALMERO.Entity.MS33_DoLaudInfo[] GetAll()
    {
        return GetAll(false);
    }

        /// <summary>
        /// 使用指定的链接和事务更新记录
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void Update(DALMERO.Entity.MS33_DoLaudInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            // Only the update stamps reach the database here; the SchoolID written to the entity
            // is not a SET column, and the where clause takes the school from CurrentUserInfo
            // directly.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
		    pEntity.LastUpdateDateTime = DateTime.Now;
		    pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            StringBuilder stb = new StringBuilder();

            stb.Append("update [MS33_DoLaud] set ");
            // The creation columns, SchoolID and IsDelete are never changed by this statement;
            // every other data column is overwritten with the entity's current values, including
            // ones the caller left unset.
            stb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[RecordID]=@RecordID,[RType]=@RType,[RCount]=@RCount");
            // The where clause has no IsDelete filter, so a soft-deleted row with this TID is
            // updated as well; a TID from another school matches nothing and the statement affects
            // no rows.
            stb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@RecordID", SqlDbType.VarChar,50),
					new SqlParameter("@RType", SqlDbType.VarChar,50),
					new SqlParameter("@RCount", SqlDbType.Int,4),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.PersonID;
            parameters[3].Value = pEntity.RecordID;
            parameters[4].Value = pEntity.RType;
            parameters[5].Value = pEntity.RCount;
            parameters[6].Value = pEntity.TID;
            // A null school in CurrentUserInfo is passed as an empty string, which makes the where
            // clause match no row.
            parameters[7].Value = this.CurrentUserInfo.SchoolID ?? string.Empty;

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, stb.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, stb.ToString(), parameters);
            }
        }

        /// <summary>
        /// 使用指定的链接和事务更新记录
        /// </summary>
        /// <param name="pEntity"></param>
        public void Update(DALMERO.Entity.MS33_DoLaudInfo pEntity)
        {
            Update(pEntity, null);
        }

        
        /// <summary>
        /// 使用指定的链接和事务更新记录（只更新有值的字段）
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void UpdateNotNull(DALMERO.Entity.MS33_DoLaudInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");
       

            // The stamps are set before the column checks below, so they are evaluated like any
            // other property when building the SET list.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
		    pEntity.LastUpdateDateTime = DateTime.Now;
		    pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            //标记，是否至少有一个字段被更新，没有更新的字段不必纳入执行语句
            bool HasOneColumnAtLeast = false;
            StringBuilder stb = new StringBuilder();
            List<SqlParameter> parameters = new List<SqlParameter>();
            
            stb.Append("update [MS33_DoLaud] set ");
                    // Each block adds a column and its parameter only when the property is not
                    // null, so the SET list holds just the fields the caller filled in plus the
                    // stamps.
                    if (pEntity.LastUpdateDateTime != null)
                    {
                        stb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                        SqlParameter parameter_LastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
			            parameter_LastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
                        parameters.Add(parameter_LastUpdateDateTime);
                        HasOneColumnAtLeast = true;   
                    }
		    
                    if (pEntity.LastUpdatePersonID != null)
                    {
                        stb.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                        SqlParameter parameter_LastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
			            parameter_LastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
                        parameters.Add(parameter_LastUpdatePersonID);
                        HasOneColumnAtLeast = true;   
                    }
		    
                    if (pEntity.PersonID != null)
                    {
                        stb.Append("[PersonID]=@PersonID,");
                        SqlParameter parameter_PersonID = new SqlParameter("@PersonID", SqlDbType.VarChar,50);
			            parameter_PersonID.Value = pEntity.PersonID;
                        parameters.Add(parameter_PersonID);
                        HasOneColumnAtLeast = true;   
                    }
		    
                    if (pEntity.RecordID != null)
                    {
                        stb.Append("[RecordID]=@RecordID,");
                        SqlParameter parameter_RecordID = new SqlParameter("@RecordID", SqlDbType.VarChar,50);
			            parameter_RecordID.Value = pEntity.RecordID;
                        parameters.Add(parameter_RecordID);
                        HasOneColumnAtLeast = true;   
                    }
		    
                    if (pEntity.RType != null)
                    {
                        stb.Append("[RType]=@RType,");
                        SqlParameter parameter_RType = new SqlParameter("@RType", SqlDbType.VarChar,50);
			            parameter_RType.Value = pEntity.RType;
                        parameters.Add(parameter_RType);
                        HasOneColumnAtLeast = true;   
                    }
		    
                    if (pEntity.RCount != null)
                    {
                        stb.Append("[RCount]=@RCount,");
                        SqlParameter parameter_RCount = new SqlParameter("@RCount", SqlDbType.Int,4);
			            parameter_RCount.Value = pEntity.RCount;
                        parameters.Add(parameter_RCount);
                        HasOneColumnAtLeast = true;   
                    }
		    
            //如果没有字段需要更新，则“撤回”
            if (!HasOneColumnAtLeast)
                return;

            // Every appended assignment ends with a comma, so the last character is dropped; for
            // example "set [RCount]=@RCount," becomes "set [RCount]=@RCount" before the where
            // clause is added.
            stb.Remove(stb.Length - 1, 1);

            // The key and school parameters are added after the SET parameters; names, not
            // positions, bind them, so their order in the list does not matter.
            stb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            SqlParameter parameter_TID= new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            parameter_TID.Value = pEntity.TID;
            parameters.Add(parameter_TID);

            SqlParameter parameter_SchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // As in Update, a null school becomes an empty string and the statement then matches
            // no row.
            parameter_SchoolID.Value = this.CurrentUserInfo.SchoolID ?? string.Empty;
            parameters.Add(parameter_SchoolID);

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, stb.ToString(), parameters.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, stb.ToString(), parameters.ToArray());
            }
        }

        /// <summary>
        /// 使用指定的链接和事务更新记录（只更新有值的字段）
        /// </summary>
        /// <param name="pEntity"></param>
        public void UpdateNotNull(DALMERO.Entity.MS33_DoLaudInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// 根据主键删除一行数据
        /// </summary>
        /// <param name="pEntity"></param>
        public void Delete(DALMERO.Entity.MS33_DoLaudInfo pEntity)
        {
            Delete(pEntity, null);
        }

        /// <summary>
        /// 根据主键删除一行数据
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void Delete(DALMERO.Entity.MS33_DoLaudInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            // An entity with no key is rejected here, while the Guid? overload below quietly
            // ignores a null key.
            if (pEntity.TID==null)
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");

            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 根据主键删除
        /// </summary>
        /// <param name="pID">删除包含此ID的行</param>
        /// <param name="pTran"></param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null key is a silent no-op: no SQL runs and no exception is thrown.
            if (pID==null)
                 return;
            
            StringBuilder stb = new StringBuilder();
            // This is a soft delete: the row stays in the table with IsDelete=1, and its update
            // time comes from the database server's getdate() rather than the application clock
            // used by Create and Update.
            stb.AppendFormat("update [MS33_DoLaud] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Only the current user's PersonID and SchoolID are bound, so a row can be marked
            // deleted only within the caller's own school.
            SqlParameter[] parameters ={
					new SqlParameter() { ParameterName = "@LastUpdatePersonID",SqlDbType = SqlDbType.NVarChar, Size = 50,Value=this.CurrentUserInfo.PersonID },
					new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID },
                    new SqlParameter() { ParameterName = "@TID",SqlDbType = SqlDbType.UniqueIdentifier, Size = 16,Value=pID  }
					};
            
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, stb.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, stb.ToString(), parameters);
            }
        }
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS33_DoLaudInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // The object key is unboxed to Guid?; a value of any other type throws
            // InvalidCastException.
            Guid? id = (Guid?)pID;
            Delete(id, pTran);
        }
    /// <summary>
    /// 根据主键删除
    /// </summary>
    /// <param name="pEntities"></param>
    /// <param name="pTran"></param>
    public void Delete(DALMERO.Entity.MS33_DoLaudInfo[] pEntities, IDbTransaction pTran)
    {
        // A null array throws NullReferenceException here when Length is read.
        Guid? [] guids = new Guid?[pEntities.Length];
        for (int i = 0; i < pEntities.Length;i++ )
        {
            var pEntity = pEntities[i];
            // Every element is checked before any SQL runs, so one null entity throws and none of
            // the entities are deleted.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            guids[i] = pEntity.TID;
        }

        // All keys go into one statement, so the whole batch is marked deleted together, inside
        // pTran when one is given.
        Delete(guids, pTran);
    }
    /// <summary>
    /// 根据主键删除
    /// </summary>
    /// <param name="pEntities"></param>
    public void Delete(DALMERO.Entity.MS33_DoLaudInfo[] pEntities)
    {
        Delete(pEntities, null);
    }
    /// <summary>
    /// 根据主键删除
    /// </summary>
    /// <param name="pIDs"></param>
    public void Delete(Guid?[] pIDs)
    {
        Delete(pIDs, null);
    }
    /// <summary>
    /// 根据主键删除
    /// </summary>
    /// <param name="pIDs"></param>
    /// <param name="pTran"></param>
    public void Delete(Guid?[] pIDs, IDbTransaction pTran)
    {
        // A null or empty array returns without running SQL, which also keeps the IN list below
        // from being empty.
        if (pIDs == null || pIDs.Length == 0)
            return;

        StringBuilder stb = new StringBuilder();

        foreach (Guid? pID in pIDs)
        {
            // Each key is quoted in its GUID string form and followed by a comma; two keys give
            // "'k1','k2',".
            stb.AppendFormat("'{0}',", pID.ToString());
        }

        //删除掉最后一个 ","
        StringBuilder strSql = new StringBuilder();
        // The Substring drops the trailing comma, so the example above becomes "in ('k1','k2')";
        // unlike the single-key delete, the keys sit in the SQL text while only the person and
        // school are parameters.
        strSql.Append("update [MS33_DoLaud] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + stb.ToString().Substring(0, stb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] parameters ={
					new SqlParameter() { ParameterName = "@LastUpdatePersonID",SqlDbType = SqlDbType.NVarChar, Size = 50,Value=this.CurrentUserInfo.PersonID },
					new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID },
					};

        if (pTran != null)
        {
            SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
        }
        else
        {
            SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }
    }
    void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS33_DoLaudInfo>.Delete(object[] pIDs, IDbTransaction pTran)
    {
        // Cast<Guid?> unboxes each element, so an element that is not a Guid or null throws
        // InvalidCastException, and a null array throws ArgumentNullException.
        Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
        Delete(ids, pTran);
    }

    void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS33_DoLaudInfo>.Delete(object[] pIDs)
    {
        // Same conversion as above, run without a transaction.
        Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
        Delete(ids,null);
    }

    #endregion



        #region IQueryable 成员
        /// <summary>
        /// 按照指定的查询条件以及排序获取数据列表
        /// </summary>
        /// <param name="pWhereConditions">查询条件</param>
        /// <param name="pOrderBys">排序字段</param>
        /// <returns></returns>
        public DALMERO.Entity.MS33_DoLaudInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder stb = new StringBuilder();
            // The live and current-school filter is always present, and the fragments from SQLUtil
            // are appended right after it, so they have to fit after this where clause.
            stb.AppendFormat("select * from [MS33_DoLaud] where [IsDelete]=0 and [SchoolID]='{0}' ",base.CurrentUserInfo.SchoolID);

            stb.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            stb.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<DALMERO.Entity.MS33_DoLaudInfo> result = new List<DALMERO.Entity.MS33_DoLaudInfo>();
            using (SqlDataReader sdr = SQLHelper.ExecuteReader(stb.ToString()))
            {
                while (sdr.Read())
                {
                    DALMERO.Entity.MS33_DoLaudInfo instance;
                    Load(sdr, out instance);
                    result.Add(instance);
                }
            }
            return result.ToArray();
        }
        /// <summary>
        /// 按照指定的查询条件以及排序获取数据分页
        /// </summary>
        /// <param name="pWhereConditions">查询条件</param>
        /// <param name="pOrderBys">排序字段</param>
        /// <param name="pPageSize">页面尺寸</param>
        /// <param name="pCurrentPageIndex">页面索引</param>
        /// <returns></returns>
        public PagedQueryResult<MS33_DoLaudInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            var strSqlCommon = new StringBuilder();
            var strSqlCount = new StringBuilder();
            var strSqlOrderBy = new StringBuilder();
            // The row query and the count query start with the same filters and get the same
            // conditions below, so RowCount counts exactly the rows that can be paged through.
            strSqlCommon.AppendFormat("select * from [MS33_DoLaud]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
            strSqlCount.AppendFormat("select count(1) from [MS33_DoLaud]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
            
            // Each condition's expression is joined with "and", so every condition must hold; a
            // null array adds no filters.
            if (pWhereConditions != null)
            {
                foreach (var condition in pWhereConditions)
                {
                    strSqlCommon.AppendFormat(" and {0}", condition.GetExpression());
                    strSqlCount.AppendFormat(" and {0}", condition.GetExpression());
                }
            }
            //指定了排序的列，则添加自定义排序，否则默认使用主键降序排序
            if (pOrderBys != null && pOrderBys.Length != 0)
            {
                foreach (OrderBy orderBy in pOrderBys)
                {
                    // The field name is wrapped in brackets with any "]" doubled, so "a]b" becomes
                    // [a]]b]; any direction other than Asc becomes desc.
                    strSqlOrderBy.AppendFormat("[{0}] {1},", (orderBy.FieldName ?? string.Empty).Replace("]", "]]"), orderBy.Direction==OrderByDirections.Asc?"asc":"desc");
                }
                strSqlOrderBy.Remove(strSqlOrderBy.Length - 1, 1);
            }
            else
            {
                // With no order given, pages follow TID in descending order, so row numbering
                // stays stable between calls.
                strSqlOrderBy.Append("[TID] desc");
            }
            // The replace is limited to the first eight characters, which hold exactly the leading
            // "select *", turning the query into "select * from (select row_number() over(order by
            // ...) as ___rn,* from [MS33_DoLaud] ..." without touching the inner star.
            strSqlCommon.Replace("select *", string.Format("select * from (select row_number() over(order by {0}) as ___rn,*", strSqlOrderBy), 0, 8);
            // The page index is zero-based: with pPageSize 10 and pCurrentPageIndex 2 the bounds
            // are ___rn > 20 and ___rn <= 30, so rows 21 to 30 come back in row-number order.
            strSqlCommon.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn",
                pPageSize * pCurrentPageIndex,
                pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS33_DoLaudInfo> result = new PagedQueryResult<MS33_DoLaudInfo>();

            List<DALMERO.Entity.MS33_DoLaudInfo> data = new List<MS33_DoLaudInfo>();
            // The outer select also returns the ___rn column, which Load ignores because it reads
            // columns by name.
            using (SqlDataReader sdr = SQLHelper.ExecuteReader(strSqlCommon.ToString()))
            {
                while (sdr.Read())
                {
                    MS33_DoLaudInfo instance;
                    Load(sdr, out instance);
                    data.Add(instance);
                }
            }
            result.Entities = data.ToArray();

            //查询总记录数
            int count = Convert.ToInt32(SQLHelper.ExecuteScalar(strSqlCount.ToString()));
            // The count query runs separately from the page query, so rows written between the two
            // can make RowCount differ from what the page reflects.
            result.RowCount = count;
            int mod = 0;
            // DivRem gives whole pages and the remainder; a pPageSize of 0 throws
            // DivideByZeroException here, after both queries have already run.
            result.PageCount = Math.DivRem(count, pPageSize, out mod);
            // A partial last page adds one: 25 rows at 10 per page give 2 with remainder 5, so
            // PageCount is 3, and 0 rows give 0 pages.
            result.PageCount = mod>0?result.PageCount+1:result.PageCount;

            return result;
          
        }


        /// <summary>
        /// 根据查询实体以及排序获取数据列表
        /// </summary>
        /// <param name="pQueryEntity">查询实体.限等值查询（=）</param>
        /// <param name="pOrderBys">排序字段数组</param>
        /// <returns></returns>
        public DALMERO.Entity.MS33_DoLaudInfo[] QueryByEntity(MS33_DoLaudInfo pQueryEntity, OrderBy[] pOrderBys)
        {

            // The entity's non-null properties become equality filters, and Query adds the live
            // and current-school filters itself.
            var pWhereConditions= GetWhereConditionByEntity(pQueryEntity);

            return Query(pWhereConditions, pOrderBys);
        }
        /// <summary>
        /// 根据查询实体以及排序获取数据分页
        /// </summary>
        /// <param name="pQueryEntity">查询实体.限等值查询（=）</param>
        /// <param name="pOrderBys">排序字段数组</param>
        /// <param name="pPageSize">页面尺寸</param>
        /// <param name="pCurrentPageIndex">页面索引</param>
		/// <returns></returns>
        public PagedQueryResult<MS33_DoLaudInfo> PagedQueryByEntity(MS33_DoLaudInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
     
            // Paging, ordering and the built-in filters all come from PagedQuery; this method only
            // supplies the conditions.
            var pWhereConditions= GetWhereConditionByEntity(pQueryEntity);

            return PagedQuery(pWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        ///     通过实体查询对象获取对应的查询条件。
        /// </summary>
        /// <param name="pQueryEntity">查询实体.限等值查询（=）</param>
        public static IWhereCondition[] GetWhereConditionByEntity(MS33_DoLaudInfo pQueryEntity)
        {
            // SchoolID and IsDelete are never turned into conditions, since the query methods
            // already filter on both; a null pQueryEntity throws NullReferenceException at the
            // first property check.
            var result=new List<EqualsCondition>();

            // Each property that is not null adds one equality condition on the column of the same
            // name, so an entity with only RType set yields a single condition.
            if (pQueryEntity.TID != null)
                result.Add(new EqualsCondition(){FieldName = "TID",Value=pQueryEntity.TID});
            if (pQueryEntity.CreateDateTime != null)
                result.Add(new EqualsCondition(){FieldName = "CreateDateTime",Value=pQueryEntity.CreateDateTime});
            if (pQueryEntity.CreatePersonID != null)
                result.Add(new EqualsCondition(){FieldName = "CreatePersonID",Value=pQueryEntity.CreatePersonID});
            if (pQueryEntity.LastUpdateDateTime != null)
                result.Add(new EqualsCondition(){FieldName = "LastUpdateDateTime",Value=pQueryEntity.LastUpdateDateTime});
            if (pQueryEntity.LastUpdatePersonID != null)
                result.Add(new EqualsCondition(){FieldName = "LastUpdatePersonID",Value=pQueryEntity.LastUpdatePersonID});
            if (pQueryEntity.PersonID != null)
                result.Add(new EqualsCondition(){FieldName = "PersonID",Value=pQueryEntity.PersonID});
            if (pQueryEntity.RecordID != null)
                result.Add(new EqualsCondition(){FieldName = "RecordID",Value=pQueryEntity.RecordID});
            if (pQueryEntity.RType != null)
                result.Add(new EqualsCondition(){FieldName = "RType",Value=pQueryEntity.RType});
            if (pQueryEntity.RCount != null)
                result.Add(new EqualsCondition(){FieldName = "RCount",Value=pQueryEntity.RCount});

            // An entity with every property null gives an empty array, so the query then returns
            // all live rows of the current school.
            return result.ToArray();
        }


    #endregion

        #region Load

        /// <summary>
    /// 把上下文中的记录行中的字段值填充到实体
    /// </summary>
    /// <param name="pReader">上下文中的记录行</param>
    /// <param name="pInstance">返回实体实例</param>
    public static void Load(IDataReader pReader, out DALMERO.Entity.MS33_DoLaudInfo pInstance)
    {
        // A fresh entity is created for each row, and its persistence handle is set up and loaded
        // before any field is copied in.
        pInstance = new DALMERO.Entity.MS33_DoLaudInfo();

        ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
        ((IEntity)pInstance).PersistenceHandle.Load();

        
        // Columns are read by name, and a DBNull value leaves the property at its default instead
        // of assigning.
        if (pReader["TID"] != DBNull.Value)
            pInstance.TID =  (Guid)pReader["TID"];
        if (pReader["SchoolID"] != DBNull.Value)
            pInstance.SchoolID =  (string)pReader["SchoolID"];
        if (pReader["CreateDateTime"] != DBNull.Value)
            pInstance.CreateDateTime =  (DateTime)pReader["CreateDateTime"];
        if (pReader["CreatePersonID"] != DBNull.Value)
            pInstance.CreatePersonID =  (string)pReader["CreatePersonID"];
        if (pReader["LastUpdateDateTime"] != DBNull.Value)
            pInstance.LastUpdateDateTime =  (DateTime)pReader["LastUpdateDateTime"];
        if (pReader["LastUpdatePersonID"] != DBNull.Value)
            pInstance.LastUpdatePersonID =  (string)pReader["LastUpdatePersonID"];
        if (pReader["IsDelete"] != DBNull.Value)
            pInstance.IsDelete =  (int)pReader["IsDelete"];
        if (pReader["PersonID"] != DBNull.Value)
            pInstance.PersonID =  (string)pReader["PersonID"];
        if (pReader["RecordID"] != DBNull.Value)
            pInstance.RecordID =  (string)pReader["RecordID"];
        if (pReader["RType"] != DBNull.Value)
            pInstance.RType =  (string)pReader["RType"];
        // Each value is cast directly to its property type, so a column whose database type maps
        // to a different CLR type throws InvalidCastException for that row.
        if (pReader["RCount"] != DBNull.Value)
            pInstance.RCount =  (int)pReader["RCount"];
    }
    #endregion

    }
}
