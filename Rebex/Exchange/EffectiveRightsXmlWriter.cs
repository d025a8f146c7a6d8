using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes folder permission settings. The six permission values are always passed to
    /// ValueWriter.C, and only ViewPrivateItems depends on a Specified flag.
    /// </summary>
    internal class EffectiveRightsXmlWriter : XmlObjectWriter<EffectiveRights>
    {
        public EffectiveRightsXmlWriter(string name, string ns) : base(name, ns)
        {
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static EffectiveRightsXmlWriter GetWriter(string name, string ns)
        {
            EffectiveRightsXmlWriter instance = XmlWriterCache.Find<EffectiveRightsXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new EffectiveRightsXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, EffectiveRights value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The order from CreateAssociated to Read is fixed by these calls and defines the
            // element sequence.
            ValueWriter.Write(writer, value.CreateAssociated, "CreateAssociated", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.CreateContents, "CreateContents", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.CreateHierarchy, "CreateHierarchy", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Delete, "Delete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Modify, "Modify", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Read, "Read", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // When the flag is unset, ViewPrivateItems is left out completely, not written as
            // false.
            if (value.ViewPrivateItemsSpecified)
            {
                ValueWriter.Write(writer, value.ViewPrivateItems, "ViewPrivateItems", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
