/*
 * Reads and writes rows of the TS11_01_PersonScore table for the current user's school, and maps
 * each row to a TS11_01_PersonScoreInfo. Every insert, update, delete and read carries
 * CurrentUserInfo.SchoolID, either as an inserted value or in the where clause, so each school
 * sees and changes only its own rows. Deletion is soft: rows get IsDelete=1, and every read except
 * GetAll(true) skips such rows. Each read turns its result rows into entities through the static
 * Load method. Overloads without a transaction parameter pass null, and the write then runs on its
 * own through SQLHelper instead of inside the caller's SqlTransaction.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Data.SqlClient;
using System.Data;

using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;

using DALMERO.Entity;
using DALMERO.Utility;
using System.Linq;
using DALMERO.DAL.Base;


namespace DALMERO.DAL
{
	/// <summary>
	/// Data access object for person scores: it serves both the ICRUDable interface and the
	/// IQueryable interface. Some interface members are explicit and take object keys; they cast
	/// the keys to Guid? and forward to the typed overloads.
	/// </summary>
	public class TS11_01_PersonScoreDAO :BaseWSDAO, ICRUDable<TS11_01_PersonScoreInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS11_01_PersonScoreInfo>
	{
            /// <summary>
            /// The user info passed here goes to the base class; CurrentUserInfo, which every
            /// method reads for SchoolID and PersonID, is not declared in this class.
            /// </summary>
            public TS11_01_PersonScoreDAO(WSUserInfo pUserInfo):base(pUserInfo)
            {
            }

		#region ICRUDable 成员

		/// <summary>
		/// 创建一个实体对象到数据库中。
		/// </summary>
		/// <param name="pEntity">需要创建的实体对象。</param>
		public void Create(TS11_01_PersonScoreInfo pEntity)
		{
			// A null transaction makes the insert run on its own rather than inside a caller's
			// transaction.
			Create(pEntity, null);
		}

              /// <summary >
              ///创建人员成绩
              /// </summary >
              /// <param name="pEntity ">人员成绩对象</param >
              /// <param name="pTran ">数据库事务</param >
		public void Create(TS11_01_PersonScoreInfo pEntity, IDbTransaction pTran)
		{
			// The entity is changed in place below, so a null entity is rejected before any field
			// is touched.
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}

			// Whatever SchoolID, audit fields and IsDelete the caller set are overwritten, so a
			// new row always belongs to the current user's school and starts as not deleted.
			pEntity.SchoolID=CurrentUserInfo.SchoolID ;
            // The timestamps use the application server's clock, while the soft deletes further
            // down use the database's getdate(), so the two can differ when the clocks disagree.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;

			// TID is taken from the entity as given; nothing in this method assigns one, so the
			// caller must set the key before inserting.
			StringBuilder mStrSql = new StringBuilder();
            mStrSql.Append("insert into [TS11_01_PersonScore](");
            mStrSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ClassID],[ScoreID],[PersonID],[score],[ModuleType],[ModuleID])");
            mStrSql.Append(" values (");
            mStrSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ClassID,@ScoreID,@PersonID,@score,@ModuleType,@ModuleID);");

			// The parameter order must match the index assignments below: index 0 is @TID and
			// index 12 is @ModuleID, so adding a column means inserting at the same position in
			// both lists.
			SqlParameter[] mParameters ={
					new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete",SqlDbType.Int,4),
					new SqlParameter("@ClassID",SqlDbType.VarChar,50),
					new SqlParameter("@ScoreID",SqlDbType.VarChar,50),
					new SqlParameter("@PersonID",SqlDbType.VarChar,50),
					new SqlParameter("@score",SqlDbType.Int,4),
					new SqlParameter("@ModuleType",SqlDbType.VarChar,50),
					new SqlParameter("@ModuleID",SqlDbType.VarChar,50)			};
            mParameters[0].Value = pEntity.TID;
            mParameters[1].Value = pEntity.SchoolID;
            mParameters[2].Value = pEntity.CreateDateTime;
            mParameters[3].Value = pEntity.CreatePersonID;
            mParameters[4].Value = pEntity.LastUpdateDateTime;
            mParameters[5].Value = pEntity.LastUpdatePersonID;
            mParameters[6].Value = pEntity.IsDelete;
            mParameters[7].Value = pEntity.ClassID;
            mParameters[8].Value = pEntity.ScoreID;
            mParameters[9].Value = pEntity.PersonID;
            mParameters[10].Value = pEntity.score;
            mParameters[11].Value = pEntity.ModuleType;
            mParameters[12].Value = pEntity.ModuleID;

			// The cast means that only a SqlTransaction works here; any other IDbTransaction
			// implementation throws InvalidCastException.
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, mStrSql.ToString(), mParameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, mStrSql.ToString(), mParameters);
			}
		}

		/// <summary>
		/// 根据实体对象的主键属性值,加载数据库中完整的对象信息。
		/// </summary>
		/// <param name="pID">主键</param>
		public TS11_01_PersonScoreInfo GetByID(Guid? pID)
		{
            // A null key returns null without running a query.
            if (pID == null)
            {
                return null;
            }
            string id = pID.ToString();
            StringBuilder mStrSql = new StringBuilder();
            // The key and SchoolID are written into the SQL text rather than passed as parameters;
            // the filters mean that a deleted row, or a row of another school, also yields null.
            mStrSql.AppendFormat("select * from [TS11_01_PersonScore] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id ,CurrentUserInfo.SchoolID );
            
            TS11_01_PersonScoreInfo mInstance = null;
            using (SqlDataReader mSDR = SQLHelper.ExecuteReader(mStrSql.ToString()))
            {
                // Only the first row is loaded, and the loop breaks right after it; with no
                // matching row mInstance stays null.
                while (mSDR.Read())
                {
                    Load(mSDR, out mInstance);
                    break;
                }
            }
            return mInstance;
 
		}

        TS11_01_PersonScoreInfo ICRUDable<TS11_01_PersonScoreInfo>.GetByID(object pID)
		{
            // Unboxing into Guid? accepts a boxed Guid or null; a key of any other type throws
            // InvalidCastException.
            Guid? mKeyValue = (Guid?)pID;
			return GetByID(mKeyValue);
		}

		/// <summary>
		/// 从数据库中读取所有数据对象。
		/// </summary>
		public TS11_01_PersonScoreInfo[] GetAll(bool pIncludeDeleted)
		{
            StringBuilder mStrSql = new StringBuilder();
            if (pIncludeDeleted)
            {
                // The always-true 1=1 keeps the same where shape as the other branch, so deleted
                // rows are included and only the school filter applies.
                mStrSql.AppendFormat("select * from [TS11_01_PersonScore] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID );
            }
            else
            {
                mStrSql.AppendFormat("select * from [TS11_01_PersonScore] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }

            // Each row is materialised through Load; if no row matches, the result is an empty
            // array, not null.
            List<TS11_01_PersonScoreInfo> mList = new List<TS11_01_PersonScoreInfo>();
            using (SqlDataReader mSDR = SQLHelper.ExecuteReader(mStrSql.ToString()))
            {
                while (mSDR.Read())
                {
                    TS11_01_PersonScoreInfo mInstance;
                    Load(mSDR, out mInstance);
                    mList.Add(mInstance);
                }
            }
            return mList.ToArray();

		}

		/// <summary>
		/// 从数据库中读取所有数据对象。
		/// </summary>
		public TS11_01_PersonScoreInfo[] GetAll()
		{
			// The parameterless form excludes soft-deleted rows.
			return GetAll(false);
		}

		/// <summary>
		/// 更新一个对象到数据存储区。
		/// </summary>
		/// <param name="pEntity">需要更新的对象。</param>
		/// <param name="pTran">数据库事务</param>
		public void Update(TS11_01_PersonScoreInfo pEntity, IDbTransaction pTran)
		{
			// Every non-key column is written from the entity, including nulls, so a caller who
			// wants to keep existing values should use UpdateNotNull instead.
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}

			// SchoolID is reset to the current user's before it is used in the where clause, so an
			// update can never reach a row of another school; if no row matches, nothing changes
			// and no error is raised.
			pEntity.SchoolID=CurrentUserInfo.SchoolID ;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			StringBuilder mStrSql = new StringBuilder();
            mStrSql.Append("update [TS11_01_PersonScore] set ");
            // CreateDateTime, CreatePersonID and IsDelete are not in the set list, so an update
            // keeps creation data and cannot undelete or delete a row.
            mStrSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ClassID]=@ClassID,[ScoreID]=@ScoreID,[PersonID]=@PersonID,[score]=@score,[ModuleType]=@ModuleType,[ModuleID]=@ModuleID");
            mStrSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

			// The array order must match the index assignments below: @TID and @SchoolID come
			// last, at indexes 8 and 9.
			SqlParameter[] mParameters ={
					new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
					new SqlParameter("@ClassID",SqlDbType.VarChar,50),
					new SqlParameter("@ScoreID",SqlDbType.VarChar,50),
					new SqlParameter("@PersonID",SqlDbType.VarChar,50),
					new SqlParameter("@score",SqlDbType.Int,4),
					new SqlParameter("@ModuleType",SqlDbType.VarChar,50),
					new SqlParameter("@ModuleID",SqlDbType.VarChar,50),
					new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID",SqlDbType.VarChar,50)			};

            mParameters[0].Value = pEntity.LastUpdateDateTime;
            mParameters[1].Value = pEntity.LastUpdatePersonID;
            mParameters[2].Value = pEntity.ClassID;
            mParameters[3].Value = pEntity.ScoreID;
            mParameters[4].Value = pEntity.PersonID;
            mParameters[5].Value = pEntity.score;
            mParameters[6].Value = pEntity.ModuleType;
            mParameters[7].Value = pEntity.ModuleID;
            mParameters[8].Value = pEntity.TID;
            mParameters[9].Value = pEntity.SchoolID;

			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, mStrSql.ToString(), mParameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, mStrSql.ToString(), mParameters);
			}
		}

		/// <summary>
		/// 更新一个对象到数据存储区。
		/// </summary>
		/// <param name="pEntity">需要更新的对象。</param>
		public void Update(TS11_01_PersonScoreInfo pEntity)
		{
			Update(pEntity, null);
		}

              /// <summary>
              /// 更新一个对象到数据存储区。
              /// 如果字段为null的,则不更新该字段。
              /// 需要配合Load()方法使用
              /// </summary>
              /// <param name="pEntity">需要更新的对象。</param>
              /// <param name="pTran">数据库事务</param>
		public void UpdateNotNull(TS11_01_PersonScoreInfo pEntity, IDbTransaction pTran)
		{
			// Like Update, but only the properties that are non-null add a "column=@param," clause
			// and a parameter, so null properties keep their stored values.
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}


			// LastUpdateDateTime is assigned here, so its clause below is always added and every
			// call writes at least that column.
			pEntity.SchoolID=CurrentUserInfo.SchoolID ;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			// Set to true by any appended clause; it guards against running an UPDATE with an
			// empty set list.
			bool mIsFirstSetClause = false;
			List<SqlParameter> mListParams = new List<SqlParameter>();
			StringBuilder mStrSql = new StringBuilder();
            mStrSql.Append("update [TS11_01_PersonScore] set ");
			
			//处理该实体属性对应的字段（主键除外）

			if (pEntity.LastUpdateDateTime != null)
			{
				mStrSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter mPara = new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
				mPara.Value = pEntity.LastUpdateDateTime;
				mListParams.Add(mPara);
				mIsFirstSetClause = true;
			}
			
			if (pEntity.LastUpdatePersonID != null)
			{
				mStrSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter mPara = new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
				mPara.Value = pEntity.LastUpdatePersonID;
				mListParams.Add(mPara);
				mIsFirstSetClause = true;
			}
			
			if (pEntity.ClassID != null)
			{
				mStrSql.Append("[ClassID]=@ClassID,");
				SqlParameter mPara = new SqlParameter("@ClassID",SqlDbType.VarChar,50);
				mPara.Value = pEntity.ClassID;
				mListParams.Add(mPara);
				mIsFirstSetClause = true;
			}
			
			if (pEntity.ScoreID != null)
			{
				mStrSql.Append("[ScoreID]=@ScoreID,");
				SqlParameter mPara = new SqlParameter("@ScoreID",SqlDbType.VarChar,50);
				mPara.Value = pEntity.ScoreID;
				mListParams.Add(mPara);
				mIsFirstSetClause = true;
			}
			
			if (pEntity.PersonID != null)
			{
				mStrSql.Append("[PersonID]=@PersonID,");
				SqlParameter mPara = new SqlParameter("@PersonID",SqlDbType.VarChar,50);
				mPara.Value = pEntity.PersonID;
				mListParams.Add(mPara);
				mIsFirstSetClause = true;
			}
			
			// score is tested against null like the string columns, so an int? score of 0 is still
			// written; only null skips it.
			if (pEntity.score != null)
			{
				mStrSql.Append("[score]=@score,");
				SqlParameter mPara = new SqlParameter("@score",SqlDbType.Int,4);
				mPara.Value = pEntity.score;
				mListParams.Add(mPara);
				mIsFirstSetClause = true;
			}
			
			if (pEntity.ModuleType != null)
			{
				mStrSql.Append("[ModuleType]=@ModuleType,");
				SqlParameter mPara = new SqlParameter("@ModuleType",SqlDbType.VarChar,50);
				mPara.Value = pEntity.ModuleType;
				mListParams.Add(mPara);
				mIsFirstSetClause = true;
			}
			
			if (pEntity.ModuleID != null)
			{
				mStrSql.Append("[ModuleID]=@ModuleID,");
				SqlParameter mPara = new SqlParameter("@ModuleID",SqlDbType.VarChar,50);
				mPara.Value = pEntity.ModuleID;
				mListParams.Add(mPara);
				mIsFirstSetClause = true;
			}
			
			if (!mIsFirstSetClause)
			{
				return;
			}

			// Each appended clause ends with a comma; this removes the last one. For example "set
			// [ClassID]=@ClassID,[score]=@score," becomes "set [ClassID]=@ClassID,[score]=@score".
			mStrSql.Remove(mStrSql.Length - 1, 1);
			
			///处理Where子句,只能根据主键来更新
			mStrSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            //创建主键SqlParameter
            SqlParameter mKeyParameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            // The key and school parameters are added after the set clauses; names, not positions,
            // bind them to the SQL.
            mKeyParameter.Value = pEntity.TID;
            mListParams.Add(mKeyParameter);
            SqlParameter mSchoolParameter = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // The school comes straight from CurrentUserInfo, and a null value is sent as DBNull.
            mSchoolParameter.Value = (object)CurrentUserInfo.SchoolID ?? DBNull.Value;
            mListParams.Add(mSchoolParameter);

			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, mStrSql.ToString(), mListParams.ToArray());
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, mStrSql.ToString(), mListParams.ToArray());
			}
		}

		/// <summary>
		/// 更新一个对象到数据存储区。
		/// 如果字段为null的,则不更新该字段。
		/// 需要配合Load()方法使用
		/// </summary>
		/// <param name="pEntity">需要更新的对象。</param>
		public void UpdateNotNull(TS11_01_PersonScoreInfo pEntity)
		{
			UpdateNotNull(pEntity, null);
		}

		/// <summary>
		/// 从数据存储区中，删除一个对象。
		/// </summary>
		/// <param name="pEntity">需要删除的对象。</param>
		public void Delete(TS11_01_PersonScoreInfo pEntity)
		{
			Delete(pEntity, null);
		}

		/// <summary>
		/// 从数据存储区中，删除一个对象。
		/// </summary>
		/// <param name="pEntity">需要删除的对象。</param>
		/// <param name="pTran">数据库事务</param>
		public void Delete(TS11_01_PersonScoreInfo pEntity, IDbTransaction pTran)
		{
			// Unlike Delete(Guid?, ...), which silently ignores a null key, deleting an entity
			// whose TID is null throws ArgumentException.
			if (pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}

			if (pEntity.TID == null)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}

			Delete(pEntity.TID, pTran);
		}

		/// <summary>
		/// 根据实体对象的主键属性值,从数据存储区中，删除对应的对象。
		/// </summary>
		/// <param name="pID">主键</param>
		/// <param name="pTran">数据库事务</param>
		public void Delete(Guid? pID, IDbTransaction pTran)
		{
			// A null key is a no-op: no statement is run.
			if (pID==null)
			{
				return;
			}

            StringBuilder mStrSql = new StringBuilder();
            // This is a soft delete: the row stays in the table with IsDelete=1 and fresh audit
            // fields, and the reads in this class then stop returning it.
            mStrSql.AppendFormat("update [TS11_01_PersonScore] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] mParameters = 
            { 
				new SqlParameter 
					{ 
						// This parameter is typed NVarChar, while Create and Update send
						// LastUpdatePersonID as VarChar.
						ParameterName = "@LastUpdatePersonID", 
						SqlDbType = SqlDbType.NVarChar,  
						Size = 50, 
						Value = CurrentUserInfo.PersonID
					},
				new SqlParameter 
					{ 
						ParameterName = "@SchoolID", 
						SqlDbType = SqlDbType.VarChar,  
						Size = 50, 
						Value = CurrentUserInfo.SchoolID
                    },
				new SqlParameter 
					{ 
						ParameterName = "@TID", 
						SqlDbType = SqlDbType.UniqueIdentifier,  
						Size = 16, 
						Value = pID
					}
			};

			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, mStrSql.ToString(), mParameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, mStrSql.ToString(), mParameters);
			}
		}

		void ICRUDable<TS11_01_PersonScoreInfo>.Delete(object pID, IDbTransaction pTran)
		{
            // The object key is unboxed to Guid? and forwarded, so null returns quietly and a
            // non-Guid key throws InvalidCastException.
            Guid? mKeyValue = (Guid?)pID;
			Delete(mKeyValue, pTran);
		}


		/// <summary>
		/// 从数据存储区中，删除一组指定的对象。
		/// </summary>
		/// <param name="pEntities">对象列表。</param>
		/// <param name="pTran">数据库事务</param>
public void Delete(TS11_01_PersonScoreInfo[] pEntities, IDbTransaction pTran)
		{
            // All keys are collected first, so a null element throws before any row is marked
            // deleted; the exception names "pEntity" even though the argument is the array.
            Guid?[] mIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                mIDs[i] = pEntities[i].TID;
            }

            Delete(mIDs, pTran);
		}

		/// <summary>
		/// 从数据存储区中，删除一组指定的对象。
		/// </summary>
		/// <param name="pEntities">对象列表。</param>
		public void Delete(TS11_01_PersonScoreInfo[] pEntities)
		{
			Delete(pEntities, null);
		}

		/// <summary>
		/// 根据实体对象的主键属性值,从数据存储区中，删除对应的对象。
		/// </summary>
		/// <param name="pIDs">主键集合</param>
		public void Delete(Guid?[] pIDs)
		{
			Delete(pIDs, null);
		}

		/// <summary>
		/// 根据实体对象的主键属性值,从数据存储区中，删除对应的对象。
		/// </summary>
		/// <param name="pIDs">主键</param>
		/// <param name="pTran">数据库事务</param>
		public void Delete(Guid?[] pIDs, IDbTransaction pTran)
		{	
            // A null or empty array runs no statement.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            // Each key is quoted and followed by a comma; for two keys A and B this builds
            // "'A','B',".
            StringBuilder mIdStr = new StringBuilder();
            foreach (Guid? id in pIDs)
            {
                mIdStr.AppendFormat("'{0}',", id.ToString());
            }

            StringBuilder mStrSql = new StringBuilder();
            // Substring drops the trailing comma, giving "[TID] in ('A','B')". The keys are
            // embedded as text, and only the person and school go in as parameters; every listed
            // row of the current school is soft-deleted in one statement.
            mStrSql.Append("update [TS11_01_PersonScore] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + mIdStr.ToString().Substring(0, mIdStr.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] mParameters = 
            { 
				new SqlParameter 
					{ 
						ParameterName = "@LastUpdatePersonID", 
						SqlDbType = SqlDbType.NVarChar,  
						Size = 50, 
						Value = CurrentUserInfo.PersonID
					},
				new SqlParameter 
					{ 
						ParameterName = "@SchoolID", 
						SqlDbType = SqlDbType.VarChar,  
						Size = 50, 
						Value = CurrentUserInfo.SchoolID
					}
			};
			
			if (pTran!=null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, mStrSql.ToString(), mParameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, mStrSql.ToString(), mParameters);
			}
		}

		void ICRUDable<TS11_01_PersonScoreInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
            // Cast unboxes each element as ToArray runs, so an element that is not a Guid or null
            // throws InvalidCastException before any delete.
            Guid?[] mIDs = pIDs.Cast<Guid?>().ToArray();
			Delete(mIDs, pTran);
		}

		void ICRUDable<TS11_01_PersonScoreInfo>.Delete(object[] pIDs)
		{
            Guid?[] mIDs = pIDs.Cast<Guid?>().ToArray();
			Delete(mIDs, null);
		}

	#endregion

	#region IQueryable 成员


		/// <summary>
		/// 根据指定的where子句(不带'where'关键字)和order子句(不带'order by'关键字),从数据源中查询出符合条件的数据集合.
		/// </summary>
		/// <param name="pWhereConditions">Where条件，不带'where'关键字</param>
		/// <param name="pOrderBys">指定的排序字符串(不带'order by'关键字)</param>
		public TS11_01_PersonScoreInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			// The deleted and school filters always come first; whatever SQLUtil generates from
			// the conditions and order-bys is appended as-is after this prefix.
			StringBuilder mStrSql = new StringBuilder();
			mStrSql.AppendFormat( "select * from [TS11_01_PersonScore] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID );
			mStrSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			mStrSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<TS11_01_PersonScoreInfo> mResults = new List<TS11_01_PersonScoreInfo>();
            using (SqlDataReader mSDR = SQLHelper.ExecuteReader(mStrSql.ToString()))
            {
                while (mSDR.Read())
                {
                    TS11_01_PersonScoreInfo mInstance;
                    Load(mSDR, out mInstance);
                    mResults.Add(mInstance);
                }
            }

            return mResults.ToArray();
		}

		/// <summary>
		/// 根据指定的条件，从数据源中查询出符合条件的数据集合（分页）.
		/// </summary>
		/// <param name="pWhereConditions">Where条件集合，不带'where'关键字</param>
		/// <param name="pOrderBys">指定的排序字符串(不带'order by'关键字)</param>
		/// <param name="pPageSize">每页大小</param>
		/// <param name="pCurrentPageIndex">当前页(页索引从0开始)</param>
		public PagedQueryResult<TS11_01_PersonScoreInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			// Two statements are built side by side: mStrSql fetches the page, and mStrSql1 counts
			// all matching rows with the same filters.
			StringBuilder mStrSql = new StringBuilder();
			StringBuilder mStrSql1 = new StringBuilder();
			StringBuilder sbOrder = new StringBuilder();
            // ##ORDERBY## is a placeholder, replaced below once the order list is known, because
            // row_number() needs its ordering inside the over() clause.
            mStrSql.AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [TS11_01_PersonScore]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID );
            mStrSql1.AppendFormat("select count(1) from [TS11_01_PersonScore]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);

            if (pWhereConditions != null)
			{
				foreach (IWhereCondition oWhereCondition in pWhereConditions)
				{
					// Each condition's expression is joined with " and " to both statements, so
					// the count always reflects the same filter as the page.
					mStrSql.AppendFormat(" and {0}",oWhereCondition.GetExpression());
					mStrSql1.AppendFormat(" and {0}",oWhereCondition.GetExpression());
				}
			}

			//OrderBy是可选参数
			if (pOrderBys != null && pOrderBys.Length > 0)
			{
				foreach (OrderBy oOrderbyItem in pOrderBys)
				{
					// Each field name is wrapped in brackets with any ] doubled, and any direction
					// other than Asc becomes desc; for example Name ascending plus TID descending
					// gives "[Name] asc,[TID] desc," before the trailing comma is removed.
					sbOrder.AppendFormat("[{0}] {1},",(oOrderbyItem.FieldName ?? string.Empty).Replace("]", "]]"),(oOrderbyItem.Direction == OrderByDirections.Asc?"asc":"desc"));
				}
				sbOrder.Remove(sbOrder.Length-1,1);
			}
			else
			{
                // row_number() over() requires an ordering, so without order-bys the pages follow
                // TID descending.
                sbOrder.AppendFormat("[TID] desc"); //Order by column is required for paging.
			}

			mStrSql.Replace("##ORDERBY##", sbOrder.ToString());
			// Pages are zero-based windows on ___rn. For pPageSize 10 and pCurrentPageIndex 2 the
			// filter is ___rn > 20 and ___rn <= 30, which gives rows 21 to 30.
			mStrSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}",pPageSize * pCurrentPageIndex,pPageSize * (pCurrentPageIndex+1));

			PagedQueryResult<TS11_01_PersonScoreInfo> mResults = new PagedQueryResult<TS11_01_PersonScoreInfo>();
            List<TS11_01_PersonScoreInfo> mList = new List<TS11_01_PersonScoreInfo>();
            using (SqlDataReader mSDR = SQLHelper.ExecuteReader(mStrSql.ToString()))
            {
                while (mSDR.Read())
                {
                    TS11_01_PersonScoreInfo mInstance;
                    Load(mSDR, out mInstance);
                    mList.Add(mInstance);
                }
            }

            mResults.Entities = mList.ToArray();

			// The count runs as a separate query after the page has been read.
			int mRowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(mStrSql1.ToString()));
			mResults.RowCount = mRowCount;
			int mRest = 0;
			// PageCount is the quotient rounded up: 25 rows with size 10 gives DivRem 2 with
			// remainder 5, so the count becomes 3. A pPageSize of 0 makes Math.DivRem throw
			// DivideByZeroException.
			mResults.PageCount = Math.DivRem(mRowCount,pPageSize,out mRest);
			if (mRest > 0)
			{
				mResults.PageCount ++;
			}
			
			return mResults;
		}

		/// <summary>
		/// 根据指定的Entity实例查询参数、排序参数从数据源中，查询出符合条件的数据集合.
		/// </summary>
		/// <param name="pQueryEntity">EntityInfo</param>
		/// <param name="pOrderBys">指定的排序字符串(不带'order by'关键字)</param>
		/// <remarks>
		/// 查询时，忽略pQueryEntity属性值为null的项，如果没有，则进行相等判断。
		/// </remarks>
		public TS11_01_PersonScoreInfo[] QueryByEntity(TS11_01_PersonScoreInfo pQueryEntity, OrderBy[] pOrderBys)
		{
			// The entity's non-null properties become equality conditions, which Query combines
			// with its own deleted and school filters.
			return Query(GetWhereConditionByEntity(pQueryEntity), pOrderBys);
		}

		/// <summary>
		/// 根据Entity实例的属性条件，查询符合条件的数据集合(多条件AND相连)。支持分页。
		/// </summary>
		/// <param name="pQueryEntity">Entity实例类型</param>
		/// <param name="pOrderBys">指定的排序字符串(不带'order by'关键字)</param>
		/// <param name="pPageSize">每页大小</param>
		/// <param name="pCurrentPageIndex">当前页(页索引从0开始)</param>
		/// <remarks>
		/// 查询时，忽略pQueryEntity属性值为null的项，如果没有，则进行相等判断。
		/// </remarks>
		public PagedQueryResult<TS11_01_PersonScoreInfo> PagedQueryByEntity(TS11_01_PersonScoreInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			IWhereCondition[] mWhereConditions = GetWhereConditionByEntity(pQueryEntity);
			return PagedQuery(mWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		/// <summary>
		/// 根据实体进行查询。
		/// 注意：不支持范围查询，如日期段应属性。
		/// </summary>
		/// <param name="pQueryEntity">查询条件封装实体</param>
		public static IWhereCondition[] GetWhereConditionByEntity(TS11_01_PersonScoreInfo pQueryEntity)
		{
			// Each non-null property adds one EqualsCondition on its column. SchoolID and IsDelete
			// are not included, because Query and PagedQuery already filter on both. A null
			// pQueryEntity throws NullReferenceException at the first property access.
			List<EqualsCondition> mList = new List<EqualsCondition>();

			if (pQueryEntity.TID != null)
			{
				mList.Add(new EqualsCondition { FieldName = "TID", Value = pQueryEntity.TID });
			}
			if (pQueryEntity.CreateDateTime != null)
			{
				mList.Add(new EqualsCondition { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			if (pQueryEntity.CreatePersonID != null)
			{
				mList.Add(new EqualsCondition { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			if (pQueryEntity.LastUpdateDateTime != null)
			{
				mList.Add(new EqualsCondition { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			if (pQueryEntity.LastUpdatePersonID != null)
			{
				mList.Add(new EqualsCondition { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			if (pQueryEntity.ClassID != null)
			{
				mList.Add(new EqualsCondition { FieldName = "ClassID", Value = pQueryEntity.ClassID });
			}
			if (pQueryEntity.ScoreID != null)
			{
				mList.Add(new EqualsCondition { FieldName = "ScoreID", Value = pQueryEntity.ScoreID });
			}
			if (pQueryEntity.PersonID != null)
			{
				mList.Add(new EqualsCondition { FieldName = "PersonID", Value = pQueryEntity.PersonID });
			}
			if (pQueryEntity.score != null)
			{
				mList.Add(new EqualsCondition { FieldName = "score", Value = pQueryEntity.score });
			}
			if (pQueryEntity.ModuleType != null)
			{
				mList.Add(new EqualsCondition { FieldName = "ModuleType", Value = pQueryEntity.ModuleType });
			}
			if (pQueryEntity.ModuleID != null)
			{
				mList.Add(new EqualsCondition { FieldName = "ModuleID", Value = pQueryEntity.ModuleID });
			}


			// If every property is null, the array is empty, and the query then returns all
			// non-deleted rows of the school.
			return mList.ToArray();
		}

	#endregion


		/// <summary>
		/// 把一个DataReader中的当前行记录加载到一个实体对象中。
		/// </summary>
		/// <param name="pReader">DataReader</param>
		/// <param name="pInstance">实体类实例.</param>
        public static void Load(IDataReader pReader, out TS11_01_PersonScoreInfo pInstance)
		{
            // A new instance is built each time; a column holding DBNull leaves its property at
            // the default value rather than assigning null.
            pInstance = new TS11_01_PersonScoreInfo();

			//Call persistence handle's initialization
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();
			
			// Columns are read by name, so the reader must expose all thirteen columns; the select
			// * queries in this class meet that.
			if (pReader["TID"] != DBNull.Value)
			{
				// The casts expect exact column types: uniqueidentifier for TID, datetime for the
				// timestamps, int for IsDelete and score, and strings for the rest. Any other
				// stored type throws InvalidCastException.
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
				pInstance.IsDelete = (int?)pReader["IsDelete"];
			}
			
			if (pReader["ClassID"] != DBNull.Value)
			{
				pInstance.ClassID = (string)pReader["ClassID"];
			}
			
			if (pReader["ScoreID"] != DBNull.Value)
			{
				pInstance.ScoreID = (string)pReader["ScoreID"];
			}
			
			if (pReader["PersonID"] != DBNull.Value)
			{
				pInstance.PersonID = (string)pReader["PersonID"];
			}
			
			if (pReader["score"] != DBNull.Value)
			{
				pInstance.score = (int?)pReader["score"];
			}
			
			if (pReader["ModuleType"] != DBNull.Value)
			{
				pInstance.ModuleType = (string)pReader["ModuleType"];
			}
			
			if (pReader["ModuleID"] != DBNull.Value)
			{
				pInstance.ModuleID = (string)pReader["ModuleID"];
			}
			
		}

	}
}
