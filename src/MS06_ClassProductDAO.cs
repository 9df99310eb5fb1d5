/*
 * Maps rows of the MS06_ClassProduct table to MS06_ClassProductInfo entities and back, and every
 * statement is limited to the SchoolID of the user given to the constructor. Writes use insert and
 * update statements with typed SqlParameter arrays. They run inside the caller's transaction when
 * one is passed, or on their own when it is null. Deleting never removes a row: it sets IsDelete
 * to 1 and stamps the last-update columns, and every read except GetAll(true) filters on
 * IsDelete=0. Every read passes each reader row through the static Load method, and the
 * entity-based queries first turn the entity's non-null properties into equality conditions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL
{
    /// <summary>
    /// Implements both the CRUD and the query contracts for MS06_ClassProductInfo. The explicit
    /// members that take object keys cast them to Guid? and forward to the typed overloads below.
    /// </summary>
    public  class MS06_ClassProductDAO : BaseWSDAO, ICRUDable<MS06_ClassProductInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS06_ClassProductInfo>
    {
        /// <summary>
        /// The user info goes to the base class, and every method below reads SchoolID and PersonID
        /// from CurrentUserInfo. So the school and the person recorded on writes come from here,
        /// not from the entity.
        /// </summary>
        public MS06_ClassProductDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }
		#region Create

       /// <summary>
        /// 新添
        /// </summary>
        /// <param name="pEntity"></param>
        public void Create(MS06_ClassProductInfo pEntity)
        {
            // Passing null as the transaction makes the insert use the helper overload that takes
            // no transaction.
            Create(pEntity,null);
        }
        /// <summary>
        /// 新添
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void Create(MS06_ClassProductInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			// The audit and ownership columns are written onto the passed entity itself. After the
			// call, the caller's object holds the stored SchoolID, timestamps and person IDs, and
			// any values the caller had put there are replaced.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			// New rows always start as not deleted (0); the delete methods later change this to 1.
			pEntity.IsDelete=0;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [MS06_ClassProduct](");			
            // The key column is filled from pEntity.TID as given; no key value is generated here,
            // so the caller sets TID before calling.
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ProductName],[ClassID],[ClassPrice],[ClassNum],[BeginDate],[EndDate],[IsPackage],[ProductID])");			
            strSql.Append(" values (");			
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ProductName,@ClassID,@ClassPrice,@ClassNum,@BeginDate,@EndDate,@IsPackage,@ProductID);");			
            // Positions in this array matter because the lines below assign values by index: 0 is
            // @TID, 1 is @SchoolID, and so on through 14 for @ProductID. Adding a column means
            // editing the column list, the values list, this array and the indexed assignments
            // together.
            SqlParameter[] sqlparams = new SqlParameter[]{
				new SqlParameter( "@TID",   SqlDbType.UniqueIdentifier,16),
				new SqlParameter( "@SchoolID",  SqlDbType.VarChar,50),
				new SqlParameter( "@CreateDateTime",  SqlDbType.DateTime,8),
				new SqlParameter( "@CreatePersonID",  SqlDbType.VarChar,50),
				new SqlParameter( "@LastUpdateDateTime",  SqlDbType.DateTime,8),
				new SqlParameter( "@LastUpdatePersonID",  SqlDbType.VarChar,50),
				new SqlParameter( "@IsDelete",  SqlDbType.Int,4),
				new SqlParameter( "@ProductName",  SqlDbType.VarChar,150),
				new SqlParameter( "@ClassID",  SqlDbType.Int,4),
				new SqlParameter( "@ClassPrice",  SqlDbType.Money,8),
				new SqlParameter( "@ClassNum",  SqlDbType.Int,4),
				new SqlParameter( "@BeginDate",  SqlDbType.DateTime,8),
				new SqlParameter( "@EndDate",  SqlDbType.DateTime,8),
				new SqlParameter( "@IsPackage",  SqlDbType.Int,4),
				new SqlParameter( "@ProductID",  SqlDbType.VarChar,50)
			};			
            // Each index here matches the parameter declared at the same position in the array
            // above.
            sqlparams[0].Value = pEntity.TID;
            sqlparams[1].Value = pEntity.SchoolID;
            sqlparams[2].Value = pEntity.CreateDateTime;
            sqlparams[3].Value = pEntity.CreatePersonID;
            sqlparams[4].Value = pEntity.LastUpdateDateTime;
            sqlparams[5].Value = pEntity.LastUpdatePersonID;
            sqlparams[6].Value = pEntity.IsDelete;
            sqlparams[7].Value = pEntity.ProductName;
            sqlparams[8].Value = pEntity.ClassID;
            sqlparams[9].Value = pEntity.ClassPrice;
            sqlparams[10].Value = pEntity.ClassNum;
            sqlparams[11].Value = pEntity.BeginDate;
            sqlparams[12].Value = pEntity.EndDate;
            sqlparams[13].Value = pEntity.IsPackage;
            sqlparams[14].Value = pEntity.ProductID;
            // A non-null transaction is cast to SqlTransaction, so passing any other
            // IDbTransaction implementation throws InvalidCastException before the statement runs.
            if (pTran != null) {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), sqlparams);
            } else {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), sqlparams);
            }
		}
		#endregion
		
		#region Retrieve

		/// <summary>
		/// 根据ID获得记录
		/// </summary>
		/// <param name="pID"></param>
		/// <returns></returns>
		public MS06_ClassProductInfo GetByID(Guid? pID)
		{
			// A null ID returns null without a query. This is the same result the method gives for
			// an ID that matches no live row.
			if (pID == null)
			{
				return null;
			}
			string id=pID.ToString();

            StringBuilder strSql = new StringBuilder();
            // Only non-deleted rows of the current school are searched, so a soft-deleted row, or
            // one that belongs to another school, also yields null. The Guid's string form and the
            // SchoolID are formatted straight into the SQL text.
            strSql.AppendFormat("select * from [MS06_ClassProduct] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id, CurrentUserInfo.SchoolID);
            MS06_ClassProductInfo model = null;
            using (SqlDataReader dataReader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is loaded, because the break leaves the loop after one read.
                // model stays null when the reader returns no rows.
                while (dataReader.Read())
                {
                    Load(dataReader, out model);
                    break;
                }
            }
			return model;
		}
	    /// <summary>
	    /// Explicit interface form. Unboxing to Guid? accepts a boxed Guid or null; any other boxed
	    /// type throws InvalidCastException.
	    /// </summary>
	    MS06_ClassProductInfo ICRUDable<MS06_ClassProductInfo>.GetByID(object pID)
        {
            Guid? pKeyFiledValue = (Guid?)pID;
            return GetByID(pKeyFiledValue);
        }
		/// <summary>
        /// 获得所有实体
		/// </summary>
        /// <param name="pIncludeDeleted">是否包含删除的记录</param>
		/// <returns>实体数组</returns>
        public MS06_ClassProductInfo[] GetAll(bool pIncludeDeleted)
		{
            StringBuilder strSql = new StringBuilder();
            // When pIncludeDeleted is true, the 1=1 condition stands in for the IsDelete filter,
            // so the school's soft-deleted rows are returned as well.
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [MS06_ClassProduct] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [MS06_ClassProduct] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            // If the school has no matching rows, the result is an empty array rather than null.
            List<MS06_ClassProductInfo> entityList = new List<MS06_ClassProductInfo>();
            using (SqlDataReader dataReader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dataReader.Read())
                {
                    MS06_ClassProductInfo model;
                    Load(dataReader, out model);
                    entityList.Add(model);
                }
            }

            return entityList.ToArray();
		}

        /// <summary>
        /// The parameterless form returns only live rows.
        /// </summary>
        public MS06_ClassProductInfo[] GetAll()
        {
            return GetAll(false);
        }

		#endregion
		
		#region Update

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void Update(MS06_ClassProductInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			// Like Create, this stamps SchoolID and the last-update pair onto the passed entity
			// before the statement is built.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS06_ClassProduct] set ");
			// CreateDateTime, CreatePersonID, SchoolID and IsDelete are not in this set list. An
			// update therefore never changes the creation audit, the owning school or the deletion
			// state. Every other listed column is written from the entity, whether or not the
			// caller changed it.
			strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ProductName]=@ProductName,[ClassID]=@ClassID,[ClassPrice]=@ClassPrice,[ClassNum]=@ClassNum,[BeginDate]=@BeginDate,[EndDate]=@EndDate,[IsPackage]=@IsPackage,[ProductID]=@ProductID");          			
            // The where clause matches both TID and SchoolID, so a TID from another school updates
            // zero rows. No error follows, because the affected-row count is not checked.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");			
            // The order here differs from Create: TID sits at index 10 and SchoolID at 11, with
            // SchoolID's value set inline. So only indexes 0 to 10 are filled below.
            SqlParameter[] sqlparams = new SqlParameter[]{
				new SqlParameter( "@LastUpdateDateTime",  SqlDbType.DateTime,8),
				new SqlParameter( "@LastUpdatePersonID",  SqlDbType.VarChar,50),
				new SqlParameter( "@ProductName",  SqlDbType.VarChar,150),
				new SqlParameter( "@ClassID",  SqlDbType.Int,4),
				new SqlParameter( "@ClassPrice",  SqlDbType.Money,8),
				new SqlParameter( "@ClassNum",  SqlDbType.Int,4),
				new SqlParameter( "@BeginDate",  SqlDbType.DateTime,8),
				new SqlParameter( "@EndDate",  SqlDbType.DateTime,8),
				new SqlParameter( "@IsPackage",  SqlDbType.Int,4),
				new SqlParameter( "@ProductID",  SqlDbType.VarChar,50),
				new SqlParameter( "@TID",   SqlDbType.UniqueIdentifier,16),
				new SqlParameter( "@SchoolID",  SqlDbType.VarChar,50){Value=CurrentUserInfo.SchoolID}};			
            sqlparams[0].Value = pEntity.LastUpdateDateTime;
            sqlparams[1].Value = pEntity.LastUpdatePersonID;
            sqlparams[2].Value = pEntity.ProductName;
            sqlparams[3].Value = pEntity.ClassID;
            sqlparams[4].Value = pEntity.ClassPrice;
            sqlparams[5].Value = pEntity.ClassNum;
            sqlparams[6].Value = pEntity.BeginDate;
            sqlparams[7].Value = pEntity.EndDate;
            sqlparams[8].Value = pEntity.IsPackage;
            sqlparams[9].Value = pEntity.ProductID;
            // TID is the only key binding taken from the entity; the school binding was already
            // set from CurrentUserInfo in the array.
            sqlparams[10].Value = pEntity.TID;
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), sqlparams);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), sqlparams);
            }
		}

        /// <summary>
        /// Runs the full update without a transaction.
        /// </summary>
        public void Update(MS06_ClassProductInfo pEntity)
        {
            Update(pEntity, null);
        }

		/// <summary>
		/// 更新不包含空值的字段
		/// </summary>
		/// <param name="pEntity"></param>
        /// <param name="pTran"></param>
        public void UpdateNotNull(MS06_ClassProductInfo pEntity, IDbTransaction pTran)
		{

            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			// SchoolID is set on the entity here, but the where parameter below reads it again
			// from CurrentUserInfo.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;



				// Records whether at least one set clause was appended. The early return below
				// depends on it.
				bool modified=false;
				List<SqlParameter> sqlparamslist=new List<SqlParameter>();
				StringBuilder strSql = new StringBuilder();
				strSql.Append("update [MS06_ClassProduct] set ");
				// For each property, a non-null value appends a "column=@column," fragment and a
				// matching parameter; a null value leaves that column unchanged in the row. Unlike
				// Update, this method therefore cannot set a column to NULL.
				if(pEntity.LastUpdateDateTime!= null)
				{
					strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
					SqlParameter newparam= new SqlParameter( "@LastUpdateDateTime",  SqlDbType.DateTime,8);newparam.Value = pEntity.LastUpdateDateTime;sqlparamslist.Add(newparam);
					 modified=true;
				}
				if(pEntity.LastUpdatePersonID!= null)
				{
					strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
					SqlParameter newparam= new SqlParameter( "@LastUpdatePersonID",  SqlDbType.VarChar,50);newparam.Value = pEntity.LastUpdatePersonID;sqlparamslist.Add(newparam);
					 modified=true;
				}
				// Example: with PersonID set and only ProductName and ClassPrice given on the
				// entity, the set list becomes [LastUpdateDateTime], [LastUpdatePersonID],
				// [ProductName], [ClassPrice], and four parameters are collected before the key
				// ones are added.
				if(pEntity.ProductName!= null)
				{
					strSql.Append("[ProductName]=@ProductName,");
					SqlParameter newparam= new SqlParameter( "@ProductName",  SqlDbType.VarChar,150);newparam.Value = pEntity.ProductName;sqlparamslist.Add(newparam);
					 modified=true;
				}
				if(pEntity.ClassID!= null)
				{
					strSql.Append("[ClassID]=@ClassID,");
					SqlParameter newparam= new SqlParameter( "@ClassID",  SqlDbType.Int,4);newparam.Value = pEntity.ClassID;sqlparamslist.Add(newparam);
					 modified=true;
				}
				if(pEntity.ClassPrice!= null)
				{
					strSql.Append("[ClassPrice]=@ClassPrice,");
					SqlParameter newparam= new SqlParameter( "@ClassPrice",  SqlDbType.Money,8);newparam.Value = pEntity.ClassPrice;sqlparamslist.Add(newparam);
					 modified=true;
				}
				if(pEntity.ClassNum!= null)
				{
					strSql.Append("[ClassNum]=@ClassNum,");
					SqlParameter newparam= new SqlParameter( "@ClassNum",  SqlDbType.Int,4);newparam.Value = pEntity.ClassNum;sqlparamslist.Add(newparam);
					 modified=true;
				}
				if(pEntity.BeginDate!= null)
				{
					strSql.Append("[BeginDate]=@BeginDate,");
					SqlParameter newparam= new SqlParameter( "@BeginDate",  SqlDbType.DateTime,8);newparam.Value = pEntity.BeginDate;sqlparamslist.Add(newparam);
					 modified=true;
				}
				if(pEntity.EndDate!= null)
				{
					strSql.Append("[EndDate]=@EndDate,");
					SqlParameter newparam= new SqlParameter( "@EndDate",  SqlDbType.DateTime,8);newparam.Value = pEntity.EndDate;sqlparamslist.Add(newparam);
					 modified=true;
				}
				if(pEntity.IsPackage!= null)
				{
					strSql.Append("[IsPackage]=@IsPackage,");
					SqlParameter newparam= new SqlParameter( "@IsPackage",  SqlDbType.Int,4);newparam.Value = pEntity.IsPackage;sqlparamslist.Add(newparam);
					 modified=true;
				}
				if(pEntity.ProductID!= null)
				{
					strSql.Append("[ProductID]=@ProductID,");
					SqlParameter newparam= new SqlParameter( "@ProductID",  SqlDbType.VarChar,50);newparam.Value = pEntity.ProductID;sqlparamslist.Add(newparam);
					 modified=true;
				}
				// With no set clause there is no valid statement to run, so the method returns
				// without touching the database.
				if(!modified){return;}

				// Every fragment ends with a comma, so the last character is removed before the
				// where clause is added; for example "...[ClassID]=@ClassID," becomes
				// "...[ClassID]=@ClassID".
				strSql=strSql.Remove(strSql.Length-1,1);

				strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

				// The key and school parameters go last in the list. SqlClient binds named
				// parameters by name, so their position does not have to match their place in the
				// text.
				SqlParameter sqlparam= new SqlParameter( "@TID",   SqlDbType.UniqueIdentifier,16);sqlparam.Value = pEntity.TID;sqlparamslist.Add(sqlparam);
				SqlParameter schoolparam= new SqlParameter( "@SchoolID",   SqlDbType.VarChar,50);schoolparam.Value = CurrentUserInfo.SchoolID;sqlparamslist.Add(schoolparam);

                    if (pTran != null) {
                        SQLHelper.ExecuteNonQuery((SqlTransaction)pTran , CommandType.Text, strSql.ToString(), sqlparamslist.ToArray());
                    } else {
                        SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), sqlparamslist.ToArray());
                    }
		}
        /// <summary>
        /// Runs the partial update without a transaction.
        /// </summary>
        public void UpdateNotNull(MS06_ClassProductInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
		}
		#endregion
		
		#region Delete
        /// <summary>
        /// Soft-deletes one entity without a transaction.
        /// </summary>
        public void Delete(MS06_ClassProductInfo pEntity)
        {
            Delete(pEntity, null);
        }

       
        public void Delete(MS06_ClassProductInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // A null key is rejected here with ArgumentException, while calling the Guid? overload
            // directly with null just returns.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // The rest of the entity is ignored; only its TID decides which row is marked.
            Delete(pEntity.TID, pTran);
        }

		/// <summary>
		/// 根据ID删除一个记录
		/// </summary>
		/// <param name="pID"></param>
        /// <param name="pTran"></param>
        public void Delete(Guid? pID,IDbTransaction pTran)
		{
            // A null ID does nothing.
            if (pID == null)
            {
                return;
            }
			StringBuilder strSql=new StringBuilder();			
            // Soft delete: the row stays and IsDelete becomes 1. LastUpdateDateTime comes from the
            // database server's getdate(), while Create and Update use the application's
            // DateTime.Now.
            strSql.AppendFormat("update [MS06_ClassProduct] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] sqlparams = {
                    new SqlParameter  ("@LastUpdatePersonID",  SqlDbType.NVarChar  ,50   ){Value=CurrentUserInfo.PersonID},
					new SqlParameter  	("@SchoolID",  SqlDbType.VarChar   ,50        ){Value=CurrentUserInfo.SchoolID},
					new SqlParameter  	("@TID",  SqlDbType.UniqueIdentifier   ,16        ){Value=pID}};
            // The same transaction rule applies here as in Create: a non-null pTran must be a
            // SqlTransaction.
            if (pTran != null) {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), sqlparams);
            } else {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), sqlparams);
            }
		}
        /// <summary>
        /// Explicit interface form. The object key must be a boxed Guid or null, or the unboxing
        /// cast throws.
        /// </summary>
        void ICRUDable<MS06_ClassProductInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? pKeyFiledValue = (Guid?)pID;
            Delete(pKeyFiledValue, pTran);
        }
		/// <summary>
        /// 批量删除一批记录
        /// </summary>
        /// <param name="pTran"></param>
        public void Delete(MS06_ClassProductInfo[] pEntities, IDbTransaction pTran)
        {
            // IDs are collected first so that one statement covers the whole batch. A null element
            // throws before any SQL runs. The array itself must not be null, because its Length is
            // read first.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                // An entity whose TID is null adds a null entry to the array, which is passed on
                // to the Guid?[] overload unchanged.
                ids[i] = pEntities[i].TID;
            }
            Delete(ids, pTran);
        }
        public void Delete(MS06_ClassProductInfo[] pEntities)
        {
            Delete(pEntities, null);
        }

        /// <summary>
        /// Batch soft delete without a transaction.
        /// </summary>
        public void Delete(Guid?[] pIDs) {
            Delete(pIDs, null);
        }

        public void Delete(Guid?[] pIDs, System.Data.IDbTransaction pTran)
        {

            // A null or empty array returns before any SQL runs. This also keeps the
            // trailing-comma trim below from calling Substring with a length of -1.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            StringBuilder strIDs = new StringBuilder();
            // Each ID becomes a quoted literal followed by a comma. For two IDs a and b this
            // builds 'a','b', and the Substring below drops the last comma, so the list reads
            // ('a','b').
            foreach (Guid? id in pIDs)
            {
                strIDs.AppendFormat("'{0}',",id.ToString());
            }
            StringBuilder strSql = new StringBuilder();
            // The SchoolID filter leaves other schools' rows alone even when their IDs are in the
            // list. An ID that appears twice just repeats in the IN list, and its row is still
            // updated once.
            strSql.Append("update [MS06_ClassProduct] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + strIDs.ToString().Substring(0, strIDs.ToString().Length-1) + ") and [SchoolID]=@SchoolID;");
            // Only the person and school are bound as parameters; the IDs are already part of the
            // statement text.
            SqlParameter[] sqlparams = { 
                    new SqlParameter  ("@LastUpdatePersonID",  SqlDbType.NVarChar  ,50   ){Value=CurrentUserInfo.PersonID},
					new SqlParameter  	("@SchoolID",  SqlDbType.VarChar   ,50        ){Value=CurrentUserInfo.SchoolID}};
            if (pTran != null) {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), sqlparams);
            } else {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), sqlparams);
            }

        }

        void ICRUDable<MS06_ClassProductInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element, so every element must be a boxed Guid or null; any
            // other element throws when ToArray enumerates. A null pIDs makes Cast throw
            // ArgumentNullException before the typed overload's null check is reached.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, pTran);
        }

        void ICRUDable<MS06_ClassProductInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above, but the typed overload runs without a transaction.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, null);
        }
		#endregion
		
		#region SimpleQuery
        public MS06_ClassProductInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();
            // The school and live-row filters are fixed. The text from SQLUtil is appended
            // straight after them, first the where conditions and then the ordering.
            strSql.AppendFormat("select * from [MS06_ClassProduct] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<MS06_ClassProductInfo> entityList = new List<MS06_ClassProductInfo>();
            // Each row the reader returns becomes one entity through Load, in the order the
            // statement yields them.
            using (SqlDataReader dataReader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dataReader.Read())
                {
                    MS06_ClassProductInfo model;
                    Load(dataReader, out model);
                    entityList.Add(model);
                }
            }
            return entityList.ToArray();
        }
		#endregion

        #region  Complex Query
        /// <summary>
        /// Complex Query 分页查询
        /// </summary>
        /// <param name="pWhereConditions">The p where conditions.</param>
        /// <param name="pOrderBys">The p order bys.</param>
        /// <param name="pPageSize">Size of the p page.</param>
        /// <param name="pCurrentPageIndex">Index of the p current page.</param>
        /// <returns>PagedQueryResult.</returns>
        public PagedQueryResult<MS06_ClassProductInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex) {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSqlCount = new StringBuilder();
            StringBuilder strOrderBy = new StringBuilder();

            // Each OrderBy becomes "[field] asc" or "[field] desc", and any direction other than
            // Asc produces desc. A ] inside a field name is doubled so the bracketed name stays
            // one identifier. Example: ClassID Asc and BeginDate Desc give "order by [ClassID]
            // asc,[BeginDate] desc" once the last comma is removed.
            if (pOrderBys != null && pOrderBys.Length > 0) {
                strOrderBy.Append("order by ");
                foreach (OrderBy ob in pOrderBys) {
                    strOrderBy.AppendFormat("[{0}] {1},", (ob.FieldName ?? string.Empty).Replace("]", "]]"), (ob.Direction == OrderByDirections.Asc) ? "asc" : "desc");
                }
                strOrderBy.Remove(strOrderBy.Length - 1, 1);
            } else {
                // With no orderings, rows are numbered by TID descending, so row_number always has
                // an order to follow.
                strOrderBy.Append("order by [TID] desc");
            }
            // The inner query numbers the filtered rows from 1 as ___rn in the chosen order. Its
            // where clause is left open so that the conditions below can be appended before the
            // parenthesis is closed.
            strSql.AppendFormat("select * from (select row_number() over({0}) as ___rn,* from [MS06_ClassProduct]  where [IsDelete]=0 and [SchoolID]='{1}'  ", strOrderBy.ToString(), CurrentUserInfo.SchoolID);
            // The count uses the same fixed filters but no paging, so RowCount is the total across
            // all pages.
            strSqlCount.AppendFormat("select count(1) from [MS06_ClassProduct]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            if (pWhereConditions != null) {
                foreach (IWhereCondition wc in pWhereConditions) {
                    // Each condition's expression is appended to both statements, so the page and
                    // the count see the same rows. GetExpression is called once for each
                    // statement.
                    strSql.AppendFormat(" and {0}", wc.GetExpression());
                    strSqlCount.AppendFormat(" and {0}", wc.GetExpression());
                }
            }

            // The page index starts at zero. With pPageSize 20 and pCurrentPageIndex 2 the bounds
            // are ___rn > 40 and ___rn <= 60, which is rows 41 to 60. The outer order by ___rn
            // keeps the requested order within the page.
            strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            PagedQueryResult<MS06_ClassProductInfo> retval = new PagedQueryResult<MS06_ClassProductInfo>();
            List<MS06_ClassProductInfo> entityList = new List<MS06_ClassProductInfo>();
            using (SqlDataReader dataReader = SQLHelper.ExecuteReader(strSql.ToString())) {
                while (dataReader.Read()) {
                    MS06_ClassProductInfo model;
                    Load(dataReader, out model);
                    entityList.Add(model);
                }
            }

            // The page may be shorter than pPageSize on the last page, or empty when the index is
            // past the end.
            retval.Entities = entityList.ToArray();

            // The count is a second, separate query, run after the page has been read.
            int rowcount = Convert.ToInt32(SQLHelper.ExecuteScalar(strSqlCount.ToString()));
            retval.RowCount = rowcount;
            int remainder;
            // PageCount rounds up: 45 rows at page size 20 gives 2 with remainder 5, so 3 pages,
            // while 40 rows gives exactly 2. A pPageSize of 0 makes Math.DivRem throw
            // DivideByZeroException after both queries have already run.
            retval.PageCount = Math.DivRem(rowcount, pPageSize, out remainder);
            if (remainder > 0) {
                retval.PageCount++;
            }
            return retval;

        }
        /// <summary>
        /// Complex Query 查询
        /// </summary>
        /// <param name="pQueryEntity">The p query entity.</param>
        /// <param name="pOrderBys">The p order bys.</param>
        /// <returns>T[].</returns>
        public MS06_ClassProductInfo[] QueryByEntity(MS06_ClassProductInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // The entity works as a query-by-example template. Its non-null properties become
            // equality conditions, and Query then adds the school and live-row filters.
            IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);
            return Query(wheres, pOrderBys);
        }

        /// <summary>
        /// Same template conversion as QueryByEntity, followed by the paged query. For example, a
        /// template with only ClassID set gives that class's live rows one page at a time.
        /// </summary>
        public PagedQueryResult<MS06_ClassProductInfo> PagedQueryByEntity(MS06_ClassProductInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] wheres = GetWhereConditionByEntity(pQueryEntity);
            
            return PagedQuery(wheres, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// Each non-null property adds one EqualsCondition named after its column. SchoolID and
        /// IsDelete never become conditions here; the fixed filters in Query and PagedQuery supply
        /// them. A null pQueryEntity throws NullReferenceException at the first property read.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS06_ClassProductInfo pQueryEntity)
        {
            List<EqualsCondition> whereList = new List<EqualsCondition>();

            // Example: a template with ClassID 5 and IsPackage 1, and everything else null, yields
            // exactly two conditions, ClassID = 5 and IsPackage = 1, in the order of these checks.
            if (pQueryEntity.TID != null) {
                whereList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null) {
                whereList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null) {
                whereList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null) {
                whereList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null) {
                whereList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.ProductName != null) {
                whereList.Add(new EqualsCondition() { FieldName = "ProductName", Value = pQueryEntity.ProductName });
            }
            if (pQueryEntity.ClassID != null) {
                whereList.Add(new EqualsCondition() { FieldName = "ClassID", Value = pQueryEntity.ClassID });
            }
            if (pQueryEntity.ClassPrice != null) {
                whereList.Add(new EqualsCondition() { FieldName = "ClassPrice", Value = pQueryEntity.ClassPrice });
            }
            if (pQueryEntity.ClassNum != null) {
                whereList.Add(new EqualsCondition() { FieldName = "ClassNum", Value = pQueryEntity.ClassNum });
            }
            if (pQueryEntity.BeginDate != null) {
                whereList.Add(new EqualsCondition() { FieldName = "BeginDate", Value = pQueryEntity.BeginDate });
            }
            if (pQueryEntity.EndDate != null) {
                whereList.Add(new EqualsCondition() { FieldName = "EndDate", Value = pQueryEntity.EndDate });
            }
            if (pQueryEntity.IsPackage != null) {
                whereList.Add(new EqualsCondition() { FieldName = "IsPackage", Value = pQueryEntity.IsPackage });
            }
            if (pQueryEntity.ProductID != null) {
                whereList.Add(new EqualsCondition() { FieldName = "ProductID", Value = pQueryEntity.ProductID });
            }
            // A template with every property null gives an empty array. In PagedQueryByEntity this
            // adds no conditions, so all of the school's live rows are paged.
            return whereList.ToArray();
        }
        #endregion

#region Load
	 
        /// <summary>
        /// 将读取的数据转化为实体
        /// </summary>
        /// <param name="pReader">数据读取器</param>
        /// <param name="pInstance">实体</param>
        public static void Load(IDataReader pReader, out MS06_ClassProductInfo pInstance)
        {
            // A new entity is created for each row and given a new PersistenceHandle, whose Load
            // is called before the columns are copied in.
            pInstance = new MS06_ClassProductInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
			// Columns are read by name, so any statement passed to this method must return every
			// column listed here, or the reader throws. The select * in the callers does this, and
			// the paged query's extra ___rn column is simply never read. A DBNull column leaves
			// that property as the new instance had it.
			if (pReader["TID"] != DBNull.Value) {					
				pInstance.TID =(Guid?)pReader["TID"];
			}
			if (pReader["SchoolID"] != DBNull.Value) {					
				pInstance.SchoolID =(string)pReader["SchoolID"];
			}
			if (pReader["CreateDateTime"] != DBNull.Value) {					
				pInstance.CreateDateTime =(DateTime?)pReader["CreateDateTime"];
			}
			if (pReader["CreatePersonID"] != DBNull.Value) {					
				pInstance.CreatePersonID =(string)pReader["CreatePersonID"];
			}
			if (pReader["LastUpdateDateTime"] != DBNull.Value) {					
				pInstance.LastUpdateDateTime =(DateTime?)pReader["LastUpdateDateTime"];
			}
			if (pReader["LastUpdatePersonID"] != DBNull.Value) {					
				pInstance.LastUpdatePersonID =(string)pReader["LastUpdatePersonID"];
			}
			if (pReader["IsDelete"] != DBNull.Value) {					
				// These casts unbox, so each column's SQL type must map to exactly the CLR type
				// named: int for IsDelete, ClassID, ClassNum and IsPackage. A column that returned
				// long or short would throw InvalidCastException here.
				pInstance.IsDelete =(int?)pReader["IsDelete"];
			}
			if (pReader["ProductName"] != DBNull.Value) {					
				pInstance.ProductName =(string)pReader["ProductName"];
			}
			if (pReader["ClassID"] != DBNull.Value) {					
				pInstance.ClassID =(int?)pReader["ClassID"];
			}
			if (pReader["ClassPrice"] != DBNull.Value) {					
				// The money column arrives from SqlClient as decimal, which is why the cast is to
				// decimal?. The Money parameter type in Create and Update writes it back the same
				// way.
				pInstance.ClassPrice =(decimal?)pReader["ClassPrice"];
			}
			if (pReader["ClassNum"] != DBNull.Value) {					
				pInstance.ClassNum =(int?)pReader["ClassNum"];
			}
			if (pReader["BeginDate"] != DBNull.Value) {					
				pInstance.BeginDate =(DateTime?)pReader["BeginDate"];
			}
			if (pReader["EndDate"] != DBNull.Value) {					
				pInstance.EndDate =(DateTime?)pReader["EndDate"];
			}
			if (pReader["IsPackage"] != DBNull.Value) {					
				pInstance.IsPackage =(int?)pReader["IsPackage"];
			}
			if (pReader["ProductID"] != DBNull.Value) {					
				// ProductID is the last mapped column. A new column needs a block here as well as
				// entries in the insert, update, UpdateNotNull and template code above.
				pInstance.ProductID =(string)pReader["ProductID"];
			}
        }
        #endregion        
    }
}
