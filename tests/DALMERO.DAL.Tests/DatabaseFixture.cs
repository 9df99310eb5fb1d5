using System;
using System.IO;
using SqlServerStandIn;
using Xunit;

namespace DALMERO.DAL.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on 127.0.0.1,14330 (the port of App.config) on a fresh SQLite file built from schema.sql
    /// </summary>
    public sealed class DatabaseFixture : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dalmero-" + Guid.NewGuid().ToString("N"));

        private readonly StandInServer server;

        public DatabaseFixture()
        {
            Directory.CreateDirectory(this.folder);
            this.server = StandInServer.Start(14330, Path.Combine(this.folder, "test.db"), Path.Combine(AppContext.BaseDirectory, "schema.sql"));
        }

        public void Dispose()
        {
            this.server.Dispose();
            Directory.Delete(this.folder, true);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
