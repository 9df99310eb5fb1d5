/*
 * Looks up account rows by login name for two kinds of sign-in and returns table 0 of the result.
 * GetLoginInfo reads a person record with its school name. GetSmallSystemLoginInfo reads an active
 * contact-person record with its client, comma-joined organizations and formatted profile fields.
 * The login name, with null sent as an empty string, is the only input to either query.
 */
using System;
using System.Linq;
using System.Text;

using System.Data;
using System.Data.SqlClient;
using DALMERO.DAL.Base;
using DALMERO.Utility;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL.Module
{
    /// <summary>
    /// 登录
    /// </summary>
    public class LoginDAO : BaseWSDAO
    {
        public LoginDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        { }

        #region 自定义

        /// <summary>
        /// 获取帐号信息 
        /// </summary>
        /// <param name="AccountName">登录账号</param>
        public DataTable GetLoginInfo(string AccountName)
        {
            StringBuilder sb = new StringBuilder();

            // Returns one row per non-deleted person with that login name, with columns renamed to
            // PersonID, PersonName, UserName and TelNo. A missing PhotoUrl becomes ''. The school
            // join is a left join, so a person without a school row still appears, with SchoolName
            // null.
            sb.AppendFormat(@" 
                select ms01.TID as PersonID,ms01.RealName PersonName,ms01.LoginName UserName,ms01.[Password],ms01.Telephone TelNo
	                ,isnull(ms01.PhotoUrl,'') as PhotoUrl,ms01.SchoolID 
	                ,ms02.ClientName SchoolName
                from MS07_CMSPersonInfo as ms01 
                left join MS02_SchoolInfo as ms02 on ms01.SchoolID=ms02.TID 
                where ms01.IsDelete=0 and ms01.LoginName=@AccountName 
            ");
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@AccountName", Value = AccountName ?? string.Empty }
                                };

            // The batch has a single SELECT, so Tables[0] is its only result.
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sb.ToString(), paramters).Tables[0];
        }


        /// <summary>
        /// 获取小满账号信息 
        /// </summary>
        /// <param name="AccountName">登录账号</param>
        public DataTable GetSmallSystemLoginInfo(string AccountName)
        {
            StringBuilder sb = new StringBuilder();

            // #temp collects the person's non-deleted organization links. The subquery then joins
            // OrgName and OrgID per person with STUFF over FOR XML PATH, so organizations A and B
            // give 'A,B'. The inner join requires ClientId to match a MS02_SchoolInfo row, and
            // only AccountStatus 'on' rows are kept. Sex maps 'male' to 男 and anything else, null
            // included, to 女. Birthday uses style 21 cut to ten characters, giving yyyy-mm-dd. An
            // empty Pic_Url gets a fixed default image, and any '../' is replaced with a fixed
            // prefix. SyEndDate is a literal.
            sb.AppendFormat(@" 
               	select p.ContactPersonId,m.OrgName,m.TID as OrgID 
                into #temp
                from IAS.dbo.Colago_ContactPerson as p
                left join WSchool.dbo.SMS07_PersonOrg as t on p.ContactPersonId=t.PersonID and t.IsDelete=0
                left join WSchool.dbo.SMS05_Organization as m on t.OrgID=m.TID 
                where p.Username=@AccountName --and p.Password=@Password
             
			    SELECT cp.ClientId,cp.Password
	                    ,c.ClientType
	                    ,c.UserName as ClientAccount
	                    ,c.ClientName ClientName
	                    ,cp.ContactPersonId, ISNULL(cp.AccountType,'普通账号') AccountType
	                    ,cp.Username
	                    ,cp.RealName
	                    , case cp.Sex when 'male' then '男' else '女' end Sex
	                    ,ISNULL(convert(varchar(10),cp.Birthday,21),'') Birthday 
	                    ,ISNULL(cp.Address_Province,'') Address_Province
	                    ,ISNULL(cp.Address_City,'') Address_City
	                    ,ISNULL(cp.Address_District,'') Address_District
                        ,ISNULL(cp.Address_Detail,'') Address_Detail
	                    ,CASE ISNULL(cp.Pic_Url,'') WHEN '' 
                                THEN 'http://www.school-portal.example//Admin//TeacherUpLoadImages/未上传.png' 
                                ELSE replace(cp.Pic_Url,'../','http://www.school-portal.example//Admin//') END Pic_Url
	                    ,ISNULL(cp.Remark,'') Remark
	                    ,cp.AccountStatus 
                ,s.OrgName,s.OrgID,'2030-04-01' as SyEndDate
                from ias.dbo.Colago_ContactPerson cp
                inner join MS02_SchoolInfo c on c.TID=cp.ClientId 
                left join (
				    SELECT c.ContactPersonId 
                        ,( STUFF(( 
		                    select ',' + OrgName 
		                    from #temp WHERE ContactPersonId = c.ContactPersonId
                            FOR XML PATH('')), 1, 1, '') )  as OrgName    
                            ,( STUFF(( 
		                    select ',' + Convert(varchar(50),OrgID) 
		                    from #temp WHERE ContactPersonId = c.ContactPersonId
                            FOR XML PATH('')), 1, 1, '') )  as OrgID    
                    FROM #temp as c
                    GROUP BY  c.ContactPersonId  
                ) s on cp.ContactPersonId=s.ContactPersonId  
                left join ias.dbo.Colago_Client cc on cc.Username=cp.Username
                left join WX.dbo.Colago_City c1 on Convert(varchar(50),c1.cityId)=cp.Address_Province
                left join WX.dbo.Colago_City c2 on Convert(varchar(50),c2.cityId)=cp.Address_City
                left join WX.dbo.Colago_City c3 on Convert(varchar(50),c3.cityId)=cp.Address_District
                where cp.Username=@AccountName  and AccountStatus='on'

			drop table #temp
            ");
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@AccountName", Value = AccountName ?? string.Empty }
                                };

            // SELECT ... INTO and DROP return nothing, so Tables[0] is the main account select.
            return this.SQLHelper.ExecuteDataset(CommandType.Text, sb.ToString(), paramters).Tables[0];
        }



        #endregion
    }
}
