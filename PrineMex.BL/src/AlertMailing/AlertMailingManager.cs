/*
 * Sends scheduled report mails and event alert mails for this connector server. ReportMailing
 * opens one database connection and walks every mail config. A config with error -1 gets a test
 * mail and its outcome is stored. Any other config with report alerts enabled has its overdue
 * reports passed through ProcessReport, ProcessDataset and ProcessReportExport, which build a CSV,
 * Excel or HTML export, mail it or keep it as a file, and write the result back to tsysReports.
 * EventAlertMailing drains a shared queue of event alerts. Both paths send through SendMail, which
 * picks SMTP, EWS or Microsoft Graph by protocol; the SMTP path keeps a flag that persists across
 * sends.
 */
using PrineMex.BL.Helpdesk;
using PrineMex.BL.Helpdesk.Mailing;
using System.Data;
using System.Text;
using PrineMex.Domain;
using PrineMex.IBL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using Ralvorix.Scanning;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Excel;
using Utils = PrineMex.Utilities.Utils;
using PrineMex.Domain.AlertMailing;
using System.IO;
using PrineMex.Utilities.Strings;
using PrineMex.Domain.Licenses;
using PrineMex.DL.Infrastructure;
using Rebex.Net;
using Rebex.Mail;
using Rebex.Mime.Headers;
using System.Collections.Concurrent;
using PrineMex.Utilities.BaseClasses;
using System.Threading;
using PrineMex.Utilities.License;
using PrineMex.Utilities.License.Permissions;
using PrineMex.BL.DatabaseCache;

