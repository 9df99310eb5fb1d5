using System;

namespace DALMERO.Infrastructure.Utility.Log.LogInfo
{
    /// <summary>
    /// An executed command: its text, database, server and how long it took
    /// </summary>
    public class SQLInfo
    {
        public string CommandText { get; set; }

        public string DatabaseName { get; set; }

        public string ServerName { get; set; }

        public TimeSpan ExecutionTime { get; set; }
    }
}
