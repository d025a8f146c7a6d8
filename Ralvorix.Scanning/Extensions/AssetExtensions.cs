/*
 * Extension methods that decide whether a section of an asset is due for scanning and that record
 * when it was last scanned. OkToScan reads the section's wait-days entry from TblWaitTime and
 * checks the asset's SectionLastScannedTimes dictionary, which is keyed by that entry's ID.
 * UpdateLastScan writes to the same dictionary and mirrors the value to the TsysLastscan table, so
 * the next OkToScan call in the same process sees the new time.
 */
using System;
using System.Data;
using System.Data.Common;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Extensions;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Logging;

namespace Ralvorix.Scanning.Extensions
{
    public static class AssetExtensions
    {
        /// <summary>
        /// Returns true when the section is due. Sections are looked up by their lower-cased name.
        /// Any exception thrown here is logged with the section name and returns false, so the
        /// section is skipped.
        /// </summary>
        public static bool OkToScan(this IAsset myAsset, string section)
        {
            try
            {
                WaitTimeField waitTime = myAsset.TblWaitTime[section.ToLowerInvariant()];
                int waitDays = waitTime.Waitdays;
                // A negative wait value switches the section off. This check runs before the
                // ForceFullRescan check, so forcing a rescan never scans a switched-off section.
                if (waitDays < 0)
                {
                    return false;
                }

                if (myAsset.ForceFullRescan)
                {
                    return true;
                }

                bool hasScannedBefore = false;

                // If checking the dictionary fails, the error is only logged at debug level and
                // the section is treated as never scanned, which makes it due.
                try
                {
                    hasScannedBefore = myAsset.SectionLastScannedTimes.ContainsKey(waitTime.ID);
                }
                catch (Exception e)
                {
                    Logging.DBG(e);
                }

                // The section is due when it was never scanned, or when its last scan is at or
                // before now minus the wait. With Waitdays 7, a scan 8 days ago is due and a scan
                // 3 days ago is not. With Waitdays 0, the section is due unless its last scan is
                // in the future.
                return !hasScannedBefore || myAsset.SectionLastScannedTimes[waitTime.ID].lastScan <= DateTime.Now.AddDays(-waitDays);
            }
            catch (Exception ex)
            {
                myAsset.LogToFile(ex, "Section:" + section);
                return false;
            }
        }

        public static void UpdateLastScan(this IAsset myAsset, string section, DateTime startDate, IDbConnection sqlcon, IDB db)
        {
            try
            {
                // Legacy code, because nobody had time to update SL.
                if (section == "HYPERVETHERNET")
                {
                    section = "HYPERV";
                }

                var cfgCode = myAsset.TblWaitTime[section.ToLowerInvariant()].ID;
                string sqlTxt;
                // The in-memory dictionary decides between UPDATE and INSERT. It must be read
                // before the entry is written below, and this relies on the dictionary matching
                // the table rows for this asset.
                if (myAsset.SectionLastScannedTimes.ContainsKey(cfgCode))
                {
                    sqlTxt = "update TsysLastscan set lasttime=@lasttime,scantime=@scantime where AssetID =@AssetID and CFGcode=@cfgcode";
                }
                else
                {
                    sqlTxt = "INSERT INTO TsysLastscan (AssetID, CFGcode, lasttime, Scantime) VALUES (@AssetID, @cfgcode, @lasttime, @scantime)";
                }
                // Scan time is the number of seconds since startDate; a section started 42.5 s ago
                // stores 42.5. The entry is set before the database write and stays even if that
                // write fails, so later calls choose the UPDATE.
                myAsset.SectionLastScannedTimes[cfgCode] = new LastScannedField(
                  DateTime.Now,
                  DateTime.Now.Subtract(startDate).TotalSeconds);

                try
                {
                    // The connection is opened through db and is not closed here; only the command
                    // is disposed.
                    db.OpenConn(sqlcon);
                    using (IDbCommand com = db.NewDbCommand(sqlTxt,
                      sqlcon))
                    {
                        // @lasttime reads the clock again, so the stored time can be slightly
                        // later than the in-memory value.
                        db.AddParameterWithValue((DbCommand)com, "@lasttime", DateTime.Now);
                        db.AddParameterWithValue((DbCommand)com, "@AssetID", myAsset.AssetID);
                        db.AddParameterWithValue((DbCommand)com, "@cfgcode", cfgCode);
                        db.AddParameterWithValue((DbCommand)com, "@scantime", myAsset.SectionLastScannedTimes[cfgCode].scanTime);
                        com.ExecuteNonQuery();
                    }
                }
                catch (Exception e)
                {
                    // Database errors are only logged at debug level and are not rethrown. Errors
                    // raised before the write go to the asset's log file instead.
                    Logging.DBG(e);
                }


            }
            catch (Exception ex)
            {
                myAsset.LogToFile(ex);
            }
        }
    }
}
