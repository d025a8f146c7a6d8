using System;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads the unified messaging configuration: two flags and a dial string.
    /// </summary>
    internal class UnifiedMessagingConfigurationReader : XmlObjectReader<UnifiedMessagingConfiguration>
    {
        private ServiceConfigurationReader baseReader;

        public UnifiedMessagingConfigurationReader(string elementName)
            : base(elementName)
        {
            // Unknown elements go to the empty base reader and are skipped.
            baseReader = ServiceConfigurationReader.GetReader(null);
        }

        public static UnifiedMessagingConfigurationReader GetReader(string elementName)
        {
            UnifiedMessagingConfigurationReader instance = XmlReaderCache.Find<UnifiedMessagingConfigurationReader>(elementName);
            if (instance == null)
            {
                instance = new UnifiedMessagingConfigurationReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, UnifiedMessagingConfiguration target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    string text = reader.LocalName;

                    if (text == "UmEnabled")
                    {
                        // Empty elements are skipped, so the target keeps its earlier value.
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value = reader.Value;
                            // Only "True" or "False" in any case are accepted; other text throws
                            // FormatException.
                            target.UmEnabled = Convert.ToBoolean(value);
                        }
                    }
                    else if (text == "PlayOnPhoneDialString")
                    {
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value2 = reader.Value;
                            // The dial string is stored as read, without any checking.
                            target.PlayOnPhoneDialString = value2;
                        }
                    }
                    else if (text == "PlayOnPhoneEnabled")
                    {
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value3 = reader.Value;
                            target.PlayOnPhoneEnabled = Convert.ToBoolean(value3);
                        }
                    }
                    else
                    {
                        baseReader.Read(reader, target);
                    }
                }

                if (NeedsAdvance)
                {
                    Advance(reader);
                }
            } while (HasMoreNodes(reader));
        }
    }
}
