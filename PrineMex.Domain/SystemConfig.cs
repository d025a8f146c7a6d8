/*
 * Holds the global administration and website settings in one object. The constructor fills in
 * defaults, and every field it skips keeps the language default: null for strings and nullable
 * types, and 0 or false otherwise.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
  [ComVisible(false)]
  public class SystemConfig
  {
    public string Config { get; set; }

    // Administration Settings
    public string Licensekey { get; set; }
    public string Datefrom { get; set; }
    public string Dateto { get; set; }
    public string Wolcommand { get; set; }
    public bool? Wolremovepoint { get; set; }
    public string Actionpath { get; set; }
    public string Trialdateto { get; set; }
    public int? Schemaversion { get; set; }
    public bool? Trialmode { get; set; }

    public bool Firstrun { get; set; }
    public int Reportrefresh { get; set; }
    public bool AssetDashboard { get; set; }
    public bool UpdateCheck { get; set; }
    public System.DateTime LastUpdateCheck { get; set; }

    public string Qrcodehostname { get; set; }
    public bool MassEditInfo { get; set; }
    public bool RenameWorkgroupCredential { get; set; }
    public int Wolport { get; set; }
    public string DefaultPackageShare { get; set; }
    public string LatestBrivivelVersion { get; set; }
    public string DefaultShareUsername { get; set; }
    public string DefaultSharePassword { get; set; }
    public string AssetState { get; set; }
    public int? DeploymentRunMode { get; set; }
    public bool DoNotShrinkLogFiles { get; set; }
    public bool? ForceHttps { get; set; }

    // Website Settings
    public bool? Showbanner { get; set; }
    public string Banner { get; set; }
    public bool? Adminlogin { get; set; }
    public int? Agentstrialmode { get; set; }
    public string Agentstrialdateto { get; set; }
    public string WebsiteAccess { get; set; }
    public bool Showrolechanges { get; set; }
    public int? DefaultShareKeyHash { get; set; }
    /// <summary>
    /// DefaultLanguage is a plain int that the constructor sets to 1, while LanguageUpdate beside
    /// it is nullable and stays null.
    /// </summary>
    public int DefaultLanguage { get; set; }
    public int? LanguageUpdate { get; set; }
    public string ServerCurrentlyUpdating { get; set; }
    public bool? RebuildTicketIndex { get; set; }
    public bool? RebuildKbIndex { get; set; }

    public bool UseFileEncryption { get; set; }
    public string LatestDalteLorClientVersion { get; set; }

    public SystemConfig()
    {
      // A template with {actionpath} and {mac} placeholders in braces.
      Wolcommand = "{actionpath}wol.exe {mac}";
      Wolremovepoint = true;
      Firstrun = true;
      Reportrefresh = 1;
      AssetDashboard = false;
      UpdateCheck = true;
      // Set to the construction time rather than left at DateTime.MinValue.
      LastUpdateCheck = System.DateTime.Now;
      MassEditInfo = true;
      RenameWorkgroupCredential = true;
      Wolport = 7;
      // Nullable but given a value here, as are ForceHttps, Showbanner, Wolremovepoint and
      // Adminlogin.
      DeploymentRunMode = 1;
      DoNotShrinkLogFiles = false;
      ForceHttps = false;
      Showbanner = false;
      Banner = "";
      Adminlogin = true;
      Showrolechanges = false;
      DefaultLanguage = 1;
      UseFileEncryption = true;
    }
    /// <summary>
    /// These admin fields, NegotiatedTerms, InstallStatus and BlockInOnPrem get no value in the
    /// constructor, so they start as null, the enum's zero value or 0.
    /// </summary>
    public string AdminPassword { get; set; }
    public string AdminPasswordHash { get; set; }
    public string AdminUserName { get; set; }
    public string NegotiatedTerms { get; set; }
    public Enums.InstallStatus InstallStatus { get; set; }
    public int BlockInOnPrem { get; set; }
  }
}
