/*
 * Counts the distinct assets that have at least one Linux software, Windows software or Mac
 * application row and that also exist in tblAssets. It runs one scalar query on a connection it
 * opens and disposes itself, and returns 0 when the query yields null or DBNull.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Threading.Tasks;

namespace PrineMex.Syncer.Tracking;

/// <summary>
/// Implementation of ITrackingRepository that handles tracking-related database operations.
/// </summary>
internal class TrackingRepository : ITrackingRepository
{
    public async Task<long> GetNumberOfAssetsWithSoftware(string connectionString)
    {
        // UNION ALL keeps duplicates across the three tables, but COUNT(DISTINCT) after the join
        // counts an asset once. For example, an asset listed in two tables still counts 1. The
        // NOLOCK hints read without shared locks, so the count may include uncommitted rows.
        const string query =
            """
            SELECT COUNT(DISTINCT a.AssetID) FROM 
                        (
                            SELECT DISTINCT AssetId FROM tblLinuxSoftware WITH (NOLOCK)
                            UNION ALL
                            SELECT DISTINCT AssetId FROM tblSoftware WITH (NOLOCK)
                            UNION ALL
                            SELECT DISTINCT AssetId from tblMacApplications WITH (NOLOCK)
                        ) as s INNER JOIN tblAssets a WITH (NOLOCK) ON a.AssetID = s.AssetID
            """;

        using var connection = new SqlConnection(connectionString);
        connection.Open();

        using var cmd = new SqlCommand(query, connection);
        var result = await cmd.ExecuteScalarAsync();
        return result == DBNull.Value || result == null ? 0 : Convert.ToInt64(result);
    }
}
