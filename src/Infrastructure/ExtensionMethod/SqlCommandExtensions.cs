using System.Data.SqlClient;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.Log.LogInfo;

namespace DALMERO.Infrastructure.Utility.ExtensionMethod
{
    /// <summary>
    /// Extension methods of SqlCommand
    /// </summary>
    public static class SqlCommandExtensions
    {
        /// <summary>
        /// The command's text, database, server and the time it took through SQLHelper
        /// </summary>
        public static SQLInfo GenerateSqlInfo(this SqlCommand pCommand)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(pCommand.Connection.ConnectionString);
            return new SQLInfo
            {
                CommandText = pCommand.CommandText,
                DatabaseName = builder.InitialCatalog,
                ServerName = builder.DataSource,
                ExecutionTime = SQLHelper.GetExecutionTime(pCommand)
            };
        }
    }
}
