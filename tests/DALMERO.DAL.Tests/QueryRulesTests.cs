/*
 * Checks that SQLUtil.GenerateWhereSentence writes each equality condition as " and [Field]=value"
 * in text that does not depend on the current culture. Strings, Guids and DateTimes are quoted,
 * and numbers are written bare.
 */
using System;
using System.Globalization;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using Xunit;

namespace DALMERO.DAL.Tests
{
    public class QueryRulesTests
    {
        [Fact]
        public void ConditionsQuoteTextGuidsAndDatesAndWriteNumbersInvariant()
        {
            Guid id = Guid.NewGuid();
            IWhereCondition[] conditions =
            {
                new EqualsCondition { FieldName = "PersonName", Value = "O'Brien" },
                new EqualsCondition { FieldName = "TID", Value = (Guid?)id },
                new EqualsCondition { FieldName = "CreateDateTime", Value = (DateTime?)new DateTime(2024, 3, 5, 14, 7, 9, 120) },
                new EqualsCondition { FieldName = "Price", Value = (decimal?)12.5m },
                new EqualsCondition { FieldName = "IsDelete", Value = (int?)0 }
            };
            // The caller's culture is saved so the finally block can restore it, so later tests on
            // this thread do not run under the changed culture.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // a culture whose time separator is '.' and decimal separator ','
            CultureInfo.CurrentCulture = new CultureInfo("fi-FI");
            try
            {
                // Under this culture 12.5m would format as "12,5". The expected text requires a
                // point, colon time separators, three-digit milliseconds, and the apostrophe in
                // O'Brien doubled inside the quotes.
                Assert.Equal(" and [PersonName]='O''Brien' and [TID]='" + id + "' and [CreateDateTime]='2024-03-05 14:07:09.120' and [Price]=12.5 and [IsDelete]=0",
                    SQLUtil.GenerateWhereSentence(conditions));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
