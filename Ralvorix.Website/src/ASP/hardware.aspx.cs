/*
 * Renders the detail page for one asset. A master-page placeholder is filled with a main menu of
 * categories, then a submenu picked by the maindet request value, then an optional last-scan
 * summary. After that comes the asset's data for the chosen subdet, laid out in one of four ways.
 * Data comes from LS.DB stored procedures and one query, keyed by the assetid, cfgname and subdet
 * request values. WriteMenuLink and WriteLinkTail build every navigation link and carry assetid,
 * win and vm forward. Static markup comes from a shared string resource and is written by offset,
 * so the helpers must run in the order shown: each one's output closes tags that the previous one
 * opened.
 */
#region

using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

#endregion

namespace ASP
{
    /// <summary>
    /// Page that writes all of its markup through render delegates instead of child controls. It
    /// reads request values and the current user through the LS helpers, and implements both
    /// session marker interfaces.
    /// </summary>
    public class hardware_aspx : Page, IReadOnlySessionState, IRequiresSessionState
    {
        /// <summary>
        /// Markup fragments that close the current menu cell and open the next one, ending just
        /// after an opening img src quote. The next WriteMenuLink or WriteSubLink call then
        /// supplies the image path and the link. NextRowCell also ends the row and starts a new
        /// one. EndMenu closes the last cell, the row and the nested submenu table.
        /// </summary>
        private const string MenuCell = "</td>\n                                    <td valign=\"middle\">\n                                        <img src=\"";
        private const string NextCell = "</td>\n                                    <td>\n                                        <img src=\"";
        private const string NextSmallCell = "</td>\n                                    <td><span class=\"small\">\n                                        <img src=\"";
        private const string NextRowCell = "</td>\n                                </tr>\n                                <tr>\n                                    <td>\n                                        <img src=\"";
        private const string EndMenu = "</td>\n                                </tr>\n                            </table>\n                        </td>\n                    </tr>\n                    ";

        /// <summary>
        /// Static string resource shared by every instance of the page. The constructor fills it
        /// only while it is still null. FrameworkInitialize hands it to SetStringResourcePointer so
        /// that each WriteUTF8ResourceString call can read a slice of it by offset and length.
        /// </summary>
        private static object stringResource;

        /// <summary>
        /// Sets the page's app-relative virtual path. It loads the shared string resource only on
        /// the first construction that finds the static field empty.
        /// </summary>
        public hardware_aspx()
        {
            AppRelativeVirtualPath = "~/hardware.aspx";
            if (stringResource == null)
            {
                stringResource = ReadStringResource();
            }
        }

        /// <summary>
        /// Reads the flag from the master page. The cast throws InvalidCastException if the master
        /// is not an assetmaster. The USB Devices and Performance Information submenu entries are
        /// written only when this is true.
        /// </summary>
        private bool IsVistaOrLater
        {
            get { return ((assetmaster)Master).IsVistaOrLater; }
        }

