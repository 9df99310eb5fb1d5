using System;
using System.Diagnostics;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.Log.LogInfo;

namespace DALMERO.Infrastructure.Utility.Log
{
    /// <summary>
    /// The application's loggers, written to the trace listeners
    /// </summary>
    public static class AppLoggers
    {
        /// <summary>
        /// One entry per executed command: the user, the SQL text and its time
        /// </summary>
        public static void Database(BasicUserInfo pUserInfo, SQLInfo pSql)
        {
            Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} school={1} person={2} {3}ms {4}",
                DateTime.Now,
                pUserInfo == null ? null : pUserInfo.SchoolID,
                pUserInfo == null ? null : pUserInfo.PersonID,
                pSql == null ? 0 : (int)pSql.ExecutionTime.TotalMilliseconds,
                pSql == null ? null : pSql.CommandText), "Database");
        }
    }
}
