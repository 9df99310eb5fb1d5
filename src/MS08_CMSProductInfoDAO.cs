/*
 * Reads and writes rows of the MS08_CMSProductInfo table, always scoped to the SchoolID of the
 * current user. Inserts stamp the school, audit columns and IsDelete=0 onto the passed entity.
 * Updates either overwrite every editable column or only the non-null ones. Deletes are soft: they
 * set IsDelete=1 and keep the row, and the read paths (except GetAll(true)) filter it out. Each
 * read turns rows into entities through the static Load mapper. Each write has an overload taking
 * an IDbTransaction, and passing null runs the statement on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
namespace DALMERO.DAL
{
    /// <summary>
    	/// MS08_CMSProductInfo
    /// </summary>
    public class MS08_CMSProductInfoDAO : BaseWSDAO, ICRUDable<MS08_CMSProductInfoInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS08_CMSProductInfoInfo>
    {
        /// <summary>
        /// CurrentUserInfo, handed to the base class here, supplies the SchoolID and PersonID that
        /// every method below uses for scoping and auditing.
        /// </summary>
        public MS08_CMSProductInfoDAO(WSUserInfo pUserInfo):base(pUserInfo){}

        #region Create

        public void Create(MS08_CMSProductInfoInfo pEntity)
        {
            // A null transaction makes the worker overload run the insert outside any transaction.
            Create(pEntity,null);
        }
        /// <summary>
        /// The caller's entity is modified in place, so after the call it holds the stamped school,
        /// times, person IDs and IsDelete=0. TID is not generated here; the caller must assign it
        /// before inserting.
        /// </summary>
        public void Create(MS08_CMSProductInfoInfo pEntity,IDbTransaction pTran)
        {
            if(pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			// Any SchoolID the caller set is discarded, so a new row always belongs to the current
			// user's school.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			// DateTime.Now is read twice, so CreateDateTime and LastUpdateDateTime can differ by a
			// few ticks on a new row.
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			pEntity.IsDelete = 0;
			StringBuilder builder=new StringBuilder();
			builder.Append("insert into [MS08_CMSProductInfo](");
			builder.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ProductID],[ProductName],[ProductPicUrl],[ProductType],[ProductClass],[ProductApply],[Classification1],[Classification2],[Classification3],[Classification4],[PurchasePrice],[ProductPrice],[ProductDuration],[ProductNotes],[ProductStatus],[SeriesID],[ProductMode])");
			builder.Append(" values (");
			builder.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ProductID,@ProductName,@ProductPicUrl,@ProductType,@ProductClass,@ProductApply,@Classification1,@Classification2,@Classification3,@Classification4,@PurchasePrice,@ProductPrice,@ProductDuration,@ProductNotes,@ProductStatus,@SeriesID,@ProductMode);");
			// The position of each parameter in this array must match the index used in the value
			// assignments below; moving one entry without the other binds values to the wrong
			// columns.
			SqlParameter[] parameters ={
new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
new SqlParameter("@IsDelete", SqlDbType.Int,4),
new SqlParameter("@ProductID", SqlDbType.VarChar,50),
new SqlParameter("@ProductName", SqlDbType.NVarChar,100),
new SqlParameter("@ProductPicUrl", SqlDbType.NVarChar,200),
new SqlParameter("@ProductType", SqlDbType.NVarChar,20),
new SqlParameter("@ProductClass", SqlDbType.NVarChar,100),
new SqlParameter("@ProductApply", SqlDbType.NVarChar,100),
new SqlParameter("@Classification1", SqlDbType.Int,4),
new SqlParameter("@Classification2", SqlDbType.Int,4),
new SqlParameter("@Classification3", SqlDbType.Int,4),
new SqlParameter("@Classification4", SqlDbType.Int,4),
new SqlParameter("@PurchasePrice", SqlDbType.Decimal,9),
new SqlParameter("@ProductPrice", SqlDbType.Decimal,9),
new SqlParameter("@ProductDuration", SqlDbType.Int,4),
new SqlParameter("@ProductNotes", SqlDbType.NVarChar,510),
new SqlParameter("@ProductStatus", SqlDbType.VarChar,10),
new SqlParameter("@SeriesID", SqlDbType.VarChar,50),
new SqlParameter("@ProductMode", SqlDbType.VarChar,100)			};
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.ProductID;
			parameters[8].Value = pEntity.ProductName;
			parameters[9].Value = pEntity.ProductPicUrl;
			parameters[10].Value = pEntity.ProductType;
			parameters[11].Value = pEntity.ProductClass;
			parameters[12].Value = pEntity.ProductApply;
			parameters[13].Value = pEntity.Classification1;
			parameters[14].Value = pEntity.Classification2;
			parameters[15].Value = pEntity.Classification3;
			parameters[16].Value = pEntity.Classification4;
			parameters[17].Value = pEntity.PurchasePrice;
			parameters[18].Value = pEntity.ProductPrice;
			parameters[19].Value = pEntity.ProductDuration;
			parameters[20].Value = pEntity.ProductNotes;
			parameters[21].Value = pEntity.ProductStatus;
			parameters[22].Value = pEntity.SeriesID;
			parameters[23].Value = pEntity.ProductMode;
			// A non-null transaction is cast to SqlTransaction, so any other IDbTransaction
			// implementation throws InvalidCastException before the insert runs.
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, builder.ToString(), parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, builder.ToString(), parameters);
			}
        }

        #endregion

		#region Get

        /// <summary>
        /// A null ID returns null without touching the database. A row that does not exist, is
        /// soft-deleted or belongs to another school also yields null, because the query requires
        /// IsDelete=0 and the current SchoolID.
        /// </summary>
        public MS08_CMSProductInfoInfo GetByID(Guid? pID)
        {
            if(pID == null)
            {
                return null;
            }
            // A Guid's default string form is what the quoted literal in the query compares
            // against the uniqueidentifier column.
            string v_ID = pID.ToString();
            StringBuilder builder = new StringBuilder();
			
 			builder.AppendFormat("select * from [MS08_CMSProductInfo] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", v_ID,CurrentUserInfo.SchoolID);
            
            MS08_CMSProductInfoInfo entity = null;

            // The using block disposes the reader, and with it whatever SQLHelper opened for it,
            // even if Load throws on a row.
            using (SqlDataReader reader = SQLHelper.ExecuteReader(builder.ToString()))
            {
                // The break makes this loop act as an "if": only the first row is mapped, even if
                // more rows match.
                while (reader.Read())
                {
                    Load(reader, out entity);
                    break;
                }
            }

            return entity;
        }


        /// <summary>
        /// The object key is unboxed to Guid?; a boxed Guid or null works, while a key of any other
        /// type throws InvalidCastException.
        /// </summary>
        MS08_CMSProductInfoInfo ICRUDable<MS08_CMSProductInfoInfo>.GetByID(object pID)
        {
            Guid? v_ID = (Guid?)pID;
            return this.GetByID(v_ID);
        }

        /// <summary>
        /// True drops only the IsDelete filter, so soft-deleted rows are returned but rows of other
        /// schools never are. No ORDER BY is added, so the row order is whatever the server
        /// returns.
        /// </summary>
        public MS08_CMSProductInfoInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder builder = new StringBuilder();
			
			if(pIncludeDeleted)
            {
 				// The "1=1" keeps both branches the same shape, so the SchoolID clause can always
 				// start with "and".
 				builder.AppendFormat("select * from [MS08_CMSProductInfo] where 1=1  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
			}
			else
            {
 				builder.AppendFormat("select * from [MS08_CMSProductInfo] where IsDelete=0  and SchoolID='{0}'", CurrentUserInfo.SchoolID);
            }
            List<MS08_CMSProductInfoInfo> entities = new List<MS08_CMSProductInfoInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(builder.ToString()))
            {
                while (reader.Read())
                {
                    MS08_CMSProductInfoInfo entity;
                    Load(reader, out entity);
                    entities.Add(entity);
                }
            }
            // When no row matches, the result is an empty array, not null.
            return entities.ToArray();
        }

        public MS08_CMSProductInfoInfo[] GetAll()
        {
            // The parameterless form hides soft-deleted rows.
            return this.GetAll(false);
        }
		#endregion

		#region Update

        /// <summary>
        /// Every editable column is written from the entity whether or not its property was set, so
        /// an unset property replaces the stored value. UpdateNotNull leaves such columns alone.
        /// CreateDateTime, CreatePersonID and IsDelete are not in the SET list, so this method
        /// cannot restore a soft-deleted row. Only a row with this TID in the current school is
        /// affected; a mismatch changes nothing and raises no error, because the affected-row count
        /// is ignored.
        /// </summary>
        public void Update(MS08_CMSProductInfoInfo pEntity,IDbTransaction pTran)
        {
            if(pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			
			// SchoolID is overwritten before it is bound, so the WHERE clause targets the current
			// school regardless of what the caller loaded.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			StringBuilder builder=new StringBuilder();
			builder.Append("update [MS08_CMSProductInfo] set ");			builder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ProductID]=@ProductID,[ProductName]=@ProductName,[ProductPicUrl]=@ProductPicUrl,[ProductType]=@ProductType,[ProductClass]=@ProductClass,[ProductApply]=@ProductApply,[Classification1]=@Classification1,[Classification2]=@Classification2,[Classification3]=@Classification3,[Classification4]=@Classification4,[PurchasePrice]=@PurchasePrice,[ProductPrice]=@ProductPrice,[ProductDuration]=@ProductDuration,[ProductNotes]=@ProductNotes,[ProductStatus]=@ProductStatus,[SeriesID]=@SeriesID,[ProductMode]=@ProductMode");
			// The nineteen SET parameters come first and @TID and @SchoolID last, at indexes 19
			// and 20; the assignments below rely on exactly this order.
			builder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");			SqlParameter[] parameters ={
new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
new SqlParameter("@ProductID", SqlDbType.VarChar,50),
new SqlParameter("@ProductName", SqlDbType.NVarChar,100),
new SqlParameter("@ProductPicUrl", SqlDbType.NVarChar,200),
new SqlParameter("@ProductType", SqlDbType.NVarChar,20),
new SqlParameter("@ProductClass", SqlDbType.NVarChar,100),
new SqlParameter("@ProductApply", SqlDbType.NVarChar,100),
new SqlParameter("@Classification1", SqlDbType.Int,4),
new SqlParameter("@Classification2", SqlDbType.Int,4),
new SqlParameter("@Classification3", SqlDbType.Int,4),
new SqlParameter("@Classification4", SqlDbType.Int,4),
new SqlParameter("@PurchasePrice", SqlDbType.Decimal,9),
new SqlParameter("@ProductPrice", SqlDbType.Decimal,9),
new SqlParameter("@ProductDuration", SqlDbType.Int,4),
new SqlParameter("@ProductNotes", SqlDbType.NVarChar,510),
new SqlParameter("@ProductStatus", SqlDbType.VarChar,10),
new SqlParameter("@SeriesID", SqlDbType.VarChar,50),
new SqlParameter("@ProductMode", SqlDbType.VarChar,100),				
new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.ProductID;
			parameters[3].Value = pEntity.ProductName;
			parameters[4].Value = pEntity.ProductPicUrl;
			parameters[5].Value = pEntity.ProductType;
			parameters[6].Value = pEntity.ProductClass;
			parameters[7].Value = pEntity.ProductApply;
			parameters[8].Value = pEntity.Classification1;
			parameters[9].Value = pEntity.Classification2;
			parameters[10].Value = pEntity.Classification3;
			parameters[11].Value = pEntity.Classification4;
			parameters[12].Value = pEntity.PurchasePrice;
			parameters[13].Value = pEntity.ProductPrice;
			parameters[14].Value = pEntity.ProductDuration;
			parameters[15].Value = pEntity.ProductNotes;
			parameters[16].Value = pEntity.ProductStatus;
			parameters[17].Value = pEntity.SeriesID;
			// TID and SchoolID fill the two trailing WHERE parameters; a change to the SET list
			// shifts these indexes.
			parameters[18].Value = pEntity.ProductMode;			parameters[19].Value = pEntity.TID;			parameters[20].Value = pEntity.SchoolID;
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, builder.ToString(), parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, builder.ToString(), parameters);
			}
			        }
        public void Update(MS08_CMSProductInfoInfo pEntity)
        {
			// A null transaction runs the update on its own.
			Update(pEntity,null);
        }

        public void UpdateNotNull(MS08_CMSProductInfoInfo pEntity,IDbTransaction pTran)
        {
            if(pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
			// The audit values are stamped before the checks below, so they take part in the
			// clause like any other non-null property.
			pEntity.SchoolID = CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
			// This flag records whether at least one "column=@param," fragment was appended; the
			// trailing-comma removal below depends on that.
			bool v_HasAnySet = false;
			List<SqlParameter> paras = new List<SqlParameter>();
 			StringBuilder builder = new StringBuilder();
            builder.Append("update [MS08_CMSProductInfo] set ");
			// Each block below follows the same pattern: append the assignment with a trailing
			// comma, add a matching typed parameter and set the flag. A new column needs all three
			// steps.
			if(pEntity.LastUpdateDateTime != null)
			{
				builder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter p = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
				p.Value = pEntity.LastUpdateDateTime;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.LastUpdatePersonID != null)
			{
				builder.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter p = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
				p.Value = pEntity.LastUpdatePersonID;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.ProductID != null)
			{
				builder.Append("[ProductID]=@ProductID,");
				SqlParameter p = new SqlParameter("@ProductID", SqlDbType.VarChar,50);
				p.Value = pEntity.ProductID;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.ProductName != null)
			{
				builder.Append("[ProductName]=@ProductName,");
				SqlParameter p = new SqlParameter("@ProductName", SqlDbType.NVarChar,100);
				p.Value = pEntity.ProductName;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.ProductPicUrl != null)
			{
				builder.Append("[ProductPicUrl]=@ProductPicUrl,");
				SqlParameter p = new SqlParameter("@ProductPicUrl", SqlDbType.NVarChar,200);
				p.Value = pEntity.ProductPicUrl;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.ProductType != null)
			{
				builder.Append("[ProductType]=@ProductType,");
				SqlParameter p = new SqlParameter("@ProductType", SqlDbType.NVarChar,20);
				p.Value = pEntity.ProductType;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.ProductClass != null)
			{
				builder.Append("[ProductClass]=@ProductClass,");
				SqlParameter p = new SqlParameter("@ProductClass", SqlDbType.NVarChar,100);
				p.Value = pEntity.ProductClass;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.ProductApply != null)
			{
				builder.Append("[ProductApply]=@ProductApply,");
				SqlParameter p = new SqlParameter("@ProductApply", SqlDbType.NVarChar,100);
				p.Value = pEntity.ProductApply;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.Classification1 != null)
			{
				builder.Append("[Classification1]=@Classification1,");
				SqlParameter p = new SqlParameter("@Classification1", SqlDbType.Int,4);
				p.Value = pEntity.Classification1;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.Classification2 != null)
			{
				builder.Append("[Classification2]=@Classification2,");
				SqlParameter p = new SqlParameter("@Classification2", SqlDbType.Int,4);
				p.Value = pEntity.Classification2;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.Classification3 != null)
			{
				builder.Append("[Classification3]=@Classification3,");
				SqlParameter p = new SqlParameter("@Classification3", SqlDbType.Int,4);
				p.Value = pEntity.Classification3;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.Classification4 != null)
			{
				builder.Append("[Classification4]=@Classification4,");
				SqlParameter p = new SqlParameter("@Classification4", SqlDbType.Int,4);
				p.Value = pEntity.Classification4;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.PurchasePrice != null)
			{
				builder.Append("[PurchasePrice]=@PurchasePrice,");
				SqlParameter p = new SqlParameter("@PurchasePrice", SqlDbType.Decimal,9);
				p.Value = pEntity.PurchasePrice;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.ProductPrice != null)
			{
				builder.Append("[ProductPrice]=@ProductPrice,");
				SqlParameter p = new SqlParameter("@ProductPrice", SqlDbType.Decimal,9);
				p.Value = pEntity.ProductPrice;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.ProductDuration != null)
			{
				builder.Append("[ProductDuration]=@ProductDuration,");
				SqlParameter p = new SqlParameter("@ProductDuration", SqlDbType.Int,4);
				p.Value = pEntity.ProductDuration;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.ProductNotes != null)
			{
				builder.Append("[ProductNotes]=@ProductNotes,");
				SqlParameter p = new SqlParameter("@ProductNotes", SqlDbType.NVarChar,510);
				p.Value = pEntity.ProductNotes;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.ProductStatus != null)
			{
				builder.Append("[ProductStatus]=@ProductStatus,");
				SqlParameter p = new SqlParameter("@ProductStatus", SqlDbType.VarChar,10);
				p.Value = pEntity.ProductStatus;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.SeriesID != null)
			{
				builder.Append("[SeriesID]=@SeriesID,");
				SqlParameter p = new SqlParameter("@SeriesID", SqlDbType.VarChar,50);
				p.Value = pEntity.SeriesID;
				paras.Add(p);
				v_HasAnySet = true;
			}
			if(pEntity.ProductMode != null)
			{
				builder.Append("[ProductMode]=@ProductMode,");
				SqlParameter p = new SqlParameter("@ProductMode", SqlDbType.VarChar,100);
				p.Value = pEntity.ProductMode;
				paras.Add(p);
				v_HasAnySet = true;
			}
 			// With nothing to set, the method returns without running any SQL, since "update ...
 			// set where" would not be valid.
 			if(!v_HasAnySet)
            {
                return;
            }
			
			// Dropping the last character removes the comma left by the final appended fragment.
			// This is only correct because the flag check above guarantees at least one fragment
			// exists.
			builder.Remove(builder.Length - 1,1);			builder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");			SqlParameter parameter_TID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
			parameter_TID.Value = pEntity.TID;
			paras.Add(parameter_TID);
			SqlParameter parameter_SchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
			// The school filter is bound from CurrentUserInfo, and a null SchoolID is sent as an
			// empty string instead of leaving the parameter without a value.
			parameter_SchoolID.Value = (object)CurrentUserInfo.SchoolID ?? string.Empty;
			paras.Add(parameter_SchoolID);
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, builder.ToString(),paras.ToArray());
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, builder.ToString(),paras.ToArray());
			}
			        }
        public void UpdateNotNull(MS08_CMSProductInfoInfo pEntity)
        {
			// A null transaction runs the update on its own.
			UpdateNotNull(pEntity,null);
        }

		#endregion

		#region Delete

        public void Delete(MS08_CMSProductInfoInfo pEntity)
        {
			// A null transaction runs the soft delete on its own.
			Delete(pEntity,null);
        }
        /// <summary>
        /// A null entity, or one whose TID is null, is rejected with an exception before any SQL
        /// runs. A valid entity is handed on to the Guid? overload.
        /// </summary>
        public void Delete(MS08_CMSProductInfoInfo pEntity,IDbTransaction pTran)
        {
            if(pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            if(pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            Delete(pEntity.TID,pTran);
        }
		
        /// <summary>
        /// Soft delete: the row stays in the table with IsDelete=1, and the audit columns are
        /// refreshed. A null ID returns silently. The timestamp comes from the server's getdate(),
        /// not from the application clock used by Create and Update.
        /// </summary>
        public void Delete(Guid? pID,IDbTransaction pTran)
        {
 			if(pID == null)
            {
                return;
            }
			
			StringBuilder builder = new StringBuilder();
			
			// The school filter means an ID belonging to another school leaves that row untouched.
			builder.AppendFormat("update [MS08_CMSProductInfo] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			// Parameters are matched by name here, so their order in the array does not matter.
			SqlParameter[] parameters ={
new SqlParameter() {
 ParameterName="@LastUpdatePersonID", 
 SqlDbType=SqlDbType.NVarChar, 
 Size=50, 
 Value=CurrentUserInfo.PersonID},
new SqlParameter() {
 ParameterName="@SchoolID", 
 SqlDbType=SqlDbType.VarChar, 
 Size = 50,
 Value = CurrentUserInfo.SchoolID},
				 new SqlParameter() {
                	ParameterName="@TID", 
					SqlDbType=SqlDbType.UniqueIdentifier, 
					Size=16, 
                	Value=pID}};
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, builder.ToString(), parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, builder.ToString(), parameters);
			}
        }

        void ICRUDable<MS08_CMSProductInfoInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // The object key is unboxed to Guid?; a key of any other type throws
            // InvalidCastException.
            Guid? v_ID = (Guid?)pID;
            this.Delete(v_ID, pTran);
        }


        /// <summary>
        /// Every element is checked before any SQL runs, so a null element in the middle stops the
        /// whole batch. The array itself must not be null, because its Length is read first.
        /// Entities whose TID is null are not rejected here and are passed along in the ID array.
        /// </summary>
        public void Delete(MS08_CMSProductInfoInfo[] pEntities, IDbTransaction pTran)
        {
            Guid?[] v_IDS = new Guid?[pEntities.Length];
            for(int i=0;i<pEntities.Length;i++)
            {
                if(pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                v_IDS[i] = pEntities[i].TID;
            }
            // All IDs go to the array overload, so the batch is soft-deleted by one statement.
            this.Delete(v_IDS,pTran);
        }

        public void Delete(MS08_CMSProductInfoInfo[] pEntities)
        {
            // A null transaction runs the batch delete on its own.
            this.Delete(pEntities, null);
        }

        public void Delete(Guid?[] pIDs)
        {
            // A null transaction runs the batch delete on its own.
            this.Delete(pIDs,null);
        }
		
        public void Delete(Guid?[] pIDs,IDbTransaction pTran)
        {
 			if(pIDs == null || pIDs.Length == 0)
            {
                return;
            }
			
			StringBuilder v_builderIn = new StringBuilder();
			// Each ID is quoted and followed by a comma; the final comma is cut off when the IN
			// list is inserted.
			foreach(Guid? v_ID in pIDs)
			{
				 v_builderIn.AppendFormat("'{0}',",v_ID.ToString());
			}
			
			StringBuilder builder = new StringBuilder();
			builder.Append("update [MS08_CMSProductInfo] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ");
            // The Substring that drops the last comma relies on the non-empty check above; an
            // empty list would make the length negative.
            builder.Append(" where [TID] in (" + v_builderIn.ToString().Substring(0, v_builderIn.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
			SqlParameter[] parameters ={
new SqlParameter() {
 ParameterName="@LastUpdatePersonID", 
 SqlDbType=SqlDbType.NVarChar, 
 Size=50, 
 Value=CurrentUserInfo.PersonID},
new SqlParameter() {
 ParameterName="@SchoolID", 
 SqlDbType=SqlDbType.VarChar, 
 Size = 50,
 Value = CurrentUserInfo.SchoolID}};
			if (pTran != null)
			{
				SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, builder.ToString(), parameters);
			}
			else
			{
				SQLHelper.ExecuteNonQuery(CommandType.Text, builder.ToString(), parameters);
			}
		}

        void ICRUDable<MS08_CMSProductInfoInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast unboxes each element to Guid?; an element of any other type throws
            // InvalidCastException while ToArray enumerates.
            Guid?[] v_IDS = pIDs.Cast<Guid?>().ToArray();
            this.Delete(v_IDS, pTran);
        }

        void ICRUDable<MS08_CMSProductInfoInfo>.Delete(object[] pIDs)
        {
            // This does the same conversion as the transactional form, then runs without a
            // transaction.
            Guid?[] v_IDS = pIDs.Cast<Guid?>().ToArray();
            this.Delete(v_IDS, null);
		}

		#endregion

		#region Query

        #region IQueryable Members

        /// <summary>
        /// The base filter always restricts the results to non-deleted rows of the current school.
        /// Whatever WHERE and ORDER BY fragments SQLUtil produces for the given conditions and sort
        /// order are appended after it. The base text ends with a space so that the appended
        /// fragments are separated from it.
        /// </summary>
        public MS08_CMSProductInfoInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            StringBuilder builder = new StringBuilder();
			
			builder.AppendFormat("select * from [MS08_CMSProductInfo] where [IsDelete]=0 and [SchoolID]='{0}' ", CurrentUserInfo.SchoolID);
            builder.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            builder.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<MS08_CMSProductInfoInfo> entities = new List<MS08_CMSProductInfoInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(builder.ToString()))
            {
                while (reader.Read())
                {
                    MS08_CMSProductInfoInfo entity;
                    Load(reader, out entity);
                    entities.Add(entity);
                }
            }
            // An empty result is an empty array, not null.
            return entities.ToArray();
        }
        /// <summary>
        /// Runs two statements with the same filters: one selects the requested page and one counts
        /// all matching rows. The page index is zero-based. With pPageSize=10 and
        /// pCurrentPageIndex=2, rows numbered 21 through 30 are returned. pPageSize must be greater
        /// than zero, or the page-count division throws DivideByZeroException.
        /// </summary>
        public PagedQueryResult<MS08_CMSProductInfoInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder orderBuilder = new StringBuilder();
			StringBuilder v_SBODERBY = new StringBuilder();
            builder.AppendFormat("select * from [MS08_CMSProductInfo]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);
			v_SBODERBY.AppendFormat("select count(1) from [MS08_CMSProductInfo]  where [IsDelete]=0 and [SchoolID]='{0}'  ", CurrentUserInfo.SchoolID);			
			// Each condition is appended to both the page query and the count query, so RowCount
			// reflects the same filter as the returned rows. A null array simply adds no
			// conditions.
			if(pWhereConditions != null)
			{
				foreach(IWhereCondition v_where in pWhereConditions)
				{
					builder.AppendFormat(" and {0}", v_where.GetExpression());
					v_SBODERBY.AppendFormat(" and {0}", v_where.GetExpression());
				}
			}
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy v_order in pOrderBys)
                {
                    // Field names are wrapped in brackets, with any "]" doubled so the name stays
                    // inside the bracket quoting. A null name becomes empty, and every direction
                    // other than Asc sorts descending.
                    orderBuilder.AppendFormat("[{0}] {1},", (v_order.FieldName ?? string.Empty).Replace("]", "]]"), (v_order.Direction == OrderByDirections.Asc) ? "asc" : "desc");
                }
                // This removes the comma after the last sort term; the Length check above ensures
                // at least one term exists.
                orderBuilder.Remove(orderBuilder.Length - 1, 1);
            } else {
				// Without a sort order, rows are numbered by TID descending, because ROW_NUMBER
				// requires an ORDER BY.
				orderBuilder.AppendFormat("[TID] desc");
			}
			// The replacement is limited to the first 8 characters, so only the leading "select *"
			// is rewritten. The filtered query becomes a derived table that adds a ___rn row
			// number, for example "select * from (select row_number() over(order by [TID] desc) as
			// ___rn,* from [MS08_CMSProductInfo] where ...".
			builder.Replace("select *", "select * from (select row_number() over(order by " + orderBuilder + ") as ___rn,*", 0, 8);
			// This closes the derived table and keeps rows whose number is in (size*index,
			// size*(index+1)]. The extra ___rn column does no harm, because Load reads columns by
			// name.
			builder.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}" ,(pPageSize*pCurrentPageIndex), (pPageSize*(pCurrentPageIndex+1)));

            PagedQueryResult<MS08_CMSProductInfoInfo> v_result = new PagedQueryResult<MS08_CMSProductInfoInfo>();
            List<MS08_CMSProductInfoInfo> entities = new List<MS08_CMSProductInfoInfo>();

            using (SqlDataReader reader = SQLHelper.ExecuteReader(builder.ToString()))
            {
                while (reader.Read())
                {
                    MS08_CMSProductInfoInfo entity;
                    Load(reader, out entity);
                    entities.Add(entity);
                }
            }
            v_result.Entities = entities.ToArray();
			//获取记录总数			
			int v_rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(v_SBODERBY.ToString()));
			v_result.RowCount = v_rowCount;
			
			//计算页数			
			int v_pageCount=0;
			int v_remainder;
			// Page count rounds up: 25 rows with a page size of 10 give a quotient of 2 and a
			// remainder of 5, so PageCount is 3. With 0 rows, PageCount is 0.
			v_pageCount = Math.DivRem(v_rowCount, pPageSize,out v_remainder);
			v_result.PageCount = v_pageCount;
			if(v_remainder > 0)
			{
				v_result.PageCount = v_pageCount + 1;
			}
            return v_result;
        }
        #endregion

		#region 根据主表实体查询子表数据Query

		/// <summary>
        /// 根据主表实体查询子表数据Query
        /// </summary>
        public MS08_CMSProductInfoInfo[] QueryByEntity(MS08_CMSProductInfoInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // The entity's non-null properties become equality conditions; deletion and school
            // scoping are added by Query itself.
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);           
            return this.Query(whereConditions, pOrderBys);
        }
        /// <summary>
        /// 根据主表实体查询子表数据PagedQuery
        /// </summary>
        public PagedQueryResult<MS08_CMSProductInfoInfo> PagedQueryByEntity(MS08_CMSProductInfoInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // This does the same as QueryByEntity, but the conditions go to PagedQuery, which
            // joins each one with " and ".
            IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        #endregion

        /// <summary>
        /// pQueryEntity must not be null, because its properties are read directly. Each non-null
        /// property adds one EqualsCondition, and the query methods AND these together. An entity
        /// with every property null yields an empty array, which matches all non-deleted rows of
        /// the school. SchoolID and IsDelete are not turned into conditions, because every query
        /// already filters on them.
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(MS08_CMSProductInfoInfo pQueryEntity)
        {
            List<EqualsCondition> wheres = new List<EqualsCondition>();
			if(pQueryEntity.TID != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="TID", Value = pQueryEntity.TID});
			}
			if(pQueryEntity.CreateDateTime != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="CreateDateTime", Value = pQueryEntity.CreateDateTime});
			}
			if(pQueryEntity.CreatePersonID != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="CreatePersonID", Value = pQueryEntity.CreatePersonID});
			}
			if(pQueryEntity.LastUpdateDateTime != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
			}
			if(pQueryEntity.LastUpdatePersonID != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
			}
			if(pQueryEntity.ProductID != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="ProductID", Value = pQueryEntity.ProductID});
			}
			if(pQueryEntity.ProductName != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="ProductName", Value = pQueryEntity.ProductName});
			}
			if(pQueryEntity.ProductPicUrl != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="ProductPicUrl", Value = pQueryEntity.ProductPicUrl});
			}
			if(pQueryEntity.ProductType != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="ProductType", Value = pQueryEntity.ProductType});
			}
			if(pQueryEntity.ProductClass != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="ProductClass", Value = pQueryEntity.ProductClass});
			}
			if(pQueryEntity.ProductApply != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="ProductApply", Value = pQueryEntity.ProductApply});
			}
			if(pQueryEntity.Classification1 != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="Classification1", Value = pQueryEntity.Classification1});
			}
			if(pQueryEntity.Classification2 != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="Classification2", Value = pQueryEntity.Classification2});
			}
			if(pQueryEntity.Classification3 != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="Classification3", Value = pQueryEntity.Classification3});
			}
			if(pQueryEntity.Classification4 != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="Classification4", Value = pQueryEntity.Classification4});
			}
			if(pQueryEntity.PurchasePrice != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="PurchasePrice", Value = pQueryEntity.PurchasePrice});
			}
			if(pQueryEntity.ProductPrice != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="ProductPrice", Value = pQueryEntity.ProductPrice});
			}
			if(pQueryEntity.ProductDuration != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="ProductDuration", Value = pQueryEntity.ProductDuration});
			}
			if(pQueryEntity.ProductNotes != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="ProductNotes", Value = pQueryEntity.ProductNotes});
			}
			if(pQueryEntity.ProductStatus != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="ProductStatus", Value = pQueryEntity.ProductStatus});
			}
			if(pQueryEntity.SeriesID != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="SeriesID", Value = pQueryEntity.SeriesID});
			}
			if(pQueryEntity.ProductMode != null)
			{
				wheres.Add(new EqualsCondition() { FieldName="ProductMode", Value = pQueryEntity.ProductMode});
			}
            // The list is typed as EqualsCondition, and the array conversion returns it as
            // IWhereCondition[].
            return wheres.ToArray();
        }

		#endregion

		#region Load

        /// <summary>
        /// Builds a new entity from the reader's current row and attaches a fresh PersistenceHandle
        /// before the fields are filled. Columns are read by name, so column order and extra
        /// columns such as ___rn do not matter. A database NULL leaves the property at its default.
        /// Each cast assumes the column's SQL type matches the property (uniqueidentifier,
        /// varchar/nvarchar, datetime, int, decimal), or InvalidCastException is thrown.
        /// </summary>
        public static void Load(IDataReader pReader, out MS08_CMSProductInfoInfo pInstance)
        {
            pInstance = new MS08_CMSProductInfoInfo();
			((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
			((IEntity)pInstance).PersistenceHandle.Load();
			
			if(pReader["TID"] != DBNull.Value)
			{
				// A boxed Guid unboxes directly to Guid?, so no conversion call is needed.
				pInstance.TID = (Guid?)pReader["TID"];			}
			if(pReader["SchoolID"] != DBNull.Value)
			{
				pInstance.SchoolID = (string)pReader["SchoolID"];			}
			if(pReader["CreateDateTime"] != DBNull.Value)
			{
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];			}
			if(pReader["CreatePersonID"] != DBNull.Value)
			{
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];			}
			if(pReader["LastUpdateDateTime"] != DBNull.Value)
			{
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];			}
			if(pReader["LastUpdatePersonID"] != DBNull.Value)
			{
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];			}
			if(pReader["IsDelete"] != DBNull.Value)
			{
				// IsDelete is read back even though the read queries other than GetAll(true) only
				// return rows where it is 0.
				pInstance.IsDelete = (int?)pReader["IsDelete"];			}
			if(pReader["ProductID"] != DBNull.Value)
			{
				pInstance.ProductID = (string)pReader["ProductID"];			}
			if(pReader["ProductName"] != DBNull.Value)
			{
				pInstance.ProductName = (string)pReader["ProductName"];			}
			if(pReader["ProductPicUrl"] != DBNull.Value)
			{
				pInstance.ProductPicUrl = (string)pReader["ProductPicUrl"];			}
			if(pReader["ProductType"] != DBNull.Value)
			{
				pInstance.ProductType = (string)pReader["ProductType"];			}
			if(pReader["ProductClass"] != DBNull.Value)
			{
				pInstance.ProductClass = (string)pReader["ProductClass"];			}
			if(pReader["ProductApply"] != DBNull.Value)
			{
				pInstance.ProductApply = (string)pReader["ProductApply"];			}
			if(pReader["Classification1"] != DBNull.Value)
			{
				pInstance.Classification1 = (int?)pReader["Classification1"];			}
			if(pReader["Classification2"] != DBNull.Value)
			{
				pInstance.Classification2 = (int?)pReader["Classification2"];			}
			if(pReader["Classification3"] != DBNull.Value)
			{
				pInstance.Classification3 = (int?)pReader["Classification3"];			}
			if(pReader["Classification4"] != DBNull.Value)
			{
				pInstance.Classification4 = (int?)pReader["Classification4"];			}
			if(pReader["PurchasePrice"] != DBNull.Value)
			{
				// The decimal columns unbox to decimal?; a column of any other numeric SQL type
				// would make this cast throw.
				pInstance.PurchasePrice = (decimal?)pReader["PurchasePrice"];			}
			if(pReader["ProductPrice"] != DBNull.Value)
			{
				pInstance.ProductPrice = (decimal?)pReader["ProductPrice"];			}
			if(pReader["ProductDuration"] != DBNull.Value)
			{
				pInstance.ProductDuration = (int?)pReader["ProductDuration"];			}
			if(pReader["ProductNotes"] != DBNull.Value)
			{
				pInstance.ProductNotes = (string)pReader["ProductNotes"];			}
			if(pReader["ProductStatus"] != DBNull.Value)
			{
				pInstance.ProductStatus = (string)pReader["ProductStatus"];			}
			if(pReader["SeriesID"] != DBNull.Value)
			{
				pInstance.SeriesID = (string)pReader["SeriesID"];			}
			if(pReader["ProductMode"] != DBNull.Value)
			{
				// This is the last column mapped; a column added to the table needs a matching
				// block here and in Create, Update, UpdateNotNull and GetWhereConditionByEntity.
				pInstance.ProductMode = (string)pReader["ProductMode"];			}
		}

		#endregion
	}
}
