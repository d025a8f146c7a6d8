using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;



namespace Rebex.Exchange
{
    internal class BP : XmlObjectReader<KYY>
    {
        private IntervalRecurrencePatternReader itemReader;
        public BP(string elementName)
            : base(elementName)
        {
            // The shared reader is fetched once, here, with a null name, so it is reused for every
            // call rather than being looked up per element.
            itemReader = IntervalRecurrencePatternReader.GetReader(null);
        }
        public static BP GetReader(string elementName)
        {
            // Readers are cached by element name through XmlReaderCache, so this returns the cached one when
            // it exists. Only on a miss is a reader built and registered.
            var instance = XmlReaderCache.Find<BP>(elementName);
            if (instance == null)
            {
                instance = new BP(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public override void Read(System.Xml.XmlReader reader, KYY item)
        {
            // IsAtStart checks the reader's start position and, when it returns true, Advance moves the reader
            // forward once before the loop begins.
            if (IsAtStart(reader)) Advance(reader);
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

    internal class FP : XmlObjectReader<UYY>
    {
        private IntervalRecurrencePatternReader itemReader;
        public FP(string elementName)
            : base(elementName)
        {
            itemReader = IntervalRecurrencePatternReader.GetReader(null);
        }
        public static FP GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<FP>(elementName);
            if (instance == null)
            {
                instance = new FP(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public override void Read(System.Xml.XmlReader reader, UYY item)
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

    internal class XP : XmlObjectReader<GYY>
    {
        private IntervalRecurrencePatternReader itemReader;
        public XP(string elementName)
            : base(elementName)
        {
            itemReader = IntervalRecurrencePatternReader.GetReader(null);
        }
        public static XP GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<XP>(elementName);
            if (instance == null)
            {
                instance = new XP(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public override void Read(System.Xml.XmlReader reader, GYY item)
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

    internal class MP : XmlObjectReader
    {
        public MP(string elementName)
            : base(elementName)
        {
        }
        public static MP GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<MP>(elementName);
            if (instance == null)
            {
                instance = new MP(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public void Read(System.Xml.XmlReader reader, LYY item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        if (localName == "StartDate")
                        {
                            // An empty element has no text node, so the value is left as it was.
                            // Otherwise Read would move onto the next sibling and parse the wrong
                            // node.
                            if (!reader.IsEmptyElement)
                            {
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

    internal class DI : XmlObjectReader<EndDateRecurrence>
    {
        private MP rangeReader;
        public DI(string elementName)
            : base(elementName)
        {
            rangeReader = MP.GetReader(null);
        }
        public static DI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<DI>(elementName);
            if (instance == null)
            {
                instance = new DI(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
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

    internal class CI : XmlObjectReader<NumberedRecurrence>
    {
        private MP rangeReader;
        public CI(string elementName)
            : base(elementName)
        {
            rangeReader = MP.GetReader(null);
        }
        public static CI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<CI>(elementName);
            if (instance == null)
            {
                instance = new CI(elementName);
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
                            item.NumberOfOccurrences = Convert.ToInt32(value);
                        }
                    }
                    else
                    {
                        rangeReader.Read(reader, item);
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    internal class WI : XmlObjectReader<NoEndRecurrence>
    {
        private MP rangeReader;
        public WI(string elementName)
            : base(elementName)
        {
            rangeReader = MP.GetReader(null);
        }
        public static WI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<WI>(elementName);
            if (instance == null)
            {
                instance = new WI(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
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

    internal class YI : XmlObjectReader<OccurrenceInfo>
    {
        private ItemIdReader itemIdReader;
        public YI(string elementName)
            : base(elementName)
        {
        }
        public static YI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<YI>(elementName);
            if (instance == null)
            {
                instance = new YI(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public override void Read(System.Xml.XmlReader reader, OccurrenceInfo item)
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
                            case "ItemId":
                                // A child reader is looked up per element by name. It is given a
                                // subtree, and SkipToEndElement then moves the outer reader past the end of that
                                // element.
                                itemIdReader = ItemIdReader.GetReader("ItemId");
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

    internal class OI : XmlObjectReader<DeletedOccurrence>
    {
        public OI(string elementName)
            : base(elementName)
        {
        }
        public static OI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<OI>(elementName);
            if (instance == null)
            {
                instance = new OI(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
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

    internal class AI : XmlObjectReader<HYY>
    {
        private TI timeChangeReader;
        public AI(string elementName)
            : base(elementName)
        {
        }
        public static AI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<AI>(elementName);
            if (instance == null)
            {
                instance = new AI(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public override void Read(System.Xml.XmlReader reader, HYY item)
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
                                timeChangeReader = TI.GetReader("Standard");
                                // The standard and daylight periods are read by the same reader
                                // type under different names. Each result goes to its own member.
                                item.Standard = timeChangeReader.Read(reader.ReadSubtree());
                                SkipToEndElement(reader, "Standard");
                                break;
                            }
                            case "Daylight":
                            {
                                timeChangeReader = TI.GetReader("Daylight");
                                item.Daylight = timeChangeReader.Read(reader.ReadSubtree());
                                SkipToEndElement(reader, "Daylight");
                                break;
                            }
                            case "TimeZoneName":
                                // ReadContentAsString reads the text content and moves the reader
                                // on. It returns an empty string for an empty element.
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

    internal class TI : XmlObjectReader<TimeChange>
    {
        private RelativeYearlyRecurrenceReader yearlyRecurrenceReader;
        public TI(string elementName)
            : base(elementName)
        {
        }
        public static TI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<TI>(elementName);
            if (instance == null)
            {
                instance = new TI(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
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

    internal class JI : XmlObjectReader<TimeZoneDefinition>
    {
        private RI periodReader;
        private QI transitionsReader;
        public JI(string elementName)
            : base(elementName)
        {
        }
        public static JI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<JI>(elementName);
            if (instance == null)
            {
                instance = new JI(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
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
                                var periods = new List<BYY>();
                                while (HasSubtreeNodes(periodsReader))
                                {
                                    // This loop walks the subtree reader but tests the outer
                                    // reader's node type. The two readers share one position, so
                                    // the test sees the node the subtree reader is on.
                                    if (reader.NodeType == System.Xml.XmlNodeType.Element)
                                    {
                                        string childName = periodsReader.LocalName;
                                        switch (childName)
                                        {
                                            case "Period":
                                                periodReader = RI.GetReader("Period");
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
                                                transitionsReader = QI.GetReader("TransitionsGroup");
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
                                transitionsReader = QI.GetReader("Transitions");
                                item.Transitions = transitionsReader.Read(reader.ReadSubtree());
                                SkipToEndElement(reader, "Transitions");
                                break;
                            }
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

    internal class RI : XmlObjectReader<BYY>
    {
        public RI(string elementName)
            : base(elementName)
        {
        }
        public static RI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<RI>(elementName);
            if (instance == null)
            {
                instance = new RI(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public override void Read(System.Xml.XmlReader reader, BYY item)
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

                            default:
                                break;
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    internal class QI : XmlObjectReader<TransitionsGroup>
    {
        private NI recurringDayReader;
        private EI recurringDateReader;
        private UI absoluteDateReader;
        private KI transitionReader;
        public QI(string elementName)
            : base(elementName)
        {
        }
        public static QI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<QI>(elementName);
            if (instance == null)
            {
                instance = new QI(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public override void Read(System.Xml.XmlReader reader, TransitionsGroup item)
        {
            if (IsAtStart(reader)) Advance(reader);
            // Transitions already on the item are kept and new ones are appended after them.
            // Reading into the same object twice therefore gathers the transitions of both reads
            // rather than replacing the first set.
            var transitions = item.D == null ? new List<Transition>() : new List<Transition>(item.D);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        switch (localName)
                        {
                            case "RecurringDayTransition":
                            {
                                recurringDayReader = NI.GetReader("RecurringDayTransition");
                                // All four transition kinds are put into one list in document
                                // order, so the order in which the server sent them is kept.
                                transitions.Add(recurringDayReader.Read(reader.ReadSubtree()));
                                SkipToEndElement(reader, "RecurringDayTransition");
                                break;
                            }
                            case "RecurringDateTransition":
                            {
                                recurringDateReader = EI.GetReader("RecurringDateTransition");
                                transitions.Add(recurringDateReader.Read(reader.ReadSubtree()));
                                SkipToEndElement(reader, "RecurringDateTransition");
                                break;
                            }
                            case "AbsoluteDateTransition":
                            {
                                absoluteDateReader = UI.GetReader("AbsoluteDateTransition");
                                transitions.Add(absoluteDateReader.Read(reader.ReadSubtree()));
                                SkipToEndElement(reader, "AbsoluteDateTransition");
                                break;
                            }
                            case "Transition":
                            {
                                transitionReader = KI.GetReader("Transition");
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
            item.D = transitions.ToArray();
        }
    }

    internal class KI : XmlObjectReader<Transition>
    {
        private GI targetReader;
        public KI(string elementName)
            : base(elementName)
        {
        }
        public static KI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<KI>(elementName);
            if (instance == null)
            {
                instance = new KI(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public override void Read(System.Xml.XmlReader reader, Transition item)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        if (localName == "To")
                        {
                            // The target is read from a subtree, and SkipToEndElement then moves past the "To"
                            // element.
                            targetReader = GI.GetReader("To");
                            item.To = targetReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "To");
                        }
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    internal class UI : XmlObjectReader<AbsoluteDateTransition>
    {
        private KI transitionReader;
        public UI(string elementName)
            : base(elementName)
        {
            transitionReader = KI.GetReader(null);
        }
        public static UI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<UI>(elementName);
            if (instance == null)
            {
                instance = new UI(elementName);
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

    internal class GI : XmlObjectReader<TransitionTarget>
    {
        public GI(string elementName)
            : base(elementName)
        {
        }
        public static GI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<GI>(elementName);
            if (instance == null)
            {
                instance = new GI(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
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
                            string kind = reader.ReadContentAsString();
                            // The kind text is turned into a value by JSC.D. What that does with
                            // unknown text is up to JSC.
                            item.Kind = JSC.Parse(kind);
                        }
                    }
                }
                // Text nodes are checked apart from the element branch, so the text body of the
                // element is stored even when no "Kind" child or attribute exists. When several
                // text nodes are met, the last one wins.
                if (reader.NodeType == System.Xml.XmlNodeType.Text)
                {
                    string text = reader.Value;
                    item.C = text;
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    internal class LI : XmlObjectReader
    {
        private KI transitionReader;
        public LI(string elementName)
            : base(elementName)
        {
            transitionReader = KI.GetReader(null);
        }
        public static LI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<LI>(elementName);
            if (instance == null)
            {
                instance = new LI(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        public void Read(System.Xml.XmlReader reader, COY item)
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

    internal class NI : XmlObjectReader<RecurringDayTransition>
    {
        private LI recurringReader;
        public NI(string elementName)
            : base(elementName)
        {
            recurringReader = LI.GetReader(null);
        }
        public static NI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<NI>(elementName);
            if (instance == null)
            {
                instance = new NI(elementName);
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

    internal class EI : XmlObjectReader<RecurringDateTransition>
    {
        private LI recurringReader;
        public EI(string elementName)
            : base(elementName)
        {
            recurringReader = LI.GetReader(null);
        }
        public static EI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<EI>(elementName);
            if (instance == null)
            {
                instance = new EI(elementName);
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

    internal class SI : XmlObjectReader<AnnotatedPostalAddress>
    {
        private ZZ postalAddressReader;
        public SI(string elementName) : base(elementName) { }
        public static SI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<SI>(elementName);
            if (instance == null)
            {
                instance = new SI(elementName);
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
                        switch (localName)
                        {
                            case "DisplayName":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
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
                                postalAddressReader = ZZ.GetReader("PostalAddress");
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

    internal class VI : XmlObjectReader<OnlineMeetingSettings>
    {
        public VI(string elementName)
            : base(elementName)
        {
        }
        public static VI GetReader(string elementName)
        {
            var instance = XmlReaderCache.Find<VI>(elementName);
            if (instance == null)
            {
                instance = new VI(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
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
                                    item.LobbyBypass = RSC.Parse(value);
                                }
                                break;

                            case "AccessLevel":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.AccessLevel = QSC.Parse(value);
                                }
                                break;

                            case "Presenters":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.Presenters = KSC.Parse(value);
                                }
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
}
