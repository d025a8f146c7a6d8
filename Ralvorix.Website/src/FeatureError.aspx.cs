/*
 * Renders an HTML notice for a disabled feature or a license asset-limit state, chosen by the
 * numeric feature query value. Page_Load parses that value into a FeatureErrorType, reads the
 * cached license and the session's asset count, and packs them into a Base64 code that each link
 * carries as its data parameter. A feature disabled by an admin gets a short inline notice. Every
 * other type gets a warning div around a table holding an icon and a message picked by the
 * assetpage flag or the type, and LicenseReachedLimit also gets a Hide control.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class featureerror : System.Web.UI.Page
{
    /// <summary>
    /// Writes the whole fragment through Response.Write in order. The div and table tags opened
    /// before the message are closed by the writes at the end of the else branch, so a new branch
    /// that returns early would leave them unclosed.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // int.Parse throws if the feature parameter is absent or not an integer. A number with no
        // matching enum member still casts, reaches the switch's default and writes no message,
        // but the surrounding markup is still written.
        var errorType = (LS.Enums.FeatureErrorType)int.Parse(Request["feature"]);

        // The cached item is cast directly, so a null result makes the property reads on the next
        // line throw. The license must already be in the cache before this page is requested.
        var license = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
        
        // The query-style string is built from the raw values. A null session asset count
        // concatenates as empty text, which gives assetcount= with nothing after it.
        var dataString = Encoding.UTF8.GetBytes("pid=" + license.OrderReference + "&email=" + license.Orderedby + "&licensetype=" + license.Edition + "&assetlimit=" + license.Assets + "&assetcount=" + LS.User.Current().SessionObjects["assetcount"]);

        // The Base64 text of these UTF-8 bytes is the data parameter on every link below and is
        // HTML-encoded at each use.
        var orderCode = Convert.ToBase64String(dataString);

        // This type is handled before the general markup, so it gets only an inline div with no
        // icon, table or warning styling.
        if (errorType == LS.Enums.FeatureErrorType.FeatureDisabledByAdmin)
        { 
            Response.Write(
                "<div style=\"display:inline; color: #000000\"> Feature disabled - " +
                "<a href=\"https://www.vendor.example/legacy/VirtualEnvironments?data=" + Server.HtmlEncode(orderCode) + "\"" +
                " target=\"_blank\"><b style=\"color: #FF8A00;\">Enable this feature</b></a></div>");
        }
        else
        {
            // On asset pages the Default icon replaces the type-specific one, so a CustomOID error
            // there shows the same icon as Default.
            var icon = Request["assetpage"] == "1" ?
                LS.Enums.FeatureErrorTypeMethods.GetIcon(LS.Enums.FeatureErrorType.Default)
                :
                LS.Enums.FeatureErrorTypeMethods.GetIcon(errorType);

            // Opens the warning div and table. LicenseReachedLimit adds the licenseWarningBar id
            // and a fixed 680px-wide table, and the two blocking limit types get a red left stripe
            // from the gradient background. Icons named Warning32.png or Error24.png are sized
            // 24x24 and all others 32x32, so Default-icon output depends on what GetIcon returns.
            // The closing writes after the message end these tags.
            Response.Write(
                "<div class=\"licenseWarning\" " +
                (errorType == LS.Enums.FeatureErrorType.LicenseReachedLimit ? "id=\"licenseWarningBar\"" : "") +
                " style=\"" +
                (Request["assetpage"] == "1" ? "margin: 10px; " : "") +
                (errorType == LS.Enums.FeatureErrorType.LicenseExceededLimit || errorType == LS.Enums.FeatureErrorType.LicenseReachedLimitBlock ? "background: linear-gradient(to right,  #ff0000 6px,#ff0000 6px,#eaeaea 6px,#eaeaea 100%);" : string.Empty) +
                "\">" +
                "<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" " +
                (errorType == LS.Enums.FeatureErrorType.LicenseReachedLimit ? "style=\"margin: auto; width: 680px; height: 100px; font-size: 16px;\"" : "") + ">" +
                "<tr>" +
                "<td valign=\"middle\">" +
                "<img src=\"" +
                LS.General.PathPrefix() + "images/" +
                Server.HtmlEncode(icon) +
                    "\" " +
                    (icon == "Warning32.png" || icon == "Error24.png" ? "width=\"24\" height=\"24\"" : "width=\"32\" height=\"32\"") +
                    " hspace=\"4\" align=\"absbottom\"/></td>" +
                    "<td style=\"width: 100%;\">");

            // The asset-page flag overrides the per-type wording with one generic sentence, whose
            // link path comes from GetDescription(errorType).
            if (Request["assetpage"] == "1")
            {
                Response.Write("You're missing out on additional information because of your license type.&nbsp;" +
                "<a href=\"https://www.vendor.example/legacy/" +
                Server.HtmlEncode(LS.Enums.FeatureErrorTypeMethods.GetDescription(errorType)) + "?data=" + Server.HtmlEncode(orderCode) +
                "\" target=\"_blank\"><b>Enable This Feature</b></a>");
            }
            else
            {
                // Each case writes one message whose link carries orderCode. Cases that share a
                // link target differ only in wording, font size or float styling.
                switch (errorType)
                {
                    case LS.Enums.FeatureErrorType.Default:
                        Response.Write("Some features are disabled for your license type. Learn how you can <a href=\"https://www.vendor.example/legacy?data=" + Server.HtmlEncode(orderCode) + "\" target=\"_blank\"><b>enable these features</b></a>.");
                        break;
                    case LS.Enums.FeatureErrorType.VirtualEnvironmentsAll:
                        Response.Write("Some features are disabled for your license type. Learn how you can <a href=\"https://www.vendor.example/legacy/VirtualEnvironments?data=" + Server.HtmlEncode(orderCode) + "\" target=\"_blank\"><b>enable these features</b></a>.");
                        break;
                    // Both types fall through to the same message and link.
                    case LS.Enums.FeatureErrorType.VirtualEnvironments:
                    case LS.Enums.FeatureErrorType.VirtualAssetsOnly:
                        Response.Write("This feature is disabled for your license type. Learn how you can <a href=\"https://www.vendor.example/legacy/VirtualEnvironments?data=" + Server.HtmlEncode(orderCode) + "\" target=\"_blank\"><b>enable this feature</b>.</a>");
                        break;
                    case LS.Enums.FeatureErrorType.AssetDetailsDalteLorSoftware:
                        Response.Write("<div style=\"display:inline; font-size:11px;\">This feature is disabled for your license type. Learn how you can <a href=\"https://www.vendor.example/legacy/?data=" + Server.HtmlEncode(orderCode) + "\" target=\"_blank\"><b>enable this feature</b>.</a></div>");
                        break;
                    case LS.Enums.FeatureErrorType.FeatureDisabledByAdmin:
                        Response.Write("<div style=\"display:inline; color: #000000\"> Feature disabled - " +
                        "<a href=\"https://www.vendor.example/legacy?data=" + Server.HtmlEncode(orderCode) + "\"" +
                        " target=\"_blank\"><b >Enable this feature</b></a></div>");
                        break;
                    case LS.Enums.FeatureErrorType.CustomOID:
                        Response.Write("This feature is disabled for your license type. Learn how you can <a href=\"https://www.vendor.example/legacy/CustomOID?data=" + Server.HtmlEncode(orderCode) + "\" target=\"_blank\"><b>enable this feature</b>.</a>");
                        break;
                    case LS.Enums.FeatureErrorType.DalteLor:
                        Response.Write("DalteLor Scanning is disabled. <a href=\"https://www.vendor.example/legacy/DalteLor?data=" + Server.HtmlEncode(orderCode) + "\"" +
                            " style=\"float: right;\" target=\"_blank\"><b>Enable</b></a>");
                        break;
                    case LS.Enums.FeatureErrorType.CustomOIDBool:
                        Response.Write("Custom OID Scanning is disabled. <a href=\"https://www.vendor.example/legacy/CustomOID?data=" + Server.HtmlEncode(orderCode) + "\"" +
                            " style=\"float: right;\" target=\"_blank\"><b>Enable</b></a>");
                        break;
                    case LS.Enums.FeatureErrorType.Exchange:
                        Response.Write("Microsoft Exchange Server Information is disabled. <a href=\"https://www.vendor.example/legacy/Exchange?data=" + Server.HtmlEncode(orderCode) + "\"" +
                            " style=\"float: right;\" target=\"_blank\"><b >Enable</b></a>");
                        break;
                    case LS.Enums.FeatureErrorType.VMWareVCenter:
                        Response.Write("VMware vCenter Scanning is disabled. <a href=\"https://www.vendor.example/legacy/VirtualEnvironments?data=" + Server.HtmlEncode(orderCode) + "\"" +
                            " style=\"float: right;\" target=\"_blank\"><b>Enable</b></a>");
                        break;
                    case LS.Enums.FeatureErrorType.XenServer:
                        Response.Write("Citrix XenServer Scanning is disabled. <a href=\"https://www.vendor.example/legacy/VirtualEnvironments?data=" + Server.HtmlEncode(orderCode) + "\"" +
                            " style=\"float: right;\" target=\"_blank\"><b>Enable</b></a>");
                        break;
                    case LS.Enums.FeatureErrorType.DalteLorProcesses:
                        Response.Write("<div style=\"display:inline; font-size:12px;\">This feature is disabled for your license type. Learn how you can <a href=\"https://www.vendor.example/legacy/DalteLor?data=" + Server.HtmlEncode(orderCode) + "\" target=\"_blank\"><b>enable this feature</b>.</a></div>");
                        break;
                    // Casting the session value with (int) requires it to be stored as an int. The
                    // percentage comes from license.AssetPercentageInUse and is followed by an
                    // encoded percent sign.
                    case LS.Enums.FeatureErrorType.LicenseApproachingLimit:
                        Response.Write("<strong>License Warning</strong> | Your license is limited to " + HttpUtility.HtmlEncode(license.Assets) + " assets. You've reached " +
                            "<b>" + HttpUtility.HtmlEncode(license.AssetPercentageInUse((int)LS.User.Current().SessionObjects["assetcount"])) + "&#37;</b>. | " +
                            "<a href=\"https://www.vendor.example/upgradelicense/limitnear?data=" + Server.HtmlEncode(orderCode) + "\" target=\"_blank\"><b>Upgrade Your License</b></a>");
                        break;
                    case LS.Enums.FeatureErrorType.LicenseReachedLimit:
                        Response.Write("<strong>License Warning</strong> | You've reached <b>" + HttpUtility.HtmlEncode(license.AssetPercentageInUse((int)LS.User.Current().SessionObjects["assetcount"])) + "&#37;</b> of your license limit." +
                            " | <a href=\"https://www.vendor.example/upgradelicense/limitnear?data=" + Server.HtmlEncode(orderCode) + "\" target=\"_blank\" style=\"margin-left: 10px;\">Upgrade Your License</a>");
                        break;
                    // LicenseExceededLimit and LicenseReachedLimitBlock share the wording and red
                    // link styling but use different upgrade paths. Both also received the red
                    // stripe when the div was opened.
                    case LS.Enums.FeatureErrorType.LicenseExceededLimit:
                        Response.Write("<strong>License Error</strong> | You've exceeded your asset limit of " + HttpUtility.HtmlEncode(license.Assets) + " assets. To continue scanning, please <a href=\"https://www.vendor.example/upgradelicense/limitexceeded?data=" +
                            Server.HtmlEncode(orderCode) + "\" target=\"_blank\"><b style=\"color: #ff0000;\">upgrade your license</b></a>.");
                        break;
                    case LS.Enums.FeatureErrorType.LicenseReachedLimitBlock:
                        Response.Write("<strong>License Error</strong> | You've reached your asset limit of " + HttpUtility.HtmlEncode(license.Assets) + " assets. To continue scanning, please <a href=\"https://www.vendor.example/upgradelicense/limitreached?data=" +
                            Server.HtmlEncode(orderCode) + "\" target=\"_blank\"><b style=\"color: #ff0000;\">upgrade your license</b></a>.");
                        break;
                    // Unlisted types write nothing here, which leaves the message cell empty.
                    default:
                        break;
                }
            }
            
            // Closes the message cell, row and table. The div stays open until after the optional
            // Hide control.
            Response.Write("</td>" +
                "</tr>" +
                "</table>");

            Response.Write("\r\n        ");
            // Only LicenseReachedLimit, the type that received the licenseWarningBar id, gets the
            // closeLicenseWarning table with a small close image and the Hide label.
            if (errorType == LS.Enums.FeatureErrorType.LicenseReachedLimit)
            {
                Response.Write("\r\n            <table id=\"closeLicenseWarning\">\r\n                <tr>\r\n                    <td>\r\n                        <img alt=\"\" src=\"");
                Response.Write(LS.General.PathPrefix());
                Response.Write(
                    "images/closesmall.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>" +
                    "</td>" +
                    "<td> " +
                    "Hide" +
                    "</td>" +
                    "</tr>" +
                    "</table>" +
                    " \r\n        ");
            }
            // Closes the licenseWarning div opened at the start of this branch.
            Response.Write("      \r\n    </div>\r\n");
        }
    }
}
