using System;
using System.Xml;



namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a locale settings request. Fields from the shared base request come first, then
	/// Culture, TimeZone, UserObjectGuid and TenantGuid, in that order. ValueWriter.C decides for
	/// each field whether it is written at all.
	/// </summary>
	internal class LocaleSettingsRequestSerializer : TPC<XZY>
	{
		
		private TNW baseSerializer;
		public LocaleSettingsRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			// The base serializer gets a null element name, so it opens no element of its own. Its
			// fields become direct children of this element, ahead of the fields written here.
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static LocaleSettingsRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			// Cached instances are keyed by namespace and element name joined with a slash. For
			// example, namespace "ns" and element "Foo" give "ns/Foo". The same pair always
			// returns the same instance, so instance fields are shared by every caller of that
			// pair.
			LocaleSettingsRequestSerializer serializer = VE.T<LocaleSettingsRequestSerializer>(xmlNamespace + '/' + elementName);
			// On a cache miss a new serializer is built and registered. Later calls with the same
			// key get that registered instance.
			if (serializer == null)
			{
				serializer = new LocaleSettingsRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		/// <summary>
		/// If ElementName is null, no wrapping element is written. The fields then land inside
		/// whatever element the caller has open, which lets this type be embedded as a base of
		/// another serializer.
		/// </summary>
		public override void WE(XmlWriter writer, XZY value)
		{
			if (ElementName != null)
			{
				// The prefix is derived from the namespace, so every request element in one
				// namespace uses the same prefix.
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			// The base fields must be written before this type's own fields. Moving this call
			// changes the child order that goes out on the wire.
			baseSerializer.WE(writer, value);
			ValueWriter.Write(writer, value.JC, "Culture", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.RC, "TimeZone", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.QC, "UserObjectGuid", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.KC, "TenantGuid", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// This must match the start-element condition above, or the writer's element nesting
			// becomes unbalanced.
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a user photo request: the base fields, then Email, then SizeRequested.
	/// </summary>
	internal class GetUserPhotoRequestSerializer : TPC<MZY>
	{
		
		private TNW baseSerializer;
		public GetUserPhotoRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static GetUserPhotoRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			GetUserPhotoRequestSerializer serializer = VE.T<GetUserPhotoRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new GetUserPhotoRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, MZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			ValueWriter.Write(writer, value.UC, "Email", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.GC, "SizeRequested", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes only the base request fields. This request type adds no elements of its own.
	/// </summary>
	internal class EmptyRequestSerializer1 : TPC<DHY>
	{
		
		private TNW baseSerializer;
		public EmptyRequestSerializer1(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static EmptyRequestSerializer1 GetInstance(string elementName, string xmlNamespace)
		{
			EmptyRequestSerializer1 serializer = VE.T<EmptyRequestSerializer1>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new EmptyRequestSerializer1(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, DHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes the base fields plus the single ImListMigrationCompleted value.
	/// </summary>
	internal class SetImListMigrationCompletedRequestSerializer : TPC<CHY>
	{
		
		private TNW baseSerializer;
		public SetImListMigrationCompletedRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static SetImListMigrationCompletedRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			SetImListMigrationCompletedRequestSerializer serializer = VE.T<SetImListMigrationCompletedRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new SetImListMigrationCompletedRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, CHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			ValueWriter.Write(writer, value.LC, "ImListMigrationCompleted", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a request that renames an instant-messaging group: GroupId first, then
	/// NewDisplayName.
	/// </summary>
	internal class SetImGroupRequestSerializer : TPC<WHY>
	{
		
		private TNW baseSerializer;
		
		/// <summary>
		/// The field is reassigned on every write, so it only holds the id serializer used by the
		/// most recent call.
		/// </summary>
		private ZPC idSerializer;
		public SetImGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static SetImGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			SetImGroupRequestSerializer serializer = VE.T<SetImGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new SetImGroupRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, WHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			// When NC is null, no GroupId element is written at all. No placeholder is sent.
			if (value.NC != null)
			{
				// The id is written under the messages namespace with the element name GroupId.
				// Item ids inside lists use the types namespace instead.
				idSerializer = ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.WE(writer, value.NC);
			}
			ValueWriter.Write(writer, value.EC, "NewDisplayName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a request that removes an instant-messaging group, identified by GroupId only.
	/// </summary>
	internal class RemoveImGroupRequestSerializer : TPC<YHY>
	{
		
		private TNW baseSerializer;
		
		private ZPC idSerializer;
		public RemoveImGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static RemoveImGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RemoveImGroupRequestSerializer serializer = VE.T<RemoveImGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new RemoveImGroupRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, YHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			if (value.NC != null)
			{
				idSerializer = ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.WE(writer, value.NC);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a request that removes a distribution group from the instant-messaging list,
	/// identified by GroupId only.
	/// </summary>
	internal class RemoveDistributionGroupFromImListRequestSerializer : TPC<OHY>
	{
		
		private TNW baseSerializer;
		
		private ZPC idSerializer;
		public RemoveDistributionGroupFromImListRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static RemoveDistributionGroupFromImListRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RemoveDistributionGroupFromImListRequestSerializer serializer = VE.T<RemoveDistributionGroupFromImListRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new RemoveDistributionGroupFromImListRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, OHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			if (value.NC != null)
			{
				idSerializer = ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.WE(writer, value.NC);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a request that removes a contact from the instant-messaging list, identified by
	/// ContactId only.
	/// </summary>
	internal class RemoveContactFromImListRequestSerializer : TPC<AHY>
	{
		
		private TNW baseSerializer;
		
		private ZPC idSerializer;
		public RemoveContactFromImListRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static RemoveContactFromImListRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RemoveContactFromImListRequestSerializer serializer = VE.T<RemoveContactFromImListRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new RemoveContactFromImListRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, AHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			// When SC is null, the request body carries only the base fields.
			if (value.SC != null)
			{
				idSerializer = ZPC.YE("ContactId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.WE(writer, value.SC);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes an instant-messaging item query: ContactIds, then GroupIds, then ExtendedProperties,
	/// each only when its collection is non-null.
	/// </summary>
	internal class GetImItemsRequestSerializer : TPC<THY>
	{
		
		private TNW baseSerializer;
		
		
		private HPC recurringMasterSerializer;
		
		private XPC recurringRangesSerializer;
		
		private ZPC idSerializer;
		
		private PPC occurrenceSerializer;
		
		private JBC extendedPropertySerializer;
		public GetImItemsRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static GetImItemsRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			GetImItemsRequestSerializer serializer = VE.T<GetImItemsRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new GetImItemsRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, THY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			// A null collection omits the ContactIds wrapper entirely. An empty collection still
			// writes an empty ContactIds element.
			if (value.VC != null)
			{
				// The wrapper prefix is fixed as "m", while the outer element's prefix comes from
				// QPC.V. Each child id is written in the types namespace.
				writer.WriteStartElement("m", "ContactIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (XXW itemId in value.VC)
				{
					// Types are matched by exact equality, not by "is". An id whose runtime type
					// is a subclass of these four, or any other XXW type, writes nothing and is
					// dropped from the list.
					if (itemId.GetType() == typeof(DMW))
					{
						// A serializer is looked up for each item. Each branch's element name
						// decides how that id kind appears in the output.
						this.recurringMasterSerializer = HPC.YE("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.recurringMasterSerializer.WE(writer, (DMW)itemId);
					}
					if (itemId.GetType() == typeof(AMW))
					{
						recurringRangesSerializer = XPC.YE("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
						recurringRangesSerializer.WE(writer, (AMW)itemId);
					}
					if (itemId.GetType() == typeof(MXW))
					{
						idSerializer = ZPC.YE("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						idSerializer.WE(writer, (MXW)itemId);
					}
					if (itemId.GetType() == typeof(CMW))
					{
						occurrenceSerializer = PPC.YE("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						occurrenceSerializer.WE(writer, (CMW)itemId);
					}
				}
				writer.WriteEndElement();
			}
			// The four type checks here are in a different order from the ContactIds loop. Only
			// one of them can match a given item, so output order follows list order either way.
			if (value.ZC != null)
			{
				writer.WriteStartElement("m", "GroupIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (XXW itemId in value.ZC)
				{
					if (itemId.GetType() == typeof(AMW))
					{
						recurringRangesSerializer = XPC.YE("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
						recurringRangesSerializer.WE(writer, (AMW)itemId);
					}
					if (itemId.GetType() == typeof(CMW))
					{
						occurrenceSerializer = PPC.YE("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						occurrenceSerializer.WE(writer, (CMW)itemId);
					}
					if (itemId.GetType() == typeof(DMW))
					{
						this.recurringMasterSerializer = HPC.YE("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.recurringMasterSerializer.WE(writer, (DMW)itemId);
					}
					if (itemId.GetType() == typeof(MXW))
					{
						idSerializer = ZPC.YE("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						idSerializer.WE(writer, (MXW)itemId);
					}
				}
				writer.WriteEndElement();
			}
			// Every extended property is written as an ExtendedProperty element in list order. A
			// null collection omits the wrapper, and an empty collection writes an empty one.
			if (value.HC != null)
			{
				writer.WriteStartElement("m", "ExtendedProperties", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (LDY property in value.HC)
				{
					extendedPropertySerializer = JBC.YE("ExtendedProperty", "http://schemas.microsoft.com/exchange/services/2006/types");
					extendedPropertySerializer.WE(writer, property);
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
	/// Writes an instant-messaging item list request: the base fields plus optional
	/// ExtendedProperties.
	/// </summary>
	internal class GetImItemListRequestSerializer : TPC<JHY>
	{
		
		private TNW baseSerializer;
		
		private JBC extendedPropertySerializer;
		public GetImItemListRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static GetImItemListRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			GetImItemListRequestSerializer serializer = VE.T<GetImItemListRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new GetImItemListRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, JHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			// A null HC omits ExtendedProperties entirely. An empty list writes the wrapper with
			// no children.
			if (value.HC != null)
			{
				writer.WriteStartElement("m", "ExtendedProperties", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (LDY property in value.HC)
				{
					extendedPropertySerializer = JBC.YE("ExtendedProperty", "http://schemas.microsoft.com/exchange/services/2006/types");
					extendedPropertySerializer.WE(writer, property);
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
	/// Writes a request that adds a distribution group to the instant-messaging list: SmtpAddress,
	/// then DisplayName.
	/// </summary>
	internal class AddDistributionGroupToImListRequestSerializer : TPC<RHY>
	{
		
		private TNW baseSerializer;
		public AddDistributionGroupToImListRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static AddDistributionGroupToImListRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AddDistributionGroupToImListRequestSerializer serializer = VE.T<AddDistributionGroupToImListRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new AddDistributionGroupToImListRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, RHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			ValueWriter.Write(writer, value.PC, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IC, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a request that adds an instant-messaging group, carrying only its DisplayName.
	/// </summary>
	internal class AddImGroupRequestSerializer : TPC<QHY>
	{
		
		private TNW baseSerializer;
		public AddImGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static AddImGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AddImGroupRequestSerializer serializer = VE.T<AddImGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new AddImGroupRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, QHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			ValueWriter.Write(writer, value.IC, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a request that adds an existing contact to a group. ContactId precedes GroupId, and
	/// either one is skipped when null.
	/// </summary>
	internal class AddImContactToGroupRequestSerializer : TPC<KHY>
	{
		
		private TNW baseSerializer;
		
		private ZPC idSerializer;
		public AddImContactToGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static AddImContactToGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AddImContactToGroupRequestSerializer serializer = VE.T<AddImContactToGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new AddImContactToGroupRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, KHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			// The ContactId and GroupId blocks reuse the same idSerializer field, so each block
			// must fetch its own serializer before writing.
			if (value.SC != null)
			{
				idSerializer = ZPC.YE("ContactId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.WE(writer, value.SC);
			}
			if (value.NC != null)
			{
				idSerializer = ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.WE(writer, value.NC);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a request that removes a contact from a group: ContactId, then GroupId, each
	/// optional.
	/// </summary>
	internal class RemoveImContactFromGroupRequestSerializer : TPC<UHY>
	{
		
		private TNW baseSerializer;
		
		private ZPC idSerializer;
		public RemoveImContactFromGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static RemoveImContactFromGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			RemoveImContactFromGroupRequestSerializer serializer = VE.T<RemoveImContactFromGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new RemoveImContactFromGroupRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, UHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			if (value.SC != null)
			{
				idSerializer = ZPC.YE("ContactId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.WE(writer, value.SC);
			}
			if (value.NC != null)
			{
				idSerializer = ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.WE(writer, value.NC);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a request that adds a new telephone-URI contact to a group. TelUriAddress,
	/// ImContactSipUriAddress and ImTelephoneNumber come before the optional GroupId.
	/// </summary>
	internal class AddNewTelUriContactToGroupRequestSerializer : TPC<GHY>
	{
		
		private TNW baseSerializer;
		
		private ZPC idSerializer;
		public AddNewTelUriContactToGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static AddNewTelUriContactToGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AddNewTelUriContactToGroupRequestSerializer serializer = VE.T<AddNewTelUriContactToGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new AddNewTelUriContactToGroupRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, GHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			ValueWriter.Write(writer, value.BC, "TelUriAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.FC, "ImContactSipUriAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.XC, "ImTelephoneNumber", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (value.NC != null)
			{
				idSerializer = ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.WE(writer, value.NC);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a request that adds a new instant-messaging contact to a group: ImAddress,
	/// DisplayName, then the optional GroupId.
	/// </summary>
	internal class AddNewImContactToGroupRequestSerializer : TPC<LHY>
	{
		
		private TNW baseSerializer;
		
		private ZPC idSerializer;
		public AddNewImContactToGroupRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static AddNewImContactToGroupRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			AddNewImContactToGroupRequestSerializer serializer = VE.T<AddNewImContactToGroupRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new AddNewImContactToGroupRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, LHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			ValueWriter.Write(writer, value.MC, "ImAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.IC, "DisplayName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (value.NC != null)
			{
				idSerializer = ZPC.YE("GroupId", "http://schemas.microsoft.com/exchange/services/2006/messages");
				idSerializer.WE(writer, value.NC);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a request that disables an add-in: its ID, then DisableReason.
	/// </summary>
	internal class DisableAppRequestSerializer : TPC<NHY>
	{
		
		private TNW baseSerializer;
		public DisableAppRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static DisableAppRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			DisableAppRequestSerializer serializer = VE.T<DisableAppRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new DisableAppRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, NHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			ValueWriter.Write(writer, value.DW, "ID", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.CW, "DisableReason", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a request that uninstalls an add-in, identified by ID.
	/// </summary>
	internal class UninstallAppRequestSerializer : TPC<EHY>
	{
		
		private TNW baseSerializer;
		public UninstallAppRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static UninstallAppRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			UninstallAppRequestSerializer serializer = VE.T<UninstallAppRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new UninstallAppRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, EHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			ValueWriter.Write(writer, value.DW, "ID", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a request that installs an add-in from the Manifest value.
	/// </summary>
	internal class InstallAppRequestSerializer : TPC<SHY>
	{
		
		private TNW baseSerializer;
		public InstallAppRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static InstallAppRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			InstallAppRequestSerializer serializer = VE.T<InstallAppRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new InstallAppRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, SHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			ValueWriter.Write(writer, value.WW, "Manifest", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a request that marks items as junk: IsJunk, MoveItem, then the ItemIds list.
	/// </summary>
	internal class MarkAsJunkRequestSerializer : TPC<VHY>
	{
		
		private TNW baseSerializer;
		
		
		private XPC recurringRangesSerializer;
		
		
		private HPC recurringMasterSerializer;
		
		private ZPC idSerializer;
		
		private PPC occurrenceSerializer;
		public MarkAsJunkRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static MarkAsJunkRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			MarkAsJunkRequestSerializer serializer = VE.T<MarkAsJunkRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new MarkAsJunkRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, VHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			// IsJunk and MoveItem are passed XmlValueKind.Attribute, whereas the other value fields in this file
			// pass XmlValueKind.Element. Both flags are written before the item list.
			ValueWriter.Write(writer, value.OW, "IsJunk", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			ValueWriter.Write(writer, value.AW, "MoveItem", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			// A null YW omits ItemIds. An empty list writes an empty ItemIds element.
			if (value.YW != null)
			{
				writer.WriteStartElement("m", "ItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (XXW itemId in value.YW)
				{
					// Only ids whose exact runtime type is one of these four are written. Any
					// other XXW type is skipped silently, so the request may name fewer items than
					// the list holds.
					if (itemId.GetType() == typeof(AMW))
					{
						recurringRangesSerializer = XPC.YE("RecurringMasterItemIdRanges", "http://schemas.microsoft.com/exchange/services/2006/types");
						recurringRangesSerializer.WE(writer, (AMW)itemId);
					}
					if (itemId.GetType() == typeof(DMW))
					{
						this.recurringMasterSerializer = HPC.YE("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						this.recurringMasterSerializer.WE(writer, (DMW)itemId);
					}
					if (itemId.GetType() == typeof(MXW))
					{
						idSerializer = ZPC.YE("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						idSerializer.WE(writer, (MXW)itemId);
					}
					if (itemId.GetType() == typeof(CMW))
					{
						occurrenceSerializer = PPC.YE("OccurrenceItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
						occurrenceSerializer.WE(writer, (CMW)itemId);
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
	/// Writes only the base request fields.
	/// </summary>
	internal class EmptyRequestSerializer2 : TPC<ZHY>
	{
		
		private TNW baseSerializer;
		public EmptyRequestSerializer2(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static EmptyRequestSerializer2 GetInstance(string elementName, string xmlNamespace)
		{
			EmptyRequestSerializer2 serializer = VE.T<EmptyRequestSerializer2>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new EmptyRequestSerializer2(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, ZHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes only the base request fields.
	/// </summary>
	internal class EmptyRequestSerializer3 : TPC<HHY>
	{
		
		private TNW baseSerializer;
		public EmptyRequestSerializer3(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static EmptyRequestSerializer3 GetInstance(string elementName, string xmlNamespace)
		{
			EmptyRequestSerializer3 serializer = VE.T<EmptyRequestSerializer3>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new EmptyRequestSerializer3(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, HHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes encryption configuration: ImageBase64, EmailText, PortalText and DisclaimerText, in
	/// that order.
	/// </summary>
	internal class SetEncryptionConfigurationRequestSerializer : TPC<PHY>
	{
		
		private TNW baseSerializer;
		public SetEncryptionConfigurationRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static SetEncryptionConfigurationRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			SetEncryptionConfigurationRequestSerializer serializer = VE.T<SetEncryptionConfigurationRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new SetEncryptionConfigurationRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, PHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			// The image is passed through as a value that is already encoded. No encoding takes
			// place here.
			ValueWriter.Write(writer, value.TW, "ImageBase64", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.JW, "EmailText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.RW, "PortalText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			ValueWriter.Write(writer, value.QW, "DisclaimerText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes the Actions list. Each entry is written as an Action element in the types namespace,
	/// in list order.
	/// </summary>
	internal class ActionListRequestSerializer : TPC<IHY>
	{
		
		private TNW baseSerializer;
		
		
		private OGW actionSerializer;
		public ActionListRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static ActionListRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			ActionListRequestSerializer serializer = VE.T<ActionListRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new ActionListRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, IHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			// A null KW omits Actions. An empty list writes an empty Actions element.
			if (value.KW != null)
			{
				writer.WriteStartElement("m", "Actions", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (KSY action in value.KW)
				{
					actionSerializer = OGW.YE("Action", "http://schemas.microsoft.com/exchange/services/2006/types");
					actionSerializer.WE(writer, action);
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
	/// Writes only the base request fields.
	/// </summary>
	internal class EmptyRequestSerializer4 : TPC<BHY>
	{
		
		private TNW baseSerializer;
		public EmptyRequestSerializer4(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static EmptyRequestSerializer4 GetInstance(string elementName, string xmlNamespace)
		{
			EmptyRequestSerializer4 serializer = VE.T<EmptyRequestSerializer4>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new EmptyRequestSerializer4(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, BHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a client extension request: RequestedExtensionIds, UserParameters, then IsDebug.
	/// </summary>
	internal class GetClientExtensionRequestSerializer : TPC<FHY>
	{
		
		private TNW baseSerializer;
		
		
		private AGW userParametersSerializer;
		public GetClientExtensionRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static GetClientExtensionRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			GetClientExtensionRequestSerializer serializer = VE.T<GetClientExtensionRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new GetClientExtensionRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, FHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			if (value.UW != null)
			{
				writer.WriteStartElement("m", "RequestedExtensionIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Each id becomes its own String element in the types namespace. A null entry is
				// passed on to ValueWriter.C unchanged.
				foreach (string extensionId in value.UW)
				{
					ValueWriter.Write(writer, extensionId, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				}
				writer.WriteEndElement();
			}
			if (value.GW != null)
			{
				userParametersSerializer = AGW.YE("UserParameters", "http://schemas.microsoft.com/exchange/services/2006/messages");
				userParametersSerializer.WE(writer, value.GW);
			}
			// IsDebug is written only when NW is set. This lets a false value be sent explicitly,
			// rather than being confused with the field not being set.
			if (value.NW)
			{
				ValueWriter.Write(writer, value.LW, "IsDebug", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	
	/// <summary>
	/// Writes a conversation items query: ItemShape, FoldersToIgnore, MaxItemsToReturn, SortOrder,
	/// MailboxScope, then Conversations. The order is fixed by the statement order below.
	/// </summary>
	internal class GetConversationItemsRequestSerializer : TPC<XHY>
	{
		
		private TNW baseSerializer;
		
		
		private BLW itemShapeSerializer;
		
		private IBC distinguishedFolderSerializer;
		
		private HBC folderSerializer;
		
		private TGW conversationSerializer;
		public GetConversationItemsRequestSerializer(string elementName, string xmlNamespace)
			: base(elementName, xmlNamespace)
		{
			baseSerializer = TNW.YE(null, xmlNamespace);
		}
		
		public static GetConversationItemsRequestSerializer GetInstance(string elementName, string xmlNamespace)
		{
			GetConversationItemsRequestSerializer serializer = VE.T<GetConversationItemsRequestSerializer>(xmlNamespace + '/' + elementName);
			if (serializer == null)
			{
				serializer = new GetConversationItemsRequestSerializer(elementName, xmlNamespace);
				VE.J(serializer);
			}
			return serializer;
		}
		
		public override void WE(XmlWriter writer, XHY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(QPC.V(XmlNamespace), ElementName, XmlNamespace);
			}
			baseSerializer.WE(writer, value);
			// A null EW omits ItemShape, leaving the server to choose the shape.
			if (value.EW != null)
			{
				itemShapeSerializer = BLW.YE("ItemShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
				itemShapeSerializer.WE(writer, value.EW);
			}
			if (value.SW != null)
			{
				writer.WriteStartElement("m", "FoldersToIgnore", "http://schemas.microsoft.com/exchange/services/2006/messages");
				foreach (XDY folderId in value.SW)
				{
					// Folder ids are matched by exact type. Only the two listed types produce
					// output, and any other XDY type is skipped.
					if (folderId.GetType() == typeof(CCY))
					{
						distinguishedFolderSerializer = IBC.YE("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						distinguishedFolderSerializer.WE(writer, (CCY)folderId);
					}
					if (folderId.GetType() == typeof(MDY))
					{
						folderSerializer = HBC.YE("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						folderSerializer.WE(writer, (MDY)folderId);
					}
				}
				writer.WriteEndElement();
			}
			// Each of these three values is written only when its companion flag is true. A zero
			// or default value is therefore sent only when the flag explicitly says to send it.
			if (value.ZW)
			{
				ValueWriter.Write(writer, value.VW, "MaxItemsToReturn", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.PW)
			{
				ValueWriter.Write(writer, value.HW, "SortOrder", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.BW)
			{
				ValueWriter.Write(writer, value.IW, "MailboxScope", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (value.FW != null)
			{
				writer.WriteStartElement("m", "Conversations", "http://schemas.microsoft.com/exchange/services/2006/messages");
				// Each conversation is written as a Conversation element in the types namespace. A
				// null FW omits the wrapper, and an empty list writes an empty one.
				foreach (GSY conversation in value.FW)
				{
					conversationSerializer = TGW.YE("Conversation", "http://schemas.microsoft.com/exchange/services/2006/types");
					conversationSerializer.WE(writer, conversation);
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
