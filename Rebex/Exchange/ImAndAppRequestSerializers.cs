/*
 * Turns request objects for the instant-messaging, app, junk-mail, client-extension and
 * conversation operations into XML elements. Each class is an XmlObjectWriter for one request
 * type. GetInstance looks the writer up in XmlWriterCache under the namespace, a slash and the
 * element name, and on a miss it builds one and adds it. The constructor fetches a
 * BaseRequestXmlWriter for the shared request content. Write may open a wrapper element, writes
 * the base content, then writes the type's own fields in a fixed order, and closes the wrapper it
 * opened. Id and folder lists are sent to per-type helper writers chosen by exact runtime type;
 * other lists and nested objects go to a single helper writer. Each helper writer is fetched again
 * through GetWriter right before use.
 */
using System;
using System.Xml;



namespace Rebex.Exchange
{
	/// <summary>
	/// Serializes an XZY value. After the shared base-request content it writes four elements in
	/// the messages namespace, in this order: Culture, TimeZone, UserObjectGuid and TenantGuid.
	/// </summary>
	internal class LocaleSettingsRequestSerializer : XmlObjectWriter<XZY>
	{
		
		/// <summary>
		/// Helper for the content common to all requests. It is assigned once in the constructor
		/// and reused by every Write on this instance, and because instances are cached, every
		/// caller sharing the instance shares it too.
		/// </summary>
		private BaseRequestXmlWriter baseSerializer;
		/// <summary>
		/// Passes the element name and namespace to the base class, which exposes them as
		/// ElementName and XmlNamespace for Write to read.
		/// </summary>
		public LocaleSettingsRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// The helper is requested with a null element name and this serializer's namespace.
			// Its output comes right after this serializer's start tag and before any field
			// written below.
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		/// <summary>
		/// Returns the cached instance for this namespace and element pair, or creates one. The key
		/// joins the two with a slash: namespace "ns" and element "Req" give "ns/Req", and a null
		/// element name gives "ns/". Building instances with new instead of this method bypasses
		/// the cache.
		/// </summary>
		public static LocaleSettingsRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			LocaleSettingsRequestSerializer serializer = XmlWriterCache.Find<LocaleSettingsRequestSerializer>(xmlNamespace + '/' + elementName);
			// On a miss the new instance is handed to XmlWriterCache.Add before being returned, so
			// the caller uses the same object that was just cached.
			if (serializer == null)
			{
				serializer = new LocaleSettingsRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		/// <summary>
		/// With ElementName null no wrapper is written, and the base content and the four fields go
		/// straight into whatever element the caller has open. Start and end tags are guarded by
		/// the same test so that they always pair up.
		/// </summary>
		public override void Write(XmlWriter writer, XZY value)
		{
			if (ElementName != null)
			{
				// The three-argument WriteStartElement takes the prefix, the local name and the
				// namespace. The prefix comes from XmlNamespacePrefixes.GetPrefix for this
				// serializer's namespace, so the wrapper's prefix follows that table rather than a
				// literal.
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// Elements appear in call order, so moving any of these four lines reorders the XML
			// that is sent. What is written for a null or default value is decided inside
			// ValueWriter, not here.
			ValueWriter.Write(writer, value.Culture, "Culture", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.TimeZone, "TimeZone", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.UserObjectGuid, "UserObjectGuid", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.TenantGuid, "TenantGuid", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// Mirrors the guard at the start. Closing without having opened would end the caller's
			// own element instead.
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes GetUserPhotoType as the base content followed by Email and then SizeRequested,
	/// both as elements in the messages namespace.
	/// </summary>
	internal class GetUserPhotoRequestSerializer : XmlObjectWriter<GetUserPhotoType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		public GetUserPhotoRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// Fetched once per instance. Since GetInstance caches instances per namespace and
			// element name, every request written through that cached serializer uses this same
			// helper.
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		/// <summary>
		/// Same cache-or-create lookup as the other GetInstance methods here, keyed on the
		/// namespace, a slash and the element name.
		/// </summary>
		public static GetUserPhotoRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			GetUserPhotoRequestSerializer serializer = XmlWriterCache.Find<GetUserPhotoRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new GetUserPhotoRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		/// <summary>
		/// Writes the optional wrapper, the base content, then Email and SizeRequested. Swapping
		/// the two ValueWriter calls changes the element order on the wire.
		/// </summary>
		public override void Write(XmlWriter writer, GetUserPhotoType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.Email, "Email", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.SizeRequested, "SizeRequested", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes GetUserRetentionPolicyTagsType, which contributes no fields of its own. The
	/// output is only the base-request content, inside a wrapper when ElementName is set.
	/// </summary>
	internal class EmptyRequestSerializer1 : XmlObjectWriter<GetUserRetentionPolicyTagsType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		public EmptyRequestSerializer1(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static EmptyRequestSerializer1 GetInstance(string elementName, string xmlNamespace)
		{
			EmptyRequestSerializer1 serializer = XmlWriterCache.Find<EmptyRequestSerializer1>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new EmptyRequestSerializer1(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		/// <summary>
		/// When ElementName is null, this writes exactly what the base helper writes and nothing
		/// more.
		/// </summary>
		public override void Write(XmlWriter writer, GetUserRetentionPolicyTagsType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes SetImListMigrationCompletedType as the base content plus one
	/// ImListMigrationCompleted element.
	/// </summary>
	internal class SetImListMigrationCompletedRequestSerializer : XmlObjectWriter<SetImListMigrationCompletedType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		public SetImListMigrationCompletedRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static SetImListMigrationCompletedRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			SetImListMigrationCompletedRequestSerializer serializer = XmlWriterCache.Find<SetImListMigrationCompletedRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new SetImListMigrationCompletedRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, SetImListMigrationCompletedType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// The value is passed without any Specified check, unlike the optional values in the
			// client-extension and conversation serializers below. It reaches ValueWriter on every
			// call.
			ValueWriter.Write(writer, value.ImListMigrationCompleted, "ImListMigrationCompleted", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes SetImGroupType as an optional GroupId element followed by NewDisplayName.
	/// </summary>
	internal class SetImGroupRequestSerializer : XmlObjectWriter<SetImGroupType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		/// <summary>
		/// Holds the ItemIdXmlWriter most recently fetched in Write. It is reassigned right before
		/// each use, so no value read from it carries over from an earlier call.
		/// </summary>
		private ItemIdXmlWriter idSerializer;
		public SetImGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static SetImGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			SetImGroupRequestSerializer serializer = XmlWriterCache.Find<SetImGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new SetImGroupRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		/// <summary>
		/// The order is fixed: base content, then GroupId if present, then NewDisplayName.
		/// </summary>
		public override void Write(XmlWriter writer, SetImGroupType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// A null GroupId leaves its element out entirely, while NewDisplayName below is passed
			// to ValueWriter regardless.
			if (value.GroupId != null)
			{
				// The id is written under the element name GroupId in the messages namespace. The
				// id lists in GetImItems and MarkAsJunk instead use ItemId in the types namespace.
				idSerializer = ItemIdXmlWriter.GetWriter("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.Write(writer, value.GroupId);
			}
			ValueWriter.Write(writer, value.NewDisplayName, "NewDisplayName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes RemoveImGroupType as the base content plus an optional GroupId element.
	/// </summary>
	internal class RemoveImGroupRequestSerializer : XmlObjectWriter<RemoveImGroupType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		private ItemIdXmlWriter idSerializer;
		public RemoveImGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static RemoveImGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RemoveImGroupRequestSerializer serializer = XmlWriterCache.Find<RemoveImGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new RemoveImGroupRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, RemoveImGroupType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// If GroupId is null, the request carries nothing of its own beyond the base content
			// and the optional wrapper.
			if (value.GroupId != null)
			{
				idSerializer = ItemIdXmlWriter.GetWriter("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.Write(writer, value.GroupId);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes RemoveDistributionGroupFromImListType with the same layout as the group removal
	/// above: base content plus an optional GroupId.
	/// </summary>
	internal class RemoveDistributionGroupFromImListRequestSerializer : XmlObjectWriter<RemoveDistributionGroupFromImListType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		private ItemIdXmlWriter idSerializer;
		public RemoveDistributionGroupFromImListRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static RemoveDistributionGroupFromImListRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RemoveDistributionGroupFromImListRequestSerializer serializer = XmlWriterCache.Find<RemoveDistributionGroupFromImListRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new RemoveDistributionGroupFromImListRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, RemoveDistributionGroupFromImListType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// GroupId is written through the item-id writer under the name GroupId. A null value
			// writes nothing here.
			if (value.GroupId != null)
			{
				idSerializer = ItemIdXmlWriter.GetWriter("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.Write(writer, value.GroupId);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes RemoveContactFromImListType as the base content and an optional ContactId
	/// element, written by the item-id writer under the ContactId name.
	/// </summary>
	internal class RemoveContactFromImListRequestSerializer : XmlObjectWriter<RemoveContactFromImListType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		private ItemIdXmlWriter idSerializer;
		public RemoveContactFromImListRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static RemoveContactFromImListRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RemoveContactFromImListRequestSerializer serializer = XmlWriterCache.Find<RemoveContactFromImListRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new RemoveContactFromImListRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, RemoveContactFromImListType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// A null ContactId leaves the element out, so the request then holds only the base
			// content.
			if (value.ContactId != null)
			{
				idSerializer = ItemIdXmlWriter.GetWriter("ContactId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.Write(writer, value.ContactId);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes GetImItemsType as three optional lists, ContactIds, GroupIds and
	/// ExtendedProperties. Each list sits in its own wrapper in the messages namespace, and they
	/// appear in that order.
	/// </summary>
	internal class GetImItemsRequestSerializer : XmlObjectWriter<GetImItemsType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		
		/// <summary>
		/// These helper fields are filled inside Write just before each use. Every loop iteration
		/// fetches its writer again through GetWriter, so the fields hold no state that Write
		/// relies on between calls.
		/// </summary>
		private RecurringMasterItemIdXmlWriter recurringMasterSerializer;
		
		private RecurringMasterItemIdRangesXmlWriter recurringRangesSerializer;
		
		private ItemIdXmlWriter idSerializer;
		
		private OccurrenceItemIdXmlWriter occurrenceSerializer;
		
		private PathToExtendedFieldWriter extendedPropertySerializer;
		public GetImItemsRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static GetImItemsRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			GetImItemsRequestSerializer serializer = XmlWriterCache.Find<GetImItemsRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new GetImItemsRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		/// <summary>
		/// Each list is independent. Any mix of null and non-null lists is valid here, and a null
		/// list simply produces no wrapper.
		/// </summary>
		public override void Write(XmlWriter writer, GetImItemsType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// A null list omits the wrapper. An empty list still writes an empty ContactIds
			// element with no children.
			if (value.ContactIds != null)
			{
				// The wrapper prefix is fixed as "m", while the outer element's prefix comes from
				// XmlNamespacePrefixes.GetPrefix. Each child id is written in the types namespace.
				writer.WriteStartElement("m", "ContactIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Each entry is dereferenced by GetType. A null entry in the list therefore throws
				// NullReferenceException after the wrapper start tag has already been written.
				foreach (BaseItemId itemId in value.ContactIds)
				{
					// Types are matched by exact equality, not by "is". An id whose runtime type
					// is a subclass of these four, or any other BaseItemId type, writes nothing and is
					// dropped from the list.
					if (itemId.GetType() == typeof(RecurringMasterItemId))
					{
						// Each child element takes the name of its id type, such as
						// RecurringMasterItemId, and is placed in the types namespace, while the
						// wrapper around it is in the messages namespace.
						this.recurringMasterSerializer = RecurringMasterItemIdXmlWriter.GetWriter("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.recurringMasterSerializer.Write(writer, (RecurringMasterItemId)itemId);
					}
					// The four ifs are not chained with else. Because each one compares the exact
					// type, at most one of them can match a given entry.
					if (itemId.GetType() == typeof(RecurringMasterItemIdRanges))
					{
						recurringRangesSerializer = RecurringMasterItemIdRangesXmlWriter.GetWriter("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
						recurringRangesSerializer.Write(writer, (RecurringMasterItemIdRanges)itemId);
					}
					if (itemId.GetType() == typeof(ItemId))
					{
						idSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						idSerializer.Write(writer, (ItemId)itemId);
					}
					if (itemId.GetType() == typeof(OccurrenceItemId))
					{
						occurrenceSerializer = OccurrenceItemIdXmlWriter.GetWriter("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						occurrenceSerializer.Write(writer, (OccurrenceItemId)itemId);
					}
				}
				writer.WriteEndElement();
			}
			// Same rules as ContactIds: a null list skips the wrapper, and an empty list writes
			// GroupIds with no children.
			if (value.GroupIds != null)
			{
				writer.WriteStartElement("m", "GroupIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (BaseItemId itemId in value.GroupIds)
				{
					// The type tests run in a different order from the ContactIds loop. Only one
					// exact type can match, so the order of the tests does not change the output,
					// and entries are written in list order either way.
					if (itemId.GetType() == typeof(RecurringMasterItemIdRanges))
					{
						recurringRangesSerializer = RecurringMasterItemIdRangesXmlWriter.GetWriter("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
						recurringRangesSerializer.Write(writer, (RecurringMasterItemIdRanges)itemId);
					}
					if (itemId.GetType() == typeof(OccurrenceItemId))
					{
						occurrenceSerializer = OccurrenceItemIdXmlWriter.GetWriter("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						occurrenceSerializer.Write(writer, (OccurrenceItemId)itemId);
					}
					if (itemId.GetType() == typeof(RecurringMasterItemId))
					{
						this.recurringMasterSerializer = RecurringMasterItemIdXmlWriter.GetWriter("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.recurringMasterSerializer.Write(writer, (RecurringMasterItemId)itemId);
					}
					if (itemId.GetType() == typeof(ItemId))
					{
						idSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						idSerializer.Write(writer, (ItemId)itemId);
					}
				}
				writer.WriteEndElement();
			}
			// Every PathToExtendedField entry is passed to the writer with no type dispatch, and
			// each becomes an ExtendedProperty element in the types namespace.
			if (value.ExtendedProperties != null)
			{
				writer.WriteStartElement("m", "ExtendedProperties", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (PathToExtendedField property in value.ExtendedProperties)
				{
					// GetWriter is called once per entry with the same arguments. The result stays
					// in the field only until the next iteration replaces it.
					extendedPropertySerializer = PathToExtendedFieldWriter.GetWriter("ExtendedProperty", "http://schemas.microsoft.com/exchange/services/2006/types");
					extendedPropertySerializer.Write(writer, property);
				}
				writer.WriteEndElement();
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes GetImItemListType as the base content plus an optional ExtendedProperties list,
	/// handled the same way as the last list in the GetImItems serializer.
	/// </summary>
	internal class GetImItemListRequestSerializer : XmlObjectWriter<GetImItemListType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		private PathToExtendedFieldWriter extendedPropertySerializer;
		public GetImItemListRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static GetImItemListRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			GetImItemListRequestSerializer serializer = XmlWriterCache.Find<GetImItemListRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new GetImItemListRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, GetImItemListType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// A null list omits the wrapper. An empty list writes ExtendedProperties with no
			// children, and entries appear in list order.
			if (value.ExtendedProperties != null)
			{
				writer.WriteStartElement("m", "ExtendedProperties", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (PathToExtendedField property in value.ExtendedProperties)
				{
					extendedPropertySerializer = PathToExtendedFieldWriter.GetWriter("ExtendedProperty", "http://schemas.microsoft.com/exchange/services/2006/types");
					extendedPropertySerializer.Write(writer, property);
				}
				writer.WriteEndElement();
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes AddDistributionGroupToImListType as SmtpAddress followed by DisplayName. Both are
	/// passed to ValueWriter with no null check here.
	/// </summary>
	internal class AddDistributionGroupToImListRequestSerializer : XmlObjectWriter<AddDistributionGroupToImListType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		public AddDistributionGroupToImListRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static AddDistributionGroupToImListRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AddDistributionGroupToImListRequestSerializer serializer = XmlWriterCache.Find<AddDistributionGroupToImListRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new AddDistributionGroupToImListRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		/// <summary>
		/// Changing the order of the two ValueWriter calls below swaps the element order in the
		/// request.
		/// </summary>
		public override void Write(XmlWriter writer, AddDistributionGroupToImListType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.SmtpAddress, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes AddImGroupType as a single DisplayName element after the base content.
	/// </summary>
	internal class AddImGroupRequestSerializer : XmlObjectWriter<AddImGroupType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		public AddImGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static AddImGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AddImGroupRequestSerializer serializer = XmlWriterCache.Find<AddImGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new AddImGroupRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, AddImGroupType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes RemoveImContactFromGroupType as an optional ContactId followed by an optional
	/// GroupId. Each is dropped independently when null, so the request may carry either, both or
	/// neither.
	/// </summary>
	internal class RemoveImContactFromGroupRequestSerializer : XmlObjectWriter<RemoveImContactFromGroupType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		private ItemIdXmlWriter idSerializer;
		public RemoveImContactFromGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static RemoveImContactFromGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RemoveImContactFromGroupRequestSerializer serializer = XmlWriterCache.Find<RemoveImContactFromGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new RemoveImContactFromGroupRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, RemoveImContactFromGroupType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			if (value.ContactId != null)
			{
				// ContactId is always written before GroupId. The same idSerializer field is
				// reassigned for the second id, so after Write it holds the GroupId writer
				// whenever GroupId was present.
				idSerializer = ItemIdXmlWriter.GetWriter("ContactId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.Write(writer, value.ContactId);
			}
			if (value.GroupId != null)
			{
				idSerializer = ItemIdXmlWriter.GetWriter("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.Write(writer, value.GroupId);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes AddImContactToGroupType with the same layout as the removal serializer above: an
	/// optional ContactId followed by an optional GroupId.
	/// </summary>
	internal class AddImContactToGroupRequestSerializer : XmlObjectWriter<AddImContactToGroupType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		private ItemIdXmlWriter idSerializer;
		public AddImContactToGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static AddImContactToGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AddImContactToGroupRequestSerializer serializer = XmlWriterCache.Find<AddImContactToGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new AddImContactToGroupRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, AddImContactToGroupType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// If both ids are null, only the base content and the optional wrapper are written.
			if (value.ContactId != null)
			{
				idSerializer = ItemIdXmlWriter.GetWriter("ContactId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.Write(writer, value.ContactId);
			}
			if (value.GroupId != null)
			{
				idSerializer = ItemIdXmlWriter.GetWriter("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.Write(writer, value.GroupId);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes AddNewTelUriContactToGroupType as TelUriAddress, ImContactSipUriAddress and
	/// ImTelephoneNumber, followed by an optional GroupId.
	/// </summary>
	internal class AddNewTelUriContactToGroupRequestSerializer : XmlObjectWriter<AddNewTelUriContactToGroupType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		private ItemIdXmlWriter idSerializer;
		public AddNewTelUriContactToGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static AddNewTelUriContactToGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AddNewTelUriContactToGroupRequestSerializer serializer = XmlWriterCache.Find<AddNewTelUriContactToGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new AddNewTelUriContactToGroupRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, AddNewTelUriContactToGroupType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.TelUriAddress, "TelUriAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.ImContactSipUriAddress, "ImContactSipUriAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.ImTelephoneNumber, "ImTelephoneNumber", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// GroupId comes last, after the three address values, and it is the only field here
			// guarded by a null check.
			if (value.GroupId != null)
			{
				idSerializer = ItemIdXmlWriter.GetWriter("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.Write(writer, value.GroupId);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes AddNewImContactToGroupType as ImAddress and DisplayName, then an optional
	/// GroupId.
	/// </summary>
	internal class AddNewImContactToGroupRequestSerializer : XmlObjectWriter<AddNewImContactToGroupType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		private ItemIdXmlWriter idSerializer;
		public AddNewImContactToGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static AddNewImContactToGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AddNewImContactToGroupRequestSerializer serializer = XmlWriterCache.Find<AddNewImContactToGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new AddNewImContactToGroupRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, AddNewImContactToGroupType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.ImAddress, "ImAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DisplayName, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// GroupId follows both value fields. A null GroupId leaves only ImAddress and
			// DisplayName after the base content.
			if (value.GroupId != null)
			{
				idSerializer = ItemIdXmlWriter.GetWriter("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.Write(writer, value.GroupId);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes DisableAppType as ID followed by DisableReason after the base content.
	/// </summary>
	internal class DisableAppRequestSerializer : XmlObjectWriter<DisableAppType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		public DisableAppRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static DisableAppRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			DisableAppRequestSerializer serializer = XmlWriterCache.Find<DisableAppRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new DisableAppRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, DisableAppType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.ID, "ID", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DisableReason, "DisableReason", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes UninstallAppType as one ID element after the base content.
	/// </summary>
	internal class UninstallAppRequestSerializer : XmlObjectWriter<UninstallAppType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		public UninstallAppRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static UninstallAppRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			UninstallAppRequestSerializer serializer = XmlWriterCache.Find<UninstallAppRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new UninstallAppRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, UninstallAppType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.ID, "ID", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes InstallAppType as one Manifest element after the base content. The manifest value
	/// goes to ValueWriter as it is, with no encoding step in this class.
	/// </summary>
	internal class InstallAppRequestSerializer : XmlObjectWriter<InstallAppType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		public InstallAppRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static InstallAppRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			InstallAppRequestSerializer serializer = XmlWriterCache.Find<InstallAppRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new InstallAppRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, InstallAppType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.Manifest, "Manifest", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes MarkAsJunkType as the IsJunk and MoveItem flags, then an optional ItemIds list.
	/// Entries in that list are dispatched by their exact id type.
	/// </summary>
	internal class MarkAsJunkRequestSerializer : XmlObjectWriter<MarkAsJunkType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		
		/// <summary>
		/// Helper writers for the four id types accepted in ItemIds. Each is fetched again for
		/// every matching entry.
		/// </summary>
		private RecurringMasterItemIdRangesXmlWriter recurringRangesSerializer;
		
		
		private RecurringMasterItemIdXmlWriter recurringMasterSerializer;
		
		private ItemIdXmlWriter idSerializer;
		
		private OccurrenceItemIdXmlWriter occurrenceSerializer;
		public MarkAsJunkRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static MarkAsJunkRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			MarkAsJunkRequestSerializer serializer = XmlWriterCache.Find<MarkAsJunkRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new MarkAsJunkRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, MarkAsJunkType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// IsJunk and MoveItem are passed XmlValueKind.Attribute, whereas the other value fields in this file
			// pass XmlValueKind.Element. Both flags are written before the item list.
			ValueWriter.Write(writer, value.IsJunk, "IsJunk", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.MoveItem, "MoveItem", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			// A null ItemIds omits the wrapper. An empty list writes an ItemIds element with no
			// children.
			if (value.ItemIds != null)
			{
				writer.WriteStartElement("m", "ItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (BaseItemId itemId in value.ItemIds)
				{
					// Only ids whose exact runtime type is one of these four are written. Any
					// other BaseItemId type is skipped silently, so the request may name fewer items than
					// the list holds.
					if (itemId.GetType() == typeof(RecurringMasterItemIdRanges))
					{
						// Each child element is named after its id type and placed in the types
						// namespace. The four checks compare exact types, so at most one of them
						// runs per entry, and a null entry throws at GetType.
						recurringRangesSerializer = RecurringMasterItemIdRangesXmlWriter.GetWriter("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
						recurringRangesSerializer.Write(writer, (RecurringMasterItemIdRanges)itemId);
					}
					if (itemId.GetType() == typeof(RecurringMasterItemId))
					{
						this.recurringMasterSerializer = RecurringMasterItemIdXmlWriter.GetWriter("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.recurringMasterSerializer.Write(writer, (RecurringMasterItemId)itemId);
					}
					if (itemId.GetType() == typeof(ItemId))
					{
						idSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						idSerializer.Write(writer, (ItemId)itemId);
					}
					if (itemId.GetType() == typeof(OccurrenceItemId))
					{
						occurrenceSerializer = OccurrenceItemIdXmlWriter.GetWriter("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						occurrenceSerializer.Write(writer, (OccurrenceItemId)itemId);
					}
				}
				writer.WriteEndElement();
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes GetAppMarketplaceUrlType, which adds no fields beyond the base-request content.
	/// </summary>
	internal class EmptyRequestSerializer2 : XmlObjectWriter<GetAppMarketplaceUrlType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		public EmptyRequestSerializer2(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static EmptyRequestSerializer2 GetInstance(string elementName, string xmlNamespace)
		{
			EmptyRequestSerializer2 serializer = XmlWriterCache.Find<EmptyRequestSerializer2>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new EmptyRequestSerializer2(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, GetAppMarketplaceUrlType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes GetAppManifestsType with only the base content, inside the wrapper when
	/// ElementName is set.
	/// </summary>
	internal class EmptyRequestSerializer3 : XmlObjectWriter<GetAppManifestsType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		public EmptyRequestSerializer3(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static EmptyRequestSerializer3 GetInstance(string elementName, string xmlNamespace)
		{
			EmptyRequestSerializer3 serializer = XmlWriterCache.Find<EmptyRequestSerializer3>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new EmptyRequestSerializer3(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, GetAppManifestsType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes SetEncryptionConfigurationType as ImageBase64, EmailText, PortalText and
	/// DisclaimerText, in that order.
	/// </summary>
	internal class SetEncryptionConfigurationRequestSerializer : XmlObjectWriter<SetEncryptionConfigurationType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		public SetEncryptionConfigurationRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static SetEncryptionConfigurationRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			SetEncryptionConfigurationRequestSerializer serializer = XmlWriterCache.Find<SetEncryptionConfigurationRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new SetEncryptionConfigurationRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, SetEncryptionConfigurationType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// ImageBase64 is passed to ValueWriter as given. No encoding or decoding happens in
			// this class.
			ValueWriter.Write(writer, value.ImageBase64, "ImageBase64", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.EmailText, "EmailText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.PortalText, "PortalText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DisclaimerText, "DisclaimerText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes SetClientExtensionType as the base content, then an optional Actions list with
	/// one Action element per entry.
	/// </summary>
	internal class ActionListRequestSerializer : XmlObjectWriter<SetClientExtensionType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		
		private SetClientExtensionActionWriter actionSerializer;
		public ActionListRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static ActionListRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			ActionListRequestSerializer serializer = XmlWriterCache.Find<ActionListRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new ActionListRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, SetClientExtensionType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// A null Actions list omits the wrapper, and an empty one writes Actions with no
			// children. Entries are written in list order.
			if (value.Actions != null)
			{
				writer.WriteStartElement("m", "Actions", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (SetClientExtensionAction action in value.Actions)
				{
					// Each action goes through SetClientExtensionActionWriter under the name
					// Action in the types namespace, with no type check on the entry.
					actionSerializer = SetClientExtensionActionWriter.GetWriter("Action", "http://schemas.microsoft.com/exchange/services/2006/types");
					actionSerializer.Write(writer, action);
				}
				writer.WriteEndElement();
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes a BHY value with only the base content, inside a wrapper when ElementName is set.
	/// </summary>
	internal class EmptyRequestSerializer4 : XmlObjectWriter<BHY>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		public EmptyRequestSerializer4(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static EmptyRequestSerializer4 GetInstance(string elementName, string xmlNamespace)
		{
			EmptyRequestSerializer4 serializer = XmlWriterCache.Find<EmptyRequestSerializer4>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new EmptyRequestSerializer4(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, BHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes GetClientExtensionType as an optional RequestedExtensionIds list, optional
	/// UserParameters and an optional IsDebug flag, in that order.
	/// </summary>
	internal class GetClientExtensionRequestSerializer : XmlObjectWriter<GetClientExtensionType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		
		private GetClientExtensionUserParametersWriter userParametersSerializer;
		public GetClientExtensionRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static GetClientExtensionRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			GetClientExtensionRequestSerializer serializer = XmlWriterCache.Find<GetClientExtensionRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new GetClientExtensionRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, GetClientExtensionType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// Each id string becomes a String element in the types namespace inside the
			// RequestedExtensionIds wrapper. A null list omits the wrapper, and an empty one
			// writes it with no children.
			if (value.RequestedExtensionIds != null)
			{
				writer.WriteStartElement("m", "RequestedExtensionIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (string extensionId in value.RequestedExtensionIds)
				{
					ValueWriter.Write(writer, extensionId, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				}
				writer.WriteEndElement();
			}
			if (value.UserParameters != null)
			{
				userParametersSerializer = GetClientExtensionUserParametersWriter.GetWriter("UserParameters", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// UserParameters is written through WriteObject, not through the Write call that
				// the other helper writers in this file use.
				userParametersSerializer.WriteObject(writer, value.UserParameters);
			}
			// IsDebug is sent only when IsDebugSpecified is true. Otherwise no IsDebug element
			// appears, whatever the IsDebug value is.
			if (value.IsDebugSpecified)
			{
				ValueWriter.Write(writer, value.IsDebug, "IsDebug", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Serializes GetConversationItemsType as ItemShape, FoldersToIgnore, three optional settings
	/// and a Conversations list, in that order.
	/// </summary>
	internal class GetConversationItemsRequestSerializer : XmlObjectWriter<GetConversationItemsType>
	{
		
		private BaseRequestXmlWriter baseSerializer;
		
		
		/// <summary>
		/// Helper writers for the shape, the two folder-id types and the conversation entries. Each
		/// is refetched right before use.
		/// </summary>
		private ItemShapeXmlWriter itemShapeSerializer;
		
		private DistinguishedFolderIdXmlWriter distinguishedFolderSerializer;
		
		private FolderIdXmlWriter folderSerializer;
		
		private ConversationRequestWriter conversationSerializer;
		public GetConversationItemsRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
		}
		
		public static GetConversationItemsRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			GetConversationItemsRequestSerializer serializer = XmlWriterCache.Find<GetConversationItemsRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new GetConversationItemsRequestSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		
		public override void Write(XmlWriter writer, GetConversationItemsType value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// A null ItemShape omits the element. Otherwise it is written under the name ItemShape
			// in the messages namespace.
			if (value.ItemShape != null)
			{
				itemShapeSerializer = ItemShapeXmlWriter.GetWriter("ItemShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
				itemShapeSerializer.Write(writer, value.ItemShape);
			}
			if (value.FoldersToIgnore != null)
			{
				writer.WriteStartElement("m", "FoldersToIgnore", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Entries keep list order. A null entry throws at GetType after the
				// FoldersToIgnore start tag has already been written.
				foreach (BaseFolderId folderId in value.FoldersToIgnore)
				{
					// Folder ids are matched by exact type. Only the two listed types produce
					// output, and any other BaseFolderId type is skipped.
					if (folderId.GetType() == typeof(DistinguishedFolderId))
					{
						distinguishedFolderSerializer = DistinguishedFolderIdXmlWriter.GetWriter("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						distinguishedFolderSerializer.Write(writer, (DistinguishedFolderId)folderId);
					}
					if (folderId.GetType() == typeof(FolderId))
					{
						folderSerializer = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						folderSerializer.Write(writer, (FolderId)folderId);
					}
				}
				writer.WriteEndElement();
			}
			// Each of these three values is written only when its Specified flag is true. For
			// example, a MaxItemsToReturn of 0 is sent only if MaxItemsToReturnSpecified is set,
			// and with the flag false no element appears even for 50.
			if (value.MaxItemsToReturnSpecified)
			{
				ValueWriter.Write(writer, value.MaxItemsToReturn, "MaxItemsToReturn", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.SortOrderSpecified)
			{
				ValueWriter.Write(writer, value.SortOrder, "SortOrder", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.MailboxScopeSpecified)
			{
				ValueWriter.Write(writer, value.MailboxScope, "MailboxScope", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			// Conversations is written last. A null list omits the wrapper, an empty one writes
			// Conversations with no children, and each entry becomes a Conversation element in the
			// types namespace.
			if (value.Conversations != null)
			{
				writer.WriteStartElement("m", "Conversations", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (ConversationRequestType conversation in value.Conversations)
				{
					conversationSerializer = ConversationRequestWriter.GetWriter("Conversation", "http://schemas.microsoft.com/exchange/services/2006/types");
					conversationSerializer.Write(writer, conversation);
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
