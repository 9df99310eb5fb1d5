/*
 * Builds T-SQL batches for school product sales reports and runs each one through
 * SQLHelper.ExecuteDataset, returning the DataSet it produces. The report methods share one
 * pattern. Sale lines with a negative Amount inside the date range are copied, with their product
 * and four classification names, into a #temp table. That table is then aggregated, relabelled or
 * paged into further temp tables, which the batch drops at its end. Paged methods return the page,
 * the total row count and column totals as consecutive tables, so callers depend on table order.
 * The remaining methods supply lookup lists, including category labels in the same form the
 * type-three reports match on.
 */
using System;
using System.Linq;
using System.Text;
using DALMERO.Utility;
using MELNOTIX.ZENVARIX.DAL.Base;
using System.Data;

namespace DALMERO.DAL.Module
{
    /// <summary>
    /// 校产品销售统计
    /// </summary>
    public class SchoolProductDAO : BaseReportDAO
    {
        /// <summary>
        /// Passes the caller's user info straight to BaseReportDAO; no fields are declared here, so
        /// each report call stands on its own.
        /// </summary>
        public SchoolProductDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }

        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        private static string Escape(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted T-SQL literal, e.g.
            // a'b becomes a''b; a null input returns null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 一级服务主概况
        /// </summary>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public DataSet GetInfoInTypeOne(string BeginDate, string EndDate)
        {
            var sb = new StringBuilder();
            // EndDate is moved one day forward and compared with <, so an EndDate of day D keeps
            // every order before midnight starting D+1, which includes all of day D. Only lines
            // with Amount<0 are kept, and OrderAmount flips the sign: Number 3 with Amount -20
            // gives 60. Lines whose product has no level-1 class or class '-1' are dropped, as are
            // undated orders. Both summaries left join from the structure table, so every level-1
            // and level-2 node appears, with 0 where #temp has no lines. The level-2 rows carry
            // ParentID so they can be nested under level 1.
            sb.AppendFormat(@"                                                                                       
                declare @BeginDate varchar(50)='{0}'
                declare @EndDate varchar(50)=DateAdd(DAY,1,'{1}')
 
                select d.OrderID,d.ProductID,d.Number,(d.Number*d.Amount*-1) as OrderAmount,o.OrderDate,o.ClientID 
	                ,isnull(p.PurchasePrice,0) as ProductPrice,p.ProductType,p.ProductName
	                ,p.Classification1,p.Classification2,p.Classification3,p.Classification4
	                ,ISNULL(s1.StructName,'') Classification1Name,ISNULL(s2.StructName,'') Classification2Name,ISNULL(s3.StructName,'') Classification3Name
	                ,ISNULL(s4.StructName,'') Classification4Name
                into #temp
                from School_Order_Dtl as d
                inner join School_Order as o on d.OrderID=o.OrderID
                left join Fenvobex_Product as p on d.ProductID=p.ProductID
                left join Fenvobex_Product_Struct as s1 on s1.StructID=p.Classification1
                left join Fenvobex_Product_Struct as s2 on s2.StructID=p.Classification2
                left join Fenvobex_Product_Struct as s3 on s3.StructID=p.Classification3
                left join Fenvobex_Product_Struct as s4 on s4.StructID=p.Classification4
                where d.Amount<0 and p.Classification1 is not null and p.Classification1!='-1' and o.OrderDate is not null
	                and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
  
                select s.StructID,s.StructName,Convert(decimal(18,2),ISNULL(t.SumAmount,0)) as SumAmount 
					,ISNULL(t.ProNum,0) as ProNum
                from Fenvobex_Product_Struct as s
                left join (
	                select SUM(OrderAmount) as SumAmount,SUM(Number) as ProNum,Classification1 from #temp 
	                group by Classification1
                ) as t on s.StructID=t.Classification1
                where s.[Level]=1 
                order by s.StructID
 
                select s.StructID,s.StructName,ParentID,Convert(decimal(18,2),isnull(t.SumAmount,0),0) as SumAmount
					,ISNULL(t.ProNum,0) as ProNum
                from Fenvobex_Product_Struct as s
                left join (
	                select SUM(OrderAmount) as SumAmount,SUM(Number) as ProNum,Classification2 from #temp 
	                group by Classification2
                ) as t on s.StructID=t.Classification2
                where s.[Level]=2

                drop table #temp
            ", Escape(BeginDate), Escape(EndDate));

            // The DataSet holds two tables in batch order: the level-1 totals ordered by StructID,
            // then the level-2 totals; the select-into and drop statements add no result sets.
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
        /// <summary>
        /// 一级服务详细概况
        /// </summary>
        /// <param name="StructID"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public DataSet GetDetailInTypeOne(string StructID, string BeginDate, string EndDate, string Condition, int start, int end, string OrderBy)
        {
            var sb = new StringBuilder();
            // {6} is the escaped level-1 StructID and restricts #temp to that class. {2} Condition
            // is inserted verbatim after where 1=1, so it must be empty or start with and; it
            // filters single lines before grouping. {5} OrderBy sits inside ROW_NUMBER() over
            // (order by ...), so it must be non-empty and name #ldata columns. ProductAmount is
            // Number times purchase price (0 when missing), and OrderProfit is OrderAmount minus
            // it: 60 - 3*15 = 15. The two named level-3 names are merged into one label before
            // grouping.
            sb.AppendFormat(@"   
                declare @BeginDate varchar(50)='{0}'
                declare @EndDate varchar(50)=DateAdd(DAY,1,'{1}')
 
                select d.OrderID,d.ProductID,d.Number,(d.Number*d.Amount*-1) as OrderAmount,o.OrderDate,o.ClientID 
	                ,isnull(p.PurchasePrice,0) as ProductPrice,p.ProductType,p.ProductName
	                ,p.Classification1,p.Classification2,p.Classification3,p.Classification4
	                ,ISNULL(s1.StructName,'') Classification1Name,ISNULL(s2.StructName,'') Classification2Name,ISNULL(s3.StructName,'') Classification3Name
	                ,ISNULL(s4.StructName,'') Classification4Name
                into #temp
                from School_Order_Dtl as d
                inner join School_Order as o on d.OrderID=o.OrderID
                left join Fenvobex_Product as p on d.ProductID=p.ProductID
                left join Fenvobex_Product_Struct as s1 on s1.StructID=p.Classification1
                left join Fenvobex_Product_Struct as s2 on s2.StructID=p.Classification2
                left join Fenvobex_Product_Struct as s3 on s3.StructID=p.Classification3
                left join Fenvobex_Product_Struct as s4 on s4.StructID=p.Classification4
                where d.Amount<0 and p.Classification1 is not null and p.Classification1!='-1' and o.OrderDate is not null
	                and p.Classification1='{6}'
	                and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate
 
               select c.StructID as Classification2,c.StructName as Classification2Name,ISNULL(OrderAmount,0) as OrderAmount
				from Fenvobex_Product_Struct as c 
				left join (
					select Classification2,Classification2Name,Convert(decimal(18,2),SUM(OrderAmount)) as OrderAmount 
					from #temp
					where 1=1 and Classification2<>'-1'  
					group by Classification2,Classification2Name
				) as t on c.StructID=t.Classification2
				where c.ParentID='{6}' 
                order by c.StructID

                select ltrim(rtrim(ProductID)) as ProductID,ProductName,Classification2Name,Classification3Name as Classification3Name
	                ,SUM(OutNum) as OutNum,Convert(decimal(18,2),SUM(ProductAmount)) as ProductAmount
	                ,Convert(decimal(18,2),SUM(OrderAmount)) as OrderAmount,Convert(decimal(18,2),SUM(OrderProfit)) as OrderProfit
                into #ldata
                from (
	                select ProductID,ProductName,Classification2Name 
		                ,(case when Classification3Name='老师系统' or Classification3Name='学生系统' 
			                then '系统' else Classification3Name end)+'类' as Classification3Name
		                ,Number as OutNum,Number*ProductPrice as ProductAmount,OrderAmount
		                ,OrderAmount-Number*ProductPrice as OrderProfit
	                from #temp
                ) as t where 1=1 {2}
                group by ProductID,ProductName,Classification2Name,Classification3Name

                select * 
	                ,ROW_NUMBER() over (order by {5} ) as __rn
                into #ready
                from #ldata
 
                select * from #ready where __rn>{3} and __rn<={4}
                select COUNT(1) from #ready
                select SUM(OutNum) as OutNum,Convert(decimal(18,2),SUM(ProductAmount)) as ProductAmount
					,Convert(decimal(18,2),SUM(OrderAmount)) as OrderAmount,Convert(decimal(18,2),SUM(OrderProfit)) as OrderProfit
				from #ready

                drop table #temp
                drop table #ready
                drop table #ldata 
            ", Escape(BeginDate), Escape(EndDate), Condition, start, end,OrderBy, Escape(StructID));

            // Four tables come back. First, the level-2 children of StructID with their amounts, 0
            // where none and lines with Classification2 '-1' excluded. Second, the page rows with
            // __rn above start and at most end, e.g. start 20 and end 40 give rows 21 to 40.
            // Third, the row count of #ready. Fourth, totals over every filtered row rather than
            // only the page.
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
        /// <summary>
        /// 具体购买情况
        /// </summary>
        /// <param name="ProductID"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public DataSet GetSingleBuyInfo(string ProductID, string BeginDate, string EndDate, string Condition, int start, int end, string OrderBy)
        {
            var sb = new StringBuilder();
            // A ProductID of "0" means all products and becomes an empty clause; any other value
            // becomes an and-clause on d.ProductID, inserted as {2} into the #temp filter.
            if (ProductID != "0") { ProductID = " and d.ProductID='" + Escape(ProductID) + "'"; } else { ProductID = ""; }
            // #client holds one row per client with several derived columns. PersonName is a
            // matching contact's real name. ClientTypeName is a display name for ClientType, with
            // unmatched types taking the else branch. The comma-separated employee ids in
            // BussinessMan are turned into a list of names, and STUFF strips the leading comma.
            // LastUpdateDateTime is the latest non-deleted server log time as yyyy-mm-dd hh:mi
            // text. Because of the inner join, order lines with no matching client row drop out of
            // every result. {5} filters #mdata rows, so it can use client columns, and {6} orders
            // ROW_NUMBER.
            sb.AppendFormat(@"   
                declare @BeginDate varchar(50)='{0}'
                declare @EndDate varchar(50)=DateAdd(DAY,1,'{1}')
 
                select d.OrderID,d.ProductID,d.Number,(d.Number*d.Amount*-1) as OrderAmount,o.OrderDate,o.ClientID 
	                ,isnull(p.PurchasePrice,0) as ProductPrice,p.ProductType,p.ProductName
	                ,p.Classification1,p.Classification2,p.Classification3,p.Classification4
	                ,ISNULL(s1.StructName,'') Classification1Name,ISNULL(s2.StructName,'') Classification2Name,ISNULL(s3.StructName,'') Classification3Name
	                ,ISNULL(s4.StructName,'') Classification4Name
                into #temp
                from School_Order_Dtl as d
                inner join School_Order as o on d.OrderID=o.OrderID
                left join Fenvobex_Product as p on d.ProductID=p.ProductID
                left join Fenvobex_Product_Struct as s1 on s1.StructID=p.Classification1
                left join Fenvobex_Product_Struct as s2 on s2.StructID=p.Classification2
                left join Fenvobex_Product_Struct as s3 on s3.StructID=p.Classification3
                left join Fenvobex_Product_Struct as s4 on s4.StructID=p.Classification4
                where d.Amount<0 and p.Classification1 is not null and p.Classification1!='-1' and o.OrderDate is not null
	                {2}
	                and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate

                SELECT  A.ClientId,A.UserName
                        ,(select top 1 RealName from IAS.dbo.Fenvobex_ContactPerson where Username=A.UserName) as PersonName
                        ,A.ClientName,A.ClientType
                        ,case ClientType when 'vip' then '专案客户' when 'league' then '加盟客户' else '项目客户' end as ClientTypeName 
                        ,STUFF(
                        (select ','+b.RealName from WX.dbo.Split(BussinessMan,',') a
                        inner join IAS.dbo.Fenvobex_Employee b ON b.EmployeeId=a.items
                        for xml path('')),1,1,''
                        )  as BussinessMan
                        ,Convert(varchar(16),t.LastUpdateDateTime,120) as LastUpdateDateTime
                into #client
                FROM IAS.dbo.Fenvobex_Client A 
                left join (
                    select s.SchoolID,MAX(s.LastUpdateDateTime) as LastUpdateDateTime from WSchool.dbo.MS38_SchoolServerLog as s
                    where s.IsDelete=0 
                    group by s.SchoolID
                ) as t on A.ClientId=t.SchoolID
             
                select Convert(varchar(10),t.OrderDate,120) as OrderDate
	                ,t.ClientID,c.UserName,c.ClientName,c.ClientType,c.ClientTypeName,c.BussinessMan  
	                ,t.Number,t.Number*ISNULL(t.ProductPrice,0) as ProductAmount
	                ,t.OrderAmount
	                ,t.OrderAmount-t.Number*ISNULL(t.ProductPrice,0) as OrderProfit 
                into #mdata
                from #temp as t 
                inner join #client as c on t.ClientID=c.ClientId
                where 1=1 {5}

                select * 
	                ,ROW_NUMBER() over (Order by {6}) as __rn
                into #ready
                from #mdata 

                select * from #ready where __rn>{3} and __rn<={4}
                select COUNT(1) from #ready
                select SUM(Number) as Number,Convert(decimal(18,2),SUM(ProductAmount)) as ProductAmount
					,Convert(decimal(18,2),SUM(OrderAmount)) as OrderAmount,Convert(decimal(18,2),SUM(OrderProfit)) as OrderProfit
				from #ready

                drop table #client
                drop table #ready
                drop table #temp
                drop table #mdata

            ", Escape(BeginDate), Escape(EndDate), ProductID, start, end,Condition, OrderBy);
            // Three tables come back: the page of per-line purchase rows with OrderDate cut to its
            // date part, the count of all rows in #ready, and totals of Number, ProductAmount,
            // OrderAmount and OrderProfit over all of them, regardless of start and end.
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
        /// <summary>
        /// 系统详细概况
        /// </summary>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public DataSet GetInfoInTypeThree(string BeginDate, string EndDate)
        {
            var sb = new StringBuilder();
            // The first summary unions two views of #temp. Each line with a level-3 class other
            // than '-1' counts under its merged level-3 label. Each line whose level-1 name is one
            // of the three listed also counts under that level-1 name, so one line can add to two
            // labels. Labels come from the structure table and are left joined to #mdata, so
            // labels without sales show 0. The second summary keys each level-3 label by its
            // grandparent, the level-1 node reached through ParentID twice, and matches #ddata on
            // both label and level-1 name.
            sb.AppendFormat(@"  
                declare @BeginDate varchar(50)='{0}'
                declare @EndDate varchar(50)=DateAdd(DAY,1,'{1}')
 
                select d.OrderID,d.ProductID,d.Number,(d.Number*d.Amount*-1) as OrderAmount,o.OrderDate,o.ClientID 
	                ,isnull(p.PurchasePrice,0) as ProductPrice,p.ProductType,p.ProductName
	                ,p.Classification1,p.Classification2,p.Classification3,p.Classification4
	                ,ISNULL(s1.StructName,'') Classification1Name,ISNULL(s2.StructName,'') Classification2Name,ISNULL(s3.StructName,'') Classification3Name
	                ,ISNULL(s4.StructName,'') Classification4Name
                into #temp
                from School_Order_Dtl as d
                inner join School_Order as o on d.OrderID=o.OrderID
                left join Fenvobex_Product as p on d.ProductID=p.ProductID
                left join Fenvobex_Product_Struct as s1 on s1.StructID=p.Classification1
                left join Fenvobex_Product_Struct as s2 on s2.StructID=p.Classification2
                left join Fenvobex_Product_Struct as s3 on s3.StructID=p.Classification3
                left join Fenvobex_Product_Struct as s4 on s4.StructID=p.Classification4
                where d.Amount<0 and p.Classification1 is not null and p.Classification1!='-1' and o.OrderDate is not null
	                and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate

                select ClassificationName,SUM(OrderAmount) as OrderAmount
                into #mdata
                from (
	                select t.OrderAmount,t.Classification3
		                ,(case when t.Classification3Name='老师系统' or t.Classification3Name='学生系统' then '系统' 
			                else t.Classification3Name end)+'类' as ClassificationName 
	                from #temp as t
	                where t.Classification3<>'-1'
	                union all
	                select t.OrderAmount,t.Classification1
	                ,Classification1Name ClassificationName 
	                from #temp as t
	                where t.Classification1Name in ('通用系统类','服务类','周边类')
                ) as t
                group by ClassificationName

                select t.StructName,Convert(decimal(18,2),ISNULL(m.OrderAmount,0)) as OrderAmount 
                from (
	                select distinct (case when StructName='老师系统' or StructName='学生系统' then '系统' else StructName end)+'类' as StructName
	                from Fenvobex_Product_Struct where [Level]=3
	                union all
	                select StructName
	                from Fenvobex_Product_Struct where [Level]=1 and StructName in ('通用系统类','服务类','周边类')
                ) as t
                left join #mdata as m on t.StructName=m.ClassificationName

                select t.ClassificationName, Classification1Name,SUM(OrderAmount) as OrderAmount
                into #ddata
                from (
	                select OrderAmount,Classification1Name
		                ,(case when t.Classification3Name='老师系统' or t.Classification3Name='学生系统' then '系统' 
			                 else t.Classification3Name end)+'类' as ClassificationName 
	                from #temp as t 
                ) as t 
                group by t.ClassificationName, Classification1Name

                select t.StructName,t.StructName2,Convert(decimal(18,2),ISNULL(d.OrderAmount,0)) as OrderAmount
                from (
	                select distinct   (case when s.StructName='老师系统' or s.StructName='学生系统' then '系统' else s.StructName end)+'类' as StructName
		                ,p2.StructName as StructName2
	                from Fenvobex_Product_Struct as s 
	                left join Fenvobex_Product_Struct as p1 on s.ParentID=p1.StructID
	                left join Fenvobex_Product_Struct as p2 on p1.ParentID=p2.StructID
	                where s.[Level]=3
                ) as t
                left join #ddata as d on t.StructName=d.ClassificationName and t.StructName2=d.Classification1Name

                drop table #mdata
                drop table #temp
                drop table #ddata 
            ", Escape(BeginDate), Escape(EndDate));

            // Two tables are returned: the totals per label, then the per-label, per-level-1
            // breakdown; neither query has an order by, so row order is not fixed.
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
        /// <summary>
        /// 系统详细概况
        /// </summary>
        /// <param name="StructName"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <returns></returns>
        public DataSet GetDetailInTypeThree(string StructName, string BeginDate, string EndDate, string Condition, int start, int end, string OrderBy)
        {
            var sb = new StringBuilder();
            // Only lines whose level-3 name contains 系统 are used, both for #ddata and for the
            // product list. {2} must be a merged label exactly as GetStructThreeList returns it,
            // suffix included, because it is compared after relabelling. The breakdown lists every
            // level-1 grandparent of that label in StructID order, with 0 where nothing sold. {5}
            // Condition filters the grouped product rows, so unlike in GetDetailInTypeOne it sees
            // summed OutNum and OrderProfit. {6} orders ROW_NUMBER.
            sb.AppendFormat(@"  
                declare @BeginDate varchar(50)='{0}'
                declare @EndDate varchar(50)=DateAdd(DAY,1,'{1}')
 
                select d.OrderID,d.ProductID,d.Number,(d.Number*d.Amount*-1) as OrderAmount,o.OrderDate,o.ClientID 
	                ,isnull(p.PurchasePrice,0) as ProductPrice,p.ProductType,p.ProductName
	                ,p.Classification1,p.Classification2,p.Classification3,p.Classification4
	                ,ISNULL(s1.StructName,'') Classification1Name,ISNULL(s2.StructName,'') Classification2Name,ISNULL(s3.StructName,'') Classification3Name
	                ,ISNULL(s4.StructName,'') Classification4Name
                into #temp
                from WX.dbo.School_Order_Dtl as d
                inner join School_Order as o on d.OrderID=o.OrderID
                left join Fenvobex_Product as p on d.ProductID=p.ProductID
                left join Fenvobex_Product_Struct as s1 on s1.StructID=p.Classification1
                left join Fenvobex_Product_Struct as s2 on s2.StructID=p.Classification2
                left join Fenvobex_Product_Struct as s3 on s3.StructID=p.Classification3
                left join Fenvobex_Product_Struct as s4 on s4.StructID=p.Classification4
                where d.Amount<0 and p.Classification1 is not null and p.Classification1!='-1' and o.OrderDate is not null
	                and o.OrderDate>=@BeginDate and o.OrderDate<@EndDate

                select t.ClassificationName, Classification1Name,SUM(Number) as OutNum,SUM(OrderAmount) as OrderAmount
                into #ddata
                from (
	                select OrderAmount,Classification1Name,Number
		                ,(case when t.Classification3Name='老师系统' or t.Classification3Name='学生系统' then '系统' 
			                 else t.Classification3Name end)+'类' as ClassificationName 
	                from #temp as t 
                    where t.Classification3Name like '%系统%'
                ) as t 
                group by t.ClassificationName, Classification1Name

                select t.*,ISNULL(d.OutNum,0) as OutNum,Convert(decimal(18,2),ISNULL(d.OrderAmount,0)) as OrderAmount
                from (
	                select distinct   (case when s.StructName='老师系统' or s.StructName='学生系统' then '系统' else s.StructName end)+'类' as StructName
		                ,p2.StructName as StructName2, p2.StructID
	                from Fenvobex_Product_Struct as s 
	                left join Fenvobex_Product_Struct as p1 on s.ParentID=p1.StructID
	                left join Fenvobex_Product_Struct as p2 on p1.ParentID=p2.StructID
	                where s.[Level]=3 
                ) as t
                left join #ddata as d on t.StructName=d.ClassificationName and t.StructName2=d.Classification1Name
                where 1=1 and t.StructName='{2}'
                order by t.StructID

                select * 
                into #ldata
                from (
	                select ltrim(rtrim(ProductID)) as ProductID,ProductName,Classification1Name,ProductType
		                ,SUM(OutNum) as OutNum,Convert(decimal(18,2),SUM(ProductAmount)) as ProductAmount
		                ,Convert(decimal(18,2),SUM(OrderAmount)) as OrderAmount,Convert(decimal(18,2),SUM(OrderProfit)) as OrderProfit 
	                from (
		                select ProductID,ProductName,Classification1Name,ProductType
			                ,Number as OutNum,Number*ProductPrice as ProductAmount,OrderAmount
			                ,OrderAmount-Number*ProductPrice as OrderProfit
		                from #temp
                        where Classification3Name like '%系统%'
	                ) as t
	                group by ProductID,ProductName,Classification1Name,ProductType
                ) as t where 1=1 {5}

                select * 
	                ,ROW_NUMBER() over (order by {6} ) as __rn
                into #ready
                from #ldata
 
                select * from #ready where __rn>{3} and __rn<={4}
                select COUNT(1) from #ready
                select SUM(OutNum) as OutNum,Convert(decimal(18,2),SUM(ProductAmount)) as ProductAmount
					,Convert(decimal(18,2),SUM(OrderAmount)) as OrderAmount,Convert(decimal(18,2),SUM(OrderProfit)) as OrderProfit
				from #ready

                drop table #ddata
                drop table #temp
                drop table #ready
                drop table #ldata 
            ", Escape(BeginDate), Escape(EndDate), Escape(StructName), start, end,Condition, OrderBy);

            // Four tables come back: the per-level-1 breakdown for the label, the page, the row
            // count of #ready and the totals over all filtered products.
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
        /// <summary>
        /// 获取产品一级类
        /// </summary>
        /// <returns></returns>
        public DataSet GetStructOneList()
        {
            var sb = new StringBuilder();
            // Lists every level-1 class in StructID order; these are the level-1 IDs that
            // GetDetailInTypeOne compares StructID against.
            sb.AppendFormat(@"   
                select StructID,StructName from WX.dbo.Fenvobex_Product_Struct where [Level]=1
                order by StructID 
            ");
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
        /// <summary>
        /// 获取产品二级类
        /// </summary>
        /// <returns></returns>
        public DataSet GetStructSecList(string Condition)
        {
            var sb = new StringBuilder();
            // Condition is appended after the [Level]=2 test, so it must be empty or begin with
            // and, for example a ParentID filter that lists one level-1 node's children.
            sb.AppendFormat(@"  
               select StructID,StructName from WX.dbo.Fenvobex_Product_Struct where [Level]=2
                {0}
                order by StructID 
            ",Condition);
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
        /// <summary>
        /// 获取产品三级类
        /// </summary>
        /// <returns></returns>
        public DataSet GetStructThreeList()
        {
            var sb = new StringBuilder();
            // Builds the same merged labels that GetInfoInTypeThree and GetDetailInTypeThree
            // build: the two named level-3 names are folded into one, and the suffix is appended.
            // A value from this list can therefore be passed as StructName, and distinct removes
            // the duplicate the merge creates.
            sb.AppendFormat(@"  
                select distinct (case when StructName='老师系统' or StructName='学生系统' then '系统' else StructName end)+'类' as StructName
                from WX.dbo.Fenvobex_Product_Struct where [Level]=3
            ");
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
        /// <summary>
        /// 获取客户名称
        /// </summary>
        /// <returns></returns>
        public DataSet GetClientList()
        {
            var sb = new StringBuilder();
            // Only clients whose ClientStatus is 'on' are listed, ordered by UserName;
            // GetSingleBuyInfo joins all clients regardless of status.
            sb.AppendFormat(@"  
               select a.ClientId,a.UserName,a.ClientName from IAS.dbo.Fenvobex_Client as a
                where a.ClientStatus='on'
                order by a.UserName 
            ");
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
        /// <summary>
        /// 获取产品类型
        /// </summary>
        /// <returns></returns>
        public DataSet GetProductType()
        {
            var sb = new StringBuilder();
            // Returns distinct product types across every product, with no date or sales filter
            // and no ordering.
            sb.AppendFormat(@"  
               select distinct ProductType from WX.dbo.Fenvobex_Product
            ");
            return SQLHelper.ExecuteDataset(sb.ToString());
        }
    }
}
