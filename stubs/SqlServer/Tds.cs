// Part of the SQL Server stand-in: TDS data types (reading parameters and bulk rows, writing result columns).
using System.Numerics;
using System.Text;

/// <summary>
/// Converts between SQL Server column types and the TDS wire format. Unlike SQL Server, every
/// character kind goes out as nvarchar and every date kind as an 8-byte datetime. Incoming
/// parameters are turned into SQLite bind values, so exact decimals become double.
/// </summary>
enum K { Int, Bit, Decimal, Float, DateTime, Text, Guid, Binary }

/// <summary>A SQL Server column type. Len: bytes for Int/Float, characters for Text (-1 = max).</summary>
sealed record TType(K Kind, int Len = 4, int Prec = 38, int Scale = -1)
{
    public static readonly TType Int = new(K.Int), BigInt = new(K.Int, 8), Bit = new(K.Bit), Float = new(K.Float, 8),
        DateTime = new(K.DateTime), Text = new(K.Text, 4000), Guid = new(K.Guid), Binary = new(K.Binary, -1);
    public bool IsText => Kind == K.Text;
    public bool IsNumber => Kind is K.Int or K.Bit or K.Decimal or K.Float;
    /// <summary>Sent as a large value (PLP): nvarchar(max), varbinary(max) and the like.</summary>
    public bool Plp => (Kind == K.Text && (Len < 0 || Len > 4000)) || (Kind == K.Binary && (Len < 0 || Len > 8000));

    /// <summary>The type of CONVERT/CAST to decl: a character type without a length has 30.</summary>
    public static TType ForConvert(string decl)
    {
        var t = FromDecl(decl);
        return t != null && t.IsText && !decl.Contains('(') ? t with { Len = 30 } : t;
    }

    /// <summary>Maps a declared column type ("nvarchar(50)", "decimal(18,2)", "datetime text") to a TType.</summary>
    public static TType FromDecl(string decl)
    {
        if (string.IsNullOrWhiteSpace(decl)) return null;
        decl = decl.ToLowerInvariant().Trim();
        int p = decl.IndexOf('(');
        string name = (p < 0 ? decl : decl[..p]).Split(' ')[0].Trim();
        var args = p < 0 ? Array.Empty<string>() : decl[(p + 1)..decl.IndexOf(')', p)].Split(',').Select(a => a.Trim()).ToArray();
        int Arg(int i, int def) => i < args.Length && int.TryParse(args[i], out var v) ? v : def;
        // Here date, smalldatetime and datetime2 share one kind, rowversion becomes unbounded
        // binary, and float(n) is always 8 bytes. A char or varchar declared without a length is
        // max. In SQL Server these keep separate date types, rowversion is 8 bytes, float(24) is
        // 4-byte real, and a missing length means 1.
        return name switch
        {
            "int" or "integer" => Int,
            "bigint" => BigInt,
            "smallint" => new TType(K.Int, 2),
            "tinyint" => new TType(K.Int, 1),
            "bit" => Bit,
            "decimal" or "numeric" => new TType(K.Decimal, 17, Arg(0, 18), Arg(1, 0)),
            "money" => new TType(K.Decimal, 17, 19, 4),
            "smallmoney" => new TType(K.Decimal, 17, 10, 4),
            "float" or "double" => Float,
            "real" => new TType(K.Float, 4),
            "datetime" or "smalldatetime" or "datetime2" or "date" => DateTime,
            "uniqueidentifier" => Guid,
            "binary" or "varbinary" or "image" or "timestamp" or "rowversion" => Binary,
            "char" or "nchar" or "varchar" or "nvarchar" => new TType(K.Text, args.Length == 0 ? (decl.Contains('(') ? 1 : -1) : Arg(0, -1)),
            "text" or "ntext" or "xml" or "sysname" or "sql_variant" => new TType(K.Text, -1),
            _ => null
        };
    }

    public void WriteInfo(Reply r)
    {
        switch (Kind)
        {
            case K.Int: r.B(0x26); r.B(Len); break;
            case K.Bit: r.B(0x68); r.B(1); break;
            case K.Float: r.B(0x6D); r.B(Len); break;
            case K.DateTime: r.B(0x6F); r.B(8); break;
            case K.Guid: r.B(0x24); r.B(16); break;
            case K.Decimal: r.B(0x6A); r.B(17); r.B(Prec); r.B(Math.Max(Scale, 0)); break;
            case K.Text: r.B(0xE7); r.U16(Plp ? 0xFFFF : Math.Max(Len, 1) * 2); r.Bytes(Engine.Collation); break;
            case K.Binary: r.B(0xA5); r.U16(Plp ? 0xFFFF : Math.Max(Len, 1)); break;
        }
    }

