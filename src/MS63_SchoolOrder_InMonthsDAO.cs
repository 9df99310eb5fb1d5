#region 代码模板描述
//代码模板名:数据访问层(实体框架CodeSmith代码模板)
//模板描述:本类由 CodeSmith 实体框架 Database 模块自动生成，非必要请勿修改代码。
// --------------------------------------------------------------
#endregion
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Entity;
using DALMERO.DAL.Base;
using DALMERO.Utility;

namespace DALMERO.DAL
{
    /// <summary>
    /// MS63_SchoolOrder_InMonths数据访问对象实现
    /// </summary>
    public class MS63_SchoolOrder_InMonthsDAO : DALMERO.DAL.Base.BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo>,
    	DALMERO.Infrastructure.Utility.DataAccess.IQueryable<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo>
    {
        /// <summary>
        /// Reads and writes rows of the MS63_SchoolOrder_InMonths table for the school of the
        /// current user, whose SchoolID and PersonID come from the CurrentUserInfo that the base
        /// class holds after this constructor passes it pUserInfo. Every query and every write
        /// filters on that SchoolID, and every write that changes data also stamps the current user
        /// into the audit columns. Deletes are soft: they set IsDelete to 1 and leave the row in
        /// place, and the normal reads filter those rows out with IsDelete=0. Each write can take a
        /// caller's transaction or run with none, and each read turns rows into entities through
        /// the static Load mapper. The query-by-entity methods turn the non-null properties of a
        /// sample entity into equality conditions and then reuse Query or PagedQuery.
        /// </summary>
        public MS63_SchoolOrder_InMonthsDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }
        #region ICRUDable<MS63_SchoolOrder_InMonthsInfo> Members
    
        /// <summary>
        /// 创建MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <param name="pEntity">要创建的MS63_SchoolOrder_InMonths实体</param>
        public void Create(DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo pEntity)
        {
            Create(pEntity, (IDbTransaction)null);
        }
        
