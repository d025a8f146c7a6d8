/*
 * Renders an asset's scan history as HTML written straight to the response at render time.
 * FrameworkInitialize attaches the asset master page and registers two content templates. The
 * detail template hands its rendering to RenderAssetDetail, so nothing is built until the render
 * phase. RenderAssetDetail reads row 0 of this page's DsAsset table and of the master's DsAsset
 * table to fill a summary of dated rows under headings. It then loops over DsScanTime to list wait
 * and scan times per item. Most dated rows go through FormatScanDate and WriteRow, which share the
 * current user's date format.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using LS;
using LS.CustomControls;
using LS.Models.Assets;
using LS.WS;

namespace ASP
{
    /// <summary>
    /// Implements IRequiresSessionState so ASP.NET loads read-write session state for each request
    /// to this page.
    /// </summary>
    public class asset_assetscantime_aspx : global::Asset_AssetScanTime, System.Web.SessionState.IRequiresSessionState, IHttpHandler
    {
        // The page's path, which the asset master's tab links (Asset/AssetScanTime.aspx).
        public asset_assetscantime_aspx()
        {
            AppRelativeVirtualPath = "~/Asset/AssetScanTime.aspx";
        }

        /// <summary>
        /// Runs before the page lifecycle events, which matters because MasterPageFile can only be
        /// assigned in or before PreInit; setting it any later makes ASP.NET throw.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "~/asset.master";
            // With view state off, every request rebuilds the output from the data tables rather
            // than restoring earlier state.
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();
            // These names must match content placeholder IDs in the master page; a name with no
            // matching placeholder makes ASP.NET throw when the master is applied.
            AddContentTemplate("assethead", new CompiledTemplateBuilder(BuildAssetHead));
            AddContentTemplate("assetdetail", new CompiledTemplateBuilder(BuildAssetDetail));
            // Marks the request collections for validation, so potentially dangerous input raises
            // an exception when a collection is first read afterward.
            Request.ValidateInput();
        }

        private void BuildAssetHead(Control container)
        {
            // The head placeholder receives only a line break, which replaces whatever default
            // content the master holds there.
            container.Controls.Add(new LiteralControl("\r\n"));
        }

        private void BuildAssetDetail(Control container)
        {
            // The container adds no child controls and instead renders through RenderAssetDetail,
            // so the data tables are read at render time rather than when the template is
            // instantiated.
            container.SetRenderMethodDelegate(RenderAssetDetail);
        }

        /// <summary>
        /// Rebuilt on every read from the current user's date format plus a 24-hour time; a user
        /// format of yyyy-MM-dd yields yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private static string DateTimeFormat
        {
            get { return LS.User.Current().DateFormat + " HH:mm:ss"; }
        }

        /// <summary>
        /// A database null turns into an empty string and gives Never; any other value is cast to
        /// DateTime, so a non-null value that is not a date throws InvalidCastException.
        /// </summary>
        private static string FormatScanDate(object value)
        {
            return string.IsNullOrEmpty(value.ToString()) ? "Never" : ((DateTime)value).ToString(DateTimeFormat);
        }

        /// <summary>
        /// Writes the HTML from MakeSummaryRow without encoding it, followed by whitespace that
        /// matches the layout of the surrounding literal markup.
        /// </summary>
        private static void WriteRow(HtmlTextWriter writer, AssetSummaryRow row)
        {
            writer.Write(AssetPageActions.MakeSummaryRow(row));
            writer.Write("\r\n        ");
        }

        private void RenderAssetDetail(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n");
            // With no asset row the detail area holds only a line break; everything below assumes
            // that row 0 exists.
            if (DsAsset.Rows.Count > 0)
            {
                DataRow asset = DsAsset.Rows[0];
                // The cast gives access to the master's own DsAsset table and ErrorCount; it
                // throws if the page is placed under a different master type.
                var master = (assetmaster)Master;

                writer.Write("\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n        ");
                writer.Write(AssetPageActions.MakeSummaryHeaderRow("Scan summary", true));
                writer.Write("\r\n        ");

                WriteRow(writer, new AssetSummaryRow
                {
                    Title = "Created at",
                    Data = FormatScanDate(asset["Firstseen"]),
                    Info = "This value represents the first time when Ralvorix or a user manually added this asset to the assets list. It does not require a successful scan.",
                    BackgroundColor = true
                });

                // Row 0 of the master's table is read without a count check, so that table must
                // also have a row whenever this page's table does.
                DataRow masterAsset = master.DsAsset.Rows[0];
                // The successful-scan row is written only when the master row has a Lasttried
                // value or the two compared columns differ as strings.
                if (!string.IsNullOrEmpty(masterAsset["Lasttried"].ToString()) || masterAsset["First seen"].ToString() != masterAsset["Lastseen"].ToString())
                {
                    WriteRow(writer, new AssetSummaryRow
                    {
                        Title = "Last successful scan",
                        Data = FormatScanDate(masterAsset["Lastseen"]),
                        Info = "This value represents the last time Ralvorix was able to successfully scan this asset.",
                        Extras = new Dictionary<string, string> { { "Credential(s)", asset["LastseenCredentials"].ToString() } }
                    });
                }

                // Unlike the fixed shading of neighbouring rows, this row is shaded only when this
                // asset's Lastseen column is set; its warning text is filled only when the master
                // reports at least one error.
                WriteRow(writer, new AssetSummaryRow
                {
                    Title = "Last scan attempt",
                    Data = FormatScanDate(masterAsset["Lasttried"]),
                    Info = "This value represents the last time when Ralvorix tried to scan this asset.",
                    Warning = master.ErrorCount > 0 ? "Scan issue found, please check the \"Scan Issues\" tab for the details." : string.Empty,
                    BackgroundColor = !string.IsNullOrEmpty(asset["Lastseen"].ToString()),
                    Extras = new Dictionary<string, string> { { "Credential(s)", asset["LasttriedCredentials"].ToString() } }
                });

                // Each heading is followed by the same whitespace that WriteRow emits, and the
                // rows below alternate BackgroundColor true and unset to stripe the table.
                writer.Write(AssetPageActions.MakeSummaryHeaderRow("Agentless scans", true));
                writer.Write("\r\n        ");

                WriteRow(writer, new AssetSummaryRow
                {
                    Title = "Last on-premises AD Domain scan",
                    Data = FormatScanDate(asset["lastactivescan"]),
                    Info = "The last time that this asset was scanned using an on-premises Active Directory Domain target.",
                    BackgroundColor = true
                });
                WriteRow(writer, new AssetSummaryRow
                {
                    Title = "Last IP range scan",
                    Data = FormatScanDate(asset["lastipscan"])
                });
                WriteRow(writer, new AssetSummaryRow
                {
                    Title = "Last workgroup scan",
                    Data = FormatScanDate(asset["lastWorkgroupScan"]),
                    BackgroundColor = true
                });
                WriteRow(writer, new AssetSummaryRow
                {
                    Title = "Last SCCM scan",
                    Data = FormatScanDate(asset["lastSccmScan"])
                });
                WriteRow(writer, new AssetSummaryRow
                {
                    Title = "Last on-premises AD Computer Path scan",
                    Data = FormatScanDate(asset["lastscheduled"]),
                    Info = "The last time that this asset was scanned using an on-premises Active Directory Computer Path target.",
                    BackgroundColor = true
                });
                WriteRow(writer, new AssetSummaryRow
                {
                    Title = "Last manual rescan",
                    Data = FormatScanDate(asset["Lasttriggered"]),
                    Extras = new Dictionary<string, string> { { "Credential(s)", asset["LasttriggeredCredentials"].ToString() } }
                });
                WriteRow(writer, new AssetSummaryRow
                {
                    Title = "Last performance scan",
                    Data = FormatScanDate(asset["LastPerformanceScan"]),
                    BackgroundColor = true
                });
                WriteRow(writer, new AssetSummaryRow
                {
                    Title = "Last Asset Radar scan",
                    Data = FormatScanDate(asset["LastAssetRadarScan"])
                });

                // The CDR row has no Never fallback: when no change-log time exists it is left out
                // entirely, and the Agent scans heading follows directly.
                if (LastAssetChangeLog.HasValue)
                {
                    WriteRow(writer, new AssetSummaryRow
                    {
                        Title = "Last CDR scan",
                        Data = LastAssetChangeLog.Value.ToString(DateTimeFormat),
                        BackgroundColor = true
                    });
                }

                writer.Write(AssetPageActions.MakeSummaryHeaderRow("Agent scans", true));
                // The BriviVel row is written by hand instead of through WriteRow because it appends
                // a version warning after the date.
                writer.Write("\r\n        <tr class=\"ne\">\r\n            <td width=\"150\" align=\"right\" valign=\"top\"><strong>Last BriviVel scan:</strong>&nbsp;</td>\r\n            <td align=\"left\" class=\"stippel\"> \r\n                ");
                // A database null reads as an empty string here, the same test FormatScanDate
                // makes, but Never is written inline because this cell also carries the version.
                if (asset["lastlspush"].ToString() != "")
                {
                    writer.Write(((DateTime)asset["lastlspush"]).ToString(DateTimeFormat));
                    writer.Write(" - ");
                    // The version comes from data and is HTML-encoded, whereas the date text is
                    // formatted from a DateTime value.
                    writer.Write(HttpUtility.HtmlEncode(asset["BriviVelVersion"].ToString()));
                    writer.Write(" \r\n                ");
                    // The latest version is read from the first row of DsLsClient, so that table
                    // must have at least one row whenever an BriviVel scan date exists.
                    string latestBriviVelVersion = DsLsClient.Rows[0]["LatestBrivivelVersion"].ToString();
                    // Plain string inequality, so any difference, including a newer or differently
                    // formatted version, shows the warning; a null version reads as empty and
                    // differs from any non-empty latest value.
                    if (asset["BriviVelVersion"].ToString() != latestBriviVelVersion)
                    {
                        writer.Write("<span style=\"color:red\"> - Warning: Latest Brivivel version is ");
                        writer.Write(HttpUtility.HtmlEncode(latestBriviVelVersion));
                        writer.Write("</span>");
                    }
                }
                else
                {
                    writer.Write("Never");
                }
                writer.Write("</td>\r\n        </tr>\r\n        ");

                // The DalteLor and LsFallback rows go back through WriteRow, with the version
                // passed as an extra where one exists.
                WriteRow(writer, new AssetSummaryRow
                {
                    Title = "Last DalteLor scan directly via scan server",
                    Data = FormatScanDate(asset["LastDalteLorDirect"]),
                    Extras = new Dictionary<string, string> { { "Version", asset["DalteLorVersionDirect"].ToString() } }
                });
                WriteRow(writer, new AssetSummaryRow
                {
                    Title = "Last DalteLor scan via cloud relay",
                    Data = FormatScanDate(asset["LastDalteLorThroughRelay"]),
                    Extras = new Dictionary<string, string> { { "Version", asset["DalteLorVersionThroughRelay"].ToString() } },
                    BackgroundColor = true
                });
                WriteRow(writer, new AssetSummaryRow
                {
                    Title = "Last LsFallback scan",
                    Data = FormatScanDate(asset["LastLsFallBack"])
                });

                writer.Write("\r\n    </table>\r\n\r\n    <br class=\"clear\"/>\r\n\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n        <tr>\r\n            <td class=\"compmenu\" style=\"border-bottom:1px solid #CCCCCC;border-top:1px solid #CCCCCC;white-space: nowrap;\" width=\"50%\" valign=\"middle\">\r\n                <strong>");
                writer.Write(new LsIconControl("lastseen.png", "", 16, ""));
                writer.Write("&nbsp;Scan Items</strong>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <a href=\"");
                writer.Write(General.PathPrefix());
                writer.Write("Scanning/Itemwaittime/\" class=\"btn\" style=\"margin: 15px;\">\r\n                    ");
                writer.Write(new LsIconControl("lastseen.png", string.Empty, 12, ""));
                writer.Write("&nbsp;View Scanned Item Interval\r\n                </a>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" class=\"sortable\" style=\"border-top:1px solid #CCCCCC;\">\r\n                    <tr>\r\n                        <td width=\"16\" class=\"tblcell\">&nbsp;</td>\r\n                        <td align=\"left\" class=\"tblcell\" style=\"white-space: nowrap\">Scan item</td>\r\n                        <td align=\"left\" class=\"tblcell\" style=\"white-space: nowrap\">Wait time (days)</td>\r\n                        <td align=\"left\" class=\"tblcell\" style=\"white-space: nowrap\">Last scan attempt</td>\r\n                        <td align=\"left\" class=\"tblcell\" style=\"white-space: nowrap\">Scan time (seconds)</td>\r\n                        <td width=\"100%\" align=\"left\" class=\"tblcell\">&nbsp;</td>\r\n                    </tr>\r\n                    ");

                // The counter starts at 1, so the second, fourth and other even rows get the ne
                // class and odd rows get none.
                int rowNumber = 1;
                foreach (DataRow scanItem in DsScanTime.Rows)
                {
                    writer.Write("\r\n                        <tr ");
                    if (rowNumber % 2 == 0)
                    {
                        writer.Write("class=\"ne\" ");
                    }
                    writer.Write(">\r\n                            <td width=\"16\" align=\"center\" valign=\"middle\">\r\n                                ");
                    // An empty lasttime shows the nok icon and any value shows the clock, which
                    // matches whether the date cell below receives text.
                    writer.Write(new LsIconControl(string.IsNullOrEmpty(scanItem["lasttime"].ToString()) ? "nok.png" : "clock.gif", string.Empty, 10, ""));
                    writer.Write("\r\n                            </td>\r\n                            <td align=\"left\" style=\"text-transform:capitalize;white-space: nowrap;\">\r\n                                ");
                    // Lower-cased here and capitalised by the cell's CSS, so a name stored as ABC
                    // DEF displays as Abc Def.
                    writer.Write(HttpUtility.HtmlEncode(scanItem["CFGname"].ToString().ToLowerInvariant()));
                    writer.Write("\r\n                            </td>\r\n                            <td align=\"right\" style=\"white-space: nowrap\">\r\n                                ");

                    // Waitdays is compared as text: -1 shows Disabled, 0 shows Always, and any
                    // other value, for example 7, is written encoded as it stands.
                    string waitDays = scanItem["Waitdays"].ToString();
                    if (waitDays == "-1")
                    {
                        writer.Write("\r\n                                    Disabled\r\n                                ");
                    }
                    else if (waitDays == "0")
                    {
                        writer.Write("\r\n                                    Always\r\n                                ");
                    }
                    else
                    {
                        writer.Write(HttpUtility.HtmlEncode(scanItem["waitdays"]));
                        writer.Write("\r\n                                ");
                    }

                    writer.Write("\r\n                                &nbsp;&nbsp;\r\n                            </td>\r\n                            <td align=\"left\" style=\"white-space: nowrap\">\r\n                                ");
                    // When lasttime is a database null the cast throws, and the catch leaves the
                    // cell empty, consistent with the nok icon.
                    try
                    {
                        writer.Write(((DateTime)scanItem["lasttime"]).ToString(DateTimeFormat));
                        writer.Write("&nbsp;\r\n                                ");
                    }
                    catch
                    {
                    }
                    writer.Write("\r\n                            </td>\r\n                            <td align=\"right\" style=\"white-space: nowrap\">\r\n                                ");
                    try
                    {
                        writer.Write(Convert.ToDouble(scanItem["Scantime"]).ToString("N2"));
                        writer.Write("\r\n                                ");
                    }
                    catch
                    {
                        writer.Write("\r\n                                    &nbsp;\r\n                                ");
                    }
                    writer.Write("\r\n                            </td>\r\n                            <td align=\"right\" >&nbsp;</td>\r\n                        </tr>\r\n                        ");
                    rowNumber++;
                }

                writer.Write("\r\n                </table>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n");
            }
        }
    }
}
