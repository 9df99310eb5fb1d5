using System;
using System.Data;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// A command that has run, and for whom
    /// </summary>
    public class DBCommandExecutionEventArgs : EventArgs
    {
        public BasicUserInfo UserInfo { get; set; }

        public IDbCommand Command { get; set; }
    }
}
