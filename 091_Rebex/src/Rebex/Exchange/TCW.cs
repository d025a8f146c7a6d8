using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a follow-up flag. FlagStatus is always passed, while each date is written only when
    /// its matching Set flag is true.
    /// </summary>
    internal class TCW : TPC<GAY>
    {
        public TCW(string name, string ns) : base(name, ns)
        {
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static TCW YE(string name, string ns)
        {
            TCW instance = (TCW)VE.T<TCW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new TCW(name, ns);
                VE.J(instance);
            }
            return instance;
        }

        public override void WE(XmlWriter writer, GAY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
            }
            // FlagStatus comes first and has no guard.
            ValueWriter.C(writer, value.property_FlagStatus, "FlagStatus", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            // These guards use the Set flags, not Specified, and each one gates only its own date.
            if (value.property_StartDateSet)
            {
                ValueWriter.C(writer, value.property_StartDate, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            if (value.property_DueDateSet)
            {
                ValueWriter.C(writer, value.property_DueDate, "DueDate", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            // CompleteDate must stay after DueDate to keep the element order.
            if (value.property_CompleteDateSet)
            {
                ValueWriter.C(writer, value.property_CompleteDate, "CompleteDate", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
