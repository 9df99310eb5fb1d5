/*
 * Provides the data access for the MS73_ExamPaper_Edition table and maps its rows to
 * MS73_ExamPaper_EditionInfo objects. Reads, updates and deletes are confined to the current
 * user's SchoolID, which is taken from CurrentUserInfo. Deletes are soft: they set IsDelete to 1
 * and stamp the update time. Every read path turns rows into entities through the static Load
 * method. Query, PagedQuery and the by-entity variants build their filters from IWhereCondition
 * objects. The Edition methods at the end work on rows by ECode instead of TID. Every write takes
 * an optional transaction and otherwise runs on its own connection.
 */
namespace DALMERO.DAL
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Data.SqlClient;
    using System.Data;
    using System.Security.Cryptography;

    using DALMERO.DAL.Base;
    using DALMERO.Entity;
    using DALMERO.Infrastructure.Utility.DataAccess;
    using DALMERO.Infrastructure.Utility.DataAccess.Query;
    using DALMERO.Infrastructure.Utility.Entity;

	using DALMERO.Utility;
    using System.Data.Common;
    
    /// <summary>
    /// Implements ICRUDable and IQueryable for the edition entity. The explicit interface members
    /// below take object-typed IDs and unbox them to Guid? before handing off to the typed
    /// overloads.
    /// </summary>
    public class MS73_ExamPaper_EditionDAO : BaseWSDAO, ICRUDable<MS73_ExamPaper_EditionInfo>, Infrastructure.Utility.DataAccess.IQueryable<MS73_ExamPaper_EditionInfo>
    {
        /// <summary>
        /// The user info goes only to the base class. Later methods read SchoolID and PersonID from
        /// CurrentUserInfo, so a DAO is tied to one user context for its whole lifetime.
        /// </summary>
        public MS73_ExamPaper_EditionDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

	      public void Create(MS73_ExamPaper_EditionInfo pEntity)
        {
            Create(pEntity, null);
        }

        /// <summary>
        /// Inserts all 14 columns. The TID value comes straight from the entity and is not
        /// generated here, so the caller must set it first. A null TID reaches the parameter as
        /// null.
        /// </summary>
        public void Create(MS73_ExamPaper_EditionInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // These assignments change the caller's object. After the call, the entity holds the
            // school, the audit stamps and IsDelete = 0 that were written to the row.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            
            // The timestamps come from the application server's clock. The Delete methods use
            // getdate() instead, which takes the database server's time.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;
            StringBuilder cmdText = new StringBuilder();
            cmdText.Append("insert into [MS73_ExamPaper_Edition](");
			cmdText.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ECode],[EName],[ParentID],[Language],[Remark],[lvl],[ImgUrl])");
			cmdText.Append(" values (");
			cmdText.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ECode,@EName,@ParentID,@Language,@Remark,@lvl,@ImgUrl);");
            
            // Each parameter's type and size must stay in the same array order as the value
            // assignments below, which index by position. For example, index 12 is @lvl (Int) and
            // index 13 is @ImgUrl.
            SqlParameter[] parameters = 
            { 
                         new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
                                     new SqlParameter("@SchoolID", SqlDbType.VarChar, 50),
                                     new SqlParameter("@CreateDateTime", SqlDbType.DateTime, 8),
                                     new SqlParameter("@CreatePersonID", SqlDbType.VarChar, 50),
                                     new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
                                     new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
                                     new SqlParameter("@IsDelete", SqlDbType.Int, 4),
                                     new SqlParameter("@ECode", SqlDbType.VarChar, 50),
                                     new SqlParameter("@EName", SqlDbType.VarChar, 50),
                                     new SqlParameter("@ParentID", SqlDbType.VarChar, 50),
                                     new SqlParameter("@Language", SqlDbType.VarChar, 50),
                                     new SqlParameter("@Remark", SqlDbType.VarChar, 500),
                                     new SqlParameter("@lvl", SqlDbType.Int, 4),
                                     new SqlParameter("@ImgUrl", SqlDbType.VarChar, 500)
            };
            
            parameters[0].Value = pEntity.TID;
                        parameters[1].Value = pEntity.SchoolID;
                        parameters[2].Value = pEntity.CreateDateTime;
                        parameters[3].Value = pEntity.CreatePersonID;
                        parameters[4].Value = pEntity.LastUpdateDateTime;
                        parameters[5].Value = pEntity.LastUpdatePersonID;
                        parameters[6].Value = pEntity.IsDelete;
                        parameters[7].Value = pEntity.ECode;
                        parameters[8].Value = pEntity.EName;
                        parameters[9].Value = pEntity.ParentID;
                        parameters[10].Value = pEntity.Language;
                        parameters[11].Value = pEntity.Remark;
                        parameters[12].Value = pEntity.lvl;
                        parameters[13].Value = pEntity.ImgUrl;
            // Casting to SqlTransaction means only a SqlClient transaction works here. Any other
            // IDbTransaction implementation throws InvalidCastException. The same choice between
            // transaction and no transaction repeats in every write method below.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, cmdText.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), parameters);
            }
        }

        /// <summary>
        /// Returns null for a null id and also when no row matches. A row in another school or a
        /// soft-deleted row counts as no match.
        /// </summary>
        public MS73_ExamPaper_EditionInfo GetByID(Guid? pID)
        {
            if (pID ==null)
            {
                return null;
            }
            var strID = pID.ToString();
            StringBuilder cmdText = new StringBuilder();
            // The Guid's string form and the school are inlined into the text as quoted literals.
            // Because of this, the call uses the reader overload without parameters.
            cmdText.AppendFormat("select * from [MS73_ExamPaper_Edition] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",strID, CurrentUserInfo.SchoolID);
            
            MS73_ExamPaper_EditionInfo returnInstance = null;
            // The reader is disposed by the using block even though the loop breaks after the
            // first row. The net effect is to read at most one row.
            using (var dr = SQLHelper.ExecuteReader(cmdText.ToString()))
            {
                while (dr.Read())
                {
                    Load(dr, out returnInstance);
                    break;
                }
            }
            return returnInstance;
        }

        /// <summary>
        /// Unboxing to Guid? accepts a boxed Guid or null. Null leads to a null result through the
        /// typed overload. Any other type throws InvalidCastException.
        /// </summary>
        MS73_ExamPaper_EditionInfo Infrastructure.Utility.DataAccess.ICRUDable<MS73_ExamPaper_EditionInfo>.GetByID(object pID)
        {
            Guid ? id = (Guid?)pID;
            return this.GetByID(id);
        }
        
        


        /// <summary>
        /// Always limited to the current school. The flag only decides whether rows with IsDelete =
        /// 1 are returned. The "1=1" branch adds no deletion filter.
        /// </summary>
        public MS73_ExamPaper_EditionInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder cmdText = new StringBuilder();
            if (pIncludeDeleted)
            {
                cmdText.AppendFormat("select * from [MS73_ExamPaper_Edition] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                cmdText.AppendFormat("select * from [MS73_ExamPaper_Edition] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
        
            List<MS73_ExamPaper_EditionInfo> entities = new List<MS73_ExamPaper_EditionInfo>();
            using (SqlDataReader dr = SQLHelper.ExecuteReader(cmdText.ToString()))
            {
                while (dr.Read())
                {
                    MS73_ExamPaper_EditionInfo entity;
                    Load(dr, out entity);
                    entities.Add(entity);
                }
            }
            return entities.ToArray();
        }

        public MS73_ExamPaper_EditionInfo[] GetAll()
        {
            return GetAll(false);
        }

        /// <summary>
        /// Overwrites all nine editable columns with the entity's current values, nulls included.
        /// TID, SchoolID and the creation fields are never changed. Use UpdateNotNull to write only
        /// the properties that are set.
        /// </summary>
        public void Update(MS73_ExamPaper_EditionInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // SchoolID is forced to the current school before it is used in the WHERE clause. As a
            // result, a TID that belongs to another school updates zero rows.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            StringBuilder cmdText = new StringBuilder();
            cmdText.Append("update [MS73_ExamPaper_Edition] set ");
			cmdText.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ECode]=@ECode,[EName]=@EName,[ParentID]=@ParentID,[Language]=@Language,[Remark]=@Remark,[lvl]=@lvl,[ImgUrl]=@ImgUrl");
            cmdText.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            
            // The parameters are named, and SqlClient binds them by name. Their order only has to
            // match the positional Value assignments below, not the order in the SQL.
            SqlParameter[] parameters = 
            { 
                                     new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
                                     new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
                                     new SqlParameter("@ECode", SqlDbType.VarChar, 50),
                                     new SqlParameter("@EName", SqlDbType.VarChar, 50),
                                     new SqlParameter("@ParentID", SqlDbType.VarChar, 50),
                                     new SqlParameter("@Language", SqlDbType.VarChar, 50),
                                     new SqlParameter("@Remark", SqlDbType.VarChar, 500),
                                     new SqlParameter("@lvl", SqlDbType.Int, 4),
                                     new SqlParameter("@ImgUrl", SqlDbType.VarChar, 500),
                                     new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
                                     new SqlParameter("@SchoolID", SqlDbType.VarChar, 50)
            };
            
                        parameters[0].Value = pEntity.LastUpdateDateTime;
                        parameters[1].Value = pEntity.LastUpdatePersonID;
                        parameters[2].Value = pEntity.ECode;
                        parameters[3].Value = pEntity.EName;
                        parameters[4].Value = pEntity.ParentID;
                        parameters[5].Value = pEntity.Language;
                        parameters[6].Value = pEntity.Remark;
                        parameters[7].Value = pEntity.lvl;
                        parameters[8].Value = pEntity.ImgUrl;
                        parameters[9].Value = pEntity.TID;
                        parameters[10].Value = pEntity.SchoolID;
            
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, cmdText.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), parameters);
            }
        }
        public void Update(MS73_ExamPaper_EditionInfo pEntity)
        {
            this.Update(pEntity, null);
        }


        public void UpdateNotNull(MS73_ExamPaper_EditionInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            
            // As in Update, SchoolID and the audit fields are assigned here first. Because
            // LastUpdateDateTime has just been set, its clause is included whenever the property
            // keeps that value.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;


            // Tracks whether at least one SET clause was appended. Without one, the statement
            // would read "set  where", which is not valid SQL.
            Boolean isAnyPropertyUpdate = false;
            List<SqlParameter> paraList = new List<SqlParameter>();
            StringBuilder cmdText = new StringBuilder();
            cmdText.Append("update [MS73_ExamPaper_Edition] set ");
            if (pEntity.LastUpdateDateTime != null)
            {
                cmdText.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter para_LastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                para_LastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
                paraList.Add(para_LastUpdateDateTime);
                isAnyPropertyUpdate = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                cmdText.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter para_LastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                para_LastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
                paraList.Add(para_LastUpdatePersonID);
                isAnyPropertyUpdate = true;
            }
            if (pEntity.ECode != null)
            {
                cmdText.Append("[ECode]=@ECode,");
                SqlParameter para_ECode = new SqlParameter("@ECode", SqlDbType.VarChar, 50);
                para_ECode.Value = pEntity.ECode;
                paraList.Add(para_ECode);
                isAnyPropertyUpdate = true;
            }
            if (pEntity.EName != null)
            {
                cmdText.Append("[EName]=@EName,");
                SqlParameter para_EName = new SqlParameter("@EName", SqlDbType.VarChar, 50);
                para_EName.Value = pEntity.EName;
                paraList.Add(para_EName);
                isAnyPropertyUpdate = true;
            }
            if (pEntity.ParentID != null)
            {
                cmdText.Append("[ParentID]=@ParentID,");
                SqlParameter para_ParentID = new SqlParameter("@ParentID", SqlDbType.VarChar, 50);
                para_ParentID.Value = pEntity.ParentID;
                paraList.Add(para_ParentID);
                isAnyPropertyUpdate = true;
            }
            if (pEntity.Language != null)
            {
                cmdText.Append("[Language]=@Language,");
                SqlParameter para_Language = new SqlParameter("@Language", SqlDbType.VarChar, 50);
                para_Language.Value = pEntity.Language;
                paraList.Add(para_Language);
                isAnyPropertyUpdate = true;
            }
            if (pEntity.Remark != null)
            {
                cmdText.Append("[Remark]=@Remark,");
                SqlParameter para_Remark = new SqlParameter("@Remark", SqlDbType.VarChar, 500);
                para_Remark.Value = pEntity.Remark;
                paraList.Add(para_Remark);
                isAnyPropertyUpdate = true;
            }
            if (pEntity.lvl != null)
            {
                cmdText.Append("[lvl]=@lvl,");
                SqlParameter para_lvl = new SqlParameter("@lvl", SqlDbType.Int, 4);
                para_lvl.Value = pEntity.lvl;
                paraList.Add(para_lvl);
                isAnyPropertyUpdate = true;
            }
            if (pEntity.ImgUrl != null)
            {
                cmdText.Append("[ImgUrl]=@ImgUrl,");
                SqlParameter para_ImgUrl = new SqlParameter("@ImgUrl", SqlDbType.VarChar, 500);
                para_ImgUrl.Value = pEntity.ImgUrl;
                paraList.Add(para_ImgUrl);
                isAnyPropertyUpdate = true;
            }
            // Nothing to write. The method returns without touching the database.
            if (isAnyPropertyUpdate == false)
            {
                return;
            }
            // Drops the trailing comma left by the last appended clause. For example, "set
            // [ECode]=@ECode,[lvl]=@lvl," becomes "set [ECode]=@ECode,[lvl]=@lvl".
            cmdText.Remove(cmdText.Length - 1, 1);
            cmdText.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The school here comes from CurrentUserInfo directly, falling back to an empty
            // string. It does not come from pEntity, although the two were made equal above.
            SqlParameter para_SchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            para_SchoolID.Value = (object)CurrentUserInfo.SchoolID ?? string.Empty;
            paraList.Add(para_SchoolID);
            SqlParameter para_TID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            para_TID.Value = pEntity.TID;
            paraList.Add(para_TID);
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, cmdText.ToString(), paraList.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), paraList.ToArray());
            }
        }

        public void UpdateNotNull(MS73_ExamPaper_EditionInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
        }

        public void Delete(MS73_ExamPaper_EditionInfo pEntity)
        {
            Delete(pEntity, null);
        }
        /// <summary>
        /// Throws on a null entity or a null TID. The TID overload, by contrast, silently returns
        /// on null.
        /// </summary>
        public void Delete(MS73_ExamPaper_EditionInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            Delete(pEntity.TID, pTran);
        }



        /// <summary>
        /// Soft delete: the row stays in the table with IsDelete = 1 and a refreshed update stamp.
        /// GetByID, GetAll() and Query then stop returning it. A null id does nothing.
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            if(pID==null)
            {
                return;
            }
            StringBuilder cmdText = new StringBuilder();
            cmdText.AppendFormat("update [MS73_ExamPaper_Edition] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // LastUpdatePersonID is typed NVarChar here, while Create and Update use VarChar. The
            // school parameter limits the delete to rows of the current school.
            SqlParameter[] parameters = 
            { 
                new SqlParameter { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID },
                new SqlParameter { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID },
                new SqlParameter { ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size=16,Value = pID }
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, cmdText.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), parameters);
            }
        }

        /// <summary>
        /// Unboxes the object id to Guid? and delegates to the typed soft delete. A non-Guid id
        /// throws InvalidCastException.
        /// </summary>
        void Infrastructure.Utility.DataAccess.ICRUDable<MS73_ExamPaper_EditionInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? temp = (Guid?)pID;
            this.Delete(temp, pTran);
        }

        /// <summary>
        /// Collects the TIDs and issues one batched soft delete. A null array element throws
        /// ArgumentNullException before any SQL runs. Null TIDs are passed through unchanged.
        /// </summary>
        public void Delete(MS73_ExamPaper_EditionInfo[] pEntities, IDbTransaction pTran)
        {
            Guid? [] ids =new Guid? [pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            this.Delete(ids, pTran);
        }

        public void Delete(MS73_ExamPaper_EditionInfo[] pEntities)
        {
            Delete(pEntities, null);
        }

        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }

        /// <summary>
        /// Soft-deletes every listed TID in a single UPDATE. A null or empty array returns
        /// immediately, which keeps the IN list from ever being empty.
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            // Builds the quoted IN list. For example, two ids give "'a','b',", and the Substring
            // below removes the final comma. A null element becomes '' because a Nullable without
            // a value formats as an empty string.
            StringBuilder idsBuilder = new StringBuilder();
            foreach (var id in pIDs)
            {
                idsBuilder.AppendFormat("'{0}',", id.ToString());
            }

            StringBuilder cmdText = new StringBuilder();
            // The ids are inlined as literals. Only the person and the school are passed as
            // parameters.
            cmdText.Append(@"update [MS73_ExamPaper_Edition] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1" + 
    "  where [TID] in (" + idsBuilder.ToString().Substring(0, idsBuilder.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
    
            SqlParameter[] parameters = 
            {
                                     new SqlParameter { ParameterName = "@LastUpdatePersonID", SqlDbType =   SqlDbType.NVarChar, Size = 50 , Value = CurrentUserInfo.PersonID},
                                     new SqlParameter { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size =   50, Value = CurrentUserInfo.SchoolID }
            };
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, cmdText.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), parameters);
            }
        }

        /// <summary>
        /// Cast&lt;Guid?&gt; requires every element to be a boxed Guid or null. Any other element
        /// throws InvalidCastException during ToArray, before the delete runs.
        /// </summary>
        void Infrastructure.Utility.DataAccess.ICRUDable<MS73_ExamPaper_EditionInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {

            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, pTran);
        }

        void Infrastructure.Utility.DataAccess.ICRUDable<MS73_ExamPaper_EditionInfo>.Delete(object[] pIDs)
        {
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, null);
        }


        /// <summary>
        /// Returns every non-deleted row of the current school that satisfies the conditions,
        /// ordered as requested. The text from SQLUtil is appended directly after the fixed filter,
        /// so it has to begin with its own connector.
        /// </summary>
        public MS73_ExamPaper_EditionInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {   
            StringBuilder cmdText = new StringBuilder();
            cmdText.AppendFormat("select * from [MS73_ExamPaper_Edition] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            cmdText.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            cmdText.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<MS73_ExamPaper_EditionInfo> entities = new List<MS73_ExamPaper_EditionInfo>();
            using (SqlDataReader dr = SQLHelper.ExecuteReader(cmdText.ToString()))
            {
                while (dr.Read())
                {
                    MS73_ExamPaper_EditionInfo entity;
                    Load(dr, out entity);
                    entities.Add(entity);
                }
            }
            return entities.ToArray();
        }

        /// <summary>
        /// Runs two statements: one for the requested page and one for the total matching count.
        /// pCurrentPageIndex is zero-based. Both statements receive the same WHERE text, so the
        /// count matches the filter used for the rows.
        /// </summary>
        public PagedQueryResult<MS73_ExamPaper_EditionInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder cmdQueryData = new StringBuilder();
            StringBuilder cmdQueryRowCount = new StringBuilder();
            cmdQueryData.AppendFormat("select * from [MS73_ExamPaper_Edition]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
            cmdQueryRowCount.AppendFormat("select count(1) from [MS73_ExamPaper_Edition]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            // Each condition is ANDed onto both queries in turn. A null or empty array leaves only
            // the school and IsDelete filters.
            if (pWhereConditions != null)
            {
                foreach (var item in pWhereConditions)
                {
                    cmdQueryData.AppendFormat(" and {0}", item.GetExpression());
                    cmdQueryRowCount.AppendFormat(" and {0}", item.GetExpression());
                }
            }
            StringBuilder cmdOrderBy = new StringBuilder();
            if (pOrderBys != null && pOrderBys.Length != 0)
            {
               foreach (OrderBy orderBy in pOrderBys)
               {
                 // Field names are bracketed, with any ']' doubled so the name stays a single
                 // identifier. Ascending gives "asc", and any other direction gives "desc". A null
                 // field name becomes [].
                 cmdOrderBy.AppendFormat("[{0}] {1},", (orderBy.FieldName ?? string.Empty).Replace("]", "]]"), orderBy.Direction == OrderByDirections.Ascending ? "asc" : "desc");
               }
               cmdOrderBy.Remove(cmdOrderBy.Length - 1, 1);
            }
            else
            {
                // row_number() requires an ORDER BY, so TID descending is used when none is given.
                cmdOrderBy.Append("[TID] desc");
            }

            // Wraps the filtered select in a numbered derived table. The extra ___rn column is
            // ignored by Load, which reads columns by name.
            cmdQueryData.Insert(0, "select * from (select row_number() over(order by " + cmdOrderBy.ToString() + ") as ___rn,* from (");
            // Selects rows numbered (size*index, size*(index+1)]. For example, size 10 and index 2
            // give ___rn 21 through 30.
            cmdQueryData.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex+1));
            
            PagedQueryResult<MS73_ExamPaper_EditionInfo> returnValue = new
             PagedQueryResult<MS73_ExamPaper_EditionInfo>();
            List<MS73_ExamPaper_EditionInfo> entities = new List<MS73_ExamPaper_EditionInfo>();

            
            using (SqlDataReader dr = SQLHelper.ExecuteReader(cmdQueryData.ToString()))
            {
                while (dr.Read())
                {
                    MS73_ExamPaper_EditionInfo entity;
                    Load(dr, out entity);
                    entities.Add(entity);
                }
            }
            returnValue.Entities = entities.ToArray();

            // The count runs as a separate call after the page has been read. It is not in the
            // same transaction as the page query.
            Int32 rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(cmdQueryRowCount.ToString()));
            returnValue.RowCount = rowCount;
            Int32 remainder;
            // Rounds up. For example, 25 rows with size 10 gives 2 remainder 5, which becomes 3
            // pages, and 0 rows give 0 pages. A page size of 0 throws DivideByZeroException here,
            // after both queries have already run.
            returnValue.PageCount = (Int32)Math.DivRem(rowCount, pPageSize,out remainder);
            if (remainder>0)
            {
                returnValue.PageCount++;
            }
            return returnValue;
        }

        /// <summary>
        /// Turns the example entity's non-null properties into equality conditions and runs a
        /// normal Query with them.
        /// </summary>
        public MS73_ExamPaper_EditionInfo[] QueryByEntity(MS73_ExamPaper_EditionInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            IWhereCondition[] whereCondtions = GetWhereConditionByEntity(pQueryEntity);
            return Query(whereCondtions, pOrderBys);
        }

        public PagedQueryResult<MS73_ExamPaper_EditionInfo> PagedQueryByEntity(MS73_ExamPaper_EditionInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] whereCondtions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(whereCondtions, pOrderBys, pPageSize, pCurrentPageIndex);
        }


        /// <summary>
        /// Adds one EqualsCondition for each non-null property, and PagedQuery ANDs them together.
        /// SchoolID and IsDelete are left out because the query methods always add those filters.
        /// An entity with nothing set yields an empty array, and a null entity throws
        /// NullReferenceException.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS73_ExamPaper_EditionInfo pQueryEntity)
        {
            List<EqualsCondition> conditions = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                conditions.Add(new EqualsCondition { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                conditions.Add(new EqualsCondition { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                conditions.Add(new EqualsCondition { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                conditions.Add(new EqualsCondition { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                conditions.Add(new EqualsCondition { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.ECode != null)
            {
                conditions.Add(new EqualsCondition { FieldName = "ECode", Value = pQueryEntity.ECode });
            }
            if (pQueryEntity.EName != null)
            {
                conditions.Add(new EqualsCondition { FieldName = "EName", Value = pQueryEntity.EName });
            }
            if (pQueryEntity.ParentID != null)
            {
                conditions.Add(new EqualsCondition { FieldName = "ParentID", Value = pQueryEntity.ParentID });
            }
            if (pQueryEntity.Language != null)
            {
                conditions.Add(new EqualsCondition { FieldName = "Language", Value = pQueryEntity.Language });
            }
            if (pQueryEntity.Remark != null)
            {
                conditions.Add(new EqualsCondition { FieldName = "Remark", Value = pQueryEntity.Remark });
            }
            if (pQueryEntity.lvl != null)
            {
                conditions.Add(new EqualsCondition { FieldName = "lvl", Value = pQueryEntity.lvl });
            }
            if (pQueryEntity.ImgUrl != null)
            {
                conditions.Add(new EqualsCondition { FieldName = "ImgUrl", Value = pQueryEntity.ImgUrl });
            }
            return conditions.ToArray();
        }

        /// <summary>
        /// Creates a fresh entity, attaches a new PersistenceHandle and calls its Load before any
        /// field is filled. The reader must expose all 14 named columns, or the name lookup throws.
        /// A DBNull column leaves its property at the default value.
        /// </summary>
        public static void Load(IDataReader pReader, out MS73_ExamPaper_EditionInfo pInstance)
        {
            pInstance = new MS73_ExamPaper_EditionInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
            if (pReader["TID"] != DBNull.Value)
            {
                pInstance.TID = (Guid?)pReader["TID"];
            }
            if (pReader["SchoolID"] != DBNull.Value)
            {
                pInstance.SchoolID = (String)pReader["SchoolID"];
            }
            if (pReader["CreateDateTime"] != DBNull.Value)
            {
                pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            }
            if (pReader["CreatePersonID"] != DBNull.Value)
            {
                pInstance.CreatePersonID = (String)pReader["CreatePersonID"];
            }
            if (pReader["LastUpdateDateTime"] != DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            }
            if (pReader["LastUpdatePersonID"] != DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (String)pReader["LastUpdatePersonID"];
            }
            if (pReader["IsDelete"] != DBNull.Value)
            {
                pInstance.IsDelete = (Int32?)pReader["IsDelete"];
            }
            if (pReader["ECode"] != DBNull.Value)
            {
                pInstance.ECode = (String)pReader["ECode"];
            }
            if (pReader["EName"] != DBNull.Value)
            {
                pInstance.EName = (String)pReader["EName"];
            }
            if (pReader["ParentID"] != DBNull.Value)
            {
                pInstance.ParentID = (String)pReader["ParentID"];
            }
            if (pReader["Language"] != DBNull.Value)
            {
                pInstance.Language = (String)pReader["Language"];
            }
            if (pReader["Remark"] != DBNull.Value)
            {
                pInstance.Remark = (String)pReader["Remark"];
            }
            if (pReader["lvl"] != DBNull.Value)
            {
                pInstance.lvl = (Int32?)pReader["lvl"];
            }
            if (pReader["ImgUrl"] != DBNull.Value)
            {
                pInstance.ImgUrl = (String)pReader["ImgUrl"];
            }
        }

        /// <summary>
        ///  添加版本
        /// </summary>
        public void AddEdition(string EName, string ParentCode, int Level, string ImgUrl, IDbTransaction pTran)
        {
            // An empty or null ParentCode is stored as SQL NULL rather than as an empty string.
            object parentID = DBNull.Value;
            if (!string.IsNullOrEmpty(ParentCode))
            {
                parentID = ParentCode;
            }
            StringBuilder cmdText = new StringBuilder();
            // Computes the next code from the largest ECode among non-deleted rows, using string
            // comparison on MAX. The last three characters plus one are padded to three digits
            // behind 'E'. An empty table gives E001, E009 gives E010, and E099 gives E100. The
            // INSERT has no column list, so its values must follow the table's column order, the
            // same 14 columns that Create names. The audit person is the literal 'sync', the
            // Language is 'CN' and the Remark is NULL.
            cmdText.Append(@" 
                declare @Code varchar(50)=''
                select @Code=(case when Code<10 then 'E00'+CONVERT(varchar(10),Code)
	                when Code>=100 then  'E'+CONVERT(varchar(10),Code)
	                else  'E0'+CONVERT(varchar(10),Code) end)
                from (
	                select case when Code is null then 1
		                else Convert(int,RIGHT(Code,3))+1 end as Code
	                from (
		                select MAX(ECode) as Code from MS73_ExamPaper_Edition where IsDelete=0
	                ) as t
                ) as t
 
                insert into MS73_ExamPaper_Edition
                select newid(),@SchoolID,getdate(),'sync',getdate(),'sync',0
                ,@Code,@EName,@ParentID,'CN',null,@Level,@ImgUrl
            ");
            // Null EName, ImgUrl or school values are stored as empty strings, while a missing
            // parent is stored as NULL.
            SqlParameter[] param ={ 
                new SqlParameter { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = (object)CurrentUserInfo.SchoolID ?? string.Empty },
                new SqlParameter { ParameterName = "@EName", SqlDbType = SqlDbType.VarChar, Size = 50, Value = (object)EName ?? string.Empty },
                new SqlParameter { ParameterName = "@ParentID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = parentID },
                new SqlParameter { ParameterName = "@Level", SqlDbType = SqlDbType.Int, Size = 4, Value = Level },
                new SqlParameter { ParameterName = "@ImgUrl", SqlDbType = SqlDbType.VarChar, Size = 500, Value = (object)ImgUrl ?? string.Empty }
            };


            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, cmdText.ToString(), param);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), param);
            }
        }

        /// <summary>
        /// 修改版本
        /// </summary>
        public void ModifyEdition(string EName, string ECode, string ImgUrl, IDbTransaction pTran)
        {
            // A null or empty ECode does nothing. Otherwise, every row with that ECode is updated,
            // whatever its school or deletion state. LastUpdatePersonID is left unchanged.
            if (!string.IsNullOrEmpty(ECode))
            {
                StringBuilder cmdText = new StringBuilder();
                cmdText.Append(@"  
                update MS73_ExamPaper_Edition set EName=@EName,ImgUrl=@ImgUrl,LastUpdateDateTime=getdate() where ECode=@ECode 
            ");
                SqlParameter[] param ={ 
                new SqlParameter { ParameterName = "@EName", SqlDbType = SqlDbType.VarChar, Size = 50, Value = (object)EName ?? string.Empty },
                new SqlParameter { ParameterName = "@ImgUrl", SqlDbType = SqlDbType.VarChar, Size = 500, Value = (object)ImgUrl ?? string.Empty },
                new SqlParameter { ParameterName = "@ECode", SqlDbType = SqlDbType.VarChar, Size = 50, Value = ECode }
            };


                if (pTran != null)
                {
                    SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, cmdText.ToString(), param);
                }
                else
                {
                    SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), param);
                }
            }
        }

        /// <summary>
        /// 删除版本
        /// </summary>
        public void DeleteEdition(string ECode, IDbTransaction pTran)
        {
            // Soft-deletes by ECode alone. Every row carrying the code gets IsDelete = 1, with no
            // school filter, and LastUpdatePersonID is left unchanged.
            if (string.IsNullOrEmpty(ECode))
            {
                return;
            }
            StringBuilder cmdText = new StringBuilder();
            cmdText.Append(@"  
                update MS73_ExamPaper_Edition set IsDelete=1,LastUpdateDateTime=GETDATE() where ECode=@ECode
               
            ");
            SqlParameter[] param ={ 
                new SqlParameter { ParameterName = "@ECode", SqlDbType = SqlDbType.VarChar, Size = 50, Value = ECode }
            };


            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, cmdText.ToString(), param);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, cmdText.ToString(), param);
            }
        }

    }
}
