/*
 * Runs SQL Server commands against one connection string on behalf of one user. Each Execute
 * overload narrows to a transaction-taking form that goes through Run, which borrows the
 * transaction's connection or opens and disposes its own. ExecuteReader instead hands connection
 * ownership to the reader. After each successful execution, the elapsed time is stored in a static
 * weak table keyed by the command, and OnExecuted is raised so handlers can log the SQL and call
 * GetExecutionTime.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.Infrastructure.Utility.DataAccess
{
    /// <summary>
    /// Runs commands on one connection string for one user; raises OnExecuted after each command
    /// </summary>
    public class SQLHelper
    {
        /// <summary>
        /// Weak keys let a command be collected along with its entry. The table is static, so all
        /// SQLHelper instances share it, and it stores the TimeSpan boxed.
        /// </summary>
        private static readonly ConditionalWeakTable<IDbCommand, object> executionTimes = new ConditionalWeakTable<IDbCommand, object>();

        private readonly string connectionString;

        private readonly BasicUserInfo userInfo;

        public SQLHelper(string pConnectionString, BasicUserInfo pUserInfo)
        {
            this.connectionString = pConnectionString;
            this.userInfo = pUserInfo;
        }

        /// <summary>
        /// Raised synchronously on the executing thread before the result is returned, while the
        /// command still holds its parameters.
        /// </summary>
        public event EventHandler<DBCommandExecutionEventArgs> OnExecuted;

        /// <summary>
        /// How long the command took when it last ran through a SQLHelper
        /// </summary>
        public static TimeSpan GetExecutionTime(IDbCommand pCommand)
        {
            object time;
            // Returns zero when the command never ran through a SQLHelper or its entry has been
            // collected.
            return executionTimes.TryGetValue(pCommand, out time) ? (TimeSpan)time : TimeSpan.Zero;
        }

        public int ExecuteNonQuery(string pSql)
        {
            return this.ExecuteNonQuery(CommandType.Text, pSql);
        }

        public int ExecuteNonQuery(CommandType pCommandType, string pSql, params SqlParameter[] pParameters)
        {
            return this.ExecuteNonQuery(null, pCommandType, pSql, pParameters);
        }

        public int ExecuteNonQuery(SqlTransaction pTran, CommandType pCommandType, string pSql, params SqlParameter[] pParameters)
        {
            // Returns the driver's affected-row count, which is -1 for statements such as SELECT.
            return this.Run(pTran, pCommandType, pSql, pParameters, cmd => cmd.ExecuteNonQuery());
        }

        public object ExecuteScalar(string pSql)
        {
            return this.ExecuteScalar(CommandType.Text, pSql);
        }

        public object ExecuteScalar(CommandType pCommandType, string pSql, params SqlParameter[] pParameters)
        {
            return this.ExecuteScalar(null, pCommandType, pSql, pParameters);
        }

        public object ExecuteScalar(SqlTransaction pTran, CommandType pCommandType, string pSql, params SqlParameter[] pParameters)
        {
            return this.Run(pTran, pCommandType, pSql, pParameters, cmd => cmd.ExecuteScalar());
        }

        public DataSet ExecuteDataset(string pSql)
        {
            return this.ExecuteDataset(CommandType.Text, pSql);
        }

        public DataSet ExecuteDataset(CommandType pCommandType, string pSql, params SqlParameter[] pParameters)
        {
            return this.ExecuteDataset(null, pCommandType, pSql, pParameters);
        }

        public DataSet ExecuteDataset(SqlTransaction pTran, CommandType pCommandType, string pSql, params SqlParameter[] pParameters)
        {
            return this.Run(pTran, pCommandType, pSql, pParameters, cmd =>
            {
                DataSet ds = new DataSet();
                // Fill finds the connection open and leaves it open for Run to dispose. Each
                // result set becomes one table, named Table, Table1 and so on.
                new SqlDataAdapter(cmd).Fill(ds);
                return ds;
            });
        }

        public SqlDataReader ExecuteReader(string pSql)
        {
            return this.ExecuteReader(CommandType.Text, pSql);
        }

        /// <summary>
        /// The reader closes its connection when it is disposed
        /// </summary>
        public SqlDataReader ExecuteReader(CommandType pCommandType, string pSql, params SqlParameter[] pParameters)
        {
            SqlConnection conn = new SqlConnection(this.connectionString);
            try
            {
                conn.Open();
                SqlCommand cmd = CreateCommand(conn, null, pCommandType, pSql, pParameters);
                Stopwatch watch = Stopwatch.StartNew();
                // CloseConnection ties the connection to the reader, so the caller must dispose
                // the reader. The timing covers only opening the reader, not reading its rows.
                SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                this.Executed(cmd, watch.Elapsed);
                return reader;
            }
            catch
            {
                // If opening or executing fails, no reader owns the connection, so it is closed
                // here before the exception is rethrown.
                conn.Close();
                throw;
            }
        }

        /// <summary>
        /// Opens a connection and begins a transaction on it; commit or rollback closes nothing, dispose the connection
        /// </summary>
        public SqlTransaction CreateTransaction()
        {
            SqlConnection conn = new SqlConnection(this.connectionString);
            conn.Open();
            // The connection stays open. Keep tran.Connection before calling Commit or Rollback,
            // since that property is null afterwards, and dispose it then.
            return conn.BeginTransaction();
        }

        private T Run<T>(SqlTransaction pTran, CommandType pCommandType, string pSql, SqlParameter[] pParameters, Func<SqlCommand, T> pExecute)
        {
            // With a transaction, the command must use the transaction's connection, so Run
            // neither opens nor disposes it and leaves that to the transaction's owner.
            SqlConnection conn = pTran != null ? pTran.Connection : new SqlConnection(this.connectionString);
            try
            {
                if (pTran == null)
                {
                    conn.Open();
                }
                using (SqlCommand cmd = CreateCommand(conn, pTran, pCommandType, pSql, pParameters))
                {
                    Stopwatch watch = Stopwatch.StartNew();
                    T result = pExecute(cmd);
                    this.Executed(cmd, watch.Elapsed);
                    // Clearing after the event lets handlers still see the parameters. Detaching
                    // them lets the caller add the same SqlParameter objects to another command.
                    cmd.Parameters.Clear();
                    return result;
                }
            }
            finally
            {
                if (pTran == null)
                {
                    // Runs on both success and failure, so a connection that Run opened is not
                    // left open.
                    conn.Dispose();
                }
            }
        }

        private static SqlCommand CreateCommand(SqlConnection pConn, SqlTransaction pTran, CommandType pCommandType, string pSql, SqlParameter[] pParameters)
        {
            SqlCommand cmd = new SqlCommand(pSql, pConn, pTran);
            cmd.CommandType = pCommandType;
            if (pParameters != null)
            {
                foreach (SqlParameter parameter in pParameters)
                {
                    if (parameter.Value == null)
                    {
                        // A null Value would be reported as a missing parameter. The change is
                        // made on the caller's own parameter object.
                        parameter.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parameter);
                }
            }
            return cmd;
        }

        private void Executed(SqlCommand pCommand, TimeSpan pTime)
        {
            executionTimes.AddOrUpdate(pCommand, pTime);
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a null reference.
            EventHandler<DBCommandExecutionEventArgs> handler = this.OnExecuted;
            if (handler != null)
            {
                handler(this, new DBCommandExecutionEventArgs { UserInfo = this.userInfo, Command = pCommand });
            }
        }
    }
}
