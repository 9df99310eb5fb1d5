using System;
using System.Data;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// A command that has run, for whom and how long it took
    /// </summary>
    public class DBCommandExecutionEventArgs : EventArgs
    {
        public BasicUserInfo UserInfo { get; set; }

        public IDbCommand Command { get; set; }

        public TimeSpan ExecutionTime { get; set; }
    }
}
