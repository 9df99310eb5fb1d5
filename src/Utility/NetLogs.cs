using System;
using System.Diagnostics;

namespace DALMERO.Utility
{
    /// <summary>
    /// Text log
    /// </summary>
    public static class NetLogs
    {
        /// <summary>
        /// Writes one line of text to the trace listeners, under the given category
        /// </summary>
        public static void WriteTextLog(string pCategory, string pText)
        {
            Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, pText), pCategory);
        }
    }
}
