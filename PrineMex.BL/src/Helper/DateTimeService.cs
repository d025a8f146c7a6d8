/*
 * Keeps the database server's UTC offset as a fixed-offset TimeZoneInfo and converts times between
 * database-local time, UTC and the service clock. Initialize asks the database for the offset,
 * trying a SQL Server query and then a MySQL one. It falls back to UTC+0 on a blank connection
 * string, an unusable answer or any exception. The constructor runs it once, and a timer repeats
 * it every 30 minutes and then logs both offsets. The database conversions and offset getters read
 * the zone and minute count it writes. ConvertForLec and ConvertFromLec skip a fixed set of
 * table.field keys, and IsDateTimeField uses column types loaded on first use.
 */
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Timers;
using Timer = System.Timers.Timer;

namespace PrineMex.BL.Helper;

/// <summary>
/// IDisposable is implemented so the refresh timer can be stopped and released; no other resource
/// is released in Dispose.
/// </summary>
public class DateTimeService : IDateTimeService, IDisposable
{
    /// <summary>
    /// Queried for the UTC offset in Initialize and for column types in IsDateTimeField. Dispose
    /// leaves it untouched, so closing or disposing it stays with whoever passed it in.
    /// </summary>
    private readonly IDatabase _db;
    /// <summary>
    /// System.Timers.Timer repeats by default and raises Elapsed on a thread-pool thread. The
    /// offset is therefore re-read every 30 minutes while the service runs, so a change of offset
    /// on the database server is picked up without a restart, at most 30 minutes late.
    /// </summary>
    private readonly Timer timer;
    /// <summary>
    /// Fixed-offset zone with no adjustment rules, built by CreateDefaultTimeZoneInfo and replaced
    /// as a whole on each Initialize. With UTC+02:00, DatabaseToUtcDateTime turns 10:00 into 08:00
    /// and UtcToDatabaseDateTime turns 08:00 back into 10:00. Because this zone is neither
    /// TimeZoneInfo.Utc nor TimeZoneInfo.Local, the framework's ConvertTimeToUtc throws for an
    /// input whose Kind is Local or Utc, so callers pass Unspecified values.
    /// </summary>
    private TimeZoneInfo _databaseTimeZone;
    /// <summary>
    /// Offset of the zone in whole minutes, written together with _databaseTimeZone by Initialize.
    /// For example, UTC+02:00 is 120 and UTC-05:30 is -330. GetDatabaseAndUtcTimeDifference turns
    /// it into hours, so 120 reads as 2.0 and -330 as -5.5.
    /// </summary>
    private int dbOffsetInMinutes;
    /// <summary>
    /// Case-insensitive table.column keys for every datetime or timestamp column, filled by the
    /// first IsDateTimeField call that finds the set empty and never cleared afterwards, not even
    /// by Reset.
    /// </summary>
    private readonly HashSet<string> fieldsCache = new(StringComparer.InvariantCultureIgnoreCase);
    /// <summary>
    /// Keys are table.field and compare case-insensitively, so ConvertForLec(x, "Computer",
    /// "LastSeen") matches computer.lastseen and returns x unchanged. Any key not in the set is
    /// treated as database-local time on the way out and as UTC on the way back in. A key listed
    /// twice is stored once. GetDatabaseFieldsNotConvertedForLec hands out this same instance, so a
    /// caller that adds or removes keys changes which fields convert.
    /// </summary>
    private readonly HashSet<string> fieldsNotConvertedToLec = new(StringComparer.InvariantCultureIgnoreCase)
                                                               {
                                                                   "activedirectory.created",
                                                        "activedirectory.modified",
                                                        "activedirectory.pwdLastSet",
                                                        "activedirectory.accountExpires",
                                                        "activedirectory.lastLogon",
                                                        "activedirectory.lastLogonTimestamp",
                                                        "activedirectory.lockoutTime",
                                                        "activedirectory.logonCount",
                                                        "activedirectory.badPasswordTime",
                                                        "activedirectory.badPwdCount",
                                                        "activedirectory.lastLogoff",
                                                        "activedirectory.lastChanged",
                                                        "activedirectory.internetByServiceTime",
                                                        "activedirectory.printByServiceTime",
                                                        "activedirectory.shareByServiceTime",
                                                        "activedirectory.internetByRemoteTime",
                                                        "activedirectory.printByRemoteTime",
                                                        "administratorpasswordreset.datereset",
                                                        "antiviruspolicy.LastRemovalAttempt",
                                                        "antiviruspolicy.Signaturetime",
                                                        "antiviruspolicy.LastUpdate",
                                                        "antiviruspolicy.LastRemovalAttempt",
                                                        "antiviruspolicy.Signaturetime",
                                                        "assetrelation.FirstFirstSeen",
                                                        "assetstatechange.Time",
                                                        "bitlockerdetails.Lastmodified",
                                                        "bitlockerdetails.LastmodifiedOffline",
                                                        "bitlockerrecoverykeys.Date",
                                                        "cloudaccount.LastLogon",
                                                        "cloudaccount.LastLogonSucceeded",
                                                        "cloudaccount.LogonsSucceededAttempts",
                                                        "cloudaccount.Created",
                                                        "cloudaccount.Modified",
                                                        "cloudaccount.LastPasswordChanged",
                                                        "cloudaccount.LastLogonFailed",
                                                        "cloudaccount.LastPasswordSyncTime",
                                                        "cloudaccount.LastLoggedInDevice",
                                                        "cloudaccount.LastLogongroup",
                                                        "cloudaccount.LastLogoffgroup",
                                                        "cloudaccount.ThirdPartyCreationdate",
                                                        "cloudaccount.LastDevicemodified",
                                                        "cloudaccount.DisplayNameStatusmodified",
                                                        "cloudaccount.ValidityDisplayNamefrom",
                                                        "cloudaccount.ValidityDisplayNameuntil",
                                                        "cloudaccount.DisplayNameLastRename",
                                                        "cloudaccount.Lastupdate",
                                                        "cloudaccount.LegalAcceptanceDate",
                                                        "cloudaccount.DeviceModifiedDate",
                                                        "computer.createdate",
                                                        "computer.lastdate",
                                                        "computer.lastseen",
                                                        "computer.lastdiscovered",
                                                        "computer.lastpingreply",
                                                        "computer.displayuntil",
                                                        "computer.importtimestamp",
                                                        "computer.LastInteractiveLogonDate",
                                                        "computer.RecentLogonDate",
                                                        "config.ExportAgentDatabaseDate",
                                                        "configurationitem.createdate",
                                                        "configurationitem.lastdate",
                                                        "deviceguardpolicy.Lastupdate",
                                                        "diskpartition.createdate",
                                                        "diskpartition.scantime",
                                                        "drivers.createdate",
                                                        "drivers.scantime",
                                                        "drivers.installdate",
                                                        "driversextension.createdate",
                                                        "driversextension.scantime",
                                                        "driversscaninfo.createdate",
                                                        "driversscaninfo.scantime",
                                                        "encryptionpolicy.Lastupdate",
                                                        "events.Dateandtime",
                                                        "exchangemailboxes.MostRecentConnectionDevice",
                                                        "exchangemailboxes.MostRecentConnectionClient",
                                                        "exchangemailboxes.MostRecentConnectionPOP",
                                                        "exchangemailboxes.MostRecentConnectionIMAP",
                                                        "exchangemailboxes.MostRecentConnectionMAPI",
                                                        "exchangemailboxes.MostRecentConnectionOutlookAnywhere",
                                                        "exchangemailboxes.MostRecentConnectionActiveSync",
                                                        "exchangemailboxes.MostRecentConnectionOWA",
                                                        "exchangemailboxes.DeletedOn",
                                                        "exchangemailboxes.Lastmodifiedon",
                                                        "exchangemailboxes.Createdon",
                                                        "exchangemailboxes.Lastrunongoingpolicy",
                                                        "exchangemailboxes.Lastinventoried",
                                                        "exchangemailboxes.IntegrityCheckTime",
                                                        "exchangemailboxes.LastContentModificationTime",
                                                        "exchangemailboxes.LastMovedOn",
                                                        "exchangemailboxes.LegalHoldLastModifiedTime",
                                                        "exchangemailboxes.LitigationHoldDate",
                                                        "exchangemailboxes.RetentionHoldLastModifiedTime",
                                                        "exchangeobjects.CreateTime",
                                                        "exchangeobjects.LastMovedOn",
                                                        "exchangeobjects.WhenModified",
                                                        "exchangepublicfolders.MostRecentConnectionClient",
                                                        "exchangepublicfolders.MostRecentConnectionPOP",
                                                        "exchangepublicfolders.MostRecentConnectionIMAP",
                                                        "exchangepublicfolders.MostRecentConnectionMAPI",
                                                        "exchangepublicfolders.MostRecentConnectionOutlookAnywhere",
                                                        "exchangepublicfolders.MostRecentConnectionActiveSync",
                                                        "exchangepublicfolders.MostRecentConnectionOWA",
                                                        "exchangepublicfolders.DeletedOn",
                                                        "exchangepublicfolders.Lastmodifiedon",
                                                        "exchangepublicfolders.Createdon",
                                                        "exchangepublicfolders.Lastinventoried",
                                                        "exchangepublicfolders.MostRecentConnection",
                                                        "exchangeserverconfig.EdgeCredentialsFileTimestamp",
                                                        "firewallpolicy.Lastupdate",
                                                        "hypervnetworkadapter.createdate",
                                                        "hypervnetworkadapter.scantime",
                                                        "hypervvirtualmachine.Createdate",
                                                        "hypervvirtualmachine.Scantime",
                                                        "inboundfirewallrules.CreationTime",
                                                        "inboundfirewallrules.ModificationTime",
                                                        "inboundsecurityrules.CreationTime",
                                                        "inboundsecurityrules.ModificationTime",
                                                        "infra_softwareadvisor.createdate",
                                                        "infra_softwareadvisor.lastdate",
                                                        "infra_softwareadvisor.displayuntil",
                                                        "inventoryrun.EndDate",
                                                        "inventoryrun.StartDate",
                                                        "inventoryrun.LECSubscription",
                                                        "ipsecpolicy.Lastupdate",
                                                        "ipv4route.createdate",
                                                        "ipv4route.scantime",
                                                        "ipv6route.createdate",
                                                        "ipv6route.scantime",
                                                        "localuser.CreationDate",
                                                        "localuser.LastModificationDate",
                                                        "localuser.LastPasswordChangedDate",
                                                        "logs.LogDate",
                                                        "matchingrecords.createdate",
                                                        "matchingrecords.scantime",
                                                        "memorymodule.createdate",
                                                        "memorymodule.scantime",
                                                        "mobilenetworkinfo.CreationDate",
                                                        "mobilenetworkinfo.LastModificationDate",
                                                        "mobilephoneinfo.CreationDate",
                                                        "mobilephoneinfo.LastModificationDate",
                                                        "outboundfirewallrules.CreationTime",
                                                        "outboundfirewallrules.ModificationTime",
                                                        "outboundsecurityrules.CreationTime",
                                                        "outboundsecurityrules.ModificationTime",
                                                        "phoneinfo.LastModificationDate",
                                                        "pingincident.Time",
                                                        "printer.Createdate",
                                                        "printer.Scantime",
                                                        "printer.Lastscandate",
                                                        "printerport.Createdate",
                                                        "printerport.Scantime",
                                                        "qinq.Createdate",
                                                        "qinq.Scantime",
                                                        "relationship_ip.Createdate",
                                                        "relationship_ip.Scantime",
                                                        "relationship_mac.Createdate",
                                                        "relationship_mac.Scantime",
                                                        "relationshipend.Createdate",
                                                        "relationshipend.Lastdate",
                                                        "removablemedia.Createdate",
                                                        "removablemedia.Scantime",
                                                        "removablemedia.Lastscandate",
                                                        "scanhistory.Rundate",
                                                        "software.createdate",
                                                        "software.lastdate",
                                                        "software.installdate",
                                                        "softwareprocess.createdate",
                                                        "softwareprocess.lastdate",
                                                        "softwareprocess.starttime",
                                                        "softwareservice.createdate",
                                                        "softwareservice.lastdate",
                                                        "sqlserver.Createdate",
                                                        "sqlserver.Scantime",
                                                        "stacked.Createdate",
                                                        "stacked.Scantime",
                                                        "supplicant.createdate",
                                                        "supplicant.scantime",
                                                        "thirdpartyaddedsoftware.createdate",
                                                        "thirdpartyaddedsoftware.lastdate",
                                                        "thirdpartyaddedsoftware.installdate",
                                                        "thirdpartyremovedsoftware.createdate",
                                                        "thirdpartyremovedsoftware.lastdate",
                                                        "thirdpartyremovedsoftware.installdate",
                                                        "trunk.Createdate",
                                                        "trunk.Scantime",
                                                        "unmatchedrecords.createdate",
                                                        "unmatchedrecords.scantime",
                                                        "usb.createdate",
                                                        "usb.scantime",
                                                        "user.CreationDate",
                                                        "user.LastModificationDate",
                                                        "user.LastPasswordChangedDate",
                                                        "user.accountExpirationDate",
                                                        "virtualdrive.Createdate",
                                                        "virtualdrive.Scantime",
                                                        "virtualdrive.Lastscandate",
                                                        "vmdetails.Createdate",
                                                        "vmdetails.Scantime",
                                                        "vmdetails.CreationTime",
                                                        "vmdetails.LastStartTime",
                                                        "vmdetails.SnapshotCreationTime",
                                                        "wifiap.Createdate",
                                                        "wifiap.Scantime",
                                                        "wifinetwork.Createdate",
                                                        "wifinetwork.Scantime",
                                                        "windowsevent.Createdate",
                                                        "windowsevent.Dateandtime",
                                                        "windowsfeature.createdate",
                                                        "windowsfeature.scantime",
                                                        "windowsupdate.createdate",
                                                        "windowsupdate.scantime",
                                                        "windowsupdate.installdate",
                                                        "windowsupdatelocal.createdate",
                                                        "windowsupdatelocal.scantime",
                                                        "windowsupdatelocal.installdate",
                                                        "winsecurityevent.CreateDate",
                                                        "winsecurityevent.LoggingDropDate",
                                                        "winsecurityevent.PasswordLastSetDate",
                                                        "winsecurityevent.WhenChanged",
                                                        "winsecurityevent.DateAndTime",
                                                        "wirelessconnectionmgmt.createdate",
                                                        "wirelessconnectionmgmt.scantime",
                                                        "wirelessprofilemgmt.createdate",
                                                        "wirelessprofilemgmt.scantime",
                                                        "zonerecord.Createdate",
                                                        "zonerecord.Scantime"
                                                               };

