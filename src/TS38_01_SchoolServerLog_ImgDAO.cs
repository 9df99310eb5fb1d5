/*
 * Reads and writes image rows that belong to a school server log, with every read and write scoped
 * to the current user's school and deletions done as soft deletes. Create, Update and
 * UpdateNotNull stamp audit fields from CurrentUserInfo and the local clock onto the passed entity
 * before building a parameterised statement. The Delete overloads funnel into two methods that set
 * IsDelete=1 rather than removing rows. Query, PagedQuery and GetByID hide rows with IsDelete=1,
 * while GetAll(true) returns them. Every read turns reader rows into entities through Load. Each
 * write takes an optional transaction; when it is null, the SQLHelper overload without a
 * transaction runs the statement instead.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;

using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Entity;
using DALMERO.DAL.Base;
using DALMERO.Utility;

namespace DALMERO.DAL
{
	/// <summary>
	/// TS38_01_SchoolServerLog_Img data access object implementation.
	/// </summary>
    public class TS38_01_SchoolServerLog_ImgDAO: BaseWSDAO,ICRUDable<TS38_01_SchoolServerLog_ImgInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS38_01_SchoolServerLog_ImgInfo>
    {
		
		#region Constructor(s)
		
		/// <summary>
        /// Creates a new instance of TS38_01_SchoolServerLog_ImgDAO class.
        /// </summary>
        /// <param name="pUserInfo">Client user info.</param>
        public TS38_01_SchoolServerLog_ImgDAO(WSUserInfo pUserInfo):base(pUserInfo)
        {
        }
		
		#endregion
		
		#region ICRUDable<TS38_01_SchoolServerLog_ImgEntity> Members
		
		/// <summary>
        /// Creates a new image entity record.
        /// </summary>
        /// <param name="pEntity">TS38_01_SchoolServerLog_ImgEntity type image entity.</param>		
        public void Create(TS38_01_SchoolServerLog_ImgInfo pEntity)
        {
            // Passing null sends the insert through the non-transactional branch of the
            // two-argument overload.
            Create(pEntity,null);
        }
        public void Create(TS38_01_SchoolServerLog_ImgInfo pEntity, IDbTransaction pTran)
        {
            // The passed entity is changed in place: SchoolID, both audit pairs and IsDelete are
            // overwritten, so after the call the caller's object holds the values that were
            // inserted.
            if (pEntity == null) { throw new ArgumentNullException("pEntity"); }
			pEntity.SchoolID=CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime=System.DateTime.Now;
			pEntity.CreatePersonID=CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime=System.DateTime.Now;
			pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
			// A new row starts with IsDelete=0, so reads that filter on IsDelete=0 return it.
			pEntity.IsDelete=0;
			
			StringBuilder m_StringBuilder = new StringBuilder();
            // The column list here and the value list below must stay in the same order. TID is
            // inserted as given by the caller; this method does not generate one.
            m_StringBuilder.Append("insert into [TS38_01_SchoolServerLog_Img](");
			m_StringBuilder.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[LogID],[ImgUrl])");
			m_StringBuilder.Append(" values (");
			m_StringBuilder.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@LogID,@ImgUrl);");
			
			// Array positions 0 to 8 are matched by index in the assignments below. Adding a
			// column means changing the column list, this array and the assignments together.
			SqlParameter[] m_SqlParameterArray = new SqlParameter[]{
			new SqlParameter("@TID",System.Data.SqlDbType.UniqueIdentifier,16),new SqlParameter("@SchoolID",System.Data.SqlDbType.VarChar,50),new SqlParameter("@CreateDateTime",System.Data.SqlDbType.DateTime,8),new SqlParameter("@CreatePersonID",System.Data.SqlDbType.VarChar,50),new SqlParameter("@LastUpdateDateTime",System.Data.SqlDbType.DateTime,8),new SqlParameter("@LastUpdatePersonID",System.Data.SqlDbType.VarChar,50),new SqlParameter("@IsDelete",System.Data.SqlDbType.Int,4),new SqlParameter("@LogID",System.Data.SqlDbType.VarChar,50),new SqlParameter("@ImgUrl",System.Data.SqlDbType.VarChar,200)}; 
			m_SqlParameterArray[0].Value = pEntity.TID;
			m_SqlParameterArray[1].Value = pEntity.SchoolID;
			m_SqlParameterArray[2].Value = pEntity.CreateDateTime;
			m_SqlParameterArray[3].Value = pEntity.CreatePersonID;
			m_SqlParameterArray[4].Value = pEntity.LastUpdateDateTime;
			m_SqlParameterArray[5].Value = pEntity.LastUpdatePersonID;
			m_SqlParameterArray[6].Value = pEntity.IsDelete;
			m_SqlParameterArray[7].Value = pEntity.LogID;
			m_SqlParameterArray[8].Value = pEntity.ImgUrl;

			// A non-null transaction is cast to SqlTransaction, so passing any other
			// IDbTransaction type throws InvalidCastException before anything runs.
			if(pTran!=null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, m_StringBuilder.ToString(), m_SqlParameterArray);
				
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, m_StringBuilder.ToString(), m_SqlParameterArray);
			}
        }
		
		/// <summary>
        /// Gets a TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <param name="pID">The primary key property value.</param>
        /// <returns>A TS38_01_SchoolServerLog_ImgEntity type image entity.</returns>
        public TS38_01_SchoolServerLog_ImgInfo GetByID(Guid? pID)
        {
            // A null key returns null without querying the database.
            if (pID == null) { return null; }
            // Guid formats as the 36-character hyphenated form, which is placed between quotes in
            // the WHERE clause.
            string m_string_Key=pID.ToString();

            
            StringBuilder m_StringBuilder = new StringBuilder();
            // A row that is soft-deleted or belongs to another school is treated exactly like a
            // missing row, and the method returns null.
            m_StringBuilder.AppendFormat("select * from [TS38_01_SchoolServerLog_Img] where [TID]='{0}' and IsDelete=0 and SchoolID=@SchoolID ", m_string_Key); //Primary Key search.

            TS38_01_SchoolServerLog_ImgInfo m_TS38_01_SchoolServerLog_ImgInfo_Temp  = null;

            using (SqlDataReader m_SqlDataReader = SQLHelper.ExecuteReader(CommandType.Text, m_StringBuilder.ToString(), new SqlParameter("@SchoolID", SqlDbType.VarChar, 50) { Value = CurrentUserInfo.SchoolID }))
            {
                // The break after the first Load means at most one row is mapped. If no row comes
                // back, the temp stays null and null is returned.
                while (m_SqlDataReader.Read())//if only one result,direct read,it is faster than invoke read method.
                { 
                    Load(m_SqlDataReader, out m_TS38_01_SchoolServerLog_ImgInfo_Temp);
                    break;
                }
            }

            return m_TS38_01_SchoolServerLog_ImgInfo_Temp;
        }
		
		/// <summary>
		/// The object key is unboxed to Guid?. A boxed Guid or null is accepted, and any other type
		/// throws InvalidCastException.
		/// </summary>
		TS38_01_SchoolServerLog_ImgInfo ICRUDable<TS38_01_SchoolServerLog_ImgInfo>.GetByID(object pID)
        {
			Guid? m_TID = (Guid?)pID;
			return GetByID( m_TID);
        }
		
		/// <summary>
        /// Gets a collection of TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
		/// <param name="pIncludeDeleted">whether includ the deleted records.</param>
        /// <returns>A collection of TS38_01_SchoolServerLog_ImgEntity type image entity.</returns>
        public TS38_01_SchoolServerLog_ImgInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder m_StringBuilder = new StringBuilder();
			// Including deleted rows drops only the IsDelete filter; the result is still limited
			// to the current school.
			if (pIncludeDeleted)
			{
				m_StringBuilder.AppendFormat("select * from [TS38_01_SchoolServerLog_Img] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
			}
			else
			{
				m_StringBuilder.AppendFormat("select * from [TS38_01_SchoolServerLog_Img] where IsDelete=0  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
			}

            List<TS38_01_SchoolServerLog_ImgInfo> m_List_TS38_01_SchoolServerLog_ImgInfo = new List<TS38_01_SchoolServerLog_ImgInfo>();

            // Each row is mapped through Load. No matching rows gives an empty array, not null.
            using (SqlDataReader m_SqlDataReader = SQLHelper.ExecuteReader(m_StringBuilder.ToString()))
            {
                while (m_SqlDataReader.Read())
                {
                    TS38_01_SchoolServerLog_ImgInfo m_TS38_01_SchoolServerLog_ImgInfo;
                    Load(m_SqlDataReader, out m_TS38_01_SchoolServerLog_ImgInfo);
                    m_List_TS38_01_SchoolServerLog_ImgInfo.Add(m_TS38_01_SchoolServerLog_ImgInfo);
                }
            }

            return m_List_TS38_01_SchoolServerLog_ImgInfo.ToArray();
        }
		
		/// <summary>
        /// Gets a collection of TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <returns>A collection of TS38_01_SchoolServerLog_ImgEntity type image entity.</returns>
        public TS38_01_SchoolServerLog_ImgInfo[] GetAll()
        {
			// The parameterless form excludes soft-deleted rows.
			return GetAll(false);
        }
		
		/// <summary>
        /// Updates a TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <param name="pEntity">A TS38_01_SchoolServerLog_ImgEntity type image entity.</param>        
        public void Update(TS38_01_SchoolServerLog_ImgInfo pEntity,IDbTransaction pTran)
        {
            // Only LastUpdateDateTime, LastUpdatePersonID, LogID and ImgUrl appear in the SET
            // list. Creation fields, SchoolID and IsDelete cannot be changed here. LogID and
            // ImgUrl are written from the entity whatever their values; UpdateNotNull is the form
            // that skips null properties.
            if (pEntity == null) { throw new ArgumentNullException("pEntity"); }
			pEntity.SchoolID=CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime=System.DateTime.Now;
			pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
			
			StringBuilder m_StringBuilder = new StringBuilder();
            m_StringBuilder.Append("update [TS38_01_SchoolServerLog_Img] set ");
			m_StringBuilder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[LogID]=@LogID,[ImgUrl]=@ImgUrl");
			// The row must match both TID and the current school. A TID of another school, or one
			// that does not exist, updates zero rows, and the affected count is discarded.
			m_StringBuilder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			// Indexes 0 to 5 line up with the assignments below. @TID and @SchoolID come last,
			// matching the WHERE clause.
			SqlParameter[] m_SqlParameterArray = new SqlParameter[]{
			new SqlParameter("@LastUpdateDateTime",System.Data.SqlDbType.DateTime,8),new SqlParameter("@LastUpdatePersonID",System.Data.SqlDbType.VarChar,50),new SqlParameter("@LogID",System.Data.SqlDbType.VarChar,50),new SqlParameter("@ImgUrl",System.Data.SqlDbType.VarChar,200),new SqlParameter("@TID",System.Data.SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@SchoolID",System.Data.SqlDbType.VarChar,50)}; 
			m_SqlParameterArray[0].Value = pEntity.LastUpdateDateTime;
			m_SqlParameterArray[1].Value = pEntity.LastUpdatePersonID;
			m_SqlParameterArray[2].Value = pEntity.LogID;
			m_SqlParameterArray[3].Value = pEntity.ImgUrl;
			m_SqlParameterArray[4].Value = pEntity.TID;
			// This is the school just copied from CurrentUserInfo, so the caller's SchoolID never
			// selects the row.
			m_SqlParameterArray[5].Value = pEntity.SchoolID;

			if(pTran!=null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, m_StringBuilder.ToString(), m_SqlParameterArray);
				
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, m_StringBuilder.ToString(), m_SqlParameterArray);
			}
        }
		
		/// <summary>
        /// Updates a TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <param name="pEntity">A TS38_01_SchoolServerLog_ImgEntity type image entity.</param>        
        public void Update(TS38_01_SchoolServerLog_ImgInfo pEntity)
        {
            // Forwards with no transaction.
            Update( pEntity,null);
        }
		
		/// <summary>
        /// Updates a TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <param name="pEntity">A TS38_01_SchoolServerLog_ImgEntity type image entity.</param>        
        public void UpdateNotNull(TS38_01_SchoolServerLog_ImgInfo pEntity,IDbTransaction pTran)
        {
			// The SET clause is built only from properties that are not null, so this method
			// cannot set a column to NULL.
			if (pEntity == null) { throw new ArgumentNullException("pEntity"); }
			pEntity.SchoolID=CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime=System.DateTime.Now;
			pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;

			// This flag records whether any assignment was added. Without any assignment the
			// statement would be "set  where", so the method returns early instead.
			bool m_bool_isSetProperty = false;
			List<SqlParameter> m_List_SqlParameter = new List<SqlParameter>();			
            StringBuilder m_StringBuilder = new StringBuilder();
            m_StringBuilder.Append("update [TS38_01_SchoolServerLog_Img] set ");
			
            // The timestamp was assigned just above, so this clause is included on every call.
            if(pEntity.LastUpdateDateTime!=null)
			{
				m_StringBuilder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter m_SqlParameter_LastUpdateDateTime= new SqlParameter("@LastUpdateDateTime",System.Data.SqlDbType.DateTime,8);
				m_SqlParameter_LastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
				m_List_SqlParameter.Add(m_SqlParameter_LastUpdateDateTime);
				m_bool_isSetProperty=true;
			}
			
			
            if(pEntity.LastUpdatePersonID!=null)
			{
				m_StringBuilder.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter m_SqlParameter_LastUpdatePersonID= new SqlParameter("@LastUpdatePersonID",System.Data.SqlDbType.VarChar,50);
				m_SqlParameter_LastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
				m_List_SqlParameter.Add(m_SqlParameter_LastUpdatePersonID);
				m_bool_isSetProperty=true;
			}
			
			
            // Example: with LogID "L1" and ImgUrl null, the statement becomes "set
            // [LastUpdateDateTime]=…,[LastUpdatePersonID]=…,[LogID]=@LogID" and ImgUrl keeps its
            // stored value.
            if(pEntity.LogID!=null)
			{
				m_StringBuilder.Append("[LogID]=@LogID,");
				SqlParameter m_SqlParameter_LogID= new SqlParameter("@LogID",System.Data.SqlDbType.VarChar,50);
				m_SqlParameter_LogID.Value = pEntity.LogID;
				m_List_SqlParameter.Add(m_SqlParameter_LogID);
				m_bool_isSetProperty=true;
			}
			
			
            if(pEntity.ImgUrl!=null)
			{
				m_StringBuilder.Append("[ImgUrl]=@ImgUrl,");
				SqlParameter m_SqlParameter_ImgUrl= new SqlParameter("@ImgUrl",System.Data.SqlDbType.VarChar,200);
				m_SqlParameter_ImgUrl.Value = pEntity.ImgUrl;
				m_List_SqlParameter.Add(m_SqlParameter_ImgUrl);
				m_bool_isSetProperty=true;
			}
			
			// Returning here skips the database call when no column would be assigned.
			if(!m_bool_isSetProperty){return;}
			
            //Remove last comma.
            m_StringBuilder.Remove(m_StringBuilder.Length - 1, 1);            
			// Each clause above ends with a comma. The comma removal just before this line leaves
			// a valid list for the WHERE clause to follow.
			m_StringBuilder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			SqlParameter m_SqlParameter_TID= new SqlParameter("@TID",System.Data.SqlDbType.UniqueIdentifier,16);
			m_SqlParameter_TID.Value = pEntity.TID;
			m_List_SqlParameter.Add(m_SqlParameter_TID);
			SqlParameter m_SqlParameter_SchoolID= new SqlParameter("@SchoolID",System.Data.SqlDbType.VarChar,50);
			// The school parameter reads CurrentUserInfo directly, the same value written into the
			// entity at the top of the method.
			m_SqlParameter_SchoolID.Value = CurrentUserInfo.SchoolID;
			m_List_SqlParameter.Add(m_SqlParameter_SchoolID);

			if(pTran!=null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, m_StringBuilder.ToString(), m_List_SqlParameter.ToArray());
				
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, m_StringBuilder.ToString(), m_List_SqlParameter.ToArray());
			}
        }
		
		/// <summary>
        /// Updates a TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <param name="pEntity">A TS38_01_SchoolServerLog_ImgEntity type image entity.</param>        
        public void UpdateNotNull(TS38_01_SchoolServerLog_ImgInfo pEntity)
        {
            // Forwards with no transaction.
            UpdateNotNull( pEntity,null);
        }
		
		/// <summary>
        /// Deletes a TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <param name="pEntity">The entity to delete.</param>
        public void Delete(TS38_01_SchoolServerLog_ImgInfo pEntity)
        {
			// Forwards with no transaction.
			Delete(pEntity,null);
        }

		/// <summary>
        /// Deletes a TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <param name="pEntity">The entity to delete.</param>
        public void Delete(TS38_01_SchoolServerLog_ImgInfo pEntity,IDbTransaction pTran)
        {
            // A null entity throws, and an entity without a primary key value is rejected with
            // ArgumentException. The key-based overload, by contrast, quietly ignores a null key.
            if (pEntity == null) { throw new ArgumentNullException("pEntity"); }
            if (pEntity.TID == null) 
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null."); 
            }
            // The entity is used only for its TID; other properties have no effect on the delete.
            Delete(pEntity.TID,pTran);
        }
		
		/// <summary>
        /// Deletes a TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <param name="pID">The primary key property value.</param>
        public void Delete(Guid? pID,IDbTransaction pTran)
        {
			// A null key returns without touching the database.
			if (pID == null) { return; }
			StringBuilder m_StringBuilder = new StringBuilder();
            // This is a soft delete: the row stays and IsDelete becomes 1. The update time comes
            // from the database server's getdate(), while Create and Update use the application's
            // DateTime.Now.
            m_StringBuilder.AppendFormat("update [TS38_01_SchoolServerLog_Img] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID ");
			
			// The three values are set inline here, so there is no separate index-matched
			// assignment step.
			SqlParameter[] m_SqlParameterArray = new SqlParameter[]{
				new SqlParameter{ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},new SqlParameter{ParameterName="@TID",SqlDbType=System.Data.SqlDbType.UniqueIdentifier,Size=16,Value=pID},new SqlParameter{ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}};
			
			if(pTran!=null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, m_StringBuilder.ToString(), m_SqlParameterArray);
				
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, m_StringBuilder.ToString(), m_SqlParameterArray);
			}
        }
		
		void ICRUDable<TS38_01_SchoolServerLog_ImgInfo>.Delete(object pID,IDbTransaction pTran)
        {
			// The same unboxing rule as the interface GetByID applies: a Guid or null is accepted,
			// and any other type throws.
			Guid? m_TID = (Guid?)pID;
			Delete(m_TID,pTran);
        }
		
		/// <summary>
        /// Batch delete TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <param name="pEntities">TS38_01_SchoolServerLog_ImgEntity type image entity for deleting.</param>    
        public void Delete(TS38_01_SchoolServerLog_ImgInfo[] pEntities,IDbTransaction pTran)
        {
            // A null array throws NullReferenceException when Length is read. A null element
            // throws ArgumentNullException before any delete runs. An entity whose TID is null is
            // passed on as a null ID.
            Guid?[] pIDArray = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null) { throw new ArgumentNullException("pEntity"); }
                pIDArray[i] = pEntities[i].TID;
            }
			Delete(pIDArray,pTran);
        }
		
		/// <summary>
        /// Batch delete TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <param name="pEntities">TS38_01_SchoolServerLog_ImgEntity type image entity for deleting.</param>    
        public void Delete(TS38_01_SchoolServerLog_ImgInfo[] pEntities)
        {
			// Forwards with no transaction.
			Delete(pEntities, null);
        }
		
		/// <summary>
        /// Batch delete TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <param name="pIDs">Primary key values of the entities to delete.</param>        
        public void Delete(Guid?[] pIDs)
        {
			 // Forwards with no transaction.
			 Delete(pIDs, null);
        }
		
		/// <summary>
        /// Batch delete TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <param name="pIDs">Primary key values of the entities to delete.</param>        
        public void Delete(Guid?[] pIDs,IDbTransaction pTran)
        {
            // A null or empty array returns without a database call. This also keeps the Substring
            // below from running on an empty string.
            if (pIDs == null || pIDs.Length == 0) { return; }
            StringBuilder m_IDListStringBuilder = new StringBuilder();
            // Each ID is quoted and followed by a comma. A Guid? with no value formats as an empty
            // string, so it becomes ''.
            foreach (Guid? m_TID in pIDs)
            {
                m_IDListStringBuilder.AppendFormat("'{0}',", m_TID.ToString());
            }
            StringBuilder m_StringBuilder = new StringBuilder();
            // Example: two IDs build "'a','b',". Substring drops the last character, giving "in
            // ('a','b')". The statement soft-deletes every listed row of the current school in one
            // command, and IDs of other schools match nothing.
            m_StringBuilder.Append("update [TS38_01_SchoolServerLog_Img] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                " where [TID] in (" + m_IDListStringBuilder.ToString().Substring(0, m_IDListStringBuilder.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
			
			SqlParameter[] m_SqlParameterArray = new SqlParameter[]{
				new SqlParameter{ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},new SqlParameter{ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}};
			
			if(pTran!=null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, m_StringBuilder.ToString(), m_SqlParameterArray);
				
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, m_StringBuilder.ToString(), m_SqlParameterArray);
			}
        }
		
        void ICRUDable<TS38_01_SchoolServerLog_ImgInfo>.Delete(object[] pIDs,IDbTransaction pTran)
        {
			// Cast is lazy, so the unboxing of each element happens during ToArray. A non-Guid
			// element throws there, before any SQL is built.
			Guid?[] pID= pIDs.Cast<Guid?>().ToArray();
			Delete(pID,pTran);
        }

		/// <summary>
		/// Same conversion as the transactional form, then the overload without a transaction is
		/// used.
		/// </summary>
		void ICRUDable<TS38_01_SchoolServerLog_ImgInfo>.Delete(object[] pIDs)
        {
			Guid?[] pID= pIDs.Cast<Guid?>().ToArray();
			Delete(pID,null);
        }
		#endregion
		
		#region IQueryable<TS38_01_SchoolServerLog_ImgEntity> Members
		
		/// <summary>
        /// Simple query for a collection of TS38_01_SchoolServerLog_ImgEntity type image entity.
        /// </summary>
        /// <param name="pWhereConditions">An System.Collections.Generic.IEnumerable`1 type collection of WhereCondition conditions.</param>
        /// <param name="pOrderBys">An System.Collections.Generic.IEnumerable(Of DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy) type collection of DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy values.</param>
        /// <returns>An System.Collections.Generic.IEnumerable(Of TS38_01_SchoolServerLog_ImgEntity) type collection of TS38_01_SchoolServerLog_ImgEntity.</returns>
		public TS38_01_SchoolServerLog_ImgInfo[] Query(IWhereCondition[] pWhereConditions,DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {
            StringBuilder m_StringBuilder = new StringBuilder();
            // The fixed filter keeps results to undeleted rows of the current school. The
            // fragments produced by SQLUtil from the caller's conditions and ordering are appended
            // after it.
            m_StringBuilder.AppendFormat("select * from [TS38_01_SchoolServerLog_Img] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);
            m_StringBuilder.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            m_StringBuilder.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<TS38_01_SchoolServerLog_ImgInfo> m_List_TS38_01_SchoolServerLog_ImgInfo = new List<TS38_01_SchoolServerLog_ImgInfo>();

            // An empty result yields an empty array.
            using (SqlDataReader m_SqlDataReader = SQLHelper.ExecuteReader(m_StringBuilder.ToString()))
            {
                while (m_SqlDataReader.Read())
                {
                    TS38_01_SchoolServerLog_ImgInfo m_TS38_01_SchoolServerLog_ImgInfo;
                    Load(m_SqlDataReader, out m_TS38_01_SchoolServerLog_ImgInfo);
                    m_List_TS38_01_SchoolServerLog_ImgInfo.Add(m_TS38_01_SchoolServerLog_ImgInfo);
                }
            }

            return m_List_TS38_01_SchoolServerLog_ImgInfo.ToArray();
        }


        /// <summary>
        /// Paged query for DataGrid display.
        /// </summary>
        /// <param name="pWhereConditions">An System.Collections.Generic.IEnumerable`1 type collection of WhereCondition conditions.</param>
        /// <param name="pOrderBys">An System.Collections.Generic.IEnumerable(Of DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy) type collection of DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy values.</param>
        /// <param name="pPageSize">Page size.</param>
        /// <param name="pCurrentPageIndex">Current page index,staring from 0.</param>
        /// <returns>A PagedQueryResult of TS38_01_SchoolServerLog_ImgEntity.</returns>
		public PagedQueryResult<TS38_01_SchoolServerLog_ImgInfo> PagedQuery(IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
			// Two statements are built side by side: the page query, whose "select" prefix is
			// inserted later, and a count query. Both receive the same filters, so RowCount covers
			// all matching rows and not just the page.
			StringBuilder m_StringBuilder  = new StringBuilder();
			StringBuilder m_OrderByStringBuilder  = new StringBuilder();
            StringBuilder m_CountStringBuilder  = new StringBuilder();
            m_StringBuilder.AppendFormat(" * from [TS38_01_SchoolServerLog_Img]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
            m_CountStringBuilder.AppendFormat("select count(1) from [TS38_01_SchoolServerLog_Img]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
			
			// A null conditions array leaves only the school and soft-delete filter.
			if(pWhereConditions!=null)
			{
				foreach (IWhereCondition m_Condition in pWhereConditions)
                {
                    // Each condition's expression is joined with " and ", so conditions can only
                    // narrow the result.
                    m_StringBuilder.AppendFormat(" and {0}", m_Condition.GetExpression());
					m_CountStringBuilder.AppendFormat(" and {0}", m_Condition.GetExpression());
                }
			}
			if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy m_OrderBy in pOrderBys)
                {
                    // Field names are wrapped in brackets with any "]" doubled, e.g. "a]b" becomes
                    // "[a]]b]". A null field name gives "[]". Any direction other than Ascending
                    // becomes desc.
                    m_OrderByStringBuilder.AppendFormat("[{0}] {1},", m_OrderBy.FieldName == null ? null : m_OrderBy.FieldName.Replace("]", "]]"), m_OrderBy.Direction == OrderByDirections.Ascending ? "asc" : "desc");
                }
                // Drops the trailing comma left by the loop.
                m_OrderByStringBuilder.Remove(m_OrderByStringBuilder.Length - 1, 1);            
            }
            else
            {
                // row_number() needs an ORDER BY, so TID descending is used when the caller gives
                // none.
                m_OrderByStringBuilder.AppendFormat("[TID] desc");
            }
			
			// Prepending here turns " * from …" into a derived table in which every row carries
			// its position as ___rn.
			m_StringBuilder.Insert(0, "select * from (select row_number() over(order by " + m_OrderByStringBuilder.ToString() + ") as ___rn,");
			// Rows are kept when pPageSize*index < ___rn <= pPageSize*(index+1). Example: size 10
			// and index 2 give rows 21 to 30, and index 0 gives rows 1 to 10.
			m_StringBuilder.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex+ 1));

            PagedQueryResult<TS38_01_SchoolServerLog_ImgInfo> pResult = new PagedQueryResult<TS38_01_SchoolServerLog_ImgInfo>();
			
            List<TS38_01_SchoolServerLog_ImgInfo> m_List_TS38_01_SchoolServerLog_ImgEntity = new List<TS38_01_SchoolServerLog_ImgInfo>();
            
			using (SqlDataReader m_SqlDataReader = SQLHelper.ExecuteReader(m_StringBuilder.ToString()))
            {
                while (m_SqlDataReader.Read())
                {
                   TS38_01_SchoolServerLog_ImgInfo m_TS38_01_SchoolServerLog_ImgEntity;
                    Load(m_SqlDataReader, out m_TS38_01_SchoolServerLog_ImgEntity);
                    m_List_TS38_01_SchoolServerLog_ImgEntity.Add(m_TS38_01_SchoolServerLog_ImgEntity);
                }
            }
            // The page list is filled before the count query runs, and the two are separate round
            // trips.
            pResult.Entities = m_List_TS38_01_SchoolServerLog_ImgEntity.ToArray();
            int m_int_RecordCount = Convert.ToInt32(SQLHelper.ExecuteScalar(m_CountStringBuilder.ToString()));
            pResult.RowCount = m_int_RecordCount;
            int m_int_Reminder;
            // DivRem plus a bump on any remainder gives the ceiling. Example: 25 rows at size 10
            // give 2 remainder 5, so 3 pages. A page size of 0 throws DivideByZeroException here,
            // after both queries have run.
            pResult.PageCount = Math.DivRem(m_int_RecordCount, pPageSize, out m_int_Reminder);
            if (m_int_Reminder > 0)
            {
                pResult.PageCount++;
            }
            return pResult;
		}
		
		#region Load entified table.
		/// <summary>
        /// Paged query for DataGrid display.
        /// </summary>
        /// <param name="pQueryEntity">Query conditions in entity format.</param>
        /// <param name="pOrderBys">An System.Collections.Generic.IEnumerable(Of DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy) type collection of DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy values.</param>
        /// <returns>An array of TS38_01_SchoolServerLog_ImgEntity</returns>
		public TS38_01_SchoolServerLog_ImgInfo[] QueryByEntity(TS38_01_SchoolServerLog_ImgInfo pQueryEntity,DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {
			// Every non-null property of the sample entity becomes an equality test, and the
			// result is run through Query.
			IWhereCondition[] pWhereConditions = GetWhereConditionByEntity(pQueryEntity);
			return Query(pWhereConditions,pOrderBys);
        }

        /// <summary>
        /// Paged query for DataGrid display.
        /// </summary>
        /// <param name="pQueryEntity">Query conditions in entity format.</param>
        /// <param name="pOrderBys">An System.Collections.Generic.IEnumerable(Of DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy) type collection of DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy values.</param>
        /// <param name="pPageSize">Page size.</param>
        /// <param name="pCurrentPageIndex">Current page index,staring from 0.</param>
        /// <returns>A PagedQueryResult of TS38_01_SchoolServerLog_ImgEntity.</returns>
		public PagedQueryResult<TS38_01_SchoolServerLog_ImgInfo> PagedQueryByEntity(TS38_01_SchoolServerLog_ImgInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
			// Same conversion as QueryByEntity, then the paged query with the caller's page
			// settings.
			IWhereCondition[] pWhereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(pWhereConditions,pOrderBys, pPageSize, pCurrentPageIndex);
		}
		
		/// <summary>
        /// Generate query conditions in  IWhereCondition[]  format for the specific Entity object properties.
        /// </summary>
        /// <param name="pQueryEntity">Query conditions in entity format.</param>
        /// <returns>An collection of IWhereCondition.</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS38_01_SchoolServerLog_ImgInfo pQueryEntity)
        {			
			// A null query entity throws NullReferenceException at the first property check. An
			// entity with every property null gives an empty array, which means all undeleted rows
			// of the school. SchoolID and IsDelete are never added, because both queries already
			// fix them.
			List<EqualsCondition> m_List_EqualsCondition = new List<EqualsCondition> { };
			if (pQueryEntity.TID != null) 
			{
				m_List_EqualsCondition.Add(new EqualsCondition{ FieldName="TID",Value=pQueryEntity.TID});
			}
			if (pQueryEntity.CreateDateTime != null) 
			{
				m_List_EqualsCondition.Add(new EqualsCondition{ FieldName="CreateDateTime",Value=pQueryEntity.CreateDateTime});
			}
			if (pQueryEntity.CreatePersonID != null) 
			{
				m_List_EqualsCondition.Add(new EqualsCondition{ FieldName="CreatePersonID",Value=pQueryEntity.CreatePersonID});
			}
			if (pQueryEntity.LastUpdateDateTime != null) 
			{
				m_List_EqualsCondition.Add(new EqualsCondition{ FieldName="LastUpdateDateTime",Value=pQueryEntity.LastUpdateDateTime});
			}
			if (pQueryEntity.LastUpdatePersonID != null) 
			{
				m_List_EqualsCondition.Add(new EqualsCondition{ FieldName="LastUpdatePersonID",Value=pQueryEntity.LastUpdatePersonID});
			}
			if (pQueryEntity.LogID != null) 
			{
				m_List_EqualsCondition.Add(new EqualsCondition{ FieldName="LogID",Value=pQueryEntity.LogID});
			}
			if (pQueryEntity.ImgUrl != null) 
			{
				m_List_EqualsCondition.Add(new EqualsCondition{ FieldName="ImgUrl",Value=pQueryEntity.ImgUrl});
			}
			return m_List_EqualsCondition.ToArray();
		}
		#endregion
		#endregion
		
		#region Load Entity Form SqlDataReader.		
        /// <summary>
        /// Load TS38_01_SchoolServerLog_ImgEntity from SqlDataReader.
        /// </summary>
        /// <param name="pReader">SqlDataReader in position.</param>
        /// <param name="pInstance">An instance of TS38_01_SchoolServerLog_ImgEntity.</param>
		public static void Load(IDataReader pReader, out TS38_01_SchoolServerLog_ImgInfo pInstance)
        {
            // Each call creates a new instance, and the PersistenceHandle is attached before any
            // column is copied.
            pInstance = new TS38_01_SchoolServerLog_ImgInfo();

            pInstance.PersistenceHandle =new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();
		// A column is copied only when it is not DBNull, so NULL columns leave the property at its
		// default. The indexer needs every named column in the result; select * provides them, and
		// the extra ___rn column from PagedQuery is ignored.
		if (pReader["TID"] != DBNull.Value) 
                    pInstance.TID= (Guid?)pReader["TID"];
		if (pReader["SchoolID"] != DBNull.Value) 
                    pInstance.SchoolID= (string)pReader["SchoolID"];
		if (pReader["CreateDateTime"] != DBNull.Value) 
                    pInstance.CreateDateTime= (DateTime?)pReader["CreateDateTime"];
		if (pReader["CreatePersonID"] != DBNull.Value) 
                    pInstance.CreatePersonID= (string)pReader["CreatePersonID"];
		if (pReader["LastUpdateDateTime"] != DBNull.Value) 
                    pInstance.LastUpdateDateTime= (DateTime?)pReader["LastUpdateDateTime"];
		if (pReader["LastUpdatePersonID"] != DBNull.Value) 
                    pInstance.LastUpdatePersonID= (string)pReader["LastUpdatePersonID"];
		// The column value is unboxed to int?, so it must arrive as an int.
		if (pReader["IsDelete"] != DBNull.Value) 
                    pInstance.IsDelete= (int?)pReader["IsDelete"];
		if (pReader["LogID"] != DBNull.Value) 
                    pInstance.LogID= (string)pReader["LogID"];
		if (pReader["ImgUrl"] != DBNull.Value) 
                    pInstance.ImgUrl= (string)pReader["ImgUrl"];
        }
        #endregion
    }
}
