/*
 * Caches serial number translation rules read from tsysSerialTranslation in sequence order, each
 * made of an ID, a regex pattern and a name. LoadData fetches the table, and CreateData builds an
 * immutable row keyed by ID. IsValid rejects any row whose pattern fails Utils.IsRegexPatternValid
 * and writes a warning that quotes the pattern.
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
    public class TsysSerialTranslationCache : SimpleDataCache<int, TsysSerialTranslationCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT ID, Regex, Name FROM tsysSerialTranslation ORDER BY sequence", Array.Empty<IDbDataParameter>());
        }
        protected override TsysSerialTranslationCachedRow CreateData(DataRow data)
        {
            return new TsysSerialTranslationCachedRow(Utils.FixDbNullInt(data["ID"]), Utils.FixDbNull<string>(data["Regex"]), Utils.FixDbNull<string>(data["Name"]));
        }
        /// <summary>
        /// These rows keep only the pattern text and, unlike the model translation rows, compile
        /// nothing, so this check is where a bad pattern is caught.
        /// </summary>
        protected override bool IsValid(TsysSerialTranslationCachedRow data)
        {
            if (!Utils.IsRegexPatternValid(data.Regex))
            {
                Logger.LogSection(LogSection.TsysSerialTranslation, LogLevel.Warn, "Serial number translation will be ignored because regex '" + data.Regex + "' is invalid or too complex.");
                return false;
            }
            return true;
        }
    }
    public class TsysSerialTranslationCachedRow : ICachedData<int>
    {
        public TsysSerialTranslationCachedRow(int id, string regex, string name)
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
