// Part of the SQL Server stand-in: TDS packets, tokens and data types as Mono's System.Data.SqlClient uses them.
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Text;

namespace Lanvoza.Stubs.SqlServerStandIn
{
    /// <summary>One client message (one or more packets up to the end-of-message bit).</summary>
    internal sealed class TdsMessage
    {
        public byte Type;
        public byte Status;
        public byte[] Data;
        public bool ResetConnection => (this.Status & 0x08) != 0;
    }

    internal static class TdsReader
    {
        public static async Task<TdsMessage> ReadMessageAsync(Stream stream, CancellationToken ct)
        {
            var header = new byte[8];
            var data = new MemoryStream();
            TdsMessage message = null;
            while (true)
            {
                if (!await ReadExactAsync(stream, header, 8, ct)) return null;
                int length = (header[2] << 8) | header[3];
                if (length < 8) return null;
                var body = new byte[length - 8];
                if (!await ReadExactAsync(stream, body, body.Length, ct)) return null;
                if (message == null) message = new TdsMessage { Type = header[0], Status = header[1] };
                data.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            message.Data = data.ToArray();
            return message;
        }

        private static async Task<bool> ReadExactAsync(Stream stream, byte[] buffer, int count, CancellationToken ct)
        {
            int read = 0;
            while (read < count)
            {
                int n = await stream.ReadAsync(buffer.AsMemory(read, count - read), ct);
                if (n == 0) return false;
                read += n;
            }
            return true;
        }
    }

    /// <summary>Writes reply tokens and cuts them into packets of the negotiated size.</summary>
    internal sealed class TdsWriter
    {
        private readonly Stream stream;
        private readonly MemoryStream buffer = new MemoryStream();
        private byte packetId = 1;
        public int PacketSize = 4096;
        public byte PacketType = 0x04;

        public TdsWriter(Stream stream) { this.stream = stream; }

        public void Byte(byte b) { this.buffer.WriteByte(b); this.FlushFull(); }
        public void Bytes(ReadOnlySpan<byte> b) { this.buffer.Write(b); this.FlushFull(); }
        public void UShort(int v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, (ushort)v); this.Bytes(s); }
        public void Int(int v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(s, v); this.Bytes(s); }
        public void UInt(uint v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(s, v); this.Bytes(s); }
        public void Long(long v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(s, v); this.Bytes(s); }
        public void BVarChar(string s) { s ??= ""; if (s.Length > 255) s = s.Substring(0, 255); this.Byte((byte)s.Length); this.Bytes(Encoding.Unicode.GetBytes(s)); }
        public void USVarChar(string s) { s ??= ""; if (s.Length > 65535) s = s.Substring(0, 65535); this.UShort(s.Length); this.Bytes(Encoding.Unicode.GetBytes(s)); }

        private void FlushFull()
        {
            int max = this.PacketSize - 8;
            if (this.buffer.Length <= max) return;
            byte[] all = this.buffer.ToArray();
            int offset = 0;
            while (all.Length - offset > max)
            {
                this.WritePacket(all, offset, max, 0x00);
                offset += max;
            }
            this.buffer.SetLength(0);
            this.buffer.Write(all, offset, all.Length - offset);
        }

        private void WritePacket(byte[] data, int offset, int count, byte status)
        {
            var packet = new byte[count + 8];
            packet[0] = this.PacketType;
            packet[1] = status;
            packet[2] = (byte)((count + 8) >> 8);
            packet[3] = (byte)(count + 8);
            // The two SPID bytes of the header (4 and 5) are always left zero here, whereas SQL
            // Server fills them with the server process ID of the session; the window byte 7 is
            // zero in both.
            packet[6] = this.packetId++;
            Buffer.BlockCopy(data, offset, packet, 8, count);
            this.stream.Write(packet, 0, packet.Length);
        }

        /// <summary>Sends what is left with the end-of-message bit.</summary>
        public void EndMessage()
        {
            byte[] all = this.buffer.ToArray();
            this.buffer.SetLength(0);
            this.WritePacket(all, 0, all.Length, 0x01);
            this.stream.Flush();
            this.packetId = 1;
        }

        /// <summary>Drops tokens not sent yet (the reply to a cancelled request).</summary>
        public void Discard() { this.buffer.SetLength(0); }

        // ---- tokens ----
        public const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        public const byte TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF;

        public void Done(byte token, int status, int curCmd, long count)
        {
            this.Byte(token);
            this.UShort(status);
            this.UShort(curCmd);
            this.Long(count);
        }

