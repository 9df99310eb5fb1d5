using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using DALMERO.Infrastructure.Utility.DataAccess;
using DALMERO.Infrastructure.Utility.DataAccess.Query;
using DALMERO.Utility;
using Xunit;

namespace DALMERO.DAL.Tests
{
    /// <summary>
    /// The record keeping of every table DAO in the build, one case per DAO
    /// </summary>
    [Collection("Database")]
    public class TableDaoRecordKeepingTests
    {
        private static readonly Assembly Dal = typeof(MS01_PersonDAO).Assembly;

        private static int caseCount;

        public static IEnumerable<object[]> TableDaos()
        {
            return Dal.GetTypes().Where(t => t.IsClass && !t.IsAbstract && EntityType(t) != null).OrderBy(t => t.Name).Select(t => new object[] { t.Name });
        }

        /// <summary>
        /// Three entities of a fresh school; each string column holds one value for all three, marked with a tag of
        /// this case (tables without a SchoolID column hold the rows of every case). The rows are selected by the
        /// first string column that Create keeps as given.
        /// </summary>
        [Theory]
        [MemberData(nameof(TableDaos))]
        public void CreatesReadsUpdatesQueriesAndDeletes(string dao)
        {
            Type daoType = Dal.GetTypes().Single(t => t.Name == dao);
            Type entityType = EntityType(daoType);
            PropertyInfo[] columns = entityType.GetProperties().Where(p => p.CanWrite && p.Name != "PersistenceHandle").ToArray();
            string tag = "r" + Interlocked.Increment(ref caseCount).ToString("x3");
            dynamic table = Activator.CreateInstance(daoType, new WSUserInfo { SchoolID = "school-" + tag, PersonID = "p1" });

            object[] rows = Enumerable.Range(0, 3).Select(k => Sample(entityType, columns, tag, k)).ToArray();
            foreach (object row in rows)
            {
                table.Create((dynamic)row);
            }
            AssertSame(rows[1], (object)table.GetByID(Id(rows[1])));
            PropertyInfo key = columns.First(p => p.PropertyType == typeof(string) && (string)p.GetValue(rows[0]) == Text(columns, p, tag));
            string shared = Text(columns, key, tag);

            // Another school's user, where the DAO keeps to a school, neither reads nor overwrites the row
            dynamic stranger = Activator.CreateInstance(daoType, new WSUserInfo { SchoolID = "other-" + tag, PersonID = "p2" });
            if ((object)stranger.GetByID(Id(rows[1])) == null)
            {
                object foreign = Sample(entityType, columns, tag, 1);
                entityType.GetProperty("TID").SetValue(foreign, Id(rows[1]));
                key.SetValue(foreign, tag + "x");
                stranger.Update((dynamic)foreign);
                AssertSame(rows[1], (object)table.GetByID(Id(rows[1])));
            }

            key.SetValue(rows[0], tag + "u");
            table.Update((dynamic)rows[0]);
            object updated = table.GetByID(Id(rows[0]));
            AssertSame(rows[0], updated);

            OrderBy[] orderBys = { new OrderBy { FieldName = key.Name, Direction = OrderByDirections.Asc }, new OrderBy { FieldName = "TID", Direction = OrderByDirections.Desc } };
            // TID in the order of the stand-in, which keeps uniqueidentifier as lowercase text
            Guid?[] ordered = rows.Select(Id).OrderByDescending(id => id.ToString(), StringComparer.Ordinal).ToArray();
            IWhereCondition[] conditions = { new EqualsCondition { FieldName = key.Name, Value = shared } };
            Assert.Equal(ordered.Where(id => id != Id(rows[0])), Ids((object)table.Query(conditions, orderBys)));

            object probe = Activator.CreateInstance(entityType);
            entityType.GetProperty("TID").SetValue(probe, Id(rows[0]));
            key.SetValue(probe, shared);
            table.UpdateNotNull((dynamic)probe);
            foreach (PropertyInfo column in columns)
            {
                column.SetValue(rows[0], column.GetValue(probe) ?? column.GetValue(updated));
            }
            AssertSame(rows[0], (object)table.GetByID(Id(rows[0])));

            AssertPages(ordered, table.PagedQuery(conditions, orderBys, 2, 0), table.PagedQuery(conditions, orderBys, 2, 1));
            object example = Activator.CreateInstance(entityType);
            key.SetValue(example, shared);
            Assert.Equal(ordered, Ids((object)table.QueryByEntity((dynamic)example, orderBys)));
            AssertPages(ordered, table.PagedQueryByEntity((dynamic)example, orderBys, 2, 0), table.PagedQueryByEntity((dynamic)example, orderBys, 2, 1));
            Assert.Equal(ordered.OrderBy(id => id), Ids((object)table.GetAll()).Where(ordered.Contains).OrderBy(id => id));

            table.Delete((dynamic)rows[2]);
            Assert.Null((object)table.GetByID(Id(rows[2])));
            Assert.Equal(ordered.Where(id => id != Id(rows[2])).OrderBy(id => id), Ids((object)table.GetAll()).Where(ordered.Contains).OrderBy(id => id));
        }

