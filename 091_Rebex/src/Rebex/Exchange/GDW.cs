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
    internal class GDW : TPC<ZOY>
    {
        private MFC baseWriter;

        private LDW recurrenceWriter;

        /// <summary>
        /// The base writer is unnamed, so the base fields are written into this element.
        /// </summary>
        public GDW(string name, string ns) : base(name, ns)
        {
            baseWriter = MFC.YE(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name, with one instance per pair.
        /// </summary>
        public static GDW YE(string name, string ns)
        {
            GDW instance = (GDW)VE.T<GDW>(ns + "/" + name);
            if (instance == null)
            {
                instance = new GDW(name, ns);
                VE.J(instance);
            }
            return instance;
        }

        public override void WE(XmlWriter writer, ZOY value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
            }
            // Base fields must precede ActualWork.
            baseWriter.WE(writer, value);
            if (value.property_ActualWorkSpecified)
            {
                ValueWriter.C(writer, value.property_ActualWork, "ActualWork", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            if (value.property_AssignedTimeSpecified)
            {
                ValueWriter.C(writer, value.property_AssignedTime, "AssignedTime", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            ValueWriter.C(writer, value.property_BillingInformation, "BillingInformation", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            if (value.property_ChangeCountSpecified)
            {
                ValueWriter.C(writer, value.property_ChangeCount, "ChangeCount", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            // A null list writes nothing, while an empty list writes an empty Companies element.
            // Each entry becomes a String child, and entries are written in enumeration order.
            if (value.property_Companies != null)
            {
                // The "t" prefix is fixed here, whereas the outer element takes its prefix from
                // QPC.V.
                writer.WriteStartElement("t", "Companies", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (string company in value.property_Companies)
                {
                    ValueWriter.C(writer, company, "String", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
                }
                writer.WriteEndElement();
            }
            if (value.property_CompleteDateSpecified)
            {
                ValueWriter.C(writer, value.property_CompleteDate, "CompleteDate", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            // Contacts follows the same rule as Companies: null omits it, and empty writes an
            // empty wrapper.
            if (value.property_Contacts != null)
            {
                writer.WriteStartElement("t", "Contacts", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (string contact in value.property_Contacts)
                {
                    ValueWriter.C(writer, contact, "String", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
                }
                writer.WriteEndElement();
            }
            if (value.property_DelegationStateSpecified)
            {
                ValueWriter.C(writer, value.property_DelegationState, "DelegationState", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            ValueWriter.C(writer, value.property_Delegator, "Delegator", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            if (value.property_DueDateSpecified)
            {
                ValueWriter.C(writer, value.property_DueDate, "DueDate", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            if (value.property_IsAssignmentEditableSpecified)
            {
                ValueWriter.C(writer, value.property_IsAssignmentEditable, "IsAssignmentEditable", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            if (value.property_IsCompleteSpecified)
            {
                ValueWriter.C(writer, value.property_IsComplete, "IsComplete", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            if (value.property_IsRecurringSpecified)
            {
                ValueWriter.C(writer, value.property_IsRecurring, "IsRecurring", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            if (value.property_IsTeamTaskSpecified)
            {
                ValueWriter.C(writer, value.property_IsTeamTask, "IsTeamTask", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            ValueWriter.C(writer, value.property_Mileage, "Mileage", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            ValueWriter.C(writer, value.property_Owner, "Owner", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            if (value.property_PercentCompleteSpecified)
            {
                ValueWriter.C(writer, value.property_PercentComplete, "PercentComplete", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            // The recurrence writer is fetched from the cache on each use under the fixed name
            // "Recurrence".
            if (value.property_Recurrence != null)
            {
                recurrenceWriter = LDW.YE("Recurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                recurrenceWriter.WE(writer, value.property_Recurrence);
            }
            if (value.property_StartDateSpecified)
            {
                ValueWriter.C(writer, value.property_StartDate, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            if (value.property_StatusSpecified)
            {
                ValueWriter.C(writer, value.property_Status, "Status", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            ValueWriter.C(writer, value.property_StatusDescription, "StatusDescription", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            // TotalWork must stay last, because the element order follows the order of these
            // calls.
            if (value.property_TotalWorkSpecified)
            {
                ValueWriter.C(writer, value.property_TotalWork, "TotalWork", "http://schemas.microsoft.com/exchange/services/2006/types", JPC.D);
            }
            // This closes only what the opening check above opened.
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
