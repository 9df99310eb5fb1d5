 /* ==========================================================================
 * 生成日期：2015/9/12 20:36:10 
 * 最后修改：2015/9/12 20:36:10 
 * **************************************
 * DAO层：数据库的基本操作
 * **************************************
 * ==========================================================================*/

using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using System.Data;
using System.Data.SqlClient;

using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
	/// <summary>
	/// SCM02_UserKeyInfo用户标识信息表的DAO
	/// </summary>
    public class SCM02_UserKeyInfoDAO:BaseWSDAO, ICRUDable<SCM02_UserKeyInfoInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<SCM02_UserKeyInfoInfo>
	{
        public SCM02_UserKeyInfoDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

		#region ICrudable 成员

		/// <summary>
		/// 创建一条新记录
		/// </summary>
		public void Create(SCM02_UserKeyInfoInfo pEntity)
		{
			// Passes a null transaction, so the insert runs on its own through SQLHelper rather
			// than inside a caller's transaction.
			Create(pEntity,null);
		}
		public void Create(SCM02_UserKeyInfoInfo pEntity, IDbTransaction pTran)
		{
			// A null entity is rejected before any audit field is stamped, so nothing is written
			// and the caller's object is untouched.
			if( pEntity==null)
			{
				throw new ArgumentNullException("pEntity");
			}

		    // Overwrites whatever the caller put in these fields. The school comes from the
		    // logged-in user, audit stamps use the application clock, and IsDelete 0 marks a live
		    // row. The caller's entity is mutated and keeps these values after the call returns.
		    pEntity.SchoolID = base.CurrentUserInfo.SchoolID;
		    // DateTime.Now is read twice, once here and once for LastUpdateDateTime, so on a fresh
		    // row the two stamps can differ by a tick.
		    pEntity.CreateDateTime = DateTime.Now;
		    pEntity.CreatePersonID = base.CurrentUserInfo.PersonID;
		    pEntity.LastUpdateDateTime = DateTime.Now;
		    pEntity.LastUpdatePersonID = base.CurrentUserInfo.PersonID;
		    pEntity.IsDelete = 0;


            #region SQL

			// TID is taken as-is from the entity and is not generated here, so the caller must
			// assign the key before calling Create.
			StringBuilder sbSql=new StringBuilder();
			sbSql.Append("insert into [SCM02_UserKeyInfo](");
			sbSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[CreateAccountID],[LastUpdateDateTime],[LastUpdatePersonID],[LastUpdateAccountID],[IsDelete],[CodeCategory],[Key],[Value],[sort],[Language],[Remark],[IsEnabled])");
			sbSql.Append(" values (");
			sbSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@CreateAccountID,@LastUpdateDateTime,@LastUpdatePersonID,@LastUpdateAccountID,@IsDelete,@CodeCategory,@Key,@Value,@sort,@Language,@Remark,@IsEnabled);");

            // The order of this array must match the index assignments below. Sizes mirror the
            // column widths: 50 for most text columns and 250 for Remark.
            SqlParameter[] sqlParams = new SqlParameter[]{
                new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
                new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
                new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
                new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
                new SqlParameter("@CreateAccountID",SqlDbType.VarChar,50),
                new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
                new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
                new SqlParameter("@LastUpdateAccountID",SqlDbType.VarChar,50),
                new SqlParameter("@IsDelete",SqlDbType.Int,4),
                new SqlParameter("@CodeCategory",SqlDbType.VarChar,50),
                new SqlParameter("@Key",SqlDbType.VarChar,50),
                new SqlParameter("@Value",SqlDbType.VarChar,50),
                new SqlParameter("@sort",SqlDbType.Int,4),
                new SqlParameter("@Language",SqlDbType.VarChar,50),
                new SqlParameter("@Remark",SqlDbType.VarChar,250),
                new SqlParameter("@IsEnabled",SqlDbType.Int,4)};

			sqlParams[0].Value = pEntity.TID;
			sqlParams[1].Value = pEntity.SchoolID;
			sqlParams[2].Value = pEntity.CreateDateTime;
			sqlParams[3].Value = pEntity.CreatePersonID;
			sqlParams[4].Value = pEntity.CreateAccountID;
			sqlParams[5].Value = pEntity.LastUpdateDateTime;
			sqlParams[6].Value = pEntity.LastUpdatePersonID;
			sqlParams[7].Value = pEntity.LastUpdateAccountID;
			sqlParams[8].Value = pEntity.IsDelete;
			sqlParams[9].Value = pEntity.CodeCategory;
			sqlParams[10].Value = pEntity.Key;
			sqlParams[11].Value = pEntity.Value;
			sqlParams[12].Value = pEntity.sort;
			sqlParams[13].Value = pEntity.Language;
			sqlParams[14].Value = pEntity.Remark;
			sqlParams[15].Value = pEntity.IsEnabled;
            #endregion

			
			// A non-null transaction is cast to SqlTransaction, so any other IDbTransaction
			// implementation throws InvalidCastException here.
			if(pTran!=null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,  CommandType.Text,  sbSql.ToString(), sqlParams);
			}
			else
			{
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), sqlParams);
			}
		}

		/// <summary>
		/// 查找指定主键的记录
		/// </summary>
		/// <param name="pID">记录的主键</param>
		/// <returns>与主键匹配的实体，如果没有记录返回null</returns>
		public SCM02_UserKeyInfoInfo GetByID(Guid? pID)
		{
			// A null key returns null without touching the database, the same result as a key that
			// matches no live row.
			if( pID==null)
			{
				return null;
			}
            string strID = pID.ToString();

            #region SQL

			StringBuilder sbSql=new StringBuilder();
            // The row must match the key, be live (IsDelete=0) and belong to the current user's
            // school. A row from another school, or a soft-deleted row, comes back as null.
            sbSql.AppendFormat("select * from [SCM02_UserKeyInfo] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strID, base.CurrentUserInfo.SchoolID);

            #endregion

            SCM02_UserKeyInfoInfo entity = null;
			using(SqlDataReader dr=SQLHelper.ExecuteReader(sbSql.ToString()))
			{
				// Only the first row is loaded; the break stops reading even if more rows matched.
				while(dr.Read())
				{
					Load(dr,out entity);
					break;
				}
			}
			return entity;
		}
        /// <summary>
        /// Explicit interface version: the object is unboxed to Guid?, so a boxed Guid or null
        /// works, but any other type (for example a string) throws InvalidCastException.
        /// </summary>
        SCM02_UserKeyInfoInfo ICRUDable<SCM02_UserKeyInfoInfo>.GetByID(object pID)
        {
            Guid? id = (Guid?)pID;
            return GetByID(id);
        }
		/// <summary>
		/// 查找所有的记录(注意内存溢出)
		/// </summary>
		/// <returns>所有的记录</returns>
		public SCM02_UserKeyInfoInfo[] GetAll(bool pIncludeDeleted)
		{
            #region SQL

            StringBuilder sbSql=new StringBuilder();
            // The 1=1 form keeps the same query shape when soft-deleted rows are wanted. The
            // school filter still applies in both branches, so "all" means all rows of the current
            // school.
            if (pIncludeDeleted)
            {
                sbSql.AppendFormat("select * from [SCM02_UserKeyInfo] where 1=1  and SchoolID='{0}'", base.CurrentUserInfo.SchoolID);
            }
            else
            {
                sbSql.AppendFormat("select * from [SCM02_UserKeyInfo] where IsDelete=0  and SchoolID='{0}'", base.CurrentUserInfo.SchoolID);
            }
            #endregion
			// The whole result is buffered into a list and then copied to an array, so memory
			// grows with the school's row count. No ORDER BY is sent, so row order is whatever SQL
			// Server returns.
			List<SCM02_UserKeyInfoInfo> lstInfo=new List<SCM02_UserKeyInfoInfo>();
            using (SqlDataReader dr = SQLHelper.ExecuteReader(sbSql.ToString()))
			{
				while(dr.Read())
				{
					SCM02_UserKeyInfoInfo entity;
					Load(dr,out entity);
					lstInfo.Add(entity);
				}
			}
			return lstInfo.ToArray();
		}
		/// <summary>
		/// Parameterless form returns only live rows.
		/// </summary>
		public SCM02_UserKeyInfoInfo[] GetAll()
        {
            return GetAll(false);
        }
		/// <summary>
		/// 保存对实体所做的修改
		/// </summary>
		public void Update(SCM02_UserKeyInfoInfo pEntity,IDbTransaction pTran)
		{
			if( pEntity==null)
			{
				throw new ArgumentNullException("pEntity");
			}
            
            // The school is forced to the current user's, and only last-update stamps are
            // refreshed. Create-time fields are left out of the SET list below, so the stored
            // creation audit survives an update.
            pEntity.SchoolID = base.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime =  DateTime.Now;
            pEntity.LastUpdatePersonID = base.CurrentUserInfo.PersonID;

            #region SQL

            StringBuilder sbSql=new StringBuilder();
			// Every listed column is overwritten, including with null when the entity property is
			// null. IsDelete and SchoolID are not in the SET list, so Update can neither undelete
			// nor move a row to another school.
			sbSql.Append("update [SCM02_UserKeyInfo] set ");
			sbSql.Append("[CreateAccountID]=@CreateAccountID,[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[LastUpdateAccountID]=@LastUpdateAccountID,[CodeCategory]=@CodeCategory,[Key]=@Key,[Value]=@Value,[sort]=@sort,[Language]=@Language,[Remark]=@Remark,[IsEnabled]=@IsEnabled");
			// Matching on both TID and SchoolID means a TID from another school changes zero rows.
			// The WHERE has no IsDelete condition, so soft-deleted rows of the school still match.
			sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] sqlParams = new SqlParameter[]{
                                          new SqlParameter("@CreateAccountID",SqlDbType.VarChar,50),
                                          new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
                                          new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
                                          new SqlParameter("@LastUpdateAccountID",SqlDbType.VarChar,50),
                                          new SqlParameter("@CodeCategory",SqlDbType.VarChar,50),
                                          new SqlParameter("@Key",SqlDbType.VarChar,50),
                                          new SqlParameter("@Value",SqlDbType.VarChar,50),
                                          new SqlParameter("@sort",SqlDbType.Int,4),
                                          new SqlParameter("@Language",SqlDbType.VarChar,50),
                                          new SqlParameter("@Remark",SqlDbType.VarChar,250),
                                          new SqlParameter("@IsEnabled",SqlDbType.Int,4),
                                          new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
                                          new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};

			// Index order here follows the parameter array above: the eleven SET columns first,
			// then the two WHERE keys.
			sqlParams[0].Value = pEntity.CreateAccountID;
			sqlParams[1].Value = pEntity.LastUpdateDateTime;
			sqlParams[2].Value = pEntity.LastUpdatePersonID;
			sqlParams[3].Value = pEntity.LastUpdateAccountID;
			sqlParams[4].Value = pEntity.CodeCategory;
			sqlParams[5].Value = pEntity.Key;
			sqlParams[6].Value = pEntity.Value;
			sqlParams[7].Value = pEntity.sort;
			sqlParams[8].Value = pEntity.Language;
			sqlParams[9].Value = pEntity.Remark;
			sqlParams[10].Value = pEntity.IsEnabled;
			sqlParams[11].Value = pEntity.TID;
			sqlParams[12].Value = base.CurrentUserInfo.SchoolID;
            #endregion
			if(pTran!=null)
			{
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), sqlParams);
			}
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), sqlParams);
            }
            
		}
        /// <summary>
        /// Runs the full update outside any caller transaction.
        /// </summary>
        public void Update(SCM02_UserKeyInfoInfo pEntity)
        {
            Update(pEntity, null);
        }
		/// <summary>
		/// 保存对实体所做的非空修改
		/// </summary>
		public void UpdateNotNull(SCM02_UserKeyInfoInfo pEntity,IDbTransaction pTran)
		{
			if( pEntity==null)
			{
				throw new ArgumentNullException("pEntity");
			}
            // These stamps are set before the null checks below, so LastUpdateDateTime and
            // LastUpdatePersonID take part in the SET list whenever they are non-null.
            pEntity.SchoolID = base.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = base.CurrentUserInfo.PersonID;
            // HasProperty tracks whether at least one column was appended to the SET list;
            // lstSqlParams grows in step with it.
            bool HasProperty = false;
			List<SqlParameter> lstSqlParams = new List<SqlParameter>();
            #region SQL

			StringBuilder sbSql=new StringBuilder();
			sbSql.Append("update [SCM02_UserKeyInfo] set ");
            #region 属性
 			// Each non-null property appends "[Column]=@Column," and a matching parameter. Null
 			// properties are skipped, so they keep their stored values rather than being cleared.
 			// For example, only Value set gives "set
 			// [LastUpdateDateTime]=...,[LastUpdatePersonID]=...,[Value]=@Value," before trimming.
 			if(pEntity.CreateAccountID!=null)
			{
				sbSql.Append("[CreateAccountID]=@CreateAccountID,");
                SqlParameter sqlParam = new SqlParameter("@CreateAccountID",SqlDbType.VarChar,50);
                sqlParam.Value = pEntity.CreateAccountID;
                lstSqlParams.Add(sqlParam);    
                HasProperty = true;
            }
 			if(pEntity.LastUpdateDateTime!=null)
			{
				sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter sqlParam = new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
                sqlParam.Value = pEntity.LastUpdateDateTime;
                lstSqlParams.Add(sqlParam);    
                HasProperty = true;
            }
 			if(pEntity.LastUpdatePersonID!=null)
			{
				sbSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter sqlParam = new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
                sqlParam.Value = pEntity.LastUpdatePersonID;
                lstSqlParams.Add(sqlParam);    
                HasProperty = true;
            }
 			if(pEntity.LastUpdateAccountID!=null)
			{
				sbSql.Append("[LastUpdateAccountID]=@LastUpdateAccountID,");
                SqlParameter sqlParam = new SqlParameter("@LastUpdateAccountID",SqlDbType.VarChar,50);
                sqlParam.Value = pEntity.LastUpdateAccountID;
                lstSqlParams.Add(sqlParam);    
                HasProperty = true;
            }
 			if(pEntity.CodeCategory!=null)
			{
				sbSql.Append("[CodeCategory]=@CodeCategory,");
                SqlParameter sqlParam = new SqlParameter("@CodeCategory",SqlDbType.VarChar,50);
                sqlParam.Value = pEntity.CodeCategory;
                lstSqlParams.Add(sqlParam);    
                HasProperty = true;
            }
 			if(pEntity.Key!=null)
			{
				sbSql.Append("[Key]=@Key,");
                SqlParameter sqlParam = new SqlParameter("@Key",SqlDbType.VarChar,50);
                sqlParam.Value = pEntity.Key;
                lstSqlParams.Add(sqlParam);    
                HasProperty = true;
            }
 			if(pEntity.Value!=null)
			{
				sbSql.Append("[Value]=@Value,");
                SqlParameter sqlParam = new SqlParameter("@Value",SqlDbType.VarChar,50);
                sqlParam.Value = pEntity.Value;
                lstSqlParams.Add(sqlParam);    
                HasProperty = true;
            }
 			// sort is compared to null, so it is a nullable int here. A sort of 0 is still
 			// written; only null is skipped.
 			if(pEntity.sort!=null)
			{
				sbSql.Append("[sort]=@sort,");
                SqlParameter sqlParam = new SqlParameter("@sort",SqlDbType.Int,4);
                sqlParam.Value = pEntity.sort;
                lstSqlParams.Add(sqlParam);    
                HasProperty = true;
            }
 			if(pEntity.Language!=null)
			{
				sbSql.Append("[Language]=@Language,");
                SqlParameter sqlParam = new SqlParameter("@Language",SqlDbType.VarChar,50);
                sqlParam.Value = pEntity.Language;
                lstSqlParams.Add(sqlParam);    
                HasProperty = true;
            }
 			if(pEntity.Remark!=null)
			{
				sbSql.Append("[Remark]=@Remark,");
                SqlParameter sqlParam = new SqlParameter("@Remark",SqlDbType.VarChar,250);
                sqlParam.Value = pEntity.Remark;
                lstSqlParams.Add(sqlParam);    
                HasProperty = true;
            }
 			if(pEntity.IsEnabled!=null)
			{
				sbSql.Append("[IsEnabled]=@IsEnabled,");
                SqlParameter sqlParam = new SqlParameter("@IsEnabled",SqlDbType.Int,4);
                sqlParam.Value = pEntity.IsEnabled;
                lstSqlParams.Add(sqlParam);    
                HasProperty = true;
            }
            #endregion
			
            if (!HasProperty)//没有要修改的属性时,结束
            {
                return;
            }

            //去掉最后的逗号
            sbSql.Remove(sbSql.Length - 1, 1);

            // The SET list ends in a comma, trimmed just above, so the WHERE text can follow
            // directly. The school is formatted into the SQL text, while TID goes in as a
            // parameter.
            sbSql.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';", base.CurrentUserInfo.SchoolID);
            SqlParameter sqlParam1 = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            sqlParam1.Value = pEntity.TID;
            lstSqlParams.Add(sqlParam1);
			#endregion

            // The parameter list is turned into an array only now, after @TID has been added, so
            // the WHERE placeholder has a value.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), lstSqlParams.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), lstSqlParams.ToArray());
            }
		}
        /// <summary>
        /// Runs the partial update outside any caller transaction.
        /// </summary>
        public void UpdateNotNull(SCM02_UserKeyInfoInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
        }
		/// <summary>
		/// Soft-deletes the entity's row with no caller transaction.
		/// </summary>
		public void Delete(SCM02_UserKeyInfoInfo pEntity)
		{
			Delete(pEntity,null);
		}
		public void Delete(SCM02_UserKeyInfoInfo pEntity,IDbTransaction pTran)
		{
			if( pEntity == null)
			{
				throw new ArgumentNullException("pEntity");
			}
			// An entity without a key is an error here, whereas Delete(Guid?, ...) silently
			// ignores a null key. Callers going through the entity overload get an
			// ArgumentException instead of a no-op.
			if(pEntity.TID==null)
			{
				throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			Delete(pEntity.TID,pTran);
		}
		public void Delete(Guid? pID,IDbTransaction pTran)
		{
			// A null key means nothing to delete and returns without a database call.
			if( pID==null)
			{
				return;
			}

            #region SQL
			StringBuilder sbSql=new StringBuilder();
            // Soft delete: the row stays and only IsDelete flips to 1. The time comes from
            // getdate() on the database server, unlike Create and Update, which use the
            // application clock. The school condition limits the change to the current user's
            // school.
            sbSql.AppendFormat("update [SCM02_UserKeyInfo] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // LastUpdatePersonID is declared NVarChar here, while Create and Update send the same
            // column as VarChar.
            SqlParameter[] sqlParams = new SqlParameter[]{
                                          new SqlParameter(){ ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=base.CurrentUserInfo.PersonID},
                                          new SqlParameter(){ ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=base.CurrentUserInfo.SchoolID},
                                          new SqlParameter(){ ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}
                                      };
            #endregion

			if(pTran!=null)
			{
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), sqlParams);
			}
			else
			{
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), sqlParams);
			}
		}

        /// <summary>
        /// Explicit interface version: unboxes the object to Guid?, so non-Guid keys throw
        /// InvalidCastException and null becomes a no-op.
        /// </summary>
        void ICRUDable<SCM02_UserKeyInfoInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? id = (Guid?)pID;
            Delete(id, pTran);
        }

		/// <summary>
		/// A null array throws NullReferenceException on Length. A null element throws
		/// ArgumentNullException naming "pEntity" before any SQL runs, so no partial delete
		/// happens.
		/// </summary>
		public void Delete(SCM02_UserKeyInfoInfo[] pEntities,IDbTransaction pTran)
		{
			Guid?[] aryID = new Guid?[pEntities.Length];
			for(int i=0;i<pEntities.Length;i++)
			{
				if( pEntities[i]==null)
				{
					throw new ArgumentNullException("pEntity");
				}
				// A null TID is copied through as a null entry rather than being rejected, unlike
				// the single-entity overload.
				aryID[i] = pEntities[i].TID;
			}
			Delete(aryID,pTran);
		}
        public void Delete(SCM02_UserKeyInfoInfo[] pEntities)
        {
            Delete(pEntities, null);
        }
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }
		/// <summary>
		/// A null or empty key array returns immediately. This is needed because an empty IN ()
		/// list would be invalid SQL.
		/// </summary>
		public void Delete(Guid?[] pIDs,IDbTransaction pTran)
		{
			if( pIDs==null || pIDs.Length==0)
			{
				return;
			}
			// Builds a quoted, comma-separated key list. For example, two keys give 'g1','g2', and
			// the trailing comma is cut by the Substring below.
			StringBuilder sbIDs = new StringBuilder();
			foreach(Guid? key in pIDs)
			{
                sbIDs.AppendFormat("'{0}',", key.ToString());
			}

            #region SQL
			StringBuilder sbSql=new StringBuilder();
            // All listed keys are soft-deleted in one statement. The keys are inlined as text
            // inside IN (...), while the person and school go in as parameters. Keys that belong
            // to another school are simply not matched.
            sbSql.Append("update [SCM02_UserKeyInfo] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + sbIDs.ToString().Substring(0,sbIDs.ToString().Length-1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] sqlParams = new SqlParameter[]{
                                          new SqlParameter(){ ParameterName="@LastUpdatePersonID",SqlDbType= SqlDbType.NVarChar,Size=50,Value=base.CurrentUserInfo.PersonID},
                                          new SqlParameter(){ ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=base.CurrentUserInfo.SchoolID}
                                      };
            #endregion


			if(pTran!=null)
			{
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), sqlParams);
			}
			else
			{
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), sqlParams);
			}
		}

        /// <summary>
        /// Each object must be a boxed Guid or null for Cast&lt;Guid?&gt; to succeed; otherwise
        /// InvalidCastException is thrown when ToArray enumerates. A null array throws
        /// ArgumentNullException from Cast.
        /// </summary>
        void ICRUDable<SCM02_UserKeyInfoInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray<Guid?>();
            Delete(ids, pTran);
        }

        /// <summary>
        /// Same conversion as the transactional overload, then runs without a caller transaction.
        /// </summary>
        void ICRUDable<SCM02_UserKeyInfoInfo>.Delete(object[] pIDs)
        {
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray<Guid?>();
            Delete(ids, null);
        }

		#endregion

		#region IQueryable 成员
       
		/// <summary>
		/// Always restricted to live rows of the current school; the caller's conditions can only
		/// narrow this further.
		/// </summary>
		public  SCM02_UserKeyInfoInfo[] Query(IWhereCondition[] pWhereConditions,OrderBy[] pOrderBys)
		{
            #region SQL
			StringBuilder sbSql=new StringBuilder();
            sbSql.AppendFormat("select * from [SCM02_UserKeyInfo] where [IsDelete]=0 and [SchoolID]='{0}' ", base.CurrentUserInfo.SchoolID);

			// Whatever text SQLUtil returns is appended directly after the fixed school filter, so
			// it has to continue that WHERE clause. The ORDER BY text follows it.
			sbSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			sbSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            #endregion

			// Like GetAll, the full result set is buffered before returning.
			List<SCM02_UserKeyInfoInfo> lstInfo = new List<SCM02_UserKeyInfoInfo>();
            using (SqlDataReader dr = SQLHelper.ExecuteReader(sbSql.ToString()))
			{
				while(dr.Read())
				{
					SCM02_UserKeyInfoInfo entity;
					Load(dr,out entity);
					lstInfo.Add(entity);
				}
			}
			return lstInfo.ToArray();
		}
		/// <summary>
		/// pCurrentPageIndex is zero-based. Rows are numbered with row_number() in the requested
		/// order, and the outer query keeps one window of them. A second query counts all matching
		/// rows to fill RowCount and PageCount.
		/// </summary>
		public PagedQueryResult<SCM02_UserKeyInfoInfo> PagedQuery(IWhereCondition[] pWhereConditions,OrderBy[] pOrderBys,int pPageSize,int pCurrentPageIndex)
		{
            #region SQL

            StringBuilder sbSql = new StringBuilder();
            StringBuilder sbCount = new StringBuilder();
            sbSql.Append("select * from (select row_number() over(");
            // Caller sort fields are bracket-quoted through QuoteIdentifier. For example, Key asc
            // and sort desc give "order by [Key] asc,[sort] desc" once the trailing comma is
            // removed.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                sbSql.Append(" order by ");
                foreach (OrderBy order in pOrderBys)
                {
                    sbSql.AppendFormat("{0} {1},", QuoteIdentifier(order.FieldName), order.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                //去掉最后的逗号
                sbSql.Remove(sbSql.Length - 1, 1);
            }
            else
            {
                // row_number() requires an ORDER BY, so TID descending is used when the caller
                // gives none.
                sbSql.AppendFormat(" order by [TID] desc");
            }
            // The ___rn column is the row number the outer WHERE pages on. The same
            // live-and-school filter is written into both the page query and the count query, so
            // RowCount counts exactly the rows being paged.
            sbSql.AppendFormat(") as ___rn,* from [SCM02_UserKeyInfo]  where [IsDelete]=0 and [SchoolID]='{0}'  ", base.CurrentUserInfo.SchoolID);
            sbCount.AppendFormat("select count(1) from [SCM02_UserKeyInfo]  where [IsDelete]=0 and [SchoolID]='{0}'  ", base.CurrentUserInfo.SchoolID);

            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    // Each condition's expression is joined with " and " to both queries, keeping
                    // their filters identical; GetExpression is called once for each query.
                    sbSql.AppendFormat(" and {0}", condition.GetExpression());
                    sbCount.AppendFormat(" and {0}", condition.GetExpression());
                }
            }

            // Window bounds: with a page size of 10 and index 2, rows where ___rn > 20 and ___rn
            // <= 30 are returned, so rows 21 to 30.
            sbSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            #endregion

            PagedQueryResult<SCM02_UserKeyInfoInfo> rtn = new PagedQueryResult<SCM02_UserKeyInfoInfo>();
            List<SCM02_UserKeyInfoInfo> lstInfo = new List<SCM02_UserKeyInfoInfo>();
			using (SqlDataReader dr = SQLHelper.ExecuteReader(sbSql.ToString()))
			{
				while(dr.Read())
				{
					SCM02_UserKeyInfoInfo entity;
					Load(dr,out entity);
					lstInfo.Add(entity);
				}
			}
			rtn.Entities = lstInfo.ToArray();
			

			// The count runs as a separate statement after the page has been read, so rows added
			// in between can make RowCount disagree with the page contents.
			int rowCount=Convert.ToInt32(SQLHelper.ExecuteScalar(sbCount.ToString()));
			rtn.RowCount = rowCount;
			int mod=0;
			// PageCount is rowCount divided by page size, rounded up: 25 rows at size 10 give 2
			// remainder 5, so 3 pages, and 0 rows give 0 pages. A page size of 0 throws
			// DivideByZeroException here, after the page query has already run.
			rtn.PageCount = Math.DivRem(rowCount,pPageSize, out mod);
			if(mod>0)
			{
				rtn.PageCount++;
			}
			return rtn;
		}

        /// <summary>
        /// Wraps a name in brackets and doubles any closing bracket, so "a]b" becomes "[a]]b]" and
        /// stays one identifier. Null becomes "[]".
        /// </summary>
        private static string QuoteIdentifier(string pName)
        {
            return "[" + (pName ?? string.Empty).Replace("]", "]]") + "]";
        }

		/// <summary>
		/// Turns the non-null fields of the sample entity into equality filters and reuses Query,
		/// so the same live-and-school restriction applies.
		/// </summary>
		public SCM02_UserKeyInfoInfo[] QueryByEntity(SCM02_UserKeyInfoInfo pQueryEntity,OrderBy[] pOrderBys)
		{
			IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);
			return Query(conditions,pOrderBys);
		}

		/// <summary>
		/// Same entity-to-conditions step, then reuses PagedQuery with its zero-based page index.
		/// </summary>
		public PagedQueryResult<SCM02_UserKeyInfoInfo> PagedQueryByEntity(SCM02_UserKeyInfoInfo pQueryEntity,OrderBy[] pOrderBys,int pPageSize,int pCurrentPageIndex)
		{
			IWhereCondition[] conditions = GetWhereConditionByEntity(pQueryEntity);

			return PagedQuery(conditions,pOrderBys,pPageSize,pCurrentPageIndex);
		}
        /// <summary>
        /// 通过查询实体生成查询条件
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(SCM02_UserKeyInfoInfo pQueryEntity)
        {
            // Each non-null property becomes one equality condition. An all-null entity yields an
            // empty array, which matches every live row of the school. A null pQueryEntity throws
            // NullReferenceException on the first property read.
            List<EqualsCondition> lstCondition = new List<EqualsCondition>();
		    // SchoolID and IsDelete are never turned into conditions here. The query methods add
		    // those filters themselves, so they cannot be overridden through the sample entity.
		    if(pQueryEntity.TID!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="TID",Value= pQueryEntity.TID });
		  	}
		    if(pQueryEntity.CreateDateTime!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="CreateDateTime",Value= pQueryEntity.CreateDateTime });
		  	}
		    if(pQueryEntity.CreatePersonID!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="CreatePersonID",Value= pQueryEntity.CreatePersonID });
		  	}
		    if(pQueryEntity.CreateAccountID!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="CreateAccountID",Value= pQueryEntity.CreateAccountID });
		  	}
		    if(pQueryEntity.LastUpdateDateTime!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="LastUpdateDateTime",Value= pQueryEntity.LastUpdateDateTime });
		  	}
		    if(pQueryEntity.LastUpdatePersonID!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="LastUpdatePersonID",Value= pQueryEntity.LastUpdatePersonID });
		  	}
		    if(pQueryEntity.LastUpdateAccountID!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="LastUpdateAccountID",Value= pQueryEntity.LastUpdateAccountID });
		  	}
		    if(pQueryEntity.CodeCategory!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="CodeCategory",Value= pQueryEntity.CodeCategory });
		  	}
		    if(pQueryEntity.Key!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="Key",Value= pQueryEntity.Key });
		  	}
		    if(pQueryEntity.Value!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="Value",Value= pQueryEntity.Value });
		  	}
		    if(pQueryEntity.sort!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="sort",Value= pQueryEntity.sort });
		  	}
		    if(pQueryEntity.Language!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="Language",Value= pQueryEntity.Language });
		  	}
		    if(pQueryEntity.Remark!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="Remark",Value= pQueryEntity.Remark });
		  	}
		    if(pQueryEntity.IsEnabled!=null)
            {
		  		lstCondition.Add(new EqualsCondition(){ FieldName="IsEnabled",Value= pQueryEntity.IsEnabled });
		  	}
             
		  	return lstCondition.ToArray();
        }


        #endregion

		/// <summary>
		/// Builds a new entity from the reader's current row. The reader must expose every column
		/// read below by name, and their SQL types must unbox to the casts used: uniqueidentifier
		/// to Guid, datetime to DateTime, int to int and text to string.
		/// </summary>
		public static void Load(IDataReader pReader, out SCM02_UserKeyInfoInfo pInstance) 
        {
            // A fresh PersistenceHandle is attached and its Load method called before the fields
            // are filled, for every row that GetByID, GetAll, Query and PagedQuery read.
            pInstance = new SCM02_UserKeyInfoInfo();
            ((IEntity)pInstance).PersistenceHandle =  new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();

			//取各字段的值
			if(pReader["TID"] != DBNull.Value)
			{
				// DBNull columns are skipped, so the property keeps the default of a new entity
				// instead of receiving DBNull, which would fail the cast.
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
			if(pReader["CreateAccountID"] != DBNull.Value)
			{
				pInstance.CreateAccountID = (string)pReader["CreateAccountID"];
			}
			if(pReader["LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			}
			if(pReader["LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			}
			if(pReader["LastUpdateAccountID"] != DBNull.Value)
			{
				pInstance.LastUpdateAccountID = (string)pReader["LastUpdateAccountID"];
			}
			if(pReader["IsDelete"] != DBNull.Value)
			{
				// IsDelete is read back as well, so GetAll(true) can tell soft-deleted rows (1)
				// from live ones (0).
				pInstance.IsDelete = (int?)pReader["IsDelete"];
			}
			if(pReader["CodeCategory"] != DBNull.Value)
			{
				pInstance.CodeCategory = (string)pReader["CodeCategory"];
			}
			if(pReader["Key"] != DBNull.Value)
			{
				pInstance.Key = (string)pReader["Key"];
			}
			if(pReader["Value"] != DBNull.Value)
			{
				pInstance.Value = (string)pReader["Value"];
			}
			if(pReader["sort"] != DBNull.Value)
			{
				pInstance.sort = (int?)pReader["sort"];
			}
			if(pReader["Language"] != DBNull.Value)
			{
				pInstance.Language = (string)pReader["Language"];
			}
			if(pReader["Remark"] != DBNull.Value)
			{
				pInstance.Remark = (string)pReader["Remark"];
			}
			if(pReader["IsEnabled"] != DBNull.Value)
			{
				pInstance.IsEnabled = (int?)pReader["IsEnabled"];
			}
		}
	}
}
