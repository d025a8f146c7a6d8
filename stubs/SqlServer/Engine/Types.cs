// Stand-in for SQL Server, engine side: SQL Server types as PostgreSQL types and .NET values, both ways.
using System;
using System.Globalization;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using NpgsqlTypes;

namespace SqlServerStandIn.Engine
{
    /// <summary>A T-SQL type as declared (name, length, precision, scale) with the PostgreSQL type that holds it.</summary>
    internal sealed class TType
    {
        public string Name = "nvarchar";
        public int MaxLength = -1;
        public byte Precision;
        public byte Scale;
        /// <summary>A table type's name (DECLARE @t dbo.SomeType), else null.</summary>
        public string TableType;

        public static readonly TType NVarChar = new TType();
        public static readonly TType Int = new TType { Name = "int" };

        public bool IsString => Name.Contains("char") || Name == "text" || Name == "ntext" || Name == "sysname" || Name == "xml" || Name == "sql_variant";

        public string PgType
        {
            get
            {
                switch (Name)
                {
                    case "bit": return "boolean";
                    case "tinyint": case "smallint": return "smallint";
                    case "int": return "integer";
                    case "bigint": return "bigint";
                    case "decimal": case "numeric": return Precision > 0 ? $"numeric({Precision},{Scale})" : "numeric";
                    case "money": return "numeric(19,4)";
                    case "smallmoney": return "numeric(10,4)";
                    case "float": return "double precision";
                    case "real": return "real";
                    case "datetime": return "timestamp(3)";
                    case "smalldatetime": return "timestamp(0)";
                    case "datetime2": return Scale < 6 && Scale > 0 ? $"timestamp({Scale})" : "timestamp";
                    case "date": return "date";
                    case "time": return "time";
                    case "datetimeoffset": return "timestamptz";
                    case "uniqueidentifier": return "uuid";
                    case "binary": case "varbinary": case "image": case "timestamp": case "rowversion": return "bytea";
                    default: return "citext";
                }
            }
        }

        public Type ClrType
        {
            get
            {
                switch (Name)
                {
                    case "bit": return typeof(bool);
                    case "tinyint": return typeof(byte);
                    case "smallint": return typeof(short);
                    case "int": return typeof(int);
                    case "bigint": return typeof(long);
                    case "decimal": case "numeric": case "money": case "smallmoney": return typeof(decimal);
                    case "float": return typeof(double);
                    case "real": return typeof(float);
                    case "datetime": case "smalldatetime": case "datetime2": case "date": return typeof(DateTime);
                    case "time": return typeof(TimeSpan);
                    case "datetimeoffset": return typeof(DateTimeOffset);
                    case "uniqueidentifier": return typeof(Guid);
                    case "binary": case "varbinary": case "image": case "timestamp": case "rowversion": return typeof(byte[]);
                    default: return typeof(string);
                }
            }
        }

        public ResultColumn ToColumn(string name) => new ResultColumn
        {
            Name = name, ClrType = ClrType, SqlTypeName = Name == "sysname" ? "nvarchar" : Name == "rowversion" ? "timestamp" : Name,
            MaxLength = Name == "sysname" ? 128 : MaxLength, Precision = Name == "money" ? (byte)19 : Name == "smallmoney" ? (byte)10 : Precision,
            Scale = Name == "money" || Name == "smallmoney" ? (byte)4 : Scale,
        };

