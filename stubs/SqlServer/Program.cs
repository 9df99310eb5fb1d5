// A stand-in for SQL Server, for running the DAL's tests and example on a machine without SQL Server; not part of
// the product.
using System;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// dotnet run --project stubs/SqlServer -- &lt;port&gt; &lt;sqlite-file&gt; &lt;schema.sql&gt;
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: SqlServerStandIn <port> <sqlite-file> <schema.sql>");
                return 2;
            }
            using (StandInServer.Start(int.Parse(args[0]), args[1], args[2]))
            {
                Console.WriteLine("listening on 127.0.0.1," + args[0]);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
