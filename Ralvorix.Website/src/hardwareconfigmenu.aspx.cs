/*
 * Writes the HTML menu of configuration pages for one asset, choosing the menu by the win, lin, vm
 * and maindet request values. Render tests the Windows, Linux, VMware-guest and AWS cases in that
 * order and writes only the first that matches, or nothing. Each menu starts with stored header
 * markup that ends inside the first icon's img tag, so WriteFirstIcon and WriteLink finish that
 * first cell before WriteMenuCell adds complete cells; MenuEnd then closes the table. Every link
 * carries a query from BuildAssetQuery so the target page receives the same asset and flags.
 */
using System.Web;
using System.Web.UI;

public class hardwareconfigmenu : System.Web.UI.Page
{
    /// <summary>
    /// Closes the src attribute and the img tag of each 16-pixel menu icon, so whatever is written
    /// before it must end inside src=".
    /// </summary>
    private const string IconAttributes = "\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />";
    /// <summary>
    /// Closes the last row and two nested tables; each branch writes it after its cells.
    /// </summary>
    private const string MenuEnd = "\n                </tr>\n            </table>\n        </td>\n    </tr>\n</table>\n";

    /// <summary>
    /// Renders the configuration menu that matches the kind of asset in the request.
    /// </summary>
    /// <param name="writer">The writer that receives the page output.</param>
    protected override void Render(HtmlTextWriter writer)
    {
        // Both queries are built up front; the Linux one also carries xen and serves the Linux and
        // VMware-guest menus.
        string assetQuery = BuildAssetQuery(false);
        string linuxQuery = BuildAssetQuery(true);

        // && binds tighter than ||, so this reads win=1 or (lin=0 and fromhardwarepage=1). With
        // win=0, lin=0 and fromhardwarepage=1 this Windows branch matches, so the VMware-only
        // branch below is reached only when fromhardwarepage is not 1.
        if (Request["win"] == "1" || Request["lin"] == "0" && Request["fromhardwarepage"] == "1")
        {
            WriteUTF8ResourceString(writer, 98176, 305, true);
            WriteFirstIcon(writer, "os.png", string.Empty);
            WriteLink(writer, "hardware.aspx?maindet=windows&amp;cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Windows : Operating system", assetQuery, "windows", "Windows");
            WriteMenuCell(writer, "hardware.png", "hardware.aspx?maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=SystemProduct&amp;long=1&amp;title=Hardware : System product", assetQuery, "hardware", "Hardware");
            WriteMenuCell(writer, "devices.png", "hardware.aspx?maindet=devices&amp;cfgname=Pointing&amp;subdet=Pointing&amp;long=1&amp;Title=Devices : Mouse", assetQuery, "devices", "Devices");
            WriteMenuCell(writer, "extra.png", "hardware.aspx?maindet=scanned&amp;cfgname=Files&amp;subdet=File&amp;long=1&amp;Title=Extra : Scanned files", assetQuery, "scanned", "Scanned info");
            WriteMenuCell(writer, "display.png", "hardware.aspx?maindet=display&amp;cfgname=DESKTOPMON&amp;subdet=Desktopmonitor&amp;long=1&amp;title=Monitor", assetQuery, "display", "Display");
            WriteMenuCell(writer, "networkclient.png", "hardware.aspx?maindet=network&amp;cfgname=Network&amp;subdet=NetworkDetail&amp;Title=Network", assetQuery, "network", "Network");
            WriteMenuCell(writer, "diskpartition.png", "hardware.aspx?maindet=disk&amp;cfgname=HARDDISK&amp;subdet=Drives&amp;Title=Configuration : Harddisk", assetQuery, "disk", "Disk");
            WriteMenuCell(writer, "users.png", "hardware.aspx?maindet=userinfo&amp;subdet=logoninfo&amp;Title=User info : Last logon", assetQuery, "userinfo", "User info");
            WriteMenuCell(writer, "ie.png", "hardware.aspx?maindet=ie&amp;cfgname=IEACTIVEX&amp;subdet=activex&amp;Title=Internet explorer : Active-X", assetQuery, "ie", "Internet Explorer");
            // At most one extra cell, for a VMware guest, Azure or AWS, follows the fixed cells.
            WriteGuestCell(writer, assetQuery);
            writer.Write(MenuEnd);
            // Returning here keeps a request that fits several branches, such as win=1 with lin=1,
            // to the Windows menu alone.
            return;
        }

        if (Request["lin"] == "1" || Request["win"] == "0" && Request["fromhardwarepage"] == "1")
        {
            WriteUTF8ResourceString(writer, 98481, 325, true);
            // Unlike the other branches, a closing </span> follows the first icon here.
            WriteFirstIcon(writer, "systemproduct.png", "</span>");
            WriteLink(writer, "hardwarelinux.aspx?maindet=System&amp;subdet=System&amp;long=1", linuxQuery, "System", "System");
            // The XenServer cell appears only when xen=1, between the System and Hardware cells.
            if (Request["xen"] == "1")
            {
                WriteMenuCell(writer, "XENserver1_16.png", "hardwarelinux.aspx?maindet=xenserver&amp;cfgname=Host&amp;subdet=Host&amp;long=1", linuxQuery, "xenserver", "XenServer");
            }
            WriteMenuCell(writer, "hardware.png", "hardwarelinux.aspx?maindet=hardware&amp;cfgname=Processor&amp;subdet=Processor&amp;long=0", linuxQuery, "hardware", "Hardware");
            WriteMenuCell(writer, "display.png", "hardwarelinux.aspx?maindet=display&amp;cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1", linuxQuery, "display", "Display");
            WriteMenuCell(writer, "networkclient.png", "hardwarelinux.aspx?maindet=network&amp;cfgname=Network&amp;subdet=Network", linuxQuery, "network", "Network");
            WriteMenuCell(writer, "diskpartition.png", "hardwarelinux.aspx?maindet=disk&amp;cfgname=Diskpartition&amp;subdet=Diskpartition", linuxQuery, "disk", "Disk");
            WriteGuestCell(writer, linuxQuery);
            writer.Write(MenuEnd);
            return;
        }

        // Shows only the VMware guest entry and is reached only when neither earlier branch
        // matched.
        if (Request["lin"] == "0" && Request["win"] == "0" && Request["vm"] == "1")
        {
            WriteUTF8ResourceString(writer, 98806, 305, true);
            WriteFirstIcon(writer, "vmwareguest16.png", string.Empty);
            WriteLink(writer, "configvmwareguest.aspx?maindet=Vmwareguest&amp;subdet=Vmwareguest&amp;long=1", linuxQuery, "Vmwareguest", "Vmware Guest");
            writer.Write(MenuEnd);
            return;
        }

        // Checked last, so it needs no return; a request matching none of the four branches gets
        // no output at all.
        if (Request["maindet"] == "awsinstance")
        {
            WriteUTF8ResourceString(writer, 99111, 305, true);
            WriteFirstIcon(writer, "aws_instance16.png", string.Empty);
            WriteLink(writer, "Asset/Aws/awsconfig.aspx?maindet=awsinstance&amp;cfgname=aws&amp;subdet=AWSInstance&amp;icon=aws&Title=Instance&long=1", assetQuery, "AWSInstance", "AWS Instance");
            writer.Write(MenuEnd);
        }
    }