        public void Message(bool error, int number, byte state, byte severity, string text, string procName = "", int line = 1)
        {
            var ms = new MemoryStream();
            void W(ReadOnlySpan<byte> b) => ms.Write(b);
            Span<byte> i4 = stackalloc byte[4];
            BinaryPrimitives.WriteInt32LittleEndian(i4, number); W(i4);
            ms.WriteByte(state); ms.WriteByte(severity);
            text ??= ""; if (text.Length > 4000) text = text.Substring(0, 4000);
            ms.WriteByte((byte)text.Length); ms.WriteByte((byte)(text.Length >> 8)); W(Encoding.Unicode.GetBytes(text));
            // Every info and error token names the same fixed server, where SQL Server reports its
            // own instance name.
            string server = "LANVOZA";
            ms.WriteByte((byte)server.Length); W(Encoding.Unicode.GetBytes(server));
            procName ??= ""; if (procName.Length > 128) procName = procName.Substring(0, 128);
            ms.WriteByte((byte)procName.Length); W(Encoding.Unicode.GetBytes(procName));
            BinaryPrimitives.WriteInt32LittleEndian(i4, line); W(i4);
            this.Byte(error ? (byte)0xAA : (byte)0xAB);
            this.UShort((int)ms.Length);
            this.Bytes(ms.ToArray());
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue, bool bytes)
        {
            // bytes: B_VARBYTE (length in bytes), else B_VARCHAR (length in characters)
            int newLen = bytes ? newValue.Length : newValue.Length / 2;
            int oldLen = bytes ? oldValue.Length : oldValue.Length / 2;
            this.Byte(0xE3);
            this.UShort(1 + 1 + newValue.Length + 1 + oldValue.Length);
            this.Byte(type);
            this.Byte((byte)newLen); this.Bytes(newValue);
            this.Byte((byte)oldLen); this.Bytes(oldValue);
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            this.EnvChange(type, Encoding.Unicode.GetBytes(newValue), Encoding.Unicode.GetBytes(oldValue), false);
        }
    }

    /// <summary>A TDS data type (TYPE_INFO) with the writer and reader of its values.</summary>
    internal sealed class TdsType
    {
        public byte Type;
        public int MaxLength;      // length byte or ushort max length; 0xFFFF = PLP (max)
        public byte Precision;
        public byte Scale;
        /// <summary>
        /// Character types default to this one fixed collation, where SQL Server sends the
        /// collation of the column or database in use.
        /// </summary>
        public byte[] Collation = Collations.Default;

        public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, DecimalN = 0x6A, NumericN = 0x6C, MoneyN = 0x6E, DateTimeN = 0x6F,
            Guid = 0x24, NVarChar = 0xE7, NChar = 0xEF, BigVarChar = 0xA7, BigChar = 0xAF, BigVarBinary = 0xA5, BigBinary = 0xAD,
            Date = 0x28, Time = 0x29, DateTime2 = 0x2A, DateTimeOffset = 0x2B, Text = 0x23, NText = 0x63, Image = 0x22;

        public bool IsPlp => this.MaxLength == 0xFFFF && (this.Type == NVarChar || this.Type == BigVarChar || this.Type == BigVarBinary);

        public static TdsType ForInt(int size) => new TdsType { Type = IntN, MaxLength = size };
        public static TdsType ForNVarChar(int maxChars) => new TdsType { Type = NVarChar, MaxLength = maxChars <= 0 || maxChars > 4000 ? 0xFFFF : maxChars * 2 };

        public void WriteTypeInfo(TdsWriter w)
        {
            w.Byte(this.Type);
            switch (this.Type)
            {
                case IntN: case BitN: case FltN: case MoneyN: case DateTimeN: case Guid:
                    w.Byte((byte)this.MaxLength); break;
                case DecimalN: case NumericN:
                    // The length byte is always 17, whatever the precision, whereas SQL Server
                    // sends 5, 9, 13 or 17 according to the precision (for example 9 for
                    // decimal(10,2)).
                    w.Byte(17); w.Byte(this.Precision); w.Byte(this.Scale); break;
                case NVarChar: case NChar: case BigVarChar: case BigChar:
                    w.UShort(this.MaxLength); w.Bytes(this.Collation); break;
                case BigVarBinary: case BigBinary:
                    w.UShort(this.MaxLength); break;
                case Date: break;
                case Time: case DateTime2: case DateTimeOffset:
                    w.Byte(this.Scale); break;
                default: throw new NotSupportedException("type 0x" + this.Type.ToString("X2"));
            }
        }

