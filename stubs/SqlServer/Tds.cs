/*
 * Encodes and decodes the TDS type descriptions, values and reply tokens that the session
 * exchanges with SqlClient. TdsReader walks a request payload with a moving position, TdsWriter
 * appends tokens to a growing buffer, and TdsType maps MariaDB result columns onto a few TDS
 * types.
 */
using System.Buffers.Binary;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace SqlServerStub;

/// <summary>A TDS TYPE_INFO: the type byte, its maximum length and, for text, its collation.</summary>
sealed class TdsType
{
    public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    const byte IntN = 0x26, BitN = 0x68, FloatN = 0x6D, DateTimeN = 0x6F, NVarChar = 0xE7, VarBinary = 0xA5;

    public byte Type;
    public int MaxLength;
    public byte[] Collation;

    public bool Plp => MaxLength == 0xFFFF && HasUShortLength(Type);
    public bool IsUnicode => Type is 0xE7 or 0xEF;
    public bool IsText => Type is 0xA7 or 0xAF or 0xE7 or 0xEF;
    public static bool HasByteLength(byte t) => t is IntN or BitN or FloatN or 0x6E or DateTimeN or 0x24;
    public static bool HasUShortLength(byte t) => t is 0xA7 or 0xAF or 0xE7 or 0xEF or VarBinary or 0xAD;
    public static int FixedLength(byte t) => t switch
    {
        0x1F => 0,
        0x30 or 0x32 => 1,
        0x34 => 2,
        0x38 or 0x3B or 0x3A or 0x7A => 4,
        0x7F or 0x3E or 0x3D or 0x3C => 8,
        _ => -1
    };

    /// <summary>The TDS type that a MariaDB result column is sent as, by the CLR type it reads as.</summary>
    public static TdsType ForColumn(DbColumn column)
    {
        var t = column.DataType;
        if (t == typeof(int) || t == typeof(ushort)) return new TdsType { Type = IntN, MaxLength = 4 };
        if (t == typeof(long) || t == typeof(ulong) || t == typeof(uint)) return new TdsType { Type = IntN, MaxLength = 8 };
        if (t == typeof(short) || t == typeof(sbyte)) return new TdsType { Type = IntN, MaxLength = 2 };
        if (t == typeof(byte)) return new TdsType { Type = IntN, MaxLength = 1 };
        if (t == typeof(bool)) return new TdsType { Type = BitN, MaxLength = 1 };
        // Decimal columns go out as 8-byte floats, so clients read double and can lose digits,
        // where SQL Server sends them as DECIMALN with their precision and scale.
        if (t == typeof(double) || t == typeof(float) || t == typeof(decimal)) return new TdsType { Type = FloatN, MaxLength = 8 };
        if (t == typeof(DateTime)) return new TdsType { Type = DateTimeN, MaxLength = 8 };
        var large = (column.ColumnSize ?? int.MaxValue) > 4000;
        if (t == typeof(byte[])) return new TdsType { Type = VarBinary, MaxLength = large ? 0xFFFF : 8000 };
        return new TdsType { Type = NVarChar, MaxLength = large ? 0xFFFF : 8000, Collation = DefaultCollation };
    }
}

/// <summary>Reads a client message's payload.</summary>
sealed class TdsReader
{
    static readonly DateTime Epoch = new DateTime(1900, 1, 1);
    readonly byte[] _data;
    int _pos;

    public TdsReader(byte[] data) { _data = data; }

