/*
 * Caches system SKU translation rules read from tsysSystemSkuTranslation in sequence order, each
 * made of an ID, a regex pattern and a name. LoadData fetches the table, and CreateData turns each
 * row into an immutable TsysSystemSkuTranslationCachedRow keyed by ID. IsValid rejects any row
 * whose pattern fails Utils.IsRegexPatternValid and logs a warning for it.
 */
#nullable enable
using PrineMex.DL.Infrastructure;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System;
using System.Data;
namespace PrineMex.BL.DatabaseCache
{
    public class TsysSystemSkuTranslationCache : SimpleDataCache<int, TsysSystemSkuTranslationCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT ID, Regex, Name FROM tsysSystemSkuTranslation ORDER BY sequence", Array.Empty<IDbDataParameter>());
        }
        protected override TsysSystemSkuTranslationCachedRow CreateData(DataRow data)
        {
            return new TsysSystemSkuTranslationCachedRow(Utils.FixDbNullInt(data["ID"]), Utils.FixDbNull<string>(data["Regex"]), Utils.FixDbNull<string>(data["Name"]));
        }
        protected override bool IsValid(TsysSystemSkuTranslationCachedRow data)
        {
            // An invalid pattern is only reported here. The row keeps the raw pattern text and
            // compiles nothing.
            if (!Utils.IsRegexPatternValid(data.Regex))
            {
                // The warning goes to the TsysSerialTranslation log section, which the serial and
                // model translation caches also use.
                Logger.LogSection(LogSection.TsysSerialTranslation, LogLevel.Warn, "System SKU translation will be ignored because regex '" + data.Regex + "' is invalid or too complex.");
                return false;
            }
            return true;
        }
    }
    public class TsysSystemSkuTranslationCachedRow : ICachedData<int>
    {
        public TsysSystemSkuTranslationCachedRow(int id, string regex, string name)
        {
            Id = id;
            Regex = regex;
            Name = name;
        }
        public int Id { get; }
        public string Regex { get; }
        public string Name { get; }
    }
}
