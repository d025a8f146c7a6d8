using System;
using System.Collections.Generic;
using System.Data;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.Controllers.Azure;
using LS.Controllers.Intune;
using LS.Controllers.Office365;
using LS.Enums;

/// <summary>
/// Code-behind of the credential picker (Scanning/Credentials/SelectCredential.aspx): the credentials to pick
/// (LS.CF.SelectCredential) and, for a new
/// mapping (<c>new=1</c>), the targets of each kind the page's selects offer. <c>type</c> is the dialog's kind, <c>mtype</c>
/// the mapping's kind (a CredentialMappingType, by name or number), <c>id</c> the target, <c>currentCred</c> the target's
/// current credential. Posted back, it maps the selected credentials (LS.CF.Credentialsactions.SelectLoad).
/// </summary>
public partial class Configuration_Credentials_SelectCredential : System.Web.UI.Page, IRequiresSessionState
{
    protected HtmlForm Form1;

    public DataTable Result { get; set; }
    public DataTable IpRanges { get; set; }
    public DataTable ScanServers { get; set; }
    public CredentialMappingType MappingType { get; set; }
    public List<LS.Models.AWS.AwsScanningRegion> AwsScanningRegions { get; set; }
    public List<LS.Models.AWS.AwsRegion> AwsRegions { get; set; }
    public List<LS.Models.Office365.Office365ScanningTarget> Office365ScanningTargets { get; set; }
    public List<LS.Models.Azure.AzureScanningTarget> AzureScanningTargets { get; set; }
    public List<LS.Models.Intune.IntuneScanningTarget> IntuneScanningTargets { get; set; }
    public List<LS.Models.Office365.Office365V2ScanningTarget> Office365V2ScanningTargets { get; set; }
    public List<LS.Models.Intune.IntuneV2ScanningTarget> IntuneV2ScanningTargets { get; set; }
    public List<LS.Models.AzureAd.AzureAdScanningTarget> AzureAdScanningTargets { get; set; }
    public List<int> AirWatchScanningTargets { get; set; }
    public List<int> ChromeOsScanningTargets { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Credentials);
        CredentialMappingType mappingType;
        Enum.TryParse(Request["mtype"], true, out mappingType);
        MappingType = mappingType;
        if (IsPostBack)
        {
            // The dialog's Add (the page renders nothing then): the selected credentials mapped to the chosen target,
            // as Credentialsactions.SelectLoad stores them; it has no tables for the Microsoft cloud targets.
            if (MappingType == CredentialMappingType.Office365V2 || MappingType == CredentialMappingType.IntuneV2 || MappingType == CredentialMappingType.AzureAd)
                Response.Write(new LS.WS.Exclude.JsReturnObject { Error = true, Emsg = "Credentials can't be mapped to a " + MappingType.GetDescription() + " target here." }.GetJson());
            else
                LS.CF.Credentialsactions.SelectLoad(sender, e);
            return;
        }

        Result = LS.CF.SelectCredential.GetCredentials(Request.QueryString["type"], Request["new"] == "1", MappingType, Request["id"], Request["currentCred"]);

        IpRanges = LS.CF.SelectCredential.GetIpRanges();
        ScanServers = LS.CF.SelectCredential.GetScanServers();
        AwsScanningRegions = AwsConfigController.GetAllScanningRegions() ?? new List<LS.Models.AWS.AwsScanningRegion>();
        AwsRegions = AwsConfigController.GetAllRegions() ?? new List<LS.Models.AWS.AwsRegion>();
        Office365ScanningTargets = Office365ScanningTargetController.GetAllScanningTargets() ?? new List<LS.Models.Office365.Office365ScanningTarget>();
        AzureScanningTargets = new AzureConfigController().GetAllScanningTargets() ?? new List<LS.Models.Azure.AzureScanningTarget>();
        IntuneScanningTargets = new IntuneConfigController().GetAllScanningTargets() ?? new List<LS.Models.Intune.IntuneScanningTarget>();
        Office365V2ScanningTargets = LS.CF.SelectCredential.GetOffice365V2ScanningTargets() ?? new List<LS.Models.Office365.Office365V2ScanningTarget>();
        IntuneV2ScanningTargets = LS.CF.SelectCredential.GetIntuneV2ScanningTargets() ?? new List<LS.Models.Intune.IntuneV2ScanningTarget>();
        AzureAdScanningTargets = LS.CF.SelectCredential.GetAzureAdScanningTargets() ?? new List<LS.Models.AzureAd.AzureAdScanningTarget>();
        AirWatchScanningTargets = LS.CF.SelectCredential.GetAirWatchScanningTargets();
        ChromeOsScanningTargets = LS.CF.SelectCredential.GetChromeOsScanningTargets();
    }
}