        /// <summary>The type a declared client type is answered with (output parameters).</summary>
        public TdsType ForReply()
        {
            switch (this.Type)
            {
                case Text: case NText: return ForNVarChar(0);
                case Image: return new TdsType { Type = BigVarBinary, MaxLength = 0xFFFF };
                case NumericN: case DecimalN: return new TdsType { Type = this.Type, Precision = this.Precision == 0 ? (byte)38 : this.Precision, Scale = this.Scale };
                default: return this;
            }
        }

        public void WriteValue(TdsWriter w, object value)
        {
            bool isNull = value == null || value is DBNull;
            switch (this.Type)
            {
                case IntN:
                    if (isNull) { w.Byte(0); return; }
                    w.Byte((byte)this.MaxLength);
                    long l = value is bool b0 ? (b0 ? 1 : 0) : value is decimal m ? (long)m : Convert.ToInt64(value is ulong u ? (long)u : value, System.Globalization.CultureInfo.InvariantCulture);
                    if (this.MaxLength == 1) w.Byte((byte)l);
                    else if (this.MaxLength == 2) w.UShort((ushort)(short)l);
                    else if (this.MaxLength == 4) w.Int(unchecked((int)l));
                    else w.Long(l);
                    return;
                case BitN:
                    if (isNull) { w.Byte(0); return; }
                    w.Byte(1); w.Byte(ToBool(value) ? (byte)1 : (byte)0); return;
                case FltN:
                    if (isNull) { w.Byte(0); return; }
                    w.Byte((byte)this.MaxLength);
                    double dv = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
                    if (this.MaxLength == 4) w.Int(BitConverter.SingleToInt32Bits((float)dv)); else w.Long(BitConverter.DoubleToInt64Bits(dv));
                    return;
                case MoneyN:
                    if (isNull) { w.Byte(0); return; }
                    long money = (long)decimal.Round(Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture) * 10000m);
                    w.Byte((byte)this.MaxLength);
                    if (this.MaxLength == 4) w.Int((int)money); else { w.Int((int)(money >> 32)); w.UInt((uint)money); }
                    return;
                case DecimalN: case NumericN:
                    if (isNull) { w.Byte(0); return; }
                    WriteDecimal(w, Convert.ToDecimal(value is bool bb ? (bb ? 1 : 0) : value, System.Globalization.CultureInfo.InvariantCulture), this.Scale);
                    return;
                case DateTimeN:
                    if (isNull) { w.Byte(0); return; }
                    {
                        DateTime dt = ToDateTime(value);
                        if (this.MaxLength == 4)
                        {
                            w.Byte(4); w.UShort((int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays); w.UShort((int)dt.TimeOfDay.TotalMinutes);
                            return;
                        }
                        int days = (int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays;
                        long ticks = (long)Math.Round(dt.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0));
                        if (ticks >= 300L * 86400) { ticks = 0; days++; }
                        w.Byte(8); w.Int(days); w.UInt((uint)ticks);
                    }
                    return;
                case Date:
                    if (isNull) { w.Byte(0); return; }
                    {
                        int days = (int)(ToDateTime(value).Date - DateTime.MinValue).TotalDays;
                        w.Byte(3); w.Byte((byte)days); w.Byte((byte)(days >> 8)); w.Byte((byte)(days >> 16));
                    }
                    return;
                case Time: case DateTime2: case DateTimeOffset:
                    if (isNull) { w.Byte(0); return; }
                    {
                        DateTime dt = value is TimeSpan ts0 ? DateTime.MinValue + ts0 : ToDateTime(value);
                        int timeLen = this.Scale <= 2 ? 3 : this.Scale <= 4 ? 4 : 5;
                        long units = dt.TimeOfDay.Ticks / (long)Math.Pow(10, 7 - this.Scale);
                        int total = timeLen + (this.Type == Time ? 0 : 3) + (this.Type == DateTimeOffset ? 2 : 0);
                        w.Byte((byte)total);
                        for (int i = 0; i < timeLen; i++) w.Byte((byte)(units >> (8 * i)));
                        if (this.Type != Time)
                        {
                            int days = (int)(dt.Date - DateTime.MinValue).TotalDays;
                            w.Byte((byte)days); w.Byte((byte)(days >> 8)); w.Byte((byte)(days >> 16));
                        }
                        // The offset is always written as zero, and the time part is the value's
                        // clock time, not converted to UTC; SQL Server sends the UTC date and time
                        // followed by the stored offset in minutes.
                        if (this.Type == DateTimeOffset) w.UShort(0);
                    }
                    return;
                case Guid:
                    if (isNull) { w.Byte(0); return; }
                    w.Byte(16); w.Bytes((value is System.Guid g ? g : System.Guid.Parse(value.ToString())).ToByteArray()); return;
                case NVarChar: case NChar: case BigVarChar: case BigChar: case BigVarBinary: case BigBinary:
                    {
                        byte[] data = null;
                        if (!isNull)
                        {
                            if (this.Type == BigVarBinary || this.Type == BigBinary)
                                data = value is byte[] bytes ? bytes : value is System.Guid gg ? gg.ToByteArray() : Encoding.UTF8.GetBytes(ToText(value));
                            else if (this.Type == NVarChar || this.Type == NChar)
                                data = Encoding.Unicode.GetBytes(ToText(value));
                            else
                                data = Collations.Encoding(this.Collation).GetBytes(ToText(value));
                        }
                        if (this.IsPlp)
                        {
                            if (data == null) { w.Long(-1); return; }
                            w.Long(data.Length);
                            if (data.Length > 0) { w.Int(data.Length); w.Bytes(data); }
                            w.Int(0);
                            return;
                        }
                        if (data == null) { w.UShort(0xFFFF); return; }
                        if (data.Length > this.MaxLength) Array.Resize(ref data, this.MaxLength);
                        w.UShort(data.Length); w.Bytes(data);
                        return;
                    }
            }
            throw new NotSupportedException("type 0x" + this.Type.ToString("X2"));
        }

