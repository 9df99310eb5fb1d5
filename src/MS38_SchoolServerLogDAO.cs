/*
 * Reads and writes rows of the MS38_SchoolServerLog table for the school of the current user,
 * mapping each row to and from a MS38_SchoolServerLogInfo. Every read filters on
 * CurrentUserInfo.SchoolID and, except GetAll(true), on IsDelete=0. Updates and deletes also match
 * on TID and that SchoolID. Deletes are soft: they set IsDelete to 1 and leave the row in place.
 * Overloads without a transaction pass null, and each write then runs through SQLHelper either on
 * the given transaction or on its own; every reader hands each row to the static Load, and the
 * entity-based queries turn the non-null properties of a sample entity into equality conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;

using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.DAL.Base;


namespace DALMERO.DAL
{
/// <summary>
/// DAO for one table, scoped to the school in CurrentUserInfo. The object-typed members of
/// ICRUDable are implemented explicitly and forward to the Guid? overloads, so callers that use the
/// concrete type get the typed versions.
/// </summary>
public class MS38_SchoolServerLogDAO:BaseWSDAO,
        DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS38_SchoolServerLogInfo>,
    DALMERO.Infrastructure.Utility.DataAccess.IQueryable<DALMERO.Entity.MS38_SchoolServerLogInfo>
{
    /// <summary>
    /// The user info goes to BaseWSDAO; the methods below read SchoolID and PersonID through
    /// CurrentUserInfo, and these values decide which rows any call can see or change.
    /// </summary>
    public MS38_SchoolServerLogDAO(DALMERO.Utility.WSUserInfo pUserInfo):base(pUserInfo)
    {
    }


         /// <summary>
        /// 创建一个MS38_SchoolServerLogInfo类的实例
        /// </summary>
    public void Create(DALMERO.Entity.MS38_SchoolServerLogInfo pEntity)
    {
        // A null transaction makes the two-argument overload run the insert on its own.
        Create(pEntity,null);
    }



        /// <summary>
        /// 创建一个MS38_SchoolServerLogInfo类的实例
        /// </summary>
    public void Create(DALMERO.Entity.MS38_SchoolServerLogInfo pEntity, System.Data.IDbTransaction pTran)
    {
            // The check runs before any property is assigned, so a null argument leaves nothing
            // half-done.
            if(pEntity==null)
            {
                throw new ArgumentNullException("pEntity");
            }
            
            //当前用户信息
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // The audit fields are written back onto the caller's entity, so after the call it
            // holds the stored SchoolID, creator and timestamps; CreateDateTime and
            // LastUpdateDateTime come from two separate DateTime.Now reads.
            pEntity.CreateDateTime = System.DateTime.Now;
            pEntity.CreatePersonID=CurrentUserInfo.PersonID;
            
            
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;
            // New rows start live; every read except GetAll(true) filters on IsDelete=0, so a row
            // stored with any other value would not be returned.
            pEntity.IsDelete = 0;

        StringBuilder vStr=new StringBuilder();
        
        // TID is taken from the entity as it stands; nothing in this method generates a key, so
        // the caller sets it before calling.
        vStr.Append("insert into [MS38_SchoolServerLog](");
            vStr.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[Title],[Content],[Link],[IsImportant],[Stage])");
            vStr.Append(" values (");
            vStr.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@Title,@Content,@Link,@IsImportant,@Stage);");
        
        // The parameter order matches the column list above, and the value assignments below
        // address them by index 0 to 11, so adding a column means changing all three places
        // together.
        SqlParameter[] vParameters={         new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16)
                  ,new SqlParameter("@SchoolID",SqlDbType.VarChar,50)
                  ,new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8)
                  ,new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50)
                  ,new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8)
                  ,new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50)
                  ,new SqlParameter("@IsDelete",SqlDbType.Int,4)
                  ,new SqlParameter("@Title",SqlDbType.VarChar,150)
                  ,new SqlParameter("@Content",SqlDbType.VarChar,800)
                  ,new SqlParameter("@Link",SqlDbType.VarChar,250)
                  ,new SqlParameter("@IsImportant",SqlDbType.Int,4)
                  ,new SqlParameter("@Stage",SqlDbType.VarChar,50)
};
          
                  vParameters[0].Value = pEntity.TID;
                  vParameters[1].Value = pEntity.SchoolID;
                  vParameters[2].Value = pEntity.CreateDateTime;
                  vParameters[3].Value = pEntity.CreatePersonID;
                  vParameters[4].Value = pEntity.LastUpdateDateTime;
                  vParameters[5].Value = pEntity.LastUpdatePersonID;
                  vParameters[6].Value = pEntity.IsDelete;
                  vParameters[7].Value = pEntity.Title;
                  vParameters[8].Value = pEntity.Content;
                  vParameters[9].Value = pEntity.Link;
                  vParameters[10].Value = pEntity.IsImportant;
                  vParameters[11].Value = pEntity.Stage;

            // Any IDbTransaction passed in is cast to SqlTransaction, so a transaction from
            // another provider fails with InvalidCastException before the statement is sent.
            if(pTran!=null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,vStr.ToString(),vParameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text,vStr.ToString(),vParameters);
            }

    }

        /// <summary>
        /// 根据主键取得MS38_SchoolServerLogInfo类的实例
        /// </summary>
    public DALMERO.Entity.MS38_SchoolServerLogInfo GetByID(System.Guid? pID)
        {
            // A null key returns null at once, without a database round trip.
            if (pID == null)
            {
                return null;
            }

            StringBuilder vStr =new StringBuilder();
            // The row must match the key, be live and belong to the current school; a soft-deleted
            // row or one from another school gives null, the same as an unknown key.
            vStr.AppendFormat("select * from [MS38_SchoolServerLog] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}' ", pID, CurrentUserInfo.SchoolID);

            MS38_SchoolServerLogInfo vInstance=null;
            using(SqlDataReader vReader=this.SQLHelper.ExecuteReader(vStr.ToString()))
            {
                    // Only the first row is loaded, and the loop stops after it; if the reader has
                    // no rows vInstance stays null.
                    while(vReader.Read())
                    {
                    Load(vReader,out vInstance);break;
                    }
            }
            return vInstance;
        }

        /// <summary>
        /// Unboxes the object key: a boxed Guid or null works, null then returns null, and any
        /// other type throws InvalidCastException.
        /// </summary>
        DALMERO.Entity.MS38_SchoolServerLogInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS38_SchoolServerLogInfo>.GetByID(object pID)
        {
            return this.GetByID((System.Guid?)pID);
             
        }


        /// <summary>
        /// 获取MS38_SchoolServerLogInfo类的所有实例
        /// </summary>
    public DALMERO.Entity.MS38_SchoolServerLogInfo[] GetAll(bool pIncludeDeleted)
        {
                StringBuilder vStr=new StringBuilder();
            // With pIncludeDeleted true the "1=1" filter keeps soft-deleted rows, but the school
            // filter still applies in both branches.
            if(pIncludeDeleted)
            {
                vStr.AppendFormat("select * from [MS38_SchoolServerLog] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
            else
            {
                vStr.AppendFormat("select * from [MS38_SchoolServerLog] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            
            
            List<MS38_SchoolServerLogInfo> vList=new List<MS38_SchoolServerLogInfo>();
            using(SqlDataReader vReader=this.SQLHelper.ExecuteReader(vStr.ToString()))
            {
                    while(vReader.Read())
                    {
                    // Each row becomes a new instance through Load; when no rows match the result
                    // is an empty array, not null.
                    MS38_SchoolServerLogInfo vInstance;Load(vReader,out vInstance);vList.Add(vInstance);
                    }
            }
            return vList.ToArray();
        }

    /// <summary>
    /// The parameterless form returns only live rows.
    /// </summary>
    public DALMERO.Entity.MS38_SchoolServerLogInfo[] GetAll()
        {
            return this.GetAll(false);
        }

        /// <summary>
        /// 更新一个MS38_SchoolServerLogInfo类的实例
        /// </summary>
    public void Update(DALMERO.Entity.MS38_SchoolServerLogInfo pEntity, System.Data.IDbTransaction pTran)
    {
            // The null check comes before any audit field is assigned on the entity.
            if(pEntity==null)
            {
                throw new ArgumentNullException("pEntity");
            }
            
            //当前用户信息
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;


            // The entity's SchoolID is overwritten, and the WHERE clause below uses
            // CurrentUserInfo.SchoolID directly, so a row of another school is never matched.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
        StringBuilder vStr=new StringBuilder();
        vStr.Append("update [MS38_SchoolServerLog] set ");
        // TID, SchoolID, the Create columns and IsDelete are not in the SET list, so this method
        // cannot move a row to another school, change its creator or undelete it. Every listed
        // column is written from the entity, unlike UpdateNotNull.
        vStr.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[Title]=@Title,[Content]=@Content,[Link]=@Link,[IsImportant]=@IsImportant,[Stage]=@Stage");
            // If no row matches TID and school, nothing changes, and no row count is checked here.
            vStr.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
        
        // Parameters 0 to 6 feed the SET list and 7 and 8 the key; the index assignments below
        // rely on this order.
        SqlParameter[] vParameters={         new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8)
                  ,new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50)
                  ,new SqlParameter("@Title",SqlDbType.VarChar,150)
                  ,new SqlParameter("@Content",SqlDbType.VarChar,800)
                  ,new SqlParameter("@Link",SqlDbType.VarChar,250)
                  ,new SqlParameter("@IsImportant",SqlDbType.Int,4)
                  ,new SqlParameter("@Stage",SqlDbType.VarChar,50)
                  ,new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16)
                  ,new SqlParameter("@SchoolID",SqlDbType.VarChar,50)
                                     };
          
                  vParameters[0].Value = pEntity.LastUpdateDateTime;
                  vParameters[1].Value = pEntity.LastUpdatePersonID;
                  vParameters[2].Value = pEntity.Title;
                  vParameters[3].Value = pEntity.Content;
                  vParameters[4].Value = pEntity.Link;
                  vParameters[5].Value = pEntity.IsImportant;
                  vParameters[6].Value = pEntity.Stage;
                  vParameters[7].Value = pEntity.TID;
                  // The school parameter comes from the current user, matching the value just
                  // written to the entity.
                  vParameters[8].Value = CurrentUserInfo.SchoolID;
            if(pTran!=null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,vStr.ToString(),vParameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text,vStr.ToString(),vParameters);
            }
    }

    /// <summary>
    /// Passing null runs the update without a transaction.
    /// </summary>
    public void Update(DALMERO.Entity.MS38_SchoolServerLogInfo pEntity)
    {
        Update(pEntity,null);
    }
        /// <summary>
        /// 更新一个MS38_SchoolServerLogInfo类的实例(属性值为null的将不会被更新)
        /// </summary>
    public void UpdateNotNull(DALMERO.Entity.MS38_SchoolServerLogInfo pEntity, System.Data.IDbTransaction pTran)
    {
            // The null check runs before the entity is changed.
            if(pEntity==null)
            {
                throw new ArgumentNullException("pEntity");
            }
            
            //当前用户信息
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            // The audit fields are set before the column checks, so they take part in the SET list
            // like any other non-null property.
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;

            // Records whether any column was added; if none were, the method returns without
            // sending a statement.
            bool vExec =false;


        // Parameters are collected in the same order as the SET fragments, one per column that is
        // written.
        List<SqlParameter> vUpdataParas = new List<SqlParameter>();

        StringBuilder vStr=new StringBuilder();
        // Each branch below appends "[Column]=@Column," with a trailing comma, which is removed
        // once all branches have run. Example: with Title and Stage set and the audit fields
        // filled, the text becomes "set
        // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[Title]=@Title,[Stage]=@Stage"
        // before the WHERE clause.
        vStr.Append("update [MS38_SchoolServerLog] set ");
        if(pEntity.LastUpdateDateTime!=null)
        {
            vStr.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
            SqlParameter vLastUpdateDateTime = new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
            vLastUpdateDateTime.Value = pEntity.LastUpdateDateTime;
            vUpdataParas.Add(vLastUpdateDateTime);
                         
            vExec =true;
        }
                

        if(pEntity.LastUpdatePersonID!=null)
        {
            vStr.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
            SqlParameter vLastUpdatePersonID = new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
            vLastUpdatePersonID.Value = pEntity.LastUpdatePersonID;
            vUpdataParas.Add(vLastUpdatePersonID);
                         
            vExec =true;
        }
                

        // A null property leaves its column as it is in the database; an empty string is not null
        // and is written.
        if(pEntity.Title!=null)
        {
            vStr.Append("[Title]=@Title,");
            SqlParameter vTitle = new SqlParameter("@Title",SqlDbType.VarChar,150);
            vTitle.Value = pEntity.Title;
            vUpdataParas.Add(vTitle);
                         
            vExec =true;
        }
                

        if(pEntity.Content!=null)
        {
            vStr.Append("[Content]=@Content,");
            SqlParameter vContent = new SqlParameter("@Content",SqlDbType.VarChar,800);
            vContent.Value = pEntity.Content;
            vUpdataParas.Add(vContent);
                         
            vExec =true;
        }
                

        if(pEntity.Link!=null)
        {
            vStr.Append("[Link]=@Link,");
            SqlParameter vLink = new SqlParameter("@Link",SqlDbType.VarChar,250);
            vLink.Value = pEntity.Link;
            vUpdataParas.Add(vLink);
                         
            vExec =true;
        }
                

        // Only null skips the column; a value of 0 counts as set and is written.
        if(pEntity.IsImportant!=null)
        {
            vStr.Append("[IsImportant]=@IsImportant,");
            SqlParameter vIsImportant = new SqlParameter("@IsImportant",SqlDbType.Int,4);
            vIsImportant.Value = pEntity.IsImportant;
            vUpdataParas.Add(vIsImportant);
                         
            vExec =true;
        }
                

        if(pEntity.Stage!=null)
        {
            vStr.Append("[Stage]=@Stage,");
            SqlParameter vStage = new SqlParameter("@Stage",SqlDbType.VarChar,50);
            vStage.Value = pEntity.Stage;
            vUpdataParas.Add(vStage);
                         
            vExec =true;
        }
                
            // Returning here means no statement is sent at all, so the audit columns are not
            // touched either.
            if(!vExec)
            {
                return;
            }
            // Removes the trailing comma left by the last SET fragment before the WHERE clause is
            // appended.
            vStr.Remove(vStr.Length-1,1);
            vStr.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The key parameters are added after all SET parameters; both are always present,
            // whatever columns were chosen.
            SqlParameter vP = new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
            vP.Value = pEntity.TID;
            vUpdataParas.Add(vP);
            SqlParameter vSchoolID = new SqlParameter("@SchoolID",SqlDbType.VarChar,50);
            // As in Update, the row is matched on the current user's school, not on the entity's
            // SchoolID.
            vSchoolID.Value = CurrentUserInfo.SchoolID;
            vUpdataParas.Add(vSchoolID);
            if(pTran!=null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,vStr.ToString(),vUpdataParas.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text,vStr.ToString(),vUpdataParas.ToArray());
            }
    }

    /// <summary>
    /// Passing null runs the update without a transaction.
    /// </summary>
    public void UpdateNotNull(DALMERO.Entity.MS38_SchoolServerLogInfo pEntity)
    {
        UpdateNotNull(pEntity,null);
    }

        /// <summary>
        /// 删除一个MS38_SchoolServerLogInfo类的实例(根据主键来删除)
        /// </summary>
    public void Delete(DALMERO.Entity.MS38_SchoolServerLogInfo pEntity)
    {
        // Passing null runs the delete without a transaction.
        Delete(pEntity,null);
    }


        /// <summary>
        /// 删除一个MS38_SchoolServerLogInfo类的实例(根据实例来删除)
        /// </summary>
    public void Delete(DALMERO.Entity.MS38_SchoolServerLogInfo pEntity, System.Data.IDbTransaction pTran)
    {
            if(pEntity==null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // A null key throws here, whereas the Guid? overload called next would quietly do
            // nothing for a null key.
            if(pEntity.TID==null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            this.Delete(pEntity.TID, pTran);
    }

        /// <summary>
        ///  根据主键删除MS38_SchoolServerLogInfo类的一个或者多个实例
        /// </summary>
    public void Delete(System.Guid? pID, System.Data.IDbTransaction pTran)
    {
            // A null key is ignored without any database call.
            if (pID == null)
            {
                return;
            }
            StringBuilder vStr =new StringBuilder();
            // Soft delete: the row stays in the table with IsDelete=1, so GetByID, GetAll(), Query
            // and PagedQuery stop returning it while GetAll(true) still does. The update time
            // comes from the database server's getdate(), not from DateTime.Now as in the other
            // writes.
            vStr.AppendFormat("update [MS38_SchoolServerLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            SqlParameter[] vParameters=new SqlParameter[]
            {
                 new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID}
                 ,new SqlParameter(){ParameterName="@TID",SqlDbType=System.Data.SqlDbType.UniqueIdentifier,Size=16,Value=pID}
                 ,new SqlParameter(){ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}
            };
            if(pTran!=null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,vStr.ToString(),vParameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text,vStr.ToString(),vParameters);
            }
    }

    /// <summary>
    /// Unboxes the object key to Guid? and forwards it; a null key does nothing and a non-Guid
    /// object throws InvalidCastException.
    /// </summary>
    void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS38_SchoolServerLogInfo>.Delete(object pID, IDbTransaction pTran)
    {

        this.Delete((System.Guid?)pID,pTran);
    }



    /// <summary>
    /// pEntities itself must not be null; a null element throws ArgumentNullException before any
    /// SQL runs, and the collected keys are then deleted in one statement.
    /// </summary>
    public void Delete(DALMERO.Entity.MS38_SchoolServerLogInfo[] pEntities,System.Data.IDbTransaction pTran)
    {
        System.Guid?[] vIDs=new Guid?[pEntities.Length];
        for(int i=0;i<pEntities.Length;i++)
        {
            if(pEntities[i]==null)
            {
                throw new ArgumentNullException("pEntity");
            }
            vIDs[i]=pEntities[i].TID;
        }
        // Forwards to the key-array overload, which soft-deletes all collected keys in one
        // statement.
        this.Delete(vIDs,pTran);
    }
        public void Delete(DALMERO.Entity.MS38_SchoolServerLogInfo[] pEntities)
        {
            // Passing null runs the delete without a transaction.
            this.Delete(pEntities,null);
        }


    public void Delete(System.Guid?[] pIDs)
    {
        // Passing null runs the delete without a transaction.
        this.Delete(pIDs,null);
    }

        /// <summary>
        /// 删除MS38_SchoolServerLogInfo类的一个或者多个实例
        /// </summary>
    public void Delete(System.Guid?[] pIDs, System.Data.IDbTransaction pTran)
    {
            // A null or empty array returns early; without this the key list would be empty and
            // the Substring below would be called with length -1 and throw.
            if(pIDs==null || pIDs.Length==0)
            {
                return;
            }
            StringBuilder vIDStrs=new StringBuilder();
            // Builds a quoted, comma-separated key list. Example: two keys g1 and g2 give
            // "'g1','g2',", and the Substring below drops the last comma to give "'g1','g2'".
            foreach (Guid? vID in pIDs)
            {
                vIDStrs.AppendFormat("'{0}',",vID.ToString());
            }
            StringBuilder vStr=new StringBuilder();
            // All listed rows are soft-deleted in one statement, and the school filter means keys
            // that belong to another school are left unchanged.
            vStr.Append("update [MS38_SchoolServerLog] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in ("+vIDStrs.ToString().Substring(0,vIDStrs.ToString().Length-1)+") and [SchoolID]=@SchoolID;");

            SqlParameter[] vParameters=new SqlParameter[]
            {
                 new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=System.Data.SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID}
                 ,new SqlParameter(){ParameterName="@SchoolID",SqlDbType=System.Data.SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}
            };
            if(pTran!=null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,vStr.ToString(),vParameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text,vStr.ToString(),vParameters);
            }

    }

    /// <summary>
    /// Cast&lt;Guid?&gt; converts each boxed key; null elements become null, other types throw
    /// InvalidCastException when ToArray runs, and a null array throws ArgumentNullException.
    /// </summary>
    void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS38_SchoolServerLogInfo>.Delete(object[] pIDs, IDbTransaction pTran)
    {
        Guid?[] vIDs = pIDs.Cast<Guid?>().ToArray();
        this.Delete(vIDs,pTran);
    }

    /// <summary>
    /// Same conversion as above, with no transaction.
    /// </summary>
    void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.MS38_SchoolServerLogInfo>.Delete(object[] pIDs)
    {
        Guid?[] vIDs = pIDs.Cast<Guid?>().ToArray();
        this.Delete(vIDs,null);
    }

    public DALMERO.Entity.MS38_SchoolServerLogInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
    {
        StringBuilder vStr=new StringBuilder();
        // The base filter always limits the result to live rows of the current school, and any
        // caller conditions only narrow it further.
        vStr.AppendFormat("select * from [MS38_SchoolServerLog] where [IsDelete]=0 and [SchoolID]='{0}' " , CurrentUserInfo.SchoolID);
        // Whatever text SQLUtil returns is appended right after the base filter, followed by the
        // ORDER BY text.
        vStr.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
        vStr.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
        List<MS38_SchoolServerLogInfo> vList=new List<MS38_SchoolServerLogInfo>();
        using(SqlDataReader vReader=this.SQLHelper.ExecuteReader(vStr.ToString()))
        {
                while(vReader.Read())
                {
                    MS38_SchoolServerLogInfo vInstance;
                    Load(vReader,out vInstance);
                    vList.Add(vInstance);
                }
        }
        // No matching rows give an empty array.
        return vList.ToArray();
    }

    public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS38_SchoolServerLogInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
    {
        // Two statements are built side by side: vStr for the page of rows and vCountStr for the
        // total count, both with the same filters.
        StringBuilder vStr=new StringBuilder();
        StringBuilder vCountStr =new StringBuilder();
        vStr.AppendFormat("select * from [MS38_SchoolServerLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
        vCountStr.AppendFormat("select count(1) from [MS38_SchoolServerLog]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
        // Each condition is ANDed onto both statements so the count matches the filtered rows; a
        // null array adds no filter.
        if(pWhereConditions!=null)
        {
            foreach (IWhereCondition vItem in pWhereConditions)
            {
                vStr.AppendFormat(" and {0}",vItem.GetExpression());
                vCountStr.AppendFormat(" and {0}", vItem.GetExpression());
            }
        }
        StringBuilder vOrderStr=new StringBuilder();
        // Each sort field is put in brackets, with any "]" in the name doubled, and the direction
        // is "asc" only for Ascending and "desc" otherwise.
        if(pOrderBys!=null && pOrderBys.Length>0)
        {
            foreach (OrderBy vOrderBy in pOrderBys)
            {
                vOrderStr.AppendFormat("[{0}] {1},",QuoteIdentifierPart(vOrderBy.FieldName),vOrderBy.Direction==OrderByDirections.Ascending?"asc":"desc");
            }
            vOrderStr.Remove(vOrderStr.Length-1,1);
        }else{
            // row_number() needs an ORDER BY, so TID descending is used when no sort is given.
            vOrderStr.Append("[TID] desc");
        }
        // Wraps the filtered select: the inner query is aliased t, numbered into ___rn in the
        // chosen order, and the outer alias a is used to pick the page.
        vStr.Insert(0,"select * from (select row_number() over(order by "+vOrderStr.ToString()+") as ___rn,* from (");
        // The page index is zero-based. Example: page size 10 and index 2 give ___rn > 20 and
        // ___rn <= 30, which is rows 21 to 30.
        vStr.AppendFormat(" ) as t ) as a where ___rn >{0} and ___rn <={1}",(pPageSize*pCurrentPageIndex),(pPageSize*(pCurrentPageIndex+1)));

        PagedQueryResult<DALMERO.Entity.MS38_SchoolServerLogInfo> vResult=new PagedQueryResult<MS38_SchoolServerLogInfo>();
        List<MS38_SchoolServerLogInfo> vList=new List<MS38_SchoolServerLogInfo>();
        using(SqlDataReader vReader=this.SQLHelper.ExecuteReader(vStr.ToString()))
        {
                while(vReader.Read())
                {
                    MS38_SchoolServerLogInfo vInstance;
                    Load(vReader,out vInstance);
                    vList.Add(vInstance);
                }
        }
        vResult.Entities = vList.ToArray();
        // The count runs as a separate statement after the reader is closed and gives the total
        // number of filtered rows, not the number on this page.
        int rowsCount=Convert.ToInt32(this.SQLHelper.ExecuteScalar(vCountStr.ToString()));
        vResult.RowCount = rowsCount;
        int mod = 0;

        // Rounds the page count up. Example: 25 rows with page size 10 give 2 remainder 5, so
        // PageCount becomes 3. A page size of 0 makes DivRem throw DivideByZeroException.
        vResult.PageCount = Math.DivRem(rowsCount,pPageSize, out mod);
        if (mod>0) {
            vResult.PageCount++;
        }
        return vResult;
    }

    /// <summary>
    /// Doubles every "]" so the name stays inside its brackets; for example "a]b" becomes "a]]b". A
    /// null name is returned as null.
    /// </summary>
    private static string QuoteIdentifierPart(string pName)
    {
        return pName == null ? pName : pName.Replace("]", "]]");
    }

    public DALMERO.Entity.MS38_SchoolServerLogInfo[] QueryByEntity(MS38_SchoolServerLogInfo pQueryEntity, OrderBy[] pOrderBys)
    {
        // The sample entity's non-null properties become equality conditions, and the school and
        // IsDelete filters are added by Query itself.
        return this.Query(GetWhereConditionByEntity(pQueryEntity), pOrderBys);
    }

    public DALMERO.Infrastructure.Utility.DataAccess.PagedQueryResult<DALMERO.Entity.MS38_SchoolServerLogInfo> PagedQueryByEntity(MS38_SchoolServerLogInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
    {
        // Same conversion as QueryByEntity, with paging handled by PagedQuery.
        IWhereCondition[] vWhereConditions=GetWhereConditionByEntity(pQueryEntity);
        return this.PagedQuery(vWhereConditions,pOrderBys,pPageSize,pCurrentPageIndex);
    }

    public static IWhereCondition[] GetWhereConditionByEntity(MS38_SchoolServerLogInfo pQueryEntity)
    {
        
        // One EqualsCondition is added for each non-null property. SchoolID and IsDelete are not
        // among them, since the query methods add those filters themselves. Example: a sample with
        // only Title and Stage set gives two conditions, and an empty sample gives an empty array,
        // so no extra filter is added. A null sample throws NullReferenceException on the first
        // check.
        List<EqualsCondition> vList = new List<DALMERO.Infrastructure.Utility.DataAccess.Query.EqualsCondition>();
        if(pQueryEntity.TID!=null)
        {
            vList.Add(new EqualsCondition(){FieldName="TID",Value=pQueryEntity.TID});
                    
        }
        if(pQueryEntity.CreateDateTime!=null)
        {
            vList.Add(new EqualsCondition(){FieldName="CreateDateTime",Value=pQueryEntity.CreateDateTime});
                    
        }
        if(pQueryEntity.CreatePersonID!=null)
        {
            vList.Add(new EqualsCondition(){FieldName="CreatePersonID",Value=pQueryEntity.CreatePersonID});
                    
        }
        if(pQueryEntity.LastUpdateDateTime!=null)
        {
            vList.Add(new EqualsCondition(){FieldName="LastUpdateDateTime",Value=pQueryEntity.LastUpdateDateTime});
                    
        }
        if(pQueryEntity.LastUpdatePersonID!=null)
        {
            vList.Add(new EqualsCondition(){FieldName="LastUpdatePersonID",Value=pQueryEntity.LastUpdatePersonID});
                    
        }
        if(pQueryEntity.Title!=null)
        {
            vList.Add(new EqualsCondition(){FieldName="Title",Value=pQueryEntity.Title});
                    
        }
        if(pQueryEntity.Content!=null)
        {
            vList.Add(new EqualsCondition(){FieldName="Content",Value=pQueryEntity.Content});
                    
        }
        if(pQueryEntity.Link!=null)
        {
            vList.Add(new EqualsCondition(){FieldName="Link",Value=pQueryEntity.Link});
                    
        }
        if(pQueryEntity.IsImportant!=null)
        {
            vList.Add(new EqualsCondition(){FieldName="IsImportant",Value=pQueryEntity.IsImportant});
                    
        }
        if(pQueryEntity.Stage!=null)
        {
            vList.Add(new EqualsCondition(){FieldName="Stage",Value=pQueryEntity.Stage});
                    
        }
        return vList.ToArray();

    }

        /// <summary>
        /// 把一个IDataReader转化为一个MS38_SchoolServerLog实例
        /// </summary>
    public static void  Load(System.Data.IDataReader pReader,out MS38_SchoolServerLogInfo pInstance)
        {
            // Builds a new entity and gives it a new PersistenceHandle, calling Load on it before
            // the fields are filled. Each column is read by name, so the result set must contain
            // all twelve columns; a missing name throws IndexOutOfRangeException. A DBNull column
            // leaves the property at its default. Each cast unboxes the stored value, so the
            // column types have to be uniqueidentifier, datetime, int or a string type as listed,
            // or the cast throws InvalidCastException.
            pInstance=new MS38_SchoolServerLogInfo();
            ((IEntity)pInstance).PersistenceHandle=new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
            
                
                if(pReader["TID"]!=DBNull.Value)
                {
                    pInstance.TID=(System.Guid?)pReader["TID"];
                    
                }
                
                if(pReader["SchoolID"]!=DBNull.Value)
                {
                    pInstance.SchoolID=(System.String)pReader["SchoolID"];
                    
                }
                
                if(pReader["CreateDateTime"]!=DBNull.Value)
                {
                    pInstance.CreateDateTime=(System.DateTime?)pReader["CreateDateTime"];
                    
                }
                
                if(pReader["CreatePersonID"]!=DBNull.Value)
                {
                    pInstance.CreatePersonID=(System.String)pReader["CreatePersonID"];
                    
                }
                
                if(pReader["LastUpdateDateTime"]!=DBNull.Value)
                {
                    pInstance.LastUpdateDateTime=(System.DateTime?)pReader["LastUpdateDateTime"];
                    
                }
                
                if(pReader["LastUpdatePersonID"]!=DBNull.Value)
                {
                    pInstance.LastUpdatePersonID=(System.String)pReader["LastUpdatePersonID"];
                    
                }
                
                if(pReader["IsDelete"]!=DBNull.Value)
                {
                    pInstance.IsDelete=(System.Int32?)pReader["IsDelete"];
                    
                }
                
                if(pReader["Title"]!=DBNull.Value)
                {
                    pInstance.Title=(System.String)pReader["Title"];
                    
                }
                
                if(pReader["Content"]!=DBNull.Value)
                {
                    pInstance.Content=(System.String)pReader["Content"];
                    
                }
                
                if(pReader["Link"]!=DBNull.Value)
                {
                    pInstance.Link=(System.String)pReader["Link"];
                    
                }
                
                if(pReader["IsImportant"]!=DBNull.Value)
                {
                    pInstance.IsImportant=(System.Int32?)pReader["IsImportant"];
                    
                }
                
                if(pReader["Stage"]!=DBNull.Value)
                {
                    pInstance.Stage=(System.String)pReader["Stage"];
                    
                }
        }

}
}
