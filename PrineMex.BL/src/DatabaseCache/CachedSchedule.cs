/*
 * Holds a scan time for each weekday, read from a database row, and decides whether a scan is due.
 * Derived classes supply the column-name prefixes and suffixes, and the constructor uses them to
 * fill a seven-slot array keyed by DayOfWeek. IsScheduledNow compares a given moment with that
 * array, the last scan time and the ScanNow flag.
 */
using System;
using System.Data;
using PrineMex.Utilities;

namespace PrineMex.BL.DatabaseCache;

public abstract class CachedSchedule {
	private DateTime? _lastScan;

	private readonly bool _scanNow;
	/// <summary>
	/// Indexed by (int)DayOfWeek, so Sunday is slot 0 and Saturday slot 6; a null slot means no
	/// scan on that day.
	/// </summary>
	private readonly TimeSpan?[] _schedule;

	/// <summary>
	/// The abstract column-name properties are read here, during base construction, so overrides
	/// must return values that do not depend on state set in a derived constructor.
	/// </summary>
	protected CachedSchedule(DataRow row, DateTime? lastScan, bool scanNow) {
		var monday = row[EnabledColumnNamePrefix + @"Monday" + EnabledColumnNameSuffix].FixDbNull<bool>();
		var tuesday = row[EnabledColumnNamePrefix + @"Tuesday" + EnabledColumnNameSuffix].FixDbNull<bool>();
		var wednesday = row[EnabledColumnNamePrefix + @"Wednesday" + EnabledColumnNameSuffix].FixDbNull<bool>();
		var thursday = row[EnabledColumnNamePrefix + @"Thursday" + EnabledColumnNameSuffix].FixDbNull<bool>();
		var friday = row[EnabledColumnNamePrefix + @"Friday" + EnabledColumnNameSuffix].FixDbNull<bool>();
		var saturday = row[EnabledColumnNamePrefix + @"Saturday" + EnabledColumnNameSuffix].FixDbNull<bool>();
		var sunday = row[EnabledColumnNamePrefix + @"Sunday" + EnabledColumnNameSuffix].FixDbNull<bool>();
		// Only days whose enabled flag is true get a time. The date part of each schedule column
		// is dropped and only TimeOfDay is kept.
		_schedule = new TimeSpan?[7];
		if (monday)
			_schedule[(int)DayOfWeek.Monday] = row[ScheduleColumnNamePrefix + @"Monday" + ScheduleColumnNameSuffix].FixDbNullDateTime().TimeOfDay;
		if (tuesday)
			_schedule[(int)DayOfWeek.Tuesday] = row[ScheduleColumnNamePrefix + @"Tuesday" + ScheduleColumnNameSuffix].FixDbNullDateTime().TimeOfDay;
		if (wednesday)
			_schedule[(int)DayOfWeek.Wednesday] = row[ScheduleColumnNamePrefix + @"Wednesday" + ScheduleColumnNameSuffix].FixDbNullDateTime().TimeOfDay;
		if (thursday)
			_schedule[(int)DayOfWeek.Thursday] = row[ScheduleColumnNamePrefix + @"Thursday" + ScheduleColumnNameSuffix].FixDbNullDateTime().TimeOfDay;
		if (friday)
			_schedule[(int)DayOfWeek.Friday] = row[ScheduleColumnNamePrefix + @"Friday" + ScheduleColumnNameSuffix].FixDbNullDateTime().TimeOfDay;
		if (saturday)
			_schedule[(int)DayOfWeek.Saturday] = row[ScheduleColumnNamePrefix + @"Saturday" + ScheduleColumnNameSuffix].FixDbNullDateTime().TimeOfDay;
		if (sunday)
			_schedule[(int)DayOfWeek.Sunday] = row[ScheduleColumnNamePrefix + @"Sunday" + ScheduleColumnNameSuffix].FixDbNullDateTime().TimeOfDay;
		LastScan = lastScan;
		_scanNow = scanNow;
	}

	/// <summary>
	/// A schedule counted from calculateDateTime; a disabled one has no scan on any day.
	/// </summary>
	protected CachedSchedule(DataRow row, DateTime? calculateDateTime, bool enabled, bool scanNow = false) : this(row, calculateDateTime, scanNow) {
		// Clearing resets every slot to null, so afterwards only ScanNow can make IsScheduledNow
		// return true.
		if (!enabled)
			Array.Clear(_schedule);
	}

	protected abstract string EnabledColumnNamePrefix { get; }
	protected abstract string EnabledColumnNameSuffix { get; }

	protected abstract string ScheduleColumnNamePrefix { get; }
	protected abstract string ScheduleColumnNameSuffix { get; }

	public DateTime? LastScan {
		get => _lastScan;
		protected set => _lastScan = value;
	}
	public bool ScanNow => _scanNow;

	public TimeSpan? GetSchedule(DayOfWeek day) => _schedule[(int) day];

	public bool IsScheduledNow(DateTime now) {
		if (ScanNow)
			return true;

		var daySchedule = GetSchedule(now.DayOfWeek);
		if (daySchedule is not { } schedule || schedule > now.TimeOfDay)
			return false;

		// A scan is due only if the last scan was on an earlier date, or today before the
		// scheduled time. Example: with a 02:00 schedule and now at 03:00 the same day, a last
		// scan at 01:30 gives true and one at 02:10 gives false. No last scan at all counts as
		// due.
		if (LastScan is { } lastScan && !(lastScan.Date < now.Date || (lastScan.Date == now.Date && lastScan.TimeOfDay < schedule)))
			return false;

		return true;
	}
}
