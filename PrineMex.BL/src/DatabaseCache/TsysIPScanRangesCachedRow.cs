/*
 * Turns one database row into a cached IP scan range with its scan options and weekly schedule.
 * The CachedSchedule base gets the last scanned date and the scan-now flag. This class then parses
 * the start and end addresses into an IPInterval and copies the remaining columns into read-only
 * properties. Once every value is set, a multi-line schedule summary is written to the scanner
 * log. Callers test an address with InRange or enumerate the range as strings through getRange.
 */
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.IpAddresses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Text;

namespace PrineMex.BL.DatabaseCache
{
  public class TsysIPScanRangesCachedRow 
    : CachedSchedule
    , ICachedData<int>
  {
    private readonly IPInterval range;
    private int id;
    private bool enabled;
    private bool recurring;
    private int recurringSeconds;
    private int pingTimeout;
    private bool dontPing;
    private bool ignoreWindows;
    private bool ignoreKnownWindows;
    private bool noSsh;
    private int sshPort;
    private int sipPort;
    private bool savePingedIP;
    private string cloudId;

    public TsysIPScanRangesCachedRow(DataRow row)
      : base(
        row, 
        Utils.FixDbNullNullableDateTime(row["ScannedDate"]), 
        Utils.FixDbNull<bool>(row["ScanNow"])
      ) {
      this.SetId(
        Utils.FixDbNullInt(row["ID"])
      );
      this.SetEnabled(
        Utils.FixDbNull<bool>(row["Enabled"])
      );

      string rangeStart = Utils.FixDbNull<string>(row["Startrange"]);
      string rangeStop = Utils.FixDbNull<string>(row["Endrange"]);

      // Any exception while building the interval is caught, and the range becomes the interval
      // from 0 to 0. This lets a row with a bad or missing start or end address still load.
      try {
        this.range = new IPInterval(rangeStart, rangeStop);
      }
      catch {
        this.range = new IPInterval(0u, 0u);
      }

      this.SetPingTimeout(Utils.FixDbNullInt(row["PingTimeout"]));
      // The IgnoreWindows option is read from the WINscan column, and Recurring below is read from
      // the Shourly column.
      this.SetIgnoreWindows(Utils.FixDbNull<bool>(row["WINscan"]));
      this.SetDontPing(Utils.FixDbNull<bool>(row["DontPing"]));
      this.SetNoSsh(Utils.FixDbNull<bool>(row["NoSSH"]));
      this.SetRecurring(Utils.FixDbNull<bool>(row["Shourly"]));

      // SeveryMinute picks the unit for Severy: 60 seconds when true, 3600 when false. For
      // example, Severy 15 gives 900 seconds in minute mode and 54000 in hour mode.
      int factor = 
        (Utils.FixDbNull<bool>(row["SeveryMinute"]) ? 60 : 3600);

      this.SetRecurringSeconds(factor * Utils.FixDbNullInt(row["Severy"]));

      this.SetIgnoreKnownWindows(
        Utils.FixDbNull<bool>(row["IgnoreKnownWindows"])
      );
      this.SetSshPort(Utils.FixDbNullInt(row["SSHport"]));
      this.SetSipPort(Utils.FixDbNullInt(row["SIPport"]));
      this.SetSavePingedIP(
        Utils.FixDbNull<bool>(row["SavePingedIP"])
      );
      this.SetCloudId(Utils.FixDbNull<string>(row["CloudId"]));

      // This runs last because the summary reads Enabled, ScanNow, Recurring, RecurringSeconds and
      // the per-day schedule, all set above or by the base constructor.
      string summary = this.ScheduleSummary();
      Logger.LogSection(
        LogSection.Scanner,
        LogLevel.BasicDebuggingInfo,
        "IP scan range loaded: " + summary,
        LoggingType.Database
      );
    }

      public int Id { get { return this.id; } }
      private void SetId(int value) { this.id = value; }

      public bool Enabled { get { return this.enabled; } }
      private void SetEnabled(bool value) { this.enabled=value; }

      public bool Recurring { get { return this.recurring; } }
      private void SetRecurring(bool value) { this.recurring=value; }

      public int RecurringSeconds { get { return this.recurringSeconds; } }
      private void SetRecurringSeconds(int value) { this.recurringSeconds=value; }

      public int PingTimeout { get { return this.pingTimeout; } }
      private void SetPingTimeout(int value) { this.pingTimeout=value; }

      public bool DontPing { get { return this.dontPing; } }
      private void SetDontPing(bool value) { this.dontPing=value; }

      public bool IgnoreWindows { get { return this.ignoreWindows; } }
      private void SetIgnoreWindows(bool value) { this.ignoreWindows = value; }

      public bool IgnoreKnownWindows { get { return this.ignoreKnownWindows; } }
      private void SetIgnoreKnownWindows(bool value) { this.ignoreKnownWindows = value; }

      public bool NoSsh { get { return this.noSsh; } }
      private void SetNoSsh(bool value) { this.noSsh = value; }

      public int SshPort { get { return this.sshPort; } }
      private void SetSshPort(int value) { this.sshPort = value; }

      public int SipPort { get { return this.sipPort; } }
      private void SetSipPort(int value) { this.sipPort = value; }

      public bool SavePingedIP { get { return this.savePingedIP; } }
      private void SetSavePingedIP(bool value) { this.savePingedIP = value; }

      public string CloudId { get { return this.cloudId; } }
      private void SetCloudId(string value) { this.cloudId = value; }

      /// <summary>
      /// These prefix and suffix strings are handed to CachedSchedule as overrides: "S" with an
      /// empty suffix for the enabled columns, and "S" with "Time" for the schedule columns.
      /// </summary>
      protected override string EnabledColumnNamePrefix { get { return "S"; } }
      protected override string EnabledColumnNameSuffix {
        get { return string.Empty; }
      }

      protected override string ScheduleColumnNamePrefix { get { return "S"; } }
      protected override string ScheduleColumnNameSuffix {
        get { return "Time"; }
      }

      /// <summary>
      /// Returns the interval itself typed as a sequence of strings, so enumerating it walks the
      /// IPInterval's own enumeration.
      /// </summary>
      public IEnumerable<string> getRange() {
        return this.range;
      }

      /// <summary>
      /// Both overloads defer the membership test to IPInterval.In.
      /// </summary>
      public bool InRange(IPAddress address) {
        return this.range.In(address);
      }
      public bool InRange(string address) {
        return this.range.In(address);
      }

      public override string ToString() { return this.range.ToString(); }

    /// <summary>
    /// Builds two header lines, one with the range, Enabled and ScanNow and one with the
    /// recurrence, then one line for each DayOfWeek value. Enum.GetValues returns the days in value
    /// order, Sunday first, giving seven lines from GetSchedule.
    /// </summary>
    public string ScheduleSummary() {
      StringBuilder sb = new StringBuilder();
      sb.AppendLine(
        this.range
        + ": Enabled: "
        + this.Enabled
        + ", Scan now: "
        + this.ScanNow
      );
      sb.AppendLine("Recurring: " + Recurring + ", every (s): " + RecurringSeconds);

      foreach(DayOfWeek day in Enum.GetValues(typeof(DayOfWeek))) {
        sb.AppendLine("Scheduled for " + day + ": " + this.GetSchedule(day));
      }

      return sb.ToString();
    }
  }
}
