/*
 * Handles posts from the scanned-item interval settings. Load routes on the request's action value
 * to SaveWaitTime or CHKitemwaittime and ignores any other value. Both handlers look up the row's
 * cfgname in TsysWaittime for the audit text, update one column of that row by CFGCode, log the
 * change through LoggingController, and then call UpdateController.Update(UpdateItem.Waittime).
 * Only SaveWaitTime writes a response body, as JSON from JsReturnObject. Both rely on
 * HttpContext.Current, so they work only inside a request.
 */
using System.Web;
using LS.Controllers;
using LS.Enums;
using System;
using System.Web.UI;
using LS.WS.Exclude;
using LS.Exceptions;

namespace LS.CF
{
    /// <summary>
    /// CF ItemwaitTimeActions
    /// </summary>
    public static class ItemwaitTimeActions
    {
        /// <summary>
        /// Load
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            // A missing action yields null, which matches no case, so the request passes through
            // without any change.
            string action = HttpContext.Current.Request["action"];

            switch (action)
            {
                case "itemwaittime":
                    SaveWaitTime();
                    break;
                case "CHKitemwaittime":
                    CHKitemwaittime();
                    break;
            }
        }

        /// <summary>
        /// Picks a branch by which request fields are present: TrackChanges first, then enabled
        /// equal to "0", then a non-empty waitdays, and otherwise a reset. There is no catch, so
        /// any parse or database error propagates to Load's caller.
        /// </summary>
        private static void CHKitemwaittime()
        {
            HttpContext ctx = HttpContext.Current;
            int idd;
            string cfgName;

            // idd is parsed before any branch runs, so a missing or non-numeric idd throws before
            // anything is written.
            idd = int.Parse(ctx.Request["idd"]);
            if (ctx.Request["TrackChanges"] != null)
            {
                bool originalvalue;
                int value;

                cfgName = (string)DB.ExecuteScalar("select cfgname from TsysWaittime WHERE CFGCode=@cfgcode", DB.NewDBParameter("@cfgcode", idd));
                // The old flag is read before the update so the log can show both values.
                // Convert.ToBoolean logs a posted 0 as false and any non-zero value, such as 1, as
                // true.
                originalvalue = Convert.ToBoolean(DB.ExecuteScalar("select Trackchanges from TsysWaittime WHERE CFGCode=@cfgcode", DB.NewDBParameter("@cfgcode", idd)));
                value = int.Parse(ctx.Request["TrackChanges"]);
                DB.ExecuteNonQuery("UPDATE TsysWaittime SET Trackchanges=@Trackchanges WHERE CFGCode=@cfgcode",
                                 new[]{DB.NewDBParameter("@cfgcode",idd),
                                        DB.NewDBParameter("@Trackchanges", value)});

                LoggingController.InsertLogItem(LogAction.Changed, "Altered 'history' checkbox of scanned item: '" + cfgName + "'. (Scanned item interval)", originalvalue, Convert.ToBoolean(value), User.Current(), "checkbox");
            }
            else if (ctx.Request["enabled"] == "0")
            {
                cfgName = (string)DB.ExecuteScalar("select cfgname from TsysWaittime WHERE CFGCode=@cfgcode", DB.NewDBParameter("@cfgcode", idd));
                // When enabled is "0", Waitdays is set to -1. SaveWaitTime refuses negative input,
                // so -1 reaches the row only through this branch. The log shows old true and new
                // false, taken by negating the posted 0.
                DB.ExecuteNonQuery("UPDATE TsysWaittime SET Waitdays=@Waitdays WHERE CFGCode=@cfgcode",
                    new[]{ DB.NewDBParameter("@cfgcode",idd),
                                  DB.NewDBParameter("@Waitdays",-1)});

                LoggingController.InsertLogItem(LogAction.Changed, "Altered 'enable' checkbox of scanned item: '" + cfgName + "'. (Scanned item interval)",
                    !Convert.ToBoolean(int.Parse(ctx.Request["enabled"])),
                    Convert.ToBoolean(int.Parse(ctx.Request["enabled"])), User.Current(), "checkbox");
            }
            else if (!String.IsNullOrEmpty(ctx.Request["waitdays"]))
            {
                cfgName = (string)DB.ExecuteScalar("select cfgname from TsysWaittime WHERE CFGCode=@cfgcode", DB.NewDBParameter("@cfgcode", idd));
                // The posted waitdays is stored without the non-negative check that SaveWaitTime
                // applies. enabled is parsed for the log only after the update has run, so a
                // missing or non-numeric enabled throws after the row has already changed.
                DB.ExecuteNonQuery("UPDATE TsysWaittime SET Waitdays=@Waitdays WHERE CFGCode=@cfgcode",
                    new[]{ DB.NewDBParameter("@cfgcode",idd),
                                          DB.NewDBParameter("@Waitdays",int.Parse(ctx.Request["waitdays"]))});

                LoggingController.InsertLogItem(LogAction.Changed, "Altered 'enable' checkbox of scanned item: '" + cfgName + "'. (Scanned item interval)",
                                    !Convert.ToBoolean(int.Parse(ctx.Request["enabled"])),
                                    Convert.ToBoolean(int.Parse(ctx.Request["enabled"])), User.Current(), "checkbox");
            }
            else
            {
                cfgName = (string)DB.ExecuteScalar("select cfgname from TsysWaittime WHERE CFGCode=@cfgcode", DB.NewDBParameter("@cfgcode", idd));
                // Reached when there is no TrackChanges, no enabled of "0" and no waitdays.
                // Waitdays is set to 5; for example, a post with enabled=1 lands here and logs old
                // false, new true.
                DB.ExecuteNonQuery("UPDATE TsysWaittime SET Waitdays=@Waitdays WHERE CFGCode=@cfgcode",
                    new[]{ DB.NewDBParameter("@cfgcode",idd),
                                          DB.NewDBParameter("@Waitdays",5)});

                LoggingController.InsertLogItem(LogAction.Changed, "Altered 'enable' checkbox of scanned item: '" + cfgName + "'. (Scanned item interval)",
                                    !Convert.ToBoolean(int.Parse(ctx.Request["enabled"])),
                                    Convert.ToBoolean(int.Parse(ctx.Request["enabled"])), User.Current(), "checkbox");
            }

            // Runs after every branch, including the TrackChanges one.
            UpdateController.Update(UpdateItem.Waittime);
        }

