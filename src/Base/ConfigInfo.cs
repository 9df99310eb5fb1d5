/*
 * Loads application settings into read-only static fields that the DAL base classes and connection
 * managers use. A missing connection key leaves its field null.
 */
using System.Configuration;

namespace DALMERO.DAL.Base
{
    internal static class ConfigInfo
    {
        /// <summary>
        /// VSFA主数据库连接字符串
        /// </summary>
        public readonly static string ZENVARIXConnnectionString;

        /// <summary>
        /// VSFA微信数据库连接字符串
        /// </summary>
        public readonly static string VSFAWXConnString;

        /// <summary>
        /// VSFA手工导出数据库连接字符串
        /// </summary>
        public readonly static string ZENVARIXManualExportConnString;

        /// <summary>
        /// 报表服务API：行为习惯数据归集
        /// </summary>
        public readonly static string ZENVARIXReportCXCollString;

        /// <summary>
        /// DB执行的阈值，单位：ms
        /// </summary>
        public readonly static int DBExecThresold = 200;

        //系统的应用名
        public readonly static string AppCode = "WeSchool";

        /// <summary>
        /// This runs once, before the first use of any member. The field initializers run first, so
        /// the 200 ms default and the initial AppCode are already set when the settings are read.
        /// </summary>
        static ConfigInfo()
        {
            ZENVARIXConnnectionString = ConfigurationManager.AppSettings["conn"];
            VSFAWXConnString = ConfigurationManager.AppSettings["connWX"];
            ZENVARIXManualExportConnString = ConfigurationManager.AppSettings["exportConn"];
            ZENVARIXReportCXCollString = ConfigurationManager.AppSettings["reportCx_Collect"];

            //DB执行的阈值，单位：ms
            string dBExecThreshold = ConfigurationManager.AppSettings["dbExecThreshold"];
            // A blank or non-numeric dbExecThreshold keeps the 200 ms default: "500" gives 500,
            // while "abc" or "" leaves 200.
            if (!string.IsNullOrWhiteSpace(dBExecThreshold))
            {
                int execThresholdMillionSeconds = 0;
                if (int.TryParse(dBExecThreshold, out execThresholdMillionSeconds))
                {
                    DBExecThresold = execThresholdMillionSeconds;
                }
            }
            // Unlike the threshold, AppCode is assigned without a check, so a missing AppCode key
            // replaces the initializer's value with null.
            AppCode = ConfigurationManager.AppSettings["AppCode"];  
        }
    }
}
