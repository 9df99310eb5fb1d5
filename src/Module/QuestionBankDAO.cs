/*
 * Builds T-SQL batches as formatted strings and runs them through the inherited SQLHelper for a
 * question bank: question modes, stem elements, bank questions with their options and media, exam
 * papers with their details, and exam plans. Read methods make one ExecuteDataset call and return
 * every SELECT of the batch as a table, in batch order. The four write methods take a caller's
 * transaction, and the plan deletion can also run without one. List methods stage rows in temp
 * tables, number them with ROW_NUMBER, slice the numbers by (start, end] for one page, return the
 * total count as a separate table and drop the temp tables at the end. Quoted string values go
 * through SafeSqlText, while Condition, OrderBy and similar arguments are spliced in as SQL text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using System.Text;
using DALMERO.Utility;
namespace DALMERO.DAL.Module
{
    /// <summary>
    /// 组卷管理
    /// </summary>
    public class QuestionBankDAO:BaseWSDAO
    {
        /// <summary>
        /// Hands the caller's user info to the base class; later methods read SchoolID and PersonID
        /// from CurrentUserInfo to scope queries and stamp updates.
        /// </summary>
        public QuestionBankDAO(DALMERO.Utility.WSUserInfo pUserInfo) : base(pUserInfo) { }
        #region 题库管理-单词句子...
        #region 获取题库所有模块类型
        /// <summary>
        /// 获取题库所有模块类型
        /// </summary>
        /// <returns></returns>
        public DataSet GetQuestionModeList()
        {
            #region sql
            // Returns two tables: distinct ModeType/knowledge pairs ordered by knowledge, then
            // every non-deleted mode ordered by ModeType and by LinkUrl descending.
            StringBuilder sql = new StringBuilder();
            // AppendFormat is used even without arguments, so any literal brace added to this text
            // must be doubled or the call throws a FormatException.
            sql.AppendFormat(@" 
                select distinct ModeType,knowledge from MS69_QuestionMode where IsDelete=0 order by knowledge
                select TID,ModeName,ModeType,LinkUrl from MS69_QuestionMode where IsDelete=0 order by ModeType,LinkUrl desc
            ");
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 根据条件获取题库type
        /// <summary>
        /// 根据条件获取题库type
        /// </summary>
        /// <param name="Condition"></param>
        /// <returns></returns>
        public DataSet GetQuestionModeByType(string Condition)
        {
            #region sql
            // Condition goes straight after IsDelete=0 without escaping, so the caller must pass a
            // complete fragment that starts with "and" or "order by"; a null formats as nothing
            // and returns all active modes.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
                select TID,ModeName,LinkUrl from MS69_QuestionMode where IsDelete=0
                {0}
            ", Condition);
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取常用的类型名
        /// <summary>
        /// 获取常用的类型名
        /// </summary>
        /// <param name="CodeCategory"></param>
        /// <returns></returns>
        public DataSet GetQsCommonType(string CodeCategory)
        {
            #region sql
            // Table 0 holds only the top-level entries of the category (ParentID is null); table 1
            // holds every entry of the category because its ParentID filter is commented out, so
            // it repeats the rows of table 0 as well.
            StringBuilder sql = new StringBuilder();
            // Both selects keep only enabled, non-deleted rows whose Language is CN and sort by
            // the sort column; the category value is escaped by SafeSqlText, so a value such as
            // O'Neil reaches SQL as O''Neil.
            sql.AppendFormat(@"  
               	select TID,CodeCategory,[Key],Value,sort,ParentID 
                from SCM01_SystemKeyInfo 
                where IsDelete=0 and IsEnabled=1 and [Language]='CN'
	                and CodeCategory='{0}' and ParentID is null
                order by sort

				select TID,CodeCategory,[Key],Value,sort,ParentID 
                from SCM01_SystemKeyInfo 
                where IsDelete=0 and IsEnabled=1 and [Language]='CN'
	                and CodeCategory='{0}' --and ParentID is not null
                order by sort
            ", SafeSqlText(CodeCategory));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 根据父级id获取选项
        /// <summary>
        /// 根据父级id获取选项
        /// </summary>
        /// <param name="pid"></param>
        /// <returns></returns>
        public DataSet GetQsOptionByPID(string pid)
        {
            #region sql
            // Options of a bank question are stored as child rows of the same table, so this
            // selects every non-deleted row whose ParentID equals pid.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
                 select * from MS71_QuestionsBank as a where a.IsDelete=0 and a.ParentID='{0}' 
            ", SafeSqlText(pid));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取创建的题干列表(完)
        /// <summary>
        /// 获取创建的题干列表(完)
        /// </summary>
        /// <returns></returns>
        public DataSet GetElementList(string ModeType, string Condition, int start, int end, string OrderBy, string CommonCondition)
        {
            #region sql
            // Placeholders: {0} start, {1} end, {2} Condition, {3} ModeType, {4} OrderBy, {5} the
            // search text. The inner query joins stem elements to their mode and keeps only modes
            // of the given ModeType; EnIndex and CnIndex hold the 1-based position of the search
            // text in each title, or 100 when absent, so OrderBy can rank better matches first.
            // Searching "cat" gives EnIndex 3 for "a cat" and 100 for "dog".
            StringBuilder sql = new StringBuilder();
            // ROW_NUMBER runs after the outer WHERE with Condition, so numbering and the later
            // count cover only filtered rows; start 20 and end 40 keep rows 21 to 40. Titles are
            // cast to varchar(2000), so longer text is cut at 2000 characters in the result.
            sql.AppendFormat(@"  
               --CreateDateTime desc
                select *
	                ,ROW_NUMBER() over (Order by {4}) as __rn
                into #temp
                from (
                    select 
                        case when CHARINDEX('{5}',ms70.EN_Title)=0 then 100 else CHARINDEX('{5}',ms70.EN_Title) end as  EnIndex
						,case when CHARINDEX('{5}',ms70.CN_Title)=0 then 100 else CHARINDEX('{5}',ms70.CN_Title) end as CnIndex
                        ,ms70.TID,ms70.Qs_Mode,ms69.ModeName as QsModeName,ms70.CreateDateTime
	                    ,Convert(varchar(2000),ms70.EN_Title) as EN_Title,Convert(varchar(2000),ms70.CN_Title) as CN_Title
	                    ,ms70.word_type,ms70.name_type,ms70.vowel_type,ms70.consonant_type
	                    ,ms70.tense_type,ms70.voice_type,ms70.sentence_type
	                    ,ms70.theme_type,ms70.scene_type
	                    ,ms70.edition_type,ms69.LinkUrl 
                        ,ms70.Qs_Audio,ms70.Qs_Img,ms70.Remark
                        ,ms70.LanguageKey
                    from MS70_Questions_Element as ms70 
                    inner join MS69_QuestionMode as ms69 on ms70.Qs_Mode=ms69.TID 
                    where ms70.IsDelete=0 and ms69.ModeType='{3}'
                ) as t 
                where 1=1 {2}
 
                select * into #ready from #temp where __rn>{0} and __rn<={1}
  
               select a.* 
					,STUFF(--词类
                        (select '-'+b.Value from WX.dbo.Split(a.word_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q003'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as word_type_name
                    ,STUFF(--分类
                        (select '-'+b.Value from WX.dbo.Split(a.name_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q005'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as name_type_name
                    ,STUFF(--元音
                        (select '-'+b.Value from WX.dbo.Split(a.vowel_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q010'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as vowel_type_name 
                    ,STUFF(--辅音
                        (select '-'+b.Value from WX.dbo.Split(a.consonant_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q011'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as consonant_type_name  
                     ,STUFF(--时态
                        (select '-'+b.Value from WX.dbo.Split(a.tense_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q007'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as tense_type_name  
                     ,STUFF(--语态
                        (select '-'+b.Value from WX.dbo.Split(a.voice_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q008'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as voice_type_name  
                     ,STUFF(--句式
                        (select '-'+b.Value from WX.dbo.Split(a.sentence_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q006'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as sentence_type_name   
                      ,STUFF(--主题	
                        (select '-'+b.Value from WX.dbo.Split(a.theme_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q009'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as theme_type_name   
                      ,STUFF(--场景	
                        (select '-'+b.Value from WX.dbo.Split(a.scene_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q002'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as scene_type_name   
                      ,STUFF(--版本	
                        (select '-'+b.Value from WX.dbo.Split(a.edition_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q001'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as edition_type_name    
                from #ready as a 
		
	
                select COUNT(1) from #temp
                 
                select TID,ele_ID,AudioUrl 
                from TS70_02_Element_ExtendForWordAudio
                where IsDelete=0 and ele_ID in (select TID from #ready)
                order by sort 

                drop table #ready
                drop table #temp
            ", start, end, Condition, SafeSqlText(ModeType), OrderBy, SafeSqlText(CommonCondition));
            #endregion
            // Returns the page with category names (table 0), the filtered total (table 1) and the
            // audio rows of the page's elements ordered by sort (table 2). Each *_type_name column
            // splits the comma-separated codes, looks each one up in SCM01_SystemKeyInfo under its
            // own CodeCategory, and joins the names with '-'; STUFF removes the leading dash, so
            // codes "1,3" whose names are n and v become "n-v".
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取题干表(句子，范围题)(有)
        /// <summary>
        /// 获取题干表(句子，范围题)
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="common"></param>
        /// <param name="Condition"></param>
        /// <returns></returns>
        public DataSet GetElementRangeList(int start, int end, string common, string Condition)
        {
            #region sql
            // Placeholders: {0} start, {1} end, {2} common, {3} Condition. common filters the
            // inner query beside IsDelete=0 and Condition filters the outer one, so both must be
            // SQL fragments starting with "and".
            StringBuilder sql = new StringBuilder();
            // The rn column is 100 for one fixed Qs_Mode and 1 for all others, so rows of that
            // mode are numbered after every other row and, within each group, by EN_Title. The
            // batch returns the requested page followed by the filtered count.
            sql.AppendFormat(@"  
                select *
                    ,ROW_NUMBER() over (order by rn,EN_Title) as __rn
                into #temp 
                from (
                    select TID,Convert(varchar(2000),EN_Title) as EN_Title,Convert(varchar(2000),CN_Title) as CN_Title
                        ,Qs_Mode,Qs_Img,Qs_Audio,Remark 
	                    ,case when Qs_Mode='d1c581bc-236b-44e4-a5fe-19c8c2985c9e' then 100 else 1 end as rn
                    from MS70_Questions_Element 
                    where IsDelete=0 {2}
                ) as t 
                where 1=1 {3}
                order by rn

                select * from #temp where __rn>{0} and __rn<={1}
                select count(1) from #temp
                drop table #temp
            ", start, end, common, Condition);
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取某个元素的详细内容
        /// <summary>
        /// 获取某个元素的详细内容
        /// </summary>
        /// <param name="QsTid"></param>
        /// <returns></returns>
        public DataSet GetElementDetail(string QsTid)
        {
            #region sql
            // @QsTid is declared once and reused by the first select; the left join to the mode
            // table keeps an element whose mode row is missing, with QsModeName null. No match
            // gives an empty table 0.
            StringBuilder sql = new StringBuilder();
            // Table 0 is the element with names resolved per category, as in the list query; table
            // 1 is its non-deleted word audio rows ordered by sort.
            sql.AppendFormat(@"  
                declare @QsTid varchar(50)='{0}'
				select a.TID,a.Qs_Mode,ms69.ModeName as QsModeName
	                    ,a.EN_Title,a.CN_Title,a.Qs_Audio,a.Qs_Img 
	                    ,a.word_type,a.name_type,a.vowel_type,a.consonant_type
	                    ,a.tense_type,a.voice_type,a.sentence_type
	                    ,a.theme_type,a.scene_type
	                    ,a.edition_type,a.Remark
	                   ,STUFF(--词类
                        (select '-'+b.Value from WX.dbo.Split(a.word_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q003'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as word_type_name
                    ,STUFF(--分类
                        (select '-'+b.Value from WX.dbo.Split(a.name_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q005'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as name_type_name
                    ,STUFF(--元音
                        (select '-'+b.Value from WX.dbo.Split(a.vowel_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q010'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as vowel_type_name 
                    ,STUFF(--辅音
                        (select '-'+b.Value from WX.dbo.Split(a.consonant_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q011'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as consonant_type_name  
                     ,STUFF(--时态
                        (select '-'+b.Value from WX.dbo.Split(a.tense_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q007'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as tense_type_name  
                     ,STUFF(--语态
                        (select '-'+b.Value from WX.dbo.Split(a.voice_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q008'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as voice_type_name  
                     ,STUFF(--句式
                        (select '-'+b.Value from WX.dbo.Split(a.sentence_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q006'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as sentence_type_name   
                      ,STUFF(--主题	
                        (select '-'+b.Value from WX.dbo.Split(a.theme_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q009'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as theme_type_name   
                      ,STUFF(--场景	
                        (select '-'+b.Value from WX.dbo.Split(a.scene_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q002'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as scene_type_name   
                      ,STUFF(--版本	
                        (select '-'+b.Value from WX.dbo.Split(a.edition_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q001'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as edition_type_name  
                from MS70_Questions_Element as a 
                left join MS69_QuestionMode as ms69 on a.Qs_Mode=ms69.TID 
                where a.TID=@QsTid

                select TID,ele_ID,AudioUrl,sort 
                from TS70_02_Element_ExtendForWordAudio as a 
                where IsDelete=0 and a.ele_ID='{0}'  
                order by sort  
            ", SafeSqlText(QsTid));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取所有题型
        /// <summary>
        /// 获取所有题型
        /// </summary>
        /// <param name="ModeType"></param>
        /// <param name="Condition"></param>
        /// <returns></returns>
        public DataSet GetQsList(string ModeType, string Condition, int start, int end, string ExamID, string ModeDetailID, string SortOrderBy)
        {
            #region sql
            // Placeholders: {0} start, {1} end, {2} Condition, {3} ModeType, {4} ExamID, {5}
            // ModeDetailID, {6} SortOrderBy, {7} the current SchoolID. #school holds the current
            // school, every school sharing its SuperiorOrganization, and that superior itself;
            // union removes duplicates, and only questions whose SchoolID is in this set are
            // listed.
            StringBuilder sql = new StringBuilder();
            // #know pairs each mode with its knowledge codes and names; because ts69.IsDelete=0
            // sits in WHERE, modes with no knowledge row drop out, so questions of those modes get
            // null knowCode and knowName after the left join to #ks. #ks collapses #know to one
            // row per mode with the codes and names joined by commas.
            sql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{7}'
                select * 
                into #school
                from (
	                select ClientId as SchoolID,UserName as SchoolCode from IAS.dbo.Fenvobex_Client
	                where ClientId=@SchoolID
	                union
	                select ClientId as SchoolID,UserName as SchoolCode from IAS.dbo.Fenvobex_Client
	                where SuperiorOrganization in 
		                (select SuperiorOrganization from IAS.dbo.Fenvobex_Client
			                where ClientId=@SchoolID)
		                or ClientId in 
		                (select SuperiorOrganization from IAS.dbo.Fenvobex_Client
			                where ClientId=@SchoolID)
                ) as t

                select ms69.TID,ms69.ModeName,ms69.ModeType,ts69.KCode,s.[Key],s.Value
				into #know
				from MS69_QuestionMode as ms69  
				left join TS69_01_Knowledge as ts69 on ms69.TID=ts69.ModeID
				left join SCM01_SystemKeyInfo as s on ts69.KCode=s.[Key] and s.CodeCategory='Q015'
					and s.IsDelete=0 and s.IsEnabled=1 and s.[Language]='CN'
				where ms69.IsDelete=0  and ts69.IsDelete=0
				 
				SELECT c.TID as ModeID,c.ModeName,c.ModeType
                    ,( STUFF(( 
		                select ',' + KCode 
		                from #know WHERE TID = c.TID
                        FOR XML PATH('')), 1, 1, '') )  as KCode    
                     ,( STUFF(( 
		                select ',' + Value 
		                from #know as t WHERE t.TID = c.TID
                        FOR XML PATH('')), 1, 1, '') )  as KValue   
                into #ks
                FROM #know as c
                GROUP BY  c.TID,c.ModeName,c.ModeType

                ---CreateDateTime desc
                select * 
	                ,ROW_NUMBER() over (Order by {6}) as __rn
                into #temp
                from (
                    select ms71.TID,ms71.Qs_Mode,ms69.ModeName as QsModeName,ms71.CreateDateTime
	                    ,ms71.EN_Title,ms71.CN_Title,ms71.Qs_Audio,ms71.Qs_Img
	                    ,ms71.word_type,ms71.name_type,ms71.vowel_type,ms71.consonant_type
	                    ,ms71.tense_type,ms71.voice_type,ms71.sentence_type
	                    ,ms71.theme_type,ms71.scene_type
	                    ,ms71.edition_type,ms69.LinkUrl
                        ,ms71.IsEnabled,ms71.QsCode
                        ,s.KCode as knowCode,s.KValue as knowName
                        ,(select count(OriginalQuestionID) from TS72_01_ExamDetail as a 
							where ExamID='{4}' and a.IsDelete=0 
								and a.OriginalQuestionID=ms71.TID) as IsInExam
                        ,( select count(TID) from TS76_03_PlanDetail_QsInfo as a 
				            where ModeID='{5}' and IsDelete=0 and QsID=ms71.TID ) as IsInPlanMode 
                        ,( select top 1 TID from TS72_01_ExamDetail as a 
							where ExamID='{4}' and a.IsDelete=0 
								and a.OriginalQuestionID=ms71.TID) as ExamDetailID
                        ,ms71.Remark,ms71.IsSync
                    from MS71_QuestionsBank as ms71 
                    inner join MS69_QuestionMode as ms69 on ms71.Qs_Mode=Convert(varchar(50),ms69.TID)
                    left join #ks as s on ms69.TID=s.ModeID
                    where ms71.IsDelete=0  and ms69.ModeType='{3}'
                        and ms71.SchoolID in (select SchoolID from #school)
                ) as t 
                where 1=1 {2}
 
                select * into #ready from #temp where __rn>{0} and __rn<={1}
  
                select distinct OriginalQuestionID as QsTid,p.ExamCode,p.TestName,Convert(varchar(50),p.TID) as ExamID
                into #exam
                from TS72_01_ExamDetail as e 
                left join MS72_ExamPaper as p on e.ExamID=p.TID
                where e.IsDelete=0 and e.OriginalQuestionID in (select TID from #ready)

               select a.* ,e.ExamCode,e.TestName,e.ExamID
					,STUFF(--词类
                        (select '-'+b.Value from WX.dbo.Split(a.word_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q003'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as word_type_name
                    ,STUFF(--分类
                        (select '-'+b.Value from WX.dbo.Split(a.name_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q005'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as name_type_name
                    ,STUFF(--元音
                        (select '-'+b.Value from WX.dbo.Split(a.vowel_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q010'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as vowel_type_name 
                    ,STUFF(--辅音
                        (select '-'+b.Value from WX.dbo.Split(a.consonant_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q011'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as consonant_type_name  
                     ,STUFF(--时态
                        (select '-'+b.Value from WX.dbo.Split(a.tense_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q007'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as tense_type_name  
                     ,STUFF(--语态
                        (select '-'+b.Value from WX.dbo.Split(a.voice_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q008'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as voice_type_name  
                     ,STUFF(--句式
                        (select '-'+b.Value from WX.dbo.Split(a.sentence_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q006'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as sentence_type_name   
                      ,STUFF(--主题	
                        (select '-'+b.Value from WX.dbo.Split(a.theme_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q009'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as theme_type_name   
                      ,STUFF(--场景	
                        (select '-'+b.Value from WX.dbo.Split(a.scene_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q002'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as scene_type_name   
                      ,--STUFF(--版本	
                        --(select '-'+b.Value from WX.dbo.Split(a.edition_type,',') a
                        --inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q001'
						--	and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        --for xml path('')),1,1,'')
                        '' as edition_type_name    
                from #ready as a 
                left join (
					 SELECT QsTid 
						,( STUFF(( 
							select ',' + ExamCode 
							from #exam WHERE QsTid = c.QsTid
							FOR XML PATH('')), 1, 1, '') )  as ExamCode    
                        ,( STUFF(( 
							select ',' + TestName 
							from #exam WHERE QsTid = c.QsTid
							FOR XML PATH('')), 1, 1, '') )  as TestName 
                        ,( STUFF(( 
							select ',' + ExamID 
							from #exam WHERE QsTid = c.QsTid
							FOR XML PATH('')), 1, 1, '') )  as ExamID    
					FROM #exam as c
					GROUP BY  c.QsTid 
                ) as e on a.TID=e.QsTid
		
                select COUNT(1) from #temp
                
                select * from MS73_ExamPaper_Edition where IsDelete=0

                select [KEY] as KCode,Value as KName
                from  SCM01_SystemKeyInfo as s where   s.CodeCategory='Q015'
					and s.Language='CN' and s.IsDelete=0 and s.IsEnabled=1
				order by KCode

                drop table #ready
                drop table #temp
                drop table #know
                drop table #ks
                drop table #exam
                drop table #school
            ", start, end, Condition, SafeSqlText(ModeType), SafeSqlText(ExamID), SafeSqlText(ModeDetailID), SortOrderBy,this.CurrentUserInfo.SchoolID);
            #endregion
            // Per question, IsInExam counts its detail rows in ExamID, IsInPlanMode counts its
            // rows in plan mode ModeDetailID, and ExamDetailID takes one such detail TID. #exam
            // lists every exam that holds a question of the page, and the left join turns it into
            // comma lists of ExamCode, TestName and ExamID. Returns the page (edition_type_name is
            // always an empty string), the filtered count, all editions and the knowledge code
            // list.
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取某个题目的详情
        /// <summary>
        /// 获取某个题目的详情
        /// </summary>
        /// <param name="QsTid"></param>
        /// <returns></returns>
        public DataSet GetQsDetail(string QsTid)
        {
            #region sql
            // Table 0 is the bank question with category names; table 1 its options, which are
            // child rows ordered by OptionSort, with nulls first in the ordering but shown as 0.
            StringBuilder sql = new StringBuilder();
            // Tables 2 and 3 are the line images (ordered by ImgType, then sort) and the word
            // audio (ordered by sort) that hang off the question's TID, with null sorts shown as
            // 0.
            sql.AppendFormat(@"  
                declare @QsTid varchar(50)='{0}'
				select a.TID,a.ele_Mode,a.Qs_Mode,a.QsCode,ms69.ModeName as QsModeName
	                    ,a.EN_Title,a.CN_Title,a.IsEnabled,a.Qs_Audio,a.Qs_Img
	                    ,a.answer,a.IsShowTitle,a.IsShowImg,a.IsShowAudio
	                    ,a.word_type,a.name_type,a.vowel_type,a.consonant_type
	                    ,a.tense_type,a.voice_type,a.sentence_type
	                    ,a.theme_type,a.scene_type,a.Remark
	                    ,a.edition_type
	                   ,STUFF(--词类
                        (select '-'+b.Value from WX.dbo.Split(a.word_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q003'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as word_type_name
                    ,STUFF(--分类
                        (select '-'+b.Value from WX.dbo.Split(a.name_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q005'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as name_type_name
                    ,STUFF(--元音
                        (select '-'+b.Value from WX.dbo.Split(a.vowel_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q010'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as vowel_type_name 
                    ,STUFF(--辅音
                        (select '-'+b.Value from WX.dbo.Split(a.consonant_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q011'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as consonant_type_name  
                     ,STUFF(--时态
                        (select '-'+b.Value from WX.dbo.Split(a.tense_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q007'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as tense_type_name  
                     ,STUFF(--语态
                        (select '-'+b.Value from WX.dbo.Split(a.voice_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q008'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as voice_type_name  
                     ,STUFF(--句式
                        (select '-'+b.Value from WX.dbo.Split(a.sentence_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q006'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as sentence_type_name   
                      ,STUFF(--主题	
                        (select '-'+b.Value from WX.dbo.Split(a.theme_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q009'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as theme_type_name   
                      ,STUFF(--场景	
                        (select '-'+b.Value from WX.dbo.Split(a.scene_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q002'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as scene_type_name   
                      ,STUFF(--版本	
                        (select '-'+b.Value from WX.dbo.Split(a.edition_type,',') a
                        inner join SCM01_SystemKeyInfo b ON b.[Key]=a.items and CodeCategory='Q001'
							and b.IsDelete=0 and b.IsEnabled=1 and b.[Language]='CN'
                        for xml path('')),1,1,''
                      )  as edition_type_name  
                from MS71_QuestionsBank as a 
                left join MS69_QuestionMode as ms69 on a.Qs_Mode=ms69.TID 
                where a.TID=@QsTid
                    
                select a.TID,a.ParentID
					,a.CN_Title as TextOption,a.Qs_Img as ImgOption,a.Qs_Audio as AudioOption
					,a.OptionCode,isnull(a.OptionSort,0) as OptionSort
                from MS71_QuestionsBank as a 
                where a.IsDelete=0 and a.ParentID=@QsTid
                order by a.OptionSort
    
                select a.TID,a.ele_ID,a.ImgType,a.ImgUrl,isnull(a.sort,0) as sort 
                from TS71_01_Element_ExtendForLine as a
                where a.IsDelete=0 
					and a.ele_ID=@QsTid
                order by a.ImgType,a.sort

                select a.TID,a.ele_ID,a.AudioUrl,isnull(a.sort,0) as sort
                from TS71_02_Element_ExtendForWordAudio as a
                where a.IsDelete=0 
					and a.ele_ID =@QsTid
                order by a.sort
            ", SafeSqlText(QsTid));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取当前试卷的最大的序号
        /// <summary>
        /// 获取当前试卷的最大的序号
        /// </summary>
        /// <param name="ExamID"></param>
        /// <returns></returns>
        public DataSet GetMaxSort(string ExamID)
        {
            #region sql
            // Returns one row with the highest sort among the exam's non-deleted details, or 0
            // when it has none, as isnull turns the null max into 0.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
                select isnull(max(sort),0) from  [dbo].[TS72_01_ExamDetail] 
                where IsDelete=0 and ExamID='{0}'
            ", SafeSqlText(ExamID));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取题干表，用于检查
        /// <summary>
        /// 获取题干表，用于检查
        /// </summary>
        /// <returns></returns>
        public DataSet GetElementForCheck(string titles)
        {
            #region sql
            // titles is spliced into the inner WHERE as a SQL fragment; ROW_NUMBER partitions by
            // EN_Title ordered by CreateDateTime, so for each matching title only the
            // earliest-created element is returned. Two "apple" rows created earlier and later
            // yield just the earlier one.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
                select * 
                from (
	                select * 
		                ,ROW_NUMBER() over (partition by EN_Title order by EN_Title,CreateDateTime) as rn
	                from (
		                select TID
			                ,Convert(varchar(2000),EN_Title) as EN_Title,Convert(varchar(2000),CN_Title) as CN_Title 
			                ,Qs_Img,Qs_Audio,CreateDateTime
		                from MS70_Questions_Element 
		                where IsDelete=0 
	                ) as t where 1=1 {0}
                ) as t where rn=1
            ", titles);
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 题目详情，涉及试卷
        /// <summary>
        /// 题目详情，涉及试卷 
        /// </summary>
        /// <returns></returns>
        public DataSet GetQsInExamInfo(string QsTid)
        {
            #region sql
            // The left join gives one row per non-deleted exam detail that points at the question,
            // and the outer ExamID filter drops the null row, so a question in no exam returns an
            // empty table.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
                declare @QsTid varchar(50)='{0}'
				select * 
				from (
					select t.TID,e.ExamID 
					from MS71_QuestionsBank as t 
					left join TS72_01_ExamDetail as e on t.TID=e.OriginalQuestionID and e.IsDelete=0
					where t.TID=@QsTid
                ) as t where ExamID is not null
            ", SafeSqlText(QsTid));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #endregion
        #region 获取元音的名称(根据下标)
        /// <summary>
        /// 获取元音的名称(根据下标)
        /// </summary>
        /// <param name="VowelType"></param>
        /// <returns></returns>
        public DataSet GetVowelTypeForAdd(string VowelType)
        {
            #region sql
            // Table 0 is the Q010 entry with the given key, with no check on IsEnabled or
            // Language. Table 1 is the next free key: the largest key converted to int, plus one,
            // so keys 1 to 12 give 13. Every key in the category must convert to int or the batch
            // fails, and an empty category gives null.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
                select * from SCM01_SystemKeyInfo where IsDelete=0 and CodeCategory='Q010' and [Key]='{0}'
                declare @next int=0
                select @next=max(Convert(int,[Key]))+1 from SCM01_SystemKeyInfo where IsDelete=0 and CodeCategory='Q010'  
                select @next
            ", SafeSqlText(VowelType));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取辅音的名称(根据下标)
        /// <summary>
        /// 获取辅音的名称(根据下标)
        /// </summary>
        /// <param name="ConsonantType"></param>
        /// <returns></returns>
        public DataSet GetConsonantTypeForAdd(string ConsonantType)
        {
            #region sql
            // Same two results as the vowel lookup, for CodeCategory Q011: the entry with the
            // given key, then the largest numeric key plus one.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
                select * from SCM01_SystemKeyInfo where IsDelete=0 and CodeCategory='Q011' and [Key]='{0}'
                declare @next int=0
                select @next=max(Convert(int,[Key]))+1 from SCM01_SystemKeyInfo where IsDelete=0 and CodeCategory='Q011'  
                select @next
            ", SafeSqlText(ConsonantType));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 试卷列表
        /// <summary>
        /// 试卷列表
        /// </summary>
        /// <param name="Condition"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataSet GetExamList(string Condition, int start, int end)
        {
            #region sql
            // Placeholders: {0} start, {1} end, {2} Condition, {3} the current SchoolID; #school
            // is built as in GetQsList. Papers with a null or empty TestName are left out, Range,
            // Type and Mode get their names from categories Q012, Q013 and Q014, and rows are
            // numbered newest first.
            StringBuilder sql = new StringBuilder();
            // Table 2 counts joined rows per page exam and knowledge code, so a detail whose mode
            // maps to two codes counts once under each, and an exam with no details still yields
            // one row with a null KCode and a count of 1. The batch returns page, filtered count,
            // these counts, the knowledge list and the edition list.
            sql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{3}'
                select * 
                into #school
                from (
	                select ClientId as SchoolID,UserName as SchoolCode from IAS.dbo.Fenvobex_Client
	                where ClientId=@SchoolID
	                union
	                select ClientId as SchoolID,UserName as SchoolCode from IAS.dbo.Fenvobex_Client
	                where SuperiorOrganization in 
		                (select SuperiorOrganization from IAS.dbo.Fenvobex_Client
			                where ClientId=@SchoolID)
		                or ClientId in 
		                (select SuperiorOrganization from IAS.dbo.Fenvobex_Client
			                where ClientId=@SchoolID)
                ) as t

                select * 
	                ,ROW_NUMBER() over (Order by t.CreateDateTime desc) as __rn 
                into #temp
                from (
	                select a.TID,a.ExamCode,a.TestName,a.QsNum,a.WordNum,a.SentenceNum,a.TalkNum,a.EssayNum
		                ,a.[Range],a.[Type],a.Mode
		                ,q3.Value as RangeName,q5.Value as TypeName,q10.Value as ModeName
		                ,a.CreateDateTime,a.EditionType
                        ,a.IsUse
	                from MS72_ExamPaper as a
	                left join SCM01_SystemKeyInfo as q3 on q3.IsDelete=0 and q3.IsEnabled=1
		                and q3.[Language]='CN' and q3.CodeCategory='Q012' and a.[Range]=q3.[Key]--范围
	                left join SCM01_SystemKeyInfo as q5 on q5.IsDelete=0 and q5.IsEnabled=1
		                and q5.[Language]='CN' and q5.CodeCategory='Q013' and a.[Type]=q5.[Key]--类型
	                left join SCM01_SystemKeyInfo as q10 on q10.IsDelete=0 and q10.IsEnabled=1
		                and q10.[Language]='CN' and q10.CodeCategory='Q014' and a.Mode=q10.[Key]--模式 
	                where a.IsDelete=0 and a.TestName is not null and a.TestName<>''
                        and a.SchoolID in (select SchoolID from #school)
                ) as t
                where 1=1 {2}

                select * into #ready from #temp as a where a.__rn>{0} and a.__rn<={1}
                
                select * from #ready

                select COUNT(1) from #temp

                select TID,KCode,KName,COUNT(1) as KNum 
                from (
                    select t.TID,k.KCode,s.Value as KName 
                    from #ready as t
                    left join TS72_01_ExamDetail as e on t.TID=e.ExamID and e.IsDelete=0
                    left join MS69_QuestionMode as m on m.TID=e.Qs_Mode
                    left join TS69_01_Knowledge as k on m.TID=k.ModeID
                    left join SCM01_SystemKeyInfo as s on k.KCode=s.[Key] and s.CodeCategory='Q015'
					    and s.Language='CN' and s.IsDelete=0 and s.IsEnabled=1
                ) as t
                group by TID,KCode,KName
                order by TID,KCode,KName
                
                select [KEY] as KCode,Value as KName
                from  SCM01_SystemKeyInfo as s where   s.CodeCategory='Q015'
					and s.Language='CN' and s.IsDelete=0 and s.IsEnabled=1
				order by KCode
  
                select * from MS73_ExamPaper_Edition where IsDelete=0

                drop table #temp 
                drop table #ready 
                drop table #school
            ", start, end, Condition, this.CurrentUserInfo.SchoolID);
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 课中课后试卷列表(只有课中或只要课后)
        /// <summary>
        /// 课中课后试卷列表用于选择
        /// </summary>
        /// <param name="Condition"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public DataSet GetExamListForCwSelected(string Condition, int start, int end)
        {
            #region sql
            // Placeholders: {0} start, {1} end, {2} Condition, {3} SchoolID, {4} PersonID. Unlike
            // GetExamList, the school filter sits in the outer WHERE next to Condition, the key is
            // returned as ExamID, and IsMine is 1 only for papers created by the current person.
            StringBuilder sql = new StringBuilder();
            // Only the page and the filtered count come back; the paging rule is the same, rows
            // above start and up to end.
            sql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{3}'    
                declare @PersonID varchar(50)='{4}'  
                
                select * 
                into #school
                from (
	                select ClientId as SchoolID,UserName as SchoolCode from IAS.dbo.Fenvobex_Client
	                where ClientId=@SchoolID
	                union
	                select ClientId as SchoolID,UserName as SchoolCode from IAS.dbo.Fenvobex_Client
	                where SuperiorOrganization in 
		                (select SuperiorOrganization from IAS.dbo.Fenvobex_Client
			                where ClientId=@SchoolID)
		                or ClientId in 
		                (select SuperiorOrganization from IAS.dbo.Fenvobex_Client
			                where ClientId=@SchoolID)
                ) as t
               
                select * 
	                ,ROW_NUMBER() over (Order by t.CreateDateTime desc) as __rn 
                into #temp
                from (
	                select a.TID as ExamID,a.ExamCode,a.TestName,a.QsNum,a.WordNum,a.SentenceNum,a.TalkNum,a.EssayNum
		                ,a.[Range],a.[Type],a.Mode
		                ,q3.Value as RangeName,q5.Value as TypeName,q10.Value as ModeName
		                ,a.CreateDateTime,a.EditionType
                        ,a.IsUse,a.SchoolID
                        ,case when a.CreatePersonID=@PersonID then 1 else 0 end as IsMine
	                from MS72_ExamPaper as a
	                left join SCM01_SystemKeyInfo as q3 on q3.IsDelete=0 and q3.IsEnabled=1
		                and q3.[Language]='CN' and q3.CodeCategory='Q012' and a.[Range]=q3.[Key]--范围
	                left join SCM01_SystemKeyInfo as q5 on q5.IsDelete=0 and q5.IsEnabled=1
		                and q5.[Language]='CN' and q5.CodeCategory='Q013' and a.[Type]=q5.[Key]--类型
	                left join SCM01_SystemKeyInfo as q10 on q10.IsDelete=0 and q10.IsEnabled=1
		                and q10.[Language]='CN' and q10.CodeCategory='Q014' and a.Mode=q10.[Key]--模式 
	                where a.IsDelete=0 and a.TestName is not null and a.TestName<>''
                ) as t
                where 1=1 and t.SchoolID in (select SchoolID from #school) {2}

                select * into #ready from #temp as a where a.__rn>{0} and a.__rn<={1}
                
                select * from #ready

                select COUNT(1) from #temp
 
                drop table #temp 
                drop table #ready 
                drop table #school
            ", start, end, Condition, this.CurrentUserInfo.SchoolID, this.CurrentUserInfo.PersonID);
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 试卷详情
        /// <summary>
        /// 试卷详情
        /// </summary>
        /// <param name="ExamID">主keyID字符</param>
        /// <param name="ExamCode">试卷编号</param>
        /// <returns></returns>
        public DataSet GetExamDetail(string ExamID, string ExamCode)
        {
            #region sql
            // A paper matches by its TID as text or by ExamCode, so either argument can identify
            // it; table 0 adds SumScore over non-deleted details and the edition name.
            StringBuilder sql = new StringBuilder();
            // @TID is then reassigned to the matched paper's real TID, so the detail, option, line
            // image and word audio tables also work when only ExamCode was given. With no match
            // @TID keeps the input text; when several papers match, the assignment keeps a single
            // row's TID.
            sql.AppendFormat(@"  
                declare @TID varchar(50)='{0}'
                declare @ExamCode varchar(50)='{1}'
	            select a.TID,a.ExamCode,a.TestName,a.QsNum,a.WordNum,a.SentenceNum,a.TalkNum,a.EssayNum
		            ,a.[Range],a.[Type],a.Mode
		            ,q3.Value as RangeName,q5.Value as TypeName,q10.Value as ModeName
		            ,a.CreateDateTime
                    ,(select SUM(Score) from TS72_01_ExamDetail where IsDelete=0 and ExamID=a.TID) as SumScore
	                ,a.EditionType,e.EName as EditionTypeName,a.Content
	            from MS72_ExamPaper as a
	            left join MS73_ExamPaper_Edition as e on a.EditionType=e.ECode
	            left join SCM01_SystemKeyInfo as q3 on q3.IsDelete=0 and q3.IsEnabled=1
		            and q3.[Language]='CN' and q3.CodeCategory='Q012' and a.[Range]=q3.[Key]--范围
	            left join SCM01_SystemKeyInfo as q5 on q5.IsDelete=0 and q5.IsEnabled=1
		            and q5.[Language]='CN' and q5.CodeCategory='Q013' and a.[Type]=q5.[Key]--类型
	            left join SCM01_SystemKeyInfo as q10 on q10.IsDelete=0 and q10.IsEnabled=1
		            and q10.[Language]='CN' and q10.CodeCategory='Q014' and a.Mode=q10.[Key]--模式 
	            where convert(varchar(50),a.TID)=@TID or a.ExamCode=@ExamCode

                select @TID=TID from MS72_ExamPaper where convert(varchar(50),TID)=@TID or ExamCode=@ExamCode
 
	            select a.TID,a.Answer,a.Score,a.sort,a.OriginalQuestionID,a.OriginalQsCode
		            ,a.CN_Title,a.EN_Title,a.Qs_Audio,a.Qs_Img
		            ,a.IsShowAudio,a.IsShowImg,a.IsShowTitle,a.Qs_Mode
		            ,m.ModeName as QsModeName,m.LinkUrl
	            from TS72_01_ExamDetail as a 
	            left join MS69_QuestionMode as m on a.Qs_Mode=m.TID
	            where a.IsDelete=0 
                    and a.ExamID=@TID
	            order by a.sort

	            select o.TID,o.DetailID,o.sort,o.Code
		            ,o.OptionText as TextOption,o.OptionImg as ImgOption,o.OptionAudio as AudioOption
	            from TS72_02_ExamDetail_Options as o
	            where  o.IsDelete=0 and  o.DetailID in 
		            (select TID from TS72_01_ExamDetail where IsDelete=0 
                        and ExamID=@TID) 
	            order by o.sort
	
	            select * 
	            from (
		            select i.TID,i.DetailID,i.sort 
			            ,i.ImgUrl,i.ImgType
		            from TS72_03_ExamDetail_LineImgs as i 
		            where  i.IsDelete=0 and i.DetailID in 
			            (select TID from TS72_01_ExamDetail where IsDelete=0 and ExamID=@TID)
	            ) as t
	            order by t.ImgType,t.sort
	            
	            select * 
	            from (
		            select ms72.TID,ms72.DetailID ,ms72.AudioUrl,ms72.sort
		            from TS72_04_ExamDetail_WordAudio as ms72  
		            where ms72.IsDelete=0 and ms72.DetailID in 
			            (select TID from TS72_01_ExamDetail where IsDelete=0 and ExamID=@TID)
	            ) as t
	            order by t.sort
            ", SafeSqlText(ExamID), SafeSqlText(ExamCode));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取试卷中题型数量统计
        /// <summary>
        /// 获取试卷中题型数量统计
        /// </summary>
        /// <returns></returns>
        public DataSet GetShoppingNum(string ExamID)
        {
            #region sql
            // #temp flattens paper, details, mode and knowledge codes; since e.IsDelete=0 sits in
            // WHERE, a paper without details adds no rows. Table 0 lists every ModeType with its
            // count of distinct details, 0 when absent; distinct is needed because a detail
            // repeats once per knowledge code.
            StringBuilder sql = new StringBuilder();
            // Table 1 lists every knowledge code with the number of #temp rows for it, so a single
            // detail whose mode has codes K1 and K2 gives ModeNum 1 for its type and KNum 1 for
            // both K1 and K2.
            sql.AppendFormat(@"    
                select a.TID,a.TestName,e.Qs_Mode,e.OriginalQuestionID
	                ,m.ModeName,m.ModeType,e.TID as DetailID
	                ,k.KCode,c.Value as KName
                into #temp
                from MS72_ExamPaper as a
                left join TS72_01_ExamDetail as e on a.TID=e.ExamID 
                left join MS69_QuestionMode as m on e.Qs_Mode=m.TID
                left join TS69_01_Knowledge as k on m.TID=k.ModeID
                left join SCM01_SystemKeyInfo as c on k.KCOde=c.[Key] and c.CodeCategory='Q015' and c.IsDelete=0
	                and c.IsEnabled=1 and c.[Language]='CN'
                where a.TID='{0}' and e.IsDelete=0

                select t.ModeType,ISNULL(ModeNum,0) as ModeNum
                from (
	                select distinct ModeType from MS69_QuestionMode
                ) as t
                left join (
	                select ModeType,COUNT(distinct DetailID) as ModeNum from #temp
	                group by ModeType
                ) as m on t.ModeType=m.ModeType

                select t.KCode,t.Value as KName,ISNULL(KNum,0) as KNum
                from (
	                select distinct [Key] as KCode,Value from SCM01_SystemKeyInfo 
	                where CodeCategory='Q015' and IsDelete=0
		                and IsEnabled=1 and [Language]='CN'
                ) as t
                left join (
	                select KCode,COUNT(1) as KNum from #temp
	                group by KCode
                ) as m on t.KCode=m.KCode
  
                drop table #temp
            ", SafeSqlText(ExamID));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取题库模块类型只要题干
        /// <summary>
        /// 获取题库模块类型只要题干
        /// </summary>
        /// <returns></returns>
        public DataSet GetEleQsModeType()
        {
            #region sql
            // Keeps one mode per ModeType; ordering by the partition key itself gives no tiebreak,
            // so which mode of a type comes back is not fixed, and deleted modes are not filtered
            // out.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"    
                select * from (
					select TID,ModeName,ModeType 
						,ROW_NUMBER() over (Partition by ModeType order by ModeType) as __rn
					from MS69_QuestionMode
                ) as t where t.__rn=1  
            ");
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取试卷版本
        /// <summary>
        /// 获取试卷版本
        /// </summary>
        /// <returns></returns>
        public DataSet GetEditionList()
        {
            #region sql
            // Table 0 holds top-level editions and table 1 their children, both CN and ordered by
            // ECode; HasImg is 1 only when ImgUrl is neither null nor empty.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"     
                select ECode,EName,ParentID as ParentCode,lvl,ImgUrl
                    ,(case when ImgUrl is null or ImgUrl='' then 0 else 1 end) as HasImg
                from MS73_ExamPaper_Edition 
                where IsDelete=0 and Language='CN' and ParentID is null
                order by ECode
 
                select ECode,EName,ParentID as ParentCode,lvl,ImgUrl 
                    ,(case when ImgUrl is null or ImgUrl='' then 0 else 1 end) as HasImg
                from MS73_ExamPaper_Edition
                where IsDelete=0 and Language='CN' and ParentID is not null 
                order by ECode
            ");
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取试卷版本(根据父级code)
        /// <summary>
        /// 获取试卷版本(根据父级code)
        /// </summary>
        /// <param name="EditionType"></param>
        /// <returns></returns>
        public DataSet GetNextEditionList(string EditionType)
        {
            #region sql
            // Lists the CN child editions whose ParentID equals the given code, ordered by ECode;
            // an unknown code gives an empty table.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
                select ECode,EName,ParentID as ParentCode,lvl  
                from MS73_ExamPaper_Edition as a
                where IsDelete=0 and Language='CN' and ParentID is not null
					and a.ParentID='{0}'
                order by ECode
            ", SafeSqlText(EditionType));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取当前题目的位置
        /// <summary>
        /// 获取当前题目在试卷中的位置
        /// </summary>
        /// <param name="DetailID">当前题目Id</param>
        /// <returns></returns>
        public DataSet GetThisSort(string DetailID)
        {
            #region sql
            // Numbers the non-deleted details of the detail's exam by sort and returns the
            // detail's own row, so rn is its 1-based position: with sorts 2, 5 and 9, the detail
            // with sort 9 has rn 3. A deleted detail yields no row.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
               	select * from (
					select TID,OriginalQsCode,sort 
						,ROW_NUMBER() over (order by sort) as rn 
					from TS72_01_ExamDetail where ExamID in (
						select ExamID from TS72_01_ExamDetail where TID='{0}'
					) and IsDelete=0
				) as t where t.TID='{0}'
            ", SafeSqlText(DetailID));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 交换题目位置
        /// <summary>
        /// 交换题目位置
        /// </summary>
        /// <param name="DetailID">当前题目Id</param>
        /// <param name="sort">交换位置</param>
        /// <param name="transaction"></param>
        public void ChangeQsSortDesc(string DetailID, int sort, IDbTransaction transaction)
        {
            #region sql
            // sort is a target position (rn), not a sort value. Every detail at rn >= sort gets
            // sort+2, then the moved detail takes the original sort at that position plus one,
            // read from #temp. With sorts 1 to 4, moving D (sort 4) to position 2 gives A 1, D 3,
            // B 4, C 5, so D lands before the item that held the position.
            StringBuilder sql = new StringBuilder();
            // #temp must be filled before any update because the last statement reads the
            // pre-shift sort at the target position from it; the moved detail is shifted with the
            // rest first and then overwritten. Gaps left in sort values are not closed.
            sql.AppendFormat(@"     
               select TID,OriginalQsCode,sort 
	                ,ROW_NUMBER() over (order by sort) as rn
                into #temp 
                from TS72_01_ExamDetail where ExamID in (
	                select ExamID from TS72_01_ExamDetail where TID='{0}'
                ) and IsDelete=0

                select *,sort+2 as newsort into #temp1 
                from #temp where rn>={1}

                update TS72_01_ExamDetail set sort=t.newsort
                from #temp1 as t  
                where TS72_01_ExamDetail.TID=t.TID 

                update TS72_01_ExamDetail set sort=(select sort from #temp where rn={1})+1
                where TID='{0}'

                drop table #temp
                drop table #temp1
            ", SafeSqlText(DetailID), sort);

            #endregion
            // The transaction is cast to SqlTransaction, so callers must pass one created by
            // SqlClient or the cast throws.
            this.SQLHelper.ExecuteNonQuery((SqlTransaction)transaction, CommandType.Text, sql.ToString());
        }

        /// <summary>
        /// 交换题目位置
        /// </summary>
        /// <param name="DetailID"></param>
        /// <param name="sort"></param>
        /// <param name="transaction"></param>
        public void ChangeQsSortAsc(string DetailID, int sort, IDbTransaction transaction)
        {
            #region sql
            // Same steps as ChangeQsSortDesc, but only rows after the target position shift, so
            // the moved detail lands right after the target. With sorts 1 to 4, moving A to
            // position 3 gives B 2, C 3, A 4, D 6.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"     
               select TID,OriginalQsCode,sort 
	                ,ROW_NUMBER() over (order by sort) as rn
                into #temp 
                from TS72_01_ExamDetail where ExamID in (
	                select ExamID from TS72_01_ExamDetail where TID='{0}'
                ) and IsDelete=0

                select *,sort+2 as newsort into #temp1 
                from #temp where rn>{1}

                update TS72_01_ExamDetail set sort=t.newsort
                from #temp1 as t  
                where TS72_01_ExamDetail.TID=t.TID 

                update TS72_01_ExamDetail set sort=(select sort from #temp where rn={1})+1
                where TID='{0}'

                drop table #temp
                drop table #temp1

            ", SafeSqlText(DetailID), sort);
            #endregion
            // Runs inside the caller's transaction; the cast requires a SqlTransaction.
            this.SQLHelper.ExecuteNonQuery((SqlTransaction)transaction, CommandType.Text, sql.ToString());
        }
        #endregion
        #region 删除试卷之前先查询是否要删除这个题目在方案中的引用
        /// <summary>
        /// 删除试卷之前先查询是否要删除这个题目在方案中的引用
        /// </summary>
        /// <param name="QsDetailID"></param>
        /// <returns></returns>
        public DataSet GetPlanByQsDetailIDForDelete(string QsDetailID)
        {
            #region sql
            // Looks up the exam and the original question of the given detail, then returns
            // plan-mode rows bound to that exam whose plan question list holds the question, with
            // the plan detail's AddNum (null as 0) and PlanNum. The q.QsID filter in WHERE makes
            // the join to the question list act as an inner join.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"    
                declare @ExamID varchar(50)=''
                declare @QsID varchar(50)=''
                select @ExamID=ExamID,@QsID=OriginalQuestionID 
                from TS72_01_ExamDetail as e
                where e.TID='{0}'
 
                select m.PlanID,q.TID as PlanQsTID,q.ModeID,q.QsMode,q.QsID,d.TID as PlanModeTID,isnull(d.AddNum,0) as AddNum,d.PlanNum
                from TS76_01_ExamPlan_Mode as m
                left join TS76_03_PlanDetail_QsInfo as q on m.TID=q.ModeID and q.IsDelete=0
                left join TS76_02_ExamPlan_Detail as d on m.TID=d.ModeID and q.QsMode=d.QsTypeID --and d.IsDelete=0
                where m.IsDelete=0 and m.ExamID=@ExamID and q.QsID=@QsID
            ", SafeSqlText(QsDetailID));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 判断试卷是否被方案绑定
        /// <summary>
        /// 判断试卷是否被方案绑定
        /// </summary>
        /// <param name="ExamID"></param>
        /// <returns></returns>
        public DataSet GetPlanByExamIDForDelete(string ExamID)
        {
            #region sql
            // Returns the non-deleted plan-mode rows bound to the exam; an empty table means no
            // plan uses it.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"     
                select * from TS76_01_ExamPlan_Mode where ExamID='{0}' and IsDelete=0 
            ", SafeSqlText(ExamID));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 删除试卷绑定的方案
        /// <summary>
        /// 删除试卷绑定的方案
        /// </summary>
        /// <param name="PlanModeID"></param>
        /// <param name="transaction"></param>
        public void DeletePlanByExamID(string PlanModeID, IDbTransaction transaction)
        {
            #region sql
            // PlanModeID is the TID of a plan-mode row; its ExamID and ExamCode are set to null,
            // unbinding the exam while the row itself stays.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"     
              Update TS76_01_ExamPlan_Mode set ExamID=null,ExamCode=null 
                where TID='{0}' 
            ", SafeSqlText(PlanModeID));
            #endregion
            this.SQLHelper.ExecuteNonQuery((SqlTransaction)transaction, CommandType.Text, sql.ToString());
        }
        #endregion
        #region 获取方案添加的题型
        /// <summary>
        /// 获取方案添加的题型
        /// </summary>
        /// <returns></returns>
        public DataSet GetExamQsType()
        {
            #region sql
            // ModeName is returned as ModeType, an em dash and the mode name, ordered as in
            // GetQuestionModeList.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
               select TID,ModeType+'—'+ModeName as ModeName,LinkUrl,ModeType
                from MS69_QuestionMode 
                where IsDelete=0 order by ModeType,LinkUrl desc
            ");
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取方案模块
        /// <summary>
        /// 获取方案模块
        /// </summary>
        /// <returns></returns>
        public DataSet GetExamMode()
        {
            #region sql
            // Returns the non-deleted plan modules with Name aliased as ModeName, ordered by ntype
            // descending.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
               select TID,Name as ModeName 
                from MS77_ExamPlanModeInfo 
                where IsDelete=0  order by ntype desc
            ");
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 根据试卷版本和模块类型获取题目
        /// <summary>
        /// 根据试卷版本和模块类型获取题目
        /// </summary>
        /// <param name="QsModeID"></param>
        /// <returns></returns>
        public DataSet GetQsNumByMode(string ModeDetailID, string EditionCode, string QsModeID)
        {
            #region sql
            // Placeholders: {0} EditionCode, {1} QsModeID, {2} ModeDetailID. QsNum counts
            // non-deleted stem questions of the mode whose edition_type contains the code
            // anywhere, so code 12 also matches 112; AddNum counts questions already added to the
            // plan mode for this mode.
            StringBuilder sql = new StringBuilder();
            // Returns the mode row with both counts, the mode's knowledge codes with names, and
            // the full knowledge list.
            sql.AppendFormat(@"  
                select a.ModeType,a.ModeName,a.LinkUrl 
                    ,(select COUNT(1) from MS71_QuestionsBank 
						where edition_type like '%{0}%'
						and IsDelete=0 and ele_Mode='题干'
						and Qs_Mode='{1}') as QsNum
					,(select COUNT(1) from TS76_03_PlanDetail_QsInfo 
						where ModeID='{2}' and QsMode='{1}' and IsDelete=0
					    ) as AddNum
                from MS69_QuestionMode as a where TID='{1}'
                 
                select a.KCode,s.Value as KName 
                from TS69_01_Knowledge as a 
                left join SCM01_SystemKeyInfo as s on a.KCode=s.[Key] and s.IsDelete=0 and s.CodeCategory='Q015' 
	                and s.[Language]='CN' and s.IsEnabled=1
                where a.ModeID='{1}' and a.IsDelete=0
                order by a.KCode 

                 select [KEY] as KCode,Value as KName
                from  SCM01_SystemKeyInfo as s where   s.CodeCategory='Q015'
					and s.Language='CN' and s.IsDelete=0 and s.IsEnabled=1
				order by KCode
            ", SafeSqlText(EditionCode), SafeSqlText(QsModeID), SafeSqlText(ModeDetailID));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        #endregion
        #region 编辑时获取方案的模块题型表
        /// <summary>
        /// 编辑时获取方案的模块题型表
        /// </summary>
        /// <returns></returns>
        public DataSet GetQsTypeListForUpdate(string TID)
        {
            #region sql
            // Returns the non-deleted plan detail rows of the plan TID with their plan-mode ID and
            // name; modes that are deleted are excluded by the inner join.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
                select d.TID as qTID,d.QsTypeID,d.PlanNum,d.AddNum
	                ,m.TID as ModeDetailID,m.ModeID,m.ModeName 
                from TS76_02_ExamPlan_Detail as d
                inner join TS76_01_ExamPlan_Mode as m on d.ModeID=m.TID and m.IsDelete=0
                where d.IsDelete=0 and m.IsDelete=0 and m.PlanID='{0}' 
            ", SafeSqlText(TID));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// 编辑试卷时删除方案题型表
        /// </summary>
        /// <param name="listTID"></param>
        /// <param name="pTran"></param>
        public void DeletePlanQsTypeList(List<string> listTID, IDbTransaction pTran)
        {
            #region 新增方案题型集合的童鞋删除，先查询所有的
            // Builds an IN list such as " ('a','b')" from listTID; the list must be non-null and
            // hold at least one ID, since an empty list yields "in ()", which SQL Server rejects.
            string tids = " (";
            int i = 0;
            foreach (string tid in listTID)
            {
                // A comma goes before every item except the first.
                if (i != 0)
                {
                    tids += ",";
                }
                // Each ID is escaped and wrapped in single quotes.
                tids += "'" + SafeSqlText(tid) + "'";
                i++; 
            }
            tids += ")";
            #endregion
            #region sql
            StringBuilder sql = new StringBuilder();
            // #temp collects the live plan questions that share ModeID and QsTypeID with each
            // listed detail, so every question of that type in that plan mode is soft-deleted, and
            // then the details themselves; both updates stamp the current PersonID and the time.
            sql.AppendFormat(@"
               select t.QsTypeID,t.ModeID
	                ,q.TID as DetailQsTID
                into #temp 
                from TS76_02_ExamPlan_Detail as t
                left join TS76_03_PlanDetail_QsInfo as q on t.ModeID=q.ModeID and t.QsTypeID=q.QsMode
	                and q.IsDelete=0
                where t.TID in {1}

                update TS76_03_PlanDetail_QsInfo set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID='{0}'
                where TID in (select DetailQsTID from #temp)

                update TS76_02_ExamPlan_Detail set IsDelete=1,LastUpdateDateTime=GETDATE(),LastUpdatePersonID='{0}'
                where TID in {1}

                drop table #temp
            ", this.CurrentUserInfo.PersonID, tids);
            #endregion
            // The batch has no parameters, so an empty array is passed.
            SqlParameter[] cmdParms = new SqlParameter[] { };

            // A non-null transaction runs the batch inside it; otherwise the batch runs on its
            // own.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), cmdParms);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), cmdParms);
            }
        }
        #endregion  
        #region 方案详情
        /// <summary>
        /// 方案详情
        /// </summary>
        /// <returns></returns>
        public DataSet GetPlanDetail(string PlanID)
        {
            #region sql
            // @Edition is the plan's Range. The tables are the plan header, then its modes ordered
            // by TypeID with the bound exam's TestName, then per detail the live count of added
            // questions as AddNum, PlanNum, and BankNum, which counts stem questions whose
            // edition_type equals Range exactly, unlike the substring match in GetQsNumByMode.
            StringBuilder sql = new StringBuilder();
            // #know sums PlanNum per knowledge code, so a detail with PlanNum 5 whose type maps to
            // K1 and K2 adds 5 to each. Every CN knowledge code is then listed with its sum or 0,
            // followed by the type-to-code map and the knowledge list.
            sql.AppendFormat(@"  
                declare @TID varchar(50)='{0}'
                declare @Edition varchar(100)=''

                select @Edition=[Range] from MS76_ExamPlan where TID=@TID
 
                select TID,Name,[Range] as EditionTypeID 
                from MS76_ExamPlan where TID=@TID

              select a.TID as ModeDetailID
	                ,a.ModeID as ModeTypeID,a.ModeName as ModeTypeName,a.ExamCode,a.ExamID
	                ,p.TestName
                from TS76_01_ExamPlan_Mode as a
                left join MS72_ExamPaper as p on a.ExamID=p.TID
                where a.PlanID=@TID and a.IsDelete=0
                order by a.TypeID 

               	select d.ModeID as ModeDetailID,d.QsTypeID,isnull(q.QsNum,0) as AddNum,isnull(d.PlanNum,0) as PlanNum
	                ,(select COUNT(1) from MS71_QuestionsBank where Qs_Mode=d.QsTypeID 
		                and edition_type=@Edition and IsDelete=0 and ele_Mode='题干') as BankNum
		            ,m.ModeType+'—'+m.ModeName as ModeName,m.LinkUrl,m.ModeType as QsModeType
                from TS76_02_ExamPlan_Detail as d
                left join MS69_QuestionMode as m on d.QsTypeID=m.TID
                left join (
						select ModeID,QsMode,COUNT(1) as QsNum from TS76_03_PlanDetail_QsInfo 
						where IsDelete=0 
							and ModeID in (select TID from TS76_01_ExamPlan_Mode where PlanID=@TID)
                    group by ModeID,QsMode
				) as q on d.ModeID=q.ModeID and d.QsTypeID=q.QsMode
                where d.ModeID in (select TID from TS76_01_ExamPlan_Mode where PlanID=@TID)
                 and d.IsDelete=0
 
                select KCode,KName,SUM(PlanNum) as KNum
                into #know 
                from (
	                select d.QsTypeID,isnull(d.AddNum,0) as AddNum,k.KCode,s.Value as KName,d.PlanNum
	                from TS76_02_ExamPlan_Detail as d
	                left join TS69_01_Knowledge as k on d.QsTypeID=k.ModeID and k.IsDelete=0
	                left join SCM01_SystemKeyInfo as s on k.KCode=s.[Key] and s.IsDelete=0 and s.IsEnabled=1
		                and s.[Language]='CN' and s.CodeCategory='Q015'
	                where d.ModeID in (select TID from TS76_01_ExamPlan_Mode where PlanID=@TID)
	                 and d.IsDelete=0
                ) as t
                group by KCode,KName
 
                select s.[Key] as KCode,s.Value as KName
	                ,ISNULL(k.KNum,0) as KNum
                from SCM01_SystemKeyInfo as s
                left join #know as k on s.[Key]=k.KCode
                where s.IsDelete=0 and s.IsEnabled=1 and s.[Language]='CN' and s.CodeCategory='Q015'
                order by KCode
		

				select ModeID as QsTypeID,KCode 
				from TS69_01_Knowledge where IsDelete=0
				order by KCode
				
				select [KEY] as KCode,Value as KName
                from  SCM01_SystemKeyInfo as s where   s.CodeCategory='Q015'
					and s.Language='CN' and s.IsDelete=0 and s.IsEnabled=1
				order by KCode
                drop table #know
            ", SafeSqlText(PlanID));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 方案列表
        /// <summary>
        /// 方案列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetPlanList(string EditionCode, string EditionTypeID, string Condition, int start, int end)
        {
            #region sql
            // Placeholders: {0} start, {1} end, {2} Condition, {3} EditionCode, {4} EditionTypeID.
            // @EditionCode holds EditionTypeID and serves as the Range prefix, while @Code holds
            // EditionCode and selects the child editions; each child is crossed with two plan type
            // literals, so every edition appears twice.
            StringBuilder sql = new StringBuilder();
            // A plan matches when its Range is prefix + ',' + ECode and its PlanType matches;
            // editions without one keep null PlanID and IsComplete. CompleteName uses the first
            // label for null, the second for 0 and the third for any other value. QsNum sums
            // PlanNum per plan; the batch returns the page, count, sums per plan and knowledge
            // code, and the knowledge list.
            sql.AppendFormat(@"  
                declare @EditionCode varchar(50)='{4}'
                declare @Code varchar(50)='{3}'
                select * 
					,ROW_NUMBER() over (order by t.ECode) as __rn
				 into #edit
                 from (
					 select a.ECode,a.EName,@EditionCode+','+a.ECode as  EditionTypeID
						,p.PlanType 
					 from MS73_ExamPaper_Edition as a
					 cross join (
						select '课中' as PlanType
						union all
						select '课后' as PlanType
					 )  as p
					 where a.IsDelete=0 and a.Language='CN' and a.ParentID is not null
								and a.ParentID=@Code 
                 ) as t 
                 
                select * 
					,ROW_NUMBER() over (order by t.ECode) as __rn 
				into #temp
                from (
					select a.ECode,a.EName,a.EditionTypeID,a.PlanType
						,p.TID as PlanID,p.IsComplete
					from #edit as a
					left join MS76_ExamPlan as p on @EditionCode+','+a.ECode=p.[Range] 
							and p.IsDelete=0 and p.PlanType=a.PlanType
				) as t where 1=1 {2}

                select * into #ready from #temp where __rn>{0} and __rn<={1}
    
				select m.PlanID,m.ExamID,p.ExamCode,p.TestName as ExamName
                into #exam
                from TS76_01_ExamPlan_Mode as m
                left join MS72_ExamPaper as p on m.ExamID=p.TID 
                where m.IsDelete=0 and m.PlanID in (select PlanID from #temp) 
                 
				select t.*,ISNULL(c.KNum,0) as QsNum 
					,(case when IsComplete IS null then '未开始'
					      when IsComplete=0 then '未完成'
					      else '已完成' end) as CompleteName
					,e.ExamCode,e.ExamName,e.ExamID
				from #ready as t
				left join (
					select t.PlanID,SUM(PlanNum) as KNum 
					from (
						select m.PlanID
							,d.PlanNum,d.QsTypeID 
						from TS76_01_ExamPlan_Mode as m 
						left join TS76_02_ExamPlan_Detail as d on m.TID=d.ModeID and d.IsDelete=0 
						where m.PlanID in (select PlanID from #ready)
					) as t
					group by t.PlanID 
				) as c on t.PlanID=c.PlanID
				 left join (
					 SELECT PlanID 
						,( STUFF(( 
							select ',' + ExamCode 
							from #exam WHERE PlanID = c.PlanID
							FOR XML PATH('')), 1, 1, '') )  as ExamCode    
                        ,( STUFF(( 
							select ',' + ExamName 
							from #exam WHERE PlanID = c.PlanID
							FOR XML PATH('')), 1, 1, '') )  as ExamName 
                        ,( STUFF(( 
							select ',' + ExamID 
							from #exam WHERE PlanID = c.PlanID
							FOR XML PATH('')), 1, 1, '') )  as ExamID    
					FROM #exam as c
					GROUP BY  c.PlanID 
                ) as e on t.PlanID=e.PlanID
				 
                select COUNT(1) from #temp
                
                select t.PlanID,t.KCode,SUM(PlanNum) as KNum 
                from (
					select m.PlanID
						,d.PlanNum,d.QsTypeID,k.KCode
					from TS76_01_ExamPlan_Mode as m 
					left join TS76_02_ExamPlan_Detail as d on m.TID=d.ModeID and d.IsDelete=0
					left join TS69_01_Knowledge as k on k.ModeID=d.QsTypeID and k.IsDelete=0
					where m.PlanID in (select PlanID from #ready)
                ) as t
                group by t.PlanID,t.KCode 

                select [KEY] as KCode,Value as KName
                from  SCM01_SystemKeyInfo as s where   s.CodeCategory='Q015'
					and s.Language='CN' and s.IsDelete=0 and s.IsEnabled=1
				order by KCode
 
                drop table #temp 
				drop table #ready
				drop table #edit
				drop table #exam
            ", start, end, Condition, SafeSqlText(EditionCode), SafeSqlText(EditionTypeID));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 同步试卷时获取方案的题目
        /// <summary>
        /// 同步试卷时获取方案的题目
        /// </summary>
        /// <param name="ModeDetailID"></param>
        /// <returns></returns>
        public DataSet GetQsForSyncExam(string ModeDetailID)
        {
            #region sql
            // Returns the non-deleted questions added to one plan mode, oldest first.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
                select CreateDateTime,ModeID,QsMode,QsID 
				from TS76_03_PlanDetail_QsInfo as a 
				where a.ModeID='{0}' and a.IsDelete=0
				order by CreateDateTime
            ", SafeSqlText(ModeDetailID));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 同步试卷时获取试卷中的数据
        /// <summary>
        /// 同步试卷时获取试卷中的数据
        /// </summary>
        /// <param name="ExamID"></param>
        /// <returns></returns>
        public DataSet GetQsInExamForSyncExam(string ExamID)
        {
            #region sql
            // Returns every column of the exam's non-deleted detail rows.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"  
                select * from TS72_01_ExamDetail where ExamID='{0}' and IsDelete=0
            ", SafeSqlText(ExamID));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取方案的试卷
        /// <summary>
        /// 获取方案的试卷
        /// </summary>
        /// <returns></returns>
        public DataSet GetPlanExamTable(string ModeDetailID)
        {
            #region sql
            // The left join returns one row for an existing plan mode even when no exam is bound,
            // with the exam columns null; an unknown ModeDetailID returns no row.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
                select p.TID as ExamID,p.ExamCode,p.TestName as ExamName
	                ,p.Content,p.EditionType,p.Mode,p.[Type]
                from TS76_01_ExamPlan_Mode as a 
                left join MS72_ExamPaper as p on a.ExamID=p.TID
                where a.TID='{0}'
            ", SafeSqlText(ModeDetailID));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 坚持范围中是否有课中或课后方案
        /// <summary>
        /// 坚持范围中是否有课中或课后方案
        /// </summary>
        /// <param name="Range">可能为单元范围或版本</param>
        /// <param name="PlanType">课中或课后</param>
        /// <returns></returns>
        public DataSet GetPlanIsHasMode(string Range,string PlanType)
        {
            #region sql
            // Finds the first non-deleted plan of the type whose Range starts with the given text,
            // ordered by Range, so a range of A also matches A,B; an empty table means none
            // exists.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
               select top 1 * from MS76_ExamPlan as a where a.IsDelete=0 and a.Range like '{0}%' and a.PlanType='{1}'
                 order by a.[Range]
            ", SafeSqlText(Range),SafeSqlText(PlanType));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion
        #region 获取已有方案的方案
        /// <summary>
        /// 获取已有方案的方案
        /// </summary>
        /// <param name="PlanID"></param>
        /// <param name="Range">可能为单元范围或版本</param>
        /// <returns></returns>
        public DataSet GetPlanNewMode(string PlanID, string Range)
        {
            #region sql
            // Returns the plan's non-deleted modes ordered by TypeID, then their details with the
            // stored AddNum and PlanNum (null as 0) and BankNum fixed at 0.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat(@"   
                declare @TID varchar(50)='{0}' 

                select a.TID as ModeDetailID
	                ,a.ModeID as ModeTypeID,a.ModeName as ModeTypeName,a.ExamCode,a.ExamID,a.TypeID
	                ,p.TestName
                from TS76_01_ExamPlan_Mode as a
                left join MS72_ExamPaper as p on a.ExamID=p.TID
                where a.PlanID=@TID and a.IsDelete=0
                order by a.TypeID 

               select d.ModeID as ModeDetailID,d.QsTypeID,isnull(d.AddNum,0) as AddNum,isnull(d.PlanNum,0) as PlanNum
	                ,0 as BankNum
		            ,m.ModeType+'—'+m.ModeName as ModeName,m.LinkUrl,m.ModeType as QsModeType
                from TS76_02_ExamPlan_Detail as d
                left join MS69_QuestionMode as m on d.QsTypeID=m.TID
                where d.ModeID in (select TID from TS76_01_ExamPlan_Mode where PlanID=@TID)
                 and d.IsDelete=0
            ",  SafeSqlText(PlanID),  SafeSqlText(Range));
            #endregion
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SafeSqlText(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal, turning
            // it's into it''s; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
