/*
 * Maps rows of the MS01_Person table to MS01_PersonInfo entities and back, covering insert, full
 * and partial update, soft delete, lookup by key, filtered queries and row-number paging. Every
 * read and write is scoped to the school in CurrentUserInfo, and reads hide rows whose IsDelete
 * flag is set, so data from other schools and deleted rows stay out of results. Writes stamp audit
 * columns from CurrentUserInfo before building parameterised SQL. They run through SQLHelper
 * either inside a caller-supplied transaction or on their own. All readers funnel rows through the
 * static Load method, which fills an entity column by column.
 */
using System;
using DALMERO.Infrastructure.Utility.DataAccess;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using DALMERO.Entity;
using System.Linq;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.DAL.Base;
using DALMERO.Utility;
namespace DALMERO.DAL
{
    /// <summary>
    /// 职员
    ///</summary>
    public  class MS01_PersonDAO:BaseWSDAO,ICRUDable<MS01_PersonInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS01_PersonInfo>
    {
        #region - Constructors -

        /// <summary>
        /// The user info passed here supplies the SchoolID and PersonID that every query filter and
        /// audit stamp below reads through CurrentUserInfo.
        /// </summary>
        public MS01_PersonDAO(WSUserInfo pUserInfo):base(pUserInfo)
	    {
            
	    }

        #endregion

        #region - ICRUDable Members -

        #region - Create -

        /// <summary>
        /// Runs the insert outside any transaction by passing a null transaction to the overload
        /// below.
        /// </summary>
        public void Create(MS01_PersonInfo pEntity)
        {
            this.Create(pEntity, null);
        }

        /// <summary>
        /// 在指定的事务中创建实体
        /// </summary>
        public void Create(MS01_PersonInfo pEntity, IDbTransaction pTran)
        {
            // A null entity is rejected before any field is stamped or any SQL is built.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

            // These audit values overwrite whatever the caller set, so the row always belongs to
            // the current user's school. IsDelete is 0 so the reads below, which filter on
            // IsDelete=0, can see the new row.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;

            StringBuilder strSql = new StringBuilder();
            // TID is not generated here: the key is taken from the entity, so the caller must
            // assign it before calling Create.
            strSql.Append("insert into [MS01_Person](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[UserName],[Password],[PersonName],[TelNo],[PhotoID],[Remark])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@UserName,@Password,@PersonName,@TelNo,@PhotoID,@Remark);");
            // Values are assigned by array index below, so this declaration order and the index
            // assignments must change together.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@UserName", SqlDbType.VarChar,50),
					new SqlParameter("@Password", SqlDbType.VarChar,50),
					new SqlParameter("@PersonName", SqlDbType.VarChar,50),
					new SqlParameter("@TelNo", SqlDbType.VarChar,50),
					new SqlParameter("@PhotoID", SqlDbType.VarChar,50),
					new SqlParameter("@Remark", SqlDbType.VarChar,150)};
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.UserName;
            parameters[8].Value = pEntity.Password;
            parameters[9].Value = pEntity.PersonName;
            parameters[10].Value = pEntity.TelNo;
            parameters[11].Value = pEntity.PhotoID;
            parameters[12].Value = pEntity.Remark;
            // A supplied transaction is cast to SqlTransaction, so any other IDbTransaction
            // implementation fails the cast with InvalidCastException before the statement runs.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
        #endregion

        #region - GetByID -
        /// <summary>
        /// 根据职员ID，获取职员 实体
        ///</summary>
        public MS01_PersonInfo GetByID(System.Guid? pID)
        {
            // A null key short-circuits to null without touching the database.
            if (pID == null)
            {
                return null;
            }
            string strID = pID.ToString();
            StringBuilder builder = new StringBuilder();
            // Because the filter also requires IsDelete=0 and the current SchoolID, a soft-deleted
            // row or a row from another school yields null just like a missing key.
            builder.AppendFormat("select * from [MS01_Person] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strID, this.CurrentUserInfo.SchoolID);

            MS01_PersonInfo entity = null;

            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(builder.ToString()))
            {
                // Only the first row is loaded; the break stops reading even if more rows matched.
                while (reader.Read())
                {
                    DAL.MS01_PersonDAO.Load(reader, out entity);
                    break;
                }
            }

            return entity;
        }


