using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities.Logging;

namespace PrineMex.SA.Recognition
{
    /// <summary>
    /// The communicator's members its other part calls: the request duration log and the NVD
    /// severity check.
    /// </summary>
    public partial class RecognitionApiCommunicator
    {
        /// <summary>The NVD severity names a CPE is reported for, by name (upper case).</summary>
        private static readonly Dictionary<string, RiskInsightSeverity> NvdCpeSeverityMapping = new Dictionary<string, RiskInsightSeverity>(StringComparer.OrdinalIgnoreCase);

        private static void BuildNvdCpeSeverityMapping()
        {
            lock (NvdCpeSeverityMapping)
            {
                foreach (var severity in Enum.GetValues<RiskInsightSeverity>())
                {
                    NvdCpeSeverityMapping[severity.ToString().ToUpperInvariant()] = severity;
                }
            }
        }

        private static void LogRequestDuration(LogSection logSection, string operationText, TimeSpan elapsed)
        {
            Logger.LogSection(logSection, LogLevel.Debug, $"Recognition API request {operationText} took {elapsed}", LoggingType.ApplicationInsight);
        }
    }

    /// <summary>
    /// Stamps catalog entries with the time they were read from the service.
    /// </summary>
    public static class CatalogEntityExtensions
    {
        public static CatalogBrand SetLastOnlineUpdateTimeUtc(this CatalogBrand brand, DateTime utc)
        {
            brand.LastOnlineUpdateTimeUtc = utc;
            return brand;
        }

        public static CatalogModel SetLastOnlineUpdateTimeUtc(this CatalogModel model, DateTime utc)
        {
            model.LastOnlineUpdateTimeUtc = utc;
            return model;
        }

        public static CatalogOs SetLastOnlineUpdateTimeUtc(this CatalogOs os, DateTime utc)
        {
            os.LastOnlineUpdateTimeUtc = utc;
            return os;
        }
    }

    public enum HttpProtocol
    {
        Http,
        Https
    }

    /// <summary>
    /// One HTTP server a device answered on, as the HTTP fingerprint stores it (a JSON list).
    /// </summary>
    public class HttpInfo
    {
        private static HashSet<int> excludedPorts = new HashSet<int>();

        public int Port { get; set; }
        public HttpProtocol HttpProtocol { get; set; }
        public string HttpServer { get; set; }
        public string HttpTitle { get; set; }
        public string FaviconMd5 { get; set; }
        public IList<string> Cookies { get; set; }
        public IList<string> HttpsCertificateIssuers { get; set; }
        public IList<string> HttpsCertificateSubjects { get; set; }
        public IList<string> HttpHeaderWwwAuthenticate { get; set; }

        /// <summary>
        /// Reads the ports (comma- or semicolon-separated) on which an answer comes from a secure
        /// web gateway proxy rather than the device; none when the setting is blank.
        /// </summary>
        public static void InitializeExclusionsFromConfig(string excludedPortsList)
        {
            excludedPorts = new HashSet<int>((excludedPortsList ?? string.Empty)
                .Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(port => int.TryParse(port.Trim(), out var number) ? number : -1)
                .Where(port => port > 0));
        }

        public bool IsFromSecurityProxy()
        {
            return excludedPorts.Contains(Port);
        }
    }
}
