/*
 * Reads and writes rows of [TS72_01_ExamDetail] as TS72_01_ExamDetailInfo objects. Every row goes
 * through the static Load, and every write and most reads are tied to the SchoolID of
 * CurrentUserInfo, cast to BasicUserInfo. Deletes are soft: they set IsDelete=1 and update the
 * last-update stamp, and the row stays in the table. Each write takes an optional IDbTransaction,
 * and the overloads without one pass null so SQLHelper runs the statement on its own. The explicit
 * ICRUDable members cast object IDs to Guid? and forward to the typed overloads. QueryByEntity and
 * PagedQueryByEntity turn the non-null fields of a sample entity into equality conditions through
 * GetWhereConditionByEntity, then hand them to Query or PagedQuery.
 */
using System; using System.Data; using System.Data.SqlClient; using DALMERO.Entity; using System.Text; using DALMERO.Infrastructure.Utility.Entity; using DALMERO.Infrastructure.Utility.DataAccess.Query; using System.Linq; using System.Collections.Generic; using DALMERO.Infrastructure.Utility.DataAccess; using DALMERO.Infrastructure.Utility; using DALMERO.DAL.Base; using DALMERO.Infrastructure.Utility.DataAccess; namespace DALMERO.DAL{public class TS72_01_ExamDetailDAO:BaseWSDAO,ICRUDable<TS72_01_ExamDetailInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS72_01_ExamDetailInfo>{public TS72_01_ExamDetailDAO(DALMERO.Utility.WSUserInfo pUserInfo):base(pUserInfo){}public void Create(TS72_01_ExamDetailInfo pEntity){Create(pEntity,null);}public void Create(TS72_01_ExamDetailInfo pEntity,IDbTransaction pTran){
// A null entity is rejected before any audit field is stamped, so the caller's object is left
// untouched on failure.
if (pEntity == null)
{
    throw new ArgumentNullException("pEntity");
}
// SchoolID and both person IDs are overwritten from the current user whatever the caller set, so a
// row can only be inserted for the caller's own school. Each DateTime.Now call reads the clock
// separately, so the create and update times can differ by a few ticks.
pEntity.SchoolID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).SchoolID;
pEntity.CreateDateTime = DateTime.Now;
pEntity.CreatePersonID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).PersonID;
pEntity.LastUpdateDateTime = DateTime.Now;
pEntity.LastUpdatePersonID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).PersonID;
// IsDelete starts at 0 so the new row is visible to every read that filters on IsDelete=0.
pEntity.IsDelete = 0;
// TID is not generated here: the insert stores whatever key the entity already holds. The column
// list, the value list and the parameters array must stay in the same order.
StringBuilder strSql=new StringBuilder();
strSql.Append("insert into [TS72_01_ExamDetail](");
strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ExamID],[OriginalQuestionID],[Qs_Mode],[EN_Title],[CN_Title],[Qs_Img],[Qs_Audio],[IsShowTitle],[IsShowImg],[IsShowAudio],[Answer],[Score],[sort],[OriginalQsCode])");
strSql.Append(" values (");
strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ExamID,@OriginalQuestionID,@Qs_Mode,@EN_Title,@CN_Title,@Qs_Img,@Qs_Audio,@IsShowTitle,@IsShowImg,@IsShowAudio,@Answer,@Score,@sort,@OriginalQsCode);");
// Array positions 0 to 20 are matched by index in the assignments below. Adding a column means
// changing the column list, this array and the assignments together.
SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@ExamID", SqlDbType.VarChar,50),
					new SqlParameter("@OriginalQuestionID", SqlDbType.VarChar,50),
					new SqlParameter("@Qs_Mode", SqlDbType.VarChar,50),
					new SqlParameter("@EN_Title", SqlDbType.Text),
					new SqlParameter("@CN_Title", SqlDbType.Text),
					new SqlParameter("@Qs_Img", SqlDbType.VarChar,250),
					new SqlParameter("@Qs_Audio", SqlDbType.VarChar,250),
					new SqlParameter("@IsShowTitle", SqlDbType.Int,4),
					new SqlParameter("@IsShowImg", SqlDbType.Int,4),
					new SqlParameter("@IsShowAudio", SqlDbType.Int,4),
					new SqlParameter("@Answer", SqlDbType.VarChar,50),
					new SqlParameter("@Score", SqlDbType.Int,4),
					new SqlParameter("@sort", SqlDbType.Int,4),
					new SqlParameter("@OriginalQsCode", SqlDbType.VarChar,50)};
