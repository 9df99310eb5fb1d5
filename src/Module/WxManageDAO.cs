/*
 * Reads and writes the WeChat activity tables (people, activities, cards, content, logs, help
 * records, orders and products) by building T-SQL text with StringBuilder.AppendFormat and running
 * it through the inherited SQLHelper. Query methods return a DataSet whose tables follow the order
 * of the SELECT statements in the batch, so callers must index the results by position. Write
 * methods take an optional transaction: with one they run on it, otherwise they run as a
 * standalone command, which lets a caller group several calls into one commit. Deletes are soft
 * and only set IsDelete=1. String arguments pass through Safe, while Condition fragments, paging
 * ints and CurrentUserInfo fields are inserted as given.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.Utility;
using DALMERO.Entity;
using DALMERO.DAL.Base;

namespace DALMERO.DAL.Module
{
    /// <summary>
    /// Uses SQLHelper and CurrentUserInfo, which are not declared in this class and come from
    /// BaseWSDAO; CurrentUserInfo.PersonID and SchoolID scope the school-specific queries and stamp
    /// the records that SaveActByTemp creates.
    /// </summary>
    public class WxManageDAO : BaseWSDAO
    {
        /// <summary>
        /// Passes the user info straight to BaseWSDAO; nothing else is set up here.
        /// </summary>
        public WxManageDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }

        /// <summary>
        /// Doubles every apostrophe so a value stays inside a '...' SQL literal, e.g. O'Brien
        /// becomes O''Brien. Null comes back as null, which AppendFormat writes as empty text, so a
        /// null argument ends up compared against ''.
        /// </summary>
        private static string Safe(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs the caller's SQL text unchanged and returns every result set; no OpenID filtering
        /// happens here, and a null argument throws when ToString is called on it.
        /// </summary>
        public DataSet GetInfoByOpenID(string sql)
        {
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Can return several rows, one for each non-deleted MS10 row with that UserName;
        /// HeadImgUrl is added beside the full row and falls back to a fixed default image when
        /// WeImgUrl is null or empty.
        /// </summary>
        public DataSet GetPersonInWx(string username)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"  
                select * 
                    ,case when WeImgUrl='' or WeImgUrl IS null then 'https://files.school-portal.example/MicSchoolFiles/StudentUpLoadImages/defaltPhoto.png'
	                    else WeImgUrl end as HeadImgUrl
                from MS10_WeChart_Person
                where IsDelete=0 and UserName='{0}'
            ", Safe(username));

            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }


        /// <summary>
        /// Only rows with AccType 'open' match, and TID is returned under the name PersonID.
        /// </summary>
        public DataSet GetPersonByOpenID(string OpenID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"  
               select TID as PersonID,OpenID,WeName,WeImgUrl 
                from MS10_WeChart_Person
                where IsDelete=0 and AccType='open' and OpenID='{0}'
            ", Safe(OpenID));

            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// Looks the name up among active contact persons (AccountStatus 'on') in the IAS database;
        /// the left join means MicCode is null when the person has no matching client row.
        /// </summary>
        public DataSet GetPersonInTeacher(string username)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"  
                select a.*,c.UserName as MicCode 
                from IAS.dbo.Fenvobex_ContactPerson as a
                left join IAS.dbo.Fenvobex_Client as c on a.ClientId=c.ClientId
                where a.AccountStatus='on' and a.UserName='{0}'
            ", Safe(username));

            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// Same shape as GetPersonInTeacher but over the WX student table, keeping only
        /// StudentStatus 'A'; MicCode again comes from the client's UserName and is null when no
        /// client matches.
        /// </summary>
        public DataSet GetPersonInStudent(string username)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"  
                select a.*,c.UserName as MicCode 
                from WX.dbo.Fenvobex_Student as a
                left join IAS.dbo.Fenvobex_Client as c on a.ClientId=c.ClientId
                where a.StudentStatus='A' and a.UserName='{0}'
            ", Safe(username));

            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        } 

        /// <summary>
        /// Same columns and default-image fallback as GetPersonInWx, keyed on OpenID and not
        /// limited to any AccType.
        /// </summary>
        public DataSet GetPersonInWxByOpenId(string openid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                select * 
                    ,case when WeImgUrl='' or WeImgUrl IS null then 'https://files.school-portal.example/MicSchoolFiles/StudentUpLoadImages/defaltPhoto.png'
	                    else WeImgUrl end as HeadImgUrl
                from MS10_WeChart_Person
                where IsDelete=0 and OpenID='{0}'
            ", Safe(openid));

            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }


        /// <summary>
        /// Soft-deletes the person row; the IsDelete=0 guard means a second call updates nothing.
        /// </summary>
        public void SyncMs10(string TID, IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat(@" 
                update MS10_WeChart_Person set IsDelete=1  
                where IsDelete=0 and TID='{0}'
            ", Safe(TID));

            SqlParameter[] parameters = { };
            // The transaction is cast to SqlTransaction, so passing any other IDbTransaction type
            // throws InvalidCastException. The empty parameters array is passed because every
            // value is already inside the SQL text. Every writer below repeats this branch.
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
        /// Merges two identities in the activity log: every non-deleted log row owned by oPersonID
        /// or uPersonID is rewritten to ms10.OrgPersonID together with ms10's OpenID, WeName,
        /// WeImgUrl and MicCode. For example, rows with PersonID A or B both end up under
        /// OrgPersonID. A null ms10 throws before any SQL runs.
        /// </summary>
        public void SyncMs15(MS10_WeChart_PersonInfo ms10
            , string oPersonID, string uPersonID, IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat(@" 
                update MS14_WeChat_InActivity_Log 
                set PersonID='{0}',OpenID='{1}'
	                ,WeName='{2}',WeImgUrl='{3}',MicCode='{4}'
                where IsDelete=0 and PersonID in ('{5}','{6}') 
            ", Safe(ms10.OrgPersonID), Safe(ms10.OpenID), Safe(ms10.WeName), Safe(ms10.WeImgUrl)
               , Safe(ms10.MicCode), Safe(oPersonID), Safe(uPersonID));

            SqlParameter[] parameters = { };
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
        /// Attaches anonymous log rows to a person: only rows for this OpenID whose PersonID is
        /// exactly '' are updated, and rows whose PersonID is NULL do not match. The placeholders
        /// are used out of order, with {1} as PersonID and {0} as OpenID.
        /// </summary>
        public void SyncMs15(string OpenID,string PersonID, IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat(@" 
                update MS14_WeChat_InActivity_Log 
                set PersonID='{1}' 
                where IsDelete=0 and OpenID ='{0}' and PersonID=''
            ", Safe(OpenID), Safe(PersonID));

            SqlParameter[] parameters = { };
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
        /// Overwrites the OpenID of the live person row with this TID; a deleted row keeps its old
        /// value.
        /// </summary>
        public void SyncOpenID(string TID, string OpenID, IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat(@" 
                update MS10_WeChart_Person set OpenID='{1}'  
                where IsDelete=0 and TID='{0}'
            ", Safe(TID), Safe(OpenID));

            SqlParameter[] parameters = { };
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
        /// Despite the parameter name, TID is matched against ActID, so every live image of that
        /// activity is soft-deleted.
        /// </summary>
        public void DeleteActImgs(string TID, IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat(@" 
                update TS13_WeChart_Activity_Imgs set IsDelete=1  
                where IsDelete=0 and ActID='{0}'
            ", Safe(TID));

            SqlParameter[] parameters = { };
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
        /// Matches TID against CardsID, so it soft-deletes the content under one card; it runs the
        /// same statement as DeleteActContentByCardID.
        /// </summary>
        public void DeleteActContentByCard(string TID, IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat(@" 
                update TS13_03_WeChart_Activity_Content set IsDelete=1  
                where IsDelete=0 and CardsID='{0}'
            ", Safe(TID));

            SqlParameter[] parameters = { };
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
        /// Soft-deletes all live content of an activity by ActID, across every card.
        /// </summary>
        public void DeleteActContent(string TID, IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat(@" 
                update TS13_03_WeChart_Activity_Content set IsDelete=1  
                where IsDelete=0 and ActID='{0}'
            ", Safe(TID));

            SqlParameter[] parameters = { };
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
        /// Soft-deletes the content rows under one card, matching CardID against CardsID.
        /// </summary>
        public void DeleteActContentByCardID(string CardID, IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat(@" 
                update TS13_03_WeChart_Activity_Content set IsDelete=1  
                where IsDelete=0 and CardsID='{0}'
            ", Safe(CardID));

            SqlParameter[] parameters = { };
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
        /// Sends three updates in one batch: the log row itself, then its images and lauds, both
        /// keyed by LogID. The statements have no IsDelete=0 guard, so repeating the call leaves
        /// the same state. Only when pTran is supplied do the three commit or roll back together;
        /// otherwise each statement commits on its own.
        /// </summary>
        public void DeleteInCLog(string TID, IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat(@" 
                update MS14_WeChat_InActivity_Log set IsDelete=1   where TID='{0}'
                update TS14_01_InActLog_Imgs set IsDelete=1   where LogID='{0}'
                update TS14_02_InActLog_Lauds set IsDelete=1   where LogID='{0}'
            ", Safe(TID));

            SqlParameter[] parameters = { };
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
        /// Returns every live person row with that phone number, so duplicates across accounts show
        /// up as several rows.
        /// </summary>
        public DataSet GetPersonForPhoneNo(string PhoneNo)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat(@"    
                select * from MS10_WeChart_Person where IsDelete=0 and PhoneNo='{0}'
            ", Safe(PhoneNo));

            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// Returns two tables: one page of people who have a phone number, each with a comma list
        /// of the activities they joined, and then the total count. Condition is SQL text appended
        /// after a predicate on alias a, so it must be empty or start with and. Rows are numbered
        /// newest first and the page is rn &gt; start and rn &lt;= end, so start=20 and end=40
        /// gives rows 21 to 40. The count is taken from #temp, so it covers every filtered row, not
        /// just the page.
        /// </summary>
        public DataSet GetWeChatPersonList(string Condition, int start, int end)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"    
                select a.TID as PersonID,Convert(varchar(16),a.CreateDateTime,120) as CreateDate,WeImgUrl,WeName,PhoneNo,OrgPersonID,MicCode
	                ,ROW_NUMBER() over (Order by a.CreateDateTime desc) as rn
                into #temp
                from MS10_WeChart_Person as a 
                where a.IsDelete=0 and a.PhoneNo is not null {2}

                select * into #ready from #temp where rn>{0} and rn<={1}

                select t.PersonID,t.ActivityID,a.ActName
                into #act 
                from (
	                select distinct r.PersonID,t.ActivityID 
	                from MS14_WeChat_InActivity_Log as t 
	                inner join #ready as r on (t.PersonID=Convert(varchar(50),r.PersonID) or t.PersonID=Convert(varchar(50),r.OrgPersonID))
	                where t.IsDelete=0 
                ) as t
                left join MS13_WeChart_Activity as a on t.ActivityID=a.TID

                SELECT c.PersonID 
                    ,( STUFF(( 
                        select ',' + ActName 
                        from #act WHERE PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as ActName  
                into #actName
                FROM #act as c
                GROUP BY  c.PersonID  

                select t.*,a.ActName 
                from #ready as t
                left join #actName as a on t.PersonID=a.PersonID

                select COUNT(1) from #temp

                drop table #ready
                drop table #temp
                drop table #act
                drop table #actName 
            ", start, end, Condition);

            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// First table: the help record with its activity's UnLockNum (0 when null or when the
        /// activity is missing) and HelpNum, the count of distinct phone numbers among live
        /// helpers, so two helps from one phone count once. Second table: this person's live help
        /// rows on the record, empty if they have not helped yet.
        /// </summary>
        public DataSet GetHelpNumForUnlock(string HelpID, string PersonID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"    
                select h.TID as HelpID,a.TID as ActID,isnull(a.UnLockNum,0) as UnLockNum 
	                ,(select COUNT(distinct PhoneNo) from TS18_01_Person_Help as p where p.IsDelete=0 and p.HelpID=h.TID) as HelpNum
                from MS18_WeChat_InActivity_Help as h 
                left join MS13_WeChart_Activity as a on h.ActID=a.TID
                where h.TID='{0}'
 
                select * from TS18_01_Person_Help where IsDelete=0 and HelpID='{0}' and PersonID='{1}'

            ", Safe(HelpID), Safe(PersonID));

            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// Unlocks every live card of the activity in one statement; no per-card choice is made
        /// here.
        /// </summary>
        public void UnLockCard(string ActID, IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@" 
                update TS13_04_WeChart_Activity_Cards set IsLock=0  
                where IsDelete=0 and ActID='{0}'
            ", Safe(ActID));

            SqlParameter[] parameters = { };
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
        /// No IsDelete filter is applied, so soft-deleted cards are returned as well.
        /// </summary>
        public DataSet GetCardsByActID(string ActID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"    
                
                select * from TS13_04_WeChart_Activity_Cards
                where ActID='{0}'
            ", Safe(ActID));  
            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
        /// The parameters are swapped relative to the placeholders: {0} receives ActivityID and {1}
        /// receives PersonID.
        /// </summary>
        public DataSet GetCardHelpByPerson(string PersonID, string ActivityID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"    
                
               select * from MS18_WeChat_InActivity_Help where IsDelete=0 and ActID='{0}' and PersonID='{1}'
            ", Safe(ActivityID), Safe(PersonID));
            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }
        /// <summary>
        /// First table: names and images of everyone who helped this person's help record for the
        /// activity, oldest first. Second table: MinuNum = UnLockNum - HelpNum, e.g. 5 - 3 distinct
        /// phones = 2 left. When the person has no help record, the left join leaves h.TID null,
        /// the subquery counts 0, and MinuNum equals UnLockNum; a missing activity gives no row.
        /// </summary>
        public DataSet GetActHelpList(string PersonID, string ActivityID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"    
                select WeName,WeImgUrl from TS18_01_Person_Help 
                where IsDelete=0
	                and HelpID in (select TID from MS18_WeChat_InActivity_Help 
		                where ActID='{0}' and PersonID='{1}')
                order by CreateDateTime asc

                select isnull(UnLockNum- HelpNum,0) as MinuNum,UnLockNum
                from (
                    select h.TID as HelpID,a.TID as ActID,isnull(a.UnLockNum,0) as UnLockNum 
                        ,(select COUNT(distinct PhoneNo) from TS18_01_Person_Help as p where p.IsDelete=0 and p.HelpID=h.TID) as HelpNum
                    from  MS13_WeChart_Activity as a 
                    left join MS18_WeChat_InActivity_Help as h on h.ActID=a.TID and h.PersonID='{1}'
                    where a.TID='{0}'  
                ) as t
            ", Safe(ActivityID), Safe(PersonID));
            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        public void SaveActByTemp(string TID, string TempID, string MicCode, IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();

            // Placeholder order: {0} TempID, {1} PersonID, {2} SchoolID, {3} MicCode and {4} the
            // new activity id. The copy is marked IsTemp=0 and IsRelease=0, records its source in
            // ResTempID, and clears the QR codes, release person and product.
            strSql.AppendFormat(@" 
                declare @TempID varchar(50) ='{0}'               
                declare @PersonID varchar(50) ='{1}'
                declare @SchoolID varchar(50) ='{2}'
                declare @MicCode varchar(50) ='{3}'
                declare @ActCode varchar(50)=''

                select @ActCode=Replace(Replace(Replace(Convert(varchar(50),getdate(),120),'-',''),':',''),' ','')
                 
                select *,'{4}' as NewActID 
                into #temp
                from MS13_WeChart_Activity where TID=@TempID

                select m.*,t.NewActID 
                into #NewImg
                from #temp as t
                left join TS13_WeChart_Activity_Imgs as m on t.TID=m.ActID and m.IsDelete=0 

                select c.*,t.NewActID,NEWID() as NewCardID
                into #NewCard
                from #temp as t
                left join TS13_04_WeChart_Activity_Cards as c on t.TID=c.ActID and c.IsDelete=0 
 
                select m.*,c.NewActID,c.NewCardID
                into #NewContent
                from #NewCard as c
                left join TS13_03_WeChart_Activity_Content as m on c.ActID=m.ActID and c.TID=m.CardsID and m.IsDelete=0 

                insert into MS13_WeChart_Activity
                select NewActID,@SchoolID as SchoolID
	                ,GETDATE() as CreateDateTime,@PersonID CreatePersonID,GETDATE() LastUpdateDateTime,@PersonID as LastUpdatePersonID,0 IsDelete
	                ,ActName,ActTitle,BeginDate,EndDate,Content,ImgUrl,AudioUrl,VideoUrl,ActivityUrl,OrgActivityID,@MicCode,AudioTime,ActType
	                ,ActBackImgUrl,null as SunQrCode,0 as IsRelease,ShareImgUrl,UnLockNum,ActIntroduce,ShareTitle
	                ,null as ReleasePersonID,0 as IsTemp,null as TempQrCode,TID as ResTempID,null as ProductID
                    ,@ActCode,ActTipsImgUrl
                from #temp

                insert into TS13_WeChart_Activity_Imgs
                select NEWID() as TID,@SchoolID as SchoolID
	                ,GETDATE() as CreateDateTime,@PersonID CreatePersonID,GETDATE() LastUpdateDateTime,@PersonID as LastUpdatePersonID,0 IsDelete 
	                ,NewActID as ActID,ImgUrl,@MicCode MicCode
                from #NewImg
 
                insert into TS13_04_WeChart_Activity_Cards
                select NewCardID as TID,@SchoolID as SchoolID
	                ,GETDATE() as CreateDateTime,@PersonID CreatePersonID,GETDATE() LastUpdateDateTime,@PersonID as LastUpdatePersonID,0 IsDelete 
	                ,NewActID as ActID,FrontImgUrl,Title,isnull(sort,0),IsLock,Content
                from #NewCard

                insert into TS13_03_WeChart_Activity_Content 
                select NEWID() as TID,@SchoolID as SchoolID
	                ,GETDATE() as CreateDateTime,@PersonID CreatePersonID,GETDATE() LastUpdateDateTime,@PersonID as LastUpdatePersonID,0 IsDelete 
	                ,NewActID as ActID,Content,isnull(sort,0),CType,NewCardID as CardsID 
                from #NewContent

                drop table #NewCard
                drop table #NewContent
                drop table #NewImg
                drop table #temp 
            ", Safe(TempID), CurrentUserInfo.PersonID, CurrentUserInfo.SchoolID, Safe(MicCode), Safe(TID));

            SqlParameter[] parameters = { };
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
        /// Lists live templates (IsTemp=1) held under one fixed school id. IsHasRight is 1 when the
        /// current school has a live right for the template ending today or later; MAX(EndDate)
        /// folds several rights into one row. ProductPrice is null when no product is linked.
        /// Condition filters columns of the outer alias t and must start with and.
        /// </summary>
        public DataSet GetActTempList(string Condition)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"    
                 select t.TempID, t.ActType,t.ShareTitle,t.ActName,t.ActTitle,t.ShareImgUrl 
	                ,t.IsTemp,t.TempQrCode,t.IsHasRight,t.ProductPrice
					 from (
						select a.TID as TempID,a.ActType,a.ShareTitle,a.ActName,a.ActTitle,a.ShareImgUrl 
							,a.IsTemp,a.TempQrCode
							,(case when r.EndDate IS null then 0 else 1 end) IsHasRight
							,p.ProductPrice
						from MS13_WeChart_Activity as a 
						left join (
							select ActID,MAX(EndDate) as EndDate 
							from MS19_SchoolActivityRight as r 
							where r.IsDelete=0 and r.SchoolID='{1}' and EndDate>=Convert(varchar(10),GETDATE(),120)
							group by ActID
						) as r on a.TID=r.ActID  
						left join WX.dbo.Fenvobex_Product as p on a.LinkProductID=p.ProductID
						where a.IsDelete=0 and a.IsTemp=1 and a.SchoolID='a7c2e178-fb18-40c8-9e16-e118a6a796bf'
					 ) as t where 1=1
                {0}
            ", Condition, CurrentUserInfo.SchoolID);
            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// Returns three tables: the template row; the current school's newest status-1 order,
        /// picked by highest OrderID; and the valid product linked to the template, empty when none
        /// is linked or it is not valid.
        /// </summary>
        public DataSet GetActTempForBuy(string TempID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"     
	                select *
	                from MS13_WeChart_Activity as a  
                    where TID='{0}'

                    select top 1 * from Wx.dbo.School_Order as a
                    where a.ClientID='{1}' and OrderStatus=1
                    order by OrderID desc

                    select * from WX.dbo.Fenvobex_Product
                    where ProductStatus='valid' 
	                    and ProductID in (select LinkProductID from MS13_WeChart_Activity where TID='{0}')
 
            ", Safe(TempID), CurrentUserInfo.SchoolID);
            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// Records a purchase against the current school: OrderID is yyyyMMdd from the app server
        /// clock plus a 4-digit daily sequence. With no order that day the suffix is 0001; with max
        /// ...0007, '1'+'0007' gives 10007, plus 1 gives 10008, and the substring keeps 0008.
        /// AccountBalance is AllMoney, CurrentBalance is AllMoney - Price, and the detail line
        /// holds -Price. The decimals are written into the SQL by AppendFormat, and both inserts
        /// rely on the tables' column order.
        /// </summary>
        public void SyncBuyActOrder(decimal AllMoney,decimal Price, string ProductID, IDbTransaction pTran)
        {
            string orderid = DateTime.Now.ToString("yyyyMMdd");
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"
                  declare @orderid varchar(50)=''
                  select @orderid=NewOrderID from (
	                  select case when t.MaxOrder is null then '{0}'+subString(Convert(varchar(10),(10000+1)),2,5)
			                 else '{0}'+subString(Convert(varchar(10),10000+Convert(int,'1'+subString(Convert(varchar(20),t.MaxOrder),9,4))-10000+1),2,5)
			                 end as NewOrderID
	                  from (
		                select max(OrderID) as MaxOrder from WX.dbo.School_Order where OrderID like '{0}%'
	                  ) as t
                  ) as t

                 insert into WX.dbo.School_Order
                 select @orderid as OrderID,null as OrderNo,'{1}' as ClientID,{2} as AccountBalance,{3} as CurrentBalance,'扣款' as OrderType
                    ,null as CollectionCompany,1 as OrderStatus,getdate() as OrderDate,getdate() as CreateDateTime 

                 insert into WX.dbo.School_Order_Dtl
                 select @orderid as OrderID,'{4}' as ProductID,1 as Number,{5}*-1,'微信活动模板',1
            ", orderid, CurrentUserInfo.SchoolID, AllMoney, (AllMoney - Price), Safe(ProductID), Price);

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString());
            }
        }

        /// <summary>
        /// Creates an inactive ('invalid') product with fixed price 20 and duration 12 and returns
        /// its id. The new id takes the last three characters of the current MAX(ProductID),
        /// compared as a string, adds 1 and left-pads: max P041 gives 42, then '000042', then P042.
        /// The id is read from the first cell of the first table. Unlike the other writers, there
        /// is no branch for a null transaction.
        /// </summary>
        public string SyncCreateFenvobexProductInfo(string PrdocutName, IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"

                declare @ProductID varchar(50)=''
                select @ProductID='P'+RIGHT(('0000'+Convert(varchar(10),Convert(int,RIGHT(MAX(ProductID),3))+1)),3) from WX.dbo.Fenvobex_Product

                 insert into WX.dbo.Fenvobex_Product(ProductID,ProductName,ProductType,ProductClass
	                ,ProductApply,PurchasePrice,ProductPrice,ProductDuration,ProductNotes,ProductStatus,CreateTime,SeriesID,ProductMode)
	                values
	                (@ProductID,'{0}','老师版','自有产品','线上资源'
	                ,0,20,12,'小程序活动模板','invalid',GETDATE(),null,'线上产品'
	                )
                select @ProductID
            ", Safe(PrdocutName));
            return this.SQLHelper.ExecuteDataset((SqlTransaction)pTran, CommandType.Text, strSql.ToString()).Tables[0].Rows[0][0].ToString();
        }

        /// <summary>
        /// Reports the current school's released, non-template activities. Type 'card' gets one
        /// label and every other type gets the other. InNum counts distinct people with live logs,
        /// LaudNum counts live lauds on live logs, and HelpNum counts helper rows, where COUNT
        /// skips the nulls from helps with no helper. AllNum adds the three, e.g. 3 + 5 + 2 = 10.
        /// Condition (starting with and) filters #ready before paging, so the page, the SUM table
        /// and the COUNT table all follow it.
        /// </summary>
        public DataSet GetInActReport(string Condition, int start, int end)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"     
	            select a.TID as ActID, a.ActName,CONVERT(varchar(10),a.BeginDate,120)+'~'+CONVERT(varchar(10),a.EndDate,120) as ActDate
	                ,case when a.ActType='common' then '打卡活动' 
	                    when a.ActType='card' then '解锁活动'
	                    else '打卡活动' end as ActTypeName,a.ActType
	                ,a.CreateDateTime,p.RealName as ReleasePersonName
                into #temp
                from MS13_WeChart_Activity as a 
                left join IAS.dbo.Fenvobex_ContactPerson as p on a.ReleasePersonID=p.ContactPersonId
                where IsDelete=0 and a.IsTemp=0 and a.IsRelease=1 and SchoolID='{0}' 

                select ActivityID,count(distinct PersonID) as InNum 
                into #InData
                from MS14_WeChat_InActivity_Log
                where IsDelete=0 and ActivityID in (select ActID from #temp)
                group by ActivityID

                select  t.ActivityID,COUNT(t.TID) as LaudNum 
                into #Laud
                from (
                select c.ActivityID,a.TID  
                from TS14_02_InActLog_Lauds as a
                left join MS14_WeChat_InActivity_Log as c on a.LogID=c.TID
                where a.IsDelete=0 
	                and c.IsDelete=0 and c.ActivityID  in (select ActID from #temp)
                ) as t
                group by t.ActivityID

                select ActID,COUNT(PersonID) as HelpNum 
                into #help
                from (
                select h.ActID,p.PersonID 
                from MS18_WeChat_InActivity_Help as h
                left join TS18_01_Person_Help as p on h.TID=p.HelpID and p.IsDelete=0
                ) as t
                group by ActID 
 
                select t.*,t.InNum+t.HelpNum+t.LaudNum as AllNum
	                ,ROW_NUMBER() over (order by CreateDateTime desc) as rn
                into #ready
                from (
                    select t.* 
	                    ,isnull(i.InNum,0) as InNum,isnull(d.LaudNum,0) as LaudNum
	                    ,isnull(h.HelpNum,0) as HelpNum
                    from #temp as t
                    left join #InData as i on t.ActID=i.ActivityID
                    left join #Laud as d on t.ActID=d.ActivityID
                    left join #help as h on t.ActID=h.ActID
                ) as t where 1=1 {3}

                select * from #ready where rn>{1} and rn<={2}
                select SUM(InNum) as InNum,SUM(AllNum) as AllNum from #ready
                select COUNT(1) from #ready

                drop table #temp
                drop table #InData
                drop table #Laud
                drop table #help
                drop table #ready
            ", CurrentUserInfo.SchoolID, start, end, Condition);
            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// First table: the activity summary with its InNum, 0 when nobody joined. Second table:
        /// one row per live log with a non-empty PersonID, so a person with several logs appears
        /// several times. Each row also carries a comma list of every activity that person joined,
        /// not only this one. Condition filters the outer alias t and must start with and.
        /// </summary>
        public DataSet GetInActReportDetail(string ActivityID, string Condition)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"     
	            select a.TID as ActID, a.ActName,CONVERT(varchar(10),a.BeginDate,120)+'~'+CONVERT(varchar(10),a.EndDate,120) as ActDate
	                ,case when a.ActType='common' then '打卡活动' 
	                    when a.ActType='card' then '解锁活动'
	                    else '打卡活动' end as ActTypeName,a.ActType
	                ,a.CreateDateTime,p.RealName as ReleasePersonName
                    ,isnull(InNum,0) as InNum
                from MS13_WeChart_Activity as a 
                left join IAS.dbo.Fenvobex_ContactPerson as p on a.ReleasePersonID=p.ContactPersonId
                left join (
                    select ActivityID,count(distinct PersonID) as InNum  
                    from MS14_WeChat_InActivity_Log
                    where IsDelete=0 and ActivityID ='{0}'
                    group by ActivityID
                ) as i on a.TID =i.ActivityID
                where TID='{0}'

                select ActivityID,a.PersonID,p.WeName,p.WeImgUrl,p.PhoneNo
					,Convert(varchar(16),a.CreateDateTime,120) as CreateDateTime
				into #temp
                from MS14_WeChat_InActivity_Log as a
                left join MS10_WeChart_Person as p on a.PersonID=p.TID
                where a.IsDelete=0 and a.PersonID<>'' and a.PersonID is not null 
					and a.ActivityID='{0}'

                select t.PersonID,t.ActivityID,a.ActName
                into #act 
                from (
	                select distinct t.PersonID,t.ActivityID 
	                from MS14_WeChat_InActivity_Log as t  
	                where t.IsDelete=0 and t.PersonID in (select distinct PersonID from #temp)
                ) as t
                left join MS13_WeChart_Activity as a on t.ActivityID=a.TID

                SELECT c.PersonID 
                    ,( STUFF(( 
                        select ',' + ActName 
                        from #act WHERE PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as ActName  
                into #actName
                FROM #act as c
                GROUP BY  c.PersonID  
                
                select * 
                from (
                    select t.*,a.ActName 
                    from #temp as t
                    left join #actName as a on t.PersonID=a.PersonID
                ) as t where 1=1 {1}

                drop table #temp
                drop table #act
                drop table #actName 
              
            ", Safe(ActivityID), Condition);
            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        public DataSet GetOrderOnLineList(string Condition, string MicCode, int start, int end)
        {
            StringBuilder strSql = new StringBuilder();
            string filter = "";
            if (!string.IsNullOrEmpty(MicCode))
            {
                filter = "select @SchoolID=ClientId from IAS.dbo.Fenvobex_Client where UserName='"+Safe(MicCode)+"'";
            }
            // ROW_NUMBER runs after the Condition filter, so rn is contiguous. Amount is
            // BuyNum*BuyPrice to 2 decimals, summed per order and product. An order with several
            // products yields one row per product, all sharing its rn, so a page can hold more
            // than end - start rows, and the COUNT and AllAmount tables cover those joined rows.
            strSql.AppendFormat(@"     
                declare @SchoolID varchar(50)='{2}'

                {3}                

                select * 
                    ,ROW_NUMBER() over (order by PayDate desc) as rn
                into #temp
                from (
	                select a.TID as OrderID,CONVERT(varchar(16),a.PayDate,120) as PayDate,a.PhoneNo,a.StudentID
	                    ,s.StudentName
                    from MS61_OrderOnline as a 
                    left join WX.dbo.Fenvobex_Student as s on a.StudentID=s.StudentID
                    where a.IsDelete=0 and a.StudentID is not null and a.StudentID<>''
	                    and a.IsPay=1 and a.TransactionID is not null
                        and SchoolID=@SchoolID
                ) as t where 1=1 {4}

                select t.OrderID,SUM(isnull(t.Amount,0)) as Amount,ProductName,SeriesName
                into #detail
                from
                (
	                select a.OrderID,a.ProductID, Convert(decimal(18,2),(a.BuyNum*a.BuyPrice)) as Amount
		                ,p.ProductName,p.SeriesID
		                ,SeriesName=ISNULL(STUFF(
			                (select ','+bb.SeriesName from WX.dbo.Split(p.SeriesID,',') a
			                inner join WX.dbo.CMS_S_Series bb ON bb.SeriesID=a.items
			                for xml path('')),1,1,''
		                ),'')  
	                from TS61_01_OrderDetail as a
	                inner join WX.dbo.Fenvobex_Product as p on a.ProductID=p.ProductID
	                where a.IsDelete=0 and a.OrderID in (select OrderID from #temp)
                ) as t
                group by t.OrderID,ProductName,SeriesName

                select t.*,d.SeriesName,d.ProductName,ISNULL(d.Amount,0) as Amount
                into #ready
                from #temp as t
                left join #detail d on t.OrderID=d.OrderID

                select * from #ready where rn>{0} and rn<={1}

                select COUNT(1) from #ready
                select Convert(decimal(18,2),isnull(SUM(Amount),0)) as AllAmount from #ready

                drop table #detail
                drop table #ready
                drop table #temp 
            ", start, end, CurrentUserInfo.SchoolID,filter, Condition);
            return this.SQLHelper.ExecuteDataset(strSql.ToString());
        }
    }
}
