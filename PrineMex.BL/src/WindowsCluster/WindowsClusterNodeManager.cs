/*
 * Links scanned Windows cluster data to assets and stores it. ScanAndSaveWindowsClusterNodeOfAsset
 * is the main path: it loads or creates the node record for an asset, takes the cluster from the
 * caller or from a WMI scan, and swaps in the stored cluster with the same FQDN. When Hyper-V
 * scanning is allowed it merges every cluster node with the assets of the domain; otherwise it
 * saves a reduced node that holds only the asset id. Both save paths log and swallow write errors.
 * The remaining public methods pass straight through to the node repository or the WMI manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Ralvorix.EF.Toolkit;
using Ralvorix.Scanning.Wmi;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IBL;
using PrineMex.IBL.WindowsCluster;
using PrineMex.IDL.WindowsCluster;
using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.BL.WindowsCluster
{
    public class WindowsClusterNodeManager : IWindowsClusterNodeManager
    {
        private readonly IWindowsClusterNodeRepository  _WindowsClusterNodeRepository;
        private readonly IDbContextFactory              _DbContextFactory;
        private readonly IWmiWindowsClusterNodeManager  _WmiWindowsClusterNodeManager;
        private readonly IWindowsClusterManager         _WindowsClusterManager;
        private readonly IAssetManager                  _AssetManager;
        /// <summary>
        /// Source of every LastChanged stamp written here, so nodes get database time rather than
        /// local machine time.
        /// </summary>
        private readonly IDateTimeService               _DateTimeService;

        /// <summary>
        /// All six dependencies are required; any null argument throws ArgumentNullException.
        /// </summary>
        public WindowsClusterNodeManager(IWindowsClusterNodeRepository  windowsClusterNodeRepository,
                                         IWmiWindowsClusterNodeManager  wmiWindowsClusterNodeManager,
                                         IWindowsClusterManager         windowsClusterManager,
                                         IDbContextFactory              dbContextFactory,
                                         IAssetManager                  assetManager,
                                         IDateTimeService               dateTimeService)
        {
            _WindowsClusterNodeRepository   = windowsClusterNodeRepository ?? throw new ArgumentNullException(nameof(windowsClusterNodeRepository));
            _DbContextFactory               = dbContextFactory             ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _WmiWindowsClusterNodeManager   = wmiWindowsClusterNodeManager ?? throw new ArgumentNullException(nameof(wmiWindowsClusterNodeManager));
            _WindowsClusterManager          = windowsClusterManager        ?? throw new ArgumentNullException(nameof(windowsClusterManager));
            _AssetManager                   = assetManager                 ?? throw new ArgumentNullException(nameof(assetManager));
            _DateTimeService                = dateTimeService              ?? throw new ArgumentNullException(nameof(dateTimeService));
        }
        
        /// <summary>
        /// Stamps the node, then adds or updates it through the repository, which also saves. This
        /// method calls no SaveChanges of its own, and the node must not be null, because the
        /// LastChanged assignment runs before the try block.
        /// </summary>
        public void AddOrUpdateWindowsClusterNode(WindowsClusterNode windowsClusterNode, IDbContext dbContext)
        {
            using var dbManager = new ContextManager(_DbContextFactory, dbContext);
            
            // Set before the repository call so that the stored row carries the new timestamp.
            windowsClusterNode.LastChanged = _DateTimeService.GetDatabaseDateTime();
            try
            {
                _WindowsClusterNodeRepository.AddOrUpdateAndSave(windowsClusterNode, dbManager.Context);
            }
            catch (Exception ex)
            {
                // The failure is only logged, with the asset, the cluster and the log-collection
                // counts, so callers keep going; every access is null-conditional so that building
                // the message cannot throw.
                string message = $"Error while trying to add/update WindowsClusterNode. Exception: {ex.Message}  WindowsClusterNode: {windowsClusterNode?.Asset?.AssetUnique}, {windowsClusterNode?.AssetId}," +
                                 $" {windowsClusterNode?.LastChanged}, ClusterNodes: {windowsClusterNode?.WindowsCluster?.ClusterNodes?.Count}, {windowsClusterNode?.WindowsCluster?.Fqdn}, {windowsClusterNode?.WindowsCluster?.Name}, {windowsClusterNode?.WindowsCluster?.IpAddress}," +
                                 $" DestLogs: {windowsClusterNode?.WindowsClusterNodeDestinationClusterLogs?.Count}, ScannedLogs: {windowsClusterNode?.WindowsClusterNodeScannedClusterLogs?.Count}, SourceLogs: {windowsClusterNode?.WindowsClusterNodeSourceClusterLogs?.Count}";
                Logger.LogSection(LogSection.DataAccess, LogLevel.ERROR, message, LoggingType.Database);
            }
        }
        
        /// <summary>
        /// Entry point for one asset's scan. It returns without saving anything when there is no
        /// cluster, either because none was passed in or because scope and connectionOptions were
        /// not both supplied, or because the WMI scan returned null.
        /// </summary>
        public void ScanAndSaveWindowsClusterNodeOfAsset(int assetId, bool isHyperVScanningAllowed, string domain, ManagementScope? scope = null, ConnectionOptions? connectionOptions = null, PrineMex.Domain.WindowsCluster.WindowsCluster? clusterParameter = null, IDbContext? context = null)
        {
            using var dbManager = new ContextManager(_DbContextFactory, context);
            
            // Reuses the asset's stored node when one exists; otherwise it starts a new node that
            // carries only the asset id.
            WindowsClusterNode windowsClusterNode = GetWindowsClusterNodeByAssetId(assetId, dbManager.Context) ?? new WindowsClusterNode()
                                                                                                                 {
                                                                                                                     AssetId = assetId
                                                                                                                 };
            PrineMex.Domain.WindowsCluster.WindowsCluster? windowsCluster = clusterParameter;
            
            // A caller-supplied cluster always wins; WMI is queried only when no cluster was
            // passed and both connection objects are present.
            if (clusterParameter is null && scope is not null && connectionOptions is not null)
                windowsCluster = ScanWindowsCluster(scope, connectionOptions);
            
            if (windowsCluster is null) return;
            
            windowsClusterNode.WindowsCluster = windowsCluster;
            
            // The match is by FQDN alone, so a rescan of the same cluster finds the row that was
            // stored earlier.
            PrineMex.Domain.WindowsCluster.WindowsCluster? windowsClusterInDatabase = _WindowsClusterManager.GetWindowsClusterByFqdn(windowsCluster.Fqdn, dbManager.Context);
            
            // Points the node at the tracked database entity and its Id instead of the freshly
            // scanned object, and copies the scanned FQDN and name onto it, so saving updates the
            // existing cluster row rather than inserting a second cluster with the same FQDN.
            if (windowsClusterInDatabase is not null)
            {
                windowsClusterInDatabase.Fqdn = windowsCluster.Fqdn;
                windowsClusterInDatabase.Name = windowsCluster.Name;
                windowsClusterNode.WindowsCluster = windowsClusterInDatabase;
                windowsClusterNode.WindowsClusterId = windowsClusterInDatabase.Id;
            }
            
            // The Hyper-V path saves through the cluster and its node list and never passes
            // windowsClusterNode itself. The other path saves only a reduced copy of the node,
            // passing false to AddOrUpdateNode.
            if (isHyperVScanningAllowed)
                AddOrUpdateNodes(windowsClusterInDatabase, windowsCluster, domain, dbManager.Context);
            else
                AddOrUpdateNode(windowsClusterNode, dbManager.Context, false);
            
            // Stamped after the branch, so the loaded or created node gets its time only through
            // the final SaveChanges.
            windowsClusterNode.LastChanged = _DateTimeService.GetDatabaseDateTime();
            
            dbManager.SaveChanges();
        }

        /// <summary>
        /// If we have a local cluster in the database that isn't yet in our scanned cluster we need to add it to our scanned cluster.
        /// This way we can make sure that for all nodes in the cluster we can make the link between the asset and the lscache cluster node.
        /// If we don't do this, we might have one of them in our database that has no link to the lscache cluster node and therefor won't be shown on
        /// hyper-v node pages
        /// </summary>
        /// <param name="databaseCluster">Cluster that was scanned previously and exists in the database</param>
        /// <param name="scannedCluster">Cluster that was just scanned</param>
        private void AddOrUpdateNodes(PrineMex.Domain.WindowsCluster.WindowsCluster? databaseCluster, PrineMex.Domain.WindowsCluster.WindowsCluster scannedCluster, string domain, IDbContext context)
        {
            // Wrapping the caller's context gives every asset lookup and the final cluster save
            // here the same dbManager.Context.
            using var dbManager = new ContextManager(_DbContextFactory, context);
            
            PrineMex.Domain.WindowsCluster.WindowsCluster? clusterToSave = null;

            if (databaseCluster is not null)
            {
                foreach (WindowsClusterNode node in databaseCluster.ClusterNodes)
                {
                    // Nodes saved without a name get it back from their asset, so the
                    // case-insensitive name comparison below can match them against scanned nodes.
                    if (string.IsNullOrEmpty(node.AssetName))
                        if (node.AssetId.HasValue)
                            node.AssetName = _AssetManager.GetAsset(node.AssetId.Value, dbManager.Context).AssetName;
                }
                
                foreach (WindowsClusterNode databaseClusterNode in scannedCluster.ClusterNodes)
                {
                    // Adds scanned nodes whose name is not yet on the stored cluster, ignoring
                    // case. Example: stored HV01 and HV02, scanned hv02 and HV03, so only HV03 is
                    // added, as a new node that has just its AssetName.
                    if (databaseCluster.ClusterNodes.All(winNode => !string.Equals(winNode.AssetName, databaseClusterNode.AssetName, StringComparison.InvariantCultureIgnoreCase)))
                        databaseCluster.ClusterNodes.Add(new WindowsClusterNode()
                                                         {
                                                             AssetName = databaseClusterNode.AssetName
                                                         });
                }

                // With a stored cluster the merged stored entity is saved; with none, the scanned
                // cluster is saved as it came from the scan.
                clusterToSave = databaseCluster;
            }
            else
                clusterToSave = scannedCluster;
            
            // Read once, so every node in this save gets the same LastChanged value.
            DateTime scanDateTime = _DateTimeService.GetDatabaseDateTime();
            
            foreach (WindowsClusterNode databaseClusterNode in clusterToSave.ClusterNodes)
            {
                // Only nodes with no linked asset are looked up by name within the domain; when no
                // asset matches, the node stays unlinked but is still saved.
                if (!databaseClusterNode.AssetId.HasValue)
                {
                    PrineMex.Domain.Asset? asset = _AssetManager.GetAssetByAssetNameInDomain(databaseClusterNode.AssetName, domain, dbManager.Context);
                    if (asset is not null)
                    {
                        databaseClusterNode.AssetId = asset.Id;
                        databaseClusterNode.Asset   = asset;
                    }
                }
                
                databaseClusterNode.LastChanged = scanDateTime;
            }
            
            // Saves through the cluster manager, which logs and swallows write errors and then
            // saves the context.
            _WindowsClusterManager.AddOrUpdateAndSave(clusterToSave, dbManager.Context);
        }
        
        /// <summary>
        /// A null node is silently skipped. The flag is false from the only call here, so the node
        /// that gets saved is always the reduced copy.
        /// </summary>
        private void AddOrUpdateNode(WindowsClusterNode? windowsClusterNode, IDbContext context, bool isHyperVScanningAllowed)
        {
            if (windowsClusterNode is null) return;
            
            if (!isHyperVScanningAllowed) windowsClusterNode = ReduceHyperVInfo(windowsClusterNode);
            
            AddOrUpdateWindowsClusterNode(windowsClusterNode, context);
        }

        /// <summary>
        /// Builds a new node that copies only AssetId; the cluster link, logs and timestamps are
        /// left at their defaults, and the input node is not changed.
        /// </summary>
        public WindowsClusterNode ReduceHyperVInfo(WindowsClusterNode windowsClusterNode)
        {
            WindowsClusterNode reducedWindowsClusterNode = new WindowsClusterNode()
                                                           {
                                                               AssetId         = windowsClusterNode.AssetId
                                                           };
            
            return reducedWindowsClusterNode;
        }
        
        /// <summary>
        /// Returns null when the asset has no node, which ScanAndSaveWindowsClusterNodeOfAsset
        /// treats as a reason to create one.
        /// </summary>
        public WindowsClusterNode? GetWindowsClusterNodeByAssetId(int assetId, IDbContext context)
        {
            return _WindowsClusterNodeRepository.GetWindowsClusterNodeByAssetId(assetId, context);
        }
        
        /// <summary>
        /// Returns null when WMI yields no cluster, which makes
        /// ScanAndSaveWindowsClusterNodeOfAsset stop without saving.
        /// </summary>
        public PrineMex.Domain.WindowsCluster.WindowsCluster? ScanWindowsCluster(ManagementScope scope, ConnectionOptions connectionOptions)
        {
            return _WmiWindowsClusterNodeManager.GetWindowsCluster(scope, connectionOptions);
        }

        /// <summary>
        /// Copies the whole node set into a new list.
        /// </summary>
        public List<WindowsClusterNode> GetAll(IDbContext context)
        {
            return _WindowsClusterNodeRepository.GetDbSet(context).ToList();
        }
        
        /// <summary>
        /// Pass-through to the repository for the given asset ids.
        /// </summary>
        public void UnlinkWindowsClusterNodesByAssetIds(List<int> assetIds, IDbContext context)
        {
            _WindowsClusterNodeRepository.UnlinkWindowsClusterNodesByAssetIds(assetIds, context);
        }
        
        public List<int> GetWindowsClusterNodeIdsByAssetIds(List<int> assetIds, IDbContext context)
        {
            return _WindowsClusterNodeRepository.GetWindowsClusterNodeIdsByAssetIds(assetIds, context);
        }

        /// <summary>
        /// Pass-through; the repository call's name says it also saves.
        /// </summary>
        public void RemoveByWindowsClusterIdAndSave(int windowsClusterId, IDbContext context)
        {
            _WindowsClusterNodeRepository.RemoveByWindowsClusterIdAndSave(windowsClusterId, context);
        }
        
        /// <summary>
        /// Pass-through that moves node rows from oldAssetId to newAssetId in the repository.
        /// </summary>
        public void UpdateAssetId(int oldAssetId, int newAssetId, IDbContext context)
        {
            _WindowsClusterNodeRepository.UpdateAssetId(oldAssetId, newAssetId, context);
        }
    }
}
