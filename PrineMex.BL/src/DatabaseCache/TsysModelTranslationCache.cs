/*
 * Caches model translation rules (ID, regex pattern, name) from tsysModelTranslation in sequence
 * order. Unlike the serial and SKU rows, each row here also builds a compiled Regex in its
 * constructor. LoadData fetches the table and CreateData builds the rows. IsValid rejects any row
 * whose pattern fails Utils.IsRegexPatternValid, the same test the constructor applies, and logs a
 * warning for it.
 */
#nullable enable
using PrineMex.DL.Infrastructure;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System;
using System.Data;
using System.Text.RegularExpressions;
namespace PrineMex.BL.DatabaseCache
{
    public class TsysModelTranslationCache : SimpleDataCache<int, TsysModelTranslationCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT ID, Regex, Name FROM tsysModelTranslation ORDER BY sequence", Array.Empty<IDbDataParameter>());
        }
        protected override TsysModelTranslationCachedRow CreateData(DataRow data)
        {
            return new TsysModelTranslationCachedRow(Utils.FixDbNullInt(data["ID"]), Utils.FixDbNull<string>(data["Regex"]), Utils.FixDbNull<string>(data["Name"]));
        }
        protected override bool IsValid(TsysModelTranslationCachedRow data)
        {
            // The constructor runs this same validity test, so every row that passes here has a
            // non-null CompiledRegex.
            if (!Utils.IsRegexPatternValid(data.Regex))
            {
                Logger.LogSection(LogSection.TsysSerialTranslation, LogLevel.Warn, "Model translation will be ignored because regex '" + data.Regex+ "' is invalid or too complex.");
                return false;
            }
            return true;
        }
    }
    public class TsysModelTranslationCachedRow : ICachedData<int>
    {
        public TsysModelTranslationCachedRow(int id, string regex, string name)
        {
            Id = id;
            Regex = regex;
            // Built once per row with a valid pattern, with case-insensitive matching and a 500 ms timeout, so a slow
            // pattern throws on timeout instead of stalling the scan.
            CompiledRegex = Utils.IsRegexPatternValid(regex) ? new Regex(regex, RegexOptions.IgnoreCase | RegexOptions.Compiled, TimeSpan.FromMilliseconds(500)) : null!;
            Name = name;
        }
        public int Id { get; }
        public string Regex { get; }
        /// <summary>
        /// Null for rows whose pattern fails the validity check, and those are exactly the rows
        /// IsValid rejects.
        /// </summary>
        public Regex CompiledRegex { get; }
        public string Name { get; }
    }
}
