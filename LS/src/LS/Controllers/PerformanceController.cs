/*
 * Builds performance counter chart data for one asset. It reads a metric's chart settings, fetches
 * scans over a window ending at DB.GetDBDate(), scales their values and groups them by identifier.
 * It then computes the minimum, maximum and 95th percentile for each identifier. Settings,
 * intervals and last-scan dates are read or written through the injected repository, and
 * GetMenuItems builds the fixed performance menu for an asset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ag.O;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.PerformanceCounters;

namespace LS.Controllers
{
    public class PerformanceController
    {
        private readonly PerformanceCounterRepository _performanceCounterRepository;

        public PerformanceController(PerformanceCounterRepository performanceCounterRepository)
        {
            // A null repository is rejected at construction with an ArgumentException, so instance
            // methods can use the field without checks.
            _performanceCounterRepository = performanceCounterRepository ?? throw new ArgumentException();
        }

        /// <summary>
        /// Each requested metric becomes one key. A metric listed twice makes Dictionary.Add throw,
        /// and a metric without settings maps to a null chart.
        /// </summary>
        public Dictionary<PerformanceMetricType, PerformanceChart> GetPerformanceMetricChartsData(int assetId, List<PerformanceMetricType> metrics, int interval = 0)
        {
            var performanceCharts = new Dictionary<PerformanceMetricType, PerformanceChart>();
            metrics.ForEach(metric =>
            {
                performanceCharts.Add(metric, GetPerformanceMetricChartData(assetId, metric, interval));
            });

            return performanceCharts;
        }

        public PerformanceChart GetPerformanceMetricChartData(int assetId, PerformanceMetricType metric, int interval = 0)
        {
            // Without settings there is no chart: the method returns null before any scan query is
            // made.
            var settings = GetPerformanceMetricSettings(metric);
            if (settings == null)
            {
                return null;
            }

            // The reference date is stored on the settings that the chart returns, so the caller
            // receives the end of the window used.
            settings.ReferenceDate = DB.GetDBDate();
            // An interval of 0 means the metric's saved ChartInterval is used; any other value, in
            // hours, overrides it.
            var scans = GetScansPerIdentifier(assetId, metric, interval != 0 ? interval : settings.ChartInterval, settings.ReferenceDate, settings.Factor);

            var chartStatistics = new Dictionary<string, PerformanceStatistics>();
            foreach (var scanCombined in scans)
            {
                // Null values are dropped before the statistics are computed, so an identifier
                // whose scans are all null gets null statistics.
                var performanceChartStatistics = GetPerformanceChartStatistics(scanCombined.Scans.Where(x => x.Value.HasValue).Select(scan => scan.Value.Value).ToList());
                chartStatistics.Add(scanCombined.Identifier, performanceChartStatistics);
            }

            // Identifiers are sorted alphabetically, with "Total" in any letter case placed last.
            var performanceChart = new PerformanceChart
            {
                Scans = scans.OrderBy(x => string.Equals(x.Identifier, "Total", StringComparison.InvariantCultureIgnoreCase) ? 1 : 0).ThenBy(x => x.Identifier).ToList(),
                Settings = settings,
                Statistics = chartStatistics
            };

            return performanceChart;
        }

        /// <summary>
        /// Picks the data source from the window length in hours. Up to 1 reads raw scans and 2 to
        /// 167 reads hourly averages. From 168 to 335 and from 336 to 480 the hourly averages call
        /// gets the extra arguments 2 and 4, and anything above 480 reads daily averages. For
        /// example, interval 24 reads hourly averages from refDate minus 24 hours, and a zero or
        /// negative interval takes the raw branch.
        /// </summary>
        public List<PerformanceMetricCollection> GetScansPerIdentifier(int assetId, PerformanceMetricType metricType, int interval, DateTime refDate, float factor = 1)
        {
            var fromDate = refDate.AddHours(-interval);
            List<PerformanceMetricScan> scans;
            if (interval <= 1)
            {
                scans = _performanceCounterRepository.GetPerformanceScans(assetId, metricType, fromDate);
            }
            else if (interval > 1 && interval < 168)
            {
                scans = _performanceCounterRepository.GetPerformanceScanHourlyAverages(assetId, metricType, fromDate);
            }
            else if (interval >= 168 && interval < 336)
            {
                scans = _performanceCounterRepository.GetPerformanceScanHourlyAverages(assetId, metricType, fromDate, 2);
            }
            else if (interval >= 336 && interval <= 480)
            {
                scans = _performanceCounterRepository.GetPerformanceScanHourlyAverages(assetId, metricType, fromDate, 4);
            }
            else
            {
                scans = _performanceCounterRepository.GetPerformanceScanDailyAverages(assetId, metricType, fromDate);
            }

            // Scaling rewrites Value on the returned scan objects. The product is rounded to even
            // at midpoints: value 5 with factor 0.5 gives 2, value 3 also gives 2, and with the
            // default factor 1 values are unchanged.
            scans.ForEach(scan =>
            {
                scan.Value = scan.Value.HasValue ? (long)Math.Round(scan.Value.Value * factor) : scan.Value;
            });

            // Grouping keeps identifiers in order of first appearance, and each group's scans stay
            // in their fetched order.
            return scans.GroupBy(scan => scan.Identifier).Select(group => new PerformanceMetricCollection
            {
                Identifier = group.Key,
                Scans = group.ToList()
            }).ToList();
        }

        public void UpdateChartInterval(PerformanceMetricType metricType, int chartInterval)
        {
            _performanceCounterRepository.UpdateChartInterval(metricType, chartInterval);
        }

        private PerformanceChartSettings GetPerformanceMetricSettings(PerformanceMetricType metricType)
        {
            return _performanceCounterRepository.GetPerformanceMetricChartSettings(metricType);
        }

        private PerformanceStatistics GetPerformanceChartStatistics(List<long> scanValues)
        {
            // ListAny decides whether there are values; otherwise null is returned instead of
            // statistics.
            if (scanValues.ListAny())
            {
                return new PerformanceStatistics
                {
                    Minimum = scanValues.Min(),
                    Maximum = scanValues.Max(),
                    Percentile95 = Utils.Percentile(scanValues, 95)
                };
            }
            return null;
        }

        public PerformanceMetric GetPerformanceMetric(PerformanceMetricType metricType)
        {
            return _performanceCounterRepository.GetPerformanceMetric(metricType);
        }

        public List<AssetMenuItem> GetMenuItems(int assetId)
        {
            // The &amp; entities are left in the URL as written, for output into markup.
            var path = General.PathPrefix() + "Asset/Performance/";
            var items = new List<AssetMenuItem>();

            items.Add(new AssetMenuItem("processor.png", "CPU", $"{path}cpu.aspx?AssetID={assetId}&amp;maindet=performance&amp;subdet=cpu&amp;long=1&amp;Title=Performance : CPU", General.getSubclass("cpu")));
            items.Add(new AssetMenuItem("memory.png", "Memory", $"{path}memory.aspx?AssetID={assetId}&amp;maindet=performance&amp;subdet=Memory&amp;long=1&amp;Title=Performance : Memory", General.getSubclass("memory")));
            items.Add(new AssetMenuItem("drives.png", "Disks", $"{path}disks.aspx?AssetID={assetId}&amp;maindet=performance&amp;subdet=Disks&amp;long=1&amp;Title=Performance : Disks", General.getSubclass("disks")));
            items.Add(new AssetMenuItem("networkclient.png", "Network", $"{path}network.aspx?AssetID={assetId}&amp;maindet=performance&amp;subdet=perfnetwork&amp;long=1&amp;Title=Performance : Network", General.getSubclass("perfnetwork")));
            return items;
        }

        public DateTime? GetLastScan(int assetId)
        {
            return _performanceCounterRepository.GetLastScan(assetId);
        }

        /// <summary>
        /// Asks up to four sources in order, starting from -1 and passing each result into the next
        /// lookup: asset selection, asset group, dynamic asset group, then report. It stops as soon
        /// as a lookup returns 5. For example, if the asset group lookup gives 5, the dynamic group
        /// and report queries are skipped and 5 is returned.
        /// </summary>
        public int GetScanInterval(int assetId)
        {
            var interval = _performanceCounterRepository.GetScanIntervalForAssetSelection(assetId, -1);
            if (interval != 5)
            {
                interval = _performanceCounterRepository.GetScanIntervalForAssetGroup(assetId, interval);
                if (interval != 5)
                {
                    interval = _performanceCounterRepository.GetScanIntervalForDynamicAssetGroup(assetId, interval);
                    if (interval != 5)
                    {
                        interval = _performanceCounterRepository.GetScanIntervalForReport(assetId, interval);
                    }
                }
            }
            return interval;
        }
    }
}