    public bool AtEnd => _pos >= _data.Length;
    public byte Byte() => _data[_pos++];
    public ushort UInt16() { var v = BinaryPrimitives.ReadUInt16LittleEndian(_data.AsSpan(_pos)); _pos += 2; return v; }
    public byte[] Bytes(int count) { var v = _data.AsSpan(_pos, count).ToArray(); _pos += count; return v; }
    public string Unicode(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    public string UnicodeRest() => Unicode((_data.Length - _pos) / 2);
    public int Int32At(int offset) => BinaryPrimitives.ReadInt32LittleEndian(_data.AsSpan(offset));
    public int UInt16At(int offset) => BinaryPrimitives.ReadUInt16LittleEndian(_data.AsSpan(offset));
    public byte[] BytesAt(int offset, int count) => _data.AsSpan(offset, count).ToArray();
    public string UnicodeAt(int offset, int chars) => Encoding.Unicode.GetString(_data, offset, chars * 2);

    /// <summary>ALL_HEADERS (transaction descriptor and the like) precedes batches, RPCs and transaction requests.</summary>
    public void SkipAllHeaders() => _pos += Int32At(_pos);

    public TdsType TypeInfo()
    {
        var type = new TdsType { Type = Byte() };
        var fixedLength = TdsType.FixedLength(type.Type);
        if (fixedLength >= 0) type.MaxLength = fixedLength;
        else if (TdsType.HasByteLength(type.Type)) type.MaxLength = Byte();
        else if (TdsType.HasUShortLength(type.Type))
        {
            type.MaxLength = UInt16();
            if (type.IsText) type.Collation = Bytes(5);
        }
        else throw new NotSupportedException($"TDS type 0x{type.Type:X2}");
        return type;
    }

    public object Value(TdsType type)
    {
        byte[] bytes;
        var fixedLength = TdsType.FixedLength(type.Type);
        if (fixedLength >= 0) bytes = Bytes(fixedLength);
        else if (TdsType.HasByteLength(type.Type))
        {
            var length = Byte();
            if (length == 0) return null;
            bytes = Bytes(length);
        }
        else if (type.Plp)
        {
            var total = BinaryPrimitives.ReadUInt64LittleEndian(Bytes(8));
            if (total == ulong.MaxValue) return null;
            var plp = new MemoryStream();
            for (var chunk = BinaryPrimitives.ReadInt32LittleEndian(Bytes(4)); chunk > 0; chunk = BinaryPrimitives.ReadInt32LittleEndian(Bytes(4)))
                plp.Write(Bytes(chunk));
            bytes = plp.ToArray();
        }
        else
        {
            var length = UInt16();
            if (length == 0xFFFF) return null;
            bytes = Bytes(length);
        }

        if (type.Type == 0x1F) return null;
        if (type.IsUnicode) return Encoding.Unicode.GetString(bytes);
        // Non-Unicode text is decoded as Latin-1 whatever collation came with it, where SQL Server
        // uses the collation's code page.
        if (type.IsText) return Encoding.Latin1.GetString(bytes);
        if (type.Type is 0x32 or 0x68) return bytes[0] != 0;
        if (type.Type is 0x3B or 0x3E or 0x6D)
            return bytes.Length == 4 ? BinaryPrimitives.ReadSingleLittleEndian(bytes) : BinaryPrimitives.ReadDoubleLittleEndian(bytes);
        if (type.Type is 0x3D or 0x3A or 0x6F)
        {
            if (bytes.Length == 4)
                return Epoch.AddDays(BinaryPrimitives.ReadUInt16LittleEndian(bytes)).AddMinutes(BinaryPrimitives.ReadUInt16LittleEndian(bytes.AsSpan(2)));
            return Epoch.AddDays(BinaryPrimitives.ReadInt32LittleEndian(bytes)).AddMilliseconds(BinaryPrimitives.ReadUInt32LittleEndian(bytes.AsSpan(4)) * 10 / 3.0);
        }
        if (type.Type is 0x30 or 0x34 or 0x38 or 0x7F or 0x26)
        {
            return bytes.Length switch
            {
                1 => bytes[0],
                2 => BinaryPrimitives.ReadInt16LittleEndian(bytes),
                4 => BinaryPrimitives.ReadInt32LittleEndian(bytes),
                _ => (object)BinaryPrimitives.ReadInt64LittleEndian(bytes)
            };
        }
        if (type.Type is 0xA5 or 0xAD) return bytes;
        // A parameter of a type not handled here, or unknown to TypeInfo, throws and ends the
        // connection, where SQL Server accepts types such as decimal and uniqueidentifier.
        throw new NotSupportedException($"TDS type 0x{type.Type:X2}");
    }
}

/// <summary>Builds a reply's token stream.</summary>
sealed class TdsWriter
{
    static readonly DateTime Epoch = new DateTime(1900, 1, 1);
    readonly MemoryStream _data = new MemoryStream();

