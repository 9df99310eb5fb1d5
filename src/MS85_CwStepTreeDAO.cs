/*
 * Reads and writes rows of the [MS85_CwStepTree] table and maps each row to an
 * MS85_CwStepTreeInfo. Every read and write either filters on or stamps the SchoolID of
 * CurrentUserInfo cast to BasicUserInfo, so an instance only sees the rows of that user's school.
 * Deletes are soft: they set IsDelete to 1. GetByID, GetAll(false), Query and PagedQuery skip such
 * rows, while GetAll(true) returns them too. Writes run inside the caller's transaction when one
 * is passed and otherwise on their own. Every read builds its entities through the static Load
 * method.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.App;
namespace DALMERO.DAL
{
	/// <summary>
	/// Implements ICRUDable and IQueryable. The interface members that take object keys are
	/// explicit, and they cast those keys to Guid? before calling the typed public methods.
	/// </summary>
	public class MS85_CwStepTreeDAO : BaseWSDAO , ICRUDable<MS85_CwStepTreeInfo>,IQueryable<MS85_CwStepTreeInfo>
	{
    

        /// <summary>
        /// Passes the user info to BaseWSDAO. The SchoolID and PersonID used throughout come from
        /// CurrentUserInfo cast to BasicUserInfo.
        /// </summary>
        public MS85_CwStepTreeDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }

        #region ICRUDable<MS85_CwStepTreeInfo> 成员

        public void Create(MS85_CwStepTreeInfo pEntity)
        {
            // Delegates with a null transaction, so the insert runs on its own.
            Create(pEntity, null);
        }
        
        /// <summary>
        /// Inserts one row with all seventeen columns. TID is taken from the entity as given;
        /// nothing in this method generates it.
        /// </summary>
        public void Create(MS85_CwStepTreeInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // These audit fields and IsDelete overwrite whatever the caller set. The assignments
            // change the caller's object, so after the call it holds the values that were stored.
            pEntity.SchoolID = (CurrentUserInfo as BasicUserInfo).SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = (CurrentUserInfo as BasicUserInfo).PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = (CurrentUserInfo as BasicUserInfo).PersonID;
            pEntity.IsDelete = 0;
            StringBuilder sql = new StringBuilder();
            sql.Append("insert into [MS85_CwStepTree](");
            // The column list, the values list and the parameter array below use the same
            // seventeen names in the same order. A column added in one of them must be added in
            // all three.
            sql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ParentID],[ImgUrl],[FstName],[SecName],[Remark],[sort],[IsLock],[Describe],[IsCreateRoom],[IsSetRes])");
            sql.Append(" values (");
            sql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ParentID,@ImgUrl,@FstName,@SecName,@Remark,@sort,@IsLock,@Describe,@IsCreateRoom,@IsSetRes);");
            SqlParameter[] sps = new SqlParameter[] 
            {
		new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
		new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
		new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
		new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
		new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
		new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
		new SqlParameter("@IsDelete",SqlDbType.Int,4),
		new SqlParameter("@ParentID",SqlDbType.VarChar,50),
		new SqlParameter("@ImgUrl",SqlDbType.VarChar,500),
		new SqlParameter("@FstName",SqlDbType.VarChar,500),
		new SqlParameter("@SecName",SqlDbType.VarChar,500),
		new SqlParameter("@Remark",SqlDbType.VarChar,500),
		new SqlParameter("@sort",SqlDbType.Int,4),
		new SqlParameter("@IsLock",SqlDbType.Int,4),
		new SqlParameter("@Describe",SqlDbType.VarChar,500),
		new SqlParameter("@IsCreateRoom",SqlDbType.Int,4),
		new SqlParameter("@IsSetRes",SqlDbType.Int,4)};
            // Values are assigned by index, so sps[n] must be the parameter declared at position n
            // above. For example, sps[7] is @ParentID and sps[12] is @sort.
            sps[0].Value = pEntity.TID;
            sps[1].Value = pEntity.SchoolID;
            sps[2].Value = pEntity.CreateDateTime;
            sps[3].Value = pEntity.CreatePersonID;
            sps[4].Value = pEntity.LastUpdateDateTime;
            sps[5].Value = pEntity.LastUpdatePersonID;
            sps[6].Value = pEntity.IsDelete;
            sps[7].Value = pEntity.ParentID;
            sps[8].Value = pEntity.ImgUrl;
            sps[9].Value = pEntity.FstName;
            sps[10].Value = pEntity.SecName;
            sps[11].Value = pEntity.Remark;
            sps[12].Value = pEntity.sort;
            sps[13].Value = pEntity.IsLock;
            sps[14].Value = pEntity.Describe;
            sps[15].Value = pEntity.IsCreateRoom;
            sps[16].Value = pEntity.IsSetRes;
            // A passed transaction is cast to SqlTransaction, so any other IDbTransaction type
            // throws InvalidCastException before the insert runs.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), sps);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), sps);
            }
        }
        
        /// <summary>
        /// Returns the row with the given TID in the current school, provided IsDelete is 0. It
        /// returns null when the ID is null or when no such row exists.
        /// </summary>
        public MS85_CwStepTreeInfo GetByID(Guid? pID)
        {
            if (pID == null)
            {
                return null;
            }
            
            string tid = pID.ToString();
            StringBuilder sql = new StringBuilder();
            // The Guid is written into the SQL text in its ToString form. SchoolID goes in as a
            // quoted literal after SqlEscape doubles its single quotes, so ab'c becomes ab''c.
            sql.AppendFormat("select * from [MS85_CwStepTree] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",tid,SqlEscape((CurrentUserInfo as BasicUserInfo).SchoolID));
            MS85_CwStepTreeInfo instance=null;
            using(SqlDataReader reader=this.SQLHelper.ExecuteReader(sql.ToString()))
            {
                // Only the first row is loaded: the break leaves the loop even if more rows match.
                // If no row matches, instance stays null.
                while (reader.Read())
                {
                 Load(reader,out instance);
                    break;
                }
            }
            return instance;
        }

        MS85_CwStepTreeInfo ICRUDable<MS85_CwStepTreeInfo>.GetByID(object pID)
        {
            // A null key becomes a null Guid? and yields null. A key that is not a Guid throws
            // InvalidCastException on this cast.
            Guid? tid = (Guid?)pID;
            return this.GetByID(tid);
        }

        public MS85_CwStepTreeInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder sql = new StringBuilder();
            // When deleted rows are included, the IsDelete test is dropped and 1=1 keeps the
            // following 'and' valid. Both forms are limited to the current school, and no matching
            // rows give an empty array.
            if (pIncludeDeleted)
            {
                sql.AppendFormat("select * from [MS85_CwStepTree] where 1=1  and SchoolID='{0}'",SqlEscape((CurrentUserInfo as BasicUserInfo).SchoolID));
            }
            else
            {
                sql.AppendFormat("select * from [MS85_CwStepTree] where IsDelete=0  and SchoolID='{0}'",SqlEscape((CurrentUserInfo as BasicUserInfo).SchoolID));
            }
            List<MS85_CwStepTreeInfo> infos = new List<MS85_CwStepTreeInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString()))
            {
                while (reader.Read())
                {
                    MS85_CwStepTreeInfo tempInfo;
                    Load(reader,out tempInfo);
                    infos.Add(tempInfo);
                }
            }
            return infos.ToArray();
        }

        public MS85_CwStepTreeInfo[] GetAll()
        {
            // Returns only rows whose IsDelete is 0.
            return this.GetAll(false);
        }

        /// <summary>
        /// Writes the twelve columns of the set clause from the entity. It leaves CreateDateTime,
        /// CreatePersonID and IsDelete as stored. The where clause does not test IsDelete, so a
        /// soft-deleted row is still updated.
        /// </summary>
        public void Update(MS85_CwStepTreeInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // SchoolID is forced to the current user's, so the where clause can only hit that
            // school's rows. A TID from another school matches nothing, and the affected-row count
            // is not checked here.
            pEntity.SchoolID=(CurrentUserInfo as BasicUserInfo).SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID=(CurrentUserInfo as BasicUserInfo).PersonID;
            StringBuilder sql = new StringBuilder();
            sql.Append("update [MS85_CwStepTree] set ");
            sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ParentID]=@ParentID,[ImgUrl]=@ImgUrl,[FstName]=@FstName,[SecName]=@SecName,[Remark]=@Remark,[sort]=@sort,[IsLock]=@IsLock,[Describe]=@Describe,[IsCreateRoom]=@IsCreateRoom,[IsSetRes]=@IsSetRes");
            // Like UpdateNotNull and Delete, this filter matches on TID and the current user's
            // school.
            sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] sps = new SqlParameter[] 
            {
		new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
		new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
		new SqlParameter("@ParentID",SqlDbType.VarChar,50),
		new SqlParameter("@ImgUrl",SqlDbType.VarChar,500),
		new SqlParameter("@FstName",SqlDbType.VarChar,500),
		new SqlParameter("@SecName",SqlDbType.VarChar,500),
		new SqlParameter("@Remark",SqlDbType.VarChar,500),
		new SqlParameter("@sort",SqlDbType.Int,4),
		new SqlParameter("@IsLock",SqlDbType.Int,4),
		new SqlParameter("@Describe",SqlDbType.VarChar,500),
		new SqlParameter("@IsCreateRoom",SqlDbType.Int,4),
		new SqlParameter("@IsSetRes",SqlDbType.Int,4),
		new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
		new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
            // Index order must match the parameter array above; TID and SchoolID are last because
            // they are used in the where clause.
            sps[0].Value = pEntity.LastUpdateDateTime;
            sps[1].Value = pEntity.LastUpdatePersonID;
            sps[2].Value = pEntity.ParentID;
            sps[3].Value = pEntity.ImgUrl;
            sps[4].Value = pEntity.FstName;
            sps[5].Value = pEntity.SecName;
            sps[6].Value = pEntity.Remark;
            sps[7].Value = pEntity.sort;
            sps[8].Value = pEntity.IsLock;
            sps[9].Value = pEntity.Describe;
            sps[10].Value = pEntity.IsCreateRoom;
            sps[11].Value = pEntity.IsSetRes;
            sps[12].Value = pEntity.TID;
            sps[13].Value = pEntity.SchoolID;
            // Same transaction rule as Create: a passed transaction must be a SqlTransaction.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), sps);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), sps);
            }
        }

        public void Update(MS85_CwStepTreeInfo pEntity)
        {
            // Runs the full update without a transaction.
            this.Update(pEntity, null);
        }

        /// <summary>
        /// Partial update: only properties that are not null become set-clause items, so a null
        /// property leaves its stored column as it is. For the same reason, this method cannot set
        /// a column to NULL.
        /// </summary>
        public void UpdateNotNull(MS85_CwStepTreeInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            pEntity.SchoolID=(CurrentUserInfo as BasicUserInfo).SchoolID;
            pEntity.LastUpdateDateTime=DateTime.Now;
            pEntity.LastUpdatePersonID=(CurrentUserInfo as BasicUserInfo).PersonID;
            bool isHasAnyUpdate = false;
            // The parameter list grows in step with the set clause, so each appended item gets
            // exactly one matching parameter.
            List<SqlParameter> sps = new List<SqlParameter>();
            StringBuilder sql = new StringBuilder();
            sql.Append("update [MS85_CwStepTree] set ");
            // LastUpdateDateTime was stamped just above, so this item always becomes part of the
            // set clause.
            if (pEntity.LastUpdateDateTime != null)
            {
                sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter sp=new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
                sp.Value=pEntity.LastUpdateDateTime;
                sps.Add(sp);
                isHasAnyUpdate = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                sql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter sp=new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
                sp.Value=pEntity.LastUpdatePersonID;
                sps.Add(sp);
                isHasAnyUpdate = true;
            }
            if (pEntity.ParentID != null)
            {
                sql.Append("[ParentID]=@ParentID,");
                SqlParameter sp=new SqlParameter("@ParentID",SqlDbType.VarChar,50);
                sp.Value=pEntity.ParentID;
                sps.Add(sp);
                isHasAnyUpdate = true;
            }
            if (pEntity.ImgUrl != null)
            {
                sql.Append("[ImgUrl]=@ImgUrl,");
                SqlParameter sp=new SqlParameter("@ImgUrl",SqlDbType.VarChar,500);
                sp.Value=pEntity.ImgUrl;
                sps.Add(sp);
                isHasAnyUpdate = true;
            }
            if (pEntity.FstName != null)
            {
                sql.Append("[FstName]=@FstName,");
                SqlParameter sp=new SqlParameter("@FstName",SqlDbType.VarChar,500);
                sp.Value=pEntity.FstName;
                sps.Add(sp);
                isHasAnyUpdate = true;
            }
            if (pEntity.SecName != null)
            {
                sql.Append("[SecName]=@SecName,");
                SqlParameter sp=new SqlParameter("@SecName",SqlDbType.VarChar,500);
                sp.Value=pEntity.SecName;
                sps.Add(sp);
                isHasAnyUpdate = true;
            }
            if (pEntity.Remark != null)
            {
                sql.Append("[Remark]=@Remark,");
                SqlParameter sp=new SqlParameter("@Remark",SqlDbType.VarChar,500);
                sp.Value=pEntity.Remark;
                sps.Add(sp);
                isHasAnyUpdate = true;
            }
            // The int columns are tested against null, not against zero, so a value of 0 is still
            // written; only a missing value is skipped.
            if (pEntity.sort != null)
            {
                sql.Append("[sort]=@sort,");
                SqlParameter sp=new SqlParameter("@sort",SqlDbType.Int,4);
                sp.Value=pEntity.sort;
                sps.Add(sp);
                isHasAnyUpdate = true;
            }
            if (pEntity.IsLock != null)
            {
                sql.Append("[IsLock]=@IsLock,");
                SqlParameter sp=new SqlParameter("@IsLock",SqlDbType.Int,4);
                sp.Value=pEntity.IsLock;
                sps.Add(sp);
                isHasAnyUpdate = true;
            }
            if (pEntity.Describe != null)
            {
                sql.Append("[Describe]=@Describe,");
                SqlParameter sp=new SqlParameter("@Describe",SqlDbType.VarChar,500);
                sp.Value=pEntity.Describe;
                sps.Add(sp);
                isHasAnyUpdate = true;
            }
            if (pEntity.IsCreateRoom != null)
            {
                sql.Append("[IsCreateRoom]=@IsCreateRoom,");
                SqlParameter sp=new SqlParameter("@IsCreateRoom",SqlDbType.Int,4);
                sp.Value=pEntity.IsCreateRoom;
                sps.Add(sp);
                isHasAnyUpdate = true;
            }
            if (pEntity.IsSetRes != null)
            {
                sql.Append("[IsSetRes]=@IsSetRes,");
                SqlParameter sp=new SqlParameter("@IsSetRes",SqlDbType.Int,4);
                sp.Value=pEntity.IsSetRes;
                sps.Add(sp);
                isHasAnyUpdate = true;
            }
            if (!isHasAnyUpdate)
            {
                return;
            }
            // Every item ends with a comma, and this removes the last one. For example, 'set
            // [ParentID]=@ParentID,[sort]=@sort,' ends as '...[sort]=@sort'.
            sql.Remove(sql.Length - 1, 1);
            // Here SchoolID is an escaped literal in the SQL text, while TID stays a parameter
            // added after the set parameters. SqlClient binds text-command parameters by name, so
            // their position in the list does not matter.
            sql.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';", SqlEscape((CurrentUserInfo as BasicUserInfo).SchoolID));
            SqlParameter sp0=new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
            sp0.Value=pEntity.TID;
            sps.Add(sp0);
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), sps.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), sps.ToArray());                
            }
        }

        public void UpdateNotNull(MS85_CwStepTreeInfo pEntity)
        {
            // Runs the partial update without a transaction.
            this.UpdateNotNull(pEntity, null);
        }

        public void Delete(MS85_CwStepTreeInfo pEntity)
        {
            // Runs the entity delete without a transaction.
            this.Delete(pEntity, null);
        }
        
        /// <summary>
        /// Rejects a null entity or an entity without a TID, then soft-deletes by TID. A null TID
        /// therefore never reaches the SQL.
        /// </summary>
        public void Delete(MS85_CwStepTreeInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            if(pEntity.TID==null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with IsDelete set to 1. A null ID returns
        /// without touching the database.
        /// </summary>
        public void Delete(Guid? pID, System.Data.IDbTransaction pTran)
        {
            if (pID == null)
            {
                return;
            }
		    StringBuilder sql = new StringBuilder(); 
		    // getdate() takes the time from the database server, whereas Create and Update stamp
		    // DateTime.Now from the application's clock. The filter does not test IsDelete, so
		    // deleting an already deleted row just refreshes its audit columns.
		    sql.AppendFormat("update [MS85_CwStepTree] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] sps = new SqlParameter[]{
            new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=(CurrentUserInfo as BasicUserInfo).PersonID},
            new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=(CurrentUserInfo as BasicUserInfo).SchoolID},
            new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}};
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), sps);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), sps);                
            }
        }
        
        void ICRUDable<MS85_CwStepTreeInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
        {
            // A key that is not a Guid throws InvalidCastException. A null key reaches the typed
            // Delete, which returns without running SQL.
            Guid? tid = (Guid?)pID;
            this.Delete(tid, pTran);
        }

        /// <summary>
        /// Collects the TIDs first so the whole batch goes out as one statement. A null element
        /// throws, with the parameter name pEntity, before any SQL runs.
        /// </summary>
        public void Delete(MS85_CwStepTreeInfo[] pEntities, System.Data.IDbTransaction pTran)
        {
            Guid?[] ids = new Guid?[pEntities.Length];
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

        public void Delete(MS85_CwStepTreeInfo[] pEntities)
        {
            // Runs the batch delete without a transaction.
            this.Delete(pEntities, null);
        }

        public void Delete(Guid?[] pIDs)
        {
            // Runs the ID batch delete without a transaction.
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// Soft-deletes all listed IDs of the current school in one update. Null or empty input
        /// returns early, which also keeps the Substring below from getting a length of -1.
        /// </summary>
        public void Delete(Guid?[] pIDs, System.Data.IDbTransaction pTran)
        {
            if (pIDs == null || pIDs.Length==0)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            foreach(Guid? id in pIDs)
            {
                // Each ID becomes a quoted literal followed by a comma. For two IDs the buffer
                // reads 'id1','id2', and the Substring in the statement drops the final comma
                // before the list goes inside in (...).
                sb.AppendFormat("'{0}',",id.ToString());
            }
		    StringBuilder sql = new StringBuilder(); 
		    sql.Append("update [MS85_CwStepTree] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + sb.ToString().Substring(0, sb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            // Only the person and the school are parameters here; the IDs are already part of the
            // SQL text.
            SqlParameter[] sps = new SqlParameter[]
            {
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=(CurrentUserInfo as BasicUserInfo).PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=(CurrentUserInfo as BasicUserInfo).SchoolID}
            };
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(),sps);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(),sps);                
            }
        }
        
        void ICRUDable<MS85_CwStepTreeInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
        {
            // Cast<Guid?> accepts boxed Guids and nulls. Any other element throws
            // InvalidCastException when ToArray enumerates, and a null array throws
            // ArgumentNullException.
            Guid?[] ids = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Guid?>(pIDs));
            this.Delete(ids, pTran);
        }

        void ICRUDable<MS85_CwStepTreeInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above, run without a transaction.
            Guid?[] ids = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<Guid?>(pIDs));
            this.Delete(ids, null);
        }
        #endregion

        #region IQueryable<MS85_CwStepTreeInfo> 成员

        /// <summary>
        /// Returns every matching row, with no paging. The IsDelete and school filter is fixed, and
        /// the text SQLUtil produces for the conditions and the ordering is appended directly after
        /// it.
        /// </summary>
        public MS85_CwStepTreeInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("select * from [MS85_CwStepTree] where [IsDelete]=0 and [SchoolID]='{0}' ",SqlEscape((CurrentUserInfo as BasicUserInfo).SchoolID));
            sql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<MS85_CwStepTreeInfo> infos = new List<MS85_CwStepTreeInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString()))
            {
                while (reader.Read())
                {
                    MS85_CwStepTreeInfo tempInfo;
                    Load(reader,out tempInfo);
                    infos.Add(tempInfo);
                }
            }
            return infos.ToArray();
        }

        /// <summary>
        /// Returns one page of rows of the current school whose IsDelete is 0, plus the total row
        /// count and the page count under the same filter. pCurrentPageIndex counts from zero.
        /// </summary>
        public PagedQueryResult<MS85_CwStepTreeInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder sql_Query = new StringBuilder();
            StringBuilder sql_QueryRowCount = new StringBuilder();
            StringBuilder sql_Where = new StringBuilder();
            StringBuilder sql_OrderBy = new StringBuilder();
            // The where text and the count query get the same fixed filter, and below they get the
            // same conditions. This keeps RowCount and the pages describing the same set of rows.
            sql_Where.AppendFormat(
  @" where [IsDelete]=0 and [SchoolID]='{0}'  ", SqlEscape((CurrentUserInfo as BasicUserInfo).SchoolID));
            sql_QueryRowCount.AppendFormat(
  @"select count(1) from [MS85_CwStepTree]  where [IsDelete]=0 and [SchoolID]='{0}'  ", SqlEscape((CurrentUserInfo as BasicUserInfo).SchoolID));
			if(pWhereConditions!=null)
			{
			   foreach(IWhereCondition condition in pWhereConditions)
			   {
				  // Each condition's GetExpression text is joined with 'and'. A null array adds no
				  // conditions.
				  sql_Where.AppendFormat(" and {0}",condition.GetExpression());
				sql_QueryRowCount.AppendFormat(" and {0}",condition.GetExpression());
			   }
			}
			if(pOrderBys!=null && pOrderBys.Length > 0)
			{
			   foreach(OrderBy order in pOrderBys)
			   {
				  // Field names are wrapped in brackets, and any direction other than Asc becomes
				  // desc. The trailing comma is removed after the loop.
				  sql_OrderBy.AppendFormat(" [{0}] {1},",order.FieldName,(order.Direction==OrderByDirections.Asc)?"asc":"desc");
			   }
			   sql_OrderBy.Remove(sql_OrderBy.Length-1,1);
			}
            else
            {
                // row_number() needs an order by, so without a caller ordering the rows are
                // numbered by TID descending.
                sql_OrderBy.Append(" [TID] desc");
            }
            // The inner select numbers the filtered rows as ___rn. The order text is placed right
            // after 'order by', which is why each of its parts starts with a space.
            sql_Query.AppendFormat("select * from (select row_number() over(order by{0}) as ___rn,* from [MS85_CwStepTree] {1}", sql_OrderBy.ToString(), sql_Where.ToString());
			// Keeps rows with ___rn greater than size*index and at most size*(index+1). For
			// example, size 10 with index 2 keeps rows 21 to 30, and index 0 keeps rows 1 to 10.
			sql_Query.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}",pPageSize*pCurrentPageIndex,pPageSize*(pCurrentPageIndex+1));
 			PagedQueryResult<MS85_CwStepTreeInfo> result = new PagedQueryResult<MS85_CwStepTreeInfo>();			
 			List<MS85_CwStepTreeInfo> infos = new List<MS85_CwStepTreeInfo>();
			// The extra ___rn column in each row is ignored, because Load reads columns by name.
			using(SqlDataReader reader=this.SQLHelper.ExecuteReader(sql_Query.ToString()))
			{
			   while(reader.Read())
			   {
				  MS85_CwStepTreeInfo tempInfo;
				  Load(reader,out tempInfo);
				  infos.Add(tempInfo);
			   }
			}
			result.Entities = infos.ToArray();
			// The count runs as a separate query after the page has been read and its reader
			// disposed.
			int rowCount =Convert.ToInt32(this.SQLHelper.ExecuteScalar(sql_QueryRowCount.ToString()));
			result.RowCount = rowCount;
			int mod = 0;
			// PageCount is the row count rounded up: 25 rows at size 10 give 2 with remainder 5,
			// so 3 pages. A page size of zero makes Math.DivRem throw DivideByZeroException, after
			// the page query has already run.
			result.PageCount = Math.DivRem(rowCount, pPageSize, out mod);
			if(mod > 0)
			{
				result.PageCount++;
			}
			return result;
        } 

        public MS85_CwStepTreeInfo[] QueryByEntity(MS85_CwStepTreeInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Turns the non-null properties of the sample entity into equality conditions and
            // passes them to Query.
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            return this.Query(conditions, pOrderBys);
        }

        public PagedQueryResult<MS85_CwStepTreeInfo> PagedQueryByEntity(MS85_CwStepTreeInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // With no non-null properties the condition array is empty, so the page covers all
            // rows of the school whose IsDelete is 0.
            IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(conditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// Builds one EqualsCondition for each non-null property, in column order. SchoolID and
        /// IsDelete are never added, because the queries already fix them. A null sample entity
        /// throws NullReferenceException on the first check.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS85_CwStepTreeInfo pQueryEntity)
        {
            List<EqualsCondition> conditions = new List<EqualsCondition>();
            if(pQueryEntity.TID!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if(pQueryEntity.CreateDateTime!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if(pQueryEntity.CreatePersonID!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if(pQueryEntity.LastUpdateDateTime!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if(pQueryEntity.LastUpdatePersonID!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if(pQueryEntity.ParentID!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "ParentID", Value = pQueryEntity.ParentID });
            }
            if(pQueryEntity.ImgUrl!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "ImgUrl", Value = pQueryEntity.ImgUrl });
            }
            if(pQueryEntity.FstName!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "FstName", Value = pQueryEntity.FstName });
            }
            if(pQueryEntity.SecName!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "SecName", Value = pQueryEntity.SecName });
            }
            if(pQueryEntity.Remark!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });
            }
            if(pQueryEntity.sort!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "sort", Value = pQueryEntity.sort });
            }
            if(pQueryEntity.IsLock!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "IsLock", Value = pQueryEntity.IsLock });
            }
            if(pQueryEntity.Describe!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "Describe", Value = pQueryEntity.Describe });
            }
            if(pQueryEntity.IsCreateRoom!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "IsCreateRoom", Value = pQueryEntity.IsCreateRoom });
            }
            if(pQueryEntity.IsSetRes!=null)
            {
                conditions.Add(new EqualsCondition() { FieldName = "IsSetRes", Value = pQueryEntity.IsSetRes });
            }
            return conditions.ToArray();
        }
        #endregion

        /// <summary>
        /// Creates a new entity from the reader's current row and attaches a fresh
        /// PersistenceHandle, calling its Load before copying values. Columns holding DBNull are
        /// skipped, so those properties keep their defaults.
        /// </summary>
        public static void Load(IDataReader pReader, out MS85_CwStepTreeInfo pInstance)
        {
            pInstance = new MS85_CwStepTreeInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
            // Columns are read by name, so column order in select * does not matter. Each cast
            // needs a matching stored type: uniqueidentifier for TID, datetime for the dates, int
            // for the int? properties and text for the strings. Any other type throws
            // InvalidCastException.
            if(pReader["TID"]!=DBNull.Value)
            {        
                pInstance.TID=(Guid?)pReader["TID"];
            } 
            if(pReader["SchoolID"]!=DBNull.Value)
            {        
                pInstance.SchoolID=(string)pReader["SchoolID"];
            } 
            if(pReader["CreateDateTime"]!=DBNull.Value)
            {        
                pInstance.CreateDateTime=(DateTime?)pReader["CreateDateTime"];
            } 
            if(pReader["CreatePersonID"]!=DBNull.Value)
            {        
                pInstance.CreatePersonID=(string)pReader["CreatePersonID"];
            } 
            if(pReader["LastUpdateDateTime"]!=DBNull.Value)
            {        
                pInstance.LastUpdateDateTime=(DateTime?)pReader["LastUpdateDateTime"];
            } 
            if(pReader["LastUpdatePersonID"]!=DBNull.Value)
            {        
                pInstance.LastUpdatePersonID=(string)pReader["LastUpdatePersonID"];
            } 
            if(pReader["IsDelete"]!=DBNull.Value)
            {        
                pInstance.IsDelete=(int?)pReader["IsDelete"];
            } 
            if(pReader["ParentID"]!=DBNull.Value)
            {        
                pInstance.ParentID=(string)pReader["ParentID"];
            } 
            if(pReader["ImgUrl"]!=DBNull.Value)
            {        
                pInstance.ImgUrl=(string)pReader["ImgUrl"];
            } 
            if(pReader["FstName"]!=DBNull.Value)
            {        
                pInstance.FstName=(string)pReader["FstName"];
            } 
            if(pReader["SecName"]!=DBNull.Value)
            {        
                pInstance.SecName=(string)pReader["SecName"];
            } 
            if(pReader["Remark"]!=DBNull.Value)
            {        
                pInstance.Remark=(string)pReader["Remark"];
            } 
            if(pReader["sort"]!=DBNull.Value)
            {        
                pInstance.sort=(int?)pReader["sort"];
            } 
            if(pReader["IsLock"]!=DBNull.Value)
            {        
                pInstance.IsLock=(int?)pReader["IsLock"];
            } 
            if(pReader["Describe"]!=DBNull.Value)
            {        
                pInstance.Describe=(string)pReader["Describe"];
            } 
            if(pReader["IsCreateRoom"]!=DBNull.Value)
            {        
                pInstance.IsCreateRoom=(int?)pReader["IsCreateRoom"];
            } 
            if(pReader["IsSetRes"]!=DBNull.Value)
            {        
                pInstance.IsSetRes=(int?)pReader["IsSetRes"];
            } 
        }

        /// <summary>
        /// Doubles each single quote so the value can sit between quotes in the SQL text; a null
        /// value is returned as null.
        /// </summary>
        private static string SqlEscape(string pValue)
        {
            return pValue == null ? null : pValue.Replace("'", "''");
        }
	}
}
