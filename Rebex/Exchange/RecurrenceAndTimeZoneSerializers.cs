/*
 * Turns recurrence, occurrence, time zone, transition and annotated postal address objects into
 * XML elements through a family of small writers. Each writer here has a GetInstance that looks it
 * up in XmlWriterCache under namespace, slash and element name, and builds and registers it on a
 * miss. Every Write opens its own element only when ElementName is non-null and closes it under
 * the same test, so a writer built with a null name writes its fields straight into whatever
 * element the caller has open. Derived writers use this to chain: the constructor fetches a
 * null-named base writer, and Write calls it before adding its own fields, so base fields come
 * first. Polymorphic members such as Recurrence.Pattern, Recurrence.Range, TimeChange.C and group
 * transitions are dispatched by exact runtime type, and a type with no matching branch writes
 * nothing.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a Recurrence as an optional wrapper holding at most one pattern element followed by
	/// at most one range element. The nine fields only keep the writer fetched most recently for
	/// each subtype. Each is reassigned inside Write right before use, so nothing carries over from
	/// one call to the next, and the fields work only as locals for the current call.
	/// </summary>
	internal class RecurrenceSerializer : XmlObjectWriter<Recurrence>
	{
		private RelativeMonthlyRecurrenceSerializer relativeMonthlySerializer;

		private AbsoluteMonthlyRecurrenceSerializer absoluteMonthlySerializer;

		private WeeklyRecurrenceSerializer weeklySerializer;

		private AbsoluteYearlyRecurrenceSerializer absoluteYearlySerializer;

		private DailyRecurrenceSerializer dailySerializer;

		private RelativeYearlyRecurrenceSerializer relativeYearlySerializer;

		private NumberedRecurrenceSerializer numberedSerializer;

		private EndDateRecurrenceSerializer endDateSerializer;

		private NoEndRecurrenceSerializer noEndSerializer;

		public RecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		/// <summary>
		/// Looks up the writer under namespace + "/" + elementName and creates it on a miss, so
		/// later calls with the same pair get the cached instance. A null elementName concatenates
		/// as an empty string, so the key becomes the namespace followed by a bare slash.
		/// </summary>
		public static RecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RecurrenceSerializer serializer = XmlWriterCache.Find<RecurrenceSerializer>(xmlNamespace + "/" + elementName);
			// On a cache miss the new instance is built and registered; two threads missing at
			// once may each build one, and whichever XmlWriterCache.Add keeps is what later calls see.
			if (serializer == null)
			{
				serializer = new RecurrenceSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// The value is dereferenced without a check, so passing a null Recurrence throws at the
		/// first Pattern access. Which children appear depends only on the runtime types of Pattern
		/// and Range.
		/// </summary>
		public override void Write(XmlWriter writer, Recurrence value)
		{
			// This test and the one before WriteEndElement must stay in step: opening without
			// closing, or closing without opening, would leave the caller's XmlWriter with
			// unbalanced elements.
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}


			// A null Pattern drops the pattern element and goes straight on to the range.
			if (value.Pattern != null)
			{
				// Matching compares the exact runtime type, so a subclass of one of these six
				// types matches no branch and writes nothing. No branch tests the regenerating
				// pattern types either. Each branch fetches its writer under the fixed name of its
				// own element, so the child is named after the pattern type, not after this
				// writer's ElementName.
				if (value.Pattern.GetType() == typeof(RelativeMonthlyRecurrence))
				{
					relativeMonthlySerializer = RelativeMonthlyRecurrenceSerializer.GetInstance("RelativeMonthlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					relativeMonthlySerializer.Write(writer, (RelativeMonthlyRecurrence)value.Pattern);
				}
				if (value.Pattern.GetType() == typeof(AbsoluteMonthlyRecurrence))
				{
					absoluteMonthlySerializer = AbsoluteMonthlyRecurrenceSerializer.GetInstance("AbsoluteMonthlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					absoluteMonthlySerializer.Write(writer, (AbsoluteMonthlyRecurrence)value.Pattern);
				}
				if (value.Pattern.GetType() == typeof(WeeklyRecurrence))
				{
					weeklySerializer = WeeklyRecurrenceSerializer.GetInstance("WeeklyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					weeklySerializer.Write(writer, (WeeklyRecurrence)value.Pattern);
				}
				if (value.Pattern.GetType() == typeof(AbsoluteYearlyRecurrence))
				{
					absoluteYearlySerializer = AbsoluteYearlyRecurrenceSerializer.GetInstance("AbsoluteYearlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					absoluteYearlySerializer.Write(writer, (AbsoluteYearlyRecurrence)value.Pattern);
				}
				if (value.Pattern.GetType() == typeof(DailyRecurrence))
				{
					dailySerializer = DailyRecurrenceSerializer.GetInstance("DailyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					dailySerializer.Write(writer, (DailyRecurrence)value.Pattern);
				}
				if (value.Pattern.GetType() == typeof(RelativeYearlyRecurrence))
				{
					relativeYearlySerializer = RelativeYearlyRecurrenceSerializer.GetInstance("RelativeYearlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					relativeYearlySerializer.Write(writer, (RelativeYearlyRecurrence)value.Pattern);
				}
			}

			// The range comes after the pattern, so the children are in the order pattern, then
			// range. Swapping these two blocks changes the XML sequence. As with Pattern, the
			// exact runtime type picks the branch, and a null or unmatched range writes nothing.
			if (value.Range != null)
			{
				if (value.Range.GetType() == typeof(NumberedRecurrence))
				{
					numberedSerializer = NumberedRecurrenceSerializer.GetInstance("NumberedRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					numberedSerializer.Write(writer, (NumberedRecurrence)value.Range);
				}
				if (value.Range.GetType() == typeof(EndDateRecurrence))
				{
					endDateSerializer = EndDateRecurrenceSerializer.GetInstance("EndDateRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					endDateSerializer.Write(writer, (EndDateRecurrence)value.Range);
				}
				if (value.Range.GetType() == typeof(NoEndRecurrence))
				{
					noEndSerializer = NoEndRecurrenceSerializer.GetInstance("NoEndRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					noEndSerializer.Write(writer, (NoEndRecurrence)value.Range);
				}
			}
			// Closes only under the same condition as the opening test. A null-named instance
			// therefore leaves the caller's element open for the caller to close.
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Base of the pattern chain. Its Write adds no content, only the optional wrapper. Every
	/// writer here that uses it fetches it with a null name, so in this file it writes nothing at
	/// all.
	/// </summary>
	internal class RecurrencePatternBaseSerializer : XmlObjectWriter
	{
		public RecurrencePatternBaseSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		/// <summary>
		/// Key example: for a null elementName and namespace N the key is N followed by a slash.
		/// Every constructor in this file produces a key of this form for its base writer.
		/// </summary>
		public static RecurrencePatternBaseSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RecurrencePatternBaseSerializer serializer = XmlWriterCache.Find<RecurrencePatternBaseSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RecurrencePatternBaseSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// Never reads value, so a null value does not throw here; only the wrapper, if named, is
		/// written.
		/// </summary>
		public void Write(XmlWriter writer, RecurrencePatternBase value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writes the Interval field shared by the interval-based patterns. The absolute-monthly,
	/// daily, weekly, relative-monthly and regenerating-base writers fetch it with a null element
	/// name, so Interval appears directly inside their elements.
	/// </summary>
	internal class IntervalRecurrencePatternSerializer : XmlObjectWriter
	{
		private RecurrencePatternBaseSerializer baseSerializer;

		public IntervalRecurrencePatternSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// The base writer is fetched once, at construction, and reused by every Write of this
			// instance.
			baseSerializer = RecurrencePatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static IntervalRecurrencePatternSerializer GetInstance(string elementName, string xmlNamespace)
		{
			IntervalRecurrencePatternSerializer serializer = XmlWriterCache.Find<IntervalRecurrencePatternSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new IntervalRecurrencePatternSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// Chains to the pattern base first, then adds Interval. Because the base writes nothing,
		/// the only output besides the optional wrapper is the Interval element.
		/// </summary>
		public void Write(XmlWriter writer, IntervalRecurrencePatternBase value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// Example: a pattern with an interval of 2 gives one Interval child for the value 2,
			// in whatever form ValueWriter renders it.
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.Interval, "Interval", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Absolute monthly pattern: Interval from the chained interval writer, then DayOfMonth.
	/// </summary>
	internal class AbsoluteMonthlyRecurrenceSerializer : XmlObjectWriter<AbsoluteMonthlyRecurrence>
	{
		private IntervalRecurrencePatternSerializer baseSerializer;

		public AbsoluteMonthlyRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = IntervalRecurrencePatternSerializer.GetInstance(null, xmlNamespace);
		}

		public static AbsoluteMonthlyRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AbsoluteMonthlyRecurrenceSerializer serializer = XmlWriterCache.Find<AbsoluteMonthlyRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new AbsoluteMonthlyRecurrenceSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, AbsoluteMonthlyRecurrence value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// Calling the base writer before writing its own field is what puts Interval ahead of
			// DayOfMonth. Reordering these two lines reorders the children.
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.DayOfMonth, "DayOfMonth", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Unlike the monthly, weekly and daily writers, this one chains straight to
	/// RecurrencePatternBaseSerializer instead of the interval writer, so absolute yearly patterns
	/// get no Interval element.
	/// </summary>
	internal class AbsoluteYearlyRecurrenceSerializer : XmlObjectWriter<AbsoluteYearlyRecurrence>
	{
		private RecurrencePatternBaseSerializer baseSerializer;

		public AbsoluteYearlyRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RecurrencePatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static AbsoluteYearlyRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AbsoluteYearlyRecurrenceSerializer serializer = XmlWriterCache.Find<AbsoluteYearlyRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new AbsoluteYearlyRecurrenceSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, AbsoluteYearlyRecurrence value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// The base call writes nothing, so DayOfMonth then Month are the only children. For
			// example, a pattern on the 15th gives DayOfMonth with 15 followed by Month.
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.DayOfMonth, "DayOfMonth", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Month, "Month", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Relative yearly pattern writer. TimeChangeSerializer also uses it for recurring time
	/// changes. Like the absolute yearly writer, it skips Interval because its base is the plain
	/// pattern base.
	/// </summary>
	internal class RelativeYearlyRecurrenceSerializer : XmlObjectWriter<RelativeYearlyRecurrence>
	{
		private RecurrencePatternBaseSerializer baseSerializer;

		public RelativeYearlyRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RecurrencePatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static RelativeYearlyRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RelativeYearlyRecurrenceSerializer serializer = XmlWriterCache.Find<RelativeYearlyRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RelativeYearlyRecurrenceSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, RelativeYearlyRecurrence value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// Children come out as DaysOfWeek, DayOfWeekIndex and Month, in that order, with
			// nothing from the base writer before them.
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.DaysOfWeek, "DaysOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DayOfWeekIndex, "DayOfWeekIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Month, "Month", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// The daily pattern has no fields of its own, so its element holds only the Interval written
	/// by the chained writer.
	/// </summary>
	internal class DailyRecurrenceSerializer : XmlObjectWriter<DailyRecurrence>
	{
		private IntervalRecurrencePatternSerializer baseSerializer;

		public DailyRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = IntervalRecurrencePatternSerializer.GetInstance(null, xmlNamespace);
		}

		public static DailyRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			DailyRecurrenceSerializer serializer = XmlWriterCache.Find<DailyRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new DailyRecurrenceSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, DailyRecurrence value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Weekly pattern: Interval, then DaysOfWeek, then FirstDayOfWeek.
	/// </summary>
	internal class WeeklyRecurrenceSerializer : XmlObjectWriter<WeeklyRecurrence>
	{
		private IntervalRecurrencePatternSerializer baseSerializer;

		public WeeklyRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = IntervalRecurrencePatternSerializer.GetInstance(null, xmlNamespace);
		}

		public static WeeklyRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			WeeklyRecurrenceSerializer serializer = XmlWriterCache.Find<WeeklyRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new WeeklyRecurrenceSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, WeeklyRecurrence value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// Base first, so Interval leads. DaysOfWeek and FirstDayOfWeek follow in that fixed
			// order whatever their values.
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.DaysOfWeek, "DaysOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.FirstDayOfWeek, "FirstDayOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Relative monthly pattern: Interval, then DaysOfWeek and DayOfWeekIndex. It has the same two
	/// day fields as the relative yearly writer, but with Interval in front and no Month.
	/// </summary>
	internal class RelativeMonthlyRecurrenceSerializer : XmlObjectWriter<RelativeMonthlyRecurrence>
	{
		private IntervalRecurrencePatternSerializer baseSerializer;

		public RelativeMonthlyRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = IntervalRecurrencePatternSerializer.GetInstance(null, xmlNamespace);
		}

		public static RelativeMonthlyRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RelativeMonthlyRecurrenceSerializer serializer = XmlWriterCache.Find<RelativeMonthlyRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RelativeMonthlyRecurrenceSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, RelativeMonthlyRecurrence value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.DaysOfWeek, "DaysOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DayOfWeekIndex, "DayOfWeekIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Intermediate base for the four regenerating patterns. It chains to the interval writer, and
	/// each regenerating writer below adds no fields, so each writes just an Interval inside its
	/// own element. RecurrenceSerializer dispatches to none of them.
	/// </summary>
	internal class RegeneratingPatternBaseSerializer : XmlObjectWriter
	{
		private IntervalRecurrencePatternSerializer baseSerializer;

		public RegeneratingPatternBaseSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = IntervalRecurrencePatternSerializer.GetInstance(null, xmlNamespace);
		}

		public static RegeneratingPatternBaseSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RegeneratingPatternBaseSerializer serializer = XmlWriterCache.Find<RegeneratingPatternBaseSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RegeneratingPatternBaseSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public void Write(XmlWriter writer, RegeneratingPatternBase value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// The yearly, monthly, weekly and daily regenerating writers differ only in value type. Each
	/// opens its element, delegates to the null-named regenerating base and closes again.
	/// </summary>
	internal class YearlyRegeneratingPatternSerializer : XmlObjectWriter<YearlyRegeneratingPattern>
	{
		private RegeneratingPatternBaseSerializer baseSerializer;

		public YearlyRegeneratingPatternSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RegeneratingPatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static YearlyRegeneratingPatternSerializer GetInstance(string elementName, string xmlNamespace)
		{
			YearlyRegeneratingPatternSerializer serializer = XmlWriterCache.Find<YearlyRegeneratingPatternSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new YearlyRegeneratingPatternSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, YearlyRegeneratingPattern value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// Goes through two null-named layers, regenerating base then interval, so the only
			// child here is Interval.
			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Same shape as the yearly variant: the element wraps a single Interval.
	/// </summary>
	internal class MonthlyRegeneratingPatternSerializer : XmlObjectWriter<MonthlyRegeneratingPattern>
	{
		private RegeneratingPatternBaseSerializer baseSerializer;

		public MonthlyRegeneratingPatternSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RegeneratingPatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static MonthlyRegeneratingPatternSerializer GetInstance(string elementName, string xmlNamespace)
		{
			MonthlyRegeneratingPatternSerializer serializer = XmlWriterCache.Find<MonthlyRegeneratingPatternSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new MonthlyRegeneratingPatternSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, MonthlyRegeneratingPattern value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Same shape again; the output is the element wrapping one Interval.
	/// </summary>
	internal class WeeklyRegeneratingPatternSerializer : XmlObjectWriter<WeeklyRegeneratingPattern>
	{
		private RegeneratingPatternBaseSerializer baseSerializer;

		public WeeklyRegeneratingPatternSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RegeneratingPatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static WeeklyRegeneratingPatternSerializer GetInstance(string elementName, string xmlNamespace)
		{
			WeeklyRegeneratingPatternSerializer serializer = XmlWriterCache.Find<WeeklyRegeneratingPatternSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new WeeklyRegeneratingPatternSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, WeeklyRegeneratingPattern value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Same shape as the other regenerating writers: the element wraps one Interval.
	/// </summary>
	internal class DailyRegeneratingPatternSerializer : XmlObjectWriter<DailyRegeneratingPattern>
	{
		private RegeneratingPatternBaseSerializer baseSerializer;

		public DailyRegeneratingPatternSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RegeneratingPatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static DailyRegeneratingPatternSerializer GetInstance(string elementName, string xmlNamespace)
		{
			DailyRegeneratingPatternSerializer serializer = XmlWriterCache.Find<DailyRegeneratingPatternSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new DailyRegeneratingPatternSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, DailyRegeneratingPattern value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Base of the range chain. It writes StartDate, which therefore comes first in every element
	/// from the three range writers below.
	/// </summary>
	internal class RecurrenceRangeBaseSerializer : XmlObjectWriter
	{
		public RecurrenceRangeBaseSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static RecurrenceRangeBaseSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RecurrenceRangeBaseSerializer serializer = XmlWriterCache.Find<RecurrenceRangeBaseSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RecurrenceRangeBaseSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// Unlike the pattern base, this base writes a real field, so every range element contains
		/// StartDate even when the derived writer adds nothing.
		/// </summary>
		public void Write(XmlWriter writer, RecurrenceRangeBase value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// StartDate is passed to ValueWriter unconditionally; how an unset date is rendered is
			// decided there.
			ValueWriter.Write(writer, value.StartDate, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// End-date range: StartDate from the base, then EndDate.
	/// </summary>
	internal class EndDateRecurrenceSerializer : XmlObjectWriter<EndDateRecurrence>
	{
		private RecurrenceRangeBaseSerializer baseSerializer;

		public EndDateRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseSerializer = RecurrenceRangeBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static EndDateRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			EndDateRecurrenceSerializer serializer = XmlWriterCache.Find<EndDateRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new EndDateRecurrenceSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, EndDateRecurrence value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// The base call must stay first so that StartDate precedes EndDate.
			this.baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.EndDate, "EndDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Numbered range: StartDate, then NumberOfOccurrences. For example, a series of 10 occurrences
	/// gives StartDate followed by NumberOfOccurrences with 10.
	/// </summary>
	internal class NumberedRecurrenceSerializer : XmlObjectWriter<NumberedRecurrence>
	{
		private RecurrenceRangeBaseSerializer baseSerializer;

		public NumberedRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseSerializer = RecurrenceRangeBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static NumberedRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			NumberedRecurrenceSerializer serializer = XmlWriterCache.Find<NumberedRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new NumberedRecurrenceSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, NumberedRecurrence value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.NumberOfOccurrences, "NumberOfOccurrences", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// The no-end range has no fields of its own, so its element holds only StartDate, the same
	/// content the base writes.
	/// </summary>
	internal class NoEndRecurrenceSerializer : XmlObjectWriter<NoEndRecurrence>
	{
		private RecurrenceRangeBaseSerializer baseSerializer;

		public NoEndRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RecurrenceRangeBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static NoEndRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			NoEndRecurrenceSerializer serializer = XmlWriterCache.Find<NoEndRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new NoEndRecurrenceSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, NoEndRecurrence value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writes one occurrence: an optional ItemId, then Start, End and OriginalStart. The ItemId
	/// child comes from ItemIdXmlWriter.GetWriter rather than from a GetInstance in this file. The
	/// field holding that writer is reassigned on each call that has an ItemId.
	/// </summary>
	internal class OccurrenceInfoSerializer : XmlObjectWriter<OccurrenceInfo>
	{
		private ItemIdXmlWriter itemIdSerializer;

		public OccurrenceInfoSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static OccurrenceInfoSerializer GetInstance(string elementName, string xmlNamespace)
		{
			OccurrenceInfoSerializer serializer = XmlWriterCache.Find<OccurrenceInfoSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new OccurrenceInfoSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// The output order is ItemId, Start, End, OriginalStart. Only the ItemId child depends on
		/// a null check.
		/// </summary>
		public override void Write(XmlWriter writer, OccurrenceInfo value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// A null ItemId drops the ItemId child. The three time fields below are passed to
			// ValueWriter either way.
			if (value.ItemId != null)
			{
				itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
				itemIdSerializer.Write(writer, value.ItemId);
			}

			ValueWriter.Write(writer, value.Start, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.End, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.OriginalStart, "OriginalStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// A deleted occurrence carries only Start, inside its optional wrapper.
	/// </summary>
	internal class DeletedOccurrenceSerializer : XmlObjectWriter<DeletedOccurrence>
	{
		public DeletedOccurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static DeletedOccurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			DeletedOccurrenceSerializer serializer = XmlWriterCache.Find<DeletedOccurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new DeletedOccurrenceSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, DeletedOccurrence value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			ValueWriter.Write(writer, value.Start, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writes a MeetingTimeZone: the TimeZoneName attribute, BaseOffset, then optional Standard and
	/// Daylight time changes. TimeChangeSerializer renders both time changes, each under its own
	/// element name.
	/// </summary>
	internal class TimeZoneSerializer : XmlObjectWriter<MeetingTimeZone>
	{
		private TimeChangeSerializer timeChangeSerializer;

		public TimeZoneSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static TimeZoneSerializer GetInstance(string elementName, string xmlNamespace)
		{
			TimeZoneSerializer serializer = XmlWriterCache.Find<TimeZoneSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new TimeZoneSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// The attribute is written right after the start element, before BaseOffset. With a null
		/// ElementName it would attach to the caller's open element instead.
		/// </summary>
		public override void Write(XmlWriter writer, MeetingTimeZone value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// The name goes through XmlValueKind.Attribute while BaseOffset uses XmlValueKind.Element; that argument is the only
			// thing that differs between the two calls.
			ValueWriter.Write(writer, value.TimeZoneName, "TimeZoneName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.BaseOffset, "BaseOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// Standard is written before Daylight. Both branches share one field, but GetInstance
			// is called with a different element name each time, so Standard and Daylight use
			// separate cached instances. After Write, the field holds whichever branch ran last.
			if (value.Standard != null)
			{
				timeChangeSerializer = TimeChangeSerializer.GetInstance("Standard", "http://schemas.microsoft.com/exchange/services/2006/types");
				timeChangeSerializer.Write(writer, value.Standard);
			}

			if (value.Daylight != null)
			{
				timeChangeSerializer = TimeChangeSerializer.GetInstance("Daylight", "http://schemas.microsoft.com/exchange/services/2006/types");
				timeChangeSerializer.Write(writer, value.Daylight);
			}

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writes one TimeChange: the TimeZoneName attribute, Offset, the change date in one of two
	/// forms, then Time.
	/// </summary>
	internal class TimeChangeSerializer : XmlObjectWriter<TimeChange>
	{
		private RelativeYearlyRecurrenceSerializer relativeYearlySerializer;

		public TimeChangeSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static TimeChangeSerializer GetInstance(string elementName, string xmlNamespace)
		{
			TimeChangeSerializer serializer = XmlWriterCache.Find<TimeChangeSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new TimeChangeSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, TimeChange value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// XmlWriter does not allow an attribute once child content has started, so
			// TimeZoneName must come ahead of Offset. With a null ElementName the attribute would
			// land on the caller's open element.
			ValueWriter.Write(writer, value.TimeZoneName, "TimeZoneName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.Offset, "Offset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// The exact-type test works on a boxed DateTime, which is written as an AbsoluteDate
			// element; a RelativeYearlyRecurrence gets its own element. Any other type, or null,
			// drops the date part, and Time is still written after it.
			if (value.C != null)
			{
				if (value.C.GetType() == typeof(DateTime))
				{
					ValueWriter.Write(writer, (DateTime)value.C, "AbsoluteDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				}
				if (value.C.GetType() == typeof(RelativeYearlyRecurrence))
				{
					// The name and namespace are the same as in RecurrenceSerializer's relative
					// yearly branch, so both calls look up the same cache key.
					relativeYearlySerializer = RelativeYearlyRecurrenceSerializer.GetInstance("RelativeYearlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					relativeYearlySerializer.Write(writer, (RelativeYearlyRecurrence)value.C);
				}
			}

			// Time is written last in every case, after whichever date form was chosen or none.
			ValueWriter.Write(writer, value.Time, "Time", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writes a TimeZoneDefinition: Id and Name attributes, then a Periods list, a
	/// TransitionsGroups list and a single Transitions element, each only when non-null.
	/// </summary>
	internal class TimeZoneDefinitionSerializer : XmlObjectWriter<TimeZoneDefinition>
	{
		private PeriodSerializer periodSerializer;
		private TransitionsGroupSerializer transitionsGroupSerializer;

		public TimeZoneDefinitionSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static TimeZoneDefinitionSerializer GetInstance(string elementName, string xmlNamespace)
		{
			TimeZoneDefinitionSerializer serializer = XmlWriterCache.Find<TimeZoneDefinitionSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new TimeZoneDefinitionSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// The children come out in the order Periods, TransitionsGroups, Transitions. Reordering
		/// the three blocks changes the XML sequence.
		/// </summary>
		public override void Write(XmlWriter writer, TimeZoneDefinition value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// Id and Name must stay ahead of the child lists, because XmlWriter cannot add
			// attributes after content has begun.
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (value.Periods != null)
			{
				// The wrapper uses the literal prefix "t" rather than XmlNamespacePrefixes.GetPrefix; it is written
				// whenever the list is non-null, so an empty list gives an empty Periods element.
				writer.WriteStartElement("t", "Periods", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (Period current in value.Periods)
				{
					// GetInstance is called again for each item. A null entry in Periods is passed
					// on to PeriodSerializer.Write, which reads value.Bias and so throws.
					periodSerializer = PeriodSerializer.GetInstance("Period", "http://schemas.microsoft.com/exchange/services/2006/types");
					periodSerializer.Write(writer, current);
				}
				writer.WriteEndElement();
			}
			// TransitionsGroups follows the same pattern as Periods: the literal prefix t, one
			// TransitionsGroup element per group, and an empty wrapper for an empty list.
			if (value.TransitionsGroups != null)
			{
				writer.WriteStartElement("t", "TransitionsGroups", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (TransitionsGroup current2 in value.TransitionsGroups)
				{
					transitionsGroupSerializer = TransitionsGroupSerializer.GetInstance("TransitionsGroup", "http://schemas.microsoft.com/exchange/services/2006/types");
					transitionsGroupSerializer.Write(writer, current2);
				}
				writer.WriteEndElement();
			}
			// Transitions is a single TransitionsGroup, not a list. The group writer writes it
			// under the element name Transitions, so it gets the group's Id attribute and its
			// transition children with no extra wrapper.
			if (value.Transitions != null)
			{
				transitionsGroupSerializer = TransitionsGroupSerializer.GetInstance("Transitions", "http://schemas.microsoft.com/exchange/services/2006/types");
				transitionsGroupSerializer.Write(writer, value.Transitions);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// One period: Bias, Name and Id, all written through XmlValueKind.Attribute.
	/// </summary>
	internal class PeriodSerializer : XmlObjectWriter<Period>
	{
		public PeriodSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static PeriodSerializer GetInstance(string elementName, string xmlNamespace)
		{
			PeriodSerializer serializer = XmlWriterCache.Find<PeriodSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new PeriodSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, Period value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// Period has only attributes, so each Period element is empty. With a null ElementName
			// these attributes would attach to the caller's element.
			ValueWriter.Write(writer, value.Bias, "Bias", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writes a TransitionsGroup: the Id attribute, then each transition as its own element, with
	/// the writer chosen by exact runtime type. The four writer fields are overwritten for each
	/// matching item and act only as locals.
	/// </summary>
	internal class TransitionsGroupSerializer : XmlObjectWriter<TransitionsGroup>
	{
		private RecurringDayTransitionSerializer recurringDaySerializer;
		private RecurringDateTransitionSerializer recurringDateSerializer;
		private AbsoluteDateTransitionSerializer absoluteDateSerializer;
		private TransitionSerializer transitionSerializer;

		public TransitionsGroupSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static TransitionsGroupSerializer GetInstance(string elementName, string xmlNamespace)
		{
			TransitionsGroupSerializer serializer = XmlWriterCache.Find<TransitionsGroupSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new TransitionsGroupSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// Id goes first, as an attribute, so it must precede any transition child.
		/// </summary>
		public override void Write(XmlWriter writer, TransitionsGroup value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			// A null Transitions list writes only the Id attribute. A null item inside the list
			// throws at GetType.
			if (value.Transitions != null)
			{
				foreach (Transition current in value.Transitions)
				{
					// Exact-type tests stop a RecurringDayTransition from also matching the plain
					// Transition branch, since GetType never equals typeof(Transition) for a
					// subclass. A transition of any other runtime type writes nothing. The items
					// keep the order they have in the list.
					if (current.GetType() == typeof(RecurringDayTransition))
					{
						recurringDaySerializer = RecurringDayTransitionSerializer.GetInstance("RecurringDayTransition", "http://schemas.microsoft.com/exchange/services/2006/types");
						recurringDaySerializer.Write(writer, (RecurringDayTransition)current);
					}
					if (current.GetType() == typeof(RecurringDateTransition))
					{
						recurringDateSerializer = RecurringDateTransitionSerializer.GetInstance("RecurringDateTransition", "http://schemas.microsoft.com/exchange/services/2006/types");
						recurringDateSerializer.Write(writer, (RecurringDateTransition)current);
					}
					if (current.GetType() == typeof(AbsoluteDateTransition))
					{
						absoluteDateSerializer = AbsoluteDateTransitionSerializer.GetInstance("AbsoluteDateTransition", "http://schemas.microsoft.com/exchange/services/2006/types");
						absoluteDateSerializer.Write(writer, (AbsoluteDateTransition)current);
					}
					if (current.GetType() == typeof(Transition))
					{
						transitionSerializer = TransitionSerializer.GetInstance("Transition", "http://schemas.microsoft.com/exchange/services/2006/types");
						transitionSerializer.Write(writer, current);
					}
				}
			}

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Base transition writer: it writes only the optional To target. The absolute-date writer and
	/// the recurring base fetch it with a null name, so To, when present, is the first child of
	/// every derived transition.
	/// </summary>
	internal class TransitionSerializer : XmlObjectWriter<Transition>
	{
		private TransitionTargetSerializer targetSerializer;

		public TransitionSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static TransitionSerializer GetInstance(string elementName, string xmlNamespace)
		{
			TransitionSerializer serializer = XmlWriterCache.Find<TransitionSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new TransitionSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// Under the plain Transition name this writer produces a Transition element. Chained from
		/// a derived writer, it adds only To.
		/// </summary>
		public override void Write(XmlWriter writer, Transition value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// A null To leaves the element empty when this writer runs under the Transition name,
			// and adds nothing when it runs null-named.
			if (value.To != null)
			{
				targetSerializer = TransitionTargetSerializer.GetInstance("To", "http://schemas.microsoft.com/exchange/services/2006/types");
				targetSerializer.Write(writer, value.To);
			}

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Absolute date transition: To, then DateTime.
	/// </summary>
	internal class AbsoluteDateTransitionSerializer : XmlObjectWriter<AbsoluteDateTransition>
	{
		private TransitionSerializer baseSerializer;

		public AbsoluteDateTransitionSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TransitionSerializer.GetInstance(null, xmlNamespace);
		}

		public static AbsoluteDateTransitionSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AbsoluteDateTransitionSerializer serializer = XmlWriterCache.Find<AbsoluteDateTransitionSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new AbsoluteDateTransitionSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, AbsoluteDateTransition value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// The base call puts To ahead of DateTime; DateTime itself is written unconditionally.
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.DateTime, "DateTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writes a TransitionTarget as an element that carries a Kind attribute and has Value as its
	/// text content.
	/// </summary>
	internal class TransitionTargetSerializer : XmlObjectWriter<TransitionTarget>
	{
		public TransitionTargetSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static TransitionTargetSerializer GetInstance(string elementName, string xmlNamespace)
		{
			TransitionTargetSerializer serializer = XmlWriterCache.Find<TransitionTargetSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new TransitionTargetSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, TransitionTarget value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// Kind must come before WriteContent: once text has been written the element holds
			// content, and XmlWriter can no longer add an attribute to it.
			ValueWriter.Write(writer, value.Kind, "Kind", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.WriteContent(writer, value.Value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Middle layer for recurring transitions, used here by the day and date writers with a null
	/// name. It writes To, then TimeOffset, then Month.
	/// </summary>
	internal class RecurringTransitionBaseSerializer : XmlObjectWriter
	{
		private TransitionSerializer baseSerializer;

		public RecurringTransitionBaseSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseSerializer = TransitionSerializer.GetInstance(null, xmlNamespace);
		}

		public static RecurringTransitionBaseSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RecurringTransitionBaseSerializer serializer = XmlWriterCache.Find<RecurringTransitionBaseSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RecurringTransitionBaseSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// Takes the RecurringTimeTransition and hands it to the Transition writer unchanged, then
		/// adds the two recurring fields.
		/// </summary>
		public void Write(XmlWriter writer, RecurringTimeTransition value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// Calling the base first puts To ahead of TimeOffset and Month.
			this.baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.TimeOffset, "TimeOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Month, "Month", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Recurring day transition: To, TimeOffset and Month from the chain, then DayOfWeek and
	/// Occurrence.
	/// </summary>
	internal class RecurringDayTransitionSerializer : XmlObjectWriter<RecurringDayTransition>
	{
		private RecurringTransitionBaseSerializer baseSerializer;

		public RecurringDayTransitionSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseSerializer = RecurringTransitionBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static RecurringDayTransitionSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RecurringDayTransitionSerializer serializer = XmlWriterCache.Find<RecurringDayTransitionSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RecurringDayTransitionSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, RecurringDayTransition value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// The two-level chain must run before DayOfWeek and Occurrence so that the shared
			// fields come first.
			this.baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.DayOfWeek, "DayOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Occurrence, "Occurrence", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Recurring date transition: To, TimeOffset and Month from the chain, then Day.
	/// </summary>
	internal class RecurringDateTransitionSerializer : XmlObjectWriter<RecurringDateTransition>
	{
		private RecurringTransitionBaseSerializer baseSerializer;

		public RecurringDateTransitionSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseSerializer = RecurringTransitionBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static RecurringDateTransitionSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RecurringDateTransitionSerializer serializer = XmlWriterCache.Find<RecurringDateTransitionSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RecurringDateTransitionSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, RecurringDateTransition value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// The shared fields come first, then Day as the last child.
			this.baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.Day, "Day", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writes an AnnotatedPostalAddress: DisplayName and Annotation elements, then the address
	/// itself through PostalAddressXmlWriter when present. That writer comes from GetWriter, not
	/// from a GetInstance in this file.
	/// </summary>
	internal class AnnotatedPostalAddressSerializer : XmlObjectWriter<AnnotatedPostalAddress>
	{
		private PostalAddressXmlWriter postalAddressSerializer;

		public AnnotatedPostalAddressSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static AnnotatedPostalAddressSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AnnotatedPostalAddressSerializer serializer = XmlWriterCache.Find<AnnotatedPostalAddressSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new AnnotatedPostalAddressSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		public override void Write(XmlWriter writer, AnnotatedPostalAddress value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Annotation, "Annotation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// A null PostalAddress drops that child. DisplayName and Annotation are passed to
			// ValueWriter either way, so they come before the address whenever it is present.
			if (value.PostalAddress != null)
			{
				postalAddressSerializer = PostalAddressXmlWriter.GetWriter("PostalAddress", "http://schemas.microsoft.com/exchange/services/2006/types");
				postalAddressSerializer.Write(writer, value.PostalAddress);
			}

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
