/*
 * Caches registry entries from tsysRegistry and can serialize all of them into one delimited
 * string. In its constructor, each row trims its root key and value and strips a leading hive
 * prefix from its path. The cache's CreateString joins the per-row strings with no separator,
 * because each one already ends in a "$" terminator.
 */
#nullable enable
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Strings;
using System;
using System.Data;
using System.Linq;
namespace PrineMex.BL.DatabaseCache
{
    public class TsysRegistryCache : SimpleDataCache<int, TsysRegistryCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT ID, RootKey, Path, Value FROM tsysRegistry", Array.Empty<IDbDataParameter>());
        }
        protected override TsysRegistryCachedRow CreateData(DataRow data)
        {
            return new TsysRegistryCachedRow(Utils.FixDbNullInt(data["ID"]), Utils.FixDbNull<string>(data["RootKey"]), Utils.FixDbNull<string>(data["Path"]), Utils.FixDbNull<string>(data["Value"]));
        }
        public string CreateString()
        {
            return string.Join(string.Empty, GetData().Select(x => x.CreateString()));
        }
    }
    public class TsysRegistryCachedRow : ICachedData<int>
    {
        public TsysRegistryCachedRow(int id, string rootkey, string path, string value)
        {
            Id = id;
            RootKey = rootkey.Trim();
            Value = value.Trim();
            // Each call targets one hive spelling, with either a backslash or a forward slash, and
            // ignores case. For example, "hklm\SOFTWARE\App" becomes "SOFTWARE\App" before the
            // trim.
            path = path.ReplaceFirst(@"HKEY_LOCAL_MACHINE\",string.Empty, StringComparison.InvariantCultureIgnoreCase);
            path = path.ReplaceFirst(@"HKEY_LOCAL_MACHINE/", string.Empty, StringComparison.InvariantCultureIgnoreCase);
            path = path.ReplaceFirst(@"HKLM\", string.Empty, StringComparison.InvariantCultureIgnoreCase);
            path = path.ReplaceFirst(@"HKEY_USERS\", string.Empty, StringComparison.InvariantCultureIgnoreCase);
            path = path.ReplaceFirst(@"HKEY_USERS/", string.Empty, StringComparison.InvariantCultureIgnoreCase);
            Path = path.Trim();
        }
        public int Id { get; }
        public string Path { get; }
        public string RootKey { get; }
        public string Value { get; }
        public string CreateString()
        {
            // Fields are joined by "|" and each entry ends with "$", so both characters are
            // stripped from every field first to keep the format parseable. For example, RootKey
            // "HKLM", Path "SOFTWARE\A|B" and Value "Ver" give "HKLM|SOFTWARE\AB|Ver$".
            return RootKey.Replace("|", string.Empty).Replace("$", string.Empty) +
                "|" +
                Path.Replace("|", string.Empty).Replace("$", string.Empty) +
                "|" +
                Value.Replace("|", string.Empty).Replace("$", string.Empty) +
                "$";
        }
    }
}
