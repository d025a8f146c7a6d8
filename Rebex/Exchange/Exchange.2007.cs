using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;



namespace Rebex.Exchange
{
    /// <summary>
    /// Fills a MonthlyRegeneratingPattern without mapping any element name itself. The item is
    /// passed straight to IntervalRecurrencePatternReader.Read, so MonthlyRegeneratingPattern must
    /// be accepted as that reader's item type. The weekly and daily readers below rely on the same
    /// fact.
    /// </summary>
    internal class MonthlyRegenerationReader : XmlObjectReader<MonthlyRegeneratingPattern>
    {
        /// <summary>
        /// Helper for the interval fields. It is set once in the constructor and never reassigned,
        /// so every Read on this instance uses the same helper object.
        /// </summary>
        private IntervalRecurrencePatternReader itemReader;
        public MonthlyRegenerationReader(string elementName)
            : base(elementName)
        {
            // The shared reader is fetched once, here, with a null name, so it is reused for every
            // call rather than being looked up per element.
            itemReader = IntervalRecurrencePatternReader.GetReader(null);
        }
        public static MonthlyRegenerationReader GetReader(string elementName)
        {
            // Readers are cached by element name through XmlReaderCache, so this returns the cached one when
            // it exists. Only on a miss is a reader built and registered.
            var instance = XmlReaderCache.Find<MonthlyRegenerationReader>(elementName);
            if (instance == null)
            {
                instance = new MonthlyRegenerationReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// This overload writes into an item the caller already created and returns nothing. A node
        /// that the helper does not recognise leaves the item unchanged, and the loop simply moves
        /// on.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, MonthlyRegeneratingPattern item)
        {
            // IsAtStart checks the reader's start position and, when it returns true, Advance moves the reader
            // forward once before the loop begins.
            if (IsAtStart(reader)) Advance(reader);
            // A do-while body runs at least once. The node the reader is on after the optional
            // first Advance is therefore examined before HasMoreNodes is ever consulted.
            do
            {
                // Elements and attributes are both handed to the shared item reader. This reader
                // adds no fields of its own, so every name it gets is resolved by that reader.
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    {
                        itemReader.Read(reader, item);
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Same shape as the monthly reader, for WeeklyRegeneratingPattern. All of its members come
    /// from the shared interval pattern reader.
    /// </summary>
    internal class WeeklyRegenerationReader : XmlObjectReader<WeeklyRegeneratingPattern>
    {
        private IntervalRecurrencePatternReader itemReader;
        public WeeklyRegenerationReader(string elementName)
            : base(elementName)
        {
            // When the cache already holds an interval reader for the null name, this instance
            // gets that same object. The monthly, weekly and daily readers can then end up sharing
            // one helper.
            itemReader = IntervalRecurrencePatternReader.GetReader(null);
        }
        public static WeeklyRegenerationReader GetReader(string elementName)
        {
            // Find is typed by reader class and keyed by the name passed in. Asking for a
            // different element name can therefore yield a different instance of the same class.
            var instance = XmlReaderCache.Find<WeeklyRegenerationReader>(elementName);
            if (instance == null)
            {
                // The constructor runs before Add, and it calls
                // IntervalRecurrencePatternReader.GetReader itself. The helper therefore enters
                // the cache before the reader that uses it.
                instance = new WeeklyRegenerationReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// Overrides the base class's item-based Read for WeeklyRegeneratingPattern. The item is
        /// filled in place, exactly as in the monthly reader.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, WeeklyRegeneratingPattern item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    {
                        // Attribute nodes are passed along as well as elements. Pattern members
                        // sent as attributes are therefore resolved by the helper too.
                        itemReader.Read(reader, item);
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Third regeneration reader. It matches the monthly and weekly ones except for the item type,
    /// DailyRegeneratingPattern.
    /// </summary>
    internal class DailyRegenerationReader : XmlObjectReader<DailyRegeneratingPattern>
    {
        private IntervalRecurrencePatternReader itemReader;
        public DailyRegenerationReader(string elementName)
            : base(elementName)
        {
            itemReader = IntervalRecurrencePatternReader.GetReader(null);
        }
        public static DailyRegenerationReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<DailyRegenerationReader>(elementName);
            if (instance == null)
            {
                instance = new DailyRegenerationReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// Gives the daily pattern to the shared interval reader one node at a time. Nothing is
        /// parsed in this class.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, DailyRegeneratingPattern item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    {
                        itemReader.Read(reader, item);
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Uses the non-generic XmlObjectReader base, so its Read is a plain method and not an
    /// override. Read takes RecurrenceRangeBase, which lets the end-date, numbered and no-end
    /// readers pass their own items to it.
    /// </summary>
    internal class RecurrenceRangeReader : XmlObjectReader
    {
        public RecurrenceRangeReader(string elementName)
            : base(elementName)
        {
        }
        /// <summary>
        /// This find-or-create path is the same as every other GetReader here. Two callers that ask
        /// with the same name receive the same instance whenever the cache finds it.
        /// </summary>
        public static RecurrenceRangeReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<RecurrenceRangeReader>(elementName);
            if (instance == null)
            {
                instance = new RecurrenceRangeReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// StartDate is the only name mapped here. Any other name passes through without effect,
        /// which is why the readers that call this one handle their own members first.
        /// </summary>
        public void Read(System.Xml.XmlReader reader, RecurrenceRangeBase item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    // The name is captured before reader.Read() moves off the element. LocalName
                    // follows the reader's position, so it would change after that call.
                    string localName = reader.LocalName;
                    {
                        if (localName == "StartDate")
                        {
                            // An empty element has no text node, so the value is left as it was.
                            // Otherwise Read would move onto the next sibling and parse the wrong
                            // node.
                            if (!reader.IsEmptyElement)
                            {
                                // This moves from the start tag to the element's first child node.
                                // The element is expected to hold its text directly as that first
                                // child.
                                reader.Read();
                                string value = reader.Value;
                                // Convert.ToDateTime parses with the current culture and throws
                                // FormatException on text it cannot read. The whole element read
                                // then fails.
                                item.StartDate = Convert.ToDateTime(value);
                            }
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for EndDateRecurrence. It is layered over RecurrenceRangeReader for the member that
    /// all range kinds share.
    /// </summary>
    internal class EndDateRecurrenceReader : XmlObjectReader<EndDateRecurrence>
    {
        /// <summary>
        /// Set once in the constructor and reused for every node that is not EndDate.
        /// </summary>
        private RecurrenceRangeReader rangeReader;
        public EndDateRecurrenceReader(string elementName)
            : base(elementName)
        {
            rangeReader = RecurrenceRangeReader.GetReader(null);
        }
        public static EndDateRecurrenceReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<EndDateRecurrenceReader>(elementName);
            if (instance == null)
            {
                instance = new EndDateRecurrenceReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// A single item collects EndDate from this class and StartDate from the range reader. The
        /// two members can arrive in either order.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, EndDateRecurrence item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    // "EndDate" is handled here. Every other name goes to the shared range reader,
                    // so the start date is filled by that reader on the same item.
                    if (localName == "EndDate")
                    {
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value = reader.Value;
                            item.EndDate = Convert.ToDateTime(value);
                        }
                    }
                    else
                    {
                        // The range reader is given the outer reader and not a subtree, so it
                        // reads only the current node. It does not walk on to siblings itself.
                        rangeReader.Read(reader, item);
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for NumberedRecurrence. The occurrence count is parsed here and StartDate falls
    /// through to the range reader.
    /// </summary>
    internal class NumberedRecurrenceReader : XmlObjectReader<NumberedRecurrence>
    {
        /// <summary>
        /// Shared range helper, fetched with a null name in the constructor just as in the end-date
        /// reader.
        /// </summary>
        private RecurrenceRangeReader rangeReader;
        public NumberedRecurrenceReader(string elementName)
            : base(elementName)
        {
            rangeReader = RecurrenceRangeReader.GetReader(null);
        }
        public static NumberedRecurrenceReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<NumberedRecurrenceReader>(elementName);
            if (instance == null)
            {
                instance = new NumberedRecurrenceReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public override void Read(System.Xml.XmlReader reader, NumberedRecurrence item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    // The occurrence count is parsed with Convert.ToInt32. Text that is not a
                    // number, or that is past the Int32 range, throws.
                    if (localName == "NumberOfOccurrences")
                    {
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value = reader.Value;
                            // For the text "10" the count becomes 10. Int32 parsing accepts
                            // surrounding whitespace and a sign, but text such as "10.0" throws
                            // FormatException.
                            item.NumberOfOccurrences = Convert.ToInt32(value);
                        }
                    }
                    else
                    {
                        // The range reader maps only StartDate. Any name other than
                        // NumberOfOccurrences and StartDate is therefore dropped without error.
                        rangeReader.Read(reader, item);
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for NoEndRecurrence, which passes every node through to RecurrenceRangeReader.
    /// </summary>
    internal class NoEndRecurrenceReader : XmlObjectReader<NoEndRecurrence>
    {
        private RecurrenceRangeReader rangeReader;
        public NoEndRecurrenceReader(string elementName)
            : base(elementName)
        {
            rangeReader = RecurrenceRangeReader.GetReader(null);
        }
        public static NoEndRecurrenceReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<NoEndRecurrenceReader>(elementName);
            if (instance == null)
            {
                instance = new NoEndRecurrenceReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// With no member of its own, the item ends up with at most a StartDate after this call.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, NoEndRecurrence item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    {
                        // This range has no fields of its own. Everything, the start date
                        // included, comes through the shared range reader.
                        rangeReader.Read(reader, item);
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Fills an OccurrenceInfo with one nested item id and three times. The id is read by its own
    /// reader, while the times are parsed in place.
    /// </summary>
    internal class OccurrenceInfoReader : XmlObjectReader<OccurrenceInfo>
    {
        /// <summary>
        /// Holds the most recently looked-up ItemId reader. It is not set in the constructor and is
        /// reassigned on each ItemId element, so it stays null until the first one is read.
        /// </summary>
        private ItemIdReader itemIdReader;
        public OccurrenceInfoReader(string elementName)
            : base(elementName)
        {
        }
        public static OccurrenceInfoReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<OccurrenceInfoReader>(elementName);
            if (instance == null)
            {
                instance = new OccurrenceInfoReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// Each case moves the reader differently. The ItemId case ends after SkipToEndElement, and
        /// the time cases end on the text node, before the loop's own Advance runs.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, OccurrenceInfo item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        // There is no default case. Names outside these four leave the switch
                        // without doing anything.
                        switch (localName)
                        {
                            case "ItemId":
                                // A child reader is looked up per element by name. It is given a
                                // subtree, and SkipToEndElement then moves the outer reader past the end of that
                                // element.
                                itemIdReader = ItemIdReader.GetReader("ItemId");
                                // ReadSubtree gives the child reader a view that covers only the
                                // ItemId element and its descendants. The outer reader should not
                                // be moved while that view is in use.
                                item.ItemId = itemIdReader.Read(reader.ReadSubtree());
                                // SkipToEndElement has to follow the subtree read. Without it, the outer loop
                                // would carry on inside the child element and see its fields as
                                // this item's own.
                                SkipToEndElement(reader, "ItemId");
                                break;

                            case "Start":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    // Start is parsed like every other date here, so text the
                                    // current culture cannot read makes the whole Read throw.
                                    item.Start = Convert.ToDateTime(value);
                                }
                                break;

                            case "End":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    // Start, End and OriginalStart each take their own member. Any
                                    // of them left out stays at its earlier value.
                                    item.End = Convert.ToDateTime(value);
                                }
                                break;

                            case "OriginalStart":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.OriginalStart = Convert.ToDateTime(value);
                                }
                                break;
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for DeletedOccurrence, which carries only a Start time. Every other name is passed
    /// over.
    /// </summary>
    internal class DeletedOccurrenceReader : XmlObjectReader<DeletedOccurrence>
    {
        public DeletedOccurrenceReader(string elementName)
            : base(elementName)
        {
        }
        public static DeletedOccurrenceReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<DeletedOccurrenceReader>(elementName);
            if (instance == null)
            {
                instance = new DeletedOccurrenceReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// No helper and no child readers are used, so this method touches only item.Start.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, DeletedOccurrence item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        if (localName == "Start")
                        {
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                string value = reader.Value;
                                item.Start = Convert.ToDateTime(value);
                            }
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Fills a MeetingTimeZone with offset text, two TimeChange children read under the names
    /// Standard and Daylight, and a time zone name.
    /// </summary>
    internal class MeetingTimeZoneReader : XmlObjectReader<MeetingTimeZone>
    {
        /// <summary>
        /// Holds whichever TimeChangeReader was looked up last, Standard or Daylight. It is
        /// reassigned on every such element.
        /// </summary>
        private TimeChangeReader timeChangeReader;
        public MeetingTimeZoneReader(string elementName)
            : base(elementName)
        {
        }
        public static MeetingTimeZoneReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<MeetingTimeZoneReader>(elementName);
            if (instance == null)
            {
                instance = new MeetingTimeZoneReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// Names are matched on LocalName alone. An element with the same local name in another
        /// namespace is handled exactly like the expected one.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, MeetingTimeZone item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        switch (localName)
                        {
                            case "BaseOffset":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    // The base offset is kept as raw text and is not parsed here,
                                    // so its format is never checked.
                                    item.BaseOffset = value;
                                }
                                break;

                            case "Standard":
                            {
                                // GetReader is asked with "Standard", so it returns the reader
                                // cached under that element name. A new one is created only on the
                                // first lookup.
                                timeChangeReader = TimeChangeReader.GetReader("Standard");
                                // The standard and daylight periods are read by the same reader
                                // type under different names. Each result goes to its own member.
                                item.Standard = timeChangeReader.Read(reader.ReadSubtree());
                                SkipToEndElement(reader, "Standard");
                                break;
                            }
                            case "Daylight":
                            {
                                timeChangeReader = TimeChangeReader.GetReader("Daylight");
                                item.Daylight = timeChangeReader.Read(reader.ReadSubtree());
                                SkipToEndElement(reader, "Daylight");
                                break;
                            }
                            // TimeZoneName is read with ReadContentAsString, while BaseOffset uses
                            // the Read-then-Value pattern. The two members are therefore read in
                            // different ways.
                            case "TimeZoneName":
                                // ReadContentAsString reads the text content and moves the reader
                                // on. It returns an empty string for an empty element.
                                item.TimeZoneName = reader.ReadContentAsString();
                                break;

                            // Unknown names are ignored, so extra elements sent alongside these do
                            // not stop the read.
                            default:
                                break;
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Fills a TimeChange with offset and time text, plus one member that is filled either from an
    /// AbsoluteDate element or from a nested RelativeYearlyRecurrence element.
    /// </summary>
    internal class TimeChangeReader : XmlObjectReader<TimeChange>
    {
        /// <summary>
        /// Reassigned on every RelativeYearlyRecurrence element, so it holds the most recently
        /// looked-up reader.
        /// </summary>
        private RelativeYearlyRecurrenceReader yearlyRecurrenceReader;
        public TimeChangeReader(string elementName)
            : base(elementName)
        {
        }
        public static TimeChangeReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<TimeChangeReader>(elementName);
            if (instance == null)
            {
                instance = new TimeChangeReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// The item arrives from the caller, for example MeetingTimeZoneReader through the
        /// single-argument Read. Members whose elements are absent keep whatever values they
        /// already had.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, TimeChange item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        switch (localName)
                        {
                            case "Offset":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    // Offset is stored as the raw text, with no parsing.
                                    item.Offset = value;
                                }
                                break;

                            case "AbsoluteDate":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.C = Convert.ToDateTime(value);
                                }
                                break;

                            case "RelativeYearlyRecurrence":
                            {
                                // The nested recurrence is read from a subtree. Its fields
                                // therefore cannot leak into this TimeChange's own cases.
                                yearlyRecurrenceReader = RelativeYearlyRecurrenceReader.GetReader("RelativeYearlyRecurrence");
                                // This sets the same member as "AbsoluteDate" above. When both
                                // elements appear, whichever comes later in the document wins.
                                item.C = yearlyRecurrenceReader.Read(reader.ReadSubtree());
                                SkipToEndElement(reader, "RelativeYearlyRecurrence");
                                break;
                            }
                            case "Time":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    // Convert.ToDateTime on text that holds only a time of day
                                    // produces a DateTime on the current date with that time.
                                    item.Time = Convert.ToDateTime(value);
                                }
                                break;

                            case "TimeZoneName":
                                item.TimeZoneName = reader.ReadContentAsString();
                                break;

                            default:
                                break;
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Fills a TimeZoneDefinition with its id and name plus three nested parts. Periods and
    /// TransitionsGroups are collected into arrays through subtree readers, and a single
    /// Transitions element becomes one group.
    /// </summary>
    internal class TimeZoneDefinitionReader : XmlObjectReader<TimeZoneDefinition>
    {
        /// <summary>
        /// Reassigned for every Period child, so it holds the last PeriodReader looked up.
        /// </summary>
        private PeriodReader periodReader;
        /// <summary>
        /// Shared by the TransitionsGroup and Transitions cases. Each case reassigns it with its
        /// own element name.
        /// </summary>
        private TransitionsGroupReader transitionsReader;
        public TimeZoneDefinitionReader(string elementName)
            : base(elementName)
        {
        }
        public static TimeZoneDefinitionReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<TimeZoneDefinitionReader>(elementName);
            if (instance == null)
            {
                instance = new TimeZoneDefinitionReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// Each list case builds a fresh List and assigns a new array. A second Periods element in
        /// the same definition would replace the first one's array rather than add to it.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, TimeZoneDefinition item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        switch (localName)
                        {
                            case "Periods":
                            {
                                // A subtree reader keeps the period loop from running past the
                                // closing "Periods" tag.
                                var periodsReader = reader.ReadSubtree();
                                var periods = new List<Period>();
                                while (HasSubtreeNodes(periodsReader))
                                {
                                    // This loop walks the subtree reader but tests the outer
                                    // reader's node type. The two readers share one position, so
                                    // the test sees the node the subtree reader is on.
                                    if (reader.NodeType == System.Xml.XmlNodeType.Element)
                                    {
                                        string childName = periodsReader.LocalName;
                                        // Only Period children are collected, and any other child
                                        // name is skipped. Three Period elements give an array of
                                        // length three, whatever else sits between them.
                                        switch (childName)
                                        {
                                            case "Period":
                                                periodReader = PeriodReader.GetReader("Period");
                                                // Each Period is given a subtree of the periods
                                                // subtree. The period reader therefore cannot run
                                                // past its own closing tag.
                                                periods.Add(periodReader.Read(periodsReader.ReadSubtree()));
                                                // SkipToEndElement is called on the outer reader with the child's
                                                // name so that it lines up with the end of the
                                                // period that was just read.
                                                SkipToEndElement(reader, "Period");
                                                break;
                                        }
                                    }
                                    // The subtree reader is moved forward by hand on every pass,
                                    // whatever the node is, so the loop cannot stall on a node it
                                    // skips.
                                    Advance(periodsReader);
                                }
                                // When "Periods" has no children, this is an empty array and not
                                // null.
                                item.Periods = periods.ToArray();
                                break;
                            }
                            case "TransitionsGroups":
                            {
                                // Same walk as Periods, collecting TransitionsGroup children into
                                // a list in document order.
                                var groupsReader = reader.ReadSubtree();
                                var groups = new List<TransitionsGroup>();
                                while (HasSubtreeNodes(groupsReader))
                                {
                                    // As with "Periods", the node-type test uses the outer reader.
                                    // It relies on the subtree reader and the outer reader being
                                    // on the same node.
                                    if (reader.NodeType == System.Xml.XmlNodeType.Element)
                                    {
                                        string childName = groupsReader.LocalName;
                                        switch (childName)
                                        {
                                            case "TransitionsGroup":
                                                transitionsReader = TransitionsGroupReader.GetReader("TransitionsGroup");
                                                groups.Add(transitionsReader.Read(groupsReader.ReadSubtree()));
                                                SkipToEndElement(reader, "TransitionsGroup");
                                                break;
                                        }
                                    }
                                    Advance(groupsReader);
                                }
                                // When "TransitionsGroups" has no children, this is an empty array
                                // and not null.
                                item.TransitionsGroups = groups.ToArray();
                                break;
                            }
                            case "Transitions":
                            {
                                // A lone "Transitions" element is read by the same group reader as
                                // each entry in "TransitionsGroups". Only the element name
                                // differs.
                                transitionsReader = TransitionsGroupReader.GetReader("Transitions");
                                // This assigns a single TransitionsGroup, while the
                                // TransitionsGroups case builds an array of them.
                                item.Transitions = transitionsReader.Read(reader.ReadSubtree());
                                SkipToEndElement(reader, "Transitions");
                                break;
                            }
                            // Id and Name are read as plain strings. Both element and attribute
                            // nodes named Id or Name land on these cases.
                            case "Id":
                                item.Id = reader.ReadContentAsString();
                                break;

                            case "Name":
                                item.Name = reader.ReadContentAsString();
                                break;

                            default:
                                break;
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for Period, which maps three text members and ignores everything else.
    /// </summary>
    internal class PeriodReader : XmlObjectReader<Period>
    {
        public PeriodReader(string elementName)
            : base(elementName)
        {
        }
        public static PeriodReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<PeriodReader>(elementName);
            if (instance == null)
            {
                instance = new PeriodReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// Called on a subtree from TimeZoneDefinitionReader, so the loop sees only the nodes of
        /// one Period element.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, Period item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        switch (localName)
                        {
                            case "Bias":
                                // Bias, Name and Id are all kept as raw strings. None of them is
                                // parsed or checked.
                                item.Bias = reader.ReadContentAsString();
                                break;

                            case "Name":
                                item.Name = reader.ReadContentAsString();
                                break;

                            case "Id":
                                item.Id = reader.ReadContentAsString();
                                break;

                            // Names other than Bias, Name and Id are skipped, which leaves those
                            // members untouched.
                            default:
                                break;
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Fills a TransitionsGroup with its id and an ordered list of transitions. Each transition
    /// kind is read by its own child reader, and all of them are merged into one Transition array.
    /// </summary>
    internal class TransitionsGroupReader : XmlObjectReader<TransitionsGroup>
    {
        /// <summary>
        /// One field for each child kind. Each is set from the cache on the first element of that
        /// kind and reset on every later one.
        /// </summary>
        private RecurringDayTransitionReader recurringDayReader;
        private RecurringDateTransitionReader recurringDateReader;
        private AbsoluteDateTransitionReader absoluteDateReader;
        private TransitionReader transitionReader;
        public TransitionsGroupReader(string elementName)
            : base(elementName)
        {
        }
        public static TransitionsGroupReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<TransitionsGroupReader>(elementName);
            if (instance == null)
            {
                instance = new TransitionsGroupReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// The list is built before the loop and written back to the item only after it. The order
        /// of these steps is what produces the append behaviour.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, TransitionsGroup item)
        {
            if (IsAtStart(reader)) Advance(reader);
            // Transitions already on the item are kept and new ones are appended after them.
            // Reading into the same object twice therefore gathers the transitions of both reads
            // rather than replacing the first set.
            var transitions = item.Transitions == null ? new List<Transition>() : new List<Transition>(item.Transitions);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        // Suppose an item already holds one transition and the group contains a
                        // RecurringDayTransition followed by two AbsoluteDateTransition elements.
                        // The final array then has four entries: the old one first, then the three
                        // new ones in document order.
                        switch (localName)
                        {
                            case "RecurringDayTransition":
                            {
                                recurringDayReader = RecurringDayTransitionReader.GetReader("RecurringDayTransition");
                                // All four transition kinds are put into one list in document
                                // order, so the order in which the server sent them is kept.
                                transitions.Add(recurringDayReader.Read(reader.ReadSubtree()));
                                SkipToEndElement(reader, "RecurringDayTransition");
                                break;
                            }
                            case "RecurringDateTransition":
                            {
                                recurringDateReader = RecurringDateTransitionReader.GetReader("RecurringDateTransition");
                                transitions.Add(recurringDateReader.Read(reader.ReadSubtree()));
                                SkipToEndElement(reader, "RecurringDateTransition");
                                break;
                            }
                            case "AbsoluteDateTransition":
                            {
                                absoluteDateReader = AbsoluteDateTransitionReader.GetReader("AbsoluteDateTransition");
                                transitions.Add(absoluteDateReader.Read(reader.ReadSubtree()));
                                SkipToEndElement(reader, "AbsoluteDateTransition");
                                break;
                            }
                            case "Transition":
                            {
                                transitionReader = TransitionReader.GetReader("Transition");
                                // The plain Transition kind goes into the same list. The other
                                // three kinds are also accepted by List<Transition>.Add, so they
                                // are Transition types too.
                                transitions.Add(transitionReader.Read(reader.ReadSubtree()));
                                SkipToEndElement(reader, "Transition");
                                break;
                            }
                            case "Id":
                                // The group's Id is read as plain text, apart from the
                                // transitions.
                                item.Id = reader.ReadContentAsString();
                                break;

                            default:
                                break;
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
            // The item's array is replaced only once the whole element has been read. If a child
            // reader throws partway through, the item keeps its earlier transitions.
            item.Transitions = transitions.ToArray();
        }
    }

    /// <summary>
    /// Reader for Transition. Its only mapped member is the To target. It is called directly for
    /// Transition elements, and through helpers for names the absolute-date and recurring-time
    /// readers do not map.
    /// </summary>
    internal class TransitionReader : XmlObjectReader<Transition>
    {
        /// <summary>
        /// Reassigned on every To element, so it holds the TransitionTargetReader cached under
        /// "To".
        /// </summary>
        private TransitionTargetReader targetReader;
        public TransitionReader(string elementName)
            : base(elementName)
        {
        }
        public static TransitionReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<TransitionReader>(elementName);
            if (instance == null)
            {
                instance = new TransitionReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// When it is called as a helper, the XmlReader it gets is the caller's own, positioned on
        /// one node. Its loop then acts on whatever HasMoreNodes allows from there.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, Transition item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        // Every other name is ignored here, which is where the layered lookup in
                        // the recurring readers ends.
                        if (localName == "To")
                        {
                            // The target is read from a subtree, and SkipToEndElement then moves past the "To"
                            // element.
                            targetReader = TransitionTargetReader.GetReader("To");
                            item.To = targetReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "To");
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for AbsoluteDateTransition. DateTime is parsed here and To is left to the shared
    /// TransitionReader.
    /// </summary>
    internal class AbsoluteDateTransitionReader : XmlObjectReader<AbsoluteDateTransition>
    {
        /// <summary>
        /// Fetched once in the constructor with a null name, unlike the TransitionReader that
        /// TransitionsGroupReader looks up under "Transition".
        /// </summary>
        private TransitionReader transitionReader;
        public AbsoluteDateTransitionReader(string elementName)
            : base(elementName)
        {
            transitionReader = TransitionReader.GetReader(null);
        }
        public static AbsoluteDateTransitionReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<AbsoluteDateTransitionReader>(elementName);
            if (instance == null)
            {
                instance = new AbsoluteDateTransitionReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public override void Read(System.Xml.XmlReader reader, AbsoluteDateTransition item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    // Only "DateTime" is handled here. Other names, "To" among them, go to the
                    // shared transition reader on the same item.
                    if (localName == "DateTime")
                    {
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value = reader.Value;
                            // The member is parsed with Convert.ToDateTime in the current culture,
                            // as every date in these readers is.
                            item.DateTime = Convert.ToDateTime(value);
                        }
                    }
                    else
                    {
                        // The transition reader sees one node at a time, here, and not a subtree.
                        transitionReader.Read(reader, item);
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Fills a TransitionTarget whose Value is the element's text and whose Kind comes from a node
    /// named Kind.
    /// </summary>
    internal class TransitionTargetReader : XmlObjectReader<TransitionTarget>
    {
        public TransitionTargetReader(string elementName)
            : base(elementName)
        {
        }
        public static TransitionTargetReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<TransitionTargetReader>(elementName);
            if (instance == null)
            {
                instance = new TransitionTargetReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// Element or attribute handling and text handling are two separate checks in one pass. A
        /// single node can only ever match one of them.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, TransitionTarget item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        // This test also catches an attribute named "Kind", because the branch
                        // admits attribute nodes as well as elements.
                        if (localName == "Kind")
                        {
                            // On an attribute node, ReadContentAsString returns that attribute's
                            // value.
                            string kind = reader.ReadContentAsString();
                            // The kind text is turned into a value by TransitionTargetKindTypeTextParser.Parse. What that does with
                            // unknown text is up to TransitionTargetKindTypeTextParser.
                            item.Kind = TransitionTargetKindTypeTextParser.Parse(kind);
                        }
                    }
                }
                // Text nodes are checked apart from the element branch, so the text body of the
                // element is stored even when no "Kind" child or attribute exists. When several
                // text nodes are met, the last one wins.
                if (reader.NodeType == System.Xml.XmlNodeType.Text)
                {
                    string text = reader.Value;
                    item.Value = text;
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Middle layer for the day and date transitions. It uses the non-generic base and a plain Read
    /// that takes RecurringTimeTransition.
    /// </summary>
    internal class RecurringTimeTransitionReader : XmlObjectReader
    {
        /// <summary>
        /// The transition helper that this layer falls back to, fetched with a null name.
        /// </summary>
        private TransitionReader transitionReader;
        public RecurringTimeTransitionReader(string elementName)
            : base(elementName)
        {
            transitionReader = TransitionReader.GetReader(null);
        }
        public static RecurringTimeTransitionReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<RecurringTimeTransitionReader>(elementName);
            if (instance == null)
            {
                instance = new RecurringTimeTransitionReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// Not an override. The day and date readers pass it their own items, so both item types
        /// are accepted as RecurringTimeTransition.
        /// </summary>
        public void Read(System.Xml.XmlReader reader, RecurringTimeTransition item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        switch (localName)
                        {
                            // TimeOffset is kept as text, while Month is parsed as an Int32 and
                            // throws on text that is not a number.
                            case "TimeOffset":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.TimeOffset = value;
                                }
                                break;

                            case "Month":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    // Text "11" gives 11. No range check is made here, so "13"
                                    // would be stored as 13.
                                    item.Month = Convert.ToInt32(value);
                                }
                                break;

                            default:
                                // Names this reader does not handle, such as "To", fall back to
                                // the shared transition reader.
                                transitionReader.Read(reader, item);
                                break;
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for RecurringDayTransition. It maps DayOfWeek and Occurrence itself and passes
    /// everything else down to the recurring-time layer.
    /// </summary>
    internal class RecurringDayTransitionReader : XmlObjectReader<RecurringDayTransition>
    {
        /// <summary>
        /// Shared middle-layer reader, fetched once with a null name.
        /// </summary>
        private RecurringTimeTransitionReader recurringReader;
        public RecurringDayTransitionReader(string elementName)
            : base(elementName)
        {
            recurringReader = RecurringTimeTransitionReader.GetReader(null);
        }
        public static RecurringDayTransitionReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<RecurringDayTransitionReader>(elementName);
            if (instance == null)
            {
                instance = new RecurringDayTransitionReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public override void Read(System.Xml.XmlReader reader, RecurringDayTransition item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        switch (localName)
                        {
                            case "DayOfWeek":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    // DayOfWeek is kept as raw text, while Occurrence is parsed as
                                    // an Int32.
                                    item.DayOfWeek = value;
                                }
                                break;

                            case "Occurrence":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    // Text "-1" parses to -1, because Int32 parsing accepts a
                                    // leading sign.
                                    item.Occurrence = Convert.ToInt32(value);
                                }
                                break;

                            default:
                                // Other names fall to the recurring reader, which in turn hands
                                // its leftovers on to the transition reader. The lookup is layered
                                // three deep.
                                recurringReader.Read(reader, item);
                                break;
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for RecurringDateTransition, the date-based counterpart of the day transition reader.
    /// </summary>
    internal class RecurringDateTransitionReader : XmlObjectReader<RecurringDateTransition>
    {
        private RecurringTimeTransitionReader recurringReader;
        public RecurringDateTransitionReader(string elementName)
            : base(elementName)
        {
            recurringReader = RecurringTimeTransitionReader.GetReader(null);
        }
        public static RecurringDateTransitionReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<RecurringDateTransitionReader>(elementName);
            if (instance == null)
            {
                instance = new RecurringDateTransitionReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public override void Read(System.Xml.XmlReader reader, RecurringDateTransition item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    // Only "Day" is read here. Month, TimeOffset and To come through the recurring
                    // reader.
                    if (localName == "Day")
                    {
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value = reader.Value;
                            // Day is parsed as an Int32, the same way as Month and Occurrence.
                            // Text "15" becomes 15, and text that is not a number throws.
                            item.Day = Convert.ToInt32(value);
                        }
                    }
                    else
                    {
                        recurringReader.Read(reader, item);
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Fills an AnnotatedPostalAddress with two text members read directly and one nested
    /// PostalAddress read from a subtree.
    /// </summary>
    internal class AnnotatedPostalAddressReader : XmlObjectReader<AnnotatedPostalAddress>
    {
        /// <summary>
        /// Reassigned on every PostalAddress element, so it holds the reader cached under that
        /// name.
        /// </summary>
        private PostalAddressReader postalAddressReader;
        public AnnotatedPostalAddressReader(string elementName) : base(elementName) { }
        public static AnnotatedPostalAddressReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<AnnotatedPostalAddressReader>(elementName);
            if (instance == null)
            {
                instance = new AnnotatedPostalAddressReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public override void Read(System.Xml.XmlReader reader, AnnotatedPostalAddress item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        // There is no default case. Names other than these three leave the item
                        // unchanged.
                        switch (localName)
                        {
                            case "DisplayName":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    // DisplayName and Annotation take the node's Value exactly as
                                    // it is, without trimming or conversion.
                                    item.DisplayName = value;
                                }
                                break;

                            case "Annotation":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.Annotation = value;
                                }
                                break;

                            case "PostalAddress":
                                // A postal address is read from its own subtree, and SkipToEndElement then moves
                                // past the end of the element.
                                postalAddressReader = PostalAddressReader.GetReader("PostalAddress");
                                // The single-argument Read returns the built address, which
                                // replaces any PostalAddress already on the item.
                                item.PostalAddress = postalAddressReader.Read(reader.ReadSubtree());
                                SkipToEndElement(reader, "PostalAddress");
                                break;
                        }
                    }
                }
                // NeedsAdvance decides whether the loop moves forward here. When it is false, moving forward
                // is left to HasMoreNodes alone.
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Fills OnlineMeetingSettings from three elements. Each element's text is mapped to a value by
    /// its own text parser.
    /// </summary>
    internal class OnlineMeetingSettingsReader : XmlObjectReader<OnlineMeetingSettings>
    {
        public OnlineMeetingSettingsReader(string elementName)
            : base(elementName)
        {
        }
        public static OnlineMeetingSettingsReader GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<OnlineMeetingSettingsReader>(elementName);
            if (instance == null)
            {
                instance = new OnlineMeetingSettingsReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        /// <summary>
        /// Settings whose elements are missing keep their earlier values, because each member is
        /// written only inside its own case.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, OnlineMeetingSettings item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        switch (localName)
                        {
                            case "LobbyBypass":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    // Each setting is turned into a value by its own D method. How
                                    // unknown text is handled is up to those methods.
                                    item.LobbyBypass = LobbyBypassTypeTextParser.Parse(value);
                                }
                                break;

                            case "AccessLevel":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.AccessLevel = OnlineMeetingAccessLevelTypeTextParser.Parse(value);
                                }
                                break;

                            // Presenters follows the same Read-then-Value pattern as the other two
                            // settings, so an empty element leaves it unchanged.
                            case "Presenters":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.Presenters = PresentersTypeTextParser.Parse(value);
                                }
                                break;

                            // Any other name is ignored, so extra settings elements do not
                            // interrupt the read.
                            default:
                                break;
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }
}
