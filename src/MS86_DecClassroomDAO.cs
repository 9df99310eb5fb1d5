/*
 * Data access for the MS86_DecClassroom table, with every read and write scoped to the SchoolID of
 * the current user from the base class. Create, Update and UpdateNotNull fill audit fields on the
 * entity, build a parameterised SQL statement and run it through SQLHelper, inside the caller's
 * transaction when one is passed. Deletes are logical: they set IsDelete=1 instead of removing
 * rows, and the reads skip those rows unless GetAll(true) is used. Query, PagedQuery and the
 * ByEntity variants turn conditions into SQL text. The static Load maps each reader row onto a new
 * entity by column name.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DALMERO.Entity;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.Entity;


namespace DALMERO.DAL
{
	/// <summary>
	/// MS86_DecClassroom数据访问类。
	/// <MetaDataID>{DC100FDE-F12A-44A0-A689-7A5E0231BE26}</MetaDataID>
	/// </summary>
	public class MS86_DecClassroomDAO: DALMERO.DAL.Base.BaseWSDAO , ICRUDable<MS86_DecClassroomInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS86_DecClassroomInfo>
	{
		#region 构造函数

		/// <summary>
		/// The user info passed here becomes CurrentUserInfo, whose SchoolID and PersonID every
		/// method below reads to scope queries and stamp audit columns.
		/// </summary>
		public MS86_DecClassroomDAO(WSUserInfo pUserInfo)
			:base(pUserInfo)
		{
		}
		#endregion
		#region ICRUDable 成员


		/// <summary>
		/// Convenience overload that runs the insert on its own connection, without a transaction.
		/// </summary>
		public void Create(MS86_DecClassroomInfo pEntity)
		{
			Create(pEntity, null);
		}



		/// <summary>
		/// 插入一条记录。
		/// </summary>
		/// <exception cref="DALMERO.Infrastructure.Utility.DataAccess.DataAccessException">数据访问失败时，引发异常</exception>
		/// <exception cref="System.ArgumentNullException">参数 pEntity 为 null 时，引发异常</exception>
		public void Create(MS86_DecClassroomInfo pEntity, System.Data.IDbTransaction pTran)
		{
			///检查参数 pPentity是否为 null(Nothing).
			if(pEntity==null)
			{
				throw new ArgumentNullException("pEntity");
			}

			// The entity is changed in place before the insert, so after the call the caller's
			// object holds the SchoolID, audit times, person IDs and IsDelete=0 that were written.
			// Any SchoolID the caller set is overwritten by the current user's.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			pEntity.IsDelete = 0;
			// The column list and the values list must name the same 16 fields in the same order.
			// Adding a column means editing both strings, the parameter array and the index
			// assignments below together.
			System.Text.StringBuilder pStrSql= new System.Text.StringBuilder(); 
			pStrSql.Append("insert into [MS86_DecClassroom](");            

			pStrSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[TreeID],[Title],[CwType],[CwModelID],[CwModelEdNo],[Remark],[sort],[IsLock],[PannelType])");            
			
			pStrSql.Append(" values (");

			pStrSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@TreeID,@Title,@CwType,@CwModelID,@CwModelEdNo,@Remark,@sort,@IsLock,@PannelType);");            

			// Each parameter's position in this array is the index used in the assignments below,
			// for example index 7 is @TreeID. Reordering the array without reindexing would write
			// values into the wrong columns.
			SqlParameter[] parameters = {
					new SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier,16), 
					new SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar,50), 
					new SqlParameter("@CreateDateTime", System.Data.SqlDbType.DateTime), 
					new SqlParameter("@CreatePersonID", System.Data.SqlDbType.VarChar,50), 
					new SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime), 
					new SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar,50), 
					new SqlParameter("@IsDelete", System.Data.SqlDbType.Int), 
					new SqlParameter("@TreeID", System.Data.SqlDbType.VarChar,50), 
					new SqlParameter("@Title", System.Data.SqlDbType.VarChar,500), 
					new SqlParameter("@CwType", System.Data.SqlDbType.VarChar,500), 
					new SqlParameter("@CwModelID", System.Data.SqlDbType.VarChar,500), 
					new SqlParameter("@CwModelEdNo", System.Data.SqlDbType.VarChar,500), 
					new SqlParameter("@Remark", System.Data.SqlDbType.VarChar,500), 
					new SqlParameter("@sort", System.Data.SqlDbType.Int), 
					new SqlParameter("@IsLock", System.Data.SqlDbType.Int), 
					new SqlParameter("@PannelType", System.Data.SqlDbType.VarChar,50)};
			
			// TID is taken from the entity as given; no key is generated in this method, so the
			// caller supplies it.
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.TreeID;
			parameters[8].Value = pEntity.Title;
			parameters[9].Value = pEntity.CwType;
			parameters[10].Value = pEntity.CwModelID;
			parameters[11].Value = pEntity.CwModelEdNo;
			parameters[12].Value = pEntity.Remark;
			parameters[13].Value = pEntity.sort;
			parameters[14].Value = pEntity.IsLock;
			parameters[15].Value = pEntity.PannelType;
			// With a transaction the insert joins the caller's unit of work and commits or rolls
			// back with it. The IDbTransaction is cast to SqlTransaction, so it must come from the
			// SQL Server client.
			if(pTran!=null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pStrSql.ToString(), parameters);
			}
			else
			{
			this.SQLHelper.ExecuteNonQuery(CommandType.Text, pStrSql.ToString(), parameters);
			}
		}




		/// <summary>
		/// 按主键ID查询，获取唯一对象。
		/// </summary>
		/// <exception cref="DALMERO.Infrastructure.Utility.DataAccess.DataAccessException">数据访问失败时，引发异常</exception>
		/// <param name="pID">主键ID对象</param>
		/// <returns>MS86_DecClassroom 对象的一个实例。如果未找到匹配的数据，则返回null</returns>
		public MS86_DecClassroomInfo GetByID(Guid? pID)
		{
			///检查参数 pID是否为 null(Nothing).
			if(!pID.HasValue)
			{
				return null;
			}

			
			// The key and SchoolID are formatted straight into the SQL text. Only rows that are
			// not logically deleted and belong to the current user's school can be found.
			string strID=pID.ToString();
			StringBuilder pStrSql=new StringBuilder();
			pStrSql.AppendFormat("select * from [MS86_DecClassroom] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'" ,strID, CurrentUserInfo.SchoolID);
			MS86_DecClassroomInfo pResult=null;
			using(SqlDataReader pReader=this.SQLHelper.ExecuteReader(pStrSql.ToString()))
			{
				// Only the first row is mapped: break leaves the loop after one Load. With no row
				// pResult stays null, which is what the method returns.
				while (pReader.Read())
				{
				   	Load(pReader,out pResult);
				   	break;
				}
			}

			return pResult;
		}

		/// <summary>
		/// Explicit interface form. Unboxing the object to Guid? works for a boxed Guid or null;
		/// null reaches the overload above and returns null, any other type throws
		/// InvalidCastException.
		/// </summary>
		MS86_DecClassroomInfo ICRUDable<MS86_DecClassroomInfo>.GetByID(object pID)
		{
			return GetByID((Guid?)pID);
		}

		/// <summary>
		/// pIncludeDeleted=true drops the IsDelete filter, but the SchoolID filter is always
		/// applied. Both branches return an empty array when no row matches.
		/// </summary>
		public MS86_DecClassroomInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder pStrSql = new StringBuilder();
			if (pIncludeDeleted)
			{
				pStrSql.AppendFormat("select * from [MS86_DecClassroom] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
			}
			else
			{
				pStrSql.AppendFormat("select * from [MS86_DecClassroom] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
			}

			List<MS86_DecClassroomInfo> pResult = new List<MS86_DecClassroomInfo>();
			using (SqlDataReader pReader = this.SQLHelper.ExecuteReader(pStrSql.ToString()))
			{
				while (pReader.Read())
				{
					MS86_DecClassroomInfo pEntity;
					Load(pReader, out pEntity);
					pResult.Add(pEntity);
				}
			}

			return pResult.ToArray();
		}

		/// <summary>
		/// 查询未被删除的 MS86_DecClassroom 持久化对象。
		/// </summary>
		/// <exception cref="DALMERO.Infrastructure.Utility.DataAccess.DataAccessException">数据访问失败时，引发异常</exception>
		/// <returns>MS86_DecClassroom 对象数组。如果未找到匹配的数据，则返回空数组</returns>
		/// <remarks>
		/// 此方法不要返回被逻辑删除的数据。
		/// </remarks>
		public MS86_DecClassroomInfo[] GetAll()
		{
			// The parameterless form excludes logically deleted rows.
			return GetAll(false);
		}



		/// <summary>
		/// 修改。
		/// </summary>
		/// <exception cref="DALMERO.Infrastructure.Utility.DataAccess.DataAccessException">数据访问失败时，引发异常</exception>
		/// <exception cref="System.ArgumentNullException">参数 pEntity 为 null 时，引发异常</exception>
		/// <param name="pEntity">实体对象</param>
		/// <returns>无</returns>
		public void Update(MS86_DecClassroomInfo pEntity, System.Data.IDbTransaction pTran)
		{
			///检查参数 pPentity是否为 null(Nothing).
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}

			// SchoolID is reset to the current user's value so that the WHERE clause below can
			// only match rows of that school.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			System.Text.StringBuilder pStrSql = new System.Text.StringBuilder();
			pStrSql.Append("update [MS86_DecClassroom] set ");

			// Every listed column is overwritten, including with null when the entity property is
			// null. CreateDateTime, CreatePersonID and IsDelete are not in the SET list, so an
			// update never changes them; UpdateNotNull is the variant that skips null fields.
			pStrSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[TreeID]=@TreeID,[Title]=@Title,[CwType]=@CwType,[CwModelID]=@CwModelID,[CwModelEdNo]=@CwModelEdNo,[Remark]=@Remark,[sort]=@sort,[IsLock]=@IsLock,[PannelType]=@PannelType");
			pStrSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID ;");            



			// Here the key parameters come last, at indexes 11 and 12, matching the assignments
			// below rather than the order in the SQL text.
			SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime), 
					new SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar,50), 
					new SqlParameter("@TreeID", System.Data.SqlDbType.VarChar,50), 
					new SqlParameter("@Title", System.Data.SqlDbType.VarChar,500), 
					new SqlParameter("@CwType", System.Data.SqlDbType.VarChar,500), 
					new SqlParameter("@CwModelID", System.Data.SqlDbType.VarChar,500), 
					new SqlParameter("@CwModelEdNo", System.Data.SqlDbType.VarChar,500), 
					new SqlParameter("@Remark", System.Data.SqlDbType.VarChar,500), 
					new SqlParameter("@sort", System.Data.SqlDbType.Int), 
					new SqlParameter("@IsLock", System.Data.SqlDbType.Int), 
					new SqlParameter("@PannelType", System.Data.SqlDbType.VarChar,50),					
					new SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar,50)};
			
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.TreeID;
			parameters[3].Value = pEntity.Title;
			parameters[4].Value = pEntity.CwType;
			parameters[5].Value = pEntity.CwModelID;
			parameters[6].Value = pEntity.CwModelEdNo;
			parameters[7].Value = pEntity.Remark;
			parameters[8].Value = pEntity.sort;
			parameters[9].Value = pEntity.IsLock;
			parameters[10].Value = pEntity.PannelType;
			parameters[11].Value = pEntity.TID;
			// This is the same value just written to pEntity.SchoolID, read again from
			// CurrentUserInfo.
			parameters[12].Value = CurrentUserInfo.SchoolID;
		// Same transaction rule as Create: a non-null IDbTransaction must be a SqlTransaction.
		if(pTran!=null)
		{
		    this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pStrSql.ToString(),parameters);
		}
		else
		{
            this.SQLHelper.ExecuteNonQuery(CommandType.Text, pStrSql.ToString(),parameters);
		}
		}

		public void Update(MS86_DecClassroomInfo pEntity)
		{
			Update(pEntity, null);
		}

		/// <summary>
		/// Builds the SET list from only the fields that have a value, so fields left null on the
		/// entity keep their stored values. For example, if only Title and sort are set besides the
		/// audit fields, the statement sets LastUpdateDateTime, LastUpdatePersonID (when PersonID
		/// is not null), Title and sort.
		/// </summary>
		public void UpdateNotNull(MS86_DecClassroomInfo pEntity, System.Data.IDbTransaction pTran)
		{
			///检查参数 pPentity是否为 null(Nothing).
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}

			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			// Tracks whether any assignment was appended; with none, the statement would be "set
			// where", so the method returns without running SQL.
			bool blnExistSetField = false;
			List<SqlParameter> pParameterList = new List<SqlParameter>();

			System.Text.StringBuilder pStrSql = new System.Text.StringBuilder();
			pStrSql.Append("update [MS86_DecClassroom] set ");
			
			// Each block appends "[Column]=@Column," and a matching parameter, so the text and the
			// parameter list grow in step. New fields must follow the same pattern to stay paired.
			if(pEntity.LastUpdateDateTime.HasValue)
			{
				pStrSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter pLastUpdateDateTime=new SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime);
				pLastUpdateDateTime.Value=pEntity.LastUpdateDateTime.Value;
				pParameterList.Add(pLastUpdateDateTime);
				blnExistSetField=true;
			}
			if(pEntity.LastUpdatePersonID!=null)
			{
				pStrSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter pLastUpdatePersonID=new SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar,50);
				pLastUpdatePersonID.Value=pEntity.LastUpdatePersonID;
				pParameterList.Add(pLastUpdatePersonID);
				blnExistSetField=true;
			}
			if(pEntity.TreeID!=null)
			{
				pStrSql.Append("[TreeID]=@TreeID,");
				SqlParameter pTreeID=new SqlParameter("@TreeID", System.Data.SqlDbType.VarChar,50);
				pTreeID.Value=pEntity.TreeID;
				pParameterList.Add(pTreeID);
				blnExistSetField=true;
			}
			if(pEntity.Title!=null)
			{
				pStrSql.Append("[Title]=@Title,");
				SqlParameter pTitle=new SqlParameter("@Title", System.Data.SqlDbType.VarChar,500);
				pTitle.Value=pEntity.Title;
				pParameterList.Add(pTitle);
				blnExistSetField=true;
			}
			if(pEntity.CwType!=null)
			{
				pStrSql.Append("[CwType]=@CwType,");
				SqlParameter pCwType=new SqlParameter("@CwType", System.Data.SqlDbType.VarChar,500);
				pCwType.Value=pEntity.CwType;
				pParameterList.Add(pCwType);
				blnExistSetField=true;
			}
			if(pEntity.CwModelID!=null)
			{
				pStrSql.Append("[CwModelID]=@CwModelID,");
				SqlParameter pCwModelID=new SqlParameter("@CwModelID", System.Data.SqlDbType.VarChar,500);
				pCwModelID.Value=pEntity.CwModelID;
				pParameterList.Add(pCwModelID);
				blnExistSetField=true;
			}
			if(pEntity.CwModelEdNo!=null)
			{
				pStrSql.Append("[CwModelEdNo]=@CwModelEdNo,");
				SqlParameter pCwModelEdNo=new SqlParameter("@CwModelEdNo", System.Data.SqlDbType.VarChar,500);
				pCwModelEdNo.Value=pEntity.CwModelEdNo;
				pParameterList.Add(pCwModelEdNo);
				blnExistSetField=true;
			}
			if(pEntity.Remark!=null)
			{
				pStrSql.Append("[Remark]=@Remark,");
				SqlParameter pRemark=new SqlParameter("@Remark", System.Data.SqlDbType.VarChar,500);
				pRemark.Value=pEntity.Remark;
				pParameterList.Add(pRemark);
				blnExistSetField=true;
			}
			// The int fields test HasValue and the string fields test for null. An empty string is
			// not null, so it is written to the column.
			if(pEntity.sort.HasValue)
			{
				pStrSql.Append("[sort]=@sort,");
				SqlParameter psort=new SqlParameter("@sort", System.Data.SqlDbType.Int);
				psort.Value=pEntity.sort.Value;
				pParameterList.Add(psort);
				blnExistSetField=true;
			}
			if(pEntity.IsLock.HasValue)
			{
				pStrSql.Append("[IsLock]=@IsLock,");
				SqlParameter pIsLock=new SqlParameter("@IsLock", System.Data.SqlDbType.Int);
				pIsLock.Value=pEntity.IsLock.Value;
				pParameterList.Add(pIsLock);
				blnExistSetField=true;
			}
			if(pEntity.PannelType!=null)
			{
				pStrSql.Append("[PannelType]=@PannelType,");
				SqlParameter pPannelType=new SqlParameter("@PannelType", System.Data.SqlDbType.VarChar,50);
				pPannelType.Value=pEntity.PannelType;
				pParameterList.Add(pPannelType);
				blnExistSetField=true;
			}

			//没有给任何字段赋值
			if(!blnExistSetField)
			{
			// Leaves without touching the database when nothing is to be set.
			return;
			}

			//去掉多余的逗号
			pStrSql.Remove(pStrSql.Length -1, 1);

			// Every appended assignment ends with a comma; the one before this line was removed by
			// the Remove call. SchoolID is formatted into the text here, while TID stays a
			// parameter.
			pStrSql.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';", CurrentUserInfo.SchoolID);

			// TID is added after all SET parameters; a null TID matches no row, so nothing is
			// updated.
			SqlParameter pTID=new SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier,16);
			pTID.Value=pEntity.TID;
			pParameterList.Add(pTID);

			if(pTran!=null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pStrSql.ToString(),pParameterList.ToArray());
			}
			else
			{
				this.SQLHelper.ExecuteNonQuery( CommandType.Text, pStrSql.ToString(),pParameterList.ToArray());
			}

		}

		public void UpdateNotNull(MS86_DecClassroomInfo pEntity)
		{
			UpdateNotNull(pEntity, null);
		}

		/// <summary>
		/// 逻辑删除指定MS86_DecClassroom持久化对象。
		/// </summary>
		/// <exception cref="DALMERO.Infrastructure.Utility.DataAccess.DataAccessException">数据访问失败时，引发异常</exception>
		/// <exception cref="System.ArgumentNullException">参数 pEntity 为 null 时，引发异常</exception>
		/// <exception cref="System.ArgumentException">参数 pEntity 的ID属性没有值，引发异常</exception>
		/// <param name="pEntity">被删除的实体对象。</param>
		/// <returns>无</returns>
		public void Delete(MS86_DecClassroomInfo pEntity)
		{
			Delete(pEntity, null);
		}

		/// <summary>
		/// Validates the entity and its key, then hands over to the Guid? overload, which does the
		/// logical delete.
		/// </summary>
		public void Delete(MS86_DecClassroomInfo pEntity,System.Data.IDbTransaction pTran)
		{
			///检查参数 pPentity是否为 null(Nothing).
			if(pEntity==null)
			{
				throw new ArgumentNullException("pEntity");
			}
			
			///检查实体的ID属性是否已经赋值
			if(!pEntity.TID.HasValue)
			{
				// Unlike Delete(Guid?, ...), which returns quietly on a null key, the entity form
				// treats a missing TID as an error.
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}

			Delete(pEntity.TID, pTran);
		}


		/// <summary>
		/// 按照主键逻辑删除指定MS86_DecClassroom持久化对象。
		/// </summary>
		/// <exception cref="DALMERO.Infrastructure.Utility.DataAccess.DataAccessException">数据访问失败时，引发异常</exception>
		/// <param name="pID">被删除对象的主键。为 null 时不做任何操作。</param>
		/// <returns>无</returns>
		public void Delete(Guid? pID, System.Data.IDbTransaction pTran)
		{
			// A null key is a no-op, not an error.
			if(!pID.HasValue)
			{
				return;
			}

			System.Text.StringBuilder pStrSql = new System.Text.StringBuilder(); 
			// The row is kept and only flagged with IsDelete=1. LastUpdateDateTime uses the
			// database server's getdate(), not the application clock used by Create and Update.
			pStrSql.AppendFormat("update [MS86_DecClassroom] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

			// LastUpdatePersonID is typed NVarChar here, while Create and Update send it as
			// VarChar.
			SqlParameter[] parameters = {
				new SqlParameter(){ParameterName = "@LastUpdatePersonID", SqlDbType = System.Data.SqlDbType.NVarChar, Size = 50,Value=CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar, Size = 50,Value=CurrentUserInfo.SchoolID},
				new SqlParameter(){ParameterName = "@TID", SqlDbType = System.Data.SqlDbType.UniqueIdentifier, Size = 16,Value=pID}				
				};
			if(pTran!=null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pStrSql.ToString(),parameters);
			}
			else
			{
			this.SQLHelper.ExecuteNonQuery(CommandType.Text, pStrSql.ToString(),parameters);

			}
			
		}

		/// <summary>
		/// Explicit interface form; the object is unboxed to Guid? as in the interface GetByID.
		/// </summary>
		void ICRUDable<MS86_DecClassroomInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
		{
			Delete((Guid?)pID, pTran);
		}


		public void Delete(MS86_DecClassroomInfo[] pEntities, System.Data.IDbTransaction pTran)
		{
			// Collects the keys first, so that all rows are flagged by one UPDATE in the array
			// overload instead of one statement per entity.
			Guid?[] pIDs = new Guid?[pEntities.Length];
			for (int i = 0; i < pEntities.Length; i++)
			{
				// A null element stops the whole call before any SQL runs, so nothing is deleted.
				// An entity whose TID is null still passes and becomes a null entry in the key
				// array.
				if (pEntities[i] == null)
				{
					throw new ArgumentNullException("pEntity");
				}
				pIDs[i] = pEntities[i].TID;
			}

			Delete(pIDs, pTran);
		}

		public void Delete(MS86_DecClassroomInfo[] pEntities)
		{
			Delete(pEntities, null);
		}

		public void Delete(Guid?[] pIDs)
			{
			Delete(pIDs, null);
			}


		/// <summary>
		/// 批量删除指定对象。
		/// </summary>
		/// <exception cref="DALMERO.Infrastructure.Utility.DataAccess.DataAccessException">数据访问失败时，引发异常</exception>
		/// <param name="pIDs">被删除对象的主键数组。</param>
		/// <returns>无</returns>
		public void Delete(Guid?[] pIDs, System.Data.IDbTransaction pTran)
		{
			// A null or empty array is a no-op; this also keeps the IN list below from being
			// empty.
			if (pIDs == null || pIDs.Length == 0)
			{
				return;
			}

			var idStrs = new StringBuilder();
			foreach (Guid? pID in pIDs)
			{
				// Each key is quoted into the SQL text, for example two keys give "'a','b',".
				// Nullable<Guid>.ToString() returns an empty string for no value, so a null entry
				// adds '' to the list.
				idStrs.AppendFormat("'{0}',", pID.ToString());
			}

			var pStrSql = new StringBuilder();
			// Substring drops the final comma of the key list. All matched rows of the current
			// school are flagged in a single statement, inside the transaction when one is given.
			pStrSql.Append("update [MS86_DecClassroom] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " 
            +  " where [TID] in (" + idStrs.ToString().Substring(0, idStrs.ToString().Length - 1) +") and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters = {
				new SqlParameter(){ParameterName = "@LastUpdatePersonID", SqlDbType = System.Data.SqlDbType.NVarChar, Size = 50,Value=CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar, Size = 50,Value=CurrentUserInfo.SchoolID}				
				};
			if(pTran!=null)
			{
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pStrSql.ToString(),parameters);
			}
			else
			{
			this.SQLHelper.ExecuteNonQuery(CommandType.Text, pStrSql.ToString(),parameters);
			}
			
		}

		/// <summary>
		/// Cast&lt;Guid?&gt; unboxes each element, so every element must be a boxed Guid or null;
		/// another type throws during ToArray before any SQL runs.
		/// </summary>
		void ICRUDable<MS86_DecClassroomInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
		{
			var pIDArr = pIDs.Cast<Guid?>().ToArray();
			Delete(pIDArr, pTran);
		}

		void ICRUDable<MS86_DecClassroomInfo>.Delete(object[] pIDs)
		{
			var pIDArr = pIDs.Cast<Guid?>().ToArray();
			Delete(pIDArr, null);
		}


		#endregion

		#region IQueryable 成员

		/// <summary>
		/// 查询 MS86_DecClassroom 持久化对象集。
		/// </summary>
		/// <exception cref="DALMERO.Infrastructure.Utility.DataAccess.DataAccessException">数据访问失败时，引发异常</exception>
		/// <param name="pWhereConditions">查询条件数组。关于每个查询条件的说明，参见 <see cref="IWhereCondition">IWhereCondition</see>...</param>
		/// <param name="pOrderBys">排序方式数组。关于每个查询条件的说明，参见 <see cref="OrderBy">OrderBy</see>...</param>
		public MS86_DecClassroomInfo[] Query(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions,DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
		{
		  
		   StringBuilder pStrSql=new StringBuilder();
		   // The base filter keeps only rows of the current school that are not logically deleted.
		   // SQLUtil then builds the where and order-by text from the condition and order arrays,
		   // and both are appended after this base clause.
		   pStrSql.AppendFormat("select * from [MS86_DecClassroom] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
		   //Where子句
		   pStrSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
		   //Order 子句
		    pStrSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
		
			List<MS86_DecClassroomInfo> pResult=new List<MS86_DecClassroomInfo>();
		    using(SqlDataReader pReader=this.SQLHelper.ExecuteReader(pStrSql.ToString()))
		    {
			   while (pReader.Read())
			   {
					MS86_DecClassroomInfo pEntity;
					Load(pReader, out pEntity);
					pResult.Add(pEntity);
			   }
		   }
		   return pResult.ToArray();
		}

		/// <summary>
		/// 从数据存储中检索相应的 MS86_DecClassroom 持久化对象的一个子集。
		/// </summary>
		/// <exception cref="DALMERO.Infrastructure.Utility.DataAccess.DataAccessException">数据访问失败时，引发异常</exception>
		/// <param name="pWhereConditions">查询条件数组。关于每个查询条件的说明，参见 <see cref="IWhereCondition">IWhereCondition</see>...</param>
		/// <param name="pOrderBys">排序方式数组。关于每个查询条件的说明，参见 <see cref="OrderBy">OrderBy</see>...</param>
		/// <param name="pPageSize">一页容纳的记录个数。如果小于1则显示1000条数据</param>
		/// <param name="pCurrentPageIndex">要检索的页的索引（基于0）。</param>
		public PagedQueryResult<MS86_DecClassroomInfo> PagedQuery(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions,
			DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
            // Two statements are built side by side: pStrSql returns one page of rows and
            // pCountSql counts every matching row, so both must get the same conditions.
            StringBuilder pStrSql = new StringBuilder();
            StringBuilder pCountSql = new StringBuilder();
            StringBuilder pOrderSql = new StringBuilder();

            pStrSql.AppendFormat("select * from [MS86_DecClassroom]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            pCountSql.AppendFormat("select count(1) from [MS86_DecClassroom]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            PagedQueryResult<MS86_DecClassroomInfo> pPagedResult;


            //Where子句
            if (pWhereConditions != null)
            {
                // Each condition expression is appended after " and ", so it joins the base
                // filter. The same text goes into both statements, which keeps the page and the
                // count on the same set of rows.
                foreach (IWhereCondition pCondition in pWhereConditions)
                {
                    pStrSql.AppendFormat(" and {0}", pCondition.GetExpression());
                    pCountSql.AppendFormat(" and {0}", pCondition.GetExpression());
                }
            }
            //Order 子句
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy pOrder in pOrderBys)
                {
                    // Field names are wrapped in square brackets, with any ] doubled so it stays
                    // inside the identifier. Any direction other than Asc becomes desc. Without
                    // order fields the numbering falls back to [TID] desc.
                    pOrderSql.AppendFormat("[{0}] {1},", (pOrder.FieldName ?? string.Empty).Replace("]", "]]"), pOrder.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                pOrderSql.Remove(pOrderSql.Length - 1, 1);
            }
            else
            {
                //默认按 TID 倒序
                pOrderSql.Append("[TID] desc");


            }

            // A page size below 1 becomes 1000, and this adjusted value is used both for the row
            // range and for the page count.
            pPageSize = pPageSize < 1 ? 1000 : pPageSize;
            // The filtered query is wrapped so that ROW_NUMBER numbers its rows in the chosen
            // order as ___rn. The outer query then keeps only one page of that numbering.
            pStrSql.Insert(0, "select * from (select *, ROW_NUMBER() OVER (order by " + pOrderSql.ToString() + ") as ___rn from (").Append(") as t");
            // Row numbers start at 1, so page index i covers rows i*size+1 through (i+1)*size. For
            // example, size 20 and index 2 give ___rn > 40 and ___rn <= 60, rows 41 to 60.
            pStrSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            pPagedResult = new PagedQueryResult<MS86_DecClassroomInfo>();
            List<MS86_DecClassroomInfo> pEntities = new List<MS86_DecClassroomInfo>();
            using (SqlDataReader pReader = this.SQLHelper.ExecuteReader(pStrSql.ToString()))
            {
                while (pReader.Read())
                {
                    MS86_DecClassroomInfo pEntity;
                    Load(pReader, out pEntity);
                    pEntities.Add(pEntity);
                }
            }
            pPagedResult.Entities = pEntities.ToArray();

		    // The count is a second, separate statement, so if rows change between the two reads
		    // the total may not match the page just returned.
		    int pRowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(pCountSql.ToString()));

		    pPagedResult.RowCount=pRowCount;            
		    
		    int pMod;
		    // The page count is rounded up. For example, 45 rows with page size 20: DivRem gives 2
		    // with remainder 5, so PageCount becomes 3. With 0 rows it stays 0.
		    pPagedResult.PageCount =Math.DivRem(pRowCount, pPageSize, out pMod);
		    if(pMod>0)
		    {
		        pPagedResult.PageCount++;
		    }
		    return pPagedResult;
		}

		/// <summary>
		/// Turns the non-null fields of the query entity into equality conditions and passes them
		/// to Query, so the school and IsDelete filters still apply.
		/// </summary>
		public MS86_DecClassroomInfo[] QueryByEntity(MS86_DecClassroomInfo pQueryEntity,
			DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
		{
		   DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions = GetWhereConditionByEntity(pQueryEntity);
			return Query(pWhereConditions, pOrderBys);
		}
		
		/// <summary>
		/// 根据对象查询条件实体，来检索相应的MS86_DecClassroom持久化对象集。
		/// </summary>
		/// <exception cref="DALMERO.Infrastructure.Utility.DataAccess.DataAccessException">数据访问失败时，引发异常</exception>
		/// <param name="pQueryEntity">对象查询条件实体</param>
		/// <param name="pOrderBys">排序方式数组。关于每个查询条件的说明，参见 <see cref="OrderBy">OrderBy</see>...</param>
		/// <param name="pPageSize">一页容纳的记录个数</param>
		/// <param name="pCurrentPageIndex">要检索的页的索引（基于0）</param>
		public PagedQueryResult<MS86_DecClassroomInfo> PagedQueryByEntity(
			MS86_DecClassroomInfo pQueryEntity, 
			DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, 
			int pPageSize, 
			int pCurrentPageIndex)
		   {
		   // Same conversion as QueryByEntity, with paging; page size and index pass unchanged to
		   // PagedQuery.
		   DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions= GetWhereConditionByEntity(pQueryEntity); 
		    return PagedQuery(pWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		/// <summary>
		/// 根据查询条件实体对象获取数据访问层能够识别的 IWhereCondition[] 查询条件数组对象。
		/// </summary>
		/// <param name="pQueryEntity">查询条件实体对象</param>
		public static DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] GetWhereConditionByEntity(MS86_DecClassroomInfo pQueryEntity)
		{
			// Builds one equality condition per non-null property, so all set fields are combined
			// with AND. SchoolID and IsDelete are not converted here, because Query and PagedQuery
			// add their own filters on them.
			List<DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition> pResult=new List<DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition>();

			if(pQueryEntity.TID !=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "TID",  Value=pQueryEntity.TID});
			}

			if(pQueryEntity.CreateDateTime !=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "CreateDateTime",  Value=pQueryEntity.CreateDateTime});
			}

			if(pQueryEntity.CreatePersonID!=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "CreatePersonID",  Value=pQueryEntity.CreatePersonID});
			}

			if(pQueryEntity.LastUpdateDateTime !=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "LastUpdateDateTime",  Value=pQueryEntity.LastUpdateDateTime});
			}

			if(pQueryEntity.LastUpdatePersonID!=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "LastUpdatePersonID",  Value=pQueryEntity.LastUpdatePersonID});
			}

			if(pQueryEntity.TreeID!=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "TreeID",  Value=pQueryEntity.TreeID});
			}

			if(pQueryEntity.Title!=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "Title",  Value=pQueryEntity.Title});
			}

			if(pQueryEntity.CwType!=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "CwType",  Value=pQueryEntity.CwType});
			}

			if(pQueryEntity.CwModelID!=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "CwModelID",  Value=pQueryEntity.CwModelID});
			}

			if(pQueryEntity.CwModelEdNo!=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "CwModelEdNo",  Value=pQueryEntity.CwModelEdNo});
			}

			if(pQueryEntity.Remark!=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "Remark",  Value=pQueryEntity.Remark});
			}

			// The int fields compare with null, which for a Nullable<int> means HasValue; a value
			// of 0 still adds a condition.
			if(pQueryEntity.sort !=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "sort",  Value=pQueryEntity.sort});
			}

			if(pQueryEntity.IsLock !=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "IsLock",  Value=pQueryEntity.IsLock});
			}

			if(pQueryEntity.PannelType!=null)
			{
				pResult.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition(){ FieldName= "PannelType",  Value=pQueryEntity.PannelType});
			}

		 // With no property set the array is empty, so the query returns every live row of the
		 // current school.
		 return pResult.ToArray();
		 }       
       



		#endregion

		/// <summary>
		/// 采用“约定”优于“配置”的原则。
		/// 因此我们 加载实体数据也是采用约定的方式：
		/// 1、数据实体的属性名称，数据表的字段名称，使用完全相同的名称；
		/// 2、通过映射的方式配置 数据实体 与 数据表字段 的对应关系；
		/// 优先使用第1中方式，当第一种方式无法适应需求时，考虑第2种方式。
		/// </summary>
		/// <exception cref="DALMERO.Infrastructure.Utility.DataAccess.DataAccessException">数据访问失败时，引发异常</exception>		
		public static void Load(IDataReader pReader, out MS86_DecClassroomInfo pInstance)
		{
		      // Static, so any reader positioned on a row with these columns can be mapped, not
		      // only readers opened by this class. Every column name read below must be present in
		      // the result set; select * supplies them.
		      pInstance=new MS86_DecClassroomInfo();
	
			// 初始化实体持久化状态。
			pInstance.PersistenceHandle = new PersistenceHandle();
			// 设置标志表示实体已经保存到数据库当中。
			pInstance.PersistenceHandle.Load();
		
			// Each column is copied only when it is not DBNull, so a NULL in the database leaves
			// the property at the value the new entity starts with.
			if(pReader["TID"]!=DBNull.Value)
			{
				// The casts unbox directly, so the column types must match exactly:
				// uniqueidentifier to Guid, datetime to DateTime, int to int and character columns
				// to string. A different SQL type, such as bigint for an int field, throws
				// InvalidCastException.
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
			if(pReader["TreeID"]!=DBNull.Value)
			{
				pInstance.TreeID=(string)pReader["TreeID"];
			}
			if(pReader["Title"]!=DBNull.Value)
			{
				pInstance.Title=(string)pReader["Title"];
			}
			if(pReader["CwType"]!=DBNull.Value)
			{
				pInstance.CwType=(string)pReader["CwType"];
			}
			if(pReader["CwModelID"]!=DBNull.Value)
			{
				pInstance.CwModelID=(string)pReader["CwModelID"];
			}
			if(pReader["CwModelEdNo"]!=DBNull.Value)
			{
				pInstance.CwModelEdNo=(string)pReader["CwModelEdNo"];
			}
			if(pReader["Remark"]!=DBNull.Value)
			{
				pInstance.Remark=(string)pReader["Remark"];
			}
			if(pReader["sort"]!=DBNull.Value)
			{
				// sort, IsLock and IsDelete are read as int, which matches the Int parameters used
				// when writing them.
				pInstance.sort=(int?)pReader["sort"];
			}
			if(pReader["IsLock"]!=DBNull.Value)
			{
				pInstance.IsLock=(int?)pReader["IsLock"];
			}
			if(pReader["PannelType"]!=DBNull.Value)
			{
				pInstance.PannelType=(string)pReader["PannelType"];
			}
		}
		
	}
}
