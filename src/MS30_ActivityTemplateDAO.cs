/*
 * Reads and writes rows of the MS30_ActivityTemplate table for the school of the user passed to
 * the constructor, mapping each row to an MS30_ActivityTemplateInfo through the static Load
 * method. Create stamps the school, creator and update fields on the entity before inserting it,
 * the two update methods restamp the school and updater, and every delete is a soft delete that
 * sets IsDelete to 1 rather than removing the row. The reads built here filter on the current
 * SchoolID, and all of them except GetAll(true) also skip rows whose IsDelete is not 0. Each write
 * comes in a pair: the overload without a transaction passes null, and the other runs inside the
 * given SqlTransaction. QueryByEntity and PagedQueryByEntity turn every non-null property of a
 * sample entity into an equality condition and hand it to Query or PagedQuery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.DAL.Base;
using DALMERO.Utility;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL
{
    /// <summary>
    /// 活动模板的数据库访问类
    /// </summary>
    public class MS30_ActivityTemplateDAO : BaseWSDAO, ICRUDable<MS30_ActivityTemplateInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS30_ActivityTemplateInfo>
    {
        #region 构造函数
       /// <summary>
       /// 构造函数
       /// </summary>
       /// <param name="pUserInfo">用户信息</param>
        public MS30_ActivityTemplateDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {

        }

        #endregion

        #region ICRUDable<MS30_ActivityTemplateInfo> 成员
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="pEntity">实体对象</param>
        public void Create(MS30_ActivityTemplateInfo pEntity)
        {
            // Passing null makes the two-argument overload run the insert through the SQLHelper
            // call that takes no transaction.
            Create(pEntity, null);
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="pEntity">实体对象</param>
        /// <param name="pTran">事务对象</param>
        public void Create(MS30_ActivityTemplateInfo pEntity, IDbTransaction pTran)
        {
            // The check comes before any stamping, because the steps below write into the caller's
            // entity.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // These audit fields are overwritten whatever the caller set, and the caller's object
            // keeps the stamped values after the call. TID is not assigned here, so the key must
            // already be on the entity.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // DateTime.Now is read twice, so CreateDateTime and LastUpdateDateTime can differ by a
            // tick on a new row.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;

            // The column list and the VALUES list are paired by position in SQL, so a new column
            // has to go into both lists at the same place.
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into [MS30_ActivityTemplate](");
            sbSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[Title],[Category],[PageLink],[MainContent],[CoverImgUrl],[QRCodeUrl],[ZipUrl],[ZipContent],[TempType],[ParentID],[ActivityDate],[ActiveAddress],[Remark])");
            sbSql.Append(" values (");
            sbSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@Title,@Category,@PageLink,@MainContent,@CoverImgUrl,@QRCodeUrl,@ZipUrl,@ZipContent,@TempType,@ParentID,@ActivityDate,@ActiveAddress,@Remark);");

            // The assignments below set values by array index, so the order here has to match
            // them: index 0 is TID and index 19 is Remark. Inserting a parameter shifts every
            // later index.
            SqlParameter[] parameters = new SqlParameter[] {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),						new SqlParameter("@SchoolID", SqlDbType.VarChar,50),						new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),						new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),						new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),						new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),						new SqlParameter("@IsDelete", SqlDbType.Int,4),						new SqlParameter("@Title", SqlDbType.VarChar,100),						new SqlParameter("@Category", SqlDbType.VarChar,100),						new SqlParameter("@PageLink", SqlDbType.VarChar,150),						new SqlParameter("@MainContent", SqlDbType.Text),						new SqlParameter("@CoverImgUrl", SqlDbType.VarChar,150),						new SqlParameter("@QRCodeUrl", SqlDbType.VarChar,150),						new SqlParameter("@ZipUrl", SqlDbType.VarChar,150),						new SqlParameter("@ZipContent", SqlDbType.VarChar,500),						new SqlParameter("@TempType", SqlDbType.VarChar,50),						new SqlParameter("@ParentID", SqlDbType.VarChar,50),						new SqlParameter("@ActivityDate", SqlDbType.VarChar,150),						new SqlParameter("@ActiveAddress", SqlDbType.VarChar,250),						new SqlParameter("@Remark", SqlDbType.VarChar,250)};
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.Title;
            parameters[8].Value = pEntity.Category;
            parameters[9].Value = pEntity.PageLink;
            parameters[10].Value = pEntity.MainContent;
            parameters[11].Value = pEntity.CoverImgUrl;
            parameters[12].Value = pEntity.QRCodeUrl;
            parameters[13].Value = pEntity.ZipUrl;
            parameters[14].Value = pEntity.ZipContent;
            parameters[15].Value = pEntity.TempType;
            parameters[16].Value = pEntity.ParentID;
            parameters[17].Value = pEntity.ActivityDate;
            parameters[18].Value = pEntity.ActiveAddress;
            parameters[19].Value = pEntity.Remark;

            // The transaction is cast to SqlTransaction, so any other IDbTransaction
            // implementation throws InvalidCastException. It is neither committed nor rolled back
            // here; the caller that passed it owns it.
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
        /// 通过ID查找数据
        /// </summary>
        /// <param name="pID">实体对象ID</param>
        /// <returns>实体对象</returns>
        public MS30_ActivityTemplateInfo GetByID(Guid? pID)
        {
            // A null ID returns null without touching the database, the same result as an ID that
            // matches no row.
            if (!pID.HasValue)
            {
                return null;
            }

            // Guid.ToString gives the hyphenated 36-character form, which is quoted into the
            // statement below.
            string strPID = pID.ToString();

            StringBuilder sbSql = new StringBuilder();
            // A row that has been soft-deleted or that belongs to another school is not selected,
            // so GetByID returns null for it just as for a missing TID.
            sbSql.AppendFormat("select * from [MS30_ActivityTemplate] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strPID, CurrentUserInfo.SchoolID);

            MS30_ActivityTemplateInfo result = null;
            // The break keeps only the first row that is read, so at most one entity is built even
            // if several rows match.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    Load(reader, out result);
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Unboxing a boxed Guid or null into Guid? works; an ID of any other type throws
        /// InvalidCastException here.
        /// </summary>
        MS30_ActivityTemplateInfo ICRUDable<MS30_ActivityTemplateInfo>.GetByID(object pID)
        {
            Guid? pTypedID = (Guid?)pID;
            return GetByID(pTypedID);
        }
        /// <summary>
        /// 查找所有数据
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已删除的数据</param>
        /// <returns>实体对象数组</returns>
        public MS30_ActivityTemplateInfo[] GetAll(bool pIncludeDeleted)
        {
            // Both branches filter on the current school; only pIncludeDeleted decides whether
            // soft-deleted rows are returned. The 1=1 gives the first branch a where clause to
            // which the school filter can be joined with and.
            StringBuilder sbSql = new StringBuilder();
            if (pIncludeDeleted)
            {
                sbSql.AppendFormat("select * from [MS30_ActivityTemplate] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                sbSql.AppendFormat("select * from [MS30_ActivityTemplate] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            // When no row matches, the method returns an empty array, not null.
            List<MS30_ActivityTemplateInfo> result = new List<MS30_ActivityTemplateInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    MS30_ActivityTemplateInfo instance;
                    Load(reader, out instance);
                    result.Add(instance);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// 查找所有数据(不包含已删除的数据)
        /// </summary>
        /// <returns>实体对象数组</returns>
        public MS30_ActivityTemplateInfo[] GetAll()
        {
            // Soft-deleted rows are left out, so this returns the same rows as GetAll(false).
            return GetAll(false);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="pEntity">实体对象</param>
        /// <param name="pTran">事务</param>
        public void Update(MS30_ActivityTemplateInfo pEntity, IDbTransaction pTran)
        {
            // The entity is checked first because the next steps write to it.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // Overwriting SchoolID with the current user's value ties the where clause to that
            // school. An entity whose TID sits in another school updates no row, and the affected
            // count is discarded, so no error is raised.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [MS30_ActivityTemplate] set ");
            // Unlike UpdateNotNull, every listed column is written. The Create* columns, SchoolID
            // and IsDelete are not in the set list, so an update never changes the creator data
            // and never changes a row's deleted flag.
            sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[Title]=@Title,[Category]=@Category,[PageLink]=@PageLink,[MainContent]=@MainContent,[CoverImgUrl]=@CoverImgUrl,[QRCodeUrl]=@QRCodeUrl,[ZipUrl]=@ZipUrl,[ZipContent]=@ZipContent,[TempType]=@TempType,[ParentID]=@ParentID,[ActivityDate]=@ActivityDate,[ActiveAddress]=@ActiveAddress,[Remark]=@Remark");
            sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The SET parameters take indices 0 to 14 in the order of the statement; the where
            // parameters TID and SchoolID come last at indices 15 and 16.
            SqlParameter[] parameters = new SqlParameter[] {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),						new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),						new SqlParameter("@Title", SqlDbType.VarChar,100),						new SqlParameter("@Category", SqlDbType.VarChar,100),						new SqlParameter("@PageLink", SqlDbType.VarChar,150),						new SqlParameter("@MainContent", SqlDbType.Text),						new SqlParameter("@CoverImgUrl", SqlDbType.VarChar,150),						new SqlParameter("@QRCodeUrl", SqlDbType.VarChar,150),						new SqlParameter("@ZipUrl", SqlDbType.VarChar,150),						new SqlParameter("@ZipContent", SqlDbType.VarChar,500),						new SqlParameter("@TempType", SqlDbType.VarChar,50),						new SqlParameter("@ParentID", SqlDbType.VarChar,50),						new SqlParameter("@ActivityDate", SqlDbType.VarChar,150),						new SqlParameter("@ActiveAddress", SqlDbType.VarChar,250),						new SqlParameter("@Remark", SqlDbType.VarChar,250),              
                    new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
                    new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.Title;
            parameters[3].Value = pEntity.Category;
            parameters[4].Value = pEntity.PageLink;
            parameters[5].Value = pEntity.MainContent;
            parameters[6].Value = pEntity.CoverImgUrl;
            parameters[7].Value = pEntity.QRCodeUrl;
            parameters[8].Value = pEntity.ZipUrl;
            parameters[9].Value = pEntity.ZipContent;
            parameters[10].Value = pEntity.TempType;
            parameters[11].Value = pEntity.ParentID;
            parameters[12].Value = pEntity.ActivityDate;
            parameters[13].Value = pEntity.ActiveAddress;
            parameters[14].Value = pEntity.Remark;
            parameters[15].Value = pEntity.TID;
            parameters[16].Value = pEntity.SchoolID;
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
        /// 更新
        /// </summary>
        /// <param name="pEntity">实体对象</param>
        public void Update(MS30_ActivityTemplateInfo pEntity)
        {
            // Runs the full update without a transaction.
            Update(pEntity, null);
        }


        /// <summary>
        /// 智能字段更新
        ///除主键外字段只要不为null值皆更新.
        /// </summary>
        /// <param name="pEntity">实体对象</param>
        /// <param name="pTran">事务对象</param>
        public void UpdateNotNull(MS30_ActivityTemplateInfo pEntity, IDbTransaction pTran)
        {
            // The entity is checked first because its school and update fields are stamped below.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            // isPersist records whether at least one SET clause was appended, and paras collects
            // the matching typed parameters in the same order as the clauses.
            bool isPersist = false;
            List<SqlParameter> paras = new List<SqlParameter>();

            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [MS30_ActivityTemplate] set ");
			
                        // Each block below follows one pattern: a non-null property appends
                        // "[Column]=@Column," and adds its parameter, while a null property leaves
                        // that column unchanged in the database. An empty string is not null, so
                        // it still overwrites the stored value.
                        if (pEntity.LastUpdateDateTime!=null)
            {
                sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter paraLastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
                paraLastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
                paras.Add(paraLastUpdateDateTime);
                isPersist = true;
            }			
                        if (pEntity.LastUpdatePersonID!=null)
            {
                sbSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter paraLastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                paraLastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
                paras.Add(paraLastUpdatePersonID);
                isPersist = true;
            }			
                        if (pEntity.Title!=null)
            {
                sbSql.Append("[Title]=@Title,");
                SqlParameter paraTitle = new SqlParameter("@Title", SqlDbType.VarChar,100);
                paraTitle.Value = pEntity.Title;
                paras.Add(paraTitle);
                isPersist = true;
            }			
                        if (pEntity.Category!=null)
            {
                sbSql.Append("[Category]=@Category,");
                SqlParameter paraCategory = new SqlParameter("@Category", SqlDbType.VarChar,100);
                paraCategory.Value = pEntity.Category;
                paras.Add(paraCategory);
                isPersist = true;
            }			
                        if (pEntity.PageLink!=null)
            {
                sbSql.Append("[PageLink]=@PageLink,");
                SqlParameter paraPageLink = new SqlParameter("@PageLink", SqlDbType.VarChar,150);
                paraPageLink.Value = pEntity.PageLink;
                paras.Add(paraPageLink);
                isPersist = true;
            }			
                        // MainContent is bound as Text with no size, the same as in Create and
                        // Update.
                        if (pEntity.MainContent!=null)
            {
                sbSql.Append("[MainContent]=@MainContent,");
                SqlParameter paraMainContent = new SqlParameter("@MainContent", SqlDbType.Text);
                paraMainContent.Value = pEntity.MainContent;
                paras.Add(paraMainContent);
                isPersist = true;
            }			
                        if (pEntity.CoverImgUrl!=null)
            {
                sbSql.Append("[CoverImgUrl]=@CoverImgUrl,");
                SqlParameter paraCoverImgUrl = new SqlParameter("@CoverImgUrl", SqlDbType.VarChar,150);
                paraCoverImgUrl.Value = pEntity.CoverImgUrl;
                paras.Add(paraCoverImgUrl);
                isPersist = true;
            }			
                        if (pEntity.QRCodeUrl!=null)
            {
                sbSql.Append("[QRCodeUrl]=@QRCodeUrl,");
                SqlParameter paraQRCodeUrl = new SqlParameter("@QRCodeUrl", SqlDbType.VarChar,150);
                paraQRCodeUrl.Value = pEntity.QRCodeUrl;
                paras.Add(paraQRCodeUrl);
                isPersist = true;
            }			
                        if (pEntity.ZipUrl!=null)
            {
                sbSql.Append("[ZipUrl]=@ZipUrl,");
                SqlParameter paraZipUrl = new SqlParameter("@ZipUrl", SqlDbType.VarChar,150);
                paraZipUrl.Value = pEntity.ZipUrl;
                paras.Add(paraZipUrl);
                isPersist = true;
            }			
                        if (pEntity.ZipContent!=null)
            {
                sbSql.Append("[ZipContent]=@ZipContent,");
                SqlParameter paraZipContent = new SqlParameter("@ZipContent", SqlDbType.VarChar,500);
                paraZipContent.Value = pEntity.ZipContent;
                paras.Add(paraZipContent);
                isPersist = true;
            }			
                        if (pEntity.TempType!=null)
            {
                sbSql.Append("[TempType]=@TempType,");
                SqlParameter paraTempType = new SqlParameter("@TempType", SqlDbType.VarChar,50);
                paraTempType.Value = pEntity.TempType;
                paras.Add(paraTempType);
                isPersist = true;
            }			
                        // ParentID is stored as a VarChar(50) string rather than a Guid, so it is
                        // compared and written as text.
                        if (pEntity.ParentID!=null)
            {
                sbSql.Append("[ParentID]=@ParentID,");
                SqlParameter paraParentID = new SqlParameter("@ParentID", SqlDbType.VarChar,50);
                paraParentID.Value = pEntity.ParentID;
                paras.Add(paraParentID);
                isPersist = true;
            }			
                        if (pEntity.ActivityDate!=null)
            {
                sbSql.Append("[ActivityDate]=@ActivityDate,");
                SqlParameter paraActivityDate = new SqlParameter("@ActivityDate", SqlDbType.VarChar,150);
                paraActivityDate.Value = pEntity.ActivityDate;
                paras.Add(paraActivityDate);
                isPersist = true;
            }			
                        if (pEntity.ActiveAddress!=null)
            {
                sbSql.Append("[ActiveAddress]=@ActiveAddress,");
                SqlParameter paraActiveAddress = new SqlParameter("@ActiveAddress", SqlDbType.VarChar,250);
                paraActiveAddress.Value = pEntity.ActiveAddress;
                paras.Add(paraActiveAddress);
                isPersist = true;
            }			
                        if (pEntity.Remark!=null)
            {
                sbSql.Append("[Remark]=@Remark,");
                SqlParameter paraRemark = new SqlParameter("@Remark", SqlDbType.VarChar,250);
                paraRemark.Value = pEntity.Remark;
                paras.Add(paraRemark);
                isPersist = true;
            }			
            if (isPersist == false)
            {
                return;
            }
            // Drops the trailing comma left by the last clause, so "set
            // [Title]=@Title,[Remark]=@Remark," becomes "set [Title]=@Title,[Remark]=@Remark".
            sbSql.Remove(sbSql.Length - 1, 1);
            sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The key parameters are added after the SET parameters. They are named, so their
            // position in the list does not affect binding.
            SqlParameter paraPK = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            paraPK.Value = pEntity.TID;
            paras.Add(paraPK);
            SqlParameter paraSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
            paraSchoolID.Value = CurrentUserInfo.SchoolID ?? string.Empty;
            paras.Add(paraSchoolID);

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), paras.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), paras.ToArray());
            }
        }

        /// <summary>
        /// 智能字段更新
        ///除主键外字段只要不为null值皆更新.
        /// </summary>
        /// <param name="pEntity">实体对象</param>
        public void UpdateNotNull(MS30_ActivityTemplateInfo pEntity)
        {
            // Runs the partial update without a transaction.
            UpdateNotNull(pEntity, null);
        }


        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pEntity">实体对象</param>
        public void Delete(MS30_ActivityTemplateInfo pEntity)
        {
            // Forwards with a null transaction.
            Delete(pEntity, null);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pEntity">实体对象</param>
        /// <param name="pTran">事务对象</param>
        public void Delete(MS30_ActivityTemplateInfo pEntity, IDbTransaction pTran)
        {
            // This overload rejects a null entity and an entity without a key by throwing, whereas
            // the Guid? overload silently ignores a null ID.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            if (!pEntity.TID.HasValue)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // The work is done by the ID-based overload, so entity and ID deletes issue the same
            // soft-delete statement.
            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pID">实体对象ID</param>
        /// <param name="pTran">事务对象</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null ID returns without running a statement or raising an error.
            if (!pID.HasValue)
            {
                return;
            }

            StringBuilder sbSql = new StringBuilder();
            // The row stays in the table; IsDelete=1 hides it from GetByID, GetAll(), Query and
            // PagedQuery, but GetAll(true) still returns it. The timestamp comes from the database
            // server's getdate(), not from the application clock that Create and Update use.
            sbSql.AppendFormat("update [MS30_ActivityTemplate] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The parameters are bound by name, so their order here need not follow the order in
            // the statement.
            SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},
                new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), paras);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), paras);
            }
        }

        /// <summary>
        /// The object ID is unboxed to Guid? before forwarding; a boxed Guid or null works, and any
        /// other type throws InvalidCastException.
        /// </summary>
        void ICRUDable<MS30_ActivityTemplateInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? pTypedID = (Guid?)pID;
            Delete(pTypedID, pTran);
        }


        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pEntities">实体对象数组</param>>
        /// <param name="pTran">事务对象</param>
        public void Delete(MS30_ActivityTemplateInfo[] pEntities, IDbTransaction pTran)
        {
            // The ids array lines up with pEntities by index. A null entity throws before any
            // statement runs, so no row is soft-deleted when any element is null.
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            // All collected keys go to the batch overload, which soft-deletes them in one
            // statement.
            Delete(ids, pTran);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="pEntities">实体对象数组</param>
        public void Delete(MS30_ActivityTemplateInfo[] pEntities)
        {
            // Forwards with a null transaction.
            Delete(pEntities, null);
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="pIDs">实体对象ID数组</param>
        public void Delete(Guid?[] pIDs)
        {
            // Forwards with a null transaction.
            Delete(pIDs, null);
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="pIDs">实体对象ID数组</param>
        /// <param name="pTran">事务对象</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array does nothing, which also keeps the Substring call below from
            // running on an empty string.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            StringBuilder sbTemp = new StringBuilder();
            // Each ID is quoted and followed by a comma, so two IDs produce "'<id1>','<id2>',".
            // The Substring in the next statement cuts the last comma off before the list goes
            // into the in clause.
            foreach (Guid? id in pIDs)
            {
                sbTemp.AppendFormat("'{0}',", id.ToString());
            }

            StringBuilder sbSql = new StringBuilder();
            // One statement soft-deletes every listed row, stamping each with the server time and
            // the current person, and only rows of the current school are affected.
            sbSql.Append("update [MS30_ActivityTemplate] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + sbTemp.ToString().Substring(0, sbTemp.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] paras = new SqlParameter[]{
                new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}
            };
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), paras);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), paras);
            }
        }

        void ICRUDable<MS30_ActivityTemplateInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element while ToArray enumerates; a boxed Guid or null
            // element works, and any other element type throws InvalidCastException before any
            // statement runs.
            Guid?[] pTypedIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(pTypedIDs, pTran);
        }
        /// <summary>
        /// Same conversion as above, then the batch delete runs without a transaction.
        /// </summary>
        void ICRUDable<MS30_ActivityTemplateInfo>.Delete(object[] pIDs)
        {
            Guid?[] pTypedIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(pTypedIDs, null);
        }
        #endregion

        #region IQueryable<MS30_ActivityTemplate> 成员
        /// <summary>
        /// 带条件查询数据
        /// </summary>
        /// <param name="pWhereConditions">查询条件数组</param>
        /// <param name="pOrderBys">查询排序数组</param>
        /// <returns>返回对象</returns>
        public MS30_ActivityTemplateInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            // The fixed part keeps only non-deleted rows of the current school. Whatever SQLUtil
            // produces for the conditions and ordering is appended directly after it, so that text
            // has to continue this where clause.
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat("select * from [MS30_ActivityTemplate] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);

            sbSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sbSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<MS30_ActivityTemplateInfo> result = new List<MS30_ActivityTemplateInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    MS30_ActivityTemplateInfo instance;
                    Load(reader, out instance);
                    result.Add(instance);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// pCurrentPageIndex is zero-based: page 0 holds rows 1 to pPageSize. Conditions are joined
        /// with and onto both the data query and the count query, so the count covers the same
        /// filter as the page.
        /// </summary>
        public PagedQueryResult<MS30_ActivityTemplateInfo> PagedQuery(IWhereCondition[] pWhereConditions,
            OrderBy[] pOrderBys,
            int pPageSize,
            int pCurrentPageIndex)
        {
            StringBuilder sbSql = new StringBuilder();
            StringBuilder sbOrderBy = new StringBuilder();
            StringBuilder Total = new StringBuilder();
            sbSql.AppendFormat("select * from [MS30_ActivityTemplate]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
            Total.AppendFormat("select count(1) from [MS30_ActivityTemplate]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
            // Each condition's expression is added to both builders in the same loop, which keeps
            // the data query and the count query in step.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition condition in pWhereConditions)
                {
                    sbSql.AppendFormat(" and {0}",condition.GetExpression());
                    Total.AppendFormat(" and {0}",condition.GetExpression());
                }
            }

            // Field names are wrapped in brackets and any ']' in them is doubled. Every direction
            // other than Asc is written as desc. For example Title ascending and TID descending
            // give "[Title] asc,[TID] desc" once the trailing comma is removed.
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy oderby in pOrderBys)
                {
                    sbOrderBy.AppendFormat("[{0}] {1},", (oderby.FieldName ?? string.Empty).Replace("]", "]]"), oderby.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                sbOrderBy.Remove(sbOrderBy.Length - 1, 1);
            }
            else
            {
                // row_number() needs an order, so [TID] desc is used when no ordering is given.
                sbOrderBy.AppendFormat("[TID] desc");
            }
            // "select *" is 8 characters, so limiting Replace to the range 0..8 rewrites only the
            // leading select. The query becomes "select * from (select row_number() over(order by
            // ...) as ___rn,* from [MS30_ActivityTemplate] where ...", which the next line closes
            // as a subquery.
            sbSql.Replace("select *", "select * from (select row_number() over(order by " + sbOrderBy + ") as ___rn,*", 0, 8);
            // With pPageSize 10 and pCurrentPageIndex 2 the bounds are ___rn > 20 and ___rn <= 30,
            // so rows 21 to 30 are returned.
            sbSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
            PagedQueryResult<MS30_ActivityTemplateInfo> result=new PagedQueryResult<MS30_ActivityTemplateInfo>();
            
            List<MS30_ActivityTemplateInfo> list = new List<MS30_ActivityTemplateInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    MS30_ActivityTemplateInfo instance;
                    Load(reader, out instance);
                    list.Add(instance);
                }                
            }
            result.Entities = list.ToArray();
            // The count runs as a separate query after the reader is disposed, and RowCount holds
            // the total for all pages, not the size of this page.
            int count = Convert.ToInt32(SQLHelper.ExecuteScalar(Total.ToString()));
            result.RowCount =  count;
            // DivRem plus the remainder check rounds the page count up: 25 rows at 10 per page
            // give quotient 2 and remainder 5, so 3 pages; 20 rows give exactly 2, and 0 rows give
            // 0.
            int num3 = 0;
            result.PageCount = Math.DivRem(count, pPageSize, out num3);
            if (num3 > 0)
            {
                result.PageCount++;
            }
            return result;
        }

        /// <summary>
        /// 根据实体条件查询数据
        /// </summary>
        /// <param name="pQueryEntity">查询实体</param>
        /// <param name="pOrderBys">排序方式</param>
        /// <returns></returns>
        public MS30_ActivityTemplateInfo[] QueryByEntity(MS30_ActivityTemplateInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Every non-null property of pQueryEntity becomes an equality filter; a sample entity
            // with no properties set produces no extra filters, only the school and deletion
            // checks of Query.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);           
            return Query(whereConditions, pOrderBys);
        }

        /// <summary>
        /// 获取分页对象
        /// </summary>
        /// <param name="pQueryEntity">查询实体</param>
        /// <param name="pOrderBys">排序方式</param>
        /// <param name="pPageSize">每页行数</param>
        /// <param name="pCurrentPageIndex">页索引,从0开始</param>
        /// <returns></returns>
        public PagedQueryResult<MS30_ActivityTemplateInfo> PagedQueryByEntity(MS30_ActivityTemplateInfo pQueryEntity,
                                                                            OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // The same conditions as QueryByEntity, but the paged path joins them with and onto
            // both the page query and the count query.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);            
            return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }


        /// <summary>
        /// 构造查询条件
        /// </summary>
        /// <param name="pQueryEntity">查询实体</param>
        /// <returns></returns>
        public static IWhereCondition[] GetWhereConditionByEntity(MS30_ActivityTemplateInfo pQueryEntity)
        {
            // SchoolID and IsDelete are never turned into conditions, because Query and PagedQuery
            // add those filters themselves. A null pQueryEntity throws NullReferenceException at
            // the first property check.
            List<EqualsCondition> wheres = new List<EqualsCondition>();
			
						    
              // Each block below adds one EqualsCondition when the property is non-null, so null
              // means "do not filter on this column". The conditions are added in the order the
              // properties are listed.
              if (pQueryEntity.TID != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            
				  						 						 
              if (pQueryEntity.CreateDateTime != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.CreatePersonID != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.LastUpdateDateTime != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.LastUpdatePersonID != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.Title != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "Title", Value = pQueryEntity.Title });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.Category != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "Category", Value = pQueryEntity.Category });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.PageLink != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "PageLink", Value = pQueryEntity.PageLink });
            }
            				  						 						 						 						 				   				   
              // MainContent is also matched by equality when set, the same as the other columns.
              if (pQueryEntity.MainContent != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "MainContent", Value = pQueryEntity.MainContent });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.CoverImgUrl != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "CoverImgUrl", Value = pQueryEntity.CoverImgUrl });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.QRCodeUrl != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "QRCodeUrl", Value = pQueryEntity.QRCodeUrl });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.ZipUrl != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "ZipUrl", Value = pQueryEntity.ZipUrl });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.ZipContent != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "ZipContent", Value = pQueryEntity.ZipContent });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.TempType != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "TempType", Value = pQueryEntity.TempType });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.ParentID != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "ParentID", Value = pQueryEntity.ParentID });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.ActivityDate != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "ActivityDate", Value = pQueryEntity.ActivityDate });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.ActiveAddress != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "ActiveAddress", Value = pQueryEntity.ActiveAddress });
            }
            				  						 						 						 						 				   				   
              if (pQueryEntity.Remark != null)
            {
                wheres.Add(new EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });
            }
										
			
            // When every property is null, the result is an empty array.
            return wheres.ToArray();
        }
        #endregion
        /// <summary>
        /// 载入实体对象
        /// </summary>
        /// <param name="pReader">访问器对象</param>
        /// <param name="pInstance">实体对象</param>
        public static void Load(IDataReader pReader, out MS30_ActivityTemplateInfo pInstance)
        {
            // A fresh entity is created for each row, and a new PersistenceHandle is attached and
            // its Load called before any column is copied.
            pInstance = new MS30_ActivityTemplateInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
                        // Each block below follows one pattern: a database NULL leaves the
                        // property at its default, and any other value is cast to the property
                        // type. Columns are read by name, so each of these columns must be in the
                        // selected row or the reader throws.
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
                // Unboxing to int? succeeds only when the column comes back as a 32-bit int; a
                // value of another numeric type would throw InvalidCastException.
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            }			
                        if (pReader["Title"] != DBNull.Value)
            {
                pInstance.Title = (string)pReader["Title"];
            }			
                        if (pReader["Category"] != DBNull.Value)
            {
                pInstance.Category = (string)pReader["Category"];
            }			
                        if (pReader["PageLink"] != DBNull.Value)
            {
                pInstance.PageLink = (string)pReader["PageLink"];
            }			
                        if (pReader["MainContent"] != DBNull.Value)
            {
                pInstance.MainContent = (string)pReader["MainContent"];
            }			
                        if (pReader["CoverImgUrl"] != DBNull.Value)
            {
                pInstance.CoverImgUrl = (string)pReader["CoverImgUrl"];
            }			
                        if (pReader["QRCodeUrl"] != DBNull.Value)
            {
                pInstance.QRCodeUrl = (string)pReader["QRCodeUrl"];
            }			
                        if (pReader["ZipUrl"] != DBNull.Value)
            {
                pInstance.ZipUrl = (string)pReader["ZipUrl"];
            }			
                        if (pReader["ZipContent"] != DBNull.Value)
            {
                pInstance.ZipContent = (string)pReader["ZipContent"];
            }			
                        if (pReader["TempType"] != DBNull.Value)
            {
                pInstance.TempType = (string)pReader["TempType"];
            }			
                        if (pReader["ParentID"] != DBNull.Value)
            {
                // ParentID is read as a string, matching the VarChar way it is written.
                pInstance.ParentID = (string)pReader["ParentID"];
            }			
                        if (pReader["ActivityDate"] != DBNull.Value)
            {
                pInstance.ActivityDate = (string)pReader["ActivityDate"];
            }			
                        if (pReader["ActiveAddress"] != DBNull.Value)
            {
                pInstance.ActiveAddress = (string)pReader["ActiveAddress"];
            }			
                        if (pReader["Remark"] != DBNull.Value)
            {
                pInstance.Remark = (string)pReader["Remark"];
            }			
					}
						
    }
}
