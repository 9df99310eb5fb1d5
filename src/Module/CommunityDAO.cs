/*
 * Reads school-community posts and their reply threads from MS31_SchoolCommunity. Posts form a
 * tree through ParentID: a top-level post has a null ParentID, a reply points at its post, and a
 * reply to a reply points at that reply. The list and detail batches number rows with ROW_NUMBER
 * into #temp and copy one page into #ready. They then emit several result sets from those tables
 * and drop both, so callers read the DataSet tables by position. String arguments in
 * GetCommunityDetail and GetOrgNoteID pass through SqlEscape before being embedded.
 */
using System;
using System.Data;
using System.Linq;
using DALMERO.DAL.Base;
using DALMERO.Utility;
using System.Text;
using System.Data.SqlClient;
using DALMERO.Entity;
using System.Data.Sql;
using DALMERO.Infrastructure.Utility;

namespace DALMERO.DAL.Module
{
    public class CommunityDAO : BaseWSDAO
    {
        /// <summary>
        /// Doubles single quotes so the value stays inside one T-SQL string literal. Null stays
        /// null, and AppendFormat writes null as empty text, so the query then compares against ''.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public CommunityDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {

        }
        #region 学校圈
        public DataSet GetCommunityList(string Common, int PageIndex, int PageNum)
        {
            StringBuilder str = new StringBuilder();
            // Paging keeps __rn greater than (PageIndex-1)*PageNum and up to PageIndex*PageNum;
            // page 2 of size 10 keeps rows 11 to 20. Posts are ranked by LastAnswerDateTime, most
            // recently answered first. The name and photo come from the contact-person join and
            // fall back to the student join when the contact-person value is null.
            str.AppendFormat(@"  
               select ms31.TID,ms31.SchoolID,ms31.Title,ms31.MainContent 
	                ,(case when a.Pic_Url IS null then s.Photo_Url else a.Pic_Url end) as PhotoUrl
	                ,(case when a.RealName IS null then s.StudentName else a.RealName end) as PersonName
	                ,Convert(varchar(18),ms31.CreateDateTime,120) as CreateDateTime
	                ,ms31.IsTop,ms31.IsEssence,ms31.IsNew
	                ,ROW_NUMBER() over (order by ms31.LastAnswerDateTime desc) as __rn
                into #temp
                from MS31_SchoolCommunity as ms31
                left join IAS.Dbo.Colago_ContactPerson as a on ms31.PersonID=a.ContactPersonId
                left join WX.dbo.Colago_Student as s on ms31.PersonID=s.StudentID
                where ms31.IsDelete=0 and ms31.ParentID is null

                select * into #ready from #temp as t where t.__rn>{0} and t.__rn<={1}
                select * from #ready
                select COUNT(1) from #temp

                select isnull(SUM(DoCount),0) as CountNum
                from TS31_01_NoteOperation as ts31
                where ts31.IsDelete=0 and ts31.NoteID in (select TID from #ready) 
	                and ts31.[Type]='see'

                select isnull(SUM(DoCount),0) as CountNum
                from TS31_01_NoteOperation as ts31
                where ts31.IsDelete=0 and ts31.NoteID in (select TID from #ready) 
	                and ts31.[Type]='good'

                select COUNT(1) from (	
	                select TID 
	                from MS31_SchoolCommunity as ms31
	                where ms31.ParentID in (select TID from #ready) and ms31.IsDelete=0
	                union all
	                select TID 
	                from MS31_SchoolCommunity as ms31
	                where ms31.ParentID in (
		                select TID 
		                from MS31_SchoolCommunity as ms31
		                where ms31.ParentID in (select TID from #ready) and ms31.IsDelete=0
	                ) and ms31.IsDelete=0
                ) as t

                drop table #ready
                drop table #temp 
            
            ", (PageIndex - 1) * PageNum, PageIndex * PageNum);
            // The select-into statements produce no result sets, so the DataSet holds five tables
            // in this order: the page rows, the total number of top-level posts, the summed 'see'
            // DoCount for the page, the summed 'good' DoCount, and the count of non-deleted
            // replies two levels deep. The reply count uses union all, so direct replies and
            // replies to them are both counted; on an empty page the two sums are 0 through
            // isnull.
            return SQLHelper.ExecuteDataset(str.ToString());
        }
        /// <summary>
        /// Lvl 0 is the post itself and Lvl 1 its direct replies, so ordering by Lvl and then
        /// CreateDateTime puts the post first on page 1. The DataSet holds two tables: the number
        /// of rows on the requested page (not the total), then rows numbered per ParentID by
        /// creation time, keeping at most three per parent.
        /// </summary>
        public DataSet GetCommunityDetail(string TID, int PageIndex, int PageNum)
        {
            StringBuilder str = new StringBuilder();
            str.AppendFormat(@"  
               select * 
                ,ROW_NUMBER() over (order by Lvl asc,CreateDateTime asc) as __rn
                into #temp from (
	                select ms31.TID,ms31.SchoolID,ms31.Title,ms31.MainContent 
		                ,(case when a.Pic_Url IS null then s.Photo_Url else a.Pic_Url end) as PhotoUrl
		                ,(case when a.RealName IS null then s.StudentName else a.RealName end) as PersonName
		                ,Convert(varchar(18),ms31.CreateDateTime,120) as CreateDateTime
		                ,ms31.IsTop,ms31.IsEssence,ms31.IsNew,0 as Lvl
	                from MS31_SchoolCommunity as ms31
	                left join IAS.Dbo.Colago_ContactPerson as a on ms31.PersonID=a.ContactPersonId
	                left join WX.dbo.Colago_Student as s on ms31.PersonID=s.StudentID
	                where ms31.IsDelete=0 and ms31.TID='{0}'
	                union all
	                select ms31.TID,ms31.SchoolID,ms31.Title,ms31.MainContent 
		                ,(case when a.Pic_Url IS null then s.Photo_Url else a.Pic_Url end) as PhotoUrl
		                ,(case when a.RealName IS null then s.StudentName else a.RealName end) as PersonName
		                ,Convert(varchar(18),ms31.CreateDateTime,120) as CreateDateTime
		                ,ms31.IsTop,ms31.IsEssence,ms31.IsNew,1 as Lvl
	                from MS31_SchoolCommunity as ms31
	                left join IAS.Dbo.Colago_ContactPerson as a on ms31.PersonID=a.ContactPersonId
	                left join WX.dbo.Colago_Student as s on ms31.PersonID=s.StudentID
	                where ms31.IsDelete=0 and ms31.ParentID='{0}'
                ) as t

                select * into #ready from #temp where __rn>{1} and __rn<={2}
                select COUNT(1) from #ready
 
                select * 
                from (
	                select ms31.TID,ms31.MainContent 
		                ,(case when a.Pic_Url IS null then s.Photo_Url else a.Pic_Url end) as PhotoUrl
		                ,(case when a.RealName IS null then s.StudentName else a.RealName end) as PersonName
		                ,Convert(varchar(18),ms31.CreateDateTime,120) as CreateDateTime
		                ,ROW_NUMBER() over (partition by ParentID order by ms31.CreateDateTime asc) as __rn
	                from MS31_SchoolCommunity as ms31
	                left join IAS.Dbo.Colago_ContactPerson as a on ms31.PersonID=a.ContactPersonId
	                left join WX.dbo.Colago_Student as s on ms31.PersonID=s.StudentID
	                where ms31.IsDelete=0 and ms31.ParentID='{0}' and ms31.ParentID in (
	                select TID from #ready where Lvl=1)
                ) as t where t.__rn<=3

                drop table #ready
                drop table #temp 
            
            ", SqlEscape(TID), (PageIndex - 1) * PageNum, PageIndex * PageNum);
            return SQLHelper.ExecuteDataset(str.ToString());
        }
        /// <summary>
        /// Returns the given TID and its ParentID as rows and drops nulls: a top-level post gives
        /// one row, a reply gives two, and an unknown TID gives none. Rows are not filtered on
        /// IsDelete.
        /// </summary>
        public DataTable GetOrgNoteID(string ParentID)
        {
            StringBuilder str = new StringBuilder();
            str.AppendFormat(@"  
                select * from (
                    select TID 
                    from MS31_SchoolCommunity where TID='{0}'
                    union all
                    select ParentID as TID
                    from MS31_SchoolCommunity where TID='{0}'
                ) as t where t.TID is not null
            ", SqlEscape(ParentID));
            return SQLHelper.ExecuteDataset(str.ToString()).Tables[0];
        }
        #endregion
    }
}
