using System;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads the unified messaging configuration: two flags and a dial string.
    /// </summary>
    internal class HM : BE<JRY>
    {
        private RM baseReader;

        public HM(string elementName)
            : base(elementName)
        {
            // Unknown elements go to the empty base reader and are skipped.
            baseReader = RM.UE(null);
        }

        public static HM UE(string elementName)
        {
            HM instance = ZE.R<HM>(elementName);
            if (instance == null)
            {
                instance = new HM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        public override void WE(XmlReader reader, JRY target)
        {
            if (OE(reader))
            {
                AE(reader);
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
                            target.N = Convert.ToBoolean(value);
                        }
                    }
                    else if (text == "PlayOnPhoneDialString")
                    {
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value2 = reader.Value;
                            // The dial string is stored as read, without any checking.
                            target.V = value2;
                        }
                    }
                    else if (text == "PlayOnPhoneEnabled")
                    {
                        if (!reader.IsEmptyElement)
                        {
                            reader.Read();
                            string value3 = reader.Value;
                            target.Z = Convert.ToBoolean(value3);
                        }
                    }
                    else
                    {
                        baseReader.WE(reader, target);
                    }
                }

                if (YE)
                {
                    AE(reader);
                }
            } while (RE(reader));
        }
    }
}
