using System.Collections.Generic;
using PrineMex.Domain.Recognition;

// The risk-insight request and answer of the recognition service. They stand here, below the SA,
// because the ISA's IRecognitionApiCommunicator names them; the namespace is the one its callers import.
namespace PrineMex.SA.Recognition.Dtos.RiskInsight
{
    /// <summary>
    /// The request: the options of the lookup and the asset (OS and CPE list) to look up.
    /// </summary>
    public class RiskInsightQuery
    {
        public RiskInsightContext RiskInsightContext { get; set; }
        public RiskInsightInventory RiskInsightInventory { get; set; }
    }

    public class RiskInsightContext(RiskInsightOptions options)
    {
        public RiskInsightOptions Options { get; set; } = options;
    }

    /// <summary>
    /// Lookup options: whether vulnerabilities are returned, how many at most, the time window and
    /// the lowest severity reported.
    /// </summary>
    public class RiskInsightOptions(bool includeVulnerabilities, int maxResults, string since, string until, string minimumSeverity)
    {
        public bool IncludeVulnerabilities { get; set; } = includeVulnerabilities;
        public int MaxResults { get; set; } = maxResults;
        public string Since { get; set; } = since;
        public string Until { get; set; } = until;
        public string MinimumSeverity { get; set; } = minimumSeverity;
    }

    public class RiskInsightInventory(RiskInsightAsset riskInsightAsset)
    {
        public RiskInsightAsset RiskInsightAsset { get; set; } = riskInsightAsset;
    }

    public class RiskInsightAsset(RiskInsightOSInformation osInformation, List<string> riskInsightCpes)
    {
        public RiskInsightOSInformation OsInformation { get; set; } = osInformation;
        public List<string> RiskInsightCpes { get; set; } = riskInsightCpes;
    }

    /// <summary>
    /// The operating system of the assets a request stands for (Windows only).
    /// </summary>
    public class RiskInsightOSInformation
    {
        public RiskInsightOSInformation()
        {
        }

        public RiskInsightOSInformation(RiskInsightWindowsInformation windowsInformation)
        {
            WindowsInformation = windowsInformation;
            OperatingSystem = windowsInformation == null ? null : "windows";
        }

        public string OperatingSystem { get; set; }
        public RiskInsightWindowsInformation WindowsInformation { get; set; }
    }

    public class RiskInsightWindowsInformation
    {
        /// <summary>Between the OS code and the build number in <see cref="Build"/>.</summary>
        public const string BuildSeparator = ".";

        public string Build { get; set; }
        public bool IsServer { get; set; }
        public List<string> Hotfixes { get; set; } = new List<string>();
    }

    /// <summary>
    /// The answer: the vulnerabilities matched for the asset, by CVE id.
    /// </summary>
    public class DetectedRiskInsightResult
    {
        public DetectedRiskInsightMatch DetectedRiskInsightMatch { get; set; }

        public RiskInsightOSInformation OsInformation { get; set; }

        /// <summary>
        /// Fills each vulnerability that has NVD information (keyed by CVE id) with its attack
        /// complexity, vector and severity.
        /// </summary>
        public void ProcessNvdInformation(Dictionary<string, RiskInsightNvdInformationNode> nvdInformation)
        {
            var vulnerabilities = DetectedRiskInsightMatch?.DetectedRiskInsightMatchAsset?.Vulnerabilities;
            if (vulnerabilities == null || nvdInformation == null)
            {
                return;
            }

            foreach (var vulnerability in vulnerabilities)
            {
                if (!nvdInformation.TryGetValue(vulnerability.Key, out var node) || node == null)
                {
                    continue;
                }

                vulnerability.Value.AttackComplexity = node.AttackComplexity ?? vulnerability.Value.AttackComplexity;
                vulnerability.Value.AttackVector = node.AttackVector ?? vulnerability.Value.AttackVector;
                vulnerability.Value.Severity = node.Severity ?? vulnerability.Value.Severity;
            }
        }
    }

    public class DetectedRiskInsightMatch
    {
        public DetectedRiskInsightMatchAsset DetectedRiskInsightMatchAsset { get; set; }
    }

    public class DetectedRiskInsightMatchAsset
    {
        public Dictionary<string, DetectedRiskInsightMatchVulnerability> Vulnerabilities { get; set; } = new Dictionary<string, DetectedRiskInsightMatchVulnerability>();
    }

    /// <summary>
    /// One matched vulnerability: the CPE combinations that cause it and its NVD ratings.
    /// </summary>
    public class DetectedRiskInsightMatchVulnerability
    {
        public List<List<string>> CausedByCpes { get; set; } = new List<List<string>>();
        public string AttackComplexity { get; set; }
        public string AttackVector { get; set; }
        public RiskInsightSeverity Severity { get; set; }
    }

    /// <summary>
    /// The NVD ratings of one CVE.
    /// </summary>
    public class RiskInsightNvdInformationNode
    {
        public string AttackComplexity { get; set; }
        public string AttackVector { get; set; }
        public RiskInsightSeverity? Severity { get; set; }
    }
}
