/*
 * Handles "scan now" requests from web pages. Most handlers read the Servername request value, set
 * ScanNow=1 on the enabled schedule rows for that server in one table, and then call
 * UpdateController.Update with the matching item. ScanSpecificAssetType instead hands the server
 * name to a cloud or device config controller chosen by the Assettype value. The flag write and
 * the update call both run inside a try, so a failure becomes an error flag and a fixed message
 * rather than an exception. Every handler then writes the JSON result to the current response.
 */
using System;
using System.Web;
using System.Web.UI;
using LS.Controllers;
using LS.Controllers.Azure;
using LS.Controllers.Aws;
using LS.Controllers.Intune;
using LS.Controllers.Office365;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.CF
{
    public static partial class ScanningServerActions
    {
        /// <summary>
        /// Each access creates a new controller, so no instance is cached or shared between
        /// requests or between the two properties.
        /// </summary>
        static AzureConfigController AzureConfigController { get { return new AzureConfigController(); } }
        static IntuneConfigController IntuneConfigController { get { return new IntuneConfigController(); } }

        /// <summary>
        /// Flags every enabled workgroup row for the server, not one chosen workgroup. The affected
        /// row count is ignored, so a server with no matching rows still gets a success result.
        /// </summary>
        internal static void ScanWorkgroup()
        {
            // The cast throws if the current handler is not a Page. It sits outside the try, so
            // that exception reaches the caller and no JSON is written.
            Page page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            // The Request indexer searches the query string, form, cookies and server variables
            // and yields null when the key is in none of them. Nothing here checks for null or
            // blank before the value reaches the query.
            var servername = context.Request["Servername"];

            try
            {
                // The server name is bound as a parameter, not joined into the SQL text.
                DB.ExecuteNonQuery("UPDATE tsysASWorkgroups SET ScanNow=1 WHERE servername = @servername AND Enabled=1",
                    DB.NewDBParameter("@servername", servername));

                // Reached only if the UPDATE did not throw. If Update itself throws, the ScanNow
                // flags set just before stay in place, but the client still receives an error.
                UpdateController.Update(UpdateItem.AsWorkgroups);
            }
            catch
            {
                // The bare catch takes any exception from either step and drops its details. The
                // message is fixed text about a file, whatever actually failed.
                result.Error = true;
                result.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries";
            }

            // Runs on both paths. On success Error is never set here, so the JSON carries whatever
            // default JsReturnObject gives it.
            page.Response.Write(result.GetJson());
        }

        internal static void ScanIPRange()
        {
            Page page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            var servername = context.Request["Servername"];

            try
            {
                // Same pattern as workgroups, applied to the IP scan range table and its own
                // update item.
                DB.ExecuteNonQuery("UPDATE tsysIPScanRanges SET ScanNow=1 WHERE servername = @servername AND Enabled=1",
                    DB.NewDBParameter("@servername", servername));
                
                UpdateController.Update(UpdateItem.IpScanRanges);
            }
            catch
            {
                result.Error = true;
                result.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries";
            }

            page.Response.Write(result.GetJson());
        }

        internal static void ScanAssetGroup()
        {
            Page page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            var servername = context.Request["Servername"];

            try
            {
                // Type=1 limits this to one kind of row in tsysAssetGroupScan. ScanAssetType and
                // ScanAssetReport use Type=2 and Type=3 on the same table, and all three send the
                // same AssetGroupScan update.
                DB.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET ScanNow=1 WHERE servername = @servername AND Type=1 AND Enabled=1",
                    DB.NewDBParameter("@servername", servername));

                UpdateController.Update(UpdateItem.AssetGroupScan);
            }
            catch
            {
                result.Error = true;
                result.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries";
            }

            page.Response.Write(result.GetJson());
        }

        internal static void ScanAssetType()
        {
            Page page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            var servername = context.Request["Servername"];

            try
            {
                // Differs from ScanAssetGroup only in the Type filter, so changing one value here
                // changes which rows the button triggers.
                DB.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET ScanNow=1 WHERE servername = @servername AND Type=2 AND Enabled=1",
                    DB.NewDBParameter("@servername", servername));

                UpdateController.Update(UpdateItem.AssetGroupScan);
            }
            catch
            {
                result.Error = true;
                result.Emsg =
                    "Could not process this file. The file might not have the correct format or have no correct entries";
            }

            page.Response.Write(result.GetJson());
        }

        internal static void ScanAssetReport()
        {
            Page page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            var servername = context.Request["Servername"];

            try
            {
                // Type=3 rows of the shared table. Clearing or editing this filter would flag the
                // other two kinds as well.
                DB.ExecuteNonQuery("UPDATE tsysAssetGroupScan SET ScanNow=1 WHERE servername = @servername AND Type=3 AND Enabled=1",
                    DB.NewDBParameter("@servername", servername));

                UpdateController.Update(UpdateItem.AssetGroupScan);
            }
            catch
            {
                result.Error = true;
                result.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries";
            }

            page.Response.Write(result.GetJson());
        }

        internal static void ScanWindowsComputer()
        {
            Page page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            var servername = context.Request["Servername"];

            try
            {
                // Scantype=1 separates these rows from the Scantype=2 rows that ScanComputerPath
                // flags in the same table. Both send ScheduledComputerScanning.
                DB.ExecuteNonQuery("UPDATE tsysAdsischedule SET ScanNow=1 WHERE servername = @servername AND Scantype=1 AND Enabled=1",
                    DB.NewDBParameter("@servername", servername));

                UpdateController.Update(UpdateItem.ScheduledComputerScanning);
            }
            catch
            {
                result.Error = true;
                result.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries";
            }

            page.Response.Write(result.GetJson());
        }

        internal static void ScanComputerPath()
        {
            Page page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            var servername = context.Request["Servername"];

            try
            {
                // Only the Scantype filter differs from ScanWindowsComputer, so both buttons
                // trigger the same update item.
                DB.ExecuteNonQuery("UPDATE tsysAdsischedule SET ScanNow=1 WHERE servername = @servername AND Scantype=2 AND Enabled=1",
                    DB.NewDBParameter("@servername", servername));

                UpdateController.Update(UpdateItem.ScheduledComputerScanning);
            }
            catch
            {
                result.Error = true;
                result.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries";
            }

            page.Response.Write(result.GetJson());
        }

        internal static void ScanUserPath()
        {
            Page page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;
            
            JsReturnObject result = new JsReturnObject();
            var servername = context.Request["Servername"];

            try
            {
                // No scan type filter: every enabled user schedule row for the server is flagged
                // at once.
                DB.ExecuteNonQuery("UPDATE tsysUserSchedule SET ScanNow=1 WHERE servername = @servername AND Enabled=1 ",
                    DB.NewDBParameter("@servername", servername));
                    
                UpdateController.Update(UpdateItem.DomainUserScanning);
            }
            catch
            {
                result.Error = true;
                result.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries";
            }

            page.Response.Write(result.GetJson());
        }

        internal static void ScanEventlogComputer()
        {
            Page page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            var servername = context.Request["Servername"];

            try
            {
                // Scantype=1 rows of the log schedule table. ScanEventlogPath flags the Scantype=2
                // rows, and both send LogSchedule.
                DB.ExecuteNonQuery("UPDATE tsyslogschedule SET ScanNow=1 WHERE servername=@servername AND Scantype=1 AND Enabled=1",
                    DB.NewDBParameter("@servername", servername));
                
                UpdateController.Update(UpdateItem.LogSchedule);
            }
            catch
            {
                result.Error = true;
                result.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries";
            }

            page.Response.Write(result.GetJson());
        }

        internal static void ScanEventlogPath()
        {
            Page page = (Page)HttpContext.Current.Handler;
            var context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            var servername = context.Request["Servername"];

            try
            {
                // The Scantype=2 counterpart of ScanEventlogComputer.
                DB.ExecuteNonQuery("UPDATE tsyslogschedule SET ScanNow=1 WHERE servername = @servername AND Scantype=2 AND Enabled=1",
                   DB.NewDBParameter("@servername", servername));
                
                UpdateController.Update(UpdateItem.LogSchedule);
            }
            catch
            {
                result.Error = true;
                result.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries";
            }

            page.Response.Write(result.GetJson());
        }

        internal static void ScanSpecificAssetType()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            JsReturnObject result = new JsReturnObject();
            string servername = context.Request["Servername"];
            // Second input, used to pick which controller receives the request. Like Servername,
            // it may come from any request collection.
            string assetType = context.Request["Assettype"];
            try
            {
                // Both values must be non-blank. Otherwise the handler returns an error and
                // touches no controller, so an empty server name never reaches the scan target
                // code.
                if (!String.IsNullOrWhiteSpace(assetType) && !String.IsNullOrWhiteSpace(servername))
                {
                    // String matching is exact and case-sensitive. A value such as "Azure" or
                    // "gcp" matches no case, nothing is flagged, and the response still reports no
                    // error.
                    switch (assetType)
                    {
                        case "aws":
                            // Each case sets the scan flags first and then sends the update item
                            // for that target kind. The update names the same kind as the
                            // controller call, so adding a case needs both steps.
                            AwsConfigController.EnableScanNowOnAllAwsScanningTargets(servername);
                            UpdateController.Update(UpdateItem.AwsScanningRegions);
                            break;
                        case "azure":
                            // Goes through the static property, so a new AzureConfigController is
                            // built for this call.
                            AzureConfigController.EnableScanNowOnAllScanningTargets(servername);
                            UpdateController.Update(UpdateItem.AzureScanningTargets);
                            break;
                        case "intune":
                            // Same as the azure case, with a new IntuneConfigController from its
                            // property.
                            IntuneConfigController.EnableScanNowOnAllScanningTargets(servername);
                            UpdateController.Update(UpdateItem.IntuneScanningTargets);
                            break;
                        case "office":
                            // Uses SetScanNowOnAllTargets instead of the EnableScanNow… names of
                            // the other cases, with the same server-wide scope.
                            Office365ScanningTargetController.SetScanNowOnAllTargets(servername);
                            UpdateController.Update(UpdateItem.Office365ScanningTargets);
                            break;
                    }
                }
                else
                {
                    result.Error = true;
                    result.Emsg = "Invalid parameters provided with the request.";
                }
            }
            catch
            {
                // Also catches failures from the controller calls. If the flag call succeeded and
                // Update then threw, the targets stay flagged even though an error is reported.
                result.Error = true;
                result.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries";
            }
            
            // Written in every path, including the invalid-parameter path, so the client always
            // gets a result object.
            page.Response.Write(result.GetJson());
        }
    }
}
