using Rebex;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Schema;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes extracted entities as seven optional lists in a fixed order. Each list goes inside
    /// its own wrapper element.
    /// </summary>
    internal class EntityExtractionResultXmlWriter : XmlObjectWriter<EntityExtractionResult>
    {
        private AddressEntityXmlWriter addressWriter;

        private MeetingSuggestionXmlWriter meetingSuggestionWriter;

        private TaskSuggestionXmlWriter taskSuggestionWriter;

        private EmailAddressEntityXmlWriter emailAddressWriter;

        private ContactEntityXmlWriter contactWriter;

        private UrlEntityXmlWriter urlWriter;

        private PhoneEntityXmlWriter phoneWriter;

        /// <summary>
        /// No sub-writers are built here; each one is fetched from the cache inside its loop.
        /// </summary>
        public EntityExtractionResultXmlWriter(string name, string ns) : base(name, ns)
        {
        }

        /// <summary>
        /// Cached per ns + "/" + name.
        /// </summary>
        public static EntityExtractionResultXmlWriter GetWriter(string name, string ns)
        {
            EntityExtractionResultXmlWriter instance = XmlWriterCache.Find<EntityExtractionResultXmlWriter>(ns + "/" + name);
            if (instance == null)
            {
                instance = new EntityExtractionResultXmlWriter(name, ns);
                XmlWriterCache.Add(instance);
            }
            return instance;
        }

        public override void Write(XmlWriter writer, EntityExtractionResult value)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // A null list writes nothing, and an empty list writes an empty wrapper. Entries keep
            // their enumeration order.
            if (value.property_Addresses != null)
            {
                // The wrapper uses the fixed "t" prefix, whereas the outer element takes its
                // prefix from XmlNamespacePrefixes.GetPrefix.
                writer.WriteStartElement("t", "Addresses", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (AddressEntity entityAddress in value.property_Addresses)
                {
                    // The lookup repeats on every item, but the same name and namespace always
                    // return the same cached writer.
                    addressWriter = AddressEntityXmlWriter.GetWriter("AddressEntity", "http://schemas.microsoft.com/exchange/services/2006/types");
                    addressWriter.Write(writer, entityAddress);
                }
                writer.WriteEndElement();
            }
            // Same null-versus-empty rule as Addresses.
            if (value.property_MeetingSuggestions != null)
            {
                writer.WriteStartElement("t", "MeetingSuggestions", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (MeetingSuggestion meetingSuggestion in value.property_MeetingSuggestions)
                {
                    meetingSuggestionWriter = MeetingSuggestionXmlWriter.GetWriter("MeetingSuggestion", "http://schemas.microsoft.com/exchange/services/2006/types");
                    meetingSuggestionWriter.Write(writer, meetingSuggestion);
                }
                writer.WriteEndElement();
            }
            if (value.property_TaskSuggestions != null)
            {
                writer.WriteStartElement("t", "TaskSuggestions", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (TaskSuggestion taskSuggestion in value.property_TaskSuggestions)
                {
                    taskSuggestionWriter = TaskSuggestionXmlWriter.GetWriter("TaskSuggestion", "http://schemas.microsoft.com/exchange/services/2006/types");
                    taskSuggestionWriter.Write(writer, taskSuggestion);
                }
                writer.WriteEndElement();
            }
            // Same rule; each entry becomes an EmailAddressEntity element.
            if (value.property_EmailAddresses != null)
            {
                writer.WriteStartElement("t", "EmailAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (EmailAddressEntity emailAddressEntity in value.property_EmailAddresses)
                {
                    emailAddressWriter = EmailAddressEntityXmlWriter.GetWriter("EmailAddressEntity", "http://schemas.microsoft.com/exchange/services/2006/types");
                    emailAddressWriter.Write(writer, emailAddressEntity);
                }
                writer.WriteEndElement();
            }
            if (value.property_Contacts != null)
            {
                writer.WriteStartElement("t", "Contacts", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (ContactEntity contact in value.property_Contacts)
                {
                    contactWriter = ContactEntityXmlWriter.GetWriter("Contact", "http://schemas.microsoft.com/exchange/services/2006/types");
                    contactWriter.Write(writer, contact);
                }
                writer.WriteEndElement();
            }
            if (value.property_Urls != null)
            {
                writer.WriteStartElement("t", "Urls", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (UrlEntity urlEntity in value.property_Urls)
                {
                    urlWriter = UrlEntityXmlWriter.GetWriter("UrlEntity", "http://schemas.microsoft.com/exchange/services/2006/types");
                    urlWriter.Write(writer, urlEntity);
                }
                writer.WriteEndElement();
            }
            // PhoneNumbers is the last list; keep it after Urls.
            if (value.property_PhoneNumbers != null)
            {
                writer.WriteStartElement("t", "PhoneNumbers", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (PhoneEntity phone in value.property_PhoneNumbers)
                {
                    phoneWriter = PhoneEntityXmlWriter.GetWriter("Phone", "http://schemas.microsoft.com/exchange/services/2006/types");
                    phoneWriter.Write(writer, phone);
                }
                writer.WriteEndElement();
            }
            // Closes only what the opening check above opened.
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
