/*
 * Stores, reads, updates, soft-deletes and queries rows of the TS13_03_WeChart_Activity_Content
 * table, always scoped to the school of the current user, whose SchoolID and PersonID are read by
 * casting CurrentUserInfo to BasicUserInfo. Writes stamp the audit columns on the entity before
 * building parameterized SQL. Reads and queries build SQL text, run it through the base SQLHelper,
 * and turn each row into an entity with the static Load. Deletes only set IsDelete to 1, and every
 * read except GetAll(true) hides those rows with IsDelete=0. Write methods take an optional
 * transaction and choose the transactional ExecuteNonQuery overload only when one is passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Entity;
using DALMERO.DAL.Base;
using DALMERO.Utility;

namespace DALMERO.DAL
{
	/// <summary>
	/// TS13_03_WeChart_Activity_ContentDAO:实体类(TS13_03_WeChart_Activity_Content)访问类
	/// </summary>
	public class TS13_03_WeChart_Activity_ContentDAO:BaseWSDAO,ICRUDable<TS13_03_WeChart_Activity_ContentInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS13_03_WeChart_Activity_ContentInfo>
	{
		#region 构造函数

        /// <summary>
        /// TS13_03_WeChart_Activity_ContentDAO构造函数
        /// </summary> 
        public TS13_03_WeChart_Activity_ContentDAO(WSUserInfo pUserInfo):base(pUserInfo)
		{		
		}		

		#endregion

		#region ICRUDable 成员

		/// <summary>
		/// 创建一个实体
		/// </summary>
		/// <param name="pEntity">要创建的实体</param>
		public void Create(TS13_03_WeChart_Activity_ContentInfo pEntity)
		{
			// Passing null runs the insert outside any transaction.
			Create(pEntity,null);
		}



		/// <summary>
		/// 使用指定的事务对象创建一个实体
		/// </summary>
		/// <param name="pEntity">要创建的实体</param>
        /// <param name="pTran">执行创建时使用的事务对象</param>
        public void Create(TS13_03_WeChart_Activity_ContentInfo pEntity, IDbTransaction pTran)
		{
			if(pEntity==null)
				throw new ArgumentNullException("pEntity");

			// These assignments overwrite whatever the caller put in these fields. A new row
			// therefore always belongs to the current school and starts with IsDelete 0.
			// DateTime.Now is read twice, so the create and update stamps can differ by a few
			// ticks.
			pEntity.SchoolID=((BasicUserInfo)this.CurrentUserInfo).SchoolID;
			pEntity.CreateDateTime=DateTime.Now;
			pEntity.CreatePersonID=((BasicUserInfo)this.CurrentUserInfo).PersonID;
			pEntity.LastUpdateDateTime=DateTime.Now;
			pEntity.LastUpdatePersonID=((BasicUserInfo)this.CurrentUserInfo).PersonID;
			pEntity.IsDelete=0;

			// TID is not assigned here. The insert writes pEntity.TID exactly as the caller set
			// it.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into [TS13_03_WeChart_Activity_Content](");
			strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ActID],[Content],[sort],[CType],[CardsID])");
			strSql.Append(" values (");
			strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ActID,@Content,@sort,@CType,@CardsID);");

			// Each array position is matched to its value by index in the assignments below.
			// Adding a column means changing the column list, the values list, this array and the
			// index assignments together.
			SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@ActID", SqlDbType.VarChar,250),
					new SqlParameter("@Content", SqlDbType.VarChar),
					new SqlParameter("@sort", SqlDbType.Int,4),
					new SqlParameter("@CType", SqlDbType.VarChar,50),
					new SqlParameter("@CardsID", SqlDbType.VarChar,50)};
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.ActID;
			parameters[8].Value = pEntity.Content;
			parameters[9].Value = pEntity.sort;
			parameters[10].Value = pEntity.CType;
			parameters[11].Value = pEntity.CardsID;

            // The cast makes the statement run on the caller's SqlTransaction. An IDbTransaction
            // of any other provider type throws InvalidCastException here.
            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
		}

		/// <summary>
		/// 根据实体属性值得到实体对象
		/// </summary>
        /// <param name="pID">实体对象唯一标识</param>   
		public TS13_03_WeChart_Activity_ContentInfo GetByID(Guid? pID)
		{
            // A null id returns null without touching the database.
            if (pID == null)
                return null;

			string strID=pID.ToString();
			StringBuilder strSql=new StringBuilder();
            // The id and the current SchoolID are formatted into the SQL text. A row that is
            // soft-deleted or belongs to another school is not found, and the method returns null.
            strSql.AppendFormat("select * from [TS13_03_WeChart_Activity_Content] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strID, ((BasicUserInfo)this.CurrentUserInfo).SchoolID);
			
			TS13_03_WeChart_Activity_ContentInfo model=null;
			using(SqlDataReader dr=base.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				// Only the first row is loaded, and break stops the loop. With no rows, model
				// stays null.
				while(dr.Read())
				{
					Load(dr,out model);
					break;
				}
			}
			return model;
		}

        /// <summary>
        /// Explicit interface form. A boxed Guid or null unboxes to Guid?, and any other object
        /// type throws InvalidCastException.
        /// </summary>
        TS13_03_WeChart_Activity_ContentInfo ICRUDable<TS13_03_WeChart_Activity_ContentInfo>.GetByID(object pID)
        {
            return GetByID((Guid?)pID);
        }


		/// <summary>
		/// 获得所有记录集
		/// </summary>
        /// <param name="pIncludeDeleted">是否包括已经删除标识的记录</param> 
		public TS13_03_WeChart_Activity_ContentInfo[] GetAll(bool pIncludeDeleted)
		{
			
			StringBuilder strSql=new StringBuilder();
            // The "1=1" branch keeps soft-deleted rows but still limits the result to the current
            // school.
            if (pIncludeDeleted)
                strSql.AppendFormat("select * from [TS13_03_WeChart_Activity_Content] where 1=1  and SchoolID='{0}'",((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            else
                strSql.AppendFormat("select * from [TS13_03_WeChart_Activity_Content] where IsDelete=0  and SchoolID='{0}'",((BasicUserInfo)this.CurrentUserInfo).SchoolID);
			
			List<TS13_03_WeChart_Activity_ContentInfo> entities=new List<TS13_03_WeChart_Activity_ContentInfo>();
			using(SqlDataReader dr=base.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while(dr.Read())
				{
					TS13_03_WeChart_Activity_ContentInfo m;
					Load(dr,out m);
					entities.Add(m);
				}
			}
			// When no rows match, the result is an empty array, never null.
			return entities.ToArray();
		}

        /// <summary>
        /// 获得所有记录集
        /// </summary>
        public TS13_03_WeChart_Activity_ContentInfo[] GetAll()
        {
            // Excludes rows marked deleted.
            return GetAll(false);
        }
        
        #region Update相关方法
        /// <summary>
		/// 更新一个实体对象
		/// </summary>
		/// <param name="pEntity">要被更新的对象</param>
		/// <param name="pTran">更新时使用的事务对象</param>
		/// <remarks>这种方法，需要首先处理完缓存的数据，然后去更新数据库中的内容</remarks>
        public void Update(TS13_03_WeChart_Activity_ContentInfo pEntity, IDbTransaction pTran)
		{
			if(pEntity==null)
				throw new ArgumentNullException("pEntity");

			// Forces the entity's SchoolID to the current school and stamps the update time and
			// person. The WHERE clause below can therefore only reach rows of this school.
			pEntity.SchoolID=((BasicUserInfo)this.CurrentUserInfo).SchoolID;
			pEntity.LastUpdateDateTime=DateTime.Now;
			pEntity.LastUpdatePersonID=((BasicUserInfo)this.CurrentUserInfo).PersonID;

			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [TS13_03_WeChart_Activity_Content] set ");
			// Every editable column is written from the entity, whether or not it is null.
			// Create-time columns and IsDelete are left as they are; UpdateNotNull is the partial
			// alternative.
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ActID]=@ActID,[Content]=@Content,[sort]=@sort,[CType]=@CType,[CardsID]=@CardsID");
			// If no row matches TID and SchoolID, nothing changes. The ExecuteNonQuery result is
			// not checked, so no error is raised.
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

			SqlParameter[] parameters = {
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
				new SqlParameter("@ActID", SqlDbType.VarChar,250),
				new SqlParameter("@Content", SqlDbType.VarChar),
				new SqlParameter("@sort", SqlDbType.Int,4),
				new SqlParameter("@CType", SqlDbType.VarChar,50),
				new SqlParameter("@CardsID", SqlDbType.VarChar,50),
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier),
				new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.ActID;
			parameters[3].Value = pEntity.Content;
			parameters[4].Value = pEntity.sort;
			parameters[5].Value = pEntity.CType;
			parameters[6].Value = pEntity.CardsID;
			parameters[7].Value = pEntity.TID;
			// A user without a school sends DBNull instead of a null parameter value.
			parameters[8].Value = (object)((BasicUserInfo)this.CurrentUserInfo).SchoolID ?? DBNull.Value;

            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
		}

		/// <summary>
		/// 更新一个实体对象
		/// </summary>
		/// <param name="pEntity">要被更新的对象</param>
		public void Update(TS13_03_WeChart_Activity_ContentInfo pEntity)
		{
			// Runs the full update without a transaction.
			Update(pEntity,(IDbTransaction)null);
		}

		/// <summary>
		/// 更新一个实体对象的非空值
		/// </summary>
		/// <param name="pEntity">要被更新的对象</param>
		/// <param name="pTran">更新时使用的事务对象</param>
		/// <remarks>这种方法，需要首先处理完缓存的数据，然后去更新数据库中的内容,更新时只更新实体的非null值的属性到数据库，
		/// 对为null值的属性忽略。</remarks>
        public void UpdateNotNull(TS13_03_WeChart_Activity_ContentInfo pEntity, IDbTransaction pTran)
		{
			if(pEntity==null)
				throw new ArgumentNullException("pEntity");

			pEntity.SchoolID=((BasicUserInfo)this.CurrentUserInfo).SchoolID;
			pEntity.LastUpdateDateTime=DateTime.Now;
			pEntity.LastUpdatePersonID=((BasicUserInfo)this.CurrentUserInfo).PersonID;

			// Becomes true once any column is added to the SET clause.
			bool bHasColumnToUpdate=false;
			List<SqlParameter> listParams=new List<SqlParameter>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [TS13_03_WeChart_Activity_Content] set ");			    
			// Each block appends "column=@column," with a trailing comma and adds its parameter.
			// For example, an entity with only Content set (plus the two stamps just made) yields
			// SET
			// [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[Content]=@Content,
			// before trimming.
			if(pEntity.LastUpdateDateTime!=null)
			{
				strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter param=new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
				param.Value=pEntity.LastUpdateDateTime;
				listParams.Add(param);
				bHasColumnToUpdate=true;
			}
			if(pEntity.LastUpdatePersonID!=null)
			{
				strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter param=new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				param.Value=pEntity.LastUpdatePersonID;
				listParams.Add(param);
				bHasColumnToUpdate=true;
			}
			if(pEntity.ActID!=null)
			{
				strSql.Append("[ActID]=@ActID,");
				SqlParameter param=new SqlParameter("@ActID", SqlDbType.VarChar,250);
				param.Value=pEntity.ActID;
				listParams.Add(param);
				bHasColumnToUpdate=true;
			}
			if(pEntity.Content!=null)
			{
				strSql.Append("[Content]=@Content,");
				SqlParameter param=new SqlParameter("@Content", SqlDbType.VarChar);
				param.Value=pEntity.Content;
				listParams.Add(param);
				bHasColumnToUpdate=true;
			}
			// sort is compared to null, so a sort of 0 is still written. Only a null value skips
			// it.
			if(pEntity.sort!=null)
			{
				strSql.Append("[sort]=@sort,");
				SqlParameter param=new SqlParameter("@sort", SqlDbType.Int,4);
				param.Value=pEntity.sort;
				listParams.Add(param);
				bHasColumnToUpdate=true;
			}
			if(pEntity.CType!=null)
			{
				strSql.Append("[CType]=@CType,");
				SqlParameter param=new SqlParameter("@CType", SqlDbType.VarChar,50);
				param.Value=pEntity.CType;
				listParams.Add(param);
				bHasColumnToUpdate=true;
			}
			if(pEntity.CardsID!=null)
			{
				strSql.Append("[CardsID]=@CardsID,");
				SqlParameter param=new SqlParameter("@CardsID", SqlDbType.VarChar,50);
				param.Value=pEntity.CardsID;
				listParams.Add(param);
				bHasColumnToUpdate=true;
			}

			// With no column to set, the method returns without running any SQL.
			if(!bHasColumnToUpdate)
				return;

			// Drops the trailing comma left by the last appended assignment, so
			// "...[CardsID]=@CardsID," ends as "...[CardsID]=@CardsID".
			strSql.Remove(strSql.Length-1,1);
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter paremeterKey=new SqlParameter("@TID", SqlDbType.UniqueIdentifier);
			paremeterKey.Value=pEntity.TID;
			listParams.Add(paremeterKey);
			SqlParameter paremeterSchool=new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
			// Same null-to-DBNull handling as in Update. The key and school parameters are added
			// last, after all SET parameters.
			paremeterSchool.Value=(object)((BasicUserInfo)this.CurrentUserInfo).SchoolID ?? DBNull.Value;
			listParams.Add(paremeterSchool);

            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), listParams.ToArray());
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), listParams.ToArray());
            }
		}

		/// <summary>
		/// 更新已给实体属性的非空值属性到数据库
		/// </summary>
		/// <param name="pEntity">要被更新的对象</param>
		/// <remarks>这种方法，需要首先处理完缓存的数据，然后去更新数据库中的内容,更新时只更新实体的非null值的属性到数据库，
		/// 对为null值的属性忽略。</remarks>
        public void UpdateNotNull(TS13_03_WeChart_Activity_ContentInfo pEntity)
		{
			// Partial update without a transaction.
			UpdateNotNull(pEntity, (IDbTransaction)null);
		}
        #endregion

        #region Delete相关方法
        /// <summary>
        /// 删除一个实体对象
        /// </summary>
        /// <param name="pEntity">要删除的对象</param>
        public void Delete(TS13_03_WeChart_Activity_ContentInfo pEntity)
		{
			// Soft-deletes the entity outside any transaction.
			Delete(pEntity,null);
		}

		/// <summary>
		/// 使用指定的事务删除一个实体对象
		/// </summary>
		/// <param name="pEntity">要删除的对象</param>
		/// <param name="pTran">使用的事务对象</param>
        public void Delete(TS13_03_WeChart_Activity_ContentInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");
            // An entity without a key throws, whereas Delete(Guid?, ...) silently ignores a null
            // id.
            if (pEntity.TID == null)
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");

            // Delegates to the id-based soft delete, keeping the caller's transaction.
            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 使用指定的事务删除一个实体对象
        /// </summary>
        /// <param name="pID">要删除的对象唯一标识</param>
        /// <param name="pTran">使用的事务对象</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null id is a no-op rather than an error.
            if (pID==null)
                return;

            StringBuilder strSql = new StringBuilder();
            // Soft delete: the row stays and only IsDelete, the update person and the update time
            // change. The time comes from the database server's getdate(), not from DateTime.Now
            // in this process. Rows of other schools are not touched.
            strSql.AppendFormat("update [TS13_03_WeChart_Activity_Content] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // Parameters are matched by name, so their order in this array does not need to follow
            // the SQL text.
            SqlParameter[] paramValues = new SqlParameter[]{ new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=((BasicUserInfo)this.CurrentUserInfo).PersonID},
                                                             new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=((BasicUserInfo)this.CurrentUserInfo).SchoolID},
                                                             new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}
            };

            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paramValues);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paramValues);
            }
        }


        /// <summary>
        /// Interface form. The object must be a boxed Guid or null; null ends as a no-op.
        /// </summary>
        void ICRUDable<TS13_03_WeChart_Activity_ContentInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Delete((Guid?)pID, pTran);
        }


        /// <summary>
        /// 使用指定的事务删除一组实体对象
        /// </summary>
        /// <param name="pEntities">要删除的实体</param>
        /// <param name="pTran">使用的事务对象</param>
        public void Delete(TS13_03_WeChart_Activity_ContentInfo[] pEntities, IDbTransaction pTran)
        {
            // All ids are collected before any SQL runs. A null entry throws ArgumentNullException
            // and nothing is deleted. A null TID inside an entity is passed on without a check
            // here.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                    throw new ArgumentNullException("pEntity");
                ids[i] = pEntities[i].TID;
            }

            // All ids are marked deleted by one UPDATE statement.
            Delete(ids, pTran);
        }

        /// <summary>
        /// 使用指定的事务删除一组实体对象
        /// </summary>
        /// <param name="pEntities">要删除的实体</param>
        public void Delete(TS13_03_WeChart_Activity_ContentInfo[] pEntities)
        {
            // Batch soft delete without a transaction.
            Delete(pEntities, null);
        }

        /// <summary>
        /// Batch soft delete by id without a transaction.
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }

        /// <summary>
        /// 使用指定的事务删除一组实体对象
        /// </summary>
        /// <param name="pIDs">要删除的实体唯一标识</param>
        /// <param name="pTran">使用的事务对象</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns before any SQL is built, so the comma trimming below
            // always has at least one entry.
            if (pIDs == null || pIDs.Length==0)
                return;

            StringBuilder strIDs = new StringBuilder();
            foreach (var pID in pIDs)
            {
                // Each id becomes a quoted literal followed by a comma. Two ids a and b give
                // 'a','b', and the Substring below removes the last comma.
                strIDs.AppendFormat("'{0}',", pID.ToString());
            }
            StringBuilder strSql = new StringBuilder();
            // The ids are put literally into the IN list. Person and school are passed as
            // parameters, and the school filter limits the update to the current user's rows.
            strSql.Append("update [TS13_03_WeChart_Activity_Content] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " 
						+ " where [TID] in (" + strIDs.ToString().Substring(0, strIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            // Only two parameters are needed because the ids are already in the SQL text.
            SqlParameter[] paramValues = new SqlParameter[]{ new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=((BasicUserInfo)this.CurrentUserInfo).PersonID},
                                                             new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=((BasicUserInfo)this.CurrentUserInfo).SchoolID}
            };
            if (pTran != null)
            {
                base.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), paramValues);
            }
            else
            {
                base.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paramValues);
            }
        }

        /// <summary>
        /// Cast&lt;Guid?&gt; needs each element to be a boxed Guid or null, or enumeration throws
        /// InvalidCastException. A null array makes Cast throw ArgumentNullException.
        /// </summary>
        void ICRUDable<TS13_03_WeChart_Activity_ContentInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            var ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, pTran);
        }

        /// <summary>
        /// Same conversion as above, then the batch soft delete runs without a transaction.
        /// </summary>
        void ICRUDable<TS13_03_WeChart_Activity_ContentInfo>.Delete(object[] pIDs)
        {
            var ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, (IDbTransaction)null);
        }
        #endregion

        #endregion

        #region IQueryable 成员

        /// <summary>
        /// Returns non-deleted rows of the current school. It appends whatever WHERE and ORDER BY
        /// fragments SQLUtil builds from the given conditions and sort fields.
        /// </summary>
        public TS13_03_WeChart_Activity_ContentInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		{
			//构造SQL查询语句和参数
			StringBuilder strSql=new StringBuilder();
			// The base filter is fixed and comes before the generated fragments, so those
			// fragments narrow the query further.
			strSql.AppendFormat( "select * from [TS13_03_WeChart_Activity_Content] where [IsDelete]=0 and [SchoolID]='{0}' ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			//执行查询
			List<TS13_03_WeChart_Activity_ContentInfo> entities=new List<TS13_03_WeChart_Activity_ContentInfo>();
			// Columns are read by name in Load, so the select * column order does not matter.
			using(SqlDataReader dr=base.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while(dr.Read())
				{
					TS13_03_WeChart_Activity_ContentInfo m;
					Load(dr,out m);
					entities.Add(m);
				}
			}
			return entities.ToArray();
		}

		/// <summary>
		/// Builds a page query and a count query with the same filters. Page indexes start at zero:
		/// with pPageSize 10 and pCurrentPageIndex 2, rows numbered 21 to 30 are returned.
		/// </summary>
		public PagedQueryResult<TS13_03_WeChart_Activity_ContentInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
			StringBuilder strSql=new StringBuilder();
			StringBuilder strSqlCount = new StringBuilder();
            strSql.AppendFormat("select * from [TS13_03_WeChart_Activity_Content]  where [IsDelete]=0 and [SchoolID]='{0}'  ",((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            strSqlCount.AppendFormat("select count(1) from [TS13_03_WeChart_Activity_Content]  where [IsDelete]=0 and [SchoolID]='{0}'  ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);				 
			 
			// Each condition's expression is appended after " and " to both statements, so the
			// count and the page use the same filter.
			if(pWhereConditions !=null)
			{
				foreach(IWhereCondition condition in pWhereConditions)
				{
					strSql.AppendFormat(" and {0}",condition.GetExpression());
					strSqlCount.AppendFormat(" and {0}",condition.GetExpression());
				}
			}
			
			StringBuilder strOrderBy=new StringBuilder();
			// The sort list is needed because row_number() requires an ORDER BY. With no sort
			// fields, TID descending is used.
			if(pOrderBys!=null && pOrderBys.Length>0)
			{
				foreach(OrderBy  pOrderBy in pOrderBys)
				{
					// A null field name becomes empty, and "]" is doubled so the name stays inside
					// its brackets. FieldName sort with Asc gives " [sort] asc,".
					strOrderBy.AppendFormat(" [{0}] {1},",(pOrderBy.FieldName ?? string.Empty).Replace("]","]]"),pOrderBy.Direction==OrderByDirections.Asc?"asc":"desc");					
				}
				// Drops the comma after the last sort term.
				strOrderBy.Remove(strOrderBy.Length-1,1);//去除掉最后一个逗号
			}
			else
			{
				 strOrderBy.Append(" [TID] desc");				
			}
			// The filtered select becomes derived table t, numbered by the chosen order as ___rn,
			// and the outer select keeps one page. The extra ___rn column is ignored by Load,
			// which reads by name.
			strSql.Insert(0, string.Format("select * from (select row_number() over(order by{0}) as ___rn,* from (", strOrderBy.ToString()));
			strSql.Append(") as t");
			// The lower bound is exclusive and the upper bound inclusive. Page size 20 and index 0
			// gives ___rn 1 to 20.
			strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}",pPageSize * pCurrentPageIndex,pPageSize*(pCurrentPageIndex+1));

			PagedQueryResult<TS13_03_WeChart_Activity_ContentInfo> qr = new PagedQueryResult<TS13_03_WeChart_Activity_ContentInfo>();
			List<TS13_03_WeChart_Activity_ContentInfo> entities = new List<TS13_03_WeChart_Activity_ContentInfo>();			
			using(SqlDataReader dr=base.SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while(dr.Read())
				{
					TS13_03_WeChart_Activity_ContentInfo m;
					Load(dr,out m);
					entities.Add(m);
				}
			}
			qr.Entities = entities.ToArray();
			// The count runs as a second statement after the page has been read.
			int iTemp=Convert.ToInt32(base.SQLHelper.ExecuteScalar(strSqlCount.ToString()));
			qr.RowCount =iTemp;
			int remainder;
			// DivRem plus the increment rounds up: 25 rows at 10 per page gives 2 remainder 5, so
			// 3 pages. A page size of 0 makes DivRem throw DivideByZeroException.
			qr.PageCount=Math.DivRem(iTemp,pPageSize,out remainder);
			if(remainder>0)
				qr.PageCount++;
         
			return qr;
		}

		/// <summary>
		/// Uses the non-null properties of pQueryEntity as equality filters, then delegates to
		/// Query.
		/// </summary>
		public TS13_03_WeChart_Activity_ContentInfo[] QueryByEntity(TS13_03_WeChart_Activity_ContentInfo pQueryEntity, OrderBy[] pOrderBys)
		{
		    IWhereCondition[] whereConditions = GetWhereConditionByEntity( pQueryEntity );
			return this.Query(whereConditions, pOrderBys);
		}
		
		/// <summary>
		/// Same equality filters, delegated to PagedQuery with the given page size and zero-based
		/// index.
		/// </summary>
		public PagedQueryResult<TS13_03_WeChart_Activity_ContentInfo> PagedQueryByEntity(TS13_03_WeChart_Activity_ContentInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		{
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		}

		/// <summary>
		/// 根据一个查询实体对象生成一组查询条件
		/// </summary>
		/// <param name="pQueryEntity">查询实体</param>
		/// <remarks>此查询实体只做Equal操作,请确保查询实体的属性中只有需要查询的属性不为null.</remarks>
        public static IWhereCondition[] GetWhereConditionByEntity(TS13_03_WeChart_Activity_ContentInfo pQueryEntity)
		{
			// Each non-null property becomes one equality condition, and the conditions are joined
			// with AND by the callers. SchoolID and IsDelete are not turned into conditions
			// because the queries add those filters themselves. A null entity throws
			// NullReferenceException at the first property access.
			List<EqualsCondition> conditions=new List<EqualsCondition>();
			if(pQueryEntity.TID !=null)
			{
		  		conditions.Add(new EqualsCondition(){FieldName="TID",Value=pQueryEntity.TID});			
			}
			if(pQueryEntity.CreateDateTime !=null)
			{
		  		conditions.Add(new EqualsCondition(){FieldName="CreateDateTime",Value=pQueryEntity.CreateDateTime});			
			}
			if(pQueryEntity.CreatePersonID !=null)
			{
		  		conditions.Add(new EqualsCondition(){FieldName="CreatePersonID",Value=pQueryEntity.CreatePersonID});			
			}
			if(pQueryEntity.LastUpdateDateTime !=null)
			{
		  		conditions.Add(new EqualsCondition(){FieldName="LastUpdateDateTime",Value=pQueryEntity.LastUpdateDateTime});			
			}
			if(pQueryEntity.LastUpdatePersonID !=null)
			{
		  		conditions.Add(new EqualsCondition(){FieldName="LastUpdatePersonID",Value=pQueryEntity.LastUpdatePersonID});			
			}
			if(pQueryEntity.ActID !=null)
			{
		  		conditions.Add(new EqualsCondition(){FieldName="ActID",Value=pQueryEntity.ActID});			
			}
			if(pQueryEntity.Content !=null)
			{
		  		conditions.Add(new EqualsCondition(){FieldName="Content",Value=pQueryEntity.Content});			
			}
			if(pQueryEntity.sort !=null)
			{
		  		conditions.Add(new EqualsCondition(){FieldName="sort",Value=pQueryEntity.sort});			
			}
			if(pQueryEntity.CType !=null)
			{
		  		conditions.Add(new EqualsCondition(){FieldName="CType",Value=pQueryEntity.CType});			
			}
			if(pQueryEntity.CardsID !=null)
			{
		  		conditions.Add(new EqualsCondition(){FieldName="CardsID",Value=pQueryEntity.CardsID});			
			}
			return conditions.ToArray();
		}
		#endregion

		#region 辅助方法
		/// <summary>
		/// 从DataReader中读取数据并填充到实体对象
		/// </summary>
		public static void  Load(IDataReader pReader,out TS13_03_WeChart_Activity_ContentInfo pInstance)
		{
			// A fresh entity is created for every row. Load is called on its new PersistenceHandle
			// before any property is filled.
			pInstance=new TS13_03_WeChart_Activity_ContentInfo();
			pInstance.PersistenceHandle=new PersistenceHandle();
			pInstance.PersistenceHandle.Load();

			// A column is copied only when it is not DBNull, so SQL NULLs leave the property at
			// its default. Every one of these twelve column names must exist in the reader, and
			// each cast must match the column's stored type.
			if(pReader["TID"] !=DBNull.Value)
				pInstance.TID=(Guid?)pReader["TID"];
			if(pReader["SchoolID"] !=DBNull.Value)
				pInstance.SchoolID=(string)pReader["SchoolID"];
			if(pReader["CreateDateTime"] !=DBNull.Value)
				pInstance.CreateDateTime=(DateTime?)pReader["CreateDateTime"];
			if(pReader["CreatePersonID"] !=DBNull.Value)
				pInstance.CreatePersonID=(string)pReader["CreatePersonID"];
			if(pReader["LastUpdateDateTime"] !=DBNull.Value)
				pInstance.LastUpdateDateTime=(DateTime?)pReader["LastUpdateDateTime"];
			if(pReader["LastUpdatePersonID"] !=DBNull.Value)
				pInstance.LastUpdatePersonID=(string)pReader["LastUpdatePersonID"];
			// The int? casts require int columns; a value of any other numeric type throws
			// InvalidCastException during unboxing.
			if(pReader["IsDelete"] !=DBNull.Value)
				pInstance.IsDelete=(int?)pReader["IsDelete"];
			if(pReader["ActID"] !=DBNull.Value)
				pInstance.ActID=(string)pReader["ActID"];
			if(pReader["Content"] !=DBNull.Value)
				pInstance.Content=(string)pReader["Content"];
			if(pReader["sort"] !=DBNull.Value)
				pInstance.sort=(int?)pReader["sort"];
			if(pReader["CType"] !=DBNull.Value)
				pInstance.CType=(string)pReader["CType"];
			if(pReader["CardsID"] !=DBNull.Value)
				pInstance.CardsID=(string)pReader["CardsID"];
        }
		#endregion
	}
}
