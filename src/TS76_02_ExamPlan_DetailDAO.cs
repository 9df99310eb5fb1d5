/*
 * Reads and writes rows of the [TS76_02_ExamPlan_Detail] table as TS76_02_ExamPlan_DetailInfo
 * objects, always scoped to the SchoolID of CurrentUserInfo. Create, Update and the deletes send
 * parameterized commands through SQLHelper, either on their own or inside a caller's
 * SqlTransaction. The reads build SQL text, run it through SQLHelper.ExecuteReader and turn each
 * row into an entity with the shared static Load method. Deletes are soft: they set IsDelete and
 * the last-update fields instead of removing rows, and every read except GetAll(true) keeps only
 * rows with IsDelete=0. The write methods stamp the audit fields onto the entity passed in, so the
 * caller's object is changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data;
using DALMERO.Entity;
using DALMERO.DAL.Base;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

namespace DALMERO.DAL
{

/// <summary>
///TS76_02_ExamPlan_Detail DAO.
/// </summary>
public class TS76_02_ExamPlan_DetailDAO : BaseWSDAO,  ICRUDable<TS76_02_ExamPlan_DetailInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS76_02_ExamPlan_DetailInfo>
{
	/// <summary>
	/// Each method below takes the school and person it acts for from the inherited
	/// CurrentUserInfo, not from its arguments.
	/// </summary>
	public TS76_02_ExamPlan_DetailDAO(WSUserInfo pUserInfo):base(pUserInfo)
	{
	}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' SQL literal; for example
		/// ab'c becomes ab''c. A null input stays null, and AppendFormat then writes nothing
		/// between the quotes.
		/// </summary>
		private static string EscapeSqlValue(string pValue)
		{
			return pValue == null ? null : pValue.Replace("'", "''");
		}


#region ICRUDable member
		/// <summary>
		/// 向数据库中插入一条记录.
		/// </summary>
		public void Create(TS76_02_ExamPlan_DetailInfo pEntity)
		{
			// A null transaction selects the SQLHelper overload that takes no transaction.
			Create(pEntity, null);
		}

		/// <summary>
		/// 向数据库中插入一条记录.
		/// </summary>
		/// <param name="pTran">事务处理.</param>
		public void Create(TS76_02_ExamPlan_DetailInfo pEntity, System.Data.IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			// These stamps overwrite whatever the caller put in the audit fields and SchoolID, so
			// the caller's object ends up holding the stored values. The two DateTime.Now reads
			// are separate calls and can differ slightly.
			pEntity.SchoolID	=  CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime	=  System.DateTime.Now;
			pEntity.CreatePersonID	=  CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime	=  System.DateTime.Now;
			pEntity.LastUpdatePersonID	=  CurrentUserInfo.PersonID;
			// A new row always starts as not deleted, whatever IsDelete the caller set.
			pEntity.IsDelete	=  (int)DeletedStatus.UnDeleted;
			StringBuilder sqlBuilder=new StringBuilder();

			sqlBuilder.Append("insert into [TS76_02_ExamPlan_Detail](");
			// TID is inserted exactly as the entity holds it; nothing here generates a key, so the
			// caller must set TID before calling.
			sqlBuilder.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ModeID],[QsTypeID],[PlanNum],[BankNum],[AddNum])");
			sqlBuilder.Append(" values (");
			sqlBuilder.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ModeID,@QsTypeID,@PlanNum,@BankNum,@AddNum);");

			SqlParameter[] parameters=new SqlParameter[]{
					new SqlParameter("@TID",				SqlDbType.UniqueIdentifier,			16),
					new SqlParameter("@SchoolID",				SqlDbType.VarChar,			50),
					new SqlParameter("@CreateDateTime",				SqlDbType.DateTime,			8),
					new SqlParameter("@CreatePersonID",				SqlDbType.VarChar,			50),
					new SqlParameter("@LastUpdateDateTime",				SqlDbType.DateTime,			8),
					new SqlParameter("@LastUpdatePersonID",				SqlDbType.VarChar,			50),
					new SqlParameter("@IsDelete",				SqlDbType.Int,			4),
					new SqlParameter("@ModeID",				SqlDbType.VarChar,			50),
					new SqlParameter("@QsTypeID",				SqlDbType.VarChar,			50),
					new SqlParameter("@PlanNum",				SqlDbType.Int,			4),
					new SqlParameter("@BankNum",				SqlDbType.Int,			4),
					new SqlParameter("@AddNum",				SqlDbType.Int,			4)

			};
			// Values are assigned by index, so this order must match the parameter array above one
			// for one.
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.ModeID;
			parameters[8].Value = pEntity.QsTypeID;
			parameters[9].Value = pEntity.PlanNum;
			parameters[10].Value = pEntity.BankNum;
			parameters[11].Value = pEntity.AddNum;
			// The transaction is cast to SqlTransaction, so any other IDbTransaction
			// implementation throws InvalidCastException here.
			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlBuilder.ToString(), parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, sqlBuilder.ToString(), parameters);
			}
		}


		/// <summary>
		/// 获取符合指定ID的数据表记录的实体对象.
		/// </summary>
		public TS76_02_ExamPlan_DetailInfo GetByID(Guid? pID)
		{
			// A null ID returns null without touching the database.
			if(!pID.HasValue)
			{
				return null;
			}
			// A Guid formats as its hyphenated text form, which SQL Server converts when comparing
			// it with the uniqueidentifier column.
			var strSQL=pID.ToString();
			StringBuilder sqlBuilder=new StringBuilder();
			// A row that is soft-deleted or belongs to another school comes back as null, the same
			// as a missing row.
			sqlBuilder.AppendFormat("select * from [TS76_02_ExamPlan_Detail] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",strSQL,EscapeSqlValue(CurrentUserInfo.SchoolID));

			TS76_02_ExamPlan_DetailInfo result=null;

			
			using(SqlDataReader reader=SQLHelper.ExecuteReader(sqlBuilder.ToString()))
			{
				// Only the first row is loaded; the break makes the loop act as a single if.
				while(reader.Read())
				{
					Load(reader,out result);
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// The object is cast to Guid?, which accepts null or a boxed Guid; any other type, such as
		/// a string, throws InvalidCastException.
		/// </summary>
		TS76_02_ExamPlan_DetailInfo ICRUDable<TS76_02_ExamPlan_DetailInfo>.GetByID(object pID)
		{
			var tPID=(Guid?)pID;
			return GetByID(tPID);
		}


		/// <summary>
		/// 得到数据表中的所有记录.
		/// <param name="pIncludeDeleted">为真返回包含标记为删除状态的数据,否则返回不包含标记为删除状态的数据.</param>
		/// </summary>
		public TS76_02_ExamPlan_DetailInfo[] GetAll(bool pIncludeDeleted)
		{
			//add isdelete condition
			StringBuilder sqlBuilder=new StringBuilder();
			if (pIncludeDeleted)
			{
				// The 1=1 keeps both branches in the same "where ... and SchoolID" shape; only the
				// IsDelete filter differs.
				sqlBuilder.AppendFormat("select * from [TS76_02_ExamPlan_Detail] where 1=1  and SchoolID='{0}'",EscapeSqlValue(CurrentUserInfo.SchoolID));
			}
			else
			{
				sqlBuilder.AppendFormat("select * from [TS76_02_ExamPlan_Detail] where IsDelete=0  and SchoolID='{0}'",EscapeSqlValue(CurrentUserInfo.SchoolID));
			}

			var result=new List<TS76_02_ExamPlan_DetailInfo>();

			
			using(SqlDataReader reader=SQLHelper.ExecuteReader(sqlBuilder.ToString()))
			{
				while(reader.Read())
				{
					TS76_02_ExamPlan_DetailInfo resultTmp;
					Load(reader,out resultTmp);
					result.Add(resultTmp);
				}
			}
			return result.ToArray();
		}
		/// <summary>
		/// 得到数据表中的所有记录.
		/// </summary>
		public TS76_02_ExamPlan_DetailInfo[] GetAll()
		{
			return GetAll(false);
		}

		/// <summary>
		/// 更新数据库.
		/// </summary>
		/// <param name="pTran">事务处理.</param>
		public void Update(TS76_02_ExamPlan_DetailInfo pEntity, System.Data.IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			// The WHERE clause below compares against CurrentUserInfo.SchoolID, so a TID belonging
			// to another school matches no row and the update changes nothing, without an error.
			pEntity.SchoolID	=  CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime	=  System.DateTime.Now;
			pEntity.LastUpdatePersonID	=  CurrentUserInfo.PersonID;
			StringBuilder sqlBuilder=new StringBuilder();

			sqlBuilder.Append("update [TS76_02_ExamPlan_Detail] set ");
			// Creation fields, SchoolID and IsDelete are not in the SET list, so Update cannot
			// change them or undelete a row. IsDelete is not checked in the WHERE clause either,
			// so a soft-deleted row is still updated.
			sqlBuilder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ModeID]=@ModeID,[QsTypeID]=@QsTypeID,[PlanNum]=@PlanNum,[BankNum]=@BankNum,[AddNum]=@AddNum");
			sqlBuilder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

			SqlParameter[] parameters=new SqlParameter[]{
					new SqlParameter("@LastUpdateDateTime",				SqlDbType.DateTime,			8),
					new SqlParameter("@LastUpdatePersonID",				SqlDbType.VarChar,			50),
					new SqlParameter("@ModeID",				SqlDbType.VarChar,			50),
					new SqlParameter("@QsTypeID",				SqlDbType.VarChar,			50),
					new SqlParameter("@PlanNum",				SqlDbType.Int,			4),
					new SqlParameter("@BankNum",				SqlDbType.Int,			4),
					new SqlParameter("@AddNum",				SqlDbType.Int,			4),
					new SqlParameter("@TID",				SqlDbType.UniqueIdentifier,			16),
					new SqlParameter("@SchoolID",				SqlDbType.VarChar,			50)
			};
			// The indices follow the array order above, with TID and SchoolID last for the WHERE
			// clause.
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.ModeID;
			parameters[3].Value = pEntity.QsTypeID;
			parameters[4].Value = pEntity.PlanNum;
			parameters[5].Value = pEntity.BankNum;
			parameters[6].Value = pEntity.AddNum;
			parameters[7].Value = pEntity.TID;
			// A null SchoolID is sent as DBNull. Under SQL Server's default ANSI_NULLS setting,
			// "[SchoolID]=NULL" never matches, so no row is updated.
			parameters[8].Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value;
			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlBuilder.ToString(), parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, sqlBuilder.ToString(), parameters);
			}
		}

		/// <summary>
		/// 更新数据库.
		/// </summary>
		public void Update(TS76_02_ExamPlan_DetailInfo pEntity)
		{
			Update(pEntity, null);
		}


		/// <summary>
		/// 更新实体类中属性值不为null的相应数据表的字段.
		/// </summary>
		/// <param name="pTran">事务处理.</param>
		public void UpdateNotNull(TS76_02_ExamPlan_DetailInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			pEntity.SchoolID	=  CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime	=  System.DateTime.Now;
			pEntity.LastUpdatePersonID	=  CurrentUserInfo.PersonID;
			// canUpdate records whether at least one SET item was appended, so that an empty SET
			// list is never sent.
			bool canUpdate=false;
			var parameterList=new List<SqlParameter>();
			StringBuilder sqlBuilder=new StringBuilder();
			sqlBuilder.Append("update [TS76_02_ExamPlan_Detail] set ");
			// LastUpdateDateTime was just stamped, so this branch normally runs on every call,
			// which keeps the SET list from being empty.
			if(pEntity.LastUpdateDateTime != null)
			{
				sqlBuilder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				var lastUpdateDateTimeParameter=new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
				lastUpdateDateTimeParameter.Value=pEntity.LastUpdateDateTime;
				parameterList.Add(lastUpdateDateTimeParameter);
				canUpdate=true;
			}
			// Null properties are skipped rather than written, so this method cannot set a column
			// to NULL; Update must be used for that.
			if(pEntity.LastUpdatePersonID != null)
			{
				sqlBuilder.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				var lastUpdatePersonIDParameter=new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
				lastUpdatePersonIDParameter.Value=pEntity.LastUpdatePersonID;
				parameterList.Add(lastUpdatePersonIDParameter);
				canUpdate=true;
			}
			if(pEntity.ModeID != null)
			{
				sqlBuilder.Append("[ModeID]=@ModeID,");
				var modeIDParameter=new SqlParameter("@ModeID",SqlDbType.VarChar,50);
				modeIDParameter.Value=pEntity.ModeID;
				parameterList.Add(modeIDParameter);
				canUpdate=true;
			}
			if(pEntity.QsTypeID != null)
			{
				sqlBuilder.Append("[QsTypeID]=@QsTypeID,");
				var qsTypeIDParameter=new SqlParameter("@QsTypeID",SqlDbType.VarChar,50);
				qsTypeIDParameter.Value=pEntity.QsTypeID;
				parameterList.Add(qsTypeIDParameter);
				canUpdate=true;
			}
			if(pEntity.PlanNum != null)
			{
				sqlBuilder.Append("[PlanNum]=@PlanNum,");
				var planNumParameter=new SqlParameter("@PlanNum",SqlDbType.Int,4);
				planNumParameter.Value=pEntity.PlanNum;
				parameterList.Add(planNumParameter);
				canUpdate=true;
			}
			if(pEntity.BankNum != null)
			{
				sqlBuilder.Append("[BankNum]=@BankNum,");
				var bankNumParameter=new SqlParameter("@BankNum",SqlDbType.Int,4);
				bankNumParameter.Value=pEntity.BankNum;
				parameterList.Add(bankNumParameter);
				canUpdate=true;
			}
			if(pEntity.AddNum != null)
			{
				sqlBuilder.Append("[AddNum]=@AddNum,");
				var addNumParameter=new SqlParameter("@AddNum",SqlDbType.Int,4);
				addNumParameter.Value=pEntity.AddNum;
				parameterList.Add(addNumParameter);
				canUpdate=true;
			}
			if(!canUpdate)
			{
				return;
			}
			// Removes the trailing comma; for example "set [A]=@A,[B]=@B," becomes "set
			// [A]=@A,[B]=@B".
			sqlBuilder.Remove(sqlBuilder.Length-1,1);
			sqlBuilder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// The key parameters are added after the SET parameters. SqlClient matches parameters
			// by name, so their position in the list does not matter.
			var identityParameter=new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
			identityParameter.Value=pEntity.TID;
			parameterList.Add(identityParameter);
			var schoolIDParameter=new SqlParameter("@SchoolID",SqlDbType.VarChar,50);
			schoolIDParameter.Value=(object)CurrentUserInfo.SchoolID ?? DBNull.Value;
			parameterList.Add(schoolIDParameter);
			var parameters=parameterList.ToArray();
			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlBuilder.ToString(), parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, sqlBuilder.ToString(), parameters);
			}
		}


		/// <summary>
		/// 更新实体类中属性值不为null的相应数据表的字段.
		/// </summary>
		public void UpdateNotNull(TS76_02_ExamPlan_DetailInfo pEntity)
		{
			UpdateNotNull(pEntity,null);
		}

		/// <summary>
		/// 基于主键删除数据表对应的记录.
		/// </summary>
		public void Delete(TS76_02_ExamPlan_DetailInfo pEntity)
		{
			Delete(pEntity, null);
		}

		/// <summary>
		/// 基于主键删除数据表对应的记录.
		/// </summary>
		/// <param name="pTran">事务处理.</param>
		public void Delete(TS76_02_ExamPlan_DetailInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			// Unlike Delete(Guid?), which returns silently on a null ID, this overload rejects an
			// entity whose TID is null.
			if (pEntity.TID == null)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			Delete(pEntity.TID, pTran);
		}

		/// <summary>
		/// 基于主键ID删除数据表对应的记录
		/// </summary>
		/// <param name="pTran">事务处理.</param>
		public void Delete(Guid? pID,IDbTransaction pTran)
		{
			// A null ID is ignored, with no SQL and no error.
			if(!pID.HasValue)
			{
				return;
			}
			StringBuilder sqlBuilder=new StringBuilder();
			// This is a soft delete. The numeric value of DeletedStatus.Deleted is concatenated
			// into the text, and the timestamp comes from the server's getdate() rather than the
			// application's clock that Create and Update use.
			sqlBuilder.AppendFormat("update [TS76_02_ExamPlan_Detail] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]="+(int)DeletedStatus.Deleted+" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters={
										  new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
										  new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
										  new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID},

			};
			if(pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlBuilder.ToString(),parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, sqlBuilder.ToString(),parameters);
			}
		}

		void ICRUDable<TS76_02_ExamPlan_DetailInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
		{
			var tPID=(Guid?)pID;
			Delete(tPID,pTran);
		}

		/// <summary>
		/// 批量删除对象
		/// </summary>
		/// <param name="pTran">事务处理.</param>
		public void Delete(TS76_02_ExamPlan_DetailInfo[] pEntities, System.Data.IDbTransaction pTran)
		{
			// A null array throws NullReferenceException at Length. A null element throws
			// ArgumentNullException before any SQL runs, so nothing is deleted.
			var ids=new Guid?[pEntities.Length];
			for(var i=0;i<pEntities.Length;i++)
			{
				if (pEntities[i] == null)
				{
					throw new ArgumentNullException("pEntity");
				}
				ids[i]=pEntities[i].TID;
			}
			Delete(ids,pTran);
		}

		/// <summary>
		/// 批量删除对象
		/// </summary>
		public void Delete(TS76_02_ExamPlan_DetailInfo[] pEntities)
		{
			Delete(pEntities,null);
		}

		/// <summary>
		/// 基于ID数组批量删除数据表中的记录.
		/// </summary>
		public void Delete(Guid?[] pIDs)
		{
			Delete(pIDs, null);
		}

		/// <summary>
		/// 基于ID数组批量删除数据表中的记录.
		/// </summary>
		/// <param name="pTran">事务处理.</param>
		public void Delete(Guid?[] pIDs, System.Data.IDbTransaction pTran)
		{
			// Returns early on null or empty input. The IN list below needs at least one ID, or
			// the trailing-comma trim would leave "()".
			if(pIDs == null || pIDs.Length == 0)
			{
				return;
			}

            var stringBuilder = new StringBuilder();
            // Each ID is quoted and followed by a comma; for example, two IDs give "'id1','id2',"
            // before the last comma is cut off.
            foreach (var tID in pIDs)
            {

                stringBuilder.AppendFormat("'{0}',", tID.ToString());

            }

            var sqlBuilder = new StringBuilder();
            // The Substring drops that trailing comma. All IDs are soft-deleted in one statement,
            // limited to the current school.
            sqlBuilder.Append("update [TS76_02_ExamPlan_Detail] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=" + (int)DeletedStatus.Deleted + "  where [TID] in (" + stringBuilder.ToString().Substring(0, stringBuilder.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters={
										  new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
										  new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
            };

			if(pTran != null)
			{
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlBuilder.ToString(), parameters);

			}
			else
			{
                SQLHelper.ExecuteNonQuery(CommandType.Text, sqlBuilder.ToString(), parameters);
			}
		}

		void ICRUDable<TS76_02_ExamPlan_DetailInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
		{
			// Cast unboxes each element to Guid? while ToArray enumerates them. An element that is
			// neither null nor a Guid throws InvalidCastException, and a null array throws
			// ArgumentNullException.
			var ids=pIDs.Cast<Guid?>().ToArray();
			Delete(ids,pTran);
		}

		void ICRUDable<TS76_02_ExamPlan_DetailInfo>.Delete(object[] pIDs)
		{
			var ids=pIDs.Cast<Guid?>().ToArray();
			Delete(ids,null);
		}
#endregion ICRUDable member


#region IQueryable Member

		/// <summary>
		/// 基于一组查询条件和排序条件查询出符合条件的数据表记录
		/// <param name="pOrderBys">一组排序条件,可以为null或控数组表示不按排序返回结果.</param>
		/// </summary>
		public TS76_02_ExamPlan_DetailInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder sqlBuilder= new StringBuilder();
			// The base filter keeps only undeleted rows of the current school. The trailing space
			// separates it from the appended text.
			sqlBuilder.AppendFormat("select * from [TS76_02_ExamPlan_Detail] where [IsDelete]=0 and [SchoolID]='{0}' ",EscapeSqlValue(CurrentUserInfo.SchoolID));
			// The where text from SQLUtil is appended after a WHERE clause that already exists, so
			// it has to continue that clause rather than start a new one.
			sqlBuilder.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			sqlBuilder.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			var result= new List<TS76_02_ExamPlan_DetailInfo>();
			using (SqlDataReader reader = SQLHelper.ExecuteReader(sqlBuilder.ToString()))
			{
				while (reader.Read())
				{
					TS76_02_ExamPlan_DetailInfo resultTmp;
					Load(reader,out resultTmp);
					result.Add(resultTmp);
				}
			}

			return result.ToArray();
		}

		/// <summary>
		/// 基于一组查询条件，按指定排序条件获取包含指定实体列表和实体总数的查询结果.
		/// </summary>
		/// <param name="pOrderBys">一组排序条件,可以为null或控数组表示不按排序返回结果.</param>
		/// <param name="pPageSize">页面尺寸，每页包含的最大实体数.</param>
		/// <param name="pCurrentPageIndex">当前页索引,基于0，表示第一页为0</param>
		public PagedQueryResult<TS76_02_ExamPlan_DetailInfo> PagedQuery(IWhereCondition[] pWhereConditions,OrderBy[] pOrderBys,int pPageSize,int pCurrentPageIndex)
		{
			//build sql
			StringBuilder sqlBuilder = new StringBuilder();
			// The data query and the count query get the same filters, so RowCount describes the
			// same set of rows that the pages are cut from.
			StringBuilder sqlCountBuilder = new StringBuilder();
			StringBuilder orderByBuilder = new StringBuilder();
			sqlBuilder.AppendFormat(" from [TS76_02_ExamPlan_Detail]  where [IsDelete]=0 and [SchoolID]='{0}'  ",EscapeSqlValue(CurrentUserInfo.SchoolID));
			sqlCountBuilder.AppendFormat("select count(1) from [TS76_02_ExamPlan_Detail]  where [IsDelete]=0 and [SchoolID]='{0}'  ",EscapeSqlValue(CurrentUserInfo.SchoolID));
			if (pWhereConditions != null)
			{
				foreach (var whereCondition in pWhereConditions)
				{
					// Each condition is ANDed onto both queries. GetExpression is called once for
					// each query.
					sqlBuilder.AppendFormat(" and {0}", whereCondition.GetExpression());
					sqlCountBuilder.AppendFormat(" and {0}", whereCondition.GetExpression());
				}
			}
			if (pOrderBys != null && pOrderBys.Length > 0)
			{
				foreach (OrderBy tOrderBy in pOrderBys)
				{
					// Each field is wrapped in brackets; for example, PlanNum ascending and TID
					// descending give "[PlanNum] asc,[TID] desc" after the final comma is removed.
					orderByBuilder.AppendFormat("[{0}] {1},",
						tOrderBy.FieldName,
						(tOrderBy.Direction == OrderByDirections.Ascending ? "asc" : "desc"));
				}
				orderByBuilder.Remove(orderByBuilder.Length-1,1);
			}
			else
			{
				// row_number() over() requires an order by, so TID descending is used when the
				// caller gives no ordering.
				orderByBuilder.Append("[TID] desc");
			}
			// Prepends the outer select and the numbering to the " from ..." text already built,
			// turning it into a subquery that numbers each matching row.
			sqlBuilder.Insert(0, string.Format("select * from (select row_number() over(order by {0}) as ___rn,*", orderByBuilder));
			// The bounds select one page. With pPageSize=10 and pCurrentPageIndex=2 this gives
			// ___rn >20 and <=30, which is rows 21 to 30; index 0 gives rows 1 to 10. The extra
			// ___rn column is returned but Load ignores it.
			sqlBuilder.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
			//get data
			var result = new PagedQueryResult<TS76_02_ExamPlan_DetailInfo>();
			var entities = new List<TS76_02_ExamPlan_DetailInfo>();
			using (SqlDataReader reader = SQLHelper.ExecuteReader(sqlBuilder.ToString()))
			{
				while (reader.Read())
				{
					TS76_02_ExamPlan_DetailInfo resultTmp;
					Load(reader,out resultTmp);
					entities.Add(resultTmp);
				}
			}
			result.Entities = entities.ToArray();
			//get row count
			var rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(sqlCountBuilder.ToString()));
			result.RowCount = rowCount;
			// DivRem returns the number of full pages and writes the remainder back into rowCount,
			// which is reused after RowCount was already stored. For example, 23 rows with
			// pPageSize 10 gives 2 pages with remainder 3. A pPageSize of 0 throws
			// DivideByZeroException.
			var pageCount = Math.DivRem(rowCount, pPageSize, out rowCount);

			result.PageCount = pageCount;
			// Any remainder adds one partial page, so 23 rows give PageCount 3.
			if (rowCount > 0)
			{
				result.PageCount++;
			}
			return result;
		}

		/// <summary>
		/// 基于实体类中的实例属性查询数据表符合条件的记录,实体类中的实例属性之间的关系为"与"条件.
		/// </summary>
		/// <param name="pOrderBys">一组排序条件,可以为null或控数组表示不按排序返回结果.</param>
		public TS76_02_ExamPlan_DetailInfo[] QueryByEntity(TS76_02_ExamPlan_DetailInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			// Each non-null property of the probe entity becomes an equality condition, and the
			// conditions are ANDed by Query.
			var whereCondition=GetWhereConditionByEntity(pQueryEntity);
			return Query(whereCondition, pOrderBys);
		}
		/// <summary>
		/// 基于实体类中的实例属性查询数据表符合条件的记录,并按指定排序条件获取包含指定实体列表和实体总数的查询结果.
		/// </summary>
		/// <param name="pOrderBys">一组排序条件,可以为null或控数组表示不按排序返回结果.</param>
		/// <param name="pPageSize">页面尺寸，每页包含的最大实体数.</param>
		/// <param name="pCurrentPageIndex">当前页索引,基于0，表示第一页为0.</param>
		public PagedQueryResult<TS76_02_ExamPlan_DetailInfo> PagedQueryByEntity(TS76_02_ExamPlan_DetailInfo pQueryEntity,OrderBy[] pOrderBys,int pPageSize,int pCurrentPageIndex)
		{
			var whereCondition=GetWhereConditionByEntity(pQueryEntity);
			return PagedQuery(whereCondition, pOrderBys, pPageSize, pCurrentPageIndex);
		}


		/// <summary>
		/// 将实体类转换为WhereCondition.
		/// 字符串属性采用局部匹配查询,日期时间属性和数值属性则采用全匹配查询.
		/// </summary>
		/// <param name="pQueryEntity">实体类.</param>
		public static IWhereCondition[] GetWhereConditionByEntity(TS76_02_ExamPlan_DetailInfo pQueryEntity)
		{
			// A null entity throws NullReferenceException. SchoolID and IsDelete are never turned
			// into conditions because the query methods already filter on them, and every other
			// property, strings included, becomes an EqualsCondition.
			List<EqualsCondition> tList = new List<EqualsCondition>();
			if(pQueryEntity.TID != null)
			{
				tList.Add(new EqualsCondition() {FieldName="TID", Value = pQueryEntity.TID});
			}
			if(pQueryEntity.CreateDateTime != null)
			{
				tList.Add(new EqualsCondition() {FieldName="CreateDateTime", Value = pQueryEntity.CreateDateTime});
			}
			if(pQueryEntity.CreatePersonID != null)
			{
				tList.Add(new EqualsCondition() {FieldName="CreatePersonID", Value = pQueryEntity.CreatePersonID});
			}
			if(pQueryEntity.LastUpdateDateTime != null)
			{
				tList.Add(new EqualsCondition() {FieldName="LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
			}
			if(pQueryEntity.LastUpdatePersonID != null)
			{
				tList.Add(new EqualsCondition() {FieldName="LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
			}
			if(pQueryEntity.ModeID != null)
			{
				tList.Add(new EqualsCondition() {FieldName="ModeID", Value = pQueryEntity.ModeID});
			}
			if(pQueryEntity.QsTypeID != null)
			{
				tList.Add(new EqualsCondition() {FieldName="QsTypeID", Value = pQueryEntity.QsTypeID});
			}
			if(pQueryEntity.PlanNum != null)
			{
				tList.Add(new EqualsCondition() {FieldName="PlanNum", Value = pQueryEntity.PlanNum});
			}
			if(pQueryEntity.BankNum != null)
			{
				tList.Add(new EqualsCondition() {FieldName="BankNum", Value = pQueryEntity.BankNum});
			}
			if(pQueryEntity.AddNum != null)
			{
				tList.Add(new EqualsCondition() {FieldName="AddNum", Value = pQueryEntity.AddNum});
			}
			return tList.ToArray();
		}

		/// <summary>
		/// 从DataReader的当前位置中加载数据.
		/// </summary>
		public static void Load(IDataReader pReader,out TS76_02_ExamPlan_DetailInfo pInstance)
		{
			// A new instance is created for each row, and a PersistenceHandle is attached and its
			// Load called before the fields are filled.
			pInstance = new TS76_02_ExamPlan_DetailInfo();
			pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
			pInstance.PersistenceHandle.Load();

			// Columns are read by name, so the column order of select * does not matter. A DBNull
			// column leaves the property at its default. Each cast is a direct unbox, so a column
			// whose type differs from the cast, such as bigint read as int, throws
			// InvalidCastException.
			if (pReader["TID"] != DBNull.Value)
			{
				pInstance.TID = (System.Guid)pReader["TID"];
			}
			if (pReader["SchoolID"] != DBNull.Value)
			{
				pInstance.SchoolID = (string)pReader["SchoolID"];
			}
			if (pReader["CreateDateTime"] != DBNull.Value)
			{
				pInstance.CreateDateTime = (System.DateTime)pReader["CreateDateTime"];
			}
			if (pReader["CreatePersonID"] != DBNull.Value)
			{
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			}
			if (pReader["LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (System.DateTime)pReader["LastUpdateDateTime"];
			}
			if (pReader["LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			}
			if (pReader["IsDelete"] != DBNull.Value)
			{
				pInstance.IsDelete = (int)pReader["IsDelete"];
			}
			if (pReader["ModeID"] != DBNull.Value)
			{
				pInstance.ModeID = (string)pReader["ModeID"];
			}
			if (pReader["QsTypeID"] != DBNull.Value)
			{
				pInstance.QsTypeID = (string)pReader["QsTypeID"];
			}
			if (pReader["PlanNum"] != DBNull.Value)
			{
				pInstance.PlanNum = (int)pReader["PlanNum"];
			}
			if (pReader["BankNum"] != DBNull.Value)
			{
				pInstance.BankNum = (int)pReader["BankNum"];
			}
			if (pReader["AddNum"] != DBNull.Value)
			{
				pInstance.AddNum = (int)pReader["AddNum"];
			}
		}

#endregion IQueryable Member
}
}
