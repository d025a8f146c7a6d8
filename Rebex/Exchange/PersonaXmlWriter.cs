using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	///   Persona serializer.
	/// </summary>
	/// <remarks>
	///   Represents XML serializer used to serialize instances of the <see cref="Persona" /> type.
	/// </remarks>
	internal class PersonaXmlWriter : XmlObjectWriter<Persona>
	{
		private ItemIdXmlWriter personaIdSerializer;
		private BodyContentAttributedValueXmlWriter bodyContentSerializer;
		private EmailAddressXmlWriter emailAddressSerializer;
		private PersonaPhoneNumberXmlWriter phoneNumberSerializer;
		private FolderIdXmlWriter folderIdSerializer;
		private AttributionXmlWriter attributionSerializer;
		private StringAttributedValueXmlWriter stringAttributedValueSerializer;
		private PhoneNumberAttributedValueXmlWriter phoneNumberAttributedValueSerializer;
		private EmailAddressAttributedValueXmlWriter emailAddressAttributedValueSerializer;
		private PostalAddressAttributedValueXmlWriter postalAddressAttributedValueSerializer;
		private StringArrayAttributedValueXmlWriter stringArrayAttributedValueSerializer;
		private ExtendedPropertyAttributedValueXmlWriter extendedPropertyAttributedValueSerializer;

		public PersonaXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		/// <summary>
		/// Only one instance per element name and namespace will be created in an application domain. This is its getter.
		/// </summary>
		/// <param name="elementName">
		/// Name of XML element to serialize/deserialize.
		/// </param>
		/// <param name="xmlNamespace">
		/// Namespace of XML element to serialize/deserialize.
		/// </param>
		/// <returns>New or existing singleton instance.</returns>
		public static PersonaXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			// The cache key joins namespace and element name with a slash, so each distinct pair
			// gets its own shared instance; for example "PersonaId" in the types namespace is
			// keyed as that namespace followed by "/PersonaId".
			PersonaXmlWriter singleton = XmlWriterCache.Find<PersonaXmlWriter>(xmlNamespace + "/" + elementName);
			// A null from the cache means no instance exists yet for this key, so one is built and
			// registered before being returned.
			if (singleton == null)
			{
				singleton = new PersonaXmlWriter(elementName, xmlNamespace);
				// Nothing here locks between the lookup and the registration, so two threads
				// asking for the same key at once may each build an instance.
				XmlWriterCache.Add(singleton);
			}

			return singleton;
		}

		/// <summary>
		///   Serializes the object to the specified <seealso cref="XmlWriter" />.
		/// </summary>
		/// <param name="writer">Writer to serialize to.</param>
		/// <param name="value">The instance to serialize.</param>
		public override void Write(XmlWriter writer, Persona value)
		{
			// A null element name makes this writer emit only the child elements, letting a caller
			// supply its own enclosing element.
			if (this.ElementName != null)
			{
				// The prefix is derived from the namespace, so every persona element written with
				// the same namespace gets the same prefix.
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}

			// The persona id is written only when present; leaving it out omits the element
			// entirely rather than writing an empty one.
			if (value.PersonaId != null)
			{
				// The child writer is fetched from the shared cache on every call and stored in a
				// field, so the field holds whichever writer was used last and is not per-call
				// state.
				this.personaIdSerializer = ItemIdXmlWriter.GetWriter("PersonaId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.personaIdSerializer.Write(writer, value.PersonaId);
			}

			// The order of the writes below fixes the order of the child elements in the output,
			// and a schema-validated request can reject children that appear out of sequence, so
			// new entries must be inserted at their schema position.
			ValueWriter.Write(writer, value.PersonaType, "PersonaType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.PersonaObjectStatus, "PersonaObjectStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// The flag guards the creation time because that value alone cannot signal absence;
			// with the flag false the element is left out instead of writing a default time.
			if (value.CreationTimeSpecified)
			{
				ValueWriter.Write(writer, value.CreationTime, "CreationTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}

			// A null collection writes nothing, while an empty one still writes an empty "Bodies"
			// wrapper, so callers choose between the two on purpose.
			if (value.Bodies != null)
			{
				// Wrapper elements use the fixed prefix "t" with the types namespace, independent
				// of the prefix chosen for the outer element.
				writer.WriteStartElement("t", "Bodies", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (BodyContentAttributedValue bodyContentAttributedValue in value.Bodies)
				{
					this.bodyContentSerializer = BodyContentAttributedValueXmlWriter.GetWriter("BodyContentAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.bodyContentSerializer.Write(writer, bodyContentAttributedValue);
				}

				writer.WriteEndElement();
			}

			ValueWriter.Write(writer, value.DisplayNameFirstLastSortKey, "DisplayNameFirstLastSortKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DisplayNameLastFirstSortKey, "DisplayNameLastFirstSortKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.CompanyNameSortKey, "CompanyNameSortKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.HomeCitySortKey, "HomeCitySortKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.WorkCitySortKey, "WorkCitySortKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DisplayNameFirstLastHeader, "DisplayNameFirstLastHeader", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DisplayNameLastFirstHeader, "DisplayNameLastFirstHeader", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DisplayNameFirstLast, "DisplayNameFirstLast", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DisplayNameLastFirst, "DisplayNameLastFirst", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.FileAs, "FileAs", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.FileAsId, "FileAsId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DisplayNamePrefix, "DisplayNamePrefix", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.GivenName, "GivenName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.MiddleName, "MiddleName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Surname, "Surname", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Generation, "Generation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Nickname, "Nickname", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.YomiCompanyName, "YomiCompanyName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.YomiFirstName, "YomiFirstName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.YomiLastName, "YomiLastName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Title, "Title", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Department, "Department", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.CompanyName, "CompanyName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Location, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// The single primary e-mail address goes out as "EmailAddress", while the list below
			// reuses the same writer type under the element name "Address".
			if (value.EmailAddress != null)
			{
				this.emailAddressSerializer = EmailAddressXmlWriter.GetWriter("EmailAddress", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.emailAddressSerializer.Write(writer, value.EmailAddress);
			}

			if (value.EmailAddresses != null)
			{
				writer.WriteStartElement("t", "EmailAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (EwsEmailAddress address in value.EmailAddresses)
				{
					// Asking for "Address" returns a separate cached instance from the
					// "EmailAddress" one, because the cache key includes the element name.
					this.emailAddressSerializer = EmailAddressXmlWriter.GetWriter("Address", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.emailAddressSerializer.Write(writer, address);
				}

				writer.WriteEndElement();
			}

			if (value.PhoneNumber != null)
			{
				this.phoneNumberSerializer = PersonaPhoneNumberXmlWriter.GetWriter("PhoneNumber", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.phoneNumberSerializer.Write(writer, value.PhoneNumber);
			}

			ValueWriter.Write(writer, value.ImAddress, "ImAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.HomeCity, "HomeCity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.WorkCity, "WorkCity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// The relevance score is written only when this flag is set, so an unset score is
			// omitted rather than sent as zero.
			if (value.RelevanceScoreSpecified)
			{
				ValueWriter.Write(writer, value.RelevanceScore, "RelevanceScore", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}

			// Each list from here on follows one pattern: skip when null, otherwise open a named
			// wrapper, write every entry with the item writer, then close the wrapper; an empty
			// list still produces an empty wrapper.
			if (value.FolderIds != null)
			{
				writer.WriteStartElement("t", "FolderIds", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (FolderId folderId in value.FolderIds)
				{
					this.folderIdSerializer = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.folderIdSerializer.Write(writer, folderId);
				}

				writer.WriteEndElement();
			}

			if (value.Attributions != null)
			{
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (Attribution attribution in value.Attributions)
				{
					this.attributionSerializer = AttributionXmlWriter.GetWriter("Attribution", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.attributionSerializer.Write(writer, attribution);
				}

				writer.WriteEndElement();
			}

			// All the name lists share one string item writer; only the wrapper name tells the
			// server which property the entries belong to.
			if (value.DisplayNames != null)
			{
				writer.WriteStartElement("t", "DisplayNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue stringAttributedValue in value.DisplayNames)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue);
				}

				writer.WriteEndElement();
			}

			if (value.FileAses != null)
			{
				writer.WriteStartElement("t", "FileAses", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue stringAttributedValue2 in value.FileAses)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue2);
				}

				writer.WriteEndElement();
			}

			if (value.FileAsIds != null)
			{
				writer.WriteStartElement("t", "FileAsIds", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue stringAttributedValue3 in value.FileAsIds)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue3);
				}

				writer.WriteEndElement();
			}

			if (value.DisplayNamePrefixes != null)
			{
				writer.WriteStartElement("t", "DisplayNamePrefixes", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue stringAttributedValue4 in value.DisplayNamePrefixes)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue4);
				}

				writer.WriteEndElement();
			}

			if (value.GivenNames != null)
			{
				writer.WriteStartElement("t", "GivenNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue stringAttributedValue5 in value.GivenNames)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue5);
				}

				writer.WriteEndElement();
			}

			if (value.MiddleNames != null)
			{
				writer.WriteStartElement("t", "MiddleNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue stringAttributedValue6 in value.MiddleNames)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue6);
				}

				writer.WriteEndElement();
			}

			if (value.Surnames != null)
			{
				writer.WriteStartElement("t", "Surnames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue stringAttributedValue7 in value.Surnames)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue7);
				}

				writer.WriteEndElement();
			}

			if (value.Generations != null)
			{
				writer.WriteStartElement("t", "Generations", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue stringAttributedValue8 in value.Generations)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue8);
				}

				writer.WriteEndElement();
			}

			if (value.Nicknames != null)
			{
				writer.WriteStartElement("t", "Nicknames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue stringAttributedValue9 in value.Nicknames)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue9);
				}

				writer.WriteEndElement();
			}

			if (value.Initials != null)
			{
				writer.WriteStartElement("t", "Initials", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue stringAttributedValue10 in value.Initials)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue10);
				}

				writer.WriteEndElement();
			}

			if (value.YomiCompanyNames != null)
			{
				writer.WriteStartElement("t", "YomiCompanyNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue stringAttributedValue11 in value.YomiCompanyNames)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue11);
				}

				writer.WriteEndElement();
			}

			if (value.YomiFirstNames != null)
			{
				writer.WriteStartElement("t", "YomiFirstNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue stringAttributedValue12 in value.YomiFirstNames)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue12);
				}

				writer.WriteEndElement();
			}

			if (value.YomiLastNames != null)
			{
				writer.WriteStartElement("t", "YomiLastNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue stringAttributedValue13 in value.YomiLastNames)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue13);
				}

				writer.WriteEndElement();
			}

			// Phone lists such as business, home and mobile each come as a pair with a "2"
			// variant, and each variant has its own wrapper even though the items are written by
			// the same writer.
			if (value.BusinessPhoneNumbers != null)
			{
				writer.WriteStartElement("t", "BusinessPhoneNumbers", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue in value.BusinessPhoneNumbers)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue);
				}

				writer.WriteEndElement();
			}

			if (value.BusinessPhoneNumbers2 != null)
			{
				writer.WriteStartElement("t", "BusinessPhoneNumbers2", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue2 in value.BusinessPhoneNumbers2)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue2);
				}

				writer.WriteEndElement();
			}

			if (value.HomePhones != null)
			{
				writer.WriteStartElement("t", "HomePhones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue3 in value.HomePhones)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue3);
				}

				writer.WriteEndElement();
			}

			if (value.HomePhones2 != null)
			{
				writer.WriteStartElement("t", "HomePhones2", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue4 in value.HomePhones2)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue4);
				}

				writer.WriteEndElement();
			}

			if (value.MobilePhones != null)
			{
				writer.WriteStartElement("t", "MobilePhones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue5 in value.MobilePhones)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue5);
				}

				writer.WriteEndElement();
			}

			if (value.MobilePhones2 != null)
			{
				writer.WriteStartElement("t", "MobilePhones2", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue6 in value.MobilePhones2)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue6);
				}

				writer.WriteEndElement();
			}

			if (value.AssistantPhoneNumbers != null)
			{
				writer.WriteStartElement("t", "AssistantPhoneNumbers", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue7 in value.AssistantPhoneNumbers)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue7);
				}

				writer.WriteEndElement();
			}

			if (value.CallbackPhones != null)
			{
				writer.WriteStartElement("t", "CallbackPhones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue8 in value.CallbackPhones)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue8);
				}

				writer.WriteEndElement();
			}

			if (value.CarPhones != null)
			{
				writer.WriteStartElement("t", "CarPhones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue9 in value.CarPhones)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue9);
				}

				writer.WriteEndElement();
			}

			if (value.HomeFaxes != null)
			{
				writer.WriteStartElement("t", "HomeFaxes", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue10 in value.HomeFaxes)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue10);
				}

				writer.WriteEndElement();
			}

			if (value.OrganizationMainPhones != null)
			{
				writer.WriteStartElement("t", "OrganizationMainPhones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue11 in value.OrganizationMainPhones)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue11);
				}

				writer.WriteEndElement();
			}

			if (value.OtherFaxes != null)
			{
				writer.WriteStartElement("t", "OtherFaxes", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue12 in value.OtherFaxes)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue12);
				}

				writer.WriteEndElement();
			}

			if (value.OtherTelephones != null)
			{
				writer.WriteStartElement("t", "OtherTelephones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue13 in value.OtherTelephones)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue13);
				}

				writer.WriteEndElement();
			}

			if (value.OtherPhones2 != null)
			{
				writer.WriteStartElement("t", "OtherPhones2", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue14 in value.OtherPhones2)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue14);
				}

				writer.WriteEndElement();
			}

			if (value.Pagers != null)
			{
				writer.WriteStartElement("t", "Pagers", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue15 in value.Pagers)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue15);
				}

				writer.WriteEndElement();
			}

			if (value.RadioPhones != null)
			{
				writer.WriteStartElement("t", "RadioPhones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue16 in value.RadioPhones)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue16);
				}

				writer.WriteEndElement();
			}

			if (value.TelexNumbers != null)
			{
				writer.WriteStartElement("t", "TelexNumbers", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue17 in value.TelexNumbers)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue17);
				}

				writer.WriteEndElement();
			}

			if (value.TTYTDDPhoneNumbers != null)
			{
				writer.WriteStartElement("t", "TTYTDDPhoneNumbers", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue18 in value.TTYTDDPhoneNumbers)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue18);
				}

				writer.WriteEndElement();
			}

			if (value.WorkFaxes != null)
			{
				writer.WriteStartElement("t", "WorkFaxes", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PhoneNumberAttributedValue phoneNumberAttributedValue19 in value.WorkFaxes)
				{
					this.phoneNumberAttributedValueSerializer = PhoneNumberAttributedValueXmlWriter.GetWriter("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue19);
				}

				writer.WriteEndElement();
			}

			// The three e-mail slots map to "Emails1" through "Emails3" and are kept as separate
			// lists, never merged.
			if (value.Emails1 != null)
			{
				writer.WriteStartElement("t", "Emails1", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (EmailAddressAttributedValue emailAddressAttributedValue in value.Emails1)
				{
					this.emailAddressAttributedValueSerializer = EmailAddressAttributedValueXmlWriter.GetWriter("EmailAddressAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.emailAddressAttributedValueSerializer.Write(writer, emailAddressAttributedValue);
				}

				writer.WriteEndElement();
			}

			if (value.Emails2 != null)
			{
				writer.WriteStartElement("t", "Emails2", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (EmailAddressAttributedValue emailAddressAttributedValue2 in value.Emails2)
				{
					this.emailAddressAttributedValueSerializer = EmailAddressAttributedValueXmlWriter.GetWriter("EmailAddressAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.emailAddressAttributedValueSerializer.Write(writer, emailAddressAttributedValue2);
				}

				writer.WriteEndElement();
			}

			if (value.Emails3 != null)
			{
				writer.WriteStartElement("t", "Emails3", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (EmailAddressAttributedValue emailAddressAttributedValue3 in value.Emails3)
				{
					this.emailAddressAttributedValueSerializer = EmailAddressAttributedValueXmlWriter.GetWriter("EmailAddressAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.emailAddressAttributedValueSerializer.Write(writer, emailAddressAttributedValue3);
				}

				writer.WriteEndElement();
			}

			if (value.BusinessHomePages != null)
			{
				writer.WriteStartElement("t", "BusinessHomePages", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue businessHomePage in value.BusinessHomePages)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, businessHomePage);
				}

				writer.WriteEndElement();
			}

			if (value.PersonalHomePages != null)
			{
				writer.WriteStartElement("t", "PersonalHomePages", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue personalHomePage in value.PersonalHomePages)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, personalHomePage);
				}

				writer.WriteEndElement();
			}

			if (value.OfficeLocations != null)
			{
				writer.WriteStartElement("t", "OfficeLocations", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue officeLocation in value.OfficeLocations)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, officeLocation);
				}

				writer.WriteEndElement();
			}

			if (value.ImAddresses != null)
			{
				writer.WriteStartElement("t", "ImAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue imAddress in value.ImAddresses)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, imAddress);
				}

				writer.WriteEndElement();
			}

			if (value.ImAddresses2 != null)
			{
				writer.WriteStartElement("t", "ImAddresses2", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue imAddress2 in value.ImAddresses2)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, imAddress2);
				}

				writer.WriteEndElement();
			}

			if (value.ImAddresses3 != null)
			{
				writer.WriteStartElement("t", "ImAddresses3", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue imAddress3 in value.ImAddresses3)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, imAddress3);
				}

				writer.WriteEndElement();
			}

			// Postal address lists use their own writer because each entry is a structured
			// address, not a single string.
			if (value.BusinessAddresses != null)
			{
				writer.WriteStartElement("t", "BusinessAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PostalAddressAttributedValue postalAddressAttributedValue in value.BusinessAddresses)
				{
					this.postalAddressAttributedValueSerializer = PostalAddressAttributedValueXmlWriter.GetWriter("PostalAddressAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.postalAddressAttributedValueSerializer.Write(writer, postalAddressAttributedValue);
				}

				writer.WriteEndElement();
			}

			if (value.HomeAddresses != null)
			{
				writer.WriteStartElement("t", "HomeAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PostalAddressAttributedValue postalAddressAttributedValue2 in value.HomeAddresses)
				{
					this.postalAddressAttributedValueSerializer = PostalAddressAttributedValueXmlWriter.GetWriter("PostalAddressAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.postalAddressAttributedValueSerializer.Write(writer, postalAddressAttributedValue2);
				}

				writer.WriteEndElement();
			}

			if (value.OtherAddresses != null)
			{
				writer.WriteStartElement("t", "OtherAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (PostalAddressAttributedValue postalAddressAttributedValue3 in value.OtherAddresses)
				{
					this.postalAddressAttributedValueSerializer = PostalAddressAttributedValueXmlWriter.GetWriter("PostalAddressAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.postalAddressAttributedValueSerializer.Write(writer, postalAddressAttributedValue3);
				}

				writer.WriteEndElement();
			}

			if (value.Titles != null)
			{
				writer.WriteStartElement("t", "Titles", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue title in value.Titles)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, title);
				}

				writer.WriteEndElement();
			}

			if (value.Departments != null)
			{
				writer.WriteStartElement("t", "Departments", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue department in value.Departments)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, department);
				}

				writer.WriteEndElement();
			}

			if (value.CompanyNames != null)
			{
				writer.WriteStartElement("t", "CompanyNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue companyName in value.CompanyNames)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, companyName);
				}

				writer.WriteEndElement();
			}

			if (value.Managers != null)
			{
				writer.WriteStartElement("t", "Managers", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue manager in value.Managers)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, manager);
				}

				writer.WriteEndElement();
			}

			if (value.AssistantNames != null)
			{
				writer.WriteStartElement("t", "AssistantNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue assistantName in value.AssistantNames)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, assistantName);
				}

				writer.WriteEndElement();
			}

			if (value.Professions != null)
			{
				writer.WriteStartElement("t", "Professions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue profession in value.Professions)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, profession);
				}

				writer.WriteEndElement();
			}

			if (value.SpouseNames != null)
			{
				writer.WriteStartElement("t", "SpouseNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue spouseName in value.SpouseNames)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, spouseName);
				}

				writer.WriteEndElement();
			}

			// Children use the string-array item writer, so one entry can carry several names
			// under a single attribution.
			if (value.Children != null)
			{
				writer.WriteStartElement("t", "Children", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringArrayAttributedValue stringArrayAttributedValue in value.Children)
				{
					this.stringArrayAttributedValueSerializer = StringArrayAttributedValueXmlWriter.GetWriter("StringArrayAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringArrayAttributedValueSerializer.Write(writer, stringArrayAttributedValue);
				}

				writer.WriteEndElement();
			}

			if (value.Schools != null)
			{
				writer.WriteStartElement("t", "Schools", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue school in value.Schools)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, school);
				}

				writer.WriteEndElement();
			}

			if (value.Hobbies != null)
			{
				writer.WriteStartElement("t", "Hobbies", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue hobby in value.Hobbies)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, hobby);
				}

				writer.WriteEndElement();
			}

			if (value.WeddingAnniversaries != null)
			{
				writer.WriteStartElement("t", "WeddingAnniversaries", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue weddingAnniversary in value.WeddingAnniversaries)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, weddingAnniversary);
				}

				writer.WriteEndElement();
			}

			if (value.Birthdays != null)
			{
				writer.WriteStartElement("t", "Birthdays", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue birthday in value.Birthdays)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, birthday);
				}

				writer.WriteEndElement();
			}

			if (value.Locations != null)
			{
				writer.WriteStartElement("t", "Locations", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (StringAttributedValue location in value.Locations)
				{
					this.stringAttributedValueSerializer = StringAttributedValueXmlWriter.GetWriter("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, location);
				}

				writer.WriteEndElement();
			}

			// Extended properties come last, after every named list.
			if (value.ExtendedProperties != null)
			{
				writer.WriteStartElement("t", "ExtendedProperties", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (ExtendedPropertyAttributedValue extendedPropertyAttributedValue in value.ExtendedProperties)
				{
					this.extendedPropertyAttributedValueSerializer = ExtendedPropertyAttributedValueXmlWriter.GetWriter("ExtendedPropertyAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.extendedPropertyAttributedValueSerializer.Write(writer, extendedPropertyAttributedValue);
				}

				writer.WriteEndElement();
			}

			// This end tag matches the start element written only when an element name was set;
			// without that same check the writer would close an element belonging to the caller.
			if (this.ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
