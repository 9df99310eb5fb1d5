/*
 * Reads and writes order-detail rows in the TS61_01_OrderDetail table, always scoped to the school
 * of the user passed to the constructor. Writes stamp the audit columns from CurrentUserInfo, and
 * every read, update and delete filters on that user's SchoolID, so rows of other schools are
 * never returned or changed. Deleting never removes a row: it sets IsDelete to 1 and refreshes the
 * update stamp, and every read except GetAll(true) skips such rows. All query paths turn each
 * result row into an entity through the shared static Load. Write methods take an optional
 * transaction, which is cast to SqlTransaction and handed to SQLHelper, or run the command on its
 * own when it is null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
    /// <summary>
    /// TS61_01_OrderDetail数据存取
    /// </summary>
    public class TS61_01_OrderDetailDAO : BaseWSDAO, ICRUDable<TS61_01_OrderDetailInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS61_01_OrderDetailInfo>
    {
        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="pUserInfo">登录用户信息</param>
        public TS61_01_OrderDetailDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        { 
        }

        /// <summary>
        /// 创建新的订单明细
        /// </summary>
        /// <param name="pEntity"></param>
        public void Create(TS61_01_OrderDetailInfo pEntity)
        {
            // Passes a null transaction, so SQLHelper runs the insert on its own.
            Create(pEntity, null);
        }

        /// <summary>
        /// 创建新的订单明细
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran">数据库事务</param>
        public void Create(TS61_01_OrderDetailInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

           #region 根据业务逻辑自行修改

            // The audit fields and SchoolID are overwritten whatever the caller set, so a detail
            // can only be inserted into the current user's school. IsDelete starts at 0 so the
            // filtered reads see the new row.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;

            #endregion
            // TID is inserted exactly as the entity holds it; nothing in this method assigns it,
            // so the caller must supply the key.
            StringBuilder sb = new StringBuilder();
            sb.Append("insert into [TS61_01_OrderDetail](");
            sb.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[OrderID],[ProductID],[ProductName],[BuyNum],[BuyPrice],[CostPrice])");
            sb.Append(" values (");
            sb.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@OrderID,@ProductID,@ProductName,@BuyNum,@BuyPrice,@CostPrice);");

            // The position of each parameter in this array must match the index used in the
            // assignments below. When adding a column, keep the column list, the values list, this
            // array and the assignments in step.
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16), 
                new SqlParameter("@SchoolID",SqlDbType.VarChar,50), 
                new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8), 
                new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50), 
                new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8), 
                new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50), 
                new SqlParameter("@IsDelete",SqlDbType.Int,4), 
                new SqlParameter("@OrderID",SqlDbType.VarChar,50), 
                new SqlParameter("@ProductID",SqlDbType.VarChar,50), 
                new SqlParameter("@ProductName",SqlDbType.VarChar,150), 
                new SqlParameter("@BuyNum",SqlDbType.Int,4), 
                new SqlParameter("@BuyPrice",SqlDbType.Money,8), 
                new SqlParameter("@CostPrice",SqlDbType.Money,8)};

            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.OrderID;
            parameters[8].Value = pEntity.ProductID;
            parameters[9].Value = pEntity.ProductName;
            parameters[10].Value = pEntity.BuyNum;
            parameters[11].Value = pEntity.BuyPrice;
            parameters[12].Value = pEntity.CostPrice;


            // A non-null pTran must be a SqlTransaction, or this cast throws InvalidCastException.
            // The same pattern is used by every write method below.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, sb.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
            }
        }

        /// <summary>
        /// 获取TS61_01_OrderDetail信息
        /// </summary>
        /// <param name="pID">主健ID</param>
        public TS61_01_OrderDetailInfo GetByID(Guid? pID)
        {
            // A null key returns null without querying.
            if (pID == null)   //主健ID为空
            {
                return null;
            }

            // Guid.ToString gives the hyphenated 36-character form, which SQL Server accepts as a
            // uniqueidentifier literal inside quotes.
            string pStrID = pID.ToString();
            StringBuilder sb = new StringBuilder();
            // The ID and SchoolID are written into the SQL text rather than passed as parameters.
            // Rows that are soft-deleted or that belong to another school therefore come back as
            // null, the same as a missing row.
            sb.AppendFormat("select * from [TS61_01_OrderDetail] where [TID]='{0}' and IsDelete=0 ", pStrID);
            sb.AppendFormat("and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);

            TS61_01_OrderDetailInfo instance = null;

            using (SqlDataReader reader = SQLHelper.ExecuteReader(sb.ToString()))
            {
                // The break stops after the first row. If no row matches, instance stays null and
                // null is returned.
                while (reader.Read())
                {
                    Load(reader, out instance);
                    break;
                }
            }
            return instance;
        }

        #region ICRUDable<TS61_01_OrderDetailInfo> 成员

        TS61_01_OrderDetailInfo ICRUDable<TS61_01_OrderDetailInfo>.GetByID(object pID)
        {
            // Unboxing accepts a boxed Guid, a Guid? or null. Any other type throws
            // InvalidCastException before the query runs.
            Guid? pGID = (Guid?)pID;
            return GetByID(pGID);
        }

        /// <summary>
        /// 获取所有TS61_01_OrderDetailInfo
        /// </summary>
        public TS61_01_OrderDetailInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder sb = new StringBuilder();
            // The only difference between the branches is the IsDelete filter: both keep the
            // school filter. The "where 1=1" lets the SchoolID clause be appended with "and" in
            // the same way as the other branch.
            if (pIncludeDeleted)
            {
                //获取已删除
                sb.AppendFormat("select * from [TS61_01_OrderDetail] where 1=1 ");
                sb.AppendFormat("and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            else
            {
                //获取未删除
                sb.AppendFormat("select * from [TS61_01_OrderDetail] where IsDelete=0 ");
                sb.AppendFormat("and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }

            List<TS61_01_OrderDetailInfo> instances = new List<TS61_01_OrderDetailInfo>();

            // Every matching row is loaded through Load. An empty result gives an empty array, not
            // null.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sb.ToString()))
            {
                while (reader.Read())
                {
                    TS61_01_OrderDetailInfo instance;
                    Load(reader, out instance);

                    instances.Add(instance);
                }
            }

            return instances.ToArray();
        }
        /// <summary>
        /// The parameterless form returns only rows that are not deleted.
        /// </summary>
        public TS61_01_OrderDetailInfo[] GetAll()
        {
            return GetAll(false);
        }

        /// <summary>
        /// 更新TS61_01_OrderDetailInfo对象
        /// </summary>
        /// <param name="pEntity">实体</param>
        /// <param name="pTran">数据库事务</param>
        public void Update(TS61_01_OrderDetailInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            #region 根据业务逻辑自行修改
           
            // SchoolID is replaced by the current user's school before it is used in the WHERE
            // clause. A TID that belongs to another school therefore matches no row and nothing
            // changes.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;     //学校ID
            pEntity.LastUpdateDateTime = DateTime.Now;         //最后更新时间
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;    //最后更新人ID

            #endregion

            #region 执行更新
            StringBuilder sb = new StringBuilder();
            sb.Append("update [TS61_01_OrderDetail] set ");
            // Every listed column is overwritten from the entity. CreateDateTime, CreatePersonID
            // and IsDelete are not in the SET list, so they keep their stored values and this
            // method cannot undelete a row.
            sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[OrderID]=@OrderID,[ProductID]=@ProductID,[ProductName]=@ProductName,[BuyNum]=@BuyNum,[BuyPrice]=@BuyPrice,[CostPrice]=@CostPrice");
            sb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // TID and SchoolID come last here because they are bound at indexes 8 and 9 for the
            // WHERE clause.
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8), 
                new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50), 
                new SqlParameter("@OrderID",SqlDbType.VarChar,50), 
                new SqlParameter("@ProductID",SqlDbType.VarChar,50), 
                new SqlParameter("@ProductName",SqlDbType.VarChar,150), 
                new SqlParameter("@BuyNum",SqlDbType.Int,4), 
                new SqlParameter("@BuyPrice",SqlDbType.Money,8), 
                new SqlParameter("@CostPrice",SqlDbType.Money,8), 
                new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.OrderID;
            parameters[3].Value = pEntity.ProductID;
            parameters[4].Value = pEntity.ProductName;
            parameters[5].Value = pEntity.BuyNum;
            parameters[6].Value = pEntity.BuyPrice;
            parameters[7].Value = pEntity.CostPrice;
            parameters[8].Value = pEntity.TID;
            parameters[9].Value = pEntity.SchoolID;


            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, sb.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
            }
            #endregion
        }

        public void Update(TS61_01_OrderDetailInfo pEntity)
        {
            Update(pEntity, null);
        }

        /// <summary>
        /// 更新TS61_01_OrderDetail中非null的字段
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran">数据库事务</param>
        public void UpdateNotNull(TS61_01_OrderDetailInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

            #region 根据业务逻辑自行修改
            

            // LastUpdateDateTime is assigned here, so the first check below always passes. The
            // statement therefore runs whenever the entity is not null, bumping at least the
            // update stamp.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;     //学校ID
            pEntity.LastUpdateDateTime = DateTime.Now;         //最后更新时间
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;    //最后更新人ID

            #endregion

            // needUpdate records whether any SET clause was added. If none was added, the method
            // returns before touching the database.
            bool needUpdate = false;    //是否需要执行update 语句
            List<SqlParameter> parameters = new List<SqlParameter>();
            StringBuilder sb = new StringBuilder();
            sb.Append("update [TS61_01_OrderDetail] set ");
            // Each non-null property appends "[col]=@col," and adds its parameter. For example,
            // with only BuyNum set by the caller, the text becomes "set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[BuyNum]=@BuyNum,"
            // before the trailing comma is cut.
            if (pEntity.LastUpdateDateTime != null)
            {
                sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                parameter.Value = pEntity.LastUpdateDateTime;
                parameters.Add(parameter);
                needUpdate = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                sb.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.LastUpdatePersonID;
                parameters.Add(parameter);
                needUpdate = true;
            }
            if (pEntity.OrderID != null)
            {
                sb.Append("[OrderID]=@OrderID,");
                SqlParameter parameter = new SqlParameter("@OrderID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.OrderID;
                parameters.Add(parameter);
                needUpdate = true;
            }
            if (pEntity.ProductID != null)
            {
                sb.Append("[ProductID]=@ProductID,");
                SqlParameter parameter = new SqlParameter("@ProductID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.ProductID;
                parameters.Add(parameter);
                needUpdate = true;
            }
            if (pEntity.ProductName != null)
            {
                sb.Append("[ProductName]=@ProductName,");
                SqlParameter parameter = new SqlParameter("@ProductName", SqlDbType.VarChar, 150);
                parameter.Value = pEntity.ProductName;
                parameters.Add(parameter);
                needUpdate = true;
            }
            // Nullable value properties are tested with HasValue. A null leaves the column
            // unchanged, so this method can never set a column to NULL.
            if (pEntity.BuyNum.HasValue)
            {
                sb.Append("[BuyNum]=@BuyNum,");
                SqlParameter parameter = new SqlParameter("@BuyNum", SqlDbType.Int, 4);
                parameter.Value = pEntity.BuyNum;
                parameters.Add(parameter);
                needUpdate = true;
            }
            if (pEntity.BuyPrice.HasValue)
            {
                sb.Append("[BuyPrice]=@BuyPrice,");
                SqlParameter parameter = new SqlParameter("@BuyPrice", SqlDbType.Money, 8);
                parameter.Value = pEntity.BuyPrice;
                parameters.Add(parameter);
                needUpdate = true;
            }
            if (pEntity.CostPrice.HasValue)
            {
                sb.Append("[CostPrice]=@CostPrice,");
                SqlParameter parameter = new SqlParameter("@CostPrice", SqlDbType.Money, 8);
                parameter.Value = pEntity.CostPrice;
                parameters.Add(parameter);
                needUpdate = true;
            }
            if (!needUpdate)
            {
                return;
            }

            // Drops the trailing comma left by the last SET clause, so the WHERE clause follows a
            // complete assignment list.
            sb.Remove(sb.Length - 1, 1);
            sb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter parameterID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            parameterID.Value = pEntity.TID;
            parameters.Add(parameterID);
            SqlParameter parameterSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // A null SchoolID is sent as DBNull, because a parameter whose Value is null is
            // treated by SqlClient as not supplied.
            parameterSchoolID.Value = (object)this.CurrentUserInfo.SchoolID ?? DBNull.Value;
            parameters.Add(parameterSchoolID);

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, sb.ToString(), parameters.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters.ToArray());
            }
        }

        public void UpdateNotNull(TS61_01_OrderDetailInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// 删除TS61_01_OrderDetail
        /// </summary>
        /// <param name="pEntity">实体</param>
        public void Delete(TS61_01_OrderDetailInfo pEntity)
        {
            // Passes a null transaction, so the soft delete runs on its own.
            Delete(pEntity, null);
        }

        /// <summary>
        /// 删除TS61_01_OrderDetail根据实体
        /// </summary>
        /// <param name="pEntity">要删除的TS61_01_OrderDetail实体</param>
        /// <param name="pTran">数据库事务</param>
        public void Delete(TS61_01_OrderDetailInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");
            // An entity without a key is rejected with an exception. The Guid overload, by
            // contrast, silently ignores a null ID.
            if (pEntity.TID == null)
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");

            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 删除TS61_01_OrderDetail根据ID
        /// </summary>
        /// <param name="pID">ID</param>
        /// <param name="pTran">数据库事务</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null ID returns without running any statement.
            if (pID == null)
                return;

            StringBuilder sb = new StringBuilder();
            // Soft delete: the row stays in the table with IsDelete=1, and GetAll(true) still
            // returns it. The update time comes from the server's getdate(), while Create and
            // Update use the application's DateTime.Now.
            sb.AppendFormat("update [TS61_01_OrderDetail] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
                new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}};
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
            }

        }

        /// <summary>
        /// Uses the same unboxing rule as the object-typed GetByID: a boxed Guid or null is
        /// accepted, and anything else throws InvalidCastException.
        /// </summary>
        void ICRUDable<TS61_01_OrderDetailInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? pGID = (Guid?)pID;
            Delete(pGID, pTran);
        }

        /// <summary>
        /// 删除一组TS61_01_OrderDetail
        /// </summary>
        /// <param name="pEntities">实体</param>
        /// <param name="pTran">数据库事务</param>
        public void Delete(TS61_01_OrderDetailInfo[] pEntities, IDbTransaction pTran)
        {
            // All elements are checked before any SQL runs, so a null element throws
            // ArgumentNullException and nothing is deleted. An entity's null TID is passed on as a
            // null Guid?.
            Guid?[] pGIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                    throw new ArgumentNullException("pEntity");

                pGIDs[i] = pEntities[i].TID;
            }

            Delete(pGIDs, pTran);
        }

        /// <summary>
        /// Passes a null transaction to the array overload.
        /// </summary>
        public void Delete(TS61_01_OrderDetailInfo[] pEntities)
        {
            Delete(pEntities, null);
        }

        /// <summary>
        /// 删除一组TS61_01_OrderDetail
        /// </summary>
        /// <param name="pIDs">Id数组</param>
        public void Delete(Guid?[] pIDs)
        {
            // Passes a null transaction, so the batch soft delete runs on its own.
            Delete(pIDs, null);
        }
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // This guard also protects the Substring below: with no IDs the list would be empty
            // and Substring(0, -1) would throw.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            foreach (Guid? gid in pIDs)
            {
                // Each ID is quoted and followed by a comma. For example, two IDs build
                // "'a','b',", and the Substring below cuts the final comma to give "'a','b'".
                sb.AppendFormat("'{0}',", gid.ToString());
            }

            StringBuilder strSql = new StringBuilder();
            //按学校设置不同的 SchoolID
            strSql.Append("update [TS61_01_OrderDetail] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + sb.ToString().Substring(0, sb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = new SqlParameter[]{//按学校设置不同的 SchoolID
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}};
            
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        void ICRUDable<TS61_01_OrderDetailInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> checks each element only when ToArray enumerates them. An element that
            // is not a boxed Guid or null throws InvalidCastException, and a null array throws
            // ArgumentNullException.
            Guid?[] pGIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(pGIDs, pTran);
        }

        void ICRUDable<TS61_01_OrderDetailInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above, with no transaction.
            Guid?[] pGIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(pGIDs, null);
        }

        #endregion

        #region IQueryable<TS61_01_OrderDetailInfo>

        public TS61_01_OrderDetailInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            //构造SQL
            StringBuilder sb = new StringBuilder();
            // The base filter always limits results to non-deleted rows of the current school. The
            // fragments built by SQLUtil from the conditions and sort order are appended after it.
            sb.AppendFormat("select * from [TS61_01_OrderDetail] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
            sb.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sb.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<TS61_01_OrderDetailInfo> instances = new List<TS61_01_OrderDetailInfo>();

            //创建实例
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sb.ToString()))
            {
                while (reader.Read())
                {
                    TS61_01_OrderDetailInfo instance;
                    Load(reader, out instance);

                    instances.Add(instance);
                }
            }

            return instances.ToArray();
        }

        public PagedQueryResult<TS61_01_OrderDetailInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder countSb = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            StringBuilder orderSb = new StringBuilder();
            // The text deliberately starts without "select", because the row_number wrapper is
            // inserted in front of it once the sort order is known. countSb applies the same
            // filters, so the count covers exactly the rows being paged.
            sb.AppendFormat(" * from [TS61_01_OrderDetail]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            countSb.AppendFormat("select count(1) from [TS61_01_OrderDetail]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition wc in pWhereConditions)
                {
                    // Each condition is ANDed onto both the data query and the count query.
                    // GetExpression is called once for each.
                    sb.AppendFormat(" and {0}", wc.GetExpression());
                    countSb.AppendFormat(" and {0}", wc.GetExpression());
                }
            }
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy ob in pOrderBys)
                {
                    // The field name is bracketed, with any "]" doubled so it cannot close the
                    // bracket early. A null name yields "[]". Any direction other than Ascending
                    // gives "desc".
                    orderSb.AppendFormat("[{0}] {1},", (ob.FieldName ?? string.Empty).Replace("]", "]]"), ob.Direction == OrderByDirections.Ascending ? "asc" : "desc");
                }
                orderSb.Remove(orderSb.Length - 1, 1);          //移除最后的逗号
            }
            else
            {
                // Without a requested order, rows are numbered by TID descending, so page
                // boundaries still follow a fixed order.
                orderSb.AppendFormat("[TID] desc");
            }
            // The inner select numbers the filtered rows as ___rn in the chosen order. The outer
            // select then keeps one page of them.
            sb.Insert(0, "select * from (select row_number() over(order by " + orderSb.ToString() + ") as ___rn,");
            // The page index is zero-based. With page size 20 and index 2, it keeps rows where
            // ___rn > 40 and ___rn <= 60, that is rows 41 to 60.
            sb.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            //创建实例
            PagedQueryResult<TS61_01_OrderDetailInfo> qr = new PagedQueryResult<TS61_01_OrderDetailInfo>();
            List<TS61_01_OrderDetailInfo> instances = new List<TS61_01_OrderDetailInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sb.ToString()))
            {
                while (reader.Read())
                {
                    TS61_01_OrderDetailInfo instance;
                    Load(reader, out instance);

                    instances.Add(instance);
                }
            }
            qr.Entities = instances.ToArray();

            //提取总记录数
            int count = Convert.ToInt32(SQLHelper.ExecuteScalar(countSb.ToString()));
            //总记录数
            qr.RowCount = count;
            //总页数
            int remainder;
            // PageCount is the count divided by the page size, rounded up. For example, 45 rows at
            // size 20 gives 2 remainder 5, so 3 pages, and 0 rows gives 0 pages. pPageSize must
            // not be zero, because Math.DivRem would then throw DivideByZeroException.
            qr.PageCount = Math.DivRem(count, pPageSize, out remainder);
            if (remainder > 0) qr.PageCount++;

            return qr;
        }

        public TS61_01_OrderDetailInfo[] QueryByEntity(TS61_01_OrderDetailInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Only non-null fields become equality conditions, and Query still adds its school and
            // IsDelete filter. An entity with every field null therefore returns all active
            // details of the school.
            IWhereCondition[] primaryws = GetWhereConditionByEntity(pQueryEntity);

            return Query(primaryws, pOrderBys);
        }

        public PagedQueryResult<TS61_01_OrderDetailInfo> PagedQueryByEntity(TS61_01_OrderDetailInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Builds the same equality conditions as QueryByEntity and pages over them with
            // PagedQuery.
            IWhereCondition[] primaryws = GetWhereConditionByEntity(pQueryEntity);

            PagedQueryResult<TS61_01_OrderDetailInfo> pqr = PagedQuery(primaryws, pOrderBys, pPageSize, pCurrentPageIndex);

            return pqr;
        }

        /// <summary>
        /// 实体转化为条件表达式
        /// </summary>
        /// <param name="pQueryEntity">实体</param>
        /// <returns>实体转化为条件表达式的结果</returns>
        /// <remarks>用于查询的实体，实体中值为(null)的属性不参与条件的创建,且仅进行相等性比较(=)</remarks>
        public static IWhereCondition[] GetWhereConditionByEntity(TS61_01_OrderDetailInfo pQueryEntity)
        {
            // SchoolID and IsDelete are not turned into conditions, because Query and PagedQuery
            // already filter on both. Every other property adds an equality test only when it is
            // not null.
            List<IWhereCondition> primaryws = new List<IWhereCondition>();

            //构造查询条件
            if (pQueryEntity.TID != null)
            {
                primaryws.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                primaryws.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                primaryws.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                primaryws.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                primaryws.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.OrderID != null)
            {
                primaryws.Add(new EqualsCondition() { FieldName = "OrderID", Value = pQueryEntity.OrderID });
            }
            if (pQueryEntity.ProductID != null)
            {
                primaryws.Add(new EqualsCondition() { FieldName = "ProductID", Value = pQueryEntity.ProductID });
            }
            if (pQueryEntity.ProductName != null)
            {
                primaryws.Add(new EqualsCondition() { FieldName = "ProductName", Value = pQueryEntity.ProductName });
            }
            if (pQueryEntity.BuyNum != null)
            {
                primaryws.Add(new EqualsCondition() { FieldName = "BuyNum", Value = pQueryEntity.BuyNum });
            }
            if (pQueryEntity.BuyPrice != null)
            {
                primaryws.Add(new EqualsCondition() { FieldName = "BuyPrice", Value = pQueryEntity.BuyPrice });
            }
            if (pQueryEntity.CostPrice != null)
            {
                primaryws.Add(new EqualsCondition() { FieldName = "CostPrice", Value = pQueryEntity.CostPrice });
            }

            // May return an empty array. The callers then apply only their base filter.
            return primaryws.ToArray();
        }
        #endregion
        /// <summary>
        /// 加载TS61_01_OrderDetail
        /// </summary>
        /// <param name="pReader">数据读取对象</param>
        /// <param name="pInstance">实例对象</param>
        public static void Load(IDataReader pReader, out TS61_01_OrderDetailInfo pInstance)
        {
            // A fresh entity gets a PersistenceHandle whose Load is called before any field is
            // filled. Columns holding DBNull leave the matching property at its default.
            pInstance = new TS61_01_OrderDetailInfo();
            pInstance.PersistenceHandle = new PersistenceHandle();
            pInstance.PersistenceHandle.Load();
            // Columns are read by name, so the column order of "select *" does not matter, but
            // each named column must be present in the result. Each cast expects the stored SQL
            // type to match: uniqueidentifier to Guid, int to int, and money to decimal. A
            // mismatch throws InvalidCastException.
            if (pReader["TID"] != DBNull.Value)
            {
                pInstance.TID = (Guid?)(pReader["TID"]);
            }
            if (pReader["SchoolID"] != DBNull.Value)
            {
                pInstance.SchoolID = (string)(pReader["SchoolID"]);
            }
            if (pReader["CreateDateTime"] != DBNull.Value)
            {
                pInstance.CreateDateTime = (DateTime?)(pReader["CreateDateTime"]);
            }
            if (pReader["CreatePersonID"] != DBNull.Value)
            {
                pInstance.CreatePersonID = (string)(pReader["CreatePersonID"]);
            }
            if (pReader["LastUpdateDateTime"] != DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (DateTime?)(pReader["LastUpdateDateTime"]);
            }
            if (pReader["LastUpdatePersonID"] != DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (string)(pReader["LastUpdatePersonID"]);
            }
            if (pReader["IsDelete"] != DBNull.Value)
            {
                pInstance.IsDelete = (int?)(pReader["IsDelete"]);
            }
            if (pReader["OrderID"] != DBNull.Value)
            {
                pInstance.OrderID = (string)(pReader["OrderID"]);
            }
            if (pReader["ProductID"] != DBNull.Value)
            {
                pInstance.ProductID = (string)(pReader["ProductID"]);
            }
            if (pReader["ProductName"] != DBNull.Value)
            {
                pInstance.ProductName = (string)(pReader["ProductName"]);
            }
            if (pReader["BuyNum"] != DBNull.Value)
            {
                pInstance.BuyNum = (int?)(pReader["BuyNum"]);
            }
            if (pReader["BuyPrice"] != DBNull.Value)
            {
                pInstance.BuyPrice = (decimal?)(pReader["BuyPrice"]);
            }
            if (pReader["CostPrice"] != DBNull.Value)
            {
                pInstance.CostPrice = (decimal?)(pReader["CostPrice"]);
            }
        }

        /// <summary>
        /// Soft-deletes every detail of one order within the current school, in the same way as the
        /// ID-based deletes.
        /// </summary>
        public void DeleteByOrderID(string OrderID, IDbTransaction pTran)
        {
            // A null or empty order ID returns without running any statement.
            if (string.IsNullOrEmpty(OrderID))
                return;

            StringBuilder sb = new StringBuilder();
            // Matches on OrderID rather than TID, so a single call can mark many rows deleted. The
            // update time comes from the server's getdate().
            sb.Append(@"
                update [TS61_01_OrderDetail] set 
                    [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  
                where [OrderID]=@OrderID and [SchoolID]=@SchoolID");
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@OrderID",SqlDbType=SqlDbType.VarChar,Size=50,Value=OrderID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}};

            // A non-null pTran must be a SqlTransaction, or the cast throws InvalidCastException.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parameters);
            }
        }
    }
}
