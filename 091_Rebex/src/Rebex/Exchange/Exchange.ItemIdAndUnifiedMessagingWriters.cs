using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Serializes an FXW value: an optional ItemId child, then Intent, ItemVersion and WouldRepair,
	/// then PredictedAction only when the value's flag allows it.
	/// </summary>
	internal class SPC : XmlObjectWriter<FXW>
	{
		private ItemIdXmlWriter itemIdSerializer;

		public SPC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		/// <summary>
		/// Returns the serializer registered under the key xmlNamespace + "/" + elementName,
		/// creating and registering one on first request. With elementName "Foo" and namespace "ns"
		/// the key is "ns/Foo". Later calls with the same pair get the same instance, so any state
		/// it keeps is shared by them.
		/// </summary>
		public static SPC GetWriter(string elementName, string xmlNamespace)
		{
			SPC serializer = XmlWriterCache.Find<SPC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new SPC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, FXW value)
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
			// A null D writes no ItemId element at all, not an empty one.
			bool hasItemId = value.D != null;
			if (hasItemId)
			{
				// The ItemId serializer is fetched from the registry on each call rather than in
				// the constructor. The field keeps the last one fetched.
				itemIdSerializer = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
				itemIdSerializer.Write(writer, value.D);
			}
			ValueWriter.Write(writer, value.Intent, "Intent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.ItemVersion, "ItemVersion", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			ValueWriter.Write(writer, value.WouldRepair, "WouldRepair", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// PredictedAction is gated by the boolean J, not by a null test on T. When J is false,
			// T is not written whatever it holds.
			bool hasPredictedAction = value.J;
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
	/// Base serializer for XXW values. Used only with a null element name by the serializers shown,
	/// so in that role it writes nothing. With a name it writes an empty element.
	/// </summary>
	internal class VPC : XmlObjectWriter
	{
		public VPC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		/// <summary>
		/// Registry lookup under namespace + "/" + element name. With a null element name nothing
		/// follows the slash, so all content-only instances for one namespace share one entry.
		/// </summary>
		public static VPC GetWriter(string elementName, string xmlNamespace)
		{
			VPC serializer = XmlWriterCache.Find<VPC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new VPC(elementName, xmlNamespace);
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
		public void Write(XmlWriter writer, XXW value)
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
		private VPC baseSerializer;

		public ItemIdXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			// The base is created content-only (null name), so its output merges into this element
			// instead of nesting.
			baseSerializer = VPC.GetWriter(null, xmlNamespace);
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
	/// Serializes a DMW occurrence reference as OccurrenceId and ChangeKey, after the base content.
	/// </summary>
	internal class HPC : XmlObjectWriter<DMW>
	{
		private VPC baseSerializer;

		public HPC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = VPC.GetWriter(null, xmlNamespace);
		}

		public static HPC GetWriter(string elementName, string xmlNamespace)
		{
			HPC serializer = XmlWriterCache.Find<HPC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new HPC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, DMW value)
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
	/// Serializes a CMW reference as RecurringMasterId, ChangeKey and InstanceIndex, in that order.
	/// </summary>
	internal class PPC : XmlObjectWriter<CMW>
	{
		private VPC baseSerializer;

		public PPC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = VPC.GetWriter(null, xmlNamespace);
		}

		public static PPC GetWriter(string elementName, string xmlNamespace)
		{
			PPC serializer = XmlWriterCache.Find<PPC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new PPC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, CMW value)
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
	internal class IPC : XmlObjectWriter<WMW>
	{
		private VPC baseSerializer;

		public IPC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = VPC.GetWriter(null, xmlNamespace);
		}

		public static IPC GetWriter(string elementName, string xmlNamespace)
		{
			IPC serializer = XmlWriterCache.Find<IPC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new IPC(elementName, xmlNamespace);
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
	/// Serializes a YMW value as a single Id child after the base content.
	/// </summary>
	internal class BPC : XmlObjectWriter<YMW>
	{
		private VPC baseSerializer;

		public BPC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = VPC.GetWriter(null, xmlNamespace);
		}

		public static BPC GetWriter(string elementName, string xmlNamespace)
		{
			BPC serializer = XmlWriterCache.Find<BPC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new BPC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, YMW value)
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
	/// Serializes an OMW value. The Id comes from the BPC base, then RootItemId and
	/// RootItemChangeKey follow.
	/// </summary>
	internal class FPC : XmlObjectWriter<OMW>
	{
		private BPC baseSerializer;

		public FPC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			// Content-only base, so the Id lands directly inside this element.
			baseSerializer = BPC.GetWriter(null, xmlNamespace);
		}

		public static FPC GetWriter(string elementName, string xmlNamespace)
		{
			FPC serializer = XmlWriterCache.Find<FPC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new FPC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, OMW value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The cast selects the BPC overload for YMW. The Id is therefore written before the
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
	/// Serializes an AMW value: the item id children through the ZPC base, then an optional Ranges
	/// list.
	/// </summary>
	internal class XPC : XmlObjectWriter<AMW>
	{
		private ItemIdXmlWriter baseSerializer;

		private MPC rangeSerializer;

		public XPC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			// The ZPC base is content-only, so Id and ChangeKey appear directly in this element.
			baseSerializer = ItemIdXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static XPC GetWriter(string elementName, string xmlNamespace)
		{
			XPC serializer = XmlWriterCache.Find<XPC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new XPC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, AMW value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The cast routes the value through ZPC's ItemId overload. The id children come first.
			baseSerializer.Write(writer, value);
			// A null Q omits Ranges entirely. A non-null but empty Q still writes an empty Ranges
			// element.
			bool hasRanges = value.Q != null;
			if (hasRanges)
			{
				// The wrapper uses the fixed prefix "t" in the types namespace, not the prefix
				// from XmlNamespacePrefixes.GetPrefix used for the element itself.
				writer.WriteStartElement("t", "Ranges", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (TMW range in value.Q)
				{
					// Each entry becomes a Range element. The serializer is looked up once per
					// item; the registry returns the same instance each time.
					rangeSerializer = MPC.GetWriter("Range", "http://schemas.microsoft.com/exchange/services/2006/types");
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
	/// Serializes a TMW range. Each of Start, End, Count and CompareOriginalStartTime is written
	/// only when its own boolean flag is set, so any subset, including none, can appear.
	/// </summary>
	internal class MPC : XmlObjectWriter<TMW>
	{
		public MPC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static MPC GetWriter(string elementName, string xmlNamespace)
		{
			MPC serializer = XmlWriterCache.Find<MPC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new MPC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, TMW value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// The flag C controls Start. The value D is not checked for null here.
			bool hasStart = value.C;
			if (hasStart)
			{
				ValueWriter.Write(writer, value.D, "Start", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			bool hasEnd = value.A;
			if (hasEnd)
			{
				ValueWriter.Write(writer, value.O, "End", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			bool hasCount = value.J;
			if (hasCount)
			{
				ValueWriter.Write(writer, value.Count, "Count", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
			}
			// Q is a boolean flag here, not a collection.
			bool hasCompare = value.Q;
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

		private CIC pinInfoSerializer;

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
			bool hasPinInfo = value.B != null;
			if (hasPinInfo)
			{
				// The PinInfo wrapper is in the messages namespace, while its children are written
				// in the types namespace by CIC.
				pinInfoSerializer = CIC.GetWriter("PinInfo", "http://schemas.microsoft.com/exchange/services/2006/messages");
				pinInfoSerializer.Write(writer, value.B);
			}
			bool writeEnd = ElementName != null;
			if (writeEnd)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Serializes an RMW value as PIN, IsValid, PinExpired, LockedOut and FirstTimeUser, in that
	/// fixed order, with no null gating here.
	/// </summary>
	internal class CIC : XmlObjectWriter<RMW>
	{
		public CIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static CIC GetWriter(string elementName, string xmlNamespace)
		{
			CIC serializer = XmlWriterCache.Find<CIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new CIC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, RMW value)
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
	/// Same shape as DIC: the base content, then PinInfo when B is non-null.
	/// </summary>
	internal class YIC : XmlObjectWriter<KMW>
	{
		private ResponseMessageXmlWriter baseSerializer;

		private CIC pinInfoSerializer;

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
			bool hasPinInfo = value.B != null;
			if (hasPinInfo)
			{
				pinInfoSerializer = CIC.GetWriter("PinInfo", "http://schemas.microsoft.com/exchange/services/2006/messages");
				pinInfoSerializer.Write(writer, value.B);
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
	/// Serializes an LMW value: the base content, then a UMReportRawCountersCollection holding one
	/// UMReportRawCounters per entry of M.
	/// </summary>
	internal class TIC : XmlObjectWriter<LMW>
	{
		private ResponseMessageXmlWriter baseSerializer;

		private JIC countersSerializer;

		public TIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static TIC GetWriter(string elementName, string xmlNamespace)
		{
			TIC serializer = XmlWriterCache.Find<TIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new TIC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, LMW value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// A null M omits the collection element. An empty M writes an empty collection
			// element.
			bool hasCounters = value.M != null;
			if (hasCounters)
			{
				// The collection wrapper is in the messages namespace with the fixed prefix "m".
				// Its items are in the types namespace.
				writer.WriteStartElement("m", "UMReportRawCountersCollection", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (NMW counters in value.M)
				{
					countersSerializer = JIC.GetWriter("UMReportRawCounters", "http://schemas.microsoft.com/exchange/services/2006/types");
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
	/// Serializes an NMW counter set: nine call counts and Date in a fixed order, then optional
	/// AudioMetricsAverages.
	/// </summary>
	internal class JIC : XmlObjectWriter<NMW>
	{
		private RIC averagesSerializer;

		public JIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static JIC GetWriter(string elementName, string xmlNamespace)
		{
			JIC serializer = XmlWriterCache.Find<JIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new JIC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, NMW value)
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
				averagesSerializer = RIC.GetWriter("AudioMetricsAverages", "http://schemas.microsoft.com/exchange/services/2006/types");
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
	/// Serializes EMW averages. Each of the six metric children is optional and skipped when null.
	/// TotalAudioQualityCallsSampled is always written last.
	/// </summary>
	internal class RIC : XmlObjectWriter<EMW>
	{
		private QIC metricSerializer;

		public RIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static RIC GetWriter(string elementName, string xmlNamespace)
		{
			RIC serializer = XmlWriterCache.Find<RIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new RIC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, EMW value)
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
				metricSerializer = QIC.GetWriter("NMOS", "http://schemas.microsoft.com/exchange/services/2006/types");
				metricSerializer.Write(writer, value.NMOS);
			}
			bool hasNmosDegradation = value.NMOSDegradation != null;
			if (hasNmosDegradation)
			{
				metricSerializer = QIC.GetWriter("NMOSDegradation", "http://schemas.microsoft.com/exchange/services/2006/types");
				metricSerializer.Write(writer, value.NMOSDegradation);
			}
			bool hasJitter = value.Jitter != null;
			if (hasJitter)
			{
				metricSerializer = QIC.GetWriter("Jitter", "http://schemas.microsoft.com/exchange/services/2006/types");
				metricSerializer.Write(writer, value.Jitter);
			}
			bool hasPacketLoss = value.PercentPacketLoss != null;
			if (hasPacketLoss)
			{
				metricSerializer = QIC.GetWriter("PercentPacketLoss", "http://schemas.microsoft.com/exchange/services/2006/types");
				metricSerializer.Write(writer, value.PercentPacketLoss);
			}
			bool hasRoundTrip = value.RoundTrip != null;
			if (hasRoundTrip)
			{
				metricSerializer = QIC.GetWriter("RoundTrip", "http://schemas.microsoft.com/exchange/services/2006/types");
				metricSerializer.Write(writer, value.RoundTrip);
			}
			bool hasBurstLoss = value.BurstLossDuration != null;
			if (hasBurstLoss)
			{
				metricSerializer = QIC.GetWriter("BurstLossDuration", "http://schemas.microsoft.com/exchange/services/2006/types");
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
	/// Serializes an SMW metric as TotalValue followed by TotalCount.
	/// </summary>
	internal class QIC : XmlObjectWriter<SMW>
	{
		public QIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static QIC GetWriter(string elementName, string xmlNamespace)
		{
			QIC serializer = XmlWriterCache.Find<QIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new QIC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, SMW value)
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
	/// Serializes a VMW value: the base content, then CallDataRecords with one CDRData per entry of
	/// DC.
	/// </summary>
	internal class KIC : XmlObjectWriter<VMW>
	{
		private ResponseMessageXmlWriter baseSerializer;

		private UIC callDataSerializer;

		public KIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static KIC GetWriter(string elementName, string xmlNamespace)
		{
			KIC serializer = XmlWriterCache.Find<KIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new KIC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, VMW value)
		{
			bool writeStart = ElementName != null;
			if (writeStart)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.Write(writer, value);
			// A null DC omits CallDataRecords. An empty DC writes an empty element.
			bool hasRecords = value.DC != null;
			if (hasRecords)
			{
				// The wrapper is in the messages namespace with prefix "m". Each record element is
				// in the types namespace.
				writer.WriteStartElement("m", "CallDataRecords", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (ZMW record in value.DC)
				{
					callDataSerializer = UIC.GetWriter("CDRData", "http://schemas.microsoft.com/exchange/services/2006/types");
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
	/// Serializes a ZMW call record: 23 fixed fields, then optional AudioQualityMetrics, then
	/// CreationTime.
	/// </summary>
	internal class UIC : XmlObjectWriter<ZMW>
	{
		private GIC audioQualitySerializer;

		public UIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static UIC GetWriter(string elementName, string xmlNamespace)
		{
			UIC serializer = XmlWriterCache.Find<UIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new UIC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, ZMW value)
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
				audioQualitySerializer = GIC.GetWriter("AudioQualityMetrics", "http://schemas.microsoft.com/exchange/services/2006/types");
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
	/// Serializes HMW audio quality figures. The numeric fields are cast to double before writing,
	/// so each goes through the double overload of ValueWriter.C whatever its declared type.
	/// </summary>
	internal class GIC : XmlObjectWriter<HMW>
	{
		public GIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static GIC GetWriter(string elementName, string xmlNamespace)
		{
			GIC serializer = XmlWriterCache.Find<GIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new GIC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, HMW value)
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
	/// Serializes an IMW value: the base content, then RecognitionResult when WC is non-null.
	/// </summary>
	internal class NIC : XmlObjectWriter<IMW>
	{
		private ResponseMessageXmlWriter baseSerializer;

		private EIC recognitionResultSerializer;

		public NIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static NIC GetWriter(string elementName, string xmlNamespace)
		{
			NIC serializer = XmlWriterCache.Find<NIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new NIC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, IMW value)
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
				recognitionResultSerializer = EIC.GetWriter("RecognitionResult", "http://schemas.microsoft.com/exchange/services/2006/messages");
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
	/// Serializes a BMW value as a single Result child.
	/// </summary>
	internal class EIC : XmlObjectWriter<BMW>
	{
		public EIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static EIC GetWriter(string elementName, string xmlNamespace)
		{
			EIC serializer = XmlWriterCache.Find<EIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new EIC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, BMW value)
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
	/// Serializes an FMW value: the base content, then RecognitionId when YC is non-null.
	/// </summary>
	internal class SIC : XmlObjectWriter<FMW>
	{
		private ResponseMessageXmlWriter baseSerializer;

		private VIC recognitionIdSerializer;

		public SIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseSerializer = ResponseMessageXmlWriter.GetWriter(null, xmlNamespace);
		}

		public static SIC GetWriter(string elementName, string xmlNamespace)
		{
			SIC serializer = XmlWriterCache.Find<SIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new SIC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, FMW value)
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
				recognitionIdSerializer = VIC.GetWriter("RecognitionId", "http://schemas.microsoft.com/exchange/services/2006/messages");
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
	/// Serializes an XMW value as a single RequestId child.
	/// </summary>
	internal class VIC : XmlObjectWriter<XMW>
	{
		public VIC(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static VIC GetWriter(string elementName, string xmlNamespace)
		{
			VIC serializer = XmlWriterCache.Find<VIC>(xmlNamespace + "/" + elementName);
			bool missing = serializer == null;
			if (missing)
			{
				serializer = new VIC(elementName, xmlNamespace);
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
		public override void Write(XmlWriter writer, XMW value)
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
