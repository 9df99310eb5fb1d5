// A stand-in for SQL Server, for running the DAL's tests and example on a machine without SQL Server; not part of
// the product.
using System;
using System.Globalization;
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
            // convert(type, value) without a style; SQLite reads the type as a call of its own
            pDb.CreateFunction("varchar", (long pSize) => "varchar," + pSize, true);
            pDb.CreateFunction("decimal", (long pPrecision, long pScale) => "decimal," + pScale, true);
            pDb.CreateFunction("convert", (string pType, object pValue) => Convert(pType, pValue), true);
            pDb.CreateFunction("convert", (string pType, object pValue, long pStyle) => Convert(pType, pValue, pStyle), true);
            // datediff(day, a, b), its unit dropped by SqlText: the midnights crossed from a to b
            pDb.CreateFunction("datediff", (object pFrom, object pTo) => Date(pFrom) == null || Date(pTo) == null ? (int?)null : (int)(Date(pTo).Value.Date - Date(pFrom).Value.Date).TotalDays, true);
            pDb.CreateFunction("charindex", (string pFind, string pText) => pFind == null || pText == null ? (int?)null : pText.IndexOf(pFind, StringComparison.OrdinalIgnoreCase) + 1, true);
            pDb.CreateFunction("right", (string pText, long? pCount) => pText == null || pCount == null ? null : pText.Substring(pText.Length - (int)Math.Min(pCount.Value, pText.Length)), true);
        }

        private static object Convert(string pType, object pValue)
        {
            string[] type = pType.Split(',');
            if (pValue == null || pValue is DBNull)
            {
                return null;
            }
            if (type[0] == "decimal")
            {
                return Math.Round(System.Convert.ToDouble(pValue, CultureInfo.InvariantCulture), int.Parse(type[1]), MidpointRounding.AwayFromZero);
            }
            string text = System.Convert.ToString(pValue, CultureInfo.InvariantCulture);
            return text.Length > int.Parse(type[1]) ? text.Substring(0, int.Parse(type[1])) : text;
        }

        /// <summary>
        /// convert(varchar(n), date, 120): the date as yyyy-MM-dd HH:mm:ss, cut to n characters
        /// </summary>
        private static object Convert(string pType, object pValue, long pStyle)
        {
            if (pStyle != 120)
            {
                throw new NotSupportedException("convert style " + pStyle);
            }
            DateTime? date = Date(pValue);
            return Convert(pType, date == null ? null : date.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        }

        private static DateTime? Date(object pValue)
        {
            return pValue == null || pValue is DBNull ? (DateTime?)null : DateTime.Parse(System.Convert.ToString(pValue, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }
    }
}
