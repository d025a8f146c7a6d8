using System;
using System.Web;
using System.Web.Security;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;

namespace Rebex.Exchange
{
	/// <summary>
	/// Routes a boxed enumeration value to the writer method dedicated to its exact enum type. Each
	/// branch pairs one enum type with one writer class, and the pairing is the only thing this
	/// class encodes.
	/// </summary>
	internal class EnumValueWriter
	{
		/// <summary>
		/// The value must not be null: value.GetType() is the first thing evaluated, so a null
		/// argument throws NullReferenceException before any branch is tested. The writer is passed
		/// on untouched and is never checked here. If the runtime type matches none of the listed
		/// enums, the method returns without writing anything and without raising an error. Any new
		/// enum type therefore needs its own branch, or its values are silently dropped from the
		/// stream.
		/// </summary>
		public static void WriteEnum(XmlWriter writer, Enum value)
		{
			// The comparison is on the exact runtime type, not on assignability. Enum types cannot
			// be derived from, so at most one branch can ever match. Reordering the branches
			// changes only how many comparisons run before a hit, not which writer is chosen.
			// Types placed earlier in the chain are reached with fewer comparisons.
			if (value.GetType() == typeof(ResponseCodeType))
			{
				// The cast through object unboxes the Enum reference back to the concrete enum
				// type the writer expects. It cannot fail here because the type test above has
				// already proven the runtime type.
				EHW.D(writer, (ResponseCodeType)(object)value);
            	// Returning right after the call keeps one value from reaching any later branch.
            	// Every branch below follows the same rule, so each value is written at most once.
            	return;
			}
			if (value.GetType() == typeof(ResponseClassType))
			{
				SHW.D(writer, (ResponseClassType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(UMMailboxTranscriptionEnabledSetting))
			{
				VHW.D(writer, (UMMailboxTranscriptionEnabledSetting)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ClientIntentMeetingInquiryActionType))
			{
				ZHW.D(writer, (ClientIntentMeetingInquiryActionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ElcFolderType))
			{
				HHW.D(writer, (ElcFolderType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(RetentionActionType))
			{
				PHW.D(writer, (RetentionActionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DistinguishedPropertySetType))
			{
				IHW.D(writer, (DistinguishedPropertySetType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MapiPropertyTypeType))
			{
				BHW.D(writer, (MapiPropertyTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ExceptionPropertyURIType))
			{
				FHW.D(writer, (ExceptionPropertyURIType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DictionaryURIType))
			{
				XHW.D(writer, (DictionaryURIType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(UnindexedFieldURIType))
			{
				MHW.D(writer, (UnindexedFieldURIType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(BodyTypeType))
			{
				DPW.D(writer, (BodyTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MailboxTypeType))
			{
				CPW.D(writer, (MailboxTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DistinguishedFolderIdNameType))
			{
				WPW.D(writer, (DistinguishedFolderIdNameType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(LocationSourceType))
			{
				YPW.D(writer, (LocationSourceType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ClientExtensionProvidedToType))
			{
				OPW.D(writer, (ClientExtensionProvidedToType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ClientExtensionTypeType))
			{
				APW.D(writer, (ClientExtensionTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ClientExtensionScopeType))
			{
				TPW.D(writer, (ClientExtensionScopeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SendPromptType))
			{
				JPW.D(writer, (SendPromptType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SensitivityChoicesType))
			{
				RPW.D(writer, (SensitivityChoicesType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(LegacyFreeBusyType))
			{
				QPW.D(writer, (LegacyFreeBusyType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(CalendarItemTypeType))
			{
				KPW.D(writer, (CalendarItemTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ResponseTypeType))
			{
				UPW.D(writer, (ResponseTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MonthNamesType))
			{
				GPW.D(writer, (MonthNamesType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DayOfWeekIndexType))
			{
				LPW.D(writer, (DayOfWeekIndexType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DayOfWeekType))
			{
				NPW.D(writer, (DayOfWeekType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(TransitionTargetKindType))
			{
				EPW.D(writer, (TransitionTargetKindType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(LobbyBypassType))
			{
				SPW.D(writer, (LobbyBypassType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(OnlineMeetingAccessLevelType))
			{
				VPW.D(writer, (OnlineMeetingAccessLevelType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PresentersType))
			{
				ZPW.D(writer, (PresentersType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(FileAsMappingType))
			{
				HPW.D(writer, (FileAsMappingType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(EmailAddressKeyType))
			{
				PPW.D(writer, (EmailAddressKeyType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PhysicalAddressKeyType))
			{
				IPW.D(writer, (PhysicalAddressKeyType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PhoneNumberKeyType))
			{
				BPW.D(writer, (PhoneNumberKeyType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ContactSourceType))
			{
				FPW.D(writer, (ContactSourceType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ImAddressKeyType))
			{
				XPW.D(writer, (ImAddressKeyType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PhysicalAddressIndexType))
			{
				MPW.D(writer, (PhysicalAddressIndexType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MeetingRequestTypeType))
			{
				DIW.D(writer, (MeetingRequestTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(TaskDelegateStateType))
			{
				CIW.D(writer, (TaskDelegateStateType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(TaskStatusType))
			{
				WIW.D(writer, (TaskStatusType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ImportanceChoicesType))
			{
				YIW.D(writer, (ImportanceChoicesType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(FlagStatusType))
			{
				OIW.D(writer, (FlagStatusType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(EmailPositionType))
			{
				AIW.D(writer, (EmailPositionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PredictedMessageActionType))
			{
				TIW.D(writer, (PredictedMessageActionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PredictedActionReasonType))
			{
				JIW.D(writer, (PredictedActionReasonType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(IconIndexType))
			{
				RIW.D(writer, (IconIndexType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MemberStatusType))
			{
				QIW.D(writer, (MemberStatusType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ItemIndexErrorType))
			{
				KIW.D(writer, (ItemIndexErrorType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(HoldStatusType))
			{
				UIW.D(writer, (HoldStatusType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MailboxSearchLocationType))
			{
				GIW.D(writer, (MailboxSearchLocationType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SearchResultType))
			{
				LIW.D(writer, (SearchResultType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(RuleFieldURIType))
			{
				NIW.D(writer, (RuleFieldURIType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(RuleValidationErrorCodeType))
			{
				EIW.D(writer, (RuleValidationErrorCodeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(FlaggedForActionType))
			{
				SIW.D(writer, (FlaggedForActionType)(object)value);
            	return;
			}
			// ItemsChoiceType, ItemsChoiceType1, ItemsChoiceType2, ItemsChoiceType3 and
			// ItemsChoiceType4 are separate types, each with its own branch and writer. Because
			// matching is by exact type, a value of one of them is never handled by another's
			// writer, even though the names differ only by the suffix.
			if (value.GetType() == typeof(ItemsChoiceType3))
			{
				VIW.D(writer, (ItemsChoiceType3)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ItemChoiceType))
			{
				ZIW.D(writer, (ItemChoiceType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ProtectionRuleActionKindType))
			{
				HIW.D(writer, (ProtectionRuleActionKindType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ReminderGroupType))
			{
				PIW.D(writer, (ReminderGroupType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(UserConfigurationDictionaryObjectTypesType))
			{
				IIW.D(writer, (UserConfigurationDictionaryObjectTypesType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(InvalidRecipientResponseCodeType))
			{
				BIW.D(writer, (InvalidRecipientResponseCodeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DistinguishedUserType))
			{
				FIW.D(writer, (DistinguishedUserType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DelegateFolderPermissionLevelType))
			{
				XIW.D(writer, (DelegateFolderPermissionLevelType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DeliverMeetingRequestsType))
			{
				MIW.D(writer, (DeliverMeetingRequestsType)(object)value);
            	return;
			}
			// IdFormatType has its own writer just like the rest. Two enums with similar member
			// names are still told apart only by their type, never by their numeric or textual
			// value.
			if (value.GetType() == typeof(IdFormatType))
			{
				DBW.D(writer, (IdFormatType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ItemsChoiceType2))
			{
				CBW.D(writer, (ItemsChoiceType2)(object)value);
            	return;
			}
			if (value.GetType() == typeof(CalendarPermissionReadAccessType))
			{
				WBW.D(writer, (CalendarPermissionReadAccessType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(CalendarPermissionLevelType))
			{
				YBW.D(writer, (CalendarPermissionLevelType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PermissionActionType))
			{
				OBW.D(writer, (PermissionActionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PermissionReadAccessType))
			{
				ABW.D(writer, (PermissionReadAccessType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PermissionLevelType))
			{
				TBW.D(writer, (PermissionLevelType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ContainmentModeType))
			{
				JBW.D(writer, (ContainmentModeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ContainmentComparisonType))
			{
				RBW.D(writer, (ContainmentComparisonType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SearchFolderTraversalType))
			{
				QBW.D(writer, (SearchFolderTraversalType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ItemsChoiceType1))
			{
				KBW.D(writer, (ItemsChoiceType1)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ItemsChoiceType))
			{
				UBW.D(writer, (ItemsChoiceType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ConnectionStatusType))
			{
				GBW.D(writer, (ConnectionStatusType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PhoneCallStateType))
			{
				LBW.D(writer, (PhoneCallStateType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ConnectionFailureCauseType))
			{
				NBW.D(writer, (ConnectionFailureCauseType)(object)value);
            	return;
			}
			// MailTipTypes is dispatched like any other enum. A combined flags value of this type
			// still reaches exactly one call, and all of its bits are handed to that single
			// writer.
			if (value.GetType() == typeof(MailTipTypes))
			{
				EBW.D(writer, (MailTipTypes)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ClientAccessTokenTypeType))
			{
				SBW.D(writer, (ClientAccessTokenTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(FederatedDirectoryGroupTypeType))
			{
				VBW.D(writer, (FederatedDirectoryGroupTypeType)(object)value);
            	return;
			}
			// OofState, ExternalAudience and SuggestionQuality have no common suffix, but they are
			// matched exactly like the others. The naming pattern plays no part in the dispatch.
			if (value.GetType() == typeof(OofState))
			{
				ZBW.D(writer, (OofState)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ExternalAudience))
			{
				HBW.D(writer, (ExternalAudience)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SuggestionQuality))
			{
				PBW.D(writer, (SuggestionQuality)(object)value);
            	return;
			}
			if (value.GetType() == typeof(FreeBusyViewType))
			{
				IBW.D(writer, (FreeBusyViewType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ItemsChoiceType4))
			{
				BBW.D(writer, (ItemsChoiceType4)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SetClientExtensionActionIdType))
			{
				FBW.D(writer, (SetClientExtensionActionIdType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PreviewItemBaseShapeType))
			{
				XBW.D(writer, (PreviewItemBaseShapeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ReminderActionType))
			{
				MBW.D(writer, (ReminderActionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MeetingAttendeeType))
			{
				DFW.D(writer, (MeetingAttendeeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(NotificationEventTypeType))
			{
				CFW.D(writer, (NotificationEventTypeType)(object)value);
            	return;
			}
			// BodyTypeResponseType and BodyTypeType are distinct types with distinct writers. A
			// value of one is never written through the other's writer, even where their members
			// might line up.
			if (value.GetType() == typeof(BodyTypeResponseType))
			{
				WFW.D(writer, (BodyTypeResponseType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ModernGroupTypeType))
			{
				YFW.D(writer, (ModernGroupTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DefaultShapeNamesType))
			{
				OFW.D(writer, (DefaultShapeNamesType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ConversationActionTypeType))
			{
				AFW.D(writer, (ConversationActionTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DisposalType))
			{
				TFW.D(writer, (DisposalType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(RetentionType))
			{
				JFW.D(writer, (RetentionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SortDirectionType))
			{
				RFW.D(writer, (SortDirectionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(AggregateType))
			{
				QFW.D(writer, (AggregateType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(StandardGroupByType))
			{
				KFW.D(writer, (StandardGroupByType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(IndexBasePointType))
			{
				UFW.D(writer, (IndexBasePointType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(CreateActionType))
			{
				GFW.D(writer, (CreateActionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(UMCDRGroupByType))
			{
				LFW.D(writer, (UMCDRGroupByType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(UMCDRFilterByType))
			{
				NFW.D(writer, (UMCDRFilterByType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(UserPhotoSizeType))
			{
				EFW.D(writer, (UserPhotoSizeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DisableReasonType))
			{
				SFW.D(writer, (DisableReasonType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ConversationNodeSortOrder))
			{
				VFW.D(writer, (ConversationNodeSortOrder)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SearchPageDirectionType))
			{
				ZFW.D(writer, (SearchPageDirectionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(HoldActionType))
			{
				HFW.D(writer, (HoldActionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SearchItemKindType))
			{
				PFW.D(writer, (SearchItemKindType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MessageTrackingReportTemplateType))
			{
				IFW.D(writer, (MessageTrackingReportTemplateType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ServiceConfigurationType))
			{
				BFW.D(writer, (ServiceConfigurationType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(GetRemindersTypeReminderType))
			{
				FFW.D(writer, (GetRemindersTypeReminderType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(TeamMailboxLifecycleStateType))
			{
				XFW.D(writer, (TeamMailboxLifecycleStateType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(UserConfigurationPropertyType))
			{
				MFW.D(writer, (UserConfigurationPropertyType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SharingDataType))
			{
				DXW.D(writer, (SharingDataType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SyncFolderItemsScopeType))
			{
				CXW.D(writer, (SyncFolderItemsScopeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ResolveNamesSearchScopeType))
			{
				WXW.D(writer, (ResolveNamesSearchScopeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ConversationQueryTraversalType))
			{
				YXW.D(writer, (ConversationQueryTraversalType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ViewFilterType))
			{
				OXW.D(writer, (ViewFilterType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ItemQueryTraversalType))
			{
				AXW.D(writer, (ItemQueryTraversalType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(CalendarItemCreateOrDeleteOperationType))
			{
				TXW.D(writer, (CalendarItemCreateOrDeleteOperationType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(AffectedTaskOccurrencesType))
			{
				JXW.D(writer, (AffectedTaskOccurrencesType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ConflictResolutionType))
			{
				RXW.D(writer, (ConflictResolutionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MessageDispositionType))
			{
				QXW.D(writer, (MessageDispositionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(CalendarItemUpdateOperationType))
			{
				KXW.D(writer, (CalendarItemUpdateOperationType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(FolderQueryTraversalType))
			{
				UXW.D(writer, (FolderQueryTraversalType)(object)value);
            	return;
			}
			// This is the last branch. A value of any type not tested above falls out of the
			// method here, leaving the XmlWriter exactly as it was on entry.
			if (value.GetType() == typeof(ExchangeVersionType))
			{
				GXW.D(writer, (ExchangeVersionType)(object)value);
            	return;
			}
		}
	}
}
