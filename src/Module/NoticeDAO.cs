/*
 * Reads notice data for the current user: counts of unread system and school notices, the newest
 * system notice if it is still unread, and a paged list that merges system notices with the
 * school's own. A notice counts as read when TS32_01_NoticeRead holds a non-deleted row for its
 * NoticeId, the matching Type ('system' or 'school') and the person. Person and school IDs come
 * from CurrentUserInfo cast to BasicUserInfo.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Data.OleDb;

using DALMERO.DAL.Base;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL.Module
{
    public class NoticeDAO : BaseWSDAO
    {
        #region 构造
        public NoticeDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {

        }
        #endregion

        /// <summary>
        /// Returns two single-count tables: unread system notices, then unread school notices with
        /// NoticeSource 校长 for this school. Both counts are forced to 0 when the current person's
        /// Username equals one fixed value.
        /// </summary>
        public DataSet GetUnSee()
        {
            StringBuilder Sql = new StringBuilder();
            Sql.AppendFormat(@"  
               declare @Username varchar(50)=''
               select @Username=Username from IAS.dbo.Fenvobex_ContactPerson where ContactPersonId='{0}'          

               select (case when @Username='C0064' then 0 else COUNT(1) end) from (
	                select s.NoticeId,s.NoticeTitle,ts32.TID 
	                from WX.dbo.System_Notice as s
	                left join TS32_01_NoticeRead as ts32 on s.NoticeId=ts32.NoteID and ts32.IsDelete=0 
		                and ts32.[Type]='system' and ts32.PersonID='{0}'
	                where ts32.TID is null  
                ) as t

                select (case when @Username='C0064' then 0 else COUNT(1) end) from (
	                select s.NoticeId,ts32.TID
	                from WX.dbo.School_Class_Notice as s 
	                left join TS32_01_NoticeRead as ts32 on s.NoticeId=ts32.NoteID and ts32.IsDelete=0 
		                and ts32.[Type]='school' and ts32.PersonID='{0}'
	                where  s.NoticeSource='校长' and ts32.TID is null
                    and s.SchoolID='{1}'
                ) as t 
            ", ((BasicUserInfo)CurrentUserInfo).PersonID, ((BasicUserInfo)CurrentUserInfo).SchoolID);

            return SQLHelper.ExecuteDataset(Sql.ToString());
        }

        /// <summary>
        /// The first table holds the ContactPersonId of one fixed Username. The second holds the
        /// newest system notice by NoticeDate, but only if the current person has no read row for
        /// it. Because top 1 is taken before the read check, an older unread notice never comes
        /// back, and the table is empty once the newest one is read.
        /// </summary>
        public DataSet GetNewestUnSee()
        {
            StringBuilder Sql = new StringBuilder();
            Sql.AppendFormat(@"  
               declare @Username varchar(50)='C0064'
                select ContactPersonId from IAS.dbo.Fenvobex_ContactPerson 
                where Username=@Username          
 
                select top 1 s.NoticeId,NoticeTitle,NoticeContent,VisibleState
                    ,Convert(varchar(19),NoticeDate,120) as NoticeDate 
                    ,(select ts32.TID from TS32_01_NoticeRead as ts32 where s.NoticeId=ts32.NoteID and ts32.IsDelete=0 
	                and ts32.[Type]='system' and ts32.PersonID='{0}') as ReadID 
                into #temp
                from WX.dbo.System_Notice as s  
                Order by NoticeDate desc

                select * from  #temp as t where 1=1 and t.ReadID is null

                drop table #temp  
            ", ((BasicUserInfo)CurrentUserInfo).PersonID);

            return SQLHelper.ExecuteDataset(Sql.ToString());
        }

        /// <summary>
        /// Pages over system notices visible to everyone (VisibleState 所有人可见) and this school's 校长
        /// notices with the same visibility. School notices get a fixed title and use CreateDate as
        /// NoticeDate, and nType tells which source a row came from. Rows are numbered newest
        /// first; those with __rn above start and up to end are returned, followed by the total
        /// count.
        /// </summary>
        public DataSet GetSystemNotice(int start, int end)
        {
            StringBuilder Sql = new StringBuilder();
            Sql.AppendFormat(@"   
                select NoticeId,NoticeTitle,NoticeContent,CONVERT(varchar(10),NoticeDate,120) as NoticeDate,nType
			        ,ROW_NUMBER() over (order by NoticeDate desc) as __rn
		        into #temp
                from (
			        select NoticeId,NoticeTitle,NoticeContent,NoticeDate,'system' as nType
			        from WX.dbo.System_Notice where VisibleState='所有人可见'
			        union all 
			        select NoticeId,'全校通知' as NoticeTitle,NoticeContent,CreateDate as NoticeDate ,'school' as nType
			        from WX.dbo.School_Class_Notice where NoticeSource='校长' and VisibleState='所有人可见' and SchoolID='{0}'
                ) as t
        
                select * from #temp where __rn>{1} and __rn<={2}
                select COUNT(1) from #temp
                drop table #temp 
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, start, end);

            return SQLHelper.ExecuteDataset(Sql.ToString());
        }
    }
}