        private static Type EntityType(Type pDao)
        {
            return pDao.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICRUDable<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault();
        }

        /// <summary>
        /// Entity k: every column a short value of its type, distinct per entity but for strings; a live row (IsDelete 0)
        /// </summary>
        private static object Sample(Type pEntityType, PropertyInfo[] pColumns, string pTag, int k)
        {
            object entity = Activator.CreateInstance(pEntityType);
            foreach (PropertyInfo column in pColumns)
            {
                Type type = Nullable.GetUnderlyingType(column.PropertyType) ?? column.PropertyType;
                object value = type == typeof(string) ? Text(pColumns, column, pTag)
                    : type == typeof(Guid) ? Guid.NewGuid()
                    : type == typeof(DateTime) ? new DateTime(2024, 3, 5 + k, 14, 7, 9)
                    : type == typeof(int) ? (column.Name == "IsDelete" ? 0 : 7 + k)
                    : type == typeof(decimal) ? 12.5m + k
                    : (object)null;
                column.SetValue(entity, value);
            }
            return entity;
        }

        /// <summary>
        /// At most 10 characters (the narrowest text columns): the case's tag and the column's place
        /// </summary>
        private static string Text(PropertyInfo[] pColumns, PropertyInfo pColumn, string pTag)
        {
            return pTag + Array.IndexOf(pColumns, pColumn).ToString("x2");
        }

        private static Guid? Id(object pEntity)
        {
            return (Guid?)pEntity.GetType().GetProperty("TID").GetValue(pEntity);
        }

        private static Guid?[] Ids(object pEntities)
        {
            return ((Array)pEntities).Cast<object>().Select(Id).ToArray();
        }

        /// <summary>
        /// Pages of 2: the first two rows, then the last one
        /// </summary>
        private static void AssertPages(Guid?[] pOrdered, dynamic pFirst, dynamic pSecond)
        {
            Assert.Equal(pOrdered.Take(2), Ids(pFirst.Entities));
            Assert.Equal(pOrdered.Skip(2), Ids(pSecond.Entities));
            Assert.Equal(3, (int)pFirst.RowCount);
            Assert.Equal(2, (int)pFirst.PageCount);
        }

        /// <summary>
        /// Every column as expected; times to the second (the server keeps fractions of them)
        /// </summary>
        private static void AssertSame(object pExpected, object pActual)
        {
            Assert.NotNull(pActual);
            foreach (PropertyInfo column in pExpected.GetType().GetProperties().Where(p => p.CanWrite && p.Name != "PersistenceHandle"))
            {
                object expected = column.GetValue(pExpected);
                object actual = column.GetValue(pActual);
                if (expected is DateTime && actual is DateTime)
                {
                    Assert.True(Math.Abs(((DateTime)expected - (DateTime)actual).TotalSeconds) < 1, column.Name + ": " + expected + " / " + actual);
                }
                else
                {
                    Assert.True(Equals(expected, actual), column.Name + ": " + expected + " / " + actual);
                }
            }
        }
    }
}
