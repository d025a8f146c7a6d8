/*
 * Caches serial entries from tsysSerials keyed by the ID string, and serializes them into one
 * delimited string. CreateData picks its five fields by column name from a SELECT *, so those
 * columns must exist under exactly those names. The cache's CreateString concatenates each row's
 * "$"-terminated entry with no separator.
 */
#nullable enable
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using System;
using System.Data;
using System.Linq;
namespace PrineMex.BL.DatabaseCache
{
    public class TsysSerialsCache : CaseInsensitiveSimpleDataCache<TsysSerialsCachedRow>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysSerials", Array.Empty<IDbDataParameter>());
        }
        protected override TsysSerialsCachedRow CreateData(DataRow data)
        {
            // Convert.ToInt32 on a decimal rounds to the nearest integer, with halves going to
            // even, so 2.5 gives 2 and 3.5 gives 4. Values outside the int range throw
            // OverflowException.
            return new TsysSerialsCachedRow(Utils.FixDbNull<string>(data["ID"]), Utils.FixDbNull<string>(data["Gjkdfs54jhk"]), Convert.ToInt32(Utils.FixDbNull<decimal>(data["Ds87fddsg9d"])), Utils.FixDbNull<string>(data["i97y7k2asds"]), Utils.FixDbNull<bool>(data["jkdifgd8f79g"]));
        }
        public string CreateString()
        {
            return string.Join(string.Empty,GetData().Select(x => x.CreateString()));
        }
    }
    public class TsysSerialsCachedRow : ICachedData<string>
    {
        public TsysSerialsCachedRow(string id, string regkey, int serialID, string value, bool variations)
        {
            Id = id;
            SerialID = serialID;
            RegKey = regkey;
            Value = value;
            Variations = variations;
        }
        public string Id { get; }
        public string RegKey { get; }
        public int SerialID { get; }
        public string Value { get; }
        public bool Variations { get; }
        public string CreateString()
        {
            // Fields are joined by "|" and "$" ends the entry. The text fields lose both
            // characters first, while the numeric SerialID needs no stripping. For example, Id
            // "A", RegKey "K", SerialID 7, Value "V" and Variations true give "A|K|7|V|1$".
            return Id.Replace("|", string.Empty).Replace("$", string.Empty) +
                "|" +
                RegKey.Replace("|", string.Empty).Replace("$", string.Empty) +
                "|" +
                SerialID.ToString() +
                "|" +
                Value.Replace("|", string.Empty).Replace("$", string.Empty) +
                "|" +
                (Variations ? "1" : "0") +
                "$";
        }
    }
}
