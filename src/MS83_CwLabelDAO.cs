/*
 * Maps the MS83_CwLabel table to MS83_CwLabelInfo entities: it inserts, updates and logically
 * deletes rows, and reads them back singly, in full, by filter or by page. Every statement is
 * limited to the current user's SchoolID, and every read except GetAll(true) also requires
 * IsDelete=0, so each school sees only its own rows. Writes stamp audit columns from
 * CurrentUserInfo before building parameterised SQL. Each write can run alone or inside a caller's
 * transaction, which must be a SqlTransaction. Every read passes its rows through the static Load
 * method, and the by-entity queries turn set properties into equality conditions through
 * GetWhereConditionByEntity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Utility;

namespace DALMERO.DAL
{
    /// <summary>
    /// MS83_CwLabel数据访问层类
    /// </summary>
    public class MS83_CwLabelDAO : BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS83_CwLabelInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<DALMERO.Entity.MS83_CwLabelInfo>
    {
        #region 构造函数
        /// <summary>
        /// Stores the caller's user info in the base class; CurrentUserInfo's SchoolID and PersonID
        /// later scope every query and fill the audit columns.
        /// </summary>
        public MS83_CwLabelDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
	    {
	    }
        #endregion

        #region ICRUDable<MS83_CwLabelInfo> 成员

        /// <summary>
        /// 增加数据
        /// </summary>
        public void Create(MS83_CwLabelInfo pEntity)
        {
            // A null transaction makes the overload below run the insert on its own connection.
            Create(pEntity, null);
        }

        /// <summary>
        /// 增加数据
        /// </summary>
        public void Create(MS83_CwLabelInfo pEntity, IDbTransaction pTran)
        {

            // The entity is checked before any of its properties are overwritten, so a null
            // argument changes nothing.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

            // Audit fields are overwritten on the caller's object, so after Create the passed
            // entity holds the same SchoolID, timestamps and person IDs as the stored row. These
            // times come from the client clock, while Delete uses the server's getdate().
            pEntity.SchoolID  = this.CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID   =this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID   =this.CurrentUserInfo.PersonID;
            // New rows always start as not deleted, whatever IsDelete the caller set.
            pEntity.IsDelete = 0;
            StringBuilder sql = new StringBuilder();

            // TID is not generated here; the caller must assign it before calling Create.
            sql.Append("insert into [MS83_CwLabel](");
            sql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[LabelName],[LabelNo],[SchoolCode])");
            sql.Append(" values (");
            sql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@LabelName,@LabelNo,@SchoolCode);");


            // The order of this array matters: the assignments below fill it by index, so adding a
            // column means adding a parameter and its value at the same position.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@LabelName", SqlDbType.VarChar,50),
					new SqlParameter("@LabelNo", SqlDbType.VarChar,50),
					new SqlParameter("@SchoolCode", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.LabelName;
            parameters[8].Value = pEntity.LabelNo;
            parameters[9].Value = pEntity.SchoolCode;

            // Without a transaction the helper runs the statement by itself; with one, the cast
            // requires a SqlTransaction and any other IDbTransaction type throws
            // InvalidCastException.
            if (pTran == null)
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, System.Data.CommandType.Text, sql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 根据可空的GUID,查询对象
        /// </summary>
        public DALMERO.Entity.MS83_CwLabelInfo GetByID(Guid? pID)
        {
            // A null ID returns null at once, without a database call.
            if (pID == null)
            {
                return null;
            }
            // A non-null Guid? prints as its standard hyphenated text, which is placed in quotes
            // in the statement.
            string tID = pID.ToString();
            StringBuilder sql = new StringBuilder();
            // Rows that are logically deleted or that belong to another school are not found, so
            // the method returns null for them as it does for a missing ID.
            sql.AppendFormat("select * from [MS83_CwLabel] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", tID, this.CurrentUserInfo.SchoolID);
            MS83_CwLabelInfo entity = null;

            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString()))
            {
                // Only the first row is loaded; the break stops after one entity even if several
                // rows share the TID.
                while (reader.Read())
                {
                    MS83_CwLabelDAO.Load(reader, out entity);
                    break;
                }
            }

            return entity;
        }

        ///<summary>
        /// 根据可空的GUID,查询对象
        ///</summary>
        MS83_CwLabelInfo ICRUDable<MS83_CwLabelInfo>.GetByID(object pID)
        {
            // Unboxing a boxed Guid into Guid? works and null gives null, which returns null; any
            // other argument type throws InvalidCastException.
            Guid? tID = (Guid?)pID;
            return GetByID(tID);
        }

        /// <summary>
        /// 检索所有数据
        /// <param name="pIncludeDeleted">是否包含已经逻辑删除的数据</param>
        /// </summary>
        public MS83_CwLabelInfo[] GetAll(bool pIncludeDeleted)
        {
            //1.创建命令行
            StringBuilder sql = new StringBuilder();

            // With pIncludeDeleted set, the "1=1" keeps the same shape of WHERE clause while
            // dropping the IsDelete filter; the school filter stays in both branches.
            if (pIncludeDeleted)
            {
                sql.AppendFormat("select * from [MS83_CwLabel] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                sql.AppendFormat("select * from [MS83_CwLabel] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            // An empty table gives an empty array, never null.
            List<MS83_CwLabelInfo> entities = new List<MS83_CwLabelInfo>();
            MS83_CwLabelInfo entity;
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString()))
            {
                while (reader.Read())
                {
                    //调用另外一个重载的方法，它的作用是把reader的字段值, 赋值到entity对象.
                    MS83_CwLabelDAO.Load(reader, out entity);
                    entities.Add(entity);
                }
            }

            return entities.ToArray();


        }
        /// <summary>
        /// 检索所有数据
        /// </summary>
        public MS83_CwLabelInfo[] GetAll()
        {
            // The parameterless form hides logically deleted rows.
            return GetAll(false);
        }

        /// <summary>
        /// 更改数据
        /// </summary>
        public void Update(MS83_CwLabelInfo pEntity, IDbTransaction pTran)
        {
            // As in Create, the null check comes before any property is changed.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

			// SchoolID is reset to the current school on the entity as well as used in the WHERE
			// clause, so a row of another school matches nothing and no row changes.
			pEntity.SchoolID  = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID   =this.CurrentUserInfo.PersonID;
            StringBuilder sql = new StringBuilder();

            // Every editable column is written, including those the caller left null; to change
            // only some columns use UpdateNotNull. Create and IsDelete columns are never touched
            // here.
            sql.Append("update [MS83_CwLabel] set ");
            sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[LabelName]=@LabelName,[LabelNo]=@LabelNo,[SchoolCode]=@SchoolCode");
            sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");


            // Parameter positions must match the index assignments below; @TID and @SchoolID come
            // last because they belong to the WHERE clause.
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LabelName", SqlDbType.VarChar,50),
					new SqlParameter("@LabelNo", SqlDbType.VarChar,50),
					new SqlParameter("@SchoolCode", SqlDbType.VarChar,50),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};

				parameters[0].Value = pEntity.LastUpdateDateTime;
				parameters[1].Value = pEntity.LastUpdatePersonID;
				parameters[2].Value = pEntity.LabelName;
				parameters[3].Value = pEntity.LabelNo;
				parameters[4].Value = pEntity.SchoolCode;
				parameters[5].Value = pEntity.TID;
				// The school is taken from the user info rather than from the entity, though both
				// hold the same value after the assignment above.
				parameters[6].Value = this.CurrentUserInfo.SchoolID;

            // Same transaction rule as Create: null runs alone, otherwise a SqlTransaction is
            // required.
            if (pTran == null)
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, System.Data.CommandType.Text, sql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 更改数据
        /// </summary>
        public void Update(MS83_CwLabelInfo pEntity)
        {
            // A null transaction makes the overload above run the update on its own.
            Update(pEntity, null);
        }
        /// <summary>
        /// 插入或更改数据(只更改该实体的非空数据)
        /// </summary>
        public void UpdateNotNull(MS83_CwLabelInfo pEntity, IDbTransaction pTran)
        {
            // The null check runs before the audit fields are stamped onto the entity.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

            // LastUpdateDateTime is set to the current time just before the checks below, so that
            // column is always part of the SET list.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            
            // isUpdate records whether at least one SET clause was appended; paramList grows in
            // step with those clauses.
            bool isUpdate = false;
            List<SqlParameter> paramList = new List<SqlParameter>();

            StringBuilder sql = new StringBuilder();
            // Each non-null property below appends "[Column]=@Column," plus its parameter; e.g.
            // with only LabelName set besides the audit fields the text becomes
            // "[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[LabelName]=@LabelName,".
            sql.Append("update [MS83_CwLabel] set ");
     
            if (pEntity.LastUpdateDateTime != null)
            {
                 sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
				parameter.Value = pEntity.LastUpdateDateTime;
				paramList.Add(parameter);
                isUpdate = true;
             }
            // LastUpdatePersonID comes from the current user and is skipped only if that user's
            // PersonID is null.
            if (pEntity.LastUpdatePersonID != null)
            {
                 sql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.LastUpdatePersonID;
				paramList.Add(parameter);
                isUpdate = true;
             }
            if (pEntity.LabelName != null)
            {
                 sql.Append("[LabelName]=@LabelName,");
                SqlParameter parameter = new SqlParameter("@LabelName", SqlDbType.VarChar,50);
				parameter.Value = pEntity.LabelName;
				paramList.Add(parameter);
                isUpdate = true;
             }
            if (pEntity.LabelNo != null)
            {
                 sql.Append("[LabelNo]=@LabelNo,");
                SqlParameter parameter = new SqlParameter("@LabelNo", SqlDbType.VarChar,50);
				parameter.Value = pEntity.LabelNo;
				paramList.Add(parameter);
                isUpdate = true;
             }
            if (pEntity.SchoolCode != null)
            {
                 sql.Append("[SchoolCode]=@SchoolCode,");
                SqlParameter parameter = new SqlParameter("@SchoolCode", SqlDbType.VarChar,50);
				parameter.Value = pEntity.SchoolCode;
				paramList.Add(parameter);
                isUpdate = true;
             }
            // With nothing to set the method returns without a database call, since "update ...
            // set where ..." would not be valid SQL.
            if (!isUpdate)
            {
                return;
            }
            // Drops the trailing comma left by the last SET clause before the WHERE clause is
            // added.
            sql.Remove(sql.Length - 1, 1);
            sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// The key and school parameters are added after the SET parameters; their names, not
			// their positions, bind them to the statement.
			SqlParameter prama = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			prama.Value = pEntity.TID;
			paramList.Add(prama);
			SqlParameter schoolParam = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
			schoolParam.Value = this.CurrentUserInfo.SchoolID;
			paramList.Add(schoolParam);

            // Same transaction rule as the other writes.
            if (pTran == null)
            {

                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sql.ToString(), paramList.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, System.Data.CommandType.Text, sql.ToString(), paramList.ToArray());
            }
        }

        /// <summary>
        /// 插入或更改数据(只更改该实体的非空数据)
        /// </summary>
        public void UpdateNotNull(MS83_CwLabelInfo pEntity)
        {
            // Runs the partial update without a transaction.
            UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public void Delete(MS83_CwLabelInfo pEntity)
        {
            // Runs the logical delete without a transaction.
            Delete(pEntity, null);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public void Delete(MS83_CwLabelInfo pEntity, IDbTransaction pTran)
        {

            // A null entity throws ArgumentNullException and an entity without a TID throws
            // ArgumentException, while Delete(Guid?, ...) quietly ignores a null ID.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            if (pEntity.TID == null)
            {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // Deletion by entity reduces to deletion by key; no other property of the entity is
            // used.
            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 根据可空的主键值，删除数据(逻辑删除)
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null ID is a no-op: no exception and no database call.
            if (pID == null)
            {
                return;
            }

            StringBuilder sql = new StringBuilder();
            // Deletion is logical: the row stays and IsDelete becomes 1, which hides it from
            // GetByID, GetAll(false), Query and PagedQuery. The timestamp comes from the database
            // server clock.
            sql.AppendFormat("update [MS83_CwLabel] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // Parameters are bound by name, so their order here does not have to follow the
            // statement.
            SqlParameter[] paramArray = new SqlParameter[] {
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=this.CurrentUserInfo.SchoolID},
                new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}
            };

            // With a transaction given, the cast requires a SqlTransaction.
            if (pTran == null)
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sql.ToString(), paramArray);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, System.Data.CommandType.Text, sql.ToString(), paramArray);
            }
        }

        /// <summary>
        /// 根据可空的主键值，删除数据(逻辑删除)
        /// </summary>
        void ICRUDable<MS83_CwLabelInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // Same conversion as GetByID(object): a boxed Guid or null is accepted, and other
            // types throw InvalidCastException.
            Guid? tID = (Guid?)pID;
            Delete(tID, pTran);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public void Delete(MS83_CwLabelInfo[] pEntities, IDbTransaction pTran)
        {
            // Collects the TIDs in input order; any null element throws before anything is
            // deleted, and a null array throws NullReferenceException on Length.
            Guid?[] tIDList = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new System.ArgumentNullException("pEntity");
                }
                tIDList[i] = pEntities[i].TID;
            }
            // All rows go into one batch statement rather than one update per entity.
            Delete(tIDList, pTran);
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        public void Delete(MS83_CwLabelInfo[] pEntities)
        {
            Delete(pEntities, null);
        }

        /// <summary>
        /// 根据可空的主键值集合，批量删除数据(逻辑删除)
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            // Runs the batch logical delete without a transaction.
            Delete(pIDs, null);
        }


        /// <summary>
        /// 根据可空的主键值集合，批量删除数据(逻辑删除)
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns without a database call; this also protects the
            // Substring below, which would fail on an empty list.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            StringBuilder condition = new StringBuilder();
            // Each ID becomes a quoted item followed by a comma; a null Guid? prints as an empty
            // string, giving ''.
            foreach (Guid? pID in pIDs)
            {
                condition.AppendFormat("'{0}',", pID.ToString());
            }

            StringBuilder sql = new StringBuilder();
            sql.Append("update [MS83_CwLabel] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ");
            // The Substring removes the last comma; e.g. IDs A and B give "'A','B'," and then
            // "'A','B'", so the clause reads "[TID] in ('A','B')". The school filter still limits
            // the update to the current school's rows.
            sql.Append(" where [TID] in (" + condition.ToString().Substring(0, condition.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            // Only the audit person and the school are real parameters; the IDs are already
            // written into the statement text.
            SqlParameter[] paramArray = new SqlParameter[] {
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=this.CurrentUserInfo.SchoolID},
            };

            // With a transaction given, the cast requires a SqlTransaction.
            if (pTran == null)
            {
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sql.ToString(), paramArray);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, System.Data.CommandType.Text, sql.ToString(), paramArray);
            }
        }

        /// <summary>
        /// 根据可空的主键值集合，批量删除数据(逻辑删除)
        /// </summary>
        void ICRUDable<MS83_CwLabelInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each boxed Guid or null; an element of another type throws
            // InvalidCastException when ToArray enumerates it, before any SQL runs.
            Guid?[] tIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(tIDs, pTran);
        }

        /// <summary>
        /// 根据可空的主键值集合，批量删除数据(逻辑删除)
        /// </summary>
        void ICRUDable<MS83_CwLabelInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above, with no transaction.
            Guid?[] tIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(tIDs, null);
        }

        #endregion

        #region IQueryable<MS83_CwLabelInfo> 成员

        /// <summary>
        /// 根据指定条件，检索数据集合
        /// </summary>
        public MS83_CwLabelInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {

            StringBuilder sql = new StringBuilder();

            // The base filter hides deleted rows and other schools' rows; caller conditions and
            // ordering are appended as text by SQLUtil after it, so they depend on the text that
            // helper returns.
            sql.AppendFormat("select * from [MS83_CwLabel] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
            sql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            // No matching rows gives an empty array.
            System.Collections.Generic.List<MS83_CwLabelInfo> listEntity = new System.Collections.Generic.List<MS83_CwLabelInfo>();
            MS83_CwLabelInfo entity;
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString()))
            {
                while (reader.Read())
                {
                    //调用另外一个重载的方法，它的作用是把reader的字段值, 赋值到entity对象.
                    MS83_CwLabelDAO.Load(reader, out entity);
                    listEntity.Add(entity);
                }//end while
            }

            return listEntity.ToArray();
        }
        /// <summary>
        /// Returns one zero-based page of rows together with the total row count and page count,
        /// using ROW_NUMBER paging over the filtered query.
        /// </summary>
        public PagedQueryResult<MS83_CwLabelInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder cmdQuery = new StringBuilder();
            StringBuilder cmdQueryCount = new StringBuilder();

            // The page query and the count query share the same base filter, and each condition
            // below is added to both, so RowCount counts exactly the rows that can be paged.
            cmdQuery.AppendFormat("select * from [MS83_CwLabel]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            cmdQueryCount.AppendFormat("select count(1) from [MS83_CwLabel]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);

            // Each condition is joined with " and " using the text of its GetExpression; null
            // conditions mean only the base filter applies.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    cmdQuery.AppendFormat(" and {0}", condition.GetExpression());
                    cmdQueryCount.AppendFormat(" and {0}", condition.GetExpression());
                }
            }

            StringBuilder cmdOrderBy = new StringBuilder();
            // Each OrderBy becomes "[Field] asc" or "[Field] desc"; any direction other than Asc
            // is treated as desc, and the trailing comma is then removed.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy order in pOrderBys)
                {
                    cmdOrderBy.AppendFormat("[{0}] {1},", order.FieldName, order.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                cmdOrderBy.Remove(cmdOrderBy.Length - 1, 1);
            }
            else
            {
                // With no ordering given, rows are numbered by TID descending, so each page has a
                // fixed order.
                cmdOrderBy.Append("[TID] desc");
            }

            // Wraps the filtered query in a row_number() subquery; the numbering column ___rn is
            // also returned in the result set, and Load ignores it because it reads columns by
            // name.
            cmdQuery.Insert(0, "select * from (select row_number() over(order by " + cmdOrderBy.ToString() + ") as ___rn,* from (");
            // pCurrentPageIndex is zero-based: with pPageSize 10 and index 2 the bounds are ___rn
            // > 20 and ___rn <= 30, i.e. rows 21 to 30. A page past the end returns no rows.
            cmdQuery.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS83_CwLabelInfo> result = new PagedQueryResult<MS83_CwLabelInfo>();

            System.Collections.Generic.List<MS83_CwLabelInfo> listEntity = new System.Collections.Generic.List<MS83_CwLabelInfo>();
            MS83_CwLabelInfo entity;
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(cmdQuery.ToString()))
            {
                while (reader.Read())
                {
                    MS83_CwLabelDAO.Load(reader, out entity);
                    listEntity.Add(entity);
                }
            }
            result.Entities = listEntity.ToArray();

            // The total count runs as a second query after the page is read, so both figures are
            // taken at slightly different moments.
            int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(cmdQueryCount.ToString()));
            result.RowCount = rowCount;
            int mod = 0;
            // PageCount is the ceiling of rowCount / pPageSize: 25 rows at 10 per page give 2
            // remainder 5, raised to 3; 20 rows give exactly 2; zero rows give 0. A pPageSize of 0
            // makes DivRem throw DivideByZeroException.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out mod);

            if (mod > 0)
            {
                result.PageCount += 1;
            }

            return result;
        }

        /// <summary>
        /// 根据实体对象中有值的字段, 作为条件，执行检索
        /// </summary>
        public MS83_CwLabelInfo[] QueryByEntity(MS83_CwLabelInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            //1.将实体对象装配为检索条件
            IWhereCondition[] whereConditions = MS83_CwLabelDAO.GetWhereConditionByEntity(pQueryEntity);
            //2.执行查询

            return this.Query(whereConditions, pOrderBys);
        }
        /// <summary>
        /// 根据实体对象中有值的字段, 作为条件，执行分页检索
        /// </summary>
        public PagedQueryResult<MS83_CwLabelInfo> PagedQueryByEntity(MS83_CwLabelInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Set properties of the query entity become equality conditions, and the paging then
            // works as in PagedQuery.
            IWhereCondition[] whereConditions = MS83_CwLabelDAO.GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        #endregion


        #region 静态方法
        /// <summary>
        /// 根据实体中的属性值，构造检索条件
        /// </summary>
        public static Infrastructure.Utility.DataAccess.Query.IWhereCondition[] GetWhereConditionByEntity(DALMERO.Entity.MS83_CwLabelInfo pQueryEntity)
        {
            // Each non-null property adds one equality condition on the column of the same name,
            // so an entity with nothing set yields an empty array and the query then returns every
            // visible row. A null pQueryEntity throws NullReferenceException on the first check.
            System.Collections.Generic.List<Infrastructure.Utility.DataAccess.Query.EqualsCondition> conditionList = new System.Collections.Generic.List<Infrastructure.Utility.DataAccess.Query.EqualsCondition>();
			// SchoolID and IsDelete are not turned into conditions; Query and PagedQuery already
			// filter on both.
			if (pQueryEntity.TID != null)
			{
				conditionList.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
			if (pQueryEntity.CreateDateTime != null)
			{
				conditionList.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			if (pQueryEntity.CreatePersonID != null)
			{
				conditionList.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			if (pQueryEntity.LastUpdateDateTime != null)
			{
				conditionList.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			if (pQueryEntity.LastUpdatePersonID != null)
			{
				conditionList.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			if (pQueryEntity.LabelName != null)
			{
				conditionList.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "LabelName", Value = pQueryEntity.LabelName });
			}
			if (pQueryEntity.LabelNo != null)
			{
				conditionList.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "LabelNo", Value = pQueryEntity.LabelNo });
			}
			if (pQueryEntity.SchoolCode != null)
			{
				conditionList.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "SchoolCode", Value = pQueryEntity.SchoolCode });
			}

            // Conditions keep the order of the checks above.
            return conditionList.ToArray();

        }

        

        /// <summary>
        /// 将reader的值,填充到entity对象中去.
        /// </summary>
        public static void Load(System.Data.IDataReader pReader, out MS83_CwLabelInfo pInstance)
        {
            // Builds a new entity for each row; the reader must be positioned on a row and must
            // expose every column named below, or the indexer throws.
            pInstance = new MS83_CwLabelInfo();

            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
			// Columns holding DBNull are skipped, leaving the property at its default; other
			// values are cast directly, so the column types must match Guid, String, DateTime and
			// Int32 or the cast throws InvalidCastException.
			if (pReader["TID"] != System.DBNull.Value)
			{
				pInstance.TID = (Guid?)pReader["TID"];
			}
			if (pReader["SchoolID"] != System.DBNull.Value)
			{
				pInstance.SchoolID = (String)pReader["SchoolID"];
			}
			if (pReader["CreateDateTime"] != System.DBNull.Value)
			{
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			}
			if (pReader["CreatePersonID"] != System.DBNull.Value)
			{
				pInstance.CreatePersonID = (String)pReader["CreatePersonID"];
			}
			if (pReader["LastUpdateDateTime"] != System.DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			}
			if (pReader["LastUpdatePersonID"] != System.DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (String)pReader["LastUpdatePersonID"];
			}
			if (pReader["IsDelete"] != System.DBNull.Value)
			{
				pInstance.IsDelete = (Int32?)pReader["IsDelete"];
			}
			if (pReader["LabelName"] != System.DBNull.Value)
			{
				pInstance.LabelName = (String)pReader["LabelName"];
			}
			if (pReader["LabelNo"] != System.DBNull.Value)
			{
				pInstance.LabelNo = (String)pReader["LabelNo"];
			}
			if (pReader["SchoolCode"] != System.DBNull.Value)
			{
				pInstance.SchoolCode = (String)pReader["SchoolCode"];
			}
        }


        #endregion
    }
}