    /// <summary>Writes one value, already converted to this type's CLR type (see Engine.ToClr).</summary>
    public void WriteValue(Reply r, object v)
    {
        if (v == null)
        {
            if (Plp) r.I64(-1);
            else if (Kind is K.Text or K.Binary) r.U16(0xFFFF);
            else r.B(0);
            return;
        }
        switch (Kind)
        {
            case K.Int:
                long l = Convert.ToInt64(v); r.B(Len);
                if (Len == 1) r.B((int)l); else if (Len == 2) r.U16((int)l); else if (Len == 4) r.I32((int)l); else r.I64(l);
                break;
            case K.Bit: r.B(1); r.B((bool)v ? 1 : 0); break;
            case K.Float:
                r.B(Len);
                if (Len == 4) r.Bytes(BitConverter.GetBytes((float)(double)v)); else r.Bytes(BitConverter.GetBytes((double)v));
                break;
            case K.DateTime:
                var dt = (DateTime)v; var b = Engine.Epoch;
                int days = (int)Math.Floor((dt - b).TotalDays);
                long t300 = (long)Math.Round((dt - b.AddDays(days)).TotalMilliseconds * 0.3);
                if (t300 >= 25920000) { days++; t300 = 0; }
                r.B(8); r.I32(days); r.I32((int)t300);
                break;
            case K.Guid: r.B(16); r.Bytes(((Guid)v).ToByteArray()); break;
            case K.Decimal:
                var d = (decimal)v; int scale = Math.Max(Scale, 0);
                var u = new BigInteger(Math.Round(d, scale, MidpointRounding.AwayFromZero) * (decimal)Math.Pow(10, scale));
                r.B(17); r.B(u.Sign < 0 ? 0 : 1);
                var mag = BigInteger.Abs(u).ToByteArray(); var fix = new byte[16]; Array.Copy(mag, fix, Math.Min(mag.Length, 16)); r.Bytes(fix);
                break;
            case K.Text:
            case K.Binary:
                var bytes = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
                if (Plp) { r.I64(bytes.Length); if (bytes.Length > 0) { r.I32(bytes.Length); r.Bytes(bytes); } r.I32(0); }
                else { r.U16(bytes.Length); r.Bytes(bytes); }
                break;
        }
    }
}

sealed record Param(string Name, TType Type, object Value, bool NotSupplied);

/// <summary>TYPE_INFO of a parameter or bulk column sent by the client.</summary>
sealed class TypeInfo
{
    public int Type, MaxLen, Scale; public byte[] Coll; public bool Plp, Long;
    public TType Hint;
}

static class TdsType
{
    public static TypeInfo ReadInfo(Rd rd)
    {
        var t = new TypeInfo { Type = rd.B() };
        switch (t.Type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24: t.MaxLen = rd.B(); break;
            case 0x6A: case 0x6C: t.MaxLen = rd.B(); rd.B(); t.Scale = rd.B(); break;
            case 0x28: break;
            case 0x29: case 0x2A: t.Scale = rd.B(); break;
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: t.MaxLen = rd.U16(); t.Coll = rd.Take(5); t.Plp = t.MaxLen == 0xFFFF; break;
            case 0xA5: case 0xAD: t.MaxLen = rd.U16(); t.Plp = t.MaxLen == 0xFFFF; break;
            case 0x63: case 0x23: t.MaxLen = rd.I32(); t.Coll = rd.Take(5); t.Long = true; break;
            case 0x22: t.MaxLen = rd.I32(); t.Long = true; break;
            // Types not listed here, such as datetimeoffset or xml, raise an error, though SQL
            // Server accepts them.
            default: throw new SqlError(50000, $"TDS type 0x{t.Type:X2} is not supported by this stand-in.");
        }
        t.Hint = t.Type switch
        {
            0x26 => t.MaxLen == 8 ? TType.BigInt : TType.Int,
            0x68 => TType.Bit,
            0x6D => TType.Float,
            0x6F or 0x28 or 0x2A => TType.DateTime,
            0x6E or 0x6A or 0x6C => new TType(K.Decimal, 17, 38, t.Type == 0x6E ? 4 : t.Scale),
            0x24 => TType.Guid,
            0xA5 or 0xAD or 0x22 => TType.Binary,
            _ => TType.Text
        };
        return t;
    }

