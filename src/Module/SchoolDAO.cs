/*
 * Builds T-SQL batches as text and runs them through the inherited SQLHelper. The batches cover
 * school and client lists, service logs, stage data, finance and product summaries, staff lists
 * and school setup. Each read method returns a DataSet whose tables come in the same order as the
 * SELECT statements that return rows in its batch. Paged queries number rows with ROW_NUMBER into
 * a temp table, return the rows whose number is above start and at most end, then return the total
 * count (and sometimes column totals), and drop the temp tables. String IDs and dates pass through
 * EscapeSql. The Condition and OrderBy fragments are inserted as given, so callers supply SQL that
 * fits after a WHERE clause (starting with "and") and inside an ORDER BY list.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using DALMERO.DAL.Base;
using DALMERO.Utility;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL.Module
{
    /// <summary>
    /// Data access for school and client records; it relies on SQLHelper and CurrentUserInfo from
    /// BaseWSDAO, and several methods cast CurrentUserInfo to BasicUserInfo to read SchoolID or
    /// PersonID.
    /// </summary>
    public class SchoolDAO : BaseWSDAO
    {
        /// <summary>
        /// Hands the user info straight to BaseWSDAO; nothing else is set up here.
        /// </summary>
        public SchoolDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }

        /// <summary>
        /// Paged client list from Fenvobex_Client, skipping clients whose status is 'invalid'.
        /// Placeholders: {0} start, {1} end, {2} Condition appended to the WHERE, {3} OrderBy
        /// inside ROW_NUMBER. OrderBy must not be empty, or "over (order by )" is not valid SQL.
        /// With start 20 and end 40, rows 21 through 40 come back. AccountBalance sums
        /// Number*Amount over order lines of RechargeType 1 or 2, plus type 3 lines whose product
        /// is positive; clients with no such lines get 0 through isnull.
        /// </summary>
        public DataSet GetSchoolList(int start, int end,string Condition, string OrderBy)
        {
            StringBuilder sql = new StringBuilder();
            // Because AppendFormat parses the text, any literal brace added to this SQL must be
            // doubled. BussinessManName splits the comma list of employee IDs, joins the matching
            // RealNames with commas via FOR XML PATH, and STUFF drops the leading comma.
            sql.AppendFormat(@"  
                    --CreateTime desc
                 select * 
                      ,ROW_NUMBER() over (order by {3}) as __rn
                 into #temp
                 from (
                     SELECT  A.ClientId,A.UserName,A.Password ,ClientName,ClientType
                         ,case ClientType when 'vip' then '专案客户' when 'league' then '加盟客户' else '项目客户' end as ClientTypeName 
                         ,STUFF(
                            (select ','+b.RealName from WX.dbo.Split(BussinessMan,',') a
                            inner join IAS.dbo.Fenvobex_Employee b ON b.EmployeeId=a.items
                            for xml path('')),1,1,''
                          )  as BussinessManName,A.BussinessMan,A.CreateTime
                         ,Convert(varchar(16),t.LastUpdateDateTime,120) as LastUpdateDateTime
                         ,(select top 1 RealName from IAS.dbo.Fenvobex_ContactPerson where Username=A.Username) as SchoolPersonName 
                         ,A.Stage 
                         ,isnull(ss.SuplusAmount,0) as AccountBalance
                    FROM IAS.dbo.Fenvobex_Client A  
                    left join (
                        select s.SchoolID,MAX(s.LastUpdateDateTime) as LastUpdateDateTime from MS38_SchoolServerLog as s
                        where s.IsDelete=0 
                        group by s.SchoolID
                    ) as t on A.ClientId=t.SchoolID
                    left join ( 
						select ClientID,SUM(Number*Amount) as SuplusAmount
						from ( 
							select a.ClientID,d.Amount,d.Number,d.RechargeType 
							from WX.dbo.School_Order as a 
							left join WX.dbo.School_Order_Dtl as d on a.OrderID=d.OrderID 
							where 1=1 and (RechargeType in (1,2) or (RechargeType=3 and Number*Amount>0))  
						) as t
						group by ClientID
                    ) as ss on A.ClientId=ss.ClientID
                    WHERE A.ClientStatus<>'invalid'  {2}
                ) as t

                    select * from #temp where __rn>{0} and __rn<={1}
    
                    select COUNT(1) from #temp
    
                    drop table #temp 
            ", start, end, Condition, OrderBy);

            // The DataSet holds two tables: the requested page, then a single-cell total row count
            // of every client that passed the filter.
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        public DataSet GetServerLog(string ClientID,string Condition,int start, int end)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                 
                SELECT  A.ClientId,A.UserName,p.RealName as PersonName,A.ClientName,A.ClientType
	                 ,case ClientType when 'vip' then '专案客户' when 'league' then '加盟客户' else '项目客户' end as ClientTypeName 
                     ,STUFF(
                        (select ','+b.RealName from WX.dbo.Split(BussinessMan,',') a
                        inner join IAS.dbo.Fenvobex_Employee b ON b.EmployeeId=a.items
                        for xml path('')),1,1,''
                      )  as BussinessMan
	                 ,Convert(varchar(16),t.LastUpdateDateTime,120) as LastUpdateDateTime
                FROM IAS.dbo.Fenvobex_Client A 
                left join IAS.dbo.Fenvobex_ContactPerson as p on A.UserName=p.Username
                left join (
	                select s.SchoolID,MAX(s.LastUpdateDateTime) as LastUpdateDateTime from MS38_SchoolServerLog as s
	                where s.IsDelete=0 
	                group by s.SchoolID
                ) as t on A.ClientId=t.SchoolID
                WHERE A.ClientId=@SchoolID

                select a.TID,a.Title from MS38_SchoolServerLog as a
                where a.IsDelete=0 and a.IsImportant=1 and a.SchoolID=@SchoolID

                select a.TID,a.Title,a.Content,a.IsImportant,a.Link
	                ,Convert(varchar(16),a.LastUpdateDateTime,120) as LastUpdateDateTime
	                ,Convert(varchar(10),a.LastUpdateDateTime,120) as TitleDate
	                ,a.LastUpdatePersonID as PersonID,p.RealName as PersonName
                    ,ROW_NUMBER() over (Order by a.LastUpdateDateTime desc) as __rn
	            into #ready
                from MS38_SchoolServerLog as a
                left join  IAS.dbo.Fenvobex_Employee as p on a.LastUpdatePersonID=p.EmployeeId
                where a.IsDelete=0 and a.SchoolID=@SchoolID {1}

                select * into #all from #ready where __rn>{2} and __rn<={3}
                select * from #all
                
               select a.TID,a.LogID,a.ImgUrl from TS38_01_SchoolServerLog_Img as a
                where a.IsDelete=0  and a.LogID in (select Convert(varchar(50),TID) from #all)
 
                select a.TID,a.LogID,a.FilesUrl from TS38_02_SchoolServerLog_Files as a
                where a.IsDelete=0  and a.LogID in (select Convert(varchar(50),TID) from #all)

                select count(1) from #ready

               select distinct PersonID,e.RealName as PersonName  from (
					select t.items as PersonID
					from WX.dbo.Split((select BussinessMan from IAS.dbo.Fenvobex_Client where ClientId=@SchoolID  ),',') as t
					
					union all
					select a.CreatePersonID from WSchool.dbo.MS38_SchoolServerLog as a where a.SchoolID=@SchoolID
				) as t
                left join IAS.dbo.Fenvobex_Employee as e on t.PersonID=e.EmployeeId	
                
                drop table #all
                drop table #ready
            ", EscapeSql(ClientID),Condition,start, end);
            // Seven tables in order: client header, titles of important logs, the log page, images
            // for that page, files for that page, total log count, and the distinct people tied to
            // the school. That last table takes the employee IDs split from BussinessMan plus the
            // CreatePersonID of every log row; IDs with no Employee row keep a null name.
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Two tables for one school. The first lists the school's non-deleted stages ordered by
        /// sort, with IsIn set to 1 on the stage whose name equals the client's current Stage and 0
        /// elsewhere. The second holds the client's current Stage and, as code, the sort of the
        /// matching stage row, or 0 when no stage row has that name.
        /// </summary>
        public DataSet GetSchoolStageInfo(string ClientID)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
              declare @SchoolID varchar(50)='{0}'
              select * from (
				  select ms37.TID,ms37.Stage,Convert(varchar(10),ms37.BeginDate,120) as BeginDate 
					  ,Convert(varchar(10),ms37.EndDate,120) as EndDate 
					  ,ms37.sort
					  ,(case when ms37.Stage=t.Stage then 1 else 0 end) as IsIn
				  from MS37_SchoolStage as ms37
				  left join (
					select a.ClientId,a.Stage from IAS.dbo.Fenvobex_Client as a where a.ClientId=@SchoolID
				  ) as t on ms37.SchoolID=t.ClientId
				  where IsDelete=0 and SchoolID=@SchoolID
              ) as c 
              order by sort

              select a.ClientId,a.Stage,isnull(s.sort,0) as code from IAS.dbo.Fenvobex_Client as a 
              left join MS37_SchoolStage as s on a.Stage=s.Stage and a.ClientId=s.SchoolID
              where a.ClientId=@SchoolID
            ", EscapeSql(ClientID));
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Three tables for one log: the log row with the name of the last person who updated it,
        /// then its non-deleted images, then its non-deleted files. Each filter is applied to its
        /// own table, so attachments can still come back when the log row itself is deleted and the
        /// first table is empty.
        /// </summary>
        public DataSet GetServerLogDetail(string LogID)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
                declare @LogID varchar(50)='{0}'
                
                select a.TID,a.Title,a.Content,a.Link,a.IsImportant,a.Stage  
	                ,p.RealName as PersonName
                from MS38_SchoolServerLog as a
                left join IAS.dbo.Fenvobex_Employee as p on a.LastUpdatePersonID=p.EmployeeId
                where a.IsDelete=0 and a.TID=@LogID
                order by a.LastUpdateDateTime desc
 
                select a.TID,a.LogID,a.ImgUrl from TS38_01_SchoolServerLog_Img as a
                where a.IsDelete=0 and a.LogID=@LogID
 
                select a.TID,a.LogID,a.FilesUrl from TS38_02_SchoolServerLog_Files as a
                where a.IsDelete=0 and a.LogID=@LogID
            ", EscapeSql(LogID));

            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Position and position name of the logged-in employee. PersonID is read from
        /// CurrentUserInfo cast to BasicUserInfo, and that cast throws InvalidCastException for any
        /// other user-info type.
        /// </summary>
        public DataSet GetSysLoginPersonOrg()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
                select a.EmployeeId,a.Position,b.PositionName 
                from IAS.dbo.Fenvobex_Employee as a
                left join IAS.dbo.Fenvobex_EmpPosition as b on a.Position=b.EmpPositionId 
                where a.EmployeeId='{0}'

            ", ((BasicUserInfo)CurrentUserInfo).PersonID);
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Runs the caller's SQL text as a non-query with no transaction; the text is executed
        /// exactly as passed.
        /// </summary>
        public void SaveUrl(string sql)
        {
            this.SQLHelper.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Runs the caller's SQL text and returns every result set it produces.
        /// </summary>
        public DataSet GetDataSet(string sql)
        {
            return this.SQLHelper.ExecuteDataset(sql);
        }

        /// <summary>
        /// Unpaged list of non-invalid clients of type 'league' that have a non-empty InsertName;
        /// both the null and the empty-string checks are needed to drop blank names.
        /// </summary>
        public DataSet GetLeagueSchoolList()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
                 SELECT  ClientId,InsertName,UserName, ClientType
                     ,case ClientType when 'vip' then '专案客户' when 'league' then '加盟客户' else '项目客户' end as ClientTypeName 
                     ,STUFF(
                        (select ','+b.RealName from WX.dbo.Split(BussinessMan,',') a
                        inner join IAS.dbo.Fenvobex_Employee b ON b.EmployeeId=a.items
                        for xml path('')),1,1,''
                      )  as BussinessManName,A.BussinessMan 
                FROM IAS.dbo.Fenvobex_Client A  
                WHERE A.ClientStatus<>'invalid' and ClientType='league'
                    and InsertName is not null and InsertName<>''
            ");

            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Active employees who appear in at least one client's BussinessMan list. The match uses
        /// CHARINDEX, so it tests for the ID as a substring of the comma list rather than as a
        /// split element. DISTINCT collapses the duplicates that arise when one employee is listed
        /// on several clients.
        /// </summary>
        public DataSet GetManagePersonList()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
               select distinct c.EmployeeId as BussinessMan,c.RealName,c.LoginName  
                 from IAS.dbo.Fenvobex_Employee  as c
                 inner join IAS.dbo.Fenvobex_Client as t on CHARINDEX(c.EmployeeId,t.BussinessMan)>0
                 where AccountStatus='on'
            ");

            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Distinct client type codes with their display labels. Any code other than 'vip' or
        /// 'league', including null, gets the third label, so several codes can share one label.
        /// </summary>
        public DataSet GetClientType()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
                select distinct a.ClientType 
	                ,case ClientType when 'vip' then '专案客户' when 'league' then '加盟客户' else '项目客户' end as ClientTypeName 
                from IAS.dbo.Fenvobex_Client as a
            ");

            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// For every school, sets Fenvobex_Client.Stage to its current stage. A stage is current
        /// when its start (BeginDate, or EndDate when BeginDate is null) is not later than now, and
        /// among those stages the one with the highest sort wins. Example: sort 1 began last month,
        /// sort 2 began yesterday and sort 3 starts next week, so sort 2's Stage is written.
        /// Schools with no started stage are not in #stage and keep their existing Stage.
        /// </summary>
        public void ModifyStageInfo()
        {
            StringBuilder sql = new StringBuilder();
            // BeginDate is turned into a yyyy-mm-dd string and compared with getdate(), which
            // converts it back to a datetime at midnight, so a stage starting today already
            // counts. The __rn=1 filter keeps one row per SchoolID.
            sql.AppendFormat(@"  
			    select * 
			    into #stage
			    from (
				    select SchoolID, Stage
				    ,ROW_NUMBER() over (partition by SchoolID order by sort desc) as __rn  
				    from (
					    select ms37.TID,ms37.Stage,SchoolID
					    ,(case when ms37.BeginDate is null then Convert(varchar(10),ms37.EndDate,120)  
					    else Convert(varchar(10),ms37.BeginDate,120) end) as BeginDate
					    ,Convert(varchar(10),ms37.EndDate,120) as EndDate 
					    ,ms37.sort 
					    from WSchool.dbo.MS37_SchoolStage as ms37 
				    ) as t 
			    where BeginDate<=getdate()  
			    ) as c where c.__rn=1

                update IAS.dbo.Fenvobex_Client set Stage=t.Stage
                from
                (
                    select t.SchoolID,t.Stage  
                    from #stage as t 
                 ) as t  
                  where 
                  ClientID=t.SchoolID
              
                 drop table #stage
            ");
            // Runs as a single non-query batch and returns nothing; the temp table is dropped at
            // the end of the same batch.
            this.SQLHelper.ExecuteNonQuery(sql.ToString());
        }

        /// <summary>
        /// Paged finance summary per client. Placeholders: {0} start, {1} end, {2} Condition, {3}
        /// OrderBy, {4} BeginDate and {5} EndDate, both escaped. Orders count when OrderDate &gt;=
        /// BeginDate and OrderDate &lt; EndDate plus one day, so the whole end day is included.
        /// Only the category columns and MinuAmount use this date range. LastUpdateDateTime is the
        /// latest OrderDate of all time, and SurplusAmount covers all orders. The client with
        /// Username 'C0064' is always left out.
        /// </summary>
        public DataSet GetClientFinanceList(int start, int end, string Condition, string OrderBy,string BeginDate,string EndDate)
        {
            StringBuilder sql = new StringBuilder();
            // Each order line adds Number*Amount to the column for its RechargeType (1 through 6)
            // when the order is of type '打款'. A negative line is also added to tuifei, so it
            // counts twice. Example: a type 1 line of 2 × 100 adds 200 to ziyou, and a type 3 line
            // of 1 × -50 adds -50 to both youhui and tuifei. AddAmount is
            // jiameng+xiangmu+ziyou+waigou+qita and leaves out youhui, tuifei and tuikuan.
            // MinuAmount sums abs(AccountBalance-CurrentBalance) over approved (OrderStatus=1)
            // orders of type '扣款'.
            sql.AppendFormat(@"  
                    --CreateTime desc
                 select * 
                      ,ROW_NUMBER() over (order by {3}) as __rn
                 into #temp
                 from (
                         SELECT  A.ClientId,A.UserName,A.Password ,ClientName,ClientType
                             ,case ClientType when 'vip' then '专案客户' when 'league' then '加盟客户' else '项目客户' end as ClientTypeName 
                             ,STUFF(
                                (select ','+b.RealName from WX.dbo.Split(BussinessMan,',') a
                                inner join IAS.dbo.Fenvobex_Employee b ON b.EmployeeId=a.items
                                for xml path('')),1,1,''
                              )  as BussinessManName,A.BussinessMan,A.CreateTime
                             ,Convert(varchar(16),t.LastUpdateDateTime,120) as LastUpdateDateTime
                            ,(select top 1 RealName from IAS.dbo.Fenvobex_ContactPerson where Username=A.Username) as SchoolPersonName 
                             ,A.Stage 
                             ,isnull(aa.ziyou,0) as ziyou,isnull(aa.waigou,0) as waigou,isnull(aa.youhui,0) as youhui
                             ,isnull(aa.jiameng,0) as jiameng,isnull(aa.xiangmu,0) as xiangmu,isnull(aa.qita,0) as qita
                             ,isnull(aa.tuifei,0) as tuifei,isnull(aa.tuikuan,0) as tuikuan
                             ,isnull(aa.jiameng,0)+isnull(aa.xiangmu,0)
                                +isnull(aa.ziyou,0)+isnull(aa.waigou,0)+isnull(aa.qita,0)
								 as AddAmount 
                             ,ISNULL(m.MinuAmount,0) as MinuAmount
						     ,isnull(ss.SuplusAmount,0) as SurplusAmount
                        FROM IAS.dbo.Fenvobex_Client A  
                        left join ( 
						      select ClientID,SUM(ziyou) as ziyou, SUM(waigou) as waigou
								,SUM(youhui) as youhui,SUM(qita) as qita, SUM(jiameng) as jiameng
								,SUM(xiangmu) as xiangmu , SUM(tuifei) as tuifei, SUM(tuikuan) as tuikuan
							 from (
								select o.ClientID,o.OrderType
									,case when OrderType='打款' and RechargeType=1 then Number*Amount else 0 end as ziyou
									,case when OrderType='打款' and RechargeType=2 then Number*Amount else 0 end as waigou
									,case when OrderType='打款' and RechargeType=3 then Number*Amount else 0 end as youhui
									,case when OrderType='打款' and RechargeType=4 then Number*Amount else 0 end as qita
									,case when OrderType='打款' and Number*Amount<0 then Number*Amount else 0 end as tuifei
									,case when OrderType='打款' and RechargeType=5 then Number*Amount else 0 end as jiameng
									,case when OrderType='打款' and RechargeType=6 then Number*Amount else 0 end as xiangmu
									,case when OrderType='退款' then Number*Amount else 0 end as tuikuan
								from WX.dbo.School_Order as o
								inner join WX.dbo.School_Order_Dtl as d on o.OrderID=d.OrderID
								where 1=1 
									and OrderDate>='{4}'  and OrderDate<DateAdd(day,1,'{5}')  
									and o.OrderType in ('打款','退款')
							 ) as t group by ClientID
					    ) as aa on aa.ClientID=A.ClientID
					    left join ( 
						    select ClientID,SUM(abs(AccountBalance-CurrentBalance)) as MinuAmount from WX.dbo.School_Order where OrderStatus=1 and OrderType='扣款'
						        and OrderDate>='{4}'  and OrderDate<DateAdd(day,1,'{5}') 
                            group by ClientID 
						    ) as m on m.ClientID=A.ClientID     
                        left join (
                            select s.ClientID,MAX(s.OrderDate) as LastUpdateDateTime from WX.dbo.School_Order as s 
                            group by s.ClientID
                        ) as t on A.ClientId=t.ClientID
                        left join ( 
							select ClientID,SUM(Number*Amount) as SuplusAmount
							from ( 
								select a.ClientID,d.Amount,d.Number,d.RechargeType 
								from WX.dbo.School_Order as a 
								left join WX.dbo.School_Order_Dtl as d on a.OrderID=d.OrderID 
								where 1=1 and (RechargeType in (1,2) or (RechargeType=3 and Number*Amount>0))  
							) as t
							group by ClientID
                        ) as ss on A.ClientId=ss.ClientID
                        WHERE A.ClientStatus<>'invalid' and A.Username<>'C0064'  {2}
                    ) as t

                    select * from #temp where __rn>{0} and __rn<={1}
    
                    select COUNT(1) from #temp

                    select sum(jiameng) as jiameng,sum(xiangmu) as xiangmu,sum(ziyou) as ziyou
						,sum(waigou) as waigou,sum(qita) as qita,sum(youhui) as youhui,sum(tuifei) as tuifei
                        ,sum(AddAmount) as AddAmount
						,sum(MinuAmount) as MinuAmount,sum(SurplusAmount) as SurplusAmount,sum(tuikuan) as tuikuan
                    from #temp
    
                    drop table #temp 
            ", start, end, Condition, OrderBy, EscapeSql(BeginDate), EscapeSql(EndDate));

            // Three tables: the page, the total count, and one row of column sums over every
            // filtered client, not just the page.
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Finance detail for one client. {0} is the escaped ClientID, {1} filters the orders
        /// (alias o), {2}/{3} bound the page and {4} is the OrderBy. #add totals each order's lines
        /// by category, and lines from School_Order_Special are counted as RechargeType 100
        /// (zhuanxiang). Orders with no detail lines still get an #add row with null sums, which
        /// isnull later turns into 0.
        /// </summary>
        public DataSet GetClientFinanceDetail(string ClientID, string Condition, int start, int end,string OrderBy)
        {
            StringBuilder sql = new StringBuilder();
            // Unlike GetClientFinanceList, this AddAmount also includes zhuanxiang. The order list
            // covers every order type of the client, and orders with no #add row show 0 in every
            // category. MinusAmount is 0 when CurrentBalance-AccountBalance is positive, otherwise
            // its absolute value. Example: AccountBalance 500 and CurrentBalance 320 give -180, so
            // MinusAmount is 180; CurrentBalance 600 gives 0.
            sql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                 
                SELECT  A.ClientId,A.UserName,p.RealName as PersonName,A.ClientName,A.ClientType
	                 ,case ClientType when 'vip' then '专案客户' when 'league' then '加盟客户' else '项目客户' end as ClientTypeName 
                     ,STUFF(
                        (select ','+b.RealName from WX.dbo.Split(BussinessMan,',') a
                        inner join IAS.dbo.Fenvobex_Employee b ON b.EmployeeId=a.items
                        for xml path('')),1,1,''
                      )  as BussinessMan
	                 ,Convert(varchar(16),t.LastUpdateDateTime,120) as LastUpdateDateTime
                FROM IAS.dbo.Fenvobex_Client A 
                left join IAS.dbo.Fenvobex_ContactPerson as p on A.UserName=p.Username
                left join (
	                select s.SchoolID,MAX(s.LastUpdateDateTime) as LastUpdateDateTime from WSchool.dbo.MS38_SchoolServerLog as s
	                where s.IsDelete=0 
	                group by s.SchoolID
                ) as t on A.ClientId=t.SchoolID
                WHERE A.ClientId=@SchoolID
                
                select OrderID,SUM(ziyou) as ziyou, SUM(waigou) as waigou
					,SUM(youhui) as youhui,SUM(qita) as qita, SUM(jiameng) as jiameng
					,SUM(xiangmu) as xiangmu , SUM(tuifei) as tuifei, SUM(tuikuan) as tuikuan
                    ,SUM(zhuanxiang) as zhuanxiang
				into #add
                from (
					select o.ClientID,o.OrderID,o.OrderType
						,case when OrderType='打款' and RechargeType=1 then Number*Amount else 0 end as ziyou
						,case when OrderType='打款' and RechargeType=2 then Number*Amount else 0 end as waigou
						,case when OrderType='打款' and RechargeType=3 then Number*Amount else 0 end as youhui
						,case when OrderType='打款' and RechargeType=4 then Number*Amount else 0 end as qita
						,case when OrderType='打款' and Number*Amount<0 then Number*Amount else 0 end as tuifei
						,case when OrderType='打款' and RechargeType=5 then Number*Amount else 0 end as jiameng
						,case when OrderType='打款' and RechargeType=6 then Number*Amount else 0 end as xiangmu
						,case when OrderType='退款' then Number*Amount else 0 end as tuikuan
                        ,case when RechargeType=100 then Number*Amount else 0 end as zhuanxiang
					from WX.dbo.School_Order as o
					left join (
	                    select OrderID,RechargeType,Number,Amount from WX.dbo.School_Order_Dtl 
	                    where OrderID in (select OrderID from WX.dbo.School_Order 
				                    where ClientID=@SchoolID and OrderType in ('打款','退款'))
	                    union all
	                    select OrderID,100 as RechargeType,Number,Amount from WX.dbo.School_Order_Special
	                    where OrderID in (select OrderID from WX.dbo.School_Order 
				                    where ClientID=@SchoolID and OrderType in ('打款','退款'))
                    ) as d on o.orderID=d.OrderID
					where o.ClientID=@SchoolID
						and o.OrderType in ('打款','退款')
                ) as t group by OrderID

                select *
                    --o.OrderDate desc
	                ,ROW_NUMBER() over (order by {4}) as __rn
                into #temp 
                from 
                (
                    select CONVERT(varchar(10),o.OrderDate,120) as OrderDate,o.CreateDate,o.CollectionCompany
	                    ,o.OrderID,OrderType,Convert(decimal(18,2),CurrentBalance) as CurrentBalance
                        ,case when Convert(decimal(18,2),(CurrentBalance-AccountBalance))>0 then 0 else 
						    Convert(decimal(18,2),abs(CurrentBalance-AccountBalance)) end
                         as MinusAmount
	                    ,isnull(a.ziyou,0) as ziyou,isnull(a.waigou,0) as waigou,isnull(a.youhui,0) as youhui
						,isnull(a.jiameng,0) as jiameng,isnull(a.xiangmu,0) as xiangmu,isnull(a.qita,0) as qita
						,isnull(a.tuifei,0) as tuifei ,isnull(a.tuikuan,0) as tuikuan ,isnull(a.zhuanxiang,0) as zhuanxiang
                        ,isnull(a.jiameng,0)+isnull(a.xiangmu,0)
                            +isnull(a.ziyou,0)+isnull(a.waigou,0)+isnull(a.qita,0)+isnull(a.zhuanxiang,0)
							  as AddAmount 
	                    ,case when OrderStatus=1 then '已审核' else '未审核' end as OrderStatusName
	                    ,OrderStatus 
                    from WX.dbo.School_Order as o  
                    left join #add as a on o.OrderID=a.OrderID
                    where o.ClientID=@SchoolID {1}
                ) as t

                select * into #get from #temp where __rn>{2} and __rn<={3}

                select * from #get
                select COUNT(1) from #temp
               select SUM(MinusAmount) as MinusAmount
					,sum(jiameng) as jiameng,sum(xiangmu) as xiangmu,sum(ziyou) as ziyou
					,sum(waigou) as waigou,sum(qita) as qita,sum(youhui) as youhui,sum(tuifei) as tuifei
					,SUM(AddAmount) as AddAmount ,SUM(tuikuan) as tuikuan  ,SUM(zhuanxiang) as zhuanxiang 
                from #temp
                
                select d.OrderID,d.ProductID,d.Number as OutNum
                    ,Convert(decimal(18,2),d.Amount*-1*Number) as OrderAmount,d.Notes
					,p.ProductName 
                from (
					select OrderID,ProductID,RechargeType,Number,Amount,notes from WX.dbo.School_Order_Dtl 
					where OrderID in (select OrderID from WX.dbo.School_Order 
								where ClientID=@SchoolID)
					union all
					select OrderID,ProductID,100 as RechargeType,Number,Amount,notes from WX.dbo.School_Order_Special
					where OrderID in (select OrderID from WX.dbo.School_Order 
								where ClientID=@SchoolID)
				) as d
                left join WX.dbo.Fenvobex_Product as p on d.ProductID=p.ProductID
                where d.Amount<=0 and d.OrderID in (select distinct OrderID from #get)

                drop table #temp
                drop table #get
                drop table #add
            ", EscapeSql(ClientID),Condition,start,end,OrderBy);

            // Five tables: client header, order page, total count, sums over all matching orders,
            // and the outgoing lines (Amount <= 0) of the orders on the page. OrderAmount on those
            // lines is Amount × -1 × Number, so a line of -30 × 2 shows 60.00.
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        public DataSet GetClientProductDetail(string ClientID,string BeginDate,string EndDate, string Condition, int start, int end,string OrderBy)
        {
            StringBuilder sql = new StringBuilder();
            // #temp keeps outgoing lines (Amount <= 0) whose product has a Classification1 that is
            // set and not '-1'. Because that filter is in the WHERE, lines with no matching
            // product row drop out despite the left join. In #data, ProductAmount is PurchasePrice
            // × Number (price 0 when null), OrderAmount is -(Number × Amount), and OrderProfit is
            // their difference. Example: 3 units at Amount -40 with PurchasePrice 25 give
            // OrderAmount 120, ProductAmount 75 and OrderProfit 45.
            sql.AppendFormat(@"   
                declare @BeginDate varchar(50)='{0}'
                declare @EndDate varchar(50)=DateAdd(DAY,1,'{1}')
                declare @SchoolID varchar(50)='{2}'
 
               select d.OrderID,ltrim(rtrim(d.ProductID)) as ProductID,d.Number,(d.Number*d.Amount*-1) as OrderAmount,o.OrderDate,o.ClientID 
	                ,isnull(p.PurchasePrice,0) as ProductPrice,p.ProductType,p.ProductName
	                ,p.Classification1,p.Classification2,p.Classification3,p.Classification4
	                ,ISNULL(s1.StructName,'') Classification1Name,ISNULL(s2.StructName,'') Classification2Name,ISNULL(s3.StructName,'') Classification3Name
	                ,ISNULL(s4.StructName,'') Classification4Name
                into #temp
                from  (
	                    select OrderID,ProductID,RechargeType,Number,Amount from WX.dbo.School_Order_Dtl 
	                    where OrderID in (select OrderID from WX.dbo.School_Order 
			                    where ClientID=@SchoolID )
	                    union all
	                    select OrderID,ProductID,100 as RechargeType,Number,Amount from WX.dbo.School_Order_Special
	                    where OrderID in (select OrderID from WX.dbo.School_Order 
			                    where ClientID=@SchoolID )
                    ) as d 
                inner join WX.dbo.School_Order as o on d.OrderID=o.OrderID
                left join WX.dbo.Fenvobex_Product as p on d.ProductID=p.ProductID
                left join WX.dbo.Fenvobex_Product_Struct as s1 on s1.StructID=p.Classification1
                left join WX.dbo.Fenvobex_Product_Struct as s2 on s2.StructID=p.Classification2
                left join WX.dbo.Fenvobex_Product_Struct as s3 on s3.StructID=p.Classification3
                left join WX.dbo.Fenvobex_Product_Struct as s4 on s4.StructID=p.Classification4
                where d.Amount<=0 and p.Classification1 is not null and p.Classification1!='-1' and o.OrderDate is not null
	                and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
	                and o.ClientID=@SchoolID
	                
	           select ProductID,ProductName
					,Classification1,Classification2,Classification3
					,Classification1Name,Classification2Name,Classification3Name
					,SUM(Number) as OutNum,SUM(ProductAmount) as ProductAmount,SUM(OrderAmount) as OrderAmount,SUM(OrderProfit) as OrderProfit
			   into #data
	           from (    
				   select ProductID,ProductName,Number
						,Classification1,Classification2,Classification3
						,Classification1Name,Classification2Name,Classification3Name
						,Convert(decimal(18,2),ProductPrice*Number) as ProductAmount,Convert(decimal(18,2),OrderAmount) as OrderAmount
						,Convert(decimal(18,2),OrderAmount-ProductPrice*Number) as OrderProfit
				   from #temp
			   ) as t 
			   group by ProductID,ProductName,Classification1,Classification2,Classification3
						,Classification1Name,Classification2Name,Classification3Name
			    
                select * 
	                ,ROW_NUMBER() over (order by {6} ) as __rn
                into #ready
                from #data where 1=1 {5}
 
                select * from #ready where __rn>{3} and __rn<={4}
                select COUNT(1) from #ready
                select SUM(OutNum) as OutNum,Convert(decimal(18,2),SUM(ProductAmount)) as ProductAmount
					,Convert(decimal(18,2),SUM(OrderAmount)) as OrderAmount,Convert(decimal(18,2),SUM(OrderProfit)) as OrderProfit
				from #ready

                drop table #data
                drop table #temp
                drop table #ready
             
            ", EscapeSql(BeginDate),EscapeSql(EndDate),EscapeSql(ClientID),start,end,Condition,OrderBy);

            // Three tables: the page, the count of filtered products, and totals over all filtered
            // products rounded to two decimals.
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Every client with address and coordinates, with no status filter and no paging.
        /// </summary>
        public DataSet GetAllClient()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
               select ClientId,UserName,ClientName,Address_Detail
                    ,lng,lat from IAS.dbo.Fenvobex_Client
            ");
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Runs the caller's SQL as a non-query outside any transaction.
        /// </summary>
        public void UpdateSchoolLat(string sql)
        {
            this.SQLHelper.ExecuteNonQuery(sql.ToString());
        }
        /// <summary>
        /// Runs the caller's SQL on the caller's transaction with an empty parameter array. pTran
        /// must be a SqlTransaction or the cast throws, and the method neither commits nor rolls
        /// back.
        /// </summary>
        public void InitSchool(string Sql,IDbTransaction pTran)
        {
            SqlParameter[] paras = { };
            this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, Sql.ToString(), paras);
        }

        /// <summary>
        /// Runs the caller's SQL on the transaction and returns only the first result table, so the
        /// SQL must produce at least one result set.
        /// </summary>
        public DataTable ReInitSchool(string Sql, IDbTransaction pTran)
        {
            SqlParameter[] paras = { };
            return this.SQLHelper.ExecuteDataset((SqlTransaction)pTran, CommandType.Text, Sql.ToString(), paras).Tables[0];
        }

        /// <summary>
        /// Inserts one points-rule row for the school with fixed default values on the caller's
        /// transaction; each call runs one insert. Values are sent as strings in named parameters,
        /// so their order in the array does not matter, and SQL Server converts them to the column
        /// types. Bad1–Bad5 are -5, and every other rule value is positive.
        /// </summary>
        public void InitSchoolScore(string SchoolID, IDbTransaction pTran)
        {
            string sql = @"insert into WX.dbo.School_Integral_Rule(SchoolId,Register,SignIn,ContinueSignIn,FinishTest,FinishSpoken,
                     HomeworkShare,HomeworkZan,ActivityShare,Good1,Good2,Good3,Good4,Good5,Bad1,Bad2,Bad3,Bad4,Bad5) values(@SchoolId,@Register,@SignIn,@ContinueSignIn,
                    @FinishTest,@FinishSpoken,@HomeworkShare,@HomeworkZan,@ActivityShare,@Good1,@Good2,@Good3,@Good4,@Good5,@Bad1,@Bad2,@Bad3,@Bad4,@Bad5)";
            SqlParameter[] paras = {
                new SqlParameter("@Register","200"),
                new SqlParameter("@SignIn","2"),
                new SqlParameter("@ContinueSignIn","10"),
                new SqlParameter("@ActivityShare","5"),
                new SqlParameter("@FinishTest","5"),
                new SqlParameter("@FinishSpoken","5"),
                new SqlParameter("@HomeworkShare","5"),
                new SqlParameter("@HomeworkZan","2"),
                new SqlParameter("@Good1","5"),
                new SqlParameter("@Good2","5"),
                new SqlParameter("@Good3","5"),
                new SqlParameter("@Good4","5"),
                new SqlParameter("@Good5","5"),
                new SqlParameter("@Bad1","-5"),
                new SqlParameter("@Bad2","-5"),
                new SqlParameter("@Bad3","-5"),
                new SqlParameter("@Bad4","-5"),
                new SqlParameter("@Bad5","-5"),
                new SqlParameter("@SchoolId",SchoolID)
                };
            this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), paras);
        }

        /// <summary>
        /// Runs the caller's SQL with the caller's parameters on the caller's transaction; commit
        /// and rollback stay with the caller.
        /// </summary>
        public void SyncOldSchool(string sql,SqlParameter [] paras, IDbTransaction pTran)
        {
            this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), paras);
        }

        /// <summary>
        /// Paged school list from MS02_SchoolInfo, separate from the Fenvobex_Client overload
        /// above. When the current user's SchoolID is not the fixed value below, only that school
        /// and its direct children (ParentID equal to the SchoolID) are listed; otherwise every
        /// non-deleted school is listed, newest first.
        /// </summary>
        public DataSet GetSchoolList(string Condition, int start,int end)
        {
            StringBuilder sql = new StringBuilder();
            string sqlWhere = "", orderBy = "";
            if (((BasicUserInfo)CurrentUserInfo).SchoolID != "a7c2e178-fb18-40c8-9e16-e118a6a796bf")
            {
                // sqlWhere goes into the inner WHERE as {4}, where alias t is MS02_SchoolInfo, so
                // both TID and ParentID refer to that table.
                sqlWhere = " and (t.TID='" + ((BasicUserInfo)CurrentUserInfo).SchoolID + "'" + " or t.ParentID='" + ((BasicUserInfo)CurrentUserInfo).SchoolID + "')";
                // rns is 0 when ParentID differs from the current SchoolID and 1 otherwise, so the
                // school's own row sorts before its children. A null ParentID makes the comparison
                // unknown, which falls to the else branch and gives 1.
                orderBy = "rns,CreateDateTime desc";
            }
            else {
                // Without the school restriction, rns still exists but is not used in the
                // ordering.
                orderBy = "CreateDateTime desc";
            }
            // {0} SchoolID, {1}/{2} page bounds, {3} Condition on the outer derived table (alias
            // t), {4} sqlWhere, {5} orderBy; the row number column here is rn, not __rn.
            // AccountBalance counts RechargeType 1, 2, 7 and 8 plus positive type 3 lines, and
            // adds every School_Order_Special line. ClientType is replaced by its label, while the
            // raw status stays available as SchoolStatus.
            sql.AppendFormat(@"   
                ----rns,CreateDateTime desc
               select * 
	                ,ROW_NUMBER() over (order by {5}) as rn
                into #temp
                from (
	                select t.TID,t.UserName,t.[Password],t.ClientName,t.BussinessManName,t.CreateDateTime
		                ,ISNULL(B.UserName,'') as Distributor
		                ,case t.ClientType when 'vip' then '专案客户' when 'league' then '加盟客户' else '项目客户' end ClientType
		                ,case t.ClientStatus when 'invalid' then '已关闭' else '已开启' end as ClientStatus,t.ClientStatus as SchoolStatus
		                ,isnull(ss.SuplusAmount,0) as AccountBalance
                        ,case when t.IsWhiteList=1 then '是' else '否' end as IsWhite,t.IsWhiteList
		                ,case when t.ParentID<>'{0}' then 0 else 1 end as rns
	                from MS02_SchoolInfo as t
	                LEFT JOIN MS02_SchoolInfo B ON Convert(varchar(50),B.TID)=t.ParentID
	                left join ( 
		                select ClientID,SUM(Number*Amount) as SuplusAmount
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
	                ) as ss on t.TID=ss.ClientID 
	                where t.IsDelete=0 {4}
                ) as t where 1=1 {3}

                select * from #temp where rn>{1} and rn<={2}

                select count(1) from #temp

                drop table #temp
            ",((BasicUserInfo)CurrentUserInfo).SchoolID,start,end,Condition, sqlWhere, orderBy);
            // Two tables: the page and the total count.
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Two tables: the school row, then every active subject ordered by SubjectSort. IsChoose
        /// counts the rights rows linking the subject to this school, so it is 0 when none exist
        /// and can exceed 1 if duplicates exist. The same escaped ID fills both {0} slots.
        /// </summary>
        public DataSet GetSchoolByID(string SchoolID)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
                select TID,ClientName,InsertName,Address_Province,Address_City,Address_District,Address_Detail
	                ,ClientType,BussinessMan,BussinessManName,Remark
                    ,UserName,Password,ContactsName,ContactsPhone
                 from MS02_SchoolInfo where TID='{0}'

                select RID,SubjectName
	                ,IsChoose=(select COUNT(*) from IAS.dbo.Fenvobex_Client_Rights where RID=s.RID 
                        and ClientID='{0}') 
                from WX.dbo.CMS_T_Subject s where SubjectStatus=1 order by SubjectSort
            ", EscapeSql(SchoolID));
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Paged staff of the current user's school, excluding LoginName 'A0000', newest first by
        /// CreateDateTime. Condition applies to the outer columns. Sex shows the first label only
        /// for 'male', so any other value, including null, gets the second.
        /// </summary>
        public DataSet GetPersonList(string Condition, int start, int end)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
               select * 
	                ,ROW_NUMBER() over (order by CreateDateTime desc) as rn
                into #temp
                from (
	                SELECT TID,LoginName,[Password],RealName,CASE Sex WHEN 'male' THEN '男' ELSE '女' END AS Sex ,Mobile
		                ,B.PositionName AS Position,A.AccountStatus 
		                ,convert(varchar(19),A.EntryDate,120) as EntryDate
		                ,case A.AccountStatus when 'on' then '已开启' else '已关闭' end as AccountStatusName,A.CreateDateTime
	                FROM MS07_CMSPersonInfo A 
	                LEFT JOIN IAS.dbo.Fenvobex_EmpPosition B ON A.Position=B.EmpPositionId 
	                WHERE LoginName<>'A0000' and A.SchoolID='{0}'
                ) as t  where 1=1 {3}

                select * from #temp where rn>{1} and rn<={2}

                select count(1) from #temp
                drop table #temp 
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, start, end, Condition);
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// All profile columns for one staff member; the table is empty when the TID does not
        /// match.
        /// </summary>
        public DataSet GetPersonByID(string PersonID)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
                select TID,RealName,Origin,Sex,Birthday,MaritalStatus,Mobile
	                ,IDCardNo,EntryDate,AccountStatus,Position,Address,Education,ContactMan,ContactManTele
                    ,PhotoUrl,LoginName,Password,SalaryAccount
                from MS07_CMSPersonInfo
                where TID='{0}'
                
            ", EscapeSql(PersonID));

            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Positions whose status is 'Valid', ordered by PositionSort, with the ID renamed to
        /// PositionID.
        /// </summary>
        public DataSet GetPoison()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
                select EmpPositionId as PositionID,PositionName 
                from IAS.dbo.Fenvobex_EmpPosition where PositionStatus='Valid' order by PositionSort
            ");

            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Non-deleted, active staff of the current user's school, as PersonID and PersonName
        /// pairs.
        /// </summary>
        public DataSet GetBussinessMan()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"    
                select TID as PersonID,RealName as PersonName
                from MS07_CMSPersonInfo
                where IsDelete=0 and AccountStatus='on' and SchoolID='{0}'
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID);

            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// The active subject list, the same as the second table of GetSchoolByID but without
        /// IsChoose.
        /// </summary>
        public DataSet GetRigths()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"    
                select RID,SubjectName from WX.dbo.CMS_T_Subject where SubjectStatus=1 order by SubjectSort
            ");
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// The batch holds only a procedure name, which T-SQL runs as a call because it is the
        /// first statement in the batch; the DataSet holds whatever that procedure returns.
        /// </summary>
        public DataSet GetSchoolCode()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"    
               IAS.dbo.p_generateClientUserName
            ");
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// All non-deleted staff rows with this login name across every school, with no SchoolID
        /// filter; an empty table means the name is free.
        /// </summary>
        public DataSet CheckUserName(string LoginName)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
                select *
                from MS07_CMSPersonInfo
                where IsDelete=0 and LoginName='{0}'
            ", EscapeSql(LoginName));
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a '...' literal, for example O'Brien
        /// becomes O''Brien. Null comes back as null, and AppendFormat writes a null argument as
        /// nothing, giving ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
