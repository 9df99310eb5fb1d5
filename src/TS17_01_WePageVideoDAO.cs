/*
 * Persists video records of the TS17_01_WePageVideo table for the school of the current user,
 * mapping rows to TS17_01_WePageVideoInfo objects and back. Every read, update and delete adds a
 * SchoolID filter taken from CurrentUserInfo cast to BasicUserInfo, so one instance sees only that
 * school's rows. Deletes are logical: they set IsDelete to 1, and GetByID, GetAll(), Query and
 * PagedQuery skip such rows. Writes run on the caller's transaction when one is given and
 * otherwise on their own. Row mapping goes through the static Load, and the entity-based queries
 * turn set properties into equality conditions before calling Query or PagedQuery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Utility;
namespace DALMERO.DAL
{
	/// <summary>
	/// TS17_01_WePageVideoDAO:实体类(TS17_01_WePageVideo)数据访问操作类,底层数据库访问依赖于SQLHelper(完成与SQL Server的交互。外部调用者在特殊情形下，可能也会用到)

	/// </summary>
    public class TS17_01_WePageVideoDAO : BaseWSDAO, ICRUDable<TS17_01_WePageVideoInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS17_01_WePageVideoInfo>
	{
		#region //构造方法

		/// <summary>
        /// 构造方法,需要传入用户状态信息类型(TS17_01_WePageVideo)的实例
		/// </summary>
        /// <param name="pUserInfo">用户信息(正常的登录用户信息都会构造并传入该参数)，用来描述Current是一个怎样的上下文.比如构造SQL执行参数的时候，会根据[当前应用程序类型,当前租户(学校)ID]这二者属性的值来判定有无对SQL参数赋值的必要.</param>
        public TS17_01_WePageVideoDAO(WSUserInfo pUserInfo) : base(pUserInfo)
        {
        }

		#endregion //构造方法

		#region //增加操作
        /// <summary>
        /// 新建并保持到底层数据库.
        /// </summary>
        /// <param name="pEntity">TS17_01_WePageVideo的实例</param>
        public void Create(TS17_01_WePageVideoInfo pEntity)
        {
            // Passing null selects the branch where the helper runs the insert without a caller
            // transaction.
            Create(pEntity, null);
        }
        /// <summary>
        /// 新建并保持到底层数据库.
        /// </summary>
        /// <param name="pEntity">TS17_01_WePageVideo的实例</param>
        /// <param name="pTran">外部共享的事务</param>
		public void Create(TS17_01_WePageVideoInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if(pEntity==null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            
            // The tenant and audit columns are overwritten from the current user whatever the
            // caller set, so the row is always inserted for the current school. If CurrentUserInfo
            // is not a BasicUserInfo, the as-cast gives null and this line throws
            // NullReferenceException.
            pEntity.SchoolID = (CurrentUserInfo as BasicUserInfo).SchoolID;
            // CreateDateTime and LastUpdateDateTime come from two separate reads of the
            // application clock, so they can differ by a few ticks.
            pEntity.CreateDateTime = System.DateTime.Now;
            pEntity.CreatePersonID = (CurrentUserInfo as BasicUserInfo).PersonID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = (CurrentUserInfo as BasicUserInfo).PersonID;
            // New rows start live; IsDelete 0 is the value every filtered read looks for.
            pEntity.IsDelete = 0;
            // The column list and the placeholder list must stay in the same order, with one
            // placeholder per column and 13 entries in each.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into [TS17_01_WePageVideo](");
			sbSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[WePageID],[VType],[Title],[FrontImgUrl],[VideoUrl],[VideoName])");
            sbSql.Append(" values (");
            sbSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@WePageID,@VType,@Title,@FrontImgUrl,@VideoUrl,@VideoName" );
            sbSql.Append(");");
			// Placeholders bind by name, but the values below are assigned by array index, so
			// inserting a parameter in the middle of this array shifts every index after it.
			SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
                    new SqlParameter("@SchoolID", SqlDbType.VarChar,50),					
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
                    new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),					
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
                    new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),					
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
                    new SqlParameter("@WePageID", SqlDbType.VarChar,50),					
					new SqlParameter("@VType", SqlDbType.VarChar,50),
                    new SqlParameter("@Title", SqlDbType.VarChar,500),					
					new SqlParameter("@FrontImgUrl", SqlDbType.VarChar,150),
                    new SqlParameter("@VideoUrl", SqlDbType.VarChar,150),					
					new SqlParameter("@VideoName", SqlDbType.VarChar,500)};
			// TID is taken from the entity as given; nothing here generates a key, so the caller
			// must supply it.
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.WePageID;
			parameters[8].Value = pEntity.VType;
			parameters[9].Value = pEntity.Title;
			parameters[10].Value = pEntity.FrontImgUrl;
			parameters[11].Value = pEntity.VideoUrl;
			parameters[12].Value = pEntity.VideoName;

            // The IDbTransaction is cast to SqlTransaction, so a transaction from another provider
            // throws InvalidCastException here.
            if (pTran != null)
            {
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
				SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
		}
		#endregion //增加操作

		#region //读取操作
        /// <summary>
        /// 按照主键从底层数据库中加载某一个实体的信息.
        /// </summary>
        /// <param name="pID">主键</param>
        public TS17_01_WePageVideoInfo GetByID(Guid? pID)
        {
			// A missing key returns null without touching the database, which is the same result
			// as a key that matches no row.
			if(pID.HasValue==false)
			{
				return null;
			}
            
            // The Guid text and the current SchoolID are formatted straight into the statement
            // text. The row must also be live and belong to the current school, so a soft-deleted
            // row or one from another school gives null.
            string strID = pID.ToString();
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat("select * from [TS17_01_WePageVideo] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strID,(CurrentUserInfo as BasicUserInfo).SchoolID);

			TS17_01_WePageVideoInfo instance = null;
            // The read runs outside any transaction because this method takes none.
            using (SqlDataReader reader = SQLHelper.ExecuteReader( sbSql.ToString()))
            {
                // Only the first row is mapped, because the break stops the loop after it.
                while (reader.Read())
                {
                    Load(reader,out instance);
                    break;
                }
            }
            return instance;
		}
        /// <summary>
        /// 按照主键从底层数据库中加载某一个实体的信息.
        /// </summary>
        /// <param name="pID">主键</param>
        TS17_01_WePageVideoInfo ICRUDable<TS17_01_WePageVideoInfo>.GetByID(object pID)
        {
            // Unboxing accepts a boxed Guid or null; a null key then returns null, and any other
            // key type throws InvalidCastException before a query runs.
            Guid? id = (Guid?)pID;
            return GetByID(id);
        }

        /// <summary>
		/// 读取TS17_01_WePageVideo的所有实例(该方法慎用,当对象数量很多时会影响性能,除非带有条件的查询)
		/// </summary>
		public TS17_01_WePageVideoInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder sbSql = new StringBuilder();
           
            // Both branches keep the school filter; the flag only decides whether rows with
            // IsDelete other than 0 are included.
            if (pIncludeDeleted) //include deleted records
            {
                sbSql.AppendFormat("select * from [TS17_01_WePageVideo] where 1=1  and SchoolID='{0}'", (CurrentUserInfo as BasicUserInfo).SchoolID);
            }
            else//without deleted records
            {
                sbSql.AppendFormat("select * from [TS17_01_WePageVideo] where IsDelete=0  and SchoolID='{0}'", (CurrentUserInfo as BasicUserInfo).SchoolID);
            }
            

            // Rows come back in whatever order the server returns them, since no ORDER BY is
            // given; an empty result gives an empty array, not null.
            List<TS17_01_WePageVideoInfo> list = new List<TS17_01_WePageVideoInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    TS17_01_WePageVideoInfo instance;
                    Load(reader,out instance);
                    list.Add(instance);
                }
            }
            return list.ToArray();
		}
        /// <summary>
		/// 读取TS17_01_WePageVideo的所有实例(该方法慎用,当对象数量很多时会影响性能,除非带有条件的查询)
		/// </summary>
		public TS17_01_WePageVideoInfo[] GetAll()
        {
            // The parameterless form excludes soft-deleted rows.
            return GetAll(false);
        }

        #endregion //读取操作

		#region //更新操作
        /// <summary>
        /// 将实体的当前状态信息保存到底层数据库.
        /// </summary>
        /// <param name="pEntity">TS17_01_WePageVideo的实例</param>
        /// <param name="pTran">外部共享的事务</param>
		public void Update(TS17_01_WePageVideoInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if(pEntity==null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            
            // As in Create, the school and last-update audit fields are overwritten from the
            // current user. CreateDateTime, CreatePersonID and IsDelete are not in the SET list,
            // so an update neither changes the creation stamp nor revives a deleted row.
            pEntity.SchoolID = (CurrentUserInfo as BasicUserInfo).SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = (CurrentUserInfo as BasicUserInfo).PersonID;
            // Every editable column is written, so a property left null on the entity stores NULL
            // in its column; UpdateNotNull is the form that leaves such columns unchanged.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [TS17_01_WePageVideo] set ");
			sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[WePageID]=@WePageID,[VType]=@VType,[Title]=@Title,[FrontImgUrl]=@FrontImgUrl,[VideoUrl]=@VideoUrl,[VideoName]=@VideoName");
            // The SchoolID condition limits the update to the current school. A TID belonging to
            // another school, or to no row, changes zero rows and raises nothing, because the
            // affected-row count is not checked.
            sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            
            // Values are again set by index below, so this array's order and the assignments must
            // move together.
            SqlParameter[] parameters = {
 		            new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
                    new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),			            
		            new SqlParameter("@WePageID", SqlDbType.VarChar,50),
                    new SqlParameter("@VType", SqlDbType.VarChar,50),			            
		            new SqlParameter("@Title", SqlDbType.VarChar,500),
                    new SqlParameter("@FrontImgUrl", SqlDbType.VarChar,150),			            
		            new SqlParameter("@VideoUrl", SqlDbType.VarChar,150),
                    new SqlParameter("@VideoName", SqlDbType.VarChar,500),			            
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};    
            
		    parameters[0].Value = pEntity.LastUpdateDateTime;
		    parameters[1].Value = pEntity.LastUpdatePersonID;
		    parameters[2].Value = pEntity.WePageID;
		    parameters[3].Value = pEntity.VType;
		    parameters[4].Value = pEntity.Title;
		    parameters[5].Value = pEntity.FrontImgUrl;
		    parameters[6].Value = pEntity.VideoUrl;
		    parameters[7].Value = pEntity.VideoName;
		    parameters[8].Value = pEntity.TID;
		    parameters[9].Value = pEntity.SchoolID;
			
            if (pTran != null)
            {
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
				SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
		}

        /// <summary>
        /// 将实体的当前状态信息保存到底层数据库.
        /// </summary>
        /// <param name="pEntity">TS17_01_WePageVideo的实例</param>
		public void Update(TS17_01_WePageVideoInfo pEntity)
        {
            // Runs without a caller transaction.
            Update(pEntity, null);
        }

        /// <summary>
        /// 将实体的当前状态信息保存到底层数据库.只保存有变化的字段，如果没有变化则不处理，所有属性都没有变化则不更新.
        /// </summary>
        /// <param name="pEntity">TS17_01_WePageVideo的实例</param>
        /// <param name="pTran">外部共享的事务</param>
        public void UpdateNotNull(TS17_01_WePageVideoInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if(pEntity==null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            
            // Same stamping as Update, so the two last-update SET fragments below are built from
            // these stamped values, not from anything the caller passed.
            pEntity.SchoolID = (CurrentUserInfo as BasicUserInfo).SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = (CurrentUserInfo as BasicUserInfo).PersonID;

            bool pendingChange = false;
            System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> listParameter = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();
            
            // Each non-null property adds one "[Column]=@Column," fragment and its parameter,
            // while a null property keeps its stored value. For example, with only Title set and a
            // non-null PersonID, the SET list holds the two last-update columns plus
            // [Title]=@Title.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [TS17_01_WePageVideo] set ");
				 if(pEntity.LastUpdateDateTime!=null){
				     sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,"); 
            		 SqlParameter sp=  new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
			     	 sp.Value = pEntity.LastUpdateDateTime;
                     listParameter.Add(sp);
			         pendingChange=true;;
			     }
			     if(pEntity.LastUpdatePersonID!=null){
				     sbSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,"); 
            		 SqlParameter sp=  new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
			     	 sp.Value = pEntity.LastUpdatePersonID;
                     listParameter.Add(sp);
			         pendingChange=true;;
			     }            
				 if(pEntity.WePageID!=null){
				     sbSql.Append("[WePageID]=@WePageID,"); 
            		 SqlParameter sp=  new SqlParameter("@WePageID", SqlDbType.VarChar,50);
			     	 sp.Value = pEntity.WePageID;
                     listParameter.Add(sp);
			         pendingChange=true;;
			     }
			     if(pEntity.VType!=null){
				     sbSql.Append("[VType]=@VType,"); 
            		 SqlParameter sp=  new SqlParameter("@VType", SqlDbType.VarChar,50);
			     	 sp.Value = pEntity.VType;
                     listParameter.Add(sp);
			         pendingChange=true;;
			     }            
				 if(pEntity.Title!=null){
				     sbSql.Append("[Title]=@Title,"); 
            		 SqlParameter sp=  new SqlParameter("@Title", SqlDbType.VarChar,500);
			     	 sp.Value = pEntity.Title;
                     listParameter.Add(sp);
			         pendingChange=true;;
			     }
			     if(pEntity.FrontImgUrl!=null){
				     sbSql.Append("[FrontImgUrl]=@FrontImgUrl,"); 
            		 SqlParameter sp=  new SqlParameter("@FrontImgUrl", SqlDbType.VarChar,150);
			     	 sp.Value = pEntity.FrontImgUrl;
                     listParameter.Add(sp);
			         pendingChange=true;;
			     }            
				 if(pEntity.VideoUrl!=null){
				     sbSql.Append("[VideoUrl]=@VideoUrl,"); 
            		 SqlParameter sp=  new SqlParameter("@VideoUrl", SqlDbType.VarChar,150);
			     	 sp.Value = pEntity.VideoUrl;
                     listParameter.Add(sp);
			         pendingChange=true;;
			     }
			     if(pEntity.VideoName!=null){
				     sbSql.Append("[VideoName]=@VideoName,"); 
            		 SqlParameter sp=  new SqlParameter("@VideoName", SqlDbType.VarChar,500);
			     	 sp.Value = pEntity.VideoName;
                     listParameter.Add(sp);
			         pendingChange=true;;
			     }            
            
            if(!pendingChange)
            {
                return;//there is no change for this entity, then retutn ,no necessary for update.
            }
            
            // Every fragment ends with a comma, so the last character is dropped before WHERE is
            // appended; this depends on at least one fragment having been added.
            sbSql.Remove(sbSql.Length-1, 1);//remove the last comma.
            sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The key and school parameters go in after the SET parameters; their position in the
            // list does not matter because SQL Server binds them by name.
            SqlParameter pk = new System.Data.SqlClient.SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			pk.Value = pEntity.TID;
			listParameter.Add(pk);
            SqlParameter schoolParameter = new System.Data.SqlClient.SqlParameter("@SchoolID", SqlDbType.VarChar,50);
            // A null SchoolID is sent as an empty string so the parameter always carries a value;
            // such an update then matches only rows whose SchoolID is empty.
            schoolParameter.Value = (object)(CurrentUserInfo as BasicUserInfo).SchoolID ?? string.Empty;
            listParameter.Add(schoolParameter);
			
            if (pTran != null)
            {
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), listParameter.ToArray());
            }
            else
            {
				SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), listParameter.ToArray());
            }
		}

        /// <summary>
        /// 将实体的当前状态信息保存到底层数据库.只保存有变化的字段，如果没有变化则不处理，所有属性都没有变化则不更新.
        /// </summary>
        /// <param name="pEntity">TS17_01_WePageVideo的实例</param>
		public void UpdateNotNull(TS17_01_WePageVideoInfo pEntity)
        {
            // Runs without a caller transaction.
            UpdateNotNull(pEntity, null);
        }
        #endregion //更新操作

		#region //删除操作
		
		/// <summary>
		/// 将实体对应的记录从数据库中删除.
		/// </summary>
		/// <param name="pEntity">TS17_01_WePageVideo的实例</param>
		public void Delete(TS17_01_WePageVideoInfo pEntity)
        {
            // Runs without a caller transaction.
            Delete(pEntity, null);
        }
		/// <summary>
        /// 将实体对应的记录从数据库中删除.
		/// </summary>
		/// <param name="pEntity">TS17_01_WePageVideo的实例</param>
        /// <param name="pTran">外部共享的事务</param>
		public void Delete(TS17_01_WePageVideoInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if(pEntity==null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

            // Delete(Guid?) silently returns on a missing key, but the entity form treats a null
            // TID as a caller error.
            if(pEntity.TID.HasValue==false)
            {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

            // This resolves to the Guid? overload, so no property of the entity other than TID
            // plays a part in the delete.
            Delete(pEntity.TID,pTran);
        }

        /// <summary>
        /// 将主键对应的记录从数据库中删除(逻辑删除)
        /// </summary>
        /// <param name="pID">主键</param>
        /// <param name="pTran">外部共享的事务</param>
        public void Delete(Guid? pID, System.Data.IDbTransaction pTran)
        {
            // A null key is a no-op: nothing is sent to the database.
            if (pID.HasValue == false)
            {
                return;
            }
            StringBuilder sbSql = new StringBuilder();
            // The row stays in the table with IsDelete set to 1, which hides it from GetByID,
            // GetAll(), Query and PagedQuery. The timestamp comes from the database server clock
            // through getdate(), whereas Create and Update use the application clock.
            sbSql.AppendFormat("update [TS17_01_WePageVideo] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The SchoolID parameter confines the delete to the current school, so an ID from
            // another school changes nothing.
            System.Data.SqlClient.SqlParameter[] parameters = {
				new System.Data.SqlClient.SqlParameter{ ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=(CurrentUserInfo as BasicUserInfo).PersonID},
				new System.Data.SqlClient.SqlParameter{ ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar,Size=50,Value=(CurrentUserInfo as BasicUserInfo).SchoolID},
				new System.Data.SqlClient.SqlParameter{ ParameterName="@TID",SqlDbType=System.Data.SqlDbType.UniqueIdentifier,Size=16,Value=pID}
			, };
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sbSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 将主键对应的记录从数据库中删除
        /// </summary>
        /// <param name="pID">主键</param>
        /// <param name="pTran">外部共享的事务</param>
        void ICRUDable<TS17_01_WePageVideoInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
        {
            // Follows the same cast rule as GetByID(object): a boxed Guid or null passes, and
            // anything else throws InvalidCastException.
            Guid? id = (Guid?)pID;
            Delete(id, pTran);
        }

        ///<summary>
        ///将多个实体对应的记录从数据库中批量删除.
        ///</summary>
        ///<param name="pEntities">TS17_01_WePageVideoInfo的实例数组</param>
        ///<param name="pTran">外部共享的事务</param>
        public void Delete(TS17_01_WePageVideoInfo[] pEntities, System.Data.IDbTransaction pTran)
        {
            // Keys are collected first and then all deleted by one statement, so the batch costs a
            // single round trip.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length;i++ )
            {
                // A null element throws before any SQL runs, so an array with a null entry deletes
                // nothing at all.
                if (pEntities[i] ==  null)
                {
                    throw new System.ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            
            Delete(ids, pTran);
        }

		///<summary>
        ///将多个实体对应的记录从数据库中批量删除.
        ///</summary>
        ///<param name="pEntities">TS17_01_WePageVideoInfo的实例数组</param>
        public void Delete(TS17_01_WePageVideoInfo[] pEntities)
        {
            Delete(pEntities,null);
        }

        /// <summary>
        /// 按照主键批量删除.
        /// </summary>
        /// <param name="pIDs">主键</param>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }

        /// <summary>
        /// 按照主键批量删除.
        /// </summary>
        /// <param name="pIDs">主键</param>
        /// <param name="pTran">外部共享的事务</param>
        public void Delete(Guid?[] pIDs, System.Data.IDbTransaction pTran)
        {
            // This check must come first: with no keys, the trailing-comma trim below would call
            // Substring with length -1 and throw.
            if (pIDs == null || pIDs.Length == 0)
            { return; }
 
            StringBuilder sbRowList = new StringBuilder();
            // Each key becomes a quoted literal followed by a comma. For keys g1 and g2 the list
            // reads 'g1','g2', and the trim below drops the last comma to give IN ('g1','g2').
            foreach (Guid? key in pIDs)
            {
                sbRowList.AppendFormat("'{0}',", key.ToString());
            }
            StringBuilder sbSql = new StringBuilder();
        	// This is the same soft-delete update as the single-key form, applied to every listed
        	// key in one statement and still restricted by SchoolID.
        	sbSql.Append("update [TS17_01_WePageVideo] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1" 
			+ " where [TID] in (" + sbRowList.ToString().Substring(0, sbRowList.ToString().Length - 1) 
			+ ") and [SchoolID]=@SchoolID;");
           // The keys are already in the statement text, so only the person and school values are
           // bound as parameters.
           System.Data.SqlClient.SqlParameter[] parameters ={
				new System.Data.SqlClient.SqlParameter{ ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar, Size=50,Value=(CurrentUserInfo as BasicUserInfo).PersonID},
				new System.Data.SqlClient.SqlParameter{ ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar, Size=50,Value=(CurrentUserInfo as BasicUserInfo).SchoolID}
			};
           if (pTran != null)
           {
               SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, System.Data.CommandType.Text, sbSql.ToString(), parameters);
           }
           else
           {
               SQLHelper.ExecuteNonQuery(System.Data.CommandType.Text, sbSql.ToString(), parameters);
           }
        }

        /// <summary>
        /// 按照主键批量删除.
        /// </summary>
        /// <param name="pIDs">主键</param>
        /// <param name="pTran">外部共享的事务</param>
        void ICRUDable<TS17_01_WePageVideoInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
        {
            // Cast unboxes each element as ToArray enumerates: a boxed Guid or null passes, and
            // any other element type throws InvalidCastException before any delete.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, pTran);
        }

        /// <summary>
        /// 按照主键批量删除.
        /// </summary>
        /// <param name="pIDs">主键</param>
        void ICRUDable<TS17_01_WePageVideoInfo>.Delete(object[] pIDs)
        {
            // Runs without a transaction; an empty array ends in the no-op branch of
            // Delete(Guid?[], IDbTransaction).
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, null);
        }

        #endregion //删除操作

		#region //查询操作
        /// <summary>
        /// 根据条件(以AND相连)查询.
        /// </summary>
        /// <param name="pWhereConditions">条件数组</param>
        /// <param name="pOrderBys">条件数组</param>
        public TS17_01_WePageVideoInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder sbSql = new StringBuilder();

            // The fixed filters come first, so whatever SQLUtil.GenerateWhereSentence and
            // GenerateOrderBySentence return is appended after them and must continue this WHERE
            // clause. Soft-deleted rows and rows of other schools are excluded whatever conditions
            // are passed.
            sbSql.AppendFormat("select * from [TS17_01_WePageVideo] where [IsDelete]=0 and [SchoolID]='{0}' ", (CurrentUserInfo as BasicUserInfo).SchoolID);
            sbSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sbSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            // No matching rows gives an empty array.
            List<TS17_01_WePageVideoInfo> list = new List<TS17_01_WePageVideoInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
					TS17_01_WePageVideoInfo instance;
                    Load(reader, out instance);
                    list.Add(instance);
                }
            }
            return list.ToArray();
        }
        #endregion //查询操作

        #region //分页查询
        /// <summary>
        /// 根据条件(以AND相连)分页查询.
        /// </summary>
        /// <param name="pWhereConditions">条件数组</param>
        /// <param name="pOrderBys">条件数组</param>
        /// <param name="pPageSize">一页的行数量</param>
        /// <param name="pCurrentPageIndex">当前页索引(0始)</param>
        public PagedQueryResult<TS17_01_WePageVideoInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder sbSql = new StringBuilder();
            StringBuilder sbCountSql = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();
            // ##ORDERBY## is a placeholder, filled in once the sort list is known. ROW_NUMBER
            // numbers the filtered rows from 1 in that order as ___rn, and the outer select keeps
            // one page of them.
            sbSql.AppendFormat(@"select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [TS17_01_WePageVideo]  where [IsDelete]=0 and [SchoolID]='{0}'  ", (CurrentUserInfo as BasicUserInfo).SchoolID);
            // The count query carries the same fixed filters and, below, the same conditions, so
            // RowCount and PageCount describe the same set the page is cut from.
            sbCountSql.AppendFormat(@"select count(1) from [TS17_01_WePageVideo]  where [IsDelete]=0 and [SchoolID]='{0}'  ", (CurrentUserInfo as BasicUserInfo).SchoolID);

            // Conditions are ANDed in array order, and a null array adds none. Each GetExpression
            // result is inserted as SQL text into both statements.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    sbSql.AppendFormat(" and {0}", condition.GetExpression());
                    sbCountSql.AppendFormat(" and {0}", condition.GetExpression());
                }
            }

            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy order in pOrderBys)
                {
                    // Each OrderBy becomes "[Field] asc" or "[Field] desc". A ] inside the name is
                    // doubled so the name stays one bracketed identifier, and a null name gives
                    // []. Any direction other than Asc sorts descending.
                    sbOrder.AppendFormat("[{0}] {1},", (order.FieldName ?? string.Empty).Replace("]", "]]"), order.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Removes the comma after the last sort entry.
                sbOrder.Remove(sbOrder.Length - 1, 1);
            }
            else
            {
                // ROW_NUMBER() OVER requires an ORDER BY, so when no sort is given, descending TID
                // fills the placeholder.
                sbOrder.AppendFormat("[TID] desc");//default order by pk column,just for suit for the paged sql.If no this line , then if just like select top [pageSize] * from [TS33_MP3TrackInfo] where [_rn]>@pageindex then it will throw an exception.
            }
            sbSql.Replace("##ORDERBY##", sbOrder.ToString());
            // The lower page bound is exclusive and the upper one inclusive: with pPageSize 10 and
            // pCurrentPageIndex 2 the filter is ___rn > 20 and ___rn <= 30, which is rows 21 to
            // 30. A page index past the end gives an empty Entities array.
            sbSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<TS17_01_WePageVideoInfo> result = new PagedQueryResult<TS17_01_WePageVideoInfo>();
            List<TS17_01_WePageVideoInfo> list = new List<TS17_01_WePageVideoInfo>();
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
					TS17_01_WePageVideoInfo instance;
                    Load(reader,out instance);
                    list.Add(instance);
                }
            }
            // Entities is set before the count runs, so if the count query throws, the page
            // already read is lost with the exception.
            result.Entities = list.ToArray();

            // The count is a second statement, run after the page reader has been closed.
            int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(sbCountSql.ToString()));
            result.RowCount = rowCount;
            int remains;
            // PageCount rounds up: 25 rows with a page size of 10 give quotient 2 and remainder 5,
            // so 3 pages, and 0 rows give 0 pages. A pPageSize of 0 makes DivRem throw
            // DivideByZeroException after the page query has already run.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out remains);
            if (remains > 0)
            {
                result.PageCount++;
            }

            return result;
        }
        #endregion

        #region //实体对应的组合查询等相关操作
        /// <summary>
        /// 查询(实体对应扩展方法)
        /// </summary>
		/// <param name="pQueryEntity">TS17_01_WePageVideo的实例</param>
        /// <param name="pOrderBys">条件数组</param>
        public TS17_01_WePageVideoInfo[] QueryByEntity(TS17_01_WePageVideoInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // The entity's set properties become equality conditions, which are passed to Query
            // together with the caller's sort.
            IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);
 
            return Query(wheres, pOrderBys);
        }
        /// <summary>
        /// 查询(实体对应扩展方法)
        /// </summary>
		/// <param name="pQueryEntity">TS17_01_WePageVideo的实例</param>
        /// <param name="pOrderBys">条件数组</param>
        /// <param name="pPageSize">一页的行数量</param>
        /// <param name="pCurrentPageIndex">当前页索引(0始)</param>
        public PagedQueryResult<TS17_01_WePageVideoInfo> PagedQueryByEntity(TS17_01_WePageVideoInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion as QueryByEntity, then handed to PagedQuery with the paging
            // arguments.
            IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);

            return PagedQuery(wheres, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 根据实体类对象获取查询条件(公共方法)
        /// </summary>
        /// <param name="pQueryEntity">TS17_01_WePageVideo的实例</param>
		public static IWhereCondition[] GetWhereConditionByEntity(TS17_01_WePageVideoInfo pQueryEntity)
        {
            // Only properties that have a value become conditions, each an EqualsCondition on the
            // column of the same name, later ANDed. SchoolID and IsDelete are not turned into
            // conditions, since Query and PagedQuery already filter on them. An entity with no
            // property set gives an empty array, so every live row of the school matches; a null
            // pQueryEntity throws NullReferenceException at the first property read.
            System.Collections.Generic.List<global::DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition> conditions = new System.Collections.Generic.List<global::DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition>();
            
			if (pQueryEntity.TID.HasValue)
			{
				conditions.Add(new global::DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
			
			if (pQueryEntity.CreateDateTime.HasValue)
			{
				conditions.Add(new global::DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
			
			if (pQueryEntity.CreatePersonID != null)
			{
				conditions.Add(new global::DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
			
			if (pQueryEntity.LastUpdateDateTime.HasValue)
			{
				conditions.Add(new global::DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
			
			if (pQueryEntity.LastUpdatePersonID != null)
			{
				conditions.Add(new global::DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
			
			if (pQueryEntity.WePageID != null)
			{
				conditions.Add(new global::DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "WePageID", Value = pQueryEntity.WePageID });
			}
			
			if (pQueryEntity.VType != null)
			{
				conditions.Add(new global::DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "VType", Value = pQueryEntity.VType });
			}
			
			if (pQueryEntity.Title != null)
			{
				conditions.Add(new global::DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "Title", Value = pQueryEntity.Title });
			}
			
			if (pQueryEntity.FrontImgUrl != null)
			{
				conditions.Add(new global::DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "FrontImgUrl", Value = pQueryEntity.FrontImgUrl });
			}
			
			if (pQueryEntity.VideoUrl != null)
			{
				conditions.Add(new global::DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "VideoUrl", Value = pQueryEntity.VideoUrl });
			}
			
			if (pQueryEntity.VideoName != null)
			{
				conditions.Add(new global::DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "VideoName", Value = pQueryEntity.VideoName });
			}
			

			return conditions.ToArray();
		}
        #endregion


		#region //从DataReader中构造实体对像(注意:加载顺序和数据库表中一致)

		/// <summary>
		/// 从DataReader中构造实体对像(注意:加载顺序和数据库表中一致)
		/// </summary>
		/// <param name="pReader">该方法结束后并不会颗DataReader关闭</param>
		public static void Load(IDataReader pReader, out TS17_01_WePageVideoInfo pInstance)
		{
			// Each call creates a new instance, so the out parameter never carries values over
			// from a previous row.
			pInstance=new TS17_01_WePageVideoInfo();


			pInstance.PersistenceHandle=new global::DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();//给新读取的实例附加PersistenceHandle
			pInstance.PersistenceHandle.Load();//刚刚通过数据库查询得到的实例，初始化时把状态置为Consistent。
			

			// Columns are looked up by name, so their position in the result set does not matter,
			// but each must be present; on a SqlDataReader a missing name throws
			// IndexOutOfRangeException. A DBNull leaves the property at its default, which is null
			// for these nullable and reference types.
			if (pReader["TID"] != System.DBNull.Value)
			{
				// The casts unbox directly, so the column types must match exactly:
				// uniqueidentifier for TID and datetime for the two timestamps.
				pInstance.TID = (Guid?)pReader["TID"];
			}
			
			if (pReader["SchoolID"] != System.DBNull.Value)
			{
				pInstance.SchoolID = (String)pReader["SchoolID"];
			}
			
			if (pReader["CreateDateTime"] != System.DBNull.Value)
			{
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			}
			
			if (pReader["CreatePersonID"] != System.DBNull.Value)
			{
				pInstance.CreatePersonID = (String)pReader["CreatePersonID"];
			}
			
			if (pReader["LastUpdateDateTime"] != System.DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			}
			
			if (pReader["LastUpdatePersonID"] != System.DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (String)pReader["LastUpdatePersonID"];
			}
			
			if (pReader["IsDelete"] != System.DBNull.Value)
			{
				// IsDelete must come back as a 32-bit int; a boxed Int16 or Int64 fails this
				// unboxing cast with InvalidCastException.
				pInstance.IsDelete = (Int32?)pReader["IsDelete"];
			}
			
			if (pReader["WePageID"] != System.DBNull.Value)
			{
				pInstance.WePageID = (String)pReader["WePageID"];
			}
			
			if (pReader["VType"] != System.DBNull.Value)
			{
				pInstance.VType = (String)pReader["VType"];
			}
			
			if (pReader["Title"] != System.DBNull.Value)
			{
				pInstance.Title = (String)pReader["Title"];
			}
			
			if (pReader["FrontImgUrl"] != System.DBNull.Value)
			{
				pInstance.FrontImgUrl = (String)pReader["FrontImgUrl"];
			}
			
			if (pReader["VideoUrl"] != System.DBNull.Value)
			{
				pInstance.VideoUrl = (String)pReader["VideoUrl"];
			}
			
			if (pReader["VideoName"] != System.DBNull.Value)
			{
				pInstance.VideoName = (String)pReader["VideoName"];
			}
			
		}

		#endregion //从DataReader中构造实体对像
    }
}
