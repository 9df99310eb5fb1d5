/*
 * Stores, reads and soft-deletes TS31_01_NoteOperation rows for the school of the user held in
 * CurrentUserInfo by the base class. Writes first stamp the tenant and audit columns from that
 * user, then run parameterized SQL through SQLHelper, on the given transaction when one is passed
 * and directly otherwise. Reads build SELECT text that filters on SchoolID and, except
 * GetAll(true), on IsDelete=0, and turn each row into an entity through the static Load.
 * Entity-based queries turn the non-null properties of a sample entity into equality conditions
 * and hand them to Query or PagedQuery. Every Delete overload ends in an UPDATE that sets IsDelete
 * to 1, so no row is physically removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Entity;
using DALMERO.Utility;

namespace DALMERO.DAL
{
    /// <summary>
    /// TS31_01_NoteOperation数据访问类
	/// </summary>		
	public class TS31_01_NoteOperationDAO : DALMERO.DAL.Base.BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.TS31_01_NoteOperationInfo>,
                             DALMERO.Infrastructure.Utility.DataAccess.IQueryable<DALMERO.Entity.TS31_01_NoteOperationInfo>	
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public TS31_01_NoteOperationDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {

        }

        #region ICRUDable 成员
        /// <summary>
		/// 执行TS31_01_NoteOperation的创建操作,向数据库新增一条记录.
		/// </summary>
		/// <param name="pEntity">TS31_01_NoteOperation实体类</param>		
		public void Create(DALMERO.Entity.TS31_01_NoteOperationInfo pEntity)
		{
            // The one-argument overloads in this class pass a null transaction, which sends the
            // command through SQLHelper without one.
            this.Create(pEntity, null);
		}
		/// <summary>
		/// 执行TS31_01_NoteOperation的创建操作,向数据库新增一条记录.
		/// </summary>
        /// <param name="pEntity">TS31_01_NoteOperation实体类</param>
        /// <param name="pTran">SqlTransaction实例对象，在事务中执行</param>
		public void Create(DALMERO.Entity.TS31_01_NoteOperationInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null) 
			{
				throw new ArgumentNullException("pEntity");
			}
            // Tenant and audit columns are overwritten here, so values the caller put in SchoolID,
            // the creation and update stamps or IsDelete are discarded. TID is not generated and
            // is inserted exactly as the caller supplied it. The two stamps read the application
            // clock separately and can differ slightly.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = System.DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;
            

            StringBuilder strSql=new StringBuilder();
			strSql.Append(@"insert into [TS31_01_NoteOperation](");			
            strSql.Append(@"[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[NoteID],[Type],[DoCount])");
			strSql.Append(@" values (");
            strSql.Append(@"@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@NoteID,@Type,@DoCount);");
			
			// The Value assignments below go by array index, so a parameter added or reordered
			// here must be matched in that block, or values land in the wrong parameter.
			SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
                    new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@NoteID", SqlDbType.VarChar,50),
					new SqlParameter("@Type", SqlDbType.VarChar,50),
					new SqlParameter("@DoCount", SqlDbType.Int,4)};
            
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.PersonID;
			parameters[8].Value = pEntity.NoteID;
			parameters[9].Value = pEntity.Type;
			parameters[10].Value = pEntity.DoCount;
			
			// pTran must really be a SqlTransaction; any other IDbTransaction implementation fails
			// the cast with InvalidCastException before the command runs.
			if (pTran != null)
			{
			    base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
			}
			else
			{
			    base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
			}
		}		
		
		/// <summary>
		/// 根据TS31_01_NoteOperation主键得到一个对象实体
		/// </summary>
		/// <param name="pID">记录唯一标识</param>	
		/// <returns>TS31_01_NoteOperationInfo实体类</returns>		
		public DALMERO.Entity.TS31_01_NoteOperationInfo GetByID(Guid? pID)
		{
            // A missing ID returns null without touching the database, the same result as an ID
            // with no live row.
            if (!pID.HasValue)
            {
                return null;
            }
            string strID=pID.ToString();

			StringBuilder strSql=new StringBuilder();
			// The ID text and the current SchoolID are put into the statement by string
			// replacement rather than as parameters. Rows with IsDelete=1 are not found.
			strSql.Append(@"select * from [TS31_01_NoteOperation] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'");
			strSql=strSql.Replace("{0}",strID).Replace("{1}",this.CurrentUserInfo.SchoolID);
			
			DALMERO.Entity.TS31_01_NoteOperationInfo _Info=null;
			using(SqlDataReader reader=SQLHelper.ExecuteReader(strSql.ToString()))
			{
			    // The break stops after the first row, so at most one record is loaded; no row
			    // leaves _Info null.
			    while (reader.Read())
			    {
			        Load(reader, out _Info);
			        break;
			    }
			}
			return _Info;
		}
		DALMERO.Entity.TS31_01_NoteOperationInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.TS31_01_NoteOperationInfo>.GetByID(object pID)
		{
            // Unboxing accepts a boxed Guid or null; any other type throws InvalidCastException
            // here.
            Guid? _ID = (Guid?)pID;
            return this.GetByID(_ID);
		}
		/// <summary>
		/// 获取TS31_01_NoteOperation的所有非删除实体对象
		/// </summary>	
		/// <returns>TS31_01_NoteOperation实体对象集合</returns>		
		public DALMERO.Entity.TS31_01_NoteOperationInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder strSql=new StringBuilder();
            // With pIncludeDeleted true the IsDelete filter is dropped but the school filter
            // stays, so soft-deleted rows of the current school are returned as well.
            if (pIncludeDeleted)
            {
                strSql.Append(@"select * from [TS31_01_NoteOperation] where 1=1  and SchoolID='" + this.CurrentUserInfo.SchoolID + "'");
            }
            else
            {
                strSql.Append(@"select * from [TS31_01_NoteOperation] where IsDelete=0  and SchoolID='" + this.CurrentUserInfo.SchoolID + "'");
            }
			
			List<DALMERO.Entity.TS31_01_NoteOperationInfo> _InfoLst = new List<DALMERO.Entity.TS31_01_NoteOperationInfo>();
			using(SqlDataReader reader=SQLHelper.ExecuteReader(strSql.ToString()))
			{
				 while (reader.Read())
				 {
				 	DALMERO.Entity.TS31_01_NoteOperationInfo _Info;
					Load(reader, out _Info);
					_InfoLst.Add(_Info);					
				 }
			}
			return _InfoLst.ToArray();
		}
		/// <summary>
		/// Returns only rows with IsDelete=0, because it passes false.
		/// </summary>
		public DALMERO.Entity.TS31_01_NoteOperationInfo[] GetAll()
		{
			return GetAll(false);
		}
		
		/// <summary>
		/// 执行TS31_01_NoteOperation的修改操作
		/// </summary>
		/// <param name="pEntity">TS31_01_NoteOperation实体类，在事务中执行</param>
		/// <param name="pTran">SqlTransaction</param>
		public void Update(DALMERO.Entity.TS31_01_NoteOperationInfo pEntity,IDbTransaction pTran)
		{
			if (pEntity == null) 
			{
				throw new ArgumentNullException("pEntity");
			}
            // Unlike Create, only the update stamps are refreshed; CreateDateTime, CreatePersonID
            // and IsDelete are neither written nor checked, so this neither undoes a soft delete
            // nor refuses to update a soft-deleted row.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

			StringBuilder strSql=new StringBuilder();
			strSql.Append(@"update [TS31_01_NoteOperation] set ");			
            // All six columns are written whatever the entity holds; UpdateNotNull writes only the
            // non-null ones.
            strSql.Append(@"[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[NoteID]=@NoteID,[Type]=@Type,[DoCount]=@DoCount");
			// SchoolID was just set to the current user's school, so a TID belonging to another
			// school matches no row; the affected row count is not checked, so that case raises no
			// error.
			strSql.Append(@" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@NoteID", SqlDbType.VarChar,50),
					new SqlParameter("@Type", SqlDbType.VarChar,50),
					new SqlParameter("@DoCount", SqlDbType.Int,4),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
						
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.PersonID;
			parameters[3].Value = pEntity.NoteID;
			parameters[4].Value = pEntity.Type;
			parameters[5].Value = pEntity.DoCount;
			parameters[6].Value = pEntity.TID;
			parameters[7].Value = pEntity.SchoolID;

			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, strSql.ToString(),parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(),parameters);
			}
		}
		/// <summary>
		/// 执行TS31_01_NoteOperation的修改操作,数据库记录被修改.
		/// </summary>
		/// <param name="pEntity">TS31_01_NoteOperation实体类</param>
		public void Update(DALMERO.Entity.TS31_01_NoteOperationInfo pEntity)
		{
			this.Update(pEntity,null);
		}
		
		/// <summary>
		/// 执行TS31_01_NoteOperation的修改操作,实体中值不为null的属性才会被更新，在事务中执行
		/// </summary>
		/// <param name="pEntity">TS31_01_NoteOperation实体类</param>
		/// <param name="pTran">事务</param>
		public void UpdateNotNull(DALMERO.Entity.TS31_01_NoteOperationInfo pEntity, IDbTransaction pTran)
		{
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            
            // ValHasVar records whether any SET clause was appended. Each block below adds its
            // "column=@param," text and its parameter together, so the statement and the parameter
            // list stay in step.
            bool ValHasVar = false;
            List<SqlParameter> paramLst = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS31_01_NoteOperation] set ");
            // Both stamps were assigned just above, so they pass these checks as long as the
            // assigned values are kept; LastUpdatePersonID is skipped when the current user's
            // PersonID is null.
            if (pEntity.LastUpdateDateTime!=null)
            {
            	strSql.Append(@"[LastUpdateDateTime]=@LastUpdateDateTime,");
            	SqlParameter param = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
            	param.Value = pEntity.LastUpdateDateTime;
            	paramLst.Add(param);
            	ValHasVar = true;
            } 
            if (pEntity.LastUpdatePersonID!=null)
            {
            	strSql.Append(@"[LastUpdatePersonID]=@LastUpdatePersonID,");
            	SqlParameter param = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
            	param.Value = pEntity.LastUpdatePersonID;
            	paramLst.Add(param);
            	ValHasVar = true;
            } 
            if (pEntity.PersonID!=null)
            {
            	strSql.Append(@"[PersonID]=@PersonID,");
            	SqlParameter param = new SqlParameter("@PersonID", SqlDbType.VarChar,50);
            	param.Value = pEntity.PersonID;
            	paramLst.Add(param);
            	ValHasVar = true;
            } 
            if (pEntity.NoteID!=null)
            {
            	strSql.Append(@"[NoteID]=@NoteID,");
            	SqlParameter param = new SqlParameter("@NoteID", SqlDbType.VarChar,50);
            	param.Value = pEntity.NoteID;
            	paramLst.Add(param);
            	ValHasVar = true;
            } 
            if (pEntity.Type!=null)
            {
            	strSql.Append(@"[Type]=@Type,");
            	SqlParameter param = new SqlParameter("@Type", SqlDbType.VarChar,50);
            	param.Value = pEntity.Type;
            	paramLst.Add(param);
            	ValHasVar = true;
            } 
            if (pEntity.DoCount!=null)
            {
            	strSql.Append(@"[DoCount]=@DoCount,");
            	SqlParameter param = new SqlParameter("@DoCount", SqlDbType.Int,4);
            	param.Value = pEntity.DoCount;
            	paramLst.Add(param);
            	ValHasVar = true;
            } 
            

            // With no SET clause the method returns without running anything and without an error.
            if (!ValHasVar)
            {
                return;
            }
            // Drops the trailing comma of the last SET clause. Example: with PersonID and DoCount
            // set besides the stamps, the text ends "[PersonID]=@PersonID,[DoCount]=@DoCount," and
            // becomes "...[DoCount]=@DoCount" before the WHERE is added.
            strSql.Remove(strSql.Length - 1, 1);

            strSql.Append(@" where [TID]=@TID and [SchoolID]=@SchoolID;");
            
            SqlParameter pTID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            			pTID.Value=pEntity.TID;
			paramLst.Add(pTID);
            SqlParameter pSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
            // The school filter comes from the current user, the same value written into the
            // entity above.
            pSchoolID.Value = this.CurrentUserInfo.SchoolID;
            paramLst.Add(pSchoolID);

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paramLst.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paramLst.ToArray());
            }
		}
		/// <summary>
		/// 执行TS31_01_NoteOperation的修改操作,实体中值不为null的属性才会被更新
		/// </summary>
		/// <param name="pEntity">TS31_01_NoteOperation实体类</param>
		public void UpdateNotNull(DALMERO.Entity.TS31_01_NoteOperationInfo pEntity)
		{
            this.UpdateNotNull(pEntity, null);
		}
		
        
		
		/// <summary>
		/// 执行TS31_01_NoteOperation的删除操作
		/// </summary>
		/// <param name="pEntity">TS31_01_NoteOperation实体类</param>
		public void Delete(DALMERO.Entity.TS31_01_NoteOperationInfo pEntity)
		{
			this.Delete(pEntity, null);
		}
		/// <summary>
		/// 执行TS31_01_NoteOperation的删除操作
		/// </summary>
		/// <param name="pEntity">TS31_01_NoteOperation实体类</param>
		/// <param name="pTran">在事务中执行的SqlTransaction</param>
		public void Delete(DALMERO.Entity.TS31_01_NoteOperationInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null) 
			{
				throw new ArgumentNullException("pEntity");
			}
			// A null TID is rejected with an exception here, while the Guid? overload it calls
			// would simply return for the same input.
			if (pEntity.TID == null)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
            this.Delete(pEntity.TID, pTran);
		}
		/// <summary>
		/// 根据主键删除记录
		/// </summary>
        /// <param name="pID">唯一标识</param>
		public void Delete(Guid? pID,IDbTransaction pTran)
		{
            // A null ID is ignored silently; no statement runs.
            if (!pID.HasValue)
            {
                return;
            }
			StringBuilder strSql=new StringBuilder();
			// Soft delete: the row stays, IsDelete becomes 1 and the stamp uses getdate(), the
			// database server clock, whereas Create and Update use the application clock. The
			// WHERE does not test IsDelete, so an already deleted row is matched again and its
			// stamp refreshed.
			strSql.AppendFormat(@"update [TS31_01_NoteOperation] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            
            SqlParameter[] paramers ={  new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID },
									  		new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID },
                                            new SqlParameter() { ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value = pID }
                                                  };
			if (pTran != null)
			{
			    base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),paramers);
			}
			else
			{
			    base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(),paramers);
			}

		}
		void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.TS31_01_NoteOperationInfo>.Delete(object pID, IDbTransaction pTran)
		{
			// Same unboxing rule as the interface GetByID: a boxed Guid or null passes, other
			// types throw.
			Guid? _ID = (Guid?)pID;
            this.Delete(_ID,pTran);
		}
		/// <summary>
		/// 执行TS31_01_NoteOperation的删除操作,在事务中执行
		/// </summary>
		/// <param name="pEntities">TS31_01_NoteOperation实体类数组</param>
		public void Delete(DALMERO.Entity.TS31_01_NoteOperationInfo[] pEntities, IDbTransaction pTran)
		{
			// A null array throws NullReferenceException at Length; an empty array yields no IDs
			// and the Guid?[] overload returns without a query. A null element throws
			// ArgumentNullException, while a null TID inside an element is passed on unchanged.
			Guid?[] _Ids = new Guid?[pEntities.Length];
			for (int i = 0; i < pEntities.Length; i++)
			{
				if (pEntities[i] == null)
				{
					throw new ArgumentNullException("pEntity");
				}
				_Ids[i] = pEntities[i].TID;
			}
			this.Delete(_Ids, pTran);
		}
		/// <summary>
		/// 执行TS31_01_NoteOperation的删除操作
		/// </summary>
		/// <param name="pEntities">TS31_01_NoteOperation实体类数组</param>
		public void Delete(DALMERO.Entity.TS31_01_NoteOperationInfo[] pEntities)
		{
			this.Delete(pEntities, null);
		}

		/// <summary>
		/// 根据主键删除记录
        /// </summary>
        /// <param name="pIDs">唯一标识集合</param>
		public void Delete(Guid?[] pIDs)
		{
			Delete(pIDs, null);
		}
		/// <summary>
		/// 根据主键删除记录
		/// </summary>
        /// <param name="pIDs">唯一标识集合</param>
		public void Delete(Guid?[] pIDs,IDbTransaction pTran)
		{
			// Null or empty input returns before any SQL is built, which also keeps the Substring
			// below from running on an empty string.
			if(pIDs == null || pIDs.Length == 0){ return; }
			StringBuilder strTIDs = new StringBuilder();
			foreach (Guid? _Id in pIDs)
            {
                // Each ID is written into the statement as a quoted literal followed by a comma;
                // the Substring below drops the final comma, so "'id1','id2'," becomes
                // "'id1','id2'" inside IN (...). All IDs are marked in a single UPDATE.
                strTIDs.AppendFormat("'{0}',", _Id.ToString());
            }          
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [TS31_01_NoteOperation] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
			" where [TID] in (" + strTIDs.ToString().Substring(0, strTIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            
            SqlParameter[] paramers ={  new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID },
									 		new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID },
                                                  };
			if (pTran != null)
			{
			    base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),paramers);
            }
			else
			{
			    base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(),paramers);
            }

		}
		void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.TS31_01_NoteOperationInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
            // Cast is lazy and ToArray forces it, so any non-Guid element throws
            // InvalidCastException here before SQL runs; a null pIDs makes Cast throw
            // ArgumentNullException.
            Guid?[] _Ids = pIDs.Cast<Guid?>().ToArray<Guid?>();
            this.Delete(_Ids, pTran);
		}
		/// <summary>
		/// 根据主键删除TS31_01_NoteOperation的记录
		/// </summary>
		/// <param name="pIDs">主键集合</param>
		void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.TS31_01_NoteOperationInfo>.Delete(object[] pIDs)
		{
            // Same conversion as the transactional overload above, then runs without a
            // transaction.
            Guid?[] _Ids = pIDs.Cast<Guid?>().ToArray<Guid?>();
            this.Delete(_Ids, null);
		}

        #endregion
        #region IQueryable 成员
		/// <summary>
		/// <para>根据逻辑表达式进行条件查询得到TS31_01_NoteOperation的对象实体,</para>
		/// <para>本方法直接将要查询的条件字符串传入Select语句的Where部分,</para>
		/// <para>本方法不事先检查用户输入的条件是否合法,因此应当注意防止用户输入非法字符串,避免SQL注入攻击</para>
		/// <para>参考用法 pConditions中指定 “TID=12345 and CustID=’0036’”</para>
		/// </summary>
		/// <param name="pWhereConditions">查询条件数组</param>
		/// <returns>TS31_01_NoteOperationInfo实体对象的集合</returns>
		public DALMERO.Entity.TS31_01_NoteOperationInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
		    StringBuilder strSql=new StringBuilder();
			// The base filter limits results to live rows of the current school; the text SQLUtil
			// returns for the conditions and the ordering is appended as is.
			strSql.AppendFormat(@"select * from [TS31_01_NoteOperation] where [IsDelete]=0 and [SchoolID]='{0}' ",this.CurrentUserInfo.SchoolID);
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			
			List<DALMERO.Entity.TS31_01_NoteOperationInfo> _entityLst=new List<DALMERO.Entity.TS31_01_NoteOperationInfo>();
			using(SqlDataReader reader=SQLHelper.ExecuteReader(strSql.ToString()))
			{
			    while (reader.Read())
			    {
                    DALMERO.Entity.TS31_01_NoteOperationInfo _entity;
			        TS31_01_NoteOperationDAO.Load(reader,out _entity);
			        _entityLst.Add(_entity);
			    }
			}
			return _entityLst.ToArray();
		}
		

        /// <summary>
        ///分页查询TS31_01_NoteOperation的记录
        /// </summary>
        /// <param name="pWhereConditions">查询条件</param>
		/// <param name="pOrderBys">排序</param>
        /// <param name="pPageSize">每页大小</param>
        /// <param name="pCurrentPageIndex">当前页号(0基)</param>
        /// <returns>DataPagedResult对象</returns>
        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.TS31_01_NoteOperationInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder countSql = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();
			
			// The inner query numbers the filtered rows with row_number in the requested order.
			// ##ORDERBY## is a placeholder because the OVER clause comes before the WHERE, while
			// the ordering is only built after the conditions are appended.
			strSql.AppendFormat(@"select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [TS31_01_NoteOperation]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
			// The count statement gets the same base filter and the same conditions, so RowCount
			// describes the set being paged.
			countSql.AppendFormat(@"select count(1) from [TS31_01_NoteOperation]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
			
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition _IWhere in pWhereConditions)
                {
                    // Each condition's GetExpression text is joined with " and " to both
                    // statements identically; null pWhereConditions adds nothing.
                    strSql.AppendFormat(" and {0}",_IWhere.GetExpression());
                    countSql.AppendFormat(" and {0}",_IWhere.GetExpression());
                }
            }
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy _OrderBy in pOrderBys)
                {
                    // Field names are bracketed and any direction other than Asc becomes desc.
                    // Example: Type Asc then DoCount Desc gives "[Type] asc,[DoCount] desc," and
                    // the Remove below drops the trailing comma.
                    sbOrder.AppendFormat("[{0}] {1},", _OrderBy.FieldName,
                        _OrderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");                    
                }
                sbOrder.Remove(sbOrder.Length - 1, 1);
            }
            else
            {
                // row_number needs an ORDER BY, so with no ordering given the rows are numbered by
                // TID descending.
                sbOrder.AppendFormat("[TID] desc");
            }
            strSql.Replace("##ORDERBY##", sbOrder.ToString());
            // Page bounds from a zero-based index: pPageSize 10 and pCurrentPageIndex 2 give ___rn
            // > 20 and ___rn <= 30, rows 21 to 30; index 0 gives rows 1 to 10.
            strSql.AppendFormat(@" ) as a where ___rn >{0} and ___rn <={1}",
                (pPageSize * pCurrentPageIndex),
                (pPageSize * (pCurrentPageIndex + 1)));           

            DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.TS31_01_NoteOperationInfo> _InfoLst = new DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.TS31_01_NoteOperationInfo>();
			List<DALMERO.Entity.TS31_01_NoteOperationInfo> _pageLst = new List<DALMERO.Entity.TS31_01_NoteOperationInfo>();
			using(SqlDataReader reader=SQLHelper.ExecuteReader(strSql.ToString()))
			{
				 while (reader.Read())
				 {
                     DALMERO.Entity.TS31_01_NoteOperationInfo info;
                     TS31_01_NoteOperationDAO.Load(reader, out info);
				     _pageLst.Add(info);
				 }
			}
            _InfoLst.Entities = _pageLst.ToArray();

            // The total is read by a second, separate query after the page rows have been read.
            int _RowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(countSql.ToString()));
            _InfoLst.RowCount = _RowCount;
            int mod = 0;
            // PageCount is the rounded-up quotient: 25 rows with page size 10 give 2 remainder 5,
            // raised to 3; 0 rows give 0. A pPageSize of 0 makes DivRem throw
            // DivideByZeroException after both queries have already run.
            _InfoLst.PageCount = Math.DivRem(_RowCount, pPageSize, out mod);
            if (mod > 0)
            {
                _InfoLst.PageCount++;
            }
            return _InfoLst;
        }

        /// <summary>
        /// 根据实体中不为空的属性进行等值查询,查询条件符合 and {field1}='{value1}' and {field2}='{value2}' and...
        /// <para>参考用法 pSample.Title="Hello World",pSample.CreatePersonID="0036",根据以上两个参数，翻译成查询的</para>
        /// <para>条件为 [Title]='Hello World' and [CustID]='0036'</para>
        /// </summary>
        /// <param name="pQueryEntity">条件实例对象</param>
        /// <param name="pOrderBys">排序</param>
        public DALMERO.Entity.TS31_01_NoteOperationInfo[] QueryByEntity(DALMERO.Entity.TS31_01_NoteOperationInfo pQueryEntity,OrderBy[] pOrderBys)
        {
            // A null pQueryEntity fails with NullReferenceException inside
            // GetWhereConditionByEntity.
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
			return Query(conditions, pOrderBys);
        }

        /// <summary>
        ///  实体类的分页查询
        /// </summary>
        /// <param name="pQueryEntity">实体查询对象</param>
        /// <param name="pOrderBys">排序</param>
        /// <param name="pPageSize">每页大小</param>
        /// <param name="pCurrentPageIndex">页索引</param>
        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.TS31_01_NoteOperationInfo> PagedQueryByEntity(DALMERO.Entity.TS31_01_NoteOperationInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] conditions = TS31_01_NoteOperationDAO.GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(conditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        /// <summary>
        /// 通过实体对象生成相应的Where查询对象集合
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(DALMERO.Entity.TS31_01_NoteOperationInfo pQueryEntity)
        {
            // One EqualsCondition is built per non-null property, in a fixed order. SchoolID and
            // IsDelete are not included; Query and PagedQuery apply their own filters on them. An
            // entity with every listed property null yields an empty array, which adds no
            // condition in PagedQuery.
            List<EqualsCondition> conditions = new List<EqualsCondition>();
			if(pQueryEntity.TID!=null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
			if(pQueryEntity.CreateDateTime!=null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			if (pQueryEntity.CreatePersonID!=null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			if(pQueryEntity.LastUpdateDateTime!=null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			if (pQueryEntity.LastUpdatePersonID!=null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			if (pQueryEntity.PersonID!=null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID });
			}
			if (pQueryEntity.NoteID!=null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "NoteID", Value = pQueryEntity.NoteID });
			}
			if (pQueryEntity.Type!=null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "Type", Value = pQueryEntity.Type });
			}
			if(pQueryEntity.DoCount!=null)
			{
				conditions.Add(new EqualsCondition() { FieldName = "DoCount", Value = pQueryEntity.DoCount });
			}
			
            return conditions.ToArray();
        }
        #endregion

        /// <summary>
        /// 将IDataReader转化为本实体类的实例
        /// <para>已经Load过的IDataReader对当前DAO类型是无效的，例如，IDataReader已经是Transform为XXXEntity类型的，</para>
        /// <para>如果继续将其作为XXXXDAO的Load输入参数会出现异常。</para>
        /// </summary>
        /// <param name="pReader">IDataReader</param>
        /// <param name="pInstance">实体对象</param>
        public static void Load(IDataReader pReader, out DALMERO.Entity.TS31_01_NoteOperationInfo pInstance)
        {
            // Each call allocates a fresh entity with its own PersistenceHandle and calls Load on
            // that handle before any column is copied.
            pInstance = new DALMERO.Entity.TS31_01_NoteOperationInfo();
            pInstance.PersistenceHandle = new PersistenceHandle();
            pInstance.PersistenceHandle.Load();

            // A column is copied only when it is not DBNull, so a NULL leaves the property at its
            // default. The casts unbox, so each column's stored type must match: uniqueidentifier
            // to Guid, datetime to DateTime, int to int, character types to string, or
            // InvalidCastException is thrown. A column absent from the result set makes the
            // reader's indexer throw; extra columns such as ___rn from PagedQuery are ignored.
            if (pReader["TID"] != DBNull.Value) { pInstance.TID = (Guid?)pReader["TID"]; }
            if (pReader["SchoolID"] != DBNull.Value) { pInstance.SchoolID = (string)pReader["SchoolID"]; }
            if (pReader["CreateDateTime"] != DBNull.Value) { pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"]; }
            if (pReader["CreatePersonID"] != DBNull.Value) { pInstance.CreatePersonID = (string)pReader["CreatePersonID"]; }
            if (pReader["LastUpdateDateTime"] != DBNull.Value) { pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"]; }
            if (pReader["LastUpdatePersonID"] != DBNull.Value) { pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"]; }
            if (pReader["IsDelete"] != DBNull.Value) { pInstance.IsDelete = (int?)pReader["IsDelete"]; }
            if (pReader["PersonID"] != DBNull.Value) { pInstance.PersonID = (string)pReader["PersonID"]; }
            if (pReader["NoteID"] != DBNull.Value) { pInstance.NoteID = (string)pReader["NoteID"]; }
            if (pReader["Type"] != DBNull.Value) { pInstance.Type = (string)pReader["Type"]; }
            if (pReader["DoCount"] != DBNull.Value) { pInstance.DoCount = (int?)pReader["DoCount"]; }
        }
    }
}
