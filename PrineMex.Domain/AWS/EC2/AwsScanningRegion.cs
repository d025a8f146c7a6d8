/*
 * Ties a region to a scan schedule and decides whether that region is due for a scan. IsScanNow
 * combines the Enabled flag, the ScanNow override and the last scan time, and hands the timing
 * question to the linked ScanSchedule. Clone copies the record and calls Clone on the linked
 * region and schedule.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using PrineMex.Utilities;

namespace PrineMex.Domain.AWS.EC2
{
	[ComVisible(false)]
	public class AwsScanningRegion : IEntity, IClonable<AwsScanningRegion>
	{
		public int Id { get; set; }

		public int RegionId { get; set; }

		public AwsRegion Region { get; set; }

		public int ScheduleId { get; set; }

		public ScanSchedule Schedule { get; set; }
		public bool Enabled { get; set; }

		public DateTime? Lastscanned { get; set; }

		public bool? ScanNow { get; set; }

		public string Description { get; set; }

		public string ErrorText { get; set; }

		public string Servername { get; set; }

		public DateTime? LastUpdate { get; set; }

		public AwsScanningRegion()
		{
			// Zero ticks is DateTime.MinValue, so LastUpdate starts with a value rather than null.
			LastUpdate = new DateTime(0);
		}

		/// <summary>
		/// Region and Schedule must be set, because both are cloned through member calls and a null
		/// one throws NullReferenceException.
		/// </summary>
		public AwsScanningRegion Clone()
		{
			var copy = new AwsScanningRegion
			{
				Id = Id,
				RegionId = RegionId,
				Region = Region.Clone(),
				ScheduleId = ScheduleId,
				Schedule = Schedule.Clone(),
				Enabled = Enabled,
				Lastscanned = Lastscanned,
				ScanNow = ScanNow,
				Description = Description,
				ErrorText = ErrorText,
				Servername = Servername,
				LastUpdate = LastUpdate
			};
			return copy;
		}

		public bool IsScanNow()
		{
			bool scanNow;
			// A disabled region is never due, whatever ScanNow or the schedule say.
			if (!Enabled)
			{
				scanNow = false;
			}
			else
			{
				// The schedule decides only when a previous scan exists and ScanNow is null or
				// false. For example, Enabled with Lastscanned null gives true, and Enabled with
				// ScanNow true gives true even right after a scan.
				if((Lastscanned.HasValue && (!ScanNow.HasValue || !ScanNow.Value)))
				{
					scanNow = Schedule.IsScheduledNow(Lastscanned);
				}
				else
				{
					scanNow = true;
				}
			}

			return scanNow;
		}
	}
}
