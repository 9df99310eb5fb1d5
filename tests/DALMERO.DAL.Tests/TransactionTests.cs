/*
 * Checks that persons created through one transaction persist after Commit and are gone after
 * Rollback. The test runs once for each case, with the count GetAll must then report.
 */
using System;
using System.Data;
using DALMERO.DAL.Base;
using DALMERO.Entity;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    [Collection("Database")]
    public class TransactionTests
    {
        [Theory]
        [InlineData(true, 2)]
        [InlineData(false, 0)]
        public void CreatesInATransactionStayOnlyWhenCommitted(bool commit, int kept)
        {
            // The "tran-" prefix plus a 32-digit GUID without hyphens gives each run its own
            // SchoolID, so the final count expects no rows left over from earlier runs.
            WSUserInfo user = new WSUserInfo { SchoolID = "tran-" + Guid.NewGuid().ToString("N"), PersonID = "p1" };
            MS01_PersonDAO persons = new MS01_PersonDAO(user);
            IDbTransaction tran = new TransactionHelper(user).CreateTransaction();
            // The connection is disposed only after Commit or Rollback has run. GetAll then reads
            // the count without the transaction.
            using (IDbConnection connection = tran.Connection)
            {
                persons.Create(new MS01_PersonInfo { TID = Guid.NewGuid(), PersonName = "a" }, tran);
                persons.Create(new MS01_PersonInfo { TID = Guid.NewGuid(), PersonName = "b" }, tran);
                if (commit)
                {
                    tran.Commit();
                }
                else
                {
                    tran.Rollback();
                }
            }

            Assert.Equal(kept, persons.GetAll().Length);
        }
    }
}
