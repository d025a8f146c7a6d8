/*
 * Builds a Recurrence from its element in one pass. Each child is looked up by name in a static
 * table and dispatched to the cached reader for that kind, which works on a ReadSubtree view of
 * the child. Indexes 0 to 5 produce the repeat pattern, assigned to Pattern. Indexes 6 to 8
 * produce the end rule, assigned to Range. Names missing from the table are skipped. When several
 * pattern elements appear, the last one read replaces the earlier ones, and the same holds for
 * ranges.
 */
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	internal class RecurrenceReader : XmlObjectReader<Recurrence>
	{
		/// <summary>
		/// A static table shared by every RecurrenceReader instance. It is built on the first
		/// element node seen, not in the constructor.
		/// </summary>
		private static Dictionary<string, int> elementIndexes;

		private RelativeMonthlyRecurrenceReader relativeMonthlyReader;

		private AbsoluteMonthlyRecurrenceReader absoluteMonthlyReader;

		private WeeklyRecurrenceReader weeklyReader;

		private AbsoluteYearlyRecurrenceReader absoluteYearlyReader;

		private DailyRecurrenceReader dailyReader;

		private RelativeYearlyRecurrenceReader relativeYearlyReader;

		private NumberedRecurrenceReader numberedReader;

		private EndDateRecurrenceReader endDateReader;

		private NoEndRecurrenceReader noEndReader;

		public RecurrenceReader(string name)
			: base(name)
		{
		}

		public static RecurrenceReader GetReader(string name)
		{
			RecurrenceReader instance = XmlReaderCache.Find<RecurrenceReader>(name);
			if (instance == null)
			{
				instance = new RecurrenceReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, Recurrence recurrence)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool more;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string localName = reader.LocalName;
					if (localName != null)
					{
						if (elementIndexes == null)
						{
							// The capacity of 9 matches the nine entries. The numbers only pick a
							// switch case: for example, "DailyRecurrence" maps to 4, which selects
							// DailyRecurrenceReader. Lookup uses the default ordinal comparer, so
							// the names must match exactly, letter case included.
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
						// TryGetValue returns false for unknown names, and such elements go to the
						// advance step untouched.
						if (elementIndexes.TryGetValue(localName, out value))
						{
							switch (value)
							{
							case 0:
								// Each case follows the same three steps: fetch the cached reader
								// under the element's name, read the subtree, then give the same
								// name to SkipToEndElement.
								relativeMonthlyReader = RelativeMonthlyRecurrenceReader.GetReader("RelativeMonthlyRecurrence");
								recurrence.Pattern = relativeMonthlyReader.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "RelativeMonthlyRecurrence");
								break;
							case 1:
								absoluteMonthlyReader = AbsoluteMonthlyRecurrenceReader.GetReader("AbsoluteMonthlyRecurrence");
								recurrence.Pattern = absoluteMonthlyReader.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "AbsoluteMonthlyRecurrence");
								break;
							case 2:
								weeklyReader = WeeklyRecurrenceReader.GetReader("WeeklyRecurrence");
								recurrence.Pattern = weeklyReader.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "WeeklyRecurrence");
								break;
							case 3:
								absoluteYearlyReader = AbsoluteYearlyRecurrenceReader.GetReader("AbsoluteYearlyRecurrence");
								recurrence.Pattern = absoluteYearlyReader.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "AbsoluteYearlyRecurrence");
								break;
							case 4:
								dailyReader = DailyRecurrenceReader.GetReader("DailyRecurrence");
								recurrence.Pattern = dailyReader.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "DailyRecurrence");
								break;
							case 5:
								relativeYearlyReader = RelativeYearlyRecurrenceReader.GetReader("RelativeYearlyRecurrence");
								recurrence.Pattern = relativeYearlyReader.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "RelativeYearlyRecurrence");
								break;
							case 6:
								numberedReader = NumberedRecurrenceReader.GetReader("NumberedRecurrence");
								// The range cases write Range instead of Pattern, so a pattern
								// element and a range element can both land on the same
								// Recurrence.
								recurrence.Range = numberedReader.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "NumberedRecurrence");
								break;
							case 7:
								endDateReader = EndDateRecurrenceReader.GetReader("EndDateRecurrence");
								recurrence.Range = endDateReader.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "EndDateRecurrence");
								break;
							case 8:
								noEndReader = NoEndRecurrenceReader.GetReader("NoEndRecurrence");
								recurrence.Range = noEndReader.Read(reader.ReadSubtree());
								SkipToEndElement(reader, "NoEndRecurrence");
								break;
							}
						}
					}
				}
				// Advance runs only when NeedsAdvance asks for it. HasMoreNodes then decides
				// whether another child is examined.
				if (NeedsAdvance)
				{
					Advance(reader);
				}
				more = HasMoreNodes(reader);
			}
			while (more);
		}
	}
}
