// A stand-in for SQL Server, for running the DAL's tests and example on a machine without SQL Server; not part of
// the product.
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Listens on 127.0.0.1 and serves each TDS connection on its own thread with its own SQLite connection
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        private readonly TcpListener listener;

        private readonly string connectionString;

        private readonly ConcurrentDictionary<TcpClient, Thread> clients = new ConcurrentDictionary<TcpClient, Thread>();

        private StandInServer(int pPort, string pSqliteFile)
        {
            this.connectionString = new SqliteConnectionStringBuilder { DataSource = pSqliteFile, Pooling = false }.ToString();
            this.listener = new TcpListener(IPAddress.Loopback, pPort);
        }

        /// <summary>
        /// Creates the SQLite file from the schema when it is missing, then listens on 127.0.0.1:pPort
        /// </summary>
        public static StandInServer Start(int pPort, string pSqliteFile, string pSchemaFile)
        {
            StandInServer server = new StandInServer(pPort, pSqliteFile);
            if (!File.Exists(pSqliteFile))
            {
                using (SqliteConnection db = server.OpenDatabase())
                {
                    new SqliteCommand("PRAGMA journal_mode=WAL", db).ExecuteNonQuery();
                    foreach (string statement in SqlText.Statements(File.ReadAllText(pSchemaFile)))
                    {
                        new SqliteCommand(statement, db).ExecuteNonQuery();
                    }
                    InsertThroughViews(db);
                }
            }
            server.listener.Start();
            new Thread(server.Accept) { IsBackground = true, Name = "stand-in listener" }.Start();
            return server;
        }

        /// <summary>
        /// SQL Server inserts through a view of one table into that table; SQLite needs an INSTEAD OF trigger for it
        /// </summary>
        private static void InsertThroughViews(SqliteConnection pDb)
        {
            List<string[]> views = new List<string[]>();
            using (SqliteDataReader reader = new SqliteCommand("select name, sql from sqlite_master where type='view'", pDb).ExecuteReader())
            {
                while (reader.Read())
                {
                    // Only a view whose definition ends in a select of all columns from one table
                    // gets a trigger. A view that lists its columns from one table stays closed to
                    // inserts here, though SQL Server would insert through it too.
                    Match table = Regex.Match(reader.GetString(1), @"^.*\bas\s+select\s+\*\s+from\s+\[?(\w+)\]?\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    if (table.Success)
                    {
                        views.Add(new[] { reader.GetString(0), table.Groups[1].Value });
                    }
                }
            }
            foreach (string[] view in views)
            {
                List<string> columns = new List<string>();
                using (SqliteDataReader reader = new SqliteCommand("select name from pragma_table_info('" + view[1] + "')", pDb).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columns.Add("[" + reader.GetString(0) + "]");
                    }
                }
                new SqliteCommand(string.Format("create trigger [{0}_insert] instead of insert on [{0}] begin insert into [{1}] ({2}) values (new.{3}); end",
                    view[0], view[1], string.Join(",", columns), string.Join(",new.", columns)), pDb).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Stops listening and closes every connection
        /// </summary>
        public void Dispose()
        {
            this.listener.Stop();
            foreach (TcpClient client in this.clients.Keys)
            {
                client.Close();
            }
            foreach (Thread thread in this.clients.Values)
            {
                thread.Join(5000);
            }
        }

        private SqliteConnection OpenDatabase()
        {
            SqliteConnection db = new SqliteConnection(this.connectionString);
            db.Open();
            new SqliteCommand("PRAGMA busy_timeout=5000", db).ExecuteNonQuery();
            Functions.Register(db);
            return db;
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = this.listener.AcceptTcpClient();
                    Thread thread = new Thread(() => this.Serve(client)) { IsBackground = true, Name = "stand-in connection" };
                    this.clients[client] = thread;
                    thread.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient pClient)
        {
            int packetSize = 4096;
            try
            {
                using (pClient)
                using (NetworkStream stream = pClient.GetStream())
                using (Session session = new Session(this.OpenDatabase()))
                {
                    while (true)
                    {
                        byte type;
                        byte status;
                        byte[] message = ReadMessage(stream, out type, out status);
                        if ((status & 0x08) != 0)
                        {
                            session.Reset();
                        }
                        TdsWriter response = new TdsWriter();
                        try
                        {
                            switch (type)
                            {
                                case 0x12:
                                    PreLogin(response);
                                    break;
                                case 0x10:
                                    packetSize = Login(message, response);
                                    break;
                                case 0x01:
                                    session.Batch(message, response);
                                    break;
                                case 0x03:
                                    session.Rpc(message, response);
                                    break;
                                case 0x0E:
                                    session.Transaction(message, response);
                                    break;
                                default:
                                    // Any other packet type, including an attention (cancel)
                                    // packet, is answered with an error. SQL Server instead
                                    // answers an attention by cancelling the running request and
                                    // acknowledging it.
                                    throw new NotSupportedException("The stand-in does not serve TDS packet type " + type + ".");
                            }
                        }
                        catch (Exception e) when (!(e is IOException || e is SocketException || e is ObjectDisposedException))
                        {
                            response = new TdsWriter();
                            response.Error(e.Message);
                            response.DoneToken(TdsWriter.Done, TdsWriter.DoneError, 0, 0);
                        }
                        response.Send(stream, packetSize);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
            }
            finally
            {
                Thread ignored;
                this.clients.TryRemove(pClient, out ignored);
            }
        }

        /// <summary>
        /// Reads packets up to the one with the end-of-message status bit; returns their payloads joined
        /// </summary>
        private static byte[] ReadMessage(Stream pStream, out byte pType, out byte pStatus)
        {
            pStatus = 0;
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            do
            {
                pStream.ReadExactly(header, 0, 8);
                byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
                pStream.ReadExactly(body, 0, body.Length);
                message.Write(body, 0, body.Length);
                pType = header[0];
                pStatus |= header[1];
            }
            while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        /// <summary>
        /// Options VERSION, ENCRYPTION (not supported: the login comes in clear), INSTOPT, MARS
        /// </summary>
        private static void PreLogin(TdsWriter pResponse)
        {
            byte[][] options = { new byte[] { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[] { 0x00 } };
            byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                pResponse.Bytes(new byte[] { tokens[i], (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length });
                offset += options[i].Length;
            }
            pResponse.Byte(0xFF);
            foreach (byte[] option in options)
            {
                pResponse.Bytes(option);
            }
        }

        /// <summary>
        /// Accepts any login: database, collation and packet size changes, LOGINACK, DONE; returns the packet size
        /// </summary>
        private static int Login(byte[] pLogin, TdsWriter pResponse)
        {
            int packetSize = BitConverter.ToInt32(pLogin, 8);
            string database = Encoding.Unicode.GetString(pLogin, BitConverter.ToUInt16(pLogin, 68), BitConverter.ToUInt16(pLogin, 70) * 2);
            // The database named in the login is reported as current with no check that it exists,
            // and every name leads to the same SQLite file. SQL Server refuses a login to a
            // database it does not have.
            pResponse.EnvChange(1, TdsWriter.BVarchar(database.Length == 0 ? "master" : database), TdsWriter.BVarchar("master"));
            pResponse.EnvChange(7, TdsWriter.BVarbyte(TdsWriter.Collation), TdsWriter.BVarbyte(new byte[0]));
            pResponse.EnvChange(4, TdsWriter.BVarchar(packetSize.ToString()), TdsWriter.BVarchar("4096"));
            byte[] program = TdsWriter.BVarchar("Microsoft SQL Server");
            pResponse.Byte(0xAD);
            pResponse.UShort(1 + 4 + program.Length + 4);
            pResponse.Byte(1);
            pResponse.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            pResponse.Bytes(program);
            pResponse.Bytes(new byte[] { 0x0F, 0x00, 0x07, 0xD0 });
            pResponse.DoneToken(TdsWriter.Done, 0, 0, 0);
            return packetSize;
        }
    }
}
