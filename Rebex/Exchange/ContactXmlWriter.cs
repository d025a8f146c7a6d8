using System;
using System.Xml;
using System.Xml.XPath;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writes a contact. It first writes the shared item fields through itemWriter, then the
    /// contact-specific fields, following the order of the server's contact schema.
    /// </summary>
    internal class ContactXmlWriter : XmlObjectWriter<Contact>
    {
        private ItemXmlWriter itemWriter;
        private CompleteNameXmlWriter completeNameWriter;
        private EmailAddressDictionaryEntryXmlWriter emailAddressWriter;
        private PhysicalAddressDictionaryEntryXmlWriter physicalAddressWriter;
        private PhoneNumberDictionaryEntryXmlWriter phoneNumberWriter;
        private ImAddressDictionaryEntryXmlWriter imAddressWriter;
        private SingleRecipientXmlWriter managerMailboxWriter;
        private EmailAddressXmlWriter directReportWriter;

        public ContactXmlWriter(string name, string ns) : base(name, ns)
        {
            // The item writer is created with a null name, so its fields are written inside this
            // contact's element rather than inside a nested element of their own.
            itemWriter = ItemXmlWriter.GetWriter(null, ns);
        }

        public static ContactXmlWriter GetWriter(string name, string ns)
        {
            var writer = XmlWriterCache.Find<ContactXmlWriter>(ns + "/" + name);
            if (writer == null)
            {
                writer = new ContactXmlWriter(name, ns);
                XmlWriterCache.Add(writer);
            }
            return writer;
        }

        /// <summary>
        /// Value-type fields are guarded by a bool flag so that an unset value is not sent as its
        /// default. Reference fields and lists are skipped when they are null.
        /// </summary>
        public override void Write(XmlWriter writer, Contact contact)
        {
            if (ElementName != null)
            {
                writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }
            // The base item fields have to come before every contact field. Moving this call would
            // break the schema sequence the server expects.
            itemWriter.Write(writer, contact);
            ValueWriter.Write(writer, contact.FileAs, "FileAs", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // FileAsMappingSpecified decides whether FileAsMapping is sent at all. Without it, the enum's default
            // value would be written for every contact.
            if (contact.FileAsMappingSpecified)
            {
                ValueWriter.Write(writer, contact.FileAsMapping, "FileAsMapping", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, contact.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.GivenName, "GivenName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.Initials, "Initials", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.MiddleName, "MiddleName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.Nickname, "Nickname", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.CompleteName != null)
            {
                // The writer is fetched again on every call and stored in a field. The field only
                // holds the last writer used and carries no state between calls.
                completeNameWriter = CompleteNameXmlWriter.GetWriter("CompleteName", "http://schemas.microsoft.com/exchange/services/2006/types");
                completeNameWriter.Write(writer, contact.CompleteName);
            }
            ValueWriter.Write(writer, contact.CompanyName, "CompanyName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // A null list leaves out the whole EmailAddresses element. An empty list still writes
            // an empty EmailAddresses wrapper.
            if (contact.EmailAddresses != null)
            {
                writer.WriteStartElement("t", "EmailAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
                // Every entry goes through the writer registered under "Entry". That same key is
                // also used for physical addresses, phone numbers and IM addresses, but each one
                // uses a different writer class, so the lookups do not collide.
                foreach (EmailAddressDictionaryEntry emailAddress in contact.EmailAddresses)
                {
                    emailAddressWriter = EmailAddressDictionaryEntryXmlWriter.GetWriter("Entry", "http://schemas.microsoft.com/exchange/services/2006/types");
                    emailAddressWriter.Write(writer, emailAddress);
                }
                writer.WriteEndElement();
            }
            if (contact.PhysicalAddresses != null)
            {
                writer.WriteStartElement("t", "PhysicalAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (PhysicalAddressDictionaryEntry physicalAddress in contact.PhysicalAddresses)
                {
                    physicalAddressWriter = PhysicalAddressDictionaryEntryXmlWriter.GetWriter("Entry", "http://schemas.microsoft.com/exchange/services/2006/types");
                    physicalAddressWriter.Write(writer, physicalAddress);
                }
                writer.WriteEndElement();
            }
            if (contact.PhoneNumbers != null)
            {
                writer.WriteStartElement("t", "PhoneNumbers", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (PhoneNumberDictionaryEntry phoneNumber in contact.PhoneNumbers)
                {
                    phoneNumberWriter = PhoneNumberDictionaryEntryXmlWriter.GetWriter("Entry", "http://schemas.microsoft.com/exchange/services/2006/types");
                    phoneNumberWriter.Write(writer, phoneNumber);
                }
                writer.WriteEndElement();
            }
            ValueWriter.Write(writer, contact.AssistantName, "AssistantName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            // Birthday is written only when BirthdaySpecified is set. Without the flag, an unset date would go
            // out as its default value.
            if (contact.BirthdaySpecified)
            {
                ValueWriter.Write(writer, contact.Birthday, "Birthday", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, contact.BusinessHomePage, "BusinessHomePage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.Children != null)
            {
                writer.WriteStartElement("t", "Children", "http://schemas.microsoft.com/exchange/services/2006/types");
                // Each child becomes its own String element inside Children. Duplicates are
                // written as they are.
                foreach (string child in contact.Children)
                {
                    ValueWriter.Write(writer, child, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if (contact.Companies != null)
            {
                writer.WriteStartElement("t", "Companies", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (string company in contact.Companies)
                {
                    ValueWriter.Write(writer, company, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            // ContactSource is written only when ContactSourceSpecified is set. The same flag-then-value pattern
            // applies to PostalAddressIndex (PostalAddressIndexSpecified), WeddingAnniversary (WeddingAnniversarySpecified) and HasPicture (HasPictureSpecified).
            if (contact.ContactSourceSpecified)
            {
                ValueWriter.Write(writer, contact.ContactSource, "ContactSource", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, contact.Department, "Department", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.Generation, "Generation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.ImAddresses != null)
            {
                writer.WriteStartElement("t", "ImAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (ImAddressDictionaryEntry imAddress in contact.ImAddresses)
                {
                    imAddressWriter = ImAddressDictionaryEntryXmlWriter.GetWriter("Entry", "http://schemas.microsoft.com/exchange/services/2006/types");
                    imAddressWriter.Write(writer, imAddress);
                }
                writer.WriteEndElement();
            }
            ValueWriter.Write(writer, contact.JobTitle, "JobTitle", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.Manager, "Manager", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.Mileage, "Mileage", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.OfficeLocation, "OfficeLocation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.PostalAddressIndexSpecified)
            {
                ValueWriter.Write(writer, contact.PostalAddressIndex, "PostalAddressIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, contact.Profession, "Profession", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.SpouseName, "SpouseName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.Surname, "Surname", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.WeddingAnniversarySpecified)
            {
                ValueWriter.Write(writer, contact.WeddingAnniversary, "WeddingAnniversary", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            if (contact.HasPictureSpecified)
            {
                ValueWriter.Write(writer, contact.HasPicture, "HasPicture", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }
            ValueWriter.Write(writer, contact.PhoneticFullName, "PhoneticFullName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.PhoneticFirstName, "PhoneticFirstName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.PhoneticLastName, "PhoneticLastName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.Alias, "Alias", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.Notes, "Notes", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            ValueWriter.Write(writer, contact.Photo, "Photo", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.UserSMIMECertificate != null)
            {
                writer.WriteStartElement("t", "UserSMIMECertificate", "http://schemas.microsoft.com/exchange/services/2006/types");
                // Each certificate is written as a separate Base64Binary element. A null list
                // leaves out the wrapper element, but an empty list still writes it.
                foreach (byte[] certificate in contact.UserSMIMECertificate)
                {
                    ValueWriter.Write(writer, certificate, "Base64Binary", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            if (contact.MSExchangeCertificate != null)
            {
                writer.WriteStartElement("t", "MSExchangeCertificate", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (byte[] certificate in contact.MSExchangeCertificate)
                {
                    ValueWriter.Write(writer, certificate, "Base64Binary", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                }
                writer.WriteEndElement();
            }
            ValueWriter.Write(writer, contact.DirectoryId, "DirectoryId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            if (contact.ManagerMailbox != null)
            {
                // ManagerMailbox and each DirectReports Mailbox use different writer classes, SingleRecipientXmlWriter
                // and SBC, even though both describe a mailbox.
                managerMailboxWriter = SingleRecipientXmlWriter.GetObjectXmlWriter("ManagerMailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
                managerMailboxWriter.WriteObject(writer, contact.ManagerMailbox);
            }
            if (contact.DirectReports != null)
            {
                writer.WriteStartElement("t", "DirectReports", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (EwsEmailAddress directReport in contact.DirectReports)
                {
                    directReportWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
                    directReportWriter.Write(writer, directReport);
                }
                writer.WriteEndElement();
            }
            if (ElementName != null)
            {
                writer.WriteEndElement();
            }
        }
    }
}
