using PrineMex.Domain.Echo;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.Logging;
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace PrineMex.BL.Echo
{
    /// <summary>
    /// Keeps the agents' scans until they are processed: each is written to the AgentScans folder beside the
    /// service (the file's time is the scan's) and its file queued in the agent scan queue, so scans still
    /// waiting when the service stops are queued again from the folder.
    /// </summary>
    public class AgentScanQueueManager : IAgentScanQueueManager
    {
        private readonly IAgentScanQueue _agentScanQueue;
        private readonly IEchoManager _echoManager;

        public AgentScanQueueManager(IAgentScanQueue agentScanQueue, IEchoManager echoManager)
        {
            _agentScanQueue = agentScanQueue ?? throw new ArgumentNullException(nameof(agentScanQueue));
            _echoManager = echoManager ?? throw new ArgumentNullException(nameof(echoManager));
        }

        private static readonly string ScanFolder = Path.Combine(AppContext.BaseDirectory, "AgentScans");

        public int AmountOfScansInQueue => _agentScanQueue.Count;

        public void HandleNewDalteLorScanFile(byte[] compressedData, Guid assetId, DalteLorScanSource dalteLorScanSource, DateTime scanDate)
        {
            var file = _echoManager.WriteDalteLorScanToFile(ScanFolder, compressedData, assetId);
            Enqueue(file, scanDate, dalteLorScanSource.ToString());
        }

        /// <summary>
        /// The scan XML is kept as &lt;asset unique&gt;.xml (the name XML-encoded, which makes it a valid file name).
        /// </summary>
        public AgentQueueItem HandleNewBriviVelScanFile(string assetUnique, string uncompressedData, DateTime scanDate)
        {
            Directory.CreateDirectory(ScanFolder);
            var file = Path.Combine(ScanFolder, XmlConvert.EncodeLocalName(assetUnique) + ".xml");
            File.WriteAllText(file, uncompressedData);
            return Enqueue(file, scanDate, nameof(BriviVel));
        }

        public bool TryDequeue(out AgentQueueItem agentQueueItem) => _agentScanQueue.TryDequeue(out agentQueueItem);

        public void QueueItemsFromDisk()
        {
            if (!Directory.Exists(ScanFolder))
            {
                return;
            }

            foreach (var file in new DirectoryInfo(ScanFolder).GetFiles().OrderBy(file => file.LastWriteTime))
            {
                _agentScanQueue.Enqueue(new AgentQueueItem { Identifier = file.FullName });
            }
        }

        private AgentQueueItem Enqueue(string file, DateTime scanDate, string source)
        {
            File.SetLastWriteTime(file, scanDate);
            var item = new AgentQueueItem { Identifier = file };
            var result = _agentScanQueue.Enqueue(item);
            Logger.LogSection(LogSection.Echo, LogLevel.Detail, $"{source} scan {Path.GetFileName(file)} queued: {result}", LoggingType.File);
            return item;
        }
    }
}
