/*
 * Builds T-SQL text for online course orders and runs it through SQLHelper, returning multi-table
 * DataSets for product lists, paged order lists, follow-up records, course rights and product
 * lookups. Each query method formats its arguments into a script with string.Format and sends the
 * whole script in one ExecuteDataset call, so one call can return several result tables. Paged
 * methods number rows with ROW_NUMBER into temp tables, return the requested slice plus a total
 * count, and drop the temp tables at the end. School-scoped queries read SchoolID from the user
 * info passed to the constructor, and ExtSql runs caller-supplied statements inside the caller's
 * transaction.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using DALMERO.DAL.Base;
using DALMERO.Utility;
using DALMERO;
using DALMERO.Infrastructure.Utility.App;


namespace DALMERO.DAL.Module
{
    /// <summary>
    /// Query methods that filter by school cast CurrentUserInfo to BasicUserInfo, so they throw
    /// InvalidCastException when the user info given here is of another type.
    /// </summary>
    public class OrderOnLineDAO : BaseWSDAO
    {
        public OrderOnLineDAO(WSUserInfo pUserInfo)
            :
            base(pUserInfo) { }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted T-SQL literal; for example
        /// O'Neil becomes O''Neil. Null stays null, and string.Format writes a null argument as an
        /// empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region 线上课程
        /// <summary>
        /// Condition is appended right after the WHERE clause, so it must begin with a connector
        /// such as "and". A null Condition adds nothing, and a missing price comes back as 0.
        /// </summary>
        public DataSet GetProductOL(string Condition)
        {
            var sql = string.Format(@"  
                select ProductID,ProductName,ProductDuration,SeriesID,ProductPicUrl
	                ,isnull(ProductPrice,0) as ProductPrice
                   -- ,0.01 as ProductPrice
	                ,ISNULL(PurchasePrice,0) as CostPrice
                from WX.dbo.Fenvobex_Product 
                where ProductStatus='valid' and SeriesID is not null and SeriesID!='' 
                    {0}
                ", Condition);
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion

        #region 订单   
        /// <summary>
        /// Returns three tables: the page of paid orders, the total count before paging, and the
        /// detail lines for the orders on that page only. Rows are kept when start &lt; row number
        /// &lt;= end, so start 20 and end 30 gives rows 21 to 30.
        /// </summary>
        public DataSet GetStudentOrderList( string StudentID,string BeginDate,string EndDate, int start, int end)
        {
            // The end date gets one day added and is compared with "<", so orders at any time on
            // the end day itself are included.
            var sql = string.Format(@"  
                Declare @StudentID varchar(50)='{0}'
                Declare @BeginDate varchar(50)='{1}'
                Declare @EndDate varchar(50)=dateadd(day,1,'{2}')

                select ms61.TID,ms61.OrderNo,Convert(varchar(20),ms61.OrderDate,120) as OrderDate
	                ,ms61.IsPay,ms61.OrderAmount,Convert(varchar(20),ms61.PayDate,120) as PayDate
	                ,ROW_NUMBER() over (Order by ms61.OrderDate desc) as __rn
                into #temp
                from MS61_OrderOnline as ms61 
                where ms61.IsDelete=0 and StudentID=@StudentID 
	                and ms61.OrderDate>=@BeginDate
	                and ms61.OrderDate<@EndDate and ms61.IsPay=1

                select * into #ready from #temp where __rn>{3} and __rn<={4}

                select * from #ready
                select COUNT(1) from #temp

                select d.TID,d.OrderID,d.BuyNum,d.BuyPrice,d.ProductID,d.ProductName
	                ,p.ProductDuration,p.ProductPicUrl
                from TS61_01_OrderDetail as d 
                left join WX.dbo.Fenvobex_Product as p on d.ProductID=p.ProductID
                where d.OrderID in (select TID from #ready)

                drop table #ready
                drop table #temp

                ", SqlText(StudentID), SqlText(BeginDate), SqlText(EndDate), start, end );
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        #endregion

        #region 订单 教务后台
        /// <summary>
        /// Returns the page of paid orders, the total count after Condition, and the summed
        /// OrderAmount over all filtered rows, not just the page.
        /// </summary>
        public DataSet GetOrderOLList(string Condition,string BeginDate, string EndDate, int start, int end)
        {
            // DISTINCT collapses the duplicate order rows produced by joining each order to its
            // several detail lines. The OrderDate numbered by ROW_NUMBER is already a style 120
            // string, and that format sorts in date order. Products is built by joining "name *
            // quantity" texts with commas through FOR XML PATH, and STUFF removes the leading
            // comma; ",A * 2,B * 1" becomes "A * 2,B * 1".
            var sql = string.Format(@"  
                 declare @BeginDate varchar(50)='{0}'
                 declare @EndDate varchar(50)=DateAdd(day,1,'{1}')

                 select distinct a.TID,a.OrderNo,Convert(varchar(19),a.OrderDate,120) as OrderDate,a.OrderAmount
	                ,a.IsPay,Convert(varchar(19),a.PayDate,120) as PayDate
	                ,a.StudentID,s.StudentName,s.Gardian_Tel as PhoneNo 
	                ,m.ClientName
                 into #temp
                 from MS61_OrderOnline as a
                 left join TS61_01_OrderDetail as t on a.TID=t.OrderID
                 left join WX.dbo.Fenvobex_Student as s on a.StudentID=s.StudentID
                 left join MS02_SchoolInfo as m on s.ClientId=m.TID
                 where a.IsDelete=0 and a.IsPay=1 and a.OrderDate>=@BeginDate and a.OrderDate<@EndDate

                 select OrderID,ProductName+' * '+Convert(varchar(10),BuyNum) as Products 
                 into #pro
                 from TS61_01_OrderDetail as t where t.OrderID in (select TID from #temp)
  
                 select * 
	                ,ROW_NUMBER() over (Order by t.OrderDate desc) as rn
                 into #ready
                 from (
	                 select r.*,t.Products  
	                 from #temp as r
	                 left join (
		                 select OrderID,( STUFF(( 
			                select ',' + Products 
			                from #pro WHERE OrderID = c.OrderID
			                FOR XML PATH('')), 1, 1, '') )  as Products    
		                from #pro as c
		                group by OrderID
	                ) as t on r.TID=t.OrderID
                ) as t where 1=1 {4}
 
                select * from #ready where rn>{2} and rn<={3}
     
                select COUNT(1) from #ready

                select isnull(sum(OrderAmount),0) as AllOrderAmount from #ready

                drop table #pro
                drop table #ready
                drop table #temp 
                ", SqlText(BeginDate), SqlText(EndDate), start, end, Condition);
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion

        /// <summary>
        /// Works like GetOrderOLList but limits orders to the current user's school, keeps any
        /// nonzero IsPay, and adds follow-up data. It returns only the page and the count.
        /// </summary>
        public DataSet GetOrderOLToFollow(string Condition, string BeginDate, string EndDate, int start, int end)
        {
            // IsFollow is the number of non-deleted follow records, not a flag; FollowStatus takes
            // its first label only when that count is 0. LastFollowContent is the newest
            // non-deleted follow content, or null if the order has none.
            var sql = string.Format(@"  
                 declare @BeginDate varchar(50)='{0}'
                 declare @EndDate varchar(50)=DateAdd(day,1,'{1}')

				 select TID as OrderID,OrderNo,OrderDate,OrderAmount,IsPay,PayDate
					,OpenName,PhoneNo,[Address],IsFollow,TransactionID
					,case when IsFollow=0 then '未跟进' else '已跟进' end as FollowStatus
					,LastFollowContent  
				 into #temp
				 from (
					 select distinct a.TID,a.OrderNo,Convert(varchar(19),a.OrderDate,120) as OrderDate,a.OrderAmount
						,a.IsPay,Convert(varchar(19),a.PayDate,120) as PayDate
						,a.OpenName,a.PhoneNo,a.[Address],a.TransactionID
						,(select count(1) from TS61_02_OrderFollow as f where f.IsDelete=0 and f.OrderID=a.TID) as IsFollow
						,(select top 1 Content from TS61_02_OrderFollow as f 
							where f.IsDelete=0 and f.OrderID=a.TID 
							order by CreateDateTime desc) as LastFollowContent 
					 from MS61_OrderOnline as a
					 left join TS61_01_OrderDetail as t on a.TID=t.OrderID 
					 where a.IsDelete=0 and a.IsPay<>0
						and a.SchoolID='{2}'
						and a.OrderDate>=@BeginDate and a.OrderDate<@EndDate
				 ) as t
				  
				 select OrderID,ProductName+' * '+Convert(varchar(10),BuyNum) as Products 
                 into #pro
                 from TS61_01_OrderDetail as t where t.OrderID in (select OrderID from #temp)

				 select * 
	                ,ROW_NUMBER() over (Order by t.OrderDate desc) as rn
                 into #ready
                 from (
	                 select r.*,t.Products  
	                 from #temp as r
	                 left join (
		                 select OrderID,( STUFF(( 
			                select ',' + Products 
			                from #pro WHERE OrderID = c.OrderID
			                FOR XML PATH('')), 1, 1, '') )  as Products    
		                from #pro as c
		                group by OrderID
	                ) as t on r.OrderID=t.OrderID
                ) as t where 1=1 {5}

                select * from #ready where rn>{3} and rn<={4}
     
                select COUNT(1) from #ready
				   
                drop table #temp 
				drop table #pro
				drop table #ready
                ", SqlText(BeginDate), SqlText(EndDate), ((BasicUserInfo)CurrentUserInfo).SchoolID, start, end, Condition);
            return SQLHelper.ExecuteDataset(sql.ToString());
        }

        #region 订单跟进
        /// <summary>
        /// Returns one page of non-deleted follow records for an order, newest first, with the
        /// creator's name. It also returns the total count. The name is null when no contact person
        /// matches.
        /// </summary>
        public DataSet GetFollowList(string OrderID, int start, int end)
        {
            var sql = string.Format(@"  
                
				select TID,Content 
					,Convert(varchar(16),CreateDateTime,120) as CreateDateTime
					,p.RealName as PersonName
					,ROW_NUMBER() over (order by t.CreateDateTime desc) as rn  
				into #temp
				from TS61_02_OrderFollow as t
				left join IAS.dbo.Fenvobex_ContactPerson as p on t.CreatePersonID=p.ContactPersonId
				where IsDelete=0 and OrderID='{0}'

				select * from #temp where rn>{1} and rn<={2}
                select count(1) from #temp
				drop table #temp
                ", SqlText(OrderID),start, end);
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion

        #region 订单数据处理
        /// <summary>
        /// The transaction must be a SqlTransaction or the cast throws. The caller owns the
        /// transaction and is responsible for commit or rollback.
        /// </summary>
        public void ExtSql(string sql,SqlParameter[]paras,IDbTransaction pTran)
        {
            SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), paras);
        }
        #endregion

        #region 获取订单的课程,用于激活课程
        /// <summary>
        /// Sums ProductDuration per product and series over the order's detail lines, so two lines
        /// of the same product with duration 12 give 24. BuyNum plays no part in the sum. An
        /// unknown order yields no rows, and an order without details yields one row of nulls.
        /// </summary>
        public DataSet GetSeriesByOrderID(string OrderID)
        {
            var sql = string.Format(@"   
				select ProductID, SeriesID,sum(ProductDuration) as ProductDuration
				from (
					select d.ProductID,p.SeriesID,p.ProductDuration as ProductDuration
					from MS61_OrderOnline as a
					left join TS61_01_OrderDetail as d on a.TID=d.OrderID
					left join WX.dbo.Fenvobex_Product as p on d.ProductID=p.ProductID
					where a.TID='{0}'
				) as t
                group by t.ProductID,t.SeriesID
                
                ", SqlText(OrderID));
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion

        #region 获取学生课程
        public DataSet GetStudentSeries(string PhoneNo)
        {
            // If no student has this username, @StudentID stays empty and the StudentID<>''
            // filters return no rows. If several match, the SELECT assignment keeps one of them.
            // EndDate is a yyyy-mm-dd string, so the descending sort is newest first.
            var sql = string.Format(@"   
				declare @StudentID varchar(50)=''
                select @StudentID=s.StudentID--,s.UserName,s.StudentName 
                from WX.dbo.Fenvobex_Student as s 
                where Username='{0}'
                
                select * 
                from (
                    select StudentID,SeriesID,Convert(varchar(10),EndDate,120) as EndDate 
                    from MS53_StudentCourseRight where IsDelete=0 and StudentID=@StudentID and StudentID<>''
                    union all
                    select StudentID,CourseID as SeriesID,Convert(varchar(10),UseTime,120) as EndDate 
                    from WX.dbo.tbl_Product_Student where StudentID=@StudentID and StudentID<>''
                ) as t order by t.EndDate desc
                ", SqlText(PhoneNo));
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取订单详情,用于处理订单
        /// <summary>
        /// Returns two tables, the order header and its detail lines. The same escaped OrderID
        /// fills both {0} placeholders, and both amounts are rounded to two decimals.
        /// </summary>
        public DataSet GetOrderByID(string OrderID)
        {
            var sql = string.Format(@"  
                
                select ms61.TID,ms61.OrderNo,Convert(varchar(20),ms61.OrderDate,120) as OrderDate
	                ,ms61.IsPay,Convert(decimal(18,2),ms61.OrderAmount) as OrderAmount
                    ,Convert(varchar(20),ms61.PayDate,120) as PayDate 
                from MS61_OrderOnline as ms61 
                where ms61.IsDelete=0 and TID='{0}'
 
                select d.TID,d.OrderID,d.BuyNum,Convert(decimal(18,2),d.BuyPrice) as BuyPrice,d.ProductID,d.ProductName
	                ,p.ProductDuration,p.ProductPicUrl
                from TS61_01_OrderDetail as d 
                left join WX.dbo.Fenvobex_Product as p on d.ProductID=p.ProductID
                where d.OrderID='{0}'
  
                ", SqlText(OrderID));
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 检查学生课程
        /// <summary>
        /// Callers can treat an empty result table as the student not yet holding this course.
        /// </summary>
        public DataSet CheckStudentSeries(string StudentID, string SeriesID)
        {
            var sql = string.Format(@"  
                
                select * from WX.dbo.tbl_Product_Student where StudentID='{0}' and CourseID='{1}'
  
                ", SqlText(StudentID), SqlText(SeriesID));
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 检查手机号
        /// <summary>
        /// The lookup is limited to students whose ClientId equals the current user's SchoolID. The
        /// same username under another school is not found.
        /// </summary>
        public DataSet CheckStudentUsername(string Username)
        {
            var sql = string.Format(@"   
               select StudentID,Username from WX.dbo.Fenvobex_Student where ClientId='{0}' and
                    UserName='{1}' 
                ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, SqlText(Username));
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion

        #region 获取课程资料
        public DataSet GetResProduct(string ProductID)
        {
            // If the school row is missing, the SELECT assignment leaves @IsWhiteList at 0 and the
            // stored price is shown. A nonzero flag forces the price to 0.
            var sql = string.Format(@"
                declare @IsWhiteList int=0
                select @IsWhiteList=isnull(IsWhiteList,0) from WSchool.dbo.MS02_SchoolInfo 
                where TID='{1}'

                select ProductID,ProductName,ProductDuration
	                ,case when @IsWhiteList=0 then ProductPrice else 0 end as ProductPrice
                from WX.dbo.Fenvobex_Product   
                where ProductID='{0}' 
                ",SqlText(ProductID),((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取老师课程资料
        public DataSet GetProductForTeacher(string Condition)
        {
            // ProductNumber counts the current school's unused rights of one product type for each
            // product. The filter on p.ProductStatus drops unmatched products, so that left join
            // acts as an inner join. The inner join on subject drops directories with no subject.
            // Directories without a matching type get a fallback label. The second result set
            // lists the type keys and values plus an extra row with key 0 and that same fallback
            // label.
            var sql = string.Format(@"
                select * 
                from (
                    select s.ProductID,s.ChineseName,s.EnglishName,s.DirectoryPhoto
				        ,isnull(p.ProductDuration,0) as ProductDuration
				        ,isnull(scm01.Value,'其他') as ResourcesTypeName
				        ,isnull((select COUNT(1) from School_Order_Right 
					        where ClientID='{0}' 
				             and IsUse='N' and ProductType='老师版' and ProductID=s.ProductID),0) as ProductNumber 
                        ,ss.SubjectSort 
                    from WX.dbo.CMS_T_Directory s    
                    left join WX.dbo.Fenvobex_Product p on s.ProductID = p.ProductID
                    inner join WX.dbo.CMS_T_Subject ss on ss.SubjectID=s.SubjectID
	                 left join WSchool.dbo.SCM01_SystemKeyInfo as scm01 on s.ResourcesType=scm01.[Key] and scm01.CodeCategory='S004'
			                and scm01.IsDelete=0 and scm01.IsEnabled=1 and scm01.[Language]='CN'
                     where 1=1 and s.DirectoryStatus=1 and p.ProductStatus='valid' and DirectoryID not in (10036,10033,10034,10028) 
                ) as t where 1=1 {1}
                order by t.SubjectSort

                  select [Key],Value into #temp from WSchool.dbo.SCM01_SystemKeyInfo where CodeCategory='S004'  order by sort   
 
                    select * from #temp 
                    union all
                    select 0,'其他'

                    drop table #temp
                ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID, Condition);
            return SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
    }
}
