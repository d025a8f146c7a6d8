using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a recurrence: one pattern child fills the pattern field and one range child fills the
	/// range field.
	/// </summary>
	internal class RecurrenceReader : BE<MWY>
	{
		/// <summary>
		/// Name-to-case table shared by all instances, built lazily on first use.
		/// </summary>
		private static Dictionary<string, int> elementIndexes;

		private RelativeMonthlyRecurrenceReader relativeMonthlyReader;

		private AbsoluteMonthlyRecurrenceReader absoluteMonthlyReader;

		private WeeklyRecurrenceReader weeklyReader;

		private AbsoluteYearlyRecurrenceReader absoluteYearlyReader;

		private DailyRecurrenceReader dailyReader;

		private RelativeYearlyRecurrenceReader relativeYearlyReader;

		private CI numberedReader;

		private DI endDateReader;

		private WI noEndReader;

		public RecurrenceReader(string name)
			: base(name)
		{
		}

		public static RecurrenceReader UE(string name)
		{
			RecurrenceReader instance = ZE.R<RecurrenceReader>(name);
			if (instance == null)
			{
				instance = new RecurrenceReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, MWY recurrence)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						// Lazy set-up without a lock; two threads starting together may each build
						// the table, and both tables hold the same entries.
						if (elementIndexes == null)
						{
							elementIndexes = new Dictionary<string, int>(9)
							{
								{ "RelativeMonthlyRecurrence", 0 },
								{ "AbsoluteMonthlyRecurrence", 1 },
								{ "WeeklyRecurrence", 2 },
								{ "AbsoluteYearlyRecurrence", 3 },
								{ "DailyRecurrence", 4 },
								{ "RelativeYearlyRecurrence", 5 },
								{ "NumberedRecurrence", 6 },
								{ "EndDateRecurrence", 7 },
								{ "NoEndRecurrence", 8 }
							};
						}
						int value;
						// Unknown names fail the lookup and are skipped.
						if (elementIndexes.TryGetValue(localName, out value))
						{
							switch (value)
							{
							// Cases 0 to 5 all write the same pattern field, so when several
							// patterns appear only the last is kept.
							case 0:
								relativeMonthlyReader = RelativeMonthlyRecurrenceReader.UE("RelativeMonthlyRecurrence");
								recurrence.D = relativeMonthlyReader.WE(reader.ReadSubtree());
								TE(reader, "RelativeMonthlyRecurrence");
								break;
							case 1:
								absoluteMonthlyReader = AbsoluteMonthlyRecurrenceReader.UE("AbsoluteMonthlyRecurrence");
								recurrence.D = absoluteMonthlyReader.WE(reader.ReadSubtree());
								TE(reader, "AbsoluteMonthlyRecurrence");
								break;
							case 2:
								weeklyReader = WeeklyRecurrenceReader.UE("WeeklyRecurrence");
								recurrence.D = weeklyReader.WE(reader.ReadSubtree());
								TE(reader, "WeeklyRecurrence");
								break;
							case 3:
								absoluteYearlyReader = AbsoluteYearlyRecurrenceReader.UE("AbsoluteYearlyRecurrence");
								recurrence.D = absoluteYearlyReader.WE(reader.ReadSubtree());
								TE(reader, "AbsoluteYearlyRecurrence");
								break;
							case 4:
								dailyReader = DailyRecurrenceReader.UE("DailyRecurrence");
								recurrence.D = dailyReader.WE(reader.ReadSubtree());
								TE(reader, "DailyRecurrence");
								break;
							case 5:
								relativeYearlyReader = RelativeYearlyRecurrenceReader.UE("RelativeYearlyRecurrence");
								recurrence.D = relativeYearlyReader.WE(reader.ReadSubtree());
								TE(reader, "RelativeYearlyRecurrence");
								break;
							// Cases 6 to 8 share the range field: a count, an end date, or no end.
							case 6:
								numberedReader = CI.UE("NumberedRecurrence");
								recurrence.C = numberedReader.WE(reader.ReadSubtree());
								TE(reader, "NumberedRecurrence");
								break;
							case 7:
								endDateReader = DI.UE("EndDateRecurrence");
								recurrence.C = endDateReader.WE(reader.ReadSubtree());
								TE(reader, "EndDateRecurrence");
								break;
							case 8:
								noEndReader = WI.UE("NoEndRecurrence");
								recurrence.C = noEndReader.WE(reader.ReadSubtree());
								TE(reader, "NoEndRecurrence");
								break;
							}
						}
					}
				}
				if (YE)
				{
					AE(reader);
				}
				more = RE(reader);
			}
			while (more);
		}
	}
}
