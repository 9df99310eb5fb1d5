/*
 * Stores and reads exam paper rows in the MS72_ExamPaper table, scoped to the school of the
 * current user. Creates and updates stamp audit fields from CurrentUserInfo and the clock, then
 * send one parameterised statement through SQLHelper, inside the caller's transaction when one is
 * given. Deletes are soft: they set IsDelete to 1, and reads, queries and paged queries skip such
 * rows (except GetAll(true)). Every read path turns result rows into entities through the static
 * Load method. GetWhereConditionByEntity turns a filled-in sample entity into equality filters for
 * Query and PagedQuery, and DeleteByExamID soft-deletes a paper together with its detail, option
 * and line-image rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Data;
using Microsoft.SqlServer;
using System.Data.SqlClient;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.DAL.Base;


namespace DALMERO.DAL
{
    /// <summary>
    /// Data access object for exam papers. Each operation reads SchoolID and PersonID from
    /// CurrentUserInfo cast to BasicUserInfo, so that object must be of that type or every call
    /// throws InvalidCastException.
    /// </summary>
    public class MS72_ExamPaperDAO : BaseWSDAO, ICRUDable<MS72_ExamPaperInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS72_ExamPaperInfo>
    {
        /// <summary>构造函数
        /// </summary>
        public MS72_ExamPaperDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }
        /// <summary>创建一个新的记录
        /// </summary>
        public void Create(MS72_ExamPaperInfo pEntity)
        {
            // Runs the insert outside any transaction.
            this.Create(pEntity, null);
        }

        /// <summary>创建一个新的记录
        /// </summary>
        public void Create(MS72_ExamPaperInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity"); //空引用异常
            }

            // Caller-supplied SchoolID, creation and update audit values are always overwritten
            // here, so a new row always belongs to the current user's school. The two timestamps
            // are read by separate DateTime.Now calls and can differ slightly.
            pEntity.SchoolID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID; 
            pEntity.CreateDateTime = DateTime.Now; 
            pEntity.CreatePersonID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).PersonID; 
            pEntity.LastUpdateDateTime = DateTime.Now; 
            pEntity.LastUpdatePersonID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).PersonID;

			// New rows always start as not deleted, so the IsDelete=0 filters in the read methods
			// see them.
			pEntity.IsDelete = 0;
			
            StringBuilder sql = new StringBuilder();
            sql.Append("insert into [MS72_ExamPaper](");
            sql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[TestName],[Range],[Mode],[Type],[QsNum],[SumScore],[WordNum],[SentenceNum],[TalkNum],[EssayNum],[IsEnabled],[Content],[ExamCode],[EditionType],[IsUse])");
            sql.Append(" values (");
            sql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@TestName,@Range,@Mode,@Type,@QsNum,@SumScore,@WordNum,@SentenceNum,@TalkNum,@EssayNum,@IsEnabled,@Content,@ExamCode,@EditionType,@IsUse);");

            // The parameter order must match the index assignments below: index 0 is TID and index
            // 21 is IsUse. TID is taken from the entity as given; nothing here generates a key.
            SqlParameter[] parameters = {

new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
new SqlParameter("@IsDelete",SqlDbType.Int,4),
new SqlParameter("@TestName",SqlDbType.VarChar,50),
new SqlParameter("@Range",SqlDbType.VarChar,50),
new SqlParameter("@Mode",SqlDbType.VarChar,50),
new SqlParameter("@Type",SqlDbType.VarChar,50),
new SqlParameter("@QsNum",SqlDbType.Int,4),
new SqlParameter("@SumScore",SqlDbType.Int,4),
new SqlParameter("@WordNum",SqlDbType.Int,4),
new SqlParameter("@SentenceNum",SqlDbType.Int,4),
new SqlParameter("@TalkNum",SqlDbType.Int,4),
new SqlParameter("@EssayNum",SqlDbType.Int,4),
new SqlParameter("@IsEnabled",SqlDbType.Int,4),
new SqlParameter("@Content",SqlDbType.Text),
new SqlParameter("@ExamCode",SqlDbType.VarChar,50),
new SqlParameter("@EditionType",SqlDbType.VarChar,50),
new SqlParameter("@IsUse",SqlDbType.Int,4)};
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.TestName;
			parameters[8].Value = pEntity.Range;
			parameters[9].Value = pEntity.Mode;
			parameters[10].Value = pEntity.Type;
			parameters[11].Value = pEntity.QsNum;
			parameters[12].Value = pEntity.SumScore;
			parameters[13].Value = pEntity.WordNum;
			parameters[14].Value = pEntity.SentenceNum;
			parameters[15].Value = pEntity.TalkNum;
			parameters[16].Value = pEntity.EssayNum;
			parameters[17].Value = pEntity.IsEnabled;
			parameters[18].Value = pEntity.Content;
			parameters[19].Value = pEntity.ExamCode;
			parameters[20].Value = pEntity.EditionType;
			parameters[21].Value = pEntity.IsUse;

            // A non-null transaction is cast to SqlTransaction, so only SQL Server transactions
            // can be passed. The affected-row count is not checked.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
        }
        #region ICRUDable<MS72_ExamPaperInfo> 成员
        /// <summary>
        /// Returns the live (IsDelete=0) row with this key in the current school, or null when the
        /// key has no value or no such row exists.
        /// </summary>
        public MS72_ExamPaperInfo GetByID(Guid? pID)
        {
            if (!pID.HasValue)
            {
                return null;
            }
            string id =pID.ToString();
            StringBuilder sql = new StringBuilder();
            // The key and SchoolID are formatted straight into the SQL text. Guid? formats as its
            // standard hyphenated form, which SQL Server compares with the uniqueidentifier
            // column.
            sql.AppendFormat("select * from [MS72_ExamPaper] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", id,((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID); 
            MS72_ExamPaperInfo instance = null;
			using (SqlDataReader reader = (SqlDataReader)this.SQLHelper.ExecuteReader(sql.ToString()))
            {
				while (reader.Read())
                {
                    // Only the first row is loaded; the break ends the loop even if more rows
                    // matched.
                    MS72_ExamPaperDAO.Load(reader, out instance);
                    break;
                }
            }
            return instance;
        }

         MS72_ExamPaperInfo ICRUDable<MS72_ExamPaperInfo>.GetByID(object pID)
        {
            // Unboxing: a boxed Guid or a null converts to Guid?, while any other type, such as a
            // string, throws InvalidCastException.
            Guid? pk = (Guid?)pID;
            return this.GetByID(pk);
        }



        /// <summary>
        /// With pIncludeDeleted true the filter is only the school, so soft-deleted rows are
        /// returned too; with false only rows with IsDelete=0 are returned. The result is in the
        /// order the database returns it, with no ORDER BY.
        /// </summary>
        public MS72_ExamPaperInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder sql = new StringBuilder();
            if (pIncludeDeleted)
            {
                sql.AppendFormat("select * from [MS72_ExamPaper] where 1=1  and SchoolID='{0}'",((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID);
            }
            else
            {
                sql.AppendFormat("select * from [MS72_ExamPaper] where IsDelete=0  and SchoolID='{0}'", ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID);
            }
            List<MS72_ExamPaperInfo> lst = new List<MS72_ExamPaperInfo>();
            using (SqlDataReader reader = (SqlDataReader)this.SQLHelper.ExecuteReader(sql.ToString()))
            {
				while (reader.Read())
                {
                    MS72_ExamPaperInfo instance;
                    MS72_ExamPaperDAO.Load(reader, out instance);
                    lst.Add(instance);
                }
            }
            return lst.ToArray();
        }

        /// <summary>
        /// The parameterless overload returns only rows that are not deleted.
        /// </summary>
        public MS72_ExamPaperInfo[] GetAll()
        {
            return this.GetAll(false);
        }

        /// <summary>
        /// Overwrites every business column from the entity, nulls included. UpdateNotNull is the
        /// variant that leaves unset properties untouched. Creation fields, IsDelete and SchoolID
        /// are never changed by this statement.
        /// </summary>
        public void Update(MS72_ExamPaperInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity"); //空引用异常
            }
			
            // SchoolID is reset to the current user's school and then used in the WHERE clause. A
            // TID from another school therefore matches no row and the update changes nothing,
            // without an error.
            pEntity.SchoolID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID; 
            pEntity.LastUpdateDateTime = DateTime.Now; 
            pEntity.LastUpdatePersonID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).PersonID;

            StringBuilder sql = new StringBuilder();
            sql.Append("update [MS72_ExamPaper] set ");
			
			sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[TestName]=@TestName,[Range]=@Range,[Mode]=@Mode,[Type]=@Type,[QsNum]=@QsNum,[SumScore]=@SumScore,[WordNum]=@WordNum,[SentenceNum]=@SentenceNum,[TalkNum]=@TalkNum,[EssayNum]=@EssayNum,[IsEnabled]=@IsEnabled,[Content]=@Content,[ExamCode]=@ExamCode,[EditionType]=@EditionType,[IsUse]=@IsUse");
            sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
		  // The array order must match the index assignments below: the 17 SET values come first,
		  // then TID and SchoolID at indexes 17 and 18 for the WHERE clause.
		  SqlParameter[] parameters = {
				
					new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
					new SqlParameter("@TestName",SqlDbType.VarChar,50),
					new SqlParameter("@Range",SqlDbType.VarChar,50),
					new SqlParameter("@Mode",SqlDbType.VarChar,50),
					new SqlParameter("@Type",SqlDbType.VarChar,50),
					new SqlParameter("@QsNum",SqlDbType.Int,4),
					new SqlParameter("@SumScore",SqlDbType.Int,4),
					new SqlParameter("@WordNum",SqlDbType.Int,4),
					new SqlParameter("@SentenceNum",SqlDbType.Int,4),
					new SqlParameter("@TalkNum",SqlDbType.Int,4),
					new SqlParameter("@EssayNum",SqlDbType.Int,4),
					new SqlParameter("@IsEnabled",SqlDbType.Int,4),
					new SqlParameter("@Content",SqlDbType.Text),
					new SqlParameter("@ExamCode",SqlDbType.VarChar,50),
					new SqlParameter("@EditionType",SqlDbType.VarChar,50),
					new SqlParameter("@IsUse",SqlDbType.Int,4),
					new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
					parameters[0].Value = pEntity.LastUpdateDateTime;
					parameters[1].Value = pEntity.LastUpdatePersonID;
					parameters[2].Value = pEntity.TestName;
					parameters[3].Value = pEntity.Range;
					parameters[4].Value = pEntity.Mode;
					parameters[5].Value = pEntity.Type;
					parameters[6].Value = pEntity.QsNum;
					parameters[7].Value = pEntity.SumScore;
					parameters[8].Value = pEntity.WordNum;
					parameters[9].Value = pEntity.SentenceNum;
					parameters[10].Value = pEntity.TalkNum;
					parameters[11].Value = pEntity.EssayNum;
					parameters[12].Value = pEntity.IsEnabled;
					parameters[13].Value = pEntity.Content;
					parameters[14].Value = pEntity.ExamCode;
					parameters[15].Value = pEntity.EditionType;
					parameters[16].Value = pEntity.IsUse;
					parameters[17].Value = pEntity.TID;
					parameters[18].Value = pEntity.SchoolID;

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
        }

        public void Update(MS72_ExamPaperInfo pEntity)
        {
            this.Update(pEntity, null);
        }

        public void UpdateNotNull(MS72_ExamPaperInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			
            // These stamps run before the null checks, so the two audit columns are always part of
            // the SET list.
            pEntity.SchoolID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID; 
            pEntity.LastUpdateDateTime = DateTime.Now; 
            pEntity.LastUpdatePersonID = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).PersonID; 
			
	        bool isNeedUpdate = false;
            List<SqlParameter> lstParms = new List<SqlParameter>();
            StringBuilder sql = new StringBuilder();
            sql.Append("update [MS72_ExamPaper] set ");

			
			// Each block below follows the same pattern: append "[Column]=@Column," and add a
			// matching parameter. The clause text and the parameter list must stay in step.
			if(pEntity.LastUpdateDateTime != null)
			{
				sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter prm=new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
				prm.Value=pEntity.LastUpdateDateTime;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.LastUpdatePersonID != null)
			{
				sql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter prm=new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
				prm.Value=pEntity.LastUpdatePersonID;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			// Setting a string property to null here means "leave unchanged"; this method cannot
			// write a NULL into a column.
			if(pEntity.TestName != null)
			{
				sql.Append("[TestName]=@TestName,");
				SqlParameter prm=new SqlParameter("@TestName",SqlDbType.VarChar,50);
				prm.Value=pEntity.TestName;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.Range != null)
			{
				sql.Append("[Range]=@Range,");
				SqlParameter prm=new SqlParameter("@Range",SqlDbType.VarChar,50);
				prm.Value=pEntity.Range;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.Mode != null)
			{
				sql.Append("[Mode]=@Mode,");
				SqlParameter prm=new SqlParameter("@Mode",SqlDbType.VarChar,50);
				prm.Value=pEntity.Mode;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.Type != null)
			{
				sql.Append("[Type]=@Type,");
				SqlParameter prm=new SqlParameter("@Type",SqlDbType.VarChar,50);
				prm.Value=pEntity.Type;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.QsNum != null)
			{
				sql.Append("[QsNum]=@QsNum,");
				SqlParameter prm=new SqlParameter("@QsNum",SqlDbType.Int,4);
				prm.Value=pEntity.QsNum;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.SumScore != null)
			{
				sql.Append("[SumScore]=@SumScore,");
				SqlParameter prm=new SqlParameter("@SumScore",SqlDbType.Int,4);
				prm.Value=pEntity.SumScore;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.WordNum != null)
			{
				sql.Append("[WordNum]=@WordNum,");
				SqlParameter prm=new SqlParameter("@WordNum",SqlDbType.Int,4);
				prm.Value=pEntity.WordNum;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.SentenceNum != null)
			{
				sql.Append("[SentenceNum]=@SentenceNum,");
				SqlParameter prm=new SqlParameter("@SentenceNum",SqlDbType.Int,4);
				prm.Value=pEntity.SentenceNum;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.TalkNum != null)
			{
				sql.Append("[TalkNum]=@TalkNum,");
				SqlParameter prm=new SqlParameter("@TalkNum",SqlDbType.Int,4);
				prm.Value=pEntity.TalkNum;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.EssayNum != null)
			{
				sql.Append("[EssayNum]=@EssayNum,");
				SqlParameter prm=new SqlParameter("@EssayNum",SqlDbType.Int,4);
				prm.Value=pEntity.EssayNum;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.IsEnabled != null)
			{
				sql.Append("[IsEnabled]=@IsEnabled,");
				SqlParameter prm=new SqlParameter("@IsEnabled",SqlDbType.Int,4);
				prm.Value=pEntity.IsEnabled;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.Content != null)
			{
				sql.Append("[Content]=@Content,");
				SqlParameter prm=new SqlParameter("@Content",SqlDbType.Text);
				prm.Value=pEntity.Content;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.ExamCode != null)
			{
				sql.Append("[ExamCode]=@ExamCode,");
				SqlParameter prm=new SqlParameter("@ExamCode",SqlDbType.VarChar,50);
				prm.Value=pEntity.ExamCode;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.EditionType != null)
			{
				sql.Append("[EditionType]=@EditionType,");
				SqlParameter prm=new SqlParameter("@EditionType",SqlDbType.VarChar,50);
				prm.Value=pEntity.EditionType;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			if(pEntity.IsUse != null)
			{
				sql.Append("[IsUse]=@IsUse,");
				SqlParameter prm=new SqlParameter("@IsUse",SqlDbType.Int,4);
				prm.Value=pEntity.IsUse;
				lstParms.Add(prm);
				isNeedUpdate = true;
			}

			// Returns without a database call when no clause was added. Otherwise every clause
			// ends in a comma, and the trailing one is removed next, so "...,[IsUse]=@IsUse,"
			// becomes "...,[IsUse]=@IsUse".
			if(!isNeedUpdate)
				return;

            //移除最后一个逗号
            sql.Remove(sql.Length - 1, 1);

            // The key and school parameters are added after the SET parameters. Their position
            // does not matter here because SqlParameter binds by name.
            sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter sqlParmK=new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
			sqlParmK.Value=pEntity.TID;
			lstParms.Add(sqlParmK);
			SqlParameter sqlParmSchool=new SqlParameter("@SchoolID",SqlDbType.VarChar,50);
			sqlParmSchool.Value=((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID;
			lstParms.Add(sqlParmSchool);
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), lstParms.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), lstParms.ToArray());
            }
        }

        public void UpdateNotNull(MS72_ExamPaperInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
        }


        public void Delete(MS72_ExamPaperInfo pEntity)
        {
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// Entity-based soft delete. A missing entity is an ArgumentNullException and a missing TID
        /// is an ArgumentException, before any SQL is built.
        /// </summary>
        public void Delete(MS72_ExamPaperInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity"); //空引用异常
            }
			
            if (!pEntity.TID.HasValue)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null."); //参数异常
            }

            this.Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// Soft delete by key. A key with no value returns silently instead of throwing, unlike the
        /// entity overload.
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
            if (!pID.HasValue)
            {
                return;
            }
			
			
			StringBuilder sql = new StringBuilder();
			// The row stays in the table: IsDelete becomes 1 and the update time comes from the
			// database clock (getdate()), not from the application. A key from another school
			// matches nothing because of the SchoolID condition.
			sql.AppendFormat("update [MS72_ExamPaper] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters = {
		    	new SqlParameter() { ParameterName="@LastUpdatePersonID", SqlDbType=SqlDbType.NVarChar, Size=50, Value=((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).PersonID},
				new SqlParameter() { ParameterName="@SchoolID", SqlDbType=SqlDbType.VarChar, Size=50, Value=((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID},
				new SqlParameter() { ParameterName="@TID", SqlDbType=SqlDbType.UniqueIdentifier, Size=16, Value=pID}};
			if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
        }

        void ICRUDable<MS72_ExamPaperInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // Same unboxing rule as the object-based GetByID: the argument must be a boxed Guid or
            // null.
            Guid? pk = (Guid?)pID;
            this.Delete(pk, pTran);
        }

        /// <summary>
        /// Collects the keys and passes them to the array overload, so all entities are marked in
        /// one statement. A null element throws before any SQL runs, but an entity whose TID is
        /// null is passed through as a null key.
        /// </summary>
        public void Delete(MS72_ExamPaperInfo[] pEntities, IDbTransaction pTran)
        {
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                    throw new ArgumentNullException("pEntity"); //空引用异常


                ids[i] = pEntities[i].TID;
            }
            this.Delete(ids, pTran);
        }

        public void Delete(MS72_ExamPaperInfo[] pEntities)
        {
            this.Delete(pEntities, null);
        }

        public void Delete(Guid?[] pIDs)
        {
           this.Delete(pIDs, null);
        }

        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty key array does nothing, which also prevents an empty "in ()" list
            // below.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }
			
			// Each key is quoted and followed by a comma; for two keys the text is "'k1','k2',". A
			// key with no value formats as an empty string and gives ''.
			StringBuilder id = new StringBuilder();
			foreach(var d in pIDs)
			{
				id.AppendFormat("'{0}',",d.ToString());
			}
            StringBuilder sql = new StringBuilder();
			// The Substring drops the final comma, so the list becomes ('k1','k2'). All matching
			// rows of the current school are soft-deleted at once, sharing one getdate() value.
			sql.Append("update [MS72_ExamPaper] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + id.ToString().Substring(0,id.ToString().Length-1) + ") and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters = {
		    	new SqlParameter() { ParameterName="@LastUpdatePersonID", SqlDbType=SqlDbType.NVarChar, Size=50, Value=((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).PersonID},
				new SqlParameter() { ParameterName="@SchoolID", SqlDbType=SqlDbType.VarChar, Size=50, Value=((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID}};

			if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
        }

        void ICRUDable<MS72_ExamPaperInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> unboxes each element, so every element must be a boxed Guid or null or
            // enumeration throws InvalidCastException.
            Guid?[] pks = pIDs.Cast<Guid?>().ToArray();
            this.Delete(pks, pTran);
        }

        void ICRUDable<MS72_ExamPaperInfo>.Delete(object[] pIDs)
        {
            Guid?[] pks = pIDs.Cast<Guid?>().ToArray();
            this.Delete(pks, null);
        }
        #endregion

        #region IQueryable<MS72_ExamPaperInfo> 成员

        /// <summary>
        /// Returns all live rows of the current school that meet the conditions, in the requested
        /// order. The fixed filter ends with a space so the generated WHERE and ORDER BY text can
        /// follow directly.
        /// </summary>
        public MS72_ExamPaperInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("select * from [MS72_ExamPaper] where [IsDelete]=0 and [SchoolID]='{0}' "
                     , ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID);
            sql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            sql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<MS72_ExamPaperInfo> lst = new List<MS72_ExamPaperInfo>();

			using (SqlDataReader reader = (SqlDataReader)this.SQLHelper.ExecuteReader(sql.ToString()))
            {
				while (reader.Read())
                {
                    MS72_ExamPaperInfo instance;
                    MS72_ExamPaperDAO.Load(reader, out instance);
                    lst.Add(instance);
                }
            }
            return lst.ToArray();
        }

        /// <summary>
        /// pCurrentPageIndex is zero-based. Two queries run: one for the page rows and one count
        /// over the same filters, which sets RowCount and PageCount.
        /// </summary>
        public PagedQueryResult<MS72_ExamPaperInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder sql = new StringBuilder();
            StringBuilder sqlCount = new StringBuilder();
            sql.AppendFormat("select * from [MS72_ExamPaper]  where [IsDelete]=0 and [SchoolID]='{0}'  "
                , ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID);

            sqlCount.AppendFormat("select count(1) from [MS72_ExamPaper]  where [IsDelete]=0 and [SchoolID]='{0}'  "
                 , ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID);

            // Each condition adds " and <expression>" to both the row and count statements, so the
            // two always filter the same way. With null conditions only the school and IsDelete
            // filters apply.
            if (pWhereConditions != null)
            {
                foreach (var c in pWhereConditions)
                {
                    sql.AppendFormat(" and {0}", c.GetExpression());
                    sqlCount.AppendFormat(" and {0}", c.GetExpression());
                }
            }

            StringBuilder sqlOrderBy = new StringBuilder();
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy od in pOrderBys)
                {
                    // Each OrderBy becomes "[Field] asc" or "[Field] desc" followed by a comma,
                    // and the Remove below drops the last comma. Example: Range ascending then
                    // SumScore descending gives "[Range] asc,[SumScore] desc".
                    sqlOrderBy.AppendFormat("[{0}] {1},", od.FieldName, od.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }

                sqlOrderBy.Remove(sqlOrderBy.Length - 1, 1);
            }
            else
            {
                // With no sort order the page is numbered by TID descending, so paging still has a
                // defined row order.
                sqlOrderBy.Append("[TID] desc");
            }
            // The filtered select is wrapped as a derived table and numbered with row_number()
            // into a column named ___rn. Load reads columns by name, so the extra column is
            // ignored.
            sql.Insert(0, "select * from (select row_number() over(order by " + sqlOrderBy.ToString() + ") as ___rn,* from (");
            // Keeps rows with size*index < ___rn <= size*(index+1). With page size 10 and index 2,
            // that is rows 21 through 30.
            sql.AppendFormat(" ) as t) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<MS72_ExamPaperInfo> result = new PagedQueryResult<MS72_ExamPaperInfo>();
            List<MS72_ExamPaperInfo> lst = new List<MS72_ExamPaperInfo>();

			using (SqlDataReader reader = (SqlDataReader)this.SQLHelper.ExecuteReader(sql.ToString()))
            {
				while (reader.Read())
                {
                    MS72_ExamPaperInfo instance;
                    MS72_ExamPaperDAO.Load(reader, out instance);
                    lst.Add(instance);
                }
            }

            result.Entities = lst.ToArray();

            //执行计数
            int iCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(sqlCount.ToString()));
            result.RowCount = iCount;

            //计算总页数
            int pageCount, iremainder;
            // Rounds the page count up. For 25 rows and page size 10, DivRem gives 2 remainder 5,
            // so PageCount becomes 3. A page size of 0 makes DivRem throw DivideByZeroException,
            // after the row query has already run.
            pageCount = Math.DivRem(iCount, pPageSize, out iremainder);
            result.PageCount = pageCount;
            if (iremainder > 0) result.PageCount++;

            return result;
        }
        /// <summary>
        /// 根据查询模型集合取得记录集
        /// </summary>
        public MS72_ExamPaperInfo[] QueryByEntity(MS72_ExamPaperInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Filters come only from the non-null properties of the sample entity. An entity with
            // nothing set returns every live row of the school.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.Query(whereConditions, pOrderBys);
        }

        /// <summary>
        /// 根据查询模型集合取得记录集
        /// </summary>
        public PagedQueryResult<MS72_ExamPaperInfo> PagedQueryByEntity(MS72_ExamPaperInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// Turns each non-null property of the sample into an equality condition on the column of
        /// the same name. SchoolID and IsDelete are never added because Query and PagedQuery
        /// already add them. A null sample throws NullReferenceException on the first property
        /// access.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS72_ExamPaperInfo pQueryEntity)
        {
            //Where条件
            List<EqualsCondition> lstWhereConditions = new List<EqualsCondition>();

			// TID is added as a plain equality, so a sample with TID set narrows the result to at
			// most one paper.
			if(pQueryEntity.TID!=null)
			{
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID});
			}
			if(pQueryEntity.CreateDateTime!=null)
			{
				//创建时间
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
			}
			if(pQueryEntity.CreatePersonID!=null)
			{
				//创建人
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
			}
			if(pQueryEntity.LastUpdateDateTime!=null)
			{
				//最后更新时间
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
			}
			if(pQueryEntity.LastUpdatePersonID!=null)
			{
				//最后更新人
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
			}
			if(pQueryEntity.TestName!=null)
			{
				//试卷名称
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "TestName", Value = pQueryEntity.TestName});
			}
			if(pQueryEntity.Range!=null)
			{
				//类型，菜单+练习or习题or微卷
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "Range", Value = pQueryEntity.Range});
			}
			if(pQueryEntity.Mode!=null)
			{
				//考试模式
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "Mode", Value = pQueryEntity.Mode});
			}
			if(pQueryEntity.Type!=null)
			{
				//试卷类型
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "Type", Value = pQueryEntity.Type});
			}
			if(pQueryEntity.QsNum!=null)
			{
				//题目数量
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "QsNum", Value = pQueryEntity.QsNum});
			}
			if(pQueryEntity.SumScore!=null)
			{
				//总分
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "SumScore", Value = pQueryEntity.SumScore});
			}
			if(pQueryEntity.WordNum!=null)
			{
				//单词数量，词汇所占分数
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "WordNum", Value = pQueryEntity.WordNum});
			}
			if(pQueryEntity.SentenceNum!=null)
			{
				//句子数量，语法分数
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "SentenceNum", Value = pQueryEntity.SentenceNum});
			}
			if(pQueryEntity.TalkNum!=null)
			{
				//口语题数量
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "TalkNum", Value = pQueryEntity.TalkNum});
			}
			if(pQueryEntity.EssayNum!=null)
			{
				//写作数量
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "EssayNum", Value = pQueryEntity.EssayNum});
			}
			if(pQueryEntity.IsEnabled!=null)
			{
				//是否启用
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "IsEnabled", Value = pQueryEntity.IsEnabled});
			}
			if(pQueryEntity.Content!=null)
			{
				//练习册练习训练的选题描述
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "Content", Value = pQueryEntity.Content});
			}
			if(pQueryEntity.ExamCode!=null)
			{
				//试卷编号
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "ExamCode", Value = pQueryEntity.ExamCode});
			}
			if(pQueryEntity.EditionType!=null)
			{
				//同步板块，目录，专题，微卷
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "EditionType", Value = pQueryEntity.EditionType});
			}
			if(pQueryEntity.IsUse!=null)
			{
				//微卷中的作业
	            lstWhereConditions.Add(new EqualsCondition() { FieldName = "IsUse", Value = pQueryEntity.IsUse});
			}


            // The order of the conditions follows the property order above. In PagedQuery they are
            // joined with "and", so every condition must hold.
            return lstWhereConditions.ToArray();
        }

        #endregion
        /// <summary>从IDataReader的当前位置加载实体
        /// </summary>
        public static void Load(IDataReader pReader, out MS72_ExamPaperInfo pInstance)
        {
            // A fresh entity is created for each row, and its persistence handle is attached
            // before any property is set.
            pInstance = new MS72_ExamPaperInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle(); //获取对象持久化操作句柄
            ((IEntity)pInstance).PersistenceHandle.Load();  //从此刻起，对此数据模型的操作都将被记录下来
			
			// A column that holds DBNull leaves the property at its default value; each column is
			// looked up by name, so the result set must contain every column read below.
			if (pReader["TID"] != System.DBNull.Value)
            {
                // The direct casts require the SQL column types to match: uniqueidentifier for
                // Guid, int for int?, datetime for DateTime? and character types for string. Any
                // other type throws InvalidCastException.
                pInstance.TID = (Guid?)pReader["TID"];
            }			
			if (pReader["SchoolID"] != System.DBNull.Value)
            {
                pInstance.SchoolID = (string)pReader["SchoolID"];
            }			
			if (pReader["CreateDateTime"] != System.DBNull.Value)
            {
                pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            }			
			if (pReader["CreatePersonID"] != System.DBNull.Value)
            {
                pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            }			
			if (pReader["LastUpdateDateTime"] != System.DBNull.Value)
            {
                pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            }			
			if (pReader["LastUpdatePersonID"] != System.DBNull.Value)
            {
                pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            }			
			if (pReader["IsDelete"] != System.DBNull.Value)
            {
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            }			
			if (pReader["TestName"] != System.DBNull.Value)
            {
                pInstance.TestName = (string)pReader["TestName"];
            }					
			if (pReader["Range"] != System.DBNull.Value)
            {
                pInstance.Range = (string)pReader["Range"];
            }					
			if (pReader["Mode"] != System.DBNull.Value)
            {
                pInstance.Mode = (string)pReader["Mode"];
            }					
			if (pReader["Type"] != System.DBNull.Value)
            {
                pInstance.Type = (string)pReader["Type"];
            }			
			if (pReader["QsNum"] != System.DBNull.Value)
            {
                pInstance.QsNum = (int?)pReader["QsNum"];
            }			
			if (pReader["SumScore"] != System.DBNull.Value)
            {
                pInstance.SumScore = (int?)pReader["SumScore"];
            }			
			if (pReader["WordNum"] != System.DBNull.Value)
            {
                pInstance.WordNum = (int?)pReader["WordNum"];
            }			
			if (pReader["SentenceNum"] != System.DBNull.Value)
            {
                pInstance.SentenceNum = (int?)pReader["SentenceNum"];
            }			
			if (pReader["TalkNum"] != System.DBNull.Value)
            {
                pInstance.TalkNum = (int?)pReader["TalkNum"];
            }			
			if (pReader["EssayNum"] != System.DBNull.Value)
            {
                pInstance.EssayNum = (int?)pReader["EssayNum"];
            }			
			if (pReader["IsEnabled"] != System.DBNull.Value)
            {
                pInstance.IsEnabled = (int?)pReader["IsEnabled"];
            }					
			if (pReader["Content"] != System.DBNull.Value)
            {
                pInstance.Content = (string)pReader["Content"];
            }					
			if (pReader["ExamCode"] != System.DBNull.Value)
            {
                pInstance.ExamCode = (string)pReader["ExamCode"];
            }					
			if (pReader["EditionType"] != System.DBNull.Value)
            {
                pInstance.EditionType = (string)pReader["EditionType"];
            }			
			if (pReader["IsUse"] != System.DBNull.Value)
            {
                pInstance.IsUse = (int?)pReader["IsUse"];
            }						
        }

        /// <summary>
        /// Soft-deletes one paper and its child rows in one batch. A null or empty ExamID returns
        /// without a database call.
        /// </summary>
        public void DeleteByExamID(string ExamID,IDbTransaction pTran)
        {
            if (string.IsNullOrEmpty(ExamID))
            {
                return;
            }

            StringBuilder sql = new StringBuilder();
            // The updates run in order from line images and options, through question details, to
            // the paper itself. Each child update only touches rows whose paper has this TID and
            // belongs to the current school. Unlike Delete, these statements set only IsDelete and
            // LastUpdateDateTime and leave LastUpdatePersonID unchanged.
            sql.Append(@" 
            ---删除连线题图片
            update TS72_03_ExamDetail_LineImgs set IsDelete=1,LastUpdateDateTime=GETDATE() 
            where DetailID in (select TID from TS72_01_ExamDetail where ExamID=@ExamID and ExamID in (select TID from MS72_ExamPaper where TID=@ExamID and SchoolID=@SchoolID))
            ---删除选择题选项
            update TS72_02_ExamDetail_Options set IsDelete=1,LastUpdateDateTime=GETDATE() 
            where DetailID in (select TID from TS72_01_ExamDetail where ExamID=@ExamID and ExamID in (select TID from MS72_ExamPaper where TID=@ExamID and SchoolID=@SchoolID))
            ---删除试卷题目详情
            update TS72_01_ExamDetail set IsDelete=1,LastUpdateDateTime=GETDATE() where ExamID=@ExamID and ExamID in (select TID from MS72_ExamPaper where TID=@ExamID and SchoolID=@SchoolID)
            ---删除试卷
            update MS72_ExamPaper set IsDelete=1,LastUpdateDateTime=GETDATE() where TID=@ExamID and SchoolID=@SchoolID  
            ");

            // ExamID is sent as varchar and compared with uniqueidentifier columns, so SQL Server
            // must convert it. The same two parameters serve all four statements.
            SqlParameter[] parameters = {
                new SqlParameter("@ExamID", SqlDbType.VarChar) { Value = ExamID },
                new SqlParameter("@SchoolID", SqlDbType.VarChar, 50) { Value = ((DALMERO.Infrastructure.Utility.App.BasicUserInfo)(this.CurrentUserInfo)).SchoolID } };
            // Passing a transaction lets the caller roll back all four updates together.
            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }
        }
    }
}
