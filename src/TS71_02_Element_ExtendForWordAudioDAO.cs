/*
 * Maps the TS71_02_Element_ExtendForWordAudio table to TS71_02_Element_ExtendForWordAudioInfo
 * entities, giving create, read, update, soft delete and filtered or paged queries through
 * SQLHelper. Every read, update and delete is limited to the SchoolID of the CurrentUserInfo
 * passed in through the base constructor. Writes stamp that user's PersonID and the current time
 * onto the audit columns. Deletes never remove rows; they set IsDelete to 1, and every read except
 * GetAll(true) skips such rows. The many overloads funnel into a few core methods: a null
 * transaction selects the SQLHelper overload without a transaction, and every reader-based method
 * builds its entities through the static Load.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{	
	/// <summary>
	/// 数据访问对象：TS71_02_Element_ExtendForWordAudio
	/// </summary>
	public class TS71_02_Element_ExtendForWordAudioDAO : BaseWSDAO, ICRUDable<TS71_02_Element_ExtendForWordAudioInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS71_02_Element_ExtendForWordAudioInfo>
	{
        #region 构造

        /// <summary>
        /// The user info handed to the base class becomes CurrentUserInfo, whose SchoolID and
        /// PersonID scope and stamp the statements issued below.
        /// </summary>
        public TS71_02_Element_ExtendForWordAudioDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        #endregion

        #region ICRUDable<TS71_02_Element_ExtendForWordAudioInfo> 成员

        public void Create(TS71_02_Element_ExtendForWordAudioInfo pEntity)
        {
            this.Create(pEntity, null);
        }
        /// <summary>
        /// Core insert; callers must set TID beforehand, because the key is taken from the entity
        /// and is never generated here.
        /// </summary>
        public void Create(TS71_02_Element_ExtendForWordAudioInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // The entity is changed in place: school, audit stamps and IsDelete=0 overwrite
            // whatever the caller set, so afterwards the object holds what was written.
            // DateTime.Now is read twice, so the create and update times can differ by a few
            // ticks.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = System.DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;

            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("insert into [TS71_02_Element_ExtendForWordAudio](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ele_ID],[AudioUrl],[sort]");
            strSql.Append(")");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ele_ID,@AudioUrl,@sort);");

            // Positions here must stay aligned with the index-based assignments below; adding a
            // column means touching the column list, the values list, this array and the
            // assignments together.
            SqlParameter[] parameters =  {				
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50),				
				new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),				
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),				
				new SqlParameter("@IsDelete",SqlDbType.Int,4),
				new SqlParameter("@ele_ID",SqlDbType.VarChar,50),				
				new SqlParameter("@AudioUrl",SqlDbType.VarChar,150),				
				new SqlParameter("@sort",SqlDbType.Int,4)};
			
			parameters[0].Value = pEntity.TID;			
			parameters[1].Value = pEntity.SchoolID;			
			parameters[2].Value = pEntity.CreateDateTime;			
			parameters[3].Value = pEntity.CreatePersonID;			
			parameters[4].Value = pEntity.LastUpdateDateTime;			
			parameters[5].Value = pEntity.LastUpdatePersonID;			
			parameters[6].Value = pEntity.IsDelete;			
			parameters[7].Value = pEntity.ele_ID;			
			parameters[8].Value = pEntity.AudioUrl;			
			parameters[9].Value = pEntity.sort;			

			// A supplied transaction is cast to SqlTransaction, so any other IDbTransaction
			// implementation throws InvalidCastException.
			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
			}
        }

        /// <summary>
        /// Returns null both for a null ID and when no live row with that key exists.
        /// </summary>
        public TS71_02_Element_ExtendForWordAudioInfo GetByID(Guid? pID)
        {
            if (null == pID)
            {
                return null;
            }

            string strID = pID.ToString();
            
            System.Text.StringBuilder strSql=new System.Text.StringBuilder();
            // Key and school are matched together, so an ID that belongs to another school returns
            // null just like a missing one.
            strSql.Append("select * from [TS71_02_Element_ExtendForWordAudio] where [TID]='" + strID + "' and IsDelete=0 and SchoolID='"+CurrentUserInfo.SchoolID+"'");

            TS71_02_Element_ExtendForWordAudioInfo result = null;
            
            // Only the first row is loaded; the break leaves the loop after it, so any further
            // rows are ignored.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS71_02_Element_ExtendForWordAudioDAO.Load(reader, out result);
                    
                    break;
                }
            }
		    
            return result;
        }

        /// <summary>
        /// Unboxes the object key: a boxed Guid or null works, and any other type throws
        /// InvalidCastException.
        /// </summary>
        TS71_02_Element_ExtendForWordAudioInfo ICRUDable<TS71_02_Element_ExtendForWordAudioInfo>.GetByID(object pID)
        {
            Guid? id = (Guid?)pID;
            return GetByID(id);
        }

        public TS71_02_Element_ExtendForWordAudioInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();

            // The 1=1 placeholder keeps the appended " and SchoolID=..." valid when no IsDelete
            // filter is wanted.
            if (pIncludeDeleted)
            {
                strSql.Append("select * from [TS71_02_Element_ExtendForWordAudio] where 1=1 " + " and SchoolID='" + CurrentUserInfo.SchoolID + "'");
            }
            else
            {
                strSql.Append("select * from [TS71_02_Element_ExtendForWordAudio] where IsDelete=0 " + " and SchoolID='" + CurrentUserInfo.SchoolID + "'");
            }

            // No matching rows yields an empty array, not null.
            List<TS71_02_Element_ExtendForWordAudioInfo> result = new List<TS71_02_Element_ExtendForWordAudioInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS71_02_Element_ExtendForWordAudioInfo instance;
                    TS71_02_Element_ExtendForWordAudioDAO.Load(reader, out instance);
                    result.Add(instance);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Live rows only.
        /// </summary>
        public TS71_02_Element_ExtendForWordAudioInfo[] GetAll()
        {
            return this.GetAll(false);
        }

        /// <summary>
        /// Sets all five editable columns from the entity in one statement; create-time columns and
        /// IsDelete are never changed here. UpdateNotNull is the variant that leaves null
        /// properties untouched.
        /// </summary>
        public void Update(TS71_02_Element_ExtendForWordAudioInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // SchoolID is forced to the current user's value and the WHERE clause requires it, so
            // a TID that belongs to another school matches nothing and no row changes.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            System.Text.StringBuilder strSql = new System.Text.StringBuilder();			
			strSql.Append("update [TS71_02_Element_ExtendForWordAudio] set ");
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ele_ID]=@ele_ID,[AudioUrl]=@AudioUrl,[sort]=@sort");	
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			// The order here must match the parameters[i] assignments below; @TID and @SchoolID
			// come last because they feed the WHERE clause.
			SqlParameter[] parameters =  {							
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),				
				new SqlParameter("@ele_ID",SqlDbType.VarChar,50),				
				new SqlParameter("@AudioUrl",SqlDbType.VarChar,150),				
				new SqlParameter("@sort",SqlDbType.Int,4),				
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
						
			parameters[0].Value = pEntity.LastUpdateDateTime;			
			parameters[1].Value = pEntity.LastUpdatePersonID;			
			parameters[2].Value = pEntity.ele_ID;			
			parameters[3].Value = pEntity.AudioUrl;			
			parameters[4].Value = pEntity.sort;			
			parameters[5].Value = pEntity.TID;
			parameters[6].Value = pEntity.SchoolID;			

			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
			}
        }

        public void Update(TS71_02_Element_ExtendForWordAudioInfo pEntity)
        {
            this.Update(pEntity, null);
        }

        public void UpdateNotNull(TS71_02_Element_ExtendForWordAudioInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // These stamps are applied before the checks below, so LastUpdateDateTime is non-null
            // when it is tested and is included in the SET list.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            bool isDirty = false;
			List<SqlParameter> ls_p=new List<SqlParameter> ();
            StringBuilder strSql=new StringBuilder();
			strSql.Append("update [TS71_02_Element_ExtendForWordAudio] set ");
			
			if (pEntity.LastUpdateDateTime !=null ) 
			{
				strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter param = new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
                param.Value = pEntity.LastUpdateDateTime;
                ls_p.Add(param);
                isDirty = true;
                
			}
			
			if (pEntity.LastUpdatePersonID !=null ) 
			{
				strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter param = new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
                param.Value = pEntity.LastUpdatePersonID;
                ls_p.Add(param);
                isDirty = true;
                
			}
			
			if (pEntity.ele_ID !=null ) 
			{
				strSql.Append("[ele_ID]=@ele_ID,");
				SqlParameter param = new SqlParameter("@ele_ID",SqlDbType.VarChar,50);
                param.Value = pEntity.ele_ID;
                ls_p.Add(param);
                isDirty = true;
                
			}
			
			if (pEntity.AudioUrl !=null ) 
			{
				strSql.Append("[AudioUrl]=@AudioUrl,");
				SqlParameter param = new SqlParameter("@AudioUrl",SqlDbType.VarChar,150);
                param.Value = pEntity.AudioUrl;
                ls_p.Add(param);
                isDirty = true;
                
			}
			
			if (pEntity.sort !=null ) 
			{
				strSql.Append("[sort]=@sort,");
				SqlParameter param = new SqlParameter("@sort",SqlDbType.Int,4);
                param.Value = pEntity.sort;
                ls_p.Add(param);
                isDirty = true;
                
			}
			

			// With nothing to set, no statement is sent.
			if (!isDirty)
			{
				return;
			}

			// Drops the trailing comma left by the last included column, e.g. "set
			// [ele_ID]=@ele_ID,[sort]=@sort," becomes "set [ele_ID]=@ele_ID,[sort]=@sort".
			strSql.Remove(strSql.Length-1, 1);

            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter param2 = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            param2.Value = pEntity.TID;
            ls_p.Add(param2);
            SqlParameter param3 = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // Taken from CurrentUserInfo directly; it equals pEntity.SchoolID, which was
            // overwritten above.
            param3.Value = CurrentUserInfo.SchoolID;
            ls_p.Add(param3);

			if(pTran != null)
			{
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), ls_p.ToArray());
			}
			else
			{
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), ls_p.ToArray());
			}
        }

        public void UpdateNotNull(TS71_02_Element_ExtendForWordAudioInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// 假删除
        /// </summary>
        public void Delete(TS71_02_Element_ExtendForWordAudioInfo pEntity)
        {
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// 假删除
        /// </summary>
        public void Delete(TS71_02_Element_ExtendForWordAudioInfo pEntity, IDbTransaction pTran)
        {
            // Same argument name as the other overloads, so callers see "pEntity" whichever entry
            // point they used.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // A null key is rejected here, while Delete(Guid?, ...) treats a null key as a no-op.
            if (!pEntity.TID.HasValue)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 假删除
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null ID does nothing rather than throwing.
            if (null == pID)
            {
                return;
            }

            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Soft delete: the row stays but IsDelete becomes 1. The timestamp comes from the
            // database clock via getdate(), not from the application's DateTime.Now used by Create
            // and Update. Deleting an already deleted row only refreshes these stamps.
            strSql.AppendFormat("update [TS71_02_Element_ExtendForWordAudio] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters =  { 
                new SqlParameter(){ParameterName="@LastUpdatePersonID", SqlDbType=SqlDbType.NVarChar, Size=50, Value=CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID", SqlDbType=SqlDbType.VarChar, Size=50, Value=CurrentUserInfo.SchoolID},
                new SqlParameter(){ParameterName="@TID", SqlDbType=SqlDbType.UniqueIdentifier, Size=16, Value=pID}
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

        void ICRUDable<TS71_02_Element_ExtendForWordAudioInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // Unboxes the key like the GetByID bridge: a boxed Guid or null works, and other types
            // throw InvalidCastException.
            Guid? id=(Guid?)pID;
            this.Delete(id, pTran);
        }

        /// <summary>
        /// 假删除
        /// </summary>
        public void Delete(TS71_02_Element_ExtendForWordAudioInfo[] pEntities, IDbTransaction pTran)
        {
            // Collects keys in input order; a null entity throws, but a null TID is passed on to
            // the array overload without a check.
            Guid?[] IDs = new Guid?[pEntities.Length];

            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                IDs[i] = pEntities[i].TID;
            }
            this.Delete(IDs, pTran);
        }

        public void Delete(TS71_02_Element_ExtendForWordAudioInfo[] pEntities)
        {
            this.Delete(pEntities, null);
        }

        /// <summary>
        /// 假删除
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// 假删除
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array does nothing, which also keeps the Substring below from
            // running on an empty string.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            // Each key is written as a quoted literal for the IN list: for two IDs a and b the
            // loop yields "'a','b',", and the Substring below drops the final comma.
            StringBuilder IDStr = new StringBuilder();
            foreach (var id in pIDs)
            {
                IDStr.AppendFormat("'{0}',", id.ToString());
            }

            System.Text.StringBuilder strSql = new System.Text.StringBuilder();

            // All listed rows are flagged in one statement, restricted to the current school like
            // the single-row delete.
            strSql.Append("update [TS71_02_Element_ExtendForWordAudio] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
               " where [TID] in (" + IDStr.ToString().Substring(0, IDStr.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters =  { 
                new SqlParameter(){ParameterName="@LastUpdatePersonID", SqlDbType=SqlDbType.NVarChar, Size=50, Value=CurrentUserInfo.PersonID},
                                        new SqlParameter(){ParameterName="@SchoolID", SqlDbType=SqlDbType.VarChar, Size=50, Value=CurrentUserInfo.SchoolID}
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
        void ICRUDable<TS71_02_Element_ExtendForWordAudioInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element, so every item must be a boxed Guid or null, or the
            // enumeration throws InvalidCastException.
            Guid?[] id = pIDs.Cast<Guid?>().ToArray();
            this.Delete(id, pTran);
        }
        void ICRUDable<TS71_02_Element_ExtendForWordAudioInfo>.Delete(object[] pIDs)
        {
            Guid?[] id = pIDs.Cast<Guid?>().ToArray();
            this.Delete(id, null);
        }
        #endregion

        #region IQueryable<TS71_02_Element_ExtendForWordAudioInfo> 成员

        /// <summary>
        /// The live-row and school filters come first, SQLUtil's WHERE text is appended directly
        /// after them, and its ORDER BY text follows.
        /// </summary>
        public TS71_02_Element_ExtendForWordAudioInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select * from [TS71_02_Element_ExtendForWordAudio] where [IsDelete]=0 and [SchoolID]='" + CurrentUserInfo.SchoolID + "' ");
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<TS71_02_Element_ExtendForWordAudioInfo> result = new List<TS71_02_Element_ExtendForWordAudioInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS71_02_Element_ExtendForWordAudioInfo instance;
                    TS71_02_Element_ExtendForWordAudioDAO.Load(reader, out instance);
                    result.Add(instance);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// pCurrentPageIndex is zero-based: a page covers row numbers above pPageSize*index up to
        /// and including pPageSize*(index+1), so size 10 and index 2 gives rows 21 to 30. Two
        /// queries run: one for the page and one that counts every matching row.
        /// </summary>
        public PagedQueryResult<TS71_02_Element_ExtendForWordAudioInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            System.Text.StringBuilder strSql1 = new System.Text.StringBuilder();
            System.Text.StringBuilder strSql2 = new System.Text.StringBuilder();
            System.Text.StringBuilder strSql3 = new System.Text.StringBuilder();

            // strSql1 starts without "select" because the row_number wrapper is inserted in front
            // of it once the ORDER BY text is known.
            strSql1.Append(" * from [TS71_02_Element_ExtendForWordAudio]  where [IsDelete]=0 and [SchoolID]='" + CurrentUserInfo.SchoolID + "'  ");
            strSql2.Append("select count(1) from [TS71_02_Element_ExtendForWordAudio]  where [IsDelete]=0 and [SchoolID]='" + CurrentUserInfo.SchoolID + "'  ");

            // Each condition is ANDed onto both the page query and the count query, so the count
            // covers the same rows that are being paged.
            if (pWhereConditions != null)
            {
                foreach(IWhereCondition condition in pWhereConditions)
                {
                    strSql1.AppendFormat(" and {0}", condition.GetExpression());
                    strSql2.AppendFormat(" and {0}", condition.GetExpression());
                }
            }
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy orderBy in pOrderBys)
                {
                    // Each field name is bracketed after any "]" is doubled, so the name stays a
                    // single identifier; any direction other than Asc becomes desc.
                    strSql3.AppendFormat("[{0}] {1},", QuoteIdentifierPart(orderBy.FieldName), orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Removes the comma after the last ORDER BY item.
                strSql3.Remove(strSql3.Length - 1, 1);
            }
            else
            {
                // row_number() needs an ORDER BY, so TID descending is the default when none is
                // given.
                strSql3.AppendFormat("[TID] desc");
            }
            // After this insert the text reads "select * from (select row_number() over(order by
            // ...) as ___rn, * from [table] where ..."; the next line closes the derived table as
            // a, keeps only this page's row numbers and sorts by them.
            strSql1.Insert(0, "select * from (select row_number() over(order by " + strSql3.ToString() + ") as ___rn,");
            strSql1.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<TS71_02_Element_ExtendForWordAudioInfo> result = new PagedQueryResult<TS71_02_Element_ExtendForWordAudioInfo>();

            List<TS71_02_Element_ExtendForWordAudioInfo> ls_resul = new List<TS71_02_Element_ExtendForWordAudioInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql1.ToString()))
            {
                while (reader.Read())
                {
                    TS71_02_Element_ExtendForWordAudioInfo instance;
                    TS71_02_Element_ExtendForWordAudioDAO.Load(reader, out instance);
                    ls_resul.Add(instance);
                }
            }

                // Entities holds only the current page and may be empty when the index is past the
                // last page.
                result.Entities =ls_resul. ToArray();

            // RowCount is the total over all pages, not the length of Entities.
            int rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(strSql2.ToString()));
            result.RowCount = rowCount;

            int remainder = 0;
            // Ceiling division: 25 rows at 10 per page gives 2 remainder 5, raised to 3 pages; 20
            // rows gives exactly 2. A pPageSize of 0 makes DivRem throw DivideByZeroException
            // after both queries have run.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out remainder);

            if (remainder > 0)
            {
                result.PageCount++;
            }

            return result;
        }

        
        /// <summary>
        /// Escapes a name for use inside square brackets: "a]b" becomes "a]]b", which the caller
        /// wraps as [a]]b]. Null passes through as null.
        /// </summary>
        private static string QuoteIdentifierPart(string pName)
        {
            return pName == null ? null : pName.Replace("]", "]]");
        }

        /// <summary>
        /// Equality filters from the entity's non-null properties, on top of the fixed live-row and
        /// school filters inside Query.
        /// </summary>
        public TS71_02_Element_ExtendForWordAudioInfo[] QueryByEntity(TS71_02_Element_ExtendForWordAudioInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            return Query(GetWhereConditionByEntity(pQueryEntity), pOrderBys);
        }
        
        public PagedQueryResult<TS71_02_Element_ExtendForWordAudioInfo> PagedQueryByEntity(TS71_02_Element_ExtendForWordAudioInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }
	
		/// <summary>
		/// Turns each non-null property into an equality condition. SchoolID and IsDelete are
		/// skipped because the query methods add their own filters for them. An entity with every
		/// listed property null yields an empty array, and pQueryEntity itself must not be null.
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(TS71_02_Element_ExtendForWordAudioInfo pQueryEntity)
        {
            List<EqualsCondition> whereConditions = new List<EqualsCondition>();

			if (pQueryEntity.TID !=null ) 
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "TID", Value=pQueryEntity.TID });
			}
			
			if (pQueryEntity.CreateDateTime !=null ) 
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value=pQueryEntity.CreateDateTime });
			}
			
			if (pQueryEntity.CreatePersonID !=null ) 
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value=pQueryEntity.CreatePersonID });
			}
			
			if (pQueryEntity.LastUpdateDateTime !=null ) 
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value=pQueryEntity.LastUpdateDateTime });
			}
			
			if (pQueryEntity.LastUpdatePersonID !=null ) 
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value=pQueryEntity.LastUpdatePersonID });
			}
			
			if (pQueryEntity.ele_ID !=null ) 
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "ele_ID", Value=pQueryEntity.ele_ID });
			}
			
			if (pQueryEntity.AudioUrl !=null ) 
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "AudioUrl", Value=pQueryEntity.AudioUrl });
			}
			
			if (pQueryEntity.sort !=null ) 
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "sort", Value=pQueryEntity.sort });
			}
			

            return whereConditions.ToArray();
        }
        

       #endregion

		#region load
        /// <summary>
        /// Builds one entity from the reader's current row, so callers must have called Read first.
        /// A new PersistenceHandle is attached and its Load called before any field is set. Columns
        /// are looked up by name, so the result set must contain all ten, and a DBNull leaves its
        /// property unassigned.
        /// </summary>
        public static void Load(IDataReader pReader, out TS71_02_Element_ExtendForWordAudioInfo pInstance)
        {
            pInstance = new TS71_02_Element_ExtendForWordAudioInfo();
            
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();


			if (pReader["TID"] != DBNull.Value) 
			{
				// Each cast assumes the column type matches: uniqueidentifier to Guid?, datetime
				// to DateTime?, int to Int32? and varchar to String; a different stored type
				// throws InvalidCastException.
				pInstance.TID = (System.Guid?)pReader["TID"];
			}
						
			if (pReader["SchoolID"] != DBNull.Value) 
			{
				pInstance.SchoolID = (System.String)pReader["SchoolID"];
			}
						
			if (pReader["CreateDateTime"] != DBNull.Value) 
			{
				pInstance.CreateDateTime = (System.DateTime?)pReader["CreateDateTime"];
			}
						
			if (pReader["CreatePersonID"] != DBNull.Value) 
			{
				pInstance.CreatePersonID = (System.String)pReader["CreatePersonID"];
			}
						
			if (pReader["LastUpdateDateTime"] != DBNull.Value) 
			{
				pInstance.LastUpdateDateTime = (System.DateTime?)pReader["LastUpdateDateTime"];
			}
						
			if (pReader["LastUpdatePersonID"] != DBNull.Value) 
			{
				pInstance.LastUpdatePersonID = (System.String)pReader["LastUpdatePersonID"];
			}
						
			if (pReader["IsDelete"] != DBNull.Value) 
			{
				pInstance.IsDelete = (System.Int32?)pReader["IsDelete"];
			}
						
			if (pReader["ele_ID"] != DBNull.Value) 
			{
				pInstance.ele_ID = (System.String)pReader["ele_ID"];
			}
						
			if (pReader["AudioUrl"] != DBNull.Value) 
			{
				pInstance.AudioUrl = (System.String)pReader["AudioUrl"];
			}
						
			if (pReader["sort"] != DBNull.Value) 
			{
				pInstance.sort = (System.Int32?)pReader["sort"];
			}
		}
        #endregion
    }
}