parameters[0].Value = pEntity.TID;
parameters[1].Value = pEntity.SchoolID;
parameters[2].Value = pEntity.CreateDateTime;
parameters[3].Value = pEntity.CreatePersonID;
parameters[4].Value = pEntity.LastUpdateDateTime;
parameters[5].Value = pEntity.LastUpdatePersonID;
parameters[6].Value = pEntity.IsDelete;
parameters[7].Value = pEntity.ExamID;
parameters[8].Value = pEntity.OriginalQuestionID;
parameters[9].Value = pEntity.Qs_Mode;
parameters[10].Value = pEntity.EN_Title;
parameters[11].Value = pEntity.CN_Title;
parameters[12].Value = pEntity.Qs_Img;
parameters[13].Value = pEntity.Qs_Audio;
parameters[14].Value = pEntity.IsShowTitle;
parameters[15].Value = pEntity.IsShowImg;
parameters[16].Value = pEntity.IsShowAudio;
parameters[17].Value = pEntity.Answer;
parameters[18].Value = pEntity.Score;
parameters[19].Value = pEntity.sort;
parameters[20].Value = pEntity.OriginalQsCode;
// The transaction is cast to SqlTransaction, so passing any other IDbTransaction type throws
// InvalidCastException before the statement runs.
if (pTran != null)
{
 SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parameters);
}
else
{
 SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),parameters);
}}public TS72_01_ExamDetailInfo GetByID(Guid? pID){{
// A null key returns null without touching the database.
if (pID == null)
{
    return null;
}
// The Guid is formatted in its default hyphenated form and quoted into the SQL text together with
// the current SchoolID. Soft-deleted rows and rows of other schools are never found.
var id = pID.ToString();
StringBuilder strSql=new StringBuilder();
strSql.AppendFormat("select * from [TS72_01_ExamDetail] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id, ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).SchoolID);
// The loop reads at most the first row and breaks. If nothing matches, entity stays null and null
// is returned.
TS72_01_ExamDetailInfo entity=null; using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
{
    while(reader.Read())
    {
        Load(reader,out entity);
        break;
    }
}return entity;}}TS72_01_ExamDetailInfo ICRUDable<TS72_01_ExamDetailInfo>.GetByID(object pID){Guid? ID=(Guid?)pID;return GetByID(ID);}public TS72_01_ExamDetailInfo[] GetAll(bool pIncludeDeleted){
StringBuilder strSql = new StringBuilder();
// pIncludeDeleted decides only whether soft-deleted rows are returned; both branches keep the
// school filter. The "1=1" gives the first branch the same where shape as the second.
if (pIncludeDeleted)
{
 strSql.AppendFormat("select * from [TS72_01_ExamDetail] where 1=1  and SchoolID='{0}'", ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).SchoolID);
}
else
{
 strSql.AppendFormat("select * from [TS72_01_ExamDetail] where IsDelete=0  and SchoolID='{0}'", ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).SchoolID);
}
// An empty result gives an empty array, not null. The reader is disposed by the using block after
// all rows have been loaded.
List<TS72_01_ExamDetailInfo> entities = new List<TS72_01_ExamDetailInfo>();
using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
{
 while(reader.Read())
 {
  TS72_01_ExamDetailInfo entity;
  Load(reader,out entity);
  entities.Add(entity);
 }
}
return entities.ToArray();}public TS72_01_ExamDetailInfo[] GetAll(){return GetAll(false);}public void Update(TS72_01_ExamDetailInfo pEntity,IDbTransaction pTran){
// A full update: every editable column is written from the entity. CreateDateTime, CreatePersonID
// and IsDelete are left out of the set list, so they keep their stored values.
if (pEntity == null)
{
    throw new ArgumentNullException("pEntity");
}
// SchoolID is reset to the current school because the where clause below matches on it. An entity
// of another school therefore updates no row.
pEntity.SchoolID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).SchoolID;
pEntity.LastUpdateDateTime = DateTime.Now;
pEntity.LastUpdatePersonID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).PersonID;
StringBuilder strSql=new StringBuilder();
strSql.Append("update [TS72_01_ExamDetail] set ");
strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ExamID]=@ExamID,[OriginalQuestionID]=@OriginalQuestionID,[Qs_Mode]=@Qs_Mode,[EN_Title]=@EN_Title,[CN_Title]=@CN_Title,[Qs_Img]=@Qs_Img,[Qs_Audio]=@Qs_Audio,[IsShowTitle]=@IsShowTitle,[IsShowImg]=@IsShowImg,[IsShowAudio]=@IsShowAudio,[Answer]=@Answer,[Score]=@Score,[sort]=@sort,[OriginalQsCode]=@OriginalQsCode");
strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
// The set-list parameters come first, then TID and SchoolID at positions 16 and 17 for the where
// clause; the assignments below rely on that order.
SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@ExamID", SqlDbType.VarChar,50),
					new SqlParameter("@OriginalQuestionID", SqlDbType.VarChar,50),
					new SqlParameter("@Qs_Mode", SqlDbType.VarChar,50),
					new SqlParameter("@EN_Title", SqlDbType.Text),
					new SqlParameter("@CN_Title", SqlDbType.Text),
					new SqlParameter("@Qs_Img", SqlDbType.VarChar,250),
					new SqlParameter("@Qs_Audio", SqlDbType.VarChar,250),
					new SqlParameter("@IsShowTitle", SqlDbType.Int,4),
					new SqlParameter("@IsShowImg", SqlDbType.Int,4),
					new SqlParameter("@IsShowAudio", SqlDbType.Int,4),
					new SqlParameter("@Answer", SqlDbType.VarChar,50),
					new SqlParameter("@Score", SqlDbType.Int,4),
					new SqlParameter("@sort", SqlDbType.Int,4),
					new SqlParameter("@OriginalQsCode", SqlDbType.VarChar,50),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
