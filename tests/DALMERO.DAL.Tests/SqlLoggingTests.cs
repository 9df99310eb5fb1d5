/*
 * Checks that a DAO query writes a trace message through System.Diagnostics.Trace. The message is
 * prefixed "Database: ", names the user's school and person, and carries the generated SQL. A
 * private listener collects every Write and WriteLine call into a list, which the test searches
 * after the call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class SqlLoggingTests
    {
        [Fact]
        public void EveryCommandIsLoggedWithItsSqlUnderDatabase()
        {
            Listener listener = new Listener();
            Trace.Listeners.Add(listener);
            try
            {
                new MS01_PersonDAO(new WSUserInfo { SchoolID = "log-school", PersonID = "p1" }).GetAll();
            }
            finally
            {
                // Removed in finally so the listener stops collecting messages from later code
                // even when GetAll throws.
                Trace.Listeners.Remove(listener);
            }

            // The two spaces before "and" are part of the expected SQL text.
            Assert.Contains(listener.Lines, l => l.StartsWith("Database: ") && l.Contains("school=log-school person=p1") && l.Contains("select * from [MS01_Person] where IsDelete=0  and SchoolID='log-school'"));
        }

        private sealed class Listener : TraceListener
        {
            public readonly List<string> Lines = new List<string>();

            public override void Write(string message)
            {
                this.Lines.Add(message);
            }

            public override void WriteLine(string message)
            {
                this.Lines.Add(message);
            }
        }
    }
}
