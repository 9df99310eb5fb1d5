// A stand-in for SQL Server, for running the DAL's tests and example on a machine without SQL Server; not part of
// the product.
using System;
using System.Data.SqlTypes;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Reads the TYPE_INFO and value of one RPC parameter, as System.Data.SqlClient sends them
    /// </summary>
    internal static class Parameters
    {
        /// <summary>
        /// The value as a .NET value (Guid, DateTime, decimal, ...), null for NULL
        /// </summary>
        public static object ReadValue(BinaryReader pReader)
        {
            byte type = pReader.ReadByte();
            switch (type)
            {
                case 0x24: // GUID
                case 0x26: // INTN
                case 0x6E: // MONEYN
                case 0x6F: // DATETIMN
                    pReader.ReadByte();
                    return ReadFixed(pReader, type, pReader.ReadByte());
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    pReader.ReadByte();
                    byte precision = pReader.ReadByte();
                    byte scale = pReader.ReadByte();
                    int length = pReader.ReadByte();
                    if (length == 0)
                    {
                        return null;
                    }
                    bool positive = pReader.ReadByte() == 1;
                    int[] data = new int[4];
                    byte[] magnitude = pReader.ReadBytes(length - 1);
                    Buffer.BlockCopy(magnitude, 0, data, 0, magnitude.Length);
                    return new SqlDecimal(precision, scale, positive, data).Value;
                case 0xA7: // BIGVARCHAR
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                    int maxLength = pReader.ReadUInt16();
                    pReader.ReadBytes(5);
                    byte[] text = maxLength == 0xFFFF ? ReadPlp(pReader) : ReadShortLength(pReader);
                    return Decode(text, type);
                case 0x23: // TEXT
                case 0x63: // NTEXT
                    pReader.ReadInt32();
                    pReader.ReadBytes(5);
                    int textLength = pReader.ReadInt32();
                    return textLength == -1 ? null : Decode(pReader.ReadBytes(textLength), type);
                default:
                    throw new InvalidOperationException("The stand-in does not read parameters of TDS type 0x" + type.ToString("X2") + ".");
            }
        }

        private static object ReadFixed(BinaryReader pReader, byte pType, int pLength)
        {
            if (pLength == 0)
            {
                return null;
            }
            switch (pType)
            {
                case 0x24:
                    return new Guid(pReader.ReadBytes(16));
                case 0x6E:
                    return (((long)pReader.ReadInt32() << 32) | pReader.ReadUInt32()) / 10000m;
                case 0x6F:
                    return new SqlDateTime(pReader.ReadInt32(), pReader.ReadInt32()).Value;
                default:
                    return pLength == 4 ? pReader.ReadInt32() : (object)pReader.ReadInt64();
            }
        }

        private static byte[] ReadShortLength(BinaryReader pReader)
        {
            int length = pReader.ReadUInt16();
            return length == 0xFFFF ? null : pReader.ReadBytes(length);
        }

        /// <summary>
        /// Partially length-prefixed value: total length (all ones for NULL), then chunks up to a zero-length one
        /// </summary>
        private static byte[] ReadPlp(BinaryReader pReader)
        {
            if (pReader.ReadUInt64() == ulong.MaxValue)
            {
                return null;
            }
            MemoryStream value = new MemoryStream();
            for (int chunk = pReader.ReadInt32(); chunk != 0; chunk = pReader.ReadInt32())
            {
                value.Write(pReader.ReadBytes(chunk), 0, chunk);
            }
            return value.ToArray();
        }

        /// <summary>
        /// N types come as UTF-16; the others in the login's UTF-8 collation
        /// </summary>
        private static string Decode(byte[] pText, byte pType)
        {
            if (pText == null)
            {
                return null;
            }
            return (pType == 0xE7 || pType == 0xEF || pType == 0x63 ? Encoding.Unicode : Encoding.UTF8).GetString(pText);
        }
    }
}
