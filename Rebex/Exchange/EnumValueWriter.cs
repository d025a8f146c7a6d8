/*
 * Routes a boxed enumeration value to the static Write helper paired with its exact runtime type,
 * passing the same XmlWriter along. Control enters through the single static WriteEnum method,
 * tests the value's type against a fixed chain of enum types one after another, and leaves after
 * the first match makes one delegated call. No state is kept between calls, and nothing here
 * writes XML itself, so any output comes from the chosen helper. A value whose type appears in no
 * branch leads to no call at all.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace Rebex.Exchange
{
	/// <summary>
	/// Holds no fields and no instance members; all work happens in the static method, so
	/// concurrent callers share nothing held by this class.
	/// </summary>
	internal class EnumValueWriter
	{
		/// <summary>
		/// Precondition: value must not be null, because value.GetType() in the first test would
		/// throw NullReferenceException before any branch runs. writer is not checked here and is
		/// handed to the chosen helper unchanged. The method returns void and gives the caller no
		/// sign of whether any branch matched.
		/// </summary>
		public static void WriteEnum(XmlWriter writer, Enum value)
		{
			// Compares Type objects with ==, so only the precise runtime enum type matches. The
			// runtime keeps a single Type instance per loaded type, so identity comparison is a
			// reliable equality test. Example: a boxed ResponseCodeType value yields
			// typeof(ResponseCodeType) here and takes this first branch.
			if (value.GetType() == typeof(ResponseCodeType))
			{
				// The double cast first converts Enum to object (a reference conversion) and then
				// unboxes to the concrete enum. The exact type test just above guarantees the box
				// holds this type, so the unboxing cannot throw InvalidCastException.
				ResponseCodeTypeWriter.Write(writer, (ResponseCodeType)(object)value);
            	// Returning here ends the chain at the first match. Without it the remaining tests
            	// would still run and all fail, since every listed type is distinct, so the result
            	// would be the same but every later comparison would be paid for.
            	return;
			}
			// Each branch calls GetType again, so a value matching the nth branch costs n type
			// lookups and comparisons. For example, a ResponseClassType value costs two, while
			// ExchangeVersionType at the end costs every test in the chain.
			if (value.GetType() == typeof(ResponseClassType))
			{
				ResponseClassTypeWriter.Write(writer, (ResponseClassType)(object)value);
            	return;
			}
			// Branch order affects only how many comparisons run, never which helper is chosen,
			// because no type appears twice. A new enum can therefore be supported by inserting
			// one more branch of the same shape anywhere in the chain.
			if (value.GetType() == typeof(UMMailboxTranscriptionEnabledSetting))
			{
				UMMailboxTranscriptionEnabledSettingWriter.Write(writer, (UMMailboxTranscriptionEnabledSetting)(object)value);
            	return;
			}
			// When adding a branch, the type in the test and the type in the cast must be
			// identical. If they differed, the test would pass but the unboxing would throw
			// InvalidCastException at run time.
			if (value.GetType() == typeof(ClientIntentMeetingInquiryActionType))
			{
				ClientIntentMeetingInquiryActionTypeWriter.Write(writer, (ClientIntentMeetingInquiryActionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ElcFolderType))
			{
				ElcFolderTypeWriter.Write(writer, (ElcFolderType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(RetentionActionType))
			{
				RetentionActionTypeWriter.Write(writer, (RetentionActionType)(object)value);
            	return;
			}
			// Only the type is inspected, never the numeric value. Any value of a listed enum,
			// including a number that has no named member, is forwarded unchanged, and the helper
			// decides what to emit for it.
			if (value.GetType() == typeof(DistinguishedPropertySetType))
			{
				DistinguishedPropertySetTypeWriter.Write(writer, (DistinguishedPropertySetType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MapiPropertyTypeType))
			{
				MapiPropertyTypeTypeWriter.Write(writer, (MapiPropertyTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ExceptionPropertyURIType))
			{
				ExceptionPropertyURITypeWriter.Write(writer, (ExceptionPropertyURIType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DictionaryURIType))
			{
				DictionaryURITypeWriter.Write(writer, (DictionaryURIType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(UnindexedFieldURIType))
			{
				// The helper's name does not follow the type name exactly here (Uri versus URI),
				// and at the next branch BodyTypeWriter serves BodyTypeType. The pairing is fixed
				// by each call, not by a naming rule, so check the call when locating a type's
				// helper.
				UnindexedFieldUriWriter.Write(writer, (UnindexedFieldURIType)(object)value);
            	return;
			}
			// BodyTypeType and BodyTypeResponseType further down are separate types with separate
			// helpers. A value of one never reaches the other's writer, even though the names are
			// close.
			if (value.GetType() == typeof(BodyTypeType))
			{
				BodyTypeWriter.Write(writer, (BodyTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MailboxTypeType))
			{
				MailboxTypeWriter.Write(writer, (MailboxTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DistinguishedFolderIdNameType))
			{
				DistinguishedFolderIdNameWriter.Write(writer, (DistinguishedFolderIdNameType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(LocationSourceType))
			{
				LocationSourceWriter.Write(writer, (LocationSourceType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ClientExtensionProvidedToType))
			{
				ClientExtensionProvidedToWriter.Write(writer, (ClientExtensionProvidedToType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ClientExtensionTypeType))
			{
				ClientExtensionTypeWriter.Write(writer, (ClientExtensionTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ClientExtensionScopeType))
			{
				ClientExtensionScopeWriter.Write(writer, (ClientExtensionScopeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SendPromptType))
			{
				SendPromptWriter.Write(writer, (SendPromptType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SensitivityChoicesType))
			{
				SensitivityChoicesWriter.Write(writer, (SensitivityChoicesType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(LegacyFreeBusyType))
			{
				LegacyFreeBusyWriter.Write(writer, (LegacyFreeBusyType)(object)value);
            	return;
			}
			// Every branch has the same three steps: test the exact type, unbox to that type, and
			// call the paired static Write with the original writer. Nothing is written before the
			// call and nothing after it.
			if (value.GetType() == typeof(CalendarItemTypeType))
			{
				CalendarItemTypeWriter.Write(writer, (CalendarItemTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ResponseTypeType))
			{
				ResponseTypeWriter.Write(writer, (ResponseTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MonthNamesType))
			{
				MonthNamesWriter.Write(writer, (MonthNamesType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DayOfWeekIndexType))
			{
				DayOfWeekIndexWriter.Write(writer, (DayOfWeekIndexType)(object)value);
            	return;
			}
			// DayOfWeekType is a type visible from this namespace and is distinct from
			// System.DayOfWeek. System.DayOfWeek is not among the tested types, so a value of it
			// matches no branch and nothing is written.
			if (value.GetType() == typeof(DayOfWeekType))
			{
				DayOfWeekWriter.Write(writer, (DayOfWeekType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(TransitionTargetKindType))
			{
				TransitionTargetKindWriter.Write(writer, (TransitionTargetKindType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(LobbyBypassType))
			{
				LobbyBypassWriter.Write(writer, (LobbyBypassType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(OnlineMeetingAccessLevelType))
			{
				OnlineMeetingAccessLevelWriter.Write(writer, (OnlineMeetingAccessLevelType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PresentersType))
			{
				PresentersWriter.Write(writer, (PresentersType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(FileAsMappingType))
			{
				FileAsMappingWriter.Write(writer, (FileAsMappingType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(EmailAddressKeyType))
			{
				EmailAddressKeyWriter.Write(writer, (EmailAddressKeyType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PhysicalAddressKeyType))
			{
				PhysicalAddressKeyWriter.Write(writer, (PhysicalAddressKeyType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PhoneNumberKeyType))
			{
				PhoneNumberKeyWriter.Write(writer, (PhoneNumberKeyType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ContactSourceType))
			{
				ContactSourceWriter.Write(writer, (ContactSourceType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ImAddressKeyType))
			{
				ImAddressKeyWriter.Write(writer, (ImAddressKeyType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PhysicalAddressIndexType))
			{
				PhysicalAddressIndexWriter.Write(writer, (PhysicalAddressIndexType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MeetingRequestTypeType))
			{
				MeetingRequestTypeWriter.Write(writer, (MeetingRequestTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(TaskDelegateStateType))
			{
				TaskDelegateStateWriter.Write(writer, (TaskDelegateStateType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(TaskStatusType))
			{
				TaskStatusWriter.Write(writer, (TaskStatusType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ImportanceChoicesType))
			{
				ImportanceChoicesWriter.Write(writer, (ImportanceChoicesType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(FlagStatusType))
			{
				FlagStatusWriter.Write(writer, (FlagStatusType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(EmailPositionType))
			{
				EmailPositionWriter.Write(writer, (EmailPositionType)(object)value);
            	return;
			}
			// A boxed non-null Nullable enum arrives as a box of its underlying enum, so it
			// matches its branch like a plain value. A null Nullable boxes to null and fails at
			// the first GetType call.
			if (value.GetType() == typeof(PredictedMessageActionType))
			{
				PredictedMessageActionWriter.Write(writer, (PredictedMessageActionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PredictedActionReasonType))
			{
				PredictedActionReasonTypeWriter.Write(writer, (PredictedActionReasonType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(IconIndexType))
			{
				IconIndexTypeWriter.Write(writer, (IconIndexType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MemberStatusType))
			{
				MemberStatusTypeWriter.Write(writer, (MemberStatusType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ItemIndexErrorType))
			{
				ItemIndexErrorTypeWriter.Write(writer, (ItemIndexErrorType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(HoldStatusType))
			{
				HoldStatusTypeWriter.Write(writer, (HoldStatusType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MailboxSearchLocationType))
			{
				MailboxSearchLocationTypeWriter.Write(writer, (MailboxSearchLocationType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SearchResultType))
			{
				SearchResultTypeWriter.Write(writer, (SearchResultType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(RuleFieldURIType))
			{
				RuleFieldURITypeWriter.Write(writer, (RuleFieldURIType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(RuleValidationErrorCodeType))
			{
				RuleValidationErrorCodeTypeWriter.Write(writer, (RuleValidationErrorCodeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(FlaggedForActionType))
			{
				FlaggedForActionTypeWriter.Write(writer, (FlaggedForActionType)(object)value);
            	return;
			}
			// ItemsChoiceType, ItemsChoiceType1 through ItemsChoiceType4, and ItemChoiceType are
			// six distinct types, each with its own branch. A value of one never satisfies
			// another's test, despite the similar names.
			if (value.GetType() == typeof(ItemsChoiceType3))
			{
				ItemsChoiceType3Writer.Write(writer, (ItemsChoiceType3)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ItemChoiceType))
			{
				ItemChoiceTypeWriter.Write(writer, (ItemChoiceType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ProtectionRuleActionKindType))
			{
				ProtectionRuleActionKindTypeWriter.Write(writer, (ProtectionRuleActionKindType)(object)value);
            	return;
			}
			// Enum types cannot be inherited from, so the exact == test accepts the same values an
			// is-check would. The identity form additionally rules out accidental matches through
			// base types.
			if (value.GetType() == typeof(ReminderGroupType))
			{
				ReminderGroupTypeWriter.Write(writer, (ReminderGroupType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(UserConfigurationDictionaryObjectTypesType))
			{
				UserConfigurationDictionaryObjectTypesTypeWriter.Write(writer, (UserConfigurationDictionaryObjectTypesType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(InvalidRecipientResponseCodeType))
			{
				InvalidRecipientResponseCodeTypeWriter.Write(writer, (InvalidRecipientResponseCodeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DistinguishedUserType))
			{
				DistinguishedUserTypeWriter.Write(writer, (DistinguishedUserType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DelegateFolderPermissionLevelType))
			{
				DelegateFolderPermissionLevelTypeWriter.Write(writer, (DelegateFolderPermissionLevelType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DeliverMeetingRequestsType))
			{
				DeliverMeetingRequestsTypeWriter.Write(writer, (DeliverMeetingRequestsType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(IdFormatType))
			{
				IdFormatTypeWriter.Write(writer, (IdFormatType)(object)value);
            	return;
			}
			// This is another of the numbered choice types; it follows the same pairing rule as
			// its siblings, and its helper is named with the same numeric suffix.
			if (value.GetType() == typeof(ItemsChoiceType2))
			{
				ItemsChoiceType2Writer.Write(writer, (ItemsChoiceType2)(object)value);
            	return;
			}
			if (value.GetType() == typeof(CalendarPermissionReadAccessType))
			{
				CalendarPermissionReadAccessTypeWriter.Write(writer, (CalendarPermissionReadAccessType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(CalendarPermissionLevelType))
			{
				CalendarPermissionLevelTypeWriter.Write(writer, (CalendarPermissionLevelType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PermissionActionType))
			{
				PermissionActionTypeWriter.Write(writer, (PermissionActionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PermissionReadAccessType))
			{
				PermissionReadAccessTypeWriter.Write(writer, (PermissionReadAccessType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PermissionLevelType))
			{
				PermissionLevelTypeWriter.Write(writer, (PermissionLevelType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ContainmentModeType))
			{
				ContainmentModeTypeWriter.Write(writer, (ContainmentModeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ContainmentComparisonType))
			{
				ContainmentComparisonTypeWriter.Write(writer, (ContainmentComparisonType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SearchFolderTraversalType))
			{
				SearchFolderTraversalTypeWriter.Write(writer, (SearchFolderTraversalType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ItemsChoiceType1))
			{
				ItemsChoiceType1Writer.Write(writer, (ItemsChoiceType1)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ItemsChoiceType))
			{
				ItemsChoiceTypeWriter.Write(writer, (ItemsChoiceType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ConnectionStatusType))
			{
				ConnectionStatusTypeWriter.Write(writer, (ConnectionStatusType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PhoneCallStateType))
			{
				PhoneCallStateTypeWriter.Write(writer, (PhoneCallStateType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ConnectionFailureCauseType))
			{
				ConnectionFailureCauseTypeWriter.Write(writer, (ConnectionFailureCauseType)(object)value);
            	return;
			}
			// Types without a Type suffix, such as MailTipTypes here and OofState below, follow
			// the same exact-match rule as all the others.
			if (value.GetType() == typeof(MailTipTypes))
			{
				MailTipTypesWriter.Write(writer, (MailTipTypes)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ClientAccessTokenTypeType))
			{
				ClientAccessTokenTypeTypeWriter.Write(writer, (ClientAccessTokenTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(FederatedDirectoryGroupTypeType))
			{
				FederatedDirectoryGroupTypeTypeWriter.Write(writer, (FederatedDirectoryGroupTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(OofState))
			{
				OofStateWriter.Write(writer, (OofState)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ExternalAudience))
			{
				ExternalAudienceWriter.Write(writer, (ExternalAudience)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SuggestionQuality))
			{
				SuggestionQualityWriter.Write(writer, (SuggestionQuality)(object)value);
            	return;
			}
			if (value.GetType() == typeof(FreeBusyViewType))
			{
				FreeBusyViewTypeWriter.Write(writer, (FreeBusyViewType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ItemsChoiceType4))
			{
				ItemsChoiceType4Writer.Write(writer, (ItemsChoiceType4)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SetClientExtensionActionIdType))
			{
				SetClientExtensionActionIdTypeWriter.Write(writer, (SetClientExtensionActionIdType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(PreviewItemBaseShapeType))
			{
				PreviewItemBaseShapeTypeWriter.Write(writer, (PreviewItemBaseShapeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ReminderActionType))
			{
				ReminderActionTypeWriter.Write(writer, (ReminderActionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MeetingAttendeeType))
			{
				MeetingAttendeeTypeWriter.Write(writer, (MeetingAttendeeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(NotificationEventTypeType))
			{
				NotificationEventTypeTypeWriter.Write(writer, (NotificationEventTypeType)(object)value);
            	return;
			}
			// The writer reaches the helper unchanged, so any output lands at that XmlWriter's
			// current position. Any element or attribute context around the value must already be
			// open when WriteEnum is called.
			if (value.GetType() == typeof(BodyTypeResponseType))
			{
				BodyTypeResponseTypeWriter.Write(writer, (BodyTypeResponseType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ModernGroupTypeType))
			{
				ModernGroupTypeTypeWriter.Write(writer, (ModernGroupTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DefaultShapeNamesType))
			{
				DefaultShapeNamesTypeWriter.Write(writer, (DefaultShapeNamesType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ConversationActionTypeType))
			{
				ConversationActionTypeTypeWriter.Write(writer, (ConversationActionTypeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DisposalType))
			{
				DisposalTypeWriter.Write(writer, (DisposalType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(RetentionType))
			{
				RetentionTypeWriter.Write(writer, (RetentionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SortDirectionType))
			{
				SortDirectionTypeWriter.Write(writer, (SortDirectionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(AggregateType))
			{
				AggregateTypeWriter.Write(writer, (AggregateType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(StandardGroupByType))
			{
				StandardGroupByTypeWriter.Write(writer, (StandardGroupByType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(IndexBasePointType))
			{
				IndexBasePointTypeWriter.Write(writer, (IndexBasePointType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(CreateActionType))
			{
				CreateActionTypeWriter.Write(writer, (CreateActionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(UMCDRGroupByType))
			{
				UMCDRGroupByTypeWriter.Write(writer, (UMCDRGroupByType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(UMCDRFilterByType))
			{
				UMCDRFilterByTypeWriter.Write(writer, (UMCDRFilterByType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(UserPhotoSizeType))
			{
				UserPhotoSizeTypeWriter.Write(writer, (UserPhotoSizeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(DisableReasonType))
			{
				DisableReasonTypeWriter.Write(writer, (DisableReasonType)(object)value);
            	return;
			}
			// The helper receives an unboxed copy of the value, because enums are value types.
			// Nothing a helper does to its parameter can change the caller's original variable or
			// the box passed in.
			if (value.GetType() == typeof(ConversationNodeSortOrder))
			{
				ConversationNodeSortOrderWriter.Write(writer, (ConversationNodeSortOrder)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SearchPageDirectionType))
			{
				SearchPageDirectionTypeWriter.Write(writer, (SearchPageDirectionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(HoldActionType))
			{
				HoldActionTypeWriter.Write(writer, (HoldActionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SearchItemKindType))
			{
				SearchItemKindTypeWriter.Write(writer, (SearchItemKindType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MessageTrackingReportTemplateType))
			{
				MessageTrackingReportTemplateTypeWriter.Write(writer, (MessageTrackingReportTemplateType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ServiceConfigurationType))
			{
				ServiceConfigurationTypeWriter.Write(writer, (ServiceConfigurationType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(GetRemindersTypeReminderType))
			{
				GetRemindersTypeReminderTypeWriter.Write(writer, (GetRemindersTypeReminderType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(TeamMailboxLifecycleStateType))
			{
				TeamMailboxLifecycleStateTypeWriter.Write(writer, (TeamMailboxLifecycleStateType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(UserConfigurationPropertyType))
			{
				UserConfigurationPropertyTypeWriter.Write(writer, (UserConfigurationPropertyType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SharingDataType))
			{
				SharingDataTypeWriter.Write(writer, (SharingDataType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(SyncFolderItemsScopeType))
			{
				SyncFolderItemsScopeTypeWriter.Write(writer, (SyncFolderItemsScopeType)(object)value);
            	return;
			}
			// Because the chain is linear, enums tested late pay for every earlier comparison.
			// Placing frequently written types nearer the top changes only speed, never output.
			if (value.GetType() == typeof(ResolveNamesSearchScopeType))
			{
				ResolveNamesSearchScopeTypeWriter.Write(writer, (ResolveNamesSearchScopeType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ConversationQueryTraversalType))
			{
				ConversationQueryTraversalTypeWriter.Write(writer, (ConversationQueryTraversalType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ViewFilterType))
			{
				ViewFilterTypeWriter.Write(writer, (ViewFilterType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ItemQueryTraversalType))
			{
				ItemQueryTraversalTypeWriter.Write(writer, (ItemQueryTraversalType)(object)value);
            	return;
			}
			// Long composite names are still matched as single whole types. The test compares Type
			// identity, not names, so renaming a type in its declaration does not break this
			// branch as long as the typeof expression still compiles.
			if (value.GetType() == typeof(CalendarItemCreateOrDeleteOperationType))
			{
				CalendarItemCreateOrDeleteOperationTypeWriter.Write(writer, (CalendarItemCreateOrDeleteOperationType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(AffectedTaskOccurrencesType))
			{
				AffectedTaskOccurrencesTypeWriter.Write(writer, (AffectedTaskOccurrencesType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(ConflictResolutionType))
			{
				ConflictResolutionTypeWriter.Write(writer, (ConflictResolutionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(MessageDispositionType))
			{
				MessageDispositionTypeWriter.Write(writer, (MessageDispositionType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(CalendarItemUpdateOperationType))
			{
				CalendarItemUpdateOperationTypeWriter.Write(writer, (CalendarItemUpdateOperationType)(object)value);
            	return;
			}
			if (value.GetType() == typeof(FolderQueryTraversalType))
			{
				FolderQueryTraversalTypeWriter.Write(writer, (FolderQueryTraversalType)(object)value);
            	return;
			}
			// This is the last test in the chain. If the value's type is not ExchangeVersionType
			// either, the method reaches its end without writing anything and without throwing, so
			// an unlisted enum type passes silently.
			if (value.GetType() == typeof(ExchangeVersionType))
			{
				ExchangeVersionTypeWriter.Write(writer, (ExchangeVersionType)(object)value);
            	return;
			}
		}
	}
}