    /// <summary>
    /// Initialize a <see cref="DateTimeService" />.
    /// </summary>
    /// <param name="db">Database connection.</param>
    public DateTimeService(IDatabase db)
    {
        // Null is rejected here because Initialize, called on the next line, queries the database
        // at once.
        _db = db ?? throw new ArgumentNullException(nameof(db));
        // Runs before the timer exists, so the zone and minute offset are ready when the
        // constructor returns. The first timer refresh and the first offset log line come only 30
        // minutes later, since the timer does not fire on Start.
        Initialize();
        timer = new Timer(TimeSpan.FromMinutes(30).TotalMilliseconds);
        timer.Elapsed += OnTimerElapsed;
        timer.Start();
    }

    /// <summary>
    /// Called after each timer refresh. The service offset is measured live: Now minus UtcNow is
    /// rounded to whole minutes to drop the moment between the two clock reads, so a host at
    /// UTC+01:00 reports 1.0. The database offset is the value Initialize just cached.
    /// </summary>
    private void LogTimeDifferences()
    {
        var serviceToUtcOffset = GetCurrentServiceAndUtcTimeDifference();
        var databaseToUtcOffset = GetDatabaseAndUtcTimeDifference();

        Logger.Info("Current service to UTC time offset (in hours): " +
                    serviceToUtcOffset.AddSignToInputValue() +
                    ".... Database to UTC time offset (in hours): " +
                    databaseToUtcOffset.AddSignToInputValue());
    }

