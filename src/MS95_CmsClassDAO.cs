/*
 * Reads and writes rows of the MS95_CmsClass table for the school of the current user. Every
 * statement is limited to CurrentUserInfo.SchoolID, and the write methods stamp the audit columns
 * from the same user before they run. Deletes are soft: they set IsDelete=1, and every read here
 * except GetAll(true) filters on IsDelete=0. All readers turn rows into entities through the
 * static Load method. Each write has an overload that takes an IDbTransaction and one that passes
 * null and runs without a transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Entity;

namespace DALMERO.DAL
{
	/// <summary>
	/// Implements ICRUDable and IQueryable for MS95_CmsClassInfo. Explicit interface members take
	/// object IDs and unbox them to Guid? before calling the typed overloads.
	/// </summary>
	public class MS95_CmsClassDAO : BaseWSDAO, ICRUDable<MS95_CmsClassInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS95_CmsClassInfo>
	{
		/// <summary>
		/// The user info goes to the base class, and every method reads SchoolID and PersonID from
		/// it through CurrentUserInfo.
		/// </summary>
		public MS95_CmsClassDAO(DALMERO.Utility.WSUserInfo pUserInfo) : base(pUserInfo) {}
		
		#region ICRUDable 成员
		public void Create(MS95_CmsClassInfo pEntity)
		{
			this.Create(pEntity, null);
		}
		
		/// <summary>
		/// Stamps the entity and inserts one row. TID is not generated here: the caller's
		/// pEntity.TID is written as the key, whatever its value.
		/// </summary>
		public void Create(MS95_CmsClassInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
            // These assignments change the caller's object, so after the call the caller sees the
            // school, the creation time, the update time and IsDelete=0 that were actually stored.
            // Caller values for these fields are always replaced.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime =  DateTime.Now;
            pEntity.CreatePersonID =  CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime =  DateTime.Now;
            pEntity.LastUpdatePersonID =  CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;
			StringBuilder insertSql = new StringBuilder();
			insertSql.Append("insert into [MS95_CmsClass](");
			insertSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ClassName],[TeacherName],[CwRoomID],[ClassImgUrl],[HwTestID],[Remark]");
			insertSql.Append(") values (");
			insertSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ClassName,@TeacherName,@CwRoomID,@ClassImgUrl,@HwTestID,@Remark");
insertSql.Append(");");
			
			// The indexes in the Value assignments below follow this array's order. A new column
			// must be added to the column list, the value list, this array and the index
			// assignments, all at the same position.
			SqlParameter[] parameters = {
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
				new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete",SqlDbType.Int,4),
				new SqlParameter("@ClassName",SqlDbType.VarChar,500),
				new SqlParameter("@TeacherName",SqlDbType.VarChar,500),
				new SqlParameter("@CwRoomID",SqlDbType.VarChar,500),
				new SqlParameter("@ClassImgUrl",SqlDbType.VarChar,500),
				new SqlParameter("@HwTestID",SqlDbType.VarChar,50),
				new SqlParameter("@Remark",SqlDbType.VarChar,500)};
			parameters[0].Value= pEntity.TID;
			parameters[1].Value= pEntity.SchoolID;
			parameters[2].Value= pEntity.CreateDateTime;
			parameters[3].Value= pEntity.CreatePersonID;
			parameters[4].Value= pEntity.LastUpdateDateTime;
			parameters[5].Value= pEntity.LastUpdatePersonID;
			parameters[6].Value= pEntity.IsDelete;
			parameters[7].Value= pEntity.ClassName;
			parameters[8].Value= pEntity.TeacherName;
			parameters[9].Value= pEntity.CwRoomID;
			parameters[10].Value= pEntity.ClassImgUrl;
			parameters[11].Value= pEntity.HwTestID;
			parameters[12].Value= pEntity.Remark;
			// The IDbTransaction is cast to SqlTransaction, so passing any other kind of
			// transaction throws InvalidCastException before the insert runs.
			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery ((SqlTransaction)pTran, CommandType.Text, insertSql.ToString(), parameters);
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery (CommandType.Text, insertSql.ToString(), parameters);
			}
		}
		
		/// <summary>
		/// Returns null when pID is null and also when no row matches. Soft-deleted rows and rows
		/// of other schools are treated as absent.
		/// </summary>
		public MS95_CmsClassInfo GetByID(Guid? pID)
		{
			if (pID == null)
			{
				return null;
			}
			
			// Guid.ToString gives the hyphenated 36-character form, which is inlined as a quoted
			// literal and compared against the uniqueidentifier column.
			string id= pID.ToString();
			
			StringBuilder sql = new StringBuilder();
            sql.AppendFormat("select * from [MS95_CmsClass] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id, this.CurrentUserInfo.SchoolID);
			
			DALMERO.Entity.MS95_CmsClassInfo result = null;
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString()))
			{
				
				// The break stops after the first row, so at most one entity is loaded even if
				// several rows matched.
				while (reader.Read())
				{
					Load(reader,out result);
					break;
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Unboxes the object to Guid?: a null object becomes a null Guid? and so returns null, and
		/// a boxed value of any other type throws InvalidCastException.
		/// </summary>
		MS95_CmsClassInfo ICRUDable<MS95_CmsClassInfo>.GetByID(object pID)
		{
            Guid? tmp = (Guid?)pID;
            return this.GetByID(tmp);
		}
		
		/// <summary>
		/// With pIncludeDeleted true the where clause starts with 1=1, so soft-deleted rows are
		/// returned too, but only those of the current school.
		/// </summary>
		public MS95_CmsClassInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder sql = new StringBuilder();

            if (pIncludeDeleted)
            {
                sql.AppendFormat("select * from [MS95_CmsClass] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                sql.AppendFormat("select * from [MS95_CmsClass] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
			// Rows are loaded in the order the reader returns them, and no ORDER BY is given.
			List<DALMERO.Entity.MS95_CmsClassInfo> result = new List<DALMERO.Entity.MS95_CmsClassInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString()))
			{
				
				while (reader.Read())
				{
					MS95_CmsClassInfo instance;
					Load(reader,out instance);
					result.Add(instance);
				}
			}
			
			return result.ToArray();
		}
		
		public MS95_CmsClassInfo[] GetAll()
		{
			return this.GetAll(false);
		}
		
		/// <summary>
		/// Writes every editable column, nulls included, so a null property clears that column. The
		/// creation columns, SchoolID and IsDelete are never changed. A TID that belongs to another
		/// school matches no row and the statement changes nothing, with no error raised here.
		/// </summary>
		public void Update(MS95_CmsClassInfo pEntity,IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime =  DateTime.Now;
            pEntity.LastUpdatePersonID =  CurrentUserInfo.PersonID;
			StringBuilder updateSql = new StringBuilder();
			updateSql.Append("update [MS95_CmsClass] set ");
			
			updateSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ClassName]=@ClassName,[TeacherName]=@TeacherName,[CwRoomID]=@CwRoomID,[ClassImgUrl]=@ClassImgUrl,[HwTestID]=@HwTestID,[Remark]=@Remark");
			
			updateSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			SqlParameter[] parameters = {
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@ClassName",SqlDbType.VarChar,500),
				new SqlParameter("@TeacherName",SqlDbType.VarChar,500),
				new SqlParameter("@CwRoomID",SqlDbType.VarChar,500),
				new SqlParameter("@ClassImgUrl",SqlDbType.VarChar,500),
				new SqlParameter("@HwTestID",SqlDbType.VarChar,50),
				new SqlParameter("@Remark",SqlDbType.VarChar,500),
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.ClassName;
			parameters[3].Value = pEntity.TeacherName;
			parameters[4].Value = pEntity.CwRoomID;
			parameters[5].Value = pEntity.ClassImgUrl;
			parameters[6].Value = pEntity.HwTestID;
			parameters[7].Value = pEntity.Remark;
			parameters[8].Value = pEntity.TID;
			// The where clause uses the school of the current user, so even a caller who changed
			// the entity's SchoolID cannot update another school's row.
			parameters[9].Value = this.CurrentUserInfo.SchoolID;
			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery ((SqlTransaction)pTran, CommandType.Text, updateSql.ToString(), parameters);				
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery (CommandType.Text, updateSql.ToString(), parameters);
			}
		}
		
		public void Update(MS95_CmsClassInfo pEntity)
		{
			this.Update(pEntity, null);
		}
		
		/// <summary>
		/// Builds the SET list only from non-null properties, so null means leave this column
		/// unchanged. An empty string is not null and is written, which clears the column to empty
		/// text.
		/// </summary>
		public void UpdateNotNull(MS95_CmsClassInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
            // These stamps come first, so the audit columns take part in the non-null checks below
            // like any other property.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime =  DateTime.Now;
            pEntity.LastUpdatePersonID =  CurrentUserInfo.PersonID;
			bool needUpdate = false;
			List<SqlParameter> prms = new List<SqlParameter>();
			StringBuilder sql = new StringBuilder();
			sql.Append("update [MS95_CmsClass] set ");

			// Each block below adds a "[Column]=@Column," fragment and its parameter together. The
			// SQL text and the parameter list always stay paired.
			if (pEntity.LastUpdateDateTime!= null)
			{
				sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter prm = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
				prm.Value= pEntity.LastUpdateDateTime;
				prms.Add(prm);
				needUpdate = true;
			}
			if (pEntity.LastUpdatePersonID!= null)
			{
				sql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter prm = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				prm.Value= pEntity.LastUpdatePersonID;
				prms.Add(prm);
				needUpdate = true;
			}
			if (pEntity.ClassName!= null)
			{
				sql.Append("[ClassName]=@ClassName,");
				SqlParameter prm = new SqlParameter("@ClassName", SqlDbType.VarChar,500);
				prm.Value= pEntity.ClassName;
				prms.Add(prm);
				needUpdate = true;
			}
			if (pEntity.TeacherName!= null)
			{
				sql.Append("[TeacherName]=@TeacherName,");
				SqlParameter prm = new SqlParameter("@TeacherName", SqlDbType.VarChar,500);
				prm.Value= pEntity.TeacherName;
				prms.Add(prm);
				needUpdate = true;
			}
			if (pEntity.CwRoomID!= null)
			{
				sql.Append("[CwRoomID]=@CwRoomID,");
				SqlParameter prm = new SqlParameter("@CwRoomID", SqlDbType.VarChar,500);
				prm.Value= pEntity.CwRoomID;
				prms.Add(prm);
				needUpdate = true;
			}
			if (pEntity.ClassImgUrl!= null)
			{
				sql.Append("[ClassImgUrl]=@ClassImgUrl,");
				SqlParameter prm = new SqlParameter("@ClassImgUrl", SqlDbType.VarChar,500);
				prm.Value= pEntity.ClassImgUrl;
				prms.Add(prm);
				needUpdate = true;
			}
			if (pEntity.HwTestID!= null)
			{
				sql.Append("[HwTestID]=@HwTestID,");
				SqlParameter prm = new SqlParameter("@HwTestID", SqlDbType.VarChar,50);
				prm.Value= pEntity.HwTestID;
				prms.Add(prm);
				needUpdate = true;
			}
			if (pEntity.Remark!= null)
			{
				sql.Append("[Remark]=@Remark,");
				SqlParameter prm = new SqlParameter("@Remark", SqlDbType.VarChar,500);
				prm.Value= pEntity.Remark;
				prms.Add(prm);
				needUpdate = true;
			}
			if (!needUpdate)
			{
				return;
			}
			// Drops the trailing comma of the last fragment. Example: with only ClassName set
			// besides the stamps, the text ends "...,[ClassName]=@ClassName" before the where
			// clause is added.
			sql.Remove(sql.Length-1,1);
			
			sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			// The key and school parameters are added last because the where clause is appended
			// after all SET fragments.
			SqlParameter prmWhere = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			
			prmWhere.Value = pEntity.TID;
			
			prms.Add(prmWhere);

			SqlParameter prmSchool = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
			prmSchool.Value = this.CurrentUserInfo.SchoolID;
			prms.Add(prmSchool);

            if (pTran != null)
			{
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), prms.ToArray());  
			}
			else
			{
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), prms.ToArray()); 
			}
		}
		public void UpdateNotNull(MS95_CmsClassInfo pEntity)
		{
			this.UpdateNotNull(pEntity, null);
		}
		
		public void Delete(MS95_CmsClassInfo pEntity)
		{
			this.Delete(pEntity, null);
		}
		
		/// <summary>
		/// Refuses an entity without a key by throwing ArgumentException, then delegates to the
		/// Guid? overload.
		/// </summary>
		public void Delete(MS95_CmsClassInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			
			if (pEntity.TID == null)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			else
			{
				this.Delete(pEntity.TID, pTran); 
			}
		}
		
		/// <summary>
		/// Soft-deletes one row by setting IsDelete=1. A null id returns without touching the
		/// database. LastUpdateDateTime comes from the SQL Server getdate() call, so it uses the
		/// database server's clock, while Create and Update use DateTime.Now on the application
		/// side.
		/// </summary>
		public void Delete(Guid? pID, IDbTransaction pTran)
		{
			if (pID == null)
			{
				return;
			}
			StringBuilder updateSql = new StringBuilder();
			updateSql.AppendFormat("update [MS95_CmsClass] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter()
				{
					ParameterName="@LastUpdatePersonID",
					SqlDbType =SqlDbType.NVarChar,
					Size= 50,
					Value = this.CurrentUserInfo.PersonID
				},
				new SqlParameter()
				{
					ParameterName="@SchoolID",
					SqlDbType =SqlDbType.VarChar,
					Size= 50,
					Value = this.CurrentUserInfo.SchoolID
				},
				new SqlParameter()
				{
					ParameterName="@TID",
					SqlDbType =SqlDbType.UniqueIdentifier,
					Size= 16,
					Value = pID
				},
			};
			
			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, updateSql.ToString(), parameters); 
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery (CommandType.Text, updateSql.ToString(), parameters);
			}
		}
		
		/// <summary>
		/// Same unboxing rule as the explicit GetByID: null goes through as a null id and is
		/// ignored, and a non-Guid value throws.
		/// </summary>
		void ICRUDable<MS95_CmsClassInfo>.Delete(object pID, IDbTransaction pTran)
		{
			Guid?tmp = (Guid?)pID;
			this.Delete(tmp, pTran);
		}
		
		/// <summary>
		/// Collects the keys first and throws ArgumentNullException on the first null element, so
		/// nothing is deleted when any element is null. A null array throws when Length is read.
		/// </summary>
		public void Delete(MS95_CmsClassInfo[] pEntities, IDbTransaction pTran)
		{
			Guid?[] ids = new Guid?[pEntities.Length];
			for (int i=0; i< pEntities.Length; i++)
			{
				if (pEntities[i]==null)
				{
					throw new ArgumentNullException("pEntity");
				}
				ids[i] = pEntities[i].TID;
			}
			this.Delete(ids, pTran);
		}
		
		public void Delete(MS95_CmsClassInfo[] pEntities)
		{
			this.Delete(pEntities, null);
		}
		
		public void Delete(Guid?[] pIDs)
		{
			this.Delete(pIDs, null);
		}
		
		/// <summary>
		/// Soft-deletes many rows in one UPDATE statement, so they are marked together or not at
		/// all. Returns at once for a null or empty array.
		/// </summary>
		public void Delete (Guid?[] pIDs,IDbTransaction pTran)
		{
			if (pIDs == null || pIDs.Length == 0)
			{
				return;
			}
			StringBuilder pIDsb = new StringBuilder();
			// Each id is inlined as a quoted literal. Example: two ids g1 and g2 build
			// "'g1','g2',", and the Substring below cuts the final comma to give "'g1','g2'".
			foreach (Guid? id in pIDs)
			{
				pIDsb.AppendFormat("'{0}',", id.ToString());
			}
			StringBuilder updateSql = new StringBuilder();
			updateSql.Append("update [MS95_CmsClass] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " + 
			                  " where [TID] in (" + pIDsb.ToString().Substring(0, pIDsb.ToString().Length-1) + ") and [SchoolID]=@SchoolID;");

			// Only the person and the school are parameters here, because the ids are already part
			// of the SQL text.
			SqlParameter[] parameters = new SqlParameter[]{
				new SqlParameter()
				{
					ParameterName= "@LastUpdatePersonID",
					SqlDbType = SqlDbType.NVarChar,
					Size= 50,
					Value = this.CurrentUserInfo.PersonID
				},
				new SqlParameter()
				{
					ParameterName="@SchoolID",
					SqlDbType =SqlDbType.VarChar,
					Size= 50,
					Value = this.CurrentUserInfo.SchoolID
				}
			};
			
			if (pTran != null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, updateSql.ToString(), parameters); 
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery (CommandType.Text, updateSql.ToString(), parameters);
			}
			
		}
		
		/// <summary>
		/// Cast&lt;Guid?&gt; unboxes each element when ToArray enumerates. A null array throws
		/// ArgumentNullException, and any element that is neither null nor a Guid throws
		/// InvalidCastException before the delete runs.
		/// </summary>
		void ICRUDable<MS95_CmsClassInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
			Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
			this.Delete(ids, pTran);
		}
		void ICRUDable<MS95_CmsClassInfo>.Delete(object[] pIDs)
		{
			Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
			this.Delete(ids, null);
		}
		
		#endregion
		
		#region IQueryable 成员
		/// <summary>
		/// Every query starts from the fixed filter on not-deleted rows of the current school. The
		/// text from SQLUtil for the conditions and the ordering is appended directly after it, so
		/// the caller's conditions can only narrow this base set.
		/// </summary>
		public MS95_CmsClassInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder sql = new StringBuilder();
			sql.AppendFormat("select * from [MS95_CmsClass] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
			
			sql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			sql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			
			List<DALMERO.Entity.MS95_CmsClassInfo> result = new List<DALMERO.Entity.MS95_CmsClassInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString()))
			{
				while (reader.Read())
				{
					MS95_CmsClassInfo instance;
					Load(reader,out instance);
					result.Add(instance);
				}
			}
			return result.ToArray();
		}
		
		/// <summary>
		/// Returns one page, using a zero-based page index. Example: pPageSize 10 and
		/// pCurrentPageIndex 2 keep ___rn values 21 through 30.
		/// </summary>
		public PagedQueryResult<MS95_CmsClassInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			StringBuilder dataSql  = new StringBuilder();
			StringBuilder countSql = new StringBuilder();
			StringBuilder sbOrder = new StringBuilder();
			
			// ##ORDERBY## is a placeholder, because the ordering has to sit inside row_number()
			// over(...) before the where text is appended. It is replaced once the ordering has
			// been built.
			dataSql	 .AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [MS95_CmsClass]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
			countSql .AppendFormat("select count(1) from [MS95_CmsClass]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
			
			if (pWhereConditions != null)
			{
				foreach (IWhereCondition condition in pWhereConditions)
				{
					// Each condition is appended to both statements, so RowCount counts the same
					// filtered set that the pages are cut from.
					dataSql .AppendFormat(" and {0}", condition.GetExpression()); 
					countSql.AppendFormat(" and {0}", condition.GetExpression()); 
				}
			}
			if (pOrderBys != null && pOrderBys.Length > 0)
			{
				foreach (OrderBy orderBy in pOrderBys)
				{
					// Field names are wrapped in brackets and any "]" is doubled, so each name
					// stays a single bracketed identifier. Any direction other than Asc becomes
					// desc.
					sbOrder.AppendFormat ("[{0}] {1},",
					                     orderBy.FieldName == null ? null : orderBy.FieldName.Replace("]", "]]"),
					                     orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc"
					                    );
				}
				// Removes the trailing comma left by the last field.
				sbOrder.Remove(sbOrder.Length-1,1);
			}
			else
			{
				 // Without an ordering the pages follow TID descending, which gives row_number() a
				 // fixed order.
				 sbOrder.AppendFormat("[TID] desc");
			}
			// The placeholder is replaced before the paging clause is appended, so the outer query
			// wraps the finished inner query.
			dataSql.Replace("##ORDERBY##", sbOrder.ToString());
			dataSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}"
			                     , pPageSize * pCurrentPageIndex 
			                     , pPageSize * (pCurrentPageIndex + 1));
			
			PagedQueryResult<DALMERO.Entity.MS95_CmsClassInfo> result = new PagedQueryResult<DALMERO.Entity.MS95_CmsClassInfo>();
			List<DALMERO.Entity.MS95_CmsClassInfo> instances = new List<DALMERO.Entity.MS95_CmsClassInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(dataSql.ToString()))
			{
				while (reader.Read())
				{
					MS95_CmsClassInfo instance;
					Load(reader,out instance);
					instances.Add(instance);
				}
			}

			result.Entities = instances.ToArray();
			// The count is a second, separate query, run after the data reader has been closed.
			int count = Convert.ToInt32(this.SQLHelper.ExecuteScalar(countSql.ToString()));
			result.RowCount = count;
			int mod = 0;
			// Rounds the page count up. Example: 25 rows with a page size of 10 give 2 remainder
			// 5, so PageCount is 3. A page size of 0 throws DivideByZeroException here, after the
			// data query has already run.
			result.PageCount = Math.DivRem (count, pPageSize, out mod);
			if (mod > 0) result.PageCount++;
			return result;
		}

		/// <summary>
		/// Turns the non-null properties of the sample entity into equality conditions and runs
		/// Query with them.
		/// </summary>
		public MS95_CmsClassInfo[] QueryByEntity(MS95_CmsClassInfo pQueryEntity, OrderBy[] pOrderBys)
		{
            return this.Query(GetWhereConditionByEntity(pQueryEntity), pOrderBys);
		}
		
	    /// <summary>
	    /// Same conversion as QueryByEntity, passed to PagedQuery with the same page size and
	    /// index.
	    /// </summary>
	    public PagedQueryResult<MS95_CmsClassInfo> PagedQueryByEntity(MS95_CmsClassInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);
			
			return this.PagedQuery(wheres, pOrderBys, pPageSize, pCurrentPageIndex);
		}
		
		
		/// <summary>
		/// Adds one EqualsCondition for each non-null property, so a blank entity yields an empty
		/// array and only the base filter applies. SchoolID and IsDelete are never turned into
		/// conditions, because the queries already fix them. A null entity throws
		/// NullReferenceException.
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(MS95_CmsClassInfo pQueryEntity)
		{
			List<EqualsCondition> wheres = new List<EqualsCondition>();
			if (pQueryEntity.TID != null )
			{
				wheres.Add(new EqualsCondition(){FieldName = "TID", Value = pQueryEntity.TID});
			}

			if (pQueryEntity.CreateDateTime != null )
			{
				wheres.Add(new EqualsCondition(){FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
			}

			if (pQueryEntity.CreatePersonID != null )
			{
				wheres.Add(new EqualsCondition(){FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
			}

			if (pQueryEntity.LastUpdateDateTime != null )
			{
				wheres.Add(new EqualsCondition(){FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
			}

			if (pQueryEntity.LastUpdatePersonID != null )
			{
				wheres.Add(new EqualsCondition(){FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
			}

			if (pQueryEntity.ClassName != null )
			{
				wheres.Add(new EqualsCondition(){FieldName = "ClassName", Value = pQueryEntity.ClassName});
			}

			if (pQueryEntity.TeacherName != null )
			{
				wheres.Add(new EqualsCondition(){FieldName = "TeacherName", Value = pQueryEntity.TeacherName});
			}

			if (pQueryEntity.CwRoomID != null )
			{
				wheres.Add(new EqualsCondition(){FieldName = "CwRoomID", Value = pQueryEntity.CwRoomID});
			}

			if (pQueryEntity.ClassImgUrl != null )
			{
				wheres.Add(new EqualsCondition(){FieldName = "ClassImgUrl", Value = pQueryEntity.ClassImgUrl});
			}

			if (pQueryEntity.HwTestID != null )
			{
				wheres.Add(new EqualsCondition(){FieldName = "HwTestID", Value = pQueryEntity.HwTestID});
			}

			if (pQueryEntity.Remark != null )
			{
				wheres.Add(new EqualsCondition(){FieldName = "Remark", Value = pQueryEntity.Remark});
			}

			return wheres.ToArray();
		}
		
		#endregion
		
		
		/// <summary>
		/// Shared row mapper for every reader in this class. It creates the entity, attaches a new
		/// PersistenceHandle and calls its Load method, then copies the columns by name. A DB NULL
		/// leaves the property at its default. Each cast is a direct unbox, so a column's database
		/// type must match exactly. For example, IsDelete must come back as int, or the cast throws
		/// InvalidCastException.
		/// </summary>
		public static void Load(IDataReader pReader, out MS95_CmsClassInfo pInstance)
		{
			pInstance = new MS95_CmsClassInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();
			if(pReader[ "TID"] != DBNull.Value)
			{
				pInstance.TID	=	(Guid?)pReader[ "TID"];
			}
			if(pReader[ "SchoolID"] != DBNull.Value)
			{
				pInstance.SchoolID	=	(string)pReader[ "SchoolID"];
			}
			if(pReader[ "CreateDateTime"] != DBNull.Value)
			{
				pInstance.CreateDateTime	=	(DateTime?)pReader[ "CreateDateTime"];
			}
			if(pReader[ "CreatePersonID"] != DBNull.Value)
			{
				pInstance.CreatePersonID	=	(string)pReader[ "CreatePersonID"];
			}
			if(pReader[ "LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime	=	(DateTime?)pReader[ "LastUpdateDateTime"];
			}
			if(pReader[ "LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID	=	(string)pReader[ "LastUpdatePersonID"];
			}
			if(pReader[ "IsDelete"] != DBNull.Value)
			{
				pInstance.IsDelete	=	(int?)pReader[ "IsDelete"];
			}
			if(pReader[ "ClassName"] != DBNull.Value)
			{
				pInstance.ClassName	=	(string)pReader[ "ClassName"];
			}
			if(pReader[ "TeacherName"] != DBNull.Value)
			{
				pInstance.TeacherName	=	(string)pReader[ "TeacherName"];
			}
			if(pReader[ "CwRoomID"] != DBNull.Value)
			{
				pInstance.CwRoomID	=	(string)pReader[ "CwRoomID"];
			}
			if(pReader[ "ClassImgUrl"] != DBNull.Value)
			{
				pInstance.ClassImgUrl	=	(string)pReader[ "ClassImgUrl"];
			}
			if(pReader[ "HwTestID"] != DBNull.Value)
			{
				pInstance.HwTestID	=	(string)pReader[ "HwTestID"];
			}
			if(pReader[ "Remark"] != DBNull.Value)
			{
				pInstance.Remark	=	(string)pReader[ "Remark"];
			}
		}
	}
}
