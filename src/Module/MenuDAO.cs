/*
 * Reads and writes menu, organization, personal-menu and account data for the current user, and
 * seeds a new school's starting data, all through raw T-SQL batches. Each method builds SQL text
 * with string.Format from the current user's PersonID or SchoolID (read by casting CurrentUserInfo
 * to BasicUserInfo) and caller values, and hands it to the inherited SQLHelper. Caller strings
 * other than the Condition fragments pass through EscapeSql; Condition arguments are inserted as
 * SQL text. Read methods return either the first table or the whole DataSet when the batch holds
 * several SELECTs, so callers index tables by position. Methods taking an IDbTransaction run every
 * write on it as a SqlTransaction and leave commit and rollback to the caller, while InitSchool
 * runs without one. GetSystemIsConfig reads the IsSync flag that InitialConfig sets.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Utility;

namespace DALMERO.DAL.Module
{
    /// <summary>
    /// Data-access class for one user. Methods cast the inherited CurrentUserInfo to BasicUserInfo
    /// to read PersonID and SchoolID, so an instance built with user info of another type throws
    /// InvalidCastException as soon as one of those methods runs.
    /// </summary>
    public class MenuDAO : Base.BaseWSDAO
    {
        public MenuDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a T-SQL '...' literal: it's
        /// becomes it''s, which the server reads back as it's. Null stays null, and string.Format
        /// renders a null argument as an empty string, so the literal becomes ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns every enabled, non-deleted Level 0 menu, left-joined through role-menu,
        /// person-role and person rows. The person join also requires ms01.TID to equal the current
        /// user's PersonID. As a result, PersonName is filled only where that user holds a role
        /// linked to the menu, and it is null on the other rows. The menu still appears either way.
        /// A menu linked to several roles or people yields one row per role-menu/person-role
        /// pairing. No order is applied.
        /// </summary>
        public DataTable GetMenuParent()
        {
            // The user's PersonID is placed in a variable declared at the top of the batch, so the
            // join condition can refer to it by name.
            string sql =string.Format( @" 
                declare @PersonID varchar(50)='{0}'  
				
				select a.MenuName,a.MenuUrl,a.IconUrl,ms01.PersonName ,a.TID,a.SpecialStyle
                from SMS01_SystemMenu as a 
                left join RS04_Role_Menu as rs04 on a.TID=rs04.MenuID and rs04.IsDelete=0
                left join RS01_Person_Role as rs01 on rs04.RoleID=rs01.RoleID and rs01.IsDelete=0
                left join MS01_Person as ms01 on rs01.PersonID=ms01.TID and ms01.IsDelete=0 and ms01.TID=@PersonID
                where a.IsDelete=0 and a.IsEnabled=1 and [Level]=0
                 ",((BasicUserInfo)CurrentUserInfo).PersonID );
            return this.SQLHelper.ExecuteDataset(sql.ToString()).Tables[0];

        }

        public DataTable GetMenuChildren(string ParentCode)
        {
            string sql =string.Format( @" 
                declare @PersonID varchar(50)='{0}'  
				declare @ParentCode varchar(50)='{1}'  
				select a.MenuName,a.MenuUrl,a.IconUrl,ms01.PersonName ,a.TID,a.SpecialStyle
                from SMS01_SystemMenu as a 
                left join RS04_Role_Menu as rs04 on a.TID=rs04.MenuID and rs04.IsDelete=0
                left join RS01_Person_Role as rs01 on rs04.RoleID=rs01.RoleID and rs01.IsDelete=0
                left join MS01_Person as ms01 on rs01.PersonID=ms01.TID and ms01.IsDelete=0 and ms01.TID=@PersonID
                where a.IsDelete=0 and a.IsEnabled=1 and a.[Level]=1 and a.ParentID=@ParentCode
                order by a.sort
                 ",((BasicUserInfo)CurrentUserInfo).PersonID,EscapeSql(ParentCode) );
            return this.SQLHelper.ExecuteDataset(sql.ToString()).Tables[0];

        }

        /// <summary>
        /// Returns all non-deleted menus, enabled or not, ordered by Level and then sort. Every
        /// Level 0 row therefore precedes every Level 1 row, and siblings follow their sort value.
        /// The columns match GetMenuDetail and GetMenuParentNode.
        /// </summary>
        public DataTable GetMenuForTree()
        {
            string sql = string.Format(@" 
                  select a.TID,a.MenuName,a.MenuUrl,a.ImgUrl,a.Level,a.ParentID,a.Remark,a.SpeClass,a.sort 
                    from SMS01_SystemMenu as a  
                    where a.IsDelete=0  
                    order by a.Level, a.sort
                ");
            return this.SQLHelper.ExecuteDataset(sql.ToString()).Tables[0];

        }

        /// <summary>
        /// Returns a DataSet whose first table holds the non-deleted menu with TID equal to MenuID.
        /// That table is empty when the ID is unknown or soft-deleted, so a caller must check
        /// Rows.Count before reading row 0.
        /// </summary>
        public DataSet GetMenuDetail(string MenuID)
        {
            string sql =string.Format(@" 
                  select a.TID,a.MenuName,a.MenuUrl,a.ImgUrl,a.Level,a.ParentID,a.Remark,a.SpeClass,a.sort 
                    from SMS01_SystemMenu as a  
                    where a.IsDelete=0  
                    and TID='{0}'
                ",EscapeSql(MenuID));
            return this.SQLHelper.ExecuteDataset(sql.ToString());

        }

        /// <summary>
        /// Looks up one organization by TID. Unlike the menu queries, there is no IsDelete filter,
        /// so a soft-deleted organization is still returned.
        /// </summary>
        public DataSet GetOrgDetail(string OrgID)
        {
            string sql = string.Format(@"  
                    select TID,OrgName,Level,ParentID,sort from SMS05_Organization where TID='{0}' 
                ", EscapeSql(OrgID));
            return this.SQLHelper.ExecuteDataset(sql.ToString());

        }
        /// <summary>
        /// Selects non-deleted Level 1 menus ordered by sort, with the same columns as
        /// GetMenuForTree.
        /// </summary>
        public DataSet GetMenuParentNode()
        {
            string sql = string.Format(@" 
                  select a.TID,a.MenuName,a.MenuUrl,a.ImgUrl,a.Level,a.ParentID,a.Remark,a.SpeClass,a.sort 
                    from SMS01_SystemMenu as a  
                    where a.IsDelete=0   
                    and Level=1 order by sort
                ");
            return this.SQLHelper.ExecuteDataset(sql.ToString());

        }

        /// <summary>
        /// Returns the OrgID/MenuID pairs that grant menus to one organization, skipping
        /// soft-deleted links. GetMenuPageList and GetMineMenuList read the same SMS06_Org_Menu
        /// table to compute IsRight.
        /// </summary>
        public DataSet GetOrgMenu(string OrgID)
        {
            string sql = string.Format(@"  
                   select OrgID,MenuID from SMS06_Org_Menu where IsDelete=0 and OrgID='{0}' 
                ",EscapeSql(OrgID));
            return this.SQLHelper.ExecuteDataset(sql.ToString());

        }

        /// <summary>
        /// 判断是否已经进行系统配置
        /// </summary>
        public DataSet GetSystemIsConfig(string SchoolCode)
        { 
            // Matches the client whose Username equals the school code. InitialConfig writes
            // IsSync='1' on that client, so this flag tells whether that seeding has already run.
            // An empty table means no client has that user name.
            string sql = string.Format(@"  
                   select IsSync from IAS.dbo.Fenvobex_Client where  Username='{0}' 
                ", EscapeSql(SchoolCode));

            return this.SQLHelper.ExecuteDataset(sql.ToString());

        }

        /// <summary>
        /// Seeds a school's starter data inside the caller's transaction. It marks the client
        /// synced, links people to organizations, and creates two demo staff accounts and three
        /// demo students. It also adds course types and courses, one demo class with its teacher
        /// and students, fee items, cost types and a points rule. Every write goes through pTran,
        /// which must be a SqlTransaction or the casts throw. Later statements rely on IDs and rows
        /// produced by earlier ones, so the order must be kept. If no client matches SchoolCode,
        /// nothing is written.
        /// </summary>
        public void InitialConfig(string SchoolCode, IDbTransaction pTran)
        {
            StringBuilder initialSql = new StringBuilder();
            initialSql.AppendFormat(@"
                select a.ClientId,a.UserName,c.ContactPersonId,c.RealName 
                from IAS.dbo.Fenvobex_Client as a 
                left join IAS.dbo.Fenvobex_ContactPerson as c on a.ClientId=c.ClientId and a.UserName=c.Username
                where a.UserName='{0}'
            ", EscapeSql(SchoolCode));
            // This read is issued without pTran, unlike every write below.
            DataTable dt = this.SQLHelper.ExecuteDataset(initialSql.ToString()).Tables[0];
            // Only the first row is used. The left join yields one row per contact person whose
            // ClientId and Username both match the client, or a single row with null contact
            // columns when there is none.
            if (dt.Rows.Count > 0)
            {
                // SchoolID holds the client's ClientId and scopes every row inserted below.
                string SchoolID = dt.Rows[0]["ClientId"].ToString();
                // PersonName holds the ContactPersonId, not a name. A null value becomes an empty
                // string through DBNull's ToString. This ID becomes the person in the first
                // SMS07_PersonOrg link and the ClassPA of the demo class.
                string PersonName = dt.Rows[0]["ContactPersonId"].ToString();
                initialSql = new StringBuilder();
                // Two statements in one batch. The first flags the client as synced. The second
                // inserts an SMS07_PersonOrg row for the contact person, matching values to
                // columns by position because there is no column list. The org ID comes from a
                // scalar subquery on OrgName. If no non-deleted org has that name the value is
                // null, and if several do, SQL Server raises an error and the batch fails.
                initialSql.AppendFormat(@"
                    update IAS.dbo.Fenvobex_Client set IsSync='1' where ClientId='{0}'

                    insert into WSchool.dbo.SMS07_PersonOrg
                    select NEWID(),'{0}',GETDATE(),'{1}',GETDATE(),'{1}',0
	                    ,(select TID from WSchool.dbo.SMS05_Organization as a
		                    where a.IsDelete=0 and a.OrgName='校长')
	                    ,'{2}'
                ", SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID, PersonName);
                // Each step is a separate ExecuteNonQuery on the same transaction. An exception
                // from any step propagates out of this method with the earlier steps inside pTran,
                // so the caller's rollback undoes them together.
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, initialSql.ToString());
                
                // These GUIDs are made in C# rather than with NEWID() because the same IDs are
                // needed again for the org links and for the demo class teacher.
                string SYPersonID = System.Guid.NewGuid().ToString();
                string TYPersonID = System.Guid.NewGuid().ToString();
                initialSql = new StringBuilder();
                // Creates the two demo contact persons. {4} is the escaped school code, so for a
                // school code A01 the user names become A01sy001 and A01ty001. CreateMan is the
                // current user's PersonID, and both accounts get the same Authority string and
                // default photo path.
                initialSql.AppendFormat(@"
                   insert into IAS.dbo.Fenvobex_ContactPerson(ContactPersonId,ClientId,AccountType,Username
	                    ,Password,RealName,Sex,CreateTime,CreateMan,AccountStatus,IsEnabled,Authority,Pic_Url)
                    select '{0}','{1}','普通账号','{4}sy001','123456','示范销售','male',GETDATE(),'{2}','on',1,'DAP#IAS#班级设定#','../TeacherUpLoadImages/defaltPhoto.png'
                    union all
                    select '{3}','{1}','普通账号','{4}ty001','123456','示范教师','female',GETDATE(),'{2}','on',1,'DAP#IAS#班级设定#','../TeacherUpLoadImages/defaltPhoto.png'
                ",SYPersonID,SchoolID,((BasicUserInfo)this.CurrentUserInfo).PersonID,TYPersonID,EscapeSql(SchoolCode));
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, initialSql.ToString());              

                initialSql = new StringBuilder();
                // Links the two new accounts to organizations found by name. It uses the same
                // positional layout and the same scalar-subquery behaviour as the first
                // SMS07_PersonOrg insert: SYPersonID goes to the first org, TYPersonID to the
                // second.
                initialSql.AppendFormat(@"
                    insert into WSchool.dbo.SMS07_PersonOrg
                    select NEWID(),'{0}',GETDATE(),'{1}',GETDATE(),'{1}',0
	                    ,(select TID from WSchool.dbo.SMS05_Organization as a
		                    where a.IsDelete=0 and a.OrgName='销售主管')
	                    ,'{2}'
                    union all
                     select NEWID(),'{0}',GETDATE(),'{1}',GETDATE(),'{1}',0
	                    ,(select TID from WSchool.dbo.SMS05_Organization as a
		                    where a.IsDelete=0 and a.OrgName='教师')
	                    ,'{3}'
                ", SchoolID, ((BasicUserInfo)this.CurrentUserInfo).PersonID, SYPersonID, TYPersonID);
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, initialSql.ToString());

                //初始化学生渠道数据
                initialSql = new StringBuilder();
                // Two channel rows keyed 1 and 2 for this school. With no column list, the values
                // map by position.
                initialSql.AppendFormat(@"
                    insert into WX.dbo.Student_Channel
                    select '{0}',1,'营销活动' 
                    union all
                    select '{0}',2,'试听班' 
                ", SchoolID);
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, initialSql.ToString());             
                //初始化班级类型数据
                initialSql = new StringBuilder();
                // Five class profile types with IDs 1 to 5, each with a sort value equal to its
                // ID, mapped to columns by position.
                initialSql.AppendFormat(@"
                    insert into WX.dbo.School_Class_Profile_Type
                    select 1,'{0}','招生班',1
                    union all
                    select 2,'{0}','寒假班',2 
                    union all
                    select 3,'{0}','暑假班',3 
                    union all
                    select 4,'{0}','学期班',4 
                    union all
                    select 5,'{0}','学年班',5 
                ", SchoolID);
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, initialSql.ToString());             
                                
                //初始化班级学生信息[3个]
                string StudentID1 = System.Guid.NewGuid().ToString();
                // The student GUIDs are generated here because the same IDs are reused when the
                // students are enrolled in the demo class further down.
                string StudentID2 = System.Guid.NewGuid().ToString();
                string StudentID3 = System.Guid.NewGuid().ToString();
                initialSql = new StringBuilder();
                // Three demo students whose user names are the escaped school code plus s001, s002
                // and s003. All are enabled with status A and belong to ClientId SchoolID.
                initialSql.AppendFormat(@"
                   insert into WX.dbo.Fenvobex_Student(StudentID,ClientId,UserName,Password,StudentName,Sex,Birthday
	                    ,Gardian_Name,Gardian_Tel,StudentStatus,Photo_Url,CreateTime,IsEnabled)
                    select '{1}','{0}','{4}s001','123456','小智','male','2013-05-08' 
	                    ,'妈妈','13800000001','A','../StudentUpLoadImages/defaltPhoto.png',GETDATE(),1
                    union all
                    select '{2}','{0}','{4}s002','123456','小丹','female','2014-05-08' 
	                    ,'妈妈','13800000002','A','../StudentUpLoadImages/defaltPhoto.png',GETDATE(),1
                    union all
                    select '{3}','{0}','{4}s003','123456','艾比','male','2012-05-08' 
	                    ,'妈妈','13800000003','A','../StudentUpLoadImages/defaltPhoto.png',GETDATE(),1
                ", SchoolID,StudentID1,StudentID2,StudentID3,EscapeSql(SchoolCode));
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, initialSql.ToString());
               
                //初始化课程类型信息[6个]
                initialSql = new StringBuilder();
                // Six course types with TypeID 1 to 6 for this school. Their TypeName values must
                // match the TypeName literals in the next batch, which looks TypeID up by name.
                initialSql.AppendFormat(@"
                   insert into WX.dbo.School_Course_Type
                    (SchoolID,TypeID,TypeName,sort)
                    select '{0}',1 as code,'启蒙' as name,1 as sort
	                union all
	                select '{0}',2 as code,'英语' as name,2 as sort
	                union all
	                select '{0}',3 as code,'思维' as name,3 as sort
	                union all
	                select '{0}',4 as code,'艺术' as name,4 as sort
	                union all
	                select '{0}',5 as code,'PBL' as name,5 as sort
	                union all
	                select '{0}',6 as code,'Event' as name,6 as sort
                ", SchoolID);
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, initialSql.ToString());              

                initialSql = new StringBuilder();
                // Builds 12 courses in #course and cross-joins them with this client's row. It
                // then resolves TypeID by matching TypeName against this school's course types and
                // copies the result into School_Course. The client subquery also requires
                // ClientStatus 'on'; for any other status the cross join is empty and no courses
                // are inserted. A course with no matching type gets a null TypeID, and a school
                // with two types of the same name gets each course twice. If the batch fails
                // before the drops, the temp tables remain until the session ends.
                initialSql.AppendFormat(@"
                    select * 
                    into #course
                    from (
	                    select '启蒙' as TypeName,'Baby STEAM' as CourseName,1 as sort
	                    union all
	                    select '英语' as TypeName,'启航互动英语' as CourseName ,2 as sort
	                    union all
	                    select '英语' as TypeName,'启航互动英语PRO' as CourseName ,3 as sort
	                    union all
	                    select '英语' as TypeName,'启航走进阅读' as CourseName ,4 as sort
	                    union all
	                    select '思维' as TypeName,'阿贝尔思维' as CourseName ,5 as sort
	                    union all
	                    select '思维' as TypeName,'艾比编程' as CourseName ,6 as sort
	                    union all
	                    select '思维' as TypeName,'手脑速算' as CourseName ,7 as sort
	                    union all
	                    select '思维' as TypeName,'拼音侦探' as CourseName ,8 as sort
	                    union all
	                    select '思维' as TypeName,'小天下语文' as CourseName ,9 as sort
	                    union all
	                    select '艺术' as TypeName,'Art-Vkids' as CourseName  ,10 as sort
	                    union all
	                    select 'PBL' as TypeName,'PBL Camp' as CourseName ,11 as sort
	                    union all
	                    select 'Event' as TypeName,'Monthly Event' as CourseName ,12 as sort
                    ) as t
                    
                    select t.*,c.TypeID into #ready from (
	                    select s.*,t.* from #course as t
	                    cross join 
	                    (
		                    select a.ClientId,a.ClientName 
		                    from IAS.dbo.Fenvobex_Client as a  
		                    where a.ClientStatus='on' and a.ClientId='{0}'
	                    ) as s
                    ) as t
                    left join WX.dbo.School_Course_Type as c on t.ClientId=c.SchoolID and c.TypeName=t.TypeName

                    insert into WX.dbo.School_Course(TypeID,SchoolId,CourseName,CreateDate,sort)
                    select TypeID,ClientId,CourseName,GETDATE(),sort from #ready
 
                    drop table #ready
                    drop table #course
                ",SchoolID);
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, initialSql.ToString());               

                //增加一个课次信息
                initialSql = new StringBuilder();
                // Creates the demo class, dated from today to the same day one year later. Style
                // 120 cut to varchar(10) gives yyyy-mm-dd. ClassPA is set to the contact person
                // ID. The trailing SELECT @@IDENTITY returns the last identity value generated in
                // this session, which is read below as the new class's ID.
                initialSql.AppendFormat(@"
                   insert into WX.dbo.School_Class_Profile(School_ID,Photo_Url,Class_Name,Class_Number,Class_Price,Class_Capacity,Class_Status
	                    ,BeginDate,EndDate,CreateType,CreateDate,IsDelete,IsCommon,ClassPA )
                   select '{0}','../ClassIco/lemon.png','示范课程',20,4000,15,'on'
	                    ,Convert(varchar(10),GETDATE(),120),Convert(varchar(10),DATEADD(year,1,GETDATE()),120),'同步',GETDATE(),0,0,'{1}' 
 
                    select @@IDENTITY
                ", SchoolID, PersonName);
                // The batch is run with ExecuteDataset on pTran so the identity value comes back
                // as row 0, column 0. Convert.ToInt32 turns it into the ClassID used by the next
                // two statements.
                int ClassID =Convert.ToInt32( this.SQLHelper.ExecuteDataset((SqlTransaction)pTran, CommandType.Text, initialSql.ToString()).Tables[0].Rows[0][0]);

                initialSql = new StringBuilder();
                // Registers the demo class as a class product. ClassID is written unquoted because
                // it is an integer, and the other values map by column position.
                initialSql.AppendFormat(@"
                    insert into WSchool.dbo.MS06_ClassProduct
                    select NEWID(),'{0}',GETDATE(),'sync',GETDATE(),'sync',0 
		                ,'示范课程',{1},4000,20
		                ,Convert(varchar(10),GETDATE(),120),Convert(varchar(10),DATEADD(year,1,GETDATE()),120),0,NEWID()
                ", SchoolID,ClassID);
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, initialSql.ToString());  
                
                //增加班级老师以及班级学员信息
                initialSql = new StringBuilder();
                // The teacher row links the second demo account (TYPersonID) to the class. The
                // three demo students are then enrolled with StudyType 1 and ClassPrice 0, using
                // an explicit column list.
                initialSql.AppendFormat(@"
                   insert into WX.dbo.School_Class_Teacher
                   select newid(),'{0}',getdate(),'sync',0,{1},'{2}',null,0,null

                    insert into WX.dbo.School_Class_Student
                        (TID,Class_ID,StudentID,IsDelete,StudyType,CreateDateTime,OriginalOrderID,SchoolID,ClassPrice)
                    select newid(),{1},'{3}',0,1,Getdate(),0,'{0}',0
                    union all
                    select newid(),{1},'{4}',0,1,Getdate(),0,'{0}',0
                    union all
                    select newid(),{1},'{5}',0,1,Getdate(),0,'{0}',0
                ", SchoolID,ClassID,TYPersonID,StudentID1,StudentID2,StudentID3);
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, initialSql.ToString());  

                //初始化杂费信息
                initialSql = new StringBuilder();
                // Sixteen fee items for this school, numbered 1 to 16 in the last column. The
                // category literal splits them into teaching materials and sundry items.
                initialSql.AppendFormat(@"
                   insert into WX.dbo.tb_SundryFees
	                    select '{0}',0,null,'启航英语学生教材','教材',0,300,'上架',GETDATE(),1
	                    union all
	                    select '{0}',0,null,'走进阅读创意学生宝盒','教材',0,300,'上架',GETDATE(),2
	                    union all
	                    select'{0}',0,null,'阿贝尔数学思维学生教材','教材',0,180,'上架',GETDATE(),3
	                    union all
	                    select '{0}',0,null,'双壹手脑速算学生教材','教材',0,170,'上架',GETDATE(),4
	                    union all
	                    select '{0}',0,null,'小天下语文思维学生教材','教材',0,170,'上架',GETDATE(),5
	                    union all
	                    select '{0}',0,null,'拼音侦探学生教材','教材',0,150,'上架',GETDATE(),6
	                    union all
	                    select '{0}',0,null,'艾比编程学生教材','教材',0,170,'上架',GETDATE(),7
	                    union all
	                    select '{0}',0,null,'启航英语starter学生教材','教材',0,350,'上架',GETDATE(),8
	                    union all
	                    select '{0}',0,null,'寒暑假课程包','教材',0,300,'上架',GETDATE(),9
	                    union all
	                    select '{0}',0,null,'Art-Vkids学习权限','教材',0,120,'上架',GETDATE(),10
	                    union all
	                    select '{0}',0,null,'艾比岛学生书包','杂费',0,35,'上架',GETDATE(),11
	                    union all
	                    select '{0}',0,null,'艾比岛学生制服-夏季','杂费',0,30,'上架',GETDATE(),12
	                    union all
	                    select '{0}',0,null,'艾比岛学生制服-冬季','杂费',0,45,'上架',GETDATE(),13
	                    union all
	                    select '{0}',0,null,'艾比岛学生制服-春秋','杂费',0,35,'上架',GETDATE(),14
	                    union all
	                    select '{0}',0,null,'上课用围裙-学生用','杂费',0,30,'上架',GETDATE(),15
	                    union all
	                    select '{0}',0,null,'艾比岛国学制服-学生（古装）','杂费',0,40,'上架',GETDATE(),16
                ", SchoolID);
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, initialSql.ToString());

                //初始化月度费用信息[5个类型]
                initialSql = new StringBuilder();
                // Five monthly cost types with TypeID 1 to 5, each stamped 'sync' as creator and
                // updater.
                initialSql.AppendFormat(@"
                   insert into WSchool.dbo.MS45_SchoolCostType
	                  select NEWID(), '{0}' as SchoolID,GETDATE(),'sync',GETDATE(),'sync',0
                        ,t.TypeID,t.TypeName 
                    from (
                        select '房屋使用费' as TypeName,1 as TypeID
                        union all
                        select '管理费用' as TypeName,2 as TypeID
                        union all
                        select '员工薪资' as TypeName,3 as TypeID
                        union all
                        select '教材成本' as TypeName,4 as TypeID
                        union all
                        select '市场营销' as TypeName,5 as TypeID
                    ) as t
                ", SchoolID);
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, initialSql.ToString());

                //初始化积分规则
                string sql = @"insert into WX.dbo.School_Integral_Rule(SchoolId,Register,SignIn,ContinueSignIn,FinishTest,FinishSpoken,
                     HomeworkShare,HomeworkZan,ActivityShare,Good1,Good2,Good3,Good4,Good5,Bad1,Bad2,Bad3,Bad4,Bad5) values(@SchoolId,@Register,@SignIn,@ContinueSignIn,
                    @FinishTest,@FinishSpoken,@HomeworkShare,@HomeworkZan,@ActivityShare,@Good1,@Good2,@Good3,@Good4,@Good5,@Bad1,@Bad2,@Bad3,@Bad4,@Bad5)";
                // Unlike the batches above, this insert uses named parameters, so the order of
                // this array does not matter. Every point value is passed as a string and
                // converted to the column's type on insert. The Good values are 5 and the Bad
                // values are -5.
                SqlParameter[] parms = new SqlParameter[]
                {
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
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql, parms);
            }
        }

        /// <summary>
        /// Handles every active school of type vip or client except the one excluded user name. For
        /// each, it creates a common enrolment class and twelve placeholder students enrolled in
        /// it. No transaction is passed, so the statements are not grouped: a failure keeps the
        /// schools and students already processed. Calling the method again adds another class and
        /// another twelve students per school.
        /// </summary>
        public void InitSchool()
        {
            StringBuilder initialSql = new StringBuilder();
            initialSql=initialSql.AppendFormat(@"   
                select * from IAS.dbo.Fenvobex_Client as a where a.ClientStatus='on' and ClientType in ('vip','client') and UserName<>'C0064'
                ");
            // Only the first table is read. Its ClientId and UserName columns drive the loop.
            DataTable schooldt = this.SQLHelper.ExecuteDataset(initialSql.ToString()).Tables[0];
            string schoolID = "";
            string schoolCode = "";
            foreach(DataRow dr in schooldt.Rows)
            {
                schoolID = dr["ClientId"].ToString();
                schoolCode = dr["UserName"].ToString();

                initialSql = new StringBuilder();
                initialSql.AppendFormat(@"
                   insert into WX.dbo.School_Class_Profile(School_ID,Photo_Url,Class_Name,Class_Number,Class_Price,Class_Capacity,Class_Status
	                    ,BeginDate,EndDate,CreateType,CreateDate,IsDelete,IsCommon,ClassPA )
                   select '{0}','../ClassIco/lemon.png','公用招生班',1000,0,1000,'on'
	                    ,'1900-01-01','2099-01-01','同步',GETDATE(),0,1,null
 
                    select @@IDENTITY
                ", schoolID);
                // The class has capacity 1000, IsCommon 1 and a very wide date range. The
                // @@IDENTITY select in the same batch returns its ID.
                int ClassID = Convert.ToInt32(this.SQLHelper.ExecuteDataset(initialSql.ToString()).Tables[0].Rows[0][0]);


                string StudentID = "";
                string StudentName = "";
                string UserName = "";
                string LinkPhone = "";
                for(int i=1;i<=12;i++)
                {
                    StudentID = System.Guid.NewGuid().ToString();
                    // Pads i to two digits by prefixing zeros and keeping the last two characters.
                    // i=3 gives 00003, which becomes 03; i=12 gives 000012, which becomes 12. User
                    // names therefore run from code+ysc01 to code+ysc12.
                    UserName = schoolCode+"ysc"+("0000"+i).Substring((("0000"+i)).Length-2,2);
                    // The phone value is the fixed prefix followed by i without padding, so it is
                    // one digit shorter for i below 10 than for 10 to 12.
                    LinkPhone = "138000000"+i;
                    StudentName = "学生"+i+"号";

                    initialSql = new StringBuilder();
                    initialSql.AppendFormat(@"
                        insert into WX.dbo.Fenvobex_Student(StudentID,ClientId,UserName,Password,StudentName,Sex,Birthday
	                        ,Gardian_Name,Gardian_Tel,StudentStatus,Photo_Url,CreateTime,IsEnabled)
                        select '{0}','{1}','{2}','123456','{3}','male','2013-05-08' 
	                        ,'妈妈','{4}','A','../StudentUpLoadImages/defaltPhoto.png',GETDATE(),1 
                    ", StudentID,schoolID,UserName,StudentName,LinkPhone);
                    // Each student insert and its enrolment run as separate calls. The StudentID
                    // generated in C# ties the two rows together.
                    this.SQLHelper.ExecuteNonQuery(initialSql.ToString());
                    initialSql = new StringBuilder();
                    initialSql.AppendFormat(@"
                        insert into WX.dbo.School_Class_Student
                            (TID,Class_ID,StudentID,IsDelete,StudyType,CreateDateTime
                                ,OriginalOrderID,SchoolID,ClassPrice)
                        select newid(),{1},'{2}',0,1,Getdate(),0,'{0}',0
                    ", schoolID, ClassID, StudentID);
                    this.SQLHelper.ExecuteNonQuery(initialSql.ToString());               
                }
            }
        }

        /// <summary>
        /// Returns two tables for menu selection. Table 0 holds non-deleted Level 1 menus with no
        /// parent, excluding one fixed TID, ordered by sort. Table 1 holds every non-deleted menu
        /// whose Level is not 0. Its IsCheck is 1 when the current user has a personal-menu row for
        /// that menu in the current school. Its IsRight is 1 when an organization the user belongs
        /// to grants the menu.
        /// </summary>
        public DataSet GetMenuPageList()
        {
            // In table 1, a Level 1 menu gets sort 0 and its own TID as ParentID. Because the
            // final order is by sort alone, all Level 1 rows come first and the children follow by
            // their sort, so a consumer pairs them through ParentID. DISTINCT works on the output
            // columns, which exclude OrgID, so a menu granted by several orgs collapses to one
            // row.
            string sql= string.Format(@"  
                   select TID as MenuID,MenuName,MenuUrl,SpeClass,ImgUrl as MenuImgUrl,sort,ParentID,[Level]
                    from SMS01_SystemMenu 
                    where IsDelete=0 and ParentID is null and [Level]=1
                        and TID<>'8CD8919A-F955-4006-AB42-24D91F5C4F5C'
                    order by sort

                   select distinct s.MenuID,s.MenuName,s.MenuUrl,s.MenuImgUrl,s.sort,s.ParentID,s.[Level]
	                    ,case when s.TID is null then 0 else 1 end as IsCheck
	                    ,case when s.OrgID is null then 0 else 1 end as IsRight
                    from (
	                    select s.TID as MenuID,s.MenuName,s.MenuUrl,s.ImgUrl as MenuImgUrl,s.[Level]
		                    ,p.TID,o.OrgID
		                    ,case when s.[Level]=1 then 0 else s.sort end as sort
		                    ,case when s.[Level]=1 then s.TID else s.ParentID end as ParentID
	                    from SMS01_SystemMenu as s
	                    left join MS82_PersonalMenu as p on s.TID=p.MenuID and p.IsDelete=0 
		                    and p.PersonID='{0}' and p.SchoolID='{1}'
	                    left join (
		                    select p.PersonID,p.SchoolID,m.OrgID,m.MenuID
		                    from SMS07_PersonOrg as p
		                    left join SMS06_Org_Menu as m on p.OrgID=m.OrgID and m.IsDelete=0
		                    where p.IsDelete=0 and p.PersonID='{0}'
	                    ) as o on s.TID=o.MenuID
	                    where s.IsDelete=0 and s.[Level]<>0 --and s.ParentID is not null
                    ) as s
                    order by s.sort
                ", ((BasicUserInfo)this.CurrentUserInfo).PersonID,((BasicUserInfo)this.CurrentUserInfo).SchoolID );
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Returns two tables. Table 0 holds the current user's non-deleted personal-menu entries
        /// joined to system menus and ordered by sort; the left join gives null menu columns for an
        /// entry whose menu row is missing. Table 1 holds non-deleted Level 1 menus, excluding two
        /// fixed TIDs, with Remark and with IsRight set to 1 when one of the user's organizations
        /// grants the menu.
        /// </summary>
        public DataSet GetMineMenuList()
        {
            string sql = string.Format(@"  
                    select * 
                    from (
                        select s.MenuName,s.MenuUrl,s.ImgUrl as MenuImgUrl,s.sort,s.[Level]
                        from MS82_PersonalMenu as p
                        left join SMS01_SystemMenu as s on p.MenuID=s.TID
                        where p.IsDelete=0 and p.PersonID='{0}'
                    ) as t
                    order by sort 

                    select distinct s.MenuID,s.MenuName,s.MenuUrl,s.MenuImgUrl,s.sort
		                ,case when s.OrgID is null then 0 else 1 end as IsRight
                        ,s.Remark
	                from (
		                select s.TID as MenuID,s.MenuName,s.MenuUrl,s.ImgUrl as MenuImgUrl,s.[Level]
			                ,o.OrgID,s.sort,s.Remark
		                from SMS01_SystemMenu as s
		                left join (
			                select p.PersonID,p.SchoolID,m.OrgID,m.MenuID
			                from SMS07_PersonOrg as p
			                left join SMS06_Org_Menu as m on p.OrgID=m.OrgID and m.IsDelete=0
			                where p.IsDelete=0 and p.PersonID='{0}'
		                ) as o on s.TID=o.MenuID
                        ----屏蔽商城和员工培训
		                where s.IsDelete=0 and s.[Level]=1 and s.TID<>'8CD8919A-F955-4006-AB42-24D91F5C4F5C'
                            and s.TID<>'22FC7939-6AE6-450C-8CFC-D301F15EA767'
	                ) as s
	                order by s.sort 
                ",((BasicUserInfo)this.CurrentUserInfo).PersonID);
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Replaces the person's personal-menu list with the comma-separated IDs in ListMenuID. The
        /// delete and a single INSERT ... SELECT ... UNION ALL are sent as one batch on the
        /// caller's SqlTransaction, and SavePersonalMenu writes the rows GetMineMenuList later
        /// reads. A null or empty list only deletes.
        /// </summary>
        public void SavePersonalMenu(string PersonID, string ListMenuID, IDbTransaction pTran)
        {
            StringBuilder saveSql = new StringBuilder();
            if (!string.IsNullOrEmpty(ListMenuID))
            {
                string[] arrM=  ListMenuID.Split(',');

                // Split on a non-empty string returns at least one element, so this test is always
                // true here and the delete always precedes the insert.
                if (arrM.Length > 0)
                {
                    saveSql.AppendFormat( @"
                        Delete from MS82_PersonalMenu where PersonID='{0}' 
                    ", EscapeSql(PersonID));
                }
                
                // The insert has no column list, so each SELECT's nine values must follow the
                // table's column order. For example, m1,m2 builds one statement: insert into
                // MS82_PersonalMenu select ... 'm1' as MenuID union all select ... 'm2' as MenuID.
                // An empty entry, as in a,,b, inserts a row with an empty MenuID, and a repeated
                // ID inserts a repeated row.
                string savesql="insert into MS82_PersonalMenu ";
                for (int i = 0; i < arrM.Length; i++)
                {
                    if (i != 0)
                    {
                        savesql+=" union all ";
                    }

                    // Every row gets the current user's SchoolID, while the delete removes the
                    // person's rows for every school. PersonID is also recorded as creator and
                    // last updater.
                    savesql += string.Format(@"select newid() as TID,'{0}' as SchoolID,getdate() as CreateDateTime
                               ,'{1}' as CreatePersonID,getdate() as LastUpdateDateTime,'{1}' as LastUpdatePersonID,0 as IsDelete
                               ,'{1}' as PersonID,'{2}' as MenuID",
                        ((BasicUserInfo)this.CurrentUserInfo).SchoolID, EscapeSql(PersonID), EscapeSql(arrM[i]));
                }
                saveSql.Append(savesql);
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, saveSql.ToString()); 
            }
            else
            {
                // With no IDs, only the delete runs, clearing the person's personal menu.
                saveSql.AppendFormat(@"
                        Delete from MS82_PersonalMenu where PersonID='{0}' 
                    ", EscapeSql(PersonID));

                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, saveSql.ToString()); 
            }
        }

        public DataSet GetMineMenuList(int start, int end, string Condition)
        {
            // Mp4ToFirstImage is rebuilt as a path: the part of CoursewareUrl before CourseFiles,
            // plus CourseFiles//, plus the stored image name. SUBSTRING from position 0 with
            // length CHARINDEX returns CHARINDEX-1 characters. For a/b/CourseFiles/x.mp4 and image
            // y.jpg the result is a/b/CourseFiles//y.jpg. If the URL lacks CourseFiles, the prefix
            // is empty. A null or empty image name gives ''.
            string sql = string.Format(@"  
                declare @SchoolID varchar(50)='{2}'
                 select * 
					,ROW_NUMBER() over (order by t.CoursewareID desc) as rn
                into #temp
                from (
                    select a.CoursewareID,a.StructID,a.CoursewareName,a.CoursewareUrl 
						,a.AudioTime
						,case when isnull(a.Mp4ToFirstImage,'')='' then ''
							else substring(a.CoursewareUrl,0, CHARINDEX('CourseFiles',a.CoursewareUrl))+'CourseFiles//'+a.Mp4ToFirstImage
							end as Mp4ToFirstImage
						,c.SchoolID  
					from WX.dbo.SX_tb_Course_Struct_Courseware as a
					left join WX.dbo.SX_tb_Course as c on a.CourseID=c.CourseID
					where a.IsShowTable=1
                ) as t where 1=1 {3}

                select * from #temp where rn>{0} and rn<={1}
                select COUNT(1) from #temp
                drop table #temp
                ",start,end,((BasicUserInfo)this.CurrentUserInfo).SchoolID,Condition );
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Returns five tables in this order: activation end date, up to four valid rights, five
        /// newest notices, five questions with the highest sort, and rights expiring within 30
        /// days. Callers read them by position.
        /// </summary>
        public DataSet GetResAndNews(string PersonID)
        {
            // UseValidDate is compared with today's date at midnight, so a right ending today
            // still counts as valid. DATEDIFF(DAY, ...) counts midnight boundaries, so a right
            // ending today has diffdays 0 and one ending 30 days ahead is still listed. An unknown
            // PersonID gives an empty first table. ActivateEndDate is '' when unset.
            string sql = string.Format(@"  
                ---激活信息
                select ContactPersonId as PersonID 
	                ,isnull(Convert(varchar(10),ActivateEndDate,120),'') as ActivateEndDate 
                from IAS.dbo.Fenvobex_ContactPerson as a 
                where a.ContactPersonId='{0}' 
                ---资源权限信息
		        select top 4 Convert(varchar(10),r.UseValidDate,120) as EndDate
			        ,d.ChineseName,d.EnglishName   
		        from WX.dbo.School_Order_Right as r
		        inner join WX.dbo.CMS_T_Directory d on d.ProductID=r.ProductID
		        where r.UseContactPersonID='{0}'
			        and r.UseValidDate>=Convert(varchar(10),GETDATE(),120)
                ---系统消息
                select top 5 NoticeId,NoticeTitle,Convert(varchar(16),NoticeDate,120) as  NoticeDate
                from WX.dbo.System_Notice as s 
                order by NoticeDate desc
                ---常见问题
                select top 5 TID as QsID ,QsTitle 
                from WX.dbo.School_CommonQuestion as t
                where   t.IsDelete=0
                order by sort desc,LastUpdateDateTime

                --临期资源
                select * 
                from (
	                select  Convert(varchar(10),r.UseValidDate,120) as EndDate
		                ,d.ChineseName,d.EnglishName
		                ,DATEDIFF(DAY,GETDATE(),r.UseValidDate) as diffdays
	                from WX.dbo.School_Order_Right as r
	                inner join WX.dbo.CMS_T_Directory d on d.ProductID=r.ProductID
	                where r.UseContactPersonID='{0}'
		                and r.UseValidDate>=Convert(varchar(10),GETDATE(),120)
                ) as t where diffdays<=30 
                ", EscapeSql(PersonID));
            return this.SQLHelper.ExecuteDataset(sql.ToString());

        }

        /// <summary>
        /// Returns three tables for an account page: the contact person's profile with
        /// display-ready values, the person's organizations with each one's parent organization as
        /// BumenName, and every resource right with a status label.
        /// </summary>
        public DataSet GetAccountResInfo(string PersonID)
        {
            // Sex 'female' maps to the female label and anything else, including null, to the male
            // one. PhoneNo prefers Telephone, then Mobile, then ''. The left join to
            // MS62_Person_Resources can repeat the profile row. For rights, rs is 0 when EndDate
            // sorts before today (yyyy-mm-dd strings order like dates), 2 within 30 days, and 1
            // otherwise. A right ending today has DiffDay 0 and rs 2. One that ended yesterday
            // gets rs 0, with DiffDay shown as 0. Ordering by rs descending lists near-expiry,
            // then current, then expired.
            string sql = string.Format(@"  
                
                select ContactPersonId as PersonID
	                ,Username,RealName,case when Sex='female' then '女' else '男' end as Sex 
	                ,isnull(case when isnull(Telephone,'')='' then Mobile else Telephone end,'') as PhoneNo
	                ,case when isnull(IsActivation,0)=0 then '否' else '是' end as IsActivation
	                ,isnull(Convert(varchar(10),ActivateEndDate,120),'') as ActivateEndDate
	                ,case when isnull(Pic_Url,'')='' then '../TeacherUpLoadImages/defaltPhoto.png' 
		                else Pic_Url end as ImgUrl 
	                ,case when isnull(ms62.IsRenew,0)=0 then '否' else '是' end as IsRenew
                from IAS.dbo.Fenvobex_ContactPerson as a
                left join MS62_Person_Resources as ms62 on a.ContactPersonId=ms62.PersonID 
                where a.ContactPersonId='{0}'

                select distinct p.PersonID,o.OrgName,b.OrgName as BumenName
                from SMS07_PersonOrg as p
                left join SMS05_Organization as o on p.OrgID=o.TID
                left join SMS05_Organization as b on o.ParentID=b.TID
                where p.IsDelete=0 and p.PersonID='{0}'
  
                select ChineseName,EnglishName,BeginDate,EndDate
	                ,(case when DiffDay<=0 then 0 else DiffDay end) as DiffDay
	                ,rs
	                ,case when rs=0 then '已过期' 
	                      when rs=2 then '临期'
	                      else '正常' End as ResStatus
                from (
	                select * 
		                ,case when EndDate<Convert(varchar(10),GETDATE(),120) then 0
			                  when DiffDay<=30 then 2
			                  else 1 end as rs
	                from (
		                select Convert(varchar(10),r.UseValidDate,120) as EndDate
			                ,d.ChineseName,d.EnglishName ,Convert(varchar(10),r.UseDate,120) as BeginDate
			                ,DATEDIFF(day,Convert(varchar(10),GETDATE(),120),r.UseValidDate) as DiffDay
		                from WX.dbo.School_Order_Right as r
		                inner join WX.dbo.CMS_T_Directory d on d.ProductID=r.ProductID
		                where r.UseContactPersonID='{0}'
	                ) as t
                ) as t
                order by rs desc ,DiffDay
                ", EscapeSql(PersonID));
            return this.SQLHelper.ExecuteDataset(sql.ToString());
        }

        /// <summary>
        /// Returns two tables. The first holds the current school's logo, with a default image when
        /// Logo_Url is blank, and its QR code columns. The second holds a fixed list of seven
        /// portal pages with address, icon and name. That list sits in #temp so the caller's
        /// Condition fragment, which is empty or starts with AND, can filter it by those columns
        /// before the table is dropped.
        /// </summary>
        public DataSet GetMainPageOther(string Condition)
        {
            string sql = string.Format(@"  
                select case when isnull(Logo_Url,'')='' then 'http://www.school-portal.example/weschool/images/web_index/newlogo.png'
                        else Logo_Url end as LogoImgUrl
                    ,StudentQrCode,TeacherQrCode,WxSmallSysQrCode 
                from IAS.dbo.Fenvobex_Client
                where ClientId='{0}'                
                
                select * 
                into #temp
                from (
                    select 'http://www.school-portal.example/weschool/MarketingManage/formDownload/dataDownload.html?v=2020' as Address
                        ,'http://www.school-portal.example/WebSiteResourcesFiles/C0064/NewTableIcon/goods_icon_1.png' as ImgUrl
                        ,'分班测试卷' as PageName
                    union all
                    select 'http://www.school-portal.example/weschool/MarketingManage/MarketingCampaign/officialTemplate.aspx?v=2020' as Address
                        ,'http://www.school-portal.example/WebSiteResourcesFiles/C0064/NewTableIcon/goods_icon_2.png' as ImgUrl
                        ,'H5活动' as PageName
                    union all
                    select 'http://www.school-portal.example/weschool/MarketingManage/MarketingPoster/MarketingPoster.aspx?v=2020' as Address
                        ,'http://www.school-portal.example/WebSiteResourcesFiles/C0064/NewTableIcon/goods_icon_3.png' as ImgUrl
                        ,'市场海报' as PageName
                    union all
                    select 'http://www.school-portal.example/weschool/MarketingManage/MarketingCampaign/officialTemplate.html?v=2020' as Address
                        ,'http://www.school-portal.example/WebSiteResourcesFiles/C0064/NewTableIcon/goods_icon_4.png' as ImgUrl
                        ,'招聘模板' as PageName
                    union all
                    select 'http://www.school-portal.example/weschool/MarketingManage/MicroWebsite_Admin/schoolInfo.aspx' as Address
                        ,'http://www.school-portal.example/WebSiteResourcesFiles/C0064/NewTableIcon/goods_icon_5.png' as ImgUrl
                        ,'微官网' as PageName
                    union all
                    select 'http://www.school-portal.example/weschool/MarketingManage/BrandService/AdvertisingSignboard.html?v=2020' as Address
                        ,'http://www.school-portal.example/WebSiteResourcesFiles/C0064/NewTableIcon/goods_icon_6.png' as ImgUrl
                        ,'校区布置' as PageName
                    union all
                    select 'http://www.school-portal.example/weschool/MarketingManage/formDownload/formDownload.html?v=2020' as Address
                        ,'http://www.school-portal.example/WebSiteResourcesFiles/C0064/NewTableIcon/goods_icon_6.png' as ImgUrl
                        ,'校务表单' as PageName
                ) as t

                select * from #temp where 1=1 {1}
                
                drop table #temp 
                ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID,Condition );
            return this.SQLHelper.ExecuteDataset(sql.ToString());

        }

    }
}