    /// <inheritdoc />
    public DateTime GetDbHour(
        bool includeMinutes = true,
        bool includeSeconds = true,
        int  addHours       = 0)
    {
        // The flags only zero the minute or second fields; nothing is rounded, and milliseconds
        // are always dropped. For example, 14:37:52.600 with includeMinutes false and
        // includeSeconds true gives 14:00:52, and with both false gives 14:00:00. The returned
        // value has Kind Unspecified.
        var currentDatabaseDateTime = GetDatabaseDateTime().AddHours(addHours);
        // The whole reading is shifted by addHours, including the date. For example,
        // 23:10 with addHours = 2 gives 01:10 on the next day.
        return new DateTime(currentDatabaseDateTime.Year,
                            currentDatabaseDateTime.Month,
                            currentDatabaseDateTime.Day,
                            currentDatabaseDateTime.Hour,
                            includeMinutes ? currentDatabaseDateTime.Minute : 0,
                            includeSeconds ? currentDatabaseDateTime.Second : 0);
    }

    /// <summary>
    /// Initialize the database timezone. Calculated by comparing the current time on the database with UTC time.
    /// If multiple connections are made during the service start, give the impression the the timezone has a different value.
    /// E.g.:
    /// 1. 0
    /// 2. +2
    /// 3. -1
    /// 4. +1
    /// 5. +1
    /// Therefore, we are initializing the value once at the start of the service to have a proper representation and then
    /// continue to use it.
    /// </summary>
    private void Initialize()
    {
        // Any exception from the queries or from building the zone leaves the database at UTC+0,
        // so neither the constructor, Reset nor the timer callback fails because the offset could
        // not be read.
        try
        {
            // A blank or whitespace connection string skips the database entirely and uses UTC+0.
            _databaseTimeZone = string.IsNullOrWhiteSpace(_db.ConnectionString)
                                    ? CreateDefaultTimeZoneInfo(TimeSpan.Zero)
                                    : GetDbTimeZoneFromDbTimeZoneInfo();
        }
        catch
        {
            _databaseTimeZone = CreateDefaultTimeZoneInfo(TimeSpan.Zero);
        }

        // A fixed-offset zone returns the same offset for any date, so the DateTime.Now argument
        // only satisfies the call. For example, UTC+05:30 gives 330.0 minutes, stored as 330.
        dbOffsetInMinutes = Convert.ToInt32(_databaseTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes);
    }

