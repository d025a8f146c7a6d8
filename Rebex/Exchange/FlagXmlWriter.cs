using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a follow-up flag. FlagStatus is always passed, while each date is written only when
    /// its matching Set flag is true.
    /// </summary>
    internal class FlagXmlWriter : XmlObjectWriter<Flag>
    {
        public FlagXmlWriter(string name, string ns) : base(name, ns)
        {
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static FlagXmlWriter GetWriter(string name, string ns)
        {
            FlagXmlWriter instance = XmlWriterCache.Find<FlagXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new FlagXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, Flag value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // FlagStatus comes first and has no guard.
            ValueWriter.Write(writer, value.FlagStatus, "FlagStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // These guards use the Set flags, not Specified, and each one gates only its own date.
            if (value.property_StartDateSet)
            {
                ValueWriter.Write(writer, value.StartDate, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.property_DueDateSet)
            {
                ValueWriter.Write(writer, value.DueDate, "DueDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // CompleteDate must stay after DueDate to keep the element order.
            if (value.property_CompleteDateSet)
            {
                ValueWriter.Write(writer, value.CompleteDate, "CompleteDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
