/*
 * Maps rows of the [MS13_WeChart_Activity] SQL Server table to MS13_WeChart_ActivityInfo objects
 * and back. It supports create, full and partial update, soft delete, lookup by ID, and filtered
 * and paged queries. Every statement is scoped to the current user's school: inserts and updates
 * stamp SchoolID from CurrentUserInfo, and every read, update and delete filters on it. Rows are
 * never physically removed; delete sets IsDelete to 1, and the readers skip such rows unless
 * GetAll is asked to include them. All readers turn rows into entities through the static Load,
 * and writes go through the inherited SQLHelper, inside the caller's transaction when one is
 * given.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Utility;
namespace DALMERO.DAL
{
    /// <summary>
    /// The interface members that take object IDs are implemented explicitly. They only unbox to
    /// Guid? before delegating to the typed overloads, so code holding the concrete type sees the
    /// Guid? versions and the object forms exist only for callers working through ICRUDable.
    /// </summary>
    public class MS13_WeChart_ActivityDAO : BaseWSDAO, ICRUDable<MS13_WeChart_ActivityInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS13_WeChart_ActivityInfo>
    {
        /// <summary>
        /// pUserInfo is passed straight to BaseWSDAO and nothing else is set up here. The methods
        /// below read the school and person they stamp and filter with from CurrentUserInfo.
        /// </summary>
        public MS13_WeChart_ActivityDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        { }

    	/// <summary>
    	/// Inserts without a caller transaction by passing null to the two-argument overload.
    	/// </summary>
    	public void Create(MS13_WeChart_ActivityInfo pEntity)
        {
            this.Create(pEntity, null);
        }

		/// <summary>
		/// Inserts one row with all 34 columns. Nothing here generates a key, so the caller must
		/// supply TID. The audit and scope fields are overwritten on pEntity itself, so after the
		/// call the caller's object carries the stamped SchoolID, times, person IDs and IsDelete 0.
		/// </summary>
		public void Create(MS13_WeChart_ActivityInfo pEntity, IDbTransaction pTran)
    	{
			// Fails before any SQL is built, so no partial statement is ever sent for a null
			// entity.
			if(pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // The school always comes from the current user, whatever the caller set, so a row
            // cannot be created under another school through this method.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            // Create and update times come from the application's local clock through two separate
            // DateTime.Now reads, so they can differ by a few ticks; Delete instead stamps
            // getdate() from the database server.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
            // New rows start as not deleted; the Delete overloads later set this to 1.
            pEntity.IsDelete = 0;

            
            StringBuilder pSql = new StringBuilder();
            pSql.Append("insert into [MS13_WeChart_Activity](");
			// The column list and the @ placeholders must stay in matching order. Each placeholder
			// also needs a parameter in the array below, and the pParams[i].Value assignments rely
			// on array positions, so a new column has to be inserted at the same position in all
			// four places.
			pSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ActName],[ActTitle],[BeginDate],[EndDate],[Content],[ImgUrl],[AudioUrl],[VideoUrl],[ActivityUrl],[OrgActivityID],[MicCode],[AudioTime],[ActType],[ActBackImgUrl],[SunQrCode],[IsRelease],[ShareImgUrl],[UnLockNum],[ActIntroduce],[ShareTitle],[ReleasePersonID],[IsTemp],[TempQrCode],[ResTempID],[LinkProductID],[ActCode],[ActTipsImgUrl])");
			pSql.Append(" values (");
			pSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ActName,@ActTitle,@BeginDate,@EndDate,@Content,@ImgUrl,@AudioUrl,@VideoUrl,@ActivityUrl,@OrgActivityID,@MicCode,@AudioTime,@ActType,@ActBackImgUrl,@SunQrCode,@IsRelease,@ShareImgUrl,@UnLockNum,@ActIntroduce,@ShareTitle,@ReleasePersonID,@IsTemp,@TempQrCode,@ResTempID,@LinkProductID,@ActCode,@ActTipsImgUrl);");
            
			// For VarChar parameters the declared Size caps how much of the string is sent, so an
			// ActName longer than 250 characters reaches the database cut to 250 rather than
			// causing an error.
			SqlParameter[] pParams = new SqlParameter[]{
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
				new SqlParameter("@SchoolID", SqlDbType.VarChar, 50),
				new SqlParameter("@CreateDateTime", SqlDbType.DateTime, 8),
				new SqlParameter("@CreatePersonID", SqlDbType.VarChar, 50),
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
				new SqlParameter("@IsDelete", SqlDbType.Int, 4),
				new SqlParameter("@ActName", SqlDbType.VarChar, 250),
				new SqlParameter("@ActTitle", SqlDbType.VarChar, 500),
				new SqlParameter("@BeginDate", SqlDbType.DateTime, 8),
				new SqlParameter("@EndDate", SqlDbType.DateTime, 8),
				new SqlParameter("@Content", SqlDbType.VarChar, 2500),
				new SqlParameter("@ImgUrl", SqlDbType.VarChar, 250),
				new SqlParameter("@AudioUrl", SqlDbType.VarChar, 250),
				new SqlParameter("@VideoUrl", SqlDbType.VarChar, 250),
				new SqlParameter("@ActivityUrl", SqlDbType.VarChar, 250),
				new SqlParameter("@OrgActivityID", SqlDbType.VarChar, 50),
				new SqlParameter("@MicCode", SqlDbType.VarChar, 50),
				new SqlParameter("@AudioTime", SqlDbType.VarChar, 50),
				new SqlParameter("@ActType", SqlDbType.VarChar, 50),
				new SqlParameter("@ActBackImgUrl", SqlDbType.VarChar, 500),
				new SqlParameter("@SunQrCode", SqlDbType.VarChar, 500),
				new SqlParameter("@IsRelease", SqlDbType.Int, 4),
				new SqlParameter("@ShareImgUrl", SqlDbType.VarChar, 1000),
				new SqlParameter("@UnLockNum", SqlDbType.Int, 4),
				new SqlParameter("@ActIntroduce", SqlDbType.VarChar, 2500),
				new SqlParameter("@ShareTitle", SqlDbType.VarChar, 2500),
				new SqlParameter("@ReleasePersonID", SqlDbType.VarChar, 50),
				new SqlParameter("@IsTemp", SqlDbType.Int, 4),
				new SqlParameter("@TempQrCode", SqlDbType.VarChar, 500),
				new SqlParameter("@ResTempID", SqlDbType.VarChar, 50),
				new SqlParameter("@LinkProductID", SqlDbType.VarChar, 50),
				new SqlParameter("@ActCode", SqlDbType.VarChar, 50),
				new SqlParameter("@ActTipsImgUrl", SqlDbType.VarChar, 500)};
            			
			// Indices 0 to 33 follow the declaration order above. TID is bound as given, so it
			// must already hold the new row's Guid.
			pParams[0].Value = pEntity.TID;
			pParams[1].Value = pEntity.SchoolID;
			pParams[2].Value = pEntity.CreateDateTime;
			pParams[3].Value = pEntity.CreatePersonID;
			pParams[4].Value = pEntity.LastUpdateDateTime;
			pParams[5].Value = pEntity.LastUpdatePersonID;
			pParams[6].Value = pEntity.IsDelete;
			pParams[7].Value = pEntity.ActName;
			pParams[8].Value = pEntity.ActTitle;
			pParams[9].Value = pEntity.BeginDate;
			pParams[10].Value = pEntity.EndDate;
			pParams[11].Value = pEntity.Content;
			pParams[12].Value = pEntity.ImgUrl;
			pParams[13].Value = pEntity.AudioUrl;
			pParams[14].Value = pEntity.VideoUrl;
			pParams[15].Value = pEntity.ActivityUrl;
			pParams[16].Value = pEntity.OrgActivityID;
			pParams[17].Value = pEntity.MicCode;
			pParams[18].Value = pEntity.AudioTime;
			pParams[19].Value = pEntity.ActType;
			pParams[20].Value = pEntity.ActBackImgUrl;
			pParams[21].Value = pEntity.SunQrCode;
			pParams[22].Value = pEntity.IsRelease;
			pParams[23].Value = pEntity.ShareImgUrl;
			pParams[24].Value = pEntity.UnLockNum;
			pParams[25].Value = pEntity.ActIntroduce;
			pParams[26].Value = pEntity.ShareTitle;
			pParams[27].Value = pEntity.ReleasePersonID;
			pParams[28].Value = pEntity.IsTemp;
			pParams[29].Value = pEntity.TempQrCode;
			pParams[30].Value = pEntity.ResTempID;
			pParams[31].Value = pEntity.LinkProductID;
			pParams[32].Value = pEntity.ActCode;
			pParams[33].Value = pEntity.ActTipsImgUrl;
						
            // With a transaction the insert joins it and commits or rolls back with the caller's
            // other work. pTran must be a SqlTransaction, or the cast throws InvalidCastException.
            if(pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pSql.ToString(), pParams);
            }
            else
            {
                // Without a transaction the statement runs on its own through the helper.
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, pSql.ToString(), pParams);
            }
            
    	}
        

        /// <summary>
        /// Returns the row with this TID only if it is not soft-deleted and belongs to the current
        /// user's school. Otherwise it returns null, as it does for a null pID.
        /// </summary>
        public MS13_WeChart_ActivityInfo GetByID(Guid? pID)
        {
            if (pID == null)
            {
                return null;
            }

            // The Guid is formatted in its hyphenated form and placed between quotes in the SQL
            // text, as is the school ID.
            string pTID = pID.ToString();
            StringBuilder pSql = new StringBuilder();
            pSql.AppendFormat("select * from [MS13_WeChart_Activity] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",pTID,this.CurrentUserInfo.SchoolID);
            MS13_WeChart_ActivityInfo instance = null;
            // The using block disposes the reader even when Load throws partway through a row.
            using (IDataReader reader = this.SQLHelper.ExecuteReader(pSql.ToString()))
            {
                // Only the first row is loaded; the break ends the loop, so any further rows with
                // the same TID would be ignored.
                while (reader.Read())
                {
                    MS13_WeChart_ActivityDAO.Load(reader, out instance);
                    break;
                }
            }
            // Stays null when the query returned no row.
            return instance;
        }

        /// <summary>
        /// pID must be null or a boxed Guid or Guid?. Anything else, such as a string holding a
        /// Guid, makes the unboxing cast throw InvalidCastException.
        /// </summary>
        MS13_WeChart_ActivityInfo ICRUDable<MS13_WeChart_ActivityInfo>.GetByID(object pID)
        {
            Guid? pTID = (Guid?)pID;
            return this.GetByID(pTID);
        }

        /// <summary>
        /// When pIncludeDeleted is true, soft-deleted rows are returned as well. Both branches stay
        /// limited to the current school.
        /// </summary>
        public MS13_WeChart_ActivityInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder pSql = new StringBuilder();
            if (pIncludeDeleted)
            {
                // where 1=1 gives this branch the same shape as the other one, so the school
                // condition can follow with and.
                pSql.AppendFormat("select * from [MS13_WeChart_Activity] where 1=1  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
            }
            else
            {
                pSql.AppendFormat("select * from [MS13_WeChart_Activity] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            // The rows are collected in a list first because the reader cannot report its row
            // count up front.
            List<MS13_WeChart_ActivityInfo> pCollection = new List<MS13_WeChart_ActivityInfo>();
            using (IDataReader reader = this.SQLHelper.ExecuteReader(pSql.ToString()))
            {
                while (reader.Read())
                {
                    MS13_WeChart_ActivityInfo instance;
                    MS13_WeChart_ActivityDAO.Load(reader, out instance);
                    pCollection.Add(instance);
               }
            }
            // Returns an empty array, never null, when no row matches.
            return pCollection.ToArray();
        }

        /// <summary>
        /// The parameterless form excludes soft-deleted rows.
        /// </summary>
        public MS13_WeChart_ActivityInfo[] GetAll()
        {
            return this.GetAll(false);
        } 
        

        /// <summary>
        /// Sets all 29 editable columns from pEntity, whether or not the caller changed them;
        /// UpdateNotNull skips null properties instead. CreateDateTime, CreatePersonID, SchoolID
        /// and IsDelete are not in the SET list, so Update can neither move a row to another school
        /// nor undelete it.
        /// </summary>
        public void Update(MS13_WeChart_ActivityInfo pEntity, IDbTransaction pTran)
    	{
			if(pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }
            // Overwritten so the entity shows the school used in the WHERE clause. The SchoolID
            // parameter itself reads CurrentUserInfo directly.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
           	pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            
            StringBuilder pSql = new StringBuilder();
            pSql.Append("update [MS13_WeChart_Activity] set ");
			// The SET list must match the first 29 parameters below in order, because values are
			// assigned by index at the next step.
			pSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ActName]=@ActName,[ActTitle]=@ActTitle,[BeginDate]=@BeginDate,[EndDate]=@EndDate,[Content]=@Content,[ImgUrl]=@ImgUrl,[AudioUrl]=@AudioUrl,[VideoUrl]=@VideoUrl,[ActivityUrl]=@ActivityUrl,[OrgActivityID]=@OrgActivityID,[MicCode]=@MicCode,[AudioTime]=@AudioTime,[ActType]=@ActType,[ActBackImgUrl]=@ActBackImgUrl,[SunQrCode]=@SunQrCode,[IsRelease]=@IsRelease,[ShareImgUrl]=@ShareImgUrl,[UnLockNum]=@UnLockNum,[ActIntroduce]=@ActIntroduce,[ShareTitle]=@ShareTitle,[ReleasePersonID]=@ReleasePersonID,[IsTemp]=@IsTemp,[TempQrCode]=@TempQrCode,[ResTempID]=@ResTempID,[LinkProductID]=@LinkProductID,[ActCode]=@ActCode,[ActTipsImgUrl]=@ActTipsImgUrl");
			// The WHERE has no IsDelete test, so a soft-deleted row with this TID is still
			// updated. A TID from another school matches nothing, and the statement then changes
			// zero rows without an error, since the affected count is not read.
			pSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            
			// The last two parameters feed the WHERE clause. Keep them after the SET parameters so
			// that indices 29 and 30 below still point at them.
			SqlParameter[] pParams = new SqlParameter[]{
				new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),
				new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),
				new SqlParameter("@ActName", SqlDbType.VarChar, 250),
				new SqlParameter("@ActTitle", SqlDbType.VarChar, 500),
				new SqlParameter("@BeginDate", SqlDbType.DateTime, 8),
				new SqlParameter("@EndDate", SqlDbType.DateTime, 8),
				new SqlParameter("@Content", SqlDbType.VarChar, 2500),
				new SqlParameter("@ImgUrl", SqlDbType.VarChar, 250),
				new SqlParameter("@AudioUrl", SqlDbType.VarChar, 250),
				new SqlParameter("@VideoUrl", SqlDbType.VarChar, 250),
				new SqlParameter("@ActivityUrl", SqlDbType.VarChar, 250),
				new SqlParameter("@OrgActivityID", SqlDbType.VarChar, 50),
				new SqlParameter("@MicCode", SqlDbType.VarChar, 50),
				new SqlParameter("@AudioTime", SqlDbType.VarChar, 50),
				new SqlParameter("@ActType", SqlDbType.VarChar, 50),
				new SqlParameter("@ActBackImgUrl", SqlDbType.VarChar, 500),
				new SqlParameter("@SunQrCode", SqlDbType.VarChar, 500),
				new SqlParameter("@IsRelease", SqlDbType.Int, 4),
				new SqlParameter("@ShareImgUrl", SqlDbType.VarChar, 1000),
				new SqlParameter("@UnLockNum", SqlDbType.Int, 4),
				new SqlParameter("@ActIntroduce", SqlDbType.VarChar, 2500),
				new SqlParameter("@ShareTitle", SqlDbType.VarChar, 2500),
				new SqlParameter("@ReleasePersonID", SqlDbType.VarChar, 50),
				new SqlParameter("@IsTemp", SqlDbType.Int, 4),
				new SqlParameter("@TempQrCode", SqlDbType.VarChar, 500),
				new SqlParameter("@ResTempID", SqlDbType.VarChar, 50),
				new SqlParameter("@LinkProductID", SqlDbType.VarChar, 50),
				new SqlParameter("@ActCode", SqlDbType.VarChar, 50),
				new SqlParameter("@ActTipsImgUrl", SqlDbType.VarChar, 500),
				new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),
				new SqlParameter("@SchoolID", SqlDbType.VarChar, 50)};
						
			// Indices 0 to 28 follow the SET list; 29 and 30 are the key and the school.
			pParams[0].Value = pEntity.LastUpdateDateTime;
			pParams[1].Value = pEntity.LastUpdatePersonID;
			pParams[2].Value = pEntity.ActName;
			pParams[3].Value = pEntity.ActTitle;
			pParams[4].Value = pEntity.BeginDate;
			pParams[5].Value = pEntity.EndDate;
			pParams[6].Value = pEntity.Content;
			pParams[7].Value = pEntity.ImgUrl;
			pParams[8].Value = pEntity.AudioUrl;
			pParams[9].Value = pEntity.VideoUrl;
			pParams[10].Value = pEntity.ActivityUrl;
			pParams[11].Value = pEntity.OrgActivityID;
			pParams[12].Value = pEntity.MicCode;
			pParams[13].Value = pEntity.AudioTime;
			pParams[14].Value = pEntity.ActType;
			pParams[15].Value = pEntity.ActBackImgUrl;
			pParams[16].Value = pEntity.SunQrCode;
			pParams[17].Value = pEntity.IsRelease;
			pParams[18].Value = pEntity.ShareImgUrl;
			pParams[19].Value = pEntity.UnLockNum;
			pParams[20].Value = pEntity.ActIntroduce;
			pParams[21].Value = pEntity.ShareTitle;
			pParams[22].Value = pEntity.ReleasePersonID;
			pParams[23].Value = pEntity.IsTemp;
			pParams[24].Value = pEntity.TempQrCode;
			pParams[25].Value = pEntity.ResTempID;
			pParams[26].Value = pEntity.LinkProductID;
			pParams[27].Value = pEntity.ActCode;
			pParams[28].Value = pEntity.ActTipsImgUrl;
			pParams[29].Value = pEntity.TID;
			// The school comes from the current user, not from pEntity, although both hold the
			// same value after the assignment above.
			pParams[30].Value = this.CurrentUserInfo.SchoolID;
						
            // Same transaction rule as Create: pTran must be a SqlTransaction.
            if(pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pSql.ToString(), pParams);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, pSql.ToString(), pParams);
            }
            
    	}

        /// <summary>
        /// Full update without a caller transaction.
        /// </summary>
        public void Update(MS13_WeChart_ActivityInfo pEntity)
        {
            this.Update(pEntity, null);
        }

        public void UpdateNotNull(MS13_WeChart_ActivityInfo pEntity, IDbTransaction pTran)
        {
			if(pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;            
            
            // Records whether any SET fragment was appended; the statement is sent only when one
            // was.
            bool pHasSavedField = false;
            // Parameters are added in step with their SET fragments, so the list holds exactly the
            // parameters the final SQL names.
            List<SqlParameter> pParamCollection = new List<SqlParameter>();
            StringBuilder pSql = new StringBuilder();
            // CreateDateTime, CreatePersonID, SchoolID, IsDelete and TID never appear in this SET
            // list, even when set on pEntity.
            pSql.Append("update [MS13_WeChart_Activity] set ");
            
			// LastUpdateDateTime was just given DateTime.Now, so this branch is taken on every
			// call. Each UpdateNotNull therefore stamps the update time even when no content field
			// is set.
			if(pEntity.LastUpdateDateTime != null)
            {
				pSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter pLastUpdateDateTime= new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
        		pLastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
        		pParamCollection.Add(pLastUpdateDateTime);
				pHasSavedField = true;
            }
			
			// This is skipped when the current user has no PersonID, which leaves the stored value
			// unchanged.
			if(pEntity.LastUpdatePersonID != null)
            {
				pSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter pLastUpdatePersonID= new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
        		pLastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
        		pParamCollection.Add(pLastUpdatePersonID);
				pHasSavedField = true;
            }
			
			if(pEntity.ActName != null)
            {
				pSql.Append("[ActName]=@ActName,");
                SqlParameter pActName= new SqlParameter("@ActName", SqlDbType.VarChar, 250);
        		pActName.Value = pEntity.ActName;
        		pParamCollection.Add(pActName);
				pHasSavedField = true;
            }
			
			if(pEntity.ActTitle != null)
            {
				pSql.Append("[ActTitle]=@ActTitle,");
                SqlParameter pActTitle= new SqlParameter("@ActTitle", SqlDbType.VarChar, 500);
        		pActTitle.Value = pEntity.ActTitle;
        		pParamCollection.Add(pActTitle);
				pHasSavedField = true;
            }
			
			// Dates follow the same rule as strings: a null BeginDate keeps the stored date, and
			// any non-null value replaces it.
			if(pEntity.BeginDate != null)
            {
				pSql.Append("[BeginDate]=@BeginDate,");
                SqlParameter pBeginDate= new SqlParameter("@BeginDate", SqlDbType.DateTime, 8);
        		pBeginDate.Value = pEntity.BeginDate;
        		pParamCollection.Add(pBeginDate);
				pHasSavedField = true;
            }
			
			if(pEntity.EndDate != null)
            {
				pSql.Append("[EndDate]=@EndDate,");
                SqlParameter pEndDate= new SqlParameter("@EndDate", SqlDbType.DateTime, 8);
        		pEndDate.Value = pEntity.EndDate;
        		pParamCollection.Add(pEndDate);
				pHasSavedField = true;
            }
			
			// Content is bound with a 2500 size, so longer text is cut to that length when sent.
			if(pEntity.Content != null)
            {
				pSql.Append("[Content]=@Content,");
                SqlParameter pContent= new SqlParameter("@Content", SqlDbType.VarChar, 2500);
        		pContent.Value = pEntity.Content;
        		pParamCollection.Add(pContent);
				pHasSavedField = true;
            }
			
			if(pEntity.ImgUrl != null)
            {
				pSql.Append("[ImgUrl]=@ImgUrl,");
                SqlParameter pImgUrl= new SqlParameter("@ImgUrl", SqlDbType.VarChar, 250);
        		pImgUrl.Value = pEntity.ImgUrl;
        		pParamCollection.Add(pImgUrl);
				pHasSavedField = true;
            }
			
			if(pEntity.AudioUrl != null)
            {
				pSql.Append("[AudioUrl]=@AudioUrl,");
                SqlParameter pAudioUrl= new SqlParameter("@AudioUrl", SqlDbType.VarChar, 250);
        		pAudioUrl.Value = pEntity.AudioUrl;
        		pParamCollection.Add(pAudioUrl);
				pHasSavedField = true;
            }
			
			if(pEntity.VideoUrl != null)
            {
				pSql.Append("[VideoUrl]=@VideoUrl,");
                SqlParameter pVideoUrl= new SqlParameter("@VideoUrl", SqlDbType.VarChar, 250);
        		pVideoUrl.Value = pEntity.VideoUrl;
        		pParamCollection.Add(pVideoUrl);
				pHasSavedField = true;
            }
			
			if(pEntity.ActivityUrl != null)
            {
				pSql.Append("[ActivityUrl]=@ActivityUrl,");
                SqlParameter pActivityUrl= new SqlParameter("@ActivityUrl", SqlDbType.VarChar, 250);
        		pActivityUrl.Value = pEntity.ActivityUrl;
        		pParamCollection.Add(pActivityUrl);
				pHasSavedField = true;
            }
			
			if(pEntity.OrgActivityID != null)
            {
				pSql.Append("[OrgActivityID]=@OrgActivityID,");
                SqlParameter pOrgActivityID= new SqlParameter("@OrgActivityID", SqlDbType.VarChar, 50);
        		pOrgActivityID.Value = pEntity.OrgActivityID;
        		pParamCollection.Add(pOrgActivityID);
				pHasSavedField = true;
            }
			
			if(pEntity.MicCode != null)
            {
				pSql.Append("[MicCode]=@MicCode,");
                SqlParameter pMicCode= new SqlParameter("@MicCode", SqlDbType.VarChar, 50);
        		pMicCode.Value = pEntity.MicCode;
        		pParamCollection.Add(pMicCode);
				pHasSavedField = true;
            }
			
			if(pEntity.AudioTime != null)
            {
				pSql.Append("[AudioTime]=@AudioTime,");
                SqlParameter pAudioTime= new SqlParameter("@AudioTime", SqlDbType.VarChar, 50);
        		pAudioTime.Value = pEntity.AudioTime;
        		pParamCollection.Add(pAudioTime);
				pHasSavedField = true;
            }
			
			if(pEntity.ActType != null)
            {
				pSql.Append("[ActType]=@ActType,");
                SqlParameter pActType= new SqlParameter("@ActType", SqlDbType.VarChar, 50);
        		pActType.Value = pEntity.ActType;
        		pParamCollection.Add(pActType);
				pHasSavedField = true;
            }
			
			if(pEntity.ActBackImgUrl != null)
            {
				pSql.Append("[ActBackImgUrl]=@ActBackImgUrl,");
                SqlParameter pActBackImgUrl= new SqlParameter("@ActBackImgUrl", SqlDbType.VarChar, 500);
        		pActBackImgUrl.Value = pEntity.ActBackImgUrl;
        		pParamCollection.Add(pActBackImgUrl);
				pHasSavedField = true;
            }
			
			if(pEntity.SunQrCode != null)
            {
				pSql.Append("[SunQrCode]=@SunQrCode,");
                SqlParameter pSunQrCode= new SqlParameter("@SunQrCode", SqlDbType.VarChar, 500);
        		pSunQrCode.Value = pEntity.SunQrCode;
        		pParamCollection.Add(pSunQrCode);
				pHasSavedField = true;
            }
			
			// Zero is not null, so IsRelease 0 is written; only null leaves the column alone. The
			// same holds for UnLockNum and IsTemp.
			if(pEntity.IsRelease != null)
            {
				pSql.Append("[IsRelease]=@IsRelease,");
                SqlParameter pIsRelease= new SqlParameter("@IsRelease", SqlDbType.Int, 4);
        		pIsRelease.Value = pEntity.IsRelease;
        		pParamCollection.Add(pIsRelease);
				pHasSavedField = true;
            }
			
			if(pEntity.ShareImgUrl != null)
            {
				pSql.Append("[ShareImgUrl]=@ShareImgUrl,");
                SqlParameter pShareImgUrl= new SqlParameter("@ShareImgUrl", SqlDbType.VarChar, 1000);
        		pShareImgUrl.Value = pEntity.ShareImgUrl;
        		pParamCollection.Add(pShareImgUrl);
				pHasSavedField = true;
            }
			
			// An UnLockNum of 0 overwrites the stored count.
			if(pEntity.UnLockNum != null)
            {
				pSql.Append("[UnLockNum]=@UnLockNum,");
                SqlParameter pUnLockNum= new SqlParameter("@UnLockNum", SqlDbType.Int, 4);
        		pUnLockNum.Value = pEntity.UnLockNum;
        		pParamCollection.Add(pUnLockNum);
				pHasSavedField = true;
            }
			
			if(pEntity.ActIntroduce != null)
            {
				pSql.Append("[ActIntroduce]=@ActIntroduce,");
                SqlParameter pActIntroduce= new SqlParameter("@ActIntroduce", SqlDbType.VarChar, 2500);
        		pActIntroduce.Value = pEntity.ActIntroduce;
        		pParamCollection.Add(pActIntroduce);
				pHasSavedField = true;
            }
			
			if(pEntity.ShareTitle != null)
            {
				pSql.Append("[ShareTitle]=@ShareTitle,");
                SqlParameter pShareTitle= new SqlParameter("@ShareTitle", SqlDbType.VarChar, 2500);
        		pShareTitle.Value = pEntity.ShareTitle;
        		pParamCollection.Add(pShareTitle);
				pHasSavedField = true;
            }
			
			if(pEntity.ReleasePersonID != null)
            {
				pSql.Append("[ReleasePersonID]=@ReleasePersonID,");
                SqlParameter pReleasePersonID= new SqlParameter("@ReleasePersonID", SqlDbType.VarChar, 50);
        		pReleasePersonID.Value = pEntity.ReleasePersonID;
        		pParamCollection.Add(pReleasePersonID);
				pHasSavedField = true;
            }
			
			if(pEntity.IsTemp != null)
            {
				pSql.Append("[IsTemp]=@IsTemp,");
                SqlParameter pIsTemp= new SqlParameter("@IsTemp", SqlDbType.Int, 4);
        		pIsTemp.Value = pEntity.IsTemp;
        		pParamCollection.Add(pIsTemp);
				pHasSavedField = true;
            }
			
			if(pEntity.TempQrCode != null)
            {
				pSql.Append("[TempQrCode]=@TempQrCode,");
                SqlParameter pTempQrCode= new SqlParameter("@TempQrCode", SqlDbType.VarChar, 500);
        		pTempQrCode.Value = pEntity.TempQrCode;
        		pParamCollection.Add(pTempQrCode);
				pHasSavedField = true;
            }
			
			if(pEntity.ResTempID != null)
            {
				pSql.Append("[ResTempID]=@ResTempID,");
                SqlParameter pResTempID= new SqlParameter("@ResTempID", SqlDbType.VarChar, 50);
        		pResTempID.Value = pEntity.ResTempID;
        		pParamCollection.Add(pResTempID);
				pHasSavedField = true;
            }
			
			if(pEntity.LinkProductID != null)
            {
				pSql.Append("[LinkProductID]=@LinkProductID,");
                SqlParameter pLinkProductID= new SqlParameter("@LinkProductID", SqlDbType.VarChar, 50);
        		pLinkProductID.Value = pEntity.LinkProductID;
        		pParamCollection.Add(pLinkProductID);
				pHasSavedField = true;
            }
			
			if(pEntity.ActCode != null)
            {
				pSql.Append("[ActCode]=@ActCode,");
                SqlParameter pActCode= new SqlParameter("@ActCode", SqlDbType.VarChar, 50);
        		pActCode.Value = pEntity.ActCode;
        		pParamCollection.Add(pActCode);
				pHasSavedField = true;
            }
			
			if(pEntity.ActTipsImgUrl != null)
            {
				pSql.Append("[ActTipsImgUrl]=@ActTipsImgUrl,");
                SqlParameter pActTipsImgUrl= new SqlParameter("@ActTipsImgUrl", SqlDbType.VarChar, 500);
        		pActTipsImgUrl.Value = pEntity.ActTipsImgUrl;
        		pParamCollection.Add(pActTipsImgUrl);
				pHasSavedField = true;
            }
			            
            if (pHasSavedField==false)
            {
                return;
            }
            // Every fragment ends with a comma. Removing the last character turns
            // ...,[ActName]=@ActName, into ...,[ActName]=@ActName before the WHERE is added.
            pSql.Remove(pSql.Length-1,1);
            			
			// Same scoping as Update: soft-deleted rows are still matched, and other schools' rows
			// are not.
			pSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            // TID comes from pEntity unchecked; a TID that matches no row of this school leaves
            // the table unchanged.
            SqlParameter pTID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
			pTID.Value = pEntity.TID;
			pParamCollection.Add(pTID);
            SqlParameter pSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            // As in Update, the filter uses the current user's school rather than the value stored
            // on pEntity.
            pSchoolID.Value = this.CurrentUserInfo.SchoolID;
            pParamCollection.Add(pSchoolID);
						
            if(pTran != null)
            {
                // Same transaction rule as Create; the list is turned into an array because the
                // helper takes SqlParameter[].
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pSql.ToString(),  pParamCollection.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, pSql.ToString(),  pParamCollection.ToArray());
            }
            
    	}

        /// <summary>
        /// Partial update without a caller transaction.
        /// </summary>
        public void UpdateNotNull(MS13_WeChart_ActivityInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
        }
 
		/// <summary>
		/// Soft delete of one entity without a caller transaction.
		/// </summary>
		public void Delete(MS13_WeChart_ActivityInfo pEntity)
        {
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// Unlike Delete(Guid?), which silently returns on null, this overload throws
        /// ArgumentException when the entity has no TID, so a missing key is reported instead of
        /// ignored.
        /// </summary>
        public void Delete(MS13_WeChart_ActivityInfo pEntity, IDbTransaction pTran)
        {
			if(pEntity == null)
            {
                throw new System.ArgumentNullException("pEntity");
            }

            if (pEntity.TID == null)
            {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // Hands the key to the ID overload, which does the actual flagging.
            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// Soft delete: sets IsDelete to 1 and stamps the deleting person, and the row stays in the
        /// table. GetByID, GetAll(), Query and PagedQuery then stop returning it. A null pID does
        /// nothing.
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            if (pID == null)
            {
                return;
            }
            StringBuilder pSql = new StringBuilder();
            // LastUpdateDateTime uses the database server's getdate() here, not the application
            // clock used by Create and Update. The SchoolID condition leaves an ID from another
            // school untouched.
            pSql.AppendFormat("update [MS13_WeChart_Activity] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] pParams = new SqlParameter[]{
				new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID},
				new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=this.CurrentUserInfo.SchoolID},
				new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}
            };
            // Same transaction rule as Create: pTran must be a SqlTransaction.
            if(pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pSql.ToString(), pParams);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, pSql.ToString(), pParams);
            }
        }

        /// <summary>
        /// pID must be null or a boxed Guid; a null ends in the silent return of the Guid?
        /// overload.
        /// </summary>
        void ICRUDable<MS13_WeChart_ActivityInfo>.Delete(object pID, IDbTransaction pTran)
        {
            Guid? pTID = (Guid?)pID;
            this.Delete(pTID, pTran);
        }

        /// <summary>
        /// Collects the TIDs and hands them to the Guid?[] overload, so all rows are flagged in one
        /// UPDATE. pEntities itself must not be null, since its Length is read first. A null
        /// element throws ArgumentNullException before any SQL runs.
        /// </summary>
        public void Delete(MS13_WeChart_ActivityInfo[] pEntities, IDbTransaction pTran)
        {
            // The ID array has the same length and order as pEntities.
            Guid?[] pIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new System.ArgumentNullException("pEntity");
                }
                pIDs[i] = pEntities[i].TID;
            }
            this.Delete(pIDs, pTran);
        }

        /// <summary>
        /// Batch soft delete without a caller transaction.
        /// </summary>
        public void Delete(MS13_WeChart_ActivityInfo[] pEntities)
        {
            this.Delete(pEntities, null);
        }

        /// <summary>
        /// Batch soft delete by ID without a caller transaction.
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            this.Delete(pIDs, null);
        }

        /// <summary>
        /// Soft-deletes every listed ID of the current school in a single statement. Null or empty
        /// input returns early, which also keeps the Substring below from running on an empty
        /// builder, where Length - 1 would be -1 and throw.
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
            StringBuilder pFilter = new StringBuilder();
            // Each ID is quoted and followed by a comma, so two IDs give 'g1','g2', and the
            // Substring below drops the final comma to form the IN list.
            foreach (Guid? pTID in pIDs)
            {
                pFilter.AppendFormat("'{0}',", pTID.ToString());
            }

            StringBuilder pSql = new StringBuilder();
            // Only rows of the current school are flagged, so IDs belonging to other schools are
            // skipped without an error. Duplicate IDs in the list flag the row once.
            pSql.Append("update [MS13_WeChart_Activity] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + pFilter.ToString().Substring(0, pFilter.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
            SqlParameter[] pParams = new SqlParameter[]{
				new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=this.CurrentUserInfo.PersonID},
                new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID }
            };
            // Same transaction rule as Create; the whole batch succeeds or fails as one statement.
            if(pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, pSql.ToString(), pParams);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, pSql.ToString(), pParams);
            }
        }

        /// <summary>
        /// Cast&lt;Guid?&gt; requires each element to be a boxed Guid or null. Any other element
        /// throws InvalidCastException when ToArray enumerates it, before any SQL runs.
        /// </summary>
        void ICRUDable<MS13_WeChart_ActivityInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            Guid?[] pEntities = pIDs.Cast<Guid?>().ToArray();
            this.Delete(pEntities, pTran);
        }

        /// <summary>
        /// Same as the transactional form, but runs without a caller transaction.
        /// </summary>
        void ICRUDable<MS13_WeChart_ActivityInfo>.Delete(object[] pIDs)
        {
            Guid?[] pEntities = pIDs.Cast<Guid?>().ToArray();
            this.Delete(pEntities, null);
        }
        /// <summary>
        /// Returns all non-deleted rows of the current school. The WHERE and ORDER BY text that
        /// SQLUtil generates from the arguments is appended to the base text, which ends in a space
        /// so that text can follow directly.
        /// </summary>
        public MS13_WeChart_ActivityInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder pSql = new StringBuilder();
            //20170214 增加schoolid过滤
            pSql.AppendFormat("select * from [MS13_WeChart_Activity] where [IsDelete]=0 and [SchoolID]='{0}' ",this.CurrentUserInfo.SchoolID);
            // The generated condition text follows the school filter directly, so it has to fit
            // after an existing WHERE clause.
            pSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            pSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<MS13_WeChart_ActivityInfo> pCollection = new List<MS13_WeChart_ActivityInfo>();
            using (IDataReader reader = this.SQLHelper.ExecuteReader(pSql.ToString()))
            {
                while (reader.Read())
                {
                    MS13_WeChart_ActivityInfo instance;
                    MS13_WeChart_ActivityDAO.Load(reader, out instance);
                    pCollection.Add(instance);
                }
            }
            // Returns an empty array, never null, when no row matches.
            return pCollection.ToArray();
        }

        /// <summary>
        /// Returns one page of non-deleted rows of the current school, plus the total row count and
        /// the page count. pCurrentPageIndex is zero-based: with pPageSize 10 and index 2 the
        /// filter is ___rn &gt;20 and ___rn &lt;=30, which selects rows 21 to 30 of the ordered
        /// result.
        /// </summary>
        public PagedQueryResult<MS13_WeChart_ActivityInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder pSql = new StringBuilder();
            StringBuilder pSqlOrderBy = new StringBuilder();
            StringBuilder pSqlCount = new StringBuilder();
            pSql.AppendFormat("select * from [MS13_WeChart_Activity]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            // The count query gets exactly the same conditions as the data query, so RowCount
            // counts the whole filtered set, not only the page.
            pSqlCount.AppendFormat("select count(1) from [MS13_WeChart_Activity]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition pWhereCondition in pWhereConditions)
                {
                    // Each condition's expression is joined with and and is not wrapped in
                    // parentheses here, so an expression that contains or needs its own
                    // parentheses to keep its meaning.
                    pSql.AppendFormat(" and {0}", pWhereCondition.GetExpression());
                    pSqlCount.AppendFormat(" and {0}", pWhereCondition.GetExpression());
                }
            }
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy pOrderBy in pOrderBys)
                {
                    // Field names are put in square brackets, and any direction other than Asc
                    // sorts descending. Two fields give, for example, [ActName] asc,[BeginDate]
                    // desc once the trailing comma is removed below.
                    pSqlOrderBy.AppendFormat("[{0}] {1},", pOrderBy.FieldName, pOrderBy.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                // Drops the trailing comma left by the loop; this is reached only when at least
                // one OrderBy was given, so the builder is never empty here.
                pSqlOrderBy.Remove(pSqlOrderBy.Length - 1, 1);
            }
            else
            {
                // Without an explicit order, rows are numbered by TID descending, because
                // row_number() needs an ORDER BY.
                pSqlOrderBy.AppendFormat("[TID] desc");
            }
            // Replaces only the leading 8 characters, which are exactly "select *", and turns the
            // query into a derived table numbered by row_number(). For the first page of ten the
            // result reads: select * from (select row_number() over(order by [TID] desc) as
            // ___rn,* from [MS13_WeChart_Activity] where ... ) as a where ___rn >0 and ___rn <=10.
            pSql.Replace("select *", "select * from (select row_number() over(order by " + pSqlOrderBy + ") as ___rn,*", 0, 8);
            // The outer select * also returns the ___rn column; Load reads columns by name, so the
            // extra column is ignored.
            pSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS13_WeChart_ActivityInfo> pPagedQueryResult = new PagedQueryResult<MS13_WeChart_ActivityInfo>();
            List<MS13_WeChart_ActivityInfo> pCollection = new List<MS13_WeChart_ActivityInfo>();

            using (IDataReader reader = this.SQLHelper.ExecuteReader(pSql.ToString()))
            {
                while (reader.Read())
                {
                    MS13_WeChart_ActivityInfo instance;
                    MS13_WeChart_ActivityDAO.Load(reader, out instance);
                    pCollection.Add(instance);
               }
            }
            // The page array is empty when the index points past the last page.
            pPagedQueryResult.Entities = pCollection.ToArray();
            // The count runs as a second statement after the page reader has been disposed.
            int pRowCount = System.Convert.ToInt32(this.SQLHelper.ExecuteScalar(pSqlCount.ToString()));
            pPagedQueryResult.RowCount = pRowCount;
            int pTemp = 0;
            // PageCount rounds up: 25 rows at 10 per page give 2 remainder 5, so 3 pages; 20 rows
            // give exactly 2, and 0 rows give 0. A pPageSize of 0 makes DivRem throw
            // DivideByZeroException after both queries have already run.
            pPagedQueryResult.PageCount = Math.DivRem(pRowCount, pPageSize, out pTemp);
            if (pTemp > 0)
            {
                pPagedQueryResult.PageCount++;
            }
            return pPagedQueryResult;
        }
        


        /// <summary>
        /// Turns the non-null properties of pQueryEntity into equality conditions and runs Query.
        /// pQueryEntity must not be null, since its properties are read directly.
        /// </summary>
        public MS13_WeChart_ActivityInfo[] QueryByEntity(MS13_WeChart_ActivityInfo pQueryEntity,OrderBy[] pOrderBys)
        {
            IWhereCondition[] pWhereCondtions = GetWhereConditionByEntity(pQueryEntity);
            return this.Query(pWhereCondtions, pOrderBys);
        }

        /// <summary>
        /// Same as QueryByEntity but paged. With every property null no condition is added, so the
        /// result pages through all non-deleted rows of the school.
        /// </summary>
        public PagedQueryResult<MS13_WeChart_ActivityInfo> PagedQueryByEntity(MS13_WeChart_ActivityInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] pWhereCondtions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(pWhereCondtions,pOrderBys,pPageSize,pCurrentPageIndex);
        }

        /// <summary>
        /// Each non-null property becomes one EqualsCondition on the column of the same name, and
        /// all of them are joined with and. SchoolID and IsDelete are never included; Query and
        /// PagedQuery filter on those anyway. The list's EqualsCondition[] is returned as
        /// IWhereCondition[] through array covariance.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS13_WeChart_ActivityInfo pQueryEntity)
        {
            List<EqualsCondition> pWhereConditions=new List<EqualsCondition>();
            
			// A TID condition narrows the result to at most the one row with that key.
			if (pQueryEntity.TID != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID});
            }

			// Audit fields can be matched too, so filling CreatePersonID on the query entity
			// returns the rows that person created.
			if (pQueryEntity.CreateDateTime != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
            }

			if (pQueryEntity.CreatePersonID != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
            }

			if (pQueryEntity.LastUpdateDateTime != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
            }

			if (pQueryEntity.LastUpdatePersonID != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
            }

			if (pQueryEntity.ActName != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "ActName", Value = pQueryEntity.ActName});
            }

			if (pQueryEntity.ActTitle != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "ActTitle", Value = pQueryEntity.ActTitle});
            }

			if (pQueryEntity.BeginDate != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "BeginDate", Value = pQueryEntity.BeginDate});
            }

			if (pQueryEntity.EndDate != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "EndDate", Value = pQueryEntity.EndDate});
            }

			if (pQueryEntity.Content != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "Content", Value = pQueryEntity.Content});
            }

			if (pQueryEntity.ImgUrl != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "ImgUrl", Value = pQueryEntity.ImgUrl});
            }

			if (pQueryEntity.AudioUrl != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "AudioUrl", Value = pQueryEntity.AudioUrl});
            }

			if (pQueryEntity.VideoUrl != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "VideoUrl", Value = pQueryEntity.VideoUrl});
            }

			if (pQueryEntity.ActivityUrl != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "ActivityUrl", Value = pQueryEntity.ActivityUrl});
            }

			if (pQueryEntity.OrgActivityID != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "OrgActivityID", Value = pQueryEntity.OrgActivityID});
            }

			if (pQueryEntity.MicCode != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "MicCode", Value = pQueryEntity.MicCode});
            }

			if (pQueryEntity.AudioTime != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "AudioTime", Value = pQueryEntity.AudioTime});
            }

			if (pQueryEntity.ActType != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "ActType", Value = pQueryEntity.ActType});
            }

			if (pQueryEntity.ActBackImgUrl != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "ActBackImgUrl", Value = pQueryEntity.ActBackImgUrl});
            }

			if (pQueryEntity.SunQrCode != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "SunQrCode", Value = pQueryEntity.SunQrCode});
            }

			// Zero is a value, so IsRelease 0 adds a condition for 0; only null leaves the column
			// unfiltered. The same holds for UnLockNum and IsTemp.
			if (pQueryEntity.IsRelease != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "IsRelease", Value = pQueryEntity.IsRelease});
            }

			if (pQueryEntity.ShareImgUrl != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "ShareImgUrl", Value = pQueryEntity.ShareImgUrl});
            }

			if (pQueryEntity.UnLockNum != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "UnLockNum", Value = pQueryEntity.UnLockNum});
            }

			if (pQueryEntity.ActIntroduce != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "ActIntroduce", Value = pQueryEntity.ActIntroduce});
            }

			if (pQueryEntity.ShareTitle != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "ShareTitle", Value = pQueryEntity.ShareTitle});
            }

			if (pQueryEntity.ReleasePersonID != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "ReleasePersonID", Value = pQueryEntity.ReleasePersonID});
            }

			if (pQueryEntity.IsTemp != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "IsTemp", Value = pQueryEntity.IsTemp});
            }

			if (pQueryEntity.TempQrCode != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "TempQrCode", Value = pQueryEntity.TempQrCode});
            }

			if (pQueryEntity.ResTempID != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "ResTempID", Value = pQueryEntity.ResTempID});
            }

			if (pQueryEntity.LinkProductID != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "LinkProductID", Value = pQueryEntity.LinkProductID});
            }

			if (pQueryEntity.ActCode != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "ActCode", Value = pQueryEntity.ActCode});
            }

			if (pQueryEntity.ActTipsImgUrl != null)
            {
                pWhereConditions.Add(new EqualsCondition() { FieldName = "ActTipsImgUrl", Value = pQueryEntity.ActTipsImgUrl});
            }

            // An empty array is returned when every property is null.
            return pWhereConditions.ToArray();
        }

        /// <summary>
        /// Builds a new entity from the reader's current row, so callers must have called Read()
        /// first. A PersistenceHandle is attached and its Load() called before any property is set.
        /// Columns holding DBNull are skipped, leaving the property as the new instance had it.
        /// </summary>
        public static void Load(IDataReader pReader, out MS13_WeChart_ActivityInfo pInstance)
        {
        	pInstance = new MS13_WeChart_ActivityInfo();
            ((IEntity)pInstance).PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle(); 
            ((IEntity)pInstance).PersistenceHandle.Load();
        
			// The casts unbox directly, so each column's SQL type must map exactly:
			// uniqueidentifier to Guid, datetime to DateTime, and int to int. A bigint or smallint
			// column in an int? slot would throw InvalidCastException.
			if (pReader["TID"] != DBNull.Value) 
            {
                pInstance.TID = (Guid?)pReader["TID"];
            } // End if

			// String columns are cast to string, so a column that held a non-string value would
			// throw here rather than convert.
			if (pReader["SchoolID"] != DBNull.Value) 
            {
                pInstance.SchoolID = (string)pReader["SchoolID"];
            } // End if

			if (pReader["CreateDateTime"] != DBNull.Value) 
            {
                pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            } // End if

			if (pReader["CreatePersonID"] != DBNull.Value) 
            {
                pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            } // End if

			if (pReader["LastUpdateDateTime"] != DBNull.Value) 
            {
                pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            } // End if

			if (pReader["LastUpdatePersonID"] != DBNull.Value) 
            {
                pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            } // End if

			// IsDelete is read like any other int column, so entities from GetAll(true) show 1 on
			// soft-deleted rows.
			if (pReader["IsDelete"] != DBNull.Value) 
            {
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            } // End if

			if (pReader["ActName"] != DBNull.Value) 
            {
                pInstance.ActName = (string)pReader["ActName"];
            } // End if

			if (pReader["ActTitle"] != DBNull.Value) 
            {
                pInstance.ActTitle = (string)pReader["ActTitle"];
            } // End if

			if (pReader["BeginDate"] != DBNull.Value) 
            {
                pInstance.BeginDate = (DateTime?)pReader["BeginDate"];
            } // End if

			if (pReader["EndDate"] != DBNull.Value) 
            {
                pInstance.EndDate = (DateTime?)pReader["EndDate"];
            } // End if

			if (pReader["Content"] != DBNull.Value) 
            {
                pInstance.Content = (string)pReader["Content"];
            } // End if

			if (pReader["ImgUrl"] != DBNull.Value) 
            {
                pInstance.ImgUrl = (string)pReader["ImgUrl"];
            } // End if

			if (pReader["AudioUrl"] != DBNull.Value) 
            {
                pInstance.AudioUrl = (string)pReader["AudioUrl"];
            } // End if

			if (pReader["VideoUrl"] != DBNull.Value) 
            {
                pInstance.VideoUrl = (string)pReader["VideoUrl"];
            } // End if

			if (pReader["ActivityUrl"] != DBNull.Value) 
            {
                pInstance.ActivityUrl = (string)pReader["ActivityUrl"];
            } // End if

			if (pReader["OrgActivityID"] != DBNull.Value) 
            {
                pInstance.OrgActivityID = (string)pReader["OrgActivityID"];
            } // End if

			if (pReader["MicCode"] != DBNull.Value) 
            {
                pInstance.MicCode = (string)pReader["MicCode"];
            } // End if

			if (pReader["AudioTime"] != DBNull.Value) 
            {
                pInstance.AudioTime = (string)pReader["AudioTime"];
            } // End if

			if (pReader["ActType"] != DBNull.Value) 
            {
                pInstance.ActType = (string)pReader["ActType"];
            } // End if

			if (pReader["ActBackImgUrl"] != DBNull.Value) 
            {
                pInstance.ActBackImgUrl = (string)pReader["ActBackImgUrl"];
            } // End if

			if (pReader["SunQrCode"] != DBNull.Value) 
            {
                pInstance.SunQrCode = (string)pReader["SunQrCode"];
            } // End if

			if (pReader["IsRelease"] != DBNull.Value) 
            {
                pInstance.IsRelease = (int?)pReader["IsRelease"];
            } // End if

			if (pReader["ShareImgUrl"] != DBNull.Value) 
            {
                pInstance.ShareImgUrl = (string)pReader["ShareImgUrl"];
            } // End if

			if (pReader["UnLockNum"] != DBNull.Value) 
            {
                pInstance.UnLockNum = (int?)pReader["UnLockNum"];
            } // End if

			if (pReader["ActIntroduce"] != DBNull.Value) 
            {
                pInstance.ActIntroduce = (string)pReader["ActIntroduce"];
            } // End if

			if (pReader["ShareTitle"] != DBNull.Value) 
            {
                pInstance.ShareTitle = (string)pReader["ShareTitle"];
            } // End if

			if (pReader["ReleasePersonID"] != DBNull.Value) 
            {
                pInstance.ReleasePersonID = (string)pReader["ReleasePersonID"];
            } // End if

			if (pReader["IsTemp"] != DBNull.Value) 
            {
                pInstance.IsTemp = (int?)pReader["IsTemp"];
            } // End if

			if (pReader["TempQrCode"] != DBNull.Value) 
            {
                pInstance.TempQrCode = (string)pReader["TempQrCode"];
            } // End if

			if (pReader["ResTempID"] != DBNull.Value) 
            {
                pInstance.ResTempID = (string)pReader["ResTempID"];
            } // End if

			if (pReader["LinkProductID"] != DBNull.Value) 
            {
                pInstance.LinkProductID = (string)pReader["LinkProductID"];
            } // End if

			if (pReader["ActCode"] != DBNull.Value) 
            {
                pInstance.ActCode = (string)pReader["ActCode"];
            } // End if

			// Reading by name means the column order in the table does not matter, and extra
			// columns such as PagedQuery's ___rn are never read. Every query in this class selects
			// *, so all the names used here are present in the row.
			if (pReader["ActTipsImgUrl"] != DBNull.Value) 
            {
                pInstance.ActTipsImgUrl = (string)pReader["ActTipsImgUrl"];
            } // End if
                
        }

    }
}
