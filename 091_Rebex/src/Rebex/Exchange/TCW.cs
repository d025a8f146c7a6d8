using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a follow-up flag. FlagStatus is always passed, while each date is written only when
    /// its matching Set flag is true.
    /// </summary>
    internal class TCW : XmlObjectWriter<GAY>
    {
        public TCW(string name, string ns) : base(name, ns)
        {
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static TCW YE(string name, string ns)
        {
            TCW instance = (TCW)XmlWriterCache.Find<TCW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new TCW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, GAY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // FlagStatus comes first and has no guard.
            ValueWriter.Write(writer, value.D, "FlagStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // These guards use the Set flags, not Specified, and each one gates only its own date.
            if (value.property_StartDateSet)
            {
                ValueWriter.Write(writer, value.C, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.property_DueDateSet)
            {
                ValueWriter.Write(writer, value.A, "DueDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // CompleteDate must stay after DueDate to keep the element order.
            if (value.property_CompleteDateSet)
            {
                ValueWriter.Write(writer, value.J, "CompleteDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
