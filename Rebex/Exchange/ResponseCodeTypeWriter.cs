/*
 * Turns a ResponseCodeType enum value into its text form and writes that text through an XmlWriter
 * as the value of whatever node the caller has open. The one static Write method keeps no state
 * and runs a single switch. Each listed member maps to a fixed string literal that is passed to
 * XmlWriter.WriteValue. Any value without a case falls to the default branch, which throws
 * ArgumentOutOfRangeException without writing anything. Only the value is written, so the caller
 * opens and closes the surrounding element or attribute and decides where the code appears in the
 * document.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// The class has no fields. Write is static, so callers reach it through the class name and
	/// never create an instance. No state survives between calls, so two calls can only interfere
	/// with each other when they share the same XmlWriter instance.
	/// </summary>
	internal class ResponseCodeTypeWriter
	{
		/// <summary>
		/// The caller must leave the writer ready for text content, for example right after
		/// WriteStartElement or WriteStartAttribute, because this method writes no tags of its own.
		/// A matched member produces exactly one WriteValue call with its literal. An unmatched
		/// value writes nothing and throws. Exceptions raised by the writer itself, such as
		/// InvalidOperationException when it is in a state that refuses text, pass through
		/// unchanged. Example: WriteStartAttribute("code"), then Write(w,
		/// ResponseCodeType.ErrorFolderNotFound), then WriteEndAttribute gives
		/// code="ErrorFolderNotFound".
		/// </summary>
		public static void Write(XmlWriter writer, ResponseCodeType value)
		{
			// The switch compares the enum's underlying integer against each case label. A value
			// made by casting an arbitrary number, such as (ResponseCodeType)9999, therefore
			// reaches a case only if 9999 equals some member's value. C# rejects duplicate case
			// labels, so no two members that share one underlying value can both appear below. The
			// order of the cases has no effect on which branch runs.
			switch (value)
			{
				// The success code takes no special path; it is written as plain text like every
				// error code. Example: after WriteStartElement("ResponseCode"), the call Write(w,
				// ResponseCodeType.NoError) followed by WriteEndElement yields an element whose
				// only content is the text NoError.
				case ResponseCodeType.NoError: { writer.WriteValue("NoError"); break; }
				// Each literal is fixed at compile time rather than taken from value.ToString().
				// Renaming an enum member therefore leaves the written text unchanged until the
				// string here is edited too. A member added to the enum without a matching case
				// here goes to the default branch and throws instead of being written.
				case ResponseCodeType.ErrorAccessDenied: { writer.WriteValue("ErrorAccessDenied"); break; }
				case ResponseCodeType.ErrorAccessModeSpecified: { writer.WriteValue("ErrorAccessModeSpecified"); break; }
				case ResponseCodeType.ErrorAccountDisabled: { writer.WriteValue("ErrorAccountDisabled"); break; }
				case ResponseCodeType.ErrorAddDelegatesFailed: { writer.WriteValue("ErrorAddDelegatesFailed"); break; }
				case ResponseCodeType.ErrorAddressSpaceNotFound: { writer.WriteValue("ErrorAddressSpaceNotFound"); break; }
				// WriteValue does not change letter case, so the output keeps every capital run in
				// the literal, such as the AD in ErrorADOperation. Any change to the casing of a
				// literal changes the text written to the document.
				case ResponseCodeType.ErrorADOperation: { writer.WriteValue("ErrorADOperation"); break; }
				case ResponseCodeType.ErrorADSessionFilter: { writer.WriteValue("ErrorADSessionFilter"); break; }
				case ResponseCodeType.ErrorADUnavailable: { writer.WriteValue("ErrorADUnavailable"); break; }
				// The cases are mostly alphabetical but not strictly: ErrorAutoDiscoverFailed
				// comes before ErrorAffectedTaskOccurrencesRequired. Search by name rather than by
				// position when looking for a member. A new case can go anywhere in the switch
				// with the same result.
				case ResponseCodeType.ErrorAutoDiscoverFailed: { writer.WriteValue("ErrorAutoDiscoverFailed"); break; }
				case ResponseCodeType.ErrorAffectedTaskOccurrencesRequired: { writer.WriteValue("ErrorAffectedTaskOccurrencesRequired"); break; }
				case ResponseCodeType.ErrorAttachmentNestLevelLimitExceeded: { writer.WriteValue("ErrorAttachmentNestLevelLimitExceeded"); break; }
				case ResponseCodeType.ErrorAttachmentSizeLimitExceeded: { writer.WriteValue("ErrorAttachmentSizeLimitExceeded"); break; }
				// Every literal is an identifier-like run of letters with no ampersand, angle
				// bracket or quote. WriteValue therefore has nothing to escape, and the characters
				// that reach the output are exactly the characters of the literal.
				case ResponseCodeType.ErrorArchiveFolderPathCreation: { writer.WriteValue("ErrorArchiveFolderPathCreation"); break; }
				case ResponseCodeType.ErrorArchiveMailboxNotEnabled: { writer.WriteValue("ErrorArchiveMailboxNotEnabled"); break; }
				case ResponseCodeType.ErrorArchiveMailboxServiceDiscoveryFailed: { writer.WriteValue("ErrorArchiveMailboxServiceDiscoveryFailed"); break; }
				case ResponseCodeType.ErrorAvailabilityConfigNotFound: { writer.WriteValue("ErrorAvailabilityConfigNotFound"); break; }
				case ResponseCodeType.ErrorBatchProcessingStopped: { writer.WriteValue("ErrorBatchProcessingStopped"); break; }
				// The calendar codes from here on are separate members, each with its own case and
				// literal. No two members share a branch, so editing one string affects only that
				// one member's output.
				case ResponseCodeType.ErrorCalendarCannotMoveOrCopyOccurrence: { writer.WriteValue("ErrorCalendarCannotMoveOrCopyOccurrence"); break; }
				case ResponseCodeType.ErrorCalendarCannotUpdateDeletedItem: { writer.WriteValue("ErrorCalendarCannotUpdateDeletedItem"); break; }
				case ResponseCodeType.ErrorCalendarCannotUseIdForOccurrenceId: { writer.WriteValue("ErrorCalendarCannotUseIdForOccurrenceId"); break; }
				case ResponseCodeType.ErrorCalendarCannotUseIdForRecurringMasterId: { writer.WriteValue("ErrorCalendarCannotUseIdForRecurringMasterId"); break; }
				case ResponseCodeType.ErrorCalendarDurationIsTooLong: { writer.WriteValue("ErrorCalendarDurationIsTooLong"); break; }
				case ResponseCodeType.ErrorCalendarEndDateIsEarlierThanStartDate: { writer.WriteValue("ErrorCalendarEndDateIsEarlierThanStartDate"); break; }
				case ResponseCodeType.ErrorCalendarFolderIsInvalidForCalendarView: { writer.WriteValue("ErrorCalendarFolderIsInvalidForCalendarView"); break; }
				case ResponseCodeType.ErrorCalendarInvalidAttributeValue: { writer.WriteValue("ErrorCalendarInvalidAttributeValue"); break; }
				case ResponseCodeType.ErrorCalendarInvalidDayForTimeChangePattern: { writer.WriteValue("ErrorCalendarInvalidDayForTimeChangePattern"); break; }
				case ResponseCodeType.ErrorCalendarInvalidDayForWeeklyRecurrence: { writer.WriteValue("ErrorCalendarInvalidDayForWeeklyRecurrence"); break; }
				case ResponseCodeType.ErrorCalendarInvalidPropertyState: { writer.WriteValue("ErrorCalendarInvalidPropertyState"); break; }
				case ResponseCodeType.ErrorCalendarInvalidPropertyValue: { writer.WriteValue("ErrorCalendarInvalidPropertyValue"); break; }
				case ResponseCodeType.ErrorCalendarInvalidRecurrence: { writer.WriteValue("ErrorCalendarInvalidRecurrence"); break; }
				case ResponseCodeType.ErrorCalendarInvalidTimeZone: { writer.WriteValue("ErrorCalendarInvalidTimeZone"); break; }
				// The ForAccept, ForDecline, ForRemove and ForTentative variants under
				// IsCancelled, IsDelegated and IsOrganizer each have their own case. A new variant
				// added to the enum needs its own case here as well, or it reaches the default
				// branch.
				case ResponseCodeType.ErrorCalendarIsCancelledForAccept: { writer.WriteValue("ErrorCalendarIsCancelledForAccept"); break; }
				case ResponseCodeType.ErrorCalendarIsCancelledForDecline: { writer.WriteValue("ErrorCalendarIsCancelledForDecline"); break; }
				case ResponseCodeType.ErrorCalendarIsCancelledForRemove: { writer.WriteValue("ErrorCalendarIsCancelledForRemove"); break; }
				case ResponseCodeType.ErrorCalendarIsCancelledForTentative: { writer.WriteValue("ErrorCalendarIsCancelledForTentative"); break; }
				case ResponseCodeType.ErrorCalendarIsDelegatedForAccept: { writer.WriteValue("ErrorCalendarIsDelegatedForAccept"); break; }
				case ResponseCodeType.ErrorCalendarIsDelegatedForDecline: { writer.WriteValue("ErrorCalendarIsDelegatedForDecline"); break; }
				case ResponseCodeType.ErrorCalendarIsDelegatedForRemove: { writer.WriteValue("ErrorCalendarIsDelegatedForRemove"); break; }
				case ResponseCodeType.ErrorCalendarIsDelegatedForTentative: { writer.WriteValue("ErrorCalendarIsDelegatedForTentative"); break; }
				case ResponseCodeType.ErrorCalendarIsNotOrganizer: { writer.WriteValue("ErrorCalendarIsNotOrganizer"); break; }
				case ResponseCodeType.ErrorCalendarIsOrganizerForAccept: { writer.WriteValue("ErrorCalendarIsOrganizerForAccept"); break; }
				case ResponseCodeType.ErrorCalendarIsOrganizerForDecline: { writer.WriteValue("ErrorCalendarIsOrganizerForDecline"); break; }
				case ResponseCodeType.ErrorCalendarIsOrganizerForRemove: { writer.WriteValue("ErrorCalendarIsOrganizerForRemove"); break; }
				case ResponseCodeType.ErrorCalendarIsOrganizerForTentative: { writer.WriteValue("ErrorCalendarIsOrganizerForTentative"); break; }
				// Long literals such as this one are written in full. WriteValue adds no
				// truncation or wrapping, so the output length equals the literal's length.
				case ResponseCodeType.ErrorCalendarOccurrenceIndexIsOutOfRecurrenceRange: { writer.WriteValue("ErrorCalendarOccurrenceIndexIsOutOfRecurrenceRange"); break; }
				case ResponseCodeType.ErrorCalendarOccurrenceIsDeletedFromRecurrence: { writer.WriteValue("ErrorCalendarOccurrenceIsDeletedFromRecurrence"); break; }
				case ResponseCodeType.ErrorCalendarOutOfRange: { writer.WriteValue("ErrorCalendarOutOfRange"); break; }
				case ResponseCodeType.ErrorCalendarMeetingRequestIsOutOfDate: { writer.WriteValue("ErrorCalendarMeetingRequestIsOutOfDate"); break; }
				case ResponseCodeType.ErrorCalendarViewRangeTooBig: { writer.WriteValue("ErrorCalendarViewRangeTooBig"); break; }
				case ResponseCodeType.ErrorCallerIsInvalidADAccount: { writer.WriteValue("ErrorCallerIsInvalidADAccount"); break; }
				// The word Exception at the end of this member name has no effect on behavior:
				// this case writes the text and returns like the others and throws nothing.
				case ResponseCodeType.ErrorCannotArchiveCalendarContactTaskFolderException: { writer.WriteValue("ErrorCannotArchiveCalendarContactTaskFolderException"); break; }
				case ResponseCodeType.ErrorCannotArchiveItemsInPublicFolders: { writer.WriteValue("ErrorCannotArchiveItemsInPublicFolders"); break; }
				case ResponseCodeType.ErrorCannotArchiveItemsInArchiveMailbox: { writer.WriteValue("ErrorCannotArchiveItemsInArchiveMailbox"); break; }
				// The CannotCreate...InNonXFolder cases differ only in the middle of the name.
				// Each is still a distinct literal, so copying one line to add another requires
				// changing both the enum member and the string.
				case ResponseCodeType.ErrorCannotCreateCalendarItemInNonCalendarFolder: { writer.WriteValue("ErrorCannotCreateCalendarItemInNonCalendarFolder"); break; }
				case ResponseCodeType.ErrorCannotCreateContactInNonContactFolder: { writer.WriteValue("ErrorCannotCreateContactInNonContactFolder"); break; }
				case ResponseCodeType.ErrorCannotCreatePostItemInNonMailFolder: { writer.WriteValue("ErrorCannotCreatePostItemInNonMailFolder"); break; }
				case ResponseCodeType.ErrorCannotCreateTaskInNonTaskFolder: { writer.WriteValue("ErrorCannotCreateTaskInNonTaskFolder"); break; }
				case ResponseCodeType.ErrorCannotDeleteObject: { writer.WriteValue("ErrorCannotDeleteObject"); break; }
				case ResponseCodeType.ErrorCannotDisableMandatoryExtension: { writer.WriteValue("ErrorCannotDisableMandatoryExtension"); break; }
				case ResponseCodeType.ErrorCannotGetSourceFolderPath: { writer.WriteValue("ErrorCannotGetSourceFolderPath"); break; }
				case ResponseCodeType.ErrorCannotGetExternalEcpUrl: { writer.WriteValue("ErrorCannotGetExternalEcpUrl"); break; }
				case ResponseCodeType.ErrorCannotOpenFileAttachment: { writer.WriteValue("ErrorCannotOpenFileAttachment"); break; }
				case ResponseCodeType.ErrorCannotDeleteTaskOccurrence: { writer.WriteValue("ErrorCannotDeleteTaskOccurrence"); break; }
				case ResponseCodeType.ErrorCannotEmptyFolder: { writer.WriteValue("ErrorCannotEmptyFolder"); break; }
				case ResponseCodeType.ErrorCannotSetCalendarPermissionOnNonCalendarFolder: { writer.WriteValue("ErrorCannotSetCalendarPermissionOnNonCalendarFolder"); break; }
				case ResponseCodeType.ErrorCannotSetNonCalendarPermissionOnCalendarFolder: { writer.WriteValue("ErrorCannotSetNonCalendarPermissionOnCalendarFolder"); break; }
				case ResponseCodeType.ErrorCannotSetPermissionUnknownEntries: { writer.WriteValue("ErrorCannotSetPermissionUnknownEntries"); break; }
				case ResponseCodeType.ErrorCannotSpecifySearchFolderAsSourceFolder: { writer.WriteValue("ErrorCannotSpecifySearchFolderAsSourceFolder"); break; }
				case ResponseCodeType.ErrorCannotUseFolderIdForItemId: { writer.WriteValue("ErrorCannotUseFolderIdForItemId"); break; }
				case ResponseCodeType.ErrorCannotUseItemIdForFolderId: { writer.WriteValue("ErrorCannotUseItemIdForFolderId"); break; }
				// ErrorChangeKeyRequired is a prefix of the next literal,
				// ErrorChangeKeyRequiredForWriteOperations. Because each case writes its whole
				// literal, the two outputs differ even though one begins with the other.
				case ResponseCodeType.ErrorChangeKeyRequired: { writer.WriteValue("ErrorChangeKeyRequired"); break; }
				case ResponseCodeType.ErrorChangeKeyRequiredForWriteOperations: { writer.WriteValue("ErrorChangeKeyRequiredForWriteOperations"); break; }
				// Each case body sits in braces that only open a scope. Nothing is declared inside
				// them, so they do not change what runs. They would matter only if a case declared
				// a local variable whose name clashes with one in another case.
				case ResponseCodeType.ErrorClientDisconnected: { writer.WriteValue("ErrorClientDisconnected"); break; }
				case ResponseCodeType.ErrorClientIntentInvalidStateDefinition: { writer.WriteValue("ErrorClientIntentInvalidStateDefinition"); break; }
				case ResponseCodeType.ErrorClientIntentNotFound: { writer.WriteValue("ErrorClientIntentNotFound"); break; }
				case ResponseCodeType.ErrorConnectionFailed: { writer.WriteValue("ErrorConnectionFailed"); break; }
				case ResponseCodeType.ErrorContainsFilterWrongType: { writer.WriteValue("ErrorContainsFilterWrongType"); break; }
				case ResponseCodeType.ErrorContentConversionFailed: { writer.WriteValue("ErrorContentConversionFailed"); break; }
				case ResponseCodeType.ErrorContentIndexingNotEnabled: { writer.WriteValue("ErrorContentIndexingNotEnabled"); break; }
				case ResponseCodeType.ErrorCorruptData: { writer.WriteValue("ErrorCorruptData"); break; }
				case ResponseCodeType.ErrorCreateItemAccessDenied: { writer.WriteValue("ErrorCreateItemAccessDenied"); break; }
				case ResponseCodeType.ErrorCreateManagedFolderPartialCompletion: { writer.WriteValue("ErrorCreateManagedFolderPartialCompletion"); break; }
				case ResponseCodeType.ErrorCreateSubfolderAccessDenied: { writer.WriteValue("ErrorCreateSubfolderAccessDenied"); break; }
				case ResponseCodeType.ErrorCrossMailboxMoveCopy: { writer.WriteValue("ErrorCrossMailboxMoveCopy"); break; }
				case ResponseCodeType.ErrorCrossSiteRequest: { writer.WriteValue("ErrorCrossSiteRequest"); break; }
				case ResponseCodeType.ErrorDataSizeLimitExceeded: { writer.WriteValue("ErrorDataSizeLimitExceeded"); break; }
				case ResponseCodeType.ErrorDataSourceOperation: { writer.WriteValue("ErrorDataSourceOperation"); break; }
				// The ErrorDelegate family runs through here. Each member writes its full
				// name-like text, and nothing in this method relates one delegate code to another.
				case ResponseCodeType.ErrorDelegateAlreadyExists: { writer.WriteValue("ErrorDelegateAlreadyExists"); break; }
				case ResponseCodeType.ErrorDelegateCannotAddOwner: { writer.WriteValue("ErrorDelegateCannotAddOwner"); break; }
				case ResponseCodeType.ErrorDelegateMissingConfiguration: { writer.WriteValue("ErrorDelegateMissingConfiguration"); break; }
				case ResponseCodeType.ErrorDelegateNoUser: { writer.WriteValue("ErrorDelegateNoUser"); break; }
				case ResponseCodeType.ErrorDelegateValidationFailed: { writer.WriteValue("ErrorDelegateValidationFailed"); break; }
				case ResponseCodeType.ErrorDeleteDistinguishedFolder: { writer.WriteValue("ErrorDeleteDistinguishedFolder"); break; }
				case ResponseCodeType.ErrorDeleteItemsFailed: { writer.WriteValue("ErrorDeleteItemsFailed"); break; }
				case ResponseCodeType.ErrorDeleteUnifiedMessagingPromptFailed: { writer.WriteValue("ErrorDeleteUnifiedMessagingPromptFailed"); break; }
				case ResponseCodeType.ErrorDistinguishedUserNotSupported: { writer.WriteValue("ErrorDistinguishedUserNotSupported"); break; }
				case ResponseCodeType.ErrorDistributionListMemberNotExist: { writer.WriteValue("ErrorDistributionListMemberNotExist"); break; }
				// Two literals that start with ErrorDuplicate can be told apart only by their full
				// text. No partial or shortened form is ever written.
				case ResponseCodeType.ErrorDuplicateInputFolderNames: { writer.WriteValue("ErrorDuplicateInputFolderNames"); break; }
				case ResponseCodeType.ErrorDuplicateUserIdsSpecified: { writer.WriteValue("ErrorDuplicateUserIdsSpecified"); break; }
				case ResponseCodeType.ErrorEmailAddressMismatch: { writer.WriteValue("ErrorEmailAddressMismatch"); break; }
				case ResponseCodeType.ErrorEventNotFound: { writer.WriteValue("ErrorEventNotFound"); break; }
				case ResponseCodeType.ErrorExceededConnectionCount: { writer.WriteValue("ErrorExceededConnectionCount"); break; }
				case ResponseCodeType.ErrorExceededSubscriptionCount: { writer.WriteValue("ErrorExceededSubscriptionCount"); break; }
				case ResponseCodeType.ErrorExceededFindCountLimit: { writer.WriteValue("ErrorExceededFindCountLimit"); break; }
				case ResponseCodeType.ErrorExpiredSubscription: { writer.WriteValue("ErrorExpiredSubscription"); break; }
				case ResponseCodeType.ErrorExtensionNotFound: { writer.WriteValue("ErrorExtensionNotFound"); break; }
				// ErrorFolderSave, ErrorFolderSaveFailed and ErrorFolderSavePropertyError below
				// all share a prefix. Each remains a separate case, so changing the text of one
				// leaves the others as they are.
				case ResponseCodeType.ErrorFolderCorrupt: { writer.WriteValue("ErrorFolderCorrupt"); break; }
				case ResponseCodeType.ErrorFolderNotFound: { writer.WriteValue("ErrorFolderNotFound"); break; }
				// The literal here is copied exactly as it stands, and WriteValue writes it
				// unchanged. Any edit to its spelling changes the output for this member.
				case ResponseCodeType.ErrorFolderPropertRequestFailed: { writer.WriteValue("ErrorFolderPropertRequestFailed"); break; }
				case ResponseCodeType.ErrorFolderSave: { writer.WriteValue("ErrorFolderSave"); break; }
				case ResponseCodeType.ErrorFolderSaveFailed: { writer.WriteValue("ErrorFolderSaveFailed"); break; }
				case ResponseCodeType.ErrorFolderSavePropertyError: { writer.WriteValue("ErrorFolderSavePropertyError"); break; }
				case ResponseCodeType.ErrorFolderExists: { writer.WriteValue("ErrorFolderExists"); break; }
				case ResponseCodeType.ErrorFreeBusyGenerationFailed: { writer.WriteValue("ErrorFreeBusyGenerationFailed"); break; }
				case ResponseCodeType.ErrorGetServerSecurityDescriptorFailed: { writer.WriteValue("ErrorGetServerSecurityDescriptorFailed"); break; }
				// The Im-prefixed members in this area are written with the lowercase m exactly as
				// in the literal, for example ErrorImGroupLimitReached.
				case ResponseCodeType.ErrorImContactLimitReached: { writer.WriteValue("ErrorImContactLimitReached"); break; }
				case ResponseCodeType.ErrorImGroupDisplayNameAlreadyExists: { writer.WriteValue("ErrorImGroupDisplayNameAlreadyExists"); break; }
				case ResponseCodeType.ErrorImGroupLimitReached: { writer.WriteValue("ErrorImGroupLimitReached"); break; }
				case ResponseCodeType.ErrorImpersonateUserDenied: { writer.WriteValue("ErrorImpersonateUserDenied"); break; }
				case ResponseCodeType.ErrorImpersonationDenied: { writer.WriteValue("ErrorImpersonationDenied"); break; }
				case ResponseCodeType.ErrorImpersonationFailed: { writer.WriteValue("ErrorImpersonationFailed"); break; }
				case ResponseCodeType.ErrorIncorrectSchemaVersion: { writer.WriteValue("ErrorIncorrectSchemaVersion"); break; }
				case ResponseCodeType.ErrorIncorrectUpdatePropertyCount: { writer.WriteValue("ErrorIncorrectUpdatePropertyCount"); break; }
				case ResponseCodeType.ErrorIndividualMailboxLimitReached: { writer.WriteValue("ErrorIndividualMailboxLimitReached"); break; }
				case ResponseCodeType.ErrorInsufficientResources: { writer.WriteValue("ErrorInsufficientResources"); break; }
				// ErrorInternalServerError and ErrorInternalServerTransientError are distinct
				// members with distinct texts. This method treats every code the same way and
				// attaches no retry or severity meaning to any of them.
				case ResponseCodeType.ErrorInternalServerError: { writer.WriteValue("ErrorInternalServerError"); break; }
				case ResponseCodeType.ErrorInternalServerTransientError: { writer.WriteValue("ErrorInternalServerTransientError"); break; }
				// The long run of ErrorInvalid cases starts here. Each one maps one member to one
				// literal, so the number of WriteValue paths grows by exactly one per case.
				case ResponseCodeType.ErrorInvalidAccessLevel: { writer.WriteValue("ErrorInvalidAccessLevel"); break; }
				case ResponseCodeType.ErrorInvalidArgument: { writer.WriteValue("ErrorInvalidArgument"); break; }
				case ResponseCodeType.ErrorInvalidAttachmentId: { writer.WriteValue("ErrorInvalidAttachmentId"); break; }
				case ResponseCodeType.ErrorInvalidAttachmentSubfilter: { writer.WriteValue("ErrorInvalidAttachmentSubfilter"); break; }
				case ResponseCodeType.ErrorInvalidAttachmentSubfilterTextFilter: { writer.WriteValue("ErrorInvalidAttachmentSubfilterTextFilter"); break; }
				case ResponseCodeType.ErrorInvalidAuthorizationContext: { writer.WriteValue("ErrorInvalidAuthorizationContext"); break; }
				case ResponseCodeType.ErrorInvalidChangeKey: { writer.WriteValue("ErrorInvalidChangeKey"); break; }
				case ResponseCodeType.ErrorInvalidClientSecurityContext: { writer.WriteValue("ErrorInvalidClientSecurityContext"); break; }
				case ResponseCodeType.ErrorInvalidCompleteDate: { writer.WriteValue("ErrorInvalidCompleteDate"); break; }
				case ResponseCodeType.ErrorInvalidContactEmailAddress: { writer.WriteValue("ErrorInvalidContactEmailAddress"); break; }
				case ResponseCodeType.ErrorInvalidContactEmailIndex: { writer.WriteValue("ErrorInvalidContactEmailIndex"); break; }
				case ResponseCodeType.ErrorInvalidCrossForestCredentials: { writer.WriteValue("ErrorInvalidCrossForestCredentials"); break; }
				case ResponseCodeType.ErrorInvalidDelegatePermission: { writer.WriteValue("ErrorInvalidDelegatePermission"); break; }
				case ResponseCodeType.ErrorInvalidDelegateUserId: { writer.WriteValue("ErrorInvalidDelegateUserId"); break; }
				case ResponseCodeType.ErrorInvalidExcludesRestriction: { writer.WriteValue("ErrorInvalidExcludesRestriction"); break; }
				case ResponseCodeType.ErrorInvalidExpressionTypeForSubFilter: { writer.WriteValue("ErrorInvalidExpressionTypeForSubFilter"); break; }
				case ResponseCodeType.ErrorInvalidExtendedProperty: { writer.WriteValue("ErrorInvalidExtendedProperty"); break; }
				case ResponseCodeType.ErrorInvalidExtendedPropertyValue: { writer.WriteValue("ErrorInvalidExtendedPropertyValue"); break; }
				case ResponseCodeType.ErrorInvalidFolderId: { writer.WriteValue("ErrorInvalidFolderId"); break; }
				case ResponseCodeType.ErrorInvalidFolderTypeForOperation: { writer.WriteValue("ErrorInvalidFolderTypeForOperation"); break; }
				case ResponseCodeType.ErrorInvalidFractionalPagingParameters: { writer.WriteValue("ErrorInvalidFractionalPagingParameters"); break; }
				case ResponseCodeType.ErrorInvalidFreeBusyViewType: { writer.WriteValue("ErrorInvalidFreeBusyViewType"); break; }
				// The ErrorInvalidId family continues down to ErrorInvalidIdXml. Each of these
				// writes only the code text; no id value or detail is emitted by this method.
				case ResponseCodeType.ErrorInvalidId: { writer.WriteValue("ErrorInvalidId"); break; }
				case ResponseCodeType.ErrorInvalidIdEmpty: { writer.WriteValue("ErrorInvalidIdEmpty"); break; }
				case ResponseCodeType.ErrorInvalidIdMalformed: { writer.WriteValue("ErrorInvalidIdMalformed"); break; }
				case ResponseCodeType.ErrorInvalidIdMalformedEwsLegacyIdFormat: { writer.WriteValue("ErrorInvalidIdMalformedEwsLegacyIdFormat"); break; }
				case ResponseCodeType.ErrorInvalidIdMonikerTooLong: { writer.WriteValue("ErrorInvalidIdMonikerTooLong"); break; }
				case ResponseCodeType.ErrorInvalidIdNotAnItemAttachmentId: { writer.WriteValue("ErrorInvalidIdNotAnItemAttachmentId"); break; }
				case ResponseCodeType.ErrorInvalidIdReturnedByResolveNames: { writer.WriteValue("ErrorInvalidIdReturnedByResolveNames"); break; }
				case ResponseCodeType.ErrorInvalidIdStoreObjectIdTooLong: { writer.WriteValue("ErrorInvalidIdStoreObjectIdTooLong"); break; }
				case ResponseCodeType.ErrorInvalidIdTooManyAttachmentLevels: { writer.WriteValue("ErrorInvalidIdTooManyAttachmentLevels"); break; }
				case ResponseCodeType.ErrorInvalidIdXml: { writer.WriteValue("ErrorInvalidIdXml"); break; }
				case ResponseCodeType.ErrorInvalidImContactId: { writer.WriteValue("ErrorInvalidImContactId"); break; }
				case ResponseCodeType.ErrorInvalidImDistributionGroupSmtpAddress: { writer.WriteValue("ErrorInvalidImDistributionGroupSmtpAddress"); break; }
				case ResponseCodeType.ErrorInvalidImGroupId: { writer.WriteValue("ErrorInvalidImGroupId"); break; }
				case ResponseCodeType.ErrorInvalidIndexedPagingParameters: { writer.WriteValue("ErrorInvalidIndexedPagingParameters"); break; }
				case ResponseCodeType.ErrorInvalidInternetHeaderChildNodes: { writer.WriteValue("ErrorInvalidInternetHeaderChildNodes"); break; }
				// The ErrorInvalidItemForOperation family has one case per operation suffix, from
				// ArchiveItem to Tentative. Its order here is not alphabetical:
				// CreateItemAttachment comes before CreateItem.
				case ResponseCodeType.ErrorInvalidItemForOperationArchiveItem: { writer.WriteValue("ErrorInvalidItemForOperationArchiveItem"); break; }
				case ResponseCodeType.ErrorInvalidItemForOperationCreateItemAttachment: { writer.WriteValue("ErrorInvalidItemForOperationCreateItemAttachment"); break; }
				case ResponseCodeType.ErrorInvalidItemForOperationCreateItem: { writer.WriteValue("ErrorInvalidItemForOperationCreateItem"); break; }
				case ResponseCodeType.ErrorInvalidItemForOperationAcceptItem: { writer.WriteValue("ErrorInvalidItemForOperationAcceptItem"); break; }
				case ResponseCodeType.ErrorInvalidItemForOperationDeclineItem: { writer.WriteValue("ErrorInvalidItemForOperationDeclineItem"); break; }
				case ResponseCodeType.ErrorInvalidItemForOperationCancelItem: { writer.WriteValue("ErrorInvalidItemForOperationCancelItem"); break; }
				case ResponseCodeType.ErrorInvalidItemForOperationExpandDL: { writer.WriteValue("ErrorInvalidItemForOperationExpandDL"); break; }
				case ResponseCodeType.ErrorInvalidItemForOperationRemoveItem: { writer.WriteValue("ErrorInvalidItemForOperationRemoveItem"); break; }
				case ResponseCodeType.ErrorInvalidItemForOperationSendItem: { writer.WriteValue("ErrorInvalidItemForOperationSendItem"); break; }
				case ResponseCodeType.ErrorInvalidItemForOperationTentative: { writer.WriteValue("ErrorInvalidItemForOperationTentative"); break; }
				case ResponseCodeType.ErrorInvalidLogonType: { writer.WriteValue("ErrorInvalidLogonType"); break; }
				case ResponseCodeType.ErrorInvalidMailbox: { writer.WriteValue("ErrorInvalidMailbox"); break; }
				case ResponseCodeType.ErrorInvalidManagedFolderProperty: { writer.WriteValue("ErrorInvalidManagedFolderProperty"); break; }
				case ResponseCodeType.ErrorInvalidManagedFolderQuota: { writer.WriteValue("ErrorInvalidManagedFolderQuota"); break; }
				case ResponseCodeType.ErrorInvalidManagedFolderSize: { writer.WriteValue("ErrorInvalidManagedFolderSize"); break; }
				case ResponseCodeType.ErrorInvalidMergedFreeBusyInterval: { writer.WriteValue("ErrorInvalidMergedFreeBusyInterval"); break; }
				case ResponseCodeType.ErrorInvalidNameForNameResolution: { writer.WriteValue("ErrorInvalidNameForNameResolution"); break; }
				case ResponseCodeType.ErrorInvalidOperation: { writer.WriteValue("ErrorInvalidOperation"); break; }
				case ResponseCodeType.ErrorInvalidNetworkServiceContext: { writer.WriteValue("ErrorInvalidNetworkServiceContext"); break; }
				case ResponseCodeType.ErrorInvalidOofParameter: { writer.WriteValue("ErrorInvalidOofParameter"); break; }
				case ResponseCodeType.ErrorInvalidPagingMaxRows: { writer.WriteValue("ErrorInvalidPagingMaxRows"); break; }
				case ResponseCodeType.ErrorInvalidParentFolder: { writer.WriteValue("ErrorInvalidParentFolder"); break; }
				case ResponseCodeType.ErrorInvalidPercentCompleteValue: { writer.WriteValue("ErrorInvalidPercentCompleteValue"); break; }
				case ResponseCodeType.ErrorInvalidPermissionSettings: { writer.WriteValue("ErrorInvalidPermissionSettings"); break; }
				case ResponseCodeType.ErrorInvalidPhoneCallId: { writer.WriteValue("ErrorInvalidPhoneCallId"); break; }
				case ResponseCodeType.ErrorInvalidPhoneNumber: { writer.WriteValue("ErrorInvalidPhoneNumber"); break; }
				// ErrorInvalidUserInfo sits between the Phone and Property cases rather than in
				// alphabetical order. The output does not depend on where a case is placed.
				case ResponseCodeType.ErrorInvalidUserInfo: { writer.WriteValue("ErrorInvalidUserInfo"); break; }
				case ResponseCodeType.ErrorInvalidPropertyAppend: { writer.WriteValue("ErrorInvalidPropertyAppend"); break; }
				case ResponseCodeType.ErrorInvalidPropertyDelete: { writer.WriteValue("ErrorInvalidPropertyDelete"); break; }
				case ResponseCodeType.ErrorInvalidPropertyForExists: { writer.WriteValue("ErrorInvalidPropertyForExists"); break; }
				case ResponseCodeType.ErrorInvalidPropertyForOperation: { writer.WriteValue("ErrorInvalidPropertyForOperation"); break; }
				case ResponseCodeType.ErrorInvalidPropertyRequest: { writer.WriteValue("ErrorInvalidPropertyRequest"); break; }
				case ResponseCodeType.ErrorInvalidPropertySet: { writer.WriteValue("ErrorInvalidPropertySet"); break; }
				case ResponseCodeType.ErrorInvalidPropertyUpdateSentMessage: { writer.WriteValue("ErrorInvalidPropertyUpdateSentMessage"); break; }
				case ResponseCodeType.ErrorInvalidProxySecurityContext: { writer.WriteValue("ErrorInvalidProxySecurityContext"); break; }
				case ResponseCodeType.ErrorInvalidPullSubscriptionId: { writer.WriteValue("ErrorInvalidPullSubscriptionId"); break; }
				case ResponseCodeType.ErrorInvalidPushSubscriptionUrl: { writer.WriteValue("ErrorInvalidPushSubscriptionUrl"); break; }
				case ResponseCodeType.ErrorInvalidRecipients: { writer.WriteValue("ErrorInvalidRecipients"); break; }
				case ResponseCodeType.ErrorInvalidRecipientSubfilter: { writer.WriteValue("ErrorInvalidRecipientSubfilter"); break; }
				case ResponseCodeType.ErrorInvalidRecipientSubfilterComparison: { writer.WriteValue("ErrorInvalidRecipientSubfilterComparison"); break; }
				case ResponseCodeType.ErrorInvalidRecipientSubfilterOrder: { writer.WriteValue("ErrorInvalidRecipientSubfilterOrder"); break; }
				case ResponseCodeType.ErrorInvalidRecipientSubfilterTextFilter: { writer.WriteValue("ErrorInvalidRecipientSubfilterTextFilter"); break; }
				case ResponseCodeType.ErrorInvalidReferenceItem: { writer.WriteValue("ErrorInvalidReferenceItem"); break; }
				case ResponseCodeType.ErrorInvalidRequest: { writer.WriteValue("ErrorInvalidRequest"); break; }
				case ResponseCodeType.ErrorInvalidRestriction: { writer.WriteValue("ErrorInvalidRestriction"); break; }
				case ResponseCodeType.ErrorInvalidRetentionTagTypeMismatch: { writer.WriteValue("ErrorInvalidRetentionTagTypeMismatch"); break; }
				case ResponseCodeType.ErrorInvalidRetentionTagInvisible: { writer.WriteValue("ErrorInvalidRetentionTagInvisible"); break; }
				case ResponseCodeType.ErrorInvalidRetentionTagInheritance: { writer.WriteValue("ErrorInvalidRetentionTagInheritance"); break; }
				case ResponseCodeType.ErrorInvalidRetentionTagIdGuid: { writer.WriteValue("ErrorInvalidRetentionTagIdGuid"); break; }
				case ResponseCodeType.ErrorInvalidRoutingType: { writer.WriteValue("ErrorInvalidRoutingType"); break; }
				case ResponseCodeType.ErrorInvalidScheduledOofDuration: { writer.WriteValue("ErrorInvalidScheduledOofDuration"); break; }
				case ResponseCodeType.ErrorInvalidSchemaVersionForMailboxVersion: { writer.WriteValue("ErrorInvalidSchemaVersionForMailboxVersion"); break; }
				case ResponseCodeType.ErrorInvalidSecurityDescriptor: { writer.WriteValue("ErrorInvalidSecurityDescriptor"); break; }
				case ResponseCodeType.ErrorInvalidSendItemSaveSettings: { writer.WriteValue("ErrorInvalidSendItemSaveSettings"); break; }
				case ResponseCodeType.ErrorInvalidSerializedAccessToken: { writer.WriteValue("ErrorInvalidSerializedAccessToken"); break; }
				case ResponseCodeType.ErrorInvalidServerVersion: { writer.WriteValue("ErrorInvalidServerVersion"); break; }
				case ResponseCodeType.ErrorInvalidSid: { writer.WriteValue("ErrorInvalidSid"); break; }
				// The capitals in SIP are kept as written. The output text for this member is
				// ErrorInvalidSIPUri, with no normalization of the acronym.
				case ResponseCodeType.ErrorInvalidSIPUri: { writer.WriteValue("ErrorInvalidSIPUri"); break; }
				case ResponseCodeType.ErrorInvalidSmtpAddress: { writer.WriteValue("ErrorInvalidSmtpAddress"); break; }
				case ResponseCodeType.ErrorInvalidSubfilterType: { writer.WriteValue("ErrorInvalidSubfilterType"); break; }
				case ResponseCodeType.ErrorInvalidSubfilterTypeNotAttendeeType: { writer.WriteValue("ErrorInvalidSubfilterTypeNotAttendeeType"); break; }
				case ResponseCodeType.ErrorInvalidSubfilterTypeNotRecipientType: { writer.WriteValue("ErrorInvalidSubfilterTypeNotRecipientType"); break; }
				case ResponseCodeType.ErrorInvalidSubscription: { writer.WriteValue("ErrorInvalidSubscription"); break; }
				case ResponseCodeType.ErrorInvalidSubscriptionRequest: { writer.WriteValue("ErrorInvalidSubscriptionRequest"); break; }
				case ResponseCodeType.ErrorInvalidSyncStateData: { writer.WriteValue("ErrorInvalidSyncStateData"); break; }
				case ResponseCodeType.ErrorInvalidTimeInterval: { writer.WriteValue("ErrorInvalidTimeInterval"); break; }
				case ResponseCodeType.ErrorInvalidUserOofSettings: { writer.WriteValue("ErrorInvalidUserOofSettings"); break; }
				case ResponseCodeType.ErrorInvalidUserPrincipalName: { writer.WriteValue("ErrorInvalidUserPrincipalName"); break; }
				// ErrorInvalidUserSid and ErrorInvalidUserSidMissingUPN below are separate cases.
				// The second is not built by adding a suffix to the first at runtime; both are
				// whole literals.
				case ResponseCodeType.ErrorInvalidUserSid: { writer.WriteValue("ErrorInvalidUserSid"); break; }
				case ResponseCodeType.ErrorInvalidUserSidMissingUPN: { writer.WriteValue("ErrorInvalidUserSidMissingUPN"); break; }
				case ResponseCodeType.ErrorInvalidValueForProperty: { writer.WriteValue("ErrorInvalidValueForProperty"); break; }
				case ResponseCodeType.ErrorInvalidWatermark: { writer.WriteValue("ErrorInvalidWatermark"); break; }
				case ResponseCodeType.ErrorIPGatewayNotFound: { writer.WriteValue("ErrorIPGatewayNotFound"); break; }
				case ResponseCodeType.ErrorIrresolvableConflict: { writer.WriteValue("ErrorIrresolvableConflict"); break; }
				case ResponseCodeType.ErrorItemCorrupt: { writer.WriteValue("ErrorItemCorrupt"); break; }
				// Two calls inside the same element write adjacent text with no separator.
				// Example: Write(w, NoError) followed by Write(w, ErrorItemNotFound) yields
				// NoErrorErrorItemNotFound. A caller that needs a list must add its own delimiter
				// or write separate elements.
				case ResponseCodeType.ErrorItemNotFound: { writer.WriteValue("ErrorItemNotFound"); break; }
				case ResponseCodeType.ErrorItemPropertyRequestFailed: { writer.WriteValue("ErrorItemPropertyRequestFailed"); break; }
				// ErrorItemSave and ErrorItemSavePropertyError work like the folder save pair
				// above: they share a prefix but have separate cases and full, separate literals.
				case ResponseCodeType.ErrorItemSave: { writer.WriteValue("ErrorItemSave"); break; }
				case ResponseCodeType.ErrorItemSavePropertyError: { writer.WriteValue("ErrorItemSavePropertyError"); break; }
				case ResponseCodeType.ErrorLegacyMailboxFreeBusyViewTypeNotMerged: { writer.WriteValue("ErrorLegacyMailboxFreeBusyViewTypeNotMerged"); break; }
				case ResponseCodeType.ErrorLocalServerObjectNotFound: { writer.WriteValue("ErrorLocalServerObjectNotFound"); break; }
				case ResponseCodeType.ErrorLogonAsNetworkServiceFailed: { writer.WriteValue("ErrorLogonAsNetworkServiceFailed"); break; }
				// The ErrorMailbox cases here are independent of one another.
				// ErrorMailboxFailover, found much further down, follows the same
				// one-member-one-literal rule despite its distant position.
				case ResponseCodeType.ErrorMailboxConfiguration: { writer.WriteValue("ErrorMailboxConfiguration"); break; }
				case ResponseCodeType.ErrorMailboxDataArrayEmpty: { writer.WriteValue("ErrorMailboxDataArrayEmpty"); break; }
				case ResponseCodeType.ErrorMailboxDataArrayTooBig: { writer.WriteValue("ErrorMailboxDataArrayTooBig"); break; }
				case ResponseCodeType.ErrorMailboxHoldNotFound: { writer.WriteValue("ErrorMailboxHoldNotFound"); break; }
				case ResponseCodeType.ErrorMailboxLogonFailed: { writer.WriteValue("ErrorMailboxLogonFailed"); break; }
				case ResponseCodeType.ErrorMailboxMoveInProgress: { writer.WriteValue("ErrorMailboxMoveInProgress"); break; }
				case ResponseCodeType.ErrorMailboxStoreUnavailable: { writer.WriteValue("ErrorMailboxStoreUnavailable"); break; }
				case ResponseCodeType.ErrorMailRecipientNotFound: { writer.WriteValue("ErrorMailRecipientNotFound"); break; }
				case ResponseCodeType.ErrorMailTipsDisabled: { writer.WriteValue("ErrorMailTipsDisabled"); break; }
				case ResponseCodeType.ErrorManagedFolderAlreadyExists: { writer.WriteValue("ErrorManagedFolderAlreadyExists"); break; }
				case ResponseCodeType.ErrorManagedFolderNotFound: { writer.WriteValue("ErrorManagedFolderNotFound"); break; }
				case ResponseCodeType.ErrorManagedFoldersRootFailure: { writer.WriteValue("ErrorManagedFoldersRootFailure"); break; }
				case ResponseCodeType.ErrorMeetingSuggestionGenerationFailed: { writer.WriteValue("ErrorMeetingSuggestionGenerationFailed"); break; }
				case ResponseCodeType.ErrorMessageDispositionRequired: { writer.WriteValue("ErrorMessageDispositionRequired"); break; }
				case ResponseCodeType.ErrorMessageSizeExceeded: { writer.WriteValue("ErrorMessageSizeExceeded"); break; }
				case ResponseCodeType.ErrorMimeContentConversionFailed: { writer.WriteValue("ErrorMimeContentConversionFailed"); break; }
				case ResponseCodeType.ErrorMimeContentInvalid: { writer.WriteValue("ErrorMimeContentInvalid"); break; }
				// Base64 in this member name is only part of the literal. No encoding is applied:
				// WriteValue(string) writes the text as is, not as base64 data.
				case ResponseCodeType.ErrorMimeContentInvalidBase64String: { writer.WriteValue("ErrorMimeContentInvalidBase64String"); break; }
				case ResponseCodeType.ErrorMissingArgument: { writer.WriteValue("ErrorMissingArgument"); break; }
				case ResponseCodeType.ErrorMissingEmailAddress: { writer.WriteValue("ErrorMissingEmailAddress"); break; }
				case ResponseCodeType.ErrorMissingEmailAddressForManagedFolder: { writer.WriteValue("ErrorMissingEmailAddressForManagedFolder"); break; }
				case ResponseCodeType.ErrorMissingInformationEmailAddress: { writer.WriteValue("ErrorMissingInformationEmailAddress"); break; }
				case ResponseCodeType.ErrorMissingInformationReferenceItemId: { writer.WriteValue("ErrorMissingInformationReferenceItemId"); break; }
				case ResponseCodeType.ErrorMissingItemForCreateItemAttachment: { writer.WriteValue("ErrorMissingItemForCreateItemAttachment"); break; }
				case ResponseCodeType.ErrorMissingManagedFolderId: { writer.WriteValue("ErrorMissingManagedFolderId"); break; }
				case ResponseCodeType.ErrorMissingRecipients: { writer.WriteValue("ErrorMissingRecipients"); break; }
				case ResponseCodeType.ErrorMissingUserIdInformation: { writer.WriteValue("ErrorMissingUserIdInformation"); break; }
				case ResponseCodeType.ErrorMoreThanOneAccessModeSpecified: { writer.WriteValue("ErrorMoreThanOneAccessModeSpecified"); break; }
				case ResponseCodeType.ErrorMoveCopyFailed: { writer.WriteValue("ErrorMoveCopyFailed"); break; }
				case ResponseCodeType.ErrorMoveDistinguishedFolder: { writer.WriteValue("ErrorMoveDistinguishedFolder"); break; }
				case ResponseCodeType.ErrorMultiLegacyMailboxAccess: { writer.WriteValue("ErrorMultiLegacyMailboxAccess"); break; }
				case ResponseCodeType.ErrorNameResolutionMultipleResults: { writer.WriteValue("ErrorNameResolutionMultipleResults"); break; }
				case ResponseCodeType.ErrorNameResolutionNoMailbox: { writer.WriteValue("ErrorNameResolutionNoMailbox"); break; }
				case ResponseCodeType.ErrorNameResolutionNoResults: { writer.WriteValue("ErrorNameResolutionNoResults"); break; }
				// CAS and SSL stay in capitals in this and the next few literals, such as
				// ErrorNoDestinationCASDueToSSLRequirements, and are written character for
				// character.
				case ResponseCodeType.ErrorNoApplicableProxyCASServersAvailable: { writer.WriteValue("ErrorNoApplicableProxyCASServersAvailable"); break; }
				case ResponseCodeType.ErrorNoCalendar: { writer.WriteValue("ErrorNoCalendar"); break; }
				case ResponseCodeType.ErrorNoDestinationCASDueToKerberosRequirements: { writer.WriteValue("ErrorNoDestinationCASDueToKerberosRequirements"); break; }
				case ResponseCodeType.ErrorNoDestinationCASDueToSSLRequirements: { writer.WriteValue("ErrorNoDestinationCASDueToSSLRequirements"); break; }
				case ResponseCodeType.ErrorNoDestinationCASDueToVersionMismatch: { writer.WriteValue("ErrorNoDestinationCASDueToVersionMismatch"); break; }
				case ResponseCodeType.ErrorNoFolderClassOverride: { writer.WriteValue("ErrorNoFolderClassOverride"); break; }
				case ResponseCodeType.ErrorNoFreeBusyAccess: { writer.WriteValue("ErrorNoFreeBusyAccess"); break; }
				case ResponseCodeType.ErrorNonExistentMailbox: { writer.WriteValue("ErrorNonExistentMailbox"); break; }
				case ResponseCodeType.ErrorNonPrimarySmtpAddress: { writer.WriteValue("ErrorNonPrimarySmtpAddress"); break; }
				case ResponseCodeType.ErrorNoPropertyTagForCustomProperties: { writer.WriteValue("ErrorNoPropertyTagForCustomProperties"); break; }
				case ResponseCodeType.ErrorNoPublicFolderReplicaAvailable: { writer.WriteValue("ErrorNoPublicFolderReplicaAvailable"); break; }
				case ResponseCodeType.ErrorNoPublicFolderServerAvailable: { writer.WriteValue("ErrorNoPublicFolderServerAvailable"); break; }
				case ResponseCodeType.ErrorNoRespondingCASInDestinationSite: { writer.WriteValue("ErrorNoRespondingCASInDestinationSite"); break; }
				case ResponseCodeType.ErrorNotDelegate: { writer.WriteValue("ErrorNotDelegate"); break; }
				case ResponseCodeType.ErrorNotEnoughMemory: { writer.WriteValue("ErrorNotEnoughMemory"); break; }
				case ResponseCodeType.ErrorObjectTypeChanged: { writer.WriteValue("ErrorObjectTypeChanged"); break; }
				case ResponseCodeType.ErrorOccurrenceCrossingBoundary: { writer.WriteValue("ErrorOccurrenceCrossingBoundary"); break; }
				case ResponseCodeType.ErrorOccurrenceTimeSpanTooBig: { writer.WriteValue("ErrorOccurrenceTimeSpanTooBig"); break; }
				case ResponseCodeType.ErrorOperationNotAllowedWithPublicFolderRoot: { writer.WriteValue("ErrorOperationNotAllowedWithPublicFolderRoot"); break; }
				case ResponseCodeType.ErrorParentFolderIdRequired: { writer.WriteValue("ErrorParentFolderIdRequired"); break; }
				case ResponseCodeType.ErrorParentFolderNotFound: { writer.WriteValue("ErrorParentFolderNotFound"); break; }
				case ResponseCodeType.ErrorPasswordChangeRequired: { writer.WriteValue("ErrorPasswordChangeRequired"); break; }
				case ResponseCodeType.ErrorPasswordExpired: { writer.WriteValue("ErrorPasswordExpired"); break; }
				case ResponseCodeType.ErrorPhoneNumberNotDialable: { writer.WriteValue("ErrorPhoneNumberNotDialable"); break; }
				// ErrorPropertyUpdate is followed by ErrorPromptPublishingOperationFailed and then
				// ErrorPropertyValidationFailure. This breaks strict sorting and has no effect on
				// matching.
				case ResponseCodeType.ErrorPropertyUpdate: { writer.WriteValue("ErrorPropertyUpdate"); break; }
				case ResponseCodeType.ErrorPromptPublishingOperationFailed: { writer.WriteValue("ErrorPromptPublishingOperationFailed"); break; }
				case ResponseCodeType.ErrorPropertyValidationFailure: { writer.WriteValue("ErrorPropertyValidationFailure"); break; }
				case ResponseCodeType.ErrorProxiedSubscriptionCallFailure: { writer.WriteValue("ErrorProxiedSubscriptionCallFailure"); break; }
				// The ErrorProxy family runs through this stretch. Every member writes its own
				// text, and no shared prefix is written on its own.
				case ResponseCodeType.ErrorProxyCallFailed: { writer.WriteValue("ErrorProxyCallFailed"); break; }
				case ResponseCodeType.ErrorProxyGroupSidLimitExceeded: { writer.WriteValue("ErrorProxyGroupSidLimitExceeded"); break; }
				case ResponseCodeType.ErrorProxyRequestNotAllowed: { writer.WriteValue("ErrorProxyRequestNotAllowed"); break; }
				case ResponseCodeType.ErrorProxyRequestProcessingFailed: { writer.WriteValue("ErrorProxyRequestProcessingFailed"); break; }
				case ResponseCodeType.ErrorProxyServiceDiscoveryFailed: { writer.WriteValue("ErrorProxyServiceDiscoveryFailed"); break; }
				case ResponseCodeType.ErrorProxyTokenExpired: { writer.WriteValue("ErrorProxyTokenExpired"); break; }
				case ResponseCodeType.ErrorPublicFolderMailboxDiscoveryFailed: { writer.WriteValue("ErrorPublicFolderMailboxDiscoveryFailed"); break; }
				case ResponseCodeType.ErrorPublicFolderOperationFailed: { writer.WriteValue("ErrorPublicFolderOperationFailed"); break; }
				case ResponseCodeType.ErrorPublicFolderRequestProcessingFailed: { writer.WriteValue("ErrorPublicFolderRequestProcessingFailed"); break; }
				case ResponseCodeType.ErrorPublicFolderServerNotFound: { writer.WriteValue("ErrorPublicFolderServerNotFound"); break; }
				case ResponseCodeType.ErrorPublicFolderSyncException: { writer.WriteValue("ErrorPublicFolderSyncException"); break; }
				case ResponseCodeType.ErrorQueryFilterTooLong: { writer.WriteValue("ErrorQueryFilterTooLong"); break; }
				case ResponseCodeType.ErrorQuotaExceeded: { writer.WriteValue("ErrorQuotaExceeded"); break; }
				case ResponseCodeType.ErrorReadEventsFailed: { writer.WriteValue("ErrorReadEventsFailed"); break; }
				case ResponseCodeType.ErrorReadReceiptNotPending: { writer.WriteValue("ErrorReadReceiptNotPending"); break; }
				case ResponseCodeType.ErrorRecurrenceEndDateTooBig: { writer.WriteValue("ErrorRecurrenceEndDateTooBig"); break; }
				case ResponseCodeType.ErrorRecurrenceHasNoOccurrence: { writer.WriteValue("ErrorRecurrenceHasNoOccurrence"); break; }
				case ResponseCodeType.ErrorRemoveDelegatesFailed: { writer.WriteValue("ErrorRemoveDelegatesFailed"); break; }
				case ResponseCodeType.ErrorRequestAborted: { writer.WriteValue("ErrorRequestAborted"); break; }
				case ResponseCodeType.ErrorRequestStreamTooBig: { writer.WriteValue("ErrorRequestStreamTooBig"); break; }
				case ResponseCodeType.ErrorRequiredPropertyMissing: { writer.WriteValue("ErrorRequiredPropertyMissing"); break; }
				case ResponseCodeType.ErrorResolveNamesInvalidFolderType: { writer.WriteValue("ErrorResolveNamesInvalidFolderType"); break; }
				case ResponseCodeType.ErrorResolveNamesOnlyOneContactsFolderAllowed: { writer.WriteValue("ErrorResolveNamesOnlyOneContactsFolderAllowed"); break; }
				case ResponseCodeType.ErrorResponseSchemaValidation: { writer.WriteValue("ErrorResponseSchemaValidation"); break; }
				case ResponseCodeType.ErrorRestrictionTooLong: { writer.WriteValue("ErrorRestrictionTooLong"); break; }
				case ResponseCodeType.ErrorRestrictionTooComplex: { writer.WriteValue("ErrorRestrictionTooComplex"); break; }
				case ResponseCodeType.ErrorResultSetTooBig: { writer.WriteValue("ErrorResultSetTooBig"); break; }
				// This ErrorInvalid member sits among the R and S codes, far from the other
				// ErrorInvalid cases. When checking whether a member already has a case, search
				// the whole switch.
				case ResponseCodeType.ErrorInvalidExchangeImpersonationHeaderData: { writer.WriteValue("ErrorInvalidExchangeImpersonationHeaderData"); break; }
				case ResponseCodeType.ErrorSavedItemFolderNotFound: { writer.WriteValue("ErrorSavedItemFolderNotFound"); break; }
				case ResponseCodeType.ErrorSchemaValidation: { writer.WriteValue("ErrorSchemaValidation"); break; }
				case ResponseCodeType.ErrorSearchFolderNotInitialized: { writer.WriteValue("ErrorSearchFolderNotInitialized"); break; }
				case ResponseCodeType.ErrorSendAsDenied: { writer.WriteValue("ErrorSendAsDenied"); break; }
				// The three SendMeeting cases differ only in the Invitations, Cancellations or
				// InvitationsOrCancellations part. Each has its own literal, so one member's text
				// cannot be written for another.
				case ResponseCodeType.ErrorSendMeetingCancellationsRequired: { writer.WriteValue("ErrorSendMeetingCancellationsRequired"); break; }
				case ResponseCodeType.ErrorSendMeetingInvitationsOrCancellationsRequired: { writer.WriteValue("ErrorSendMeetingInvitationsOrCancellationsRequired"); break; }
				case ResponseCodeType.ErrorSendMeetingInvitationsRequired: { writer.WriteValue("ErrorSendMeetingInvitationsRequired"); break; }
				case ResponseCodeType.ErrorSentMeetingRequestUpdate: { writer.WriteValue("ErrorSentMeetingRequestUpdate"); break; }
				case ResponseCodeType.ErrorSentTaskRequestUpdate: { writer.WriteValue("ErrorSentTaskRequestUpdate"); break; }
				case ResponseCodeType.ErrorServerBusy: { writer.WriteValue("ErrorServerBusy"); break; }
				case ResponseCodeType.ErrorServiceDiscoveryFailed: { writer.WriteValue("ErrorServiceDiscoveryFailed"); break; }
				case ResponseCodeType.ErrorStaleObject: { writer.WriteValue("ErrorStaleObject"); break; }
				case ResponseCodeType.ErrorSubmissionQuotaExceeded: { writer.WriteValue("ErrorSubmissionQuotaExceeded"); break; }
				case ResponseCodeType.ErrorSubscriptionAccessDenied: { writer.WriteValue("ErrorSubscriptionAccessDenied"); break; }
				case ResponseCodeType.ErrorSubscriptionDelegateAccessNotSupported: { writer.WriteValue("ErrorSubscriptionDelegateAccessNotSupported"); break; }
				case ResponseCodeType.ErrorSubscriptionNotFound: { writer.WriteValue("ErrorSubscriptionNotFound"); break; }
				case ResponseCodeType.ErrorSubscriptionUnsubscribed: { writer.WriteValue("ErrorSubscriptionUnsubscribed"); break; }
				case ResponseCodeType.ErrorSyncFolderNotFound: { writer.WriteValue("ErrorSyncFolderNotFound"); break; }
				// The ErrorTeamMailbox family, including ErrorTeamMailboxErrorUnknown, is handled
				// like any other member. Unknown in a name does not route a value to the default
				// branch; only a value with no case label does.
				case ResponseCodeType.ErrorTeamMailboxNotFound: { writer.WriteValue("ErrorTeamMailboxNotFound"); break; }
				case ResponseCodeType.ErrorTeamMailboxNotLinkedToSharePoint: { writer.WriteValue("ErrorTeamMailboxNotLinkedToSharePoint"); break; }
				case ResponseCodeType.ErrorTeamMailboxUrlValidationFailed: { writer.WriteValue("ErrorTeamMailboxUrlValidationFailed"); break; }
				case ResponseCodeType.ErrorTeamMailboxNotAuthorizedOwner: { writer.WriteValue("ErrorTeamMailboxNotAuthorizedOwner"); break; }
				case ResponseCodeType.ErrorTeamMailboxActiveToPendingDelete: { writer.WriteValue("ErrorTeamMailboxActiveToPendingDelete"); break; }
				case ResponseCodeType.ErrorTeamMailboxFailedSendingNotifications: { writer.WriteValue("ErrorTeamMailboxFailedSendingNotifications"); break; }
				case ResponseCodeType.ErrorTeamMailboxErrorUnknown: { writer.WriteValue("ErrorTeamMailboxErrorUnknown"); break; }
				case ResponseCodeType.ErrorTimeIntervalTooBig: { writer.WriteValue("ErrorTimeIntervalTooBig"); break; }
				case ResponseCodeType.ErrorTimeoutExpired: { writer.WriteValue("ErrorTimeoutExpired"); break; }
				case ResponseCodeType.ErrorTimeZone: { writer.WriteValue("ErrorTimeZone"); break; }
				case ResponseCodeType.ErrorToFolderNotFound: { writer.WriteValue("ErrorToFolderNotFound"); break; }
				case ResponseCodeType.ErrorTokenSerializationDenied: { writer.WriteValue("ErrorTokenSerializationDenied"); break; }
				case ResponseCodeType.ErrorTooManyObjectsOpened: { writer.WriteValue("ErrorTooManyObjectsOpened"); break; }
				case ResponseCodeType.ErrorUpdatePropertyMismatch: { writer.WriteValue("ErrorUpdatePropertyMismatch"); break; }
				// The ErrorUnifiedMessaging cases in this block are interleaved with unrelated
				// codes nearby, such as ErrorUnableToGetUserOofSettings. Each one writes only its
				// own literal.
				case ResponseCodeType.ErrorUnifiedMessagingDialPlanNotFound: { writer.WriteValue("ErrorUnifiedMessagingDialPlanNotFound"); break; }
				case ResponseCodeType.ErrorUnifiedMessagingReportDataNotFound: { writer.WriteValue("ErrorUnifiedMessagingReportDataNotFound"); break; }
				case ResponseCodeType.ErrorUnifiedMessagingPromptNotFound: { writer.WriteValue("ErrorUnifiedMessagingPromptNotFound"); break; }
				case ResponseCodeType.ErrorUnifiedMessagingRequestFailed: { writer.WriteValue("ErrorUnifiedMessagingRequestFailed"); break; }
				case ResponseCodeType.ErrorUnifiedMessagingServerNotFound: { writer.WriteValue("ErrorUnifiedMessagingServerNotFound"); break; }
				case ResponseCodeType.ErrorUnableToGetUserOofSettings: { writer.WriteValue("ErrorUnableToGetUserOofSettings"); break; }
				case ResponseCodeType.ErrorUnableToRemoveImContactFromGroup: { writer.WriteValue("ErrorUnableToRemoveImContactFromGroup"); break; }
				case ResponseCodeType.ErrorUnsupportedSubFilter: { writer.WriteValue("ErrorUnsupportedSubFilter"); break; }
				case ResponseCodeType.ErrorUnsupportedCulture: { writer.WriteValue("ErrorUnsupportedCulture"); break; }
				case ResponseCodeType.ErrorUnsupportedMapiPropertyType: { writer.WriteValue("ErrorUnsupportedMapiPropertyType"); break; }
				case ResponseCodeType.ErrorUnsupportedMimeConversion: { writer.WriteValue("ErrorUnsupportedMimeConversion"); break; }
				case ResponseCodeType.ErrorUnsupportedPathForQuery: { writer.WriteValue("ErrorUnsupportedPathForQuery"); break; }
				case ResponseCodeType.ErrorUnsupportedPathForSortGroup: { writer.WriteValue("ErrorUnsupportedPathForSortGroup"); break; }
				case ResponseCodeType.ErrorUnsupportedPropertyDefinition: { writer.WriteValue("ErrorUnsupportedPropertyDefinition"); break; }
				case ResponseCodeType.ErrorUnsupportedQueryFilter: { writer.WriteValue("ErrorUnsupportedQueryFilter"); break; }
				case ResponseCodeType.ErrorUnsupportedRecurrence: { writer.WriteValue("ErrorUnsupportedRecurrence"); break; }
				case ResponseCodeType.ErrorUnsupportedTypeForConversion: { writer.WriteValue("ErrorUnsupportedTypeForConversion"); break; }
				case ResponseCodeType.ErrorUpdateDelegatesFailed: { writer.WriteValue("ErrorUpdateDelegatesFailed"); break; }
				case ResponseCodeType.ErrorUserNotUnifiedMessagingEnabled: { writer.WriteValue("ErrorUserNotUnifiedMessagingEnabled"); break; }
				case ResponseCodeType.ErrorVoiceMailNotImplemented: { writer.WriteValue("ErrorVoiceMailNotImplemented"); break; }
				// ErrorValueOutOfRange is an ordinary member and is written as text. It has no
				// link to the ArgumentOutOfRangeException thrown by the default branch, which
				// fires only for values without a case.
				case ResponseCodeType.ErrorValueOutOfRange: { writer.WriteValue("ErrorValueOutOfRange"); break; }
				case ResponseCodeType.ErrorVirusDetected: { writer.WriteValue("ErrorVirusDetected"); break; }
				case ResponseCodeType.ErrorVirusMessageDeleted: { writer.WriteValue("ErrorVirusMessageDeleted"); break; }
				case ResponseCodeType.ErrorWebRequestInInvalidState: { writer.WriteValue("ErrorWebRequestInInvalidState"); break; }
				case ResponseCodeType.ErrorWin32InteropError: { writer.WriteValue("ErrorWin32InteropError"); break; }
				case ResponseCodeType.ErrorWorkingHoursSaveFailed: { writer.WriteValue("ErrorWorkingHoursSaveFailed"); break; }
				case ResponseCodeType.ErrorWorkingHoursXmlMalformed: { writer.WriteValue("ErrorWorkingHoursXmlMalformed"); break; }
				// ErrorWrongServerVersion and ErrorWrongServerVersionDelegate are the last cases
				// in one-line form. From here on the cases are laid out over several lines but
				// behave the same way.
				case ResponseCodeType.ErrorWrongServerVersion: { writer.WriteValue("ErrorWrongServerVersion"); break; }
				case ResponseCodeType.ErrorWrongServerVersionDelegate: { writer.WriteValue("ErrorWrongServerVersionDelegate"); break; }
				// The multi-line cases below keep the same shape: one WriteValue with the literal,
				// then break. Only the layout differs from the cases above.
				case ResponseCodeType.ErrorMissingInformationSharingFolderId:
				{
					writer.WriteValue("ErrorMissingInformationSharingFolderId");
					// A C# case body with statements cannot fall through into the next label.
					// Without this break, or another jump such as return or throw, the switch
					// would not compile.
					break;
				}

				// SOAP keeps its capitals in the literal, giving the output text
				// ErrorDuplicateSOAPHeader exactly.
				case ResponseCodeType.ErrorDuplicateSOAPHeader:
				{
					writer.WriteValue("ErrorDuplicateSOAPHeader");
					break;
				}

				case ResponseCodeType.ErrorSharingSynchronizationFailed:
				{
					writer.WriteValue("ErrorSharingSynchronizationFailed");
					break;
				}

				// Ews appears here in mixed case, unlike the capital acronyms elsewhere. The
				// written text follows the literal, so ErrorSharingNoExternalEwsAvailable is
				// emitted as shown.
				case ResponseCodeType.ErrorSharingNoExternalEwsAvailable:
				{
					writer.WriteValue("ErrorSharingNoExternalEwsAvailable");
					break;
				}

				// DL here and the DL in ErrorInvalidItemForOperationExpandDL above are both kept
				// in capitals. Neither literal is derived from the other.
				case ResponseCodeType.ErrorFreeBusyDLLimitReached:
				{
					writer.WriteValue("ErrorFreeBusyDLLimitReached");
					break;
				}

				case ResponseCodeType.ErrorInvalidGetSharingFolderRequest:
				{
					writer.WriteValue("ErrorInvalidGetSharingFolderRequest");
					break;
				}

				// The ByPolicy cases that follow are three separate members with three literals.
				// This method does not group them; a new policy code needs its own case.
				case ResponseCodeType.ErrorNotAllowedExternalSharingByPolicy:
				{
					writer.WriteValue("ErrorNotAllowedExternalSharingByPolicy");
					break;
				}

				case ResponseCodeType.ErrorUserNotAllowedByPolicy:
				{
					writer.WriteValue("ErrorUserNotAllowedByPolicy");
					break;
				}

				case ResponseCodeType.ErrorPermissionNotAllowedByPolicy:
				{
					writer.WriteValue("ErrorPermissionNotAllowedByPolicy");
					break;
				}

				case ResponseCodeType.ErrorOrganizationNotFederated:
				{
					writer.WriteValue("ErrorOrganizationNotFederated");
					break;
				}

				case ResponseCodeType.ErrorMailboxFailover:
				{
					writer.WriteValue("ErrorMailboxFailover");
					break;
				}

				case ResponseCodeType.ErrorInvalidExternalSharingInitiator:
				{
					writer.WriteValue("ErrorInvalidExternalSharingInitiator");
					break;
				}

				// The MessageTracking trio below, PermanentError, TransientError and NoSuchDomain,
				// each writes its own full text. Whether an error is permanent or transient
				// carries no meaning inside this method.
				case ResponseCodeType.ErrorMessageTrackingPermanentError:
				{
					writer.WriteValue("ErrorMessageTrackingPermanentError");
					break;
				}

				case ResponseCodeType.ErrorMessageTrackingTransientError:
				{
					writer.WriteValue("ErrorMessageTrackingTransientError");
					break;
				}

				case ResponseCodeType.ErrorMessageTrackingNoSuchDomain:
				{
					writer.WriteValue("ErrorMessageTrackingNoSuchDomain");
					break;
				}

				case ResponseCodeType.ErrorUserWithoutFederatedProxyAddress:
				{
					writer.WriteValue("ErrorUserWithoutFederatedProxyAddress");
					break;
				}

				case ResponseCodeType.ErrorInvalidOrganizationRelationshipForFreeBusy:
				{
					writer.WriteValue("ErrorInvalidOrganizationRelationshipForFreeBusy");
					break;
				}

				case ResponseCodeType.ErrorInvalidFederatedOrganizationId:
				{
					writer.WriteValue("ErrorInvalidFederatedOrganizationId");
					break;
				}

				case ResponseCodeType.ErrorInvalidExternalSharingSubscriber:
				{
					writer.WriteValue("ErrorInvalidExternalSharingSubscriber");
					break;
				}

				case ResponseCodeType.ErrorInvalidSharingData:
				{
					writer.WriteValue("ErrorInvalidSharingData");
					break;
				}

				case ResponseCodeType.ErrorInvalidSharingMessage:
				{
					writer.WriteValue("ErrorInvalidSharingMessage");
					break;
				}

				case ResponseCodeType.ErrorNotSupportedSharingMessage:
				{
					writer.WriteValue("ErrorNotSupportedSharingMessage");
					break;
				}

				// Each case from here to the end follows the same rule: a member named in a label
				// writes its literal, and a member named in no label throws in the default branch.
				case ResponseCodeType.ErrorApplyConversationActionFailed:
				{
					writer.WriteValue("ErrorApplyConversationActionFailed");
					break;
				}

				case ResponseCodeType.ErrorInboxRulesValidationError:
				{
					writer.WriteValue("ErrorInboxRulesValidationError");
					break;
				}

				case ResponseCodeType.ErrorOutlookRuleBlobExists:
				{
					writer.WriteValue("ErrorOutlookRuleBlobExists");
					break;
				}

				case ResponseCodeType.ErrorRulesOverQuota:
				{
					writer.WriteValue("ErrorRulesOverQuota");
					break;
				}

				// ErrorNewEventStreamConnectionOpened and ErrorMissedNotificationEvents below are
				// written as text like the rest. This method does nothing beyond writing the
				// value.
				case ResponseCodeType.ErrorNewEventStreamConnectionOpened:
				{
					writer.WriteValue("ErrorNewEventStreamConnectionOpened");
					break;
				}

				case ResponseCodeType.ErrorMissedNotificationEvents:
				{
					writer.WriteValue("ErrorMissedNotificationEvents");
					break;
				}

				case ResponseCodeType.ErrorDuplicateLegacyDistinguishedName:
				{
					writer.WriteValue("ErrorDuplicateLegacyDistinguishedName");
					break;
				}

				case ResponseCodeType.ErrorInvalidClientAccessTokenRequest:
				{
					writer.WriteValue("ErrorInvalidClientAccessTokenRequest");
					break;
				}

				case ResponseCodeType.ErrorNoSpeechDetected:
				{
					writer.WriteValue("ErrorNoSpeechDetected");
					break;
				}

				// The UM capitals in this literal are kept as written. The longer UnifiedMessaging
				// spelling used by other cases is a different string and is never substituted
				// here.
				case ResponseCodeType.ErrorUMServerUnavailable:
				{
					writer.WriteValue("ErrorUMServerUnavailable");
					break;
				}

				case ResponseCodeType.ErrorRecipientNotFound:
				{
					writer.WriteValue("ErrorRecipientNotFound");
					break;
				}

				case ResponseCodeType.ErrorRecognizerNotInstalled:
				{
					writer.WriteValue("ErrorRecognizerNotInstalled");
					break;
				}

				case ResponseCodeType.ErrorSpeechGrammarError:
				{
					writer.WriteValue("ErrorSpeechGrammarError");
					break;
				}

				case ResponseCodeType.ErrorInvalidManagementRoleHeader:
				{
					writer.WriteValue("ErrorInvalidManagementRoleHeader");
					break;
				}

				// The four ErrorLocationServices cases each end in a different suffix. Adding
				// another suffix to the enum requires a matching case, or calls with that member
				// will throw.
				case ResponseCodeType.ErrorLocationServicesDisabled:
				{
					writer.WriteValue("ErrorLocationServicesDisabled");
					break;
				}

				case ResponseCodeType.ErrorLocationServicesRequestTimedOut:
				{
					writer.WriteValue("ErrorLocationServicesRequestTimedOut");
					break;
				}

				case ResponseCodeType.ErrorLocationServicesRequestFailed:
				{
					writer.WriteValue("ErrorLocationServicesRequestFailed");
					break;
				}

				case ResponseCodeType.ErrorLocationServicesInvalidRequest:
				{
					writer.WriteValue("ErrorLocationServicesInvalidRequest");
					break;
				}

				case ResponseCodeType.ErrorWeatherServiceDisabled:
				{
					writer.WriteValue("ErrorWeatherServiceDisabled");
					break;
				}

				case ResponseCodeType.ErrorMailboxScopeNotAllowedWithoutQueryString:
				{
					writer.WriteValue("ErrorMailboxScopeNotAllowedWithoutQueryString");
					break;
				}

				// The remote archive cases through ErrorExportRemoteArchiveItemsFailed form a
				// block. Each writes its own name-like literal and nothing else.
				case ResponseCodeType.ErrorArchiveMailboxSearchFailed:
				{
					writer.WriteValue("ErrorArchiveMailboxSearchFailed");
					break;
				}

				case ResponseCodeType.ErrorGetRemoteArchiveFolderFailed:
				{
					writer.WriteValue("ErrorGetRemoteArchiveFolderFailed");
					break;
				}

				case ResponseCodeType.ErrorFindRemoteArchiveFolderFailed:
				{
					writer.WriteValue("ErrorFindRemoteArchiveFolderFailed");
					break;
				}

				case ResponseCodeType.ErrorGetRemoteArchiveItemFailed:
				{
					writer.WriteValue("ErrorGetRemoteArchiveItemFailed");
					break;
				}

				case ResponseCodeType.ErrorExportRemoteArchiveItemsFailed:
				{
					writer.WriteValue("ErrorExportRemoteArchiveItemsFailed");
					break;
				}

				case ResponseCodeType.ErrorInvalidPhotoSize:
				{
					writer.WriteValue("ErrorInvalidPhotoSize");
					break;
				}

				case ResponseCodeType.ErrorSearchQueryHasTooManyKeywords:
				{
					writer.WriteValue("ErrorSearchQueryHasTooManyKeywords");
					break;
				}

				case ResponseCodeType.ErrorSearchTooManyMailboxes:
				{
					writer.WriteValue("ErrorSearchTooManyMailboxes");
					break;
				}

				// ErrorInvalidRetentionTagNone sits here, apart from the other
				// ErrorInvalidRetentionTag cases near the middle of the switch. Position has no
				// effect on the output.
				case ResponseCodeType.ErrorInvalidRetentionTagNone:
				{
					writer.WriteValue("ErrorInvalidRetentionTagNone");
					break;
				}

				case ResponseCodeType.ErrorDiscoverySearchesDisabled:
				{
					writer.WriteValue("ErrorDiscoverySearchesDisabled");
					break;
				}

				// The calendar cases from here down sit apart from the main calendar block near
				// the top. They are still matched only by value, so the switch treats them the
				// same as the earlier ones.
				case ResponseCodeType.ErrorCalendarSeekToConditionNotSupported:
				{
					writer.WriteValue("ErrorCalendarSeekToConditionNotSupported");
					break;
				}

				case ResponseCodeType.ErrorCalendarIsGroupMailboxForAccept:
				{
					writer.WriteValue("ErrorCalendarIsGroupMailboxForAccept");
					break;
				}

				case ResponseCodeType.ErrorCalendarIsGroupMailboxForDecline:
				{
					writer.WriteValue("ErrorCalendarIsGroupMailboxForDecline");
					break;
				}

				case ResponseCodeType.ErrorCalendarIsGroupMailboxForTentative:
				{
					writer.WriteValue("ErrorCalendarIsGroupMailboxForTentative");
					break;
				}

				// This is the last named case. A member listed after it in the enum, or placed
				// anywhere in the enum without a case in this switch, reaches the default branch
				// below.
				case ResponseCodeType.ErrorCalendarIsGroupMailboxForSuppressReadReceipt:
				{
					writer.WriteValue("ErrorCalendarIsGroupMailboxForSuppressReadReceipt");
					break;
				}

				// Reached when no label equals value, either a cast number or a member with no
				// case. The writer is never touched on this path, so nothing is written and the
				// writer's state is unchanged. A null writer with such a value therefore produces
				// this ArgumentOutOfRangeException, not a NullReferenceException; the null would
				// only fail in a matched branch.
				default:
				{
					// ParamName is set to value to match the method's parameter name.
					// string.Format boxes the enum and calls its ToString. For an undefined value
					// such as (ResponseCodeType)9999, the message reads: Argument value '9999' is
					// out of range of valid values. For a defined member that has no case here,
					// the member's name appears in place of the number.
					throw new ArgumentOutOfRangeException("value",
						string.Format("Argument value '{0}' is out of range of valid values.",
							value));
				}
			}
		}
	}
}
