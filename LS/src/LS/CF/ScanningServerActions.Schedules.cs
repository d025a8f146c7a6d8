using System;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.Exceptions;
using LS.Extensions;
using LS.Models;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The scheduled scans of the scanning targets (Windows computer and AD computer path: tsysAdsischedule with
    /// Scantype 1/2; AD user path: tsysUserSchedule; event log of a computer or AD path: tsyslogschedule with scantype
    /// 1/2), added, edited and deleted from the forms of the scanning targets page as the other target kinds are: the
    /// target ("target", or the AD path "adsi"), the NetBIOS domain, the description, the enabled box and the week
    /// schedule (the days' boxes and times; Day1 is Monday) or, for the event log, the interval (txtRecurr in minutes
    /// or hours, minhourip).
    /// </summary>
    public static partial class ScanningServerActions
    {
        private const string DaysColumns = "Day1, Day1time, Day2, Day2time, Day3, Day3time, Day4, Day4time, Day5, Day5time, Day6, Day6time, Day7, Day7time";

        private static JsReturnObject AddSchedule(int scantype)
        {
            var type = scantype == 1 ? ScanningTargetType.WindowsComputer : ScanningTargetType.ADComputerPath;
            return SaveSchedule(type, "tsysAdsischedule", null, scantype, UpdateItem.ScheduledComputerScanning);
        }

        private static JsReturnObject EditScheduledscan(int scantype)
        {
            var type = scantype == 1 ? ScanningTargetType.WindowsComputer : ScanningTargetType.ADComputerPath;
            return SaveSchedule(type, "tsysAdsischedule", HttpContext.Current.Request["UniqueInformation"], scantype, UpdateItem.ScheduledComputerScanning);
        }

        private static JsReturnObject SaveFormAddUser()
        {
            return SaveSchedule(ScanningTargetType.ADUserOrGroupPath, "tsysUserSchedule", null, null, UpdateItem.DomainUserScanning);
        }

        private static JsReturnObject Userscanning()
        {
            return SaveSchedule(ScanningTargetType.ADUserOrGroupPath, "tsysUserSchedule", HttpContext.Current.Request["UniqueInformation"], null, UpdateItem.DomainUserScanning);
        }

        private static JsReturnObject AddEventlogscan(int scantype)
        {
            return SaveSchedule(scantype == 1 ? ScanningTargetType.WindowsComputerEventlog : ScanningTargetType.ADPathEventlog, "tsyslogschedule", null, scantype, UpdateItem.LogSchedule);
        }

        private static JsReturnObject EditEventlogscan(int scantype)
        {
            return SaveSchedule(scantype == 1 ? ScanningTargetType.WindowsComputerEventlog : ScanningTargetType.ADPathEventlog, "tsyslogschedule", HttpContext.Current.Request["UniqueInformation"], scantype, UpdateItem.LogSchedule);
        }

        private static void DelScheduledscan(HttpContext context)
        {
            DeleteSchedule(context, "tsysAdsischedule", UpdateItem.ScheduledComputerScanning);
        }

        private static void DelUserscan(HttpContext context)
        {
            DeleteSchedule(context, "tsysUserSchedule", UpdateItem.DomainUserScanning);
        }

        private static void DelEventlogscan(HttpContext context)
        {
            DeleteSchedule(context, "tsyslogschedule", UpdateItem.LogSchedule);
        }

        private static void DeleteSchedule(HttpContext context, string table, UpdateItem item)
        {
            DB.ExecuteNonQuery("DELETE FROM " + table + " WHERE Servername=@Servername AND ScheduleID=@ScheduleID",
                DB.NewDBParameter("@Servername", HttpUtility.UrlDecode(context.Request["Servername"])), DB.NewDBParameter("@ScheduleID", context.Request["UniqueInfo"]));
            UpdateController.Update(item);
        }

        /// <summary>Inserts (scheduleId null) or updates one scheduled scan and answers its row of the targets table.</summary>
        private static JsReturnObject SaveSchedule(ScanningTargetType type, string table, string scheduleId, int? scantype, UpdateItem item)
        {
            var c = HttpContext.Current;
            var rtn = new JsReturnObject();
            try
            {
                string servername = HttpUtility.UrlDecode(c.Request["Servername"]);
                bool path = type == ScanningTargetType.ADComputerPath || type == ScanningTargetType.ADUserOrGroupPath || type == ScanningTargetType.ADPathEventlog;
                string target = path ? c.Request["adsi"] : c.Request["target"];
                string netbios = c.Request["Netbiosdomain"] ?? c.Request["DomNetbios"];
                string desc = c.Request["Description"];
                if (string.IsNullOrWhiteSpace(target)) throw new CustomException("The scanning target is not filled in.", "");
                if (!string.IsNullOrWhiteSpace(desc) && desc.Length > 1000)
                    throw new CustomException("The allowed max. charachters of the description field is 1000.", "");
                int enabled = (c.Request["enabled"] ?? c.Request["enabledcheck"]) == "on" ? 1 : 0;

                var values = new System.Collections.Generic.List<System.Data.IDbDataParameter>
                {
                    DB.NewDBParameter("@Servername", servername), DB.NewDBParameter("@Scantarget", target), DB.NewDBParameter("@Netbiosdomain", netbios),
                    DB.NewDBParameter("@Description", (object)desc ?? DBNull.Value), DB.NewDBParameter("@Enabled", enabled)
                };
                string columns = "Servername, Scantarget, Netbiosdomain, Description, Enabled";
                if (scantype.HasValue)
                {
                    columns += ", Scantype";
                    values.Add(DB.NewDBParameter("@Scantype", scantype.Value));
                }
                if (table == "tsyslogschedule")
                {
                    columns += ", everyN, everyNvalue";
                    values.Add(DB.NewDBParameter("@everyN", (c.Request["minhourip"] ?? "") == "Minutes" ? "M" : "H"));
                    values.Add(DB.NewDBParameter("@everyNvalue", int.Parse(string.IsNullOrEmpty(c.Request["txtRecurr"]) ? "24" : c.Request["txtRecurr"])));
                }
                else
                {
                    columns += ", " + DaysColumns;
                    ScanSchedule week = GetscanScheduleFromRequest(c);
                    bool[] days = { week.Day1, week.Day2, week.Day3, week.Day4, week.Day5, week.Day6, week.Day7 };
                    DateTime[] times = { week.Day1Time, week.Day2Time, week.Day3Time, week.Day4Time, week.Day5Time, week.Day6Time, week.Day7Time };
                    for (int i = 0; i < 7; i++)
                    {
                        values.Add(DB.NewDBParameter("@Day" + (i + 1), days[i]));
                        values.Add(DB.NewDBParameter("@Day" + (i + 1) + "time", times[i]));
                    }
                }
                string[] names = columns.Split(new[] { ", " }, StringSplitOptions.None);
                int id;
                if (scheduleId == null)
                {
                    DB.ExecuteInsert("INSERT INTO " + table + "(" + columns + ") VALUES(@" + string.Join(",@", names) + ")", out id, values.ToArray());
                }
                else
                {
                    id = int.Parse(scheduleId);
                    values.Add(DB.NewDBParameter("@ScheduleID", id));
                    DB.ExecuteNonQuery("UPDATE " + table + " SET " + string.Join(", ", Array.ConvertAll(names, n => n + "=@" + n)) + " WHERE ScheduleID=@ScheduleID", values.ToArray());
                }
                UpdateController.Update(item);

                string key = "type=" + (int)type + "&amp;UniqueInfo=" + id + "&amp;Servername=" + HttpUtility.UrlEncode(servername);
                rtn.AddedRows.Add(
                    "<a href='ScanningServerActions.aspx?action=scantargetnow&amp;" + key + "' rel='" + id + "' " + (enabled == 0 ? "disabled='disabled'" : "") +
                        " class='btn scannow scanbtn'><img alt='' src='" + General.PathPrefix() + "images/scannow.png' align='absbottom' width='10' height='10' style='padding-top: 2px;'>&nbsp;Scan now</a>",
                    HttpUtility.HtmlEncode(servername),
                    id.ToString(),
                    "<input type='checkbox' class='checkenabled' name='chkEnabled' " + ConvertChecked(enabled) + " title='Enabled'/>",
                    "<img src='" + General.PathPrefix() + "images/" + type.GetIcon() + "' width='16' height='16'>",
                    type.GetDescription(),
                    HttpUtility.HtmlEncode(target),
                    HttpUtility.HtmlEncode(desc),
                    "Scheduled",
                    "",
                    "",
                    "<a href='ScanningServerActions.aspx?action=actEditScanTarget&amp;" + key + "' class='actEditScanTarget' class='table-action-editlink AddForm'><img src='" + General.PathPrefix() + "images/edit.png'/></a>",
                    "<a class='actDelScanTarget' href='#' rel='actDelScanTarget'><img src='" + General.PathPrefix() + "images/delete16.png'></a>",
                    "");
                LoggingController.InsertLogItem(scheduleId == null ? LogAction.Added : LogAction.Changed, "Saved Scanning target of type '" + type.GetDescription() + "' with name '" + target + "'. (Scanning targets)", User.Current());
            }
            catch (Exception e)
            {
                General.CatchException(ref rtn, e, c.Request["UniqueInformation"]);
            }
            return rtn;
        }
    }
}
