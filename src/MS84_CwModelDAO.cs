/*
 * Reads and writes rows of the [MS84_CwModel] table for the school of the current user, and maps
 * each row to an MS84_CwModelInfo. Every read filters on the user's SchoolID and, except
 * GetAll(true), on IsDelete=0. Every insert and update first stamps SchoolID and the update audit
 * fields on the entity from the current user. Deletes are soft: they set IsDelete=1 and refresh
 * the update audit columns, so the row stays in the table. Writes run through SQLHelper, either
 * inside a caller-supplied transaction or on their own, and every read builds its entities through
 * the static Load. The entity-based queries turn an entity's non-null properties into equality
 * conditions and then hand them to Query or PagedQuery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using System.Data;
using System.Data.SqlClient;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.DAL.Base;

namespace DALMERO.DAL {/// <summary>
 /// 课程资源模型数据访问
 /// </summary>
    public class MS84_CwModelDAO : BaseWSDAO, ICRUDable<MS84_CwModelInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<MS84_CwModelInfo> {

        /// <summary>
        /// Each method later casts CurrentUserInfo to BasicUserInfo to read SchoolID and PersonID,
        /// so those casts throw InvalidCastException unless the current user info is of that type.
        /// </summary>
        public MS84_CwModelDAO(DALMERO.Utility.WSUserInfo pUserInfo)
            : base(pUserInfo) { }
        
        #region ICRUDable<T> 成员
        /// <summary>
        /// 创建实体的数据访问方法．
        /// </summary>
        /// <param name="pEntity">需要创建的实体．</param>
        public void Create(MS84_CwModelInfo pEntity) { 
            // A null transaction sends the overload below down its non-transactional branch, so
            // the insert runs as its own command.
            this.Create(pEntity, null);
        }
        
        /// <summary>
        /// 创建实体的数据访问方法．
        /// </summary>
        /// <param name="pEntity">需要创建的实体．</param>
        /// <param name="pTran">创建的事务</param>
        public void Create(MS84_CwModelInfo pEntity, IDbTransaction pTran) {
            // The check comes before the stamping below, so a null entity fails before any field
            // is touched or any SQL is built.
            if (pEntity == null) {
                throw new ArgumentNullException("pEntity");
            }
            
            // Any SchoolID the caller set is overwritten with the current user's, so the new row
            // always lands in the user's school, which is the column every read and delete in this
            // class filters on.
            pEntity.SchoolID = ((BasicUserInfo)this.CurrentUserInfo).SchoolID;
            // The create and last-update times come from two separate DateTime.Now reads on the
            // application's clock, so they can differ by a few ticks.
            pEntity.CreateDateTime = DateTime.Now;
            pEntity.CreatePersonID = ((BasicUserInfo)this.CurrentUserInfo).PersonID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = ((BasicUserInfo)this.CurrentUserInfo).PersonID;
            // A new row always starts live; the reads only return rows with IsDelete=0, and the
            // Delete methods set it to 1.
            pEntity.IsDelete = 0;
            StringBuilder sql = new StringBuilder();
 
            sql.Append("insert into [MS84_CwModel](");
            // The insert lists all 19 columns, each bound by a named parameter of the same name
            // below, so adding a column means touching the column list, the value list, the
            // parameter array and the index assignments together.
            sql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[CwNo],[CwTitle],[CwType],[Label],[IsRes],[CwStatus],[EditionNo],[Describe],[RM1],[RM2],[RM3],[RM4])");
            sql.Append(" values (");
            sql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@CwNo,@CwTitle,@CwType,@Label,@IsRes,@CwStatus,@EditionNo,@Describe,@RM1,@RM2,@RM3,@RM4);");

            // The index assignments that follow depend on this array's order, from TID at index 0
            // to RM4 at index 18; inserting a parameter in the middle shifts every later index.
            SqlParameter[] parameters = {new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
				new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@IsDelete",SqlDbType.Int,4),
				new SqlParameter("@CwNo",SqlDbType.VarChar,50),
				new SqlParameter("@CwTitle",SqlDbType.VarChar,500),
				new SqlParameter("@CwType",SqlDbType.VarChar,50),
				new SqlParameter("@Label",SqlDbType.VarChar,500),
				new SqlParameter("@IsRes",SqlDbType.Int,4),
				new SqlParameter("@CwStatus",SqlDbType.VarChar,50),
				new SqlParameter("@EditionNo",SqlDbType.VarChar,50),
				new SqlParameter("@Describe",SqlDbType.VarChar,1500),
				new SqlParameter("@RM1",SqlDbType.VarChar,500),
				new SqlParameter("@RM2",SqlDbType.VarChar,500),
				new SqlParameter("@RM3",SqlDbType.VarChar,500),
				new SqlParameter("@RM4",SqlDbType.VarChar,500)};
			// The key is taken from the entity as given; this method does not generate one, so the
			// caller sets TID before calling.
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.CwNo;
			parameters[8].Value = pEntity.CwTitle;
			parameters[9].Value = pEntity.CwType;
			parameters[10].Value = pEntity.Label;
			parameters[11].Value = pEntity.IsRes;
			parameters[12].Value = pEntity.CwStatus;
			parameters[13].Value = pEntity.EditionNo;
			parameters[14].Value = pEntity.Describe;
			parameters[15].Value = pEntity.RM1;
			parameters[16].Value = pEntity.RM2;
			parameters[17].Value = pEntity.RM3;
			parameters[18].Value = pEntity.RM4;
            // The transaction is cast to SqlTransaction, so passing any other IDbTransaction
            // implementation throws InvalidCastException before the command runs.
            if (pTran != null) {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else {
                // Without a transaction the insert is committed on its own and cannot be rolled
                // back together with other writes.
                SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }

        }
        /// <summary>
        /// 根据实体的主键获取信息实体
        /// </summary>
        /// <param name="pID">实体的主键</param>
        public MS84_CwModelInfo GetByID(Guid? pID) {
            // A null key returns null at once, without querying, which is the same result as a key
            // that matches no row.
            if (pID == null) {
                return null;
            }
			string id = pID.ToString(); 
            StringBuilder sql = new StringBuilder();
 
            // The Guid string and the school id are written into the statement text; a row is
            // found only if it has this TID, is not soft-deleted and belongs to the current
            // school, so a deleted row or another school's row gives null.
            sql.AppendFormat("select * from [MS84_CwModel] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",id,((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            MS84_CwModelInfo entity = null;
            // The using block disposes the reader even if Load throws on a bad column value.
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString())) {
                while (reader.Read()) {
                    // Only the first matching row is loaded and the break ends the loop after it;
                    // if no row matches, entity stays null and null is returned.
                    Load(reader, out entity);
                    break;
                }
            }
            return entity;
        }
		// <summary>
        /// 根据实体的主键获取信息实体
        /// </summary>
        /// <param name="pID">实体的主键</param>
		MS84_CwModelInfo ICRUDable<MS84_CwModelInfo>.GetByID(object pID) {
			// The object is unboxed to Guid?: a boxed Guid or null converts, while any other type,
			// such as a string holding a Guid, throws InvalidCastException.
			Guid? tempVakue = (Guid?)pID;
			return this.GetByID(tempVakue);
		}


        /// <summary>
        /// 获取所有对象实体
        /// </summary>
        /// <param name="pIncludeDeleted">是否包含已删除的</param>
        public MS84_CwModelInfo[] GetAll(bool pIncludeDeleted) {
            StringBuilder sql = new StringBuilder();
            // With pIncludeDeleted true, "1=1" replaces the IsDelete test, so soft-deleted rows
            // come back too; the school filter still applies in both branches.
            if (pIncludeDeleted) {
                sql.AppendFormat("select * from [MS84_CwModel] where 1=1  and SchoolID='{0}'", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            } else {
                sql.AppendFormat("select * from [MS84_CwModel] where IsDelete=0  and SchoolID='{0}'", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            }
            // Each row becomes a new entity through Load, so a school with no rows yields an empty
            // array rather than null.
            List<MS84_CwModelInfo> list = new List<MS84_CwModelInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString())) {
                while (reader.Read()) {
                    MS84_CwModelInfo entity;
                    Load(reader, out entity);
                    list.Add(entity);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 获取所有对象实体(不包含已删除的)
        /// </summary>
        public MS84_CwModelInfo[] GetAll() {
            // The parameterless form excludes soft-deleted rows.
            return GetAll(false);
        }
        
        /// <summary>
        /// 更新实体的数据访问方法．
        /// </summary>
        /// <param name="pEntity">需要更新的实体．</param>
        /// <param name="pTran">更新的事务</param>
        public void Update(MS84_CwModelInfo pEntity, IDbTransaction pTran) {
            if (pEntity == null) {
                throw new ArgumentNullException("pEntity");
            }
            
            // SchoolID and the two update stamps are overwritten from the current user before the
            // SQL is built, so the values the caller put there are not kept.
            pEntity.SchoolID = ((BasicUserInfo)this.CurrentUserInfo).SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = ((BasicUserInfo)this.CurrentUserInfo).PersonID;
            StringBuilder sql = new StringBuilder();
 
            sql.Append("update [MS84_CwModel] set ");
            // Every content column is set from the entity, including properties that are null; the
            // create stamps, SchoolID and IsDelete are not in the list, so Update cannot change
            // who created a row or restore a soft-deleted one.
            sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[CwNo]=@CwNo,[CwTitle]=@CwTitle,[CwType]=@CwType,[Label]=@Label,[IsRes]=@IsRes,[CwStatus]=@CwStatus,[EditionNo]=@EditionNo,[Describe]=@Describe,[RM1]=@RM1,[RM2]=@RM2,[RM3]=@RM3,[RM4]=@RM4");
            // The row must match both TID and the current school; a TID from another school
            // matches nothing, and the statement then changes no row without raising an error
            // here. IsDelete is not tested, so soft-deleted rows are still updated.
            sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The index assignments below follow this order, with the key parameters TID and
            // SchoolID last at indexes 14 and 15.
            SqlParameter[] parameters = {new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
				new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
				new SqlParameter("@CwNo",SqlDbType.VarChar,50),
				new SqlParameter("@CwTitle",SqlDbType.VarChar,500),
				new SqlParameter("@CwType",SqlDbType.VarChar,50),
				new SqlParameter("@Label",SqlDbType.VarChar,500),
				new SqlParameter("@IsRes",SqlDbType.Int,4),
				new SqlParameter("@CwStatus",SqlDbType.VarChar,50),
				new SqlParameter("@EditionNo",SqlDbType.VarChar,50),
				new SqlParameter("@Describe",SqlDbType.VarChar,1500),
				new SqlParameter("@RM1",SqlDbType.VarChar,500),
				new SqlParameter("@RM2",SqlDbType.VarChar,500),
				new SqlParameter("@RM3",SqlDbType.VarChar,500),
				new SqlParameter("@RM4",SqlDbType.VarChar,500),
				new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
				new SqlParameter("@SchoolID",SqlDbType.VarChar,50)};
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.CwNo;
			parameters[3].Value = pEntity.CwTitle;
			parameters[4].Value = pEntity.CwType;
			parameters[5].Value = pEntity.Label;
			parameters[6].Value = pEntity.IsRes;
			parameters[7].Value = pEntity.CwStatus;
			parameters[8].Value = pEntity.EditionNo;
			parameters[9].Value = pEntity.Describe;
			parameters[10].Value = pEntity.RM1;
			parameters[11].Value = pEntity.RM2;
			parameters[12].Value = pEntity.RM3;
			parameters[13].Value = pEntity.RM4;
			parameters[14].Value = pEntity.TID;
			// The school comes from the current user again, and a null SchoolID becomes an empty
			// string, so the where clause then matches only rows stored with an empty SchoolID.
			parameters[15].Value = ((BasicUserInfo)this.CurrentUserInfo).SchoolID ?? string.Empty;
            if (pTran != null) {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), parameters);
            }
            else {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), parameters);
            }

        }
        /// <summary>
        /// 更新实体的数据访问方法．
        /// </summary>
        /// <param name="pEntity">需要更新的实体．</param>
        
        public void Update(MS84_CwModelInfo pEntity) {
             // A null transaction runs the update as its own command.
             this.Update(pEntity, null);
        }
        /// <summary>
        /// 非空更新实体的数据访问方法．
        /// </summary>
        /// <param name="pEntity">需要更新的实体．</param>
        /// <param name="pTran">更新的事务</param>
        public void UpdateNotNull(MS84_CwModelInfo pEntity, IDbTransaction pTran) {
            if (pEntity == null) {
                throw new ArgumentNullException("pEntity");
            }
            
            // These stamps are set before the null checks below, so they take part in the partial
            // update like the other fields.
            pEntity.SchoolID = ((BasicUserInfo)this.CurrentUserInfo).SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = ((BasicUserInfo)this.CurrentUserInfo).PersonID;
            // This records whether any set clause was added, since an update statement with no set
            // clause cannot run.
            bool changed = false;
            List<SqlParameter> paramList = new List<SqlParameter>();
            StringBuilder sql = new StringBuilder();
 
            // Each non-null property adds "[Col]=@Col," and a matching parameter, and each null
            // property leaves its column untouched. With only CwTitle set and PersonID non-null,
            // the statement becomes "set
            // [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[CwTitle]=@CwTitle"
            // before the where clause.
            sql.Append("update [MS84_CwModel] set ");
            // LastUpdateDateTime was just set from DateTime.Now, so this branch is always taken
            // and changed always becomes true here.
            if (pEntity.LastUpdateDateTime != null) {
                sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				SqlParameter para = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
                para.Value = pEntity.LastUpdateDateTime;
				paramList.Add(para);
                changed = true;
            }
            // PersonID comes from the current user, so this clause is added only when that user
            // has a non-null PersonID.
            if (pEntity.LastUpdatePersonID != null) {
                sql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				SqlParameter para = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
                para.Value = pEntity.LastUpdatePersonID;
				paramList.Add(para);
                changed = true;
            }
            if (pEntity.CwNo != null) {
                sql.Append("[CwNo]=@CwNo,");
				SqlParameter para = new SqlParameter("@CwNo", SqlDbType.VarChar, 50);
                para.Value = pEntity.CwNo;
				paramList.Add(para);
                changed = true;
            }
            if (pEntity.CwTitle != null) {
                sql.Append("[CwTitle]=@CwTitle,");
				SqlParameter para = new SqlParameter("@CwTitle", SqlDbType.VarChar, 500);
                para.Value = pEntity.CwTitle;
				paramList.Add(para);
                changed = true;
            }
            if (pEntity.CwType != null) {
                sql.Append("[CwType]=@CwType,");
				SqlParameter para = new SqlParameter("@CwType", SqlDbType.VarChar, 50);
                para.Value = pEntity.CwType;
				paramList.Add(para);
                changed = true;
            }
            if (pEntity.Label != null) {
                sql.Append("[Label]=@Label,");
				SqlParameter para = new SqlParameter("@Label", SqlDbType.VarChar, 500);
                para.Value = pEntity.Label;
				paramList.Add(para);
                changed = true;
            }
            if (pEntity.IsRes != null) {
                sql.Append("[IsRes]=@IsRes,");
				SqlParameter para = new SqlParameter("@IsRes", SqlDbType.Int, 4);
                para.Value = pEntity.IsRes;
				paramList.Add(para);
                changed = true;
            }
            if (pEntity.CwStatus != null) {
                sql.Append("[CwStatus]=@CwStatus,");
				SqlParameter para = new SqlParameter("@CwStatus", SqlDbType.VarChar, 50);
                para.Value = pEntity.CwStatus;
				paramList.Add(para);
                changed = true;
            }
            if (pEntity.EditionNo != null) {
                sql.Append("[EditionNo]=@EditionNo,");
				SqlParameter para = new SqlParameter("@EditionNo", SqlDbType.VarChar, 50);
                para.Value = pEntity.EditionNo;
				paramList.Add(para);
                changed = true;
            }
            if (pEntity.Describe != null) {
                sql.Append("[Describe]=@Describe,");
				SqlParameter para = new SqlParameter("@Describe", SqlDbType.VarChar, 1500);
                para.Value = pEntity.Describe;
				paramList.Add(para);
                changed = true;
            }
            if (pEntity.RM1 != null) {
                sql.Append("[RM1]=@RM1,");
				SqlParameter para = new SqlParameter("@RM1", SqlDbType.VarChar, 500);
                para.Value = pEntity.RM1;
				paramList.Add(para);
                changed = true;
            }
            if (pEntity.RM2 != null) {
                sql.Append("[RM2]=@RM2,");
				SqlParameter para = new SqlParameter("@RM2", SqlDbType.VarChar, 500);
                para.Value = pEntity.RM2;
				paramList.Add(para);
                changed = true;
            }
            if (pEntity.RM3 != null) {
                sql.Append("[RM3]=@RM3,");
				SqlParameter para = new SqlParameter("@RM3", SqlDbType.VarChar, 500);
                para.Value = pEntity.RM3;
				paramList.Add(para);
                changed = true;
            }
            if (pEntity.RM4 != null) {
                sql.Append("[RM4]=@RM4,");
				SqlParameter para = new SqlParameter("@RM4", SqlDbType.VarChar, 500);
                para.Value = pEntity.RM4;
				paramList.Add(para);
                changed = true;
            }
            
            // The early return only runs when no clause was added; after the unconditional
            // LastUpdateDateTime clause above, the statement is always executed.
            if (!changed) { return; }
            // Every clause ends in a comma, so exactly one trailing comma is dropped before the
            // where clause is appended.
            sql.Remove(sql.Length - 1, 1);
            sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

			// The key parameters go after the set parameters; SqlClient binds them by name, so
			// their place in the list does not matter.
			SqlParameter paraTID = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
			paraTID.Value = pEntity.TID;
			paramList.Add(paraTID);
			SqlParameter paraSchoolID = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
			// As in Update, a null school becomes an empty string, so the row must carry that same
			// value to match.
			paraSchoolID.Value = ((BasicUserInfo)this.CurrentUserInfo).SchoolID ?? string.Empty;
			paramList.Add(paraSchoolID);
            if (pTran != null) {
                SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), paramList.ToArray());
            }
            else {
                SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), paramList.ToArray());
            }
        }
        /// <summary>
        /// 非空更新实体的数据访问方法．
        /// </summary>
        /// <param name="pEntity">需要更新的实体．</param>
        
        public void UpdateNotNull(MS84_CwModelInfo pEntity) {
             // A null transaction runs the partial update as its own command.
             this.UpdateNotNull(pEntity, null);
        }
  
        /// <summary>
        /// 删除实体的数据访问方法．
        /// </summary>
        /// <param name="pEntity">需要删除的实体．</param>
        
        public void Delete(MS84_CwModelInfo pEntity) {
             // A null transaction runs the soft delete as its own command.
             this.Delete(pEntity, null);
        }
        /// <summary>
        /// 删除实体的数据访问方法．
        /// </summary>
        /// <param name="pEntity">需要删除的实体．</param>
        /// <param name="pTran">删除的事务</param>
        public void Delete(MS84_CwModelInfo pEntity, IDbTransaction pTran) {
            if (pEntity == null) {
                throw new ArgumentNullException("pEntity");
            }
            // Unlike Delete(Guid?), which quietly does nothing on a null key, an entity without a
            // TID raises ArgumentException.
            if (pEntity.TID == null) {
                throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
            }
            // The entity is reduced to its key, so only TID and the current school decide which
            // row is marked.
            this.Delete(pEntity.TID, pTran);
        }
        /// <summary>
        /// 删除实体的数据访问方法．
        /// </summary>
        /// <param name="pID">需要删除的实体的ID．</param>
		/// <param name="pTran">删除的事务</param>
        public void Delete(Guid? pID, IDbTransaction pTran) {
            // A null key returns without touching the database.
            if (pID == null) {
                return;
            }
            StringBuilder sql = new StringBuilder();
       
            // The delete is only an update: IsDelete becomes 1, so the reads here stop returning
            // the row while GetAll(true) still does. The update time comes from the database
            // server's getdate(), not from the application clock used by Create and Update.
            sql.AppendFormat("update [MS84_CwModel] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The three parameters are bound by name, so their order does not have to follow the
            // statement text.
            SqlParameter[] paras = new SqlParameter[] {
                 new SqlParameter() {
					ParameterName = "@LastUpdatePersonID",
					SqlDbType = System.Data.SqlDbType.NVarChar,
					Size = 50,
                    Value = ((BasicUserInfo)this.CurrentUserInfo).PersonID
                },
				new SqlParameter() {
					ParameterName = "@SchoolID",
					SqlDbType = System.Data.SqlDbType.VarChar,
					Size = 50,
                    Value = ((BasicUserInfo)this.CurrentUserInfo).SchoolID
                },
                new SqlParameter(){
                    	ParameterName="@TID",
						SqlDbType=System.Data.SqlDbType.UniqueIdentifier,
						Size=16,
						Value=pID
                }
            };
            // As with the other writes, a transaction other than a SqlTransaction fails in the
            // cast.
            if (pTran != null) {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), paras);
			}
            else {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), paras);
            }
        }
		
		/// <summary>
        /// 删除实体的数据访问方法．
        /// </summary>
        /// <param name="pID">需要删除的实体的ID．</param>
		/// <param name="pTran">删除的事务</param>
        void ICRUDable<MS84_CwModelInfo>.Delete(object pID, IDbTransaction pTran) {
            // The same unboxing rule as the interface GetByID applies: a boxed Guid or null
            // converts, and other types throw InvalidCastException.
            Guid? tempVakue = (Guid?)pID;
			this.Delete(tempVakue, pTran);
        }
        /// <summary>
        /// 删除指定实体的数据访问方法
        /// </summary>
        /// <param name="pEntities">需要删除的实体．</param>
		/// <param name="pTran">删除使用的事务</param>
        public void Delete(MS84_CwModelInfo[] pEntities, IDbTransaction pTran) {
			// The keys are collected into an array of the same length; a null element throws
			// ArgumentNullException before any row is marked. Null TIDs are not checked here,
			// unlike in the single-entity Delete.
			Guid?[] ids = new Guid?[pEntities.Length];
			for (int i = 0; i < pEntities.Length; i++) {
				if (pEntities[i] == null) {
					throw new ArgumentNullException("pEntity");
				}
				ids[i] = pEntities[i].TID;
			}
			// All the keys go to the array overload, so the batch is marked by one UPDATE
			// statement.
			this.Delete(ids, pTran);
        }

        /// <summary>
        /// 删除指定实体的数据访问方法
        /// </summary>
        /// <param name="pEntities">需要删除的实体．</param>
        public void Delete(MS84_CwModelInfo[] pEntities) {
            // A null transaction runs the batch soft delete as its own command.
            this.Delete(pEntities, null);
        }
        
        /// <summary>
        /// 删除指定ID实体的数据访问方法
        /// </summary>
        /// <param name="pIDs">需要删除的实体ID．</param>
        public void Delete(Guid?[] pIDs) {
            // A null transaction runs the keyed batch soft delete as its own command.
            this.Delete(pIDs, null);
        }
  
       /// <summary>
        /// 删除指定ID的实体的数据访问方法
        /// </summary>
        /// <param name="pIDs">需要删除的实体ID．</param>
        /// <param name="pTran">删除使用的事务</param>
        public void Delete(Guid?[] pIDs, IDbTransaction pTran) {
            // A null or empty array returns early; this also keeps the Substring below from being
            // asked for a length of minus one on an empty builder.
            if (pIDs == null || pIDs.Length == 0) {
                return;
            }
            StringBuilder idsSb = new StringBuilder();
            // Each key is written as a quoted string followed by a comma: for keys a and b the
            // builder holds "'a','b',", and the Substring below drops the last comma to give
            // "'a','b'".
            foreach (Guid? id in pIDs) {
                idsSb.AppendFormat("'{0}',", id.ToString());
            }
            StringBuilder sql = new StringBuilder();
            // The same soft-delete update as the single-key Delete, applied to every key in the IN
            // list.
            sql.Append("update [MS84_CwModel] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 ");
            // Keys that belong to another school or do not exist are left out by the SchoolID
            // test; no count of marked rows is checked.
            sql.Append(" where [TID] in (" + idsSb.ToString().Substring(0, idsSb.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            // Only the person and the school are parameters; the keys are already part of the
            // statement text.
            SqlParameter[] paras = new SqlParameter[] {
                 new SqlParameter() {
					ParameterName = "@LastUpdatePersonID",
					SqlDbType = System.Data.SqlDbType.NVarChar,
					Size = 50,
                    Value = ((BasicUserInfo)this.CurrentUserInfo).PersonID
                },
				new SqlParameter() {
					ParameterName = "@SchoolID",
					SqlDbType = System.Data.SqlDbType.VarChar,
					Size = 50,
                    Value = ((BasicUserInfo)this.CurrentUserInfo).SchoolID
                }
            };
            if (pTran != null) {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), paras);
            }
            else {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), paras);
            }
        }
		
		/// <summary>
        /// 删除指定ID的实体的数据访问方法
        /// </summary>
        /// <param name="pIDs">需要删除的实体ID．</param>
        /// <param name="pTran">删除使用的事务</param>
        void ICRUDable<MS84_CwModelInfo>.Delete(object[] pIDs, IDbTransaction pTran) {
			// Cast unboxes each element to Guid? when ToArray enumerates it, so a null array
			// throws ArgumentNullException and a non-Guid element throws InvalidCastException
			// before any SQL runs.
			Guid?[] tempVakues = pIDs.Cast<Guid?>().ToArray();
            this.Delete(tempVakues , pTran);
        }

        /// <summary>
        /// 删除指定ID的实体的数据访问方法
        /// </summary>
        /// <param name="pIDs">需要删除的实体ID．</param>
		void ICRUDable<MS84_CwModelInfo>.Delete(object[] pIDs) {
			// Same conversion as above; the null transaction runs the soft delete as its own
			// command.
			Guid?[] tempVakues = pIDs.Cast<Guid?>().ToArray();
            this.Delete(tempVakues , null);
        }
        #endregion

        #region IQueryable<T> 成员
        /// <summary>
        /// 实体查询的数据访问方法．
		/// </summary>
		/// <param name="pWhereConditions">用于查询实体的条件．</param>
		/// <param name="pOrderBys">实体查询的结果排序方式．</param>
        /// <returns>返回符合实体查询条件的实体集．</returns>
        public MS84_CwModelInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys) {
            StringBuilder sql = new StringBuilder();
 
            // The base filter always limits the result to live rows of the current school; the
            // fragments from SQLUtil are appended right after it, so they must continue this where
            // clause.
            sql.AppendFormat("select * from [MS84_CwModel] where [IsDelete]=0 and [SchoolID]='{0}' ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            sql.Append(DALMERO.Infrastructure.Utility.DataAccess.Query.SQLUtil.GenerateWhereSentence(pWhereConditions));
            sql.Append(DALMERO.Infrastructure.Utility.DataAccess.Query.SQLUtil.GenerateOrderBySentence(pOrderBys));
            // Rows are loaded in reader order; when no rows match, an empty array comes back.
            List<MS84_CwModelInfo> list = new List<MS84_CwModelInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString())) {
                while (reader.Read()) {
                    MS84_CwModelInfo entity;
                    Load(reader, out entity);
                    list.Add(entity);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 实体查询的数据访问方法．
        /// </summary>
        /// <param name="pWhereConditions">用于查询实体的条件．</param>
        /// <param name="pOrderBys">实体查询的结果排序方式． </param>

        ///<param name="pPageSize">页面大小</param> 
        ///<param name="pCurrentPageIndex">当前的页数</param> 
        /// <returns>返回符合实体查询条件的实体集．</returns>
        public PagedQueryResult<MS84_CwModelInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex) {
            // Two statements are built side by side, one for the page and one for the total count,
            // so both share exactly the same filter.
            StringBuilder sql = new StringBuilder();
            StringBuilder sqlCount = new StringBuilder();
            sql.AppendFormat("select * from [MS84_CwModel]  where [IsDelete]=0 and [SchoolID]='{0}'  ",((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            sqlCount.AppendFormat("select count(1) from [MS84_CwModel]  where [IsDelete]=0 and [SchoolID]='{0}'  ", ((BasicUserInfo)this.CurrentUserInfo).SchoolID);
            // Each condition is appended as " and expression" to both statements; a null array
            // adds nothing and leaves only the base filter.
            if (pWhereConditions != null) {
                foreach (IWhereCondition w in pWhereConditions) {
                    sql.AppendFormat(" and {0}", w.GetExpression());
                    sqlCount.AppendFormat(" and {0}", w.GetExpression());
                }
            }
            StringBuilder orderBy = new StringBuilder();
            // Each OrderBy becomes "[Field] asc," or "[Field] desc," and the last comma is
            // removed. For example, CwNo ascending then CwTitle descending gives " order by [CwNo]
            // asc,[CwTitle] desc".
            if (pOrderBys != null && pOrderBys.Length > 0) {
                orderBy.Append(" order by ");
                foreach (OrderBy o in pOrderBys) {
                    orderBy.AppendFormat("[{0}] {1},", o.FieldName, o.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                orderBy.Remove(orderBy.Length - 1, 1);
            } 
			else
			{
				// With no order given, rows are numbered by TID descending, so page boundaries
				// still have a fixed basis.
				orderBy.AppendFormat(" order by [TID] desc");
			}
			// The text is inserted right after the leading "select " (7 characters), turning the
			// query into "select * from (select ROW_NUMBER() OVER ( order by ...) AS ___rn, * from
			// [MS84_CwModel] where ...". The row number follows the chosen order, and the ___rn
			// column is ignored by Load.
			sql.Insert("select ".Length, string.Format("* from (select ROW_NUMBER() OVER ({0}) AS ___rn, ", orderBy.ToString()));

			// Pages are zero-based: with a page size of 10, index 0 keeps rows with ___rn from 1
			// to 10, and index 2 keeps rows 21 to 30.
			sql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
			
            PagedQueryResult<MS84_CwModelInfo> result = new PagedQueryResult<MS84_CwModelInfo>();
            List<MS84_CwModelInfo> list = new List<MS84_CwModelInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sql.ToString())) {
                while (reader.Read()) {
                    MS84_CwModelInfo entity;
                    Load(reader, out entity);
                    list.Add(entity);
                }
            }
            result.Entities = list.ToArray();
            // The count runs as a separate command after the page reader is closed, outside any
            // transaction, so it counts every matching row and not just the page.
            int rowCount = Convert.ToInt32(SQLHelper.ExecuteScalar(sqlCount.ToString()));
            result.RowCount = rowCount;
            int pageCount = 0;
            // DivRem returns the number of full pages and puts the remainder in pageCount; any
            // remainder adds one partial page. For 25 rows at size 10 the quotient is 2 and the
            // remainder 5, giving 3 pages. A page size of 0 makes DivRem throw
            // DivideByZeroException after the page query has run.
            result.PageCount = Math.DivRem(rowCount, pPageSize, out pageCount);
            if (pageCount > 0) { result.PageCount++; }
            return result;
        }
        /// <summary>
        /// 根据实体动态查询实体的数据访问方法．
        /// </summary>
        /// <param name="pQueryEntity">用于查询实体的实体．</param>
		/// <param name="pOrderBys">实体查询的结果排序方式．  </param>
        /// <returns>返回符合实体查询条件的实体集．</returns>
        public MS84_CwModelInfo[] QueryByEntity(MS84_CwModelInfo pQueryEntity, OrderBy[] pOrderBys) {
            // The entity's non-null properties become equality conditions, and Query adds its own
            // live-row and school filter on top.
            return this.Query(GetWhereConditionByEntity(pQueryEntity), pOrderBys);
        }

        /// <summary>
        /// 根据实体动态查询实体的数据访问方法．
        /// </summary>
        /// <param name="pQueryEntity">用于查询实体的实体</param>
		/// <param name="pOrderBys">实体查询的结果排序方式．  </param>

        ///<param name="pPageSize">页面大小</param> 
        ///<param name="pCurrentPageIndex">当前的页数</param> 
        /// <returns>返回符合实体查询条件的实体集分页实体</returns>
        public PagedQueryResult<MS84_CwModelInfo> PagedQueryByEntity(MS84_CwModelInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex) {
            // The same conversion as QueryByEntity, followed by the paging rules of PagedQuery.
            IWhereCondition[] _where = GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(_where, pOrderBys, pPageSize, pCurrentPageIndex);
        }

		
		/// <summary>
		/// One EqualsCondition is added for each of 17 non-null properties; SchoolID and IsDelete
		/// are left out because the query methods add those filters themselves. A null entity
		/// throws NullReferenceException at the first property access. An all-null entity yields an
		/// empty array, which through PagedQueryByEntity leaves only the base filter.
		/// </summary>
		public static IWhereCondition[] GetWhereConditionByEntity(MS84_CwModelInfo pQueryEntity) {
            List<EqualsCondition> list = new List<EqualsCondition>();
			if (pQueryEntity.TID != null) {
                list.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID});
            }
			if (pQueryEntity.CreateDateTime != null) {
                list.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime});
            }
			if (pQueryEntity.CreatePersonID != null) {
                list.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID});
            }
			if (pQueryEntity.LastUpdateDateTime != null) {
                list.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime});
            }
			if (pQueryEntity.LastUpdatePersonID != null) {
                list.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID});
            }
			if (pQueryEntity.CwNo != null) {
                list.Add(new EqualsCondition() { FieldName = "CwNo", Value = pQueryEntity.CwNo});
            }
			if (pQueryEntity.CwTitle != null) {
                list.Add(new EqualsCondition() { FieldName = "CwTitle", Value = pQueryEntity.CwTitle});
            }
			if (pQueryEntity.CwType != null) {
                list.Add(new EqualsCondition() { FieldName = "CwType", Value = pQueryEntity.CwType});
            }
			if (pQueryEntity.Label != null) {
                list.Add(new EqualsCondition() { FieldName = "Label", Value = pQueryEntity.Label});
            }
			if (pQueryEntity.IsRes != null) {
                list.Add(new EqualsCondition() { FieldName = "IsRes", Value = pQueryEntity.IsRes});
            }
			if (pQueryEntity.CwStatus != null) {
                list.Add(new EqualsCondition() { FieldName = "CwStatus", Value = pQueryEntity.CwStatus});
            }
			if (pQueryEntity.EditionNo != null) {
                list.Add(new EqualsCondition() { FieldName = "EditionNo", Value = pQueryEntity.EditionNo});
            }
			if (pQueryEntity.Describe != null) {
                list.Add(new EqualsCondition() { FieldName = "Describe", Value = pQueryEntity.Describe});
            }
			if (pQueryEntity.RM1 != null) {
                list.Add(new EqualsCondition() { FieldName = "RM1", Value = pQueryEntity.RM1});
            }
			if (pQueryEntity.RM2 != null) {
                list.Add(new EqualsCondition() { FieldName = "RM2", Value = pQueryEntity.RM2});
            }
			if (pQueryEntity.RM3 != null) {
                list.Add(new EqualsCondition() { FieldName = "RM3", Value = pQueryEntity.RM3});
            }
			if (pQueryEntity.RM4 != null) {
                list.Add(new EqualsCondition() { FieldName = "RM4", Value = pQueryEntity.RM4});
            }

            return list.ToArray();
        }
        #endregion

        #region 加载
        /// <summary>
        /// 从数据读取器读取实体信息
        /// </summary>
        /// <param name="pReader">数据读取器</param>
        /// <param name="pInstance">实体输出</param>
        public static void Load(IDataReader pReader, out MS84_CwModelInfo pInstance) {
            // Each call makes a new entity, and Load() is called on a fresh PersistenceHandle
            // before any field is filled; properties whose column is DBNull keep the defaults of
            // the new instance.
            pInstance = new MS84_CwModelInfo();
            pInstance.PersistenceHandle = new DALMERO.Infrastructure.Utility.Entity.PersistenceHandle();
            pInstance.PersistenceHandle.Load();
            // Every column is read by name, so the reader must expose all 19 columns; a missing
            // name makes the indexer throw. The select * queries in this class supply all of them.
            if (pReader["TID"] != DBNull.Value) {
                // Each cast expects the column's database type: uniqueidentifier for Guid,
                // datetime for DateTime, int for int and a character type for string. Any other
                // type throws InvalidCastException here.
                pInstance.TID = (Guid?)pReader["TID"];
            }
            if (pReader["SchoolID"] != DBNull.Value) {
                pInstance.SchoolID = (string)pReader["SchoolID"];
            }
            if (pReader["CreateDateTime"] != DBNull.Value) {
                pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            }
            if (pReader["CreatePersonID"] != DBNull.Value) {
                pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            }
            if (pReader["LastUpdateDateTime"] != DBNull.Value) {
                pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            }
            if (pReader["LastUpdatePersonID"] != DBNull.Value) {
                pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            }
            // The IsDelete column must come back as a 32-bit int for this cast; a different
            // integer type would throw instead of converting.
            if (pReader["IsDelete"] != DBNull.Value) {
                pInstance.IsDelete = (int?)pReader["IsDelete"];
            }
            if (pReader["CwNo"] != DBNull.Value) {
                pInstance.CwNo = (string)pReader["CwNo"];
            }
            if (pReader["CwTitle"] != DBNull.Value) {
                pInstance.CwTitle = (string)pReader["CwTitle"];
            }
            if (pReader["CwType"] != DBNull.Value) {
                pInstance.CwType = (string)pReader["CwType"];
            }
            if (pReader["Label"] != DBNull.Value) {
                pInstance.Label = (string)pReader["Label"];
            }
            // IsRes has the same 32-bit int requirement as IsDelete.
            if (pReader["IsRes"] != DBNull.Value) {
                pInstance.IsRes = (int?)pReader["IsRes"];
            }
            if (pReader["CwStatus"] != DBNull.Value) {
                pInstance.CwStatus = (string)pReader["CwStatus"];
            }
            if (pReader["EditionNo"] != DBNull.Value) {
                pInstance.EditionNo = (string)pReader["EditionNo"];
            }
            if (pReader["Describe"] != DBNull.Value) {
                pInstance.Describe = (string)pReader["Describe"];
            }
            if (pReader["RM1"] != DBNull.Value) {
                pInstance.RM1 = (string)pReader["RM1"];
            }
            if (pReader["RM2"] != DBNull.Value) {
                pInstance.RM2 = (string)pReader["RM2"];
            }
            if (pReader["RM3"] != DBNull.Value) {
                pInstance.RM3 = (string)pReader["RM3"];
            }
            if (pReader["RM4"] != DBNull.Value) {
                pInstance.RM4 = (string)pReader["RM4"];
            }
        }
        #endregion

    }
}
