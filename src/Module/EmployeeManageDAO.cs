/*
 * Reads and updates staff, organization, menu, membership activation and school balance data for
 * the current user's school. Each method builds T-SQL text and runs it through SQLHelper. Most
 * readers return a DataSet whose tables come back in the order of the SELECT statements in the
 * batch, and the paged readers add a total-count table after the page. School and person IDs come
 * from CurrentUserInfo cast to BasicUserInfo, so every call that reads them needs a user object of
 * that type. Writers take an optional transaction so that several updates and order inserts can
 * commit together.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.DAL.Base;
using DALMERO.Utility;

namespace DALMERO.DAL.Module
{
    public class EmployeeManageDAO : BaseWSDAO
    {
        #region 构造
        public EmployeeManageDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {

        }
        #endregion

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s. Null is returned as null, and the string concatenation that follows then
        /// produces an empty literal ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns two tables. The first holds the level-1 organization rows, each renamed to the
        /// school name and labelled with the count of the school's contact persons whose
        /// AccountStatus is not 'invalid'. The second holds every level-2 organization, labelled
        /// with the number of distinct persons linked to its level-3 children, or 0 when there are
        /// none; a label reads like Name(12人). The school name is InsertName, or ClientName when
        /// InsertName is empty or null, and it stays '' when no client row matches.
        /// </summary>
        public DataSet GetOrgTree()
        {
            string Sql = string.Format(@"  
                declare @SchoolID varchar(50)='{0}'
                declare @SchoolName varchar(500)=''
                select @SchoolName= (case when a.InsertName='' or a.InsertName IS null then a.ClientName else a.InsertName end) 
                from IAS.dbo.Fenvobex_Client as a where a.ClientId=@SchoolID
                select t.TID as OrgID,@SchoolName as OrgName,t.Level,@SchoolName+'('+CONVERT(varchar(10),PersonNum)+'人)' as Label
                from (
	                select a.TID,a.OrgName,a.Level
		                ,(select COUNT(1) from IAS.dbo.Fenvobex_ContactPerson as p 
						        where 1=1 and p.ClientId=@SchoolID and p.AccountStatus<>'invalid') as PersonNum
	                from SMS05_Organization as a
	                where a.IsDelete=0  
	                and a.Level=1
                ) as t
 
                select a.TID as OrgID,a.OrgName,a.Level,a.OrgName+'('+CONVERT(varchar(10),isnull(t.PersonNum,0))+'人)' as Label 
                from SMS05_Organization as a
                left join (
	                select a.ParentID,count(distinct p.PersonID) as PersonNum
	                from SMS05_Organization as a 
	                inner join SMS07_PersonOrg as p on a.TID=p.OrgID and p.IsDelete=0 and p.SchoolID=@SchoolID
	                left join IAS.dbo.Fenvobex_ContactPerson as pc on p.PersonID=pc.ContactPersonId
	                where a.IsDelete=0  
	                and a.Level=3  and pc.AccountStatus<>'invalid'
	                group by a.ParentID
                ) as t on a.TID=t.ParentID
                where a.IsDelete=0  
                and a.Level=2

                ", ((BasicUserInfo)CurrentUserInfo).SchoolID);

            return SQLHelper.ExecuteDataset(Sql);
        }

        /// <summary>
        /// Two tables for an organization picker: level-2 nodes sorted by sort, then level-3 nodes
        /// with ParentID so the caller can hang them under their parent. The second table has no
        /// ORDER BY.
        /// </summary>
        public DataSet GetOrgNodeList()
        {
            string Sql = string.Format(@"  
                select a.TID as OrgID,a.OrgName   
                from SMS05_Organization as a
                where a.IsDelete=0  
                and a.Level=2 
                order by a.sort

                select a.TID as OrgID,a.OrgName,a.ParentID
                from SMS05_Organization as a  
                where a.IsDelete=0  
                and a.Level=3    
    
                ", ((BasicUserInfo)CurrentUserInfo).SchoolID);

            return SQLHelper.ExecuteDataset(Sql);
        }

        /// <summary>
        /// Two tables: level-1 menus, then level-2 menus with ParentID so they can be grouped under
        /// their parent.
        /// </summary>
        public DataSet GetMenuNodeList()
        {
            string Sql = string.Format(@"  
                select TID,MenuName from SMS01_SystemMenu
                 where IsDelete=0 and Level=1
 
                 select TID,MenuName,ParentID from SMS01_SystemMenu
                 where IsDelete=0 and Level=2 
                ", ((BasicUserInfo)CurrentUserInfo).SchoolID);

            return SQLHelper.ExecuteDataset(Sql);
        }

        /// <summary>
        /// Condition is inserted right after ts05.IsDelete=0, so it must be empty or start with
        /// and, e.g. " and ts05.OrgID='x'". The matching menu IDs are collected once into #org,
        /// with distinct so a menu granted through several rows appears only once. Level-1 and
        /// level-2 menus then come back in two tables, with IsCheck 1 when the menu is in #org and
        /// 0 otherwise. #org is dropped at the end of the batch.
        /// </summary>
        public DataSet GetMenuByOrg(string Condition)
        {
            string Sql = string.Format(@"   
		          select distinct ts05.MenuID,a.MenuName 
		          into #org
		          from SMS06_Org_Menu as ts05
		          left join SMS01_SystemMenu as a on ts05.MenuID=a.TID
		          where ts05.IsDelete=0 {0} 
  
                  select a.TID,a.MenuName,(case when o.MenuID is null then 0 else 1 end) as IsCheck
                  from SMS01_SystemMenu as a
                  left join #org as o on a.TID=o.MenuID
                  where a.IsDelete=0 and a.Level=1
 
                 select a.TID,a.MenuName,a.ParentID,(case when o.MenuID is null then 0 else 1 end) as IsCheck
                 from SMS01_SystemMenu as a
                 left join #org as o on a.TID=o.MenuID 
                 where a.IsDelete=0 and a.Level=2 
 
                 drop table #org
            ", Condition);

            return SQLHelper.ExecuteDataset(Sql);
        }

        /// <summary>
        /// Returns a page of the school's contact persons whose AccountStatus is not 'invalid',
        /// then a table with the total count. {0} is the school, {1} and {2} are the page bounds,
        /// and {3} is a filter that must be empty or start with and; it can use #temp columns such
        /// as OrgID or PersonName. With start 20 and end 40, the rows numbered 21 to 40 come back.
        /// </summary>
        public DataSet GetPersonInOrgList(int start, int end, string Condition)
        {
            // #temp holds one row per person and organization link, plus the person's MS62 row of
            // PType 教师会员 for this school when one exists. #ready folds these into one row per
            // person: OrgName and the distinct ParentOrgName values are joined with commas through
            // FOR XML PATH, and STUFF drops the leading comma. Persons whose Username also exists
            // as a client (IsC above 0) sort first, then by CreateDateTime.
            string Sql = string.Format(@"  
                declare @SchoolID varchar(50)='{0}'

                select ContactPersonId as PersonID,Username,RealName as PersonName,ISNULL(Telephone,'') as Telephone
	                ,CONVERT(varchar(10),CreateTime,120) as CreateDateTime,AccountStatus
	                ,OrgID,OrgName,ParentOrgID,ParentOrgName,IsActivation
                    ,IsRenew,ThisPayDate,NextPayDate,ActivateID,IsRenewName
                into #temp
                from (
	                select p.ContactPersonId,p.Username,p.RealName,p.Telephone,p.CreateTime,p.AccountStatus
		                ,ms05.OrgName,ts05.OrgID,ms051.OrgName as ParentOrgName,ms05.ParentID as ParentOrgID
                        ,p.IsActivation
                        ,r.IsRenew,CONVERT(varchar(16),r.ThisPayDate,120) as ThisPayDate,CONVERT(varchar(10),r.NextPayDate,120) as NextPayDate 
                        ,r.TID as ActivateID 
                        ,(case when r.IsRenew=1 then '开启' else '关闭' End) as IsRenewName 
	                from IAS.dbo.Fenvobex_ContactPerson as p
                    left join MS62_Person_Resources as r on p.ContactPersonId=r.PersonID and r.IsDelete=0 and r.PType='教师会员'
					    and r.SchoolID=@SchoolID
	                left join SMS07_PersonOrg as ts05 on p.ContactPersonId=ts05.PersonID and ts05.IsDelete=0 
	                left join SMS05_Organization as ms05 on ts05.OrgID=ms05.TID and ms05.IsDelete=0
	                left join SMS05_Organization as ms051 on ms05.ParentID=ms051.TID and ms051.IsDelete=0
	                where p.ClientId=@SchoolID and p.AccountStatus<>'invalid'
                ) as t where 1=1  {3}
  
				select * 
					,ROW_NUMBER() over (Order by IsC desc,CreateDateTime ) as __rn
				into #ready
				from (
					SELECT distinct c.PersonID,c.Username,c.PersonName,c.Telephone,c.CreateDateTime,c.AccountStatus
						,c.IsRenew,c.ThisPayDate,c.NextPayDate,c.ActivateID,c.IsRenewName
						,( STUFF(( 
							select ',' + OrgName 
							from #temp WHERE PersonID = c.PersonID
							FOR XML PATH('')), 1, 1, '') )  as OrgName    
						 ,( STUFF(( 
							select ',' + ParentOrgName 
							from (
								select distinct PersonID,ParentOrgName from #temp
							) as t WHERE t.PersonID = c.PersonID
							FOR XML PATH('')), 1, 1, '') )  as ParentOrgName  
						 ,(select count(1) from IAS.dbo.Fenvobex_Client where UserName=c.Username) as IsC
						 ,c.IsActivation 
					FROM #temp as c
                ) as t
 
                select * from #ready where __rn>{1} and __rn<={2}
                select COUNT(1) from #ready
                drop table #temp
                drop table #ready
                ", ((BasicUserInfo)CurrentUserInfo).SchoolID, start, end, Condition);

            return SQLHelper.ExecuteDataset(Sql);
        }

        /// <summary>
        /// Sets AccountStatus on every contact person in ListPersonID with a single UPDATE ... IN
        /// statement. An empty list runs nothing.
        /// </summary>
        public void ChangePersonStatus(List<string> ListPersonID, string AccountStatus, IDbTransaction pTran)
        {
            if (ListPersonID.Count > 0)
            {
                // Builds the IN list with each id escaped; ids a and b give ('a','b').
                string IDlist = "(";
                for (int i = 0; i < ListPersonID.Count; i++)
                {
                    if (i != 0)
                    {
                        IDlist += ",";
                    }
                    IDlist += "'" + EscapeSql(ListPersonID[i]) + "'";
                }
                IDlist += ")";
                StringBuilder sbSql = new StringBuilder();
                sbSql.Append("update IAS.dbo.Fenvobex_ContactPerson set [AccountStatus]='" + EscapeSql(AccountStatus) + "' " +
            " where [ContactPersonId] in " + IDlist);
                // pTran must be a SqlTransaction, because the cast throws InvalidCastException
                // otherwise. With null, the statement runs on its own.
                if (pTran != null)
                {
                    SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString());
                }
                else
                {
                    SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString());
                }
            }
        }

        /// <summary>
        /// Lists the menus of the given Level, sorted by sort. IsOpen is 1 when any organization
        /// the current person belongs to grants the menu through SMS06_Org_Menu, and 0 otherwise.
        /// One fixed menu TID is excluded from the list.
        /// </summary>
        public DataSet GetOrgMenu(int Level)
        {
            string Sql = string.Format(@"  
               select sms01.TID,sms01.MenuName,sms01.MenuUrl
                    ,(case when t.PersonID is null then 0 else 1 end) as IsOpen
                from SMS01_SystemMenu as sms01 
                left join 
                (
                    select distinct a.PersonID,b.MenuID 
                    from SMS07_PersonOrg as a 
                    left join SMS06_Org_Menu as b on a.OrgID=b.OrgID 
                    where 1=1 and a.IsDelete=0 and b.IsDelete=0 
                        and a.PersonID='{0}'
                ) as t on sms01.TID=t.MenuID
                where sms01.IsDelete=0 and sms01.Level={1} 
                    and sms01.TID<>'8CD8919A-F955-4006-AB42-24D91F5C4F5C'
                order by sms01.sort 
                ", ((BasicUserInfo)CurrentUserInfo).PersonID, Level);

            return SQLHelper.ExecuteDataset(Sql);
        }

        /// <summary>
        /// Returns the same two tables as GetOrgNodeList, except that the level-3 nodes are also
        /// sorted by sort.
        /// </summary>
        public DataSet GetOrgForSysTree()
        {
            string Sql = string.Format(@"  
                
	            select a.TID as OrgID,a.OrgName   
	            from SMS05_Organization as a
	            where a.IsDelete=0 
	            and a.Level=2 
                order by a.sort
	
                select a.TID as OrgID,a.OrgName,a.ParentID
                from SMS05_Organization as a  
                where a.IsDelete=0  
                and a.Level=3  
                order by a.sort
                ");

            return SQLHelper.ExecuteDataset(Sql);
        }

        /// <summary>
        /// Marks one contact person as activated and sets ActivateEndDate to NextPayDate.
        /// NextPayDate is passed as text, so it must be in a form SQL Server can convert to the
        /// column's type. Transaction handling is the same as in ChangePersonStatus.
        /// </summary>
        public void ActivateTeacher(string PersonID, string NextPayDate, IDbTransaction pTran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update IAS.dbo.Fenvobex_ContactPerson set [IsActivation]=1,ActivateEndDate= '" + EscapeSql(NextPayDate) + "' " +
        " where [ContactPersonId] ='" + EscapeSql(PersonID) + "' ");
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString());
            }
        }

        /// <summary>
        /// Applies the same update as ActivateTeacher to the student table, keyed by StudentId.
        /// </summary>
        public void ActivateStudent(string PersonID, string NextPayDate, IDbTransaction pTran)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("update WX.dbo.Fenvobex_Student set [IsActivation]=1,ActivateEndDate= '" + EscapeSql(NextPayDate) + "' " +
        " where [StudentId] ='" + EscapeSql(PersonID) + "' ");
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString());
            }
        }

        /// <summary>
        /// Returns all non-deleted MS62_Person_Resources rows of the given PType for the current
        /// school, in no set order.
        /// </summary>
        public DataSet GetActivateByPerson(string PType)
        {
            string Sql = string.Format(@"  
                  select * from MS62_Person_Resources where IsDelete=0 and PType='{0}'  and SchoolID='{1}'
                ", EscapeSql(PType), ((BasicUserInfo)CurrentUserInfo).SchoolID);

            return SQLHelper.ExecuteDataset(Sql);
        }

        /// <summary>
        /// Returns a page of the school's 学生会员 resource rows joined to the student, then the total
        /// count. Condition ({3}) filters the derived table, so it must be empty or start with and,
        /// and it can use aliases such as StudentName or IsActivation. ClassName joins with commas
        /// the distinct names of the student's StudyType 1 classes whose BeginDate to EndDate range
        /// contains today. Rows are numbered by CreateDateTime newest first, then StudentName, and
        /// those with rn above start and up to end are returned.
        /// </summary>
        public DataSet GetActivateStudentList(string Condition, int start, int end)
        {
            string Sql = string.Format(@"  
                 select * 
	                ,ROW_NUMBER() over (Order by CreateDateTime desc,StudentName) as rn
                 into #temp
                 from (
	                 select a.TID as ActivateID,a.PersonID,a.ProductID,a.PType,a.IsRenew,Convert(varchar(10),a.ThisPayDate,120) as ThisPayDate
		                ,Convert(varchar(10),a.NextPayDate,120) as NextPayDate,s.StudentName,s.UserName
		                ,case when IsRenew=1 then '是' else '否' end as RenewName
		                ,case when s.IsActivation=1 then '已激活' else '未激活' end as IsActivation
                        ,CreateDateTime
		                ,ClassName=STUFF((
			                select ','+ Class_Name 
			                from (
				                select distinct c.Class_Name from WX.dbo.School_Class_Student cs 
				                inner join WX.dbo.School_Class_Profile c on c.Class_ID=cs.Class_ID
				                where cs.StudentID=s.StudentID and cs.IsDelete=0 and cs.StudyType=1
				                and (CONVERT(varchar(10),getdate(),21) between c.BeginDate and c.EndDate)
			                ) as t
		                for xml path('')),1,1,'')
	                 from MS62_Person_Resources as a
	                 left join WX.dbo.Fenvobex_Student as s on a.PersonID=s.StudentID
	                 where a.IsDelete=0 and a.PType='学生会员'
	                 and SchoolID='{0}'
                 ) as t where 1=1 {3}

                 select * from #temp where rn>{1} and rn<={2}
                 select count(1) from #temp
                 drop table #temp
                ", ((BasicUserInfo)CurrentUserInfo).SchoolID, start, end, Condition);

            return SQLHelper.ExecuteDataset(Sql);
        }

        /// <summary>
        /// Teacher counterpart of GetActivateStudentList: it reads 教师会员 rows joined to the contact
        /// person table and orders them by CreateDateTime newest first, then TeacherName. It
        /// returns the same page and count tables and follows the same rule for Condition.
        /// </summary>
        public DataSet GetActivateTeacherList(string Condition, int start, int end)
        {
            string Sql = string.Format(@"  
                  select * 
	                    ,ROW_NUMBER() over (Order by CreateDateTime desc,TeacherName) as rn
                     into #temp
                     from (
	                     select a.TID as ActivateID,a.PersonID,a.ProductID,a.PType,a.IsRenew,Convert(varchar(10),a.ThisPayDate,120) as ThisPayDate
		                    ,Convert(varchar(10),a.NextPayDate,120) as NextPayDate,s.RealName as TeacherName,s.UserName,a.CreateDateTime
		                    ,case when IsRenew=1 then '是' else '否' end as RenewName
		                    ,case when s.IsActivation=1 then '已激活' else '未激活' end as IsActivation 
	                     from MS62_Person_Resources as a
	                     left join IAS.dbo.Fenvobex_ContactPerson as s on a.PersonID=s.ContactPersonID
	                     where a.IsDelete=0 and a.PType='教师会员'
	                     and SchoolID='{0}'
                     ) as t where 1=1 {3}

                     select * from #temp where rn>{1} and rn<={2}
                     select count(1) from #temp
                     drop table #temp
                ", ((BasicUserInfo)CurrentUserInfo).SchoolID, start, end, Condition);

            return SQLHelper.ExecuteDataset(Sql);
        }

        /// <summary>
        /// Takes two filters, and both must be empty or start with and. InnerCondition ({4}) goes
        /// inside the inner WHERE and can use the base aliases a, r, s, p and c; Condition ({3})
        /// applies to the outer derived table and uses its output names. Three tables come back:
        /// the page ordered by PayDate newest first, the total count, and the sum of OrderAmount
        /// over all filtered rows rather than just the page. PersonName and Username come from the
        /// student when one matches, otherwise from the contact person.
        /// </summary>
        public DataSet GetDetailBillList(string Condition, string InnerCondition, int start, int end)
        {
            string Sql = string.Format(@"  
                  select * 
	                    ,ROW_NUMBER() over (Order by t.PayDate desc) as rn
                    into #temp
                    from (
	                    select a.TID,a.ReleID,a.OrderNo,a.OrderAmount,Convert(varchar(19),a.PayDate,120) as PayDate
		                    ,case when a.IsPay=1 then '是' else '否' end as IsPay
		                    ,r.PersonID,r.ProductID,r.PType
		                    ,case when s.StudentName is null then p.RealName else s.StudentName end as PersonName
		                    ,case when s.UserName is null then p.Username else s.Username end as Username
		                    ,c.ProductName
	                    from MS63_SchoolOrder_InMonths as a
	                    left join MS62_Person_Resources as r on a.ReleID=r.TID
	                    left join WX.dbo.Fenvobex_Student as s on r.PersonID=s.StudentID
	                    left join IAS.dbo.Fenvobex_ContactPerson as p on r.PersonID=p.ContactPersonId
	                    left join WX.dbo.Fenvobex_Product as c on r.ProductID=c.ProductID
	                    where a.IsDelete=0 and a.SchoolID='{0}' 
		                     {4}
                    ) as t where 1=1 {3}

                    select * from #temp where rn>{1} and rn<={2}
                    select count(1) from #temp
                    select sum(OrderAmount) as AllOrderAmount from #temp

                    drop table #temp 
                ", ((BasicUserInfo)CurrentUserInfo).SchoolID, start, end, Condition, InnerCondition);

            return SQLHelper.ExecuteDataset(Sql);
        }

        /// <summary>
        /// Returns three single-value tables for the current school: its balance, the sum of its
        /// School_Order_Dtl rows with RechargeType 1, and the sum of its School_Order_Special rows
        /// for ProductID. The balance adds Number*Amount over detail rows with RechargeType 1, 2, 7
        /// or 8, over type 3 rows only when positive, and over all special rows. Because it is
        /// grouped per client and then filtered, a school with no such rows gets an empty first
        /// table rather than 0. The other two sums use isnull and give 0.
        /// </summary>
        public DataSet GetSchoolSuplusMoney(string ProductID)
        {
            string Sql = string.Format(@"  
                select isnull(SuplusAmount,0) from (
					select ClientID,Convert(decimal(18,2),SUM(Number*Amount)) as SuplusAmount 
					from ( 
						select a.ClientID,b.Amount,b.Number 
						from WX.dbo.School_Order as a 
						inner join WX.dbo.School_Order_Dtl as b on a.OrderID=b.OrderID 
						where 1=1 and (RechargeType in (1,2,7,8) or (RechargeType=3 and Number*Amount>0)) 
						union all
						select c.ClientID,d.Amount,d.Number 
						from WX.dbo.School_Order as c
						inner join WX.dbo.School_Order_Special as d on c.OrderID=d.OrderID 
					) as t
					group by ClientID
				) as t where t.ClientID='{0}'

                select isnull(sum(Number*Amount),0) from WX.dbo.School_Order_Dtl where 
                RechargeType=1 and OrderID in (
                select OrderID from WX.dbo.School_Order where ClientID='{0}')
 
                select isnull(sum(Number*Amount),0) from WX.dbo.School_Order_Special 
                where ProductID='{1}' and OrderID in (
                select OrderID from WX.dbo.School_Order where ClientID='{0}')
                ", ((BasicUserInfo)CurrentUserInfo).SchoolID, EscapeSql(ProductID));

            return SQLHelper.ExecuteDataset(Sql);
        }

        /// <summary>
        /// Records a charge of Price against the school as one School_Order header and one
        /// School_Order_Dtl row. The header gets AccountBalance AllMoney and CurrentBalance
        /// AllMoney - Price, and the detail row gets Number 1 and Amount -Price; for AllMoney 100
        /// and Price 30 these are 100, 70 and -30. The inserts use positional select lists, so they
        /// depend on each table's column order.
        /// </summary>
        public void ActivateZiyou(decimal AllMoney,decimal Price,string ProductID, IDbTransaction pTran)
        {
            // All orders of a day share this yyyyMMdd prefix. The batch finds the highest OrderID
            // with that prefix and appends a four-digit sequence.
            string OrderPre = System.DateTime.Now.ToString("yyyyMMdd");
            StringBuilder sbSql = new StringBuilder();
            // With no order yet for the day, 10000+1 is 10001 and characters 2 to 5 give 0001.
            // When the highest ID ends in 0007, characters 9 to 12 are 0007, '1'+'0007' is 10007,
            // adding 1 gives 10008, and characters 2 to 5 give 0008.
            sbSql.AppendFormat(@"
                  declare @orderid varchar(50)=''
                  select @orderid=NewOrderID from (
	                  select case when t.MaxOrder is null then '{0}'+subString(Convert(varchar(10),(10000+1)),2,5)
			                 else '{0}'+subString(Convert(varchar(10),10000+Convert(int,'1'+subString(Convert(varchar(20),MaxOrder),9,4))-10000+1),2,5)
			                 end as NewOrderID
	                  from (
		                select max(OrderID) as MaxOrder from WX.dbo.School_Order where OrderID like '{0}%'
	                  ) as t
                  ) as t

                 insert into WX.dbo.School_Order
                 select @orderid as OrderID,null as OrderNo,'{1}' as ClientID,{2} as AccountBalance,{3} as CurrentBalance,'扣款' as OrderType
                    ,null as CollectionCompany,1 as OrderStatus,getdate() as OrderDate,getdate() as CreateDateTime 

                 insert into WX.dbo.School_Order_Dtl
                 select @orderid as OrderID,'{4}' as ProductID,1 as Number,{5}*-1,'账号会员',1
            ",OrderPre,((BasicUserInfo)CurrentUserInfo).SchoolID, AllMoney, AllMoney - Price, EscapeSql(ProductID), Price);
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString());
            }
        }

        /// <summary>
        /// Uses the same order ID and header as ActivateZiyou, but the charge line goes to
        /// School_Order_Special, whose positional list puts Amount (-Price) before Number 1. This
        /// is the table GetSchoolSuplusMoney reads per product.
        /// </summary>
        public void ActivateZhuanyong(decimal AllMoney, decimal Price, string ProductID, IDbTransaction pTran)
        {
            string OrderPre = System.DateTime.Now.ToString("yyyyMMdd");
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat(@"
                  declare @orderid varchar(50)=''
                  select @orderid=NewOrderID from (
	                  select case when t.MaxOrder is null then '{0}'+subString(Convert(varchar(10),(10000+1)),2,5)
			                 else '{0}'+subString(Convert(varchar(10),10000+Convert(int,'1'+subString(Convert(varchar(20),MaxOrder),9,4))-10000+1),2,5)
			                 end as NewOrderID
	                  from (
		                select max(OrderID) as MaxOrder from WX.dbo.School_Order where OrderID like '{0}%'
	                  ) as t
                  ) as t

                 insert into WX.dbo.School_Order
                 select @orderid as OrderID,null as OrderNo,'{1}' as ClientID,{2} as AccountBalance,{3} as CurrentBalance,'扣款' as OrderType
	                ,null as CollectionCompany,1 as OrderStatus,getdate() as OrderDate,getdate() as CreateDateTime  

                 insert into WX.dbo.School_Order_Special
                 select @orderid as OrderID,'{4}' as ProductID,{5}*-1,1 as Number,'账号会员'
            ", OrderPre, ((BasicUserInfo)CurrentUserInfo).SchoolID, AllMoney, AllMoney - Price, EscapeSql(ProductID), Price);
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sbSql.ToString());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sbSql.ToString());
            }
        }
    }
}
