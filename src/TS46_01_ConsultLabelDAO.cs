/*
 * Maps rows of the TS46_01_ConsultLabel table, which link a consult ID to a label ID and label
 * name, to TS46_01_ConsultLabelInfo objects and back. Every read, update and delete is limited to
 * the SchoolID of the CurrentUserInfo passed to the constructor, and Create and the update methods
 * stamp that school and the current PersonID onto the entity. Deletes are soft: they set IsDelete
 * to 1 and keep the row, and the default reads filter on IsDelete=0. Each write can run inside a
 * caller's transaction or on its own, and each read passes rows through the static Load method to
 * build entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.DAL.Base;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.Entity;
namespace DALMERO.DAL
{
	/// <summary>
	/// TS46_01_ConsultLabelDAO 的摘要说明。
	/// </summary>
	public class TS46_01_ConsultLabelDAO: BaseWSDAO, ICRUDable<TS46_01_ConsultLabelInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS46_01_ConsultLabelInfo>
    {
         /// <summary>
         /// The user info handed to the base class becomes CurrentUserInfo, whose SchoolID and
         /// PersonID scope and stamp every statement this class issues.
         /// </summary>
         public TS46_01_ConsultLabelDAO(WSUserInfo pUserInfo)
             : base(pUserInfo)
		{
		}

		#region ICRUDable 成员
        public void Create(TS46_01_ConsultLabelInfo pEntity)
        {
            // A null transaction sends the insert through the non-transactional SQLHelper
            // overload.
            Create(pEntity, null);
        }
        /// <summary>
        /// Inserts one row with all ten columns; the caller must supply TID, because this method
        /// never generates a key.
        /// </summary>
        public void Create(TS46_01_ConsultLabelInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            { 
                throw new ArgumentNullException("pEntity");
            }

            #region 设置基础类字段(实体监视器)
					// These assignments overwrite whatever the caller put in the audit fields, so
					// a new row always belongs to the current school, is created and last updated
					// by the current person at the same local time, and starts undeleted.
					pEntity.SchoolID = this.CurrentUserInfo.SchoolID ;
					pEntity.CreateDateTime = DateTime.Now ;
					pEntity.CreatePersonID = this.CurrentUserInfo.PersonID ;
					pEntity.LastUpdateDateTime = DateTime.Now ;
					pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID ;
					pEntity.IsDelete = 0 ;
            #endregion

            StringBuilder tSql = new StringBuilder();
            tSql.Append("insert into [TS46_01_ConsultLabel](");
            
					tSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ConsultID],[LabelID],[LabelName])");
				
					 
					
            tSql.Append(" values (");
            
					tSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ConsultID,@LabelID,@LabelName);");
					
            // The parameter order here must match the index assignments below; spc[0] is TID and
            // spc[9] is LabelName.
            SqlParameter[] spc = new SqlParameter[]{ new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16), 
													 new SqlParameter("@SchoolID", SqlDbType.VarChar, 50),
													 new SqlParameter("@CreateDateTime", SqlDbType.DateTime, 8),
													 new SqlParameter("@CreatePersonID", SqlDbType.VarChar, 50),
													 new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
													 new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
													 new SqlParameter("@IsDelete", SqlDbType.Int, 4),
													 new SqlParameter("@ConsultID", SqlDbType.VarChar, 50),
													 new SqlParameter("@LabelID", SqlDbType.VarChar, 50),
													 new SqlParameter("@LabelName", SqlDbType.VarChar, 150)};
            
					spc[0].Value = pEntity.TID;
					spc[1].Value = pEntity.SchoolID;
					spc[2].Value = pEntity.CreateDateTime;
					spc[3].Value = pEntity.CreatePersonID;
					spc[4].Value = pEntity.LastUpdateDateTime;
					spc[5].Value = pEntity.LastUpdatePersonID;
					spc[6].Value = pEntity.IsDelete;
					spc[7].Value = pEntity.ConsultID;
					spc[8].Value = pEntity.LabelID;
					spc[9].Value = pEntity.LabelName;
            
            // The IDbTransaction is cast to SqlTransaction, so passing any other transaction type
            // throws InvalidCastException before the statement runs.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, tSql.ToString(), spc);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, tSql.ToString(), spc);
            }
        }
        /// <summary>
        /// Returns the undeleted row with this TID in the current school, or null when pID is null
        /// or no row matches.
        /// </summary>
        public TS46_01_ConsultLabelInfo GetByID(Guid? pID)
        {
            if (pID == null)
            {
                return null;
            }
            // The Guid text and the SchoolID are formatted into the statement as quoted literals
            // rather than passed as parameters.
            string tTID = pID.ToString();
            StringBuilder tSql = new StringBuilder();
            tSql.AppendFormat("select * from [TS46_01_ConsultLabel] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", tTID, this.CurrentUserInfo.SchoolID);

            TS46_01_ConsultLabelInfo tInstance = null;
            using (SqlDataReader tReader =SQLHelper.ExecuteReader(tSql.ToString()))
            {
                // Only the first row is loaded; the break stops after one entity even if more rows
                // were to match.
                while (tReader.Read())
                {                   
                    Load(tReader, out tInstance);
                    break;
                }
            }
            return tInstance;
        }
        /// <summary>
        /// Explicit interface form: a null argument becomes a null Guid?, a boxed Guid unboxes
        /// normally, and any other type throws InvalidCastException.
        /// </summary>
        TS46_01_ConsultLabelInfo ICRUDable<TS46_01_ConsultLabelInfo>.GetByID(object pID)
        {
            Guid? tPKValue = (Guid?)pID;
            return this.GetByID(tPKValue);
        }    
        /// <summary>
        /// With pIncludeDeleted true the IsDelete filter is dropped (the "1=1" keeps the where
        /// clause valid), so soft-deleted rows of the school come back too; the school filter
        /// applies either way.
        /// </summary>
        public TS46_01_ConsultLabelInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder tSql = new StringBuilder();
            if (pIncludeDeleted)
            {
                tSql.AppendFormat("select * from [TS46_01_ConsultLabel] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            else
            {
                tSql.AppendFormat("select * from [TS46_01_ConsultLabel] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            // An empty table or school yields an empty array, never null.
            List<TS46_01_ConsultLabelInfo> tList = new List<TS46_01_ConsultLabelInfo>();
            using (SqlDataReader tReader = SQLHelper.ExecuteReader(tSql.ToString()))
            {
                while (tReader.Read())
                {                   
                    TS46_01_ConsultLabelInfo tEntity;
                    Load(tReader, out tEntity);
                    tList.Add(tEntity);
                }
            }

            return tList.ToArray();
        }
        /// <summary>
        /// Parameterless form returns only rows that are not soft-deleted.
        /// </summary>
        public TS46_01_ConsultLabelInfo[] GetAll()
        {
            return this.GetAll(false);
        }
        /// <summary>
        /// Rewrites LastUpdateDateTime, LastUpdatePersonID, ConsultID, LabelID and LabelName from
        /// the entity, including nulls; create-time fields and IsDelete are not touched.
        /// </summary>
        public void Update(TS46_01_ConsultLabelInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            #region 设置基础类字段(实体监视器)
					// SchoolID is reset to the current school before it is used in the where
					// clause, so an entity from another school matches no row instead of being
					// moved.
					pEntity.SchoolID = this.CurrentUserInfo.SchoolID ;
					pEntity.LastUpdateDateTime = DateTime.Now ;
					pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID ;
            #endregion

            StringBuilder tSql = new StringBuilder();
			tSql.Append("update [TS46_01_ConsultLabel] set ");
			
					tSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ConsultID]=@ConsultID,[LabelID]=@LabelID,[LabelName]=@LabelName");
					
			// The match is on TID and SchoolID only, with no IsDelete condition, so a soft-deleted
			// row is updated as well.
			tSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// Parameter order again drives the index assignments below: the five set values first,
			// then TID and SchoolID.
			SqlParameter[] spc = new SqlParameter[]{ 
													 new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
													 new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
													 new SqlParameter("@ConsultID", SqlDbType.VarChar, 50),
													 new SqlParameter("@LabelID", SqlDbType.VarChar, 50),
													 new SqlParameter("@LabelName", SqlDbType.VarChar, 150),
													 new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
													 new SqlParameter("@SchoolID", SqlDbType.VarChar, 50)};
            
					spc[0].Value = pEntity.LastUpdateDateTime;
					spc[1].Value = pEntity.LastUpdatePersonID;
					spc[2].Value = pEntity.ConsultID;
					spc[3].Value = pEntity.LabelID;
					spc[4].Value = pEntity.LabelName;
					spc[5].Value = pEntity.TID;
					spc[6].Value = pEntity.SchoolID;
            
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, tSql.ToString(), spc);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, tSql.ToString(), spc);
            }
        }
        public void Update(TS46_01_ConsultLabelInfo pEntity)
        {
            this.Update(pEntity, null);
        }
        /// <summary>
        /// Partial update: only properties that are not null are written, so a null on the entity
        /// leaves that column unchanged rather than clearing it.
        /// </summary>
        public void UpdateNotNull(TS46_01_ConsultLabelInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            #region 设置基础类字段(实体监视器)
					pEntity.SchoolID = this.CurrentUserInfo.SchoolID ;
					pEntity.LastUpdateDateTime = DateTime.Now ;
					pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID ;
            #endregion

            // tFlag records whether at least one set clause was added; without any, the statement
            // would have nothing after "set".
            bool tFlag = false;
            List<SqlParameter> tParaList = new List<SqlParameter>();
			
            #region SqlBuilder
            StringBuilder tSql = new StringBuilder();
            tSql.Append("update [TS46_01_ConsultLabel] set ");
            // The audit fields were just assigned above, so the last-update time and person are
            // written in addition to whichever data columns are present.
            if (pEntity.LastUpdateDateTime.HasValue)
			{
				tSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter tempLastUpdateDateTimePara = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
				tempLastUpdateDateTimePara.Value = pEntity.LastUpdateDateTime;
				tParaList.Add(tempLastUpdateDateTimePara);
				tFlag = true;
			}
			if (pEntity.LastUpdatePersonID != null)
			{
				tSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter tempLastUpdatePersonIDPara = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
				tempLastUpdatePersonIDPara.Value = pEntity.LastUpdatePersonID;
				tParaList.Add(tempLastUpdatePersonIDPara);
				tFlag = true;
			}
			// Example: with only ConsultID set among the data fields, the text becomes "set
			// [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ConsultID]=@ConsultID,"
			// before the trailing comma is removed.
			if (pEntity.ConsultID != null)
			{
				tSql.Append("[ConsultID]=@ConsultID,");
				SqlParameter tempConsultIDPara = new SqlParameter("@ConsultID", SqlDbType.VarChar, 50);
				tempConsultIDPara.Value = pEntity.ConsultID;
				tParaList.Add(tempConsultIDPara);
				tFlag = true;
			}
			if (pEntity.LabelID != null)
			{
				tSql.Append("[LabelID]=@LabelID,");
				SqlParameter tempLabelIDPara = new SqlParameter("@LabelID", SqlDbType.VarChar, 50);
				tempLabelIDPara.Value = pEntity.LabelID;
				tParaList.Add(tempLabelIDPara);
				tFlag = true;
			}
			if (pEntity.LabelName != null)
			{
				tSql.Append("[LabelName]=@LabelName,");
				SqlParameter tempLabelNamePara = new SqlParameter("@LabelName", SqlDbType.VarChar, 150);
				tempLabelNamePara.Value = pEntity.LabelName;
				tParaList.Add(tempLabelNamePara);
				tFlag = true;
			}
            #endregion
            if (!tFlag)
            {
                return;
            }

            // Each set clause ends with a comma, so the last character is dropped before the where
            // clause is appended.
            tSql.Remove(tSql.Length - 1, 1);			
			tSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter tParameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
			tParameter.Value = pEntity.TID;
			tParaList.Add(tParameter);
			SqlParameter tSchoolParameter = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
			// The SchoolID parameter comes from CurrentUserInfo, the same value copied onto the
			// entity above.
			tSchoolParameter.Value = this.CurrentUserInfo.SchoolID;
			tParaList.Add(tSchoolParameter);

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, tSql.ToString(), tParaList.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, tSql.ToString(), tParaList.ToArray());
            }
        }
        /// <summary>
        /// Runs the partial update without a transaction.
        /// </summary>
        public void UpdateNotNull(TS46_01_ConsultLabelInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
        }
        public void Delete(TS46_01_ConsultLabelInfo pEntity)
        {
            this.Delete(pEntity, null);
        }
        /// <summary>
        /// Soft-deletes by the entity's TID; a null entity raises ArgumentNullException and a null
        /// TID raises ArgumentException before any SQL runs.
        /// </summary>
        public void Delete(TS46_01_ConsultLabelInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            if (pEntity.TID == null)
            {
		        throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            this.Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// A null ID is ignored silently. Otherwise the row is marked IsDelete=1 with the server
        /// clock from getdate() as update time, and only within the current school.
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            if (pID == null)
            {
                return;
            }

            StringBuilder tSql = new StringBuilder();
            
			tSql.AppendFormat("update [TS46_01_ConsultLabel] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // Unlike the other delete parameters, TID is bound as a UniqueIdentifier, and the
            // person ID is sent as NVarChar here.
            SqlParameter[] spc = new SqlParameter[]{ new SqlParameter(){ ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size = 50,Value=this.CurrentUserInfo.PersonID},
                                                     new SqlParameter(){ ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size = 50,Value=this.CurrentUserInfo.SchoolID},
                                                     new SqlParameter(){ ParameterName="@TID", SqlDbType=SqlDbType.UniqueIdentifier,Size = 16,Value=pID }};
         
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, tSql.ToString(), spc);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, tSql.ToString(), spc);
            }
        }
        /// <summary>
        /// Explicit interface form with the same cast rules as the object-keyed GetByID.
        /// </summary>
        void ICRUDable<TS46_01_ConsultLabelInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? tPKValue = (Guid?)pID;
            this.Delete(tPKValue, pTran);
        }   
        /// <summary>
        /// Collects each entity's TID and soft-deletes them all in one statement; a null element
        /// throws ArgumentNullException, and an empty array leads to no SQL at all.
        /// </summary>
        public void Delete(TS46_01_ConsultLabelInfo[] pEntities, IDbTransaction pTran)
        {
            Guid?[] tIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                tIDs[i] = pEntities[i].TID;
            }
            this.Delete(tIDs, pTran);
        }
        /// <summary>
        /// Same as above with no transaction.
        /// </summary>
        public void Delete(TS46_01_ConsultLabelInfo[] pEntities)
        {
            this.Delete(pEntities, null);
        }
        /// <summary>
        /// Soft-deletes a set of IDs outside any transaction.
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            this.Delete(pIDs, null);
        }
        /// <summary>
        /// Builds one update whose IN list holds every ID, so all rows are soft-deleted by a single
        /// statement; a null or empty array returns without touching the database.
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            if (pIDs == null || pIDs.Length==0)
            {
                return;
            }

            StringBuilder tsb = new StringBuilder();
            foreach (Guid? tPKValue in pIDs)
            {
                // Each ID is quoted and followed by a comma, e.g. two IDs give "'id1','id2',"; the
                // Substring below strips the final comma to close the list.
                tsb.AppendFormat("'{0}',", tPKValue.ToString());
            }

            StringBuilder tSql = new StringBuilder();
            
			tSql.Append("update [TS46_01_ConsultLabel] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + tsb.ToString().Substring(0, tsb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] spc = new SqlParameter[]{ new SqlParameter(){ ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size = 50,Value=this.CurrentUserInfo.PersonID},
                                                     new SqlParameter(){ ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size = 50,Value=this.CurrentUserInfo.SchoolID}};
            
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, tSql.ToString(), spc);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, tSql.ToString(), spc);
            }
        }
        /// <summary>
        /// Cast&lt;Guid?&gt; unboxes each element and throws InvalidCastException if any element is
        /// neither a Guid nor null.
        /// </summary>
        void ICRUDable<TS46_01_ConsultLabelInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            Guid?[] tIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(tIDs, pTran);
        }
        /// <summary>
        /// Non-transactional form of the object-array delete.
        /// </summary>
        void ICRUDable<TS46_01_ConsultLabelInfo>.Delete(object[] pIDs)
        {
            Guid?[] tIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(tIDs, null);
        }
		#endregion

        #region IQueryable 成员

        /// <summary>
        /// Returns undeleted rows of the current school; the where and order-by text from SQLUtil
        /// is appended directly after the school filter, so it has to continue that clause.
        /// </summary>
        public TS46_01_ConsultLabelInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            //构造SQL查询字符串
            StringBuilder tSql = new StringBuilder();
            tSql.AppendFormat("select * from [TS46_01_ConsultLabel] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
            
            //构造Where子句
            tSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            //构造OrderBy子句
            tSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            
             
            //执行带回实体集合
            List<TS46_01_ConsultLabelInfo> tList = new List<TS46_01_ConsultLabelInfo>();
            // Every matching row is loaded; no row limit is applied.
            using (SqlDataReader tReader = SQLHelper.ExecuteReader(tSql.ToString()))
            {
                while (tReader.Read())
                {                   
                    TS46_01_ConsultLabelInfo tEntity;
                    Load(tReader, out tEntity);
                    tList.Add(tEntity);
                }
            }

            return tList.ToArray();
        }
        /// <summary>
        /// Returns one page of undeleted rows plus the total row count and page count.
        /// pCurrentPageIndex is zero-based: page size 10 and index 2 select row numbers 21 through
        /// 30.
        /// </summary>
        public PagedQueryResult<TS46_01_ConsultLabelInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys,
                                                                     int pPageSize, int pCurrentPageIndex)
        {
            //构造SQL查询字符串
            StringBuilder tSql = new StringBuilder();
            StringBuilder tOrderSql = new StringBuilder();
            StringBuilder tSqlCount = new StringBuilder();
            // The inner select starts at "*" because the row_number wrapper with its "select"
            // keyword is inserted in front of it further down.
            tSql.AppendFormat(" * from [TS46_01_ConsultLabel]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            // The count query gets the same school, IsDelete and condition filters as the page
            // query, so RowCount describes the filtered set rather than the whole table.
            tSqlCount.AppendFormat("select count(1) from [TS46_01_ConsultLabel]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            //构造Where子句
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition tWC in pWhereConditions)
                {
                    // Each condition's expression is joined with " and ", so all conditions must
                    // hold.
                    tSql.AppendFormat(" and {0}", tWC.GetExpression());
                    tSqlCount.AppendFormat(" and {0}", tWC.GetExpression());
                }
            }

            //构造OrderBy子句
            if (pOrderBys != null && pOrderBys.Length>0)
            {
                foreach (OrderBy tOrderBy in pOrderBys)
                {
                    // Field names are wrapped in brackets with any "]" doubled, and each sort key
                    // gets asc or desc followed by a comma that is removed after the loop.
                    tOrderSql.AppendFormat("[{0}] {1},", tOrderBy.FieldName.Replace("]", "]]"),tOrderBy.Direction==OrderByDirections.Asc?"asc":"desc");
                }
                tOrderSql.Remove(tOrderSql.Length - 1, 1);
            }
            else
            {
                // Without sort keys, rows are numbered by TID descending so that paging still has
                // a defined order.
                tOrderSql.AppendFormat("[TID] desc");
            }
            // The final text has the form "select * from (select row_number() over(order by [TID]
            // desc) as ___rn, * from [TS46_01_ConsultLabel] where ... ) as a where ___rn >20 and
            // ___rn <=30 order by ___rn".
            tSql.Insert(0, "select * from (select row_number() over(order by " + tOrderSql.ToString() + ") as ___rn,");
            // The bounds are computed in int, so a very large page size times index can overflow.
            tSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
             
            //执行带回实体集合
            PagedQueryResult<TS46_01_ConsultLabelInfo> tResult = new PagedQueryResult<TS46_01_ConsultLabelInfo>();
            List<TS46_01_ConsultLabelInfo> tList = new List<TS46_01_ConsultLabelInfo>();

            // The page and the count are read in two separate round trips.
            using (SqlDataReader tReader = SQLHelper.ExecuteReader(tSql.ToString()))
            {
                while (tReader.Read())
                {                   
                    TS46_01_ConsultLabelInfo tEntity;
                    Load(tReader, out tEntity);
                    tList.Add(tEntity);
                }
            }
            tResult.Entities = tList.ToArray();
             

            //求总记录数和总页数
            int tRowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(tSqlCount.ToString()));
            tResult.RowCount = tRowCount;
            int tempRest = 0;
            // Page count rounds up: 25 rows at 10 per page gives quotient 2 and remainder 5, so
            // PageCount becomes 3. A page size of zero throws DivideByZeroException here, after
            // the page query has already run.
            tResult.PageCount =Math.DivRem( tRowCount, pPageSize,out tempRest);
            if (tempRest > 0)
            {
                tResult.PageCount++;
            }

            return tResult; 
        }

        /// <summary>
        /// Turns the entity's non-null properties into equality conditions and runs the unpaged
        /// query with them.
        /// </summary>
        public TS46_01_ConsultLabelInfo[] QueryByEntity(TS46_01_ConsultLabelInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            return Query(GetWhereConditionByEntity(pQueryEntity), pOrderBys);
        }
        /// <summary>
        /// Paged form of query-by-example; the conditions are ANDed by PagedQuery.
        /// </summary>
        public PagedQueryResult<TS46_01_ConsultLabelInfo> PagedQueryByEntity(TS46_01_ConsultLabelInfo pQueryEntity, OrderBy[] pOrderBys,
                                                                             int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] tWhereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(tWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }
        /// <summary>
        /// Builds one EqualsCondition per non-null property. SchoolID and IsDelete are not included
        /// because both query methods already add those filters; an entity with every property null
        /// yields an empty array and therefore no extra filter.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(TS46_01_ConsultLabelInfo pQueryEntity)
        {
            List<EqualsCondition> tList = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
			    tList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID }); 
            }
            if (pQueryEntity.CreateDateTime != null)
            {
			    tList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime }); 
            }
            if (pQueryEntity.CreatePersonID != null)
            {
			    tList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID }); 
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
			    tList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime }); 
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
			    tList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID }); 
            }
            if (pQueryEntity.ConsultID != null)
            {
			    tList.Add(new EqualsCondition() { FieldName = "ConsultID", Value = pQueryEntity.ConsultID }); 
            }
            if (pQueryEntity.LabelID != null)
            {
			    tList.Add(new EqualsCondition() { FieldName = "LabelID", Value = pQueryEntity.LabelID }); 
            }
            if (pQueryEntity.LabelName != null)
            {
			    tList.Add(new EqualsCondition() { FieldName = "LabelName", Value = pQueryEntity.LabelName }); 
            }
            return tList.ToArray();
        }

        #endregion

        #region 数据加载函数

        /// <summary>
        /// Builds an entity from the reader's current row by column name; a column holding DBNull
        /// leaves that property at its default, and the casts require the database types to match
        /// (uniqueidentifier, string, datetime, int).
        /// </summary>
        public static void Load(IDataReader pReader, out TS46_01_ConsultLabelInfo pInstance)
        {
            pInstance = new TS46_01_ConsultLabelInfo();
            // Each loaded entity gets its own new PersistenceHandle, and Load is called on it
            // before any property is filled.
            pInstance.PersistenceHandle = new PersistenceHandle() ;
            pInstance.PersistenceHandle.Load();
            if (pReader["TID"] != System.DBNull.Value) 
            {
                pInstance.TID = (Guid)pReader["TID"];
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
            if (pReader["ConsultID"] != System.DBNull.Value) 
            {
                pInstance.ConsultID = (String)pReader["ConsultID"];
            }
            if (pReader["LabelID"] != System.DBNull.Value) 
            {
                pInstance.LabelID = (String)pReader["LabelID"];
            }
            if (pReader["LabelName"] != System.DBNull.Value) 
            {
                pInstance.LabelName = (String)pReader["LabelName"];
            }
        }
        #endregion


        #region 按咨询删除标签

        /// <summary>
        /// Soft-deletes every label row of the given consult in the current school in one
        /// statement; a null or empty consult ID returns without touching the database.
        /// </summary>
        public void DeleteByConsultID(string ConsultID, IDbTransaction pTran)
        {
            if (string.IsNullOrEmpty(ConsultID))
            {
                return;
            }
            StringBuilder tSql = new StringBuilder();
            // Unlike the ID-based deletes, this text has no trailing semicolon, and it can mark
            // any number of rows, including none.
            tSql.Append("update [TS46_01_ConsultLabel] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [ConsultID]=@ConsultID and [SchoolID]=@SchoolID");
            SqlParameter[] spc = new SqlParameter[]{ new SqlParameter(){ ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size = 50,Value=this.CurrentUserInfo.PersonID},
                                                     new SqlParameter(){ ParameterName="@ConsultID",SqlDbType=SqlDbType.VarChar,Size = 50,Value=ConsultID},
                                                     new SqlParameter(){ ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size = 50,Value=this.CurrentUserInfo.SchoolID}};

            // As in the other writes, a transaction supplied here must be a SqlTransaction.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, tSql.ToString(), spc);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, tSql.ToString(), spc);
            }
        }


        #endregion
    }
}
