using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	///   Persona serializer.
	/// </summary>
	/// <remarks>
	///   Represents XML serializer used to serialize instances of the <see cref="ZDY" /> type.
	/// </remarks>
	internal class GBC : XmlObjectWriter<ZDY>
	{
		private ItemIdXmlWriter personaIdSerializer;
		private LBC bodyContentSerializer;
		private EmailAddressXmlWriter emailAddressSerializer;
		private VBC phoneNumberSerializer;
		private HBC folderIdSerializer;
		private BBC attributionSerializer;
		private FBC stringAttributedValueSerializer;
		private XBC phoneNumberAttributedValueSerializer;
		private MBC emailAddressAttributedValueSerializer;
		private DFC postalAddressAttributedValueSerializer;
		private WFC stringArrayAttributedValueSerializer;
		private YFC extendedPropertyAttributedValueSerializer;

		public GBC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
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
		public static GBC YE(string elementName, string xmlNamespace)
		{
			// The cache key joins namespace and element name with a slash, so each distinct pair
			// gets its own shared instance; for example "PersonaId" in the types namespace is
			// keyed as that namespace followed by "/PersonaId".
			GBC singleton = XmlWriterCache.Find<GBC>(xmlNamespace + "/" + elementName);
			// A null from the cache means no instance exists yet for this key, so one is built and
			// registered before being returned.
			if (singleton == null)
			{
				singleton = new GBC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, ZDY value)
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
			if (value.D != null)
			{
				// The child writer is fetched from the shared cache on every call and stored in a
				// field, so the field holds whichever writer was used last and is not per-call
				// state.
				this.personaIdSerializer = ItemIdXmlWriter.GetWriter("PersonaId", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.personaIdSerializer.Write(writer, value.D);
			}

			// The order of the writes below fixes the order of the child elements in the output,
			// and a schema-validated request can reject children that appear out of sequence, so
			// new entries must be inserted at their schema position.
			ValueWriter.Write(writer, value.C, "PersonaType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.O, "PersonaObjectStatus", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// The flag guards the creation time because that value alone cannot signal absence;
			// with the flag false the element is left out instead of writing a default time.
			if (value.T)
			{
				ValueWriter.Write(writer, value.A, "CreationTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}

			// A null collection writes nothing, while an empty one still writes an empty "Bodies"
			// wrapper, so callers choose between the two on purpose.
			if (value.J != null)
			{
				// Wrapper elements use the fixed prefix "t" with the types namespace, independent
				// of the prefix chosen for the outer element.
				writer.WriteStartElement("t", "Bodies", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (HDY bodyContentAttributedValue in value.J)
				{
					this.bodyContentSerializer = LBC.YE("BodyContentAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.bodyContentSerializer.Write(writer, bodyContentAttributedValue);
				}

				writer.WriteEndElement();
			}

			ValueWriter.Write(writer, value.R, "DisplayNameFirstLastSortKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Q, "DisplayNameLastFirstSortKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.U, "CompanyNameSortKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.L, "HomeCitySortKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.N, "WorkCitySortKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.V, "DisplayNameFirstLastHeader", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Z, "DisplayNameLastFirstHeader", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.I, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.B, "DisplayNameFirstLast", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.M, "DisplayNameLastFirst", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DC, "FileAs", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.WC, "FileAsId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.YC, "DisplayNamePrefix", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.OC, "GivenName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.AC, "MiddleName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.TC, "Surname", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.JC, "Generation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.RC, "Nickname", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.QC, "YomiCompanyName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.KC, "YomiFirstName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.UC, "YomiLastName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.GC, "Title", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.LC, "Department", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.NC, "CompanyName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.EC, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// The single primary e-mail address goes out as "EmailAddress", while the list below
			// reuses the same writer type under the element name "Address".
			if (value.SC != null)
			{
				this.emailAddressSerializer = EmailAddressXmlWriter.GetWriter("EmailAddress", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.emailAddressSerializer.Write(writer, value.SC);
			}

			if (value.VC != null)
			{
				writer.WriteStartElement("t", "EmailAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (BDY address in value.VC)
				{
					// Asking for "Address" returns a separate cached instance from the
					// "EmailAddress" one, because the cache key includes the element name.
					this.emailAddressSerializer = EmailAddressXmlWriter.GetWriter("Address", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.emailAddressSerializer.Write(writer, address);
				}

				writer.WriteEndElement();
			}

			if (value.ZC != null)
			{
				this.phoneNumberSerializer = VBC.YE("PhoneNumber", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.phoneNumberSerializer.Write(writer, value.ZC);
			}

			ValueWriter.Write(writer, value.HC, "ImAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.PC, "HomeCity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IC, "WorkCity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// The relevance score is written only when this flag is set, so an unset score is
			// omitted rather than sent as zero.
			if (value.FC)
			{
				ValueWriter.Write(writer, value.BC, "RelevanceScore", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}

			// Each list from here on follows one pattern: skip when null, otherwise open a named
			// wrapper, write every entry with the item writer, then close the wrapper; an empty
			// list still produces an empty wrapper.
			if (value.XC != null)
			{
				writer.WriteStartElement("t", "FolderIds", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (MDY folderId in value.XC)
				{
					this.folderIdSerializer = HBC.YE("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.folderIdSerializer.Write(writer, folderId);
				}

				writer.WriteEndElement();
			}

			if (value.MC != null)
			{
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (WCY attribution in value.MC)
				{
					this.attributionSerializer = BBC.YE("Attribution", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.attributionSerializer.Write(writer, attribution);
				}

				writer.WriteEndElement();
			}

			// All the name lists share one string item writer; only the wrapper name tells the
			// server which property the entries belong to.
			if (value.DW != null)
			{
				writer.WriteStartElement("t", "DisplayNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY stringAttributedValue in value.DW)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue);
				}

				writer.WriteEndElement();
			}

			if (value.CW != null)
			{
				writer.WriteStartElement("t", "FileAses", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY stringAttributedValue2 in value.CW)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue2);
				}

				writer.WriteEndElement();
			}

			if (value.WW != null)
			{
				writer.WriteStartElement("t", "FileAsIds", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY stringAttributedValue3 in value.WW)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue3);
				}

				writer.WriteEndElement();
			}

			if (value.YW != null)
			{
				writer.WriteStartElement("t", "DisplayNamePrefixes", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY stringAttributedValue4 in value.YW)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue4);
				}

				writer.WriteEndElement();
			}

			if (value.OW != null)
			{
				writer.WriteStartElement("t", "GivenNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY stringAttributedValue5 in value.OW)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue5);
				}

				writer.WriteEndElement();
			}

			if (value.AW != null)
			{
				writer.WriteStartElement("t", "MiddleNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY stringAttributedValue6 in value.AW)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue6);
				}

				writer.WriteEndElement();
			}

			if (value.TW != null)
			{
				writer.WriteStartElement("t", "Surnames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY stringAttributedValue7 in value.TW)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue7);
				}

				writer.WriteEndElement();
			}

			if (value.JW != null)
			{
				writer.WriteStartElement("t", "Generations", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY stringAttributedValue8 in value.JW)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue8);
				}

				writer.WriteEndElement();
			}

			if (value.RW != null)
			{
				writer.WriteStartElement("t", "Nicknames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY stringAttributedValue9 in value.RW)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue9);
				}

				writer.WriteEndElement();
			}

			if (value.QW != null)
			{
				writer.WriteStartElement("t", "Initials", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY stringAttributedValue10 in value.QW)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue10);
				}

				writer.WriteEndElement();
			}

			if (value.KW != null)
			{
				writer.WriteStartElement("t", "YomiCompanyNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY stringAttributedValue11 in value.KW)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue11);
				}

				writer.WriteEndElement();
			}

			if (value.UW != null)
			{
				writer.WriteStartElement("t", "YomiFirstNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY stringAttributedValue12 in value.UW)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue12);
				}

				writer.WriteEndElement();
			}

			if (value.GW != null)
			{
				writer.WriteStartElement("t", "YomiLastNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY stringAttributedValue13 in value.GW)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, stringAttributedValue13);
				}

				writer.WriteEndElement();
			}

			// Phone lists such as business, home and mobile each come as a pair with a "2"
			// variant, and each variant has its own wrapper even though the items are written by
			// the same writer.
			if (value.LW != null)
			{
				writer.WriteStartElement("t", "BusinessPhoneNumbers", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue in value.LW)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue);
				}

				writer.WriteEndElement();
			}

			if (value.NW != null)
			{
				writer.WriteStartElement("t", "BusinessPhoneNumbers2", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue2 in value.NW)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue2);
				}

				writer.WriteEndElement();
			}

			if (value.EW != null)
			{
				writer.WriteStartElement("t", "HomePhones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue3 in value.EW)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue3);
				}

				writer.WriteEndElement();
			}

			if (value.SW != null)
			{
				writer.WriteStartElement("t", "HomePhones2", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue4 in value.SW)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue4);
				}

				writer.WriteEndElement();
			}

			if (value.VW != null)
			{
				writer.WriteStartElement("t", "MobilePhones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue5 in value.VW)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue5);
				}

				writer.WriteEndElement();
			}

			if (value.ZW != null)
			{
				writer.WriteStartElement("t", "MobilePhones2", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue6 in value.ZW)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue6);
				}

				writer.WriteEndElement();
			}

			if (value.HW != null)
			{
				writer.WriteStartElement("t", "AssistantPhoneNumbers", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue7 in value.HW)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue7);
				}

				writer.WriteEndElement();
			}

			if (value.PW != null)
			{
				writer.WriteStartElement("t", "CallbackPhones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue8 in value.PW)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue8);
				}

				writer.WriteEndElement();
			}

			if (value.IW != null)
			{
				writer.WriteStartElement("t", "CarPhones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue9 in value.IW)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue9);
				}

				writer.WriteEndElement();
			}

			if (value.BW != null)
			{
				writer.WriteStartElement("t", "HomeFaxes", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue10 in value.BW)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue10);
				}

				writer.WriteEndElement();
			}

			if (value.FW != null)
			{
				writer.WriteStartElement("t", "OrganizationMainPhones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue11 in value.FW)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue11);
				}

				writer.WriteEndElement();
			}

			if (value.XW != null)
			{
				writer.WriteStartElement("t", "OtherFaxes", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue12 in value.XW)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue12);
				}

				writer.WriteEndElement();
			}

			if (value.MW != null)
			{
				writer.WriteStartElement("t", "OtherTelephones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue13 in value.MW)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue13);
				}

				writer.WriteEndElement();
			}

			if (value.DY != null)
			{
				writer.WriteStartElement("t", "OtherPhones2", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue14 in value.DY)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue14);
				}

				writer.WriteEndElement();
			}

			if (value.CY != null)
			{
				writer.WriteStartElement("t", "Pagers", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue15 in value.CY)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue15);
				}

				writer.WriteEndElement();
			}

			if (value.WY != null)
			{
				writer.WriteStartElement("t", "RadioPhones", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue16 in value.WY)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue16);
				}

				writer.WriteEndElement();
			}

			if (value.YY != null)
			{
				writer.WriteStartElement("t", "TelexNumbers", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue17 in value.YY)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue17);
				}

				writer.WriteEndElement();
			}

			if (value.OY != null)
			{
				writer.WriteStartElement("t", "TTYTDDPhoneNumbers", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue18 in value.OY)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue18);
				}

				writer.WriteEndElement();
			}

			if (value.AY != null)
			{
				writer.WriteStartElement("t", "WorkFaxes", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OCY phoneNumberAttributedValue19 in value.AY)
				{
					this.phoneNumberAttributedValueSerializer = XBC.YE("PhoneNumberAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.phoneNumberAttributedValueSerializer.Write(writer, phoneNumberAttributedValue19);
				}

				writer.WriteEndElement();
			}

			// The three e-mail slots map to "Emails1" through "Emails3" and are kept as separate
			// lists, never merged.
			if (value.TY != null)
			{
				writer.WriteStartElement("t", "Emails1", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (ACY emailAddressAttributedValue in value.TY)
				{
					this.emailAddressAttributedValueSerializer = MBC.YE("EmailAddressAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.emailAddressAttributedValueSerializer.Write(writer, emailAddressAttributedValue);
				}

				writer.WriteEndElement();
			}

			if (value.JY != null)
			{
				writer.WriteStartElement("t", "Emails2", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (ACY emailAddressAttributedValue2 in value.JY)
				{
					this.emailAddressAttributedValueSerializer = MBC.YE("EmailAddressAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.emailAddressAttributedValueSerializer.Write(writer, emailAddressAttributedValue2);
				}

				writer.WriteEndElement();
			}

			if (value.RY != null)
			{
				writer.WriteStartElement("t", "Emails3", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (ACY emailAddressAttributedValue3 in value.RY)
				{
					this.emailAddressAttributedValueSerializer = MBC.YE("EmailAddressAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.emailAddressAttributedValueSerializer.Write(writer, emailAddressAttributedValue3);
				}

				writer.WriteEndElement();
			}

			if (value.QY != null)
			{
				writer.WriteStartElement("t", "BusinessHomePages", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY businessHomePage in value.QY)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, businessHomePage);
				}

				writer.WriteEndElement();
			}

			if (value.KY != null)
			{
				writer.WriteStartElement("t", "PersonalHomePages", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY personalHomePage in value.KY)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, personalHomePage);
				}

				writer.WriteEndElement();
			}

			if (value.UY != null)
			{
				writer.WriteStartElement("t", "OfficeLocations", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY officeLocation in value.UY)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, officeLocation);
				}

				writer.WriteEndElement();
			}

			if (value.GY != null)
			{
				writer.WriteStartElement("t", "ImAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY imAddress in value.GY)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, imAddress);
				}

				writer.WriteEndElement();
			}

			if (value.LY != null)
			{
				writer.WriteStartElement("t", "ImAddresses2", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY imAddress2 in value.LY)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, imAddress2);
				}

				writer.WriteEndElement();
			}

			if (value.NY != null)
			{
				writer.WriteStartElement("t", "ImAddresses3", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY imAddress3 in value.NY)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, imAddress3);
				}

				writer.WriteEndElement();
			}

			// Postal address lists use their own writer because each entry is a structured
			// address, not a single string.
			if (value.EY != null)
			{
				writer.WriteStartElement("t", "BusinessAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (TCY postalAddressAttributedValue in value.EY)
				{
					this.postalAddressAttributedValueSerializer = DFC.YE("PostalAddressAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.postalAddressAttributedValueSerializer.Write(writer, postalAddressAttributedValue);
				}

				writer.WriteEndElement();
			}

			if (value.SY != null)
			{
				writer.WriteStartElement("t", "HomeAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (TCY postalAddressAttributedValue2 in value.SY)
				{
					this.postalAddressAttributedValueSerializer = DFC.YE("PostalAddressAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.postalAddressAttributedValueSerializer.Write(writer, postalAddressAttributedValue2);
				}

				writer.WriteEndElement();
			}

			if (value.VY != null)
			{
				writer.WriteStartElement("t", "OtherAddresses", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (TCY postalAddressAttributedValue3 in value.VY)
				{
					this.postalAddressAttributedValueSerializer = DFC.YE("PostalAddressAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.postalAddressAttributedValueSerializer.Write(writer, postalAddressAttributedValue3);
				}

				writer.WriteEndElement();
			}

			if (value.ZY != null)
			{
				writer.WriteStartElement("t", "Titles", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY title in value.ZY)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, title);
				}

				writer.WriteEndElement();
			}

			if (value.HY != null)
			{
				writer.WriteStartElement("t", "Departments", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY department in value.HY)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, department);
				}

				writer.WriteEndElement();
			}

			if (value.PY != null)
			{
				writer.WriteStartElement("t", "CompanyNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY companyName in value.PY)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, companyName);
				}

				writer.WriteEndElement();
			}

			if (value.IY != null)
			{
				writer.WriteStartElement("t", "Managers", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY manager in value.IY)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, manager);
				}

				writer.WriteEndElement();
			}

			if (value.BY != null)
			{
				writer.WriteStartElement("t", "AssistantNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY assistantName in value.BY)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, assistantName);
				}

				writer.WriteEndElement();
			}

			if (value.FY != null)
			{
				writer.WriteStartElement("t", "Professions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY profession in value.FY)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, profession);
				}

				writer.WriteEndElement();
			}

			if (value.XY != null)
			{
				writer.WriteStartElement("t", "SpouseNames", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY spouseName in value.XY)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, spouseName);
				}

				writer.WriteEndElement();
			}

			// Children use the string-array item writer, so one entry can carry several names
			// under a single attribution.
			if (value.MY != null)
			{
				writer.WriteStartElement("t", "Children", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (RCY stringArrayAttributedValue in value.MY)
				{
					this.stringArrayAttributedValueSerializer = WFC.YE("StringArrayAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringArrayAttributedValueSerializer.Write(writer, stringArrayAttributedValue);
				}

				writer.WriteEndElement();
			}

			if (value.DO != null)
			{
				writer.WriteStartElement("t", "Schools", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY school in value.DO)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, school);
				}

				writer.WriteEndElement();
			}

			if (value.CO != null)
			{
				writer.WriteStartElement("t", "Hobbies", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY hobby in value.CO)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, hobby);
				}

				writer.WriteEndElement();
			}

			if (value.WO != null)
			{
				writer.WriteStartElement("t", "WeddingAnniversaries", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY weddingAnniversary in value.WO)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, weddingAnniversary);
				}

				writer.WriteEndElement();
			}

			if (value.YO != null)
			{
				writer.WriteStartElement("t", "Birthdays", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY birthday in value.YO)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, birthday);
				}

				writer.WriteEndElement();
			}

			if (value.OO != null)
			{
				writer.WriteStartElement("t", "Locations", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (YCY location in value.OO)
				{
					this.stringAttributedValueSerializer = FBC.YE("StringAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
					this.stringAttributedValueSerializer.Write(writer, location);
				}

				writer.WriteEndElement();
			}

			// Extended properties come last, after every named list.
			if (value.AO != null)
			{
				writer.WriteStartElement("t", "ExtendedProperties", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (QCY extendedPropertyAttributedValue in value.AO)
				{
					this.extendedPropertyAttributedValueSerializer = YFC.YE("ExtendedPropertyAttributedValue", "http://schemas.microsoft.com/exchange/services/2006/types");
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