namespace PrineMex.BL.AlertMailing
{
    /// <summary>
    /// Not thread-safe by itself: the SMTPUTF8 flag is a plain instance field shared by every send
    /// made through this manager.
    /// </summary>
    [CLSCompliant(false)]
    public sealed class AlertMailingManager(
        IScanConfig scanConfig,
        IDB db,
        IDateTimeService dateTimeService,
        MsGraphMailing? msGraphMailing,
        ConcurrentQueue<EventAlert>? eventAlertWaitQueue,
        ExcelUtils excelUtils)
        : IAlertMailingManager
    {
        /// <summary>
        /// Required dependencies fail fast with ArgumentNullException at construction; the Graph
        /// client and the event queue are allowed to be null.
        /// </summary>
        private readonly IScanConfig _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        private readonly IDB _db = db ?? throw new ArgumentNullException(nameof(db));

        /// <summary>
        /// Cached Type objects used to compare against DataColumn.DataType and cell types when
        /// formatting exports.
        /// </summary>
        private readonly Type _guidType = typeof(Guid);
        private readonly Type _dateTimeType = typeof(DateTime);
        private readonly Type _stringType = typeof(string);
        private readonly IDateTimeService _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        /// <summary>
        /// Set once an SMTP server rejects SMTPUTF8. From then on every SMTP send on this instance
        /// starts with the reduced extension set, and nothing resets it.
        /// </summary>
        private bool _ExchangeDoesntSupportSMTPUTF8 = false;

        /// <summary>
        /// Only read by the MsGraph branch of SendMail.
        /// </summary>
        private readonly MsGraphMailing? _msGraphMailing = msGraphMailing;
        /// <summary>
        /// The queue that EventAlertMailing drains; items are consumed with TryDequeue, so several
        /// readers never get the same alert.
        /// </summary>
        private readonly ConcurrentQueue<EventAlert>? _eventAlertWaitQueue = eventAlertWaitQueue;
        /// <summary>
        /// Writes the xlsx file for Excel exports.
        /// </summary>
        private readonly ExcelUtils _excelUtils = excelUtils ?? throw new ArgumentNullException(nameof(excelUtils));


        /// <summary>
        /// Runs one pass over all mail configs. Exceptions are caught per config and again around
        /// the whole loop, so a failure is logged and never propagates to the caller.
        /// </summary>
        public void ReportMailing()
        {
            // The same connection is passed down to every report helper and is closed explicitly
            // before the using block disposes it.
            using (var dbConn = _db.NewDbConnection((int)DB_CONN_CONTEXT.ReportMailing, GetType().Name))
            {
                try
                {
                    //Testing email setup for all mail configs
                    foreach (var mailConfig in _scanConfig.TsysMailConfig.GetData())
                    {
                        // Per-config guard: a failing config is logged and the loop moves on to
                        // the next one.
                        try
                        {
                            // Error -1 triggers a test mail instead of report processing. The
                            // updates below then set error to 0 or 1 for this server, so the test
                            // is not repeated on the next pass.
                            if (mailConfig.Error == -1)
                            {
                                var testMessage = new MailMessage();
                                // An empty From falls back to a placeholder sender. The recipient
                                // is always the configured From address, so the test mail goes
                                // back to the sender's own mailbox.
                                testMessage.From.Add(mailConfig.From == string.Empty
                                    ? @"from@example.local"
                                    : mailConfig.From);
                                testMessage.To.Add(mailConfig.From);
                                testMessage.Subject = @"this is a test mail from your LS installation";
                                testMessage.BodyHtml = @"Test";

                                string mailError = string.Empty;
                                bool testSucceeded = true;

                                // SendMail throws on any failure, so catching here turns the
                                // outcome into a flag and a message that can be stored.
                                try
                                {
                                    SendMail(testMessage, mailConfig);
                                }
                                catch (Exception mailEx)
                                {
                                    testSucceeded = false;
                                    mailError = @"Mail Error: " + mailEx.Message;
                                }

                                if (mailError.StartsWith(@"The operation has timed out while sending mail"))
                                {
                                    mailError = "The operation has timed out while sending mail, try using a different port (ie 25 for unsecure or 465 for SSL). Also check your SMTP server logs.";
                                }

                                // Clears the error flag and stamps the last mail time on every
                                // mail config row before this server's row receives the test
                                // result.
                                _db.ExecuteNonQuery(dbConn, @" update tsysMailConfig set error = 0 ,lastmailtime = " + _scanConfig.SqlRepository.GetCurrentDateSql);

                                // Stores 1 and the error text on failure, or 0 and an empty string
                                // on success, on the row for this connector server only.
                                _db.ExecuteNonQuery(dbConn, @"update tsysMailConfig
                                        set error = @error ,lastmailtime = " + _scanConfig.SqlRepository.GetCurrentDateSql +
                                                " ,currentError= @currenterror" +
                                                " where connectorServer=@thisServer",
                                    _db.NewDBParameter("@error", !testSucceeded ? 1 : 0),
                                    _db.NewDBParameter("@currenterror", testSucceeded ? string.Empty : mailError),
                                    _db.NewDBParameter("@thisServer", _scanConfig.ThisServer));
                            }
                            else
                            {
                                // Configs with report alerts switched off or unset are skipped;
                                // null counts as off.
                                if (mailConfig.SendAlertReports != true) continue;

                                // MailNow null is treated as false. When it is true, every overdue
                                // report is sent regardless of its schedule.
                                bool sendNow = mailConfig.MailNow != null && (bool)mailConfig.MailNow;
                                // The license check runs once per config and its answer is reused
                                // for every report in this pass.
                                var allowExportResponse = GetExportAllowed(dbConn);

                                using (var reports = _db.ExecuteDataset(dbConn,
                                        "select * from tsysReports where overdue = 1", new IDbDataParameter[] { }))
                                {
                                    foreach (DataRow dr in reports.Rows)
                                    {
                                        // ProcessReport records its own failures on the report
                                        // row, so one bad report does not stop the others.
                                        ProcessReport(dr, dbConn, mailConfig, sendNow, allowExportResponse);
                                    }
                                }

                                // A forced send is one-shot: MailNow is cleared for this server
                                // and the last mail time is stamped only after all reports were
                                // handled.
                                if (sendNow)
                                {
                                    _db.ExecuteNonQuery(dbConn, "update tsysMailConfig set MailNow = 0 where connectorServer=@thisServer",
                                        _db.NewDBParameter("@thisServer", _scanConfig.ThisServer));

                                    _db.ExecuteNonQuery(dbConn, @" update tsysMailConfig set LastMailTime = " + _scanConfig.SqlRepository.GetCurrentDateSql);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Info(ex, @"mailconfig could not be sent");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reached only if reading the mail configs themselves fails, because
                    // per-config errors are caught inside the loop.
                    Logger.Info(@"error in report mailing" + ex.Message);
                }

                _db.CloseConn(dbConn);
            }
        }

        /// <summary>
        /// Decides whether an overdue report is due now. It is due when the report or the config
        /// forces it, or when its schedule says the next run is already past. Any exception is
        /// written to the report row as an error.
        /// </summary>
        private void ProcessReport(DataRow drReport, IDbConnection conn, TsysMailConfigCachedRow tsysMailConfig, bool sendnow, AllowExportResponse allowResponse)
        {
            // The cached-row wrappers are built from the same tsysReports row; the mail group
            // wrapper supplies the recipient list used for email alerts.
            var tsysReport = new TsysReportsCachedRow(drReport);
            TsysMailGroupsCachedRow tsysMailGroup = new TsysMailGroupsCachedRow(drReport);

            try
            {
                // SendNow null compares as false here, and the non-short-circuit | evaluates both
                // bools with the same outcome as ||.
                if (tsysReport.SendNow == true | sendnow)
                {
                    ProcessDataset(drReport, conn, tsysMailConfig, tsysReport, tsysMailGroup, allowResponse);
                }
                else
                {
                    using var tsysReports = _db.ExecuteDataset(conn, "select overdueDay, scheduleId, lastRun, day, month, hour from tsysReports where overdue = 1", _db.NewDBParameter("@id", drReport["reportid"]));
                    foreach (DataRow drReports in tsysReports.Rows)
                    {
                        // int.Parse throws when scheduleId is empty, which lands in the catch
                        // below and marks the report as failed.
                        int scheduleId = int.Parse(drReports["scheduleId"].ToString());
                        DateTime dt = Utils.FixDbNullDateTime(drReports["lastRun"]);
                        long lastRun = dt.Ticks;
                        long id = Utils.FixDbNull<long>(drReports["id"]);
                        byte type = Utils.FixDbNull<byte>(drReports["type"]);
                        uint time = (uint)Utils.FixDbNullInt(drReports["time"]);
                        long overdueDay = drReports["overdueDay"].Equals(null) ? 0 : Utils.FixDbNullDateTime(drReports["overdueDay"]).Ticks;
                        // Builds a schedule from the last run in ticks plus the id, type and time
                        // values, then asks it for the next run after overdueDay.
                        var schedule = Schedule.CreateSchedule(lastRun, id, type, time);
                        DateTime nextScheduledDate;
                        // An id of 0 calls getNextSchedule with overdueDay only; any other id also
                        // passes the current database time in ticks.
                        if (id == 0)
                        {
                            nextScheduledDate = new DateTime(schedule.getNextSchedule(overdueDay));
                        }
                        else
                        {
                            nextScheduledDate = new DateTime(schedule.getNextSchedule(overdueDay, _dateTimeService.GetDatabaseDateTime().Ticks));
                        }

                        // A tick count of 0 (DateTime.MinValue) means no next run and is ignored.
                        // For example, a next run one hour before the database clock sends now,
                        // while one an hour ahead waits for a later pass.
                        if ((nextScheduledDate.Ticks < _dateTimeService.GetDatabaseDateTime().Ticks && nextScheduledDate.Ticks != 0) || sendnow)
                        {
                            ProcessDataset(drReport, conn, tsysMailConfig, tsysReport, tsysMailGroup, allowResponse);
                            // Clears the overdue flag for every report sharing this scheduleId,
                            // not only the one just sent.
                            _db.ExecuteNonQuery(conn, "update tsysReports set overdue = 0 where scheduleId = @scheduleId", _db.NewDBParameter("@scheduleId", scheduleId));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Sets error=1 and stores the message, and also clears overdue, so a failed report
                // is not retried until it is flagged overdue again.
                UpdateTsysReportsOnError(conn, drReport["reportid"].ToString(), ex.Message);
            }
        }

        /// <summary>
        /// Applies the license decision, runs the report's SQL and hands a non-empty result to the
        /// export step. A denied license or an empty result is recorded as a report error instead
        /// of being sent.
        /// </summary>
        private void ProcessDataset(DataRow drReport, IDbConnection conn, TsysMailConfigCachedRow tsysMailConfig, TsysReportsCachedRow tsysReport, TsysMailGroupsCachedRow tsysMailGroup, AllowExportResponse allowResponse)
        {
            string dbReportId = drReport["reportid"].ToString();
            if (allowResponse.IsAllowed)
            {
                // The report's SELECT comes from GetReportSQL for this report id, and its rows are
                // exported as-is after column clean-up.
                using var table = _db.ExecuteDataset(conn, _db.GetReportSQL(dbReportId));
                if (table.Rows.Count > 0)
                {
                    ProcessReportExport(conn, tsysMailConfig, tsysReport, tsysMailGroup, table);
                }
                else
                {
                    UpdateTsysReportsOnError(conn, dbReportId, @"The report returned no records");
                }
            }
            else
            {
                UpdateTsysReportsOnError(conn, dbReportId, allowResponse.Message);
            }
        }

        /// <summary>
        /// Returns the first denial reason that matches, in order: lite limit or paid trial under
        /// the asset limit, trial over the asset limit, recurring trial over the limit, expired,
        /// then the final type/status check. A default response means allowed.
        /// </summary>
        private AllowExportResponse GetExportAllowed(IDbConnection conn)
        {
            var licence = _scanConfig.LicenseCache.License;
            bool liteLimitReached = licence.Type == LicenseType.Lite && licence.Status == LicenseStatus.Limitation;
            bool isPaidTrial = licence.Type == LicenseType.Lite && licence.Status == LicenseStatus.Trial;
            // The cast to IAssetLimit only runs when the status is Trial, because &&
            // short-circuits. A trial license that does not implement IAssetLimit would throw
            // InvalidCastException here.
            bool isOverAssetLimit = licence.Status == LicenseStatus.Trial && ((IAssetLimit)licence).IsOverAssetLimit(conn);
            bool trialLimitReached = isPaidTrial && !isOverAssetLimit;
            bool trialOverAssetLimit = isPaidTrial && isOverAssetLimit;
            // Covers a non-Lite, non-Trial license type that is running in Trial status and is
            // already over its asset limit.
            bool basicRecurringTrialUsed = (licence.Type != LicenseType.Lite) && (licence.Type != LicenseType.Trial) && licence.Status == LicenseStatus.Trial && isOverAssetLimit;
            if (liteLimitReached || trialLimitReached)
            {
                return new AllowExportResponse(false,
                    "Exports and mails are not allowed for a Free trial. Email support@ralvorix.com to upgrade.");
            }
            if (trialOverAssetLimit)
            {
                return new AllowExportResponse(false,
                    "Monitoring trial over asset limit. Exports and mails are not allowed until an upgrade happens. Email support@ralvorix.com to upgrade.");
            }
            if (basicRecurringTrialUsed && isOverAssetLimit)
            {
                return new AllowExportResponse(false,
                    "Monitoring trial over asset limit. Exports and mails are not allowed until an upgrade happens. Email support@ralvorix.com to upgrade.");
            }
            if (licence.Status == LicenseStatus.Expired)
            {
                return new AllowExportResponse(false,
                    "License expired, raise a ticket at support@ralvorix.com to renew the license");
            }
            // Only a license whose type is not Trial and whose status is Limitation gets past this
            // check to the allowed response.
            if (licence.Type == LicenseType.Trial || licence.Status != LicenseStatus.Limitation)
            {
                return new AllowExportResponse(false,
                    "Exports and mails are not allowed. Email support@ralvorix.com,  to convert to regular license");
            }
            return new AllowExportResponse();
        }

        /// <summary>
        /// Shared error writer for a report row: sets error=1, stamps lastRun with the database's
        /// current-date SQL, clears overdue and stores the message. The message is passed as a
        /// parameter; only the date expression is concatenated.
        /// </summary>
        private void UpdateTsysReportsOnError(IDbConnection conn, string reportId, string message)
        {
            _db.ExecuteNonQuery(conn, @"update tsysReports
                                set error=1
                                ,lastRun= " + _scanConfig.SqlRepository.GetCurrentDateSql + @"
                                ,overdue = 0
                                ,lastErrorMessage=@lastErrorMessage
                                where reportid=@reportid",
                _db.NewDBParameter("@reportid", reportId),
                _db.NewDBParameter("@lastErrorMessage", message));
        }

        /// <summary>
        /// Dequeues alerts until the queue is empty and sends each one to every recipient of every
        /// config that has event alerts enabled. Failures are logged rather than thrown, and the
        /// method returns once TryDequeue finds nothing.
        /// </summary>
        public void EventAlertMailing()
        {
            try
            {
                while (true)
                {

                    // The loop only ends here, so alerts enqueued while this runs are picked up in
                    // the same call.
                    if (!_eventAlertWaitQueue.TryDequeue(out var eventAlert)) break;
                    if (eventAlert is not null)
                    {
                        try
                        {
                            MailMessage mailMessage;
                            string mailError;
                            bool mailSuccess;
                            // ToList takes a snapshot of the configs before the sends start.
                            foreach (var mailConfig in _scanConfig.TsysMailConfig.GetData().ToList())
                            {
                                if (mailConfig.SendEventAlerts != true) continue;

                                // Recipients are a semicolon-separated list. For example,
                                // "a@x;b@y" yields two separate messages, one per address, and
                                // empty entries are not removed.
                                foreach (string mailTo in eventAlert.MailRecipients.Split(';'.ToString().ToCharArray()))
                                {
                                    mailMessage = new MailMessage();
                                    mailMessage.To.Add(mailTo);
                                    // From is assigned directly here, replacing the message's
                                    // sender collection rather than adding to it.
                                    mailMessage.From = new MailAddress(mailConfig.From, mailConfig.FromDisplay);
                                    mailMessage.BodyHtml = @"<html>";
                                    mailMessage.BodyHtml += @"<br><b>" + eventAlert.Alertname + "</b>" + "<br>";
                                    mailMessage.BodyHtml += @"<br><b>" + eventAlert.AssetUnique + "</b>" + "<br>";
                                    mailMessage.BodyHtml += @"<br><b>" + eventAlert.Timegenerated.ToString() + "</b>" + "<br>";
                                    mailMessage.BodyHtml += @"<br><b>" + eventAlert.Eventcode + "</b>" + "<br>";
                                    mailMessage.BodyHtml += @"<br><b>" + eventAlert.Sourcename + "</b>" + "<br>";
                                    // The user line is added only when the alert carries a user.
                                    if (eventAlert.User != null) { mailMessage.BodyHtml += @"<br><b>" + eventAlert.User + "</b>" + "<br>"; }
                                    // Line feeds in the alert text become <br> tags so that
                                    // multi-line event messages keep their breaks in the HTML
                                    // body.
                                    mailMessage.BodyHtml += @"<br>" + eventAlert.Message.Replace(MyStrings.VbLf, @"<br>") + @"<br>";
                                    mailMessage.BodyHtml += @"<br>";
                                    mailMessage.BodyHtml += @"<br>";
                                    mailMessage.BodyHtml += @"</html>";
                                    // Trim removes stray whitespace from the alert name before it
                                    // goes into the subject.
                                    mailMessage.Subject = @"Ralvorix event Alert: " + eventAlert.AssetUnique + ": " + eventAlert.Alertname.Trim();
                                    mailError = string.Empty;
                                    mailSuccess = true;
                                    try { SendMail(mailMessage, mailConfig); }
                                    catch (Exception emex)
                                    {
                                        mailSuccess = false;
                                        mailError = @"Mail Error: " + emex.Message;
                                    }

                                    // A failed recipient is logged and the loop continues with the
                                    // next address.
                                    if (!mailSuccess) Logger.Info(@"Failed to send Ralvorix event alert:" + mailError);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception while building or sending one alert is logged to the
                            // database and the loop moves on to the next queued alert.
                            DbLogging.LogToDB(ScanningErrorType.EventAlert, ex.Message, _scanConfig.ThisServer);

                        }
                    }
                    // Waits one second after every dequeued item, so a queue of n alerts takes at
                    // least n seconds to drain.
                    Thread.Sleep(1000);
                }
            }
            catch (Exception ex)
            {
                DbLogging.LogToDB(ScanningErrorType.EventAlert, ex.Message, _scanConfig.ThisServer);
            }
        }


        /// <summary>
        /// Returns the part after the first backslash, normalized. For example, "DOMAIN\ADMIN"
        /// gives "Admin"; input without a backslash is returned unchanged and blank input gives an
        /// empty string.
        /// </summary>
        private static string GetDomainNormalized(string userName)
        {
            if (string.IsNullOrWhiteSpace(userName)) return string.Empty;
            if (!userName.Contains('\\')) return userName;

            try
            {
                var parts = userName.Split('\\');
                return NormalizeDomain(parts[1]);
            }
            catch
            {
                // Any exception while splitting returns the input unchanged.
                return userName;
            }
        }

        /// <summary>
        /// Capitalizes the first character and lowercases the rest, so "aDMIN" becomes "Admin".
        /// Blank input becomes "NoUser".
        /// </summary>
        private static string NormalizeDomain(string domain)
        {
            if (string.IsNullOrWhiteSpace(domain)) return "NoUser";
            return MyStrings.Left(domain, 1).ToUpperInvariant() + domain.Substring(1).ToLowerInvariant();
        }

        /// <summary>
        /// Builds the export file or HTML for one report, mails it to the group or leaves it in the
        /// export folder, and always writes lastrun, overdue=0 and the outcome text to the report
        /// row in the finally.
        /// </summary>
        private void ProcessReportExport(
            IDbConnection conn,
            TsysMailConfigCachedRow tsysMailConfig,
            TsysReportsCachedRow tsysReport,
            TsysMailGroupsCachedRow tsysMailGroup,
            DataTable table)
        {
            // This early return comes before the try, so the finally is not reached and the report
            // row is left untouched when either type is unset.
            if (tsysReport.ExportType == null || tsysReport.AlertType == null) return;
            var exportType = tsysReport.ExportType.Value;
            var alertType = tsysReport.AlertType.Value;

            // The HTML export is only built in memory for a mail body and writes no file, so a
            // File alert set to HTML is written as Excel instead.
            if (exportType == TsysReportsCachedRow.ExportTypes.Html && alertType == TsysReportsCachedRow.AlertTypes.File)
                exportType = TsysReportsCachedRow.ExportTypes.Excel;

            // Binary columns are collected first and removed afterwards, because removing columns
            // while enumerating the collection would throw.
            var columnsToRemove = new List<DataColumn>();
            foreach (DataColumn column in table.Columns)
                if (column.DataType == typeof(byte[])) columnsToRemove.Add(column);
            foreach (var c in columnsToRemove) table.Columns.Remove(c);

            if (table.Columns.Contains("Status")) table.Columns.Remove("Status");
            if (table.Columns.Contains("StatusLinked")) table.Columns.Remove("StatusLinked");
            if (table.Columns.Contains("SLLastSeen")) table.Columns.Remove("SLLastSeen");
            if (table.Columns.Contains("SLIpAddress")) table.Columns.Remove("SLIpAddress");

            // Keeps only the segment after the backslash and normalizes it. A DBNull user becomes
            // "NoUser", which normalizes to "Nouser"; the column is then renamed to DomainUser.
            if (table.Columns.Contains("UserName"))
            {
                foreach (DataRow row in table.Rows)
                {
                    var parts = (row["UserName"] as string ?? "NoUser").Split('\\');
                    var userSegment = parts.Length > 1 ? parts[1] : parts[0];
                    userSegment = NormalizeDomain(userSegment);
                    row["UserName"] = userSegment;
                }

                table.Columns["UserName"].ColumnName = "DomainUser";
            }

            var result = string.Empty;
            try
            {
                // The sanitized title is the base file name; a title that sanitizes to blank falls
                // back to the report id.
                var name = MyStrings.FixFilename(tsysReport.Title);
                if (string.IsNullOrWhiteSpace(name)) name = MyStrings.FixFilename(tsysReport.Id);

                string completeFilePath;
                if (alertType == TsysReportsCachedRow.AlertTypes.File)
                {
                    // File alerts are written under an export folder next to the application.
                    completeFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "export\\");

                    // Overwrite null or true keeps a fixed name, so each run replaces the previous
                    // file.
                    if (tsysReport.Overwrite != false)
                    {
                        completeFilePath += name;
                    }
                    else
                    {
                        // With Overwrite false, files go into a per-day yyyyMMdd subfolder and get
                        // a time suffix; hh in that suffix is the 12-hour clock.
                        var timestamp = _dateTimeService.GetDatabaseDateTime();
                        completeFilePath += timestamp.ToString(@"yyyyMMdd");

                        if (!Directory.Exists(completeFilePath))
                        {
                            Directory.CreateDirectory(completeFilePath);
                        }

                        completeFilePath += @"\" + name + timestamp.ToString(@"yyyyMMdd_hhmmss");
                    }
                }
                else
                {
                    // Email alerts use a temporary file that is deleted after the mails are sent.
                    completeFilePath = Path.GetTempPath() + name;
                }

                // Appends the extension that matches the export type; the HTML case gives a .htm
                // path, but no file is written for it.
                switch (exportType)
                {
                    case TsysReportsCachedRow.ExportTypes.Csv: completeFilePath += @".csv"; break;
                    case TsysReportsCachedRow.ExportTypes.Excel: completeFilePath += @".xlsx"; break;
                    case TsysReportsCachedRow.ExportTypes.Html: completeFilePath += @".htm"; break;
                }

                // Cell dates use the report's date format with the time appended.
                string fullDateFormat = GetDateFormat(tsysReport.DateFormat);
                StringBuilder stringBuilder = new StringBuilder();

                switch (exportType)
                {
                    case TsysReportsCachedRow.ExportTypes.Excel:
                        // Guid and DateTime columns are turned into strings before the Excel file
                        // is written, so dates appear in the report's chosen format.
                        table = ConvertDatesToString(table, fullDateFormat);
                        // DataHubKeyName values are reduced to their normalized part after the
                        // backslash, the same way UserName is handled above.
                        if (table.Columns.IndexOf(@"DataHubKeyName") != -1)
                        {
                            foreach (DataRow row in table.Rows)
                            {
                                row["DataHubKeyName"] = GetDomainNormalized(row["DataHubKeyName"].ToString());
                            }
                        }
                        _excelUtils.SaveToFile(@"report", table, completeFilePath);

                        break;

                    case TsysReportsCachedRow.ExportTypes.Csv:

                        var str = new StringBuilder();
                        try
                        {
                            str.Clear();
                            // Each header name is quoted and followed by a comma.
                            foreach (DataColumn column in table.Columns) str.AppendFormat(@"""{0}"",", column.ColumnName);
                            str.Append(Environment.NewLine);

                            foreach (DataRow row in table.Rows)
                            {
                                foreach (DataColumn column in table.Columns)
                                {
                                    // Date cells use the report's format; a null or unreadable
                                    // date becomes an empty field.
                                    if (column.DataType == _dateTimeType)
                                    {
                                        try
                                        {
                                            DateTime? date = Utils.FixDbNullNullableDateTime(row[column.ColumnName]);
                                            if (date != null)
                                                str.AppendFormat(@"""{0}"",", ((DateTime)date).ToString(fullDateFormat));
                                            else
                                                str.Append(@",");
                                        }
                                        catch (Exception)
                                        {
                                            str.Append(@",");
                                        }
                                    }
                                    else
                                    {
                                        // Values are quoted, and any commas inside them are
                                        // replaced with semicolons. For example, "a,b" is written
                                        // as "a;b".
                                        str.AppendFormat(@"""{0}"",", (row[column.ColumnName]).ToString().Replace(@",", @";"));
                                    }
                                }
                                // Drops the trailing comma left by the last column of each data
                                // row.
                                str.Remove(str.Length - 1, 1);
                                str.Append(Environment.NewLine);
                            }
                        }
                        catch (Exception ex)
                        {
                            result = ex.Message;
                            // Returning inside the try still runs the outer finally, which stores
                            // this message as the report's lastErrorMessage.
                            return;
                        }
                        try
                        {
                            // UTF8Encoding(true) makes File.WriteAllText write a byte order mark
                            // ahead of the text.
                            File.WriteAllText(completeFilePath, str.ToString(), new UTF8Encoding(true));
                        }
                        catch (Exception ex)
                        {
                            result = ex.Message;
                            return;
                        }
                        break;

                    // Builds an HTML table in memory only; it is appended to the mail body further
                    // down.
                    case TsysReportsCachedRow.ExportTypes.Html:

                        stringBuilder.AppendLine(@"<html>");
                        stringBuilder.AppendLine(@"<head>");
                        stringBuilder.AppendLine(@"<Body>");
                        stringBuilder.AppendLine(@"<Table border = 2; border-color=green;>");
                        stringBuilder.AppendLine(@"<tr>");
                        foreach (DataColumn column in table.Columns)
                            stringBuilder.AppendLine($"<th>{column}</th>");
                        stringBuilder.AppendLine(@"</tr>");

                        foreach (DataRow dr in table.Rows)
                        {
                            stringBuilder.AppendLine(@"<tr>");
                            foreach (var d in dr.ItemArray)
                            {
                                stringBuilder.AppendLine(@"<td>");
                                // DBNull cells are not DateTime, so they fall through to ToString
                                // and print as an empty cell.
                                if (d.GetType() == _dateTimeType)
                                {
                                    stringBuilder.AppendLine(((DateTime)d).ToString(fullDateFormat));
                                }
                                else
                                {
                                    stringBuilder.AppendLine(d.ToString());
                                }
                                stringBuilder.AppendLine(@"</td>");
                            }
                            stringBuilder.AppendLine(@"</tr>");
                        }
                        break;
                }

                // Only email alerts send anything here; file alerts simply keep the file written
                // above.
                if (tsysReport.AlertType == TsysReportsCachedRow.AlertTypes.Email)
                {
                    try
                    {
                        // One message is sent per mail group member.
                        foreach (string mailTo in tsysMailGroup.Members)
                        {
                            var reportMessage = new MailMessage();

                            reportMessage.To.Add(mailTo);

                            //Setta From in mail
                            reportMessage.From.Add(new MailAddress(tsysMailConfig.From, tsysMailConfig.FromDisplay));

                            //Set body of mail
                            reportMessage.BodyHtml = @"For your information, Report """ + tsysReport.Title + @"""";
                            // The body reports how many rows the export contained.
                            reportMessage.BodyHtml += @" gave the following results : <br><b>" + table.Rows.Count +
                                                      @"</b> records found<br>";
                            reportMessage.BodyHtml += @"<br>";
                            reportMessage.BodyHtml += @"<br>";
                            reportMessage.BodyHtml += @"</html>";
                            reportMessage.Subject = @"Ralvorix alert: " + tsysReport.Title;


                            // An HTML export goes inline after the summary; CSV and Excel travel
                            // as an attachment of the file written above.
                            if (exportType == TsysReportsCachedRow.ExportTypes.Html)
                            {
                                reportMessage.BodyHtml = $"{reportMessage.BodyHtml}{stringBuilder}";
                            }
                            else
                            {
                                reportMessage.Attachments.Add(new Attachment(completeFilePath));
                            }

                            try
                            {
                                SendMail(reportMessage, tsysMailConfig);
                            }
                            catch (Exception emex)
                            {
                                result = @"Mail Error: " + emex.Message;
                                // Returns at the first failed send, skipping the remaining
                                // members; the finally stores the error text.
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        result = @"sendMail failure: " + ex.Message;
                        Logger.DBG(ex, @"empty mail ?");
                        return;
                    }

                    try
                    {
                        // Removes the temporary file only after every member has been mailed.
                        if (completeFilePath != string.Empty && File.Exists(completeFilePath))
                            File.Delete(completeFilePath);
                    }
                    catch (Exception ex)
                    {
                        result = @"failed to delete temp file: " + completeFilePath + @". Error: " + ex.Message;
                        return;
                    }
                }
                // An empty result marks success in lastErrorMessage.
                result = string.Empty;
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            finally
            {
                // Runs on every path after the try starts. Messages longer than 250 characters are
                // cut, so a 300-character error is stored as its first 250; the error column
                // itself is not changed here.
                _db.ExecuteNonQuery(conn, @"update tsysReports
                                    set lastrun= " + _scanConfig.SqlRepository.GetCurrentDateSql + @"
                                    ,overdue = 0
                                    ,lastErrorMessage=@lastErrorMessage
                                    where reportid=@reportid", _db.NewDBParameter("@reportid", tsysReport.Id), _db.NewDBParameter("@lastErrorMessage", result.Length > 250 ? result.Substring(0, 250) : result));
            }
        }



        /// <summary>
        /// Sends one message through the config's protocol and throws CustomException with the
        /// collected error text when sending fails, which callers catch to record or log the
        /// failure.
        /// </summary>
        private void SendMail(MailMessage reportMessage, TsysMailConfigCachedRow tsysMailConfig)
        {
            var messageFailed = true;
            string mailErrors = string.Empty;
            
            messageFailed = true;
            try
            {

                // TrySmtpSend and TryEwsSend return true on success and false on failure, placing
                // the reason in mailErrors.
                switch (tsysMailConfig.Protocol)
                {
                    case AlertProtocol.Smtp:
                        messageFailed = TrySmtpSend(tsysMailConfig, reportMessage, out mailErrors);
                        break;

                    case AlertProtocol.Ews:
                        messageFailed = TryEwsSend(tsysMailConfig, reportMessage, out mailErrors);
                        break;
                        
                    case AlertProtocol.MsGraph:
                        // The Rebex message is mapped to a Graph message, and the stored client
                        // secret is decrypted using the config's key hash.
                        var message=MsGraphRebexMapper.MapToMsGraphMessage(reportMessage);
                        var clientSecret = _scanConfig.CredentialEncryption.DecodePassword(tsysMailConfig.ClientSecret.SecureStringToString(), tsysMailConfig.PasswordKeyHash);
                        // The sender is looked up by the From address in the tenant;
                        // GetAwaiter().GetResult() blocks and rethrows the original exception
                        // instead of an AggregateException.
                        var user=_msGraphMailing.GetUserByEmailAsync(tsysMailConfig.ClientId, tsysMailConfig.TenantId, clientSecret, tsysMailConfig.From, (ExchangeEnvironmentName)tsysMailConfig.GraphEndpoint).GetAwaiter().GetResult();
                        Guid objectId;
                        // A user id that is not a Guid is logged, and the send still proceeds with
                        // whatever TryParse left in objectId.
                        if (!Guid.TryParse(user.Id, out objectId))
                        {
                            Logger.Info("The user id isn't parsable as guid, is this a msgraph id instead? " + user.Id + " . Report this to Ralvorix.");
                        }
                        _msGraphMailing.SendEmailAsync(tsysMailConfig.ClientId, tsysMailConfig.TenantId, clientSecret, objectId, message, (ExchangeEnvironmentName)tsysMailConfig.GraphEndpoint).GetAwaiter().GetResult();
                        break;
                        
                }
            }
            catch (Exception ex)
            {
                // Any exception, including Graph lookup or send errors, is turned into the failure
                // state and rethrown below as CustomException.
                messageFailed = false;
                mailErrors = ex.Message;
            }

            if (!messageFailed)
            {
                throw new CustomException(mailErrors);
            }
        }
        /// <summary>
        /// Converts only when the table has at least one Guid or DateTime column; otherwise the
        /// original table comes back unchanged.
        /// </summary>
        private DataTable ConvertDatesToString(DataTable table, string dateFormat)
        {
            var guidColumns = new List<string>();
            var dateTimeColumns = new List<string>();

            foreach (DataColumn column in table.Columns)
            {
                if (column.DataType == _guidType) guidColumns.Add(column.ColumnName);
                if (column.DataType == _dateTimeType) dateTimeColumns.Add(column.ColumnName);
            }

            if (guidColumns.Any() || dateTimeColumns.Any())
                table = ConvertDatesToString(table, dateFormat, guidColumns, dateTimeColumns);

            return table;
        }

        /// <summary>
        /// Converts the Guid columns and the DateTime columns to strings
        /// </summary>
        /// <param name="table">The table to convert</param>
        /// <param name="dateTimeFormat">The format used to comvert the DateTimes</param>
        /// <param name="guidColumns">The columns containing Guids</param>
        /// <param name="dateTimeColumns">The columns containing DateTimes</param>
        private DataTable ConvertDatesToString(DataTable table, string dateTimeFormat, List<string> guidColumns, List<string> dateTimeColumns)
        {
            // Clone copies the schema without rows, so the column types can still be changed
            // before any data is imported.
            var newDataTable = table.Clone();

            // convert the datatypes for the target columns
            foreach (string column in guidColumns)
            {
                newDataTable.Columns[column].DataType = _stringType;
            }
            foreach (string column in dateTimeColumns)
            {
                newDataTable.Columns[column].DataType = _stringType;
            }

            // import the data
            foreach (DataRow row in table.Rows)
            {
                // Rows are imported in order, which lets the loop below pair newDataTable.Rows[i]
                // with table.Rows[i].
                newDataTable.ImportRow(row);
            }

            foreach (string column in dateTimeColumns)
            {
                for (int i = 0; i < newDataTable.Rows.Count; i++)
                {
                    // Dates are read from the source table, and null dates keep whatever ImportRow
                    // placed in the cell.
                    DateTime? date = Utils.FixDbNullNullableDateTime(table.Rows[i][column]);
                    if (date != null)
                        newDataTable.Rows[i][column] = ((DateTime)date).ToString(dateTimeFormat);
                }
            }

            return newDataTable;
        }


        /// <summary>
        /// Connects, logs in when required, and sends one message. If the server rejects SMTPUTF8,
        /// it sets the shared flag and retries once on the same connection with reduced extensions.
        /// Returns true on success, otherwise false with the error text.
        /// </summary>
        private bool TrySmtpSend(TsysMailConfigCachedRow mailConfig, MailMessage reportMessage, out string mailErrors)
        {
            using var client = new Smtp();
            mailErrors = string.Empty;
            try
            {
                // Applies the reduced extension set before connecting when an earlier send has
                // already hit the SMTPUTF8 rejection.
                if (_ExchangeDoesntSupportSMTPUTF8) client.EnabledExtensions = (SmtpExtensions)0x1F000C; //so this should disable 8BITMIME and SMTPUTF8 as SMTP extensions

                // The SSL mode is derived from the config's Ssl setting by MailingUtility.
                client.Connect(mailConfig.Server, mailConfig.Port, MailingUtility.GetSslMode(mailConfig.Ssl));
                if (mailConfig.Authenticate)
                {
                    // The stored password is decrypted only at the point of login, using the
                    // config's key hash.
                    client.Login(mailConfig.Username, _scanConfig.CredentialEncryption.DecodePassword(mailConfig.Password.SecureStringToString(), mailConfig.PasswordKeyHash));
                }

                client.Send(reportMessage);
            }
            catch (SmtpException e)
            {
                try
                {
                    // Only this exact message text triggers the retry; any other SMTP error is
                    // returned as a failure.
                    if (e.Message == "SMTPUTF8 not supported")
                    {
                        _ExchangeDoesntSupportSMTPUTF8 = true;
                        client.EnabledExtensions = (SmtpExtensions)0x1F000C; //so this should disable 8BITMIME and SMTPUTF8 as SMTP extensions
                        client.Send(reportMessage);
                        return true;
                    }
                    mailErrors = e.Message;
                    return false;
                }
                catch (SmtpException ex)
                {
                    mailErrors = ex.Message;
                    return false;
                }
            }
            catch (Exception ex)
            {
                mailErrors = ex.Message;
                return false;
            }
            finally
            {
                // Disconnect runs on every path before the using declaration disposes the client.
                client.Disconnect();
            }
            return true;
        }
        /// <summary>
        /// Same contract as TrySmtpSend, over EWS: it connects to the server by name with no port
        /// setting. Any exception is returned as false with its message.
        /// </summary>
        private bool TryEwsSend(TsysMailConfigCachedRow mailConfig, MailMessage reportMessage, out string mailErrors)
        {
            using var client = new Ews();
            try
            {
                // The out parameter is assigned on both the success path and in the catch, as C#
                // requires before returning.
                mailErrors = string.Empty;

                client.Connect(mailConfig.Server);
                if (mailConfig.Authenticate)
                {
                    client.Login(mailConfig.Username, _scanConfig.CredentialEncryption.DecodePassword(mailConfig.Password.SecureStringToString(), mailConfig.PasswordKeyHash));
                }
                client.SendMessage(reportMessage);
            }
            catch (Exception e)
            {
                mailErrors = e.Message;
                return false;
            }
            finally
            {
                client.Disconnect();
            }
            return true;
        }
        

        /// <summary>
        /// Null or empty formats fall back to "yyyy/MM/dd HH:mm". Otherwise the time is appended,
        /// so "dd-MM-yyyy" becomes "dd-MM-yyyy HH:mm".
        /// </summary>
        private static string GetDateFormat(string exportDateFormat)
        {
            if (string.IsNullOrEmpty(exportDateFormat)) return "yyyy/MM/dd HH:mm";

            return exportDateFormat + @" HH:mm";
        }
    }
}
