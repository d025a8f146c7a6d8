/*
 * Models the data behind a performance chart: a chart holds per-identifier collections of metric
 * scans, per-key statistics and the settings that fix its metric, factor and time window. The
 * settings keep ChartStartDateTime in step with ReferenceDate and ChartInterval by recomputing it
 * in either setter. Identifiers reach JSON only in HTML-encoded form.
 */
using LS.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Web;

namespace LS.Models.PerformanceCounters
{
    public class PerformanceChart
    {
        public List<PerformanceMetricCollection> Scans { get; set; } = new List<PerformanceMetricCollection>();
        public Dictionary<string, PerformanceStatistics> Statistics { get; set; } = new Dictionary<string, PerformanceStatistics>();
        public PerformanceChartSettings Settings { get; set; }
    }
    public class PerformanceChartSettings
    {
        public int Id { get; set; }
        public PerformanceMetricType PerformanceCounterMetricId { get; set; }
        private int _chartInterval = 1;
        /// <summary>
        /// Setting the interval in hours recomputes the start as ReferenceDate minus that many
        /// hours, e.g. reference 12:00 and interval 3 give 09:00; an unset reference keeps the
        /// start at MinValue.
        /// </summary>
        public int ChartInterval { get { return _chartInterval; } set { _chartInterval = value; ChartStartDateTime = ReferenceDate == DateTime.MinValue ? DateTime.MinValue : ReferenceDate.AddHours(-ChartInterval); } }
        public string ChartName { get; set; }
        public float Factor { get; set; }
        private DateTime _referenceDate;
        /// <summary>
        /// Same recomputation as ChartInterval, so the two can be set in either order and the start
        /// still reflects both.
        /// </summary>
        public DateTime ReferenceDate { get { return _referenceDate; } set { _referenceDate = value; ChartStartDateTime = ReferenceDate == DateTime.MinValue ? DateTime.MinValue : ReferenceDate.AddHours(-ChartInterval); } }
        public DateTime ChartStartDateTime { get; private set; }
    }
    public class PerformanceMetricCollection
    {
        public List<PerformanceMetricScan> Scans { get; set; } = new List<PerformanceMetricScan>();
        [JsonIgnore]
        public string Identifier { get; set; }

        /// <summary>
        /// Serialised under the name Identifier in place of the raw value ignored above, so JSON
        /// output carries escaped text.
        /// </summary>
        [JsonProperty("Identifier")]
        public string HtmlIdentifier => HttpUtility.HtmlEncode(Identifier);
    }
    public class PerformanceMetricScan
    {
        public DateTime ScannedOn { get; set; }
        public PerformanceMetricType Metric { get; set; }

        [JsonIgnore]
        public string Identifier { get; set; }
        public long? Value { get; set; }
        public int NumberOfScans { get; set; }
    }
    public class PerformanceStatistics
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double Percentile95 { get; set; }
    }
}
