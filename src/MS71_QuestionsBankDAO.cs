/*
 * Stores and reads question-bank rows of the MS71_QuestionsBank table for the current user's
 * school. It covers insert, lookup by key, full and partial update, soft delete, filtered and
 * paged queries, and batch operations that also flag linked element rows. Each statement is
 * limited to CurrentUserInfo.SchoolID. Writes stamp the last-update time and person, and deletes
 * set IsDelete=1 instead of removing rows. Reads run through SQLHelper.ExecuteReader and map each
 * row with the static Load method. Entity-based queries turn the entity's non-null properties into
 * equality conditions with GetWhereConditionByEntity, then hand them to Query or PagedQuery.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

using DALMERO.Infrastructure.Utility.App;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
	/// <summary>
	///MS71_QuestionsBank(题库) 数据处理类
	///</summary>
	public class MS71_QuestionsBankDAO:BaseWSDAO, ICRUDable<MS71_QuestionsBankInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS71_QuestionsBankInfo>
	{
	    /// <summary>
        ///使用当前用户信息的构造函数
        ///</summary>
        ///<param name="pUserInfo">当前用户信息</param> 
		public MS71_QuestionsBankDAO(WSUserInfo pUserInfo):base(pUserInfo)
		{ 
		}

		#region ICRUDable 成员
		/// <summary>
		///创建一个新的持久化实体
		///</summary>
		///<param name="pEntity">MS71_QuestionsBank实体的实例</param>
		public void Create(MS71_QuestionsBankInfo pEntity)
		{
		    // Passes a null transaction, so the insert runs as its own statement through SQLHelper
		    // instead of joining a caller's SqlTransaction.
		    Create(pEntity, null);
		}

		/// <summary>
		///创建一个新的持久化实体
		///</summary>
		///<param name="pEntity">MS71_QuestionsBank实体的实例</param>
		///<param name="pTran">事务</param>
		public void Create(MS71_QuestionsBankInfo pEntity, IDbTransaction pTran)
		{
		    // A null entity is rejected before any property is stamped, so nothing is written and
		    // the caller gets ArgumentNullException.
		    if (pEntity == null)
		        throw new ArgumentNullException("pEntity");

		    // The school is taken from the current user and overwrites whatever the caller set, so
		    // a row is only ever created in the caller's own school. The overwritten value stays
		    // visible on pEntity after the call.
		    pEntity.SchoolID = CurrentUserInfo.SchoolID;

		    // Creation and last-update times come from two separate DateTime.Now reads, so they
		    // can differ slightly. Both are local application-server time, not the database clock
		    // that the delete methods use through getdate().
		    pEntity.CreateDateTime = DateTime.Now;
		    pEntity.CreatePersonID = CurrentUserInfo.PersonID;
		    pEntity.LastUpdateDateTime = DateTime.Now;
		    pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
		    // New rows start as not deleted, which is what GetByID, GetAll(false), Query and
		    // PagedQuery filter on (IsDelete=0).
		    pEntity.IsDelete = 0;

		    StringBuilder strSql = new StringBuilder();
		    strSql.Append("insert into [MS71_QuestionsBank](");
		    // The column list and the placeholder list are built separately but must stay in the
		    // same order. Adding a column means extending both strings and adding a parameter at
		    // the matching index of arParms.
		    StringBuilder strSqlFields = new StringBuilder();
		    StringBuilder strSqlParam = new StringBuilder();

		    // TID is inserted from the entity as given and no key is generated here, so the caller
		    // must fill pEntity.TID before calling Create.
		    strSqlFields.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ele_Mode],[Qs_Mode],[EN_Title],[CN_Title],[Qs_Img],[Qs_Audio],[ParentID],[answer],[IsShowTitle],[IsShowImg],[IsShowAudio],[word_type],[name_type],[vowel_type],[consonant_type],[tense_type],[voice_type],[sentence_type],[theme_type],[scene_type],[edition_type],[OptionCode],[OptionSort],[IsEnabled],[QsCode],[Remark],[IsSync],[SyncDateTime]");
		    strSqlParam.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ele_Mode,@Qs_Mode,@EN_Title,@CN_Title,@Qs_Img,@Qs_Audio,@ParentID,@answer,@IsShowTitle,@IsShowImg,@IsShowAudio,@word_type,@name_type,@vowel_type,@consonant_type,@tense_type,@voice_type,@sentence_type,@theme_type,@scene_type,@edition_type,@OptionCode,@OptionSort,@IsEnabled,@QsCode,@Remark,@IsSync,@SyncDateTime");

		    // The finished text has the form insert into [MS71_QuestionsBank]([TID],...) values
		    // (@TID,...); and carries no literal values, only placeholders.
		    strSql.Append(strSqlFields.ToString());
		    strSql.Append(") values (");
		    strSql.Append(strSqlParam.ToString());
		    strSql.Append(");");

		    // Values are assigned below by array index, so each parameter's position here must
		    // match its assignment. Each parameter's name must also match a placeholder in
		    // strSqlParam, because SqlClient binds by name.
		    SqlParameter[] arParms =
		    {
		        new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int, 4),
					 new SqlParameter("@ele_Mode", SqlDbType.VarChar,50),
					 new SqlParameter("@Qs_Mode", SqlDbType.VarChar,50),
					 new SqlParameter("@EN_Title", SqlDbType.Text),
					 new SqlParameter("@CN_Title", SqlDbType.Text),
					 new SqlParameter("@Qs_Img", SqlDbType.VarChar,250),
					 new SqlParameter("@Qs_Audio", SqlDbType.VarChar,250),
					 new SqlParameter("@ParentID", SqlDbType.VarChar,50),
					 new SqlParameter("@answer", SqlDbType.VarChar,500),
					 new SqlParameter("@IsShowTitle", SqlDbType.Int, 4),
					 new SqlParameter("@IsShowImg", SqlDbType.Int, 4),
					 new SqlParameter("@IsShowAudio", SqlDbType.Int, 4),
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
					 new SqlParameter("@OptionCode", SqlDbType.VarChar,50),
					 new SqlParameter("@OptionSort", SqlDbType.Int, 4),
					 new SqlParameter("@IsEnabled", SqlDbType.Int, 4),
					 new SqlParameter("@QsCode", SqlDbType.VarChar,50),
					 new SqlParameter("@Remark", SqlDbType.VarChar,500),
					 new SqlParameter("@IsSync", SqlDbType.Int, 4),
					 new SqlParameter("@SyncDateTime", SqlDbType.DateTime)};
			// Indexes 0 to 34 line up one-to-one with the 35 parameters above. For example, index
			// 7 is @ele_Mode and index 34 is @SyncDateTime, so inserting a parameter in the middle
			// shifts every later index.
			arParms[0].Value=pEntity.TID;
			arParms[1].Value=pEntity.SchoolID;
			arParms[2].Value=pEntity.CreateDateTime;
			arParms[3].Value=pEntity.CreatePersonID;
			arParms[4].Value=pEntity.LastUpdateDateTime;
			arParms[5].Value=pEntity.LastUpdatePersonID;
			arParms[6].Value=pEntity.IsDelete;
			arParms[7].Value=pEntity.ele_Mode;
			arParms[8].Value=pEntity.Qs_Mode;
			arParms[9].Value=pEntity.EN_Title;
			arParms[10].Value=pEntity.CN_Title;
			arParms[11].Value=pEntity.Qs_Img;
			arParms[12].Value=pEntity.Qs_Audio;
			arParms[13].Value=pEntity.ParentID;
			arParms[14].Value=pEntity.answer;
			arParms[15].Value=pEntity.IsShowTitle;
			arParms[16].Value=pEntity.IsShowImg;
			arParms[17].Value=pEntity.IsShowAudio;
			arParms[18].Value=pEntity.word_type;
			arParms[19].Value=pEntity.name_type;
			arParms[20].Value=pEntity.vowel_type;
			arParms[21].Value=pEntity.consonant_type;
			arParms[22].Value=pEntity.tense_type;
			arParms[23].Value=pEntity.voice_type;
			arParms[24].Value=pEntity.sentence_type;
			arParms[25].Value=pEntity.theme_type;
			arParms[26].Value=pEntity.scene_type;
			arParms[27].Value=pEntity.edition_type;
			arParms[28].Value=pEntity.OptionCode;
			arParms[29].Value=pEntity.OptionSort;
			arParms[30].Value=pEntity.IsEnabled;
			arParms[31].Value=pEntity.QsCode;
			arParms[32].Value=pEntity.Remark;
			arParms[33].Value=pEntity.IsSync;
			arParms[34].Value=pEntity.SyncDateTime;    

            // A non-null transaction is cast to SqlTransaction, so any other IDbTransaction
            // implementation throws InvalidCastException here. Commit and rollback remain the
            // caller's job.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text, strSql.ToString(), arParms);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), arParms);
		}


		/// <summary>
		///根据指定的主键检索某MS71_QuestionsBank实体
		///</summary>
		///<param name="pID">Guid? TID</param>
		///<returns>MS71_QuestionsBank实体的实例</returns>
	    public MS71_QuestionsBankInfo GetByID(Guid? pID)
		{
		    // A null key returns null without querying, the same result a caller sees for a key
		    // that is not found.
		    if (pID == null)  return null;

			// A Guid? with a value formats as the hyphenated 36-character form, which is placed
			// inside quotes in the statement text.
			string strID = pID.ToString();

			StringBuilder strSql = new StringBuilder();
            // Only rows that are not soft-deleted and belong to the current school match. A
            // deleted row or another school's row therefore yields null, just like a missing one.
            strSql.AppendFormat("select * from [MS71_QuestionsBank] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", strID, CurrentUserInfo.SchoolID);
		    // Stays null when the reader returns no rows, which is what the caller receives.
		    MS71_QuestionsBankInfo retEntity = null;
			// The using block disposes the reader even if Load throws on a bad column value.
			using (IDataReader dataReader = SQLHelper.ExecuteReader(strSql.ToString()))
			{
				while (dataReader.Read())
				{
					// Only the first row is mapped. The break ends the loop, so any further rows
					// with the same TID are ignored.
					Load(dataReader, out retEntity);
					break;
				}
			}

			return retEntity;

		}

        
        /// <summary>
        /// 根据指定的主键检索某MS71_QuestionsBank实体
        /// </summary>
	    MS71_QuestionsBankInfo ICRUDable<MS71_QuestionsBankInfo>.GetByID(object pID)
	    {
	        // The explicit interface member accepts a boxed Guid or null. Any other type, such as
	        // a Guid string, throws InvalidCastException instead of being parsed.
	        var id = (Guid?) pID;
	        return GetByID(id);
	    }

		/// <summary>
		///检索所有MS71_QuestionsBank实体
		///</summary>
        ///<param name="pIncludeDeleted">是否包括删除的实体</param> 
		///<returns>IList MS71_QuestionsBank实体的实例</returns>
		public MS71_QuestionsBankInfo[] GetAll(bool pIncludeDeleted)
		{
		    var sql = new StringBuilder();

		    // With pIncludeDeleted true, the 1=1 placeholder drops the IsDelete filter so
		    // soft-deleted rows are returned too. Both branches still restrict to the current
		    // school.
		    if (pIncludeDeleted)
                sql.AppendFormat("select * from [MS71_QuestionsBank] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
		    else
                sql.AppendFormat("select * from [MS71_QuestionsBank] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);

            // No ORDER BY is applied, so the array keeps whatever order the database returns. An
            // empty table yields an empty array, not null.
            List<MS71_QuestionsBankInfo> retEntityList = new List<MS71_QuestionsBankInfo>();
			using (IDataReader dataReader = SQLHelper.ExecuteReader(sql.ToString()))
			{
				while (dataReader.Read())
				{
					MS71_QuestionsBankInfo entity;
					Load(dataReader, out entity);
					retEntityList.Add(entity);
				}
			}
			return retEntityList.ToArray();
		}
        /// <summary>
        /// 检索所有MS71_QuestionsBank实体
        /// </summary>
        public MS71_QuestionsBankInfo[] GetAll()
        {
            // The parameterless overload hides soft-deleted rows.
            return GetAll(false);
        }

		/// <summary>
		///更新MS71_QuestionsBank实体
		///</summary>
		///<param name="pEntity">MS71_QuestionsBank实体的实例</param>
		///<param name="pTran">事务</param>
		public void Update(MS71_QuestionsBankInfo pEntity, IDbTransaction pTran)
		{
		    // A null entity throws before any SQL is built.
		    if (pEntity == null)
		        throw new ArgumentNullException("pEntity");

		    // SchoolID is forced to the current user's school and is also used in the where
		    // clause. An entity belonging to another school therefore matches zero rows, and
		    // because the affected-row count is not read, no error is raised.
		    pEntity.SchoolID = CurrentUserInfo.SchoolID;
            
		    // Only the last-update stamps are refreshed. CreateDateTime, CreatePersonID, IsDelete
		    // and SchoolID are not in the SET list, so Update can neither change them nor restore
		    // a soft-deleted row.
		    pEntity.LastUpdateDateTime = DateTime.Now;
		    pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
		    StringBuilder strSql = new StringBuilder();
		    strSql.Append("update [MS71_QuestionsBank] set ");

		    // Full update: every listed column is written from the entity, including properties
		    // the caller never set. UpdateNotNull writes only the non-null ones.
		    strSql.Append(
		        "[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ele_Mode]=@ele_Mode,[Qs_Mode]=@Qs_Mode,[EN_Title]=@EN_Title,[CN_Title]=@CN_Title,[Qs_Img]=@Qs_Img,[Qs_Audio]=@Qs_Audio,[ParentID]=@ParentID,[answer]=@answer,[IsShowTitle]=@IsShowTitle,[IsShowImg]=@IsShowImg,[IsShowAudio]=@IsShowAudio,[word_type]=@word_type,[name_type]=@name_type,[vowel_type]=@vowel_type,[consonant_type]=@consonant_type,[tense_type]=@tense_type,[voice_type]=@voice_type,[sentence_type]=@sentence_type,[theme_type]=@theme_type,[scene_type]=@scene_type,[edition_type]=@edition_type,[OptionCode]=@OptionCode,[OptionSort]=@OptionSort,[IsEnabled]=@IsEnabled,[QsCode]=@QsCode,[Remark]=@Remark,[IsSync]=@IsSync,[SyncDateTime]=@SyncDateTime");
		    strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

		    // Here the key parameters come last, at indexes 30 and 31, to match the where clause.
		    // The array has 32 entries.
		    SqlParameter[] arParms =
		    {
		        new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					 new SqlParameter("@ele_Mode", SqlDbType.VarChar,50),
					 new SqlParameter("@Qs_Mode", SqlDbType.VarChar,50),
					 new SqlParameter("@EN_Title", SqlDbType.Text),
					 new SqlParameter("@CN_Title", SqlDbType.Text),
					 new SqlParameter("@Qs_Img", SqlDbType.VarChar,250),
					 new SqlParameter("@Qs_Audio", SqlDbType.VarChar,250),
					 new SqlParameter("@ParentID", SqlDbType.VarChar,50),
					 new SqlParameter("@answer", SqlDbType.VarChar,500),
					 new SqlParameter("@IsShowTitle", SqlDbType.Int, 4),
					 new SqlParameter("@IsShowImg", SqlDbType.Int, 4),
					 new SqlParameter("@IsShowAudio", SqlDbType.Int, 4),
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
					 new SqlParameter("@OptionCode", SqlDbType.VarChar,50),
					 new SqlParameter("@OptionSort", SqlDbType.Int, 4),
					 new SqlParameter("@IsEnabled", SqlDbType.Int, 4),
					 new SqlParameter("@QsCode", SqlDbType.VarChar,50),
					 new SqlParameter("@Remark", SqlDbType.VarChar,500),
					 new SqlParameter("@IsSync", SqlDbType.Int, 4),
					 new SqlParameter("@SyncDateTime", SqlDbType.DateTime),
					 new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
					 new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
			// Assignments follow the array order above. For example, index 9 is @answer and index
			// 29 is @SyncDateTime.
			arParms[0].Value=pEntity.LastUpdateDateTime;
			arParms[1].Value=pEntity.LastUpdatePersonID;
			arParms[2].Value=pEntity.ele_Mode;
			arParms[3].Value=pEntity.Qs_Mode;
			arParms[4].Value=pEntity.EN_Title;
			arParms[5].Value=pEntity.CN_Title;
			arParms[6].Value=pEntity.Qs_Img;
			arParms[7].Value=pEntity.Qs_Audio;
			arParms[8].Value=pEntity.ParentID;
			arParms[9].Value=pEntity.answer;
			arParms[10].Value=pEntity.IsShowTitle;
			arParms[11].Value=pEntity.IsShowImg;
			arParms[12].Value=pEntity.IsShowAudio;
			arParms[13].Value=pEntity.word_type;
			arParms[14].Value=pEntity.name_type;
			arParms[15].Value=pEntity.vowel_type;
			arParms[16].Value=pEntity.consonant_type;
			arParms[17].Value=pEntity.tense_type;
			arParms[18].Value=pEntity.voice_type;
			arParms[19].Value=pEntity.sentence_type;
			arParms[20].Value=pEntity.theme_type;
			arParms[21].Value=pEntity.scene_type;
			arParms[22].Value=pEntity.edition_type;
			arParms[23].Value=pEntity.OptionCode;
			arParms[24].Value=pEntity.OptionSort;
			arParms[25].Value=pEntity.IsEnabled;
			arParms[26].Value=pEntity.QsCode;
			arParms[27].Value=pEntity.Remark;
			arParms[28].Value=pEntity.IsSync;
			arParms[29].Value=pEntity.SyncDateTime;
			arParms[30].Value=pEntity.TID;
			arParms[31].Value=CurrentUserInfo.SchoolID;

            // The same transaction rule as Create applies: a non-null pTran must be a
            // SqlTransaction.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text, strSql.ToString(), arParms);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), arParms);
		}
        /// <summary>
		///更新MS71_QuestionsBank实体
		///</summary>
		///<param name="pEntity">MS71_QuestionsBank实体的实例</param>
		public void Update(MS71_QuestionsBankInfo pEntity)
		{
            // Passes a null transaction, so the update runs as its own statement.
            Update(pEntity, null);
		}

		/// <summary>
		///更新MS71_QuestionsBank实体(只根据实体属性的非空来进行更新)
		///</summary>
		///<param name="pEntity">MS71_QuestionsBank实体的实例</param>
		///<param name="pTran">事务</param>
		public void UpdateNotNull(MS71_QuestionsBankInfo pEntity,IDbTransaction pTran)
		{
		    // A null entity throws before any stamping or SQL.
		    if (pEntity == null)
		        throw new ArgumentNullException("pEntity");

            // School and last-update stamps are applied to pEntity the same way as in Update, so
            // the caller sees them after the call.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;

		    pEntity.LastUpdateDateTime = DateTime.Now;
		    pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
		    // Set to true by each appended SET clause. It records whether the statement has at
		    // least one column to write.
		    bool isSqlExe = false;

		    // Parameters are added in step with the SET clauses. Their order in the list does not
		    // matter because SqlClient binds them by name.
		    var parms = new List<SqlParameter>();

		    StringBuilder strSql = new StringBuilder();
		    // Each appended clause ends with a comma. The trailing comma is stripped once all
		    // columns have been considered.
		    strSql.Append("update [MS71_QuestionsBank] set ");
		    // LastUpdateDateTime was stamped just above, so this clause is included on each call.
		    if (pEntity.LastUpdateDateTime != null)
		    {
		        strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
		        var parm = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime) {Value = pEntity.LastUpdateDateTime};
                parms.Add(parm);

                isSqlExe = true;
		    }

		    // Included whenever the current user has a PersonID, since that value was copied onto
		    // the entity above.
		    if (pEntity.LastUpdatePersonID != null)
		    {
		        strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                var parm = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50) { Value = pEntity.LastUpdatePersonID };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    // From here on, a column is written only when its property is non-null, so this method
		    // cannot set a column to NULL; use Update for that. For example, an entity with only
		    // Qs_Mode set, plus the two stamps, produces: set
		    // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[Qs_Mode]=@Qs_Mode
		    // where [TID]=@TID and [SchoolID]=@SchoolID;
		    if (pEntity.ele_Mode != null)
		    {
		        strSql.Append("[ele_Mode]=@ele_Mode,");
                var parm = new SqlParameter("@ele_Mode", SqlDbType.VarChar,50) { Value = pEntity.ele_Mode };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.Qs_Mode != null)
		    {
		        strSql.Append("[Qs_Mode]=@Qs_Mode,");
                var parm = new SqlParameter("@Qs_Mode", SqlDbType.VarChar,50) { Value = pEntity.Qs_Mode };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    // An empty string is not null, so setting EN_Title to "" writes an empty title rather
		    // than skipping the column.
		    if (pEntity.EN_Title != null)
		    {
		        strSql.Append("[EN_Title]=@EN_Title,");
                var parm = new SqlParameter("@EN_Title", SqlDbType.Text) { Value = pEntity.EN_Title };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.CN_Title != null)
		    {
		        strSql.Append("[CN_Title]=@CN_Title,");
                var parm = new SqlParameter("@CN_Title", SqlDbType.Text) { Value = pEntity.CN_Title };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.Qs_Img != null)
		    {
		        strSql.Append("[Qs_Img]=@Qs_Img,");
                var parm = new SqlParameter("@Qs_Img", SqlDbType.VarChar,250) { Value = pEntity.Qs_Img };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.Qs_Audio != null)
		    {
		        strSql.Append("[Qs_Audio]=@Qs_Audio,");
                var parm = new SqlParameter("@Qs_Audio", SqlDbType.VarChar,250) { Value = pEntity.Qs_Audio };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    // ParentID is written like any other string column, so a partial update can move an
		    // item under a different parent.
		    if (pEntity.ParentID != null)
		    {
		        strSql.Append("[ParentID]=@ParentID,");
                var parm = new SqlParameter("@ParentID", SqlDbType.VarChar,50) { Value = pEntity.ParentID };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.answer != null)
		    {
		        strSql.Append("[answer]=@answer,");
                var parm = new SqlParameter("@answer", SqlDbType.VarChar,500) { Value = pEntity.answer };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    // For the integer flags, 0 is a real value and is written. Only null skips the column,
		    // so a flag can be cleared by setting it to 0.
		    if (pEntity.IsShowTitle != null)
		    {
		        strSql.Append("[IsShowTitle]=@IsShowTitle,");
                var parm = new SqlParameter("@IsShowTitle", SqlDbType.Int, 4) { Value = pEntity.IsShowTitle };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.IsShowImg != null)
		    {
		        strSql.Append("[IsShowImg]=@IsShowImg,");
                var parm = new SqlParameter("@IsShowImg", SqlDbType.Int, 4) { Value = pEntity.IsShowImg };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.IsShowAudio != null)
		    {
		        strSql.Append("[IsShowAudio]=@IsShowAudio,");
                var parm = new SqlParameter("@IsShowAudio", SqlDbType.Int, 4) { Value = pEntity.IsShowAudio };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.word_type != null)
		    {
		        strSql.Append("[word_type]=@word_type,");
                var parm = new SqlParameter("@word_type", SqlDbType.VarChar,50) { Value = pEntity.word_type };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.name_type != null)
		    {
		        strSql.Append("[name_type]=@name_type,");
                var parm = new SqlParameter("@name_type", SqlDbType.VarChar,50) { Value = pEntity.name_type };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.vowel_type != null)
		    {
		        strSql.Append("[vowel_type]=@vowel_type,");
                var parm = new SqlParameter("@vowel_type", SqlDbType.VarChar,50) { Value = pEntity.vowel_type };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.consonant_type != null)
		    {
		        strSql.Append("[consonant_type]=@consonant_type,");
                var parm = new SqlParameter("@consonant_type", SqlDbType.VarChar,50) { Value = pEntity.consonant_type };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.tense_type != null)
		    {
		        strSql.Append("[tense_type]=@tense_type,");
                var parm = new SqlParameter("@tense_type", SqlDbType.VarChar,50) { Value = pEntity.tense_type };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.voice_type != null)
		    {
		        strSql.Append("[voice_type]=@voice_type,");
                var parm = new SqlParameter("@voice_type", SqlDbType.VarChar,50) { Value = pEntity.voice_type };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.sentence_type != null)
		    {
		        strSql.Append("[sentence_type]=@sentence_type,");
                var parm = new SqlParameter("@sentence_type", SqlDbType.VarChar,50) { Value = pEntity.sentence_type };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.theme_type != null)
		    {
		        strSql.Append("[theme_type]=@theme_type,");
                var parm = new SqlParameter("@theme_type", SqlDbType.VarChar,50) { Value = pEntity.theme_type };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.scene_type != null)
		    {
		        strSql.Append("[scene_type]=@scene_type,");
                var parm = new SqlParameter("@scene_type", SqlDbType.VarChar,50) { Value = pEntity.scene_type };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.edition_type != null)
		    {
		        strSql.Append("[edition_type]=@edition_type,");
                var parm = new SqlParameter("@edition_type", SqlDbType.VarChar,50) { Value = pEntity.edition_type };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.OptionCode != null)
		    {
		        strSql.Append("[OptionCode]=@OptionCode,");
                var parm = new SqlParameter("@OptionCode", SqlDbType.VarChar,50) { Value = pEntity.OptionCode };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    // OptionSort follows the same rule: 0 is written and null is skipped.
		    if (pEntity.OptionSort != null)
		    {
		        strSql.Append("[OptionSort]=@OptionSort,");
                var parm = new SqlParameter("@OptionSort", SqlDbType.Int, 4) { Value = pEntity.OptionSort };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.IsEnabled != null)
		    {
		        strSql.Append("[IsEnabled]=@IsEnabled,");
                var parm = new SqlParameter("@IsEnabled", SqlDbType.Int, 4) { Value = pEntity.IsEnabled };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.QsCode != null)
		    {
		        strSql.Append("[QsCode]=@QsCode,");
                var parm = new SqlParameter("@QsCode", SqlDbType.VarChar,50) { Value = pEntity.QsCode };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.Remark != null)
		    {
		        strSql.Append("[Remark]=@Remark,");
                var parm = new SqlParameter("@Remark", SqlDbType.VarChar,500) { Value = pEntity.Remark };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    if (pEntity.IsSync != null)
		    {
		        strSql.Append("[IsSync]=@IsSync,");
                var parm = new SqlParameter("@IsSync", SqlDbType.Int, 4) { Value = pEntity.IsSync };
                parms.Add(parm);

                isSqlExe = true;
		    }

		    // SyncDateTime is the last optional column. Any column added after it must also end
		    // with a comma so the trimming step still works.
		    if (pEntity.SyncDateTime != null)
		    {
		        strSql.Append("[SyncDateTime]=@SyncDateTime,");
                var parm = new SqlParameter("@SyncDateTime", SqlDbType.DateTime) { Value = pEntity.SyncDateTime };
                parms.Add(parm);

                isSqlExe = true;
		    }		    

		    if (!isSqlExe) return;

            // Removes the comma left by the last clause. For example,
            // "...[SyncDateTime]=@SyncDateTime," becomes "...[SyncDateTime]=@SyncDateTime" before
            // " where" is appended.
            strSql.Remove(strSql.Length - 1, 1);
		    strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The key comes from the entity and is not checked for null here, unlike
            // Delete(entity), which rejects a missing TID.
            var parm2 = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16) { Value = pEntity.TID };
            parms.Add(parm2);
            // The school filter uses the current user's school, so only rows of that school can be
            // changed.
            parms.Add(new SqlParameter("@SchoolID", SqlDbType.VarChar, 50) { Value = CurrentUserInfo.SchoolID });

            // A non-null pTran must be a SqlTransaction, because it is cast before being passed
            // on.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text, strSql.ToString(), parms.ToArray());
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parms.ToArray());

			}
        /// <summary>
		///更新MS71_QuestionsBank实体(只根据实体属性的非空来进行更新)
		///</summary>
		///<param name="pEntity">MS71_QuestionsBank实体的实例</param>
        public void UpdateNotNull(MS71_QuestionsBankInfo pEntity)
		{
            // Passes a null transaction, so the partial update runs on its own.
            UpdateNotNull(pEntity, null);
		}


        /// <summary>
        /// 删除一个持久化实体
        /// </summary>
        /// <param name="pEntity">MS71_QuestionsBank实体的实例</param>
        public void Delete(MS71_QuestionsBankInfo pEntity)
        {
            // Passes a null transaction, so the soft delete runs on its own.
            Delete(pEntity, null);
        }

		/// <summary>
		///删除一个持久化实体
		///</summary>
		///<param name="pEntity">MS71_QuestionsBank实体的实例</param>
		///<param name="pTran">事务</param>
        public void Delete(MS71_QuestionsBankInfo pEntity, IDbTransaction pTran)
		{
            // A null entity throws ArgumentNullException.
            if (pEntity == null)
                throw new ArgumentNullException("pEntity");
            // A missing key throws ArgumentException here, whereas the Guid? overload silently
            // ignores a null id.
            if (!pEntity.TID.HasValue)
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");

            // Hands the key to the id-based overload, which issues the actual update.
            Delete(pEntity.TID, pTran);
		}


        /// <summary>
        /// 删除一个持久化实体(一般来说该方法是非公开,因为在删除时要被删除对象的Entity)
        /// </summary>
        /// <param name="pID">Guid? TID</param>
        /// <param name="pTran">事务</param>
	    public void Delete(Guid? pID, IDbTransaction pTran)
	    {
            // A null id is ignored and no SQL runs.
            if (pID == null) return;

            var strSql = new StringBuilder();
            // Soft delete: the row stays but gets IsDelete=1, with the last-update time taken from
            // the database clock through getdate(). After this, the reads that filter on
            // IsDelete=0 no longer return it. Deleting an already deleted row only refreshes its
            // stamps, and a row of another school matches nothing.
            strSql.AppendFormat("update [MS71_QuestionsBank] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
		    // All three values are passed as parameters and bound by name, so their order in this
		    // array does not matter.
		    SqlParameter[] parameters =
			{
				new SqlParameter{ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID},
                new SqlParameter{ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID},
				new SqlParameter{ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value = pID}			
			};

            // A non-null pTran must be a SqlTransaction, because it is cast before being passed
            // on.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text, strSql.ToString(), parameters);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
	    }

        /// <summary>
        /// The explicit interface member casts the object to Guid?. A boxed Guid or null works, and
        /// any other type throws InvalidCastException.
        /// </summary>
        void ICRUDable<MS71_QuestionsBankInfo>.Delete(object pID, IDbTransaction pTran)
        {
            var id = (Guid?)pID;
            Delete(id, pTran);
        }


        /// <summary>
        /// 批量删除多个持久化实体
        /// </summary>
        ///<param name="pEntities">MS71_QuestionsBank实体的实例的数组</param>
        public void Delete(MS71_QuestionsBankInfo[] pEntities, IDbTransaction pTran)
		{
            // pEntities must not be null because its Length is read first. Ids are collected in
            // array order.
            var ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                // A null element throws before any SQL runs, so either no row or the whole set is
                // submitted.
                if (pEntities[i] == null)
                    throw new ArgumentNullException("pEntity");

                ids[i] = pEntities[i].TID;
            }
            // All collected keys are soft-deleted by a single statement.
            Delete(ids, pTran);
		}

        /// <summary>
        /// 批量删除多个持久化实体
        /// </summary>
        ///<param name="pEntities">MS71_QuestionsBank实体的实例的数组</param>
        public void Delete(MS71_QuestionsBankInfo[] pEntities)
        {
            // Passes a null transaction, so the batch soft delete runs on its own.
            Delete(pEntities, null);
        }

        /// <summary>
        /// Convenience overload that passes a null transaction.
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }

        /// <summary>
        /// Soft-deletes many rows with one UPDATE whose IN list holds the ids as quoted literals. A
        /// null or empty array returns without touching the database.
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            //删除方式:逻辑删除

            if (pIDs == null || pIDs.Length == 0) return;

            // Accumulates the quoted id list that becomes the IN clause.
            StringBuilder strWhere = new StringBuilder();

            foreach (var id in pIDs)
            {
                // Each id is written as a quoted literal followed by a comma, so two ids give
                // 'id1','id2', before trimming. Duplicate ids are harmless, because IN matches
                // each row once.
                strWhere.AppendFormat("'{0}',", id.ToString());
            }

            var strSql = new StringBuilder();
            // The same soft-delete stamps as the single-id overload: IsDelete=1, database time and
            // the current person.
            strSql.Append("update [MS71_QuestionsBank] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ");
            // Substring drops the trailing comma. The length is at least one id thanks to the
            // guard above, and the result reads: where [TID] in ('id1','id2') and
            // [SchoolID]=@SchoolID;
            strSql.Append(" where [TID] in (" + strWhere.ToString().Substring(0, strWhere.ToString().Length - 1) +
                          ") and [SchoolID]=@SchoolID;");

            // Only the person and school are parameters. The ids are already part of the statement
            // text.
            SqlParameter[] parameters =
			{
				new SqlParameter{ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID},
                new SqlParameter{ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID}		};

            // A non-null pTran must be a SqlTransaction, because it is cast before being passed
            // on.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
        }

        /// <summary>
        /// Explicit interface members convert each object with Cast&lt;Guid?&gt;. A boxed Guid or
        /// null converts, and anything else throws InvalidCastException when ToArray enumerates.
        /// </summary>
        void ICRUDable<MS71_QuestionsBankInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // A null pIDs array throws ArgumentNullException from Cast. An empty one reaches the
            // typed overload, which then does nothing.
            var ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids, pTran);
        }

        void ICRUDable<MS71_QuestionsBankInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above, with no transaction.
            var ids = pIDs.Cast<Guid?>().ToArray();
            Delete(ids,null);
        }
        #endregion

		#region IQueryable 成员
        /// <summary>
        /// 根据指定的条件与排序表达式来进行查询
        /// </summary>
        ///<param name="pWhereConditions">查询的条件对象列表</param>
        ///<param name="pOrderBys">排序对象列表</param>
        /// <returns>返回与指定条件相匹配的实体的强类型数组</returns>
        public MS71_QuestionsBankInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            var sql = new StringBuilder();
            // The base filter hides soft-deleted rows and other schools. The text from SQLUtil is
            // appended directly after it, and the trailing space keeps the two apart.
            sql.AppendFormat("select * from [MS71_QuestionsBank] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            sql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            // The ordering text from SQLUtil follows the where text, so the statement is select,
            // base filter, extra conditions, then ORDER BY.
            sql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

			// The result is an empty array, not null, when nothing matches.
			List<MS71_QuestionsBankInfo> retEntityList = new List<MS71_QuestionsBankInfo>();
			using (IDataReader dataReader = SQLHelper.ExecuteReader(sql.ToString()))
			{
				while (dataReader.Read())
				{
					MS71_QuestionsBankInfo entity;
					// Each row is mapped by Load, which reads columns by name, so the column order
					// of select * does not matter.
					Load(dataReader, out entity);
					retEntityList.Add(entity);
				}
			}
            return retEntityList.ToArray();
        }
        
        /// <summary>
        /// 根据指定的实体与排序表达式对实体中的所有非空属性进行比较查询操作
        /// </summary>
        ///<param name="pQueryEntity">用于作为查询条件的实体对象</param>
        ///<param name="pOrderBys">排序对象列表</param>
        /// <returns>返回与指定条件相匹配的实体的强类型数组</returns>
		public MS71_QuestionsBankInfo[] QueryByEntity(MS71_QuestionsBankInfo pQueryEntity, OrderBy[] pOrderBys)
		{
		    // Every non-null property becomes an equality condition. SchoolID and IsDelete are
		    // never among them, because Query's base filter already supplies both. pQueryEntity
		    // must not be null, since its properties are read directly.
		    var whereConditions = GetWhereConditionByEntity(pQueryEntity);
		    // Conditions and ordering are then handled exactly as in a direct Query call.
		    return Query(whereConditions, pOrderBys);
		}

        /// <summary>
        /// 根据查询条件与排序表达式进行分页查询
        /// </summary>
        ///<param name="pWhereConditions">查询条件</param>
        ///<param name="pOrderBys">排序对象列表，排序对象之间有优先级关系，优先级依次降低</param>
        ///<param name="pPageSize">每页大小</param>
        ///<param name="pCurrentPageIndex">当前页面索引</param>
        public PagedQueryResult<MS71_QuestionsBankInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {

            // Two statements are built with identical filters. The row query is later wrapped for
            // paging, while the count query stays as it is.
            var sql = new StringBuilder();
            var sqlCount = new StringBuilder();

            // The row query starts with the same soft-delete and school filter as Query.
            sql.AppendFormat("select * from [MS71_QuestionsBank]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            // The count query starts with the same filters, so RowCount reflects exactly what the
            // pages can return.
            sqlCount.AppendFormat("select count(1) from [MS71_QuestionsBank]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);


            // Unlike Query, conditions are added here one at a time, each as " and " plus
            // GetExpression(). A null array leaves only the base filter.
            if (pWhereConditions != null)
            {
                foreach (var condition in pWhereConditions)
                {
                    sql.AppendFormat(" and {0}", condition.GetExpression());
                    // The same expression goes into the count query, keeping the total in step
                    // with the filtered rows.
                    sqlCount.AppendFormat(" and {0}", condition.GetExpression());
                }
            }

            var sqlOrderBy = new StringBuilder();
            // Each OrderBy becomes "[Field] asc" or "[Field] desc" followed by a comma, and the
            // last comma is removed. For example, OptionSort ascending then QsCode descending
            // gives "[OptionSort] asc,[QsCode] desc".
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (var orderBy in pOrderBys)
                {
                    sqlOrderBy.AppendFormat("[{0}] {1},", orderBy.FieldName,
                        orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                sqlOrderBy.Remove(sqlOrderBy.Length - 1, 1);
            }
            else
            {
                // With no ordering given, rows are numbered by TID descending, so paging still has
                // a fixed order.
                sqlOrderBy.Append("[TID] desc");
            }
            // Wraps the filtered query as derived table t and numbers its rows with row_number()
            // over the chosen order as ___rn. The outer query a then keeps only one page. The
            // extra ___rn column reaches the reader, but Load ignores it because it reads only
            // named entity columns.
            sql.Insert(0, "select * from (select row_number() over(order by " + sqlOrderBy.ToString() + ") as ___rn,* from (");
            // pCurrentPageIndex counts from zero. With a page size of 10 and index 2, the bounds
            // are ___rn > 20 and ___rn <= 30, which are rows 21 to 30. An index past the last page
            // yields an empty Entities array.
            sql.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize*pCurrentPageIndex,
                pPageSize*(pCurrentPageIndex + 1));


            var retValue = new PagedQueryResult<MS71_QuestionsBankInfo>();

            var entityList = new List<MS71_QuestionsBankInfo>();
            // The page is read first and the count second, as two separate calls with no shared
            // transaction. If rows change in between, the totals can disagree with the page.
            using (IDataReader dataReader = SQLHelper.ExecuteReader(sql.ToString()))
            {
                while (dataReader.Read())
                {
                    MS71_QuestionsBankInfo entity;
                    Load(dataReader, out entity);
                    entityList.Add(entity);
                }
            }
            // Entities holds only the current page, in the order given by row_number.
            retValue.Entities = entityList.ToArray();

            // Counts all matching rows, not just this page, so the caller can show a total.
            int recordCount = Convert.ToInt32(SQLHelper.ExecuteScalar(sqlCount.ToString()));

            retValue.RowCount = recordCount;

            int remainder;
            // Page count is the ceiling of rows divided by page size. For example, 25 rows with
            // size 10 gives DivRem 2 remainder 5, so 3 pages, and 0 rows gives 0 pages. pPageSize
            // must be positive: zero throws DivideByZeroException here, after the page query has
            // already run.
            retValue.PageCount = Math.DivRem(recordCount, pPageSize, out remainder);
            if (remainder > 0)
            {
                retValue.PageCount++;
            }

            return retValue;

        }

        /// <summary>
        /// 根据指定的实体做为查询条件实体与排序表达式进行分页查询
        /// </summary>
        ///<param name="pQueryEntity">用于提供查询条件的实体</param>
        ///<param name="pOrderBys">排序对象列表，排序对象之间有优先级关系，优先级依次降低</param>
        ///<param name="pPageSize">每页大小</param>
        ///<param name="pCurrentPageIndex">当前页面索引</param>
        public PagedQueryResult<MS71_QuestionsBankInfo> PagedQueryByEntity(MS71_QuestionsBankInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Turns the entity into equality conditions, with the same not-null requirement as
            // QueryByEntity.
            var whereConditions = GetWhereConditionByEntity(pQueryEntity);
            // Paging, ordering and the soft-delete and school filter are then applied by
            // PagedQuery.
            return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }



        /// <summary>
        ///实体类与查询条件间转换的方法
        ///</summary>
        ///<param name="pQueryEntity">用于生成查询条件的实体</param>
        /// <returns>并回相应的,描述对象之间关系的IWhereCondition接口对象数组</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(MS71_QuestionsBankInfo pQueryEntity)
        {
            // Builds one equality condition per non-null property, in a fixed column order. An
            // entity with no properties set yields an empty array, which leaves only the base
            // filter, so all live rows of the school are returned.
            var whereConditions = new List<EqualsCondition>();
            // Setting TID gives a lookup by key that still honours the soft-delete and school
            // filter.
            if (pQueryEntity.TID != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "TID", Value = pQueryEntity.TID });
            }
            // Dates are compared for exact equality, so a value must match the stored time to its
            // full precision.
            if (pQueryEntity.CreateDateTime != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.ele_Mode != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "ele_Mode", Value = pQueryEntity.ele_Mode });
            }
            if (pQueryEntity.Qs_Mode != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "Qs_Mode", Value = pQueryEntity.Qs_Mode });
            }
            if (pQueryEntity.EN_Title != null)
            {
                // The title columns are matched by equality as well, not by substring search.
                whereConditions.Add(new EqualsCondition { FieldName = "EN_Title", Value = pQueryEntity.EN_Title });
            }
            if (pQueryEntity.CN_Title != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "CN_Title", Value = pQueryEntity.CN_Title });
            }
            if (pQueryEntity.Qs_Img != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "Qs_Img", Value = pQueryEntity.Qs_Img });
            }
            if (pQueryEntity.Qs_Audio != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "Qs_Audio", Value = pQueryEntity.Qs_Audio });
            }
            if (pQueryEntity.ParentID != null)
            {
                // ParentID equality lists all child rows of one parent.
                whereConditions.Add(new EqualsCondition { FieldName = "ParentID", Value = pQueryEntity.ParentID });
            }
            if (pQueryEntity.answer != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "answer", Value = pQueryEntity.answer });
            }
            // For the integer flags, 0 is non-null, so a query entity with IsShowTitle = 0 filters
            // for that value.
            if (pQueryEntity.IsShowTitle != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "IsShowTitle", Value = pQueryEntity.IsShowTitle });
            }
            if (pQueryEntity.IsShowImg != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "IsShowImg", Value = pQueryEntity.IsShowImg });
            }
            if (pQueryEntity.IsShowAudio != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "IsShowAudio", Value = pQueryEntity.IsShowAudio });
            }
            if (pQueryEntity.word_type != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "word_type", Value = pQueryEntity.word_type });
            }
            if (pQueryEntity.name_type != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "name_type", Value = pQueryEntity.name_type });
            }
            if (pQueryEntity.vowel_type != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "vowel_type", Value = pQueryEntity.vowel_type });
            }
            if (pQueryEntity.consonant_type != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "consonant_type", Value = pQueryEntity.consonant_type });
            }
            if (pQueryEntity.tense_type != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "tense_type", Value = pQueryEntity.tense_type });
            }
            if (pQueryEntity.voice_type != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "voice_type", Value = pQueryEntity.voice_type });
            }
            if (pQueryEntity.sentence_type != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "sentence_type", Value = pQueryEntity.sentence_type });
            }
            if (pQueryEntity.theme_type != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "theme_type", Value = pQueryEntity.theme_type });
            }
            if (pQueryEntity.scene_type != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "scene_type", Value = pQueryEntity.scene_type });
            }
            if (pQueryEntity.edition_type != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "edition_type", Value = pQueryEntity.edition_type });
            }
            if (pQueryEntity.OptionCode != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "OptionCode", Value = pQueryEntity.OptionCode });
            }
            if (pQueryEntity.OptionSort != null)
            {
                // OptionSort is matched exactly, like every other property here.
                whereConditions.Add(new EqualsCondition { FieldName = "OptionSort", Value = pQueryEntity.OptionSort });
            }
            if (pQueryEntity.IsEnabled != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "IsEnabled", Value = pQueryEntity.IsEnabled });
            }
            if (pQueryEntity.QsCode != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "QsCode", Value = pQueryEntity.QsCode });
            }
            if (pQueryEntity.Remark != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "Remark", Value = pQueryEntity.Remark });
            }
            if (pQueryEntity.IsSync != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "IsSync", Value = pQueryEntity.IsSync });
            }
            if (pQueryEntity.SyncDateTime != null)
            {
                whereConditions.Add(new EqualsCondition { FieldName = "SyncDateTime", Value = pQueryEntity.SyncDateTime });
            }
            // Returned as IWhereCondition[] so the result can go straight into Query or
            // PagedQuery.
            return whereConditions.ToArray();
        }


        #endregion

        #region 从数据库中加载实体的相应的数据

        /// <summary>
        /// 通过IDataReader来初始化MS71_QuestionsBank实体相应的数据
        /// </summary>
        ///<param name="pReader">IDataReader</param>
        ///<param name="pInstance">MS71_QuestionsBank实体的一个实例</param>
        public static void Load(IDataReader pReader, out MS71_QuestionsBankInfo pInstance)
        {
            // The new instance is marked as not new, since it comes from an existing row.
            pInstance = new MS71_QuestionsBankInfo {
                    PersistenceHandle = {IsNew = false}
                };
				// Each column is read by name and checked against DBNull, so a NULL column leaves
				// its property at the default. Every name read here must exist in the result set.
				if (pReader["TID"] != DBNull.Value)
				{
					// Direct casts require the database types to match: uniqueidentifier becomes
					// Guid, varchar and text become string, int becomes int, and datetime becomes
					// DateTime. A column of a different type throws InvalidCastException.
					pInstance.TID=(Guid)pReader["TID"];
				}
				if (pReader["SchoolID"] != DBNull.Value)
				{
					// SchoolID is loaded even though callers only ever receive rows of their own
					// school.
					pInstance.SchoolID=(string)pReader["SchoolID"];
				}
				if (pReader["CreateDateTime"] != DBNull.Value)
				{
					pInstance.CreateDateTime=(DateTime)pReader["CreateDateTime"];
				}
				if (pReader["CreatePersonID"] != DBNull.Value)
				{
					pInstance.CreatePersonID=(string)pReader["CreatePersonID"];
				}
				if (pReader["LastUpdateDateTime"] != DBNull.Value)
				{
					pInstance.LastUpdateDateTime=(DateTime)pReader["LastUpdateDateTime"];
				}
				if (pReader["LastUpdatePersonID"] != DBNull.Value)
				{
					pInstance.LastUpdatePersonID=(string)pReader["LastUpdatePersonID"];
				}
				if (pReader["IsDelete"] != DBNull.Value)
				{
					// IsDelete is read back too, which is how GetAll(true) callers can tell
					// soft-deleted rows apart.
					pInstance.IsDelete=(int)pReader["IsDelete"];
				}
				if (pReader["ele_Mode"] != DBNull.Value)
				{
					pInstance.ele_Mode=(string)pReader["ele_Mode"];
				}
				if (pReader["Qs_Mode"] != DBNull.Value)
				{
					pInstance.Qs_Mode=(string)pReader["Qs_Mode"];
				}
				if (pReader["EN_Title"] != DBNull.Value)
				{
					// The text columns EN_Title and CN_Title are read as string.
					pInstance.EN_Title=(string)pReader["EN_Title"];
				}
				if (pReader["CN_Title"] != DBNull.Value)
				{
					pInstance.CN_Title=(string)pReader["CN_Title"];
				}
				if (pReader["Qs_Img"] != DBNull.Value)
				{
					pInstance.Qs_Img=(string)pReader["Qs_Img"];
				}
				if (pReader["Qs_Audio"] != DBNull.Value)
				{
					pInstance.Qs_Audio=(string)pReader["Qs_Audio"];
				}
				if (pReader["ParentID"] != DBNull.Value)
				{
					// ParentID is read as a string, not a Guid, which is why the batch methods
					// below compare it with the id strings directly.
					pInstance.ParentID=(string)pReader["ParentID"];
				}
				if (pReader["answer"] != DBNull.Value)
				{
					pInstance.answer=(string)pReader["answer"];
				}
				if (pReader["IsShowTitle"] != DBNull.Value)
				{
					pInstance.IsShowTitle=(int)pReader["IsShowTitle"];
				}
				if (pReader["IsShowImg"] != DBNull.Value)
				{
					pInstance.IsShowImg=(int)pReader["IsShowImg"];
				}
				if (pReader["IsShowAudio"] != DBNull.Value)
				{
					pInstance.IsShowAudio=(int)pReader["IsShowAudio"];
				}
				if (pReader["word_type"] != DBNull.Value)
				{
					pInstance.word_type=(string)pReader["word_type"];
				}
				if (pReader["name_type"] != DBNull.Value)
				{
					pInstance.name_type=(string)pReader["name_type"];
				}
				if (pReader["vowel_type"] != DBNull.Value)
				{
					pInstance.vowel_type=(string)pReader["vowel_type"];
				}
				if (pReader["consonant_type"] != DBNull.Value)
				{
					pInstance.consonant_type=(string)pReader["consonant_type"];
				}
				if (pReader["tense_type"] != DBNull.Value)
				{
					pInstance.tense_type=(string)pReader["tense_type"];
				}
				if (pReader["voice_type"] != DBNull.Value)
				{
					pInstance.voice_type=(string)pReader["voice_type"];
				}
				if (pReader["sentence_type"] != DBNull.Value)
				{
					pInstance.sentence_type=(string)pReader["sentence_type"];
				}
				if (pReader["theme_type"] != DBNull.Value)
				{
					pInstance.theme_type=(string)pReader["theme_type"];
				}
				if (pReader["scene_type"] != DBNull.Value)
				{
					pInstance.scene_type=(string)pReader["scene_type"];
				}
				if (pReader["edition_type"] != DBNull.Value)
				{
					pInstance.edition_type=(string)pReader["edition_type"];
				}
				if (pReader["OptionCode"] != DBNull.Value)
				{
					pInstance.OptionCode=(string)pReader["OptionCode"];
				}
				if (pReader["OptionSort"] != DBNull.Value)
				{
					// OptionSort is read as an int and left at its default when the column is
					// NULL.
					pInstance.OptionSort=(int)pReader["OptionSort"];
				}
				if (pReader["IsEnabled"] != DBNull.Value)
				{
					pInstance.IsEnabled=(int)pReader["IsEnabled"];
				}
				if (pReader["QsCode"] != DBNull.Value)
				{
					pInstance.QsCode=(string)pReader["QsCode"];
				}
				if (pReader["Remark"] != DBNull.Value)
				{
					pInstance.Remark=(string)pReader["Remark"];
				}
				if (pReader["IsSync"] != DBNull.Value)
				{
					pInstance.IsSync=(int)pReader["IsSync"];
				}
				if (pReader["SyncDateTime"] != DBNull.Value)
				{
					// SyncDateTime is the last column mapped. A new column needs its own block
					// here, as well as entries in the insert, update and query code.
					pInstance.SyncDateTime=(DateTime)pReader["SyncDateTime"];
				}
        }


       


        #endregion


        #region 批量处理： 删除题目和元素
        /// <summary>
        /// 删除题目和元素
        /// </summary>
        ///<param name="QsTids">删除的题目id</param>
        ///<param name="pTran">当外部事务时，外部事务传递进来</param>
        public void DeleteQsAndEleByQsTids(string QsTids,IDbTransaction pTran)
        {
            // A null or empty id string is ignored. Split does not trim, so "a, b" passes " b"
            // with its leading space, and "a,,b" adds an empty id.
            if (string.IsNullOrEmpty(QsTids)) return;
            string[] pTids = QsTids.Split(',');
            // Builds one placeholder per id. For example, "a,b" gives " (@Tid0,@Tid1)" with @Tid0
            // = a and @Tid1 = b, so the ids themselves never enter the statement text.
            string pTidWhere = " (";
            var parms = new List<SqlParameter>();
            var id = 0;
            foreach (var pTid in pTids)
            {
                if (id != 0) pTidWhere += ",";
                pTidWhere += "@Tid" + id;
                // The VarChar type has no size here, so SqlClient takes the size from each value.
                parms.Add(new SqlParameter("@Tid" + id, SqlDbType.VarChar) { Value = pTid });
                id++;
            }
            pTidWhere += ")";
            // Person and school are shared by all four statements in the batch.
            parms.Add(new SqlParameter("@PersonID", SqlDbType.VarChar, 50) { Value = CurrentUserInfo.PersonID });
            parms.Add(new SqlParameter("@SchoolID", SqlDbType.VarChar, 50) { Value = CurrentUserInfo.SchoolID });
            var strSql = new StringBuilder();
            // Runs four updates as one batch. First the element rows in the two TS71 tables linked
            // through ele_ID to the listed questions of this school, then the listed questions,
            // then their direct children by ParentID. The element subqueries do not filter on
            // IsDelete, so flagging the questions first would not change which element rows match.
            // Only one level of children is flagged, and the children's own element rows are not
            // touched.
            strSql.AppendFormat(@"
                ----------删除题目连线题库 
                Update TS71_01_Element_ExtendForLine set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID  
                where ele_ID in (select TID from MS71_QuestionsBank where TID in {0} and SchoolID=@SchoolID)
                Update TS71_02_Element_ExtendForWordAudio set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID  
                where ele_ID in (select TID from MS71_QuestionsBank where TID in {0} and SchoolID=@SchoolID)    
                ----------删除题目表
                Update MS71_QuestionsBank set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID
                where TID in {0} and SchoolID=@SchoolID      
                Update MS71_QuestionsBank set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID
                where ParentID in {0} and SchoolID=@SchoolID   
            ", pTidWhere);

            SqlParameter[] arParms = parms.ToArray();
            // Without pTran, the four updates are sent as one batch but do not commit or roll back
            // as a unit. Pass a SqlTransaction when they must succeed or fail together.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction) pTran, CommandType.Text, strSql.ToString(), arParms);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), arParms);
        }

        #endregion

        #region 批量处理： 删除题目和元素
        /// <summary>
        /// 删除题目的对话信息
        /// </summary>
        ///<param name="QsTids">删除的题目id集合，以逗号分隔</param>
        ///<param name="pTran">当外部事务时，外部事务传递进来</param>
        public void DeleteQsOptionsByQsTids(string QsTids, IDbTransaction pTran)
        {
            // The same id parsing as DeleteQsAndEleByQsTids: split on commas with no trimming, one
            // @TidN parameter each, and a null or empty string returns early.
            if (string.IsNullOrEmpty(QsTids)) return;
            string[] pTids = QsTids.Split(',');
            string pTidWhere = " (";
            var parms = new List<SqlParameter>();
            var id = 0;
            foreach (var pTid in pTids)
            {
                if (id != 0) pTidWhere += ",";
                pTidWhere += "@Tid" + id;
                parms.Add(new SqlParameter("@Tid" + id, SqlDbType.VarChar) { Value = pTid });
                id++;
            }
            pTidWhere += ")";
            parms.Add(new SqlParameter("@PersonID", SqlDbType.VarChar, 50) { Value = CurrentUserInfo.PersonID });
            parms.Add(new SqlParameter("@SchoolID", SqlDbType.VarChar, 50) { Value = CurrentUserInfo.SchoolID });
            var strSql = new StringBuilder();
            // Differs from DeleteQsAndEleByQsTids in that the listed questions themselves stay
            // live. Only their linked element rows and their direct child questions (by ParentID)
            // are flagged as deleted.
            strSql.AppendFormat(@"
                ----------删除元素连线题库 
                Update TS71_01_Element_ExtendForLine set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID  
                where ele_ID in (select TID from MS71_QuestionsBank where TID in {0} and SchoolID=@SchoolID) 
                ----------删除元素对话单词语音库 
                Update TS71_02_Element_ExtendForWordAudio set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID  
                where ele_ID in (select TID from MS71_QuestionsBank where TID in {0} and SchoolID=@SchoolID)       

                ----------删除题目表 
                Update MS71_QuestionsBank set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID
                where ParentID in {0} and SchoolID=@SchoolID   
            ", pTidWhere);

            SqlParameter[] arParms = parms.ToArray();
            // Pass a SqlTransaction when the three updates must succeed or fail together.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), arParms);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), arParms);
        }
        #endregion


        #region 批量处理： 题目激活
        /// <summary>
        /// 激活题目
        /// </summary>
        ///<param name="QsTids">激活的题目id</param>
        ///<param name="pTran">当外部事务时，外部事务传递进来</param>
        public void ActivationQsInfoByQsTids(string QsTids, IDbTransaction pTran)
        {
            // The same id parsing as the delete batches, with a null or empty string returning
            // early.
            if (string.IsNullOrEmpty(QsTids)) return;
            string[] pTids = QsTids.Split(',');
            string pTidWhere = " (";
            var parms = new List<SqlParameter>();
            var id = 0;
            foreach (var pTid in pTids)
            {
                if (id != 0) pTidWhere += ",";
                pTidWhere += "@Tid" + id;
                parms.Add(new SqlParameter("@Tid" + id, SqlDbType.VarChar) { Value = pTid });
                id++;
            }
            pTidWhere += ")";
            parms.Add(new SqlParameter("@PersonID", SqlDbType.VarChar, 50) { Value = CurrentUserInfo.PersonID });
            parms.Add(new SqlParameter("@SchoolID", SqlDbType.VarChar, 50) { Value = CurrentUserInfo.SchoolID });
            var strSql = new StringBuilder();
            // Sets IsEnabled=1 on the listed questions of this school only. Children are not
            // enabled, and IsDelete is untouched, so a soft-deleted question stays hidden from
            // reads that filter on IsDelete=0.
            strSql.AppendFormat(@"
                ----------删除题目表
                Update MS71_QuestionsBank set IsEnabled=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID=@PersonID
                where TID in {0} and SchoolID=@SchoolID       
            ", pTidWhere);

            SqlParameter[] arParms = parms.ToArray();
            // A non-null pTran must be a SqlTransaction, because it is cast before being passed
            // on.
            if (pTran != null)
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), arParms);
            else
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), arParms);
        }

        #endregion
        
    }
}