        public static TType From(DataTypeReference dt)
        {
            switch (dt)
            {
                case SqlDataTypeReference s:
                    var t = new TType { Name = s.SqlDataTypeOption.ToString().ToLowerInvariant() };
                    if (t.Name == "rowversion") t.Name = "timestamp";
                    var ps = s.Parameters;
                    if (ps.Count > 0 && ps[0] is MaxLiteral) t.MaxLength = -1;
                    else if (t.IsString || t.ClrType == typeof(byte[]))
                        t.MaxLength = ps.Count > 0 ? int.Parse(ps[0].Value, CultureInfo.InvariantCulture) : (t.Name == "text" || t.Name == "ntext" || t.Name == "image" ? -1 : 1);
                    if (t.Name == "decimal" || t.Name == "numeric")
                    {
                        t.Precision = ps.Count > 0 ? byte.Parse(ps[0].Value, CultureInfo.InvariantCulture) : (byte)18;
                        t.Scale = ps.Count > 1 ? byte.Parse(ps[1].Value, CultureInfo.InvariantCulture) : (byte)0;
                    }
                    else if (t.Name == "float" && ps.Count > 0 && int.Parse(ps[0].Value, CultureInfo.InvariantCulture) <= 24) t.Name = "real";
                    else if ((t.Name == "datetime2" || t.Name == "time" || t.Name == "datetimeoffset"))
                        t.Scale = ps.Count > 0 ? byte.Parse(ps[0].Value, CultureInfo.InvariantCulture) : (byte)7;
                    return t;
                case XmlDataTypeReference _:
                    return new TType { Name = "xml" };
                case UserDataTypeReference u:
                    var name = u.Name.BaseIdentifier.Value.ToLowerInvariant();
                    if (name == "sysname") return new TType { Name = "sysname", MaxLength = 128 };
                    if (Array.IndexOf(Known, name) >= 0)
                        return From(new SqlDataTypeReference { SqlDataTypeOption = (SqlDataTypeOption)Enum.Parse(typeof(SqlDataTypeOption), name, true) });
                    return new TType { Name = "table", TableType = name };
            }
            throw new TsqlError(2715, "Column, parameter, or variable: Cannot find data type " + dt + ".");
        }

        private static readonly string[] Known = { "int", "bigint", "smallint", "tinyint", "bit", "money", "datetime", "date", "nvarchar", "varchar", "uniqueidentifier", "float", "real" };

        /// <summary>The T-SQL type a parameter was declared with, from the front end's description.</summary>
        public static TType From(ResultColumn c)
        {
            var name = (c.SqlTypeName ?? FromClr(c.ClrType)).ToLowerInvariant();
            if (name == "numeric") name = "decimal";
            return new TType { Name = name, MaxLength = c.MaxLength, Precision = c.Precision, Scale = c.Scale };
        }

        public static string FromClr(Type t)
        {
            if (t == typeof(int)) return "int";
            if (t == typeof(long)) return "bigint";
            if (t == typeof(short)) return "smallint";
            if (t == typeof(byte)) return "tinyint";
            if (t == typeof(bool)) return "bit";
            if (t == typeof(decimal)) return "decimal";
            if (t == typeof(double)) return "float";
            if (t == typeof(float)) return "real";
            if (t == typeof(DateTime)) return "datetime2";
            if (t == typeof(DateTimeOffset)) return "datetimeoffset";
            if (t == typeof(TimeSpan)) return "time";
            if (t == typeof(Guid)) return "uniqueidentifier";
            if (t == typeof(byte[])) return "varbinary";
            return "nvarchar";
        }

