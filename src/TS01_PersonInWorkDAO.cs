/*
 * Maps rows of the TS01_PersonInWork table to TS01_PersonInWorkInfo entities and back, tying every
 * statement to the SchoolID of the current user held by the base class. Inserts and updates are
 * parameterised and run inside the caller's transaction when one is passed, otherwise through the
 * non-transactional SQLHelper call. Reads build select text, run it through SQLHelper, and turn
 * each row into an entity with the static Load method. Deletes are logical: they set IsDelete to 1
 * and stamp the last-update fields, and every read except GetAll(true) filters on IsDelete=0. The
 * entity-based queries turn non-null properties into equality conditions and hand them to Query or
 * PagedQuery.
 */
using System;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;

using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Linq;

using DALMERO.Entity;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.App;



using DALMERO.Utility;




namespace DALMERO.DAL
{
	/// <summary>
	/// 基础数据人职信息数据访问类
	/// </summary>
	public class TS01_PersonInWorkDAO:DALMERO.DAL.Base.BaseWSDAO,ICRUDable<TS01_PersonInWorkInfo>,DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS01_PersonInWorkInfo>
	{
	    #region 构造函数

		/// <summary>
		/// The user info goes to the base class, and the methods below read SchoolID and PersonID
		/// from this.CurrentUserInfo. Because of that, one instance only ever reads or writes the
		/// rows of that user's school.
		/// </summary>
		public TS01_PersonInWorkDAO(WSUserInfo pUserInfo):base(pUserInfo)
		{
		}

		#endregion

		#region 增加记录

		/// <summary>
		/// 增加一条新记录.
		/// </summary>
		/// <param name="pEntity">要增加数据的实体对象</param>
		public void Create(TS01_PersonInWorkInfo pEntity)
		{
		    // A null transaction sends the insert down the non-transactional SQLHelper path.
		    this.Create(pEntity,null);
		}

		/// <summary>
		/// 增加一条新记录,事务执行.
		/// </summary>
		/// <param name="pEntity">要增加数据的实体对象</param>
		/// <param name="pTran">要执行的事务,如果不为null则表示交由外部执行事务.否则将内部自行事务执行.</param>
		public void Create(TS01_PersonInWorkInfo pEntity,IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new System.ArgumentNullException("pEntity");
			}
			// The entity's SchoolID, audit fields and IsDelete are overwritten before the
			// statement is built. The inserted row therefore belongs to the current school and
			// starts out undeleted, whatever the caller set. Nothing here assigns TID; the
			// entity's value is inserted as given.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			// This method reads DateTime.Now twice, so CreateDateTime and LastUpdateDateTime can
			// differ by a few ticks on the same row.
			pEntity.CreateDateTime = DateTime.Now;
			pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;
			pEntity.IsDelete = 0;

