/*
 * Turns Exchange response objects for IM lists, user photos and retention policy tags, along with
 * property and field path objects, into XML through a System.Xml.XmlWriter. Each writer class gets
 * its instances from a static GetWriter. That method looks in XmlWriterCache under the key
 * namespace + "/" + elementName, and on a miss it builds a new writer and adds it, so one argument
 * pair keeps reusing one instance. Write opens an element named ElementName, with the prefix from
 * XmlNamespacePrefixes, only when that name is non-null. It then writes the fields in a fixed
 * order and closes the element. With a null name it writes the fields straight into the element
 * the caller already has open. Nested objects are handed down a chain of writers, from
 * GetImItemsResponse to ImItemList, ImGroup, NonEmptyArrayOfExtendedProperty and ExtendedProperty,
 * and on to field paths and property values.
 */
using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a GetUserPhotoResponse as the shared response message content, followed by HasChanged
	/// and PictureData elements in the messages namespace.
	/// </summary>
	internal class GetUserPhotoResponseWriter : XmlObjectWriter<GetUserPhotoResponse> {
		/// <summary>
		/// Writer for the inherited response message part. It is fetched with a null element name,
		/// so it adds no element of its own and its output becomes children of the element this
		/// writer opened.
		/// </summary>
		private ResponseMessageXmlWriter itemWriter;

		public GetUserPhotoResponseWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			// Fetching in the constructor means that building this writer also puts a
			// ResponseMessageXmlWriter for the same namespace in the cache. Its key is the
			// namespace followed by "/", because a null name adds nothing when concatenated.
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static GetUserPhotoResponseWriter GetWriter(string elementName, string xmlNamespace) {
			// The key depends only on the two arguments, so repeated calls with the same pair
			// return the one registered instance. A different element name in the same namespace
			// gets its own writer, because its key differs.
			GetUserPhotoResponseWriter instance = XmlWriterCache.Find<GetUserPhotoResponseWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new GetUserPhotoResponseWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, GetUserPhotoResponse value) {
			// When ElementName is null, no wrapper element is written and everything below lands
			// inside whatever element the caller has open. The response writers rely on this to
			// embed the base response content.
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// The base response content is written first, so its elements come before HasChanged
			// and PictureData in the output; the order of these calls is the order of the child
			// elements.
			itemWriter.Write(writer, value);
			ValueWriter.Write(writer, value.HasChanged, "HasChanged", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.PictureData, "PictureData", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes a GetUserRetentionPolicyTagsResponse as the base response content followed by an
	/// optional RetentionPolicyTags list.
	/// </summary>
	internal class GetUserRetentionPolicyTagsResponseWriter : XmlObjectWriter<GetUserRetentionPolicyTagsResponse> {
		private ResponseMessageXmlWriter itemWriter;
		/// <summary>
		/// Not set by the constructor. It is assigned inside the loop in Write, so it stays null
		/// until the first tag is written and afterwards holds the cached tag writer.
		/// </summary>
		private RetentionPolicyTagWriter tagWriter;

		public GetUserRetentionPolicyTagsResponseWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static GetUserRetentionPolicyTagsResponseWriter GetWriter(string elementName, string xmlNamespace) {
			GetUserRetentionPolicyTagsResponseWriter instance = XmlWriterCache.Find<GetUserRetentionPolicyTagsResponseWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new GetUserRetentionPolicyTagsResponseWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, GetUserRetentionPolicyTagsResponse value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			itemWriter.Write(writer, value);

			// A null list writes no RetentionPolicyTags element at all. An empty list still writes
			// the wrapper element, with no children.
			if (value.RetentionPolicyTags != null) {
				// The wrapper uses a fixed "m" prefix and the messages namespace, while each tag
				// inside it is written in the types namespace.
				writer.WriteStartElement("m", "RetentionPolicyTags", "http://schemas.microsoft.com/exchange/services/2006/messages");

				foreach (RetentionPolicyTag tag in value.RetentionPolicyTags) {
					// The same name and namespace are passed on every pass, so after the first
					// lookup the cache returns the same instance each time and each tag becomes
					// one RetentionPolicyTag element.
					tagWriter = RetentionPolicyTagWriter.GetWriter("RetentionPolicyTag", "http://schemas.microsoft.com/exchange/services/2006/types");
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
	/// Writes a RetentionPolicyTag as nine child elements in the types namespace. It uses no nested
	/// writers, so it needs no fields beyond the element name and namespace it was built with.
	/// </summary>
	internal class RetentionPolicyTagWriter : XmlObjectWriter<RetentionPolicyTag> {
		public RetentionPolicyTagWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		public static RetentionPolicyTagWriter GetWriter(string elementName, string xmlNamespace) {
			RetentionPolicyTagWriter instance = XmlWriterCache.Find<RetentionPolicyTagWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new RetentionPolicyTagWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, RetentionPolicyTag value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// The order of these calls fixes the order of the children, from DisplayName first to
			// IsArchive last; moving a line moves its element in the output.
			ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.RetentionId, "RetentionId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.RetentionPeriod, "RetentionPeriod", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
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
	/// Writes only the base response message content. The response type contributes no fields of
	/// its own here, so the output is either a bare wrapper element with that content or the
	/// content alone.
	/// </summary>
	internal class SetImListMigrationCompletedResponseWriter : XmlObjectWriter<SetImListMigrationCompletedResponse> {
		private ResponseMessageXmlWriter itemWriter;

		public SetImListMigrationCompletedResponseWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			// Same pattern as the other response writers: building this writer also registers a
			// null-named response message writer for the namespace in the cache.
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static SetImListMigrationCompletedResponseWriter GetWriter(string elementName, string xmlNamespace) {
			SetImListMigrationCompletedResponseWriter instance = XmlWriterCache.Find<SetImListMigrationCompletedResponseWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new SetImListMigrationCompletedResponseWriter(elementName, xmlNamespace);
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

	/// <summary>
	/// Same shape as the migration-completed writer: base response content only, with no
	/// type-specific fields.
	/// </summary>
	internal class SetImGroupResponseWriter : XmlObjectWriter<SetImGroupResponse> {
		private ResponseMessageXmlWriter itemWriter;

		public SetImGroupResponseWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static SetImGroupResponseWriter GetWriter(string elementName, string xmlNamespace) {
			SetImGroupResponseWriter instance = XmlWriterCache.Find<SetImGroupResponseWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new SetImGroupResponseWriter(elementName, xmlNamespace);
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

	/// <summary>
	/// Writes just the base response message content, inside ElementName when that name is set.
	/// </summary>
	internal class RemoveImGroupResponseWriter : XmlObjectWriter<RemoveImGroupResponse> {
		private ResponseMessageXmlWriter itemWriter;

		public RemoveImGroupResponseWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static RemoveImGroupResponseWriter GetWriter(string elementName, string xmlNamespace) {
			RemoveImGroupResponseWriter instance = XmlWriterCache.Find<RemoveImGroupResponseWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new RemoveImGroupResponseWriter(elementName, xmlNamespace);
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

	/// <summary>
	/// Writes the base response content only; no list or group data is serialized by this writer.
	/// </summary>
	internal class RemoveDistributionGroupFromImListResponseWriter : XmlObjectWriter<RemoveDistributionGroupFromImListResponse> {
		private ResponseMessageXmlWriter itemWriter;

		public RemoveDistributionGroupFromImListResponseWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static RemoveDistributionGroupFromImListResponseWriter GetWriter(string elementName, string xmlNamespace) {
			RemoveDistributionGroupFromImListResponseWriter instance = XmlWriterCache.Find<RemoveDistributionGroupFromImListResponseWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new RemoveDistributionGroupFromImListResponseWriter(elementName, xmlNamespace);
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

	/// <summary>
	/// Base response content only, like the other IM list response writers in this namespace.
	/// </summary>
	internal class RemoveContactFromImListResponseWriter : XmlObjectWriter<RemoveContactFromImListResponse> {
		private ResponseMessageXmlWriter itemWriter;

		public RemoveContactFromImListResponseWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static RemoveContactFromImListResponseWriter GetWriter(string elementName, string xmlNamespace) {
			RemoveContactFromImListResponseWriter instance = XmlWriterCache.Find<RemoveContactFromImListResponseWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new RemoveContactFromImListResponseWriter(elementName, xmlNamespace);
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
	/// Writes a GetImItemsResponse as the base response content followed by an optional ImItemList
	/// element.
	/// </summary>
	internal class GetImItemsResponseWriter : XmlObjectWriter<GetImItemsResponse> {
		private ResponseMessageXmlWriter itemWriter;
		/// <summary>
		/// Not set by the constructor. It is filled from the cache when a non-null ImItemList is
		/// present, so it is null until then.
		/// </summary>
		private ImItemListWriter itemListWriter;

		public GetImItemsResponseWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			itemWriter = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static GetImItemsResponseWriter GetWriter(string elementName, string xmlNamespace) {
			GetImItemsResponseWriter instance = XmlWriterCache.Find<GetImItemsResponseWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new GetImItemsResponseWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, GetImItemsResponse value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			itemWriter.Write(writer, value);

			// A null ImItemList writes no element, so the output holds only the base response
			// content.
			if (value.ImItemList != null) {
				// The list element itself is in the messages namespace, but the Groups and
				// Personas written inside it use the types namespace.
				itemListWriter = ImItemListWriter.GetWriter("ImItemList", "http://schemas.microsoft.com/exchange/services/2006/messages");
				itemListWriter.Write(writer, value.ImItemList);
			}

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes an ImItemList as two optional wrapper elements, Groups and then Personas, each
	/// holding one child element per entry.
	/// </summary>
	internal class ImItemListWriter : XmlObjectWriter<ImItemList> {
		/// <summary>
		/// Both child writer fields are filled during Write from the cache and are not set in the
		/// constructor.
		/// </summary>
		private ImGroupWriter groupWriter;
		private PersonaXmlWriter personaWriter;

		public ImItemListWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		public static ImItemListWriter GetWriter(string elementName, string xmlNamespace) {
			ImItemListWriter instance = XmlWriterCache.Find<ImItemListWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new ImItemListWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, ImItemList value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// Groups are always written before Personas, and each wrapper is skipped only when its
			// list is null. An empty list gives an empty wrapper element.
			if (value.Groups != null) {
				// The wrapper is written with the fixed "t" prefix instead of the prefix from
				// XmlNamespacePrefixes.GetPrefix.
				writer.WriteStartElement("t", "Groups", "http://schemas.microsoft.com/exchange/services/2006/types");

				foreach (ImGroup group in value.Groups) {
					// Each group becomes an ImGroup element in the types namespace; repeated
					// lookups with the same key return the same cached instance.
					groupWriter = ImGroupWriter.GetWriter("ImGroup", "http://schemas.microsoft.com/exchange/services/2006/types");
					groupWriter.Write(writer, group);
				}

				writer.WriteEndElement();
			}

			if (value.Personas != null) {
				// Written after Groups and with the same fixed "t" prefix as the Groups wrapper.
				writer.WriteStartElement("t", "Personas", "http://schemas.microsoft.com/exchange/services/2006/types");

				foreach (Persona persona in value.Personas) {
					// Each persona is serialized by PersonaXmlWriter as a Persona element inside
					// the Personas wrapper.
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
	/// Writes an ImGroup as DisplayName, GroupType, an optional ExchangeStoreId, an optional
	/// MemberCorrelationKey list, optional ExtendedProperties and SmtpAddress, in that order.
	/// </summary>
	internal class ImGroupWriter : XmlObjectWriter<ImGroup> {
		/// <summary>
		/// Used for two different element names. Because the cache key includes the name,
		/// ExchangeStoreId and ItemId get separate instances, and the field holds whichever was
		/// fetched last. That is why each use fetches again just before writing.
		/// </summary>
		private ItemIdXmlWriter itemIdWriter;
		private NonEmptyArrayOfExtendedPropertyWriter extendedPropertiesWriter;

		public ImGroupWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		public static ImGroupWriter GetWriter(string elementName, string xmlNamespace) {
			ImGroupWriter instance = XmlWriterCache.Find<ImGroupWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new ImGroupWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, ImGroup value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.GroupType, "GroupType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			// When ExchangeStoreId is null, no element is written for it and the output goes
			// straight to MemberCorrelationKey.
			if (value.ExchangeStoreId != null) {
				itemIdWriter = ItemIdXmlWriter.GetWriter("ExchangeStoreId", "http://schemas.microsoft.com/exchange/services/2006/types");
				itemIdWriter.Write(writer, value.ExchangeStoreId);
			}

			if (value.MemberCorrelationKey != null) {
				// A non-null list, even an empty one, produces this wrapper, and each id inside it
				// is written as an ItemId element.
				writer.WriteStartElement("t", "MemberCorrelationKey", "http://schemas.microsoft.com/exchange/services/2006/types");

				foreach (ItemId itemId in value.MemberCorrelationKey) {
					// Fetched again here rather than reusing the ExchangeStoreId writer, because
					// that writer would name each element ExchangeStoreId instead of ItemId.
					itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
					itemIdWriter.Write(writer, itemId);
				}

				writer.WriteEndElement();
			}

			if (value.ExtendedProperties != null) {
				// The collection goes through NonEmptyArrayOfExtendedPropertyWriter, and the
				// ExtendedProperties element name passed here becomes the wrapper for its entries.
				extendedPropertiesWriter = NonEmptyArrayOfExtendedPropertyWriter.GetWriter("ExtendedProperties", "http://schemas.microsoft.com/exchange/services/2006/types");
				extendedPropertiesWriter.Write(writer, value.ExtendedProperties);
			}

			// SmtpAddress is written last, after all optional nested elements, whichever of them
			// are present.
			ValueWriter.Write(writer, value.SmtpAddress, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes a NonEmptyArrayOfExtendedProperty by putting each entry of its ExtendedProperties
	/// list inside the element named by ElementName as an ExtendedProperty element. There is no
	/// separate list wrapper.
	/// </summary>
	internal class NonEmptyArrayOfExtendedPropertyWriter : XmlObjectWriter<NonEmptyArrayOfExtendedProperty> {
		private ExtendedPropertyWriter extendedPropertyWriter;

		public NonEmptyArrayOfExtendedPropertyWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		public static NonEmptyArrayOfExtendedPropertyWriter GetWriter(string elementName, string xmlNamespace) {
			NonEmptyArrayOfExtendedPropertyWriter instance = XmlWriterCache.Find<NonEmptyArrayOfExtendedPropertyWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new NonEmptyArrayOfExtendedPropertyWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, NonEmptyArrayOfExtendedProperty value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// A null list leaves the element empty. Every entry must be non-null, because GetType
			// is called on each one.
			if (value.ExtendedProperties != null) {
				foreach (ExtendedProperty property in value.ExtendedProperties) {
					// The type test is exact, so entries whose runtime type is a subclass of ExtendedProperty
					// are skipped silently rather than written.
					if (property.GetType() == typeof(ExtendedProperty)) {
						extendedPropertyWriter = ExtendedPropertyWriter.GetWriter("ExtendedProperty", "http://schemas.microsoft.com/exchange/services/2006/types");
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
	/// Writes an ExtendedProperty as an optional ExtendedFieldURI child followed by either a Values
	/// list or a single Value element, chosen by the runtime type of its value.
	/// </summary>
	internal class ExtendedPropertyWriter : XmlObjectWriter<ExtendedProperty> {
		private PathToExtendedFieldWriter fieldUriWriter;
		/// <summary>
		/// Filled only when the value is exactly a NonEmptyArrayOfPropertyValues; a string value is
		/// written directly through ValueWriter instead.
		/// </summary>
		private ExtendedPropertyValuesWriter valuesWriter;

		public ExtendedPropertyWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		public static ExtendedPropertyWriter GetWriter(string elementName, string xmlNamespace) {
			ExtendedPropertyWriter instance = XmlWriterCache.Find<ExtendedPropertyWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new ExtendedPropertyWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, ExtendedProperty value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// The field path comes before the value, and it is written as an ExtendedFieldURI
			// element whose data is carried in attributes.
			if (value.ExtendedFieldURI != null) {
				fieldUriWriter = PathToExtendedFieldWriter.GetWriter("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
				fieldUriWriter.Write(writer, value.ExtendedFieldURI);
			}

			// The value may be a NonEmptyArrayOfPropertyValues list or a plain string. Any other runtime type, including a
			// NonEmptyArrayOfPropertyValues subclass, writes no value element at all.
			if (value.C != null) {
				// The two type tests below are separate ifs, but an object has only one runtime
				// type, so at most one of them writes anything.
				if (value.C.GetType() == typeof(NonEmptyArrayOfPropertyValues)) {
					valuesWriter = ExtendedPropertyValuesWriter.GetWriter("Values", "http://schemas.microsoft.com/exchange/services/2006/types");
					// The cast always succeeds here, because the exact-type test above has already
					// matched.
					valuesWriter.Write(writer, (NonEmptyArrayOfPropertyValues)value.C);
				}

				if (value.C.GetType() == typeof(string)) {
					// A string value becomes one Value element, in contrast with the list case,
					// which nests Value elements inside a Values element.
					ValueWriter.Write(writer, (string)value.C, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				}
			}

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes a BasePathToElement as an empty element when ElementName is set, and nothing at all
	/// when it is null.
	/// </summary>
	internal class BasePathToElementWriter : XmlObjectWriter {
		public BasePathToElementWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		/// <summary>
		/// Each path writer in this namespace fetches this one with a null name, so they all share
		/// the instance stored under namespace + "/".
		/// </summary>
		public static BasePathToElementWriter GetWriter(string elementName, string xmlNamespace) {
			BasePathToElementWriter instance = XmlWriterCache.Find<BasePathToElementWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new BasePathToElementWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		/// <summary>
		/// This method is not an override. Calls through a static type other than BasePathToElementWriter will not
		/// reach it.
		/// </summary>
		public void Write(System.Xml.XmlWriter writer, BasePathToElement value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// Nothing is written between the start and end calls, so a named instance always
			// produces an empty element.
			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes a PathToExtendedField as one element whose data is entirely in attributes:
	/// DistinguishedPropertySetId, PropertySetId, PropertyTag, PropertyName, PropertyId and
	/// PropertyType.
	/// </summary>
	internal class PathToExtendedFieldWriter : XmlObjectWriter<PathToExtendedField> {
		private BasePathToElementWriter pathWriter;

		public PathToExtendedFieldWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			// Fetched with a null name, so the base path writer it returns emits nothing when
			// called from Write below.
			pathWriter = BasePathToElementWriter.GetWriter(null, xmlNamespace);
		}

		public static PathToExtendedFieldWriter GetWriter(string elementName, string xmlNamespace) {
			PathToExtendedFieldWriter instance = XmlWriterCache.Find<PathToExtendedFieldWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new PathToExtendedFieldWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, PathToExtendedField value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// Because the base path writer has a null name, this call writes nothing. The
			// attributes that follow therefore attach to the element just opened, or to the
			// caller's open element when ElementName is null.
			pathWriter.Write(writer, value);

			// Only DistinguishedPropertySetId and PropertyId are gated by their Specified flags;
			// the other four attributes are handed to ValueWriter on every call.
			if (value.DistinguishedPropertySetIdSpecified) {
				ValueWriter.Write(writer, value.DistinguishedPropertySetId, "DistinguishedPropertySetId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}

			// These three are passed every time whatever their values, between the optional
			// distinguished set id and the optional property id.
			ValueWriter.Write(writer, value.PropertySetId, "PropertySetId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.PropertyTag, "PropertyTag", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.PropertyName, "PropertyName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (value.PropertyIdSpecified) {
				ValueWriter.Write(writer, value.PropertyId, "PropertyId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}

			// PropertyType is the last attribute written, after the optional PropertyId.
			ValueWriter.Write(writer, value.PropertyType, "PropertyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes an NDY value as a single element carrying one FieldURI attribute, after a call to the
	/// base path writer that emits nothing.
	/// </summary>
	internal class RBC : XmlObjectWriter<NDY> {
		private BasePathToElementWriter pathWriter;

		public RBC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			// Null name, so the shared base path writer adds neither an element nor attributes.
			pathWriter = BasePathToElementWriter.GetWriter(null, xmlNamespace);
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
			// FieldURI is written as an attribute of the element opened above, because the
			// preceding base path call adds no content.
			ValueWriter.Write(writer, value.FieldURI, "FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes a PathToIndexedField as one element with two attributes, FieldURI followed by
	/// FieldIndex.
	/// </summary>
	internal class PathToIndexedFieldWriter : XmlObjectWriter<PathToIndexedField> {
		private BasePathToElementWriter pathWriter;

		public PathToIndexedFieldWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			// Like the other path writers, this takes the null-named base path writer, which
			// contributes no output.
			pathWriter = BasePathToElementWriter.GetWriter(null, xmlNamespace);
		}

		public static PathToIndexedFieldWriter GetWriter(string elementName, string xmlNamespace) {
			PathToIndexedFieldWriter instance = XmlWriterCache.Find<PathToIndexedFieldWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new PathToIndexedFieldWriter(elementName, xmlNamespace);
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
			// FieldIndex follows FieldURI on the same element; both go through ValueWriter on
			// every call, with no Specified flag.
			ValueWriter.Write(writer, value.FieldIndex, "FieldIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes a field path with the same shape as RBC but for the PathToUnindexedField type.
	/// </summary>
	internal class PathToUnindexedFieldWriter : XmlObjectWriter<PathToUnindexedField> {
		/// <summary>
		/// Holds the null-named base path writer shared with the other path writers; calling it
		/// writes nothing.
		/// </summary>
		private BasePathToElementWriter pathWriter;

		public PathToUnindexedFieldWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			pathWriter = BasePathToElementWriter.GetWriter(null, xmlNamespace);
		}

		public static PathToUnindexedFieldWriter GetWriter(string elementName, string xmlNamespace) {
			PathToUnindexedFieldWriter instance = XmlWriterCache.Find<PathToUnindexedFieldWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new PathToUnindexedFieldWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, PathToUnindexedField value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			pathWriter.Write(writer, value);
			// The only attribute this writer adds; apart from the wrapper element, nothing else is
			// written for the value.
			ValueWriter.Write(writer, value.FieldURI, "FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

			if (ElementName != null) {
				writer.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// Writes a NonEmptyArrayOfPropertyValues as one Value element per string inside the element
	/// named by ElementName, which is "Values" when ExtendedPropertyWriter calls it.
	/// </summary>
	internal class ExtendedPropertyValuesWriter : XmlObjectWriter<NonEmptyArrayOfPropertyValues> {
		public ExtendedPropertyValuesWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
		}

		public static ExtendedPropertyValuesWriter GetWriter(string elementName, string xmlNamespace) {
			ExtendedPropertyValuesWriter instance = XmlWriterCache.Find<ExtendedPropertyValuesWriter>(xmlNamespace + "/" + elementName);

			if (instance == null) {
				instance = new ExtendedPropertyValuesWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}

			return instance;
		}

		public override void Write(System.Xml.XmlWriter writer, NonEmptyArrayOfPropertyValues value) {
			if (ElementName != null) {
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}

			// A null Value list leaves the element empty, just as an empty list does.
			if (value.Value != null) {
				foreach (string entry in value.Value) {
					// String is sealed, so this test passes for every non-null entry. A null entry
					// makes GetType throw, so the list must hold no nulls.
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
