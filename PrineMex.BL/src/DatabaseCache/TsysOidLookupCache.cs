/*
 * Caches OID lookup entries from tsysOIDLookup, each keyed by its OID string and carrying an asset
 * type, a model name and an overwrite flag. LoadData fetches every row, and CreateData converts
 * each one into an immutable TsysOidLookupCachedRow.
 */
#nullable enable
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using System;
using System.Data;
namespace PrineMex.BL.DatabaseCache
{
    public class TsysOidLookupCache : CaseInsensitiveSimpleDataCache<TsysOidLookupCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT OID, ItemType, Model, AllowOverwrite FROM tsysOIDLookup", Array.Empty<IDbDataParameter>());
        }
        protected override TsysOidLookupCachedRow CreateData(DataRow data)
        {
            return new TsysOidLookupCachedRow(Utils.FixDbNull<string>(data["OID"]), Utils.FixDbNullInt(data["ItemType"]), Utils.FixDbNull<string>(data["Model"]), Utils.FixDbNull<bool>(data["AllowOverwrite"]));
        }
    }
    public class TsysOidLookupCachedRow : ICachedData<string>
    {
        public TsysOidLookupCachedRow(string oid, int itemType, string model, bool allowOverwrite)
        {
            Id = oid;
            // The int is cast straight to AssetTypes. A stored number with no matching enum member
            // is kept as that raw value and is not rejected.
            ItemType = (AssetTypes)itemType;
            Model = model;
            AllowOverwrite = allowOverwrite;
        }
        public string Id { get; }
        public AssetTypes ItemType { get; }
        public string Model { get; }
        public bool AllowOverwrite { get; }
    }
}
