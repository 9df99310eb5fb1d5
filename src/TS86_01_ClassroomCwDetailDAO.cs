/*
 * Reads and writes rows of the TS86_01_ClassroomCwDetail table on SQL Server, and every query or
 * command it builds either filters on or sets SchoolID from the current user held in
 * CurrentUserInfo. Create, Update and UpdateNotNull send parameterized statements through
 * SQLHelper, inside the caller's SqlTransaction when one is given. Deletes are soft: they set
 * IsDelete to 1 and stamp the update columns, and the reads then hide those rows. GetByID, GetAll,
 * Query and PagedQuery build SELECT text and pass each row to the static Load method, which maps
 * the columns by name onto a new entity. Overloads without a transaction pass null, and the
 * explicit interface members cast object keys to Guid? before forwarding to the typed methods.
 */
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;

using DALMERO.Entity;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
    /// <summary>
    /// CurrentUserInfo is not declared in this class. It supplies the SchoolID that scopes every
    /// statement and the PersonID that is stamped into the audit columns, so each instance works
    /// for exactly one user and school.
    /// </summary>
    public class TS86_01_ClassroomCwDetailDAO : BaseWSDAO, ICRUDable<TS86_01_ClassroomCwDetailInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS86_01_ClassroomCwDetailInfo>
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="pUserInfo">用户信息</param>
        public TS86_01_ClassroomCwDetailDAO(WSUserInfo pUserInfo) : base(pUserInfo) { }

        #region ICRUDable成员

        /// <summary>
        /// 创建一个新的实体
        /// </summary>
        /// <param name="pEntity">实体类</param>
        public void Create(TS86_01_ClassroomCwDetailInfo pEntity)
        {
            // A null transaction makes the two-argument overload call the SQLHelper variant that
            // takes no SqlTransaction.
            this.Create(pEntity, null);
        }

        /// <summary>
        /// 创建一个新的实体
        /// </summary>
        /// <param name="pEntity">实体类</param>
        /// <param name="pTran">事务</param>
        public void Create(TS86_01_ClassroomCwDetailInfo pEntity, IDbTransaction pTran)
        {
            // The check runs before any property is changed, so a null argument leaves nothing
            // half-stamped.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // Whatever the caller set in the audit fields is overwritten here. SchoolID comes from
            // the current user, and both timestamps come from the application clock through
            // separate DateTime.Now calls, so they can differ slightly. IsDelete is forced to 0 so
            // that the new row passes the IsDelete=0 filters of the reads. TID is not generated
            // here, so the caller must supply it.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.CreateDateTime = System.DateTime.Now;
            pEntity.CreatePersonID = CurrentUserInfo.PersonID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;
            pEntity.IsDelete = 0;
			
            // The column list and the values list are matched by parameter name. Their order in
            // the text does not matter, but every @name here must have a matching entry in
            // lParameters.
            StringBuilder lSqlBuilder = new StringBuilder();
            lSqlBuilder.Append("insert into [TS86_01_ClassroomCwDetail](");
            lSqlBuilder.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[RoomID],[ModelID],[Title],[Describe],[ImgUrl],[FileUrl],[FileName],[PKType],[PKMode],[TestCode],[RM1],[RM2],[RM3],[RM4],[sort])");
            lSqlBuilder.Append(" values (");
            lSqlBuilder.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@RoomID,@ModelID,@Title,@Describe,@ImgUrl,@FileUrl,@FileName,@PKType,@PKMode,@TestCode,@RM1,@RM2,@RM3,@RM4,@sort);");


