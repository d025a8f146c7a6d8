using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Serializes an ClientIntent value: an optional ItemId child, then Intent, ItemVersion and WouldRepair,
	/// then PredictedAction only when the value's flag allows it.
	/// </summary>
	internal class ClientIntentXmlWriter : XmlObjectWriter<ClientIntent>
	{
		private ItemIdXmlWriter itemIdSerializer;

		public ClientIntentXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		/// <summary>
		/// Returns the serializer registered under the key xmlNamespace + "/" + elementName,
		/// creating and registering one on first request. With elementName "Foo" and namespace "ns"
		/// the key is "ns/Foo". Later calls with the same pair get the same instance, so any state
		/// it keeps is shared by them.
		/// </summary>
		public static ClientIntentXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			ClientIntentXmlWriter serializer = XmlWriterCache.Find<ClientIntentXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new ClientIntentXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, ClientIntent value)
		{
			// A null ElementName means this serializer writes only the children, with no wrapping
			// element. Derived serializers rely on this when they embed it as their base. The
			// start and end checks must test the same condition, or the writer is left with an
			// unclosed or extra end element.
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// A null ItemId writes no ItemId element at all, not an empty one.
			bool hasItemId = value.ItemId != null;
			if (hasItemId)
			{
				// The ItemId serializer is fetched from the registry on each call rather than in
				// the constructor. The field keeps the last one fetched.
				itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
				itemIdSerializer.Write(writer, value.ItemId);
			}
			ValueWriter.Write(writer, value.Intent, "Intent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.ItemVersion, "ItemVersion", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.WouldRepair, "WouldRepair", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// PredictedAction is gated by the boolean PredictedActionSpecified, not by a null test on T. When PredictedActionSpecified is false,
			// T is not written whatever it holds.
			bool hasPredictedAction = value.PredictedActionSpecified;
			if (hasPredictedAction)
			{
				ValueWriter.Write(writer, value.PredictedAction, "PredictedAction", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			// Must match the condition used for the start element above.
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Base serializer for BaseItemId values. Used only with a null element name by the serializers shown,
	/// so in that role it writes nothing. With a name it writes an empty element.
	/// </summary>
	internal class BaseItemIdXmlWriter : XmlObjectWriter
	{
		public BaseItemIdXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		/// <summary>
		/// Registry lookup under namespace + "/" + element name. With a null element name nothing
		/// follows the slash, so all content-only instances for one namespace share one entry.
		/// </summary>
		public static BaseItemIdXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			BaseItemIdXmlWriter serializer = XmlWriterCache.Find<BaseItemIdXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new BaseItemIdXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public void Write(XmlWriter writer, BaseItemId value)
		{
			// No content is written between start and end, so a named instance produces an empty
			// element.
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes an ItemId item identifier as Id and ChangeKey. When used as a base with a null name,
	/// it emits only those two children inside the caller's element.
	/// </summary>
	internal class ItemIdXmlWriter : XmlObjectWriter<ItemId>
	{
		private BaseItemIdXmlWriter baseSerializer;

		public ItemIdXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			// The base is created content-only (null name), so its output merges into this element
			// instead of nesting.
			baseSerializer = BaseItemIdXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static ItemIdXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			ItemIdXmlWriter serializer = XmlWriterCache.Find<ItemIdXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new ItemIdXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, ItemId value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The base content goes first, so inherited children come before Id and ChangeKey.
			// Moving this call changes the child order in the output.
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.ChangeKey, "ChangeKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a RecurringMasterItemId occurrence reference as OccurrenceId and ChangeKey, after the base content.
	/// </summary>
	internal class RecurringMasterItemIdXmlWriter : XmlObjectWriter<RecurringMasterItemId>
	{
		private BaseItemIdXmlWriter baseSerializer;

		public RecurringMasterItemIdXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = BaseItemIdXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static RecurringMasterItemIdXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			RecurringMasterItemIdXmlWriter serializer = XmlWriterCache.Find<RecurringMasterItemIdXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new RecurringMasterItemIdXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, RecurringMasterItemId value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The base writes first; the child order follows the call order.
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.OccurrenceId, "OccurrenceId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.ChangeKey, "ChangeKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a OccurrenceItemId reference as RecurringMasterId, ChangeKey and InstanceIndex, in that order.
	/// </summary>
	internal class OccurrenceItemIdXmlWriter : XmlObjectWriter<OccurrenceItemId>
	{
		private BaseItemIdXmlWriter baseSerializer;

		public OccurrenceItemIdXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = BaseItemIdXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static OccurrenceItemIdXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			OccurrenceItemIdXmlWriter serializer = XmlWriterCache.Find<OccurrenceItemIdXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new OccurrenceItemIdXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, OccurrenceItemId value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The base content precedes the derived children.
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.RecurringMasterId, "RecurringMasterId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.ChangeKey, "ChangeKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.InstanceIndex, "InstanceIndex", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a WMW value as RootItemId and RootItemChangeKey after the base content.
	/// </summary>
	internal class RootItemIdXmlWriter : XmlObjectWriter<WMW>
	{
		private BaseItemIdXmlWriter baseSerializer;

		public RootItemIdXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = BaseItemIdXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static RootItemIdXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			RootItemIdXmlWriter serializer = XmlWriterCache.Find<RootItemIdXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new RootItemIdXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, WMW value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.RootItemId, "RootItemId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.RootItemChangeKey, "RootItemChangeKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a RequestAttachmentId value as a single Id child after the base content.
	/// </summary>
	internal class RequestAttachmentIdXmlWriter : XmlObjectWriter<RequestAttachmentId>
	{
		private BaseItemIdXmlWriter baseSerializer;

		public RequestAttachmentIdXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = BaseItemIdXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static RequestAttachmentIdXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			RequestAttachmentIdXmlWriter serializer = XmlWriterCache.Find<RequestAttachmentIdXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new RequestAttachmentIdXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, RequestAttachmentId value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes an AttachmentId value. The Id comes from the RequestAttachmentIdXmlWriter base, then RootItemId and
	/// RootItemChangeKey follow.
	/// </summary>
	internal class AttachmentIdXmlWriter : XmlObjectWriter<AttachmentId>
	{
		private RequestAttachmentIdXmlWriter baseSerializer;

		public AttachmentIdXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			// Content-only base, so the Id lands directly inside this element.
			baseSerializer = RequestAttachmentIdXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static AttachmentIdXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			AttachmentIdXmlWriter serializer = XmlWriterCache.Find<AttachmentIdXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new AttachmentIdXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, AttachmentId value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The cast selects the RequestAttachmentIdXmlWriter overload for RequestAttachmentId. The Id is therefore written before the
			// root item fields.
			baseSerializer.Write(writer, value);
			ValueWriter.Write(writer, value.RootItemId, "RootItemId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.RootItemChangeKey, "RootItemChangeKey", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes an RecurringMasterItemIdRanges value: the item id children through the ZPC base, then an optional Ranges
	/// list.
	/// </summary>
	internal class RecurringMasterItemIdRangesXmlWriter : XmlObjectWriter<RecurringMasterItemIdRanges>
	{
		private ItemIdXmlWriter baseSerializer;

		private OccurrencesRangeXmlWriter rangeSerializer;

		public RecurringMasterItemIdRangesXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			// The ZPC base is content-only, so Id and ChangeKey appear directly in this element.
			baseSerializer = ItemIdXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static RecurringMasterItemIdRangesXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			RecurringMasterItemIdRangesXmlWriter serializer = XmlWriterCache.Find<RecurringMasterItemIdRangesXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new RecurringMasterItemIdRangesXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, RecurringMasterItemIdRanges value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The cast routes the value through ZPC's ItemId overload. The id children come first.
			baseSerializer.Write(writer, value);
			// A null Ranges omits Ranges entirely. A non-null but empty Ranges still writes an empty Ranges
			// element.
			bool hasRanges = value.Ranges != null;
			if (hasRanges)
			{
				// The wrapper uses the fixed prefix "t" in the types namespace, not the prefix
				// from XmlNamespacePrefixes.GetPrefix used for the element itself.
				writer.WriteStartElement("t", "Ranges", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (OccurrencesRange range in value.Ranges)
				{
					// Each entry becomes a Range element. The serializer is looked up once per
					// item; the registry returns the same instance each time.
					rangeSerializer = OccurrencesRangeXmlWriter.GetWriter("Range", "http://schemas.microsoft.com/exchange/services/2006/types");
					rangeSerializer.Write(writer, range);
				}
				writer.WriteEndElement();
			}
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a OccurrencesRange range. Each of Start, End, Count and CompareOriginalStartTime is written
	/// only when its own boolean flag is set, so any subset, including none, can appear.
	/// </summary>
	internal class OccurrencesRangeXmlWriter : XmlObjectWriter<OccurrencesRange>
	{
		public OccurrencesRangeXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static OccurrencesRangeXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			OccurrencesRangeXmlWriter serializer = XmlWriterCache.Find<OccurrencesRangeXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new OccurrencesRangeXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, OccurrencesRange value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The flag StartSpecified controls Start. The value Start is not checked for null here.
			bool hasStart = value.StartSpecified;
			if (hasStart)
			{
				ValueWriter.Write(writer, value.Start, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			bool hasEnd = value.EndSpecified;
			if (hasEnd)
			{
				ValueWriter.Write(writer, value.End, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			bool hasCount = value.CountSpecified;
			if (hasCount)
			{
				ValueWriter.Write(writer, value.Count, "Count", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			// CompareOriginalStartTimeSpecified is a boolean flag here, not a collection.
			bool hasCompare = value.CompareOriginalStartTimeSpecified;
			if (hasCompare)
			{
				ValueWriter.Write(writer, value.CompareOriginalStartTime, "CompareOriginalStartTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a JMW value: the GPC base content, then an optional PinInfo.
	/// </summary>
	internal class DIC : XmlObjectWriter<JMW>
	{
		private ResponseMessageXmlWriter baseSerializer;

		private PinInfoXmlWriter pinInfoSerializer;

		public DIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static DIC GetWriter(string elementName, string xmlNamespace)
		{
			DIC serializer = XmlWriterCache.Find<DIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new DIC(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, JMW value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The base content precedes PinInfo. The cast picks the ResponseMessage overload.
			baseSerializer.Write(writer, value);
			bool hasPinInfo = value.PinInfo != null;
			if (hasPinInfo)
			{
				// The PinInfo wrapper is in the messages namespace, while its children are written
				// in the types namespace by PinInfoXmlWriter.
				pinInfoSerializer = PinInfoXmlWriter.GetWriter("PinInfo", "http://schemas.microsoft.com/exchange/services/2006/messages");
				pinInfoSerializer.Write(writer, value.PinInfo);
			}
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes an PinInfo value as PIN, IsValid, PinExpired, LockedOut and FirstTimeUser, in that
	/// fixed order, with no null gating here.
	/// </summary>
	internal class PinInfoXmlWriter : XmlObjectWriter<PinInfo>
	{
		public PinInfoXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static PinInfoXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			PinInfoXmlWriter serializer = XmlWriterCache.Find<PinInfoXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new PinInfoXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, PinInfo value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.PIN, "PIN", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IsValid, "IsValid", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.PinExpired, "PinExpired", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.LockedOut, "LockedOut", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.FirstTimeUser, "FirstTimeUser", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a QMW value with the base content only. It adds no children of its own.
	/// </summary>
	internal class WIC : XmlObjectWriter<QMW>
	{
		private ResponseMessageXmlWriter baseSerializer;

		public WIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static WIC GetWriter(string elementName, string xmlNamespace)
		{
			WIC serializer = XmlWriterCache.Find<WIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new WIC(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, QMW value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Same shape as DIC: the base content, then PinInfo when PinInfo is non-null.
	/// </summary>
	internal class YIC : XmlObjectWriter<KMW>
	{
		private ResponseMessageXmlWriter baseSerializer;

		private PinInfoXmlWriter pinInfoSerializer;

		public YIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static YIC GetWriter(string elementName, string xmlNamespace)
		{
			YIC serializer = XmlWriterCache.Find<YIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new YIC(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, KMW value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			bool hasPinInfo = value.PinInfo != null;
			if (hasPinInfo)
			{
				pinInfoSerializer = PinInfoXmlWriter.GetWriter("PinInfo", "http://schemas.microsoft.com/exchange/services/2006/messages");
				pinInfoSerializer.Write(writer, value.PinInfo);
			}
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a UMW value with the base content only.
	/// </summary>
	internal class OIC : XmlObjectWriter<UMW>
	{
		private ResponseMessageXmlWriter baseSerializer;

		public OIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static OIC GetWriter(string elementName, string xmlNamespace)
		{
			OIC serializer = XmlWriterCache.Find<OIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new OIC(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, UMW value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a GMW value with the base content only.
	/// </summary>
	internal class AIC : XmlObjectWriter<GMW>
	{
		private ResponseMessageXmlWriter baseSerializer;

		public AIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static AIC GetWriter(string elementName, string xmlNamespace)
		{
			AIC serializer = XmlWriterCache.Find<AIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new AIC(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, GMW value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes an GetUMCallSummaryResponse value: the base content, then a UMReportRawCountersCollection holding one
	/// UMReportRawCounters per entry of UMReportRawCountersCollection.
	/// </summary>
	internal class GetUMCallSummaryResponseXmlWriter : XmlObjectWriter<GetUMCallSummaryResponse>
	{
		private ResponseMessageXmlWriter baseSerializer;

		private UMReportRawCountersXmlWriter countersSerializer;

		public GetUMCallSummaryResponseXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static GetUMCallSummaryResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			GetUMCallSummaryResponseXmlWriter serializer = XmlWriterCache.Find<GetUMCallSummaryResponseXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new GetUMCallSummaryResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, GetUMCallSummaryResponse value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// A null UMReportRawCountersCollection omits the collection element. An empty UMReportRawCountersCollection writes an empty collection
			// element.
			bool hasCounters = value.UMReportRawCountersCollection != null;
			if (hasCounters)
			{
				// The collection wrapper is in the messages namespace with the fixed prefix "m".
				// Its items are in the types namespace.
				writer.WriteStartElement("m", "UMReportRawCountersCollection", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (UMReportRawCounters counters in value.UMReportRawCountersCollection)
				{
					countersSerializer = UMReportRawCountersXmlWriter.GetWriter("UMReportRawCounters", "http://schemas.microsoft.com/exchange/services/2006/types");
					countersSerializer.Write(writer, counters);
				}
				writer.WriteEndElement();
			}
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes an UMReportRawCounters counter set: nine call counts and Date in a fixed order, then optional
	/// AudioMetricsAverages.
	/// </summary>
	internal class UMReportRawCountersXmlWriter : XmlObjectWriter<UMReportRawCounters>
	{
		private AudioMetricsAveragesXmlWriter averagesSerializer;

		public UMReportRawCountersXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static UMReportRawCountersXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			UMReportRawCountersXmlWriter serializer = XmlWriterCache.Find<UMReportRawCountersXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new UMReportRawCountersXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, UMReportRawCounters value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.AutoAttendantCalls, "AutoAttendantCalls", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.FailedCalls, "FailedCalls", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.FaxCalls, "FaxCalls", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.MissedCalls, "MissedCalls", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.OtherCalls, "OtherCalls", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.OutboundCalls, "OutboundCalls", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.SubscriberAccessCalls, "SubscriberAccessCalls", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.VoiceMailCalls, "VoiceMailCalls", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.TotalCalls, "TotalCalls", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.Date, "Date", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// AudioMetricsAverages comes after Date and is skipped entirely when N is null.
			bool hasAverages = value.AudioMetricsAverages != null;
			if (hasAverages)
			{
				averagesSerializer = AudioMetricsAveragesXmlWriter.GetWriter("AudioMetricsAverages", "http://schemas.microsoft.com/exchange/services/2006/types");
				averagesSerializer.Write(writer, value.AudioMetricsAverages);
			}
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes AudioMetricsAverages averages. Each of the six metric children is optional and skipped when null.
	/// TotalAudioQualityCallsSampled is always written last.
	/// </summary>
	internal class AudioMetricsAveragesXmlWriter : XmlObjectWriter<AudioMetricsAverages>
	{
		private AudioMetricsAverageXmlWriter metricSerializer;

		public AudioMetricsAveragesXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static AudioMetricsAveragesXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			AudioMetricsAveragesXmlWriter serializer = XmlWriterCache.Find<AudioMetricsAveragesXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new AudioMetricsAveragesXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, AudioMetricsAverages value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// One field is reused for all six metrics, each fetched under its own element name.
			// After the call it holds whichever was fetched last.
			bool hasNmos = value.NMOS != null;
			if (hasNmos)
			{
				metricSerializer = AudioMetricsAverageXmlWriter.GetWriter("NMOS", "http://schemas.microsoft.com/exchange/services/2006/types");
				metricSerializer.Write(writer, value.NMOS);
			}
			bool hasNmosDegradation = value.NMOSDegradation != null;
			if (hasNmosDegradation)
			{
				metricSerializer = AudioMetricsAverageXmlWriter.GetWriter("NMOSDegradation", "http://schemas.microsoft.com/exchange/services/2006/types");
				metricSerializer.Write(writer, value.NMOSDegradation);
			}
			bool hasJitter = value.Jitter != null;
			if (hasJitter)
			{
				metricSerializer = AudioMetricsAverageXmlWriter.GetWriter("Jitter", "http://schemas.microsoft.com/exchange/services/2006/types");
				metricSerializer.Write(writer, value.Jitter);
			}
			bool hasPacketLoss = value.PercentPacketLoss != null;
			if (hasPacketLoss)
			{
				metricSerializer = AudioMetricsAverageXmlWriter.GetWriter("PercentPacketLoss", "http://schemas.microsoft.com/exchange/services/2006/types");
				metricSerializer.Write(writer, value.PercentPacketLoss);
			}
			bool hasRoundTrip = value.RoundTrip != null;
			if (hasRoundTrip)
			{
				metricSerializer = AudioMetricsAverageXmlWriter.GetWriter("RoundTrip", "http://schemas.microsoft.com/exchange/services/2006/types");
				metricSerializer.Write(writer, value.RoundTrip);
			}
			bool hasBurstLoss = value.BurstLossDuration != null;
			if (hasBurstLoss)
			{
				metricSerializer = AudioMetricsAverageXmlWriter.GetWriter("BurstLossDuration", "http://schemas.microsoft.com/exchange/services/2006/types");
				metricSerializer.Write(writer, value.BurstLossDuration);
			}
			// Written unconditionally, after every optional metric.
			ValueWriter.Write(writer, value.TotalAudioQualityCallsSampled, "TotalAudioQualityCallsSampled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes an AudioMetricsAverage metric as TotalValue followed by TotalCount.
	/// </summary>
	internal class AudioMetricsAverageXmlWriter : XmlObjectWriter<AudioMetricsAverage>
	{
		public AudioMetricsAverageXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static AudioMetricsAverageXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			AudioMetricsAverageXmlWriter serializer = XmlWriterCache.Find<AudioMetricsAverageXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new AudioMetricsAverageXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, AudioMetricsAverage value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.TotalValue, "TotalValue", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.TotalCount, "TotalCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a GetUMCallDataRecordsResponse value: the base content, then CallDataRecords with one CDRData per entry of
	/// CallDataRecords.
	/// </summary>
	internal class GetUMCallDataRecordsResponseXmlWriter : XmlObjectWriter<GetUMCallDataRecordsResponse>
	{
		private ResponseMessageXmlWriter baseSerializer;

		private CDRDataXmlWriter callDataSerializer;

		public GetUMCallDataRecordsResponseXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static GetUMCallDataRecordsResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			GetUMCallDataRecordsResponseXmlWriter serializer = XmlWriterCache.Find<GetUMCallDataRecordsResponseXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new GetUMCallDataRecordsResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, GetUMCallDataRecordsResponse value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// A null CallDataRecords field omits CallDataRecords. An empty one writes an empty element.
			bool hasRecords = value.CallDataRecords != null;
			if (hasRecords)
			{
				// The wrapper is in the messages namespace with prefix "m". Each record element is
				// in the types namespace.
				writer.WriteStartElement("m", "CallDataRecords", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (CDRData record in value.CallDataRecords)
				{
					callDataSerializer = CDRDataXmlWriter.GetWriter("CDRData", "http://schemas.microsoft.com/exchange/services/2006/types");
					callDataSerializer.Write(writer, record);
				}
				writer.WriteEndElement();
			}
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a CDRData call record: 23 fixed fields, then optional AudioQualityMetrics, then
	/// CreationTime.
	/// </summary>
	internal class CDRDataXmlWriter : XmlObjectWriter<CDRData>
	{
		private AudioQualityMetricsXmlWriter audioQualitySerializer;

		public CDRDataXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static CDRDataXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			CDRDataXmlWriter serializer = XmlWriterCache.Find<CDRDataXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new CDRDataXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, CDRData value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.CallStartTime, "CallStartTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.CallType, "CallType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.CallIdentity, "CallIdentity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.ParentCallIdentity, "ParentCallIdentity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.UMServerName, "UMServerName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DialPlanGuid, "DialPlanGuid", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DialPlanName, "DialPlanName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.CallDuration, "CallDuration", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IPGatewayAddress, "IPGatewayAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IPGatewayName, "IPGatewayName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.GatewayGuid, "GatewayGuid", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.CalledPhoneNumber, "CalledPhoneNumber", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.CallerPhoneNumber, "CallerPhoneNumber", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.OfferResult, "OfferResult", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DropCallReason, "DropCallReason", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.ReasonForCall, "ReasonForCall", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.TransferredNumber, "TransferredNumber", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.DialedString, "DialedString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.CallerMailboxAlias, "CallerMailboxAlias", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.CalleeMailboxAlias, "CalleeMailboxAlias", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.CallerLegacyExchangeDN, "CallerLegacyExchangeDN", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.CalleeLegacyExchangeDN, "CalleeLegacyExchangeDN", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.AutoAttendantName, "AutoAttendantName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// AudioQualityMetrics sits between AutoAttendantName and CreationTime. It is omitted
			// only when RC is null.
			bool hasAudioQuality = value.AudioQualityMetrics != null;
			if (hasAudioQuality)
			{
				audioQualitySerializer = AudioQualityMetricsXmlWriter.GetWriter("AudioQualityMetrics", "http://schemas.microsoft.com/exchange/services/2006/types");
				audioQualitySerializer.Write(writer, value.AudioQualityMetrics);
			}
			// CreationTime is always written, and always after the optional metrics.
			ValueWriter.Write(writer, value.CreationTime, "CreationTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes AudioQuality audio quality figures. The numeric fields are cast to double before writing,
	/// so each goes through the double overload of ValueWriter.C whatever its declared type.
	/// </summary>
	internal class AudioQualityMetricsXmlWriter : XmlObjectWriter<AudioQuality>
	{
		public AudioQualityMetricsXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static AudioQualityMetricsXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			AudioQualityMetricsXmlWriter serializer = XmlWriterCache.Find<AudioQualityMetricsXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new AudioQualityMetricsXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, AudioQuality value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The explicit cast picks the double overload. Removing it could select a different
			// overload and change the output format.
			ValueWriter.Write(writer, (double)value.NMOS, "NMOS", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, (double)value.NMOSDegradation, "NMOSDegradation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, (double)value.NMOSDegradationPacketLoss, "NMOSDegradationPacketLoss", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, (double)value.NMOSDegradationJitter, "NMOSDegradationJitter", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, (double)value.Jitter, "Jitter", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, (double)value.PacketLoss, "PacketLoss", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, (double)value.RoundTrip, "RoundTrip", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, (double)value.BurstDensity, "BurstDensity", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, (double)value.BurstDuration, "BurstDuration", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// AudioCodec is passed without a cast, unlike the numeric fields above.
			ValueWriter.Write(writer, value.AudioCodec, "AudioCodec", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a PMW value with the base content only.
	/// </summary>
	internal class LIC : XmlObjectWriter<PMW>
	{
		private ResponseMessageXmlWriter baseSerializer;

		public LIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static LIC GetWriter(string elementName, string xmlNamespace)
		{
			LIC serializer = XmlWriterCache.Find<LIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new LIC(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, PMW value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes an CompleteFindInGALSpeechRecognitionResponse value: the base content, then RecognitionResult when WC is non-null.
	/// </summary>
	internal class CompleteFindInGALSpeechRecognitionResponseXmlWriter : XmlObjectWriter<CompleteFindInGALSpeechRecognitionResponse>
	{
		private ResponseMessageXmlWriter baseSerializer;

		private RecognitionResultXmlWriter recognitionResultSerializer;

		public CompleteFindInGALSpeechRecognitionResponseXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static CompleteFindInGALSpeechRecognitionResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			CompleteFindInGALSpeechRecognitionResponseXmlWriter serializer = XmlWriterCache.Find<CompleteFindInGALSpeechRecognitionResponseXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new CompleteFindInGALSpeechRecognitionResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, CompleteFindInGALSpeechRecognitionResponse value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			bool hasResult = value.RecognitionResult != null;
			if (hasResult)
			{
				// The RecognitionResult wrapper is in the messages namespace. Its Result child is
				// in the types namespace.
				recognitionResultSerializer = RecognitionResultXmlWriter.GetWriter("RecognitionResult", "http://schemas.microsoft.com/exchange/services/2006/messages");
				recognitionResultSerializer.Write(writer, value.RecognitionResult);
			}
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes a RecognitionResult value as a single Result child.
	/// </summary>
	internal class RecognitionResultXmlWriter : XmlObjectWriter<RecognitionResult>
	{
		public RecognitionResultXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static RecognitionResultXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			RecognitionResultXmlWriter serializer = XmlWriterCache.Find<RecognitionResultXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new RecognitionResultXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, RecognitionResult value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.Result, "Result", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes an StartFindInGALSpeechRecognitionResponse value: the base content, then RecognitionId when YC is non-null.
	/// </summary>
	internal class StartFindInGALSpeechRecognitionResponseXmlWriter : XmlObjectWriter<StartFindInGALSpeechRecognitionResponse>
	{
		private ResponseMessageXmlWriter baseSerializer;

		private RecognitionIdXmlWriter recognitionIdSerializer;

		public StartFindInGALSpeechRecognitionResponseXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static StartFindInGALSpeechRecognitionResponseXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			StartFindInGALSpeechRecognitionResponseXmlWriter serializer = XmlWriterCache.Find<StartFindInGALSpeechRecognitionResponseXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new StartFindInGALSpeechRecognitionResponseXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, StartFindInGALSpeechRecognitionResponse value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			bool hasRecognitionId = value.RecognitionId != null;
			if (hasRecognitionId)
			{
				// The RecognitionId wrapper is in the messages namespace. Its RequestId child is
				// in the types namespace.
				recognitionIdSerializer = RecognitionIdXmlWriter.GetWriter("RecognitionId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				recognitionIdSerializer.Write(writer, value.RecognitionId);
			}
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes an RecognitionId value as a single RequestId child.
	/// </summary>
	internal class RecognitionIdXmlWriter : XmlObjectWriter<RecognitionId>
	{
		public RecognitionIdXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static RecognitionIdXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			RecognitionIdXmlWriter serializer = XmlWriterCache.Find<RecognitionIdXmlWriter>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new RecognitionIdXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}

		//
		// Summary:
		//     Serializes the value to the supplied xml writer.
		//
		// Parameters:
		//   writer:
		//     XmlWriter to use.
		//
		//   value:
		//     Value to serialize.
		public override void Write(XmlWriter writer, RecognitionId value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, value.RequestId, "RequestId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
}