parameters[0].Value = pEntity.LastUpdateDateTime;
parameters[1].Value = pEntity.LastUpdatePersonID;
parameters[2].Value = pEntity.ExamID;
parameters[3].Value = pEntity.OriginalQuestionID;
parameters[4].Value = pEntity.Qs_Mode;
parameters[5].Value = pEntity.EN_Title;
parameters[6].Value = pEntity.CN_Title;
parameters[7].Value = pEntity.Qs_Img;
parameters[8].Value = pEntity.Qs_Audio;
parameters[9].Value = pEntity.IsShowTitle;
parameters[10].Value = pEntity.IsShowImg;
parameters[11].Value = pEntity.IsShowAudio;
parameters[12].Value = pEntity.Answer;
parameters[13].Value = pEntity.Score;
parameters[14].Value = pEntity.sort;
parameters[15].Value = pEntity.OriginalQsCode;
parameters[16].Value = pEntity.TID;
parameters[17].Value = pEntity.SchoolID;
// Runs inside the caller's transaction when one is given, otherwise as a standalone statement.
if (pTran != null)
{
 SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parameters);
}
else
{
 SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),parameters);
}}public void Update(TS72_01_ExamDetailInfo pEntity){Update(pEntity,null);}public void UpdateNotNull(TS72_01_ExamDetailInfo pEntity,IDbTransaction pTran){
// A partial update: only properties that are not null become "column=@column" pairs, so a null
// property leaves its stored value unchanged.
if (pEntity == null)
{
    throw new ArgumentNullException("pEntity");
}
pEntity.SchoolID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).SchoolID;
pEntity.LastUpdateDateTime = DateTime.Now;
pEntity.LastUpdatePersonID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).PersonID;
// isExistField records whether at least one set pair was appended. It decides below whether any
// statement is sent at all.
bool isExistField = false;
List<SqlParameter> parms = new List<SqlParameter>();
StringBuilder strSql=new StringBuilder();
strSql.Append("update [TS72_01_ExamDetail] set ");
// Each block appends its pair followed by a comma and adds a parameter with the same name. The
// trailing comma of the last pair is cut off after all fields are checked.
if (pEntity.LastUpdateDateTime != null)
{
    strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
    parms.Add(new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8){Value = pEntity.LastUpdateDateTime});
    isExistField = true;
}
if (pEntity.LastUpdatePersonID != null)
{
    strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
    parms.Add(new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50){Value = pEntity.LastUpdatePersonID});
    isExistField = true;
}
if (pEntity.ExamID != null)
{
    strSql.Append("[ExamID]=@ExamID,");
    parms.Add(new SqlParameter("@ExamID", SqlDbType.VarChar,50){Value = pEntity.ExamID});
    isExistField = true;
}
if (pEntity.OriginalQuestionID != null)
{
    strSql.Append("[OriginalQuestionID]=@OriginalQuestionID,");
    parms.Add(new SqlParameter("@OriginalQuestionID", SqlDbType.VarChar,50){Value = pEntity.OriginalQuestionID});
    isExistField = true;
}
if (pEntity.Qs_Mode != null)
{
    strSql.Append("[Qs_Mode]=@Qs_Mode,");
    parms.Add(new SqlParameter("@Qs_Mode", SqlDbType.VarChar,50){Value = pEntity.Qs_Mode});
    isExistField = true;
}
if (pEntity.EN_Title != null)
{
    strSql.Append("[EN_Title]=@EN_Title,");
    parms.Add(new SqlParameter("@EN_Title", SqlDbType.Text){Value = pEntity.EN_Title});
    isExistField = true;
}
if (pEntity.CN_Title != null)
{
    strSql.Append("[CN_Title]=@CN_Title,");
    parms.Add(new SqlParameter("@CN_Title", SqlDbType.Text){Value = pEntity.CN_Title});
    isExistField = true;
}
if (pEntity.Qs_Img != null)
{
    strSql.Append("[Qs_Img]=@Qs_Img,");
    parms.Add(new SqlParameter("@Qs_Img", SqlDbType.VarChar,250){Value = pEntity.Qs_Img});
    isExistField = true;
}
if (pEntity.Qs_Audio != null)
{
    strSql.Append("[Qs_Audio]=@Qs_Audio,");
    parms.Add(new SqlParameter("@Qs_Audio", SqlDbType.VarChar,250){Value = pEntity.Qs_Audio});
    isExistField = true;
}
// For the int columns only null means skip. A value of 0, for example IsShowTitle = 0, is still
// written as 0.
if (pEntity.IsShowTitle != null)
{
    strSql.Append("[IsShowTitle]=@IsShowTitle,");
    parms.Add(new SqlParameter("@IsShowTitle", SqlDbType.Int,4){Value = pEntity.IsShowTitle});
    isExistField = true;
}
if (pEntity.IsShowImg != null)
{
    strSql.Append("[IsShowImg]=@IsShowImg,");
    parms.Add(new SqlParameter("@IsShowImg", SqlDbType.Int,4){Value = pEntity.IsShowImg});
    isExistField = true;
}
if (pEntity.IsShowAudio != null)
{
    strSql.Append("[IsShowAudio]=@IsShowAudio,");
    parms.Add(new SqlParameter("@IsShowAudio", SqlDbType.Int,4){Value = pEntity.IsShowAudio});
    isExistField = true;
}
if (pEntity.Answer != null)
{
    strSql.Append("[Answer]=@Answer,");
    parms.Add(new SqlParameter("@Answer", SqlDbType.VarChar,50){Value = pEntity.Answer});
    isExistField = true;
}
if (pEntity.Score != null)
{
    strSql.Append("[Score]=@Score,");
    parms.Add(new SqlParameter("@Score", SqlDbType.Int,4){Value = pEntity.Score});
    isExistField = true;
}
if (pEntity.sort != null)
{
    strSql.Append("[sort]=@sort,");
    parms.Add(new SqlParameter("@sort", SqlDbType.Int,4){Value = pEntity.sort});
    isExistField = true;
}
if (pEntity.OriginalQsCode != null)
{
    strSql.Append("[OriginalQsCode]=@OriginalQsCode,");
    parms.Add(new SqlParameter("@OriginalQsCode", SqlDbType.VarChar,50){Value = pEntity.OriginalQsCode});
    isExistField = true;
}
// With no field to set, the method returns without running any SQL.
if (!isExistField)
{
    return;
}
// Drops the final comma. For example "set [ExamID]=@ExamID," becomes "set [ExamID]=@ExamID" before
// the where clause is added.
strSql.Remove(strSql.Length - 1, 1);
// The school is written into the SQL text as a quoted literal, while TID is bound as a parameter
// and appended last to the list.
strSql.AppendFormat(" where [TID]=@TID and [SchoolID]='{0}';", ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).SchoolID);
var pavalTID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
pavalTID.Value = pEntity.TID;
parms.Add(pavalTID);
if (pTran != null)
{
 SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parms.ToArray());
}
else
{
 SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),parms.ToArray());
}}public void UpdateNotNull(TS72_01_ExamDetailInfo pEntity){UpdateNotNull(pEntity,null);}public void Delete(TS72_01_ExamDetailInfo pEntity){Delete(pEntity,null);}public void Delete(TS72_01_ExamDetailInfo pEntity,IDbTransaction pTran){
// The entity overload insists on both a non-null entity and a non-null TID and throws otherwise,
// while the Guid? overload it forwards to simply ignores a null key.
if (pEntity == null)
{
    throw new ArgumentNullException("pEntity");
}
if (pEntity.TID == null)
{
    throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
}
Guid? ID=pEntity.TID;
Delete(ID,pTran);}public void Delete(Guid? pID,IDbTransaction pTran){
// A null key is ignored silently: no statement is run and no exception is thrown.
if (pID == null)
{
    return;
}
var id = pID.ToString();
StringBuilder strSql = new StringBuilder();
// Soft delete: the row stays in the table with IsDelete=1. The update time comes from the database
// server clock through getdate(), not from the application's DateTime.Now. The SchoolID match
// limits the change to the current school.
strSql.AppendFormat("update [TS72_01_ExamDetail] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
// The current user and school are bound as parameters, and TID is bound from the Guid? key.
SqlParameter[] parameters =
{
 new SqlParameter
{
ParameterName = "@LastUpdatePersonID",
SqlDbType = SqlDbType.NVarChar,
Size = 50,
Value = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).PersonID
},
 new SqlParameter
{
ParameterName = "@SchoolID",
SqlDbType = SqlDbType.VarChar,
Size = 50,
Value = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).SchoolID
},
 new SqlParameter
 {
  ParameterName = "@TID",
  SqlDbType = SqlDbType.UniqueIdentifier,
  Size = 16,
  Value = pID
 }};
