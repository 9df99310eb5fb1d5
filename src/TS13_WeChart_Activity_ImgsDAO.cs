/*
 * Maps rows of the TS13_WeChart_Activity_Imgs table to TS13_WeChart_Activity_ImgsInfo entities and
 * back, with create, read, update, soft-delete, filtered query and paged query over SQL Server.
 * Each statement is limited to the current user's SchoolID, and each read except GetAll(true) also
 * skips rows whose IsDelete is not 0. Writes stamp the audit columns from CurrentUserInfo. Every
 * write runs inside the caller's transaction when one is passed, or on its own otherwise. All read
 * paths turn rows into entities through the shared static Load, and the entity-based queries first
 * turn a probe entity into equality conditions through GetWhereConditionByEntity.
 */
using DALMERO.DAL.Base;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using System.Linq;

using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using Utility = DALMERO.Infrastructure.Utility;

namespace DALMERO.DAL
{
	/// <summary>
	/// TS13_Activity_ImgsDAO
    /// （对象关系映射层）
	/// </summary>
    public class TS13_WeChart_Activity_ImgsDAO : BaseWSDAO, ICRUDable<TS13_WeChart_Activity_ImgsInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS13_WeChart_Activity_ImgsInfo>
    {
        /// <summary>
        /// The user info goes to the base class, and every method below reads the school and person
        /// IDs from CurrentUserInfo, so one instance serves one user and one school.
        /// </summary>
        public TS13_WeChart_Activity_ImgsDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
		{
        }
        #region ==========创建数据Create==========

        /// <summary>
        /// 创建TS13_Activity_Imgs
        /// <param name="pEntity">实体类</param>
        /// </summary>
        public void Create(TS13_WeChart_Activity_ImgsInfo pEntity)
        {
            // A null transaction makes the overload below run the insert on its own, outside any
            // transaction.
            this.Create(pEntity, null);
        }

