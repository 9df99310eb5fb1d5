/*
 * Reads and writes rows of the TS76_01_ExamPlan_Mode table, always limited to the school of the
 * logged-in user held in CurrentUserInfo. Writes stamp audit fields on the caller's entity and
 * then run parameterised SQL through SQLHelper. Each write overload that takes an IDbTransaction
 * joins that transaction, while a null transaction sends the statement on its own. Deletes are
 * soft: they set IsDelete to 1 and keep the row, and every read except GetAll(true) filters such
 * rows out. All reads turn each row into an entity through the static Load method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

using DALMERO.Utility;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.DAL.Base;

namespace DALMERO.DAL
{
	/// <summary>
	/// URP -> 行政政务管理 -> 选考方案模式(TS76_01_ExamPlan_Mode)数据访问对象基类
    /// 版本：1.0.0.0<br />
	/// </summary>
	public class TS76_01_ExamPlan_ModeDAO : BaseWSDAO, ICRUDable<TS76_01_ExamPlan_ModeInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS76_01_ExamPlan_ModeInfo>
    {
	    #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public TS76_01_ExamPlan_ModeDAO(WSUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        #endregion

	    #region 新增

        /// <summary>
        /// 新增对象
        /// </summary>
        /// <param name="pEntity">URP -> 行政政务管理 -> 选考方案模式对象</param>
        public void Create(TS76_01_ExamPlan_ModeInfo pEntity)
        {
            // A null transaction sends the insert through the SQLHelper overload that takes no
            // transaction, so it runs as a standalone statement.
            Create(pEntity, null);
        }

        /// <summary>
        /// 新增对象
        /// </summary>
        /// <param name="pTran">SQLTransaction</param>
        /// <param name="pEntity">URP -> 行政政务管理 -> 选考方案模式对象</param>
        public void Create(TS76_01_ExamPlan_ModeInfo pEntity, IDbTransaction pTran)
        {
            // 检查对象是否为null
            if (pEntity == null)
            {
                // The null check must come before the stamping below, which writes straight into
                // the caller's object.
                throw new ArgumentNullException("pEntity");
            }

            // 给实体的学校ID设置值为：登录人的学校ID
			pEntity.SchoolID = CurrentUserInfo.SchoolID;

			// 给实体的创建时间设置值为：当前时间
			pEntity.CreateDateTime = DateTime.Now;

			// 给实体的创建人员设置值为：登录人的ID
			pEntity.CreatePersonID = CurrentUserInfo.PersonID;

			// 给实体的最后修改时间设置值为：当前时间
			pEntity.LastUpdateDateTime = DateTime.Now;

			// 给实体的最后修改人员设置值为：登录人的ID
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			// 给实体的是否删除设置值为：0
			pEntity.IsDelete = 0;

			// By this point the caller's entity has been changed in place: any SchoolID it carried
			// is replaced by the current user's school, and IsDelete is reset to 0, so a caller
			// cannot insert for another school or insert an already-deleted row.
			StringBuilder lstrSQL = new StringBuilder();
			lstrSQL.Append("insert into [TS76_01_ExamPlan_Mode](");

			// The column list and the VALUES list below must stay in the same order and count (14
			// each). TID is taken from the entity as given, since this method does not create a
			// key.
			lstrSQL.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PlanID],[ModeID],[TypeID],[ModeName],[TypeName],[ExamID],[ExamCode])");

			lstrSQL.Append(" values (");

            // The statement ends with a semicolon and holds a single INSERT, so one call adds
            // exactly one row.
            lstrSQL.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PlanID,@ModeID,@TypeID,@ModeName,@TypeName,@ExamID,@ExamCode);");

            // The declared sizes limit the text sent: ModeName and TypeName allow 150 characters,
            // and the other text fields allow 50.
            SqlParameter[] parms = {
new SqlParameter("@TID", SqlDbType.UniqueIdentifier ,16),
new SqlParameter("@SchoolID", SqlDbType.VarChar ,50),
new SqlParameter("@CreateDateTime", SqlDbType.DateTime ,8),
new SqlParameter("@CreatePersonID", SqlDbType.VarChar ,50),
new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime ,8),
new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar ,50),
new SqlParameter("@IsDelete", SqlDbType.Int ,4),
new SqlParameter("@PlanID", SqlDbType.VarChar ,50),
new SqlParameter("@ModeID", SqlDbType.VarChar ,50),
new SqlParameter("@TypeID", SqlDbType.VarChar ,50),
new SqlParameter("@ModeName", SqlDbType.VarChar ,150),
new SqlParameter("@TypeName", SqlDbType.VarChar ,150),
new SqlParameter("@ExamID", SqlDbType.VarChar ,50),
new SqlParameter("@ExamCode", SqlDbType.VarChar ,50)
};
			// Values are assigned by array position, so these indexes must follow the order of the
			// array above. Adding a parameter in the middle would shift every later index.
			parms[0].Value = pEntity.TID;
			parms[1].Value = pEntity.SchoolID;
			parms[2].Value = pEntity.CreateDateTime;
			parms[3].Value = pEntity.CreatePersonID;
			parms[4].Value = pEntity.LastUpdateDateTime;
			parms[5].Value = pEntity.LastUpdatePersonID;
			parms[6].Value = pEntity.IsDelete;
			parms[7].Value = pEntity.PlanID;
			parms[8].Value = pEntity.ModeID;
			parms[9].Value = pEntity.TypeID;
			parms[10].Value = pEntity.ModeName;
			parms[11].Value = pEntity.TypeName;
			parms[12].Value = pEntity.ExamID;
			parms[13].Value = pEntity.ExamCode;
            // The IDbTransaction is cast to SqlTransaction, so a transaction object from another
            // provider throws InvalidCastException here before anything runs.
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, 
                                          CommandType.Text,
                                          lstrSQL.ToString(),
                                          parms);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text,
                                          lstrSQL.ToString(),
                                          parms);
            }
        }

        #endregion

        #region 查询

			#region 根据ID查询

        /// <summary>
        /// 根据ID查询
        /// </summary>
        /// <param name="pID">ID</param>
        public TS76_01_ExamPlan_ModeInfo GetByID(Guid? pID)
        {
			// A missing id returns null without a database round trip, which is the same result as
			// an id that matches no row.
			if (pID.HasValue == false)
			{
				return null;
			}

			// The Guid's string form is placed inside quotes in the SQL text. The extra filters
			// mean that a row belonging to another school, or a soft-deleted row, reads as not
			// found.
			String lstrSQL = pID.ToString();
            StringBuilder lsbSQL = new StringBuilder();
            lsbSQL.AppendFormat("select * from [TS76_01_ExamPlan_Mode] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", lstrSQL, this.CurrentUserInfo.SchoolID);

            TS76_01_ExamPlan_ModeInfo lobjTS76_01_ExamPlan_ModeInfo = null;
            using (SqlDataReader lsqlDataReader = SQLHelper.ExecuteReader(lsbSQL.ToString()))
            {
                // Only the first row returned is mapped, and any further rows are ignored.
                if (lsqlDataReader.Read())
                {
                    Load(lsqlDataReader, out lobjTS76_01_ExamPlan_ModeInfo);
                }
            }

            // This stays null when the reader produced no row.
            return lobjTS76_01_ExamPlan_ModeInfo;
        }

        /// <summary>
        /// 根据ID查询
        /// </summary>
        /// <param name="pID">ID</param>
        TS76_01_ExamPlan_ModeInfo ICRUDable<TS76_01_ExamPlan_ModeInfo>.GetByID(Object pID)
        {
            // The object must be a boxed Guid or null. Any other type, a string included, throws
            // InvalidCastException at this cast.
            return GetByID((Guid?)pID);
        }

			#endregion

			#region 查询所有

        /// <summary>
        /// 查询所有
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已经删除的数据</param>
        public TS76_01_ExamPlan_ModeInfo[] GetAll(Boolean pIncludeDeleted)
        {
            StringBuilder lstrSQL = new StringBuilder();
            // The "1=1" gives both branches the same shape. Including deleted rows drops only the
            // IsDelete filter, and the school filter still applies.
            if (pIncludeDeleted)
            {
                lstrSQL.AppendFormat("select * from [TS76_01_ExamPlan_Mode] where 1=1  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }
            else
            {
                lstrSQL.AppendFormat("select * from [TS76_01_ExamPlan_Mode] where IsDelete=0  and SchoolID='{0}'", this.CurrentUserInfo.SchoolID);
            }

            // An empty table, or a school with no rows, yields an empty array rather than null.
            List<TS76_01_ExamPlan_ModeInfo> lstList = new List<TS76_01_ExamPlan_ModeInfo>();

            using (SqlDataReader lsqlDataReader = SQLHelper.ExecuteReader(lstrSQL.ToString()))
            {
                while (lsqlDataReader.Read())
                {
                    TS76_01_ExamPlan_ModeInfo lobjTS76_01_ExamPlan_ModeInfo = null;
                    Load(lsqlDataReader, out lobjTS76_01_ExamPlan_ModeInfo);
                    lstList.Add(lobjTS76_01_ExamPlan_ModeInfo);
                }
            }

			return lstList.ToArray();
        }

        /// <summary>
        /// 查询所有
        /// </summary>
        public TS76_01_ExamPlan_ModeInfo[] GetAll()
        {
            // The parameterless overload excludes soft-deleted rows.
            return GetAll(false);
        }

			#endregion

        #endregion 

        #region 更新

			#region 更新

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="pEntity">URP -> 行政政务管理 -> 选考方案模式对象</param>
		public void Update(TS76_01_ExamPlan_ModeInfo pEntity, IDbTransaction pTran)
        {
            // 检查对象是否为null
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // 给实体的学校ID设置值为：登录人的学校ID
			pEntity.SchoolID = CurrentUserInfo.SchoolID;

			// 给实体的最后修改时间设置值为：当前时间
			pEntity.LastUpdateDateTime = DateTime.Now;

			// 给实体的最后修改人员设置值为：登录人的ID
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

			// The SET list leaves out CreateDateTime, CreatePersonID, IsDelete and SchoolID, so
			// the values stored at insert are kept. Unlike UpdateNotNull, all nine listed columns
			// are assigned from the entity whether or not a property is null.
			StringBuilder lstrSQL = new StringBuilder();
			lstrSQL.Append("update [TS76_01_ExamPlan_Mode] set ");

			lstrSQL.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PlanID]=@PlanID,[ModeID]=@ModeID,[TypeID]=@TypeID,[ModeName]=@ModeName,[TypeName]=@TypeName,[ExamID]=@ExamID,[ExamCode]=@ExamCode");

			// Matching on both TID and school means a TID from another school updates nothing, and
			// no error is raised. IsDelete is not tested, so a soft-deleted row can still be
			// updated here.
			lstrSQL.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            SqlParameter[] parms = {
new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime ,8),
new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar ,50),
new SqlParameter("@PlanID", SqlDbType.VarChar ,50),
new SqlParameter("@ModeID", SqlDbType.VarChar ,50),
new SqlParameter("@TypeID", SqlDbType.VarChar ,50),
new SqlParameter("@ModeName", SqlDbType.VarChar ,150),
new SqlParameter("@TypeName", SqlDbType.VarChar ,150),
new SqlParameter("@ExamID", SqlDbType.VarChar ,50),
new SqlParameter("@ExamCode", SqlDbType.VarChar ,50),
new SqlParameter("@TID", SqlDbType.UniqueIdentifier ,16),
new SqlParameter("@SchoolID", SqlDbType.VarChar ,50)
};
			// Indexes follow the array above, where TID and SchoolID sit last, at positions 9 and
			// 10, to match the WHERE clause.
			parms[0].Value = pEntity.LastUpdateDateTime;
			parms[1].Value = pEntity.LastUpdatePersonID;
			parms[2].Value = pEntity.PlanID;
			parms[3].Value = pEntity.ModeID;
			parms[4].Value = pEntity.TypeID;
			parms[5].Value = pEntity.ModeName;
			parms[6].Value = pEntity.TypeName;
			parms[7].Value = pEntity.ExamID;
			parms[8].Value = pEntity.ExamCode;
			parms[9].Value = pEntity.TID;
			// The school comes from the logged-in user rather than the entity, although the entity
			// was just given the same value.
			parms[10].Value = this.CurrentUserInfo.SchoolID;
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, 
                                          CommandType.Text, 
                                          lstrSQL.ToString(), 
                                          parms);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, 
                                          lstrSQL.ToString(), 
                                          parms);
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void Update(TS76_01_ExamPlan_ModeInfo pEntity)
        {
            // A null transaction makes the update a standalone statement.
            Update(pEntity, null);
        }

			#endregion
			
			#region 更新非空字段

        /// <summary>
        /// 更新非空字段
        /// </summary>
        /// <param name="pEntity">URP -> 行政政务管理 -> 选考方案模式对象</param>
		public void UpdateNotNull(TS76_01_ExamPlan_ModeInfo pEntity, IDbTransaction pTran)
        {
            // 检查对象是否为null
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

            // 给实体的学校ID设置值为：登录人的学校ID
			pEntity.SchoolID = CurrentUserInfo.SchoolID;

			// 给实体的最后修改时间设置值为：当前时间
			pEntity.LastUpdateDateTime = DateTime.Now;

			// 给实体的最后修改人员设置值为：登录人的ID
			pEntity.LastUpdatePersonID = CurrentUserInfo.PersonID;

 			
            // This flag records whether at least one SET assignment was added. Each added clause
            // ends with a comma, which is trimmed later.
            Boolean lParmsHaveValue = false;

            List<SqlParameter> parms = new List<SqlParameter>();

			StringBuilder lstrSQL = new StringBuilder();
            lstrSQL.Append("update [TS76_01_ExamPlan_Mode] set ");
			// LastUpdateDateTime was set to the current time a few lines above, so this branch is
			// taken on every call.
			if(pEntity.LastUpdateDateTime != null)
			{
			    lstrSQL.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter parm = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime ,8);
			    parm.Value = pEntity.LastUpdateDateTime;
                parms.Add(parm);

                lParmsHaveValue = true;
			}
			if(pEntity.LastUpdatePersonID != null)
			{
			    lstrSQL.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter parm = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar ,50);
			    parm.Value = pEntity.LastUpdatePersonID;
                parms.Add(parm);

                lParmsHaveValue = true;
			}
			// From here on, a null property means the column is left unchanged. An empty string is
			// not null, so it does overwrite the stored value.
			if(pEntity.PlanID != null)
			{
			    lstrSQL.Append("[PlanID]=@PlanID,");
                SqlParameter parm = new SqlParameter("@PlanID", SqlDbType.VarChar ,50);
			    parm.Value = pEntity.PlanID;
                parms.Add(parm);

                lParmsHaveValue = true;
			}
			if(pEntity.ModeID != null)
			{
			    lstrSQL.Append("[ModeID]=@ModeID,");
                SqlParameter parm = new SqlParameter("@ModeID", SqlDbType.VarChar ,50);
			    parm.Value = pEntity.ModeID;
                parms.Add(parm);

                lParmsHaveValue = true;
			}
			if(pEntity.TypeID != null)
			{
			    lstrSQL.Append("[TypeID]=@TypeID,");
                SqlParameter parm = new SqlParameter("@TypeID", SqlDbType.VarChar ,50);
			    parm.Value = pEntity.TypeID;
                parms.Add(parm);

                lParmsHaveValue = true;
			}
			if(pEntity.ModeName != null)
			{
			    lstrSQL.Append("[ModeName]=@ModeName,");
                SqlParameter parm = new SqlParameter("@ModeName", SqlDbType.VarChar ,150);
			    parm.Value = pEntity.ModeName;
                parms.Add(parm);

                lParmsHaveValue = true;
			}
			if(pEntity.TypeName != null)
			{
			    lstrSQL.Append("[TypeName]=@TypeName,");
                SqlParameter parm = new SqlParameter("@TypeName", SqlDbType.VarChar ,150);
			    parm.Value = pEntity.TypeName;
                parms.Add(parm);

                lParmsHaveValue = true;
			}
			if(pEntity.ExamID != null)
			{
			    lstrSQL.Append("[ExamID]=@ExamID,");
                SqlParameter parm = new SqlParameter("@ExamID", SqlDbType.VarChar ,50);
			    parm.Value = pEntity.ExamID;
                parms.Add(parm);

                lParmsHaveValue = true;
			}
			if(pEntity.ExamCode != null)
			{
			    lstrSQL.Append("[ExamCode]=@ExamCode,");
                SqlParameter parm = new SqlParameter("@ExamCode", SqlDbType.VarChar ,50);
			    parm.Value = pEntity.ExamCode;
                parms.Add(parm);

                lParmsHaveValue = true;
			}

            if (!lParmsHaveValue)
            {
                return;
            }

            // This drops the trailing comma of the last clause. For example, with only PlanID also
            // set, "...[LastUpdatePersonID]=@LastUpdatePersonID,[PlanID]=@PlanID," becomes
            // "...[PlanID]=@PlanID" before the WHERE clause is added.
            lstrSQL.Remove(lstrSQL.Length - 1, 1);
            lstrSQL.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The key parameters are appended after the SET parameters. They are bound by name, so
            // their position in the list does not matter.
            SqlParameter pm = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
            pm.Value = pEntity.TID;
            parms.Add(pm);

            SqlParameter pmSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
            pmSchoolID.Value = this.CurrentUserInfo.SchoolID;
            parms.Add(pmSchoolID);

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran,
                                          CommandType.Text,
                                          lstrSQL.ToString(),
                                          parms.ToArray());
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text,
                                          lstrSQL.ToString(),
                                          parms.ToArray());
            }
        }

        /// <summary>
        /// 更新非空字段
        /// </summary>
        /// <param name="pEntity">URP -> 行政政务管理 -> 选考方案模式对象</param>
		public void UpdateNotNull(TS76_01_ExamPlan_ModeInfo pEntity)
        {
            UpdateNotNull(pEntity, null);
        }

			#endregion

        #endregion 

        #region 删除

			#region 根据主键 删除
			
        /// <summary>
        /// 根据主键 删除
        /// </summary>
        public void Delete(TS76_01_ExamPlan_ModeInfo pEntity)
        {
            // Removes the row that matches the entity's TID, outside any transaction.
            Delete(pEntity, null);
        }

        /// <summary>
        /// 根据主键 删除
        /// </summary>
        public void Delete(TS76_01_ExamPlan_ModeInfo pEntity, IDbTransaction pTran)
        {
            // 检查对象是否为null
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }

			// 检查主键是否有值
			if (pEntity.TID.HasValue == false)
			{
				// The entity overload requires a key and throws without one. The Guid? overload it
				// calls instead treats a null key as nothing to do.
				throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}

            Delete(pEntity.TID, pTran);
        }

        /// <summary>
        /// 根据主键 删除
        /// </summary>
        public void Delete(Guid? pID, IDbTransaction pTran)
        {
			// 检查主键是否有值
			if (pID.HasValue == false)
			{
				// A null id is a silent no-op, so nothing is sent to the database.
				return;
			}

			StringBuilder lstrSQL = new StringBuilder();
			// This is a soft delete: the row stays and only IsDelete becomes 1, which hides it
			// from every IsDelete=0 read. The timestamp here comes from the server's getdate(),
			// while Create and Update use the application's DateTime.Now.
			lstrSQL.AppendFormat("update [TS76_01_ExamPlan_Mode] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

			// The parameters are bound by name, so their order in this array does not matter.
			SqlParameter[] parms = {
new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID },
new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID },
new SqlParameter() { ParameterName = "@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value = pID}
};

            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, 
                                          CommandType.Text, 
                                          lstrSQL.ToString(), 
                                          parms);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, 
                                          lstrSQL.ToString(), 
                                          parms);
            }
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        void ICRUDable<TS76_01_ExamPlan_ModeInfo>.Delete(Object pID, IDbTransaction pTran)
        {
            // The object must be a boxed Guid or null, otherwise the cast throws
            // InvalidCastException.
            Delete((Guid?)pID, pTran);
        }

			#endregion

			#region 根据条件删除

        /// <summary>
        /// 根据条件删除
        /// </summary>
        public void Delete(TS76_01_ExamPlan_ModeInfo[] pEntities, IDbTransaction pTran)
        {
            // The keys are copied into a parallel array. An entity whose TID is null contributes a
            // null entry.
            Guid?[] lstrIDs = new Guid?[pEntities.Length];

            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    // A null element throws before any SQL runs, so a batch with one null entity
                    // deletes nothing.
                    throw new ArgumentNullException("pEntity");
                }

                lstrIDs[i] = pEntities[i].TID;
            }

            // All the collected keys go out as a single soft-delete statement.
            Delete(lstrIDs, pTran);
        }

        /// <summary>
        /// 根据条件删除
        /// </summary>
        public void Delete(TS76_01_ExamPlan_ModeInfo[] pEntities)
        {
            Delete(pEntities, null);
        }

        /// <summary>
        /// 根据条件删除
        /// </summary>
        public void Delete(Guid?[] pIDs)
        {
            Delete(pIDs, null);
        }

        /// <summary>
        /// 根据条件删除
        /// </summary>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // A null or empty array returns at once, so no statement with an empty IN list is
            // built.
            if (pIDs == null || pIDs.Length == 0)
            {
                return;
            }

            // Each key is quoted and followed by a comma. For keys a and b this builds "'a','b',",
            // and the Substring below drops the final comma to give "'a','b'".
            StringBuilder lstrAllIDs = new StringBuilder();
            foreach (Guid? lID in pIDs)
            {
                lstrAllIDs.AppendFormat("'{0}',", lID.ToString());
            }

			StringBuilder lstrSQL = new StringBuilder();
			// One UPDATE covers every key, and only rows of the current school are marked. Keys
			// that match no row are simply not affected.
			lstrSQL.Append("update [TS76_01_ExamPlan_Mode] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 " +
						" where [TID] in (" + lstrAllIDs.ToString().Substring(0, lstrAllIDs.ToString().Length-1) + ") and [SchoolID]=@SchoolID;");
			// Only the person and school values are parameters here, because the keys are written
			// into the SQL text itself.
			SqlParameter[] parms = {
new SqlParameter() { ParameterName = "@LastUpdatePersonID", SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID },
new SqlParameter() { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID }
};
            if (pTran != null)
            {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, 
                                          CommandType.Text, 
                                          lstrSQL.ToString(), 
                                          parms);
            }
            else
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, 
                                          lstrSQL.ToString(), 
                                          parms);
            }
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        void ICRUDable<TS76_01_ExamPlan_ModeInfo>.Delete(Object[] pIDs, IDbTransaction pTran)
        {
            // Enumerable.Cast throws ArgumentNullException on a null array. Each element must be a
            // boxed Guid or null, otherwise InvalidCastException is thrown when ToArray enumerates
            // the array.
            Guid?[] lstrIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(lstrIDs, pTran);
        }

        /// <summary>
        /// 根据ID删除
        /// </summary>
        void ICRUDable<TS76_01_ExamPlan_ModeInfo>.Delete(Object[] pIDs)
        {
            // This works the same way as the transactional form, but runs as a standalone
            // statement.
            Guid?[] lstrIDs = pIDs.Cast<Guid?>().ToArray();
            Delete(lstrIDs, null);
        }

			#endregion

        #endregion

        #region 查询

        /// <summary>
        /// 根据指定条件查询
        /// </summary>
        /// <param name="pWhereConditions">指定条件</param>
        /// <param name="pOrderBys">排序条件</param>
        /// <returns>符合条件的全部数据</returns>
        public TS76_01_ExamPlan_ModeInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
        {
			// The base filter fixes not-deleted rows of the current school. The text SQLUtil
			// builds for the conditions and ordering is appended right after it, so that text must
			// fit after an existing WHERE clause.
			StringBuilder lstrSQL = new StringBuilder();
            lstrSQL.AppendFormat("select * from [TS76_01_ExamPlan_Mode] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);

            lstrSQL.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
			lstrSQL.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<TS76_01_ExamPlan_ModeInfo> lstList = new List<TS76_01_ExamPlan_ModeInfo>();

            using (SqlDataReader lsqlDataReader = SQLHelper.ExecuteReader(lstrSQL.ToString()))
            {
                while (lsqlDataReader.Read())
                {
                    TS76_01_ExamPlan_ModeInfo lobjTS76_01_ExamPlan_ModeInfo = null;
                    Load(lsqlDataReader, out lobjTS76_01_ExamPlan_ModeInfo);
                    lstList.Add(lobjTS76_01_ExamPlan_ModeInfo);
                }
            }

			// Rows come back in the order the reader returns them. An empty result gives an empty
			// array.
			return lstList.ToArray();
        }

        /// <summary>
        /// 根据指定条件分页查询
        /// </summary>
        /// <param name="pWhereConditions">指定条件</param>
        /// <param name="pOrderBys">排序条件</param>
        /// <param name="pPageSize">每页行数</param>
        /// <param name="pCurrentPageIndex">当前页码(0为第一页)</param>
        /// <returns>符合条件的指定页的数据</returns>
        public PagedQueryResult<TS76_01_ExamPlan_ModeInfo> PagedQuery(IWhereCondition[] pWhereConditions,
                                                            OrderBy[] pOrderBys, 
                                                            Int32 pPageSize, 
                                                            Int32 pCurrentPageIndex)
        {
			// Three builders are used: the page query, a matching count query and the ORDER BY
			// list. The page query is assembled from the middle outward.
			StringBuilder lstrSQL = new StringBuilder();
			StringBuilder lstrCountSQL = new StringBuilder();
            StringBuilder lstrOrderBySQL = new StringBuilder();

            // The text starts at "* from" because the "select row_number() ..." prefix is inserted
            // in front of it later, once the ordering is known.
            lstrSQL.AppendFormat("* from [TS76_01_ExamPlan_Mode]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            lstrCountSQL.AppendFormat("select count(1) from [TS76_01_ExamPlan_Mode]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);

            if (pWhereConditions != null)
            {
                foreach (IWhereCondition lWhereCondition in pWhereConditions)
                {
                    // Each condition is added with AND to both the page query and the count query,
                    // so the total count describes the same filtered set as the page.
                    lstrSQL.AppendFormat(" and {0}", lWhereCondition.GetExpression());
                    lstrCountSQL.AppendFormat(" and {0}", lWhereCondition.GetExpression());
                }
            }

            // 组织排序条件，如果没有则预设按照ID降序
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                foreach (OrderBy lOrderBy in pOrderBys)
                {
                    // Each field name is wrapped in brackets with any "]" doubled, so it stays
                    // inside one identifier. A null name becomes "[]", and every direction other
                    // than Asc becomes desc.
                    lstrOrderBySQL.AppendFormat("[{0}] {1},",
                                    (lOrderBy.FieldName ?? String.Empty).Replace("]", "]]"),
                                    ((lOrderBy.Direction == OrderByDirections.Asc) ? "asc" : "desc"));
                }
                // This removes the comma left after the last sort field.
                lstrOrderBySQL.Remove(lstrOrderBySQL.Length - 1, 1);
            }
            else
            {
                lstrOrderBySQL.Append("[TID] desc");
            }
            // The finished text has the shape "select * from (select row_number() over(order by
            // [TID] desc) as ___rn,* from [TS76_01_ExamPlan_Mode] where ... ) as a where ___rn >0
            // and ___rn <=10", so the extra ___rn column appears in every row read.
            lstrSQL.Insert(0, "select * from (select row_number() over(order by " + lstrOrderBySQL.ToString() + ") as ___rn,");

            // The page index starts at 0. For example, size 10 and index 2 give "___rn >20 and
            // ___rn <=30", which is rows 21 to 30. A page past the end simply yields no rows.
            lstrSQL.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<TS76_01_ExamPlan_ModeInfo> lobjPagedQueryResult = new PagedQueryResult<TS76_01_ExamPlan_ModeInfo>();
            List<TS76_01_ExamPlan_ModeInfo> lstList = new List<TS76_01_ExamPlan_ModeInfo>();

            using (SqlDataReader lsqlDataReader = SQLHelper.ExecuteReader(lstrSQL.ToString()))
            {
                while (lsqlDataReader.Read())
                {
                    TS76_01_ExamPlan_ModeInfo lobjTS76_01_ExamPlan_ModeInfo = null;
                    Load(lsqlDataReader, out lobjTS76_01_ExamPlan_ModeInfo);
                    lstList.Add(lobjTS76_01_ExamPlan_ModeInfo);
                }
            }

            lobjPagedQueryResult.Entities = lstList.ToArray();

            // The count runs as a second query after the page has been read, using the same
            // filters but no paging.
            Int32 lRowCount = Convert.ToInt32((SQLHelper.ExecuteScalar(lstrCountSQL.ToString())));
            lobjPagedQueryResult.RowCount = lRowCount;

            Int32 mod = 0;
            // The page count is rounded up. For example, 25 rows at size 10 gives 2 remainder 5,
            // so 3 pages. A page size of 0 throws DivideByZeroException here, after both queries
            // have run.
            lobjPagedQueryResult.PageCount = Math.DivRem(lRowCount, pPageSize, out mod);
            if (mod > 0)
            {
                lobjPagedQueryResult.PageCount += 1;
            }

            return lobjPagedQueryResult;
        }

        /// <summary>
        /// 根据实体对的属性查询
        /// </summary>
        public TS76_01_ExamPlan_ModeInfo[] QueryByEntity(TS76_01_ExamPlan_ModeInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // Each non-null property of the query entity becomes an equality condition. An entity
            // with every property null therefore returns all live rows of the school.
            IWhereCondition[] lWheres = GetWhereConditionByEntity(pQueryEntity);

            return Query(lWheres, pOrderBys);
        }

        /// <summary>
        /// 根据实体对的属性分页查询
        /// </summary>
        public PagedQueryResult<TS76_01_ExamPlan_ModeInfo> PagedQueryByEntity(TS76_01_ExamPlan_ModeInfo pQueryEntity,
                                                                            OrderBy[] pOrderBys, 
                                                                            Int32 pPageSize, 
                                                                            Int32 pCurrentPageIndex)
        {
            // This applies the same equality conditions as QueryByEntity, then hands them to the
            // paged query.
            IWhereCondition[] lWheres = GetWhereConditionByEntity(pQueryEntity);

            return PagedQuery(lWheres, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        #endregion

        #region 根据实体的属性获取实体的不空属性组成LIST<EqualsCondition>

        /// <summary>
        /// 根据实体的属性查询条件
        /// </summary>
        public static IWhereCondition[] GetWhereConditionByEntity(TS76_01_ExamPlan_ModeInfo pQueryEntity)
        {
            // SchoolID and IsDelete are never turned into conditions, because Query and PagedQuery
            // already add their own filters for them. A null query entity throws
            // NullReferenceException at the first property read.
            List<EqualsCondition> lstWhereCondition = new List<EqualsCondition>();

            if (pQueryEntity.TID !=null )
            {
                // Each condition names its column as a plain string, so renaming a property does
                // not update these names.
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID});
            }
            if (pQueryEntity.CreateDateTime !=null )
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
            }
            if (pQueryEntity.CreatePersonID !=null )
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
            }
            if (pQueryEntity.LastUpdateDateTime !=null )
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
            }
            if (pQueryEntity.LastUpdatePersonID !=null )
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
            }
            if (pQueryEntity.PlanID !=null )
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "PlanID", Value = pQueryEntity.PlanID});
            }
            if (pQueryEntity.ModeID !=null )
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "ModeID", Value = pQueryEntity.ModeID});
            }
            if (pQueryEntity.TypeID !=null )
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "TypeID", Value = pQueryEntity.TypeID});
            }
            if (pQueryEntity.ModeName !=null )
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "ModeName", Value = pQueryEntity.ModeName});
            }
            if (pQueryEntity.TypeName !=null )
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "TypeName", Value = pQueryEntity.TypeName});
            }
            if (pQueryEntity.ExamID !=null )
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "ExamID", Value = pQueryEntity.ExamID});
            }
            if (pQueryEntity.ExamCode !=null )
            {
                lstWhereCondition.Add(new EqualsCondition() { FieldName = "ExamCode", Value = pQueryEntity.ExamCode});
            }


            // The list holds only EqualsCondition items, and it is returned as the wider
            // IWhereCondition array the query methods take.
            return lstWhereCondition.ToArray();
        }

        #endregion

        #region 从SqlDataReader中读取为TS76_01_ExamPlan_ModeInfo

        /// <summary>
        /// 从SqlDataReader中读取为TS76_01_ExamPlan_ModeInfo
        /// </summary>
        /// <param name="pReader">SqlDataReader</param>
        /// <param name="pInstance">URP -> 行政政务管理 -> 选考方案模式对象</param>
        public static void Load(IDataReader pReader, out TS76_01_ExamPlan_ModeInfo pInstance)
        {
            // A new entity is created for each row, and its PersistenceHandle is created and its
            // Load called before any field is filled in. The reader must already be positioned on
            // a row, which callers ensure with Read().
            pInstance = new TS76_01_ExamPlan_ModeInfo();
            pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();


			// Columns are read by name, and a DBNull leaves the property at its default. The casts
			// need exact column types: IsDelete, for example, must come back as an int, or the
			// (Int32?) cast throws InvalidCastException.
			if (pReader["TID"] != DBNull.Value) pInstance.TID = (Guid?)pReader["TID"];
			if (pReader["SchoolID"] != DBNull.Value) pInstance.SchoolID = (string)pReader["SchoolID"];
			if (pReader["CreateDateTime"] != DBNull.Value) pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
			if (pReader["CreatePersonID"] != DBNull.Value) pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
			if (pReader["LastUpdateDateTime"] != DBNull.Value) pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
			if (pReader["LastUpdatePersonID"] != DBNull.Value) pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
			if (pReader["IsDelete"] != DBNull.Value) pInstance.IsDelete = (Int32?)pReader["IsDelete"];
			if (pReader["PlanID"] != DBNull.Value) pInstance.PlanID = (string)pReader["PlanID"];
			if (pReader["ModeID"] != DBNull.Value) pInstance.ModeID = (string)pReader["ModeID"];
			if (pReader["TypeID"] != DBNull.Value) pInstance.TypeID = (string)pReader["TypeID"];
			if (pReader["ModeName"] != DBNull.Value) pInstance.ModeName = (string)pReader["ModeName"];
			if (pReader["TypeName"] != DBNull.Value) pInstance.TypeName = (string)pReader["TypeName"];
			if (pReader["ExamID"] != DBNull.Value) pInstance.ExamID = (string)pReader["ExamID"];
			if (pReader["ExamCode"] != DBNull.Value) pInstance.ExamCode = (string)pReader["ExamCode"];
        }

        #endregion
    }
}
