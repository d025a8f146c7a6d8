/*
 * Renders the body of a credential-picker dialog used when assigning stored scanning credentials
 * to targets. The body has an optional "new mapping" table of target inputs, a clickable list of
 * stored credentials, and the script and styles that drive selection in the browser. The
 * constructor fixes the virtual path, and FrameworkInitialize builds one HtmlForm whose markup
 * RenderForm1 writes by hand. RenderPage then writes script and styles and renders that form last,
 * inside a loader div. Server-side data (Result, IpRanges, AwsScanningRegions, the target lists,
 * ScanServers, MappingType) comes from the base class and is only read here. The query values new,
 * type, id, mtype and currentCred decide which fragments are emitted.
 */
namespace ASP
{
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using LS.Enums;

    /// <summary>
    /// Derives from the page's code-behind class, which supplies Form1, MappingType and every data
    /// collection read during rendering, so these must be filled before the render delegates run.
    /// </summary>
    public class scanning_credentials_selectcredential_aspx : global::Configuration_Credentials_SelectCredential, IHttpHandler
    {
        /// <summary>
        /// Sets the app-relative virtual path so the page knows its own location under
        /// ~/Scanning/Credentials for resolving relative URLs.
        /// </summary>
        public scanning_credentials_selectcredential_aspx()
        {
            base.AppRelativeVirtualPath = "~/Scanning/Credentials/SelectCredential.aspx";
        }

        /// <summary>
        /// Order matters here: the base initialization runs first, then the control tree is built,
        /// then request validation is switched on before any render code reads Request values.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree(this);
            // ValidateInput turns on ASP.NET's lazy request validation, so markup-like values in
            // QueryString, Form or Cookies raise an exception when RenderForm1 or RenderPage later
            // reads them through Request.
            base.Request.ValidateInput();
        }

        /// <summary>
        /// Configures the response, adds the single form as the page's only parsed child, and
        /// replaces normal rendering with RenderPage. RenderPage renders container.Controls[0], so
        /// it depends on this form being the first and only child added.
        /// </summary>
        private void BuildControlTree(scanning_credentials_selectcredential_aspx page)
        {
            page.ResponseEncoding = "utf-8";
            // With view state off, no __VIEWSTATE field is written into the form, and nothing is
            // carried between requests through view state.
            page.EnableViewState = false;
            page.EnableEventValidation = false;
            // Culture is initialized before the form is built, so culture-dependent formatting
            // during rendering uses the request's culture.
            this.InitializeCulture();
            HtmlForm form = BuildForm1();
            ((IParserAccessor)page).AddParsedSubObject(form);
            page.SetRenderMethodDelegate(new RenderMethod(RenderPage));
        }

        /// <summary>
        /// Creates the server-side form, stores it in the inherited Form1 field, and attaches
        /// RenderForm1 as its render delegate, so its inner markup is written directly instead of
        /// from child controls.
        /// </summary>
        private HtmlForm BuildForm1()
        {
            HtmlForm form = new HtmlForm();
            Form1 = form;
            // The ID "Form1" is relied on by the client script (the "#Form1 .selectp" selectpicker
            // call) and by the "#Form1 input" and "#Form1 #popupcont" style rules.
            form.ID = "Form1";
            form.SetRenderMethodDelegate(new RenderMethod(RenderForm1));
            return form;
        }

        /// <summary>
        /// Returns true for exactly five credential types: Citrix, VMware, AWS, Office365 and
        /// Azure. RenderForm1 uses it twice: to grey out list items when the license lacks feature
        /// access, and as part of the check for showing the feature warning. For example, Meraki
        /// returns false here, so it is never marked notclickable by this test, yet it still gets
        /// the warning block because the warning check lists it separately.
        /// </summary>
        private static bool IsFeatureRestricted(CredentialType credentialType)
        {
            return credentialType == CredentialType.Citrix
                || credentialType == CredentialType.VMware
                || credentialType == CredentialType.AWS
                || credentialType == CredentialType.Office365
                || credentialType == CredentialType.Azure;
        }

