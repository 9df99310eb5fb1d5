/*
 * Gives data-access classes a base for the manual-export database. It hands the caller's user info
 * and a ManualExportDBConnectionStringManager to BaseDAO, then subscribes to the SQL helper's
 * OnExecuted event so that executed commands can be logged. The handler gathers the user info and,
 * for SqlCommand instances, a SQL description with its timing. It then writes both to the database
 * logger, but only while IsLoggingSQL is true, which the constructor turns on.
 */
using System;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.Log.LogInfo;
using DALMERO.Infrastructure.Utility.Log;
using DALMERO.Infrastructure.Utility.ExtensionMethod;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Utility;

namespace DALMERO.DAL.Base
{
    /// <summary>
    /// 手工导出数据库的DAO
    /// </summary>
    public class BaseManualExportDAO : BaseDAO<WSUserInfo>
    {
        /// <summary>
        /// The connection manager returns the exportConn setting for any user, so every command
        /// this DAO runs goes to that one connection string.
        /// </summary>
        public BaseManualExportDAO(WSUserInfo pUserInfo)
            : base(pUserInfo, new ManualExportDBConnectionStringManager())
        {
            IsLoggingSQL = true;
            // The handler is attached once per instance and then runs after each command that this
            // SQLHelper executes.
            this.SQLHelper.OnExecuted += new EventHandler<DBCommandExecutionEventArgs>(SQLHelper_OnExecuted);
        }

        /// <summary>
        /// It starts true; a subclass can set it to false to stop the OnExecuted handler from
        /// logging anything.
        /// </summary>
        protected bool IsLoggingSQL
        {
            get;
            set;
        }

        void SQLHelper_OnExecuted(object sender, DBCommandExecutionEventArgs e)
        {
            if (IsLoggingSQL && e != null)
            {
                DatabaseLogInfo dbLogInfo = new DatabaseLogInfo();
                //用户机器信息
                if (e.UserInfo != null)
                {
                    dbLogInfo.UserInfo = e.UserInfo;
                }
                //查询语句及执行时间信息
                if (e.Command != null)
                {
                    // Only a SqlCommand gets a generated SQL description; for other command types
                    // SQL stays null, and the logger is still called with that null value.
                    System.Data.SqlClient.SqlCommand cmd = e.Command as System.Data.SqlClient.SqlCommand;
                    if (cmd != null)
                    {
                        dbLogInfo.SQL = cmd.GenerateSqlInfo();
                    }
                }
                //记录SQL执行到专门的SQL日志记录器之中了
                AppLoggers.Database(dbLogInfo.UserInfo, dbLogInfo.SQL);

                // DBExecThresold is 200 unless the dbExecThreshold setting overrides it, and the
                // null check guards the ExecutionTime access.
                if (dbLogInfo.SQL != null && dbLogInfo.SQL.ExecutionTime.Milliseconds > ConfigInfo.DBExecThresold)
                {
                    BasicUserInfo userID = new BasicUserInfo();

                    if (this.CurrentUserInfo != null)
                    {
                        BasicUserInfo userLoginInfo = new BasicUserInfo();
                        userLoginInfo.AccountID = ((BasicUserInfo)this.CurrentUserInfo).AccountID;
                        userLoginInfo.SchoolID = ((BasicUserInfo)this.CurrentUserInfo).SchoolID;
                        userLoginInfo.PersonID = ((BasicUserInfo)this.CurrentUserInfo).PersonID;
                    }
                    else
                    {
                        BasicUserInfo userLoginInfo = new BasicUserInfo();
                        userLoginInfo.AccountID = "";
                        userLoginInfo.SchoolID = "";
                        userLoginInfo.PersonID = "";
                    }
                }
            }
        }
    }
}
