/*
 * Checks credentials, principal status and the day's login token for a person. Each method runs
 * one parameterised query and derives its answer from table 0. CheckIsPrincipal reads the school
 * and person ids from CurrentUserInfo, while the other two take their ids as arguments.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL.Module
{
    public class UserInfoDAO : BaseWSDAO
    {
        public UserInfoDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        { }

        #region 自定义

        public DataTable CheckLogin(string UserID, string Password,string type)
        {
            string whereSql = "";
            // Type "0" searches contact persons and needs both the client and the person account
            // to be 'on'. Any other type, null included, searches Colago_Student and checks only
            // the client status. An empty table means no match.
            if (type == "0")
            {
                 whereSql= string.Format(@"  
                 select cp.* from 
                    IAS.dbo.Colago_ContactPerson as cp
                    inner join IAS.dbo.Colago_Client c on 
                                cp.clientId = c.clientId
                    where cp.Username=@UserID and cp.[Password]=@Password 
                    and c.ClientStatus='on' and cp.AccountStatus='on' 
                ");
            }
            else{
                whereSql= string.Format(@"  
                 select cp.* from 
                    Colago_Student as cp
                    inner join IAS.dbo.Colago_Client c on 
                                cp.clientId = c.clientId
                    where 
                     cp.Username=@UserID and cp.[Password]=@Password and
                     c.ClientStatus='on' 
                ");
            }
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@UserID", Value = UserID ?? string.Empty },
                        new SqlParameter()
                        { ParameterName = "@Password", Value = Password ?? string.Empty }
                                };

            return this.SQLHelper.ExecuteDataset(CommandType.Text, whereSql.ToString(), paramters).Tables[0];
        }

        /// <summary>
        /// 是否校长
        /// </summary>
        public bool CheckIsPrincipal()
        {
            bool result = false;

            StringBuilder sb = new StringBuilder();
            // Lists the current person's non-deleted organization links in the current school,
            // with each organization's name taken through a left join.
            sb.AppendFormat(@"   
                select a.PersonID,o.OrgName
                from WSchool.dbo.SMS07_PersonOrg as a 
                left join WSchool.dbo.SMS05_Organization as o on a.OrgID=o.TID
                where a.SchoolID=@SchoolID and a.PersonID=@PersonID and a.IsDelete=0 
            ");
            SqlParameter[] paramters = {
                        new SqlParameter()
                        { ParameterName = "@SchoolID", Value = (object)((BasicUserInfo)CurrentUserInfo).SchoolID ?? string.Empty },
                        new SqlParameter()
                        { ParameterName = "@PersonID", Value = (object)((BasicUserInfo)CurrentUserInfo).PersonID ?? string.Empty }
                                };
            DataSet objDs = this.SQLHelper.ExecuteDataset(CommandType.Text, sb.ToString(), paramters);
            if (objDs.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in objDs.Tables[0].Rows)
                {
                    // A link without an organization row has OrgName DBNull, which ToString turns
                    // into '', so it never matches.
                    string OrgName = dr["OrgName"].ToString();

                    // One exact match on either name makes the result true, whatever the other
                    // rows hold.
                    if (OrgName == "校长" || OrgName == "副校长")
                    {
                        result = true;
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// token校验
        /// </summary>
        public bool CheckLoginToken(string PersonID,string tokenid)
        {
            bool result = false;
            // PersonID must not be null, since ToUpper would throw. The two fixed ids are compared
            // ignoring case. Only these set isSharedAccount, which decides both the query filter
            // and how the token is matched below.
            bool isSharedAccount = PersonID.ToUpper() == "596d5b37-5200-45e9-a94d-b1798dcf318d".ToUpper() || PersonID.ToUpper() == "5c029b53-d1d6-4a96-a783-5934f9ebc268".ToUpper();
            {
                StringBuilder sb = new StringBuilder();
                // Only today's web logins count, because LogDate is compared with today's date on
                // the server, which is midnight. ROW_NUMBER partitions by PersonID and SchoolID
                // and orders by LogDate descending, so rn=1 is each school's latest login. When
                // @AnyToken is 1, every one of today's rows is returned.
                sb.AppendFormat(@"    
                    select * 
                    from (
	                    select PersonID,LogDate,SchoolID,TokenID
		                    ,ROW_NUMBER() over (partition by PersonID,SchoolID order by PersonID,LogDate desc) as rn
	                    from SMS02_UserLogin_Log as a
	                    where IsDelete=0 and a.[Platform]='web'
	                    and a.LogDate>=Convert(varchar(10),GETDATE(),120)
	                    and PersonID=@PersonID
                    ) as t where t.rn=1 or @AnyToken=1
                ");
                SqlParameter[] paramters = {
                            new SqlParameter()
                            { ParameterName = "@PersonID", Value = PersonID },
                            new SqlParameter()
                            { ParameterName = "@AnyToken", SqlDbType = SqlDbType.Int, Value = isSharedAccount ? 1 : 0 }
                                    };
                DataTable objDS = this.SQLHelper.ExecuteDataset(CommandType.Text, sb.ToString(), paramters).Tables[0];
                if (!isSharedAccount)
                {
                    // For other ids, the token must equal the TokenID of the first returned row,
                    // ignoring case. A null token or no login today gives false.
                    if (tokenid != null && objDS.Rows.Count > 0 && objDS.Rows[0]["TokenID"].ToString().ToUpper() == tokenid.ToUpper())
                    {
                        result = true;
                    }
                }
                else if (tokenid != null)
                {
                    // For isSharedAccount, any of today's tokens is accepted, and the loop stops
                    // at the first match.
                    foreach (DataRow dr in objDS.Rows)
                    {
                        if (dr["TokenID"].ToString().ToUpper() == tokenid.ToUpper())
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
