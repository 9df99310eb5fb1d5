// A stand-in for SQL Server, for running the DAL's tests and example on a machine without SQL Server; not part of
// the product.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Writes a result set as COLMETADATA and ROW tokens, each column typed from its declared type in the schema or,
    /// for computed columns, from its values
    /// </summary>
    internal static class Results
    {
        /// <summary>
        /// The TDS types of the results, in the order of WriteTypeInfo's table
        /// </summary>
        private enum Kind { Int, BigInt, Float, Decimal, Guid, DateTime, Text }

        private static readonly Dictionary<string, Kind> DeclaredKinds = new Dictionary<string, Kind>
        {
            { "uniqueidentifier", Kind.Guid }, { "datetime", Kind.DateTime }, { "int", Kind.Int }, { "bigint", Kind.BigInt }
        };

        /// <summary>
        /// Reads all rows first (computed columns are typed by their values); returns the row count
        /// </summary>
        public static int Write(SqliteDataReader pReader, string[] pDeclaredTypes, TdsWriter pResponse)
        {
            List<object[]> rows = new List<object[]>();
            while (pReader.Read())
            {
                object[] row = new object[pReader.FieldCount];
                pReader.GetValues(row);
                rows.Add(row);
            }
            Kind[] kinds = new Kind[pReader.FieldCount];
            int[] scales = new int[kinds.Length];
            TdsWriter tokens = new TdsWriter();
            tokens.Byte(0x81);
            tokens.UShort(kinds.Length);
            for (int i = 0; i < kinds.Length; i++)
            {
                // A column with no declared type, such as a computed one, is typed here from the
                // values it holds. SQL Server types such a column from its expression instead.
                kinds[i] = FromDeclaredType(i < pDeclaredTypes.Length ? pDeclaredTypes[i] : null, out scales[i]) ?? FromValues(rows, i);
                tokens.Int(0);
                tokens.UShort(0x0001);
                WriteTypeInfo(tokens, kinds[i], scales[i]);
                tokens.Bytes(TdsWriter.BVarchar(pReader.GetName(i)));
            }
            foreach (object[] row in rows)
            {
                tokens.Byte(0xD1);
                for (int i = 0; i < kinds.Length; i++)
                {
                    WriteValue(tokens, kinds[i], scales[i], row[i]);
                }
            }
            pResponse.Bytes(tokens.ToArray());
            return rows.Count;
        }

        private static Kind? FromDeclaredType(string pType, out int pScale)
        {
            pScale = 0;
            if (pType == null)
            {
                return null;
            }
            string[] parts = pType.ToLowerInvariant().Split('(', ',', ')');
            string name = parts[0].Trim();
            if (name == "decimal" || name == "numeric" || name.EndsWith("money"))
            {
                // The declared precision is dropped, and every decimal is sent with precision 38
                // (see ConvertToPrecScale in WriteValue). SQL Server keeps the column's declared
                // precision.
                pScale = name.EndsWith("money") ? 4 : parts.Length > 2 ? int.Parse(parts[2]) : 0;
                return Kind.Decimal;
            }
            Kind kind;
            // Char and varchar columns fall to Kind.Text and are sent as UTF-16 NVARCHAR. SQL
            // Server sends a varchar column as VARCHAR in the column's collation.
            return DeclaredKinds.TryGetValue(name, out kind) ? kind : name.Contains("char") || name.Contains("text") ? Kind.Text : (Kind?)null;
        }

        /// <summary>
        /// Integers that fit int: INT, else BIGINT; reals: FLOAT; text, blobs and all-null: NVARCHAR
        /// </summary>
        private static Kind FromValues(List<object[]> pRows, int pColumn)
        {
            bool any = false, real = false, big = false;
            foreach (object[] row in pRows)
            {
                object value = row[pColumn];
                if (value is string || value is byte[])
                {
                    return Kind.Text;
                }
                real |= value is double;
                big |= value is long && ((long)value < int.MinValue || (long)value > int.MaxValue);
                any |= !(value is DBNull);
            }
            return !any ? Kind.Text : real ? Kind.Float : big ? Kind.BigInt : Kind.Int;
        }

        private static void WriteTypeInfo(TdsWriter pTokens, Kind pKind, int pScale)
        {
            byte[][] typeInfos = { new byte[] { 0x26, 4 }, new byte[] { 0x26, 8 }, new byte[] { 0x6D, 8 },
                new byte[] { 0x6A, 17, 38, (byte)pScale }, new byte[] { 0x24, 16 }, new byte[] { 0x2A, 7 }, new byte[] { 0xE7, 0xFF, 0xFF } };
            pTokens.Bytes(typeInfos[(int)pKind]);
            if (pKind == Kind.Text)
            {
                pTokens.Bytes(TdsWriter.Collation);
            }
        }

        private static void WriteValue(TdsWriter pTokens, Kind pKind, int pScale, object pValue)
        {
            if (pValue is DBNull)
            {
                if (pKind == Kind.Text)
                {
                    pTokens.Long(-1);
                }
                else
                {
                    pTokens.Byte(0);
                }
                return;
            }
            CultureInfo invariant = CultureInfo.InvariantCulture;
            switch (pKind)
            {
                case Kind.Int:
                    pTokens.Byte(4);
                    pTokens.Int(Convert.ToInt32(pValue, invariant));
                    break;
                case Kind.BigInt:
                    pTokens.Byte(8);
                    pTokens.Long(Convert.ToInt64(pValue, invariant));
                    break;
                case Kind.Float:
                    pTokens.Byte(8);
                    pTokens.Double(Convert.ToDouble(pValue, invariant));
                    break;
                case Kind.Decimal:
                    SqlDecimal number = SqlDecimal.ConvertToPrecScale(new SqlDecimal(Convert.ToDecimal(pValue, invariant)), 38, pScale);
                    pTokens.Byte(17);
                    pTokens.Byte(number.IsPositive ? 1 : 0);
                    foreach (int part in number.Data)
                    {
                        pTokens.Int(part);
                    }
                    break;
                case Kind.Guid:
                    pTokens.Byte(16);
                    pTokens.Bytes((pValue is byte[] ? new Guid((byte[])pValue) : Guid.Parse(Convert.ToString(pValue, invariant))).ToByteArray());
                    break;
                case Kind.DateTime:
                    // DATETIME2(7): 5 bytes of 100 ns since midnight, 3 bytes of days since 0001-01-01
                    DateTime time = DateTime.Parse(Convert.ToString(pValue, invariant), invariant);
                    // A datetime column reaches the client as DATETIME2(7). SQL Server sends a
                    // datetime column as DATETIME.
                    pTokens.Byte(8);
                    pTokens.Bytes(BitConverter.GetBytes(time.TimeOfDay.Ticks)[..5]);
                    pTokens.Bytes(BitConverter.GetBytes((int)(time.Date - DateTime.MinValue).TotalDays)[..3]);
                    break;
                default:
                    byte[] text = Encoding.Unicode.GetBytes(pValue is byte[] ? Encoding.UTF8.GetString((byte[])pValue) : Convert.ToString(pValue, invariant));
                    pTokens.Long(text.Length);
                    if (text.Length > 0)
                    {
                        pTokens.Int(text.Length);
                        pTokens.Bytes(text);
                    }
                    pTokens.Int(0);
                    break;
            }
        }
    }
}
