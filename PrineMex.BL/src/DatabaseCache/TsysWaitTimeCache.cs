/*
 * Loads all rows of the wait-time table and caches each one, keyed by int, as a
 * ScannedItemInterval built from a TsysWaitTimeCachedRow.
 */
using System;
using System.Data;
using PrineMex.Domain.Enums;
using PrineMex.Domain;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
namespace PrineMex.BL.DatabaseCache
{
    public class TsysWaitTimeCache : SimpleDataCache<int, ScannedItemInterval>
    {
        protected override DataTable LoadData(IDbConnection conn)
        {
            // SELECT * returns whatever columns exist, and CreateData reads them by name, so a
            // renamed or dropped column throws there.
            return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysWaitTime", Array.Empty<IDbDataParameter>());
        }
        protected override ScannedItemInterval CreateData(DataRow data)
        {
            // Minutes is read as a decimal and converted to int, which rounds fractions and throws
            // on overflow.
            return new TsysWaitTimeCachedRow(Utils.FixDbNullInt(data["ID"]), Utils.FixDbNull<string>(data["Name"]), Convert.ToInt32(Utils.FixDbNull<decimal>(data["Minutes"])), Utils.FixDbNull<bool>(data["AllowDifference"]), Utils.FixDbNull<ScanItemMode>(data["ScanItemMode"]))
            {
                // The CFGCode cast is unchecked, so an unknown code gives an unnamed WaitTimeType
                // value.
                ScannedItemIntervalType = (WaitTimeType)Utils.FixDbNullInt(data["CFGCode"]), WaitDays = Utils.FixDbNullInt(data["Waitdays"])
            };
        }
    }
}
