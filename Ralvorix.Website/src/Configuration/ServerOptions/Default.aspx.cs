/*
 * Builds the scan server options page on the Config.master layout. BuildMainContent creates every
 * checkbox and text box, keeps them in the protected fields and adds them to the MainContent
 * placeholder. The render delegates later write hand-built markup and place each control through
 * RenderControl, so the controls must be created before rendering. RenderHeadContent and
 * RenderHeadFunctions emit one inline script that disables conflicting options and, half a second
 * after any change, validates the whole form and posts it back to this page for the server named
 * in its query string. Page properties such as ServerName, Servers and Fetcher supply the
 * per-server values.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Models;
using Ralvorix.FeatureToggles;

public partial class Configuration_Serveroptions_Default
{
    /// <summary>
    /// BuildMainContent assigns each field under an ID equal to the field's own name, and the
    /// inline script addresses the input as MainContent_MainContent_ plus that name. Renaming a
    /// field's ID therefore silently cuts it off from its client-side rules.
    /// </summary>
    protected CheckBox SADDCOMP;
    protected CheckBox SADDUSER;
    protected CheckBox ScanLastLogon;
    protected CheckBox REFRADCOMP;
    protected CheckBox REFRADUSERS;
    /// <summary>
    /// The four AzureAd scanning fields are always created and added to the control tree. Their
    /// markup and the script that manages them are only written when
    /// FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled is true.
    /// </summary>
    protected CheckBox ScanDisabledAzureAdDevices;
    protected CheckBox ScanDisabledAzureAdUsers;
    protected CheckBox RefreshAzureAdDeviceDetails;
    protected CheckBox RefreshAzureAdUserDetails;
    /// <summary>
    /// MAKEACTIVE has no days field and no client-side dependencies; a change to it falls through
    /// to the change handler's last branch, which only posts the form.
    /// </summary>
    protected CheckBox MAKEACTIVE;
    /// <summary>
    /// NACOMP and the checkbox fields like it each pair with the TextBox declared right after them.
    /// That box holds the day count the label ends on, e.g. NACOMP plus NACOMPDAYS render as "Set
    /// assets to non-active if not seen in the last [N] days."
    /// </summary>
    protected CheckBox NACOMP;
    protected TextBox NACOMPDAYS;
    protected CheckBox DELCOMP;
    protected TextBox DELCOMPDAYS;
    protected CheckBox NonActiveAssetRadarComp;
    protected TextBox NonActiveAssetRadarCompDays;
    protected CheckBox DelAssetRadarComp;
    protected TextBox DelAssetRadarDays;
    protected CheckBox NonActiveAssetRadarCompUnknownOnly;
    protected TextBox NonActiveAssetRadarCompUnknownOnlyDays;
    protected CheckBox DelAssetRadarCompUnknownOnly;
    protected TextBox DelAssetRadarCompUnknownOnlyDays;
    /// <summary>
    /// RMADCOMP through SetDisabledAzureAdDevicesToNonActive get the CSS class OR, which the
    /// CheckBox writes on its wrapping span. The change handler tests
    /// $(this).parent().hasClass("OR") to send these inputs through checkOrcheckboxes, which
    /// disables one box of each remove/non-active pair while the other is checked.
    /// </summary>
    protected CheckBox RMADCOMP;
    protected CheckBox NAADCOMP;
    protected CheckBox RMDICOMP;
    protected CheckBox NADICOMP;
    protected CheckBox RemoveNotFoundAzureAdDevices;
    protected CheckBox SetNotFoundAzureAdDevicesToNonActive;
    protected CheckBox RemoveDisabledAzureAdDevices;
    protected CheckBox SetDisabledAzureAdDevicesToNonActive;
    /// <summary>
    /// DELSCCMCOMP has no script dependency on other options. Its days box is validated like every
    /// days box, as a required digit field.
    /// </summary>
    protected CheckBox DELSCCMCOMP;
    protected TextBox DELSCCMCOMPDAYS;
    /// <summary>
    /// RMDIUSER and SADDUSER exclude each other through CheckDisabledADOptions: while either is
    /// checked the other is disabled, so jQuery's serialize() leaves the disabled one out of the
    /// next post.
    /// </summary>
    protected CheckBox RMADUSER;
    protected CheckBox RMDIUSER;
    /// <summary>
    /// These two user options are rendered in the user cleanup section only when the AzureAd toggle
    /// is on. RemoveDisabledAzureAdUsers pairs with ScanDisabledAzureAdUsers in
    /// CheckDisabledAzureAdOptions, with each disabled while the other is checked.
    /// </summary>
    protected CheckBox RemoveNotFoundAzureAdUsers;
    protected CheckBox RemoveDisabledAzureAdUsers;
    /// <summary>
    /// DELHIST and DELHISTDAYS form the only history cleanup that has a checkbox. The day boxes
    /// from DELEVENTDAYS onward stand alone, and CreateDaysTextBox marks each one as required
    /// digits. An empty one therefore fails form.valid() and stops every save on the page, not just
    /// its own.
    /// </summary>
    protected CheckBox DELHIST;
    protected TextBox DELHISTDAYS;
    protected TextBox DELEVENTDAYS;
    protected TextBox DELSYSLOGDAYS;
    protected TextBox DELLOGONINFO;
    protected TextBox DELUptimeDays;
    protected TextBox DELDEPLOYMENTLOGDAYS;
    protected TextBox delconfigurationlogdays;
    protected TextBox delloginlogdays;
    protected TextBox delPerformanceCounterDays;
    protected TextBox delWindowsClusterLogsDays;
    protected TextBox delHyperVLogsDays;
    protected TextBox DelAssetRadarLogDays;
    /// <summary>
    /// KEEPSCANLOGS, DELETESCANLOGS and KEEPSCANLOGSDAYS form a chain managed by chkScanLogBoxes.
    /// DELETESCANLOGS is usable only while KEEPSCANLOGS is checked, and the days box only while
    /// DELETESCANLOGS is checked. Unchecking KEEPSCANLOGS also clears DELETESCANLOGS.
    /// </summary>
    protected CheckBox KEEPSCANLOGS;
    protected CheckBox DELETESCANLOGS;
    protected TextBox KEEPSCANLOGSDAYS;
    /// <summary>
    /// enableProxy gates proxyName, proxyPort, ProxyTimeout and enableProxyAuth, and
    /// enableProxyAuth in turn gates proxyLogin, proxyPassword and proxyDomain. checkOrcheckboxes
    /// applies both levels on each relevant change.
    /// </summary>
    protected CheckBox enableProxy;
    protected TextBox proxyName;
    protected TextBox proxyPort;
    protected TextBox ProxyTimeout;
    protected CheckBox enableProxyAuth;
    protected TextBox proxyLogin;
    /// <summary>
    /// The proxy password box never shows the stored password. The script sets its value to five
    /// asterisks on load and after each successful save, and empties the box on focus so that
    /// typing replaces the placeholder instead of appending to it.
    /// </summary>
    protected TextBox proxyPassword;
    /// <summary>
    /// proxyhash is rendered inside the table cell proxyhashtd. After every successful save the
    /// script replaces that cell's contents with nothing or with a mismatch warning, depending on
    /// the testproxypasshash response.
    /// </summary>
    protected Literal proxyhash;
    protected TextBox proxyDomain;
    /// <summary>
    /// The four event log checkboxes have no client-side dependencies; a change to any of them just
    /// posts the form.
    /// </summary>
    protected CheckBox chkscanevwarning;
    protected CheckBox chkscanevinformation;
    protected CheckBox chkscanevsuccess;
    protected CheckBox chkscanevfailure;
    /// <summary>
    /// The two update checkboxes are linked in script. Checking non-critical also checks critical,
    /// and unchecking critical clears non-critical and resets the auto-update globals through
    /// disableAutoUpdate.
    /// </summary>
    protected CheckBox chkinstallcriticalupdates;
    protected CheckBox chkinstallnoncriticalupdates;
    /// <summary>
    /// These four boxes are created by CreateNumberTextBox. When Listenport holds a value below 1
    /// or above 65535, the browser overwrites it with 9524 and shows an alert before posting.
    /// </summary>
    protected TextBox Listenport;
    protected TextBox ConcurrentThreads;
    protected TextBox IPscanThreads;
    protected TextBox MaxDeploymentThreads;
    /// <summary>
    /// UseFileEncryption is only rendered when Servers has more than one entry. With a single
    /// server it is in the control tree but not in the markup, so it is not part of the posted
    /// form.
    /// </summary>
    protected CheckBox UseFileEncryption;
    /// <summary>
    /// NumberOfDevicesToSetInterfaceAsUplink holds the number of connected devices above which a
    /// switch interface is shown as an uplink; the page text gives 4 as the default.
    /// </summary>
    protected TextBox NumberOfDevicesToSetInterfaceAsUplink;
    /// <summary>
    /// renamedComputerDetection drives renamedComputerDetectionWithoutMac through
    /// CheckDisabledRenameDetection: when the first is unchecked, the second is unchecked and
    /// disabled. The WithoutMac box is only rendered when
    /// FeatureTogglesProvider.IsRenamedComputerDetectionWithoutMacEnabled is true.
    /// </summary>
    protected CheckBox renamedComputerDetection;
    protected CheckBox renamedComputerDetectionWithoutMac;
    /// <summary>
    /// fallbackScanning stands alone, so a change to it takes the change handler's final branch and
    /// posts the form.
    /// </summary>
    protected CheckBox fallbackScanning;

    /// <summary>
    /// Sets up the page and fills the head and main content placeholders of the master page
    /// </summary>
    protected override void FrameworkInitialize()
    {
        // The base call runs first. The settings below must be in place before the page's PreInit
        // stage ends, because ASP.NET refuses changes to MasterPageFile after that point.
        base.FrameworkInitialize();
        // Title stays empty because RenderHeadContent writes its own title element into the
        // HeadContent placeholder.
        Title = "";
        MasterPageFile = "~/Configuration/Config.master";
        // UTF-8 output keeps the non-ASCII curly quotes in the switch scanning text intact.
        ResponseEncoding = "utf-8";
        // With view state off, control values are not carried between requests in the hidden view
        // state field. Each request takes its values from the posted form or from what the page
        // assigns to the controls.
        EnableViewState = false;
        // With event validation off, ASP.NET does not check posted values against the ones it
        // registered while rendering. The form is sent by script through $.post, not by a normal
        // postback.
        EnableEventValidation = false;
        // InitializeCulture is called explicitly here, before any content template is built.
        InitializeCulture();
        // The first argument must match the ID of a ContentPlaceHolder in Config.master. The
        // builder delegates run only when the master page instantiates its content, and that is
        // when BuildMainContent creates the controls.
        AddContentTemplate("HeadContent", new CompiledTemplateBuilder(BuildHeadContent));
        AddContentTemplate("MainContent", new CompiledTemplateBuilder(BuildMainContent));
        ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\n"));
    }

    /// <summary>
    /// Creates one of the page's CheckBox options. TemplateControl is set and the theme skin is
    /// applied before any explicit property, so values assigned afterwards override skin values.
    /// Text is written into the checkbox label as markup, not encoded, which is why some labels
    /// carry span or b tags. A null cssClass or dataCy leaves that setting untouched.
    /// </summary>
    private CheckBox CreateCheckBox(string id, string text, string cssClass = null, string dataCy = null)
    {
        CheckBox checkBox = new CheckBox();
        checkBox.TemplateControl = this;
        checkBox.ApplyStyleSheetSkin(this);
        checkBox.ID = id;
        if (cssClass != null)
            checkBox.CssClass = cssClass;
        checkBox.Text = text;
        if (dataCy != null)
            checkBox.Attributes["data-cy"] = dataCy;
        return checkBox;
    }

    /// <summary>
    /// Shared builder for the text boxes; CreateDaysTextBox and CreateNumberTextBox wrap it. The
    /// CSS classes double as validation rules: the jQuery Validation plugin, which the head script
    /// calls through form.validate(), reads class names such as required and digits as rules, so
    /// this string decides what blocks a save. A null cssClass, style or dataCy leaves that
    /// attribute unset.
    /// </summary>
    private TextBox CreateTextBox(string id, string cssClass, string style = null, string dataCy = null)
    {
        TextBox textBox = new TextBox();
        textBox.TemplateControl = this;
        textBox.ApplyStyleSheetSkin(this);
        textBox.ID = id;
        if (cssClass != null)
            textBox.CssClass = cssClass;
        if (style != null)
            textBox.Attributes["Style"] = style;
        if (dataCy != null)
            textBox.Attributes["data-cy"] = dataCy;
        return textBox;
    }

    /// <summary>
    /// Days boxes are 50 pixels wide and carry digits and required. An empty or non-digit value
    /// makes form.valid() return false, and effectivePost then skips the save entirely.
    /// </summary>
    private TextBox CreateDaysTextBox(string id, string dataCy = null)
    {
        return CreateTextBox(id, "digits required stylish", "width: 50px;", dataCy);
    }

    /// <summary>
    /// Number boxes are 60 pixels wide and carry the integer class but not required, so an empty
    /// value is not caught by a required rule.
    /// </summary>
    private TextBox CreateNumberTextBox(string id, string dataCy = null)
    {
        return CreateTextBox(id, "integer stylish", "width: 60px;", dataCy);
    }

    /// <summary>
    /// HeadContent has no child controls; the render delegate writes the whole head fragment, a
    /// title and one script block, directly.
    /// </summary>
    private void BuildHeadContent(Control container)
    {
        container.SetRenderMethodDelegate(RenderHeadContent);
    }

    /// <summary>
    /// Runs when the master page instantiates the MainContent template. It assigns every protected
    /// field, so nothing may read those fields before this point. The Render methods, which do read
    /// them, run later in the page cycle.
    /// </summary>
    private void BuildMainContent(Control container)
    {
        SADDCOMP = CreateCheckBox("SADDCOMP", "<span>Scan computers that are disabled in on-premises Active Directory.</span>", null, "server-options-saddcomp");
        SADDUSER = CreateCheckBox("SADDUSER", "Scan users that are disabled in on-premises Active Directory.");
        ScanLastLogon = CreateCheckBox("ScanLastLogon", "<span>Scan LastLogon attribute of users in on-premises Active Directory.</span>");
        REFRADCOMP = CreateCheckBox("REFRADCOMP", "Refresh on-premises Active Directory computer details (OU,description,... )");
        REFRADUSERS = CreateCheckBox("REFRADUSERS", "Refresh on-premises Active Directory user details (Department, telephone,... ) in the Ralvorix database.");
        ScanDisabledAzureAdDevices = CreateCheckBox("ScanDisabledAzureAdDevices", "<span>Scan devices that are disabled in Azure Active Directory.</span>");
        ScanDisabledAzureAdUsers = CreateCheckBox("ScanDisabledAzureAdUsers", "Scan users that are disabled in Azure Active Directory.");
        RefreshAzureAdDeviceDetails = CreateCheckBox("RefreshAzureAdDeviceDetails", "Refresh Azure Active Directory device details (OU, description,... )");
        RefreshAzureAdUserDetails = CreateCheckBox("RefreshAzureAdUserDetails", "Refresh Azure Active Directory user details (Department, telephone,... )");
        MAKEACTIVE = CreateCheckBox("MAKEACTIVE", "Automatically make non-active assets active when they are rescanned.");
        NACOMP = CreateCheckBox("NACOMP", "Set assets to non-active if not seen in the last", null, "server-options-nacomp");
        NACOMPDAYS = CreateDaysTextBox("NACOMPDAYS", "server-options-nacomp-days");
        DELCOMP = CreateCheckBox("DELCOMP", "Permanently delete assets not seen in the last");
        DELCOMPDAYS = CreateDaysTextBox("DELCOMPDAYS");
        NonActiveAssetRadarComp = CreateCheckBox("NonActiveAssetRadarComp", "Set Asset Radar assets to non-active if not seen in the last", null, "server-options-nonactiveassetradarcomp");
        NonActiveAssetRadarCompDays = CreateDaysTextBox("NonActiveAssetRadarCompDays", "server-options-nonactiveassetradarcomp-days");
        DelAssetRadarComp = CreateCheckBox("DelAssetRadarComp", "Permanently delete Asset Radar assets if not seen in the last");
        DelAssetRadarDays = CreateDaysTextBox("DelAssetRadarDays");
        NonActiveAssetRadarCompUnknownOnly = CreateCheckBox("NonActiveAssetRadarCompUnknownOnly", "Set Asset Radar assets of the types 'Unknown' and 'Network device' to non-active if not seen in the last");
        NonActiveAssetRadarCompUnknownOnlyDays = CreateDaysTextBox("NonActiveAssetRadarCompUnknownOnlyDays");
        DelAssetRadarCompUnknownOnly = CreateCheckBox("DelAssetRadarCompUnknownOnly", "Permanently delete Asset Radar assets of the types 'Unknown' and 'Network device' if not seen in the last");
        DelAssetRadarCompUnknownOnlyDays = CreateDaysTextBox("DelAssetRadarCompUnknownOnlyDays");
        // checkOrcheckboxes pairs RMADCOMP with NAADCOMP and RMDICOMP with NADICOMP. RMDICOMP is
        // additionally disabled while SADDCOMP is checked. The AzureAd device pairs below mirror
        // this, with ScanDisabledAzureAdDevices in place of SADDCOMP.
        RMADCOMP = CreateCheckBox("RMADCOMP", "Remove computers not found in on-premises Active Directory from the Ralvorix database.", "OR");
        NAADCOMP = CreateCheckBox("NAADCOMP", "Set computers to non-active if not found in on-premises Active Directory.", "OR");
        RMDICOMP = CreateCheckBox("RMDICOMP", "<span>Remove computers disabled in on-premises Active Directory from the Ralvorix database.</span>", "OR");
        NADICOMP = CreateCheckBox("NADICOMP", "Set computers to non-active if disabled in on-premises Active Directory.", "OR", "server-options-nadicomp");
        RemoveNotFoundAzureAdDevices = CreateCheckBox("RemoveNotFoundAzureAdDevices", "Remove devices not found in Azure Active Directory from the Ralvorix database.", "OR");
        SetNotFoundAzureAdDevicesToNonActive = CreateCheckBox("SetNotFoundAzureAdDevicesToNonActive", "Set devices to non-active if not found in Azure Active Directory.", "OR");
        RemoveDisabledAzureAdDevices = CreateCheckBox("RemoveDisabledAzureAdDevices", "<span>Remove devices disabled in Azure Active Directory from the Ralvorix database.</span>", "OR");
        SetDisabledAzureAdDevicesToNonActive = CreateCheckBox("SetDisabledAzureAdDevicesToNonActive", "Set devices to non-active if disabled in Azure Active Directory.", "OR");
        DELSCCMCOMP = CreateCheckBox("DELSCCMCOMP", "Permanently delete SCCM data not scanned by an SCCM scanning target after", null, "server-options-delsccmcomp");
        DELSCCMCOMPDAYS = CreateDaysTextBox("DELSCCMCOMPDAYS", "server-options-delsccmcomp-days");
        RMADUSER = CreateCheckBox("RMADUSER", "Remove users not found in on-premises Active Directory from the Ralvorix database.", null, "server-options-rmaduser");
        RMDIUSER = CreateCheckBox("RMDIUSER", "Remove users disabled in on-premises Active Directory from the Ralvorix database.");
        RemoveNotFoundAzureAdUsers = CreateCheckBox("RemoveNotFoundAzureAdUsers", "Remove users not found in Azure Active Directory from the Ralvorix database.");
        RemoveDisabledAzureAdUsers = CreateCheckBox("RemoveDisabledAzureAdUsers", "Remove users disabled in Azure Active Directory from the Ralvorix database.");
        DELHIST = CreateCheckBox("DELHIST", "Delete history from all history tables after", null, "server-options-delhist");
        DELHISTDAYS = CreateDaysTextBox("DELHISTDAYS", "server-options-delhist-days");
        DELEVENTDAYS = CreateDaysTextBox("DELEVENTDAYS", "server-options-deleventdays");
        DELSYSLOGDAYS = CreateDaysTextBox("DELSYSLOGDAYS");
        DELLOGONINFO = CreateDaysTextBox("DELLOGONINFO");
        DELUptimeDays = CreateDaysTextBox("DELUptimeDays");
        DELDEPLOYMENTLOGDAYS = CreateDaysTextBox("DELDEPLOYMENTLOGDAYS");
        delconfigurationlogdays = CreateDaysTextBox("delconfigurationlogdays");
        delloginlogdays = CreateDaysTextBox("delloginlogdays");
        delPerformanceCounterDays = CreateDaysTextBox("delPerformanceCounterDays");
        delWindowsClusterLogsDays = CreateDaysTextBox("delWindowsClusterLogsDays");
        delHyperVLogsDays = CreateDaysTextBox("delHyperVLogsDays");
        DelAssetRadarLogDays = CreateDaysTextBox("DelAssetRadarLogDays");
        KEEPSCANLOGS = CreateCheckBox("KEEPSCANLOGS", "Enable scan logging", null, "server-options-keepscanlogs");
        DELETESCANLOGS = CreateCheckBox("DELETESCANLOGS", "Delete scan logs after ");
        KEEPSCANLOGSDAYS = CreateDaysTextBox("KEEPSCANLOGSDAYS");
        enableProxy = CreateCheckBox("enableProxy", "Enable Proxy Server", null, "server-options-enableproxy");

        // proxyName is required by its class, but checkOrcheckboxes disables it while enableProxy
        // is unchecked. jQuery Validation skips disabled fields, so the required rule only takes
        // effect when a proxy is enabled.
        proxyName = CreateTextBox("proxyName", "required stylish");
        proxyName.MaxLength = 100;
        proxyName.Attributes["style"] = "margin-right: 5px";
        proxyName.Attributes["data-cy"] = "server-options-proxyname";

        proxyPort = CreateTextBox("proxyPort", "digits required stylish max65535");
        proxyPort.Width = Unit.Pixel(55);
        proxyPort.Attributes["style"] = "margin-right: 5px";
        proxyPort.Attributes["data-cy"] = "server-options-proxyport";

        // ProxyTimeout is in seconds, as its label says. It is disabled together with proxyName
        // and proxyPort when enableProxy is unchecked.
        ProxyTimeout = CreateTextBox("ProxyTimeout", "digits required stylish max1000 min100");
        ProxyTimeout.Width = Unit.Pixel(55);
        ProxyTimeout.Attributes["style"] = "margin-right: 5px";

        enableProxyAuth = CreateCheckBox("enableProxyAuth", "Enable Proxy Authorization", null, "server-options-enableproxyauth");

        // proxyLogin is required but sits under enableProxyAuth, so it is only validated while
        // proxy authorization is on. The autocomplete attribute asks the browser not to fill
        // stored credentials into it.
        proxyLogin = CreateTextBox("proxyLogin", "required stylish");
        proxyLogin.MaxLength = 255;
        proxyLogin.Attributes["autocomplete"] = "off";
        proxyLogin.Attributes["style"] = "margin-right: 5px";
        proxyLogin.Attributes["data-cy"] = "server-options-proxylogin";

        // In Password mode ASP.NET does not write the control's Text into the value attribute, so
        // the stored password is not sent to the browser. The script's asterisk placeholder is
        // what the user sees.
        proxyPassword = CreateTextBox("proxyPassword", "required stylish");
        proxyPassword.MaxLength = 500;
        proxyPassword.TextMode = TextBoxMode.Password;
        proxyPassword.Attributes["autocomplete"] = "off";
        proxyPassword.Attributes["style"] = "margin-right: 5px";

        // proxyhash is a plain Literal with no skin applied; its Text becomes the initial content
        // of the proxyhashtd cell.
        proxyhash = new Literal();
        proxyhash.TemplateControl = this;
        proxyhash.ID = "proxyhash";

        // proxyDomain gets the class stylish through the attribute, not CssClass, and has no
        // required rule. Unlike the login and password, it may stay empty.
        proxyDomain = CreateTextBox("proxyDomain", null);
        proxyDomain.Attributes["class"] = "stylish";
        proxyDomain.MaxLength = 255;
        proxyDomain.Attributes["autocomplete"] = "off";
        proxyDomain.Attributes["style"] = "margin-right: 5px";

        chkscanevwarning = CreateCheckBox("chkscanevwarning", "Scan Warning events.", null, "server-options-chkscanevwarning");
        chkscanevinformation = CreateCheckBox("chkscanevinformation", "Scan Information events.");
        chkscanevsuccess = CreateCheckBox("chkscanevsuccess", "Scan Success audit events.");
        chkscanevfailure = CreateCheckBox("chkscanevfailure", "Scan Failure events.");
        chkinstallcriticalupdates = CreateCheckBox("chkinstallcriticalupdates", "Automatically install <b>critical</b> updates across all scan servers.", null, "server-options-chkinstallcriticalupdates");
        chkinstallnoncriticalupdates = CreateCheckBox("chkinstallnoncriticalupdates", "Automatically install <b>non-critical</b> updates across all scan servers.");
        Listenport = CreateNumberTextBox("Listenport", "server-options-listenport");
        ConcurrentThreads = CreateNumberTextBox("ConcurrentThreads", "server-options-concurrentthreads");
        IPscanThreads = CreateNumberTextBox("IPscanThreads");
        MaxDeploymentThreads = CreateNumberTextBox("MaxDeploymentThreads");
        UseFileEncryption = CreateCheckBox("UseFileEncryption", "Use key file on disk to encrypt passwords (More Secure) (Global Option)", "stylish", "server-options-usefileencryption");
        NumberOfDevicesToSetInterfaceAsUplink = CreateNumberTextBox("NumberOfDevicesToSetInterfaceAsUplink", "server-options-numberOfDevicesToSetInterfaceAsUplink");
        renamedComputerDetection = CreateCheckBox("renamedComputerDetection", "Detect when a Windows computer has been renamed.", null, "server-options-renamedcomputerdetection");
        renamedComputerDetectionWithoutMac = CreateCheckBox("renamedComputerDetectionWithoutMac", "Merge Windows computers based on serial number and model only (not MAC address).", null, "server-options-renamedcomputerdetectionwithoutmac");
        // Indents the WithoutMac box under renamedComputerDetection, the option it depends on.
        renamedComputerDetectionWithoutMac.Attributes["style"] = "margin-left: 15px;";
        fallbackScanning = CreateCheckBox("fallbackScanning", "Enable fallback scanning", null, "server-options-fallbackscanning");

        // Every control must be added to the container, not only created, so that it joins the
        // control tree. That gives it the ClientID the script relies on and lets the page load its
        // posted value. The order here does not decide the output order: the render delegate
        // replaces the container's default child rendering, so each control appears only where a
        // Render method calls RenderControl on it.
        Control[] controls =
        {
            SADDCOMP, SADDUSER, ScanLastLogon, REFRADCOMP, REFRADUSERS,
            ScanDisabledAzureAdDevices, ScanDisabledAzureAdUsers, RefreshAzureAdDeviceDetails, RefreshAzureAdUserDetails,
            MAKEACTIVE, NACOMP, NACOMPDAYS, DELCOMP, DELCOMPDAYS,
            NonActiveAssetRadarComp, NonActiveAssetRadarCompDays, DelAssetRadarComp, DelAssetRadarDays,
            NonActiveAssetRadarCompUnknownOnly, NonActiveAssetRadarCompUnknownOnlyDays,
            DelAssetRadarCompUnknownOnly, DelAssetRadarCompUnknownOnlyDays,
            RMADCOMP, NAADCOMP, RMDICOMP, NADICOMP,
            RemoveNotFoundAzureAdDevices, SetNotFoundAzureAdDevicesToNonActive,
            RemoveDisabledAzureAdDevices, SetDisabledAzureAdDevicesToNonActive,
            DELSCCMCOMP, DELSCCMCOMPDAYS,
            RMADUSER, RMDIUSER, RemoveNotFoundAzureAdUsers, RemoveDisabledAzureAdUsers,
            DELHIST, DELHISTDAYS, DELEVENTDAYS, DELSYSLOGDAYS, DELLOGONINFO, DELUptimeDays,
            DELDEPLOYMENTLOGDAYS, delconfigurationlogdays, delloginlogdays, delPerformanceCounterDays,
            delWindowsClusterLogsDays, delHyperVLogsDays, DelAssetRadarLogDays,
            KEEPSCANLOGS, DELETESCANLOGS, KEEPSCANLOGSDAYS,
            enableProxy, proxyName, proxyPort, ProxyTimeout, enableProxyAuth,
            proxyLogin, proxyPassword, proxyhash, proxyDomain,
            chkscanevwarning, chkscanevinformation, chkscanevsuccess, chkscanevfailure,
            chkinstallcriticalupdates, chkinstallnoncriticalupdates,
            Listenport, ConcurrentThreads, IPscanThreads, MaxDeploymentThreads,
            UseFileEncryption, NumberOfDevicesToSetInterfaceAsUplink,
            renamedComputerDetection, renamedComputerDetectionWithoutMac, fallbackScanning
        };

        // AddParsedSubObject is an explicit IParserAccessor member, so the container is viewed
        // through that interface to call it.
        IParserAccessor parser = container;
        foreach (Control control in controls)
            parser.AddParsedSubObject(control);

        // Replaces the container's own rendering with RenderMainContent. Without it, the children
        // would be rendered in array order with none of the surrounding markup.
        container.SetRenderMethodDelegate(RenderMainContent);
    }

    /// <summary>
    /// Writes the HeadContent fragment: a title and an inline script. The script's globals (server,
    /// fetcher, autoUpdateHistoryCount, autoUpdatesEnabled, serverCount and
    /// autoUpdateMaintenancePeriodAsString) are seeded from page properties and shared by every
    /// handler. The script tag opened here is closed at the end of RenderHeadFunctions, so that
    /// call must stay last.
    /// </summary>
    private void RenderHeadContent(HtmlTextWriter writer, Control container)
    {
        // PathPrefix goes in front of every URL the script builds; for example, the save target
        // becomes prefix + "Configuration/ServerOptions/Default.aspx?server=" + server.
        string prefix = LS.General.PathPrefix();
        // The form's ClientID is written into several selectors, so the script finds the form
        // under whatever ID the master page produces.
        string formId = Form.ClientID;
        // This toggle is read once, and its value decides whether the AzureAd-specific script
        // fragments below are emitted at all.
        bool azureAdEnabled = FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled;
        // HtmlEncode escapes quotes and angle brackets, so the constant is written in encoded form
        // into both markup and single-quoted script strings.
        string assetRecognition = HttpUtility.HtmlEncode(LS.Utility.Constants.AssetRecognition);
        // An absent maintenance period becomes an empty string, which the script treats as falsy.
        // setAutoUpdateDetails then requests the default period instead of reading the current
        // one.
        string maintenancePeriod = AutoUpdateMaintenancePeriod != null ? AutoUpdateMaintenancePeriod.ToString() : string.Empty;

        // server is the name sent with every script request for this page. It is also matched
        // against the texts of the left menu links, so the first link containing it is marked
        // active.
        writer.Write("\n    <title>Server Options | Configuration</title>\n    <script type=\"text/javascript\">\n\n        var server = \"");
        // HtmlEncode escapes quotes, so a server value cannot end the surrounding JavaScript
        // string. The script receives the encoded text: a name "a&b" arrives as "a&amp;b".
        writer.Write(HttpUtility.HtmlEncode(ServerName));
        writer.Write("\";\n        var fetcher = \"");
        // fetcher names the server that downloads updates. An empty value makes
        // pollAutoUpdateChanges call getFetcher before it loads the update tables.
        writer.Write(HttpUtility.HtmlEncode(Fetcher));
        writer.Write("\";\n        var autoUpdateHistoryCount = \"");
        writer.Write(HttpUtility.HtmlEncode(AutoUpdateHistoryCount));
        writer.Write("\";;\n        var autoUpdatesEnabled = \"");
        writer.Write(HttpUtility.HtmlEncode(AreAutoUpdatesEnabled));
        writer.Write("\";\n        var firstLoad = true;\n        var sourceCheckboxId = \"\"; \n        var serverCount = \"");
        // serverCount is written inside quotes, so the script holds it as a string. The click
        // handlers in RenderHeadFunctions therefore compare it with "1", while the numeric
        // comparisons there use a separately written, unquoted copy.
        writer.Write(HttpUtility.HtmlEncode(Servers.Count));
        writer.Write("\";\n        var autoUpdateMaintenancePeriodAsString = \"");
        writer.Write(HttpUtility.HtmlEncode(maintenancePeriod));
        // On document ready the script hides the loading overlay, polls the auto-update tables
        // every 15000 ms and masks the password field. It also pushes configcont down by the tab
        // bar's height minus 20 pixels, so a 40-pixel tab bar gives a 20px margin. Finally it runs
        // the dependency functions once, so the enabled and disabled states match the checked
        // boxes before the user edits anything.
        writer.Write("\";\n        \n        $(document).ready(function () {\n            HideLoading();\n            setInterval(pollAutoUpdateChanges, 15000);\n            $(\"#configcont\").css(\"margin-top\", (parseInt($(\"#selectserverd\").height()) - 20) + 'px');\n\n            //set menu act\n            $(\"#navigationLeft a#serveroptions\").addClass(\"active\");\n            $(\"#serveroptionstblleft a\").filter(function () {\n                return $(this).text().indexOf(server) >= 0;\n            }).first().addClass(\"active\");\n\n            $(\"#MainContent_MainContent_proxyPassword\").prop(\"value\", \"*****\");\n            $(\"#MainContent_MainContent_proxyPassword\").on(\"focus\", function (event) {\n                this.value = \"\";\n            });\n            \n            checkOrcheckboxes();\n            chkScanLogBoxes();\n            CheckDisabledADOptions();\n            CheckDisabledRenameDetection();\n            ");
        // CheckDisabledAzureAdOptions is always defined in RenderHeadFunctions, but it is only
        // called on load when the AzureAd controls are actually rendered.
        if (azureAdEnabled)
        {
            writer.Write("\n                 CheckDisabledAzureAdOptions();\n            ");
        }
        // pollAutoUpdateChanges runs once right away rather than waiting for the first 15-second
        // tick. The form then gets its validator, with error labels collected in #FrmValError.
        writer.Write("\n\n\n            if (autoUpdatesEnabled) {\n                checkCriticalUpdate();\n            }\n\n            pollAutoUpdateChanges();\n            toggleDisplayAutoUpdateData();\n\n            var form = $(\"#");
        writer.Write(formId);
        // A single delegated change handler covers every input inside the form. It branches on the
        // element ID and its parent's class, updates the dependent boxes, and ends each branch by
        // scheduling a save through postform, so each change is saved without a submit button.
        writer.Write("\");\n            form.validate({ errorLabelContainer: \"#FrmValError\" });\n\n            $(document).on('change', '#");
        writer.Write(formId);
        // Confirmation is asked only when a box is being checked and its ID contains RM, DEL or
        // EVUptime, or is one of the two AzureAd remove boxes. For example, checking RMADCOMP
        // matches RM and opens the dialog, while NAADCOMP matches nothing and posts at once;
        // indexOf is case-sensitive, so "Disabled" in other IDs does not count as DEL.
        // sourceCheckboxId keeps the triggering ID for the callback, which runs only after the
        // user answers.
        writer.Write(" input', function (eventObject) {\n                if ($(this).parent().hasClass(\"OR\") || $(this).prop(\"id\") == \"MainContent_MainContent_DELCOMP\") {\n                    var id = eventObject.target.id;\n                    if ($(\"#\" + id).prop(\"checked\") && (id.indexOf(\"RM\") != -1 || id.indexOf(\"DEL\") != -1 || id.indexOf(\"EVUptime\") != -1\n                        || id == \"MainContent_MainContent_RemoveNotFoundAzureAdDevices\" || id == \"MainContent_MainContent_RemoveDisabledAzureAdDevices\")) {\n\n                        sourceCheckboxId = id;\n                        var text = \"Are you sure you want to set this value to remove?\";\n                        if ($(this).prop(\"id\") == \"MainContent_MainContent_DELCOMP\") text = \"Are you sure you want to set this value to 'Permanently delete'?\";\n\n                        CustomConfirmdialog(text, function (data) {\n                            if (data) {\n                                checkOrcheckboxes();\n                                if (sourceCheckboxId === \"MainContent_MainContent_RMDICOMP\") CheckDisabledADOptions();\n                                ");
        if (azureAdEnabled)
        {
            // After a confirmed RemoveDisabledAzureAdDevices, the AzureAd exclusions are
            // recomputed, so ScanDisabledAzureAdDevices is clicked off and disabled before the
            // post.
            writer.Write("\n                                    if (sourceCheckboxId === \"MainContent_MainContent_RemoveDisabledAzureAdDevices\") CheckDisabledAzureAdOptions();\n                                ");
        }
        // If the user declines, the box is unchecked again and no post is scheduled. The following
        // else branch handles unchecking and the non-destructive OR boxes: it recomputes the
        // exclusions and posts without a prompt.
        writer.Write("\n                                postform();\n                            }\n                            else {\n                                $(\"#\" + id).prop(\"checked\", false);\n                            }\n                            sourceCheckboxId = \"\";\n                        });\n\n                    } else {\n                        checkOrcheckboxes();\n                        if ($(this).prop(\"id\") === \"MainContent_MainContent_RMDICOMP\" || $(this).prop(\"id\") === \"MainContent_MainContent_SADDCOMP\") {\n                            CheckDisabledADOptions();\n                        }\n                        ");
        if (azureAdEnabled)
        {
            writer.Write("\n                            if ($(this).prop(\"id\") === \"MainContent_MainContent_RemoveDisabledAzureAdDevices\" || $(this).prop(\"id\") === \"MainContent_MainContent_ScanDisabledAzureAdDevices\") {\n                                CheckDisabledAzureAdOptions();\n                            }\n                        ");
        }
        // Outside the OR group the handler picks the dependency refresh that matches the changed
        // control and then posts. The proxy boxes, NonActiveAssetRadarComp and DelAssetRadarComp
        // use checkOrcheckboxes, the scan log boxes use chkScanLogBoxes, the two update boxes use
        // their own checks plus a table poll, and renamedComputerDetection uses
        // CheckDisabledRenameDetection.
        writer.Write("\n                        \n                        postform();\n                    }\n                } else if ($(this).prop(\"id\") == \"MainContent_MainContent_enableProxyAuth\" || $(this).prop(\"id\") == \"MainContent_MainContent_enableProxy\" || $(this).prop(\"id\") == \"MainContent_MainContent_NonActiveAssetRadarComp\" || $(this).prop(\"id\") == \"MainContent_MainContent_DelAssetRadarComp\") {\n                    checkOrcheckboxes();\n                    postform();\n                } else if ($(this).prop(\"id\") == \"MainContent_MainContent_KEEPSCANLOGS\" || $(this).prop(\"id\") == \"MainContent_MainContent_DELETESCANLOGS\") {\n                    chkScanLogBoxes();\n                    postform(); \n                } else if ($(this).prop(\"id\") == \"MainContent_MainContent_chkinstallnoncriticalupdates\") {\n                    checkNonCriticalUpdate();\n                    pollAutoUpdateChanges();\n                    postform();\n                } else if ($(this).prop(\"id\") == \"MainContent_MainContent_chkinstallcriticalupdates\") {\n                    checkCriticalUpdate();\n                    pollAutoUpdateChanges();\n                    postform();\n                }\n                else if ($(this).prop(\"id\") === \"MainContent_MainContent_renamedComputerDetection\") {\n                    CheckDisabledRenameDetection();\n                    postform();\n                } else {\n                    if ((($(this).prop(\"id\") == \"MainContent_MainContent_IPscanThreads\" || $(this).prop(\"id\") == \"MainContent_MainContent_ConcurrentThreads\" || $(this).prop(\"id\") == \"MainContent_MainContent_MaxDeploymentThreads\") && parseInt($(this).val()) < 1 || $(this).val() == \"\")) {\n                        postform();\n                    }\n                    else if ($(this).prop(\"id\") == \"MainContent_MainContent_Listenport\" && (parseInt($(this).val()) < 1 || parseInt($(this).val()) > 65535) || $(this).val() == \"\") {\n                        $(this).val(9524);\n                        CustomAlert('The listen port is a number between 1 and 65535.', 'Error', 'error');\n                        postform();\n                    }\n                    else if ($(this).prop(\"id\") == \"MainContent_MainContent_RMDICOMP\"\n                        || $(this).prop(\"id\") == \"MainContent_MainContent_SADDCOMP\"\n                        || $(this).prop('id') == \"MainContent_MainContent_SADDUSER\"\n                        || $(this).prop('id') == \"MainContent_MainContent_RMDIUSER\") {\n                        CheckDisabledADOptions();\n                        postform();\n                    }\n                    else if (");
        // Boolean.ToString yields True or False, and ToLower turns that into the script literal
        // true or false.
        writer.Write(HttpUtility.HtmlEncode(azureAdEnabled.ToString().ToLower()));
        // postform delays the save by 500 ms with setTimeout, and each change schedules its own
        // delayed post without cancelling earlier ones. effectivePost rebuilds the validator,
        // stops when form.valid() fails, fills the hidden chkr and chksm fields through setChksm,
        // and posts the serialized form for the current server. jQuery's serialize() omits
        // disabled inputs and unchecked boxes, so options disabled by the dependency functions are
        // not sent.
        writer.Write(" \n                        && $(this).prop(\"id\") == \"MainContent_MainContent_RemoveDisabledAzureAdDevices\"\n                        || $(this).prop(\"id\") == \"MainContent_MainContent_ScanDisabledAzureAdDevices\"\n                        || $(this).prop('id') == \"MainContent_MainContent_ScanDisabledAzureAdUsers\"\n                        || $(this).prop('id') == \"MainContent_MainContent_RemoveDisabledAzureAdUsers\") {\n                        \n                        CheckDisabledAzureAdOptions();\n                        postform();\n                        \n                    }\n                    else if ($(this).prop(\"id\") == \"MainContent_MainContent_NumberOfDevicesToSetInterfaceAsUplink\") {\n                        postform();\r\n                    }\n                    else postform();\n                }\n            });\n\n            function postform() {\n                setTimeout(effectivePost, 500);\n            }\n\n            function effectivePost() {\n                form = $(\"#");
        writer.Write(formId);
        writer.Write("\");\n                form.validate({ errorLabelContainer: \"#FrmValError\" });\n                var isValid = form.valid();\n                if (isValid) {// Save Dialog\n                    setChksm();\n                    var postParams = $(\"#");
        writer.Write(formId);
        writer.Write("\").serialize();\n                    $.post(\"");
        writer.Write(prefix);
        // After a successful save, the password box is masked again and testproxypasshash is asked
        // whether the stored proxy password hashes match. An Emsg of "1" clears proxyhashtd; any
        // other value puts the mismatch warning there.
        writer.Write("Configuration/ServerOptions/Default.aspx?server=\" + server, postParams)\n                        .fail(function (data) { CustomAlert(data.responseText, \"Error\", \"error\"); })\n                        .success(function () {\n                            $(\"#MainContent_MainContent_proxyPassword\").prop(\"value\", \"*****\");\n                            $.post(\"");
        writer.Write(prefix);
        // The browser refuses to delete a scan server while its warranty tracking or asset
        // recognition Disable button is visible, judged by the display of that button's parent. In
        // that case the alert lists links to those sections. Otherwise, after confirmation, the
        // delserver link's own href is posted.
        writer.Write("Configuration/ServerOptions/ServerOptionsActions.aspx?action=testproxypasshash&servername=\" + server, function (data2) {\n                                data2 = JSON.parse(data2);\n                                if (data2.Error) {\n                                    CustomAlert(data2.Emsg, \"Error\", \"error\");\n                                } else {\n                                    if (data2.Emsg == \"1\") $('#proxyhashtd').html('');\n                                    else $('#proxyhashtd').html('<span style=\"color: #ff0000;\">Proxy server password and website hashes don\\'t match<\\/span>');\n                                }\n                            });\n                        });\n                } else {\n                    return false;\n                }\n            }\n\n            $(\".delserver\").on(\"click\", function (event) {\n                event.preventDefault();\n                var element = this;\n                var arrayOfErrors = new Array();\n                if ($('#disableWarrantyScanning').parent().css('display') !== 'none') {\n                    arrayOfErrors.push('<li><a id=\\\"gotowarranty\\\" href=\\\"#gotoWarrantyTracking\\\">Warranty tracking</a></li>');\n                }\n                if ($('#disableAssetRecognition').parent().css('display') !== 'none') {\n                    arrayOfErrors.push('<li><a id=\\\"gotoassetrecognition\\\" href=\\\"#gotoAssetRecognition\\\">");
        writer.Write(assetRecognition);
        // After a successful delete the browser goes to the server options root, because the
        // deleted server's tab no longer exists.
        writer.Write("</a></li>');\n                }\n                if (arrayOfErrors.length === 0) {\n                    CustomConfirmdialog(\"Are you sure you want to delete this scan server?\",\n                        function(data) {\n                            if (data) {\n                                $.post(element.href,\n                                    function(data) {\n                                        data = JSON.parse(data);\n                                        if (data.Error) {\n                                            CustomAlert(data.Emsg, 'Error', 'error');\n                                        } \n                                        else window.location = \"");
        writer.Write(prefix);
        // The gotoassetrecognition and gotowarranty links close the alert by clicking its first
        // dialog button, then highlight the matching section. Anchors with class POST, such as the
        // warranty rescan buttons, post their href under a loading overlay and show their rel text
        // as the success message.
        writer.Write("Configuration/ServerOptions/\";\n                                    }).fail(function(data) {\n                                    CustomAlert(\"An error occurred while removing the scan server from the database\", \"Error\", \"error\");\n                                });\n                            }\n                        });\n                } else {\n                    CustomAlert('This server is currently used for <ul>'+arrayOfErrors.join('')+'</ul>');\n                }\n            });\n\n            $(document).on('click', '#gotoassetrecognition', function () {\n                $('#DialogLoader2').parent().find('.ui-dialog-buttonset button:first-child').trigger('click');\n                $('#disableAssetRecognition').effect('highlight', 2000);\n            });\n\n            $(document).on('click', '#gotowarranty', function () {\n                $('#DialogLoader2').parent().find('.ui-dialog-buttonset button:first-child').trigger('click');\n                $('#disableWarrantyScanning').effect('highlight', 2000);\n            });\n\n            $(\".POST\").on(\"click\", function (event) {\n                event.preventDefault();\n                var dit = this;\n\n                //show loading\n                ShowLoading();\n                $.post(dit.href, function (data) {\n                    HideLoading(); //hideloading\n                    CustomAlert(dit.rel, \"Rescan added to queue!\", \"info\");\n                }).fail(function (data) {\n                    HideLoading(); //hideloading\n                    CustomAlert(data.responseText, \"Error while saving!\", \"error\");\n                });\n            });\n\n            $(document).on('click', '#autoupdateinstallupdates', function (e) {\n                e.preventDefault();\n                $.get('");
        writer.Write(prefix);
        // Check-for-updates passes pollAutoUpdateChanges as the success callback, so the tables
        // reload as soon as the check returns.
        writer.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=autoupdateinstallupdates&server=' + server);\n            });\n\n            $(document).on('click', '#autoupdatecheckforupdates', function (e) {\n                e.preventDefault();\n                $(this).attr('disabled');\n                $.get('");
        writer.Write(prefix);
        // The ready handler ends here, and RenderHeadFunctions writes the helpers into the same
        // script block. The whole script has been evaluated before the ready callback runs, so the
        // helpers it calls are already defined.
        writer.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=autoupdatecheckforupdates&server=' + server, pollAutoUpdateChanges);\n            });\n\n        });            \n\n");
        RenderHeadFunctions(writer, prefix, assetRecognition);
    }

    /// <summary>
    /// Writes the rest of the script block opened by RenderHeadContent and then closes the script
    /// tag. It contains the shared helpers, the dependency functions the change handler calls, the
    /// auto-update workflow, and the handlers for the asset recognition and warranty buttons.
    /// </summary>
    private void RenderHeadFunctions(HtmlTextWriter writer, string prefix, string assetRecognition)
    {
        // Unlike the quoted serverCount global, this copy is written as a bare number into
        // comparisons; with three servers, for example, the script reads 3 > 1.
        string serverCount = HttpUtility.HtmlEncode(Servers.Count);
        // The server name is URL-encoded for the query strings and post fields that identify this
        // server. Where the name appears as visible text, HtmlEncode is used instead.
        string encodedServerName = HttpUtility.UrlEncode(ServerName);

        // htmlEncode escapes text before it goes into the page through .html(), as with the
        // fetcher name. CheckDisabledADOptions enforces two exclusions: RMDICOMP against SADDCOMP,
        // and RMDIUSER against SADDUSER. disableScanDisabledAzureAdDevices and
        // disableRemoveDisabledAzureAdDevices click a checked box before disabling it, so the
        // change handler runs for the unchecking first. Their enable counterparts stay disabled
        // while SetDisabledAzureAdDevicesToNonActive is checked.
        writer.Write("        function htmlEncode(str) {\n            return String(str)\n                .replace(/&/g, '&amp;')\n                .replace(/\"/g, '&quot;')\n                .replace(/'/g, '&#39;')\n                .replace(/</g, '&lt;')\n                .replace(/>/g, '&gt;');\n        }\n        function ShowLoading() {\n            $(\"#loadingDialog\").show();\n            $(\"#loadingDialog2\").show();\n        }\n        function HideLoading() {\n            $(\"#loadingDialog\").hide();\n            $(\"#loadingDialog2\").hide();\n        }\n        function CheckDisabledADOptions() {\n            $(\"#MainContent_MainContent_RMDICOMP\").prop(\"checked\") ? disableSADDCOMP() : enableSADDCOMP();\n            $(\"#MainContent_MainContent_SADDCOMP\").prop(\"checked\") ? disableRMDICOMP() : enableRMDICOMP();\n            $(\"#MainContent_MainContent_RMDIUSER\").prop(\"checked\") ? disableSADDUSER() : enableSADDUSER();\n            $(\"#MainContent_MainContent_SADDUSER\").prop(\"checked\") ? disableRMDIUSER() : enableRMDIUSER();\n            window.firstLoad = false;\n        }\n        function disableSADDUSER() {\n            $('#MainContent_MainContent_SADDUSER').prop('disabled', true);\n        }\n\n        function enableSADDUSER() {\n            $('#MainContent_MainContent_SADDUSER').prop('disabled', false);\n        }\n\n        function disableRMDIUSER() {\n            $('#MainContent_MainContent_RMDIUSER').prop('disabled', true);\n        }\n\n        function enableRMDIUSER() {\n            $('#MainContent_MainContent_RMDIUSER').prop('disabled', false);\n        }\n\n        function CheckDisabledAzureAdOptions() {\n            $(\"#MainContent_MainContent_RemoveDisabledAzureAdDevices\").prop(\"checked\") ? disableScanDisabledAzureAdDevices() : enableScanDisabledAzureAdDevices();\n            $(\"#MainContent_MainContent_ScanDisabledAzureAdDevices\").prop(\"checked\") ? disableRemoveDisabledAzureAdDevices() : enableRemoveDisabledAzureAdDevices();\n            $(\"#MainContent_MainContent_RemoveDisabledAzureAdUsers\").prop(\"checked\") ? disableScanDisabledAzureAdUsers() : enableScanDisabledAzureAdUsers();\n            $(\"#MainContent_MainContent_ScanDisabledAzureAdUsers\").prop(\"checked\") ? disableRemoveDisabledAzureAdUsers() : enableRemoveDisabledAzureAdUsers();\n            window.firstLoad = false;\n        }\n\n        function disableScanDisabledAzureAdUsers() {\n            $('#MainContent_MainContent_ScanDisabledAzureAdUsers').prop('disabled', true);\n        }\n        function enableScanDisabledAzureAdUsers() {\n            $('#MainContent_MainContent_ScanDisabledAzureAdUsers').prop('disabled', false);\n        }\n\n        function disableRemoveDisabledAzureAdUsers() {\n            $('#MainContent_MainContent_RemoveDisabledAzureAdUsers').prop('disabled', true);\n        }\n        function enableRemoveDisabledAzureAdUsers() {\n            $('#MainContent_MainContent_RemoveDisabledAzureAdUsers').prop('disabled', false);\n        }\n\n        function disableScanDisabledAzureAdDevices() {\n            if ($('#MainContent_MainContent_ScanDisabledAzureAdDevices').prop('checked')) {\n                $('#MainContent_MainContent_ScanDisabledAzureAdDevices').click();\n            }\n\n            $('#MainContent_MainContent_ScanDisabledAzureAdDevices').prop('disabled', true);\n        }\n\n        function enableScanDisabledAzureAdDevices() {\n            if (!$('#MainContent_MainContent_SetDisabledAzureAdDevicesToNonActive').prop('checked')) {\n                $('#MainContent_MainContent_ScanDisabledAzureAdDevices').prop('disabled', false);\n            }\n        }\n\n        function disableRemoveDisabledAzureAdDevices() {\n            if ($('#MainContent_MainContent_RemoveDisabledAzureAdDevices').prop('checked')) {\n                $('#MainContent_MainContent_RemoveDisabledAzureAdDevices').click();\n            }\n\n            $('#MainContent_MainContent_RemoveDisabledAzureAdDevices').prop('disabled', true);\n        }\n\n        function enableRemoveDisabledAzureAdDevices() {\n            if (!$('#MainContent_MainContent_SetDisabledAzureAdDevicesToNonActive').prop('checked')) {\n                $('#MainContent_MainContent_RemoveDisabledAzureAdDevices').prop('disabled', false);\n            }\n        }\n\n        function CheckDisabledRenameDetection() {\n            if (!$('#MainContent_MainContent_renamedComputerDetection').prop('checked')) {\n                $('#MainContent_MainContent_renamedComputerDetectionWithoutMac').prop('checked', false).prop('disabled', true);\n            }\n            else {\n                $('#MainContent_MainContent_renamedComputerDetectionWithoutMac').prop('disabled', false);\n            }\n        }\n\n        function pollAutoUpdateChanges() {\n            if (!fetcher) {\n                getFetcher();\n            }\n            if (autoUpdatesEnabled && fetcher) {\n                $('#autoUpdateTablesWrapper').load('");
        // pollAutoUpdateChanges reloads the tables only when autoUpdatesEnabled is truthy and a
        // fetcher name is known. getFetcher answers asynchronously, so a poll that had to request
        // the name loads nothing until a later tick.
        writer.Write(prefix);
        // checkNonCriticalUpdate turns critical updates on whenever non-critical is checked, so
        // non-critical updates cannot be enabled on their own. With more than one server and no
        // fetcher chosen yet, it opens the fetcher chooser.
        writer.Write("configuration/ServerOptions/AutoUpdateTables.aspx?server=' + server);\n            }\n        }\n        \n        function checkNonCriticalUpdate() {\n            if ($('#MainContent_MainContent_chkinstallnoncriticalupdates').prop('checked')) {\n                $('#MainContent_MainContent_chkinstallcriticalupdates').prop('checked', true);\n            }\n\n            toggleDisplayAutoUpdateData();\n            if (");
        writer.Write(serverCount);
        // checkCriticalUpdate applies the reverse rule: clearing critical clears non-critical and
        // calls disableAutoUpdate. Checking it shows the auto-update sections and, with more than
        // one server and no fetcher, asks for one.
        writer.Write(" > 1 && (fetcher === null || fetcher === \"\")) {\n                chooseAutoUpdateFetcherPopup();\n            }\n        }\n        function checkCriticalUpdate() {\n            if ($('#MainContent_MainContent_chkinstallcriticalupdates').prop('checked') === false) {\n                $('#MainContent_MainContent_chkinstallnoncriticalupdates').prop('checked', false);\n                disableAutoUpdate();\n            }\n            else if ($('#MainContent_MainContent_chkinstallcriticalupdates').prop('checked') === true) {\n                toggleDisplayAutoUpdateData();\n                if (");
        writer.Write(serverCount);
        // disableAutoUpdate only resets the script's globals and the visible sections; the server
        // learns of the change through the form post that follows. toggleDisplayFetcherData shows
        // the Fetcher block only when critical updates are on and there is more than one server.
        writer.Write(" > 1 && (fetcher === null || fetcher === \"\")){\n                    chooseAutoUpdateFetcherPopup();\n                }\n            }\n        }\n        function disableAutoUpdate() {\n            fetcher = \"\";\n            autoUpdatesEnabled = false;\n            autoUpdateMaintenancePeriodAsString = \"\";\n            toggleDisplayAutoUpdateData();\n        }\n        function toggleDisplayFetcherData() {\n            if ($(\"#MainContent_MainContent_chkinstallcriticalupdates\").prop('checked') && ");
        writer.Write(serverCount);
        // While critical updates are on, toggleDisplayAutoUpdateData shows the maintenance period,
        // history and availability blocks, and hides the available-updates block when its table
        // body is empty. When they are off, it empties that table and shows history only if
        // autoUpdateHistoryCount is above zero.
        writer.Write(" > 1) {\n                $('#Fetcher').show();\n            } else {\n                $('#Fetcher').hide();\n            }\n        }\n        function toggleDisplayAutoUpdateData() {\n            if ($(\"#MainContent_MainContent_chkinstallcriticalupdates\").prop('checked')) {\n                $('#autoUpdateTablesWrapper').show();\n                $('#AutoUpdateMaintenancePeriod').show();\n                $('#autoUpdateHistory').show();\n                $('#autoUpdateAvailability').show();\n                var tbody = $(\"#autoupdateavailableupdatetable tbody\");\n                if (tbody.children().length === 0) {\n                    $('#autoUpdateAvailable').hide();\n                } else {\n                    $('#autoUpdateAvailable').show();\n                }\n            } else {\n                $('#autoUpdateTablesWrapper').show();\n                $('#autoUpdateAvailability').hide();\n                $('#autoupdateavailableupdatetable tbody').empty();\n                $('#AutoUpdateMaintenancePeriod').hide();\n                if (autoUpdateHistoryCount === 0) {\n                     getAutoUpdateHistoryCount();\n                }\n                if (autoUpdateHistoryCount > 0) {\n                    $('#autoUpdateHistory').show();\n                } else {\n                    $('#autoUpdateHistory').hide();\n                }\n            }\n            toggleDisplayFetcherData();\n        }\n        function chooseAutoUpdateFetcherPopup() {\n            StandardDialog('");
        writer.Write(prefix);
        // The chooser dialog sets fetcher from data.ReturnValue and writes it, encoded, into
        // lblFetcherDetail. It then loads the maintenance period, reading the existing period if
        // there is one and requesting the default otherwise. Closing the dialog through cancel
        // clears both update boxes, resets the globals and reports the cancel to the server
        // through cancelautoupdatefetcherpopup.
        writer.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=addautoupdatefetcher&server=' + server, 'Choose Update Fetcher', function (data) {\n                data = JSON.parse(data);\n                if (data.Error) {\n                    CustomAlert(data.Emsg, 'Error', 'error');\n                } else {\n                    fetcher = data.ReturnValue;\n                    $('#lblFetcherDetail').html(htmlEncode(fetcher));\n                    if (autoUpdateMaintenancePeriodAsString) {\n                        setAutoUpdateDetails(false);\n                    } else {\n                        setAutoUpdateDetails(true);\n                    }\n                    toggleDisplayFetcherData();\n                }\n            }, undefined, undefined, undefined, {\n                cancelCloseAction: function () {\n                    if ($('#dialogCancel').prop('clicked', true)) {\n                        $('#MainContent_MainContent_chkinstallcriticalupdates').prop('checked', false);\n                        $('#MainContent_MainContent_chkinstallnoncriticalupdates').prop('checked', false);\n                        disableAutoUpdate();\n                        $.post(\"");
        writer.Write(prefix);
        // setAutoUpdateDetails chooses the action from its flag: true sends
        // setdefaultautoupdatemaintenanceperiod and false sends getautoupdatemaintenanceperiod,
        // both with the server name. The labels are only updated if an update box is still checked
        // when the reply arrives, so a late reply does not reopen the section after updates were
        // turned off.
        writer.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=cancelautoupdatefetcherpopup\");\n                    }\n                }\n            });\n        }\n        function setAutoUpdateDetails(setDefault) {\n            var functionToCall = setDefault ? \"setdefaultautoupdatemaintenanceperiod&server=\" + server : \"getautoupdatemaintenanceperiod&server=\" + server;\n            $.post(\"");
        writer.Write(prefix);
        // getFetcher fills the fetcher global asynchronously and shows an alert when the action
        // reports an error. Code that reads fetcher right after calling it still sees the old
        // value.
        writer.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=\" + functionToCall, function (data) {\n                data = JSON.parse(data);\n                if (data.Error) {\n                    CustomAlert(data.Emsg, 'Error', 'error');\n                    return false;\n                } else {\n                    if ($('#MainContent_MainContent_chkinstallcriticalupdates').prop('checked') || $('#MainContent_MainContent_chkinstallnoncriticalupdates').prop('checked')) {\n                        var returnValues = data.ReturnValues;\n                        autoUpdateMaintenancePeriodAsString = returnValues[\"maintenancePeriodAsString\"];\n                        $('#lblAutoUpdateMaintenancePeriodDetail').html(autoUpdateMaintenancePeriodAsString);\n                        $('#lblAutoUpdateMaintenancePeriodDiff').html(returnValues[\"maintenancePeriodDiffAsString\"]);\n                        $('#AutoUpdateMaintenancePeriod').show();\n                    }\n                }\n            });\n        }\n        function getFetcher() {\n            $.post(\"");
        writer.Write(prefix);
        writer.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=getfetcher\", function (data) {\n                data = JSON.parse(data);\n                if (data.Error) {\n                    CustomAlert(data.Emsg, 'Error', 'error');\n                    return false;\n                } else {\n                    fetcher = data.ReturnValue; \n                }\n            });\n        }\n        function getAutoUpdateHistoryCount() {\n            $.post(\"");
        writer.Write(prefix);
        // Change Fetcher opens the same chooser dialog, but it only updates the name and shows the
        // Fetcher block; it does not reload the maintenance period.
        writer.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=getautoupdatehistorycount&server=\" + server, function (data) {\n                data = JSON.parse(data);\n                if (data.Error) {\n                    CustomAlert(data.Emsg, 'Error', 'error');\n                    return 0;\n                } else {\n                    autoUpdateHistoryCount = data.ReturnValue;\n                }\n            });\n        }    \n\n        $(document).on('click', '#autoupdatefetcher', function (e) { \n            e.preventDefault();           \n            StandardDialog('");
        writer.Write(prefix);
        // The maintenance period dialog returns maintenancePeriodAsString and
        // maintenancePeriodDiffAsString in ReturnValues, and these replace the label text written
        // at render time.
        writer.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=addautoupdatefetcher&server=' + server, 'Choose Update Fetcher', function (data) {\n                data = JSON.parse(data);\n                if (data.Error) {\n                    CustomAlert(data.Emsg, 'Error', 'error');\n                    return false;\n                } else {\n                    fetcher = data.ReturnValue; \n                    $('#Fetcher').show();\n                    $('#lblFetcherDetail').html(htmlEncode(fetcher));\n                } \n            });\n        });\n        $(document).on('click', '#autoupdatemaintenanceperiod', function (e) {\n            e.preventDefault();\n            StandardDialog('");
        writer.Write(prefix);
        writer.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=autoupdatemaintenanceperiod&server=' + server, 'Auto-update maintenance hours', function (data) {\n                data = JSON.parse(data);\n                if (data.Error) {\n                    CustomAlert(data.Emsg, 'Error', 'error');\n                    return false;\n                } else {\n                    var returnValues = data.ReturnValues;\n                    autoUpdateMaintenancePeriodAsString = returnValues[\"maintenancePeriodAsString\"];\n                    $('#lblAutoUpdateMaintenancePeriodDetail').html(autoUpdateMaintenancePeriodAsString);\n                    $('#lblAutoUpdateMaintenancePeriodDiff').html(returnValues[\"maintenancePeriodDiffAsString\"]);\n                    $('#AutoUpdateMaintenancePeriod').show();\n                }\n            });\n       });      \n        $(document).on('click', '#autoupdateinstallupdates', function (e) {\n           e.preventDefault();\n            StandardDialog('");
        writer.Write(prefix);
        // These two click handlers set autoUpdatesEnabled. With exactly one server they load the
        // maintenance period directly, reading it when a period string exists and requesting the
        // default otherwise; with several servers this step runs from the fetcher chooser's
        // success callback instead. checkOrcheckboxes then disables one box of each exclusive pair
        // while the other is checked, e.g. with RMADCOMP checked, NAADCOMP is disabled and is not
        // posted.
        writer.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=autoupdateinstallupdates&server=' + server, 'Install Updates', function (data) {\n                data = JSON.parse(data);\n                if (data.Error) {\n                    CustomAlert(data.Emsg, 'Error', 'error');\n                    return false;\n                }\n            });\n        });\n        $(document).on('click', '#MainContent_MainContent_chkinstallcriticalupdates', function (e) {\n            if ($(\"#MainContent_MainContent_chkinstallcriticalupdates\").prop('checked')) {\n                autoUpdatesEnabled = true;\n                if (serverCount === \"1\") {\n                    if (autoUpdateMaintenancePeriodAsString) {\n                        setAutoUpdateDetails(false);\n                    } else {\n                        setAutoUpdateDetails(true);\n                    }\n                }\n            }\n        });\n        $(document).on('click', '#MainContent_MainContent_chkinstallnoncriticalupdates', function (e) {\n            if ($(\"#MainContent_MainContent_chkinstallnoncriticalupdates\").prop('checked')) {\n                $(\"#MainContent_MainContent_chkinstallnoncriticalupdates\").prop('checked', true);\n                autoUpdatesEnabled = true;\n                if (serverCount === \"1\") {\n                    if (autoUpdateMaintenancePeriodAsString) {\n                        setAutoUpdateDetails(false);\n                    } else {\n                        setAutoUpdateDetails(true);\n                    }\n                }\n            } else {\n                $(\"#MainContent_MainContent_chkinstallnoncriticalupdates\").prop('checked', false);\n            }\n        });\n\n        function checkOrcheckboxes() {\n\n            $(\"#MainContent_MainContent_RMADCOMP\").prop(\"checked\") ? $(\"#MainContent_MainContent_NAADCOMP\").prop('disabled', true) : $(\"#MainContent_MainContent_NAADCOMP\").prop('disabled', false);\n            $(\"#MainContent_MainContent_NAADCOMP\").prop(\"checked\") ? $(\"#MainContent_MainContent_RMADCOMP\").prop('disabled', true) : $(\"#MainContent_MainContent_RMADCOMP\").prop('disabled', false);\n\n            $(\"#MainContent_MainContent_RMDICOMP\").prop(\"checked\") ? $(\"#MainContent_MainContent_NADICOMP\").prop('disabled', true) : $(\"#MainContent_MainContent_NADICOMP\").prop('disabled', false);\n            $(\"#MainContent_MainContent_NADICOMP\").prop(\"checked\") ? $(\"#MainContent_MainContent_RMDICOMP\").prop('disabled', true) : ($(\"#MainContent_MainContent_SADDCOMP\").prop(\"checked\") ? $(\"#MainContent_MainContent_RMDICOMP\").prop('disabled', true) : $(\"#MainContent_MainContent_RMDICOMP\").prop('disabled', false));\n\n            ");
        // The AzureAd device pairs mirror the computer pairs. They are emitted only with the
        // toggle on, because otherwise those boxes are not in the page.
        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
        {
            writer.Write("\n            $(\"#MainContent_MainContent_RemoveNotFoundAzureAdDevices\").prop(\"checked\")\n                ? $(\"#MainContent_MainContent_SetNotFoundAzureAdDevicesToNonActive\").prop('disabled', true)\n                : $(\"#MainContent_MainContent_SetNotFoundAzureAdDevicesToNonActive\").prop('disabled', false);\n\n            $(\"#MainContent_MainContent_SetNotFoundAzureAdDevicesToNonActive\").prop(\"checked\")\n                ? $(\"#MainContent_MainContent_RemoveNotFoundAzureAdDevices\").prop('disabled', true)\n                : $(\"#MainContent_MainContent_RemoveNotFoundAzureAdDevices\").prop('disabled', false);\n\n            $(\"#MainContent_MainContent_RemoveDisabledAzureAdDevices\").prop(\"checked\")\n                ? $(\"#MainContent_MainContent_SetDisabledAzureAdDevicesToNonActive\").prop('disabled', true)\n                : $(\"#MainContent_MainContent_SetDisabledAzureAdDevicesToNonActive\").prop('disabled', false);\n\n            $(\"#MainContent_MainContent_SetDisabledAzureAdDevicesToNonActive\").prop(\"checked\")\n                ? $(\"#MainContent_MainContent_RemoveDisabledAzureAdDevices\").prop('disabled', true)\n                : ($(\"#MainContent_MainContent_ScanDisabledAzureAdDevices\").prop(\"checked\")\n                    ? $(\"#MainContent_MainContent_RemoveDisabledAzureAdDevices\").prop('disabled', true)\n                    : $(\"#MainContent_MainContent_RemoveDisabledAzureAdDevices\").prop('disabled', false));\n            ");
        }
        // enableProxyAuth is cleared and disabled unless enableProxy is checked. The server and
        // credential fields are disabled, with their verror class removed, whenever their gate is
        // off, so stale error styling disappears and the validator ignores them.
        // NonActiveAssetRadarComp and DelAssetRadarComp each clear and disable their UnknownOnly
        // counterpart. chkScanLogBoxes then applies the scan log chain.
        writer.Write("\n\n            if($('#MainContent_MainContent_enableProxy').prop('checked')) {\n                $(\"#MainContent_MainContent_enableProxyAuth\").prop('disabled', false);\n            }\n            else {\n                $(\"#MainContent_MainContent_enableProxyAuth\").prop('checked', false);\n                $(\"#MainContent_MainContent_enableProxyAuth\").prop('disabled', true);\n            }\n            \n            if ($(\"#MainContent_MainContent_enableProxyAuth\").prop(\"checked\") ) {\n                $(\"#MainContent_MainContent_proxyLogin\").prop('disabled', false);\n                $(\"#MainContent_MainContent_proxyPassword\").prop('disabled', false);\n                $(\"#MainContent_MainContent_proxyDomain\").prop('disabled', false);\n            } else {\n                $(\"#MainContent_MainContent_proxyLogin\").prop('disabled', true);\n                $(\"#MainContent_MainContent_proxyPassword\").prop('disabled', true);\n                $(\"#MainContent_MainContent_proxyDomain\").prop('disabled', true);\n                //remove required css\n                $(\"#MainContent_MainContent_proxyLogin\").removeClass('verror');\n                $(\"#MainContent_MainContent_proxyPassword\").removeClass('verror');\n                $(\"#MainContent_MainContent_proxyDomain\").removeClass('verror');\n            }\n\n            if ($(\"#MainContent_MainContent_enableProxy\").prop(\"checked\")) {\n                $(\"#MainContent_MainContent_proxyName\").prop('disabled', false);\n                $(\"#MainContent_MainContent_proxyPort\").prop('disabled', false);\n                $(\"#MainContent_MainContent_ProxyTimeout\").prop('disabled', false);\n            } else {\n                $(\"#MainContent_MainContent_proxyName\").prop('disabled', true);\n                $(\"#MainContent_MainContent_proxyPort\").prop('disabled', true);\n                $(\"#MainContent_MainContent_ProxyTimeout\").prop('disabled', true);\n\n                $(\"#MainContent_MainContent_proxyName\").removeClass('verror');\n                $(\"#MainContent_MainContent_proxyPort\").removeClass('verror');\n                $(\"#MainContent_MainContent_ProxyTimeout\").removeClass('verror');\n            }\n\n            if ($(\"#MainContent_MainContent_DelAssetRadarComp\").prop(\"checked\")) {\n                $(\"#MainContent_MainContent_DelAssetRadarCompUnknownOnly\").prop('disabled', true);\n                $(\"#MainContent_MainContent_DelAssetRadarCompUnknownOnly\").prop('checked', false);\n            }\n            else $(\"#MainContent_MainContent_DelAssetRadarCompUnknownOnly\").prop('disabled', false);\n\n            if ($(\"#MainContent_MainContent_NonActiveAssetRadarComp\").prop(\"checked\")) {\n                $(\"#MainContent_MainContent_NonActiveAssetRadarCompUnknownOnly\").prop('disabled', true);\n                $(\"#MainContent_MainContent_NonActiveAssetRadarCompUnknownOnly\").prop('checked', false);\n            }\n            else $(\"#MainContent_MainContent_NonActiveAssetRadarCompUnknownOnly\").prop('disabled', false); \n        }\n        \n        function chkScanLogBoxes() {\n            var checkbox = $(\"#MainContent_MainContent_KEEPSCANLOGS\");\n            var deleteChkBox = $(\"#MainContent_MainContent_DELETESCANLOGS\");\n            var deleteDaysBox = $(\"#MainContent_MainContent_KEEPSCANLOGSDAYS\");\n            \n            if (checkbox.prop(\"checked\")) {\n                deleteChkBox.prop('disabled', false);\n                deleteDaysBox.prop('disabled', false);\n            } else {\n                deleteChkBox.prop('disabled', true);\n                deleteChkBox.prop('checked', false);\n                deleteDaysBox.prop('disabled', true);\n\n                deleteDaysBox.removeClass('verror');\n            }\n            \n            if (deleteChkBox.prop(\"checked\")) {\n                deleteDaysBox.prop('disabled', false);\n            } else {\n                deleteDaysBox.prop('disabled', true);\n                deleteDaysBox.removeClass('verror');\n            }\n        }\n\n        function setChksm() {\n            $('#chkr').val('");
        // Path.GetRandomFileName produces the token once per page render, so every save from one
        // page load sends the same chkr value.
        writer.Write(Path.GetRandomFileName());
        // The browser derives chksm from chkr: it concatenates the character codes into one digit
        // string, divides that by 15 as a number, removes the first dot and first comma, and keeps
        // the first 10 characters. For a token "ab", the codes give "9798", 9798 / 15 is 653.2,
        // and chksm becomes "6532". The SADDCOMP and RMDICOMP helpers that follow click a checked
        // box off before disabling it, and re-enable it only while NADICOMP is unchecked.
        writer.Write("');\n            var chksm = $('#chkr').val();\n            var chksm2 = '';\n            for (var j = 0; j < chksm.length; j++) {\n                chksm2 += chksm.charCodeAt(j);\n            }\n            $('#chksm').val(((chksm2 / 15) + \"\").replace('.', '').replace(',', '').substring(0, 10));\n        }\n\n        function disableSADDCOMP() {\n            if ($('#MainContent_MainContent_SADDCOMP').prop('checked')) {\n                $('#MainContent_MainContent_SADDCOMP').click();\n            }\n\n            $('#MainContent_MainContent_SADDCOMP').prop('disabled', true);\n        }\n\n        function enableSADDCOMP() {\n            if (!$('#MainContent_MainContent_NADICOMP').prop('checked')) {\n                $('#MainContent_MainContent_SADDCOMP').prop('disabled', false);\n            }\n        }\n\n        function disableRMDICOMP() {\n            if ($('#MainContent_MainContent_RMDICOMP').prop('checked')) {\n                $('#MainContent_MainContent_RMDICOMP').click();\n            }\n\n            $('#MainContent_MainContent_RMDICOMP').prop('disabled', true);\n        }\n\n        function enableRMDICOMP() {\n            if (!$('#MainContent_MainContent_NADICOMP').prop('checked')) {\n                $('#MainContent_MainContent_RMDICOMP').prop('disabled', false);\n            }\n        }\n        \n        $(document).on('click', '#disableAssetRecognition', function (e) {\n            e.preventDefault();\n            CustomConfirmdialog('Are you sure you want to disable ");
        writer.Write(assetRecognition);
        writer.Write("?', function (data) {\n                if (data) {\n                    $.post('");
        writer.Write(prefix);
        // Disabling asset recognition posts the type, the server name and action disable to
        // PrerequisitesCheck. On success the two state blocks swap visibility and the Currently
        // link is removed, so the page reflects the change without a reload.
        writer.Write("Prerequisites/PrerequisitesCheck.aspx', { type: '1', servername: '");
        writer.Write(encodedServerName);
        writer.Write("', action: 'disable' }, function (data) {\n                        data = JSON.parse(data);\n                        if (data.Error) {\n                            CustomAlert(data.Emsg, 'Error', 'error');\n                        }\n                        else {\n                            $('#disableAssetRecognition').parent().hide();\n                            $('#enableAssetRecognition').parent().show();\n                            $('#currentRecognitionPerformer').remove();\n                        }\n                    });\n                }\n                else return false;\n            });\n        });\n        $(document).on('click', '#enableAssetRecognition', function (e) {\n            e.preventDefault();\n            StandardDialog('");
        writer.Write(prefix);
        // Enabling asset recognition opens a dialog on this server's prerequisite check URL, and
        // only a successful result swaps the blocks.
        writer.Write("Prerequisites/PrerequisitesCheck.aspx?action=checkprerequisites&servername=");
        writer.Write(encodedServerName);
        writer.Write("&type=1', 'Enable ");
        writer.Write(assetRecognition);
        writer.Write(" on ");
        writer.Write(HttpUtility.HtmlEncode(ServerName));
        writer.Write("', function (data) {\n                data = JSON.parse(data);\n                if (data.Error) {\n                    CustomAlert(data.Emsg, 'Error', 'error');\n                    return false;\n                } else {\n                    $('#disableAssetRecognition').parent().show();\n                    $('#enableAssetRecognition').parent().hide();\n                    $('#currentRecognitionPerformer').remove();\n                }\n            });\n        });\n\n        $(document).on('click', '#disableWarrantyScanning', function (e) {\n            e.preventDefault();\n            CustomConfirmdialog('Are you sure you want to disable warranty tracking?', function (data) {\n                if (data) {\n                    $.post('");
        writer.Write(prefix);
        writer.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=disablewarrantyscanning', {servername: '");
        writer.Write(encodedServerName);
        // A successful disable of warranty tracking also disables every warrantyAction rescan
        // button, matching the render-time rule that those buttons are disabled when no server
        // tracks warranty.
        writer.Write("'}, function (data) {\n                        data = JSON.parse(data);\n                        if (data.Error) {\n                            CustomAlert(data.Emsg, 'Error', 'error');\n                        }\n                        else {\n                            $('#disableWarrantyScanning').parent().hide();\n                            $('#enableWarrantyScanning').parent().show();\n                            $('.warrantyAction').attr('disabled', 'disabled');\n                            $('#currentWarrantyTracker').remove();\n                        }\n                    });\n                }\n                else return false;\n            });\n        });\n\n        $(document).on('click', '#enableWarrantyScanning', function (e) {\n            e.preventDefault();\n            StandardDialog('");
        writer.Write(prefix);
        // Enabling warranty tracking goes through the checkwarrantyprerequisites dialog. On
        // success it removes the disabled attribute from the rescan buttons again, and the script
        // block ends after this handler.
        writer.Write("configuration/ServerOptions/ServerOptionsActions.aspx?action=checkwarrantyprerequisites&servername=");
        writer.Write(encodedServerName);
        writer.Write("', 'Enable warranty tracking on ");
        writer.Write(HttpUtility.HtmlEncode(ServerName));
        writer.Write("', function (data) {\n                data = JSON.parse(data);\n                if (data.Error) {\n                    CustomAlert(data.Emsg, 'Error', 'error');\n                    return false;\n                } else {\n                    $('#disableWarrantyScanning').parent().show();\n                    $('#enableWarrantyScanning').parent().hide();\n                    $('.warrantyAction').removeAttr('disabled');\n                    $('#currentWarrantyTracker').remove();\n                }\n            });\n        });\n        \n    </script>\n");
    }

    /// <summary>
    /// Writes the main content: a loading overlay that stays visible until the ready handler hides
    /// it, the server tabs when there is more than one server, and each options section in a fixed
    /// order inside configcont. The section methods place the controls created in BuildMainContent
    /// within their markup.
    /// </summary>
    private void RenderMainContent(HtmlTextWriter writer, Control container)
    {
        string prefix = LS.General.PathPrefix();

        writer.Write("\n    <div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;'></div>\n<div id='loadingDialog2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009;'><img style='float:left;margin-right:5px;' src='");
        writer.Write(prefix);
        writer.Write("images/loading.gif' /><div style='float:left;'>Processing ...</div></div>\n \n         ");
        if (Servers.Count > 1)
            RenderServerTabs(writer, prefix);
        writer.Write("\n    <div class=\"config\" id=\"configcont\">\n        ");
        // With FeatureTogglesProvider.IsLdapsEnabled on, the AD scanning section is left out
        // entirely. RenderAssetCleanupOptions then takes over the configbartop class and top
        // border that this section would otherwise carry.
        if (!FeatureTogglesProvider.IsLdapsEnabled)
            RenderActiveDirectoryScanningOptions(writer, prefix);
        RenderAssetCleanupOptions(writer, prefix);
        RenderUserAndHistoryCleanupOptions(writer, prefix);
        RenderScanLoggingAndProxyOptions(writer, prefix);
        RenderAssetRecognition(writer, prefix);
        RenderWarrantyTracking(writer, prefix);
        RenderEventLogAndAutoUpdateOptions(writer, prefix);
        RenderServiceAndScanningOptions(writer, prefix);
    }

    /// <summary>
    /// Writes one tab per scan server in Servers. The tab for the current server gets the white
    /// images, the selected class and a delete link; every other tab only links to its own options
    /// page. Names are HTML-encoded before they go into href, rel and the tab text.
    /// </summary>
    private void RenderServerTabs(HtmlTextWriter writer, string prefix)
    {
        writer.Write("\n        <div class=\"scanningblock\" style=\"width: 100%; padding-right: 0;\">\n            <div id=\"SelectServerTab\" style=\"margin-left: -9px; margin-top: 0px;width:100%\">\n                <div class=\"menubar\" id=\"MainContent_Div1\">\n                    <div id=\"menuheader\">\n                        <div>\n                            <div id=\"selectserverd\" style=\"float: left;\">\n                                <div style=\"width: 2px; float: left;\">\n                                </div>\n                                ");
        foreach (ScanServer scanServer in Servers)
        {
            string name = HttpUtility.HtmlEncode(scanServer.ServerName);
            // Names are compared ignoring case: with ServerName "scan01" and a stored server
            // "SCAN01", this branch matches and that tab is rendered as selected.
            if (string.Equals(scanServer.ServerName, ServerName, StringComparison.InvariantCultureIgnoreCase))
            {
                writer.Write("\n                                <div style=\"float: left; margin-bottom: 2px;\">\n                                    <div style=\"float: left; margin-left: 4px;\">\n                                        <img src=\"");
                writer.Write(prefix);
                writer.Write("images/tablw.png\" style=\"border-bottom: 1px solid #FFFFFF;\" height=\"21\"\n                                            width=\"3\"></div>\n                                    <div style=\"float: left; height: 18px; background-image: url(");
                writer.Write(prefix);
                writer.Write("images/tabbackw.png);\n                                        border-bottom: 1px solid #FFFFFF; padding: 3px 5px 0px 5px;\">\n                                        <a style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" xml:lang=\"60\" class=\"selected\"\n                                            href=\"");
                writer.Write(prefix);
                writer.Write("configuration/ServerOptions/Default.aspx?server=");
                writer.Write(name);
                writer.Write("\" rel=\"");
                writer.Write(name);
                writer.Write("\">\n                                            <span lang=\"default.aspx?tabID=60\">\n                                                ");
                writer.Write(name);
                // The .delserver click handler picks up this anchor. It prevents navigation and
                // posts to the href only after its checks and a confirmation pass.
                writer.Write("</span> </a>\n                                        <a class=\"delserver\" rel=\"Delete Server\" href=\"");
                writer.Write(prefix);
                writer.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=delserver&server=");
                writer.Write(name);
                writer.Write("\" ><img src=\"../../images/delete.png\" width=\"10\" height=\"10\" border=\"0\" style=\"padding-left: 4px;\" /></a>\n                                    </div>\n                                    <div style=\"float: left;\">\n                                        <img src=\"");
                writer.Write(prefix);
                writer.Write("images/tabrw.png\" style=\"border-bottom: 1px solid #FFFFFF;\"></div>\n                                </div>\n                                ");
            }
            else
            {
                writer.Write("\n                                <div style=\"float: left; margin-bottom: 2px;\">\n                                    <div style=\"float: left; margin-left: 4px;\">\n                                        <img src=\"");
                writer.Write(prefix);
                writer.Write("images/tabl.png\" style=\"border-bottom: 1px solid #cccccc;\" height=\"21\"\n                                            width=\"3\"></div>\n                                    <div style=\"float: left; height: 18px; background-image: url(");
                writer.Write(prefix);
                writer.Write("images/tabback.png);\n                                        border-bottom: 1px solid #cccccc; padding: 3px 5px 0px 5px;\">\n                                        <a style=\"cursor: pointer; margin-left: 2px; margin-right: 2px;\" xml:lang=\"63\" class=\"mnu\"\n                                            href=\"");
                writer.Write(prefix);
                writer.Write("configuration/ServerOptions/Default.aspx?server=");
                writer.Write(name);
                writer.Write("\" rel=\"");
                writer.Write(name);
                writer.Write("\">\n                                            <span lang=\"default.aspx?tabID=63\">\n                                                ");
                writer.Write(name);
                writer.Write("</span> </a>\n                                    </div>\n                                    <div style=\"float: left;\">\n                                        <img src=\"");
                writer.Write(prefix);
                writer.Write("images/tabr.png\" style=\"border-bottom: 1px solid #cccccc;\"></div>\n                                </div>\n                                ");
            }
        }
        writer.Write("\n                            </div>\n                        </div>\n                        <div class=\"clearall\">\n                        </div>\n                    </div>\n                </div>\n            </div>\n        </div>\n        <br class=\"clear\" />\n        <br />\n        ");
    }

    /// <summary>
    /// Writes the AD scanning header and options. With more than one server the header gets a top
    /// border, as it then sits directly under the tabs. The AzureAd block is written only when its
    /// toggle is on.
    /// </summary>
    private void RenderActiveDirectoryScanningOptions(HtmlTextWriter writer, string prefix)
    {
        writer.Write("\n            <div class=\"configbartop\" ");
        if (Servers.Count > 1)
        {
            writer.Write("style=\"border-top: 1px solid #B6B6B6;\" ");
        }
        writer.Write(">\n                Active Directory Scanning Options <a href=\"https://kb.example/knowledgebase/disabledActiveDirectory/\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
        writer.Write(prefix);
        writer.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a>\n        </div>\n            <h3>On-premises Active Directory</h3>\n            ");
        SADDCOMP.RenderControl(writer);
        writer.Write("\n            <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br/> 'Remove computers disabled in on-premises Active Directory from the Ralvorix database'\" />\n            <label ID=\"DADCompWarning\" style=\"display: none;color:gray\">This setting conflicts with the 'Remove computers disabled in Active Directory from the Ralvorix database' cleanup option. Please disable one of them.</label>\n            <br class=\"clear\" />\n            ");
        SADDUSER.RenderControl(writer);
        writer.Write("\n            <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br />'Remove users disabled in on-premises Active Directory from the Ralvorix database'\" />\n            <br class=\"clear\" />\n            ");
        ScanLastLogon.RenderControl(writer);
        writer.Write("\n            <br class=\"clear\" />\n            ");
        REFRADCOMP.RenderControl(writer);
        writer.Write("\n            <br class=\"clear\" />\n            ");
        REFRADUSERS.RenderControl(writer);
        writer.Write("\n            <br class=\"clear\" />\n            ");
        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
        {
            writer.Write("\n                <h3>Azure Active Directory</h3>\n                ");
            ScanDisabledAzureAdDevices.RenderControl(writer);
            writer.Write("\n                <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            writer.Write(prefix);
            writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br/> 'Remove devices disabled in Azure Active Directory from the Ralvorix database'\" />\n                <label ID=\"DADCompWarning\" style=\"display: none;color:gray\">This setting conflicts with the 'Remove computers disabled in Active Directory from the Ralvorix database' cleanup option. Please disable one of them.</label>\n                <br class=\"clear\" />\n                ");
            ScanDisabledAzureAdUsers.RenderControl(writer);
            writer.Write("\n                <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            writer.Write(prefix);
            writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br />'Remove users disabled in Azure Active Directory from the Ralvorix database'\" />\n                <br class=\"clear\" />\n                ");
            RefreshAzureAdDeviceDetails.RenderControl(writer);
            writer.Write("\n                <br class=\"clear\" />\n                ");
            RefreshAzureAdUserDetails.RenderControl(writer);
            writer.Write("\n                <br class=\"clear\" />\n            ");
        }
    }

    /// <summary>
    /// Writes the asset cleanup section. Its header class depends on the LDAPS toggle: with LDAPS
    /// on, the AD scanning section is skipped, so this header becomes configbartop and, with
    /// several servers, gets the top border. With LDAPS off it is a plain configbar. For example,
    /// LDAPS on with three servers writes class configbartop plus the border style.
    /// </summary>
    private void RenderAssetCleanupOptions(HtmlTextWriter writer, string prefix)
    {
        bool ldapsEnabled = FeatureTogglesProvider.IsLdapsEnabled;

        writer.Write("\n\n        <div class=\"");
        writer.Write(HttpUtility.HtmlEncode(ldapsEnabled ? "configbartop" : "configbar"));
        writer.Write("\" ");
        if (ldapsEnabled && Servers.Count > 1)
        {
            writer.Write("style=\"border-top: 1px solid #B6B6B6;\" ");
        }
        writer.Write(">\n            Asset Cleanup Options <a href=\"http://kb.example/kb/167/performing-automated-database-cleanups.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
        writer.Write(prefix);
        writer.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a></div>\n        <img src=\"");
        writer.Write(prefix);
        writer.Write("images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" />\n        <span style=\"color: #3300FF\">Cleanup actions run when the service starts recurring every\n            24 hours.</span><br />\n        <br />\n        <h3>General</h3>\n        ");
        MAKEACTIVE.RenderControl(writer);
        writer.Write("\n        <br class=\"clear\" />\n        </div>\n        ");
        NACOMP.RenderControl(writer);
        writer.Write("\n        ");
        NACOMPDAYS.RenderControl(writer);
        writer.Write("\n        <label>\n            days.</label>\n        <br class=\"clear\" />\n        ");
        DELCOMP.RenderControl(writer);
        writer.Write("\n        ");
        DELCOMPDAYS.RenderControl(writer);
        // NonActiveAssetRadarComp and DelAssetRadarComp each have an UnknownOnly counterpart
        // limited to two asset types. checkOrcheckboxes clears and disables that counterpart while
        // the broader option is checked.
        writer.Write("\n        <label>\n            days.</label>\n        <br class=\"clear\" />\n\n        <h3>Asset Radar</h3>\n        ");
        NonActiveAssetRadarComp.RenderControl(writer);
        writer.Write("\n        ");
        NonActiveAssetRadarCompDays.RenderControl(writer);
        writer.Write("<label> days.</label>\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will set assets only discovered by Asset Radar (and by no other scanning) of any asset type to non-active\" />\n        <br class=\"clear\" />\n        ");
        DelAssetRadarComp.RenderControl(writer);
        writer.Write("\n        ");
        DelAssetRadarDays.RenderControl(writer);
        writer.Write("<label> days.</label>\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will delete assets only discovered by Asset Radar (and by no other scanning) of any asset type\" />\n        <br class=\"clear\" />\n        ");
        NonActiveAssetRadarCompUnknownOnly.RenderControl(writer);
        writer.Write("\n        ");
        NonActiveAssetRadarCompUnknownOnlyDays.RenderControl(writer);
        writer.Write("<label> days.</label>\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Set Asset Radar assets to non-active if not seen in the last x days'\" />\n        <br class=\"clear\" />\n        ");
        DelAssetRadarCompUnknownOnly.RenderControl(writer);
        writer.Write("\n        ");
        DelAssetRadarCompUnknownOnlyDays.RenderControl(writer);
        writer.Write("<label> days.</label>\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        // Each remove option is followed by its non-active alternative. The info images describe
        // the same exclusions that checkOrcheckboxes and CheckDisabledADOptions enforce in the
        // browser.
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Permanently delete Asset Radar assets if not seen in the last x days'\" />\n        <br class=\"clear\" />\n    \n        <h3>On-premises Active Directory</h3>\n        ");
        RMADCOMP.RenderControl(writer);
        writer.Write("\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br />'Set computers to non-active if not found in on-premises Active Directory'\" />\n        <br class=\"clear\" />\n        ");
        NAADCOMP.RenderControl(writer);
        writer.Write("\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br />'Remove computers not found in on-premises Active Directory from the Ralvorix database'\" />\n        <br class=\"clear\" />\n        ");
        RMDICOMP.RenderControl(writer);
        writer.Write("\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if one of the following incompatible options is enabled: <br/> 'Scan computers that are disabled in on-premises Active Directory' <br /> 'Set computers to non-active if disabled in on-premises Active Directory'\" />\n        <label ID=\"DADRMDICOMPWarning\" style=\"display: none; color:gray\">This setting conflicts with settings in the On-premises Active Directory Scanning Options ('Scan computers that are disabled in on-premises Active Directory') and settings in the Asset Cleanup Options ('Set computers to non-active if disabled in on-premises Active Directory'). Confirmation will disable both options.</label>\n        <br class=\"clear\" />\n        ");
        NADICOMP.RenderControl(writer);
        writer.Write("\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Remove computers disabled in on-premises Active Directory from the Ralvorix database'\" />\n        <br class=\"clear\" />\n        \n        ");
        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
        {
            writer.Write("\n        <h3>Azure Active Directory</h3>\n        ");
            RemoveNotFoundAzureAdDevices.RenderControl(writer);
            writer.Write("\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            writer.Write(prefix);
            writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br />'Set devices to non-active if not found in Azure Active Directory'\" />\n        <br class=\"clear\" />\n        ");
            SetNotFoundAzureAdDevicesToNonActive.RenderControl(writer);
            writer.Write("\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            writer.Write(prefix);
            writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br />'Remove devices not found in Azure Active Directory from the Ralvorix database'\" />\n        <br class=\"clear\" />\n        ");
            RemoveDisabledAzureAdDevices.RenderControl(writer);
            writer.Write("\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            writer.Write(prefix);
            writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if one of the following incompatible options is enabled: <br/> 'Scan devices that are disabled in Azure Active Directory' <br /> 'Set devices to non-active if disabled in Azure Active Directory'\" />\n        <label ID=\"RemoveNonActiveAzureAdDevicesWarning\" style=\"display: none; color:gray\">This setting conflicts with settings in the Azure Active Directory Scanning Options ('Scan computers that are disabled in Azure Active Directory') and settings in the Asset Cleanup Options ('Set devices to non-active if disabled in Azure Active Directory'). Confirmation will disable both options.</label>\n        <br class=\"clear\" />\n        ");
            SetDisabledAzureAdDevicesToNonActive.RenderControl(writer);
            writer.Write("\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            writer.Write(prefix);
            writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Remove devices disabled in Azure Active Directory from the Ralvorix database'\" />\n        <br class=\"clear\" />\n        ");
        }
        writer.Write("\n\n        <h3>SCCM</h3>\n        ");
        DELSCCMCOMP.RenderControl(writer);
        writer.Write("\n        ");
        DELSCCMCOMPDAYS.RenderControl(writer);
        writer.Write("<label> days.</label>\n\n");
    }

    /// <summary>
    /// Writes the user cleanup and history cleanup sections. The AzureAd user options appear only
    /// with their toggle on. An extra tooltip on the logon information line appears only when
    /// FeatureTogglesProvider.IsNewLinuxScanningEnabled is true. Each history line is a label, a
    /// days box and a closing label, and only DELHIST has a checkbox.
    /// </summary>
    private void RenderUserAndHistoryCleanupOptions(HtmlTextWriter writer, string prefix)
    {
        writer.Write("        <div class=\"configbar\">\n            User Cleanup Options <a href=\"http://kb.example/kb/167/performing-automated-database-cleanups.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
        writer.Write(prefix);
        writer.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a></div>\n        \n        <h3>On-premises Active Directory</h3>\n        ");
        RMADUSER.RenderControl(writer);
        writer.Write("\n        <br class=\"clear\" />\n        ");
        RMDIUSER.RenderControl(writer);
        writer.Write("\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Scan users that are disabled in on-premises Active Directory'\" />\n        <br class=\"clear\" />\n        \n        ");
        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
        {
            writer.Write("\n            <h3>Azure Active Directory</h3>\n            ");
            RemoveNotFoundAzureAdUsers.RenderControl(writer);
            writer.Write("\n            <br class=\"clear\" />\n            ");
            RemoveDisabledAzureAdUsers.RenderControl(writer);
            writer.Write("\n            <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            writer.Write(prefix);
            writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1This option will automatically be disabled if the following incompatible option is enabled: <br /> 'Scan users that are disabled in Azure Active Directory'\" />\n            <br class=\"clear\" />\n        ");
        }
        writer.Write("\n\n        <div class=\"configbar\">\n            History Cleanup Options <a href=\"http://kb.example/kb/167/performing-automated-database-cleanups.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
        writer.Write(prefix);
        writer.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a></div>\n        ");
        DELHIST.RenderControl(writer);
        writer.Write("\n        ");
        DELHISTDAYS.RenderControl(writer);
        writer.Write("\n        <label>\n            days.</label>\n        <br class=\"clear\" />\n        <label>\n            Delete eventlog entries after\n        </label>\n        ");
        DELEVENTDAYS.RenderControl(writer);
        writer.Write("\n        <label>\n            days.</label>\n        <br class=\"clear\" />\n        <label>\n            Delete serverlog entries after\n        </label>\n        ");
        DELSYSLOGDAYS.RenderControl(writer);
        writer.Write("\n        <label>\n            days.</label>\n        <br class=\"clear\" />\n        <label>\n            Delete logon information after\n        </label>\n        ");
        DELLOGONINFO.RenderControl(writer);
        writer.Write("\n        <label>\n            days.</label>\n        ");
        if (FeatureTogglesProvider.IsNewLinuxScanningEnabled)
        {
            writer.Write("\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            writer.Write(prefix);
            writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1Deletes logon information of assets running Windows and Linux.\" alt=\"\"/>\n");
        }
        writer.Write("\n       <br class=\"clear\" />\n\n<label>Delete uptime data after</label> \n        ");
        DELUptimeDays.RenderControl(writer);
        writer.Write("\n        <label>\n            days.</label>\n\n        <br class=\"clear\" />\n        <label>Delete deployment logs after</label>\n        ");
        DELDEPLOYMENTLOGDAYS.RenderControl(writer);
        writer.Write("\n        <label> days.</label>\n\n        <br class=\"clear\" />\n        <label>Delete configurations logs older than</label>\n        ");
        delconfigurationlogdays.RenderControl(writer);
        writer.Write("\n        <label> days.</label>\n\n        <br class=\"clear\" />\n        <label>Delete Ralvorix login logs after</label>\n        ");
        delloginlogdays.RenderControl(writer);
        writer.Write("\n        <label> days.</label>\n        \n        <br class=\"clear\" />\n        <label>Delete performance counter data after</label>\n        ");
        delPerformanceCounterDays.RenderControl(writer);
        writer.Write("\n        <label> days.</label>\n        \n        <br class=\"clear\" />\n        <label>Delete Windows cluster logs after</label>\n        ");
        delWindowsClusterLogsDays.RenderControl(writer);
        writer.Write("\n        <label> days.</label>\n        \n        <br class=\"clear\" />\n        <label>Delete Hyper-V logs after</label>\n        ");
        delHyperVLogsDays.RenderControl(writer);
        writer.Write("\n        <label> days.</label>\n\n        <br class=\"clear\" />\n        <label>Delete Asset Radar logs after</label>\n        ");
        DelAssetRadarLogDays.RenderControl(writer);
        writer.Write("\n    <label> days.</label>\n        <br class=\"clear\" />\n");
    }

    /// <summary>
    /// Writes the scan logging table and the proxy section. Each proxy row has a label, a control
    /// and a third cell; for the password row that cell is proxyhashtd, which holds proxyhash and
    /// receives the hash mismatch warning after saves.
    /// </summary>
    private void RenderScanLoggingAndProxyOptions(HtmlTextWriter writer, string prefix)
    {
        // The constant is encoded separately here because it appears in the list of features that
        // use the proxy.
        string assetRecognition = HttpUtility.HtmlEncode(LS.Utility.Constants.AssetRecognition);

        writer.Write("        <div class=\"configbar\">Scan Logging <a href=\"http://kb.example/kb/145/enabling-scan-logging.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
        writer.Write(prefix);
        writer.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a></div>\n        <table>\n            <tr>\n                <td>\n                    ");
        KEEPSCANLOGS.RenderControl(writer);
        writer.Write("\n                </td>\n            </tr>\n            <tr>\n                <td>\n                    ");
        DELETESCANLOGS.RenderControl(writer);
        writer.Write("\n                    ");
        KEEPSCANLOGSDAYS.RenderControl(writer);
        writer.Write("\n                    <label> days</label>\n                </td>\n            </tr>\n        </table>\n        <br class=\"clear\" />\n        <div class=\"configbar\">Proxy Server</div>\n        <table>\n            <tbody>\n                <tr>\n                    <td style=\"vertical-align: top;\" width=\"16\">\n                        <img src=\"");
        writer.Write(prefix);
        writer.Write("images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\">\n                    </td>\n                    <td colspan=\"2\">\n                        <div style=\"color: #3300FF; margin-top: 2px;\">\n                            <span>The proxy server settings are only relevant for the following features</span>\n                            <ul style=\"margin: 5px 0px 0px 27px; padding: 0px;\">\n                                <li>AWS & Azure cloud scanning</li>\n                                <li>Chrome OS device scanning</li>\n                                <li>");
        writer.Write(assetRecognition);
        writer.Write("</li>\n                                <li>Intune scanning</li>\n                                <li>Ralvorix auto-update</li>\n                                <li>Ralvorix local web console: RSS reader widget</li>\n                                <li>Ralvorix DalteLor Cloud Relay syncing</li>\n                                <li>Microsoft 365 scanning</li>\n                                <li>VMware AirWatch scanning</li>\n                                <li>Warranty scanning</li>\n                            </ul>\n                        </div>\n                    </td>\n                </tr>\n            </tbody>\n        </table>\n        <br class=\"clear\" />\n        <table>\n            <tr>\n                <td colspan=\"3\">");
        enableProxy.RenderControl(writer);
        writer.Write("</td>\n            </tr>\n            <tr>\n                <td><label>Proxy server: </label></td>\n                <td colspan=\"2\">");
        proxyName.RenderControl(writer);
        writer.Write(" </td>\n            </tr>\n            <tr>\n                <td><label>Proxy port: </label></td>\n                <td colspan=\"2\">");
        proxyPort.RenderControl(writer);
        writer.Write("</td>\n            </tr>\n            <tr>\n                <td><label>Timeout in seconds: </label></td>\n                <td colspan=\"2\">");
        ProxyTimeout.RenderControl(writer);
        writer.Write("</td>\n            </tr>\n\n            <tr>\n                <td colspan=\"3\">");
        enableProxyAuth.RenderControl(writer);
        writer.Write("</td>\n            </tr>            \n            <tr>\n                <td><label>Username: </label></td>\n                <td>");
        proxyLogin.RenderControl(writer);
        writer.Write("</td>\n                <td></td>\n            </tr>            \n            <tr>\n                <td><label>Password: </label></td>\n                <td> ");
        proxyPassword.RenderControl(writer);
        writer.Write(" </td>\n                <td id=\"proxyhashtd\">");
        proxyhash.RenderControl(writer);
        writer.Write("</td>\n            </tr>\n            <tr>\n                <td> <label>Domain: </label></td>\n                <td> ");
        proxyDomain.RenderControl(writer);
        writer.Write("</td>\n                <td></td>\n            </tr>\n        </table>\n        <br class=\"clear\" />\n    \n");
    }

    /// <summary>
    /// Writes the asset recognition section as two blocks, one shown and one hidden by inline
    /// style, so that the script can swap them after enabling or disabling without a reload.
    /// </summary>
    private void RenderAssetRecognition(HtmlTextWriter writer, string prefix)
    {
        string assetRecognition = HttpUtility.HtmlEncode(LS.Utility.Constants.AssetRecognition);

        writer.Write("        <div class=\"configbar\">\n            <span>");
        writer.Write(assetRecognition);
        writer.Write("\n                <a href=\"https://kb.example/knowledgebase/credential-free-device-recognition/\" class=\"onlinehelp\" target=\"_blank\">\n                    <img src=\"");
        writer.Write(prefix);
        writer.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right: 2px;\" />Online Help\n                </a>\n            </span>\n            <span style=\"top: -88px; display: block; position:relative\" id=\"gotoAssetRecognition\"/>\n        </div>\n        <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
        writer.Write(prefix);
        writer.Write("images/lightbulb.png\">\n        <span style=\"color: #3300FF\">");
        writer.Write(assetRecognition);
        writer.Write(" can only be enabled on <strong>one</strong> scanserver.</span>\n        <br />\n        <br />\n\n        ");

        // Takes the first server flagged for asset recognition; isRecognitionServer is true only
        // when that server is the one being viewed, compared ignoring case. With no server
        // flagged, only the enable block shows, with no Currently link.
        ScanServer recognitionServer = Servers.FirstOrDefault(scanServer => scanServer.EnableAssetRecognition == true);
        bool isRecognitionServer = recognitionServer != null && string.Equals(recognitionServer.ServerName, ServerName, StringComparison.InvariantCultureIgnoreCase);

        writer.Write("\n\n        <div ");
        if (!isRecognitionServer)
        {
            writer.Write("style=\"display: none;\"");
        }
        writer.Write(">\n            <div>\n                <img alt=\"\" width=\"16\" height=\"16\" src=\"");
        writer.Write(prefix);
        writer.Write("images/check-circle.png\" align=\"absbottom\"/>&nbsp;\n                This server is performing ");
        writer.Write(assetRecognition);
        writer.Write(".\n            </div>\n            <br/>\n            <a href=\"#\" id=\"disableAssetRecognition\" class=\"btn\"><img alt=\"\" width=\"10\" height=\"10\" src=\"");
        writer.Write(prefix);
        writer.Write("images/scannow.png\" style=\"padding-top:2px\"/>&nbsp;Disable ");
        writer.Write(assetRecognition);
        writer.Write(" on this server</a>\n        </div>\n\n        <div ");
        if (isRecognitionServer)
        {
            writer.Write("style=\"display: none;\"");
        }
        writer.Write(">\n            <div>\n                <img alt=\"\" width=\"16\" height=\"16\" src=\"");
        writer.Write(prefix);
        writer.Write("images/cross-circle.png\" align=\"absbottom\"/>&nbsp;\n                This server is not performing ");
        writer.Write(assetRecognition);
        writer.Write(". ");
        // The Currently link names the server that does perform recognition and jumps to its
        // section through the gotoassetrecognition fragment.
        if (!isRecognitionServer && recognitionServer != null)
        {
            writer.Write("<span id=\"currentRecognitionPerformer\">Currently: <a href=\"");
            writer.Write(prefix);
            writer.Write("Configuration/ServerOptions/Default.aspx?server=");
            writer.Write(HttpUtility.HtmlEncode(recognitionServer.ServerName));
            writer.Write("#gotoassetrecognition\">");
            writer.Write(HttpUtility.HtmlEncode(recognitionServer.ServerName));
            writer.Write("</a>.</span>");
        }
        writer.Write("\n            </div>\n            <br/>\n            <a href=\"#\" id=\"enableAssetRecognition\" class=\"btn\"><img alt=\"\" width=\"10\" height=\"10\" src=\"");
        writer.Write(prefix);
        writer.Write("images/scannow.png\" style=\"padding-top:2px\"/>&nbsp;Enable ");
        writer.Write(assetRecognition);
        writer.Write(" on this server</a>\n        </div>\n\n        <br class=\"clear\"/>\n\n");
    }

    /// <summary>
    /// Writes the warranty section with the same shown/hidden block pair as asset recognition,
    /// followed by two rescan buttons that the .POST click handler sends.
    /// </summary>
    private void RenderWarrantyTracking(HtmlTextWriter writer, string prefix)
    {
        writer.Write("        <div class=\"configbar\">\n            <span>\n                Warranty tracking&nbsp;\n                <a href=\"https://kb.example/knowledgebase/scanning-warranty-information/\" class=\"onlinehelp\" target=\"_blank\">\n                    <img src=\"");
        writer.Write(prefix);
        writer.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right: 2px;\" />Online Help\n                </a>\n            </span>\n            <span style=\"top: -88px; display: block;position:relative\" id=\"gotoWarrantyTracking\"></span></div> \n        <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
        writer.Write(prefix);
        writer.Write("images/lightbulb.png\">\n        <span style=\"color: #3300FF\">Warranty tracking can only be enabled on <strong>one</strong> scanserver.</span>\n        <br />\n        <br />\n        Warranty tracking connects to the manufacturer website to download asset warranty information.<br />\n        If your server doesn't have a direct internet connection you might need to configure a proxy server.\n        <br />\n        <br class=\"clear\" />\n    \n        ");

        // Example: with server A tracking warranty and server B not, viewing B shows the
        // not-tracking block with "Currently: A". The rescan buttons stay enabled because a
        // warranty server exists.
        ScanServer warrantyServer = Servers.FirstOrDefault(scanServer => scanServer.EnableWarrantyScanning);
        bool isWarrantyServer = warrantyServer != null && string.Equals(warrantyServer.ServerName, ServerName, StringComparison.InvariantCultureIgnoreCase);

        writer.Write("\n\n        <div ");
        if (!isWarrantyServer)
        {
            writer.Write("style=\"display: none;\"");
        }
        writer.Write(">\n            <div>\n                <img alt=\"\" width=\"16\" height=\"16\" src=\"");
        writer.Write(prefix);
        writer.Write("images/check-circle.png\" align=\"absbottom\"/>&nbsp;\n                This server is tracking warranty.\n            </div>\n            <br/>\n            <a href=\"#\" id=\"disableWarrantyScanning\" class=\"btn\"><img alt=\"\" width=\"10\" height=\"10\" src=\"");
        writer.Write(prefix);
        writer.Write("images/scannow.png\" style=\"padding-top:2px\"/>&nbsp;Disable warranty tracking on this server</a>\n        </div>\n\n        <div ");
        if (isWarrantyServer)
        {
            writer.Write("style=\"display: none;\"");
        }
        writer.Write(">\n            <div>\n                <img alt=\"\" width=\"16\" height=\"16\" src=\"");
        writer.Write(prefix);
        writer.Write("images/cross-circle.png\" align=\"absbottom\"/>&nbsp;\n                This server is not tracking warranty. ");
        if (!isWarrantyServer && warrantyServer != null)
        {
            writer.Write("<span id=\"currentWarrantyTracker\">Currently: <a href=\"");
            writer.Write(prefix);
            writer.Write("Configuration/ServerOptions/Default.aspx?server=");
            writer.Write(HttpUtility.HtmlEncode(warrantyServer.ServerName));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(warrantyServer.ServerName));
            writer.Write("</a>.</span>");
        }
        writer.Write("\n            </div>\n            <br/>\n            <a href=\"#\" id=\"enableWarrantyScanning\" class=\"btn\"><img alt=\"\" width=\"10\" height=\"10\" src=\"");
        writer.Write(prefix);
        writer.Write("images/scannow.png\" style=\"padding-top:2px\"/>&nbsp;Enable warranty tracking on this server</a>\n        </div>\n\n        <br class=\"clear\"/>\n        <br />\n        <a class=\"POST btn warrantyAction\" rel=\"All failed warranties are added to the scanqueue.\" href=\"");
        writer.Write(prefix);
        writer.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=rescanfailedwarranties\" ");
        // The rescan buttons are disabled only when no server tracks warranty at all, not when
        // another server does. The script later toggles the same state through the warrantyAction
        // class.
        if (warrantyServer == null)
        {
            writer.Write("disabled=\"disabled\"");
        }
        writer.Write("><img width=\"10\" height=\"10\" style=\"padding-top:2px\" src=\"");
        writer.Write(prefix);
        writer.Write("images/scannow.png\">&nbsp;Rescan all failed warranties now</a>\n        <br class=\"clear\"/>\n        <br />\n        <a class=\"POST btn warrantyAction\"  rel=\"All warranties are added to the scanqueue.\" href=\"");
        writer.Write(prefix);
        writer.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=rescanallwarranties\" ");
        if (warrantyServer == null)
        {
            writer.Write("disabled=\"disabled\"");
        }
        writer.Write("><img width=\"10\" height=\"10\" style=\"padding-top:2px\" src=\"");
        writer.Write(prefix);
        writer.Write("images/scannow.png\">&nbsp;Rescan all assets warranties now</a>\n        <br class=\"clear\" />\n\n");
    }

    /// <summary>
    /// Writes the event log options and the auto-update section. The maintenance period, Fetcher
    /// and tables blocks start hidden, and on load toggleDisplayAutoUpdateData and
    /// toggleDisplayFetcherData show them according to the update checkboxes.
    /// </summary>
    private void RenderEventLogAndAutoUpdateOptions(HtmlTextWriter writer, string prefix)
    {
        writer.Write("        <div class=\"configbar\">\n            Eventlog scanning <a href=\"http://kb.example/kb/128/scanning-non-error-events.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
        writer.Write(prefix);
        writer.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a></div>\n        <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
        writer.Write(prefix);
        writer.Write("images/lightbulb.png\">\n        <span style=\"color: #3300FF\">Enabling these options will increase the size of your database\n            and might slow down overall performance.</span>\n        <br />\n        <br class=\"clear\" />\n        ");
        chkscanevwarning.RenderControl(writer);
        writer.Write("\n        <br class=\"clear\" />\n        ");
        chkscanevinformation.RenderControl(writer);
        writer.Write("\n        <br class=\"clear\" />\n        ");
        chkscanevsuccess.RenderControl(writer);
        writer.Write("\n        <br class=\"clear\" />\n        ");
        chkscanevfailure.RenderControl(writer);
        writer.Write("\n        <br class=\"clear\" />\n\n        <div class=\"configbar\">\n            <span id=\"gotoAutoUpdate\">Auto-update Scan Servers</span>\n            <a href=\"https://kb.example/knowledgebase/auto-update/\" class=\"onlinehelp\" target=\"_blank\">\n                <img src=\"");
        writer.Write(prefix);
        writer.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right: 2px;\" />Online Help\n            </a>\n        </div>\n        <strong>\n            <label>\n                Settings\n            </label>\n        </strong>\n        <br class=\"clear\"/> \n        <br/>\n        <div style=\"width: 100%\" class=\"stippel\"></div>\n        <br/>\n        ");
        chkinstallcriticalupdates.RenderControl(writer);
        writer.Write("\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1If enabled, updates deemed <b>critical</b> by Ralvorix are automatically installed on all scan servers during the servers' configured maintenance hours. An update is deemed critical if it patches an important performance or other issue.\" />\n        <br/>\n        ");
        chkinstallnoncriticalupdates.RenderControl(writer);
        writer.Write("\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1If enabled, updates deemed <b>non-critical</b> by Ralvorix are automatically installed on all scan servers during the servers' configured maintenance hours. An update is deemed non-critical if it includes a new feature or fix but is not a major bug patch.\" />\n        <br class=\"clear\"/> \n        <br/>\n\n        <div id=\"AutoUpdateMaintenancePeriod\" style=\"display: none\">\n            <div style=\"width: 100%\" class=\"stippel\"></div>\n            <br/>\n            <label>\n                The maintenance period for automatic updates will take place every day <b><label id=\"lblAutoUpdateMaintenancePeriodDetail\">");
        // An absent AutoUpdateMaintenancePeriod leaves these labels empty. The duration comes from
        // RangeDiff's Hours and Minutes parts, so a RangeDiff of 2:30 renders as "2 hour(s) and 30
        // minute(s)".
        writer.Write(HttpUtility.HtmlEncode(AutoUpdateMaintenancePeriod != null ? AutoUpdateMaintenancePeriod.ToString() : string.Empty));
        writer.Write("</label></b> (database time).<br/>\n                The maintenance period is configured to last <label id=\"lblAutoUpdateMaintenancePeriodDiff\">");
        writer.Write(HttpUtility.HtmlEncode(AutoUpdateMaintenancePeriod != null ? AutoUpdateMaintenancePeriod.RangeDiff.Hours.ToString() : string.Empty));
        writer.Write(" hour(s) and ");
        writer.Write(HttpUtility.HtmlEncode(AutoUpdateMaintenancePeriod != null ? AutoUpdateMaintenancePeriod.RangeDiff.Minutes.ToString() : string.Empty));
        writer.Write(" minute(s)</label>.<br/><br/>\n                Make sure other scan server jobs like scanning and deployments are not running at this time, as they will be interrupted by auto-updates.\n            </label>\n            <a id=\"autoupdatemaintenanceperiod\" href=\"#\" class=\"btn\"><img src=\"/images/clock_yellow.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\">&nbsp;Change Period</a>\n            <br class=\"clear\"/> \n            <br/>\n            <div style=\"width: 100%\" class=\"stippel\"></div>\n            <br />\n        </div>\n\n        <div id=\"Fetcher\" style=\"display: none\">\n            <label>Scan server <b><label id=\"lblFetcherDetail\">");
        // Fetcher is encoded as text here; when a new fetcher is chosen, the script replaces this
        // label's content using htmlEncode.
        writer.Write(HttpUtility.HtmlEncode(Fetcher));
        writer.Write("</label></b> will fetch updates online and place them in your database.</label>\n            <a id=\"autoupdatefetcher\" href=\"#\" class=\"btn\"><img src=\"/images/server.png\" width=\"10\" height=\"10\" style=\"padding-top: 2px;\">&nbsp;Change Fetcher</a>\n            <br />\n            <br />\n            <div style=\"width: 100%\" class=\"stippel\"></div>\n            <br class=\"clear\"/> \n            <br/>\n        </div>\n        \n        <div id=\"autoUpdateTablesWrapper\" style=\"display: none;\">\n            ");
        // Server.Execute runs the AutoUpdateTables page for this server during rendering.
        // pollAutoUpdateChanges later loads the same URL into autoUpdateTablesWrapper, replacing
        // what was there.
        Server.Execute(prefix + "configuration/ServerOptions/AutoUpdateTables.aspx?server=" + ServerName);
        writer.Write("\n        </div>\n");
    }

    /// <summary>
    /// Writes the service options, switch scanning, rename detection and fallback scanning
    /// sections, then the hidden chkr and chksm inputs that setChksm fills before each save. As the
    /// page text says, the service values need a service restart to take effect.
    /// </summary>
    private void RenderServiceAndScanningOptions(HtmlTextWriter writer, string prefix)
    {
        writer.Write("        <div class=\"configbar\">\n            Service Options</div>\n        <img src=\"");
        writer.Write(prefix);
        writer.Write("images/lightbulb.png\" width=\"16\" height=\"16\" align=\"absbottom\" />\n        <span style=\"color: #3300FF\">Changing these settings requires a service restart.<br />\n        </span>\n        <br />\n        <table border=\"0\" cellspacing=\"2\" cellpadding=\"2\">\n            <tr>\n                <td>\n                    <strong>\n                        <label>\n                            Listen port:</label>\n                    </strong>\n                </td>\n                <td>\n                    ");
        Listenport.RenderControl(writer);
        writer.Write("\n                </td>\n            </tr>\n            <tr>\n                <td>\n                    <strong>\n                        <label>\n                            Computer Threads:</label>\n                        &nbsp; </strong>\n                </td>\n                <td>\n                    ");
        ConcurrentThreads.RenderControl(writer);
        writer.Write("&nbsp;(Number of simultaneous computer scans)\n                </td>\n            </tr>\n            <tr>\n                <td>\n                    <strong>\n                        <label>\n                            IP Threads:</label>\n                    </strong>\n                </td>\n                <td>\n                    ");
        IPscanThreads.RenderControl(writer);
        writer.Write("&nbsp;(Number of simultaneous IP address scans)\n                </td>\n            </tr>\n                <tr>\n                <td>\n                    <strong>\n                        <label>\n                            Deployment Threads:</label>\n                    </strong>\n                </td>\n                <td>\n                    ");
        MaxDeploymentThreads.RenderControl(writer);
        writer.Write("&nbsp;(Number of simultaneous deployments)\n                </td>\n            </tr>\n        </table>\n        ");
        if (Servers.Count > 1)
        {
            writer.Write("\n            <br class=\"clear\"/>\n            <div>\n                ");
            UseFileEncryption.RenderControl(writer);
            writer.Write("\n            </div>\n        ");
        }
        writer.Write("\n\n        <div class=\"configbar\">Switch scanning</div>\n        <span>A network interface will be set as an “Uplink” when more than</span>\n        ");
        NumberOfDevicesToSetInterfaceAsUplink.RenderControl(writer);
        writer.Write("\n        <span>connected devices have been scanned (default 4).</span>\n        <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
        writer.Write(prefix);
        writer.Write("images/unknown16.png\" width=\"14\" height=\"14\" rel=\"1Using this setting, you can control the scanned network interfaces from switches to be indicated as an “Uplink” by setting the number of connected devices found during the scan. If the value is equal or lower, the connected devices will be shown. If the value is higher, the connected devices won’t be shown and the label “Uplink” will be visible instead.\" />\n        <br />\n        <br class=\"clear\" />\n        \n        <div class=\"configbar\">Windows renaming detection <a href=\"http://kb.example/kb/87/windows-rename-detection.html\" class=\"onlinehelp\" target=\"_blank\"><img src=\"");
        writer.Write(prefix);
        writer.Write("images/linkext.png\" width=\"15\" height=\"10\" style=\"padding-right:2px;\"/>Online Help</a></div>\n        ");
        renamedComputerDetection.RenderControl(writer);
        writer.Write("\n        ");
        // The same toggle controls both the tooltip and whether renamedComputerDetectionWithoutMac
        // is written. When the toggle is off, CheckDisabledRenameDetection still runs but its
        // selector matches no element, so it changes nothing.
        if (FeatureTogglesProvider.IsRenamedComputerDetectionWithoutMacEnabled)
        {
            writer.Write("\n            <img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            writer.Write(prefix);
            writer.Write("images/unknown16.png\" alt=\"\" width=\"14\" height=\"14\" rel=\"1This default detection compares MAC address, serial number and model for Windows computers.\" />\n        ");
        }
        writer.Write("\n        <br class=\"clear\" />\n        ");
        if (FeatureTogglesProvider.IsRenamedComputerDetectionWithoutMacEnabled)
        {
            renamedComputerDetectionWithoutMac.RenderControl(writer);
            writer.Write("\n            <br class=\"clear\" />\n        ");
        }
        writer.Write("\n\n        <div class=\"configbar\">Fallback scanning</div>\n        <div>\n            <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
        writer.Write(prefix);
        writer.Write("images/lightbulb.png\">\n            <span style=\"color: #3300FF\">Fallback scanning is a feature that performs a local Windows computer scan with the BriviVel scanning agent in certain cases where the client computer cannot be scanned remotely.</span>\n        </div>\n        <br class=\"clear\" />\n        ");
        fallbackScanning.RenderControl(writer);
        // chkr and chksm are plain inputs, not server controls, so naming containers do not alter
        // their names and they are posted under exactly these keys.
        writer.Write("\n        <br class=\"clear\" />\n\n    <input type=\"hidden\" id=\"chkr\" name=\"chkr\" value=\"101010\"/>\n    <input type=\"hidden\" id=\"chksm\" name=\"chksm\" value=\"101010\"/>\n\n");
    }
}
