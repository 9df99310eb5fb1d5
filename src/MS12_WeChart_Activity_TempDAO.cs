/*
 * Stores and reads activity template rows in the MS12_WeChart_Activity_Temp table for the current
 * user's school: insert, full and partial update, soft delete, lookup by id, and filtered or paged
 * queries. Writes stamp SchoolID and audit columns from CurrentUserInfo, and every read and write
 * filters on that SchoolID, so a DAO instance works only within its user's school. Reads go
 * through the static Load, which maps one reader row into a new entity. QueryByEntity and
 * PagedQueryByEntity turn an example entity into equality conditions with
 * GetWhereConditionByEntity, then delegate to Query or PagedQuery. Write methods take an optional
 * transaction, cast to SqlTransaction when given; deletes never remove rows, they set IsDelete to
 * 1, which the default reads filter out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
    /// <summary>
    ///  数据库访问对象:微营销-微活动-活动模版
    /// </summary>
    public class MS12_WeChart_Activity_TempDAO : BaseWSDAO, ICRUDable<MS12_WeChart_Activity_TempInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS12_WeChart_Activity_TempInfo>
    {        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pUserInfo">当前登陆用户信息</param>
        public MS12_WeChart_Activity_TempDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {

        }

        #region ICRUDable 成员

        /// <summary>
        /// Runs the insert on its own, outside any transaction.
        /// </summary>
        public void Create(MS12_WeChart_Activity_TempInfo pEntity)
        {
            this.Create(pEntity, null);
        }

        public void Create(MS12_WeChart_Activity_TempInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

			// Caller values for SchoolID and the audit fields are overwritten, so a new row always
			// belongs to the current school and starts with IsDelete 0, which keeps it visible to
			// the default reads. DateTime.Now is read twice, so the create and update stamps can
			// differ by a few ticks.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.IsDelete = 0;

            StringBuilder vSbSql = new StringBuilder();
			vSbSql.Append("insert into [MS12_WeChart_Activity_Temp](");
// TID is inserted as given and not generated here, so the caller must assign it before calling
// Create.
vSbSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[Title],[Link],[Content],[ActType],[ActBackImgUrl])");
			vSbSql.Append(" values (");
vSbSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@Title,@Link,@Content,@ActType,@ActBackImgUrl);");

            // Sizes follow the column widths, for example Content is varchar up to 2500. The
            // position of each parameter must match the index used in the assignments below.
            SqlParameter[] vParamArr = new SqlParameter[]{
			new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
new SqlParameter("@SchoolID", SqlDbType.VarChar, 50),
new SqlParameter("@CreateDateTime", SqlDbType.DateTime, 8),
new SqlParameter("@CreatePersonID", SqlDbType.VarChar, 50),
new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
new SqlParameter("@IsDelete", SqlDbType.Int, 4),
new SqlParameter("@Title", SqlDbType.VarChar, 500),
new SqlParameter("@Link", SqlDbType.VarChar, 500),
new SqlParameter("@Content", SqlDbType.VarChar, 2500),
new SqlParameter("@ActType", SqlDbType.VarChar, 50),
new SqlParameter("@ActBackImgUrl", SqlDbType.VarChar, 500)};
			// Indexes 0 to 11 follow the array order above. Adding a column means changing the
			// column list, the values list, the array and these assignments together.
			vParamArr[0].Value = pEntity.TID;
vParamArr[1].Value = pEntity.SchoolID;
vParamArr[2].Value = pEntity.CreateDateTime;
vParamArr[3].Value = pEntity.CreatePersonID;
vParamArr[4].Value = pEntity.LastUpdateDateTime;
vParamArr[5].Value = pEntity.LastUpdatePersonID;
vParamArr[6].Value = pEntity.IsDelete;
vParamArr[7].Value = pEntity.Title;
vParamArr[8].Value = pEntity.Link;
vParamArr[9].Value = pEntity.Content;
vParamArr[10].Value = pEntity.ActType;
vParamArr[11].Value = pEntity.ActBackImgUrl;

			// With a transaction the insert joins the caller's unit of work; otherwise SQLHelper
			// runs it alone.
			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, vSbSql.ToString(),vParamArr);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, vSbSql.ToString(),vParamArr);
			}
        }

        

        public DALMERO.Entity.MS12_WeChart_Activity_TempInfo GetByID(Guid? pID)
        {
			// A null id returns null without touching the database.
			if (pID == null)
			{
				return null;
			}
			// A nullable Guid's ToString gives the hyphenated text form, which SQL Server converts
			// to uniqueidentifier for the comparison with TID.
			string vId = pID.ToString();

            StringBuilder vSbSql = new StringBuilder();
// The filter on IsDelete and SchoolID means a soft-deleted row, or a row from another school,
// returns null just like a missing one.
vSbSql.AppendFormat("select * from [MS12_WeChart_Activity_Temp] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",vId, this.CurrentUserInfo.SchoolID);

            MS12_WeChart_Activity_TempInfo vReturnValue = null;

            using (IDataReader vReader = this.SQLHelper.ExecuteReader(vSbSql.ToString()))
            {
                // Reads at most one row. The break stops after the first Load, and if no row
                // matches, vReturnValue stays null.
                while (vReader.Read())
                {
                    Load(vReader, out vReturnValue);
                    break;
                }
            }

            return vReturnValue;
        }

		MS12_WeChart_Activity_TempInfo ICRUDable<MS12_WeChart_Activity_TempInfo>.GetByID(object pID)
	{
		// The object is unboxed to Guid?. A boxed Guid or null works; any other type throws
		// InvalidCastException.
		return this.GetByID((Guid?)pID);
	}
	

        public DALMERO.Entity.MS12_WeChart_Activity_TempInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder vSbSql = new StringBuilder();
			
			
			// When deleted rows are included, the IsDelete filter is replaced by 1=1, but the
			// school filter still applies.
			if (pIncludeDeleted)
			{
				vSbSql.AppendFormat("select * from [MS12_WeChart_Activity_Temp] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
			}
			else
			{
				vSbSql.AppendFormat("select * from [MS12_WeChart_Activity_Temp] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
			}

            List<MS12_WeChart_Activity_TempInfo> vReturnValue = new List<MS12_WeChart_Activity_TempInfo>();

            using (IDataReader vReader = this.SQLHelper.ExecuteReader(vSbSql.ToString()))
            {
                while (vReader.Read())
                {
                    MS12_WeChart_Activity_TempInfo vInstance;
                    Load(vReader, out vInstance);
                    vReturnValue.Add(vInstance);
                }
            }

            // No matching rows gives an empty array, never null.
            return vReturnValue.ToArray();
        }

        public DALMERO.Entity.MS12_WeChart_Activity_TempInfo[] GetAll()
        {
			// The parameterless form excludes soft-deleted rows.
			return this.GetAll(false);
        }


        

        /// <summary>
        /// Unlike UpdateNotNull, this writes every editable column from the entity, so properties
        /// the caller left unset are written as well.
        /// </summary>
        public void Update(MS12_WeChart_Activity_TempInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

			

			// SchoolID is used only in the WHERE clause, not in SET. An update can never move a
			// row to another school, and a TID from another school matches nothing and changes
			// nothing.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

			

            StringBuilder vSbSql = new StringBuilder();
            vSbSql.Append("update [MS12_WeChart_Activity_Temp] set ");
			// CreateDateTime, CreatePersonID and IsDelete are not in SET. The creation audit is
			// kept, and updating a soft-deleted row does not bring it back.
			vSbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[Title]=@Title,[Link]=@Link,[Content]=@Content,[ActType]=@ActType,[ActBackImgUrl]=@ActBackImgUrl");
		    vSbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // TID and SchoolID come last in the array because they feed the WHERE clause appended
            // after the SET list.
            SqlParameter[] vParamArr = new SqlParameter[]{new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
new SqlParameter("@Title", SqlDbType.VarChar, 500),
new SqlParameter("@Link", SqlDbType.VarChar, 500),
new SqlParameter("@Content", SqlDbType.VarChar, 2500),
new SqlParameter("@ActType", SqlDbType.VarChar, 50),
new SqlParameter("@ActBackImgUrl", SqlDbType.VarChar, 500),
new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
new SqlParameter("@SchoolID", SqlDbType.VarChar, 50)};
			vParamArr[0].Value = pEntity.LastUpdateDateTime;
vParamArr[1].Value = pEntity.LastUpdatePersonID;
vParamArr[2].Value = pEntity.Title;
vParamArr[3].Value = pEntity.Link;
vParamArr[4].Value = pEntity.Content;
vParamArr[5].Value = pEntity.ActType;
vParamArr[6].Value = pEntity.ActBackImgUrl;
vParamArr[7].Value = pEntity.TID;
// If the user has no SchoolID, DBNull is sent. In SQL, [SchoolID]=NULL is never true, so no row is
// updated.
vParamArr[8].Value = (object)this.CurrentUserInfo.SchoolID ?? DBNull.Value;

            if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, vSbSql.ToString(),vParamArr);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, vSbSql.ToString(),vParamArr);
			}
        }

        public void Update(MS12_WeChart_Activity_TempInfo pEntity)
        {
		   this.Update(pEntity, null);
        }
        

        /// <summary>
        /// Adds a SET clause only for properties that are not null, so null means "leave
        /// unchanged." This method cannot set a column to NULL.
        /// </summary>
        public void UpdateNotNull(MS12_WeChart_Activity_TempInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            // vIsExistField records whether any SET clause was added.
            Boolean vIsExistField = false;
			List<SqlParameter> vSqlParamList = new List<SqlParameter>();

            StringBuilder vSbSql = new StringBuilder();
            vSbSql.Append("update [MS12_WeChart_Activity_Temp] set ");
			
				// LastUpdateDateTime was just assigned, so this clause is present and every call
				// refreshes the update stamp.
				if (pEntity.LastUpdateDateTime != null)
				{
					vSbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                    SqlParameter vSqlParam = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
					vSqlParam.Value = pEntity.LastUpdateDateTime;
					vSqlParamList.Add(vSqlParam);
					vIsExistField = true;
				}

if (pEntity.LastUpdatePersonID != null)
				{
					vSbSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                    SqlParameter vSqlParam = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
					vSqlParam.Value = pEntity.LastUpdatePersonID;
					vSqlParamList.Add(vSqlParam);
					vIsExistField = true;
				}

if (pEntity.Title != null)
				{
					vSbSql.Append("[Title]=@Title,");
                    SqlParameter vSqlParam = new SqlParameter("@Title", SqlDbType.VarChar, 500);
					vSqlParam.Value = pEntity.Title;
					vSqlParamList.Add(vSqlParam);
					vIsExistField = true;
				}

if (pEntity.Link != null)
				{
					vSbSql.Append("[Link]=@Link,");
                    SqlParameter vSqlParam = new SqlParameter("@Link", SqlDbType.VarChar, 500);
					vSqlParam.Value = pEntity.Link;
					vSqlParamList.Add(vSqlParam);
					vIsExistField = true;
				}

if (pEntity.Content != null)
				{
					vSbSql.Append("[Content]=@Content,");
                    SqlParameter vSqlParam = new SqlParameter("@Content", SqlDbType.VarChar, 2500);
					vSqlParam.Value = pEntity.Content;
					vSqlParamList.Add(vSqlParam);
					vIsExistField = true;
				}

if (pEntity.ActType != null)
				{
					vSbSql.Append("[ActType]=@ActType,");
                    SqlParameter vSqlParam = new SqlParameter("@ActType", SqlDbType.VarChar, 50);
					vSqlParam.Value = pEntity.ActType;
					vSqlParamList.Add(vSqlParam);
					vIsExistField = true;
				}

if (pEntity.ActBackImgUrl != null)
				{
					vSbSql.Append("[ActBackImgUrl]=@ActBackImgUrl,");
                    SqlParameter vSqlParam = new SqlParameter("@ActBackImgUrl", SqlDbType.VarChar, 500);
					vSqlParam.Value = pEntity.ActBackImgUrl;
					vSqlParamList.Add(vSqlParam);
					vIsExistField = true;
				}


				
			if (!vIsExistField)
			{
				return;
			}

            // Each clause ends with a comma; removing the last character drops the trailing one.
            // For example, "set [LastUpdateDateTime]=@LastUpdateDateTime,[Title]=@Title," becomes
            // "...=@Title" before the WHERE.
            vSbSql.Remove(vSbSql.Length - 1, 1);
            vSbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter vSqlParam2 = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
			vSqlParam2.Value = pEntity.TID;
			vSqlParamList.Add(vSqlParam2);
			SqlParameter vSqlParam3 = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
			// As in Update, a missing SchoolID becomes DBNull, and the WHERE clause then matches
			// no row.
			vSqlParam3.Value = (object)this.CurrentUserInfo.SchoolID ?? DBNull.Value;
			vSqlParamList.Add(vSqlParam3);

            if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, vSbSql.ToString(), vSqlParamList.ToArray());
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, vSbSql.ToString() , vSqlParamList.ToArray());
			}
        }

        public void UpdateNotNull(MS12_WeChart_Activity_TempInfo pEntity)
        {
		   this.UpdateNotNull(pEntity, null);
        }


		public void Delete(MS12_WeChart_Activity_TempInfo pEntity)
        {
			this.Delete(pEntity, null);
        }

        public void Delete(MS12_WeChart_Activity_TempInfo pEntity, System.Data.IDbTransaction pTran)
        {
			if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // The entity overload rejects a null primary key with ArgumentException, while the id
            // overload below returns silently on a null id.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
			this.Delete(pEntity.TID, pTran);
        }

        public void Delete(Guid? pID, System.Data.IDbTransaction pTran)
        {
			if (pID == null)
			{
				return;
			}


            StringBuilder vSbSql = new StringBuilder();
            // Soft delete: marks the row with IsDelete=1 and stamps the time with the server's
            // getdate(), while the other writes use the application clock. Only rows of the
            // current school are affected.
            vSbSql.AppendFormat("update [MS12_WeChart_Activity_Temp] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			SqlParameter[] vParamArr = new SqlParameter[] { new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID },
new SqlParameter(){ParameterName="@SchoolID", SqlDbType=SqlDbType.VarChar, Size=50, Value=this.CurrentUserInfo.SchoolID},
new SqlParameter(){ParameterName="@TID", SqlDbType=SqlDbType.UniqueIdentifier, Size=16, Value=pID}};

            if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, vSbSql.ToString(), vParamArr);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, vSbSql.ToString(), vParamArr);
			}
        }

        void ICRUDable<MS12_WeChart_Activity_TempInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // Unboxes the object to Guid? before delegating; a value of any other type throws
            // InvalidCastException.
            this.Delete((Guid?)pID, pTran);
        }


        /// <summary>
        /// Collects the primary keys and hands them to the id-array overload. A null entity throws
        /// ArgumentNullException, but null TIDs are passed on unchecked.
        /// </summary>
        public void Delete(MS12_WeChart_Activity_TempInfo[] pEntities, IDbTransaction pTran)
        {
			// A null array fails here on Length with NullReferenceException, not
			// ArgumentNullException.
			Guid?[] vPKArr = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                vPKArr[i] = pEntities[i].TID;
            }

			this.Delete(vPKArr, pTran);
        }

        public void Delete(MS12_WeChart_Activity_TempInfo[] pEntities)
        {
		   this.Delete(pEntities, null);
        }


        public void Delete(Guid?[] pIDs)
        {
		   this.Delete(pIDs, null);
        }
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
			// A null or empty array returns without running any SQL.
			if (pIDs == null || pIDs.Length == 0)
			{
				return;
			}


			// Builds a quoted, comma-separated list such as '<id1>','<id2>',. The Substring below
			// drops the final comma.
			StringBuilder vSbTIDs = new StringBuilder();
			foreach (Guid? vUniqueID in pIDs)
			{
				vSbTIDs.AppendFormat("'{0}',", vUniqueID);
			}

            StringBuilder vSbSql = new StringBuilder();
			// One UPDATE covers every id, so the whole batch applies as a single statement. Ids
			// from other schools are left unchanged, and duplicate ids in the IN list do no harm.
			vSbSql.Append("update [MS12_WeChart_Activity_Temp] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + vSbTIDs.ToString().Substring(0, vSbTIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

			SqlParameter[] vParamArr = new SqlParameter[]{new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = this.CurrentUserInfo.PersonID },
new SqlParameter(){ParameterName="@SchoolID", SqlDbType=SqlDbType.VarChar, Size=50, Value=this.CurrentUserInfo.SchoolID}};

			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, vSbSql.ToString(), vParamArr);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, vSbSql.ToString(), vParamArr);
			}
        }

        void ICRUDable<MS12_WeChart_Activity_TempInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Each element must be a boxed Guid or null, or ToArray throws InvalidCastException. A
            // null pIDs makes Cast throw ArgumentNullException before the overload's own null
            // check runs.
            Guid?[] vPKArr = pIDs.Cast<Guid?>().ToArray();
            this.Delete(vPKArr, pTran);
        }
        void ICRUDable<MS12_WeChart_Activity_TempInfo>.Delete(object[] pIDs)
        {
            // The same conversion as above, without a transaction.
            Guid?[] vPKArr = pIDs.Cast<Guid?>().ToArray();
            this.Delete(vPKArr, null);
        }

        #endregion

        #region IQueryable 成员

        public DALMERO.Entity.MS12_WeChart_Activity_TempInfo[] Query(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {
            StringBuilder vSbSql = new StringBuilder();
            // The base filter ends with a space; whatever SQLUtil returns is appended directly
            // after it, so that text must fit after an existing WHERE clause.
            vSbSql.AppendFormat("select * from [MS12_WeChart_Activity_Temp] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);

            vSbSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));

            vSbSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<MS12_WeChart_Activity_TempInfo> vReturnValue = new List<MS12_WeChart_Activity_TempInfo>();

            using (IDataReader vReader = this.SQLHelper.ExecuteReader(vSbSql.ToString()))
            {
                while (vReader.Read())
                {
                    MS12_WeChart_Activity_TempInfo vInstance;
                    Load(vReader, out vInstance);
                    vReturnValue.Add(vInstance);
                }
            }

            // No matching rows gives an empty array.
            return vReturnValue.ToArray();
        }

        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS12_WeChart_Activity_TempInfo> PagedQuery(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Builds two statements over the same filter: a windowed select for the requested page
            // and a count of all matches. pCurrentPageIndex is zero-based.
            StringBuilder vSbSql = new StringBuilder();
            StringBuilder vSbOrderBy = new StringBuilder();
            StringBuilder vSbCountSql = new StringBuilder();
            vSbSql.AppendFormat("select * from [MS12_WeChart_Activity_Temp]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            vSbCountSql.AppendFormat("select count(1) from [MS12_WeChart_Activity_Temp]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            // Each condition is ANDed into both statements, so RowCount describes the same
            // filtered set the page comes from.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition t in pWhereConditions)
                {
                    vSbSql.AppendFormat(" and {0}", t.GetExpression());
                    vSbCountSql.AppendFormat(" and {0}", t.GetExpression());
                }
            }
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy t in pOrderBys)
                {
                    // Field names are wrapped in brackets. Any direction other than Asc is written
                    // as desc.
                    vSbOrderBy.AppendFormat("[{0}] {1},", t.FieldName, t.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Drops the trailing comma after the last order-by term.
                vSbOrderBy.Remove(vSbOrderBy.Length - 1, 1);
            }
            else
            {
                // With no ordering given, rows are numbered by TID descending, so page boundaries
                // still follow a fixed order.
                vSbOrderBy.AppendFormat("[TID] desc");
            }
            // Rewrites the first eight characters, "select *", into a numbered subquery: "select *
            // from (select row_number() over(order by [TID] desc) as ___rn,* from [...] where
            // ...". The closing parenthesis is added by the next statement.
            vSbSql.Replace("select *", "select * from (select row_number() over(order by " + vSbOrderBy + ") as ___rn,*", 0, 8);
            // For example, page size 10 and index 2 give ___rn >20 and ___rn <=30, which is rows
            // 21 to 30.
            vSbSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS12_WeChart_Activity_TempInfo> vReturnValue = new PagedQueryResult<MS12_WeChart_Activity_TempInfo>();

            List<MS12_WeChart_Activity_TempInfo> vEntityList = new List<MS12_WeChart_Activity_TempInfo>();
            using (IDataReader vReader = this.SQLHelper.ExecuteReader(vSbSql.ToString()))
            {
                while (vReader.Read())
                {
                    MS12_WeChart_Activity_TempInfo vInstance;
                    // The extra ___rn column is ignored, because Load reads columns by name.
                    Load(vReader, out vInstance);
                    vEntityList.Add(vInstance);
                }
            }
            vReturnValue.Entities = vEntityList.ToArray();

            // The count runs as a separate statement and returns the total number of matches
            // across all pages.
            int vRowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(vSbCountSql.ToString()));
            vReturnValue.RowCount = vRowCount;

            int vRemainder;
            // PageCount is rounded up: 25 rows with page size 10 gives DivRem 2, remainder 5, so 3
            // pages. A page size of 0 throws DivideByZeroException here, after both queries have
            // already run.
            vReturnValue.PageCount = Math.DivRem(vRowCount, pPageSize, out vRemainder);
            if (vRemainder > 0)
                vReturnValue.PageCount += 1;

            return vReturnValue;
        }

        #endregion

        #region IQueryableByEntity<MS12_WeChart_Activity_TempEntity> 成员

        public DALMERO.Entity.MS12_WeChart_Activity_TempInfo[] QueryByEntity(MS12_WeChart_Activity_TempInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {
            // Each non-null property of the example entity becomes an equality condition, combined
            // with the base filter in Query.
            IWhereCondition[] vWhereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.Query(vWhereConditions, pOrderBys);

        }

        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<MS12_WeChart_Activity_TempInfo> PagedQueryByEntity(MS12_WeChart_Activity_TempInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] vWhereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(vWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        #endregion

		/// <summary>
		/// SchoolID and IsDelete are never added, because Query and PagedQuery already filter on
		/// them. A null entity throws NullReferenceException. An entity with every property null
		/// yields an empty array, so PagedQuery then adds no extra filter.
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(MS12_WeChart_Activity_TempInfo pQueryEntity)
        {
            List<EqualsCondition> vWhereConditionList = new List<EqualsCondition>();

			if (pQueryEntity.TID != null)
            {
                vWhereConditionList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }

if (pQueryEntity.CreateDateTime != null)
            {
                vWhereConditionList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }

if (pQueryEntity.CreatePersonID != null)
            {
                vWhereConditionList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }

if (pQueryEntity.LastUpdateDateTime != null)
            {
                vWhereConditionList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }

if (pQueryEntity.LastUpdatePersonID != null)
            {
                vWhereConditionList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }

if (pQueryEntity.Title != null)
            {
                vWhereConditionList.Add(new EqualsCondition() { FieldName = "Title", Value = pQueryEntity.Title });
            }

if (pQueryEntity.Link != null)
            {
                vWhereConditionList.Add(new EqualsCondition() { FieldName = "Link", Value = pQueryEntity.Link });
            }

if (pQueryEntity.Content != null)
            {
                vWhereConditionList.Add(new EqualsCondition() { FieldName = "Content", Value = pQueryEntity.Content });
            }

if (pQueryEntity.ActType != null)
            {
                vWhereConditionList.Add(new EqualsCondition() { FieldName = "ActType", Value = pQueryEntity.ActType });
            }

if (pQueryEntity.ActBackImgUrl != null)
            {
                vWhereConditionList.Add(new EqualsCondition() { FieldName = "ActBackImgUrl", Value = pQueryEntity.ActBackImgUrl });
            }


            return vWhereConditionList.ToArray();
        }

        #region 内部方法

        public static void Load(IDataReader pReader, out MS12_WeChart_Activity_TempInfo pInstance)
        {
            // Always builds a fresh entity and gives it a new PersistenceHandle, on which Load is
            // called before any fields are set.
            pInstance = new MS12_WeChart_Activity_TempInfo();
            pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();
            
			// A column holding DBNull is skipped, so that property keeps the entity's default
			// value.
			if (pReader["TID"] != DBNull.Value)
			{
				// These direct casts require the stored types to match, uniqueidentifier to Guid
				// and datetime to DateTime. A different column type throws InvalidCastException.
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
				// IsDelete must come back as a 32-bit int; a boxed value of another numeric type
				// cannot be unboxed to Int32?.
				pInstance.IsDelete = (Int32?)pReader["IsDelete"];
			}
if (pReader["Title"] != DBNull.Value)
			{
				pInstance.Title = (String)pReader["Title"];
			}
if (pReader["Link"] != DBNull.Value)
			{
				pInstance.Link = (String)pReader["Link"];
			}
if (pReader["Content"] != DBNull.Value)
			{
				pInstance.Content = (String)pReader["Content"];
			}
if (pReader["ActType"] != DBNull.Value)
			{
				pInstance.ActType = (String)pReader["ActType"];
			}
if (pReader["ActBackImgUrl"] != DBNull.Value)
			{
				pInstance.ActBackImgUrl = (String)pReader["ActBackImgUrl"];
			}
        }


        #endregion
    }
}
