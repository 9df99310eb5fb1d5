// A stand-in for SQL Server, for running the DAL's tests and example on a machine without SQL Server; not part of
// the product.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
    /// <summary>
    /// One client connection: runs its batches, sp_executesql calls and transaction requests on its SQLite connection
    /// </summary>
    internal sealed class Session : IDisposable
    {
        private readonly SqliteConnection db;

        private SqliteTransaction transaction;

        private long transactionCount;

        public Session(SqliteConnection pDb)
        {
            this.db = pDb;
        }

        public void Dispose()
        {
            this.db.Dispose();
        }

        /// <summary>
        /// A pooled connection taken again: a transaction left open is rolled back, as SQL Server does
        /// </summary>
        public void Reset()
        {
            if (this.transaction != null)
            {
                this.transaction.Dispose();
                this.transaction = null;
            }
        }

        /// <summary>
        /// SQL batch: ALL_HEADERS, then the text
        /// </summary>
        public void Batch(byte[] pMessage, TdsWriter pResponse)
        {
            int start = BitConverter.ToInt32(pMessage, 0);
            string sql = Encoding.Unicode.GetString(pMessage, start, pMessage.Length - start);
            if (this.Run(sql, new List<SqliteParameter>(), pResponse, TdsWriter.Done))
            {
                pResponse.DoneToken(TdsWriter.Done, 0, 0, 0);
            }
        }

        /// <summary>
        /// RPC: sp_executesql (procedure id 10) with @stmt and @params first, then the named parameters
        /// </summary>
        public void Rpc(byte[] pMessage, TdsWriter pResponse)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(pMessage));
            reader.BaseStream.Position = reader.ReadInt32();
            int nameLength = reader.ReadUInt16();
            string procedure = nameLength == 0xFFFF ? (reader.ReadUInt16() == 10 ? "sp_executesql" : "procedure id") : Encoding.Unicode.GetString(reader.ReadBytes(nameLength * 2));
            reader.ReadUInt16();
            if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                pResponse.Error("Could not find stored procedure '" + procedure + "'.");
                pResponse.DoneToken(TdsWriter.DoneProc, TdsWriter.DoneError, 0, 0);
                return;
            }
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            while (reader.BaseStream.Position < pMessage.Length)
            {
                string name = Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadByte() * 2));
                reader.ReadByte();
                parameters.Add(new SqliteParameter(name, ToSqlite(Parameters.ReadValue(reader)) ?? DBNull.Value));
            }
            string sql = (string)parameters[0].Value;
            if (this.Run(sql, parameters.GetRange(Math.Min(2, parameters.Count), Math.Max(0, parameters.Count - 2)), pResponse, TdsWriter.DoneInProc))
            {
                pResponse.Byte(0x79);
                pResponse.Int(0);
                pResponse.DoneToken(TdsWriter.DoneProc, 0, 0, 0);
            }
        }

        /// <summary>
        /// Transaction manager request: begin (5), commit (7), rollback (8); one transaction per connection
        /// </summary>
        public void Transaction(byte[] pMessage, TdsWriter pResponse)
        {
            int request = BitConverter.ToUInt16(pMessage, BitConverter.ToInt32(pMessage, 0));
            byte[] none = TdsWriter.BVarbyte(new byte[0]);
            if (request == 5)
            {
                this.transaction = this.db.BeginTransaction();
                pResponse.EnvChange(8, TdsWriter.BVarbyte(BitConverter.GetBytes(++this.transactionCount)), none);
            }
            else if (request == 7 || request == 8)
            {
                if (this.transaction != null)
                {
                    if (request == 7)
                    {
                        this.transaction.Commit();
                    }
                    else
                    {
                        this.transaction.Rollback();
                    }
                    this.transaction.Dispose();
                    this.transaction = null;
                }
                pResponse.EnvChange(request == 7 ? 9 : 10, none, TdsWriter.BVarbyte(BitConverter.GetBytes(this.transactionCount)));
            }
            else
            {
                throw new NotSupportedException("The stand-in does not serve transaction request " + request + ".");
            }
            pResponse.DoneToken(TdsWriter.Done, 0, 0, 0);
        }

        /// <summary>
        /// Runs the statements one by one, each answered by its result set and a DONE token of pDoneToken;
        /// false when one failed: then the ERROR token and a final DONE with the error flag are written
        /// </summary>
        private bool Run(string pSql, List<SqliteParameter> pParameters, TdsWriter pResponse, byte pDoneToken)
        {
            try
            {
                foreach (string statement in SqlText.Statements(pSql))
                {
                    using (SqliteCommand command = new SqliteCommand(statement, this.db, this.transaction))
                    {
                        foreach (SqliteParameter parameter in pParameters)
                        {
                            command.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.Value));
                        }
                        string[] declaredTypes = this.DeclaredTypes(statement);
                        using (SqliteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.FieldCount == 0)
                            {
                                int count = reader.RecordsAffected;
                                pResponse.DoneToken(pDoneToken, TdsWriter.DoneMore | (count >= 0 ? TdsWriter.DoneCount : 0), 0xC5, Math.Max(count, 0));
                                continue;
                            }
                            int rows = Results.Write(reader, declaredTypes, pResponse);
                            pResponse.DoneToken(pDoneToken, TdsWriter.DoneMore | TdsWriter.DoneCount, 0xC1, rows);
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                pResponse.Error(e.Message);
                pResponse.DoneToken(pDoneToken == TdsWriter.DoneInProc ? TdsWriter.DoneProc : TdsWriter.Done, TdsWriter.DoneError, 0, 0);
                return false;
            }
        }

        /// <summary>
        /// The declared type of each result column as the schema writes it, e.g. decimal(18,2); null for computed columns
        /// </summary>
        private string[] DeclaredTypes(string pStatement)
        {
            sqlite3_stmt statement;
            if (raw.sqlite3_prepare_v2(this.db.Handle, pStatement, out statement) != raw.SQLITE_OK)
            {
                return new string[0];
            }
            using (statement)
            {
                string[] types = new string[raw.sqlite3_column_count(statement)];
                for (int i = 0; i < types.Length; i++)
                {
                    types[i] = raw.sqlite3_column_decltype(statement, i).utf8_to_string();
                }
                return types;
            }
        }

        /// <summary>
        /// Values as the stand-in stores them: uniqueidentifier as lowercase text, datetime as text, decimal as a number
        /// </summary>
        private static object ToSqlite(object pValue)
        {
            if (pValue is Guid)
            {
                return pValue.ToString();
            }
            if (pValue is DateTime)
            {
                return ((DateTime)pValue).ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
            if (pValue is decimal)
            {
                return (double)(decimal)pValue;
            }
            if (pValue is bool)
            {
                return (bool)pValue ? 1 : 0;
            }
            return pValue;
        }
    }
}
