using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Base reader for settings sections; it reads no fields and only moves past the element it is
    /// given.
    /// </summary>
    internal class ServiceConfigurationReader : XmlObjectReader<ServiceConfiguration>
    {
        public ServiceConfigurationReader(string elementName)
            : base(elementName)
        {
        }

        /// <summary>
        /// Cached per element name through XmlReaderCache, the same way as the other readers.
        /// </summary>
        public static ServiceConfigurationReader GetReader(string elementName)
        {
            ServiceConfigurationReader instance = XmlReaderCache.Find<ServiceConfigurationReader>(elementName);
            if (instance == null)
            {
                instance = new ServiceConfigurationReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        /// <summary>
        /// Nothing is assigned here, so unknown elements in a settings section are skipped without
        /// error.
        /// </summary>
        public override void Read(XmlReader reader, ServiceConfiguration target)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }
            do
            {
                if (NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
}
