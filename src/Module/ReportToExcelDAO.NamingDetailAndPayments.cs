/*
 * Builds and runs one T-SQL batch per paged report export: student roll-call detail, class
 * remaining roll-calls, new-student payments, order payments and refund orders. Each batch
 * declares @SchoolID, @BeginDate and @EndDate, fills temp tables step by step, and numbers the
 * final rows into a __rn column with ROW_NUMBER. It then returns the rows with __rn in (start,
 * end], the total row count, and a totals row. The school ID comes from CurrentUserInfo, dates and
 * text filters pass through EscapeSql, and caller sort expressions pass through CheckOrderBy.
 * @EndDate is moved one day forward so that rows from the whole end day fall inside the half-open
 * range.
 */
using MELNOTIX.ZENVARIX.DAL.Base;
using DALMERO.Infrastructure.Utility.App;
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace DALMERO.DAL.Module
{
    public partial class ReportToExcelDAO : BaseReportDAO
    {
        /// <summary>
        /// One sort term: an optional qualifier (a word or a bracketed word, then a dot), a column
        /// as a word or bracketed word, and an optional asc or desc after whitespace, matched
        /// case-insensitively. For example "t.ClassID", "[ClassAmount] DESC" and "OrderDate asc"
        /// match, while "ClassAmount desc; x" or "len(ClassName)" do not.
        /// </summary>
        private static readonly Regex OrderByTerm = new Regex(
            @"^((\w+|\[\w+\])\.)?(\w+|\[\w+\])(\s+(asc|desc))?$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        /// <summary>
        /// Checks a comma-separated sort list against OrderByTerm and hands it back unchanged for
        /// use in the ORDER BY of a ROW_NUMBER clause. It throws ArgumentException on the first
        /// term that does not match.
        /// </summary>
        private static string CheckOrderBy(string orderBy)
        {
            // A null, empty or whitespace-only value is returned as given, with no checks.
            if (string.IsNullOrWhiteSpace(orderBy))
                return orderBy;
            // Each comma-separated piece is a term. An empty piece, as in "a,,b" or a trailing
            // comma, fails, because the pattern needs at least one word character.
            foreach (string term in orderBy.Split(','))
            {
                // Trimming lets "ClassID, ClassName desc" pass, since the space after the comma
                // would otherwise break the anchored match.
                if (!OrderByTerm.IsMatch(term.Trim()))
                    throw new ArgumentException("Invalid sort expression.", "OrderBy");
            }
            // The original string is returned, not the trimmed terms, so its spacing reaches the
            // SQL as the caller wrote it.
            return orderBy;
        }

        #region 学员点名统计-导出Excel所需数据
        /// <summary>
        /// Lists each class enrolment of the students with roll-call records in the date range,
        /// with list-price and ordered-price values split into taken and remaining lessons.
        /// Example: Class_Price 1200 over 24 lessons gives a ClassPrice of 50. An order detail of
        /// 1000 with a discount of 100 over 2 details gives ClassOrderAmount 950. With ClassNum 20
        /// that is a ClassOrderPrice of 47.50. With 8 roll-calls, the remaining count is 12,
        /// NamingAmount is 400 and SuplusNamingOrderAmount is 570.
        /// </summary>
        public DataSet TableForStudentNamingDetail(string BeginDate, string EndDate, int start, int end,string StudentID)
        {
            StringBuilder strSql = new StringBuilder();
            // A null StudentID becomes an empty string before it is passed to EscapeSql.
            StudentID = StudentID == null ? "" : StudentID;

            // #student holds the distinct students from non-deleted roll-calls in range that match
            // {5}. #naming counts, per class and student, the roll-calls in range with
            // OperationType 1 and a non-empty TeacherID. ClassNum is taken from the order detail
            // when the enrolment has a nonzero OriginalOrderID, and from the class profile
            // otherwise. The order discount is split evenly across the order's detail rows
            // (DtlNum). Rows are numbered by ClassAmount, largest first.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=DATEADD(DAY,1,'{2}')
 
                 Select distinct s.StudentID,s.UserName,s.StudentName 
			    into #student
			    from School_Quick_Rollcall as a 
			    left join Colago_Student as s on a.StudentID=s.StudentID
			    where a.SchoolID=@SchoolID and a.IsDelete=0 
			    and a.CreateDate>=@BeginDate and a.CreateDate<@EndDate
                and a.StudentID='{5}'

                 select ClassId,StudentId,COUNT(1) as NamingNum
                into #naming
                from School_Quick_Rollcall as a
                where a.SchoolID=@SchoolID 
                and  a.OperationType=1 and a.IsDelete=0 and a.TeacherID<>''
                and a.StudentID in (Select StudentID from #student)
                and a.CreateDate>=@BeginDate and a.CreateDate<@EndDate
                group by ClassId,StudentId
 
                select CreateDate,StudentID,StudentName,UserName,OrderID,OrderNO,ClassName,ClassNum
					,ClassAmount,ClassPrice,ClassOrderAmount,ClassOrderPrice
					,DisAmount,AvgDisAmount
					,NamingNum,ClassNum-NamingNum as SulusNamingNum 
	                ,ClassPrice*NamingNum as NamingAmount
	                ,ClassOrderPrice*NamingNum as NamingOrderAmount
	                ,ClassPrice*(ClassNum-NamingNum) as SuplusNamingAmount
	                ,ClassOrderPrice*(ClassNum-NamingNum) as SuplusNamingOrderAmount 
	                ,ROW_NUMBER() over (Order by ClassAmount desc) as __rn
                into #ready
                from (
					select *  
						,Convert(decimal(18,2),DisAmount/DtlNum) as AvgDisAmount
						,Convert(decimal(18,2),(case when ISNULL(ClassNum,0)=0 then 0 
								else (ClassOrderMoney-DisAmount/DtlNum)/ClassNum end)) as ClassOrderPrice 
						,ClassOrderMoney-Convert(decimal(18,2),DisAmount/DtlNum) as ClassOrderAmount
					from (
						select Convert(varchar(10),s.CreateDateTime,120) as CreateDate,s.StudentID,t.StudentName,t.UserName,s.OriginalOrderID as OrderID,o.OrderNO
							,p.Class_Name as ClassName,Convert(decimal(18,2),isnull(p.Class_Price,0)) as ClassAmount 
							,(case when s.OriginalOrderID IS not null and s.OriginalOrderID<>0 then ISNULL(d.ClassNum,0) 
								else ISNULL(p.Class_Number,0) end) as ClassNum
							,Convert(decimal(18,2),(case when ISNULL(p.Class_Number,0)=0 then 0 
								else Convert(decimal(18,2),isnull(p.Class_Price,0))/p.Class_Number end)) as ClassPrice
							,isnull(d.ClassAmount,0) as ClassOrderMoney 
							,ISNULL(n.NamingNum,0) as NamingNum 
							,o.DisAmount 
							,isnull((Select COUNT(1) from Student_Order_Dtl where OrderID=s.OriginalOrderID),1) as DtlNum
						from School_Class_Student as s
						inner join #student as t on s.StudentID=t.StudentID
						left join School_Class_Profile as p on s.Class_ID=p.Class_ID
						left join Student_Order as o on s.OriginalOrderID=o.OrderID and o.OrderStatus=2
						left join Student_Order_Dtl as d on s.OriginalOrderID=d.OrderID  and s.Class_ID=d.ClassID and d.IsDelete=0
						left join #naming as n on s.StudentID=n.StudentId and s.Class_ID=n.ClassId
						where  s.IsDelete=0
	                ) as c
                ) as t
 
                select * from #ready where __rn>{3} and __rn<={4}

                select COUNT(1) from #ready

                select isnull(sum(ClassNum),0) as ClassNum
	                ,isnull(sum(ClassAmount),0) as ClassAmount,isnull(SUM(ClassPrice),0) as ClassPrice 
	                ,isnull(SUM(ClassOrderAmount),0) as ClassOrderAmount,isnull(SUM(ClassOrderPrice),0) as ClassOrderPrice
	                ,isnull(SUM(NamingNum),0) as NamingNum,isnull(SUM(SulusNamingNum),0) as SulusNamingNum
                    ,isnull(SUM(NamingAmount),0) as NamingAmount,isnull(SUM(NamingOrderAmount),0) as NamingOrderAmount
	                ,isnull(SUM(SuplusNamingAmount),0) as SuplusNamingAmount,isnull(SUM(SuplusNamingOrderAmount),0) as SuplusNamingOrderAmount
                from #ready

                drop table #naming
                drop table #ready
                drop table #student

            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, EscapeSql(BeginDate), EscapeSql(EndDate), start, end, EscapeSql(StudentID));
            // The batch returns three result sets in this order: the page of rows, the total
            // count, and the column sums.
            return base.SQLHelper.ExecuteDataset(strSql.ToString());
        }
        #endregion

        #region 班级剩余点名统计-导出Excel所需数据
        /// <summary>
        /// Gives one row per active class whose date span overlaps the range, summed over its
        /// enrolled students. It compares lessons and amounts booked, taken by roll-call and
        /// remaining, and also a paid-for lesson count worked out from receipts. ClassID and
        /// ClassStatus are optional filters, and OrderBy sets the row numbering.
        /// </summary>
        public DataSet TableForClassSurplusNaming(string BeginDate, string EndDate, int start, int end,string ClassID,string ClassStatus,string OrderBy)
        {
            StringBuilder strSql = new StringBuilder();
            // Extra predicates that are filled into {5}, after "where 1=1", on the derived class
            // rows.
            string whereSql = "";
            if (!string.IsNullOrEmpty(ClassID))
            {
                // ClassID is compared against p.Class_ID, which is exposed as t.ClassID in the
                // derived table.
                whereSql += " and t.ClassID='" + EscapeSql(ClassID) + "'";
            }
            if (!string.IsNullOrEmpty(ClassStatus))
            {
                // ClassStatus is compared with the status text computed in the query from
                // BeginDate and EndDate against GETDATE(), not with the stored Class_Status
                // column.
                whereSql += " and t.ClassStatus='" + EscapeSql(ClassStatus) + "'";
            }

            // #class has one row per class and student. The amount and lesson count come from the
            // order detail when there is one, otherwise from the class profile. A class with no
            // students still gives one row, with a null StudentID. #nclass adds TureMoney, the sum
            // of receipts per order, or ClassAmount itself when there is no order. TrueClassNum
            // scales lessons by the paid share: an amount of 1000 for 20 lessons with 250 paid
            // gives 5.00. #naming counts roll-calls with no date limit.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=DATEADD(DAY,1,'{2}')
 
                select * 
				into #class
				from (
                    select p.Class_ID as ClassID,p.Class_Name as ClassName 
	                    ,s.StudentID
	                    ,Convert(decimal(18,2),(case when d.DtlID is null then isnull(p.Class_Price,0) else isnull(d.ClassAmount,0) end)) as ClassAmount
	                    ,(case when d.DtlID is null then isnull(p.Class_Number,0) else isnull(d.ClassNum,0) end) as ClassNum
                        ,(case when p.BeginDate>GETDATE() then '未开始'
						     when p.EndDate<getdate() then '已结束' 
						    else '进行中' end) as ClassStatus 
						,d.OrderID
                    from School_Class_Profile as p
                    left join School_Class_Student as s on p.Class_ID=s.Class_ID and s.IsDelete=0
                    left join Student_Order_Dtl d on s.OriginalOrderID=d.OrderID and s.Class_ID=d.ClassID
                    where p.IsDelete=0 and p.School_ID=@SchoolID
                    and p.Class_Status='on'
                    and p.EndDate>=@BeginDate and p.BeginDate<=@EndDate
                ) as t
                where 1=1  {5}
                order by ClassID
                
                select p.*
					,(case when p.ClassAmount=0 then 0
						  when p.TureMoney>=p.ClassAmount then p.ClassNum
						  else Convert(decimal(18,2),(p.TureMoney/p.ClassAmount)*p.ClassNum) end) as TrueClassNum
				into #nclass
                from 
                (
					select c.*
						,(case when c.OrderID is null then c.ClassAmount else isnull(t.TureMoney,0) end) as TureMoney
					from #class as c
					left join ( 
						select r.OrderID,sum(isnull(c.TureMoney,0)) as TureMoney from School_Receivable as r
						left join School_Receipts as c on r.TID=c.ReceiveID and c.IsDelete=0
						where r.IsDelete=0 and r.OrderID in (select distinct OrderID from #class where OrderID is not null)
						group by r.OrderID
					) as t on c.OrderID=t.OrderID
                ) as p
                 
                  
                select q.StudentId,q.ClassId,COUNT(1) as NamingNum 
                into #naming
                from School_Quick_Rollcall as q
                where q.IsDelete=0 and q.OperationType=1 
	                and q.ClassId in (select distinct ClassID from #class)
                group by q.StudentId,q.ClassId

                select *
                 ,ROW_NUMBER() over (order by  {6}) as __rn
                into #ready
                from (
                    select * 
					     ,Convert(decimal(18,2),case when ClassNum=0 then 0
								    else CONVERT(decimal(18,2),t.ClassAmount)/ClassNum end) as AvgNamingPrice 
                    from (
	                    select ClassID,ClassName,ClassStatus,SUM(ClassAmount) as ClassAmount
		                    ,SUM(ClassNum) as ClassNum,SUM(NamingNum) as NamingNum
		                    ,SUM(SuplusNamingNum) as SuplusNamingNum,SUM(NamingAmount) as NamingAmount
		                    ,SUM(SuplusNamingAmount) as SuplusNamingAmount  
		                    ,SUM(TrueClassNum) as TrueClassNum
		                    ,SUM(TureMoney) as TureClassMoney
		                    ,SUM(TrueSuplusNamingNum) as TrueSuplusNamingNum
		                    ,SUM(TrueSuplusNamingAmount) as TrueSuplusNamingAmount
	                    from (
		                    select c.*,isnull(n.NamingNum,0) as NamingNum
			                    ,c.ClassNum-isnull(n.NamingNum,0) as SuplusNamingNum
			                    ,Convert(decimal(18,2),(case when ClassNum=0 then 0
				                    else ClassAmount/ClassNum end)*isnull(n.NamingNum,0)) as NamingAmount 
			                    ,c.ClassAmount-Convert(decimal(18,2),(case when ClassNum=0 then 0
				                    else ClassAmount/ClassNum end)*isnull(n.NamingNum,0)) as SuplusNamingAmount  
				                ,c.TrueClassNum-isnull(n.NamingNum,0) as TrueSuplusNamingNum
				                ,c.TureMoney-Convert(decimal(18,2),(case when ClassNum=0 then 0
				                    else ClassAmount/ClassNum end)*isnull(n.NamingNum,0)) as TrueSuplusNamingAmount
		                    from #nclass as c
		                    left join #naming as n on c.ClassID=n.ClassId and c.StudentID=n.StudentId
	                    ) as t group by ClassID,ClassName,ClassStatus
                    ) as t
                ) as t

                select * from #ready where  __rn>{3} and __rn<={4}
                select COUNT(1) from #ready

                 select SUM(ClassAmount) as ClassAmount
		                ,SUM(ClassNum) as ClassNum,SUM(AvgNamingPrice) as AvgNamingPrice,SUM(NamingNum) as NamingNum
		                ,SUM(SuplusNamingNum) as SuplusNamingNum,SUM(NamingAmount) as NamingAmount
		                ,SUM(SuplusNamingAmount) as SuplusNamingAmount 
		                ,SUM(TrueClassNum) as TrueClassNum 
		                ,SUM(TureClassMoney) as TureClassMoney 
		                ,SUM(TrueSuplusNamingNum) as TrueSuplusNamingNum 
		                ,SUM(TrueSuplusNamingAmount) as TrueSuplusNamingAmount 
                from #ready

                drop table #class
                drop table #naming
                drop table #ready
                drop table #nclass
 
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, EscapeSql(BeginDate), EscapeSql(EndDate), start, end,whereSql,CheckOrderBy(OrderBy));
            // The totals row also sums AvgNamingPrice across classes. The result sets come back in
            // this order: page, count, totals.
            return base.SQLHelper.ExecuteDataset(strSql.ToString());
        }
        #endregion

        #region 新生缴费记录-导出Excel所需数据
        /// <summary>
        /// Lists the paid orders (OrderStatus 2) of the four listed order types whose OrderDate
        /// falls in the range. Each row has student details, the joined class names, ordered and
        /// received amounts, and fees. OrderBy sets the numbering and so the paging order.
        /// </summary>
        public DataSet TableForStudentEnter(string BeginDate, string EndDate, int start, int end,string OrderBy)
        {
            StringBuilder strSql = new StringBuilder();
            // ChannelName is filled from OrderType. #receive sums receipts per order, and #class
            // joins the class names of an order with commas, where STUFF removes the leading
            // comma. Fees is ReceivableAmount minus the summed detail amounts. Age is the DATEDIFF
            // year count, which counts year boundaries crossed, with a fixed label used for an
            // empty birthday or a count under 3. The filter on c.ClassName drops orders without a
            // class. {5} is applied over #ready, so it may name any of its columns.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=DATEADD(day,1,'{2}') 
 
                select s.OrderID,Convert(varchar(10),s.CreateDate,120) as OrderDate,s.TotalAmount,s.ReceivableAmount
                    ,s.OrderType as ChannelName--,c.ChannelName
                    ,p.RealName as SalePersonName ,pp.RealName as CreatePersonName
                    ,s.StudentID
                into #order
                from Student_Order as s
                left join Student_Channel as c on s.ChannelID=c.ChannelID and c.SchoolID=s.SchoolID
                left join IAS.dbo.Colago_ContactPerson as p on s.RecommendPersonID=p.ContactPersonId and s.SchoolID=p.ClientId
                left join IAS.dbo.Colago_ContactPerson as pp on s.CreatePersonID=pp.ContactPersonId and s.SchoolID=pp.ClientId
                where s.SchoolID=@SchoolID and s.OrderDate>=@BeginDate and s.OrderDate<@EndDate
                    and s.OrderStatus=2                        
                    and s.OrderType in ('报名','拓课','升班','续班')

                 select OrderID,isnull(SUM(TureMoney),0) as TureMoney
                 into #receive
                 from (
					 select sr.OrderID,sr.ReceiveMoney,r.TureMoney
					 from School_Receivable as sr 
					 left join School_Receipts as r on sr.TID=r.ReceiveID
					 where sr.IsDelete=0 and sr.OrderID in (select OrderID from #order)
				 ) as t group by OrderID

                select d.OrderID,c.Class_Name as ClassName
					,isnull(c.Class_Price,0) as ClassAmount
	                ,isnull(d.ClassAmount,0) as ClassOrderAmount
                into #oclass
                from Student_Order_Dtl as d
                inner join School_Class_Profile as c on d.ClassID=c.Class_ID
                where d.OrderID in (select OrderID from #order) 
                and d.IsDelete=0 and d.ClassID is not null
                 
                select s.OrderID
                    ,(STUFF(( select ',' + ClassName from #oclass WHERE OrderID = s.OrderID
                       FOR XML PATH('')),1,1,'')) as ClassName 
                    ,sum(ClassAmount) as ClassAmount
                    ,sum(ClassOrderAmount) as ClassOrderAmount
                into #class
                from #oclass as s group by s.OrderID
   
                select o.*,c.ClassName,s.StudentName,s.Gardian_Tel as PhoneNo
	                ,Convert(decimal(18,2),isnull(c.ClassAmount,0)) as ClassAmount
	                ,Convert(decimal(18,2),isnull(c.ClassOrderAmount,0)) as ClassOrderAmount
                    ,Convert(decimal(18,2),isnull(r.TureMoney,0)) as TureReceptMoney
                    ,Convert(decimal(18,2),ReceivableAmount-isnull(c.ClassOrderAmount,0)) as Fees
                    ,(case when  s.Birthday is null or s.Birthday='' then '其他'
                          when DATEDIFF ( year, s.Birthday, GetDate())<3 then '其他'  
                          else Convert(varchar(10),DATEDIFF ( year, s.Birthday, GetDate())) end)
                          as Age
                    , (case when s.Sex='male' then '男' else '女' end) as Sex
                into #ready
                from #order as o
                left join #class as c on o.OrderID=c.OrderID
                left join Colago_Student as s on o.StudentID=s.StudentID
                left join #receive as r on o.OrderID=r.OrderID
                where c.ClassName is not null

                select  ROW_NUMBER() over (order by {5}) as __rn
                    ,StudentName,Age,Sex,PhoneNo,OrderDate,ChannelName,SalePersonName,ClassName,TotalAmount,ReceivableAmount,ClassOrderAmount
                    ,Fees,TureReceptMoney
                    ,CreatePersonName
                into #all
                from #ready as t

                select * from #all where __rn>{3} and __rn<={4}
                select COUNT(1) from #all

                select isnull(sum(TotalAmount),0) as TotalAmount
                    ,isnull(sum(ReceivableAmount),0) as ReceivableAmount 
                    ,isnull(sum(ClassOrderAmount),0) as ClassOrderAmount 
                    ,isnull(sum(TureReceptMoney),0) as TureReceptMoney,isnull(sum(Fees),0) as Fees
                from #all

                drop table #all
                drop table #class
                drop table #order
                drop table #ready 
                drop table #receive 
                drop table #oclass
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, EscapeSql(BeginDate), EscapeSql(EndDate), start, end,CheckOrderBy(OrderBy));
            // Six temp tables are dropped after the three result sets have been selected.
            return base.SQLHelper.ExecuteDataset(strSql.ToString());
        }
        #endregion

        #region 学员缴费统计-导出Excel所需数据
        /// <summary>
        /// Lists the paid orders of the four listed types created in the range, one row per order
        /// with comma-joined class names. The row shows the summed receivable (ClassAmount), the
        /// received total (ClassOrderAmount), and any linked return order with its amount.
        /// </summary>
        public DataSet TableForOrderInfo(string BeginDate, string EndDate, int start, int end, string OrderBy)
        {
            StringBuilder strSql = new StringBuilder();
            // #order1 has one row per order detail with a class. DISTINCT in #order collapses it
            // to one row per order, because the comma-joined name is the same for each detail of
            // an order. TrueMoney is the money received minus the return order's
            // NetReceiptsAmount, so 3000 received and 500 returned gives 2500. Each matching
            // return order adds its own row for the original order.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=DATEADD(DAY,1,'{2}')
 
               select Convert(varchar(10),o.CreateDate,120) as OrderDate,o.OrderID,s.StudentName,d.ClassID
	                ,p.Class_Name as ClassName 
	                ,o.OrderType,o.OrderNO
                into #order1
                from Student_Order as o
                left join Student_Order_Dtl as d on o.OrderID=d.OrderID
                left join School_Class_Profile as p on d.ClassID=p.Class_ID
                left join Colago_Student as s on o.StudentID=s.StudentID
                where o.SchoolID=@SchoolID and d.ClassID<>0 and d.ClassID is not null
                 and p.Class_ID is not null and o.OrderStatus=2
                 and o.CreateDate>=@BeginDate and o.CreateDate<@EndDate
                 and o.OrderType in ('报名','拓课','升班','续班') 
                 order by o.CreateDate
  
				select distinct * 
				into #order
				from (
					select a.OrderDate,a.OrderID,a.StudentName 
						,(STUFF(( select ',' + ClassName from #order1 WHERE OrderID = a.OrderID
						   FOR XML PATH('')),1,1,'')) as ClassName 
						,a.OrderType,a.OrderNO
					from #order1 as a
				) as t

                 select OrderID,isnull(SUM(ReceiveMoney),0) as ReceiveMoney,isnull(SUM(TureMoney),0) as TureMoney
                 into #receive
                 from (
					 select sr.OrderID,sr.ReceiveMoney,r.TureMoney
					 from School_Receivable as sr 
					 left join School_Receipts as r on sr.TID=r.ReceiveID
					 where sr.IsDelete=0 and sr.OrderID in (select OrderID from #order)
				 ) as t group by OrderID
 
                 select o.OrderID,o.NetReceiptsAmount,o.OriginalOrderID
                 into #return
                 from Student_Order as o
                 where o.OriginalOrderID in (select OrderID from #order)
                 and OrderType='退费' and o.OrderStatus=2
                    
                select * 
                    ,ROW_NUMBER() over (Order by {5}) as __rn
                into #ready
                from (
                    select o.*,isnull(c.TureMoney,0)-isnull(r.NetReceiptsAmount,0) as TrueMoney
	                    ,isnull(r.OrderID,0) as ReturnOrderID,isnull(r.NetReceiptsAmount,0) as ReturnMoney
                        ,isnull(c.ReceiveMoney,0) as ClassAmount,isnull(c.TureMoney,0) as ClassOrderAmount
	                from #order as o 
                    left join #receive as c on o.OrderID=c.OrderID
                    left join #return as r on o.OrderID=r.OriginalOrderID
                ) as t

                 select * from #ready where __rn>{3} and __rn<={4}
                 select COUNT(1) from #ready
 
                 select isnull(SUM(ClassAmount),0) as ClassAmount,isnull(SUM(ClassOrderAmount),0) as ClassOrderAmount 
	                ,isnull(SUM(ReturnMoney),0) as ReturnMoney,isnull(SUM(TrueMoney),0) as TrueMoney 
                 from #ready
 
                 drop table #order
                 drop table #ready
                 drop table #return
                 drop table #receive
                drop table #order1
            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, EscapeSql(BeginDate), EscapeSql(EndDate), start, end,CheckOrderBy(OrderBy));
            // The result sets come back in this order: page, count, then the sums of ClassAmount,
            // ClassOrderAmount, ReturnMoney and TrueMoney.
            return base.SQLHelper.ExecuteDataset(strSql.ToString());
        }
        #endregion

        #region 退班缴费统计-导出Excel所需数据
        /// <summary>
        /// Lists the return orders created in the range, with each one tied to the class details of
        /// its original order. The value of lessons already taken is priced from the ordered amount
        /// per lesson.
        /// </summary>
        public DataSet TableForOrderRefundInfo(string BeginDate, string EndDate, int start, int end, string OrderBy)
        {
            StringBuilder strSql = new StringBuilder();
            // #return takes RollOutAmount as the returned amount and sets Reason to an empty
            // string. #order keeps only the detail rows of the original orders that those returns
            // point to. ClassPrice is the detail amount divided by the detail lesson count, so
            // 2000 for 40 lessons gives 50, and 12 roll-calls make a NamingAmount of 600.
            // Roll-calls are counted with no date limit. An original order with several detail
            // rows gives one row per detail.
            strSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
                declare @BeginDate varchar(50)='{1}'
                declare @EndDate varchar(50)=DATEADD(DAY,1,'{2}')
 
                 select Convert(varchar(10),o.CreateDate,120) as OrderDate,o.OrderID,o.RollOutAmount as NetReceiptsAmount,o.OriginalOrderID
	                ,o.OrderNO,p.RealName as CreatePersonName,'' as Reason
                 into #return
                 from Student_Order as o
                 left join IAS.dbo.Colago_ContactPerson as p on o.CreatePersonID=p.ContactPersonId
                 where OrderType='退费' and o.SchoolID=@SchoolID and o.OrderStatus=2
	                and o.CreateDate>=@BeginDate and o.CreateDate<@EndDate
   
                select s.StudentName,p.Class_Name as ClassName,p.Class_Price as ClassAmount
	                ,d.ClassAmount as ClassOrderAmount
	                ,Convert(decimal(18,2),case when d.ClassNum=0 then 0 else Convert(decimal(18,2),d.ClassAmount)/d.ClassNum end) as ClassPrice
	                --,isnull(sc.ChannelName,'') as ChannelName
                    ,o.OrderType as ChannelName
	                ,ISNULL(cc.RealName,'') as RecommendPersonName
	                ,o.StudentID,d.ClassID
	                ,o.OrderID
                into #order
                from Student_Order as o
                left join Student_Order_Dtl as d on o.OrderID=d.OrderID
                left join School_Class_Profile as p on d.ClassID=p.Class_ID
                left join Colago_Student as s on o.StudentID=s.StudentID
                left join IAS.dbo.Colago_ContactPerson as cc on o.RecommendPersonID=cc.ContactPersonId
                left join Student_Channel as sc on o.ChannelID=sc.ChannelID and o.SchoolID=sc.SchoolID
                where  d.ClassID<>0 and d.ClassID is not null
                 and p.Class_ID is not null  and o.OrderStatus=2
                 and o.OrderType in ('报名','拓课','升班','续班') 
                 and o.OrderID in (select OriginalOrderID from #return) 
  
                select t.ClassId,t.StudentId,COUNT(1) as NamingNum
                into #naming
                from (
	                select q.* 
	                from School_Quick_Rollcall as q
	                inner join #order as o on q.StudentId=o.StudentID and q.ClassId=o.ClassID
	                where q.IsDelete=0 and q.OperationType=1
                ) as t group by t.ClassId,t.StudentId

                select * 
	                ,ROW_NUMBER() over (Order by {5}) as __rn
                into #ready
                from (
	                select r.OrderDate as ReturnDate,o.StudentName,o.ClassName,o.ClassAmount
		                ,o.ClassOrderAmount,isnull(o.ClassPrice,0)*isnull(n.NamingNum,0) as NamingAmount
		                ,r.NetReceiptsAmount as ReturnAmount,r.Reason,o.ChannelName,o.RecommendPersonName
		                ,r.CreatePersonName,r.OrderNO,r.OrderID
	                from #return as r
	                left join #order as o on r.OriginalOrderID=o.OrderID
	                left join #naming as n on o.ClassID=n.ClassId and o.StudentID=n.StudentId
	                where o.ClassName is not null
                ) as t

                select * from #ready where __rn>{3} and __rn<={4}
                select COUNT(1) from #ready
                select ISNULL(sum(ClassAmount),0) as ClassAmount,ISNULL(sum(ClassOrderAmount),0) as ClassOrderAmount 
	                ,ISNULL(sum(NamingAmount),0) as NamingAmount ,ISNULL(sum(ReturnAmount),0) as ReturnAmount 
                from #ready

                drop table #naming
                drop table #order
                drop table #ready
                drop table #return

            ", ((BasicUserInfo)CurrentUserInfo).SchoolID, EscapeSql(BeginDate), EscapeSql(EndDate), start, end, CheckOrderBy(OrderBy));
            // The result sets come back in this order: page, count, then the sums of ClassAmount,
            // ClassOrderAmount, NamingAmount and ReturnAmount.
            return base.SQLHelper.ExecuteDataset(strSql.ToString());
        }
        #endregion
    }
}
