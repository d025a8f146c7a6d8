/*
 * Builds the HTML fragment shown in a hover popup for an asset, a user, a helpdesk user, a ticket,
 * a calendar event, a raw HTML item or an asset's scan issues. FrameworkInitialize sets up the
 * response and creates two relation table rows whose cell content comes from render delegates.
 * RenderChildren then writes no-cache headers and shared styles, and branches on the page's type
 * field to one Write method. Each Write method reads the first row of ItemData, or the ev object
 * for events, and writes table markup straight to the writer. Static helpers supply row openings,
 * report and asset links, icons, encoding and translation, and License.HasAccessToFeatures() swaps
 * some values for a "not scanned" link.
 */
using LS;
using LS.Controllers;
using LS.Controllers.Helpdesk;
using LS.Enums;
using LS.Extensions;
using LS.Models;
using LS.Models.Assets;
using LS.Models.Helpdesk;
using LS.WS;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Generates the HTML of the objects that are being loaded in a hover dialog.
/// </summary>
public partial class hoverasset : RalvorixPageBase, IReadOnlySessionState
{
    /// <summary>
    /// Style block written at the start of every response, including the empty one for
    /// HoverType.None. iconRowBlock and iconBlock lay out the user data tabs as a flex row.
    /// mcontentpc-break-word wraps long values in WriteUser's detail cells at 340px.
    /// </summary>
    private const string PageStyle = "\n<style>\n    .iconRowBlock {\n        display: flex;\n        margin: 5px;\n        justify-content: space-evenly;\n    }\n\n    .iconBlock {\n        flex: 1 1 auto;\n    }\n\n    .mcontentpc-break-word { \n        overflow-wrap: break-word;\n        max-width: 340px;\n    }\n</style>\n";

    /// <summary>
    /// Hides the element with id "load". RenderChildren writes it when there is nothing to show,
    /// for HoverType.None and for any type without a branch, so the popup does not keep showing its
    /// loader.
    /// </summary>
    private const string HideLoaderStyle = "\n<style type=\"text/css\">\n    #load {\n        display: none !important;\n    }\n</style>\n";

    /// <summary>
    /// On document ready, appends "&amp;ddd=" plus a random whole number from 0 to 10000 to the src
    /// of the image with id hoverassetthumbnail. The browser then fetches the avatar again instead
    /// of reusing a cached copy; a random value of 0.4321 gives "&amp;ddd=4321". WriteUser and
    /// WriteHelpdeskUser write both this script and that image id.
    /// </summary>
    private const string ThumbnailRefreshScript = "\n<script type=\"text/javascript\">\n    $(document).ready(function () {\n        $('#hoverassetthumbnail').attr('src', $('#hoverassetthumbnail').attr('src') + '&ddd=' + Math.round(Math.random() * 10000));\n    });\n</script>\n";

    /// <summary>
    /// Ticket-only styling. It floats the small images in the metroimgs grid, narrows content under
    /// .lastnote, and cuts the user and agent name cells to 275px with an ellipsis. The script
    /// removes images from the element that follows .lastnote.
    /// </summary>
    private const string TicketStyle = "\n<style type=\"text/css\">\n    .metroimgs p \n    {\n        float: left;\n        display: block;\n        white-space:pre;\n        margin: 0px;\n    }\n    .lastnote *\n    {\n        max-width: 160px;\n    }\n    .hovertickettblellipsis\n    {\n        width: 275px;\n        max-width: 275px;\n        overflow: hidden;\n        text-overflow: ellipsis;\n        white-space: nowrap;\n        word-break: break-all;\n        word-wrap: break-word;\n    }\n</style>\n<script>\n    $(document).ready(function () {\n        $('.lastnote').next().find('img').remove();\n    });\n</script>\n";

    /// <summary>
    /// Opening of a link pinned to the popup's top-right corner. Each caller appends the target
    /// URL, then the closing quote and '&gt;', then the link text and "&lt;/a&gt;".
    /// </summary>
    private const string EditLinkStart = "\n<a style=\"position: absolute; right: 5px; top: 5px;\" href=\"";

    /// <summary>
    /// Closes the value cell and the row. Every use of DetailRowStart, TicketRowStart or
    /// EventRowStart, and every inline "&lt;tr&gt;" with an open value cell, must be followed by
    /// exactly one of these or the table nesting breaks.
    /// </summary>
    private const string DetailRowEnd = "</td>\n</tr>";

    /// <summary>
    /// Targets used by NotScannedLink when License.HasAccessToFeatures() is false. This one is for
    /// the mobile OS rows written by WriteMobileRow.
    /// </summary>
    private const string MobileUpsellUrl = "https://www.vendor.example/Vmware-Airwatch/";
    /// <summary>
    /// Target for the Pool, XenServer and VCenter rows in WriteVirtualization when those features
    /// are gated.
    /// </summary>
    private const string VirtualUpsellUrl = "https://vendor.example/VirtualEnvironments/";
    /// <summary>
    /// Target for the Host row in WriteVirtualization when features are gated.
    /// </summary>
    private const string CloudUpsellUrl = "https://vendor.example/cloud-scanning/";

    /// <summary>
    /// Tab order for a user that has only on-premises directory data; index 0 gets no "lef2"
    /// separator class. The cloud-directory loop in WriteUserDataTabs also reads icons from this
    /// array by the same index, so it must have at least as many entries as AzureAdTabs.
    /// </summary>
    private static readonly OnPremisesAdUserDataType[] OnPremisesAdTabs =
    {
        OnPremisesAdUserDataType.Summary,
        OnPremisesAdUserDataType.Groups,
        OnPremisesAdUserDataType.Logons,
        OnPremisesAdUserDataType.Computers,
        OnPremisesAdUserDataType.Assets,
        OnPremisesAdUserDataType.Changes
    };

    /// <summary>
    /// Tab order for a user that has only cloud-directory data. WriteUserDataTabs links these with
    /// the UPN query instead of the username and domain query.
    /// </summary>
    private static readonly AzureAdUserDataType[] AzureAdTabs =
    {
        AzureAdUserDataType.Summary,
        AzureAdUserDataType.Groups,
        AzureAdUserDataType.Roles,
        AzureAdUserDataType.Devices,
        AzureAdUserDataType.Licenses
    };

    /// <summary>
    /// Pairs of ItemData column name and display label. WriteHelpdeskUser writes one row per pair,
    /// in this order, skipping columns whose value is empty or DBNull, and passes the label through
    /// Translate. Each column must exist in the row, or the DataRow indexer throws.
    /// </summary>
    private static readonly string[][] HelpdeskUserFields =
    {
        new[] { "description", "Description" },
        new[] { "address", "Address" },
        new[] { "telephone", "Telephone" },
        new[] { "email", "E-mail" },
        new[] { "mobile", "Mobile" },
        new[] { "fax", "Fax" },
        new[] { "company", "Company" },
        new[] { "info", "Info" }
    };

    /// <summary>
    /// Built in FrameworkInitialize and added to Controls, but never rendered by the normal child
    /// pass, because RenderChildren does not call its base. Each row appears only where WriteAsset
    /// or WriteUser calls RenderControl on it, inside their detail tables.
    /// </summary>
    protected HtmlTableRow assetrelationsdiv;
    protected HtmlTableRow userrelationsdiv;

