/*
 * Describes a performance counter target: which assets it covers, chosen by asset group, report or
 * explicit selection, how often in minutes it is scanned and on which server; each
 * PerformanceTargetScan records a run. Display properties turn the interval and the group choice
 * into text.
 */
using LS.Enums;
using LS.Extensions;
using System;
using System.Collections.Generic;

namespace LS.Models
{
    public class PerformanceTarget
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// In minutes, as IntervalText's division by 60 shows; defaults to 5.
        /// </summary>
        public int Interval { get; set; } = 5;
        public string ReportQuery { get; set; }
        public Report Report { get; set; }
        public TargetGroupType TargetGroupType { get; set; } = TargetGroupType.AssetGroup;
        public int? AssetGroupId { get; set; }
        public AssetGroup AssetGroup { get; set; }
        public List<Asset> Assets { get; set; } = new List<Asset>();
        public string ServerName { get; set; }
        public List<PerformanceTargetScan> Scans { get; set; }
        public bool Enabled { get; set; } = true;
        public string TargetGroupTypeText => TargetGroupType.GetDescription();
        public string IntervalText
        {
            get
            {
                // Splits minutes into hours and remainder: 90 gives "1 hours 30 min", and 0 gives
                // a single space since both parts are empty.
                int hours = Interval / 60;
                int minutes = Interval % 60;
                string hoursDescription = hours == 0 ? string.Empty : $"{hours} hours";
                string minutesDescription = minutes == 0 ? string.Empty : $"{minutes} min";
                return $"{hoursDescription} {minutesDescription}";
            }
        }
        public string TargetGroupText
        {
            get
            {
                // Only the branch for the current type is read; a missing asset group or report
                // yields null rather than an empty string.
                switch (TargetGroupType)
                {
                    case TargetGroupType.AssetGroup:
                        return AssetGroup?.Name;
                    case TargetGroupType.Report:
                        return Report?.ReportTitle;
                    case TargetGroupType.AssetSelection:
                        return "Asset Selection";
                    default:
                        return string.Empty;
                }
            }
        }
    }

    public class PerformanceTargetScan
    {
        public int Id { get; set; }
        public int PerformanceCounterTargetId { get; set; }
        public string ScanServer { get; set; }
        public DateTime? Lastscanned { get; set; }
        public string ErrorText { get; set; }
    }
}
