/*
 * Maps TS15_02_MicWeb_CourseInfo entities to rows of the [TS15_02_MicWeb_Course] table by building
 * SQL text and sending it through SQLHelper. It covers insert, lookup by key, listing, full and
 * partial updates, soft deletion, and filtered or paged queries. Each statement is tied to
 * CurrentUserInfo.SchoolID: inserts and updates stamp it on the entity, and each select, update
 * and delete filters on it, so rows of another school are neither returned nor changed. Deletion
 * keeps the row and sets IsDelete to 1, and the reads skip such rows except GetAll(true). Mapping
 * a row to an entity is done in the static Load, and the overloads without a transaction forward a
 * null one, which selects SQLHelper's call that takes no transaction.
 */
#region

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

#endregion

namespace DALMERO.DAL
{
    /// <summary>
    /// Data access object for the course table; CurrentUserInfo, inherited from BaseWSDAO, supplies
    /// the SchoolID and PersonID used by every statement here, and explicit interface members
    /// accept object keys and unbox them to Guid? before forwarding to the typed overloads.
    /// </summary>
    public class TS15_02_MicWeb_CourseDAO : BaseWSDAO, ICRUDable<TS15_02_MicWeb_CourseInfo>,
        DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS15_02_MicWeb_CourseInfo>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TS15_02_MicWeb_CourseDAO" /> class.
        /// </summary>
        /// <param name="pUserInfo">The p user info.</param>
        public TS15_02_MicWeb_CourseDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        #region ICRUDable<TS15_02_MicWeb_CourseInfo> 成员

        /// <summary>
        /// Creates the specified p entity.
        /// </summary>
        /// <param name="pEntity">The p entity.</param>
        public void Create(TS15_02_MicWeb_CourseInfo pEntity)
        {
            // Forwards a null transaction, so the insert runs through SQLHelper's
            // non-transactional ExecuteNonQuery.
            Create(pEntity, null);
        }

