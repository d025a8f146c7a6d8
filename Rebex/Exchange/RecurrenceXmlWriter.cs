using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a recurrence as one pattern element followed by one range element. Each branch is
    /// chosen by an exact runtime type match.
    /// </summary>
    internal class RecurrenceXmlWriter : XmlObjectWriter<TaskRecurrence>
    {
        private AbsoluteYearlyRecurrenceSerializer absoluteYearlyWriter;

        private RelativeYearlyRecurrenceSerializer relativeYearlyWriter;

        private YearlyRegeneratingPatternSerializer yearlyRegenerationWriter;

        private AbsoluteMonthlyRecurrenceSerializer absoluteMonthlyWriter;

        private DailyRecurrenceSerializer dailyWriter;

        private DailyRegeneratingPatternSerializer dailyRegenerationWriter;

        private MonthlyRegeneratingPatternSerializer monthlyRegenerationWriter;

        private RelativeMonthlyRecurrenceSerializer relativeMonthlyWriter;

        private WeeklyRecurrenceSerializer weeklyWriter;

        private WeeklyRegeneratingPatternSerializer weeklyRegenerationWriter;

        private NoEndRecurrenceSerializer noEndWriter;

        private EndDateRecurrenceSerializer endDateWriter;

        private NumberedRecurrenceSerializer numberedWriter;

        /// <summary>
        /// No sub-writers are built here; each one is fetched from the cache when its branch runs.
        /// </summary>
        public RecurrenceXmlWriter(string name, string ns) : base(name, ns)
        {
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static RecurrenceXmlWriter GetWriter(string name, string ns)
        {
            RecurrenceXmlWriter instance = XmlWriterCache.Find<RecurrenceXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new RecurrenceXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, TaskRecurrence value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // A null pattern writes no pattern element, and the range can still be written.
            if (value.property_Recurrence != null)
            {
                // GetType() == typeof(...) matches exact types only, so a subclass of any listed
                // type matches no branch and writes nothing. At most one branch fires, because a
                // value has a single runtime type.
                if (value.property_Recurrence.GetType() == typeof(AbsoluteYearlyRecurrence))
                {
                    absoluteYearlyWriter = AbsoluteYearlyRecurrenceSerializer.GetInstance("AbsoluteYearlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                    // The cast through object compiles regardless of the property's declared type.
                    // It always succeeds here because the type was just checked.
                    absoluteYearlyWriter.Write(writer, (AbsoluteYearlyRecurrence)value.property_Recurrence);
                }
                if (value.property_Recurrence.GetType() == typeof(RelativeYearlyRecurrence))
                {
                    relativeYearlyWriter = RelativeYearlyRecurrenceSerializer.GetInstance("RelativeYearlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                    relativeYearlyWriter.Write(writer, (RelativeYearlyRecurrence)value.property_Recurrence);
                }
                if (value.property_Recurrence.GetType() == typeof(YearlyRegeneratingPattern))
                {
                    yearlyRegenerationWriter = YearlyRegeneratingPatternSerializer.GetInstance("YearlyRegeneration", "http://schemas.microsoft.com/exchange/services/2006/types");
                    yearlyRegenerationWriter.Write(writer, (YearlyRegeneratingPattern)value.property_Recurrence);
                }
                if (value.property_Recurrence.GetType() == typeof(AbsoluteMonthlyRecurrence))
                {
                    absoluteMonthlyWriter = AbsoluteMonthlyRecurrenceSerializer.GetInstance("AbsoluteMonthlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                    absoluteMonthlyWriter.Write(writer, (AbsoluteMonthlyRecurrence)value.property_Recurrence);
                }
                if (value.property_Recurrence.GetType() == typeof(DailyRecurrence))
                {
                    dailyWriter = DailyRecurrenceSerializer.GetInstance("DailyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                    dailyWriter.Write(writer, (DailyRecurrence)value.property_Recurrence);
                }
                if (value.property_Recurrence.GetType() == typeof(DailyRegeneratingPattern))
                {
                    dailyRegenerationWriter = DailyRegeneratingPatternSerializer.GetInstance("DailyRegeneration", "http://schemas.microsoft.com/exchange/services/2006/types");
                    dailyRegenerationWriter.Write(writer, (DailyRegeneratingPattern)value.property_Recurrence);
                }
                if (value.property_Recurrence.GetType() == typeof(MonthlyRegeneratingPattern))
                {
                    monthlyRegenerationWriter = MonthlyRegeneratingPatternSerializer.GetInstance("MonthlyRegeneration", "http://schemas.microsoft.com/exchange/services/2006/types");
                    monthlyRegenerationWriter.Write(writer, (MonthlyRegeneratingPattern)value.property_Recurrence);
                }
                if (value.property_Recurrence.GetType() == typeof(RelativeMonthlyRecurrence))
                {
                    relativeMonthlyWriter = RelativeMonthlyRecurrenceSerializer.GetInstance("RelativeMonthlyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                    relativeMonthlyWriter.Write(writer, (RelativeMonthlyRecurrence)value.property_Recurrence);
                }
                if (value.property_Recurrence.GetType() == typeof(WeeklyRecurrence))
                {
                    weeklyWriter = WeeklyRecurrenceSerializer.GetInstance("WeeklyRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                    weeklyWriter.Write(writer, (WeeklyRecurrence)value.property_Recurrence);
                }
                if (value.property_Recurrence.GetType() == typeof(WeeklyRegeneratingPattern))
                {
                    weeklyRegenerationWriter = WeeklyRegeneratingPatternSerializer.GetInstance("WeeklyRegeneration", "http://schemas.microsoft.com/exchange/services/2006/types");
                    weeklyRegenerationWriter.Write(writer, (WeeklyRegeneratingPattern)value.property_Recurrence);
                }
            }
            // The range is written after the pattern, and this order matches the element sequence.
            // A null range writes no range element.
            if (value.property_RecurrenceRange != null)
            {
                // The same exact-type rule applies: a type not listed writes no range element.
                if (value.property_RecurrenceRange.GetType() == typeof(NoEndRecurrence))
                {
                    noEndWriter = NoEndRecurrenceSerializer.GetInstance("NoEndRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                    noEndWriter.Write(writer, (NoEndRecurrence)value.property_RecurrenceRange);
                }
                if (value.property_RecurrenceRange.GetType() == typeof(EndDateRecurrence))
                {
                    endDateWriter = EndDateRecurrenceSerializer.GetInstance("EndDateRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                    endDateWriter.Write(writer, (EndDateRecurrence)value.property_RecurrenceRange);
                }
                if (value.property_RecurrenceRange.GetType() == typeof(NumberedRecurrence))
                {
                    numberedWriter = NumberedRecurrenceSerializer.GetInstance("NumberedRecurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                    numberedWriter.Write(writer, (NumberedRecurrence)value.property_RecurrenceRange);
                }
            }
            // Closes only what was opened above.
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
