using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.Infrastructure.Utility.Log.LogInfo
{
    /// <summary>
    /// A log entry of an executed command
    /// </summary>
    public class DatabaseLogInfo
    {
        public BasicUserInfo UserInfo { get; set; }

        public SQLInfo SQL { get; set; }

        public string Caller { get; set; }
    }
}