        /// <summary>A .NET value in this type, as SQL Server converts on assignment.</summary>
        public object Coerce(object v)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            var clr = ClrType;
            if (clr.IsInstanceOfType(v))
            {
                if (v is string s && MaxLength > 0 && s.Length > MaxLength) return s.Substring(0, MaxLength);
                return v;
            }
            try
            {
                if (clr == typeof(string))
                {
                    var s = v switch
                    {
                        bool b => b ? "1" : "0",
                        DateTime d => d.ToString(d.TimeOfDay == TimeSpan.Zero && Name != "nvarchar" ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
                        _ => v.ToString(),
                    };
                    return MaxLength > 0 && s.Length > MaxLength ? s.Substring(0, MaxLength) : s;
                }
                if (clr == typeof(bool)) return v is string bs ? bs.Trim() == "1" || bs.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) : Convert.ToDecimal(v, CultureInfo.InvariantCulture) != 0;
                if (clr == typeof(Guid)) return v is byte[] gb ? new Guid(gb) : Guid.Parse(v.ToString());
                if (clr == typeof(DateTimeOffset)) return v is DateTime dt ? new DateTimeOffset(DateTime.SpecifyKind(dt, DateTimeKind.Utc)) : DateTimeOffset.Parse(v.ToString(), CultureInfo.InvariantCulture);
                if (clr == typeof(DateTime)) return v is DateTimeOffset dto ? dto.DateTime : v is DateOnly dd ? dd.ToDateTime(TimeOnly.MinValue) : Convert.ToDateTime(v, CultureInfo.InvariantCulture);
                if (clr == typeof(TimeSpan)) return v is TimeOnly to ? to.ToTimeSpan() : v is DateTime tdt ? tdt.TimeOfDay : TimeSpan.Parse(v.ToString(), CultureInfo.InvariantCulture);
                if (clr == typeof(byte[])) return v is string bstr ? System.Text.Encoding.UTF8.GetBytes(bstr) : v is Guid g ? g.ToByteArray() : throw new InvalidCastException();
                if (v is bool bb) v = bb ? 1 : 0;
                if (v is string str && clr != typeof(decimal) && clr != typeof(double) && clr != typeof(float)) v = decimal.Parse(str.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
                if (v is decimal dec && clr != typeof(decimal) && clr != typeof(double) && clr != typeof(float)) v = decimal.Truncate(dec);
                if (v is double dbl && clr != typeof(decimal) && clr != typeof(double) && clr != typeof(float)) v = Math.Truncate(dbl);
                return Convert.ChangeType(v, clr, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException)
            {
                throw new TsqlError(245, $"Conversion failed when converting the value '{v}' to data type {Name}.");
            }
            catch (OverflowException)
            {
                throw new TsqlError(8115, $"Arithmetic overflow error converting expression to data type {Name}.");
            }
        }

        /// <summary>A value as Npgsql sends it for this type.</summary>
        public NpgsqlTypes.NpgsqlDbType DbType
        {
            get
            {
                switch (PgType)
                {
                    case "boolean": return NpgsqlDbType.Boolean;
                    case "smallint": return NpgsqlDbType.Smallint;
                    case "integer": return NpgsqlDbType.Integer;
                    case "bigint": return NpgsqlDbType.Bigint;
                    case "double precision": return NpgsqlDbType.Double;
                    case "real": return NpgsqlDbType.Real;
                    case "date": return NpgsqlDbType.Date;
                    case "time": return NpgsqlDbType.Time;
                    case "timestamptz": return NpgsqlDbType.TimestampTz;
                    case "uuid": return NpgsqlDbType.Uuid;
                    case "bytea": return NpgsqlDbType.Bytea;
                    case "citext": return NpgsqlDbType.Unknown;
                }
                return PgType.StartsWith("numeric") ? NpgsqlDbType.Numeric : NpgsqlDbType.Timestamp;
            }
        }

        public static object ToPg(object v, NpgsqlDbType t)
        {
            switch (v)
            {
                case null: return DBNull.Value;
                case byte b: return (short)b;
                case DateTime d when t == NpgsqlDbType.Date: return DateOnly.FromDateTime(d);
                case DateTime d when t == NpgsqlDbType.TimestampTz: return new DateTimeOffset(DateTime.SpecifyKind(d, DateTimeKind.Utc));
                case DateTime d: return d.Kind == DateTimeKind.Unspecified ? d : DateTime.SpecifyKind(d, DateTimeKind.Unspecified);
                case DateTimeOffset o when t == NpgsqlDbType.Timestamp: return o.DateTime;
                case DateTimeOffset o: return o.ToUniversalTime();
                case TimeSpan ts when t == NpgsqlDbType.Time: return ts;
            }
            return v;
        }

        /// <summary>A PostgreSQL result column (internal type name) as SQL Server reports it.</summary>
        public static TType FromPg(string internalName)
        {
            switch (internalName)
            {
                case "int4": case "oid": return new TType { Name = "int" };
                case "int8": return new TType { Name = "bigint" };
                case "int2": return new TType { Name = "smallint" };
                case "bool": return new TType { Name = "bit" };
                case "numeric": return new TType { Name = "decimal" };
                case "float8": return new TType { Name = "float" };
                case "float4": return new TType { Name = "real" };
                case "timestamp": return new TType { Name = "datetime2", Scale = 7 };
                case "timestamptz": return new TType { Name = "datetimeoffset", Scale = 7 };
                case "date": return new TType { Name = "date" };
                case "time": case "interval": return new TType { Name = "time", Scale = 7 };
                case "uuid": return new TType { Name = "uniqueidentifier" };
                case "bytea": return new TType { Name = "varbinary" };
                default: return new TType();
            }
        }
    }
}
