using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads one domain entry: its name and whether subdomains are included.
    /// </summary>
    internal class SmtpDomainReader : XmlObjectReader<SmtpDomain>
    {
        public SmtpDomainReader(string elementName)
            : base(elementName)
        {
        }

        public static SmtpDomainReader GetReader(string elementName)
        {
            SmtpDomainReader instance = XmlReaderCache.Find<SmtpDomainReader>(elementName);
            if (instance == null)
            {
                instance = new SmtpDomainReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        public override void Read(XmlReader reader, SmtpDomain target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    string localName;
                    if ((localName = reader.LocalName) != null)
                    {
                        if (localName == "Name")
                        {
                            target.Name = reader.ReadContentAsString();
                        }
                        else if (localName == "IncludeSubdomains")
                        {
                            target.IncludeSubdomains = reader.ReadContentAsBoolean();
                            // Marks that IncludeSubdomains was present, so a false read from the
                            // XML can be told apart from a missing element.
                            target.IncludeSubdomainsSpecified = true;
                        }
                    }
                }
                if (NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
}