    /// <summary>
    /// Gets the database timezone info.
    /// </summary>
    private TimeZoneInfo GetDbTimeZoneFromDbTimeZoneInfo()
    {
        // Asks the server for its local time tagged with its current UTC offset (TZOFFSET is in
        // minutes). Only the Offset of the returned DateTimeOffset is kept; a server one hour
        // ahead of UTC gives +01:00.
        object sqlDatabaseAgentTimeInUtc = _db.ExecuteScalar("SELECT TODATETIMEOFFSET(getdate(), DATEPART(TZOFFSET, SYSDATETIMEOFFSET()))");

        // Anything other than a DateTimeOffset, including null or DBNull, falls through to the
        // second query.
        if (sqlDatabaseAgentTimeInUtc != null && sqlDatabaseAgentTimeInUtc != DBNull.Value && sqlDatabaseAgentTimeInUtc is DateTimeOffset offset)
        {
            return CreateDefaultTimeZoneInfo(offset.Offset);
        }

        // MySQL-style query for the gap between the server's local time and UTC. It runs only when
        // the first query returned no DateTimeOffset, and an exception from either query
        // propagates to Initialize.
        object mySqlDatabaseTimeInUtc = _db.ExecuteScalar("select timediff(now(),utc_timestamp())");

        // The answer is used only when the provider hands it back as a DateTime; its time of day
        // is then read as the offset.
        if (mySqlDatabaseTimeInUtc != null && mySqlDatabaseTimeInUtc != DBNull.Value && mySqlDatabaseTimeInUtc is DateTime timeSpanResult)
        {
            // Rounding to whole minutes matters because CreateCustomTimeZone rejects a base offset
            // with seconds. For example, a time of day of 02:00:00.4 becomes 120 minutes, giving
            // 02:00.
            var timeSpan = TimeSpan.FromMinutes(Math.Round(timeSpanResult.TimeOfDay.TotalMinutes, 0));
            return CreateDefaultTimeZoneInfo(timeSpan);
        }

        // Neither query gave a usable value, so the database is treated as UTC.
        return CreateDefaultTimeZoneInfo(TimeSpan.Zero);
    }