    /// <summary>
    /// Runs before the page's other lifecycle steps. It turns off view state and event validation
    /// because the page only writes a read-only fragment, and creates the two relation rows while
    /// the control tree is being built. Request.ValidateInput comes last: it makes later reads of
    /// the form, query string and cookies, such as Request["comp"] in the Write methods, go through
    /// ASP.NET request validation.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ContentType = "text/html";
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();
        // Each row is created with its render delegate now, but the delegate reads its data only
        // at render time. By then dsAssetRelations or AssetUserRelations can hold data that did
        // not exist during FrameworkInitialize.
        assetrelationsdiv = BuildRelationsRow("assetrelationsdiv", RenderAssetRelations);
        Controls.Add(assetrelationsdiv);
        userrelationsdiv = BuildRelationsRow("userrelationsdiv", RenderUserRelations);
        Controls.Add(userrelationsdiv);
        Request.ValidateInput();
    }

    /// <summary>
    /// Replaces the default child rendering with a single branch on type. The output is always
    /// PageStyle followed by either the loader-hiding style alone, for HoverType.None, or a div
    /// with id "hvr" that wraps one item's markup. ScanIssues' client script loads content into
    /// that div.
    /// </summary>
    protected override void RenderChildren(HtmlTextWriter writer)
    {
        // These four settings stop browsers and proxies from caching the fragment, so every hover
        // shows current data.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        Response.Charset = "UTF-8";

        writer.Write(PageStyle);
        // Returns before the "hvr" wrapper is opened, so a None response holds only the two style
        // blocks.
        if (type == HoverType.None)
        {
            writer.Write(HideLoaderStyle);
            return;
        }

        writer.Write("\n<div id=\"hvr\" style=\"background-color:#FFFFFF;\">\n");
        // This is the "not found" case: no data rows and no event object. ScanIssues is excluded
        // because its content is fetched on the client and needs no row. For Ticket, Asset and
        // Event the message names that type; every other type, including HelpdeskUser and Html,
        // says "user".
        if (ItemData.Rows.Count == 0 && ev == null && type != HoverType.ScanIssues)
        {
            string itemName = type == HoverType.Ticket ? "ticket" : type == HoverType.Asset ? "asset" : type == HoverType.Event ? "event" : "user";
            writer.Write("\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\n<tr>\n<td>\n<div style=\"padding:30px\" class=\"rred\">This " + HtmlEncode(itemName) + " does not exist or is deleted.</div>\n</td>\n</tr>\n</table>\n");
        }
        else if (type == HoverType.Asset)
        {
            WriteAsset(writer);
        }
        else if (type == HoverType.User)
        {
            WriteUser(writer);
        }
        else if (type == HoverType.HelpdeskUser)
        {
            WriteHelpdeskUser(writer);
        }
        else if (type == HoverType.Ticket)
        {
            WriteTicket(writer);
        }
        else if (type == HoverType.Event)
        {
            WriteEvent(writer);
        }
        else if (type == HoverType.Html)
        {
            // Html items are the first cell of the first row. That cell is written into this table
            // without HTML encoding, so its text is output as markup.
            writer.Write("\n<table width=\"396\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"margin-left: 10px; margin-bottom:10px\">\n<tr>\n<td  valign=\"middle\">\n");
            writer.Write(ItemData.Rows[0][0]);
            writer.Write("\n</td>\n</tr>\n</table>\n");
        }
        else if (type == HoverType.ScanIssues)
        {
            WriteScanIssues(writer);
        }
        else
        {
            // Any type without its own branch only hides the loader, but unlike None it does so
            // inside the "hvr" div.
            writer.Write(HideLoaderStyle);
        }
        writer.Write("\n</div>\n");
    }

    /// <summary>
    /// Builds a two-cell row: a fixed "Relations:" label cell and an empty cell.
    /// SetRenderMethodDelegate makes that second cell call renderItems instead of rendering child
    /// controls, so the relation list is produced from current data each time the row is rendered.
    /// </summary>
    private static HtmlTableRow BuildRelationsRow(string id, RenderMethod renderItems)
    {
        HtmlTableRow row = new HtmlTableRow();
        row.ID = id;

        HtmlTableCell label = new HtmlTableCell("td");
        label.Width = "74";
        label.Align = "right";
        label.VAlign = "top";
        label.Controls.Add(new LiteralControl("<strong>Relations:</strong>&nbsp;"));
        row.Cells.Add(label);

        HtmlTableCell items = new HtmlTableCell("td");
        items.SetRenderMethodDelegate(renderItems);
        row.Cells.Add(items);
        return row;
    }

    /// <summary>
    /// Render delegate for assetrelationsdiv. It writes one table row per row of dsAssetRelations
    /// inside a div that scrolls past 83px. Relations with isuser "1" get their last two cells from
    /// WriteUserRelation; all others link to the other asset by otherassetid.
    /// </summary>
    private void RenderAssetRelations(HtmlTextWriter w, Control container)
    {
        string prefix = General.PathPrefix();
        w.Write("\n<div style=\"max-height: 83px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\n<table>\n");
        foreach (DataRow relation in dsAssetRelations.Rows)
        {
            // Greyed is compared as a string, so only "1" adds the greyRelation class; 0 or DBNull
            // leave the row unstyled. The row's title tooltip is the relation's Comments.
            w.Write("<tr title=\"" + HtmlEncode(relation["Comments"]) + "\" " + (relation["Greyed"].ToString() == "1" ? "class=\"greyRelation\"" : "") + ">\n");
            w.Write("<td><img alt=\"\" src=\"" + prefix + "images/" + UrlEncode(relation["iconType"].ToString()) + "\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\n");
            w.Write("<td style=\"white-space: nowrap;\">" + HtmlEncode(relation["Type"]) + "</td>\n");
            if (relation["isuser"].ToString() == "1")
            {
                WriteUserRelation(w, relation, prefix);
            }
            else
            {
                w.Write("<td><img alt=\"\" src=\"" + prefix + "images/" + relation["icon"] + "\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\n");
                w.Write("<td>\n<a title=\"" + HtmlEncode(relation["assetname"]) + "\" href=\"" + prefix + "asset.aspx?assetid=" + HtmlEncode(relation["otherassetid"]) + "\">" + HtmlEncode(relation["assetname"]) + "</a>\n</td>\n");
            }
            w.Write("</tr>\n");
        }
        w.Write("</table>\n</div>\n");
    }

    /// <summary>
    /// Writes the icon cell and the link cell for a relation whose other side is a user, picking
    /// the first match in this order. A non-empty Ou gives an OU report link; an AdObjectId gives a
    /// group report link labeled AdGroupName; IsLocalUser "1" gives a user page link. Anything else
    /// gives a user page link labeled assetname, or "Built-in Admin".
    /// </summary>
    private void WriteUserRelation(HtmlTextWriter w, DataRow relation, string prefix)
    {
        string ou = relation["Ou"].ToString();
        if (!string.IsNullOrEmpty(ou))
        {
            w.Write("<td>\n<img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top: 2px\" src=\"" + prefix + "images/ou.gif\" />\n</td>\n");
            w.Write("<td>\n<div class=\"relationSelectionLink\">\n<a href=\"" + prefix + "Report/report.aspx?det=web50findusersbyOU&title=" + UrlEncode(ou) + "&@OU=" + UrlEncode(ou) + "\" title=\"" + HtmlEncode(ou) + "\">" + HtmlEncode(ou) + "</a>\n</div>\n</td>\n");
        }
        else if (!string.IsNullOrEmpty(relation["AdObjectId"].ToString()))
        {
            w.Write("<td>\n<img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top: 2px\" src=\"" + prefix + "images/user2.png\" />\n</td>\n");
            w.Write("<td>\n<div class=\"relationSelectionLink\">\n<a href=\"" + prefix + "Report/report.aspx?det=web50usersbyadgroup&title=" + UrlEncode(relation["AdGroupName"].ToString()) + "&@id=" + HtmlEncode(relation["AdObjectId"]) + "\" title=\"" + HtmlEncode(relation["AdGroupName"]) + "\">" + HtmlEncode(relation["AdGroupName"]) + "</a>\n</div>\n</td>\n");
        }
        else if (relation["IsLocalUser"].ToString() == "1")
        {
            // The label is domain, backslash, name, cut to 20 characters plus "..." when it is
            // longer than 22. "CORPORATE\administrator" has 23 characters and shows as
            // "CORPORATE\administra...", while a 22-character label is shown whole.
            string fullName = relation["udom"] + "\\" + relation["uname"];
            w.Write("<td>\n<img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top: 2px\" src=\"" + prefix + "images/user.png\" />\n</td>\n");
            w.Write("<td>\n<div class=\"relationSelectionLink\">\n<a style=\"color: #0084B4;\" href=\"" + prefix + "user.aspx?username=" + HtmlEncode(relation["uname"]) + "&amp;userdomain=" + HtmlEncode(relation["udom"]) + "\">" + HtmlEncode(fullName.Length > 22 ? fullName.Substring(0, 20) + "..." : fullName) + "</a>\n</div>\n</td>\n");
        }
        else
        {
            w.Write("<td><img alt=\"\" src=\"" + prefix + "images/users.png\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\n<td>\n");
            // The built-in admin identity has no user page, so it is shown as plain text instead
            // of a link.
            if (!IsBuiltInAdmin(relation["udom"].ToString(), relation["uname"].ToString()))
            {
                w.Write("<a title=\"" + HtmlEncode(relation["assetname"]) + "\" style=\"color: #0084B4;\" href=\"" + prefix + "user.aspx?username=" + UrlEncode(relation["uname"].ToString()) + "&amp;userdomain=" + UrlEncode(relation["udom"].ToString()) + "\">" + HtmlEncode(relation["assetname"].ToString()) + "</a>\n");
            }
            else
            {
                w.Write("<span>Built-in Admin</span>\n");
            }
            w.Write("</td>\n");
        }
    }

    /// <summary>
    /// Render delegate for userrelationsdiv. It writes one row per AssetUserRelation with the
    /// relation type's icon and name, the asset type icon, and a link to the asset, inside a div
    /// that scrolls past 80px. "Greyed == true" adds greyRelation only when Greyed is exactly true.
    /// </summary>
    private void RenderUserRelations(HtmlTextWriter w, Control container)
    {
        string prefix = General.PathPrefix();
        w.Write("\n<div style=\"max-height: 80px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\n<table>\n");
        foreach (AssetUserRelation relation in AssetUserRelations)
        {
            w.Write("<tr title=\"" + HtmlEncode(relation.Comments) + "\" " + (relation.Greyed == true ? "class=\"greyRelation\"" : "") + ">\n");
            w.Write("<td><img alt=\"\" src=\"" + prefix + "images/" + HtmlEncode(relation.Type.RelationTypeIcon16) + "\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\n");
            w.Write("<td style=\"white-space: nowrap;\">" + HtmlEncode(relation.Type.Name) + "</td>\n");
            w.Write("<td><img alt=\"\" src=\"" + prefix + "images/" + HtmlEncode(relation.AssetTypeIcon16) + "\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\n");
            w.Write("<td>\n<a title=\"" + HtmlEncode(relation.AssetName) + "\" href=\"" + prefix + "asset.aspx?assetid=" + HtmlEncode(relation.AssetId) + "\">" + HtmlEncode(relation.AssetName) + "</a>\n</td>\n</tr>\n");
        }
        w.Write("</table>\n</div>\n");
    }

    /// <summary>
    /// Writes the asset popup in three blocks. First a header with the picture or type icon, the
    /// name, state and AD status, and the address line. Then a details table whose rows come from
    /// the helpers in a fixed order, ending with the relations row. Last, a grid of MenuItems
    /// links. Request["comp"] is the asset id for the edit link and the picture.
    /// </summary>
    private void WriteAsset(HtmlTextWriter w)
    {
        string prefix = General.PathPrefix();
        DataRow row = ItemData.Rows[0];
        // The cast needs an int column. Type -1 gets the computer icon logic and the "IP - Domain
        // - Description" line. Type 66 opens Map.aspx for editing, gets the child count text, and
        // has no IP Location row and a "Last changed" label.
        int assetType = (int)row["assettype"];

        if (LS.User.Current().IsInRole(Permission.Edit))
        {
            string editPage = row["Assettype"].ToString() == "66" ? "Map.aspx" : "editasset.aspx";
            // Only users with the Edit permission see the edit link. The id is URL-encoded because
            // it comes straight from the request.
            w.Write(EditLinkStart + prefix + editPage + "?assetid=" + UrlEncode(Request["comp"]) + "\">" + Strings.UCaseFirst(Translate("edit")) + "</a>\n");
        }

        w.Write("\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\n<tr>\n<td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\n<tr>\n");
        // int.Parse throws on a missing or non-numeric comp value. Only the parsed number is used
        // in the picture path, which is asset id plus ".jpg" under ~/assetpictures.
        int pictureAssetId = int.Parse(Request["comp"]);
        if (File.Exists(Server.MapPath("~/assetpictures/\\" + pictureAssetId) + ".jpg"))
        {
            w.Write("<td width=\"52\"><img src=\"" + prefix + "Thumbnail.aspx?assetid=" + HtmlEncode(UrlEncode(Request["comp"])) + "&size=100");
            // A per-application map from asset id to an image version number. When an entry
            // exists, the version is appended to the thumbnail URL so that changing the picture
            // changes the URL.
            Dictionary<int, int> thumbnailVersions = Application["AssetThumbnailVersions"] as Dictionary<int, int>;
            if (thumbnailVersions != null && thumbnailVersions.ContainsKey(pictureAssetId))
            {
                Response.Write("&imageversion=" + thumbnailVersions[pictureAssetId]);
            }
            w.Write("\" alt=\"\"  hspace=\"6\" class=\"picbox\" width=\"100\" height=\"100\"/></td>\n");
        }
        else
        {
            w.Write("<td width=\"52\" ><img width=\"50\" height=\"50\" src=\"" + prefix + "images/");
            // For type -1 the icon reflects state: state not "1" gives the grey icon; otherwise a
            // non-empty OS gives the normal icon; otherwise the "nok" icon.
            if (assetType == -1)
            {
                if (row["state"].ToString() != "1")
                    w.Write("computerbiggr.png");
                else if (row["OS"].ToString() != "")
                    w.Write("computerbig.png");
                else
                    w.Write("computerbignok.png");
            }
            else
            {
                w.Write(HtmlEncode(row["AssettypeIcon48"].ToString()));
            }
            w.Write("\" alt=\"\" hspace=\"14\" " + (assetType != -1 ? "vspace=\"3\"" : "vspace=\"2\"") + " /></td>\n");
        }

        w.Write("<td><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\n<tr>\n<td class=\"lijntje\"><span class=\"bigt\" >\n");
        string fqdn = row["fqdn"].ToString();
        // When fqdn is set, it is split at the first dot Strings.InStr finds, which returns -1
        // when there is none. The part before the dot is shown normally and the rest in small grey
        // type. Without a dot the whole fqdn is shown, and an empty fqdn falls back to Assetname.
        if (fqdn != "")
        {
            int dot = Strings.InStr(fqdn, ".");
            if (dot != -1)
                w.Write(HtmlEncode(Strings.Left(fqdn, dot)) + "<font color=\"#999999\" size=\"1\">" + HtmlEncode(Strings.Mid(fqdn, dot)) + "</font>\n");
            else
                w.Write(HtmlEncode(fqdn) + "\n");
        }
        else
        {
            w.Write(HtmlEncode(row["Assetname"].ToString()) + "\n");
        }
        w.Write("</span>\n");
        // Any state other than "1" appends the state name in red after the asset name.
        if (row["state"].ToString() != "1")
        {
            w.Write(" - <span style=\"color: red\">" + HtmlEncode(row["Statename"].ToString()) + "</span>\n");
        }
        // Convert.ToString turns DBNull into "", which skips the check. bool.Parse accepts only
        // "True" or "False" in any case and throws on other text. Only an explicit false writes
        // "Disabled in AD".
        string adEnabled = Convert.ToString(row["IsAssetADEnabled"]);
        if (!string.IsNullOrEmpty(adEnabled) && !bool.Parse(adEnabled))
        {
            w.Write(" - <span style=\"color: red\">Disabled in AD</span>\n");
        }
        w.Write("</td>\n</tr>\n<tr>\n<td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\n");
        if (assetType != -1)
        {
            if (assetType == 66)
            {
                w.Write(HtmlEncode(children) + "&nbsp; assets in location \n");
            }
            w.Write(HtmlEncode(row["IP Address"]) + "\n");
            // The MAC follows the IP address. The " - " separator is written only when both values
            // are present.
            if (row["mac"].ToString() != "")
            {
                if (row["IP Address"].ToString() != "")
                {
                    w.Write("\n-\n");
                }
                w.Write(HtmlEncode(row["mac"]) + "\n");
            }
        }
        else
        {
            w.Write(HtmlEncode(row["IP Address"]) + " - " + HtmlEncode(row["Domain"].ToString()) + "\n");
            if (row["Description"].ToString() != "")
            {
                w.Write(" - <span style=\"word-wrap:break-word; width: 250px;\">" + HtmlEncode(row["Description"].ToString()) + "</span>\n");
            }
        }
        w.Write("</td>\n</tr>\n</table></td>\n</tr>\n</table></td>\n</tr>\n<tr>\n<td valign=\"top\" class=\"stippel\"><div class=\"mcontentpc\">\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\n");

        string typeName = row["assettypename"].ToString();
        // The asset type row always appears. It links to a report of all assets of this type, with
        // the type name in the report title and the numeric type as @devicetype.
        w.Write(DetailRowStart("Asset Type") + "<img src=\"" + prefix + "images/" + UrlEncode(row["AssettypeIcon16"].ToString()) + "\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> "
            + ReportLink("Web50getdevicebytype&title=All%20" + UrlEncode(typeName) + "%20assets&@devicetype=" + UrlEncode(row["assettype"].ToString()), HtmlEncode(typeName)) + DetailRowEnd);

        // These three helpers add their rows right after Asset Type and before Domain. Each one
        // writes nothing when its columns are empty.
        WriteOperatingSystem(w, row, assetType);
        WriteMobileOperatingSystem(w, row, assetType);
        WriteVirtualization(w, row);

        if (row["domain"].ToString() != "")
        {
            string domain = row["domain"].ToString();
            w.Write(DetailRowStart("Domain") + "\n" + SmallIcon("domain.gif") + ReportLink("Web50getdomain&@domain=" + UrlEncode(domain) + "&title=Computers%20in%20" + UrlEncode(domain), HtmlEncode(domain)) + "\n" + DetailRowEnd);
        }
        // Skipped for type 66 and for assets with no IP address. An empty iplocation still writes
        // the row, with the link text "Unknown".
        if (row["Assettype"].ToString() != "66" && row["IP Address"].ToString() != "")
        {
            string ipLocation = row["iplocation"].ToString();
            w.Write(DetailRowStart("IP Location") + "\n" + SmallIcon("network.gif")
                + ReportLink("web50get1IPlocation&amp;@iplocation=" + UrlEncode(ipLocation) + "&amp;title=IP Location " + UrlEncode(ipLocation), "\n" + (string.IsNullOrEmpty(ipLocation) ? "Unknown" : HtmlEncode(ipLocation)) + "\n") + "\n" + DetailRowEnd);
        }
        if (row["Manufacturer"].ToString() != "")
        {
            string manufacturer = row["Manufacturer"].ToString();
            w.Write(DetailRowStart("Manufacturer") + "\n" + SmallIcon("vendor.png") + ReportLink("web50getbymanufacturer&title=Assets%20from%20" + UrlEncode(manufacturer) + "&@manufacturer=" + UrlEncode(manufacturer), HtmlEncode(manufacturer)) + "\n" + DetailRowEnd);
        }
        if (row["Model"].ToString() != "")
        {
            string model = row["Model"].ToString();
            w.Write(DetailRowStart("Model") + "\n" + SmallIcon("modeloverview.png") + ReportLink("web50findbymodel&title=Model%20" + UrlEncode(model) + "&@model=" + UrlEncode(model), HtmlEncode(model)) + "\n" + DetailRowEnd);
        }

        WriteChromeOs(w, row);
        WriteLastUser(w, row);

        // The DBNull check relies on DBNull.ToString() being "", so the DateTime cast runs only
        // when the column holds a value. The user's DateTimeFormat sets the display.
        if (!string.IsNullOrEmpty(row["first seen"].ToString()))
        {
            w.Write(DetailRowStart("Created at") + ((DateTime)row["first seen"]).ToString(LS.User.Current().DateTimeFormat) + DetailRowEnd);
        }
        if (!string.IsNullOrEmpty(row["lastseen"].ToString()))
        {
            w.Write("\n<tr>\n");
            if (row["Assettype"].ToString() != "66")
                w.Write("<td width=\"130\" align=\"right\" valign=\"top\"><strong>Last successful scan:</strong>&nbsp;</td>\n");
            else
                w.Write("<td width=\"74\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Last changed:</strong>&nbsp;</td>\n");
            w.Write("<td class=\"stippel\">" + ((DateTime)row["lastseen"]).ToString(LS.User.Current().DateTimeFormat) + DetailRowEnd);
        }
        string lastTried = row["Lasttried"].ToString();
        string lastSeen = row["lastseen"].ToString();
        // The red "Last scan attempt" row appears only when Lasttried is set and differs from
        // lastseen, and either there is no lastseen or Lasttried is later. If Lasttried is two
        // hours after lastseen the row appears; if it is earlier, it does not.
        if (lastTried != lastSeen && lastTried != "" && (lastSeen == "" || (DateTime)row["Lasttried"] > (DateTime)row["lastseen"]))
        {
            w.Write("\n<tr>\n<td width=\"130\" align=\"right\" valign=\"top\"><strong>Last scan attempt:</strong>&nbsp;</td>\n<td align=\"left\" class=\"stippel\"><span class=\"rred\">"
                + ((DateTime)row["Lasttried"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss") + "</span>" + DetailRowEnd);
        }

        // Writes the relations row here, as the last row of the details table. This is the only
        // place assetrelationsdiv appears in asset output.
        assetrelationsdiv.RenderControl(w);

        w.Write("\n</table>\n\n</div></td>\n</tr>\n<tr>\n<td height=\"30\" valign=\"top\" >\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\n<tr>\n<td>\n<table border=\"0\" cellpadding=\"1\" cellspacing=\"2\" style=\"width: 100%;\">\n<tr>\n");
        // Lays the menu out five links per table row, or four per row when there are 6 to 8 or 11
        // to 12 links. Reaching the limit closes the table and starts a new one with a dotted top
        // border. For example, 7 links give rows of 4 and 3, 9 give 5 and 4, 12 give 4, 4 and 4,
        // and 13 give 5, 5 and 3.
        int column = 0;
        foreach (AssetMenuItem item in MenuItems)
        {
            bool wrapAtFour = (MenuItems.Count > 5 && MenuItems.Count < 9) || (MenuItems.Count > 10 && MenuItems.Count < 13);
            if (column == 5 || (wrapAtFour && column == 4))
            {
                column = 0;
                w.Write("</tr></table><table style=\"border-top: 1px dotted #e1e1e1; width: 100%;\" cellpadding=\"1\" cellspacing=\"2\"><tr>\n");
            }
            // Each link cell except the first in a row gets the lef2 class, which sets it apart
            // from its left neighbor.
            w.Write("<td width=\"70\" align=\"center\" " + (column > 0 ? "class=\"lef2\"" : "") + ">\n");
            // item.Link is written into href as it is. Links marked IsHighlightedLink are shown in
            // orange.
            w.Write("<a href=\"" + item.Link + "\" " + (item.IsHighlightedLink ? "style=\"color: #f88f00;\"" : "") + ">\n");
            w.Write("<img src=\"" + prefix + "images/" + HtmlEncode(item.Image) + "\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />\n" + HtmlEncode(item.Title) + "\n</a>\n</td>\n");
            column++;
        }
        w.Write("</tr>\n</table>\n</td>\n</tr>\n</table>\n</td>\n</tr>\n</table>\n");
    }

    /// <summary>
    /// Writes up to five rows. The first is a plain OS row when OS is set, OSRelease is empty and
    /// the type is not 84. The others are a row from SystemVersion, Build and Version rows that
    /// link to reports when Sortorder allows, and a row from OSRelease. Each row depends only on
    /// its own columns, so several OS rows can appear together.
    /// </summary>
    private void WriteOperatingSystem(HtmlTextWriter w, DataRow row, int assetType)
    {
        string prefix = General.PathPrefix();
        string os = row["OS"].ToString();
        if (os != "" && row["OSRelease"].ToString() == "" && assetType != 84)
        {
            // The icon is osLinux.png unless the OS name contains "windows" in any case, which
            // uses WinBuildIcon.
            string osIcon = !os.ToLowerInvariant().Contains("windows") ? "osLinux.png" : WinBuildIcon;
            // Removes the trademark markers and the vendor word listed here, then trims, so the
            // row shows a shorter OS name.
            string osName = Strings.Trim(Strings.Replace(Strings.Replace(Strings.Replace(Strings.Replace(Strings.Replace(os, "(R)", ""), "(TM)", ""), "Â®", ""), "â„¢", ""), "microsoft", ""));
            w.Write(DetailRowStart("OS") + "\n<img src=\"" + prefix + "images/" + HtmlEncode(osIcon) + "\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\n<span>\n" + HtmlEncode(osName) + "\n");
            // Appends "(x64)" when systemtype starts with "x64" in any case.
            if (Strings.LCase(Strings.Left(row["systemtype"].ToString(), 3)) == "x64")
            {
                w.Write("(x64)\n");
            }
            string servicePack = row["SP"].ToString();
            // "0" and empty mean no service pack; "2" is shown as "SP2".
            if (servicePack != "0" && servicePack != "")
            {
                w.Write("SP" + HtmlEncode(servicePack) + "\n");
            }
            w.Write("</span>\n" + DetailRowEnd);
        }
        if (row["SystemVersion"].ToString() != "")
        {
            w.Write(DetailRowStart("OS") + "\n<img src=\"" + prefix + "images/" + UrlEncode(row["AssettypeIcon16"].ToString()) + "\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\n<span>" + HtmlEncode(row["SystemVersion"].ToString()) + "</span>\n" + DetailRowEnd);
        }
        // The Build and Version rows need a non-empty Sortorder that is not 99 and is greater than
        // 17. So 18 shows them, while 17 and 99 do not. The cast needs an int column.
        if (row["Sortorder"].ToString() != "" && (int)row["Sortorder"] != 99 && (int)row["Sortorder"] > 17)
        {
            string osName = row["OSName"].ToString();
            string build = row["Build"].ToString();
            string version = row["Version"].ToString();
            // The Build row needs both the build and the OS name, because the report filters on
            // both.
            if (build != "" && osName != "")
            {
                w.Write("\n<tr>\n<td align=\"right\" valign=\"top\"><strong>Build:</strong>&nbsp;</td>\n<td align=\"left\" class=\"stippel\">\n<img src=\"" + prefix + "images/" + WinBuildIcon + "\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\n"
                    + ReportLink("Web50GetOSBuild&amp;title=" + UrlEncode(osName) + "%20computers%20with%20build%20" + UrlEncode(build) + "&amp;@OS=" + UrlEncode(osName) + "&amp;@build=" + UrlEncode(build), "\n" + HtmlEncode(build) + "\n") + "\n" + DetailRowEnd);
            }
            if (version != "")
            {
                w.Write("\n<tr>\n<td align=\"right\" valign=\"top\"><strong>Version:</strong>&nbsp;</td>\n<td align=\"left\" class=\"stippel\">\n<img src=\"" + prefix + "images/" + WinBuildIcon + "\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\n"
                    + ReportLink("Web50GetOSVersion&amp;title=" + UrlEncode(osName) + "%20computers%20with%20OS%20version%20" + UrlEncode(version) + "&amp;@OS=" + UrlEncode(osName) + "&amp;@version=" + UrlEncode(version), "\n" + HtmlEncode(version) + "\n") + "\n" + DetailRowEnd);
            }
        }
        // The regex removes each backslash together with the character after it, so a stored value
        // like "abc\xdef" is shown as "abcdef".
        if (row["OSRelease"].ToString() != "")
        {
            w.Write(DetailRowStart("OS") + "\n<img src=\"" + prefix + "images/" + UrlEncode(row["AssettypeIcon16"].ToString()) + "\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\n<span>"
                + HtmlEncode(Regex.Replace(row["OSRelease"].ToString(), "\\\\.", "")) + "</span>\n" + DetailRowEnd);
        }
    }

    /// <summary>
    /// Writes mobile OS rows. Type 200 gets an OS name row from AndroidOsName and types accepted by
    /// IsAppleType get one from IosName. Any type with a MobileOsVersion gets a version row that
    /// links to a report chosen by type.
    /// </summary>
    private void WriteMobileOperatingSystem(HtmlTextWriter w, DataRow row, int assetType)
    {
        if (assetType == 200 && !string.IsNullOrEmpty(row["AndroidOsName"].ToString()))
        {
            string androidName = row["AndroidOsName"].ToString();
            WriteMobileRow(w, "OS", ReportLink("Web50FindAndroidOsName&amp;@osname=" + UrlEncode(androidName) + "&amp;title=Os%20name%20report%20for%20" + UrlEncode(androidName), HtmlEncode(androidName)));
        }
        if (IsAppleType(assetType) && !string.IsNullOrEmpty(row["IosName"].ToString()))
        {
            string iosName = row["IosName"].ToString();
            WriteMobileRow(w, "OS", ReportLink("Web50FindIosName&amp;@osname=" + UrlEncode(iosName) + "&amp;title=Os%20name%20report%20for%20" + UrlEncode(iosName), HtmlEncode(iosName)));
        }
        string version = row["MobileOsVersion"].ToString();
        if (!string.IsNullOrEmpty(version))
        {
            // Types 200, 91, 201 and those matched by IsAppleType get a report link. Any other
            // type with a version gets a plain encoded version with no link.
            string report = null;
            if (assetType == 200)
            {
                string androidName = UrlEncode(row["AndroidOsName"].ToString());
                report = "Web50FindAndroidOsVersion&amp;@osname=" + androidName + "&amp;@osversion=" + UrlEncode(version) + "&amp;title=Os%20name%20report%20for%20" + androidName + "%20with%20version%20" + UrlEncode(version);
            }
            else if (IsAppleType(assetType))
            {
                report = "Web50FindIosVersion&amp;@osversion=" + UrlEncode(version) + "&amp;@assettype=" + UrlEncode(row["assettype"].ToString()) + "&amp;title=Os%20name%20report%20for%20" + UrlEncode(row["IosName"].ToString()) + "%20with%20version%20" + UrlEncode(version);
            }
            else if (assetType == 91)
            {
                report = "Web50FindWindowsPhoneOSVersion&amp;@osversion=" + UrlEncode(version) + "&amp;title=Windows%20Phone%20with%20version%20" + UrlEncode(version);
            }
            else if (assetType == 201)
            {
                report = "Web50FindCellPhoneOSVersion&amp;@osversion=" + UrlEncode(version) + "&amp;title=Cell%20phone%20with%20version%20" + UrlEncode(version);
            }
            WriteMobileRow(w, "OS version", report != null ? ReportLink(report, HtmlEncode(version)) : HtmlEncode(version));
        }
    }

    /// <summary>
    /// Writes a mobile row with the label as given and the content as given, so callers must encode
    /// both. Without feature access the value cell holds the gated "not scanned" link instead of
    /// the icon and content.
    /// </summary>
    private void WriteMobileRow(HtmlTextWriter w, string label, string content)
    {
        w.Write("\n<tr>\n<td width=\"90\" align=\"right\" valign=\"top\" style=\"white-space: nowrap\"><strong>" + label + ":</strong></td>\n");
        if (License.HasAccessToFeatures())
        {
            w.Write("<td align=\"left\" class=\"stippel\">\n<img align=\"absbottom\" alt=\"\" height=\"16\" width=\"16\" src=\"" + General.PathPrefix() + "images/" + HtmlEncode(MobileOsImage) + "\"/>\n" + content + "\n</td>\n");
        }
        else
        {
            w.Write("<td>\n" + NotScannedLink(MobileUpsellUrl) + "\n</td>\n");
        }
        w.Write("</tr>\n");
    }

    /// <summary>
    /// Writes virtualization rows, each only when its name or id column is non-empty. Pool,
    /// XenServer and VCenter link to the related asset, or to the gated link without feature
    /// access. The Host row shows the raw id or the gated link. The ESXi row always links. Hyper-V
    /// hosts come from the HyperVGuests list.
    /// </summary>
    private void WriteVirtualization(HtmlTextWriter w, DataRow row)
    {
        if (row["PoolName"].ToString() != "")
        {
            w.Write(DetailRowStart("Pool") + "\n" + SmallIcon("XENServer_Pool16.png")
                + GatedAssetLink(VirtualUpsellUrl, row["PoolAssetID"], row["PoolName"].ToString()) + "\n" + DetailRowEnd);
        }
        if (row["HostName"].ToString() != "")
        {
            w.Write(DetailRowStart("XenServer") + "\n" + SmallIcon("XENServer_Host16.png")
                + GatedAssetLink(VirtualUpsellUrl, row["HostAssetID"], row["HostName"].ToString()) + "\n" + DetailRowEnd);
        }
        if (row["HostId"].ToString() != "")
        {
            w.Write(DetailRowStart("Host") + "\n" + SmallIcon("Host1_16.png")
                + (License.HasAccessToFeatures() ? HtmlEncode(row["HostId"].ToString()) : NotScannedLink(CloudUpsellUrl)) + "\n" + DetailRowEnd);
        }
        if (row["esxihostname"].ToString() != "")
        {
            w.Write(DetailRowStart("ESXi server") + "\n" + SmallIcon("vmware16.png")
                + AssetLink(row["esxihostassetid"], row["esxihostname"].ToString()) + "\n" + DetailRowEnd);
        }
        if (row["vcentername"].ToString() != "")
        {
            w.Write(DetailRowStart("VCenter") + "\n" + SmallIcon("vcenter16.png")
                + GatedAssetLink(VirtualUpsellUrl, row["vcenterassetid"], row["vcentername"].ToString()) + "\n" + DetailRowEnd);
        }
        if (HyperVGuests != null && HyperVGuests.Count > 0)
        {
            // The label reads "hosts" when the list has more than one entry.
            w.Write("\n<tr>\n<td width=\"86\" align=\"right\" valign=\"top\"><strong>Hyper-V host" + (HyperVGuests.Count > 1 ? "s" : "") + ":</strong>&nbsp;</td>\n<td class=\"stippel\">\n");
            for (int index = 0; index < HyperVGuests.Count; index++)
            {
                w.Write("<div style=\"margin-bottom: 2px;\">\n" + SmallIcon("windows16.png"));
                w.Write("<a href=\"" + General.PathPrefix() + "asset.aspx?AssetID=" + HtmlEncode(HyperVGuests[index].AssetId) + "\" style=\"margin-bottom: 2px;\">" + HtmlEncode(HyperVGuests[index].HostName) + "</a>\n");
                // Entries are joined with ",</br>"; the last one gets no separator.
                w.Write((index < HyperVGuests.Count - 1 ? ",</br>" : "") + "\n</div>\n");
            }
            w.Write(DetailRowEnd);
        }
    }

    /// <summary>
    /// Writes nothing when ChromeOs is null. The version and OU values are HTML-encoded once and
    /// reused in both the report URL and the link text. The "Last user" row here is written only
    /// when the row's Username is empty, so it never duplicates the row WriteLastUser writes for a
    /// non-empty Username.
    /// </summary>
    private void WriteChromeOs(HtmlTextWriter w, DataRow row)
    {
        if (ChromeOs == null)
        {
            return;
        }
        string prefix = General.PathPrefix();
        if (!string.IsNullOrEmpty(ChromeOs.OsVersion))
        {
            string version = HtmlEncode(ChromeOs.OsVersion);
            w.Write(DetailRowStart("OS Version") + "\n" + SmallIcon("cellphone16.png")
                + ReportLink("web50getbychromeososversion&title=All%20Chrome%20OS%20assets%20with%20OS%20version%20" + version + "&@version=" + version, version) + "\n" + DetailRowEnd);
        }
        if (!string.IsNullOrEmpty(ChromeOs.OrgUnitPath))
        {
            string orgUnit = HtmlEncode(ChromeOs.OrgUnitPath);
            w.Write(DetailRowStart("OU") + "\n" + SmallIcon("activedirectory.png")
                + ReportLink("web50getbychromeosou&title=" + orgUnit + "&@ou=" + orgUnit, orgUnit) + "\n" + DetailRowEnd);
        }
        if (string.IsNullOrEmpty(row["Username"].ToString()) && ChromeOsLastUser != null)
        {
            w.Write(DetailRowStart("Last user") + "\n");
            string domain = ChromeOsLastUser.Userdomain;
            string name = ChromeOsLastUser.Username;
            // A domain and name together allow an avatar and a link to the user page, with a rel
            // value that opens a user hover. Without them the row shows a generic icon and the
            // email address.
            if (!string.IsNullOrEmpty(domain) && !string.IsNullOrEmpty(name))
            {
                w.Write("<img src=\"Thumbnail.aspx?user=" + UrlEncode(name) + "&amp;domain=" + UrlEncode(domain) + "&amp;size=16" + HelpdeskActions.GetUserImageVersion("", domain, name)
                    + "\" alt=\"\" border=\"0\" class=\"avatar\" style=\"border: 0px;\" align=\"absbottom\" width=\"16\" height=\"16\"/>\n");
                w.Write("<a href=\"" + prefix + "user.aspx?username=" + UrlEncode(name) + "&amp;userdomain=" + UrlEncode(domain) + "\" class=\"popup\" rel=\"u||" + UrlEncode(domain) + "||" + UrlEncode(name) + "\" style=\"color: #0084B4;\">\n");
                // Falls back to domain\name when there is no display name.
                if (ChromeOsLastUser.Displayname != "")
                    w.Write(HtmlEncode(ChromeOsLastUser.Displayname) + "\n");
                else
                    w.Write(HtmlEncode(domain) + "\\" + HtmlEncode(name) + "\n");
                w.Write("</a>\n");
            }
            else
            {
                w.Write("<img src=\"" + prefix + "images/user.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\n" + HtmlEncode(ChromeOsLastUser.Email) + "\n");
            }
            w.Write(DetailRowEnd);
        }
    }

    /// <summary>
    /// Writes the "Last user" row from the asset row. A non-empty Username gives an avatar plus a
    /// user link, or "Built-in Admin". An empty Username with a Displayname gives only an avatar
    /// looked up by display name and the name as text. When both are empty, no row is written.
    /// </summary>
    private void WriteLastUser(HtmlTextWriter w, DataRow row)
    {
        string prefix = General.PathPrefix();
        string name = row["Username"].ToString();
        string domain = row["userdomain"].ToString();
        string displayName = row["Displayname"].ToString();
        if (name != "")
        {
            w.Write("\n<tr>\n<td width=\"74\" align=\"right\" valign=\"top\"><strong>Last user:&nbsp;</strong></td>\n<td class=\"stippel\">\n");
            w.Write("<img class=\"rimage avatar\" width=\"16\" border=\"0\" height=\"16\" align=\"absbottom\" style=\"border: 0px;\" alt=\"\" src=\"" + prefix + "Thumbnail.aspx?user=" + UrlEncode(name) + "&domain=" + UrlEncode(domain) + "&size=16"
                + HelpdeskActions.GetUserImageVersion("", domain, row["username"].ToString()) + "\">&nbsp;\n");
            if (!IsBuiltInAdmin(domain, name))
            {
                w.Write("<a href=\"" + prefix + "user.aspx?username=" + UrlEncode(name) + "&amp;userdomain=" + UrlEncode(domain) + "\">\n");
                if (displayName != "")
                    w.Write(HtmlEncode(displayName) + "\n");
                else
                    w.Write(HtmlEncode(row["Userdomain"].ToString()) + "\\" + HtmlEncode(name) + "\n");
                w.Write("</a>\n");
            }
            else
            {
                w.Write("<span>Built-in Admin</span>\n");
            }
            w.Write(DetailRowEnd);
        }
        else if (displayName != "")
        {
            w.Write("\n<tr>\n<td width=\"74\" align=\"right\" valign=\"top\"><strong>Last user:&nbsp;</strong></td>\n<td class=\"stippel\">\n");
            w.Write("<img class=\"rimage avatar\" src=\"Thumbnail.aspx?user=" + UrlEncode(displayName) + "&amp;size=16" + HelpdeskActions.GetUserImageVersion("", "", displayName)
                + "\" alt=\"\" width=\"16\" border=\"0\" height=\"16\" align=\"absbottom\" style=\"border: 0px;\"/>\n" + HtmlEncode(row["Displayname"]) + "\n" + DetailRowEnd);
        }
    }

    /// <summary>
    /// Writes the user popup. It checks website access first, then writes the thumbnail refresh
    /// script, an optional edit link, the header with avatar and name, detail rows, the relations
    /// row and, for users stored in the database, the data tabs. userQuery is built once and shared
    /// by the edit link, avatar link and tabs.
    /// </summary>
    private void WriteUser(HtmlTextWriter w)
    {
        General.CheckWebsiteAccess();
        string prefix = General.PathPrefix();
        DataRow row = ItemData.Rows[0];
        string domain = row["Userdomain"].ToString();
        string name = row["Username"].ToString();
        bool builtInAdmin = IsBuiltInAdmin(domain, name);
        string userQuery = "username=" + UrlEncode(name) + "&userdomain=" + UrlEncode(domain);

        w.Write(ThumbnailRefreshScript);
        if (LS.User.Current().IsInRole(Permission.Edit))
        {
            // The edit link goes to the directory user editor when domain and name are both
            // present and this is not the built-in admin. Otherwise it goes to the helpdesk user
            // editor when UserID is set; with neither, no edit link is written.
            if (!builtInAdmin && !string.IsNullOrWhiteSpace(domain) && !string.IsNullOrWhiteSpace(name))
            {
                w.Write(EditLinkStart + prefix + "user.aspx?" + userQuery + "&edit=1\">edit</a>\n");
            }
            else if (!string.IsNullOrEmpty(row["UserID"].ToString()))
            {
                w.Write(EditLinkStart + prefix + "hduser.aspx?uid=" + UrlEncode(row["UserID"].ToString()) + "&edit=1\">edit</a>\n");
            }
        }

        w.Write("\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\n<tr>\n<td height=\"50\" valign=\"top\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\n<tr>\n<td width=\"70\" style=\"white-space: wrap; word-break: break-all;\">\n");
        // The built-in admin gets a text label instead of an avatar linked to a user page.
        if (!builtInAdmin)
        {
            w.Write("<a href=\"" + prefix + "user.aspx?" + userQuery + "\">\n");
            w.Write("<img id=\"hoverassetthumbnail\" class=\"avatar\" src=\"" + prefix + "Thumbnail.aspx?user=" + UrlEncode(name) + "&amp;domain=" + UrlEncode(domain) + "&amp;name=" + UrlEncode(row["Displayname"].ToString())
                + "&amp;size=80" + HelpdeskActions.GetUserImageVersion("", domain, name) + "\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\"  vspace=\"6\"/>\n</a>\n");
        }
        else
        {
            w.Write("<span>Built-in Admin</span>\n");
        }
        w.Write("</td>\n<td>\n<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\n<tr>\n<td class=\"lijntje\">\n<span class=\"bigt\"  style=\"word-wrap:break-word; width: 275px;\">\n");
        string displayName = row["Displayname"].ToString();
        w.Write(HtmlEncode(string.IsNullOrEmpty(displayName) ? row["Userdomain"] + "\\" + row["Username"] : displayName) + "\n</span>\n");
        // Only the exact value "0" writes "Disabled in AD"; DBNull or other values are treated as
        // enabled.
        if (row["IsEnabled"].ToString() == "0")
        {
            w.Write(" - <span class=\"bigt\" style=\"color: red\">Disabled in AD</span>\n");
        }
        w.Write("</td>\n</tr>\n<tr>\n<td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\n" + HtmlEncode(row["email"]) + "\n");
        if (row["Description"].ToString() != "")
        {
            w.Write(" - <span style=\"word-wrap:break-word; width: 250px;\">" + HtmlEncode(row["Description"].ToString()) + "</span>\n");
        }
        w.Write("</td>\n</tr>\n</table>\n</td>\n</tr>\n</table></td>\n</tr>\n<tr>\n<td valign=\"top\"><div class=\"mcontentpc\">\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\n");

        if (domain != "")
        {
            w.Write(DetailRowStart("Domain") + "\n<div class=\"mcontentpc-break-word\">"
                + ReportLink("web50findusersbydomain&title=Users%20in%20domain%20" + UrlEncode(domain) + "&@domain=" + UrlEncode(domain), HtmlEncode(domain)) + "</div>\n" + DetailRowEnd);
        }
        if (name != "")
        {
            w.Write(DetailRowStart("Username") + "<div class=\"mcontentpc-break-word\">" + HtmlEncode(row["Username"]) + "</div>" + DetailRowEnd);
        }
        string ou = row["OU"].ToString();
        if (ou != "")
        {
            // The link uses the raw OU. The text puts a space after every comma, then turns each
            // escaped comma back into a plain one. "OU=Sales\,East,DC=corp" becomes "OU=Sales\,
            // East, DC=corp" and then "OU=Sales, East, DC=corp".
            w.Write(DetailRowStart("OU") + "\n<div class=\"mcontentpc-break-word\"><a style=\"white-space:normal\" href=\"" + prefix + "Report/report.aspx?det=web50findusersbyOU&amp;title=" + UrlEncode(ou) + "&amp;@OU=" + UrlEncode(ou) + "\">"
                + HtmlEncode(Strings.Replace(Strings.Replace(ou, ",", ", "), "\\,", ",")) + "</a></div>\n" + DetailRowEnd);
        }
        if (row["Telephone"].ToString() != "")
        {
            w.Write(DetailRowStart("Telephone") + "\n<div class=\"mcontentpc-break-word\">" + HtmlEncode(row["Telephone"].ToString()) + "</div>\n" + DetailRowEnd);
        }
        if (row["email"].ToString() != "")
        {
            w.Write(DetailRowStart("E-mail") + "\n<div class=\"mcontentpc-break-word\">" + HtmlEncode(row["email"].ToString()) + "</div>\n" + DetailRowEnd);
        }
        // Uses only the first lastlogon row. The link targets its AssetID, and the text is the
        // value General.GetAssetID returns for AssetUnique.
        if (lastlogon.Rows.Count > 0)
        {
            w.Write("\n<tr>\n<td width=\"100\" align=\"right\" valign=\"top\"><strong>Last Computer:</strong>&nbsp;</td>\n<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\"><img src=\"" + prefix + "images/Windows16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> "
                + "<a href=\"" + prefix + "asset.aspx?AssetID=" + HtmlEncode(lastlogon.Rows[0]["AssetID"]) + "\" > " + HtmlEncode(General.GetAssetID(lastlogon.Rows[0]["AssetUnique"].ToString())) + "</a>" + DetailRowEnd);
        }
        if (row["whenCreated"].ToString() != "")
        {
            w.Write("\n<tr>\n<td align=\"right\" valign=\"top\" width=\"95\"><strong>Created:</strong>&nbsp;</td>\n<td align=\"left\" class=\"stippel\">" + HtmlEncode(((DateTime)row["whenCreated"]).ToString(LS.User.Current().DateTimeFormat)) + DetailRowEnd);
        }
        if (row["whenChanged"].ToString() != "")
        {
            w.Write("\n<tr>\n<td align=\"right\" valign=\"top\" width=\"95\"><strong>Changed:</strong>&nbsp;</td>\n<td align=\"left\" class=\"stippel\">" + HtmlEncode(((DateTime)row["whenChanged"]).ToString(LS.User.Current().DateTimeFormat)) + DetailRowEnd);
        }

        // Writes the relations row as the last row of the user details table.
        userrelationsdiv.RenderControl(w);

        w.Write("\n</table>\n</div></td>\n</tr>\n");
        // Tabs link to the user page's stored data, so they are written only when ExistsInDatabase
        // is true.
        if (ExistsInDatabase)
        {
            WriteUserDataTabs(w, row, userQuery);
        }
        w.Write("\n</table>\n");
    }

    /// <summary>
    /// Writes the user data tabs. A header names the directory source when exactly one of
    /// AzureAdUser and AdUser is "1" and the other is "0", so DBNull values give no header. The
    /// main tab row depends on which directory flags are set, and an "Other" row below can repeat
    /// extra sources. The UPN query is used for cloud-directory and Office365 tabs, the username
    /// and domain query for the rest.
    /// </summary>
    private void WriteUserDataTabs(HtmlTextWriter w, DataRow row, string userQuery)
    {
        string upnQuery = "upn=" + UrlEncode(row["UPN"].ToString());
        bool azureAd = row["AzureAdUser"].ToString() == "1";
        bool onPremisesAd = row["AdUser"].ToString() == "1";
        bool office365 = row["office365user"].ToString() == "1";
        bool exchange = row["Exchangeuser"].ToString() == "1";
        bool helpdesk = !string.IsNullOrEmpty(row["UserID"].ToString());

        w.Write("\n<tr>\n<td colspan=\"2\" style=\"border-top: 1px dotted #e1e1e1;\">\n</tr>\n<tr>\n");
        if (row["AzureAdUser"].ToString() == "1" && row["AdUser"].ToString() == "0")
        {
            w.Write("<td width=\"74\" style=\"white-space: nowrap; padding-left: 10px\"><strong>Azure AD:</strong>&nbsp;</td>\n");
        }
        else if (row["AzureAdUser"].ToString() == "0" && row["AdUser"].ToString() == "1")
        {
            w.Write("<td width=\"74\" valign=\"top\" style=\"white-space: nowrap; padding-left: 10px\"><strong>On-premises AD:</strong>&nbsp;</td>\n");
        }
        w.Write("</tr>\n<tr height=\"30\" valign=\"top\">\n<td colspan=\"2\">\n<div class=\"iconRowBlock\">\n");

        // With both directory sources the main row holds just the two Summary tabs, followed by
        // the Helpdesk, Office365 and Exchange tabs that apply.
        if (azureAd && onPremisesAd)
        {
            WriteUserTab(w, userQuery, (int)UserDataType.OnPremisesAd, (int)OnPremisesAdUserDataType.Summary,
                OnPremisesAdUserDataTypeMethods.GetIcon(OnPremisesAdUserDataType.Summary), "On-premises AD", "inline-block iconBlock");
            WriteUserTab(w, userQuery, (int)UserDataType.AzureAd, (int)AzureAdUserDataType.Summary,
                AzureAdUserDataTypeMethods.GetIcon(AzureAdUserDataType.Summary), "Azure AD", "lef2 inline-block iconBlock");
            if (helpdesk)
            {
                WriteDataTypeTab(w, userQuery, UserDataType.Helpdesk, "lef2 inline-block iconBlock");
            }
            if (office365)
            {
                WriteDataTypeTab(w, upnQuery, UserDataType.Office365, "lef2 inline-block iconBlock");
            }
            if (exchange)
            {
                WriteDataTypeTab(w, userQuery, UserDataType.Exchange, "lef2 inline-block iconBlock");
            }
        }
        else if (azureAd || onPremisesAd)
        {
            if (onPremisesAd)
            {
                // With one directory source, every tab in that source's array is written. The
                // first tab has no lef2 separator.
                for (int index = 0; index < OnPremisesAdTabs.Length; index++)
                {
                    OnPremisesAdUserDataType tab = OnPremisesAdTabs[index];
                    WriteUserTab(w, userQuery, (int)UserDataType.OnPremisesAd, (int)tab, OnPremisesAdUserDataTypeMethods.GetIcon(tab),
                        EnumExtension.GetDescription(tab), index == 0 ? "inline-block iconBlock" : "lef2 inline-block iconBlock");
                }
            }
            else
            {
                for (int index = 0; index < AzureAdTabs.Length; index++)
                {
                    AzureAdUserDataType tab = AzureAdTabs[index];
                    WriteUserTab(w, upnQuery, (int)UserDataType.AzureAd, (int)tab, OnPremisesAdUserDataTypeMethods.GetIcon(OnPremisesAdTabs[index]),
                        EnumExtension.GetDescription(tab), index == 0 ? "inline-block iconBlock" : "lef2 inline-block iconBlock");
                }
            }
        }
        else if (row["office365User"].ToString() == "1")
        {
            WriteDataTypeTab(w, upnQuery, UserDataType.Office365, "inline-block iconBlock " + (onPremisesAd ? " lef2 " : ""));
        }
        w.Write("</div>\n</td>\n</tr>\n");

        // The "Other" row appears when at least one directory source and at least one extra source
        // are set, unless all three of the directory flags and office365 are true. With AdUser
        // only and Exchange set, it holds the Exchange tab. With both directory flags and
        // Office365 it is skipped, since those tabs are already in the main row.
        if (!(azureAd && onPremisesAd && office365) && (azureAd || onPremisesAd) && (office365 || helpdesk || exchange))
        {
            w.Write("\n<tr>\n<td colspan=\"2\" style=\"border-top: 1px dotted #e1e1e1;\">\n</tr>\n<tr>\n<td width=\"74\" valign=\"top\" style=\"white-space: nowrap;  padding-left: 10px\"><strong>Other:</strong>&nbsp;</td>\n<td></td>\n</tr>\n<tr>\n<td colspan=\"2\">\n<div class=\"iconRowBlock\">\n");
            if (office365)
            {
                WriteDataTypeTab(w, upnQuery + "&userdomain=" + UrlEncode(row["Userdomain"].ToString()), UserDataType.Office365, "inline-block iconBlock");
            }
            if (helpdesk)
            {
                WriteDataTypeTab(w, userQuery, UserDataType.Helpdesk, "lef2 inline-block iconBlock");
            }
            if (exchange)
            {
                WriteDataTypeTab(w, userQuery, UserDataType.Exchange, "lef2 inline-block");
            }
            w.Write("</div>\n</td>\n</tr>\n");
        }
    }

    /// <summary>
    /// A tab for a whole data type. Its sub-tab is always the integer value of
    /// OnPremisesAdUserDataType.Summary, and its icon and title come from the data type.
    /// </summary>
    private void WriteDataTypeTab(HtmlTextWriter w, string query, UserDataType dataType, string cssClass)
    {
        WriteUserTab(w, query, (int)dataType, (int)OnPremisesAdUserDataType.Summary, UserDataTypeMethods.GetIcon(dataType), EnumExtension.GetDescription(dataType), cssClass);
    }

    /// <summary>
    /// Writes one tab link to user.aspx with integer maintab and subtab values. The query is
    /// appended without further encoding, so callers must pass values already URL-encoded.
    /// </summary>
    private void WriteUserTab(HtmlTextWriter w, string query, int mainTab, int subTab, string icon, string title, string cssClass)
    {
        string prefix = General.PathPrefix();
        w.Write("<div width=\"70\" align=\"center\" class=\"" + cssClass + "\">\n");
        w.Write("<a href=\"" + prefix + "user.aspx?" + query + "&maintab=" + HtmlEncode(mainTab) + "&subtab=" + HtmlEncode(subTab) + "\">\n");
        w.Write("<img src=\"" + prefix + "images/" + HtmlEncode(icon) + "\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\n" + HtmlEncode(title) + "\n</a>\n</div>\n");
    }

    /// <summary>
    /// Writes the helpdesk user popup: the refresh script, an edit link for users with both
    /// ViewUsers and Edit, an 80px avatar, name and description, then one row per
    /// HelpdeskUserFields entry. The uid for the edit link is comp without its first five
    /// characters; Substring throws if comp is shorter.
    /// </summary>
    private void WriteHelpdeskUser(HtmlTextWriter w)
    {
        string prefix = General.PathPrefix();
        DataRow row = ItemData.Rows[0];
        w.Write(ThumbnailRefreshScript);
        if (LS.User.Current().IsInRole(Permission.ViewUsers) && LS.User.Current().IsInRole(Permission.Edit))
        {
            w.Write(EditLinkStart + prefix + "hduser.aspx?uid=" + HtmlEncode(Request["comp"].Substring(5)) + "&edit=1\">edit</a>\n");
        }
        w.Write("\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\n<tr>\n<td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\n<tr>\n<td width=\"70\">\n");
        string name = UrlEncode(row["name"].ToString());
        string image = UrlEncode(row["img"].ToString());
        // With a username and domain the avatar is requested by directory identity. Otherwise it
        // is requested by display name and helpdesk uid. Both send the image file name.
        if (row["username"].ToString() != "" && row["userdomain"].ToString() != "")
        {
            w.Write("<img id=\"hoverassetthumbnail\" class=\"avatar\" src=\"" + prefix + "Thumbnail.aspx?user=" + UrlEncode(row["username"].ToString()) + "&amp;domain=" + UrlEncode(row["userdomain"].ToString())
                + "&amp;name=" + name + "&amp;size=80&amp;file=" + image + "&amp;uid=" + HtmlEncode(row["userid"]) + "\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\" vspace=\"6\"/>\n");
        }
        else
        {
            w.Write("<img id=\"hoverassetthumbnail\" class=\"avatar\" src=\"" + prefix + "Thumbnail.aspx?user=" + name + "&amp;uid=" + HtmlEncode(row["userid"])
                + "&amp;name=" + name + "&amp;file=" + image + "&amp;size=80\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\"  vspace=\"6\"/>\n");
        }
        w.Write("</td>\n<td>\n<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\n<tr>\n<td class=\"lijntje\"><div class=\"bigt\" style=\"word-wrap:break-word; width: 275px;\">" + HtmlEncode(row["name"].ToString()) + "</div></td>\n</tr>\n<tr>\n<td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\n");
        if (row["description"].ToString() != "")
        {
            w.Write("<span style=\"word-wrap:break-word; width: 250px;\">" + HtmlEncode(row["Description"].ToString()) + "</span>\n");
        }
        w.Write("</td>\n</tr>\n</table>\n</td>\n</tr>\n\n</table></td>\n</tr>\n<tr>\n<td valign=\"top\" class=\"stippel\"><div class=\"mcontentpc\">\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\n");
        // The label goes through Translate and the value through HtmlEncode; empty values are
        // skipped.
        foreach (string[] field in HelpdeskUserFields)
        {
            if (row[field[0]].ToString() != "")
            {
                w.Write("\n<tr>\n<td width=\"74\" align=\"right\" valign=\"top\"><strong>" + Translate(field[1]) + ":</strong></td>\n<td class=\"stippel\">" + HtmlEncode(row[field[0]]) + DetailRowEnd);
            }
        }
        w.Write("\n</table>\n</div></td>\n</tr>\n</table>\n");
    }

    /// <summary>
    /// Writes the ticket popup. The header has a priority stripe, image grid, state, number,
    /// subject, source and date. Detail rows cover the last update, user, agent, type, team, SLA,
    /// follow-up flag, CC users and subscribers, and a counter row follows when there are notes,
    /// assets or events. Times use the user's DateFormat plus " HH:mm", so values are compared and
    /// shown to the minute.
    /// </summary>
    private void WriteTicket(HtmlTextWriter w)
    {
        string prefix = General.PathPrefix();
        DataRow row = ItemData.Rows[0];
        string dateFormat = LS.User.Current().DateFormat + " HH:mm";

        w.Write(TicketStyle);
        // The edit link needs an agent with EditTickets and a subtype below 2. The ticket id is
        // comp without its first five characters.
        if (LS.User.Current().IsAgent() && LS.User.Current().IsInRole(Permission.EditTickets) && subtype < 2)
        {
            w.Write(EditLinkStart + prefix + "helpdesk/Ticket.aspx?tid=" + HtmlEncode(Request["comp"].Substring(5)) + "&edit=1\">" + Translate("edit") + "</a>\n");
        }
        w.Write("\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" id=\"hovertickettbl\">\n<tr>\n<td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\n<tr>\n");
        // showpriority adds a 6px cell filled with the ticket's priority color.
        if (showpriority)
        {
            w.Write("<td style=\"width: 6px; background-color: " + HtmlEncode(row["prioritycolor"]) + ";\"></td>\n");
        }
        WriteTicketImages(w);

        string stateId = row["ticketstateid"].ToString();
        w.Write("<td>\n<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" width=\"100%\" class=\"lijntje\">\n<tr>\n<td style=\"height: 20px; white-space: wrap; word-break: break-all;\" valign=\"top\">\n");
        // The state label's style comes from HelpdeskActions.GetStateStyle. Its text is the
        // translated state name read from CacheController by ticketstateid.
        w.Write("<span class=\"ticketstate\" style=\"" + HelpdeskActions.GetStateStyle(stateId, null) + "; margin-bottom: 0px; float: left;\">"
            + HtmlEncode(CacheController.GetItemFromCache(CacheItem.TicketState, TranslationAttribute.Name, stateId, null)) + "</span>\n");
        w.Write("<span style=\"margin-top: 2px; float: left; font-size: 14px; margin-bottom: 6px;\">#" + HtmlEncode(row["ticketid"]) + "</span>\n</td>\n</tr>\n");
        w.Write("<tr>\n<td>\n<b style=\"font-size: 14px;\">" + HtmlEncode(row["subject"].ToString()) + "</b>\n</td>\n</tr>\n</table>\n");
        w.Write("<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" width=\"100%\">\n<tr>\n<td>\n<img alt=\"\" src=\"" + prefix + "helpdesk/icons/" + row["sourceicon"] + "\" align=\"absbottom\"/>&nbsp;" + ((DateTime)row["date"]).ToString(dateFormat) + "\n");
        // The cast needs ispersonal to be a non-null bool.
        if ((bool)row["ispersonal"])
        {
            w.Write("&nbsp; - &nbsp;<img alt=\"\" src=\"" + prefix + "images/imessage-16.png\" align=\"absbottom\"/>&nbsp;<b style=\"color: #aa0000;\">personal</b>\n");
        }
        w.Write("</td>\n</tr>\n</table>\n</td>\n</tr>\n</table></td>\n</tr>\n<tr>\n<td valign=\"top\" class=\"stippel\"><div class=\"mcontentpc\">\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\n");

        string updated = ((DateTime)row["updated"]).ToString(dateFormat);
        // "Last updated" is written only when the update and creation times differ at minute
        // precision. A ticket created at 09:15:10 and updated at 09:15:40 gets no row.
        if (((DateTime)row["date"]).ToString(dateFormat) != updated)
        {
            w.Write(TicketRowStart("Last updated") + "\n" + HtmlEncode(updated) + "\n" + DetailRowEnd);
        }

        w.Write(TicketRowStart("User") + "\n<table>\n<tr>\n<td>\n");
        w.Write(TicketAvatar(row["fromusername"].ToString(), row["fromuserdomain"].ToString(), row["fromname"].ToString(), row["fromuserid"].ToString()));
        w.Write("</td>\n<td class=\"hovertickettblellipsis\" title=\"" + HtmlEncode(row["fromname"]) + "\">\n");
        string fromDomain = row["fromuserdomain"].ToString();
        string fromName = row["fromusername"].ToString();
        // Users with ViewUsers get a directory user link when the sender has a domain and name and
        // is not the built-in admin. Otherwise they get a helpdesk user link with a hover rel.
        // Users without ViewUsers see plain text.
        if (LS.User.Current().IsInRole(Permission.ViewUsers) && fromDomain != "" && fromName != "" && !IsBuiltInAdmin(fromDomain, fromName))
        {
            w.Write("<a href=\"" + prefix + "user.aspx?username=" + UrlEncode(fromName) + "&userdomain=" + UrlEncode(fromDomain) + "\">" + HtmlEncode(row["fromname"].ToString()) + "</a>\n");
        }
        else if (LS.User.Current().IsInRole(Permission.ViewUsers))
        {
            string fromUserId = UrlEncode(row["fromuserid"].ToString());
            w.Write("<a href=\"" + prefix + "hduser.aspx?uid=" + fromUserId + "\" rel=\"hdu||" + fromUserId + "\">" + HtmlEncode(row["fromname"]) + "</a>\n");
        }
        else
        {
            w.Write(HtmlEncode(row["fromname"]) + "\n");
        }
        w.Write("</td>\n</tr>\n</table>\n" + DetailRowEnd);

        w.Write(TicketRowStart("Agent") + "\n");
        // An empty agentname means no agent, shown as the translated "Unassigned".
        if (row["agentname"].ToString() != "")
        {
            w.Write("<table>\n<tr>\n<td>\n");
            w.Write(TicketAvatar(row["agentusername"].ToString(), row["agentuserdomain"].ToString(), row["agentname"].ToString(), row["agentuserid"].ToString()));
            w.Write("</td>\n<td class=\"hovertickettblellipsis\" title=\"" + HtmlEncode(row["agentname"]) + "\">\n");
            string agentDomain = row["agentuserdomain"].ToString();
            string agentUserName = row["agentusername"].ToString();
            if (LS.User.Current().IsInRole(Permission.ViewUsers) && agentDomain != "" && agentUserName != "" && !IsBuiltInAdmin(agentDomain, agentUserName))
            {
                w.Write("<a href=\"" + prefix + "user.aspx?username=" + UrlEncode(agentUserName) + "&userdomain=" + UrlEncode(agentDomain) + "\">" + HtmlEncode(row["agentname"].ToString()) + "</a>\n");
            }
            else
            {
                w.Write(HtmlEncode(row["agentname"]) + "\n");
            }
            w.Write("</td>\n</tr>\n</table>\n");
        }
        else
        {
            w.Write(Translate("Unassigned") + "\n");
        }
        w.Write(DetailRowEnd);

        string ticketTypeId = row["tickettypeid"].ToString();
        // The type's color, icon file and name are all read from the cache by tickettypeid; only
        // the name is HTML-encoded.
        w.Write(TicketRowStart("Type") + "\n<span style=\"color: " + CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Color, ticketTypeId, null)
            + "; font-weight: bold;\"><img alt=\"\" src=\"" + prefix + "helpdesk/icons/" + CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Icon, ticketTypeId, null)
            + "\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;" + HtmlEncode(CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Name, ticketTypeId, null)) + "</span>\n" + DetailRowEnd);

        // An empty cached team name means no team, so the row is skipped.
        string teamName = CacheController.GetItemFromCache(CacheItem.Team, TranslationAttribute.Name, row["teamid"].ToString(), null);
        if (teamName != "")
        {
            w.Write(TicketRowStart("Team") + "\n<img align=\"absbottom\" src=\"" + prefix + "images/group.png\" width=\"16\" height=\"16\" />\n<span style=\"color: " + HtmlEncode(row["teamcolor"]) + ";\">"
                + HtmlEncode(CacheController.GetItemFromCache(CacheItem.Team, TranslationAttribute.Name, row["teamid"].ToString(), null)) + "</span>\n" + DetailRowEnd);
        }

        // The SLA row needs an SLA name and a state id other than "1".
        if (row["slaname"].ToString() != "" && stateId != "1")
        {
            WriteSla(w, row);
        }

        // bool.Parse throws unless flagged is "True" or "False". A blue flag shows only its icon.
        // Other colors add the fld day count: "0" shows "today", and negative values are red, so
        // "-3" shows "-3 days" in red.
        if (bool.Parse(row["flagged"].ToString()))
        {
            w.Write(TicketRowStart("Follow up") + "\n<img alt=\"\" src=\"" + prefix + "images/flag_" + HtmlEncode(row["flagcolor"]) + ".png\" align=\"absbottom\" width=\"16\" height=\"16\"/>\n");
            if (row["flagcolor"].ToString() != "blue")
            {
                w.Write("<span><strong " + (int.Parse(row["fld"].ToString()) < 0 ? "style=\"color: #ff0000;\"" : "") + ">\n");
                if (row["fld"].ToString() == "0")
                    w.Write(Translate("today"));
                else
                    w.Write(row["fld"] + "&nbsp;" + Translate("days"));
                w.Write("\n</strong></span>\n");
            }
            w.Write(DetailRowEnd);
        }

        // GetTicketCCusers is called on every ticket render with the ticket id; an empty list
        // writes no row.
        List<Client> ccUsers = HelpdeskActions.GetTicketCCusers((int)row["ticketid"], false);
        if (ccUsers.Count > 0)
        {
            w.Write(ScrollListStart(Translate("CC users")));
            foreach (Client ccUser in ccUsers)
            {
                w.Write(ScrollListItem("user.png", HtmlEncode(ccUser.Name)));
            }
            w.Write(ScrollListEnd());
        }

        // Subscribers are listed only when subtype is below 2. Subscriber type "2" uses the note
        // icon, "3" the eye icon, and any other type the agent icon.
        if (subtype < 2 && subscribers.Rows.Count > 0)
        {
            w.Write(ScrollListStart(Strings.UCaseFirst(Translate("Subscribers"))));
            foreach (DataRow subscriber in subscribers.Rows)
            {
                string icon = "agent.png";
                switch (subscriber["type"].ToString())
                {
                    case "2":
                        icon = "note.gif";
                        break;
                    case "3":
                        icon = "eye.png";
                        break;
                }
                w.Write(ScrollListItem(UrlEncode(icon), HtmlEncode(subscriber["name"])));
            }
            w.Write(ScrollListEnd());
        }
        w.Write("\n</table>\n</div></td>\n</tr>\n");

        // The counter row is written when any of the four counts is positive. Non-agents see only
        // the notes counter, so a non-agent viewing a ticket with only agent notes gets an empty
        // row.
        if (notes > 0 || agentnotes > 0 || children > 0 || tasks > 0)
        {
            bool isAgent = LS.User.Current().IsAgent();
            w.Write("\n<tr>\n<td height=\"30\" valign=\"top\" ><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\n<tr>\n<td ><table border=\"0\" cellpadding=\"0\" cellspacing=\"2\">\n<tr>\n");
            if (notes > 0)
            {
                w.Write(TicketCounter("", "note3.png", "Notes", notes));
            }
            if (isAgent && agentnotes > 0)
            {
                // lef2 separates a counter from earlier counters. It is set by checking the counts
                // of the counters before it, not whether they were written.
                w.Write(TicketCounter(notes > 0 ? "lef2" : "", "note.gif", "Agent notes", agentnotes));
            }
            if (isAgent && children > 0)
            {
                w.Write(TicketCounter(notes > 0 || agentnotes > 0 ? "lef2" : "", "block.png", "Assets", children));
            }
            if (isAgent && tasks > 0)
            {
                w.Write(TicketCounter(notes > 0 || agentnotes > 0 || children > 0 ? "lef2" : "", "date.png", "Events", tasks));
            }
            w.Write("</tr>\n</table></td>\n</tr>\n</table></td>\n<td></td>\n</tr>\n");
        }
        w.Write("\n</table>\n");
    }

    /// <summary>
    /// Writes up to four ticket images in a two-by-two grid. metroimgs must hold at least four
    /// entries, and an empty string marks an empty slot. The first image is always written. Corners
    /// are rounded so the filled slots form one rounded block: first alone gets all corners; first
    /// and second split left and right corners; all four get one outer corner each.
    /// </summary>
    private void WriteTicketImages(HtmlTextWriter w)
    {
        bool secondEmpty = metroimgs[1] == "";
        bool thirdEmpty = metroimgs[2] == "";
        bool fourthEmpty = metroimgs[3] == "";

        string firstStyle = secondEmpty && thirdEmpty && fourthEmpty
            ? "border-radius: 3px;"
            : "border-top-left-radius: 3px;" + (secondEmpty || thirdEmpty || fourthEmpty ? "border-bottom-left-radius: 3px;" : "");
        w.Write("<td width=\"70\" valign=\"top\">\n<div style=\"margin-left: 5px; margin-top: 5px;\" class=\"metroimgs\">\n");
        w.Write("<p rel=\"1\" style=\"display:inline-block; padding-right: 1px; padding-bottom: 1px;width: 25px;\"><img style=\"margin: 0px; " + firstStyle + "\" src=\"" + metroimgs[0] + "\" alt=\"\"  hspace=\"6\"/></p>\n");
        if (!secondEmpty)
        {
            w.Write("<p rel=\"2\" style=\"display:inline-block; padding-bottom: 1px; width: 25px;\"><img style=\"margin: 0px; border-top-right-radius: 3px; " + (thirdEmpty && fourthEmpty ? "border-bottom-right-radius: 3px;" : "")
                + "\" src=\"" + metroimgs[1] + "\" alt=\"\"  hspace=\"6\"/></p>");
        }
        if (!thirdEmpty)
        {
            // The third image's corner depends on its neighbors. With second and fourth present it
            // takes bottom-left. With only second it takes bottom-right, closing a three-image
            // block. With second empty it sits in the top row and takes top-right.
            string thirdStyle = !secondEmpty && !fourthEmpty ? "border-bottom-left-radius: 3px;" : !secondEmpty ? "border-bottom-right-radius: 3px" : "border-top-right-radius: 3px;";
            w.Write("<p rel=\"3\" style=\"display:inline-block; padding-right: 1px; padding-bottom: 1px; width: 25px;\"><img style=\"margin: 0px; " + thirdStyle + "\" src=\"" + metroimgs[2] + "\" alt=\"\"  hspace=\"6\"/></p>");
        }
        if (!fourthEmpty)
        {
            w.Write("<p rel=\"4\" style=\"display:inline-block; width: 25px;\"><img style=\"margin: 0px; border-bottom-right-radius: 3px;\" src=\"" + metroimgs[3] + "\" alt=\"\"  hspace=\"6\"/></p>");
        }
        w.Write("\n<div style=\"clear:both;\"></div>\n</div>\n</td>\n");
    }

    /// <summary>
    /// slatime stores the remaining SLA time as a date offset from the base date parsed here, so
    /// subtracting gives the remaining span, which is negative when overdue. sign flips the parts
    /// to positive for display with a leading "-". The value is red when overdue, or when days and
    /// hours are zero and fewer than 31 minutes remain.
    /// </summary>
    private void WriteSla(HtmlTextWriter w, DataRow row)
    {
        TimeSpan remaining = (DateTime)row["slatime"] - DateTime.Parse("1900-01-01 00:00:00.000");
        int sign = remaining.Ticks < 0L ? -1 : 1;
        // For example, 25 minutes left gives "0d 0h 25m" in red and 1 day 3 hours 20 minutes gives
        // "1d 3h 20m" in black. Overdue by 2 hours 10 minutes gives Hours -2 and Minutes -10,
        // shown as "- 0d 2h 10m" in red.
        bool almostDue = remaining.Days * sign == 0 && remaining.Hours * sign == 0 && remaining.Minutes * sign < 31;
        string color = almostDue || sign == -1 ? "#ff0000" : "#000000";
        // slatype "0" is the initial response SLA, with a green clock icon and tooltip. Every
        // other value is treated as resolve time.
        bool initialResponse = row["slatype"].ToString() == "0";

        w.Write(TicketRowStart("SLA") + "\n<span title=\"" + (initialResponse ? Translate("Initial response time") : Translate("Resolve time")) + "\" style=\"color: " + color + ";\">");
        w.Write("<img style=\"margin-right: 5px;\" align=\"absbottom\" alt=\"\" src=\"" + General.PathPrefix() + "images/" + (initialResponse ? "clock_green" : "alarm-clock-select-remain") + ".png\" width=\"16\" height=\"16\"/>");
        w.Write("<b style=\"margin-right: 2px;\">" + (sign < 0 ? "- " : "") + remaining.Days * sign + "d " + remaining.Hours * sign + "h " + remaining.Minutes * sign + "m</b>");
        w.Write("<b style=\"font-weight: normal; font-size: 10px;\">(" + HtmlEncode(row["slaname"]) + ")</b></span>\n" + DetailRowEnd);
    }

    /// <summary>
    /// Writes the calendar event popup from ev. It has an optional edit link, then the title and
    /// repeat summary, then rows for type, agents, start, end, repeat end, description and linked
    /// ticket. The event id for the edit link is comp without its first five characters.
    /// </summary>
    private void WriteEvent(HtmlTextWriter w)
    {
        string prefix = General.PathPrefix();
        const string cellStyle = "word-break: break-word; word-wrap: break-word;max-width: 335px;";
        if (EventController.IsEventEditable(ev))
        {
            w.Write(EditLinkStart + prefix + "Calendar/Default.aspx?eid=" + UrlEncode(Request["comp"].Substring(5)) + "&edit=1\">" + Translate("edit") + "</a>\n");
        }
        w.Write("\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\n<tr>\n<td height=\"64\" valign=\"top\" class=\"stippel\">\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\n<tr>\n");
        w.Write("<td width=\"64\" ><img width=\"64\" height=\"64\" src=\"" + prefix + "images/schedule.png\" /></td>\n<td>\n<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\n<tr>\n");
        w.Write("<td class=\"lijntje\" style=\"word-break: break-word; word-wrap: break-word; max-width: 320px;\">\n<span class=\"bigt\">" + HtmlEncode(ev.Title) + "</span>\n</td>\n</tr>\n");
        if (ev.IsRepeating)
        {
            w.Write("<tr>\n<td style=\"" + cellStyle + "\">\n<span>\n<img alt=\"\" src=\"" + prefix + "images/126.png\"/>&nbsp;" + HtmlEncode(ev.Summary) + "\n</span>\n</td>\n</tr>\n");
        }
        w.Write("</table>\n</td>\n</tr>\n</table>\n</td>\n</tr>\n<tr>\n<td valign=\"top\" class=\"stippel\">\n<div class=\"mcontentpc\">\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\n");

        w.Write("<tr>\n<td align=\"right\" valign=\"top\"><strong>" + Translate("Type") + ":</strong>&nbsp;</td>\n<td class=\"stippel\" style=\"" + cellStyle + "\"><span style=\"color: " + HtmlEncode(ev.EventType.Color) + ";\">" + HtmlEncode(ev.EventType.Name) + "</span>" + DetailRowEnd);
        // Agent names come from each entry's Value.Agent.Client.Name and are joined with ", ".
        string agentNames = string.Join(", ", ev.Agents.Select(agent => agent.Value.Agent.Client.Name).ToList());
        w.Write("\n<tr>\n<td align=\"right\" valign=\"top\"><strong>" + Translate("Agents") + ":</strong>&nbsp;</td>\n<td class=\"stippel\" style=\"" + cellStyle + "\">" + HtmlEncode(agentNames) + DetailRowEnd);
        w.Write(EventRowStart("74", Translate("Start"), cellStyle) + ev.Start.ToString(LS.User.Current().ShortDateTimeFormat) + "\n" + DetailRowEnd);
        w.Write(EventRowStart("74", Translate("End"), cellStyle) + ev.End.ToString(LS.User.Current().ShortDateTimeFormat) + "\n" + DetailRowEnd);
        if (ev.IsRepeating)
        {
            w.Write(EventRowStart("120", Strings.UCaseFirst(Translate("Stops repeating")), cellStyle));
            // EndType 1 writes "Never", 2 writes the occurrence count and its end date, and 3
            // writes only the end date. Any other value leaves the cell empty.
            switch (ev.EndType)
            {
                case 1:
                    w.Write(Strings.UCaseFirst(Translate("Never")));
                    break;
                case 2:
                    w.Write(Strings.UCaseFirst(Translate("After")) + " " + HtmlEncode(ev.Occurences) + " " + Translate("occurrences") + " (" + ev.RepeatEndDate.ToString(LS.User.Current().DateFormat) + ")");
                    break;
                case 3:
                    w.Write(ev.RepeatEndDate.ToString(LS.User.Current().DateFormat));
                    break;
            }
            w.Write("\n" + DetailRowEnd);
        }
        if (!string.IsNullOrWhiteSpace(ev.Description))
        {
            w.Write(EventRowStart("74", Translate("Description"), cellStyle) + HtmlEncode(ev.Description) + "\n" + DetailRowEnd);
        }
        if (ev.Ticket != null)
        {
            w.Write(EventRowStart("74", Translate("Ticket"), cellStyle));
            string ticketId = HtmlEncode(ev.Ticket.TicketID);
            // Users without access to the linked ticket see only its number, with no link or
            // subject.
            if (TicketController.HasTicketAccess(ev.Ticket.TicketID))
            {
                w.Write("<a  href=\"" + prefix + "helpdesk/Ticket.aspx?tid=" + ticketId + "\" style=\"white-space: normal; color: #0084B4;\" rel=\"hdi||" + ticketId + "\">#" + ticketId + "&nbsp;" + HtmlEncode(ev.Ticket.Subject) + "</a>\n");
            }
            else
            {
                w.Write("<span>#" + ticketId + "</span>\n");
            }
            w.Write(DetailRowEnd);
        }
        w.Write("\n</table>\n</div>\n</td>\n</tr>\n</table>\n");
    }

    /// <summary>
    /// Writes only a client script; the content comes from the popup's trigger element or from the
    /// server. If the element with rel "sci||" plus assetid holds exactly one child div, a visible
    /// copy goes into #hvr. Otherwise the scan issues page is loaded into #hvr, and its
    /// .scanIssuesPopup div is hidden and attached to the trigger so the next hover reuses it.
    /// </summary>
    private void WriteScanIssues(HtmlTextWriter w)
    {
        w.Write("\n<script type=\"text/javascript\">\n    $(document).ready(function () {\n        var callingElement = $('.popup[rel=\"sci||" + assetid + "\"]');\n");
        w.Write("        if (callingElement !== undefined && callingElement.length > 0) {\n            var childDiv = callingElement.find('> div');\n");
        w.Write("            if (childDiv !== undefined && childDiv.length === 1) {\n                var clone = childDiv.clone();\n                clone.css('display', '');\n                $('#hvr').append(clone);\n            }\n            else {\n");
        w.Write("                $('#hvr').load('" + General.PathPrefix() + "Asset/ScanIssues.aspx?popup=1&assetid=" + HtmlEncode(assetid) + "', function () {\n");
        w.Write("                    callingElement.find('> div').remove();\n                    var clone = $('#hvr').clone();\n                    var cloneContents = clone.find('> div.scanIssuesPopup');\n");
        w.Write("                    if(cloneContents.length > 0) {\n                        cloneContents.css('display', 'none');\n                        callingElement.append(cloneContents);\n                    }\n                });\n            }\n        }\n    });\n</script>\n");
    }

    /// <summary>
    /// Builds a 20px avatar. It is requested by directory identity when both user name and domain
    /// are set, otherwise by display name and helpdesk user id.
    /// </summary>
    private string TicketAvatar(string userName, string userDomain, string displayName, string userId)
    {
        string source = userName != "" && userDomain != ""
            ? "thumbnail.aspx?user=" + UrlEncode(userName) + "&domain=" + UrlEncode(userDomain) + "&size=20&name=" + UrlEncode(displayName)
            : "thumbnail.aspx?user=" + UrlEncode(displayName) + "&size=20&uid=" + UrlEncode(userId) + "&name=" + UrlEncode(displayName);
        return "<img class=\"avatar\" src=\"" + General.PathPrefix() + source + "\" alt=\"\" width=\"20\" height=\"20\" style=\"float: left;\"/>\n";
    }

    /// <summary>
    /// Builds one counter cell, such as "Notes (3)". The class attribute is left out only for the
    /// note3.png counter with an empty class; other counters with an empty class get class="".
    /// </summary>
    private static string TicketCounter(string cssClass, string icon, string label, int count)
    {
        return "<td width=\"100\" align=\"center\"" + (cssClass != "" || icon != "note3.png" ? " class=\"" + cssClass + "\"" : "") + ">\n<img src=\"" + General.PathPrefix() + "images/" + icon
            + "\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br/>" + Translate(label) + " (" + HtmlEncode(count) + ")\n</td>\n";
    }

    /// <summary>
    /// Opens a ticket detail row with an 80px translated label. Close it with DetailRowEnd.
    /// </summary>
    private static string TicketRowStart(string label)
    {
        return "\n<tr>\n<td width=\"80\" align=\"right\"><strong>" + Translate(label) + ":</strong></td>\n<td class=\"stippel\">";
    }

    /// <summary>
    /// Opens an event row with the label cell width given by the caller and the label written as
    /// passed. Callers translate it, and the value cell gets cellStyle.
    /// </summary>
    private static string EventRowStart(string width, string label, string cellStyle)
    {
        return "\n<tr>\n<td width=\"" + width + "\" align=\"right\" valign=\"top\"><strong>" + label + ":</strong>&nbsp;</td>\n<td class=\"stippel\" style=\"" + cellStyle + "\">\n";
    }

    /// <summary>
    /// Opens a row with a list that scrolls past 80px. Rows come from ScrollListItem, and
    /// ScrollListEnd must close both the list and the row.
    /// </summary>
    private static string ScrollListStart(string label)
    {
        return "\n<tr>\n<td width=\"74\" align=\"right\" valign=\"top\"><strong>" + label + ":</strong>&nbsp;</td>\n<td>\n<div style=\"max-height: 80px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\n<table>\n";
    }

    /// <summary>
    /// The icon and text are inserted as given, so callers must encode them.
    /// </summary>
    private static string ScrollListItem(string icon, string text)
    {
        return "<tr>\n<td>\n<table>\n<tr>\n<td valign=\"top\"><img align=\"absbottom\" alt=\"\" src=\"" + General.PathPrefix() + "images/" + icon + "\" width=\"16\" height=\"16\"/></td>\n<td><b>" + text + "</b></td>\n</tr>\n</table>\n</td>\n</tr>\n";
    }

    private static string ScrollListEnd()
    {
        return "</table>\n</div>\n" + DetailRowEnd;
    }

    /// <summary>
    /// Opens a detail row with a 74px label cell; the label is not encoded or translated. Close it
    /// with DetailRowEnd.
    /// </summary>
    private static string DetailRowStart(string label)
    {
        return "\n<tr>\n<td width=\"74\" align=\"right\" valign=\"top\"><strong>" + label + ":</strong>&nbsp;</td>\n<td class=\"stippel\">";
    }

    private static string SmallIcon(string file)
    {
        return "<img width=\"16\" height=\"16\" align=\"absbottom\" src=\"" + General.PathPrefix() + "images/" + file + "\" alt=\"\">&nbsp;\n";
    }

    /// <summary>
    /// Links to the report page with query appended after "det=" as it is. Callers must URL-encode
    /// each parameter value and HTML-encode the text.
    /// </summary>
    private static string ReportLink(string query, string text)
    {
        return "<a href=\"" + General.PathPrefix() + "Report/report.aspx?det=" + query + "\">" + text + "</a>";
    }

    private static string AssetLink(object assetId, string name)
    {
        // The id and name are HTML-encoded here, so callers pass raw values.
        return "<a href=\"" + General.PathPrefix() + "asset.aspx?AssetID=" + HtmlEncode(assetId) + "\">" + HtmlEncode(name) + "</a>";
    }

    private string GatedAssetLink(string upsellUrl, object assetId, string name)
    {
        // Without feature access the row shows the gated link instead of the related asset.
        return License.HasAccessToFeatures() ? AssetLink(assetId, name) : NotScannedLink(upsellUrl);
    }

    private string NotScannedLink(string url)
    {
        // Points to the given page with FeatureGatingQuerystring as its "data" parameter and opens
        // it in a new window.
        return "<a href=\"" + url + "?data=" + HtmlEncode(FeatureGatingQuerystring) + "\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a>";
    }

    private static bool IsAppleType(int assetType)
    {
        // Types 206, 204 and 68 take the IosName columns and reports in
        // WriteMobileOperatingSystem.
        return assetType == 206 || assetType == 204 || assetType == 68;
    }

    private static bool IsBuiltInAdmin(string domain, string name)
    {
        // An exact, case-sensitive match of domain ".." and name "Unauthenticated". Callers then
        // write "Built-in Admin" text instead of a user link or avatar.
        return domain == ".." && name == "Unauthenticated";
    }

    private static string Translate(string text)
    {
        // Returns the translated text encoded for HTML, so callers insert it without further
        // encoding.
        return Tr.Do(text, Tr.TranslationEncoding.Html);
    }

    private static string HtmlEncode(object value)
    {
        // Takes any value. null gives "", DBNull gives "", and numbers give their digits, which is
        // why DataRow cells and ints are passed directly.
        return HttpUtility.HtmlEncode(value);
    }

    private static string UrlEncode(string value)
    {
        // Encodes for a URL query, turning spaces into '+'. A null input returns null, which
        // concatenates as empty.
        return HttpUtility.UrlEncode(value);
    }
}
