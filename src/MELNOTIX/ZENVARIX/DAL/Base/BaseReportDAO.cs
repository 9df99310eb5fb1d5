/*
 * Base class for report data-access objects that connect through ConfigInfo.VSFAWXConnString and
 * log executed SQL. The constructor hands BaseDAO a connection manager for that string, turns
 * logging on, and subscribes to SQLHelper.OnExecuted. After each command, the handler sends the
 * user and, for SqlCommand instances, the SQL details to AppLoggers.Database, and builds a
 * DBExecLog when execution is slow. ReportDBConnectionStringManager returns the same configured
 * string.
 */
using MELNOTIX.ZENVARIX.DAL.Base;
using DALMERO.DAL.Base;
using DALMERO.Infrastructure.Utility;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.ExtensionMethod;
using DALMERO.Infrastructure.Utility.Log;
using DALMERO.Infrastructure.Utility.Log.LogInfo;
using DALMERO.Utility;

namespace MELNOTIX.ZENVARIX.DAL.Base
{
    public abstract class BaseReportDAO : BaseDAO<WSUserInfo>
    {
        public BaseReportDAO(WSUserInfo pUserInfo)
            : base(pUserInfo, new DirectConnectionStringManager(ConfigInfo.VSFAWXConnString))
        {
            // Logging is on by default; a derived class can set IsLoggingSQL to false to make the
            // handler skip all logging.
            IsLoggingSQL = true;
            // Each new instance adds its own handler, so every subscribed instance handles each
            // executed command.
            SQLHelper.OnExecuted += SQLHelper_OnExecuted;
        }

        protected bool IsLoggingSQL
        {
            get;
            set;
        }

        private void SQLHelper_OnExecuted(object sender, DBCommandExecutionEventArgs e)
        {
            // Disabled logging or a null event argument leaves the command unlogged.
            if (IsLoggingSQL && e != null)
            {
                var dbLog = new DatabaseLogInfo();
                if (e.UserInfo != null)
                {
                    dbLog.UserInfo = e.UserInfo;
                }
                if (e.Command != null)
                {
                    // Only SqlCommand instances yield SQL details; for other command types
                    // dbLog.SQL stays unset and only the user is logged.
                    var sqlCommand = e.Command as System.Data.SqlClient.SqlCommand;
                    if (sqlCommand != null)
                    {
                        dbLog.SQL = sqlCommand.GenerateSqlInfo();
                    }
                }

                // Runs even when UserInfo or SQL were not set, passing whatever the log object
                // holds.
                AppLoggers.Database(dbLog.UserInfo, dbLog.SQL);

                // Example: with DBExecThresold at 200, a command counts as slow when
                // ExecutionTime.Milliseconds exceeds 600.
                if (dbLog.SQL != null && dbLog.SQL.ExecutionTime.Milliseconds > ConfigInfo.DBExecThresold * 3)
                {
                    BasicUserInfo user = new BasicUserInfo();
                    if (CurrentUserInfo != null)
                    {
                        user = new BasicUserInfo()
                        {
                            AccountID = CurrentUserInfo.AccountID,
                            SchoolID = CurrentUserInfo.SchoolID,
                            PersonID = CurrentUserInfo.PersonID
                        };
                    }
                    else
                    {
                        user = new BasicUserInfo()
                        {
                            AccountID = "",
                            SchoolID = "",
                            PersonID = ""
                        };
                    }

                    new DBExecLog(dbLog);
                }
            }
        }
    }

    public class DBExecLog : ILogInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string CommandText { get; set; }
        public int ExecutionTime { get; set; }

        public string Caller { get; set; }

        public int Level { get { return 2; } }

        /// <summary>
        /// A null argument or null SQL leaves the matching properties at their defaults: null
        /// strings and zero time.
        /// </summary>
        public DBExecLog(DatabaseLogInfo pDBLog)
        {
            if (pDBLog != null)
            {
                Caller = pDBLog.Caller;
                if (pDBLog.SQL != null)
                {
                    CommandText = pDBLog.SQL.CommandText;

                    DatabaseName = pDBLog.SQL.DatabaseName;
                    ExecutionTime = pDBLog.SQL.ExecutionTime.Milliseconds;
                    ServerName = pDBLog.SQL.ServerName;
                }
            }
        }
    }

    public class ReportDBConnectionStringManager : IConnectionStringManager
    {
        /// <summary>
        /// The user argument is not read, so every caller gets the same connection string.
        /// </summary>
        public string GetConnectionStringBy(BasicUserInfo pUserInfo)
        {
            return ConfigInfo.VSFAWXConnString;
        }
    }
}
