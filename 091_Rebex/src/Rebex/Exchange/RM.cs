using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
    /// <summary>
    /// Base reader for settings sections; it reads no fields and only moves past the element it is
    /// given.
    /// </summary>
    internal class RM : BE<BJY>
    {
        public RM(string elementName)
            : base(elementName)
        {
        }

        /// <summary>
        /// Cached per element name through ZE, the same way as the other readers.
        /// </summary>
        public static RM UE(string elementName)
        {
            RM instance = ZE.R<RM>(elementName);
            if (instance == null)
            {
                instance = new RM(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        /// <summary>
        /// Nothing is assigned here, so unknown elements in a settings section are skipped without
        /// error.
        /// </summary>
        public override void WE(XmlReader reader, BJY target)
        {
            if (OE(reader))
            {
                AE(reader);
            }
            do
            {
                if (YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
}
