/*
 * Reads and writes rows of the MS10_WeChart_Person table for the school of the current user,
 * mapping each row to an MS10_WeChart_PersonInfo. Every read, update and delete adds a SchoolID
 * filter taken from CurrentUserInfo, so rows of other schools are neither returned nor changed.
 * Deletes are soft: they set IsDelete to 1, and reads skip those rows unless GetAll(true) is used.
 * Writes take an optional transaction and pass it to SQLHelper; reads go through
 * SQLHelper.ExecuteReader, and the static Load method turns each reader row into an entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.App;

using DALMERO.Entity;

namespace DALMERO.DAL {
	/// <summary>
	/// MS10_WeChart_Person的数据访问类
	/// </summary>
	public class MS10_WeChart_PersonDAO : DALMERO.DAL.Base.BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS10_WeChart_PersonInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<DALMERO.Entity.MS10_WeChart_PersonInfo> {
		/// <summary>
		/// The user info goes to the base class, which supplies the CurrentUserInfo (SchoolID,
		/// PersonID) and SQLHelper members used by every method below.
		/// </summary>
		public MS10_WeChart_PersonDAO(WSUserInfo pUserInfo)
			: base(pUserInfo) {

		}

		#region ICRUDable<MS10_WeChart_Person> 成员

		/// <summary>
		/// Inserts without a transaction by passing null to the overload below.
		/// </summary>
		public void Create(DALMERO.Entity.MS10_WeChart_PersonInfo pEntity) {
			this.Create(pEntity, null);
		}
		/// <summary>
		/// Inserts one row. The caller must set TID, because this method does not generate it. A
		/// null pEntity throws ArgumentNullException before any SQL runs.
		/// </summary>
		public void Create(DALMERO.Entity.MS10_WeChart_PersonInfo pEntity, IDbTransaction pTran) {
			if (pEntity == null) {
				throw new System.ArgumentNullException("pEntity");
			}
			// These audit and scope fields are overwritten on the entity itself, so after the call
			// the caller's object holds the school, timestamps and person IDs that were stored.
			// Any values the caller set for them are ignored.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			// A new row always starts as not deleted, so GetByID, GetAll() and Query see it at
			// once.
			pEntity.IsDelete = 0;

			System.Text.StringBuilder insertSql = new System.Text.StringBuilder();
			insertSql.Append("insert into [MS10_WeChart_Person](");
			insertSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[OpenID],[WeName],[WeImgUrl],[UserName],[Password],[OrgPersonID],[OrgPersonName],[AccType],[Remark],[MicCode],[PhoneNo])");
			insertSql.Append(" values (");
			insertSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@OpenID,@WeName,@WeImgUrl,@UserName,@Password,@OrgPersonID,@OrgPersonName,@AccType,@Remark,@MicCode,@PhoneNo);");
			// SqlClient binds parameters by name, so the SQL text does not depend on this order.
			// The index-based value assignments below do depend on it, so a column added here must
			// also be added at the matching index there.
			SqlParameter[] parameters = {
					new SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", System.Data.SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", System.Data.SqlDbType.Int),
					new SqlParameter("@OpenID", System.Data.SqlDbType.VarChar,150),
					new SqlParameter("@WeName", System.Data.SqlDbType.VarChar,150),
					new SqlParameter("@WeImgUrl", System.Data.SqlDbType.VarChar,200),
					new SqlParameter("@UserName", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@Password", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@OrgPersonID", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@OrgPersonName", System.Data.SqlDbType.VarChar,150),
					new SqlParameter("@AccType", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@Remark", System.Data.SqlDbType.VarChar,250),
					new SqlParameter("@MicCode", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@PhoneNo", System.Data.SqlDbType.VarChar,50)};
			// Each index here must point at the parameter declared at the same position above; for
			// example, index 7 is @OpenID.
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.OpenID;
			parameters[8].Value = pEntity.WeName;
			parameters[9].Value = pEntity.WeImgUrl;
			parameters[10].Value = pEntity.UserName;
			parameters[11].Value = pEntity.Password;
			parameters[12].Value = pEntity.OrgPersonID;
			parameters[13].Value = pEntity.OrgPersonName;
			parameters[14].Value = pEntity.AccType;
			parameters[15].Value = pEntity.Remark;
			parameters[16].Value = pEntity.MicCode;
			parameters[17].Value = pEntity.PhoneNo;
			// A non-null pTran is cast to SqlTransaction, so any other IDbTransaction type throws
			// InvalidCastException. A null pTran runs the insert through the helper overload that
			// takes no transaction.
			if (pTran != null) {
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, insertSql.ToString(), parameters);
			} else {
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, insertSql.ToString(), parameters);
			}
		}

		/// <summary>
		/// Returns null without querying when pID is null. It also returns null when no live row of
		/// the current school has that TID.
		/// </summary>
		public DALMERO.Entity.MS10_WeChart_PersonInfo GetByID(Guid? pID) {
			if (pID == null) {
				return null;
			}
			string pID_Str = pID.ToString();

			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			// The Guid's string form is placed in quotes and compared to the uniqueidentifier
			// column. IsDelete=0 hides soft-deleted rows, and the SchoolID filter limits the
			// lookup to the current school.
			sql.AppendFormat("select * from [MS10_WeChart_Person] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", pID_Str, this.CurrentUserInfo.SchoolID);
			DALMERO.Entity.MS10_WeChart_PersonInfo tmpEntity = null;
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString())) {
				// Only the first row is mapped; the break leaves the loop, and the using block
				// still closes the reader.
				while (reader.Read()) {
					Load(reader, out tmpEntity);
					break;
				}
			}
			return tmpEntity;
		}

		/// <summary>
		/// Explicit interface form. Unboxing to Guid? accepts a boxed Guid or null; any other type
		/// throws InvalidCastException.
		/// </summary>
		DALMERO.Entity.MS10_WeChart_PersonInfo ICRUDable<DALMERO.Entity.MS10_WeChart_PersonInfo>.GetByID(object pID) {
			Guid? args = (Guid?)pID;
			return this.GetByID(args);
		}

		/// <summary>
		/// Returns every row of the current school as an array. The array is empty, not null, when
		/// nothing matches.
		/// </summary>
		public DALMERO.Entity.MS10_WeChart_PersonInfo[] GetAll(bool pIncludeDeleted) {
			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			// With pIncludeDeleted true, the 1=1 branch drops the IsDelete filter, so soft-deleted
			// rows are returned too.
			if (pIncludeDeleted) {
				sql.AppendFormat("select * from [MS10_WeChart_Person] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
			} else {
				sql.AppendFormat("select * from [MS10_WeChart_Person] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
			}
			List<DALMERO.Entity.MS10_WeChart_PersonInfo> tmpList = new List<DALMERO.Entity.MS10_WeChart_PersonInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString())) {
				while (reader.Read()) {
					DALMERO.Entity.MS10_WeChart_PersonInfo tmpEntity;
					Load(reader, out tmpEntity);
					tmpList.Add(tmpEntity);
				}
			}
			return tmpList.ToArray();
		}

		/// <summary>
		/// Returns live rows only, by passing false.
		/// </summary>
		public DALMERO.Entity.MS10_WeChart_PersonInfo[] GetAll() {
			return this.GetAll(false);
		}

		/// <summary>
		/// Writes every editable column from the entity, including null ones, for the row that
		/// matches TID and the current school. If no row matches, nothing changes and no error is
		/// raised, because the affected-row count is discarded.
		/// </summary>
		public void Update(DALMERO.Entity.MS10_WeChart_PersonInfo pEntity, IDbTransaction pTran) {
			if (pEntity == null) {
				throw new System.ArgumentNullException("pEntity");
			}
			// SchoolID is forced to the current school, so the WHERE clause below can only reach
			// that school's row with this TID. LastUpdate fields are stamped on the caller's
			// object as well as in the table.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

			System.Text.StringBuilder updateSql = new System.Text.StringBuilder();
			updateSql.Append("update [MS10_WeChart_Person] set ");
			//主键 TID 不需要修改
			//不可修改 SchoolID 
			//不可修改创建日期 CreateDateTime 
			//不可修改创建人ID CreatePersonID 
			updateSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[OpenID]=@OpenID,[WeName]=@WeName,[WeImgUrl]=@WeImgUrl,[UserName]=@UserName,[Password]=@Password,[OrgPersonID]=@OrgPersonID,[OrgPersonName]=@OrgPersonName,[AccType]=@AccType,[Remark]=@Remark,[MicCode]=@MicCode,[PhoneNo]=@PhoneNo");
			//不可修改删除状态 IsDelete 
			updateSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// The SET columns come first and the two WHERE keys (@TID, @SchoolID) come last. The
			// value assignments below follow this same index order.
			SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@OpenID", System.Data.SqlDbType.VarChar,150),
					new SqlParameter("@WeName", System.Data.SqlDbType.VarChar,150),
					new SqlParameter("@WeImgUrl", System.Data.SqlDbType.VarChar,200),
					new SqlParameter("@UserName", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@Password", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@OrgPersonID", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@OrgPersonName", System.Data.SqlDbType.VarChar,150),
					new SqlParameter("@AccType", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@Remark", System.Data.SqlDbType.VarChar,250),
					new SqlParameter("@MicCode", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@PhoneNo", System.Data.SqlDbType.VarChar,50),
					new SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar,50)};
			// Index 13 is the key @TID and index 14 is @SchoolID; both feed only the WHERE clause.
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.OpenID;
			parameters[3].Value = pEntity.WeName;
			parameters[4].Value = pEntity.WeImgUrl;
			parameters[5].Value = pEntity.UserName;
			parameters[6].Value = pEntity.Password;
			parameters[7].Value = pEntity.OrgPersonID;
			parameters[8].Value = pEntity.OrgPersonName;
			parameters[9].Value = pEntity.AccType;
			parameters[10].Value = pEntity.Remark;
			parameters[11].Value = pEntity.MicCode;
			parameters[12].Value = pEntity.PhoneNo;
			parameters[13].Value = pEntity.TID;
			parameters[14].Value = pEntity.SchoolID;

			// Transaction handling is the same as in Create: a non-null pTran must be a
			// SqlTransaction.
			if (pTran != null) {
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, updateSql.ToString(), parameters);
			} else {
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, updateSql.ToString(), parameters);
			}
		}

		/// <summary>
		/// Runs Update with no transaction.
		/// </summary>
		public void Update(DALMERO.Entity.MS10_WeChart_PersonInfo pEntity) {
			this.Update(pEntity, null);
		}

		/// <summary>
		/// Partial update: only properties that are not null are written, so a null property leaves
		/// its column unchanged. To set a column to NULL, use Update instead. The SET list and the
		/// parameter list are built together, one condition per column.
		/// </summary>
		public void UpdateNotNull(DALMERO.Entity.MS10_WeChart_PersonInfo pEntity, IDbTransaction pTran) {
			List<SqlParameter> parameterList = new List<SqlParameter>();
			bool needUpdate = false;
			if (pEntity == null) {
				throw new System.ArgumentNullException("pEntity");
			}
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

			System.Text.StringBuilder updateSql = new System.Text.StringBuilder();
			updateSql.Append("update [MS10_WeChart_Person] set ");
			// LastUpdateDateTime was just set to DateTime.Now above, so this branch adds the
			// timestamp to the SET list.
			if (pEntity.LastUpdateDateTime != null) {
				updateSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter parameter1 = new SqlParameter("@LastUpdateDateTime", System.Data.SqlDbType.DateTime);
				parameter1.Value = pEntity.LastUpdateDateTime;
				parameterList.Add(parameter1);
				needUpdate = true;
			}
			if (pEntity.LastUpdatePersonID != null) {
				updateSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter parameter2 = new SqlParameter("@LastUpdatePersonID", System.Data.SqlDbType.VarChar,50);
				parameter2.Value = pEntity.LastUpdatePersonID;
				parameterList.Add(parameter2);
				needUpdate = true;
			}
			if (pEntity.OpenID != null) {
				updateSql.Append("[OpenID]=@OpenID,");
				SqlParameter parameter3 = new SqlParameter("@OpenID", System.Data.SqlDbType.VarChar,150);
				parameter3.Value = pEntity.OpenID;
				parameterList.Add(parameter3);
				needUpdate = true;
			}
			if (pEntity.WeName != null) {
				updateSql.Append("[WeName]=@WeName,");
				SqlParameter parameter4 = new SqlParameter("@WeName", System.Data.SqlDbType.VarChar,150);
				parameter4.Value = pEntity.WeName;
				parameterList.Add(parameter4);
				needUpdate = true;
			}
			if (pEntity.WeImgUrl != null) {
				updateSql.Append("[WeImgUrl]=@WeImgUrl,");
				SqlParameter parameter5 = new SqlParameter("@WeImgUrl", System.Data.SqlDbType.VarChar,200);
				parameter5.Value = pEntity.WeImgUrl;
				parameterList.Add(parameter5);
				needUpdate = true;
			}
			if (pEntity.UserName != null) {
				updateSql.Append("[UserName]=@UserName,");
				SqlParameter parameter6 = new SqlParameter("@UserName", System.Data.SqlDbType.VarChar,50);
				parameter6.Value = pEntity.UserName;
				parameterList.Add(parameter6);
				needUpdate = true;
			}
			if (pEntity.Password != null) {
				updateSql.Append("[Password]=@Password,");
				SqlParameter parameter7 = new SqlParameter("@Password", System.Data.SqlDbType.VarChar,50);
				parameter7.Value = pEntity.Password;
				parameterList.Add(parameter7);
				needUpdate = true;
			}
			if (pEntity.OrgPersonID != null) {
				updateSql.Append("[OrgPersonID]=@OrgPersonID,");
				SqlParameter parameter8 = new SqlParameter("@OrgPersonID", System.Data.SqlDbType.VarChar,50);
				parameter8.Value = pEntity.OrgPersonID;
				parameterList.Add(parameter8);
				needUpdate = true;
			}
			if (pEntity.OrgPersonName != null) {
				updateSql.Append("[OrgPersonName]=@OrgPersonName,");
				SqlParameter parameter9 = new SqlParameter("@OrgPersonName", System.Data.SqlDbType.VarChar,150);
				parameter9.Value = pEntity.OrgPersonName;
				parameterList.Add(parameter9);
				needUpdate = true;
			}
			if (pEntity.AccType != null) {
				updateSql.Append("[AccType]=@AccType,");
				SqlParameter parameter10 = new SqlParameter("@AccType", System.Data.SqlDbType.VarChar,50);
				parameter10.Value = pEntity.AccType;
				parameterList.Add(parameter10);
				needUpdate = true;
			}
			if (pEntity.Remark != null) {
				updateSql.Append("[Remark]=@Remark,");
				SqlParameter parameter11 = new SqlParameter("@Remark", System.Data.SqlDbType.VarChar,250);
				parameter11.Value = pEntity.Remark;
				parameterList.Add(parameter11);
				needUpdate = true;
			}
			if (pEntity.MicCode != null) {
				updateSql.Append("[MicCode]=@MicCode,");
				SqlParameter parameter12 = new SqlParameter("@MicCode", System.Data.SqlDbType.VarChar,50);
				parameter12.Value = pEntity.MicCode;
				parameterList.Add(parameter12);
				needUpdate = true;
			}
			if (pEntity.PhoneNo != null) {
				updateSql.Append("[PhoneNo]=@PhoneNo,");
				SqlParameter parameter13 = new SqlParameter("@PhoneNo", System.Data.SqlDbType.VarChar,50);
				parameter13.Value = pEntity.PhoneNo;
				parameterList.Add(parameter13);
				needUpdate = true;
			}
			// Without any SET fragment the statement would end in "set " with no columns, so the
			// method returns before building the WHERE clause.
			if (!needUpdate) {
				return;
			}
			// Each fragment ends with a comma, so the last character is removed. For example, "set
			// [LastUpdateDateTime]=@LastUpdateDateTime,[WeName]=@WeName," becomes
			// "...,[WeName]=@WeName".
			updateSql.Remove(updateSql.Length-1, 1);
			updateSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// The key parameters are added after all SET parameters. Binding is by name, so their
			// position in the list does not matter.
			SqlParameter parameterPKID =			new SqlParameter("@TID", System.Data.SqlDbType.UniqueIdentifier,16);
			parameterPKID.Value = pEntity.TID;
			parameterList.Add(parameterPKID);
			SqlParameter parameterSchoolID = new SqlParameter("@SchoolID", System.Data.SqlDbType.VarChar,50);
			// This reads the school from CurrentUserInfo directly instead of from pEntity and
			// falls back to an empty string; for a non-null SchoolID it holds the value copied
			// into pEntity above.
			parameterSchoolID.Value = this.CurrentUserInfo.SchoolID ?? string.Empty;
			parameterList.Add(parameterSchoolID);
			if (pTran != null) {
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, updateSql.ToString(), parameterList.ToArray());
			} else {
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, updateSql.ToString(), parameterList.ToArray());
			}
		}

		/// <summary>
		/// Runs UpdateNotNull with no transaction.
		/// </summary>
		public void UpdateNotNull(DALMERO.Entity.MS10_WeChart_PersonInfo pEntity) {
			this.UpdateNotNull(pEntity, null);
		}

		public void Delete(DALMERO.Entity.MS10_WeChart_PersonInfo pEntity) {
			this.Delete(pEntity, null);
		}

		/// <summary>
		/// Requires a non-null entity with a TID, then soft-deletes by key through the Guid?
		/// overload.
		/// </summary>
		public void Delete(DALMERO.Entity.MS10_WeChart_PersonInfo pEntity, IDbTransaction pTran) {
			if (pEntity == null) {
				throw new System.ArgumentNullException("pEntity");
			}
			// Without this check, a null TID would reach the overload below, which returns
			// silently on null; here it throws instead.
			if (pEntity.TID==null ) {
				throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			this.Delete(pEntity.TID, pTran);
		}

		/// <summary>
		/// Soft delete of one row. A null pID returns without running any SQL. The row stays in the
		/// table with IsDelete=1, and the TID and SchoolID filters keep other schools' rows
		/// untouched.
		/// </summary>
		public void Delete(Guid? pID, IDbTransaction pTran) {
			if (pID == null) {
				return;
			}

			System.Text.StringBuilder deleteSql = new System.Text.StringBuilder();
			// LastUpdateDateTime uses the database server's getdate(), while Create and Update
			// stamp DateTime.Now from the application host.
			deleteSql.AppendFormat("update [MS10_WeChart_Person] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			// Values come from CurrentUserInfo and pID. Nothing on the entity is changed.
			SqlParameter[] paramArray = {
				new SqlParameter(){
					ParameterName ="@LastUpdatePersonID",
					SqlDbType=SqlDbType.NVarChar,
					Size = 50,
					Value = this.CurrentUserInfo.PersonID
				},
				new SqlParameter(){
					ParameterName = "@SchoolID",
					SqlDbType = SqlDbType.VarChar,
					Size = 50,
					Value = this.CurrentUserInfo.SchoolID
				},
				new SqlParameter(){
					ParameterName = "@TID",
					SqlDbType = SqlDbType.UniqueIdentifier,
					Size = 16,
					Value = pID
				}
			};
			// A non-null pTran is cast to SqlTransaction, as in the other write methods.
			if (pTran != null) {
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, deleteSql.ToString(), paramArray);
			} else {
				SQLHelper.ExecuteNonQuery(CommandType.Text, deleteSql.ToString(), paramArray);
			}
		}

		/// <summary>
		/// Unboxes the key to Guid?; a non-Guid argument throws InvalidCastException.
		/// </summary>
		void ICRUDable<DALMERO.Entity.MS10_WeChart_PersonInfo>.Delete(object pID, IDbTransaction pTran) {
			Guid? args = (Guid?)pID;
			this.Delete(args, pTran);
		}

		/// <summary>
		/// Collects the TIDs in array order and throws ArgumentNullException on the first null
		/// element before anything is deleted. The whole batch then goes out as one statement.
		/// </summary>
		public void Delete(DALMERO.Entity.MS10_WeChart_PersonInfo[] pEntities, IDbTransaction pTran) {
			Guid?[] pIDs = new Guid?[pEntities.Length];
			for (int i = 0; i < pEntities.Length; i++) {
				if (pEntities[i] == null) {
					throw new System.ArgumentNullException("pEntity");
				}
				pIDs[i] = pEntities[i].TID;
			}
			Delete(pIDs, pTran);
		}

		public void Delete(DALMERO.Entity.MS10_WeChart_PersonInfo[] pEntities) {
			Delete(pEntities, null);
		}

		public void Delete(Guid?[] pIDs) {
			Delete(pIDs, null);
		}

		/// <summary>
		/// Soft-deletes all listed keys in one UPDATE. A null or empty array returns without
		/// querying.
		/// </summary>
		public void Delete(Guid?[] pIDs, IDbTransaction pTran) {
			if (pIDs == null || pIDs.Length == 0) {
				return;
			}
			// Each key is quoted and followed by a comma. For two keys this gives "'k1','k2',",
			// and the Substring below drops the trailing comma to leave "'k1','k2'" for the IN
			// list.
			StringBuilder ids = new StringBuilder();
			foreach(var item in pIDs){
				ids.AppendFormat("'{0}',", item.ToString());
			}
			StringBuilder deleteSql = new StringBuilder();
			// The keys are written into the SQL text, while the person and school values are bound
			// as parameters. Rows of other schools whose TID appears in the list stay unchanged
			// because of the SchoolID condition.
			deleteSql.Append("update [MS10_WeChart_Person] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + ids.ToString().Substring(0,ids.ToString().Length-1) + ") and [SchoolID]=@SchoolID;");
			SqlParameter[] paramArray = {
				new SqlParameter(){
					ParameterName ="@LastUpdatePersonID",
					SqlDbType=SqlDbType.NVarChar,
					Size = 50,
					Value = this.CurrentUserInfo.PersonID
				},
				new SqlParameter(){
					ParameterName = "@SchoolID",
					SqlDbType = SqlDbType.VarChar,
					Size = 50,
					Value = this.CurrentUserInfo.SchoolID
				}
			};
			if (pTran != null) {
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, deleteSql.ToString(), paramArray);
			} else {
				SQLHelper.ExecuteNonQuery(CommandType.Text, deleteSql.ToString(), paramArray);
			}
		}

		/// <summary>
		/// Cast&lt;Guid?&gt; unboxes each element when ToArray enumerates it. A null element
		/// becomes a null Guid?; a non-Guid element throws InvalidCastException before any SQL
		/// runs.
		/// </summary>
		void ICRUDable<DALMERO.Entity.MS10_WeChart_PersonInfo>.Delete(object[] pIDs, IDbTransaction pTran) {
			Guid?[] pIDs2 = pIDs.Cast<Guid?>().ToArray<Guid?>();
			this.Delete(pIDs2, pTran);
		}

		/// <summary>
		/// Runs the same conversion as above, then deletes without a transaction.
		/// </summary>
		void ICRUDable<DALMERO.Entity.MS10_WeChart_PersonInfo>.Delete(object[] pIDs) {
			Guid?[] pIDs2 = pIDs.Cast<Guid?>().ToArray<Guid?>();
			this.Delete(pIDs2, null);
		}


		#endregion

		#region IQueryable<DALMERO.Entity.MS10_WeChart_Person> 成员

		/// <summary>
		/// Returns all live rows of the current school that match the given conditions, sorted by
		/// the given order. The result is an empty array when nothing matches.
		/// </summary>
		public DALMERO.Entity.MS10_WeChart_PersonInfo[] Query(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys) {
			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			// The base filter already has a WHERE clause, so the fragments SQLUtil appends are
			// joined after it.
			sql.AppendFormat("select * from [MS10_WeChart_Person] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
			// Appends the WHERE fragment and then the ORDER BY fragment, so the ORDER BY comes
			// last in the statement.
			sql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			sql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			List<DALMERO.Entity.MS10_WeChart_PersonInfo> tmpList = new List<DALMERO.Entity.MS10_WeChart_PersonInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString())) {
				while (reader.Read()) {
					DALMERO.Entity.MS10_WeChart_PersonInfo tmpEntity;
					Load(reader, out tmpEntity);
					tmpList.Add(tmpEntity);
				}
			}
			return tmpList.ToArray();
		}

		/// <summary>
		/// Runs two queries: one for the requested page and one count over the same filters.
		/// pCurrentPageIndex is zero-based. The page rows are read and the reader is closed before
		/// the count runs.
		/// </summary>
		public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS10_WeChart_PersonInfo> PagedQuery(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex) {
			System.Text.StringBuilder queryStr = new StringBuilder(), countStr = new StringBuilder(), orderStr = new StringBuilder();
			// The page query and the count query start with the same filter, and each condition
			// below is added to both, so RowCount matches the rows being paged.
			queryStr.AppendFormat("select * from [MS10_WeChart_Person]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
			countStr.AppendFormat("select count(1) from [MS10_WeChart_Person]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
			// Each condition's expression is added as " and ..." to both statements. A null array
			// adds nothing and leaves only the school and IsDelete filters.
			if (pWhereConditions != null) {
				foreach (IWhereCondition item in pWhereConditions) {
					queryStr.AppendFormat(" and {0}", item.GetExpression());
					countStr.AppendFormat(" and {0}", item.GetExpression());
				}
			}

			if (pOrderBys != null && pOrderBys.Length > 0) {
				foreach (OrderBy item in pOrderBys) {
					// Field names are bracket-quoted with any ']' doubled. For example, Asc on
					// "WeName" gives "[WeName] asc,", and the trailing comma is removed after the
					// loop.
					orderStr.AppendFormat("[{0}] {1},", (item.FieldName ?? string.Empty).Replace("]", "]]"), (item.Direction == OrderByDirections.Asc) ? "asc" : "desc");
				}
				orderStr.Remove(orderStr.Length-1, 1);
			} else {
				// With no ordering given, rows are numbered by TID descending, so paging still has
				// a defined order.
				orderStr.AppendFormat("[TID] desc");
			}
			// The replace is limited to the first 8 characters, which is exactly the leading
			// "select *". Only the opening select is rewritten into "select * from (select
			// row_number() over(order by ...) as ___rn,* from ...".
			queryStr.Replace("select *", "select * from (select row_number() over(order by " + orderStr + ") as ___rn,*", 0, 8);
			// Keeps rows numbered after pPageSize*index and up to pPageSize*(index+1). With size
			// 10 and index 2, that is ___rn >20 and <=30, so rows 21–30 are returned. The outer
			// select * also returns ___rn, which Load ignores because it reads columns by name.
			queryStr.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
			DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS10_WeChart_PersonInfo> reVal = new DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS10_WeChart_PersonInfo>();
			
			List<DALMERO.Entity.MS10_WeChart_PersonInfo> tmpList = new List<DALMERO.Entity.MS10_WeChart_PersonInfo>();
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(queryStr.ToString())) {
				while (reader.Read()) {
					DALMERO.Entity.MS10_WeChart_PersonInfo tmpEntity;
					Load(reader, out tmpEntity);
					tmpList.Add(tmpEntity);
				}
			}
			reVal.Entities = tmpList.ToArray();

			// The count uses the same conditions as the page query but runs as a separate
			// statement.
			int tmpCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(countStr.ToString()));
			reVal.RowCount = tmpCount;
			int remainder = 0;
			// Rounds the page count up. For 25 rows and size 10, DivRem gives 2 with remainder 5,
			// so PageCount becomes 3. A page size of zero makes Math.DivRem throw
			// DivideByZeroException.
			reVal.PageCount = Math.DivRem(tmpCount, pPageSize, out remainder);
			if (remainder > 0) {
				reVal.PageCount++;
			}
			return reVal;
		}

		/// <summary>
		/// Turns the non-null properties of the example entity into equality conditions and runs
		/// Query with them.
		/// </summary>
		public DALMERO.Entity.MS10_WeChart_PersonInfo[] QueryByEntity(DALMERO.Entity.MS10_WeChart_PersonInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys) {
			IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return this.Query(whereConditions, pOrderBys);
		}

		/// <summary>
		/// Paged form of QueryByEntity, with the same page-index and page-size rules as PagedQuery.
		/// </summary>
		public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS10_WeChart_PersonInfo> PagedQueryByEntity(DALMERO.Entity.MS10_WeChart_PersonInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex) {
			IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		/// <summary>
		/// Builds one EqualsCondition for each non-null property of the example entity, so an
		/// entity with every property null gives an empty array. SchoolID and IsDelete are never
		/// added, because the query methods already filter on them. A null pQueryEntity throws
		/// NullReferenceException at the first property access.
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(DALMERO.Entity.MS10_WeChart_PersonInfo pQueryEntity) {
			List<EqualsCondition> reVal = new List<EqualsCondition>();
			// For example, an entity with only OpenID and AccType set yields two conditions, for
			// OpenID and AccType, in the order of the checks below.
			if (pQueryEntity.TID !=null) {
				reVal.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID});
			}
			if (pQueryEntity.CreateDateTime != null) {
				reVal.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
			}
			if (pQueryEntity.CreatePersonID != null) {
				reVal.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
			}
			if (pQueryEntity.LastUpdateDateTime != null) {
				reVal.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
			}
			if (pQueryEntity.LastUpdatePersonID != null) {
				reVal.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
			}
			if (pQueryEntity.OpenID != null) {
				reVal.Add(new EqualsCondition() { FieldName = "OpenID", Value = pQueryEntity.OpenID});
			}
			if (pQueryEntity.WeName != null) {
				reVal.Add(new EqualsCondition() { FieldName = "WeName", Value = pQueryEntity.WeName});
			}
			if (pQueryEntity.WeImgUrl != null) {
				reVal.Add(new EqualsCondition() { FieldName = "WeImgUrl", Value = pQueryEntity.WeImgUrl});
			}
			if (pQueryEntity.UserName != null) {
				reVal.Add(new EqualsCondition() { FieldName = "UserName", Value = pQueryEntity.UserName});
			}
			if (pQueryEntity.Password != null) {
				reVal.Add(new EqualsCondition() { FieldName = "Password", Value = pQueryEntity.Password});
			}
			if (pQueryEntity.OrgPersonID != null) {
				reVal.Add(new EqualsCondition() { FieldName = "OrgPersonID", Value = pQueryEntity.OrgPersonID});
			}
			if (pQueryEntity.OrgPersonName != null) {
				reVal.Add(new EqualsCondition() { FieldName = "OrgPersonName", Value = pQueryEntity.OrgPersonName});
			}
			if (pQueryEntity.AccType != null) {
				reVal.Add(new EqualsCondition() { FieldName = "AccType", Value = pQueryEntity.AccType});
			}
			if (pQueryEntity.Remark != null) {
				reVal.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark});
			}
			if (pQueryEntity.MicCode != null) {
				reVal.Add(new EqualsCondition() { FieldName = "MicCode", Value = pQueryEntity.MicCode});
			}
			if (pQueryEntity.PhoneNo != null) {
				reVal.Add(new EqualsCondition() { FieldName = "PhoneNo", Value = pQueryEntity.PhoneNo});
			}
			return reVal.ToArray();
		}

		#endregion

		#region ILoadEntity<DALMERO.Entity.MS10_WeChart_Person> 成员

		/// <summary>
		/// Maps the current row of an already advanced reader into a new entity. Callers must call
		/// Read() first. Columns are looked up by name, so their order and any extra columns in the
		/// result do not matter.
		/// </summary>
		public static void Load(IDataReader pReader, out DALMERO.Entity.MS10_WeChart_PersonInfo pInstance) {
			// A fresh PersistenceHandle is attached and its Load() is called before any property
			// is filled in.
			pInstance = new DALMERO.Entity.MS10_WeChart_PersonInfo();
			((IEntity)pInstance).PersistenceHandle = new Infrastructure.Utility.Entity.PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();
			// A DBNull column leaves the property at its default. Each cast requires the stored
			// type to match, such as uniqueidentifier to Guid, datetime to DateTime and int to
			// int. A different column type throws InvalidCastException, and a missing column
			// throws when looked up by name.
			if (pReader["TID"] != DBNull.Value) {
				pInstance.TID = (Guid?)pReader["TID"];
			}
			if (pReader["SchoolID"] != DBNull.Value) {
				pInstance.SchoolID = (string)pReader["SchoolID"];
			}
			if (pReader["CreateDateTime"] != DBNull.Value) {
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			}
			if (pReader["CreatePersonID"] != DBNull.Value) {
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			}
			if (pReader["LastUpdateDateTime"] != DBNull.Value) {
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			}
			if (pReader["LastUpdatePersonID"] != DBNull.Value) {
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			}
			if (pReader["IsDelete"] != DBNull.Value) {
				pInstance.IsDelete = (int?)pReader["IsDelete"];
			}
			if (pReader["OpenID"] != DBNull.Value) {
				pInstance.OpenID = (string)pReader["OpenID"];
			}
			if (pReader["WeName"] != DBNull.Value) {
				pInstance.WeName = (string)pReader["WeName"];
			}
			if (pReader["WeImgUrl"] != DBNull.Value) {
				pInstance.WeImgUrl = (string)pReader["WeImgUrl"];
			}
			if (pReader["UserName"] != DBNull.Value) {
				pInstance.UserName = (string)pReader["UserName"];
			}
			if (pReader["Password"] != DBNull.Value) {
				pInstance.Password = (string)pReader["Password"];
			}
			if (pReader["OrgPersonID"] != DBNull.Value) {
				pInstance.OrgPersonID = (string)pReader["OrgPersonID"];
			}
			if (pReader["OrgPersonName"] != DBNull.Value) {
				pInstance.OrgPersonName = (string)pReader["OrgPersonName"];
			}
			if (pReader["AccType"] != DBNull.Value) {
				pInstance.AccType = (string)pReader["AccType"];
			}
			if (pReader["Remark"] != DBNull.Value) {
				pInstance.Remark = (string)pReader["Remark"];
			}
			if (pReader["MicCode"] != DBNull.Value) {
				pInstance.MicCode = (string)pReader["MicCode"];
			}
			if (pReader["PhoneNo"] != DBNull.Value) {
				pInstance.PhoneNo = (string)pReader["PhoneNo"];
			}
		}

		#endregion
	}
}
