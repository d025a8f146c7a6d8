using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a contact. The base item fields come first and HasChanged and PictureData follow, so
	/// the child order follows this sequence.
	/// </summary>
	internal class ZIC : XmlObjectWriter<GetUserPhotoResponse> {
		private ResponseMessageXmlWriter itemWriter;

		/// <summary>
		/// The base item writer has a null element name, so its fields go straight into this
		/// element instead of into a nested wrapper.
		/// </summary>
		public ZIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static ZIC GetWriter(string elementName, string xmlNamespace) {
			// Writers are cached by namespace plus "/" plus element name, so each name and
			// namespace pair gets one shared instance. A null element name gives a key ending in
			// "/", which is separate from every named writer.
			ZIC instance = XmlWriterCache.Find<ZIC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new ZIC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, GetUserPhotoResponse value) {
			// A null ElementName means the caller already has the enclosing element open. Only the
			// fields are written, with no start or end tag.
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// The value is passed as its base item type so the shared item writer emits the common
			// fields first. Adding fields before this call would change the element order.
			itemWriter.Write(writer, value);
			ValueWriter.Write(writer, value.HasChanged, "HasChanged", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.PictureData, "PictureData", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes a group discovery item: the base item fields, then an optional RetentionPolicyTags
	/// list.
	/// </summary>
	internal class HIC : XmlObjectWriter<GetUserRetentionPolicyTagsResponse> {
		private ResponseMessageXmlWriter itemWriter;
		private PIC tagWriter;

		public HIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static HIC GetWriter(string elementName, string xmlNamespace) {
			HIC instance = XmlWriterCache.Find<HIC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new HIC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, GetUserRetentionPolicyTagsResponse value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			itemWriter.Write(writer, value);

			// A null tag collection leaves out RetentionPolicyTags completely. An empty collection
			// still writes an empty RetentionPolicyTags element.
			if (value.RetentionPolicyTags != null) {
				// The list wrapper uses the fixed "m" prefix and the messages namespace, while
				// each tag inside is written in the types namespace.
				writer.WriteStartElement("m", "RetentionPolicyTags", "http://schemas.microsoft.com/exchange/services/2006/messages");

				foreach (CDY tag in value.RetentionPolicyTags) {
					// The writer is fetched again on each pass, but the name and namespace never
					// change, so the cache returns the same instance every time.
					tagWriter = PIC.GetWriter("RetentionPolicyTag", "http://schemas.microsoft.com/exchange/services/2006/types");
					tagWriter.Write(writer, tag);
				}

				writer.WriteEndElement();
			}

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes one retention policy tag as a flat sequence of child elements in the order below.
	/// </summary>
	internal class PIC : XmlObjectWriter<CDY> {
		public PIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		public static PIC GetWriter(string elementName, string xmlNamespace) {
			PIC instance = XmlWriterCache.Find<PIC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new PIC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, CDY value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.RetentionId, "RetentionId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.RetentionPeriod, "RetentionPeriod", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// Enum-typed fields are cast to System.Enum so the enum overload of ValueWriter.C
			// writes them.
			ValueWriter.Write(writer, value.Type, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.RetentionAction, "RetentionAction", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Description, "Description", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IsVisible, "IsVisible", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.OptedInto, "OptedInto", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IsArchive, "IsArchive", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// This and the next few writers add nothing beyond the base item fields inside their own
	/// element.
	/// </summary>
	internal class IIC : XmlObjectWriter<SetImListMigrationCompletedResponse> {
		private ResponseMessageXmlWriter itemWriter;

		public IIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static IIC GetWriter(string elementName, string xmlNamespace) {
			IIC instance = XmlWriterCache.Find<IIC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new IIC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, SetImListMigrationCompletedResponse value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			itemWriter.Write(writer, value);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	internal class BIC : XmlObjectWriter<SetImGroupResponse> {
		private ResponseMessageXmlWriter itemWriter;

		public BIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static BIC GetWriter(string elementName, string xmlNamespace) {
			BIC instance = XmlWriterCache.Find<BIC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new BIC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, SetImGroupResponse value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			itemWriter.Write(writer, value);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	internal class FIC : XmlObjectWriter<RemoveImGroupResponse> {
		private ResponseMessageXmlWriter itemWriter;

		public FIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static FIC GetWriter(string elementName, string xmlNamespace) {
			FIC instance = XmlWriterCache.Find<FIC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new FIC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, RemoveImGroupResponse value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			itemWriter.Write(writer, value);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	internal class XIC : XmlObjectWriter<RemoveDistributionGroupFromImListResponse> {
		private ResponseMessageXmlWriter itemWriter;

		public XIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static XIC GetWriter(string elementName, string xmlNamespace) {
			XIC instance = XmlWriterCache.Find<XIC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new XIC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, RemoveDistributionGroupFromImListResponse value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			itemWriter.Write(writer, value);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	internal class MIC : XmlObjectWriter<RemoveContactFromImListResponse> {
		private ResponseMessageXmlWriter itemWriter;

		public MIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static MIC GetWriter(string elementName, string xmlNamespace) {
			MIC instance = XmlWriterCache.Find<MIC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new MIC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, RemoveContactFromImListResponse value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			itemWriter.Write(writer, value);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes an instant-messaging group or list item: the base item fields, then an optional
	/// ImItemList.
	/// </summary>
	internal class DBC : XmlObjectWriter<GetImItemsResponse> {
		private ResponseMessageXmlWriter itemWriter;
		private WBC itemListWriter;

		public DBC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static DBC GetWriter(string elementName, string xmlNamespace) {
			DBC instance = XmlWriterCache.Find<DBC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new DBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, GetImItemsResponse value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			itemWriter.Write(writer, value);

			// When JC is null, ImItemList is left out and only the base item fields are written.
			if (value.ImItemList != null) {
				itemListWriter = WBC.GetWriter("ImItemList", "http://schemas.microsoft.com/exchange/services/2006/messages");
				itemListWriter.Write(writer, value.ImItemList);
			}

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes Groups and then Personas. Each wrapper appears only when its collection is not null,
	/// and an empty collection gives an empty wrapper.
	/// </summary>
	internal class WBC : XmlObjectWriter<RDY> {
		private YBC groupWriter;
		private PersonaXmlWriter personaWriter;

		public WBC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		public static WBC GetWriter(string elementName, string xmlNamespace) {
			WBC instance = XmlWriterCache.Find<WBC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new WBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, RDY value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			if (value.Groups != null) {
				// The wrapper is written with the fixed "t" prefix instead of the prefix from
				// XmlNamespacePrefixes.GetPrefix.
				writer.WriteStartElement("t", "Groups", "http://schemas.microsoft.com/exchange/services/2006/types");

				foreach (QDY group in value.Groups) {
					groupWriter = YBC.GetWriter("ImGroup", "http://schemas.microsoft.com/exchange/services/2006/types");
					groupWriter.Write(writer, group);
				}

				writer.WriteEndElement();
			}

			if (value.Personas != null) {
				writer.WriteStartElement("t", "Personas", "http://schemas.microsoft.com/exchange/services/2006/types");

				foreach (Persona persona in value.Personas) {
					personaWriter = PersonaXmlWriter.GetWriter("Persona", "http://schemas.microsoft.com/exchange/services/2006/types");
					personaWriter.Write(writer, persona);
				}

				writer.WriteEndElement();
			}

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes an ImGroup: DisplayName, GroupType, ExchangeStoreId, MemberCorrelationKey,
	/// ExtendedProperties and then SmtpAddress, in that order.
	/// </summary>
	internal class YBC : XmlObjectWriter<QDY> {
		private ItemIdXmlWriter itemIdWriter;
		private OBC extendedPropertiesWriter;

		public YBC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		public static YBC GetWriter(string elementName, string xmlNamespace) {
			YBC instance = XmlWriterCache.Find<YBC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new YBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, QDY value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.GroupType, "GroupType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (value.ExchangeStoreId != null) {
				// The same item id writer field serves both ExchangeStoreId here and each ItemId
				// below. The element name comes from whichever instance was fetched last.
				itemIdWriter = ItemIdXmlWriter.GetWriter("ExchangeStoreId", "http://schemas.microsoft.com/exchange/services/2006/types");
				itemIdWriter.Write(writer, value.ExchangeStoreId);
			}

			if (value.MemberCorrelationKey != null) {
				// Each member id goes out as an ItemId child of MemberCorrelationKey. A null list
				// leaves out the wrapper.
				writer.WriteStartElement("t", "MemberCorrelationKey", "http://schemas.microsoft.com/exchange/services/2006/types");

				foreach (ItemId itemId in value.MemberCorrelationKey) {
					itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
					itemIdWriter.Write(writer, itemId);
				}

				writer.WriteEndElement();
			}

			if (value.ExtendedProperties != null) {
				extendedPropertiesWriter = OBC.GetWriter("ExtendedProperties", "http://schemas.microsoft.com/exchange/services/2006/types");
				extendedPropertiesWriter.Write(writer, value.ExtendedProperties);
			}

			ValueWriter.Write(writer, value.SmtpAddress, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes an ExtendedProperties element with one ExtendedProperty child per entry.
	/// </summary>
	internal class OBC : XmlObjectWriter<KDY> {
		private ABC extendedPropertyWriter;

		public OBC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		public static OBC GetWriter(string elementName, string xmlNamespace) {
			OBC instance = XmlWriterCache.Find<OBC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new OBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, KDY value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			if (value.D != null) {
				foreach (UDY property in value.D) {
					// The type test is exact, so entries whose runtime type is a subclass of UDY
					// are skipped silently rather than written.
					if (property.GetType() == typeof(UDY)) {
						extendedPropertyWriter = ABC.GetWriter("ExtendedProperty", "http://schemas.microsoft.com/exchange/services/2006/types");
						extendedPropertyWriter.Write(writer, property);
					}
				}
			}

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes one extended property: an optional ExtendedFieldURI, then its value as either a
	/// Values list or a single Value.
	/// </summary>
	internal class ABC : XmlObjectWriter<UDY> {
		private JBC fieldUriWriter;
		private UBC valuesWriter;

		public ABC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		public static ABC GetWriter(string elementName, string xmlNamespace) {
			ABC instance = XmlWriterCache.Find<ABC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new ABC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, UDY value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			if (value.ExtendedFieldURI != null) {
				fieldUriWriter = JBC.GetWriter("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
				fieldUriWriter.Write(writer, value.ExtendedFieldURI);
			}

			// The value may be a VDY list or a plain string. Any other runtime type, including a
			// VDY subclass, writes no value element at all.
			if (value.C != null) {
				if (value.C.GetType() == typeof(VDY)) {
					valuesWriter = UBC.GetWriter("Values", "http://schemas.microsoft.com/exchange/services/2006/types");
					valuesWriter.Write(writer, (VDY)value.C);
				}

				// A string value is written as a single Value element instead of a Values list.
				if (value.C.GetType() == typeof(string)) {
					ValueWriter.Write(writer, (string)value.C, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				}
			}

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes a bare path element with no content. With a null element name it writes nothing.
	/// </summary>
	internal class TBC : XmlObjectWriter {
		public TBC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		public static TBC GetWriter(string elementName, string xmlNamespace) {
			TBC instance = XmlWriterCache.Find<TBC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new TBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		/// <summary>
		/// This method is not an override. Calls through a static type other than TBC will not
		/// reach it.
		/// </summary>
		public void Write(System.Xml.XmlWriter writer, GDY value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes an extended field path. The flags C and R decide whether DistinguishedPropertySetId
	/// and PropertyId are written at all.
	/// </summary>
	internal class JBC : XmlObjectWriter<PathToExtendedField> {
		private TBC pathWriter;

		public JBC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			pathWriter = TBC.GetWriter(null, xmlNamespace);
		}

		public static JBC GetWriter(string elementName, string xmlNamespace) {
			JBC instance = XmlWriterCache.Find<JBC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new JBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, PathToExtendedField value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// The path writer is built with a null element name, so this call adds nothing to the
			// output.
			pathWriter.Write(writer, value);

			// DistinguishedPropertySetId is written only when C is set. The other identifiers
			// below are passed to ValueWriter.C every time.
			if (value.DistinguishedPropertySetIdSpecified) {
				ValueWriter.Write(writer, value.DistinguishedPropertySetId, "DistinguishedPropertySetId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}

			ValueWriter.Write(writer, value.PropertySetId, "PropertySetId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.PropertyTag, "PropertyTag", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.PropertyName, "PropertyName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			// PropertyId is written only when R is set.
			if (value.PropertyIdSpecified) {
				ValueWriter.Write(writer, value.PropertyId, "PropertyId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}

			ValueWriter.Write(writer, value.PropertyType, "PropertyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes a plain field path: the FieldURI enum value only.
	/// </summary>
	internal class RBC : XmlObjectWriter<NDY> {
		private TBC pathWriter;

		public RBC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			pathWriter = TBC.GetWriter(null, xmlNamespace);
		}

		public static RBC GetWriter(string elementName, string xmlNamespace) {
			RBC instance = XmlWriterCache.Find<RBC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new RBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, NDY value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			pathWriter.Write(writer, value);
			ValueWriter.Write(writer, value.FieldURI, "FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes an indexed field path: FieldURI followed by FieldIndex.
	/// </summary>
	internal class QBC : XmlObjectWriter<PathToIndexedField> {
		private TBC pathWriter;

		public QBC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			pathWriter = TBC.GetWriter(null, xmlNamespace);
		}

		public static QBC GetWriter(string elementName, string xmlNamespace) {
			QBC instance = XmlWriterCache.Find<QBC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new QBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, PathToIndexedField value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			pathWriter.Write(writer, value);
			ValueWriter.Write(writer, value.FieldURI, "FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.FieldIndex, "FieldIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes a field path with the same shape as RBC but for the PathToUnindexedField type.
	/// </summary>
	internal class KBC : XmlObjectWriter<PathToUnindexedField> {
		private TBC pathWriter;

		public KBC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			pathWriter = TBC.GetWriter(null, xmlNamespace);
		}

		public static KBC GetWriter(string elementName, string xmlNamespace) {
			KBC instance = XmlWriterCache.Find<KBC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new KBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, PathToUnindexedField value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			pathWriter.Write(writer, value);
			ValueWriter.Write(writer, value.FieldURI, "FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes a Values element with one Value child per string. A null list gives an empty Values
	/// element.
	/// </summary>
	internal class UBC : XmlObjectWriter<VDY> {
		public UBC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		public static UBC GetWriter(string elementName, string xmlNamespace) {
			UBC instance = XmlWriterCache.Find<UBC>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new UBC(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, VDY value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			if (value.Value != null) {
				foreach (string entry in value.Value) {
					if (entry.GetType() == typeof(string)) {
						ValueWriter.Write(writer, entry, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
					}
				}
			}

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}
}