        /// <summary>
        /// 创建TS13_Activity_Imgs
        /// <param name="pEntity">实体类</param>
        /// <param name="pTran">DbTransaction</param>
        /// </summary>
        public void Create(TS13_WeChart_Activity_ImgsInfo pEntity, IDbTransaction pTran)
		{
			// The check comes before any audit field is written, so a null entity throws
			// ArgumentNullException and sends no SQL.
			if (pEntity == null)
			{
                throw new ArgumentNullException("pEntity");
			}

            // Whatever SchoolID the caller set is overwritten, so a row can only be created for
            // the current user's school.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // Create and last-update times are two separate DateTime.Now reads, taken on the
            // application machine rather than on the database server, so they can differ by a few
            // ticks.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            
			pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            
			// New rows always start as not deleted, since every read path filters on IsDelete=0.
			pEntity.IsDelete = 0;
            // TID is inserted as the entity holds it and is not generated here, so the caller must
            // assign the key before calling Create.
            StringBuilder strSql = new StringBuilder();
			strSql.Append("insert into [TS13_WeChart_Activity_Imgs](");			
			strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ActID],[ImgUrl],[MicCode])");
			strSql.Append(" values (");			
			strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ActID,@ImgUrl,@MicCode);");

            // Parameter order matters: the assignments below fill this array by index, so adding a
            // column means changing the SQL text, this array and the indexes together.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
						new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
						new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
						new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
						new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
						new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
						new SqlParameter("@IsDelete", SqlDbType.Int,4),
						new SqlParameter("@ActID", SqlDbType.VarChar,250),
						new SqlParameter("@ImgUrl", SqlDbType.VarChar,250),
						new SqlParameter("@MicCode", SqlDbType.VarChar,50)};
            parameters[0].Value =pEntity.TID;
			parameters[1].Value =pEntity.SchoolID;
			parameters[2].Value =pEntity.CreateDateTime;
			parameters[3].Value =pEntity.CreatePersonID;
			parameters[4].Value =pEntity.LastUpdateDateTime;
			parameters[5].Value =pEntity.LastUpdatePersonID;
			parameters[6].Value =pEntity.IsDelete;
			parameters[7].Value =pEntity.ActID;
			parameters[8].Value =pEntity.ImgUrl;
			parameters[9].Value =pEntity.MicCode;
            // The caller's IDbTransaction is cast to SqlTransaction, so any other transaction type
            // throws InvalidCastException before the insert runs.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
		}
        #endregion ==========创建数据Create==========

        #region ==========读取数据Read==========

        #region 于ID查询 - GetByID
        /// <summary>
        /// 按编号查询记录，返回TS13_Activity_ImgsInfo实体类
        /// <param name="pID">编号主键</param>
        /// </summary>
		public TS13_WeChart_Activity_ImgsInfo GetByID(Guid? pID)
        {
            // A null key returns null at once without touching the database, the same result as a
            // key that matches no live row.
            if (pID == null)
            {
                return null;
            }
            string strID = pID.ToString();
            
            StringBuilder strSql = new StringBuilder();
            // The lookup also needs IsDelete=0 and the current SchoolID, so a soft-deleted row or
            // another school's row comes back as null even when the TID exists.
            strSql.AppendFormat("select * from [TS13_WeChart_Activity_Imgs] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strID, CurrentUserInfo.SchoolID);

            TS13_WeChart_Activity_ImgsInfo rInfo = null;
            using (SqlDataReader reader = (SqlDataReader)SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // The loop body breaks after the first row, so at most one entity is built. rInfo
                // stays null when the reader is empty.
                while (reader.Read())
                {                    
                    Load(reader, out rInfo);
                    break;
                }
            }
            return rInfo;
        }

        /// <summary>
        /// The interface version unboxes the object key to Guid?, so pID must be a boxed Guid or
        /// null. A string or any other type throws InvalidCastException.
        /// </summary>
        TS13_WeChart_Activity_ImgsInfo ICRUDable<TS13_WeChart_Activity_ImgsInfo>.GetByID(object pID)
        {
            Guid? pk = (Guid?)pID;
            return this.GetByID(pk);
        }
        #endregion

        #region 于所有数据 - GetAll


        /// <summary>
        /// 查询所有记录列表，返回TS13_Activity_ImgsInfo实体类 集合
        /// </summary>
        /// <param name="pIncludeDeleted">标志符：是否包含delete的记录（true：包含，false：不包含）</param>
        public TS13_WeChart_Activity_ImgsInfo[] GetAll(Boolean pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();

            // True drops only the IsDelete filter. The SchoolID limit still applies, so
            // soft-deleted rows of other schools never appear.
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [TS13_WeChart_Activity_Imgs] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
                //如果不包含，则在where条件 后 加上  and IsDelete=0 ，
            else
            {
                strSql.AppendFormat("select * from [TS13_WeChart_Activity_Imgs] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }

            // Rows go into a list in reader order and come out as an array. With no match, the
            // result is an empty array, not null.
            List<TS13_WeChart_Activity_ImgsInfo> ent = new List<TS13_WeChart_Activity_ImgsInfo>();
            using (SqlDataReader reader = (SqlDataReader)SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS13_WeChart_Activity_ImgsInfo rInfo;
                    Load(reader, out rInfo);

                    ent.Add(rInfo);
                }
            }
            return ent.ToArray();
        }

        /// <summary>
        /// 查询所有记录列表，返回TS13_Activity_ImgsInfo实体类 集合
        /// </summary>
        public TS13_WeChart_Activity_ImgsInfo[] GetAll()
        {
            // The parameterless form excludes soft-deleted rows.
            return this.GetAll(false);
        }

        #endregion
        #endregion

        #region ==========更新数据Update==========

        /// <summary>
        /// 更新TS13_Activity_Imgs，将所有属性作为更新的字段
        /// </summary>
        /// <param name="pEntity">实体类</param>
        /// <param name="pTran">DbTransaction</param>
        public void Update(TS13_WeChart_Activity_ImgsInfo pEntity, IDbTransaction pTran)
        {
            // As in Create, a null entity throws before any SQL is built.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            
            // The entity's SchoolID is replaced first because it becomes the @SchoolID key below,
            // so an update can only reach rows of the current school.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            
			pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            
            StringBuilder strSql = new StringBuilder();
            // Only the last-update audit fields, ActID, ImgUrl and MicCode are written. TID,
            // SchoolID, the create fields and IsDelete keep their stored values.
            strSql.Append("update [TS13_WeChart_Activity_Imgs] set ");
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ActID]=@ActID,[ImgUrl]=@ImgUrl,[MicCode]=@MicCode");
            // The row is found by TID plus SchoolID. Zero matching rows is not an error, so an
            // unknown TID updates nothing and raises nothing.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The five SET parameters come first and the two key parameters last, matching the
            // index-based assignments below.
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
						new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
						new SqlParameter("@ActID", SqlDbType.VarChar,250),
						new SqlParameter("@ImgUrl", SqlDbType.VarChar,250),
						new SqlParameter("@MicCode", SqlDbType.VarChar,50),
						new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
						new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            parameters[0].Value =pEntity.LastUpdateDateTime;
			parameters[1].Value =pEntity.LastUpdatePersonID;
			parameters[2].Value =pEntity.ActID;
			parameters[3].Value =pEntity.ImgUrl;
			parameters[4].Value =pEntity.MicCode;
			parameters[5].Value =pEntity.TID;
			parameters[6].Value =pEntity.SchoolID;
            // Like Create, a non-null transaction must be a SqlTransaction or the cast throws.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 更新TS13_Activity_Imgs，将所有属性作为更新的字段
        /// </summary>
        /// <param name="pEntity">实体类</param>
        public void Update(TS13_WeChart_Activity_ImgsInfo pEntity)
        {
            // A null transaction makes the overload above run the update on its own.
            this.Update(pEntity, null);
        }

        /// <summary>
        /// 更新TS13_Activity_Imgs，将不为null的属性作为更新的字段
        /// </summary>
        /// <param name="pEntity">实体类</param>
        /// <param name="pTran">DbTransaction</param>
        public void UpdateNotNull(TS13_WeChart_Activity_ImgsInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            
            // The SchoolID set here only stamps the entity. The WHERE below reads
            // CurrentUserInfo.SchoolID directly.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            
			pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            
			// isExistField records whether at least one SET clause was appended. Each clause ends
			// with a comma that is trimmed later.
			Boolean isExistField = false;
            // Parameters are added in step with the SET clauses, so only the columns actually
            // named in the SQL get a parameter.
            List<SqlParameter> strParam = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS13_WeChart_Activity_Imgs] set ");

            // Each column below joins the SET list only when its property is non-null, so a null
            // property keeps the stored value instead of clearing it.
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter pLastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                pLastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
                strParam.Add(pLastUpdateDateTime);
                isExistField = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter pLastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                pLastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
                strParam.Add(pLastUpdatePersonID);
                isExistField = true;
            }
            // For example, with ActID and MicCode null and ImgUrl set, only the two audit columns
            // and [ImgUrl] are updated, and the stored ActID and MicCode stay as they are.
            if (pEntity.ActID != null)
            {
                strSql.Append("[ActID]=@ActID,");
                SqlParameter pActID = new SqlParameter("@ActID", SqlDbType.VarChar,250);
                pActID.Value = pEntity.ActID;
                strParam.Add(pActID);
                isExistField = true;
            }
            if (pEntity.ImgUrl != null)
            {
                strSql.Append("[ImgUrl]=@ImgUrl,");
                SqlParameter pImgUrl = new SqlParameter("@ImgUrl", SqlDbType.VarChar,250);
                pImgUrl.Value = pEntity.ImgUrl;
                strParam.Add(pImgUrl);
                isExistField = true;
            }
            if (pEntity.MicCode != null)
            {
                strSql.Append("[MicCode]=@MicCode,");
                SqlParameter pMicCode = new SqlParameter("@MicCode", SqlDbType.VarChar,50);
                pMicCode.Value = pEntity.MicCode;
                strParam.Add(pMicCode);
                isExistField = true;
            }

            //只有实体中存在不为NULL的属性才执行DAO
            if (!isExistField)
            {
                // With no column to set, the method returns without touching the database.
                return;
            }    

            // This drops the trailing comma left by the last SET clause, e.g. "[ImgUrl]=@ImgUrl,"
            // becomes "[ImgUrl]=@ImgUrl", before the WHERE is added.
            strSql.Remove(strSql.Length - 1, 1);
            strSql.AppendFormat(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The key parameters are appended after the SET parameters. Their position does not
            // matter here because they are matched by name.
            SqlParameter pTID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            pTID.Value = pEntity.TID;
            strParam.Add(pTID);
            SqlParameter pSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
            pSchoolID.Value = CurrentUserInfo.SchoolID;
            strParam.Add(pSchoolID);
            
            // As in the other writes, a non-null transaction is cast to SqlTransaction.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), strParam.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), strParam.ToArray());
            }
        }
        /// <summary>
        /// 更新TS13_Activity_Imgs，将不为null的属性作为更新的字段
        /// </summary>
        /// <param name="pEntity">实体类</param>
        public void UpdateNotNull(TS13_WeChart_Activity_ImgsInfo pEntity)
        {
            // A null transaction makes the overload above run the partial update on its own.
            this.UpdateNotNull(pEntity, null);
        }
        #endregion

        #region ==========删除数据Delete==========

        #region 按实体删除 - Delete
	    /// <summary>
	    /// 删除TS13_Activity_Imgs,请自行确保其它表没有关联引用该表的数据后再执行
	    /// </summary> 
        /// <param name="pEntity">实体类</param>
        public void Delete(TS13_WeChart_Activity_ImgsInfo pEntity)
        {
            // A null transaction makes the overload below soft-delete outside any transaction.
            this.Delete(pEntity, null);
        }

	    /// <summary>
	    /// 删除TS13_Activity_Imgs,请自行确保其它表没有关联引用该表的数据后再执行
	    /// </summary> 
        /// <param name="pEntity">实体类</param>
        /// <param name="pTran">DbTransaction</param>
        public void Delete(TS13_WeChart_Activity_ImgsInfo pEntity, IDbTransaction pTran)
        {
            // A null entity throws ArgumentNullException, and an entity without a TID throws
            // ArgumentException, unlike Delete(Guid?) below, which returns quietly on a null key.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            if (pEntity.TID == null)
            {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }

            // The work goes to the key-based overload, so entity and key deletes run the same SQL.
            Delete(pEntity.TID, pTran);
        }
        #endregion
        
        #region 按编号删除 - Delete

        /// <summary>
        /// 删除TS13_Activity_Imgs记录,请自行确保其它表没有关联引用该表的数据后再执行
        /// </summary>
        /// <param name="pID">编号</param>
        /// <param name="pTran">DbTransaction</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null key is a no-op: nothing is sent and nothing is thrown.
            if (pID == null)
            {
                return;
            }
            
			StringBuilder strSql = new StringBuilder();
            // This is a soft delete: the row stays and is only flagged IsDelete=1, which hides it
            // from every read except GetAll(true). The update time here comes from the database
            // server's getdate(), not from the application clock used by Create and Update.
            strSql.AppendFormat("update [TS13_WeChart_Activity_Imgs] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The deleting person, the school and the key are all passed as typed parameters. The
            // SchoolID condition keeps the flag from reaching another school's row with the same
            // TID.
            SqlParameter[] parameters = {
                                            new SqlParameter(){ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID},
                                            new SqlParameter(){ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID},
                                            new SqlParameter(){ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value = pID}
                                        };
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// The object key must unbox to Guid?, otherwise the cast throws InvalidCastException
        /// before any SQL runs.
        /// </summary>
        void ICRUDable<TS13_WeChart_Activity_ImgsInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? pk = (Guid?)pID;
            this.Delete(pk, pTran);
        }
        #endregion

        #region 按实体批量删除 - BatchDelete
	    /// <summary>
	    /// 删除TS13_Activity_Imgs记录的方法,请自行确保其它表没有关联引用该表的数据后再执行
	    /// </summary>
        /// <param name="pTran">DbTransaction</param>
	    /// <param name="pEntities">实体类对象集合</param>
        public void Delete(TS13_WeChart_Activity_ImgsInfo[] pEntities, IDbTransaction pTran)
        {
            // Keys are copied position by position into a new array, so the order of the ids
            // matches the order of the entities.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                // A null element throws ArgumentNullException while the keys are still being
                // gathered, so no row is flagged at all in that case.
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            // The whole set is flagged in one statement by the key-array overload.
            this.Delete(ids, pTran);
        }
	    /// <summary>
	    /// 删除TS13_Activity_Imgs记录的方法,请自行确保其它表没有关联引用该表的数据后再执行
	    /// </summary>
        /// <param name="pEntities">实体类对象集合</param>
        public void Delete(TS13_WeChart_Activity_ImgsInfo[] pEntities)
        {
            // A null transaction makes the overload above flag the rows on its own.
            this.Delete(pEntities, null);
        }
        #endregion
        
        #region 按编号批量删除 - BatchDelete
	    /// <summary>
	    /// 删除TS13_Activity_Imgs记录的方法,请自行确保其它表没有关联引用该表的数据后再执行
	     /// </summary> 
	    /// <param name="pIDs">主键Guid?数组</param>
        public void Delete(Guid?[] pIDs)
        {
            // A null transaction makes the overload below run the batch update on its own.
            Delete(pIDs,null);
        }
	    /// <summary>
	    /// 删除TS13_Activity_Imgs记录的方法,请自行确保其它表没有关联引用该表的数据后再执行
	    /// </summary>
	    /// <param name="pIDs">主键Guid?数组</param>
        /// <param name="pTran">DbTransaction</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty key array returns early. Without this, the Substring below would be
            // cut to length -1 and throw.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            
            // Each key is written as a quoted string followed by a comma, e.g. keys a and b give
            // "'a','b',". The Substring below then strips the final comma to form the IN list.
            StringBuilder strIDs = new StringBuilder();
            foreach (Guid? id in pIDs)
            {
                strIDs.AppendFormat("'{0}',", id.ToString());
            }

            StringBuilder strSql = new StringBuilder();
            // One UPDATE flags every listed row as deleted and stamps it with the server time and
            // the current person.
            strSql.Append("update [TS13_WeChart_Activity_Imgs] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ");
            // The IN list is put straight into the SQL text, while the school and person go in as
            // parameters. Keys that belong to another school or do not exist are simply not
            // matched.
            strSql.Append(" where [TID] in (" + strIDs.ToString().Substring(0, strIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            SqlParameter[] parameters = {
                                            new SqlParameter(){ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID},
                                            new SqlParameter(){ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID}
                                        };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        void ICRUDable<TS13_WeChart_Activity_ImgsInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Each element must be a boxed Guid or null. Cast<Guid?> throws InvalidCastException
            // on the first element of any other type, and it does so before the SQL is built.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, pTran);
        }

        void ICRUDable<TS13_WeChart_Activity_ImgsInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above, without a transaction.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, null);
        }
        #endregion
        #endregion
        #region ==========查询Query==========
        #region 按条件查询 - Query
        /// <summary>
        /// 按指定条件查询记录集合
        /// </summary>
        /// <param name="pWhereConditions">条件数组</param>
        /// <param name="pOrderBys">排序方式（数组）</param>
        public TS13_WeChart_Activity_ImgsInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();
            
            // The base filter on live rows of the current school is always present, so the
            // generated condition and order text is appended after it.
            strSql.AppendFormat("select * from [TS13_WeChart_Activity_Imgs] ");
            strSql.AppendFormat("where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            // The condition and order-by fragments come from SQLUtil and are joined in this order,
            // so the WHERE part must come before ORDER BY.
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));


            List<TS13_WeChart_Activity_ImgsInfo> ent = new List<TS13_WeChart_Activity_ImgsInfo>();
            // Results are read straight from the reader into entities through Load. No match gives
            // an empty array.
            using(SqlDataReader reader = (SqlDataReader)SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS13_WeChart_Activity_ImgsInfo rInfo;
                    Load(reader, out rInfo);

                    ent.Add(rInfo);
                }
            }

            return ent.ToArray();
        }
        #endregion
        #region 按分页条件查询 - PagedQuery
        /// <summary>
        /// 按条件分页查询(参数方式)
        /// </summary>
        /// <param name="pWhereConditions">WhereCondition条件,如IWhereCondition[] parameters={new EqualsCondition(){ FieldName=” key1”, Value="ABC"},new BigThanCondition(){ FieldName=” key2”, Value=123 }}</param>
        /// <param name="pOrderBys">排序方式,如OrderBy[] orderBys={new OrderBy(129,"a.Name",0),new OrderBy(231,"a.Code",1)};</param>
        /// <param name="pPageSize">分页大小</param>
        /// <param name="pCurrentPageIndex">当前页索引</param>
        public PagedQueryResult<TS13_WeChart_Activity_ImgsInfo> PagedQuery(IWhereCondition[] pWhereConditions,OrderBy[] pOrderBys,int pPageSize, int pCurrentPageIndex)
        {
            // 获取分页查询语句
            StringBuilder strSql = new StringBuilder();
            // strSql builds the page query, strSqlC builds the matching count query and sbOrder
            // builds the ordering. The two queries must share every filter so the row count
            // matches the rows being paged.
            StringBuilder strSqlC = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();


            // ##ORDERBY## is a placeholder, filled in after the order list is built, because
            // row_number() needs its ORDER BY before the WHERE text that follows.
            strSql.AppendFormat("select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [TS13_WeChart_Activity_Imgs] ");
            strSql.AppendFormat(" where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            strSqlC.AppendFormat("select count(1) from [TS13_WeChart_Activity_Imgs] ");
            strSqlC.AppendFormat(" where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);

            // Each condition's expression is joined with " and " to both queries, so the count
            // always uses the same filter as the page.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition wc in pWhereConditions)
                {
                    strSql.AppendFormat(" and {0}", wc.GetExpression());
                    strSqlC.AppendFormat(" and {0}", wc.GetExpression());
                }
            }

            // A caller sort order is required to build the ORDER BY. An empty or null array falls
            // through to the default order below.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy ob in pOrderBys)
                {
                    // Each field name is wrapped in brackets with any "]" doubled, e.g. FieldName
                    // "ImgUrl" with Asc gives "[ImgUrl] asc". Any direction other than Asc becomes
                    // desc.
                    sbOrder.AppendFormat("[{0}] {1},", (ob.FieldName ?? string.Empty).Replace("]", "]]"), ob.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // This drops the trailing comma after the last sort field.
                sbOrder.Remove(sbOrder.Length - 1, 1);
            }
            else
            {
                // Without a caller order, rows are numbered by TID descending so that row_number()
                // still has an order.
                sbOrder.AppendFormat("[TID] desc");
            }

            strSql.Replace("##ORDERBY##", sbOrder.ToString());
            // Page indexes start at zero. With pPageSize 10 and pCurrentPageIndex 2, the filter is
            // ___rn > 20 and ___rn <= 30, which gives rows 21 to 30.
            strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<TS13_WeChart_Activity_ImgsInfo> rInfo = new PagedQueryResult<TS13_WeChart_Activity_ImgsInfo>();
            
            List<TS13_WeChart_Activity_ImgsInfo> ent = new List<TS13_WeChart_Activity_ImgsInfo>();
            // The page rows are read first, then the count runs as a separate query, so the two
            // can disagree if rows change in between.
            using (SqlDataReader reader = (SqlDataReader)SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS13_WeChart_Activity_ImgsInfo entity;
                    Load(reader, out entity);

                    ent.Add(entity);
                }
            }
            rInfo.Entities = ent.ToArray();

            // RowCount is the total of matching live rows for the school, across all pages.
            int rCount = Convert.ToInt32(SQLHelper.ExecuteScalar(strSqlC.ToString()));
            rInfo.RowCount = rCount;

            int pgCount = 0;
            // PageCount rounds up: 25 rows with pPageSize 10 gives quotient 2 and remainder 5, so
            // 3 pages. pPageSize must be nonzero, because Math.DivRem throws DivideByZeroException
            // on zero.
            rInfo.PageCount = Math.DivRem(rCount, pPageSize, out pgCount);
            if (pgCount > 0)
            {
                rInfo.PageCount += 1;
            }
            return rInfo;
        }
        #endregion
        #region 按实体查询 - QueryByEntity
        /// <summary>
        /// 按实体类中的不为空的属性作为条件进行查询，返回TS13_Activity_ImgsInfo实体类 数组
        /// <param name="pQueryEntity">实体类</param>
        /// <param name="pOrderBys">排序方式（数组）</param>
        /// </summary>
        public TS13_WeChart_Activity_ImgsInfo[] QueryByEntity(TS13_WeChart_Activity_ImgsInfo pQueryEntity,OrderBy[] pOrderBys)
        {
            // Non-null properties of the probe entity become equality conditions, then go through
            // Query, which adds the live-row and school filters.
            IWhereCondition[] wcArr = GetWhereConditionByEntity(pQueryEntity);

            return Query(wcArr, pOrderBys);
        }
        /// <summary>
        /// 按指定实体属性条件和分页条件查询
        /// </summary>
        /// <param name="pQueryEntity">指定实体属性条件</param>
        /// <param name="pOrderBys">排序方式,如OrderBy[] orderBys={new OrderBy(129,"a.Name",0),new OrderBy(231,"a.Code",1)};</param>
        /// <param name="pPageSize">分页大小</param>
        /// <param name="pCurrentPageIndex">当前页索引</param>
        public PagedQueryResult<TS13_WeChart_Activity_ImgsInfo> PagedQueryByEntity(TS13_WeChart_Activity_ImgsInfo pQueryEntity,OrderBy[] pOrderBys,int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion as QueryByEntity, with the conditions passed to PagedQuery for
            // paging and counting.
            IWhereCondition[] wcArr = GetWhereConditionByEntity(pQueryEntity);

            return this.PagedQuery( wcArr,pOrderBys,  pPageSize,  pCurrentPageIndex);
        }
        #endregion
        #region 按查询实体属性构造查询条件 - GetWhereConditionByEntity
        /// <summary>
        /// 按查询实体属性构造查询条件
        /// </summary>
        /// <param name="pQueryEntity">指定实体属性条件</param>
        public static IWhereCondition[] GetWhereConditionByEntity(TS13_WeChart_Activity_ImgsInfo pQueryEntity)
        {
            // pQueryEntity must not be null, since its properties are read directly. SchoolID and
            // IsDelete are not turned into conditions, because Query and PagedQuery already filter
            // on both.
            List<EqualsCondition> whereConditions = new List<EqualsCondition>();
            
            // Each non-null property adds one EqualsCondition named after its column. An entity
            // whose properties are all null gives an empty array and so matches every live row of
            // the school.
            if(pQueryEntity.TID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if(pQueryEntity.CreateDateTime != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if(pQueryEntity.CreatePersonID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if(pQueryEntity.LastUpdateDateTime != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if(pQueryEntity.LastUpdatePersonID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if(pQueryEntity.ActID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "ActID", Value = pQueryEntity.ActID });
            }
            if(pQueryEntity.ImgUrl != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "ImgUrl", Value = pQueryEntity.ImgUrl });
            }
            if(pQueryEntity.MicCode != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "MicCode", Value = pQueryEntity.MicCode });
            }
            // The conditions keep the property order above, which is also the order in which they
            // are joined with "and".
            return whereConditions.ToArray();
        }
        #endregion
        #endregion ==========查询Query==========
        
        #region ==========加载数据==========
        /// <summary>
        /// Public and static so any reader over this table's columns can build entities. Every
        /// column named below must be present in the reader, or the indexer throws.
        /// </summary>
        public static void Load(IDataReader pReader, out TS13_WeChart_Activity_ImgsInfo pInstance)
        {
            // A new instance is created for each row, so entities returned by the read methods
            // never share state.
            pInstance = new TS13_WeChart_Activity_ImgsInfo();
            pInstance.PersistenceHandle = new PersistenceHandle();
            // The persistence handle is created and loaded before the columns are copied.
            pInstance.PersistenceHandle.Load();
            
            // A DBNull column is skipped and its property keeps the new instance's default, so
            // database NULL and a missing value both read as null here.
            if(pReader["TID"] != DBNull.Value)
            {
                // The casts require the stored types to match: a uniqueidentifier unboxes to
                // Guid?, datetime columns to DateTime?, and text columns to string. Any other type
                // throws InvalidCastException.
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
                // IsDelete must be stored as a 32-bit int to unbox to int?. A smaller integer
                // column type would throw InvalidCastException.
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            }

            if(pReader["ActID"] != DBNull.Value)
            {
                pInstance.ActID = (string)pReader["ActID"];
            }

            if(pReader["ImgUrl"] != DBNull.Value)
            {
                pInstance.ImgUrl = (string)pReader["ImgUrl"];
            }

            if(pReader["MicCode"] != DBNull.Value)
            {
                pInstance.MicCode = (string)pReader["MicCode"];
            }

        }
        #endregion
    }
}
