using Microsoft.EntityFrameworkCore;
using Microsoft.Data.SqlClient;
using Ralvorix.EF.Toolkit;
using PrineMex.Logging;

namespace PrineMex.BL.MacAddress;

/// <summary>
/// Selects the primary adapter for Windows assets from network adapter configuration data, in memory, so the selection
/// rules can be unit tested and iterated without database round‑trips.
/// </summary>
public class WindowsPrimaryMacAddressSelector
{
    private readonly IScanConfig _scanConfig;

    public WindowsPrimaryMacAddressSelector(IScanConfig scanConfig)
    {
        _scanConfig = scanConfig;
    }

    /// <summary>
    /// Returns the primary MAC address for the given asset, or null if no suitable adapter is found.
    /// </summary>
    /// <param name="dbContext">The database context.</param>
    /// <param name="assetId">The identifier of the asset.</param>
    /// <param name="ipAddress">The IP address of the asset.</param>
    /// <returns>The primary MAC address for the given asset, or null if no suitable adapter is found.</returns>
    public string GetPrimaryMacAddress(IDbContext dbContext, int assetId, string ipAddress)
    {
        try
        {
            // Throws if the context is not an EF Core DbContext; the catch below then returns
            // null.
            DbContext db = (DbContext)dbContext;
            var candidates = ReadNetworkAdapters(db, Context.Queries.SqlQueries.GET_NETWORK_ADAPTER_IPENABLED_NETENABLED, assetId);

            // Adapters must be both network enabled and IP enabled; rows missing either flag are
            // discarded.
            candidates = candidates
                .Where(a => a.NetEnabled && a.IPEnabled)
                .ToList();

            // Stable sort moves adapters with an address ahead of those without while keeping
            // query order within each group, so every FirstOrDefault below prefers an addressed
            // adapter.
            candidates = candidates
                .OrderBy(a => string.IsNullOrWhiteSpace(a.IPAddress))
                .ToList();

            if (candidates.Count == 0)
                return null;

            // Adapter holding the scanned IP address
            var ipMatch = candidates.FirstOrDefault(a => ContainsAddress(a.IPAddress, ipAddress));
            if (ipMatch != null) return ipMatch.MACAddress;

            // Adapter with a default gateway
            var primaryAdapter = candidates.FirstOrDefault(a => IsNotNoDefaultGateway(a.DefaultIPGateway));
            if (primaryAdapter != null) return primaryAdapter.MACAddress;

            // Third choice: any adapter with an address, even when the scanned IP was not found on
            // it.
            var addressedAdapter = candidates.FirstOrDefault(a => !string.IsNullOrWhiteSpace(a.IPAddress));
            if (addressedAdapter != null) return addressedAdapter.MACAddress;

            // Last fallback
            return candidates.FirstOrDefault(a => !string.IsNullOrWhiteSpace(a.MACAddress))?.MACAddress;
        }
        catch (Exception ex)
        {
            // Any failure, including query errors, is logged and yields null rather than reaching
            // the scan.
            Logger.Error("Failed to get primary MAC address for asset " + assetId, ex);
            return null;
        }
    }

    /// <summary>
    /// Reads the raw network adapter data together with the enabled flags from the database.
    /// </summary>
    /// <param name="ctx">The database context.</param>
    /// <param name="query">The SQL query to execute.</param>
    /// <param name="assetId">The asset id to read.</param>
    /// <returns>The network adapters in the adapter configuration.</returns>
    protected virtual List<NetworkAdapterInfo> ReadNetworkAdapters(DbContext ctx, string query, int assetId)
    {
        var result = new List<NetworkAdapterInfo>();

        var connection = ctx.Database.GetDbConnection();
        using var cmd = connection.CreateCommand();
        cmd.CommandText = query;
        cmd.Parameters.Add(new SqlParameter("AssetId", assetId));

        // The context's timeout wins when set; otherwise the provider's default on the command is
        // kept.
        cmd.CommandTimeout = ctx.Database.GetCommandTimeout() ?? cmd.CommandTimeout;
        // The command joins the context's current transaction, if any, so the read sees
        // uncommitted rows written under it.
        cmd.Transaction = ctx.Database.CurrentTransaction?.GetDbTransaction();
        var connectionState = connection.State;

        if (connectionState == System.Data.ConnectionState.Closed)
        {
            connection.Open();
        }
        try
        {
            using var reader = cmd.ExecuteReader();
            var idxMac = reader.GetOrdinal("MACAddress");
            var idxIp = reader.GetOrdinal("IPAddress");
            var idxGw = reader.GetOrdinal("DefaultIPGateway");
            var idxNetEnabled = reader.GetOrdinal("NetEnabled");
            var idxEnabled = reader.GetOrdinal("IPEnabled");
            while (reader.Read())
            {
                result.Add(new NetworkAdapterInfo
                {
                    MACAddress = reader[idxMac] as string,
                    IPAddress = reader[idxIp] as string,
                    DefaultIPGateway = reader[idxGw] as string,
                    NetEnabled = !reader.IsDBNull(idxNetEnabled) && reader.GetBoolean(idxNetEnabled),
                    IPEnabled = !reader.IsDBNull(idxEnabled) && reader.GetBoolean(idxEnabled),
                });
            }
        }
        finally
        {
            // Only a connection this method opened is closed, so a connection the caller already
            // holds open, perhaps inside a transaction, stays open.
            if (connectionState == System.Data.ConnectionState.Closed)
            {
                connection.Close();
            }
        }

        return result;
    }

    /// <summary>
    /// Returns true if the default gateway is not empty and not "-".
    /// </summary>
    private static bool IsNotNoDefaultGateway(string value) =>
        !string.IsNullOrWhiteSpace(value) &&
        !value.AsSpan().Trim().SequenceEqual("-".AsSpan());

    /// <summary>
    /// Returns true if the address list, separated by '-' or ',', contains the given address.
    /// </summary>
    private static bool ContainsAddress(string addressList, string address)
    {
        if (string.IsNullOrEmpty(addressList))
            return false;

        var remaining = addressList.AsSpan();
        // With no separator the whole trimmed list must equal the address exactly; comparison is
        // ordinal and untrimmed on the address side.
        if (!remaining.Contains('-') && !remaining.Contains(','))
            return remaining.Trim().SequenceEqual(address.AsSpan());

        var separator = remaining.Contains('-') ? '-' : ',';
        while (!remaining.IsEmpty)
        {
            var index = remaining.IndexOf(separator);
            var item = index == -1 ? remaining : remaining.Slice(0, index);
            if (item.Trim().SequenceEqual(address.AsSpan()))
                return true;

            // No separator left means the last item was just checked.
            if (index == -1)
                break;

            remaining = remaining.Slice(index + 1);
        }

        return false;
    }

    /// <summary>
    /// Simple data holder for a network adapter configuration row.
    /// </summary>
    protected class NetworkAdapterInfo
    {
        public string MACAddress { get; set; }

        public string IPAddress { get; set; }

        public string DefaultIPGateway { get; set; }

        public bool NetEnabled { get; set; }

        public bool IPEnabled { get; set; }
    }
}
