using System;
using System.Xml;
namespace Rebex.Exchange
{
#if REQUEST_SCHEMA_UNCONVERTED
	/// <summary>
	/// Serializes a DeleteFolderType by delegating all content to the base request serializer
	/// inside an optional wrapper element.
	/// </summary>
	internal class DeleteFolderTypeSerializable : TypeSerializerBase<DeleteFolderType> {
		
		private BaseRequestTypeSerializable m_baseRequest;


		public DeleteFolderTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
			// Built with a null element name, the base serializer writes no wrapper of its own, so
			// its output goes straight into this element. The cache key for it is the namespace
			// followed by a bare slash, since concatenating null adds nothing.
			m_baseRequest = BaseRequestTypeSerializable.Create(null, xmlNamespace); 
			
		}	
			
		public static DeleteFolderTypeSerializable Create(string elementName, string xmlNamespace) {
			
			DeleteFolderTypeSerializable serializer;
			
			// Serializers are cached per namespace and element name. Two calls with the same pair
			// get the same instance, which keeps fields that are reassigned during Serialize on
			// that shared object.
			serializer = TypeSerializerCache.Get<DeleteFolderTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new DeleteFolderTypeSerializable(elementName, xmlNamespace);
				
				TypeSerializerCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Serialize(XmlWriter writer, DeleteFolderType value) {
			
			// A null ElementName means this serializer is embedded in a derived one: it writes its
			// content into the caller's open element without a start or end tag of its own.
			if (ElementName != null) {
				
				writer.WriteStartElement(NamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			m_baseRequest.Serialize(writer, value);	
				
			// Must match the ElementName check above exactly, or start and end tags become
			// unbalanced and XmlWriter fails.
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Serializes a DeleteItemType. The only content is whatever the base request serializer writes
	/// for it.
	/// </summary>
	internal class DeleteItemTypeSerializable : TypeSerializerBase<DeleteItemType> {
		
		private BaseRequestTypeSerializable m_baseRequest;


		public DeleteItemTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
			m_baseRequest = BaseRequestTypeSerializable.Create(null, xmlNamespace); 
			
		}	
			
		public static DeleteItemTypeSerializable Create(string elementName, string xmlNamespace) {
			
			DeleteItemTypeSerializable serializer;
			
			serializer = TypeSerializerCache.Get<DeleteItemTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new DeleteItemTypeSerializable(elementName, xmlNamespace);
				
				TypeSerializerCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Serialize(XmlWriter writer, DeleteItemType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(NamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			m_baseRequest.Serialize(writer, value);	
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Serializes an EmptyFolderType through the base request serializer, adding only the optional
	/// wrapper element.
	/// </summary>
	internal class EmptyFolderTypeSerializable : TypeSerializerBase<EmptyFolderType> {
		
		private BaseRequestTypeSerializable m_baseRequest;


		public EmptyFolderTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
			m_baseRequest = BaseRequestTypeSerializable.Create(null, xmlNamespace); 
			
		}	
			
		public static EmptyFolderTypeSerializable Create(string elementName, string xmlNamespace) {
			
			EmptyFolderTypeSerializable serializer;
			
			serializer = TypeSerializerCache.Get<EmptyFolderTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new EmptyFolderTypeSerializable(elementName, xmlNamespace);
				
				TypeSerializerCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Serialize(XmlWriter writer, EmptyFolderType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(NamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			m_baseRequest.Serialize(writer, value);	
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Serializes a FindFolderType. The content comes entirely from the base request serializer.
	/// </summary>
	internal class FindFolderTypeSerializable : TypeSerializerBase<FindFolderType> {
		
		private BaseRequestTypeSerializable m_baseRequest;

		public FindFolderTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
			m_baseRequest = BaseRequestTypeSerializable.Create(null, xmlNamespace); 
			
		}	
			
		public static FindFolderTypeSerializable Create(string elementName, string xmlNamespace) {
			
			FindFolderTypeSerializable serializer;
			
			serializer = TypeSerializerCache.Get<FindFolderTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new FindFolderTypeSerializable(elementName, xmlNamespace);
				
				TypeSerializerCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Serialize(XmlWriter writer, FindFolderType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(NamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			m_baseRequest.Serialize(writer, value);	
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
#endif
	/// <summary>
	/// Base for the calendar state definitions. It writes nothing but its own element, and nothing
	/// at all when created with a null name, as its derived serializers do.
	/// </summary>
	internal class BaseCalendarItemStateDefinitionTypeSerializable : XmlObjectWriter<BaseCalendarItemStateDefinition> {
		

		public BaseCalendarItemStateDefinitionTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static BaseCalendarItemStateDefinitionTypeSerializable Create(string elementName, string xmlNamespace) {
			
			BaseCalendarItemStateDefinitionTypeSerializable serializer;
			
			serializer = XmlWriterCache.Find<BaseCalendarItemStateDefinitionTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new BaseCalendarItemStateDefinitionTypeSerializable(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, BaseCalendarItemStateDefinition value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes the base state definition content, then OrganizerLocation and AttendeeLocation in
	/// that order. Reordering the writes changes element order in the output.
	/// </summary>
	internal class LocationBasedStateDefinitionTypeSerializable : XmlObjectWriter<LocationBasedStateDefinitionType> {
		
		private BaseCalendarItemStateDefinitionTypeSerializable m_baseStateDefinition;


		public LocationBasedStateDefinitionTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
			m_baseStateDefinition = BaseCalendarItemStateDefinitionTypeSerializable.Create(null, xmlNamespace); 
			
		}	
			
		public static LocationBasedStateDefinitionTypeSerializable Create(string elementName, string xmlNamespace) {
			
			LocationBasedStateDefinitionTypeSerializable serializer;
			
			serializer = XmlWriterCache.Find<LocationBasedStateDefinitionTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new LocationBasedStateDefinitionTypeSerializable(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, LocationBasedStateDefinitionType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
					
	
			// With a null element name the base writes nothing, but the call is kept so every
			// state definition goes through the same base path.
			m_baseStateDefinition.Write(writer, value);
			
			
			
			ValueWriter.Write(writer, value.OrganizerLocation, "OrganizerLocation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
			
			
			
			ValueWriter.Write(writer, value.AttendeeLocation, "AttendeeLocation", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
	
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Serializes a delete-from-folder state definition, whose content is only what the base state
	/// definition writes.
	/// </summary>
	internal class DeleteFromFolderStateDefinitionTypeSerializable : XmlObjectWriter<DeleteFromFolderStateDefinitionType> {
		
		private BaseCalendarItemStateDefinitionTypeSerializable m_baseStateDefinition;


		public DeleteFromFolderStateDefinitionTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
			m_baseStateDefinition = BaseCalendarItemStateDefinitionTypeSerializable.Create(null, xmlNamespace); 
			
		}	
			
		public static DeleteFromFolderStateDefinitionTypeSerializable Create(string elementName, string xmlNamespace) {
			
			DeleteFromFolderStateDefinitionTypeSerializable serializer;
			
			serializer = XmlWriterCache.Find<DeleteFromFolderStateDefinitionTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new DeleteFromFolderStateDefinitionTypeSerializable(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, DeleteFromFolderStateDefinitionType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
					
	
			m_baseStateDefinition.Write(writer, value);
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes OccurrenceDate always, and IsOccurrencePresent only when its Specified flag is set.
	/// </summary>
	internal class DeletedOccurrenceStateDefinitionTypeSerializable : XmlObjectWriter<DeletedOccurrenceStateDefinitionType> {
		
		private BaseCalendarItemStateDefinitionTypeSerializable m_baseStateDefinition;

		public DeletedOccurrenceStateDefinitionTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
			m_baseStateDefinition = BaseCalendarItemStateDefinitionTypeSerializable.Create(null, xmlNamespace); 
			
		}	
			
		public static DeletedOccurrenceStateDefinitionTypeSerializable Create(string elementName, string xmlNamespace) {
			
			DeletedOccurrenceStateDefinitionTypeSerializable serializer;
			
			serializer = XmlWriterCache.Find<DeletedOccurrenceStateDefinitionTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new DeletedOccurrenceStateDefinitionTypeSerializable(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, DeletedOccurrenceStateDefinitionType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
					
	
			m_baseStateDefinition.Write(writer, value);
			
			
			
			ValueWriter.Write(writer, value.OccurrenceDate, "OccurrenceDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
			
			// The flag separates "not set" from false. Without the check, an unset bool would be
			// sent as false.
			if (value.IsOccurrencePresentSpecified) {
			
				
				ValueWriter.Write(writer, value.IsOccurrencePresent, "IsOccurrencePresent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
											
			}
			
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Wraps one of three concrete state definitions, choosing the child element name from the
	/// runtime type of StateDefinition.
	/// </summary>
	internal class StateDefinitionWriter : XmlObjectWriter<StateDefinitionType> {
		
		private DeleteFromFolderStateDefinitionTypeSerializable m_deleteFromFolderStateDefinition;

		private DeletedOccurrenceStateDefinitionTypeSerializable m_deletedOccurrenceStateDefinition;

		private LocationBasedStateDefinitionTypeSerializable m_locationBasedStateDefinition;

		public StateDefinitionWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static StateDefinitionWriter GetWriter(string elementName, string xmlNamespace) {
			
			StateDefinitionWriter serializer;
			
			serializer = XmlWriterCache.Find<StateDefinitionWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new StateDefinitionWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, StateDefinitionType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			// When StateDefinition is null, or of a type none of the checks match, the wrapper
			// element is still written but stays empty.
			if (value.StateDefinition != null) {
				
				// Exact runtime type comparison: a subclass of any of the three definition types
				// matches no branch, leaving the StateDefinition element empty.
				if (value.StateDefinition.GetType() == typeof(DeleteFromFolderStateDefinitionType)) {
					
					// The field is reassigned from the cache on every call rather than held from
					// construction. It only ever holds the cached instance for this element name
					// and namespace.
					m_deleteFromFolderStateDefinition = DeleteFromFolderStateDefinitionTypeSerializable.Create("DeleteFromFolderStateDefinition", "http://schemas.microsoft.com/exchange/services/2006/types");
					
					m_deleteFromFolderStateDefinition.Write(writer, (DeleteFromFolderStateDefinitionType)value.StateDefinition);
					
				}
				
				if (value.StateDefinition.GetType() == typeof(DeletedOccurrenceStateDefinitionType)) {
					
					m_deletedOccurrenceStateDefinition = DeletedOccurrenceStateDefinitionTypeSerializable.Create("DeletedOccurrenceStateDefinition", "http://schemas.microsoft.com/exchange/services/2006/types");
					
					m_deletedOccurrenceStateDefinition.Write(writer, (DeletedOccurrenceStateDefinitionType)value.StateDefinition);
					
				}
				
				if (value.StateDefinition.GetType() == typeof(LocationBasedStateDefinitionType)) {
					
					m_locationBasedStateDefinition = LocationBasedStateDefinitionTypeSerializable.Create("LocationBasedStateDefinition", "http://schemas.microsoft.com/exchange/services/2006/types");
					
					m_locationBasedStateDefinition.Write(writer, (LocationBasedStateDefinitionType)value.StateDefinition);
					
				}
				
			}
			
		
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes ActionId and ExtensionId as attributes, then an optional ClientExtension child.
	/// </summary>
	internal class SetClientExtensionActionWriter : XmlObjectWriter<SetClientExtensionAction> {
		
		private ClientExtensionXmlWriter m_clientExtension;


		public SetClientExtensionActionWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static SetClientExtensionActionWriter GetWriter(string elementName, string xmlNamespace) {
			
			SetClientExtensionActionWriter serializer;
			
			serializer = XmlWriterCache.Find<SetClientExtensionActionWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new SetClientExtensionActionWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, SetClientExtensionAction value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			
			// Attributes must be written before any child element, because XmlWriter rejects an
			// attribute once element content has started. That is why ActionId and ExtensionId
			// come ahead of the ClientExtension child.
			ValueWriter.Write(writer, value.ActionId, "ActionId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
						
			
			
			
			ValueWriter.Write(writer, value.ExtensionId, "ExtensionId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
						
			
			// A null ClientExtension omits the child element, leaving only the attributes.
			if (value.ClientExtension != null) {
			
				m_clientExtension = ClientExtensionXmlWriter.GetWriter("ClientExtension", "http://schemas.microsoft.com/exchange/services/2006/types");
				m_clientExtension.Write(writer, value.ClientExtension);
			
				
			}
			
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes the user id and the enabled-only flag as attributes, then two optional string lists.
	/// </summary>
	internal class GetClientExtensionUserParametersWriter : XmlObjectWriter<GetClientExtensionUserParameters> {
		

		public GetClientExtensionUserParametersWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static GetClientExtensionUserParametersWriter GetWriter(string elementName, string xmlNamespace) {
			
			GetClientExtensionUserParametersWriter serializer;
			
			serializer = XmlWriterCache.Find<GetClientExtensionUserParametersWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new GetClientExtensionUserParametersWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, GetClientExtensionUserParameters value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			
			// UserId and EnabledOnly are attributes, so they must stay ahead of the
			// UserEnabledExtensions and UserDisabledExtensions child elements. Moving them after a
			// child would make XmlWriter throw.
			ValueWriter.Write(writer, value.UserId, "UserId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
						
			
			// Without the flag check, a false default would be written as an explicit attribute.
			if (value.EnabledOnlySpecified) {
			
				
				ValueWriter.Write(writer, value.EnabledOnly, "EnabledOnly", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
											
			}
			
			
			// A null list omits the wrapper entirely. An empty list still writes an empty
			// UserEnabledExtensions element, which is a different request.
			if (value.UserEnabledExtensions != null) {
			
				// Collection wrappers use the fixed prefix "t" instead of looking it up like the
				// element's own start tag. Output depends on that prefix being bound to the types
				// namespace or being declarable here.
				writer.WriteStartElement("t", "UserEnabledExtensions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(string enabledExtension in value.UserEnabledExtensions) {
					
					// Each entry is written as a String element in the types namespace.
					ValueWriter.Write(writer, enabledExtension, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
										
					
				}
				writer.WriteEndElement();
				
				
			}
			
		
			// Same null-versus-empty rule as the enabled list: null omits the element, and empty
			// writes an empty wrapper.
			if (value.UserDisabledExtensions != null) {
			
				writer.WriteStartElement("t", "UserDisabledExtensions", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(string disabledExtension in value.UserDisabledExtensions) {
					
					ValueWriter.Write(writer, disabledExtension, "String", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
										
					
				}
				writer.WriteEndElement();
				
				
			}
			
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes an optional ConversationId, then SyncState, in that order.
	/// </summary>
	internal class ConversationRequestWriter : XmlObjectWriter<ConversationRequestType> {
		
		private ItemIdXmlWriter m_conversationId;


		public ConversationRequestWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static ConversationRequestWriter GetWriter(string elementName, string xmlNamespace) {
			
			ConversationRequestWriter serializer;
			
			serializer = XmlWriterCache.Find<ConversationRequestWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new ConversationRequestWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, ConversationRequestType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			// The conversation id reuses the item id serializer under the element name
			// ConversationId.
			if (value.ConversationId != null) {
			
				m_conversationId = ItemIdXmlWriter.GetWriter("ConversationId", "http://schemas.microsoft.com/exchange/services/2006/types");
				m_conversationId.Write(writer, value.ConversationId);
			
				
			}
			
			
			ValueWriter.Write(writer, value.SyncState, "SyncState", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
	
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes BaseShape, then an optional list of extended field paths.
	/// </summary>
	internal class PreviewItemResponseShapeWriter : XmlObjectWriter<PreviewItemResponseShapeType> {
		

		private PathToExtendedFieldWriter m_extendedFieldUri;

		public PreviewItemResponseShapeWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static PreviewItemResponseShapeWriter GetWriter(string elementName, string xmlNamespace) {
			
			PreviewItemResponseShapeWriter serializer;
			
			serializer = XmlWriterCache.Find<PreviewItemResponseShapeWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new PreviewItemResponseShapeWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, PreviewItemResponseShapeType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			
			ValueWriter.Write(writer, value.BaseShape, "BaseShape", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
			
			// Null skips AdditionalProperties. An empty list writes an empty wrapper element.
			if (value.AdditionalProperties != null) {
			
				writer.WriteStartElement("t", "AdditionalProperties", "http://schemas.microsoft.com/exchange/services/2006/types");
				// Every entry here is written as ExtendedFieldURI, since the list only holds
				// extended field paths.
				foreach(PathToExtendedField property in value.AdditionalProperties) {
					
					// Create is called once per property, but after the first lookup it returns
					// the same cached instance, so the loop does not allocate a serializer per
					// item.
					m_extendedFieldUri = PathToExtendedFieldWriter.GetWriter("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
					m_extendedFieldUri.Write(writer, property);
					
					
				}
				writer.WriteEndElement();
				
				
			}
			
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Non-generic base for rule operations. It writes only an optional element and has no content.
	/// Write here is not an override, so it is reached only through a direct call on this type.
	/// </summary>
	internal class RuleOperationTypeSerializable : XmlObjectWriter {
		

		public RuleOperationTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static RuleOperationTypeSerializable GetWriter(string elementName, string xmlNamespace) {
			
			RuleOperationTypeSerializable serializer;
			
			serializer = XmlWriterCache.Find<RuleOperationTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new RuleOperationTypeSerializable(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public void Write(XmlWriter writer, RuleOperationType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes the empty rule operation base, then RuleId.
	/// </summary>
	internal class DeleteRuleOperationWriter : XmlObjectWriter<DeleteRuleOperationType> {
		
		private RuleOperationTypeSerializable m_ruleOperationSerializable;


		public DeleteRuleOperationWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
			// Base created with a null element name so that it adds nothing around this element's
			// content.
			m_ruleOperationSerializable = RuleOperationTypeSerializable.GetWriter(null, xmlNamespace); 
			
		}	
			
		public static DeleteRuleOperationWriter GetWriter(string elementName, string xmlNamespace) {
			
			DeleteRuleOperationWriter serializer;
			
			serializer = XmlWriterCache.Find<DeleteRuleOperationWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new DeleteRuleOperationWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, DeleteRuleOperationType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
					
	
			m_ruleOperationSerializable.Write(writer, value);
			
			
			
			ValueWriter.Write(writer, value.RuleId, "RuleId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
	
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes the rule operation base, then the Rule child when present.
	/// </summary>
	internal class SetRuleOperationWriter : XmlObjectWriter<SetRuleOperationType> {
		
		private RuleOperationTypeSerializable m_ruleOperationSerializable;

		private RuleSerializer m_rule;

		public SetRuleOperationWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
			m_ruleOperationSerializable = RuleOperationTypeSerializable.GetWriter(null, xmlNamespace); 
			
		}	
			
		public static SetRuleOperationWriter GetWriter(string elementName, string xmlNamespace) {
			
			SetRuleOperationWriter serializer;
			
			serializer = XmlWriterCache.Find<SetRuleOperationWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new SetRuleOperationWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, SetRuleOperationType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
					
	
			m_ruleOperationSerializable.Write(writer, value);
			
			
			// A null Rule leaves the element with no children.
			if (value.Rule != null) {
			
				m_rule = RuleSerializer.GetInstance("Rule", "http://schemas.microsoft.com/exchange/services/2006/types");
				m_rule.Write(writer, value.Rule);
			
				
			}
			
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
#if REQUEST_SCHEMA_UNCONVERTED
	/// <summary>
	/// Same layout as the set operation: base content first, then the Rule child when present.
	/// </summary>
	internal class UpdateRuleOperationTypeSerializable : TypeSerializerBase<UpdateRuleOperationType> {
		
		private RuleOperationTypeSerializable m_ruleOperationSerializable;

		private RuleTypeSerializable m_rule;

		public UpdateRuleOperationTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
			m_ruleOperationSerializable = RuleOperationTypeSerializable.Create(null, xmlNamespace); 
			
		}	
			
		public static UpdateRuleOperationTypeSerializable Create(string elementName, string xmlNamespace) {
			
			UpdateRuleOperationTypeSerializable serializer;
			
			serializer = TypeSerializerCache.Get<UpdateRuleOperationTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new UpdateRuleOperationTypeSerializable(elementName, xmlNamespace);
				
				TypeSerializerCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Serialize(XmlWriter writer, UpdateRuleOperationType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(NamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
					
	
			m_ruleOperationSerializable.Serialize(writer, value);
			
			
			if (value.Rule != null) {
			
				m_rule = RuleTypeSerializable.Create("Rule", "http://schemas.microsoft.com/exchange/services/2006/types");
				m_rule.Serialize(writer, value.Rule);
			
				
			}
			
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes only the optional element. No fields of GetRulesType are serialized here.
	/// </summary>
	internal class GetRulesTypeSerializable : TypeSerializerBase<GetRulesType> {
		

		public GetRulesTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static GetRulesTypeSerializable Create(string elementName, string xmlNamespace) {
			
			GetRulesTypeSerializable serializer;
			
			serializer = TypeSerializerCache.Get<GetRulesTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new GetRulesTypeSerializable(elementName, xmlNamespace);
				
				TypeSerializerCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Serialize(XmlWriter writer, GetRulesType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(NamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
#endif
	/// <summary>
	/// Writes ActionType, the optional ItemId, then NewReminderTime, in that order.
	/// </summary>
	internal class ReminderItemActionWriter : XmlObjectWriter<ReminderItemActionType> {
		
		private ItemIdXmlWriter m_itemId;


		public ReminderItemActionWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static ReminderItemActionWriter GetWriter(string elementName, string xmlNamespace) {
			
			ReminderItemActionWriter serializer;
			
			serializer = XmlWriterCache.Find<ReminderItemActionWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new ReminderItemActionWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, ReminderItemActionType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			
			ValueWriter.Write(writer, value.ActionType, "ActionType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
			
			if (value.ItemId != null) {
			
				m_itemId = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
				m_itemId.Write(writer, value.ItemId);
			
				
			}
			
			
			ValueWriter.Write(writer, value.NewReminderTime, "NewReminderTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
	
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Each optional value type is written only when its Specified flag is set. That way an unset
	/// number is omitted rather than sent as zero.
	/// </summary>
	internal class SuggestionsViewOptionsWriter : XmlObjectWriter<SuggestionsViewOptionsType> {
		
		private DurationSerializer m_detailedSuggestionsWindow;

		public SuggestionsViewOptionsWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static SuggestionsViewOptionsWriter GetWriter(string elementName, string xmlNamespace) {
			
			SuggestionsViewOptionsWriter serializer;
			
			serializer = XmlWriterCache.Find<SuggestionsViewOptionsWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new SuggestionsViewOptionsWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, SuggestionsViewOptionsType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			// Without this check, an unset threshold would go out as its default value.
			if (value.GoodThresholdSpecified) {
			
				
				ValueWriter.Write(writer, value.GoodThreshold, "GoodThreshold", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
											
			}
			
			
			if (value.MaximumResultsByDaySpecified) {
			
				
				ValueWriter.Write(writer, value.MaximumResultsByDay, "MaximumResultsByDay", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
											
			}
			
			
			if (value.MaximumNonWorkHourResultsByDaySpecified) {
			
				
				ValueWriter.Write(writer, value.MaximumNonWorkHourResultsByDay, "MaximumNonWorkHourResultsByDay", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
											
			}
			
			
			if (value.MeetingDurationInMinutesSpecified) {
			
				
				ValueWriter.Write(writer, value.MeetingDurationInMinutes, "MeetingDurationInMinutes", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
											
			}
			
			
			if (value.MinimumSuggestionQualitySpecified) {
			
				
				ValueWriter.Write(writer, value.MinimumSuggestionQuality, "MinimumSuggestionQuality", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
											
			}
			
			
			// The window is a reference type, so a null check stands in for a Specified flag.
			if (value.DetailedSuggestionsWindow != null) {
			
				m_detailedSuggestionsWindow = DurationSerializer.GetInstance("DetailedSuggestionsWindow", "http://schemas.microsoft.com/exchange/services/2006/types");
				m_detailedSuggestionsWindow.Write(writer, value.DetailedSuggestionsWindow);
			
				
			}
			
			
			if (value.CurrentMeetingTimeSpecified) {
			
				
				ValueWriter.Write(writer, value.CurrentMeetingTime, "CurrentMeetingTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
											
			}
			
			
			
			
			// Written without a Specified check, leaving whatever the value writer does with a
			// null to decide the output.
			ValueWriter.Write(writer, value.GlobalObjectId, "GlobalObjectId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
	
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes the optional TimeWindow, then the merge interval and requested view when flagged.
	/// </summary>
	internal class FreeBusyViewOptionsWriter : XmlObjectWriter<FreeBusyViewOptionsType> {
		
		private DurationSerializer m_timeWindow;

		public FreeBusyViewOptionsWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static FreeBusyViewOptionsWriter GetWriter(string elementName, string xmlNamespace) {
			
			FreeBusyViewOptionsWriter serializer;
			
			serializer = XmlWriterCache.Find<FreeBusyViewOptionsWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new FreeBusyViewOptionsWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, FreeBusyViewOptionsType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			if (value.TimeWindow != null) {
			
				m_timeWindow = DurationSerializer.GetInstance("TimeWindow", "http://schemas.microsoft.com/exchange/services/2006/types");
				m_timeWindow.Write(writer, value.TimeWindow);
			
				
			}
			
			
			// Skipping an unflagged interval keeps a zero default from being sent as a real
			// interval.
			if (value.MergedFreeBusyIntervalInMinutesSpecified) {
			
				
				ValueWriter.Write(writer, value.MergedFreeBusyIntervalInMinutes, "MergedFreeBusyIntervalInMinutes", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
											
			}
			
			
			if (value.RequestedViewSpecified) {
			
				
				ValueWriter.Write(writer, value.RequestedView, "RequestedView", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
											
			}
			
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
#if REQUEST_SCHEMA_UNCONVERTED
	/// <summary>
	/// Writes Name, Address and RoutingType in that fixed order with no presence checks. Empty or
	/// null handling is left to the value writer.
	/// </summary>
	internal class EmailAddressTypeSerializable : TypeSerializerBase<EmailAddressType> {
		

		public EmailAddressTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static EmailAddressTypeSerializable Create(string elementName, string xmlNamespace) {
			
			EmailAddressTypeSerializable serializer;
			
			serializer = TypeSerializerCache.Get<EmailAddressTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new EmailAddressTypeSerializable(elementName, xmlNamespace);
				
				TypeSerializerCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Serialize(XmlWriter writer, EmailAddressType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(NamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			
			ValueWriter.Write(writer, value.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
			
			
			
			ValueWriter.Write(writer, value.Address, "Address", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
			
			
			
			ValueWriter.Write(writer, value.RoutingType, "RoutingType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
	
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes the optional Email child, AttendeeType, and ExcludeConflicts only when flagged.
	/// </summary>
	internal class AttendeeInfoTypeSerializable : TypeSerializerBase<AttendeeInfoType> {
		
		private EmailAddressTypeSerializable m_emailAddress;


		public AttendeeInfoTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static AttendeeInfoTypeSerializable Create(string elementName, string xmlNamespace) {
			
			AttendeeInfoTypeSerializable serializer;
			
			serializer = TypeSerializerCache.Get<AttendeeInfoTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new AttendeeInfoTypeSerializable(elementName, xmlNamespace);
				
				TypeSerializerCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Serialize(XmlWriter writer, AttendeeInfoType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(NamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			// Nested under the element name Email, not EmailAddress.
			if (value.Email != null) {
			
				m_emailAddress = EmailAddressTypeSerializable.Create("Email", "http://schemas.microsoft.com/exchange/services/2006/types");
				m_emailAddress.Serialize(writer, value.Email);
			
				
			}
			
			
			
			ValueWriter.Write(writer, value.AttendeeType, "AttendeeType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
			
			// Unflagged ExcludeConflicts is omitted rather than written as false.
			if (value.ExcludeConflictsSpecified) {
			
				
				ValueWriter.Write(writer, value.ExcludeConflicts, "ExcludeConflicts", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
											
			}
			
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
#endif
	/// <summary>
	/// Writes the subscribe-all attribute, then FolderIds and EventTypes. Unlike the base
	/// subscription serializer, it writes no Watermark.
	/// </summary>
	internal class StreamingSubscriptionRequestWriter : XmlObjectWriter<StreamingSubscriptionRequestType> {
		
		private DistinguishedFolderIdXmlWriter m_distinguishedFolderId;

		private FolderIdXmlWriter m_folderId;

		public StreamingSubscriptionRequestWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static StreamingSubscriptionRequestWriter GetWriter(string elementName, string xmlNamespace) {
			
			StreamingSubscriptionRequestWriter serializer;
			
			serializer = XmlWriterCache.Find<StreamingSubscriptionRequestWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new StreamingSubscriptionRequestWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, StreamingSubscriptionRequestType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			// SubscribeToAllFolders is an attribute and has to be written before FolderIds opens.
			// XmlWriter does not allow attributes after element content.
			if (value.SubscribeToAllFoldersSpecified) {
			
				
				ValueWriter.Write(writer, value.SubscribeToAllFolders, "SubscribeToAllFolders", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
											
			}
			
			
			// Null omits FolderIds. An empty collection writes an empty FolderIds element.
			if (value.FolderIds != null) {
			
				writer.WriteStartElement("t", "FolderIds", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(BaseFolderId folder in value.FolderIds) {
					
					// Type checks use exact equality, not "is", so a subclass of either folder id
					// type matches neither branch and is silently left out of FolderIds.
					if (folder.GetType() == typeof(DistinguishedFolderId))
					{
						// Fetched inside the loop, so the cache is consulted once per matching
						// folder id. The field keeps whichever instance was fetched last.
						m_distinguishedFolderId = DistinguishedFolderIdXmlWriter.GetWriter("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						
						m_distinguishedFolderId.Write(writer, (DistinguishedFolderId)folder);
					}
					
					if (folder.GetType() == typeof(FolderId))
					{
						m_folderId = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						
						m_folderId.Write(writer, (FolderId)folder);
					}
					
				}
				writer.WriteEndElement();
				
				
			}
			
		
			// Each event type is written as an EventType element. A null list omits the wrapper,
			// and an empty one writes it empty.
			if (value.EventTypes != null) {
			
				writer.WriteStartElement("t", "EventTypes", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(NotificationEventTypeType eventType in value.EventTypes) {
					
					
					
					ValueWriter.Write(writer, eventType, "EventType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
										
					
				}
				writer.WriteEndElement();
				
				
			}
			
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Shared content for pull and push subscriptions. Non-generic, with a plain Serialize method,
	/// so it is used only by explicit calls from those serializers.
	/// </summary>
	internal class BaseSubscriptionRequestTypeSerializable : XmlObjectWriter {
		
		private DistinguishedFolderIdXmlWriter m_distinguishedFolderId;

		private FolderIdXmlWriter m_folderId;

		public BaseSubscriptionRequestTypeSerializable(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static BaseSubscriptionRequestTypeSerializable Create(string elementName, string xmlNamespace) {
			
			BaseSubscriptionRequestTypeSerializable serializer;
			
			serializer = XmlWriterCache.Find<BaseSubscriptionRequestTypeSerializable>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new BaseSubscriptionRequestTypeSerializable(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public void Write(XmlWriter writer, SubscriptionRequestBase value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			// This attribute must precede every child element below. When a derived serializer
			// calls this with a null element name, it lands on the derived type's own element, so
			// that caller must not write children before calling.
			if (value.SubscribeToAllFoldersSpecified) {
			
				
				ValueWriter.Write(writer, value.SubscribeToAllFolders, "SubscribeToAllFolders", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
											
			}
			
			
			if (value.FolderIds != null) {
			
				writer.WriteStartElement("t", "FolderIds", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(BaseFolderId folder in value.FolderIds) {
					
					// Type checks use exact equality, so an id whose runtime type derives from
					// DistinguishedFolderId or FolderId is skipped, and FolderIds can come
					// out shorter than the input list.
					if (folder.GetType() == typeof(DistinguishedFolderId))
					{
						m_distinguishedFolderId = DistinguishedFolderIdXmlWriter.GetWriter("DistinguishedFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						
						m_distinguishedFolderId.Write(writer, (DistinguishedFolderId)folder);
					}
					
					if (folder.GetType() == typeof(FolderId))
					{
						m_folderId = FolderIdXmlWriter.GetWriter("FolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
						
						m_folderId.Write(writer, (FolderId)folder);
					}
					
				}
				writer.WriteEndElement();
				
				
			}
			
		
			if (value.EventTypes != null) {
			
				writer.WriteStartElement("t", "EventTypes", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(NotificationEventTypeType eventType in value.EventTypes) {
					
					
					
					ValueWriter.Write(writer, eventType, "EventType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
										
					
				}
				writer.WriteEndElement();
				
				
			}
			
			
			
			// Watermark is written last, after the folder and event lists.
			ValueWriter.Write(writer, value.Watermark, "Watermark", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
	
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes the base subscription content, then Timeout.
	/// </summary>
	internal class PullSubscriptionRequestWriter : XmlObjectWriter<PullSubscriptionRequestType> {
		
		private BaseSubscriptionRequestTypeSerializable m_subscriptionRequest;


		public PullSubscriptionRequestWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
			// Null element name: the base content, including its attribute, is placed directly on
			// this element.
			m_subscriptionRequest = BaseSubscriptionRequestTypeSerializable.Create(null, xmlNamespace); 
			
		}	
			
		public static PullSubscriptionRequestWriter GetWriter(string elementName, string xmlNamespace) {
			
			PullSubscriptionRequestWriter serializer;
			
			serializer = XmlWriterCache.Find<PullSubscriptionRequestWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new PullSubscriptionRequestWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, PullSubscriptionRequestType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
					
	
			// The base part goes first: it writes the SubscribeToAllFolders attribute, which is
			// only legal before any child element such as Timeout.
			m_subscriptionRequest.Write(writer, value);
			
			
			
			ValueWriter.Write(writer, value.Timeout, "Timeout", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
	
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes the base subscription content, then StatusFrequency, URL and CallerData.
	/// </summary>
	internal class PushSubscriptionRequestWriter : XmlObjectWriter<PushSubscriptionRequestType> {
		
		private BaseSubscriptionRequestTypeSerializable m_subscriptionRequest;


		public PushSubscriptionRequestWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
			m_subscriptionRequest = BaseSubscriptionRequestTypeSerializable.Create(null, xmlNamespace); 
			
		}	
			
		public static PushSubscriptionRequestWriter GetWriter(string elementName, string xmlNamespace) {
			
			PushSubscriptionRequestWriter serializer;
			
			serializer = XmlWriterCache.Find<PushSubscriptionRequestWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new PushSubscriptionRequestWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, PushSubscriptionRequestType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
					
	
			// The base call must stay ahead of StatusFrequency, URL and CallerData, because it can
			// emit an attribute onto the open element.
			m_subscriptionRequest.Write(writer, value);
			
			
			
			ValueWriter.Write(writer, value.StatusFrequency, "StatusFrequency", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
			
			
			
			// The element name is "URL" in capitals, not the property name Url.
			ValueWriter.Write(writer, value.Url, "URL", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
			
			
			
			ValueWriter.Write(writer, value.CallerData, "CallerData", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
	
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes Id, TokenType and Scope in that order with no presence checks.
	/// </summary>
	internal class TokenRequestWriter : XmlObjectWriter<TokenRequestType> {
		

		public TokenRequestWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static TokenRequestWriter GetWriter(string elementName, string xmlNamespace) {
			
			TokenRequestWriter serializer;
			
			serializer = XmlWriterCache.Find<TokenRequestWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new TokenRequestWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, TokenRequestType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			
			ValueWriter.Write(writer, value.Id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
			
			
			
			ValueWriter.Write(writer, value.TokenType, "TokenType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
			
			
			
			ValueWriter.Write(writer, value.Scope, "Scope", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
						
	
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
	/// <summary>
	/// Writes three flagged options, then additional properties, choosing each property's element
	/// name from its exact runtime type.
	/// </summary>
	internal class AttachmentShapeWriter : XmlObjectWriter<AttachmentShapeType> {
		
		private PathToIndexedFieldWriter m_indexedFieldUri;

		private BasePathToElementWriter m_path;

		private PathToExtendedFieldWriter m_extendedFieldUri;

		private PathToUnindexedFieldWriter m_fieldUri;

		public AttachmentShapeWriter(string elementName, string xmlNamespace)
					: base(elementName, xmlNamespace) {
			
		}	
			
		public static AttachmentShapeWriter GetWriter(string elementName, string xmlNamespace) {
			
			AttachmentShapeWriter serializer;
			
			serializer = XmlWriterCache.Find<AttachmentShapeWriter>(xmlNamespace + "/" + elementName);
			if (serializer == null) {
				
				serializer = new AttachmentShapeWriter(elementName, xmlNamespace);
				
				XmlWriterCache.Add(serializer);
				
			}
			
			return serializer;
		}
		
		public override void Write(XmlWriter writer, AttachmentShapeType value) {
			
			if (ElementName != null) {
				
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
				
			} 
	
		
			// Each option is emitted only when flagged, so unset bools and enums are not sent with
			// default values.
			if (value.IncludeMimeContentSpecified) {
			
				
				ValueWriter.Write(writer, value.IncludeMimeContent, "IncludeMimeContent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
											
			}
			
			
			if (value.BodyTypeSpecified) {
			
				
				ValueWriter.Write(writer, value.BodyType, "BodyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
											
			}
			
			
			if (value.FilterHtmlContentSpecified) {
			
				
				ValueWriter.Write(writer, value.FilterHtmlContent, "FilterHtmlContent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
											
			}
			
			
			// Null omits AdditionalProperties. An empty list writes an empty wrapper.
			if (value.AdditionalProperties != null) {
			
				writer.WriteStartElement("t", "AdditionalProperties", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach(BasePathToElement property in value.AdditionalProperties) {
					
					// Each branch compares the exact runtime type, so a path type deriving from
					// one of these four writes nothing. Because the checks are independent ifs
					// rather than else-ifs, at most one can match for any object.
					if (property.GetType() == typeof(PathToIndexedField))
					{
						m_indexedFieldUri = PathToIndexedFieldWriter.GetWriter("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
						
						m_indexedFieldUri.Write(writer, (PathToIndexedField)property);
					}
					
					// This branch only matches objects whose runtime type is exactly the base path
					// type, so it never catches subclasses that missed the other branches.
					if (property.GetType() == typeof(BasePathToElement))
					{
						m_path = BasePathToElementWriter.GetWriter("Path", "http://schemas.microsoft.com/exchange/services/2006/types");
						
						// No cast is needed here, since the variable already has the base path
						// type.
						m_path.Write(writer, property);
					}
					
					if (property.GetType() == typeof(PathToExtendedField))
					{
						m_extendedFieldUri = PathToExtendedFieldWriter.GetWriter("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
						
						m_extendedFieldUri.Write(writer, (PathToExtendedField)property);
					}
					
					if (property.GetType() == typeof(PathToUnindexedField))
					{
						m_fieldUri = PathToUnindexedFieldWriter.GetWriter("FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
						
						m_fieldUri.Write(writer, (PathToUnindexedField)property);
					}
					
				}
				writer.WriteEndElement();
				
				
			}
			
				
			if (ElementName != null) {
				
				writer.WriteEndElement();
				
			}
			
		}
	}
}
