/*
 * Code-behind for the scanning server actions page. On load it checks the Edit permission and has
 * LS.CF.ScanningServerActions.Load fill thirteen public fields by reference. It then fills the
 * remaining fields from the request and the database. The "type" request value is parsed into a
 * ScanningTargetType and sets two flags: one says whether schedules are offered, the other whether
 * recurring schedules are. In this class the public fields are written only in Page_Load, except
 * LsLicense, which is set when the page object is created.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using LS;
using LS.Enums;
using LS.Models;
using LS.Models.AWS;
using CacheController = LS.Controllers.CacheController;

public partial class Scanning_ScanningMethods_ScanningServerActions : NoViewStatePage
{
    /// <summary>
    /// Raw "action" item from the request, null when the request has none; it is not checked
    /// against any list here.
    /// </summary>
    public string Action;
    /// <summary>
    /// Set by the field initializer when the page object is created, before Page_Load runs; the
    /// explicit cast throws an InvalidCastException if the cache holds an item of another type.
    /// </summary>
    public License LsLicense = (License)CacheController.GetFromCache(CacheItem.License);

    public DataTable AssetTypes;
    public DataTable assetGroups;
    public DataTable Reports;
    public DataRow CurrentInformation;
    public DataTable OUFilters;
    public DataTable SiteFilters;
    public LS.Models.Azure.AzureFilter ResourceGroupFilter;
    public DataRow CurrentDomainController;
    public List<AwsRegion> AwsRegions;
    public ScanServer CurrentScanServer;
    /// <summary>
    /// True only when the request's type names one of the seventeen target types listed in
    /// DoesTypeHaveSchedules.
    /// </summary>
    public bool IsShowScheduleAll;
    /// <summary>
    /// Covers a subset of the types that set IsShowScheduleAll: Fileservers, VCenter and ESXi get
    /// schedules but not recurring ones.
    /// </summary>
    public bool IsShowScheduleRecurring;
    public DataTable AssetExclusionReason;
    public List<Credential> AwsCredentials;
    /// <summary>
    /// Taken from DB.GetDBDate in Page_Load, not from the web server's clock.
    /// </summary>
    public DateTime DatabaseDateTime;
    public List<Credential> MicrosoftCloudServiceCredentials;
    /// <summary>Whether the server's AWS targets cover every region (a region id 0), so the add form offers no AWS region.</summary>
    public bool ServerHasAllAwsRegions => LS.Controllers.Aws.AwsConfigController.GetAllScanningRegions(Request["Servername"]).Any(x => x.RegionId == 0);

    #region Control Declaration
    /// <summary>
    /// Control fields in this region are declared by hand; ASP.NET assigns each one from the markup
    /// control with the same id.
    /// </summary>
    protected System.Web.UI.WebControls.FileUpload FileText;
    protected System.Web.UI.WebControls.Button btnOK;
    protected System.Web.UI.HtmlControls.HtmlForm frmUploadScanningText;
    protected System.Web.UI.WebControls.TextBox exclude;
    protected System.Web.UI.HtmlControls.HtmlForm Form4;

    protected System.Web.UI.WebControls.FileUpload FileUpload;
    protected System.Web.UI.HtmlControls.HtmlForm importForm;
    protected System.Web.UI.WebControls.TextBox excludewindows;
    protected System.Web.UI.HtmlControls.HtmlForm addscanningexclusionfrm;
    protected System.Web.UI.HtmlControls.HtmlForm Form6;
    protected System.Web.UI.WebControls.TextBox DomDNS;
    protected System.Web.UI.WebControls.TextBox Adsi;
    protected System.Web.UI.WebControls.TextBox DomNetbios;
    protected System.Web.UI.WebControls.TextBox WorkgroupTxt;
    protected System.Web.UI.WebControls.RadioButton existingAwsCredential;
    protected System.Web.UI.WebControls.RadioButton newAwsCredential;
    protected System.Web.UI.WebControls.TextBox Target;
    protected System.Web.UI.WebControls.RadioButton existingMicrosoftCloudServiceCredential;
    protected System.Web.UI.WebControls.RadioButton newMicrosoftCloudServiceCredential;
    protected System.Web.UI.WebControls.TextBox microsoftcloudservicecredentialname;
    protected System.Web.UI.WebControls.TextBox microsoftcloudserviceapplicationid;
    protected System.Web.UI.WebControls.TextBox microsoftcloudservicedirectoryid;
    protected System.Web.UI.WebControls.TextBox SccmServer;
    protected System.Web.UI.WebControls.TextBox txtIpStart;
    protected System.Web.UI.WebControls.TextBox txtIpend;
    protected System.Web.UI.WebControls.TextBox txtPingTimeout;
    protected System.Web.UI.WebControls.CheckBox chPing;
    protected System.Web.UI.WebControls.CheckBox savePingedId;
    protected System.Web.UI.WebControls.CheckBox chWindows;
    protected System.Web.UI.WebControls.CheckBox chNewWindowsOnly;
    protected System.Web.UI.WebControls.CheckBox chNoSSH;
    protected System.Web.UI.WebControls.TextBox SSHPort;
    protected System.Web.UI.WebControls.TextBox SIPPort;
    protected System.Web.UI.WebControls.CheckBox chMon;
    protected System.Web.UI.WebControls.CheckBox chTue;
    protected System.Web.UI.WebControls.CheckBox chWed;
    protected System.Web.UI.WebControls.CheckBox chThu;
    protected System.Web.UI.WebControls.CheckBox chFri;
    protected System.Web.UI.WebControls.CheckBox chSat;
    protected System.Web.UI.WebControls.CheckBox chSun;
    protected System.Web.UI.HtmlControls.HtmlInputText txtRecurr;
    protected System.Web.UI.WebControls.CheckBox DNSCheck;
    protected System.Web.UI.WebControls.CheckBox enabledcheck;
    protected System.Web.UI.HtmlControls.HtmlForm addscanningtargetfrm;
    protected System.Web.UI.WebControls.RadioButton editExistingAwsCredential;
    protected System.Web.UI.WebControls.RadioButton editNewAwsCredential;
    protected System.Web.UI.HtmlControls.HtmlForm acteditscantargetFrm;

    protected System.Web.UI.HtmlControls.HtmlForm editExclusionfrm;

    protected System.Web.UI.HtmlControls.HtmlForm delExcludefrm;
    #endregion


    protected void Page_Load(object sender, EventArgs e)
    {
        // The Edit permission check runs first, so none of the loading below happens before it.
        LS.User.Current().CheckRoleRedirect(Permission.Edit);
        // Every argument is passed by ref, so after this line each of these fields holds whatever
        // the call assigned to it.
        LS.CF.ScanningServerActions.Load(ref AssetTypes, ref assetGroups, ref Reports, ref CurrentInformation, ref OUFilters, ref SiteFilters, ref CurrentDomainController, ref AwsRegions, ref ResourceGroupFilter, ref CurrentScanServer, ref AssetExclusionReason, ref AwsCredentials, ref MicrosoftCloudServiceCredentials);
        this.Action = Request["action"];
        // Both flags read the same type value and parse it separately; a missing or unparsable
        // value makes both false.
        IsShowScheduleAll = DoesTypeHaveSchedules(Request["type"]);
        IsShowScheduleRecurring = DoesTypeHaveRecurringSchedules(Request["type"]);
        DatabaseDateTime = GetDatabaseDateTime();
    }

    /// <summary>
    /// Parses type with Enum.TryParse, which is case-sensitive here and also accepts numeric
    /// strings. A number outside the defined values parses but matches no listed type, so it
    /// returns false, as do null and unknown names. Example: "ESXi" returns true, "esxi" returns
    /// false.
    /// </summary>
    private bool DoesTypeHaveSchedules(string type)
    {
        ScanningTargetType scanningTargetType;
        if (!Enum.TryParse(type, out scanningTargetType))
        {
            return false;
        }
        // A new target type that needs schedules must be added to this list, and also to
        // DoesTypeHaveRecurringSchedules if recurrence applies.
        return scanningTargetType == ScanningTargetType.ComputerRange ||
               scanningTargetType == ScanningTargetType.OrgUnit ||
               scanningTargetType == ScanningTargetType.ScanServer ||
               scanningTargetType == ScanningTargetType.Site ||
               scanningTargetType == ScanningTargetType.Fileservers ||
               scanningTargetType == ScanningTargetType.VCenter ||
               scanningTargetType == ScanningTargetType.ESXi ||
               scanningTargetType == ScanningTargetType.Azure ||
               scanningTargetType == ScanningTargetType.Aws ||
               scanningTargetType == ScanningTargetType.LinuxDomain ||
               scanningTargetType == ScanningTargetType.MicrosoftCloudService ||
               scanningTargetType == ScanningTargetType.MacDomain ||
               scanningTargetType == ScanningTargetType.Subnets ||
               scanningTargetType == ScanningTargetType.AzureResourceGroup ||
               scanningTargetType == ScanningTargetType.EntraID ||
               scanningTargetType == ScanningTargetType.KubernetesCluster ||
               scanningTargetType == ScanningTargetType.Intune;
    }

    /// <summary>
    /// Uses the same parse and fallback as DoesTypeHaveSchedules, with a list of fourteen types
    /// that leaves out Fileservers, VCenter and ESXi; so "VCenter" gives true there and false here.
    /// </summary>
    private bool DoesTypeHaveRecurringSchedules(string type)
    {
        ScanningTargetType scanningTargetType;
        if (!Enum.TryParse(type, out scanningTargetType))
        {
            return false;
        }

        return scanningTargetType == ScanningTargetType.ComputerRange ||
               scanningTargetType == ScanningTargetType.OrgUnit ||
               scanningTargetType == ScanningTargetType.ScanServer ||
               scanningTargetType == ScanningTargetType.Site ||
               scanningTargetType == ScanningTargetType.Azure ||
               scanningTargetType == ScanningTargetType.Aws ||
               scanningTargetType == ScanningTargetType.LinuxDomain ||
               scanningTargetType == ScanningTargetType.MicrosoftCloudService ||
               scanningTargetType == ScanningTargetType.MacDomain ||
               scanningTargetType == ScanningTargetType.Subnets ||
               scanningTargetType == ScanningTargetType.AzureResourceGroup ||
               scanningTargetType == ScanningTargetType.EntraID ||
               scanningTargetType == ScanningTargetType.KubernetesCluster ||
               scanningTargetType == ScanningTargetType.Intune;
    }
    
    /// <summary>
    /// Public, so it can be called outside Page_Load; this class does not cache the result, and
    /// each call goes to DB.GetDBDate.
    /// </summary>
    public DateTime GetDatabaseDateTime()
    {
        return DB.GetDBDate();
    }
}