    /// <summary>
    /// Builds the query string that passes the asset and its flags on to the detail pages.
    /// </summary>
    /// <param name="includeXen">Whether the XenServer flag is passed on.</param>
    private string BuildAssetQuery(bool includeXen)
    {
        // A missing request value leaves its key with nothing after the equals sign. With
        // assetid=12, win=1, lin=0, vm=0 and no Azure or AWS flags the result is
        // "&AssetID=12&win=1&lin=0&vm=0&showAzure=&showAws=". It starts with & because every page
        // path it is appended to already has a query string.
        string query = "&AssetID=" + HttpUtility.UrlEncode(Request["assetid"])
            + "&win=" + HttpUtility.UrlEncode(Request["win"])
            + "&lin=" + HttpUtility.UrlEncode(Request["lin"])
            + "&vm=" + HttpUtility.UrlEncode(Request["vm"]);
        if (includeXen)
        {
            query += "&xen=" + HttpUtility.UrlEncode(Request["xen"]);
        }
        return query + "&showAzure=" + HttpUtility.UrlEncode(Request["showAzure"]) + "&showAws=" + HttpUtility.UrlEncode(Request["showAws"]);
    }

    /// <summary>
    /// Writes the cell for a VMware guest, an Azure or an AWS asset, if the request asks for one.
    /// </summary>
    private void WriteGuestCell(HtmlTextWriter writer, string query)
    {
        // vm=1 takes precedence over showAzure, which takes precedence over showAws, so only one
        // cell is written.
        if (Request["vm"] == "1")
        {
            WriteMenuCell(writer, "vmwareguest16.png", "configvmwareguest.aspx?maindet=Vmwareguest&amp;subdet=Vmwareguest&amp;long=1", query, "Vmwareguest", "Vmware Guest");
        }
        else if (Request["showAzure"] == "1")
        {
            WriteMenuCell(writer, "azure.png", "Asset/Azure/Network.aspx?maindet=azure&amp;cfgname=azure&amp;subdet=azurenetwork&amp;Title=Azure Network", query, "azure", "Azure");
        }
        else if (Request["showAws"] == "1")
        {
            WriteMenuCell(writer, "aws_instance16.png", "Asset/Aws/awsconfig.aspx?maindet=awsinstance&amp;cfgname=aws&amp;subdet=AWSInstance&amp;icon=aws&Title=Instance&long=1", query, "AWSInstance", "AWS Instance");
        }
    }

    /// <summary>
    /// Completes the icon of the first cell, whose opening tag is part of the menu header.
    /// </summary>
    private void WriteFirstIcon(HtmlTextWriter writer, string icon, string suffix)
    {
        writer.Write(LS.General.PathPrefix());
        writer.Write("images/" + icon);
        writer.Write(IconAttributes);
        writer.Write(suffix);
    }

    /// <summary>
    /// Writes a complete menu cell with its icon and link.
    /// </summary>
    private void WriteMenuCell(HtmlTextWriter writer, string icon, string page, string query, string subclass, string label)
    {
        // Opens the cell and the icon's src attribute; IconAttributes then closes the img tag and
        // WriteLink closes the cell.
        writer.Write("\n                    <td valign=\"middle\">\n                        <img src=\"");
        writer.Write(LS.General.PathPrefix());
        writer.Write("images/" + icon);
        writer.Write(IconAttributes);
        WriteLink(writer, page, query, subclass, label);
    }

    /// <summary>
    /// Writes the link of a menu cell and closes the cell.
    /// </summary>
    private void WriteLink(HtmlTextWriter writer, string page, string query, string subclass, string label)
    {
        writer.Write("\n                        <a href=\"");
        writer.Write(LS.General.PathPrefix());
        writer.Write(page);
        // The query is HTML-encoded because it is placed inside an href attribute. Its &
        // characters become &amp;, matching the page part, which is already written as &amp;.
        writer.Write(HttpUtility.HtmlEncode(query));
        writer.Write("\" class=\"");
        // The result of getSubclass becomes the link's class attribute.
        writer.Write(LS.General.getSubclass(subclass));
        writer.Write("\">");
        writer.Write(label);
        writer.Write("</a></td>");
    }
}