        /// <summary>
        /// Writes the form's inner markup in three parts: the hidden "selected" field, the
        /// new-mapping table (only when new=1), and the credential list with its empty-state block.
        /// The client script in RenderPage reads and changes the element IDs and CSS classes
        /// written here, so renaming any of them needs matching changes there.
        /// </summary>
        private void RenderForm1(HtmlTextWriter writer, Control container)
        {
            // The hidden "selected" input starts empty; recountCredentials in the page script
            // fills it with a JSON array of the IDs of the selected list items, and that is what
            // the dialog posts.
            writer.Write("\r\n        <input type=\"hidden\" name=\"selected\" id=\"selected\"/>\r\n        <table>\r\n        ");
            // The whole target-entry table exists only when new=1. Without it, the script handlers
            // for #mtype, #newID and the target selects find no elements and do nothing, and only
            // the credential list is shown.
            if (base.Request["new"] == "1")
            {
                // The mapping-type dropdown is written only for type=mapping. Option values are
                // HTML-encoded CredentialMappingType values, and the script's switch in RenderPage
                // compares against the same encoded values, so the two lists must stay in step.
                if (base.Request["type"] == "mapping")
                {
                    // Each option carries a data-content attribute holding icon and label HTML;
                    // the selectpicker call in RenderPage uses it to draw the option with its
                    // 16-pixel icon.
                    writer.Write("\r\n                <tr>\r\n                    <td>\r\n                        <div style=\"width: 160px;\">\r\n                            <label for=\"mtype\">Mapping type:</label>\r\n                        </div>\r\n                    </td>\r\n                    <td>\r\n                        <select id=\"mtype\" name=\"mtype\" class=\"selectp\">\r\n                            <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.Aws));
                    writer.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/cloud_aws16.png'>&nbsp;<span>AWS Region</span>\">AWS Region</option>\r\n                            <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.Azure));
                    writer.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/azure16.png'>&nbsp;<span>Azure</span>\">Azure</option>\r\n                            ");
                    // The Azure Active Directory option appears only when the
                    // IsMsGraphAzureAdScanningEnabled toggle is on. The matching case in the
                    // client switch is written whatever the toggle says.
                    if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
                    {
                        writer.Write("\r\n                                <option value=\"");
                        writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.AzureAd));
                        writer.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
                        writer.Write(LS.General.PathPrefix());
                        writer.Write("images/azureAd16.png'>&nbsp;<span>Azure Active Directory</span>\">Azure Active Directory</option>\r\n                            ");
                    }
                    writer.Write("\r\n                            <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.IPAddress));
                    writer.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/network.png'>&nbsp;<span>IP Address</span>\">IP Address</option>\r\n                            <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.IPRange));
                    writer.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/network.gif' data-cy='select-mtype-iprange'>&nbsp;<span>IP Range</span>\">IP Range</option>\r\n                            <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.Office365V2));
                    writer.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/office365_16.png'>&nbsp;<span>");
                    // The fixed "Microsoft 365" label goes through HtmlEncode like the dynamic
                    // values, both inside data-content and as the option's visible text.
                    writer.Write(HttpUtility.HtmlEncode("Microsoft 365"));
                    writer.Write("</span>\">");
                    writer.Write(HttpUtility.HtmlEncode("Microsoft 365"));
                    writer.Write("</option>\r\n                            <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.IntuneV2));
                    writer.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/intune16.png'>&nbsp;<span>Intune v2</span>\">Intune v2</option>\r\n                            <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.WindowsComputer));
                    writer.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/evsuccess.png'>&nbsp;<span>Windows Computer</span>\">Windows Computer</option>\r\n                            <option value=\"");
                    writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.WorkgroupOrDomain));
                    writer.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/domain.gif'>&nbsp;<span>Workgroup or Domain</span>\">Workgroup or Domain</option>\r\n                        </select> \r\n                    </td>\r\n                </tr>\r\n            ");
                }
                // Starts the row holding the label and the text box for the new mapping's
                // identifier, followed by one hidden cell per target kind.
                writer.Write("\r\n          \r\n          <tr>\r\n              <td>\r\n                  ");
                // The label is chosen from the type value: "Windows" or "mapping" gives "Domain or
                // Workgroup:", "uniquewin" gives "Domain\Computername", and any other value,
                // including a missing one, gives "IP Address:". The uniquewin test reads only the
                // query string, while Request[...] also searches form fields, cookies and server
                // variables.
                if (base.Request["type"] == "Windows" || base.Request["type"] == "mapping")
                {
                    writer.Write("\r\n                        <label class=\"lbln\" style=\"width: 140px;\">Domain or Workgroup:</label>\r\n                  ");
                }
                else if (base.Request.QueryString["type"] == "uniquewin")
                {
                    writer.Write("\r\n\r\n \r\n                        <label class=\"lbln\" style=\"width: 140px;\">\"Domain\\Computername\":</label>\r\n                  ");
                }
                else
                {
                    writer.Write("\r\n                        <label class=\"lbln\" style=\"width: 140px;\">IP Address:</label>\r\n                  ");
                }
                // The newID text box gets the same three-way choice of class names as the label.
                // For example, type=uniquewin yields class="required  uniquewindows netbios ". The
                // mtype change handler later overwrites this class attribute with the same sets of
                // names.
                writer.Write("\r\n              </td>\r\n              <td>\r\n                <input type=\"text\" id=\"newID\" class=\"required ");
                if (base.Request["type"] == "Windows" || base.Request["type"] == "mapping")
                {
                    writer.Write("netbios");
                }
                else if (base.Request.QueryString["type"] == "uniquewin")
                {
                    writer.Write(" uniquewindows netbios ");
                }
                else
                {
                    writer.Write("ipv4");
                }
                // Each following cell starts with class "hide", and the mtype change handler
                // reveals only the one that matches the chosen mapping type.
                writer.Write("\" name=\"newID\"/>\r\n              </td>\r\n              <td class=\"hide\" id=\"iprangetd\">\r\n                ");
                // With no IP ranges a text notice with a link appears instead of a select. The
                // script's default case then sees no #iprangeselect and marks Windows credentials
                // notclickable.
                if (IpRanges.Rows.Count > 0)
                {
                    writer.Write("\r\n                      <select id=\"iprangeselect\" name=\"iprangeselect\" class=\"selectp\">\r\n                          ");
                    foreach (DataRow row in IpRanges.Rows)
                    {
                        writer.Write("\r\n                              <option value=\"");
                        // Each option's value is the range's IprangeID and its text is "Ipstart -
                        // Ipend". The iprangeselect change handler copies that value into newID
                        // and the text into the hidden iprangetext field.
                        writer.Write(HttpUtility.HtmlEncode(row["IprangeID"]));
                        writer.Write("\">");
                        writer.Write(HttpUtility.HtmlEncode(row["Ipstart"]));
                        writer.Write(" - ");
                        writer.Write(HttpUtility.HtmlEncode(row["Ipend"]));
                        writer.Write("&nbsp;");
                        writer.Write(HttpUtility.HtmlEncode(ScanServers.Rows.Count > 1 ? "(" + row["Servername"] + ")" : ""));
                        writer.Write("</option>\r\n                          ");
                    }
                    writer.Write("\r\n                      </select>\r\n                    ");
                }
                else
                {
                    writer.Write("\r\n                        No IP Ranges have been submitted for scanning. <br/>Click <a href='\\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    \r\n                    ");
                }
                writer.Write("    \r\n              </td>\r\n              <td class=\"hide\" id=\"awsregiontd\">\r\n                  ");
                // Lists scanning regions, not all regions. Each scanning region is matched to its
                // region entry by RegionId to get its display name and icon.
                if (AwsScanningRegions.Count > 0)
                {
                    writer.Write("\r\n                      <select id=\"awsregionselect\" name=\"awsregionselect\" class=\"selectp\">\r\n                          ");
                    foreach (LS.Models.AWS.AwsScanningRegion scanningRegion in AwsScanningRegions)
                    {
                        // Find returns the first AwsRegions entry whose RegionId equals the
                        // scanning region's, and its Name and Icon are then used directly.
                        LS.Models.AWS.AwsRegion region = AwsRegions.Find(x => x.RegionId == scanningRegion.RegionId);
                        // Builds the visible text from the region name and, when there are several
                        // scan servers, the server name. For example, Name "EU West" with three
                        // scan servers and Servername "S1" gives "EU West (S1)"; with one server
                        // it is just "EU West".
                        string regionText = region.Name + (ScanServers.Rows.Count > 1 ? " (" + scanningRegion.Servername + ")" : "");
                        writer.Write("\r\n                              <option value=\"");
                        writer.Write(HttpUtility.HtmlEncode(scanningRegion.ScanningRegionId));
                        writer.Write("\" data-content=\"<img width='16' height='16' align='absbottom' src='");
                        writer.Write(LS.General.PathPrefix());
                        writer.Write("images/");
                        // The region's icon file name is HTML-encoded and placed under the images/
                        // path inside the data-content markup that selectpicker draws.
                        writer.Write(HttpUtility.HtmlEncode(region.Icon));
                        writer.Write("'>&nbsp;<span>");
                        writer.Write(HttpUtility.HtmlEncode(regionText));
                        writer.Write("</span>\">");
                        writer.Write(HttpUtility.HtmlEncode(regionText));
                        writer.Write("</option>    \r\n                          ");
                    }
                    writer.Write("\r\n                      </select>\r\n                  ");
                }
                else
                {
                    writer.Write("\r\n                      No AWS Regions have been submitted for scanning. <br/>Click <a href='\\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    \r\n                  ");
                }
                writer.Write("                                       \r\n              </td>\r\n              <td class=\"hide\" id=\"office365td\">\r\n                  ");
                // Office 365 targets use ScanningTargetId as the option value and Servername as
                // the text. An empty list shows a notice with a link to the scanning-methods page
                // instead.
                if (Office365ScanningTargets.Count > 0)
                {
                    writer.Write("\r\n                      <select id=\"office365select\" name=\"office365select\" class=\"selectp\">\r\n                          ");
                    foreach (LS.Models.Office365.Office365ScanningTarget target in Office365ScanningTargets)
                    {
                        writer.Write("\r\n                              <option value=\"");
                        writer.Write(HttpUtility.HtmlEncode(target.ScanningTargetId));
                        writer.Write("\">");
                        writer.Write(HttpUtility.HtmlEncode(target.Servername));
                        writer.Write("</option>    \r\n                          ");
                    }
                    writer.Write("\r\n                      </select>\r\n                  ");
                }
                else
                {
                    writer.Write("\r\n                      No Office 365 targets have been submitted for scanning. <br/>Click <a href='\\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    \r\n                  ");
                }
                writer.Write("    \r\n              </td>\r\n              <td class=\"hide\" id=\"azuretd\">\r\n                  ");
                // Azure targets use ScanningTargetId as the value but Name as the text, unlike the
                // Office 365 list above.
                if (AzureScanningTargets.Count > 0)
                {
                    writer.Write("\r\n                        <select id=\"azureselect\" name=\"azureselect\" class=\"selectp\">\r\n                          ");
                    foreach (LS.Models.Azure.AzureScanningTarget target in AzureScanningTargets)
                    {
                        writer.Write("\r\n                              <option value=\"");
                        writer.Write(HttpUtility.HtmlEncode(target.ScanningTargetId));
                        writer.Write("\">");
                        writer.Write(HttpUtility.HtmlEncode(target.Name));
                        writer.Write("</option>    \r\n                          ");
                    }
                    writer.Write("\r\n                        </select>\r\n                      ");
                }
                else
                {
                    writer.Write("\r\n                        No Azure targets have been submitted for scanning. <br/>Click <a href='\\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    \r\n                      ");
                }
                writer.Write("\r\n              </td>\r\n              <td class=\"hide\" id=\"intunetd\">\r\n                  ");
                // Intune targets use Id, not ScanningTargetId, as the option value, with
                // Servername as the text.
                if (IntuneScanningTargets.Count > 0)
                {
                    writer.Write("\r\n                      <select id=\"intuneselect\" name=\"intuneselect\" class=\"selectp\">\r\n                          ");
                    foreach (LS.Models.Intune.IntuneScanningTarget target in IntuneScanningTargets)
                    {
                        writer.Write("\r\n                              <option value=\"");
                        writer.Write(HttpUtility.HtmlEncode(target.Id));
                        writer.Write("\">");
                        writer.Write(HttpUtility.HtmlEncode(target.Servername));
                        writer.Write("</option>    \r\n                          ");
                    }
                    writer.Write("\r\n                      </select>\r\n                  ");
                }
                else
                {
                    writer.Write("\r\n                      No Intune targets have been submitted for scanning. <br/>Click <a href='\\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    \r\n                  ");
                }
                writer.Write("                                  \r\n              </td>\r\n              <td class=\"hide\" id=\"office365v2td\">\r\n                  ");
                // The Microsoft 365 (V2) list, together with the Intune v2 and Azure Active
                // Directory lists below, feeds the mapping types whose client cases show only
                // mscCredential items.
                if (Office365V2ScanningTargets.Count > 0)
                {
                    writer.Write("\r\n                      <select id=\"office365v2select\" name=\"office365v2select\" class=\"selectp\">\r\n                          ");
                    foreach (LS.Models.Office365.Office365V2ScanningTarget target in Office365V2ScanningTargets)
                    {
                        writer.Write("\r\n                              <option value=\"");
                        writer.Write(HttpUtility.HtmlEncode(target.ScanningTargetId));
                        writer.Write("\">");
                        writer.Write(HttpUtility.HtmlEncode(target.Name));
                        writer.Write("</option>\r\n                          ");
                    }
                    writer.Write("\r\n                      </select>\r\n                  ");
                }
                else
                {
                    writer.Write("\r\n                      No ");
                    writer.Write(HttpUtility.HtmlEncode("Microsoft 365"));
                    writer.Write(" targets have been submitted for scanning. <br/>Click <a href='\\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    \r\n                  ");
                }
                writer.Write("    \r\n              </td>\r\n              <td class=\"hide\" id=\"intunev2td\">\r\n                  ");
                // Intune v2 targets use ScanningTargetId and Name, the same shape as the Microsoft
                // 365 and Azure Active Directory lists.
                if (IntuneV2ScanningTargets.Count > 0)
                {
                    writer.Write("\r\n                      <select id=\"intunev2select\" name=\"intunev2select\" class=\"selectp\">\r\n                          ");
                    foreach (LS.Models.Intune.IntuneV2ScanningTarget target in IntuneV2ScanningTargets)
                    {
                        writer.Write("\r\n                              <option value=\"");
                        writer.Write(HttpUtility.HtmlEncode(target.ScanningTargetId));
                        writer.Write("\">");
                        writer.Write(HttpUtility.HtmlEncode(target.Name));
                        writer.Write("</option>\r\n                          ");
                    }
                    writer.Write("\r\n                      </select>\r\n                  ");
                }
                else
                {
                    writer.Write("\r\n                      No Intune v2 targets have been submitted for scanning. <br/>Click <a href='\\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    \r\n                  ");
                }
                writer.Write("    \r\n              </td>\r\n              <td class=\"hide\" id=\"azureAdtd\">\r\n                  ");
                // The Azure Active Directory cell is rendered even when its mapping option is
                // toggled off; it stays hidden unless that option is chosen.
                if (AzureAdScanningTargets.Count > 0)
                {
                    writer.Write("\r\n                      <select id=\"azureAdSelect\" name=\"azureAdSelect\" class=\"selectp\">\r\n                          ");
                    foreach (LS.Models.AzureAd.AzureAdScanningTarget target in AzureAdScanningTargets)
                    {
                        writer.Write("\r\n                              <option value=\"");
                        writer.Write(HttpUtility.HtmlEncode(target.ScanningTargetId));
                        writer.Write("\">");
                        writer.Write(HttpUtility.HtmlEncode(target.Name));
                        writer.Write("</option>\r\n                          ");
                    }
                    writer.Write("\r\n                      </select>\r\n                  ");
                }
                else
                {
                    writer.Write("\r\n                      No Azure Active Directory targets have been submitted for scanning. <br/>Click <a href='\\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    \r\n                  ");
                }
                // Closes the table and adds the hidden iprangetext field, which the script fills
                // with the chosen IP range's display text.
                writer.Write("    \r\n              </td>\r\n          </tr>\r\n      </table>\r\n      <input type=\"hidden\" id=\"iprangetext\" name=\"iprangetext\"/>\r\n        <br />\r\n      ");
            }
            // From here on, the output is written on every request, whether or not new=1: a
            // divider and the popupcont list of credentials.
            writer.Write("\r\n\r\n    <div style=\"margin-top:4px;margin-bottom:4px;border-top:1px solid #999;width:100%;\"></div>\r\n          <div id=\"popupcont\" >\r\n            <ul class=\"popupselect\">    \r\n              ");
            // Each row of Result becomes one list item. Its CSS classes decide both which mapping
            // types show it and whether clicks select it, because makeSelectable binds only items
            // without notclickable.
            foreach (DataRow credential in Result.Rows)
            {
                // The license is read from the cache on every loop pass and cast to LS.License.
                // Its HasAccessToFeatures result drives both the greying and the warning block
                // below.
                LS.License license = (LS.License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);
                // The Credtype column value is unboxed straight to CredentialType, so the column
                // must hold a value of the enum's underlying type.
                CredentialType credentialType = (CredentialType)credential["Credtype"];
                // Sums the Microsoft 365, Intune v2 and Azure Active Directory target counts; only
                // MicrosoftCloudService credentials use it. For example, 0 + 2 + 0 = 2 leaves such
                // a credential clickable, while 0 + 0 + 0 marks it notclickable.
                int microsoftCloudTargetCount = Office365V2ScanningTargets.Count + IntuneV2ScanningTargets.Count + AzureAdScanningTargets.Count;
                writer.Write("\r\n\r\n                       <li id=\"");
                // CredID is written as the element id. Script selectors such as li[id='...'] and
                // li#id rely on it, and recountCredentials posts these ids through the hidden
                // field.
                writer.Write(credential["CredID"]);
                writer.Write("\" style=\"padding-bottom:2px;padding-top:2px; height: 100%;\" class=\"\r\n                               ");
                // Windows credentials always get windowscredential and skip the license test
                // because of the else-if. Any other type is greyed out when the license lacks
                // feature access and IsFeatureRestricted returns true.
                if (credentialType == CredentialType.Windows)
                {
                    writer.Write(" windowscredential ");
                }
                else if (!license.HasAccessToFeatures())
                {
                    if (IsFeatureRestricted(credentialType))
                    {
                        writer.Write(" notclickable ");
                    }
                }
                // Each of the following blocks tags its credential type with the class the client
                // filters by, and adds notclickable when no matching targets exist. A type can get
                // notclickable twice; for example, an AWS credential with a restricted license and
                // no regions gets " notclickable  awscredential  notclickable ".
                if (credentialType == CredentialType.AWS)
                {
                    writer.Write(" awscredential ");
                    if (AwsScanningRegions.Count == 0)
                    {
                        writer.Write(" notclickable ");
                    }
                }
                if (credentialType == CredentialType.Office365)
                {
                    writer.Write(" office365credential ");
                    if (Office365ScanningTargets.Count == 0)
                    {
                        writer.Write(" notclickable ");
                    }
                }
                if (credentialType == CredentialType.Azure)
                {
                    writer.Write(" azurecredential ");
                    if (AzureScanningTargets.Count == 0)
                    {
                        writer.Write(" notclickable ");
                    }
                }
                if (credentialType == CredentialType.Intune)
                {
                    writer.Write(" intunecredential ");
                    if (IntuneScanningTargets.Count == 0)
                    {
                        writer.Write(" notclickable ");
                    }
                }
                if (credentialType == CredentialType.AirWatch)
                {
                    writer.Write(" airwatchcredential ");
                    if (AirWatchScanningTargets.Count == 0)
                    {
                        writer.Write(" notclickable ");
                    }
                }
                if (credentialType == CredentialType.ChromeOs)
                {
                    writer.Write(" chromeoscredential ");
                    if (ChromeOsScanningTargets.Count == 0)
                    {
                        writer.Write(" notclickable ");
                    }
                }
                // MicrosoftCloudService credentials stay clickable if any of the three Microsoft
                // cloud target lists has an entry.
                if (credentialType == CredentialType.MicrosoftCloudService)
                {
                    writer.Write(" mscCredential \r\n                               ");
                    if (microsoftCloudTargetCount == 0)
                    {
                        writer.Write(" notclickable ");
                    }
                }
                // The item shows the icon that CredentialTypeMethods.GetIcon picks for the type
                // and the HTML-encoded credential name in a span; the .notclickable span style
                // dims that span to half opacity.
                writer.Write(" \r\n                               \r\n\r\n                        \">\r\n                           <img alt=\"\" src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/");
                writer.Write(CredentialTypeMethods.GetIcon(credentialType));
                writer.Write("\" align=\"absbottom\"/>&nbsp;\r\n                           <span>");
                writer.Write(HttpUtility.HtmlEncode(credential["Credname"]));
                writer.Write("</span>\r\n                   \r\n                           ");
                // Without feature access, a warning is added for the five restricted types and for
                // MicrosoftCloudService, Intune and Meraki. It is wrapped in a .clickable div
                // whose style forces pointer events back on, even inside a greyed item.
                if (!license.HasAccessToFeatures())
                {
                    if (IsFeatureRestricted(credentialType)
                        || credentialType == CredentialType.MicrosoftCloudService
                        || credentialType == CredentialType.Intune
                        || credentialType == CredentialType.Meraki)
                    {
                        writer.Write("\r\n                        \r\n                           <div class=\"clickable\" style=\"display:inline;\">\r\n                               <img alt=\"\" src=\"");
                        writer.Write(LS.General.PathPrefix());
                        writer.Write("images/Warning16.png\" width=\"16\" height=\"16\"  align=\"absbottom\" />\r\n                               ");
                        // Picks the feature number passed to FeatureError.aspx: AWS or Azure gives
                        // 21, Office365 26, MicrosoftCloudService 44, Intune 27, Meraki 37, and
                        // the remaining types that reach here (Citrix and VMware) give 14.
                        int featureId = credentialType == CredentialType.AWS || credentialType == CredentialType.Azure ? 21
                            : credentialType == CredentialType.Office365 ? 26
                            : credentialType == CredentialType.MicrosoftCloudService ? 44
                            : credentialType == CredentialType.Intune ? 27
                            : credentialType == CredentialType.Meraki ? 37
                            : 14;
                        // Server.Execute runs FeatureError.aspx with the chosen feature query in
                        // the current request and sends its output to the current response, not
                        // through the writer parameter.
                        base.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + featureId);
                        writer.Write("                         \r\n                            </div>\r\n                           ");
                    }
                }
                writer.Write("\r\n                       </li>\r\n              ");
            }
            // The empty-state block is hidden with an inline style when Result has rows. The mtype
            // change handler later shows or hides it again depending on whether every list item is
            // hidden.
            writer.Write("\r\n            </ul>\r\n            <div id=\"nocredentialsyet\" ");
            if (Result.Rows.Count != 0)
            {
                writer.Write("style=\"display: none;\"");
            }
            // The add-credential link carries the HTML-encoded type, id and mtype query values
            // back to credentialsactions.aspx. The mtype change handler rewrites this href with
            // the currently chosen mapping type.
            writer.Write(">\r\n                <p>No Credentials available. Please add a new credential.</p>\r\n                <a href=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/Credentials/credentialsactions.aspx?action=addcred&to=");
            writer.Write(HttpUtility.HtmlEncode(base.Request["type"]));
            writer.Write("&toid=");
            writer.Write(HttpUtility.HtmlEncode(base.Request["id"]));
            writer.Write("&mtype=");
            writer.Write(HttpUtility.HtmlEncode(base.Request["mtype"]));
            writer.Write("\" class=\"btn loadnewcred\"><img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/plus.png\" width=\"10\" height=\"10\" style=\"padding-top:2px\"/>&nbsp;Add new credential</a>\r\n            </div>\r\n          </div>\r\n    ");
        }

        /// <summary>
        /// Writes the whole response body for a first request: anti-caching headers, then the
        /// dialog script, then styles, then the form inside the #loader div. Because the form is
        /// rendered at the end, all the script text comes before the list markup in the output.
        /// </summary>
        private void RenderPage(HtmlTextWriter writer, Control container)
        {
            base.Response.CacheControl = "no-cache";
            base.Response.AddHeader("Pragma", "no-cache");
            base.Response.Expires = -1;
            // On a postback nothing is written at all, not even the form. Only the headers above
            // are set, so a postback gets an empty body from this method.
            if (base.IsPostBack)
            {
                return;
            }

            // The dialog's first button starts disabled and greyed; recountCredentials enables it
            // once at least one list item is selected. The dialog around #DialogLoader belongs to
            // the calling page.
            writer.Write("\r\n <script type=\"text/javascript\">\r\n     $(\".ui-dialog-buttonset\").children().first().addClass(\"ui-state-disabled\");\r\n     $(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", true);\r\n\r\n    ");
            // WindowsComputer mappings label the first button "Change"; every other mapping type
            // labels it "Add", and recountCredentials then keeps that label as "Add (n)". For
            // example, with two items selected it reads "Add (2)".
            if (MappingType == CredentialMappingType.WindowsComputer)
            {
                writer.Write(" \r\n        $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first().find(\".ui-button-text\").html(\"Change\");\r\n    ");
            }
            else
            {
                writer.Write("\r\n        $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first().find(\".ui-button-text\").html(\"Add\");\r\n    ");
            }
            // recountCredentials clears all selection when isNew is true, the IP range cell is
            // visible and no range select exists. It then gathers the ids of li.selected items
            // into an array, stores it as JSON in #selected, and enables the first button only
            // when the array is not empty.
            writer.Write("\r\n\r\n     makeSelectable();\r\n    \r\n     function recountCredentials(isNew) {\r\n         if (isNew && !$(\"#iprangetd\").hasClass(\"hide\") && !$('#iprangeselect').length > 0) {\r\n             $(\".popupselect li\").removeClass(\"selected\");\r\n         }\r\n          \r\n         var selectedrows = new Array();\r\n         $(\".popupselect li.selected\").each(function(key, value) {\r\n             selectedrows.push($(this).prop(\"id\"));\r\n         });\r\n         $(\"#selected\").prop(\"value\", JSON.stringify(selectedrows)); //add to form\r\n         ");
            if (MappingType != CredentialMappingType.WindowsComputer)
            {
                writer.Write(" $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first().find(\".ui-button-text\").html(\"Add (\" + selectedrows.length + \")\"); ");
            }
            // The add-credential link opens a nested dialog through StandardAppendDialog. Its
            // callback parses the JSON reply and, on Error, shows Emsg in the button pane and
            // re-enables the buttons. Otherwise it reads AddedRows[0], where index 1 is the type
            // name used to choose the CSS class, 0 the id and 2 the name. For example, 'AWS' with
            // no region select gives 'awscredential notclickable', and unlisted types get no
            // class.
            writer.Write("\r\n         \r\n         if (selectedrows.length > 0  ) {\r\n          \r\n             $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first().removeClass(\"ui-state-disabled\");\r\n             $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", false);\r\n         }\r\n         else {\r\n             $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first().addClass(\"ui-state-disabled\");\r\n             $('#DialogLoader').parent().find(\".ui-dialog-buttonset\").children().first(\"button\").prop(\"disabled\", true);\r\n         }\r\n     } \r\n     \r\n     $(\".loadnewcred\").off(\"click\");\r\n     $(\".loadnewcred\").on(\"click\", function (event) {\r\n        event.preventDefault();\r\n        StandardAppendDialog(this.href, \"Add new credential\", function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) { \r\n                        $(\".ui-button\").removeClass(\"ui-button-disabled\");\r\n                        $(\".ui-button\").removeClass(\"ui-state-disabled\");\r\n                        $(\".ui-button\").removeAttr(\"disabled\");\r\n                        $(\".ui-dialog-buttonpane .verror\").remove();\r\n                        $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> \" + data.Emsg + \"</span><br></div>\");\r\n                        return false;\r\n            }\r\n            $(\".ui-dialog-buttonpane .verror\").remove();\r\n\r\n            var classToAdd;\r\n            switch (data.AddedRows[0][1]) {\r\n                case 'Windows':\r\n                    classToAdd = 'windowscredential';\r\n\r\n                    if( $('#iprangetd').length  && !$('#iprangetd').hasClass(\"hide\") )            \r\n                    {\r\n                        if( $('#iprangeselect').length )            \r\n                        {\r\n                            classToAdd = 'windowscredential';\r\n                        } else { \r\n                            classToAdd = 'windowscredential notclickable';\r\n                        } \r\n                    } \r\n                    break;\r\n                case 'AWS': \r\n                    if( $('#awsregionselect').length )            \r\n                    {\r\n                        classToAdd = 'awscredential';\r\n                    } else { \r\n                        classToAdd = 'awscredential notclickable';\r\n                    }   \r\n                    break;\r\n                case 'Azure':\r\n                    classToAdd = 'azurecredential';\r\n                    break;\r\n                case 'Microsoft Cloud Service':\r\n                    classToAdd = 'mscCredential';\r\n                    break;\r\n                default:\r\n                    classToAdd = '';\r\n                    break;\r\n            }\r\n\r\n            $('#popupcont .popupselect').append('<li id=\"' + data.AddedRows[0][0] + '\" class=\"' + classToAdd + '\" style=\"padding-bottom:2px;padding-top:2px; height: 100%;\"><img alt=\"\" src=\"");
            writer.Write(LS.General.PathPrefix());
            // After appending, the new item is selected, click handlers are rebound, the count is
            // refreshed, RefreshCredentials runs, and a change is triggered on #mtype so the
            // current filter is applied again. Index 4 of AddedRows is used as the icon file name.
            writer.Write("images/' + data.AddedRows[0][4] + '\" align=\"absbottom\"/>&nbsp;<span>' + data.AddedRows[0][2] + '</span></li>');\r\n            $('#nocredentialsyet').hide();\r\n\r\n            $('#popupcont .popupselect li#' + data.AddedRows[0][0]).addClass(\"selected\");\r\n            if ($.browser.msie && parseInt($.browser.version, 10) == 7) {\r\n                $('#popupcont .popupselect li#' + data.AddedRows[0][0]).css({ 'background-color': '#3399ff', 'color': '#ffffff' });\r\n            }\r\n\r\n            makeSelectable();\r\n            recountCredentials(false);\r\n            RefreshCredentials(false);\r\n            $('#mtype').trigger('change');\r\n        });\r\n     });\r\n\r\n     $(document).on('change', '#mtype', function () {\r\n         $('.popupselect li').show();\r\n         $('#awsregiontd').addClass('hide');\r\n         $('#office365td').addClass('hide');\r\n         $('#intunetd').addClass('hide');\r\n         $('#azuretd').addClass('hide');\r\n         $('#office365v2td').addClass('hide');\r\n         $('#intunev2td').addClass('hide');\r\n         $('#azureAdtd').addClass('hide');\r\n\r\n\r\n         var currentMappingType = $(this).val();\r\n         $(\"#nocredentialsyet a\").attr(\"href\", \"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("Scanning/Credentials/credentialsactions.aspx?action=addcred&to=");
            writer.Write(HttpUtility.HtmlEncode(base.Request["type"]));
            writer.Write("&toid=");
            writer.Write(HttpUtility.HtmlEncode(base.Request["id"]));
            // The rewritten add-credential href keeps the server-encoded type and id but appends
            // the current select value as the new mtype.
            writer.Write("&mtype=\" + currentMappingType);\r\n\r\n         switch (currentMappingType) {\r\n             case '");
            // Each case label is the same HTML-encoded enum value used for the dropdown options,
            // so a chosen option always matches its case. The Windows cases show only
            // windowscredential items and remove their notclickable class.
            writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.WorkgroupOrDomain));
            writer.Write("':\r\n                 $('.lbln').html('Domain or Workgroup:');\r\n                 $('#newID').attr('class', 'required netbios');\r\n                 $('#newID').parent().removeClass('hide');\r\n                 $('#iprangetd').addClass('hide');\r\n                 $('.popupselect li.windowscredential').removeClass('notclickable');\r\n                 makeSelectable();\r\n                 $('.popupselect li').not('.windowscredential').hide(); \r\n                 break;\r\n             case '");
            writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.WindowsComputer));
            writer.Write("':\r\n                 $('.lbln').html('\"Domain\\\\Computername\":');\r\n                 $('#newID').attr('class', 'required netbios uniquewindows');\r\n                 $('#newID').parent().removeClass('hide');\r\n                 $('#iprangetd').addClass('hide');\r\n                 $('.popupselect li.windowscredential').removeClass('notclickable');\r\n                 makeSelectable();\r\n                 $('.popupselect li').not('.windowscredential').hide();\r\n                 break;\r\n             case '");
            writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.IPAddress));
            // An IP address mapping keeps Windows and every other kind visible, except for the
            // seven listed cloud and device credential classes.
            writer.Write("':\r\n                 $('.lbln').html('IP Address:');\r\n                 $('#newID').attr('class', 'required ipv4');\r\n                 $('#newID').parent().removeClass('hide');\r\n                 $('#iprangetd').addClass('hide');\r\n                 $('.popupselect li.windowscredential').removeClass('notclickable');\r\n                 makeSelectable();\r\n                 $('.popupselect li.awscredential').hide();\r\n                 $('.popupselect li.office365credential').hide();\r\n                 $('.popupselect li.azurecredential').hide();\r\n                 $('.popupselect li.intunecredential').hide();\r\n                 $('.popupselect li.chromeoscredential').hide();\r\n                 $('.popupselect li.airwatchcredential').hide();\r\n                 $('.popupselect li.mscCredential').hide();\r\n\r\n                 break;\r\n             case '");
            writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.Aws));
            // Each cloud case calls ResetNewId to hide the text box and the IP range cell,
            // relabels the row, shows only the items of its own credential class, and reveals its
            // target cell.
            writer.Write("':\r\n                 ResetNewId();\r\n                 $('.lbln').html('Region:');\r\n                 $('.popupselect li').not('.awscredential').hide();\r\n                 $('#awsregiontd').removeClass('hide');\r\n                 break;\r\n             case '");
            writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.Office365));
            writer.Write("':\r\n                 ResetNewId();\r\n                 $('.lbln').html('Scanserver:');\r\n                 $('.popupselect li').not('.office365credential').hide();\r\n                 $('#office365td').removeClass('hide');\r\n                 break;\r\n             case '");
            writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.Azure));
            writer.Write("':\r\n                 ResetNewId();\r\n                 $('.lbln').html('Subscription ID:');\r\n                 $('.popupselect li').not('.azurecredential').hide();\r\n                 $('#azuretd').removeClass('hide');\r\n                 break;\r\n             case '");
            writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.Intune));
            writer.Write("':\r\n                 ResetNewId();\r\n                 $('.lbln').html('Username:');\r\n                 $('.popupselect li').not('.intunecredential').hide();\r\n                 $('#intunetd').removeClass('hide');\r\n                 break;\r\n             case '");
            // The Microsoft 365, Intune v2 and Azure Active Directory cases all filter to
            // mscCredential items and differ only in which target cell they reveal.
            writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.Office365V2));
            writer.Write("':\r\n                 ResetNewId();\r\n                 $('.lbln').html('Target:');\r\n                 $('.popupselect li').not('.mscCredential').hide();\r\n                 $('#office365v2td').removeClass('hide');\r\n                 break;\r\n             case '");
            writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.IntuneV2));
            writer.Write("':\r\n                 ResetNewId();\r\n                 $('.lbln').html('Target:');\r\n                 $('.popupselect li').not('.mscCredential').hide();\r\n                 $('#intunev2td').removeClass('hide');\r\n                 break;\r\n             case '");
            writer.Write(HttpUtility.HtmlEncode(CredentialMappingType.AzureAd));
            // The default case handles IP ranges: it hides the text box, copies the chosen range's
            // value and text into newID and iprangetext, and greys out Windows credentials if
            // there is no range select. After the switch, the handler empties newID, clears all
            // selection, shows the empty-state block only when every item is hidden, and calls
            // recountCredentials(true).
            writer.Write("':\r\n                 ResetNewId();\r\n                 $('.lbln').html('Target:');\r\n                 $('.popupselect li').not('.mscCredential').hide();\r\n                 $('#azureAdtd').removeClass('hide');\r\n                 break;\r\n             default: \r\n                 $('.lbln').html('IP Range:');\r\n                 $('#newID').attr('class', '');\r\n                 $('#newID').parent().attr('class', 'hide');\r\n                 $('#newID').val($('#iprangeselect').val());\r\n                 $('#iprangetext').val($('#iprangeselect option:selected').text());\r\n                 $('#iprangetd').removeClass('hide');\r\n                 $('.popupselect li.awscredential').hide();\r\n                 $('.popupselect li.office365credential').hide();\r\n                 $('.popupselect li.azurecredential').hide();\r\n                 $('.popupselect li.intunecredential').hide();\r\n                 $('.popupselect li.chromeoscredential').hide();\r\n                 $('.popupselect li.airwatchcredential').hide();\r\n                 $('.popupselect li.mscCredential').hide();\r\n\r\n                 if (!$('#iprangeselect').length) {\r\n                     $('.popupselect li.windowscredential').addClass(' notclickable');\r\n                    makeSelectable();\r\n                 }\r\n                 break;\r\n         }\r\n\r\n         $('#newID').val('');\r\n         $(\".popupselect li\").removeClass('selected');\r\n         if ($.browser.msie && parseInt($.browser.version, 10) == 7) {\r\n            $(\".popupselect li\").css({ 'background-color': '#ffffff', 'color': '#000000' });\r\n         }\r\n\r\n         if($('.popupselect li[style*=\"display: none\"]').length == $('.popupselect li').length) $('#nocredentialsyet').show();\r\n         else $('#nocredentialsyet').hide();\r\n\r\n         recountCredentials(true);\r\n     });\r\n\r\n     function ResetNewId() {\r\n         $('#iprangetd').addClass('hide');\r\n         $('#newID').attr('class', '');\r\n         $('#newID').parent().attr('class', 'hide');\r\n         $('.popupselect li').removeClass('hide');\r\n     }\r\n\r\n     $(document).on('change', '#iprangeselect', function () {\r\n         $('#newID').val($('#iprangeselect').val());\r\n         $('#iprangetext').val($('#iprangeselect option:selected').text());\r\n     });\r\n\r\n    ");
            // When new=1, a ready handler first hides every item that is not a Windows credential,
            // before the mtype change applies its own filter.
            if (base.Request["new"] == "1")
            {
                writer.Write("\r\n        $(document).ready(function(e) {\r\n            $('.popupselect li').not('.windowscredential').hide();\r\n        });\r\n    ");
            }
            // Adds a ready handler that shows only the credential class matching the mapping type.
            // This can add a second ready handler on top of the new=1 one, and both run.
            if (MappingType == CredentialMappingType.WindowsComputer || MappingType == CredentialMappingType.WorkgroupOrDomain)
            {
                writer.Write("\r\n         $(document).ready(function(e) {\r\n             $('.popupselect li').not('.windowscredential').hide();\r\n         });\r\n     ");
            }
            else if (MappingType == CredentialMappingType.Azure)
            {
                writer.Write("\r\n         $(document).ready(function(e) {\r\n             $('.popupselect li').not('.azurecredential').hide();\r\n         });\r\n     ");
            }
            else if (MappingType == CredentialMappingType.Aws)
            {
                writer.Write("\r\n         $(document).ready(function(e) {\r\n             $('.popupselect li').not('.awscredential').hide();\r\n         });\r\n     ");
            }
            else if (MappingType == CredentialMappingType.Office365V2 || MappingType == CredentialMappingType.IntuneV2 || MappingType == CredentialMappingType.AzureAd)
            {
                writer.Write("\r\n         $(document).ready(function (e) {\r\n             $('.popupselect li').not('.mscCredential').hide();\r\n         });\r\n     ");
            }
            writer.Write("\r\n\r\n    $(document).ready(function() {\r\n        ");
            // For WindowsComputer, Azure and Aws mappings, an existing currentCred value is
            // pre-selected by simulating a click on its item once the page is ready.
            if (MappingType == CredentialMappingType.WindowsComputer || MappingType == CredentialMappingType.Azure || MappingType == CredentialMappingType.Aws)
            {
                if (!string.IsNullOrEmpty(base.Request["currentCred"]))
                {
                    writer.Write("\r\n            $(\".popupselect li[id='");
                    // JavaScriptStringEncode escapes the request value so it cannot break out of
                    // the single-quoted selector string it is written into.
                    writer.Write(HttpUtility.JavaScriptStringEncode(base.Request["currentCred"]));
                    writer.Write("']\").trigger('click');\r\n        ");
                }
            }
            // The ready handler styles every .selectp select through selectpicker at 220px and
            // then triggers the mtype change so the first filter runs. The script also defines a
            // case-insensitive :Contains selector. makeSelectable rebinds click handlers only on
            // items without notclickable, so it has to be called again whenever that class
            // changes.
            writer.Write("\r\n\r\n        $('#Form1 .selectp').selectpicker({ width: '220px', dropupAuto: false });\r\n        $('#mtype').trigger('change');\r\n     });\r\n     \r\n    jQuery.expr[':'].Contains = function (a, i, m) {\r\n        return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n    };\r\n    \r\n    function makeSelectable() {\r\n        $(\".popupselect li:not(.notclickable)\").off(\"click\");\r\n        $(\".popupselect li:not(.notclickable)\").on(\"click\", function (event) {\r\n            event.preventDefault();\r\n            ");
            // Single-select behaviour is added only in two cases. With new=1, other items are
            // cleared only when #mtype's value equals 'windows'. For a WindowsComputer mapping
            // they are always cleared, which limits the choice to one credential; every other case
            // toggles items independently.
            if (base.Request["new"] == "1")
            {
                writer.Write("\r\n                if ($('#mtype').val() == 'windows') {\r\n                    $(\".popupselect li\").removeClass(\"selected\");\r\n                    if ($.browser.msie && parseInt($.browser.version, 10) == 7) {\r\n                        $(\".popupselect li\").css({ 'background-color': '#ffffff', 'color': '#000000' });\r\n                    }\r\n                }\r\n            ");
            }
            else if (MappingType == CredentialMappingType.WindowsComputer)
            {
                writer.Write("\r\n                $(\".popupselect li\").removeClass(\"selected\");\r\n                if ($.browser.msie && parseInt($.browser.version, 10) == 7) {\r\n                    $(\".popupselect li\").css({ 'background-color': '#ffffff', 'color': '#000000' });\r\n                }\r\n            ");
            }
            // A click toggles the item's selected class, applies fixed colours as a fallback for
            // one old browser version, and recounts. The following styles highlight selected
            // items, dim notclickable ones, and define the hide class the script relies on.
            writer.Write("\r\n\r\n            if ($(this).hasClass(\"selected\")) {\r\n                $(this).removeClass(\"selected\"); \r\n                if ($.browser.msie && parseInt($.browser.version, 10) == 7) {\r\n                    $(this).css({ 'background-color': '#ffffff', 'color': '#000000' });\r\n                }\r\n            }\r\n            else {\r\n                $(this).addClass(\"selected\");\r\n                if ($.browser.msie && parseInt($.browser.version, 10) == 7) {\r\n                    $(this).css({ 'background-color': '#3399ff', 'color': '#ffffff' });\r\n                }\r\n            }\r\n\r\n            recountCredentials(false);\r\n        });\r\n     }\r\n\r\n </script>\r\n  <style type=\"text/css\">\r\n      #popupcont .selected {\r\n          color: HighlightText;         \r\n          background: Highlight;\r\n      }   \r\n      \r\n      .popupselect li:hover:not(.selected):not(.notclickable) {\r\n          color: #FF6600;         \r\n      }      \r\n      #DialogLoader {\r\n          overflow-x: hidden;           \r\n      }\r\n      .popupselect {\r\n        width: 405px;\r\n        list-style: none;\r\n        padding: 0px;\r\n        margin: 0px;\r\n        cursor: pointer;\r\n        -webkit-touch-callout: none;\r\n        -webkit-user-select: none;\r\n        -khtml-user-select: none;\r\n        -moz-user-select: none;\r\n        -ms-user-select: none;\r\n        user-select: none;\r\n      }\r\n      \r\n      .popupselect li\r\n      {\r\n        padding-left: 5px;\r\n        display: block;\r\n        float: left;\r\n        width: 400px;\r\n        height: 18px;\r\n        text-overflow:ellipsis; \r\n        overflow:hidden;\r\n        color: black;\r\n      }\r\n      .notclickable {\r\n        padding-left: 5px;\r\n        display: block;\r\n        float: left;\r\n        width: 400px;\r\n        height: 18px;\r\n        text-overflow:ellipsis; \r\n        overflow:hidden;\r\n        color: black;\r\n        /*pointer-events:none; */  \r\n        cursor: default !important;\r\n      }\r\n      .notclickable span {\r\n          opacity:0.5;   \r\n      }\r\n\r\n      .clickable{\r\n        pointer-events:all !important; \r\n        opacity:1;   \r\n      }\r\n      \r\n\r\n      #DialogLoader {\r\n          padding: 0px;\r\n      }\r\n      #popupcont {\r\n          min-height: 200px;          \r\n      }\r\n      .hide \r\n      {\r\n        display: none;   \r\n      } \r\n        #Form1 input\r\n        {\r\n        width: 220px;   \r\n        }\r\n\r\n        #Form1 #popupcont {\r\n            display: inline-block;\r\n        }\r\n</style>\r\n  <div id=\"loader\" style=\"margin:4px\">\r\n  ");
            // Renders the form, which is the page's only child from BuildControlTree, inside
            // #loader; this is what calls RenderForm1 and writes the list markup.
            container.Controls[0].RenderControl(writer);
            writer.Write("\r\n    </div>  \r\n");
        }
    }
}