    public int Length => (int)_data.Length;
    public byte[] ToArray() => _data.ToArray();
    public void Byte(byte value) => _data.WriteByte(value);
    public void Bytes(byte[] value) => _data.Write(value);
    public void UInt16(int value) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, (ushort)value); _data.Write(b); }
    public void UInt16BigEndian(int value) { Byte((byte)(value >> 8)); Byte((byte)value); }
    public void Int32(int value) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, value); _data.Write(b); }
    public void Int64(long value) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, value); _data.Write(b); }

    /// <summary>B_VARCHAR: a one-byte character count, then UTF-16.</summary>
    public byte[] BVarChar(string value) => new[] { (byte)value.Length }.Concat(Encoding.Unicode.GetBytes(value)).ToArray();

    public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        Byte(0xE3);
        UInt16(1 + newValue.Length + oldValue.Length);
        Byte(type);
        Bytes(newValue);
        Bytes(oldValue);
    }

    public void Done(byte token, ushort status, ushort command, long count)
    {
        Byte(token);
        UInt16(status);
        UInt16(command);
        Int64(count);
    }

    public void Error(int number, string message, byte severity)
    {
        var server = BVarChar("SqlServerStub");
        Byte(0xAA);
        UInt16(4 + 1 + 1 + 2 + message.Length * 2 + server.Length + 1 + 4);
        Int32(number);
        Byte(1);
        Byte(severity);
        UInt16(message.Length);
        Bytes(Encoding.Unicode.GetBytes(message));
        Bytes(server);
        // The procedure name is always empty and the line number always 1, where SQL Server
        // reports the failing procedure and line.
        Byte(0);
        Int32(1);
    }

    public void ColumnMetadata(TdsType[] columns, DbDataReader reader)
    {
        Byte(0x81);
        UInt16(columns.Length);
        for (var i = 0; i < columns.Length; i++)
        {
            Int32(0);
            // Every column is flagged nullable with user type 0, whatever the MariaDB schema says,
            // where SQL Server reports each column's real nullability.
            UInt16(0x0001);
            TypeInfo(columns[i]);
            Bytes(BVarChar(reader.GetName(i)));
        }
    }

    public void TypeInfo(TdsType type)
    {
        Byte(type.Type);
        if (TdsType.HasByteLength(type.Type)) Byte((byte)type.MaxLength);
        else if (TdsType.HasUShortLength(type.Type))
        {
            UInt16(type.MaxLength);
            if (type.IsText) Bytes(type.Collation ?? TdsType.DefaultCollation);
        }
    }

    public void Value(TdsType type, object value)
    {
        if (TdsType.HasUShortLength(type.Type))
        {
            byte[] bytes = value == null ? null
                : value is byte[] raw ? raw
                : type.IsUnicode ? Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture))
                : Encoding.Latin1.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
            if (type.Plp)
            {
                if (bytes == null) { Int64(-1); return; }
                Int64(bytes.Length);
                if (bytes.Length > 0) { Int32(bytes.Length); Bytes(bytes); }
                Int32(0);
            }
            else if (bytes == null) UInt16(0xFFFF);
            else { UInt16(bytes.Length); Bytes(bytes); }
            return;
        }

        var fixedLength = TdsType.FixedLength(type.Type);
        var length = fixedLength >= 0 ? fixedLength : type.MaxLength;
        if (fixedLength < 0)
        {
            if (value == null) { Byte(0); return; }
            Byte((byte)length);
        }
        switch (type.Type)
        {
            case 0x32 or 0x68:
                Byte((byte)(Convert.ToBoolean(value) ? 1 : 0));
                break;
            case 0x3B or 0x3E or 0x6D:
                if (length == 4) Int32(BitConverter.SingleToInt32Bits(Convert.ToSingle(value)));
                else Int64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(value)));
                break;
            case 0x3D or 0x6F:
                var time = Convert.ToDateTime(value);
                Int32((time.Date - Epoch).Days);
                Int32((int)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3));
                break;
            default:
                var number = Convert.ToInt64(value);
                for (var i = 0; i < length; i++) Byte((byte)(number >> (8 * i)));
                break;
        }
    }
}
