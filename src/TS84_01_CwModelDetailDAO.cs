/*
 * Reads and writes rows of the [TS84_01_CwModelDetail] table for the current user's school. It
 * covers inserts, lookups by TID, listings, full and null-skipping updates, soft deletes, and
 * filtered or paged queries. Every read filters on the current SchoolID, and every write stamps
 * SchoolID and the last-update fields from CurrentUserInfo, so rows of other schools are neither
 * returned nor changed. All reads turn result rows into entities through the static Load, and
 * GetWhereConditionByEntity turns a sample entity into equality conditions for Query and
 * PagedQuery. Overloads without a transaction pass null; a non-null transaction must be a
 * SqlTransaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Utility;
using DALMERO.Infrastructure.Utility.Entity;
using System.Text;
using DALMERO.Entity;
#region 引用命名空间

#endregion

namespace DALMERO.DAL
{

/// <summary>
/// 0 数据访问类:TS84_01_CwModelDetailDAO
/// </summary>
public class TS84_01_CwModelDetailDAO:BaseWSDAO,DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS84_01_CwModelDetailInfo>, DALMERO.Infrastructure.Utility.DataAccess.IQueryable<TS84_01_CwModelDetailInfo>
{
	#region  构造函数

	/// <summary>
	/// Declares no fields, so an instance carries only what the base class holds; each method reads
	/// SchoolID and PersonID from CurrentUserInfo at call time.
	/// </summary>
	public TS84_01_CwModelDetailDAO(WSUserInfo pUserInfo) : base(pUserInfo)
	{
	}
	#endregion

	#region  插入

	/// <summary>
	/// 插入记录
	/// </summary>
	/// <param name="pEntity">实体对象</param>
	/// <returns></returns>
	public void Create(TS84_01_CwModelDetailInfo pEntity)
	{
		// Passing a null transaction makes the two-argument overload run the insert as a
		// standalone command.
		Create(pEntity, null);
	}

	/// <summary>
	/// 插入记录
	/// </summary>
	/// <param name="pEntity">实体对象</param>
	/// <param name="pTran">事务处理上下文</param>
	/// <returns></returns>
	public void Create(TS84_01_CwModelDetailInfo pEntity, IDbTransaction pTran)
	{
		// A null entity fails here before any field is stamped or any SQL is built.
		if(pEntity==null)
		{
			throw new ArgumentNullException("pEntity");
		}

		// The school and audit fields are overwritten unconditionally, so any values the caller
		// put in them are discarded. The entity object itself is changed, so the caller sees the
		// stamped values after the call.
		pEntity.SchoolID = CurrentUserInfo.SchoolID;//组织ID为当前操作用户的组织ID
		// Creation and last-update times come from the application clock through two separate
		// DateTime.Now reads, not from the database server.
		pEntity.CreateDateTime=DateTime.Now;//创建时间为系统当前时间
		pEntity.CreatePersonID=CurrentUserInfo.PersonID;//创建人ID为当前操作用户
		pEntity.LastUpdateDateTime=DateTime.Now;//最后修改时间为系统当前时间
		pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;//最后修改人ID为当前操作用户

		// New rows always start as not deleted; the read methods filter on IsDelete=0, so this is
		// what makes a fresh row visible to them.
		pEntity.IsDelete=0;//是否已删除为否
		// TID is not generated here: the insert writes whatever key the entity already carries.
		var sql=new StringBuilder();

		sql.Append("insert into [TS84_01_CwModelDetail](");
		sql.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[ModelID],[Title],[Describe],[ImgUrl],[FileUrl],[FileName],[PKType],[PKMode],[TestCode],[RM1],[RM2],[RM3],[RM4],[sort]");
		sql.Append(") values (");
		sql.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@ModelID,@Title,@Describe,@ImgUrl,@FileUrl,@FileName,@PKType,@PKMode,@TestCode,@RM1,@RM2,@RM3,@RM4,@sort);");
		// The 21 parameters follow the column order of the INSERT, and each one's position in this
		// array is the index used by the assignments below.
		SqlParameter[] pars =
		{
					new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16),
					new SqlParameter("@SchoolID",SqlDbType.VarChar,50),
					new SqlParameter("@CreateDateTime",SqlDbType.DateTime,8),
					new SqlParameter("@CreatePersonID",SqlDbType.VarChar,50),
					new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
					new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
					new SqlParameter("@IsDelete",SqlDbType.Int,4),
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
					new SqlParameter("@sort",SqlDbType.Int,4)
		};

		// Values are bound by array index, so adding or reordering a column means changing the
		// column list, the placeholder list, the parameter array and these indices together.
		pars[0].Value = pEntity.TID;
		pars[1].Value = pEntity.SchoolID;
		pars[2].Value = pEntity.CreateDateTime;
		pars[3].Value = pEntity.CreatePersonID;
		pars[4].Value = pEntity.LastUpdateDateTime;
		pars[5].Value = pEntity.LastUpdatePersonID;
		pars[6].Value = pEntity.IsDelete;
		pars[7].Value = pEntity.ModelID;
		pars[8].Value = pEntity.Title;
		pars[9].Value = pEntity.Describe;
		pars[10].Value = pEntity.ImgUrl;
		pars[11].Value = pEntity.FileUrl;
		pars[12].Value = pEntity.FileName;
		pars[13].Value = pEntity.PKType;
		pars[14].Value = pEntity.PKMode;
		pars[15].Value = pEntity.TestCode;
		pars[16].Value = pEntity.RM1;
		pars[17].Value = pEntity.RM2;
		pars[18].Value = pEntity.RM3;
		pars[19].Value = pEntity.RM4;
		pars[20].Value = pEntity.sort;

		// A non-null transaction is cast to SqlTransaction, so any other IDbTransaction
		// implementation throws InvalidCastException here; the affected-row count from
		// ExecuteNonQuery is discarded.
		if(pTran!=null)
		{
			SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), pars);
		}
		else
		{
			SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), pars);
		}
	}

	#endregion

	#region  基本查询

	/// <summary>
	/// 根据主键取得实体
	/// </summary>
    /// <param name="pID">编号</param>
	public TS84_01_CwModelDetailInfo GetByID(Guid? pID)
	{
        // A null key returns null without querying.
        if(pID==null){ return null; }
		string id=pID.ToString();

		var strSql=new StringBuilder();
		// A row that is soft-deleted or belongs to another school yields null just like a missing
		// key; for example, a TID whose row has IsDelete=1 returns null.
		strSql.AppendFormat("select * from [TS84_01_CwModelDetail] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'",id,CurrentUserInfo.SchoolID);
		TS84_01_CwModelDetailInfo pEntity=null;
		// The using block disposes the reader even if Load throws.
		using(SqlDataReader Reader=SQLHelper.ExecuteReader(strSql.ToString()))
		{
			// Only the first row is loaded because the break leaves the loop after one Load; with
			// no rows pEntity stays null.
			while(Reader.Read())
			{
				Load(Reader, out pEntity);
				break;
			}
		}
		return pEntity;
	}

	/// <summary>
	/// Explicit ICRUDable member: the object key is unboxed to Guid?, so a boxed Guid or null
	/// works, while any other type, such as a string holding a GUID, throws InvalidCastException.
	/// </summary>
	TS84_01_CwModelDetailInfo DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<DALMERO.Entity.TS84_01_CwModelDetailInfo>.GetByID(object pID)
	{
	 	Guid? pIDTemp=(Guid?)pID;
		return this.GetByID(pIDTemp);
	}

	/// <summary>
	/// 取所有数据
	/// </summary>
	public TS84_01_CwModelDetailInfo[] GetAll(bool pIncludeDeleted)
	{
	    var strSql = new StringBuilder();
		// True adds soft-deleted rows to the result; the SchoolID filter applies either way, so
		// rows of other schools are never listed.
		if (pIncludeDeleted)
		{
			//包括已经逻辑删除的记录
			strSql.AppendFormat("select * from [TS84_01_CwModelDetail] where 1=1  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
		}
		else
		{
			strSql.AppendFormat("select * from [TS84_01_CwModelDetail] where IsDelete=0  and SchoolID='{0}'",CurrentUserInfo.SchoolID);
		}

		// All matching rows are loaded into a list before the reader is disposed; an empty table
		// yields an empty array, never null.
		var items=new List<TS84_01_CwModelDetailInfo>();
		using(SqlDataReader Reader=SQLHelper.ExecuteReader(strSql.ToString()))
		{
			while(Reader.Read())
			{
				TS84_01_CwModelDetailInfo pTemp;
				Load(Reader, out pTemp);
				items.Add(pTemp);
			}
		}
		return items.ToArray();
	}


	/// <summary>
	/// 取所有数据
	/// </summary>
	public TS84_01_CwModelDetailInfo[] GetAll()
	{
		// The parameterless form lists only rows with IsDelete=0.
		return this.GetAll(false);
	}

	#endregion

	#region  更新

	/// <summary>
	/// 更新记录
	/// </summary>
	/// <param name="pEntity">实体对象</param>
	/// <param name="pTran">事务处理上下文</param>
	/// <returns></returns>
	public void Update(TS84_01_CwModelDetailInfo pEntity,IDbTransaction pTran)
	{
		if(pEntity==null)
		{
			throw new ArgumentNullException("pEntity");
		}
		// Only SchoolID and the last-update fields are stamped. CreateDateTime, CreatePersonID and
		// IsDelete are absent from the SET list, so a full update never changes who created a row
		// or whether it is deleted.
		pEntity.SchoolID = CurrentUserInfo.SchoolID;
		pEntity.LastUpdateDateTime=DateTime.Now;//最后修改时间为系统当前时间
		pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;//最后修改人ID为当前操作用户
		var sql=new StringBuilder();
		sql.Append("update [TS84_01_CwModelDetail] set ");
		// Every listed column is assigned from the entity whatever its value; UpdateNotNull is the
		// variant that leaves columns alone when their property is null.
		sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[ModelID]=@ModelID,[Title]=@Title,[Describe]=@Describe,[ImgUrl]=@ImgUrl,[FileUrl]=@FileUrl,[FileName]=@FileName,[PKType]=@PKType,[PKMode]=@PKMode,[TestCode]=@TestCode,[RM1]=@RM1,[RM2]=@RM2,[RM3]=@RM3,[RM4]=@RM4,[sort]=@sort");
		// The SchoolID condition uses the value just stamped from CurrentUserInfo. A TID belonging
		// to another school therefore matches no row, and the update changes nothing without
		// raising an error.
		sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");

		// The two key parameters sit last, at indices 16 and 17. SqlClient binds by parameter
		// name, so only the index-based assignments below depend on this order.
		SqlParameter[] pars =
		{
                    new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8),
                    new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50),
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
                    new SqlParameter("@SchoolID",SqlDbType.VarChar,50)
		};
		pars[0].Value = pEntity.LastUpdateDateTime;
		pars[1].Value = pEntity.LastUpdatePersonID;
		pars[2].Value = pEntity.ModelID;
		pars[3].Value = pEntity.Title;
		pars[4].Value = pEntity.Describe;
		pars[5].Value = pEntity.ImgUrl;
		pars[6].Value = pEntity.FileUrl;
		pars[7].Value = pEntity.FileName;
		pars[8].Value = pEntity.PKType;
		pars[9].Value = pEntity.PKMode;
		pars[10].Value = pEntity.TestCode;
		pars[11].Value = pEntity.RM1;
		pars[12].Value = pEntity.RM2;
		pars[13].Value = pEntity.RM3;
		pars[14].Value = pEntity.RM4;
		pars[15].Value = pEntity.sort;
		pars[16].Value = pEntity.TID;
		pars[17].Value = pEntity.SchoolID;
		// Same transaction handling as Create: a non-null transaction must be a SqlTransaction.
		if(pTran!=null)
		{
			SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), pars);
		}
		else
		{
			SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), pars);
		}
	}


	/// <summary>
	/// 更新记录
	/// </summary>
	/// <param name="pEntity">实体对象</param>
	/// <returns></returns>
	public void Update(TS84_01_CwModelDetailInfo pEntity)
	{
		Update(pEntity,null);
	}

	/// <summary>
	/// 更新记录，空实体属性将不会更新这个字段
	/// </summary>
	/// <param name="pEntity">实体对象</param>
	/// <param name="pTran">事务处理上下文</param>
	/// <returns></returns>
	public void UpdateNotNull(TS84_01_CwModelDetailInfo pEntity,IDbTransaction pTran)
	{
		if(pEntity==null)
		{
			throw new ArgumentNullException("pEntity");
		}
		// LastUpdateDateTime is set here, so it always passes its null check below and is written
		// along with whichever other properties are non-null.
		pEntity.SchoolID = CurrentUserInfo.SchoolID;
		pEntity.LastUpdateDateTime=DateTime.Now;//最后修改时间为系统当前时间
		pEntity.LastUpdatePersonID=CurrentUserInfo.PersonID;//最后修改人ID为当前操作用户

		bool bHasSet=false;
		// Parameters go into a list because their number depends on which properties are non-null.
		// Each one is added in the same branch that appends its placeholder, keeping the SQL text
		// and parameters in step.
		var pars =new  List<SqlParameter>();
		var sql=new StringBuilder();
		sql.Append("update [TS84_01_CwModelDetail] set ");
		if(pEntity.LastUpdateDateTime!=null)
		{
			sql.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
            var pPar0=new SqlParameter("@LastUpdateDateTime",SqlDbType.DateTime,8);
		    pPar0.Value=pEntity.LastUpdateDateTime;
		    pars.Add(pPar0);
		    bHasSet=true;
		}
		if(pEntity.LastUpdatePersonID!=null)
		{
			sql.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
            var pPar1=new SqlParameter("@LastUpdatePersonID",SqlDbType.VarChar,50);
		    pPar1.Value=pEntity.LastUpdatePersonID;
		    pars.Add(pPar1);
		    bHasSet=true;
		}
		// Only null means "leave unchanged": an empty string is non-null, so it is written and
		// overwrites the column.
		if(pEntity.ModelID!=null)
		{
			sql.Append("[ModelID]=@ModelID,");
            var pPar2=new SqlParameter("@ModelID",SqlDbType.VarChar,50);
		    pPar2.Value=pEntity.ModelID;
		    pars.Add(pPar2);
		    bHasSet=true;
		}
		if(pEntity.Title!=null)
		{
			sql.Append("[Title]=@Title,");
            var pPar3=new SqlParameter("@Title",SqlDbType.VarChar,500);
		    pPar3.Value=pEntity.Title;
		    pars.Add(pPar3);
		    bHasSet=true;
		}
		if(pEntity.Describe!=null)
		{
			sql.Append("[Describe]=@Describe,");
            var pPar4=new SqlParameter("@Describe",SqlDbType.VarChar,1500);
		    pPar4.Value=pEntity.Describe;
		    pars.Add(pPar4);
		    bHasSet=true;
		}
		if(pEntity.ImgUrl!=null)
		{
			sql.Append("[ImgUrl]=@ImgUrl,");
            var pPar5=new SqlParameter("@ImgUrl",SqlDbType.VarChar,500);
		    pPar5.Value=pEntity.ImgUrl;
		    pars.Add(pPar5);
		    bHasSet=true;
		}
		if(pEntity.FileUrl!=null)
		{
			sql.Append("[FileUrl]=@FileUrl,");
            var pPar6=new SqlParameter("@FileUrl",SqlDbType.VarChar,500);
		    pPar6.Value=pEntity.FileUrl;
		    pars.Add(pPar6);
		    bHasSet=true;
		}
		if(pEntity.FileName!=null)
		{
			sql.Append("[FileName]=@FileName,");
            var pPar7=new SqlParameter("@FileName",SqlDbType.VarChar,500);
		    pPar7.Value=pEntity.FileName;
		    pars.Add(pPar7);
		    bHasSet=true;
		}
		if(pEntity.PKType!=null)
		{
			sql.Append("[PKType]=@PKType,");
            var pPar8=new SqlParameter("@PKType",SqlDbType.VarChar,50);
		    pPar8.Value=pEntity.PKType;
		    pars.Add(pPar8);
		    bHasSet=true;
		}
		if(pEntity.PKMode!=null)
		{
			sql.Append("[PKMode]=@PKMode,");
            var pPar9=new SqlParameter("@PKMode",SqlDbType.VarChar,50);
		    pPar9.Value=pEntity.PKMode;
		    pars.Add(pPar9);
		    bHasSet=true;
		}
		if(pEntity.TestCode!=null)
		{
			sql.Append("[TestCode]=@TestCode,");
            var pPar10=new SqlParameter("@TestCode",SqlDbType.VarChar,50);
		    pPar10.Value=pEntity.TestCode;
		    pars.Add(pPar10);
		    bHasSet=true;
		}
		if(pEntity.RM1!=null)
		{
			sql.Append("[RM1]=@RM1,");
            var pPar11=new SqlParameter("@RM1",SqlDbType.VarChar,500);
		    pPar11.Value=pEntity.RM1;
		    pars.Add(pPar11);
		    bHasSet=true;
		}
		if(pEntity.RM2!=null)
		{
			sql.Append("[RM2]=@RM2,");
            var pPar12=new SqlParameter("@RM2",SqlDbType.VarChar,500);
		    pPar12.Value=pEntity.RM2;
		    pars.Add(pPar12);
		    bHasSet=true;
		}
		if(pEntity.RM3!=null)
		{
			sql.Append("[RM3]=@RM3,");
            var pPar13=new SqlParameter("@RM3",SqlDbType.VarChar,500);
		    pPar13.Value=pEntity.RM3;
		    pars.Add(pPar13);
		    bHasSet=true;
		}
		if(pEntity.RM4!=null)
		{
			sql.Append("[RM4]=@RM4,");
            var pPar14=new SqlParameter("@RM4",SqlDbType.VarChar,500);
		    pPar14.Value=pEntity.RM4;
		    pars.Add(pPar14);
		    bHasSet=true;
		}
		// Sort is also tested only against null, so a value of 0 is written rather than treated as
		// absent.
		if(pEntity.sort!=null)
		{
			sql.Append("[sort]=@sort,");
            var pPar15=new SqlParameter("@sort",SqlDbType.Int,4);
		    pPar15.Value=pEntity.sort;
		    pars.Add(pPar15);
		    bHasSet=true;
		}
		if(!bHasSet)
		{
			return;
		}

		// Each assignment ends with a comma, so the last character is dropped before the WHERE
		// clause is added. For example, "set
		// [LastUpdateDateTime]=@LastUpdateDateTime,[Title]=@Title," becomes "...[Title]=@Title".
		sql.Remove(sql.Length-1,1);
		sql.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
            var pPar=new SqlParameter("@TID",SqlDbType.UniqueIdentifier,16);
				pPar.Value=pEntity.TID;
                pars.Add(pPar);
            var pSchoolPar=new SqlParameter("@SchoolID",SqlDbType.VarChar,50);
				// SchoolID is bound from CurrentUserInfo rather than from the entity; both hold
				// the same value because of the stamp at the top of the method.
				pSchoolPar.Value=this.CurrentUserInfo.SchoolID;
                pars.Add(pSchoolPar);

		if(pTran!=null)
		{
			SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sql.ToString(), pars.ToArray());
		}
		else
		{
			SQLHelper.ExecuteNonQuery(CommandType.Text, sql.ToString(), pars.ToArray());
		}
	}

	/// <summary>
	/// 更新记录，空实体属性将不会更新这个字段
	/// </summary>
	/// <param name="pEntity">实体对象</param>
	/// <returns></returns>
	public void UpdateNotNull(TS84_01_CwModelDetailInfo pEntity)
	{
		UpdateNotNull(pEntity,null);
	}

	#endregion

	#region  删除

	/// <summary>
	/// 根表记录
	/// </summary>
	/// <param name="pEntity">实体对象</param>
	/// <returns></returns>
	public void Delete(TS84_01_CwModelDetailInfo pEntity)
	{
		// Forwards with no transaction; as in every Delete overload, the row is only marked
		// deleted, never removed.
		Delete(pEntity,null);
	}

	/// <summary>
	/// 根表记录
	/// </summary>
	/// <param name="pEntity">实体对象</param>
	/// <param name="pTran">事务处理上下文</param>
	/// <returns></returns>
	public void Delete(TS84_01_CwModelDetailInfo pEntity,IDbTransaction pTran)
	{
		if(pEntity==null)
		{
			throw new ArgumentNullException("pEntity");
		}
		// An entity without a key throws ArgumentException, whereas the Guid? overload it calls
		// returns silently on a null key.
		if(pEntity.TID==null)
		{
		throw new ArgumentException("执行删除时,实体的主键属性值不能为null.");
		}
		Delete(pEntity.TID,pTran);
	}

	/// <summary>
	/// 删除数据根据编号
    /// <param name="pID">编号</param>
	/// <returns></returns>
	public void Delete(Guid? pID,IDbTransaction pTran)
	{
		// A null key is a silent no-op here, unlike the entity overload.
		if(pID==null){ return; }
		var strSql=new StringBuilder();
		// The row is kept and marked with IsDelete=1, which hides it from GetByID, GetAll(), Query
		// and PagedQuery. The timestamp comes from the server's getdate(), not DateTime.Now as in
		// Create and Update. A row already marked deleted still matches and has its last-update
		// fields restamped.
		strSql.AppendFormat("update [TS84_01_CwModelDetail] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");

		// Every value is bound as a parameter, and SqlClient matches them by name, so their order
		// in this array does not matter.
		var pars=new[]
			{
				new SqlParameter {ParameterName = "@LastUpdatePersonID" , SqlDbType = SqlDbType.NVarChar, Size = 50, Value = CurrentUserInfo.PersonID},
                new SqlParameter { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID },
				new SqlParameter { ParameterName ="@TID", SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value = pID }
			};
		if(pTran!=null)
		{
			 SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), pars );
		}
		else
		{
			SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), pars );
		}
	}

	/// <summary>
	/// Explicit interface member: the object key is unboxed to Guid? under the same cast rules as
	/// the explicit GetByID.
	/// </summary>
	void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS84_01_CwModelDetailInfo>.Delete(object pID, IDbTransaction pTran)
	{
		Guid? pIDTemp=(Guid?)pID;
		Delete(pIDTemp,pTran);
	}

	/// <summary>
	/// 删除数据根据编号数组
	/// <param name="pEntities">编号</param>
	/// <returns></returns>
	public void Delete(TS84_01_CwModelDetailInfo[] pEntities,IDbTransaction pTran)
	{
		// A null array throws NullReferenceException at pEntities.Length. A null element throws
		// ArgumentNullException before any SQL runs, so validation failures leave every row
		// untouched.
		var pIDs=new Guid?[pEntities.Length];
		for(int i=0;i<pEntities.Length;i++)
		{
			if(pEntities[i]==null)
			{
				throw new ArgumentNullException("pEntity");
			}
			pIDs[i]=pEntities[i].TID;
		}
		Delete(pIDs,pTran);
	}

	/// <summary>
	/// 删除数据根据编号数组
	/// <param name="pEntities">编号</param>
	/// <returns></returns>
	public void Delete(TS84_01_CwModelDetailInfo[] pEntities)
	{
		Delete(pEntities,null);
	}

	/// <summary>
	/// 删除数据根据编号数组
	/// <param name="pIDs">编号</param>
	/// <returns></returns>
	public void Delete(Guid?[] pIDs)
	{
		Delete(pIDs,null);
	}

	/// <summary>
	/// 删除数据根据编号数组
	/// <param name="pIDs">编号</param>
	/// <returns></returns>
	public void Delete(Guid?[] pIDs, IDbTransaction pTran)
	{
		// A null or empty key array returns without touching the database.
		if (pIDs == null || pIDs.Length == 0)
		{
			return;
		}
		var id = new StringBuilder();
		foreach (var pID in pIDs)
		{
			// Each key is quoted and comma-separated in the SQL text. For two keys g1 and g2 the
			// builder holds "'g1','g2',", and the Substring below drops the last comma to give
			// "'g1','g2'".
			id.AppendFormat("'{0}',", pID.ToString());
		}
 		var strSql=new StringBuilder();
 		// One UPDATE marks all listed keys at once, still limited to the current SchoolID; keys of
 		// other schools or missing keys are simply not matched.
 		strSql.Append("update [TS84_01_CwModelDetail] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1  where [TID] in (" + id.ToString().Substring(0, id.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");

  			// Only the person and school are parameters; the keys are already in the text, so this
  			// overload has no @TID parameter.
  			var pars=new[]
			{
			new SqlParameter { ParameterName ="@LastUpdatePersonID" , SqlDbType = SqlDbType.NVarChar, Size = 50, Value =CurrentUserInfo.PersonID},
		    new SqlParameter { ParameterName = "@SchoolID", SqlDbType = SqlDbType.VarChar, Size = 50, Value = CurrentUserInfo.SchoolID }
			};
			if(pTran!=null)
			{
			 SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, strSql.ToString(), pars );
			}
			else
			{
			SQLHelper.ExecuteNonQuery(CommandType.Text, strSql.ToString(), pars );
			}
	}

	/// <summary>
	/// Cast&lt;Guid?&gt; unboxes each element as ToArray enumerates, so a non-Guid element throws
	/// InvalidCastException before the delete runs.
	/// </summary>
	void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS84_01_CwModelDetailInfo>.Delete(object[] pIDs, IDbTransaction pTran)
	{
		var pIDstmp=pIDs.Cast<Guid?>().ToArray();
		Delete(pIDstmp,pTran);
	}

	/// <summary>
	/// Same conversion, forwarding to the overload without a transaction.
	/// </summary>
	void DALMERO.Infrastructure.Utility.DataAccess.ICRUDable<TS84_01_CwModelDetailInfo>.Delete(object[] pIDs)
	{
		var pIDstmp=pIDs.Cast<Guid?>().ToArray();
		Delete(pIDstmp);
	}

	#endregion

	#region  扩展成员

	#region IQueryable<T> 成员
	/// <summary>
	/// 按照指定条件进行基本查询
	/// </summary>
	/// <param name="pWhereConditions">条件</param>
	/// <param name="pOrderBys">排序条件</param>
	/// <returns></returns>
	public TS84_01_CwModelDetailInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
	{
		var strSql = new StringBuilder();

		strSql.AppendFormat("select * from [TS84_01_CwModelDetail] where [IsDelete]=0 and [SchoolID]='{0}' ",this.CurrentUserInfo.SchoolID);
		// The fragments SQLUtil returns are appended directly after the fixed prefix, so they run
		// with the IsDelete and SchoolID filters already in place.
		strSql.Append(SQLUtil.GenerateWhereSentence(pWhereConditions));
		strSql.Append(SQLUtil.GenerateOrderBySentence(pOrderBys));
		// Every matching row is loaded, and no rows gives an empty array.
		var items=new List<TS84_01_CwModelDetailInfo>();
		using(SqlDataReader Reader=SQLHelper.ExecuteReader(strSql.ToString()))
		{
			while(Reader.Read())
			{
				TS84_01_CwModelDetailInfo pEntity;
				Load(Reader, out pEntity);
				items.Add(pEntity);
			}
		}
		return items.ToArray();
	}

	/// <summary>
	/// 按照指定条件,进行分页查询
	/// </summary>
	/// <param name="pWhereConditions">查询条件</param>
	/// <param name="pOrderBys">排序条件</param>
	/// <param name="pPageSize">页大小</param>
	/// <param name="pCurrentPageIndex">当前页索引</param>
	/// <returns></returns>
	public PagedQueryResult<TS84_01_CwModelDetailInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
	{
		var strSql = new StringBuilder();
		var strOrderSql = new StringBuilder();
		// The row query is built without its leading select because the row_number wrapper is
		// inserted in front of it once the ORDER BY is known. The count query carries the same
		// filters, so RowCount describes the same set of rows being paged.
		var strSqlCount = new StringBuilder();
		//没有进行分页的查询语句
		strSql.AppendFormat(" * from [TS84_01_CwModelDetail]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
		strSqlCount.AppendFormat("select count(1) from [TS84_01_CwModelDetail]  where [IsDelete]=0 and [SchoolID]='{0}'  ",this.CurrentUserInfo.SchoolID);
		//加入条件字段
		if (pWhereConditions != null)
		{
			// Each condition's expression is appended with " and " to both queries; a null array
			// adds no filter.
			foreach (var pWhereCondition in pWhereConditions)
			{
				strSql.AppendFormat(" and {0}", pWhereCondition.GetExpression());
				strSqlCount.AppendFormat(" and {0}", pWhereCondition.GetExpression());
			}
		}

		if (pOrderBys != null && pOrderBys.Length > 0)
		{
			foreach (var o in pOrderBys)
			{
				// Field names are bracketed with any "]" doubled, so "a]b" becomes "[a]]b]", and a
				// null name becomes "[]"; any direction other than Asc sorts descending.
				strOrderSql.AppendFormat("[{0}] {1},", (o.FieldName ?? string.Empty).Replace("]", "]]"), (o.Direction == OrderByDirections.Asc) ?"asc":"desc");
			}
			// Drops the comma after the last ORDER BY item.
			strOrderSql.Remove(strOrderSql.Length - 1, 1);
		}
		else
		{
			// Without sort fields the numbering falls back to TID descending, so the page order is
			// still defined.
			strOrderSql.AppendFormat("[TID] desc");
		}

 		// Row_number numbers the filtered rows in the requested order as ___rn, starting at 1.
 		strSql.Insert(0, "select * from (select row_number() over(order by " + strOrderSql.ToString() + ") as ___rn,");
 		// The page index is zero-based: page size 10 with index 2 gives ___rn > 20 and <= 30, rows
 		// 21 to 30, and index 0 gives rows 1 to 10. The outer ORDER BY ___rn keeps the page in
 		// numbering order. The bounds are int products, so very large sizes or indices can
 		// overflow.
 		strSql.AppendFormat(" ) as a where ___rn >{0} and ___rn <={1} order by ___rn", pPageSize*pCurrentPageIndex,pPageSize*(pCurrentPageIndex+1));
		var pResults = new PagedQueryResult<TS84_01_CwModelDetailInfo>();
		var entityCollection = new List<TS84_01_CwModelDetailInfo>();

		// Only the rows of the requested page are loaded, and the reader is disposed before the
		// count query runs.
		using (var reader = SQLHelper.ExecuteReader(strSql.ToString()))
		{
			while (reader.Read())
			{
				TS84_01_CwModelDetailInfo pEntityTmp;
				Load(reader, out pEntityTmp);
				entityCollection.Add(pEntityTmp);
			}
		}
		pResults.Entities = entityCollection.ToArray();

		//装载总行数
		int iResult = Convert.ToInt32(SQLHelper.ExecuteScalar(strSqlCount.ToString()));
		pResults.RowCount = iResult;
		//装载页数
		int iMod;                                
		// PageCount rounds up: 25 rows at 10 per page gives quotient 2, remainder 5, so 3 pages,
		// while 20 rows gives exactly 2. A page size of 0 makes Math.DivRem throw
		// DivideByZeroException after both queries have run.
		pResults.PageCount = Math.DivRem(iResult, pPageSize, out iMod);
		if(iMod>0)
		{
			pResults.PageCount++;
		}
		return pResults;
	}

	/// <summary>
	/// Null properties of the sample entity add no condition, so an entity with only Title set
	/// lists undeleted rows of this school whose Title equals it.
	/// </summary>
	public TS84_01_CwModelDetailInfo[] QueryByEntity(TS84_01_CwModelDetailInfo pQueryEntity, OrderBy[] pOrderBys)
	{
		IWhereCondition[] pWhereConditions= GetWhereConditionByEntity(pQueryEntity);
		return this.Query(pWhereConditions, pOrderBys);
	}

	/// <summary>
	/// Same conversion as QueryByEntity, with the conditions handed to the paged query.
	/// </summary>
	public PagedQueryResult<TS84_01_CwModelDetailInfo> PagedQueryByEntity(TS84_01_CwModelDetailInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
	{
		IWhereCondition[] pWhereConditions = GetWhereConditionByEntity(pQueryEntity);
		return this.PagedQuery(pWhereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
	}

	/// <summary>
	/// Builds one EqualsCondition per non-null property; PagedQuery joins them with AND. SchoolID
	/// and IsDelete are never turned into conditions, since Query and PagedQuery already filter on
	/// both. A null sample entity throws NullReferenceException at the first check, and an entity
	/// with every property null returns an empty array.
	/// </summary>
	public static IWhereCondition[] GetWhereConditionByEntity(TS84_01_CwModelDetailInfo pQueryEntity)
	{
		var pWhereCondition = new List<EqualsCondition>();
		if (pQueryEntity.TID != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "TID", Value = pQueryEntity.TID });
		}
		if (pQueryEntity.CreateDateTime != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "CreateDateTime", Value = pQueryEntity.CreateDateTime });
		}
		if (pQueryEntity.CreatePersonID != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "CreatePersonID", Value = pQueryEntity.CreatePersonID });
		}
		if (pQueryEntity.LastUpdateDateTime != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "LastUpdateDateTime", Value = pQueryEntity.LastUpdateDateTime });
		}
		if (pQueryEntity.LastUpdatePersonID != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "LastUpdatePersonID", Value = pQueryEntity.LastUpdatePersonID });
		}
		if (pQueryEntity.ModelID != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "ModelID", Value = pQueryEntity.ModelID });
		}
		if (pQueryEntity.Title != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "Title", Value = pQueryEntity.Title });
		}
		if (pQueryEntity.Describe != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "Describe", Value = pQueryEntity.Describe });
		}
		if (pQueryEntity.ImgUrl != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "ImgUrl", Value = pQueryEntity.ImgUrl });
		}
		if (pQueryEntity.FileUrl != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "FileUrl", Value = pQueryEntity.FileUrl });
		}
		if (pQueryEntity.FileName != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "FileName", Value = pQueryEntity.FileName });
		}
		if (pQueryEntity.PKType != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "PKType", Value = pQueryEntity.PKType });
		}
		if (pQueryEntity.PKMode != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "PKMode", Value = pQueryEntity.PKMode });
		}
		if (pQueryEntity.TestCode != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "TestCode", Value = pQueryEntity.TestCode });
		}
		if (pQueryEntity.RM1 != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "RM1", Value = pQueryEntity.RM1 });
		}
		if (pQueryEntity.RM2 != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "RM2", Value = pQueryEntity.RM2 });
		}
		if (pQueryEntity.RM3 != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "RM3", Value = pQueryEntity.RM3 });
		}
		if (pQueryEntity.RM4 != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "RM4", Value = pQueryEntity.RM4 });
		}
		if (pQueryEntity.sort != null)
		{
			pWhereCondition.Add(new EqualsCondition() { FieldName = "sort", Value = pQueryEntity.sort });
		}
		return pWhereCondition.ToArray();
	}
	#endregion

	#region 实体赋值
	/// <summary>
    /// 实体类TS84_01_CwModelDetailInfo绑定
	/// </summary>
    /// <param name="pReader">数据读取</param>
	/// <param name="pInstance">返回的实体对象</param>
	public static void Load(IDataReader pReader, out TS84_01_CwModelDetailInfo pInstance)
	{
            // A fresh entity is created and given a new PersistenceHandle, whose Load is called
            // before any property is set.
            pInstance = new TS84_01_CwModelDetailInfo();
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();
            ((IEntity)pInstance).PersistenceHandle.Load();
        // Each column is copied only when the reader returns neither null nor DBNull, so a
        // database NULL leaves the property at its default. The casts unbox the stored values, so
        // a column whose type differs from the property, such as a bigint sort, throws
        // InvalidCastException. Every column named here must be in the result set, which the
        // select * queries provide.
        if (null != pReader["TID"] && DBNull.Value != pReader["TID"]) { pInstance.TID = (Guid?)pReader["TID"]; }
        if (null != pReader["SchoolID"] && DBNull.Value != pReader["SchoolID"]) { pInstance.SchoolID = (String)pReader["SchoolID"]; }
        if (null != pReader["CreateDateTime"] && DBNull.Value != pReader["CreateDateTime"]) { pInstance.CreateDateTime = (DateTime?)pReader["CreateDateTime"]; }
        if (null != pReader["CreatePersonID"] && DBNull.Value != pReader["CreatePersonID"]) { pInstance.CreatePersonID = (String)pReader["CreatePersonID"]; }
        if (null != pReader["LastUpdateDateTime"] && DBNull.Value != pReader["LastUpdateDateTime"]) { pInstance.LastUpdateDateTime = (DateTime?)pReader["LastUpdateDateTime"]; }
        if (null != pReader["LastUpdatePersonID"] && DBNull.Value != pReader["LastUpdatePersonID"]) { pInstance.LastUpdatePersonID = (String)pReader["LastUpdatePersonID"]; }
        if (null != pReader["IsDelete"] && DBNull.Value != pReader["IsDelete"]) { pInstance.IsDelete = (Int32?)pReader["IsDelete"]; }
        if (null != pReader["ModelID"] && DBNull.Value != pReader["ModelID"]) { pInstance.ModelID = (String)pReader["ModelID"]; }
        if (null != pReader["Title"] && DBNull.Value != pReader["Title"]) { pInstance.Title = (String)pReader["Title"]; }
        if (null != pReader["Describe"] && DBNull.Value != pReader["Describe"]) { pInstance.Describe = (String)pReader["Describe"]; }
        if (null != pReader["ImgUrl"] && DBNull.Value != pReader["ImgUrl"]) { pInstance.ImgUrl = (String)pReader["ImgUrl"]; }
        if (null != pReader["FileUrl"] && DBNull.Value != pReader["FileUrl"]) { pInstance.FileUrl = (String)pReader["FileUrl"]; }
        if (null != pReader["FileName"] && DBNull.Value != pReader["FileName"]) { pInstance.FileName = (String)pReader["FileName"]; }
        if (null != pReader["PKType"] && DBNull.Value != pReader["PKType"]) { pInstance.PKType = (String)pReader["PKType"]; }
        if (null != pReader["PKMode"] && DBNull.Value != pReader["PKMode"]) { pInstance.PKMode = (String)pReader["PKMode"]; }
        if (null != pReader["TestCode"] && DBNull.Value != pReader["TestCode"]) { pInstance.TestCode = (String)pReader["TestCode"]; }
        if (null != pReader["RM1"] && DBNull.Value != pReader["RM1"]) { pInstance.RM1 = (String)pReader["RM1"]; }
        if (null != pReader["RM2"] && DBNull.Value != pReader["RM2"]) { pInstance.RM2 = (String)pReader["RM2"]; }
        if (null != pReader["RM3"] && DBNull.Value != pReader["RM3"]) { pInstance.RM3 = (String)pReader["RM3"]; }
        if (null != pReader["RM4"] && DBNull.Value != pReader["RM4"]) { pInstance.RM4 = (String)pReader["RM4"]; }
        if (null != pReader["sort"] && DBNull.Value != pReader["sort"]) { pInstance.sort = (Int32?)pReader["sort"]; }
	}
	#endregion

	#endregion
}
}