			StringBuilder strSql = new StringBuilder();
			strSql.Append("insert into [TS01_PersonInWork](");
            strSql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[PersonID],[EntryDate],[QuitDate],[wType],[Salary],[DepartmentID],[OrgID],[PositionID],[Speciality],[Hobby],[Sex],[Birthday],[Education])");
			strSql.Append(" values (");
            strSql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@PersonID,@EntryDate,@QuitDate,@wType,@Salary,@DepartmentID,@OrgID,@PositionID,@Speciality,@Hobby,@Sex,@Birthday,@Education);");
			// The values below are assigned by array index, so this list and the assignments must
			// stay in the same order. Adding a column means changing the column list, the VALUES
			// list, this array and the index assignments together.
			SqlParameter[] parameters = {
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete", SqlDbType.Int,4),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@EntryDate", SqlDbType.DateTime,8),
					new SqlParameter("@QuitDate", SqlDbType.DateTime,8),
					new SqlParameter("@wType", SqlDbType.Int,4),
					new SqlParameter("@Salary", SqlDbType.Money,8),
					new SqlParameter("@DepartmentID", SqlDbType.VarChar,50),
					new SqlParameter("@OrgID", SqlDbType.VarChar,50),
					new SqlParameter("@PositionID", SqlDbType.VarChar,50),
					new SqlParameter("@Speciality", SqlDbType.VarChar,250),
					new SqlParameter("@Hobby", SqlDbType.VarChar,250),
					new SqlParameter("@Sex", SqlDbType.Int,4),
					new SqlParameter("@Birthday", SqlDbType.DateTime,8),
					new SqlParameter("@Education", SqlDbType.VarChar,50)};
			parameters[0].Value = pEntity.TID;
			parameters[1].Value = pEntity.SchoolID;
			parameters[2].Value = pEntity.CreateDateTime;
			parameters[3].Value = pEntity.CreatePersonID;
			parameters[4].Value = pEntity.LastUpdateDateTime;
			parameters[5].Value = pEntity.LastUpdatePersonID;
			parameters[6].Value = pEntity.IsDelete;
			parameters[7].Value = pEntity.PersonID;
			parameters[8].Value = pEntity.EntryDate;
			parameters[9].Value = pEntity.QuitDate;
			parameters[10].Value = pEntity.wType;
			parameters[11].Value = pEntity.Salary;
			parameters[12].Value = pEntity.DepartmentID;
			parameters[13].Value = pEntity.OrgID;
			parameters[14].Value = pEntity.PositionID;
			parameters[15].Value = pEntity.Speciality;
			parameters[16].Value = pEntity.Hobby;
			parameters[17].Value = pEntity.Sex;
			parameters[18].Value = pEntity.Birthday;
			parameters[19].Value = pEntity.Education;

		    // A non-null pTran is cast to SqlTransaction. Any other IDbTransaction implementation
		    // makes the cast throw InvalidCastException before the statement runs.
		    if(pTran!=null)
		    {
		         this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
		    }
		    else
		    {
		         this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
		    }
		}

		#endregion

		#region  选择单条记录

		/// <summary>
		/// 根据主键值查找相对应的一条记录
		/// </summary>
		/// <param name="pID">记录主键</param>
		/// <returns>匹配的实体.如果没有找到，返回null.</returns>
		public TS01_PersonInWorkInfo GetByID(Guid? pID)
		{
		    // A null id returns null without querying the database.
		    if(pID==null)return null;

			string strID=pID.ToString();
			StringBuilder strSql=new StringBuilder();
			// Both the id and the current SchoolID are part of the match, along with IsDelete=0. A
			// logically deleted row, or one from another school, therefore comes back as null just
			// like a missing one.
			strSql.AppendFormat("select * from [TS01_PersonInWork] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",strID,this.CurrentUserInfo.SchoolID);
		    TS01_PersonInWorkInfo result = null;
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
			{
			    // Only the first row is loaded, and the loop breaks right after it. When the
			    // reader is empty, result stays null.
			    while (reader.Read())
			    {
                    Load(reader,out result);
			        break;
			    }
			}
			return result;
		}

        /// <summary>
        /// This explicit interface form unboxes pID to Guid?. A null pID gives a null Guid? and so
        /// a null result. An object that is not a Guid throws InvalidCastException.
        /// </summary>
        TS01_PersonInWorkInfo ICRUDable<TS01_PersonInWorkInfo>.GetByID(Object pID)
        {
            Guid? id = (Guid?)pID;
            return this.GetByID(id);
        }

		#endregion

		#region  读取所有记录

		/// <summary>
		/// 读取所有记录
		/// </summary>
		/// <param name="pIncludeDeleted">是否把已经逻辑删除的记录也返回</param>
		/// <returns>返回实体列表</returns>
		public TS01_PersonInWorkInfo[] GetAll(bool pIncludeDeleted)
		{
			StringBuilder strSql=new StringBuilder();
            // pIncludeDeleted only removes the IsDelete filter. The SchoolID filter is kept in
            // both branches, so deleted rows from other schools are still excluded.
            if(pIncludeDeleted)
            {
                strSql.AppendFormat("select * from [TS01_PersonInWork] where 1=1  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
            }
            else
            {
                strSql.AppendFormat("select * from [TS01_PersonInWork] where IsDelete=0  and SchoolID='{0}'",this.CurrentUserInfo.SchoolID);
            }
			
            List<TS01_PersonInWorkInfo> list=new List<TS01_PersonInWorkInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS01_PersonInWorkInfo result;
                    Load(reader,out result);
                    list.Add(result);
                }
            }
            // An empty result set gives a zero-length array, not null.
            return list.ToArray();
		}

        /// <summary>
		/// 读取所有记录
		/// </summary>
		/// <returns>返回实体列表</returns>
		public TS01_PersonInWorkInfo[] GetAll()
        {
            // The parameterless form excludes logically deleted rows.
            return this.GetAll(false);
        }
		#endregion

		#region  修改记录

		/// <summary>
		/// 修改一条记录
		/// </summary>
		/// <param name="pModel">要修改的实体对象.实体的主键属性必须被正确设置</param>
		/// <param name="pTran">要执行的事务,如果不为null则表示交由外部执行事务.否则将内部自行事务执行</param>
		public void Update(TS01_PersonInWorkInfo pEntity,IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new System.ArgumentNullException("pEntity");
			}
			// The WHERE clause matches on TID and the current SchoolID. A record from another
			// school therefore matches no row, and the affected-row count returned by
			// ExecuteNonQuery is not checked.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
			pEntity.LastUpdateDateTime = DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

			StringBuilder strSql=new StringBuilder();
			strSql.Append("update [TS01_PersonInWork] set ");
            // Every listed column is assigned from the entity whatever its value, unlike
            // UpdateNotNull. CreateDateTime, CreatePersonID, IsDelete and SchoolID are not in the
            // SET list, so this method never restores a logically deleted row or changes the
            // creator fields.
            strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[PersonID]=@PersonID,[EntryDate]=@EntryDate,[QuitDate]=@QuitDate,[wType]=@wType,[Salary]=@Salary,[DepartmentID]=@DepartmentID,[OrgID]=@OrgID,[PositionID]=@PositionID,[Speciality]=@Speciality,[Hobby]=@Hobby,[Sex]=@Sex,[Birthday]=@Birthday,[Education]=@Education");
			strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			// SQL binds these by name, so their order matters only for the index-based assignments
			// below.
			SqlParameter[] parameters = {
					new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50),
					new SqlParameter("@PersonID", SqlDbType.VarChar,50),
					new SqlParameter("@EntryDate", SqlDbType.DateTime,8),
					new SqlParameter("@QuitDate", SqlDbType.DateTime,8),
					new SqlParameter("@wType", SqlDbType.Int,4),
					new SqlParameter("@Salary", SqlDbType.Money,8),
					new SqlParameter("@DepartmentID", SqlDbType.VarChar,50),
					new SqlParameter("@OrgID", SqlDbType.VarChar,50),
					new SqlParameter("@PositionID", SqlDbType.VarChar,50),
					new SqlParameter("@Speciality", SqlDbType.VarChar,250),
					new SqlParameter("@Hobby", SqlDbType.VarChar,250),
					new SqlParameter("@Sex", SqlDbType.Int,4),
					new SqlParameter("@Birthday", SqlDbType.DateTime,8),
					new SqlParameter("@Education", SqlDbType.VarChar,50),
					new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID", SqlDbType.VarChar,50)};
			parameters[0].Value = pEntity.LastUpdateDateTime;
			parameters[1].Value = pEntity.LastUpdatePersonID;
			parameters[2].Value = pEntity.PersonID;
			parameters[3].Value = pEntity.EntryDate;
			parameters[4].Value = pEntity.QuitDate;
			parameters[5].Value = pEntity.wType;
			parameters[6].Value = pEntity.Salary;
			parameters[7].Value = pEntity.DepartmentID;
			parameters[8].Value = pEntity.OrgID;
			parameters[9].Value = pEntity.PositionID;
			parameters[10].Value = pEntity.Speciality;
			parameters[11].Value = pEntity.Hobby;
			parameters[12].Value = pEntity.Sex;
			parameters[13].Value = pEntity.Birthday;
			parameters[14].Value = pEntity.Education;
			parameters[15].Value = pEntity.TID;
			// The SchoolID value comes from CurrentUserInfo directly. It equals the entity's
			// value, which was overwritten at the top of the method.
			parameters[16].Value = this.CurrentUserInfo.SchoolID;

		    if(pTran!=null)
		    {
		        this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text,strSql.ToString(),parameters);
		    }
		    else
		    {
		        this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
		    }
		}

        /// <summary>
		/// 修改一条记录
		/// </summary>
		/// <param name="pModel">要修改的实体对象.实体的主键属性必须被正确设置</param>
        public void Update(TS01_PersonInWorkInfo pEntity)
        {
            // A null transaction sends the update down the non-transactional SQLHelper path.
            this.Update(pEntity,null);
        }


        /// <summary>
		/// 修改一条记录,但不修改实体中值为null的属性所对应的字段.
		/// 值为Null的属性将不出现在sql语句中.这样使作一些实体值可以保留.
		/// </summary>
		/// <param name="pModel">要修改的实体对象.实体的主键属性必须被正确设置</param>
		/// <param name="pTran">要执行的事务,如果不为null则表示交由外部执行事务.否则将内部自行事务执行</param>
        public void UpdateNotNull(TS01_PersonInWorkInfo pEntity, IDbTransaction pTran)
        {
            if (pEntity == null)
            {
                throw new ArgumentNullException("pEntity");
            }
            // The audit stamps are set before the null checks. LastUpdateDateTime is therefore
            // non-null when checked, and its SET item is always emitted.
            pEntity.SchoolID = this.CurrentUserInfo.SchoolID;
            pEntity.LastUpdateDateTime = DateTime.Now;
            pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;

            // isUpdated records whether at least one SET item was appended. The method uses it to
            // decide whether there is any statement to run.
            bool isUpdated = false;
            List<SqlParameter> parameterList = new List<SqlParameter>();

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS01_PersonInWork] set ");
            // Each block appends "column=@param," and its parameter only when the property is
            // non-null, so a null property leaves the stored column untouched. For example, an
            // entity with only Salary and Hobby set produces SET LastUpdateDateTime,
            // LastUpdatePersonID (when the current PersonID is non-null), Salary and Hobby.
            if (pEntity.LastUpdateDateTime != null)
            {
                strSql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
                SqlParameter parameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime,8);
                parameter.Value = pEntity.LastUpdateDateTime;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.LastUpdatePersonID != null)
            {
                strSql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
                SqlParameter parameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar,50);
                parameter.Value = pEntity.LastUpdatePersonID;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.PersonID != null)
            {
                strSql.Append("[PersonID]=@PersonID,");
                SqlParameter parameter = new SqlParameter("@PersonID", SqlDbType.VarChar,50);
                parameter.Value = pEntity.PersonID;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.EntryDate != null)
            {
                strSql.Append("[EntryDate]=@EntryDate,");
                SqlParameter parameter = new SqlParameter("@EntryDate", SqlDbType.DateTime,8);
                parameter.Value = pEntity.EntryDate;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.QuitDate != null)
            {
                strSql.Append("[QuitDate]=@QuitDate,");
                SqlParameter parameter = new SqlParameter("@QuitDate", SqlDbType.DateTime,8);
                parameter.Value = pEntity.QuitDate;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.wType != null)
            {
                strSql.Append("[wType]=@wType,");
                SqlParameter parameter = new SqlParameter("@wType", SqlDbType.Int,4);
                parameter.Value = pEntity.wType;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.Salary != null)
            {
                strSql.Append("[Salary]=@Salary,");
                SqlParameter parameter = new SqlParameter("@Salary", SqlDbType.Money,8);
                parameter.Value = pEntity.Salary;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.DepartmentID != null)
            {
                strSql.Append("[DepartmentID]=@DepartmentID,");
                SqlParameter parameter = new SqlParameter("@DepartmentID", SqlDbType.VarChar,50);
                parameter.Value = pEntity.DepartmentID;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.OrgID != null)
            {
                strSql.Append("[OrgID]=@OrgID,");
                SqlParameter parameter = new SqlParameter("@OrgID", SqlDbType.VarChar,50);
                parameter.Value = pEntity.OrgID;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.PositionID != null)
            {
                strSql.Append("[PositionID]=@PositionID,");
                SqlParameter parameter = new SqlParameter("@PositionID", SqlDbType.VarChar,50);
                parameter.Value = pEntity.PositionID;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.Speciality != null)
            {
                strSql.Append("[Speciality]=@Speciality,");
                SqlParameter parameter = new SqlParameter("@Speciality", SqlDbType.VarChar,250);
                parameter.Value = pEntity.Speciality;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.Hobby != null)
            {
                strSql.Append("[Hobby]=@Hobby,");
                SqlParameter parameter = new SqlParameter("@Hobby", SqlDbType.VarChar,250);
                parameter.Value = pEntity.Hobby;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.Sex != null)
            {
                strSql.Append("[Sex]=@Sex,");
                SqlParameter parameter = new SqlParameter("@Sex", SqlDbType.Int,4);
                parameter.Value = pEntity.Sex;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.Birthday != null)
            {
                strSql.Append("[Birthday]=@Birthday,");
                SqlParameter parameter = new SqlParameter("@Birthday", SqlDbType.DateTime,8);
                parameter.Value = pEntity.Birthday;
                parameterList.Add(parameter);
                isUpdated = true;
            }
            if (pEntity.Education != null)
            {
                strSql.Append("[Education]=@Education,");
                SqlParameter parameter = new SqlParameter("@Education", SqlDbType.VarChar,50);
                parameter.Value = pEntity.Education;
                parameterList.Add(parameter);
                isUpdated = true;
            }

            // With no SET item there is no valid statement, so the method returns without touching
            // the database.
            if (!isUpdated)
            {
                return;
            }
            // This removes the comma left after the last SET item, so "...[Hobby]=@Hobby," becomes
            // "...[Hobby]=@Hobby" before the WHERE clause is added.
            strSql.Remove(strSql.Length - 1, 1);
            strSql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

            // The key parameters are added after the optional ones. Because SQL binds parameters
            // by name, their position in the list does not matter.
            SqlParameter schoolParameter = new SqlParameter("@SchoolID", SqlDbType.VarChar,50);
            schoolParameter.Value = this.CurrentUserInfo.SchoolID;
            parameterList.Add(schoolParameter);

            SqlParameter terminatingParameter = new SqlParameter("@TID", SqlDbType.UniqueIdentifier,16);
            terminatingParameter.Value = pEntity.TID;
            parameterList.Add(terminatingParameter);

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text,strSql.ToString(), parameterList.ToArray());
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameterList.ToArray());
            }
        }

        /// <summary>
		/// 修改一条记录,但不修改实体中值为null的属性所对应的字段.
		/// 值为Null的属性将不出现在sql语句中.这样使作一些实体值可以保留.
		/// </summary>
		/// <param name="pModel">要修改的实体对象.实体的主键属性必须被正确设置</param>
        public void UpdateNotNull(TS01_PersonInWorkInfo pEntity)
        {
            this.UpdateNotNull(pEntity, null);
        }


		#endregion

		#region  生成删除语句

        /// <summary>
        /// This performs a logical delete without a caller transaction.
        /// </summary>
        public void Delete(TS01_PersonInWorkInfo pEntity)
        {
            this.Delete(pEntity,null);
        }

		/// <summary>
		/// 删除实体对应的记录(逻辑删除)
		/// </summary>
		/// <param name="pModel">要删除的实体.该实体的主键属是有效.</param>
		/// <param name="pTran">要执行的事务,如果不为null则表示交由外部执行事务.否则将内部自行事务执行</param>
		public void Delete(TS01_PersonInWorkInfo pEntity, IDbTransaction pTran)
		{
			if (pEntity == null)
			{
				throw new System.ArgumentNullException("pEntity");
			}
            // A null TID throws here, whereas the Guid? overload silently returns on null. Passing
            // an entity therefore surfaces a missing key as an error instead of a no-op.
            if (pEntity.TID == null)
			{
				throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
			}
			// The entity is reduced to its key; the row itself is matched only by TID and the
			// current SchoolID.
			this.Delete(pEntity.TID,pTran);
		}

        /// <summary>
        /// 根据主键删除对应的记录（逻辑删除）
        /// </summary>
        /// <param name="pID">主键</param>
        /// <param name="pTran">要执行的事务,如果不为null则表示交由外部执行事务.否则将内部自行事务执行</param>
        public void Delete(Guid? pID,IDbTransaction pTran)
        {
            // A null id is a no-op.
            if (pID == null) return;
            StringBuilder strSql = new StringBuilder();
            // The row is kept and IsDelete becomes 1, which hides it from every reader here except
            // GetAll(true). The timestamp comes from the database server's getdate(), not from the
            // application clock that Create and Update use.
            strSql.AppendFormat("update [TS01_PersonInWork] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
            SqlParameter[] parameters = {
					new SqlParameter
                    {
                        ParameterName="@LastUpdatePersonID",
                        SqlDbType = SqlDbType.NVarChar,
                        Size = 50,
                        Value =this.CurrentUserInfo.PersonID
                    },
					new SqlParameter
                    {
                        ParameterName="@SchoolID",
                        SqlDbType = SqlDbType.VarChar,
                        Size = 50,
                        Value =this.CurrentUserInfo.SchoolID
                    },
                    new SqlParameter{
                         ParameterName="@TID",
                         SqlDbType = SqlDbType.UniqueIdentifier,
                         Size = 16,
                         Value = pID
                    }
					
			};

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// pID is unboxed to Guid?. A non-Guid object throws InvalidCastException, and a null pID
        /// ends as a no-op in the Guid? overload.
        /// </summary>
        void ICRUDable<TS01_PersonInWorkInfo>.Delete(Object pID, IDbTransaction pTran)
        {
            Guid? id = (Guid?)pID;
            this.Delete(id, pTran);
        }

        /// <summary>
        /// A null pEntities throws NullReferenceException on Length. The loop throws on the first
        /// null element before anything is deleted, collects TIDs in array order, and passes all of
        /// them to the Guid?[] overload in one statement.
        /// </summary>
        public void Delete(TS01_PersonInWorkInfo[] pEntities,IDbTransaction pTran)
        {
            Guid?[] ids = new Guid?[pEntities.Length];
            for (int i = 0; i < pEntities.Length; i++)
            {
                if (pEntities[i] == null)
                {
                    throw new System.ArgumentNullException("pEntity");
                }
                ids[i] = pEntities[i].TID;
            }
            this.Delete(ids,pTran);
        }

        public void Delete(TS01_PersonInWorkInfo[] pEntities)
        {
            this.Delete(pEntities,null);
        }

        public void Delete(Guid?[] pIDs)
        {
            this.Delete(pIDs,null);
        }

        public void Delete(Guid?[] pIDs, IDbTransaction pTran)
        {
            // Returning on a null or empty array keeps the Substring below from being called with
            // length -1, which would throw.
            if (pIDs == null || pIDs.Length == 0) return;

            StringBuilder strIDs = new StringBuilder();
            // Each id is quoted and followed by a comma, and the Substring drops the final comma
            // before the list goes into IN (...). For example, ids a and b give 'a','b'. A null
            // Guid? formats as an empty string, giving ''.
            foreach (Guid? id in pIDs)
            {
                strIDs.AppendFormat("'{0}',", id.ToString());
            }

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [TS01_PersonInWork] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 "
                + " where [TID] in (" + strIDs.ToString().Substring(0, strIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

            // Only the person and school values are parameters here; the ids are already part of
            // the statement text.
            SqlParameter[] parameters = {
					new SqlParameter
                        {
                        ParameterName="@LastUpdatePersonID",
                        SqlDbType = SqlDbType.NVarChar,
                        Size = 50,
                        Value =this.CurrentUserInfo.PersonID
                    },
					new SqlParameter
                    {
                        ParameterName="@SchoolID",
                        SqlDbType = SqlDbType.VarChar,
                        Size = 50,
                        Value =this.CurrentUserInfo.SchoolID
                    }
                    
			};

            if (pTran != null)
            {
                this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), parameters);
            }
            else
            {
                this.SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), parameters);
            }
        }

        /// <summary>
        /// Cast&lt;Guid?&gt; throws ArgumentNullException for a null pIDs. It throws
        /// InvalidCastException when ToArray reaches an element that is not a Guid or null.
        /// </summary>
        void ICRUDable<TS01_PersonInWorkInfo>.Delete(Object[] pIDs, IDbTransaction pTran)
        {
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, pTran);
        }

        void ICRUDable<TS01_PersonInWorkInfo>.Delete(Object[] pIDs)
        {
            // This is the same conversion as the transactional form, but the delete runs without a
            // caller transaction.
            Guid?[] ids = pIDs.Cast<Guid?>().ToArray();
            this.Delete(ids, null);
        }

		#endregion  

        #region 查询

        /// <summary>
        /// 通用查询方法,该方法可接受任意数量的过滤条件和任意数量的排序条件
        /// </summary>
        /// <param name="pWhereConditions">过滤条件,可以是零个或多个.如果没有过滤条件则返回基表中的所有记录</param>
        /// <param name="pOrderBys">排序条件,可以是零个或多个.如果不提供排序条件,则按默认顺序排序</param>
        /// <returns>符合查询条件的记录列表,如果未找到符合条件的记录,返回 零长度的数组 </returns>
        public TS01_PersonInWorkInfo[] Query(IWhereCondition[] pWhereConditions,OrderBy[] pOrderBys)
        {
            StringBuilder strSql = new StringBuilder();

            // The base filter restricts results to undeleted rows of the current school. Whatever
            // GenerateWhereSentence and GenerateOrderBySentence return is appended directly after
            // it, with no connective added here.
            strSql.AppendFormat("select * from [TS01_PersonInWork] where [IsDelete]=0 and [SchoolID]='{0}' ", this.CurrentUserInfo.SchoolID);
            strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
            strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));

            List<TS01_PersonInWorkInfo> list = new List<TS01_PersonInWorkInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString())){
                while (reader.Read()){
                    TS01_PersonInWorkInfo result;
                    Load(reader,out result);
                    list.Add(result);
                }
            }
             // An empty result set gives a zero-length array.
             return list.ToArray();
        }

        /// <summary>
        /// 通用分页查询方法,该方法可接受任意数量的过滤条件和任意数量的排序条件.
        /// </summary>
        /// <param name="pWhereConditions">过滤条件,可以是零个或多个.如果没有过滤条件则返回基表中的所有记录</param>
        /// <param name="pOrderBys">排序条件,可以是零个或多个.如果不提供排序条件,则按默认顺序排序</param>
        /// <param name="pPageSize">每页的容量</param>
        /// <param name="pCurrentPageIndex">从0开始的页索引</param>
        /// <returns>符合查询条件的记录列表,如果未找到符合条件的记录,返回 零长度的数组 </returns>
        public PagedQueryResult<TS01_PersonInWorkInfo> PagedQuery(IWhereCondition[] pWhereConditions ,OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            StringBuilder strSql = new StringBuilder();
            StringBuilder strSqlCount = new StringBuilder();
            // The inner query numbers every matching row with ROW_NUMBER() in the requested order.
            // The outer query, closed further down, keeps only the rows of one page.
            strSql.Append("select * from (select row_number()over(");
            if (pOrderBys != null && pOrderBys.Length > 0)
            {
                strSql.Append(" order by");
                foreach (OrderBy ob in pOrderBys)
                {
                    // Each field name is wrapped in brackets with any "]" doubled, so it is read
                    // as a single identifier; a null name becomes []. Any direction other than Asc
                    // sorts descending. The comma after the last item is removed right after the
                    // loop.
                    strSql.AppendFormat(" [{0}] {1},", (ob.FieldName ?? string.Empty).Replace("]", "]]"), ob.Direction == OrderByDirections.Asc ? "asc" : "desc");
                }
                strSql.Remove(strSql.Length - 1,1);
            }
            else
            {
                // Without sort orders, the numbering falls back to TID descending, so pages still
                // follow a fixed order.
                strSql.AppendFormat(" order by [TID] desc");
            }
            // ___rn holds the row number used for slicing. The page query and the count query get
            // the same IsDelete and SchoolID filter, so RowCount counts exactly the rows being
            // paged.
            strSql.AppendFormat(") as ___rn,* from [TS01_PersonInWork]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
            strSqlCount.AppendFormat("select count(1) from [TS01_PersonInWork]  where [IsDelete]=0 and [SchoolID]='{0}'  ", this.CurrentUserInfo.SchoolID);
            // Each condition's expression is ANDed onto both queries in the same order. A null
            // array adds no extra filter.
            if (pWhereConditions!=null)
            foreach (IWhereCondition wc in pWhereConditions)
            {
                strSql.AppendFormat(" and {0}", wc.GetExpression());
                strSqlCount.AppendFormat(" and {0}", wc.GetExpression());
            }

            // Row numbers start at 1, and the bounds are exclusive below and inclusive above. With
            // pPageSize 10 and pCurrentPageIndex 2 the filter is ___rn > 20 and ___rn <= 30, which
            // returns rows 21 to 30.
            strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1}", pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));

            PagedQueryResult<TS01_PersonInWorkInfo> queryResult = new PagedQueryResult<TS01_PersonInWorkInfo>();

            List<TS01_PersonInWorkInfo> list = new List<TS01_PersonInWorkInfo>();
            using (SqlDataReader reader = this.SQLHelper.ExecuteReader(strSql.ToString()))
            {
                while (reader.Read())
                {
                    TS01_PersonInWorkInfo result;
                    Load(reader,out result);
                    list.Add(result);
                }
            }
            queryResult.Entities = list.ToArray();
            // A second round trip counts every matching row, regardless of which page was read.
            int rowCount = Convert.ToInt32(this.SQLHelper.ExecuteScalar(strSqlCount.ToString()));
            queryResult.RowCount = rowCount;
            int mod = 0;
            // PageCount is the ceiling of rowCount / pPageSize. For example, 25 rows at 10 per
            // page give quotient 2 and remainder 5, so 3 pages. A pPageSize of 0 makes DivRem
            // throw DivideByZeroException after the page query has already run.
            queryResult.PageCount = Math.DivRem(rowCount, pPageSize, out mod);
            if (mod > 0)
            {
                queryResult.PageCount++;
            }

            return queryResult;
        }

        /// <summary>
        /// 按实体条件查询全部记录
        /// </summary>
        /// <param name="pQueryEntity">实体对象,其属性为查询条件(默认为and操作).为null的属性将被忽略.</param>
        /// <param name="pOrderBys">排序条件,可以是零个或多个.如果不提供排序条件,则按默认顺序排序</param>
        /// <returns>符合查询条件的记录列表,如果未找到符合条件的记录,返回 零长度的数组 </returns>
        public TS01_PersonInWorkInfo[] QueryByEntity(TS01_PersonInWorkInfo pQueryEntity, OrderBy[] pOrderBys)
        {
            // The non-null properties become equality conditions, which Query appends after its
            // IsDelete and SchoolID filter.
            IWhereCondition[] whereConditions = TS01_PersonInWorkDAO.GetWhereConditionByEntity(pQueryEntity);
            return this.Query(whereConditions, pOrderBys);
        }
        /// <summary>
        /// 按实体条件分页查询记录.
        /// </summary>
        /// <param name="pQueryEntity">实体对象,其属性为查询条件(默认为and操作).为null的属性将被忽略.</param>
        /// <param name="pOrderBys">排序条件,可以是零个或多个.如果不提供排序条件,则按默认顺序排序</param>
        /// <param name="pPageSize">每页的容量</param>
        /// <param name="pCurrentPageIndex">从0开始的页索引</param>
        /// <returns>符合查询条件的记录列表,如果未找到符合条件的记录,返回 零长度的数组 </returns>
        public PagedQueryResult<TS01_PersonInWorkInfo> PagedQueryByEntity(TS01_PersonInWorkInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
        {
            // The same conditions are ANDed onto both the page query and the count query inside
            // PagedQuery.
            IWhereCondition[] whereConditions = TS01_PersonInWorkDAO.GetWhereConditionByEntity(pQueryEntity);
            return this.PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
        }

        /// <summary>
        /// 将实体属性条件转成IWhereCondition数组
        /// </summary>
        /// <param name="pQueryEntity">实体对象,其属性为查询条件(默认为and操作).为null的属性将被忽略.</param>
        /// <returns>过滤条件数组 </returns>
        public static IWhereCondition[] GetWhereConditionByEntity(TS01_PersonInWorkInfo pQueryEntity)
        {
            // This builds one EqualsCondition per non-null property, in column order. A null
            // pQueryEntity throws NullReferenceException at the first property access. An entity
            // with only PersonID and Sex set yields two conditions. SchoolID and IsDelete are
            // never turned into conditions; the query methods add their own filters for those
            // columns.
            List<EqualsCondition> list = new List<EqualsCondition>();
			
            if (pQueryEntity.TID != null)
            {
                list.Add(new EqualsCondition(){FieldName="TID",Value=pQueryEntity.TID});
            }
            if (pQueryEntity.CreateDateTime != null)
            {
                list.Add(new EqualsCondition(){FieldName="CreateDateTime",Value=pQueryEntity.CreateDateTime});
            }
            if (pQueryEntity.CreatePersonID != null)
            {
                list.Add(new EqualsCondition(){FieldName="CreatePersonID",Value=pQueryEntity.CreatePersonID});
            }
            if (pQueryEntity.LastUpdateDateTime != null)
            {
                list.Add(new EqualsCondition(){FieldName="LastUpdateDateTime",Value=pQueryEntity.LastUpdateDateTime});
            }
            if (pQueryEntity.LastUpdatePersonID != null)
            {
                list.Add(new EqualsCondition(){FieldName="LastUpdatePersonID",Value=pQueryEntity.LastUpdatePersonID});
            }
            if (pQueryEntity.PersonID != null)
            {
                list.Add(new EqualsCondition(){FieldName="PersonID",Value=pQueryEntity.PersonID});
            }
            if (pQueryEntity.EntryDate != null)
            {
                list.Add(new EqualsCondition(){FieldName="EntryDate",Value=pQueryEntity.EntryDate});
            }
            if (pQueryEntity.QuitDate != null)
            {
                list.Add(new EqualsCondition(){FieldName="QuitDate",Value=pQueryEntity.QuitDate});
            }
            if (pQueryEntity.wType != null)
            {
                list.Add(new EqualsCondition(){FieldName="wType",Value=pQueryEntity.wType});
            }
            if (pQueryEntity.Salary != null)
            {
                list.Add(new EqualsCondition(){FieldName="Salary",Value=pQueryEntity.Salary});
            }
            if (pQueryEntity.DepartmentID != null)
            {
                list.Add(new EqualsCondition(){FieldName="DepartmentID",Value=pQueryEntity.DepartmentID});
            }
            if (pQueryEntity.OrgID != null)
            {
                list.Add(new EqualsCondition(){FieldName="OrgID",Value=pQueryEntity.OrgID});
            }
            if (pQueryEntity.PositionID != null)
            {
                list.Add(new EqualsCondition(){FieldName="PositionID",Value=pQueryEntity.PositionID});
            }
            if (pQueryEntity.Speciality != null)
            {
                list.Add(new EqualsCondition(){FieldName="Speciality",Value=pQueryEntity.Speciality});
            }
            if (pQueryEntity.Hobby != null)
            {
                list.Add(new EqualsCondition(){FieldName="Hobby",Value=pQueryEntity.Hobby});
            }
            if (pQueryEntity.Sex != null)
            {
                list.Add(new EqualsCondition(){FieldName="Sex",Value=pQueryEntity.Sex});
            }
            if (pQueryEntity.Birthday != null)
            {
                list.Add(new EqualsCondition(){FieldName="Birthday",Value=pQueryEntity.Birthday});
            }
            if (pQueryEntity.Education != null)
            {
                list.Add(new EqualsCondition(){FieldName="Education",Value=pQueryEntity.Education});
            }

            // An entity whose properties are all null yields a zero-length array, which PagedQuery
            // treats as no extra filter.
            return list.ToArray();
        }

        #endregion 

        #region  加载对象
        
		/// <summary>
		/// 从当前数据行中加载信息到实体类中
		/// </summary>
		/// <param name="pReader">数据读取器</param>
		/// <returns>实体类</returns>
		public static void Load(System.Data.IDataReader pReader,out TS01_PersonInWorkInfo pInstance)
		{
		    // Every call returns a new entity. A new PersistenceHandle is attached and its Load is
		    // called before any property is filled.
		    pInstance=new TS01_PersonInWorkInfo();
            ((IEntity)pInstance).PersistenceHandle=new PersistenceHandle();
		    ((IEntity)pInstance).PersistenceHandle.Load();
            // Each column is copied only when it is not DBNull, so a NULL column leaves the
            // property at its default. The casts unbox the stored value, so a column whose type
            // differs from the cast, such as a Salary that is not decimal, throws
            // InvalidCastException.
            if(pReader["TID"] != DBNull.Value)
            {
				pInstance.TID = (Guid?)pReader["TID"];
            }
            if(pReader["SchoolID"] != DBNull.Value)
            {
				pInstance.SchoolID = (string)pReader["SchoolID"];
            }
            if(pReader["CreateDateTime"] != DBNull.Value)
            {
				pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"];
            }
            if(pReader["CreatePersonID"] != DBNull.Value)
            {
				pInstance.CreatePersonID = (string)pReader["CreatePersonID"];
            }
            if(pReader["LastUpdateDateTime"] != DBNull.Value)
            {
				pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"];
            }
            if(pReader["LastUpdatePersonID"] != DBNull.Value)
            {
				pInstance.LastUpdatePersonID = (string)pReader["LastUpdatePersonID"];
            }
            if(pReader["IsDelete"] != DBNull.Value)
            {
				// IsDelete is loaded as stored, so entities returned by GetAll(true) carry the
				// deletion flag of their row.
				pInstance.IsDelete = (int?)pReader["IsDelete"];
            }
            if(pReader["PersonID"] != DBNull.Value)
            {
				pInstance.PersonID = (string)pReader["PersonID"];
            }
            if(pReader["EntryDate"] != DBNull.Value)
            {
				pInstance.EntryDate = (DateTime?)pReader["EntryDate"];
            }
            if(pReader["QuitDate"] != DBNull.Value)
            {
				pInstance.QuitDate = (DateTime?)pReader["QuitDate"];
            }
            if(pReader["wType"] != DBNull.Value)
            {
				pInstance.wType = (int?)pReader["wType"];
            }
            if(pReader["Salary"] != DBNull.Value)
            {
				// Salary is sent as SqlDbType.Money by Create and Update, and it is read back here
				// as decimal.
				pInstance.Salary = (decimal?)pReader["Salary"];
            }
            if(pReader["DepartmentID"] != DBNull.Value)
            {
				pInstance.DepartmentID = (string)pReader["DepartmentID"];
            }
            if(pReader["OrgID"] != DBNull.Value)
            {
				pInstance.OrgID = (string)pReader["OrgID"];
            }
            if(pReader["PositionID"] != DBNull.Value)
            {
				pInstance.PositionID = (string)pReader["PositionID"];
            }
            if(pReader["Speciality"] != DBNull.Value)
            {
				pInstance.Speciality = (string)pReader["Speciality"];
            }
            if(pReader["Hobby"] != DBNull.Value)
            {
				pInstance.Hobby = (string)pReader["Hobby"];
            }
            if(pReader["Sex"] != DBNull.Value)
            {
				pInstance.Sex = (int?)pReader["Sex"];
            }
            if(pReader["Birthday"] != DBNull.Value)
            {
				pInstance.Birthday = (DateTime?)pReader["Birthday"];
            }
            if(pReader["Education"] != DBNull.Value)
            {
				pInstance.Education = (string)pReader["Education"];
            }

        }
        #endregion 
	}
}
