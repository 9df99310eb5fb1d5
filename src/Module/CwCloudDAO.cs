/*
 * Builds literal T-SQL batches for the cloud classroom module by formatting arguments into the SQL
 * text, then runs each batch through SQLHelper. Read methods return a DataSet whose tables follow
 * the order of the batch's SELECT statements. Write methods take the caller's IDbTransaction and
 * cast it to SqlTransaction; only CreateCwLabel among them returns data. Many batches first fill a
 * #school temp table and drop it at the end. That table holds the current user's school, every
 * school sharing its superior organization, and the superior organization itself. String arguments
 * placed inside quoted literals go through EscapeSql, while Condition arguments are appended as
 * raw SQL fragments.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;

using DALMERO.Utility;
using DALMERO.DAL.Base;

namespace DALMERO.DAL.Module
{
    /// <summary>
    /// Methods read only SchoolID and PersonID from CurrentUserInfo; every other value arrives as
    /// an argument, and each temp table is created and dropped within a single batch.
    /// </summary>
    public class CwCloudDAO : BaseWSDAO
    {
        /// <summary>
        /// Hands the user info to the base class; the queries read the school and person IDs back
        /// through CurrentUserInfo.
        /// </summary>
        public CwCloudDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        /// <summary>
        /// Doubles every single quote so the value stays inside its surrounding '...' literal; for
        /// example, O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Null comes back as null, and string.Format renders null as an empty string. A null
            // argument therefore becomes '' in the SQL, matching or storing an empty value rather
            // than NULL.
            return value == null ? null : value.Replace("'", "''");
        }

        //获取云教室类型
        public DataSet GetCwType()
        {
            // Lists the enabled, undeleted entries of one category code, with an icon URL built
            // from Remark, ordered by sort. GetClassroomPannel and GetCwRoomList join the same
            // category to name each room's CwType. AppendFormat still parses braces even with no
            // arguments, so any brace added to this text must be doubled.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"   
                select [Key],Value
                    ,'http://www.portal.example/WebSiteResourcesFiles/C0064/NewTableIcon/'+Remark as IconUrl
                from SCM01_SystemKeyInfo where CodeCategory='S005' and IsDelete=0 and IsEnabled=1
                order by sort 
            ");
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取云教室课业类型
        public DataSet GetCwPkType()
        {
            // Unlike GetCwType, this reads every entry of its category with no IsDelete or
            // IsEnabled filter and returns only Value.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"   
                select Value from SCM01_SystemKeyInfo where CodeCategory='S006'
                order by sort 
            ");
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取云教室课业模式
        public DataSet GetCwPkMode()
        {
            // Like GetCwPkType, this reads every entry of its category unfiltered, returning only
            // Value ordered by sort.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"   
                select Value from SCM01_SystemKeyInfo where CodeCategory='S007'
                order by sort 
            ");
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取云教室目录
        public DataSet GetStepTreeList(string Condition)
        {
            // SchoolID fills {0}. Condition is spliced after the school and IsDelete filters, so
            // it must be empty or start with "and".
            StringBuilder StrSql = new StringBuilder();
            // IsDig is 1 for a row with an empty ParentID. It is also 1 for every row when no node
            // in #show has IsCreateRoom set. IsShowCloud is 0 for rows with an empty ParentID, and
            // 0 for all rows once any undeleted node has a parent in #show. Example: three child
            // rows with IsCreateRoom 0 and nothing beneath them get IsDig 1 and IsShowCloud 1. One
            // node under any of them turns IsShowCloud to 0 for all three.
            StrSql.AppendFormat(@"    
                declare @SchoolID varchar(50)='{0}'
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

                select TID as TreeID,ParentID,ImgUrl,FstName,SecName
	                ,sort,IsLock,Describe,Remark
                    ,IsCreateRoom
                into #show
                from MS85_CwStepTree 
                where SchoolID in (select SchoolID from #school) and IsDelete=0
                    {1}
                order by sort,CreateDateTime

                declare @ChildNum int=0
                select @ChildNum=count(1) from MS85_CwStepTree 
                where IsDelete=0 and ParentID in (select Convert(varchar(50),TreeID) from #show)  

                select s.TreeID,s.ParentID,s.ImgUrl,s.FstName,s.SecName
	                ,s.sort,s.IsLock,s.Describe,s.Remark
                    ,s.IsCreateRoom 
                    ,case when IsNull(s.ParentID,'')='' then 1
                          when isnull((select max(IsCreateRoom) from #show),0)=0 then 1
                          else 0 end as IsDig
                    ,case when IsNull(ParentID,'')='' then 0
                          when @ChildNum>0 then 0
                          else 1 end as IsShowCloud
                from #show as s
             
                drop table #show
                drop table #school
            ", this.CurrentUserInfo.SchoolID, Condition);
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取云教室列表
        public DataSet GetClassroomPannel(string Condition)
        {
            // IsNewest is 1 only when the room's CwModelEdNo equals its model's EditionNo, so a
            // room with no matching model gets 0. CwTypeName and IconUrl come from a left join and
            // are null when CwType has no enabled entry. Condition follows d.IsDelete=0 and must
            // start with "and" when not empty.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"                     
                select d.TID as CwID,d.Title,d.IsLock,d.sort
	                ,d.CwType,d.PannelType,s.Value as CwTypeName
					,case when d.CwModelEdNo=m.EditionNo then 1 else 0 end as IsNewest
                    ,'http://www.portal.example/WebSiteResourcesFiles/C0064/NewTableIcon/'+s.Remark as IconUrl
                from MS86_DecClassroom as d
                left join SCM01_SystemKeyInfo as s on d.CwType=s.[Key] and s.CodeCategory='S005'
					and s.IsDelete=0 and s.IsEnabled=1
				left join MS84_CwModel as m on d.CwModelID=m.TID
                where d.IsDelete=0 {0}
                order by sort 

            ", Condition);
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取云教室对应的课业信息
        public DataSet GetCwPannelDetail(string CwID, string Condition)
        {
            // Returns the room's undeleted detail rows. PKMode and PKType are compared as text
            // with each scene TID converted to varchar(50), so each can match a different scene
            // row. SgUrl gives a fixed page when PKMode and PKType equal one of two literal
            // identifier pairs. Otherwise SgUrl is the PKMode scene's FileUrl, which is null when
            // no scene matches. Condition is appended after the RoomID filter.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"  
                select a.TID as DetailID,a.RoomID as CwID,a.ModelID,a.Title,a.Describe
					,a.ImgUrl,a.FileUrl,a.[FileName],a.PKType,a.PKMode,a.TestCode
					,g.Title as SgName,gg.Title as PKTypeName
                    
                    ,gg.FileUrl as PKTypeFileUrl
                       --当PKMode等于PK模式时，需要看PKType是单词模式还是句子模式
                    --http://www.portal.example/app/X_World/#/pkWords/||http://www.portal.example/app/X_World/#/pkSentences/
                    ,case when a.PKMode='8B7D75D4-84E8-446C-AB0A-570617C2A5DD' and a.PKType='3FAD610D-ACE5-42E4-A071-A2FB61633A8A'
                            then 'http://www.portal.example/app/X_World/#/pkWords/'
                          when a.PKMode='8B7D75D4-84E8-446C-AB0A-570617C2A5DD' and a.PKType='E68ABBF9-38C7-4209-9272-AACE9ACECFD7'
                            then 'http://www.portal.example/app/X_World/#/pkSentences/'
                          else g.FileUrl end as SgUrl 
                      
                from TS86_01_ClassroomCwDetail as a 
                left join MS88_CwGameScene as g on a.PKMode=Convert(varchar(50),g.TID)
                left join MS88_CwGameScene as gg on a.PKType=Convert(varchar(50),gg.TID)
                where a.IsDelete=0 and a.RoomID='{0}' {1}
                order by a.sort,a.CreateDateTime
            ", EscapeSql(CwID), Condition);
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取用于修改云教室的数据
        public DataSet GetCwAIDtlForUpdate(string CwID)
        {
            // Returns one row per undeleted detail, with the room columns repeated on each. The
            // IsDelete test sits in the join rather than the WHERE, so a room with no details
            // still yields one row with null detail columns. The room row itself is not filtered
            // on IsDelete.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"  
                select d.TID as CwID,d.TreeID,d.Title,d.PannelType
		           ,t.ImgUrl,t.PKType,t.PKMode,t.TestCode
               from MS86_DecClassroom as d
               left join TS86_01_ClassroomCwDetail as t on d.TID=t.RoomID and t.IsDelete=0
               where d.TID='{0}'
            ", EscapeSql(CwID));
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取用于修改云课件的课业信息
        public DataSet GetModeDetailForUpdate(string ModeID)
        {
            // Returns every column of the model's undeleted detail rows in no set order; an
            // unknown ModeID gives an empty table.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"  
                select * from TS84_01_CwModelDetail
                where IsDelete=0 and ModelID='{0}'
            ", EscapeSql(ModeID));
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //创建云教室标签
        public DataSet CreateCwLabel(string SchoolCode,string LabelName,IDbTransaction pTran)
        {
            // Takes the highest numeric tail (after the first character) of the school group's
            // undeleted LabelNo values and adds one. It then pads the number with zeros, keeps the
            // last three digits and prefixes L. Example: highest L041 gives 42, then '0000042',
            // then L042. With no labels ISNULL supplies 1, so the first code is L002. A maximum of
            // 999 gives 1000, which keeps only '000'. A LabelNo whose tail is not numeric makes
            // the int conversion fail the batch.
            string StrSql = string.Format(@" 
                declare @SchoolID varchar(50)='{0}'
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
 
                 declare @Code varchar(50)=''
                select @Code='L'+SUBSTRING(NLC,LEN(NLC)-2,3)
                from (
	                select '00000'+Convert(varchar(10),(Isnull(MAX(LC),1)+1)) as NLC
	                from (
		                select Convert(int,SUBSTRING(LabelNo,2,LEN(LabelNo)-1)) as LC from MS83_CwLabel
		                where IsDelete=0
			                and SchoolID in (select SchoolID from #school)
	                ) as t
                ) as t

                insert into MS83_CwLabel
                select NEWID(),@SchoolID,GETDATE(),'{1}',GETDATE(),'{1}',0
	                ,'{2}',@Code,'{3}' 

                select @Code as LabelNo,'{2}' as LabelName
                drop table #school 
                ",this.CurrentUserInfo.SchoolID,this.CurrentUserInfo.PersonID,EscapeSql(LabelName),EscapeSql(SchoolCode));
            // The INSERT names no columns, so its ten values bind by the table's column order.
            // PersonID fills two of them; LabelName, the new code and SchoolCode fill the last
            // three. The batch runs on the caller's transaction, and the cast throws for a
            // non-SqlTransaction. The returned table holds the new LabelNo and LabelName.
            return SQLHelper.ExecuteDataset((SqlTransaction)pTran, CommandType.Text, StrSql);
        }

        //获取云教室标签
        public DataSet GetLabel()
        {
            // Lists the undeleted labels of the whole school group, not only those the current
            // user created.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"  
                declare @SchoolID varchar(50)='{0}'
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

                select TID as LabelID,LabelNo,LabelName 
                from MS83_CwLabel
                where IsDelete=0 and SchoolID in (select SchoolID from #school)
				 
				drop table #school
            ",this.CurrentUserInfo.SchoolID);
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取云教室标签
        public DataSet GetLabelForUpdate()
        {
            // Filters by creator PersonID alone, so it can return labels from outside the school
            // group; it also returns SchoolCode.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"   
                select TID as LabelID,LabelNo,LabelName,SchoolCode 
                from MS83_CwLabel
                where IsDelete=0 and CreatePersonID='{0}' 
            ", this.CurrentUserInfo.PersonID);
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取云教室标签
        public DataSet GetLabelForUpdate(string LabelName)
        {
            // Matches LabelName exactly within the school group; an empty table means no undeleted
            // label in the group has that name.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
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

                select TID as LabelID,LabelNo,LabelName,SchoolCode 
                from MS83_CwLabel
                where IsDelete=0 and SchoolID in (select SchoolID from #school)
                    and LabelName='{1}'

                drop table #school
            ", this.CurrentUserInfo.SchoolID, EscapeSql(LabelName));
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }
         
        //获取云课件列表 
        public DataSet GetCwModelList(int start, int end, string Condition)
        {
            // Condition is applied outside the derived table, so it can test derived columns such
            // as IsMine or CwTypeName. ROW_NUMBER is assigned after that filter. rn orders by the
            // derived CreateDateTime, a style-120 'yyyy-mm-dd hh:mi' string, which sorts like the
            // date only to the minute. The page is rows with rn > start and rn <= end; for
            // example, start 20 and end 30 returns rows 21 to 30. The second table is the filtered
            // total.
            StringBuilder StrSql = new StringBuilder();
            // IsResName takes the no-text only when IsRes is 0. A null IsRes fails that test and
            // gets the yes-text.
            StrSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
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
	                ,ROW_NUMBER() over (Order by c.CreateDateTime desc) as rn
                into #temp
                from (
	                select m.TID as ModelID
		                ,m.SchoolID,c.ClientName,c.UserName as SchoolCode
		                ,CONVERT(varchar(16),m.CreateDateTime,120) as CreateDateTime
		                ,m.CreatePersonID,p.RealName,case when m.CreatePersonID='{1}' then 1 else 0 end as IsMine
		                ,m.CwNo,m.CwTitle,m.CwType,s.Value as CwTypeName,m.IsRes,m.Describe 
		                ,case when m.IsRes=0 then '否' else '是' end as IsResName
                        ,m.Label as LabelNo,m.CwStatus
	                from MS84_CwModel as m
	                left join IAS.dbo.Fenvobex_Client as c on m.SchoolID=c.ClientId
	                left join IAS.dbo.Fenvobex_ContactPerson as p on m.CreatePersonID=p.ContactPersonId
                    left join SCM01_SystemKeyInfo as s on s.CodeCategory='S005' and s.IsEnabled=1 
                        and s.IsDelete=0 and s.[Key]=m.CwType
	                where m.IsDelete=0 and m.SchoolID in (select SchoolID from #school) 
                ) as c
                where 1=1 {2}

                select * from #temp where rn>{3} and rn<={4}
               
                select count(1) from #temp

                drop table #school
                drop table #temp
            ", this.CurrentUserInfo.SchoolID, this.CurrentUserInfo.PersonID,Condition,start,end);
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //根据课件ID来获取课件基本信息
        public DataSet GetCwModelDtl(string ModelID)
        {
            // The placeholders run out of order: {0} is the escaped ModelID and {1} the current
            // SchoolID. The first table is the model header, found by TID alone with no IsDelete
            // or school filter. The second is its undeleted details ordered by sort then
            // CreateDateTime. The third is all undeleted labels of the school group. PKModeName
            // and PKSceneImg come from the PKMode scene, and PKSceneUrl follows the
            // identifier-pair rule used for SgUrl.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"
                declare @SchoolID varchar(50)='{1}'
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
 
                select TID as ModelID,CwNo,CwTitle,CwType,Label,Describe 
                from MS84_CwModel
                where TID='{0}'

                select t.TID as DetailID,t.ModelID,t.Title,t.Describe,t.ImgUrl,t.FileUrl,t.[FileName],t.TestCode
	                ,t.PKType,cc.Title as PKTypeName ,t.PKMode ,c.Title as PKModeName
                    ,c.FstImgUrl as PKSceneImg 
                    --当PKMode等于PK模式时，需要看PKType是单词模式还是句子模式
                    --http://www.portal.example/app/X_World/#/pkWords/||http://www.portal.example/app/X_World/#/pkSentences/
                    ,case when t.PKMode='8B7D75D4-84E8-446C-AB0A-570617C2A5DD' and t.PKType='3FAD610D-ACE5-42E4-A071-A2FB61633A8A'
                            then 'http://www.portal.example/app/X_World/#/pkWords/'
                          when t.PKMode='8B7D75D4-84E8-446C-AB0A-570617C2A5DD' and t.PKType='E68ABBF9-38C7-4209-9272-AACE9ACECFD7'
                            then 'http://www.portal.example/app/X_World/#/pkSentences/'
                          else c.FileUrl end as PKSceneUrl 
                    ,t.sort,t.RM2 as ImgName
                from TS84_01_CwModelDetail  as t
                left join MS88_CwGameScene as c on t.PKMode=Convert(varchar(50),c.TID)
                left join MS88_CwGameScene as cc on t.PKType=Convert(varchar(50),cc.TID)
                where t.IsDelete=0 and t.ModelID='{0}'
                order by t.sort,t.CreateDateTime

                select TID as LabelID,LabelNo,LabelName,SchoolCode 
                from MS83_CwLabel
                where IsDelete=0 and SchoolID in (select SchoolID from #school)
            ", EscapeSql(ModelID), this.CurrentUserInfo.SchoolID);
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取云教室课件场景
        public DataSet GetCwGameScene(string SType)
        {
            // Returns the scenes of the given SType except two fixed TIDs. HasGame is 1 only when
            // Remark is exactly 'Y'; null or any other value gives 0.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"    
                select TID,Title,FileUrl,FstImgUrl 
                    ,case when Remark='Y' then 1 else 0 end as HasGame
                from MS88_CwGameScene
                where IsDelete=0 and SType='{0}'
                    and TID not in ('F3E9AF1A-8507-46C7-A5FA-56CAA6757B47','660E7D32-2F92-4537-868E-C0C63083B57B')
            ",EscapeSql(SType));
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取课件用于生成云教室课业
        public DataSet GetCwModelForSync(string ModelID)
        {
            // Returns all columns of the model's undeleted details, ordered by sort then
            // CreateDateTime like the other detail lists. An unknown ModelID gives an empty table.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"   
                select * from TS84_01_CwModelDetail where IsDelete=0 and ModelID='{0}' 
                order by sort,CreateDateTime
            ", EscapeSql(ModelID));
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //删除重新同步的云教室
        public void DeleteOldCw(string RoomID, IDbTransaction pTran) 
        {
            // Marks every detail row of the room IsDelete=1, already deleted ones included; a room
            // with no rows updates nothing and raises no error. Because it runs on the caller's
            // transaction, a rollback undoes it.
            string StrSql = string.Format(@" 
                Update TS86_01_ClassroomCwDetail set IsDelete=1 where RoomID='{0}'
                ",EscapeSql(RoomID));
            SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, StrSql);
        }

        //获取云智慧教室列表
        public DataSet GetCmsClassList()
        {
            // Classes are matched to tree nodes on the last 36 characters of CwRoomID, so a value
            // with a prefix still finds its node; a 40-character CwRoomID is read from position 5
            // to 40. IsHasCw is 0 for a null or empty CwRoomID. StudentNum counts undeleted
            // student links, and ISNULL gives 0 to classes with none. The list is ordered by
            // CreateDateTime ascending.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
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
                 
                select c.TID as CwClassID, c.ClassName,c.TeacherName,c.ClassImgUrl,c.CreateDateTime	
	                ,case when c.CreatePersonID='{1}' then 1 else 0 end as IsMine
	                ,case when isnull(c.CwRoomID,'')='' then 0 else 1 end as IsHasCw
                    ,c.Remark,c.CwRoomID,t.FstName as ResName
                into #temp
                from MS95_CmsClass as c
                left join MS85_CwStepTree as t on SUBSTRING(c.CwRoomID,LEN(c.CwRoomID)-35,36)=Convert(varchar(50),t.TID)
                where c.IsDelete=0 and c.SchoolID in (select SchoolID from #school)

                select t.*,isnull(s.StudentNum,0) as StudentNum
                from #temp as t
                left join (
	                select CwClassID,COUNT(1) as StudentNum
	                from MS96_CmsClass_Student
	                where IsDelete=0 and CwClassID in (select CwClassID from #temp)
	                group by CwClassID
                ) as s on t.CwClassID=s.CwClassID
                order by t.CreateDateTime
  
                drop table #temp 
                drop table #school 
            ",this.CurrentUserInfo.SchoolID,this.CurrentUserInfo.PersonID);
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取云智慧教室详情
        public DataSet GetCmsClassDetail(string CwClassID)
        {
            // The first table is the class row, with CwName joined by comparing the whole CwRoomID
            // to the node TID, not its last 36 characters as in GetCmsClassList. The second is the
            // class's undeleted student links. A link whose StudentID has no account keeps null
            // name, user name and image.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"   
                 
                select c.TID as CwClassID,c.ClassName,c.TeacherName,c.ClassImgUrl 
                    ,c.CwRoomID,c.Remark,c.SchoolID,c.CreatePersonID
                    ,r.FstName as CwName 
                from MS95_CmsClass as c 
                left join MS85_CwStepTree as r on c.CwRoomID=r.TID
                where c.TID='{0}'

                select c.TID as ReleID,c.StudentID,c.IsBinding
					,s.StudentName,s.UserName,s.Photo_Url as ImgUrl 
				from MS96_CmsClass_Student as c
				left join WX.dbo.Fenvobex_Student as s on c.StudentID=s.StudentID
				where c.IsDelete=0 and c.CwClassID='{0}'
            ", EscapeSql(CwClassID));
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //创建学生
        public void CreateStudentInfo(string StudentID, string StudentName, 
            string Username, string ImgUrl, IDbTransaction pTran)
        {
            // Inserts an account in the current user's school with status 'A' and a fixed default
            // password. Username fills both the login and the guardian phone. The guardian name is
            // StudentName plus a suffix meaning parent, and Birthday is the current date.
            // IsEnabled is 1 while IsActivation and IsFormal are 0. CheckStudent filters on status
            // 'A' and this ClientId, so it finds the new account.
            string StrSql = string.Format(@" 
                Insert into WX.dbo.Fenvobex_Student(
                    StudentID,ClientId,Username,Password,StudentName,Sex,Birthday
                    ,Gardian_Name,Gardian_Tel,StudentStatus,Photo_Url
                    ,CreateTime,IsEnabled,IsActivation,IsFormal
                )
                values
                (
                    '{0}','{1}','{3}','123456','{2}','male',getdate()
                    ,'{2}'+'家长','{3}','A','{4}'
                    ,getdate(),1,0,0
                ) 
            ",EscapeSql(StudentID),this.CurrentUserInfo.SchoolID,EscapeSql(StudentName),EscapeSql(Username),EscapeSql(ImgUrl));
            // Runs inside the caller's SqlTransaction; the cast throws for any other
            // IDbTransaction type.
            SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, StrSql);
        }

        //修改学生
        public void UpdateStudentInfo(string StudentID, string StudentName,
             string ImgUrl, IDbTransaction pTran)
        {
            // Overwrites both name and photo. A null ImgUrl becomes '' through EscapeSql and
            // string.Format, which clears Photo_Url instead of keeping it. The update matches on
            // StudentID alone, with no school filter.
            string StrSql = string.Format(@" 
                Update WX.dbo.Fenvobex_Student set StudentName='{1}',Photo_Url='{2}' where StudentID='{0}'
            ", EscapeSql(StudentID), EscapeSql(StudentName), EscapeSql(ImgUrl));
            SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, StrSql);
        }

        //获取云智慧教室教室基础信息
        public DataSet GetClassRoomBase(string CwClassID)
        {
            // The first table matches GetCmsClassDetail's class row without SchoolID and
            // CreatePersonID. The second holds the unlocked, undeleted children of the node named
            // by the last 36 characters of the class's CwRoomID. Those children are ordered by
            // sort then CreateDateTime, with ImgUrl renamed FstImgUrl.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"   
                 
                select c.TID as CwClassID,c.ClassName,c.TeacherName,c.ClassImgUrl 
                    ,c.CwRoomID,c.Remark
                    ,r.FstName as CwName  
                from MS95_CmsClass as c 
                left join MS85_CwStepTree as r on c.CwRoomID=r.TID
                where c.TID='{0}'

                select TID as TreeID,FstName,SecName,ImgUrl as FstImgUrl,Describe
                from MS85_CwStepTree 
                where IsDelete=0 and ParentID in (select SUBSTRING(CwRoomID,LEN(CwRoomID)-35,36) from MS95_CmsClass where TID='{0}')
                and IsLock=0 
                order by sort,CreateDateTime 
            ", EscapeSql(CwClassID));
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取新增云教室目录
        public DataSet GetCwTreeForAdd()
        {
            // Returns two tables from the school group's unlocked, undeleted nodes. The first is
            // the distinct ParentIDs of nodes with IsCreateRoom=1; the second is the nodes with
            // IsCreateRoom=0, ordered by sort. A node with null IsCreateRoom appears in neither.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"   
                declare @SchoolID varchar(50)='{0}'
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

                select distinct ParentID   
                from MS85_CwStepTree 
                where IsDelete=0 and IsLock=0 and IsCreateRoom=1  
                    and SchoolID in (select SchoolID from #school)    
                       
                select TID as TreeID,ParentID,FstName,sort 
                from MS85_CwStepTree
                where IsDelete=0 and IsLock=0 and IsCreateRoom=0  
                    and SchoolID in (select SchoolID from #school)
                order by sort 

                drop table #school
            ", this.CurrentUserInfo.SchoolID);
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }


        //根据目录ID列表获取知识树
        public DataSet GetCwTreeInListID(string Condition)
        {
            // The same Condition follows both filters, so it must be empty or start with "and" and
            // suit each query. The first table holds nodes with a null or empty ParentID, the
            // second all others. Neither filters on IsDelete or school unless Condition adds it.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"   
                
                select TID as TreeID,ParentID,FstName,sort 
                from MS85_CwStepTree 
                where isnull(ParentID,'')='' {0}
                order by sort   
                       
                select TID as TreeID,ParentID,FstName,sort 
                from MS85_CwStepTree
                where isnull(ParentID,'')!='' {0}
                order by sort 
 
            ", Condition);
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取学习室列表
        public DataSet GetCwRoomList(string TreeID)
        {
            // Returns the unlocked, undeleted rooms directly under one tree node, with IsNewest,
            // CwTypeName and IconUrl worked out as in GetClassroomPannel.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"    
                select d.TID as CwID,d.Title,d.CwType,d.PannelType,s.Value as CwTypeName 
                    ,case when d.CwModelEdNo=m.EditionNo then 1 else 0 end as IsNewest
                    ,'http://www.portal.example/WebSiteResourcesFiles/C0064/NewTableIcon/'+s.Remark as IconUrl
                from MS86_DecClassroom as d 
                left join SCM01_SystemKeyInfo as s on d.CwType=s.[Key] and s.CodeCategory='S005'
					and s.IsDelete=0 and s.IsEnabled=1
				left join MS84_CwModel as m on d.CwModelID=m.TID
                where d.IsDelete=0 and d.TreeID='{0}' and d.IsLock=0
                order by d.sort 
 
            ", EscapeSql(TreeID));
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //获取学生列表
        public DataSet GetCmsClassStudent(string CwClassID)
        {
            // Runs the same query as the second table of GetCmsClassDetail, returning only the
            // student links.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"    
                select c.TID as ReleID,c.StudentID,c.IsBinding
					,s.StudentName,s.UserName,s.Photo_Url as ImgUrl 
				from MS96_CmsClass_Student as c
				left join WX.dbo.Fenvobex_Student as s on c.StudentID=s.StudentID
				where c.IsDelete=0 and c.CwClassID='{0}'
            ", EscapeSql(CwClassID));
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }
        
        //检查平板有没账号 
        public DataSet CheckStudent(string Username)
        {
            // Returns two tables. The first holds active ('A') accounts with this user name in the
            // current school. The second holds undeleted class links in the same school for those
            // accounts, one row per link. No matching account gives two empty tables.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"    
                select c.StudentID,c.StudentName,c.UserName,c.Photo_Url as ImgUrl 
                into #temp
				from WX.dbo.Fenvobex_Student as c 
				where c.StudentStatus='A' and c.ClientId='{1}' and c.UserName='{0}' 

                select * from #temp

                select * from MS96_CmsClass_Student where IsDelete=0 and SchoolID='{1}'
                    and StudentID in (select StudentID from #temp)

                drop table #temp
            ", EscapeSql(Username),this.CurrentUserInfo.SchoolID);
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }

        //删除学生
        public void RemoveStudentForCmsClass(string StudentID,string CwClassID, IDbTransaction pTran)
        {
            // Marks the link between one student and one class deleted, hitting every row for that
            // pair. The student's links to other classes and the account itself are left
            // untouched.
            string StrSql = string.Format(@" 
                Update MS96_CmsClass_Student set IsDelete=1 
                where StudentID='{0}' and CwClassID='{1}'
            ", EscapeSql(StudentID), EscapeSql(CwClassID));
            SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text, StrSql);
        }

        //根据课件ID来获取课件详情
        public DataSet GetModelForShow(string ModelID)
        {
            // Uses the same columns and SgUrl rule as GetCwPannelDetail, but reads a model's
            // details instead of a room's, adds sort and RM2 as ImgName, and takes no Condition.
            StringBuilder StrSql = new StringBuilder();
            StrSql.AppendFormat(@"    
                	select a.TID as DetailID,a.ModelID,a.Title,a.Describe
					,a.ImgUrl,a.FileUrl,a.[FileName],a.PKType,a.PKMode,a.TestCode
					,gg.Title as PKTypeName,g.Title as SgName
                    
                    ,gg.FileUrl as PKTypeFileUrl
                     --当PKMode等于PK模式时，需要看PKType是单词模式还是句子模式
                    --http://www.portal.example/app/X_World/#/pkWords/||http://www.portal.example/app/X_World/#/pkSentences/
                    ,case when a.PKMode='8B7D75D4-84E8-446C-AB0A-570617C2A5DD' and a.PKType='3FAD610D-ACE5-42E4-A071-A2FB61633A8A'
                            then 'http://www.portal.example/app/X_World/#/pkWords/'
                          when a.PKMode='8B7D75D4-84E8-446C-AB0A-570617C2A5DD' and a.PKType='E68ABBF9-38C7-4209-9272-AACE9ACECFD7'
                            then 'http://www.portal.example/app/X_World/#/pkSentences/'
                          else g.FileUrl end as SgUrl 
                     ,a.sort,a.RM2 as ImgName
                from TS84_01_CwModelDetail as a
                left join MS88_CwGameScene as g on a.PKMode=Convert(varchar(50),g.TID)
                left join MS88_CwGameScene as gg on a.PKType=Convert(varchar(50),gg.TID)
                where a.IsDelete=0 and a.ModelID='{0}'  
                order by a.sort,a.CreateDateTime
            ", EscapeSql(ModelID));
            return SQLHelper.ExecuteDataset(StrSql.ToString());
        }


    }
}