// The position of each parameter in this array is the index used by the value assignments below.
// The sizes declare the column widths sent to SQL Server, for example 1500 for Describe and 500
// for the URL and RM fields.
SqlParameter[] lParameters = new SqlParameter[]
{
                        new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16), 
			new SqlParameter("@SchoolID",SqlDbType.VarChar,50), 
			new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8), 
			new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50), 
			new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8), 
			new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50), 
			new SqlParameter("@IsDelete",SqlDbType.Int,4), 
			new SqlParameter("@RoomID",SqlDbType.VarChar,50), 
			new SqlParameter("@ModelID",SqlDbType.VarChar,50), 
			new SqlParameter("@Title",SqlDbType.VarChar,500), 
			new SqlParameter("@Describe",SqlDbType.VarChar,1500), 
			new SqlParameter("@ImgUrl",SqlDbType.VarChar,500), 
			new SqlParameter("@FileUrl",SqlDbType.VarChar,500), 
			new SqlParameter("@FileName",SqlDbType.VarChar,500), 
			new SqlParameter("@PKType",SqlDbType.VarChar,50), 
			new SqlParameter("@PKMode",SqlDbType.VarChar,50), 
			new SqlParameter("@TestCode",SqlDbType.VarChar,50), 
			new SqlParameter("@RM1",SqlDbType.VarChar,500), 
			new SqlParameter("@RM2",SqlDbType.VarChar,500), 
			new SqlParameter("@RM3",SqlDbType.VarChar,500), 
			new SqlParameter("@RM4",SqlDbType.VarChar,500), 
			new SqlParameter("@sort",SqlDbType.Int,4)};
						// Values are assigned by position, so index 0 is TID and index 21 is sort.
						// Adding a column means adding it to the column list, the values list, the
						// parameter array and this sequence, all in the same position.
						lParameters[0].Value = pEntity.TID;					lParameters[1].Value = pEntity.SchoolID;					lParameters[2].Value = pEntity.CreateDateTime;					lParameters[3].Value = pEntity.CreatePersonID;					lParameters[4].Value = pEntity.LastUpdateDateTime;					lParameters[5].Value = pEntity.LastUpdatePersonID;					lParameters[6].Value = pEntity.IsDelete;					lParameters[7].Value = pEntity.RoomID;					lParameters[8].Value = pEntity.ModelID;					lParameters[9].Value = pEntity.Title;					lParameters[10].Value = pEntity.Describe;					lParameters[11].Value = pEntity.ImgUrl;					lParameters[12].Value = pEntity.FileUrl;					lParameters[13].Value = pEntity.FileName;					lParameters[14].Value = pEntity.PKType;					lParameters[15].Value = pEntity.PKMode;					lParameters[16].Value = pEntity.TestCode;					lParameters[17].Value = pEntity.RM1;					lParameters[18].Value = pEntity.RM2;					lParameters[19].Value = pEntity.RM3;					lParameters[20].Value = pEntity.RM4;					lParameters[21].Value = pEntity.sort;					


            // A non-null transaction is cast to SqlTransaction, so an IDbTransaction of any other
            // provider throws InvalidCastException before anything is executed.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lSqlBuilder.ToString(), lParameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, lSqlBuilder.ToString(), lParameters);
            }
        }

        /// <summary>
        /// 根据主键获取实体对象
        /// </summary>
        /// <param name="pID">主键</param>
        /// <returns>满足条件的实体对象或null</returns>
        public TS86_01_ClassroomCwDetailInfo GetByID(Guid? pID)
        {
            // A null key returns null without touching the database, which is the same result as a
            // key that matches no row.
            if (pID == null)
            {
                return null;
            }

            // The Guid and the SchoolID are put into the SQL text as quoted literals, not as
            // parameters. Rows that are soft-deleted or belong to another school are excluded, so
            // they also come back as null.
            string lGuidStr = pID.ToString();
            StringBuilder lSqlBuilder = new StringBuilder();
            lSqlBuilder.AppendFormat("select * from [TS86_01_ClassroomCwDetail] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", lGuidStr, CurrentUserInfo.SchoolID);
            TS86_01_ClassroomCwDetailInfo lEntity = null;
            using (SqlDataReader lReader = SQLHelper.ExecuteReader(lSqlBuilder.ToString()))
            {
                // Only the first row is loaded, and the break stops reading. If there is no row,
                // lEntity keeps its initial null.
                while (lReader.Read())
                {
                    TS86_01_ClassroomCwDetailDAO.Load(lReader, out lEntity);
                    break;
                }
            }
            return lEntity;
        }
        
        /// <summary>
        /// 根据主键获取实体对象
        /// </summary>
        /// <param name="pID">主键</param>
        /// <returns>满足条件的实体对象或null</returns>
        TS86_01_ClassroomCwDetailInfo ICRUDable<TS86_01_ClassroomCwDetailInfo>.GetByID(object pID)
        {
            // Unboxing works only for a boxed Guid or null. Any other runtime type, a string for
            // example, throws InvalidCastException here.
            Guid? lID=(Guid?)pID;
            return this.GetByID(lID);
        }

		/// <summary>
        /// 获取全部数据实体
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已经删除的记录</param>
        /// <returns>记录集</returns>
        public TS86_01_ClassroomCwDetailInfo[] GetAll(bool pIncludeDeleted)
        {
            StringBuilder lSqlBuilder = new StringBuilder();
            // Passing true drops only the IsDelete filter and keeps the school filter, so
            // soft-deleted rows of the current school are returned as well. The 1=1 keeps the
            // WHERE text valid in that branch.
            if (pIncludeDeleted)
            {
                lSqlBuilder.AppendFormat("select * from [TS86_01_ClassroomCwDetail] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
            else
            {
                lSqlBuilder.AppendFormat("select * from [TS86_01_ClassroomCwDetail] where IsDelete=0  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
            }
            // The list starts empty, so a school with no matching rows gets an empty array, never
            // null.
            List<TS86_01_ClassroomCwDetailInfo> lResults = new List<TS86_01_ClassroomCwDetailInfo>();

            using (SqlDataReader lReader = SQLHelper.ExecuteReader(lSqlBuilder.ToString()))
            {
                while (lReader.Read())
                {
                    TS86_01_ClassroomCwDetailInfo lInstance;TS86_01_ClassroomCwDetailDAO.Load(lReader, out lInstance);
                    lResults.Add(lInstance);
                }
            }
            return lResults.ToArray();
        }
		
		/// <summary>
        /// 获取全部数据实体
        /// </summary>
        /// <returns>记录集</returns>
        public TS86_01_ClassroomCwDetailInfo[] GetAll()
        {
            // By default soft-deleted rows are left out, which matches the filter used by GetByID
            // and Query.
            return this.GetAll(false);
        }

		/// <summary>
        /// 修改实体
        /// </summary>
        /// <param name="pEntity">实体类</param>
        /// <param name="pTran">事务</param>
        public void Update(TS86_01_ClassroomCwDetailInfo pEntity, IDbTransaction pTran)
        {
            // A null entity throws before any audit field is stamped.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // SchoolID is replaced with the current user's value and then used in the WHERE
            // clause. An entity that belongs to another school therefore updates no row and raises
            // no error.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            StringBuilder lSqlBuilder = new StringBuilder();
            lSqlBuilder.Append("update [TS86_01_ClassroomCwDetail] set ");
            // Every listed column is written on each call. CreateDateTime, CreatePersonID,
            // SchoolID and IsDelete are not in the SET list, so this method cannot change the
            // creation stamps, move a row to another school or undo a soft delete.
            lSqlBuilder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[RoomID]=@RoomID,[ModelID]=@ModelID,[Title]=@Title,[Describe]=@Describe,[ImgUrl]=@ImgUrl,[FileUrl]=@FileUrl,[FileName]=@FileName,[PKType]=@PKType,[PKMode]=@PKMode,[TestCode]=@TestCode,[RM1]=@RM1,[RM2]=@RM2,[RM3]=@RM3,[RM4]=@RM4,[sort]=@sort");
            lSqlBuilder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");


// Unlike Create, the key parameters come last here: TID is at index 17 and SchoolID at index 18.
// Only the WHERE clause uses them.
SqlParameter[] lParameters = new SqlParameter[]
{
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8), 
			new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50), 
			new SqlParameter("@RoomID",SqlDbType.VarChar,50), 
			new SqlParameter("@ModelID",SqlDbType.VarChar,50), 
			new SqlParameter("@Title",SqlDbType.VarChar,500), 
			new SqlParameter("@Describe",SqlDbType.VarChar,1500), 
			new SqlParameter("@ImgUrl",SqlDbType.VarChar,500), 
			new SqlParameter("@FileUrl",SqlDbType.VarChar,500), 
			new SqlParameter("@FileName",SqlDbType.VarChar,500), 
			new SqlParameter("@PKType",SqlDbType.VarChar,50), 
			new SqlParameter("@PKMode",SqlDbType.VarChar,50), 
			new SqlParameter("@TestCode",SqlDbType.VarChar,50), 
			new SqlParameter("@RM1",SqlDbType.VarChar,500), 
			new SqlParameter("@RM2",SqlDbType.VarChar,500), 
			new SqlParameter("@RM3",SqlDbType.VarChar,500), 
			new SqlParameter("@RM4",SqlDbType.VarChar,500), 
			new SqlParameter("@sort",SqlDbType.Int,4), 
			new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
			new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
			// The index order must follow the array above exactly. A mismatch would bind a value
			// to the wrong named parameter without any error.
			lParameters[0].Value = pEntity.LastUpdateDateTime;			lParameters[1].Value = pEntity.LastUpdatePersonID;			lParameters[2].Value = pEntity.RoomID;			lParameters[3].Value = pEntity.ModelID;			lParameters[4].Value = pEntity.Title;			lParameters[5].Value = pEntity.Describe;			lParameters[6].Value = pEntity.ImgUrl;			lParameters[7].Value = pEntity.FileUrl;			lParameters[8].Value = pEntity.FileName;			lParameters[9].Value = pEntity.PKType;			lParameters[10].Value = pEntity.PKMode;			lParameters[11].Value = pEntity.TestCode;			lParameters[12].Value = pEntity.RM1;			lParameters[13].Value = pEntity.RM2;			lParameters[14].Value = pEntity.RM3;			lParameters[15].Value = pEntity.RM4;			lParameters[16].Value = pEntity.sort;			lParameters[17].Value = pEntity.TID;			lParameters[18].Value = pEntity.SchoolID;			


            // The transaction handling is the same as in Create: a non-null value must be a
            // SqlTransaction.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lSqlBuilder.ToString(), lParameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, lSqlBuilder.ToString(), lParameters);
            }
        }

        /// <summary>
        /// 修改实体
        /// </summary>
        /// <param name="pEntity">实体类</param>
        public void Update(TS86_01_ClassroomCwDetailInfo pEntity)
        {
            // This runs without a transaction, through the same path as Update(pEntity, null).
            this.Update(pEntity, null);
        }

		/// <summary>
        /// 修改部分非空的实体
        /// </summary>
        /// <param name="pEntity">实体类</param>
        /// <param name="pTran">事务</param>
        public void UpdateNotNull(TS86_01_ClassroomCwDetailInfo pEntity, IDbTransaction pTran)
        {
            // A null entity throws before any SQL is built.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // These stamps are set before the checks below. LastUpdateDateTime is therefore never
            // null, the first branch always runs, and even an entity with no other values still
            // issues an update that refreshes the audit columns.
            pEntity.SchoolID = CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = System.DateTime.Now;
            pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

            // lHasParas records whether at least one SET clause was added. lParameters grows
            // together with the SQL text, so the two stay in step.
            bool lHasParas=false;
            List<SqlParameter> lParameters = new List<SqlParameter>();
            StringBuilder lSqlBuilder = new StringBuilder();

            lSqlBuilder.Append("update [TS86_01_ClassroomCwDetail] set ");
			// Each non-null property adds "[column]=@column," and a matching parameter, and a null
			// property leaves its column unchanged. Because of that, this method cannot set a
			// column to NULL. Each lPara is declared inside its own braces, which is why the same
			// name can be reused.
			if (pEntity.LastUpdateDateTime!=null){lSqlBuilder.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
			var lPara= new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
			lPara.Value=pEntity.LastUpdateDateTime;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.LastUpdatePersonID!=null){lSqlBuilder.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
			var lPara= new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
			lPara.Value=pEntity.LastUpdatePersonID;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.RoomID!=null){lSqlBuilder.Append("[RoomID]=@RoomID,");
			var lPara= new SqlParameter("@RoomID",SqlDbType.VarChar,50);
			lPara.Value=pEntity.RoomID;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.ModelID!=null){lSqlBuilder.Append("[ModelID]=@ModelID,");
			var lPara= new SqlParameter("@ModelID",SqlDbType.VarChar,50);
			lPara.Value=pEntity.ModelID;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.Title!=null){lSqlBuilder.Append("[Title]=@Title,");
			var lPara= new SqlParameter("@Title",SqlDbType.VarChar,500);
			lPara.Value=pEntity.Title;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.Describe!=null){lSqlBuilder.Append("[Describe]=@Describe,");
			var lPara= new SqlParameter("@Describe",SqlDbType.VarChar,1500);
			lPara.Value=pEntity.Describe;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.ImgUrl!=null){lSqlBuilder.Append("[ImgUrl]=@ImgUrl,");
			var lPara= new SqlParameter("@ImgUrl",SqlDbType.VarChar,500);
			lPara.Value=pEntity.ImgUrl;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.FileUrl!=null){lSqlBuilder.Append("[FileUrl]=@FileUrl,");
			var lPara= new SqlParameter("@FileUrl",SqlDbType.VarChar,500);
			lPara.Value=pEntity.FileUrl;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.FileName!=null){lSqlBuilder.Append("[FileName]=@FileName,");
			var lPara= new SqlParameter("@FileName",SqlDbType.VarChar,500);
			lPara.Value=pEntity.FileName;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.PKType!=null){lSqlBuilder.Append("[PKType]=@PKType,");
			var lPara= new SqlParameter("@PKType",SqlDbType.VarChar,50);
			lPara.Value=pEntity.PKType;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.PKMode!=null){lSqlBuilder.Append("[PKMode]=@PKMode,");
			var lPara= new SqlParameter("@PKMode",SqlDbType.VarChar,50);
			lPara.Value=pEntity.PKMode;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.TestCode!=null){lSqlBuilder.Append("[TestCode]=@TestCode,");
			var lPara= new SqlParameter("@TestCode",SqlDbType.VarChar,50);
			lPara.Value=pEntity.TestCode;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.RM1!=null){lSqlBuilder.Append("[RM1]=@RM1,");
			var lPara= new SqlParameter("@RM1",SqlDbType.VarChar,500);
			lPara.Value=pEntity.RM1;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.RM2!=null){lSqlBuilder.Append("[RM2]=@RM2,");
			var lPara= new SqlParameter("@RM2",SqlDbType.VarChar,500);
			lPara.Value=pEntity.RM2;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.RM3!=null){lSqlBuilder.Append("[RM3]=@RM3,");
			var lPara= new SqlParameter("@RM3",SqlDbType.VarChar,500);
			lPara.Value=pEntity.RM3;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.RM4!=null){lSqlBuilder.Append("[RM4]=@RM4,");
			var lPara= new SqlParameter("@RM4",SqlDbType.VarChar,500);
			lPara.Value=pEntity.RM4;
			lParameters.Add(lPara);
			lHasParas=true;
			}			if (pEntity.sort!=null){lSqlBuilder.Append("[sort]=@sort,");
			var lPara= new SqlParameter("@sort",SqlDbType.Int,4);
			lPara.Value=pEntity.sort;
			lParameters.Add(lPara);
			lHasParas=true;
			}

            // With no SET clause the statement would be invalid, so the method returns without
            // touching the database.
            if (!lHasParas)
            {
                return;
            }
            // This removes the comma left after the last SET clause, so "set [Title]=@Title,"
            // becomes "set [Title]=@Title" before the WHERE is appended.
            lSqlBuilder.Remove(lSqlBuilder.Length - 1, 1);//移到未尾的逗号
            lSqlBuilder.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The row is chosen by the entity's TID. The key parameters are added after all the
            // SET parameters, and since binding is by name their position in the list does not
            // matter.
            var lTIDPara= new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
			lTIDPara.Value=pEntity.TID;
			lParameters.Add(lTIDPara);

            var lSchoolIDPara= new SqlParameter("@SchoolID",SqlDbType.VarChar,50);
			// This is the same current-user SchoolID that was copied into pEntity above, but a
			// null value is sent as an empty string instead of null.
			lSchoolIDPara.Value=CurrentUserInfo.SchoolID ?? string.Empty;
			lParameters.Add(lSchoolIDPara);

            // The list is turned into an array for SQLHelper, and a transaction is handled as in
            // the other write methods.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lSqlBuilder.ToString(), lParameters.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, lSqlBuilder.ToString(), lParameters.ToArray());
            }
        }

		 /// <summary>
         /// 修改部分非空的实体
         /// </summary>
         /// <param name="pEntity">实体类</param>
         public void UpdateNotNull(TS86_01_ClassroomCwDetailInfo pEntity)
         {
               // This forwards with a null transaction, so the statement runs on its own through
               // SQLHelper.
               this.UpdateNotNull(pEntity, null);
         }

		/// <summary>
        /// 执行删除
        /// </summary>
        /// <param name="pEntity">实体类</param>
        public void Delete(TS86_01_ClassroomCwDetailInfo pEntity)
        {
            // This forwards with a null transaction.
            this.Delete(pEntity, null);
        }

        /// <summary>
        /// 执行删除
        /// </summary>
        /// <param name="pEntity">实体类</param>
        /// <param name="pTran">事务</param>
        public void Delete(TS86_01_ClassroomCwDetailInfo pEntity, IDbTransaction pTran)
        {
            // Unlike the key-based overload, which quietly ignores a null key, the entity overload
            // throws when either the entity or its TID is null.
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            if (pEntity.TID == null)
            {
                throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // After the checks the work is the same as deleting by key.
            this.Delete(pEntity.TID, pTran);
        }
		
		/// <summary>
        /// 根据主键删除
        /// </summary>
        /// <param name="pID">主键</param>
        /// <param name="pTran">事务</param>
        public void Delete(Guid? pID,IDbTransaction pTran)
        {
            // A null key returns without any statement, so nothing is deleted and no error is
            // raised.
            if (pID == null)
            {
                return;
            }
            StringBuilder lSqlBuilder = new StringBuilder();
            // This is a soft delete. The row stays in the table with IsDelete=1, so GetByID,
            // GetAll() and both query methods stop returning it. The timestamp here comes from the
            // database server's getdate(), while Create and Update use the application clock. The
            // SchoolID condition means a key from another school changes nothing.
            lSqlBuilder.AppendFormat("update [TS86_01_ClassroomCwDetail] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			// Parameters bind by name, so the order in this array does not matter.
			// LastUpdatePersonID is declared as NVarChar here, while the insert and update methods
			// declare it as VarChar.
			var lParameters = new[]
                                  {
			
                                      new SqlParameter()
                                      {
                                          ParameterName = "@LastUpdatePersonID",
                                          SqlDbType = SqlDbType.NVarChar,
                                          Size = 50,
                                          Value =CurrentUserInfo.PersonID
                                      },
                                      new SqlParameter()
                                      {
                                          ParameterName="@SchoolID",
                                          SqlDbType=SqlDbType.VarChar,
                                          Size=50,
                                          Value=CurrentUserInfo.SchoolID
                                      },
			new SqlParameter()
                                      {
                                          ParameterName="@TID",
                                          SqlDbType=SqlDbType.UniqueIdentifier,
                                          Size=16,
                                          Value=pID
                                      }
                                  };
            // A non-null transaction must be a SqlTransaction, as in the other write methods.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, lSqlBuilder.ToString(), lParameters);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, lSqlBuilder.ToString(), lParameters);
            }
        }
		
		
		/// <summary>
        /// 根据主键删除
        /// </summary>
        /// <param name="pID">主键</param>
        /// <param name="pTran">事务</param>
        void ICRUDable<TS86_01_ClassroomCwDetailInfo>.Delete(object pID, IDbTransaction pTran)
        {
            // A boxed Guid or null unboxes to Guid?, and any other type throws
            // InvalidCastException. A null key then leads to no action in the typed overload.
            Guid? lID=(Guid?)pID;
            this.Delete(lID,pTran);
        }
		
		/// <summary>
        /// 执行删除
        /// </summary>
        /// <param name="pEntities">实体类</param>
        /// <param name="pTran">事务</param>
        public void Delete(TS86_01_ClassroomCwDetailInfo[] pEntities, IDbTransaction pTran)
        {
            // pEntities itself must not be null, because its Length is read first. A null element
            // throws ArgumentNullException, but an element with a null TID is not rejected here
            // and its null key is passed on. No update runs until every element has been checked.
            var lIDs = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new ArgumentNullException("pEntity");
                }
                lIDs[i] = pEntities[i].TID;
            }
            // All keys go to the batch overload, so the whole array is soft-deleted with a single
            // UPDATE statement.
            this.Delete(lIDs, pTran);
        }

        /// <summary>
        /// 执行删除
        /// </summary>
        /// <param name="pEntities">实体类</param>
        public void Delete(TS86_01_ClassroomCwDetailInfo[] pEntities)
        {
            // This runs the batch delete without a transaction.
            this.Delete(pEntities, null);
        }

        /// <summary>
        /// 根据主键删除,支持批量操作
        /// </summary>
        /// <param name="pIDs">主键</param>
        public void Delete(Guid?[] pIDs)
        {
           // This runs the batch delete without a transaction.
           this.Delete(pIDs,null);
        }

		/// <summary>
        /// 根据主键删除,支持批量操作
        /// </summary>
        /// <param name="pIDs">主键</param>
		/// <param name="pTran">事务</param>
        public void Delete(Guid?[] pIDs,IDbTransaction pTran)
        {
            // A null or empty array returns early. Without this check the Substring below would
            // get a length of -1 and throw.
            if(pIDs==null||pIDs.Length==0)
            {
            return;
            }

            // The keys are written into the SQL text as quoted literals, not as parameters. With
            // two keys A and B the builder holds "'A','B',", and the Substring below drops the
            // trailing comma to give "'A','B'".
            var lWhereIn=new StringBuilder();
            foreach(var ID in pIDs)
            {
                lWhereIn.AppendFormat("'{0}',",ID.ToString());
            }
			
			StringBuilder lSqlBuilder = new StringBuilder();
			// A single UPDATE soft-deletes every listed row of the current school with one server
			// timestamp. A key that appears twice matches its row only once, and keys of other
			// schools are not touched.
			lSqlBuilder.Append("update [TS86_01_ClassroomCwDetail] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 "+
			" where [TID] in ("+lWhereIn.ToString().Substring(0,lWhereIn.ToString().Length-1)+") and [SchoolID]=@SchoolID;");
			
			// Only the audit person and SchoolID are parameters here, because the keys are already
			// in the text.
			var lParameters = new[]
                                  {
			
                                      new SqlParameter()
                                      {
                                          ParameterName = "@LastUpdatePersonID",
                                          SqlDbType = SqlDbType.NVarChar,
                                          Size = 50,
                                          Value =CurrentUserInfo.PersonID
                                      },
			
                                      new SqlParameter()
                                      {
                                          ParameterName="@SchoolID",
                                          SqlDbType=SqlDbType.VarChar,
                                          Size=50,
                                          Value=CurrentUserInfo.SchoolID
                                      }
                                  };
            // A non-null transaction must be a SqlTransaction, as in the other write methods.
            if(pTran!=null)
            {
              SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,CommandType.Text,lSqlBuilder.ToString(),lParameters);
            }
            else
            {
              SQLHelper.ExecuteNonQuery(CommandType.Text,lSqlBuilder.ToString(),lParameters);
            }
        }
		
		
        /// <summary>
        /// 根据主键删除,支持批量操作
        /// </summary>
        /// <param name="pIDs">主键</param>
        /// <param name="pTran">事务</param>
        void ICRUDable<TS86_01_ClassroomCwDetailInfo>.Delete(object[] pIDs, IDbTransaction pTran)
        {
            // Cast<Guid?> runs while ToArray enumerates, so the first element that is not a boxed
            // Guid or null throws InvalidCastException before any SQL is sent.
            Guid?[] lIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(lIDs, pTran);
        }

        /// <summary>
        /// 根据主键删除,支持批量操作
        /// </summary>
        /// <param name="pIDs">主键</param>
        void ICRUDable<TS86_01_ClassroomCwDetailInfo>.Delete(object[] pIDs)
        {
            // This is the same conversion as in the overload above, but without a transaction.
            Guid?[] lIDs = pIDs.Cast<Guid?>().ToArray();
            this.Delete(lIDs, null);
        }
        #endregion

        #region IQueryable<TS86_01_ClassroomCwDetailInfo> 成员
        /// <summary>
        /// 执行查询
        /// </summary>
        /// <param name="pWhereConditions">过虑条件</param>
        /// <param name="pOrderBys">排序</param>
        /// <returns>记录集</returns>
        public TS86_01_ClassroomCwDetailInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
            // The base text already ends in a WHERE clause with the soft-delete and school
            // filters. The fragments appended from SQLUtil land directly after it, so they have to
            // continue that clause rather than begin a new one.
            StringBuilder lSqlBuilder = new StringBuilder();
            lSqlBuilder.AppendFormat("select * from [TS86_01_ClassroomCwDetail] where [IsDelete]=0 and [SchoolID]='{0}' ",CurrentUserInfo.SchoolID);
            lSqlBuilder.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            lSqlBuilder.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));   
			
            // With no rows the loop adds nothing and an empty array is returned.
            List<TS86_01_ClassroomCwDetailInfo> lResults = new List<TS86_01_ClassroomCwDetailInfo>();

            using (SqlDataReader lReader = SQLHelper.ExecuteReader(lSqlBuilder.ToString()))
            {
                while (lReader.Read())
                {
                    TS86_01_ClassroomCwDetailInfo lInstance;TS86_01_ClassroomCwDetailDAO.Load(lReader, out lInstance);
                    lResults.Add(lInstance);
                }
            }
            return lResults.ToArray();
        }


        /// <summary>
        /// 分页并带条件查询
        /// </summary>
        /// <param name="pWhereConditions">过虑条件</param>
        /// <param name="pOrderBys">排序</param>
        /// <param name="pPageSize">页大小</param>
        /// <param name="pCurrentPageIndex">当前页(以0开始)</param>
        /// <returns>记录集</returns>
        public PagedQueryResult<TS86_01_ClassroomCwDetailInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize,  int pCurrentPageIndex)
        {
            // Two statements share the same filter: the page query in lSqlBuilder and the total
            // count in lCountSqlBuilde. Unlike Query, this method joins the conditions itself
            // instead of calling SQLUtil.
            StringBuilder lSqlBuilder = new StringBuilder();
            StringBuilder lOrderBuilder = new StringBuilder();
            StringBuilder lCountSqlBuilde = new StringBuilder();
            lSqlBuilder.AppendFormat(" * from [TS86_01_ClassroomCwDetail]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
            lCountSqlBuilde.AppendFormat("select count(1) from [TS86_01_ClassroomCwDetail]  where [IsDelete]=0 and [SchoolID]='{0}'  ",CurrentUserInfo.SchoolID);
            if (pWhereConditions != null)
            {
                foreach (IWhereCondition item in pWhereConditions)
                {
                    // Each condition is added to both builders with " and ", so the page rows and
                    // the total count are always filtered the same way.
                    lSqlBuilder.AppendFormat(" and {0}", item.GetExpression());
                    lCountSqlBuilde.AppendFormat(" and {0}", item.GetExpression());
                }
            }
            if (pOrderBys != null&&pOrderBys.Length>0)
            {
                // Each field is wrapped in brackets and only Asc maps to asc, so any other
                // direction becomes desc. Sorting by Title ascending and then sort descending
                // gives "[Title] asc,[sort] desc,", and the last comma is removed next.
                foreach (OrderBy item in pOrderBys)
                {
                    lOrderBuilder.AppendFormat("[{0}] {1},", item.FieldName, item.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                lOrderBuilder.Remove(lOrderBuilder.Length - 1, 1);
            }
            else
            {
                //必须有一个order by
                lOrderBuilder.AppendFormat("[TID] desc");
            }
            // row_number needs an ORDER BY, which is why the fallback [TID] desc exists. The final
            // text has the shape "select * from (select row_number() over(order by ...) as ___rn,
            // * from ... where ...) as a where ___rn > low and ___rn <= high order by ___rn".
            lSqlBuilder.Insert(0, "select * from (select row_number() over(order by " + lOrderBuilder.ToString() + ") as ___rn,");
            // The page index starts at 0. With pPageSize 10 and pCurrentPageIndex 2 the bounds are
            // ___rn > 20 and ___rn <= 30, which gives rows 21 to 30. The ___rn column also appears
            // in the reader, but Load reads columns by name, so it is ignored.
            lSqlBuilder.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            var lResult = new PagedQueryResult<TS86_01_ClassroomCwDetailInfo>();
            var lResultList = new List<TS86_01_ClassroomCwDetailInfo>();
            // The page query runs and is fully read before the count query runs. They are two
            // separate commands.
            using (SqlDataReader lReader = SQLHelper.ExecuteReader(lSqlBuilder.ToString()))
            {
                while (lReader.Read())
                {
                    TS86_01_ClassroomCwDetailInfo lInstance;TS86_01_ClassroomCwDetailDAO.Load(lReader, out lInstance);
                    lResultList.Add(lInstance);
                }
            }
            lResult.Entities = lResultList.ToArray();

            // The count uses the same filter without the paging, so RowCount is the size of the
            // whole result and not of this page.
            int lTotalCount = Convert.ToInt32(SQLHelper.ExecuteScalar(lCountSqlBuilde.ToString()));
            lResult.RowCount = lTotalCount;

            int lRemainder;
            // Math.DivRem and the increment below round up. For example, 25 rows with page size 10
            // give 2 with remainder 5, so PageCount is 3. A pPageSize of 0 makes DivRem throw
            // DivideByZeroException after both queries have already run.
            lResult.PageCount = Math.DivRem(lTotalCount, pPageSize, out lRemainder);

            if (lRemainder > 0)
            {
                lResult.PageCount++;
            }
            return lResult;
        }

        /// <summary>
        /// 根据实体对象中不为空的属性作为等于查询条件进行查询(注:不支持持序列化属性的"="比较查询,需要在子类中自行实现)
        /// </summary>
        /// <param name="pQueryEntity">实体类对像</param>
        /// <param name="pOrderBys">排序</param>
        /// <returns>记录集</returns>
        public TS86_01_ClassroomCwDetailInfo[] QueryByEntity(TS86_01_ClassroomCwDetailInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Each non-null property becomes an equality condition. Query then adds the
            // soft-delete and school filters itself.
            IWhereCondition[] lWhereConditions = GetWhereConditionByEntity(pQueryEntity);
            return Query(lWhereConditions, pOrderBys);
        }


        /// <summary>
        /// 根据实体对象中不为空的属性作为等于查询条件进行分页查询(注:不支持持序列化属性的"="比较查询,需要在子类中自行实现)
        /// </summary>
        /// <param name="pQueryEntity">实体类对像</param>
        /// <param name="pOrderBys">排序</param>
        /// <param name="pPageSize">页大小</param>
        /// <param name="pCurrentPageIndex">当前页(以0开始)</param>
        /// <returns>记录集</returns>
        public PagedQueryResult<TS86_01_ClassroomCwDetailInfo> PagedQueryByEntity(TS86_01_ClassroomCwDetailInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize,  int pCurrentPageIndex)
        {
            // This uses the same entity-to-condition mapping, but the paging rules of PagedQuery
            // apply, including the 0-based page index.
            IWhereCondition[] lWhereConditions = GetWhereConditionByEntity(pQueryEntity);
            return PagedQuery(lWhereConditions,pOrderBys,pPageSize,pCurrentPageIndex);
        }

        /// <summary>
        /// 根据实体对象中不为空的属性作为等于条件生成WhereConditions(如不需要可重写此方法)
        /// 注:不支持持序列化属性的"="比较查询,需要在子类中自行实现
        /// </summary>
        /// <param name="pQueryEntity">实体类对像</param>
        /// <returns>WhereConditions</returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS86_01_ClassroomCwDetailInfo pQueryEntity)
        {
            // pQueryEntity must not be null, because its properties are read directly. SchoolID
            // and IsDelete are never turned into conditions, since both query methods already add
            // them. An entity whose other properties are all null gives an empty array, which
            // means no extra filter. An entity with RoomID set and sort set to 3 gives two
            // conditions, RoomID and sort.
            List<EqualsCondition> lResultList = new List<EqualsCondition>();
            if (pQueryEntity.TID!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
            }
            // Date values only match rows with exactly the same stored value, so a time truncated
            // by the caller will not match.
            if (pQueryEntity.CreateDateTime!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
            }
            if (pQueryEntity.CreatePersonID!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
            }
            if (pQueryEntity.LastUpdateDateTime!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
            }
            if (pQueryEntity.LastUpdatePersonID!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
            }
            if (pQueryEntity.RoomID!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "RoomID", Value = pQueryEntity.RoomID });
            }
            if (pQueryEntity.ModelID!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "ModelID", Value = pQueryEntity.ModelID });
            }
            if (pQueryEntity.Title!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "Title", Value = pQueryEntity.Title });
            }
            if (pQueryEntity.Describe!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "Describe", Value = pQueryEntity.Describe });
            }
            if (pQueryEntity.ImgUrl!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "ImgUrl", Value = pQueryEntity.ImgUrl });
            }
            if (pQueryEntity.FileUrl!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "FileUrl", Value = pQueryEntity.FileUrl });
            }
            if (pQueryEntity.FileName!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "FileName", Value = pQueryEntity.FileName });
            }
            if (pQueryEntity.PKType!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "PKType", Value = pQueryEntity.PKType });
            }
            if (pQueryEntity.PKMode!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "PKMode", Value = pQueryEntity.PKMode });
            }
            if (pQueryEntity.TestCode!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "TestCode", Value = pQueryEntity.TestCode });
            }
            if (pQueryEntity.RM1!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "RM1", Value = pQueryEntity.RM1 });
            }
            if (pQueryEntity.RM2!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "RM2", Value = pQueryEntity.RM2 });
            }
            if (pQueryEntity.RM3!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "RM3", Value = pQueryEntity.RM3 });
            }
            if (pQueryEntity.RM4!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "RM4", Value = pQueryEntity.RM4 });
            }
            // sort is tested against null, so a value of 0 still produces a sort = 0 condition.
            if (pQueryEntity.sort!=null)
            {
                 lResultList.Add(new EqualsCondition() { FieldName = "sort", Value = pQueryEntity.sort });
            }
            return lResultList.ToArray();
        }
        #endregion
		/// <summary>
        /// 实体类DAO基类扩展 - 数据加载
        /// </summary>
        public static void Load(IDataReader pReader, out TS86_01_ClassroomCwDetailInfo pInstance)
        {
            // A new entity is created for every row, and a PersistenceHandle is attached and its
            // Load method called before any field is set. For a DBNull column the assignment is
            // skipped, so that property keeps the value set by the entity's own constructor.
            pInstance=new TS86_01_ClassroomCwDetailInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
            // Every column is read by name, so each SELECT in this class uses select * and must
            // return all of these columns. A missing column makes the data reader's indexer throw.
            if (pReader["TID"] != DBNull.Value)
            {
                // Unboxing a uniqueidentifier value to Guid? works because the reader returns a
                // boxed Guid.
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
                // The casts to int? require IsDelete and sort to be returned as boxed Int32. Any
                // other numeric type stored in those columns would throw InvalidCastException
                // here.
                pInstance.IsDelete = (int?)pReader["IsDelete"]; 
            }
            if (pReader["RoomID"] != DBNull.Value)
            {
                pInstance.RoomID = (string)pReader["RoomID"]; 
            }
            if (pReader["ModelID"] != DBNull.Value)
            {
                pInstance.ModelID = (string)pReader["ModelID"]; 
            }
            if (pReader["Title"] != DBNull.Value)
            {
                pInstance.Title = (string)pReader["Title"]; 
            }
            if (pReader["Describe"] != DBNull.Value)
            {
                pInstance.Describe = (string)pReader["Describe"]; 
            }
            if (pReader["ImgUrl"] != DBNull.Value)
            {
                pInstance.ImgUrl = (string)pReader["ImgUrl"]; 
            }
            if (pReader["FileUrl"] != DBNull.Value)
            {
                pInstance.FileUrl = (string)pReader["FileUrl"]; 
            }
            if (pReader["FileName"] != DBNull.Value)
            {
                pInstance.FileName = (string)pReader["FileName"]; 
            }
            if (pReader["PKType"] != DBNull.Value)
            {
                pInstance.PKType = (string)pReader["PKType"]; 
            }
            if (pReader["PKMode"] != DBNull.Value)
            {
                pInstance.PKMode = (string)pReader["PKMode"]; 
            }
            if (pReader["TestCode"] != DBNull.Value)
            {
                pInstance.TestCode = (string)pReader["TestCode"]; 
            }
            if (pReader["RM1"] != DBNull.Value)
            {
                pInstance.RM1 = (string)pReader["RM1"]; 
            }
            if (pReader["RM2"] != DBNull.Value)
            {
                pInstance.RM2 = (string)pReader["RM2"]; 
            }
            if (pReader["RM3"] != DBNull.Value)
            {
                pInstance.RM3 = (string)pReader["RM3"]; 
            }
            if (pReader["RM4"] != DBNull.Value)
            {
                pInstance.RM4 = (string)pReader["RM4"]; 
            }
            if (pReader["sort"] != DBNull.Value)
            {
                // This is the last mapped column. A new column in the table has no effect here
                // until an assignment like this is added for it.
                pInstance.sort = (int?)pReader["sort"]; 
            }
        }
    }
}
