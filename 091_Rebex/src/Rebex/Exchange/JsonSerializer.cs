using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a recurrence as its pattern element followed by its range element, both in the types
	/// namespace, wrapped in the outer element when one is named.
	/// </summary>
	internal class RecurrenceSerializer : TPC<MWY>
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

		public static RecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			// Instances are cached by namespace plus "/" plus element name, so two requests for
			// the same pair share one serializer; a null element name gives a key ending in "/",
			// which the base-part serializers rely on to get their own shared instance.
			RecurrenceSerializer serializer = VE.T<RecurrenceSerializer>(xmlNamespace + "/" + elementName);
			// On a cache miss the new instance is built and registered; two threads missing at
			// once may each build one, and whichever VE.J keeps is what later calls see.
			if (serializer == null)
			{
				serializer = new RecurrenceSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// The pattern must be written before the range; the two blocks below keep that order, and
		/// a null pattern or null range simply omits that child.
		/// </summary>
		public override void WE(XmlWriter writer, MWY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}


			if (value.D != null)
			{
				// Types are matched exactly with GetType(), not with "is", so a subclass of one of
				// these pattern types matches none of the branches and nothing is written for the
				// pattern.
				if (value.D.GetType() == typeof(JYY))
				{
					// The serializer is fetched from the cache on every call and stored in a
					// field; the field only holds the last one used, so the cached instance is the
					// real owner.
					relativeMonthlySerializer = RelativeMonthlyRecurrenceSerializer.GetInstance("RelativeMonthlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					relativeMonthlySerializer.WE(writer, (JYY)value.D);
				}
				if (value.D.GetType() == typeof(WYY))
				{
					absoluteMonthlySerializer = AbsoluteMonthlyRecurrenceSerializer.GetInstance("AbsoluteMonthlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					absoluteMonthlySerializer.WE(writer, (WYY)value.D);
				}
				if (value.D.GetType() == typeof(TYY))
				{
					weeklySerializer = WeeklyRecurrenceSerializer.GetInstance("WeeklyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					weeklySerializer.WE(writer, (TYY)value.D);
				}
				if (value.D.GetType() == typeof(YYY))
				{
					absoluteYearlySerializer = AbsoluteYearlyRecurrenceSerializer.GetInstance("AbsoluteYearlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					absoluteYearlySerializer.WE(writer, (YYY)value.D);
				}
				if (value.D.GetType() == typeof(AYY))
				{
					dailySerializer = DailyRecurrenceSerializer.GetInstance("DailyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					dailySerializer.WE(writer, (AYY)value.D);
				}
				if (value.D.GetType() == typeof(OYY))
				{
					relativeYearlySerializer = RelativeYearlyRecurrenceSerializer.GetInstance("RelativeYearlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					relativeYearlySerializer.WE(writer, (OYY)value.D);
				}
			}

			if (value.C != null)
			{
				// As with the pattern, matching is on the exact runtime type, and a range of any
				// other type is skipped without error.
				if (value.C.GetType() == typeof(EYY))
				{
					numberedSerializer = NumberedRecurrenceSerializer.GetInstance("NumberedRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					numberedSerializer.WE(writer, (EYY)value.C);
				}
				if (value.C.GetType() == typeof(NYY))
				{
					endDateSerializer = EndDateRecurrenceSerializer.GetInstance("EndDateRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					endDateSerializer.WE(writer, (NYY)value.C);
				}
				if (value.C.GetType() == typeof(SYY))
				{
					noEndSerializer = NoEndRecurrenceSerializer.GetInstance("NoEndRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					noEndSerializer.WE(writer, (SYY)value.C);
				}
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Base part shared by every pattern; it writes no child elements of its own, so with a null
	/// element name it writes nothing at all.
	/// </summary>
	internal class RecurrencePatternBaseSerializer : APC
	{
		public RecurrencePatternBaseSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static RecurrencePatternBaseSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RecurrencePatternBaseSerializer serializer = VE.T<RecurrencePatternBaseSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RecurrencePatternBaseSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		/// <summary>
		/// Start and end tags are written only when an element name is set; a named instance
		/// therefore yields an empty element.
		/// </summary>
		public void Write(XmlWriter writer, DYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writes the Interval child shared by daily, weekly, absolute monthly, relative monthly and
	/// regenerating patterns.
	/// </summary>
	internal class IntervalRecurrencePatternSerializer : APC
	{
		private RecurrencePatternBaseSerializer baseSerializer;

		public IntervalRecurrencePatternSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// The base part is fetched with a null element name so its content is written inline
			// inside this element rather than in a wrapper of its own.
			baseSerializer = RecurrencePatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static IntervalRecurrencePatternSerializer GetInstance(string elementName, string xmlNamespace)
		{
			IntervalRecurrencePatternSerializer serializer = VE.T<IntervalRecurrencePatternSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new IntervalRecurrencePatternSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public void Write(XmlWriter writer, CYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			// The base part comes first so its content precedes Interval, matching the element
			// order of the derived types.
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.D, "Interval", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Absolute monthly pattern: the interval fields, then DayOfMonth.
	/// </summary>
	internal class AbsoluteMonthlyRecurrenceSerializer : TPC<WYY>
	{
		private IntervalRecurrencePatternSerializer baseSerializer;

		public AbsoluteMonthlyRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// A null element name makes the interval part inline; a named one would add an extra
			// wrapper element in the output.
			baseSerializer = IntervalRecurrencePatternSerializer.GetInstance(null, xmlNamespace);
		}

		public static AbsoluteMonthlyRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AbsoluteMonthlyRecurrenceSerializer serializer = VE.T<AbsoluteMonthlyRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new AbsoluteMonthlyRecurrenceSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, WYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);
			// DayOfMonth has to follow Interval; swapping these two calls changes the element
			// order the server receives.
			ValueWriter.Write(writer, value.C, "DayOfMonth", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Absolute yearly pattern: DayOfMonth then Month, with no Interval, so it uses the plain
	/// pattern base rather than the interval one.
	/// </summary>
	internal class AbsoluteYearlyRecurrenceSerializer : TPC<YYY>
	{
		private RecurrencePatternBaseSerializer baseSerializer;

		public AbsoluteYearlyRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RecurrencePatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static AbsoluteYearlyRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AbsoluteYearlyRecurrenceSerializer serializer = VE.T<AbsoluteYearlyRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new AbsoluteYearlyRecurrenceSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, YYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.C, "DayOfMonth", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// The month value is cast to Enum so the enum overload of ValueWriter.C writes it.
			ValueWriter.Write(writer, (Enum)value.O, "Month", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Relative yearly pattern: DaysOfWeek, DayOfWeekIndex, then Month, with no Interval. It is
	/// also used for the recurrence inside a time change.
	/// </summary>
	internal class RelativeYearlyRecurrenceSerializer : TPC<OYY>
	{
		private RecurrencePatternBaseSerializer baseSerializer;

		public RelativeYearlyRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RecurrencePatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static RelativeYearlyRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RelativeYearlyRecurrenceSerializer serializer = VE.T<RelativeYearlyRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RelativeYearlyRecurrenceSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, OYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.A, "DaysOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, (Enum)value.T, "DayOfWeekIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, (Enum)value.O, "Month", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Daily pattern: only the interval fields.
	/// </summary>
	internal class DailyRecurrenceSerializer : TPC<AYY>
	{
		private IntervalRecurrencePatternSerializer baseSerializer;

		public DailyRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = IntervalRecurrencePatternSerializer.GetInstance(null, xmlNamespace);
		}

		public static DailyRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			DailyRecurrenceSerializer serializer = VE.T<DailyRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new DailyRecurrenceSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, AYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Weekly pattern: Interval, then DaysOfWeek, then FirstDayOfWeek, in that order.
	/// </summary>
	internal class WeeklyRecurrenceSerializer : TPC<TYY>
	{
		private IntervalRecurrencePatternSerializer baseSerializer;

		public WeeklyRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = IntervalRecurrencePatternSerializer.GetInstance(null, xmlNamespace);
		}

		public static WeeklyRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			WeeklyRecurrenceSerializer serializer = VE.T<WeeklyRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new WeeklyRecurrenceSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, TYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.A, "DaysOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.J, "FirstDayOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Relative monthly pattern: Interval, DaysOfWeek, DayOfWeekIndex. Unlike the weekly writer,
	/// both values are cast to Enum here.
	/// </summary>
	internal class RelativeMonthlyRecurrenceSerializer : TPC<JYY>
	{
		private IntervalRecurrencePatternSerializer baseSerializer;

		public RelativeMonthlyRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = IntervalRecurrencePatternSerializer.GetInstance(null, xmlNamespace);
		}

		public static RelativeMonthlyRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RelativeMonthlyRecurrenceSerializer serializer = VE.T<RelativeMonthlyRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RelativeMonthlyRecurrenceSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, JYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, (Enum)value.A, "DaysOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, (Enum)value.T, "DayOfWeekIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Shared base for the four regenerating patterns; it adds nothing beyond the interval fields.
	/// </summary>
	internal class RegeneratingPatternBaseSerializer : APC
	{
		private IntervalRecurrencePatternSerializer baseSerializer;

		public RegeneratingPatternBaseSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = IntervalRecurrencePatternSerializer.GetInstance(null, xmlNamespace);
		}

		public static RegeneratingPatternBaseSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RegeneratingPatternBaseSerializer serializer = VE.T<RegeneratingPatternBaseSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RegeneratingPatternBaseSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public void Write(XmlWriter writer, RYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// This and the next three writers differ only in the value type and element name they are
	/// registered under; each writes just the interval fields.
	/// </summary>
	internal class FirstRegeneratingPatternSerializer : TPC<QYY>
	{
		private RegeneratingPatternBaseSerializer baseSerializer;

		public FirstRegeneratingPatternSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RegeneratingPatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static FirstRegeneratingPatternSerializer GetInstance(string elementName, string xmlNamespace)
		{
			FirstRegeneratingPatternSerializer serializer = VE.T<FirstRegeneratingPatternSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new FirstRegeneratingPatternSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, QYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	internal class SecondRegeneratingPatternSerializer : TPC<KYY>
	{
		private RegeneratingPatternBaseSerializer baseSerializer;

		public SecondRegeneratingPatternSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RegeneratingPatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static SecondRegeneratingPatternSerializer GetInstance(string elementName, string xmlNamespace)
		{
			SecondRegeneratingPatternSerializer serializer = VE.T<SecondRegeneratingPatternSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new SecondRegeneratingPatternSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, KYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	internal class ThirdRegeneratingPatternSerializer : TPC<UYY>
	{
		private RegeneratingPatternBaseSerializer baseSerializer;

		public ThirdRegeneratingPatternSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RegeneratingPatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static ThirdRegeneratingPatternSerializer GetInstance(string elementName, string xmlNamespace)
		{
			ThirdRegeneratingPatternSerializer serializer = VE.T<ThirdRegeneratingPatternSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new ThirdRegeneratingPatternSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, UYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	internal class FourthRegeneratingPatternSerializer : TPC<GYY>
	{
		private RegeneratingPatternBaseSerializer baseSerializer;

		public FourthRegeneratingPatternSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RegeneratingPatternBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static FourthRegeneratingPatternSerializer GetInstance(string elementName, string xmlNamespace)
		{
			FourthRegeneratingPatternSerializer serializer = VE.T<FourthRegeneratingPatternSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new FourthRegeneratingPatternSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, GYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Base part of every range; writes StartDate, so StartDate always leads the range's children.
	/// </summary>
	internal class RecurrenceRangeBaseSerializer : APC
	{
		public RecurrenceRangeBaseSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static RecurrenceRangeBaseSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RecurrenceRangeBaseSerializer serializer = VE.T<RecurrenceRangeBaseSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RecurrenceRangeBaseSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public void Write(XmlWriter writer, LYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			ValueWriter.Write(writer, value.D, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// End-date range: StartDate, then EndDate.
	/// </summary>
	internal class EndDateRecurrenceSerializer : TPC<NYY>
	{
		private RecurrenceRangeBaseSerializer baseSerializer;

		public EndDateRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseSerializer = RecurrenceRangeBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static EndDateRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			EndDateRecurrenceSerializer serializer = VE.T<EndDateRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new EndDateRecurrenceSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, NYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			this.baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.C, "EndDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Numbered range: StartDate, then NumberOfOccurrences.
	/// </summary>
	internal class NumberedRecurrenceSerializer : TPC<EYY>
	{
		private RecurrenceRangeBaseSerializer baseSerializer;

		public NumberedRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseSerializer = RecurrenceRangeBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static NumberedRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			NumberedRecurrenceSerializer serializer = VE.T<NumberedRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new NumberedRecurrenceSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, EYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.O, "NumberOfOccurrences", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Open-ended range: only StartDate.
	/// </summary>
	internal class NoEndRecurrenceSerializer : TPC<SYY>
	{
		private RecurrenceRangeBaseSerializer baseSerializer;

		public NoEndRecurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = RecurrenceRangeBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static NoEndRecurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			NoEndRecurrenceSerializer serializer = VE.T<NoEndRecurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new NoEndRecurrenceSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, SYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.Write(writer, value);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writes one occurrence: an optional ItemId followed by Start, End and OriginalStart in that
	/// order.
	/// </summary>
	internal class OccurrenceInfoSerializer : TPC<VYY>
	{
		private ZPC itemIdSerializer;

		public OccurrenceInfoSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static OccurrenceInfoSerializer GetInstance(string elementName, string xmlNamespace)
		{
			OccurrenceInfoSerializer serializer = VE.T<OccurrenceInfoSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new OccurrenceInfoSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, VYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			// A null item id leaves out ItemId entirely; the three times are written either way.
			if (value.D != null)
			{
				itemIdSerializer = ZPC.YE("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
				itemIdSerializer.WE(writer, value.D);
			}

			ValueWriter.Write(writer, value.C, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.O, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.A, "OriginalStart", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// A deleted occurrence is written with only its Start.
	/// </summary>
	internal class DeletedOccurrenceSerializer : TPC<ZYY>
	{
		public DeletedOccurrenceSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static DeletedOccurrenceSerializer GetInstance(string elementName, string xmlNamespace)
		{
			DeletedOccurrenceSerializer serializer = VE.T<DeletedOccurrenceSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new DeletedOccurrenceSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, ZYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			ValueWriter.Write(writer, value.D, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Legacy time zone form: TimeZoneName, BaseOffset, then optional Standard and Daylight
	/// changes.
	/// </summary>
	internal class TimeZoneSerializer : TPC<HYY>
	{
		private TimeChangeSerializer timeChangeSerializer;

		public TimeZoneSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static TimeZoneSerializer GetInstance(string elementName, string xmlNamespace)
		{
			TimeZoneSerializer serializer = VE.T<TimeZoneSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new TimeZoneSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, HYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			// The name goes through XmlValueKind.Attribute while BaseOffset uses XmlValueKind.Element; that argument is the only
			// thing that differs between the two calls.
			ValueWriter.Write(writer, value.A, "TimeZoneName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.D, "BaseOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// One TimeChangeSerializer type serves both changes; the element name picks the cached
			// instance, "Standard" or "Daylight".
			if (value.C != null)
			{
				timeChangeSerializer = TimeChangeSerializer.GetInstance("Standard", "http://schemas.microsoft.com/exchange/services/2006/types");
				timeChangeSerializer.WE(writer, value.C);
			}

			if (value.O != null)
			{
				timeChangeSerializer = TimeChangeSerializer.GetInstance("Daylight", "http://schemas.microsoft.com/exchange/services/2006/types");
				timeChangeSerializer.WE(writer, value.O);
			}

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// A single time change: TimeZoneName, Offset, an optional absolute date or relative yearly
	/// recurrence, then Time.
	/// </summary>
	internal class TimeChangeSerializer : TPC<PYY>
	{
		private RelativeYearlyRecurrenceSerializer relativeYearlySerializer;

		public TimeChangeSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static TimeChangeSerializer GetInstance(string elementName, string xmlNamespace)
		{
			TimeChangeSerializer serializer = VE.T<TimeChangeSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new TimeChangeSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, PYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			ValueWriter.Write(writer, value.A, "TimeZoneName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.D, "Offset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (value.C != null)
			{
				// C holds either a DateTime or a relative yearly pattern; the exact type chooses
				// which element is written, and any other type writes nothing in that slot.
				if (value.C.GetType() == typeof(DateTime))
				{
					ValueWriter.Write(writer, (DateTime)value.C, "AbsoluteDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				}
				if (value.C.GetType() == typeof(OYY))
				{
					relativeYearlySerializer = RelativeYearlyRecurrenceSerializer.GetInstance("RelativeYearlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
					relativeYearlySerializer.WE(writer, (OYY)value.C);
				}
			}

			// Time is written after the date or recurrence no matter which of them, if any, was
			// present.
			ValueWriter.Write(writer, value.O, "Time", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Full time zone definition: Id and Name, then Periods, TransitionsGroups and Transitions, in
	/// that order.
	/// </summary>
	internal class TimeZoneDefinitionSerializer : TPC<IYY>
	{
		private PeriodSerializer periodSerializer;
		private TransitionsGroupSerializer transitionsGroupSerializer;

		public TimeZoneDefinitionSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static TimeZoneDefinitionSerializer GetInstance(string elementName, string xmlNamespace)
		{
			TimeZoneDefinitionSerializer serializer = VE.T<TimeZoneDefinitionSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new TimeZoneDefinitionSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, IYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			ValueWriter.Write(writer, value.A, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.T, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (value.D != null)
			{
				// The wrapper uses the literal prefix "t" rather than QPC.V; it is written
				// whenever the list is non-null, so an empty list gives an empty Periods element.
				writer.WriteStartElement("t", "Periods", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (BYY current in value.D)
				{
					periodSerializer = PeriodSerializer.GetInstance("Period", "http://schemas.microsoft.com/exchange/services/2006/types");
					periodSerializer.WE(writer, current);
				}
				writer.WriteEndElement();
			}
			if (value.C != null)
			{
				// Same rule as Periods: a non-null empty list still writes an empty
				// TransitionsGroups wrapper.
				writer.WriteStartElement("t", "TransitionsGroups", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (FYY current2 in value.C)
				{
					transitionsGroupSerializer = TransitionsGroupSerializer.GetInstance("TransitionsGroup", "http://schemas.microsoft.com/exchange/services/2006/types");
					transitionsGroupSerializer.WE(writer, current2);
				}
				writer.WriteEndElement();
			}
			// Transitions is written with the group serializer under a different element name, so
			// it has the same content shape as a TransitionsGroup.
			if (value.O != null)
			{
				transitionsGroupSerializer = TransitionsGroupSerializer.GetInstance("Transitions", "http://schemas.microsoft.com/exchange/services/2006/types");
				transitionsGroupSerializer.WE(writer, value.O);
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
	internal class PeriodSerializer : TPC<BYY>
	{
		public PeriodSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static PeriodSerializer GetInstance(string elementName, string xmlNamespace)
		{
			PeriodSerializer serializer = VE.T<PeriodSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new PeriodSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, BYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			ValueWriter.Write(writer, value.D, "Bias", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.C, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.O, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// A group of transitions, each written under the element for its exact runtime type.
	/// </summary>
	internal class TransitionsGroupSerializer : TPC<FYY>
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
			TransitionsGroupSerializer serializer = VE.T<TransitionsGroupSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new TransitionsGroupSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, FYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			// The group Id comes before the transitions.
			ValueWriter.Write(writer, value.C, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (value.D != null)
			{
				foreach (XYY current in value.D)
				{
					// Exact type checks: the base transition type matches only the last branch,
					// and each subtype matches only its own, so no item is written twice.
					if (current.GetType() == typeof(WOY))
					{
						recurringDaySerializer = RecurringDayTransitionSerializer.GetInstance("RecurringDayTransition", "http://schemas.microsoft.com/exchange/services/2006/types");
						recurringDaySerializer.WE(writer, (WOY)current);
					}
					if (current.GetType() == typeof(YOY))
					{
						recurringDateSerializer = RecurringDateTransitionSerializer.GetInstance("RecurringDateTransition", "http://schemas.microsoft.com/exchange/services/2006/types");
						recurringDateSerializer.WE(writer, (YOY)current);
					}
					if (current.GetType() == typeof(MYY))
					{
						absoluteDateSerializer = AbsoluteDateTransitionSerializer.GetInstance("AbsoluteDateTransition", "http://schemas.microsoft.com/exchange/services/2006/types");
						absoluteDateSerializer.WE(writer, (MYY)current);
					}
					if (current.GetType() == typeof(XYY))
					{
						transitionSerializer = TransitionSerializer.GetInstance("Transition", "http://schemas.microsoft.com/exchange/services/2006/types");
						transitionSerializer.WE(writer, current);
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
	/// Base transition: an optional To target and nothing else.
	/// </summary>
	internal class TransitionSerializer : TPC<XYY>
	{
		private TransitionTargetSerializer targetSerializer;

		public TransitionSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static TransitionSerializer GetInstance(string elementName, string xmlNamespace)
		{
			TransitionSerializer serializer = VE.T<TransitionSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new TransitionSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, XYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			if (value.D != null)
			{
				targetSerializer = TransitionTargetSerializer.GetInstance("To", "http://schemas.microsoft.com/exchange/services/2006/types");
				targetSerializer.WE(writer, value.D);
			}

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Absolute-date transition: the base To, then DateTime.
	/// </summary>
	internal class AbsoluteDateTransitionSerializer : TPC<MYY>
	{
		private TransitionSerializer baseSerializer;

		public AbsoluteDateTransitionSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// The base transition part is fetched with a null element name so To is written
			// inline.
			baseSerializer = TransitionSerializer.GetInstance(null, xmlNamespace);
		}

		public static AbsoluteDateTransitionSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AbsoluteDateTransitionSerializer serializer = VE.T<AbsoluteDateTransitionSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new AbsoluteDateTransitionSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, MYY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			baseSerializer.WE(writer, value);
			ValueWriter.Write(writer, value.C, "DateTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Transition target: a Kind value, with the target value then written by ValueWriter.D.
	/// </summary>
	internal class TransitionTargetSerializer : TPC<DOY>
	{
		public TransitionTargetSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static TransitionTargetSerializer GetInstance(string elementName, string xmlNamespace)
		{
			TransitionTargetSerializer serializer = VE.T<TransitionTargetSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new TransitionTargetSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, DOY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			ValueWriter.Write(writer, (Enum)value.D, "Kind", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.WriteContent(writer, value.C);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Shared part of the recurring transitions: the base To, then TimeOffset, then Month.
	/// </summary>
	internal class RecurringTransitionBaseSerializer : APC
	{
		private TransitionSerializer baseSerializer;

		public RecurringTransitionBaseSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseSerializer = TransitionSerializer.GetInstance(null, xmlNamespace);
		}

		public static RecurringTransitionBaseSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RecurringTransitionBaseSerializer serializer = VE.T<RecurringTransitionBaseSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RecurringTransitionBaseSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public void Write(XmlWriter writer, COY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			// To must come before TimeOffset and Month; the day and date subtypes append their own
			// fields after this.
			this.baseSerializer.WE(writer, value);
			ValueWriter.Write(writer, value.O, "TimeOffset", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.A, "Month", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Recurring-day transition: the shared part, then DayOfWeek and Occurrence.
	/// </summary>
	internal class RecurringDayTransitionSerializer : TPC<WOY>
	{
		private RecurringTransitionBaseSerializer baseSerializer;

		public RecurringDayTransitionSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseSerializer = RecurringTransitionBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static RecurringDayTransitionSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RecurringDayTransitionSerializer serializer = VE.T<RecurringDayTransitionSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RecurringDayTransitionSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, WOY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			this.baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.T, "DayOfWeek", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.J, "Occurrence", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Recurring-date transition: the shared part, then Day.
	/// </summary>
	internal class RecurringDateTransitionSerializer : TPC<YOY>
	{
		private RecurringTransitionBaseSerializer baseSerializer;

		public RecurringDateTransitionSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			this.baseSerializer = RecurringTransitionBaseSerializer.GetInstance(null, xmlNamespace);
		}

		public static RecurringDateTransitionSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RecurringDateTransitionSerializer serializer = VE.T<RecurringDateTransitionSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new RecurringDateTransitionSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, YOY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			this.baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.R, "Day", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Annotated address: DisplayName and Annotation, then the PostalAddress element when one is
	/// set.
	/// </summary>
	internal class AnnotatedPostalAddressSerializer : TPC<OOY>
	{
		private CFC postalAddressSerializer;

		public AnnotatedPostalAddressSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{ }

		public static AnnotatedPostalAddressSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AnnotatedPostalAddressSerializer serializer = VE.T<AnnotatedPostalAddressSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new AnnotatedPostalAddressSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}

		public override void WE(XmlWriter writer, OOY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}

			ValueWriter.Write(writer, value.D, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.C, "Annotation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// A null address leaves out PostalAddress; the two text fields are written either way.
			if (value.O != null)
			{
				postalAddressSerializer = CFC.YE("PostalAddress", "http://schemas.microsoft.com/exchange/services/2006/types");
				postalAddressSerializer.WE(writer, value.O);
			}

			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
