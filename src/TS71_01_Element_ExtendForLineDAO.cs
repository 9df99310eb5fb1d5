/*
 * Reads and writes rows of the TS71_01_Element_ExtendForLine table through SQLHelper, and every
 * statement is limited to the SchoolID of the current user, read from CurrentUserInfo cast to
 * BasicUserInfo. Before building a parameterized INSERT or UPDATE, write methods stamp audit
 * columns onto the caller's entity. Deletes are soft: they set IsDelete to 1 and leave the row in
 * the table. Reads build SELECT text, walk a data reader and turn each row into an entity with the
 * static Load method. Most methods have a transaction overload; the overload without one passes
 * null, and the statement then runs outside any transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient ;
using System.Text;
using System.Collections.Generic;

using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Utility;


namespace DALMERO.DAL
{
	/// <summary>	
	/// <para>表名:TS71_01_Element_ExtendForLine</para>
	/// <para>说明:TS71_01_Element_ExtendForLine</para>
	/// </summary>
	public class TS71_01_Element_ExtendForLineDAO : BaseWSDAO, ICRUDable<TS71_01_Element_ExtendForLineInfo>, IQueryable<TS71_01_Element_ExtendForLineInfo>
	{
		#region Construct
		public TS71_01_Element_ExtendForLineDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }
        #endregion
		
        #region 增加数据



        /// <summary>
        /// 增加数据
        /// </summary>
        /// <param name="pEntity">TS71_01_Element_ExtendForLineInfo 实体对象</param>
        public void Create( TS71_01_Element_ExtendForLineInfo pEntity)
		{
			// Passing null as the transaction sends the insert through SQLHelper's overload that
			// takes no transaction.
			Create(pEntity, null);
        }
        
       

        /// <summary>
        /// 增加数据
        /// </summary>
        /// <param name="pEntity">TS71_01_Element_ExtendForLineInfo 实体对象</param>
        /// <param name="pTran">数据库事务对象</param>
        public void Create( TS71_01_Element_ExtendForLineInfo pEntity , IDbTransaction pTran )
		{
			// The entity is changed in place. SchoolID, both timestamps, both person IDs and
			// IsDelete are overwritten from the current user and the clock, so any values the
			// caller set for them are ignored. TID is not assigned here; whatever the caller put
			// in it is inserted.
			if(pEntity==null) throw new ArgumentNullException("pEntity");
			pEntity.SchoolID = ((BasicUserInfo)CurrentUserInfo).SchoolID;
			//增加数据的时候，有些字段需要赋默认值
			pEntity.CreateDateTime =  DateTime.Now;
			pEntity.CreatePersonID =  ((BasicUserInfo)CurrentUserInfo).PersonID;
			// CreateDateTime and LastUpdateDateTime come from two separate DateTime.Now reads, so
			// they can differ by a few ticks.
			pEntity.LastUpdateDateTime =  DateTime.Now;
			pEntity.LastUpdatePersonID =  ((BasicUserInfo)CurrentUserInfo).PersonID;
			pEntity.IsDelete = 0;
						
			//写入INSERT方法，并传参
			StringBuilder strSql=new StringBuilder();
			strSql.Append( "insert into [TS71_01_Element_ExtendForLine](");
			strSql.Append( "[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ele_ID],[ImgType],[ImgUrl],[sort])");
			strSql.Append( " values (");
			strSql.Append( "@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ele_ID,@ImgType,@ImgUrl,@sort);");
            // Values are assigned to this array by index below, so its order must match those
            // assignments. A new column has to be added to the column list, the values list, this
            // array and the assignments together.
            SqlParameter[] parameters = new SqlParameter[]{
					new SqlParameter( "@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter( "@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter( "@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter( "@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter( "@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter( "@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter( "@IsDelete", SqlDbType.Int,4),
					new SqlParameter( "@ele_ID", SqlDbType.VarChar,50),
					new SqlParameter( "@ImgType", SqlDbType.VarChar,150),
					new SqlParameter( "@ImgUrl", SqlDbType.VarChar,150),
					new SqlParameter( "@sort", SqlDbType.Int,4)};
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.ele_ID;
			parameters[8].Value = pEntity.ImgType;
			parameters[9].Value = pEntity.ImgUrl;
			parameters[10].Value = pEntity.sort;
			
			// A non-null transaction is cast to SqlTransaction, so passing any other
			// IDbTransaction implementation throws InvalidCastException.
			if( pTran!=null ) SQLHelper.ExecuteNonQuery( (SqlTransaction)pTran , CommandType.Text , strSql.ToString() , parameters );
			else SQLHelper.ExecuteNonQuery( CommandType.Text, strSql.ToString(), parameters);
        }

        #endregion

        #region 获取数据

        /// <summary>
		/// 根据主键获取数据
		/// </summary>
		public TS71_01_Element_ExtendForLineInfo GetByID(Guid? pID)
		{
			// A null key returns null without any database call.
			if(  pID==null ) return null;
		    String ID = pID.ToString();
            StringBuilder strSql=new StringBuilder();
			// Because the query filters on IsDelete and on the current SchoolID, a soft-deleted
			// row or a row of another school returns null, just like a missing key.
			strSql.AppendFormat( "select * from [TS71_01_Element_ExtendForLine] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'" , ID ,((BasicUserInfo)CurrentUserInfo).SchoolID);
			TS71_01_Element_ExtendForLineInfo entity = null;
            using (IDataReader rdr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
				// Only the first row is mapped, because the break leaves the loop after it. When
				// the reader has no rows, entity stays null.
				while(rdr.Read())
				{
					Load (rdr, out entity);
					break;
				}
			}
			return entity;
		}
		TS71_01_Element_ExtendForLineInfo ICRUDable<TS71_01_Element_ExtendForLineInfo>.GetByID(  object pID )
		{
			// The cast accepts null or a boxed Guid; any other object type throws
			// InvalidCastException before the query runs.
			Guid? ID = (Guid?)pID;
			return this.GetByID(ID);
		}

        /// <summary>
        /// 得到全部的TS71_01_Element_ExtendForLineInfo
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已经删除的数据</param>
        public TS71_01_Element_ExtendForLineInfo[] GetAll(bool pIncludeDeleted)
		{
            StringBuilder strSql=new StringBuilder();
			// With true there is no IsDelete filter, so soft-deleted rows are returned too; with
			// false only IsDelete=0 rows are kept. Both branches are limited to the current
			// SchoolID.
			if (pIncludeDeleted)
			{
				strSql.AppendFormat("select * from [TS71_01_Element_ExtendForLine] where 1=1  and SchoolID='{0}'",  ((BasicUserInfo)CurrentUserInfo).SchoolID);
			}
			else 
            {
				strSql.AppendFormat("select * from [TS71_01_Element_ExtendForLine] where IsDelete=0  and SchoolID='{0}'",  ((BasicUserInfo)CurrentUserInfo).SchoolID);
			}
			List<TS71_01_Element_ExtendForLineInfo> list = new List<TS71_01_Element_ExtendForLineInfo>();
            using (IDataReader rdr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (rdr.Read())
                {
                    TS71_01_Element_ExtendForLineInfo entity;
					Load( rdr, out entity );
                    list.Add(entity);
                }
            }
			// An empty result gives an empty array, not null.
			return list.ToArray();
		}
        #endregion

        #region  获取全部



        /// <summary>
        /// 得到全部(不含已删除)
        /// </summary>
        public TS71_01_Element_ExtendForLineInfo[] GetAll()
		{
			return this.GetAll(false);
		}

        #endregion

        #region 更新数据



        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="pEntity">TS71_01_Element_ExtendForLineInfo 实体对象</param>
        /// <param name="pTran">事务对象</param>
        public void Update( TS71_01_Element_ExtendForLineInfo pEntity, IDbTransaction pTran)
		{			
			// As in Create, the entity's SchoolID and last-update stamps are overwritten before
			// the statement is built.
			if(pEntity==null) throw new ArgumentNullException("pEntity");

			pEntity.SchoolID = ((BasicUserInfo)CurrentUserInfo).SchoolID;

			//update数据的时候，有些字段需要赋默认值
			pEntity.LastUpdateDateTime =  DateTime.Now;
			pEntity.LastUpdatePersonID =  ((BasicUserInfo)CurrentUserInfo).PersonID;
						
            //写入update方法，并传参
			StringBuilder strSql=new StringBuilder();
			strSql.Append( "update [TS71_01_Element_ExtendForLine] set ");
			// Every listed column is written from the entity whether or not its property is set.
			// The creation columns and IsDelete are not in the SET list, so this update cannot
			// bring back a soft-deleted row.
			strSql.Append( "[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ele_ID]=@ele_ID,[ImgType]=@ImgType,[ImgUrl]=@ImgUrl,[sort]=@sort");
			// The match is on SchoolID as well as TID, so a TID belonging to another school
			// updates zero rows. No error follows, because the affected-row count returned by
			// ExecuteNonQuery is discarded.
			strSql.Append( " where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = new SqlParameter[]{
					new SqlParameter( "@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter( "@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter( "@ele_ID", SqlDbType.VarChar,50),
					new SqlParameter( "@ImgType", SqlDbType.VarChar,150),
					new SqlParameter( "@ImgUrl", SqlDbType.VarChar,150),
					new SqlParameter( "@sort", SqlDbType.Int,4),
					new SqlParameter( "@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter( "@SchoolID", SqlDbType.VarChar,50)};
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.ele_ID;
			parameters[3].Value = pEntity.ImgType;
			parameters[4].Value = pEntity.ImgUrl;
			parameters[5].Value = pEntity.sort;
			parameters[6].Value = pEntity.TID;
			// SchoolID is read from the current user again; it is the same value just written to
			// the entity.
			parameters[7].Value = ((BasicUserInfo)CurrentUserInfo).SchoolID;
			
			if( pTran!=null ) SQLHelper.ExecuteNonQuery( (SqlTransaction)pTran , CommandType.Text , strSql.ToString() , parameters );
			else SQLHelper.ExecuteNonQuery( CommandType.Text, strSql.ToString(), parameters);
		}

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="pEntity">TS71_01_Element_ExtendForLineInfo 实体对象</param>
        public void Update( TS71_01_Element_ExtendForLineInfo pEntity )
		{			
			this.Update( pEntity , null );
        }
		 /// <summary>
        /// 不为空的字段进行更新
        /// </summary>
		/// <param name="pEntity">TS71_01_Element_ExtendForLineInfo 实体对象</param>
        /// <param name="pTran">事务对象</param>
		public void UpdateNotNull(TS71_01_Element_ExtendForLineInfo pEntity, IDbTransaction pTran)
		{
			if(pEntity==null) throw new ArgumentNullException("pEntity");
			pEntity.SchoolID = ((BasicUserInfo)CurrentUserInfo).SchoolID;

			//update数据的时候，有些字段需要赋默认值
			pEntity.LastUpdateDateTime =  DateTime.Now;
			pEntity.LastUpdatePersonID =  ((BasicUserInfo)CurrentUserInfo).PersonID;

			// existFields records whether at least one SET assignment was appended. Each non-null
			// property adds both its assignment and its matching parameter.
			bool existFields = false;
            List<SqlParameter> parameters = new List<SqlParameter>();
			//写入update方法，并传参
			StringBuilder strSql=new StringBuilder();
			strSql.Append( "update [TS71_01_Element_ExtendForLine] set ");
			// The update stamps were assigned just above, so this branch and the next one normally
			// add their columns too.
			if(pEntity.LastUpdateDateTime!=null)
            {
				strSql.Append( "[LastUpdateDateTime]=@LastUpdateDateTime,");	
				SqlParameter parameter = new SqlParameter( "@LastUpdateDateTime", SqlDbType.DateTime,8);
				parameter.Value = pEntity.LastUpdateDateTime;
				parameters.Add(parameter);
				existFields = true;
			}
			if(pEntity.LastUpdatePersonID!=null)
            {
				strSql.Append( "[LastUpdatePersonID]=@LastUpdatePersonID,");	
				SqlParameter parameter = new SqlParameter( "@LastUpdatePersonID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.LastUpdatePersonID;
				parameters.Add(parameter);
				existFields = true;
			}
			// A property left null is skipped rather than written as NULL, so this method never
			// clears a column.
			if(pEntity.ele_ID!=null)
            {
				strSql.Append( "[ele_ID]=@ele_ID,");	
				SqlParameter parameter = new SqlParameter( "@ele_ID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.ele_ID;
				parameters.Add(parameter);
				existFields = true;
			}
			if(pEntity.ImgType!=null)
            {
				strSql.Append( "[ImgType]=@ImgType,");	
				SqlParameter parameter = new SqlParameter( "@ImgType", SqlDbType.VarChar,150);
				parameter.Value = pEntity.ImgType;
				parameters.Add(parameter);
				existFields = true;
			}
			if(pEntity.ImgUrl!=null)
            {
				strSql.Append( "[ImgUrl]=@ImgUrl,");	
				SqlParameter parameter = new SqlParameter( "@ImgUrl", SqlDbType.VarChar,150);
				parameter.Value = pEntity.ImgUrl;
				parameters.Add(parameter);
				existFields = true;
			}
			if(pEntity.sort!=null)
            {
				strSql.Append( "[sort]=@sort,");	
				SqlParameter parameter = new SqlParameter( "@sort", SqlDbType.Int,4);
				parameter.Value = pEntity.sort;
				parameters.Add(parameter);
				existFields = true;
			}
						
			// Without any assignment the SET clause would be empty, so the method returns without
			// touching the database.
			if(!existFields) return;//如果没有设置字段进行更新,则直接返回
			// This drops the comma after the last assignment before the WHERE clause is added; for
			// example, "[sort]=@sort," becomes "[sort]=@sort". It needs at least one assignment,
			// which the existFields check above guarantees.
			strSql.Remove(strSql.Length-1,1);
			strSql.Append( " where [TID]=@TID and [SchoolID]=@SchoolID;");
			{
				// The key parameters are added after the SET parameters. SqlClient matches
				// parameters by name, so their position in the list does not matter.
				SqlParameter parameter = new SqlParameter( "@TID", SqlDbType.UniqueIdentifier,16);
				parameter.Value = pEntity.TID;
				parameters.Add(parameter);
			}
			{
				SqlParameter parameter = new SqlParameter( "@SchoolID", SqlDbType.VarChar,50);
				parameter.Value = ((BasicUserInfo)CurrentUserInfo).SchoolID;
				parameters.Add(parameter);
			}
			
			if( pTran!=null ) SQLHelper.ExecuteNonQuery( (SqlTransaction)pTran , CommandType.Text , strSql.ToString() , parameters.ToArray() );
			else SQLHelper.ExecuteNonQuery( CommandType.Text, strSql.ToString(), parameters.ToArray());
		}

		 /// <summary>
        /// 不为空的字段进行更新
        /// </summary>
		/// <param name="pEntity">TS71_01_Element_ExtendForLineInfo 实体对象</param>
		public void UpdateNotNull(TS71_01_Element_ExtendForLineInfo pEntity)
		{			
			this.UpdateNotNull(pEntity, null );
        }
        #endregion

        #region 删除数据



        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="pEntity">TS71_01_Element_ExtendForLineInfo 实体对象</param>
        public void Delete(TS71_01_Element_ExtendForLineInfo pEntity)
		{
			this.Delete( pEntity, null );
		}
		
		
		
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="pEntity">TS71_01_Element_ExtendForLineInfo 实体对象</param>
        /// <param name="pTran">数据库事务对象</param>
        public void Delete( TS71_01_Element_ExtendForLineInfo pEntity , IDbTransaction pTran )
		{			
			// An entity without a TID is rejected with ArgumentException, whereas the Guid?
			// overload quietly does nothing for a null key.
			if(pEntity==null) throw new ArgumentNullException("pEntity");
			//判断Guid是否已经赋值
			if( (!pEntity.TID.HasValue) ) throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			
			this.Delete( pEntity.TID, pTran );
		}
		
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="pID">主键</param>
        /// <param name="pTran">数据库事务对象</param>
        public void Delete( Guid? pID , IDbTransaction pTran )
		{			
			//判断主键是否已经指定值
			if(pID == null) return;
			
			// This is a soft delete: the row stays with IsDelete=1, which hides it from GetByID,
			// GetAll(false), Query and PagedQuery. The timestamp comes from the server's
			// getdate(), not from DateTime.Now as in Create and Update, so it follows the database
			// clock.
			StringBuilder strSql=new StringBuilder();
			strSql.AppendFormat( "update [TS71_01_Element_ExtendForLine] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;" );
            SqlParameter[] parameters = new SqlParameter[]{
                 new SqlParameter { ParameterName = "@LastUpdatePersonID", SqlDbType= SqlDbType.NVarChar,Size=50, Value = ((BasicUserInfo)CurrentUserInfo).PersonID },
				 new SqlParameter { ParameterName = "@SchoolID", SqlDbType= SqlDbType.VarChar,Size=50, Value = ((BasicUserInfo)CurrentUserInfo).SchoolID },
					new SqlParameter { ParameterName = "@TID", SqlDbType= SqlDbType.UniqueIdentifier,Size=16, Value = pID }			};
			// An already deleted row matches again and only gets its update stamp refreshed. An
			// unknown ID, or one from another school, affects no rows and raises no error.
			if( pTran!=null ) SQLHelper.ExecuteNonQuery( (SqlTransaction)pTran , CommandType.Text , strSql.ToString() , parameters );
			else SQLHelper.ExecuteNonQuery( CommandType.Text, strSql.ToString(), parameters);
		}
		
		void ICRUDable<TS71_01_Element_ExtendForLineInfo>.Delete( object pID , IDbTransaction pTran )
		{
			// A null key passes the cast and is then ignored by the overload it calls; a non-Guid
			// object throws InvalidCastException.
			Guid? ID = (Guid?)pID;
			this.Delete( ID , pTran );
		}
		#endregion

		
		
        #region 批量删除数据


		/// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="pEntities">TS71_01_Element_ExtendForLineInfo 实体对象s</param>
        /// <param name="pTran">数据库事务对象</param>
        public void Delete( TS71_01_Element_ExtendForLineInfo[] pEntities , IDbTransaction pTran )
		{
			// The entities' IDs are collected in input order and handed to the Guid?[] overload,
			// so every row is marked by a single UPDATE statement.
			Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                // A null element stops the method before any SQL runs, and the exception names the
                // parameter pEntity. An empty array gives an empty ID list, which the Guid?[]
                // overload ignores.
                if (pEntities[i] == null) throw new ArgumentNullException("pEntity");
                ids[i] = pEntities[i].TID;
            }
			this.Delete(ids , pTran);
		}

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="pEntities">TS71_01_Element_ExtendForLineInfo 实体对象s</param>
        public void Delete( TS71_01_Element_ExtendForLineInfo[] pEntities)
		{
			this.Delete( pEntities , null );
		}
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="pIDs">主键ID</param>
        public void Delete( Guid?[] pIDs)
		{
			this.Delete( pIDs , null );
		}		
		/// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="pIDs">主键Id</param>
        /// <param name="pTran">数据库事务对象</param>
        public void Delete( Guid?[] pIDs , IDbTransaction pTran)
		{
			// Returning early on an empty list also protects the Substring below, which would
			// otherwise get a negative length from an empty builder.
			if( pIDs == null || pIDs.Length == 0) return ;
			StringBuilder sb = new StringBuilder();
			// Each key becomes a quoted literal followed by a comma. For two IDs the builder holds
			// 'id1','id2', and the Substring below drops the final comma, leaving 'id1','id2'
			// inside IN (...).
			foreach(Guid? pID in pIDs)
				sb.AppendFormat("'{0}',",pID.ToString());
		    
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [TS71_01_Element_ExtendForLine] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " );
			strSql.Append(" where [TID] in (" + sb.ToString().Substring(0, sb.ToString().Length-1) + ") and [SchoolID]=@SchoolID;");

			// Only the update person and SchoolID are bound as parameters. The keys are written
			// into the text, so the statement text changes with every set of IDs.
			SqlParameter[] parameters = new SqlParameter[]{
                 new SqlParameter { ParameterName = "@LastUpdatePersonID", SqlDbType= SqlDbType.NVarChar,Size=50, Value = ((BasicUserInfo)CurrentUserInfo).PersonID },
				 new SqlParameter { ParameterName = "@SchoolID", SqlDbType= SqlDbType.VarChar,Size=50, Value = ((BasicUserInfo)CurrentUserInfo).SchoolID }        		};
			
			if( pTran!=null ) SQLHelper.ExecuteNonQuery( (SqlTransaction)pTran , CommandType.Text , strSql.ToString() , parameters );
			else SQLHelper.ExecuteNonQuery( CommandType.Text, strSql.ToString(), parameters);
		}
		
		void ICRUDable<TS71_01_Element_ExtendForLineInfo>.Delete( object[] pIDs , IDbTransaction pTran )
		{
			// Each object is cast to Guid?, so one non-Guid element throws InvalidCastException
			// before anything is deleted.
			Guid?[] ids = Array.ConvertAll<object,Guid?>(pIDs, o => (Guid?)o );
			this.Delete( ids , pTran);
		}

		void ICRUDable<TS71_01_Element_ExtendForLineInfo>.Delete( object[] pIDs )
		{
			Guid?[] ids = Array.ConvertAll<object,Guid?>(pIDs, o => (Guid?)o );
			this.Delete(ids , null);
		}
		#endregion

		
		
        #region 查询



        /// <summary>
        /// 查询(TS71_01_Element_ExtendForLineInfo)
        /// </summary>
        /// <param name="pWhereConditions">查询条件</param>
        /// <param name="pOrderBys">排序字段</param>
		public TS71_01_Element_ExtendForLineInfo[] Query( IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys )
		{
			StringBuilder strSql=new StringBuilder();
			// The fixed filter keeps undeleted rows of the current school. The WHERE and ORDER BY
			// text that SQLUtil builds from the caller's conditions and ordering is appended after
			// it.
			strSql.AppendFormat("select * from [TS71_01_Element_ExtendForLine] where [IsDelete]=0 and [SchoolID]='{0}' ",((BasicUserInfo)CurrentUserInfo).SchoolID);
			strSql.Append( SQLUtil.GenerateWhereSentence(pWhereConditions) );
			strSql.Append( SQLUtil.GenerateOrderBySentence(pOrderBys) );


            var list = new List<TS71_01_Element_ExtendForLineInfo>();
            using (IDataReader rdr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (rdr.Read())
                {
                    TS71_01_Element_ExtendForLineInfo entity;
					Load( rdr, out entity );
                    list.Add(entity);
                }
            }
			return list.ToArray();
		}

        /// <summary>
        /// 查询，返回带分页的查询结果
        /// </summary>
        /// <param name="pWhereConditions">查询条件</param>
        /// <param name="pOrderBys">排序字段</param>
        /// <param name="pPageSize">每页显示行数</param>
        /// <param name="pCurrentPageIndex">当前页码</param>
		public PagedQueryResult<TS71_01_Element_ExtendForLineInfo> PagedQuery( IWhereCondition[] pWhereConditions,OrderBy[] pOrderBys,int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder strSql=new StringBuilder();
            StringBuilder strCountSql = new StringBuilder();
            StringBuilder strOrderBy = new StringBuilder();
			strSql.AppendFormat("select * from [TS71_01_Element_ExtendForLine]  where [IsDelete]=0 and [SchoolID]='{0}'  ", ((BasicUserInfo)CurrentUserInfo).SchoolID);
            // The data query and the count query start from the same filter and get the same extra
            // conditions, so RowCount counts the same set of rows that is being paged.
            strCountSql.AppendFormat("select count(1) from [TS71_01_Element_ExtendForLine]  where [IsDelete]=0 and [SchoolID]='{0}'  ", ((BasicUserInfo)CurrentUserInfo).SchoolID);
            if (pWhereConditions != null)
            {
                foreach (var condition in pWhereConditions)
                {
                    // Each condition's expression is joined with AND. A null pWhereConditions
                    // leaves only the fixed filter.
                    strSql.AppendFormat(" and {0}", condition.GetExpression());
                    strCountSql.AppendFormat(" and {0}", condition.GetExpression());
                }
            }


            // Builds the ordering used by ROW_NUMBER. A sort ascending plus a TID descending gives
            // " order by [sort] asc, [TID] desc" once the trailing comma is removed. Any direction
            // other than Asc is written as desc.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                strOrderBy.Append(" order by");
                foreach (var orderBy in pOrderBys)
                {
                    strOrderBy.AppendFormat(" [{0}] {1},", orderBy.FieldName, (orderBy.Direction == OrderByDirections.Asc) ? "asc" : "desc");
                }
                strOrderBy.Remove(strOrderBy.Length - 1, 1);
            }
            else
            {
				// With no ordering given, rows are numbered by TID descending, since ROW_NUMBER
				// requires an ORDER BY in its OVER clause.
				strOrderBy.AppendFormat( " order by [TID] desc");
            }

            // Wraps the filtered SELECT so each row gets a ___rn number from the chosen ordering,
            // and the outer query keeps one page. The ___rn column is returned too, but Load reads
            // columns by name and ignores it.
            strSql.Insert(0, "select * from ( select ROW_NUMBER() OVER (" + strOrderBy.ToString() + ") as ___rn,t.* from ( ");
            // Page indexes start at 0. With pPageSize 10 and pCurrentPageIndex 2 the bounds are
            // ___rn > 20 and ___rn <= 30, which gives rows 21 to 30.
            strSql.AppendFormat(" ) as t ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
			var result = new PagedQueryResult<TS71_01_Element_ExtendForLineInfo>();
			List<TS71_01_Element_ExtendForLineInfo> list = new List<TS71_01_Element_ExtendForLineInfo>();
            using (IDataReader rdr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (rdr.Read())
                {
                    TS71_01_Element_ExtendForLineInfo entity;
                    TS71_01_Element_ExtendForLineDAO.Load(rdr, out entity);
                    list.Add(entity);
                }
            }
			result.Entities = list.ToArray();
            // The total comes from a separate query that runs after the page has been read.
            int rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(strCountSql.ToString()));
            result.RowCount = rowCount;
            int remainder;
            // The page count is rowCount divided by pPageSize, rounded up. For 25 rows at 10 per
            // page, DivRem gives 2 with remainder 5, so there are 3 pages; 0 rows give 0 pages. A
            // pPageSize of 0 makes DivRem throw DivideByZeroException after both queries have run.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out remainder);
            if (remainder != 0) result.PageCount += 1;
            return result;

        }

        /// <summary>
        ///  查询( TS71_01_Element_ExtendForLineInfo )
        /// </summary>
        /// <param name="pQueryEntity">查询条件实体</param>
        /// <param name="pOrderBys">排序字段</param>
        public TS71_01_Element_ExtendForLineInfo[] QueryByEntity( TS71_01_Element_ExtendForLineInfo pQueryEntity, OrderBy[] pOrderBys )
        {
			// Turns the query entity's non-null properties into equality conditions and reuses
			// Query, which adds the IsDelete and SchoolID filter itself.
			IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return this.Query( whereConditions , pOrderBys );
        }
		/// <summary>
        /// 查询，返回带分页的查询结果
        /// </summary>
        /// <param name="pQueryEntity">查询条件实体</param>
        /// <param name="pOrderBys">排序字段</param>
        /// <param name="pPageSize">每页显示行数</param>
        /// <param name="pCurrentPageIndex">当前页码</param>
        public PagedQueryResult<TS71_01_Element_ExtendForLineInfo> PagedQueryByEntity(TS71_01_Element_ExtendForLineInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
			// Same conditions as QueryByEntity, but paged through PagedQuery with its zero-based
			// page index.
			IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
			return this.PagedQuery( whereConditions , pOrderBys , pPageSize , pCurrentPageIndex );
        }
		
		/// <summary>
        /// 按照实体的查询条件获取”where“条件
        /// </summary>
        /// <param name="pQueryEntity">实体的查询条件</param>
		public static IWhereCondition[] GetWhereConditionByEntity(TS71_01_Element_ExtendForLineInfo pQueryEntity)
		{
		    // Each non-null property except SchoolID and IsDelete becomes one EqualsCondition on
		    // the column of the same name; those two columns are already filtered by Query and
		    // PagedQuery. An entity with nothing set gives an empty array. A null pQueryEntity
		    // throws NullReferenceException at the first property access.
		    List<EqualsCondition> whereConditions = new List<EqualsCondition>();
			
			if(pQueryEntity.TID != null )
			{
				whereConditions.Add( new EqualsCondition() {  FieldName="TID", Value= pQueryEntity.TID } );
			}
			if(pQueryEntity.CreateDateTime != null )
			{
				whereConditions.Add( new EqualsCondition() {  FieldName="CreateDateTime", Value= pQueryEntity.CreateDateTime } );
			}
			if(pQueryEntity.CreatePersonID != null )
			{
				whereConditions.Add( new EqualsCondition() {  FieldName="CreatePersonID", Value= pQueryEntity.CreatePersonID } );
			}
			if(pQueryEntity.LastUpdateDateTime != null )
			{
				whereConditions.Add( new EqualsCondition() {  FieldName="LastUpdateDateTime", Value= pQueryEntity.LastUpdateDateTime } );
			}
			if(pQueryEntity.LastUpdatePersonID != null )
			{
				whereConditions.Add( new EqualsCondition() {  FieldName="LastUpdatePersonID", Value= pQueryEntity.LastUpdatePersonID } );
			}
			if(pQueryEntity.ele_ID != null )
			{
				whereConditions.Add( new EqualsCondition() {  FieldName="ele_ID", Value= pQueryEntity.ele_ID } );
			}
			if(pQueryEntity.ImgType != null )
			{
				whereConditions.Add( new EqualsCondition() {  FieldName="ImgType", Value= pQueryEntity.ImgType } );
			}
			if(pQueryEntity.ImgUrl != null )
			{
				whereConditions.Add( new EqualsCondition() {  FieldName="ImgUrl", Value= pQueryEntity.ImgUrl } );
			}
			if(pQueryEntity.sort != null )
			{
				whereConditions.Add( new EqualsCondition() {  FieldName="sort", Value= pQueryEntity.sort } );
			}

			return whereConditions.ToArray();
		}
		#endregion

        #region 从 IDataReader 中加载实体对象



		/// <summary>
        /// 从 IDataRecord 中加载实体对象
        /// </summary>
		public static void Load( IDataReader pReader, out TS71_01_Element_ExtendForLineInfo pInstance)
        {
            // A new entity is created for every row. A persistence handle is attached and its Load
            // is called before any property is set.
            pInstance = new TS71_01_Element_ExtendForLineInfo();

			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();

			// Each column is copied only when it is not DBNull, so a NULL in the database leaves
			// the property null. Columns are looked up by name, so extra result columns such as
			// PagedQuery's ___rn are harmless, but a missing column makes the indexer throw.
			if(pReader["TID"] != DBNull.Value)
			{
				// The casts expect uniqueidentifier for TID, datetime for the timestamps, int for
				// IsDelete and sort, and character types for the rest, matching the parameter
				// types used by the writes. A column of another type makes its cast throw.
				pInstance.TID = (Guid?)pReader["TID"];
			}
			if(pReader["SchoolID"] != DBNull.Value)
			{
				pInstance.SchoolID = (string)pReader["SchoolID"];
			}
			if(pReader["CreateDateTime"] != DBNull.Value)
			{
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			}
			if(pReader["CreatePersonID"] != DBNull.Value)
			{
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			}
			if(pReader["LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			}
			if(pReader["LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			}
			if(pReader["IsDelete"] != DBNull.Value)
			{
				pInstance.IsDelete = (int?)pReader["IsDelete"];
			}
			if(pReader["ele_ID"] != DBNull.Value)
			{
				pInstance.ele_ID = (string)pReader["ele_ID"];
			}
			if(pReader["ImgType"] != DBNull.Value)
			{
				pInstance.ImgType = (string)pReader["ImgType"];
			}
			if(pReader["ImgUrl"] != DBNull.Value)
			{
				pInstance.ImgUrl = (string)pReader["ImgUrl"];
			}
			if(pReader["sort"] != DBNull.Value)
			{
				pInstance.sort = (int?)pReader["sort"];
			}

        }
        #endregion
		
	}
	
}
