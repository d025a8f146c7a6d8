/*
 * Serves the scanning target dialogs of a page: the ScanningTargetAction query value selects one
 * handler. Form handlers write an HTML form shell and load CurrentInformation and lookup tables
 * (asset types, groups, reports, filters, credentials, regions) into protected fields, which the
 * rendering method later reads in the same request. Save handlers write target rows through stored
 * procedures and DbConnection calls, then store the weekly schedule, mostly through
 * SChedule.DomainSchedule, and answer with one short status token such as valid or invalidTarget.
 * A few handlers answer Yes/No checks or return JSON lists of id and text pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Web;
using LS;
using LS.Enums;
using LS.Extensions;
using LS.Features;
using LS.Models;
using LS.Models.AWS;
using StructureMap;

public partial class Scanning_ScanningMethods_ScanningServerActions : PossibleAuthenticatedPage
{
    /// <summary>
    /// The row the form handlers load for rendering. After FirstRow it is never null, but its
    /// columns depend on which table or query filled it, and reading a column the query did not
    /// select throws.
    /// </summary>
    protected DataRow CurrentInformation = null;
    /// <summary>
    /// Lookup tables for the render step's selects and filter rows. Each is filled only by the form
    /// branch that needs it and stays null otherwise; LicenseInfo is read by SaveOldValues.
    /// </summary>
    protected DataTable AssetTypes = null, assetGroups = null, Reports = null, OUFilters = null, SiteFilters = null, LicenseInfo = null;
    /// <summary>
    /// Credential and region lists for the type 12 selects.
    /// </summary>
    protected IList<Credential> AwsCredentials = null;
    protected IList<AwsRegion> AwsRegions = null;
    /// <summary>
    /// Stored resource group names for the AzureSubscription form rows.
    /// </summary>
    protected ResourceGroupFilter ResourceGroupFilter;
    /// <summary>
    /// Resolved from the StructureMap container on each request in Page_Load; AddForm and EditForm
    /// ask it whether a license is present.
    /// </summary>
    private IIsUnlimitedAssetsFeatureEnabled _isUnlimitedAssetsFeatureEnabled;

    /// <summary>
    /// Runs in a fixed order: it resolves the feature service that the form handlers need, then
    /// calls ValidateSession and InitializeLanguage, and only then dispatches the requested action.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        _isUnlimitedAssetsFeatureEnabled = ObjectFactory.GetInstance<IIsUnlimitedAssetsFeatureEnabled>();

        ValidateSession();
        InitializeLanguage();
        InitializePage();
    }

    /// <summary>
    /// Dispatches on ScanningTargetAction, compared in lower case so that AddForm and addform both
    /// match. A missing action or an unknown value writes nothing at all.
    /// </summary>
    private void InitializePage()
    {
        if (string.IsNullOrEmpty(Request.QueryString["ScanningTargetAction"]))
        {
            return;
        }

        // Both form handlers are always called with ScanningTargetType.None from here, so their
        // enum-based tests see None, and their type-dependent choices come from Request["type"].
        const ScanningTargetType scanningTargetType = ScanningTargetType.None;

        switch (Request.QueryString["ScanningTargetAction"].ToLower())
        {
            case "addform":
                AddForm(scanningTargetType);
                break;
            case "add":
                Add();
                break;
            case "addfilter":
                AddFilter();
                break;
            case "checkdomain":
                CheckDomain();
                break;
            case "checkdc":
                CheckDc();
                break;
            case "checkadsi":
                CheckAdsi();
                break;
            case "editform":
                EditForm(scanningTargetType);
                break;
            case "edit":
                Edit();
                break;
            case "editfilter":
                EditFilter();
                break;
            case "scanform":
                ScanForm();
                break;
            case "getowners":
                GetOwners();
                break;
            case "getohelpatient":
                GetBelratorPatient();
                break;
            case "getmanagedby":
                GetManagedBy();
                break;
            case "saveoldvalues":
                SaveOldValues();
                break;
        }
    }

    /// <summary>
    /// Writes the add dialog shell and loads an empty template row for the render step. Most
    /// branches ask for a row whose key column equals the empty string; the query still yields the
    /// table's columns, and FirstRow falls back to a blank row when nothing matches. The form posts
    /// to the Add action and runs ValidateForm before it is sent.
    /// </summary>
    private void AddForm(ScanningTargetType scanningTargetType)
    {
        Response.Write("<div id=\"FormAddEditDetails\" class=\"quickDialog\" title=\"Add scanning target\">");
        Response.Write("<form method=\"post\" action=\"ScanningMethods/ScanningserverActions.aspx?ScanningTargetAction=Add\" id=\"addDomainForm\" onsubmit=\"return ValidateForm(this);\">");

        DbConnection db = new DbConnection();

        if (Request["type"] == "3")
        {
            //add new ip scan
            CurrentInformation = FirstRow(db.GetDataTable("Select TOP 1 * from scanning_ip where IpStart =''"));
        }
        else if (Request["type"] == "4")
        {
            //add new asset group scan
            CurrentInformation = FirstRow(db.GetDataTable("Select TOP 1 * from tblScanningAssetGroups where AssetGroupScanID ='' "));
            // Groups are ordered by name here; EditForm loads the same columns without an ORDER
            // BY.
            assetGroups = db.GetDataTable("Select AssetGroupID , AssetGroup from tblAssetgroups order by AssetGroup");

        }
        else if (Request["type"] == "5")
        {
            CurrentInformation = FirstRow(db.GetDataTable("Select TOP 1 * from tblScanningAssetTypes where AssetGroupScanID ='' "));
            // SNMP Device and ESXiHost are left out of the asset type list, in both AddForm and
            // EditForm.
            AssetTypes = db.GetDataTable("SELECT  DBAssetTypeID ,Icon,AssetType ,AssetTypename FROM AssetTypes WHERE AssetType != 'SNMP Device' AND AssetType != 'ESXiHost'");
        }
        else if (Request["type"] == "11")
        {
            CurrentInformation = FirstRow(db.GetDataTable("Select TOP 1 * from scanning_ou where Scantarget =''"));
        }
        else if (Request["type"] == "12")
        {
            // Takes the first target with scanprofileScanTargetType 200 together with its
            // credential name; accounttype is computed as credentialtype minus 200, so 203 gives
            // 3.
            CurrentInformation = FirstRow(db.GetDataTable(@"SELECT TOP 1 ss.scantargetid, ss.scheduleid, ss.credid, 
            ss.scantarget, c.credname, (cred.credentialtype - 200) AS accounttype, ss.regionid FROM scanning_scantarget ss
            LEFT JOIN credentials cred ON ss.credid = cred.credencode 
            LEFT JOIN credentials_credentials c ON cred.credencode = c.credid WHERE ss.scanprofileScanTargetType = 200"));
            // Lists for the type 12 credential and region selects.
            AwsCredentials = Credential.ListByCredType(CredentialType.AwsAccessKeySecretKey);
            AwsRegions = AwsRegion.GetRegions();
        }
        else if (Request["type"] == "13")
        {
            // HasConfigCred is 1 when the credential id appears in
            // CredentialScenario.CredWithConfigTypeQuery, which is spliced in between IN and THEN.
            // No space is added before THEN, so the fragment must end in a way that keeps the SQL
            // valid, such as a closing parenthesis.
            CurrentInformation = FirstRow(db.GetDataTable("Select TOP 1 s.scantargetid, s.scheduleid, c.credname,c.credid, CASE WHEN c.credid IN "
            + CredentialScenario.CredWithConfigTypeQuery +
            "THEN 1 ELSE 0 END AS HasConfigCred from scanning_scantarget s left join credentials_credentials c on s.credid =  c.credid where scanprofileScanTargetType = 201"));
        }
        else if (Request["type"] == "15")
        {
            CurrentInformation = FirstRow(db.GetDataTable("Select TOP 1 s.scantargetid, s.scheduleid, c.credname,c.credid from scanning_scantarget s"
                                                    + " left join credentials_credentials c on s.credid =  c.credid "
                                                    + " where scanprofileScanTargetType = 203"));
        }
        else if (Request["type"] == "19" || Request["type"] == "20" || Request["type"] == "14" || Request["type"] == "21"){
            // Type 21 reads the first target with scanprofileScanTargetType 215. Types 14, 19 and
            // 20 read 208 and also build a ResourceGroupFilter for that target id, which is an
            // empty string when FirstRow returned a blank row.
            if (!(Request["type"] == "21"))
            {
                CurrentInformation = FirstRow(db.GetDataTable("Select TOP 1 s.scantargetid, s.scheduleid, c.credname,c.credid from scanning_scantarget s"
                                                    + " left join credentials_credentials c on s.credid =  c.credid "
                                                    + " where scanprofileScanTargetType = 208"));
                ResourceGroupFilter = new ResourceGroupFilter(CurrentInformation["scantargetid"].ToString(), db);
            }
            else
            {
                CurrentInformation = FirstRow(db.GetDataTable("Select TOP 1 s.scantargetid, s.scheduleid, c.credname,c.credid from scanning_scantarget s"
                                                    + " left join credentials_credentials c on s.credid =  c.credid "
                                                    + " where scanprofileScanTargetType = 215"));
            }

        }
        else if (Request["type"] == "16")
        {
            // Type 16 selects no credid column, unlike the queries around it.
            CurrentInformation = FirstRow(db.GetDataTable("Select TOP 1 s.scantargetid, s.scheduleid, c.credname from scanning_scantarget s left join credentials_credentials c on s.credid =  c.credid where scanprofileScanTargetType = 206"));
        }
        else if (Request["type"] == "17")
        {
            CurrentInformation = FirstRow(db.GetDataTable("Select TOP 1 s.scantargetid, s.scheduleid, c.credname,c.credid from scanning_scantarget s left join credentials_credentials c on s.credid =  c.credid where scanprofileScanTargetType = 205"));
        }
        else if (Request["type"] == "18")
        {
            CurrentInformation = FirstRow(db.GetDataTable("Select TOP 1 s.scantargetid, s.scheduleid, c.credname,c.credid from scanning_scantarget s left join credentials_credentials c on s.credid =  c.credid where scanprofileScanTargetType = 207"));
        }
        else if (Request["type"] == "7")
        {
            //WORKGROUP
            CurrentInformation = FirstRow(db.GetDataTable("SELECT TOP 1 * from scanning_domain WHERE Scantarget =''"));
        }
        else if (Request["type"] == "10")
        {
            //ASSET OU
            CurrentInformation = FirstRow(db.GetDataTable("SELECT TOP 1 * from scanning_workgroup WHERE scantarget =''"));
        }
        else
        {
            //add new domain scan
            CurrentInformation = FirstRow(db.GetDataTable("SELECT TOP 1 * FROM scanning_domain WHERE Domainname =''"));
        }

        // LicenseInfo is loaded only when the unlimited-assets feature reports a license and stays
        // null otherwise.
        if (_isUnlimitedAssetsFeatureEnabled.HasLicense)
        {
            LicenseInfo = Ralvorix.Website.License.Info.LicenseInfo();
        }

        // The inner table wrapper is written in normal web mode or for the three cloud types.
        // Since InitializePage always passes None, only the web mode decides here.
        var hasStringStartTag = GeneralUtility.webmode == (int)GeneralUtility.WebModeE.normal ||
                                scanningTargetType == ScanningTargetType.EntraUsers ||
                                scanningTargetType == ScanningTargetType.Office365v2 ||
                                scanningTargetType == ScanningTargetType.IntuneV2;
        if (hasStringStartTag)
        {
            Response.Write("<table>");
        }

        //Buttons
        if ((scanningTargetType == ScanningTargetType.AdDomain || scanningTargetType == ScanningTargetType.Workgroup || scanningTargetType == ScanningTargetType.AssetOU || scanningTargetType == ScanningTargetType.IPaddress) && _isUnlimitedAssetsFeatureEnabled.HasLicense)
        {
            // The hidden canscan field starts at 0 and is part of the form only for the four
            // listed types when a license is present.
            Response.Write("<tr>");
            Response.Write("<td> </td>");
            Response.Write("<td><input type=\"hidden\" id=\"canscan\" name=\"canscan\" value=\"0\"/></td>");
            Response.Write("</tr>");
        }


        if (hasStringStartTag)
        {
            Response.Write("</table>");
        }
        // scanNowValue is written empty for every add form.
        Response.Write("<input id=\"scanNowValue\" type=\"hidden\" value=\"\" />");
        Response.Write("</form>");
        Response.Write("</div>");
    }
    /// <summary>
    /// Saves a new scanning target from the posted form and answers with one status token: valid,
    /// invalidTarget, invalidCredentials, invalidRange, targetAlreadyExist, limitreached,
    /// databaseError and a few others. Each type saves its target row first and its schedule
    /// second. The schedule mostly goes through SChedule.DomainSchedule with the day flags S1 to
    /// S7, the times T1 to T7 and the recurrence fields.
    /// </summary>
    private void Add()
    {
        //check if still under domain limit
        DbConnection db = new DbConnection();
        // The domain limit is read before the try block, so a missing configuration row or a
        // non-numeric Extra raises an exception instead of writing databaseError. Extra equal to 0
        // stops the add with failedDomainCount.
        DataTable checklimitdt = db.GetDataTable("SELECT Extra FROM configuration WHERE configname = 'Domain'");

        // A ticked checkbox posts on and an unticked one posts nothing. The type 10 and domain
        // branches can force this flag to true further down.
        var hasToEnableScanningTarget = Request["Enabled"] != null && Request["Enabled"] == "on";

        if (Convert.ToInt32(checklimitdt.Rows[0]["Extra"]) == 0)
        {
            Response.Write("failedDomainCount");
            return;
        }

        if (!string.IsNullOrEmpty(Request["scanningtargettype"]))
        {
            // Any row returned by usp_ls_ValidateScanningTargetOnAdd counts as a duplicate of the
            // posted type and UniqueInformation. The values are concatenated into the statement
            // after SqlText doubles their quotes.
            DataTable chkSelDataTable = db.GetDataTable("exec usp_ls_ValidateScanningTargetOnAdd @ScanningtargetType='" + SqlText(Request["scanningtargettype"]) + "',@target='" + SqlText(Request["UniqueInformation"]) + "'");
            if (chkSelDataTable.Rows.Count > 0)
            {
                Response.Write("targetAlreadyExist");
                return;
            }
        }

        // Every exception inside the switch, including failed int.Parse calls, is answered with
        // databaseError and no detail.
        try
        {
            switch (Request["scanningtargettype"])
            {
                case "3":
                    {
                        // Range validity is enforced only when the target is being enabled; a
                        // disabled target is saved with whatever start and end were posted.
                        var ipRange = new IpAddressRange(Request["IpStart"], Request["IpEnd"]);

                        if (hasToEnableScanningTarget && !ipRange.IsValid())
                        {
                            Response.Write("invalidRange");
                        }
                        else
                        {
                            // The twelve values are passed by position and must follow the
                            // procedure's parameter order. An unticked checkbox is null, SqlText
                            // keeps it null and string concatenation turns null into nothing, so
                            // it arrives as ''. A scalar of 1 means a new range was stored;
                            // anything else ends with failedIPCount and no schedule.
                            var isNewRange = int.Parse(db.Singleton("exec usp_ScanningIp_Add '" + SqlText(Request["IpStart"]) + "', '" + SqlText(Request["IpEnd"]) + "', '" + SqlText(Request["PingTimeout"]) +
                                    "', '" + SqlText(Request["chPing"]) + "', '" + SqlText(Request["savePingedId"]) + "', '" + SqlText(Request["chNoSSH"]) +
                                    "', '" + SqlText(Request["chWindows"]) + "', '" + SqlText(Request["SSHport"]) + "', '" + SqlText(Request["Description"]) + "', '" + SqlText(Request["SIPport"]) +
                                    "', '" + SqlText(Request["chNewWindowsOnly"]) + "', '" + SqlText(Request["chSIPOnly"]) + "'")) == 1;

                            if (isNewRange)
                            {
                                // This DomainSchedule call has the shape most branches share: day
                                // flag and time pairs for days 1 to 7, then the recurrence fields,
                                // the enabled flag, the numeric type and hiddenTarget.
                                SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                                    Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                                Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"]);
                                Response.Write("valid");
                            }
                            else
                            {
                                Response.Write("failedIPCount");
                            }
                        }

                        break;
                    }

                case "4":
                    {
                        NameValueCollection parameters = new NameValueCollection();
                        parameters.Add("@AssetGroup", Request["assetGroupSelect"]);
                        // Cases 4, 5 and 6 differ only in the procedure and the one field they
                        // pass: the chosen asset group id, the asset type name or the report
                        // query.
                        db.Exec("usp_ScanningAssetGroup_Add", parameters);

                        SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                            Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                        Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"]);
                        Response.Write("valid");
                        break;
                    }
                case "5":
                    {
                        NameValueCollection parameters = new NameValueCollection();
                        parameters.Add("@AssetType", Request["assetType"]);
                        db.Exec("usp_ScanningAssetType_Add", parameters);

                        SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                            Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                        Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"]);
                        Response.Write("valid");
                        break;
                    }
                case "6":
                    {
                        NameValueCollection parameters = new NameValueCollection();
                        parameters.Add("@Report", Request["report"]);
                        db.Exec("usp_ScanningReport_Add", parameters);

                        SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                            Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                        Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"]);
                        Response.Write("valid");
                        break;
                    }
                case "11":
                    {
                        // Each option flag is true only when its checkbox posted on; a field that
                        // was not posted gives false.
                        var neighbourScan = new NeighbourScan(
                        link: Request["target"],
                        description: Request["Description"],
                        credentialId: Api.Api.GetIntFromString(Request["importcredentialselect"]),
                        keepImportedAssets: Request["chGKeepImported"] != null ? Request["chGKeepImported"] == "on" : false,
                        importBrokenLinkAssets: Request["chGBrokenLinks"] != null ? Request["chGBrokenLinks"] == "on" : false,
                        ignoreVirtualNetworkAssets: Request["chIgnoreVirtualNetworkAssets"] != null ? Request["chIgnoreVirtualNetworkAssets"] == "on" : false,
                        ignoreWindowsWorkstationAssets: Request["chGIgnoreWindowsWorkstations"] != null ? Request["chGIgnoreWindowsWorkstations"] == "on" : false,
                        doNotScanAssetHost: Request["checkBoxDoNotScanHost"] != null ? Request["checkBoxDoNotScanHost"] == "on" : false,
                        doNotScanLastDigitIp: Request["checkBoxDoNotScanLastDigit"] != null ? Request["checkBoxDoNotScanLastDigit"] == "on": false
                        );

                        // Save must run first, because neighbourScan.Id and CredentialId are used
                        // below to link the new schedule.
                        neighbourScan.Save();

                        // The new schedule id comes back as a scalar and is parsed as an int; a
                        // non-numeric result throws and is answered with databaseError.
                        var scheduleAdd = int.Parse(db.Singleton("EXEC [usp_GNScanSchedule_Add] '" + SqlText(Request["Recurring"]) + "', '" + SqlText(Request["chRecurring"]) + "', '" + SqlText(Request["minhourip"]) + "', '" + SqlText(Request["WaitTime"]) + "', '"+ SqlText(Request["Enabled"]) +"' "));

                        // Links the new schedule to the saved scan and its credential; it needs
                        // scheduleAdd from the call above.
                        db.Exec("usp_Scheduling_Scan_Add","@scheduleid" ,scheduleAdd,"@Scantarget ", neighbourScan.Id,"@credid ",neighbourScan.CredentialId);

                        // One profile row per weekday, days 1 to 7, each with its posted time T
                        // and flag S.
                        db.Exec("[usp_GNScanProfile_add]", "@Day", 1 , "@scheduleid" ,scheduleAdd ,"@time ", Request["T1"] ,"@issunday " , Request["S1"]);
                        db.Exec("[usp_GNScanProfile_add]", "@Day", 2 , "@scheduleid" ,scheduleAdd ,"@time ", Request["T2"] ,"@issunday " , Request["S2"]);
                        db.Exec("[usp_GNScanProfile_add]", "@Day", 3 , "@scheduleid" ,scheduleAdd ,"@time ", Request["T3"] ,"@issunday " , Request["S3"]);
                        db.Exec("[usp_GNScanProfile_add]", "@Day", 4 , "@scheduleid" ,scheduleAdd ,"@time ", Request["T4"] ,"@issunday " , Request["S4"]);
                        db.Exec("[usp_GNScanProfile_add]", "@Day", 5 , "@scheduleid" ,scheduleAdd ,"@time ", Request["T5"] ,"@issunday " , Request["S5"]);
                        db.Exec("[usp_GNScanProfile_add]", "@Day", 6 , "@scheduleid" ,scheduleAdd ,"@time ", Request["T6"] ,"@issunday " , Request["S6"]);
                        db.Exec("[usp_GNScanProfile_add]", "@Day", 7 , "@scheduleid" ,scheduleAdd ,"@time ", Request["T7"] ,"@issunday " , Request["S7"]);

                        Response.Write("valid");
                        break;
                    }
                case "12":
                    {

                        // Creating the credential first gives awsCred the ScanTarget and CredId
                        // that usp_ls_ManageScanningTarget needs.
                        var awsCred = new AwsCredentials(Request["awscredential"],
                            Request["editcredname"],
                            Request["target"],
                            Request["Description"],
                            awsAccessKey: Request["editaccesskey"],
                            awsSecretKey: Request["editsecretkey"]);

                        awsCred.CreateCredential();

                        NameValueCollection parameters = new NameValueCollection();
                        parameters.Add("scantargettype", ScanTargetTypeCommand.AwsAccount);
                        parameters.Add("regionid", Request["awsregions"]);
                        parameters.Add("scantarget", awsCred.ScanTarget);
                        parameters.Add("credid", awsCred.CredId);
                        db.Exec("usp_ls_ManageScanningTarget", parameters);

                        SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                            Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                            Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"]);

                        Response.Write("valid");
                        break;
                    }
                case "13":
                    {
                        // Only the exact empty string is rejected here; a UniqueInformation that
                        // was not posted is null and goes on to the credential checks.
                        if (Request["UniqueInformation"] == "")
                        {
                            Response.Write("invalidTarget");
                        }
                        else
                        {

                            // Both lookups index Rows[0], so a credential without an ip config row
                            // or without a credentials row throws, and the reply becomes
                            // databaseError.
                            var getIP = db.GetDataTable("Select credpassword from credentials_config where token = 'ip' and CredId = '" + SqlText(Request["credential"]) + "'");
                            var getEnabledState = db.GetDataTable("Select enabled from credentials_credentials where credid = '" + SqlText(Request["credential"]) + "'");

                            // The posted value is accepted when the stored ip token is non-zero
                            // and equal to it, or when the credential is disabled. On acceptance
                            // the credential's password column takes the posted value and its
                            // enabled column takes True or False.
                            if ((LS.Utils.FixDbNull<int>(getIP.Rows[0]["credpassword"]) != 0 && Request["UniqueInformation"] == getIP.Rows[0]["credpassword"].ToString()) || LS.Utils.FixDbNull<int>(getEnabledState.Rows[0]["enabled"]) == 0)
                            {
                                var enabled = Request["Enabled"] == "on" ? "True" : "False";
                                db.Exec("UPDATE credentials_credentials SET credPassword = @credPassword, enabled = @enabled where credid = @credid", "@credPassword", Request["UniqueInformation"], "@enabled", enabled, "@credid", Request["credential"]);
                                SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                                    Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                                    Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"]);

                                Response.Write("valid");
                            }
                            else
                            {
                                Response.Write("failedIP");
                            }
                        }

                        break;
                    }
                case "14":
                case "15":
                case "16":
                case "17":
                case "18":
                case "19":
                case "20":
                case "21":
                    {
                        // Cases 14 to 21 share one path through BaseScanning. A credential of -1,
                        // or none at all, is rejected before anything is saved.
                        if (Request["credential"] == "-1" || Request["credential"] == null)
                        {
                            Response.Write("invalidCredentials");
                        }
                        else
                        {
                            if (Request["UniqueInformation"] != "")
                            {
                                // Here enabled is true whenever an Enabled field is posted at all,
                                // while the DomainSchedule call below checks for the exact value
                                // on.
                                var scan = new BaseScanning(
                                    mainScanParameter: Request["Target"],
                                    credential: Request["credential"],
                                    description: Request["Description"],
                                    enabled: Request["Enabled"] != null);

                                var newScan = scan.Add();

                                // A result that does not parse as Int32 is taken as the new target
                                // id and used for the filters and the schedule; a numeric result
                                // is answered with invalidTarget.
                                if (!Int32.TryParse(newScan, out int _))
                                {
                                    if (Request["scanningtargettype"] == "14" || Request["scanningtargettype"] == "20")
                                    {
                                        var azureSubScan = new ResourceGroupFilter(newScan, db);
                                        var resourceGroups = Request["ResourceGroupFilter"];
                                        if (!(resourceGroups == null))
                                        {
                                            // Resource group names arrive as one string joined by
                                            // #;#, and empty pieces are dropped, so a#;##;#b gives
                                            // a and b.
                                            foreach (var resourceGroup in resourceGroups.Split(new string[] { "#;#"}, StringSplitOptions.RemoveEmptyEntries))
                                            {
                                                NameValueCollection parameters = new NameValueCollection();
                                                parameters.Add("@ScanTargetId", newScan);
                                                parameters.Add("@Name", resourceGroup);

                                                azureSubScan.Add(parameters);
                                            }
                                        }
                                    }

                                    SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                                        Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                                        Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"]);

                                    Response.Write("valid");
                                }
                                else
                                {
                                    Response.Write("invalidTarget");
                                }
                            }
                            else
                            {
                                Response.Write("invalidTarget");
                            }
                        }
                        break;
                    }
                case "7":
                    {
                        // Rejects an empty workgroup or key; a field that was not posted is null,
                        // which does not equal the empty string and passes this test.
                        if (Request["workgroup"] != "" && Request["UniqueInformation"] != "")
                        {
                            NameValueCollection parameters = new NameValueCollection();
                            parameters.Add("@Workgroup", Request["workgroup"]);
                            parameters.Add("@Description", Request["Description"]);
                            parameters.Add("@ScheduleID", Request["ScheduleID"]);
                            db.Exec("usp_ScanningWorkgroup_Add", parameters);

                            SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                                Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                                Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"]);

                            Response.Write("valid");
                        }
                        else
                        {
                            Response.Write("invalidTarget");
                        }
                        break;
                    }
                case "10":
                    {
                        if (Request["target"] != "" && Request["UniqueInformation"] != "")
                        {
                            var chRecurring = Request["chRecurring"];
                            // When EveryXValue is posted, the target is always enabled and
                            // recurring, whatever the checkboxes said, and both overrides reach
                            // DomainSchedule below.
                            if (Request["EveryXValue"] != null)
                            {
                                hasToEnableScanningTarget = true;
                                chRecurring = "on";
                            }

                            NameValueCollection parameters = new NameValueCollection();
                            // The target is stored trimmed and upper-cased, so " corp " becomes
                            // CORP.
                            parameters.Add("@target", Request["target"].Trim().ToUpper());
                            parameters.Add("@Description", Request["Description"]);
                            parameters.Add("@Recurring", chRecurring != null ? "True" : "False");
                            parameters.Add("@EveryXMinutes", Request["EveryX"] == "M" ? "True" : "False");
                            parameters.Add("@EveryXValue", Request["EveryXValue"]);
                            parameters.Add("@Credid", Request["credential"]);
                            parameters.Add("@Enabled", hasToEnableScanningTarget ? "True" : "False");
                            db.Exec("usp_ScanningAssetOu_Add", parameters);
                            // Sets defaultScan to 1 for the posted credential in
                            // auzureActivedirectory_users_default.
                            db.Exec("UPDATE auzureActivedirectory_users_default SET defaultScan = 1 WHERE credid = @credid", "@credid", Request["credential"]);

                            SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                                Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                                Request["Recurring"], Request["WaitTime"], chRecurring, Request["minhourip"], hasToEnableScanningTarget, int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"]);

                            Response.Write("valid");
                        }
                        else
                        {
                            Response.Write("invalidTarget");
                        }

                        break;
                    }
                default:
                    {
                        // Domain targets. OU and site filter lists are rebuilt from the #;#-joined
                        // ous and sites fields, and OU filters switch the target to AdOu. A notice
                        // is registered, and a scan limit check decides whether the target row is
                        // created.
                        List<string> OUNames = new List<string>();
                        List<string> SiteNames = new List<string>();
                        //domain scan
                        if (Request["Target"] != "")
                        {

                            string[] stringsTochar = new string[] { "#;#" };
                            if (Request["ous"] != null)
                            {
                                if (Request["ous"] != "")
                                {
                                    foreach (var ous in Request["ous"].Split(stringsTochar, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        // GetUpperBound(0) is the length minus one, so entries of
                                        // up to 256 characters are kept: a 256-character entry
                                        // gives 255 and is added, while a 257-character entry
                                        // gives 256 and is dropped without a message.
                                        if (ous.ToCharArray().GetUpperBound(0) <= 255)
                                        {
                                            OUNames.Add(ous);
                                        }
                                    }
                                }
                            }

                            if (Request["sites"] != null)
                            {
                                string siteVal = Request["sites"];
                                if (siteVal != "")
                                {
                                    foreach (var site in siteVal.Split(stringsTochar, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        if (site.ToCharArray().GetUpperBound(0) <= 255)
                                        {
                                            SiteNames.Add(site);
                                        }
                                    }
                                }
                            }


                            // Any OU or site filter forces the target to be enabled.
                            if (OUNames.Count > 0 || SiteNames.Count > 0)
                            {
                                hasToEnableScanningTarget = true;
                            }

                            //If any Ou Filters are used then the scanning target are switched to OU type without GC OU;
                            var scanType = OUNames.Count > 0 ? ((int)ScanningTargetType.AdOu) : int.Parse(Request["scanningtargettype"]);
                            // With OU filters, the target becomes the server that
                            // AdDomainScanning.RetrieveSelectedAdServer picks for the posted name;
                            // without them the type and target stay as posted.
                            var scanTarget = OUNames.Count > 0 ? AdDomainScanning.RetrieveSelectedAdServer(Request["Target"]) : Request["Target"];
                            // The ADDOMSCAN notice is added before the limit check and then handed
                            // to CheckCanScan.
                            NoticeService notice = new()
                            {
                                NoticeId = "ADDOMSCAN",
                                ScantargetType = scanType,
                                Scantarget = scanTarget
                            };
                            notice.Add();

                            var schedule = new Sched();
                            // Request lookups ignore key case, so target is the same field as
                            // Target above. It is null only when it was not posted at all, and
                            // that ends with invalidScantarget.
                            if (Request["target"] != null)
                            {
                                if (GeneralUtility.webmode == (int)GeneralUtility.WebModeE.freemium)
                                {
                                    //As Freemium mode is only for scanning targets of type AD_Domain and AD_OU, a new schedule for this particular type
                                    //is created to have a known id and can add the scanningtarget related details associated with ADDomain/AdOu.
                                    schedule.Add();
                                }
                                else
                                {
                                    // Outside freemium mode the day flags and times go to
                                    // usp_Scheduling_ScanProfile_add_Domain, and Add is not called
                                    // on schedule.
                                    db.Exec("usp_Scheduling_ScanProfile_add_Domain", "@Day1", Request["S1"], "@timeDay1", Request["T1"], "@Day2", Request["S2"], "@timeDay2", Request["T2"], "@Day3", Request["S3"], "@timeDay3", Request["T3"],
                                        "@Day4", Request["S4"], "@timeDay4", Request["T4"], "@Day5", Request["S5"], "@timeDay5", Request["T5"], "@Day6", Request["S6"], "@timeDay6", Request["T6"], "@Day7", Request["S7"], "@timeDay7", Request["T7"]);
                                }
                                // CheckCanScan sees the type and target after the OU switch, plus
                                // the recurrence fields; false ends with limitreached, and no
                                // target or schedule is written after that.
                                var canScan = NoticeService.CheckCanScan(scanningTargetType: scanType,
                                        scanTarget: scanTarget, scheduleParams: new NameValueCollection {
                                                                                                      { "Recurring", Request["Recurring"] },
                                                                                                      { "waitTime", Request["WaitTime"] },
                                                                                                      { "chRecurring", Request["chRecurring"] },
                                                                                                      { "inMinutes", Request["minhourip"] }
                                                                                                  }, notice);
                                if (!canScan)
                                {
                                    Response.Write("limitreached");
                                }
                                else
                                {
                                    var createdScanningTarget = false;
                                    if (GeneralUtility.webmode == (int)GeneralUtility.WebModeE.freemium)
                                    {
                                        var foundScanningTarget = 0;
                                        // In freemium mode an existing target blocks creation.
                                        // EntraUsers targets are looked up by scantarget with
                                        // scanprofileScanTargetType 212, and other types by the
                                        // new schedule's id and scanType. isnull maps a missing id
                                        // to 0, which means not found.
                                        if (int.Parse(Request["scanningtargettype"]) == (int)ScanningTargetType.EntraUsers)
                                        {
                                            foundScanningTarget = int.Parse(db.Singleton("select isnull(scantargetid,0) as scantargetid from [dbo].[scanning_scantarget] where scanprofileScanTargetType=212 and isnull(scantargetid,0) <> 0 and scantarget = '" + SqlText(scanTarget) + "'", false));
                                        }
                                        else // other scanning targets
                                        {
                                            foundScanningTarget = int.Parse(db.Singleton("select isnull(scantargetid,0) as scantargetid from [dbo].[scanning_scantarget] where scantargetid = " + schedule.Id + " and scanprofileScanTargetType = " + scanType, false));
                                        }
                                        //Check if the scanningtarget was already added previously
                                        if (foundScanningTarget == 0)
                                        {
                                            NameValueCollection parameters4 = new NameValueCollection();
                                            parameters4.Add("@scanningtargettype", ScanTargetTypeCommand.AdDomain);
                                            parameters4.Add("@scantarget", scanTarget);
                                            parameters4.Add("@credid", Request["credential"]);
                                            parameters4.Add("@enabled", hasToEnableScanningTarget ? "True" : "False");
                                            // @idtoadd is -1 for a plain AdDomain target and the
                                            // schedule id for any other type.
                                            parameters4.Add("@idtoadd", scanType == ((int)ScanningTargetType.AdDomain) ? "-1" : schedule.Id.ToString());

                                            db.Exec("usp_ls_ManageScanningTarget", parameters4);
                                            createdScanningTarget = true;
                                        }
                                    }
                                    else
                                    {
                                        // Outside freemium mode the target row is created without
                                        // checking for an existing one.
                                        NameValueCollection parameters4 = new NameValueCollection();
                                        parameters4.Add("@scanningtargettype", ScanTargetTypeCommand.AdDomain);
                                        parameters4.Add("@scantarget", scanTarget);
                                        parameters4.Add("@credid", Request["credential"]);
                                        parameters4.Add("@enabled", hasToEnableScanningTarget ? "True" : "False");
                                        parameters4.Add("@idtoadd", scanType == ((int)ScanningTargetType.AdDomain) ? "-1" : schedule.Id.ToString());
                                        db.Exec("usp_ls_ManageScanningTarget", parameters4);
                                        createdScanningTarget = true;
                                    }
                                    if (createdScanningTarget)
                                    {
                                        // The type pattern binds tighter than &&, so this reads as
                                        // (scanType is 1 or 12) and no chGCSearch posted; such
                                        // targets answer valid at once and skip DomainSchedule.
                                        if (scanType is 1 or 12 && Request["chGCSearch"] == null)
                                        {
                                            Response.Write("valid");
                                            return;
                                        }


                                        // The schedule receives the type and target after the OU
                                        // switch, and the schedule id only when chGCSearch was
                                        // posted.
                                        SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                                            Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                                        Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], hasToEnableScanningTarget, scanType, scanTarget, id: Request["chGCSearch"] != null ? schedule.Id.ToString() : string.Empty);

                                        // For EntraUsers targets on a license whose type is not
                                        // ENT, the credential's defaultScan flag is set, the same
                                        // update as in type 10.
                                        if ((int.Parse(Request["scanningtargettype"]) == ((int)ScanningTargetType.EntraUsers)) && Ralvorix.Website.License.Info.GetLicenseLimits().Type != "ENT")
                                            db.Exec("UPDATE auzureActivedirectory_users_default SET defaultScan = 1 WHERE credid = @credid", "@credid", Request["credential"]);
                                        Response.Write("valid");
                                        return;

                                    }
                                    else
                                    {
                                        // Reached only in freemium mode, when the lookup above
                                        // found the target already present.
                                        Response.Write("invalidAdding");
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                Response.Write("invalidScantarget");
                                return;
                            }
                        }
                        else
                        {
                            Response.Write("invalidTarget");
                        }
                        break;
                    }
            }
        }
        catch (Exception)
        {
            Response.Write("databaseError");
        }


    }

    /// <summary>
    /// Adds one filter row to an existing target chosen by id, with the filter kind taken from the
    /// type query value. A kind not listed is ignored but still answered with valid, and any
    /// exception becomes databaseError.
    /// </summary>
    private void AddFilter()
    {
        try
        {
            NameValueCollection parameters = new NameValueCollection();
            switch (Request.QueryString["type"])
            {
                case "ou":
                    {
                        parameters.Add("@ou", Request["ou"]);
                        parameters.Add("@ScantargetID", Request["id"]);
                        new DbConnection().Exec("usp_ScanningOuFilter_Add", parameters);
                        break;
                    }
                case "site":
                    {
                        NameValueCollection parameters2 = new NameValueCollection();
                        parameters2.Add("@sitename", Request["sitename"]);
                        parameters2.Add("@ScantargetID", Request["id"]);
                        new DbConnection().Exec("usp_ScanningSitebound_Add", parameters2);
                        break;
                    }
                case "ivanti-folder":
                {
                    parameters.Add("@GroupPath", Request["groupPath"]);
                    parameters.Add("@ScantargetID", Request["id"]);
                    new DbConnection().Exec("usp_ScanningIvantiFilter_Add", parameters);
                    break;
                }
                case "resourceGroup":
                    {
                        parameters.Add("@ScanTargetId", Request["id"]);
                        parameters.Add("@Name", Request["resourceGroup"]);
                        // The resourceGroup kind parses id as an int and goes through
                        // AzureSubscriptionScanning's ResourceGroupFilter; a non-numeric id throws
                        // and ends as databaseError.
                        new AzureSubscriptionScanning(id: int.Parse(Request["id"])).ResourceGroupFilter.Add(parameters);

                        break;
                    }
            }
            Response.Write("valid");

        }
        catch (Exception)
        {
            Response.Write("databaseError");
        }

    }

    //DOMAIN AND RELATED
    private void CheckDomain()
    {
        // These three checks answer the posted value with plain Yes or No, taken from
        // ScanningActions or ADSIChecker.
        Response.Write(ScanningActions.CheckDomain(Request["domain"]) ? "Yes" : "No");
    }
    private void CheckDc()
    {
        Response.Write(ScanningActions.CheckDc(Request["domain"]) ? "Yes" : "No");
    }
    private void CheckAdsi()
    {
        Response.Write(ADSIChecker.Check(Request["adsi"]) ? "Yes" : "No");
    }

    /// <summary>
    /// Writes the edit dialog shell and loads the stored row for the posted id, chosen by type, for
    /// the render step. Unlike AddForm, most branches select by scantargetid and so return real
    /// stored values. The form posts to the Edit action.
    /// </summary>
    private void EditForm(ScanningTargetType scanningTargetType)
    {
        Response.Write("<div id=\"FormAddEditDetails\" class=\"quickDialog\" title=\"Edit scanning target\">");
        Response.Write("<form method=\"post\" action=\"ScanningMethods/ScanningserverActions.aspx?ScanningTargetAction=Edit\" id=\"editDomainForm\" class=\"editDomainForm\" onsubmit=\"return ValidateForm(this);\">");

        DbConnection db = new DbConnection();

        if (Request["type"] == "3")
        {
            //ip scan
            CurrentInformation = FirstRow(db.GetDataTable("Select * From scanning_ip where scantargetid = '" + SqlText(Request["id"]) + "'"));
        }
        else if (Request["type"] == "4")
        {
            //asset group
            CurrentInformation = FirstRow(db.GetDataTable("Select * From scanning_assetgroup where scantargetid = '" + SqlText(Request["id"]) + "'"));
            // Unlike AddForm, the groups are not ordered by name here.
            assetGroups = db.GetDataTable("Select AssetGroupID , AssetGroup from tblAssetgroups ");
        }
        else if (Request["type"] == "5")
        {
            CurrentInformation = FirstRow(db.GetDataTable("Select * From scanning_assettype where scantargetid = '" + SqlText(Request["id"]) + "'"));
            AssetTypes = db.GetDataTable("SELECT  DBAssetTypeID ,Icon,AssetType ,AssetTypename FROM AssetTypes WHERE AssetType != 'SNMP Device' AND AssetType != 'ESXiHost'");
        }
        else if (Request["type"] == "11")
        {
            CurrentInformation = FirstRow(db.GetDataTable("Select * From scanning_ou where scantargetid = '" + SqlText(Request["id"]) + "'"));
        }
        else if (Request["type"] == "12")
        {
            CurrentInformation = FirstRow(db.GetDataTable(@"SELECT ss.scantargetid, ss.scheduleid, ss.credid, 
            ss.scantarget, c.credname, (cred.credentialtype - 200) AS accounttype, ss.regionid FROM scanning_scantarget ss
            LEFT JOIN credentials cred ON ss.credid = cred.credencode 
            LEFT JOIN credentials_credentials c ON cred.credencode = c.credid 
                WHERE ss.scantargetid = '" + SqlText(Request["id"]) + "'"));
            AwsCredentials = Credential.ListByCredType(CredentialType.AwsAccessKeySecretKey);
            AwsRegions = AwsRegion.GetRegions();
        }
        else if (Request["type"] == "14")
        {
            CurrentInformation = FirstRow(db.GetDataTable("Select s.scantargetid, s.scheduleid, c.credname,c.credid from scanning_scantarget s left join credentials_credentials c on s.credid =  c.credid where s.scantargetid = '" + SqlText(Request["id"]) + "'"));
            ResourceGroupFilter = new ResourceGroupFilter(Request["id"], db);
        }
        else if (Request["type"] == "19" || Request["type"] == "20" || Request["type"] == "21" || Request["type"] == "13" || Request["type"] == "16" || Request["type"] == "17" || Request["type"] == "18" || Request["type"] == "15")
        {
            CurrentInformation = FirstRow(db.GetDataTable("Select s.scantargetid, s.name, s.scheduleid, c.credname,c.credid from scanning_scantarget s left join credentials_credentials c on s.credid = c.credid where s.scantargetid = '" + SqlText(Request["id"]) + "'"));
            // Type 18 keeps Name encrypted; it is decrypted into the loaded DataRow before
            // rendering, and the change stays in that row and is not written back here.
            if (Request["type"] == "18")
            {
                CurrentInformation["Name"] = DbConnection.DecryptValue(CurrentInformation["Name"].ToString());
            }
        }
        else if (Request["type"] == "1")
        {
            //domain
            CurrentInformation = FirstRow(db.GetDataTable("SELECT * From scanning_domain where Scantargetid = '" + SqlText(Request["id"]) + "'"));
            // Domain edits also load the stored OU and site filters that the render step lists.
            OUFilters = db.GetDataTable("Select ou from scanning_oufilter where scantargetid = '" + SqlText(Request["id"]) + "'");
            SiteFilters = db.GetDataTable("Select sitename from scanning_sitefilter where scantargetid = '" + SqlText(Request["id"]) + "'");
        }
        else if (Request["type"] == "10")
        { //asset ou
            CurrentInformation = FirstRow(db.GetDataTable("SELECT * From scanning_workgroup where Scantargetid = '" + SqlText(Request["id"]) + "'"));
        }
        else
        {
            //workgroup
            CurrentInformation = FirstRow(db.GetDataTable("SELECT * From scanning_domain where Scantargetid = '" + SqlText(Request["id"]) + "'"));
        }

        if (_isUnlimitedAssetsFeatureEnabled.HasLicense)
        {
            LicenseInfo = Ralvorix.Website.License.Info.LicenseInfo();
        }

        var hasStringStartTag = GeneralUtility.webmode == (int)GeneralUtility.WebModeE.normal ||
                                scanningTargetType == ScanningTargetType.IntuneV2 ||
                                scanningTargetType == ScanningTargetType.Office365v2 ||
                                scanningTargetType == ScanningTargetType.EntraUsers;
        if (hasStringStartTag)
        {
            Response.Write("<table>");
        }

        // A WarningMessage from the request is written HTML-encoded inside the form.
        Response.Write(HttpUtility.HtmlEncode(Request["WarningMessage"]));

        if (scanningTargetType == ScanningTargetType.IPaddress)
        {
            OUFilters = null;
            SiteFilters = null;
        }

        if (hasStringStartTag)
        {
            Response.Write("</table>");
        }

        Response.Write("</form>");
        Response.Write("</div>");
    }

    /// <summary>
    /// Saves changes to an existing target, keyed mostly by the posted UniqueInformation, and
    /// answers with the same kind of status tokens as Add. An exception is answered with its
    /// message, with double quotes turned into single quotes, so Bad "id" becomes Bad 'id'.
    /// </summary>
    private void Edit()
    {
        DbConnection db = new DbConnection();
        try
        {

            // The duplicate check needs a type and a key that is not the empty string; a key that
            // was not posted is null and still runs the check. Hits are ignored for type 4.
            if (!string.IsNullOrEmpty(Request["scanningtargettype"]) && Request["UniqueInformation"] != "")
            {
                DataTable chkSelDataTable = db.GetDataTable("exec usp_ls_ValidateScanningTargetOnAdd @ScanningtargetType='" + SqlText(Request["scanningtargettype"]) + "',@target='" + SqlText(Request["UniqueInformation"]) + "'");
                if (chkSelDataTable.Rows.Count > 0 && Request["scanningtargettype"] != "4")
                {
                    Response.Write("targetAlreadyExist");
                    return;
                }
            }

            switch (Request["scanningtargettype"])
            {
                case "3":
                    {
                        var ipRange = new IpAddressRange(Request["IpStart"], Request["IpEnd"]);
                        // isEdit is 1 when the target is enabled, and only then must the new range
                        // be valid.
                        var isEdit = Request["Enabled"] != null && Request["Enabled"] == "on" ? 1 : 0;

                        if (isEdit == 1 && !ipRange.IsValid())
                        {
                            Response.Write("invalidRange");
                        }
                        else
                        {
                            // Fourteen positional values: the IP fields as in Add, plus the old
                            // start-end key from UniqueInformation and isEdit. The procedure can
                            // return invalidScantarget, which is passed back as is; any other
                            // result counts as success.
                            var result = db.Singleton(("exec usp_ScanningIp_Edit '" + SqlText(Request["IpStart"]) + "', '" + SqlText(Request["IpEnd"]) + "', '" + SqlText(Request["PingTimeout"]) + "', '"
                                + SqlText(Request["chPing"]) + "', '" + SqlText(Request["savePingedId"]) + "', '" + SqlText(Request["chNoSSH"])
                                + "', '" + SqlText(Request["chWindows"]) + "', '" + SqlText(Request["SSHport"]) + "', '" + SqlText(Request["Description"]) + "'" + ", '" + SqlText(Request["UniqueInformation"]) + "'" + ",'" + SqlText(Request["SIPport"]) + "'" + ",'" +
                                SqlText(Request["chNewWindowsOnly"]) + "'" + ",'" + SqlText(Request["chSIPOnly"]) + "'" + ",'" + isEdit + "'"));
                            if (result == "invalidScantarget")
                            {
                                Response.Write("invalidScantarget");
                            }
                            else
                            {
                                SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                                    Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                                Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"]);

                                Response.Write("valid");
                            }
                        }

                        break;
                    }

                case "4":
                    {
                        NameValueCollection parameters = new NameValueCollection();
                        parameters.Add("@AssetGroupID", Request["assetGroupSelect"]);
                        parameters.Add("@AssetGroupScanID", Request["UniqueInformation"]);
                        db.Exec("usp_ScanningAssetGroup_Edit", parameters);

                        // For cases 4, 5 and 6, UniqueInformation is both the row's
                        // AssetGroupScanID and the last DomainSchedule argument.
                        SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                            Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                        Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"], Request["UniqueInformation"]);

                        Response.Write("valid");
                        break;
                    }
                case "5":
                    {
                        NameValueCollection parameters = new NameValueCollection();
                        parameters.Add("@AssetType", Request["assetType"]);
                        parameters.Add("@AssetGroupScanID", Request["UniqueInformation"]);
                        db.Exec("usp_ScanningAssetType_Edit", parameters);

                        SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                            Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                        Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"], Request["UniqueInformation"]);

                        Response.Write("valid");
                        break;
                    }
                case "6":
                    {
                        NameValueCollection parameters = new NameValueCollection();
                        parameters.Add("@Report", Request["report"]);
                        parameters.Add("@AssetGroupScanID", Request["UniqueInformation"]);
                        db.Exec("usp_ScanningReport_Edit", parameters);

                        SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                            Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                        Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"], Request["UniqueInformation"]);

                        Response.Write("valid");
                        break;
                    }
                case "11":
                    {
                        var neighbourScan = new NeighbourScan(
                            link: Request["target"],
                            description: Request["Description"],
                            credentialId: Api.Api.GetIntFromString(Request["importcredentialselect"]),
                            keepImportedAssets: Request["chGKeepImported"] != null ? Request["chGKeepImported"] == "on" : false,
                            importBrokenLinkAssets: Request["chGBrokenLinks"] != null ? Request["chGBrokenLinks"] == "on" : false,
                            ignoreVirtualNetworkAssets: Request["chIgnoreVirtualNetworkAssets"] != null ? Request["chIgnoreVirtualNetworkAssets"] == "on" : false,
                            ignoreWindowsWorkstationAssets: Request["chGIgnoreWindowsWorkstations"] != null ? Request["chGIgnoreWindowsWorkstations"] == "on" : false,
                            doNotScanAssetHost: Request["checkBoxDoNotScanHost"] != null ? Request["checkBoxDoNotScanHost"] == "on" : false,
                            doNotScanLastDigitIp: Request["checkBoxDoNotScanLastDigit"] != null ? Request["checkBoxDoNotScanLastDigit"] == "on": false
                        );
                        // Save runs before the schedule update, because the credential update
                        // below uses neighbourScan.CredentialId.
                        neighbourScan.Save();
                        // RecurringOn, EveryXMinutes and Enabled are sent as 1 or 0. Minutes is
                        // matched against the option value the form writes, so Hour gives 0.
                        var neighbourScanUpdateResponse = db.Exec("[usp_GNScanSchedule_Update] @ScheduleId, @Recurring, @RecurringOn, @EveryXMinutes, @EveryXValue, @Enabled", "@ScheduleId",
                            Request["UniqueInformation"],"@Recurring", Request["chRecurring"],"@RecurringOn", Request["chRecurring"] == "on" ? "1" : "0" ,"@EveryXMinutes", Request["minhourip"] == "Minutes" ? "1" : "0", "@EveryXValue", Request["WaitTime"],"@Enabled", Request["Enabled"] == "on" ? "1" : "0");
                        // Moves every target row of this schedule to the saved credential.
                        db.Exec("UPDATE dbo.scanning_scantarget SET credid=@credid WHERE ScheduleID=@ScheduleId", "@ScheduleId", Request["UniqueInformation"], "@credid", neighbourScan.CredentialId);
                        // The seven profile updates mirror Add's seven inserts, day 1 to 7 with T
                        // and S.
                        db.Exec("[usp_GNScanProfile_Update]", "schedule", Request["UniqueInformation"], "@Day", 1, "@time", Request["T1"], "@issunday", Request["S1"]);
                        db.Exec("[usp_GNScanProfile_Update]", "schedule", Request["UniqueInformation"], "@Day", 2, "@time", Request["T2"], "@issunday", Request["S2"]);
                        db.Exec("[usp_GNScanProfile_Update]", "schedule", Request["UniqueInformation"], "@Day", 3, "@time", Request["T3"], "@issunday", Request["S3"]);
                        db.Exec("[usp_GNScanProfile_Update]", "schedule", Request["UniqueInformation"], "@Day", 4, "@time", Request["T4"], "@issunday", Request["S4"]);
                        db.Exec("[usp_GNScanProfile_Update]", "schedule", Request["UniqueInformation"], "@Day", 5, "@time", Request["T5"], "@issunday", Request["S5"]);
                        db.Exec("[usp_GNScanProfile_Update]", "schedule", Request["UniqueInformation"], "@Day", 6, "@time", Request["T6"], "@issunday", Request["S6"]);
                        db.Exec("[usp_GNScanProfile_Update]", "schedule", Request["UniqueInformation"], "@Day", 7, "@time", Request["T7"], "@issunday", Request["S7"]);

                        Response.Write("valid");
                        break;
                    }
                case "12":
                    {
                        // isEdit: true makes the credential object update instead of create. The
                        // target row then gets the region and credential from the posted selects.
                        var awsCredUpdate = new AwsCredentials(Request["awscredential"],
                            Request["editcredname"],
                            Request["target"],
                            Request["Description"],
                            awsAccessKey: Request["editaccesskey"],
                            awsSecretKey: Request["editsecretkey"],
                            isEdit: true);

                        awsCredUpdate.UpdateCredential();

                        NameValueCollection parameters = new NameValueCollection();
                        parameters.Add("scantargettype", ScanTargetTypeCommand.AwsAccount);
                        parameters.Add("regionid", Request["awsregions"]);
                        parameters.Add("credid", Request["awscredential"]);
                        db.Exec("usp_ls_ManageScanningTarget", parameters);

                        SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                            Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                            Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"], Request["UniqueInformation"]);

                        Response.Write("valid");
                        break;
                    }
                case "13":
                    {
                        var config_ip = db.GetDataTable("Select credpassword from credentials_config where token = 'ip' and CredId = '" + SqlText(Request["credentialid"]) + "'");
                        var getEnabledState = db.GetDataTable("Select enabled from credentials_credentials where credid = '" + SqlText(Request["credentialid"]) + "'");

                        // Accepted when no ip is stored (0), when the posted key equals the stored
                        // ip, or when the credential is disabled. Rows[0] throws when a lookup is
                        // empty, and the catch answers with that exception's message.
                        if (LS.Utils.FixDbNull<int>(config_ip.Rows[0][0]) == 0 || Request["UniqueInformation"] == config_ip.Rows[0][0].ToString() || LS.Utils.FixDbNull<int>(getEnabledState.Rows[0]["enabled"]) == 0)
                        {
                            // The password column takes credIP here, not UniqueInformation as in
                            // Add.
                            db.Exec("UPDATE credentials_credentials SET credPassword = @credPassword where credid = @credid", "@credPassword", Request["credIP"], "@credid", Request["credentialid"]);

                            NameValueCollection parameters = new NameValueCollection();
                            parameters.Add("scantargetid", Request["scantargetid"]);
                            parameters.Add("scantarget", Request["credname"]);
                            parameters.Add("credid", Request["credentialid"]);
                            db.Exec("usp_ls_ManageScanningTarget", parameters);

                            SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                                Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                                Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"], Request["UniqueInformation"]);

                            Response.Write("valid");
                        }
                        else
                        {
                            Response.Write("failedIP");
                        }

                        break;
                    }
                case "14":
                case "15":
                case "16":
                case "17":
                case "18":
                case "19":
                case "20":
                case "21":
                {
                    if (Request["credential"] == "-1" || Request["credential"] == null)
                    {
                        Response.Write("invalidCredentials");
                    }
                    else
                    {
                        if (Request["UniqueInformation"] != "")
                        {
                            var scan = new BaseScanning(
                                scantargetId: Request["scantargetID"],
                                mainScanParameter: Request["Target"],
                                credential: Request["credential"],
                                description: Request["Description"],
                                enabled: Request["Enabled"] != null);
                            
                            // Updates the existing target identified by scantargetID with the
                            // posted values.
                            scan.Edit();

                            // Filter sync for types 14 and 20. Posted names not yet stored are
                            // added, stored names that were posted again are kept, and the stored
                            // names left over are deleted. For example, with a and b stored and
                            // b#;#c posted, c is added, b is kept and a is deleted.
                            if (Request["scanningtargettype"] == "14" || Request["scanningtargettype"] == "20")
                            {
                                var azureSubScan = new AzureSubscriptionScanning(id: int.Parse(Request["scantargetID"]));

                                var existingFilters = azureSubScan.ResourceGroupFilter.GetValues();

                                var existingFiltersFiltered = new List<string>();

                                foreach (DataRow filter in existingFilters.Rows)
                                {
                                    existingFiltersFiltered.Add(filter["name"].ToString());
                                }

                                string filtersString = Request["ResourceGroupFilter"] ?? "" ;
                                List<string> filtersList = new List<string>(filtersString.Split(new string[] { "#;#" }, StringSplitOptions.RemoveEmptyEntries));

                                foreach (var fromClient in filtersList)
                                {
                                    // Matching uses string.Equals, so names that differ only in
                                    // case, such as RG and rg, count as different.
                                    string fromDb = existingFiltersFiltered.Find(el => el.Equals(fromClient));
                                    if (fromDb == null)
                                    {
                                        NameValueCollection parameters = new NameValueCollection()
                                        {
                                            {
                                                "@ScanTargetId", Request["scantargetID"]
                                            },
                                            {
                                                "@Name", fromClient
                                            }
                                        };
                                        azureSubScan.ResourceGroupFilter.Add(parameters);
                                        // A name that is not stored and is posted twice is passed
                                        // to Add twice, because the stored list is not extended
                                        // after an add.
                                        continue;
                                    }
                                    // Removing the match from the stored list marks it as kept;
                                    // whatever remains after the loop is deleted below.
                                    existingFiltersFiltered.RemoveAll(el => el.Equals(fromDb));
                                }

                                if (existingFiltersFiltered.Count > 0)
                                {
                                    foreach (var extraFilter in existingFiltersFiltered)
                                    {
                                        NameValueCollection parameters = new NameValueCollection()
                                        {
                                            {
                                                "@ScanTargetId", Request["scantargetID"]
                                            },
                                            {
                                                "@Name", extraFilter
                                            }
                                        };
                                        azureSubScan.ResourceGroupFilter.Delete(parameters);
                                    }
                                }
                            }

                            SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                                Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                                Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"], Request["UniqueInformation"]);
                            Response.Write("valid");
                        }
                        else
                        {
                            Response.Write("invalidTarget");
                        }
                    }

                    break;
                }
                case "7":
                    {
                        if (Request["workgroup"] != "" && Request["UniqueInformation"] != "")
                        {
                            NameValueCollection parameters = new NameValueCollection();
                            parameters.Add("@workgroup", Request["workgroup"]);
                            parameters.Add("@Description", Request["Description"]);
                            parameters.Add("@SearchID", Request["UniqueInformation"]);
                            db.Exec("usp_ScanningWorkgroup_Edit", parameters);

                            SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                                Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                                Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"], Request["UniqueInformation"]);
                            Response.Write("valid");
                        }
                        else
                        {
                            Response.Write("invalidTarget");
                        }

                        break;
                    }
                case "10":
                    {
                        // Unlike Add, there is no EveryXValue override here: recurrence and
                        // enabled follow the posted checkboxes.
                        if (Request["target"] != "" && Request["UniqueInformation"] != "")
                        {
                            NameValueCollection parameters = new NameValueCollection();
                            parameters.Add("@target", Request["target"].Trim().ToUpper());
                            parameters.Add("@Description", Request["Description"]);
                            parameters.Add("@Recurring", Request["chRecurring"] != null ? "True" : "False");
                            parameters.Add("@EveryXMinutes", Request["EveryX"] == "M" ? "True" : "False");
                            parameters.Add("@EveryXValue", Request["EveryXValue"]);
                            parameters.Add("@Credid", Request["credential"]);
                            parameters.Add("@SearchID", Request["UniqueInformation"]);
                            db.Exec("usp_ScanningAssetOu_Edit", parameters);

                            db.Exec("UPDATE auzureActivedirectory_users_default SET defaultScan = 1 WHERE credid = @credid", "@credid", Request["credential"]);

                            SChedule.DomainSchedule(Request["S1"], Request["T1"], Request["S2"], Request["T2"], Request["S3"], Request["T3"],
                                Request["S4"], Request["T4"], Request["S5"], Request["T5"], Request["S6"], Request["T6"], Request["S7"], Request["T7"],
                                Request["Recurring"], Request["WaitTime"], Request["chRecurring"], Request["minhourip"], Request["Enabled"] == "on", int.Parse(Request["scanningtargettype"]), Request["hiddenTarget"], Request["UniqueInformation"]);

                            Response.Write("valid");
                        }
                        else
                        {
                            Response.Write("invalidTarget");
                        }

                        break;
                    }
                default:
                    {
                        //domain scan
                        if (Request["Target"] != "" && Request["Credential"] != "")
                        {
                            // Reached only when both Target and Credential are posted non-empty;
                            // Request's key lookup ignores case, so Credential is the same field
                            // as credential.
                            NameValueCollection parameters = new NameValueCollection();
                            parameters.Add("@scantarget", Request["Target"]);
                            // The global catalog flag is True only for type 1.
                            parameters.Add("@Globalcatalog", Request["scanningtargettype"] == "1" ? "True" : "False");
                            parameters.Add("@Description", Request["Description"]);
                            parameters.Add("@Credid", Request["credential"]);
                            parameters.Add("@ScheduleID", Request["UniqueInformation"]);
                            // This branch updates only the domain row and makes no DomainSchedule
                            // call.
                            db.Exec("usp_ScanningDomain_Edit", parameters);

                            Response.Write("valid");
                        }
                        else
                        {
                            Response.Write("invalidTarget");
                        }

                        break;
                    }
            }


        }
        catch (Exception wex)
        {
            // The message goes back as the reply, with double quotes replaced by single quotes.
            Response.Write(wex.Message.Replace("\"", "'"));
        }

    }

    /// <summary>
    /// Replaces a filter on a target through the *_Delete_Add procedures. Unlike AddFilter, an
    /// unknown kind writes nothing, and an exception is answered with its message instead of
    /// databaseError.
    /// </summary>
    private void EditFilter()
    {
        string type = Request.QueryString["type"];

        try
        {
            DbConnection db = new DbConnection();
            NameValueCollection parameters = new NameValueCollection();
            switch (type)
            {
                case "ou":
                    {
                        parameters.Add("@ou", Request["ou"]);
                        parameters.Add("@ScantargetID", Request["id"]);
                        db.Exec("usp_ScanningOuFilter_Delete_Add", parameters);
                        Response.Write("valid");
                        break;
                    }
                case "site":
                    {
                        NameValueCollection parameters2 = new NameValueCollection();
                        parameters2.Add("@sitename", Request["sitename"]);
                        parameters2.Add("@ScantargetID", Request["id"]);
                        db.Exec("usp_ScanningSitebound_Delete_Add", parameters2);
                        Response.Write("valid");
                        break;
                    }
                case "ivanti-folder":
                {
                    parameters.Add("@GroupPath", Request["groupPath"]);
                    parameters.Add("@ScantargetID", Request["id"]);
                    db.Exec("usp_ScanningIvantiFilter_Delete_Add", parameters);
                    Response.Write("valid");
                    break;
                }
                case "resourceGroup":
                    {
                        var scanTargetId = Request["id"];
                        var azureResourceGroup = Request["resourceGroup"];
                        parameters.Add("@ScanTargetId", scanTargetId);
                        parameters.Add("@Name", azureResourceGroup);
                        var azSubScan = new AzureSubscriptionScanning(id: int.Parse(scanTargetId));
                        // Delete followed by Add with the same target id and name, so the row
                        // stored for that name is written again.
                        azSubScan.ResourceGroupFilter.Delete(parameters);
                        azSubScan.ResourceGroupFilter.Add(parameters);
                        Response.Write("valid");

                        break;
                    }
            }


        }
        catch (Exception wex)
        {
            Response.Write(wex.Message.Replace("\"", "'"));
        }
    }

    /// <summary>
    /// Writes an empty scan-now dialog shell. For type 1 it also loads the target's ids by domain
    /// name, limited to scanprofileScanTargetType values below 10.
    /// </summary>
    private void ScanForm()
    {
        Response.Write("<div id=\"FormAddEditDetails\" class=\"quickDialog\" title=\"Scan now\">");
        Response.Write("<form method=\"post\" action=\"ScanningMethods/ScanningserverActions.aspx?ScanningTargetAction=Edit\" id=\"editDomainForm\" class=\"editDomainForm\" onsubmit=\"return ValidateForm(this);\">");

        DbConnection db = new DbConnection();
        if (Request["type"] == "1")
        {
            //domain
            CurrentInformation = FirstRow(db.GetDataTable("select scanningtargetid,scheduleid from scanning_scantarget where scantarget = '" + SqlText(Request["domain"]) + "' and scanprofileScanTargetType  < 10"));
        }

        Response.Write("</form>");
        Response.Write("</div>");
    }

    /// <summary>
    /// Returns a JSON array of id/text objects, one per user row in query order. A row with
    /// Username u1 and UserCaption User One becomes {id: u1, text: User One}.
    /// </summary>
    private void GetOwners()
    {
        DbConnection db = new DbConnection();
        DataTable dt = db.GetDataTable("SELECT Username AS ID, UserCaption AS Owner FROM AuzureActiveDirectory_Users;");
        var arr = new object[dt.Rows.Count];
        int i = 0;
        foreach (DataRow row in dt.Rows)
        {
            arr[i++] = new { id = row["ID"], text = row["Owner"] };
        }
        Response.Write(LS.Json.Serialize(arr));
    }

    private void GetBelratorPatient()
    {
        DbConnection db = new DbConnection();
        // Same JSON shape, with the patient's Username as id and Fullname as text.
        DataTable dt = db.GetDataTable("SELECT Username AS ID, Fullname AS Ohelpatient FROM BelratorAsset_Patient;");
        var arr = new object[dt.Rows.Count];
        int i = 0;
        foreach (DataRow row in dt.Rows)
        {
            arr[i++] = new { id = row["ID"], text = row["Ohelpatient"] };
        }
        Response.Write(LS.Json.Serialize(arr));
    }

    private void GetManagedBy()
    {
        DbConnection db = new DbConnection();
        // Managedby serves as both id and text. Equal values are not merged, so each row gives its
        // own entry.
        DataTable dt = db.GetDataTable("SELECT Managedby FROM BelratorAsset_Patient;");
        var arr = new object[dt.Rows.Count];
        int i = 0;
        foreach (DataRow row in dt.Rows)
        {
            arr[i++] = new { id = row["Managedby"], text = row["Managedby"] };
        }
        Response.Write(LS.Json.Serialize(arr));
    }

    /// <summary>
    /// Writes a fixed HTML panel of options: a ticket id, owner updates from a chosen user, from
    /// the last logged on user or from the credential, and, when licensed, extra patient and
    /// managed-by selects. The ticket id input starts disabled, and every select is written empty.
    /// </summary>
    private void SaveOldValues()
    {
        Response.Write(@"<div style=""float:left""><input type=""checkbox"" id=""setTicket"">&nbsp;<span style=""font-weight:bold;"">Set ticket</span></div><div style=""clear:both;"" disabled=""true"">&nbsp;</div>");
        Response.Write(@"<div style=""margin-left:19px"">");
        Response.Write(@"<hr style=""background-color:#939393 !important;height:1px;border: 0;"" />");
        Response.Write(@"<div style=""float:left"">");
        Response.Write(@"<label for=""ticketid"">Ticket ID:</label>&nbsp;&nbsp;<input type=""number"" value = ""0"" min=""0"" step=""1"" id=""ticketid"" name=""ticketid"" disabled=""true"" />");
        Response.Write(@"<div style=""padding:6px 0;"">");
        Response.Write(@"<img alt=""info"" src=""../images/infogreen16.png"" />");
        Response.Write(@"<span style=""vertical-align: middle;"">This value will be set on the Computer asset type ticketid column.</span>");
        Response.Write(@"</div>");
        Response.Write(@"</div>");
        Response.Write(@"<div style=""clear:both;"" ></div>");
        Response.Write(@"<hr style=""background-color:#939393 !important;height:1px;border: 0;"" />");
        Response.Write(@"</div>");
        Response.Write(@"<div style=""float:left"">");
        Response.Write(@"<input type=""checkbox"" id=""updateOwner"" ><label for=""updateOwner"">Update Owner</label>");
        Response.Write(@"</div>");
        Response.Write(@"<div style=""float:right"">");
        Response.Write(@"<span class=""textInfoLayout"">This will update the computer ownership.</span>");
        Response.Write(@"</div>");
        Response.Write(@"<div style=""clear:both;"" ></div>");
        Response.Write(@"<div style=""float:left"">");
        Response.Write(@"<select id=""owners"" name=""owner"" style=""width:275px;""></select>");
        Response.Write(@"</div>");
        Response.Write(@"<div style=""clear:both;"" >&nbsp;</div>");
        Response.Write(@"<div style=""float:left"">");
        Response.Write(@"<input type=""checkbox"" id=""updateOwnerFromUser""><label for=""updateOwnerFromUser"">Update Owner from Last Logged On User</label>");
        Response.Write(@"</div>");
        Response.Write(@"<div style=""float:right"">");
        Response.Write(@"<span class=""textInfoLayout"">This will update the computer ownership from the detected last logged on domain users.</span>");
        Response.Write(@"</div>");
        Response.Write(@"<div style=""clear:both;""></div>");
        Response.Write(@"<hr style=""background-color:#939393 !important;height:1px;border: 0;"" />");
        Response.Write(@"<div style=""float:left"">");
        Response.Write(@"<input type=""checkbox"" id=""updateOwnerFromCredential""><label for=""updateOwnerFromCredential"">Update Owner from Credential</label>");
        Response.Write(@"</div>");
        Response.Write(@"<div style=""float:right"">");
        Response.Write(@"<span class=""textInfoLayout"">This will update the computer ownership from the associated Microsoft Entra ID credential.</span>");
        Response.Write(@"</div>");
        Response.Write(@"<div style=""clear:both;""></div>");
        Response.Write(@"<hr style=""background-color:#939393 !important;height:1px;border: 0;"" />");

        // The extra block needs LicenseInfo to be loaded and a positive ExtraEntraFeaturesEnabled
        // in its first row; int.Parse throws if that value is not numeric.
        if (LicenseInfo != null && int.Parse(LicenseInfo.Rows[0]["ExtraEntraFeaturesEnabled"].ToString()) > 0)
        {
            Response.Write(@"<div class=""patch-assets-scans-copy-belrator"">");
            Response.Write(@"<div style=""float:left"">");
            Response.Write(@"<input type=""checkbox"" id=""ohelpatient""><label for=""ohelpatient"">Belrator Patient</label>");
            Response.Write(@"</div>");
            Response.Write(@"<div style=""clear:both;"" ></div>");
            Response.Write(@"<div style=""float:left;"">");
            Response.Write(@"<select id=""ohelpatient_val"" name=""patient""  style=""width:275px;""></select>");
            Response.Write(@"</div>");
            Response.Write(@"<div style=""clear:both;"" >&nbsp;</div>");
            Response.Write(@"<div style=""float:left"">");
            Response.Write(@"<input type=""checkbox"" id=""managedby""><label for=""managedby"">Managed by</label>");
            Response.Write(@"</div>");
            Response.Write(@"<div style=""clear:both;"" ></div>");
            Response.Write(@"<div style=""float:left;"">");
            Response.Write(@"<select id=""managedby_val"" name=""managedby"" value="" "" style=""width:275px;""></select>");
            Response.Write(@"<div display""none""></div>");
            Response.Write(@"</div>");
            Response.Write(@"</div>");
        }

        Response.Write(@"<div style=""clear:both;""></div>");
        Response.Write(@"<div style=""clear:both;""></div>");
    }

    /// <summary>
    /// Returns the first row, or, for an empty table, a new row built from the table's columns.
    /// That row holds the column defaults, which are DBNull unless the table sets them, and is not
    /// added to the table. This lets callers read any selected column without a null check.
    /// </summary>
    private static DataRow FirstRow(DataTable table)
    {
        return table.Rows.Count > 0 ? table.Rows[0] : table.NewRow();
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
    /// becomes it''s; null stays null.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
}