    /// <summary>Reads a value as SQLite binds it: long, double, string (dates as 'yyyy-MM-dd HH:mm:ss.fff'), byte[] or null.</summary>
    public static object ReadValue(Rd rd, TypeInfo t)
    {
        byte[] raw;
        if (t.Plp)
        {
            long total = rd.I64();
            if (total == -1) return null;
            var ms = new MemoryStream();
            for (int n; (n = rd.I32()) != 0;) ms.Write(rd.Take(n));
            raw = ms.ToArray();
        }
        else if (t.Long) { int n = rd.I32(); if (n == -1) return null; raw = rd.Take(n); }
        else if (t.Type is 0xE7 or 0xEF or 0xA7 or 0xAF or 0xA5 or 0xAD) { int n = rd.U16(); if (n == 0xFFFF) return null; raw = rd.Take(n); }
        else { int n = rd.B(); if (n == 0) return null; raw = rd.Take(n); }

        switch (t.Type)
        {
            case 0x26: return raw.Length switch { 1 => (long)raw[0], 2 => (long)BitConverter.ToInt16(raw), 4 => (long)BitConverter.ToInt32(raw), _ => BitConverter.ToInt64(raw) };
            case 0x68: return raw[0] != 0 ? 1L : 0L;
            case 0x6D: return raw.Length == 4 ? (double)BitConverter.ToSingle(raw) : BitConverter.ToDouble(raw);
            case 0x6E:
                return raw.Length == 4 ? BitConverter.ToInt32(raw) / 10000.0
                    : ((long)BitConverter.ToInt32(raw, 0) << 32 | BitConverter.ToUInt32(raw, 4)) / 10000.0;
            case 0x6F:
                var b = Engine.Epoch;
                var dt = raw.Length == 4 ? b.AddDays(BitConverter.ToUInt16(raw)).AddMinutes(BitConverter.ToUInt16(raw, 2))
                    : b.AddDays(BitConverter.ToInt32(raw)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(raw, 4) / 0.3));
                return Engine.Stored(dt);
            case 0x28: return Engine.Stored(new DateTime(1, 1, 1).AddDays(raw[0] | raw[1] << 8 | raw[2] << 16));
            case 0x2A:
                long ticks = 0; int tl = raw.Length - 3;
                for (int i = tl - 1; i >= 0; i--) ticks = ticks << 8 | raw[i];
                int day = raw[tl] | raw[tl + 1] << 8 | raw[tl + 2] << 16;
                return Engine.Stored(new DateTime(1, 1, 1).AddDays(day).AddTicks(ticks * (long)Math.Pow(10, 7 - t.Scale)));
            case 0x6A: case 0x6C:
                var mag = new BigInteger(raw.AsSpan(1), isUnsigned: true);
                // Decimal and money arrive as double, so digits beyond double precision are lost.
                // SQL Server keeps them exact. The precision byte read above is not used.
                var dec = (double)mag / Math.Pow(10, t.Scale);
                return raw[0] == 0 ? -dec : dec;
            case 0x24: return new Guid(raw).ToString().ToUpperInvariant();
            case 0xE7: case 0xEF: case 0x63: return Encoding.Unicode.GetString(raw);
            case 0xA7: case 0xAF: case 0x23: return CodePage(t.Coll).GetString(raw);
            default: return raw;
        }
    }

    static TdsType() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

    /// <summary>The ANSI code page of a collation (by its LCID); varchar data arrives in it.</summary>
    static Encoding CodePage(byte[] coll)
    {
        // Only four LCIDs get their own code page. Varchar data in any other collation is decoded
        // as 1252, where SQL Server would use that collation's own code page.
        int lcid = coll == null ? 0x0804 : (coll[0] | coll[1] << 8 | (coll[2] & 0x0F) << 16);
        return Encoding.GetEncoding(lcid switch { 0x0804 => 936, 0x0404 => 950, 0x0411 => 932, 0x0412 => 949, _ => 1252 });
    }
}
