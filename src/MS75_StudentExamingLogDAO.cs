/*
 * Maps rows of the MS75_StudentExamingLog table to MS75_StudentExamingLogInfo objects and back,
 * scoping every read, update and delete to the school of the user passed to the constructor.
 * Writes go through parameterized SQL built in StringBuilders and run via SQLHelper, either on the
 * caller's transaction or standalone when none is given. Reads build SELECT text, stream rows
 * through a SqlDataReader, and turn each row into an entity with the static Load method. Deletes
 * are soft: they set IsDelete to 1 and refresh the last-update columns, and the readers (except
 * GetAll(true)) filter IsDelete=0. Query-by-example turns an entity's non-null properties into
 * equality conditions and feeds them to Query or PagedQuery.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;
namespace DALMERO.DAL
{
    /// <summary>
    /// 数据访问类:MS75_StudentExamingLogDAO
    /// </summary>
    public class MS75_StudentExamingLogDAO : BaseWSDAO, ICRUDable<MS75_StudentExamingLogInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS75_StudentExamingLogInfo>
    {
        #region 构造函数
        /// <summary>
        /// The user info is handed to the base class, and its SchoolID and PersonID, read back as
        /// CurrentUserInfo, are what every method below uses to stamp audit columns and restrict
        /// rows to one school.
        /// </summary>
        public MS75_StudentExamingLogDAO(WSUserInfo pUserInfo) : base(pUserInfo)
        { 
        }
        #endregion
        #region ICRUDable<MS75_StudentExamingLogInfo> Members
        /// <summary>
        /// Convenience overload that inserts outside any transaction by passing a null transaction
        /// to the full overload.
        /// </summary>
        public void Create(MS75_StudentExamingLogInfo pEntity)
        {
            Create(pEntity, null);
        }
        /// <summary>
        /// Inserts one row, overwriting the entity's school, audit and delete-flag properties
        /// first, so the caller's values for those fields are lost and the entity reflects what was
        /// written. TID is taken as-is from the entity and is not generated here. A null entity
        /// throws ArgumentNullException before any SQL runs.
        /// </summary>
        public void Create(MS75_StudentExamingLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // The same DateTime.Now call is made twice, so CreateDateTime and LastUpdateDateTime
            // can differ by a few ticks on a fresh row.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // IsDelete 0 marks a live row, which is what GetByID, Query and PagedQuery filter on.
            pEntity.IsDelete = 0;
            StringBuilder pCommandText = new StringBuilder();

            pCommandText.Append("insert into [MS75_StudentExamingLog](");
            pCommandText.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[StudentID],[HomeworkID],[SumTime],[CourseUnitName],[SubmitCode],[SeriesID],[CourseID],[TableRemark],[IsAddScore])");
            pCommandText.Append(" values (");
            pCommandText.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@StudentID,@HomeworkID,@SumTime,@CourseUnitName,@SubmitCode,@SeriesID,@CourseID,@TableRemark,@IsAddScore);");
            // The array order matters: the index assignments below rely on position, so adding a
            // column means inserting its parameter and shifting every later index together.
            SqlParameter[] pParms = new SqlParameter[] {
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
				new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete",SqlDbType.Int,4),
				new SqlParameter("@StudentID",SqlDbType.VarChar,50),
				new SqlParameter("@HomeworkID",SqlDbType.VarChar,50),
				new SqlParameter("@SumTime",SqlDbType.Int,4),
				new SqlParameter("@CourseUnitName",SqlDbType.VarChar,250),
				new SqlParameter("@SubmitCode",SqlDbType.VarChar,50),
				new SqlParameter("@SeriesID",SqlDbType.Int,4),
				new SqlParameter("@CourseID",SqlDbType.Int,4),
				new SqlParameter("@TableRemark",SqlDbType.VarChar,100),
				new SqlParameter("@IsAddScore",SqlDbType.Int,4)			};
            // Each value maps to the parameter at the same index, e.g. index 9 is @SumTime and
            // gets pEntity.SumTime.
            pParms[0].Value = pEntity.TID;
            pParms[1].Value = pEntity.SchoolID;
            pParms[2].Value = pEntity.CreateDateTime;
            pParms[3].Value = pEntity.CreatePersonID;
            pParms[4].Value = pEntity.LastUpdateDateTime;
            pParms[5].Value = pEntity.LastUpdatePersonID;
            pParms[6].Value = pEntity.IsDelete;
            pParms[7].Value = pEntity.StudentID;
            pParms[8].Value = pEntity.HomeworkID;
            pParms[9].Value = pEntity.SumTime;
            pParms[10].Value = pEntity.CourseUnitName;
            pParms[11].Value = pEntity.SubmitCode;
            pParms[12].Value = pEntity.SeriesID;
            pParms[13].Value = pEntity.CourseID;
            pParms[14].Value = pEntity.TableRemark;
            pParms[15].Value = pEntity.IsAddScore;
            // The transaction is cast to SqlTransaction, so an IDbTransaction from another
            // provider throws InvalidCastException here; with no transaction SQLHelper runs the
            // command on its own.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pCommandText.ToString(), pParms);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, pCommandText.ToString(), pParms);
            }
        }
        #region GetByID
        /// <summary>
        /// Returns the live row with this TID in the current school, or null when the ID is null or
        /// no row matches. The GUID and the escaped school ID are formatted into the SQL text
        /// rather than passed as parameters.
        /// </summary>
        public MS75_StudentExamingLogInfo GetByID(Guid? pID)
        {
            if(!pID.HasValue)
            {
                return null;
            }
            string id = pID.ToString();
            StringBuilder pCommandText = new StringBuilder();
            // IsDelete=0 means a soft-deleted row is reported as not found, just as a missing one
            // would be.
            pCommandText.AppendFormat("select * from [MS75_StudentExamingLog] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",id,EscapeSqlValue(CurrentUserInfo.SchoolID));
            MS75_StudentExamingLogInfo pEntity = null;
            using (SqlDataReader pReader = SQLHelper.ExecuteReader(pCommandText.ToString()))
            {
                // Only the first row is loaded; the break stops reading even if several rows
                // shared the TID.
                while (pReader.Read())
                {
                	Load(pReader,out pEntity);
                    break;
                }
            }
            // pEntity is still null here when the reader returned no rows.
            if (pEntity == null) return null;
            return pEntity;
        }
        /// <summary>
        /// Interface entry point: a boxed Guid or null unboxes to Guid?, while any other boxed type
        /// throws InvalidCastException before a query is made.
        /// </summary>
        MS75_StudentExamingLogInfo ICRUDable<MS75_StudentExamingLogInfo>.GetByID(object pID)
        {
            Guid? tmppID = (Guid?)pID;
            return GetByID(tmppID);
        }
        #endregion
        #region GetAll
        /// <summary>
        /// Returns every row of the current school as an array, empty when there are none;
        /// pIncludeDeleted true keeps soft-deleted rows by replacing the IsDelete filter with an
        /// always-true 1=1.
        /// </summary>
        public MS75_StudentExamingLogInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder pCommandText = new StringBuilder();
            if (pIncludeDeleted)
            {
                pCommandText.AppendFormat("select * from [MS75_StudentExamingLog] where 1=1  and SchoolID='{0}'",EscapeSqlValue(CurrentUserInfo.SchoolID));
            }
            else
            {
                pCommandText.AppendFormat("select * from [MS75_StudentExamingLog] where IsDelete=0  and SchoolID='{0}'",EscapeSqlValue(CurrentUserInfo.SchoolID));
            }
            List<MS75_StudentExamingLogInfo> pList = new List<MS75_StudentExamingLogInfo>();
            using (SqlDataReader pReader = SQLHelper.ExecuteReader(pCommandText.ToString()))
            {
                while (pReader.Read())
                {
                    MS75_StudentExamingLogInfo pEntity;
					Load(pReader,out pEntity);
                    pList.Add(pEntity);
                }
            }
            return pList.ToArray();
        }
        /// <summary>
        /// Default form that excludes soft-deleted rows.
        /// </summary>
        public MS75_StudentExamingLogInfo[] GetAll()
        {
            return GetAll(false);
        }
        #endregion
        #region Update
        /// <summary>
        /// Rewrites every business column from the entity, so a null property is sent as the new
        /// value rather than skipped; UpdateNotNull is the variant that leaves null properties
        /// untouched. Create-audit columns, SchoolID and IsDelete are not in the SET list and stay
        /// as they were.
        /// </summary>
        public void Update(MS75_StudentExamingLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // Forcing SchoolID to the current school before it feeds @SchoolID means the WHERE
            // clause can only match a row of that school; a TID from another school updates
            // nothing.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            StringBuilder pCommandText = new StringBuilder();
            pCommandText.Append("update [MS75_StudentExamingLog] set ");
            pCommandText.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[StudentID]=@StudentID,[HomeworkID]=@HomeworkID,[SumTime]=@SumTime,[CourseUnitName]=@CourseUnitName,[SubmitCode]=@SubmitCode,[SeriesID]=@SeriesID,[CourseID]=@CourseID,[TableRemark]=@TableRemark,[IsAddScore]=@IsAddScore");
            pCommandText.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // As in Create, the index assignments below depend on this order, with @TID and
            // @SchoolID last at indexes 11 and 12 for the WHERE clause.
            SqlParameter[] pParms = new SqlParameter[] {
						new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
						new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
						new SqlParameter("@StudentID",SqlDbType.VarChar,50),
						new SqlParameter("@HomeworkID",SqlDbType.VarChar,50),
						new SqlParameter("@SumTime",SqlDbType.Int,4),
						new SqlParameter("@CourseUnitName",SqlDbType.VarChar,250),
						new SqlParameter("@SubmitCode",SqlDbType.VarChar,50),
						new SqlParameter("@SeriesID",SqlDbType.Int,4),
						new SqlParameter("@CourseID",SqlDbType.Int,4),
						new SqlParameter("@TableRemark",SqlDbType.VarChar,100),
						new SqlParameter("@IsAddScore",SqlDbType.Int,4),			new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
						new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
			pParms[0].Value = pEntity.LastUpdateDateTime;
			pParms[1].Value = pEntity.LastUpdatePersonID;
			pParms[2].Value = pEntity.StudentID;
			pParms[3].Value = pEntity.HomeworkID;
			pParms[4].Value = pEntity.SumTime;
			pParms[5].Value = pEntity.CourseUnitName;
			pParms[6].Value = pEntity.SubmitCode;
			pParms[7].Value = pEntity.SeriesID;
			pParms[8].Value = pEntity.CourseID;
			pParms[9].Value = pEntity.TableRemark;
			pParms[10].Value = pEntity.IsAddScore;
			pParms[11].Value = pEntity.TID;
			pParms[12].Value = pEntity.SchoolID;
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pCommandText.ToString(), pParms);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, pCommandText.ToString(), pParms);
            }
        }
        /// <summary>
        /// Convenience overload that updates outside any transaction.
        /// </summary>
        public void Update(MS75_StudentExamingLogInfo pEntity)
        {
            Update(pEntity, null);
        }
        /// <summary>
        /// Partial update: only properties that are non-null go into the SET list, each with its
        /// own parameter, so a caller can change one column by filling only that property plus TID.
        /// Because LastUpdateDateTime and LastUpdatePersonID are stamped first, the last-update
        /// columns are written along with whatever else is set.
        /// </summary>
        public void UpdateNotNull(MS75_StudentExamingLogInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // Tracks whether any column was appended, so the method can skip executing a statement
            // with an empty SET list.
            bool isNeedUpdate = false;
            // Parameters are collected in the same order the SET fragments are appended, so names
            // and values stay paired without fixed indexes.
            List<SqlParameter> listSqlParameter = new List<SqlParameter>();
            StringBuilder pCommandText = new StringBuilder();
            pCommandText.Append("update [MS75_StudentExamingLog] set ");
            if(pEntity.LastUpdateDateTime != null)
            {
                pCommandText.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter p = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
                p.Value = pEntity.LastUpdateDateTime;
                listSqlParameter.Add(p);
                isNeedUpdate = true;
            }
            if(pEntity.LastUpdatePersonID != null)
            {
                pCommandText.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter p = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                p.Value = pEntity.LastUpdatePersonID;
                listSqlParameter.Add(p);
                isNeedUpdate = true;
            }
            if(pEntity.StudentID != null)
            {
                pCommandText.Append("[StudentID]=@StudentID,");
                SqlParameter p = new SqlParameter("@StudentID", SqlDbType.VarChar,50);
                p.Value = pEntity.StudentID;
                listSqlParameter.Add(p);
                isNeedUpdate = true;
            }
            if(pEntity.HomeworkID != null)
            {
                pCommandText.Append("[HomeworkID]=@HomeworkID,");
                SqlParameter p = new SqlParameter("@HomeworkID", SqlDbType.VarChar,50);
                p.Value = pEntity.HomeworkID;
                listSqlParameter.Add(p);
                isNeedUpdate = true;
            }
            if(pEntity.SumTime != null)
            {
                pCommandText.Append("[SumTime]=@SumTime,");
                SqlParameter p = new SqlParameter("@SumTime", SqlDbType.Int,4);
                p.Value = pEntity.SumTime;
                listSqlParameter.Add(p);
                isNeedUpdate = true;
            }
            if(pEntity.CourseUnitName != null)
            {
                pCommandText.Append("[CourseUnitName]=@CourseUnitName,");
                SqlParameter p = new SqlParameter("@CourseUnitName", SqlDbType.VarChar,250);
                p.Value = pEntity.CourseUnitName;
                listSqlParameter.Add(p);
                isNeedUpdate = true;
            }
            if(pEntity.SubmitCode != null)
            {
                pCommandText.Append("[SubmitCode]=@SubmitCode,");
                SqlParameter p = new SqlParameter("@SubmitCode", SqlDbType.VarChar,50);
                p.Value = pEntity.SubmitCode;
                listSqlParameter.Add(p);
                isNeedUpdate = true;
            }
            if(pEntity.SeriesID != null)
            {
                pCommandText.Append("[SeriesID]=@SeriesID,");
                SqlParameter p = new SqlParameter("@SeriesID", SqlDbType.Int,4);
                p.Value = pEntity.SeriesID;
                listSqlParameter.Add(p);
                isNeedUpdate = true;
            }
            if(pEntity.CourseID != null)
            {
                pCommandText.Append("[CourseID]=@CourseID,");
                SqlParameter p = new SqlParameter("@CourseID", SqlDbType.Int,4);
                p.Value = pEntity.CourseID;
                listSqlParameter.Add(p);
                isNeedUpdate = true;
            }
            if(pEntity.TableRemark != null)
            {
                pCommandText.Append("[TableRemark]=@TableRemark,");
                SqlParameter p = new SqlParameter("@TableRemark", SqlDbType.VarChar,100);
                p.Value = pEntity.TableRemark;
                listSqlParameter.Add(p);
                isNeedUpdate = true;
            }
            if(pEntity.IsAddScore != null)
            {
                pCommandText.Append("[IsAddScore]=@IsAddScore,");
                SqlParameter p = new SqlParameter("@IsAddScore", SqlDbType.Int,4);
                p.Value = pEntity.IsAddScore;
                listSqlParameter.Add(p);
                isNeedUpdate = true;
            }
            // With no column appended the method returns without touching the database.
            if(!isNeedUpdate)
            {
                return;
            }

            // Each SET fragment ends with a comma, so the last character is always a trailing
            // comma; e.g. "set [StudentID]=@StudentID," becomes "set [StudentID]=@StudentID".
            pCommandText.Remove(pCommandText.Length-1, 1);
            // The school filter here is escaped text inside the SQL, while TID is bound as a
            // parameter just below.
            pCommandText.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';",EscapeSqlValue(CurrentUserInfo.SchoolID));

			// @TID is added last, after all SET parameters, and a null TID is bound as a null
			// value rather than rejected.
			SqlParameter para = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			para.Value = pEntity.TID;
			listSqlParameter.Add(para);
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pCommandText.ToString(), listSqlParameter.ToArray());
			}
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, pCommandText.ToString(), listSqlParameter.ToArray());
            }
        }
        #endregion
        /// <summary>
        /// Convenience overload that runs the partial update outside any transaction.
        /// </summary>
        public void UpdateNotNull(MS75_StudentExamingLogInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
        }
        #region Delete
        /// <summary>
        /// Convenience overload that soft-deletes outside any transaction.
        /// </summary>
        public void Delete(MS75_StudentExamingLogInfo pEntity)
        {
            Delete(pEntity, null);
        }
        /// <summary>
        /// Validates the entity and its key, then delegates to the ID-based soft delete; a null
        /// entity throws ArgumentNullException and a null TID throws ArgumentException, so no SQL
        /// runs in either case.
        /// </summary>
        public void Delete(MS75_StudentExamingLogInfo pEntity, IDbTransaction pTran)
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
        /// Soft-deletes one row by setting IsDelete to 1 in the current school; a null ID returns
        /// silently, and an ID that matches no row in that school changes nothing.
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            if(!pID.HasValue)
            {
                return;
            }
            StringBuilder pCommandText = new StringBuilder();
            // getdate() takes the time from the database server, unlike Create and Update which
            // use the application's DateTime.Now.
            pCommandText.AppendFormat("update [MS75_StudentExamingLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] pParms ={
                    new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID },
                    new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID },
					new SqlParameter() { ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier,Size = 16, Value = pID }			};
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pCommandText.ToString(), pParms);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, pCommandText.ToString(), pParms);
            }
        }
        /// <summary>
        /// Interface entry point: the object must be a boxed Guid or null, otherwise the unboxing
        /// cast throws InvalidCastException.
        /// </summary>
        void ICRUDable<MS75_StudentExamingLogInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? tmppID = (Guid?)pID;
            Delete(tmppID, pTran);
        }
        /// <summary>
        /// Collects the TIDs of all entities and soft-deletes them in one statement; a null element
        /// throws ArgumentNullException during collection, so nothing is deleted if any element is
        /// null.
        /// </summary>
        public void Delete(MS75_StudentExamingLogInfo[] pEntities, IDbTransaction pTran)
        {
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                // A null TID is copied into the ID array as-is; unlike the single-entity Delete,
                // it is not rejected here.
                ids[i] = pEntities[i].TID;
            }
            Delete(ids, pTran);
        }
        /// <summary>
        /// Convenience overload that soft-deletes a batch outside any transaction.
        /// </summary>
        public void Delete(MS75_StudentExamingLogInfo[] pEntities)
        {
            Delete(pEntities, null);
        }
        /// <summary>
        /// Convenience overload for a batch of IDs with no transaction.
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }
        /// <summary>
        /// Soft-deletes all listed IDs in one UPDATE using an IN list; a null or empty array
        /// returns without touching the database.
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            // Each ID is quoted and followed by a comma; for two IDs A and B the builder holds
            // "'A','B'," before trimming.
            foreach (var pID in pIDs)
            {
                sb.AppendFormat("'{0}',", pID.ToString());
            }

            StringBuilder pCommandText = new StringBuilder();
            // Substring drops the final comma, so the example above becomes "'A','B'" inside the
            // IN list; the person and school values stay as parameters.
            pCommandText.Append("update [MS75_StudentExamingLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                				" where [TID] in (" + sb.ToString().Substring(0, sb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] pParms ={
                        new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID },
                        new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID }		};
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pCommandText.ToString(), pParms);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, pCommandText.ToString(), pParms);
            }
        }
        /// <summary>
        /// Interface batch entry point: Cast unboxes each element to Guid?, so any element that is
        /// not a Guid or null throws InvalidCastException while the array is built, before any SQL
        /// runs.
        /// </summary>
        void ICRUDable<MS75_StudentExamingLogInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            Guid?[] tmpIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(tmpIDs, pTran);
        }
        /// <summary>
        /// Same conversion as above, run without a transaction.
        /// </summary>
        void ICRUDable<MS75_StudentExamingLogInfo>.Delete(object[] pIDs)
        {
            Guid?[] tmpIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(tmpIDs, null);
        }
        #endregion
        #endregion

        #region IQueryable<MS75_StudentExamingLogInfo> Members
        #region Query By QueryCondition
        /// <summary>
        /// Returns live rows of the current school filtered and ordered by the given conditions;
        /// the base WHERE clause is always present, and the fragments from SQLUtil are appended
        /// after it.
        /// </summary>
        public MS75_StudentExamingLogInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder pCommandText = new StringBuilder();
            pCommandText.AppendFormat("select * from [MS75_StudentExamingLog] where [IsDelete]=0 and [SchoolID]='{0}' ",EscapeSqlValue(CurrentUserInfo.SchoolID));
            pCommandText.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            pCommandText.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            // Rows are loaded in the order the reader returns them, and an empty result gives an
            // empty array.
            List<MS75_StudentExamingLogInfo> pList = new List<MS75_StudentExamingLogInfo>();
            using (SqlDataReader pReader = SQLHelper.ExecuteReader(pCommandText.ToString()))
            {
                while (pReader.Read())
                {
                    MS75_StudentExamingLogInfo pEntity;
					Load(pReader,out pEntity);
                    pList.Add(pEntity);
                }
            }
            return pList.ToArray();
        }
        #endregion
        #region Paged Query By QueryCondition
        /// <summary>
        /// Returns one page of live rows of the current school together with the total row count
        /// and page count; pCurrentPageIndex is zero-based. The page query and the count query run
        /// as two separate statements.
        /// </summary>
        public PagedQueryResult<MS75_StudentExamingLogInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder pCommandText = new StringBuilder();
            StringBuilder pCountCommandText = new StringBuilder();
            pCommandText.AppendFormat("select * from [MS75_StudentExamingLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ",EscapeSqlValue(CurrentUserInfo.SchoolID));
            pCountCommandText.AppendFormat("select count(1) from [MS75_StudentExamingLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ",EscapeSqlValue(CurrentUserInfo.SchoolID));
            // Each condition's expression is appended with " and " to both the page query and the
            // count query, so the count matches the filtered set; a null array adds no filter.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    pCommandText.AppendFormat(" and {0}", condition.GetExpression());
                    pCountCommandText.AppendFormat(" and {0}", condition.GetExpression());
                }
            }
            StringBuilder pOrderByText = new StringBuilder();
            // Sort fields are written as "[FieldName] asc," or "... desc,"; the trailing comma is
            // then removed, e.g. two orders give "[SumTime] desc,[CourseID] asc".
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy pOrderBy in pOrderBys)
                {
                    pOrderByText.AppendFormat("[{0}] {1},", pOrderBy.FieldName, pOrderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                pOrderByText.Remove(pOrderByText.Length - 1, 1);
            }
            else
            {
                // Without sort orders the pages are numbered by TID descending, which gives
                // row_number a deterministic order.
                pOrderByText.Append("[TID] desc");
            }
            // The filtered select becomes a derived table that gets a ___rn row number in the
            // chosen order, so paging can filter on that number.
            pCommandText.Insert(0, "select * from (select row_number() over(order by " + pOrderByText.ToString() + ") as ___rn,* from (");
            // Page bounds are exclusive below and inclusive above: with pPageSize 10 and
            // pCurrentPageIndex 2 this keeps ___rn 21 through 30.
            pCommandText.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * (pCurrentPageIndex), pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS75_StudentExamingLogInfo> pReturnValue = new PagedQueryResult<MS75_StudentExamingLogInfo>();
            List<MS75_StudentExamingLogInfo> pList = new List<MS75_StudentExamingLogInfo>();
            using (SqlDataReader pReader = SQLHelper.ExecuteReader(pCommandText.ToString()))
            {
                while (pReader.Read())
                {
                    MS75_StudentExamingLogInfo pEntity;
					Load(pReader,out pEntity);
                    pList.Add(pEntity);
                }
            }
            pReturnValue.Entities = pList.ToArray();
            // The count comes from the separate count statement, not from the rows just read, so
            // it covers every page.
            int rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(pCountCommandText.ToString()));
            pReturnValue.RowCount = rowCount;
            int remainder;
            // Page count is rounded up: 25 rows with pPageSize 10 give 2 with remainder 5, so
            // PageCount becomes 3. A pPageSize of 0 makes DivRem throw DivideByZeroException after
            // the page query has already run.
            pReturnValue.PageCount = Math.DivRem(rowCount, pPageSize, out remainder);
            if (remainder > 0)
            {
                pReturnValue.PageCount++;
            }
            return pReturnValue;
        }
        #endregion
        #region Query By Example
        /// <summary>
        /// Query by example: each non-null property of pQueryEntity becomes an equality condition,
        /// combined by Query with the school and IsDelete filters.
        /// </summary>
        public MS75_StudentExamingLogInfo[] QueryByEntity(MS75_StudentExamingLogInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            IWhereCondition[] pWhereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(pWhereConditions, pOrderBys);
        }
        /// <summary>
        /// Paged query by example; an entity with every property null yields no conditions, so
        /// PagedQuery returns a page of all live rows of the current school.
        /// </summary>
        public PagedQueryResult<MS75_StudentExamingLogInfo> PagedQueryByEntity(MS75_StudentExamingLogInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] pWhereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(pWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        /// <summary>
        /// Builds one EqualsCondition per non-null property; SchoolID and IsDelete are never
        /// included because the query methods already apply those filters. The returned array is
        /// empty when every listed property is null.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS75_StudentExamingLogInfo pQueryEntity)
        {
            List<EqualsCondition> pList = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });    
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });    
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });    
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });    
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });    
            }
            if (pQueryEntity.StudentID != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "StudentID", Value = pQueryEntity.StudentID });    
            }
            if (pQueryEntity.HomeworkID != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "HomeworkID", Value = pQueryEntity.HomeworkID });    
            }
            if (pQueryEntity.SumTime != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "SumTime", Value = pQueryEntity.SumTime });    
            }
            if (pQueryEntity.CourseUnitName != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "CourseUnitName", Value = pQueryEntity.CourseUnitName });    
            }
            if (pQueryEntity.SubmitCode != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "SubmitCode", Value = pQueryEntity.SubmitCode });    
            }
            if (pQueryEntity.SeriesID != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "SeriesID", Value = pQueryEntity.SeriesID });    
            }
            if (pQueryEntity.CourseID != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "CourseID", Value = pQueryEntity.CourseID });    
            }
            if (pQueryEntity.TableRemark != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "TableRemark", Value = pQueryEntity.TableRemark });    
            }
            if (pQueryEntity.IsAddScore != null)
            {
                pList.Add(new EqualsCondition() { FieldName = "IsAddScore", Value = pQueryEntity.IsAddScore });    
            }

            return pList.ToArray();
        }
        #endregion
        #endregion


        #region 加载单个实体

        /// <summary>
        /// Creates a new entity from the reader's current row; a column holding DBNull leaves the
        /// matching property at its default. Each column is read by name and cast to a fixed type,
        /// so the SELECT must include all these columns with matching SQL types or the indexer or
        /// cast throws.
        /// </summary>
        public static void Load(IDataReader pReader, out MS75_StudentExamingLogInfo pInstance)
        {
            pInstance = new MS75_StudentExamingLogInfo();
            // A fresh PersistenceHandle is attached and its Load method called before the columns
            // are copied.
            pInstance.PersistenceHandle = new PersistenceHandle();
            pInstance.PersistenceHandle.Load();
			if(pReader["TID"] != DBNull.Value) 
			{
				// A uniqueidentifier column comes back as a boxed Guid, which unboxes directly
				// into Guid?.
				pInstance.TID= (Guid?)pReader["TID"];
			}
			if(pReader["SchoolID"] != DBNull.Value) 
			{
				pInstance.SchoolID= (string)pReader["SchoolID"];
			}
			if(pReader["CreateDateTime"] != DBNull.Value) 
			{
				pInstance.CreateDateTime= (DateTime?)pReader["CreateDateTime"];
			}
			if(pReader["CreatePersonID"] != DBNull.Value) 
			{
				pInstance.CreatePersonID= (string)pReader["CreatePersonID"];
			}
			if(pReader["LastUpdateDateTime"] != DBNull.Value) 
			{
				pInstance.LastUpdateDateTime= (DateTime?)pReader["LastUpdateDateTime"];
			}
			if(pReader["LastUpdatePersonID"] != DBNull.Value) 
			{
				pInstance.LastUpdatePersonID= (string)pReader["LastUpdatePersonID"];
			}
			if(pReader["IsDelete"] != DBNull.Value) 
			{
				// An int column unboxes into int?; a different numeric SQL type here would throw
				// InvalidCastException.
				pInstance.IsDelete= (int?)pReader["IsDelete"];
			}
			if(pReader["StudentID"] != DBNull.Value) 
			{
				pInstance.StudentID= (string)pReader["StudentID"];
			}
			if(pReader["HomeworkID"] != DBNull.Value) 
			{
				pInstance.HomeworkID= (string)pReader["HomeworkID"];
			}
			if(pReader["SumTime"] != DBNull.Value) 
			{
				pInstance.SumTime= (int?)pReader["SumTime"];
			}
			if(pReader["CourseUnitName"] != DBNull.Value) 
			{
				pInstance.CourseUnitName= (string)pReader["CourseUnitName"];
			}
			if(pReader["SubmitCode"] != DBNull.Value) 
			{
				pInstance.SubmitCode= (string)pReader["SubmitCode"];
			}
			if(pReader["SeriesID"] != DBNull.Value) 
			{
				pInstance.SeriesID= (int?)pReader["SeriesID"];
			}
			if(pReader["CourseID"] != DBNull.Value) 
			{
				pInstance.CourseID= (int?)pReader["CourseID"];
			}
			if(pReader["TableRemark"] != DBNull.Value) 
			{
				pInstance.TableRemark= (string)pReader["TableRemark"];
			}
			if(pReader["IsAddScore"] != DBNull.Value) 
			{
				pInstance.IsAddScore= (int?)pReader["IsAddScore"];
			}
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null is returned unchanged. The methods above use it to format the school
        /// ID into query text.
        /// </summary>
        private static string EscapeSqlValue(string pValue)
        {
            return pValue == null ? null : pValue.Replace("'", "''");
        }
     }
}
