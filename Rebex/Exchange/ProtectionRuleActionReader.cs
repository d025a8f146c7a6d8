using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a rule action: its name, parsed through ProtectionRuleActionKindTypeParser.Parse, and its list of arguments.
    /// </summary>
    internal class ProtectionRuleActionReader : XmlObjectReader<ProtectionRuleAction>
    {
        private ProtectionRuleArgumentReader argumentReader;

        public ProtectionRuleActionReader(string elementName)
            : base(elementName)
        {
        }

        public static ProtectionRuleActionReader GetReader(string elementName)
        {
            ProtectionRuleActionReader instance = XmlReaderCache.Find<ProtectionRuleActionReader>(elementName);
            if (instance == null)
            {
                instance = new ProtectionRuleActionReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, ProtectionRuleAction target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            // Arguments already on the target are kept, and new ones are added in document order.
            List<ProtectionRuleArgument> list = ((target.Argument == null) ? new List<ProtectionRuleArgument>() : new List<ProtectionRuleArgument>(target.Argument));
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    string localName;
                    if ((localName = reader.LocalName) != null)
                    {
                        if (localName == "Argument")
                        {
                            argumentReader = ProtectionRuleArgumentReader.GetReader("Argument");
                            list.Add(argumentReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "Argument");
                        }
                        else if (localName == "Name")
                        {
                            string s = reader.ReadContentAsString();
                            // The name text is passed to ProtectionRuleActionKindTypeParser.Parse, so an unrecognised action name is
                            // handled there.
                            target.Name = ProtectionRuleActionKindTypeParser.Parse(s);
                        }
                    }
                }
                if (NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
            // An action with no Argument children gets an empty array.
            target.Argument = list.ToArray();
        }
    }
}