        private static void WriteDecimal(TdsWriter w, decimal d, int scale)
        {
            decimal rounded = Math.Round(d, scale, MidpointRounding.AwayFromZero);
            decimal scaled = decimal.Truncate(Math.Abs(rounded) * Pow10(scale));
            int[] bits = decimal.GetBits(scaled);
            // The value is always sent as 17 bytes, a sign byte plus a 16-byte magnitude, even for
            // small precisions where SQL Server sends a shorter value matching the type's declared
            // length.
            w.Byte(17);
            w.Byte(d < 0 ? (byte)0 : (byte)1);
            w.Int(bits[0]); w.Int(bits[1]); w.Int(bits[2]); w.Int(0);
        }

        private static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }

        public static bool ToBool(object v) => v switch
        {
            bool b => b,
            string s => s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase),
            byte[] a => a.Length > 0 && a[a.Length - 1] != 0,
            _ => Convert.ToDecimal(v, System.Globalization.CultureInfo.InvariantCulture) != 0,
        };

        public static DateTime ToDateTime(object v) => v switch
        {
            DateTime d => d,
            DateTimeOffset o => o.DateTime,
            DateOnly d0 => d0.ToDateTime(TimeOnly.MinValue),
            TimeSpan t => new DateTime(1900, 1, 1) + t,
            _ => DateTime.Parse(v.ToString(), System.Globalization.CultureInfo.InvariantCulture),
        };

        public static string ToText(object v) => v switch
        {
            string s => s,
            DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture),
            bool b => b ? "1" : "0",
            byte[] a => Encoding.UTF8.GetString(a),
            IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
            _ => v.ToString(),
        };

        // ---- reading RPC parameters ----
        public static TdsType ReadTypeInfo(BinaryReader r)
        {
            var t = new TdsType { Type = r.ReadByte() };
            switch (t.Type)
            {
                case IntN: case BitN: case FltN: case MoneyN: case DateTimeN: case Guid:
                    t.MaxLength = r.ReadByte(); break;
                case DecimalN: case NumericN:
                    t.MaxLength = r.ReadByte(); t.Precision = r.ReadByte(); t.Scale = r.ReadByte(); break;
                case NVarChar: case NChar: case BigVarChar: case BigChar:
                    t.MaxLength = r.ReadUInt16(); t.Collation = r.ReadBytes(5); break;
                case BigVarBinary: case BigBinary:
                    t.MaxLength = r.ReadUInt16(); break;
                case Text: case NText:
                    t.MaxLength = r.ReadInt32(); t.Collation = r.ReadBytes(5); break;
                case Image:
                    t.MaxLength = r.ReadInt32(); break;
                case Date: break;
                case Time: case DateTime2: case DateTimeOffset:
                    t.Scale = r.ReadByte(); break;
                // Any type outside this list is rejected, while SQL Server also accepts other
                // parameter types such as xml, sql_variant and table-valued parameters.
                default: throw new NotSupportedException("参数类型 0x" + t.Type.ToString("X2") + " is not supported by the stand-in");
            }
            return t;
        }

        public object ReadValue(BinaryReader r)
        {
            switch (this.Type)
            {
                case IntN:
                    {
                        int len = r.ReadByte();
                        return len switch { 0 => null, 1 => (object)(int)r.ReadByte(), 2 => (int)r.ReadInt16(), 4 => r.ReadInt32(), _ => r.ReadInt64() };
                    }
                case BitN: { int len = r.ReadByte(); return len == 0 ? null : r.ReadByte() != 0; }
                case FltN: { int len = r.ReadByte(); return len == 0 ? null : len == 4 ? (object)(double)r.ReadSingle() : r.ReadDouble(); }
                case MoneyN:
                    {
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        if (len == 4) return r.ReadInt32() / 10000m;
                        long hi = r.ReadInt32(); uint lo = r.ReadUInt32();
                        return ((hi << 32) | lo) / 10000m;
                    }
                case DecimalN: case NumericN:
                    {
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        bool positive = r.ReadByte() == 1;
                        byte[] mag = r.ReadBytes(len - 1);
                        var big = new System.Numerics.BigInteger(mag, isUnsigned: true, isBigEndian: false);
                        decimal d = (decimal)big;
                        for (int i = 0; i < this.Scale; i++) d /= 10m;
                        return positive ? d : -d;
                    }
                case DateTimeN:
                    {
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        if (len == 4) { int days4 = r.ReadUInt16(); int mins = r.ReadUInt16(); return new DateTime(1900, 1, 1).AddDays(days4).AddMinutes(mins); }
                        int days = r.ReadInt32(); uint ticks = r.ReadUInt32();
                        return new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(ticks * (TimeSpan.TicksPerSecond / 300.0)));
                    }
                case Guid: { int len = r.ReadByte(); return len == 0 ? null : new System.Guid(r.ReadBytes(16)); }
                case Date:
                    {
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        byte[] b = r.ReadBytes(3);
                        return DateTime.MinValue.AddDays(b[0] | (b[1] << 8) | (b[2] << 16));
                    }
                case Time: case DateTime2: case DateTimeOffset:
                    {
                        int len = r.ReadByte();
                        if (len == 0) return null;
                        int timeLen = this.Scale <= 2 ? 3 : this.Scale <= 4 ? 4 : 5;
                        byte[] tb = r.ReadBytes(timeLen);
                        long units = 0;
                        for (int i = timeLen - 1; i >= 0; i--) units = (units << 8) | tb[i];
                        var time = new TimeSpan(units * (long)Math.Pow(10, 7 - this.Scale));
                        if (this.Type == Time) { return time; }
                        byte[] b = r.ReadBytes(3);
                        DateTime dt = DateTime.MinValue.AddDays(b[0] | (b[1] << 8) | (b[2] << 16)) + time;
                        if (this.Type == DateTimeOffset) { short offset = r.ReadInt16(); dt = dt.AddMinutes(offset); }
                        return dt;
                    }
                case NVarChar: case NChar: case BigVarChar: case BigChar: case BigVarBinary: case BigBinary:
                    {
                        byte[] data;
                        if (this.IsPlp)
                        {
                            ulong total = r.ReadUInt64();
                            if (total == ulong.MaxValue) return null;
                            var ms = new MemoryStream();
                            while (true) { int chunk = r.ReadInt32(); if (chunk == 0) break; ms.Write(r.ReadBytes(chunk)); }
                            data = ms.ToArray();
                        }
                        else
                        {
                            int len = r.ReadUInt16();
                            if (len == 0xFFFF) return null;
                            data = r.ReadBytes(len);
                        }
                        return this.Decode(data);
                    }
                case Text: case NText: case Image:
                    {
                        int len = r.ReadInt32();
                        if (len == -1) return null;
                        return this.Decode(r.ReadBytes(len));
                    }
            }
            throw new NotSupportedException("type 0x" + this.Type.ToString("X2"));
        }

        private object Decode(byte[] data)
        {
            switch (this.Type)
            {
                case NVarChar: case NChar: case NText: return Encoding.Unicode.GetString(data);
                case BigVarChar: case BigChar: case Text: return Collations.Encoding(this.Collation).GetString(data);
                default: return data;
            }
        }
    }

    internal static class Collations
    {
        /// <summary>Chinese_PRC_CI_AS: LCID 0x0804, case/kana/width insensitive, code page 936.</summary>
        public static readonly byte[] Default = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

        static Collations() { System.Text.Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); }

        public static Encoding Encoding(byte[] collation)
        {
            int lcid = collation[0] | (collation[1] << 8) | ((collation[2] & 0x0F) << 16);
            try
            {
                int codePage = lcid == 0x0804 ? 936 : new System.Globalization.CultureInfo(lcid).TextInfo.ANSICodePage;
                return System.Text.Encoding.GetEncoding(codePage);
            }
            catch (Exception)
            {
                return System.Text.Encoding.Latin1;
            }
        }
    }
}
