/*
 * Reads and writes rows of the MS46_SaleConsult table and maps each row to an MS46_SaleConsultInfo
 * through the static Load. Every statement adds the current user's SchoolID, taken from
 * CurrentUserInfo, either as a filter or as the inserted value. Reads other than GetAll(true) also
 * require IsDelete=0. Create, Update and UpdateNotNull stamp audit fields onto the caller's entity
 * before building parameterized SQL, while every Delete overload only sets IsDelete to 1 and
 * leaves the row in the table. The entity-based queries turn non-null properties into equality
 * conditions and pass them to Query or PagedQuery; overloads without a transaction forward null,
 * which selects SQLHelper's non-transaction path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Linq;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;

namespace DALMERO.DAL
{
    /// <summary>
    /// 此类由代码自动生成器生成
    /// </summary>
    public class MS46_SaleConsultDAO : BaseWSDAO, ICRUDable<MS46_SaleConsultInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS46_SaleConsultInfo>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pUserInfo"></param>
        public MS46_SaleConsultDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {

        }

        /// <summary>
        /// 新增一个实体
        /// </summary>
        /// <param name="pEntity">实体实例</param>
        public void Create(MS46_SaleConsultInfo pEntity)
        {
            // Passing null as the transaction makes the two-argument overload run the insert by
            // itself through SQLHelper's non-transaction call rather than inside a caller's
            // transaction.
            this.Create(pEntity, null);
        }

        /// <summary>
        /// 新增一个实体
        /// </summary>
        /// <param name="pEntity">实体实例</param>
        /// <param name="pTran">事务</param>
        public void Create(MS46_SaleConsultInfo pEntity, IDbTransaction pTran)
        {
            // The null check has to come before the stamping below, because the next lines write
            // into the entity and would otherwise fail with a NullReferenceException instead of a
            // named argument error.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // 插入数据必要字段
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            // These assignments write into the caller's object, so after the call the entity holds
            // the SchoolID, times and person IDs that were inserted, and any values the caller had
            // put there are replaced. The two times come from separate DateTime.Now reads, so they
            // can differ slightly. TID is not assigned here, so the caller must supply the key.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // GetByID, GetAll(), Query, PagedQuery and QueryByListTID all match on IsDelete=0, so
            // forcing 0 here makes the new row visible to them whatever the caller had set.
            pEntity.IsDelete = 0;

            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("insert into [MS46_SaleConsult](");
            // The column list, the value list and the parameter array below each hold 36 entries
            // in the same order. SQL binds the parameters by name, but their values are filled by
            // array index, so adding a column means inserting it in all three places and shifting
            // every later index.
            sbSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[CustomSource],[OrderNo],[StudentID],[StudentName],[Sex],[ParentName],[ParentTel],[ParentMobile],[Birthday],[ChannelID],[ConsultType],[IntentionLevel],[Content],[FollowPersonID],[FollowType],[ListCourseID],[ListCourseName],[OldSchoolName],[InvitationPerson],[Stage],[FollowDate],[IntroducePersonID],[CallNum],[LastFollowDate],[ShareDate],[LastFollowType],[LastFollowContent],[WeChatNo],[Institution])");
            sbSql.Append(" values (");
            sbSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@CustomSource,@OrderNo,@StudentID,@StudentName,@Sex,@ParentName,@ParentTel,@ParentMobile,@Birthday,@ChannelID,@ConsultType,@IntentionLevel,@Content,@FollowPersonID,@FollowType,@ListCourseID,@ListCourseName,@OldSchoolName,@InvitationPerson,@Stage,@FollowDate,@IntroducePersonID,@CallNum,@LastFollowDate,@ShareDate,@LastFollowType,@LastFollowContent,@WeChatNo,@Institution);");

            // Each parameter declares its SQL type and size; Update and UpdateNotNull declare the
            // same text widths for the shared columns, so a width change has to be made in all
            // three methods.
            SqlParameter[] parameters = {
                    new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
                    new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
                    new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
                    new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
                    new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@IsDelete", SqlDbType.Int,4),
                    new SqlParameter("@CustomSource", SqlDbType.VarChar,50),
                    new SqlParameter("@OrderNo", SqlDbType.VarChar,50),
                    new SqlParameter("@StudentID", SqlDbType.VarChar,50),
                    new SqlParameter("@StudentName", SqlDbType.VarChar,100),
                    new SqlParameter("@Sex", SqlDbType.Int,4),
                    new SqlParameter("@ParentName", SqlDbType.VarChar,100),
                    new SqlParameter("@ParentTel", SqlDbType.VarChar,50),
                    new SqlParameter("@ParentMobile", SqlDbType.VarChar,50),
                    new SqlParameter("@Birthday", SqlDbType.VarChar,50),
                    new SqlParameter("@ChannelID", SqlDbType.Int,4),
                    new SqlParameter("@ConsultType", SqlDbType.Int,4),
                    new SqlParameter("@IntentionLevel", SqlDbType.Int,4),
                    new SqlParameter("@Content", SqlDbType.VarChar,800),
                    new SqlParameter("@FollowPersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@FollowType", SqlDbType.Int,4),
                    new SqlParameter("@ListCourseID", SqlDbType.VarChar,500),
                    new SqlParameter("@ListCourseName", SqlDbType.VarChar,500),
                    new SqlParameter("@OldSchoolName", SqlDbType.VarChar,200),
                    new SqlParameter("@InvitationPerson", SqlDbType.VarChar,200),
                    new SqlParameter("@Stage", SqlDbType.VarChar,50),
                    new SqlParameter("@FollowDate", SqlDbType.DateTime),
                    new SqlParameter("@IntroducePersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@CallNum", SqlDbType.Int,4),
                    new SqlParameter("@LastFollowDate", SqlDbType.DateTime),
                    new SqlParameter("@ShareDate", SqlDbType.DateTime),
                    new SqlParameter("@LastFollowType", SqlDbType.Int,4),
                    new SqlParameter("@LastFollowContent", SqlDbType.VarChar,500),
                    new SqlParameter("@WeChatNo", SqlDbType.VarChar,150),
                    new SqlParameter("@Institution", SqlDbType.VarChar,500)};

            // Index k must name the k-th parameter declared above: for example index 27 is
            // @FollowDate and index 35 is @Institution, so a mismatch silently stores a value in
            // the wrong column or fails on a type conversion.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.CustomSource;
            parameters[8].Value = pEntity.OrderNo;
            parameters[9].Value = pEntity.StudentID;
            parameters[10].Value = pEntity.StudentName;
            parameters[11].Value = pEntity.Sex;
            parameters[12].Value = pEntity.ParentName;
            parameters[13].Value = pEntity.ParentTel;
            parameters[14].Value = pEntity.ParentMobile;
            parameters[15].Value = pEntity.Birthday;
            parameters[16].Value = pEntity.ChannelID;
            parameters[17].Value = pEntity.ConsultType;
            parameters[18].Value = pEntity.IntentionLevel;
            parameters[19].Value = pEntity.Content;
            parameters[20].Value = pEntity.FollowPersonID;
            parameters[21].Value = pEntity.FollowType;
            parameters[22].Value = pEntity.ListCourseID;
            parameters[23].Value = pEntity.ListCourseName;
            parameters[24].Value = pEntity.OldSchoolName;
            parameters[25].Value = pEntity.InvitationPerson;
            parameters[26].Value = pEntity.Stage;
            parameters[27].Value = pEntity.FollowDate;
            parameters[28].Value = pEntity.IntroducePersonID;
            parameters[29].Value = pEntity.CallNum;
            parameters[30].Value = pEntity.LastFollowDate;
            parameters[31].Value = pEntity.ShareDate;
            parameters[32].Value = pEntity.LastFollowType;
            parameters[33].Value = pEntity.LastFollowContent;
            parameters[34].Value = pEntity.WeChatNo;
            parameters[35].Value = pEntity.Institution;

            // The transaction is cast to SqlTransaction, so it must be one; any other
            // IDbTransaction implementation throws InvalidCastException here. With a
            // SqlTransaction the insert runs inside it and is committed or rolled back together
            // with the caller's other work.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 通过主键获取一个实体
        /// </summary>
        /// <param name="pID">主键值</param>
        public MS46_SaleConsultInfo GetByID(Guid? pID)
        {
            // A null key returns null at once without a database call. A key with no live row in
            // the current school also ends as null below, so the result alone does not tell the
            // two cases apart.
            if (pID == null)
            {
                return null;
            }

            // The non-null Guid is turned into its default hyphenated text form, which the query
            // compares with the TID column.
            string strID = pID.ToString();


            StringBuilder sbSql = new StringBuilder();
            // The key and the school are written into the SQL text as quoted literals. Because of
            // both filters, a row that exists but belongs to another school or has IsDelete set is
            // reported exactly like a missing one.
            sbSql.AppendFormat("select * from [MS46_SaleConsult] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strID, this.CurrentUserInfo.SchoolID);
            MS46_SaleConsultInfo pInstance = null;
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                // The loop reads at most one row: Load builds the entity from the first row and
                // the break stops there. Leaving the using block disposes the reader, which closes
                // it even if more rows remain.
                while (reader.Read())
                {
                    Load(reader, out pInstance);
                    break;
                }
            }
            return pInstance;
        }

        /// <summary>
        /// The object key is unboxed to Guid?, so it must be a boxed Guid or null. Null flows on to
        /// the typed overload and returns null, while a key of any other type throws
        /// InvalidCastException.
        /// </summary>
        MS46_SaleConsultInfo ICRUDable<MS46_SaleConsultInfo>.GetByID(object pID)
        {
            Guid? pKey = (Guid?)pID;
            return this.GetByID(pKey);
        }

        /// <summary>
        /// 获得全部实体
        /// </summary>
        /// <param name="pIncludeDeleted">是否也取出已经被标为逻辑删除的实体</param>
        public MS46_SaleConsultInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder sbSql = new StringBuilder();
            // Both branches keep the school filter. The include-deleted branch uses "1=1" only to
            // keep the same WHERE shape, so rows already marked IsDelete=1 by a Delete overload
            // are returned as well.
            if (pIncludeDeleted)
            {
                sbSql.AppendFormat("select * from [MS46_SaleConsult] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            else
            {
                sbSql.AppendFormat("select * from [MS46_SaleConsult] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }

            // No ORDER BY is added, so rows arrive in whatever order the server returns them. A
            // school with no rows gives an empty array, not null.
            List<MS46_SaleConsultInfo> entityList = new List<MS46_SaleConsultInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    MS46_SaleConsultInfo pInstance;
                    Load(reader, out pInstance);
                    entityList.Add(pInstance);
                }
            }
            return entityList.ToArray();
        }

        /// <summary>
        /// 获得全部实体，该方法只应该在实体数量比较小的情况下使用
        /// </summary>
        public MS46_SaleConsultInfo[] GetAll()
        {
            // The parameterless form excludes soft-deleted rows but still loads every live row of
            // the school into memory at once.
            return this.GetAll(false);
        }

        /// <summary>
        /// 更新实体
        /// </summary>
        /// <param name="pEntity">实体实例</param>
        /// <param name="pTran">如果传入该参数，那么数据库操作在传入的事务上执行。</param>
        public void Update(MS46_SaleConsultInfo pEntity, IDbTransaction pTran)
        {
            // As in Create, the argument is checked before the entity is modified.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // SchoolID is overwritten with the current user's school before it is bound into the
            // WHERE clause, so an entity carrying another school's ID can only reach a row of the
            // current school with the same TID. If no row matches, nothing changes and no error is
            // raised, because the count returned by ExecuteNonQuery is discarded.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            // 插入数据必要字段
            pEntity.LastUpdateDateTime = DateTime.Now;
            // Only the update stamps are refreshed. CreateDateTime, CreatePersonID and IsDelete
            // are absent from the SET list below, so this method never changes them, even when the
            // entity holds other values.
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [MS46_SaleConsult] set ");
            // Every listed column is sent from the entity whatever its value, unlike
            // UpdateNotNull, which adds only the columns whose property is non-null.
            sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[CustomSource]=@CustomSource,[OrderNo]=@OrderNo,[StudentID]=@StudentID,[StudentName]=@StudentName,[Sex]=@Sex,[ParentName]=@ParentName,[ParentTel]=@ParentTel,[ParentMobile]=@ParentMobile,[Birthday]=@Birthday,[ChannelID]=@ChannelID,[ConsultType]=@ConsultType,[IntentionLevel]=@IntentionLevel,[Content]=@Content,[FollowPersonID]=@FollowPersonID,[FollowType]=@FollowType,[ListCourseID]=@ListCourseID,[ListCourseName]=@ListCourseName,[OldSchoolName]=@OldSchoolName,[InvitationPerson]=@InvitationPerson,[Stage]=@Stage,[FollowDate]=@FollowDate,[IntroducePersonID]=@IntroducePersonID,[CallNum]=@CallNum,[LastFollowDate]=@LastFollowDate,[ShareDate]=@ShareDate,[LastFollowType]=@LastFollowType,[LastFollowContent]=@LastFollowContent,[WeChatNo]=@WeChatNo,[Institution]=@Institution");
            sbSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The two key parameters sit at the end of this array (indexes 31 and 32) because the
            // value assignments below follow the SET order first and the WHERE order last. A new
            // SET column therefore shifts both keys.
            SqlParameter[] parameters = {
                    new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
                    new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@CustomSource", SqlDbType.VarChar,50),
                    new SqlParameter("@OrderNo", SqlDbType.VarChar,50),
                    new SqlParameter("@StudentID", SqlDbType.VarChar,50),
                    new SqlParameter("@StudentName", SqlDbType.VarChar,100),
                    new SqlParameter("@Sex", SqlDbType.Int,4),
                    new SqlParameter("@ParentName", SqlDbType.VarChar,100),
                    new SqlParameter("@ParentTel", SqlDbType.VarChar,50),
                    new SqlParameter("@ParentMobile", SqlDbType.VarChar,50),
                    new SqlParameter("@Birthday", SqlDbType.VarChar,50),
                    new SqlParameter("@ChannelID", SqlDbType.Int,4),
                    new SqlParameter("@ConsultType", SqlDbType.Int,4),
                    new SqlParameter("@IntentionLevel", SqlDbType.Int,4),
                    new SqlParameter("@Content", SqlDbType.VarChar,800),
                    new SqlParameter("@FollowPersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@FollowType", SqlDbType.Int,4),
                    new SqlParameter("@ListCourseID", SqlDbType.VarChar,500),
                    new SqlParameter("@ListCourseName", SqlDbType.VarChar,500),
                    new SqlParameter("@OldSchoolName", SqlDbType.VarChar,200),
                    new SqlParameter("@InvitationPerson", SqlDbType.VarChar,200),
                    new SqlParameter("@Stage", SqlDbType.VarChar,50),
                    new SqlParameter("@FollowDate", SqlDbType.DateTime),
                    new SqlParameter("@IntroducePersonID", SqlDbType.VarChar,50),
                    new SqlParameter("@CallNum", SqlDbType.Int,4),
                    new SqlParameter("@LastFollowDate", SqlDbType.DateTime),
                    new SqlParameter("@ShareDate", SqlDbType.DateTime),
                    new SqlParameter("@LastFollowType", SqlDbType.Int,4),
                    new SqlParameter("@LastFollowContent", SqlDbType.VarChar,500),
                    new SqlParameter("@WeChatNo", SqlDbType.VarChar,150),
                    new SqlParameter("@Institution", SqlDbType.VarChar,500),
                    new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
                    new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};

            // Index 0 is @LastUpdateDateTime here, not @TID as in Create, so indexes from one
            // method cannot be reused in the other.
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.CustomSource;
            parameters[3].Value = pEntity.OrderNo;
            parameters[4].Value = pEntity.StudentID;
            parameters[5].Value = pEntity.StudentName;
            parameters[6].Value = pEntity.Sex;
            parameters[7].Value = pEntity.ParentName;
            parameters[8].Value = pEntity.ParentTel;
            parameters[9].Value = pEntity.ParentMobile;
            parameters[10].Value = pEntity.Birthday;
            parameters[11].Value = pEntity.ChannelID;
            parameters[12].Value = pEntity.ConsultType;
            parameters[13].Value = pEntity.IntentionLevel;
            parameters[14].Value = pEntity.Content;
            parameters[15].Value = pEntity.FollowPersonID;
            parameters[16].Value = pEntity.FollowType;
            parameters[17].Value = pEntity.ListCourseID;
            parameters[18].Value = pEntity.ListCourseName;
            parameters[19].Value = pEntity.OldSchoolName;
            parameters[20].Value = pEntity.InvitationPerson;
            parameters[21].Value = pEntity.Stage;
            parameters[22].Value = pEntity.FollowDate;
            parameters[23].Value = pEntity.IntroducePersonID;
            parameters[24].Value = pEntity.CallNum;
            parameters[25].Value = pEntity.LastFollowDate;
            parameters[26].Value = pEntity.ShareDate;
            parameters[27].Value = pEntity.LastFollowType;
            parameters[28].Value = pEntity.LastFollowContent;
            parameters[29].Value = pEntity.WeChatNo;
            parameters[30].Value = pEntity.Institution;
            parameters[31].Value = pEntity.TID;
            parameters[32].Value = pEntity.SchoolID;


            // Same transaction rule as in Create: a non-null transaction must be a SqlTransaction,
            // and the update then runs inside it.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// 更新实体
        /// </summary>
        /// <param name="pEntity">实体实例</param>
        public void Update(MS46_SaleConsultInfo pEntity)
        {
            // Forwards with no transaction, so the update runs on its own.
            this.Update(pEntity, null);
        }

        /// <summary>
        /// 更新一个实体，只更新有变更的字段
        /// </summary>
        /// <param name="pEntity">实体实例</param>
        /// <param name="pTran">如果传入该参数，那么数据库操作在传入的事务上执行。</param>
        public void UpdateNotNull(MS46_SaleConsultInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // As in Update, the school is forced and the stamps refreshed before the SET clause is
            // built. LastUpdateDateTime was just given a value, so its fragment is always
            // appended. LastUpdatePersonID is written whenever the user's PersonID is non-null.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            // 插入数据必要字段
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            // containsField records whether any "column=@param," fragment has been appended; if it
            // stays false, the method returns before building the WHERE clause.
            bool containsField = false;

            // The parameter list grows in step with the SET text, one parameter per appended
            // fragment. The statement and its parameters therefore always cover the same subset of
            // columns.
            List<SqlParameter> parameterList = new List<SqlParameter>();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update [MS46_SaleConsult] set ");

            // Every block follows one pattern: a null property means "keep the stored value", so
            // this method cannot set any column to NULL. Example: an entity with only StudentName
            // and Sex set gives "set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[StudentName]=@StudentName,[Sex]=@Sex,"
            // before the trailing comma is trimmed.
            if (pEntity.LastUpdateDateTime != null)
            {
                sbSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter LastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
                LastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
                parameterList.Add(LastUpdateDateTime);
                containsField = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                sbSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter LastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                LastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
                parameterList.Add(LastUpdatePersonID);
                containsField = true;
            }
            if (pEntity.CustomSource != null)
            {
                sbSql.Append("[CustomSource]=@CustomSource,");
                SqlParameter CustomSource = new SqlParameter("@CustomSource", SqlDbType.VarChar, 50);
                CustomSource.Value = pEntity.CustomSource;
                parameterList.Add(CustomSource);
                containsField = true;
            }
            if (pEntity.OrderNo != null)
            {
                sbSql.Append("[OrderNo]=@OrderNo,");
                SqlParameter OrderNo = new SqlParameter("@OrderNo", SqlDbType.VarChar, 50);
                OrderNo.Value = pEntity.OrderNo;
                parameterList.Add(OrderNo);
                containsField = true;
            }
            if (pEntity.StudentID != null)
            {
                sbSql.Append("[StudentID]=@StudentID,");
                SqlParameter StudentID = new SqlParameter("@StudentID", SqlDbType.VarChar, 50);
                StudentID.Value = pEntity.StudentID;
                parameterList.Add(StudentID);
                containsField = true;
            }
            if (pEntity.StudentName != null)
            {
                sbSql.Append("[StudentName]=@StudentName,");
                SqlParameter StudentName = new SqlParameter("@StudentName", SqlDbType.VarChar, 100);
                StudentName.Value = pEntity.StudentName;
                parameterList.Add(StudentName);
                containsField = true;
            }
            // Only null is skipped, so a Sex of 0 counts as a value and is written. The same holds
            // for the other int and date properties below.
            if (pEntity.Sex != null)
            {
                sbSql.Append("[Sex]=@Sex,");
                SqlParameter Sex = new SqlParameter("@Sex", SqlDbType.Int);
                Sex.Value = pEntity.Sex;
                parameterList.Add(Sex);
                containsField = true;
            }
            if (pEntity.ParentName != null)
            {
                sbSql.Append("[ParentName]=@ParentName,");
                SqlParameter ParentName = new SqlParameter("@ParentName", SqlDbType.VarChar, 100);
                ParentName.Value = pEntity.ParentName;
                parameterList.Add(ParentName);
                containsField = true;
            }
            if (pEntity.ParentTel != null)
            {
                sbSql.Append("[ParentTel]=@ParentTel,");
                SqlParameter ParentTel = new SqlParameter("@ParentTel", SqlDbType.VarChar, 50);
                ParentTel.Value = pEntity.ParentTel;
                parameterList.Add(ParentTel);
                containsField = true;
            }
            if (pEntity.ParentMobile != null)
            {
                sbSql.Append("[ParentMobile]=@ParentMobile,");
                SqlParameter ParentMobile = new SqlParameter("@ParentMobile", SqlDbType.VarChar, 50);
                ParentMobile.Value = pEntity.ParentMobile;
                parameterList.Add(ParentMobile);
                containsField = true;
            }
            if (pEntity.Birthday != null)
            {
                sbSql.Append("[Birthday]=@Birthday,");
                SqlParameter Birthday = new SqlParameter("@Birthday", SqlDbType.VarChar, 50);
                Birthday.Value = pEntity.Birthday;
                parameterList.Add(Birthday);
                containsField = true;
            }
            if (pEntity.ChannelID != null)
            {
                sbSql.Append("[ChannelID]=@ChannelID,");
                SqlParameter ChannelID = new SqlParameter("@ChannelID", SqlDbType.Int);
                ChannelID.Value = pEntity.ChannelID;
                parameterList.Add(ChannelID);
                containsField = true;
            }
            if (pEntity.ConsultType != null)
            {
                sbSql.Append("[ConsultType]=@ConsultType,");
                SqlParameter ConsultType = new SqlParameter("@ConsultType", SqlDbType.Int);
                ConsultType.Value = pEntity.ConsultType;
                parameterList.Add(ConsultType);
                containsField = true;
            }
            if (pEntity.IntentionLevel != null)
            {
                sbSql.Append("[IntentionLevel]=@IntentionLevel,");
                SqlParameter IntentionLevel = new SqlParameter("@IntentionLevel", SqlDbType.Int);
                IntentionLevel.Value = pEntity.IntentionLevel;
                parameterList.Add(IntentionLevel);
                containsField = true;
            }
            if (pEntity.Content != null)
            {
                sbSql.Append("[Content]=@Content,");
                SqlParameter Content = new SqlParameter("@Content", SqlDbType.VarChar, 800);
                Content.Value = pEntity.Content;
                parameterList.Add(Content);
                containsField = true;
            }
            if (pEntity.FollowPersonID != null)
            {
                sbSql.Append("[FollowPersonID]=@FollowPersonID,");
                SqlParameter FollowPersonID = new SqlParameter("@FollowPersonID", SqlDbType.VarChar, 50);
                FollowPersonID.Value = pEntity.FollowPersonID;
                parameterList.Add(FollowPersonID);
                containsField = true;
            }
            if (pEntity.FollowType != null)
            {
                sbSql.Append("[FollowType]=@FollowType,");
                SqlParameter FollowType = new SqlParameter("@FollowType", SqlDbType.Int);
                FollowType.Value = pEntity.FollowType;
                parameterList.Add(FollowType);
                containsField = true;
            }
            if (pEntity.ListCourseID != null)
            {
                sbSql.Append("[ListCourseID]=@ListCourseID,");
                SqlParameter ListCourseID = new SqlParameter("@ListCourseID", SqlDbType.VarChar, 500);
                ListCourseID.Value = pEntity.ListCourseID;
                parameterList.Add(ListCourseID);
                containsField = true;
            }
            if (pEntity.ListCourseName != null)
            {
                sbSql.Append("[ListCourseName]=@ListCourseName,");
                SqlParameter ListCourseName = new SqlParameter("@ListCourseName", SqlDbType.VarChar, 500);
                ListCourseName.Value = pEntity.ListCourseName;
                parameterList.Add(ListCourseName);
                containsField = true;
            }
            if (pEntity.OldSchoolName != null)
            {
                sbSql.Append("[OldSchoolName]=@OldSchoolName,");
                SqlParameter OldSchoolName = new SqlParameter("@OldSchoolName", SqlDbType.VarChar, 200);
                OldSchoolName.Value = pEntity.OldSchoolName;
                parameterList.Add(OldSchoolName);
                containsField = true;
            }
            if (pEntity.InvitationPerson != null)
            {
                sbSql.Append("[InvitationPerson]=@InvitationPerson,");
                SqlParameter InvitationPerson = new SqlParameter("@InvitationPerson", SqlDbType.VarChar, 200);
                InvitationPerson.Value = pEntity.InvitationPerson;
                parameterList.Add(InvitationPerson);
                containsField = true;
            }
            if (pEntity.Stage != null)
            {
                sbSql.Append("[Stage]=@Stage,");
                SqlParameter Stage = new SqlParameter("@Stage", SqlDbType.VarChar, 50);
                Stage.Value = pEntity.Stage;
                parameterList.Add(Stage);
                containsField = true;
            }
            if (pEntity.FollowDate != null)
            {
                sbSql.Append("[FollowDate]=@FollowDate,");
                SqlParameter FollowDate = new SqlParameter("@FollowDate", SqlDbType.DateTime);
                FollowDate.Value = pEntity.FollowDate;
                parameterList.Add(FollowDate);
                containsField = true;
            }
            if (pEntity.IntroducePersonID != null)
            {
                sbSql.Append("[IntroducePersonID]=@IntroducePersonID,");
                SqlParameter IntroducePersonID = new SqlParameter("@IntroducePersonID", SqlDbType.VarChar, 50);
                IntroducePersonID.Value = pEntity.IntroducePersonID;
                parameterList.Add(IntroducePersonID);
                containsField = true;
            }
            if (pEntity.CallNum != null)
            {
                sbSql.Append("[CallNum]=@CallNum,");
                SqlParameter CallNum = new SqlParameter("@CallNum", SqlDbType.Int);
                CallNum.Value = pEntity.CallNum;
                parameterList.Add(CallNum);
                containsField = true;
            }
            if (pEntity.LastFollowDate != null)
            {
                sbSql.Append("[LastFollowDate]=@LastFollowDate,");
                SqlParameter LastFollowDate = new SqlParameter("@LastFollowDate", SqlDbType.DateTime);
                LastFollowDate.Value = pEntity.LastFollowDate;
                parameterList.Add(LastFollowDate);
                containsField = true;
            }
            if (pEntity.ShareDate != null)
            {
                sbSql.Append("[ShareDate]=@ShareDate,");
                SqlParameter ShareDate = new SqlParameter("@ShareDate", SqlDbType.DateTime);
                ShareDate.Value = pEntity.ShareDate;
                parameterList.Add(ShareDate);
                containsField = true;
            }
            if (pEntity.LastFollowType != null)
            {
                sbSql.Append("[LastFollowType]=@LastFollowType,");
                SqlParameter LastFollowType = new SqlParameter("@LastFollowType", SqlDbType.Int);
                LastFollowType.Value = pEntity.LastFollowType;
                parameterList.Add(LastFollowType);
                containsField = true;
            }
            if (pEntity.LastFollowContent != null)
            {
                sbSql.Append("[LastFollowContent]=@LastFollowContent,");
                SqlParameter LastFollowContent = new SqlParameter("@LastFollowContent", SqlDbType.VarChar, 500);
                LastFollowContent.Value = pEntity.LastFollowContent;
                parameterList.Add(LastFollowContent);
                containsField = true;
            }
            if (pEntity.WeChatNo != null)
            {
                sbSql.Append("[WeChatNo]=@WeChatNo,");
                SqlParameter WeChatNo = new SqlParameter("@WeChatNo", SqlDbType.VarChar, 150);
                WeChatNo.Value = pEntity.WeChatNo;
                parameterList.Add(WeChatNo);
                containsField = true;
            }
            // Institution is the last optional column. A new column needs a block here, a
            // parameter in Create and Update, a condition in GetWhereConditionByEntity and a read
            // in Load.
            if (pEntity.Institution != null)
            {
                sbSql.Append("[Institution]=@Institution,");
                SqlParameter Institution = new SqlParameter("@Institution", SqlDbType.VarChar, 500);
                Institution.Value = pEntity.Institution;
                parameterList.Add(Institution);
                containsField = true;
            }
            // With no fragment, nothing would follow SET, so the method returns without a database
            // call. The entity still keeps the stamps assigned above.
            if (!containsField)
            {
                return;
            }
            // Every fragment ends in a comma, so dropping the final character turns
            // "...,[Sex]=@Sex," into "...,[Sex]=@Sex" before the WHERE is appended. This relies on
            // the check above, which ensures at least one fragment exists.
            sbSql.Remove(sbSql.Length - 1, 1);
            // Here the school is written into the text as a literal and TID is the only key
            // parameter. The literal is the same value assigned to pEntity.SchoolID above.
            sbSql.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';", this.CurrentUserInfo.SchoolID);
            SqlParameter TID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            TID.Value = pEntity.TID;
            // TID is added after all SET parameters; parameters are matched by name, so its
            // position in the list does not matter.
            parameterList.Add(TID);

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameterList.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameterList.ToArray());
            }
        }

        /// <summary>
        /// 更新一个实体，只更新有变更的字段
        /// </summary>
        /// <param name="pEntity">实体实例</param>
        public void UpdateNotNull(MS46_SaleConsultInfo pEntity)
        {
            // Forwards with no transaction, so the partial update runs on its own.
            this.UpdateNotNull(pEntity, null);
        }


        /// <summary>
        /// 删除一个实体
        /// </summary>
        /// <param name="pEntity">实体实例</param>
        public void Delete(MS46_SaleConsultInfo pEntity)
        {
            // Forwards with no transaction to the entity overload, which reduces the call to a
            // key-based soft delete.
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// 删除一个实体
        /// </summary>
        /// <param name="pEntity">实体实例</param>
        /// <param name="pTran">事务</param>
        public void Delete(MS46_SaleConsultInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // Unlike Delete(Guid?, ...), which ignores a null key silently, this overload throws
            // when the entity has no TID, so a missing key is reported instead of doing nothing.
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // Only TID is read from the entity; its other properties, SchoolID included, play no
            // part in the delete.
            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 删除一个实体
        /// </summary>
        /// <param name="pID">主键值</param>
        /// <param name="pTran">事务</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null key returns silently, with no error and no database call.
            if (pID == null)
            {
                return;
            }
            StringBuilder sbSql = new StringBuilder();
            // This is a soft delete: the row stays in the table with IsDelete=1. That hides it
            // from GetByID, GetAll(), Query, PagedQuery and QueryByListTID, but GetAll(true) still
            // returns it. The time comes from getdate() on the database server, whereas Create and
            // Update use DateTime.Now from the application's clock. Repeating the call on the same
            // key only refreshes the stamps.
            sbSql.AppendFormat("update [MS46_SaleConsult] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // Parameters are matched by name, so their order need not follow the SQL text. The
            // school comes from the current user, so a key belonging to another school matches no
            // row and nothing changes.
            SqlParameter[] parameters = {
                                new SqlParameter{ParameterName="@LastUpdatePersonID",SqlDbType= SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID},
                                         new SqlParameter{ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=this.CurrentUserInfo.SchoolID},                            
                                         new SqlParameter{ParameterName="@TID",SqlDbType= SqlDbType.UniqueIdentifier,Size=16,Value=pID}
                                   };
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// The object is unboxed to Guid?, so only a boxed Guid or null is accepted; null ends as a
        /// silent no-op in the typed overload.
        /// </summary>
        void ICRUDable<MS46_SaleConsultInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? pKey = (Guid?)pID;
            Delete(pKey, pTran);

        }
        /// <summary>
        /// 删除一个实体
        /// </summary>
        /// <param name="pEntities">实体实例</param>
        /// <param name="pTran">事务</param>
        public void Delete(MS46_SaleConsultInfo[] pEntities, IDbTransaction pTran)
        {
            // The keys are gathered into a parallel array so the whole batch becomes one UPDATE
            // statement. A null element throws before any SQL is sent, so no row in the batch is
            // changed. This overload does not check each entity's TID, unlike the single-entity
            // overload; a null key is passed on as null.
            Guid?[] pIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                pIDs[i] = pEntities[i].TID;
            }
            this.Delete(pIDs, pTran);
        }

        /// <summary>
        /// 删除一个实体
        /// </summary>
        /// <param name="pEntities">实体实例</param>
        public void Delete(MS46_SaleConsultInfo[] pEntities)
        {
            // Forwards with no transaction, so the batch is marked by a single statement of its
            // own.
            this.Delete(pEntities, null);
        }

        /// <summary>
        /// 删除实体
        /// </summary>
        /// <param name="pIDs">主键值</param>
        public void Delete(Guid?[] pIDs)
        {
            // Forwards with no transaction to the key-array overload.
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// 删除实体
        /// </summary>
        /// <param name="pIDs">ID数组</param>
        /// <param name="pTran">事务</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // Null or empty input returns with no database call, which also ensures the IN list
            // built below has at least one entry.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            // Each key is quoted and followed by a comma: for two keys g1 and g2 the builder holds
            // "'g1','g2',", and the Substring below drops the last character to leave "'g1','g2'"
            // inside IN ( ). A key repeated in the array only repeats in the list, and the row is
            // still updated once.
            StringBuilder sbDeleteIds = new StringBuilder();
            foreach (Guid? item in pIDs)
            {
                sbDeleteIds.AppendFormat("'{0}',", item.ToString());
            }

            StringBuilder sbSql = new StringBuilder();
            // All keys are marked in one statement, so within a caller's transaction the whole
            // batch commits or rolls back together. Keys that are unknown or belong to another
            // school are skipped by the WHERE without error.
            sbSql.Append("update [MS46_SaleConsult] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + sbDeleteIds.ToString().Substring(0, sbDeleteIds.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            // Only the person and the school are parameters; the keys are part of the SQL text, so
            // the statement text changes with every batch.
            SqlParameter[] parameters = {
                                new SqlParameter{ParameterName="@LastUpdatePersonID",SqlDbType= SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID},
                                         new SqlParameter{ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=this.CurrentUserInfo.SchoolID}     
                                   };
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString(), parameters);
            }
        }

        void ICRUDable<MS46_SaleConsultInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element, so every entry must be a boxed Guid or null. An
            // entry of another type throws InvalidCastException while ToArray runs, before any SQL
            // is built.
            Guid?[] pKeyList = pIDs.Cast<Guid?>().ToArray();
            Delete(pKeyList, pTran);

        }

        void ICRUDable<MS46_SaleConsultInfo>.Delete(object[] pIDs)
        {
            Guid?[] pKeyList = pIDs.Cast<Guid?>().ToArray();
            // Same conversion as the transactional form, then the batch runs without a
            // transaction.
            Delete(pKeyList, null);
        }

        #region IQueryable<MS46_SaleConsultInfo> 成员

        /// <summary>
        /// 根据查询条件进行查询
        /// </summary>
        /// <param name="pWhereConditions"></param>
        /// <param name="pOrderBys"></param>
        /// <returns></returns>
        public MS46_SaleConsultInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder sbSql = new StringBuilder();
            // The base filter limits the result to live rows of the current school. The text
            // SQLUtil generates for the conditions and the ordering is appended directly after it,
            // with no separator added here.
            sbSql.AppendFormat("select * from [MS46_SaleConsult] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
            sbSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sbSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<MS46_SaleConsultInfo> entityList = new List<MS46_SaleConsultInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                // Each row goes through Load, so an empty match gives an empty array rather than
                // null.
                while (reader.Read())
                {
                    MS46_SaleConsultInfo pInstance;
                    Load(reader, out pInstance);
                    entityList.Add(pInstance);
                }
            }
            return entityList.ToArray();
        }

        /// <summary>
        /// 获得一个分页数据
        /// </summary>
        /// <param name="pWhereConditions">条件数组</param>
        /// <param name="pOrderBys">排序表达式数组</param>
        /// <param name="pPageSize">页面大小</param>
        /// <param name="pCurrentPageIndex">当前页号</param>
        /// <returns></returns>
        public PagedQueryResult<MS46_SaleConsultInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder sbSql = new StringBuilder();
            StringBuilder sbCount = new StringBuilder();

            // The data query and the count query start from the same live-row, current-school
            // filter and receive identical condition text below, so RowCount counts exactly the
            // set being paged.
            sbSql.AppendFormat("select * from [MS46_SaleConsult]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            sbCount.AppendFormat("select count(1) from [MS46_SaleConsult]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                // Each condition's expression is joined with " and ", whereas Query passes its
                // array to SQLUtil.GenerateWhereSentence. A null or empty array adds nothing,
                // leaving only the base filter.
                foreach (IWhereCondition item in pWhereConditions)
                {
                    sbSql.AppendFormat(" and {0}", item.GetExpression());
                    sbCount.AppendFormat(" and {0}", item.GetExpression());
                }
            }
            StringBuilder sbOrderBy = new StringBuilder();
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy item in pOrderBys)
                {
                    // Field names are wrapped in brackets with any "]" doubled, so a name such as
                    // a]b becomes [a]]b] and stays one quoted identifier. Any direction other than
                    // Asc is written as desc.
                    sbOrderBy.AppendFormat("[{0}] {1},", (item.FieldName ?? "").Replace("]", "]]"), item.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Removes the comma after the last sort term, so "[Stage] asc,[TID] desc," becomes
                // "[Stage] asc,[TID] desc".
                sbOrderBy.Remove(sbOrderBy.Length - 1, 1);
            }
            else
            {
                // row_number() needs an ORDER BY to number rows, so without sort terms the rows
                // are numbered by TID in descending order.
                sbOrderBy.Append("[TID] desc");
            }


            // The filtered query is wrapped twice: alias t holds the filtered rows, and the middle
            // select numbers them as ___rn in the requested order, so the outer WHERE can pick a
            // page by number range.
            sbSql.Insert(0, "select * from (select row_number() over(order by " + sbOrderBy.ToString() + ") as ___rn,* from (");
            // Page indexes start at 0: with pPageSize 20 and pCurrentPageIndex 2 the bounds are
            // ___rn > 40 and ___rn <= 60, which selects rows 41 to 60. Both bounds are computed in
            // int arithmetic.
            sbSql.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS46_SaleConsultInfo> result = new PagedQueryResult<MS46_SaleConsultInfo>();
            List<MS46_SaleConsultInfo> entityList = new List<MS46_SaleConsultInfo>();
            // The outer select * also returns the ___rn column; Load reads columns by name, so it
            // ignores ___rn.
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    MS46_SaleConsultInfo pInstance;
                    Load(reader, out pInstance);
                    entityList.Add(pInstance);
                }
            }
            result.Entities = entityList.ToArray();
            // The count runs as a second round trip after the page has been read. It gives the
            // number of matching rows across all pages, not the number of entities on this page.
            int rowsCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(sbCount.ToString()));
            result.RowCount = rowsCount;

            int remain = 0;
            // DivRem gives the quotient and remainder of rowsCount / pPageSize, and any remainder
            // adds one page: 45 rows with size 20 give 2 remainder 5, so PageCount is 3; 40 rows
            // give exactly 2; 0 rows give 0. A pPageSize of 0 throws DivideByZeroException here,
            // after both queries have already run.
            result.PageCount = System.Math.DivRem(rowsCount, pPageSize, out remain);
            if (remain > 0)
            {
                result.PageCount++;
            }
            return result;
        }

        /// <summary>
        /// 根据一个实体实例获得对应的数据集合
        /// </summary>
        /// <param name="pQueryEntity">实体类型的查询条件实例</param>
        /// <param name="pOrderBys">排序表达式</param>
        /// <returns></returns>
        public MS46_SaleConsultInfo[] QueryByEntity(MS46_SaleConsultInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Non-null properties of the sample become equality conditions, and Query then adds
            // its live-row, current-school filter. SchoolID and IsDelete on the sample therefore
            // have no effect.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);

            return Query(whereConditions, pOrderBys);
        }

        /// <summary>
        /// 根据实体进行分页查询
        /// </summary>
        /// <param name="pQueryEntity">实体类型的查询条件实例</param>
        /// <param name="pOrderBys">排序表达式数组</param>
        /// <param name="pPageSize">页面大小</param>
        /// <param name="pCurrentPageIndex">当前页号</param>
        /// <returns></returns>
        public PagedQueryResult<MS46_SaleConsultInfo> PagedQueryByEntity(MS46_SaleConsultInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion as QueryByEntity, but the conditions reach PagedQuery, which joins
            // each expression with " and " itself.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 根据实体生成查询条件
        /// </summary>
        /// <param name="pQueryEntity"></param>
        /// <returns></returns>
        public static IWhereCondition[] GetWhereConditionByEntity(MS46_SaleConsultInfo pQueryEntity)
        {
            // Each non-null property of the sample adds one EqualsCondition named after its
            // column. A sample with nothing set returns an empty array and so adds no filter.
            // SchoolID and IsDelete have no block here. The sample must not be null, since its
            // properties are read without a check.
            List<EqualsCondition> whereConditions = new List<EqualsCondition>();
            if (pQueryEntity.TID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.CustomSource != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "CustomSource", Value = pQueryEntity.CustomSource });
            }
            if (pQueryEntity.OrderNo != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "OrderNo", Value = pQueryEntity.OrderNo });
            }
            if (pQueryEntity.StudentID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "StudentID", Value = pQueryEntity.StudentID });
            }
            if (pQueryEntity.StudentName != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "StudentName", Value = pQueryEntity.StudentName });
            }
            if (pQueryEntity.Sex != null)
            {
                // Only null is skipped, so a sample whose Sex is 0 still adds a condition on Sex.
                whereConditions.Add(new EqualsCondition() { FieldName = "Sex", Value = pQueryEntity.Sex });
            }
            if (pQueryEntity.ParentName != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "ParentName", Value = pQueryEntity.ParentName });
            }
            if (pQueryEntity.ParentTel != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "ParentTel", Value = pQueryEntity.ParentTel });
            }
            if (pQueryEntity.ParentMobile != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "ParentMobile", Value = pQueryEntity.ParentMobile });
            }
            if (pQueryEntity.Birthday != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "Birthday", Value = pQueryEntity.Birthday });
            }
            if (pQueryEntity.ChannelID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "ChannelID", Value = pQueryEntity.ChannelID });
            }
            if (pQueryEntity.ConsultType != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "ConsultType", Value = pQueryEntity.ConsultType });
            }
            if (pQueryEntity.IntentionLevel != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "IntentionLevel", Value = pQueryEntity.IntentionLevel });
            }
            if (pQueryEntity.Content != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "Content", Value = pQueryEntity.Content });
            }
            if (pQueryEntity.FollowPersonID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "FollowPersonID", Value = pQueryEntity.FollowPersonID });
            }
            if (pQueryEntity.FollowType != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "FollowType", Value = pQueryEntity.FollowType });
            }
            if (pQueryEntity.ListCourseID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "ListCourseID", Value = pQueryEntity.ListCourseID });
            }
            if (pQueryEntity.ListCourseName != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "ListCourseName", Value = pQueryEntity.ListCourseName });
            }
            if (pQueryEntity.OldSchoolName != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "OldSchoolName", Value = pQueryEntity.OldSchoolName });
            }
            if (pQueryEntity.InvitationPerson != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "InvitationPerson", Value = pQueryEntity.InvitationPerson });
            }
            if (pQueryEntity.Stage != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "Stage", Value = pQueryEntity.Stage });
            }
            if (pQueryEntity.FollowDate != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "FollowDate", Value = pQueryEntity.FollowDate });
            }
            if (pQueryEntity.IntroducePersonID != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "IntroducePersonID", Value = pQueryEntity.IntroducePersonID });
            }
            if (pQueryEntity.CallNum != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "CallNum", Value = pQueryEntity.CallNum });
            }
            if (pQueryEntity.LastFollowDate != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "LastFollowDate", Value = pQueryEntity.LastFollowDate });
            }
            if (pQueryEntity.ShareDate != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "ShareDate", Value = pQueryEntity.ShareDate });
            }
            if (pQueryEntity.LastFollowType != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "LastFollowType", Value = pQueryEntity.LastFollowType });
            }
            if (pQueryEntity.LastFollowContent != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "LastFollowContent", Value = pQueryEntity.LastFollowContent });
            }
            if (pQueryEntity.WeChatNo != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "WeChatNo", Value = pQueryEntity.WeChatNo });
            }
            if (pQueryEntity.Institution != null)
            {
                whereConditions.Add(new EqualsCondition() { FieldName = "Institution", Value = pQueryEntity.Institution });
            }
            // The EqualsCondition[] produced by ToArray is returned as IWhereCondition[] through
            // array covariance. Storing a different IWhereCondition type into the returned array
            // therefore throws ArrayTypeMismatchException.
            return whereConditions.ToArray();
        }

        #endregion

        /// <summary>
        /// 装载实体
        /// </summary>
        /// <param name="pReader">包含实体信息的SqlDataReader实例</param>
        /// <param name="pInstance">要装载的实体</param>
        public static void Load(IDataReader pReader, out MS46_SaleConsultInfo pInstance)
        {
            // A fresh instance is created for every row, so results never share entity objects.
            // Its persistence handle is attached and loaded before any property is assigned from
            // the reader.
            pInstance = new MS46_SaleConsultInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
            // Each column is compared with DBNull.Value first, because a database NULL arrives as
            // DBNull and the cast would throw; a NULL leaves the property at its default. The
            // casts are exact unboxing, so TID must come back as a Guid, the int? fields as Int32
            // and the date fields as DateTime.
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
                // IsDelete is loaded as well, so results from GetAll(true) let a caller tell
                // soft-deleted rows (1) from live ones (0).
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            }
            if (pReader["CustomSource"] != DBNull.Value)
            {
                pInstance.CustomSource = (string)pReader["CustomSource"];
            }
            if (pReader["OrderNo"] != DBNull.Value)
            {
                pInstance.OrderNo = (string)pReader["OrderNo"];
            }
            if (pReader["StudentID"] != DBNull.Value)
            {
                pInstance.StudentID = (string)pReader["StudentID"];
            }
            if (pReader["StudentName"] != DBNull.Value)
            {
                pInstance.StudentName = (string)pReader["StudentName"];
            }
            if (pReader["Sex"] != DBNull.Value)
            {
                pInstance.Sex = (int?)pReader["Sex"];
            }
            if (pReader["ParentName"] != DBNull.Value)
            {
                pInstance.ParentName = (string)pReader["ParentName"];
            }
            if (pReader["ParentTel"] != DBNull.Value)
            {
                pInstance.ParentTel = (string)pReader["ParentTel"];
            }
            if (pReader["ParentMobile"] != DBNull.Value)
            {
                pInstance.ParentMobile = (string)pReader["ParentMobile"];
            }
            if (pReader["Birthday"] != DBNull.Value)
            {
                // Birthday is read as a string, not a date, which matches the VarChar parameter
                // used when it is written.
                pInstance.Birthday = (string)pReader["Birthday"];
            }
            if (pReader["ChannelID"] != DBNull.Value)
            {
                pInstance.ChannelID = (int?)pReader["ChannelID"];
            }
            if (pReader["ConsultType"] != DBNull.Value)
            {
                pInstance.ConsultType = (int?)pReader["ConsultType"];
            }
            if (pReader["IntentionLevel"] != DBNull.Value)
            {
                pInstance.IntentionLevel = (int?)pReader["IntentionLevel"];
            }
            if (pReader["Content"] != DBNull.Value)
            {
                pInstance.Content = (string)pReader["Content"];
            }
            if (pReader["FollowPersonID"] != DBNull.Value)
            {
                pInstance.FollowPersonID = (string)pReader["FollowPersonID"];
            }
            if (pReader["FollowType"] != DBNull.Value)
            {
                pInstance.FollowType = (int?)pReader["FollowType"];
            }
            if (pReader["ListCourseID"] != DBNull.Value)
            {
                pInstance.ListCourseID = (string)pReader["ListCourseID"];
            }
            if (pReader["ListCourseName"] != DBNull.Value)
            {
                pInstance.ListCourseName = (string)pReader["ListCourseName"];
            }
            if (pReader["OldSchoolName"] != DBNull.Value)
            {
                pInstance.OldSchoolName = (string)pReader["OldSchoolName"];
            }
            if (pReader["InvitationPerson"] != DBNull.Value)
            {
                pInstance.InvitationPerson = (string)pReader["InvitationPerson"];
            }
            if (pReader["Stage"] != DBNull.Value)
            {
                pInstance.Stage = (string)pReader["Stage"];
            }
            if (pReader["FollowDate"] != DBNull.Value)
            {
                pInstance.FollowDate = (DateTime?)pReader["FollowDate"];
            }
            if (pReader["IntroducePersonID"] != DBNull.Value)
            {
                pInstance.IntroducePersonID = (string)pReader["IntroducePersonID"];
            }
            if (pReader["CallNum"] != DBNull.Value)
            {
                pInstance.CallNum = (int?)pReader["CallNum"];
            }
            if (pReader["LastFollowDate"] != DBNull.Value)
            {
                pInstance.LastFollowDate = (DateTime?)pReader["LastFollowDate"];
            }
            if (pReader["ShareDate"] != DBNull.Value)
            {
                pInstance.ShareDate = (DateTime?)pReader["ShareDate"];
            }
            if (pReader["LastFollowType"] != DBNull.Value)
            {
                pInstance.LastFollowType = (int?)pReader["LastFollowType"];
            }
            if (pReader["LastFollowContent"] != DBNull.Value)
            {
                pInstance.LastFollowContent = (string)pReader["LastFollowContent"];
            }
            if (pReader["WeChatNo"] != DBNull.Value)
            {
                pInstance.WeChatNo = (string)pReader["WeChatNo"];
            }
            // Every column is read by name, so the result set must contain all 36 columns; the
            // select * used by each reader here supplies them, and extra columns are ignored.
            if (pReader["Institution"] != DBNull.Value)
            {
                pInstance.Institution = (string)pReader["Institution"];
            }
        }

        /// <summary>
        /// Unlike the other keyed reads, an empty list applies no key filter at all, so it returns
        /// every live row of the current school rather than none. For ["a","b"] the filter becomes
        /// " and TID in ('a','b')".
        /// </summary>
        public MS46_SaleConsultInfo[] QueryByListTID(List<string> listTID)
        {
            string selectStr = "";
            if (listTID.Count > 0)
            {
                selectStr += " and TID in (";
                for (int i = 0; i < listTID.Count; i++)
                {
                    if (i != 0)
                    {
                        selectStr += ",";
                    }
                    // Doubling each single quote keeps an entry inside its literal, so o'x is
                    // written as 'o''x'; null entries are written as an empty literal.
                    selectStr += "'" + (listTID[i] ?? "").Replace("'", "''") + "'";
                }
                selectStr += ")";
            }

            StringBuilder sbSql = new StringBuilder();
            // No ORDER BY is added, so the result does not follow the order of listTID. Keys that
            // match no live row of the school are simply absent, and keys repeated in the list do
            // not produce duplicate rows.
            sbSql.AppendFormat("select * from [MS46_SaleConsult] where [IsDelete]=0 and [SchoolID]='{0}'  {1}", this.CurrentUserInfo.SchoolID, selectStr);


            List<MS46_SaleConsultInfo> entityList = new List<MS46_SaleConsultInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sbSql.ToString()))
            {
                while (reader.Read())
                {
                    MS46_SaleConsultInfo pInstance;
                    Load(reader, out pInstance);
                    entityList.Add(pInstance);
                }
            }
            return entityList.ToArray();
        }
    }
}