    /// <summary>
    /// Creates a Time zone info from a given time span.
    /// </summary>
    private static TimeZoneInfo CreateDefaultTimeZoneInfo(TimeSpan timeSpan)
    {
        // TimeSpan's default format yields ids such as UTC02:00:00, UTC-05:30:00 or UTC00:00:00.
        // The same text serves as id and as every display name.
        string value = $"UTC{timeSpan}";
        // No adjustment rules and daylight saving disabled make this a single fixed offset, so
        // conversions never depend on the date being converted. CreateCustomTimeZone throws for an
        // offset that is not whole minutes or lies beyond fourteen hours either way, and
        // Initialize catches that.
        return TimeZoneInfo.CreateCustomTimeZone(value, timeSpan, value, value, value, Array.Empty<TimeZoneInfo.AdjustmentRule>(), true);
    }

    /// <inheritdoc />
    public double GetCurrentServiceAndUtcTimeDifference() => TimeSpan.FromMinutes(Math.Round(DateTime.Now.Subtract(GetUtcDateTime()).TotalMinutes, 0)).TotalHours;

    /// <inheritdoc />
    public double GetDatabaseAndUtcTimeDifference() => TimeSpan.FromMinutes(dbOffsetInMinutes).TotalHours;

    /// <inheritdoc />
    public int GetDatabaseAndUtcTimeDifferenceInMinutes() => dbOffsetInMinutes;

