/*
 * Serves as the abstract base for DAOs on the main database. Its connection string is built by
 * DirectConnectionStringManager from the conn setting, which is read once by ConfigInfo. The
 * constructor turns on SQL logging and hooks the SQL helper's OnExecuted event. After each
 * command, the handler pairs the event's user info with a timed SQL description taken from
 * SqlCommand instances and passes both to the database logger.
 */
using System;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.ExtensionMethod;
using DALMERO.Infrastructure.Utility.Log;
using DALMERO.Infrastructure.Utility.Log.LogInfo;
using DALMERO.Utility;

namespace DALMERO.DAL.Base
{
    public abstract class BaseWSDAO : BaseDAO<WSUserInfo>
    {
        /// <summary>
        /// Every subclass instance shares the same configured connection string, whatever user info
        /// is passed in.
        /// </summary>
        public BaseWSDAO(WSUserInfo pUserInfo)
            : base(pUserInfo, new DirectConnectionStringManager(ConfigInfo.ZENVARIXConnnectionString))
        {
            IsLoggingSQL = true;
            // The subscription lasts for the life of this instance, so each command run through
            // SQLHelper reaches the handler below.
            this.SQLHelper.OnExecuted += new EventHandler<DBCommandExecutionEventArgs>(SQLHelper_OnExecuted);
        }

        /// <summary>
        /// It is set to true in the constructor; derived DAOs may clear it to stop logging.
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
                    // Commands that are not SqlCommand leave SQL null, and AppLoggers.Database is
                    // then called with a null SQL value.
                    System.Data.SqlClient.SqlCommand cmd = e.Command as System.Data.SqlClient.SqlCommand;
                    if (cmd != null)
                    {
                        dbLogInfo.SQL = cmd.GenerateSqlInfo();
                    }
                }
                //记录SQL执行到专门的SQL日志记录器之中了
                AppLoggers.Database(dbLogInfo.UserInfo, dbLogInfo.SQL);

                // The threshold check only runs when a SQL description exists.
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
