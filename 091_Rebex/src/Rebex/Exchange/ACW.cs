using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes folder permission settings. The six permission values are always passed to
    /// ValueWriter.C, and only ViewPrivateItems depends on a Specified flag.
    /// </summary>
    internal class ACW : XmlObjectWriter<UAY>
    {
        public ACW(string name, string ns) : base(name, ns)
        {
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static ACW YE(string name, string ns)
        {
            ACW instance = (ACW)XmlWriterCache.Find<ACW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new ACW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, UAY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The order from CreateAssociated to Read is fixed by these calls and defines the
            // element sequence.
            ValueWriter.Write(writer, value.D, "CreateAssociated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.C, "CreateContents", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.O, "CreateHierarchy", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.A, "Delete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.T, "Modify", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.J, "Read", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // When the flag is unset, ViewPrivateItems is left out completely, not written as
            // false.
            if (value.Q)
            {
                ValueWriter.Write(writer, value.R, "ViewPrivateItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
