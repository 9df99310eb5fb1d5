/*
 * Reads and writes rows of the MS45_SchoolCostType table, limited to the school of the current
 * user: each statement either sets SchoolID from CurrentUserInfo or filters on it. Most reads also
 * skip rows whose IsDelete is not 0; GetAll(true) is the one exception. Writes go through
 * SQLHelper.ExecuteNonQuery, on the caller's SqlTransaction when one is given and without one
 * otherwise; the short overloads pass null. Deletes are soft: they set IsDelete to 1 and record
 * who made the change and when. Every row-reading method builds its entities through the static
 * Load, and the by-entity queries turn an entity's non-null fields into equality conditions before
 * handing off to Query or PagedQuery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Data.SqlClient;
using System.Data;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;


namespace DALMERO.DAL
{
    /// <summary>
    /// Implements both the CRUD contract and the query contract for MS45_SchoolCostTypeInfo. The
    /// base class supplies CurrentUserInfo and SQLHelper.
    /// </summary>
    public class MS45_SchoolCostTypeDAO : BaseWSDAO, ICRUDable<MS45_SchoolCostTypeInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS45_SchoolCostTypeInfo>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pUserInfo"></param>
        public MS45_SchoolCostTypeDAO( WSUserInfo pUserInfo )
            : base( pUserInfo )
        {

        }
        #region ICRUDable

        #region Create

        /// <summary>
        /// Runs the insert with no transaction.
        /// </summary>
        public void Create( MS45_SchoolCostTypeInfo pEntity )
        {
            this.Create( pEntity, null );
        }

        /// <summary>
        /// 新增一个MS45_SchoolCostTypeInfo实体
        /// </summary>
        /// <param name="pEntity">MS45_SchoolCostTypeInfo的实体类</param>
        public void Create( MS45_SchoolCostTypeInfo pEntity, IDbTransaction pTran )
        {
            // A null entity is rejected before any field is touched, so nothing is stamped and no
            // SQL runs.
            if ( pEntity == null )
            {
                throw new ArgumentNullException( "pEntity" );
            }
            // SchoolID and the audit fields are overwritten from the current user and the clock,
            // so values the caller set there are ignored and the entity passed in is changed in
            // place. TID is not generated here; the caller must supply it.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            // New rows always start as not deleted. The read methods filter on IsDelete=0, so the
            // row is visible to them straight away.
            pEntity.IsDelete = 0;  //新增是没有删除的

            // All values go in as typed parameters. The order of the parameters array below must
            // match the index assignments that follow it.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [MS45_SchoolCostType](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[TypeID],[TypeName])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@TypeID,@TypeName);");

            // The sizes follow the column types: 16 bytes for a uniqueidentifier, 8 for datetime,
            // 4 for int, and the varchar lengths for the strings.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
new SqlParameter("@IsDelete", SqlDbType.Int,4),
new SqlParameter("@TypeID", SqlDbType.Int,4),
new SqlParameter("@TypeName", SqlDbType.VarChar,150)};
            // Each index here must line up with the parameter declared in the same position above.
            // For example, index 6 is @IsDelete and index 7 is @TypeID.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.TypeID;
            parameters[8].Value = pEntity.TypeName;

            // A supplied transaction must be a SqlTransaction, because the cast throws
            // InvalidCastException for any other IDbTransaction.
            if ( pTran != null )
            {
                this.SQLHelper.ExecuteNonQuery( ( SqlTransaction )pTran, CommandType.Text, strSql.ToString(), parameters );
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery( CommandType.Text, strSql.ToString(), parameters );
            }
        }
        #endregion

        #region GetByID
        /// <summary>
        /// Returns null when no ID is given, when no row matches, or when the row exists but is
        /// soft-deleted or belongs to another school.
        /// </summary>
        public MS45_SchoolCostTypeInfo GetByID( Guid? pID )
        {
            if ( pID == null )
            {
                return null;
            }
            string pIDStr = pID.ToString();
            StringBuilder strSql = new StringBuilder();
            // The ID and SchoolID are written into the SQL text as quoted literals rather than
            // passed as parameters.
            strSql.AppendFormat( "select * from [MS45_SchoolCostType] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", pIDStr,this.CurrentUserInfo.SchoolID );
            MS45_SchoolCostTypeInfo instance = null;
            using ( SqlDataReader reader = this.SQLHelper.ExecuteReader( strSql.ToString() ) )
            {
                // Only the first row is loaded; the break stops the loop after one Load.
                while (reader.Read()) { Load( reader, out instance ); break; }
            }
            return instance;
        }

        /// <summary>
        /// Unboxing to Guid? accepts a boxed Guid or null. Any other type throws
        /// InvalidCastException.
        /// </summary>
        MS45_SchoolCostTypeInfo ICRUDable<MS45_SchoolCostTypeInfo>.GetByID( object pID )
        {
            Guid? tPID = ( Guid? )pID;
            return GetByID( tPID );
        }
        #endregion

        #region GetAll
        /// <summary>
        /// With pIncludeDeleted true the IsDelete filter is dropped, but the SchoolID filter is
        /// kept. The result is an empty array rather than null when no rows match.
        /// </summary>
        public MS45_SchoolCostTypeInfo[] GetAll( bool pIncludeDeleted )
        {
            StringBuilder strSql = new StringBuilder();
            if ( pIncludeDeleted )
            {
                strSql.AppendFormat( "select * from [MS45_SchoolCostType] where 1=1  and SchoolID='{0}'" , this.CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat( "select * from [MS45_SchoolCostType] where IsDelete=0  and SchoolID='{0}'" , this.CurrentUserInfo.SchoolID);
            }
            List<MS45_SchoolCostTypeInfo> tResult = new List<MS45_SchoolCostTypeInfo>();
            using ( SqlDataReader reader = this.SQLHelper.ExecuteReader( strSql.ToString() ) )
            {
                while ( reader.Read() ) { MS45_SchoolCostTypeInfo instance; Load( reader, out instance ); tResult.Add( instance ); }
            }
            return tResult.ToArray();
        }

        /// <summary>
        /// The default excludes soft-deleted rows.
        /// </summary>
        public MS45_SchoolCostTypeInfo[] GetAll()
        {
            return this.GetAll( false );
        }
        #endregion

        #region Update
        /// <summary>
        /// Overwrites every updatable column, including setting TypeID and TypeName to null when
        /// the entity holds null. CreateDateTime, CreatePersonID and IsDelete are never changed
        /// here.
        /// </summary>
        public void Update( MS45_SchoolCostTypeInfo pEntity, IDbTransaction pTran )
        {
            if ( pEntity == null )
            {
                throw new ArgumentNullException( "pEntity" );
            }
            // SchoolID is reset to the current user's school, so the WHERE clause only matches
            // rows of that school. A TID from another school updates nothing, and the affected-row
            // count is not checked.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS45_SchoolCostType] set ");
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[TypeID]=@TypeID,[TypeName]=@TypeName");
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Parameter order here differs from the SET order in the SQL. Only the index
            // assignments below must match this array.
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
new SqlParameter("@TypeID", SqlDbType.Int,4),
new SqlParameter("@TypeName", SqlDbType.VarChar,150),
new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.TypeID;
            parameters[3].Value = pEntity.TypeName;
            parameters[4].Value = pEntity.TID;
            parameters[5].Value = pEntity.SchoolID;

            if ( pTran != null )
            {
                this.SQLHelper.ExecuteNonQuery( ( SqlTransaction )pTran, CommandType.Text, strSql.ToString(), parameters );
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery( CommandType.Text, strSql.ToString(), parameters );
            }
        }


        public void Update( MS45_SchoolCostTypeInfo pEntity )
        {
            Update( pEntity, null );
        }
        #endregion

        #region UpdateNotNull
        /// <summary>
        /// A partial update: only non-null fields go into the SET clause, so a null TypeID or
        /// TypeName leaves the stored value unchanged instead of clearing it.
        /// </summary>
        public void UpdateNotNull( MS45_SchoolCostTypeInfo pEntity, IDbTransaction pTran )
        {
            if ( pEntity == null )
            {
                throw new ArgumentNullException( "pEntity" );
            }
            // LastUpdateDateTime and LastUpdatePersonID are stamped first, so they take part in
            // the null checks below with fresh values.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            // Tracks whether any column was appended. If none was, the method returns without
            // sending SQL.
            bool hasProperty = false;
            List<SqlParameter> tParams = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS45_SchoolCostType] set ");
            // Each block appends "column=@param," and a matching parameter. The trailing comma is
            // removed once all blocks have run.
            if ( pEntity.LastUpdateDateTime != null )
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter tParam = new SqlParameter ("@LastUpdateDateTime", SqlDbType.DateTime,8);
                tParam.Value = pEntity.LastUpdateDateTime;
                tParams.Add( tParam );
                hasProperty = true;
            }
          
            if ( pEntity.LastUpdatePersonID != null )
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter tParam = new SqlParameter ("@LastUpdatePersonID", SqlDbType.VarChar,50);
                tParam.Value = pEntity.LastUpdatePersonID;
                tParams.Add( tParam );
                hasProperty = true;
            }
          
            if ( pEntity.TypeID != null )
            {
                strSql.Append("[TypeID]=@TypeID,");
                SqlParameter tParam = new SqlParameter ("@TypeID", SqlDbType.Int,4);
                tParam.Value = pEntity.TypeID;
                tParams.Add( tParam );
                hasProperty = true;
            }
          
            if ( pEntity.TypeName != null )
            {
                strSql.Append("[TypeName]=@TypeName,");
                SqlParameter tParam = new SqlParameter ("@TypeName", SqlDbType.VarChar,150);
                tParam.Value = pEntity.TypeName;
                tParams.Add( tParam );
                hasProperty = true;
            }
                
            if ( !hasProperty ) { return; }

            // Drops the last comma of the SET list. For example, "set [TypeID]=@TypeID," becomes
            // "set [TypeID]=@TypeID".
            strSql.Remove( strSql.Length - 1, 1 );
            // Unlike Update, SchoolID is inlined as a literal here, and only TID is passed as a
            // parameter.
            strSql.AppendFormat( " where [TID]=@TID and [SchoolID]='{0}';",this.CurrentUserInfo.SchoolID );
            // @TID is added after the SET parameters. The order does not matter, because
            // parameters are matched by name.
            SqlParameter tIDP = new SqlParameter( "@TID", SqlDbType.UniqueIdentifier,16);
            tIDP.Value = pEntity.TID;
            tParams.Add( tIDP );
            if ( pTran != null )
            {
                this.SQLHelper.ExecuteNonQuery( ( SqlTransaction )pTran, CommandType.Text, strSql.ToString(), tParams.ToArray() );
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery( CommandType.Text, strSql.ToString(), tParams.ToArray() );
            }
        }

        public void UpdateNotNull( MS45_SchoolCostTypeInfo pEntity )
        {
            this.UpdateNotNull( pEntity, null );
        }
        #endregion

        #region Delete
        /// <summary>
        /// Soft-deletes the entity's row with no transaction.
        /// </summary>
        public void Delete( MS45_SchoolCostTypeInfo pEntity )
        {
            Delete( pEntity, null );
        }
        public void Delete( MS45_SchoolCostTypeInfo pEntity, IDbTransaction pTran )
        {
            if ( pEntity == null )
            {
                throw new ArgumentNullException( "pEntity" );
            }
            // An entity without a key is an error here. Calling Delete with a null Guid? directly
            // instead just returns.
            if ( pEntity.TID == null )
            {
                throw new ArgumentException( "执行删除时,实体的主键属性值不能为null." );
            }
            this.Delete( pEntity.TID, pTran );
        }
        /// <summary>
        /// Silently does nothing for a null ID. Otherwise it marks the row deleted and stamps the
        /// updater, using the database server clock (getdate()) rather than DateTime.Now.
        /// </summary>
        public void Delete( Guid? pID, IDbTransaction pTran )
        {
            if ( pID == null )
            { return; }
            StringBuilder strSql = new StringBuilder();
            // Matches on both TID and SchoolID, so a row of another school is left untouched
            // without any error.
            strSql.AppendFormat("update [MS45_SchoolCostType] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = {
											new SqlParameter()
                                        {
                                            // @LastUpdatePersonID is typed NVarChar here, while
                                            // Create and Update type it VarChar.
                                            ParameterName = "@LastUpdatePersonID",
                                            SqlDbType = SqlDbType.NVarChar,
                                            Size = 50,
                                            Value = this.CurrentUserInfo.PersonID
                                        },	new SqlParameter()
                                        {
                                            ParameterName = "@SchoolID",
                                            SqlDbType = SqlDbType.VarChar,
                                            Size = 50,
                                            Value = this.CurrentUserInfo.SchoolID
                                        },	
											new SqlParameter()
                                        {
                                            ParameterName = "@TID",
                                            SqlDbType = SqlDbType.UniqueIdentifier,
                                            Size = 16,
                                            Value = pID
                                        }
                                        };
            // As in the other writers, the transaction is cast to SqlTransaction.
            if ( pTran != null )
            {
                this.SQLHelper.ExecuteNonQuery( ( SqlTransaction )pTran, CommandType.Text, strSql.ToString(), parameters );
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery( CommandType.Text, strSql.ToString(), parameters );
            }
        }

        /// <summary>
        /// Unboxes the key the same way as the explicit GetByID, then forwards to the Guid?
        /// overload.
        /// </summary>
        void ICRUDable<MS45_SchoolCostTypeInfo>.Delete( object pID, IDbTransaction pTran )
        {
            Guid? tPID = ( Guid? )pID;
            this.Delete( tPID, pTran );
        }
        /// <summary>
        /// Collects each entity's TID and delegates to the ID-array delete. A null array throws
        /// NullReferenceException at Length, and a null element throws ArgumentNullException before
        /// any SQL runs.
        /// </summary>
        public void Delete( MS45_SchoolCostTypeInfo[] pEntities, IDbTransaction pTran )
        {
            Guid?[] tIDs = new Guid?[pEntities.Length];
            for ( int i = 0; i < pEntities.Length; i++ )
            {
                if ( pEntities[i] == null )
                {
                    throw new ArgumentNullException( "pEntity" );
                }
                tIDs[i] = pEntities[i].TID;
            }
            this.Delete( tIDs, pTran );
        }

        public void Delete( MS45_SchoolCostTypeInfo[] pEntities )
        {
            this.Delete( pEntities, null );
        }
        public void Delete( Guid?[] pIDs )
        {
            this.Delete( pIDs, null );
        }
        /// <summary>
        /// Soft-deletes all listed IDs in one UPDATE. A null or empty array returns immediately, so
        /// the trailing-comma trim below never runs on an empty string.
        /// </summary>
        public void Delete( Guid?[] pIDs, IDbTransaction pTran )
        {
            if ( pIDs == null || pIDs.Length == 0 )
            {
                return;
            }
            StringBuilder pIDsString = new StringBuilder();
            // Each ID is quoted and followed by a comma. For example, two IDs a and b give
            // "'a','b',".
            foreach ( var tID in pIDs )
            {
                pIDsString.AppendFormat( "'{0}',", tID.ToString() );
            }
            StringBuilder strSql = new StringBuilder();
            // The IDs are inlined into the IN list. Substring removes the final comma, and the
            // SchoolID filter still limits the update to the current school.
            strSql.Append("update [MS45_SchoolCostType] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + pIDsString.ToString().Substring(0, pIDsString.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = {
										                new SqlParameter()
                                        {
                                            ParameterName = "@LastUpdatePersonID",
                                            SqlDbType = SqlDbType.NVarChar,
                                            Size = 50,
                                            Value = this.CurrentUserInfo.PersonID
                                        },	new SqlParameter()
                                        {
                                            ParameterName = "@SchoolID",
                                            SqlDbType = SqlDbType.VarChar,
                                            Size = 50,
                                            Value = this.CurrentUserInfo.SchoolID
                                        }
            };
            if ( pTran != null )
            {
                this.SQLHelper.ExecuteNonQuery( ( SqlTransaction )pTran, CommandType.Text, strSql.ToString(), parameters );
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery( CommandType.Text, strSql.ToString(), parameters );
            }
        }

        /// <summary>
        /// Cast&lt;Guid?&gt; unboxes each element and throws InvalidCastException on the first one
        /// that is not a Guid or null.
        /// </summary>
        void ICRUDable<MS45_SchoolCostTypeInfo>.Delete( object[] pIDs, IDbTransaction pTran )
        {
            Guid?[] tPIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete( tPIDs, pTran );
        }

        /// <summary>
        /// Same conversion as the overload above, with no transaction.
        /// </summary>
        void ICRUDable<MS45_SchoolCostTypeInfo>.Delete( object[] pIDs )
        {
            Guid?[] tPIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete( tPIDs, null );
        }
        #endregion

        #endregion
        #region IQueryable
        #region Query
        /// <summary>
        /// The base filter excludes deleted rows and other schools. The text from SQLUtil is then
        /// appended directly after it, followed by the ordering text.
        /// </summary>
        public MS45_SchoolCostTypeInfo[] Query( IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys )
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("select * from [MS45_SchoolCostType] where [IsDelete]=0 and [SchoolID]='{0}' " , this.CurrentUserInfo.SchoolID);
            strSql.Append( SQLUtil.GenerateWhereSentence( pWhereConditions ) );
            strSql.Append( SQLUtil.GenerateOrderBySentence( pOrderBys ) );
            List<MS45_SchoolCostTypeInfo> tResult = new List<MS45_SchoolCostTypeInfo>();
            using ( SqlDataReader reader = this.SQLHelper.ExecuteReader( strSql.ToString() ) )
            {
                while ( reader.Read() ) { MS45_SchoolCostTypeInfo instance; Load( reader, out instance ); tResult.Add( instance ); }
            }
            return tResult.ToArray();
        }
        #endregion

        #region PagedQuery
        /// <summary>
        /// Fetches one page and the total row count with two separate queries sharing the same
        /// filters. pCurrentPageIndex is zero-based.
        /// </summary>
        public PagedQueryResult<MS45_SchoolCostTypeInfo> PagedQuery( IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex )
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strCountSql = new StringBuilder();
            strSql.AppendFormat( "select * from [MS45_SchoolCostType]  where [IsDelete]=0 and [SchoolID]='{0}'  " , this.CurrentUserInfo.SchoolID);
            // The count query gets the same WHERE text as the data query but no ordering. This
            // keeps RowCount consistent with the filtered set.
            strCountSql.AppendFormat( "select count(1) from [MS45_SchoolCostType]  where [IsDelete]=0 and [SchoolID]='{0}'  " , this.CurrentUserInfo.SchoolID);
            if ( pWhereConditions != null )
            {
                foreach ( var tCondition in pWhereConditions )
                {
                    // Each condition's expression is joined with " and ", so all conditions must
                    // hold.
                    strSql.AppendFormat( " and {0}", tCondition.GetExpression() );
                    strCountSql.AppendFormat( " and {0}", tCondition.GetExpression() );
                }
            }
            StringBuilder strOrderBy = new StringBuilder();
            if ( pOrderBys != null && pOrderBys.Length > 0 )
            {
                foreach ( var tOrderBy in pOrderBys )
                {
                    // Field names are wrapped in brackets. Any direction other than Asc becomes
                    // desc.
                    strOrderBy.AppendFormat( "[{0}] {1},", tOrderBy.FieldName, tOrderBy.Direction == OrderByDirections.Asc ? "asc" : "desc" );
                }
                // Removes the trailing comma after the last order field.
                strOrderBy.Remove( strOrderBy.Length - 1, 1 );
            }
            else
            {
                // Without an explicit order, rows are numbered by TID descending. This gives the
                // paging a defined order.
                strOrderBy.Append( "[TID] desc" );
            }
            // Wraps the filtered select as derived table t and numbers its rows as ___rn. The
            // outer select then keeps one window of those numbers.
            strSql.Insert( 0, "select * from (select row_number() over(order by " + strOrderBy.ToString() + ") as ___rn,* from (" );
            // For example, page size 10 and page index 2 give ___rn > 20 and ___rn <= 30, which is
            // rows 21 to 30. The extra ___rn column is ignored by Load.
            strSql.AppendFormat( " ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * ( pCurrentPageIndex + 1 ) );
            PagedQueryResult<MS45_SchoolCostTypeInfo> tResult = new PagedQueryResult<MS45_SchoolCostTypeInfo>();
            List<MS45_SchoolCostTypeInfo> tData = new List<MS45_SchoolCostTypeInfo>();
            using ( SqlDataReader reader = this.SQLHelper.ExecuteReader( strSql.ToString() ) )
            {
                while ( reader.Read() ) { MS45_SchoolCostTypeInfo instance; Load( reader, out instance ); tData.Add( instance ); }
            }
            tResult.Entities = tData.ToArray();
            int tRows = Convert.ToInt32( this.SQLHelper.ExecuteScalar( strCountSql.ToString() ) );
            tResult.RowCount = tRows;
            int tMod = 0;
            // Rounds the page count up. For example, 25 rows at page size 10 give 2 remainder 5,
            // so 3 pages. A page size of 0 makes Math.DivRem throw, and that happens after the
            // data query has already run.
            tResult.PageCount = Math.DivRem( tRows, pPageSize, out tMod );
            if ( tMod > 0 ) { tResult.PageCount++; }
            return tResult;
        }
        #endregion

        #region QueryByEntity
        /// <summary>
        /// Equality filtering by example: every non-null field of pQueryEntity must match exactly.
        /// </summary>
        public MS45_SchoolCostTypeInfo[] QueryByEntity( MS45_SchoolCostTypeInfo pQueryEntity, OrderBy[] pOrderBys )
        {
            IWhereCondition[] tWhereConditions = GetWhereConditionByEntity( pQueryEntity );
            return this.Query( tWhereConditions, pOrderBys );
        }
        #endregion

        #region PagedQueryByEntity
        public PagedQueryResult<MS45_SchoolCostTypeInfo> PagedQueryByEntity( MS45_SchoolCostTypeInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex )
        {
            IWhereCondition[] tWhereConditions = GetWhereConditionByEntity( pQueryEntity );
            return this.PagedQuery( tWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex );
        }
        #endregion

        #region GetWhereConditionByEntity
        /// <summary>
        /// pQueryEntity must not be null. SchoolID and IsDelete are not turned into conditions,
        /// because Query and PagedQuery already add those filters.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity( MS45_SchoolCostTypeInfo pQueryEntity )
        {
            List<EqualsCondition> tResult = new List<EqualsCondition>();
            // Each non-null property becomes one EqualsCondition. An entity with all fields null
            // yields an empty array, which means no extra filter.
            if ( pQueryEntity.TID != null )
            {
                tResult.Add( new EqualsCondition()
                {
                    FieldName = "TID",
                    Value = pQueryEntity.TID
                } );
            }
            if ( pQueryEntity.CreateDateTime != null )
            {
                tResult.Add( new EqualsCondition()
                {
                    FieldName = "CreateDateTime",
                    Value = pQueryEntity.CreateDateTime
                } );
            }
            if ( pQueryEntity.CreatePersonID != null )
            {
                tResult.Add( new EqualsCondition()
                {
                    FieldName = "CreatePersonID",
                    Value = pQueryEntity.CreatePersonID
                } );
            }
            if ( pQueryEntity.LastUpdateDateTime != null )
            {
                tResult.Add( new EqualsCondition()
                {
                    FieldName = "LastUpdateDateTime",
                    Value = pQueryEntity.LastUpdateDateTime
                } );
            }
            if ( pQueryEntity.LastUpdatePersonID != null )
            {
                tResult.Add( new EqualsCondition()
                {
                    FieldName = "LastUpdatePersonID",
                    Value = pQueryEntity.LastUpdatePersonID
                } );
            }
            if ( pQueryEntity.TypeID != null )
            {
                tResult.Add( new EqualsCondition()
                {
                    FieldName = "TypeID",
                    Value = pQueryEntity.TypeID
                } );
            }
            if ( pQueryEntity.TypeName != null )
            {
                tResult.Add( new EqualsCondition()
                {
                    FieldName = "TypeName",
                    Value = pQueryEntity.TypeName
                } );
            }
            return tResult.ToArray();
        }
        #endregion
        #endregion

        /// <summary>
        /// Builds a fresh entity for the reader's current row. The caller must have called Read
        /// first. A column holding DBNull leaves its property at the default.
        /// </summary>
        public static void Load( IDataReader pReader, out MS45_SchoolCostTypeInfo pInstance )
        {
            pInstance = new MS45_SchoolCostTypeInfo();
            // The entity gets a new PersistenceHandle, and its Load is called before any property
            // is filled.
            pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();
            // Each direct cast requires the column's SQL type to map exactly. For example,
            // IsDelete and TypeID must be int columns, or the cast throws InvalidCastException.
            if ( pReader[ "TID" ] != DBNull.Value )
            {
                pInstance.TID = ( System.Guid? )pReader[ "TID" ];
            }
            if ( pReader[ "SchoolID" ] != DBNull.Value )
            {
                pInstance.SchoolID = ( System.String )pReader[ "SchoolID" ];
            }
            if ( pReader[ "CreateDateTime" ] != DBNull.Value )
            {
                pInstance.CreateDateTime = ( System.DateTime? )pReader[ "CreateDateTime" ];
            }
            if ( pReader[ "CreatePersonID" ] != DBNull.Value )
            {
                pInstance.CreatePersonID = ( System.String )pReader[ "CreatePersonID" ];
            }
            if ( pReader[ "LastUpdateDateTime" ] != DBNull.Value )
            {
                pInstance.LastUpdateDateTime = ( System.DateTime? )pReader[ "LastUpdateDateTime" ];
            }
            if ( pReader[ "LastUpdatePersonID" ] != DBNull.Value )
            {
                pInstance.LastUpdatePersonID = ( System.String )pReader[ "LastUpdatePersonID" ];
            }
            if ( pReader[ "IsDelete" ] != DBNull.Value )
            {
                pInstance.IsDelete = ( System.Int32? )pReader[ "IsDelete" ];
            }
            if ( pReader[ "TypeID" ] != DBNull.Value )
            {
                pInstance.TypeID = ( System.Int32? )pReader[ "TypeID" ];
            }
            if ( pReader[ "TypeName" ] != DBNull.Value )
            {
                pInstance.TypeName = ( System.String )pReader[ "TypeName" ];
            }
        }

        /// <summary>
        /// Looks up a cost type by its TypeID within the current school, ignoring soft-deleted
        /// rows. A TypeID of 0 returns null without querying.
        /// </summary>
        public MS45_SchoolCostTypeInfo GetByTypeID(int pID)
        {
            if ( pID == 0 )
            {
                return null;
            }
            StringBuilder strSql = new StringBuilder();
            // The integer is formatted straight into the SQL, and SchoolID is inlined as a quoted
            // literal.
            strSql.AppendFormat( "select * from [MS45_SchoolCostType] where [TypeID]={0} and IsDelete=0 and SchoolID='{1}'", pID, this.CurrentUserInfo.SchoolID );
            MS45_SchoolCostTypeInfo instance = null;
            using ( SqlDataReader reader = this.SQLHelper.ExecuteReader( strSql.ToString() ) )
            {
                // If several live rows share the TypeID, only the first one returned by the reader
                // is loaded.
                while ( reader.Read() ) { Load( reader, out instance ); break; }
            }
            return instance;
        }
    }
}
