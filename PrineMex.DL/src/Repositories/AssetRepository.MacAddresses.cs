/*
 * Looks up assets by MAC address, serial number or IP address. Each method wraps the passed
 * context in a ContextManager with DbContextFactory, queries the asset DbSet and returns its
 * result inside that using block. MAC matching always checks both the asset's own Mac column and
 * its AssetMacAddresses records. Case handling differs by method: the lookup and existence checks
 * lowercase the input, while GetAssetsByMacAddress uppercases it.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    /// <summary>
    /// Repository object for the PrineMex.Domain.Asset object
    /// </summary>
    public partial class AssetRepository : RepositoryBase<Asset>, IAssetRepository
    {

        /// <summary>
        /// Gets the asset by mac address.
        /// </summary>
        /// <param name="macAddress">The mac address.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        public Asset GetAssetByMacAddressAndSerialNumber(string macAddress, string serialNumber, IDbContext context, bool disableTracking = false)
        {
            // Both values are required, so a blank MAC or serial number returns null without
            // opening a context.
            if (string.IsNullOrWhiteSpace(macAddress) || string.IsNullOrWhiteSpace(serialNumber))
                return null;

            // The inputs are lowered here and the columns are lowered in the query, so "AA:BB"
            // matches a stored "aa:bb".
            macAddress = macAddress.ToLowerInvariant();
            serialNumber = serialNumber.ToLowerInvariant();
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // With disableTracking set, entities come back through AsNoTracking, so the
                // context does not track them.
                var dataSet = disableTracking ? GetDbSet(contextManager.Context).AsNoTracking() : GetDbSet(contextManager.Context);
                // An asset matches only if the MAC is on the asset itself or in any of its
                // AssetMacAddresses records, and some AssetCustom entry has the serial number. The
                // Include calls load those collections and Operatingsystems with the asset. Only
                // the first match is returned.
                var result = dataSet.Include(a => a.AssetMacAddresses).Include(a => a.SnmpInfos).Include(a => a.AssetCustom).Include(a => a.Operatingsystems).FirstOrDefault(a => (a.Mac.ToLower() == macAddress || a.AssetMacAddresses.Any(am => am.Mac.ToLower() == macAddress)) && a.AssetCustom.Any(ac => ac.Serialnumber.ToLower() == serialNumber));
                if (result != null)
                {
                    // Null collections are replaced with empty lists, so callers can iterate a
                    // found asset without null checks.
                    if (result.AssetMacAddresses == null)
                        result.AssetMacAddresses = new List<AssetMacAddress>();
                    if (result.SnmpInfos == null)
                        result.SnmpInfos = new List<SnmpInfo>();
                    if (result.Operatingsystems == null)
                        result.Operatingsystems = new List<PrineMex.Domain.OperatingSystem>();
                }
                return result;
            }
        }


        /// <summary>
        /// Gets Assets by the specified MacAddress.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="macAddress">The mac address.</param>
        /// <returns></returns>
        public IList<Asset> GetAssetsByMacAddress(string macAddress, IDbContext context)
        {
            // A null or empty MAC yields an empty list, not null. Unlike the lookup above,
            // whitespace is not rejected here.
            if (string.IsNullOrEmpty(macAddress))
                return new List<Asset>();

            // Here the input is uppercased and the columns are compared without lowering them.
            macAddress = macAddress.ToUpperInvariant();

            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                var dataSet = GetDbSet(contextManager.Context);
                // ToList runs the query before the ContextManager is disposed at the end of the
                // using block.
                var assets = dataSet.Include(a => a.AssetMacAddresses)
                                    .Where(a => a.Mac == macAddress || a.AssetMacAddresses.Any(am => am.Mac == macAddress)).ToList();

                foreach (var asset in assets)
                {
                    if (asset.AssetMacAddresses == null)
                        asset.AssetMacAddresses = new List<AssetMacAddress>();
                }

                return assets;
            }
        }


        /// <summary>
        /// Checks if any Asset exists for the specified MacAddress.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="macAddress">The mac address.</param>
        /// <returns></returns>
        public bool DoesAnyAssetExistsForMacAddress(string macAddress, IDbContext context)
        {
            // A null or empty MAC returns false without opening a context.
            if (!string.IsNullOrEmpty(macAddress))
            {
                using (var contextManager = new ContextManager(DbContextFactory, context))
                {
                    macAddress = macAddress.ToLowerInvariant();

                    var dataset = GetDbSet(contextManager.Context);
                    // This is true if any asset has the MAC, ignoring case, either in Mac or in an
                    // AssetMacAddresses record.
                    var any = dataset.Any(a => a.Mac.ToLower() == macAddress || a.AssetMacAddresses.Any(m => m.Mac.ToLower() == macAddress));

                    return any;
                }
            }
            else
                return false;
        }


        /// <summary>
        /// Checks if any Asset exists for the specified IpAddresses.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="ipAddresses">The ip addresses list.</param>
        /// <returns></returns>
        public bool DoesAnyAssetExistsForIpAddresses(IDbContext context, params string[] ipAddresses)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Blank entries are dropped. If none remain, the Any call below is false.
                var addresses = ipAddresses.Where(a => !string.IsNullOrWhiteSpace(a));
                var dataset = GetDbSet(contextManager.Context);
                // This is true when any asset's IPAddress equals any remaining address, ignoring
                // case on both sides.
                var any = dataset.Any(a => addresses.Any(ip => a.IPAddress.ToLower() == ip.ToLower()));

                return any;
            }
        }
    }
}
