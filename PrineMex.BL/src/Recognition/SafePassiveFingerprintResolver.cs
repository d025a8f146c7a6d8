/*
 * Maps MAC address strings to asset ids, keeping only the addresses that the repository ties to
 * exactly one asset. Before the lookup it drops blank entries and entries matching the scan
 * config's blacklist filter, and it removes duplicates without regard to case. The repository
 * therefore receives each address once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.IBL;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using Ralvorix.EF.Toolkit;

namespace PrineMex.BL.Recognition;

[CLSCompliant(false)]
public class SafePassiveFingerprintResolver : ISafePassiveFingerprintResolver
{
    
    private readonly IAssetMacAddressRepository _assetMacAddressRepository;
    private readonly IScanConfig _scanConfig;

    public SafePassiveFingerprintResolver(IAssetMacAddressRepository assetMacAddressRepository, IScanConfig scanConfig)
    {
        _assetMacAddressRepository = assetMacAddressRepository ?? throw new ArgumentNullException(nameof(assetMacAddressRepository));
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
    }

    public IDictionary<string, int> ResolveUniqueAssetIds(IEnumerable<string> macs, IDbContext context)
    {
        // Keys compare without regard to case, so callers can look up a MAC in any letter case.
        var result = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        if (macs == null)
        {
            return result;
        }

        // A null blacklist filter lets every non-blank address through. The filter is tested
        // against each string exactly as supplied.
        var blackListFilter = _scanConfig.MacAddressBlackListFilter;
        var normalizedMacs = macs.Where(mac => !string.IsNullOrWhiteSpace(mac))
            .Where(mac => blackListFilter == null || !blackListFilter.IsMatch(mac))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
        // When nothing survives the filtering, the repository is not queried.
        if (normalizedMacs.Count == 0)
        {
            return result;
        }

        foreach (var (mac, assetIds) in _assetMacAddressRepository.GetAssetIdsByMacAddresses(normalizedMacs, context))
        {
            // A MAC shared by several assets is left out, as is one with a null or empty id list.
            // For example, ids [5] give result[mac] = 5, while [5, 7] add nothing.
            if (assetIds != null && assetIds.Count == 1)
            {
                result[mac] = assetIds[0];
            }
        }

        return result;
    }
}
