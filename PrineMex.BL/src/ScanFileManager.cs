/*
 * Pulls pending asset scan files for one relay from the configuration service in batches, hands
 * each file to the agent scan queue, and deletes each batch from the service afterwards.
 * ProcessScans repeats fetch, handle and delete until the service returns an empty batch or memory
 * runs low. HandleScanFile isolates per-file failures so that one bad file does not stop the rest.
 * The trace-logging flag is captured once at construction.
 */
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.Utilities.Exceptions;
using PrineMex.BL.Echo;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.IBL.Echo;
using PrineMex.IBL.Helper;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;

namespace PrineMex.BL
{
    /// <summary>
    /// Manages the handling of scan files
    /// </summary>
    public class ScanFileManager : IScanFileManager
    {
        private readonly IEchoConfigurationServiceAgentFactory _serviceAgentFactory;
        private readonly IScanConfig scanConfig;
        private readonly ISystemInfoHelper _systemInfoHelper;
        private readonly IAgentScanQueueManager _agentScanQueueManager;
        /// <summary>
        /// Evaluated once in the constructor, so later changes to the log level do not affect this
        /// instance.
        /// </summary>
        private readonly bool debugLogEnabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScanFileManager"/> class.
        /// </summary>
        /// <param name="serviceAgentFactory">The service agent factory.</param>
        /// <param name="scanConfig">The scan configuration.</param>
        /// <param name="systemInfoHelper">The system info helper.</param>
        /// <param name="agentScanQueueManager">The agent scan queue manager.</param>
        public ScanFileManager(IEchoConfigurationServiceAgentFactory serviceAgentFactory, IScanConfig scanConfig, ISystemInfoHelper systemInfoHelper, IAgentScanQueueManager agentScanQueueManager)
        {
            _serviceAgentFactory = serviceAgentFactory??throw new ArgumentNullException(nameof(serviceAgentFactory));
            this.scanConfig = scanConfig??throw new ArgumentNullException(nameof(scanConfig));
            _systemInfoHelper = systemInfoHelper??throw new ArgumentNullException(nameof(systemInfoHelper));
            _agentScanQueueManager = agentScanQueueManager;
            debugLogEnabled = Logger.ShouldBeLogged(LogSection.Echo, LogLevel.Trace);
        }

        /// <summary>
        /// Processes all scan files
        /// </summary>
        /// <param name="relayKey"></param>
        /// <param name="aboveAssetLimit"></param>
        public void ProcessScans(Guid relayKey, bool aboveAssetLimit)
        {
            if (debugLogEnabled)
            {
                Logger.LogSection(LogSection.Echo, LogLevel.Trace, "Start processing scan files.");
            }

            try
            {
                using IEchoConfigurationServiceAgent configurationServiceAgent = _serviceAgentFactory.Create(scanConfig.TsysAsServersCache.ThisServer,
                                                                                    scanConfig.CredentialEncryption);

                bool memoryAvailable = true;
                var list = configurationServiceAgent.GetAssetData(relayKey);
                
                if (debugLogEnabled)
                {
                    Logger.LogSection(LogSection.Echo, LogLevel.Trace, (list?.Count ?? 0) + " asset scan files received.");
                }
                
                // A null or empty batch ends the loop, as does low memory.
                while (list is { Count: > 0 } && memoryAvailable)
                {
                    // Above the asset limit, files are not handled but are still deleted below, so
                    // they are discarded.
                    if (!aboveAssetLimit)
                    {
                        HandleScanFile(list);
                    }

                    // Every id in the batch is deleted, including files whose handling failed,
                    // because HandleScanFile logs and swallows per-file exceptions.
                    var assetScanIds = list.Select(assetScan => assetScan.AssetId).ToList();
                    configurationServiceAgent.DeleteAssetScanData(relayKey, assetScanIds);
                    
                    // Memory is checked only after a batch is deleted; when it is low the loop
                    // exits, and unfetched files stay on the service for a later call.
                    memoryAvailable = _systemInfoHelper.IsEnoughMemoryAvailable(Logger.Info);
                    if (memoryAvailable)
                    {
                        list = configurationServiceAgent.GetAssetData(relayKey);
                    }
                    else
                    {
                        Logger.Warn("Low memory; processing will be resumed once more memory is available");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to process scan files", ex);
                // Rethrown after logging; a batch interrupted before DeleteAssetScanData stays on
                // the service.
                throw;
            }
        }

        /// <summary>
        /// Handles the given scan files
        /// </summary>
        public void HandleScanFile(List<AssetScan> scans)
        {
            // Files are handed over in list order, each tagged with the file source and its own
            // scan date.
            foreach (var assetScan in scans)
            {
                try
                {
                    if (debugLogEnabled)
                    {
                        Logger.LogSection(LogSection.Echo, LogLevel.Trace, "ServiceHandleNewDalteLorScanFile running... ");
                    }
                    
                    _agentScanQueueManager.HandleNewDalteLorScanFile(assetScan.Content, assetScan.AssetId, DalteLorScanSource.File, assetScan.ScanDate);
                }
                catch (Exception ex) // to protect the scan file handling thread
                {
                    // Logs the asset id and moves on to the next file.
                    Logger.Error($"ServiceHandleNewDalteLorScanFile failed for asset {assetScan.AssetId}", ex);
                }
            }
        }
    }
}
