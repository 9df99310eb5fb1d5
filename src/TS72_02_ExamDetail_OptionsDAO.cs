/*
 * Reads and writes rows of the TS72_02_ExamDetail_Options table and maps each row to a
 * TS72_02_ExamDetail_OptionsInfo. Every read, update and delete is limited to rows whose SchoolID
 * equals CurrentUserInfo.SchoolID, and writes stamp audit columns from CurrentUserInfo and the
 * clock. Deletes are soft: they set IsDelete to 1, and every read except GetAll(true) keeps only
 * IsDelete=0 rows. Writes run inside a caller-supplied transaction, cast to SqlTransaction, or as
 * a standalone SQLHelper command. Every method that returns entities builds them with the static
 * Load, and the entity-based queries turn non-null properties into equality conditions before
 * reaching Query or PagedQuery.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;
namespace DALMERO.DAL
{
    /// <summary>
    /// TS72_02_ExamDetail_OptionsDAO 
    /// </summary>
	public class TS72_02_ExamDetail_OptionsDAO:DALMERO.DAL.Base.BaseWSDAO, ICRUDable<TS72_02_ExamDetail_OptionsInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS72_02_ExamDetail_OptionsInfo>
    {
        /// <summary>
        /// The user info is handed to the base class. The SchoolID and PersonID read through
        /// CurrentUserInfo in the methods below decide which school's rows are visible and who is
        /// recorded as creator or editor.
        /// </summary>
        public TS72_02_ExamDetail_OptionsDAO(WSUserInfo pUserInfo):base(pUserInfo)
      	{
      	}

        #region ICRUDable 成员
        public void Create(TS72_02_ExamDetail_OptionsInfo pEntity)
        {
            // A null transaction makes the insert run as its own command rather than joining other
            // work.
            Create(pEntity,null);
        }
        public void Create(TS72_02_ExamDetail_OptionsInfo pEntity,IDbTransaction pTran)
        {
            if(pEntity==null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // Caller-supplied SchoolID, audit fields and IsDelete are overwritten, so a new row
            // always belongs to the current school and starts as not deleted. The creation and
            // update times come from two separate DateTime.Now calls and can differ by a few
            // ticks.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;
            StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into [TS72_02_ExamDetail_Options](");
            // TID is inserted straight from the entity. Nothing here generates a key, so the
            // caller supplies it before calling Create.
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[DetailID],[OriginalOptionID],[OptionText],[OptionImg],[OptionAudio],[Code],[sort])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@DetailID,@OriginalOptionID,@OptionText,@OptionImg,@OptionAudio,@Code,@sort);");
            // The values assigned below bind by array index. This array's order and the assignment
            // indexes must stay in step.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@DetailID", SqlDbType.VarChar,50),
					new SqlParameter("@OriginalOptionID", SqlDbType.VarChar,50),
					new SqlParameter("@OptionText", SqlDbType.Text),
					new SqlParameter("@OptionImg", SqlDbType.VarChar,250),
					new SqlParameter("@OptionAudio", SqlDbType.VarChar,250),
					new SqlParameter("@Code", SqlDbType.VarChar,50),
					new SqlParameter("@sort", SqlDbType.Int,4)};
			// Each index must match the position of the same-named parameter in the array above.
			// Reordering one list without the other puts values into the wrong columns.
			parameters[0].Value = pEntity.TID;                        
			parameters[1].Value = pEntity.SchoolID;                        
			parameters[2].Value = pEntity.CreateDateTime;                        
			parameters[3].Value = pEntity.CreatePersonID;                        
			parameters[4].Value = pEntity.LastUpdateDateTime;                        
			parameters[5].Value = pEntity.LastUpdatePersonID;                        
			parameters[6].Value = pEntity.IsDelete;                        
			parameters[7].Value = pEntity.DetailID;                        
			parameters[8].Value = pEntity.OriginalOptionID;                        
			parameters[9].Value = pEntity.OptionText;                        
			parameters[10].Value = pEntity.OptionImg;                        
			parameters[11].Value = pEntity.OptionAudio;                        
			parameters[12].Value = pEntity.Code;                        
			parameters[13].Value = pEntity.sort;                        
            // With a transaction, the insert commits or rolls back together with the caller's
            // other work. An IDbTransaction that is not a SqlTransaction makes the cast throw
            // InvalidCastException.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
			    SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
			}
        }
        public TS72_02_ExamDetail_OptionsInfo GetByID(Guid? pID)
        {
            // A null id returns null without querying. Null is also returned when no row matches,
            // when the row belongs to another school, or when the row is soft-deleted.
            if (pID == null)
            {
                return null;
            }
            // Guid's ToString gives the hyphenated form, which is placed in quotes in the query
            // text and compared against the uniqueidentifier column.
            var paramterID = pID.ToString();            
            StringBuilder strSql=new StringBuilder();
            strSql.AppendFormat("select * from [TS72_02_ExamDetail_Options] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", paramterID,CurrentUserInfo.SchoolID);
            TS72_02_ExamDetail_OptionsInfo result=null;
            using (var reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row read is loaded, because the loop breaks after one Load.
                while (reader.Read())
                {
                    Load(reader, out result);
                    break;
                }
            }
            return result;
        }
        TS72_02_ExamDetail_OptionsInfo ICRUDable<TS72_02_ExamDetail_OptionsInfo>.GetByID(object pID)
        {
            // Only a boxed Guid or null unboxes to Guid?. Any other type, such as a string holding
            // a Guid, throws InvalidCastException.
            var paramterID = (Guid?)pID;            
            return GetByID(paramterID);
        }
        public TS72_02_ExamDetail_OptionsInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql=new StringBuilder();
            // Including deleted rows drops only the IsDelete filter. The school filter stays, and
            // no ORDER BY is given, so row order is whatever the server returns.
            if (pIncludeDeleted)
            {
                // The 1=1 term only keeps this clause the same shape as the filtered branch.
                strSql.AppendFormat("select * from [TS72_02_ExamDetail_Options] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [TS72_02_ExamDetail_Options] where IsDelete=0  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
            // The result is an empty array, not null, when no rows match.
            var EntityArrayList = new List<TS72_02_ExamDetail_OptionsInfo>();
            using (var reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS72_02_ExamDetail_OptionsInfo entity;
                    Load(reader, out entity);
                    EntityArrayList.Add(entity);
                }
            }
            return EntityArrayList.ToArray();
        }
        public TS72_02_ExamDetail_OptionsInfo[] GetAll()
        {
            // The parameterless form returns only rows that are not soft-deleted.
            return GetAll(false);
        }
        public void Update(TS72_02_ExamDetail_OptionsInfo pEntity, IDbTransaction pTran)
        {
            // Full update: every editable column is written from the entity. SchoolID, the
            // creation fields and IsDelete are absent from the SET list, so this method cannot
            // move a row to another school, change its creation stamp or undelete it.
            if (pEntity == null)
            { 
                throw new System.ArgumentNullException("pEntity"); 
            }
            // Setting SchoolID from the current user makes the WHERE clause match only this
            // school's row. A TID from another school matches nothing, and the affected-row count
            // from ExecuteNonQuery is not checked, so that case ends silently.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            StringBuilder strSql=new StringBuilder();
            strSql.Append("update [TS72_02_ExamDetail_Options] set ");
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID"
                +",[DetailID]=@DetailID,[OriginalOptionID]=@OriginalOptionID,[OptionText]=@OptionText,[OptionImg]=@OptionImg,[OptionAudio]=@OptionAudio,[Code]=@Code,[sort]=@sort");
            // The WHERE clause has no IsDelete test, so a soft-deleted row is still updated.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@DetailID", SqlDbType.VarChar,50),
					new SqlParameter("@OriginalOptionID", SqlDbType.VarChar,50),
					new SqlParameter("@OptionText", SqlDbType.Text),
					new SqlParameter("@OptionImg", SqlDbType.VarChar,250),
					new SqlParameter("@OptionAudio", SqlDbType.VarChar,250),
					new SqlParameter("@Code", SqlDbType.VarChar,50),
					new SqlParameter("@sort", SqlDbType.Int,4),
					new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
			// Indexes follow the array above: the nine SET values first, then TID and SchoolID for
			// the WHERE clause.
			parameters[0].Value = pEntity.LastUpdateDateTime;                        
			parameters[1].Value = pEntity.LastUpdatePersonID;                        
			parameters[2].Value = pEntity.DetailID;                        
			parameters[3].Value = pEntity.OriginalOptionID;                        
			parameters[4].Value = pEntity.OptionText;                        
			parameters[5].Value = pEntity.OptionImg;                        
			parameters[6].Value = pEntity.OptionAudio;                        
			parameters[7].Value = pEntity.Code;                        
			parameters[8].Value = pEntity.sort;                        
			parameters[9].Value = pEntity.TID;
			parameters[10].Value = pEntity.SchoolID;                        
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
			    SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
			}
        }
        public void Update(TS72_02_ExamDetail_OptionsInfo pEntity)
        {
            // A null transaction makes the update run as its own command.
            Update(pEntity,null);
        }
        public void UpdateNotNull(TS72_02_ExamDetail_OptionsInfo pEntity, IDbTransaction pTran)
        {
            // Partial update: the SET list is built only from properties that are not null, so a
            // null property leaves its column unchanged. Because LastUpdateDateTime is stamped
            // just below, that assignment always enters the list. For example, an entity with only
            // OptionText and sort set yields "set
            // [LastUpdateDateTime]=..,[LastUpdatePersonID]=..,[OptionText]=..,[sort]=..", with
            // LastUpdatePersonID included only when CurrentUserInfo.PersonID is non-null.
            if (pEntity == null)
            { 
                throw new System.ArgumentNullException("pEntity"); 
            }
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            bool isNeedUpdate=false;//是否有必要更新,主要用来检查所有属性值是否都为null
            var parameterArrayList=new List<SqlParameter>();
            StringBuilder strSql=new StringBuilder();
            strSql.Append("update [TS72_02_ExamDetail_Options] set ");
            // Each SET clause ends with a comma. The final comma is removed once, after the last
            // clause has been added.
            if (pEntity.LastUpdateDateTime!=null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                var parameterLastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                parameterLastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
                parameterArrayList.Add(parameterLastUpdateDateTime);
                isNeedUpdate = true;
            }
            if (pEntity.LastUpdatePersonID!=null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                var parameterLastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                parameterLastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
                parameterArrayList.Add(parameterLastUpdatePersonID);
                isNeedUpdate = true;
            }
            if (pEntity.DetailID!=null)
            {
                strSql.Append("[DetailID]=@DetailID,");
                var parameterDetailID = new SqlParameter("@DetailID", SqlDbType.VarChar,50);
                parameterDetailID.Value = pEntity.DetailID;
                parameterArrayList.Add(parameterDetailID);
                isNeedUpdate = true;
            }
            if (pEntity.OriginalOptionID!=null)
            {
                strSql.Append("[OriginalOptionID]=@OriginalOptionID,");
                var parameterOriginalOptionID = new SqlParameter("@OriginalOptionID", SqlDbType.VarChar,50);
                parameterOriginalOptionID.Value = pEntity.OriginalOptionID;
                parameterArrayList.Add(parameterOriginalOptionID);
                isNeedUpdate = true;
            }
            if (pEntity.OptionText!=null)
            {
                strSql.Append("[OptionText]=@OptionText,");
                var parameterOptionText = new SqlParameter("@OptionText", SqlDbType.Text);
                parameterOptionText.Value = pEntity.OptionText;
                parameterArrayList.Add(parameterOptionText);
                isNeedUpdate = true;
            }
            if (pEntity.OptionImg!=null)
            {
                strSql.Append("[OptionImg]=@OptionImg,");
                var parameterOptionImg = new SqlParameter("@OptionImg", SqlDbType.VarChar,250);
                parameterOptionImg.Value = pEntity.OptionImg;
                parameterArrayList.Add(parameterOptionImg);
                isNeedUpdate = true;
            }
            if (pEntity.OptionAudio!=null)
            {
                strSql.Append("[OptionAudio]=@OptionAudio,");
                var parameterOptionAudio = new SqlParameter("@OptionAudio", SqlDbType.VarChar,250);
                parameterOptionAudio.Value = pEntity.OptionAudio;
                parameterArrayList.Add(parameterOptionAudio);
                isNeedUpdate = true;
            }
            if (pEntity.Code!=null)
            {
                strSql.Append("[Code]=@Code,");
                var parameterCode = new SqlParameter("@Code", SqlDbType.VarChar,50);
                parameterCode.Value = pEntity.Code;
                parameterArrayList.Add(parameterCode);
                isNeedUpdate = true;
            }
            if (pEntity.sort!=null)
            {
                strSql.Append("[sort]=@sort,");
                var parametersort = new SqlParameter("@sort", SqlDbType.Int,4);
                parametersort.Value = pEntity.sort;
                parameterArrayList.Add(parametersort);
                isNeedUpdate = true;
            }
            if (!isNeedUpdate)
            {
                // Returning here sends nothing to the database, before the WHERE clause or key
                // parameters are built.
                return;
            }
            // Drops the trailing comma of the last clause, turning "...[sort]=@sort," into
            // "...[sort]=@sort".
            strSql.Remove(strSql.Length - 1, 1);            
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");            
			// The key parameters go after the SET parameters. SqlClient binds parameters by name,
			// so their position in the list does not matter.
			var parameterTID = new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
			parameterTID.Value = pEntity.TID;
			parameterArrayList.Add(parameterTID);			
			var parameterSchoolID = new SqlParameter("@SchoolID",SqlDbType.VarChar,50);
			// A null SchoolID becomes an empty string, so the parameter always carries a value.
			// The same value was copied into pEntity.SchoolID at the start of the method.
			parameterSchoolID.Value = CurrentUserInfo.SchoolID ?? string.Empty;
			parameterArrayList.Add(parameterSchoolID);
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameterArrayList.ToArray());
            }
            else
            {
			    SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameterArrayList.ToArray());
			}
        }
	    public void UpdateNotNull(TS72_02_ExamDetail_OptionsInfo pEntity)
        {
            // A null transaction makes the partial update run as its own command.
            UpdateNotNull(pEntity, null);
        }        
        public void Delete(TS72_02_ExamDetail_OptionsInfo pEntity)
        {
            // A null transaction makes the soft delete run as its own command.
            Delete(pEntity,null);
        }
        public void Delete(TS72_02_ExamDetail_OptionsInfo pEntity,IDbTransaction pTran)
        {
            // The entity form is strict: a null entity throws ArgumentNullException and a null TID
            // throws ArgumentException. The Guid? form below instead returns quietly on null.
            if (pEntity == null)
            { 
                throw new System.ArgumentNullException("pEntity"); 
            }
            if (pEntity.TID == null)
            { 
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null."); 
            }
            Delete(pEntity.TID.Value,pTran);
        }
        public void Delete(Guid? pID,IDbTransaction pTran)
        {
            // A null id does nothing. Otherwise the row is only marked IsDelete=1 and kept in the
            // table.
            if (pID == null) 
    	    { 
    	        return; 
    	    }
            StringBuilder strSql=new StringBuilder();
            // Unlike Create and Update, which use the application's DateTime.Now, the delete stamp
            // uses the database server's getdate(). Rows in other schools are never touched
            // because of the SchoolID condition.
            strSql.AppendFormat("update [TS72_02_ExamDetail_Options] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = new SqlParameter[] { 
                new SqlParameter() {  
                    ParameterName = "@LastUpdatePersonID", 
                    SqlDbType =  System.Data.SqlDbType.NVarChar, 
                    Size = 50,  
                    Value = CurrentUserInfo.PersonID
                },                
                new SqlParameter() {  
                    ParameterName = "@SchoolID", 
                    SqlDbType =  System.Data.SqlDbType.VarChar, 
                    Size = 50,  
                    Value = CurrentUserInfo.SchoolID
                },
                new SqlParameter() {  
                    ParameterName = "@TID",  
                    SqlDbType = System.Data.SqlDbType.UniqueIdentifier,  
                    Size = 16,  
                    Value = pID
                }
            };
            // A supplied transaction must be a SqlTransaction, and the soft delete then commits or
            // rolls back with it.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
        void ICRUDable<TS72_02_ExamDetail_OptionsInfo>.Delete(object pID,IDbTransaction pTran)
        {            
            // The object id must be a boxed Guid or null, or the unboxing cast throws
            // InvalidCastException.
            var paramterTID = (Guid?)pID;            
            Delete(paramterTID,pTran);
        }
        public void Delete(TS72_02_ExamDetail_OptionsInfo[] pEntities,IDbTransaction pTran)
        {
            // This key array is parallel to pEntities, so the same index refers to the same
            // entity.
            Guid?[] primaryKeyArray = new Guid?[pEntities.Length];
	        for (int index = 0; index < pEntities.Length; index++) 
	        {
		        // A null element throws before any SQL is sent, so no row in the batch is marked
		        // deleted.
		        if (pEntities[index] == null) 
		        {
		            throw new ArgumentNullException("pEntity");
		        }
                primaryKeyArray[index] = (Guid?)pEntities[index].TID;
	        }
            Delete(primaryKeyArray, pTran);
        }
        public void Delete(TS72_02_ExamDetail_OptionsInfo[] pEntities)
        {
            Delete(pEntities, null);
        }
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }
        public void Delete(Guid?[] pIDs,IDbTransaction pTran)
        {
            // A null or empty array returns without querying. Otherwise every id is marked deleted
            // by a single UPDATE, so all matching rows change together in one statement.
            if (pIDs == null || pIDs.Length == 0) 
    	    { 
    	        return; 
    	    }
            StringBuilder strIDs = new StringBuilder();
	        foreach (var id in pIDs) 
	        {
                // Each id is quoted and followed by a comma. For example, ids A and B build
                // "'A','B',", and the last comma is dropped below.
                strIDs.AppendFormat("'{0}',", id.ToString());
	        }
            var strSql=new StringBuilder();
            // The guard above ensures at least one entry, so there is always a trailing comma to
            // cut. "'A','B'," becomes "in ('A','B')". The school filter still applies to every id
            // in the list.
            strSql.Append("update [TS72_02_ExamDetail_Options] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + strIDs.ToString().Substring(0, strIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = new SqlParameter[]{
                new SqlParameter() {  
                    ParameterName = "@LastUpdatePersonID", 
                    SqlDbType =  System.Data.SqlDbType.NVarChar, 
                    Size = 50,  
                    Value = CurrentUserInfo.PersonID
                },                
                new SqlParameter() {  
                    ParameterName = "@SchoolID", 
                    SqlDbType =  System.Data.SqlDbType.VarChar, 
                    Size = 50,  
                    Value = CurrentUserInfo.SchoolID
                }
             };
             if (pTran != null)
             {
                 SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
             }
             else
             {
                 SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
             }
        }
        void ICRUDable<TS72_02_ExamDetail_OptionsInfo>.Delete(object[] pIDs,IDbTransaction pTran)
        {            
            // Cast<Guid?> unboxes each element when ToArray enumerates the array. An element that
            // is not a Guid or null throws InvalidCastException there, before any SQL runs.
            var paramterIDs = pIDs.Cast<Guid?>().ToArray();            
            Delete(paramterIDs,pTran);
        }
        void ICRUDable<TS72_02_ExamDetail_OptionsInfo>.Delete(object[] pIDs)
        {            
            // Same conversion as the transactional form, with the delete running as its own
            // command.
            var paramterIDs = pIDs.Cast<Guid?>().ToArray();            
            Delete(paramterIDs,null);
        }
        #endregion
             
        public TS72_02_ExamDetail_OptionsInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();
            // The base filter keeps only non-deleted rows of the current school. The generated
            // WHERE and ORDER BY fragments are appended directly after it, with no separator added
            // here.
            strSql.AppendFormat("select * from [TS72_02_ExamDetail_Options] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            var EntityArrayList = new List<TS72_02_ExamDetail_OptionsInfo>();
            using (var reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Every row is loaded. The order is whatever the appended ORDER BY fragment gives,
                // or the server's order when there is none.
                while (reader.Read())
                {
                    TS72_02_ExamDetail_OptionsInfo entity;
                    Load(reader, out entity);
                    EntityArrayList.Add(entity);
                }
            }
            return EntityArrayList.ToArray();
        }

        public PagedQueryResult<TS72_02_ExamDetail_OptionsInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Builds two statements: a row_number query that returns one page, and a count(1)
            // query over the same filter that gives the total.
            var sbSql = new StringBuilder();
            var sbOrderSql = new StringBuilder();
            var sbCountSql = new StringBuilder();
            // This text starts at " * from" on purpose. The prefix inserted below supplies "select
            // ... as ___rn,", giving "select row_number() over(...) as ___rn, * from ...".
            sbSql.AppendFormat(" * from [TS72_02_ExamDetail_Options]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
            sbCountSql.AppendFormat("select count(1) from [TS72_02_ExamDetail_Options]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                // Each condition is added to both the page query and the count query, so RowCount
                // counts exactly the set being paged.
                foreach (IWhereCondition wc in pWhereConditions)
                {
                    sbSql.AppendFormat(" and {0}", wc.GetExpression());
                    sbCountSql.AppendFormat(" and {0}", wc.GetExpression());
                }
            }
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy ob in pOrderBys)
                {
                    // Field names are bracketed, and any "]" is doubled so a name stays one
                    // identifier. A null FieldName becomes "[]". Any direction other than Asc
                    // becomes desc.
                    sbOrderSql.AppendFormat("[{0}] {1},", (ob.FieldName ?? string.Empty).Replace("]", "]]") , ob.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Removes the trailing comma after the last sort term, for example "[sort]
                // asc,[TID] desc," becomes "[sort] asc,[TID] desc".
                sbOrderSql.Remove(sbOrderSql.Length - 1, 1);
            }
            else
            {
                // Without caller ordering, rows are numbered by TID descending, because
                // row_number() needs an ORDER BY in its over clause.
                sbOrderSql.AppendFormat("[TID] desc");
            }

            // The filtered rows become a derived table numbered by the chosen order, and the outer
            // query then cuts one page from that numbering.
            sbSql.Insert(0, "select * from (select row_number() over(order by " + sbOrderSql.ToString() + ") as ___rn,");
            // Page indexes start at 0. With pPageSize 10 and pCurrentPageIndex 2, the bounds are
            // ___rn > 20 and ___rn <= 30, which returns rows 21 to 30 in numbered order.
            sbSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            var result = new PagedQueryResult<TS72_02_ExamDetail_OptionsInfo>();
            var list = new List<TS72_02_ExamDetail_OptionsInfo>();
            using (var reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    TS72_02_ExamDetail_OptionsInfo entity;
                    Load(reader, out entity);
                    list.Add(entity);
                }
            }
            result.Entities = list.ToArray();
            // The count runs as a separate command after the page reader has been disposed.
            var rowcount = Convert.ToInt32(SQLHelper.ExecuteScalar(sbCountSql.ToString()));
            result.RowCount = rowcount;
            int temp = 0;
            // DivRem plus the remainder check rounds up. With 25 rows and a page size of 10, the
            // quotient is 2 and the remainder 5, so there are 3 pages. With 20 rows there are 2
            // pages, and with 0 rows there are 0. A page size of 0 throws DivideByZeroException
            // here, after the page query has already run.
            result.PageCount = Math.DivRem(rowcount, pPageSize, out temp);
            if (temp > 0)
            {
                result.PageCount++;
            }
            return result;
        }

        /// <summary>
        /// 按照实体类的属进行相等匹配查询
        /// </summary>
        /// <param name="pQueryEntity">查询条件封装实体(实体中null值的属性将被忽略)</param>
        /// <param name="pOrderBys">排序对象,如果不需要排序,该参数可以为null</param>
        /// <returns>符合指定查询条件的结果集</returns>
        public TS72_02_ExamDetail_OptionsInfo[] QueryByEntity(TS72_02_ExamDetail_OptionsInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // An entity with every property null gives no conditions, so the result is every
            // non-deleted row of the current school.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
		    return Query(whereConditions, pOrderBys);
        }
        /// <summary>
        /// 按照实体类的属进行相等匹配的分页查询
        /// </summary>
        /// <param name="pQueryEntity">查询条件封装实体(实体中null值的属性将被忽略)</param>
        /// <param name="pOrderBys">排序对象,如果不需要排序,该参数可以为null</param>
        /// <param name="pPageSize">每页大小</param>
        /// <param name="pCurrentPageIndex">当前页索引(从0开始)</param>
        /// <returns>符合指定查询条件的分页结果集</returns>
        public PagedQueryResult<TS72_02_ExamDetail_OptionsInfo> PagedQueryByEntity(TS72_02_ExamDetail_OptionsInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // The entity's conditions limit both the page rows and the row count, because
            // PagedQuery applies them to both statements.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        /// <summary>
        /// 按照实体类的不为null的属性(此属性值将被用于相等匹配)生成查询条件
        /// </summary>
        /// <param name="pQueryEntity">查询实体</param>
        public static IWhereCondition[] GetWhereConditionByEntity(TS72_02_ExamDetail_OptionsInfo pQueryEntity)
        {
	        // A null pQueryEntity throws NullReferenceException at the first property access.
	        // SchoolID and IsDelete are never turned into conditions here; those filters come only
	        // from the base filter in Query and PagedQuery. Conditions follow the property order
	        // below.
	        var conditionlist = new System.Collections.Generic.List<EqualsCondition>();
            if (pQueryEntity.TID!=null)
            {
                conditionlist.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime!=null)
            {
                conditionlist.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID!=null)
            {
                conditionlist.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime!=null)
            {
                conditionlist.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID!=null)
            {
                conditionlist.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.DetailID!=null)
            {
                conditionlist.Add(new EqualsCondition() { FieldName = "DetailID", Value = pQueryEntity.DetailID });
            }
            if (pQueryEntity.OriginalOptionID!=null)
            {
                conditionlist.Add(new EqualsCondition() { FieldName = "OriginalOptionID", Value = pQueryEntity.OriginalOptionID });
            }
            if (pQueryEntity.OptionText!=null)
            {
                conditionlist.Add(new EqualsCondition() { FieldName = "OptionText", Value = pQueryEntity.OptionText });
            }
            if (pQueryEntity.OptionImg!=null)
            {
                conditionlist.Add(new EqualsCondition() { FieldName = "OptionImg", Value = pQueryEntity.OptionImg });
            }
            if (pQueryEntity.OptionAudio!=null)
            {
                conditionlist.Add(new EqualsCondition() { FieldName = "OptionAudio", Value = pQueryEntity.OptionAudio });
            }
            if (pQueryEntity.Code!=null)
            {
                conditionlist.Add(new EqualsCondition() { FieldName = "Code", Value = pQueryEntity.Code });
            }
            if (pQueryEntity.sort!=null)
            {
                conditionlist.Add(new EqualsCondition() { FieldName = "sort", Value = pQueryEntity.sort });
            }
            return conditionlist.ToArray();
        }
        
        public static void Load(IDataReader pReader, out TS72_02_ExamDetail_OptionsInfo pInstance)
        {
            // Builds a new entity for the reader's current row, so the caller must already have
            // called Read. A new PersistenceHandle is attached and its Load is called before the
            // fields are copied. Columns are looked up by name, so the query must return every
            // column read below, which select * does.
            pInstance=new TS72_02_ExamDetail_OptionsInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();            
            // DBNull columns are skipped and leave the property at its default. Non-null values
            // are unboxed directly, so each column's stored type must match: uniqueidentifier to
            // Guid?, int to int?, datetime to DateTime?, and text types to string. Any other type
            // throws InvalidCastException.
            if (pReader["TID"]!=DBNull.Value)
            {
                pInstance.TID = (Guid?)pReader["TID"];
            }
            if (pReader["SchoolID"]!=DBNull.Value)
            {
                pInstance.SchoolID = (string)pReader["SchoolID"];
            }
            if (pReader["CreateDateTime"]!=DBNull.Value)
            {
                pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            }
            if (pReader["CreatePersonID"]!=DBNull.Value)
            {
                pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            }
            if (pReader["LastUpdateDateTime"]!=DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            }
            if (pReader["LastUpdatePersonID"]!=DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            }
            if (pReader["IsDelete"]!=DBNull.Value)
            {
                // A boxed int unboxes to int?. If the column held a different integer type, such
                // as bigint or tinyint, this cast would throw instead of converting.
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            }
            if (pReader["DetailID"]!=DBNull.Value)
            {
                pInstance.DetailID = (string)pReader["DetailID"];
            }
            if (pReader["OriginalOptionID"]!=DBNull.Value)
            {
                pInstance.OriginalOptionID = (string)pReader["OriginalOptionID"];
            }
            if (pReader["OptionText"]!=DBNull.Value)
            {
                pInstance.OptionText = (string)pReader["OptionText"];
            }
            if (pReader["OptionImg"]!=DBNull.Value)
            {
                pInstance.OptionImg = (string)pReader["OptionImg"];
            }
            if (pReader["OptionAudio"]!=DBNull.Value)
            {
                pInstance.OptionAudio = (string)pReader["OptionAudio"];
            }
            if (pReader["Code"]!=DBNull.Value)
            {
                pInstance.Code = (string)pReader["Code"];
            }
            if (pReader["sort"]!=DBNull.Value)
            {
                // The sort column has the same rule as IsDelete: a boxed int unboxes to int?, and
                // any other stored type throws.
                pInstance.sort = (int?)pReader["sort"];
            }
        }
    }
}
