/*
 * Reads and writes rows of the MS11_SchoolScore table for the current user's school, and maps each
 * row to an MS11_SchoolScoreInfo entity. Every statement is limited to CurrentUserInfo.SchoolID
 * from the base class. Deletes are soft: they set IsDelete to 1 and leave the row in place, and
 * GetByID, Query, PagedQuery and GetAll(false) read only rows with IsDelete=0. Each write has a
 * short overload that passes a null transaction to the overload taking IDbTransaction, which runs
 * the command through SQLHelper either on its own or on that transaction. The entity-based queries
 * turn non-null properties into equality conditions through GetWhereConditionByEntity, and each
 * row read is copied into an entity by the static Load method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
    /// <summary>
    /// 类  名：MS11_SchoolScoreDAO
    /// 描  述：MS11_SchoolScore实体的数据库访问类，继承自BaseWSDAO并实现了ICRUDable,IQueryable接口。
    /// 创建时间：2016/6/24 10:16:42
    /// 版  本：1.0.0.0
    /// </summary>
    public class MS11_SchoolScoreDAO : BaseWSDAO, ICRUDable<MS11_SchoolScoreInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS11_SchoolScoreInfo>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pUserInfo">WSUserInfo用户基本信息类实例</param>
        public MS11_SchoolScoreDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
             
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="pEntity">MS11_SchoolScore实体类</param>
        public void Create(MS11_SchoolScoreInfo pEntity)
        {
            // Passing null as the transaction makes the two-argument overload run the insert
            // outside any transaction.
            Create(pEntity,null);
        }

        /// <summary>
        /// 事务插入
        /// </summary>
        /// <param name="pEntity">MS11_SchoolScore实体类</param>
        /// <param name="pTran">SQL事务</param>
        public void Create(MS11_SchoolScoreInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // These assignments overwrite whatever the caller put into SchoolID, the creation and
            // update stamps and IsDelete, and they change the caller's own entity object, which
            // keeps these values after the call. The two DateTime.Now reads are separate calls, so
            // CreateDateTime and LastUpdateDateTime can differ by a few ticks.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			pEntity.IsDelete = 0;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into [MS11_SchoolScore](");            
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ClassID],[ScoreName],[Score],[type],[IsSystem],[sort])");         
            strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ClassID,@ScoreName,@Score,@type,@IsSystem,@sort);");

            // Values are bound by array position in the lines below, so adding or reordering a
            // parameter here means shifting every index that follows it.
            SqlParameter[] parameters = { 
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
                    new SqlParameter("@SchoolID", SqlDbType.VarChar,50) ,
                    new SqlParameter("@CreateDateTime", SqlDbType.DateTime) ,
                    new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50) ,
                    new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime) ,
                    new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50) ,
                    new SqlParameter("@IsDelete", SqlDbType.Int) ,
                    new SqlParameter("@ClassID", SqlDbType.VarChar,50) ,
                    new SqlParameter("@ScoreName", SqlDbType.VarChar,150) ,
                    new SqlParameter("@Score", SqlDbType.Int) ,
                    new SqlParameter("@type", SqlDbType.VarChar,50) ,
                    new SqlParameter("@IsSystem", SqlDbType.Int) ,
                    new SqlParameter("@sort", SqlDbType.Int)};
			// TID is copied from the entity as is; this method generates no key, so the inserted
			// TID is whatever the caller set.
			parameters[0].Value = pEntity.TID;
            parameters[1].Value = pEntity.SchoolID;
            parameters[2].Value = pEntity.CreateDateTime;
            parameters[3].Value = pEntity.CreatePersonID;
            parameters[4].Value = pEntity.LastUpdateDateTime;
            parameters[5].Value = pEntity.LastUpdatePersonID;
            parameters[6].Value = pEntity.IsDelete;
            parameters[7].Value = pEntity.ClassID;
            parameters[8].Value = pEntity.ScoreName;
            parameters[9].Value = pEntity.Score;
            parameters[10].Value = pEntity.type;
            parameters[11].Value = pEntity.IsSystem;
            parameters[12].Value = pEntity.sort;
                        

            // A null transaction sends the command through SQLHelper without one. Otherwise the
            // IDbTransaction is cast to SqlTransaction, so a transaction from any other provider
            // throws InvalidCastException at the cast.
            if (pTran == null)
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }		
        }

        /// <summary>
        /// 查询一条记录，即按主键查询
        /// </summary>
        /// <param name="pID">主键</param>
        /// <returns>返回MS11_SchoolScore实体类</returns>
        public MS11_SchoolScoreInfo GetByID(Guid? pID) 
        {
            // A null key returns null without querying the database, which is the same result as a
            // key that matches no live row of the current school.
            if (pID == null)
            {return null;}

            string strTID = pID.ToString();
            
            StringBuilder strSql = new StringBuilder();
            // A row matches only if it has this TID, is not soft-deleted and belongs to the
            // current user's school.
            strSql.AppendFormat("select * from [MS11_SchoolScore] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",strTID,CurrentUserInfo.SchoolID);
            
            MS11_SchoolScoreInfo entity = null;
            using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                // The break after the first row means at most one entity is loaded; when nothing
                // matches, entity stays null.
                while (dr.Read())
                {
                    MS11_SchoolScoreDAO.Load(dr, out entity);
                    break;
                }
            }
            return entity;
        }

        /// <summary>
        /// 查询一条记录，即按主键查询
        /// </summary>
        /// <param name="pID">主键</param>
        /// <returns>返回MS11_SchoolScore实体类</returns>
        MS11_SchoolScoreInfo ICRUDable<MS11_SchoolScoreInfo>.GetByID(object pID)
        {
            // The object key is unboxed to Guid?, so a null argument gives a null result, while a
            // boxed value of any other type throws InvalidCastException.
            Guid? pPKID = (Guid?)pID;
            return GetByID(pPKID);
        }

        /// <summary>
        /// 查询返回所有记录
        /// </summary> 
        /// <param name="pIncludeDeleted">是否包含已逻辑删除的数据</param>
        /// <returns>返回MS11_SchoolScoreInfo集合</returns>
        public MS11_SchoolScoreInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder strSql = new StringBuilder();
            // When pIncludeDeleted is true, the "1=1" filter keeps soft-deleted rows. In both
            // branches the rows are limited to the current school, and no ORDER BY is applied.
            if (pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [MS11_SchoolScore] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [MS11_SchoolScore] where IsDelete=0  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }

            
            // When no row matches, the method returns an empty array, not null.
            List<MS11_SchoolScoreInfo> entities = new List<MS11_SchoolScoreInfo>();
            using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {                   
                    MS11_SchoolScoreInfo entity = null;
                    MS11_SchoolScoreDAO.Load(dr, out entity);
                    entities.Add(entity);
                }
             }
            return entities.ToArray();
        }

        /// <summary>
        /// 查询返回所有记录
        /// </summary> 
        /// <returns>返回MS11_SchoolScoreInfo集合</returns>
        public MS11_SchoolScoreInfo[] GetAll()
        {
            // The parameterless form leaves out soft-deleted rows.
            return GetAll(false);
        }

        /// <summary>
        /// 事务更新
        /// </summary>
        /// <param name="pEntity">MS11_SchoolScoreInfo实体类</param>
        /// <param name="pTran">SQL事务</param>
        public void Update(MS11_SchoolScoreInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // As in Create, SchoolID and the last-update stamp are written onto the caller's
            // entity. CreateDateTime, CreatePersonID and IsDelete are not in the SET list, so an
            // update leaves creation data unchanged and never brings a soft-deleted row back.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;


            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [MS11_SchoolScore] set ");
                        
            // Unlike UpdateNotNull, all eight editable columns are in the SET list whatever values
            // the entity holds.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ClassID]=@ClassID,[ScoreName]=@ScoreName,[Score]=@Score,[type]=@type,[IsSystem]=@IsSystem,[sort]=@sort");     
            // The WHERE clause matches TID together with the current school. A TID that belongs to
            // another school updates zero rows, and nothing here reports that.
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");


            
            // Values are bound by position, as in Create. TID and SchoolID come last because they
            // feed the WHERE clause.
            SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime) ,
                    new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50) ,
                    new SqlParameter("@ClassID", SqlDbType.VarChar,50) ,
                    new SqlParameter("@ScoreName", SqlDbType.VarChar,150) ,
                    new SqlParameter("@Score", SqlDbType.Int) ,
                    new SqlParameter("@type", SqlDbType.VarChar,50) ,
                    new SqlParameter("@IsSystem", SqlDbType.Int) ,
                    new SqlParameter("@sort", SqlDbType.Int) ,
  																	  new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
  																	  new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
			
            parameters[0].Value = pEntity.LastUpdateDateTime;
            parameters[1].Value = pEntity.LastUpdatePersonID;
            parameters[2].Value = pEntity.ClassID;
            parameters[3].Value = pEntity.ScoreName;
            parameters[4].Value = pEntity.Score;
            parameters[5].Value = pEntity.type;
            parameters[6].Value = pEntity.IsSystem;
            parameters[7].Value = pEntity.sort;
            parameters[8].Value = pEntity.TID;
            parameters[9].Value = pEntity.SchoolID;
							
            
			if (pTran == null)
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(),parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
			}
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="pEntity">MS11_SchoolScoreInfo实体类</param>
        public void Update(MS11_SchoolScoreInfo pEntity)
        {
            // Passing null as the transaction runs the full update on its own.
            Update(pEntity,null);
        }
      
        /// <summary>
        /// 事务更新自定义字段
        /// </summary>
        /// <param name="pEntity">MS11_SchoolScoreInfo实体类,根据实体类及自定义字段</param>
        /// <param name="pTran">SQL事务</param>
        public void UpdateNotNull(MS11_SchoolScoreInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // LastUpdateDateTime gets a value here, before the property checks below. Its SET
            // clause is therefore added on every call, so the row is stamped even when no other
            // property is set.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            
            // alreadyHasFields records whether any SET clause was added. parameterList grows
            // together with the clauses, so each "@Name" in the SQL has its parameter whichever
            // properties are null.
            bool alreadyHasFields = false;
            List<SqlParameter> parameterList = new List<SqlParameter>();
            
			StringBuilder strSql = new StringBuilder();
			strSql.Append("update [MS11_SchoolScore] set ");
			// Each block below follows the same pattern: a non-null property adds
			// "[Column]=@Column," and a matching parameter. For example, with a non-null PersonID
			// and only Score set, the text becomes "set
			// [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[Score]=@Score,".
			if (pEntity.LastUpdateDateTime!=null)
			{
				strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime);
				parameter.Value = pEntity.LastUpdateDateTime;
				parameterList.Add(parameter);
				alreadyHasFields=true;
			}
			// CurrentUserInfo.PersonID was copied in above, so this clause depends on whether the
			// current user has a PersonID.
			if (pEntity.LastUpdatePersonID!=null)
			{
				strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.LastUpdatePersonID;
				parameterList.Add(parameter);
				alreadyHasFields=true;
			}
			if (pEntity.ClassID!=null)
			{
				strSql.Append("[ClassID]=@ClassID,");
				SqlParameter parameter = new SqlParameter("@ClassID", SqlDbType.VarChar,50);
				parameter.Value = pEntity.ClassID;
				parameterList.Add(parameter);
				alreadyHasFields=true;
			}
			if (pEntity.ScoreName!=null)
			{
				strSql.Append("[ScoreName]=@ScoreName,");
				SqlParameter parameter = new SqlParameter("@ScoreName", SqlDbType.VarChar,150);
				parameter.Value = pEntity.ScoreName;
				parameterList.Add(parameter);
				alreadyHasFields=true;
			}
			if (pEntity.Score!=null)
			{
				strSql.Append("[Score]=@Score,");
				SqlParameter parameter = new SqlParameter("@Score", SqlDbType.Int);
				parameter.Value = pEntity.Score;
				parameterList.Add(parameter);
				alreadyHasFields=true;
			}
			if (pEntity.type!=null)
			{
				strSql.Append("[type]=@type,");
				SqlParameter parameter = new SqlParameter("@type", SqlDbType.VarChar,50);
				parameter.Value = pEntity.type;
				parameterList.Add(parameter);
				alreadyHasFields=true;
			}
			if (pEntity.IsSystem!=null)
			{
				strSql.Append("[IsSystem]=@IsSystem,");
				SqlParameter parameter = new SqlParameter("@IsSystem", SqlDbType.Int);
				parameter.Value = pEntity.IsSystem;
				parameterList.Add(parameter);
				alreadyHasFields=true;
			}
			if (pEntity.sort!=null)
			{
				strSql.Append("[sort]=@sort,");
				SqlParameter parameter = new SqlParameter("@sort", SqlDbType.Int);
				parameter.Value = pEntity.sort;
				parameterList.Add(parameter);
				alreadyHasFields=true;
			}	
			
            if (!alreadyHasFields)
            {return;} 
		    
		
			// Every added clause ends with a comma, so dropping the last character leaves a valid
			// SET list: "...[Score]=@Score," becomes "...[Score]=@Score".
			strSql.Remove(strSql.Length-1,1);
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
      
            SqlParameter pIDParameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			pIDParameter.Value = pEntity.TID;
			parameterList.Add(pIDParameter);

            // The school filter is bound from CurrentUserInfo, which matches pEntity.SchoolID
            // after the assignment at the top of the method.
            SqlParameter schoolIDParameter = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
            schoolIDParameter.Value = CurrentUserInfo.SchoolID;
            parameterList.Add(schoolIDParameter);

			if (pTran == null)
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameterList.ToArray());
			}
			else
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameterList.ToArray());
			}
        }

        /// <summary>
        /// 更新自定义字段
        /// </summary>
        /// <param name="pEntity">MS11_SchoolScoreInfo实体类,根据实体类及自定义字段</param>
        public void UpdateNotNull(MS11_SchoolScoreInfo pEntity)
        {
            // Passing null as the transaction runs the partial update on its own.
            UpdateNotNull(pEntity,null);
        }        

        /// <summary>
        /// 删除一条数据(逻辑删除)
        /// </summary>
        /// <param name="pEntity">MS11_SchoolScoreInfo实体类</param>
        public void Delete(MS11_SchoolScoreInfo pEntity)
        {
            // Passing null as the transaction soft-deletes the row on its own.
            Delete(pEntity,null);	
        }

        /// <summary>
        /// 事务删除一条数据(逻辑删除)
        /// </summary>
        /// <param name="pEntity">MS11_SchoolScoreInfo实体类</param>
        /// <param name="pTran">SQL事务</param>
        public void Delete(MS11_SchoolScoreInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			
			// A null key is rejected here with ArgumentException. Calling the Guid? overload
			// directly with null instead returns quietly without doing anything.
			if (pEntity.TID == null)
			{
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			
			Delete(pEntity.TID,pTran);		
        }

        /// <summary>
        /// 事务删除一条数据(逻辑删除)
        /// </summary>
        /// <param name="pID">主键</param>
        /// <param name="pTran">SQL事务</param>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            // A null key returns without running any command.
            if (pID == null)
			{
				return;
			}
			
			StringBuilder strSql = new StringBuilder();
			// This is a soft delete: the row stays with IsDelete=1, the update time comes from the
			// database server's getdate() and not the application clock, and the SchoolID filter
			// keeps the change inside the current school. There is no IsDelete filter, so deleting
			// a row that is already deleted stamps it again.
			strSql.AppendFormat("update [MS11_SchoolScore] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
						   
			// These parameters are bound by name through object initializers, so their order in
			// the array does not matter.
			SqlParameter[] parameters = {
					new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                    new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID},	
			        new SqlParameter(){ParameterName="@TID",SqlDbType=SqlDbType.UniqueIdentifier,Size=16,Value=pID}  
                    };
			
			if (pTran == null)
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
			}	
        }

        /// <summary>
        /// 事务删除一条数据(逻辑删除)
        /// </summary>
        /// <param name="pID">主键</param>
        /// <param name="pTran">SQL事务</param>
        void ICRUDable<MS11_SchoolScoreInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // Unboxing works as in the interface GetByID: null becomes a null key, which the Guid?
            // overload then ignores.
            Guid? pPKID = (Guid?)pID;
            Delete(pPKID,pTran);
        }

        /// <summary>
        /// 事务删除多条记录(逻辑删除)
        /// </summary>
        /// <param name="pEntities">要删除的实体集合</param>
        /// <param name="pTran">SQL事务</param>
        public void Delete(MS11_SchoolScoreInfo[] pEntities, IDbTransaction pTran)
        {
            // A null array throws NullReferenceException when Length is read. A null element
            // throws ArgumentNullException. A null TID is copied into the key array without any
            // check.
            Guid?[] pIDs = new Guid?[pEntities.Length];
            for(int i=0;i<pEntities.Length;i++)
            {
                if(pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                pIDs[i] = pEntities[i].TID;
            }
            // All keys go into one batch statement, so the whole set is soft-deleted by a single
            // UPDATE.
            Delete(pIDs, pTran);
        }

        /// <summary>
        /// 删除多条记录(逻辑删除)
        /// </summary>
        /// <param name="pEntities">要删除的实体集合</param>
        public void Delete(MS11_SchoolScoreInfo[] pEntities)
        {
            // Passing null as the transaction runs the batch soft delete on its own.
            Delete(pEntities, null);
        }

        /// <summary>
        /// Forwards to the transactional batch delete with a null transaction.
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }

        /// <summary>
        /// 事务删除多条记录(逻辑删除)
        /// </summary>
        /// <param name="pIDs">要删除数据的主键集合</param>
        /// <param name="pTran">SQL事务</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty key array returns without a database call, which also keeps the IN
            // list below from being empty.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            StringBuilder strWhereIn = new StringBuilder();
            // Each key is quoted and followed by a comma, and a null Guid? formats as an empty
            // string. With keys a and b the builder holds "'a','b',", and the Substring below cuts
            // off the last comma to give "'a','b'".
            foreach (Guid? pID in pIDs)
            {
                strWhereIn.AppendFormat("'{0}',", pID.ToString());
            }
			StringBuilder strSql = new StringBuilder();
			strSql.Append("update [MS11_SchoolScore] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ");
			// One UPDATE handles every key, so under a transaction they are soft-deleted together.
			// Keys that belong to other schools are filtered out by the SchoolID condition.
			strSql.Append(" where [TID] in (" + strWhereIn.ToString().Substring(0, strWhereIn.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
						   
			SqlParameter[] parameters = {
					new SqlParameter(){ParameterName="@LastUpdatePersonID",SqlDbType=SqlDbType.NVarChar,Size=50,Value=CurrentUserInfo.PersonID},
                    new SqlParameter(){ParameterName="@SchoolID",SqlDbType=SqlDbType.VarChar,Size=50,Value=CurrentUserInfo.SchoolID}	
                    };
			
			if (pTran == null)
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text,strSql.ToString(), parameters);
			}	
        }

        /// <summary>
        /// 事务删除多条记录(逻辑删除)
        /// </summary>
        /// <param name="pIDs">要删除数据的主键集合</param>
        /// <param name="pTran">SQL事务</param>
        void ICRUDable<MS11_SchoolScoreInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element when ToArray walks the sequence. Null elements
            // become null keys, and elements of any other type throw InvalidCastException. A null
            // pIDs makes Cast throw ArgumentNullException before the empty check downstream is
            // reached.
            Guid?[] pPKIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(pPKIDs, pTran);
        }

        /// <summary>
        /// 删除多条记录(逻辑删除)
        /// </summary>
        /// <param name="pIDs">要删除数据的主键集合</param>
        void ICRUDable<MS11_SchoolScoreInfo>.Delete(object[] pIDs)
        {
            // The conversion is the same as in the transactional overload, with no transaction.
            Guid?[] pPKIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(pPKIDs, null);
        }                              
        /// <summary>
        /// 根据自定义Where条件及Order排序查询
        /// </summary>
        /// <param name="pWhereConditions">自定义Where条件</param>
        /// <param name="pOrderBys">排序</param>
        /// <returns>返回MS11_SchoolScoreInfo实体类集合</returns>
        public MS11_SchoolScoreInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();
            // The live-row and school filters are fixed first. The text from
            // SQLUtil.GenerateWhereSentence is appended directly after them, and then the text
            // from GenerateOrderBySentence.
            strSql.AppendFormat("select * from [MS11_SchoolScore] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);
			strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
			
            
			// The reader is read to the end, so the array holds every matching row; when nothing
			// matches it is empty.
			List<MS11_SchoolScoreInfo> entities = new List<MS11_SchoolScoreInfo>();
            using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {                    
                    MS11_SchoolScoreInfo entity = null;
                    MS11_SchoolScoreDAO.Load(dr, out entity);
                    entities.Add(entity);
                }
             }
			     
			return entities.ToArray();
        }        

        /// <summary>
        /// 根据自定义Where条件及Order排序及分页查询
        /// </summary>
        /// <param name="pWhereConditions">自定义Where条件</param>
        /// <param name="pOrderBys">排序</param>
        /// <param name="pPageSize">页大小</param>
        /// <param name="pCurrentPageIndex">当前页索引</param>
        /// <returns>返回MS11_SchoolScoreInfo实体类集合</returns>
        public PagedQueryResult<MS11_SchoolScoreInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder strSql=new StringBuilder();              
            StringBuilder strOrderBy = new StringBuilder();
            StringBuilder strCountSql = new StringBuilder();
            // The page query and the count query start with the same filters and get the same
            // extra conditions below, so RowCount counts the same set of rows that the pages
            // cover.
            strSql.AppendFormat("select * from [MS11_SchoolScore]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            strCountSql.AppendFormat("select count(1) from [MS11_SchoolScore]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
            
            if (pWhereConditions != null)
            {
				// Each condition is joined with " and ", so conditions can only narrow the result;
				// a null array adds nothing.
				foreach (IWhereCondition wc in pWhereConditions)
				{
					strSql.AppendFormat(" and {0}",wc.GetExpression());
					strCountSql.AppendFormat(" and {0}",wc.GetExpression());
				}
			}


            // Sort fields are put in brackets and joined with commas, and the last comma is
            // removed. For example, ScoreName ascending plus sort descending gives "[ScoreName]
            // asc,[sort] desc".
            if (pOrderBys != null && pOrderBys.Length>0)
            {
                foreach (OrderBy ob in pOrderBys)
                {
                    strOrderBy.AppendFormat("[{0}] {1},", ob.FieldName,ob.Direction==OrderByDirections.Ascending?"asc":"desc");
                }
                strOrderBy.Remove(strOrderBy.Length - 1, 1);
            }
            else
            {
                // With no OrderBy given, TID descending is used, so ROW_NUMBER always has an ORDER
                // BY to number rows by.
                strOrderBy.AppendFormat("[TID] desc");
            }

            // Replace acts only on the first 8 characters, the leading "select *". It turns the
            // query into "select * from (select row_number() over(order by ...) as ___rn,* from
            // ...", which gives each filtered row a position numbered from 1.
            strSql.Replace("select *", "select * from (select row_number() over(order by " + strOrderBy + ") as ___rn,*", 0, 8);
            // The outer filter keeps positions in (size*index, size*(index+1)], so
            // pCurrentPageIndex counts from zero. With pPageSize 10 and pCurrentPageIndex 2, rows
            // 21 to 30 are returned.
            strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));


            PagedQueryResult<MS11_SchoolScoreInfo> result = new PagedQueryResult<MS11_SchoolScoreInfo>();            
            List<MS11_SchoolScoreInfo> entities = new List<MS11_SchoolScoreInfo>();
            using (SqlDataReader dr = SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (dr.Read())
                {
                    MS11_SchoolScoreInfo entity = null;
                    MS11_SchoolScoreDAO.Load(dr, out entity);
                    entities.Add(entity);
                }
            }
            // Rows carry the extra ___rn column, which Load ignores because it reads columns by
            // name.
            result.Entities = entities.ToArray();
            
			// The total comes from a separate command that ignores paging and uses only the
			// filters.
			int rowcount = Convert.ToInt32(SQLHelper.ExecuteScalar(strCountSql.ToString()));
            result.RowCount = rowcount;
            
            int remainder = 0;
            // PageCount is rowcount divided by pPageSize, rounded up. 25 rows with size 10 give
            // quotient 2 and remainder 5, so 3 pages; 20 rows give exactly 2. A pPageSize of 0
            // makes DivRem throw DivideByZeroException after both queries have already run.
            result.PageCount = Math.DivRem(rowcount, pPageSize, out remainder);
            if (remainder > 0) { result.PageCount++; }

            return result;
        }

        /// <summary>
        /// 根据自定义Entity属性条件及自定义排序查询
        /// </summary>
        /// <param name="pQueryEntity">自定义Entity属性条件，属性为null默认为And条件</param>
        /// <param name="pOrderBys">排序</param>
        /// <returns>返回MS11_SchoolScoreInfo实体类集合</returns>
        public MS11_SchoolScoreInfo[] QueryByEntity(MS11_SchoolScoreInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            IWhereCondition[] parameters = GetWhereConditionByEntity(pQueryEntity);			
            // The conditions built from the entity are added through Query on top of its fixed
            // live-row and school filters.
            return Query(parameters, pOrderBys);
        }

        /// <summary>
        /// 根据自定义Entity属性条件及自定义排序查询及分页查询
        /// </summary>
        /// <param name="pQueryEntity">自定义Entity属性条件，属性为null默认为And条件</param>
        /// <param name="pOrderBys">排序</param>
        /// <param name="pPageSize">页大小</param>
        /// <param name="pCurrentPageIndex">当前页索引</param>
        /// <returns>返回MS11_SchoolScoreInfo实体类集合</returns>
        public PagedQueryResult<MS11_SchoolScoreInfo> PagedQueryByEntity(MS11_SchoolScoreInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] parameters = GetWhereConditionByEntity(pQueryEntity);			
            // The same conditions are handed to PagedQuery, which joins each one with " and ".
            return PagedQuery(parameters,pOrderBys, pPageSize, pCurrentPageIndex);
        }
        /// <summary>
        /// SchoolID and IsDelete never become conditions because the queries already fix both of
        /// them; every other non-null property becomes an exact-equality condition. A null
        /// pQueryEntity throws NullReferenceException at the first check. An entity with every
        /// property null produces an empty array, which adds no filter in PagedQuery.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS11_SchoolScoreInfo pQueryEntity)
        {
            List<EqualsCondition> pWhereConditions = new List<EqualsCondition>();
			if (pQueryEntity.TID != null)
			{    
				pWhereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
			}
															         
			if (pQueryEntity.CreateDateTime != null)
			{    
				pWhereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
			}
															         
			if (pQueryEntity.CreatePersonID != null)
			{    
				pWhereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
			}
															         
			if (pQueryEntity.LastUpdateDateTime != null)
			{    
				pWhereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
			}
															         
			if (pQueryEntity.LastUpdatePersonID != null)
			{    
				pWhereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
			}
															         
			if (pQueryEntity.ClassID != null)
			{    
				pWhereConditions.Add(new EqualsCondition() { FieldName = "ClassID", Value = pQueryEntity.ClassID });
			}
															         
			if (pQueryEntity.ScoreName != null)
			{    
				pWhereConditions.Add(new EqualsCondition() { FieldName = "ScoreName", Value = pQueryEntity.ScoreName });
			}
															         
			if (pQueryEntity.Score != null)
			{    
				pWhereConditions.Add(new EqualsCondition() { FieldName = "Score", Value = pQueryEntity.Score });
			}
															         
			if (pQueryEntity.type != null)
			{    
				pWhereConditions.Add(new EqualsCondition() { FieldName = "type", Value = pQueryEntity.type });
			}
															         
			if (pQueryEntity.IsSystem != null)
			{    
				pWhereConditions.Add(new EqualsCondition() { FieldName = "IsSystem", Value = pQueryEntity.IsSystem });
			}
															         
			if (pQueryEntity.sort != null)
			{    
				pWhereConditions.Add(new EqualsCondition() { FieldName = "sort", Value = pQueryEntity.sort });
			}
			            
            // Conditions appear in the order of the checks above, from TID through sort.
            return pWhereConditions.ToArray();
        }

        /// <summary>
        /// 将一个IDataReader读取装载到实体类
        /// </summary>
        /// <param name="pReader">IDataReader</param>
        ///  <param name="pInstance">实体类对象</param>
        public static void Load(IDataReader pReader, out MS11_SchoolScoreInfo pInstance)
        {
            // Each call builds a new entity and assigns it to the out parameter, giving it a new
            // PersistenceHandle on which Load is called before any column is copied in.
            pInstance = new MS11_SchoolScoreInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();

            // Every column is read by name, so column order does not matter, but a missing column
            // makes the reader's indexer throw IndexOutOfRangeException. A DBNull value leaves the
            // property unassigned.
            if (pReader["TID"] != DBNull.Value)
            {
				// These casts unbox directly, so the database type has to match exactly: an int
				// column unboxes to int?, for example, but a bigint column would throw
				// InvalidCastException.
				pInstance.TID = (Guid?)pReader["TID"];
			}

            if (pReader["SchoolID"] != DBNull.Value)
            {
				pInstance.SchoolID = (string)pReader["SchoolID"];
			}

            if (pReader["CreateDateTime"] != DBNull.Value)
            {
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			}

            if (pReader["CreatePersonID"] != DBNull.Value)
            {
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			}

            if (pReader["LastUpdateDateTime"] != DBNull.Value)
            {
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			}

            if (pReader["LastUpdatePersonID"] != DBNull.Value)
            {
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			}

            if (pReader["IsDelete"] != DBNull.Value)
            {
				pInstance.IsDelete = (int?)pReader["IsDelete"];
			}

            if (pReader["ClassID"] != DBNull.Value)
            {
				pInstance.ClassID = (string)pReader["ClassID"];
			}

            if (pReader["ScoreName"] != DBNull.Value)
            {
				pInstance.ScoreName = (string)pReader["ScoreName"];
			}

            if (pReader["Score"] != DBNull.Value)
            {
				pInstance.Score = (int?)pReader["Score"];
			}

            if (pReader["type"] != DBNull.Value)
            {
				pInstance.type = (string)pReader["type"];
			}

            if (pReader["IsSystem"] != DBNull.Value)
            {
				pInstance.IsSystem = (int?)pReader["IsSystem"];
			}

            if (pReader["sort"] != DBNull.Value)
            {
				pInstance.sort = (int?)pReader["sort"];
			}
        }
    }
}
