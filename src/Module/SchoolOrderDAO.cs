/*
 * Reads and writes a school's account records and student orders through SQL Server. Account and
 * student-list queries are scoped to the school ID of the current user. Read methods build T-SQL
 * text with string formatting and return every result set of the batch as tables of one DataSet.
 * Write methods use SqlParameter arrays. Each writer runs on the caller's transaction when one is
 * given, so AddStudent, AddOrder, AddReceivable and AddReceipts can be chained in one unit.
 * AddReceivable returns the ID that AddReceipts stores, and DeleteOrderCaptial follows that same
 * link to flag both rows.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL.Module
{
    /// <summary>
    /// Most methods read SchoolID or PersonID from CurrentUserInfo cast to BasicUserInfo, so the
    /// user info must be of that type or the cast throws InvalidCastException.
    /// </summary>
    public class SchoolOrderDAO : BaseWSDAO
    {
        public SchoolOrderDAO(DALMERO.Utility.WSUserInfo pUserInfo)
            : base(pUserInfo)
        { }

        /// <summary>
        /// Returns one row summing the school's account: latest balance, deposit totals split into
        /// three buckets, and total deductions.
        /// </summary>
        public DataSet GetAccHead()
        {
            // The balance is the CurrentBalance of the most recent School_Order by CreateDate, not
            // a result of the sums below.
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.AppendFormat(@"  
                declare @AccountMoney decimal(18,2)=0   ---账户余额
                declare @SumChongZhi decimal(18,2)=0    ---累积充值
                declare @SumGouWu decimal(18,2)=0       ---累积购物金额
                declare @SumYouhui decimal(18,2)=0      ---累积优惠券
                declare @SumJiameng decimal(18,2)=0     ---累积项目加盟金
                declare @MinuMoney decimal(18,2)=0      ---累积扣款金额
                declare @SchoolID varchar(50)='{0}'                

                select top 1 @AccountMoney=Convert(decimal(18,2),CurrentBalance) from WX.dbo.School_Order
                where ClientID=@SchoolID order by CreateDate desc

                select SUM(DoAmount) as DoAmount, RechargeType
                into #add
                from (
	                select s.OrderID,s.CreateDate,s.OrderDate,s.OrderType
		                ,abs(d.Amount*d.Number) as DoAmount,d.RechargeType 
	                from WX.dbo.School_Order as s
	                left join WX.dbo.School_Order_Dtl as d on s.OrderID=d.OrderID
	                where s.ClientID=@SchoolID
		                and s.OrderType='打款' 
	                union all
	                select s.OrderID,s.CreateDate,s.OrderDate,s.OrderType
		                ,abs(d.Amount*d.Number) as DoAmount,7 as RechargeType 
	                from WX.dbo.School_Order as s
	                left join WX.dbo.School_Order_Special as d on s.OrderID=d.OrderID
	                where s.ClientID=@SchoolID
		                and s.OrderType='打款'  
                ) as t
                group by RechargeType
 
                select @SumChongZhi=Convert(decimal(18,2),SUM(DoAmount)) from #add   
                select @SumGouWu=Convert(decimal(18,2),SUM(DoAmount)) from #add where RechargeType in (1,2,7)
                select @SumYouhui=Convert(decimal(18,2),SUM(DoAmount)) from #add where RechargeType in (3)
                select @SumJiameng=Convert(decimal(18,2),SUM(DoAmount)) from #add where RechargeType in (4,5,6)
 
                select @MinuMoney=Convert(decimal(18,2),SUM(DoAmount)) 
                from (
	                select s.OrderID,s.CreateDate,s.OrderDate,s.OrderType
		                ,abs(d.Amount*d.Number) as DoAmount,d.RechargeType 
	                from WX.dbo.School_Order as s
	                left join WX.dbo.School_Order_Dtl as d on s.OrderID=d.OrderID
	                where s.ClientID=@SchoolID
		                and s.OrderType='扣款'  
                ) as t

                select isnull(@SumChongZhi,0) as SumChongZhi,isnull(@SumGouWu,0) as SumGouWu
	                ,isnull(@SumYouhui,0) as SumYouhui,isnull(@SumJiameng,0) as SumJiameng 
	                ,isnull(@MinuMoney,0) as MinuMoney,isnull(@AccountMoney,0) as AccountMoney 
                drop table #add

            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            // Only the last select returns rows, so the DataSet holds a single table with
            // SumChongZhi, SumGouWu, SumYouhui, SumJiameng, MinuMoney and AccountMoney.
            return SQLHelper.ExecuteDataset(sqlstr.ToString());
        }

        /// <summary>
        /// Pages through the school's orders newest first. It also returns the total count and the
        /// summed amount of all matching rows, not just the rows on the page.
        /// </summary>
        public DataSet GetAccOrderList(string Condition, int start, int end)
        {
            StringBuilder sqlstr = new StringBuilder();
            // Deduction orders ('扣款') that contain a P379 or P380 line with zero amount are
            // collected into #err first and left out of the list. DoAmount is the balance change
            // CurrentBalance minus AccountBalance, so 150 after and 100 before gives 50. Condition
            // is inserted verbatim after "where 1=1" and works on the derived columns, so it must
            // be empty or begin with "and". ROW_NUMBER is computed after that filter, so numbering
            // and count cover only matching rows.
            sqlstr.AppendFormat(@"  
                select distinct s.OrderID 
                into #err
                from WX.dbo.School_Order as s
                inner join WX.dbo.School_Order_Dtl as d on s.OrderID=d.OrderID
                where s.ClientID='{0}'
	                and d.ProductID in ('P379','P380') and s.OrderType='扣款'
	                and d.Amount*d.Number=0

                select * 
	                ,ROW_NUMBER() over (Order by CreateDate desc) as rn
                into #temp
                from (
	                select OrderID,Convert(varchar(10),OrderDate,120) as OrderDate
		                ,OrderType,Convert(decimal(18,2),CurrentBalance-AccountBalance) as DoAmount
		                ,Convert(decimal(18,2),CurrentBalance) as CurrentBalance
		                ,Convert(varchar(16),CreateDate,120) as CreateDate 
	                from WX.dbo.School_Order where ClientID='{0}' 
                        and OrderID not in (select OrderID from #err)
                ) as t
                where 1=1 {1}

                select * from #temp where rn>{2} and rn<={3}

                select COUNT(1) from #temp
                select Convert(decimal(18,2),isnull(sum(DoAmount),0)) from #temp

                drop table #temp
                drop table #err
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID,Condition,start,end);
            // Paging keeps rows with rn > start and rn <= end. For example, start 0 and end 20
            // return rows 1 to 20. The DataSet holds three tables: the page, the count and the
            // sum.
            return SQLHelper.ExecuteDataset(sqlstr.ToString());
        }

        /// <summary>
        /// Lists the lines of one order from both School_Order_Dtl and School_Order_Special. Both
        /// halves of the union must keep the column order Number, DoAmount, Notes, ProductName.
        /// </summary>
        public DataSet GetAccOrderDetail(string OrderID)
        {
            StringBuilder sqlstr = new StringBuilder();
            // On deposit ('打款') orders, Number shows as 1 and the name comes from RechargeType: 1
            // or 2 '购物金', 3 '优惠券', 4 or 6 '项目款', 5 '加盟费'. Any other type, and every other order
            // type, takes the product name, or '其他' when no product matches. Special lines always
            // use the product-name rule. Example: a deposit line of 3×20 with type 3 shows Number
            // 1, DoAmount 60 and '优惠券'.
            sqlstr.AppendFormat(@"    
                select case when o.OrderType='打款' then 1 else d.Number end as Number
		            ,Convert(decimal(18,2),(d.Number*d.Amount)) as DoAmount,d.Notes 
		            ,case when o.OrderType='打款' and (d.RechargeType=1 or d.RechargeType=2) then '购物金'
			              when o.OrderType='打款' and (d.RechargeType=3) then '优惠券'
			              when o.OrderType='打款' and (d.RechargeType=4 or d.RechargeType=6) then '项目款'
			              when o.OrderType='打款' and (d.RechargeType=5) then '加盟费'
			              else isnull(p.ProductName,'其他') end as ProductName
	            from WX.dbo.School_Order_Dtl as d
	            inner join WX.dbo.School_Order as o on d.OrderID=o.OrderID
	            left join WX.dbo.Fenvobex_Product as p on d.ProductID=p.ProductID
	            where o.OrderID='{0}'
	            union all
	            select  d.Number,Convert(decimal(18,2),(d.Number*d.Amount)) as DoAmount,d.Notes
		            ,isnull(p.ProductName,'其他') as ProductName
	            from WX.dbo.School_Order_Special as d
	            inner join WX.dbo.School_Order as o on d.OrderID=o.OrderID
	            left join WX.dbo.Fenvobex_Product as p on d.ProductID=p.ProductID
	            where o.OrderID='{0}'
            ", EscapeSqlValue(OrderID));
            return SQLHelper.ExecuteDataset(sqlstr.ToString());
        }

        /// <summary>
        /// Inserts an enabled student for the current school and returns the new GUID used as
        /// StudentID.
        /// </summary>
        public string AddStudent(string StudentName, string Sex, string ParentName, string PhoneNo, string Birthday, IDbTransaction pTran)
        {
            string StudentID = Guid.NewGuid().ToString();

            string sqlstr = @"
                insert into WX.dbo.Fenvobex_Student (StudentID,ClientId,UserName,Password,StudentName
                    ,Sex,Gardian_Name,Gardian_Tel,IsEnabled,Birthday) 
                values(@StudentID,@ClientId,@UserName,@Password,@StudentName
                    ,@Sex,@Gardian_Name,@Gardian_Tel,1,@Birthday)";

            // PhoneNo fills both UserName and Gardian_Tel. A null Birthday is replaced by today's
            // date as yyyy-MM-dd text, while an empty string is passed unchanged.
            SqlParameter[] parms = new SqlParameter[] {
                new SqlParameter("@StudentID", StudentID),
                new SqlParameter("@ClientId", ((BasicUserInfo)this.CurrentUserInfo).SchoolID),
                new SqlParameter("@UserName", PhoneNo),
                new SqlParameter("@Password", "123456"),
                new SqlParameter("@StudentName", StudentName),
                new SqlParameter("@Sex", Sex),
                new SqlParameter("@Gardian_Name", ParentName),
                new SqlParameter("@Gardian_Tel", PhoneNo),
                new SqlParameter("@Birthday",Birthday==null ? DateTime.Now.ToString("yyyy-MM-dd"):Birthday)
            };
            // With a transaction, the insert commits or rolls back together with the order rows
            // written later. Without one, it executes on its own.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlstr.ToString(), parms);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sqlstr.ToString(), parms);
            }

            return StudentID;
        }
        /// <summary>
        /// Creates a Student_Order row and returns the identity from the insert as a string. The
        /// order number is handed back through OrderNo.
        /// </summary>
        public string AddOrder(string StudentID, string OrderType, decimal TotalAmount, string OrderLabel, ref string OrderNo, IDbTransaction pTran)
        {
            // The number comes from p_CreateStudentOrderNo for the current school. It is fetched
            // before the insert because the insert itself returns only the identity.
            OrderNo = Convert.ToString(this.SQLHelper.ExecuteScalar((SqlTransaction)pTran, CommandType.Text, "exec WX.dbo.p_CreateStudentOrderNo '" + ((BasicUserInfo)this.CurrentUserInfo).SchoolID + "'"));

            string returnOrderID = "";

            // The trailing "select @@IDENTITY" makes ExecuteScalar return the identity value
            // generated in this session by the insert.
            string sqlstr = @"
               insert into WX.dbo.Student_Order(OrderNO,SchoolID,StudentID,ChannelID,RecommendPersonID
                            ,OrderType,TotalAmount,RollOutAmount
                            ,ReceivableAmount,NetReceiptsAmount,OrderLabel,CreatePersonID,OrderStatus
                            ,OrderDate,DisAmount) 
                           values(@OrderNO,@SchoolID,@StudentID,@ChannelID,@RecommendPersonID
                            ,@OrderType,@TotalAmount,@RollOutAmount
                            ,@ReceivableAmount,@NetReceiptsAmount,@OrderLabel,@CreatePersonID,@OrderStatus
                            ,@OrderDate,@DisAmount) 
                            select @@IDENTITY";

            // TotalAmount fills TotalAmount, ReceivableAmount and NetReceiptsAmount alike. Channel
            // and recommender are "-1", OrderStatus is "2", and CreatePersonID is the current
            // user's PersonID.
            SqlParameter[] parms = new SqlParameter[] {
                new SqlParameter("@OrderNO", OrderNo),
                new SqlParameter("@SchoolID", ((BasicUserInfo)this.CurrentUserInfo).SchoolID),
                new SqlParameter("@StudentID", StudentID),
                new SqlParameter("@RecommendPersonID", "-1"),
                new SqlParameter("@ChannelID", "-1"),
                new SqlParameter("@OrderType", OrderType),
                new SqlParameter("@TotalAmount", TotalAmount),
                new SqlParameter("@RollOutAmount",SqlDbType.BigInt),
                new SqlParameter("@ReceivableAmount", TotalAmount),
                new SqlParameter("@NetReceiptsAmount", TotalAmount),
                new SqlParameter("@OrderLabel", OrderLabel),
                new SqlParameter("@CreatePersonID", ((BasicUserInfo)this.CurrentUserInfo).PersonID),
                new SqlParameter("@OrderStatus", "2"),
                new SqlParameter("@OrderDate", DateTime.Now.ToString()),
                new SqlParameter("@DisAmount",SqlDbType.BigInt)
            };

            if (pTran!=null)
            {  
                returnOrderID = Convert.ToString(SQLHelper.ExecuteScalar((SqlTransaction)pTran, CommandType.Text, sqlstr.ToString(), parms));
            }
            else
            {  
                returnOrderID = Convert.ToString(SQLHelper.ExecuteScalar(CommandType.Text, sqlstr.ToString(), parms));
            }

            return returnOrderID;
        }
        /// <summary>
        /// Records a receivable of TotalAmount against OrderID with RType 1 and remark '充值', then
        /// returns its new GUID TID. That TID is the ReceiveID that AddReceipts stores and that
        /// DeleteOrderCaptial uses to find the receipts.
        /// </summary>
        public string AddReceivable(string OrderID, decimal TotalAmount, IDbTransaction pTran)
        {
            string ReceiveID = Guid.NewGuid().ToString();

            string sqlstr = @"insert into WX.dbo.School_Receivable (
                                TID,SchoolID,LastUpdateDateTime,IsDelete,OrderID,ReceiveMoney,RType,Remark) 
                            values(
                                @TID,@SchoolID,@LastUpdateDateTime,@IsDelete,@OrderID,@ReceiveMoney,@RType,@Remark)";

           SqlParameter[] parms = new SqlParameter[] {
                new SqlParameter("@TID", ReceiveID),
                new SqlParameter("@SchoolID", ((BasicUserInfo)this.CurrentUserInfo).SchoolID),
                new SqlParameter("@LastUpdateDateTime", DateTime.Now),
                new SqlParameter("@IsDelete", "0"),
                new SqlParameter("@OrderID", OrderID),
                new SqlParameter("@ReceiveMoney", TotalAmount),
                new SqlParameter("@RType", 1),
                new SqlParameter("@Remark", "充值")
            };

            // Uses the caller's transaction when given, so the receivable rolls back with the
            // order on failure.
            if (pTran!=null)
            {  
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlstr.ToString(), parms);
            }
            else
            {  
                SQLHelper.ExecuteNonQuery(CommandType.Text, sqlstr.ToString(), parms);
            }

            return ReceiveID;
        }
        /// <summary>
        /// Records a payment against the receivable named by ReceiveID, with a fresh GUID TID and
        /// remark '充值'. Nothing is returned.
        /// </summary>
        public void AddReceipts(string ReceiveID, decimal PayMoney, string PayAccount, string InvoiceNo, string PayType, IDbTransaction pTran)
        {
            string sqlstr = @"insert into WX.dbo.School_Receipts (
                                TID,SchoolID,LastUpdateDateTime,IsDelete,ReceiveID,TureMoney,IsWriteOff
                                ,Remark,PayType,PayMode,PayAccount,InvoiceNo) 
                            values(
                                @TID,@SchoolID,@LastUpdateDateTime,@IsDelete,@ReceiveID,@TureMoney,@IsWriteOff
                                ,@Remark,@PayType,@PayMode,@PayAccount,@InvoiceNo)";

            // PayType is written to both the PayType and the PayMode column.
            SqlParameter[] parms = new SqlParameter[] {
                new SqlParameter("@TID", Guid.NewGuid().ToString()),
                new SqlParameter("@SchoolID", ((BasicUserInfo)this.CurrentUserInfo).SchoolID),
                new SqlParameter("@LastUpdateDateTime", DateTime.Now),
                new SqlParameter("@IsDelete", "0"),
                new SqlParameter("@ReceiveID", ReceiveID),
                new SqlParameter("@TureMoney", PayMoney),
                new SqlParameter("@IsWriteOff", SqlDbType.BigInt),
                new SqlParameter("@Remark", "充值"),
                new SqlParameter("@PayType", PayType),
                new SqlParameter("@PayMode", PayType),
                new SqlParameter("@PayAccount", PayAccount),
                new SqlParameter("@InvoiceNo", InvoiceNo)
            };

            if (pTran!=null)
            {  
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlstr.ToString(), parms);
            }
            else
            {  
                SQLHelper.ExecuteNonQuery(CommandType.Text, sqlstr.ToString(), parms);
            }
        }
        /// <summary>
        /// Removes an order: the Student_Order row is deleted outright, while the capital, receipt
        /// and receivable rows tied to it are only flagged IsDelete=1.
        /// </summary>
        public void DeleteOrderCaptial(string OrderID, IDbTransaction pTran)
        {
            // Receipts are found through School_Receivable.TID = School_Receipts.ReceiveID, the
            // link AddReceivable and AddReceipts set up. The capital table is in the WSchool
            // database, not WX. No school filter applies, so OrderID alone selects the rows.
            // Passing a transaction keeps all four statements together.
            string sqlstr = @"
                Delete from WX.dbo.Student_Order where OrderID=@OrderID
                update WSchool.dbo.MS28_StudentCapital set IsDelete=1 where OrderID=@OrderID
                update WX.dbo.School_Receipts set IsDelete=1 where ReceiveID in (select TID from WX.dbo.School_Receivable where OrderID=@OrderID)
                update WX.dbo.School_Receivable set IsDelete=1 where OrderID=@OrderID
            ";

            SqlParameter[] parms = new SqlParameter[] {
                new SqlParameter("@OrderID", OrderID)
            };

            if (pTran!=null)
            {  
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sqlstr.ToString(), parms);
            }
            else
            {  
                SQLHelper.ExecuteNonQuery(CommandType.Text, sqlstr.ToString(), parms);
            }
        }
        /// <summary>
        /// Returns one row per distinct pair of student name and OpenID. The inner join gives no
        /// rows when the student has no entry in Fenvobex_WeiXinUser_StudentUser.
        /// </summary>
        public DataSet GetStudentWeChatInfo(string StudentID)
        {
            StringBuilder sqlstr = new StringBuilder();
            sqlstr.AppendFormat(@"  
              select distinct s.StudentName,ws.OpenID
                from WX.dbo.Fenvobex_Student s
                inner join WX.dbo.Fenvobex_WeiXinUser_StudentUser ws on ws.StudentID=s.StudentID
                where s.StudentID ='{0}'
            ", EscapeSqlValue(StudentID));
            return SQLHelper.ExecuteDataset(sqlstr.ToString());
        }
        /// <summary>
        /// Lists the current school's students with StudentStatus 'A', each with age, current
        /// classes and latest capital balance, filtered by Condition.
        /// </summary>
        public DataSet GetOrderStudentListForShow(string Condition)
        {
            StringBuilder sqlstr = new StringBuilder();
            // Age is whole months since Birthday divided by 12 with integer division, so 30 months
            // gives 2. ClassName joins distinct classes with IsDelete 0, StudyType 1 and today
            // between BeginDate and EndDate. FOR XML PATH builds ",A,B" and STUFF drops the first
            // comma to give "A,B", or null when there are none. Condition follows "where 1=1"
            // after the capital join, so it can filter on Capital and must be empty or begin with
            // "and".
            sqlstr.AppendFormat(@"  
                    declare @SchoolID varchar(50)='{0}'
              		select UserName,ClientId,StudentID,StudentName,Birthday,CONVERT(varchar(16),CreateTime,120) CreateTime
			             ,DATEDIFF(mm,Birthday,getdate())/12 as Age
			             ,ClassName=STUFF((
				            select ','+ Class_Name 
				            from (
					            select distinct c.Class_Name from WX.dbo.School_Class_Student cs 
					            inner join WX.dbo.School_Class_Profile c on c.Class_ID=cs.Class_ID
					            where cs.StudentID=s.StudentID and cs.IsDelete=0 and cs.StudyType=1
					            and (CONVERT(varchar(10),getdate(),21) between c.BeginDate and c.EndDate)
				            ) as t
                    for xml path('')),1,1,'')  
                    into #temp
                    from WX.dbo.Fenvobex_Student s 
                    left join WX.dbo.School_AccountActivation as t on s.StudentID=t.PersonID and s.ClientId=t.SchoolID and t.IsDelete=0
                    where s.ClientId =@SchoolID  and StudentStatus='A' 
                    order by s.CreateTime desc
         
                    select * 
		            into #amount
                    from (
			            select StudentID,CreateDateTime,surplusAmount
				            ,ROW_NUMBER() over (partition by StudentID order by StudentID,CreateDateTime desc) as rn
			            from MS28_StudentCapital
			            where IsDelete=0 and SchoolID=@SchoolID
					            and StudentID in (select StudentID from #temp) 
                    ) as t where t.rn=1 
        
                    select * 
                    from (
			            select t.*,isnull(a.surplusAmount,0) as Capital from #temp as t
			            left join #amount as a on t.StudentID=a.StudentID
                    ) as t where 1=1 {1}
        
                    drop table #amount
                    drop table #temp 
            ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID,Condition);
            // In the batch above, #amount keeps one MS28_StudentCapital row per student, the one
            // with the latest CreateDateTime (rn = 1). Its surplusAmount becomes Capital, or 0
            // when the student has none.
            return SQLHelper.ExecuteDataset(sqlstr.ToString());
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside the quoted literal it is formatted
        /// into: a'b becomes a''b. A null value returns null, which AppendFormat writes as an empty
        /// string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
