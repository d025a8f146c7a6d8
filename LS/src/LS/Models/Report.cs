/*
 * Pairs a report's query text with its title; PerformanceTarget shows the title.
 */
namespace LS.Models
{
    public class Report
    {
        public string Reportquery { get; set; }
        public string ReportTitle { get; set; }
    }
}