        /// <summary>
        /// 创建MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <param name="pEntity">要创建的MS63_SchoolOrder_InMonths实体</param>
        /// <param name="pTran">事务对象,传入null则使用内部创建的事务</param>
        public void Create(DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo pEntity, System.Data.IDbTransaction pTran)
        {
            // The null check runs before any property is written, so a null argument fails without
            // side effects.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
        	// The caller's values for SchoolID, both creation and update stamps and IsDelete are
        	// always overwritten here. A new row therefore always belongs to the current school
        	// and starts as not deleted. The two DateTime.Now calls are separate, so the create
        	// and update times can differ slightly.
        	pEntity.SchoolID = CurrentUserInfo.SchoolID;pEntity.CreateDateTime =System.DateTime.Now;
			pEntity.CreatePersonID =CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime =System.DateTime.Now;
			pEntity.LastUpdatePersonID =CurrentUserInfo.PersonID;
			pEntity.IsDelete =0;
            // TID is inserted exactly as the entity holds it; this method does not generate a key,
            // so the caller has to set one before calling.
            StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into [MS63_SchoolOrder_InMonths](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ReleID],[OrderNo],[OrderAmount],[IsPay],[PayDate])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ReleID,@OrderNo,@OrderAmount,@IsPay,@PayDate)");
            strSql.Append(";");
            
            // Values are assigned to this array by index, so its order has to stay the same as the
            // assignments that follow.
            SqlParameter[] parameters = {
            new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16)
            ,new SqlParameter("@SchoolID",SqlDbType.VarChar,50)
            ,new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8)
            ,new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50)
            ,new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8)
            ,new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50)
            ,new SqlParameter("@IsDelete",SqlDbType.Int,4)
            ,new SqlParameter("@ReleID",SqlDbType.VarChar,50)
            ,new SqlParameter("@OrderNo",SqlDbType.VarChar,50)
            ,new SqlParameter("@OrderAmount",SqlDbType.Money,8)
            ,new SqlParameter("@IsPay",SqlDbType.Int,4)
            ,new SqlParameter("@PayDate",SqlDbType.DateTime,8)};
		// Each index matches the parameter declared at the same position above. A new column needs
		// matching edits in the column list, the values list, the parameter array and this block.
		parameters[0].Value = pEntity.TID;                    parameters[1].Value = pEntity.SchoolID;                    parameters[2].Value = pEntity.CreateDateTime;                    parameters[3].Value = pEntity.CreatePersonID;                    parameters[4].Value = pEntity.LastUpdateDateTime;                    parameters[5].Value = pEntity.LastUpdatePersonID;                    parameters[6].Value = pEntity.IsDelete;                    parameters[7].Value = pEntity.ReleID;                    parameters[8].Value = pEntity.OrderNo;                    parameters[9].Value = pEntity.OrderAmount;                    parameters[10].Value = pEntity.IsPay;                    parameters[11].Value = pEntity.PayDate;                
                            // The transaction is cast to SqlTransaction, so an IDbTransaction of
                            // any other provider throws InvalidCastException here.
                            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
    
        /// <summary>
        /// 获取MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <param name="pID">MS63_SchoolOrder_InMonths实体主键</param>
        /// <returns>返回MS63_SchoolOrder_InMonths实体</returns>
        public DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo GetByID(Guid? pID)
        {
            // A null id returns null without querying the database.
            if (pID == null)
            {
                return null;
            }
            string sqlID=pID.ToString();
            StringBuilder builder=new StringBuilder();
            // The id and the school are written into the SQL text. Soft-deleted rows and rows of
            // other schools are excluded, so they give the same null result as a missing id.
            builder.AppendFormat("select * from [MS63_SchoolOrder_InMonths] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", sqlID,CurrentUserInfo.SchoolID);
            DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo entity = null;
            using (SqlDataReader reader = SQLHelper.ExecuteReader(builder.ToString()))
            {
                // Only the first row is mapped; the loop breaks at once, and an empty result
                // leaves entity null.
                while (reader.Read())
                {
                    Load(reader, out entity);
                    break;
                }
            }
            return entity;
        }
        
        /// <summary>
        /// Unboxing the object to Guid? accepts a boxed Guid or null; any other type throws
        /// InvalidCastException.
        /// </summary>
        DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo ICRUDable<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo>.GetByID(object pID)
        {
            Guid? idValue = (Guid?)pID; 
            return GetByID(idValue);
        }

        /// <summary>
        /// 获取所有MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <param name="pIncludeDeleted">指示是否包含已删除的实体</param>
        /// <returns>返回实体数组</returns>
        public DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder builder = new StringBuilder();
            // The "1=1" lets both branches end in a WHERE clause, so the school filter below can
            // always be appended with " and".
            if (pIncludeDeleted)
            {
                builder.AppendFormat("select * from [MS63_SchoolOrder_InMonths] where 1=1 ");
            }
            else
            {
                builder.AppendFormat("select * from [MS63_SchoolOrder_InMonths] where IsDelete=0 ");
            }
            // The school filter applies even when deleted rows are included, so pIncludeDeleted
            // never widens results to other schools.
            builder.AppendFormat(" and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            IList<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo> entities = new List<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(builder.ToString()))
            {
                // Each row gets its own new entity from Load, so the array never shares instances
                // between rows.
                while (reader.Read())
                {
                DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo entity;
                Load(reader, out entity);
                    entities.Add(entity);
                }
            }
            return entities.ToArray();
        }
        
        /// <summary>
        /// 获取所有MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <returns>返回实体数组</returns>
        public DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo[] GetAll()
        {
            // The parameterless form excludes soft-deleted rows.
            return GetAll(false);
        }

        /// <summary>
        /// 更新MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <param name="pEntity">要更新的MS63_SchoolOrder_InMonths实体</param>
        /// <param name="pTran">事务,传入null则使用内部创建的事务</param>
        public void Update(DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo pEntity, System.Data.IDbTransaction pTran)
        {
            // Unlike UpdateNotNull, this overwrites every listed column with the entity's value,
            // including values that are null.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // SchoolID is forced to the current school before it is bound into the WHERE clause. A
            // TID that belongs to another school therefore matches no row, and since the
            // affected-row count is discarded this ends silently. The create columns and IsDelete
            // are not in the SET list, so this method can neither change them nor undelete a row.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;pEntity.LastUpdateDateTime =System.DateTime.Now;
			pEntity.LastUpdatePersonID =CurrentUserInfo.PersonID;
            StringBuilder strSql=new StringBuilder();
            strSql.Append("update [MS63_SchoolOrder_InMonths] set ");
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ReleID]=@ReleID,[OrderNo]=@OrderNo,[OrderAmount]=@OrderAmount,[IsPay]=@IsPay,[PayDate]=@PayDate");
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID ;");
            
            // @TID and @SchoolID come last because they only appear in the WHERE clause. Binding
            // is still positional against the assignments on the next line.
            SqlParameter[] parameters = {
            new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8)
            ,new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50)
            ,new SqlParameter("@ReleID",SqlDbType.VarChar,50)
            ,new SqlParameter("@OrderNo",SqlDbType.VarChar,50)
            ,new SqlParameter("@OrderAmount",SqlDbType.Money,8)
            ,new SqlParameter("@IsPay",SqlDbType.Int,4)
            ,new SqlParameter("@PayDate",SqlDbType.DateTime,8)
            ,new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16)
            ,new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
		parameters[0].Value = pEntity.LastUpdateDateTime;                    parameters[1].Value = pEntity.LastUpdatePersonID;                    parameters[2].Value = pEntity.ReleID;                    parameters[3].Value = pEntity.OrderNo;                    parameters[4].Value = pEntity.OrderAmount;                    parameters[5].Value = pEntity.IsPay;                    parameters[6].Value = pEntity.PayDate;                    parameters[7].Value = pEntity.TID;                    parameters[8].Value = pEntity.SchoolID;                
                            // The same transaction selection as in Create: a given transaction is
                            // cast to SqlTransaction, and null calls the overload without one.
                            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
        /// <summary>
        /// 更新MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <param name="pEntity">要更新的MS63_SchoolOrder_InMonths实体</param>
        public void Update(DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo pEntity)
        {
            // Forwards with no transaction.
            Update(pEntity, (IDbTransaction)null);
        }

        /// <summary>
        /// 只更新MS63_SchoolOrder_InMonths实体中不为null的属性值
        /// </summary>
        /// <param name="pEntity">要更新的MS63_SchoolOrder_InMonths实体</param>
        /// <param name="pTran">事务,传入null则使用内部创建的事务</param>
        public void UpdateNotNull(DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // The audit stamp is applied before the null checks below, so the two audit columns
            // take part in the SET list like any other non-null property.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;            pEntity.LastUpdateDateTime =System.DateTime.Now;
			pEntity.LastUpdatePersonID =CurrentUserInfo.PersonID;
            bool hasPara = false;
            List<SqlParameter> paras = new List<SqlParameter>();
            StringBuilder strSql=new StringBuilder();
            strSql.Append("update [MS63_SchoolOrder_InMonths] set ");
                                                // LastUpdateDateTime was just assigned, so this
                                                // column is always written and every call produces
                                                // at least one SET item.
                                                if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter para = new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
				para.Value = pEntity.LastUpdateDateTime;
                paras.Add(para);
                hasPara = true;
            }
                                                // Each block appends "column=@column," with a
                                                // trailing comma and adds a matching named
                                                // parameter. A null property leaves its column
                                                // unchanged, so this method cannot set a column to
                                                // NULL; Update does that.
                                                if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter para = new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
				para.Value = pEntity.LastUpdatePersonID;
                paras.Add(para);
                hasPara = true;
            }
                                                // ReleID, OrderNo and the fields after it follow the
                                                // same pattern. Only the columns listed here can be
                                                // changed this way; SchoolID, the create columns and
                                                // IsDelete are never in the SET list.
                                                if (pEntity.ReleID != null)
            {
                strSql.Append("[ReleID]=@ReleID,");
                SqlParameter para = new SqlParameter("@ReleID",SqlDbType.VarChar,50);
				para.Value = pEntity.ReleID;
                paras.Add(para);
                hasPara = true;
            }
                                                if (pEntity.OrderNo != null)
            {
                strSql.Append("[OrderNo]=@OrderNo,");
                SqlParameter para = new SqlParameter("@OrderNo",SqlDbType.VarChar,50);
				para.Value = pEntity.OrderNo;
                paras.Add(para);
                hasPara = true;
            }
                                                // OrderAmount is bound as SQL money, so a value with
                                                // more than four decimal places is stored at that
                                                // column's precision.
                                                if (pEntity.OrderAmount != null)
            {
                strSql.Append("[OrderAmount]=@OrderAmount,");
                SqlParameter para = new SqlParameter("@OrderAmount",SqlDbType.Money,8);
				para.Value = pEntity.OrderAmount;
                paras.Add(para);
                hasPara = true;
            }
                                                if (pEntity.IsPay != null)
            {
                strSql.Append("[IsPay]=@IsPay,");
                SqlParameter para = new SqlParameter("@IsPay",SqlDbType.Int,4);
				para.Value = pEntity.IsPay;
                paras.Add(para);
                hasPara = true;
            }
                                                // PayDate is the last optional column; whichever
                                                // block ran last has left the trailing comma that is
                                                // removed below.
                                                if (pEntity.PayDate != null)
            {
                strSql.Append("[PayDate]=@PayDate,");
                SqlParameter para = new SqlParameter("@PayDate",SqlDbType.DateTime,8);
				para.Value = pEntity.PayDate;
                paras.Add(para);
                hasPara = true;
            }
                                    if (!hasPara)
            {
                return;
            }
            // This drops the comma after the last SET item. For example "set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[IsPay]=@IsPay," becomes "set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[IsPay]=@IsPay".
            strSql.Remove(strSql.Length - 1, 1);
            // Here the school goes into the text as a literal, while Update binds it as @SchoolID;
            // the row match is the same TID and school pair.
            strSql.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';",CurrentUserInfo.SchoolID);
            // @TID is added after the SET parameters. The statement refers to parameters by name,
            // so their order in the list does not matter.
            SqlParameter pTID = new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
			pTID.Value = pEntity.TID;
            paras.Add(pTID);
                                    
            // Transaction selection as in the other writes.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paras.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paras.ToArray());
            }
        }
        
        /// <summary>
        /// 只更新MS63_SchoolOrder_InMonths实体中的不为null的属性值
        /// </summary>
        /// <param name="pEntity">要更新的MS63_SchoolOrder_InMonths实体</param>
        public void UpdateNotNull(DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo pEntity)
        {
            // Forwards with no transaction.
            UpdateNotNull(pEntity, (IDbTransaction)null);
        }

        /// <summary>
        /// 删除MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <param name="pEntity">要删除的MS63_SchoolOrder_InMonths实体</param>
        public void Delete(DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo pEntity)
        {
            // Forwards with no transaction.
            Delete(pEntity, (IDbTransaction)null);
        }

        /// <summary>
        /// 删除MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <param name="pEntity">要删除的MS63_SchoolOrder_InMonths实体</param>
        /// <param name="pTran">事务,传入null则使用内部创建的事务</param>
        public void Delete(DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

            // An entity without a key is rejected with an exception, while Delete(Guid?, …) treats
            // a null id as a no-op.
            if (!pEntity.TID.HasValue)
            {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // The actual soft delete is done by the id-based overload.
            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 删除MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <param name="pID">MS63_SchoolOrder_InMonths实体主键</param>
        /// <param name="pTran">事务,传入null则使用内部创建的事务</param>
        public void Delete(Guid? pID, System.Data.IDbTransaction pTran)
        {
            // A null id returns without touching the database.
            if (pID == null)
            {
                return;
            }
            StringBuilder strSql=new StringBuilder();
            // The row is kept and only flagged as deleted, so GetAll(true) still returns it. The
            // timestamp comes from the database server's getdate(), not from the application clock
            // that Create and Update use. The school condition limits the change to the current
            // school's row.
            strSql.AppendFormat("update [MS63_SchoolOrder_InMonths] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // These parameters are matched to the SQL by name, so their order here can differ from
            // the statement.
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID }
                                            ,new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID }
                                , new SqlParameter() { ParameterName = "@TID", SqlDbType=SqlDbType.UniqueIdentifier, Size=16,Value = pID }
            };
            // Transaction selection as in Create and Update.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
        
        /// <summary>
        /// Unboxes the object id to Guid? the same way as GetByID(object); a wrong type throws
        /// before any SQL runs.
        /// </summary>
        void ICRUDable<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? idValue = (Guid?)pID;
            Delete(idValue, pTran);
        }
        
        /// <summary>
        /// 删除MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <param name="pEntities">要删除的MS63_SchoolOrder_InMonths实体数组</param>
        /// <param name="pTran">事务,传入null则使用内部创建的事务</param>
        public void Delete(DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo[] pEntities, System.Data.IDbTransaction pTran)
        {
            // All entities are checked before any SQL runs, so a null element throws and nothing
            // is deleted. An entity whose TID is null is not rejected; its null key is passed on
            // to the array overload.
            Guid?[] pIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                pIDs[i] = pEntities[i].TID;
            }
            // All ids go into one UPDATE statement in the array overload.
            Delete(pIDs, pTran);
        }
        
        /// <summary>
        /// 删除MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <param name="pEntities">要删除的MS63_SchoolOrder_InMonths实体数组</param>
        public void Delete(DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo[] pEntities)
        {
            // Forwards with no transaction.
            Delete(pEntities, (IDbTransaction)null);
        }

        /// <summary>
        /// 删除MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <param name="pIDs">MS63_SchoolOrder_InMonths实体主键数组</param>
        public void Delete(Guid?[] pIDs)
        {
            // Forwards with no transaction.
            Delete(pIDs, (IDbTransaction)null);
        }
        
        /// <summary>
        /// 删除MS63_SchoolOrder_InMonths实体
        /// </summary>
        /// <param name="pIDs">MS63_SchoolOrder_InMonths实体主键数组</param>
        /// <param name="pTran">事务,传入null则使用内部创建的事务</param>
        public void Delete(Guid?[] pIDs, System.Data.IDbTransaction pTran)
        {
            // A null or empty array is a no-op, which also keeps the trailing-comma trim below
            // from running on an empty string.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            StringBuilder pIDsSB = new StringBuilder();
            // Each id is quoted and followed by a comma; two ids A and B give "'A','B',".
            foreach (Guid? pID in pIDs)
            {
                pIDsSB.AppendFormat("'{0}',", pID.ToString());
            }
            StringBuilder strSql=new StringBuilder();
            strSql.Append("update [MS63_SchoolOrder_InMonths] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ");
            // Substring drops the last comma, so "'A','B'," becomes "'A','B'" inside IN (...). The
            // school condition limits the change to the current school's rows.
            strSql.Append(" where [TID] in (" + pIDsSB.ToString().Substring(0, pIDsSB.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            // The ids are written into the text, so only the person and school are bound as
            // parameters and there is no @TID.
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID }
                                            ,new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID }
                                };
            // Transaction selection as in the other writes.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(),parameters);
            }
        }
        
        void ICRUDable<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> runs lazily, and ToArray enumerates it, so an element that is neither a
            // boxed Guid nor null throws InvalidCastException here, before any SQL runs.
            Guid?[] idValues = pIDs.Cast<Guid?>().ToArray();
            Delete(idValues, pTran);
        }
        void ICRUDable<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo>.Delete(object[] pIDs)
        {
            Guid?[] idValues = pIDs.Cast<Guid?>().ToArray();
            // Same conversion, then it runs with no transaction.
            Delete(idValues, (IDbTransaction)null);
        } 


        #endregion

        #region IQueryable<MS63_SchoolOrder_InMonthsInfo> 成员

        //根据指定的条件以及排序获取MS63_SchoolOrder_InMonths实体集合
        public DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo[] Query(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {
            StringBuilder sqlBuilder = new StringBuilder();
            // The base filter always limits results to live rows of the current school. The WHERE
            // and ORDER BY fragments from SQLUtil are appended directly after it, so they have to
            // continue this WHERE clause.
            sqlBuilder.AppendFormat("select * from [MS63_SchoolOrder_InMonths] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            sqlBuilder.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sqlBuilder.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            // The result is materialised into an array, so the reader is closed before the method
            // returns.
            IList<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo> entities = new List<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sqlBuilder.ToString()))
            {
                while (reader.Read())
                {
                	DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo entity;
                    Load(reader, out entity);
                    entities.Add(entity);
                }
            }
            return entities.ToArray();
        }
        
        //根据指定的条件分页获取MS63_SchoolOrder_InMonths实体集合

        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo> PagedQuery(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Two statements are built side by side: one selects a numbered page and the other
            // counts all matching rows. Both have to get the same filters so that RowCount and
            // PageCount describe the rows being paged.
            StringBuilder pagedSqlBuilder = new StringBuilder();
            StringBuilder countSqlBuilder = new StringBuilder();
            pagedSqlBuilder.Append("select * from (select row_number() over(");
            // Each OrderBy adds "[Field] asc," or "[Field] desc,", and the last comma is removed
            // after the loop. Without any OrderBy the rows are numbered by TID descending.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                pagedSqlBuilder.Append(" order by ");
                foreach (OrderBy orderby in pOrderBys)
                {
                    pagedSqlBuilder.AppendFormat("[{0}] {1},", orderby.FieldName, orderby.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                pagedSqlBuilder.Remove(pagedSqlBuilder.Length - 1, 1);
            }
            else
            {
                pagedSqlBuilder.AppendFormat(" order by [TID] desc");
            }
            // The inner query numbers every matching row from 1 in the chosen order under the
            // alias ___rn, and the outer query below cuts the page out of that numbering.
            pagedSqlBuilder.AppendFormat(") as ___rn,* from [MS63_SchoolOrder_InMonths]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            countSqlBuilder.AppendFormat("select count(1) from [MS63_SchoolOrder_InMonths]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            // Every condition is appended with " and " to both builders, so the count and the page
            // always use the same WHERE clause.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    pagedSqlBuilder.AppendFormat(" and {0}", condition.GetExpression());
                    countSqlBuilder.AppendFormat(" and {0}", condition.GetExpression());
                }
            }
            // The page index is zero-based. The window keeps rows with pageSize*index < ___rn <=
            // pageSize*(index+1); for example a page size of 10 and index 2 keep rows 21 to 30, in
            // ___rn order.
            pagedSqlBuilder.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            PagedQueryResult<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo> result = new PagedQueryResult<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo>();
            IList<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo> entities = new List<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo>();
            // A page past the end matches no row numbers and gives an empty Entities array, while
            // RowCount and PageCount still describe the whole result.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(pagedSqlBuilder.ToString()))
            {
                while (reader.Read())
                {
                	DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo entity;
                    Load(reader, out entity);
                    entities.Add(entity);
                }
            }
            result.Entities = entities.ToArray();
            // The count runs as a separate query after the page has been read.
            int recordCount = Convert.ToInt32(SQLHelper.ExecuteScalar(countSqlBuilder.ToString()));
            result.RowCount = recordCount;
            int remainder;
            // PageCount is rounded up: 25 rows with a page size of 10 give 2 with remainder 5, so
            // 3 pages. A page size of 0 makes Math.DivRem throw DivideByZeroException.
            result.PageCount = Math.DivRem(recordCount, pPageSize, out remainder);
            if (remainder > 0)
            {
                result.PageCount++;
            }
            return result;
        }
        
        //根据查询实体以及排序获取MS63_SchoolOrder_InMonths实体集合
        public DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo[] QueryByEntity(DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {
            // The sample entity's non-null fields become equality conditions for Query, which adds
            // the school and IsDelete filters itself.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(whereConditions, pOrderBys);
        }

        //根据查询实体以及排序分页获取MS63_SchoolOrder_InMonths实体集合
        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo> PagedQueryByEntity(DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion, then passed to the paged query with the caller's ordering and
            // paging.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        #endregion
        
        /// <summary>
        /// 根据实体获取查询条件
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo pQueryEntity)
        {
            // Each non-null property of the sample becomes one equality condition, and the
            // conditions are ANDed by the query methods. SchoolID and IsDelete are left out
            // because Query and PagedQuery already add those filters. An all-null sample gives an
            // empty array, which means no extra filter, and a null sample throws
            // NullReferenceException.
            List<EqualsCondition> equalsConditionList = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                equalsConditionList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                equalsConditionList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                equalsConditionList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                equalsConditionList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                equalsConditionList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.ReleID != null)
            {
                equalsConditionList.Add(new EqualsCondition() { FieldName = "ReleID", Value = pQueryEntity.ReleID });
            }
            if (pQueryEntity.OrderNo != null)
            {
                equalsConditionList.Add(new EqualsCondition() { FieldName = "OrderNo", Value = pQueryEntity.OrderNo });
            }
            if (pQueryEntity.OrderAmount != null)
            {
                equalsConditionList.Add(new EqualsCondition() { FieldName = "OrderAmount", Value = pQueryEntity.OrderAmount });
            }
            if (pQueryEntity.IsPay != null)
            {
                equalsConditionList.Add(new EqualsCondition() { FieldName = "IsPay", Value = pQueryEntity.IsPay });
            }
            if (pQueryEntity.PayDate != null)
            {
                equalsConditionList.Add(new EqualsCondition() { FieldName = "PayDate", Value = pQueryEntity.PayDate });
            }
            return equalsConditionList.ToArray();
        }

        /// <summary>
        /// 将IDataReader中的数据加载到MS63_SchoolOrder_InMonths实体中
        /// </summary>
        /// <param name="pReader">IDataReader</param>
        /// <param name="pInstance">MS63_SchoolOrder_InMonths实体</param>
        public static void Load(System.Data.IDataReader pReader, out DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo pInstance)
        {
            // A new entity is created for every row, and it gets a fresh PersistenceHandle whose
            // Load is called before any column is copied.
            pInstance=new DALMERO.Entity.MS63_SchoolOrder_InMonthsInfo();
            pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
                    pInstance.PersistenceHandle.Load();

            // Columns are read by name. A DBNull value is skipped, so the property keeps its
            // default value. Extra columns such as the ___rn row number from PagedQuery are
            // ignored.
            if (pReader["TID"] != System.DBNull.Value)
            {
               pInstance.TID=(System.Guid?)pReader["TID"];
            }
            
            if (pReader["SchoolID"] != System.DBNull.Value)
            {
               pInstance.SchoolID=(System.String)pReader["SchoolID"];
            }
            
            if (pReader["CreateDateTime"] != System.DBNull.Value)
            {
               pInstance.CreateDateTime=(System.DateTime?)pReader["CreateDateTime"];
            }
            
            if (pReader["CreatePersonID"] != System.DBNull.Value)
            {
               pInstance.CreatePersonID=(System.String)pReader["CreatePersonID"];
            }
            
            if (pReader["LastUpdateDateTime"] != System.DBNull.Value)
            {
               pInstance.LastUpdateDateTime=(System.DateTime?)pReader["LastUpdateDateTime"];
            }
            
            if (pReader["LastUpdatePersonID"] != System.DBNull.Value)
            {
               pInstance.LastUpdatePersonID=(System.String)pReader["LastUpdatePersonID"];
            }
            
            // The direct casts need the database types to match: IsDelete and IsPay must come back
            // as int, the date columns as datetime, and TID as uniqueidentifier. Otherwise
            // unboxing throws InvalidCastException.
            if (pReader["IsDelete"] != System.DBNull.Value)
            {
               pInstance.IsDelete=(System.Int32?)pReader["IsDelete"];
            }
            
            if (pReader["ReleID"] != System.DBNull.Value)
            {
               pInstance.ReleID=(System.String)pReader["ReleID"];
            }
            
            if (pReader["OrderNo"] != System.DBNull.Value)
            {
               pInstance.OrderNo=(System.String)pReader["OrderNo"];
            }
            
            if (pReader["OrderAmount"] != System.DBNull.Value)
            {
               // SQL money is read as a decimal, so OrderAmount keeps the full stored value.
               pInstance.OrderAmount=(System.Decimal?)pReader["OrderAmount"];
            }
            
            if (pReader["IsPay"] != System.DBNull.Value)
            {
               pInstance.IsPay=(System.Int32?)pReader["IsPay"];
            }
            
            if (pReader["PayDate"] != System.DBNull.Value)
            {
               pInstance.PayDate=(System.DateTime?)pReader["PayDate"];
            }
    	}
    }
}
