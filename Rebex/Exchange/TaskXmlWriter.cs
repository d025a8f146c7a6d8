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
    internal class TaskXmlWriter : XmlObjectWriter<TaskItem>
    {
        private ItemXmlWriter baseWriter;

        private RecurrenceXmlWriter recurrenceWriter;

        /// <summary>
        /// The base writer is unnamed, so the base fields are written into this element.
        /// </summary>
        public TaskXmlWriter(string name, string ns) : base(name, ns)
        {
            baseWriter = ItemXmlWriter.GetWriter(null, ns);
        }

        /// <summary>
        /// Cached per ns + "/" + name, with one instance per pair.
        /// </summary>
        public static TaskXmlWriter GetWriter(string name, string ns)
        {
            TaskXmlWriter instance = XmlWriterCache.Find<TaskXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new TaskXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, TaskItem value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // Base fields must precede ActualWork.
            baseWriter.Write(writer, value);
            if (value.ActualWorkSpecified)
            {
                ValueWriter.Write(writer, value.ActualWork, "ActualWork", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.AssignedTimeSpecified)
            {
                ValueWriter.Write(writer, value.AssignedTime, "AssignedTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, value.BillingInformation, "BillingInformation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.ChangeCountSpecified)
            {
                ValueWriter.Write(writer, value.ChangeCount, "ChangeCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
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
            if (value.CompleteDateSpecified)
            {
                ValueWriter.Write(writer, value.CompleteDate, "CompleteDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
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
            if (value.DelegationStateSpecified)
            {
                ValueWriter.Write(writer, value.DelegationState, "DelegationState", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, value.Delegator, "Delegator", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.DueDateSpecified)
            {
                ValueWriter.Write(writer, value.DueDate, "DueDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.IsAssignmentEditableSpecified)
            {
                ValueWriter.Write(writer, value.IsAssignmentEditable, "IsAssignmentEditable", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.IsCompleteSpecified)
            {
                ValueWriter.Write(writer, value.IsComplete, "IsComplete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.IsRecurringSpecified)
            {
                ValueWriter.Write(writer, value.IsRecurring, "IsRecurring", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.IsTeamTaskSpecified)
            {
                ValueWriter.Write(writer, value.IsTeamTask, "IsTeamTask", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, value.Mileage, "Mileage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, value.Owner, "Owner", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (value.PercentCompleteSpecified)
            {
                ValueWriter.Write(writer, value.PercentComplete, "PercentComplete", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // The recurrence writer is fetched from the cache on each use under the fixed name
            // "Recurrence".
            if (value.Recurrence != null)
            {
                recurrenceWriter = RecurrenceXmlWriter.GetWriter("Recurrence", "http://schemas.microsoft.com/exchange/services/2006/types");
                recurrenceWriter.Write(writer, value.Recurrence);
            }
            if (value.StartDateSpecified)
            {
                ValueWriter.Write(writer, value.StartDate, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (value.StatusSpecified)
            {
                ValueWriter.Write(writer, value.Status, "Status", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, value.StatusDescription, "StatusDescription", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // TotalWork must stay last, because the element order follows the order of these
            // calls.
            if (value.TotalWorkSpecified)
            {
                ValueWriter.Write(writer, value.TotalWork, "TotalWork", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            // This closes only what the opening check above opened.
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