        /// <summary>
        /// 创建 <see cref="TS15_02_MicWeb_CourseInfo" /> 实体 (支持事务).
        /// </summary>
        /// <param name="pEntity">要写入的 <see cref="TS15_02_MicWeb_CourseInfo" /> 实体,不能为 null.</param>
        public void Create(TS15_02_MicWeb_CourseInfo pEntity, IDbTransaction pTran)
        {
            // Only a null entity is rejected; no other field is validated, and TID is written
            // exactly as the caller set it because this method does not generate a key.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");
            // Tenant and audit fields are overwritten whatever the caller put there, and since the
            // entity itself is mutated the caller sees the stamped values afterwards; the two
            // timestamps come from separate DateTime.Now calls on the application's local clock.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // New rows start as not deleted; every read except GetAll(true) filters on IsDelete=0,
            // so any other value here would hide the new row.
            pEntity.IsDelete = 0;

            StringBuilder sbSql = new StringBuilder();

            // The column list and the value list must keep the same order and the same count, 21
            // each, because INSERT matches values to columns by position.
            sbSql.Append(
                "insert into [TS15_02_MicWeb_Course](");
            sbSql.Append(
                "[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[MicID],[CourseName],[CourseTarget],[CourseRemark],[CoursePicture],[CourseStatus],[SchoolCode],[MicCode],[VideoUrl],[VideoTitle],[VideoName],[VideoFrontImgUrl],[IsLink],[LinkUrl])");
            sbSql.Append(" values (");
            sbSql.Append(
                "@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@MicID,@CourseName,@CourseTarget,@CourseRemark,@CoursePicture,@CourseStatus,@SchoolCode,@MicCode,@VideoUrl,@VideoTitle,@VideoName,@VideoFrontImgUrl,@IsLink,@LinkUrl);");

            // Parameters bind by name, but their values are filled by array index below, so adding
            // a column means adding its parameter here and shifting every later index in the
            // assignment block.
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
                new SqlParameter("@SchoolID", SqlDbType.VarChar, 50),
                new SqlParameter("@CreateDateTime", SqlDbType.DateTime, 8),
                new SqlParameter("@CreatePersonID", SqlDbType.VarChar, 50),
                new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
                new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
                new SqlParameter("@IsDelete", SqlDbType.Int, 4),
                new SqlParameter("@MicID", SqlDbType.VarChar, 50),
                new SqlParameter("@CourseName", SqlDbType.VarChar, 500),
                new SqlParameter("@CourseTarget", SqlDbType.VarChar, 500),
                new SqlParameter("@CourseRemark", SqlDbType.VarChar, 500),
                new SqlParameter("@CoursePicture", SqlDbType.VarChar, 150),
                new SqlParameter("@CourseStatus", SqlDbType.VarChar, 50),
                new SqlParameter("@SchoolCode", SqlDbType.VarChar, 50),
                new SqlParameter("@MicCode", SqlDbType.VarChar, 50),
                new SqlParameter("@VideoUrl", SqlDbType.VarChar, 500),
                new SqlParameter("@VideoTitle", SqlDbType.VarChar, 500),
                new SqlParameter("@VideoName", SqlDbType.VarChar, 500),
                new SqlParameter("@VideoFrontImgUrl", SqlDbType.VarChar, 500),
                new SqlParameter("@IsLink", SqlDbType.Int, 4),
                new SqlParameter("@LinkUrl", SqlDbType.Text)
            };
            // Indexes follow the declaration order above: index 0 is @TID, index 12 is
            // @CourseStatus and index 20 is @LinkUrl.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.MicID;
            parameters[8].Value = pEntity.CourseName;
            parameters[9].Value = pEntity.CourseTarget;
            parameters[10].Value = pEntity.CourseRemark;
            parameters[11].Value = pEntity.CoursePicture;
            parameters[12].Value = pEntity.CourseStatus;
            parameters[13].Value = pEntity.SchoolCode;
            parameters[14].Value = pEntity.MicCode;
            parameters[15].Value = pEntity.VideoUrl;
            parameters[16].Value = pEntity.VideoTitle;
            parameters[17].Value = pEntity.VideoName;
            parameters[18].Value = pEntity.VideoFrontImgUrl;
            parameters[19].Value = pEntity.IsLink;
            parameters[20].Value = pEntity.LinkUrl;
            // A supplied transaction is cast straight to SqlTransaction, so any other
            // IDbTransaction implementation throws InvalidCastException before the statement runs.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text, sbSql.ToString(),
                    parameters);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
        }

        /// <summary>
        /// 根据主键获得 <see cref="TS15_02_MicWeb_CourseInfo" /> 实体.
        /// </summary>
        /// <param name="pID">要获取的实体主键 - TID.</param>
        /// <returns>
        /// <see cref="TS15_02_MicWeb_CourseInfo" /> 实体,如果没有找到,则返回 null.
        /// </returns>
        public TS15_02_MicWeb_CourseInfo GetByID(Guid? pID)
        {
            // A null key returns null at once without touching the database.
            if (pID == null)
                return null;
            // The key is turned into text with ToString and written into the SQL string together
            // with the school id, instead of being bound as a parameter.
            string pTIDValue = pID.ToString();
            StringBuilder strSql = new StringBuilder();
            // Only rows that are not soft-deleted and that belong to the current school qualify,
            // so a deleted course or another school's course comes back as null, the same as a
            // missing one.
            strSql.AppendFormat(
                "select * from [TS15_02_MicWeb_Course] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",
                pTIDValue, CurrentUserInfo.SchoolID);
            TS15_02_MicWeb_CourseInfo entity = null;
            using (SqlDataReader _sqlDataReader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is loaded: the break leaves the loop even if more rows
                // matched, and entity stays null when the reader returns no row.
                while (_sqlDataReader.Read())
                {
                    Load(_sqlDataReader, out entity);
                    break;
                }
            }
            return entity;
        }

        /// <summary>
        /// Explicit interface form: the object key is unboxed to Guid?, so a boxed Guid or null is
        /// accepted and any other type throws InvalidCastException.
        /// </summary>
        TS15_02_MicWeb_CourseInfo ICRUDable<TS15_02_MicWeb_CourseInfo>.GetByID(object pID)
        {
            // A null object becomes a null Guid?, which makes the typed GetByID return null
            // without a query.
            Guid? pTID = (Guid?) pID;
            return GetByID(pTID);
        }

        /// <summary>
        /// 获得所有的 <see cref="TS15_02_MicWeb_CourseInfo" /> 集合.
        /// </summary>
        /// <param name="pIncludeDeleted">
        /// 是否包含已经逻辑删除的记录 (true = 包含已经逻辑删除的记录;false = 不包含已经逻辑删除的记录).
        /// </param>
        /// <returns>
        /// <see cref="TS15_02_MicWeb_CourseInfo" /> 实体数组,如果不存在记录则返回长度为0的数组.
        /// </returns>
        public TS15_02_MicWeb_CourseInfo[] GetAll(bool pIncludeDeleted)
        {
            // pIncludeDeleted only swaps the IsDelete filter for the always-true 1=1; the school
            // filter applies in both branches.
            StringBuilder strSql = new StringBuilder();
            if (pIncludeDeleted)
                strSql.AppendFormat(
                    "select * from [TS15_02_MicWeb_Course] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            else
                strSql.AppendFormat(
                    "select * from [TS15_02_MicWeb_Course] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            // Neither query has an ORDER BY, so rows come back in the server's order; an empty
            // result gives an empty array rather than null.
            List<TS15_02_MicWeb_CourseInfo> lstRet = new List<TS15_02_MicWeb_CourseInfo>();
            using (SqlDataReader _sqlDataReader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (_sqlDataReader.Read())
                {
                    TS15_02_MicWeb_CourseInfo instance;
                    Load(_sqlDataReader, out instance);
                    lstRet.Add(instance);
                }
            }
            return lstRet.ToArray();
        }

        /// <summary>
        /// 获得所有的 <see cref="TS15_02_MicWeb_CourseInfo" /> 集合 (不包含已经逻辑删除的记录).
        /// </summary>
        /// <returns>
        /// <see cref="TS15_02_MicWeb_CourseInfo" /> 实体数组,如果不存在记录则返回长度为0的数组.
        /// </returns>
        public TS15_02_MicWeb_CourseInfo[] GetAll()
        {
            // The default listing leaves out soft-deleted rows.
            return GetAll(false);
        }

        /// <summary>
        /// 更新指定的 <see cref="TS15_02_MicWeb_CourseInfo" /> 实体 (支持事务).
        /// </summary>
        /// <param name="pEntity">要更新的 <see cref="TS15_02_MicWeb_CourseInfo" /> 实体,不能为 null.</param>
        public void Update(TS15_02_MicWeb_CourseInfo pEntity, IDbTransaction pTran)
        {
            // Same null check as Create; after it the entity's SchoolID is reset to the current
            // user's school, and since the WHERE clause also matches on SchoolID, a key from
            // another school updates zero rows without raising an error.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            // CreateDateTime, CreatePersonID and IsDelete are not in the SET list, so a full
            // update cannot change the creation data and cannot undo a soft delete.
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS15_02_MicWeb_Course] set ");
            // Every business column is assigned from the entity regardless of its value;
            // UpdateNotNull is the method that writes only the properties that are set.
            strSql.Append(
                "[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[MicID]=@MicID,[CourseName]=@CourseName,[CourseTarget]=@CourseTarget,[CourseRemark]=@CourseRemark,[CoursePicture]=@CoursePicture,[CourseStatus]=@CourseStatus,[SchoolCode]=@SchoolCode,[MicCode]=@MicCode,[VideoUrl]=@VideoUrl,[VideoTitle]=@VideoTitle,[VideoName]=@VideoName,[VideoFrontImgUrl]=@VideoFrontImgUrl,[IsLink]=@IsLink,[LinkUrl]=@LinkUrl");
            // The row is picked by key and school together.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The 18 parameters are ordered differently from Create's: the 16 SET columns first,
            // then @TID and @SchoolID for the WHERE clause, and the index assignments below rely
            // on this order.
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
                new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
                new SqlParameter("@MicID", SqlDbType.VarChar, 50),
                new SqlParameter("@CourseName", SqlDbType.VarChar, 500),
                new SqlParameter("@CourseTarget", SqlDbType.VarChar, 500),
                new SqlParameter("@CourseRemark", SqlDbType.VarChar, 500),
                new SqlParameter("@CoursePicture", SqlDbType.VarChar, 150),
                new SqlParameter("@CourseStatus", SqlDbType.VarChar, 50),
                new SqlParameter("@SchoolCode", SqlDbType.VarChar, 50),
                new SqlParameter("@MicCode", SqlDbType.VarChar, 50),
                new SqlParameter("@VideoUrl", SqlDbType.VarChar, 500),
                new SqlParameter("@VideoTitle", SqlDbType.VarChar, 500),
                new SqlParameter("@VideoName", SqlDbType.VarChar, 500),
                new SqlParameter("@VideoFrontImgUrl", SqlDbType.VarChar, 500),
                new SqlParameter("@IsLink", SqlDbType.Int, 4),
                new SqlParameter("@LinkUrl", SqlDbType.Text),
                new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
                new SqlParameter("@SchoolID", SqlDbType.VarChar, 50)
            };
            // Indexes 0 to 15 follow the SET list, from @LastUpdateDateTime at 0 to @LinkUrl at
            // 15.
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.MicID;
            parameters[3].Value = pEntity.CourseName;
            parameters[4].Value = pEntity.CourseTarget;
            parameters[5].Value = pEntity.CourseRemark;
            parameters[6].Value = pEntity.CoursePicture;
            parameters[7].Value = pEntity.CourseStatus;
            parameters[8].Value = pEntity.SchoolCode;
            parameters[9].Value = pEntity.MicCode;
            parameters[10].Value = pEntity.VideoUrl;
            parameters[11].Value = pEntity.VideoTitle;
            parameters[12].Value = pEntity.VideoName;
            parameters[13].Value = pEntity.VideoFrontImgUrl;
            parameters[14].Value = pEntity.IsLink;
            parameters[15].Value = pEntity.LinkUrl;
            // Indexes 16 and 17 feed the WHERE clause; SchoolID here is the value stamped from
            // CurrentUserInfo at the top of the method.
            parameters[16].Value = pEntity.TID;
            parameters[17].Value = pEntity.SchoolID;
            // Same transaction dispatch as Create: a non-null transaction must be a
            // SqlTransaction.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text, strSql.ToString(),
                    parameters);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// 更新指定的 <see cref="TS15_02_MicWeb_CourseInfo" /> 实体.
        /// </summary>
        /// <param name="pEntity">要更新的 <see cref="TS15_02_MicWeb_CourseInfo" /> 实体,不能为 null.</param>
        public void Update(TS15_02_MicWeb_CourseInfo pEntity)
        {
            // Forwards a null transaction to the transactional overload.
            Update(pEntity, null);
        }

        /// <summary>
        /// 根据 pEntity 中不为 null 的属性值更新 <see cref="TS15_02_MicWeb_CourseInfo" /> 实体 (支持事务).
        /// </summary>
        /// <param name="pEntity">要更新的 <see cref="TS15_02_MicWeb_CourseInfo" /> 实体,不能为 null.</param>
        /// <param name="pTran">要进行的事务,如果不进行事务控制,请留空(保持默认即可).</param>
        public void UpdateNotNull(TS15_02_MicWeb_CourseInfo pEntity, IDbTransaction pTran)
        {
            // Null entities are rejected before any SQL is built.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");
            // The tenant and audit fields are stamped exactly as in Update, so LastUpdateDateTime
            // and LastUpdatePersonID are non-null when tested below and are always part of the SET
            // list.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            bool isUpdate = false; // 标记是否需要执行 sql
            // The SET clause and its parameter list grow together: each non-null property appends
            // one column=@param fragment ending in a comma and one matching parameter.
            List<SqlParameter> lstSqlParameters = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS15_02_MicWeb_Course] set ");
            // For an entity whose only other non-null property is CourseName, the clause becomes
            // set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[CourseName]=@CourseName,
            // before the trailing comma is trimmed and the WHERE is added.
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                parameter.Value = pEntity.LastUpdateDateTime;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.LastUpdatePersonID;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            // From here on, a property left null keeps the stored column value, so this method
            // cannot set a column to NULL; SchoolID, creation data and IsDelete are never in the
            // SET list.
            if (pEntity.MicID != null)
            {
                strSql.Append("[MicID]=@MicID,");
                SqlParameter parameter = new SqlParameter("@MicID", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.MicID;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (pEntity.CourseName != null)
            {
                strSql.Append("[CourseName]=@CourseName,");
                SqlParameter parameter = new SqlParameter("@CourseName", SqlDbType.VarChar, 500);
                parameter.Value = pEntity.CourseName;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (pEntity.CourseTarget != null)
            {
                strSql.Append("[CourseTarget]=@CourseTarget,");
                SqlParameter parameter = new SqlParameter("@CourseTarget", SqlDbType.VarChar, 500);
                parameter.Value = pEntity.CourseTarget;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (pEntity.CourseRemark != null)
            {
                strSql.Append("[CourseRemark]=@CourseRemark,");
                SqlParameter parameter = new SqlParameter("@CourseRemark", SqlDbType.VarChar, 500);
                parameter.Value = pEntity.CourseRemark;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (pEntity.CoursePicture != null)
            {
                strSql.Append("[CoursePicture]=@CoursePicture,");
                SqlParameter parameter = new SqlParameter("@CoursePicture", SqlDbType.VarChar, 150);
                parameter.Value = pEntity.CoursePicture;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (pEntity.CourseStatus != null)
            {
                strSql.Append("[CourseStatus]=@CourseStatus,");
                SqlParameter parameter = new SqlParameter("@CourseStatus", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.CourseStatus;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (pEntity.SchoolCode != null)
            {
                strSql.Append("[SchoolCode]=@SchoolCode,");
                SqlParameter parameter = new SqlParameter("@SchoolCode", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.SchoolCode;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (pEntity.MicCode != null)
            {
                strSql.Append("[MicCode]=@MicCode,");
                SqlParameter parameter = new SqlParameter("@MicCode", SqlDbType.VarChar, 50);
                parameter.Value = pEntity.MicCode;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (pEntity.VideoUrl != null)
            {
                strSql.Append("[VideoUrl]=@VideoUrl,");
                SqlParameter parameter = new SqlParameter("@VideoUrl", SqlDbType.VarChar, 500);
                parameter.Value = pEntity.VideoUrl;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (pEntity.VideoTitle != null)
            {
                strSql.Append("[VideoTitle]=@VideoTitle,");
                SqlParameter parameter = new SqlParameter("@VideoTitle", SqlDbType.VarChar, 500);
                parameter.Value = pEntity.VideoTitle;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (pEntity.VideoName != null)
            {
                strSql.Append("[VideoName]=@VideoName,");
                SqlParameter parameter = new SqlParameter("@VideoName", SqlDbType.VarChar, 500);
                parameter.Value = pEntity.VideoName;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (pEntity.VideoFrontImgUrl != null)
            {
                strSql.Append("[VideoFrontImgUrl]=@VideoFrontImgUrl,");
                SqlParameter parameter = new SqlParameter("@VideoFrontImgUrl", SqlDbType.VarChar, 500);
                parameter.Value = pEntity.VideoFrontImgUrl;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            // The test is against null only, so an IsLink of 0 is still written.
            if (pEntity.IsLink != null)
            {
                strSql.Append("[IsLink]=@IsLink,");
                SqlParameter parameter = new SqlParameter("@IsLink", SqlDbType.Int, 4);
                parameter.Value = pEntity.IsLink;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (pEntity.LinkUrl != null)
            {
                strSql.Append("[LinkUrl]=@LinkUrl,");
                // LinkUrl is bound as Text with no size, the same as in Create and Update.
                SqlParameter parameter = new SqlParameter("@LinkUrl", SqlDbType.Text);
                parameter.Value = pEntity.LinkUrl;
                lstSqlParameters.Add(parameter);
                isUpdate = true;
            }
            if (!isUpdate) // 如果没有使用了 SET 语句,则直接返回.
                return;
            strSql.Remove(strSql.Length - 1, 1); // 移除结尾处多余的 ,
            // The WHERE clause is appended after the trimmed SET list, and its two parameters go
            // last in the list; order in the list does not matter because parameters bind by name.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter pKeyParameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            pKeyParameter.Value = pEntity.TID;
            lstSqlParameters.Add(pKeyParameter);
            // The school parameter reads CurrentUserInfo.SchoolID directly, which equals
            // pEntity.SchoolID after the stamping at the top.
            SqlParameter pSchoolParameter = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            pSchoolParameter.Value = CurrentUserInfo.SchoolID;
            lstSqlParameters.Add(pSchoolParameter);
            // Same transaction dispatch as the other writers, with the list turned into an array
            // for SQLHelper.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text, strSql.ToString(),
                    lstSqlParameters.ToArray());
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), lstSqlParameters.ToArray());
        }

        /// <summary>
        /// 根据pEntity中不为null的属性值更新<see cref="TS15_02_MicWeb_CourseInfo" />实体.
        /// </summary>
        /// <param name="pEntity">
        /// 要更新的<see cref="TS15_02_MicWeb_CourseInfo" />实体,不能为null.
        /// </param>
        public void UpdateNotNull(TS15_02_MicWeb_CourseInfo pEntity)
        {
            // Forwards a null transaction to the partial update.
            UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// 删除指定的<see cref="TS15_02_MicWeb_CourseInfo" />实体.
        /// </summary>
        /// <param name="pEntity">要删除的<see cref="TS15_02_MicWeb_CourseInfo" />实体, 不能为null.</param>
        public void Delete(TS15_02_MicWeb_CourseInfo pEntity)
        {
            // Forwards a null transaction to the transactional entity delete.
            Delete(pEntity, null);
        }

        /// <summary>
        /// 删除指定的<see cref="TS15_02_MicWeb_CourseInfo" />实体 (支持事务).
        /// </summary>
        /// <param name="pEntity">要删除的<see cref="TS15_02_MicWeb_CourseInfo" />实体, 不能为null.</param>
        public void Delete(TS15_02_MicWeb_CourseInfo pEntity, IDbTransaction pTran)
        {
            // The entity overload demands both the entity and its TID and throws ArgumentException
            // for a missing key, while the Guid? overload it calls would silently ignore a null
            // key.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");
            if (pEntity.TID == null)
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            // Only the key is used; every other property of the entity is ignored by the delete.
            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 根据实体主键删除实体 <see cref="TS15_02_MicWeb_CourseInfo" /> (支持事务).
        /// </summary>
        /// <param name="pID">欲删除的实体<see cref="TS15_02_MicWeb_CourseInfo" />的主键值.</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null key is a no-op rather than an error.
            if (pID == null)
                return;
            StringBuilder strSql = new StringBuilder();
            // Soft delete: the row stays in the table with IsDelete=1, and LastUpdateDateTime
            // comes from the database's getdate() instead of the application clock that Create and
            // Update use.
            strSql.AppendFormat(
                "update [TS15_02_MicWeb_Course] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The key, person and school are all bound as parameters here; @LastUpdatePersonID is
            // declared NVarChar, whereas Create and Update declare it VarChar.
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter {ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID},
                new SqlParameter {ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID},
                new SqlParameter {ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value = pID}
            };
            // Same transaction dispatch as the other writers.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text, strSql.ToString(),
                    parameters);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// Explicit interface form: unboxes the object key to Guid?, so null becomes a no-op and a
        /// non-Guid throws InvalidCastException.
        /// </summary>
        void ICRUDable<TS15_02_MicWeb_CourseInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? pTID = (Guid?) pID;
            Delete(pTID, pTran);
        }

        /// <summary>
        /// 删除指定的<see cref="TS15_02_MicWeb_CourseInfo" />实体列表 (支持事务).
        /// </summary>
        /// <param name="pEntities">要删除的<see cref="TS15_02_MicWeb_CourseInfo" />实体列表, 不能为null.</param>
        public void Delete(TS15_02_MicWeb_CourseInfo[] pEntities, IDbTransaction pTran)
        {
            // pEntities itself must not be null because its Length is read without a check; a null
            // element throws ArgumentNullException before any row is changed, and an element with
            // a null TID is passed on as it is.
            Guid?[] pIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                    throw new ArgumentNullException("pEntity");
                pIDs[i] = pEntities[i].TID;
            }
            // All collected ids go out in one UPDATE through the Guid?[] overload.
            Delete(pIDs, pTran);
        }

        /// <summary>
        /// 删除指定的<see cref="TS15_02_MicWeb_CourseInfo" />实体列表.
        /// </summary>
        /// <param name="pEntities">要删除的<see cref="TS15_02_MicWeb_CourseInfo" />实体列表, 不能为null.</param>
        public void Delete(TS15_02_MicWeb_CourseInfo[] pEntities)
        {
            // Forwards a null transaction to the batch entity delete.
            Delete(pEntities, null);
        }

        /// <summary>
        /// 根据实体主键删除实体 <see cref="TS15_02_MicWeb_CourseInfo" />.
        /// </summary>
        /// <param name="pIDs">欲删除的实体<see cref="TS15_02_MicWeb_CourseInfo" />的主键值.</param>
        public void Delete(Guid?[] pIDs)
        {
            // Forwards a null transaction to the batch key delete.
            Delete(pIDs, null);
        }

        /// <summary>
        /// 根据实体主键删除实体 <see cref="TS15_02_MicWeb_CourseInfo" /> (支持事务).
        /// </summary>
        /// <param name="pIDs">欲删除的实体<see cref="TS15_02_MicWeb_CourseInfo" />的主键值.</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // The early return on a null or empty array is needed: with no ids the list builder
            // would stay empty and the Substring below would get a length of -1 and throw.
            if (pIDs == null || pIDs.Length == 0)
                return;

            // Collects the keys as quoted text for an IN list.
            StringBuilder strInSql = new StringBuilder();
            foreach (Guid? pID in pIDs)
            {
                // Each id is quoted and followed by a comma; for two ids A and B the builder holds
                // 'A','B', and the trailing comma is cut off when the statement is put together.
                strInSql.AppendFormat("'{0}',", pID.ToString());
            }

            StringBuilder strSql = new StringBuilder();
            // One statement soft-deletes all listed rows of the current school; ids that are
            // absent or belong to another school are simply not matched. The ids are written into
            // the SQL text, while the person and school are bound as parameters.
            strSql.Append(
                "update [TS15_02_MicWeb_Course] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
                " where [TID] in (" + strInSql.ToString().Substring(0, strInSql.ToString().Length - 1) + ") and " +
                "[SchoolID]=@SchoolID;");
            // Only two parameters are needed because the keys sit in the IN list.
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter {ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID},
                new SqlParameter {ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID}
            };
            // Same transaction dispatch as the single-key delete.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text, strSql.ToString(),
                    parameters);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// Explicit interface batch delete with a transaction.
        /// </summary>
        void ICRUDable<TS15_02_MicWeb_CourseInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Enumerable.Cast unboxes each element to Guid?; a null pIDs makes Cast throw
            // ArgumentNullException, and an element of another type throws InvalidCastException
            // when ToArray enumerates.
            Guid?[] pTIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(pTIDs, pTran);
        }

        /// <summary>
        /// Explicit interface batch delete without a transaction.
        /// </summary>
        void ICRUDable<TS15_02_MicWeb_CourseInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above; the typed overload then returns early on an empty array.
            Guid?[] pTID = pIDs.Cast<Guid?>().ToArray();
            Delete(pTID, null);
        }

        #endregion ICRUDable<TS15_02_MicWeb_CourseInfo> 成员

        #region IQueryable<TS15_02_MicWeb_CourseInfo> 成员

        /// <summary>
        /// 自定义查询获得 <see cref="TS15_02_MicWeb_CourseInfo" /> 集合.
        /// </summary>
        /// <param name="pWhereConditions">
        /// 要进行自定义查询的参数对集合,See Also:<see cref="IWhereCondition" />.
        /// </param>
        /// <param name="pOrderBys">排序字段集合, See Also:<see cref="OrderBy" />.</param>
        /// <returns>
        /// <see cref="TS15_02_MicWeb_CourseInfo" /> 实体数组,如果不存在记录则返回长度为0的数组.
        /// </returns>
        public TS15_02_MicWeb_CourseInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            // The fixed filter for rows that are not deleted and belong to the current school
            // comes first and ends with a space, so the fragments from SQLUtil can be appended
            // directly after it.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(
                "select * from [TS15_02_MicWeb_Course] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            // The generated where fragment is appended after the fixed filter, and the ordering
            // follows it.
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            // Each row is mapped through Load; no rows give an empty array.
            List<TS15_02_MicWeb_CourseInfo> lstRet = new List<TS15_02_MicWeb_CourseInfo>();
            using (SqlDataReader _sqlDataReader = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (_sqlDataReader.Read())
                {
                    TS15_02_MicWeb_CourseInfo instance;
                    Load(_sqlDataReader, out instance);
                    lstRet.Add(instance);
                }
            }
            return lstRet.ToArray();
        }

        /// <summary>
        /// 通过对数据库进行复杂查询, 并分页返回 <see cref="TS15_02_MicWeb_CourseInfo" /> 集合.
        /// </summary>
        /// <param name="pWhereConditions">
        /// 要进行自定义查询的参数对集合,See Also:<see cref="IWhereCondition" />.
        /// </param>
        /// <param name="pOrderBys">排序字段集合, See Also:<see cref="OrderBy" />.</param>
        /// <param name="pPageSize">每页的大小 (每页中的记录数).</param>
        /// <param name="pCurrentPageIndex">当前的页索引 (从零开始).</param>
        /// <returns>
        /// <see cref="TS15_02_MicWeb_CourseInfo" /> 分页查询结果.
        /// </returns>
        public PagedQueryResult<TS15_02_MicWeb_CourseInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys,
            int pPageSize, int pCurrentPageIndex)
        {
            // Two statements are built side by side: one returns the requested page through
            // row_number, and the other counts all matching rows so the page count can be derived.
            StringBuilder strGetDataSql = new StringBuilder();
            StringBuilder strGetCountSql = new StringBuilder();
            StringBuilder sbOrder = new StringBuilder();

            // ##ORDERBY## is a placeholder inside the OVER clause that is filled once the ordering
            // is known; the derived table is aliased a and the row number is exposed as ___rn,
            // which also comes back among the selected columns.
            strGetDataSql.AppendFormat(
                "select * from (select row_number() over(order by ##ORDERBY##) as ___rn,* from [TS15_02_MicWeb_Course]  where [IsDelete]=0 and [SchoolID]='{0}'  ",
                CurrentUserInfo.SchoolID);
            // The count uses the same fixed filter as the data query.
            strGetCountSql.AppendFormat(
                "select count(1) from [TS15_02_MicWeb_Course]  where [IsDelete]=0 and [SchoolID]='{0}'  ",
                CurrentUserInfo.SchoolID);

            // Each condition's expression is appended with ' and ' to both statements, so the
            // count and the page use the same filter; a null array adds no extra filter.
            if (pWhereConditions != null) // 如果查询条件不为空
            {
                foreach (IWhereCondition whereCondition in pWhereConditions)
                {
                    strGetDataSql.AppendFormat(" and {0}", whereCondition.GetExpression());
                    strGetCountSql.AppendFormat(" and {0}", whereCondition.GetExpression());
                }
            }

            // Field names are wrapped in brackets with ']' doubled, so a name a]b becomes [a]]b]
            // and a null name becomes []; any direction other than Asc sorts descending, and with
            // no sort fields the ordering is [TID] desc.
            if (pOrderBys != null && pOrderBys.Length != 0) // 如果排序字段不为空
            {
                foreach (OrderBy _orderBy in pOrderBys)
                {
                    sbOrder.AppendFormat("[{0}] {1},", (_orderBy.FieldName ?? string.Empty).Replace("]", "]]"),
                        (_orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc"));
                }
                // Drops the comma after the last field, so '[CourseName] asc,[TID] desc,' becomes
                // '[CourseName] asc,[TID] desc'.
                sbOrder.Remove(sbOrder.Length - 1, 1);
            }
            else
                sbOrder.AppendFormat("[TID] desc");


            // Puts the ordering into the OVER clause, so row numbers follow the requested sort.
            strGetDataSql.Replace("##ORDERBY##", sbOrder.ToString());
            // Bounds are exclusive below and inclusive above: with page size 10 and index 2 the
            // filter is ___rn > 20 and ___rn <= 30, which gives rows 21 to 30, and index 0 gives
            // rows 1 to 10.
            strGetDataSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize*pCurrentPageIndex,
                pPageSize*(pCurrentPageIndex + 1));
            PagedQueryResult<TS15_02_MicWeb_CourseInfo> pagedQueryResult = new PagedQueryResult<TS15_02_MicWeb_CourseInfo>();
            List<TS15_02_MicWeb_CourseInfo> lstRet = new List<TS15_02_MicWeb_CourseInfo>();
            // The data query runs and its reader is closed before the count is requested; the two
            // run as separate statements with no transaction of their own.
            using (SqlDataReader _sqlDataReader = SQLHelper.ExecuteReader(strGetDataSql.ToString()))
            {
                while (_sqlDataReader.Read())
                {
                    TS15_02_MicWeb_CourseInfo instance;
                    Load(_sqlDataReader, out instance);
                    lstRet.Add(instance);
                }
            }
            pagedQueryResult.Entities = lstRet.ToArray();
            // RowCount is the total over all pages, not the number of entities in this page.
            int rc = Convert.ToInt32(SQLHelper.ExecuteScalar(strGetCountSql.ToString()));
            pagedQueryResult.RowCount = rc;
            int imod = 0;
            // PageCount rounds up: 25 rows at 10 per page give quotient 2 and remainder 5, so
            // PageCount becomes 3, while 20 rows give exactly 2. A page size of 0 makes
            // Math.DivRem throw DivideByZeroException, after the data query has already run.
            pagedQueryResult.PageCount = Math.DivRem(rc, pPageSize, out imod);
            if (imod > 0)
            {
                pagedQueryResult.PageCount++;
            }
            return pagedQueryResult;
        }

        /// <summary>
        /// 根据实体中的值组装查询条件 <see cref="TS15_02_MicWeb_CourseInfo" />, 并查询符合条件的实体.
        /// </summary>
        /// <param name="pQueryEntity">
        /// 要进行自定义查询的参数对集合, 不允许为 null. See Also:<see cref="TS15_02_MicWeb_CourseInfo" />.
        /// </param>
        /// <param name="pOrderBys">排序字段集合, See Also:<see cref="OrderBy" />.</param>
        /// <returns>符合条件的实体数组.</returns>
        public TS15_02_MicWeb_CourseInfo[] QueryByEntity(TS15_02_MicWeb_CourseInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // pQueryEntity must not be null; its non-null properties become conditions that Query
            // combines with its fixed filter.
            IWhereCondition[] conditons = GetWhereConditionByEntity(pQueryEntity);
            return Query(conditons, pOrderBys);
        }

        /// <summary>
        /// 根据控件中的值自动组装查询条件，并进行复杂查询，并对查询结果进行分页，返回 <see cref="TS15_02_MicWeb_CourseInfo" /> 集合.
        /// </summary>
        /// <param name="pQueryEntity">
        /// 要进行自定义查询的参数对集合, 不允许为 null. See Also:<see cref="TS15_02_MicWeb_CourseInfo" />.
        /// </param>
        /// <param name="pOrderBys">排序字段集合, See Also:<see cref="OrderBy" />.</param>
        /// <param name="pPageSize">每页的大小 (每页中的记录数).</param>
        /// <param name="pCurrentPageIndex">当前的页索引 (从零开始).</param>
        /// <returns>
        /// <see cref="TS15_02_MicWeb_CourseInfo" /> 分页查询结果.
        /// </returns>
        public PagedQueryResult<TS15_02_MicWeb_CourseInfo> PagedQueryByEntity(TS15_02_MicWeb_CourseInfo pQueryEntity,
            OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same condition building as QueryByEntity, then paging through PagedQuery.
            IWhereCondition[] conditons = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(conditons, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 根据实体 <see cref="TS15_02_MicWeb_CourseInfo" /> 中的值自动组装查询条件.
        /// </summary>
        /// <param name="pQueryEntity">
        /// 要进行自定义查询的参数对集合, 不允许为 null. See Also:<see cref="TS15_02_MicWeb_CourseInfo" />.
        /// </param>
        /// <returns>
        /// 查询条件数组, See Also:<see cref="IWhereCondition" />,<see cref="EqualsCondition" />.
        /// </returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS15_02_MicWeb_CourseInfo pQueryEntity)
        {
            // One EqualsCondition is produced for each non-null property, in the order tested
            // below; SchoolID and IsDelete are not turned into conditions, since Query and
            // PagedQuery already filter on them. An entity with every tested property null yields
            // an empty array, so every row of the current school that is not deleted matches.
            List<EqualsCondition> lstWhereCondition = new List<EqualsCondition>();
            // A null pQueryEntity throws NullReferenceException on this first property access.
            if (pQueryEntity.TID != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "TID", Value = pQueryEntity.TID});
            }

            if (pQueryEntity.CreateDateTime != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
            }

            if (pQueryEntity.CreatePersonID != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
            }

            if (pQueryEntity.LastUpdateDateTime != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
            }

            if (pQueryEntity.LastUpdatePersonID != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
            }

            if (pQueryEntity.MicID != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "MicID", Value = pQueryEntity.MicID});
            }

            if (pQueryEntity.CourseName != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "CourseName", Value = pQueryEntity.CourseName});
            }

            if (pQueryEntity.CourseTarget != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "CourseTarget", Value = pQueryEntity.CourseTarget});
            }

            if (pQueryEntity.CourseRemark != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "CourseRemark", Value = pQueryEntity.CourseRemark});
            }

            if (pQueryEntity.CoursePicture != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "CoursePicture", Value = pQueryEntity.CoursePicture});
            }

            if (pQueryEntity.CourseStatus != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "CourseStatus", Value = pQueryEntity.CourseStatus});
            }

            if (pQueryEntity.SchoolCode != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "SchoolCode", Value = pQueryEntity.SchoolCode});
            }

            if (pQueryEntity.MicCode != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "MicCode", Value = pQueryEntity.MicCode});
            }

            if (pQueryEntity.VideoUrl != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "VideoUrl", Value = pQueryEntity.VideoUrl});
            }

            if (pQueryEntity.VideoTitle != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "VideoTitle", Value = pQueryEntity.VideoTitle});
            }

            if (pQueryEntity.VideoName != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "VideoName", Value = pQueryEntity.VideoName});
            }

            if (pQueryEntity.VideoFrontImgUrl != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "VideoFrontImgUrl", Value = pQueryEntity.VideoFrontImgUrl});
            }

            // The test is against null only, so an IsLink of 0 still produces a condition.
            if (pQueryEntity.IsLink != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "IsLink", Value = pQueryEntity.IsLink});
            }

            if (pQueryEntity.LinkUrl != null)
            {
                lstWhereCondition.Add(new EqualsCondition
                {FieldName = "LinkUrl", Value = pQueryEntity.LinkUrl});
            }
            // Returned as an IWhereCondition array so it can be passed straight to Query or
            // PagedQuery.
            return lstWhereCondition.ToArray();
        }

        #endregion IQueryable<TS15_02_MicWeb_CourseInfo> 成员

        #region Load

        /// <summary>
        /// 目的：加载实体.
        /// </summary>
        /// <param name="pReader">IDataReader 对象.</param>
        /// <param name="pInstance">输出的实体.</param>
        public static void Load(IDataReader pReader, out TS15_02_MicWeb_CourseInfo pInstance)
        {
            // A new entity is created for each row and given a fresh PersistenceHandle, whose Load
            // is called before any column is copied.
            pInstance = new TS15_02_MicWeb_CourseInfo();
            ((IEntity) pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity) pInstance).PersistenceHandle.Load();

            // Every column is read by name, so the reader must include each of these 21 columns,
            // as the select * queries above do; a DBNull leaves the property as the constructor
            // set it.
            if (pReader["TID"] != DBNull.Value)
            {
                // Direct casts need the stored type to match: uniqueidentifier unboxes to Guid?,
                // datetime to DateTime?, int to int? and character columns to string; any other
                // stored type throws InvalidCastException.
                pInstance.TID = (Guid?) pReader["TID"];
            }
            if (pReader["SchoolID"] != DBNull.Value)
            {
                pInstance.SchoolID = (string) pReader["SchoolID"];
            }
            if (pReader["CreateDateTime"] != DBNull.Value)
            {
                pInstance.CreateDateTime = (DateTime?) pReader["CreateDateTime"];
            }
            if (pReader["CreatePersonID"] != DBNull.Value)
            {
                pInstance.CreatePersonID = (string) pReader["CreatePersonID"];
            }
            if (pReader["LastUpdateDateTime"] != DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (DateTime?) pReader["LastUpdateDateTime"];
            }
            if (pReader["LastUpdatePersonID"] != DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (string) pReader["LastUpdatePersonID"];
            }
            if (pReader["IsDelete"] != DBNull.Value)
            {
                // IsDelete is loaded as well, so callers of GetAll(true) can tell soft-deleted
                // rows apart by the value 1.
                pInstance.IsDelete = (int?) pReader["IsDelete"];
            }
            if (pReader["MicID"] != DBNull.Value)
            {
                pInstance.MicID = (string) pReader["MicID"];
            }
            if (pReader["CourseName"] != DBNull.Value)
            {
                pInstance.CourseName = (string) pReader["CourseName"];
            }
            if (pReader["CourseTarget"] != DBNull.Value)
            {
                pInstance.CourseTarget = (string) pReader["CourseTarget"];
            }
            if (pReader["CourseRemark"] != DBNull.Value)
            {
                pInstance.CourseRemark = (string) pReader["CourseRemark"];
            }
            if (pReader["CoursePicture"] != DBNull.Value)
            {
                pInstance.CoursePicture = (string) pReader["CoursePicture"];
            }
            if (pReader["CourseStatus"] != DBNull.Value)
            {
                pInstance.CourseStatus = (string) pReader["CourseStatus"];
            }
            if (pReader["SchoolCode"] != DBNull.Value)
            {
                pInstance.SchoolCode = (string) pReader["SchoolCode"];
            }
            if (pReader["MicCode"] != DBNull.Value)
            {
                pInstance.MicCode = (string) pReader["MicCode"];
            }
            if (pReader["VideoUrl"] != DBNull.Value)
            {
                pInstance.VideoUrl = (string) pReader["VideoUrl"];
            }
            if (pReader["VideoTitle"] != DBNull.Value)
            {
                pInstance.VideoTitle = (string) pReader["VideoTitle"];
            }
            if (pReader["VideoName"] != DBNull.Value)
            {
                pInstance.VideoName = (string) pReader["VideoName"];
            }
            if (pReader["VideoFrontImgUrl"] != DBNull.Value)
            {
                pInstance.VideoFrontImgUrl = (string) pReader["VideoFrontImgUrl"];
            }
            if (pReader["IsLink"] != DBNull.Value)
            {
                // The int column is unboxed to int?, the same way as IsDelete.
                pInstance.IsLink = (int?) pReader["IsLink"];
            }
            if (pReader["LinkUrl"] != DBNull.Value)
            {
                pInstance.LinkUrl = (string) pReader["LinkUrl"];
            }
        }

        #endregion Load
    }
}
