/*
 * Turns schedule options read from the command line into ScheduleSettings objects.
 * ScheduleDefinition builds one set of CommandParameter objects per schedule type, can register
 * them with a command handler, and reports whether any of them was given. ApplySchedules takes the
 * filled definitions and applies an optional hours:minutes stop limit to all of them. It then
 * either converts each definition alone or, when a second schedule exists, checks the default and
 * force-full pair and copies the start date and time from the default into the full one before
 * converting it. ParseScheduleParameters maps a single definition onto its Settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using App.Strings;
using TorbeRo.Backup.CommandLine;
using TorbeRo.Base.Schedule;


public static class ScheduleApplier {

	/// <summary>
	/// Returns false after printing an error for bad user input, and throws when the dictionary
	/// lacks the entries the two-schedule path needs. It returns true only after every definition
	/// it handles converts. backupId carries the stop limit.
	/// </summary>
	public static bool ApplySchedules( Dictionary<TypeScheduleParameters, ScheduleDefinition> controller,
									   CommandParameter backupId,
									   bool hasOtherSchedule ) {

		bool retval = true;
		int hours = 0, mins = 0;

		if( backupId != null && backupId.HasValue ) {
			// Only the first two parts are read, e.g. "2:30" gives a StopAfter of 2:30:00. Minutes
			// above 59 carry over, so "1:90" also gives 2:30:00. "2" alone fails the part count.
			string[] parts = backupId.Value.Split( new char[] { ':' } );

			if( parts.Count() < 2 ) {
				ConsoleWriter.Error( StringTable.Text29(), new string[0] );
				return false;
			}

			if( !Int32.TryParse( parts[0], out hours ) ) {
				ConsoleWriter.Error( StringTable.Text29(), new string[0] );
				return false;
			}

			if( !Int32.TryParse( parts[1], out mins ) ) {
				ConsoleWriter.Error( StringTable.Text29(), new string[0] );
				return false;
			}

			foreach( ScheduleDefinition s in controller.Values ) {
				if( backupId != null && backupId.HasValue ) {
					s.Settings.StopAfter = new TimeSpan( hours, mins, 0 );
				}
			}
		}

		if( hasOtherSchedule ) {
			// The paired path needs exactly two entries, the default and the force-full one.
			if( controller.Count != 2 ) {
				throw new ArgumentException( StringTable.Text30() );
			}

			foreach( ScheduleDefinition ssc in controller.Values ) {
				// Real-time recurrences cannot be combined with a second schedule, so either value
				// fails the whole call.
				if( SizeFormatter2.IsAnyOf( ssc.Recurrence.Value, new object[] { StringTable.Text31(), StringTable.Text32() } ) ) {
					ConsoleWriter.Error( new PlanItemStateException( String.Format( StringTable.Text33(), ssc.Recurrence.Name ) ) );
					return false;
				}

				// The daily value is rewritten to the weekly one, which ParseScheduleParameters
				// maps to RecurType.Weekly. With no week days given, that covers all seven days.
				if( ssc.Recurrence.HasValue && ssc.Recurrence.Value == StringTable.Text34() ) {
					ssc.Recurrence.Value = StringTable.Text35();
				}
			}

			ScheduleDefinition incrController;

			if( !controller.TryGetValue( TypeScheduleParameters.Default, out incrController ) ) {
				throw new ArgumentNullException( StringTable.Text36() );
			}

			// The default schedule is converted first because the full one copies its start date,
			// hour and minutes below.
			retval = ParseScheduleParameters( incrController );

			// EnableTaskSchedule is called with no full settings before the result is checked, so
			// it runs even when conversion failed.
			ScheduleStorage.EnableTaskSchedule( hasOtherSchedule, incrController.Settings, null );

			if( !retval ) {
				return retval;
			}

			ScheduleDefinition fullController;

			if( !controller.TryGetValue( TypeScheduleParameters.ForceFull, out fullController ) ) {
				throw new ArgumentNullException( StringTable.Text37() );
			}

			// The full settings have not yet been converted here, so this tests the Enabled value
			// they already had. A full schedule without an enabled default is rejected.
			if( !incrController.Settings.Enabled && fullController.Settings.Enabled ) {
				ScheduleStorage.EnableTaskSchedule( hasOtherSchedule, incrController.Settings, fullController.Settings );
				ConsoleWriter.Error( StringTable.Text38(), new string[0] );
				return false;
			}

			// The full schedule is handled when it is already enabled or when any of its own
			// options was given.
			if( fullController.Settings.Enabled ||
				fullController.HasValue ) {

				fullController.StartDate.HasValue = incrController.StartDate.HasValue;
				if( fullController.StartDate.HasValue ) {
					fullController.StartDate.Value = incrController.StartDate.Value;
				}

				if( incrController.Settings.Enabled ) {
					fullController.Once.HasValue = incrController.Once.HasValue;
					if( fullController.Once.HasValue ) {
						// The time comes from the default's converted Settings, so a default once
						// time of 14:05 becomes "14:05:00" for the full schedule.
						TimeSpan ts = new TimeSpan( incrController.Settings.Hour, incrController.Settings.Minutes, 0 );
						fullController.Once.Value = ts.ToString();
					}
					else if( incrController.RepeatUnit.HasValue || incrController.RepeatPeriod.HasValue ) {
						fullController.Once.HasValue = true;
						fullController.Once.Value = new TimeSpan( 0, 0, 0 ).ToString();
					}
				}
				else {
					// With the default disabled, the full schedule keeps no fixed time.
					fullController.Once.HasValue = false;
				}

				retval = ParseScheduleParameters( fullController );
				ScheduleStorage.EnableTaskSchedule( hasOtherSchedule, incrController.Settings, fullController.Settings );

				if( !retval ) {
					return retval;
				}
			}
		}
		else {
			// Without a second schedule, each definition is converted alone and the first failure
			// stops the loop.
			foreach( ScheduleDefinition s in controller.Values ) {
				retval = ParseScheduleParameters( s );
				if( !retval ) {
					return retval;
				}
			}
		}

		return true;
	}


	/// <summary>
	/// Writes one definition's values into its Settings and sets Enabled when a schedule was given.
	/// A rejected value returns false after a console error, and fields already written stay as
	/// they are.
	/// </summary>
	private static bool ParseScheduleParameters( ScheduleDefinition scheduleParameters ) {

		if( scheduleParameters.Settings == null ) {
			throw new ArgumentException( StringTable.Text39() );
		}

		ScheduleSettings item = scheduleParameters.Settings;

		if( scheduleParameters.Recurrence.HasValue ) {
			// A fixed time of day disables repetition within the day; only hour and minute are
			// kept and seconds are zeroed.
			if( scheduleParameters.Once.HasValue ) {
				item.DailyRecurrence = false;
				DateTime dt = scheduleParameters.Once.TimeValue();
				item.Hour = dt.Hour;
				item.Minutes = dt.Minute;
				item.Seconds = 0;
			}
			else if( !( scheduleParameters.RepeatUnit.HasValue ) &&
					 ( scheduleParameters.Recurrence.Value != StringTable.Text32() ) &&
					 ( scheduleParameters.Recurrence.Value != StringTable.Text31() ) ) {
				// Apart from the two real-time values, a recurrence needs either a fixed time or a
				// repeat unit.
				ConsoleWriter.Error( StringTable.Text33(), new string[] { scheduleParameters.Once.Name } );
				return false;
			}

			// Repetition within the day applies only when no fixed time is set.
			if( !scheduleParameters.Once.HasValue && scheduleParameters.RepeatUnit.HasValue ) {

				if( scheduleParameters.RepeatPeriod.HasValue ) {
					string unit = scheduleParameters.RepeatUnit.Value;
					// The first unit is scaled by 60, so a period of 2 is stored as 120; the
					// second unit is stored as given, and any other unit is rejected.
					if( unit == StringTable.Text40() ) {
						item.DailyRecurrencePeriod = 60 * scheduleParameters.RepeatPeriod.MinValue();
					}
					else if( unit == StringTable.Text41() ) {
						int temp = scheduleParameters.RepeatPeriod.MinValue();
						item.DailyRecurrencePeriod = temp;
					}
					else {
						ConsoleWriter.Error( StringTable.Text42(), new string[] { scheduleParameters.RepeatPeriod.Name } );
						return false;
					}

					item.DailyRecurrence = true;
				}
				else {
					item.DailyRecurrence = false;
				}

				// A zero period would repeat without pause, so it is refused.
				if( item.DailyRecurrence && item.DailyRecurrencePeriod == 0 ) {
					ConsoleWriter.Error( StringTable.Text43(), new string[0] );
					return false;
				}

				// The default window is the whole day, 00:00 to 23:59:59. FromTime alone makes the
				// window start and end at that time, and TillTime then sets the end.
				// TimeSpan.Parse throws on malformed text, and nothing here catches it.
				TimeSpan daySpent_1 = new TimeSpan( 0, 0, 0, 0 );
				TimeSpan daySpent_2 = new TimeSpan( 0, 23, 59, 59 );

				if( scheduleParameters.FromTime.HasValue ) {
					daySpent_1 = TimeSpan.Parse( scheduleParameters.FromTime.Value );
					daySpent_2 = daySpent_1;
				}

				if( scheduleParameters.TillTime.HasValue ) {
					daySpent_2 = TimeSpan.Parse( scheduleParameters.TillTime.Value );
				}

				// Only hours and minutes are stored, e.g. "08:15:40" gives 8 and 15.
				item.DailyFromHour = daySpent_1.Hours;
				item.DailyFromMinutes = daySpent_1.Minutes;
				item.DailyTillHour = daySpent_2.Hours;
				item.DailyTillMinutes = daySpent_2.Minutes;
			}

			string recurrence = scheduleParameters.Recurrence.Value;

			// Each known recurrence value selects a RecurType; any other value leaves RecurType as
			// it was.
			if( recurrence == StringTable.Text34() ) {
				item.RecurType = RecurType.Daily;
			}
			else if( recurrence == StringTable.Text35() ) {
				item.RecurType = RecurType.Weekly;

				List<DayOfWeek> weekDays = new List<DayOfWeek>();
				if( scheduleParameters.WeekDays.HasValue ) {
					// Each day token is a substring test, so every token present adds its day
					// whatever the order or separator.
					if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text47() ) ) {
						weekDays.Add( DayOfWeek.Sunday );
					}
					if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text48() ) ) {
						weekDays.Add( DayOfWeek.Monday );
					}
					if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text49() ) ) {
						weekDays.Add( DayOfWeek.Tuesday );
					}
					if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text50() ) ) {
						weekDays.Add( DayOfWeek.Wednesday );
					}
					if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text51() ) ) {
						weekDays.Add( DayOfWeek.Thursday );
					}
					if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text52() ) ) {
						weekDays.Add( DayOfWeek.Friday );
					}
					if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text53() ) ) {
						weekDays.Add( DayOfWeek.Saturday );
					}
				}
				else {
					// With no days given, a weekly schedule runs on all seven days.
					weekDays.Add( DayOfWeek.Sunday );
					weekDays.Add( DayOfWeek.Monday );
					weekDays.Add( DayOfWeek.Tuesday );
					weekDays.Add( DayOfWeek.Wednesday );
					weekDays.Add( DayOfWeek.Thursday );
					weekDays.Add( DayOfWeek.Friday );
					weekDays.Add( DayOfWeek.Saturday );
				}

				item.WeekDays = weekDays;
			}
			else if( recurrence == StringTable.Text44() ) {
				item.RecurType = RecurType.Monthly;

				// Only one weekday is stored; when several tokens are present, the first match in
				// Sunday-to-Saturday order wins.
				if( scheduleParameters.WeekDays.HasValue ) {
					if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text47() ) ) {
						item.DayOfWeek = DayOfWeek.Sunday;
					}
					else if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text48() ) ) {
						item.DayOfWeek = DayOfWeek.Monday;
					}
					else if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text49() ) ) {
						item.DayOfWeek = DayOfWeek.Tuesday;
					}
					else if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text50() ) ) {
						item.DayOfWeek = DayOfWeek.Wednesday;
					}
					else if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text51() ) ) {
						item.DayOfWeek = DayOfWeek.Thursday;
					}
					else if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text52() ) ) {
						item.DayOfWeek = DayOfWeek.Friday;
					}
					else if( scheduleParameters.WeekDays.Value.Contains( StringTable.Text53() ) ) {
						item.DayOfWeek = DayOfWeek.Saturday;
					}
				}

				// Week numbers compare case-insensitively, and an unmatched value leaves
				// WeekNumber unchanged.
				if( scheduleParameters.WeekNumber.HasValue ) {
					if( scheduleParameters.WeekNumber.Value.Equals( StringTable.Text54(), StringComparison.InvariantCultureIgnoreCase ) ) {
						item.WeekNumber = WeekNumber.FirstWeek;
					}
					else if( scheduleParameters.WeekNumber.Value.Equals( StringTable.Text55(), StringComparison.InvariantCultureIgnoreCase ) ) {
						item.WeekNumber = WeekNumber.SecondWeek;
					}
					else if( scheduleParameters.WeekNumber.Value.Equals( StringTable.Text56(), StringComparison.InvariantCultureIgnoreCase ) ) {
						item.WeekNumber = WeekNumber.ThirdWeek;
					}
					else if( scheduleParameters.WeekNumber.Value.Equals( StringTable.Text57(), StringComparison.InvariantCultureIgnoreCase ) ) {
						item.WeekNumber = WeekNumber.FourthWeek;
					}
					else if( scheduleParameters.WeekNumber.Value.Equals( StringTable.Text58(), StringComparison.InvariantCultureIgnoreCase ) ) {
						item.WeekNumber = WeekNumber.FifthWeek;
					}
					else if( scheduleParameters.WeekNumber.Value.Equals( StringTable.Text59(), StringComparison.InvariantCultureIgnoreCase ) ) {
						item.WeekNumber = WeekNumber.LastWeek;
					}
				}
				if( scheduleParameters.DayOfMonth.HasValue ) {
					item.DayOfMonth = scheduleParameters.DayOfMonth.MinValue();
				}
			}
			else if( recurrence == StringTable.Text45() ) {
				item.RecurType = RecurType.Yearly;
			}
			else if( recurrence == StringTable.Text46() ) {
				item.RecurType = RecurType.DayOfMonth;

				// This recurrence cannot run without a day of the month.
				if( !scheduleParameters.DayOfMonth.HasValue ) {
					ConsoleWriter.Error( StringTable.Text60(), new string[0] );
					return false;
				}

				int tmp;
				// One keyword maps to day 1, and the other maps to Int32.MaxValue, which the range
				// check lets through.
				if( scheduleParameters.DayOfMonth.Value.ToLowerInvariant() == StringTable.Text61() ) {
					tmp = 1;
				}
				else if( scheduleParameters.DayOfMonth.Value.ToLowerInvariant() == StringTable.Text62() ) {
					tmp = Int32.MaxValue;
				}
				else {
					try {
						tmp = scheduleParameters.DayOfMonth.MinValue();
					}
					catch( Exception ) {
						ConsoleWriter.Error( StringTable.Text63(), new string[0] );
						return false;
					}
				}

				// Any other value must fall in 1 to 31, so 0 or 32 is rejected.
				if( tmp < 1 || tmp > 31 ) {
					if( tmp != Int32.MaxValue ) {
						ConsoleWriter.Error( StringTable.Text63(), new string[0] );
						return false;
					}
				}

				item.DayOfMonth = tmp;
			}
			else if( recurrence == StringTable.Text32() || recurrence == StringTable.Text31() ) {
				item.RecurType = RecurType.RealTime;
			}

			recurrence = scheduleParameters.Recurrence.Value;
			// Real-time schedules take no repeat count or start date; only the calendar-based ones
			// read them.
			if( recurrence == StringTable.Text34() ||
				recurrence == StringTable.Text35() ||
				recurrence == StringTable.Text44() ||
				recurrence == StringTable.Text45() ||
				recurrence == StringTable.Text46() ) {
				if( scheduleParameters.RepeatEvery.HasValue ) {
					int timesValue;
					try {
						timesValue = scheduleParameters.RepeatEvery.MinValue();
					}
					catch( Exception ) {
						ConsoleWriter.Error( StringTable.Text64(), new string[0] );
						return false;
					}

					// The repeat count must be from 1 to 31; parse failures and out-of-range
					// values print the same error.
					if( timesValue < 1 || timesValue > 31 ) {
						ConsoleWriter.Error( StringTable.Text64(), new string[0] );
						return false;
					}

					item.RepeatEvery = timesValue;
				}

				if( scheduleParameters.StartDate.HasValue ) {
					item.OnceDate = scheduleParameters.StartDate.TimeValue();
				}
			}
			// Enabled is set for every recurrence that reaches this point, including real-time.
			item.Enabled = true;
		}
		else {
			// With no recurrence, a given Once value makes a one-time run at that date; with
			// neither, the settings stay untouched and the call still returns true.
			if( scheduleParameters.Once.HasValue ) {
				item.RecurType = RecurType.Once;
				item.OnceDate = scheduleParameters.Once.TimeValue();
				item.Enabled = true;
			}
		}
		return true;
	}
}


/// <summary>
/// Holds the eleven command-line options that describe one schedule of a given type, together with
/// the ScheduleSettings they are converted into.
/// </summary>
public class ScheduleDefinition {

	protected bool WithSubItems;

	/// <summary>
	/// Stays null unless the constructor was asked for sub-items.
	/// </summary>
	private List<CommandParameter> d_subItems;

	/// <summary>
	/// ParameterType must be set before InitializeItems, which picks names from it, and the
	/// sub-items need the options already created.
	/// </summary>
	public ScheduleDefinition( TypeScheduleParameters type, bool withSubItems ) {
		this.WithSubItems = withSubItems;
		ParameterType = type;
		InitializeItems();

		if( withSubItems ) {
			InitializeSubItems();
		}
	}

	public CommandParameter Recurrence {
		get;
		set;
	}
	public CommandParameter Once {
		get;
		set;
	}
	public CommandParameter DayOfMonth {
		get;
		set;
	}
	public CommandParameter WeekDays {
		get;
		set;
	}
	public CommandParameter WeekNumber {
		get;
		set;
	}
	public CommandParameter FromTime {
		get;
		set;
	}
	public CommandParameter TillTime {
		get;
		set;
	}
	public CommandParameter RepeatUnit {
		get;
		set;
	}
	public CommandParameter RepeatPeriod {
		get;
		set;
	}
	public CommandParameter RepeatEvery {
		get;
		set;
	}
	public CommandParameter StartDate {
		get;
		set;
	}
	public TypeScheduleParameters ParameterType {
		get;
		protected set;
	}
	public ScheduleSettings Settings {
		get;
		set;
	}

	/// <summary>
	/// Registers all eleven options in a fixed order; a null handler is ignored.
	/// </summary>
	public void CopyTo( ICommandHandler handler ) {
		if( handler == null ) {
			return;
		}

		handler.AddParameter( Recurrence );
		handler.AddParameter( Once );
		handler.AddParameter( DayOfMonth );
		handler.AddParameter( WeekDays );
		handler.AddParameter( WeekNumber );
		handler.AddParameter( FromTime );
		handler.AddParameter( TillTime );
		handler.AddParameter( RepeatUnit );
		handler.AddParameter( RepeatPeriod );
		handler.AddParameter( RepeatEvery );
		handler.AddParameter( StartDate );
	}

	/// <summary>
	/// True when any of the eleven options is present and has a value. ApplySchedules uses it to
	/// decide whether the full schedule was asked for.
	/// </summary>
	public bool HasValue {
		get {
			return ( ( ( this.Recurrence != null ) && this.Recurrence.HasValue ) ||
					 ( ( this.Once != null ) && this.Once.HasValue ) ||
					 ( ( this.DayOfMonth != null ) && this.DayOfMonth.HasValue ) ||
					 ( ( this.WeekDays != null ) && this.WeekDays.HasValue ) ||
					 ( ( this.WeekNumber != null ) && this.WeekNumber.HasValue ) ||
					 ( ( this.FromTime != null ) && this.FromTime.HasValue ) ||
					 ( ( this.TillTime != null ) && this.TillTime.HasValue ) ||
					 ( ( this.RepeatUnit != null ) && this.RepeatUnit.HasValue ) ||
					 ( ( this.RepeatPeriod != null ) && this.RepeatPeriod.HasValue ) ||
					 ( ( this.RepeatEvery != null ) && this.RepeatEvery.HasValue ) ||
					 ( ( this.StartDate != null ) && this.StartDate.HasValue ) );
		}
	}

	/// <summary>
	/// Returns null when the definition was built without sub-items.
	/// </summary>
	public List<CommandParameter> GetSubItems() {
		return d_subItems;
	}

	/// <summary>
	/// Each option name is a template formatted with the type name, so the default, ForceFull, Diff
	/// and TLog sets get distinct names. The default type has an empty name and an extended
	/// recurrence default.
	/// </summary>
	protected void InitializeItems() {
		string description;
		string name;
		string recurrenceDefault = StringTable.Text65();

		switch( ParameterType ) {
			case TypeScheduleParameters.ForceFull: {
					description = StringTable.Text66();
					name = ParameterType.ToString();
					break;
				}
			case TypeScheduleParameters.Diff:
			case TypeScheduleParameters.TLog: {
					description = string.Empty;
					name = ParameterType.ToString();
					break;
				}
			default: {
					description = string.Empty;
					name = string.Empty;
					recurrenceDefault += StringTable.Text67();
					break;
				}
		}

		this.Recurrence = new CommandParameter( string.Format( StringTable.Text68(), name ),
												string.Format( StringTable.Text69(), description ),
												recurrenceDefault
												);
		this.Once = new CommandParameter( string.Format( StringTable.Text70(), name ),
										  string.Format( StringTable.Text71(), description )
										  );
		// The example text uses the current date and time at construction.
		this.Once.SetExample( string.Format( StringTable.Text72(), description, name,
											 DateTime.Now.ToShortDateString() + StringTable.Text73() + DateTime.Now.ToShortTimeString(),
											 DateTime.Now.ToShortTimeString() ) );
		this.DayOfMonth = new CommandParameter( string.Format( StringTable.Text74(), name ),
												string.Format( StringTable.Text75(), description ) );
		this.WeekDays = new CommandParameter( string.Format( StringTable.Text76(), name ),
											  string.Format( StringTable.Text77(), description ) );
		this.WeekDays.SetExample( string.Format( StringTable.Text78(), description ) );
		this.WeekNumber = new CommandParameter( string.Format( StringTable.Text79(), name ),
												string.Format( StringTable.Text80(),
												   StringTable.Text54(), StringTable.Text55(), StringTable.Text56(), StringTable.Text57(), StringTable.Text58(), StringTable.Text59() ) );
		this.FromTime = new CommandParameter( string.Format( StringTable.Text81(), name ),
											  string.Format( StringTable.Text82(), description ) );
		this.TillTime = new CommandParameter( string.Format( StringTable.Text83(), name ),
											  string.Format( StringTable.Text84(), description ) );
		this.RepeatUnit = new CommandParameter( string.Format( StringTable.Text85(), name ),
												string.Format( StringTable.Text86(), description ),
												StringTable.Text87() );
		this.RepeatPeriod = new CommandParameter( string.Format( StringTable.Text88(), name ),
												  string.Format( StringTable.Text89(), description ) );
		this.RepeatEvery = new CommandParameter( string.Format( StringTable.Text90(), name ),
												 string.Format( StringTable.Text91(), description ),
												 StringTable.Text92() );
		this.StartDate = new CommandParameter( string.Format( StringTable.Text93(), name ),
											   string.Format( StringTable.Text94(), description ) );
	}

	/// <summary>
	/// Recommended to call only after main parameters (in InitializeItems) have been initialized.
	/// </summary>
	protected void InitializeSubItems() {
		// Diff and TLog cannot have sub-items, so asking for them throws.
		if( ParameterType == TypeScheduleParameters.Diff || ParameterType == TypeScheduleParameters.TLog ) {
			throw new NotSupportedException( string.Format( StringTable.Text95(), ParameterType ) );
		}

		if( d_subItems == null ) {
			d_subItems = new List<CommandParameter>();
		}

		// Recurrence gets a group for every type that reaches here. Only ForceFull adds sub-items,
		// so the default type ends with an empty list.
		Recurrence.SetGroup( StringTable.Text96() );

		// For ForceFull, six options share one group and are also listed as sub-items.
		if( ParameterType == TypeScheduleParameters.ForceFull ) {
			Once.SetGroup( StringTable.Text97() );
			d_subItems.Add( Once );

			RepeatPeriod.SetGroup( StringTable.Text97() );
			d_subItems.Add( RepeatPeriod );

			WeekNumber.SetGroup( StringTable.Text97() );
			d_subItems.Add( WeekNumber );

			FromTime.SetGroup( StringTable.Text97() );
			d_subItems.Add( FromTime );

			TillTime.SetGroup( StringTable.Text97() );
			d_subItems.Add( TillTime );

			RepeatUnit.SetGroup( StringTable.Text97() );
			d_subItems.Add( RepeatUnit );
		}
	}
}
