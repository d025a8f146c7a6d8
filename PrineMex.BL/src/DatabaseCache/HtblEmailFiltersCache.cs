/*
 * Caches email filter rows read by one stored procedure. The base cache calls LoadData for the
 * table and CreateData once per row, turning each into a CachedEmailFilter of id, filter type and
 * value.
 */
using System;
using System.Data;

using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.DL.Infrastructure;

// ReSharper disable once CheckNamespace
namespace PrineMex.BL.DatabaseCache
{
    public class HtblEmailFiltersCache : SimpleDataCache<int, CachedEmailFilter>
    {
        public HtblEmailFiltersCache()
        {
        }

        protected override DataTable LoadData(IDbConnection conn)
        {
            return DB.Instance.ExecuteDataset(conn, "spv_Server_Load_HtblEmailFilters", Array.Empty<IDbDataParameter>());
        }

        protected override CachedEmailFilter CreateData(DataRow data)
        {
            // FixDbNull helpers turn database nulls in the FilterId, Filter and Value columns into
            // plain values before the filter object is built.
            return new CachedEmailFilter(Utils.FixDbNullInt(data["FilterId"]), Utils.FixDbNull<FilterType>(data["Filter"]), Utils.FixDbNull<string>(data["Value"]));
        }
    }
}
