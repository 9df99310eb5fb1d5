// A stand-in for SQL Server, for running the DAL's tests and example on a machine without SQL Server; not part of
// the product.
using System;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// The T-SQL scalar functions that the DAL's SQL calls, registered on each SQLite connection
    /// </summary>
    internal static class Functions
    {
        public static void Register(SqliteConnection pDb)
        {
            pDb.CreateFunction("getdate", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), false);
            pDb.CreateFunction("newid", () => Guid.NewGuid().ToString(), false);
            pDb.CreateFunction("len", (string pText) => pText == null ? (int?)null : pText.TrimEnd(' ').Length, true);
        }
    }
}
