/*
 * Imports the files the import job collects: each method reads a whole file, deserializes it with
 * Json.NET into the domain type for its source, and passes the result to that source's manager to
 * be saved. A null deserialization result saves nothing and is logged at debug level, and the
 * method then returns normally, so the caller treats the file as done. Exchange imports also find
 * or create the asset the server belongs to before saving, and the Exchange and AirWatch paths
 * open a database context that is disposed before the method returns. Exceptions are not caught
 * here and reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Exchange;
using PrineMex.Domain.Sccm;
using PrineMex.IBL;
using PrineMex.IBL.AirWatch;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using Newtonsoft.Json;
using AirWatchDevice = PrineMex.Domain.AirWatch.AirWatchDevice;

namespace PrineMex.BL
{
    [System.CLSCompliant(false)]
    public class JsonImportManager : IJsonImportManager
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IDateTimeService _dateTimeService;
        private readonly IAssetRepository _assetRepository;
        private readonly ISccmScanningManager _sccmScanningManager;
        private readonly IExchangeManager _exchangeManager;

        private readonly IChromeOsManager _chromeOsManager;

        private readonly IAirWatchManager _airWatchManager;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException.
        /// </summary>
        public JsonImportManager(IDbContextFactory dbContextFactory, IDateTimeService dateTimeService, IAssetRepository assetRepository, ISccmScanningManager sccmScanningManager, IExchangeManager exchangeManager, IChromeOsManager chromeOsManager, IAirWatchManager airWatchManager)
        {
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _sccmScanningManager = sccmScanningManager ?? throw new ArgumentNullException(nameof(sccmScanningManager));
            _exchangeManager = exchangeManager ?? throw new ArgumentNullException(nameof(exchangeManager));
            _chromeOsManager = chromeOsManager ?? throw new ArgumentNullException(nameof(chromeOsManager));
            _airWatchManager = airWatchManager ?? throw new ArgumentNullException(nameof(airWatchManager));
        }

        public void ImportSccmFile(string filePath)
        {
            // ReadAllText loads the whole file at once, and a malformed document makes
            // DeserializeObject throw, which the caller handles.
            var sccmServer = JsonConvert.DeserializeObject<SccmServer>(File.ReadAllText(filePath));
            // Saving it to the database will create an asset.
            if(sccmServer != null)
            {
                // The server is wrapped in a new SccmScanResult because SaveScanResult takes a
                // scan result rather than a bare server.
                var sccmScanResult = new SccmScanResult { SccmServer = sccmServer };
                _sccmScanningManager.SaveScanResult(sccmScanResult);
                Logger.LogSection(LogSection.ImportSccm, LogLevel.Debug, $"File {Path.GetFileName(filePath)} imported successfully", Logging.LoggingType.Console);
            }
            else
            {
                Logger.LogSection(LogSection.ImportSccm, LogLevel.Debug, $"File {Path.GetFileName(filePath)} trimmed and imported.", Logging.LoggingType.Console);
            }
        }

        public void ImportExchangeFile(string filePath)
        {
            var exchange = JsonConvert.DeserializeObject<ExchangeScanResult>(File.ReadAllText(filePath));

            if(exchange == null)
            {
                Logger.LogSection(LogSection.ImportExchange, LogLevel.Debug, $"File {Path.GetFileName(filePath)} trimmed and imported.", Logging.LoggingType.Console);
                return;
            }

            // The asset key is the server's Guid as a string. If the file has no Server, this line
            // throws NullReferenceException to the caller.
            exchange.AssetUnique = exchange.Server.Guid.ToString();
            using(IDbContext context = _dbContextFactory.Create())
            {
                try
                {
                    //Find the Exchange Server
                    var assetExisting = _assetRepository.FirstOrDefault(x => x.AssetUnique.Equals(exchange.AssetUnique), context);

                    // When no asset matches the key, a new one is built with an unknown type, a
                    // location ID of -1, and one custom record in the Offline state. First-seen,
                    // last-tried, last-seen and last-changed are all set to the same service time.
                    if(assetExisting == null)
                    {
                        DateTime now = _dateTimeService.GetServiceDateTime();
                        assetExisting = new Domain.Asset
                        {
                            AssetUnique = exchange.AssetUnique,
                            AssetName = exchange.Server.Identity,
                            Assettype = AssetTypes.unknown,
                            LastChanged = now,
                            LocationID = -1,
                            AssetCustom = new List<AssetCustom>() { new AssetCustom { State = (int)Domain.Enums.State.Offline } },
                            Firstseen = now,
                            Lasttried = now,
                            Lastseen = now,
                            ManualMAC = false
                        };
                        // The asset returned by AddOrUpdateAndSave replaces the local one so that
                        // its Id is available. The server has to be linked to that asset before
                        // the Exchange save.
                        assetExisting = _assetRepository.AddOrUpdateAndSave(assetExisting, context);
                    }

                    exchange.Server.AssetId = assetExisting.Id;

                    //Remove the Many To Many Relationships
                    foreach(var group in exchange.Server.Groups)
                    {
                        // Both member collections of each group are emptied; the users' own
                        // membership lists are cleared next.
                        group.GroupMembers.Clear();
                        group.ChildGroupMembers.Clear();
                    }

                    foreach(var user in exchange.Server.Users)
                    {
                        user.GroupMembers.Clear();
                    }

                    // Users reached through licenses are cleared separately, because Json.NET
                    // deserializes them as objects distinct from the server's Users list.
                    foreach(ExchangeLicense license in exchange.Server.Licenses)
                    {
                        foreach(var user in license.Users)
                        {
                            user.GroupMembers.Clear();
                        }
                    }

                    // Save runs in the same context as the asset lookup and creation, so all three
                    // steps share one unit of work.
                    _exchangeManager.Save(exchange, context);
                }
                finally
                {
                    context?.Dispose();
                }
            }

            // This line is reached only if nothing above threw, so success is never logged for a
            // failed save.
            Logger.LogSection(LogSection.ImportExchange, LogLevel.Debug, $"File {Path.GetFileName(filePath)} imported successfully", Logging.LoggingType.Console);
        }

        public void ImportChromeOsFile(string filePath)
        {
            var chromeOsList = JsonConvert.DeserializeObject<List<Domain.ChromeOs.ChromeOs>>(File.ReadAllText(filePath));

            if(chromeOsList != null)
            {
                // The single list is wrapped as one batch because SaveChromeOsDevices takes a list
                // of lists; unlike the Exchange and AirWatch paths, no context is passed in.
                _chromeOsManager.SaveChromeOsDevices(new List<List<Domain.ChromeOs.ChromeOs>> { chromeOsList });
                Logger.LogSection(LogSection.ImportChromeOs, LogLevel.Debug, $"File {Path.GetFileName(filePath)} imported successfully", Logging.LoggingType.Console);
            }
            else
            {
                Logger.LogSection(LogSection.ImportChromeOs, LogLevel.Debug, $"File {Path.GetFileName(filePath)} trimmed and imported.", Logging.LoggingType.Console);
            }
        }

        public void ImportAirWatchFile(string filePath)
        {
            var orgGroupList = JsonConvert.DeserializeObject<List<AirWatchOrganizationGroup>>(File.ReadAllText(filePath));

            if(orgGroupList != null)
            {
                // The context lives only for this save and is disposed before the success message
                // is logged.
                using(IDbContext context = _dbContextFactory.Create())
                {
                    _airWatchManager.SaveAirWatchOrganizationGroups(orgGroupList, context);
                }

                Logger.LogSection(LogSection.ImportAirWatch, LogLevel.Debug, $"File {Path.GetFileName(filePath)} imported successfully", Logging.LoggingType.Console);
            }
            else
            {
                Logger.LogSection(LogSection.ImportAirWatch, LogLevel.Debug, $"File {Path.GetFileName(filePath)} trimmed and imported.", Logging.LoggingType.Console);
            }
        }
    }
}
