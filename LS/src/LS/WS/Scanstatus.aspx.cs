/*
 * Reports whether an asset is being scanned, or its place in a scan server's queue, using the
 * assettype, assetunique and scanserver request values. It returns the answer through three
 * parameters. Load first looks for a matching tsysCurrentScans row of scan type 2 or 4 and stops
 * if one exists. Otherwise it finds the asset's queued row and counts the rows ahead of it, with
 * priority rows placed ahead of normal rows. Placeinqueue and serverdown change only on the paths
 * that set them, so callers must give them starting values.
 */
using System;
using System.Data;
using System.Web;

namespace LS.WS
{

    // Determines the scan status of an asset.
    public static class Scanstatus
    {
        //-------------------------------------------------------------------
        // This function checks whether an asset is being scanned or what
        // its place in the scan queue is.
        //-------------------------------------------------------------------
        public static void Load(object sender, EventArgs e, out bool Inprogress, ref int Placeinqueue, ref bool serverdown)
        {
            // An out parameter must be assigned on every path, including the one where assettype
            // is absent; false is also the result when the asset is only queued or not found.
            Inprogress = false;

            HttpContext Context = HttpContext.Current;

            // Reparse the request

            if (Context.Request["assettype"] != null)
            {
                // int.Parse throws on a non-numeric value; an assettype of -1 selects the InQueue
                // scan type, and any other number selects InIPQueue.
                var isNoSnmpId = int.Parse(Context.Request["assettype"]) == -1;
                LS.Enums.ScanType leScanType = Enums.ScanType.InIPQueue;
                if (isNoSnmpId)
                    leScanType = Enums.ScanType.InQueue;

                // Queue lookups run only when General.ServiceDown reports false for the requested
                // scan server; otherwise serverdown is set and the other results keep their
                // values.
                if (!General.ServiceDown(Context.Request["scanserver"]) == true)
                {
                    // Check if it is currently Inprogress
                    if (DB.ExecuteScalar("SELECT ScanID FROM tsysCurrentScans WHERE Scanserver = @scanserver AND\n                                            (target = @target OR IpAddress = @target) AND (ScanType = @inProcess OR Scantype = @inIPProcess)",true,
                                        DB.NewDBParameter("@target", Context.Request["assetunique"]), 
                                        DB.NewDBParameter("@scanserver", Context.Request["scanserver"]), 
                                        DB.NewDBParameter("@inProcess", 2),
                                        DB.NewDBParameter("@inIPProcess", 4)) != null)
                    {
                        Inprogress = true;
                        return;
                    }

                    DataTable scandetails = DB.ExecuteDataset("SELECT ScanID, Priority FROM tsysCurrentScans WHERE target = @target AND Scanserver = @scanserver AND ScanType = @scantype",true, DB.NewDBParameter("@target", Context.Request["assetunique"]), 
                                                                DB.NewDBParameter("@scanserver", Context.Request["scanserver"]), DB.NewDBParameter("@scantype", (int)leScanType));

                    // Without a queued row of the chosen type, Placeinqueue is left as the caller
                    // passed it.
                    if ((scandetails.Rows.Count > 0))
                    {
                        string tmpStr = scandetails.Rows[0]["scanid"].ToString();

                        string priority = "0";
                        // Priority must read as a boolean; true maps to the string "1", which
                        // selects the priority-only count below.
                        if ((bool)scandetails.Rows[0]["priority"])
                            priority = "1";

                        //getting placein queue for scannger
                        object count;

                        // FOR NORMAL SCANNER
                        if (priority == "0")
                        {
                            // A normal entry waits behind earlier entries of its type and behind
                            // every priority entry of its type; for ScanID 10 with normal rows 7
                            // and 8 and a priority row 12, the count is 3.
                            count = DB.ExecuteScalar("SELECT COUNT(*) FROM tsysCurrentScans WHERE Scanserver = @scanserver AND \n                                            ((ScanID < @scanid and ScanType = @scantype) OR (Priority = 1 and ScanType = @scantype))",true, DB.NewDBParameter("@scanid", tmpStr),
                                                                                                            DB.NewDBParameter("@scanserver", Context.Request["scanserver"]), DB.NewDBParameter("@scantype", (int)leScanType));
                        }
                        else
                        {
                            // A priority entry waits only behind priority entries of its type with
                            // a lower ScanID; for ScanID 12 with priority rows 5 and 12, the count
                            // is 1.
                            count = DB.ExecuteScalar("SELECT COUNT(*) FROM tsysCurrentScans WHERE ScanID < @scanid AND Scanserver = @scanserver AND \n                                            Priority = 1 AND ScanType = @scantype",true, DB.NewDBParameter("@scanid", tmpStr), DB.NewDBParameter("@scanserver", Context.Request["scanserver"]),
                                                                                                            DB.NewDBParameter("@scantype", (int)leScanType));
                        }

                        if (count != null)
                        {
                            // The count never includes the asset's own row, so 0 means nothing is
                            // ahead of it.
                            Placeinqueue = System.Convert.ToInt32(count.ToString());
                            return;
                        }
                    }
                }
                else
                {
                    serverdown = true;
                }
            }
        }
    }
}
