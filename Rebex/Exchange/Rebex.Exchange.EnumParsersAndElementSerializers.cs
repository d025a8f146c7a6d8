/*
 * Turns fixed wire strings into enum values and writes response objects out as XML. Each parser
 * accepts only exact, case-sensitive names. Unknown input, including null, makes it throw
 * InvalidOperationException. The parsers with many names look the string up in a shared dictionary
 * that is filled on first use. On the writing side, every serializer derives from
 * ElementSerializer, reuses one instance per namespace and element name through XmlWriterCache,
 * and writes scalar values through XmlValueWriter. XmlValueWriter turns namespace URIs into
 * prefixes through the XmlNamespaces two-way map.
 */
using System;
namespace Rebex.Exchange
{
	internal class ConversationNodeSortOrderParser
	{
		/// <summary>
		/// A string switch compares ordinally and is case-sensitive, so "treeorderascending" does
		/// not match. Null matches no case and falls through to the throw below.
		/// </summary>
		public static ConversationNodeSortOrder Parse(string value)
		{
			switch (value)
			{
				case "TreeOrderAscending":
					return ConversationNodeSortOrder.TreeOrderAscending;
				case "TreeOrderDescending":
					return ConversationNodeSortOrder.TreeOrderDescending;
				case "DateOrderAscending":
					return ConversationNodeSortOrder.DateOrderAscending;
				case "DateOrderDescending":
					return ConversationNodeSortOrder.DateOrderDescending;
			}
			// Only strings outside the four cases reach this throw. string.Format renders a null
			// value as an empty string, so the message then shows ''.
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ConversationNodeSortOrder'.", value));
		}
	}
	internal class SearchPageDirectionTypeParser
	{
		/// <summary>
		/// Uses the same pattern as the parser above; only the exact strings "Previous" and "Next"
		/// map.
		/// </summary>
		public static SearchPageDirectionType Parse(string value)
		{
			switch (value)
			{
				case "Previous":
					return SearchPageDirectionType.Previous;
				case "Next":
					return SearchPageDirectionType.Next;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'SearchPageDirectionType'.", value));
		}
	}
	internal class HoldActionTypeParser
	{
		public static HoldActionType Parse(string value)
		{
			switch (value)
			{
				case "Create":
					return HoldActionType.Create;
				case "Update":
					return HoldActionType.Update;
				case "Remove":
					return HoldActionType.Remove;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'HoldActionType'.", value));
		}
	}
	/// <summary>
	/// Uses a dictionary of names instead of a string switch. Each name maps to a small index, and
	/// a second switch turns the index into the enum member.
	/// </summary>
	internal class SearchItemKindTypeParser
	{
		public static SearchItemKindType Parse(string value)
		{
			string text;
			// The null test has to come first, because Dictionary.TryGetValue throws
			// ArgumentNullException for a null key; null instead falls through to the parse error.
			if ((text = value) != null)
			{
				int index;
				// The table lives in a static field of StringSwitchTables, so it is built on the
				// first call and reused by later calls while the field is non-null.
				if (StringSwitchTables.SearchItemKindTypeValues == null)
				{
					global::System.Collections.Generic.Dictionary<string, int> map;
					// The capacity of 12 matches the number of entries added below. Adding a name
					// therefore means a new Add here and a matching case in the index switch.
					map = new global::System.Collections.Generic.Dictionary<string, int>(12);
					map.Add("Email", 0);
					map.Add("Meetings", 1);
					map.Add("Tasks", 2);
					map.Add("Notes", 3);
					map.Add("Docs", 4);
					map.Add("Journals", 5);
					map.Add("Contacts", 6);
					map.Add("Im", 7);
					map.Add("Voicemail", 8);
					map.Add("Faxes", 9);
					map.Add("Posts", 10);
					map.Add("Rssfeeds", 11);
					StringSwitchTables.SearchItemKindTypeValues = map;
				}
				// The default string comparer is used, so lookup is exact. "Email" gives index 0
				// and returns Email, while "email" is not found and ends in the exception.
				if (StringSwitchTables.SearchItemKindTypeValues.TryGetValue(text, out index))
				{
					// Each index must pair with the member whose name was added under that index.
					// Any index without a case drops out to the throw.
					switch (index)
					{
						case 0: return SearchItemKindType.Email;
						case 1: return SearchItemKindType.Meetings;
						case 2: return SearchItemKindType.Tasks;
						case 3: return SearchItemKindType.Notes;
						case 4: return SearchItemKindType.Docs;
						case 5: return SearchItemKindType.Journals;
						case 6: return SearchItemKindType.Contacts;
						case 7: return SearchItemKindType.Im;
						case 8: return SearchItemKindType.Voicemail;
						case 9: return SearchItemKindType.Faxes;
						case 10: return SearchItemKindType.Posts;
						case 11: return SearchItemKindType.Rssfeeds;
					}
				}
			}
			// This is reached for null, for a name missing from the table, and for an index the
			// switch does not handle.
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'SearchItemKindType'.", value));
		}
	}
	internal class MessageTrackingReportTemplateTypeParser
	{
		public static MessageTrackingReportTemplateType Parse(string value)
		{
			switch (value)
			{
				case "Summary":
					return MessageTrackingReportTemplateType.Summary;
				case "RecipientPath":
					return MessageTrackingReportTemplateType.RecipientPath;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'MessageTrackingReportTemplateType'.", value));
		}
	}
	internal class ServiceConfigurationTypeParser
	{
		public static ServiceConfigurationType Parse(string value)
		{
			switch (value)
			{
				case "MailTips":
					return ServiceConfigurationType.MailTips;
				case "UnifiedMessagingConfiguration":
					return ServiceConfigurationType.UnifiedMessagingConfiguration;
				case "ProtectionRules":
					return ServiceConfigurationType.ProtectionRules;
				case "PolicyNudges":
					return ServiceConfigurationType.PolicyNudges;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ServiceConfigurationType'.", value));
		}
	}
	internal class GetRemindersTypeReminderTypeParser
	{
		public static GetRemindersTypeReminderType Parse(string value)
		{
			switch (value)
			{
				case "All":
					return GetRemindersTypeReminderType.All;
				case "Current":
					return GetRemindersTypeReminderType.Current;
				case "Old":
					return GetRemindersTypeReminderType.Old;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'GetRemindersTypeReminderType'.", value));
		}
	}
	internal class TeamMailboxLifecycleStateTypeParser
	{
		public static TeamMailboxLifecycleStateType Parse(string value)
		{
			switch (value)
			{
				case "Active":
					return TeamMailboxLifecycleStateType.Active;
				case "Closed":
					return TeamMailboxLifecycleStateType.Closed;
				case "Unlinked":
					return TeamMailboxLifecycleStateType.Unlinked;
				case "PendingDelete":
					return TeamMailboxLifecycleStateType.PendingDelete;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'TeamMailboxLifecycleStateType'.", value));
		}
	}
	internal class UserConfigurationPropertyTypeParser
	{
		/// <summary>
		/// "All" is a member here just like the other four; the parser treats it as an ordinary
		/// name.
		/// </summary>
		public static UserConfigurationPropertyType Parse(string value)
		{
			switch (value)
			{
				case "Id":
					return UserConfigurationPropertyType.Id;
				case "Dictionary":
					return UserConfigurationPropertyType.Dictionary;
				case "XmlData":
					return UserConfigurationPropertyType.XmlData;
				case "BinaryData":
					return UserConfigurationPropertyType.BinaryData;
				case "All":
					return UserConfigurationPropertyType.All;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'UserConfigurationPropertyType'.", value));
		}
	}
	internal class SharingDataTypeParser
	{
		public static SharingDataType Parse(string value)
		{
			switch (value)
			{
				case "Calendar":
					return SharingDataType.Calendar;
				case "Contacts":
					return SharingDataType.Contacts;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'SharingDataType'.", value));
		}
	}
	internal class SyncFolderItemsScopeTypeParser
	{
		public static SyncFolderItemsScopeType Parse(string value)
		{
			switch (value)
			{
				case "NormalItems":
					return SyncFolderItemsScopeType.NormalItems;
				case "NormalAndAssociatedItems":
					return SyncFolderItemsScopeType.NormalAndAssociatedItems;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'SyncFolderItemsScopeType'.", value));
		}
	}
	internal class ResolveNamesSearchScopeTypeParser
	{
		public static ResolveNamesSearchScopeType Parse(string value)
		{
			switch (value)
			{
				case "ActiveDirectory":
					return ResolveNamesSearchScopeType.ActiveDirectory;
				case "ActiveDirectoryContacts":
					return ResolveNamesSearchScopeType.ActiveDirectoryContacts;
				case "Contacts":
					return ResolveNamesSearchScopeType.Contacts;
				case "ContactsActiveDirectory":
					return ResolveNamesSearchScopeType.ContactsActiveDirectory;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ResolveNamesSearchScopeType'.", value));
		}
	}
	internal class ConversationQueryTraversalTypeParser
	{
		public static ConversationQueryTraversalType Parse(string value)
		{
			switch (value)
			{
				case "Shallow":
					return ConversationQueryTraversalType.Shallow;
				case "Deep":
					return ConversationQueryTraversalType.Deep;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ConversationQueryTraversalType'.", value));
		}
	}
	internal class ViewFilterTypeParser
	{
		/// <summary>
		/// Builds a lazily filled lookup table the same way SearchItemKindTypeParser does, using
		/// its own static field in StringSwitchTables.
		/// </summary>
		public static ViewFilterType Parse(string value)
		{
			string text;
			if ((text = value) != null)
			{
				int index;
				if (StringSwitchTables.ViewFilterTypeValues == null)
				{
					global::System.Collections.Generic.Dictionary<string, int> map;
					// The capacity of 10 equals the ten names added below. Index 9 returns Clutter
					// and index 8 returns NoClutter, so the two are told apart only by their exact
					// strings.
					map = new global::System.Collections.Generic.Dictionary<string, int>(10);
					map.Add("All", 0);
					map.Add("Flagged", 1);
					map.Add("HasAttachment", 2);
					map.Add("ToOrCcMe", 3);
					map.Add("Unread", 4);
					map.Add("TaskActive", 5);
					map.Add("TaskOverdue", 6);
					map.Add("TaskCompleted", 7);
					map.Add("NoClutter", 8);
					map.Add("Clutter", 9);
					StringSwitchTables.ViewFilterTypeValues = map;
				}
				if (StringSwitchTables.ViewFilterTypeValues.TryGetValue(text, out index))
				{
					switch (index)
					{
						case 0: return ViewFilterType.All;
						case 1: return ViewFilterType.Flagged;
						case 2: return ViewFilterType.HasAttachment;
						case 3: return ViewFilterType.ToOrCcMe;
						case 4: return ViewFilterType.Unread;
						case 5: return ViewFilterType.TaskActive;
						case 6: return ViewFilterType.TaskOverdue;
						case 7: return ViewFilterType.TaskCompleted;
						case 8: return ViewFilterType.NoClutter;
						case 9: return ViewFilterType.Clutter;
					}
				}
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ViewFilterType'.", value));
		}
	}
	internal class ItemQueryTraversalTypeParser
	{
		public static ItemQueryTraversalType Parse(string value)
		{
			switch (value)
			{
				case "Shallow":
					return ItemQueryTraversalType.Shallow;
				case "SoftDeleted":
					return ItemQueryTraversalType.SoftDeleted;
				case "Associated":
					return ItemQueryTraversalType.Associated;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ItemQueryTraversalType'.", value));
		}
	}
	/// <summary>
	/// The three names here are a subset of those accepted by
	/// CalendarItemUpdateOperationTypeParser; "SendOnlyToChanged" fails for this type.
	/// </summary>
	internal class CalendarItemCreateOrDeleteOperationTypeParser
	{
		public static CalendarItemCreateOrDeleteOperationType Parse(string value)
		{
			switch (value)
			{
				case "SendToNone":
					return CalendarItemCreateOrDeleteOperationType.SendToNone;
				case "SendOnlyToAll":
					return CalendarItemCreateOrDeleteOperationType.SendOnlyToAll;
				case "SendToAllAndSaveCopy":
					return CalendarItemCreateOrDeleteOperationType.SendToAllAndSaveCopy;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'CalendarItemCreateOrDeleteOperationType'.", value));
		}
	}
	internal class AffectedTaskOccurrencesTypeParser
	{
		public static AffectedTaskOccurrencesType Parse(string value)
		{
			switch (value)
			{
				case "AllOccurrences":
					return AffectedTaskOccurrencesType.AllOccurrences;
				case "SpecifiedOccurrenceOnly":
					return AffectedTaskOccurrencesType.SpecifiedOccurrenceOnly;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'AffectedTaskOccurrencesType'.", value));
		}
	}
	internal class ConflictResolutionTypeParser
	{
		public static ConflictResolutionType Parse(string value)
		{
			switch (value)
			{
				case "NeverOverwrite":
					return ConflictResolutionType.NeverOverwrite;
				case "AutoResolve":
					return ConflictResolutionType.AutoResolve;
				case "AlwaysOverwrite":
					return ConflictResolutionType.AlwaysOverwrite;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ConflictResolutionType'.", value));
		}
	}
	internal class MessageDispositionTypeParser
	{
		public static MessageDispositionType Parse(string value)
		{
			switch (value)
			{
				case "SaveOnly":
					return MessageDispositionType.SaveOnly;
				case "SendOnly":
					return MessageDispositionType.SendOnly;
				case "SendAndSaveCopy":
					return MessageDispositionType.SendAndSaveCopy;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'MessageDispositionType'.", value));
		}
	}
	internal class CalendarItemUpdateOperationTypeParser
	{
		public static CalendarItemUpdateOperationType Parse(string value)
		{
			switch (value)
			{
				case "SendToNone":
					return CalendarItemUpdateOperationType.SendToNone;
				case "SendOnlyToAll":
					return CalendarItemUpdateOperationType.SendOnlyToAll;
				case "SendOnlyToChanged":
					return CalendarItemUpdateOperationType.SendOnlyToChanged;
				case "SendToAllAndSaveCopy":
					return CalendarItemUpdateOperationType.SendToAllAndSaveCopy;
				case "SendToChangedAndSaveCopy":
					return CalendarItemUpdateOperationType.SendToChangedAndSaveCopy;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'CalendarItemUpdateOperationType'.", value));
		}
	}
	internal class FolderQueryTraversalTypeParser
	{
		public static FolderQueryTraversalType Parse(string value)
		{
			switch (value)
			{
				case "Shallow":
					return FolderQueryTraversalType.Shallow;
				case "Deep":
					return FolderQueryTraversalType.Deep;
				case "SoftDeleted":
					return FolderQueryTraversalType.SoftDeleted;
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'FolderQueryTraversalType'.", value));
		}
	}
	internal class ExchangeVersionTypeParser
	{
		/// <summary>
		/// Uses the same lazy table scheme with seven entries. Names must match character for
		/// character, underscores included.
		/// </summary>
		public static ExchangeVersionType Parse(string value)
		{
			string text;
			if ((text = value) != null)
			{
				int index;
				if (StringSwitchTables.ExchangeVersionTypeValues == null)
				{
					global::System.Collections.Generic.Dictionary<string, int> map;
					map = new global::System.Collections.Generic.Dictionary<string, int>(7);
					map.Add("Exchange2007", 0);
					map.Add("Exchange2007_SP1", 1);
					map.Add("Exchange2010", 2);
					map.Add("Exchange2010_SP1", 3);
					map.Add("Exchange2010_SP2", 4);
					map.Add("Exchange2013", 5);
					map.Add("Exchange2013_SP1", 6);
					StringSwitchTables.ExchangeVersionTypeValues = map;
				}
				if (StringSwitchTables.ExchangeVersionTypeValues.TryGetValue(text, out index))
				{
					switch (index)
					{
						case 0: return ExchangeVersionType.Exchange2007;
						case 1: return ExchangeVersionType.Exchange2007_SP1;
						case 2: return ExchangeVersionType.Exchange2010;
						case 3: return ExchangeVersionType.Exchange2010_SP1;
						case 4: return ExchangeVersionType.Exchange2010_SP2;
						case 5: return ExchangeVersionType.Exchange2013;
						case 6: return ExchangeVersionType.Exchange2013_SP1;
					}
				}
			}
			throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ExchangeVersionType'.", value));
		}
	}
	/// <summary>
	/// Base of every serializer here. It hooks the generic XmlObjectWriter entry point to a Write
	/// method that each subclass implements.
	/// </summary>
	internal abstract class ElementSerializer : XmlObjectWriter
	{
		/// <summary>
		/// Each serializer owns its own XmlValueWriter. That class has no fields, so sharing or not
		/// sharing it changes nothing in the output.
		/// </summary>
		private XmlValueWriter valueWriter;
		protected XmlValueWriter ValueWriter
		{
			get
			{
				return this.valueWriter;
			}
			private set
			{
				this.valueWriter = value;
			}
		}
		public ElementSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			this.ValueWriter = new XmlValueWriter();
		}
		public abstract void Write(System.Xml.XmlWriter writer, object instance);
		/// <summary>
		/// Callers that only know XmlObjectWriter end up here. The call is forwarded to the object
		/// overload of Write, which the generic subclass narrows further.
		/// </summary>
		public override void WriteObject(System.Xml.XmlWriter writer, object value)
		{
			this.Write(writer, value);
		}
	}
	/// <summary>
	/// Adds a strongly typed Write. The object overload checks the runtime type and then forwards
	/// to it.
	/// </summary>
	internal abstract class ElementSerializer<TValue> : ElementSerializer
	{
		public ElementSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {}
		public abstract void Write(global::System.Xml.XmlWriter writer, TValue instance);
		public override void Write(System.Xml.XmlWriter writer, object instance)
		{
			// Requires the exact runtime type. An instance of a class derived from TValue is
			// rejected with ArgumentException, and a null instance throws NullReferenceException
			// from GetType.
			if (instance.GetType() != typeof(TValue))
			{
				throw new System.ArgumentException(string.Format("Expected instance type '{0}' but it was {1}.", typeof(TValue), instance.GetType()), "instance");
			}
			// After the cast, overload resolution prefers the TValue overload over the object one,
			// so this calls the subclass's typed Write and not itself.
			this.Write(writer, (TValue)instance);
		}
	}
	internal class XmlValueWriter
	{
		/// <summary>
		/// Writes bare content into whatever element or attribute is currently open, with no start
		/// or end of its own.
		/// </summary>
		public void WriteText(System.Xml.XmlWriter writer, string value)
		{
			writer.WriteValue(value);
		}
		/// <summary>
		/// Numbers and booleans are always written, zero and false included. This overload has no
		/// way to leave a value out.
		/// </summary>
		public void WriteValue(System.Xml.XmlWriter writer, int value, string name, string xmlNamespace, XmlValueKind kind)
		{
			this.WriteStart(writer, name, xmlNamespace, kind);
			writer.WriteValue(value);
			this.WriteEnd(writer, kind);
		}
		public void WriteValue(System.Xml.XmlWriter writer, long value, string name, string xmlNamespace, XmlValueKind kind)
		{
			this.WriteStart(writer, name, xmlNamespace, kind);
			writer.WriteValue(value);
			this.WriteEnd(writer, kind);
		}
		internal void WriteValue(System.Xml.XmlWriter writer, double value, string name, string xmlNamespace, XmlValueKind kind)
		{
			this.WriteStart(writer, name, xmlNamespace, kind);
			writer.WriteValue(value);
			this.WriteEnd(writer, kind);
		}
		public void WriteValue(System.Xml.XmlWriter writer, bool value, string name, string xmlNamespace, XmlValueKind kind)
		{
			this.WriteStart(writer, name, xmlNamespace, kind);
			writer.WriteValue(value);
			this.WriteEnd(writer, kind);
		}
		public void WriteValue(System.Xml.XmlWriter writer, System.DateTime value, string name, string xmlNamespace, XmlValueKind kind)
		{
			this.WriteStart(writer, name, xmlNamespace, kind);
			string text;
			// Local mode writes the time as local time with the machine's UTC offset. A value
			// whose Kind is Utc is converted to local time before formatting.
			text = System.Xml.XmlConvert.ToString(value, System.Xml.XmlDateTimeSerializationMode.Local);
			writer.WriteValue(text);
			this.WriteEnd(writer, kind);
		}
		public void WriteValue(System.Xml.XmlWriter writer, string value, string name, string xmlNamespace, XmlValueKind kind)
		{
			// A null string produces no element or attribute at all. An empty string still
			// produces an empty element.
			if (value != null)
			{
				this.WriteStart(writer, name, xmlNamespace, kind);
				writer.WriteValue(value);
				this.WriteEnd(writer, kind);
			}
		}
		public void WriteValue(System.Xml.XmlWriter writer, byte[] value, string name, string xmlNamespace, XmlValueKind kind)
		{
			// Both null and zero-length arrays are left out entirely. Only a non-empty array
			// produces base64 content.
			if (value != null)
			{
				if (value.Length > 0)
				{
					this.WriteStart(writer, name, xmlNamespace, kind);
					writer.WriteBase64(value, 0, value.Length);
					this.WriteEnd(writer, kind);
				}
			}
		}
		public void WriteValue(System.Xml.XmlWriter writer, System.Enum value, string name, string xmlNamespace, XmlValueKind kind)
		{
			this.WriteStart(writer, name, xmlNamespace, kind);
			// The text for the enum comes from the static WriteContent of the
			// Rebex.Exchange.ValueWriter type. It is fully qualified because the serializers also
			// have a property named ValueWriter.
			Rebex.Exchange.ValueWriter.WriteContent(writer, value);
			this.WriteEnd(writer, kind);
		}
		/// <summary>
		/// Opens the element and gives it a nil attribute whose value WriteValue(true) writes as
		/// "true". The attribute has to be written before the element is closed.
		/// </summary>
		public void WriteNil(System.Xml.XmlWriter writer, string name, string xmlNamespace, XmlValueKind kind)
		{
			this.WriteStart(writer, name, xmlNamespace, kind);
			this.WriteStart(writer, "nil", "http://www.w3.org/2001/XMLSchema-instance", XmlValueKind.Attribute);
			writer.WriteValue(true);
			this.WriteEnd(writer, XmlValueKind.Attribute);
			this.WriteEnd(writer, kind);
		}
		/// <summary>
		/// GetPrefix runs for both kinds, so the namespace must be registered even for an
		/// attribute, or ApplicationException is thrown. For an attribute, only the local name is
		/// passed on to the writer.
		/// </summary>
		private void WriteStart(System.Xml.XmlWriter writer, string name, string xmlNamespace, XmlValueKind kind)
		{
			string prefix;
			prefix = XmlNamespaces.GetPrefix(xmlNamespace);
			XmlValueKind nodeKind = kind;
			// For a kind that is neither Element nor Attribute, nothing is opened here, and the
			// value goes straight into the current node.
			switch (nodeKind)
			{
				case XmlValueKind.Element:
					writer.WriteStartElement(prefix, name, xmlNamespace);
					break;
				case XmlValueKind.Attribute:
					writer.WriteStartAttribute(name);
					break;
			}
		}
		/// <summary>
		/// Must be called with the same kind as the matching WriteStart, so that an element is
		/// closed with WriteEndElement and an attribute with WriteEndAttribute.
		/// </summary>
		private void WriteEnd(System.Xml.XmlWriter writer, XmlValueKind kind)
		{
			XmlValueKind nodeKind = kind;
			switch (nodeKind)
			{
				case XmlValueKind.Element:
					writer.WriteEndElement();
					break;
				case XmlValueKind.Attribute:
					writer.WriteEndAttribute();
					break;
			}
		}
	}
	/// <summary>
	/// Keeps two dictionaries in step, prefix to namespace and namespace to prefix, so a lookup
	/// works in either direction.
	/// </summary>
	internal class XmlNamespaces
	{
		public const string XsiPrefix = "xsi";
		public const string SoapPrefix = "soap";
		public const string MessagesPrefix = "m";
		public const string TypesPrefix = "t";
		public const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
		public const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
		public const string MessagesNamespace = "http://schemas.microsoft.com/exchange/services/2006/messages";
		public const string TypesNamespace = "http://schemas.microsoft.com/exchange/services/2006/types";
		private static global::System.Collections.Generic.Dictionary<string, string> prefixToNamespace;
		private static global::System.Collections.Generic.Dictionary<string, string> namespaceToPrefix;
		/// <summary>
		/// Dictionary.Add throws ArgumentException on a duplicate key, so a prefix or a namespace
		/// can be registered only once.
		/// </summary>
		public static void Register(string prefix, string xmlNamespace)
		{
			XmlNamespaces.prefixToNamespace.Add(prefix, xmlNamespace);
			XmlNamespaces.namespaceToPrefix.Add(xmlNamespace, prefix);
		}
		/// <summary>
		/// Throws ApplicationException for a namespace that was never registered. A null argument
		/// makes ContainsKey throw ArgumentNullException instead.
		/// </summary>
		public static string GetPrefix(string xmlNamespace)
		{
			if (!XmlNamespaces.namespaceToPrefix.ContainsKey(xmlNamespace))
			{
				throw new System.ApplicationException(string.Format("Xml namespace '{0}' is not registered.", xmlNamespace));
			}
			return XmlNamespaces.namespaceToPrefix[xmlNamespace];
		}
		public static string GetNamespace(string prefix)
		{
			if (!XmlNamespaces.prefixToNamespace.ContainsKey(prefix))
			{
				throw new System.ApplicationException(string.Format("Prefix '{0}' is not registered.", prefix));
			}
			return XmlNamespaces.prefixToNamespace[prefix];
		}
		/// <summary>
		/// The dictionaries have to exist before the Register calls below. The static constructor
		/// finishes before any other member is used, so GetPrefix always sees the four built-in
		/// entries.
		/// </summary>
		static XmlNamespaces()
		{
			XmlNamespaces.prefixToNamespace = new global::System.Collections.Generic.Dictionary<string, string>();
			XmlNamespaces.namespaceToPrefix = new global::System.Collections.Generic.Dictionary<string, string>();
			XmlNamespaces.Register(XmlNamespaces.XsiPrefix, XsiNamespace);
			XmlNamespaces.Register(XmlNamespaces.SoapPrefix, SoapNamespace);
			XmlNamespaces.Register("m", MessagesNamespace);
			XmlNamespaces.Register("t", TypesNamespace);
		}
	}
	/// <summary>
	/// Writes the Value of a MailboxCultureType as plain text, optionally wrapped in an element.
	/// </summary>
	internal class TextElementSerializer : ElementSerializer<MailboxCultureType>
	{
		/// <summary>
		/// The lookup key is the namespace, a slash and the element name. When the lookup returns
		/// null, a new serializer is created and handed to XmlWriterCache.Add. The same pattern repeats in each
		/// GetInstance below.
		/// </summary>
		public static TextElementSerializer GetInstance(string elementName, string xmlNamespace)
		{
			// For elementName "Culture" and the types namespace, the key is that namespace URI
			// followed by "/Culture". A null elementName adds nothing after the slash, because
			// concatenation treats null as empty.
			TextElementSerializer serializer = XmlWriterCache.Find<TextElementSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new TextElementSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		public TextElementSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {}
		public override void Write(global::System.Xml.XmlWriter writer, MailboxCultureType instance)
		{
			// A null element name means the text goes straight into the caller's open element. The
			// same check guards the matching end below, so start and end stay paired.
			if (this.ElementName != null)
			{
				writer.WriteStartElement(XmlNamespaces.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			this.ValueWriter.WriteText(writer, instance.Value);
			if (this.ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writes the wrapper element and, when one is present, its nested ResponseMessage child in the
	/// messages namespace.
	/// </summary>
	internal class ResponseMessageContainerSerializer : ElementSerializer<SetUserOofSettingsResponse>
	{
		private ResponseMessageSerializer responseMessageSerializer;
		public static ResponseMessageContainerSerializer GetInstance(string elementName, string xmlNamespace)
		{
			ResponseMessageContainerSerializer serializer = XmlWriterCache.Find<ResponseMessageContainerSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new ResponseMessageContainerSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		public ResponseMessageContainerSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {}
		public override void Write(global::System.Xml.XmlWriter writer, SetUserOofSettingsResponse instance)
		{
			if (this.ElementName != null)
			{
				writer.WriteStartElement(XmlNamespaces.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			if (instance.ResponseMessage != null)
			{
				// The child serializer is fetched from the cache on each call and stored in the
				// field. The field is only read right after being set.
				this.responseMessageSerializer = ResponseMessageSerializer.GetInstance("ResponseMessage", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.responseMessageSerializer.Write(writer, instance.ResponseMessage);
			}
			if (this.ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writes the common response fields. When ElementName is null, they go into an element that
	/// the caller has already opened.
	/// </summary>
	internal class ResponseMessageSerializer : ElementSerializer<ResponseMessage>
	{
		private MessageXmlSerializer messageXmlSerializer;
		public static ResponseMessageSerializer GetInstance(string elementName, string xmlNamespace)
		{
			ResponseMessageSerializer serializer = XmlWriterCache.Find<ResponseMessageSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new ResponseMessageSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		public ResponseMessageSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {}
		public override void Write(global::System.Xml.XmlWriter writer, ResponseMessage instance)
		{
			if (this.ElementName != null)
			{
				writer.WriteStartElement(XmlNamespaces.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// ResponseClass goes first because it is an attribute, and XmlWriter accepts
			// attributes only before any child content. With a null element name, the attribute
			// lands on the caller's open element.
			this.ValueWriter.WriteValue(writer, instance.ResponseClass, "ResponseClass", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
			// MessageText goes through the string overload, so a null text leaves out the element.
			this.ValueWriter.WriteValue(writer, instance.MessageText, "MessageText", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			// The two Specified flags decide whether these elements appear at all. Without them,
			// ResponseCode and DescriptiveLinkKey are never written, whatever their values.
			if (instance.ResponseCodeSpecified)
			{
				this.ValueWriter.WriteValue(writer, instance.ResponseCode, "ResponseCode", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (instance.DescriptiveLinkKeySpecified)
			{
				this.ValueWriter.WriteValue(writer, instance.DescriptiveLinkKey, "DescriptiveLinkKey", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			}
			if (instance.MessageXml != null)
			{
				this.messageXmlSerializer = MessageXmlSerializer.GetInstance("MessageXml", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.messageXmlSerializer.Write(writer, instance.MessageXml);
			}
			if (this.ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Its Write emits only the wrapper element. No member of the MessageXml instance is written,
	/// so the element is always empty.
	/// </summary>
	internal class MessageXmlSerializer : ElementSerializer<MessageXml>
	{
		public static MessageXmlSerializer GetInstance(string elementName, string xmlNamespace)
		{
			MessageXmlSerializer serializer = XmlWriterCache.Find<MessageXmlSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new MessageXmlSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		public MessageXmlSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {}
		public override void Write(global::System.Xml.XmlWriter writer, MessageXml instance)
		{
			if (this.ElementName != null)
			{
				writer.WriteStartElement(XmlNamespaces.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			if (this.ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Writes the common response fields through a ResponseMessageSerializer, followed by its own
	/// child elements.
	/// </summary>
	internal class UnifiedMessagingResponseSerializer : ElementSerializer<UnifiedMessagingResponse>
	{
		private ResponseMessageSerializer baseSerializer;
		public static UnifiedMessagingResponseSerializer GetInstance(string elementName, string xmlNamespace)
		{
			UnifiedMessagingResponseSerializer serializer = XmlWriterCache.Find<UnifiedMessagingResponseSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new UnifiedMessagingResponseSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		public UnifiedMessagingResponseSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			// Passing null as the element name keys the cache on the namespace followed by "/".
			// The resulting base serializer writes no wrapper of its own, so its output merges
			// into this element.
			this.baseSerializer = ResponseMessageSerializer.GetInstance(null, xmlNamespace);
		}
		public override void Write(global::System.Xml.XmlWriter writer, UnifiedMessagingResponse instance)
		{
			if (this.ElementName != null)
			{
				writer.WriteStartElement(XmlNamespaces.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// This has to come right after the start element. The base writes the ResponseClass
			// attribute, which XmlWriter accepts only before any child elements.
			this.baseSerializer.Write(writer, instance);
			// The six fields are written in a fixed order. Each call picks the XmlValueWriter
			// overload that matches the field's type.
			this.ValueWriter.WriteValue(writer, instance.IsOOF, "IsOOF", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			this.ValueWriter.WriteValue(writer, instance.IsTranscriptionEnabledInMailboxConfig, "IsTranscriptionEnabledInMailboxConfig", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			this.ValueWriter.WriteValue(writer, instance.IsMailboxQuotaExceeded, "IsMailboxQuotaExceeded", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			this.ValueWriter.WriteValue(writer, instance.Greeting, "Greeting", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			this.ValueWriter.WriteValue(writer, instance.GreetingName, "GreetingName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			this.ValueWriter.WriteValue(writer, instance.TaskTimedOut, "TaskTimedOut", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
			if (this.ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
	/// <summary>
	/// Follows the same layout as UnifiedMessagingResponseSerializer: the common response fields
	/// first, then an optional ClientIntent child.
	/// </summary>
	internal class ClientIntentResponseSerializer : ElementSerializer<GetClientIntentResponse>
	{
		private ResponseMessageSerializer baseSerializer;
		private ClientIntentXmlWriter clientIntentSerializer;
		public static ClientIntentResponseSerializer GetInstance(string elementName, string xmlNamespace)
		{
			ClientIntentResponseSerializer serializer = XmlWriterCache.Find<ClientIntentResponseSerializer>(xmlNamespace + "/" + elementName);
			if (serializer == null)
			{
				serializer = new ClientIntentResponseSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(serializer);
			}
			return serializer;
		}
		public ClientIntentResponseSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace) {
			// Obtains the same null-named base serializer that UnifiedMessagingResponseSerializer
			// uses for this namespace, so both share one cached instance.
			this.baseSerializer = ResponseMessageSerializer.GetInstance(null, xmlNamespace);
		}
		public override void Write(global::System.Xml.XmlWriter writer, GetClientIntentResponse instance)
		{
			if (this.ElementName != null)
			{
				writer.WriteStartElement(XmlNamespaces.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// Runs before ClientIntent so that the ResponseClass attribute is still written while
			// the element can accept attributes.
			this.baseSerializer.Write(writer, instance);
			// ClientIntent is written through the writer returned by
			// ClientIntentXmlWriter.GetWriter. A null ClientIntent leaves out the element.
			if (instance.ClientIntent != null)
			{
				this.clientIntentSerializer = ClientIntentXmlWriter.GetWriter("ClientIntent", "http://schemas.microsoft.com/exchange/services/2006/messages");
				this.clientIntentSerializer.Write(writer, instance.ClientIntent);
			}
			if (this.ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
