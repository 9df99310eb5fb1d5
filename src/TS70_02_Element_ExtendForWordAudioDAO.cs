/*
 * Maps rows of the TS70_02_Element_ExtendForWordAudio table to
 * TS70_02_Element_ExtendForWordAudioInfo objects and back, limiting every read and write to the
 * SchoolID of the user passed to the constructor. Create, Update and UpdateNotNull stamp audit
 * fields from that user before building parameterized SQL. Deletes are soft: they set IsDelete to
 * 1 and leave the row in the table. GetByID, GetAll, Query and PagedQuery each pass every result
 * row through the static Load method, and the entity-based queries first turn a sample entity into
 * equality conditions with GetWhereConditionByEntity. Each write has an overload taking an
 * IDbTransaction, which must be a SqlTransaction, and runs without a transaction when it is null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Utility;
 
namespace DALMERO.DAL
{
   /// <summary>
   /// TS70_02_Element_ExtendForWordAudio数据访问对象基类
   /// </summary>
   public class TS70_02_Element_ExtendForWordAudioDAO : BaseWSDAO, ICRUDable<TS70_02_Element_ExtendForWordAudioInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS70_02_Element_ExtendForWordAudioInfo>
   {
        /// <summary>
        /// Hands the user info to the base class; CurrentUserInfo, read by every method below,
        /// supplies the SchoolID and PersonID used for scoping and audit stamping.
        /// </summary>
        public TS70_02_Element_ExtendForWordAudioDAO(WSUserInfo pUserInfo)
         : base(pUserInfo)
        {}


         #region ICreateable<TS70_02_Element_ExtendForWordAudioInfo>成员
        
        public void Create( TS70_02_Element_ExtendForWordAudioInfo pEntity)
        {
            // Delegates with a null transaction, so the insert runs on its own.
            Create(pEntity, null);
        }
        
        public void Create( TS70_02_Element_ExtendForWordAudioInfo pEntity, IDbTransaction pTran)
        {
                    if (pEntity == null)
                    {
                        throw new ArgumentNullException("pEntity");
                    }
                            // The caller's SchoolID, creation and update stamps and IsDelete are
                            // overwritten with the current user, the local clock and 0, so any
                            // values passed in for them are ignored. TID is not generated here and
                            // must already be set on the entity.
                            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
                            pEntity.CreateDateTime = DateTime.Now;
                            pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
                            // DateTime.Now is read separately for the create and last-update
                            // stamps, so the two can differ by a few ticks.
                            pEntity.LastUpdateDateTime = DateTime.Now;
                            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
                            pEntity.IsDelete = 0;
                    // All ten columns are inserted by name, so each placeholder in the values list
                    // needs exactly one matching parameter below.
                    StringBuilder builder = new StringBuilder();
                    builder.Append("insert into [TS70_02_Element_ExtendForWordAudio](");
                    builder.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ele_ID],[AudioUrl],[sort])");
                    builder.Append(" values (");
                    builder.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ele_ID,@AudioUrl,@sort);");
            
                    SqlParameter[] paras = {
                       
                            new SqlParameter(){ ParameterName = "@TID", SqlDbType = System.Data.SqlDbType.UniqueIdentifier, Size=16,Value =pEntity.TID}  ,
                            
                            new SqlParameter(){ ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar, Size=50,Value =pEntity.SchoolID}  ,
                            
                            new SqlParameter(){ ParameterName = "@CreateDateTime", SqlDbType = System.Data.SqlDbType.DateTime, Size=8,Value =pEntity.CreateDateTime}  ,
                            
                            new SqlParameter(){ ParameterName = "@CreatePersonID", SqlDbType = System.Data.SqlDbType.VarChar, Size=50,Value =pEntity.CreatePersonID}  ,
                            
                            new SqlParameter(){ ParameterName = "@LastUpdateDateTime", SqlDbType = System.Data.SqlDbType.DateTime, Size=8,Value =pEntity.LastUpdateDateTime}  ,
                            
                            new SqlParameter(){ ParameterName = "@LastUpdatePersonID", SqlDbType = System.Data.SqlDbType.VarChar, Size=50,Value =pEntity.LastUpdatePersonID}  ,
                            
                            new SqlParameter(){ ParameterName = "@IsDelete", SqlDbType = System.Data.SqlDbType.Int, Size=4,Value =pEntity.IsDelete}  ,
                            
                            new SqlParameter(){ ParameterName = "@ele_ID", SqlDbType = System.Data.SqlDbType.VarChar, Size=50,Value =pEntity.ele_ID}  ,
                            
                            new SqlParameter(){ ParameterName = "@AudioUrl", SqlDbType = System.Data.SqlDbType.VarChar, Size=150,Value =pEntity.AudioUrl}  ,
                            
                            new SqlParameter(){ ParameterName = "@sort", SqlDbType = System.Data.SqlDbType.Int, Size=4,Value =pEntity.sort}  
                             }; 
            
                    // A supplied transaction is cast to SqlTransaction, so any other
                    // IDbTransaction throws InvalidCastException before the statement runs. A null
                    // transaction runs the insert directly.
                    if (pTran != null)
                    {
                        this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, builder.ToString(), paras);
                    }
                    else                         
                    {                            
                        this.SQLHelper.ExecuteNonQuery(CommandType.Text, builder.ToString(), paras);
                    }

        }

         #endregion


        #region ICRUDable<TS70_02_Element_ExtendForWordAudioInfo> 成员

        public TS70_02_Element_ExtendForWordAudioInfo GetByID(Guid? pID)
        {
            // A null ID short-circuits to null without touching the database.
            if (pID == null)
            {
                return null;
            }
            string pIDStr = pID.ToString();
            
            StringBuilder builder=new StringBuilder();
            // The lookup also requires IsDelete=0 and the current user's SchoolID. A soft-deleted
            // row or a row from another school therefore yields null, just like a missing one.
            builder.AppendFormat("select * from [TS70_02_Element_ExtendForWordAudio] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",
            pIDStr,this.CurrentUserInfo.SchoolID);           TS70_02_Element_ExtendForWordAudioInfo entity = null;
            // The using block disposes the reader when it ends, including when Load throws on an
            // unexpected column type.
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(builder.ToString()))
            {
               // Only the first row is loaded; the break stops reading even if more rows share the
               // TID.
               while (reader.Read())
               {
                     Load(reader, out entity);
                     break;
               }
             }
             return entity;
        }


        /// <summary>
        /// Unboxes the object key: a boxed Guid or null works, while any other type throws
        /// InvalidCastException.
        /// </summary>
        TS70_02_Element_ExtendForWordAudioInfo ICRUDable<TS70_02_Element_ExtendForWordAudioInfo>.GetByID(object pID)
        {
            return this.GetByID((Guid?)pID);
        }

        public TS70_02_Element_ExtendForWordAudioInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder builder = new StringBuilder();
            // Both branches stay limited to the current school. Passing true only drops the
            // IsDelete=0 filter, so soft-deleted rows come back too.
            if (pIncludeDeleted)
            {
                builder.AppendFormat("select * from [TS70_02_Element_ExtendForWordAudio] where 1=1  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
            }
            else
            {
               builder.AppendFormat("select * from [TS70_02_Element_ExtendForWordAudio] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            List<TS70_02_Element_ExtendForWordAudioInfo> entities = new List<TS70_02_Element_ExtendForWordAudioInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(builder.ToString()))
            {
                while (reader.Read())
                {
                   TS70_02_Element_ExtendForWordAudioInfo temp;
                   Load(reader, out temp);
                   entities.Add(temp);
                }
            }
            // A school with no rows gets an empty array, not null.
            return entities.ToArray();
        }

        public TS70_02_Element_ExtendForWordAudioInfo[] GetAll()
        {
            // The parameterless form excludes soft-deleted rows.
            return this.GetAll(false);
        }


        public void Update( TS70_02_Element_ExtendForWordAudioInfo pEntity, IDbTransaction pTran)
        {
                    if (pEntity == null)
                    {
                        throw new ArgumentNullException("pEntity");
                    }
               
                            // SchoolID is forced to the current user's school and then used in the
                            // WHERE clause, so only a row of that school can change. When no row
                            // matches, the statement affects nothing and no error is raised here.
                            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
                            pEntity.LastUpdateDateTime = DateTime.Now;
                            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
                          
                    StringBuilder builder=new StringBuilder();
                                 builder.Append("update [TS70_02_Element_ExtendForWordAudio] set ");
                      // Only the last-update stamps, ele_ID, AudioUrl and sort are written; TID,
                      // SchoolID, the creation stamps and IsDelete keep their stored values, so
                      // this cannot undelete a row. Each of these five columns is written from its
                      // property whatever the property holds.
                      builder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ele_ID]=@ele_ID,[AudioUrl]=@AudioUrl,[sort]=@sort");
                    builder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            		                    // @TID and @SchoolID feed only the WHERE clause; the rest
            		                    // match the SET list.
            		                    SqlParameter[] paras = {
                     	
                            new SqlParameter(){ ParameterName = "@LastUpdateDateTime", SqlDbType = System.Data.SqlDbType.DateTime, Size=8,Value =pEntity.LastUpdateDateTime}  ,
                        	
                            new SqlParameter(){ ParameterName = "@LastUpdatePersonID", SqlDbType = System.Data.SqlDbType.VarChar, Size=50,Value =pEntity.LastUpdatePersonID}  ,
                        	
                            new SqlParameter(){ ParameterName = "@ele_ID", SqlDbType = System.Data.SqlDbType.VarChar, Size=50,Value =pEntity.ele_ID}  ,
                        	
                            new SqlParameter(){ ParameterName = "@AudioUrl", SqlDbType = System.Data.SqlDbType.VarChar, Size=150,Value =pEntity.AudioUrl}  ,
                        	
                            new SqlParameter(){ ParameterName = "@sort", SqlDbType = System.Data.SqlDbType.Int, Size=4,Value =pEntity.sort}  ,
                        	
                            new SqlParameter(){ ParameterName = "@TID", SqlDbType = System.Data.SqlDbType.UniqueIdentifier, Size=16,Value =pEntity.TID}  ,
                            new SqlParameter(){ ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar, Size=50,Value =pEntity.SchoolID}  
                             }; 
                
                    if (pTran != null)
                    {
                        this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, builder.ToString(), paras);
                    }
                    else                         
                    {                            
                        this.SQLHelper.ExecuteNonQuery(CommandType.Text, builder.ToString(), paras);
                    }
        }

        public void Update( TS70_02_Element_ExtendForWordAudioInfo pEntity)
        {
            // Transaction-free overload of the full update.
            this.Update(pEntity, null);
        }
        
        public void UpdateNotNull(TS70_02_Element_ExtendForWordAudioInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            // The SET list is built only from properties that are not null, so unlike Update, a
            // null ele_ID, AudioUrl or sort leaves the stored value alone. Each chosen column
            // appends its assignment with a trailing comma and adds its parameter in step.
            Boolean isAnyFieldUpdated = false;
            List<SqlParameter> paras = new List<SqlParameter>();
            StringBuilder builder = new StringBuilder();
            builder.Append("update [TS70_02_Element_ExtendForWordAudio] set ");
            // LastUpdateDateTime was assigned just above, so this branch runs on each call and the
            // SET list has at least one assignment before its trailing comma is trimmed.
            if (pEntity.LastUpdateDateTime != null)
            {
                builder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter para = new SqlParameter() { ParameterName = "@LastUpdateDateTime", SqlDbType = System.Data.SqlDbType.DateTime, Size = 8, Value = pEntity.LastUpdateDateTime };
                paras.Add(para);
                isAnyFieldUpdated = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                builder.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter para = new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = System.Data.SqlDbType.VarChar, Size = 50, Value = pEntity.LastUpdatePersonID };
                paras.Add(para);
                isAnyFieldUpdated = true;
            }
            if (pEntity.ele_ID != null)
            {
                builder.Append("[ele_ID]=@ele_ID,");
                SqlParameter para = new SqlParameter() { ParameterName = "@ele_ID", SqlDbType = System.Data.SqlDbType.VarChar, Size = 50, Value = pEntity.ele_ID };
                paras.Add(para);
                isAnyFieldUpdated = true;
            }
            if (pEntity.AudioUrl != null)
            {
                builder.Append("[AudioUrl]=@AudioUrl,");
                SqlParameter para = new SqlParameter() { ParameterName = "@AudioUrl", SqlDbType = System.Data.SqlDbType.VarChar, Size = 150, Value = pEntity.AudioUrl };
                paras.Add(para);
                isAnyFieldUpdated = true;
            }
            if (pEntity.sort != null)
            {
                builder.Append("[sort]=@sort,");
                SqlParameter para = new SqlParameter() { ParameterName = "@sort", SqlDbType = System.Data.SqlDbType.Int, Size = 4, Value = pEntity.sort };
                paras.Add(para);
                isAnyFieldUpdated = true;
            }

            if (!isAnyFieldUpdated)
            {
                return;
            }

            builder.Remove(builder.Length - 1, 1);//去除最后一个逗号
            // For example, with PersonID set but ele_ID, AudioUrl and sort null, the trimmed text
            // is set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,
            // and the WHERE clause follows it.
            builder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter TIDPara = new SqlParameter() { ParameterName = "@TID", SqlDbType = System.Data.SqlDbType.UniqueIdentifier, Size = 16, Value = pEntity.TID};
            paras.Add(TIDPara);
            // The school parameter is read from the current user, which equals pEntity.SchoolID
            // after the stamping above.
            SqlParameter SchoolIDPara = new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar, Size = 50, Value = this.CurrentUserInfo.SchoolID };
            paras.Add(SchoolIDPara);

            // The transaction is handled as in Create: it is cast to SqlTransaction when present,
            // and the statement runs directly when it is null.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, builder.ToString(), paras.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, builder.ToString(), paras.ToArray());
            }
        }

        public void UpdateNotNull(TS70_02_Element_ExtendForWordAudioInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
        }

        public void Delete(TS70_02_Element_ExtendForWordAudioInfo pEntity)
        {
            this.Delete(pEntity, null);
        }

        public void Delete(TS70_02_Element_ExtendForWordAudioInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // An entity without a TID is an error here, whereas the Guid? overload silently
            // ignores a null ID.
            if(pEntity.TID==null)
            {
               throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            this.Delete(pEntity.TID, pTran);
        }

        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null ID returns without running anything.
            if (pID==null)
            {
                return;
            }
              StringBuilder builder = new StringBuilder();
              // Soft delete: the row stays with IsDelete=1, which hides it from GetByID, Query,
              // PagedQuery and the default GetAll. The timestamp comes from the database's
              // getdate(), not from DateTime.Now as in Create and Update, so it follows the server
              // clock.
              string sqlFormat = "update [TS70_02_Element_ExtendForWordAudio] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;";
              builder.AppendFormat(sqlFormat);
                    SqlParameter[] paras = {
                        	new SqlParameter(){ ParameterName = "@LastUpdatePersonID", SqlDbType = System.Data.SqlDbType.NVarChar, Size=50,Value =this.CurrentUserInfo.PersonID}  ,
                        	new SqlParameter(){ ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar, Size=50,Value =this.CurrentUserInfo.SchoolID}  ,
                            new SqlParameter(){ ParameterName = "@TID", SqlDbType = System.Data.SqlDbType.UniqueIdentifier, Size=16,Value =pID}  };
                    if (pTran != null)
                    {
                        this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, builder.ToString(), paras);
                    }
                    else                         
                    {                            
                        this.SQLHelper.ExecuteNonQuery(CommandType.Text, builder.ToString(), paras);
                    }
        }
        
        void ICRUDable<TS70_02_Element_ExtendForWordAudioInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // Unboxes the key as in the object GetByID, then delegates to the Guid? delete.
            this.Delete((Guid?)pID, pTran);
        }

        public void Delete(TS70_02_Element_ExtendForWordAudioInfo[] pEntities, IDbTransaction pTran)
        {
            // IDs are collected before any statement runs, so a null element aborts the whole
            // batch with nothing deleted. Entities whose TID is null are passed on unchanged.
            Guid?[] pIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
               if (pEntities[i] == null)
               {
                    throw new ArgumentNullException("pEntity");
               }
               pIDs[i] = pEntities[i].TID;
          
            }
            this.Delete(pIDs, pTran);
        }

        public void Delete(TS70_02_Element_ExtendForWordAudioInfo[] pEntities)
        {
            // Transaction-free overload of the entity-array delete.
            this.Delete(pEntities, null);
        }
        
        public void Delete(Guid?[] pIDs)
        {
            // Transaction-free overload of the ID-array delete.
            this.Delete(pIDs, null);
        }

        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array is a no-op, which also keeps the IN list below from ever being
            // empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
             
            StringBuilder builder = new StringBuilder();
            foreach (Guid? id in pIDs)
            {
                // Each ID is quoted and followed by a comma. For IDs A and B the builder holds
                // 'A','B', and the Substring below drops the final comma so the clause reads in
                // ('A','B').
                builder.AppendFormat("'{0}',",id.ToString());
            }
            StringBuilder builder2 = new StringBuilder();
            // All listed rows are soft-deleted in one statement, still limited to the current
            // school. IDs of rows from other schools match nothing and are left untouched.
            string sqlFormat = "update [TS70_02_Element_ExtendForWordAudio] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + builder.ToString().Substring(0,builder.ToString().Length-1)+ ") and [SchoolID]=@SchoolID;";
            builder2.Append(sqlFormat);
			                    SqlParameter[] paras = {
                            	new SqlParameter(){ ParameterName = "@LastUpdatePersonID", SqlDbType = System.Data.SqlDbType.NVarChar, Size=50,Value =this.CurrentUserInfo.PersonID}  ,
                            	new SqlParameter(){ ParameterName = "@SchoolID", SqlDbType = System.Data.SqlDbType.VarChar, Size=50,Value =this.CurrentUserInfo.SchoolID}  };
                    if (pTran != null)
                    {
                        this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, builder2.ToString(), paras);
                    }
                    else                         
                    {                            
                        this.SQLHelper.ExecuteNonQuery(CommandType.Text, builder2.ToString(), paras);
                    }

        }


        void ICRUDable<TS70_02_Element_ExtendForWordAudioInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element when ToArray enumerates it. An element that is
            // neither a Guid nor null throws InvalidCastException, and a null array throws
            // ArgumentNullException.
            Guid?[] strID = pIDs.Cast<Guid?>().ToArray();
            this.Delete(strID, pTran);
        }

        void ICRUDable<TS70_02_Element_ExtendForWordAudioInfo>.Delete(object[] pIDs)
        {
            // Same conversion as above, then deletes without a transaction.
            Guid?[] strID = pIDs.Cast<Guid?>().ToArray();
            this.Delete(strID, null);
        }

        #endregion

        #region IQueryable<TS70_02_Element_ExtendForWordAudioInfo> 成员

        public TS70_02_Element_ExtendForWordAudioInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder builder = new StringBuilder();
            // The base filter always hides soft-deleted rows and the rows of other schools. The
            // text SQLUtil generates from the conditions and the ordering is appended verbatim
            // after it.
            string sqlFormat = "select * from [TS70_02_Element_ExtendForWordAudio] where [IsDelete]=0 and [SchoolID]='{0}' ";
            builder.AppendFormat(sqlFormat,this.CurrentUserInfo.SchoolID);
            builder.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            builder.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
            List<TS70_02_Element_ExtendForWordAudioInfo> entities = new List<TS70_02_Element_ExtendForWordAudioInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(builder.ToString()))
            {
                while (reader.Read())
                {
                   TS70_02_Element_ExtendForWordAudioInfo tempEntity;
                   Load(reader, out tempEntity);
                   entities.Add(tempEntity);
                }
            }
            return entities.ToArray();
        }


        public PagedQueryResult<TS70_02_Element_ExtendForWordAudioInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
             StringBuilder builder = new StringBuilder();
            StringBuilder builder2 = new StringBuilder();
            StringBuilder builder3 = new StringBuilder();
			              
            // The row query starts without its select keyword because the row_number wrapper is
            // inserted in front of it later. The count query repeats the same base filter, so both
            // queries work on the same rows.
            string sqlFormat = " * from [TS70_02_Element_ExtendForWordAudio]  where [IsDelete]=0 and [SchoolID]='{0}'  ";
            string sqlFormat2 = "select count(1) from [TS70_02_Element_ExtendForWordAudio]  where [IsDelete]=0 and [SchoolID]='{0}'  ";
            builder.AppendFormat(sqlFormat,this.CurrentUserInfo.SchoolID);
            builder2.AppendFormat(sqlFormat2,this.CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                // Each condition's expression is appended with a leading and to both queries,
                // keeping the page rows and the total count in step.
                foreach (IWhereCondition item in pWhereConditions)
                {
                        builder.Append(" and " + item.GetExpression());
                        builder2.Append(" and " + item.GetExpression());                    
                }
            }

            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy item in pOrderBys)
                {
                    // Field names are wrapped in brackets with any ] doubled, and a null name
                    // becomes empty brackets. Each entry ends with a comma that the Remove below
                    // strips, so Asc on sort plus Desc on TID gives [sort] asc,[TID] desc.
                    builder3.AppendFormat("[{0}] {1},",(item.FieldName ?? string.Empty).Replace("]", "]]"),item.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                builder3.Remove(builder3.Length - 1, 1);            
            }
            else
            {
                  // Without any ordering the rows are numbered by TID descending, so the pages
                  // still follow a fixed order.
                  builder3.AppendFormat("[TID] desc");
            }
                  // After the insert, the inner query reads select row_number() over(order by ...)
                  // as ___rn, * from ... where .... It is wrapped as a derived table so the outer
                  // query can filter on ___rn.
                  builder.Insert(0, "select * from (select row_number() over(order by " + builder3.ToString() + ") as ___rn,");
                  // Page indexes are zero-based. With pPageSize 20 and pCurrentPageIndex 2 the
                  // bounds are ___rn > 40 and ___rn <= 60, which is rows 41 to 60 in the chosen
                  // order.
                  builder.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn",pPageSize * (pCurrentPageIndex),pPageSize * (pCurrentPageIndex + 1));
                  
                  PagedQueryResult<TS70_02_Element_ExtendForWordAudioInfo> temp = new PagedQueryResult<TS70_02_Element_ExtendForWordAudioInfo>();
                  List<TS70_02_Element_ExtendForWordAudioInfo> entities = new List<TS70_02_Element_ExtendForWordAudioInfo>();
                  // Rows arrive ordered by ___rn, so the array keeps the page order.
                  using (SqlDataReader reader = this.SQLHelper.ExecuteReader(builder.ToString()))
                    {
                        while (reader.Read())
                        {
                            TS70_02_Element_ExtendForWordAudioInfo tempEntity;
                            Load(reader,out tempEntity);
                            entities.Add(tempEntity);
                        }
                    }
                    temp.Entities = entities.ToArray();

                    // The total is read by a second query after the page has been read, not by the
                    // same statement.
                    int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(builder2.ToString()));
                    temp.RowCount = rowCount;
                    int remainder = 0;
                    // The page count rounds up: 45 rows at pPageSize 20 give 2 with remainder 5,
                    // so 3 pages, while 40 rows give exactly 2. A pPageSize of 0 makes DivRem
                    // throw DivideByZeroException.
                    temp.PageCount = Math.DivRem(rowCount, pPageSize, out remainder);
                    if (remainder > 0)
                    {
                        temp.PageCount++;
                    }

                    return temp;  
        }

        #endregion


        #region IQueryableByEntity<TS70_02_Element_ExtendForWordAudioInfo>成员

        public TS70_02_Element_ExtendForWordAudioInfo[] QueryByEntity(TS70_02_Element_ExtendForWordAudioInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            
                    // Non-null properties of the sample entity become equality conditions. An
                    // entity whose properties are all null yields no conditions and so returns
                    // every live row of the current school.
                    IWhereCondition[] pWhere = GetWhereConditionByEntity(pQueryEntity);
                    return Query(pWhere, pOrderBys);

        }

        public PagedQueryResult<TS70_02_Element_ExtendForWordAudioInfo> PagedQueryByEntity(TS70_02_Element_ExtendForWordAudioInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // Same conversion as QueryByEntity, followed by the zero-based paging of PagedQuery.
            IWhereCondition[] pWhere = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(pWhere, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        #endregion        


        #region IQueryable<TS70_02_Element_ExtendForWordAudioInfo>成员

        public static IWhereCondition[] GetWhereConditionByEntity(TS70_02_Element_ExtendForWordAudioInfo pQueryEntity)
        {
            // Eight properties are checked, each added only when not null. SchoolID and IsDelete
            // are never turned into conditions, since the query methods already filter on both. A
            // null pQueryEntity throws NullReferenceException at the first check.
            List<EqualsCondition> whereList = new List<EqualsCondition>();                if (pQueryEntity.TID != null)
                {
                    whereList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });                }                if (pQueryEntity.CreateDateTime != null)
                {
                    whereList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });                }                if (pQueryEntity.CreatePersonID != null)
                {
                    whereList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });                }                if (pQueryEntity.LastUpdateDateTime != null)
                {
                    whereList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });                }                if (pQueryEntity.LastUpdatePersonID != null)
                {
                    whereList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });                }                if (pQueryEntity.ele_ID != null)
                {
                    whereList.Add(new EqualsCondition() { FieldName = "ele_ID", Value = pQueryEntity.ele_ID });                }                if (pQueryEntity.AudioUrl != null)
                {
                    whereList.Add(new EqualsCondition() { FieldName = "AudioUrl", Value = pQueryEntity.AudioUrl });                }                if (pQueryEntity.sort != null)
                {
                    whereList.Add(new EqualsCondition() { FieldName = "sort", Value = pQueryEntity.sort });                }                return whereList.ToArray();
        }

        #endregion

        #region Util Function

        public static void Load(IDataReader pReader, out TS70_02_Element_ExtendForWordAudioInfo pInstance)
        {
            // A fresh instance is created for each row, and Load is called on its new
            // PersistenceHandle before any column is copied.
            pInstance = new TS70_02_Element_ExtendForWordAudioInfo();
            pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();
        		              	             // Columns are looked up by name, so the select must
        		              	             // return all ten or the reader throws. A DBNull
        		              	             // leaves the property at its default. Each cast needs
        		              	             // the stored type to match, for example a
        		              	             // uniqueidentifier unboxes to Guid? and an int column
        		              	             // to Int32?.
        		              	             if (pReader["TID"] != DBNull.Value)
                 {
                    pInstance.TID = (Guid?)pReader["TID"];
                 }        	                 	             if (pReader["SchoolID"] != DBNull.Value)
                 {
                    pInstance.SchoolID = (string)pReader["SchoolID"];
                 }        	                 	             if (pReader["CreateDateTime"] != DBNull.Value)
                 {
                    pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
                 }        	                 	             if (pReader["CreatePersonID"] != DBNull.Value)
                 {
                    pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
                 }        	                 	             if (pReader["LastUpdateDateTime"] != DBNull.Value)
                 {
                    pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
                 }        	                 	             if (pReader["LastUpdatePersonID"] != DBNull.Value)
                 {
                    pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
                 }        	                 	             if (pReader["IsDelete"] != DBNull.Value)
                 {
                    pInstance.IsDelete = (Int32?)pReader["IsDelete"];
                 }        	                 	             if (pReader["ele_ID"] != DBNull.Value)
                 {
                    pInstance.ele_ID = (string)pReader["ele_ID"];
                 }        	                 	             if (pReader["AudioUrl"] != DBNull.Value)
                 {
                    pInstance.AudioUrl = (string)pReader["AudioUrl"];
                 }        	                 	             if (pReader["sort"] != DBNull.Value)
                 {
                    pInstance.sort = (Int32?)pReader["sort"];
                 }                                           }
        #endregion

    }
}
