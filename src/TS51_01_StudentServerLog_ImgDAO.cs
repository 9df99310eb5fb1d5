/*
 * Reads and writes rows of the [TS51_01_StudentServerLog_Img] table on SQL Server, using the
 * SQLHelper and CurrentUserInfo that the base class provides. Every statement is limited to the
 * current user's SchoolID. Reads skip rows whose IsDelete is set, unless GetAll is asked to
 * include them. Deleting is soft: rows are marked IsDelete=1 and stamped, not removed. Write
 * methods take an optional transaction, and the object-keyed interface members cast their keys to
 * Guid? and forward. Every reading path turns rows into entities through the static Load, and the
 * entity-based queries build equality conditions with GetWhereConditionByEntity before calling
 * Query or PagedQuery.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using DALMERO.Entity;
using DALMERO.Utility;

using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
    /// <summary>
    /// 该类提供了对表 [TS51_01_StudentServerLog_Img] 数据访问的基本操作。
    /// 这是一个自动生成类，请不要修改此类的代码，
    /// 扩展其他方法请修改 <see cref="WS.DAL.Custom.TS51_01_StudentServerLog_ImgCustomDAO"/>。
    /// </summary>
    public class TS51_01_StudentServerLog_ImgDAO : BaseWSDAO, ICRUDable<TS51_01_StudentServerLog_ImgInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS51_01_StudentServerLog_ImgInfo>
    {
    	#region Constructors

    	/// <summary>
    	/// 创建 <see cref="TS51_01_StudentServerLog_ImgDAO"/> 类的实例。
    	/// </summary>
    	/// <param name="pUserInfo">用户基本信息。</param>
    	public TS51_01_StudentServerLog_ImgDAO(WSUserInfo pUserInfo)
    		: base(pUserInfo)
    	{
    	}

    	#endregion

        #region ICRUDable<TS51_01_StudentServerLog_Img> 成员

        /// <summary>
        /// 创建实体。
        /// </summary>
        /// <param name="pEntity"><see cref="TS51_01_StudentServerLog_ImgInfo"/> 的实例。</param>
        public void Create(TS51_01_StudentServerLog_ImgInfo pEntity)
        {
            // Forwards with a null transaction, so the insert runs as a standalone command through
            // SQLHelper.
            Create(pEntity, null);
        }

        /// <summary>
        /// 创建实体。
        /// </summary>
        /// <param name="pEntity"><see cref="TS51_01_StudentServerLog_ImgInfo"/> 的实例。</param>
        /// <param name="pTran">数据库事务。</param>
        public void Create(TS51_01_StudentServerLog_ImgInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // The tenant and audit columns are overwritten from CurrentUserInfo whatever the
            // caller set, so a row can only be inserted for the current school. The caller's
            // object is changed in place and keeps these values after the call returns.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            // DateTime.Now is read here and again for LastUpdateDateTime, so the two stamps can
            // differ by a few ticks. Both come from the application's local clock, not the
            // database's.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // New rows start live, and 0 is the value every read filter in this class matches on.
            pEntity.IsDelete = 0;

            StringBuilder pSQLString = new StringBuilder();

            pSQLString.Append("insert into [TS51_01_StudentServerLog_Img](");
            // TID is inserted exactly as the entity holds it; nothing here generates a key, so the
            // caller must assign one first.
            pSQLString.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[LogID],[ImgUrl])");
            pSQLString.Append(" values (");
            pSQLString.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@LogID,@ImgUrl);");

            // The sizes follow the column widths. Values are assigned below by array index, so the
            // order of this array and of the assignments must stay in step.
            SqlParameter[] paras = {
                new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
				new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete", SqlDbType.Int,4),
				new SqlParameter("@LogID", SqlDbType.VarChar,50),
				new SqlParameter("@ImgUrl", SqlDbType.VarChar,800)
            };

    			paras[0].Value = pEntity.TID;
			    paras[1].Value = pEntity.SchoolID;
			    paras[2].Value = pEntity.CreateDateTime;
			    paras[3].Value = pEntity.CreatePersonID;
			    paras[4].Value = pEntity.LastUpdateDateTime;
			    paras[5].Value = pEntity.LastUpdatePersonID;
			    paras[6].Value = pEntity.IsDelete;
			    paras[7].Value = pEntity.LogID;
			    paras[8].Value = pEntity.ImgUrl;
            
            // With a transaction the insert joins it and the caller owns commit or rollback. The
            // cast means the IDbTransaction passed in must really be a SqlTransaction, or an
            // InvalidCastException is thrown.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pSQLString.ToString(), paras);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, pSQLString.ToString(), paras);
            }
        }

        /// <summary>
        /// 获取一个 <see cref="TS51_01_StudentServerLog_ImgInfo"/> 实例。
        /// </summary>
        /// <param name="pID">主键。</param>
        /// <returns><see cref="TS51_01_StudentServerLog_ImgInfo"/>实例。</returns>
        public TS51_01_StudentServerLog_ImgInfo GetByID(Guid? pID)
        {
			// A null key returns null without a database call.
			if(pID == null) return null;
			var iD = pID.ToString();
            StringBuilder pSQLString = new StringBuilder();
		    // Only live rows of the current user's school are visible. A TID from another school,
		    // or one that was soft deleted, gives null just like a key that does not exist.
		    pSQLString.AppendFormat("select * from [TS51_01_StudentServerLog_Img] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",iD,this.CurrentUserInfo.SchoolID);
            TS51_01_StudentServerLog_ImgInfo pEntity = null;
            using(SqlDataReader pReader = this.SQLHelper.ExecuteReader(pSQLString.ToString()))
			{
				// Only the first row is loaded; the break ends the loop after it. If no row is
				// read, pEntity stays null and null is returned.
				while(pReader.Read())
				{
					TS51_01_StudentServerLog_ImgDAO.Load(pReader, out pEntity);
				
					break;
				}
			}
            
            return pEntity;
        }

        TS51_01_StudentServerLog_ImgInfo ICRUDable<TS51_01_StudentServerLog_ImgInfo>.GetByID(object pID)
        {
            // Unboxing object to Guid? accepts null or a boxed Guid; any other type throws
            // InvalidCastException before a query is built.
            return this.GetByID((Guid?)pID);
        }

        /// <summary>
        /// 获取所有 <see cref="TS51_01_StudentServerLog_ImgInfo"/> 实例。
        /// </summary>
        /// <returns><see cref="TS51_01_StudentServerLog_ImgInfo"/>实例数组。</returns>
        public TS51_01_StudentServerLog_ImgInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder pSQLString = new StringBuilder();
            // True drops the IsDelete filter so soft-deleted rows are returned too. The school
            // filter applies either way.
            if (pIncludeDeleted)
            {
                pSQLString.AppendFormat("select * from [TS51_01_StudentServerLog_Img] where 1=1 " + " and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
            }
            else
            {
                pSQLString.AppendFormat("select * from [TS51_01_StudentServerLog_Img] where IsDelete=0 " + " and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
            }
            
            List<TS51_01_StudentServerLog_ImgInfo> pEntities = new List<TS51_01_StudentServerLog_ImgInfo>();


            using(SqlDataReader pReader = this.SQLHelper.ExecuteReader(pSQLString.ToString()))
			{
				while(pReader.Read())
				{
					TS51_01_StudentServerLog_ImgInfo pEntity;
					TS51_01_StudentServerLog_ImgDAO.Load(pReader, out pEntity);
				
					// Rows are added in the order the reader returns them; with no ORDER BY that
					// order is whatever SQL Server produces.
					pEntities.Add(pEntity);
				}
			}
            
            return pEntities.ToArray();
        }
        
        /// <summary>
        /// 获取所有 <see cref="TS51_01_StudentServerLog_ImgInfo"/> 实例。
        /// </summary>
        /// <returns><see cref="TS51_01_StudentServerLog_ImgInfo"/>实例数组。</returns>
        public TS51_01_StudentServerLog_ImgInfo[] GetAll()
        {
            // Default excludes soft-deleted rows.
            return this.GetAll(false);
        }

        /// <summary>
        /// 更新实体。
        /// </summary>
        /// <param name="pEntity"><see cref="TS51_01_StudentServerLog_ImgInfo"/> 的实例。</param>
        /// <param name="pTran">数据库事务。</param>
        public void Update(TS51_01_StudentServerLog_ImgInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            
            
            // SchoolID is replaced by the current user's before it becomes the @SchoolID filter,
            // so an update can only reach rows of that school. A TID matching no such row changes
            // nothing and raises no error here.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;


            StringBuilder pSQLString = new StringBuilder();

            pSQLString.Append("update [TS51_01_StudentServerLog_Img] set ");
            // Only these four columns are written. SchoolID, the Create columns and IsDelete are
            // left alone, so updating a soft-deleted row does not bring it back.
            pSQLString.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[LogID]=@LogID,[ImgUrl]=@ImgUrl");
            pSQLString.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            SqlParameter[] parameters = {
			    new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@LogID", SqlDbType.VarChar,50),
				new SqlParameter("@ImgUrl", SqlDbType.VarChar,800),
			    new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
			    new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};

			    parameters[0].Value = pEntity.LastUpdateDateTime;
			    parameters[1].Value = pEntity.LastUpdatePersonID;
			    parameters[2].Value = pEntity.LogID;
			    parameters[3].Value = pEntity.ImgUrl;
			    parameters[4].Value = pEntity.TID;
			    parameters[5].Value = pEntity.SchoolID;

            // Same transaction handling as Create: the command joins pTran when given, else it
            // runs on its own.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pSQLString.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, pSQLString.ToString(), parameters);
            }
        }

        /// <summary>
        /// 更新实体。
        /// </summary>
        /// <param name="pEntity"><see cref="TS51_01_StudentServerLog_ImgInfo"/> 的实例。</param>
        public void Update(TS51_01_StudentServerLog_ImgInfo pEntity)
        {
            // Forwards with no transaction.
            this.Update(pEntity, null);
        }

        /// <summary>
        /// 只更新部分非空属性作为条件的实体。
        /// </summary>
        /// <param name="pEntity"><see cref="TS51_01_StudentServerLog_ImgInfo"/> 的实例。</param>
        /// <param name="pTran">数据库事务。</param>
        public void UpdateNotNull(TS51_01_StudentServerLog_ImgInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            
            // The same overwrite as in Update. Because LastUpdateDateTime is set here, its branch
            // below is always taken.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;


            // Tracks whether any SET assignment was added. With none there would be no valid
            // statement, so the method returns before building the WHERE clause.
            Boolean isUpdateSQL = false;
            List<SqlParameter> paraList = new List<SqlParameter>();
            StringBuilder pSQLString = new StringBuilder();

            pSQLString.Append("update [TS51_01_StudentServerLog_Img] set ");
            // LastUpdateDateTime was just set to DateTime.Now, so this branch runs on every call
            // and the statement always has at least this assignment.
            if (pEntity.LastUpdateDateTime != null)
            {
                    pSQLString.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
			    SqlParameter paraLastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
			    paraLastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
			    paraList.Add(paraLastUpdateDateTime);

                isUpdateSQL = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                    pSQLString.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
			    SqlParameter paraLastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
			    paraLastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
			    paraList.Add(paraLastUpdatePersonID);

                isUpdateSQL = true;
            }
            // Unlike Update, a null LogID or ImgUrl leaves the stored value unchanged instead of
            // writing it. This method cannot clear these columns.
            if (pEntity.LogID != null)
            {
                    pSQLString.Append("[LogID]=@LogID,");
			    SqlParameter paraLogID = new SqlParameter("@LogID", SqlDbType.VarChar,50);
			    paraLogID.Value = pEntity.LogID;
			    paraList.Add(paraLogID);

                isUpdateSQL = true;
            }
            if (pEntity.ImgUrl != null)
            {
                    pSQLString.Append("[ImgUrl]=@ImgUrl,");
			    SqlParameter paraImgUrl = new SqlParameter("@ImgUrl", SqlDbType.VarChar,800);
			    paraImgUrl.Value = pEntity.ImgUrl;
			    paraList.Add(paraImgUrl);

                isUpdateSQL = true;
            }

            // Returns without touching the database when no assignment was added.
            if (!isUpdateSQL)
            {
                return;
            }

            // Each SET fragment ends with a comma, and removing the last character makes the list
            // valid. For example, "set [LastUpdateDateTime]=@LastUpdateDateTime,[ImgUrl]=@ImgUrl,"
            // becomes "set [LastUpdateDateTime]=@LastUpdateDateTime,[ImgUrl]=@ImgUrl" before the
            // WHERE is appended.
            pSQLString.Remove(pSQLString.Length - 1, 1);
            
            pSQLString.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            
            // The key and school parameters go after the SET ones. SqlClient binds by name, so
            // their place in the list does not matter.
            SqlParameter pKey = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            pKey.Value = pEntity.TID;
            
            paraList.Add(pKey);

            SqlParameter pSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
            // Taken straight from CurrentUserInfo; it equals the entity's SchoolID because that
            // was overwritten above.
            pSchoolID.Value = this.CurrentUserInfo.SchoolID;

            paraList.Add(pSchoolID);

            
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pSQLString.ToString(), paraList.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, pSQLString.ToString(), paraList.ToArray());
            }
        }

        /// <summary>
        /// 只更新部分非空属性作为条件的实体。
        /// </summary>
        /// <param name="pEntity"><see cref="TS51_01_StudentServerLog_ImgInfo"/> 的实例。</param>
        public void UpdateNotNull(TS51_01_StudentServerLog_ImgInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// 删除实体。
        /// </summary>
        /// <param name="pEntity"><see cref="TS51_01_StudentServerLog_ImgInfo"/> 的实例。</param>
        public void Delete(TS51_01_StudentServerLog_ImgInfo pEntity)
        {
            // Forwards with no transaction to the entity overload, which checks the key.
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// 删除实体。
        /// </summary>
        /// <param name="pEntity"><see cref="TS51_01_StudentServerLog_ImgInfo"/> 的实例。</param>
        /// <param name="pTran">数据库事务。</param>
        public void Delete(TS51_01_StudentServerLog_ImgInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // An entity without a key is rejected with an exception. By contrast, Delete(Guid?,
            // ...) given null just returns, so only this overload reports a missing key.
            if(pEntity.TID==null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 删除实体。
        /// </summary>
        /// <param name="pID">主键。</param>
        /// <param name="pTran">数据库事务。</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
			// A null key is a silent no-op: no exception and no statement.
			if(pID == null) return;

            StringBuilder pSQLString = new StringBuilder();
			// Soft delete: the row stays in the table with IsDelete=1, so GetByID, GetAll() and
			// Query stop returning it while GetAll(true) still does. The timestamp comes from the
			// database's getdate(), not the application clock used by Create and Update. Deleting
			// an already deleted row only restamps it.
			pSQLString.AppendFormat("update [TS51_01_StudentServerLog_Img] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            SqlParameter[] paras = {
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=this.CurrentUserInfo.SchoolID},
                new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}
            };
            // Joins pTran when one is supplied, otherwise runs on its own.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pSQLString.ToString(), paras);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, pSQLString.ToString(), paras);
            }
        }

        void ICRUDable<TS51_01_StudentServerLog_ImgInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // The unboxing cast accepts null or a boxed Guid. A null key reaches the typed
            // overload and does nothing.
            var pRealID = (Guid?)pID;
            this.Delete(pRealID, pTran);
        }

        /// <summary>
        /// 删除实体。
        /// </summary>
        /// <param name="pEntities">实体集。</param>
        /// <param name="pTran">数据库事务。</param>
        public void Delete(TS51_01_StudentServerLog_ImgInfo[] pEntities, IDbTransaction pTran)
        {
            // Keys are collected in input order. A null element throws before any SQL runs, so
            // nothing is changed. Entities whose TID is null are passed along, not rejected.
            var pIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                pIDs[i] = pEntities[i].TID;
            }

            // All entities are marked in one statement instead of one call each.
            this.Delete(pIDs, pTran);
        }
        
        /// <summary>
        /// 删除实体。
        /// </summary>
        /// <param name="pEntities">实体集。</param>
        public void Delete(TS51_01_StudentServerLog_ImgInfo[] pEntities)
        {
            // Forwards with no transaction.
            this.Delete(pEntities, null);
        }
        /// <summary>
        /// 删除实体。
        /// </summary>
        /// <param name="pIDs">主键集。</param>
        public void Delete(Guid?[] pIDs)
        {
            // Forwards with no transaction.
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// 删除实体。
        /// </summary>
        /// <param name="pIDs">主键集。</param>
        /// <param name="pTran">数据库事务。</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
		{
            // A null or empty array returns without a database call. This also guards the
            // Substring below, which needs at least the one comma the loop writes.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            // Builds a quoted, comma-separated key list. For two keys a and b the loop gives
            // "'a','b',", and the Substring below drops the trailing comma so the clause reads in
            // ('a','b').
            StringBuilder pIDString = new StringBuilder();
            foreach (var id in pIDs)
            {
                pIDString.AppendFormat("'{0}',", id.ToString());
            }

            StringBuilder pSQLString = new StringBuilder();
			// All listed rows of the current school are soft deleted in one statement. Keys that
			// belong to other schools or match no row are simply not affected.
			pSQLString.Append("update [TS51_01_StudentServerLog_Img] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +" where [TID] in (" + pIDString.ToString().Substring(0, pIDString.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] paras = {
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=this.CurrentUserInfo.SchoolID}
            };
            
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pSQLString.ToString(), paras);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, pSQLString.ToString(), paras);
            }
        }

        void ICRUDable<TS51_01_StudentServerLog_ImgInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> is evaluated when ToArray runs. An element that is neither null nor a
            // boxed Guid throws InvalidCastException there, before any SQL is built.
            var pRealIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(pRealIDs, pTran);
        }

        void ICRUDable<TS51_01_StudentServerLog_ImgInfo>.Delete(object[] pIDs)
        {
            // Same conversion as the overload above, with no transaction.
            var pRealIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(pRealIDs, null);
        }

        #endregion


        #region IQueryable<TS51_01_StudentServerLog_Img> 成员

        /// <summary>
        /// 查询。
        /// </summary>
        /// <param name="pWhereConditions">查询条件集。</param>
        /// <param name="pOrderBys">排序条件集。</param>
        /// <returns><see cref="TS51_01_StudentServerLog_ImgInfo"/>的实例集。</returns>
        public TS51_01_StudentServerLog_ImgInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder pSQLString = new StringBuilder();
            // The base filter limits results to live rows of the current school. The caller's
            // conditions and sort order, turned into SQL text by SQLUtil, are appended after it.
            pSQLString.AppendFormat("select * from [TS51_01_StudentServerLog_Img] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
            pSQLString.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            pSQLString.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<TS51_01_StudentServerLog_ImgInfo> pEntities = new List<TS51_01_StudentServerLog_ImgInfo>();
            using (var pReader = this.SQLHelper.ExecuteReader(pSQLString.ToString()))
			{
				while (pReader.Read())
				{
					TS51_01_StudentServerLog_ImgInfo pEntity;
					// Load reads columns by name, so the row layout from select * only needs to
					// include the nine mapped columns.
					TS51_01_StudentServerLog_ImgDAO.Load(pReader, out pEntity);
				
					pEntities.Add(pEntity);
				}
			}
            
            return pEntities.ToArray();
        }

        /// <summary>
        /// 查询（并分页）。
        /// </summary>
        /// <param name="pWhereConditions">查询条件集。</param>
        /// <param name="pOrderBys">排序条件集。</param>
        /// <param name="pPageSize">页尺寸。</param>
        /// <param name="pCurrentPageIndex">当前页索引。</param>
        /// <returns><see cref="TS51_01_StudentServerLog_ImgInfo"/>的实例集。</returns>
        public PagedQueryResult<TS51_01_StudentServerLog_ImgInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Three builders: the page query body, the ORDER BY list used inside row_number(), and
            // a count query. The count query carries the same filters, so RowCount describes the
            // set the page is drawn from.
            StringBuilder pSQLString = new StringBuilder();
            StringBuilder pOrderSQLString = new StringBuilder();
            StringBuilder pCountSQLString = new StringBuilder();

            // Starts with " * from" and no select. The select and row_number prefix is inserted at
            // position 0 once the order list is known.
            pSQLString.AppendFormat(" * from [TS51_01_StudentServerLog_Img]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            pCountSQLString.AppendFormat("select count(1) from [TS51_01_StudentServerLog_Img]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition whereCondition in pWhereConditions)
                {
                    // Each condition's expression is added with " and " to both queries, keeping
                    // the page and count filters identical. A null array adds nothing.
                    pSQLString.AppendFormat(" and {0}", whereCondition.GetExpression());
                    pCountSQLString.AppendFormat(" and {0}", whereCondition.GetExpression());
                }
            }

            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy orderBy in pOrderBys)
                {
                    // Field names are bracketed, with any "]" doubled so the name stays one
                    // identifier. For example, FieldName "ImgUrl" with Desc gives "[ImgUrl]
                    // desc,". Any direction other than Asc is treated as descending.
                    pOrderSQLString.AppendFormat("[{0}] {1},", (orderBy.FieldName ?? string.Empty).Replace("]", "]]"), orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }

                // Drops the trailing comma left by the loop.
                pOrderSQLString.Remove(pOrderSQLString.Length - 1, 1);
            }
            else
            {
			 	// Without a sort list, rows are numbered by TID descending, so row_number() always
			 	// has the ORDER BY that SQL Server requires for it.
			 	pOrderSQLString.AppendFormat("[TID] desc");               
            }
            // After the insert, the inner query reads "select row_number() over(order by ...) as
            // ___rn, * from [table] where ...". It numbers every matching row from 1 in the chosen
            // order.
            pSQLString.Insert(0, "select * from (select row_number() over(order by " + pOrderSQLString.ToString() + ") as ___rn,");

            // pCurrentPageIndex is zero-based. With pPageSize 20 and index 2 the bounds are ___rn
            // > 40 and ___rn <= 60, i.e. rows 41 to 60; an index past the end gives an empty page.
            // The outer order by ___rn keeps the page in ranking order.
            pSQLString.AppendFormat(@" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<TS51_01_StudentServerLog_ImgInfo> pPageEntities = new PagedQueryResult<TS51_01_StudentServerLog_ImgInfo>();
            var pEntities = new List<TS51_01_StudentServerLog_ImgInfo>();
            
			using (var pReader = this.SQLHelper.ExecuteReader(pSQLString.ToString()))
			{
				while (pReader.Read())
				{
					TS51_01_StudentServerLog_ImgInfo pEntity;
					// The extra ___rn column is ignored, because Load only reads the columns it
					// names.
					TS51_01_StudentServerLog_ImgDAO.Load(pReader, out pEntity);
				
					pEntities.Add(pEntity);
				}
			}

            pPageEntities.Entities = pEntities.ToArray();

            // The count runs as a separate command after the page rows have been read.
            var pRowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(pCountSQLString.ToString()));
            pPageEntities.RowCount = pRowCount;
            int m = 0;
            // Ceiling division: 45 rows with page size 20 gives quotient 2 and remainder 5, so
            // PageCount becomes 3; 40 rows gives exactly 2. A pPageSize of 0 makes DivRem throw
            // DivideByZeroException after both queries have run.
            pPageEntities.PageCount = Math.DivRem(pRowCount, pPageSize, out m);
            if (m > 0)
            {
                pPageEntities.PageCount += 1;
            }

            return pPageEntities;
        }

        /// <summary>
        /// 按实体条件查询。
        /// </summary>
        /// <param name="pQueryEntity">实体查询类。</param>
        /// <param name="pOrderBys">排序条件集。</param>
        /// <returns><see cref="TS51_01_StudentServerLog_ImgInfo"/>的实例集。</returns>
        public TS51_01_StudentServerLog_ImgInfo[] QueryByEntity(TS51_01_StudentServerLog_ImgInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // The sample entity's non-null properties become AND-ed equality filters on top of
            // Query's school and IsDelete filter.
            var pWhereConditions = GetWhereConditionByEntity(pQueryEntity);

            return this.Query(pWhereConditions, pOrderBys);
        }

        /// <summary>
        /// 按实体条件查询（并分页）。
        /// </summary>
        /// <param name="pQueryEntity">实体查询类。</param>
        /// <param name="pOrderBys">排序条件集。</param>
        /// <param name="pPageSize">页尺寸。</param>
        /// <param name="pCurrentPageIndex">当前页索引。</param>
        /// <returns><see cref="TS51_01_StudentServerLog_ImgInfo"/>的实例集。</returns>
        public PagedQueryResult<TS51_01_StudentServerLog_ImgInfo> PagedQueryByEntity(TS51_01_StudentServerLog_ImgInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
			// Same conversion as QueryByEntity, then paged with the given size and zero-based
			// index.
			var pWhereConditions = GetWhereConditionByEntity(pQueryEntity);

            return this.PagedQuery(pWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 将查询实体类转换成查询条件集
        /// </summary>
		/// <param name="pQueryEntity">主实体的查询实体类。</param> 
        public static IWhereCondition[] GetWhereConditionByEntity(TS51_01_StudentServerLog_ImgInfo pQueryEntity)
		{
 			// Each non-null property of the sample becomes one equality condition. An entity with
 			// every listed property null yields an empty array, which adds no condition in
 			// PagedQuery. A null pQueryEntity throws NullReferenceException at the first property
 			// access.
 			List<EqualsCondition> pWhereConditions = new List<EqualsCondition>();

            
			// SchoolID and IsDelete are never turned into conditions; the query methods add those
			// filters themselves from CurrentUserInfo.
			if(pQueryEntity.TID!=null)
			{
				pWhereConditions.Add(new EqualsCondition(){FieldName="TID",Value=pQueryEntity.TID});
			}
			if(pQueryEntity.CreateDateTime!=null)
			{
				pWhereConditions.Add(new EqualsCondition(){FieldName="CreateDateTime",Value=pQueryEntity.CreateDateTime});
			}
			if(pQueryEntity.CreatePersonID!=null)
			{
				pWhereConditions.Add(new EqualsCondition(){FieldName="CreatePersonID",Value=pQueryEntity.CreatePersonID});
			}
			if(pQueryEntity.LastUpdateDateTime!=null)
			{
				pWhereConditions.Add(new EqualsCondition(){FieldName="LastUpdateDateTime",Value=pQueryEntity.LastUpdateDateTime});
			}
			if(pQueryEntity.LastUpdatePersonID!=null)
			{
				pWhereConditions.Add(new EqualsCondition(){FieldName="LastUpdatePersonID",Value=pQueryEntity.LastUpdatePersonID});
			}
			if(pQueryEntity.LogID!=null)
			{
				pWhereConditions.Add(new EqualsCondition(){FieldName="LogID",Value=pQueryEntity.LogID});
			}
			if(pQueryEntity.ImgUrl!=null)
			{
				pWhereConditions.Add(new EqualsCondition(){FieldName="ImgUrl",Value=pQueryEntity.ImgUrl});
			}

            return pWhereConditions.ToArray();
		}
        #endregion


        /// <summary>
        /// 将 <see cref="IDataReader"/> 转换为 <see cref="TS51_01_StudentServerLog_ImgInfo"/> 实体。
        /// </summary>
        /// <param name="pReader"><see cref="IDataReader"/> 实例。</param>
        /// <param name="pInstance"><see cref="TS51_01_StudentServerLog_ImgInfo"/> 输出实体。</param>
        public static void Load(IDataReader pReader, out TS51_01_StudentServerLog_ImgInfo pInstance)
        {
		    // A fresh instance is made per row, and its persistence handle is created and Load()
		    // called on it before any property is assigned.
		    pInstance = new TS51_01_StudentServerLog_ImgInfo();
			
			((IEntity)pInstance).PersistenceHandle = new Infrastructure.Utility.Entity.PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();
			
            // Columns are read by name, so the result set must contain all nine; a missing one
            // makes the reader's indexer throw IndexOutOfRangeException. A DBNull value leaves the
            // property at its default instead of being cast.
            if(pReader["TID"] != DBNull.Value)
            {
                  // These direct casts need the SQL types to match: uniqueidentifier for TID,
                  // datetime for the stamps, int for IsDelete and character types for the strings.
                  // Any other column type throws InvalidCastException.
                  pInstance.TID= (System.Guid?)pReader["TID"];
            }
            if(pReader["SchoolID"] != DBNull.Value)
            {
                  pInstance.SchoolID = (string)pReader["SchoolID"];
            }
            if(pReader["CreateDateTime"] != DBNull.Value)
            {
                  pInstance.CreateDateTime= (System.DateTime?)pReader["CreateDateTime"];
            }
            if(pReader["CreatePersonID"] != DBNull.Value)
            {
                  pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            }
            if(pReader["LastUpdateDateTime"] != DBNull.Value)
            {
                  pInstance.LastUpdateDateTime= (System.DateTime?)pReader["LastUpdateDateTime"];
            }
            if(pReader["LastUpdatePersonID"] != DBNull.Value)
            {
                  pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            }
            if(pReader["IsDelete"] != DBNull.Value)
            {
                  // IsDelete is read as it is stored: 0 for live rows, 1 once a Delete overload
                  // has marked it.
                  pInstance.IsDelete= (System.Int32?)pReader["IsDelete"];
            }
            if(pReader["LogID"] != DBNull.Value)
            {
                  pInstance.LogID = (string)pReader["LogID"];
            }
            if(pReader["ImgUrl"] != DBNull.Value)
            {
                  pInstance.ImgUrl = (string)pReader["ImgUrl"];
            }
        }

    }
}