    /// <inheritdoc />
    public HashSet<string> GetDatabaseFieldsNotConvertedForLec() => fieldsNotConvertedToLec;

    /// <inheritdoc />
    public DateTime GetServiceDateTime() => DateTime.Now;

    /// <inheritdoc />
    public DateTime GetServiceMinDateTime() => ServiceDateTimes.Min;

    /// <inheritdoc />
    public DateTime GetServiceDate() => DateTime.Today;

    /// <inheritdoc />
    public DateTime GetUtcDateTime() => DateTime.UtcNow;

    /// <inheritdoc />
    public DateTime GetDatabaseDateTime() => TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, _databaseTimeZone);

    /// <inheritdoc />
    public DateTime DatabaseToUtcDateTime(DateTime input) => TimeZoneInfo.ConvertTimeToUtc(input, _databaseTimeZone);

    /// <inheritdoc />
    public DateTime UtcToDatabaseDateTime(DateTime input) => TimeZoneInfo.ConvertTimeFromUtc(input, _databaseTimeZone);

    /// <inheritdoc />
    public DateTime ConvertForLec(DateTime input, string table, string field) => fieldsNotConvertedToLec.Contains($"{table}.{field}") ? input : DatabaseToUtcDateTime(input);

    /// <inheritdoc />
    public DateTime ConvertFromLec(DateTime input, string table, string field) => fieldsNotConvertedToLec.Contains($"{table}.{field}") ? input : UtcToDatabaseDateTime(input);

    /// <inheritdoc />
    public string GetServiceIsoDateWithOffset() => GetServiceDateTime().ToString("yyyy-MM-ddTHH:mm:sszzz");

    /// <inheritdoc />
    public bool IsDateTimeField(string table, string field)
    {
        // The column list is loaded on the first call that finds the cache empty. If the query
        // returns no rows, the set stays empty and the query runs again on the next call.
        if (fieldsCache.Count == 0)
        {
            using IDbConnection connection = _db.NewDbConnection(380);
            using DbCommand     command    = _db.NewDbCommand();
            connection.Open();
            // Only columns whose data_type is datetime or timestamp are collected, so a column of
            // any other date type makes IsDateTimeField return false. Keys carry no schema name,
            // so same-named tables in different schemas share entries.
            command.CommandText = """
                                  select table_name,column_name
                                  from information_schema.columns
                                  where data_type in ('datetime','timestamp')
                                  """;
            // The command requires a DbConnection, so this cast throws InvalidCastException if
            // NewDbConnection returns another IDbConnection implementation.
            command.Connection = (DbConnection)connection;
            // SequentialAccess requires columns to be read in increasing order, which the loop
            // keeps by reading column 0 before column 1.
            using var reader = command.ExecuteReader(CommandBehavior.SingleResult | CommandBehavior.SequentialAccess);
            while (reader.Read())
            {
                // Built in the same table.column form as the lookup below, so both sides match
                // under the case-insensitive comparer.
                fieldsCache.Add(reader.GetString(0) + "." + reader.GetString(1));
            }
        }

        // A pair missing from the loaded columns, including an unknown table or field, gives
        // false.
        return fieldsCache.Contains(table + "." + field);
    }

    /// <inheritdoc />
    public void Reset() => Initialize();

    /// <inheritdoc />
    public void Dispose()
    {
        // Stops the 30-minute refresh before the timer is released; the database object is not
        // disposed here.
        timer?.Stop();
        timer?.Dispose();
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Uses a 24-hour clock with seconds and no milliseconds or offset, so 2:05:09 PM prints as
    /// 14:05:09 after the date.
    /// </summary>
    public static string DefaultLogFormat(DateTime dte) => dte.ToString("yyyy-MM-dd HH:mm:ss");

    /// <inheritdoc />
    public DateTime GetMaxDateTime() => DateTime.MaxValue;

    /// <summary>
    /// Runs on a thread-pool thread every 30 minutes. The offset is re-read first so that the log
    /// line that follows reports the fresh value.
    /// </summary>
    private void OnTimerElapsed(object sender, ElapsedEventArgs e)
    {
        Initialize();
        LogTimeDifferences();
    }
}