        /// <summary>
        /// Runs before rendering. It points the page at the string resource first, because both
        /// render delegates write resource slices. It then fixes the master page, response encoding
        /// and culture, and turns off view state and event validation.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(stringResource, 0);
            MasterPageFile = "~/asset.master";
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();
            // Each content template's markup comes entirely from a render delegate. The names
            // "assethead" and "assetdetail" must match the placeholder IDs in asset.master, or the
            // content is not placed.
            AddContentTemplate("assethead", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderAssetHead)));
            AddContentTemplate("assetdetail", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderAssetDetail)));
            // Turns on ASP.NET request validation for values read later. From here on, each
            // Request[...] lookup in the render methods is checked when it is accessed.
            Request.ValidateInput();
        }

        /// <summary>
        /// Writes the head content. The LS user role check for ViewAssets runs before any of the
        /// head resource markup is written.
        /// </summary>
        private void RenderAssetHead(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    ");
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAssets);
            // Each resource offset and length pair must stay in step with the resource read in the
            // constructor, or a slice of the wrong markup is written.
            WriteUTF8ResourceString(writer, 16736, 278, true);
        }

        /// <summary>
        /// Loads all the data first, then writes the page top to bottom. The steps are: main menu,
        /// the submenu for maindet, the scan summary, and then exactly one of the long, table,
        /// no-information or performance layouts. The choice of layout depends on the number of
        /// detail rows, the subdet value and long=1.
        /// </summary>
        private void RenderAssetDetail(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    ");
            DataTable scanTime = null;
            DataTable waitTime = null;
            // Scan time and wait time are fetched only when cfgname is present. Without it both
            // stay null, so no scan summary is written, and an empty result always shows "No
            // information found" rather than the disabled notice.
            if (Request["cfgname"] != null)
            {
                scanTime = LS.DB.ExecuteObject("web50getScantime", true, new IDbDataParameter[] { LS.DB.NewDBParameter("@comp", Request["assetid"]), LS.DB.NewDBParameter("@CFGNAME", Request["cfgname"]) });
                waitTime = LS.DB.ExecuteDataset("SELECT Waitdays FROM TsysWaittime WHERE (CFGname = @CFGNAME)", true, new IDbDataParameter[] { LS.DB.NewDBParameter("@CFGNAME", Request["cfgname"]) });
            }

            DataTable details = new DataTable();
            // Any exception while loading the details is swallowed. details then stays an empty
            // table, so the page falls through to WriteNoInformation instead of failing.
            try
            {
                // subdet is appended to the procedure name, so only letter-or-digit values reach
                // the call. For example, "Processor" runs Web50hwProcessor, and "Disk_1" is
                // rejected, leaving details empty.
                if (IsPlainName(Request["subdet"]))
                {
                    details = LS.DB.ExecuteObject("Web50hw" + Request["subdet"], true, new IDbDataParameter[] { LS.DB.NewDBParameter("@AssetID", Request["assetid"]) });
                }
            }
            catch
            {
            }

            DataTable sharePermissions = new DataTable();
            // Share permissions are loaded only when subdet is exactly "shares", and the
            // comparison is case-sensitive. For any other value sharePermissions stays an empty
            // table, and WriteTableDetails never nests a permission subtable.
            if (Request["subdet"] == "shares")
            {
                try
                {
                    sharePermissions = LS.DB.ExecuteObject("Web50hwSharePermissions", true, new IDbDataParameter[] { LS.DB.NewDBParameter("@AssetID", Request["assetid"]) });
                }
                catch
                {
                }
            }

            // The resource slices and the main menu interlock. The first slice ends where
            // WriteMenuLink expects to continue inside an img src attribute, and the second closes
            // the main menu and opens the submenu area.
            WriteUTF8ResourceString(writer, 17014, 515, true);
            WriteMainMenu(writer);
            WriteUTF8ResourceString(writer, 17529, 273, true);

            // Only an empty maindet falls back to "userinfo". A missing maindet is null, fails to
            // match every case, and produces the &nbsp; placeholder.
            string mainDetail = Request["maindet"] == "" ? "userinfo" : Request["maindet"];
            switch (mainDetail)
            {
                case "userinfo":
                    WriteUserInfoMenu(writer);
                    break;
                case "devices":
                    WriteDevicesMenu(writer);
                    break;
                case "disk":
                    WriteDiskMenu(writer);
                    break;
                case "hardware":
                    WriteHardwareMenu(writer);
                    break;
                case "display":
                    WriteDisplayMenu(writer);
                    break;
                case "network":
                    WriteNetworkMenu(writer);
                    break;
                case "scanned":
                    WriteScannedMenu(writer);
                    break;
                case "windows":
                    WriteWindowsMenu(writer);
                    break;
                case "ie":
                    WriteIeMenu(writer);
                    break;
                default:
                    writer.Write("&nbsp;\n  ");
                    break;
            }

            writer.Write("\n                </table>\n\n            </td>\n        </tr>\n        ");
            // A summary line is written only when the scan-time procedure returned at least one
            // row. Only the first row is used.
            if (scanTime != null && scanTime.Rows.Count > 0)
            {
                WriteScanTime(writer, scanTime);
            }

            // The layout is chosen here. With rows and any subdet other than Performanceinfo,
            // long=1 selects the vertical per-record layout and anything else selects the grid.
            // With zero rows the no-information notice is written. The final else is reached only
            // for Performanceinfo with rows. For example, subdet=Performanceinfo with no rows
            // still shows "No information found".
            if (details.Rows.Count > 0 && Request["subdet"] != "Performanceinfo")
            {
                if (Request["long"] == "1")
                {
                    WriteLongDetails(writer, details);
                }
                else
                {
                    WriteTableDetails(writer, details, sharePermissions);
                }
            }
            else if (details.Rows.Count == 0)
            {
                WriteNoInformation(writer, waitTime);
            }
            else
            {
                WritePerformance(writer, details);
            }
            writer.Write("\n    </table>\n\n");
        }

        /// <summary>
        /// Returns true for null and for the empty string, because the loop never runs for them. It
        /// returns false at the first character that is not a letter or digit. char.IsLetterOrDigit
        /// also accepts non-ASCII letters, so a value such as "Café" passes.
        /// </summary>
        private static bool IsPlainName(string value)
        {
            if (value == null)
            {
                return true;
            }
            foreach (char c in value)
            {
                if (!char.IsLetterOrDigit(c))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Matches six scan-date captions, with and without a space, after the caption goes through
        /// LS.Strings.LCase. Both the long and the table layouts skip these columns entirely, in
        /// the header and in the cells.
        /// </summary>
        private static bool IsScanDateColumn(string caption)
        {
            switch (LS.Strings.LCase(caption))
            {
                case "lastseen":
                case "last seen":
                case "lastscanned":
                case "last scanned":
                case "lastchanged":
                case "last changed":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Captions of the permission columns that identify which share a permission row belongs
        /// to. They are left out of the nested permission table because the parent share row
        /// already shows them.
        /// </summary>
        private static bool IsShareKeyColumn(string caption)
        {
            switch (LS.Strings.LCase(caption))
            {
                case "last changed":
                case "lastchanged":
                case "caption":
                case "name":
                case "path":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Pairs a permission row with a share row by comparing the string forms of Caption, Name
        /// and Path. Both tables must contain all three columns, or the DataRow indexer throws. A
        /// DBNull becomes an empty string, so two null values count as equal.
        /// </summary>
        private static bool IsSameShare(DataRow shareRow, DataRow row)
        {
            return shareRow["Caption"].ToString() == row["Caption"].ToString()
                   && shareRow["Name"].ToString() == row["Name"].ToString()
                   && shareRow["Path"].ToString() == row["Path"].ToString();
        }

        /// <summary>
        /// Finishes an anchor whose opening text, up to AssetID=, the caller has already written.
        /// assetid, win and vm are URL-encoded, which keeps them on every link across navigation.
        /// query and label are written as given, so callers pass query text already escaped with
        /// &amp;amp;. The class comes from LS.General.getSubclass for the subclass key.
        /// </summary>
        private void WriteLinkTail(HtmlTextWriter writer, string query, string subclass, string label)
        {
            writer.Write(HttpUtility.UrlEncode(Request["assetid"]));
            writer.Write(query);
            writer.Write("&amp;win=");
            writer.Write(HttpUtility.UrlEncode(Request["win"]));
            writer.Write("&amp;vm=");
            writer.Write(HttpUtility.UrlEncode(Request["vm"]));
            writer.Write("\" class=\"");
            writer.Write(LS.General.getSubclass(subclass));
            writer.Write("\">");
            writer.Write(label);
            writer.Write("</a>");
        }

        /// <summary>
        /// Continues from an open img src quote written by the caller or a fragment. It writes the
        /// 16x16 icon path under the prefix's images folder and closes the img. It closes a span
        /// first when closeSpan is set, then opens a link back to hardware.aspx and finishes it
        /// through WriteLinkTail.
        /// </summary>
        private void WriteMenuLink(HtmlTextWriter writer, string image, bool closeSpan, string query, string subclass, string label)
        {
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/");
            writer.Write(image);
            writer.Write("\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />");
            if (closeSpan)
            {
                writer.Write("</span>");
            }
            writer.Write("<a href=\"hardware.aspx?AssetID=");
            WriteLinkTail(writer, query, subclass, label);
        }

        /// <summary>
        /// Submenu variant of WriteMenuLink. It prefixes the current maindet so that following a
        /// submenu link keeps the same submenu selected. maindet is HTML-encoded here, not
        /// URL-encoded.
        /// </summary>
        private void WriteSubLink(HtmlTextWriter writer, string image, bool closeSpan, string query, string subclass, string label)
        {
            WriteMenuLink(writer, image, closeSpan, "&amp;maindet=" + HttpUtility.HtmlEncode(Request["maindet"]) + query, subclass, label);
        }

        /// <summary>
        /// Writes an anchor with no text that points at another maindet, with item=hardware.
        /// mainDetail is written unencoded and is also used as the getSubclass key for the class
        /// attribute.
        /// </summary>
        private void WriteEmptyLink(HtmlTextWriter writer, string mainDetail)
        {
            writer.Write("<a href=\"hardware.aspx?AssetID=");
            writer.Write(HttpUtility.UrlEncode(Request["assetid"]));
            writer.Write("&amp;maindet=");
            writer.Write(mainDetail);
            writer.Write("&amp;item=hardware\" class=\"");
            writer.Write(LS.General.getSubclass(mainDetail));
            writer.Write("\"></a>");
        }

        /// <summary>
        /// Each main category link preselects a cfgname and subdet, so choosing a category
        /// immediately shows its first item. Windows, Hardware, Devices, Scanned info and Display
        /// add long=1 for the vertical layout. Network, Disk, User info and Internet Explorer omit
        /// it and get the grid.
        /// </summary>
        private void WriteMainMenu(HtmlTextWriter writer)
        {
            // The leading img src is already open in the resource slice written just before this
            // method is called.
            WriteMenuLink(writer, "os.png", false, "&amp;maindet=windows&amp;cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Windows : Operating system", "windows", "Windows");
            writer.Write("</td>\n                                    <td valign=\"middle\"><span class=\"small\">\n                                        <img src=\"");
            WriteMenuLink(writer, "hardware.png", true, "&amp;maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=SystemProduct&amp;long=1&amp;title=Hardware : System product", "hardware", "Hardware");
            writer.Write("</td>\n\n                                    <td valign=\"middle\">\n                                        <img src=\"");
            WriteMenuLink(writer, "devices.png", false, "&amp;maindet=devices&amp;cfgname=Pointing&amp;subdet=Pointing&amp;long=1&amp;Title=Devices : Mouse", "devices", "Devices");
            writer.Write(MenuCell);
            WriteMenuLink(writer, "extra.png", false, "&amp;maindet=scanned&amp;cfgname=Files&amp;subdet=File&amp;long=1&amp;Title=Extra : Scanned files", "scanned", "Scanned info");
            writer.Write(MenuCell);
            WriteMenuLink(writer, "display.png", false, "&amp;maindet=display&amp;cfgname=DESKTOPMON&amp;subdet=Desktopmonitor&amp;long=1&amp;title=Monitor", "display", "Display");
            writer.Write(MenuCell);
            WriteMenuLink(writer, "networkclient.png", false, "&amp;maindet=network&amp;cfgname=Network&amp;subdet=Network&amp;Title=Network", "network", "Network");
            writer.Write(MenuCell);
            WriteMenuLink(writer, "diskpartition.png", false, "&amp;maindet=disk&amp;cfgname=HARDDISK&amp;subdet=Drives&amp;Title=Configuration : Harddisk", "disk", "Disk");
            writer.Write(MenuCell);
            WriteMenuLink(writer, "users.png", false, "&amp;maindet=userinfo&amp;subdet=logoninfo&amp;Title=User info : Last logon", "userinfo", "User info");
            // The Internet Explorer entry is written inline instead of through WriteMenuLink,
            // because both its img and its anchor need float styles that WriteMenuLink cannot
            // emit.
            writer.Write("</td>\n                                    <td valign=\"middle\">\n                                        <img style=\"float: left;\" src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/ie.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a style=\"float: left;\" href=\"hardware.aspx?AssetID=");
            WriteLinkTail(writer, "&amp;maindet=ie&amp;cfgname=IEACTIVEX&amp;subdet=activex&amp;Title=Internet explorer : Active-X", "ie", "Internet Explorer ");
            writer.Write("</td>\n                                    ");
            // The VMware guest cell appears only when vm is exactly "1". It links to
            // configvmwareguest.aspx instead of hardware.aspx but reuses WriteLinkTail, so
            // assetid, win and vm are still carried.
            if (Request["vm"] == "1")
            {
                writer.Write("\n                                    <td valign=\"middle\">\n                                        <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/vmwareguest16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /><a href=\"configvmwareguest.aspx?AssetID=");
                WriteLinkTail(writer, "&amp;subdet=Vmwareguest&amp;long=1", "Vmwareguest", "Vmware Guest");
                writer.Write("</td>\n                                    ");
            }
        }

        /// <summary>
        /// Submenu for user information. Between entries it adds text-less links to the hardware,
        /// installation and configuration maindet values. Spans opened by NextSmallCell are closed
        /// either explicitly or by passing closeSpan, before the next cell begins.
        /// </summary>
        private void WriteUserInfoMenu(HtmlTextWriter writer)
        {
            WriteUTF8ResourceString(writer, 17802, 288, true);
            WriteSubLink(writer, "logoninfo.png", false, "&amp;subdet=logoninfo&amp;Title=User info : Last logon", "logoninfo", "Last logon");
            writer.Write(NextSmallCell);
            WriteSubLink(writer, "user.png", false, "&amp;cfgname=users&amp;subdet=users&amp;Title=User info : Defined users", "users", "Users");
            writer.Write("</span>");
            WriteEmptyLink(writer, "hardware");
            writer.Write(NextSmallCell);
            WriteSubLink(writer, "groups.png", true, "&amp;cfgname=groups&amp;subdet=groups&amp;Title=User info : Defined groups", "groups", "Groups");
            WriteEmptyLink(writer, "installation");
            writer.Write(NextSmallCell);
            WriteSubLink(writer, "users.png", true, "&amp;cfgname=usersingroup&amp;subdet=useringroups&amp;Title=User info : Users in windows groups", "useringroups", "Users in Groups");
            WriteEmptyLink(writer, "configuration");
            writer.Write(EndMenu);
        }

        /// <summary>
        /// Devices submenu. Where an entry follows NextSmallCell, the next write starts with
        /// "&lt;/span&gt;" to close that span before opening the following cell.
        /// </summary>
        private void WriteDevicesMenu(HtmlTextWriter writer)
        {
            WriteUTF8ResourceString(writer, 18090, 288, true);
            WriteSubLink(writer, "pointing.png", false, "&amp;cfgname=pointing&amp;subdet=Pointing&amp;long=1&amp;title=Hardware : Pointing device", "Pointing", "Mouse");
            writer.Write(NextCell);
            WriteSubLink(writer, "keyboard.png", false, "&amp;cfgname=Keyboard&amp;subdet=Keyboard&amp;long=1&amp;title=Hardware : Keyboard", "Keyboard", "Keyboard");
            writer.Write(NextSmallCell);
            WriteSubLink(writer, "printers.png", false, "&amp;cfgname=Printers&amp;subdet=Printers&amp;title=Hardware : Printer", "Printers", "Printer");
            writer.Write("</span>" + NextSmallCell);
            WriteSubLink(writer, "tape.png", false, "&amp;cfgname=Tape&amp;subdet=Tape&amp;long=1&amp;title=Hardware : Tape", "Tape", "Tape");
            writer.Write("</span>" + NextCell);
            WriteSubLink(writer, "modem.png", false, "&amp;cfgname=potsmodem&amp;subdet=Modem&amp;long=1&amp;title=Hardware : Modem", "Modem", "Modem");
            writer.Write(EndMenu);
        }

        /// <summary>
        /// Disk submenu. Its closing markup is written inline rather than with EndMenu and differs
        /// only in an extra blank line.
        /// </summary>
        private void WriteDiskMenu(HtmlTextWriter writer)
        {
            WriteUTF8ResourceString(writer, 18378, 288, true);
            WriteSubLink(writer, "drives.png", false, "&amp;cfgname=harddisk&amp;subdet=Drives&amp;Title=Windows : Harddisk", "Drives", "Harddisk");
            writer.Write(NextCell);
            WriteSubLink(writer, "diskpartition.png", false, "&amp;cfgname=Diskpartition&amp;subdet=Diskpartition&amp;long=1&amp;Title=Configuration : Disk partition", "Diskpartition", "Partitions");
            writer.Write(NextCell);
            WriteSubLink(writer, "drives.png", false, "&amp;cfgname=Volume&amp;subdet=Volume&amp;Title=Windows : Volumes", "Volume", "Volumes");
            writer.Write(NextCell);
            WriteSubLink(writer, "ide.png", false, "&amp;cfgname=IDECONTROLLER&amp;subdet=IDE&amp;long=1&amp;title=Hardware : IDE", "IDE", "IDE");
            writer.Write(NextCell);
            WriteSubLink(writer, "drives.png", false, "&amp;cfgname=Floppy&amp;subdet=Floppy&amp;long=1&amp;title=Hardware : Diskdrive", "Floppy", "Diskdrive");
            writer.Write(NextCell);
            WriteSubLink(writer, "cdrom.png", false, "&amp;cfgname=Cdrom&amp;subdet=Cdrom&amp;long=1&amp;title=Hardware : CDrom", "Cdrom", "CDrom");
            writer.Write("</td>\n                                </tr>\n\n                            </table>\n                        </td>\n                    </tr>\n                    ");
        }

        /// <summary>
        /// Hardware submenu of three rows, split by NextRowCell. The last row holds the Trusted
        /// platform modules and Ports entries and, on Vista or later, USB Devices. The final
        /// resource slice is written whether or not the USB link was.
        /// </summary>
        private void WriteHardwareMenu(HtmlTextWriter writer)
        {
            WriteUTF8ResourceString(writer, 18666, 288, true);
            WriteSubLink(writer, "systemproduct.png", false, "&amp;cfgname=COMPSYSPROD&amp;subdet=SystemProduct&amp;long=1&amp;title=Hardware : System product", "SystemProduct", "System product");
            writer.Write(NextCell);
            WriteSubLink(writer, "processor.png", false, "&amp;cfgname=Processor&amp;subdet=Processor&amp;long=1&amp;title=Hardware : Processor", "Processor", "Processor");
            writer.Write(NextCell);
            WriteSubLink(writer, "baseboard.png", false, "&amp;cfgname=Baseboard&amp;subdet=Baseboard&amp;long=1&amp;title=Hardware : Baseboard", "Baseboard", "Baseboard");
            writer.Write(NextCell);
            WriteSubLink(writer, "scsi.png", false, "&amp;cfgname=Scsi&amp;subdet=Scsi&amp;long=1&amp;title=Hardware : SCSI", "Scsi", "Scsi");
            writer.Write(NextCell);
            WriteSubLink(writer, "pcmcia.png", false, "&amp;cfgname=Pcmcia&amp;subdet=Pcmcia&amp;long=1&amp;title=Hardware : PCMCIA", "Pcmcia", "Pcmcia");
            writer.Write(NextCell);
            WriteSubLink(writer, "PortableBattery.png", false, "&amp;cfgname=PortableBattery&amp;subdet=PortableBattery&amp;long=1&amp;title=Hardware : Portable battery", "PortableBattery", "Port. battery");
            writer.Write(NextSmallCell);
            WriteSubLink(writer, "serialport.png", false, "&amp;cfgname=Serialport&amp;subdet=Serialport&amp;long=1&amp;title=Hardware : Serial port", "Serialport", "Serial port");
            writer.Write("</span>" + NextCell);
            WriteSubLink(writer, "bios.png", false, "&amp;cfgname=Bios&amp;subdet=Bios&amp;long=1&amp;title=Hardware : Bios", "Bios", "Bios");
            writer.Write(NextCell);
            WriteSubLink(writer, "memory.png", false, "&amp;cfgname=Memory&amp;subdet=Memory&amp;long=1&amp;title=Hardware : Memory", "Memory", "Memory");
            writer.Write(NextRowCell);
            WriteSubLink(writer, "chassis.png", false, "&amp;cfgname=SYSTEMENCLOSURE&amp;subdet=Chassis&amp;long=1&amp;title=Hardware : System chassis", "Chassis", "System chassis");
            writer.Write("<span class=\"small\"></span>" + NextCell);
            WriteSubLink(writer, "onboard.png", false, "&amp;cfgname=ONBOARDDEVICE&amp;subdet=Onboard&amp;long=1&amp;title=Hardware : Onboard", "Onboard", "Onboard");
            writer.Write("<span class=\"small\"></span>" + NextCell);
            WriteSubLink(writer, "sound.png", false, "&amp;cfgname=Sound&amp;subdet=Sound&amp;long=1&amp;title=Hardware : Sound", "Sound", "Sound");
            writer.Write(NextCell);
            WriteSubLink(writer, "usb.png", false, "&amp;cfgname=USBCONTROLLER&amp;subdet=Usb&amp;long=1&amp;title=Hardware : USB", "Usb", "Usb");
            writer.Write(NextCell);
            WriteSubLink(writer, "infrared.png", false, "&amp;cfgname=Infrared&amp;subdet=Infrared&amp;long=1&amp;title=Hardware : Infrared", "Infrared", "Infrared");
            writer.Write(NextCell);
            WriteSubLink(writer, "battery.png", false, "&amp;cfgname=Battery&amp;subdet=Battery&amp;long=1&amp;title=Hardware : Battery", "Battery", "Battery");
            writer.Write(NextSmallCell);
            WriteSubLink(writer, "parallelport.png", false, "&amp;cfgname=Parallelport&amp;subdet=Parallelport&amp;long=1&amp;title=Hardware : Parallel port", "Parallelport", "Par. port");
            writer.Write("</span>" + NextCell);
            WriteSubLink(writer, "bus.png", false, "&amp;cfgname=Bus&amp;subdet=Bus&amp;title=Hardware : Bus", "Bus", "Bus");
            writer.Write(NextCell);
            WriteSubLink(writer, "memoryarray.png", false, "&amp;cfgname=MemoryArray&amp;subdet=MemoryArray&amp;long=1&amp;title=Hardware : MemoryArray", "MemoryArray", "Mem. Array");
            writer.Write(NextRowCell);
            WriteSubLink(writer, "tpm.png", false, "&amp;cfgname=TPM&amp;subdet=tpm&amp;Title=Hardware : Trusted platform modules", "tpm", "Trusted platform modules");
            writer.Write(NextSmallCell);
            WriteSubLink(writer, "portconnector.png", false, "&amp;cfgname=Portconnector&amp;subdet=Portconnector&amp;title=Hardware : Port connector", "Portconnector", "Ports");
            writer.Write("</span></td>\n                                    <td>");
            // The USB Devices cell is opened only inside this branch. Without it, the cell opened
            // after Ports is left empty before the closing slice.
            if (IsVistaOrLater)
            {
                writer.Write("<img src=\"");
                WriteSubLink(writer, "usb.png", false, "&amp;cfgname=USBDevices&amp;subdet=USBDevices&amp;Title=Hardware : USB Devices", "USBDevices", "USB Devices");
            }
            WriteUTF8ResourceString(writer, 18954, 470, true);
        }

        /// <summary>
        /// Display submenu. The last entry passes closeSpan so its image follows the small span
        /// opened by NextSmallCell and closes it.
        /// </summary>
        private void WriteDisplayMenu(HtmlTextWriter writer)
        {
            WriteUTF8ResourceString(writer, 19424, 288, true);
            WriteSubLink(writer, "desktopmonitor.png", false, "&amp;cfgname=DESKTOPMON&amp;subdet=Desktopmonitor&amp;long=1&amp;Title=Configuration : Desktop monitor", "Desktopmonitor", "Monitor");
            writer.Write(NextCell);
            WriteSubLink(writer, "display.png", false, "&amp;cfgname=DISPLAYCONF&amp;subdet=Display&amp;long=1&amp;Title=Configuration : Display", "Display", "Display");
            writer.Write(NextCell);
            WriteSubLink(writer, "video.png", false, "&amp;cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1&amp;title=Hardware : Video", "Video", "Video card");
            writer.Write(NextCell);
            WriteSubLink(writer, "displaycontroller.png", false, "&amp;cfgname=DISPLAYCONTRCONF&amp;subdet=Displaycontroller&amp;long=1&amp;Title=Configuration : Display controller", "Displaycontroller", "Display controller");
            writer.Write(NextSmallCell);
            WriteSubLink(writer, "desktop.png", true, "&amp;cfgname=Desktop&amp;subdet=Desktop&amp;long=1&amp;Title=Configuration : Desktop", "Desktop", "Desktop");
            writer.Write(EndMenu);
        }

        /// <summary>
        /// Network submenu with two entries. Its opening resource slice is longer than most of the
        /// others, so its offset and length must match exactly.
        /// </summary>
        private void WriteNetworkMenu(HtmlTextWriter writer)
        {
            WriteUTF8ResourceString(writer, 19712, 308, true);
            WriteSubLink(writer, "network.png", true, "&amp;cfgname=Network&amp;subdet=Network&amp;title=Hardware : Network", "Network", "Network");
            writer.Write(NextCell);
            WriteSubLink(writer, "networkclient.png", false, "&amp;cfgname=networkclient&amp;subdet=networkclient&amp;Title=Windows : Network client", "networkclient", "Network client");
            writer.Write(EndMenu);
        }

        /// <summary>
        /// Scanned-info submenu with file and registry entries. Both use long=1 and so render in
        /// the vertical layout.
        /// </summary>
        private void WriteScannedMenu(HtmlTextWriter writer)
        {
            WriteUTF8ResourceString(writer, 20020, 288, true);
            WriteSubLink(writer, "file.png", false, "&amp;cfgname=Files&amp;subdet=File&amp;long=1&amp;Title=Extra : Scanned files", "File", "File info");
            writer.Write(NextCell);
            WriteSubLink(writer, "registry.png", false, "&amp;cfgname=Registry&amp;subdet=Registry&amp;long=1&amp;Title=Extra : Scanned registry keys", "Registry", "Registry keys");
            writer.Write(EndMenu);
        }

        /// <summary>
        /// Windows submenu, split across two rows by NextRowCell. The Performance Information cell
        /// appears only on Vista or later. Its subdet=Performanceinfo is the one value
        /// RenderAssetDetail routes to WritePerformance. Each cfgname passes through to the
        /// scan-time lookups exactly as written in the query text.
        /// </summary>
        private void WriteWindowsMenu(HtmlTextWriter writer)
        {
            WriteUTF8ResourceString(writer, 20308, 288, true);
            WriteSubLink(writer, "os.png", false, "&amp;cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Configuration : Operating system", "OS", "OS ");
            writer.Write(NextSmallCell);
            WriteSubLink(writer, "processes.png", true, "&amp;cfgname=process&amp;subdet=processes&amp;Title=Windows : Processes", "processes", "Processes");
            writer.Write(NextCell);
            WriteSubLink(writer, "quickfix.png", false, "&amp;cfgname=quickfix&amp;subdet=quickfix&amp;Title=Windows : Quick fix", "quickfix", "Quickfix");
            writer.Write(NextCell);
            WriteSubLink(writer, "autorun.png", false, "&amp;cfgname=autorun&amp;subdet=autorun&amp;Title=Windows : Autorun", "autorun", "Autorun");
            writer.Write(NextCell);
            WriteSubLink(writer, "pagefile.png", false, "&amp;cfgname=pagefile&amp;subdet=pagefile&amp;long=1&amp;Title=Windows : Page file", "pagefile", "Page file");
            writer.Write(NextCell);
            WriteSubLink(writer, "recovery.png", false, "&amp;cfgname=OSRecovery&amp;subdet=Recovery&amp;long=1&amp;Title=Configuration : Recovery", "Recovery", "Recovery");
            writer.Write("</td>\n                                    ");
            if (IsVistaOrLater)
            {
                writer.Write("\n                                    <td>\n                                        <img src=\"");
                WriteSubLink(writer, "Performanceinfo.png", false, "&amp;cfgname=WINSAT&amp;subdet=Performanceinfo&amp;long=1&amp;Title=Configuration : Performance Information", "Performanceinfo", "Performance Information");
                writer.Write("</td>\n                                    ");
            }
            writer.Write("\n                                    <td>\n                                        <img src=\"");
            WriteSubLink(writer, "environment.png", false, "&amp;cfgname=environment&amp;subdet=environment&amp;Title=Configuration : Environment", "environment", "Environment");
            writer.Write(NextCell);
            WriteSubLink(writer, "componentcategory.png", false, "&amp;cfgname=COMAPPLICATION&amp;subdet=Com&amp;title=Installation : COM", "Com", "COM");
            writer.Write(NextRowCell);
            WriteSubLink(writer, "system.png", false, "&amp;cfgname=COMPSYSTEM &amp;subdet=System&amp;long=1&amp;Title=Configuration : System", "System", "System");
            writer.Write(NextCell);
            WriteSubLink(writer, "services.png", false, "&amp;cfgname=services&amp;subdet=services&amp;Title=Windows : Services", "services", "Services");
            writer.Write(NextCell);
            WriteSubLink(writer, "shares.png", false, "&amp;cfgname=shares&amp;subdet=shares&amp;Title=Windows : Shares", "shares", "Shares");
            writer.Write(NextCell);
            WriteSubLink(writer, "codecs.png", false, "&amp;cfgname=codec&amp;subdet=codecs&amp;title=Installation : Codecs", "codecs", "Codecs");
            writer.Write(NextCell);
            WriteSubLink(writer, "boot.png", false, "&amp;cfgname=BOOTCONFIG&amp;subdet=Boot&amp;long=1&amp;Title=Configuration : Boot", "Boot", "Boot");
            writer.Write(NextCell);
            WriteSubLink(writer, "shares.png", false, "&amp;cfgname=mappeddrives&amp;subdet=mappeddrives&amp;Title=Windows : User mapped drives", "mappeddrives", "Mapped drives");
            writer.Write(NextCell);
            WriteSubLink(writer, "encryptablevolumes.png", false, "&amp;cfgname=ENCRYPTABLEVOLUME&amp;subdet=encryptablevolumes&amp;Title=Windows : Encryptable volumes", "encryptablevolumes", "Encryptable volumes");
            writer.Write(NextCell);
            WriteSubLink(writer, "componentcategory.png", false, "&amp;cfgname=COMPONENTCAT\t&amp;subdet=componentcategory&amp;title=Installation : Component category", "componentcategory", "Components");
            writer.Write(NextCell);
            WriteSubLink(writer, "componentcategory.png", false, "&amp;cfgname=DCOMAPP&amp;subdet=dcom&amp;title=Installation : DCOM", "dcom", "DCOM");
            writer.Write(EndMenu);
        }

        /// <summary>
        /// Internet Explorer submenu. All four entries share the activex icon and close the small
        /// span opened before them.
        /// </summary>
        private void WriteIeMenu(HtmlTextWriter writer)
        {
            WriteUTF8ResourceString(writer, 20596, 308, true);
            WriteSubLink(writer, "activex.png", true, "&amp;cfgname=IEActiveX&amp;subdet=activex&amp;Title=Internet explorer : Active-X", "activex", "ActiveX");
            writer.Write(NextSmallCell);
            WriteSubLink(writer, "activex.png", true, "&amp;cfgname=IEBARS&amp;subdet=bars&amp;Title=Internet explorer : Browser Bars", "bars", "Browser Bars");
            writer.Write(NextSmallCell);
            WriteSubLink(writer, "activex.png", true, "&amp;cfgname=IEbho&amp;subdet=bho&amp;Title=Internet explorer : Browser helper objects", "bho", "Browser Helper Objects");
            writer.Write(NextSmallCell);
            WriteSubLink(writer, "activex.png", true, "&amp;cfgname=IEEXT&amp;subdet=ieextensions&amp;Title=Internet explorer : Browser Extensions", "ieextensions", "Browser Extensions");
            writer.Write(EndMenu);
        }

        /// <summary>
        /// Summarises the first scan-time row. Lasttime is formatted with the current user's date
        /// format. Scantime is shown with two decimals in the current culture; for example, 3.456
        /// becomes "3.46". If it cannot be converted to a double, a non-breaking space is written
        /// in its place.
        /// </summary>
        private void WriteScanTime(HtmlTextWriter writer, DataTable scanTime)
        {
            DataRow scan = scanTime.Rows[0];
            writer.Write("\n        <tr>\n            <td class=\"mhead\">\n                <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\n                    <tr>\n                        <td>Last scan at ");
            writer.Write(((DateTime)scan["Lasttime"]).ToString(LS.User.Current().DateTimeFormat));
            writer.Write(" took ");
            try
            {
                writer.Write(Convert.ToDouble(scan["Scantime"]).ToString("N2"));
                writer.Write("\n                            ");
            }
            catch
            {
                writer.Write("\n      &nbsp;\n        ");
            }
            writer.Write(" \n        seconds, ");
            // A Waitdays value whose text is "-1" marks the item as disabled from scanning. Any
            // other value is written as is; for example, 7 produces "waittime is 7 days."
            if (scan["Waitdays"].ToString() == "-1")
            {
                writer.Write("<span class=\"rred\">item is disabled from scanning.</span>");
            }
            else
            {
                writer.Write("waittime is ");
                writer.Write(scan["Waitdays"]);
                writer.Write(" days.");
            }
            writer.Write("<br />\n                        </td>\n                    </tr>\n                </table>\n            </td>\n        </tr>\n        ");
        }

        /// <summary>
        /// Writes a single cell value. It is shared by the long layout, the grid and the
        /// share-permission subtable, and looks values up by column caption.
        /// </summary>
        private void WriteCellValue(HtmlTextWriter writer, DataRow row, DataColumn column)
        {
            // DateTime columns are formatted with the user's own date format and are not
            // HTML-encoded. All other values are HTML-encoded. A DBNull in a DateTime column is
            // written as empty text.
            if (column.DataType.ToString() == "System.DateTime" && !(row[column.Caption] is DBNull))
            {
                writer.Write(((DateTime)row[column.Caption]).ToString(LS.User.Current().DateTimeFormat));
            }
            else
            {
                writer.Write(HttpUtility.HtmlEncode(row[column.Caption]));
            }
        }

        /// <summary>
        /// Vertical layout. Each record gets a header with the subdet icon and name, followed by
        /// one line per column. Columns named notscanned, empty values and scan-date columns are
        /// skipped. The header is numbered only when there is more than one record; for example,
        /// three processors show "Processor 1" to "Processor 3".
        /// </summary>
        private void WriteLongDetails(HtmlTextWriter writer, DataTable details)
        {
            int rowNumber = 0;
            writer.Write("\n        <tr>\n            <td>\n                <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\n                    ");
            foreach (DataRow row in details.Rows)
            {
                rowNumber++;
                writer.Write("\n                    <tr>\n                        <td colspan=\"4\" class=\"mhead lijntje\">\n                            ");
                // A Floppy subdet is shown with the drives icon and the label "Diskdrive",
                // matching how the disk submenu presents it. Any other subdet uses an icon file
                // named after the HTML-encoded subdet.
                if (Request["subdet"].ToLowerInvariant() == "floppy")
                {
                    writer.Write("\n                &nbsp;<img src=\"");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/drives.png\" align=\"absbottom\" />&nbsp;Diskdrive ");
                }
                else
                {
                    writer.Write("\n                &nbsp;<img src=\"");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/");
                    writer.Write(HttpUtility.HtmlEncode(Request["subdet"]));
                    writer.Write(".png\" align=\"absbottom\" />&nbsp;");
                    writer.Write(HttpUtility.HtmlEncode(Request["subdet"]));
                    writer.Write(" ");
                }
                if (details.Rows.Count > 1)
                {
                    writer.Write(rowNumber);
                }
                writer.Write("</td>\n                    </tr>\n                    <tr>\n                        ");

                // line restarts at 1 for each record and advances only for lines actually written.
                // Even lines get class "ne", so striping alternates within each record.
                int line = 1;
                foreach (DataColumn column in details.Columns)
                {
                    if (LS.Strings.LCase(column.Caption) == "notscanned")
                    {
                        continue;
                    }
                    writer.Write("\n                    </tr>\n                    ");
                    // Values whose text is empty, including DBNull, are left out. This means a
                    // record shows only the columns it has data for.
                    if (row[column.Caption].ToString() == "" || IsScanDateColumn(column.Caption))
                    {
                        continue;
                    }
                    writer.Write("<tr ");
                    if (line % 2 == 0)
                    {
                        writer.Write("class=\"ne\" ");
                    }
                    WriteUTF8ResourceString(writer, 20904, 356, true);
                    writer.Write(HttpUtility.HtmlEncode(column.Caption));
                    writer.Write(":&nbsp;</b></td>\n                                                                                   <td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">");
                    WriteCellValue(writer, row, column);
                    writer.Write("</td>\n                                                                                   <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\n                                                                               </tr>\n                    ");
                    line++;
                }
            }
            writer.Write("\n                </table>\n            </td>\n        </tr>\n        ");
        }

        /// <summary>
        /// Grid layout. A header row lists column captions unencoded and skips scan-date columns.
        /// Each record then becomes a row whose first visible cell uses class stippel and later
        /// cells use lef. lastCaption holds the last column's caption, and when that is notscanned
        /// every data row is skipped.
        /// </summary>
        private void WriteTableDetails(HtmlTextWriter writer, DataTable details, DataTable sharePermissions)
        {
            string lastCaption = "";
            writer.Write("\n        <tr>\n            <td>");
            int line = 1;
            writer.Write("\n                <table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\n                    <tr>\n                        <td width=\"10\" class=\"tblcell\">&nbsp;</td>\n\n                        ");
            foreach (DataColumn column in details.Columns)
            {
                lastCaption = column.Caption;
                if (IsScanDateColumn(column.Caption))
                {
                    continue;
                }
                writer.Write("\n                        <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
                writer.Write(column.Caption);
                writer.Write("</td>\n                        ");
            }
            writer.Write("\n                        <td class=\"tblcell\" width=\"100%\">&nbsp;</td>\n                    </tr>\n\n                    ");

            // lastCaption is read again on each row because WriteSharePermissions can replace it
            // through its ref parameter. That can change the notscanned check for the following
            // rows.
            foreach (DataRow row in details.Rows)
            {
                if (LS.Strings.LCase(lastCaption) == "notscanned")
                {
                    continue;
                }
                writer.Write("\n                    <tr ");
                if (line % 2 == 0)
                {
                    writer.Write("class=\"ne\"\n                        ");
                }
                writer.Write(">\n                        <td width=\"16\" valign=\"top\" class=\"stippel\">\n                            <img src=\"images/");
                writer.Write(HttpUtility.HtmlEncode(Request["subdet"]));
                writer.Write(".png\" />\n                            ");
                int cellIndex = 0;
                writer.Write("</td>\n                        ");
                // columnIndex counts every column, including skipped scan-date ones, while
                // cellIndex counts only written cells. Permissions are nested after the value of
                // column one. If column one is a scan-date column, they are never nested.
                int columnIndex = 0;
                foreach (DataColumn column in details.Columns)
                {
                    columnIndex++;
                    if (IsScanDateColumn(column.Caption))
                    {
                        continue;
                    }
                    cellIndex++;
                    writer.Write("\n                        <td valign=\"top\" ");
                    if (cellIndex != 1)
                    {
                        writer.Write("class=\"lef\"\n                            ");
                    }
                    else
                    {
                        writer.Write("class=\"stippel\"\n                            ");
                    }
                    writer.Write(" style=\"white-space: nowrap\">");
                    WriteCellValue(writer, row, column);
                    if (columnIndex == 1 && sharePermissions.Rows.Count > 0)
                    {
                        // For shares, the permission subtable goes inside the first cell. For
                        // example, with columns Caption, Name, Path, the subtable follows the
                        // Caption value of each share that has matching permissions.
                        WriteSharePermissions(writer, sharePermissions, row, line, ref lastCaption);
                    }
                    writer.Write("\n                        </td>\n                        ");
                }
                writer.Write("\n                        <td class=\"lef\" width=\"100%\">&nbsp;</td>\n                    </tr>\n                    ");
                line++;
            }
            writer.Write("\n                </table>\n            </td>\n        </tr>\n        ");
        }

        /// <summary>
        /// Writes a nested table of the permissions that belong to one share. A first pass checks
        /// that at least one permission row matches through IsSameShare; if none does, nothing is
        /// written. Otherwise it writes a header of the non-key columns and then one row per
        /// matching permission.
        /// </summary>
        private void WriteSharePermissions(HtmlTextWriter writer, DataTable sharePermissions, DataRow share, int line, ref string lastCaption)
        {
            bool hasPermissions = false;
            foreach (DataRow permission in sharePermissions.Rows)
            {
                if (LS.Strings.LCase(lastCaption) != "notscanned" && IsSameShare(permission, share))
                {
                    hasPermissions = true;
                    break;
                }
            }
            if (!hasPermissions)
            {
                return;
            }

            int permissionLine = line + 1;
            WriteUTF8ResourceString(writer, 21260, 272, true);
            foreach (DataColumn column in sharePermissions.Columns)
            {
                // lastCaption ends up holding the last permission column's caption. The caller's
                // next rows see this value.
                lastCaption = column.Caption;
                if (!IsShareKeyColumn(column.Caption))
                {
                    writer.Write("\n                                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
                    writer.Write(HttpUtility.HtmlEncode(column.Caption));
                    writer.Write("</td>\n                                    ");
                }
            }
            writer.Write("\n                                </tr>\n\n                                ");

            foreach (DataRow permission in sharePermissions.Rows)
            {
                if (LS.Strings.LCase(lastCaption) == "notscanned" || !IsSameShare(permission, share))
                {
                    continue;
                }
                writer.Write("\n                                <tr ");
                if (permissionLine % 2 == 0)
                {
                    writer.Write("class=\"ne\" ");
                }
                else
                {
                    writer.Write("style=\"background-color: white;\" ");
                }
                writer.Write(">\n                                    <td width=\"16\" valign=\"top\" class=\"stippel\">\n                                        <img src=\"");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/user.png\" />\n                                        ");
                int cellIndex = 0;
                writer.Write("</td>\n                                    ");
                foreach (DataColumn column in sharePermissions.Columns)
                {
                    if (IsShareKeyColumn(column.Caption))
                    {
                        continue;
                    }
                    bool isRight;
                    // The read, write, full access and deny columns are shown as yes/no icons. Any
                    // other non-key column is shown as text in a fixed 250px cell.
                    switch (LS.Strings.LCase(column.Caption))
                    {
                        case "read":
                        case "write":
                        case "full access":
                        case "deny":
                            isRight = true;
                            break;
                        default:
                            isRight = false;
                            break;
                    }
                    cellIndex++;
                    writer.Write("\n                                    <td valign=\"top\" ");
                    if (cellIndex != 1)
                    {
                        writer.Write("class=\"lef\"\n                                        ");
                    }
                    else
                    {
                        writer.Write("class=\"stippel\"\n                                        ");
                    }
                    if (isRight)
                    {
                        writer.Write(" style=\"white-space: nowrap;\">");
                        // Only a value whose text is exactly "True", the string form of a boolean
                        // true, shows the yes icon. False, DBNull and any other text show the no
                        // icon.
                        if (permission[column.Caption].ToString() == "True")
                        {
                            writer.Write("<img alt=\"yes\" title=\"yes\" style=\"margin: auto; display: block; padding-top: 3px;\" src=\"");
                            writer.Write(LS.General.PathPrefix());
                            writer.Write("images/s1.png\" />");
                        }
                        else
                        {
                            writer.Write("<img alt=\"no\" title=\"no\" style=\"margin: auto; display: block; padding-top: 3px;\" src=\"");
                            writer.Write(LS.General.PathPrefix());
                            writer.Write("images/s2.png\" />");
                        }
                        writer.Write("\n                                    </td>\n                                    ");
                    }
                    else
                    {
                        writer.Write(" style=\"white-space: nowrap; width: 250px;\">");
                        WriteCellValue(writer, permission, column);
                        writer.Write("</td>\n                                    ");
                    }
                }
                writer.Write("\n                                </tr>\n                                ");
                permissionLine++;
            }
            writer.Write("\n                            </table>\n                            ");
        }

        /// <summary>
        /// Written when the detail table has no rows. The disabled notice appears only when a
        /// wait-time row exists and its waitdays value is negative. For example, -1 shows the
        /// notice, while 0, 14, a missing row or no cfgname all show "No information found".
        /// </summary>
        private void WriteNoInformation(HtmlTextWriter writer, DataTable waitTime)
        {
            writer.Write("<tr>\n            <td>");
            if (waitTime == null || waitTime.Rows.Count == 0 || Convert.ToInt32(waitTime.Rows[0]["waitdays"]) >= 0)
            {
                writer.Write("<br />\n                &nbsp;No information found<br />\n                <br />\n                ");
            }
            else
            {
                writer.Write("<br />\n                &nbsp;<span style=\"color: #FF0000\">Scanning of this item is disabled</span><br />\n                ");
                // Only users with the ConfigureScanning permission get the link to the
                // scanned-item wait-time settings.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.ConfigureScanning))
                {
                    writer.Write("<br />\n                &nbsp;<a class=\"btn\" href=\"");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("Scanning/Itemwaittime/\" style=\"color: #000000\"><img src=\"");
                    writer.Write(LS.General.PathPrefix());
                    writer.Write("images/lastseen.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />&nbsp;Edit scanned items</a>\n                ");
                }
            }
            writer.Write("\n\n            </td>\n        </tr>\n        ");
        }

        /// <summary>
        /// Continues an open td tag that the caller or a resource slice has started. It highlights
        /// the cell when the score's text equals the overall level, then closes the tag and writes
        /// the encoded score. For example, with level "5,9", a CPUScore of "5,9" is highlighted and
        /// "7,1" is not.
        /// </summary>
        private void WriteScore(HtmlTextWriter writer, DataRow performance, string column, string level)
        {
            if (performance[column].ToString() == level)
            {
                writer.Write("style=\"background-color: #eeeeee;\" ");
            }
            writer.Write(">");
            writer.Write(HttpUtility.HtmlEncode(performance[column]));
        }

        /// <summary>
        /// Performance layout, built from the first detail row. The title comes from the Title
        /// request value, HTML-encoded. The overall WinSPRLevel is compared as text with "0,0" to
        /// decide between the "not yet established" message and the score table. Each of the five
        /// scores is written through WriteScore.
        /// </summary>
        private void WritePerformance(HtmlTextWriter writer, DataTable details)
        {
            DataRow performance = details.Rows[0];
            string level = performance["WinSPRLevel"].ToString();
            writer.Write("\n        <tr>\n            <td>\n                <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\n                    <tr>\n                        <td colspan=\"4\" class=\"mhead lijntje\">&nbsp;<img src=\"");
            writer.Write(LS.General.PathPrefix());
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(Request["subdet"]));
            writer.Write(".png\" align=\"absbottom\" />&nbsp;");
            writer.Write(HttpUtility.HtmlEncode(Request["Title"]));
            writer.Write(" \n                        </td>\n                    </tr>\n                </table>\n                <div style=\"position: relative;\">\n                    ");
            if (level == "0,0")
            {
                writer.Write("\n                   Windows Experience Index has not yet been established.\n                ");
            }
            else
            {
                writer.Write("\n                    <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"float: left; background: url('");
                writer.Write(LS.General.PathPrefix());
                WriteUTF8ResourceString(writer, 21532, 760, true);
                WriteScore(writer, performance, "CPUScore", level);
                writer.Write("</td>\n                        </tr>\n                        <tr>\n                            <td><strong>Memory (RAM):</strong></td>\n                            <td>Memory operations per second</td>\n                            <td align=\"center\" ");
                WriteScore(writer, performance, "MemoryScore", level);
                writer.Write("</td>\n                        </tr>\n                        <tr>\n                            <td><strong>Graphics:</strong></td>\n                            <td>Desktop performance for Windows Aero</td>\n                            <td align=\"center\" ");
                WriteScore(writer, performance, "GraphicsScore", level);
                WriteUTF8ResourceString(writer, 22292, 264, true);
                WriteScore(writer, performance, "D3DScore", level);
                writer.Write("</td>\n                        </tr>\n                        <tr>\n                            <td><strong>Primary hard disk:</strong></td>\n                            <td>Disk data transfer rate</td>\n                            <td align=\"center\" ");
                WriteScore(writer, performance, "DiskScore", level);
                WriteUTF8ResourceString(writer, 22556, 292, true);
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/performanceBG.png'); width: 50px; height: 66px; margin-top: 12px; border-radius: 10px; box-shadow: 4px 4px 5px #aaa;\"></div>\n                        <p style=\"color: white; font-size: 20px; margin-top: -45px; margin-left: ");
                // The badge text is nudged left for longer levels. A multi-character level such as
                // "5,9" gets a 31px margin, and a single character such as "5" gets 37px.
                writer.Write(HttpUtility.HtmlEncode(level.Length > 1 ? "31" : "37"));
                writer.Write("px;\">");
                writer.Write(HttpUtility.HtmlEncode(level));
                writer.Write("</p>\n                    </div>\n                    ");
            }
            writer.Write("\n                </div>\n            </td>\n        </tr>\n        ");
        }
    }
}
