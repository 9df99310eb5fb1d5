/*
 * Reads and writes rows of the MS43_SchoolCostModel table for the current user's school, mapping
 * each row to and from an MS43_SchoolCostModelInfo. Every SQL statement built by the instance
 * methods filters on the SchoolID from the user info held by the base class, and every read except
 * GetAll(true) also skips rows whose IsDelete is not 0. Deletes never remove rows; they set
 * IsDelete to 1 and restamp the last-update fields. Writes can join a caller's transaction, which
 * must be a SqlTransaction, or run alone through the base SQLHelper. Reads turn each row into an
 * entity through the static Load helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.Entity;
namespace DALMERO.DAL
{
    /// <summary>
    /// 数据访问对象:MS43_SchoolCostModelDAO
    /// </summary>
    public class MS43_SchoolCostModelDAO : BaseWSDAO, ICRUDable<MS43_SchoolCostModelInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS43_SchoolCostModelInfo>
    {
        #region Constructor

        /// <summary>
        /// Passes the user info to the base class. CurrentUserInfo then supplies the SchoolID and
        /// PersonID used in the SQL of every instance method here.
        /// </summary>
        public MS43_SchoolCostModelDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        #endregion

        #region Method

        #region TIDICRUDable<Guid> 成员

        public void Create(MS43_SchoolCostModelInfo pEntity)
        {
            // Passes a null transaction, so the insert runs outside any caller transaction.
            Create(pEntity, null);
        }

        /// <summary>
        /// Overwrites the school, audit and delete fields on the passed entity before inserting.
        /// Any values the caller set for them are discarded, and afterwards the entity shows what
        /// was written. TID is not generated here; whatever TID the caller set is inserted as is.
        /// </summary>
        public void Create(MS43_SchoolCostModelInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
               // Forcing the user's school means the row can later be found, because every read
               // and update here matches on the current SchoolID.
               pEntity.SchoolID = base.CurrentUserInfo.SchoolID; 
               // CreateDateTime and LastUpdateDateTime come from two separate Now calls, so the
               // two values can differ slightly.
               pEntity.CreateDateTime=System.DateTime.Now; 
               pEntity.CreatePersonID = base.CurrentUserInfo.PersonID; 
               pEntity.LastUpdateDateTime=System.DateTime.Now; 
               pEntity.LastUpdatePersonID = base.CurrentUserInfo.PersonID; 
               // 0 marks the row as live, which is what the reads that exclude deleted rows match
               // with IsDelete=0.
               pEntity.IsDelete = 0; 
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [MS43_SchoolCostModel](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[CostName],[CostType],[CostMoney],[Remark])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@CostName,@CostType,@CostMoney,@Remark);");

            // The assignments below use indexes 0 to 10, which rely on this exact order. Adding a
            // column means adding its parameter and its assignment at the same position.
            SqlParameter[] prams = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@CostName", SqlDbType.VarChar,150),
					new SqlParameter("@CostType", SqlDbType.Int,4),
					new SqlParameter("@CostMoney", SqlDbType.Money,8),
					new SqlParameter("@Remark", SqlDbType.VarChar,500)
					};
               prams[0].Value = pEntity.TID;
               prams[1].Value = pEntity.SchoolID;
               prams[2].Value = pEntity.CreateDateTime;
               prams[3].Value = pEntity.CreatePersonID;
               prams[4].Value = pEntity.LastUpdateDateTime;
               prams[5].Value = pEntity.LastUpdatePersonID;
               prams[6].Value = pEntity.IsDelete;
               prams[7].Value = pEntity.CostName;
               prams[8].Value = pEntity.CostType;
               prams[9].Value = pEntity.CostMoney;
               prams[10].Value = pEntity.Remark;

               // The cast means an IDbTransaction that is not a SqlTransaction throws
               // InvalidCastException before anything runs.
               if (pTran != null)
               {
                   base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), prams);
               }
               else
               {
                   base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), prams); 
               }
        }

        /// <summary>
        /// Returns null without querying when pID is null. It also returns null when no row
        /// matches, when the row is soft-deleted, or when the row belongs to another school.
        /// </summary>
        public MS43_SchoolCostModelInfo GetByID(Guid? pID)
        {
            if (pID == null)
            {
                return null;
            }
            // A Guid? holding a value formats as the standard hyphenated GUID text, which SQL
            // Server converts when comparing it with the uniqueidentifier column inside the quotes
            // below.
            string strSql = pID.ToString();
            StringBuilder strTemp01 = new StringBuilder();
            strTemp01.AppendFormat("select * from [MS43_SchoolCostModel] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strSql, base.CurrentUserInfo.SchoolID);
            MS43_SchoolCostModelInfo result = null;
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(strTemp01.ToString()))
            {
                // The break stops after the first row, so at most one entity is loaded even if
                // several rows matched.
                while (reader.Read())
                {
                    MS43_SchoolCostModelDAO.Load(reader, out result);
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// The cast unboxes pID. A boxed Guid or null works; any other type, such as a string,
        /// throws InvalidCastException.
        /// </summary>
        MS43_SchoolCostModelInfo ICRUDable<MS43_SchoolCostModelInfo>.GetByID(object pID)
        {
            Guid? objID = (Guid?)pID;
            return this.GetByID(objID);
        }






        /// <summary>
        /// With pIncludeDeleted true, soft-deleted rows are returned as well, but still only for
        /// the user's school. When nothing matches, the result is an empty array, not null.
        /// </summary>
        public MS43_SchoolCostModelInfo[] GetAll(bool pIncludeDeleted)
        {
           StringBuilder strTemp01 = new StringBuilder();
            if (pIncludeDeleted)
            {
                strTemp01.AppendFormat("select * from [MS43_SchoolCostModel] where 1=1  and SchoolID='{0}'", base.CurrentUserInfo.SchoolID);
            }
            else
            {
                strTemp01.AppendFormat("select * from [MS43_SchoolCostModel] where IsDelete=0  and SchoolID='{0}'", base.CurrentUserInfo.SchoolID);
            }
         
            List<MS43_SchoolCostModelInfo> result = new List<MS43_SchoolCostModelInfo>();
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(strTemp01.ToString()))
            {
                while (reader.Read())
                {
                    MS43_SchoolCostModelInfo instance;
                    MS43_SchoolCostModelDAO.Load(reader, out instance);

                    result.Add(instance);

                }
            }

            return result.ToArray();
        }
        public MS43_SchoolCostModelInfo[] GetAll()
        {
            // The parameterless form excludes soft-deleted rows.
            return this.GetAll(false);
        }








        /// <summary>
        /// Unlike UpdateNotNull, this puts all six editable columns in the SET list, whatever the
        /// entity holds. The creation fields, SchoolID and IsDelete are never changed. The WHERE
        /// clause matches on both TID and the user's SchoolID, so a TID from another school updates
        /// nothing. The affected-row count is ignored, so no error is raised either.
        /// </summary>
        public void Update(MS43_SchoolCostModelInfo pEntity, IDbTransaction pTran)
        {
              if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
               pEntity.SchoolID = base.CurrentUserInfo.SchoolID; 
               pEntity.LastUpdateDateTime=System.DateTime.Now; 
               pEntity.LastUpdatePersonID = base.CurrentUserInfo.PersonID; 
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS43_SchoolCostModel] set ");
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[CostName]=@CostName,[CostType]=@CostType,[CostMoney]=@CostMoney,[Remark]=@Remark");
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The assignments below use indexes 0 to 7, which rely on this order. @TID and
            // @SchoolID come last because they only feed the WHERE clause.
            SqlParameter[] prams = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@CostName", SqlDbType.VarChar,150),
					new SqlParameter("@CostType", SqlDbType.Int,4),
					new SqlParameter("@CostMoney", SqlDbType.Money,8),
					new SqlParameter("@Remark", SqlDbType.VarChar,500),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};

               prams[0].Value = pEntity.LastUpdateDateTime;
               prams[1].Value = pEntity.LastUpdatePersonID;
               prams[2].Value = pEntity.CostName;
               prams[3].Value = pEntity.CostType;
               prams[4].Value = pEntity.CostMoney;
               prams[5].Value = pEntity.Remark;
               prams[6].Value = pEntity.TID;
               prams[7].Value = pEntity.SchoolID;
               if (pTran != null)
               {
                   base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), prams);
               }
               else
               {
                   base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), prams);
               }
        }
        public void Update(MS43_SchoolCostModelInfo pEntity)
        {
            // Passes a null transaction, so the update runs on its own.
            Update(pEntity, null);
        }

        /// <summary>
        /// Builds the SET list only from properties that are not null, so any property left null
        /// keeps its stored value. Audit fields are stamped first, the same way Update stamps them.
        /// </summary>
        public void UpdateNotNull(MS43_SchoolCostModelInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
               pEntity.SchoolID = base.CurrentUserInfo.SchoolID; 
               pEntity.LastUpdateDateTime=System.DateTime.Now; 
               pEntity.LastUpdatePersonID = base.CurrentUserInfo.PersonID; 
            Boolean hadUpdateField = false;
            List<SqlParameter> prams = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS43_SchoolCostModel] set ");
            // Each property that is present appends a "[Column]=@Column," fragment and adds its
            // parameter, and the flag records that at least one column will be set.
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                   SqlParameter paraLastUpdateDateTime=new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
                   paraLastUpdateDateTime.Value=pEntity.LastUpdateDateTime;
                   prams.Add(paraLastUpdateDateTime); 
                   hadUpdateField = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                   SqlParameter paraLastUpdatePersonID=new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                   paraLastUpdatePersonID.Value=pEntity.LastUpdatePersonID;
                   prams.Add(paraLastUpdatePersonID); 
                   hadUpdateField = true;
            }
            if (pEntity.CostName != null)
            {
                strSql.Append("[CostName]=@CostName,");
                   SqlParameter paraCostName=new SqlParameter("@CostName", SqlDbType.VarChar,150);
                   paraCostName.Value=pEntity.CostName;
                   prams.Add(paraCostName); 
                   hadUpdateField = true;
            }
            if (pEntity.CostType != null)
            {
                strSql.Append("[CostType]=@CostType,");
                   SqlParameter paraCostType=new SqlParameter("@CostType", SqlDbType.Int,4);
                   paraCostType.Value=pEntity.CostType;
                   prams.Add(paraCostType); 
                   hadUpdateField = true;
            }
            if (pEntity.CostMoney != null)
            {
                strSql.Append("[CostMoney]=@CostMoney,");
                   SqlParameter paraCostMoney=new SqlParameter("@CostMoney", SqlDbType.Money,8);
                   paraCostMoney.Value=pEntity.CostMoney;
                   prams.Add(paraCostMoney); 
                   hadUpdateField = true;
            }
            if (pEntity.Remark != null)
            {
                strSql.Append("[Remark]=@Remark,");
                   SqlParameter paraRemark=new SqlParameter("@Remark", SqlDbType.VarChar,500);
                   paraRemark.Value=pEntity.Remark;
                   prams.Add(paraRemark); 
                   hadUpdateField = true;
            }

            // With no column to set, returning here avoids sending "update ... set" with an empty
            // list, which SQL Server rejects as invalid syntax.
            if (!hadUpdateField)
            {
                return;
            }
            // Cuts the trailing comma of the last fragment before the WHERE clause is added. For
            // example, "...[Remark]=@Remark," becomes "...[Remark]=@Remark".
            strSql.Remove(strSql.Length - 1, 1);
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter paraTID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            paraTID.Value = pEntity.TID;
            prams.Add(paraTID);
            SqlParameter paraSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // Takes the same SchoolID that was assigned to the entity above, so the update can
            // only touch the user's own school.
            paraSchoolID.Value = base.CurrentUserInfo.SchoolID;
            prams.Add(paraSchoolID);

               if (pTran != null)
               {
                   base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), prams.ToArray());
               }
               else
               {
                   base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), prams.ToArray());
               }
        }
        public void UpdateNotNull(MS43_SchoolCostModelInfo pEntity)
        {
            // Passes a null transaction, so the partial update runs on its own.
            UpdateNotNull(pEntity, null);
        }



        public void Delete(MS43_SchoolCostModelInfo pEntity)
        {
           // Passes a null transaction, so the soft delete runs on its own.
           Delete(pEntity, null);
        }
        /// <summary>
        /// A null entity throws ArgumentNullException, and an entity without a TID throws
        /// ArgumentException. Otherwise the work goes to the ID-based overload.
        /// </summary>
        public void Delete(MS43_SchoolCostModelInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            if (!pEntity.TID.HasValue)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// A null ID returns without touching the database. The statement matches on TID and the
        /// user's SchoolID, so an ID from another school changes nothing.
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            if (pID == null)
            {
                return;
            }
            StringBuilder strSql = new StringBuilder();
            // The row stays in the table with IsDelete set to 1. Reads that filter on IsDelete=0
            // stop returning it, while GetAll(true) still does. The update time comes from the
            // database server's getdate(), not from DateTime.Now as in Create and Update.
            strSql.AppendFormat("update [MS43_SchoolCostModel] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // Each parameter is set by name, so the order in this array does not matter.
            SqlParameter[] prams = { 
                                   new SqlParameter() { ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar , Size=50,Value=base.CurrentUserInfo.PersonID},
                                   new SqlParameter() { ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar , Size=50,Value=base.CurrentUserInfo.SchoolID},
                                     new SqlParameter() { ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier , Size=16,Value=pID}
                                    
                                   }; 
            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), prams);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), prams);
            }
        }
        void ICRUDable<MS43_SchoolCostModelInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // The cast unboxes pID. A boxed Guid or null works; any other type throws
            // InvalidCastException.
            Guid? objID = (Guid?)pID;
            this.Delete(objID, pTran);
        }

        /// <summary>
        /// A null array throws NullReferenceException at Length. A null element throws
        /// ArgumentNullException before any row is deleted, because the delete runs only after the
        /// loop. Entities whose TID is null are passed on as they are.
        /// </summary>
        public void Delete(MS43_SchoolCostModelInfo[] pEntities, IDbTransaction pTran)
        {
            Guid?[] tempIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                tempIDs[i] = pEntities[i].TID;
            }
             
            Delete(tempIDs, pTran);
        }

        public void Delete(MS43_SchoolCostModelInfo[] pEntities)
        {
            Delete(pEntities, null);
        }
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }
        /// <summary>
        /// A null or empty array is a no-op. All IDs go into one UPDATE statement, so they are
        /// soft-deleted together in a single statement.
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
               StringBuilder strTemp = new StringBuilder();
            foreach (var item in pIDs)
            {
                // Each ID is quoted and followed by a comma. For two IDs the text is "'a','b',"
                // and the Substring below drops the final comma to give "'a','b'".
                strTemp.AppendFormat("'{0}',", item.ToString());
            }

            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("update [MS43_SchoolCostModel] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + strTemp.ToString().Substring(0, strTemp.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] prams1 = { 
                                   new SqlParameter() { ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar , Size=50,Value=base.CurrentUserInfo.PersonID},
                                   new SqlParameter() { ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar , Size=50,Value=base.CurrentUserInfo.SchoolID}
                                    
                                   }; 
            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), prams1);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), prams1);
            }
        }
        void ICRUDable<MS43_SchoolCostModelInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast unboxes each element, so every element must be a boxed Guid or null. Any other
            // type throws InvalidCastException while the array is being built.
            Guid?[] tempIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(tempIDs, pTran);
        }

        void ICRUDable<MS43_SchoolCostModelInfo>.Delete(object[] pIDs)
        {
            Guid?[] tempIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(tempIDs, null);
        }





        /// <summary>
        /// Starts from the live-rows filter for the user's school. The text returned by the
        /// condition and ordering extension methods is appended directly after that filter, in that
        /// order.
        /// </summary>
        public MS43_SchoolCostModelInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSqlQuery = new StringBuilder();
               strSqlQuery.AppendFormat("select * from [MS43_SchoolCostModel] where [IsDelete]=0 and [SchoolID]='{0}' ", base.CurrentUserInfo.SchoolID);

            //构建条件语句
            strSqlQuery.Append(pWhereConditions.GenerateWhereSentence());
            //构建排序语句
            strSqlQuery.Append(pOrderBys.GenerateOrderBySentence());

            List<MS43_SchoolCostModelInfo> result = new List<MS43_SchoolCostModelInfo>();

            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(strSqlQuery.ToString()))
            {
                while (reader.Read())
                {
                    MS43_SchoolCostModelInfo instance;
                    MS43_SchoolCostModelDAO.Load(reader, out instance);
                    result.Add(instance);
                }
            }
            return result.ToArray();
        }


        #endregion

        #region

        /// <summary>
        /// Page indexes are zero-based. With pPageSize 10 and pCurrentPageIndex 2, the filter is
        /// ___rn &gt;20 and ___rn &lt;=30, which gives rows 21 to 30. A separate count query with
        /// the same conditions supplies RowCount and PageCount.
        /// </summary>
        public PagedQueryResult<MS43_SchoolCostModelInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
               StringBuilder strSqlQuery = new StringBuilder();
            StringBuilder strSqlQueryCount = new StringBuilder();
            StringBuilder strOrderBy = new StringBuilder();
               strSqlQuery.AppendFormat(" from [MS43_SchoolCostModel]  where [IsDelete]=0 and [SchoolID]='{0}'  ", base.CurrentUserInfo.SchoolID);
        strSqlQueryCount.AppendFormat("select count(1) from [MS43_SchoolCostModel]  where [IsDelete]=0 and [SchoolID]='{0}'  ", base.CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition item in pWhereConditions)
                {
                    // Each condition is joined with "and" and appended to both queries, so the
                    // total count matches the rows being paged.
                    strSqlQuery.AppendFormat(" and {0}", item.GetExpression());
                    strSqlQueryCount.AppendFormat(" and {0}", item.GetExpression());
                }
            }
            #region 构建排序语句 - 先自定义排序，然后系统排序
            if (pOrderBys != null && pOrderBys.Length != 0)
            {
                foreach (OrderBy item in pOrderBys)
                {
                    // Field names are wrapped in brackets and joined with commas. The trailing
                    // comma is removed on the next line.
                    strOrderBy.AppendFormat("[{0}] {1},", item.FieldName, item.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                strOrderBy.Remove(strOrderBy.Length - 1, 1);
            }
            else
            {
                //如果没有自定义排序，就用主键进行降序排序输出数据，以便数据是稳定的
                strOrderBy.Append("[TID] desc");
            }
            #endregion
            // Inserting this prefix before " from ..." turns the query into a row_number()
            // subquery. The extra ___rn column comes back with the rows and is ignored by Load.
            strSqlQuery.Insert(0, "select * from (select row_number() over(order by " + strOrderBy.ToString() + ") as ___rn,*");
            strSqlQuery.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            PagedQueryResult<MS43_SchoolCostModelInfo> result = new PagedQueryResult<MS43_SchoolCostModelInfo>();
            List<MS43_SchoolCostModelInfo> entities = new List<MS43_SchoolCostModelInfo>();
            using (SqlDataReader reader = base.SQLHelper.ExecuteReader(strSqlQuery.ToString()))
            {
                while (reader.Read())
                {
                    MS43_SchoolCostModelInfo instance;
                    MS43_SchoolCostModelDAO.Load(reader, out instance);

                    entities.Add(instance);

                }
            }
            result.Entities = entities.ToArray();
            #region 获取符合条件的记录总数
            // The count runs as a second statement after the page has been read.
            Int32 tempAllRecordCount = Convert.ToInt32(base.SQLHelper.ExecuteScalar(strSqlQueryCount.ToString()));
            result.RowCount = tempAllRecordCount;
            Int32 tempRemainder;
            // Rounds the page count up. For example, 25 rows with pPageSize 10 gives DivRem 2 with
            // remainder 5, so PageCount becomes 3. A pPageSize of 0 throws DivideByZeroException
            // here, after the page query has already run.
            result.PageCount = Math.DivRem(tempAllRecordCount, pPageSize, out tempRemainder);
            if (tempRemainder > 0)
            {
                result.PageCount++;
            }
            #endregion
            return result;
        }



        /// <summary>
        /// Turns the non-null properties of the example entity into equality conditions and runs
        /// them through Query. SchoolID and IsDelete come from Query's own filter, not from the
        /// entity.
        /// </summary>
        public MS43_SchoolCostModelInfo[] QueryByEntity(MS43_SchoolCostModelInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            IWhereCondition[] whereConditionsNoJoin = GetWhereConditionByEntity(pQueryEntity);
            return Query(whereConditionsNoJoin, pOrderBys);
        }

        /// <summary>
        /// Same as QueryByEntity, but paged through PagedQuery with the same zero-based page index.
        /// </summary>
        public PagedQueryResult<MS43_SchoolCostModelInfo> PagedQueryByEntity(MS43_SchoolCostModelInfo pQueryEntity, OrderBy[] pOrderBys, Int32 pPageSize, Int32 pCurrentPageIndex)
        {
            IWhereCondition[] whereConditionsNoJoin = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(whereConditionsNoJoin, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        #endregion

        #region 静态辅助方法

        /// <summary>
        /// 获取与实体的非空属性匹配的查询条件组合.返回的条件之间使用"与"运算符连接.
        /// </summary>
        /// <param name="pQueryEntity">指定的实体参数</param>
        /// <returns>与实体的非空属性匹配的查询条件组合</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(MS43_SchoolCostModelInfo pQueryEntity)
        {
            // A null pQueryEntity throws NullReferenceException at the first property check.
            // SchoolID and IsDelete are never turned into conditions. An entity with every
            // property null gives an empty array, which matches every live row of the school.
            List<EqualsCondition> conditions = new List<EqualsCondition>();

		    if (pQueryEntity.TID!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            } 
            if (pQueryEntity.CreateDateTime!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            } 
            if (pQueryEntity.CreatePersonID!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            } 
            if (pQueryEntity.LastUpdateDateTime!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            } 
            if (pQueryEntity.LastUpdatePersonID!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            } 
            if (pQueryEntity.CostName!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "CostName", Value = pQueryEntity.CostName });
            } 
            if (pQueryEntity.CostType!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "CostType", Value = pQueryEntity.CostType });
            } 
            if (pQueryEntity.CostMoney!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "CostMoney", Value = pQueryEntity.CostMoney });
            } 
            if (pQueryEntity.Remark!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });
            } 


            return conditions.ToArray();
        }

		
        /// <summary>
        /// 辅助方法:加载一条实体信息
        /// </summary>
        /// <param name="pReader">数据读取对象</param>
        /// <param name="pInstance">输出实体对象</param>
        public static void Load(IDataReader pReader, out MS43_SchoolCostModelInfo pInstance) {

            // Each entity gets a fresh persistence handle, whose Load is called before the columns
            // are copied.
            pInstance = new MS43_SchoolCostModelInfo();
            pInstance.PersistenceHandle = new PersistenceHandle(pInstance);
            pInstance.PersistenceHandle.Load();

            // Each column is copied only when it is not DBNull, so a SQL NULL leaves the property
            // at its default. Reading by column name means the reader must contain all eleven
            // columns; a missing one makes SqlDataReader throw IndexOutOfRangeException.
            if (pReader["TID"] != DBNull.Value)
            {
            pInstance.TID = (Guid?)pReader["TID"];
            }

            if (pReader["SchoolID"] != DBNull.Value)
            {
            pInstance.SchoolID = (string)pReader["SchoolID"];
            }

            if (pReader["CreateDateTime"] != DBNull.Value)
            {
            pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            }

            if (pReader["CreatePersonID"] != DBNull.Value)
            {
            pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            }

            if (pReader["LastUpdateDateTime"] != DBNull.Value)
            {
            pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            }

            if (pReader["LastUpdatePersonID"] != DBNull.Value)
            {
            pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            }

            if (pReader["IsDelete"] != DBNull.Value)
            {
            pInstance.IsDelete = (Int32?)pReader["IsDelete"];
            }

            if (pReader["CostName"] != DBNull.Value)
            {
            pInstance.CostName = (string)pReader["CostName"];
            }

            if (pReader["CostType"] != DBNull.Value)
            {
            pInstance.CostType = (Int32?)pReader["CostType"];
            }

            if (pReader["CostMoney"] != DBNull.Value)
            {
            // SQL Server money values are read back as decimal, so this unboxing matches the Money
            // parameters used when writing.
            pInstance.CostMoney = (decimal?)pReader["CostMoney"];
            }

            if (pReader["Remark"] != DBNull.Value)
            {
            pInstance.Remark = (string)pReader["Remark"];
            }

        }
        #endregion
        #endregion
    }

}
