/*
 * Builds and runs T-SQL for a per-school student ledger of money movements. It covers paged order
 * lists, one student's ledger and latest balance row, creation of students, orders, receivables
 * and receipts, flagging an order for voiding, and a student list with each student's latest
 * surplusAmount. Every statement is scoped by the school ID held in the base class's
 * CurrentUserInfo. Read methods put rows into a temp table and return a DataSet whose tables come
 * in the order the batch selects them. Write methods take an optional transaction, and the ID each
 * returns can feed the next: student ID to AddOrder, order ID to AddReceivable, receive ID to
 * AddReceipts.
 */
using System;
using System.Linq;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Utility;
using System.Data.SqlClient;
using System.Data;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL.Module
{
    /// <summary>
    /// Keeps no state of its own beyond the user info passed to the base constructor, whose
    /// SchoolID and PersonID are written into the queries and inserts.
    /// </summary>
    public class StudentOrderDAO : BaseWSDAO
    {
        #region 构造函数
        public StudentOrderDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }

        #endregion 构造函数

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal in a formatted
        /// batch; for example O'Neil becomes O''Neil. A null value stays null, and AppendFormat
        /// then inserts it as empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Condition is spliced in after "where 1=1", so it must be empty or begin with "and" and
        /// use the inner column names such as StudentName, PhoneNo, CreateDate or OrderLabel. The
        /// window holds rows with rn greater than start and at most end, so start=20 and end=40
        /// gives rows 21 to 40, newest CreateDateTime first. The tables returned are the page, the
        /// total row count after filtering, and the sum of NetReceiptsAmount over all filtered
        /// rows, which is 0 when nothing matches.
        /// </summary>
        public DataSet GetOrderList(string Condition,int start,int end)
        {
            StringBuilder strSql = new StringBuilder();
            // The left joins keep ledger rows that have no matching order, student or creator,
            // with those columns null. NetReceiptsAmount here is the ledger row's DoAmount, not
            // the amount stored on the order.
            strSql.AppendFormat(@"  
               select OrderID,OrderNO,StudentID,StudentName,PhoneNo,CreateDate
	                ,CreatePersonName,OrderType,NetReceiptsAmount,OrderLabel
	                ,ROW_NUMBER() over (Order by CreatedateTime desc) as rn
                into #temp
                from (
	                select t.OrderID,t.CreateDateTime,t.OrderNO
		                ,s.StudentID,s.StudentName,s.Gardian_Tel as PhoneNo
		                ,t.CreatePersonID,t.DoType as OrderType,t.DoAmount as NetReceiptsAmount,p.RealName as CreatePersonName
		                ,CONVERT(varchar(16),t.CreateDateTime,120) as CreateDate,o.OrderLabel
	                from MS28_StudentCapital as t
	                left join WX.dbo.Student_Order as o on t.OrderID=o.OrderID
	                left join WX.dbo.Fenvobex_Student as s on t.StudentID=s.StudentID
	                left join IAS.dbo.Fenvobex_ContactPerson as p on t.CreatePersonID=p.ContactPersonId
	                where t.IsDelete=0 and t.SchoolID='{0}'
                ) as t where 1=1 {3}

                select * from #temp where rn>{1} and rn<={2}

                select COUNT(1) from #temp
                select Convert(decimal(18,2),isnull(sum(NetReceiptsAmount),0)) from #temp

                drop table #temp
            ", CurrentUserInfo.SchoolID,start,end,Condition);

            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// Returns three tables for one student's ledger, newest first: the rn window (start
        /// exclusive, end inclusive), the total count, and the single newest row, whose
        /// surplusAmount is the latest stored value. With no ledger rows, all three tables except
        /// the count are empty, and the count is 0.
        /// </summary>
        public DataSet GetPersonalCaptial(string StudentID,int start,int end)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"  
                select TID,Convert(varchar(16),CreateDateTime,120) as CreateDateTime
	                ,DoType,OrderNo,Convert(decimal(18,2),DoAmount) as DoAmount,Convert(decimal(18,2),surplusAmount) as surplusAmount
	                ,p.RealName as CreatePersonName
	                ,ROW_NUMBER() over (Order by a.CreateDateTime desc) as rn
                into #temp
                from MS28_StudentCapital as a
                left join IAS.dbo.Fenvobex_ContactPerson as p on a.CreatePersonID=p.ContactPersonId
                where a.IsDelete=0 and a.SchoolID='{0}' and a.StudentID='{1}'

                select * from #temp where rn>{2} and rn<={3}

                select COUNT(1) from #temp
                select top 1 * from #temp order by rn
                drop table #temp
            ", CurrentUserInfo.SchoolID, EscapeSql(StudentID), start, end);

            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// Runs the same filter as GetPersonalCaptial but returns only one table holding the newest
        /// row, or no rows if the student has no ledger entries. DoAmount is not converted to
        /// decimal(18,2) here, unlike in GetPersonalCaptial.
        /// </summary>
        public DataSet GetStudentBalance(string StudentID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"    
                  select TID,Convert(varchar(16),CreateDateTime,120) as CreateDateTime
	                ,DoType,OrderNo,DoAmount,Convert(decimal(18,2),surplusAmount) as surplusAmount
	                ,p.RealName as CreatePersonName
	                ,ROW_NUMBER() over (Order by a.CreateDateTime desc) as rn
                into #temp
                from MS28_StudentCapital as a
                left join IAS.dbo.Fenvobex_ContactPerson as p on a.CreatePersonID=p.ContactPersonId
                where a.IsDelete=0 and a.SchoolID='{0}' and a.StudentID='{1}'
 
                select top 1 * from #temp order by rn
                drop table #temp
            ", CurrentUserInfo.SchoolID, EscapeSql(StudentID));

            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// Inserts an enabled student row under a fresh GUID and returns that GUID for use as
        /// AddOrder's StudentID. PhoneNo fills both UserName and Gardian_Tel. A null Birthday is
        /// replaced by today's date formatted yyyy-MM-dd.
        /// </summary>
        public string AddStudent(string StudentName, string Sex,string ParentName,string PhoneNo,string Birthday, IDbTransaction pTran)
        {
            string StudentID = Guid.NewGuid().ToString();

            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"
                insert into WX.dbo.Fenvobex_Student (StudentID,ClientId,UserName,Password,StudentName
                    ,Sex,Gardian_Name,Gardian_Tel,IsEnabled,Birthday) 
                values(@StudentID,@ClientId,@UserName,@Password,@StudentName
                    ,@Sex,@Gardian_Name,@Gardian_Tel,1,@Birthday)");

            SqlParameter[] param = {
                new SqlParameter("@StudentID",StudentID),
                new SqlParameter("@ClientId",CurrentUserInfo.SchoolID),
                new SqlParameter("@UserName",PhoneNo),
                new SqlParameter("@Password","123456"),
                new SqlParameter("@StudentName",StudentName),
                new SqlParameter("@Sex",Sex),
                new SqlParameter("@Gardian_Name",ParentName),
                new SqlParameter("@Gardian_Tel",PhoneNo),
                new SqlParameter("@Birthday",Birthday==null?DateTime.Now.ToString("yyyy-MM-dd"):Birthday)
            };

            // When a transaction is given, it is cast to SqlTransaction, so any other
            // IDbTransaction implementation throws InvalidCastException. Without one, the insert
            // runs and commits on its own.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), param);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), param);
            }

            return StudentID;
        }

        /// <summary>
        /// Fills the caller's OrderNo and returns the new order's identity as a string. TotalAmount
        /// is written to TotalAmount, ReceivableAmount and NetReceiptsAmount alike. The creator is
        /// the current PersonID.
        /// </summary>
        public string AddOrder(string StudentID,string OrderType, decimal TotalAmount,string OrderLabel, ref string OrderNo, IDbTransaction pTran)
        {
            SqlParameter[] orderNoParam = {
                new SqlParameter("@SchoolID",CurrentUserInfo.SchoolID)
            };
            // Fetches the next order number from the stored procedure for this school before the
            // insert, so the same value goes into the row and back through the ref parameter.
            OrderNo = Convert.ToString(SQLHelper.ExecuteScalar((SqlTransaction)pTran, CommandType.Text, "exec WX.dbo.p_CreateStudentOrderNo @SchoolID", orderNoParam));

            string OrderID = "";
            StringBuilder strSql = new StringBuilder();
            // The trailing select returns the identity value produced by the insert as the single
            // scalar, which ExecuteScalar reads as the order ID.
            strSql.Append(@"
               insert into WX.dbo.Student_Order(OrderNO,SchoolID,StudentID,ChannelID,RecommendPersonID
                            ,OrderType,TotalAmount,RollOutAmount
                            ,ReceivableAmount,NetReceiptsAmount,OrderLabel,CreatePersonID,OrderStatus
                            ,OrderDate,DisAmount) 
                           values(@OrderNO,@SchoolID,@StudentID,@ChannelID,@RecommendPersonID
                            ,@OrderType,@TotalAmount,@RollOutAmount
                            ,@ReceivableAmount,@NetReceiptsAmount,@OrderLabel,@CreatePersonID,@OrderStatus
                            ,@OrderDate,@DisAmount) 
                            select @@IDENTITY");

            SqlParameter[] param = {
                new SqlParameter("@OrderNO",OrderNo),
                new SqlParameter("@SchoolID",CurrentUserInfo.SchoolID),
                new SqlParameter("@StudentID",StudentID),
                new SqlParameter("@RecommendPersonID","-1"),
                new SqlParameter("@ChannelID","-1"),
                new SqlParameter("@OrderType",OrderType),
                new SqlParameter("@TotalAmount",TotalAmount),
                new SqlParameter("@RollOutAmount",SqlDbType.BigInt),
                new SqlParameter("@ReceivableAmount",TotalAmount),
                new SqlParameter("@NetReceiptsAmount",TotalAmount),
                new SqlParameter("@OrderLabel",OrderLabel),
                new SqlParameter("@CreatePersonID",CurrentUserInfo.PersonID),
                new SqlParameter("@OrderStatus","2"),
                new SqlParameter("@OrderDate",DateTime.Now.ToString()),
                new SqlParameter("@DisAmount",SqlDbType.BigInt)
            };
            if (pTran != null)
            {
                OrderID = Convert.ToString(SQLHelper.ExecuteScalar((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), param));
            }
            else
            {
                OrderID = Convert.ToString(SQLHelper.ExecuteScalar(CommandType.Text, strSql.ToString(), param));
            }

            return OrderID;
        }

        /// <summary>
        /// Adds one receivable row for the order, with a fixed RType of 1, IsDelete of 0 and a
        /// fixed remark. It returns the generated TID, which AddReceipts expects as ReceiveID.
        /// </summary>
        public string AddReceivable(string OrderID,decimal TotalAmount, IDbTransaction pTran)
        {
            string ReceiveID = Guid.NewGuid().ToString();

            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"insert into WX.dbo.School_Receivable (
                                TID,SchoolID,LastUpdateDateTime,IsDelete,OrderID,ReceiveMoney,RType,Remark) 
                            values(
                                @TID,@SchoolID,@LastUpdateDateTime,@IsDelete,@OrderID,@ReceiveMoney,@RType,@Remark)");

            SqlParameter[] param = {
                new SqlParameter("@TID",ReceiveID),
                new SqlParameter("@SchoolID",CurrentUserInfo.SchoolID),
                new SqlParameter("@LastUpdateDateTime",DateTime.Now),
                new SqlParameter("@IsDelete","0"),
                new SqlParameter("@OrderID",OrderID),
                new SqlParameter("@ReceiveMoney",TotalAmount),
                new SqlParameter("@RType",1),
                new SqlParameter("@Remark","充值")
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), param);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), param);
            }

            return ReceiveID;
        }

        /// <summary>
        /// Records a payment row against a receivable. PayType is written to both PayType and
        /// PayMode. The row's own GUID is generated here and not returned, so the caller cannot
        /// refer to this receipt by ID afterwards.
        /// </summary>
        public void AddReceipts(string ReceiveID, decimal PayMoney, string PayAccount, string InvoiceNo,string PayType, IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"insert into WX.dbo.School_Receipts (
                                TID,SchoolID,LastUpdateDateTime,IsDelete,ReceiveID,TureMoney,IsWriteOff
                                ,Remark,PayType,PayMode,PayAccount,InvoiceNo) 
                            values(
                                @TID,@SchoolID,@LastUpdateDateTime,@IsDelete,@ReceiveID,@TureMoney,@IsWriteOff
                                ,@Remark,@PayType,@PayMode,@PayAccount,@InvoiceNo)");

            SqlParameter[] param = {
                new SqlParameter("@TID",Guid.NewGuid().ToString()),
                new SqlParameter("@SchoolID",CurrentUserInfo.SchoolID),
                new SqlParameter("@LastUpdateDateTime",DateTime.Now),
                new SqlParameter("@IsDelete","0"),
                new SqlParameter("@ReceiveID",ReceiveID),
                new SqlParameter("@TureMoney",PayMoney),
                new SqlParameter("@IsWriteOff",SqlDbType.BigInt),
                new SqlParameter("@Remark","充值"),
                new SqlParameter("@PayType",PayType),
                new SqlParameter("@PayMode",PayType),
                new SqlParameter("@PayAccount",PayAccount),
                new SqlParameter("@InvoiceNo",InvoiceNo)
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), param);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), param);
            }
        }

        /// <summary>
        /// Nothing is deleted here. The order is flagged IsApplyToVaild=1 with the current time and
        /// applicant, and its current OrderStatus is copied into BeforeAuditStatus so the prior
        /// status is kept alongside the request. Ledger, receivable and receipt rows are not
        /// touched.
        /// </summary>
        public void DeleteOrderCaptial(string OrderID,IDbTransaction pTran)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(@"
                    update wx.dbo.Student_Order 
	                set IsApplyToVaild=1,ApplyToVaildDateTime=GETDATE()
					    ,ApplyToVaildPersonID=@ApplyToVaildPersonID,BeforeAuditStatus=OrderStatus
	                where OrderID=@OrderID
            ");

            // A null PersonID is replaced by DBNull.Value, because a SqlParameter whose Value is
            // null is not sent as SQL NULL.
            SqlParameter[] param = {
                new SqlParameter("@OrderID",OrderID),
                new SqlParameter("@ApplyToVaildPersonID",(object)CurrentUserInfo.PersonID ?? DBNull.Value)
            };

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), param);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), param);
            }
        }

        /// <summary>
        /// The inner join returns one row per distinct name and OpenID pair, so a student with no
        /// linked user gives an empty table, and several links give several rows.
        /// </summary>
        public DataSet GetStudentWeChatInfo(string StudentID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"  
              select distinct s.StudentName,ws.OpenID
                from WX.dbo.Fenvobex_Student s
                inner join WX.dbo.Fenvobex_WeiXinUser_StudentUser ws on ws.StudentID=s.StudentID
                where s.StudentID ='{0}'
            ", EscapeSql(StudentID));

            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// Returns one table of active ('A') students in the school, each with a Capital column.
        /// Capital is the surplusAmount of the student's newest ledger row, or 0 when the student
        /// has no ledger row. Condition is spliced raw after "where 1=1" and can filter on any
        /// output column, including Capital, ClassName and Age. Age is whole months since Birthday
        /// divided by 12 in integer math, so 107 months gives 8.
        /// </summary>
        public DataSet GetOrderStudentListForShow(string Condition)
        {
            StringBuilder strSql = new StringBuilder();
            // ClassName joins the distinct names of classes the student is currently in, meaning
            // StudyType 1, not deleted, and today's date between BeginDate and EndDate. The names
            // are joined with commas through FOR XML PATH, and STUFF drops the leading comma, so
            // two classes give "A,B" and none gives NULL. In #amount, ROW_NUMBER is partitioned
            // per student and ordered by newest CreateDateTime, so keeping rn=1 leaves exactly one
            // latest ledger row per student.
            strSql.AppendFormat(@"  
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
            ", CurrentUserInfo.SchoolID, Condition);

            return SQLHelper.ExecuteDataset(strSql.ToString());
        }

    }
}
