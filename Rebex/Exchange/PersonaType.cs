/*
 * Aggregated person record. Single-valued fields such as DisplayName, EmailAddress and PhoneNumber
 * sit beside many arrays of attributed values, each element pairing a value with attribution
 * strings; nothing here keeps the single fields in step with the arrays or checks the attribution
 * strings against the Id of any entry in Attributions. Only CreationTime and RelevanceScore have
 * Specified flags; every other field is a reference that is null when absent.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PersonaType {
        /// <summary>
        /// PersonaId reuses ItemIdType, so it carries an Id and a ChangeKey.
        /// </summary>
        public Rebex.Exchange.ItemIdType PersonaId;
        /// <summary>
        /// Named PersonaTypeValue because a C# member may not share its enclosing class's name;
        /// like PersonaObjectStatus it is a free string.
        /// </summary>
        public string PersonaTypeValue;
        public string PersonaObjectStatus;
        public System.DateTime CreationTime;
        public bool CreationTimeSpecified;
        /// <summary>
        /// Each Bodies element wraps a BodyContentType with its own BodyTypeType format.
        /// </summary>
        public Rebex.Exchange.BodyContentAttributedValueType[] Bodies;
        /// <summary>
        /// Sort keys and headers are stored strings; nothing here derives them from the name
        /// fields.
        /// </summary>
        public string DisplayNameFirstLastSortKey;
        public string DisplayNameLastFirstSortKey;
        public string CompanyNameSortKey;
        public string HomeCitySortKey;
        public string WorkCitySortKey;
        public string DisplayNameFirstLastHeader;
        public string DisplayNameLastFirstHeader;
        public string FileAsHeader;
        /// <summary>
        /// The three display name forms are independent strings.
        /// </summary>
        public string DisplayName;
        public string DisplayNameFirstLast;
        public string DisplayNameLastFirst;
        public string FileAs;
        public string DisplayNamePrefix;
        public string GivenName;
        public string MiddleName;
        public string Surname;
        public string Generation;
        public string Nickname;
        public string YomiCompanyName;
        public string YomiFirstName;
        public string YomiLastName;
        public string Title;
        public string Department;
        public string CompanyName;
        public string Location;
        /// <summary>
        /// EmailAddress and the EmailAddresses array are separate, so one may be set without the
        /// other.
        /// </summary>
        public Rebex.Exchange.EmailAddressType EmailAddress;
        public Rebex.Exchange.EmailAddressType[] EmailAddresses;
        public Rebex.Exchange.PersonaPhoneNumberType PhoneNumber;
        public string ImAddress;
        public string HomeCity;
        public string WorkCity;
        /// <summary>
        /// RelevanceScoreSpecified is needed because an unset int also reads as 0.
        /// </summary>
        public int RelevanceScore;
        public bool RelevanceScoreSpecified;
        public Rebex.Exchange.FolderIdType[] FolderIds;
        public Rebex.Exchange.PersonaAttributionType[] Attributions;
        /// <summary>
        /// In every attributed array a null array and an empty one are both possible and distinct.
        /// </summary>
        public Rebex.Exchange.AttributedStringType[] DisplayNames;
        public Rebex.Exchange.AttributedStringType[] FileAses;
        public Rebex.Exchange.AttributedStringType[] FileAsIds;
        public Rebex.Exchange.AttributedStringType[] DisplayNamePrefixes;
        public Rebex.Exchange.AttributedStringType[] GivenNames;
        public Rebex.Exchange.AttributedStringType[] MiddleNames;
        public Rebex.Exchange.AttributedStringType[] Surnames;
        public Rebex.Exchange.AttributedStringType[] Generations;
        public Rebex.Exchange.AttributedStringType[] Nicknames;
        public Rebex.Exchange.AttributedStringType[] Initials;
        public Rebex.Exchange.AttributedStringType[] YomiCompanyNames;
        public Rebex.Exchange.AttributedStringType[] YomiFirstNames;
        public Rebex.Exchange.AttributedStringType[] YomiLastNames;
        /// <summary>
        /// Phone arrays come in numbered pairs such as BusinessPhoneNumbers and
        /// BusinessPhoneNumbers2, and each array is independent of its partner.
        /// </summary>
        public Rebex.Exchange.PhoneNumberAttributedValueType[] BusinessPhoneNumbers;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] BusinessPhoneNumbers2;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] HomePhones;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] HomePhones2;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] MobilePhones;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] MobilePhones2;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] AssistantPhoneNumbers;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] CallbackPhones;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] CarPhones;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] HomeFaxes;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] OrganizationMainPhones;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] OtherFaxes;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] OtherTelephones;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] OtherPhones2;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] Pagers;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] RadioPhones;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] TelexNumbers;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] TTYTDDPhoneNumbers;
        public Rebex.Exchange.PhoneNumberAttributedValueType[] WorkFaxes;
        /// <summary>
        /// Emails1, Emails2 and Emails3 are three separate attributed email arrays, not one list.
        /// </summary>
        public Rebex.Exchange.EmailAddressAttributedValueType[] Emails1;
        public Rebex.Exchange.EmailAddressAttributedValueType[] Emails2;
        public Rebex.Exchange.EmailAddressAttributedValueType[] Emails3;
        public Rebex.Exchange.AttributedStringType[] BusinessHomePages;
        public Rebex.Exchange.AttributedStringType[] PersonalHomePages;
        public Rebex.Exchange.AttributedStringType[] OfficeLocations;
        /// <summary>
        /// ImAddresses, ImAddresses2 and ImAddresses3 are likewise three independent arrays.
        /// </summary>
        public Rebex.Exchange.AttributedStringType[] ImAddresses;
        public Rebex.Exchange.AttributedStringType[] ImAddresses2;
        public Rebex.Exchange.AttributedStringType[] ImAddresses3;
        /// <summary>
        /// Address arrays wrap PersonaPostalAddressType values, which carry their own optional
        /// coordinates.
        /// </summary>
        public Rebex.Exchange.PostalAddressAttributedValueType[] BusinessAddresses;
        public Rebex.Exchange.PostalAddressAttributedValueType[] HomeAddresses;
        public Rebex.Exchange.PostalAddressAttributedValueType[] OtherAddresses;
        public Rebex.Exchange.AttributedStringType[] Titles;
        public Rebex.Exchange.AttributedStringType[] Departments;
        public Rebex.Exchange.AttributedStringType[] CompanyNames;
        public Rebex.Exchange.AttributedStringType[] Managers;
        public Rebex.Exchange.AttributedStringType[] AssistantNames;
        public Rebex.Exchange.AttributedStringType[] Professions;
        public Rebex.Exchange.AttributedStringType[] SpouseNames;
        /// <summary>
        /// Children is the one attributed array whose values are themselves string arrays.
        /// </summary>
        public Rebex.Exchange.StringArrayAttributedValueType[] Children;
        public Rebex.Exchange.AttributedStringType[] Schools;
        public Rebex.Exchange.AttributedStringType[] Hobbies;
        /// <summary>
        /// Anniversaries and birthdays are attributed strings, so no DateTime parsing happens here.
        /// </summary>
        public Rebex.Exchange.AttributedStringType[] WeddingAnniversaries;
        public Rebex.Exchange.AttributedStringType[] Birthdays;
        public Rebex.Exchange.AttributedStringType[] Locations;
        /// <summary>
        /// ExtendedProperties wraps ExtendedPropertyType values, whose Value is an untyped object.
        /// </summary>
        public Rebex.Exchange.ExtendedPropertyAttributedValueType[] ExtendedProperties;
        public PersonaType() {
        }
    }
}
