/*
 * Gives BaseDAO the manual-export connection string. It ignores the user passed in and always
 * returns the value of the exportConn setting.
 */
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.DAL.Base
{
    /// <summary>
    /// 提供管理手工导出数据库的ConnectionString的方法
    /// </summary>
    internal class ManualExportDBConnectionStringManager : IConnectionStringManager
    {
        /// <summary>
        /// 负责根据当前的用户信息获取连接字符串
        /// </summary>
        public string GetConnectionStringBy(BasicUserInfo pUserInfo)
        {
            return ConfigInfo.ZENVARIXManualExportConnString;
        }
    }
}
