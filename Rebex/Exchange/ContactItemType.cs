/*
 * Contact item extending ItemType with names, addresses, phones, personal dates, certificates and
 * reporting lines. Dictionary-like data sits in arrays of entry objects keyed by enums, and
 * nothing here stops two entries sharing a key. Optional value fields have Specified flags;
 * strings and arrays are null when absent.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class ContactItemType : Rebex.Exchange.ItemType {
        public string FileAs;
        public Rebex.Exchange.FileAsMappingType FileAsMapping;
        public bool FileAsMappingSpecified;
        public string DisplayName;
        public string GivenName;
        public string Initials;
        public string MiddleName;
        public string Nickname;
        /// <summary>
        /// CompleteName repeats name parts held in GivenName, MiddleName, Surname and Nickname; the
        /// two sets are not synchronized here.
        /// </summary>
        public Rebex.Exchange.CompleteNameType CompleteName;
        public string CompanyName;
        public Rebex.Exchange.EmailAddressDictionaryEntryType[] EmailAddresses;
        public Rebex.Exchange.PhysicalAddressDictionaryEntryType[] PhysicalAddresses;
        public Rebex.Exchange.PhoneNumberDictionaryEntryType[] PhoneNumbers;
        public string AssistantName;
        /// <summary>
        /// Birthday and WeddingAnniversary default to DateTime.MinValue, so only their Specified
        /// flags show they are set.
        /// </summary>
        public System.DateTime Birthday;
        public bool BirthdaySpecified;
        public string BusinessHomePage;
        public string[] Children;
        public string[] Companies;
        public Rebex.Exchange.ContactSourceType ContactSource;
        public bool ContactSourceSpecified;
        public string Department;
        public string Generation;
        public Rebex.Exchange.ImAddressDictionaryEntryType[] ImAddresses;
        public string JobTitle;
        public string Manager;
        public string Mileage;
        public string OfficeLocation;
        /// <summary>
        /// PostalAddressIndex uses PhysicalAddressIndexType, a different enum from the
        /// PhysicalAddressKeyType keys of PhysicalAddresses, and nothing here relates the two.
        /// </summary>
        public Rebex.Exchange.PhysicalAddressIndexType PostalAddressIndex;
        public bool PostalAddressIndexSpecified;
        public string Profession;
        public string SpouseName;
        public string Surname;
        public System.DateTime WeddingAnniversary;
        public bool WeddingAnniversarySpecified;
        public bool HasPicture;
        public bool HasPictureSpecified;
        public string PhoneticFullName;
        public string PhoneticFirstName;
        public string PhoneticLastName;
        public string Alias;
        public string Notes;
        public byte[] Photo;
        /// <summary>
        /// Each certificate field is a jagged byte array; every inner array is separate and may
        /// itself be null.
        /// </summary>
        public byte[][] UserSMIMECertificate;
        public byte[][] MSExchangeCertificate;
        public string DirectoryId;
        public Rebex.Exchange.SingleRecipientType ManagerMailbox;
        public Rebex.Exchange.EmailAddressType[] DirectReports;
        public ContactItemType() {
        }
    }
}