if (pTran != null)
{
 SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parameters);
}
else
{
 SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),parameters);
}}void ICRUDable<TS72_01_ExamDetailInfo>.Delete(object pID,IDbTransaction pTran){Guid? ID=(Guid?)pID;Delete(ID,pTran);}public void Delete(TS72_01_ExamDetailInfo[] pEntities,IDbTransaction pTran){
// Collects the keys in array order. A null element throws ArgumentNullException before any SQL
// runs, so a bad array deletes nothing.
Guid?[] IDs = new Guid?[pEntities.Length];
for (int i = 0; i < pEntities.Length; i++)
{
    if (pEntities[i] == null)
    {
        throw new ArgumentNullException("pEntity");
    }
    IDs[i] = pEntities[i].TID;
}
Delete(IDs,pTran);} public void Delete(TS72_01_ExamDetailInfo[] pEntities){Delete(pEntities,null);}public void Delete(Guid?[] pIDs){Delete(pIDs,null);}public void Delete(Guid?[] pIDs,IDbTransaction pTran){
// A null or empty key array returns without running any SQL, which also keeps the IN list below
// from being empty.
if (pIDs == null || pIDs.Length == 0)
{
 return;
}
// Builds a quoted, comma-separated list. For two keys g1 and g2 the builder holds "'g1','g2',",
// and the Substring below strips the last comma.
StringBuilder ids = new StringBuilder();
foreach (Guid? id in pIDs)
{
 ids.AppendFormat("'{0}',", id.ToString());
}
StringBuilder strSql = new StringBuilder();
// One statement soft-deletes every listed key of the current school at once, with a single
// timestamp and person.
strSql.Append("update [TS72_01_ExamDetail] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + ids.ToString().Substring(0, ids.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
SqlParameter[] parameters =
{
 new SqlParameter
{ParameterName = "@LastUpdatePersonID",
SqlDbType = SqlDbType.NVarChar,
Size = 50,
Value = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).PersonID
},
 new SqlParameter
 {ParameterName = "@SchoolID",
SqlDbType = SqlDbType.VarChar,
Size = 50,
Value = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).SchoolID
}};
if (pTran != null)
{
 SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(),parameters);
}
else
{
 SQLHelper.ExecuteNonQuery(CommandType.Text,strSql.ToString(),parameters);
}}void ICRUDable<TS72_01_ExamDetailInfo>.Delete(object[] pIDs,IDbTransaction pTran){ Guid?[] IDs= (pIDs.Cast<Guid?>().ToArray()); Delete(IDs,pTran);}void ICRUDable<TS72_01_ExamDetailInfo>.Delete(object[] pIDs){ Guid?[] IDs= (pIDs.Cast<Guid?>().ToArray()); Delete(IDs);}public TS72_01_ExamDetailInfo[] Query(IWhereCondition[] pWhereConditions,OrderBy[] pOrderBys){StringBuilder sbsql=new StringBuilder();sbsql.AppendFormat("select * from [TS72_01_ExamDetail] where [IsDelete]=0 and [SchoolID]='{0}' ", ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).SchoolID);           
// The condition text from SQLUtil is appended right after the fixed soft-delete and school filter,
// and the order-by text comes last.
sbsql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
sbsql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));           
List<TS72_01_ExamDetailInfo> entities = new List<TS72_01_ExamDetailInfo>();
using (SqlDataReader reader = SQLHelper.ExecuteReader(sbsql.ToString()))
{
 while(reader.Read())
 {
  TS72_01_ExamDetailInfo entity;
  Load(reader,out entity);
  entities.Add(entity);
 }
}
// The page query's text starts without "select" on purpose, because the row_number wrapper
// inserted later supplies "select row_number() over(...) as ___rn," in front of it.
return entities.ToArray();}public PagedQueryResult<TS72_01_ExamDetailInfo> PagedQuery(IWhereCondition[] pWhereConditions,OrderBy[] pOrderBys,int pPageSize,int pCurrentPageIndex){StringBuilder sbsql=new StringBuilder();StringBuilder sbsqlCount=new StringBuilder();StringBuilder sbsqlOrder=new StringBuilder();sbsql.AppendFormat(" * from [TS72_01_ExamDetail]  where [IsDelete]=0 and [SchoolID]='{0}'  ", ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).SchoolID);
// The count query gets the same base filter and the same appended conditions, so RowCount counts
// exactly the rows that paging walks through.
sbsqlCount.AppendFormat("select count(1) from [TS72_01_ExamDetail]  where [IsDelete]=0 and [SchoolID]='{0}'  ", ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).SchoolID); 
// Each condition's expression is joined with " and " to both queries. A null array adds no
// conditions.
if (pWhereConditions != null)
{
 foreach(IWhereCondition condition in pWhereConditions)
 {
  sbsql.AppendFormat(" and {0}",condition.GetExpression());
  sbsqlCount.AppendFormat(" and {0}",condition.GetExpression());	 
 }
}
// row_number() needs an order. The caller's fields are used when given, with asc or desc from each
// Direction, and otherwise the order falls back to [TID] desc.
if (pOrderBys != null && pOrderBys.Length > 0)
{
 foreach (OrderBy orderBy in pOrderBys)
 {
  string strOrder = orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc";
  // Each order field adds a sort key and a comma. The comma after the last field is removed just
  // below.
  sbsqlOrder.AppendFormat("[{0}] {1},", orderBy.FieldName, strOrder);
 }
 sbsqlOrder.Remove(sbsqlOrder.Length - 1, 1);
}
else
{
 sbsqlOrder.AppendFormat("[TID] desc");
}
// After this insert the SQL reads "select * from (select row_number() over(order by ...) as ___rn,
// * from [TS72_01_ExamDetail] where ...) as a". The closing part is added next.
sbsql.Insert(0, "select * from (select row_number() over(order by " + sbsqlOrder.ToString() + ") as ___rn,");
// The page index is zero-based. With pPageSize = 10 and pCurrentPageIndex = 2, the bounds are
// ___rn > 20 and ___rn <= 30, which gives rows 21 to 30 in ___rn order.
sbsql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", (pPageSize * pCurrentPageIndex),(pPageSize * (pCurrentPageIndex + 1)));           
PagedQueryResult<TS72_01_ExamDetailInfo> result=new PagedQueryResult<TS72_01_ExamDetailInfo>();
List<TS72_01_ExamDetailInfo> entities = new List<TS72_01_ExamDetailInfo>();
using (SqlDataReader reader = SQLHelper.ExecuteReader(sbsql.ToString()))
{
 while(reader.Read())
 {
  TS72_01_ExamDetailInfo entity;
  Load(reader, out entity);
  entities.Add(entity);
 }
}
result.Entities = entities.ToArray();
// The total count is run as a second query after the page has been read, so rows changed between
// the two calls can make them disagree.
int rowCount=Convert.ToInt32(SQLHelper.ExecuteScalar(sbsqlCount.ToString()));
result.RowCount = rowCount;
int intDivRemainder;
// PageCount is the count divided by the page size, rounded up. For example, 25 rows with size 10
// gives DivRem 2 with remainder 5, so the page count becomes 3. A page size of 0 makes DivRem
// throw DivideByZeroException.
result.PageCount = Math.DivRem(rowCount,pPageSize,out intDivRemainder); 
// GetWhereConditionByEntity reads pQueryEntity without a null check, so a null sample entity
// throws NullReferenceException. SchoolID and IsDelete are not turned into conditions because
// Query and PagedQuery already filter on them.
if (intDivRemainder > 0) {result.PageCount += 1;}return result;}public TS72_01_ExamDetailInfo[] QueryByEntity(TS72_01_ExamDetailInfo pQueryEntity, OrderBy[] pOrderBys){IWhereCondition[] conditions=GetWhereConditionByEntity(pQueryEntity); return Query(conditions,pOrderBys);}public PagedQueryResult<TS72_01_ExamDetailInfo> PagedQueryByEntity(TS72_01_ExamDetailInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex){IWhereCondition[] conditions=GetWhereConditionByEntity(pQueryEntity); return PagedQuery(conditions,pOrderBys, pPageSize, pCurrentPageIndex);}public static IWhereCondition[] GetWhereConditionByEntity(TS72_01_ExamDetailInfo pQueryEntity){List<EqualsCondition> conditions = new List<EqualsCondition>();
// Each non-null property becomes one equality condition on the column of the same name. A sample
// entity with only ExamID and sort set yields exactly two conditions, which PagedQuery joins with
// " and ".
if (pQueryEntity.TID != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "TID";
    newWhere.Value = pQueryEntity.TID;
    conditions.Add(newWhere);
}
if (pQueryEntity.CreateDateTime != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "CreateDateTime";
    newWhere.Value = pQueryEntity.CreateDateTime;
    conditions.Add(newWhere);
}
if (pQueryEntity.CreatePersonID != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "CreatePersonID";
    newWhere.Value = pQueryEntity.CreatePersonID;
    conditions.Add(newWhere);
}
if (pQueryEntity.LastUpdateDateTime != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "LastUpdateDateTime";
    newWhere.Value = pQueryEntity.LastUpdateDateTime;
    conditions.Add(newWhere);
}
if (pQueryEntity.LastUpdatePersonID != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "LastUpdatePersonID";
    newWhere.Value = pQueryEntity.LastUpdatePersonID;
    conditions.Add(newWhere);
}
if (pQueryEntity.ExamID != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "ExamID";
    newWhere.Value = pQueryEntity.ExamID;
    conditions.Add(newWhere);
}
if (pQueryEntity.OriginalQuestionID != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "OriginalQuestionID";
    newWhere.Value = pQueryEntity.OriginalQuestionID;
    conditions.Add(newWhere);
}
if (pQueryEntity.Qs_Mode != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "Qs_Mode";
    newWhere.Value = pQueryEntity.Qs_Mode;
    conditions.Add(newWhere);
}
if (pQueryEntity.EN_Title != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "EN_Title";
    newWhere.Value = pQueryEntity.EN_Title;
    conditions.Add(newWhere);
}
if (pQueryEntity.CN_Title != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "CN_Title";
    newWhere.Value = pQueryEntity.CN_Title;
    conditions.Add(newWhere);
}
if (pQueryEntity.Qs_Img != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "Qs_Img";
    newWhere.Value = pQueryEntity.Qs_Img;
    conditions.Add(newWhere);
}
if (pQueryEntity.Qs_Audio != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "Qs_Audio";
    newWhere.Value = pQueryEntity.Qs_Audio;
    conditions.Add(newWhere);
}
if (pQueryEntity.IsShowTitle != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "IsShowTitle";
    newWhere.Value = pQueryEntity.IsShowTitle;
    conditions.Add(newWhere);
}
if (pQueryEntity.IsShowImg != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "IsShowImg";
    newWhere.Value = pQueryEntity.IsShowImg;
    conditions.Add(newWhere);
}
if (pQueryEntity.IsShowAudio != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "IsShowAudio";
    newWhere.Value = pQueryEntity.IsShowAudio;
    conditions.Add(newWhere);
}
if (pQueryEntity.Answer != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "Answer";
    newWhere.Value = pQueryEntity.Answer;
    conditions.Add(newWhere);
}
if (pQueryEntity.Score != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "Score";
    newWhere.Value = pQueryEntity.Score;
    conditions.Add(newWhere);
}
if (pQueryEntity.sort != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "sort";
    newWhere.Value = pQueryEntity.sort;
    conditions.Add(newWhere);
}
if (pQueryEntity.OriginalQsCode != null)
{
    EqualsCondition newWhere = new EqualsCondition();
    newWhere.FieldName = "OriginalQsCode";
    newWhere.Value = pQueryEntity.OriginalQsCode;
    conditions.Add(newWhere);
}
// An entity with every listed property null yields an empty array, so the query keeps only the
// school and soft-delete filters. Load then builds a fresh instance and calls Load on a new
// PersistenceHandle before any column is copied.
return conditions.ToArray();}public static void Load(IDataReader pReader,out TS72_01_ExamDetailInfo pInstance){ pInstance = new TS72_01_ExamDetailInfo();
((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
((IEntity)pInstance).PersistenceHandle.Load();
// A DBNull column leaves the property at its default. Otherwise the value is cast straight to
// Guid, String, DateTime? or Int32?, so a column whose stored type differs throws
// InvalidCastException.
if (pReader["TID"]!=DBNull.Value) 
{
    pInstance.TID = (System.Guid)pReader["TID"];
}
if (pReader["SchoolID"]!=DBNull.Value) 
{
    pInstance.SchoolID = (System.String)pReader["SchoolID"];
}
if (pReader["CreateDateTime"]!=DBNull.Value) 
{
    pInstance.CreateDateTime = (System.DateTime?)pReader["CreateDateTime"];
}
if (pReader["CreatePersonID"]!=DBNull.Value) 
{
    pInstance.CreatePersonID = (System.String)pReader["CreatePersonID"];
}
if (pReader["LastUpdateDateTime"]!=DBNull.Value) 
{
    pInstance.LastUpdateDateTime = (System.DateTime?)pReader["LastUpdateDateTime"];
}
if (pReader["LastUpdatePersonID"]!=DBNull.Value) 
{
    pInstance.LastUpdatePersonID = (System.String)pReader["LastUpdatePersonID"];
}
if (pReader["IsDelete"]!=DBNull.Value) 
{
    pInstance.IsDelete = (System.Int32?)pReader["IsDelete"];
}
if (pReader["ExamID"]!=DBNull.Value) 
{
    pInstance.ExamID = (System.String)pReader["ExamID"];
}
if (pReader["OriginalQuestionID"]!=DBNull.Value) 
{
    pInstance.OriginalQuestionID = (System.String)pReader["OriginalQuestionID"];
}
if (pReader["Qs_Mode"]!=DBNull.Value) 
{
    pInstance.Qs_Mode = (System.String)pReader["Qs_Mode"];
}
if (pReader["EN_Title"]!=DBNull.Value) 
{
    pInstance.EN_Title = (System.String)pReader["EN_Title"];
}
if (pReader["CN_Title"]!=DBNull.Value) 
{
    pInstance.CN_Title = (System.String)pReader["CN_Title"];
}
if (pReader["Qs_Img"]!=DBNull.Value) 
{
    pInstance.Qs_Img = (System.String)pReader["Qs_Img"];
}
if (pReader["Qs_Audio"]!=DBNull.Value) 
{
    pInstance.Qs_Audio = (System.String)pReader["Qs_Audio"];
}
if (pReader["IsShowTitle"]!=DBNull.Value) 
{
    pInstance.IsShowTitle = (System.Int32?)pReader["IsShowTitle"];
}
if (pReader["IsShowImg"]!=DBNull.Value) 
{
    pInstance.IsShowImg = (System.Int32?)pReader["IsShowImg"];
}
if (pReader["IsShowAudio"]!=DBNull.Value) 
{
    pInstance.IsShowAudio = (System.Int32?)pReader["IsShowAudio"];
}
if (pReader["Answer"]!=DBNull.Value) 
{
    pInstance.Answer = (System.String)pReader["Answer"];
}
if (pReader["Score"]!=DBNull.Value) 
{
    pInstance.Score = (System.Int32?)pReader["Score"];
}
if (pReader["sort"]!=DBNull.Value) 
{
    pInstance.sort = (System.Int32?)pReader["sort"];
}
if (pReader["OriginalQsCode"]!=DBNull.Value) 
{
    pInstance.OriginalQsCode = (System.String)pReader["OriginalQsCode"];
} }public TS72_01_ExamDetailInfo[] QueryByExamID(string ExamID){if (string.IsNullOrEmpty(ExamID))
{
    // An empty or null ExamID returns null rather than an empty array, so callers must check for
    // null.
    return null;
}
StringBuilder strSql = new StringBuilder();
// Single quotes are doubled before the value is quoted into the SQL. Only ExamID and IsDelete=0
// are filtered here, with no SchoolID condition.
strSql.AppendFormat("select * from [TS72_01_ExamDetail] where ExamID='{0}' and IsDelete=0", ExamID.Replace("'", "''"));
List<TS72_01_ExamDetailInfo> entities = new List<TS72_01_ExamDetailInfo>();
using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
{
    while (reader.Read())
    {
        TS72_01_ExamDetailInfo entity;
        Load(reader, out entity);
        entities.Add(entity);
    }
}
return entities.ToArray();}public List<TS72_01_ExamDetailInfo> QueryByOrgQsID(string OrgQsID){if (string.IsNullOrEmpty(OrgQsID))
{
    // Like QueryByExamID, an empty or null key returns null. The result type here is a List, not
    // an array.
    return null;
}
StringBuilder strSql = new StringBuilder();
// Matches on OriginalQuestionID with the same quote doubling, and again there is no school
// condition.
strSql.AppendFormat("select * from [TS72_01_ExamDetail] where OriginalQuestionID='{0}' and IsDelete=0", OrgQsID.Replace("'", "''"));
List<TS72_01_ExamDetailInfo> entities = new List<TS72_01_ExamDetailInfo>();
using (SqlDataReader reader = SQLHelper.ExecuteReader(strSql.ToString()))
{
    while (reader.Read())
    {
        TS72_01_ExamDetailInfo entity;
        Load(reader, out entity);
        entities.Add(entity);
    }
}
return entities;}public void DeleteByDetailID(string DetailID,IDbTransaction pTran){if (string.IsNullOrEmpty(DetailID))
{
    // An empty or null ID returns without running any SQL.
    return;
}
StringBuilder strSql=new StringBuilder();
// One batch of three soft-delete updates: line-image rows and option rows whose DetailID points at
// the detail, then the detail row itself. The child rows are found through a subquery on TID and
// SchoolID, and only IsDelete and LastUpdateDateTime are changed.
strSql.Append(@" 
                ---删除连线题图片
                update TS72_03_ExamDetail_LineImgs set IsDelete=1,LastUpdateDateTime=GETDATE() where DetailID in (select TID from TS72_01_ExamDetail where TID=@DetailID and SchoolID=@SchoolID)
                ---删除选择题选项
                update TS72_02_ExamDetail_Options set IsDelete=1,LastUpdateDateTime=GETDATE() where DetailID in (select TID from TS72_01_ExamDetail where TID=@DetailID and SchoolID=@SchoolID)
                ---删除试卷题目详情
                update TS72_01_ExamDetail set IsDelete=1,LastUpdateDateTime=GETDATE() where TID=@DetailID and SchoolID=@SchoolID 
            ");
// The parameter type is inferred from the string value. The same value is matched against DetailID
// in the child tables and against TID in the detail table, which must be of the current school.
SqlParameter[] parameters =  { new SqlParameter("@DetailID", DetailID), new SqlParameter("@SchoolID", ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)CurrentUserInfo).SchoolID) };
// With a transaction, all three updates run inside it. Without one, SQLHelper sends them as a
// single command text.
if (pTran != null)
{
    SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
}
else
{
    SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
}}}}
