using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;



namespace Rebex.Exchange
{
    internal class BP : BE<KYY>
    {
        private IntervalRecurrencePatternReader itemReader;
        public BP(string elementName)
            : base(elementName)
        {
            // The shared reader is fetched once, here, with a null name, so it is reused for every
            // call rather than being looked up per element.
            itemReader = IntervalRecurrencePatternReader.UE(null);
        }
        public static BP UE(string elementName)
        {
            // Readers are cached by element name through ZE, so this returns the cached one when
            // it exists. Only on a miss is a reader built and registered.
            var instance = ZE.R<BP>(elementName);
            if (instance == null)
            {
                instance = new BP(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, KYY item)
        {
            // OE checks the reader's start position and, when it returns true, AE moves the reader
            // forward once before the loop begins.
            if (OE(reader)) AE(reader);
            do
            {
                // Elements and attributes are both handed to the shared item reader. This reader
                // adds no fields of its own, so every name it gets is resolved by that reader.
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    {
                        itemReader.WE(reader, item);
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class FP : BE<UYY>
    {
        private IntervalRecurrencePatternReader itemReader;
        public FP(string elementName)
            : base(elementName)
        {
            itemReader = IntervalRecurrencePatternReader.UE(null);
        }
        public static FP UE(string elementName)
        {
            var instance = ZE.R<FP>(elementName);
            if (instance == null)
            {
                instance = new FP(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, UYY item)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    {
                        itemReader.WE(reader, item);
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class XP : BE<GYY>
    {
        private IntervalRecurrencePatternReader itemReader;
        public XP(string elementName)
            : base(elementName)
        {
            itemReader = IntervalRecurrencePatternReader.UE(null);
        }
        public static XP UE(string elementName)
        {
            var instance = ZE.R<XP>(elementName);
            if (instance == null)
            {
                instance = new XP(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, GYY item)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    {
                        itemReader.WE(reader, item);
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class MP : HE
    {
        public MP(string elementName)
            : base(elementName)
        {
        }
        public static MP UE(string elementName)
        {
            var instance = ZE.R<MP>(elementName);
            if (instance == null)
            {
                instance = new MP(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public void WE(System.Xml.XmlReader reader, LYY item)
        {
            if (OE(reader)) AE(reader);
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
                                item.D = Convert.ToDateTime(value);
                            }
                        }
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class DI : BE<NYY>
    {
        private MP rangeReader;
        public DI(string elementName)
            : base(elementName)
        {
            rangeReader = MP.UE(null);
        }
        public static DI UE(string elementName)
        {
            var instance = ZE.R<DI>(elementName);
            if (instance == null)
            {
                instance = new DI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, NYY item)
        {
            if (OE(reader)) AE(reader);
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
                            item.C = Convert.ToDateTime(value);
                        }
                    }
                    else
                    {
                        // The range reader is given the outer reader and not a subtree, so it
                        // reads only the current node. It does not walk on to siblings itself.
                        rangeReader.WE(reader, item);
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class CI : BE<EYY>
    {
        private MP rangeReader;
        public CI(string elementName)
            : base(elementName)
        {
            rangeReader = MP.UE(null);
        }
        public static CI UE(string elementName)
        {
            var instance = ZE.R<CI>(elementName);
            if (instance == null)
            {
                instance = new CI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, EYY item)
        {
            if (OE(reader)) AE(reader);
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
                            item.O = Convert.ToInt32(value);
                        }
                    }
                    else
                    {
                        rangeReader.WE(reader, item);
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class WI : BE<SYY>
    {
        private MP rangeReader;
        public WI(string elementName)
            : base(elementName)
        {
            rangeReader = MP.UE(null);
        }
        public static WI UE(string elementName)
        {
            var instance = ZE.R<WI>(elementName);
            if (instance == null)
            {
                instance = new WI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, SYY item)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    {
                        // This range has no fields of its own. Everything, the start date
                        // included, comes through the shared range reader.
                        rangeReader.WE(reader, item);
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class YI : BE<VYY>
    {
        private JS itemIdReader;
        public YI(string elementName)
            : base(elementName)
        {
        }
        public static YI UE(string elementName)
        {
            var instance = ZE.R<YI>(elementName);
            if (instance == null)
            {
                instance = new YI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, VYY item)
        {
            if (OE(reader)) AE(reader);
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
                                // subtree, and TE then moves the outer reader past the end of that
                                // element.
                                itemIdReader = JS.UE("ItemId");
                                item.D = itemIdReader.WE(reader.ReadSubtree());
                                // TE has to follow the subtree read. Without it, the outer loop
                                // would carry on inside the child element and see its fields as
                                // this item's own.
                                TE(reader, "ItemId");
                                break;

                            case "Start":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.C = Convert.ToDateTime(value);
                                }
                                break;

                            case "End":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    // Start, End and OriginalStart each take their own member. Any
                                    // of them left out stays at its earlier value.
                                    item.O = Convert.ToDateTime(value);
                                }
                                break;

                            case "OriginalStart":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.A = Convert.ToDateTime(value);
                                }
                                break;
                        }
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class OI : BE<ZYY>
    {
        public OI(string elementName)
            : base(elementName)
        {
        }
        public static OI UE(string elementName)
        {
            var instance = ZE.R<OI>(elementName);
            if (instance == null)
            {
                instance = new OI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, ZYY item)
        {
            if (OE(reader)) AE(reader);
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
                                item.D = Convert.ToDateTime(value);
                            }
                        }
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class AI : BE<HYY>
    {
        private TI timeChangeReader;
        public AI(string elementName)
            : base(elementName)
        {
        }
        public static AI UE(string elementName)
        {
            var instance = ZE.R<AI>(elementName);
            if (instance == null)
            {
                instance = new AI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, HYY item)
        {
            if (OE(reader)) AE(reader);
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
                                    item.D = value;
                                }
                                break;

                            case "Standard":
                            {
                                timeChangeReader = TI.UE("Standard");
                                // The standard and daylight periods are read by the same reader
                                // type under different names. Each result goes to its own member.
                                item.C = timeChangeReader.WE(reader.ReadSubtree());
                                TE(reader, "Standard");
                                break;
                            }
                            case "Daylight":
                            {
                                timeChangeReader = TI.UE("Daylight");
                                item.O = timeChangeReader.WE(reader.ReadSubtree());
                                TE(reader, "Daylight");
                                break;
                            }
                            case "TimeZoneName":
                                // ReadContentAsString reads the text content and moves the reader
                                // on. It returns an empty string for an empty element.
                                item.A = reader.ReadContentAsString();
                                break;

                            default:
                                break;
                        }
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class TI : BE<PYY>
    {
        private RelativeYearlyRecurrenceReader yearlyRecurrenceReader;
        public TI(string elementName)
            : base(elementName)
        {
        }
        public static TI UE(string elementName)
        {
            var instance = ZE.R<TI>(elementName);
            if (instance == null)
            {
                instance = new TI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, PYY item)
        {
            if (OE(reader)) AE(reader);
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
                                    item.D = value;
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
                                yearlyRecurrenceReader = RelativeYearlyRecurrenceReader.UE("RelativeYearlyRecurrence");
                                // This sets the same member as "AbsoluteDate" above. When both
                                // elements appear, whichever comes later in the document wins.
                                item.C = yearlyRecurrenceReader.WE(reader.ReadSubtree());
                                TE(reader, "RelativeYearlyRecurrence");
                                break;
                            }
                            case "Time":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.O = Convert.ToDateTime(value);
                                }
                                break;

                            case "TimeZoneName":
                                item.A = reader.ReadContentAsString();
                                break;

                            default:
                                break;
                        }
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class JI : BE<IYY>
    {
        private RI periodReader;
        private QI transitionsReader;
        public JI(string elementName)
            : base(elementName)
        {
        }
        public static JI UE(string elementName)
        {
            var instance = ZE.R<JI>(elementName);
            if (instance == null)
            {
                instance = new JI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, IYY item)
        {
            if (OE(reader)) AE(reader);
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
                                while (JE(periodsReader))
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
                                                periodReader = RI.UE("Period");
                                                periods.Add(periodReader.WE(periodsReader.ReadSubtree()));
                                                // TE is called on the outer reader with the child's
                                                // name so that it lines up with the end of the
                                                // period that was just read.
                                                TE(reader, "Period");
                                                break;
                                        }
                                    }
                                    // The subtree reader is moved forward by hand on every pass,
                                    // whatever the node is, so the loop cannot stall on a node it
                                    // skips.
                                    AE(periodsReader);
                                }
                                // When "Periods" has no children, this is an empty array and not
                                // null.
                                item.D = periods.ToArray();
                                break;
                            }
                            case "TransitionsGroups":
                            {
                                var groupsReader = reader.ReadSubtree();
                                var groups = new List<FYY>();
                                while (JE(groupsReader))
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
                                                transitionsReader = QI.UE("TransitionsGroup");
                                                groups.Add(transitionsReader.WE(groupsReader.ReadSubtree()));
                                                TE(reader, "TransitionsGroup");
                                                break;
                                        }
                                    }
                                    AE(groupsReader);
                                }
                                // When "TransitionsGroups" has no children, this is an empty array
                                // and not null.
                                item.C = groups.ToArray();
                                break;
                            }
                            case "Transitions":
                            {
                                // A lone "Transitions" element is read by the same group reader as
                                // each entry in "TransitionsGroups". Only the element name
                                // differs.
                                transitionsReader = QI.UE("Transitions");
                                item.O = transitionsReader.WE(reader.ReadSubtree());
                                TE(reader, "Transitions");
                                break;
                            }
                            case "Id":
                                item.A = reader.ReadContentAsString();
                                break;

                            case "Name":
                                item.T = reader.ReadContentAsString();
                                break;

                            default:
                                break;
                        }
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class RI : BE<BYY>
    {
        public RI(string elementName)
            : base(elementName)
        {
        }
        public static RI UE(string elementName)
        {
            var instance = ZE.R<RI>(elementName);
            if (instance == null)
            {
                instance = new RI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, BYY item)
        {
            if (OE(reader)) AE(reader);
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
                                item.D = reader.ReadContentAsString();
                                break;

                            case "Name":
                                item.C = reader.ReadContentAsString();
                                break;

                            case "Id":
                                item.O = reader.ReadContentAsString();
                                break;

                            default:
                                break;
                        }
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class QI : BE<FYY>
    {
        private NI recurringDayReader;
        private EI recurringDateReader;
        private UI absoluteDateReader;
        private KI transitionReader;
        public QI(string elementName)
            : base(elementName)
        {
        }
        public static QI UE(string elementName)
        {
            var instance = ZE.R<QI>(elementName);
            if (instance == null)
            {
                instance = new QI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, FYY item)
        {
            if (OE(reader)) AE(reader);
            // Transitions already on the item are kept and new ones are appended after them.
            // Reading into the same object twice therefore gathers the transitions of both reads
            // rather than replacing the first set.
            var transitions = item.D == null ? new List<XYY>() : new List<XYY>(item.D);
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
                                recurringDayReader = NI.UE("RecurringDayTransition");
                                // All four transition kinds are put into one list in document
                                // order, so the order in which the server sent them is kept.
                                transitions.Add(recurringDayReader.WE(reader.ReadSubtree()));
                                TE(reader, "RecurringDayTransition");
                                break;
                            }
                            case "RecurringDateTransition":
                            {
                                recurringDateReader = EI.UE("RecurringDateTransition");
                                transitions.Add(recurringDateReader.WE(reader.ReadSubtree()));
                                TE(reader, "RecurringDateTransition");
                                break;
                            }
                            case "AbsoluteDateTransition":
                            {
                                absoluteDateReader = UI.UE("AbsoluteDateTransition");
                                transitions.Add(absoluteDateReader.WE(reader.ReadSubtree()));
                                TE(reader, "AbsoluteDateTransition");
                                break;
                            }
                            case "Transition":
                            {
                                transitionReader = KI.UE("Transition");
                                transitions.Add(transitionReader.WE(reader.ReadSubtree()));
                                TE(reader, "Transition");
                                break;
                            }
                            case "Id":
                                // The group's Id is read as plain text, apart from the
                                // transitions.
                                item.C = reader.ReadContentAsString();
                                break;

                            default:
                                break;
                        }
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
            // The item's array is replaced only once the whole element has been read. If a child
            // reader throws partway through, the item keeps its earlier transitions.
            item.D = transitions.ToArray();
        }
    }

    internal class KI : BE<XYY>
    {
        private GI targetReader;
        public KI(string elementName)
            : base(elementName)
        {
        }
        public static KI UE(string elementName)
        {
            var instance = ZE.R<KI>(elementName);
            if (instance == null)
            {
                instance = new KI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, XYY item)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Attribute)
                {
                    string localName = reader.LocalName;
                    {
                        if (localName == "To")
                        {
                            // The target is read from a subtree, and TE then moves past the "To"
                            // element.
                            targetReader = GI.UE("To");
                            item.D = targetReader.WE(reader.ReadSubtree());
                            TE(reader, "To");
                        }
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class UI : BE<MYY>
    {
        private KI transitionReader;
        public UI(string elementName)
            : base(elementName)
        {
            transitionReader = KI.UE(null);
        }
        public static UI UE(string elementName)
        {
            var instance = ZE.R<UI>(elementName);
            if (instance == null)
            {
                instance = new UI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, MYY item)
        {
            if (OE(reader)) AE(reader);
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
                            item.C = Convert.ToDateTime(value);
                        }
                    }
                    else
                    {
                        // The transition reader sees one node at a time, here, and not a subtree.
                        transitionReader.WE(reader, item);
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class GI : BE<DOY>
    {
        public GI(string elementName)
            : base(elementName)
        {
        }
        public static GI UE(string elementName)
        {
            var instance = ZE.R<GI>(elementName);
            if (instance == null)
            {
                instance = new GI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, DOY item)
        {
            if (OE(reader)) AE(reader);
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
                            item.D = JSC.D(kind);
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
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class LI : HE
    {
        private KI transitionReader;
        public LI(string elementName)
            : base(elementName)
        {
            transitionReader = KI.UE(null);
        }
        public static LI UE(string elementName)
        {
            var instance = ZE.R<LI>(elementName);
            if (instance == null)
            {
                instance = new LI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public void WE(System.Xml.XmlReader reader, COY item)
        {
            if (OE(reader)) AE(reader);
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
                                    item.O = value;
                                }
                                break;

                            case "Month":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.A = Convert.ToInt32(value);
                                }
                                break;

                            default:
                                // Names this reader does not handle, such as "To", fall back to
                                // the shared transition reader.
                                transitionReader.WE(reader, item);
                                break;
                        }
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class NI : BE<WOY>
    {
        private LI recurringReader;
        public NI(string elementName)
            : base(elementName)
        {
            recurringReader = LI.UE(null);
        }
        public static NI UE(string elementName)
        {
            var instance = ZE.R<NI>(elementName);
            if (instance == null)
            {
                instance = new NI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, WOY item)
        {
            if (OE(reader)) AE(reader);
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
                                    item.T = value;
                                }
                                break;

                            case "Occurrence":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.J = Convert.ToInt32(value);
                                }
                                break;

                            default:
                                // Other names fall to the recurring reader, which in turn hands
                                // its leftovers on to the transition reader. The lookup is layered
                                // three deep.
                                recurringReader.WE(reader, item);
                                break;
                        }
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class EI : BE<YOY>
    {
        private LI recurringReader;
        public EI(string elementName)
            : base(elementName)
        {
            recurringReader = LI.UE(null);
        }
        public static EI UE(string elementName)
        {
            var instance = ZE.R<EI>(elementName);
            if (instance == null)
            {
                instance = new EI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, YOY item)
        {
            if (OE(reader)) AE(reader);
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
                            item.R = Convert.ToInt32(value);
                        }
                    }
                    else
                    {
                        recurringReader.WE(reader, item);
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class SI : BE<OOY>
    {
        private ZZ postalAddressReader;
        public SI(string elementName) : base(elementName) { }
        public static SI UE(string elementName)
        {
            var instance = ZE.R<SI>(elementName);
            if (instance == null)
            {
                instance = new SI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, OOY item)
        {
            if (OE(reader)) AE(reader);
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
                                    item.D = value;
                                }
                                break;

                            case "Annotation":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.C = value;
                                }
                                break;

                            case "PostalAddress":
                                // A postal address is read from its own subtree, and TE then moves
                                // past the end of the element.
                                postalAddressReader = ZZ.UE("PostalAddress");
                                item.O = postalAddressReader.WE(reader.ReadSubtree());
                                TE(reader, "PostalAddress");
                                break;
                        }
                    }
                }
                // YE decides whether the loop moves forward here. When it is false, moving forward
                // is left to RE alone.
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    internal class VI : BE<AOY>
    {
        public VI(string elementName)
            : base(elementName)
        {
        }
        public static VI UE(string elementName)
        {
            var instance = ZE.R<VI>(elementName);
            if (instance == null)
            {
                instance = new VI(elementName);
                ZE.Q(instance);
            }
            return instance;
        }
        public override void WE(System.Xml.XmlReader reader, AOY item)
        {
            if (OE(reader)) AE(reader);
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
                                    item.D = RSC.D(value);
                                }
                                break;

                            case "AccessLevel":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.C = QSC.D(value);
                                }
                                break;

                            case "Presenters":
                                if (!reader.IsEmptyElement)
                                {
                                    reader.Read();
                                    string value = reader.Value;
                                    item.O = KSC.D(value);
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }
}
