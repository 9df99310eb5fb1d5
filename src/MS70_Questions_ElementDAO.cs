/*
 * Reads and writes rows of the MS70_Questions_Element table for the school of the current user.
 * Most statements filter on that user's SchoolID, and the insert and update paths also stamp the
 * user's PersonID and the current time. Reads go through SQLHelper readers, and each row becomes
 * an entity through the static Load method, which GetByID, GetAll, Query and PagedQuery all share.
 * Deletes never remove rows: they set IsDelete to 1, and every read except GetAll(true) skips
 * those rows. Most write methods come in pairs, with and without a transaction. Three batch
 * helpers at the end take comma-separated TID strings and soft-delete or enable rows in this table
 * and in linked tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

using DALMERO.DAL.Base;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL
{

    /// <summary>
    /// 数据访问:MS70_Questions_Element
    /// </summary>
    public class MS70_Questions_ElementDAO : BaseWSDAO, DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS70_Questions_ElementInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<DALMERO.Entity.MS70_Questions_ElementInfo>
    {
        #region default constructor
        /// <summary>
        /// CurrentUserInfo comes from the base class and supplies the SchoolID and PersonID that
        /// scope or stamp each statement, so an instance stays bound to the user it was built with.
        /// </summary>
        public MS70_Questions_ElementDAO(DALMERO.Utility.WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }
        #endregion

        #region ICRUDable 成员

        /// <summary>
        /// Runs the insert on its own, outside any caller transaction; the stamping rules are in
        /// the overload below.
        /// </summary>
        public void Create(DALMERO.Entity.MS70_Questions_ElementInfo pEntity)
        {
            Create(pEntity, null);
        }

        /// <summary>
        /// Inserts one row with all twenty-five columns. TID is not generated here and is inserted
        /// exactly as the entity holds it.
        /// </summary>
        public void Create(DALMERO.Entity.MS70_Questions_ElementInfo pEntity, System.Data.IDbTransaction pTran)
        {
            // A null entity is rejected before anything is stamped or sent to the database.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // The scope and audit fields are overwritten from the current user before the SQL is
            // built, so any SchoolID, create stamp, update stamp or IsDelete value set by the
            // caller is discarded. The entity object itself is changed, so the caller sees these
            // new values after the call.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // CreateDateTime and LastUpdateDateTime come from two separate reads of DateTime.Now
            // and can differ by a few ticks. Both use the application server's local clock, while
            // the delete paths take their time from the database's getdate().
            pEntity.CreateDateTime = System.DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            // New rows always start live with IsDelete 0, which is the value the read methods
            // filter on.
            pEntity.IsDelete = 0;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [MS70_Questions_Element](");
            // The column list, the values list and the parameters array below must stay in the
            // same order, because the values are assigned to the parameters by array index rather
            // than by name.
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[EN_Title],[CN_Title],[Qs_Img],[Qs_Audio],[word_type],[name_type],[vowel_type],[consonant_type],[tense_type],[voice_type],[sentence_type],[theme_type],[scene_type],[edition_type],[Qs_Mode],[Label],[Remark],[LanguageKey])");
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@EN_Title,@CN_Title,@Qs_Img,@Qs_Audio,@word_type,@name_type,@vowel_type,@consonant_type,@tense_type,@voice_type,@sentence_type,@theme_type,@scene_type,@edition_type,@Qs_Mode,@Label,@Remark,@LanguageKey);");
            // Sizes follow the column types: 16 bytes for the uniqueidentifier, 8 for datetime and
            // 4 for int. The Text-typed parameters take no size.
            SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@EN_Title", SqlDbType.Text),
					new SqlParameter("@CN_Title", SqlDbType.Text),
					new SqlParameter("@Qs_Img", SqlDbType.VarChar,250),
					new SqlParameter("@Qs_Audio", SqlDbType.VarChar,250),
					new SqlParameter("@word_type", SqlDbType.VarChar,50),
					new SqlParameter("@name_type", SqlDbType.VarChar,50),
					new SqlParameter("@vowel_type", SqlDbType.VarChar,50),
					new SqlParameter("@consonant_type", SqlDbType.VarChar,50),
					new SqlParameter("@tense_type", SqlDbType.VarChar,50),
					new SqlParameter("@voice_type", SqlDbType.VarChar,50),
					new SqlParameter("@sentence_type", SqlDbType.VarChar,50),
					new SqlParameter("@theme_type", SqlDbType.VarChar,50),
					new SqlParameter("@scene_type", SqlDbType.VarChar,50),
					new SqlParameter("@edition_type", SqlDbType.VarChar,50),
					new SqlParameter("@Qs_Mode", SqlDbType.VarChar,50),
					new SqlParameter("@Label", SqlDbType.Text),
					new SqlParameter("@Remark", SqlDbType.VarChar,500),
					new SqlParameter("@LanguageKey", SqlDbType.VarChar,50)};
            // Index n here must match the nth parameter declared above. Adding a column in the
            // middle of the list means renumbering every later assignment.
            parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.EN_Title;
            parameters[8].Value = pEntity.CN_Title;
            parameters[9].Value = pEntity.Qs_Img;
            parameters[10].Value = pEntity.Qs_Audio;
            parameters[11].Value = pEntity.word_type;
            parameters[12].Value = pEntity.name_type;
            parameters[13].Value = pEntity.vowel_type;
            parameters[14].Value = pEntity.consonant_type;
            parameters[15].Value = pEntity.tense_type;
            parameters[16].Value = pEntity.voice_type;
            parameters[17].Value = pEntity.sentence_type;
            parameters[18].Value = pEntity.theme_type;
            parameters[19].Value = pEntity.scene_type;
            parameters[20].Value = pEntity.edition_type;
            parameters[21].Value = pEntity.Qs_Mode;
            parameters[22].Value = pEntity.Label;
            parameters[23].Value = pEntity.Remark;
            parameters[24].Value = pEntity.LanguageKey;
            // A given transaction is cast to SqlTransaction, so any other IDbTransaction
            // implementation raises InvalidCastException. Without a transaction the helper runs
            // the statement on its own.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// Returns null in four cases: a null id, an id that is not in the table, a soft-deleted
        /// row, and a row that belongs to another school.
        /// </summary>
        public DALMERO.Entity.MS70_Questions_ElementInfo GetByID(Guid? pID)
        {
            if (!pID.HasValue)
            {
                return null;
            }
            string id = pID.ToString();
            StringBuilder strSql = new StringBuilder();
            // Both the deleted flag and the current school are part of the filter, so the lookup
            // only sees live rows of this school.
            strSql.AppendFormat("select * from [MS70_Questions_Element] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id, base.CurrentUserInfo.SchoolID);
            DALMERO.Entity.MS70_Questions_ElementInfo result = null;
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // Only the first row is loaded, because the break ends the loop after it. The
                // using block disposes the reader in either case.
                while (reader.Read())
                {
                    Load(reader, out result);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// The object argument is unboxed to Guid?. A boxed Guid or a null both work, and a null
        /// leads to the null result above. Any other type throws InvalidCastException.
        /// </summary>
        DALMERO.Entity.MS70_Questions_ElementInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS70_Questions_ElementInfo>.GetByID(object pID)
        {
            Guid? tempID = (Guid?)pID;
            return GetByID(tempID);
        }

        /// <summary>
        /// 获取所有数据
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已经被标记为删除的数据.</param>
        /// <returns>对象数组.</returns>
        public DALMERO.Entity.MS70_Questions_ElementInfo[] GetAll(bool pIncludeDeleted)
        {

            // Both branches keep the school filter. pIncludeDeleted only drops the IsDelete=0
            // test, and 1=1 holds the place of that condition.
            StringBuilder strSql = new StringBuilder();
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [MS70_Questions_Element] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [MS70_Questions_Element] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            // No order by is added, so rows arrive in whatever order the database returns them.
            List<DALMERO.Entity.MS70_Questions_ElementInfo> result = new List<DALMERO.Entity.MS70_Questions_ElementInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    DALMERO.Entity.MS70_Questions_ElementInfo tmpEntity;
                    Load(reader, out tmpEntity);
                    result.Add(tmpEntity);
                }
            }
            // A school with no matching rows yields an empty array, not null.
            return result.ToArray();
        }

        /// <summary>
        /// 默认情况下是不包含已经标记为删除的数据.
        /// </summary>
        /// <returns>对象数组.</returns>
        public DALMERO.Entity.MS70_Questions_ElementInfo[] GetAll()
        {
            // Excludes soft-deleted rows, matching what GetByID and the query methods do.
            return GetAll(false);
        }

        /// <summary>
        /// Replaces every editable column, so null properties are sent as they stand. SchoolID is
        /// set on the entity, and the where clause matches on TID and that school.
        /// </summary>
        public void Update(DALMERO.Entity.MS70_Questions_ElementInfo pEntity, System.Data.IDbTransaction pTran)
        {
            // A null entity throws before any stamps are changed.
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // Only the update stamps are refreshed. The create stamps and IsDelete are not in the
            // set list, so an update leaves a soft-deleted row deleted.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS70_Questions_Element] set ");
            // Twenty columns are set here. CreateDateTime, CreatePersonID, SchoolID, IsDelete and
            // TID keep their stored values.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[EN_Title]=@EN_Title,[CN_Title]=@CN_Title,[Qs_Img]=@Qs_Img,[Qs_Audio]=@Qs_Audio,[word_type]=@word_type,[name_type]=@name_type,[vowel_type]=@vowel_type,[consonant_type]=@consonant_type,[tense_type]=@tense_type,[voice_type]=@voice_type,[sentence_type]=@sentence_type,[theme_type]=@theme_type,[scene_type]=@scene_type,[edition_type]=@edition_type,[Qs_Mode]=@Qs_Mode,[Label]=@Label,[Remark]=@Remark,[LanguageKey]=@LanguageKey");
            // A TID that belongs to another school matches no row. The statement then completes
            // without error and changes nothing.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@EN_Title", SqlDbType.Text),
					new SqlParameter("@CN_Title", SqlDbType.Text),
					new SqlParameter("@Qs_Img", SqlDbType.VarChar,250),
					new SqlParameter("@Qs_Audio", SqlDbType.VarChar,250),
					new SqlParameter("@word_type", SqlDbType.VarChar,50),
					new SqlParameter("@name_type", SqlDbType.VarChar,50),
					new SqlParameter("@vowel_type", SqlDbType.VarChar,50),
					new SqlParameter("@consonant_type", SqlDbType.VarChar,50),
					new SqlParameter("@tense_type", SqlDbType.VarChar,50),
					new SqlParameter("@voice_type", SqlDbType.VarChar,50),
					new SqlParameter("@sentence_type", SqlDbType.VarChar,50),
					new SqlParameter("@theme_type", SqlDbType.VarChar,50),
					new SqlParameter("@scene_type", SqlDbType.VarChar,50),
					new SqlParameter("@edition_type", SqlDbType.VarChar,50),
					new SqlParameter("@Qs_Mode", SqlDbType.VarChar,50),
					new SqlParameter("@Label", SqlDbType.Text),
					new SqlParameter("@Remark", SqlDbType.VarChar,500),
					new SqlParameter("@LanguageKey", SqlDbType.VarChar,50),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
            // SqlClient binds parameters by name, so their order matters only for these index
            // assignments. Indexes 0 to 19 feed the set list, and 20 and 21 feed the where clause.
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.EN_Title;
            parameters[3].Value = pEntity.CN_Title;
            parameters[4].Value = pEntity.Qs_Img;
            parameters[5].Value = pEntity.Qs_Audio;
            parameters[6].Value = pEntity.word_type;
            parameters[7].Value = pEntity.name_type;
            parameters[8].Value = pEntity.vowel_type;
            parameters[9].Value = pEntity.consonant_type;
            parameters[10].Value = pEntity.tense_type;
            parameters[11].Value = pEntity.voice_type;
            parameters[12].Value = pEntity.sentence_type;
            parameters[13].Value = pEntity.theme_type;
            parameters[14].Value = pEntity.scene_type;
            parameters[15].Value = pEntity.edition_type;
            parameters[16].Value = pEntity.Qs_Mode;
            parameters[17].Value = pEntity.Label;
            parameters[18].Value = pEntity.Remark;
            parameters[19].Value = pEntity.LanguageKey;
            parameters[20].Value = pEntity.TID;
            parameters[21].Value = pEntity.SchoolID;
            // Same transaction rule as Create: the statement joins pTran when one is given.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// Full update outside any transaction.
        /// </summary>
        public void Update(DALMERO.Entity.MS70_Questions_ElementInfo pEntity)
        {
            Update(pEntity, null);
        }

        /// <summary>
        /// Writes only the columns whose entity property is non-null. The set list and its
        /// parameter list are built together, so the two stay in step. A null property leaves the
        /// stored value as it is instead of clearing it.
        /// </summary>
        public void UpdateNotNull(DALMERO.Entity.MS70_Questions_ElementInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // The stamps are set before the null checks, so the LastUpdateDateTime and
            // LastUpdatePersonID branches below see the values just assigned.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            bool hasColumnToBeUpadate = false;
            List<SqlParameter> sqlParaList = new List<SqlParameter>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS70_Questions_Element] set ");
            // Each block below follows one pattern: append "column=@param," with a trailing comma,
            // create the matching parameter with the same type and size that Update uses, and add
            // it to the list.
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter paraLastUpdateDateTime = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                paraLastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
                sqlParaList.Add(paraLastUpdateDateTime);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter paraLastUpdatePersonID = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                paraLastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
                sqlParaList.Add(paraLastUpdatePersonID);
                hasColumnToBeUpadate = true;
            }
            // Only null skips a column. Any other value is written, whatever its content.
            if (pEntity.EN_Title != null)
            {
                strSql.Append("[EN_Title]=@EN_Title,");
                SqlParameter paraEN_Title = new SqlParameter("@EN_Title", SqlDbType.Text);
                paraEN_Title.Value = pEntity.EN_Title;
                sqlParaList.Add(paraEN_Title);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.CN_Title != null)
            {
                strSql.Append("[CN_Title]=@CN_Title,");
                SqlParameter paraCN_Title = new SqlParameter("@CN_Title", SqlDbType.Text);
                paraCN_Title.Value = pEntity.CN_Title;
                sqlParaList.Add(paraCN_Title);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.Qs_Img != null)
            {
                strSql.Append("[Qs_Img]=@Qs_Img,");
                SqlParameter paraQs_Img = new SqlParameter("@Qs_Img", SqlDbType.VarChar, 250);
                paraQs_Img.Value = pEntity.Qs_Img;
                sqlParaList.Add(paraQs_Img);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.Qs_Audio != null)
            {
                strSql.Append("[Qs_Audio]=@Qs_Audio,");
                SqlParameter paraQs_Audio = new SqlParameter("@Qs_Audio", SqlDbType.VarChar, 250);
                paraQs_Audio.Value = pEntity.Qs_Audio;
                sqlParaList.Add(paraQs_Audio);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.word_type != null)
            {
                strSql.Append("[word_type]=@word_type,");
                SqlParameter paraword_type = new SqlParameter("@word_type", SqlDbType.VarChar, 50);
                paraword_type.Value = pEntity.word_type;
                sqlParaList.Add(paraword_type);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.name_type != null)
            {
                strSql.Append("[name_type]=@name_type,");
                SqlParameter paraname_type = new SqlParameter("@name_type", SqlDbType.VarChar, 50);
                paraname_type.Value = pEntity.name_type;
                sqlParaList.Add(paraname_type);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.vowel_type != null)
            {
                strSql.Append("[vowel_type]=@vowel_type,");
                SqlParameter paravowel_type = new SqlParameter("@vowel_type", SqlDbType.VarChar, 50);
                paravowel_type.Value = pEntity.vowel_type;
                sqlParaList.Add(paravowel_type);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.consonant_type != null)
            {
                strSql.Append("[consonant_type]=@consonant_type,");
                SqlParameter paraconsonant_type = new SqlParameter("@consonant_type", SqlDbType.VarChar, 50);
                paraconsonant_type.Value = pEntity.consonant_type;
                sqlParaList.Add(paraconsonant_type);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.tense_type != null)
            {
                strSql.Append("[tense_type]=@tense_type,");
                SqlParameter paratense_type = new SqlParameter("@tense_type", SqlDbType.VarChar, 50);
                paratense_type.Value = pEntity.tense_type;
                sqlParaList.Add(paratense_type);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.voice_type != null)
            {
                strSql.Append("[voice_type]=@voice_type,");
                SqlParameter paravoice_type = new SqlParameter("@voice_type", SqlDbType.VarChar, 50);
                paravoice_type.Value = pEntity.voice_type;
                sqlParaList.Add(paravoice_type);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.sentence_type != null)
            {
                strSql.Append("[sentence_type]=@sentence_type,");
                SqlParameter parasentence_type = new SqlParameter("@sentence_type", SqlDbType.VarChar, 50);
                parasentence_type.Value = pEntity.sentence_type;
                sqlParaList.Add(parasentence_type);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.theme_type != null)
            {
                strSql.Append("[theme_type]=@theme_type,");
                SqlParameter paratheme_type = new SqlParameter("@theme_type", SqlDbType.VarChar, 50);
                paratheme_type.Value = pEntity.theme_type;
                sqlParaList.Add(paratheme_type);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.scene_type != null)
            {
                strSql.Append("[scene_type]=@scene_type,");
                SqlParameter parascene_type = new SqlParameter("@scene_type", SqlDbType.VarChar, 50);
                parascene_type.Value = pEntity.scene_type;
                sqlParaList.Add(parascene_type);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.edition_type != null)
            {
                strSql.Append("[edition_type]=@edition_type,");
                SqlParameter paraedition_type = new SqlParameter("@edition_type", SqlDbType.VarChar, 50);
                paraedition_type.Value = pEntity.edition_type;
                sqlParaList.Add(paraedition_type);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.Qs_Mode != null)
            {
                strSql.Append("[Qs_Mode]=@Qs_Mode,");
                SqlParameter paraQs_Mode = new SqlParameter("@Qs_Mode", SqlDbType.VarChar, 50);
                paraQs_Mode.Value = pEntity.Qs_Mode;
                sqlParaList.Add(paraQs_Mode);
                hasColumnToBeUpadate = true;
            }
            // Label is sent as Text with no size, like the two title columns, while the varchar
            // columns carry their declared lengths.
            if (pEntity.Label != null)
            {
                strSql.Append("[Label]=@Label,");
                SqlParameter paraLabel = new SqlParameter("@Label", SqlDbType.Text);
                paraLabel.Value = pEntity.Label;
                sqlParaList.Add(paraLabel);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.Remark != null)
            {
                strSql.Append("[Remark]=@Remark,");
                SqlParameter paraRemark = new SqlParameter("@Remark", SqlDbType.VarChar, 500);
                paraRemark.Value = pEntity.Remark;
                sqlParaList.Add(paraRemark);
                hasColumnToBeUpadate = true;
            }
            if (pEntity.LanguageKey != null)
            {
                strSql.Append("[LanguageKey]=@LanguageKey,");
                SqlParameter paraLanguageKey = new SqlParameter("@LanguageKey", SqlDbType.VarChar, 50);
                paraLanguageKey.Value = pEntity.LanguageKey;
                sqlParaList.Add(paraLanguageKey);
                hasColumnToBeUpadate = true;
            }
            if (!hasColumnToBeUpadate)
            {
                return;
            }
            // Drops the trailing comma left by the last appended clause. For example, "set
            // [EN_Title]=@EN_Title,[Remark]=@Remark," becomes "set
            // [EN_Title]=@EN_Title,[Remark]=@Remark" before the where clause is added.
            strSql.Remove(strSql.Length - 1, 1);
            // Like Update, this statement is limited to the caller's school as well as the TID.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // The key parameters are added after all the set parameters. Binding is by name, so
            // their place in the list does not affect the statement.
            SqlParameter paraTID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            paraTID.Value = pEntity.TID;
            sqlParaList.Add(paraTID);
            SqlParameter paraSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // The school key is read straight from CurrentUserInfo, the same value copied onto the
            // entity above, with the ?? operator standing in for a null.
            paraSchoolID.Value = (object)base.CurrentUserInfo.SchoolID ?? string.Empty;
            sqlParaList.Add(paraSchoolID);
            // Runs inside pTran when given, otherwise on its own, as in the other write methods.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), sqlParaList.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), sqlParaList.ToArray());
            }
        }

        /// <summary>
        /// Partial update outside any transaction.
        /// </summary>
        public void UpdateNotNull(DALMERO.Entity.MS70_Questions_ElementInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
        }

        /// <summary>
        /// Soft-deletes one entity outside any transaction.
        /// </summary>
        public void Delete(DALMERO.Entity.MS70_Questions_ElementInfo pEntity)
        {
            Delete(pEntity, null);
        }

        /// <summary>
        /// An entity without a TID raises ArgumentException, whereas the Guid? overload quietly
        /// ignores a null id.
        /// </summary>
        public void Delete(DALMERO.Entity.MS70_Questions_ElementInfo pEntity, System.Data.IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            if (!pEntity.TID.HasValue)
            {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // Delegates to the id overload, which performs the actual soft delete.
            Delete(pEntity.TID, pTran);
        }

        public void Delete(Guid? pID, System.Data.IDbTransaction pTran)
        {
            // A null id returns without touching the database.
            if (!pID.HasValue)
            {
                return;
            }
            //删除元素库
            StringBuilder strSql = new StringBuilder();
            // The row is only flagged: IsDelete becomes 1, and the update stamps are refreshed
            // with the time from the database's getdate(). The school condition means an id from
            // another school updates nothing.
            strSql.AppendFormat("update [MS70_Questions_Element] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            // Parameters bind by name, so listing @TID last does not change the statement.
            SqlParameter[] parameters ={
									   new SqlParameter() {ParameterName="@LastUpdatePersonID",SqlDbType =SqlDbType.NVarChar,Size=50,Value =base.CurrentUserInfo.PersonID },
									   new SqlParameter() {ParameterName="@SchoolID",SqlDbType =SqlDbType.VarChar,Size=50 ,Value =base.CurrentUserInfo.SchoolID },
								       new SqlParameter(){ParameterName="@TID",SqlDbType =SqlDbType.UniqueIdentifier,Size=16,Value =pID},
                                       };
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// Unboxes the id to Guid?. A null object passes through to the no-op branch, and an object
        /// that is not a Guid throws InvalidCastException.
        /// </summary>
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS70_Questions_ElementInfo>.Delete(object pID, System.Data.IDbTransaction pTran)
        {
            Guid? tempID = (Guid?)pID;
            Delete(tempID, pTran);
        }

        public void Delete(DALMERO.Entity.MS70_Questions_ElementInfo[] pEntities, System.Data.IDbTransaction pTran)
        {
            // A null array throws NullReferenceException here when Length is read.
            Guid?[] pIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                // A null element throws ArgumentNullException before any SQL runs, so either every
                // entity is processed or none is.
                if (pEntities[i] == null)
                {
                    throw new System.ArgumentNullException("pEntity");
                }
                pIDs[i] = pEntities[i].TID;
            }
            // All collected TIDs go into one statement. An empty entity array becomes an empty id
            // array, which the overload below treats as nothing to do.
            Delete(pIDs, pTran);
        }

        public void Delete(DALMERO.Entity.MS70_Questions_ElementInfo[] pEntities)
        {
            Delete(pEntities, null);
        }

        /// <summary>
        /// Soft-deletes all the given ids outside any transaction.
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }

        public void Delete(Guid?[] pIDs, System.Data.IDbTransaction pTran)
        {
            // A null or empty array is a no-op. Otherwise all ids go into a single update
            // statement.
            if ((pIDs == null) || (pIDs.Length == 0))
            {
                return;
            }
            StringBuilder tIDs = new StringBuilder();
            // Each id is quoted and followed by a comma, so two ids a and b give 'a','b', with one
            // trailing comma.
            foreach (Guid? tempID in pIDs)
            {
                tIDs.AppendFormat("'{0}',", tempID.ToString());
            }
            //删除元素库
            StringBuilder strSql = new StringBuilder();
            // The Substring drops that trailing comma, producing in ('a','b'). The person and
            // school values are bound as parameters, and ids of another school's rows are left
            // untouched by the school condition.
            strSql.Append("update [MS70_Questions_Element] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + tIDs.ToString().Substring(0, tIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters ={ new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value =CurrentUserInfo.PersonID },
									   new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value =CurrentUserInfo.SchoolID }};
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }
        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS70_Questions_ElementInfo>.Delete(object[] pIDs, System.Data.IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes lazily, so a wrong element type throws InvalidCastException
            // inside ToArray, before the delete runs. A null pIDs throws ArgumentNullException
            // from Cast.
            Guid?[] tempIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(tempIDs, pTran);
        }

        void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS70_Questions_ElementInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above, run without a transaction.
            Guid?[] tempIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(tempIDs, null);
        }

        #endregion

        #region IQueryable 成员

        /// <summary>
        /// Always limited to live rows of the current school. Whatever SQLUtil generates for the
        /// conditions and the sort is appended directly after this fixed prefix.
        /// </summary>
        public DALMERO.Entity.MS70_Questions_ElementInfo[] Query(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("select * from [MS70_Questions_Element] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            strSql.Append(DALMERO.Infrastructure.Utility.DataAccess.Query.SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(DALMERO.Infrastructure.Utility.DataAccess.Query.SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<DALMERO.Entity.MS70_Questions_ElementInfo> result = new List<DALMERO.Entity.MS70_Questions_ElementInfo>();
            // Rows are loaded in reader order, so the result follows the generated sort when one
            // is given.
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    DALMERO.Entity.MS70_Questions_ElementInfo tmpEntity;
                    Load(reader, out tmpEntity);
                    result.Add(tmpEntity);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Builds two statements from the same filters: one numbers the rows and keeps a single
        /// page, and the other counts every matching row. pCurrentPageIndex is zero-based.
        /// </summary>
        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS70_Questions_ElementInfo> PagedQuery(DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] pWhereConditions, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder rowNumberSql = new StringBuilder();
            StringBuilder rowCountSql = new StringBuilder();
            rowNumberSql.AppendFormat("select * from [MS70_Questions_Element]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            rowCountSql.AppendFormat("select count(1) from [MS70_Questions_Element]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            // Each condition's expression is added with "and" to both statements, which keeps the
            // count in step with the paged rows. A null array adds nothing.
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition whereCondition in pWhereConditions)
                {
                    rowNumberSql.AppendFormat(" and {0}", whereCondition.GetExpression());
                    rowCountSql.AppendFormat(" and {0}", whereCondition.GetExpression());
                }
            }
            StringBuilder orderBySql = new StringBuilder();
            // Several sort fields are joined with commas. For example, Label asc and TID desc give
            // "[Label] asc,[TID] desc" once the trailing comma is removed.
            if ((pOrderBys != null) && (pOrderBys.Length > 0))
            {
                foreach (OrderBy item in pOrderBys)
                {
                    // Any direction other than Asc is written as desc.
                    orderBySql.AppendFormat("[{0}] {1},", item.FieldName, item.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                orderBySql.Remove(orderBySql.Length - 1, 1);
            }
            else
            {
                //如果没有指定排序，则为了能够正确的分页，使用TID来排序.
                orderBySql.Append("[TID] desc");
            }
            // The filtered query becomes an inner table, and row_number numbers its rows as ___rn,
            // starting at 1, in the chosen order. row_number() over needs an order by, and
            // orderBySql is never empty at this point.
            rowNumberSql.Insert(0, "select * from (select row_number() over(order by " + orderBySql.ToString() + ") as ___rn,* from (");
            // The window keeps ___rn in the range from size*index, exclusive, to size*(index+1),
            // inclusive. With pPageSize 10 and pCurrentPageIndex 2, that is rows 21 to 30, the
            // third page. An index past the last page yields an empty array.
            rowNumberSql.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            #region query
            DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS70_Questions_ElementInfo> result = new DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS70_Questions_ElementInfo>();
            List<DALMERO.Entity.MS70_Questions_ElementInfo> list = new List<DALMERO.Entity.MS70_Questions_ElementInfo>();
            // Only the page's rows are read. The extra ___rn column does no harm, because Load
            // reads columns by name.
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(rowNumberSql.ToString()))
            {
                while (reader.Read())
                {
                    DALMERO.Entity.MS70_Questions_ElementInfo tmpEntity;
                    Load(reader, out tmpEntity);
                    list.Add(tmpEntity);
                }
            }
            result.Entities = list.ToArray();
            // The count runs as a second statement after the page has been read, and its scalar
            // result is converted with Convert.ToInt32.
            int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(rowCountSql.ToString()));
            result.RowCount = rowCount;
            int remainder = 0;
            // DivRem gives the number of whole pages and the leftover rows. For example, 25 rows
            // with a page size of 10 give 2 pages and a remainder of 5, which adds a third page. A
            // page size of 0 makes DivRem throw DivideByZeroException after both queries have
            // already run.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out remainder);
            if (remainder > 0)
            {
                result.PageCount++;
            }
            // Entities holds only the current page, while RowCount and PageCount describe every
            // matching row.
            return result;
            #endregion
        }

        public DALMERO.Entity.MS70_Questions_ElementInfo[] QueryByEntity(DALMERO.Entity.MS70_Questions_ElementInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys)
        {
            // Each non-null property of the sample entity becomes an equality condition. The
            // school and IsDelete filters come from Query itself.
            DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(whereConditions, pOrderBys);
        }

        public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS70_Questions_ElementInfo> PagedQueryByEntity(DALMERO.Entity.MS70_Questions_ElementInfo pQueryEntity, DALMERO.Infrastructure.Utility.DataAccess.Query.OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same as QueryByEntity but paged. The page index is zero-based, as in PagedQuery.
            DALMERO.Infrastructure.Utility.DataAccess.Query.IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }


        public static IWhereCondition[] GetWhereConditionByEntity(DALMERO.Entity.MS70_Questions_ElementInfo pQueryEntity)
        {
            // Produces one EqualsCondition per non-null property, in this order: TID, the create
            // and update stamps, then every content column. SchoolID and IsDelete are never added,
            // because the query methods already fix both. A null sample entity throws
            // NullReferenceException at the first property read.
            List<DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition> conditions = new List<DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition>();
            // A property left null on the sample entity adds no condition. An entity with nothing
            // set returns an empty array, which leaves only the fixed school and IsDelete filters
            // in PagedQuery.
            if (pQueryEntity.TID != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.EN_Title != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "EN_Title", Value = pQueryEntity.EN_Title });
            }
            if (pQueryEntity.CN_Title != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "CN_Title", Value = pQueryEntity.CN_Title });
            }
            if (pQueryEntity.Qs_Img != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "Qs_Img", Value = pQueryEntity.Qs_Img });
            }
            if (pQueryEntity.Qs_Audio != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "Qs_Audio", Value = pQueryEntity.Qs_Audio });
            }
            if (pQueryEntity.word_type != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "word_type", Value = pQueryEntity.word_type });
            }
            if (pQueryEntity.name_type != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "name_type", Value = pQueryEntity.name_type });
            }
            if (pQueryEntity.vowel_type != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "vowel_type", Value = pQueryEntity.vowel_type });
            }
            if (pQueryEntity.consonant_type != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "consonant_type", Value = pQueryEntity.consonant_type });
            }
            if (pQueryEntity.tense_type != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "tense_type", Value = pQueryEntity.tense_type });
            }
            if (pQueryEntity.voice_type != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "voice_type", Value = pQueryEntity.voice_type });
            }
            if (pQueryEntity.sentence_type != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "sentence_type", Value = pQueryEntity.sentence_type });
            }
            if (pQueryEntity.theme_type != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "theme_type", Value = pQueryEntity.theme_type });
            }
            if (pQueryEntity.scene_type != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "scene_type", Value = pQueryEntity.scene_type });
            }
            if (pQueryEntity.edition_type != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "edition_type", Value = pQueryEntity.edition_type });
            }
            if (pQueryEntity.Qs_Mode != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "Qs_Mode", Value = pQueryEntity.Qs_Mode });
            }
            if (pQueryEntity.Label != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "Label", Value = pQueryEntity.Label });
            }
            if (pQueryEntity.Remark != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "Remark", Value = pQueryEntity.Remark });
            }
            if (pQueryEntity.LanguageKey != null)
            {
                conditions.Add(new DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition() { FieldName = "LanguageKey", Value = pQueryEntity.LanguageKey });
            }
            // The list is copied to an array. Each element keeps the FieldName and Value set
            // above.
            return conditions.ToArray();
        }
        #endregion

        /// <summary>
        /// 把DataReader中的对象信息加载到指定的对象.
        /// </summary>
        /// <param name="pReader">DataReader对象.</param>
        /// <param name="pInstance">要被信息填充的对象.</param>
        public static void Load(IDataReader pReader, out DALMERO.Entity.MS70_Questions_ElementInfo pInstance)
        {
            // A fresh entity is created for every row, so callers can keep each instance after the
            // reader moves on.
            pInstance = new DALMERO.Entity.MS70_Questions_ElementInfo();
            ((DALMERO.Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            ((DALMERO.Infrastructure.Utility.Entity.IEntity)pInstance).PersistenceHandle.Load();
            #region convert
            // Each column is copied only when it is not DBNull, so a NULL column leaves the
            // property at the entity's default value.
            if (pReader["TID"] != DBNull.Value)
            {
                // These direct casts need the stored type to match: uniqueidentifier for Guid?,
                // datetime for DateTime?, int for Int32? and a character type for string. Any
                // other stored type throws InvalidCastException.
                pInstance.TID = (Guid?)(pReader["TID"]);
            }
            if (pReader["SchoolID"] != DBNull.Value)
            {
                pInstance.SchoolID = (string)(pReader["SchoolID"]);
            }
            if (pReader["CreateDateTime"] != DBNull.Value)
            {
                pInstance.CreateDateTime = (DateTime?)(pReader["CreateDateTime"]);
            }
            if (pReader["CreatePersonID"] != DBNull.Value)
            {
                pInstance.CreatePersonID = (string)(pReader["CreatePersonID"]);
            }
            if (pReader["LastUpdateDateTime"] != DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (DateTime?)(pReader["LastUpdateDateTime"]);
            }
            if (pReader["LastUpdatePersonID"] != DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (string)(pReader["LastUpdatePersonID"]);
            }
            if (pReader["IsDelete"] != DBNull.Value)
            {
                // IsDelete is read back as stored, so rows loaded through GetAll(true) show 1 for
                // soft-deleted entries.
                pInstance.IsDelete = (Int32?)(pReader["IsDelete"]);
            }
            if (pReader["EN_Title"] != DBNull.Value)
            {
                pInstance.EN_Title = (string)(pReader["EN_Title"]);
            }
            if (pReader["CN_Title"] != DBNull.Value)
            {
                pInstance.CN_Title = (string)(pReader["CN_Title"]);
            }
            if (pReader["Qs_Img"] != DBNull.Value)
            {
                pInstance.Qs_Img = (string)(pReader["Qs_Img"]);
            }
            if (pReader["Qs_Audio"] != DBNull.Value)
            {
                pInstance.Qs_Audio = (string)(pReader["Qs_Audio"]);
            }
            if (pReader["word_type"] != DBNull.Value)
            {
                pInstance.word_type = (string)(pReader["word_type"]);
            }
            if (pReader["name_type"] != DBNull.Value)
            {
                pInstance.name_type = (string)(pReader["name_type"]);
            }
            if (pReader["vowel_type"] != DBNull.Value)
            {
                pInstance.vowel_type = (string)(pReader["vowel_type"]);
            }
            if (pReader["consonant_type"] != DBNull.Value)
            {
                pInstance.consonant_type = (string)(pReader["consonant_type"]);
            }
            if (pReader["tense_type"] != DBNull.Value)
            {
                pInstance.tense_type = (string)(pReader["tense_type"]);
            }
            if (pReader["voice_type"] != DBNull.Value)
            {
                pInstance.voice_type = (string)(pReader["voice_type"]);
            }
            if (pReader["sentence_type"] != DBNull.Value)
            {
                pInstance.sentence_type = (string)(pReader["sentence_type"]);
            }
            if (pReader["theme_type"] != DBNull.Value)
            {
                pInstance.theme_type = (string)(pReader["theme_type"]);
            }
            if (pReader["scene_type"] != DBNull.Value)
            {
                pInstance.scene_type = (string)(pReader["scene_type"]);
            }
            if (pReader["edition_type"] != DBNull.Value)
            {
                pInstance.edition_type = (string)(pReader["edition_type"]);
            }
            if (pReader["Qs_Mode"] != DBNull.Value)
            {
                pInstance.Qs_Mode = (string)(pReader["Qs_Mode"]);
            }
            if (pReader["Label"] != DBNull.Value)
            {
                // Label, like the title columns, arrives as a full string regardless of length,
                // because the Text type has no declared size here.
                pInstance.Label = (string)(pReader["Label"]);
            }
            if (pReader["Remark"] != DBNull.Value)
            {
                pInstance.Remark = (string)(pReader["Remark"]);
            }
            if (pReader["LanguageKey"] != DBNull.Value)
            {
                pInstance.LanguageKey = (string)(pReader["LanguageKey"]);
            }
            #endregion
        }
        /// <summary>
        /// Takes a comma-separated list of element TIDs. It soft-deletes those of the current
        /// school's elements and the word-audio rows linked to them.
        /// </summary>
        public void DeleteByEleTids(string EleTids, IDbTransaction pTran)
        {
            // A null or empty string returns before any SQL is built, logged or sent.
            if (string.IsNullOrEmpty(EleTids))
                return;
            // The pieces are used exactly as split, with no trimming. For "a,b", the loop below
            // produces " (@EleTID0,@EleTID1)" and two parameters holding a and b.
            string[] TIDArray = EleTids.Split(',');
            string strEleTIDs = " (";
            List<SqlParameter> paraList = new List<SqlParameter>();
            // The person and school parameters are shared by both updates in the batch.
            paraList.Add(new SqlParameter("@PersonID", SqlDbType.VarChar, 50) { Value = (object)CurrentUserInfo.PersonID ?? string.Empty });
            paraList.Add(new SqlParameter("@SchoolID", SqlDbType.VarChar, 50) { Value = CurrentUserInfo.SchoolID });
            int i = 0;
            foreach (string estid in TIDArray)
            {
                if (i != 0)
                {
                    strEleTIDs += ",";
                }
                strEleTIDs = strEleTIDs + "@EleTID" + i;
                // SqlClient infers NVarChar from the string value. The database then compares
                // these values against the TID column.
                paraList.Add(new SqlParameter("@EleTID" + i, estid));
                i++;
            }
            // Closes the placeholder list, which is then substituted for {0} in the statement
            // below.
            strEleTIDs += ")";
            //删除元素库
            StringBuilder strSql = new StringBuilder();
            // The placeholder list {0} appears twice, once in each update, and both copies bind to
            // the same @EleTID parameters. The second update's subselect has no IsDelete test, so
            // it still finds the elements that the first update has just flagged; that is why the
            // two statements can run in this order within one batch.
            strSql.AppendFormat(@"
                ----------删除元素库
                Update MS70_Questions_Element set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID  
                where TID in {0} and SchoolID=@SchoolID
               ----------删除元素对话单词语音库 
                Update TS70_02_Element_ExtendForWordAudio set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID  
                where ele_ID in (select TID from MS70_Questions_Element where TID in {0} and SchoolID=@SchoolID)  
            ", strEleTIDs);
            // The full statement text goes to NetLogs.WriteTextLog before it runs. The parameter
            // values are not part of that text.
            DALMERO.Utility.NetLogs.WriteTextLog("", strSql.ToString());
            SqlParameter[] parameters = paraList.ToArray();
            // Both updates are sent as one command, inside pTran when one is given.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }

        }
        /// <summary>
        /// Of this batch, only the word-audio update runs; the lines starting with -- are SQL
        /// comments. The update matches audio rows whose ele_ID is in the given list, using the
        /// list as element TIDs of the current school.
        /// </summary>
        public void DeleteQsAndEleOptionsByQsTids(string QsTids, IDbTransaction pTran)
        {
            // Empty input returns without running anything.
            if (string.IsNullOrEmpty(QsTids))
                return;
            // The split and parameter naming follow DeleteByEleTids, using @QsTID0, @QsTID1 and so
            // on for each piece.
            string[] TIDArray = QsTids.Split(',');
            string QsTIDs = " (";
            List<SqlParameter> paraList = new List<SqlParameter>();
            paraList.Add(new SqlParameter("@PersonID", SqlDbType.VarChar, 50) { Value = (object)CurrentUserInfo.PersonID ?? string.Empty });
            paraList.Add(new SqlParameter("@SchoolID", SqlDbType.VarChar, 50) { Value = CurrentUserInfo.SchoolID });
            int i = 0;
            foreach (string estid in TIDArray)
            {
                if (i != 0)
                {
                    QsTIDs += ",";
                }
                QsTIDs = QsTIDs + "@QsTID" + i;
                paraList.Add(new SqlParameter("@QsTID" + i, estid));
                i++;
            }
            QsTIDs += ")";
            //删除元素库
            StringBuilder strSql = new StringBuilder();
            // AppendFormat also fills {0} inside the lines that start with --, but those copies
            // have no effect, because the database skips the rest of each such line. The active
            // update refers to both @PersonID and @SchoolID.
            strSql.AppendFormat(@"
                ----------删除元素库 
                --Update MS70_Questions_Element set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID  
                --where TID in (select ele_ID from MS71_QuestionsBank where ParentID in {0})
                ----------删除元素连线题库 
                --Update TS70_01_Element_ExtendForLine set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID  
                --where ele_ID in (select ele_ID from MS71_QuestionsBank where TID in {0})    
                ----------删除元素对话单词语音库 
                Update TS70_02_Element_ExtendForWordAudio set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID  
                where ele_ID in (select TID from MS70_Questions_Element where TID in {0} and SchoolID=@SchoolID)             

                ----------删除题目表 
                --Update MS71_QuestionsBank set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID
                --where ParentID in {0}   
            ", QsTIDs);
            // The parameter array holds the person, the school and one entry per split piece, in
            // that order.
            SqlParameter[] parameters = paraList.ToArray();
            // Runs inside pTran when given, otherwise on its own.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }

        }

        /// <summary>
        /// 激活题目信息
        /// </summary>
        /// <param name="QsTids"></param>
        /// <param name="pTran"></param>
        public void ActivationQsInfoByQsTids(string QsTids, IDbTransaction pTran)
        {
            // Empty input returns without running anything.
            if (string.IsNullOrEmpty(QsTids))
                return;
            string[] TIDArray = QsTids.Split(',');
            // Builds " (@QsTID0,...)" as the delete helpers do. Only @PersonID is added besides
            // the ids, because this statement has no school condition.
            string QsTIDs = " (";
            List<SqlParameter> paraList = new List<SqlParameter>();
            paraList.Add(new SqlParameter("@PersonID", SqlDbType.VarChar, 50) { Value = (object)CurrentUserInfo.PersonID ?? string.Empty });
            int i = 0;
            foreach (string estid in TIDArray)
            {
                if (i != 0)
                {
                    QsTIDs += ",";
                }
                QsTIDs = QsTIDs + "@QsTID" + i;
                paraList.Add(new SqlParameter("@QsTID" + i, estid));
                i++;
            }
            QsTIDs += ")";
            StringBuilder strSql = new StringBuilder();
            // Sets IsEnabled to 1 and refreshes the update stamps on MS71_QuestionsBank rows whose
            // TID is in the list. The where clause matches on TID only, and IsDelete is not
            // touched, so a soft-deleted question stays deleted.
            strSql.AppendFormat(@"
                ----------删除题目表
                Update MS71_QuestionsBank set IsEnabled=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID
                where TID in {0}       
            ", QsTIDs);
            // Parameters bind by name to the placeholders in the statement text.
            SqlParameter[] parameters = paraList.ToArray();
            // Runs inside pTran when given, otherwise on its own, as in the other write methods.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }

        }



    }
}
