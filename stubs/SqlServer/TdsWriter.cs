// A stand-in for SQL Server, for running the DAL's tests and example on a machine without SQL Server; not part of
// the product.
using System;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// Collects the tokens of one response and sends them as TDS packets of type 4 (tabular result)
    /// </summary>
    internal sealed class TdsWriter
    {
        public const byte Done = 0xFD;
        public const byte DoneProc = 0xFE;
        public const byte DoneInProc = 0xFF;
        public const int DoneMore = 0x01;
        public const int DoneError = 0x02;
        public const int DoneCount = 0x10;

        /// <summary>
        /// LCID 0x0409 with the UTF-8 flag: VARCHAR parameters arrive as UTF-8
        /// </summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x24, 0x00 };

        private readonly MemoryStream buffer = new MemoryStream();

        private readonly BinaryWriter writer;

        public TdsWriter()
        {
            this.writer = new BinaryWriter(this.buffer);
        }

        public static byte[] BVarchar(string pText)
        {
            byte[] text = Encoding.Unicode.GetBytes(pText);
            byte[] result = new byte[text.Length + 1];
            result[0] = (byte)pText.Length;
            text.CopyTo(result, 1);
            return result;
        }

        public static byte[] BVarbyte(byte[] pBytes)
        {
            byte[] result = new byte[pBytes.Length + 1];
            result[0] = (byte)pBytes.Length;
            pBytes.CopyTo(result, 1);
            return result;
        }

        public void Byte(int pValue) => this.writer.Write((byte)pValue);
        public void UShort(int pValue) => this.writer.Write((ushort)pValue);
        public void Int(int pValue) => this.writer.Write(pValue);
        public void Long(long pValue) => this.writer.Write(pValue);
        public void Double(double pValue) => this.writer.Write(pValue);
        public void Bytes(byte[] pBytes) => this.writer.Write(pBytes);

        public void DoneToken(byte pToken, int pStatus, int pCurCmd, long pRowCount)
        {
            this.Byte(pToken);
            this.UShort(pStatus);
            this.UShort(pCurCmd);
            this.Long(pRowCount);
        }

        /// <summary>
        /// ERROR token: number 50000, state 1, class 16
        /// </summary>
        public void Error(string pMessage)
        {
            this.Byte(0xAA);
            this.UShort(4 + 1 + 1 + 2 + pMessage.Length * 2 + 1 + 1 + 4);
            this.Int(50000);
            this.Byte(1);
            this.Byte(16);
            this.UShort(pMessage.Length);
            this.Bytes(Encoding.Unicode.GetBytes(pMessage));
            this.Byte(0);
            this.Byte(0);
            this.Int(1);
        }

        /// <summary>
        /// ENVCHANGE; the values come with their length prefix
        /// </summary>
        public void EnvChange(int pType, byte[] pNewValue, byte[] pOldValue)
        {
            this.Byte(0xE3);
            this.UShort(1 + pNewValue.Length + pOldValue.Length);
            this.Byte(pType);
            this.Bytes(pNewValue);
            this.Bytes(pOldValue);
        }

        public byte[] ToArray()
        {
            this.writer.Flush();
            return this.buffer.ToArray();
        }

        public void Send(Stream pStream, int pPacketSize)
        {
            byte[] data = this.ToArray();
            int chunk = pPacketSize - 8;
            byte packetId = 1;
            int offset = 0;
            do
            {
                int length = Math.Min(chunk, data.Length - offset);
                bool last = offset + length == data.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                // Bytes 4 and 5 of each header stay zero, whereas SQL Server puts the id of the
                // session there.
                packet[6] = packetId++;
                Array.Copy(data, offset, packet, 8, length);
                pStream.Write(packet, 0, packet.Length);
                offset += length;
            }
            while (offset < data.Length);
        }
    }
}
