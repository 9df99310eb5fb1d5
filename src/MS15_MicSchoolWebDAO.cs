/*
 * Stores, reads, edits and soft-deletes rows of the MS15_MicSchoolWeb table in SQL Server, mapping
 * each row to an MS15_MicSchoolWebInfo. Every statement is tied to the school in CurrentUserInfo.
 * Inserts stamp its SchoolID, and reads, updates and deletes all filter on it, so one DAO instance
 * only touches that school's rows. Each overload without a transaction forwards to one that takes
 * an IDbTransaction. That overload runs on the transaction when one is given and otherwise runs
 * through SQLHelper directly. Reads build a SELECT *, stream it through a reader and turn each row
 * into an entity with the static Load, which expects the caller to have already advanced the
 * reader.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DALMERO.Entity;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Infrastructure.Utility.Entity;
using DALMERO.Utility;
using DALMERO.DAL.Base;
namespace DALMERO.DAL
{
	/// <summary>
	/// MS15_MicSchoolWebDAO: 微校网站的DAO
	/// </summary>
	public class MS15_MicSchoolWebDAO : BaseWSDAO, ICRUDable<MS15_MicSchoolWebInfo>, IQueryable<MS15_MicSchoolWebInfo>
	{

		#region 构造方法

		#region MS15_MicSchoolWebDAO(WSUserInfo pUserInfo)
		
		/// <summary>MS15_MicSchoolWebDAO构造函数
		/// 
		/// </summary>
		/// <param name="pUserInfo">操作人信息</param>
		public MS15_MicSchoolWebDAO(WSUserInfo pUserInfo)
			: base(pUserInfo)
		{			
		}
		#endregion


		#endregion // 构造方法
	
		#region ICRUDable 成员

		#region Create 操作

		#region Create(MS15_MicSchoolWebInfo pEntity)

		/// <summary>
		/// 将MS15_MicSchoolWebInfo插入数据库
		/// </summary>
		/// <param name="pEntity">欲插入到数据库中的实例</param>
				public void Create(MS15_MicSchoolWebInfo pEntity)
		{
			// Passing null sends the insert down the branch at the end of the two-argument Create,
			// so it runs outside any caller transaction.
			Create(pEntity, null);
		}
			#endregion
			
		#region Create(MS15_MicSchoolWebInfo pEntity, IDbTransaction pTran)

		/// <summary>
		/// 将MS15_MicSchoolWebInfo插入数据库
		/// </summary>
		/// <param name="pEntity">欲插入到数据库中的实例</param>
		/// <param name="pTran">数据库事务</param>
				public void Create(MS15_MicSchoolWebInfo pEntity, IDbTransaction pTran)
		{
			// 1.合法性检查
			if(pEntity == null)
			{
				// Thrown before any property is stamped, so a null entity leaves nothing half-set
				// and sends no SQL.
				throw new System.ArgumentNullException("pEntity");
			} 
			
			// 2.设定某些默认的属性值
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;			
			// These stamps overwrite whatever the caller put into the school and audit fields, and
			// they are written into pEntity itself, so after the call the object shows the values
			// that were inserted. CreateDateTime and LastUpdateDateTime come from two separate
			// DateTime.Now reads on the application server, so they can differ by a few ticks.
			pEntity.CreateDateTime = System.DateTime.Now;
			pEntity.CreatePersonID = this.CurrentUserInfo.PersonID;			
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;			
			// A new row starts as not deleted (0). GetByID, GetAll() and the query methods filter
			// on IsDelete=0, so a row stored with any other value would not be found by them.
			pEntity.IsDelete = 0;
			
			// 3.准备Insert语句
			StringBuilder sb = new StringBuilder();
			// TID is not generated here: the row's key is whatever pEntity.TID holds when Create
			// is called, so the caller supplies it.
			sb.Append("insert into [MS15_MicSchoolWeb](");            
            // The column list, the value list and the parameter array each carry the same 36
            // names. The SQL binds values by name, but the array is filled by index, so a new
            // column needs an entry in all three places plus a matching parms[i] assignment.
            sb.Append("[TID],[SchoolID],[CreateDateTime],[CreatePersonID],[LastUpdateDateTime],[LastUpdatePersonID],[IsDelete],[BannerTitle],[BannerSubtitle],[SchoolName],[LogoUrl],[QrCodeUrl],[ContactPerson],[ContactNumber],[ShowContactPerson],[Province],[City],[District],[DetailAddress],[Pic1],[Pic2],[Pic3],[Pic4],[SchoolIntroduce],[TeacherIntroduce],[CourseIntroduce],[StudentIntroduce],[Feature],[SchoolCode],[MicCode],[HeadBImg],[BottomBImg],[RM1],[RM2],[RM3],[RM4])");
			sb.Append(" values (");
            // Values travel as named parameters, so quotes or brackets inside text fields such as
            // addresses or introductions need no escaping here. The SELECT methods below are
            // different: they build their school filter as text.
            sb.Append("@TID,@SchoolID,@CreateDateTime,@CreatePersonID,@LastUpdateDateTime,@LastUpdatePersonID,@IsDelete,@BannerTitle,@BannerSubtitle,@SchoolName,@LogoUrl,@QrCodeUrl,@ContactPerson,@ContactNumber,@ShowContactPerson,@Province,@City,@District,@DetailAddress,@Pic1,@Pic2,@Pic3,@Pic4,@SchoolIntroduce,@TeacherIntroduce,@CourseIntroduce,@StudentIntroduce,@Feature,@SchoolCode,@MicCode,@HeadBImg,@BottomBImg,@RM1,@RM2,@RM3,@RM4);");
			
			// Types are UniqueIdentifier for TID, DateTime for the two stamps, Int for IsDelete
			// and VarChar of 50 to 1000 characters for the text fields. For variable-length types
			// the Size caps how much of a longer string SqlClient sends.
			SqlParameter[] parms = new SqlParameter[]{
				    new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),            new SqlParameter("@SchoolID", SqlDbType.VarChar, 50),            new SqlParameter("@CreateDateTime", SqlDbType.DateTime, 8),            new SqlParameter("@CreatePersonID", SqlDbType.VarChar, 50),            new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),            new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),            new SqlParameter("@IsDelete", SqlDbType.Int, 4),            new SqlParameter("@BannerTitle", SqlDbType.VarChar, 500),            new SqlParameter("@BannerSubtitle", SqlDbType.VarChar, 500),            new SqlParameter("@SchoolName", SqlDbType.VarChar, 500),            new SqlParameter("@LogoUrl", SqlDbType.VarChar, 150),            new SqlParameter("@QrCodeUrl", SqlDbType.VarChar, 150),            new SqlParameter("@ContactPerson", SqlDbType.VarChar, 100),            new SqlParameter("@ContactNumber", SqlDbType.VarChar, 100),            new SqlParameter("@ShowContactPerson", SqlDbType.VarChar, 50),            new SqlParameter("@Province", SqlDbType.VarChar, 50),            new SqlParameter("@City", SqlDbType.VarChar, 50),            new SqlParameter("@District", SqlDbType.VarChar, 50),            new SqlParameter("@DetailAddress", SqlDbType.VarChar, 150),            new SqlParameter("@Pic1", SqlDbType.VarChar, 150),            new SqlParameter("@Pic2", SqlDbType.VarChar, 150),            new SqlParameter("@Pic3", SqlDbType.VarChar, 150),            new SqlParameter("@Pic4", SqlDbType.VarChar, 150),            new SqlParameter("@SchoolIntroduce", SqlDbType.VarChar, 1000),            new SqlParameter("@TeacherIntroduce", SqlDbType.VarChar, 1000),            new SqlParameter("@CourseIntroduce", SqlDbType.VarChar, 1000),            new SqlParameter("@StudentIntroduce", SqlDbType.VarChar, 1000),            new SqlParameter("@Feature", SqlDbType.VarChar, 1000),            new SqlParameter("@SchoolCode", SqlDbType.VarChar, 50),            new SqlParameter("@MicCode", SqlDbType.VarChar, 50),            new SqlParameter("@HeadBImg", SqlDbType.VarChar, 500),            new SqlParameter("@BottomBImg", SqlDbType.VarChar, 500),            new SqlParameter("@RM1", SqlDbType.VarChar, 500),            new SqlParameter("@RM2", SqlDbType.VarChar, 500),            new SqlParameter("@RM3", SqlDbType.VarChar, 500),            new SqlParameter("@RM4", SqlDbType.VarChar, 500)
			};
			
			        
        // Each index must match the position of its parameter in the array above. For example,
        // index 6 is @IsDelete, so it receives the 0 stamped earlier, and index 35 is @RM4.
        parms[0].Value=pEntity.TID;                
        parms[1].Value=pEntity.SchoolID;                
        parms[2].Value=pEntity.CreateDateTime;                
        parms[3].Value=pEntity.CreatePersonID;                
        parms[4].Value=pEntity.LastUpdateDateTime;                
        parms[5].Value=pEntity.LastUpdatePersonID;                
        parms[6].Value=pEntity.IsDelete;                
        parms[7].Value=pEntity.BannerTitle;                
        parms[8].Value=pEntity.BannerSubtitle;                
        parms[9].Value=pEntity.SchoolName;                
        parms[10].Value=pEntity.LogoUrl;                
        parms[11].Value=pEntity.QrCodeUrl;                
        parms[12].Value=pEntity.ContactPerson;                
        parms[13].Value=pEntity.ContactNumber;                
        parms[14].Value=pEntity.ShowContactPerson;                
        parms[15].Value=pEntity.Province;                
        parms[16].Value=pEntity.City;                
        parms[17].Value=pEntity.District;                
        parms[18].Value=pEntity.DetailAddress;                
        parms[19].Value=pEntity.Pic1;                
        parms[20].Value=pEntity.Pic2;                
        parms[21].Value=pEntity.Pic3;                
        parms[22].Value=pEntity.Pic4;                
        parms[23].Value=pEntity.SchoolIntroduce;                
        parms[24].Value=pEntity.TeacherIntroduce;                
        parms[25].Value=pEntity.CourseIntroduce;                
        parms[26].Value=pEntity.StudentIntroduce;                
        parms[27].Value=pEntity.Feature;                
        parms[28].Value=pEntity.SchoolCode;                
        parms[29].Value=pEntity.MicCode;                
        parms[30].Value=pEntity.HeadBImg;                
        parms[31].Value=pEntity.BottomBImg;                
        parms[32].Value=pEntity.RM1;                
        parms[33].Value=pEntity.RM2;                
        parms[34].Value=pEntity.RM3;                
        parms[35].Value=pEntity.RM4;        
		
			
			// 4-1.判断是否有预置的数据库事务
			if(pTran != null)
			{
				// The cast requires the transaction to be a SqlTransaction; any other
				// IDbTransaction throws InvalidCastException before the statement runs. Inside a
				// transaction, the insert commits or rolls back together with the caller's other
				// work.
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parms);
			}
			else
			{
				// 4-2.没有预置的数据库事务
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parms);
			}
		}
			#endregion
				
		#endregion		

		#region Retrieve 操作

			#region GetByID(Guid? pID)
		/// <summary>
		/// 根据 TID 从数据库中读取并返回一个 MS15_MicSchoolWebInfo 的实例
		/// </summary>
		/// <param name="pID">TID</param>
		/// <returns>MS15_MicSchoolWebInfo的实例,如果没有找到则返回null</returns>
				public MS15_MicSchoolWebInfo GetByID(System.Guid? pID)
		{
			// A null key returns null without a database round trip, the same result as a key that
			// matches no row.
			if (pID == null)
			{
				return null;						
			}
			
			// Guid? ToString gives the hyphenated form xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx, which
			// SQL Server converts to uniqueidentifier when it compares the column with the quoted
			// literal.
			string sTID= pID.ToString();
			// The school id goes into the SQL text, not into a parameter, so each single quote is
			// doubled to keep it inside the literal; for example a'b becomes a''b. A null school
			// id becomes an empty string, which gives SchoolID=''.
			string sSchoolID = (this.CurrentUserInfo.SchoolID ?? string.Empty).Replace("'", "''");
			
			// 1.build sql
			StringBuilder sb = new StringBuilder();
			
			// Besides the key, the row must be undeleted and belong to the current school. A
			// soft-deleted row or another school's row therefore yields null, exactly like a
			// missing key.
			sb.AppendFormat("select * from [MS15_MicSchoolWeb] where [TID]='{0}' and IsDelete=0 and SchoolID='{1}'", 
			sTID
					,sSchoolID
			);
			
			// 2.execute sql
			MS15_MicSchoolWebInfo m_MicSchoolWebInfo = null;
			
			// The using block disposes the reader even if Load throws part way through a row.
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sb.ToString()))
			{
				// The break means at most one row is read. If several rows matched, only the first
				// one the server returned would be loaded.
				while (reader.Read())
				{			
		    		Load(reader, out m_MicSchoolWebInfo);
					break;
				}
			} 
			
			// Still null when the reader produced no row.
			return m_MicSchoolWebInfo;
		}
		
		#endregion	
		
		#region GetByID(object pID)
		/// <summary>
		/// Lets generic callers pass the key as an object. The cast unboxes it: a boxed Guid or
		/// null works, while any other type, such as a GUID string, throws InvalidCastException.
		/// </summary>
		MS15_MicSchoolWebInfo ICRUDable<MS15_MicSchoolWebInfo>.GetByID(object pID)
		{
			System.Guid? tPKValue=(System.Guid?)pID;
			return GetByID(tPKValue);
		}		
		#endregion
		#region 获取所有的MS15_MicSchoolWebInfo
				
		/// <summary>
		/// 返回数据库中的所有MS15_MicSchoolWebInfo信息
		/// </summary>
		/// <param name="pIncludeDeleted">true:包含了做了删除标记的MS15_MicSchoolWebInfo;false:没有包含做了删除标记的MS15_MicSchoolWebInfo</param>
		/// <returns>数据库中的所有MS15_MicSchoolWebInfo信息的List</returns>
				public MS15_MicSchoolWebInfo[] GetAll(bool pIncludeDeleted)
		{
			// 1.build sql
			StringBuilder sb = new StringBuilder();
			// Same quote doubling and null handling as in GetByID, so the filter stays inside the
			// current school.
			string sSchoolID = (this.CurrentUserInfo.SchoolID ?? string.Empty).Replace("'", "''");
			
			// The branches differ only in the IsDelete filter. The 1=1 gives the first WHERE the
			// same shape as the second, so the school condition can follow with "and" in both.
			if (pIncludeDeleted)
			{
				sb.AppendFormat("select * from [MS15_MicSchoolWeb] where 1=1  and SchoolID='{0}'", sSchoolID);
			}
			else
			{
				sb.AppendFormat("select * from [MS15_MicSchoolWeb] where IsDelete=0  and SchoolID='{0}'", sSchoolID);			    
			}
			
			// 2.execute sql
			List<MS15_MicSchoolWebInfo> lst = new List<MS15_MicSchoolWebInfo>();
			
			// Every matching row is materialized, with no paging or ordering, so the array grows
			// with the school's row count and its order is whatever the server returns.
			using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sb.ToString()))
			{
				while (reader.Read())
				{
					MS15_MicSchoolWebInfo m_MicSchoolWebInfo;
		    		// Load creates a new instance on every call, so each list element is a
		    		// separate object.
		    		Load(reader, out m_MicSchoolWebInfo);
					lst.Add(m_MicSchoolWebInfo);
				}
			}
			
			// An empty result gives an empty array, not null.
			return lst.ToArray();
		}		
		#endregion
			
		#region GetAll
		
		/// <summary>
		/// 获取所有的MS15_MicSchoolWebInfo
		/// </summary>
		/// <returns>所有的MS15_MicSchoolWebInfo的集合</returns>
		public MS15_MicSchoolWebInfo[] GetAll()
		{
			// The parameterless form hides soft-deleted rows.
			return GetAll(false);
		}
		#endregion		
		
		
		#endregion

		#region Update 操作

		#region Update(MS15_MicSchoolWebInfo pEntity, IDbTransaction pTran)
		/// <summary>
		/// 把传入的MS15_MicSchoolWebInfo实体对象保存到数据库中.
		/// </summary>
		/// <param name="pEntity">欲保存到数据库中的MS15_MicSchoolWebInfo实例</param>
		/// <param name="pTran">数据库事务</param>
				public void Update(MS15_MicSchoolWebInfo pEntity, IDbTransaction pTran)
		{
			// 1.合法性检查
			if(pEntity == null)
			{
				throw new System.ArgumentNullException("pEntity");
			} 
			

			// Replacing SchoolID with the current user's school means the WHERE below can only
			// match a row of that school; an entity loaded for another school changes zero rows.
			// The caller's object is modified in place.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;			
			// Only the Last* audit fields are stamped. CreateDateTime, CreatePersonID and IsDelete
			// are not in the SET list, so Update cannot change them. The WHERE does not test
			// IsDelete, so a soft-deleted row is still updated.
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;			

			// 2.准备Update语句
			StringBuilder sb = new StringBuilder();
			sb.Append("update [MS15_MicSchoolWeb] set ");			
            // Every listed column is written from the entity, and properties left null are sent as
            // they are, not skipped. UpdateNotNull is the variant that leaves such columns out of
            // the statement.
            sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[BannerTitle]=@BannerTitle,[BannerSubtitle]=@BannerSubtitle,[SchoolName]=@SchoolName,[LogoUrl]=@LogoUrl,[QrCodeUrl]=@QrCodeUrl,[ContactPerson]=@ContactPerson,[ContactNumber]=@ContactNumber,[ShowContactPerson]=@ShowContactPerson,[Province]=@Province,[City]=@City,[District]=@District,[DetailAddress]=@DetailAddress,[Pic1]=@Pic1,[Pic2]=@Pic2,[Pic3]=@Pic3,[Pic4]=@Pic4,[SchoolIntroduce]=@SchoolIntroduce,[TeacherIntroduce]=@TeacherIntroduce,[CourseIntroduce]=@CourseIntroduce,[StudentIntroduce]=@StudentIntroduce,[Feature]=@Feature,[SchoolCode]=@SchoolCode,[MicCode]=@MicCode,[HeadBImg]=@HeadBImg,[BottomBImg]=@BottomBImg,[RM1]=@RM1,[RM2]=@RM2,[RM3]=@RM3,[RM4]=@RM4");			
			// Both TID and SchoolID are conditions, so a row is found only by its key within the
			// current school. If nothing matches, zero rows change and this method does not check
			// the affected count.
			sb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			
			// Here the key parameters come last, at indexes 31 and 32. The SQL binds by name, so
			// this order only has to agree with the index assignments below.
			SqlParameter[] parms = new SqlParameter[]{
				            new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8),            new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50),            new SqlParameter("@BannerTitle", SqlDbType.VarChar, 500),            new SqlParameter("@BannerSubtitle", SqlDbType.VarChar, 500),            new SqlParameter("@SchoolName", SqlDbType.VarChar, 500),            new SqlParameter("@LogoUrl", SqlDbType.VarChar, 150),            new SqlParameter("@QrCodeUrl", SqlDbType.VarChar, 150),            new SqlParameter("@ContactPerson", SqlDbType.VarChar, 100),            new SqlParameter("@ContactNumber", SqlDbType.VarChar, 100),            new SqlParameter("@ShowContactPerson", SqlDbType.VarChar, 50),            new SqlParameter("@Province", SqlDbType.VarChar, 50),            new SqlParameter("@City", SqlDbType.VarChar, 50),            new SqlParameter("@District", SqlDbType.VarChar, 50),            new SqlParameter("@DetailAddress", SqlDbType.VarChar, 150),            new SqlParameter("@Pic1", SqlDbType.VarChar, 150),            new SqlParameter("@Pic2", SqlDbType.VarChar, 150),            new SqlParameter("@Pic3", SqlDbType.VarChar, 150),            new SqlParameter("@Pic4", SqlDbType.VarChar, 150),            new SqlParameter("@SchoolIntroduce", SqlDbType.VarChar, 1000),            new SqlParameter("@TeacherIntroduce", SqlDbType.VarChar, 1000),            new SqlParameter("@CourseIntroduce", SqlDbType.VarChar, 1000),            new SqlParameter("@StudentIntroduce", SqlDbType.VarChar, 1000),            new SqlParameter("@Feature", SqlDbType.VarChar, 1000),            new SqlParameter("@SchoolCode", SqlDbType.VarChar, 50),            new SqlParameter("@MicCode", SqlDbType.VarChar, 50),            new SqlParameter("@HeadBImg", SqlDbType.VarChar, 500),            new SqlParameter("@BottomBImg", SqlDbType.VarChar, 500),            new SqlParameter("@RM1", SqlDbType.VarChar, 500),            new SqlParameter("@RM2", SqlDbType.VarChar, 500),            new SqlParameter("@RM3", SqlDbType.VarChar, 500),            new SqlParameter("@RM4", SqlDbType.VarChar, 500),            new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16),            new SqlParameter("@SchoolID", SqlDbType.VarChar, 50)
			};
						
			        
        parms[0].Value=pEntity.LastUpdateDateTime;                
        parms[1].Value=pEntity.LastUpdatePersonID;                
        parms[2].Value=pEntity.BannerTitle;                
        parms[3].Value=pEntity.BannerSubtitle;                
        parms[4].Value=pEntity.SchoolName;                
        parms[5].Value=pEntity.LogoUrl;                
        parms[6].Value=pEntity.QrCodeUrl;                
        parms[7].Value=pEntity.ContactPerson;                
        parms[8].Value=pEntity.ContactNumber;                
        parms[9].Value=pEntity.ShowContactPerson;                
        parms[10].Value=pEntity.Province;                
        parms[11].Value=pEntity.City;                
        parms[12].Value=pEntity.District;                
        parms[13].Value=pEntity.DetailAddress;                
        parms[14].Value=pEntity.Pic1;                
        parms[15].Value=pEntity.Pic2;                
        parms[16].Value=pEntity.Pic3;                
        parms[17].Value=pEntity.Pic4;                
        parms[18].Value=pEntity.SchoolIntroduce;                
        parms[19].Value=pEntity.TeacherIntroduce;                
        parms[20].Value=pEntity.CourseIntroduce;                
        parms[21].Value=pEntity.StudentIntroduce;                
        parms[22].Value=pEntity.Feature;                
        parms[23].Value=pEntity.SchoolCode;                
        parms[24].Value=pEntity.MicCode;                
        parms[25].Value=pEntity.HeadBImg;                
        parms[26].Value=pEntity.BottomBImg;                
        parms[27].Value=pEntity.RM1;                
        parms[28].Value=pEntity.RM2;                
        parms[29].Value=pEntity.RM3;                
        parms[30].Value=pEntity.RM4;                
        // The key values fill the last two slots; SchoolID equals the school stamped at the top of
        // the method.
        parms[31].Value=pEntity.TID;                								
        parms[32].Value=pEntity.SchoolID;
			
			// 4-1.判断是否有预置的数据库事务
			if(pTran != null)
			{
				// Same SqlTransaction cast as in Create: a different IDbTransaction type throws
				// InvalidCastException.
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran , CommandType.Text, sb.ToString(), parms);
			}
			else
			{
				// 4-2.没有预置的数据库事务
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parms);
			}
		}
		#endregion
		
		
		#region Update(MS15_MicSchoolWebInfo pEntity)
		/// <summary>
		/// 把传入的MS15_MicSchoolWebInfo实体对象保存到数据库中.
		/// </summary>
		/// <param name="pEntity">欲保存到数据库中的MS15_MicSchoolWebInfo实例</param>
				public void Update(MS15_MicSchoolWebInfo pEntity)
		{
			// Forwards with no transaction, so the update runs on its own through SQLHelper.
			this.Update(pEntity, null);
		}
		#endregion	
		
		#region UpdateNotNull(MS15_MicSchoolWebInfo pEntity, IDbTransaction pTran)
		/// <summary>
		/// 把传入的MS15_MicSchoolWebInfo属性不为null的属性对应的数据库字段进行更新
		/// 注:主键不能为null
		/// </summary>
		/// <param name="pEntity">欲保存到数据库中的MS15_MicSchoolWebInfo实例</param>
		/// <param name="pTran">数据库事务</param>
		public void UpdateNotNull(MS15_MicSchoolWebInfo pEntity, IDbTransaction pTran)
		{
			// 1.合法性检查
			if(pEntity == null)
			{
				throw new System.ArgumentNullException("pEntity");
			} 
			

			// As in Update, the school and Last* stamps are overwritten before the SQL is built,
			// so the two Last* checks below test the freshly stamped values, not what the caller
			// passed.
			pEntity.SchoolID = this.CurrentUserInfo.SchoolID;			
			pEntity.LastUpdateDateTime = System.DateTime.Now;
			pEntity.LastUpdatePersonID = this.CurrentUserInfo.PersonID;			
			// 2.准备Update语句
			bool bNeedUpdate = false; //当必填字段为null时,不需要更新
			List<SqlParameter> lstParms = new List<SqlParameter>();
			StringBuilder sb = new StringBuilder();
			// Each clause below ends with a comma, and step 4 trims the last one. Parameters enter
			// lstParms in the same sequence, but they are matched by name, so the sequence carries
			// no meaning.
			sb.Append("update [MS15_MicSchoolWeb] set ");			
			   
			// Each block follows one pattern. If the property is not null, the block appends
			// col=@col, creates a parameter with that column's type and size, gives it the value
			// and marks that an update is needed. Null means leave the column as it is, so this
			// method can never set a column to NULL.
			if(pEntity.LastUpdateDateTime != null)
			{
				sb.Append("[LastUpdateDateTime]=@LastUpdateDateTime,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@LastUpdateDateTime", SqlDbType.DateTime, 8);
				tmpSqlParameter.Value = pEntity.LastUpdateDateTime;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.LastUpdatePersonID != null)
			{
				sb.Append("[LastUpdatePersonID]=@LastUpdatePersonID,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@LastUpdatePersonID", SqlDbType.VarChar, 50);
				tmpSqlParameter.Value = pEntity.LastUpdatePersonID;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			// An empty string is not null, so it is written and clears the stored text; only null
			// skips a column.
			if(pEntity.BannerTitle != null)
			{
				sb.Append("[BannerTitle]=@BannerTitle,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@BannerTitle", SqlDbType.VarChar, 500);
				tmpSqlParameter.Value = pEntity.BannerTitle;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.BannerSubtitle != null)
			{
				sb.Append("[BannerSubtitle]=@BannerSubtitle,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@BannerSubtitle", SqlDbType.VarChar, 500);
				tmpSqlParameter.Value = pEntity.BannerSubtitle;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.SchoolName != null)
			{
				sb.Append("[SchoolName]=@SchoolName,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@SchoolName", SqlDbType.VarChar, 500);
				tmpSqlParameter.Value = pEntity.SchoolName;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.LogoUrl != null)
			{
				sb.Append("[LogoUrl]=@LogoUrl,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@LogoUrl", SqlDbType.VarChar, 150);
				tmpSqlParameter.Value = pEntity.LogoUrl;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.QrCodeUrl != null)
			{
				sb.Append("[QrCodeUrl]=@QrCodeUrl,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@QrCodeUrl", SqlDbType.VarChar, 150);
				tmpSqlParameter.Value = pEntity.QrCodeUrl;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.ContactPerson != null)
			{
				sb.Append("[ContactPerson]=@ContactPerson,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@ContactPerson", SqlDbType.VarChar, 100);
				tmpSqlParameter.Value = pEntity.ContactPerson;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.ContactNumber != null)
			{
				sb.Append("[ContactNumber]=@ContactNumber,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@ContactNumber", SqlDbType.VarChar, 100);
				tmpSqlParameter.Value = pEntity.ContactNumber;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.ShowContactPerson != null)
			{
				sb.Append("[ShowContactPerson]=@ShowContactPerson,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@ShowContactPerson", SqlDbType.VarChar, 50);
				tmpSqlParameter.Value = pEntity.ShowContactPerson;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.Province != null)
			{
				sb.Append("[Province]=@Province,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@Province", SqlDbType.VarChar, 50);
				tmpSqlParameter.Value = pEntity.Province;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.City != null)
			{
				sb.Append("[City]=@City,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@City", SqlDbType.VarChar, 50);
				tmpSqlParameter.Value = pEntity.City;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.District != null)
			{
				sb.Append("[District]=@District,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@District", SqlDbType.VarChar, 50);
				tmpSqlParameter.Value = pEntity.District;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.DetailAddress != null)
			{
				sb.Append("[DetailAddress]=@DetailAddress,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@DetailAddress", SqlDbType.VarChar, 150);
				tmpSqlParameter.Value = pEntity.DetailAddress;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			// Pic1 to Pic4 are checked separately, so one picture can be replaced without
			// resending the other three.
			if(pEntity.Pic1 != null)
			{
				sb.Append("[Pic1]=@Pic1,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@Pic1", SqlDbType.VarChar, 150);
				tmpSqlParameter.Value = pEntity.Pic1;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.Pic2 != null)
			{
				sb.Append("[Pic2]=@Pic2,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@Pic2", SqlDbType.VarChar, 150);
				tmpSqlParameter.Value = pEntity.Pic2;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.Pic3 != null)
			{
				sb.Append("[Pic3]=@Pic3,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@Pic3", SqlDbType.VarChar, 150);
				tmpSqlParameter.Value = pEntity.Pic3;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.Pic4 != null)
			{
				sb.Append("[Pic4]=@Pic4,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@Pic4", SqlDbType.VarChar, 150);
				tmpSqlParameter.Value = pEntity.Pic4;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.SchoolIntroduce != null)
			{
				sb.Append("[SchoolIntroduce]=@SchoolIntroduce,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@SchoolIntroduce", SqlDbType.VarChar, 1000);
				tmpSqlParameter.Value = pEntity.SchoolIntroduce;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.TeacherIntroduce != null)
			{
				sb.Append("[TeacherIntroduce]=@TeacherIntroduce,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@TeacherIntroduce", SqlDbType.VarChar, 1000);
				tmpSqlParameter.Value = pEntity.TeacherIntroduce;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.CourseIntroduce != null)
			{
				sb.Append("[CourseIntroduce]=@CourseIntroduce,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@CourseIntroduce", SqlDbType.VarChar, 1000);
				tmpSqlParameter.Value = pEntity.CourseIntroduce;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.StudentIntroduce != null)
			{
				sb.Append("[StudentIntroduce]=@StudentIntroduce,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@StudentIntroduce", SqlDbType.VarChar, 1000);
				tmpSqlParameter.Value = pEntity.StudentIntroduce;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.Feature != null)
			{
				sb.Append("[Feature]=@Feature,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@Feature", SqlDbType.VarChar, 1000);
				tmpSqlParameter.Value = pEntity.Feature;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.SchoolCode != null)
			{
				sb.Append("[SchoolCode]=@SchoolCode,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@SchoolCode", SqlDbType.VarChar, 50);
				tmpSqlParameter.Value = pEntity.SchoolCode;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.MicCode != null)
			{
				sb.Append("[MicCode]=@MicCode,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@MicCode", SqlDbType.VarChar, 50);
				tmpSqlParameter.Value = pEntity.MicCode;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.HeadBImg != null)
			{
				sb.Append("[HeadBImg]=@HeadBImg,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@HeadBImg", SqlDbType.VarChar, 500);
				tmpSqlParameter.Value = pEntity.HeadBImg;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.BottomBImg != null)
			{
				sb.Append("[BottomBImg]=@BottomBImg,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@BottomBImg", SqlDbType.VarChar, 500);
				tmpSqlParameter.Value = pEntity.BottomBImg;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			// The RM1 to RM4 blocks work the same way: any mix of them can be sent, and the rest
			// keep their stored values.
			if(pEntity.RM1 != null)
			{
				sb.Append("[RM1]=@RM1,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@RM1", SqlDbType.VarChar, 500);
				tmpSqlParameter.Value = pEntity.RM1;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.RM2 != null)
			{
				sb.Append("[RM2]=@RM2,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@RM2", SqlDbType.VarChar, 500);
				tmpSqlParameter.Value = pEntity.RM2;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.RM3 != null)
			{
				sb.Append("[RM3]=@RM3,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@RM3", SqlDbType.VarChar, 500);
				tmpSqlParameter.Value = pEntity.RM3;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			

			   
			if(pEntity.RM4 != null)
			{
				sb.Append("[RM4]=@RM4,");
				
				SqlParameter tmpSqlParameter = new SqlParameter("@RM4", SqlDbType.VarChar, 500);
				tmpSqlParameter.Value = pEntity.RM4;
				lstParms.Add(tmpSqlParameter);
				
				bNeedUpdate = true;
			}			
			
			// 3.没有属性需要修改的情况下,直接返回
			if(!bNeedUpdate)
			{
				// Returning here sends no SQL, but the school and Last* stamps made above stay on
				// the caller's object.
				return;
			}

			// 4.除去最后那个","
			sb.Remove(sb.Length - 1, 1);
			
			// 5.添加主键作为update条件
			sb.Append(" where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			// Example: with PersonID present and only BannerTitle set otherwise, the text is now
			// "update [MS15_MicSchoolWeb] set
			// [LastUpdateDateTime]=@LastUpdateDateTime,[LastUpdatePersonID]=@LastUpdatePersonID,[BannerTitle]=@BannerTitle
			// where [TID]=@TID and [SchoolID]=@SchoolID;". With the key added, lstParms holds
			// those three parameters plus the two keys.
			SqlParameter selectParm = new SqlParameter("@TID", SqlDbType.UniqueIdentifier, 16);
			selectParm.Value = pEntity.TID;			
			lstParms.Add(selectParm);

			SqlParameter schoolParm = new SqlParameter("@SchoolID", SqlDbType.VarChar, 50);
			// The school value comes from the user rather than from pEntity. Both are the same
			// after the stamp above, except that a null school id is sent here as an empty string.
			schoolParm.Value = (object)this.CurrentUserInfo.SchoolID ?? string.Empty;
			lstParms.Add(schoolParm);

 			// 6-1.判断是否有预置的数据库事务
			if(pTran != null)
			{
				// Same SqlTransaction cast as the other write methods. The list is copied into an
				// array for the call.
				this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString() ,lstParms.ToArray());
			}
			else
			{
				// 6-2.没有预置的数据库事务
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString() , lstParms.ToArray());
			}
		}
		#endregion	
		
		#region UpdateNotNull(MS15_MicSchoolWebInfo pEntity)
		/// <summary>
		/// 把传入的MS15_MicSchoolWebInfo属性不为null的属性对应的数据库字段进行更新
		/// 注:主键不能为null
		/// </summary>
		/// <param name="pEntity">欲保存到数据库中的MS15_MicSchoolWebInfo实例</param>
		public void UpdateNotNull(MS15_MicSchoolWebInfo pEntity)
		{
			// Forwards with no transaction.
			UpdateNotNull(pEntity, null);
		}
		
		#endregion		

		#endregion
						
		#region Delete 操作

		#region Delete(MS15_MicSchoolWebInfo pEntity)
		
		/// <summary>
		/// 从数据库中删除与传入的实体所对应的数据库表中的记录
		/// 注:实际上是对DB表做'删除标记',记录在DB中。用户仍然无法在应用程序中看到该数据项。
		/// </summary>
		/// <param name="pEntity">欲从数据库中删除的实体</param>		
		public void Delete(MS15_MicSchoolWebInfo pEntity)
		{
		    // Forwards with no transaction; the two-argument overload validates the entity.
		    Delete(pEntity, null);
		}
		#endregion	

		#region Delete(MS15_MicSchoolWebInfo pEntity, IDbTransaction pTran)
		
		/// <summary>
		/// 从数据库中删除与传入的实体所对应的数据库表中的记录
		/// 注:实际上是对DB表做'删除标记',记录在DB中。用户仍然无法在应用程序中看到该数据项。
		/// </summary>
		/// <param name="pEntity">欲从数据库中删除的实体</param>
		/// <param name="pTran">数据库事务</param>
		public void Delete(MS15_MicSchoolWebInfo pEntity, IDbTransaction pTran)
		{
		    // 1.合法性检查
			if(pEntity == null)
			{
				throw new System.ArgumentNullException("pEntity");
			} 
			
 			// 2.主键属性的合法性检查
 			if(pEntity.TID == null)
 			{
 				// An entity without a key throws, unlike Delete(Guid?, IDbTransaction), which
 				// returns silently when given a null key.
 				throw new System.ArgumentException("执行删除时,实体的主键属性值不能为null.");
 			}			
			
			// 3.执行删除记录操作
		    Delete(pEntity.TID,pTran);
		}
		#endregion

		#region Delete(System.Guid? pID, IDbTransaction pTran)
		
		/// <summary>
		/// 从数据库中删除主键是pID的记录
		/// 注:实际上是对DB表做'删除标记',记录在DB中。用户仍然无法在应用程序中看到该数据项
		/// </summary>
		/// <param name="pID">TID</param>
		/// <param name="pTran">数据库事务</param>
				public void Delete(System.Guid? pID ,IDbTransaction pTran)		
		{
			// A null key returns without any SQL, so this overload treats it as nothing to delete.
			if (pID == null)
			{
				return;
			}
			
			// 1-1.准备sql
		    StringBuilder sb = new StringBuilder();
		    // This is a soft delete. The row stays and gets IsDelete=1, which GetByID, GetAll()
		    // and the query methods filter out. Its time stamp comes from getdate() on the
		    // database server, while Create and Update use DateTime.Now on the application side,
		    // so the two clocks can disagree. The SchoolID condition makes a key from another
		    // school change zero rows.
		    sb.AppendFormat("update [MS15_MicSchoolWeb] set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1 where [TID]=@TID and [SchoolID]=@SchoolID;");
			
			// 1-2.准备parameters
		    SqlParameter[] parms = new SqlParameter[]{
			        new SqlParameter{ParameterName ="@LastUpdatePersonID",SqlDbType = SqlDbType.NVarChar, Size = 50, Value=this.CurrentUserInfo.PersonID},
			        new SqlParameter{ParameterName ="@SchoolID",SqlDbType = SqlDbType.VarChar, Size = 50, Value=this.CurrentUserInfo.SchoolID},
			        new SqlParameter{ParameterName ="@TID",SqlDbType = SqlDbType.UniqueIdentifier, Size = 16, Value=pID}
			    };
			
			// 2-1.判断是否有预置的数据库事务
 			if(pTran != null)
			{
			    // Same SqlTransaction cast as the other write methods.
			    this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(), parms);
			}
		    else
			{
				// 2-2.没有预置的数据库事务
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(), parms);
			}
		}
		#endregion
		
		#region Delete(object pID, IDbTransaction pTran)
		/// <summary>
		/// Unboxes the object key as the GetByID wrapper does; a value of any type other than Guid
		/// or null throws InvalidCastException before anything runs.
		/// </summary>
		void ICRUDable<MS15_MicSchoolWebInfo>.Delete(object pID, IDbTransaction pTran)		
		{
			System.Guid? tPKValue=(System.Guid?)pID;
			Delete(tPKValue, pTran);
		}
		#endregion
		#region 批量删除
		
		#region 根据实体进行批量删除
		
		#region Delete(MS15_MicSchoolWebInfo[] pEntities, IDbTransaction pTran)
		/// <summary>
		/// 批量的从数据库中删除与pEntities数组所对应记录对应的数据库记录
		/// </summary>
		/// <param name="pEntities">需要删除的实体数组</param>
		/// <param name="pTran">数据库事务</param>
		public void Delete(MS15_MicSchoolWebInfo[] pEntities, IDbTransaction pTran)
		{					
			// A null array throws NullReferenceException here, because Length is read without a
			// check. The whole array is checked before any SQL is sent, so one null element aborts
			// the batch with nothing marked deleted.
			System.Guid?[] tPKValues=new System.Guid?[pEntities.Length];
			for (int i = 0; i < pEntities.Length; i++)
			{
				if(pEntities[i] == null)
				{
					throw new System.ArgumentNullException("pEntity");
				}				
				// An entity whose TID is null still passes through, and its null key is copied
				// into the array.
				tPKValues[i] = pEntities[i].TID;
			}
			
		    // All keys go into a single UPDATE, so the whole batch is marked in one statement.
		    Delete(tPKValues,pTran);
		}
		#endregion	
		#region Delete(MS15_MicSchoolWebInfo[] pEntities) 				

		/// <summary>
		/// 批量的从数据库中删除与pEntities数组所对应记录对应的数据库记录
		/// </summary>
		/// <param name="pEntities">需要删除的实体数组</param>
		public  void Delete(MS15_MicSchoolWebInfo[] pEntities)
		{
			// Forwards with no transaction.
			Delete(pEntities, null);
		}
		#endregion	
		
		#endregion
	
		#region 根据主键字段(或多个)进行批量删除			

		#region Delete(System.Guid?[] pIDs)		
		
		/// <summary>
		/// 根据主键字段进行批量删除,pIDs为字段的数组
		/// </summary>
		/// <param name="pIDs">TID的数组</param>
		public void Delete(System.Guid?[] pIDs)
		{			
			// Forwards with no transaction.
			Delete(pIDs,null);
		}
		#endregion	
		
		#region Delete(System.Guid?[] pIDs, IDbTransaction pTran)
		/// <summary>
		/// 根据主键字段进行批量删除,pIDs为字段的数组
		/// </summary>
		/// <param name="pIDs">TID的数组</param>
		/// <param name="pTran">数据库事务</param>
				public void Delete(System.Guid?[] pIDs, IDbTransaction pTran)
		{
			// A null or empty array returns without SQL. This guard also keeps the Substring below
			// from getting a length of -1 on an empty list, which would throw
			// ArgumentOutOfRangeException.
			if (pIDs == null || pIDs.Length == 0)
			{
				return;
			}
			
			//1-1.准备sql,形如 update table set ... where xxx in ('xxx','xxxx')			
			StringBuilder sbIDs = new StringBuilder();
			// Keys are written into the SQL text as quoted literals, each followed by a comma, and
			// no escaping is applied to them. Only the two user values travel as parameters.
			foreach (System.Guid? pValue in pIDs)
			{
				sbIDs.AppendFormat("'{0}',", pValue.ToString());
			}
			StringBuilder sb = new StringBuilder();
		    // The Substring drops the trailing comma. Example: keys g1 and g2 give 'g1','g2', so
		    // the statement ends with where [TID] in ('g1','g2') and [SchoolID]=@SchoolID; Keys
		    // that do not exist or belong to another school are not matched, and no error is
		    // raised.
		    sb.Append("update [MS15_MicSchoolWeb]" + " set [LastUpdateDateTime]=getdate(),[LastUpdatePersonID]=@LastUpdatePersonID,[IsDelete]=1" + "  where [TID] in (" + sbIDs.ToString().Substring(0, sbIDs.ToString().Length - 1) + ") and [SchoolID]=@SchoolID;");
		
			//1-2.准备parameters
		    SqlParameter[] parms = new SqlParameter[]{
			        new SqlParameter{ParameterName ="@LastUpdatePersonID",SqlDbType = SqlDbType.NVarChar, Size = 50, Value=this.CurrentUserInfo.PersonID},
			        new SqlParameter{ParameterName ="@SchoolID",SqlDbType = SqlDbType.VarChar, Size = 50, Value=this.CurrentUserInfo.SchoolID}
			    };
			
			//2-1.判断是否有预置的数据库事务
 			if(pTran != null)
			{
			    // Same SqlTransaction cast as the other write methods.
			    this.SQLHelper.ExecuteNonQuery((SqlTransaction)pTran, CommandType.Text, sb.ToString(),parms);
			}
		    else
			{
				// 2-2.没有预置的数据库事务
				this.SQLHelper.ExecuteNonQuery(CommandType.Text, sb.ToString(),parms);
			}
		}		
		#endregion
		#region Delete(object[] pIDs, IDbTransaction pTran)
		/// <summary>
		/// 根据主键字段进行批量删除,pIDs为字段的数组
		/// </summary>
		/// <param name="pIDs">TID的数组</param>
		/// <param name="pTran">数据库事务</param>
		void ICRUDable<MS15_MicSchoolWebInfo>.Delete(object[] pIDs, IDbTransaction pTran)
		{
			// Array.ConvertAll throws ArgumentNullException on a null array, so this wrapper fails
			// on null where Delete(Guid?[], IDbTransaction) would just return. Each element is
			// unboxed, and a non-Guid element throws InvalidCastException.
			System.Guid?[] tPKValues=Array.ConvertAll<object,System.Guid?>(pIDs,(item)=>{return (System.Guid?)item;});
			Delete(tPKValues, pTran);
		}
		#endregion	
		#region Delete(object[] pIDs)
		/// <summary>
		/// 根据主键字段进行批量删除,pIDs为字段的数组
		/// </summary>
		/// <param name="pIDs">TID的数组</param>
		void ICRUDable<MS15_MicSchoolWebInfo>.Delete(object[] pIDs)
		{
			// Same conversion as the transactional wrapper, then runs without a transaction.
			System.Guid?[] tPKValues=Array.ConvertAll<object,System.Guid?>(pIDs,(item)=>{return (System.Guid?)item;});
			Delete(tPKValues, null);
		}
		#endregion	
		#endregion
		
		#endregion
		
		#endregion 

		#endregion
	
		#region IQueryable 成员
			#region Query Method		

			#region Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
			/// <summary>
		    /// 根据输入的条件参数、排序条件进行查询
		    /// </summary>
			/// <param name="pWhereConditions">查询条件数组,如需要根据MS15_MicSchoolWebInfo本身的属性进行查询:<br/>
			/// WhereCondition[] wheres= new WhereCondition[]<br/>
		    /// { <br/>
			/// &nbsp; &nbsp; &nbsp; new EqualsCondition() {FieldName="UserName",Value=MS15_MicSchoolWebInfo.UserName},<br/>
			/// &nbsp; &nbsp; &nbsp; new EqualsCondition() {FieldName="MS15_MicSchoolWebName",Value=MS15_MicSchoolWebInfo.MS15_MicSchoolWebName}<br/>
		    /// };<br/>
		    /// </param>
		    /// <param name="pOrderBys">排序条件数组,如需要安装用户名升序,城市名降序<br/></param>
		    /// 
			/// <returns>组合查询的结果</returns>
			/// 
			public MS15_MicSchoolWebInfo[] Query(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys)
		    {
		        //1-1.准备sql
		        StringBuilder sb = new StringBuilder();
                // Same quote doubling as in GetByID. The fixed part of the WHERE limits the result
                // to the current school's undeleted rows before any caller condition is added.
                string sSchoolID = (this.CurrentUserInfo.SchoolID ?? string.Empty).Replace("'", "''");
                sb.AppendFormat("select * from [MS15_MicSchoolWeb] where [IsDelete]=0 and [SchoolID]='{0}' ", sSchoolID);
		        // SQLUtil renders the caller's conditions and sort order as SQL text. The WHERE
		        // text is appended first and the ORDER BY text after it, both following the fixed
		        // filter.
		        sb.Append( SQLUtil.GenerateWhereSentence(pWhereConditions));
		        sb.Append( SQLUtil.GenerateOrderBySentence(pOrderBys));
		
		        //1-2.执行sql
		        List<MS15_MicSchoolWebInfo> lst=new List<MS15_MicSchoolWebInfo>();
		        // No paging here, so every matching row is loaded.
		        using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sb.ToString()))
				{
				    while (reader.Read())
				    {
					    MS15_MicSchoolWebInfo m_MicSchoolWebInfo;
		    		    Load(reader, out m_MicSchoolWebInfo);
					    lst.Add(m_MicSchoolWebInfo);
				    }
				}
				
				// An empty result gives an empty array.
				return lst.ToArray();
		    }		
		    #endregion
		    #region PagedQuery(IWhereCondition[] pWhereConditions,OrderBy[] pOrderBys, int pPageSize,  int pCurrentPageIndex)
		    /// <summary>
		    /// 根据输入的条件参数、排序条件、分页条件进行查询
		    /// </summary>
		    /// <param name="pWhereConditions">查询条件数组,如需要根据MS15_MicSchoolWebInfo本身的属性进行查询:<br/>
			/// WhereCondition[] wheres= new WhereCondition[]<br/>
		    /// { <br/>
			/// &nbsp; &nbsp; &nbsp; new EqualsCondition() {FieldName="UserName",Value=MS15_MicSchoolWebInfo.UserName},<br/>
			/// &nbsp; &nbsp; &nbsp; new EqualsCondition() {FieldName="MS15_MicSchoolWebName",Value=MS15_MicSchoolWebInfo.MS15_MicSchoolWebName}<br/>
		    /// };
		    /// </param>
		    /// <param name="pOrderBys">排序条件数组,如需要安装用户名升序,城市名降序<br/></param>
		    /// <param name="pPageSize">页大小</param>
		    /// <param name="pCurrentPageIndex">当前页号</param>
			/// <returns>组合查询的结果</returns>
			/// 
			public PagedQueryResult<MS15_MicSchoolWebInfo> PagedQuery(IWhereCondition[] pWhereConditions, OrderBy[] pOrderBys, int pPageSize,  int pCurrentPageIndex)
		    {
		        //1-1.准备查询数据的sql,形如
		        //SELECT * FROM (
		        //SELECT ROW_NUMBER() OVER({0}) AS ___rn,T.* FROM (SELECT * FROM [MS15_MicSchoolWeb]  where {1} ) AS T 
		        //) AS T2 WHERE ___rn >{2} and ___rn <={3}
		        StringBuilder sb = new StringBuilder();
		        //准备查询行数的sql,形如
		        //select count(1) from [MS15_MicSchoolWeb]  where xxxx
		        StringBuilder sbQueryCount = new StringBuilder();
                // The data query and the count query share this base filter and, below, the same
                // appended conditions, so RowCount counts the same set of rows the page is cut
                // from.
                string sSchoolID = (this.CurrentUserInfo.SchoolID ?? string.Empty).Replace("'", "''");

                sb.AppendFormat("select * from [MS15_MicSchoolWeb]  where [IsDelete]=0 and [SchoolID]='{0}'  ", sSchoolID);
                sbQueryCount.AppendFormat("select count(1) from [MS15_MicSchoolWeb]  where [IsDelete]=0 and [SchoolID]='{0}'  ", sSchoolID);

		        // A null pWhereConditions adds no filter. Each condition's GetExpression text is
		        // appended with "and", so all of them must hold. Unlike Query, this path does not
		        // go through SQLUtil.GenerateWhereSentence.
		        if(pWhereConditions!=null)
		        {
		            foreach (IWhereCondition whereCondition in pWhereConditions)
                    {
                        sb.AppendFormat(" and {0}", whereCondition.GetExpression());
                        sbQueryCount.AppendFormat(" and {0}", whereCondition.GetExpression());
                    }
		        }
                //排序条件
                StringBuilder sbOrderBy = new StringBuilder();
                // Field names are wrapped in brackets with any ] doubled, so each name stays a
                // single identifier. Every direction other than Asc becomes desc. Example: (City,
                // Asc) and (SchoolName, Desc) give [City] asc,[SchoolName] desc once the trailing
                // comma is removed.
                if (pOrderBys != null && pOrderBys.Length > 0)
		        {		            
		            foreach (OrderBy orderBy in pOrderBys)
                    {
                        sbOrderBy.AppendFormat("[{0}] {1},", (orderBy.FieldName ?? string.Empty).Replace("]", "]]"), (orderBy.Direction == OrderByDirections.Asc ? "asc" : "desc"));
                    }
                    sbOrderBy.Remove(sbOrderBy.Length - 1, 1);
		        }
		        else
		        {
		            // row_number() needs an ORDER BY, so without caller ordering the page is cut
		            // from rows sorted by TID descending.
		            sbOrderBy.Append("[TID] desc");
		        }
            
                // Pages are zero-based: the query returns rows numbered above
                // pPageSize*pCurrentPageIndex and up to pPageSize*(pCurrentPageIndex+1). For
                // example, size 10 and index 2 give ___rn > 20 and ___rn <= 30, the 21st to 30th
                // rows. The inner select has no ORDER BY; the window supplies the order, and the
                // outer order by ___rn keeps it. The products are int arithmetic and wrap around
                // for very large values.
                string sQuery = string.Format("select * from (select row_number() over(order by {0}) as ___rn,T.* from ({1}) as T ) as a where ___rn >{2} and ___rn <={3} order by ___rn", sbOrderBy.ToString(), sb.ToString(), pPageSize * pCurrentPageIndex, pPageSize * (pCurrentPageIndex + 1));
				
		        PagedQueryResult<MS15_MicSchoolWebInfo> pagedQueryResult=new PagedQueryResult<MS15_MicSchoolWebInfo>();
		        List<MS15_MicSchoolWebInfo> lst=new List<MS15_MicSchoolWebInfo>();
		        // Both the page query and the count query are plain text with no parameters; the
		        // school id is already inside them as a quoted literal.
		        using (SqlDataReader reader = this.SQLHelper.ExecuteReader(sQuery))
				{
				    while (reader.Read())
				    {
					    MS15_MicSchoolWebInfo m_MicSchoolWebInfo;
		    		    // Each row also carries the ___rn column, which Load ignores because it
		    		    // reads columns by name.
		    		    Load(reader, out m_MicSchoolWebInfo);
					    lst.Add(m_MicSchoolWebInfo);
				    }
				}
				// Entities holds only the current page. An index past the last page gives an empty
				// array, not an error.
				pagedQueryResult.Entities = lst.ToArray();
			    
			    //1-2.执行count sql
			    int tmpTotalNum = Convert.ToInt32(this.SQLHelper.ExecuteScalar(sbQueryCount.ToString()));
				// RowCount is the total across all pages. It comes from a second statement run
				// after the page was read, so rows changed in between can make it disagree with
				// the page.
				pagedQueryResult.RowCount = tmpTotalNum;
			    int nPageCount = 0;
				// The page count is the quotient rounded up: 25 rows at size 10 give quotient 2
				// and remainder 5, so PageCount becomes 3, while 20 rows give exactly 2. A page
				// size of zero makes Math.DivRem throw DivideByZeroException, after the page query
				// has already run.
				pagedQueryResult.PageCount = Math.DivRem(tmpTotalNum, pPageSize, out nPageCount);
				if(nPageCount>0)pagedQueryResult.PageCount++;
				
				return pagedQueryResult;
		    }		
		    #endregion
		    #region QueryByEntity(MS15_MicSchoolWebInfo pQueryEntity, OrderBy[] pOrderBys)
		    /// <summary>
		    /// 根据输入的条件参数、排序条件进行查询
		    /// </summary>
		    /// <param name="pQueryEntity">查询实体(MS15_MicSchoolWebInfo中属性值不为空的,都做为查询字段)</param>
		    /// <param name="pOrderBys">排序条件数组,如需要安装用户名升序,城市名降序<br/>
		    /// 如果为空则认为是升序排列, 如需要安装用户名升序,城市名降序为<br/>
			/// OrderBy[] orderBys=new OrderBy[]<br/>
			/// {<br/>
			/// &nbsp; &nbsp; &nbsp; new OrderBy("UserName",OrderByDirections.Desc),<br/>
			/// &nbsp; &nbsp; &nbsp; new OrderBy("City",OrderByDirections.Asc)<br/>
			/// }<br/>
			/// </param>
			/// <returns>输入的条件对应的查询结果</returns>
			public MS15_MicSchoolWebInfo[] QueryByEntity(MS15_MicSchoolWebInfo pQueryEntity, OrderBy[] pOrderBys)
		    {
		        #region 1.准备IWhereCondition[]
		        // Non-null properties of the query entity become equality conditions, which Query
		        // combines with its own school and IsDelete filters.
		        IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
		        #endregion
		        
		        //2.实际查询
		        return Query(whereConditions, pOrderBys);
		    }		
		    #endregion
		    #region PagedQueryByEntity(MS15_MicSchoolWebInfo pQueryEntity, OrderBy[] pOrderBys, int pPageSize, int pCurrentPageIndex)
		    /// <summary>
		    /// 根据输入的条件参数、排序条件进行查询
		    /// </summary>
		    /// <param name="pQueryEntity">查询实体(MS15_MicSchoolWebInfo中属性值不为空的,都做为查询关键字段)</param>
		    /// <param name="pOrderBys">排序条件</param>
			/// <param name="pPageSize">页大小</param>
		    /// <param name="pCurrentPageIndex">当前页号</param>
			/// <returns>输入的条件对应的查询结果</returns>
			public PagedQueryResult<MS15_MicSchoolWebInfo> PagedQueryByEntity(MS15_MicSchoolWebInfo pQueryEntity,
		                                                             OrderBy[] pOrderBys, int pPageSize,
		                                                             int pCurrentPageIndex)
		    {
		        
		        #region 1.准备IWhereCondition[]
		        // The same conditions as in QueryByEntity, handed to PagedQuery, which joins each
		        // one with "and".
		        IWhereCondition[] whereConditions = GetWhereConditionByEntity(pQueryEntity);
		        #endregion
		        
		        //2.实际查询
		        return PagedQuery(whereConditions, pOrderBys, pPageSize, pCurrentPageIndex);
		    }		
		    #endregion
		    
		    #region GetWhereConditionByEntity(MS15_MicSchoolWebInfo pQueryEntity)
		    /// <summary>
		    /// 根据Query Entity获取Where Condition
		    /// </summary>
		    /// <param name="pQueryEntity">查询实体</param>
		    /// <returns>查询条件数组</returns>
		    public static IWhereCondition[] GetWhereConditionByEntity(MS15_MicSchoolWebInfo pQueryEntity)
		    {
		        // Only equality conditions are produced, one per non-null property. SchoolID and
		        // IsDelete are not among them, so values set there on the query entity are
		        // ignored; the query methods add their own school and undeleted filters. A null
		        // pQueryEntity throws NullReferenceException at the first property read. An entity
		        // with every property null yields an empty array, which means no extra filter.
		        List<EqualsCondition> lst=new List<EqualsCondition>();
                 		       
                // A TID condition turns the query methods into a key lookup with the same school
                // and soft-delete filters as GetByID.
                if (pQueryEntity.TID != null)
                {
		            EqualsCondition whereConditionItemForTID = new EqualsCondition();
					whereConditionItemForTID.FieldName = "TID";
					whereConditionItemForTID.Value = pQueryEntity.TID;
					lst.Add(whereConditionItemForTID);
				}               
             		       
                // Dates match only on an exact value, so a CreateDateTime condition finds rows
                // stamped at that precise moment, not on a whole day.
                if (pQueryEntity.CreateDateTime != null)
                {
		            EqualsCondition whereConditionItemForCreateDateTime = new EqualsCondition();
					whereConditionItemForCreateDateTime.FieldName = "CreateDateTime";
					whereConditionItemForCreateDateTime.Value = pQueryEntity.CreateDateTime;
					lst.Add(whereConditionItemForCreateDateTime);
				}               
             		       
                if (pQueryEntity.CreatePersonID != null)
                {
		            EqualsCondition whereConditionItemForCreatePersonID = new EqualsCondition();
					whereConditionItemForCreatePersonID.FieldName = "CreatePersonID";
					whereConditionItemForCreatePersonID.Value = pQueryEntity.CreatePersonID;
					lst.Add(whereConditionItemForCreatePersonID);
				}               
             		       
                if (pQueryEntity.LastUpdateDateTime != null)
                {
		            EqualsCondition whereConditionItemForLastUpdateDateTime = new EqualsCondition();
					whereConditionItemForLastUpdateDateTime.FieldName = "LastUpdateDateTime";
					whereConditionItemForLastUpdateDateTime.Value = pQueryEntity.LastUpdateDateTime;
					lst.Add(whereConditionItemForLastUpdateDateTime);
				}               
             		       
                if (pQueryEntity.LastUpdatePersonID != null)
                {
		            EqualsCondition whereConditionItemForLastUpdatePersonID = new EqualsCondition();
					whereConditionItemForLastUpdatePersonID.FieldName = "LastUpdatePersonID";
					whereConditionItemForLastUpdatePersonID.Value = pQueryEntity.LastUpdatePersonID;
					lst.Add(whereConditionItemForLastUpdatePersonID);
				}               
             		       
                // Text properties compare for equality, not as substrings, so a partial title does
                // not match. An empty string is a real condition and is not skipped.
                if (pQueryEntity.BannerTitle != null)
                {
		            EqualsCondition whereConditionItemForBannerTitle = new EqualsCondition();
					whereConditionItemForBannerTitle.FieldName = "BannerTitle";
					whereConditionItemForBannerTitle.Value = pQueryEntity.BannerTitle;
					lst.Add(whereConditionItemForBannerTitle);
				}               
             		       
                if (pQueryEntity.BannerSubtitle != null)
                {
		            EqualsCondition whereConditionItemForBannerSubtitle = new EqualsCondition();
					whereConditionItemForBannerSubtitle.FieldName = "BannerSubtitle";
					whereConditionItemForBannerSubtitle.Value = pQueryEntity.BannerSubtitle;
					lst.Add(whereConditionItemForBannerSubtitle);
				}               
             		       
                if (pQueryEntity.SchoolName != null)
                {
		            EqualsCondition whereConditionItemForSchoolName = new EqualsCondition();
					whereConditionItemForSchoolName.FieldName = "SchoolName";
					whereConditionItemForSchoolName.Value = pQueryEntity.SchoolName;
					lst.Add(whereConditionItemForSchoolName);
				}               
             		       
                if (pQueryEntity.LogoUrl != null)
                {
		            EqualsCondition whereConditionItemForLogoUrl = new EqualsCondition();
					whereConditionItemForLogoUrl.FieldName = "LogoUrl";
					whereConditionItemForLogoUrl.Value = pQueryEntity.LogoUrl;
					lst.Add(whereConditionItemForLogoUrl);
				}               
             		       
                if (pQueryEntity.QrCodeUrl != null)
                {
		            EqualsCondition whereConditionItemForQrCodeUrl = new EqualsCondition();
					whereConditionItemForQrCodeUrl.FieldName = "QrCodeUrl";
					whereConditionItemForQrCodeUrl.Value = pQueryEntity.QrCodeUrl;
					lst.Add(whereConditionItemForQrCodeUrl);
				}               
             		       
                if (pQueryEntity.ContactPerson != null)
                {
		            EqualsCondition whereConditionItemForContactPerson = new EqualsCondition();
					whereConditionItemForContactPerson.FieldName = "ContactPerson";
					whereConditionItemForContactPerson.Value = pQueryEntity.ContactPerson;
					lst.Add(whereConditionItemForContactPerson);
				}               
             		       
                if (pQueryEntity.ContactNumber != null)
                {
		            EqualsCondition whereConditionItemForContactNumber = new EqualsCondition();
					whereConditionItemForContactNumber.FieldName = "ContactNumber";
					whereConditionItemForContactNumber.Value = pQueryEntity.ContactNumber;
					lst.Add(whereConditionItemForContactNumber);
				}               
             		       
                if (pQueryEntity.ShowContactPerson != null)
                {
		            EqualsCondition whereConditionItemForShowContactPerson = new EqualsCondition();
					whereConditionItemForShowContactPerson.FieldName = "ShowContactPerson";
					whereConditionItemForShowContactPerson.Value = pQueryEntity.ShowContactPerson;
					lst.Add(whereConditionItemForShowContactPerson);
				}               
             		       
                if (pQueryEntity.Province != null)
                {
		            EqualsCondition whereConditionItemForProvince = new EqualsCondition();
					whereConditionItemForProvince.FieldName = "Province";
					whereConditionItemForProvince.Value = pQueryEntity.Province;
					lst.Add(whereConditionItemForProvince);
				}               
             		       
                if (pQueryEntity.City != null)
                {
		            EqualsCondition whereConditionItemForCity = new EqualsCondition();
					whereConditionItemForCity.FieldName = "City";
					whereConditionItemForCity.Value = pQueryEntity.City;
					lst.Add(whereConditionItemForCity);
				}               
             		       
                if (pQueryEntity.District != null)
                {
		            EqualsCondition whereConditionItemForDistrict = new EqualsCondition();
					whereConditionItemForDistrict.FieldName = "District";
					whereConditionItemForDistrict.Value = pQueryEntity.District;
					lst.Add(whereConditionItemForDistrict);
				}               
             		       
                if (pQueryEntity.DetailAddress != null)
                {
		            EqualsCondition whereConditionItemForDetailAddress = new EqualsCondition();
					whereConditionItemForDetailAddress.FieldName = "DetailAddress";
					whereConditionItemForDetailAddress.Value = pQueryEntity.DetailAddress;
					lst.Add(whereConditionItemForDetailAddress);
				}               
             		       
                if (pQueryEntity.Pic1 != null)
                {
		            EqualsCondition whereConditionItemForPic1 = new EqualsCondition();
					whereConditionItemForPic1.FieldName = "Pic1";
					whereConditionItemForPic1.Value = pQueryEntity.Pic1;
					lst.Add(whereConditionItemForPic1);
				}               
             		       
                if (pQueryEntity.Pic2 != null)
                {
		            EqualsCondition whereConditionItemForPic2 = new EqualsCondition();
					whereConditionItemForPic2.FieldName = "Pic2";
					whereConditionItemForPic2.Value = pQueryEntity.Pic2;
					lst.Add(whereConditionItemForPic2);
				}               
             		       
                if (pQueryEntity.Pic3 != null)
                {
		            EqualsCondition whereConditionItemForPic3 = new EqualsCondition();
					whereConditionItemForPic3.FieldName = "Pic3";
					whereConditionItemForPic3.Value = pQueryEntity.Pic3;
					lst.Add(whereConditionItemForPic3);
				}               
             		       
                if (pQueryEntity.Pic4 != null)
                {
		            EqualsCondition whereConditionItemForPic4 = new EqualsCondition();
					whereConditionItemForPic4.FieldName = "Pic4";
					whereConditionItemForPic4.Value = pQueryEntity.Pic4;
					lst.Add(whereConditionItemForPic4);
				}               
             		       
                if (pQueryEntity.SchoolIntroduce != null)
                {
		            EqualsCondition whereConditionItemForSchoolIntroduce = new EqualsCondition();
					whereConditionItemForSchoolIntroduce.FieldName = "SchoolIntroduce";
					whereConditionItemForSchoolIntroduce.Value = pQueryEntity.SchoolIntroduce;
					lst.Add(whereConditionItemForSchoolIntroduce);
				}               
             		       
                if (pQueryEntity.TeacherIntroduce != null)
                {
		            EqualsCondition whereConditionItemForTeacherIntroduce = new EqualsCondition();
					whereConditionItemForTeacherIntroduce.FieldName = "TeacherIntroduce";
					whereConditionItemForTeacherIntroduce.Value = pQueryEntity.TeacherIntroduce;
					lst.Add(whereConditionItemForTeacherIntroduce);
				}               
             		       
                if (pQueryEntity.CourseIntroduce != null)
                {
		            EqualsCondition whereConditionItemForCourseIntroduce = new EqualsCondition();
					whereConditionItemForCourseIntroduce.FieldName = "CourseIntroduce";
					whereConditionItemForCourseIntroduce.Value = pQueryEntity.CourseIntroduce;
					lst.Add(whereConditionItemForCourseIntroduce);
				}               
             		       
                if (pQueryEntity.StudentIntroduce != null)
                {
		            EqualsCondition whereConditionItemForStudentIntroduce = new EqualsCondition();
					whereConditionItemForStudentIntroduce.FieldName = "StudentIntroduce";
					whereConditionItemForStudentIntroduce.Value = pQueryEntity.StudentIntroduce;
					lst.Add(whereConditionItemForStudentIntroduce);
				}               
             		       
                if (pQueryEntity.Feature != null)
                {
		            EqualsCondition whereConditionItemForFeature = new EqualsCondition();
					whereConditionItemForFeature.FieldName = "Feature";
					whereConditionItemForFeature.Value = pQueryEntity.Feature;
					lst.Add(whereConditionItemForFeature);
				}               
             		       
                if (pQueryEntity.SchoolCode != null)
                {
		            EqualsCondition whereConditionItemForSchoolCode = new EqualsCondition();
					whereConditionItemForSchoolCode.FieldName = "SchoolCode";
					whereConditionItemForSchoolCode.Value = pQueryEntity.SchoolCode;
					lst.Add(whereConditionItemForSchoolCode);
				}               
             		       
                if (pQueryEntity.MicCode != null)
                {
		            EqualsCondition whereConditionItemForMicCode = new EqualsCondition();
					whereConditionItemForMicCode.FieldName = "MicCode";
					whereConditionItemForMicCode.Value = pQueryEntity.MicCode;
					lst.Add(whereConditionItemForMicCode);
				}               
             		       
                if (pQueryEntity.HeadBImg != null)
                {
		            EqualsCondition whereConditionItemForHeadBImg = new EqualsCondition();
					whereConditionItemForHeadBImg.FieldName = "HeadBImg";
					whereConditionItemForHeadBImg.Value = pQueryEntity.HeadBImg;
					lst.Add(whereConditionItemForHeadBImg);
				}               
             		       
                if (pQueryEntity.BottomBImg != null)
                {
		            EqualsCondition whereConditionItemForBottomBImg = new EqualsCondition();
					whereConditionItemForBottomBImg.FieldName = "BottomBImg";
					whereConditionItemForBottomBImg.Value = pQueryEntity.BottomBImg;
					lst.Add(whereConditionItemForBottomBImg);
				}               
             		       
                if (pQueryEntity.RM1 != null)
                {
		            EqualsCondition whereConditionItemForRM1 = new EqualsCondition();
					whereConditionItemForRM1.FieldName = "RM1";
					whereConditionItemForRM1.Value = pQueryEntity.RM1;
					lst.Add(whereConditionItemForRM1);
				}               
             		       
                if (pQueryEntity.RM2 != null)
                {
		            EqualsCondition whereConditionItemForRM2 = new EqualsCondition();
					whereConditionItemForRM2.FieldName = "RM2";
					whereConditionItemForRM2.Value = pQueryEntity.RM2;
					lst.Add(whereConditionItemForRM2);
				}               
             		       
                if (pQueryEntity.RM3 != null)
                {
		            EqualsCondition whereConditionItemForRM3 = new EqualsCondition();
					whereConditionItemForRM3.FieldName = "RM3";
					whereConditionItemForRM3.Value = pQueryEntity.RM3;
					lst.Add(whereConditionItemForRM3);
				}               
             		       
                if (pQueryEntity.RM4 != null)
                {
		            EqualsCondition whereConditionItemForRM4 = new EqualsCondition();
					whereConditionItemForRM4.FieldName = "RM4";
					whereConditionItemForRM4.Value = pQueryEntity.RM4;
					lst.Add(whereConditionItemForRM4);
				}               
		        // The array follows the property order above, which is also the order in which
		        // PagedQuery appends the conditions.
		        return lst.ToArray();
		    }
		    #endregion
		    
		    #endregion
		#endregion
		
		#region 静态方法

		#region Load(IDataReader pReader, out T pInstance)

        /// <summary>
		/// 从pReader的当前记录中读取并返回MS15_MicSchoolWebInfo实例
		/// 注:pReader需要Read(),而此方法不会做Read()方法的调用
		/// </summary>
		/// <param name="pReader">include have read data from database.</param>
		/// <param name="pInstance">The MS15_MicSchoolWebInfo instance.</param>		
		public static void Load(IDataReader pReader, out MS15_MicSchoolWebInfo pInstance)
		{	
            // Each call creates a new entity and does not call Read, so the caller must already
            // have placed the reader on a row, as every read loop here does before calling it.
            pInstance = new MS15_MicSchoolWebInfo();		
            ((IEntity)pInstance).PersistenceHandle = new PersistenceHandle();	
		    ((IEntity)pInstance).PersistenceHandle.Load();
		    
		    
            // Columns are fetched by name, so column order and extra columns such as ___rn do not
            // matter, but a column missing from the result makes the reader's indexer throw. A
            // DBNull column leaves the property at the value of a freshly constructed entity.
            if (pReader["TID"] != DBNull.Value)
            {
		        // The casts unbox the raw column value, so the stored type must match exactly:
		        // uniqueidentifier for TID, datetime for the stamps and character data for the
		        // text fields. Any other type throws InvalidCastException.
		        pInstance.TID = (System.Guid?)pReader["TID"];
            }
            
            if (pReader["SchoolID"] != DBNull.Value)
            {
		        pInstance.SchoolID = (System.String)pReader["SchoolID"];
            }
            
            if (pReader["CreateDateTime"] != DBNull.Value)
            {
		        pInstance.CreateDateTime = (System.DateTime?)pReader["CreateDateTime"];
            }
            
            if (pReader["CreatePersonID"] != DBNull.Value)
            {
		        pInstance.CreatePersonID = (System.String)pReader["CreatePersonID"];
            }
            
            if (pReader["LastUpdateDateTime"] != DBNull.Value)
            {
		        pInstance.LastUpdateDateTime = (System.DateTime?)pReader["LastUpdateDateTime"];
            }
            
            if (pReader["LastUpdatePersonID"] != DBNull.Value)
            {
		        pInstance.LastUpdatePersonID = (System.String)pReader["LastUpdatePersonID"];
            }
            
            if (pReader["IsDelete"] != DBNull.Value)
            {
		        // IsDelete must come back as a 32-bit int; a smallint or bit column would produce
		        // a boxed Int16 or Boolean, which this unboxing cast rejects.
		        pInstance.IsDelete = (System.Int32?)pReader["IsDelete"];
            }
            
            if (pReader["BannerTitle"] != DBNull.Value)
            {
		        pInstance.BannerTitle = (System.String)pReader["BannerTitle"];
            }
            
            if (pReader["BannerSubtitle"] != DBNull.Value)
            {
		        pInstance.BannerSubtitle = (System.String)pReader["BannerSubtitle"];
            }
            
            if (pReader["SchoolName"] != DBNull.Value)
            {
		        pInstance.SchoolName = (System.String)pReader["SchoolName"];
            }
            
            if (pReader["LogoUrl"] != DBNull.Value)
            {
		        pInstance.LogoUrl = (System.String)pReader["LogoUrl"];
            }
            
            if (pReader["QrCodeUrl"] != DBNull.Value)
            {
		        pInstance.QrCodeUrl = (System.String)pReader["QrCodeUrl"];
            }
            
            if (pReader["ContactPerson"] != DBNull.Value)
            {
		        pInstance.ContactPerson = (System.String)pReader["ContactPerson"];
            }
            
            if (pReader["ContactNumber"] != DBNull.Value)
            {
		        pInstance.ContactNumber = (System.String)pReader["ContactNumber"];
            }
            
            if (pReader["ShowContactPerson"] != DBNull.Value)
            {
		        pInstance.ShowContactPerson = (System.String)pReader["ShowContactPerson"];
            }
            
            if (pReader["Province"] != DBNull.Value)
            {
		        pInstance.Province = (System.String)pReader["Province"];
            }
            
            if (pReader["City"] != DBNull.Value)
            {
		        pInstance.City = (System.String)pReader["City"];
            }
            
            if (pReader["District"] != DBNull.Value)
            {
		        pInstance.District = (System.String)pReader["District"];
            }
            
            if (pReader["DetailAddress"] != DBNull.Value)
            {
		        pInstance.DetailAddress = (System.String)pReader["DetailAddress"];
            }
            
            if (pReader["Pic1"] != DBNull.Value)
            {
		        pInstance.Pic1 = (System.String)pReader["Pic1"];
            }
            
            if (pReader["Pic2"] != DBNull.Value)
            {
		        pInstance.Pic2 = (System.String)pReader["Pic2"];
            }
            
            if (pReader["Pic3"] != DBNull.Value)
            {
		        pInstance.Pic3 = (System.String)pReader["Pic3"];
            }
            
            if (pReader["Pic4"] != DBNull.Value)
            {
		        pInstance.Pic4 = (System.String)pReader["Pic4"];
            }
            
            if (pReader["SchoolIntroduce"] != DBNull.Value)
            {
		        pInstance.SchoolIntroduce = (System.String)pReader["SchoolIntroduce"];
            }
            
            if (pReader["TeacherIntroduce"] != DBNull.Value)
            {
		        pInstance.TeacherIntroduce = (System.String)pReader["TeacherIntroduce"];
            }
            
            if (pReader["CourseIntroduce"] != DBNull.Value)
            {
		        pInstance.CourseIntroduce = (System.String)pReader["CourseIntroduce"];
            }
            
            if (pReader["StudentIntroduce"] != DBNull.Value)
            {
		        pInstance.StudentIntroduce = (System.String)pReader["StudentIntroduce"];
            }
            
            if (pReader["Feature"] != DBNull.Value)
            {
		        pInstance.Feature = (System.String)pReader["Feature"];
            }
            
            if (pReader["SchoolCode"] != DBNull.Value)
            {
		        pInstance.SchoolCode = (System.String)pReader["SchoolCode"];
            }
            
            if (pReader["MicCode"] != DBNull.Value)
            {
		        pInstance.MicCode = (System.String)pReader["MicCode"];
            }
            
            if (pReader["HeadBImg"] != DBNull.Value)
            {
		        pInstance.HeadBImg = (System.String)pReader["HeadBImg"];
            }
            
            if (pReader["BottomBImg"] != DBNull.Value)
            {
		        pInstance.BottomBImg = (System.String)pReader["BottomBImg"];
            }
            
            if (pReader["RM1"] != DBNull.Value)
            {
		        pInstance.RM1 = (System.String)pReader["RM1"];
            }
            
            if (pReader["RM2"] != DBNull.Value)
            {
		        pInstance.RM2 = (System.String)pReader["RM2"];
            }
            
            if (pReader["RM3"] != DBNull.Value)
            {
		        pInstance.RM3 = (System.String)pReader["RM3"];
            }
            
            if (pReader["RM4"] != DBNull.Value)
            {
		        // RM4 is the last column copied. A column added to the table stays unread by Load
		        // until a block like these is written for it.
		        pInstance.RM4 = (System.String)pReader["RM4"];
            }
            
		}
		
		#endregion		
		#endregion // 静态方法
	}
}