        /// <summary>
        /// 根据主键获取实体
        /// </summary>
        /// <param name="pID">主键值</param>
        MS01_PersonInfo ICRUDable<MS01_PersonInfo>.GetByID(object pID)
        {
            // Unboxing through Guid? means a null argument becomes a null key and returns null,
            // while a boxed value of any other type throws InvalidCastException.
            Guid? result = (Guid?)pID;
            return GetByID(result);
        }
    
        #endregion

        #region - GetAll -
        /// <summary>
        /// 获取所有实体MS01_PersonInfo对象
        ///</summary>
        public MS01_PersonInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();
            // With pIncludeDeleted the IsDelete test is dropped, but the school filter still
            // applies, so soft-deleted rows of the current school are returned too.
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [MS01_Person] where 1=1  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [MS01_Person] where IsDelete=0  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
            }


            // When no row matches, the method returns an empty array rather than null.
            List<MS01_PersonInfo> resultList = new List<MS01_PersonInfo>();


            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    MS01_PersonInfo instance;
                    DAL.MS01_PersonDAO.Load(reader, out instance);
                    resultList.Add(instance);
                }
            }

            return resultList.ToArray();
        }
        /// <summary>
        /// 获取所有实体MS01_PersonInfo对象
        ///</summary>
        public MS01_PersonInfo[] GetAll()
        {
            // The parameterless overload hides soft-deleted rows.
            return GetAll(false);
        }
        #endregion


        /// <summary>
        /// 执行更新指定实体
        /// </summary>
        public void Update(MS01_PersonInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // SchoolID is forced to the current user's school. The WHERE clause matches on both
            // TID and SchoolID, so a row belonging to another school is simply not updated.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS01_Person] set ");
            // CreateDateTime, CreatePersonID and IsDelete are absent from the SET list, so a full
            // update never changes creation audit data or the deletion flag. Unlike UpdateNotNull,
            // every listed column is sent regardless of its value.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[UserName]=@UserName,[Password]=@Password,[PersonName]=@PersonName,[TelNo]=@TelNo,[PhotoID]=@PhotoID,[Remark]=@Remark");
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // As in Create, the index assignments below depend on this exact parameter order.
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@UserName", SqlDbType.VarChar,50),
					new SqlParameter("@Password", SqlDbType.VarChar,50),
					new SqlParameter("@PersonName", SqlDbType.VarChar,50),
					new SqlParameter("@TelNo", SqlDbType.VarChar,50),
					new SqlParameter("@PhotoID", SqlDbType.VarChar,50),
					new SqlParameter("@Remark", SqlDbType.VarChar,150),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.UserName;
            parameters[3].Value = pEntity.Password;
            parameters[4].Value = pEntity.PersonName;
            parameters[5].Value = pEntity.TelNo;
            parameters[6].Value = pEntity.PhotoID;
            parameters[7].Value = pEntity.Remark;
            parameters[8].Value = pEntity.TID;
            parameters[9].Value = pEntity.SchoolID;
            // A supplied transaction is cast to SqlTransaction, the same as in Create.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }


        /// <summary>
        /// Full update outside any transaction.
        /// </summary>
        public void Update(MS01_PersonInfo pEntity)
        {
            this.Update(pEntity, null);
        }
        #region - UpdateNotNull -

        /// <summary>
        /// 执行NotNull更新
        /// </summary>
        public void UpdateNotNull(MS01_PersonInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

            // The same audit stamping as Update happens before the null checks, so the two
            // LastUpdate columns are set from this call rather than from the caller's values.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // hasItem records whether any SET fragment was appended; each fragment ends in a comma
            // that is trimmed later.
            bool hasItem = false;
            List<SqlParameter> paralist = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS01_Person] set ");
            // Each property below adds its column and parameter only when non-null. A null
            // property therefore means "leave unchanged", and this method cannot set a column to
            // NULL.
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter para = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                para.Value = pEntity.LastUpdateDateTime;
                paralist.Add(para);
                hasItem = true;
            }

            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter para = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                para.Value = pEntity.LastUpdatePersonID;
                paralist.Add(para);
                hasItem = true;
            }

            if (pEntity.UserName != null)
            {
                strSql.Append("[UserName]=@UserName,");
                SqlParameter para = new SqlParameter("@UserName", SqlDbType.VarChar, 50);
                para.Value = pEntity.UserName;
                paralist.Add(para);
                hasItem = true;
            }

            if (pEntity.Password != null)
            {
                strSql.Append("[Password]=@Password,");
                SqlParameter para = new SqlParameter("@Password", SqlDbType.VarChar, 50);
                para.Value = pEntity.Password;
                paralist.Add(para);
                hasItem = true;
            }

            if (pEntity.PersonName != null)
            {
                strSql.Append("[PersonName]=@PersonName,");
                SqlParameter para = new SqlParameter("@PersonName", SqlDbType.VarChar, 50);
                para.Value = pEntity.PersonName;
                paralist.Add(para);
                hasItem = true;
            }

            if (pEntity.TelNo != null)
            {
                strSql.Append("[TelNo]=@TelNo,");
                SqlParameter para = new SqlParameter("@TelNo", SqlDbType.VarChar, 50);
                para.Value = pEntity.TelNo;
                paralist.Add(para);
                hasItem = true;
            }

            if (pEntity.PhotoID != null)
            {
                strSql.Append("[PhotoID]=@PhotoID,");
                SqlParameter para = new SqlParameter("@PhotoID", SqlDbType.VarChar, 50);
                para.Value = pEntity.PhotoID;
                paralist.Add(para);
                hasItem = true;
            }

            if (pEntity.Remark != null)
            {
                strSql.Append("[Remark]=@Remark,");
                SqlParameter para = new SqlParameter("@Remark", SqlDbType.VarChar, 150);
                para.Value = pEntity.Remark;
                paralist.Add(para);
                hasItem = true;
            }
            // With nothing to set, the method returns before the incomplete statement is finished
            // or executed.
            if (!hasItem)
            {
                return;
            }
            // Drops the trailing comma of the last fragment. For example, "set
            // [UserName]=@UserName,[TelNo]=@TelNo," becomes "set
            // [UserName]=@UserName,[TelNo]=@TelNo" before the WHERE clause is appended.
            strSql.Remove(strSql.Length - 1, 1);
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The key and school parameters are always added last, after the optional SET
            // parameters, and are matched by name rather than by position.
            SqlParameter paraTID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            paraTID.Value = pEntity.TID;
            paralist.Add(paraTID);

            SqlParameter paraSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // A null SchoolID is sent as DBNull.Value rather than as a null reference.
            paraSchoolID.Value = (object)this.CurrentUserInfo.SchoolID ?? DBNull.Value;
            paralist.Add(paraSchoolID);

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paralist.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paralist.ToArray());
            }
        }


        /// <summary>
        /// Partial update outside any transaction.
        /// </summary>
        public void UpdateNotNull(MS01_PersonInfo pEntity)
        {
            this.UpdateNotNull(pEntity,null);
        }

        #endregion

        /// <summary>
        /// 删除指定实体
        /// </summary>
        public void Delete(MS01_PersonInfo pEntity)
        {
            // Soft-deletes one entity outside any transaction.
            this.Delete(pEntity,null);
        }


        /// <summary>
        /// 删除指定实体
        /// </summary>
        public void Delete(MS01_PersonInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

            // The single-entity delete treats a missing key as an argument error. The key-based
            // overload below silently ignores a null key instead.
            if (pEntity.TID == null)
            {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

            // Delegates to the key-based soft delete, so the entity's other properties play no
            // part.
            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 根据主键删除实体
        /// </summary>
        public void Delete(System.Guid? pID, IDbTransaction pTran)
        {
            // A null key is a no-op, with no exception and no database call.
            if (pID == null)
            {
                return;
            }
            else
            {
                StringBuilder strSql = new StringBuilder();
                // A soft delete: the row stays in the table with IsDelete=1 and disappears from
                // GetByID, Query and the default GetAll, while GetAll(true) still returns it. The
                // timestamp comes from the database server's getdate() rather than the
                // application's DateTime.Now used by the update methods.
                strSql.AppendFormat("update [MS01_Person] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

                // The parameters are named, so their order in this array does not have to match
                // their order in the SQL.
                SqlParameter[] parameters = {
					    new SqlParameter()
					    {
						    ParameterName="@LastUpdatePersonID",
						    SqlDbType=System.Data.SqlDbType.NVarChar,
						    Size=50,
						    Value=this.CurrentUserInfo.PersonID
					    },
					    new SqlParameter()
					    {
						    ParameterName="@SchoolID",
						    SqlDbType=System.Data.SqlDbType.VarChar,
						    Size=50,
						    Value=this.CurrentUserInfo.SchoolID
					    },
                        new SqlParameter()
					    {
						    ParameterName="@TID",
						    SqlDbType=System.Data.SqlDbType.UniqueIdentifier,
						    Size=16,
						    Value=pID
					    }
                        };
                // A supplied transaction is cast to SqlTransaction, the same as in the other
                // writes.
                if (pTran != null)
                {
                    this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
                }
                else
                {
                    this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
                }
            }
        }



        /// <summary>
        /// 根据主键删除实体
        /// </summary>
        void ICRUDable<MS01_PersonInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // The object key is unboxed to Guid?, so a null key ends in the no-op above and a
            // value of another type throws InvalidCastException.
            Guid? instanceID = (Guid?)pID;
            this.Delete(instanceID, pTran);
        }


        /// <summary>
        /// 执行删除多个实体
        /// </summary>
        public void Delete(MS01_PersonInfo[] pEntities, IDbTransaction pTran)
        {
            // The key array has one slot per entity. A null pEntities array fails on Length, and a
            // null element throws ArgumentNullException. An entity whose TID is null is not
            // rejected here, unlike the single-entity overload.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new System.ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }

            // All collected keys go to the batch soft delete, so the whole set is updated in one
            // statement.
            this.Delete(ids, pTran);
        }


        /// <summary>
        /// 执行删除多个实体
        /// </summary>
        public void Delete(MS01_PersonInfo[] pEntities)
        {
            // Batch soft delete outside any transaction.
            this.Delete(pEntities, null);
        }


        /// <summary>
        /// 根据主键数组，执行删除多个实体
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            // Key-array soft delete outside any transaction.
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// 根据主键数组，执行删除多个实体
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns early, which also keeps the comma-trimming Substring
            // below from running on an empty string.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            // Each key is quoted and followed by a comma. For keys x and y, sb holds "'x','y',",
            // and the Substring below trims it to "'x','y'" for the IN list. A null Guid? prints
            // as an empty string, giving ''.
            foreach (Guid? id in pIDs)
            {
                sb.AppendFormat("'{0}',", id.ToString());
            }

            StringBuilder strSql = new StringBuilder();
            // One statement soft-deletes every listed key that belongs to the current school; keys
            // of rows in other schools are left untouched.
            strSql.Append("update [MS01_Person] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ");
            strSql.Append(" where [TID] in (" + sb.ToString().Substring(0, sb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = {
					    new SqlParameter()
					    {
						    ParameterName="@LastUpdatePersonID",
						    SqlDbType=System.Data.SqlDbType.NVarChar,
						    Size=50,
						    Value=this.CurrentUserInfo.PersonID
					    },
					    new SqlParameter()
					    {
						    ParameterName="@SchoolID",
						    SqlDbType=System.Data.SqlDbType.VarChar,
						    Size=50,
						    Value=this.CurrentUserInfo.SchoolID
					    }};

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
       
        /// <summary>
        /// 根据主键数组，执行删除多个实体
        /// </summary>
        void ICRUDable<MS01_PersonInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Enumerable.Cast requires each element to be a boxed Guid or null; any other element
            // type throws InvalidCastException when ToArray enumerates the sequence.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, pTran);
        }

        /// <summary>
        /// 根据主键数组，执行删除多个实体
        /// </summary>
        void ICRUDable<MS01_PersonInfo>.Delete(object[] pIDs)
        {
            // The same conversion as above, run without a transaction.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, null);
        }


        #endregion

        #region - IQueryable<MS01_PersonInfo> -


        public MS01_PersonInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();
            // The base filter hides deleted rows and other schools before the generated WHERE and
            // ORDER BY fragments from SQLUtil are appended to the statement.
            strSql.AppendFormat("select * from [MS01_Person] where [IsDelete]=0 and [SchoolID]='{0}' ",this.CurrentUserInfo.SchoolID);
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));


            // An empty match returns an empty array.
            List<MS01_PersonInfo> resultList = new List<MS01_PersonInfo>();

            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    MS01_PersonInfo instance;
                    DAL.MS01_PersonDAO.Load(reader, out instance);
                    resultList.Add(instance);
                }
            }

            return resultList.ToArray();
            
        }


        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<MS01_PersonInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder sbForEntities = new StringBuilder();
            StringBuilder sbForCount = new StringBuilder();
            StringBuilder sbOrderBy = new StringBuilder();
            // The entity query and the count query share the same base filter and receive the same
            // conditions below. This keeps RowCount consistent with the set being paged.
            sbForEntities.AppendFormat("from [MS01_Person]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
            sbForCount.AppendFormat("select count(1) from [MS01_Person]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
            
            

            // A null condition array adds nothing, so the page covers all live rows of the school.
            if (pWhereConditions != null)
            {
                foreach (DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition condition in pWhereConditions)
                {
                    // Each condition's expression is joined with AND to both queries, so all
                    // conditions must hold.
                    sbForEntities.AppendFormat(" and {0}", condition.GetExpression());
                    sbForCount.AppendFormat(" and {0}", condition.GetExpression());
                }
            }

            // row_number() needs an ORDER BY inside OVER, so without caller ordering the rows are
            // numbered by TID descending.
            if (pOrderBys == null || pOrderBys.Length == 0)
            {
                
                sbOrderBy.Append("order by [TID] desc");
            }
            else
            {
                sbOrderBy.Append("order by ");
                foreach (DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy orderBy in pOrderBys)
                {
                    // Field names are bracketed after EscapeIdentifier doubles any closing
                    // bracket. Any direction other than Asc is emitted as desc.
                    sbOrderBy.AppendFormat("[{0}] {1},", EscapeIdentifier(orderBy.FieldName), orderBy.Direction==Infrastructure.Utility.DataAccess.Query.OrderByDirections.Asc?"asc":"desc");
                }
                // Removes the comma after the last ORDER BY term, in the same way as in
                // UpdateNotNull.
                sbOrderBy.Remove(sbOrderBy.Length - 1, 1);
            }

            // The builder began with "from ...", so prefixing it turns it into a subquery that
            // numbers every filtered row as ___rn. The extra ___rn column is ignored by Load.
            sbForEntities.Insert(0, "select * from (select row_number() over(" + sbOrderBy + ") as ___rn,* ");
            // The page index is zero-based. With pPageSize 10 and pCurrentPageIndex 2, the bounds
            // are ___rn > 20 and ___rn <= 30, which returns rows 21 to 30 in numbering order.
            sbForEntities.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<MS01_PersonInfo> pagedResult = new DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<MS01_PersonInfo>();


            List<MS01_PersonInfo> resultList = new List<MS01_PersonInfo>();

            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sbForEntities.ToString()))
            {
                while (reader.Read())
                {
                    MS01_PersonInfo instance;
                    DAL.MS01_PersonDAO.Load(reader, out instance);
                    resultList.Add(instance);
                }
            }

            pagedResult.Entities = resultList.ToArray();

            // The total count comes from a separate round trip run after the page has been read.
            int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(sbForCount.ToString()));
            pagedResult.RowCount = rowCount;
            int remainder=0;
            // Ceiling division: 25 rows at page size 10 gives quotient 2 and remainder 5, so
            // PageCount becomes 3. Math.DivRem throws DivideByZeroException when pPageSize is 0,
            // after the page query has already run.
            pagedResult.PageCount=Math.DivRem(rowCount, pPageSize,out remainder) ;
            if(remainder>0){
                pagedResult.PageCount++;
            }

            return pagedResult;
            

        }


        /// <summary>
        /// Doubling "]" keeps the name inside its brackets; for example, "a]b" is emitted as
        /// "[a]]b]". Null passes through as null.
        /// </summary>
        private static string EscapeIdentifier(string pName)
        {
            return pName == null ? null : pName.Replace("]", "]]");
        }

        /// <summary>
        /// 使用实体的非null属性值作为条件进行相等匹配查询
        /// </summary>
        public MS01_PersonInfo[] QueryByEntity(DALMERO.Entity.MS01_PersonInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {
            // The entity's non-null properties become equality conditions for Query, which adds
            // the school and IsDelete filters on its own.
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            return this.Query(conditions, pOrderBys);
        }

        /// <summary>
        /// 使用实体的非null属性值作为条件进行相等匹配查询,并分页
        /// </summary>
        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<MS01_PersonInfo> PagedQueryByEntity(DALMERO.Entity.MS01_PersonInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // The same entity-to-condition conversion as above, feeding the paged query.
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(conditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }


        /// <summary>
        /// 根据提供的实体部分属性，返回需要构建的查询条件
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(DALMERO.Entity.MS01_PersonInfo pQueryEntity)
        {
            // Only properties that are set become conditions. SchoolID and IsDelete are never
            // included, because the query methods apply those filters themselves. A null
            // pQueryEntity throws NullReferenceException on the first property access.
            List<EqualsCondition> whereConditions = new List<EqualsCondition>();
            if(pQueryEntity.TID!=null)
            {
                whereConditions.Add(new EqualsCondition(){ FieldName="TID", Value=pQueryEntity.TID});

            }
	        if(pQueryEntity.CreateDateTime!=null)
            {
                whereConditions.Add(new EqualsCondition(){ FieldName="CreateDateTime", Value=pQueryEntity.CreateDateTime});

            }
	        if(pQueryEntity.CreatePersonID!=null)
            {
                whereConditions.Add(new EqualsCondition(){ FieldName="CreatePersonID", Value=pQueryEntity.CreatePersonID});

            }
	        if(pQueryEntity.LastUpdateDateTime!=null)
            {
                whereConditions.Add(new EqualsCondition(){ FieldName="LastUpdateDateTime", Value=pQueryEntity.LastUpdateDateTime});

            }
	        if(pQueryEntity.LastUpdatePersonID!=null)
            {
                whereConditions.Add(new EqualsCondition(){ FieldName="LastUpdatePersonID", Value=pQueryEntity.LastUpdatePersonID});

            }
	        if(pQueryEntity.UserName!=null)
            {
                whereConditions.Add(new EqualsCondition(){ FieldName="UserName", Value=pQueryEntity.UserName});

            }
	        if(pQueryEntity.Password!=null)
            {
                whereConditions.Add(new EqualsCondition(){ FieldName="Password", Value=pQueryEntity.Password});

            }
	        if(pQueryEntity.PersonName!=null)
            {
                whereConditions.Add(new EqualsCondition(){ FieldName="PersonName", Value=pQueryEntity.PersonName});

            }
	        if(pQueryEntity.TelNo!=null)
            {
                whereConditions.Add(new EqualsCondition(){ FieldName="TelNo", Value=pQueryEntity.TelNo});

            }
	        if(pQueryEntity.PhotoID!=null)
            {
                whereConditions.Add(new EqualsCondition(){ FieldName="PhotoID", Value=pQueryEntity.PhotoID});

            }
	        if(pQueryEntity.Remark!=null)
            {
                whereConditions.Add(new EqualsCondition(){ FieldName="Remark", Value=pQueryEntity.Remark});

            }

            // An entity with every property null yields an empty array, which adds no conditions
            // in PagedQuery.
            return whereConditions.ToArray();

        }


        #endregion

        #region - 加载实体 -

        public static void Load(System.Data.IDataReader pReader, out MS01_PersonInfo pInstance)
        {
            // A fresh entity is created for each row and given a new PersistenceHandle on which
            // Load is called before the columns are copied.
            pInstance = new MS01_PersonInfo();
            pInstance.PersistenceHandle = new Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();
            // Each column is read by name, so the result set must contain every column listed
            // here. The select * queries above satisfy this. A column holding DBNull leaves its
            // property at the value the new entity already had.
            if (pReader["TID"]!=System.DBNull.Value)
            {
                // The casts require matching database types: uniqueidentifier for TID, datetime
                // for the date columns, int for IsDelete and character types for the rest. Any
                // other type throws InvalidCastException.
                pInstance.TID=(System.Guid?)pReader["TID"];
            }
	        if (pReader["SchoolID"] != System.DBNull.Value)
            {
                pInstance.SchoolID=(string)pReader["SchoolID"];
            }
	        if (pReader["CreateDateTime"] != System.DBNull.Value)
            {
                pInstance.CreateDateTime=(System.DateTime?)pReader["CreateDateTime"];
            }
	        if (pReader["CreatePersonID"] != System.DBNull.Value)
            {
                pInstance.CreatePersonID=(string)pReader["CreatePersonID"];
            }
	        if (pReader["LastUpdateDateTime"] != System.DBNull.Value)
            {
                pInstance.LastUpdateDateTime=(System.DateTime?)pReader["LastUpdateDateTime"];
            }
	        if (pReader["LastUpdatePersonID"] != System.DBNull.Value)
            {
                pInstance.LastUpdatePersonID=(string)pReader["LastUpdatePersonID"];
            }
	        if (pReader["IsDelete"] != System.DBNull.Value)
            {
                // A boxed int from an int column unboxes to int?. This flag is what the reads
                // above compare against 0.
                pInstance.IsDelete=(int?)pReader["IsDelete"];
            }
	        if (pReader["UserName"] != System.DBNull.Value)
            {
                pInstance.UserName=(string)pReader["UserName"];
            }
	        if (pReader["Password"] != System.DBNull.Value)
            {
                pInstance.Password=(string)pReader["Password"];
            }
	        if (pReader["PersonName"] != System.DBNull.Value)
            {
                pInstance.PersonName=(string)pReader["PersonName"];
            }
	        if (pReader["TelNo"] != System.DBNull.Value)
            {
                pInstance.TelNo=(string)pReader["TelNo"];
            }
	        if (pReader["PhotoID"] != System.DBNull.Value)
            {
                pInstance.PhotoID=(string)pReader["PhotoID"];
            }
	        if (pReader["Remark"] != System.DBNull.Value)
            {
                pInstance.Remark=(string)pReader["Remark"];
            }
        }
        #endregion
    }
}
