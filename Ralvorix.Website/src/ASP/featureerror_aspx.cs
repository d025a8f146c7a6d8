/*
 * Renders a license or feature-availability notice chosen by the numeric feature value in the
 * request. The render delegate parses that value to a FeatureErrorType and reads the License from
 * the cache. It then Base64-encodes a query-style string of OrderReference, Orderedby, Edition,
 * Assets and the session asset count, written as the data value of the links it emits. Services,
 * Azure, Office365Small and IntuneSmall get a short inline link; other values get a licenseWarning
 * div whose id, style, icon and message depend on the type and on assetpage=1. The class declares
 * read-write session state.
 */
using LS.Enums;
using LS.Extensions;

namespace ASP {
    
    
    /// <summary>
    /// featureerror_aspx 的类定义
    /// </summary>
    /// <remarks>
    /// 注意: 标记名将作为类名使用。
    /// </remarks>
    public class featureerror_aspx : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        /// <summary>
        /// 类构造函数。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public featureerror_aspx() {
            this.AppRelativeVirtualPath = "~/FeatureError.aspx";
            // The static resource and dependency fields are filled by the first instance only;
            // later instances reuse them.
            if ((global::ASP.featureerror_aspx.@__initialized == false)) {
                global::ASP.featureerror_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies;
                dependencies = new string[1];
                dependencies[0] = "~/FeatureError.aspx";
                global::ASP.featureerror_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.featureerror_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Profile 属性。
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Explicit cast; a profile of another type throws InvalidCastException.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// ApplicationInstance 属性。
        /// </summary>
        protected new global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// 如果使用代码隐藏文件，则为 True，如果内联页面代码，则为 False。
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                // False: handlers are not bound by name, so everything on this page runs in the
                // render delegate.
                return false;
            }
        }

        private static bool @__initialized;

        private static object @__stringResource;

        private static object @__fileDependencies;
        
        /// <summary>
        /// 控件 top 的 BuildControl 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.featureerror_aspx @__ctrl) {
            // Unlike the other pages here, this sets no response encoding and leaves view state
            // and event validation as they are; it only initializes culture and installs the
            // render delegate.
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Casting an int to an enum does not check that it is a defined member. An unknown
            // number therefore reaches the switch's default case and yields a div with no message,
            // unless assetpage=1. A missing or non-numeric feature value makes int.Parse throw.
            LS.Enums.FeatureErrorType featureError = ((LS.Enums.FeatureErrorType)(int.Parse(Request["feature"])));
            // license is dereferenced right below, so a License must be cached under
            // CacheItem.License before this page renders.
            LS.License license = ((LS.License)(LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License)));
            // Example: OrderReference A1, Assets 100 and a session count of 42 give
            // "pid=A1&email=...&licensetype=...&assetlimit=100&assetcount=42". A null assetcount
            // concatenates as empty text, because string concatenation turns null into an empty
            // string.
            byte[] asciiBytes = System.Text.Encoding.UTF8.GetBytes("pid=" + license.OrderReference +
            "&email="
            + license.Orderedby +
            "&licensetype="
            + license.Edition + "&assetlimit=" + license.Assets + "&assetcount=" + LS.User.Current().SessionObjects["assetcount"]);
            // Base64 output uses only letters, digits, +, / and =, none of which HtmlEncode
            // alters, so the data value is written exactly as produced here.
            string encoded = System.Convert.ToBase64String(asciiBytes);
            
	// These four types take the short inline form and skip both the licenseWarning div and the
	// switch.
	if (featureError == LS.Enums.FeatureErrorType.Services ||
    	featureError == LS.Enums.FeatureErrorType.Azure ||
        featureError == LS.Enums.FeatureErrorType.Office365Small ||
	    featureError == LS.Enums.FeatureErrorType.IntuneSmall)
	{
		
        @__w.Write(@"
    <div style=""display:inline; color: #000000""> Feature disabled - <a href=""https://vendor.example/legacy/");
        
                // Picks the link path segment. IntuneSmall and Office365Small reuse the
                // descriptions of IntuneScanning and Office365Scanning, and Azure uses the fixed
                // cloud-scanning segment. The remaining type, Services, gets VirtualEnvironments.
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(featureError == LS.Enums.FeatureErrorType.IntuneSmall ? 
                                               LS.Enums.FeatureErrorType.IntuneScanning.GetDescription():
                                               featureError == LS.Enums.FeatureErrorType.Office365Small ? 
                                               LS.Enums.FeatureErrorType.Office365Scanning.GetDescription():
                                               featureError == LS.Enums.FeatureErrorType.Azure ? 
                                               "cloud-scanning":
                                               "VirtualEnvironments"));
        @__w.Write("?data=");
        
                @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Enable this feature</b></a></div>\n");
	}
        else {
        @__w.Write("\n    <div class=\"licenseWarning\" ");
        // Only SVGato gives the div the licenseWarningBar id; the same type also gets the
        // fixed-size table and the close control further down.
        if ((featureError == LS.Enums.FeatureErrorType.SVGato) ){
        @__w.Write("id=\"licenseWarningBar\"");
        }
        @__w.Write(" style=\"");
        // Request[...] searches the query string, form, cookies and server variables in turn. Only
        // the exact string "1" matches, so a missing value counts as false.
        if ((Request["assetpage"] == "1")) {
        @__w.Write("margin: 10px; ");
        }
        // LimitExceeded and NoAssets get a gradient that draws a 6px red strip at the left edge
        // over a grey fill.
        if ((featureError == LS.Enums.FeatureErrorType.LimitExceeded ||
            featureError == LS.Enums.FeatureErrorType.NoAssets)) {
        @__w.Write("background: linear-gradient(to right,  #ff0000 6px,#ff0000 6px,#eaeaea 6px,#eaeaea 100%);");
        }
        @__w.Write("\">\n        <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" ");
        if ((featureError == LS.Enums.FeatureErrorType.SVGato) ){
        // SVGato's table is centered at 680px wide and 100px high with 16px text.
        @__w.Write("style=\"margin: auto; width: 680px; height: 100px; font-size: 16px;\"");
        }
        @__w.Write(">\n            <tr>\n                <td valign=\"middle\">\n                    ");
        
                        // With assetpage=1 the icon comes from the assetpage member, whatever the
                        // feature type is; otherwise it comes from featureError. The file name is
                        // HTML-encoded when written into src.
                        string icon = (Request["assetpage"] == "1") ? LS.Enums.FeatureErrorType.assetpage.GetIcon() : featureError.GetIcon();
                        
        @__w.Write("\n                    <img src=\"");
        
        @__w.Write(LS.General.PathPrefix());
        
        @__w.Write("images/");
        
        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(icon));
        
        @__w.Write("\" ");
        if (((icon == "Warning32.png") || 
                            (icon == "Error24.png"))) {
        @__w.Write("width=\"24\" height=\"24\"");
        }
        else {
        @__w.Write("width=\"24\" height=\"24\"");
        }
        @__w.Write(" hspace=\"4\" align=\"absbottom\"/>\n                </td>\n                <td style=\"width: 100%;\">\n                    ");
        // The assetpage branch shows one generic message whose link path is the type's
        // description, and it never enters the switch.
        if ((Request["assetpage"] == "1")) {
        @__w.Write("\n                        You're missing out on additional information because of your license type.&nbsp;\n                        <a href=\"https://vendor.example/legacy/");
        
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(featureError.GetDescription()));
        
        @__w.Write("?data=");
        
                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>Enable This Feature</b></a>\n                    ");
        }
        else {
        @__w.Write("\n                    ");
        
                        // Each case writes one message and link. Cases differ in text, font size
                        // and link path, and the limit cases also show license.Assets or the
                        // percentage in use.
                        switch (featureError)
                        {
                            // scanning and LimitOnScannings write identical text and an identical
                            // link.
                            case LS.Enums.FeatureErrorType.scanning:
                                {
                    
        @__w.Write("\n                                    Some features are disabled for your license type. Learn how you can <a href=\"https://vendor.example/legacy?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>enable these features</b></a>.\n                                    ");
        
                                        break;
                                }

                            case LS.Enums.FeatureErrorType.LimitOnScannings:
                                {
                    
        @__w.Write("\n                                    Some features are disabled for your license type. Learn how you can <a href=\"https://vendor.example/legacy?data=");
                                        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
                                        
        @__w.Write("\" target=\"_blank\"><b>enable these features</b></a>.\n                                    ");
        
                                        break;
                                }

                            // These three types share one message.
                            case LS.Enums.FeatureErrorType.ActiveDirectory:
                            case LS.Enums.FeatureErrorType.cloudscanning:
                            case LS.Enums.FeatureErrorType.exchange:
                                {
                    
        @__w.Write("\n                                    This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/legacy/");
        
                                        // Exchange for exchange, VirtualEnvironments for
                                        // ActiveDirectory and cloudscanning. Both are literals, so
                                        // no encoding is applied.
                                        @__w.Write(featureError == LS.Enums.FeatureErrorType.exchange ? "Exchange" : "VirtualEnvironments");
        
        @__w.Write("?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\n                                    ");
        
                                        break;
                                }

                            // Same wording as the shared case above, but inside a 13px inline div
                            // and with no path segment in the link.
                            case LS.Enums.FeatureErrorType.CustomSoftware:
                                {
                    
        @__w.Write("\n                                    <div style=\"display:inline; font-size:13px;\">This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/legacy?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a></div>\n                                    ");
        
                                        break;
                                }

                            case LS.Enums.FeatureErrorType.Services:
                                {
                    
        @__w.Write("\n                                    <div style=\"display:inline; color: #000000\"> Feature disabled - <a href=\"https://vendor.example/legacy?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b >Enable this feature</b></a></div>\n                                    ");
        
                                        break;
                                }
                            case LS.Enums.FeatureErrorType.CustomOid:
                                {
                    
        @__w.Write("\n                                    This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/legacy/CustomOID?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\n                                    ");
        
                                        break;
                                }

                            case LS.Enums.FeatureErrorType.DalteLor:
                                {
                    
        @__w.Write("\n                                    DalteLor Scanning is disabled. <a href=\"https://vendor.example/legacy/DalteLor?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\n                                    ");
        
                                        break;
                                }

                            // CustomOid and CustomOidScanning both link to the CustomOID path; the
                            // Scanning variant uses the short "is disabled" line.
                            case LS.Enums.FeatureErrorType.CustomOidScanning:
                                {
                    
        @__w.Write("\n                                    Custom OID Scanning is disabled. <a href=\"https://vendor.example/legacy/CustomOID?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\n                                    ");
        
                                        break;
                                }

                            case LS.Enums.FeatureErrorType.ExchangeScanning:
                                {
                    
        @__w.Write("\n                                    Microsoft Exchange Server Information is disabled. <a href=\"https://vendor.example/legacy/Exchange?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b >Enable</b></a>\n                                    ");
        
                                        break;
                                }

                            // vCenter and Citrix both link to the VirtualEnvironments path, with
                            // different product names in the text.
                            case LS.Enums.FeatureErrorType.vCenterScanning:
                                {
                    
        @__w.Write("\n                                    VMware vCenter Scanning is disabled. <a href=\"https://vendor.example/legacy/VirtualEnvironments?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\"target=\"_blank\"><b>Enable</b></a>\n                                    ");
        
                                        break;
                                }

                            case LS.Enums.FeatureErrorType.CitrixScanning:
                                {
                    
        @__w.Write("\n                                    Citrix XenServer Scanning is disabled. <a href=\"https://vendor.example/legacy/VirtualEnvironments?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\n                                    ");
        
                                        break;
                                }

                            // The Small variant keeps the DalteLor link but uses the longer
                            // license-type wording in a 12px inline div.
                            case LS.Enums.FeatureErrorType.DalteLorSmall:
                                {
                    
        @__w.Write("\n                                    <div style=\"display:inline; font-size:12px;\">This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/legacy/DalteLor?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a></div>\n                                    ");
        
                                        break;
                                }
                                // LimitNear shows both the asset limit and the percentage already
                                // used, and links to the limitnear upgrade path.
                                case LS.Enums.FeatureErrorType.LimitNear:
                                    {
                    
        @__w.Write("\n                                    <strong>License Warning</strong> | Your license is limited to ");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(license.Assets));
        
        @__w.Write(" assets. You\'ve reached <b>");
        
                                        // The (int) unbox requires assetcount to be a boxed int;
                                        // unlike the Base64 step above, a null or differently
                                        // typed value throws here.
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(license.AssetPercentageInUse((int)LS.User.Current().SessionObjects["assetcount"])));
        
        @__w.Write("&#37;</b>. | <a href=\"https://vendor.example/upgradelicense/limitnear?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>Upgrade Your License</b></a>\n                                    ");
        
                                        break;
                                }

                                // SVGato shows only the percentage, with the same unboxing
                                // requirement as LimitNear.
                                case LS.Enums.FeatureErrorType.SVGato:
                                    {

        @__w.Write("\n                                        <strong>License Warning</strong> | You\'ve reached <b>");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(license.AssetPercentageInUse((int)LS.User.Current().SessionObjects["assetcount"])));
        
        // The text between the percentage and the data value is written from the page's string
        // resource at offset 37597, length 284.
        this.WriteUTF8ResourceString(@__w, 37597, 284, true);
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\" style=\"margin-left: 10px;\">Upgrade Your License</a>\n                                    ");
        
                                        break;
                                    }

                            // LimitExceeded and NoAssets differ only in wording (exceeded versus
                            // reached) and upgrade path; both already received the red-edged
                            // background.
                            case LS.Enums.FeatureErrorType.LimitExceeded:
                                {
                    
        @__w.Write("\n                                    <strong>License Error</strong> | You\'ve exceeded your asset limit of ");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(license.Assets));
        
        @__w.Write(" assets. To continue scanning, please <a href=\"https://vendor.example/upgradelicense/limitexceeded?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b style=\"color: #ff0000;\">upgrade your license</b></a>.\n                                    ");
        
                                        break;
                                    }

                            case LS.Enums.FeatureErrorType.NoAssets:
                                {
                    
        @__w.Write("\n                                    <strong>License Error</strong> | You\'ve reached your asset limit of ");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(license.Assets));
        
        @__w.Write(" assets. To continue scanning, please <a href=\"https://vendor.example/upgradelicense/limitreached?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b style=\"color: #ff0000;\">upgrade your license</b></a>.\n                                    ");
        
                                        break;
                                }

                            case LS.Enums.FeatureErrorType.Office365Scanning:
                                {
                    
        @__w.Write("\n                                    Office365 Scanning is disabled. <a href=\"https://www.vendor.example/legacy/office-365-scanning?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\n                                    ");
        
                                        break;
                                }

                            case LS.Enums.FeatureErrorType.AwsScanning:
                                {
                    
        @__w.Write("\n                                    AWS Scanning is disabled. <a href=\"https://vendor.example/legacy/cloud-scanning?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\n                                    ");
        
                                        break;
                                }

                            // The feature-level types Aws, office365 and Intune use the longer
                            // license-type wording, while their *Scanning counterparts use a short
                            // "is disabled" line with the same link path.
                            case LS.Enums.FeatureErrorType.Aws:
                                {
                    
        @__w.Write("\n                                    This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/legacy/cloud-scanning?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\n                                    ");
        
                                        break;
                                }

                            case LS.Enums.FeatureErrorType.office365:
                                {
                    
        @__w.Write("\n                                        This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/legacy/office-365-scanning?data=");
        
                                            @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\n                                        ");
        
                                        break;
                                }

                            case LS.Enums.FeatureErrorType.Intune:
                                {
                                    @__w.Write("\n                                        This feature is disabled for your license type. Learn how you can <a href=\"https://vendor.example/legacy/intune-scanning?data=");

                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));

                                    @__w.Write("\" target=\"_blank\"><b>enable this feature</b>.</a>\n                                        ");

                                    break;
                                }

                            case LS.Enums.FeatureErrorType.AzureScanning:
                                {
                    
        @__w.Write("\n                                    Azure Scanning is disabled. <a href=\"https://vendor.example/legacy/cloud-scanning?data=");
        
                                        @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));
        
        @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\n                                    ");
        
                                        break;
                                }

                            case LS.Enums.FeatureErrorType.IntuneScanning:
                                {
                                    @__w.Write("\n\t                                Intune Scanning is disabled. <a href=\"https://vendor.example/legacy/intune-scanning?data=");

                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));

                                    @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\n\t                                ");

                                    break;
                                }

                            case LS.Enums.FeatureErrorType.PerformanceScanning:
                                {
	                    @__w.Write("\n\t                                Performance Scanning is disabled. <a href=\"https://www.vendor.example/legacy/performance-counter-scanning?data=");

                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));

                                    @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\n\t                                ");

                                    break;
	                            }

                            case LS.Enums.FeatureErrorType.ServerRolecluster:
	                            {
	                    @__w.Write("\n                                    SQL Server Cluster Scanning is disabled. <a href=\"https://www.vendor.example/legacy/sql-server-cluster-scanning?data=");

                                    @__w.Write(global::System.Web.HttpUtility.HtmlEncode(encoded));

                                    @__w.Write("\" target=\"_blank\"><b>Enable</b></a>\n                                    ");

                                    break;
                                }
                            // Any unlisted value writes no message, leaving only the icon inside
                            // the div.
                            default:
                                {
                                    break;
                                }
                        }
                        
        @__w.Write("\n                    ");
        }
        @__w.Write("\n                </td>\n            </tr>\n        </table>\n        ");
        // SVGato alone gets the closeLicenseWarning table, a small close image beside a Hide
        // label.
        if ((featureError == LS.Enums.FeatureErrorType.SVGato) ){
        @__w.Write("\n            <table id=\"closeLicenseWarning\">\n                <tr>\n                    <td>\n                        <img alt=\"\" src=\"");
        
                                @__w.Write(LS.General.PathPrefix());
        
        @__w.Write("images/closesmall.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>\n                    </td>\n                    <td>\n                        Hide\n                    </td>\n                </tr>\n            </table> \n        ");
        }
        // Closes the licenseWarning div opened at the start of the else branch.
        @__w.Write("      \n    </div>\n");
        }
        }
        
        /// <summary>
        /// FrameworkInitialize 方法。
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Must be attached before rendering, because the SVGato case writes a slice of this
            // resource.
            this.SetStringResourcePointer(global::ASP.featureerror_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.featureerror_aspx.@__fileDependencies);
            // Validation applies when request collections are read, which here includes
            // Request["feature"] and Request["assetpage"] during rendering; a value that fails
            // validation throws when read.
            this.Request.ValidateInput();
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -2021690811;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
