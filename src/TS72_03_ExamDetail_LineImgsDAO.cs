/*
 * Maps rows of the TS72_03_ExamDetail_LineImgs table to TS72_03_ExamDetail_LineImgsInfo entities
 * for insert, update, logical delete, lookup, and filtered or paged queries, always scoped to the
 * current user's SchoolID. Before building parameterised SQL, the write paths stamp the audit
 * columns from CurrentUserInfo and the clock. Each write runs inside the caller's transaction when
 * one is passed and on its own through SQLHelper otherwise. Deletes never remove rows: they set
 * IsDelete to 1, and every read except GetAll(true) filters on IsDelete=0. Every read goes through
 * the static Load, which copies the non-null columns of the current reader row into a new entity.
 * The transactionless overloads, the by-entity deletes and the explicit interface members all
 * forward to the transaction-taking or Guid-based versions, so each operation's real logic is
 * written once.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.DAL.Base;
using DALMERO.Utility;

namespace DALMERO.DAL
{
    /// <summary>
    /// 数据访问TS72_03_ExamDetail_LineImgsInfo实体类。
    /// </summary>
    public class TS72_03_ExamDetail_LineImgsDAO : BaseWSDAO, ICRUDable<TS72_03_ExamDetail_LineImgsInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS72_03_ExamDetail_LineImgsInfo>
    {
        #region ICRUDable Members
        
        /// <summary>
        /// TS72_03_ExamDetail_LineImgsDAO的构造访问器。
        /// </summary>
        public TS72_03_ExamDetail_LineImgsDAO(WSUserInfo pUserInfo) : base(pUserInfo)
        {
        }
        
        /// <summary>
        /// 创建一个TS72_03_ExamDetail_LineImgsInfo实体对象到数据库中。
        /// </summary>
        /// <param name="pEntity">需要创建到数据库中的TS72_03_ExamDetail_LineImgsInfo对象。</param>
        public void Create(TS72_03_ExamDetail_LineImgsInfo pEntity)
        {
            // Passing null makes the insert run on its own through SQLHelper instead of inside a
            // caller's transaction.
            Create(pEntity, null);
        }
        
        /// <summary>
        /// 创建一个TS72_03_ExamDetail_LineImgsInfo实体对象到数据库中。
        /// </summary>
        /// <param name="pEntity">需要创建到数据库中的TS72_03_ExamDetail_LineImgsInfo对象。</param>
        public void Create(TS72_03_ExamDetail_LineImgsInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

		// The audit and ownership columns are overwritten here, so any SchoolID, create or update
		// stamp, or IsDelete value the caller set is discarded. The entity object itself is
		// changed and carries the stamped values after the call. TID is not assigned and is
		// inserted exactly as the caller supplied it.
		pEntity.SchoolID = CurrentUserInfo.SchoolID;pEntity.CreateDateTime = DateTime.Now;pEntity.CreatePersonID = CurrentUserInfo.PersonID;pEntity.LastUpdateDateTime = DateTime.Now;pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;pEntity.IsDelete = 0;
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into [TS72_03_ExamDetail_LineImgs](");  
            sbSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[DetailID],[OriginalImgID],[ImgType],[ImgUrl],[sort])");
            sbSql.Append(" values (");
            sbSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@DetailID,@OriginalImgID,@ImgType,@ImgUrl,@sort);");
            // The SQL binds these parameters by name, but the values below are filled by array
            // index. When a column is added or removed, the order of this array and the index
            // assignments must change together.
            SqlParameter[] parameters =
            {
                new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),new SqlParameter("@SchoolID", SqlDbType.VarChar, 50),new SqlParameter("@CreateDateTime", SqlDbType.DateTime, 8),new SqlParameter("@CreatePersonID", SqlDbType.VarChar, 50),new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),new SqlParameter("@IsDelete", SqlDbType.Int, 4),new SqlParameter("@DetailID", SqlDbType.VarChar, 50),new SqlParameter("@OriginalImgID", SqlDbType.VarChar, 50),new SqlParameter("@ImgType", SqlDbType.VarChar, 50),new SqlParameter("@ImgUrl", SqlDbType.VarChar, 250),new SqlParameter("@sort", SqlDbType.Int, 4)};
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.DetailID;
            parameters[8].Value = pEntity.OriginalImgID;
            parameters[9].Value = pEntity.ImgType;
            parameters[10].Value = pEntity.ImgUrl;
            parameters[11].Value = pEntity.sort;

            // A non-null transaction is cast to SqlTransaction, so any other IDbTransaction
            // implementation throws InvalidCastException instead of running the insert.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }
         
        /// <summary>
        /// 根据ID获取未删除的记录。
        /// </summary>
        /// <returns>找到的对象，未找到时为null。</returns>
        public TS72_03_ExamDetail_LineImgsInfo GetByID(Guid? pID)
        {
            // A null ID returns null without touching the database, the same result as a row that
            // is not found.
            if (pID == null)
                return null;

            string id = pID.ToString();
            StringBuilder strSql=new StringBuilder();
            // The filter also requires IsDelete=0 and the current school, so a soft-deleted row or
            // another school's row is reported as not found, just like an unknown ID.
            strSql.AppendFormat("select * from [TS72_03_ExamDetail_LineImgs] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id, CurrentUserInfo.SchoolID);
            TS72_03_ExamDetail_LineImgsInfo model = null;

            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    // Only the first row is loaded and the break stops reading after it. If the
                    // reader yields no rows, model stays null.
                    Load(reader, out model);
                    break;
                }
            }
            return model;
        }
        
        /// <summary>
        /// The object overload unboxes to Guid?. A boxed Guid or null works, while any other type,
        /// such as a string ID, throws InvalidCastException.
        /// </summary>
        TS72_03_ExamDetail_LineImgsInfo ICRUDable<TS72_03_ExamDetail_LineImgsInfo>.GetByID(object pID)
        {
            return GetByID((Guid?)pID);
        }

        /// <summary>
        /// 加载所有TS72_03_ExamDetail_LineImgsInfo列表。
        /// </summary>
        /// <returns>所有TS72_03_ExamDetail_LineImgsInfo对象列表。</returns>
        public TS72_03_ExamDetail_LineImgsInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();
            // Both branches keep the school filter; the flag only decides whether soft-deleted
            // rows are returned. The 1=1 gives the include-deleted query a where clause to attach
            // the school filter to.
            if (pIncludeDeleted)
            {
            	strSql.AppendFormat("select * from [TS72_03_ExamDetail_LineImgs] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
            	strSql.AppendFormat("select * from [TS72_03_ExamDetail_LineImgs] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }

            // An empty result yields a zero-length array, never null.
            List<TS72_03_ExamDetail_LineImgsInfo> lst = new List<TS72_03_ExamDetail_LineImgsInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS72_03_ExamDetail_LineImgsInfo instance;
                    Load(reader, out instance);

                    lst.Add(instance);
                }
            }
            return lst.ToArray();
        }

        /// <summary>
        /// 加载所有TS72_03_ExamDetail_LineImgsInfo列表。
        /// </summary>
        /// <returns>所有TS72_03_ExamDetail_LineImgsInfo对象列表。</returns>
        public TS72_03_ExamDetail_LineImgsInfo[] GetAll()
        {
            // Defaults to hiding soft-deleted rows, the same rule GetByID and the query methods
            // apply.
            return GetAll(false);
        }

        /// <summary>
        /// 更新一个TS72_03_ExamDetail_LineImgsInfo实体对象到数据库中(所有更新字段都被写入)。
        /// </summary>
        /// <param name="pEntity">需要更新到数据库中的TS72_03_ExamDetail_LineImgsInfo对象。</param>
        public void Update(TS72_03_ExamDetail_LineImgsInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

		// As in Create, the entity is stamped in place. SchoolID is reset to the current school so
		// it agrees with the where clause below.
		pEntity.SchoolID = CurrentUserInfo.SchoolID;pEntity.LastUpdateDateTime = DateTime.Now;pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [TS72_03_ExamDetail_LineImgs] set ");            
            // The creation columns, SchoolID and IsDelete are not in the set list, so an update
            // can neither change ownership nor undo a soft delete. Every listed column is written
            // from the entity whether or not the caller changed it; UpdateNotNull writes only the
            // non-null ones.
            sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[DetailID]=@DetailID,[OriginalImgID]=@OriginalImgID,[ImgType]=@ImgType,[ImgUrl]=@ImgUrl,[sort]=@sort");            
            // Matching on both TID and SchoolID means an ID from another school, or one not in the
            // table, updates zero rows. The affected-row count is not checked, so no error is
            // raised.
            sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters =
            {
                new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),new SqlParameter("@DetailID", SqlDbType.VarChar, 50),new SqlParameter("@OriginalImgID", SqlDbType.VarChar, 50),new SqlParameter("@ImgType", SqlDbType.VarChar, 50),new SqlParameter("@ImgUrl", SqlDbType.VarChar, 250),new SqlParameter("@sort", SqlDbType.Int, 4),new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),new SqlParameter("@SchoolID", SqlDbType.VarChar, 50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.DetailID;
            parameters[3].Value = pEntity.OriginalImgID;
            parameters[4].Value = pEntity.ImgType;
            parameters[5].Value = pEntity.ImgUrl;
            parameters[6].Value = pEntity.sort;
            parameters[7].Value = pEntity.TID;
            // The school value comes from CurrentUserInfo rather than the entity; after the stamp
            // above both hold the same value.
            parameters[8].Value = CurrentUserInfo.SchoolID;


            // Same transaction rule as Create: a non-null transaction must be a SqlTransaction,
            // and null runs the statement on its own.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 更新一个TS72_03_ExamDetail_LineImgsInfo实体对象到数据库中(所有更新字段都被写入)。
        /// </summary>
        /// <param name="pEntity">需要更新到数据库中的TS72_03_ExamDetail_LineImgsInfo对象。</param>
        public void Update(TS72_03_ExamDetail_LineImgsInfo pEntity)
        {
            Update(pEntity, null);            
        }

        /// <summary>
        /// 更新一个TS72_03_ExamDetail_LineImgsInfo实体对象到数据库中(仅更新不为null的字段)。
        /// </summary>
        /// <param name="pEntity">需要更新到数据库中的TS72_03_ExamDetail_LineImgsInfo对象。</param>
        public void UpdateNotNull(TS72_03_ExamDetail_LineImgsInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");

        // The stamps are applied before the null checks below, so LastUpdateDateTime is set by
        // this point and its column is written on every call.
        pEntity.SchoolID = CurrentUserInfo.SchoolID;pEntity.LastUpdateDateTime = DateTime.Now;pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			bool needUpdate = false; //没有字段需要更新时，返回
            // The parameters go into a list because the set of columns varies per call. Each
            // appended assignment ends with a comma that is trimmed once all columns are known.
            List<SqlParameter> parameters = new List<SqlParameter>();
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append("update [TS72_03_ExamDetail_LineImgs] set ");

            if (pEntity.LastUpdateDateTime!=null)
            {                  
                sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter paraLastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
		paraLastUpdateDateTime.Value = pEntity.LastUpdateDateTime;

				parameters.Add(paraLastUpdateDateTime);

				needUpdate = true;
            }
            if (pEntity.LastUpdatePersonID!=null)
            {                  
                sbSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter paraLastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
		paraLastUpdatePersonID.Value = pEntity.LastUpdatePersonID;

				parameters.Add(paraLastUpdatePersonID);

				needUpdate = true;
            }
            // A property is skipped only when it is null, so this method never sets a column to
            // NULL.
            if (pEntity.DetailID!=null)
            {                  
                sbSql.Append("[DetailID]=@DetailID,");
                SqlParameter paraDetailID = new SqlParameter("@DetailID", SqlDbType.VarChar, 50);
		paraDetailID.Value = pEntity.DetailID;

				parameters.Add(paraDetailID);

				needUpdate = true;
            }
            if (pEntity.OriginalImgID!=null)
            {                  
                sbSql.Append("[OriginalImgID]=@OriginalImgID,");
                SqlParameter paraOriginalImgID = new SqlParameter("@OriginalImgID", SqlDbType.VarChar, 50);
		paraOriginalImgID.Value = pEntity.OriginalImgID;

				parameters.Add(paraOriginalImgID);

				needUpdate = true;
            }
            if (pEntity.ImgType!=null)
            {                  
                sbSql.Append("[ImgType]=@ImgType,");
                SqlParameter paraImgType = new SqlParameter("@ImgType", SqlDbType.VarChar, 50);
		paraImgType.Value = pEntity.ImgType;

				parameters.Add(paraImgType);

				needUpdate = true;
            }
            if (pEntity.ImgUrl!=null)
            {                  
                sbSql.Append("[ImgUrl]=@ImgUrl,");
                SqlParameter paraImgUrl = new SqlParameter("@ImgUrl", SqlDbType.VarChar, 250);
		paraImgUrl.Value = pEntity.ImgUrl;

				parameters.Add(paraImgUrl);

				needUpdate = true;
            }
            // sort is compared with null, not with zero, so a sort of 0 is still written.
            if (pEntity.sort!=null)
            {                  
                sbSql.Append("[sort]=@sort,");
                SqlParameter paraSort = new SqlParameter("@sort", SqlDbType.Int, 4);
		paraSort.Value = pEntity.sort;

				parameters.Add(paraSort);

				needUpdate = true;
            }

            if (!needUpdate)
                return;

            // Drops the trailing comma of the last assignment. For example, "set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[sort]=@sort," loses its final comma before
            // the where clause is appended.
            sbSql.Remove(sbSql.Length-1, 1);

            // The same row match as Update: TID plus the current school, so rows of other schools
            // are not changed.
            sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            SqlParameter para;

			// The key parameters are added after the column ones. SqlClient binds them by name, so
			// their position in the list does not matter.
			para = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
		para.Value = pEntity.TID;

			parameters.Add(para);

			para = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
		para.Value = CurrentUserInfo.SchoolID;

			parameters.Add(para);

			
            // A non-null transaction is cast to SqlTransaction; null runs the update on its own.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters.ToArray());
            }
        }
        
        /// <summary>
        /// 更新一个TS72_03_ExamDetail_LineImgsInfo实体对象到数据库中(仅更新不为null的字段)。
        /// </summary>
        /// <param name="pEntity">需要更新到数据库中的TS72_03_ExamDetail_LineImgsInfo对象。</param>
        public void UpdateNotNull(TS72_03_ExamDetail_LineImgsInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// 从数据库中删除一个TS72_03_ExamDetail_LineImgsInfo实体对象。
        /// </summary>
        /// <param name="pEntity">需要从数据库中删除的TS72_03_ExamDetail_LineImgsInfo对象。</param>
        public void Delete(TS72_03_ExamDetail_LineImgsInfo pEntity)
        {
            // Forwards without a transaction; the entity is reduced to its TID by the overload
            // below.
            Delete(pEntity, null);
        }

        /// <summary>
        /// 从数据库中删除一个TS72_03_ExamDetail_LineImgsInfo实体对象。
        /// </summary>
        /// <param name="pEntity">需要从数据库中删除的TS72_03_ExamDetail_LineImgsInfo对象。</param>
        public void Delete(TS72_03_ExamDetail_LineImgsInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");
            // The key is checked here, so deleting an entity with no TID throws ArgumentException,
            // whereas the Guid overload it calls silently ignores a null ID.
            if (pEntity.TID == null)
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");

            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 从数据库中删除一个TS72_03_ExamDetail_LineImgsInfo实体对象。
        /// </summary>
        /// <param name="pID">需要从数据库中删除的TS72_03_ExamDetail_LineImgsInfo对象ID。</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null ID is a no-op rather than an error.
            if (pID == null)
                return;

            StringBuilder sbSql = new StringBuilder();
            // The delete is logical: the row stays, IsDelete becomes 1, and the update time comes
            // from the database server's getdate() instead of the application clock that Create
            // and Update use.
            sbSql.AppendFormat("update [TS72_03_ExamDetail_LineImgs] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            
            SqlParameter[] parameters = {
		    new SqlParameter{ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
		    new SqlParameter{ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
		    new SqlParameter{ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}};
                       
            // Runs inside the caller's transaction when one is given, otherwise on its own.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }
        
        /// <summary>
        /// Unboxes the ID the same way as the GetByID interface member; values that are not a Guid
        /// or null throw InvalidCastException.
        /// </summary>
        void ICRUDable<TS72_03_ExamDetail_LineImgsInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Delete((Guid?)pID, pTran);
        }
        
        /// <summary>
        /// 从数据库中删除一个TS72_03_ExamDetail_LineImgsInfo实体对象。
        /// </summary>
        /// <param name="pEntities">需要从数据库中删除的TS72_03_ExamDetail_LineImgsInfo对象的实体集合。</param>
        public void Delete(TS72_03_ExamDetail_LineImgsInfo[] pEntities, IDbTransaction pTran)
        {
            // The array itself must not be null. A null element throws before any SQL runs, so a
            // batch with one bad entry deletes nothing.
            Guid?[] pIds = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                    throw new ArgumentNullException("pEntity");
            
                // A null TID is copied as it is; unlike the single-entity Delete, it is not
                // rejected here.
                pIds[i] = pEntities[i].TID;
            }
        
        	// All the IDs go to one statement, so the whole batch becomes a single update.
        	Delete(pIds, pTran);
        }

        /// <summary>
        /// 从数据库中删除一个TS72_03_ExamDetail_LineImgsInfo实体对象。
        /// </summary>
        /// <param name="pEntities">需要从数据库中删除的TS72_03_ExamDetail_LineImgsInfo对象的实体集合。</param>
        public void Delete(TS72_03_ExamDetail_LineImgsInfo[] pEntities)
        {
            // Forwards without a transaction.
            Delete(pEntities, null);
        }
        
        /// <summary>
        /// 根据指定的ID值数组，批量删除多个TS72_03_ExamDetail_LineImgsInfo实体对象。
        /// </summary>
        /// <param name="pIDs">要删除的TS72_03_ExamDetail_LineImgsInfo对象的ID集合。</param>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }
        
        /// <summary>
        /// 根据指定的ID值数组，批量删除多个TS72_03_ExamDetail_LineImgsInfo实体对象。
        /// </summary>
        /// <param name="pIDs">要删除的TS72_03_ExamDetail_LineImgsInfo对象的ID集合。</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // The early return also protects the Substring below, which would get a length of -1
            // for an empty list.
            if (pIDs == null || pIDs.Length == 0)
                return;

            StringBuilder strIDs = new StringBuilder();
            foreach (Guid? pID in pIDs)
            {
                // Each ID is quoted and followed by a comma, so two IDs give 'id1','id2', and the
                // Substring below removes the final comma.
                strIDs.AppendFormat("'{0}',", pID.ToString());
            }

            StringBuilder sbSql = new StringBuilder();
            // The SchoolID condition means that only the listed IDs belonging to the current
            // school are soft-deleted; any others are left unchanged.
            sbSql.Append("update [TS72_03_ExamDetail_LineImgs] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                " where [TID] in (" + strIDs.ToString().Substring(0, strIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            
            SqlParameter[] parameters = {
		    new SqlParameter{ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
		    new SqlParameter{ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}};
                       
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }

        void ICRUDable<TS72_03_ExamDetail_LineImgsInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element as ToArray enumerates it. A null array throws
            // ArgumentNullException, and any element that is not a Guid or null throws
            // InvalidCastException before any update is issued.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, pTran);
        }

        void ICRUDable<TS72_03_ExamDetail_LineImgsInfo>.Delete(object[] pIDs)
        {
            // The same conversion as the transaction overload, then the delete runs without a
            // transaction.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, null);
        }
        #endregion

        #region IQueryable成员

        /// <summary>
        /// 根据给定的组合条件，检索TS72_03_ExamDetail_LineImgsInfo对象列表。 
        /// </summary>
        /// <param name="pWhereConditions">检索条件。</param>
        /// <param name="pOrderBys">排序说明。</param>
        /// <returns>检索结果列表。</returns>
        public TS72_03_ExamDetail_LineImgsInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();

			// The base filter restricts the result to non-deleted rows of the current school. The
			// where and order-by text built by SQLUtil is appended right after it, exactly as
			// returned.
			strSql.AppendFormat("select * from [TS72_03_ExamDetail_LineImgs] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<TS72_03_ExamDetail_LineImgsInfo> lst = new List<TS72_03_ExamDetail_LineImgsInfo>();
            // Each row goes through Load; no rows gives a zero-length array.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS72_03_ExamDetail_LineImgsInfo instance;
                    Load(reader, out instance);

                    lst.Add(instance);
                }
            }
            return lst.ToArray();
        }

        /// <summary>
        /// 根据给定的组合条件，检索部分TS72_03_ExamDetail_LineImgsInfo对象列表。 
        /// </summary>
        /// <param name="pWhereConditions">检索条件。</param>
        /// <param name="pOrderBys">排序说明。</param>
        /// <param name="pPageSize">每页最大记录数。</param>
        /// <param name="pCurrentPageIndex">页码（从0开始）。</param>
        /// <returns>检索结果列表。</returns>
        public PagedQueryResult<TS72_03_ExamDetail_LineImgsInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSqlCount = new StringBuilder();
            StringBuilder strOrderBy = new StringBuilder();
            // The data query and the count query start from the same filter and receive the same
            // conditions below, so RowCount describes the same filtered set the page is cut from.
            strSql.AppendFormat("select * from [TS72_03_ExamDetail_LineImgs]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            strSqlCount.AppendFormat("select count(1) from [TS72_03_ExamDetail_LineImgs]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);

            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    // Unlike Query, each condition here is joined with "and" directly from
                    // GetExpression. A null condition array adds nothing, so the page covers all
                    // non-deleted rows of the school.
                    strSql.AppendFormat(" and {0}", condition.GetExpression());
                    strSqlCount.AppendFormat(" and {0}", condition.GetExpression());
                }
            }

            if (pOrderBys != null && pOrderBys.Length > 0)
            {
            	foreach (OrderBy orderBy in pOrderBys)
                {
                    // Field names are bracketed and any ] is doubled. For example, FieldName sort
                    // with Asc gives [sort] asc. Any direction other than Asc becomes desc, and a
                    // null name becomes [].
                    strOrderBy.AppendFormat("[{0}] {1},", (orderBy.FieldName ?? string.Empty).Replace("]", "]]"), ((orderBy.Direction == OrderByDirections.Asc) ? "asc" : "desc"));
                }
                // Removes the comma left after the last order-by term.
                strOrderBy.Remove(strOrderBy.Length - 1, 1);
            }
            else
            {
                // row_number() needs an order, so TID descending is used when the caller supplies
                // none.
                strOrderBy.Append("[TID] desc");
            }
            // The filtered query is wrapped twice. The inner alias t lets row_number number every
            // filtered row, and the outer alias a lets the where clause filter on the computed
            // ___rn column.
            strSql.Insert(0, string.Format("select * from (select row_number() over(order by {0}) as ___rn,* from (", strOrderBy));
            // The page index is zero-based. With a page size of 20 and an index of 2, the bounds
            // are ___rn > 40 and <= 60, so rows 41 through 60 are returned.
            strSql.AppendFormat(" ) as t ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            

            PagedQueryResult<TS72_03_ExamDetail_LineImgsInfo> result = new PagedQueryResult<TS72_03_ExamDetail_LineImgsInfo>();

            List<TS72_03_ExamDetail_LineImgsInfo> lst = new List<TS72_03_ExamDetail_LineImgsInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS72_03_ExamDetail_LineImgsInfo instance;
                    // Load reads the columns by name, so the extra ___rn column in these rows is
                    // ignored.
                    Load(reader, out instance);

                    lst.Add(instance);
                }
            }
            result.Entities = lst.ToArray();

            // The count runs as a second, separate query after the page has been read.
            int rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(strSqlCount.ToString()));

            result.RowCount = rowCount;
            int m = 0;
            // PageCount rounds up. For 45 rows and a page size of 20, DivRem gives 2 remainder 5,
            // so there are 3 pages; 40 rows gives exactly 2. A page size of 0 throws
            // DivideByZeroException here, after both queries have run.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out m);
            if (m > 0)
                result.PageCount += 1;

            return result;
        }
        
        /// <summary>
        /// Turns the non-null properties of the sample entity into equality conditions and runs
        /// Query with them.
        /// </summary>
        public TS72_03_ExamDetail_LineImgsInfo[] QueryByEntity(TS72_03_ExamDetail_LineImgsInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(whereConditions, pOrderBys);
        }
        
        /// <summary>
        /// The paged form of QueryByEntity. A sample whose properties are all null yields no
        /// conditions, so every non-deleted row of the school is paged.
        /// </summary>
        public PagedQueryResult<TS72_03_ExamDetail_LineImgsInfo> PagedQueryByEntity(TS72_03_ExamDetail_LineImgsInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
             IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
             return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        
        /// <summary>
        /// Each non-null property becomes one EqualsCondition named after its column. SchoolID and
        /// IsDelete are not among them, since the query methods already filter on both. The sample
        /// entity must not be null.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(TS72_03_ExamDetail_LineImgsInfo pQueryEntity)
        {
            List<EqualsCondition> conditions = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                EqualsCondition condition = new EqualsCondition();
                condition.FieldName = "TID";
                condition.Value = pQueryEntity.TID;
                conditions.Add(condition);
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                EqualsCondition condition = new EqualsCondition();
                condition.FieldName = "CreateDateTime";
                condition.Value = pQueryEntity.CreateDateTime;
                conditions.Add(condition);
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                EqualsCondition condition = new EqualsCondition();
                condition.FieldName = "CreatePersonID";
                condition.Value = pQueryEntity.CreatePersonID;
                conditions.Add(condition);
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                EqualsCondition condition = new EqualsCondition();
                condition.FieldName = "LastUpdateDateTime";
                condition.Value = pQueryEntity.LastUpdateDateTime;
                conditions.Add(condition);
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                EqualsCondition condition = new EqualsCondition();
                condition.FieldName = "LastUpdatePersonID";
                condition.Value = pQueryEntity.LastUpdatePersonID;
                conditions.Add(condition);
            }
            if (pQueryEntity.DetailID != null)
            {
                EqualsCondition condition = new EqualsCondition();
                condition.FieldName = "DetailID";
                condition.Value = pQueryEntity.DetailID;
                conditions.Add(condition);
            }
            if (pQueryEntity.OriginalImgID != null)
            {
                EqualsCondition condition = new EqualsCondition();
                condition.FieldName = "OriginalImgID";
                condition.Value = pQueryEntity.OriginalImgID;
                conditions.Add(condition);
            }
            if (pQueryEntity.ImgType != null)
            {
                EqualsCondition condition = new EqualsCondition();
                condition.FieldName = "ImgType";
                condition.Value = pQueryEntity.ImgType;
                conditions.Add(condition);
            }
            if (pQueryEntity.ImgUrl != null)
            {
                EqualsCondition condition = new EqualsCondition();
                condition.FieldName = "ImgUrl";
                condition.Value = pQueryEntity.ImgUrl;
                conditions.Add(condition);
            }
            if (pQueryEntity.sort != null)
            {
                EqualsCondition condition = new EqualsCondition();
                condition.FieldName = "sort";
                condition.Value = pQueryEntity.sort;
                conditions.Add(condition);
            }
            return conditions.ToArray();
        }

        #endregion

        #region 内部私有函数

        /// <summary>
        /// 根据数据库中的字段的值给TS72_03_ExamDetail_LineImgsInfo对象的各属性赋值。
        /// </summary>
        /// <param name="pReader"></param>
        /// <param name="pInstance"></param>
        public static void Load(IDataReader pReader, out TS72_03_ExamDetail_LineImgsInfo pInstance)
        {
            // A new entity is created for each row and given a new PersistenceHandle, whose Load
            // is called before the fields are set.
            pInstance = new TS72_03_ExamDetail_LineImgsInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
            
            // Columns holding DBNull are skipped, leaving the property at its default. Every named
            // column must be present in the reader, which select * provides. The casts need the
            // database types to match, for example IsDelete and sort must come back as int.
            if (pReader["TID"] != DBNull.Value)
                pInstance.TID = (Guid?)pReader["TID"];
            if (pReader["SchoolID"] != DBNull.Value)
                pInstance.SchoolID = (string)pReader["SchoolID"];
            if (pReader["CreateDateTime"] != DBNull.Value)
                pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            if (pReader["CreatePersonID"] != DBNull.Value)
                pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            if (pReader["LastUpdateDateTime"] != DBNull.Value)
                pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            if (pReader["LastUpdatePersonID"] != DBNull.Value)
                pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            if (pReader["IsDelete"] != DBNull.Value)
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            if (pReader["DetailID"] != DBNull.Value)
                pInstance.DetailID = (string)pReader["DetailID"];
            if (pReader["OriginalImgID"] != DBNull.Value)
                pInstance.OriginalImgID = (string)pReader["OriginalImgID"];
            if (pReader["ImgType"] != DBNull.Value)
                pInstance.ImgType = (string)pReader["ImgType"];
            if (pReader["ImgUrl"] != DBNull.Value)
                pInstance.ImgUrl = (string)pReader["ImgUrl"];
            if (pReader["sort"] != DBNull.Value)
                pInstance.sort = (int?)pReader["sort"];
        }
        
        #endregion
    }
}
