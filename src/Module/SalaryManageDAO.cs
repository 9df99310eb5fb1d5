/*
 * Builds and runs T-SQL batches for a school's staff-pay screens: organization and group lookups,
 * staff lists, the salary sheet for one period, and salary and bonus reports. Each public method
 * formats one batch with StringBuilder.AppendFormat and hands it to the base SQLHelper, returning
 * the batch's result sets as a DataSet. The school ID comes from the current user. Quoted string
 * arguments pass through EscapeSqlLiteral first, while Condition and OrderBy are inserted as SQL
 * fragments. Paged queries number rows with ROW_NUMBER into #ready, then return the page followed
 * by the total count, and each batch drops its temporary tables before it ends.
 */
namespace DALMERO.DAL.Module
{
    using System;
    using System.Data;
    using System.Text;
    using DALMERO.DAL.Base;
    using DALMERO.Infrastructure.Utility.App;
    using DALMERO.Utility;

    /// <summary>
    /// Holds no state of its own. Each query reads the school ID by casting CurrentUserInfo to
    /// BasicUserInfo, and that cast throws InvalidCastException if the user object is of another
    /// type.
    /// </summary>
    public class SalaryManageDAO : BaseWSDAO
    {
        public SalaryManageDAO(WSUserInfo pUserInfo) : base(pUserInfo)
        {
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a T-SQL '...' literal: it's becomes
        /// it''s, which SQL Server reads back as it's. A null value is returned unchanged.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public DataSet GetChildOrgList()
        {
            // Returns one table of non-deleted level-3 organizations as OrganizationID and
            // OrganizationName, sorted by name.
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendFormat(@"  
               declare @SchoolID varchar(50)='{0}'
              
                select TID as OrganizationID,OrgName as OrganizationName
                 from SMS05_Organization where IsDelete=0 
	                  and Level=3
                 order by OrgName 
            ", ((BasicUserInfo) base.CurrentUserInfo).SchoolID);
            return base.SQLHelper.ExecuteDataset(strSQL.ToString());
        }

        /// <summary>
        /// Returns two tables: one page of active staff in the school, then the count of all
        /// matching staff. A row is kept when __rn is greater than start and at most end, so
        /// start=20 and end=40 return rows 21 through 40, ordered by PersonName.
        /// </summary>
        public DataSet GetEmployeeList(int start, int end, string Condition)
        {
            StringBuilder strSQL = new StringBuilder();
            // #temp holds one row per person per organization link, and the left joins keep staff
            // who have no link. The grouped select folds these rows to one per person: FOR XML
            // PATH('') joins ',' + name, and STUFF drops the first comma, so links A and B give
            // 'A,B'. Parent names are made distinct first, so two posts under one parent list it
            // once. Condition follows where 1=1, so it must be empty or begin with and.
            strSQL.AppendFormat(@"  
               declare @SchoolID varchar(50)='{0}' 
                
                select RealName as PersonName,Username
		            ,ms05.OrgName,ms051.OrgName as ParentOrgName
		            ,a.ContactPersonId as PersonID  
                into #temp
                from IAS.dbo.Fenvobex_ContactPerson as a
                left join TS05_02_Person_Org as ts05 on a.ContactPersonId=ts05.PersonID and ts05.IsDelete=0 
                left join MS05_Organization as ms05 on ts05.OrgID=ms05.TID and ms05.IsDelete=0
                left join MS05_Organization as ms051 on ms05.ParentID=ms051.TID and ms051.IsDelete=0
                where a.ClientId=@SchoolID	 
                and a.AccountStatus='on'
                 
	            select t.PersonID,t.Username,t.PersonName
	                ,( STUFF(( 
                        select ',' + OrgName 
                        from #temp WHERE PersonID = t.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as PositionName    
                     ,( STUFF(( 
                        select ',' + ParentOrgName 
                        from (
			                select distinct PersonID,ParentOrgName from #temp
                        ) as p WHERE p.PersonID = t.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as OrganizationName     
                    ,ROW_NUMBER() over (Order by PersonName) as __rn
                into #ready
                from #temp as t
                where 1=1 {3}
                group by t.PersonID,t.Username,t.PersonName
	 
	            select * from #ready where __rn>{1} and __rn<={2}
	            select COUNT(1) from #ready
                	 
	            drop table #temp 
	            drop table #ready 
            ", ((BasicUserInfo) base.CurrentUserInfo).SchoolID, start, end, Condition);
            return base.SQLHelper.ExecuteDataset(strSQL.ToString());
        }

        /// <summary>
        /// Returns two tables for an edit form: the group header with the manager's name and the
        /// type's name, then the group's non-deleted members. GroupType is upper-cased, which
        /// matches the upper-cased IDs from GetOrganizationList.
        /// </summary>
        public DataSet GetGroupDetailForUpdate(string GroupID)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendFormat(@"  
            declare @GroupID varchar(50)='{0}' 
 
            select ms42.TID,ms42.GroupName,ms42.ManagePersonID,upper(ms42.GroupType) as GroupType,ms42.Remark
				,p.RealName as ManagePersonName,o.OrgName as GroupTypeName
			from MS42_DepartmentGroup as ms42
			left join IAS.dbo.Fenvobex_ContactPerson as p on ms42.ManagePersonID=p.ContactPersonId
			left join SMS05_Organization as o on ms42.GroupType=o.TID  
			where ms42.TID=@GroupID
		          
			select PersonID,p.RealName as PersonName 
			from TS42_01_GroupMember as ts42 
			left join IAS.dbo.Fenvobex_ContactPerson as p on ts42.PersonID=p.ContactPersonId
			where ts42.GroupID=@GroupID and ts42.IsDelete=0
            ", EscapeSqlLiteral(GroupID));
            return base.SQLHelper.ExecuteDataset(strSQL.ToString());
        }

        /// <summary>
        /// Returns only the member table that GetGroupDetailForUpdate also returns: PersonID and
        /// name for each non-deleted member of the group.
        /// </summary>
        public DataSet GetGroupDetailInfo(string GroupID)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendFormat(@"  
            declare @GroupID varchar(50)='{0}' 
 
            select PersonID,p.RealName as PersonName from TS42_01_GroupMember as ts42 
				 left join IAS.dbo.Fenvobex_ContactPerson as p on ts42.PersonID=p.ContactPersonId
				where ts42.GroupID=@GroupID
					and ts42.IsDelete=0
            ", EscapeSqlLiteral(GroupID));
            return base.SQLHelper.ExecuteDataset(strSQL.ToString());
        }

        /// <summary>
        /// Lists the school's non-deleted groups with manager name, type name and member count.
        /// Members are left-joined and count() skips nulls, so a group with no members shows
        /// PersonNum 0 rather than dropping out. The group by names every column that is not
        /// aggregated, which keeps one row per group. The organization TID is converted to
        /// varchar(50) so it can be compared with GroupType as text.
        /// </summary>
        public DataSet GetGroupListInfo()
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendFormat(@"  
            declare @SchoolID varchar(50)='{0}' 
 
            select ms42.TID,ms42.GroupName,upper(ms42.GroupType) GroupType,ms42.Remark
				,s.OrgName as GroupTypeName
		        ,p.RealName as ManagePersonName
		        ,count(u.PersonID) as PersonNum
	        from MS42_DepartmentGroup as ms42
	        left join IAS.dbo.Fenvobex_ContactPerson as p on ms42.ManagePersonID=p.ContactPersonId
	        left join  TS42_01_GroupMember as u on ms42.TID=u.GroupID and u.IsDelete=0 and u.SchoolID=@SchoolID
	        left join SMS05_Organization as s on ms42.GroupType=Convert(varchar(50),s.TID) 
	        where ms42.SchoolID=@SchoolID and ms42.IsDelete=0 
	        group by ms42.TID,ms42.GroupName,ms42.GroupType,ms42.Remark
		        ,p.RealName ,s.OrgName
            ", ((BasicUserInfo) base.CurrentUserInfo).SchoolID);
            return base.SQLHelper.ExecuteDataset(strSQL.ToString());
        }

        /// <summary>
        /// Returns non-deleted level-2 organizations in the order of their sort column. The IDs are
        /// upper-cased so they line up with the GroupType values returned by the group queries.
        /// </summary>
        public DataSet GetOrganizationList()
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendFormat(@"  
               declare @SchoolID varchar(50)='{0}'
              
                select upper(TID) as OrganizationID,OrgName as OrganizationName
                 from SMS05_Organization where IsDelete=0 
	                  and Level=2
                 order by sort  
            ", ((BasicUserInfo) base.CurrentUserInfo).SchoolID);
            return base.SQLHelper.ExecuteDataset(strSQL.ToString());
        }

        /// <summary>
        /// Returns active staff in the school as PersonID, PersonName and Username. Condition is
        /// placed right after the account-status test, so it must be empty or begin with and.
        /// </summary>
        public DataSet GetPersonNotInGroup(string GroupType, string Condition)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'  

                select * 
                into #person
                from (
	                select ms42.ManagePersonID as PersonID from MS42_DepartmentGroup as ms42 
	                where ms42.IsDelete=0 and ms42.SchoolID=@SchoolID and ms42.GroupType='{1}' 
	                union all
	                select ts42.PersonID 
	                from MS42_DepartmentGroup as ms42
	                left join TS42_01_GroupMember as ts42 on ms42.TID=ts42.GroupID and ts42.IsDelete=0 and ts42.SchoolID=@SchoolID
	                where ms42.IsDelete=0 and ms42.SchoolID=@SchoolID and ms42.GroupType='{1}' 
                ) as t

                select p.ContactPersonId as PersonID,p.RealName as PersonName,p.Username 
                from IAS.dbo.Fenvobex_ContactPerson as p
                where --p.ContactPersonId not in (select PersonID from #person) and
                 p.ClientId=@SchoolID and p.AccountStatus='on'
                {2}                

                drop table #person 
            ", ((BasicUserInfo) base.CurrentUserInfo).SchoolID, EscapeSqlLiteral(GroupType), Condition);
            return base.SQLHelper.ExecuteDataset(strSQL.ToString());
        }

        /// <summary>
        /// Builds the salary sheet for the period LabelDate and returns three tables: the requested
        /// page, the total row count, and one row of column sums over all matching rows. Staff with
        /// no saved MS41 record for LabelDate get a draft row (#nopay), and staff with a saved
        /// record get its stored figures (#pay). Condition is applied to both sets. OrderBy comes
        /// before PersonName in ROW_NUMBER, so it must be a valid order expression, and ties fall
        /// back to the name.
        /// </summary>
        public DataSet GetSalaryListByLabelDate(string LabelDate, int start, int end, string BeginDate, string EndDate, string LastLabelDate, string Condition, string OrderBy)
        {
            // A draft row carries base pay forward from #salary, which is that person's Salary in
            // the LastLabelDate record, with null read as 0. That value becomes both Salary and
            // TotalSalary. Commissions, bonus, deductions and IsPay are 0, and TID, PayDate and
            // PayPersonName are ''. SaleAmount sums the person's non-deleted 'sale' achievements
            // with InDate from BeginDate inclusive to EndDate exclusive. NamingAmount and
            // NamingNum come from #Naming, which sums ClassPrice and counts the teacher's
            // OperationType 1 roll calls in that same range.
            StringBuilder strSQL = new StringBuilder();
            // MsgContent joins a person's #msg lines with ';'. A sale line gives the order type,
            // order count and sale money for each order type. A rate line divides #continue by
            // #student and multiplies by 100. #continue counts orders of the two listed types by
            // recommending teacher. #student counts StudyType 1 students in that teacher's classes
            // whose dates overlap the period. For example, 3 orders over 12 students give 25.00. A
            // teacher with no counted students gets 0, and lines whose rate is 0 are dropped.
            strSQL.AppendFormat(@"  
               declare @SchoolID varchar(50)='{0}'
               declare @LabelDate varchar(50)='{1}'
               declare @BeginDate varchar(50)='{2}'
               declare @EndDate varchar(50)='{3}'
               declare @LastLabelDate varchar(50)='{4}'
               
               select ms41.PersonID,isnull(ms41.Salary,0) as Salary
               into #salary
               from MS41_EmployeeSalary as ms41
               where ms41.LabelDate=@LastLabelDate and ms41.SchoolID=@SchoolID
 
				select ts05.OrgID,ms05.ParentID,ts05.PersonID,ms05.OrgName,ms051.OrgName as ParentOrgName
				into #org
				from WSchool.dbo.TS05_02_Person_Org as ts05
				left join WSchool.dbo.SMS05_Organization as ms05 on ts05.OrgID=ms05.TID and ms05.IsDelete=0
				left join WSchool.dbo.SMS05_Organization as ms051 on ms05.ParentID=ms051.TID and ms051.IsDelete=0
				where  ts05.IsDelete=0 and ts05.SchoolID=@SchoolID
				order by ts05.PersonID
				
				SELECT c.PersonID 
                    ,( STUFF(( 
		                select ',' + OrgName 
		                from #org WHERE PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as OrgName   
                        ,( STUFF(( 
		                select ',' + OrgID 
		                from #org WHERE PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as OrgID     
                     ,( STUFF(( 
		                select ',' + ParentOrgName 
		                from (
							select distinct PersonID,ParentOrgName from #org
		                ) as t WHERE t.PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as ParentOrgName   
                into #orgName
                FROM #org as c
                GROUP BY  c.PersonID  
 
                select RecommendTeacherID,OrderType,COUNT(1) as ContinueNum 
				into #continue
				from (
					select s.RecommendTeacherID,s.OrderType,s.StudentID,s.OrderID,d.ClassID 
					from WX.dbo.Student_Order as s 
					left join WX.dbo.Student_Order_Dtl as d on s.OrderID=d.OrderID
					where s.RecommendTeacherID is not null and s.RecommendTeacherID<>'-1'
						and s.OrderDate>=@BeginDate and s.OrderDate<@EndDate and s.SchoolID=@SchoolID 
					    and s.OrderType in ('续班','升班')
				) as t group by RecommendTeacherID,OrderType
				 
				select c.TeacherID,count(s.StudentID) as StudentNum 
				into #student
				from (
					select t.ClassID,t.TeacherID 
					from WX.dbo.School_Class_Teacher as t
					inner join WX.dbo.School_Class_Profile as p on t.ClassID=p.Class_ID
					where t.IsDelete=0 and t.IsReplenish=0 and t.TeacherID in (select RecommendTeacherID from #continue)
						and p.EndDate>=@BeginDate and p.BeginDate<=@EndDate and p.IsDelete=0
				) as c
				left join WX.dbo.School_Class_Student as s on c.ClassID=s.Class_ID and s.IsDelete=0 and s.StudyType=1
				group by c.TeacherID
				 
				select * 
				into #msg
				from (
					select PersonID,OrderType+','+CONVERT(varchar(20),OrderNum)+'单,'+CONVERT(varchar(20),SaleMoney) as Msg 
					from (
						select PersonID,o.OrderType,COUNT(o.OrderID) as OrderNum,sum(ms40.InMoney) as SaleMoney
						from MS40_EmployeeAchievement as ms40
						left join WX.dbo.Student_Order as o on ms40.ModuleID=o.OrderID
						where ms40.SchoolID=@SchoolID	 
						and ms40.InDate>=@BeginDate and ms40.InDate<@EndDate
						and ms40.IsDelete=0 and ms40.InType='sale' and ms40.InMoney<>0
						group by PersonID,o.OrderType
					) as t
					union all
					select RecommendTeacherID as PersonID,OrderType+'率:'+ CONVERT(varchar(20),Rate)+'%' as Msg
					from (
						select c.* 
							,CONVERT(decimal(18,2),case when isnull(s.StudentNum,0)=0 then 0 else 
								CONVERT(decimal(18,2),c.ContinueNum)/s.StudentNum*100 end) as Rate 
						from #continue as c
						left join #student as s on c.RecommendTeacherID=s.TeacherID
					) as t where t.Rate<>0
				) as t

                 select TeacherID, sum(ClassPrice) as NamingMoney,COUNT(1) as NamingNum  
		         into #Naming
		         from (   
					 select TeacherID,s.ClassPrice 
					 from WX.dbo.School_Quick_Rollcall as a 
					 left join WX.dbo.School_Class_Student as s on a.StudentId=s.StudentID and a.ClassId=s.Class_ID
					 where a.CreateDate>=@BeginDate and a.CreateDate<@EndDate
					 and a.SchoolID=@SchoolID  and a.IsDelete=0 and s.IsDelete=0
					 and a.OperationType=1
		        ) as t group by TeacherID  
					  
				SELECT PersonID 
                    ,( STUFF(( 
		                select ';' + Msg 
		                from #msg WHERE PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as MsgContent
                into #nmsg     
                FROM #msg as c
                GROUP BY PersonID 
                
               select RealName as PersonName,Username,o.ParentOrgName as OrganizationName
		             ,o.OrgName as PositionName,Convert(decimal(18,2),isnull(y.Salary,0)) as Salary
		            ,Convert(decimal(18,2),ISNULL(s.SumMoney,0)) as SaleAmount,0 as SaleCommission
		            ,Convert(decimal(18,2),ISNULL(t.NamingMoney,0)) as NamingAmount,0 as NamingCommission
		            ,ISNULL(t.NamingNum,0) as NamingNum
		            ,0 as BonusMoney
		            ,0 as OtherAddMoney,0 as OtherMinusMoney,0 as LeaveMoney
		            ,Convert(decimal(18,2),isnull(y.Salary,0)) as TotalSalary,0 as IsPay,'' as Remark
                    ,'' as TID,a.ContactPersonId as PersonID
                    ,'' as PayDate,'' as PayPersonName
	            into #nopay
	            from IAS.dbo.Fenvobex_ContactPerson as a
	            left join #orgName as o on a.ContactPersonId=o.PersonID  
	            left join #salary as y on a.ContactPersonId=y.PersonID
	            left join (
		            select PersonID,SUM(InMoney) as SumMoney from MS40_EmployeeAchievement 
		            where SchoolID=@SchoolID	 
		            and InDate>=@BeginDate and InDate<@EndDate
		            and IsDelete=0 and InType='sale'
		            group by PersonID
	            ) as s on a.ContactPersonId=s.PersonID
	            left join #Naming as t on a.ContactPersonId=t.TeacherID
	            where a.ClientId=@SchoolID	 
	            and a.AccountStatus='on'
	            and a.ContactPersonId not in (select PersonID from MS41_EmployeeSalary where LabelDate=@LabelDate)
                {7}
	 
	            select a.RealName as PersonName,a.Username,o.ParentOrgName as OrganizationName,o.OrgName as PositionName 
		            ,Convert(decimal(18,2),ms41.Salary) as Salary,Convert(decimal(18,2),ms41.SaleAchievement) as SaleAmount 
					,Convert(decimal(18,2),ms41.SaleCommission) as SaleCommission
		            ,Convert(decimal(18,2),ms41.NamingAchievement) as NamingAmount,Convert(decimal(18,2),ms41.NamingCommission) as NamingCommission
                    ,ISNULL(t.NamingNum,0) as NamingNum		            
                    ,Convert(decimal(18,2),ms41.BonusMoney) as BonusMoney
		            ,Convert(decimal(18,2),ms41.OtherAddMoney) as OtherAddMoney,Convert(decimal(18,2),ms41.OtherMinusMoney) as OtherMinusMoney
		            ,Convert(decimal(18,2),ms41.LeaveMoney) as LeaveMoney
		            ,Convert(decimal(18,2),ms41.TotalSalary) as TotalSalary,ms41.IsPay,ms41.Remark
                    --考虑到null的情况，将guid类型转换成varchar
                    ,Convert(varchar(50),ms41.TID) as TID
                    ,ms41.PersonID
                    ,Convert(varchar(16),ms41.PayDate,120) as PayDate,pa.Realname as PayPersonName
	            into #pay
	            from MS41_EmployeeSalary as ms41
	            left join IAS.dbo.Fenvobex_ContactPerson as a on a.ContactPersonId=ms41.PersonID
                left join IAS.dbo.Fenvobex_ContactPerson as pa on pa.ContactPersonId=ms41.PayPersonID
	            left join #orgName as o on a.ContactPersonId=o.PersonID  
                left join #Naming as t on ms41.PersonID=t.TeacherID
	            where ms41.SchoolID=@SchoolID and ms41.IsDelete=0 and ms41.LabelDate=@LabelDate
                {7}
	
	             select t.*
					,ns.MsgContent
		            ,ROW_NUMBER() over (Order by {8}, PersonName) as __rn
	            into #ready
	            from (
		            select * from #nopay
		            union all
		            select * from #pay
	            ) as t
	            left join #nmsg as ns on t.PersonID=ns.PersonID
	 
	            select * from #ready where __rn>{5} and __rn<={6}
	            select COUNT(1) from #ready
                	
                select isnull(sum(Salary),0) as Salary,isnull(sum(SaleAmount),0) as SaleAmount,isnull(sum(SaleCommission),0) as SaleCommission
                       ,isnull(sum(NamingAmount),0) as NamingAmount,isnull(sum(NamingCommission),0) as NamingCommission,isnull(sum(BonusMoney),0) as BonusMoney
                       ,isnull(sum(OtherAddMoney),0) as OtherAddMoney,isnull(sum(OtherMinusMoney),0) as OtherMinusMoney,isnull(sum(LeaveMoney),0) as LeaveMoney
                       ,isnull(sum(TotalSalary),0) as TotalSalary
                from #ready

	           drop table #nopay
	            drop table #pay
	            drop table #ready
	            drop table #salary
	            drop table #msg
	            drop table #nmsg
                drop table #Naming
                drop table #org 
		        drop table #orgName 
		        drop table #continue
		        drop table #student
            ", new object[] { ((BasicUserInfo) base.CurrentUserInfo).SchoolID, EscapeSqlLiteral(LabelDate), EscapeSqlLiteral(BeginDate), EscapeSqlLiteral(EndDate), EscapeSqlLiteral(LastLabelDate), start, end, Condition, OrderBy });
            // #nopay and #pay must list the same columns in the same order, because union all
            // pairs columns by position. In #pay, TID is converted to varchar(50) so it lines up
            // with the '' placeholder used in #nopay. PayDate uses style 120 cut to 16 characters,
            // which gives yyyy-mm-dd hh:mi.
            return base.SQLHelper.ExecuteDataset(strSQL.ToString());
        }

        /// <summary>
        /// Returns three tables for one period: a page of saved, non-deleted MS41 records for
        /// active staff, the total count, and a third table of at most five rows from the same
        /// filtered set. Null base salary, leave money and other add or minus amounts are reported
        /// as 0.
        /// </summary>
        public DataSet GetSalaryReportList(string LabelDate, int start, int end, string Condition, string OrderBy)
        {
            StringBuilder strSQL = new StringBuilder();
            // Organization names come from SMS07_PersonOrg and are folded to one row per person
            // with the STUFF and FOR XML PATH pattern used elsewhere. OrderBy follows
            // t.TotalSalary inside ROW_NUMBER, so it sets the direction: with desc, the highest
            // total gets __rn 1. Condition follows where 1=1, so it must be empty or begin with
            // and.
            strSQL.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'
                declare @LabelDate varchar(50)='{1}'  
               
                select ts05.OrgID,ms05.ParentID,ts05.PersonID,ms05.OrgName,ms051.OrgName as ParentOrgName
				into #org
				from WSchool.dbo.SMS07_PersonOrg as ts05
				left join WSchool.dbo.SMS05_Organization as ms05 on ts05.OrgID=ms05.TID and ms05.IsDelete=0
				left join WSchool.dbo.SMS05_Organization as ms051 on ms05.ParentID=ms051.TID and ms051.IsDelete=0
				where  ts05.IsDelete=0 and ts05.SchoolID=@SchoolID
				order by ts05.PersonID
				
				SELECT c.PersonID 
                    ,( STUFF(( 
		                select ',' + OrgName 
		                from #org WHERE PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as OrgName   
                        ,( STUFF(( 
		                select ',' + OrgID 
		                from #org WHERE PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as OrgID     
                     ,( STUFF(( 
		                select ',' + ParentOrgName 
		                from (
							select distinct PersonID,ParentOrgName from #org
		                ) as t WHERE t.PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as ParentOrgName  
                into #orgName
                FROM #org as c
                GROUP BY  c.PersonID 
               
                select ms41.TID,ms41.PersonID,p.RealName as PersonName,o.ParentOrgName as OrganizationName,o.OrgName as PositionName
	                ,Convert(decimal(18,2),isnull(ms41.Salary,0)) as Salary,Convert(decimal(18,2),ms41.SaleCommission) as SaleCommission
                    ,Convert(decimal(18,2),ms41.NamingCommission) as NamingCommission
	                ,Convert(decimal(18,2),ms41.BonusMoney) as BonusMoney,Convert(decimal(18,2),isnull(ms41.LeaveMoney,0)) as LeaveMoney
                    ,Convert(decimal(18,2),isnull(ms41.OtherAddMoney,0)) as OtherAddMoney 
	                ,Convert(decimal(18,2),isnull(ms41.OtherMinusMoney,0)) as OtherMinusMoney
                    ,Convert(decimal(18,2),ms41.TotalSalary) as TotalSalary 
	                ,o.OrgID as OrganizationID
                into #temp
                from MS41_EmployeeSalary as ms41
                left join IAS.dbo.Fenvobex_ContactPerson as p on ms41.PersonID=p.ContactPersonId
                left join #orgName as o on p.ContactPersonId=o.PersonID
                where ms41.LabelDate=@LabelDate and ms41.SchoolID=@SchoolID
                and ms41.IsDelete=0 and p.AccountStatus='on'

                select *,ROW_NUMBER() over (Order by t.TotalSalary {5}) as __rn
                into #ready
                from #temp as t
                where 1=1  {4}

                select * from #ready where __rn>{2} and __rn<={3}
                select COUNT(1) from #ready
                select top 5 * from #ready
 
                drop table #ready
                drop table #temp
                drop table #org 
		        drop table #orgName 
            ", ((BasicUserInfo) base.CurrentUserInfo).SchoolID, EscapeSqlLiteral(LabelDate), start, end, Condition, OrderBy);
            return base.SQLHelper.ExecuteDataset(strSQL.ToString());
        }

        /// <summary>
        /// Has the same shape, paging and third table as GetSalaryReportList, but each row carries
        /// achievement and commission figures instead of base pay. TotalSalary is not read from the
        /// record. It is computed as NamingCommission + SaleCommission + BonusMoney +
        /// OtherAddMoney, with a null OtherAddMoney read as 0, so 100 + 250 + 50 + 0 gives 400.00.
        /// Ranking by OrderBy uses this computed total.
        /// </summary>
        public DataSet GetBounsReportList(string LabelDate, int start, int end, string Condition, string OrderBy)
        {
            StringBuilder strSQL = new StringBuilder();
            strSQL.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'
                declare @LabelDate varchar(50)='{1}'  

                select ts05.OrgID,ms05.ParentID,ts05.PersonID,ms05.OrgName,ms051.OrgName as ParentOrgName
				into #org
				from WSchool.dbo.SMS07_PersonOrg as ts05
				left join WSchool.dbo.SMS05_Organization as ms05 on ts05.OrgID=ms05.TID and ms05.IsDelete=0
				left join WSchool.dbo.SMS05_Organization as ms051 on ms05.ParentID=ms051.TID and ms051.IsDelete=0
				where  ts05.IsDelete=0 and ts05.SchoolID=@SchoolID
				order by ts05.PersonID
				
				SELECT c.PersonID 
                    ,( STUFF(( 
		                select ',' + OrgName 
		                from #org WHERE PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as OrgName   
                        ,( STUFF(( 
		                select ',' + OrgID 
		                from #org WHERE PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as OrgID     
                     ,( STUFF(( 
		                select ',' + ParentOrgName 
		                from (
							select distinct PersonID,ParentOrgName from #org
		                ) as t WHERE t.PersonID = c.PersonID
                        FOR XML PATH('')), 1, 1, '') )  as ParentOrgName  
                into #orgName
                FROM #org as c
                GROUP BY  c.PersonID                

               select ms41.TID,ms41.PersonID,p.RealName as PersonName,o.ParentOrgName as OrganizationName,o.OrgName as PositionName
	                ,Convert(decimal(18,2),isnull(ms41.SaleAchievement,0)) as SaleAchievement
                    ,Convert(decimal(18,2),ms41.SaleCommission) as SaleCommission
	                ,Convert(decimal(18,2),ms41.NamingAchievement) as NamingAchievement,Convert(decimal(18,2),ms41.NamingCommission) as NamingCommission
	                ,Convert(decimal(18,2),ms41.BonusMoney) as BonusMoney
                    ,Convert(decimal(18,2),isnull(ms41.OtherAddMoney,0)) as OtherAddMoney
                    ,Convert(decimal(18,2),ms41.NamingCommission+ms41.SaleCommission+ms41.BonusMoney+isnull(ms41.OtherAddMoney,0)) as TotalSalary
	                ,o.OrgID as OrganizationID
                into #temp
                from MS41_EmployeeSalary as ms41
                left join IAS.dbo.Fenvobex_ContactPerson as p on ms41.PersonID=p.ContactPersonId
                left join #orgName as o on p.ContactPersonId=o.PersonID
                where ms41.LabelDate=@LabelDate and ms41.SchoolID=@SchoolID
                and ms41.IsDelete=0 and p.AccountStatus='on'

                select *,ROW_NUMBER() over (Order by t.TotalSalary {5}) as __rn
                into #ready
                from #temp as t
                where 1=1  {4}

                select * from #ready where __rn>{2} and __rn<={3}
                select COUNT(1) from #ready
                select top 5 * from #ready
 
                drop table #ready
                drop table #temp
                drop table #org 
		        drop table #orgName 
            ", ((BasicUserInfo) base.CurrentUserInfo).SchoolID, EscapeSqlLiteral(LabelDate), start, end, Condition, OrderBy);
            return base.SQLHelper.ExecuteDataset(strSQL.ToString());
        }
    }
}
