/*
 * Holds one log scan schedule as immutable values. The constructor converts the stored count and
 * unit letter into a TimeSpan Interval, which is exposed next to the last scan time and the
 * scan-now flag.
 */
using PrineMex.Utilities.Caching;
using System;

namespace PrineMex.BL.DatabaseCache
{
  public class TsysLogScheduleCachedRow : ICachedData<int>
  {
    private int id;
    private int scanType;
    private string scanTarget;
    private string netbiosDomain;
    private TimeSpan interval;
    private DateTime? lastScanned;
    private bool scanNow;

    public TsysLogScheduleCachedRow(
      int id,
      int scanType,
      string scanTarget,
      string netbiosDomain,
      int EveryXvalue,
      string everyX,
      DateTime? lastScanned,
      bool scanNow
    ) {
      this.SetId(id);
      this.SetScanType(scanType);
      this.SetScanTarget(scanTarget);
      this.SetNetbiosDomain(netbiosDomain);

      // The unit letter is compared after ToUpperInvariant, so "h" and "H" both mean hours. A null
      // everyX throws NullReferenceException here.
      string EveryXUnit = everyX.ToUpperInvariant();

      // For example, "H" with 6 gives a 6-hour interval and "m" with 30 gives 30 minutes. Any
      // other letter ignores EveryXvalue and falls through to the 24-hour default.
      if (EveryXUnit == "H") {
        this.SetInterval(new TimeSpan(EveryXvalue, 0, 0));
      }
      else if (EveryXUnit == "M") {
        this.SetInterval(new TimeSpan(0, EveryXvalue, 0));
      }
      else {
        // every day
        this.SetInterval(new TimeSpan(24, 0, 0));
      }
      this.SetLastScanned(lastScanned);
      this.SetScanNow(scanNow);
    }

    public int Id { get { return this.id; } }
    private void SetId(int value) { this.id=value; }

    public int ScanType { get { return this.scanType; } }
    private void SetScanType(int value) { this.scanType=value; }

    public string ScanTarget { get { return this.scanTarget; } }
    private void SetScanTarget(string value) { this.scanTarget=value; }

    public string NetbiosDomain { get { return this.netbiosDomain; } }
    private void SetNetbiosDomain(string value) { this.netbiosDomain=value; }

    public TimeSpan Interval { get { return this.interval; } }
    private void SetInterval(TimeSpan value) { this.interval=value; }

    public DateTime? LastScanned { get { return this.lastScanned; } }
    private void SetLastScanned(DateTime? value) { this.lastScanned=value; }

    public bool ScanNow { get { return this.scanNow; } }
    private void SetScanNow(bool value) { this.scanNow=value; }
  }
}
