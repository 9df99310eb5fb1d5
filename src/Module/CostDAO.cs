/*
 * Builds T-SQL text for one school's cost types, cost templates and dated cost entries, and runs
 * it through the inherited SQL helper to return DataSets. Every query is scoped to
 * CurrentUserInfo.SchoolID, and a date label is passed through EscapeSql before it is spliced into
 * a quoted literal. The paged queries number rows into a temp table, then return the requested
 * slice and the total count as separate result tables.
 */
using System.Text;
using System.Data;
using DALMERO.DAL.Base;
using DALMERO.Utility;

namespace DALMERO.DAL.Module {
    public class CostDAO : BaseWSDAO {
        public CostDAO(WSUserInfo pUserInfo)
            : base(pUserInfo) {
        }

        /// <summary>
        /// Doubling each single quote keeps the value inside its surrounding '...' literal, so
        /// O'Neil becomes O''Neil; null passes through unchanged.
        /// </summary>
        private static string EscapeSql(string value) {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// There is no IsDelete filter, so deleted types still count toward the maximum; isnull
        /// yields 0 when the school has no type rows at all.
        /// </summary>
        public DataSet GetMaxCostTypeNo() {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                select isnull(MAX(TypeID),0) as TypeID from MS45_SchoolCostType where SchoolID='{0}' 
            ", CurrentUserInfo.SchoolID);
            return base.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取费用类型列表
        /// </summary>
        public DataSet GetTypeList() {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"   
                select TypeID,TypeName from MS45_SchoolCostType
                where SchoolID='{0}' and IsDelete=0 
            ", CurrentUserInfo.SchoolID);
            return base.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取费用模板列表
        /// </summary>
        public DataSet GetModelList() {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"                     
                select  ms43.TID,ms43.CostName,ms43.CostType,ms45.TypeName as CostTypeName
                    ,Convert(decimal(18,2),ms43.CostMoney) as CostMoney,ms43.Remark 
                from MS43_SchoolCostModel as ms43
                left join MS45_SchoolCostType  as ms45 on ms43.CostType=ms45.TypeID and ms43.SchoolID=ms45.SchoolID 
                where ms43.SchoolID='{0}' and ms43.IsDelete=0 
            ", CurrentUserInfo.SchoolID);
            return base.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 获取费用详情列表
        /// </summary>
        public DataSet GetCostDetailList(string LabelDate, int start, int end, string Condition, string OrderBy) {
            // Format slots are {0} school, {1}/{2} page bounds, {3} Condition, {4} escaped
            // LabelDate, {5} OrderBy. Condition follows "where 1=1", so it must be empty or start
            // with "and"; OrderBy must be a non-empty sort list for ROW_NUMBER. The result holds
            // the page rows, including __rn, then the total count.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}' 
				declare @LabelDate varchar(50)='{4}'

				select CostID,COUNT(1) as PersonNum 
				into #cost
				from TS44_01_CostLinkPerson where IsDelete=0 
					and CostID in (
						select TID from MS44_SchoolCostDetail 
						where SchoolID=@SchoolID and LabelDate=@LabelDate and IsDelete=0
					)
				group by CostID

                select * 
                    ,ROW_NUMBER() over (Order by {5}) as __rn
                into #temp
                from (
                    select ms44.TID,ms44.LabelDate,ms44.CostName,ms44.CostType,ms44.IsOrlModel
                        ,Convert(decimal(18,2),ms44.CostMoney) as CostMoney ,ms44.Remark 
                        ,ISNULL(c.PersonNum,0) as PersonNum
	                    ,ms45.TypeName as CostTypeName 
	                    ,p.RealName as DoPersonName
                    from MS44_SchoolCostDetail as ms44
                    left join MS45_SchoolCostType  as ms45 on ms44.CostType=ms45.TypeID and ms44.SchoolID=ms45.SchoolID 
                    left join #cost as c on ms44.TID=c.CostID
                    left join IAS.dbo.Fenvobex_ContactPerson as p on ms44.LastUpdatePersonID=p.ContactPersonId
                    where ms44.SchoolID=@SchoolID and ms44.IsDelete=0
                    and ms44.LabelDate=@LabelDate
                ) as t where 1=1 {3}

                select * from #temp where __rn>{1} and __rn<={2}
                select COUNT(1) from #temp

                drop table #temp
                drop table #cost
            ", CurrentUserInfo.SchoolID,start,end,Condition,EscapeSql(LabelDate),OrderBy);

            // #cost counts non-deleted linked persons per cost on this date; costs with no links
            // get PersonNum 0 through ISNULL. Rows are kept where __rn > start and __rn <= end, so
            // start=20, end=40 returns rows 21 to 40.
            return base.SQLHelper.ExecuteDataset(strSql.ToString());
        }

        /// <summary>
        /// 创建"本月费用支出"饼图数据
        /// </summary>
        public DataSet TableForFeeInMonthPie(string LabelDate) {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}' 
				declare @LabelDate varchar(50)='{1}' 

				select ms44.CostType,ms45.TypeName as CostTypeName,ms44.CostName
					,isnull(ms44.CostMoney,0) as CostMoney
				into #temp
				from MS44_SchoolCostDetail as ms44
				left join MS45_SchoolCostType as ms45 on ms44.CostType=ms45.TypeID and ms44.SchoolID=ms45.SchoolID
				where ms44.LabelDate=@LabelDate and ms44.SchoolID=@SchoolID
					and ms44.IsDelete=0

				select CostType,CostTypeName as name
					,Convert(decimal(18,2),isnull(SUM(CostMoney),0)) as value 
				from #temp as t
				group by CostType,CostTypeName
				order by CostType

				select CostType,CostName as name 
					,Convert(decimal(18,2),isnull(SUM(CostMoney),0)) as value 
				from #temp as t
				group by CostType,CostName
				order by CostType

				drop table #temp
            ", CurrentUserInfo.SchoolID,EscapeSql(LabelDate));
            // Null CostMoney is counted as 0 in #temp before summing, so a type whose entries all
            // lack an amount still appears with value 0.00.
            return base.SQLHelper.ExecuteDataset(strSql.ToString());
        }


        /// <summary>
        /// 创建"本月费用支出"列表数据
        /// </summary>
        public DataSet TableForFeeInMonthList(string LabelDate,int start,int end) {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}' 
				declare @LabelDate varchar(50)='{1}' 

				select * 
					,ROW_NUMBER() over (order by CostMoney desc) as __rn
				into #temp
				from 
				(
					select ms44.LabelDate,ms44.CostName,ms45.TypeName as CostTypeName
						,Convert(decimal(18,2),isnull(ms44.CostMoney,0)) as CostMoney
						,p.RealName as DoPersonName
						,ms44.TID 
					from MS44_SchoolCostDetail as ms44
					left join MS45_SchoolCostType as ms45 on ms44.CostType=ms45.TypeID and ms44.SchoolID=ms45.SchoolID
					left join IAS.dbo.Fenvobex_ContactPerson as p on ms44.LastUpdatePersonID=p.ContactPersonId
					where ms44.LabelDate=@LabelDate and ms44.SchoolID=@SchoolID
						and ms44.IsDelete=0
				) as t

				select * from #temp where __rn>{2} and __rn<={3}
				select COUNT(1) from #temp
				select Convert(decimal(18,2),isnull(SUM(CostMoney),0)) as CostMoney from #temp
				 
				drop table #temp
            ", CurrentUserInfo.SchoolID, EscapeSql(LabelDate), start, end);
            // The three tables are the page slice, the count of all matching rows, and the sum
            // over all matching rows rather than only the returned page.
            return base.SQLHelper.ExecuteDataset(strSql.ToString());
        }
    }
}
