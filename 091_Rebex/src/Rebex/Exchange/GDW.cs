using Rebex;
using System;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a task: base item fields inline, followed by the task fields in schema order. Each
    /// value type is guarded by its Specified flag, while reference fields are passed through
    /// unguarded.
    /// </summary>
    internal class GDW : XmlObjectWriter<ZOY>
    {
        private ItemXmlWriter baseWriter;

        private LDW recurrenceWriter;

        /// <summary>
        /// The base writer is unnamed, so the base fields are written into this element.
        /// </summary>
        public GDW(string name, string ns) : base(name, ns)
        {
            baseWriter = ItemXmlWriter.GetWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name, with one instance per pair.
        /// </summary>
        public static GDW YE(string name, string ns)
        {
            GDW instance = (GDW)XmlWriterCache.Find<GDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new GDW(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, ZOY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Base fields must precede ActualWork.
            baseWriter.Write(writer, value);
            if (value.AK)
            {
                ValueWriter.Write(writer, value.YK, "ActualWork", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.JK)
            {
                ValueWriter.Write(writer, value.TK, "AssignedTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, value.RK, "BillingInformation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.KK)
            {
                ValueWriter.Write(writer, value.QK, "ChangeCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // A null list writes nothing, while an empty list writes an empty Companies element.
            // Each entry becomes a String child, and entries are written in enumeration order.
            if (value.property_Companies != null)
            {
                // The "t" prefix is fixed here, whereas the outer element takes its prefix from
                // XmlNamespacePrefixes.GetPrefix.
                writer.WriteStartElement("t", "Companies", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (string company in value.property_Companies)
                {
                    ValueWriter.Write(writer, company, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if (value.GK)
            {
                ValueWriter.Write(writer, value.UK, "CompleteDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // Contacts follows the same rule as Companies: null omits it, and empty writes an
            // empty wrapper.
            if (value.property_Contacts != null)
            {
                writer.WriteStartElement("t", "Contacts", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (string contact in value.property_Contacts)
                {
                    ValueWriter.Write(writer, contact, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if (value.EK)
            {
                ValueWriter.Write(writer, value.NK, "DelegationState", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, value.SK, "Delegator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.ZK)
            {
                ValueWriter.Write(writer, value.VK, "DueDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.PK)
            {
                ValueWriter.Write(writer, value.HK, "IsAssignmentEditable", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.BK)
            {
                ValueWriter.Write(writer, value.IK, "IsComplete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.NA)
            {
                ValueWriter.Write(writer, value.LA, "IsRecurring", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.XK)
            {
                ValueWriter.Write(writer, value.FK, "IsTeamTask", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, value.VR, "Mileage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.MK, "Owner", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.CU)
            {
                ValueWriter.Write(writer, value.DU, "PercentComplete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // The recurrence writer is fetched from the cache on each use under the fixed name
            // "Recurrence".
            if (value.LT != null)
            {
                recurrenceWriter = LDW.YE("Recurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                recurrenceWriter.Write(writer, value.LT);
            }
            if (value.YU)
            {
                ValueWriter.Write(writer, value.WU, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.AU)
            {
                ValueWriter.Write(writer, value.OU, "Status", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, value.TU, "StatusDescription", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // TotalWork must stay last, because the element order follows the order of these
            // calls.
            if (value.RU)
            {
                ValueWriter.Write(writer, value.JU, "TotalWork", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // This closes only what the opening check above opened.
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
