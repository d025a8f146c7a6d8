/*
 * Maps a colon-separated property path token, such as an item header, a contact field or a
 * distribution list member path, to its DictionaryURIType member. Parse is static and stateless,
 * and unknown tokens raise an exception instead of yielding a default.
 */
namespace Rebex.Exchange;

using System;

internal class DictionaryURITypeParser
{
    public static DictionaryURIType Parse(string value)
    {
        switch (value)
        {
            case "item:InternetMessageHeader":
                return DictionaryURIType.itemInternetMessageHeader;
            case "contacts:ImAddress":
                return DictionaryURIType.contactsImAddress;
            // Enum identifiers cannot hold colons, so the segments are joined:
            // "contacts:PhysicalAddress:Street" becomes contactsPhysicalAddressStreet, keeping the
            // lowercase prefix.
            case "contacts:PhysicalAddress:Street":
                return DictionaryURIType.contactsPhysicalAddressStreet;
            case "contacts:PhysicalAddress:City":
                return DictionaryURIType.contactsPhysicalAddressCity;
            case "contacts:PhysicalAddress:State":
                return DictionaryURIType.contactsPhysicalAddressState;
            case "contacts:PhysicalAddress:CountryOrRegion":
                return DictionaryURIType.contactsPhysicalAddressCountryOrRegion;
            case "contacts:PhysicalAddress:PostalCode":
                return DictionaryURIType.contactsPhysicalAddressPostalCode;
            case "contacts:PhoneNumber":
                return DictionaryURIType.contactsPhoneNumber;
            case "contacts:EmailAddress":
                return DictionaryURIType.contactsEmailAddress;
            case "distributionlist:Members:Member":
                return DictionaryURIType.distributionlistMembersMember;
            default:
                // Only full paths are accepted, so a partial path such as
                // "contacts:PhysicalAddress" matches no label and throws.
                throw new InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'DictionaryURIType'.", value));
        }
    }
}
