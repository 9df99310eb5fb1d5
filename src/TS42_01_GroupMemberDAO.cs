/*
 * Reads and writes rows of the TS42_01_GroupMember table, where each row links a GroupID to a
 * PersonID. Every statement is scoped to the school in CurrentUserInfo, and every write stamps
 * audit fields from that same user. Deletion is soft: the row stays and IsDelete is set to 1. Read
 * methods build SQL text, run it through SQLHelper, and turn each row into an entity with the
 * static Load method. Overloads without a transaction pass null to the transactional overload,
 * which then runs the statement on its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL
{
	/// <summary>
	/// CurrentUserInfo and SQLHelper come from BaseWSDAO. The SchoolID and PersonID on
	/// CurrentUserInfo decide which rows each statement sees and who is recorded as the last
	/// editor.
	/// </summary>
	public class TS42_01_GroupMemberDAO : BaseWSDAO, ICRUDable<TS42_01_GroupMemberInfo>, IQueryable<TS42_01_GroupMemberInfo>
	{
		#region 构造函数

        /// <summary>
        /// The user info is handed to the base type. Statements below read SchoolID and PersonID
        /// from CurrentUserInfo, so this instance acts only for that user and school.
        /// </summary>
        public TS42_01_GroupMemberDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
		{
            
		}

		#endregion

		#region ICRUDable 成员

        /// <summary>
		/// 创建一个新的实体
		/// </summary>
        /// <param name="pEntity">要创建的实体</param>
		public void Create(TS42_01_GroupMemberInfo pEntity)
		{
			// Passing a null transaction makes the overload below run the insert on its own.
			this.Create(pEntity,null);
		}
		/// <summary>
        /// 使用指定的事务创建一个新的实体
		/// </summary>
        /// <param name="pEntity">要创建的实体</param>
		public void Create(TS42_01_GroupMemberInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
            // The caller's SchoolID and audit values are overwritten, so a row is always created
            // in the current user's school. TID is not assigned here, so the caller must set it
            // before calling.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			// New rows start as not deleted, so queries that filter on IsDelete=0 can see them.
			pEntity.IsDelete = 0;
            
			//构造SQL语句
            StringBuilder commandText = new StringBuilder();
			commandText.Append("insert into [TS42_01_GroupMember](");
			commandText.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[GroupID],[PersonID])");
			commandText.Append(" values (");
            commandText.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@GroupID,@PersonID);");

            // Parameter order must match the paras[i] assignments below. Index 0 is TID and index
            // 8 is PersonID.
            SqlParameter[] paras = new SqlParameter[]{
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
				new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete",SqlDbType.Int,4),
				new SqlParameter("@GroupID",SqlDbType.VarChar,50),
				new SqlParameter("@PersonID",SqlDbType.VarChar,50)
			};
            paras[0].Value = pEntity.TID;
			paras[1].Value = pEntity.SchoolID;
			paras[2].Value = pEntity.CreateDateTime;
			paras[3].Value = pEntity.CreatePersonID;
			paras[4].Value = pEntity.LastUpdateDateTime;
			paras[5].Value = pEntity.LastUpdatePersonID;
			paras[6].Value = pEntity.IsDelete;
			paras[7].Value = pEntity.GroupID;
			paras[8].Value = pEntity.PersonID;
            

            // A caller's transaction must be a SqlTransaction; any other IDbTransaction type fails
            // this cast.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, commandText.ToString(), paras);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, commandText.ToString(), paras);
            }
		}
        /// <summary>
        /// 获取ID对应的实体
        /// </summary>
        /// <param name="pID">实体ID</param>
        /// <returns></returns>
        public TS42_01_GroupMemberInfo GetByID(Guid? pID)
        {
            // A null ID returns null without querying.
            if (pID == null) { return null; }
            string ID = pID.ToString();

            StringBuilder commandText = new StringBuilder();
            // Soft-deleted rows and rows of other schools are not found, so for them the method
            // returns null.
            commandText.AppendFormat("select * from [TS42_01_GroupMember] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", ID, CurrentUserInfo.SchoolID);

            TS42_01_GroupMemberInfo vInfo = null;
            // Only the first matching row is loaded. If no row matches, vInfo stays null.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(commandText.ToString()))
            {
                //循环读取DataReader
                while (reader.Read())
                {
                    //使用DataReader初始化对象
                    Load(reader, out vInfo);
                    //跳出循环
                    break;
                }
            }
            return vInfo;
        }
        /// <summary>
        /// The object key is unboxed to Guid?. Null gives a null result, and a value that is not a
        /// Guid throws InvalidCastException.
        /// </summary>
        TS42_01_GroupMemberInfo ICRUDable<TS42_01_GroupMemberInfo>.GetByID(object pID)
        {
            Guid? vID = (Guid?)pID;
            return GetByID(vID);
        }

        /// <summary>
        /// 获取所有记录，指定是否要包括软删除的
        /// </summary>
        /// <returns></returns>
        public TS42_01_GroupMemberInfo[] GetAll(bool pIncludeDeleted)
        {
            //构造SQL语句
            StringBuilder commandText = new StringBuilder();
            // Both branches keep the SchoolID filter. Only the IsDelete filter differs, and "1=1"
            // stands in for it when deleted rows are included.
            if (pIncludeDeleted)
            {
                commandText.AppendFormat("select * from [TS42_01_GroupMember] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
            else
            {
                commandText.AppendFormat("select * from [TS42_01_GroupMember] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }

            //初始化实体集合对象
            List<TS42_01_GroupMemberInfo> vInfoCollection = new List<TS42_01_GroupMemberInfo>();
            // Each row is mapped with Load and kept in reader order. No rows gives an empty array,
            // not null.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(commandText.ToString()))
            {
                //循环读取DataReader
                while (reader.Read())
                {
                    //声明实体对象
                    TS42_01_GroupMemberInfo vInfo;
                    //使用DataReader初始化对象
                    Load(reader, out vInfo);
                    vInfoCollection.Add(vInfo);
                }
            }
            return vInfoCollection.ToArray();
        }
        /// <summary>
        /// 获取所有未删除的记录
        /// </summary>
        /// <returns></returns>
        public TS42_01_GroupMemberInfo[] GetAll()
        {
            // By default, soft-deleted rows are left out.
            return this.GetAll(false);
        }

		/// <summary>
		/// 更新一条记录
		/// </summary>
		/// <param name="pEntity">要更新的实体</param>
		/// <param name="pTran">事务对象</param>
		public void Update(TS42_01_GroupMemberInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
            // SchoolID is forced to the current school and also sent as a separate parameter. A
            // TID belonging to another school therefore matches no row and nothing changes.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			//构造SQL语句
            StringBuilder commandText = new StringBuilder();
			// Only the editor audit fields, GroupID and PersonID are written. SchoolID, the
			// creation fields and IsDelete are left unchanged by this statement.
			commandText.Append("update [TS42_01_GroupMember] set ");
			commandText.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[GroupID]=@GroupID,[PersonID]=@PersonID");
			commandText.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The SchoolID value is taken from CurrentUserInfo right here. The other five values
            // are filled by index below, so the order of this array matters.
            SqlParameter[] paras = new SqlParameter[]{
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@GroupID",SqlDbType.VarChar,50),
				new SqlParameter("@PersonID",SqlDbType.VarChar,50),
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50){Value=CurrentUserInfo.SchoolID}
			};
            paras[0].Value = pEntity.LastUpdateDateTime;
			paras[1].Value = pEntity.LastUpdatePersonID;
			paras[2].Value = pEntity.GroupID;
			paras[3].Value = pEntity.PersonID;
			paras[4].Value = pEntity.TID;
            

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, commandText.ToString(), paras);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, commandText.ToString(), paras);
            }
		}
		/// <summary>
        /// 更新一条记录。使用默认事务
		/// </summary>
		/// <param name="pEntity">要更新的实体</param>
		public void Update(TS42_01_GroupMemberInfo pEntity)
		{
            // Passing null runs the update without a transaction.
            this.Update(pEntity, null);
		}

		/// <summary >
		/// 选择性更改，传入的主键属性在表中对应的记录的所有不为null的属性将被更新
		/// </summary >
		/// <param name="pEntity">要更新的实体</param>
		/// <returns>void</returns>
        public void UpdateNotNull(TS42_01_GroupMemberInfo pEntity, IDbTransaction pTran)
		{
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // The audit fields are set before the null checks, so they are written along with any
            // other non-null fields.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            // hasProperty records whether at least one SET clause was added. It guards against an
            // update with an empty SET list.
            bool hasProperty = false;
            List<SqlParameter> paras = new List<SqlParameter>();
            StringBuilder commandText = new StringBuilder();
            commandText.Append("update [TS42_01_GroupMember] set ");

            if (pEntity.LastUpdateDateTime != null)
            {
                commandText.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter para = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                para.Value = pEntity.LastUpdateDateTime;
                paras.Add(para);
                hasProperty = true;
            }
            
            
            if (pEntity.LastUpdatePersonID != null)
            {
                commandText.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter para = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                para.Value = pEntity.LastUpdatePersonID;
                paras.Add(para);
                hasProperty = true;
            }
            
            
            // A null GroupID leaves the stored value untouched, while Update would write it. Only
            // non-null fields are overwritten here.
            if(pEntity.GroupID!=null)
			{
				commandText.Append("[GroupID]=@GroupID,");
				SqlParameter para=new SqlParameter("@GroupID",SqlDbType.VarChar,50);
				para.Value=pEntity.GroupID;
				paras.Add(para);
				hasProperty = true;
			}
			
			
			if(pEntity.PersonID!=null)
			{
				commandText.Append("[PersonID]=@PersonID,");
				SqlParameter para=new SqlParameter("@PersonID",SqlDbType.VarChar,50);
				para.Value=pEntity.PersonID;
				paras.Add(para);
				hasProperty = true;
			}
			
            if (!hasProperty) { return; }
            // Every SET clause ends with a comma, so the last character is dropped. For example,
            // "set [GroupID]=@GroupID," becomes "set [GroupID]=@GroupID".
            commandText.Remove(commandText.Length - 1, 1);

            //查询条件
            commandText.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The key parameters are added after the SET parameters. SqlClient matches parameters
            // by name, so their position in the list does not matter.
            SqlParameter keyPara;
            keyPara = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            keyPara.Value = pEntity.TID;
            paras.Add(keyPara);
            paras.Add(new SqlParameter("@SchoolID", SqlDbType.VarChar, 50) { Value = CurrentUserInfo.SchoolID });

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, commandText.ToString(), paras.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, commandText.ToString(), paras.ToArray());
            }
		}
		
		public void UpdateNotNull(TS42_01_GroupMemberInfo pEntity)
		{
            // Passing null runs the selective update without a transaction.
            this.UpdateNotNull(pEntity, null);
		}
		
		/// <summary>
        /// 删除一条记录。使用默认事务
		/// </summary>
		/// <param name="pEntity">要删除的实体</param>
		public void Delete(TS42_01_GroupMemberInfo pEntity)
		{
			// Passing null runs the soft delete without a transaction.
			this.Delete(pEntity,null);
		}

        /// <summary>
        /// 删除一条记录
        /// </summary>
        /// <param name="pEntity">要删除的实体</param>
        /// <param name="pTran">事务对象</param>
        public void Delete(TS42_01_GroupMemberInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // Unlike Delete(Guid?, ...), which returns silently on a null ID, deleting an entity
            // without a TID throws.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

            this.Delete(pEntity.TID, pTran);
        }
		/// <summary>
		/// 删除指定ID的记录
		/// </summary>
		/// <param name="pID">要删除的记录ID</param>
		public void Delete(Guid? pID, IDbTransaction pTran)
		{
            // A null ID is ignored and no statement runs.
            if (pID == null) { return; }

			StringBuilder commandText = new StringBuilder();
			// The row is kept and only IsDelete is set to 1. The timestamp uses the database
			// server's getdate(), while Create and Update use DateTime.Now from the application.
			commandText.AppendFormat("update [TS42_01_GroupMember] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            SqlParameter[] paras = new SqlParameter[]{
			    new SqlParameter("@LastUpdatePersonID",SqlDbType.NVarChar,50){Value=CurrentUserInfo.PersonID},
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50){Value=CurrentUserInfo.SchoolID},
	            new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16){Value=pID}
            };
            
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, commandText.ToString(), paras);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, commandText.ToString(), paras);
            }
		}
		/// <summary>
		/// Unboxes the object key as Guid?. A value of another type throws InvalidCastException
		/// before any SQL runs.
		/// </summary>
		void ICRUDable<TS42_01_GroupMemberInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? vID = (Guid?)pID;
            this.Delete(vID, pTran);
        }
        /// <summary>
        /// 删除一组实体
        /// </summary>
        /// <param name="pEntities">要删除的实体数组</param>
        public void Delete(TS42_01_GroupMemberInfo[] pEntities, IDbTransaction pTran)
        {
            // The IDs are collected first so that all entities are soft-deleted in one statement.
            Guid?[] vIDs = new Guid?[pEntities.Length];

            for (int i = 0; i < pEntities.Length; i++)
            {
                TS42_01_GroupMemberInfo vEntity = pEntities[i];
                // A null element throws before anything is deleted, because the statement runs
                // only after the loop.
                if (vEntity == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                vIDs[i] = vEntity.TID;
            }

            // An empty entity array produces an empty ID array, which the overload below ignores.
            this.Delete(vIDs, pTran);
        }
        /// <summary>
        /// 删除一组实体。使用默认事务
        /// </summary>
        /// <param name="pEntities">要删除的实体数组</param>
        public void Delete(TS42_01_GroupMemberInfo[] pEntities)
        {
            this.Delete(pEntities,null);
        }
        /// <summary>
        /// 删除指定ID的一组记录。使用默认事务
        /// </summary>
        /// <param name="pIDs">要删除的记录ID数组</param>
        public void Delete(Guid?[] pIDs)
        {
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// 删除指定ID的一组记录，并明确指定要使用的事务
        /// </summary>
        /// <param name="pIDs">要删除的实体ID数组</param>
        /// <param name="pTran">事务对象</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns without touching the database.
            if (pIDs == null || pIDs.Length == 0) { return; }

            StringBuilder IDSB = new StringBuilder();
            // Each ID is quoted and followed by a comma. Two IDs produce "'id1','id2',", and the
            // Substring below drops the final comma.
            foreach (Guid? vID in pIDs)
            {
                IDSB.AppendFormat("'{0}',", vID.ToString());
            }

            StringBuilder commandText = new StringBuilder();
            commandText.Append("update [TS42_01_GroupMember] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 "
            + " where [TID] in (" + IDSB.ToString().Substring(0, IDSB.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            // Only the editor and school are parameters, because the TID list is written into the
            // SQL text. The SchoolID condition still limits the update to the current school.
            SqlParameter[] paras = new SqlParameter[]{
			    new SqlParameter("@LastUpdatePersonID",SqlDbType.NVarChar,50){Value=CurrentUserInfo.PersonID},
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50){Value=CurrentUserInfo.SchoolID}
            };
            
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, commandText.ToString(), paras);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, commandText.ToString(), paras);
            }
		}
        void ICRUDable<TS42_01_GroupMemberInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Linq Cast unboxes every element to Guid?. One element of another type throws
            // InvalidCastException before the delete runs.
            Guid?[] vIDs = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Guid?>(pIDs));
            this.Delete(vIDs, pTran);
        }

        /// <summary>
        /// 删除一组指定的记录
        /// </summary>
        /// <param name="pIDs">要删除的记录ID数组</param>
        void ICRUDable<TS42_01_GroupMemberInfo>.Delete(object[] pIDs)
        {
            // Same unboxing as above, but no transaction is used.
            Guid?[] vIDs = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Guid?>(pIDs));
            this.Delete(vIDs, null);
        }

		#endregion


        #region IQueryable<TS42_01_GroupMemberInfo> 成员

        /// <summary>
        /// 按条件查询数据
        /// </summary>
        /// <param name="pWhereConditions">查询条件数组</param>
        /// <param name="pOrderBys">排序条件数组</param>
        /// <returns>实体对象数组</returns>
        public TS42_01_GroupMemberInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            //构造SQL语句
            StringBuilder commandText = new StringBuilder();
			// The IsDelete and SchoolID filters are always written first. The where and order text
			// produced by SQLUtil is appended after them.
			commandText.AppendFormat("select * from [TS42_01_GroupMember] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);

            commandText.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            commandText.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            //初始化实体集合对象
            List<TS42_01_GroupMemberInfo> vInfoCollection = new List<TS42_01_GroupMemberInfo>();
            // Rows come back in the order given by pOrderBys. An empty result gives an empty
            // array.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(commandText.ToString()))
            {
                //循环读取DataReader
                while (reader.Read())
                {
                    //声明实体对象
                    TS42_01_GroupMemberInfo vInfo;
                    //使用DataReader初始化对象
                    Load(reader, out vInfo);
                    vInfoCollection.Add(vInfo);
                }
            }
            return vInfoCollection.ToArray();
        }
        /// <summary>
        /// 按条件对数据进行服务端分页查询
        /// </summary>
        /// <param name="pWhereConditions">筛选条件数组</param>
        /// <param name="pOrderBys">排序条件数组</param>
        /// <param name="pPageSize">分页大小</param>
        /// <param name="pCurrentPageIndex">当前页的索引（索引值从0开始计数）</param>
        /// <returns></returns>
        public PagedQueryResult<TS42_01_GroupMemberInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // commandText holds the row query and commandText2 holds the count query. Both receive
            // the same filters, so RowCount and PageCount describe the same rows that are paged.
            StringBuilder commandText = new StringBuilder();
            StringBuilder commandText2 = new StringBuilder();
            StringBuilder orderText = new StringBuilder();

            commandText.AppendFormat(" from [TS42_01_GroupMember] " +
			" where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);
            commandText2.AppendFormat("select count(1) from [TS42_01_GroupMember] "+
			" where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);

            if (pWhereConditions != null)
            {
                foreach (IWhereCondition vCondition in pWhereConditions)
                {
                    // Each condition's expression is inserted as SQL text and joined with "and".
                    // No conditions leaves only the IsDelete and SchoolID filters.
                    commandText.AppendFormat(" and {0}", vCondition.GetExpression());
                    commandText2.AppendFormat(" and {0}", vCondition.GetExpression());
                }
            }

            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy vOrder in pOrderBys)
                {
                    // Field names are put in brackets, with any "]" doubled. A field named a]b
                    // becomes [a]]b].
                    orderText.AppendFormat("[{0}] {1},", EscapeBracketedName(vOrder.FieldName), vOrder.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                orderText.Remove(orderText.Length - 1, 1);
            }
            else
            {
                // With no order given, rows are numbered by TID descending, so the page boundaries
                // are stable.
                orderText.Append("[TID] desc");
            }
            // The select and row_number() are put in front of the from clause. Rows are numbered
            // after filtering, and the outer query cuts out one page.
            commandText.Insert(0, "select * from (select row_number() over(order by " + orderText.ToString() + ") as ___rn,*");

            // Pages are zero-based. With pPageSize 10 and pCurrentPageIndex 2, the filter is ___rn
            // > 20 and ___rn <= 30, which gives rows 21 to 30.
            commandText.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<TS42_01_GroupMemberInfo> vResult = new PagedQueryResult<TS42_01_GroupMemberInfo>();
            List<TS42_01_GroupMemberInfo> vResultEntities = new List<TS42_01_GroupMemberInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(commandText.ToString()))
            {
                while (reader.Read())
                {
                    TS42_01_GroupMemberInfo vEntity;
                    Load(reader, out vEntity);

                    vResultEntities.Add(vEntity);
                }
            }

            vResult.Entities = vResultEntities.ToArray();
            // The count runs as a second query after the page reader has been closed.
            Int32 vRowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(commandText2.ToString()));
            vResult.RowCount = vRowCount;

            int vReminder = 0;
            // PageCount is rounded up. With 25 rows and a page size of 10, DivRem gives 2 with
            // remainder 5, and the check below raises it to 3. pPageSize must be non-zero, because
            // DivRem divides by it.
            vResult.PageCount = Math.DivRem(vRowCount, pPageSize, out vReminder);
            //如果还有余数，则将页面总数加1
            if (vReminder > 0) { vResult.PageCount++; }

            return vResult;
        }
        /// <summary>
        /// 按指定的实体对应的主键或唯一属性值进行查询。
        /// 如果存在主键值，则按主键值进行查询，否则就按唯一属性进行查询
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <returns></returns>
        public TS42_01_GroupMemberInfo[] QueryByEntity(TS42_01_GroupMemberInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Every non-null property of pQueryEntity becomes an equality condition. The
            // conditions are combined, so only rows matching all of them are returned.
            IWhereCondition[] whereConditions=GetWhereConditionByEntity(pQueryEntity);
            return this.Query(whereConditions, pOrderBys);
        }
        /// <summary>
        /// 按指定的实体对应的主键或唯一属性值进行服务端分页查询。
        /// 如果存在主键值，则按主键值进行查询，否则就按唯一属性进行查询
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <param name="pOrderBys"></param>
        /// <param name="pPageSize"></param>
        /// <param name="pCurrentPageIndex"></param>
        /// <returns></returns>
        public PagedQueryResult<TS42_01_GroupMemberInfo> PagedQueryByEntity(TS42_01_GroupMemberInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Builds the same equality conditions as QueryByEntity, but returns one page of
            // results along with the totals.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 转义方括号标识符中的右方括号
        /// </summary>
        private static string EscapeBracketedName(string pName)
        {
            // Doubling "]" keeps a field name inside its [ ] identifier when the name is put into
            // ORDER BY.
            return pName == null ? null : pName.Replace("]", "]]");
        }
        #endregion

        #region 静态方法

        /// <summary>
        /// 组装条件
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <returns></returns>
		public static IWhereCondition[] GetWhereConditionByEntity(TS42_01_GroupMemberInfo pQueryEntity)
		{
			// Equality conditions are created only for non-null properties. SchoolID and IsDelete
			// are skipped because Query and PagedQuery always add their own filters for them. An
			// entity with every property null yields no conditions.
			List<EqualsCondition> whereCondition = new List<EqualsCondition>();

			if (pQueryEntity.TID != null)
			{
				whereCondition.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
			if (pQueryEntity.CreateDateTime != null)
			{
				whereCondition.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
			}
			if (pQueryEntity.CreatePersonID != null)
			{
				whereCondition.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
			}
			if (pQueryEntity.LastUpdateDateTime != null)
			{
				whereCondition.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
			}
			if (pQueryEntity.LastUpdatePersonID != null)
			{
				whereCondition.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
			}
			if (pQueryEntity.GroupID != null)
			{
				whereCondition.Add(new EqualsCondition() { FieldName = "GroupID", Value = pQueryEntity.GroupID});
			}
			if (pQueryEntity.PersonID != null)
			{
				whereCondition.Add(new EqualsCondition() { FieldName = "PersonID", Value = pQueryEntity.PersonID});
			}

            return whereCondition.ToArray();
		}
		
		/// <summary>
		/// 根据指定的Reader创建一个实体
		/// </summary>
		public static void Load(IDataReader pReader,out TS42_01_GroupMemberInfo pInstance)
		{
			// A fresh entity is created for each row. Columns holding DBNull leave the matching
			// property at its default.
			pInstance = new TS42_01_GroupMemberInfo();
            //指定新的状态管理器。将对象的状态设置为“已获取”

            pInstance.PersistenceHandle = new PersistenceHandle();
            pInstance.PersistenceHandle.Load();
 
			// Columns are read by name, so the reader must contain every column listed here, as
			// "select *" on this table does. If a column is missing, the lookup throws.
			if (pReader["TID"]!=DBNull.Value) 
			{
				pInstance.TID=(Guid?)pReader["TID"];
			}
			if (pReader["SchoolID"]!=DBNull.Value) 
			{
				pInstance.SchoolID=(String)pReader["SchoolID"];
			}
			if (pReader["CreateDateTime"]!=DBNull.Value) 
			{
				pInstance.CreateDateTime=(DateTime?)pReader["CreateDateTime"];
			}
			if (pReader["CreatePersonID"]!=DBNull.Value) 
			{
				pInstance.CreatePersonID=(String)pReader["CreatePersonID"];
			}
			if (pReader["LastUpdateDateTime"]!=DBNull.Value) 
			{
				pInstance.LastUpdateDateTime=(DateTime?)pReader["LastUpdateDateTime"];
			}
			if (pReader["LastUpdatePersonID"]!=DBNull.Value) 
			{
				pInstance.LastUpdatePersonID=(String)pReader["LastUpdatePersonID"];
			}
			if (pReader["IsDelete"]!=DBNull.Value) 
			{
				// The direct cast to int? succeeds only when the column comes back as a boxed int.
				pInstance.IsDelete=(int?)pReader["IsDelete"];
			}
			if (pReader["GroupID"]!=DBNull.Value) 
			{
				pInstance.GroupID=(String)pReader["GroupID"];
			}
			if (pReader["PersonID"]!=DBNull.Value) 
			{
				pInstance.PersonID=(String)pReader["PersonID"];
			}
		}

        #endregion

        #region 特殊方法
        /// <summary>
        /// Soft-deletes every member row of the group in the current school with one statement, and
        /// stamps the same audit fields as Delete.
        /// </summary>
        public void DeleteByGroupID(string GroupID,IDbTransaction pTran)
        {

            // A null or empty GroupID returns without running any statement, so it never
            // soft-deletes rows that have an empty GroupID.
            if (string.IsNullOrEmpty(GroupID)) { return; }

            StringBuilder commandText = new StringBuilder();
            commandText.Append("update [TS42_01_GroupMember] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 "
+ " where [GroupID]=@GroupID and [SchoolID]=@SchoolID" );

            SqlParameter[] paras = new SqlParameter[]{
		        new SqlParameter("@LastUpdatePersonID",SqlDbType.NVarChar,50){Value=CurrentUserInfo.PersonID},
		        new SqlParameter("@GroupID",SqlDbType.VarChar,50){Value=GroupID},
		        new SqlParameter("@SchoolID",SqlDbType.VarChar,50){Value=CurrentUserInfo.SchoolID}
            };

            // Passing a SqlTransaction lets the member soft delete commit or roll back together
            // with the caller's other statements. With null, the update runs on its own.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, commandText.ToString(), paras);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, commandText.ToString(), paras);
            }
        
        }
        #endregion
    }
}
