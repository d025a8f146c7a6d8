/*
 * Records a computer found through Active Directory as an asset, reusing an existing asset where
 * one matches. AddNonWindowsComputer looks the asset up in three steps. If all three fail, it
 * builds a fully populated new asset; otherwise it updates only the domain and scan-source flags
 * of the one it found. Either way the asset is saved through the repository with the caller's
 * context, and its Id is returned. Location and scan-server values come from the injected scan
 * configuration, and timestamps come from the date-time service.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.Queryable;
using PrineMex.Domain;
using PrineMex.Domain.Constants;
using PrineMex.IBL.ActiveDirectory;
using PrineMex.IDL;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpAddresses;
using System;
using System.Linq;

namespace PrineMex.BL.ActiveDirectory
{
    public class AdComputerManager : IAdComputerManager
    {
        private readonly IAssetRepository _assetRepo;
        private readonly IScanConfig _scanConfig;
        private readonly IDateTimeService _dateTimeService;

        public AdComputerManager(
            IAssetRepository assetRepository,
            IScanConfig scanConfig,
            IDateTimeService dateTimeService)
        {
            _assetRepo = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public int AddNonWindowsComputer(string ipAddress, string macAddress, string name, string domain, IDbContext context)
        {
            // One database time is read up front, so every timestamp on a new asset (first seen,
            // last seen, tried, saved, changed and scheduled) is the same.
            var datetime = _dateTimeService.GetDatabaseDateTime();

            // Try to find by mac address first, but fallback on ip address
            Asset computer = null;
            
            if (!string.IsNullOrEmpty(macAddress))
                computer = _assetRepo.GetAssetByAssetUnique(macAddress, context);

            // IP-keyed assets store the address plus the IP-address format suffix as their unique
            // key, so a bare IP would not match here. The third lookup searches the stored IP
            // address field instead.
            if (computer == null && !string.IsNullOrEmpty(ipAddress))
                computer = _assetRepo.GetAssetByAssetUnique(ipAddress + AssetConstants.GetAssetUniqueFormatSuffix(AssetConstants.AssetUniqueFormat.IpAddress), context);

            if (computer == null)
                computer = _assetRepo.GetAssetsByIpAddress(ipAddress, context).FirstOrDefault();

            // If no asset is found, create the asset
            if (computer == null)
            {
                // The unique key prefers the MAC. With no MAC but an IP, it becomes the IP plus
                // the IP-address suffix, and with neither it is a random GUID. Without an IP, the
                // asset gets null IP values and LocationID -1.
                computer = new Asset
                {
                    AssetName = name,
                    AssetUnique = !string.IsNullOrEmpty(macAddress)
                            ? macAddress
                            : string.IsNullOrEmpty(macAddress) && string.IsNullOrEmpty(ipAddress)
                              ? Guid.NewGuid().ToString()
                              : ipAddress + AssetConstants.GetAssetUniqueFormatSuffix(AssetConstants.AssetUniqueFormat.IpAddress),
                    IPAddress = string.IsNullOrEmpty(ipAddress) ? null : ipAddress,
                    IPNumeric = string.IsNullOrEmpty(ipAddress) ? null : IpTools.IPtoIPnumeric(ipAddress),
                    LocationID = string.IsNullOrEmpty(ipAddress) ? -1 : _scanConfig.TsysIPLocations.GetLocationIdForIp(ipAddress),
                    Assettype = AssetTypes.Computer,
                    Domain = domain,
                    Description = string.Empty,
                    AssetTypeLock = false,
                    AssetCustom = new() { new AssetCustom { State = CustomState.NotCustomized } },
                    Mac = macAddress,
                    ManualMAC = false,
                    Firstseen = datetime,
                    Lastseen = datetime,
                    Lasttried = datetime,
                    LastSaved = datetime,
                    LastChanged = datetime,
                    Scanserver = _scanConfig.ThisServer,
                    ServiceVersion = _scanConfig.ServiceVersion,
                    ScannedBy = Domain.Enums.ScannedBy.ActiveDirectory,
                    LastScheduled = datetime
                };
            }
            else
            {
                // An existing asset keeps its other fields. The OR adds the Active Directory flag
                // and keeps any scan sources that were already set.
                computer.Domain = domain;
                computer.ScannedBy |= Domain.Enums.ScannedBy.ActiveDirectory;
            }

            _assetRepo.AddOrUpdateAndSave(computer, context);

            // The Id is read only after AddOrUpdateAndSave has run, for both new and existing
            // assets.
            return computer.Id;
        }
    }
}
