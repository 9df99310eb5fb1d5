/*
 * Maps rows of the TS15_01_MicWeb_Student table to TS15_01_MicWeb_StudentInfo entities and back,
 * with every statement limited to the SchoolID found in CurrentUserInfo. Write methods first stamp
 * SchoolID, the audit person and the audit times onto the entity, then build the SQL with named
 * parameters. Deletes are soft: they set IsDelete to 1 and keep the row. Read methods build a
 * select, run it through SQLHelper.ExecuteReader and turn each row into an entity with the static
 * Load method. Overloads without a transaction pass null, and a non-null IDbTransaction is cast to
 * SqlTransaction so the command runs inside it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Entity;
using DALMERO.Utility;

namespace DALMERO.DAL
{
	///<summary>
	/// TS15_01_MicWeb_StudentDAO
	///</summary>

	public class TS15_01_MicWeb_StudentDAO :
	  DALMERO.DAL.Base.BaseWSDAO,
		ICRUDable<TS15_01_MicWeb_StudentInfo>,
		DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS15_01_MicWeb_StudentInfo>
	{	
		/// <summary>
		/// The user info goes to BaseWSDAO. The methods below take the school and the person from
		/// CurrentUserInfo, so that value decides which school's rows are seen and who is recorded
		/// as creator or updater.
		/// </summary>
		public TS15_01_MicWeb_StudentDAO(WSUserInfo pUserInfo) : base(pUserInfo)
		{ 			
		}

		#region Insert
		/// <summary>
		/// Passes a null transaction, so the insert runs on its own connection.
		/// </summary>
		public void Create(TS15_01_MicWeb_StudentInfo pEntity)
		{
			Create(pEntity, null);
		}

		/// <summary>
		/// Whatever the caller put in SchoolID, the audit fields and IsDelete is overwritten before
		/// the insert. TID is taken from the entity as given, and nothing here assigns it.
		/// </summary>
		public void Create(TS15_01_MicWeb_StudentInfo pEntity, IDbTransaction pTran)
		{
			//检查参数
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			// New rows always start as not deleted (0), which is what every filtered read below
			// looks for.
			pEntity.IsDelete = 0;
			//创建并初始化命令参数
			StringBuilder strSql = new StringBuilder();
			// The column list and the VALUES list must stay in the same order and have the same
			// length, because SQL pairs them by position. The parameters, by contrast, bind by
			// name.
			strSql.Append("insert into [TS15_01_MicWeb_Student](");
			strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[MicID],[StyleTitle],[StylePhoto],[StyleDate],[SchoolCode],[MicCode])");
			strSql.Append(" values (");
			strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@MicID,@StyleTitle,@StylePhoto,@StyleDate,@SchoolCode,@MicCode);");
			SqlParameter[] pSqlParams = new SqlParameter[] 
			{
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16){ Value=pEntity.TID },
				new SqlParameter("@SchoolID", SqlDbType.VarChar,50){ Value=pEntity.SchoolID },
				new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8){ Value=pEntity.CreateDateTime },
				new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50){ Value=pEntity.CreatePersonID },
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8){ Value=pEntity.LastUpdateDateTime },
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50){ Value=pEntity.LastUpdatePersonID },
				new SqlParameter("@IsDelete", SqlDbType.Int,4){ Value=pEntity.IsDelete },
				new SqlParameter("@MicID", SqlDbType.VarChar,50){ Value=pEntity.MicID },
				new SqlParameter("@StyleTitle", SqlDbType.VarChar,500){ Value=pEntity.StyleTitle },
				new SqlParameter("@StylePhoto", SqlDbType.VarChar,500){ Value=pEntity.StylePhoto },
				new SqlParameter("@StyleDate", SqlDbType.DateTime,8){ Value=pEntity.StyleDate },
				new SqlParameter("@SchoolCode", SqlDbType.VarChar,50){ Value=pEntity.SchoolCode },
				new SqlParameter("@MicCode", SqlDbType.VarChar,50){ Value=pEntity.MicCode }
			};
			//检查是否有事务
			if (pTran != null)
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), pSqlParams);
			else
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), pSqlParams);
		}

		#endregion

		#region GetByID
		/// <summary>
		/// Returns null for a null ID without touching the database. It also returns null when no
		/// row matches.
		/// </summary>
		public TS15_01_MicWeb_StudentInfo GetByID(Guid? pID)
		{
			if (pID == null)
				return null;
			string strID = pID.ToString();

			//创建语句
			StringBuilder strSql = new StringBuilder();
			// The IsDelete=0 and SchoolID filters mean that a soft-deleted row, or a row owned by
			// another school, gives null just as a missing ID does.
			strSql.AppendFormat("select * from [TS15_01_MicWeb_Student] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'" , strID, this.CurrentUserInfo.SchoolID); 
			TS15_01_MicWeb_StudentInfo entity = null;
			//执行语句
			using (SqlDataReader pReader = this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				// The loop body runs at most once. Only the first row is loaded, and the reader is
				// disposed when the using block ends.
				while (pReader.Read())
				{
					Load(pReader, out entity);
					//这里仅提取第一条记录
					break;
				}
			}
			return entity;
		}

		/// <summary>
		/// The interface version unboxes the object into Guid?. A boxed Guid or a null gets
		/// through, and any other type throws InvalidCastException.
		/// </summary>
		TS15_01_MicWeb_StudentInfo ICRUDable<TS15_01_MicWeb_StudentInfo>.GetByID(object pID)
		{
			Guid? id = (Guid?)pID;
			return this.GetByID(id);
		}
		#endregion

		#region GetAll

		/// <summary>
		/// The school filter applies in both branches. The pIncludeDeleted flag only decides
		/// whether rows with IsDelete=1 are returned too.
		/// </summary>
		public TS15_01_MicWeb_StudentInfo[] GetAll(bool pIncludeDeleted)
		{
			//创建语句
			StringBuilder strSql = new StringBuilder();
			if (pIncludeDeleted)
			{
				// The condition 1=1 gives this branch the same WHERE ... and ... shape as the
				// other one.
				strSql.AppendFormat("select * from [TS15_01_MicWeb_Student] where 1=1  and SchoolID='{0}'" , this.CurrentUserInfo.SchoolID); 
			}
			else
			{
				strSql.AppendFormat("select * from [TS15_01_MicWeb_Student] where IsDelete=0  and SchoolID='{0}'" , this.CurrentUserInfo.SchoolID); 
			}
			// An empty result gives an empty array, never null.
			List<TS15_01_MicWeb_StudentInfo> entities = new List<TS15_01_MicWeb_StudentInfo>();
			//执行语句
			using (SqlDataReader pReader = this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (pReader.Read())
				{
					TS15_01_MicWeb_StudentInfo entity;
					Load(pReader, out entity);
					entities.Add(entity);
				}
			}
			return entities.ToArray();
		}

		/// <summary>
		/// The parameterless form leaves soft-deleted rows out.
		/// </summary>
		public TS15_01_MicWeb_StudentInfo[] GetAll()
		{
			return GetAll(false);
		}
		#endregion

		#region Update + UpdateNotNull

		/// <summary>
		/// Unlike UpdateNotNull, this writes all eight SET columns from the entity as they stand.
		/// CreateDateTime, CreatePersonID, SchoolID and IsDelete are never changed here.
		/// </summary>
		public void Update(TS15_01_MicWeb_StudentInfo pEntity, IDbTransaction pTran)
		{
			//检查参数
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			// Setting SchoolID from the current user makes the WHERE clause match the caller's
			// school. An entity from another school updates zero rows, and because the affected
			// count is not checked, no error is raised.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			//创建并初始化命令参数
			StringBuilder strSql = new StringBuilder();
			strSql.Append("update [TS15_01_MicWeb_Student] set ");
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[MicID]=@MicID,[StyleTitle]=@StyleTitle,[StylePhoto]=@StylePhoto,[StyleDate]=@StyleDate,[SchoolCode]=@SchoolCode,[MicCode]=@MicCode");
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// Binding is by name, so @TID and @SchoolID can come last even though they are only
			// used in the WHERE clause.
			SqlParameter[] pSqlParams = new SqlParameter[] 
			{
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8){ Value=pEntity.LastUpdateDateTime },
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50){ Value=pEntity.LastUpdatePersonID },
				new SqlParameter("@MicID", SqlDbType.VarChar,50){ Value=pEntity.MicID },
				new SqlParameter("@StyleTitle", SqlDbType.VarChar,500){ Value=pEntity.StyleTitle },
				new SqlParameter("@StylePhoto", SqlDbType.VarChar,500){ Value=pEntity.StylePhoto },
				new SqlParameter("@StyleDate", SqlDbType.DateTime,8){ Value=pEntity.StyleDate },
				new SqlParameter("@SchoolCode", SqlDbType.VarChar,50){ Value=pEntity.SchoolCode },
				new SqlParameter("@MicCode", SqlDbType.VarChar,50){ Value=pEntity.MicCode },
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16){ Value=pEntity.TID },
				new SqlParameter("@SchoolID", SqlDbType.VarChar,50){ Value=pEntity.SchoolID }
			};
			//检查是否有事务
			if (pTran != null)
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), pSqlParams);
			else
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), pSqlParams);
		}

		/// <summary>
		/// Passes a null transaction through to the main Update.
		/// </summary>
		public void Update(TS15_01_MicWeb_StudentInfo pEntity)
		{
			Update(pEntity, null);
		}


		/// <summary>
		/// Only the properties that are not null become SET clauses, so a property left null keeps
		/// its stored value.
		/// </summary>
		public void UpdateNotNull(TS15_01_MicWeb_StudentInfo pEntity, IDbTransaction pTran)
		{
			//检查参数
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			bool flag = false;
			//创建并初始化命令参数
			StringBuilder strSql = new StringBuilder();
			var pSqlParams = new List<SqlParameter>();
			strSql.Append("update [TS15_01_MicWeb_Student] set ");
			// LastUpdateDateTime and LastUpdatePersonID were assigned just above, so their
			// branches depend on DateTime.Now and CurrentUserInfo.PersonID rather than on the
			// caller's values.
			if (pEntity.LastUpdateDateTime != null)
			{
				strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				pSqlParams.Add(new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8){ Value=pEntity.LastUpdateDateTime });
                flag = true;
			}
			if (pEntity.LastUpdatePersonID != null)
			{
				strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				pSqlParams.Add(new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50){ Value=pEntity.LastUpdatePersonID });
                flag = true;
			}
			// Example: if only StyleTitle is set, the text becomes "set
			// [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[StyleTitle]=@StyleTitle,"
			// before the trailing comma is trimmed.
			if (pEntity.MicID != null)
			{
				strSql.Append("[MicID]=@MicID,");
				pSqlParams.Add(new SqlParameter("@MicID", SqlDbType.VarChar,50){ Value=pEntity.MicID });
                flag = true;
			}
			if (pEntity.StyleTitle != null)
			{
				strSql.Append("[StyleTitle]=@StyleTitle,");
				pSqlParams.Add(new SqlParameter("@StyleTitle", SqlDbType.VarChar,500){ Value=pEntity.StyleTitle });
                flag = true;
			}
			if (pEntity.StylePhoto != null)
			{
				strSql.Append("[StylePhoto]=@StylePhoto,");
				pSqlParams.Add(new SqlParameter("@StylePhoto", SqlDbType.VarChar,500){ Value=pEntity.StylePhoto });
                flag = true;
			}
			if (pEntity.StyleDate != null)
			{
				strSql.Append("[StyleDate]=@StyleDate,");
				pSqlParams.Add(new SqlParameter("@StyleDate", SqlDbType.DateTime,8){ Value=pEntity.StyleDate });
                flag = true;
			}
			if (pEntity.SchoolCode != null)
			{
				strSql.Append("[SchoolCode]=@SchoolCode,");
				pSqlParams.Add(new SqlParameter("@SchoolCode", SqlDbType.VarChar,50){ Value=pEntity.SchoolCode });
                flag = true;
			}
			if (pEntity.MicCode != null)
			{
				strSql.Append("[MicCode]=@MicCode,");
				pSqlParams.Add(new SqlParameter("@MicCode", SqlDbType.VarChar,50){ Value=pEntity.MicCode });
                flag = true;
			}
			if (!flag)
			{return;}
			// Each clause above ends with a comma, so the final one is removed before the WHERE
			// clause is added.
			strSql.Remove(strSql.Length - 1, 1);
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// @SchoolID is read straight from CurrentUserInfo. This is the same value that was
			// copied into pEntity.SchoolID above.
			pSqlParams.Add(new SqlParameter("@SchoolID", SqlDbType.VarChar,50){ Value=this.CurrentUserInfo.SchoolID });
			SqlParameter para = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			para.Value = pEntity.TID;
			pSqlParams.Add(para);
			//检查是否有事务
			if (pTran != null)
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), pSqlParams.ToArray());
			else
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), pSqlParams.ToArray());
		}

		public void UpdateNotNull(TS15_01_MicWeb_StudentInfo pEntity)
		{
			UpdateNotNull(pEntity, null);
		}
		#endregion

        #region Delete

        /// <summary>
        /// Soft-deletes by the entity's TID, with no transaction.
        /// </summary>
        public void Delete(TS15_01_MicWeb_StudentInfo pEntity)
        {
            Delete(pEntity, null);
        }

        /// <summary>
        /// Stricter than the Guid? overload: a null entity throws ArgumentNullException and a TID
        /// without a value throws ArgumentException, while Delete(Guid?) just returns on null.
        /// </summary>
        public void Delete(TS15_01_MicWeb_StudentInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            //主键是否为null
            if (!pEntity.TID.HasValue)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// A null ID returns quietly. Otherwise the row is only flagged with IsDelete=1, which
        /// every filtered read then skips.
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            if (pID == null)
            {
                return;
            }

            StringBuilder strSql = new StringBuilder();
            // getdate() stamps the time with the database server clock, whereas Create and Update
            // use DateTime.Now on the application side. The SchoolID condition makes an ID from
            // another school affect zero rows.
            strSql.AppendFormat("update [TS15_01_MicWeb_Student] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] pSqlParams = new SqlParameter[]{
                new SqlParameter(){ ParameterName="@LastUpdatePersonID", SqlDbType=SqlDbType.NVarChar,Size=50, Value=this.CurrentUserInfo.PersonID}, 
                new SqlParameter(){ ParameterName="@SchoolID", SqlDbType=SqlDbType.VarChar,Size=50, Value=this.CurrentUserInfo.SchoolID}, 
                new SqlParameter() { ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value = pID}
            };
            //检查是否有事务
            if (pTran != null)
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), pSqlParams);
            else
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), pSqlParams);
        }

        /// <summary>
        /// The unboxing rule is the same as in the interface GetByID: a boxed Guid or a null is
        /// accepted, and any other type throws InvalidCastException.
        /// </summary>
        void ICRUDable<TS15_01_MicWeb_StudentInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? id = (Guid?)pID;
            this.Delete(id, pTran);
        }

        /// <summary>
        /// A null element throws before any SQL is sent, so a bad array leaves every row unchanged.
        /// The TIDs are gathered so that the whole batch goes through one statement.
        /// </summary>
        public void Delete(TS15_01_MicWeb_StudentInfo[] pEntities, IDbTransaction pTran)
        {
            Guid?[] fkIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                fkIDs[i] = pEntities[i].TID;
            }
            Delete(fkIDs, pTran);
        }

        /// <summary>
        /// Passes a null transaction through.
        /// </summary>
        public void Delete(TS15_01_MicWeb_StudentInfo[] pEntities)
        {
            Delete(pEntities, null);
        }

        /// <summary>
        /// Passes a null transaction through.
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }


        /// <summary>
        /// A null or empty array returns without a query, which also avoids building an empty IN
        /// list.
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

			var strIDs = new StringBuilder();
            foreach (Guid? fkID in pIDs)
            {
                // Each ID is quoted and followed by a comma. For two IDs A and B this gives
                // 'A','B', and the Substring below drops the last comma to leave 'A','B'.
                strIDs.AppendFormat("'{0}',", fkID.ToString());
            }
            StringBuilder strSql = new StringBuilder();
            // A single UPDATE flags all the listed rows, and the SchoolID filter leaves other
            // schools' IDs untouched.
            strSql.Append("update [TS15_01_MicWeb_Student] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + strIDs.ToString().Substring(0, strIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] pSqlParams = new SqlParameter[]{
                new SqlParameter(){ ParameterName="@LastUpdatePersonID", SqlDbType=SqlDbType.NVarChar,Size=50, Value=this.CurrentUserInfo.PersonID}, 
                new SqlParameter(){ ParameterName="@SchoolID", SqlDbType=SqlDbType.VarChar,Size=50, Value=this.CurrentUserInfo.SchoolID}
            };
            if (pTran != null)
                this.SQLHelper.ExecuteNonQuery((System.Data.SqlClient.SqlTransaction)pTran, System.Data.CommandType.Text, strSql.ToString(), pSqlParams);
            else
                this.SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), pSqlParams);
        }

        /// <summary>
        /// Cast&lt;Guid?&gt; unboxes each element while ToArray enumerates it. An element that is
        /// neither a boxed Guid nor null throws InvalidCastException before any SQL runs.
        /// </summary>
        void ICRUDable<TS15_01_MicWeb_StudentInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, pTran);
        }

        /// <summary>
        /// Same conversion as above, but with no transaction.
        /// </summary>
        void ICRUDable<TS15_01_MicWeb_StudentInfo>.Delete(object[] pIDs)
        {
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, null);
        }
        #endregion


		#region IQueryable<TS15_01_MicWeb_StudentInfo> Members

		/// <summary>
		/// The deleted flag and the school filter are always applied. The SQLUtil text is appended
		/// directly after the quoted SchoolID with no connector added here, so the generated WHERE
		/// and ORDER BY fragments have to fit at that point.
		/// </summary>
		public TS15_01_MicWeb_StudentInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.AppendFormat("select * from [TS15_01_MicWeb_Student] where [IsDelete]=0 and [SchoolID]='{0}' " , this.CurrentUserInfo.SchoolID);

			//设置查询条件
			strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			//设置排序条件
			strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

			List<TS15_01_MicWeb_StudentInfo> entities = new List<TS15_01_MicWeb_StudentInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (reader.Read())
				{
					TS15_01_MicWeb_StudentInfo entity;
					Load(reader, out entity);
					entities.Add(entity);
				}
			}
			return entities.ToArray();
		}

		/// <summary>
		/// Builds two statements from the same filter: a row_number() page query and a count query.
		/// Both receive the same extra conditions, so RowCount and the page contents describe the
		/// same set of rows.
		/// </summary>
		public PagedQueryResult<TS15_01_MicWeb_StudentInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			StringBuilder strSql = new StringBuilder();
			StringBuilder strSqlCount = new StringBuilder();
			StringBuilder sbOrder = new StringBuilder();
			// ##ORDERBY## is a placeholder. The order text is built only after the conditions have
			// been appended, and then it replaces the placeholder.
			strSql.AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [TS15_01_MicWeb_Student]  where [IsDelete]=0 and [SchoolID]='{0}'  " , this.CurrentUserInfo.SchoolID);
			strSqlCount.AppendFormat("select count(1) from [TS15_01_MicWeb_Student]  where [IsDelete]=0 and [SchoolID]='{0}'  " , this.CurrentUserInfo.SchoolID);
			if (pWhereConditions != null)
			{				
				foreach (IWhereCondition where in pWhereConditions)
				{
					// Each condition's expression is appended after " and " to both statements, in
					// the same order.
					strSql.AppendFormat(" and {0}",where.GetExpression());
					strSqlCount.AppendFormat(" and {0}",where.GetExpression());
				}
			}

			if (pOrderBys != null && pOrderBys.Length > 0)
			{
				foreach (OrderBy order in pOrderBys)
				{
					// Field names are wrapped in brackets, with any ] doubled.
					// OrderByDirections.Asc maps to asc and every other value maps to desc.
					sbOrder.AppendFormat("[{0}] {1},", (order.FieldName ?? string.Empty).Replace("]", "]]"), order.Direction == OrderByDirections.Asc ? "asc" : "desc");
				}
				sbOrder.Remove(sbOrder.Length - 1, 1);
			}
			else
			{
				// With no ordering given, rows are numbered by TID descending, which gives
				// row_number() the order it needs.
				sbOrder.AppendFormat("[TID] desc");
			}
			strSql.Replace("##ORDERBY##", sbOrder.ToString());
			// pCurrentPageIndex is zero-based. With a page size of 10 and index 2, the filter is
			// ___rn>20 and ___rn<=30, which returns rows 21 to 30.
			strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
			var result = new PagedQueryResult<TS15_01_MicWeb_StudentInfo>();
			List<TS15_01_MicWeb_StudentInfo> entities = new List<TS15_01_MicWeb_StudentInfo>();
			using (var reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (reader.Read())
				{
					TS15_01_MicWeb_StudentInfo entity;
					Load(reader, out entity);
					entities.Add(entity);
				}
			}
			result.Entities = entities.ToArray();

            // The count runs as a separate query after the page rows have been read.
            int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(strSqlCount.ToString()));
            result.RowCount = rowCount;
            int pageCount = 0;
            // DivRem returns the quotient and puts the remainder in the out variable. For 25 rows
            // at 10 per page, the quotient is 2 and the remainder is 5, so the page count is
            // raised to 3. For 20 rows the remainder is 0, so it stays at 2. A page size of 0
            // throws DivideByZeroException here.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out pageCount);
            if (pageCount > 0)
                result.PageCount++;

			return result;
		}

		/// <summary>
		/// Builds equality filters from the entity's non-null properties and passes them to Query,
		/// which adds the deleted and school filters itself.
		/// </summary>
		public TS15_01_MicWeb_StudentInfo[] QueryByEntity(TS15_01_MicWeb_StudentInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			IWhereCondition[] whereConditions = TS15_01_MicWeb_StudentDAO.GetWhereConditionByEntity(pQueryEntity);
            return Query(whereConditions, pOrderBys);
        }

		/// <summary>
		/// Same filter building as QueryByEntity, but the results are paged through PagedQuery.
		/// </summary>
		public PagedQueryResult<TS15_01_MicWeb_StudentInfo> PagedQueryByEntity(TS15_01_MicWeb_StudentInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			IWhereCondition[] whereConditions = TS15_01_MicWeb_StudentDAO.GetWhereConditionByEntity(pQueryEntity);
			return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		#endregion

		/// <summary>
		/// Each property that is not null becomes one EqualsCondition, and the conditions are later
		/// joined with and. SchoolID and IsDelete are left out because the query methods add those
		/// themselves. An entity with every property null gives an empty array, so only the base
		/// filters apply. pQueryEntity is dereferenced without a null check.
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(TS15_01_MicWeb_StudentInfo pQueryEntity)
		{
			List<EqualsCondition> whereConditions = new List<EqualsCondition>();
			if (pQueryEntity.TID != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
			if (pQueryEntity.CreateDateTime != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			if (pQueryEntity.CreatePersonID != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			if (pQueryEntity.LastUpdateDateTime != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			if (pQueryEntity.LastUpdatePersonID != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			if (pQueryEntity.MicID != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "MicID", Value = pQueryEntity.MicID });
			}
			if (pQueryEntity.StyleTitle != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "StyleTitle", Value = pQueryEntity.StyleTitle });
			}
			if (pQueryEntity.StylePhoto != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "StylePhoto", Value = pQueryEntity.StylePhoto });
			}
			if (pQueryEntity.StyleDate != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "StyleDate", Value = pQueryEntity.StyleDate });
			}
			if (pQueryEntity.SchoolCode != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "SchoolCode", Value = pQueryEntity.SchoolCode });
			}
			if (pQueryEntity.MicCode != null)
			{
				whereConditions.Add(new EqualsCondition() { FieldName = "MicCode", Value = pQueryEntity.MicCode });
			}
			return whereConditions.ToArray();
		}


        #region

        /// <summary>
        /// Columns are read by name, so the column order from select * does not matter, and the
        /// extra ___rn column from PagedQuery is ignored. A DBNull leaves the property at its
        /// default. A non-null value whose database type does not match the cast, such as a non-int
        /// IsDelete, throws InvalidCastException.
        /// </summary>
        public static void Load(IDataReader pReader, out TS15_01_MicWeb_StudentInfo pInstance)
        {
            pInstance = new TS15_01_MicWeb_StudentInfo();
            // A new PersistenceHandle is attached and its Load is called before any column is
            // copied onto the entity.
            pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
			pInstance.PersistenceHandle.Load();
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
            if (pReader["MicID"] != DBNull.Value)
            {
                pInstance.MicID = (String)pReader["MicID"];
            }
            if (pReader["StyleTitle"] != DBNull.Value)
            {
                pInstance.StyleTitle = (String)pReader["StyleTitle"];
            }
            if (pReader["StylePhoto"] != DBNull.Value)
            {
                pInstance.StylePhoto = (String)pReader["StylePhoto"];
            }
            if (pReader["StyleDate"] != DBNull.Value)
            {
                pInstance.StyleDate = (DateTime?)pReader["StyleDate"];
            }
            if (pReader["SchoolCode"] != DBNull.Value)
            {
                pInstance.SchoolCode = (String)pReader["SchoolCode"];
            }
            if (pReader["MicCode"] != DBNull.Value)
            {
                pInstance.MicCode = (String)pReader["MicCode"];
            }
        }
	#endregion

	}
}
