/*
 * Builds two HTML status pages for the scanning service. The first reports queue and thread-list
 * counts, then the queued assets and running thread names. The second lists each configuration
 * cache with its serialized size and item count. Each shared collection is read only while holding
 * the lock object its owner exposes, and every lock is taken and released on its own, so the
 * numbers on one page are not a single snapshot. Package and deployment counts are collected first
 * into a QueueCounts value, and cache rows go through TryAddCacheRow, which turns a failure into
 * an empty row so one cache cannot stop the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using PrineMex.Queue;
using PrineMex.BL.Deployment;
using PrineMex.BL.DatabaseCache;
using PrineMex.BL.Echo;
using PrineMex.IBL;
using PrineMex.Utilities.Caching;
using PrineMex.Logging;
using PrineMex.Domain.Scanning;

namespace PrineMex.BL.BriviVel
{
    public partial class ScanningQueueManager(
        IScanConfig scanConfig,
        IComputerWaitQueue computerWaitQueue,
        IIpWaitQueue ipWaitQueue,
        IThreadListManager threadListManager,
        IAgentScanQueueManager agentScanQueueManager)
        : IScanningQueueManager
    {

        /// <summary>
        /// Each primary-constructor parameter is copied into a readonly field of the same name, and
        /// a null argument throws ArgumentNullException at construction, so a missing dependency
        /// fails when the manager is built rather than when a page is first requested.
        /// </summary>
        private readonly IScanConfig scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        private readonly IComputerWaitQueue computerWaitQueue = computerWaitQueue ?? throw new ArgumentNullException(nameof(computerWaitQueue));
        private readonly IIpWaitQueue ipWaitQueue = ipWaitQueue ?? throw new ArgumentNullException(nameof(ipWaitQueue));
        private readonly IThreadListManager threadListManager = threadListManager ?? throw new ArgumentNullException(nameof(threadListManager));
        private readonly IAgentScanQueueManager agentScanQueueManager = agentScanQueueManager ?? throw new ArgumentNullException(nameof(agentScanQueueManager));

        /// <summary>
        /// Writes the page top to bottom into one StringBuilder: the version and license block, a
        /// row per counter, then a row of cells listing the computer queue entries, the remote
        /// queue entries and both thread lists.
        /// </summary>
        public string GenerateScanningQueuePage()
        {
            var builder = new StringBuilder("<html><body><h1>Scanning Queue</h1>");
            builder.AppendLine();
            builder.AppendLine("<table border=1 >");
            builder.AppendLine("<tr>");
            builder.AppendLine("</tr>");
            builder.AppendLine("<tr><th>Variable</th><th>Value</th></tr>");
            builder.AppendLine("<tr><td>Version</td><td>" + scanConfig.ServiceVersion + "</td></tr>");
            builder.AppendLine("</table>");
            // The license object's own ToString output is placed into the page as it is.
            builder.AppendLine(scanConfig.LicenseCache.License.ToString());
            builder.AppendLine("<br />");
            builder.AppendLine("<tr><td>TotalProcessed</td><td>" + scanConfig.TotalProcessed + "</td></tr>");
            builder.AppendLine("</table>");
            builder.AppendLine("<table border=1>");
            builder.AppendLine("<tr>");
            builder.AppendLine($"<tr><td>Queue</td><td>{agentScanQueueManager.AmountOfScansInQueue}</td></tr>");

            // The four package and deployment counts are read under their own locks before any
            // lock below is taken, and the results are only formatted here.
            var infos = GetPackageDeploymentQueueInfos();
            builder.AppendLine("");
            builder.AppendLine("<tr><td>PackageProgressList</td><td>" + infos.PackageProcessCount() + "</td></tr>");
            builder.AppendLine("");
            builder.AppendLine("<tr><td>PackageScheduleList</td><td>" + infos.PackageScheduleCount() + "</td></tr>");
            builder.AppendLine("");
            builder.AppendLine("<tr><td>DeploymentScheduleList</td><td>" + infos.DeploymentScheduleCount() + "</td></tr>");
            builder.AppendLine("");
            builder.AppendLine("<tr><td>DeploymentRunNowList</td><td>" + infos.DeploymentRunNowCount() + "</td></tr>");
            builder.AppendLine("</tr>");
            builder.AppendLine("");
            builder.AppendLine("<tr>");

            // Index 0 of the computer wait queue is the wait queue and index 1 the remote queue,
            // as the row labels show. The same indices pick the entries listed further down.
            lock (computerWaitQueue.LockObject)
            {
                builder.AppendLine("<tr><td>WaitQueue</td><td>" + computerWaitQueue.GetCount(0) + "</td></tr>");
                builder.AppendLine("<tr><td>RemoteQueue</td><td>" + computerWaitQueue.GetCount(1) + "</td></tr>");
            }

            // The thread list manager exposes separate locks for the machine thread list and the
            // IP thread list, so each count is read under the lock that guards that list.
            lock (threadListManager.LockMyThreadList)
            {
                builder.AppendLine("<tr><td>ScanThreadList</td><td>" + threadListManager.MyThreadList.Count + "</td></tr>");
            }

            lock (ipWaitQueue.LockObject)
            {
                builder.AppendLine("<tr><td>ipQueue</td><td>" + ipWaitQueue.Count + "<br />");
            }

            lock (threadListManager.LockIpThreadList)
            {
                builder.AppendLine("<tr><td>IpThreadList</td><td>" + threadListManager.IpThreadList.Count + "</td></tr>");
            }
            builder.AppendLine("</tr>");
            builder.AppendLine("<tr>");

            // The lock is taken again and held for the whole enumeration so the queue cannot
            // change mid-loop. Entries added between the count row above and this point can make
            // the listed entries differ from that count.
            lock (computerWaitQueue.LockObject)
            {
                builder.AppendLine("<td>");
                foreach (var asset in computerWaitQueue.GetEnumerator(0))
                {
                    // Each entry shows the logged-on value, a tab, then domain and asset name
                    // joined by a backslash, for example domain CORP and name PC1 give CORP\PC1.
                    // Every part is HTML-encoded separately.
                    builder.AppendLine(HtmlText(asset.LoggedOn) + "\t" + HtmlText(asset.Domain) + "\\" + HtmlText(asset.AssetName) + "<br />");
                }
                builder.AppendLine("</td>");

                builder.AppendLine("<td>");
                foreach (var asset in computerWaitQueue.GetEnumerator(1))
                {
                    // Assets flagged to scan on IP are shown by IP address, because for them the
                    // address identifies the target rather than domain and name.
                    if (asset.ScanOnIP)
                    {
                        builder.AppendLine($"{HtmlText(asset.LoggedOn)}\t{HtmlText(asset.IpAddress)}<br />");
                    }
                    else
                    {
                        builder.AppendLine($"{HtmlText(asset.LoggedOn)}\t{HtmlText(asset.Domain)}\\{HtmlText(asset.AssetName)}<br />");
                    }
                }
                builder.AppendLine("</td>");
            }

            lock (threadListManager.LockMyThreadList)
            {
                builder.AppendLine("<td>");
                // Runs from 0 through Count - 1 under the list lock, so an empty list leaves an
                // empty cell. A thread with no name becomes an empty line through HtmlText.
                for (int i = 0; i <= threadListManager.MyThreadList.Count - 1; i++)
                {
                    builder.AppendLine(HtmlText(threadListManager.MyThreadList[i].TheThread.Name) + "<br />");
                }
                builder.AppendLine("</td>");
            }

            lock (threadListManager.LockIpThreadList)
            {
                builder.AppendLine("<td>");
                // Same pattern as the machine thread list, but guarded by the IP thread list lock.
                for (int i = 0; i <= threadListManager.IpThreadList.Count - 1; i++)
                {
                    builder.AppendLine(HtmlText(threadListManager.IpThreadList[i].TheThread.Name) + "<br />");
                }
                builder.AppendLine("</td>");
            }
            builder.AppendLine("</tr>");
            builder.AppendLine("</table>");
            // Both links are relative, so they resolve against the address this page was served
            // from. The cache page repeats them.
            builder.AppendLine("<a href=\"parameters\">Parameters</a>");
            builder.AppendLine("<br /><a href=\"refresh?f=Queue\">Refresh</a></body></html>");

            return builder.ToString();
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string and any other value into its string
        /// form. HtmlEncode then escapes characters such as &lt; and &amp;, so names from assets
        /// and threads cannot alter the page markup.
        /// </summary>
        private static string HtmlText(object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// Reads the four package and deployment list sizes, one lock at a time, holding each lock
        /// only for its Count read.
        /// </summary>
        private QueueCounts GetPackageDeploymentQueueInfos()
        {
            // The queues object is fetched once, so all four reads use the same instance even if
            // the config property is replaced meanwhile.
            PackageDeploymentQueues queues = scanConfig.PackageDeploymentQueues;
            int count;
            lock (queues.DeploymentRunNowListLock)
            {
                // The local named count holds the run-now list size.
                count = queues.DeploymentRunNowList.Count;
            }

            int scheduleCount;
            lock (queues.DeploymentScheduleListLock)
            {
                scheduleCount = queues.DeploymentScheduleList.Count;
            }

            int packageScheduleCount;
            lock (queues.PackageScheduleListLock)
            {
                packageScheduleCount = queues.PackageScheduleList.Count;
            }

            int packageProcessCount;
            lock (queues.PackageProcessListLock)
            {
                packageProcessCount = queues.PackageProcessList.Count;
            }

            // Argument order follows the constructor parameters (deployment schedule, run-now,
            // package schedule, package process), not the order the locals were read in. Swapping
            // two of them would put a value under the wrong label.
            return new QueueCounts(scheduleCount, count, packageScheduleCount, packageProcessCount);
        }

        /// <summary>
        /// Produces one row per cache with its name, the byte size of its JSON form and its item
        /// count. Each cache is read through CachedItems or GetData.
        /// </summary>
        public string GenerateScanningCache()
        {
            var builder = new StringBuilder("<html><body><h1>Scanning Queue</h1>");
            builder.AppendLine();
            builder.AppendLine("<table border=1 >");
            builder.AppendLine("<tr>");
            builder.AppendLine("<th>Name</th>");
            builder.AppendLine("<th>Size</th>");
            builder.AppendLine("<th>Nb of items</th>");
            builder.AppendLine("</tr>");

            builder.AppendLine("<tr><th>Variable</th><th>Value</th></tr>");
            builder.AppendLine("<tr><td>Version</td><td>" + scanConfig.ServiceVersion + "</td></tr>");
            builder.AppendLine("<br />");

            builder.AppendLine("</table>");
            builder.AppendLine("<br />");

            builder.AppendLine("<table border=1>");
            builder.AppendLine("<tr><th>Task name</th><th>Start Time</th><th>End Time</th></tr>");

            // Rows are independent: a cache whose items fail to enumerate or serialize gives an
            // empty string, and AppendLine then writes only a newline. An exception thrown while
            // evaluating the argument itself, such as inside GetData, happens before
            // TryAddCacheRow runs and is not caught there.
            builder.AppendLine(TryAddCacheRow("AwsScanningTargetCache", scanConfig.AwsScanningRegions.CachedItems));
            builder.AppendLine(TryAddCacheRow("AzureScanningTargetCache", scanConfig.AzureScanningTargetCache.CachedItems));
            builder.AppendLine(TryAddCacheRow("HtblAgentOptions", scanConfig.HtblAgentOptions.GetData()));
            builder.AppendLine(TryAddCacheRow("HtblEmailAccounts", scanConfig.HtblEmailAccounts.GetData()));
            builder.AppendLine(TryAddCacheRow("HtblEmailFilters", scanConfig.HtblEmailFilters.GetData()));
            builder.AppendLine(TryAddCacheRow("HtblEmailTemplates", scanConfig.HtblEmailTemplates.GetData()));
            builder.AppendLine(TryAddCacheRow("HtblFooterAttachements", scanConfig.HtblFooterAttachements.GetData()));
            builder.AppendLine(TryAddCacheRow("IntuneScanningTargetCache", scanConfig.IntuneScanningTargetCache.CachedItems));
            builder.AppendLine(TryAddCacheRow("Office365V2ScanningTargetCache", scanConfig.Office365V2ScanningTargetCache.CachedItems));
            builder.AppendLine(TryAddCacheRow("Office365ScanningTargetCache", scanConfig.Office365ScanningTargetCache.CachedItems));
            builder.AppendLine(TryAddCacheRow("PerformanceCounterTargetsCache", scanConfig.PerformanceCounterTargetsCache.CachedItems));
            builder.AppendLine(TryAddCacheRow("TblAssetGroups", scanConfig.TblAssetGroups.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysAdsiSchedule", scanConfig.TsysAdsiSchedule.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysAsDomainsCache", scanConfig.TsysAsDomainsCache.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysAsOU", scanConfig.TsysAsOU.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysAsServers", scanConfig.TsysAsServersCache.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysAssetGroupScan", scanConfig.TsysAssetGroupScan.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysAssetTypeExclude", scanConfig.TsysAssetTypeExclude.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysAsSites", scanConfig.TsysAsSites.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysAsWorkgroups", scanConfig.TsysAsWorkgroups.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysAwsScanningRegionCredentials", scanConfig.TsysAwsScanningRegionCredentials.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysAzureScanningTargetCredentials", scanConfig.TsysAzureScanningTargetCredentials.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysConfig", scanConfig.TsysConfig.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysCredentials", scanConfig.TsysCredentials.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysDomainControllers", scanConfig.TsysDomainControllers.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysDomainCredentials", scanConfig.TsysDomainCredentials.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysDomainExclude", scanConfig.TsysDomainExclude.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysDoNotScan", scanConfig.TsysDoNotScan.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysEventAlerts", scanConfig.TsysEventAlerts.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysEventfilter", scanConfig.TsysEventfilter.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysEventIgnore", scanConfig.TsysEventIgnore.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysFiles", scanConfig.TsysFiles.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysIntuneScanningTargetCredentials", scanConfig.TsysIntuneScanningTargetCredentials.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysIPExclude", scanConfig.TsysIPExclude.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysIPLocations", scanConfig.TsysIPLocations.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysIPRangeCredentials", scanConfig.TsysIPRangeCredentials.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysIpScanRanges", scanConfig.TsysIpScanRanges.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysLogSchedule", scanConfig.TsysLogSchedule.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysMacBlacklist", scanConfig.TsysMacBlacklist.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysMailConfig", scanConfig.TsysMailConfig.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysManufacturerTranslation", scanConfig.TsysManufacturerTranslation.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysModelTranslation", scanConfig.TsysModelTranslation.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysO365ScanningTargetCredentials", scanConfig.TsysO365ScanningTargetCredentials.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysO365V2ScanningTargetCredentials", scanConfig.TsysO365V2ScanningTargetCredentials.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysOidLookup", scanConfig.TsysOidLookup.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysRegistry", scanConfig.TsysRegistry.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysSerialsCache", scanConfig.TsysSerialsCache.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysSerialTranslation", scanConfig.TsysSerialTranslation.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysSystemSkuTranslation", scanConfig.TsysSystemSkuTranslation.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysUniqueIpCredentials", scanConfig.TsysUniqueIpCredentials.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysUniqueWindowsCredentials", scanConfig.TsysUniqueWindowsCredentials.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysUserSchedule", scanConfig.TsysUserSchedule.GetData()));
            builder.AppendLine(TryAddCacheRow("TsysWaitTime", scanConfig.TsysWaitTime.GetData()));

            builder.AppendLine("</table>");
            builder.AppendLine("<a href=\"parameters\">Parameters</a>");
            builder.AppendLine("<br /><a href=\"refresh?f=Queue\">Refresh</a></body></html>");

            return builder.ToString();
        }

        /// <summary>
        /// Turns one cache into a table row, or into an empty string if reading or serializing its
        /// items throws. The method is generic, so each cache's element type is serialized as
        /// declared.
        /// </summary>
        private static string TryAddCacheRow<T>(string name, IEnumerable<T> data)
        {
            try
            {
                // Enumerating once into a list makes the count and the serialized text describe
                // the same items, even if the source is lazy or changes. A null source throws here
                // and is caught below.
                var list = data.ToList();
                var count = list.Count;
                var serializedObject = Newtonsoft.Json.JsonConvert.SerializeObject(list);

                // The value is the UTF-8 byte length of the JSON text. For example, two integers 1
                // and 2 serialize to [1,2], which gives 5 here and a count of 2.
                var kilobytes = Encoding.UTF8.GetBytes(serializedObject).Length;
                var result = $"<tr><td>{name}</td><td>{kilobytes}</td><td>{count}</td></tr>";
                return result;
            }
            catch (Exception ex)
            {
                // The failure is logged at Info level with the exception attached, and the page
                // goes on with the next cache.
                Logger.Info(ex, "Unable to process cache: " + ex.Message);
                return string.Empty;
            }
        }

        private partial struct QueueCounts
        {
            /// <summary>
            /// These fields are set only by the constructor. The struct is returned by value, so
            /// the page works with its own copy of the four counts taken under their locks.
            /// </summary>
            private readonly int deploymentScheduleCount;
            private readonly int deploymentRunNowCount;
            private readonly int packageScheduleCount;
            private readonly int packageProcessCount;

            /// <summary>
            /// Takes the four list sizes in the order that GetPackageDeploymentQueueInfos passes
            /// them and stores them unchanged.
            /// </summary>
            public QueueCounts(int deploymentScheduleCount, int deploymentRunNowCount, int packageScheduleCount, int packageProcessCount)
            {
                this.deploymentScheduleCount = deploymentScheduleCount;
                this.deploymentRunNowCount = deploymentRunNowCount;
                this.packageScheduleCount = packageScheduleCount;
                this.packageProcessCount = packageProcessCount;
            }
        }
    }
}
