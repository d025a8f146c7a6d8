/*
 * Renders the HTML fragment for a hover pop-up about one item: an asset, a directory user, a
 * helpdesk user, a ticket, a calendar event or a credential. FrameworkInitialize must run first.
 * It points the page at a markup resource that is loaded into a static field, and it builds the
 * two relation rows that RenderAsset and RenderDirectoryUser later render in place. Render sets
 * no-cache headers and branches on the page's type field. Each branch writes markup by hand,
 * mixing literal strings, chunks of the resource written by offset and length, and column values
 * taken mostly from ItemData.Rows[0]; the event card reads the ev object instead. Most column
 * values are HTML- or URL-encoded as they are written, and the "comp" request value identifies the
 * item in links back to its own pages.
 */
using LS;
using LS.Controllers;
using LS.Controllers.Citrix;
using LS.Enums;
using LS.WS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class hoverasset : System.Web.UI.Page {
    /// <summary>
    /// Base address for the link that replaces the pool, host and vCenter details when
    /// License.HasAccessToFeatures is false. WriteFeatureGatingLink appends the HTML-encoded
    /// FeatureGatingQuerystring directly after the trailing "data=" parameter, so this value must
    /// keep ending with that parameter.
    /// </summary>
    private const string FeatureGatingVirtualUrl = "https://upgrade.example/legacy/VirtualEnvironments?data=";
    /// <summary>
    /// Used only by the HostId row in RenderAsset; the other gated rows use the virtual-environment
    /// address.
    /// </summary>
    private const string FeatureGatingCloudUrl = "https://upgrade.example/legacy/cloud-scanning?data=";

    /// <summary>
    /// Static, so it is shared by every instance of the page. It stays null until the first
    /// FrameworkInitialize, and later requests reuse the same object instead of reading the
    /// resource again.
    /// </summary>
    private static object markupResource;

    /// <summary>
    /// Created in BuildAssetRelationsRow. RenderAsset renders it by hand in the middle of the asset
    /// table, and its second cell is filled by RenderAssetRelations while the row renders.
    /// </summary>
    protected HtmlTableRow assetrelationsdiv;
    /// <summary>
    /// Created in BuildUserRelationsRow and rendered by hand in RenderDirectoryUser. Its second
    /// cell wraps relationsrepeateruser in a scrolling table.
    /// </summary>
    protected HtmlTableRow userrelationsdiv;
    /// <summary>
    /// Items come from UserRelationTemplate. Each item's literal gets its text in BindRelation, so
    /// the repeater shows rows only for the data it has been bound to.
    /// </summary>
    protected Repeater relationsrepeateruser;

    /// <summary>
    /// The markup resource is read once and kept in a static field for all requests; the
    /// string-resource pointer must be set before any WriteUTF8ResourceString call.
    /// </summary>
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        // The null check makes later requests skip ReadStringResource. The pointer below is still
        // set on every request, because each page instance needs it before WriteUTF8ResourceString
        // can write chunks by offset.
        if (markupResource == null)
            markupResource = ReadStringResource(typeof(hoverasset));
        SetStringResourcePointer(markupResource, 0);
        // The fragment is declared as UTF-8 HTML, which matches the UTF-8 chunks that
        // WriteUTF8ResourceString writes from the markup resource.
        this.ContentType = "text/html";
        this.ResponseEncoding = "utf-8";
        // View state is off because this page only renders a pop-up fragment and has no postbacks.
        this.EnableViewState = false;
        this.EnableEventValidation = false;
        // Called directly here, so any culture it applies is in place before the relation rows are
        // built and before Tr.Do and the culture-sensitive conversions in UserRelationTemplate run
        // during rendering.
        InitializeCulture();
        // Both relation rows are created here, before rendering, so that the fields exist whenever
        // a Render* method calls RenderControl on them.
        Controls.Add(BuildAssetRelationsRow());
        Controls.Add(BuildUserRelationsRow());
        // Turns on request validation for values read later from Request, such as "comp".
        Request.ValidateInput();
    }

    /// <summary>
    /// The domain ".." with name "Unauthenticated" marks the built-in admin account, which has no
    /// directory profile to link to.
    /// </summary>
    private static bool IsBuiltInAdmin(string domain, string name) {
        // The comparison is exact and case-sensitive. "unauthenticated" in lower case, or the name
        // "Unauthenticated" with any domain other than "..", is treated as a normal user and gets
        // a link.
        return domain == ".." && name == "Unauthenticated";
    }

    /// <summary>
    /// Each call returns a new cell, because a control can have only one parent; this gives both
    /// relation rows their own right-aligned "Relations:" label, 74 pixels wide to line up with the
    /// other label cells.
    /// </summary>
    private static HtmlTableCell BuildRelationsLabelCell() {
        HtmlTableCell cell = new HtmlTableCell("td");
        cell.Width = "74";
        cell.Align = "right";
        cell.VAlign = "top";
        cell.Controls.Add(new LiteralControl("<strong>Relations:</strong>&nbsp;"));
        return cell;
    }

    /// <summary>
    /// The row's list cell renders through a delegate, so its content is written from
    /// dsAssetRelations at render time.
    /// </summary>
    private HtmlTableRow BuildAssetRelationsRow() {
        // The method assigns the field as well as returning the row. FrameworkInitialize adds the
        // returned row to Controls, and RenderAsset uses the field to render the same row by hand.
        assetrelationsdiv = new HtmlTableRow();
        assetrelationsdiv.ID = "assetrelationsdiv";
        assetrelationsdiv.Cells.Add(BuildRelationsLabelCell());
        HtmlTableCell listCell = new HtmlTableCell("td");
        listCell.SetRenderMethodDelegate(RenderAssetRelations);
        assetrelationsdiv.Cells.Add(listCell);
        return assetrelationsdiv;
    }

    private HtmlTableRow BuildUserRelationsRow() {
        userrelationsdiv = new HtmlTableRow();
        userrelationsdiv.ID = "userrelationsdiv";
        userrelationsdiv.Cells.Add(BuildRelationsLabelCell());
        HtmlTableCell listCell = new HtmlTableCell("td");
        // Two literals open and close the scrolling wrapper div and its table around the repeater,
        // so each repeater item's tr lands inside that table. The box is limited to 80 pixels here
        // and to 83 in RenderAssetRelations.
        listCell.Controls.Add(new LiteralControl("\n                    <div style=\"max-height: 80px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\n                        <table>\n                            "));
        relationsrepeateruser = new Repeater();
        // No header or footer template is set; the surrounding literals supply the table markup,
        // and this template supplies only the rows.
        relationsrepeateruser.ItemTemplate = new UserRelationTemplate();
        relationsrepeateruser.ID = "relationsrepeateruser";
        listCell.Controls.Add(relationsrepeateruser);
        listCell.Controls.Add(new LiteralControl("\n                        </table>\n                    </div>\n                "));
        userrelationsdiv.Cells.Add(listCell);
        return userrelationsdiv;
    }

    /// <summary>
    /// Each repeater item gets a single literal whose text is built when the item is data-bound.
    /// </summary>
    private sealed class UserRelationTemplate : ITemplate {
        /// <summary>
        /// Runs once per repeater item. The literal starts empty, and its DataBinding handler fills
        /// it, so its text is built from the item's data only when the repeater is bound.
        /// </summary>
        public void InstantiateIn(Control container) {
            LiteralControl relation = new LiteralControl();
            // The handler is static and gets everything it needs from the sender literal and its
            // binding container, so it does not depend on a page instance.
            relation.DataBinding += BindRelation;
            container.Controls.Add(relation);
        }

        /// <summary>
        /// Looks up the named field on the bound item with DataBinder.Eval and converts it to text
        /// in the current culture. Convert.ToString turns null and DBNull into an empty string, so
        /// a missing value yields empty markup rather than an exception.
        /// </summary>
        private static string Field(object dataItem, string name) {
            return Convert.ToString(DataBinder.Eval(dataItem, name), CultureInfo.CurrentCulture);
        }

        private static void BindRelation(object sender, EventArgs e) {
            LiteralControl relation = (LiteralControl)sender;
            // The binding container is the RepeaterItem, whose DataItem is the current relation
            // row.
            object dataItem = ((RepeaterItem)relation.BindingContainer).DataItem;
            // The path prefix is read once per item and placed before both image paths and the
            // asset link.
            string prefix = General.PathPrefix();
            // Unlike RenderAssetRelations, this template has no user branch. Every item links to
            // asset.aspx by otherassetid, and the tooltip uses assetnamefull rather than
            // fullassetname. iconType is URL-encoded as a path segment, while icon and every other
            // value are HTML-encoded.
            relation.Text = " \n                                    <tr title=\"" + HttpUtility.HtmlEncode(Field(dataItem, "Comments"))
                + "\">\n                                        <td><img alt=\"\" src=\"" + prefix
                + "images/" + HttpUtility.UrlEncode(Field(dataItem, "iconType"))
                + "\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\n                                        <td style=\"white-space: nowrap;\">" + HttpUtility.HtmlEncode(Field(dataItem, "Type"))
                + "</td>\n                                        <td><img alt=\"\" src=\"" + prefix
                + "images/" + HttpUtility.HtmlEncode(Field(dataItem, "icon"))
                + "\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\n                                        <td>\n                                            <a title=\"" + HttpUtility.HtmlEncode(Field(dataItem, "assetnamefull"))
                + "\" href=\"" + prefix
                + "asset.aspx?assetid=" + HttpUtility.HtmlEncode(Field(dataItem, "otherassetid"))
                + "\">" + HttpUtility.HtmlEncode(Field(dataItem, "assetname"))
                + "</a>\n                                        </td>\n                                    </tr>\n                                ";
        }
    }

    /// <summary>
    /// Writes one table row per DataRow in dsAssetRelations, in table order, inside a scrolling
    /// div. An empty table yields only the wrapper and an empty table. The method runs through the
    /// render delegate of the asset relations row, so it writes while RenderAsset renders that row.
    /// </summary>
    private void RenderAssetRelations(HtmlTextWriter writer, Control container) {
        string prefix = General.PathPrefix();
        writer.Write("\n                <div style=\"max-height: 83px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\n                    <table>\n                        ");
        foreach (DataRow relation in dsAssetRelations.Rows) {
            writer.Write("\n                            <tr title=\"");
            // HtmlEncode receives the raw column object, so DBNull becomes an empty tooltip
            // instead of throwing.
            writer.Write(HttpUtility.HtmlEncode(relation["Comments"]));
            writer.Write("\">\n                                <td><img alt=\"\" src=\"");
            writer.Write(prefix);
            writer.Write("images/");
            // iconType is URL-encoded as a file name under images/. An empty value leaves a src
            // that ends at the images folder.
            writer.Write(Server.UrlEncode(relation["iconType"].ToString()));
            writer.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\n                                <td style=\"white-space: nowrap;\">");
            writer.Write(HttpUtility.HtmlEncode(relation["Type"]));
            writer.Write("</td>\n                                \n                                ");
            // A relation to a user, "isuser" = "1", links to the user page by name and domain
            // instead of to an asset page.
            if (relation["isuser"].ToString() == "1") {
                writer.Write("\n                                    <td><img alt=\"\" src=\"");
                writer.Write(prefix);
                writer.Write("images/users.png\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\n                                    <td>\n                                        ");
                if (!IsBuiltInAdmin(relation["udom"].ToString(), relation["uname"].ToString())) {
                    writer.Write("\n                                            <a title=\"");
                    // The tooltip comes from fullassetname and the link text from assetname, even
                    // for user relations; uname and udom are used only to build the link.
                    writer.Write(HttpUtility.HtmlEncode(relation["fullassetname"]));
                    writer.Write("\" style=\"color: #0084B4;\" href=\"");
                    writer.Write(prefix);
                    // uname and udom are URL-encoded for the query. The separator is written as
                    // &amp; because the URL sits inside an HTML attribute.
                    writer.Write("user.aspx?username=");
                    writer.Write(Server.UrlEncode(relation["uname"].ToString()));
                    writer.Write("&amp;userdomain=");
                    writer.Write(Server.UrlEncode(relation["udom"].ToString()));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(relation["assetname"].ToString()));
                    writer.Write("</a>\n                                        ");
                } else {
                    writer.Write("\n                                            <span>Built-in Admin</span>\n                                        ");
                }
                writer.Write("\n                                    </td>\n                                ");
            } else {
                writer.Write("\n                                    <td><img alt=\"\" src=\"");
                writer.Write(prefix);
                writer.Write("images/");
                // For asset relations, icon names the other asset's image and otherassetid is the
                // link target. The id is HTML-encoded rather than URL-encoded.
                writer.Write(HttpUtility.HtmlEncode(relation["icon"]));
                writer.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\n                                    <td>\n                                        <a title=\"");
                writer.Write(HttpUtility.HtmlEncode(relation["fullassetname"]));
                writer.Write("\" href=\"");
                writer.Write(prefix);
                writer.Write("asset.aspx?assetid=");
                writer.Write(HttpUtility.HtmlEncode(relation["otherassetid"]));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(relation["assetname"]));
                writer.Write("</a>\n                                    </td>\n                                ");
            }
            writer.Write("\n                            </tr>\n                        ");
        }
        writer.Write("\n                    </table>\n                </div>\n            ");
    }

    /// <summary>
    /// Overrides the whole render, so only the output written here is sent; no-cache headers keep
    /// the pop-up from showing stale data.
    /// </summary>
    protected override void Render(HtmlTextWriter writer) {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        // Response.Expires is counted in minutes, so -1 marks the response as already expired one
        // minute before it was sent.
        Response.Expires = -1;
        // With no hover type, only a style is sent that hides the #load element, so the loading
        // indicator goes away.
        if (type == HoverType.None) {
            writer.Write("\n<style type=\"text/css\">\n    #load {\n        display: none !important;\n    }\n</style>\n");
            return;
        }
        // Every later branch is wrapped in the #hvr div opened here and closed at the end,
        // including the not-found message and the style-only fallback. Only the HoverType.None
        // case returns before this.
        writer.Write("\n<div id=\"hvr\" style=\"background-color:#FFFFFF;\">\n");
        // Events are loaded into ev, not ItemData, so an event with no data rows still renders;
        // otherwise an empty ItemData means the item was not found.
        if (ItemData.Rows.Count == 0 && ev == null) {
            // The not-found message uses the same 416-pixel width as the asset and ticket tables,
            // so the pop-up keeps its size.
            writer.Write("\n    <table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\n        <tr>\n        <td>\n            <div style=\"padding:30px\" class=\"rred\">This ");
            // Helpdesk users and credentials fall through to the word "user".
            writer.Write(HttpUtility.HtmlEncode(type == HoverType.Ticket ? "ticket" : type == HoverType.Asset ? "asset" : type == HoverType.Event ? "event" : "user"));
            writer.Write(" does not exist or is deleted.</div>\n        </td>\n        </tr>\n    </table>\n");
        } else if (type == HoverType.Asset) {
            RenderAsset(writer);
        } else if (type == HoverType.User) {
            RenderDirectoryUser(writer);
        } else if (type == HoverType.HelpdeskUser) {
            RenderHelpdeskUser(writer);
        } else if (type == HoverType.Ticket) {
            RenderTicket(writer);
        } else if (type == HoverType.Event) {
            RenderEvent(writer);
        } else if (type == HoverType.Credential) {
            // Credentials show a single cell holding the first row's CredentialTypeInfo value,
            // with no label.
            writer.Write("\n            <table width=\"396\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"margin-left: 10px; margin-bottom:10px\">\n                <tr>\n                    <td  valign=\"middle\">                         \n                            ");
            writer.Write(ItemData.Rows[0]["CredentialTypeInfo"]);
            writer.Write("                                            \n                    </td>\n                </tr>\n            </table>\n    ");
        } else {
            // Any hover type not handled above hides the loading indicator inside the #hvr
            // wrapper. In the HoverType.None case, the same style is sent alone.
            writer.Write("\n\n    <style type=\"text/css\">\n        #load {\n            display: none !important;\n        }\n    </style>\n    ");
        }
        writer.Write("\n</div>\n");
    }

    /// <summary>
    /// FeatureGatingQuerystring is appended to the given gating URL and HTML-encoded for the
    /// attribute.
    /// </summary>
    private void WriteFeatureGatingLink(HtmlTextWriter writer, string url, string indent) {
        writer.Write("\n" + indent + "<a href=\"" + url);
        writer.Write(HttpUtility.HtmlEncode(FeatureGatingQuerystring));
        // The link opens in a new window, and its text is always "Information not scanned",
        // whichever row it replaces.
        writer.Write("\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a>\n");
    }

    /// <summary>
    /// Writes a link to another asset's page, with assetId HTML-encoded as the AssetID value and
    /// name HTML-encoded as the text. The pool, host and vCenter rows call it when feature access
    /// is granted.
    /// </summary>
    private void WriteHostLink(HtmlTextWriter writer, string prefix, object assetId, string name) {
        writer.Write("\n                        <a href=\"");
        writer.Write(prefix);
        writer.Write("asset.aspx?AssetID=");
        writer.Write(HttpUtility.HtmlEncode(assetId));
        writer.Write("\">");
        writer.Write(HttpUtility.HtmlEncode(name));
        writer.Write("</a>\n                    ");
    }

    /// <summary>
    /// Writes the asset card from ItemData.Rows[0]. It writes an optional edit link, then a header
    /// with the picture or icon, the name, the address line and the type link, then one labelled
    /// row per non-empty column, the relations row, and finally a button bar. The buttons depend on
    /// assetType and on the page's counters. comp is the asset id used in every link back to this
    /// asset's pages.
    /// </summary>
    private void RenderAsset(HtmlTextWriter writer) {
        DataRow row = ItemData.Rows[0];
        // comp is taken raw from the request. It is URL-encoded wherever it enters a link and is
        // parsed as an integer for the picture lookup.
        string comp = Request["comp"];
        string prefix = General.PathPrefix();
        var currentUser = LS.User.Current();

        // The edit link needs the EditAssets role and is absolutely positioned at the top-right
        // corner of the pop-up.
        if (currentUser.IsInRole(Permission.EditAssets)) {
            // Type 66 assets are edited through Map.aspx; all other types use editasset.aspx.
            string editPage = row["Assettype"].ToString() == "66" ? "Map.aspx" : "editasset.aspx";
            writer.Write("\n            <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
            writer.Write(prefix);
            writer.Write(editPage + "?assetid=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("\">");
            writer.Write(Strings.UCaseFirst(Tr.Do("edit", Tr.TranslationEncoding.HTML, new object[0])));
            writer.Write("</a> \n        ");
        }
        // Opens the outer 416-pixel table and the header row. The header holds the picture cell
        // and then a nested table for the name, address and type lines.
        writer.Write("\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\n  <tr>\n    <td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\n      <tr>\n        ");
        // int.Parse throws when comp is not an integer, so a non-numeric comp fails here before
        // any thumbnail lookup. Picture files are named after the numeric asset id.
        if (File.Exists(Server.MapPath("~/assetpictures/\\" + int.Parse(comp)) + ".jpg")) {
            writer.Write("\n            <td width=\"52\"><img src=\"");
            writer.Write(prefix);
            writer.Write("Thumbnail.aspx?assetid=");
            // comp is URL-encoded for the query value and then HTML-encoded for the attribute.
            writer.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(comp)));
            // size=100 requests the 100-pixel image that matches the width and height attributes
            // written after it.
            writer.Write("&size=100");
            // The thumbnail version map lives in application state and may be absent; the image
            // version is only added when this asset has an entry.
            if (Application["AssetThumbnailVersions"] != null) {
                Dictionary<int, int> versions = (Dictionary<int, int>)Application["AssetThumbnailVersions"];
                // int.Parse(comp) is repeated for the key check and the lookup. It has already
                // succeeded once in the File.Exists test, so it cannot throw here.
                if (versions.ContainsKey(int.Parse(comp)))
                    Response.Write("&imageversion=" + versions[int.Parse(comp)]);
            }
            writer.Write("\" alt=\"\"  hspace=\"6\" class=\"picbox\" width=\"100\" height=\"100\"/></td>\n        ");
        } else {
            // Without a picture file, the cell shows a 50-pixel icon instead of the 100-pixel
            // thumbnail.
            writer.Write("\n        <td width=\"52\" ><img width=\"50\" height=\"50\" src=\"");
            writer.Write(prefix);
            writer.Write("images/");
            // Asset type −1 chooses among three built-in computer images: greyed when state is not
            // "1", normal when an OS is known, and "nok" otherwise. Other types use their own
            // 48-pixel icon.
            if ((int)row["assettype"] == -1) {
                if (row["state"].ToString() != "1")
                    writer.Write("computerbiggr.png");
                else if (row["OS"].ToString() != "")
                    writer.Write("computerbig.png");
                else
                    writer.Write("computerbignok.png");
            } else {
                // AssettypeIcon48 is a file name under images/. It is HTML-encoded here, while the
                // 16-pixel type icon further down is URL-encoded.
                writer.Write(HttpUtility.HtmlEncode(row["AssettypeIcon48"].ToString()));
            }
            writer.Write("\" alt=\"\" hspace=\"14\" ");
            // The vertical spacing differs by a pixel between the built-in computer image and type
            // icons.
            writer.Write((int)row["assettype"] != -1 ? "vspace=\"3\"" : "vspace=\"2\"");
            writer.Write(" /></td>\n        ");
        }
        // The cast requires assettype to hold a boxed int; DBNull or another numeric type would
        // throw. The value drives the address line, the Config buttons and the Location, Events
        // and History layout.
        int assetType = (int)row["assettype"];
        writer.Write("\n        <td><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\n          <tr>\n            <td class=\"lijntje\"><span class=\"bigt\" >\n              ");
        // An empty fqdn falls back to Assetname, which is printed whole without the grey split.
        string fqdn = row["fqdn"].ToString();
        if (fqdn != "") {
            // When there is no dot, the whole FQDN is printed plainly; otherwise the part before
            // the dot is printed normally and the rest in small grey text.
            int dot = Strings.InStr(fqdn, ".");
            if (dot != -1) {
                writer.Write(HttpUtility.HtmlEncode(Strings.Left(fqdn, dot)));
                writer.Write("<font color=\"#999999\" size=\"1\">");
                writer.Write(HttpUtility.HtmlEncode(Strings.Mid(fqdn, dot)));
                writer.Write("</font>\n              ");
            } else {
                writer.Write(HttpUtility.HtmlEncode(fqdn));
                writer.Write("\n              ");
            }
        } else {
            writer.Write(HttpUtility.HtmlEncode(row["Assetname"].ToString()));
            writer.Write("\n              ");
        }
        writer.Write("\n              </span>\n             \n              ");
        // Any state other than "1" appends the Statename in red after the name. This matches the
        // greyed computer image chosen for type -1 in the picture cell.
        if (row["state"].ToString() != "1") {
            writer.Write("\n              - <font color=\"#FF0000\">");
            writer.Write(HttpUtility.HtmlEncode(row["Statename"].ToString()));
            writer.Write("</font>\n              ");
        }
        writer.Write("</td>\n            </tr>\n          <tr>\n            <td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\n            ");
        // For types other than -1, the second header line shows IP and MAC; type 66 also shows its
        // child count first. Type -1 shows IP, domain and an optional description instead.
        if (assetType != -1) {
            // Type 66 also shows the count of assets placed in this location, taken from children.
            if (assetType == 66) {
                writer.Write(HttpUtility.HtmlEncode(children));
                writer.Write("&nbsp; assets in location \n                   ");
            }
            writer.Write(HttpUtility.HtmlEncode(row["IP Address"]));
            writer.Write("\n\n                  ");
            // The dash is written only when both the IP and the MAC are present. A MAC alone
            // appears without a dash, and an IP alone ends the line.
            if (row["mac"].ToString() != "") {
                if (row["IP Address"].ToString() != "")
                    writer.Write("\n                            -\n                        ");
                writer.Write(HttpUtility.HtmlEncode(row["mac"]));
                writer.Write("\n                    ");
            }
        } else {
            writer.Write(HttpUtility.HtmlEncode(row["IP Address"]));
            // For type -1 the dash after the IP is written in every case, so an empty IP leaves
            // the line starting with " - " before the domain.
            writer.Write(" - ");
            writer.Write(HttpUtility.HtmlEncode(row["Domain"].ToString()));
            writer.Write("\n                  ");
            if (row["Description"].ToString() != "") {
                writer.Write("\n                    - <span style=\"word-wrap:break-word; width: 250px;\">");
                writer.Write(HttpUtility.HtmlEncode(row["Description"].ToString()));
                writer.Write("</span>\n                  ");
            }
        }
        // The stored chunk ends inside an img src attribute, and the following writes complete it
        // with the 16-pixel type icon path. The chunk's offset and length must match the markup
        // resource.
        WriteUTF8ResourceString(writer, 10409, 387, true);
        writer.Write(prefix);
        writer.Write("images/");
        writer.Write(Server.UrlEncode(row["AssettypeIcon16"].ToString()));
        writer.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a href=\"");
        writer.Write(prefix);
        // The type name is placed between "All%20" and "%20assets" in the report title and is
        // URL-encoded, which turns spaces into '+'. For example, a type named "My Type" with
        // assettype -1 gives title=All%20My+Type%20assets&@devicetype=-1.
        writer.Write("Report/report.aspx?det=Web50getdevicebytype&title=All%20");
        writer.Write(Server.UrlEncode(row["assettypename"].ToString()));
        writer.Write("%20assets&@devicetype=");
        writer.Write(Server.UrlEncode(row["assettype"].ToString()));
        writer.Write("\">");
        writer.Write(HttpUtility.HtmlEncode(row["assettypename"].ToString()));
        writer.Write("</a></td>\n        </tr>\n\n      ");

        // The DBNull check must come first: the empty ToString() short-circuits before the (int)
        // casts, which would throw on a null Sortorder. Sortorder 99 and values up to 17 are
        // excluded; for example, 18 counts, and 17 and 99 do not.
        bool windowsTen = row["Sortorder"].ToString() != "" && (int)row["Sortorder"] != 99 && (int)row["Sortorder"] > 17;
        // The generic OS row is only for assets without OSRelease; assets with OSRelease get their
        // own OS row further down, so the two never both appear from these branches.
        if (row["OS"].ToString() != "" && row["OSRelease"].ToString() == "") {
            writer.Write("\n        <tr>\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>OS:</strong>&nbsp;</td>\n          <td class=\"stippel\">\n              ");
            // An OS name without "windows" (case-insensitive) gets the Linux icon; Windows names
            // get "ten16" or "os" depending on windowsTen.
            string osIcon = !row["OS"].ToString().ToLowerInvariant().Contains("windows") ? "osLinux" : windowsTen ? "ten16" : "os";
            writer.Write("\n              <img src=\"");
            writer.Write(prefix);
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(osIcon));
            writer.Write(".png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\n              <span>\n                  ");
            // Trademark markers and "microsoft" are stripped before display; the result is trimmed
            // so a removed leading word leaves no space.
            writer.Write(HttpUtility.HtmlEncode(Strings.Trim(Strings.Replace(Strings.Replace(Strings.Replace(Strings.Replace(Strings.Replace(row["OS"].ToString(), "(R)", ""), "(TM)", ""), "®", ""), "™", ""), "microsoft", ""))));
            writer.Write("\n                  ");
            // Only the first three characters of systemtype are compared, lower-cased, with "x64".
            // A value starting with "X64" therefore also adds the "(x64)" suffix, while any other
            // prefix adds nothing.
            if (Strings.LCase(Strings.Left(row["systemtype"].ToString(), 3)) == "x64")
                writer.Write("\n                  (x64)\n                  ");
            // Service pack "0" and empty are both treated as "no service pack".
            if (row["SP"].ToString() != "0" && row["SP"].ToString() != "") {
                writer.Write("\n                    SP");
                writer.Write(HttpUtility.HtmlEncode(row["SP"].ToString()));
                writer.Write("\n                  ");
            }
            writer.Write("\n              </span>\n          </td>\n        </tr>\n    ");
        }
        // The SystemVersion row does not depend on the OS and OSRelease checks, so an asset can
        // show it next to either of those OS rows.
        if (row["SystemVersion"].ToString() != "") {
            writer.Write("\n        <tr>\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>OS:</strong>&nbsp;</td>\n          <td class=\"stippel\">\n              <img src=\"");
            writer.Write(prefix);
            writer.Write("images/");
            writer.Write(Server.UrlEncode(row["AssettypeIcon16"].ToString()));
            writer.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\n              <span>");
            writer.Write(HttpUtility.HtmlEncode(row["SystemVersion"].ToString()));
            writer.Write("</span>\n          </td>\n        </tr>\n    ");
        }
        if (windowsTen) {
            // The Build row needs both Build and OSName. The report link passes them as @build and
            // @OS, and the title reads "<OSname> computers with build <Build>" with each part
            // URL-encoded.
            if (row["Build"].ToString() != "" && row["OSName"].ToString() != "") {
                writer.Write("\n            <tr>\n                <td align=\"right\" valign=\"top\"><strong>Build:</strong>&nbsp;</td>\n                <td align=\"left\" class=\"stippel\">\n                    <img src=\"");
                writer.Write(prefix);
                writer.Write("images/ten16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\n                    <a href=\"");
                writer.Write(prefix);
                writer.Write("Report/report.aspx?det=Web50GetOSBuild&amp;title=");
                writer.Write(HttpUtility.UrlEncode(row["OSname"].ToString()));
                writer.Write("%20computers%20with%20build%20");
                writer.Write(HttpUtility.UrlEncode(row["Build"].ToString()));
                writer.Write("&amp;@OS=");
                writer.Write(HttpUtility.UrlEncode(row["OSName"].ToString()));
                writer.Write("&amp;@build=");
                writer.Write(HttpUtility.UrlEncode(row["Build"].ToString()));
                writer.Write("\">\n                        ");
                writer.Write(HttpUtility.HtmlEncode(row["Build"].ToString()));
                writer.Write("\n                    </a>\n                </td>\n            </tr>\n        ");
            }
            // The Version row needs only Version. An empty OSName leaves the title prefix and the
            // @OS parameter empty.
            if (row["Version"].ToString() != "") {
                writer.Write("\n            <tr>\n                <td align=\"right\" valign=\"top\"><strong>Version:</strong>&nbsp;</td>\n                <td align=\"left\" class=\"stippel\">\n                    <img src=\"");
                writer.Write(prefix);
                writer.Write("images/ten16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\n                    <a href=\"");
                writer.Write(prefix);
                writer.Write("Report/report.aspx?det=Web50GetOSVersion&amp;title=");
                writer.Write(HttpUtility.UrlEncode(row["OSname"].ToString()));
                writer.Write("%20computers%20with%20OS%20version%20");
                writer.Write(HttpUtility.UrlEncode(row["Version"].ToString()));
                writer.Write("&amp;@OS=");
                writer.Write(HttpUtility.UrlEncode(row["OSName"].ToString()));
                writer.Write("&amp;@version=");
                writer.Write(HttpUtility.UrlEncode(row["Version"].ToString()));
                writer.Write("\">\n                        ");
                writer.Write(HttpUtility.HtmlEncode(row["Version"].ToString()));
                writer.Write("\n                    </a>\n                </td>\n            </tr>\n        ");
            }
        }
        // This row appears whenever OSRelease is set, and that same condition suppressed the
        // generic OS row earlier in this method.
        if (row["OSRelease"].ToString() != "") {
            writer.Write("\n            <tr>\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>OS:</strong>&nbsp;</td>\n              <td class=\"stippel\">\n                  <img src=\"");
            writer.Write(prefix);
            writer.Write("images/");
            writer.Write(Server.UrlEncode(row["AssettypeIcon16"].ToString()));
            writer.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;\n                  <span>");
            // The pattern is a backslash followed by any single character, and each such pair is
            // removed. For example, "7\.9" becomes "79".
            writer.Write(HttpUtility.HtmlEncode(Regex.Replace(row["OSRelease"].ToString(), "\\\\.", "")));
            writer.Write("</span>\n              </td>\n            </tr>\n        ");
        }
        // The PoolName, HostName and vcentername rows link to the related asset through
        // WriteHostLink when License.HasAccessToFeatures is true. The HostId row prints the id as
        // text instead. The esxihostname row is written without any license check.
        if (row["PoolName"].ToString() != "") {
            writer.Write("\n            <tr>\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>Pool:</strong>&nbsp;</td>\n                <td class=\"stippel\">\n                    <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            writer.Write(prefix);
            writer.Write("images/XENServer_Pool16.png\" alt=\"\">&nbsp;\n                    ");
            // Without access to these features, pool, host, cloud host and vCenter rows show a
            // link to the gating page instead of the linked asset name.
            if (!License.HasAccessToFeatures())
                WriteFeatureGatingLink(writer, FeatureGatingVirtualUrl, "                        ");
            else
                WriteHostLink(writer, prefix, row["PoolAssetID"], row["PoolName"].ToString());
            writer.Write("\n                </td>\n            </tr>\n        ");
        }
        if (row["HostName"].ToString() != "") {
            writer.Write("\n          <tr>\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>XenServer:</strong>&nbsp;</td>\n              <td class=\"stippel\">\n                  <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            writer.Write(prefix);
            writer.Write("images/XENServer_Host16.png\" alt=\"\">&nbsp;\n                    ");
            if (!License.HasAccessToFeatures())
                WriteFeatureGatingLink(writer, FeatureGatingVirtualUrl, "                        ");
            else
                WriteHostLink(writer, prefix, row["HostAssetID"], row["HostName"].ToString());
            writer.Write("\n              </td>\n          </tr>\n        ");
        }
        // When features are accessible, HostId is printed as plain HTML-encoded text, because
        // there is no related asset id to link to.
        if (row["HostId"].ToString() != "") {
            writer.Write("\n          <tr>\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>Host:</strong>&nbsp;</td>\n              <td class=\"stippel\">\n                  <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            writer.Write(prefix);
            writer.Write("images/Host1_16.png\" alt=\"\">&nbsp;\n                  ");
            if (!License.HasAccessToFeatures()) {
                WriteFeatureGatingLink(writer, FeatureGatingCloudUrl, "                      ");
            } else {
                writer.Write(HttpUtility.HtmlEncode(row["HostId"].ToString()));
                writer.Write(" \n                  ");
            }
            writer.Write("\n              </td>\n          </tr>\n      ");
        }
        // This row always links to esxihostassetid. The same column also sets vm=1 on the Config
        // link for types -1 and 52.
        if (row["esxihostname"].ToString() != "") {
            writer.Write("\n          <tr>\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>ESXi server:</strong>&nbsp;</td>\n              <td class=\"stippel\">\n                  <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            writer.Write(prefix);
            writer.Write("images/vmware16.png\" alt=\"\">&nbsp;\n                        <a href=\"");
            writer.Write(prefix);
            writer.Write("asset.aspx?AssetID=");
            writer.Write(HttpUtility.HtmlEncode(row["esxihostassetid"]));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(row["esxihostname"].ToString()));
            writer.Write("</a>\n              </td>\n          </tr>\n        ");
        }
        if (row["vcentername"].ToString() != "") {
            writer.Write("\n          <tr>\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>VCenter:</strong>&nbsp;</td>\n              <td class=\"stippel\">\n                  <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            writer.Write(prefix);
            writer.Write("images/vcenter16.png\" alt=\"\">&nbsp;\n                    ");
            if (!License.HasAccessToFeatures())
                WriteFeatureGatingLink(writer, FeatureGatingVirtualUrl, "                        ");
            else
                WriteHostLink(writer, prefix, row["vcenterassetid"], row["vcentername"].ToString());
            writer.Write("\n              </td>\n          </tr>\n      ");
        }
        // Server.UrlEncode is used for both the @domain parameter and the "Computers in" title, so
        // spaces become '+'. The visible link text is HTML-encoded.
        if (row["domain"].ToString() != "") {
            writer.Write("\n        <tr>\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>Domain:</strong>&nbsp;</td>\n          <td class=\"stippel\">\n              <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            writer.Write(prefix);
            writer.Write("images/domain.gif\" alt=\"\">&nbsp;\n              <a href=\"");
            writer.Write(prefix);
            writer.Write("Report/report.aspx?det=Web50getdomain&@domain=");
            writer.Write(Server.UrlEncode(row["domain"].ToString()));
            writer.Write("&title=Computers%20in%20");
            writer.Write(Server.UrlEncode(row["domain"].ToString()));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(row["domain"].ToString()));
            writer.Write("</a>\n          </td>\n        </tr>\n      ");
        }
        // Type 66 and assets without an IP address get no IP Location row. An empty iplocation
        // still produces a link labelled "Unknown".
        if (row["Assettype"].ToString() != "66" && row["IP Address"].ToString() != "") {
            writer.Write("\n            <tr>\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>IP Location:</strong>&nbsp;</td>\n              <td class=\"stippel\">\n                  <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            writer.Write(prefix);
            writer.Write("images/network.gif\" alt=\"\">&nbsp;\n                  <a href=\"");
            writer.Write(prefix);
            writer.Write("Report/report.aspx?det=web50get1IPlocation&amp;@iplocation=");
            writer.Write(HttpUtility.UrlEncode(row["iplocation"].ToString()));
            writer.Write("&amp;title=IP Location ");
            writer.Write(HttpUtility.UrlEncode(row["iplocation"].ToString()));
            writer.Write("\" >\n                ");
            if (string.IsNullOrEmpty(row["iplocation"].ToString()))
                writer.Write("Unknown");
            else
                writer.Write(HttpUtility.HtmlEncode(row["iplocation"].ToString()));
            writer.Write("\n              </a>\n              </td>\n            </tr>\n        ");
        }
        // The Manufacturer and Model rows follow the same pattern: the value is URL-encoded into
        // both the report title and its parameter, and HTML-encoded as the link text.
        if (row["Manufacturer"].ToString() != "") {
            writer.Write("\n        <tr>\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>Manufacturer:</strong>&nbsp;</td>\n          <td class=\"stippel\">\n              <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            writer.Write(prefix);
            writer.Write("images/vendor.png\" alt=\"\">&nbsp;\n              <a href=\"");
            writer.Write(prefix);
            writer.Write("Report/report.aspx?det=web50getbymanufacturer&title=Assets%20from%20");
            writer.Write(Server.UrlEncode(row["Manufacturer"].ToString()));
            writer.Write("&@manufacturer=");
            writer.Write(Server.UrlEncode(row["Manufacturer"].ToString()));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(row["Manufacturer"].ToString()));
            writer.Write("</a>\n          </td>\n        </tr>\n        ");
        }
        if (row["Model"].ToString() != "") {
            writer.Write("\n        <tr>\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>Model:</strong>&nbsp;</td>\n          <td class=\"stippel\">\n              <img width=\"16\" height=\"16\" align=\"absbottom\" src=\"");
            writer.Write(prefix);
            writer.Write("images/modeloverview.png\" alt=\"\">&nbsp;\n              <a href=\"");
            writer.Write(prefix);
            writer.Write("Report/report.aspx?det=web50findbymodel&title=Model%20");
            writer.Write(Server.UrlEncode(row["Model"].ToString()));
            writer.Write("&@model=");
            writer.Write(Server.UrlEncode(row["Model"].ToString()));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(row["Model"].ToString()));
            writer.Write("</a>\n          </td>\n        </tr>\n        ");
        }
        // When Username is set, the stored chunk opens a last-user row with a 16-pixel avatar and
        // a profile link. When only Displayname is set, a simpler row shows the avatar and the
        // name without a link. When neither is set, no row is written.
        if (row["Username"].ToString() != "") {
            // The chunk ends inside the avatar's src attribute, and the following writes complete
            // the Thumbnail.aspx URL with user, domain and size.
            WriteUTF8ResourceString(writer, 10796, 278, true);
            writer.Write(prefix);
            writer.Write("Thumbnail.aspx?user=");
            writer.Write(HttpUtility.UrlEncode(row["Username"].ToString()));
            writer.Write("&domain=");
            writer.Write(HttpUtility.UrlEncode(row["userdomain"].ToString()));
            writer.Write("&size=16");
            // GetUserImageVersion output is appended directly to the URL, so it must already be a
            // query fragment (or empty).
            writer.Write(HelpdeskActions.GetUserImageVersion("", row["userdomain"].ToString(), row["username"].ToString()));
            writer.Write("\">&nbsp;\n                  ");
            // Built-in admin accounts get a plain label and no user-profile link.
            if (!IsBuiltInAdmin(row["userdomain"].ToString(), row["Username"].ToString())) {
                writer.Write("\n                      <a href=\"");
                writer.Write(prefix);
                writer.Write("user.aspx?username=");
                writer.Write(HttpUtility.UrlEncode(row["Username"].ToString()));
                writer.Write("&amp;userdomain=");
                writer.Write(HttpUtility.UrlEncode(row["userdomain"].ToString()));
                writer.Write("\">\n                          ");
                if (row["Displayname"].ToString() != "") {
                    writer.Write(HttpUtility.HtmlEncode(row["Displayname"].ToString()));
                } else {
                    writer.Write(HttpUtility.HtmlEncode(row["Userdomain"].ToString()));
                    writer.Write("\\");
                    writer.Write(HttpUtility.HtmlEncode(row["Username"].ToString()));
                }
                writer.Write("\n                          ");
                writer.Write("\n                      </a>\n                ");
            } else {
                writer.Write("\n                    <span>Built-in Admin</span>\n                ");
            }
            writer.Write("\n              </td>\n            </tr>\n          ");
        } else if (row["Displayname"].ToString() != "") {
            writer.Write("\n              <tr>\n                  <td width=\"74\" align=\"right\" valign=\"top\"><strong>Last user:&nbsp;</strong></td>\n                  <td class=\"stippel\">\n                      <img class=\"rimage avatar\" src=\"Thumbnail.aspx?user=");
            writer.Write(HttpUtility.UrlEncode(row["Displayname"].ToString()));
            writer.Write("&amp;size=16");
            // Here GetUserImageVersion receives an empty domain and Displayname as the user name,
            // because this row has no account columns.
            writer.Write(HelpdeskActions.GetUserImageVersion("", "", row["Displayname"].ToString()));
            writer.Write("\" alt=\"\" width=\"16\" border=\"0\" height=\"16\" align=\"absbottom\" style=\"border: 0px;\"/>\n                      ");
            writer.Write(HttpUtility.HtmlEncode(row["Displayname"]));
            writer.Write("\n                  </td>\n              </tr>\n          ");
        }
        writer.Write("\n        <tr>\n          <td width=\"74\" align=\"right\" valign=\"top\"><strong>First seen:</strong>&nbsp;</td>\n          <td class=\"stippel\">");
        // The cast requires "first seen" to be non-null; unlike the other dates, it has no empty
        // check.
        writer.Write(((DateTime)row["first seen"]).ToString(currentUser.DateTimeFormat));
        writer.Write("</td>\n        </tr>\n         ");
        // For DBNull, ToString gives "" and the row is skipped, so the cast to DateTime below only
        // sees real dates.
        if (row["lastseen"].ToString() != "") {
            writer.Write("\n        <tr>\n          ");
            // For type 66 the same timestamp is labelled "Last changed" instead of "Last seen".
            if (row["Assettype"].ToString() != "66")
                writer.Write("  \n            <td width=\"74\" align=\"right\" valign=\"top\"><strong>Last seen:</strong>&nbsp;</td> \n          ");
            else
                writer.Write("\n             <td width=\"74\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Last changed:</strong>&nbsp;</td>\n             ");
            writer.Write("\n\t\t<td class=\"stippel\">");
            writer.Write(((DateTime)row["lastseen"]).ToString(currentUser.DateTimeFormat));
            writer.Write("</td>\n        </tr>\n        ");
        }
        // Last tried is shown only when it differs from lastseen, so a successful last attempt
        // adds no row. It uses a seconds-precision format instead of the user's date-time format.
        if (row["Lasttried"].ToString() != row["lastseen"].ToString() && row["Lasttried"].ToString() != "") {
            writer.Write("\n            <tr>\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>Last tried:</strong>&nbsp;</td>\n                <td align=\"left\" class=\"stippel\"><span class=\"rred\">");
            writer.Write(((DateTime)row["Lasttried"]).ToString(currentUser.DateFormat + " HH:mm:ss"));
            writer.Write("</span></td>\n            </tr>\n        ");
        }
        // The relations row is built in FrameworkInitialize and rendered here by hand, so it
        // appears inside the asset table, not at the page end.
        assetrelationsdiv.RenderControl(writer);
        // The stored chunk opens the button bar and ends inside the Summary link's href, which the
        // next writes complete with this asset's id.
        WriteUTF8ResourceString(writer, 11074, 314, true);
        writer.Write(prefix);
        writer.Write("asset.aspx?AssetID=");
        writer.Write(HttpUtility.UrlEncode(comp));
        writer.Write("\" ><img src=\"");
        writer.Write(prefix);
        writer.Write("images/");
        writer.Write(HttpUtility.UrlEncode(row["AssettypeIcon16"].ToString()));
        writer.Write("\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\n              Summary</a></td>\n              ");

        // A HostTypeId of 0 or DBNull means no cloud host. Azure additionally needs a non-zero
        // AzureVmId. Each flag becomes a query fragment, and the AWS one starts with "&" so it can
        // follow the Azure flag directly.
        string azureFlag = Utils.FixDbNull<int>(row["HostTypeId"]) != 0 && (HostType)row["HostTypeId"] == HostType.Azure && Utils.FixDbNull<int>(row["AzureVmId"]) != 0 ? "showAzure=1" : "showAzure=0";
        string awsFlag = Utils.FixDbNull<int>(row["HostTypeId"]) != 0 && (HostType)row["HostTypeId"] == HostType.Aws ? "&showAws=1" : "&showAws=0";
        // Shared tail of the single Config buttons: it closes the src of the img opened by the
        // caller and adds the "Config" caption. Each caller appends its own closing tags after it.
        string configImage = "images/config.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />Config\n";

        // Only the types listed in this chain get Config or Software buttons; any other type gets
        // only the buttons that follow the chain.
        if (assetType == -1) {
            // vm=1 marks an asset linked to an ESXi host, so the config page can show VM details.
            string vmFlag = !string.IsNullOrEmpty(row["esxihostassetid"].ToString()) ? "&vm=1" : "&vm=0";
            writer.Write("\n                <td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
            writer.Write(prefix);
            writer.Write("hardware.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            // The fixed query ends in "&amp;" so the three flags can follow. azureFlag has no
            // leading "&" but awsFlag and vmFlag do, so HTML encoding yields, for example,
            // "...&amp;lin=0&amp;showAzure=0&amp;showAws=1&amp;vm=0".
            writer.Write("&amp;maindet=hardware&amp;subdet=SystemProduct&amp;cfgname=COMPSYSPROD&amp;long=1&amp;title=Hardware : System product&amp;win=1&amp;lin=0&amp;");
            writer.Write(HttpUtility.HtmlEncode(azureFlag));
            writer.Write(HttpUtility.HtmlEncode(awsFlag));
            writer.Write(HttpUtility.HtmlEncode(vmFlag));
            writer.Write("\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/config.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />\n                    Config</a></td>\n                <td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
            writer.Write(prefix);
            writer.Write("softcomp.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&maindet=software&cfgname=Software&subdet=Pointing&long=1&Title=Software : Software\" ><img src=\"");
            writer.Write(prefix);
            writer.Write("images/software.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />\n                    Software</a></td>\n                ");
            // exchangedata "1" inserts one extra button between Software and Performance. Any
            // other value, DBNull included, leaves it out.
            if (row["exchangedata"].ToString() == "1") {
                writer.Write("\n                    <td width=\"70\" align=\"center\" class=\"lef2\">\n                        <a href=\"");
                writer.Write(prefix);
                writer.Write("AssetExchange.aspx?AssetID=");
                writer.Write(HttpUtility.UrlEncode(comp));
                writer.Write("&maindet=exchange&subdet=server\" >\n                            <img src=\"");
                writer.Write(prefix);
                writer.Write("images/exchange16.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />Exchange\n                        </a>\n                    </td>\n                ");
            }
            writer.Write("\n                <td width=\"70\" align=\"center\" class=\"lef2\">\n                    <a href=\"");
            writer.Write(prefix);
            writer.Write("Asset/Performance/cpu.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&amp;maindet=performance&amp;subdet=cpu&amp;long=1&amp;Title=Performance : CPU\" class=\"normaltext\">\n                        <img src=\"");
            writer.Write(prefix);
            writer.Write("images/performance.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br/>\n                        Performance\n                    </a>\n                </td>\n                <td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
            writer.Write(prefix);
            writer.Write("uptime.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("\" ><img src=\"");
            writer.Write(prefix);
            writer.Write("images/book_open.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />Uptime</a></td>\n              ");
        } else if (assetType == 52) {
            // Type 52 writes fixed showAzure=0 and showAws=0 instead of the computed flags, but
            // still derives vm from esxihostassetid as type -1 does.
            string vmFlag = !string.IsNullOrEmpty(row["esxihostassetid"].ToString()) ? "&vm=1" : "&vm=0";
            writer.Write("\n                <td width=\"70\" align=\"center\" class=\"lef2\">\n                    <a href=\"");
            writer.Write(prefix);
            writer.Write("hardwarelinux.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&amp;subdet=System&amp;long=1&amp;win=0&amp;lin=1&amp;xen=1&amp;showAzure=0&amp;showAws=0");
            writer.Write(HttpUtility.HtmlEncode(vmFlag));
            writer.Write("\" >\n                        <img src=\"");
            writer.Write(prefix);
            writer.Write(configImage + "                    </a>\n                </td>\n              ");
        } else if (assetType == 71) {
            writer.Write("\n                  <td width=\"70\" align=\"center\" class=\"lef2\">\n                      <a href=\"");
            writer.Write(prefix);
            writer.Write("configcitrixpool.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&amp;subdet=Patch&amp;long=0\" >\n                          <img src=\"");
            writer.Write(prefix);
            writer.Write(configImage + "                      </a>\n                  </td>\n              ");
        } else if (assetType == 72) {
            // The list is fetched before any markup for this button is written, because its first
            // entry supplies the subdet value.
            var extraInfoTypes = CitrixGuestController.GetExtraInfoTypes();
            writer.Write("\n                  <td width=\"70\" align=\"center\" class=\"lef2\">\n                      <a href=\"");
            writer.Write(prefix);
            writer.Write("configcitrixguest.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&amp;subdet=ExtraInfo_");
            // Takes the first extra-info type as the default subpage; this requires the list to be
            // non-empty.
            writer.Write(extraInfoTypes[0].InfoTypeId);
            writer.Write("&amp;long=1&amp\" >\n                          <img src=\"");
            writer.Write(prefix);
            writer.Write(configImage + "                      </a>\n                  </td>\n              ");
        } else if (assetType == 18) {
            writer.Write("\n                    <td width=\"70\" align=\"center\" class=\"lef2\">\n                        <a href=\"");
            writer.Write(prefix);
            writer.Write("configvmwareserver.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&amp;subdet=Vmwareserver&amp;long=0\" >\n                            <img src=\"");
            writer.Write(prefix);
            writer.Write(configImage + "                        </a>\n                    </td>\n                ");
        } else if (assetType == 70) {
            writer.Write("\n                    <td width=\"70\" align=\"center\" class=\"lef2\">\n                        <a href=\"");
            writer.Write(prefix);
            writer.Write("configvmwareguest.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&amp;maindet=Vmwareguest&amp;subdet=Vmwareguest&amp;long=0&amp;win=0&amp;lin=0&amp;vm=1\" >\n                            <img src=\"");
            writer.Write(prefix);
            writer.Write(configImage + "                        </a>\n                    </td>\n                ");
        } else if (assetType == 74) {
            writer.Write("\n                    <td width=\"70\" align=\"center\" class=\"lef2\">\n                        <a href=\"");
            writer.Write(prefix);
            writer.Write("Asset/Azure/Network.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&amp;maindet=azure&amp;subdet=azurenetwork&amp;long=0&amp;win=0&amp;lin=0&amp;vm=0&amp;showAzure=1&amp;showAws=0\" >\n                            <img src=\"");
            writer.Write(prefix);
            writer.Write(configImage + "                        </a>\n                    </td>\n                ");
        } else if (assetType == 78) {
            writer.Write("\n                    <td width=\"70\" align=\"center\" class=\"lef2\">\n                        <a href=\"");
            writer.Write(prefix);
            writer.Write("Asset/Aws/awsconfig.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&maindet=awsinstance&cfgname=aws&subdet=AWSInstanceInformation&icon=aws&Title=Instance&long=1&win=0&lin=0&vm=0&showAzure=0&showAws=1\">\n                            <img src=\"");
            writer.Write(prefix);
            writer.Write(configImage + "                        </a>\n                    </td>\n                ");
        } else if (assetType == 11) {
            // Type 11 gets a Config link with the computed cloud flags and no vm flag, followed by
            // a Software button that links to softlinux.aspx.
            writer.Write("\n                    <td width=\"70\" align=\"center\" class=\"lef2\">\n                        <a href=\"");
            writer.Write(prefix);
            writer.Write("hardwarelinux.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&amp;maindet=System&amp;subdet=System&amp;long=1&amp;lin=1&amp;xen=0&amp;");
            writer.Write(HttpUtility.HtmlEncode(azureFlag));
            writer.Write(HttpUtility.HtmlEncode(awsFlag));
            writer.Write("\">\n                            <img src=\"");
            writer.Write(prefix);
            writer.Write(configImage + "                        </a>\n                    </td>\n                    <td width=\"70\" align=\"center\" class=\"lef2\">\n                        <img src=\"");
            writer.Write(prefix);
            writer.Write("images/software.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />\n                        <a href=\"");
            writer.Write(prefix);
            writer.Write("softlinux.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("\" >\n                            Software\n                        </a>\n                    </td>\n                ");
        } else if (assetType == 13) {
            writer.Write("\n                    <td width=\"70\" align=\"center\" class=\"lef2\">\n                        <a href=\"");
            writer.Write(prefix);
            writer.Write("hardwaremac.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&amp;subdet=System&amp;long=1\" >\n                            <img src=\"");
            writer.Write(prefix);
            // The stored chunk sits between the Config image's path prefix and the Software link's
            // href. It finishes the Config button and opens the Software cell up to that href.
            WriteUTF8ResourceString(writer, 11388, 269, true);
            writer.Write(prefix);
            writer.Write("softmac.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("\" >\n                            <img src=\"");
            writer.Write(prefix);
            writer.Write("images/software.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />Software\n                        </a>\n                    </td>\n                ");
        } else if (assetType == 69) {
            writer.Write("\n                    <td width=\"70\" align=\"center\" class=\"lef2\">\n                        \n                        <a href=\"");
            writer.Write(prefix);
            writer.Write("configvmwareguest.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&amp;subdet=Vmwareguest&amp;long=0&amp;xen=0&amp;vm=1&amp;win=0&amp;lin=0\" >\n                            <img src=\"");
            writer.Write(prefix);
            writer.Write(configImage + "                        </a>\n                    </td>\n                ");
        }
        // The Intune buttons are independent of asset type and appear for any asset with a
        // non-zero IntuneDeviceId.
        if (Utils.FixDbNull<int>(row["IntuneDeviceId"]) != 0) {
            writer.Write("\n                    <td width=\"70\" align=\"center\" class=\"lef2\">\n                        <a href=\"");
            writer.Write(prefix);
            writer.Write("Asset/Intune/IntuneDeviceDetails.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&amp;maindet=Intune\" >\n                            <img src=\"");
            writer.Write(prefix);
            writer.Write("images/intune.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />Intune\n                        </a>\n                    </td>\n                    <td width=\"70\" align=\"center\" class=\"lef2\">\n                        <a href=\"");
            writer.Write(prefix);
            writer.Write("Asset/Intune/IntuneApplications.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("&amp;maindet=Applications\" >\n                            <img src=\"");
            writer.Write(prefix);
            writer.Write("images/intuneApplications.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />Applications\n                        </a>\n                    </td>\n                ");
        }
        // For type −1 the button bar wraps: the row is closed and a second table starts, so
        // Location, Events and History go on a new line.
        if (assetType == -1)
            writer.Write("\n                    </tr></table><table style=\"border-top: 1px dotted #e1e1e1; width: 100%;\" cellpadding=\"1\" cellspacing=\"2\"><tr>\n                ");
        // The Location button depends only on inlocation, so it can appear for any asset type.
        if (inlocation) {
            writer.Write("<td width=\"70\" align=\"center\" ");
            // On the new row for type −1, Location is the first cell and gets no left separator;
            // for other types it follows earlier buttons.
            if (assetType != -1)
                writer.Write("class=\"lef2\"");
            writer.Write("><a href=\"");
            writer.Write(prefix);
            writer.Write("location.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("\" ><img src=\"");
            writer.Write(prefix);
            writer.Write("images/map16.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />Location</a></td>");
        }
        // Events and History are written only for type -1, on the second row opened for that type.
        // History always carries the lef2 separator because Events precedes it.
        if (assetType == -1) {
            writer.Write("\n                <td width=\"70\" align=\"center\" ");
            // Events needs a left separator only when a Location cell precedes it on that row.
            if (inlocation)
                writer.Write("class=\"lef2\"");
            writer.Write("><a href=\"");
            writer.Write(prefix);
            writer.Write("events.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("\" ><img src=\"");
            writer.Write(prefix);
            writer.Write("images/event.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />Events</a></td>\n                <td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
            writer.Write(prefix);
            writer.Write("hist.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("\" ><img src=\"");
            writer.Write(prefix);
            writer.Write("images/history.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />History</a></td>\n              ");
        }
        // Deployments appear only for type −1 with a positive count and deployment rights.
        if (deploym > 0 && currentUser.IsInRole(Permission.Deployment) && assetType == -1) {
            writer.Write("\n              <td width=\"80\" align=\"center\" class=\"lef2\"><a href=\"");
            writer.Write(prefix);
            writer.Write("AssetDeployments.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("\" ><img src=\"");
            writer.Write(prefix);
            writer.Write("images/package.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\n              Deployments (");
            // deploym is written as a number inside the parentheses, for example "Deployments
            // (3)".
            writer.Write(deploym);
            writer.Write(")</a></td>\n              ");
        }
        writer.Write("\n              <td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
        writer.Write(prefix);
        writer.Write("AssetDocs.aspx?AssetID=");
        writer.Write(HttpUtility.UrlEncode(comp));
        writer.Write("\" ><img src=\"");
        writer.Write(prefix);
        writer.Write("images/page_attach.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\n              Docs ");
        // Docs and Comments are always shown; a count in parentheses is added only when it is
        // positive.
        if (docs > 0) {
            writer.Write("(");
            writer.Write(docs);
            writer.Write(")");
        }
        writer.Write("</a></td>\n              <td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
        writer.Write(prefix);
        writer.Write("AssetComments.aspx?AssetID=");
        writer.Write(HttpUtility.UrlEncode(comp));
        writer.Write("\" ><img src=\"");
        writer.Write(prefix);
        writer.Write("images/comments.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\n              Comments ");
        if (comments > 0) {
            writer.Write("(");
            writer.Write(comments);
            writer.Write(")");
        }
        writer.Write("</a></td>\n              ");
        // The Tickets and Scanned OIDs buttons appear only with a positive count. Unlike Docs and
        // Comments, they are left out entirely at zero.
        if (tasks > 0) {
            writer.Write("<td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
            writer.Write(prefix);
            writer.Write("AssetTickets.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("\" ><img src=\"");
            writer.Write(prefix);
            writer.Write("images/layers-stack.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />Tickets (");
            writer.Write(HttpUtility.HtmlEncode(tasks));
            writer.Write(")</a></td>");
        }
        if (oids > 0) {
            writer.Write("<td width=\"70\" align=\"center\" class=\"lef2\"><a href=\"");
            writer.Write(prefix);
            writer.Write("assetOIDs.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(comp));
            writer.Write("\" ><img src=\"");
            writer.Write(prefix);
            writer.Write("images/node-design.png\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />Scanned OIDs (");
            writer.Write(HttpUtility.HtmlEncode(oids));
            writer.Write(")</a></td>");
        }
        // Closes the button row, the nested tables and the outer 416-pixel table opened in the
        // header. For type -1, the table closed first is the second one started for the wrapped
        // bar.
        writer.Write("\n            </tr>\n        </table></td>\n      </tr>\n    </table></td>\n  </tr>\n</table>\n");
    }

    /// <summary>
    /// Writes the directory user card from ItemData.Rows[0]: avatar and edit link, a name and
    /// e-mail header, domain, username, OU, contact rows, last computer, creation and change dates,
    /// the user relations row and optional tab buttons. It is the only Render method in this class
    /// that calls General.CheckWebsiteAccess.
    /// </summary>
    private void RenderDirectoryUser(HtmlTextWriter writer) {
        General.CheckWebsiteAccess();
        DataRow row = ItemData.Rows[0];
        string prefix = General.PathPrefix();
        var currentUser = LS.User.Current();
        // username and userdomain are read once and reused for the built-in admin check, the edit
        // link, the avatar, the domain report and the tab buttons.
        string username = row["Username"].ToString();
        string userdomain = row["Userdomain"].ToString();
        bool builtInAdmin = IsBuiltInAdmin(userdomain, username);

        // Adds a random parameter to the avatar URL on load so the browser fetches a fresh image.
        writer.Write("\n    <script type=\"text/javascript\">\n        $(document).ready(function() {\n            $('#hoverassetthumbnail').attr('src', $('#hoverassetthumbnail').attr('src') + '&ddd=' + Math.round(Math.random() * 10000));\n        });\n    </script>\n    ");
        // Built-in admin accounts get no edit link, even for users with edit rights.
        if (currentUser.IsInRole(Permission.EditAssets) && !builtInAdmin) {
            writer.Write("\n        <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
            writer.Write(prefix);
            writer.Write("user.aspx?username=");
            writer.Write(HttpUtility.UrlEncode(username));
            writer.Write("&userdomain=");
            writer.Write(HttpUtility.UrlEncode(userdomain));
            writer.Write("&edit=1\">edit</a> ");
        }
        // The stored chunk opens the card table and the avatar cell. What goes into that cell
        // depends on builtInAdmin: a linked avatar or the Built-in Admin label.
        WriteUTF8ResourceString(writer, 11657, 310, true);
        if (!builtInAdmin) {
            writer.Write("\n                    <a href=\"");
            writer.Write(prefix);
            writer.Write("user.aspx?username=");
            writer.Write(HttpUtility.UrlEncode(username));
            writer.Write("&userdomain=");
            writer.Write(HttpUtility.UrlEncode(userdomain));
            // The ready handler written at the start of this method finds this image by the id
            // hoverassetthumbnail and appends its random parameter to the src. The built-in admin
            // branch has no such image, so the handler finds nothing to change.
            writer.Write("\">\n                        <img id=\"hoverassetthumbnail\" class=\"avatar\" src=\"");
            writer.Write(prefix);
            writer.Write("Thumbnail.aspx?user=");
            writer.Write(HttpUtility.UrlEncode(username));
            writer.Write("&amp;domain=");
            writer.Write(HttpUtility.UrlEncode(userdomain));
            writer.Write("&amp;name=");
            writer.Write(HttpUtility.UrlEncode(row["Displayname"].ToString()));
            // size=80 matches the 80-pixel width and height. GetUserImageVersion's fragment
            // follows it directly in the URL.
            writer.Write("&amp;size=80");
            writer.Write(HelpdeskActions.GetUserImageVersion("", userdomain, username));
            writer.Write("\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\"  vspace=\"6\"/>\n                    </a>\n                ");
        } else {
            writer.Write("\n                    <span>Built-in Admin</span>\n                ");
        }
        // The stored chunk closes the avatar cell and opens the name line. The next literal closes
        // the span it opened right after the display name.
        WriteUTF8ResourceString(writer, 11967, 264, true);
        writer.Write(HttpUtility.HtmlEncode(row["Displayname"].ToString()));
        writer.Write("</span></td>\n                            </tr>\n                            <tr>\n                                <td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\n                                  ");
        // email appears in the header under the name and again in its own E-mail row further down
        // when non-empty.
        writer.Write(HttpUtility.HtmlEncode(row["email"]));
        writer.Write("\n                                  ");
        if (row["Description"].ToString() != "") {
            writer.Write("\n                                  - <span style=\"word-wrap:break-word; width: 250px;\">");
            writer.Write(HttpUtility.HtmlEncode(row["Description"].ToString()));
            writer.Write("</span>\n                                  ");
        }
        // The stored chunk sits between the header and the Domain row and ends inside the domain
        // report link's href.
        WriteUTF8ResourceString(writer, 12231, 501, true);
        writer.Write(prefix);
        writer.Write("Report/report.aspx?det=web50findusersbydomain&title=Users%20in%20domain%20");
        writer.Write(Server.UrlEncode(userdomain));
        writer.Write("&@domain=");
        writer.Write(Server.UrlEncode(userdomain));
        writer.Write("\">");
        // Unlike the other fields, the domain text here is URL-encoded rather than HTML-encoded.
        writer.Write(Server.UrlEncode(userdomain));
        writer.Write("</a>\n              </td>\n            </tr>\n            ");
        // The Username row appears only for a non-empty username. The Domain row before it is
        // written in every case, so an empty domain still produces that row with empty text.
        if (username != "") {
            writer.Write("\n            <tr>\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>Username:</strong>&nbsp;</td>\n              <td class=\"stippel\">");
            writer.Write(HttpUtility.HtmlEncode(row["Username"]));
            writer.Write("</td>\n            </tr>\n            ");
        }
        if (row["OU"].ToString() != "") {
            writer.Write("\n            <tr>\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>OU:</strong>&nbsp;</td>\n              <td class=\"stippel\">\n                <a style=\"white-space:normal\" href=\"");
            writer.Write(prefix);
            writer.Write("Report/report.aspx?det=web50findusersbyOU&amp;title=");
            writer.Write(HttpUtility.UrlEncode(row["OU"].ToString()));
            writer.Write("&amp;@OU=");
            writer.Write(HttpUtility.UrlEncode(row["OU"].ToString()));
            writer.Write("\">");
            // Commas get a trailing space, and then backslash-escaped commas lose their backslash.
            // For example, "OU=Sales\,EU,DC=x" shows as "OU=Sales, EU, DC=x".
            writer.Write(HttpUtility.HtmlEncode(Strings.Replace(Strings.Replace(row["OU"].ToString(), ",", ", "), "\\,", ",")));
            writer.Write("</a>\n              </td>\n            </tr>\n            ");
        }
        if (row["Telephone"].ToString() != "") {
            writer.Write("\n            <tr>\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>Telephone:</strong>&nbsp;</td>\n              <td class=\"stippel\">\n                ");
            writer.Write(HttpUtility.HtmlEncode(row["Telephone"].ToString()));
            writer.Write("\n              </td>\n            </tr>\n            ");
        }
        if (row["email"].ToString() != "") {
            writer.Write("\n            <tr>\n              <td width=\"74\" align=\"right\" valign=\"top\"><strong>E-mail:</strong>&nbsp;</td>\n              <td class=\"stippel\">\n                ");
            writer.Write(HttpUtility.HtmlEncode(row["email"].ToString()));
            writer.Write("\n              </td>\n            </tr>\n            ");
        }
        // Only the first row of lastlogon is shown, as the last computer.
        if (lastlogon.Rows.Count > 0) {
            writer.Write("\n             <tr>\n               <td width=\"100\" align=\"right\" valign=\"top\"><strong>Last Computer:</strong>&nbsp;</td>\n               <td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\"><img src=\"");
            writer.Write(prefix);
            writer.Write("images/Windows16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> <a href=\"");
            writer.Write(prefix);
            writer.Write("asset.aspx?AssetID=");
            // The link targets asset.aspx by the AssetID of the first lastlogon row. Its text is
            // General.GetAssetID applied to that row's AssetUnique value.
            writer.Write(HttpUtility.HtmlEncode(lastlogon.Rows[0]["AssetID"]));
            writer.Write("\" > ");
            writer.Write(HttpUtility.HtmlEncode(General.GetAssetID(lastlogon.Rows[0]["AssetUnique"].ToString())));
            writer.Write("</a></td>\n             </tr>\n             ");
        }
        // whenCreated and whenChanged are formatted with the viewer's DateTimeFormat and then
        // HTML-encoded. Each row is skipped when its column is empty or DBNull, which also keeps
        // the DateTime casts from failing.
        if (row["whenCreated"].ToString() != "") {
            writer.Write("\n             <tr>\n               <td align=\"right\" valign=\"top\" width=\"95\"><strong>Created:</strong>&nbsp;</td>\n               <td align=\"left\" class=\"stippel\">");
            writer.Write(HttpUtility.HtmlEncode(((DateTime)row["whenCreated"]).ToString(currentUser.DateTimeFormat)));
            writer.Write("</td>\n             </tr>\n            ");
        }
        if (row["whenChanged"].ToString() != "") {
            writer.Write("\n             <tr>\n               <td align=\"right\" valign=\"top\" width=\"95\"><strong>Changed:</strong>&nbsp;</td>\n               <td align=\"left\" class=\"stippel\">");
            writer.Write(HttpUtility.HtmlEncode(((DateTime)row["whenChanged"]).ToString(currentUser.DateTimeFormat)));
            writer.Write("</td>\n             </tr>\n            ");
        }
        // The repeater rows rendered here are whatever relationsrepeateruser was bound to;
        // BindRelation builds each row's markup at binding time.
        userrelationsdiv.RenderControl(writer);
        writer.Write("\n            ");
        // Both flags compare the column text with "1", so any other value, DBNull included, counts
        // as false.
        bool office365User = row["office365user"].ToString() == "1";
        bool exchangeUser = row["Exchangeuser"].ToString() == "1";
        // The extra tab buttons are written only when the user has an Office 365 or Exchange flag;
        // each flag adds its own button.
        if (office365User || exchangeUser) {
            // The first stored chunk and the default button, which links to user.aspx without
            // extra flags, are written before the optional buttons. The last chunk closes the
            // button row.
            WriteUTF8ResourceString(writer, 12732, 585, true);
            writer.Write(prefix);
            writer.Write("user.aspx?username=");
            writer.Write(HttpUtility.UrlEncode(username));
            writer.Write("&userdomain=");
            writer.Write(HttpUtility.UrlEncode(userdomain));
            writer.Write("\">\n                                                    <img src=\"");
            writer.Write(prefix);
            WriteUTF8ResourceString(writer, 13317, 293, true);
            if (office365User) {
                writer.Write("\n                                                <td width=\"70\" align=\"center\" class=\"lef2\">\n                                                    <a href=\"");
                writer.Write(prefix);
                writer.Write("user.aspx?username=");
                writer.Write(HttpUtility.UrlEncode(username));
                writer.Write("&userdomain=");
                writer.Write(HttpUtility.UrlEncode(userdomain));
                writer.Write("&office365=1\">\n                                                        <img src=\"");
                writer.Write(prefix);
                WriteUTF8ResourceString(writer, 13610, 315, true);
            }
            if (exchangeUser) {
                writer.Write("\n                                                <td width=\"70\" align=\"center\" class=\"lef2\">\n                                                    <a href=\"");
                writer.Write(prefix);
                writer.Write("user.aspx?username=");
                writer.Write(HttpUtility.UrlEncode(username));
                writer.Write("&userdomain=");
                writer.Write(HttpUtility.UrlEncode(userdomain));
                writer.Write("&exchange=1\">\n                                                        <img src=\"");
                writer.Write(prefix);
                WriteUTF8ResourceString(writer, 13925, 311, true);
            }
            WriteUTF8ResourceString(writer, 14236, 257, true);
        }
        // Closes the tables and the div opened by the stored chunks. This runs whether or not the
        // tab buttons were added.
        writer.Write("\n          </table>\n        </div></td>\n      </tr>\n    </table>\n");
    }

    /// <summary>
    /// Rows with an empty value are skipped; the label is translated and the value HTML-encoded.
    /// </summary>
    private void WriteHelpdeskUserField(HtmlTextWriter writer, DataRow row, string label, string column) {
        // The DataRow indexer throws when the column name does not exist. A DBNull or empty value
        // returns early, so no row is written.
        if (row[column].ToString() == "")
            return;
        writer.Write("\n            <tr>\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
        // Tr.Do is asked for HTML encoding, so the translated label is written without further
        // encoding, followed by a colon.
        writer.Write(Tr.Do(label, Tr.TranslationEncoding.HTML, new object[0]));
        writer.Write(":</strong></td>\n                <td class=\"stippel\">");
        writer.Write(HttpUtility.HtmlEncode(row[column]));
        writer.Write("</td>\n            </tr>\n            ");
    }

    /// <summary>
    /// Writes the helpdesk user card from ItemData.Rows[0]: an optional edit link, the avatar, a
    /// name and description header, then one row per non-empty contact field through
    /// WriteHelpdeskUserField.
    /// </summary>
    private void RenderHelpdeskUser(HtmlTextWriter writer) {
        DataRow row = ItemData.Rows[0];
        string prefix = General.PathPrefix();
        var currentUser = LS.User.Current();

        writer.Write("\n   <script type=\"text/javascript\">\n       $(document).ready(function () {\n           $('#hoverassetthumbnail').attr('src', $('#hoverassetthumbnail').attr('src') + '&ddd=' + Math.round(Math.random() * 10000));\n       });\n    </script>\n    ");
        // Editing a helpdesk user needs both view-users and edit-assets rights.
        if (currentUser.IsInRole(Permission.ViewUsers) && currentUser.IsInRole(Permission.EditAssets)) {
            writer.Write("\n        <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
            writer.Write(prefix);
            writer.Write("hduser.aspx?uid=");
            // comp carries five characters before the id, so Substring(5) yields the id; a shorter
            // comp throws.
            writer.Write(HttpUtility.HtmlEncode(Request["comp"].Substring(5)));
            writer.Write("&edit=1\">edit</a>\n    ");
        }
        // The stored chunk opens the card table and the avatar cell. The next writes choose
        // between two Thumbnail.aspx URLs.
        WriteUTF8ResourceString(writer, 14493, 264, true);
        // A user with both username and domain gets a directory avatar; otherwise the avatar is
        // looked up by name and helpdesk id.
        if (row["username"].ToString() != "" && row["userdomain"].ToString() != "") {
            writer.Write("\n                        <img id=\"hoverassetthumbnail\" class=\"avatar\" src=\"");
            writer.Write(prefix);
            writer.Write("Thumbnail.aspx?user=");
            writer.Write(HttpUtility.UrlEncode(row["username"].ToString()));
            writer.Write("&amp;domain=");
            writer.Write(HttpUtility.UrlEncode(row["userdomain"].ToString()));
            writer.Write("&amp;name=");
            writer.Write(HttpUtility.UrlEncode(row["name"].ToString()));
            // Both avatar URLs pass img as file, userid as uid and name as name. Only the
            // directory branch passes username and userdomain as user and domain; the other branch
            // uses name as user.
            writer.Write("&amp;size=80&amp;file=");
            writer.Write(HttpUtility.UrlEncode(row["img"].ToString()));
            writer.Write("&amp;uid=");
            writer.Write(HttpUtility.HtmlEncode(row["userid"]));
            writer.Write("\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\" vspace=\"6\"/>   \n                    ");
        } else {
            writer.Write("\n                        <img id=\"hoverassetthumbnail\" class=\"avatar\" src=\"");
            writer.Write(prefix);
            writer.Write("Thumbnail.aspx?user=");
            writer.Write(HttpUtility.UrlEncode(row["name"].ToString()));
            writer.Write("&amp;uid=");
            writer.Write(HttpUtility.HtmlEncode(row["userid"]));
            writer.Write("&amp;name=");
            writer.Write(HttpUtility.UrlEncode(row["name"].ToString()));
            writer.Write("&amp;file=");
            writer.Write(HttpUtility.UrlEncode(row["img"].ToString()));
            writer.Write("&amp;size=80\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\"  vspace=\"6\"/>\n                    ");
        }
        // The stored chunk closes the avatar cell and opens the name line, which the next literal
        // closes with a div.
        WriteUTF8ResourceString(writer, 14757, 262, true);
        writer.Write(HttpUtility.HtmlEncode(row["name"].ToString()));
        writer.Write("</div></td>\n                            </tr>\n                            <tr>\n                                <td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\n                                  ");
        // description appears in the header under the name and again as the Description row
        // written by WriteHelpdeskUserField.
        if (row["description"].ToString() != "") {
            writer.Write("\n                                    <span style=\"word-wrap:break-word; width: 250px;\">");
            writer.Write(HttpUtility.HtmlEncode(row["Description"].ToString()));
            writer.Write("</span>\n                                  ");
        }
        WriteUTF8ResourceString(writer, 15019, 344, true);
        // Rows are written in this fixed order, and each is skipped when its column is empty. The
        // labels are passed untranslated and translated inside WriteHelpdeskUserField.
        WriteHelpdeskUserField(writer, row, "Description", "description");
        WriteHelpdeskUserField(writer, row, "Address", "address");
        WriteHelpdeskUserField(writer, row, "Telephone", "telephone");
        WriteHelpdeskUserField(writer, row, "E-mail", "email");
        WriteHelpdeskUserField(writer, row, "Mobile", "mobile");
        WriteHelpdeskUserField(writer, row, "Fax", "fax");
        WriteHelpdeskUserField(writer, row, "Company", "company");
        WriteHelpdeskUserField(writer, row, "Info", "info");
        writer.Write("\n          </table>\n        </div></td>\n      </tr>\n    </table>\n");
    }

    /// <summary>
    /// person is the column prefix, such as "from" or "agent". Directory users are looked up by
    /// username and domain, and others by name and helpdesk user id; the name parameter is always
    /// appended.
    /// </summary>
    private void WriteTicketAvatar(HtmlTextWriter writer, string prefix, DataRow row, string person, string indent) {
        // The avatar is 20 pixels square and floats left of the name cell that follows it.
        writer.Write("\n" + indent + "<img class=\"avatar\" src=\"");
        writer.Write(prefix);
        writer.Write("thumbnail.aspx?user=");
        // For example, with person "from", fromusername "u1" and fromuserdomain "d1" give
        // user=u1&domain=d1&size=20&name=<fromname>. A sender without a domain gives
        // user=<fromname>&size=20&uid=<fromuserid>&name=<fromname>.
        if (row[person + "username"].ToString() != "" && row[person + "userdomain"].ToString() != "") {
            writer.Write(HttpUtility.UrlEncode(row[person + "username"].ToString()));
            writer.Write("&domain=");
            writer.Write(HttpUtility.UrlEncode(row[person + "userdomain"].ToString()));
            writer.Write("&size=20&name=");
        } else {
            writer.Write(HttpUtility.UrlEncode(row[person + "name"].ToString()));
            writer.Write("&size=20&uid=");
            writer.Write(HttpUtility.UrlEncode(row[person + "userid"].ToString()));
            writer.Write("&name=");
        }
        writer.Write(HttpUtility.UrlEncode(row[person + "name"].ToString()));
        writer.Write("\" alt=\"\" width=\"20\" height=\"20\" style=\"float: left;\"/>\n");
    }

    /// <summary>
    /// Writes the ticket card from ItemData.Rows[0] and the page's subtype, showpriority,
    /// metroimgs, subscribers and count fields. It writes an optional edit link, a priority strip,
    /// up to four tile images, state, number and subject, source and date, then rows for last
    /// update, user, agent, type, team, SLA, follow-up, CC users and subscribers, and finally a
    /// counter bar.
    /// </summary>
    private void RenderTicket(HtmlTextWriter writer) {
        DataRow row = ItemData.Rows[0];
        string prefix = General.PathPrefix();
        var currentUser = LS.User.Current();
        // The ticket dates always show hours and minutes after the user's date format.
        string dateFormat = currentUser.DateFormat + " HH:mm";

        // The stored chunk comes before the edit link, so the link is positioned inside whatever
        // container the chunk opens.
        WriteUTF8ResourceString(writer, 15363, 674, true);
        // Editing needs an agent with edit-ticket rights, and is shown only for subtype below 2.
        if (currentUser.IsAgent() && currentUser.IsInRole(Permission.EditTickets) && subtype < 2) {
            writer.Write("\n        <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
            writer.Write(prefix);
            writer.Write("helpdesk/Ticket.aspx?tid=");
            writer.Write(HttpUtility.HtmlEncode(Request["comp"].Substring(5)));
            writer.Write("&edit=1\">");
            writer.Write(Tr.Do("edit", Tr.TranslationEncoding.HTML, new object[0]));
            writer.Write("</a> \n    ");
        }
        writer.Write("\n    <table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" id=\"hovertickettbl\">\n      <tr>\n        <td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\n          <tr>\n                ");
        // showpriority adds a 6-pixel strip on the left of the header, coloured with the ticket's
        // prioritycolor.
        if (showpriority) {
            writer.Write("\n                    <td style=\"width: 6px; background-color: ");
            writer.Write(HttpUtility.HtmlEncode(row["prioritycolor"]));
            writer.Write(";\"></td>\n                ");
        }
        WriteUTF8ResourceString(writer, 16037, 276, true);
        // metroimgs holds up to four tile images, with the first always written. Corner rounding
        // depends on which others are present. For example, when the other three are empty the
        // single tile is rounded on all corners.
        writer.Write(metroimgs[1] == "" && metroimgs[2] == "" && metroimgs[3] == "" ? "border-radius: 3px;" : "border-top-left-radius: 3px;" + (metroimgs[1] == "" || metroimgs[2] == "" || metroimgs[3] == "" ? "border-bottom-left-radius: 3px;" : ""));
        writer.Write("\" src=\"");
        writer.Write(metroimgs[0]);
        writer.Write("\" alt=\"\"  hspace=\"6\"/></p>\n                        ");
        if (metroimgs[1] != "") {
            // Tile 2 always rounds its top-right corner. It also rounds bottom-right when tiles 3
            // and 4 are both empty, because it then ends the block.
            writer.Write("<p rel=\"2\" style=\"display:inline-block; padding-bottom: 1px; width: 25px;\"><img style=\"margin: 0px; border-top-right-radius: 3px; ");
            writer.Write(metroimgs[2] == "" && metroimgs[3] == "" ? "border-bottom-right-radius: 3px;" : "");
            writer.Write("\" src=\"");
            writer.Write(metroimgs[1]);
            writer.Write("\" alt=\"\"  hspace=\"6\"/></p>");
        }
        if (metroimgs[2] != "") {
            writer.Write("<p rel=\"3\" style=\"display:inline-block; padding-right: 1px; padding-bottom: 1px; width: 25px;\"><img style=\"margin: 0px; ");
            // The third tile's rounded corner depends on its position: bottom-left when tiles 2
            // and 4 exist, bottom-right when only tile 2 exists, and top-right when tile 2 is
            // absent.
            writer.Write(metroimgs[1] != "" && metroimgs[3] != "" ? "border-bottom-left-radius: 3px;" : metroimgs[1] != "" ? "border-bottom-right-radius: 3px" : "border-top-right-radius: 3px;");
            writer.Write("\" src=\"");
            writer.Write(metroimgs[2]);
            writer.Write("\" alt=\"\"  hspace=\"6\"/></p>");
        }
        if (metroimgs[3] != "") {
            // Tile 4 always rounds bottom-right, because it can only sit in the last position.
            writer.Write("<p rel=\"4\" style=\"display:inline-block; width: 25px;\"><img style=\"margin: 0px; border-bottom-right-radius: 3px;\" src=\"");
            writer.Write(metroimgs[3]);
            writer.Write("\" alt=\"\"  hspace=\"6\"/></p>");
        }
        WriteUTF8ResourceString(writer, 16313, 431, true);
        // GetStateStyle's output is placed at the start of the span's inline style, before the
        // margin and float rules that follow it.
        writer.Write(HelpdeskActions.GetStateStyle(row["ticketstateid"].ToString(), null));
        writer.Write("; margin-bottom: 0px; float: left;\">");
        // The state label is the cached TicketState name for ticketstateid.
        writer.Write(HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.TicketState, TranslationAttribute.Name, row["ticketstateid"].ToString(), null)));
        writer.Write("</span>\n                                <span style=\"margin-top: 2px; float: left; font-size: 14px; margin-bottom: 6px;\">#");
        writer.Write(HttpUtility.HtmlEncode(row["ticketid"]));
        writer.Write("</span>\n                            </td>\n                        </tr>\n                        <tr>\n                            <td>\n                                <b style=\"font-size: 14px;\">");
        writer.Write(HttpUtility.HtmlEncode(row["subject"].ToString()));
        WriteUTF8ResourceString(writer, 16744, 293, true);
        writer.Write(prefix);
        writer.Write("helpdesk/icons/");
        // sourceicon names an image under helpdesk/icons. The date next to it is the ticket's date
        // column in dateFormat.
        writer.Write(HttpUtility.HtmlEncode(row["sourceicon"]));
        writer.Write("\" align=\"absbottom\"/>&nbsp;");
        writer.Write(((DateTime)row["date"]).ToString(dateFormat));
        writer.Write("\n                                ");
        // The cast requires ispersonal to hold a boolean; DBNull would throw.
        if ((bool)row["ispersonal"]) {
            writer.Write("\n                                    &nbsp; - &nbsp;<img alt=\"\" src=\"");
            writer.Write(prefix);
            writer.Write("images/imessage-16.png\" align=\"absbottom\"/>&nbsp;<b style=\"color: #aa0000;\">personal</b>\n                                ");
        }
        // The stored chunk closes the header and opens the table of labelled rows that follows.
        WriteUTF8ResourceString(writer, 17037, 331, true);

        // The comparison uses the formatted strings, so an update within the same minute as
        // creation shows no "Last updated" row.
        if (((DateTime)row["date"]).ToString(dateFormat) != ((DateTime)row["updated"]).ToString(dateFormat)) {
            writer.Write("\n                <tr>\n                    <td width=\"80\" align=\"right\"><strong>");
            writer.Write(Tr.Do("Last updated", Tr.TranslationEncoding.HTML, new object[0]));
            writer.Write(":</strong></td>\n                    <td class=\"stippel\">\n                        ");
            writer.Write(HttpUtility.HtmlEncode(((DateTime)row["updated"]).ToString(dateFormat)));
            writer.Write("\n                    </td>\n                </tr>\n            ");
        }
        writer.Write("\n            <tr>\n                <td width=\"80\" align=\"right\"><strong>");
        writer.Write(Tr.Do("User", Tr.TranslationEncoding.HTML, new object[0]));
        writer.Write(":</strong></td>\n                <td class=\"stippel\">\n                    <table>\n                        <tr>\n                            <td>\n                                ");
        // The sender avatar is built from the from* columns through WriteTicketAvatar, and
        // fromname also becomes the cell's tooltip.
        WriteTicketAvatar(writer, prefix, row, "from", "                                    ");
        writer.Write("                                \n                            </td>\n                            <td class=\"hovertickettblellipsis\" title=\"");
        writer.Write(HttpUtility.HtmlEncode(row["fromname"]));
        writer.Write("\">\n                                ");
        string fromUsername = row["fromusername"].ToString();
        string fromDomain = row["fromuserdomain"].ToString();
        bool canViewUsers = currentUser.IsInRole(Permission.ViewUsers);
        // A directory-backed sender links to the user page, and any other sender links to the
        // helpdesk user page. Without view-users rights only the name is shown.
        if (canViewUsers && fromDomain != "" && fromUsername != "" && !IsBuiltInAdmin(fromDomain, fromUsername)) {
            writer.Write("\n                                    <a href=\"");
            writer.Write(prefix);
            writer.Write("user.aspx?username=");
            writer.Write(HttpUtility.UrlEncode(fromUsername));
            writer.Write("&userdomain=");
            writer.Write(HttpUtility.UrlEncode(fromDomain));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(row["fromname"].ToString()));
            writer.Write("</a>\n                                ");
        } else if (canViewUsers) {
            writer.Write("\n                                    <a href=\"");
            writer.Write(prefix);
            writer.Write("hduser.aspx?uid=");
            writer.Write(HttpUtility.UrlEncode(row["fromuserid"].ToString()));
            writer.Write("\" rel=\"hdu||");
            writer.Write(HttpUtility.UrlEncode(row["fromuserid"].ToString()));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(row["fromname"]));
            writer.Write("</a>\n                                ");
        } else {
            writer.Write(HttpUtility.HtmlEncode(row["fromname"]));
            writer.Write("\n                                ");
        }
        writer.Write("\n                            </td>\n                        </tr>\n                    </table>\n                </td>\n            </tr>\n            <tr>\n                <td width=\"80\" align=\"right\"><strong>");
        writer.Write(Tr.Do("Agent", Tr.TranslationEncoding.HTML, new object[0]));
        writer.Write(":</strong></td>\n                <td class=\"stippel\">\n                    ");
        // An empty agentname shows the translated "Unassigned" instead of an avatar and name.
        // Unlike the sender, an agent without a directory account gets no helpdesk-user link, only
        // the name.
        if (row["agentname"].ToString() != "") {
            writer.Write("\n                        <table>\n                            <tr>\n                                <td>\n                                    ");
            WriteTicketAvatar(writer, prefix, row, "agent", "                                        ");
            writer.Write("                                    \n                                </td>\n                                <td class=\"hovertickettblellipsis\" title=\"");
            writer.Write(HttpUtility.HtmlEncode(row["agentname"]));
            writer.Write("\">\n                                    ");
            string agentUsername = row["agentusername"].ToString();
            string agentDomain = row["agentuserdomain"].ToString();
            if (canViewUsers && agentDomain != "" && agentUsername != "" && !IsBuiltInAdmin(agentDomain, agentUsername)) {
                writer.Write("\n                                        <a href=\"");
                writer.Write(prefix);
                writer.Write("user.aspx?username=");
                writer.Write(HttpUtility.UrlEncode(agentUsername));
                writer.Write("&userdomain=");
                writer.Write(HttpUtility.UrlEncode(agentDomain));
                writer.Write("\">");
                writer.Write(HttpUtility.HtmlEncode(row["agentname"].ToString()));
                writer.Write("</a>\n                                    ");
            } else {
                writer.Write(HttpUtility.HtmlEncode(row["agentname"]));
                writer.Write("\n                                    ");
            }
            writer.Write("\n                                </td>\n                            </tr>\n                        </table>\n                    ");
        } else {
            writer.Write(Tr.Do("Unassigned", Tr.TranslationEncoding.HTML, new object[0]));
            writer.Write("\n                    ");
        }
        // ticketTypeId keys three cache lookups: the type's colour, its icon file under
        // helpdesk/icons, and its name.
        string ticketTypeId = row["tickettypeid"].ToString();
        writer.Write("\n                </td>\n            </tr>\n            <tr>\n                <td width=\"80\" align=\"right\"><strong>");
        writer.Write(Tr.Do("Type", Tr.TranslationEncoding.HTML, new object[0]));
        writer.Write(":</strong></td>\n                <td class=\"stippel\">\n                    <span style=\"color: ");
        writer.Write(CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Color, ticketTypeId, null));
        writer.Write("; font-weight: bold;\"><img alt=\"\" src=\"");
        writer.Write(prefix);
        writer.Write("helpdesk/icons/");
        writer.Write(CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Icon, ticketTypeId, null));
        writer.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
        writer.Write(HttpUtility.HtmlEncode(CacheController.GetItemFromCache(CacheItem.TicketType, TranslationAttribute.Name, ticketTypeId, null)));
        writer.Write("</span>\n                </td>\n            </tr>\n            ");
        string teamName = CacheController.GetItemFromCache(CacheItem.Team, TranslationAttribute.Name, row["teamid"].ToString(), null);
        // The team row is omitted when the cache returns an empty name for teamid.
        if (teamName != "") {
            writer.Write("\n                <tr>\n                    <td width=\"80\" align=\"right\"><strong>");
            writer.Write(Tr.Do("Team", Tr.TranslationEncoding.HTML, new object[0]));
            writer.Write(":</strong></td>\n                    <td class=\"stippel\">\n                        <img align=\"absbottom\" src=\"");
            writer.Write(prefix);
            writer.Write("images/group.png\" width=\"16\" height=\"16\" />\n                        <span style=\"color: ");
            writer.Write(HttpUtility.HtmlEncode(row["teamcolor"]));
            writer.Write(";\">");
            writer.Write(HttpUtility.HtmlEncode(teamName));
            writer.Write("</span>\n                    </td>\n                </tr>\n            ");
        }
        // No SLA row is shown for tickets in state "1", even when an SLA name is set.
        if (row["slaname"].ToString() != "" && row["ticketstateid"].ToString() != "1") {
            writer.Write("\n                <tr>\n                    <td width=\"80\" align=\"right\"><strong>");
            writer.Write(Tr.Do("SLA", Tr.TranslationEncoding.HTML, new object[0]));
            writer.Write(":</strong></td>\n                    <td class=\"stippel\">\n                        ");
            // slatime holds the remaining SLA time as an offset from 1900-01-01 00:00, so
            // subtracting that base gives a signed span. For example, 1900-01-01 00:20 gives +20
            // minutes, and 1899-12-31 22:30 gives −1 h 30 m.
            TimeSpan remaining = (DateTime)row["slatime"] - DateTime.Parse("1900-01-01 00:00:00.000");
            // TimeSpan components carry the span's sign, so each one is multiplied by sign to
            // print positive numbers after a single leading "- ". For example, −1 h 30 m prints as
            // "- 0d 1h 30m".
            int sign = remaining.Ticks < 0L ? -1 : 1;
            // && binds tighter than ||. The text is red when under 31 minutes remain (0 d, 0 h, at
            // most 30 m) or when the time is already overdue (sign −1); otherwise it is black.
            string slaColor = remaining.Days * sign == 0 && remaining.Hours * sign == 0 && remaining.Minutes * sign < 31 || sign == -1 ? "#ff0000" : "#000000";
            // slatype "0" means initial-response time; any other value is treated as resolve time
            // and changes the tooltip and the icon.
            bool initialResponse = row["slatype"].ToString() == "0";
            writer.Write("\n                        <span title=\"");
            writer.Write(initialResponse ? Tr.Do("Initial response time", Tr.TranslationEncoding.HTML, new object[0]) : Tr.Do("Resolve time", Tr.TranslationEncoding.HTML, new object[0]));
            writer.Write("\" style=\"color: ");
            writer.Write(slaColor);
            writer.Write(";\"><img style=\"margin-right: 5px;\" align=\"absbottom\" alt=\"\" src=\"");
            writer.Write(prefix);
            writer.Write("images/");
            writer.Write(initialResponse ? "clock_green" : "alarm-clock-select-remain");
            writer.Write(".png\" width=\"16\" height=\"16\"/><b style=\"margin-right: 2px;\">");
            // For a positive span, the sign is 1 and nothing is flipped. For example, 2 days 3
            // hours 5 minutes prints "2d 3h 5m" in black. 0d 0h 30m is red and 0d 0h 31m is black.
            writer.Write((sign < 0 ? "- " : "") + remaining.Days * sign + "d " + remaining.Hours * sign + "h " + remaining.Minutes * sign + "m");
            writer.Write("</b><b style=\"font-weight: normal; font-size: 10px;\">(");
            writer.Write(HttpUtility.HtmlEncode(row["slaname"]));
            writer.Write(")</b></span>\n                    </td>\n                </tr>\n            ");
        }
        // flagged is parsed from its text, so it must read "True" or "False" in any letter case.
        // bool.Parse throws on anything else, including the empty string DBNull produces.
        if (bool.Parse(row["flagged"].ToString())) {
            writer.Write("\n                <tr>\n                    <td width=\"80\" align=\"right\"><strong>");
            writer.Write(Tr.Do("Follow up", Tr.TranslationEncoding.HTML, new object[0]));
            writer.Write(":</strong></td>\n                    <td class=\"stippel\">\n                        <img alt=\"\" src=\"");
            writer.Write(prefix);
            writer.Write("images/flag_");
            writer.Write(HttpUtility.HtmlEncode(row["flagcolor"]));
            writer.Write(".png\" align=\"absbottom\" width=\"16\" height=\"16\"/>\n                        ");
            // Blue flags show no due text. fld is a day offset: 0 prints "today", a negative value
            // is overdue and red, and int.Parse throws if fld is not an integer.
            if (row["flagcolor"].ToString() != "blue") {
                writer.Write("\n                            <span><strong ");
                if (int.Parse(row["fld"].ToString()) < 0)
                    writer.Write("style=\"color: #ff0000;\"");
                writer.Write(">\n                                ");
                if (row["fld"].ToString() == "0") {
                    writer.Write(Tr.Do("today", Tr.TranslationEncoding.HTML, new object[0]));
                } else {
                    // A non-zero fld is printed as stored, followed by a non-breaking space and
                    // the translated "days". For example, "-2" shows "-2 days" in red and "3"
                    // shows "3 days" in the default colour.
                    writer.Write(row["fld"]);
                    writer.Write("&nbsp;");
                    writer.Write(Tr.Do("days", Tr.TranslationEncoding.HTML, new object[0]));
                }
                writer.Write("\n                            </strong></span>\n                        ");
            }
            writer.Write("\n                    </td>\n                </tr>\n            ");
        }
        // The cast requires ticketid to be an int. CC users are fetched at render time and listed
        // by Name in a scrolling box of at most 80 pixels.
        var ccUsers = HelpdeskActions.GetTicketCCusers((int)row["ticketid"], false);
        if (ccUsers.Count > 0) {
            writer.Write("\n                <tr>\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
            writer.Write(Tr.Do("CC users", Tr.TranslationEncoding.HTML, new object[0]));
            writer.Write(":</strong>&nbsp;</td>\n                <td>\n                    <div style=\"max-height: 80px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\n                        <table>\n                            ");
            foreach (var ccUser in ccUsers) {
                // Each CC user starts with the stored chunk, which ends inside an img src
                // attribute that the next writes complete with user.png.
                WriteUTF8ResourceString(writer, 17368, 276, true);
                writer.Write(prefix);
                writer.Write("images/user.png\" width=\"16\" height=\"16\"/></td>\n                                                <td><b>");
                writer.Write(HttpUtility.HtmlEncode(ccUser.Name));
                writer.Write("</b></td>\n                                            </tr>\n                                        </table>\n                                    </td>\n                                </tr>\n                            ");
            }
            writer.Write("\n                        </table>\n                    </div>\n                </td>\n            </tr>\n            ");
        }
        // Subscribers are listed only for subtype below 2.
        if (subtype < 2 && subscribers.Rows.Count > 0) {
            writer.Write("\n            <tr>\n                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
            writer.Write(Strings.UCaseFirst(Tr.Do("Subscribers", Tr.TranslationEncoding.HTML, new object[0])));
            writer.Write(":</strong>&nbsp;</td>\n                <td>\n                    <div style=\"max-height: 80px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\n                        <table>\n                            ");
            // Each subscriber row shows an icon chosen from its type and the HTML-encoded name, in
            // the order of the subscribers table.
            foreach (DataRow subscriber in subscribers.Rows) {
                writer.Write("\n                                <tr>\n                                    <td>\n                                        ");
                string subscriberIcon = "agent.png";
                // Subscriber type "2" uses the note icon and "3" the eye icon; any other type uses
                // the agent icon.
                switch (subscriber["type"].ToString()) {
                    case "2":
                        subscriberIcon = "note.gif";
                        break;
                    case "3":
                        subscriberIcon = "eye.png";
                        break;
                }
                writer.Write("\n                                           <table>\n                                                <tr>\n                                                    <td valign=\"top\"><img align=\"absbottom\" alt=\"\" src=\"");
                writer.Write(prefix);
                writer.Write("images/");
                writer.Write(Server.UrlEncode(subscriberIcon));
                writer.Write("\" width=\"16\" height=\"16\"/></td>\n                                                    <td><b>");
                writer.Write(HttpUtility.HtmlEncode(subscriber["name"]));
                writer.Write("</b></td>\n                                                </tr>\n                                           </table>\n                                    </td>\n                                </tr>\n                            ");
            }
            writer.Write("\n                        </table>\n                    </div>\n                </td>\n            </tr>\n            ");
        }
        writer.Write("\n          </table>\n        </div></td>\n      </tr>\n      ");
        // The counter bar appears when any count is positive. Only notes are shown to non-agents,
        // so for them the bar can be empty.
        if (notes > 0 || agentnotes > 0 || children > 0 || tasks > 0) {
            writer.Write("\n      <tr>\n        <td height=\"30\" valign=\"top\" ><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\n          <tr>\n            <td ><table border=\"0\" cellpadding=\"0\" cellspacing=\"2\">\n                <tr>\n                    ");
            // Notes is the only counter shown to non-agents, and when present it is always the
            // first cell, so it never needs a separator.
            if (notes > 0)
                WriteTicketCounter(writer, prefix, "", "note3.png", "Notes", notes);
            // Each counter gets the lef2 separator only when an earlier counter was written before
            // it in this row.
            if (currentUser.IsAgent() && agentnotes > 0)
                WriteTicketCounter(writer, prefix, notes > 0 ? "lef2" : "", "note.gif", "Agent notes", agentnotes);
            if (currentUser.IsAgent() && children > 0)
                WriteTicketCounter(writer, prefix, notes > 0 || agentnotes > 0 ? "lef2" : "", "block.png", "Assets", children);
            // For example, an agent with notes 0, agentnotes 2, children 0 and tasks 1 gets Agent
            // notes with class="" and Events with lef2.
            if (currentUser.IsAgent() && tasks > 0)
                WriteTicketCounter(writer, prefix, notes > 0 || agentnotes > 0 || children > 0 ? "lef2" : "", "date.png", "Events", tasks);
            writer.Write("                    \n                </tr>\n            </table></td>\n          </tr>\n        </table></td>\n        <td></td>\n      </tr>\n    ");
        }
        writer.Write("\n    </table>\n");
    }

    /// <summary>
    /// Only a leading Notes cell is written without a class attribute; other cells get the given
    /// class, which may be empty.
    /// </summary>
    private void WriteTicketCounter(HtmlTextWriter writer, string prefix, string cssClass, string icon, string label, int count) {
        if (cssClass == "" && label == "Notes")
            writer.Write("\n                        <td width=\"100\" align=\"center\">\n                            <img src=\"");
        else
            writer.Write("\n                        <td width=\"100\" align=\"center\" class=\"" + cssClass + "\">\n                            <img src=\"");
        writer.Write(prefix);
        writer.Write("images/" + icon + "\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br/>");
        // The label is translated here, so callers pass the untranslated English text. count is
        // HTML-encoded after conversion to text.
        writer.Write(Tr.Do(label, Tr.TranslationEncoding.HTML, new object[0]));
        writer.Write(" (");
        writer.Write(HttpUtility.HtmlEncode(count));
        writer.Write(")\n                        </td>\n                    ");
    }

    /// <summary>
    /// Writes the calendar event card from ev rather than ItemData: title, optional repeat summary,
    /// type, agents, start and end, repeat end, description and linked ticket. Start and end use
    /// the viewer's ShortDateTimeFormat, and the repeat end date uses DateFormat.
    /// </summary>
    private void RenderEvent(HtmlTextWriter writer) {
        string prefix = General.PathPrefix();
        var currentUser = LS.User.Current();
        // cellStyle opens every value cell with word breaking and a 335-pixel maximum width, so
        // long titles, agent lists and descriptions wrap instead of widening the pop-up.
        string cellStyle = "<td class=\"stippel\" style=\"word-break: break-word; word-wrap: break-word;max-width: 335px;\">";

        // The event edit link is gated on inlocation.
        if (inlocation) {
            writer.Write("\n        <a style=\"position: absolute; right: 5px; top: 5px;\" href=\"");
            writer.Write(prefix);
            writer.Write("Calendar/Default.aspx?eid=");
            // Substring(5) takes the event id from comp, as for tickets. A comp of exactly five
            // characters gives an empty eid, and a shorter one throws.
            writer.Write(Server.UrlEncode(Request["comp"].Substring(5)));
            writer.Write("&edit=1\">");
            writer.Write(Tr.Do("edit", Tr.TranslationEncoding.HTML, new object[0]));
            writer.Write("</a> \n    ");
        }
        // The two stored chunks surround the path prefix and end just before the event title,
        // which is HTML-encoded.
        WriteUTF8ResourceString(writer, 17644, 318, true);
        writer.Write(prefix);
        WriteUTF8ResourceString(writer, 17962, 363, true);
        writer.Write(HttpUtility.HtmlEncode(ev.Title));
        writer.Write("</span>\n                                    </td>\n                                </tr>\n                                ");
        // Repeating events get an extra header line that shows an icon and ev.Summary.
        if (ev.IsRepeating) {
            WriteUTF8ResourceString(writer, 18325, 275, true);
            writer.Write(prefix);
            writer.Write("images/126.png\"/>&nbsp;");
            writer.Write(HttpUtility.HtmlEncode(ev.Summary));
            writer.Write("\n                                            </span>\n                                        </td>\n                                    </tr>\n                                 ");
        }
        WriteUTF8ResourceString(writer, 18600, 432, true);
        writer.Write(Tr.Do("Type", Tr.TranslationEncoding.HTML, new object[0]));
        writer.Write(":</strong>&nbsp;</td>\n                            " + cellStyle + "<span style=\"color: ");
        writer.Write(HttpUtility.HtmlEncode(ev.EventType.Color));
        writer.Write(";\">");
        writer.Write(HttpUtility.HtmlEncode(ev.EventType.Name));
        writer.Write("</span></td>\n                        </tr>\n                        <tr>\n                            <td align=\"right\" valign=\"top\"><strong>");
        writer.Write(Tr.Do("Agents", Tr.TranslationEncoding.HTML, new object[0]));
        writer.Write(":</strong>&nbsp;</td>\n                            " + cellStyle);
        // Agents are listed by client name, separated by commas.
        writer.Write(HttpUtility.HtmlEncode(string.Join(", ", ev.Agents.Select(agent => agent.Value.Agent.Client.Name))));
        writer.Write("</td>\n                        </tr>\n                        <tr>\n                            <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
        writer.Write(Tr.Do("Start", Tr.TranslationEncoding.HTML, new object[0]));
        writer.Write(":</strong>&nbsp;</td>\n                            " + cellStyle + "\n                                ");
        // Start and End are formatted only, not encoded, because a DateTime rendered with a format
        // string contains no markup.
        writer.Write(ev.Start.ToString(currentUser.ShortDateTimeFormat));
        writer.Write("\n                            </td>\n                        </tr>\n                        <tr>\n                            <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
        writer.Write(Tr.Do("End", Tr.TranslationEncoding.HTML, new object[0]));
        writer.Write(":</strong>&nbsp;</td>\n                            " + cellStyle + "\n                                ");
        writer.Write(ev.End.ToString(currentUser.ShortDateTimeFormat));
        writer.Write("\n                            </td>\n                        </tr>\n                        ");
        if (ev.IsRepeating) {
            writer.Write("\n                            <tr>\n                                <td width=\"120\" align=\"right\" valign=\"top\"><strong>");
            writer.Write(Strings.UCaseFirst(Tr.Do("Stops repeating", Tr.TranslationEncoding.HTML, new object[0])));
            writer.Write(":</strong>&nbsp;</td>\n                                " + cellStyle + "\n                                    ");
            // EndType 1 means the event never stops, 2 means it stops after a count of occurrences
            // (with the resulting end date), and 3 means it stops on a date. Other values print
            // nothing.
            switch (ev.EndType) {
                case 1:
                    writer.Write(Strings.UCaseFirst(Tr.Do("Never", Tr.TranslationEncoding.HTML, new object[0])));
                    break;
                case 2:
                    writer.Write(Strings.UCaseFirst(Tr.Do("After", Tr.TranslationEncoding.HTML, new object[0])));
                    writer.Write(" ");
                    writer.Write(HttpUtility.HtmlEncode(ev.Occurences));
                    writer.Write(" ");
                    writer.Write(Tr.Do("occurrences", Tr.TranslationEncoding.HTML, new object[0]));
                    writer.Write(" (");
                    // For EndType 2, the occurrence count and the resulting end date both appear,
                    // for example "After 5 occurrences (<date>)" in the viewer's date format.
                    writer.Write(ev.RepeatEndDate.ToString(currentUser.DateFormat));
                    writer.Write(")");
                    break;
                case 3:
                    writer.Write(ev.RepeatEndDate.ToString(currentUser.DateFormat));
                    break;
            }
            writer.Write("\n                                </td>\n                            </tr>\n                        ");
        }
        // IsNullOrWhiteSpace also hides a description made only of spaces or line breaks, which
        // the empty-string checks used for data-row columns elsewhere would let through.
        if (!string.IsNullOrWhiteSpace(ev.Description)) {
            writer.Write("\n                            <tr>\n                                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
            writer.Write(Tr.Do("Description", Tr.TranslationEncoding.HTML, new object[0]));
            writer.Write(":</strong>&nbsp;</td>\n                                " + cellStyle + "\n                                    ");
            writer.Write(HttpUtility.HtmlEncode(ev.Description));
            writer.Write("\n                                </td>\n                            </tr>\n                        ");
        }
        // A null ev.Ticket means no linked ticket, so no Ticket row is written.
        if (ev.Ticket != null) {
            writer.Write("\n                            <tr>\n                                <td width=\"74\" align=\"right\" valign=\"top\"><strong>");
            writer.Write(Tr.Do("Ticket", Tr.TranslationEncoding.HTML, new object[0]));
            writer.Write(":</strong>&nbsp;</td>\n                                " + cellStyle + "\n                                    ");
            // Without access to the linked ticket, only its number is shown, with no subject or
            // link.
            if (TicketController.HasTicketAccess(ev.Ticket.TicketID)) {
                writer.Write("\n                                           <a  href=\"");
                writer.Write(prefix);
                writer.Write("helpdesk/Ticket.aspx?tid=");
                writer.Write(HttpUtility.HtmlEncode(ev.Ticket.TicketID));
                // The rel value repeats the ticket id after "hdi||", alongside the href to the
                // ticket page.
                writer.Write("\" style=\"white-space: normal; color: #0084B4;\" rel=\"hdi||");
                writer.Write(HttpUtility.HtmlEncode(ev.Ticket.TicketID));
                writer.Write("\">#");
                writer.Write(HttpUtility.HtmlEncode(ev.Ticket.TicketID));
                writer.Write("&nbsp;");
                writer.Write(HttpUtility.HtmlEncode(ev.Ticket.Subject));
                writer.Write("</a>\n                                    ");
            } else {
                writer.Write("\n                                           <span>#");
                writer.Write(HttpUtility.HtmlEncode(ev.Ticket.TicketID));
                writer.Write("</span>\n                                ");
            }
            writer.Write("\n                            </td>\n                        </tr>\n                        ");
        }
        writer.Write("\n                    </table>\n                </div>\n            </td>\n        </tr>\n    </table>\n    ");
    }
}
