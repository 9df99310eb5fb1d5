/*
 * Stores and reads banner rows of one table, always tied to the school of the current user. Every
 * write stamps the school and the audit columns from CurrentUserInfo, and every read filters on
 * that school and on IsDelete=0. The only exception is GetAll(true), which also returns deleted
 * rows. Deletes are logical: they set IsDelete=1 and never remove a row. All reads turn each row
 * into an entity through Load. Each write comes in a pair: the overload without a transaction
 * passes null to the one with a transaction, which then runs with or without it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DALMERO.Entity;
using DALMERO.Utility;
using System.Data.SqlClient;
using System.Data;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.App;
namespace DALMERO.DAL
{
	/// <summary>
	/// The interface members that take object keys are implemented explicitly and cast to Guid?
	/// before delegating. Every member casts CurrentUserInfo to BasicUserInfo, so any other user
	/// type throws InvalidCastException on first use.
	/// </summary>
	public class TS17_02_FrontPageBannerDAO:BaseWSDAO, ICRUDable<TS17_02_FrontPageBannerInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS17_02_FrontPageBannerInfo>
	{
		public TS17_02_FrontPageBannerDAO(WSUserInfo pUserInfo):base(pUserInfo)
		{
		}

		/// <summary>
		/// 将字符串中的单引号转义，以便安全地放入SQL字符串常量中。
		/// </summary>
		private static string EscapeSqlValue(string pValue)
		{
			// Doubling each quote keeps the value inside its quoted literal, for example O'Neil
			// becomes O''Neil. A null input stays null, and AppendFormat writes a null argument as
			// nothing.
			return pValue == null ? null : pValue.Replace("'", "''");
		}

		/// <summary>
		/// 创建新的TS17_02_FrontPageBanner对象记录。
		/// </summary>
		/// <param name="pEntity">要创建的TS17_02_FrontPageBannerInfo实体实例。</param>
		public void Create(TS17_02_FrontPageBannerInfo pEntity)
		{
			// Passing a null transaction makes the full overload run the insert on its own,
			// outside any transaction.
			Create(pEntity, null);
		}

		/// <summary>
		/// 在指定的数据库事务中执行，创建新的TS17_02_FrontPageBanner对象记录。
		/// </summary>
		/// <param name="pEntity">要创建的TS17_02_FrontPageBannerInfo实体实例。</param>
		/// <param name="pTran">指定的数据库事务对象，该操作将在该事务中执行。</param>
		public void Create(TS17_02_FrontPageBannerInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
				throw new ArgumentNullException("pEntity");
			// Whatever school or audit values the caller set are overwritten here, so the inserted
			// row always belongs to the current user's school and person.
			pEntity.SchoolID=((BasicUserInfo)CurrentUserInfo).SchoolID;
			// DateTime.Now is read twice, so CreateDateTime and LastUpdateDateTime can differ by a
			// few ticks.
			pEntity.CreateDateTime=System.DateTime.Now;
			pEntity.CreatePersonID=((BasicUserInfo)CurrentUserInfo).PersonID;
			pEntity.LastUpdateDateTime=System.DateTime.Now;
			pEntity.LastUpdatePersonID=((BasicUserInfo)CurrentUserInfo).PersonID;
			// New rows start as not deleted, so the reads in this class, which all filter
			// IsDelete=0, can see them at once.
			pEntity.IsDelete=0;

			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [TS17_02_FrontPageBanner](");
			// TID is taken from the entity as given and is not generated here, so the caller must
			// supply the key before calling Create.
			strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[WePageID],[BannerTitle],[BannerSubtitle],[BannerImgUrl],[IsLink],[LinkUrl],[SchoolCode],[MicCode])");
			strSql.Append(" values (");
			strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@WePageID,@BannerTitle,@BannerSubtitle,@BannerImgUrl,@IsLink,@LinkUrl,@SchoolCode,@MicCode);");

			// The position of each parameter in this array is the index used in the assignments
			// below, so adding a column means changing both lists in step.
			SqlParameter[] sqlParameters=new SqlParameter[]{
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@WePageID", SqlDbType.VarChar,50),
					new SqlParameter("@BannerTitle", SqlDbType.VarChar,500),
					new SqlParameter("@BannerSubtitle", SqlDbType.VarChar,500),
					new SqlParameter("@BannerImgUrl", SqlDbType.VarChar,150),
					new SqlParameter("@IsLink", SqlDbType.Int,4),
					new SqlParameter("@LinkUrl", SqlDbType.VarChar,500),
					new SqlParameter("@SchoolCode", SqlDbType.VarChar,50),
					new SqlParameter("@MicCode", SqlDbType.VarChar,50)};

			sqlParameters[0].Value=pEntity.TID;
			sqlParameters[1].Value=pEntity.SchoolID;
			sqlParameters[2].Value=pEntity.CreateDateTime;
			sqlParameters[3].Value=pEntity.CreatePersonID;
			sqlParameters[4].Value=pEntity.LastUpdateDateTime;
			sqlParameters[5].Value=pEntity.LastUpdatePersonID;
			sqlParameters[6].Value=pEntity.IsDelete;
			sqlParameters[7].Value=pEntity.WePageID;
			sqlParameters[8].Value=pEntity.BannerTitle;
			sqlParameters[9].Value=pEntity.BannerSubtitle;
			sqlParameters[10].Value=pEntity.BannerImgUrl;
			sqlParameters[11].Value=pEntity.IsLink;
			sqlParameters[12].Value=pEntity.LinkUrl;
			sqlParameters[13].Value=pEntity.SchoolCode;
			sqlParameters[14].Value=pEntity.MicCode;

			// A caller's transaction must be a SqlTransaction, because the cast on the next line
			// throws InvalidCastException for any other IDbTransaction.
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), sqlParameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), sqlParameters);
			}
		}
		/// <summary>
		/// 根据主键获取TS17_02_FrontPageBanner对象。
		/// </summary>
		/// <param name="pID">要获取的TS17_02_FrontPageBanner对象的主键属性值。</param>
		/// <returns>TS17_02_FrontPageBanner。</returns>
		public TS17_02_FrontPageBannerInfo GetByID(Nullable<Guid> pID)
		{
			// A null key returns null without querying the database, the same result as when no
			// row matches.
			if (!pID.HasValue)
			{
				return null;
			}
			// A Guid prints as hex digits and hyphens only, so it can go straight between quotes
			// without escaping.
			string strTID=pID.ToString();
			StringBuilder strSql=new StringBuilder();
			// Only a live row of the current school is returned, so a deleted row or another
			// school's row gives null even when the TID exists.
			strSql.AppendFormat("select * from [TS17_02_FrontPageBanner] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",strTID,EscapeSqlValue(((BasicUserInfo)CurrentUserInfo).SchoolID));
			TS17_02_FrontPageBannerInfo ts17_02_FrontPageBanner=null;
			using(SqlDataReader reader=SQLHelper.ExecuteReader(strSql.ToString()))
			{
				// At most the first row is read. TID is the only key filter, so a second matching
				// row would be ignored.
				if (reader.Read())
				{
					Load(reader, out ts17_02_FrontPageBanner);
				}
			}
			return ts17_02_FrontPageBanner;
		}

		TS17_02_FrontPageBannerInfo ICRUDable<TS17_02_FrontPageBannerInfo>.GetByID(object pID)
		{
			// Unboxing turns a boxed Guid or null into Guid?. Any other key type, such as a
			// string, throws InvalidCastException.
			Nullable<Guid> id1=(Nullable<Guid>)pID;
			return GetByID(id1);
		}
		/// <summary>
		/// 获取TS17_02_FrontPageBanner集合。
		/// </summary>
		/// <param name="pIncludeDeleted">是否包含标识为已经删除的对象。</param>
		/// <returns>TS17_02_FrontPageBanner集合。</returns>
		public TS17_02_FrontPageBannerInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder strSql=new StringBuilder();
			// With pIncludeDeleted true, the 1=1 placeholder lets the school condition join with
			// "and" in both branches, and rows with IsDelete=1 come back too.
			if (pIncludeDeleted)
			{
				strSql.AppendFormat("select * from [TS17_02_FrontPageBanner] where 1=1 " + " and SchoolID='{0}'",EscapeSqlValue(((BasicUserInfo)CurrentUserInfo).SchoolID));
			}
			else
			{
				strSql.AppendFormat("select * from [TS17_02_FrontPageBanner] where IsDelete=0 " + " and SchoolID='{0}'",EscapeSqlValue(((BasicUserInfo)CurrentUserInfo).SchoolID));
			}
			List<TS17_02_FrontPageBannerInfo> lst=new List<TS17_02_FrontPageBannerInfo>();
			using(SqlDataReader reader=SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (reader.Read())
				{
					TS17_02_FrontPageBannerInfo ts17_02_FrontPageBanner;
					Load(reader, out ts17_02_FrontPageBanner);
					lst.Add(ts17_02_FrontPageBanner);
				}
			}
			// No match gives an empty array, never null.
			return lst.ToArray();
		}

		/// <summary>
		/// 获取TS17_02_FrontPageBanner集合。
		/// </summary>
		/// <returns>TS17_02_FrontPageBanner集合。</returns>
		public TS17_02_FrontPageBannerInfo[] GetAll()
		{
			return GetAll(false);
		}

		/// <summary>
		/// 在指定的数据库事务中执行，更新TS17_02_FrontPageBanner对象记录的全部字段，所有字段的值覆盖原有值。
		/// </summary>
		/// <param name="pEntity">要更新的TS17_02_FrontPageBanner实体实例。</param>
		/// <param name="pTran">指定的数据库事务对象，该操作将在该事务中执行。</param>
		public void Update(TS17_02_FrontPageBannerInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
				throw new ArgumentNullException("pEntity");
			// Only LastUpdateDateTime and LastUpdatePersonID are restamped. CreateDateTime,
			// CreatePersonID and IsDelete are not in the SET list, so they keep their values from
			// the insert.
			pEntity.SchoolID=((BasicUserInfo)CurrentUserInfo).SchoolID;
			pEntity.LastUpdateDateTime=System.DateTime.Now;
			pEntity.LastUpdatePersonID=((BasicUserInfo)CurrentUserInfo).PersonID;

			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [TS17_02_FrontPageBanner] set ");
			// All ten columns are written even when the entity holds null, so a null property
			// clears the stored value. UpdateNotNull skips null properties instead.
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[WePageID]=@WePageID,[BannerTitle]=@BannerTitle,[BannerSubtitle]=@BannerSubtitle,[BannerImgUrl]=@BannerImgUrl,[IsLink]=@IsLink,[LinkUrl]=@LinkUrl,[SchoolCode]=@SchoolCode,[MicCode]=@MicCode");
			// Matching on SchoolID as well as TID means a TID from another school updates no row.
			// This method does not check how many rows were affected.
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");


			SqlParameter[] sqlParameters=new SqlParameter[]{
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@WePageID", SqlDbType.VarChar,50),
					new SqlParameter("@BannerTitle", SqlDbType.VarChar,500),
					new SqlParameter("@BannerSubtitle", SqlDbType.VarChar,500),
					new SqlParameter("@BannerImgUrl", SqlDbType.VarChar,150),
					new SqlParameter("@IsLink", SqlDbType.Int,4),
					new SqlParameter("@LinkUrl", SqlDbType.VarChar,500),
					new SqlParameter("@SchoolCode", SqlDbType.VarChar,50),
					new SqlParameter("@MicCode", SqlDbType.VarChar,50),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};

			sqlParameters[0].Value=pEntity.LastUpdateDateTime;
			sqlParameters[1].Value=pEntity.LastUpdatePersonID;
			sqlParameters[2].Value=pEntity.WePageID;
			sqlParameters[3].Value=pEntity.BannerTitle;
			sqlParameters[4].Value=pEntity.BannerSubtitle;
			sqlParameters[5].Value=pEntity.BannerImgUrl;
			sqlParameters[6].Value=pEntity.IsLink;
			sqlParameters[7].Value=pEntity.LinkUrl;
			sqlParameters[8].Value=pEntity.SchoolCode;
			sqlParameters[9].Value=pEntity.MicCode;
			sqlParameters[10].Value=pEntity.TID;
			// A C# null parameter value would leave the parameter unsent, and SqlClient reports a
			// missing parameter. DBNull sends an explicit NULL instead.
			sqlParameters[11].Value=(object)((BasicUserInfo)CurrentUserInfo).SchoolID ?? DBNull.Value;

			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), sqlParameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), sqlParameters);
			}
		}

		/// <summary>
		/// 更新TS17_02_FrontPageBanner对象记录的全部字段，所有字段的值覆盖原有值。
		/// </summary>
		/// <param name="pEntity">要更新的TS17_02_FrontPageBanner实体实例。</param>
		public void Update(TS17_02_FrontPageBannerInfo pEntity)
		{
			Update(pEntity, null);
		}

		/// <summary>
		/// 在指定的数据库事务中执行，更新TS17_02_FrontPageBanner对象记录的全部非空的字段，所有字段的值覆盖原有值。
		/// </summary>
		/// <param name="pEntity">要更新的TS17_02_FrontPageBanner实体实例。</param>
		/// <param name="pTran">指定的数据库事务对象，该操作将在该事务中执行。</param>
		public void UpdateNotNull(TS17_02_FrontPageBannerInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
				throw new ArgumentNullException("pEntity");
			// The entity is stamped the same way as in Update, so after the call the caller's
			// object holds the new update time and person.
			pEntity.SchoolID=((BasicUserInfo)CurrentUserInfo).SchoolID;
			pEntity.LastUpdateDateTime=System.DateTime.Now;
			pEntity.LastUpdatePersonID=((BasicUserInfo)CurrentUserInfo).PersonID;

			bool hasColumn=false;
			List<SqlParameter> sqlParameters=new List<SqlParameter>();

			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [TS17_02_FrontPageBanner] set ");
			// Each non-null property adds one "[Column]=@Column," fragment and its parameter, so
			// the SET list and the parameter list grow together in the same order.
			if (pEntity.LastUpdateDateTime != null)
			{
				strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter LastUpdateDateTime=new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
				LastUpdateDateTime.Value=pEntity.LastUpdateDateTime;
				sqlParameters.Add(LastUpdateDateTime);
				hasColumn=true;
			}
			if (pEntity.LastUpdatePersonID != null)
			{
				strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter LastUpdatePersonID=new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				LastUpdatePersonID.Value=pEntity.LastUpdatePersonID;
				sqlParameters.Add(LastUpdatePersonID);
				hasColumn=true;
			}
			if (pEntity.WePageID != null)
			{
				strSql.Append("[WePageID]=@WePageID,");
				SqlParameter WePageID=new SqlParameter("@WePageID", SqlDbType.VarChar,50);
				WePageID.Value=pEntity.WePageID;
				sqlParameters.Add(WePageID);
				hasColumn=true;
			}
			if (pEntity.BannerTitle != null)
			{
				strSql.Append("[BannerTitle]=@BannerTitle,");
				SqlParameter BannerTitle=new SqlParameter("@BannerTitle", SqlDbType.VarChar,500);
				BannerTitle.Value=pEntity.BannerTitle;
				sqlParameters.Add(BannerTitle);
				hasColumn=true;
			}
			if (pEntity.BannerSubtitle != null)
			{
				strSql.Append("[BannerSubtitle]=@BannerSubtitle,");
				SqlParameter BannerSubtitle=new SqlParameter("@BannerSubtitle", SqlDbType.VarChar,500);
				BannerSubtitle.Value=pEntity.BannerSubtitle;
				sqlParameters.Add(BannerSubtitle);
				hasColumn=true;
			}
			if (pEntity.BannerImgUrl != null)
			{
				strSql.Append("[BannerImgUrl]=@BannerImgUrl,");
				SqlParameter BannerImgUrl=new SqlParameter("@BannerImgUrl", SqlDbType.VarChar,150);
				BannerImgUrl.Value=pEntity.BannerImgUrl;
				sqlParameters.Add(BannerImgUrl);
				hasColumn=true;
			}
			if (pEntity.IsLink != null)
			{
				strSql.Append("[IsLink]=@IsLink,");
				SqlParameter IsLink=new SqlParameter("@IsLink", SqlDbType.Int,4);
				IsLink.Value=pEntity.IsLink;
				sqlParameters.Add(IsLink);
				hasColumn=true;
			}
			if (pEntity.LinkUrl != null)
			{
				strSql.Append("[LinkUrl]=@LinkUrl,");
				SqlParameter LinkUrl=new SqlParameter("@LinkUrl", SqlDbType.VarChar,500);
				LinkUrl.Value=pEntity.LinkUrl;
				sqlParameters.Add(LinkUrl);
				hasColumn=true;
			}
			if (pEntity.SchoolCode != null)
			{
				strSql.Append("[SchoolCode]=@SchoolCode,");
				SqlParameter SchoolCode=new SqlParameter("@SchoolCode", SqlDbType.VarChar,50);
				SchoolCode.Value=pEntity.SchoolCode;
				sqlParameters.Add(SchoolCode);
				hasColumn=true;
			}
			if (pEntity.MicCode != null)
			{
				strSql.Append("[MicCode]=@MicCode,");
				SqlParameter MicCode=new SqlParameter("@MicCode", SqlDbType.VarChar,50);
				MicCode.Value=pEntity.MicCode;
				sqlParameters.Add(MicCode);
				hasColumn=true;
			}

			if (!hasColumn)
			{
				return;
			}
			// Every fragment ends with a comma, so the last one is removed before WHERE is added.
			// For example "[BannerTitle]=@BannerTitle," becomes "[BannerTitle]=@BannerTitle".
			strSql.Remove(strSql.Length - 1, 1);
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter TID=new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			TID.Value=pEntity.TID;
			sqlParameters.Add(TID);
			SqlParameter SchoolID=new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
			// TID and SchoolID are added only after the SET columns, so they stay out of the
			// optional list and are always sent.
			SchoolID.Value=(object)((BasicUserInfo)CurrentUserInfo).SchoolID ?? DBNull.Value;
			sqlParameters.Add(SchoolID);
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), sqlParameters.ToArray());
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), sqlParameters.ToArray());
			}
		}

		/// <summary>
		/// 更新TS17_02_FrontPageBanner对象记录的全部非空的字段，所有字段的值覆盖原有值。
		/// </summary>
		/// <param name="pEntity">要更新的TS17_02_FrontPageBanner实体实例。</param>
		public void UpdateNotNull(TS17_02_FrontPageBannerInfo pEntity)
		{
			UpdateNotNull(pEntity, null);
		}

		/// <summary>
		/// 逻辑删除指定的TS17_02_FrontPageBanner对象（标记为已删除）。
		/// </summary>
		/// <param name="pEntity">要删除的TS17_02_FrontPageBanner实体实例。</param>
		public void Delete(TS17_02_FrontPageBannerInfo pEntity)
		{
			Delete(pEntity, null);
		}

		/// <summary>
		/// 在指定的数据库事务中执行，逻辑删除指定的TS17_02_FrontPageBanner对象（标记为已删除）。
		/// </summary>
		/// <param name="pEntity">要删除的TS17_02_FrontPageBanner实体实例。</param>
		/// <param name="pTran">指定的数据库事务对象，该操作将在该事务中执行。</param>
		public void Delete(TS17_02_FrontPageBannerInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
				throw new ArgumentNullException("pEntity");
			// This entity overload rejects a missing key with ArgumentException. The Guid?
			// overload it calls instead returns silently on null.
			if (!pEntity.TID.HasValue)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			Delete(pEntity.TID, pTran);
		}

		/// <summary>
		/// 在指定的数据库事务中执行，逻辑删除指定主键的对象（标记为已删除）。
		/// </summary>
		/// <param name="pID">要删除的TS17_02_FrontPageBanner实体实例的主键属性值。</param>
		/// <param name="pTran">指定的数据库事务对象，该操作将在该事务中执行。</param>
		public void Delete(Nullable<Guid> pID, IDbTransaction pTran)
		{
			// A null key does nothing and raises no error, so a call through the interface with a
			// null key is a no-op.
			if (!pID.HasValue)
			{
				return;
			}
			StringBuilder strSql=new StringBuilder();
			// The database clock (getdate()) sets the update time, not DateTime.Now on this
			// machine as the other writes do, so the two sources can differ.
			strSql.AppendFormat("update [TS17_02_FrontPageBanner] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] sqlParameters=new SqlParameter[]{
				new SqlParameter(){ParameterName = "@LastUpdatePersonID",SqlDbType = SqlDbType.NVarChar,Size = 50,Value =((BasicUserInfo)CurrentUserInfo).PersonID},
				new SqlParameter(){ParameterName = "@SchoolID",SqlDbType = SqlDbType.VarChar,Size = 50,Value =((BasicUserInfo)CurrentUserInfo).SchoolID},
				new SqlParameter(){ParameterName = "@TID",SqlDbType = SqlDbType.UniqueIdentifier,Size = 16,Value =pID}};
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), sqlParameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), sqlParameters);
			}
		}

		void ICRUDable<TS17_02_FrontPageBannerInfo>.Delete(object pID, IDbTransaction pTran)
		{
			// This uses the same unboxing rule as the interface GetByID: Guid or null is accepted,
			// and any other type throws InvalidCastException.
			Nullable<Guid> id1=(Nullable<Guid>)pID;
			Delete(id1, pTran);
		}

		/// <summary>
		/// 在指定的数据库事务中执行，批量逻辑删除指定的TS17_02_FrontPageBanner对象集合（标记为已删除）。
		/// </summary>
		/// <param name="pEntities">要删除的TS17_02_FrontPageBanner实体实例集合。</param>
		/// <param name="pTran">指定的数据库事务对象，该操作将在该事务中执行。</param>
		public void Delete(TS17_02_FrontPageBannerInfo[] pEntities, IDbTransaction pTran)
		{
			// A null array throws NullReferenceException on Length. An empty array builds no keys,
			// and the key-array overload then returns without a query.
			Nullable<Guid>[] pIDs=new Nullable<Guid>[pEntities.Length];
			for(int i=0;i < pEntities.Length;i++)
			{
				// A null element stops the whole batch before any SQL runs. An entity whose TID is
				// null is still passed on as a null key.
				if (pEntities[i] == null)
					throw new ArgumentNullException("pEntity");
				pIDs[i]=pEntities[i].TID;
			}
			Delete(pIDs, pTran);
		}

		/// <summary>
		/// 批量逻辑删除指定的TS17_02_FrontPageBanner对象集合（标记为已删除）。
		/// </summary>
		/// <param name="pEntities">要删除的TS17_02_FrontPageBanner实体实例集合。</param>
		public void Delete(TS17_02_FrontPageBannerInfo[] pEntities)
		{
			Delete(pEntities, null);
		}

		/// <summary>
		/// 批量逻辑删除指定主键的TS17_02_FrontPageBanner对象（标记为已删除）。
		/// </summary>
		/// <param name="pIDs">要删除的TS17_02_FrontPageBanner实体实例的主键属性值集合。</param>
		public void Delete(Nullable<Guid>[] pIDs)
		{
			Delete(pIDs,null);
		}

		/// <summary>
		/// 在指定的数据库事务中执行，批量逻辑删除指定主键的TS17_02_FrontPageBanner对象（标记为已删除）。
		/// </summary>
		/// <param name="pIDs">要删除的TS17_02_FrontPageBanner实体实例的主键属性值集合。</param>
		/// <param name="pTran">指定的数据库事务对象，该操作将在该事务中执行。</param>
		public void Delete(Nullable<Guid>[] pIDs, IDbTransaction pTran)
		{
			// Without this check, an empty list would leave the IN list empty, and Substring would
			// be called with length -1.
			if (pIDs == null || pIDs.Length == 0)
			{
				return;
			}
			StringBuilder TIDstrBuilder=new StringBuilder();
			foreach(Nullable<Guid> pID in pIDs)
			{
				// Each key is quoted and followed by a comma. Two keys build 'a','b', and the
				// Substring below drops the last comma to give 'a','b'.
				TIDstrBuilder.AppendFormat("'{0}',",pID.ToString());
			}
			StringBuilder strSql=new StringBuilder();
			// The keys are written into the text as literals, while the person and the school go
			// in as parameters. Only rows of the current school are marked deleted, even when a
			// listed TID belongs to another school.
			strSql.Append("update [TS17_02_FrontPageBanner] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + TIDstrBuilder.ToString().Substring(0, TIDstrBuilder.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
			SqlParameter[] sqlParameters=new SqlParameter[]{
				new SqlParameter(){ParameterName = "@LastUpdatePersonID",SqlDbType = SqlDbType.NVarChar,Size = 50,Value =((BasicUserInfo)CurrentUserInfo).PersonID},
				new SqlParameter(){ParameterName = "@SchoolID",SqlDbType = SqlDbType.VarChar,Size = 50,Value =((BasicUserInfo)CurrentUserInfo).SchoolID}};
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),sqlParameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(),sqlParameters);
			}
		}
		void ICRUDable<TS17_02_FrontPageBannerInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
			// Enumerable.Cast unboxes each element to Guid?, so one element of another type throws
			// InvalidCastException before any delete runs.
			Nullable<Guid>[] ids1=pIDs.Cast<Nullable<Guid>>().ToArray();
			Delete(ids1, pTran);
		}

		void ICRUDable<TS17_02_FrontPageBannerInfo>.Delete(object[] pIDs)
		{
			Nullable<Guid>[] ids1=pIDs.Cast<Nullable<Guid>>().ToArray();
			Delete(ids1, null);
		}

		/// <summary>
		/// 根据指定的查询条件和排序表达式执行查询。
		/// </summary>
		/// <param name="pWhereConditions">指定的查询条件，以“与”的逻辑进行组合。</param>
		/// <param name="pOrderBys">指定的排序表达式，该排序表达式对象包含字段名和排序的升序降序方向。</param>
		/// <returns>满足条件的TS17_02_FrontPageBannerInfo实体实例集合</returns>
		public TS17_02_FrontPageBannerInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			StringBuilder strSql=new StringBuilder();
			// The school and deleted filters come first. The generated condition and order text is
			// appended directly after the trailing space of this fixed clause.
			strSql.AppendFormat("select * from [TS17_02_FrontPageBanner] where [IsDelete]=0 and [SchoolID]='{0}' ",EscapeSqlValue(((BasicUserInfo)CurrentUserInfo).SchoolID));
			// The fixed filters are already written here, so the conditions from
			// GetWhereConditionByEntity need no school or IsDelete test of their own.
			strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

			List<TS17_02_FrontPageBannerInfo> lst=new List<TS17_02_FrontPageBannerInfo>();
			using(SqlDataReader reader=SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (reader.Read())
				{
					TS17_02_FrontPageBannerInfo ts17_02_FrontPageBanner;
					Load(reader, out ts17_02_FrontPageBanner);
					lst.Add(ts17_02_FrontPageBanner);
				}
			}
			return lst.ToArray();
		}

		/// <summary>
		/// 根据指定的查询条件和排序表达式执行查询，返回所指定的当前页码的数据。
		/// </summary>
		/// <param name="pWhereConditions">指定的查询条件，以“与”的逻辑进行组合。</param>
		/// <param name="pOrderBys">指定的排序表达式，该排序表达式对象包含字段名和排序的升序降序方向。</param>
		/// <param name="pPageSize">分页大小，查询结果将根据该参数计算总页数。</param>
		/// <param name="pCurrentPageIndex">指定的获取的页码值</param>
		/// <returns>封装进行分页存储查询后的结果，请参考PagedQueryResult。</returns>
		public PagedQueryResult<TS17_02_FrontPageBannerInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			StringBuilder strSql=new StringBuilder();
			StringBuilder strCountSql=new StringBuilder();
			StringBuilder sbOrder=new StringBuilder();
			// The ##ORDERBY## placeholder is replaced once the order list is known. row_number
			// numbers the filtered rows in that order, and the outer query then keeps one page of
			// them.
			strSql.AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [TS17_02_FrontPageBanner] " + " where [IsDelete]=0 and [SchoolID]='{0}' " + " ",EscapeSqlValue(((BasicUserInfo)CurrentUserInfo).SchoolID));
			strCountSql.AppendFormat("select count(1) from [TS17_02_FrontPageBanner] " + " where [IsDelete]=0 and [SchoolID]='{0}' " + " ",EscapeSqlValue(((BasicUserInfo)CurrentUserInfo).SchoolID));
			// Each condition's expression is added to both the data query and the count query, so
			// RowCount counts exactly the rows that the pages are cut from.
			if (pWhereConditions != null)
			{
				foreach(IWhereCondition wc in pWhereConditions)
				{
					strSql.AppendFormat(" and {0}",wc.GetExpression());
					strCountSql.AppendFormat(" and {0}",wc.GetExpression());
				}
			}
			// Field names are wrapped in brackets and joined with commas, then the last comma is
			// removed. For example, Title ascending and TID descending give "[Title] asc,[TID]
			// desc".
			if (pOrderBys != null && pOrderBys.Length > 0)
			{
				foreach(OrderBy wc in pOrderBys)
				{
					sbOrder.AppendFormat("[{0}] {1},",wc.FieldName,wc.Direction == OrderByDirections.Asc ? "asc" : "desc");
				}
				sbOrder.Remove(sbOrder.Length - 1, 1);
			}
			else
			{
				// Without a sort order, pages follow TID descending, so row numbers, and with them
				// page contents, stay the same between calls.
				sbOrder.AppendFormat("[TID] desc");
			}
			// The order is only known here, but it has to sit inside the row_number call near the
			// start of the query, which is why a placeholder is used instead of appending.
			strSql.Replace("##ORDERBY##", sbOrder.ToString());
			// Page indexes start at zero. With a page size of 10 and index 2, the bounds are ___rn
			// > 20 and ___rn <= 30, which selects rows 21 to 30.
			strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}",pPageSize * pCurrentPageIndex,pPageSize * (pCurrentPageIndex + 1));
			PagedQueryResult<TS17_02_FrontPageBannerInfo> result=new PagedQueryResult<TS17_02_FrontPageBannerInfo>();
			List<TS17_02_FrontPageBannerInfo> lst=new List<TS17_02_FrontPageBannerInfo>();
			using(SqlDataReader reader=SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (reader.Read())
				{
					TS17_02_FrontPageBannerInfo ts17_02_FrontPageBanner;
					Load(reader, out ts17_02_FrontPageBanner);
					lst.Add(ts17_02_FrontPageBanner);
				}
			}
			result.Entities=lst.ToArray();
			// The count query runs only after the reader above is disposed, so the two commands
			// never read at the same time.
			int rowCount=Convert.ToInt32(SQLHelper.ExecuteScalar(strCountSql.ToString()));
			result.RowCount=rowCount;
			int remainder=0;
			// The page count is rounded up. For example, 25 rows at 10 per page give 2 with
			// remainder 5, so PageCount becomes 3. A page size of 0 throws DivideByZeroException
			// here, after the data query has already run.
			result.PageCount=Math.DivRem(rowCount, pPageSize, out remainder);
			if (remainder > 0)
			{
				result.PageCount++;
			}
			return result;
		}

		public TS17_02_FrontPageBannerInfo[] QueryByEntity(TS17_02_FrontPageBannerInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			// The entity works as an example object: each property that is not null becomes one
			// equality condition, and the conditions are joined with AND.
			IWhereCondition[] whereConditions=GetWhereConditionByEntity(pQueryEntity);
			return Query(whereConditions, pOrderBys);
		}

		public PagedQueryResult<TS17_02_FrontPageBannerInfo> PagedQueryByEntity(TS17_02_FrontPageBannerInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			IWhereCondition[] whereConditions=GetWhereConditionByEntity(pQueryEntity);
			return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		/// <summary>
		/// A null query entity throws NullReferenceException on the first property access. SchoolID
		/// and IsDelete are never turned into conditions, because Query and PagedQuery already fix
		/// them.
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(TS17_02_FrontPageBannerInfo pQueryEntity)
		{
			List<EqualsCondition> lstWhereCondition=new List<EqualsCondition>();
			// An entity with every property null gives an empty array, so the query returns all
			// live rows of the school.
			if (pQueryEntity.TID != null)
			{
				lstWhereCondition.Add(new EqualsCondition(){FieldName="TID",Value = pQueryEntity.TID});
			}
			if (pQueryEntity.CreateDateTime != null)
			{
				lstWhereCondition.Add(new EqualsCondition(){FieldName="CreateDateTime",Value = pQueryEntity.CreateDateTime});
			}
			if (pQueryEntity.CreatePersonID != null)
			{
				lstWhereCondition.Add(new EqualsCondition(){FieldName="CreatePersonID",Value = pQueryEntity.CreatePersonID});
			}
			if (pQueryEntity.LastUpdateDateTime != null)
			{
				lstWhereCondition.Add(new EqualsCondition(){FieldName="LastUpdateDateTime",Value = pQueryEntity.LastUpdateDateTime});
			}
			if (pQueryEntity.LastUpdatePersonID != null)
			{
				lstWhereCondition.Add(new EqualsCondition(){FieldName="LastUpdatePersonID",Value = pQueryEntity.LastUpdatePersonID});
			}
			if (pQueryEntity.WePageID != null)
			{
				lstWhereCondition.Add(new EqualsCondition(){FieldName="WePageID",Value = pQueryEntity.WePageID});
			}
			if (pQueryEntity.BannerTitle != null)
			{
				lstWhereCondition.Add(new EqualsCondition(){FieldName="BannerTitle",Value = pQueryEntity.BannerTitle});
			}
			if (pQueryEntity.BannerSubtitle != null)
			{
				lstWhereCondition.Add(new EqualsCondition(){FieldName="BannerSubtitle",Value = pQueryEntity.BannerSubtitle});
			}
			if (pQueryEntity.BannerImgUrl != null)
			{
				lstWhereCondition.Add(new EqualsCondition(){FieldName="BannerImgUrl",Value = pQueryEntity.BannerImgUrl});
			}
			if (pQueryEntity.IsLink != null)
			{
				lstWhereCondition.Add(new EqualsCondition(){FieldName="IsLink",Value = pQueryEntity.IsLink});
			}
			if (pQueryEntity.LinkUrl != null)
			{
				lstWhereCondition.Add(new EqualsCondition(){FieldName="LinkUrl",Value = pQueryEntity.LinkUrl});
			}
			if (pQueryEntity.SchoolCode != null)
			{
				lstWhereCondition.Add(new EqualsCondition(){FieldName="SchoolCode",Value = pQueryEntity.SchoolCode});
			}
			if (pQueryEntity.MicCode != null)
			{
				lstWhereCondition.Add(new EqualsCondition(){FieldName="MicCode",Value = pQueryEntity.MicCode});
			}
			return lstWhereCondition.ToArray();
		}

		/// <summary>
		/// 将DataReader对象所代表的数据转换为TS17_02_FrontPageBannerInfo对象
		/// </summary>
		/// <param name="pReader">TS17_02_FrontPageBannerInfo对象数据来源的DataReader</param>
		/// <param name="pInstance">新创建并填充好数据的TS17_02_FrontPageBannerInfo对象。</param>
		public static void Load(IDataReader pReader, out TS17_02_FrontPageBannerInfo pInstance)
		{
			// A new instance is created for each row, so every entity that the readers return is a
			// separate object.
			pInstance = new TS17_02_FrontPageBannerInfo();
			((IEntity)pInstance).PersistenceHandle=new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();
			// Indexing by column name needs every column in the reader. The select * queries in
			// this class provide them. A column holding DBNull is skipped, which leaves its
			// property at the default null.
			if (pReader["TID"] != DBNull.Value)
			{
				pInstance.TID = (Guid?)pReader["TID"];
			}
			if (pReader["SchoolID"] != DBNull.Value)
			{
				pInstance.SchoolID = (string)pReader["SchoolID"];
			}
			if (pReader["CreateDateTime"] != DBNull.Value)
			{
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			}
			if (pReader["CreatePersonID"] != DBNull.Value)
			{
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			}
			if (pReader["LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			}
			if (pReader["LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			}
			if (pReader["IsDelete"] != DBNull.Value)
			{
				// Unboxing to int? works only when the column holds an int value. Another numeric
				// type, such as smallint, makes this cast throw InvalidCastException.
				pInstance.IsDelete = (int?)pReader["IsDelete"];
			}
			if (pReader["WePageID"] != DBNull.Value)
			{
				pInstance.WePageID = (string)pReader["WePageID"];
			}
			if (pReader["BannerTitle"] != DBNull.Value)
			{
				pInstance.BannerTitle = (string)pReader["BannerTitle"];
			}
			if (pReader["BannerSubtitle"] != DBNull.Value)
			{
				pInstance.BannerSubtitle = (string)pReader["BannerSubtitle"];
			}
			if (pReader["BannerImgUrl"] != DBNull.Value)
			{
				pInstance.BannerImgUrl = (string)pReader["BannerImgUrl"];
			}
			if (pReader["IsLink"] != DBNull.Value)
			{
				pInstance.IsLink = (int?)pReader["IsLink"];
			}
			if (pReader["LinkUrl"] != DBNull.Value)
			{
				pInstance.LinkUrl = (string)pReader["LinkUrl"];
			}
			if (pReader["SchoolCode"] != DBNull.Value)
			{
				pInstance.SchoolCode = (string)pReader["SchoolCode"];
			}
			if (pReader["MicCode"] != DBNull.Value)
			{
				pInstance.MicCode = (string)pReader["MicCode"];
			}
		}
	}
}
