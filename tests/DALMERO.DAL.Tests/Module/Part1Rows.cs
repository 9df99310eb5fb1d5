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
    /// Rows of the tables that have no table DAO, written and read with plain parameterised SQL on the "conn" setting
    /// </summary>
    internal static class Part1Rows
    {
        public static WSUserInfo NewUser()
        {
            return new WSUserInfo { SchoolID = Guid.NewGuid().ToString(), PersonID = Guid.NewGuid().ToString() };
        }

        /// <summary>
        /// Inserts one row; the properties of pRow name the columns
        /// </summary>
        public static void Insert(string pTable, object pRow)
        {
            PropertyInfo[] columns = pRow.GetType().GetProperties();
            Run("insert into [" + pTable + "] (" + string.Join(",", columns.Select(c => "[" + c.Name + "]")) + ") values ("
                + string.Join(",", columns.Select(c => "@" + c.Name)) + ")", pRow);
        }

        /// <summary>
        /// The rows of a select; the properties of pParameters give the @values
        /// </summary>
        public static DataTable Select(string pSql, object pParameters)
        {
            return Run(pSql, pParameters).Tables[0];
        }

        private static DataSet Run(string pSql, object pParameters)
        {
            using (SqlConnection conn = new SqlConnection(ConfigurationManager.AppSettings["conn"]))
            using (SqlCommand cmd = new SqlCommand(pSql, conn))
            {
                foreach (PropertyInfo p in pParameters.GetType().GetProperties())
                {
                    cmd.Parameters.AddWithValue("@" + p.Name, p.GetValue(pParameters) ?? DBNull.Value);
                }
                DataSet ds = new DataSet();
                new SqlDataAdapter(cmd).Fill(ds);
                return ds;
            }
        }
    }
}
