using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using DALMERO.Utility;

namespace DALMERO.DAL.Tests.Module
{
    /// <summary>
    /// Rows of the tables that have no table DAO, written and read with parameters on the `conn` setting
    /// </summary>
    internal static class Rows
    {
        /// <summary>
        /// A user of a fresh school
        /// </summary>
        public static WSUserInfo User()
        {
            return new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = Guid.NewGuid().ToString(), AccountID = Guid.NewGuid().ToString() };
        }

        /// <summary>
        /// Inserts one row into pTable, the properties of pRow being its columns
        /// </summary>
        public static void Insert(string pTable, object pRow)
        {
            PropertyInfo[] columns = pRow.GetType().GetProperties();
            string sql = string.Format("insert into [{0}] ({1}) values ({2})", pTable,
                string.Join(",", columns.Select(c => "[" + c.Name + "]")), string.Join(",", columns.Select(c => "@" + c.Name)));
            Run(sql, columns.Select(c => new SqlParameter("@" + c.Name, c.GetValue(pRow))).ToArray());
        }

        /// <summary>
        /// The rows of pSql, its values being @p0, @p1, …
        /// </summary>
        public static DataRowCollection Get(string pSql, params object[] pValues)
        {
            return Run(pSql, pValues.Select((v, i) => new SqlParameter("@p" + i, v)).ToArray()).Rows;
        }

        /// <summary>
        /// The values of one column of a result table, as text
        /// </summary>
        public static string[] Column(DataSet pData, string pColumn, int pTable = 0)
        {
            return pData.Tables[pTable].Rows.Cast<DataRow>().Select(r => r[pColumn].ToString()).ToArray();
        }

        /// <summary>
        /// The one row of a result table
        /// </summary>
        public static DataRow Single(DataTable pTable)
        {
            return Xunit.Assert.Single(pTable.Rows.Cast<DataRow>());
        }

        private static DataTable Run(string pSql, SqlParameter[] pParameters)
        {
            using (SqlConnection connection = new SqlConnection(ConfigurationManager.AppSettings["conn"]))
            using (SqlDataAdapter adapter = new SqlDataAdapter(pSql, connection))
            {
                adapter.SelectCommand.Parameters.AddRange(pParameters);
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }
    }
}