        private static void SaveWaitTime()
        {
            // The cast is outside the try, so a handler that is not a Page throws before any JSON
            // is written.
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext ctx = HttpContext.Current;
            JsReturnObject retObj = new JsReturnObject();

            try
            {
                int id = int.Parse(ctx.Request["id"]);
                int waitdays = int.Parse(ctx.Request["value"]);
                // Zero is accepted; only negative values are refused. A refusal sets status 500,
                // writes a plain message and skips the update and log. It still reaches
                // UpdateController.Update and the final JSON write, and that JSON is appended
                // after the message.
                if (waitdays < 0)
                {
                    page.Response.StatusCode = 500;
                    page.Response.Write("this value can't be negative");
                }
                else
                {
                    string cfgName = (string)DB.ExecuteScalar("select cfgname from TsysWaittime WHERE CFGCode=@cfgcode", DB.NewDBParameter("@cfgcode", id));

                    DB.ExecuteNonQuery("UPDATE TsysWaittime SET Waitdays=@Waitdays WHERE CFGCode=@cfgcode",
                        new[]{ DB.NewDBParameter("@cfgcode",id),
                                      DB.NewDBParameter("@Waitdays",waitdays)
                            });
                    // For example, value 7 with originalvalue 3 stores 7, returns AddedRows of
                    // ["7"], and logs a change from 3 to 7.
                    retObj.AddedRows.Add(new[] { waitdays.ToString() });

                    LoggingController.InsertLogItem(LogAction.Changed, 
                        "Altered 'refresh (x days)' of scanned item: '" + cfgName + "'. (Scanned item interval)",
                        ctx.Request["originalvalue"], ctx.Request["value"], User.Current());
                }

                // This call is inside the try, so if it fails after the row was written, the reply
                // reports an error and echoes originalvalue even though the stored value has
                // already changed.
                UpdateController.Update(UpdateItem.Waittime);
            }
            catch (Exception x)
            {
                // The check compares the exact type, so only CustomException itself skips file
                // logging; any subclass of it is still logged.
                if (x.GetType() != typeof(CustomException))
                    LS.ErrorLogging.LogToFile(x);

                retObj.Error = true;
                retObj.Emsg = x.Message;
                // On error the reply carries the posted originalvalue, not the new value, together
                // with Error and Emsg.
                retObj.AddedRows.Add(new[] { ctx.Request["originalvalue"] });
            }

            page.Response.Write(retObj.GetJson());
        }
    }
}
