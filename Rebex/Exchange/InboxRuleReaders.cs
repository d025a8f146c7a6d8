using System.Xml;

namespace Rebex.Exchange {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	
	/// <summary>
	/// Reads one server reply into a RuleOperationError: the index of the operation the reply refers to, plus any
	/// validation errors it carries.
	/// </summary>
	internal class RuleOperationErrorReader : XmlObjectReader<RuleOperationError> {
		RuleValidationErrorReader errorSerializer;
		
		public RuleOperationErrorReader(String name) : base(name) {
		}
		
		/// <summary>
		/// Returns the RuleOperationErrorReader that XmlReaderCache.Find holds for this name. Only when XmlReaderCache.Find returns null is a new one
		/// built and registered through XmlReaderCache.Add, so later calls with the same name reuse that one.
		/// </summary>
		public static RuleOperationErrorReader GetReader(string name) {
			RuleOperationErrorReader result = XmlReaderCache.Find<RuleOperationErrorReader>(name);
			if (result == null) {
				result = new RuleOperationErrorReader(name);
				XmlReaderCache.Add(result);
			}
			return result;
		}
	
    /// <summary>
    /// Fills the given RuleOperationError from the reader. Elements are matched by LocalName alone, so a namespace
    /// prefix makes no difference. Elements with other names are passed over.
    /// </summary>
    public override void Read(System.Xml.XmlReader reader, RuleOperationError result) {
    if (IsAtStart(reader)) Advance(reader);
    do {
    if (((reader.NodeType == System.Xml.XmlNodeType.Element)
                || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
    switch (reader.LocalName) {
            // An empty <OperationIndex/> is skipped, and D keeps whatever value it had before.
            case "OperationIndex":
                if (reader.IsEmptyElement) break;
                // Moves from the start tag to the next node, which is expected to be the element's
                // text.
                reader.Read();
                string value_OperationIndex = reader.Value;
                // Convert.ToInt32 throws FormatException for text that is not a number, for
                // example "abc". It throws OverflowException for values outside Int32, for example
                // "2147483648".
                result.OperationIndex = System.Convert.ToInt32(value_OperationIndex);
                break;
            // Each Error child is parsed by the RuleValidationErrorReader registered under "Error". C always ends up as
            // an array, which is empty when no Error children are present. If the ValidationErrors
            // element is absent, C is not touched.
            case "ValidationErrors":
                System.Xml.XmlReader sub_ValidationErrors = reader.ReadSubtree();
                System.Collections.Generic.List<RuleValidationError> list_ValidationErrors = new System.Collections.Generic.List<RuleValidationError>();
                while (HasSubtreeNodes(sub_ValidationErrors)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ValidationErrors.LocalName) {
                        case "Error":
                            errorSerializer = RuleValidationErrorReader.GetReader("Error");
                            list_ValidationErrors.Add(errorSerializer.Read(sub_ValidationErrors.ReadSubtree()));
                            SkipToEndElement(reader, "Error");
                            break;
                    }
                    }
                    Advance(sub_ValidationErrors);
                }
                // ToArray gives the caller its own copy of the list, so later edits to the array
                // do not affect the list.
                result.ValidationErrors = list_ValidationErrors.ToArray();
                break;
            }
    }
    if (NeedsAdvance) {
    Advance(reader);
    }    }
    while(HasMoreNodes(reader));
    }
	}
	/// <summary>
	/// Reads one validation error into a RuleValidationError: an error code, a message, the value of the field at
	/// fault, and the field's URI.
	/// </summary>
	internal class RuleValidationErrorReader : XmlObjectReader<RuleValidationError> {
		
		public RuleValidationErrorReader(String name) : base(name) {
		}
		
		public static RuleValidationErrorReader GetReader(string name) {
			RuleValidationErrorReader result = XmlReaderCache.Find<RuleValidationErrorReader>(name);
			if (result == null) {
				result = new RuleValidationErrorReader(name);
				XmlReaderCache.Add(result);
			}
			return result;
		}
	
    /// <summary>
    /// Fills the given RuleValidationError. Any element missing from the reply leaves its field as it was.
    /// </summary>
    public override void Read(System.Xml.XmlReader reader, RuleValidationError result) {
    if (IsAtStart(reader)) Advance(reader);
    do {
    if (((reader.NodeType == System.Xml.XmlNodeType.Element)
                || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
    switch (reader.LocalName) {
            case "ErrorCode":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_ErrorCode = reader.Value;
                // The code text is converted by RuleValidationErrorCodeTypeParser.Parse; any failure for unknown text comes from
                // that call.
                result.ErrorCode = RuleValidationErrorCodeTypeParser.Parse(value_ErrorCode);
                break;
            case "ErrorMessage":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_ErrorMessage = reader.Value;
                // The message is stored as raw text, with no conversion.
                result.ErrorMessage = value_ErrorMessage;
                break;
            case "FieldValue":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_FieldValue = reader.Value;
                result.FieldValue = value_FieldValue;
                break;
            case "FieldURI":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_FieldURI = reader.Value;
                // The URI text is converted by RuleFieldURITypeTextParser.Parse.
                result.FieldURI = RuleFieldURITypeTextParser.Parse(value_FieldURI);
                break;
            }
    }
    if (NeedsAdvance) {
    Advance(reader);
    }
    }
    while(HasMoreNodes(reader));
    }
	}
	/// <summary>
	/// Reads a reply that lists inbox rules into a GetInboxRulesResponse. Elements it does not recognise are handed
	/// to the shared ResponseMessageReader, so fields handled by that type are filled on the same object.
	/// </summary>
	internal class GetInboxRulesResponseReader : XmlObjectReader<GetInboxRulesResponse> {
		ResponseMessageReader baseSerializer;
		RuleReader ruleSerializer;
		
		public GetInboxRulesResponseReader(String name) : base(name) {
			// The base serializer is looked up with a null name, so every GetInboxRulesResponseReader shares whatever ResponseMessageReader.GetReader
			// returns for null.
			baseSerializer = ResponseMessageReader.GetReader(null);
		}
		
		public static GetInboxRulesResponseReader GetReader(string name) {
			GetInboxRulesResponseReader result = XmlReaderCache.Find<GetInboxRulesResponseReader>(name);
			if (result == null) {
				result = new GetInboxRulesResponseReader(name);
				XmlReaderCache.Add(result);
			}
			return result;
		}
	
    public override void Read(System.Xml.XmlReader reader, GetInboxRulesResponse result) {
    if (IsAtStart(reader)) Advance(reader);
    do {
    if (((reader.NodeType == System.Xml.XmlNodeType.Element)
                || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
    switch (reader.LocalName) {
            // YW holds the parsed value and OW records that the element was present. This lets a
            // false value be told apart from a missing one.
            case "OutlookRuleBlobExists":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_OutlookRuleBlobExists = reader.Value;
                // Convert.ToBoolean accepts "true" and "false" in any letter case, with
                // surrounding white space. Text such as "1" or "0" throws FormatException.
                result.OutlookRuleBlobExists = System.Convert.ToBoolean(value_OutlookRuleBlobExists);
                result.OutlookRuleBlobExistsSpecified = true;
                break;
            // Each Rule child is parsed by the RuleReader registered under "Rule". AW becomes an array in
            // document order, which is empty when InboxRules has no Rule children.
            case "InboxRules":
                System.Xml.XmlReader sub_InboxRules = reader.ReadSubtree();
                System.Collections.Generic.List<Rule> list_InboxRules = new System.Collections.Generic.List<Rule>();
                while (HasSubtreeNodes(sub_InboxRules)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_InboxRules.LocalName) {
                        case "Rule":
                            ruleSerializer = RuleReader.GetReader("Rule");
                            list_InboxRules.Add(ruleSerializer.Read(sub_InboxRules.ReadSubtree()));
                            SkipToEndElement(reader, "Rule");
                            break;
                    }
                    }
                    Advance(sub_InboxRules);
                }
                result.InboxRules = list_InboxRules.ToArray();
                break;
            // Every other element name goes to ResponseMessageReader with the same reader and result. Because of
            // this, adding a case here takes that name away from ResponseMessageReader.
            default:
                baseSerializer.Read(reader, result);
                break;
            }
    }
    if (NeedsAdvance) {
    Advance(reader);
    }
    }
    while(HasMoreNodes(reader));
    }
	}
	/// <summary>
	/// Reads one inbox rule into a Rule: its id, display name, priority, enabled state, error
	/// states, conditions, exceptions and actions.
	/// </summary>
	internal class RuleReader : XmlObjectReader<Rule> {
		RulePredicatesReader predicatesSerializer;
		RuleActionsReader actionsSerializer;
		
		public RuleReader(String name) : base(name) {
		}
		
		public static RuleReader GetReader(string name) {
			RuleReader result = XmlReaderCache.Find<RuleReader>(name);
			if (result == null) {
				result = new RuleReader(name);
				XmlReaderCache.Add(result);
			}
			return result;
		}
	
    public override void Read(System.Xml.XmlReader reader, Rule result) {
    if (IsAtStart(reader)) Advance(reader);
    do {
    if (((reader.NodeType == System.Xml.XmlNodeType.Element)
                || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
    switch (reader.LocalName) {
            case "RuleId":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_RuleId = reader.Value;
                result.RuleId = value_RuleId;
                break;
            case "DisplayName":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_DisplayName = reader.Value;
                result.DisplayName = value_DisplayName;
                break;
            case "Priority":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_Priority = reader.Value;
                // Priority is parsed as Int32, with the same FormatException and OverflowException
                // limits as any Int32 text.
                result.Priority = System.Convert.ToInt32(value_Priority);
                break;
            case "IsEnabled":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsEnabled = reader.Value;
                // IsEnabled has no presence flag, unlike IsNotSupported and IsInError. An absent
                // element and an explicit false therefore both leave A as false, if A was false
                // before.
                result.IsEnabled = System.Convert.ToBoolean(value_IsEnabled);
                break;
            case "IsNotSupported":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsNotSupported = reader.Value;
                result.IsNotSupported = System.Convert.ToBoolean(value_IsNotSupported);
                // J marks that IsNotSupported was present, whatever its value.
                result.IsNotSupportedSpecified = true;
                break;
            case "IsInError":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsInError = reader.Value;
                result.IsInError = System.Convert.ToBoolean(value_IsInError);
                // Q marks that IsInError was present, whatever its value.
                result.IsInErrorSpecified = true;
                break;
            // Conditions and Exceptions have the same shape and are both read by RulePredicatesReader. They are
            // registered under different names, so each name gets its own cached RulePredicatesReader.
            case "Conditions":
                predicatesSerializer = RulePredicatesReader.GetReader("Conditions");
                // The nested serializer gets only this element's subtree, so it cannot read past
                // the closing tag.
                result.Conditions = predicatesSerializer.Read(reader.ReadSubtree());
                SkipToEndElement(reader, "Conditions");
                break;
            case "Exceptions":
                predicatesSerializer = RulePredicatesReader.GetReader("Exceptions");
                result.Exceptions = predicatesSerializer.Read(reader.ReadSubtree());
                SkipToEndElement(reader, "Exceptions");
                break;
            // Actions are read by the RuleActionsReader registered under "Actions", and the result goes into N.
            case "Actions":
                actionsSerializer = RuleActionsReader.GetReader("Actions");
                result.Actions = actionsSerializer.Read(reader.ReadSubtree());
                SkipToEndElement(reader, "Actions");
                break;
            }
    }
    if (NeedsAdvance) {
    Advance(reader);
    }
    }
    while(HasMoreNodes(reader));
    }
	}
	/// <summary>
	/// Reads a set of rule predicates into a RulePredicates. The same type serves both the conditions and the
	/// exceptions of a rule. Each boolean and enum predicate is paired with a flag that is set only
	/// when the element appears.
	/// </summary>
	internal class RulePredicatesReader : XmlObjectReader<RulePredicates> {
		EmailAddressTypeReader addressSerializer;
		RulePredicateDateRangeReader dateRangeSerializer;
		RulePredicateSizeRangeReader sizeRangeSerializer;
		
		public RulePredicatesReader(String name) : base(name) {
		}
		
		public static RulePredicatesReader GetReader(string name) {
			RulePredicatesReader result = XmlReaderCache.Find<RulePredicatesReader>(name);
			if (result == null) {
				result = new RulePredicatesReader(name);
				XmlReaderCache.Add(result);
			}
			return result;
		}
	
    public override void Read(System.Xml.XmlReader reader, RulePredicates result) {
    if (IsAtStart(reader)) Advance(reader);
    do {
    if (((reader.NodeType == System.Xml.XmlNodeType.Element)
                || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
    switch (reader.LocalName) {
            // Every string-list predicate follows the same pattern: one entry per String child, in
            // document order. Text that repeats is kept each time it appears, and child names
            // other than String are ignored.
            case "Categories":
                System.Xml.XmlReader sub_Categories = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_Categories = new System.Collections.Generic.List<string>();
                while (HasSubtreeNodes(sub_Categories)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_Categories.LocalName) {
                        // Reads the text node that follows <String> and adds its value as one
                        // entry.
                        case "String":
                            sub_Categories.Read();
                            string value_Categories = sub_Categories.Value;
                            list_Categories.Add(value_Categories);
                            break;
                    }
                    }
                    Advance(sub_Categories);
                }
                result.Categories = list_Categories.ToArray();
                break;
            case "ContainsBodyStrings":
                System.Xml.XmlReader sub_ContainsBodyStrings = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ContainsBodyStrings = new System.Collections.Generic.List<string>();
                while (HasSubtreeNodes(sub_ContainsBodyStrings)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ContainsBodyStrings.LocalName) {
                        case "String":
                            sub_ContainsBodyStrings.Read();
                            string value_ContainsBodyStrings = sub_ContainsBodyStrings.Value;
                            list_ContainsBodyStrings.Add(value_ContainsBodyStrings);
                            break;
                    }
                    }
                    Advance(sub_ContainsBodyStrings);
                }
                result.ContainsBodyStrings = list_ContainsBodyStrings.ToArray();
                break;
            case "ContainsHeaderStrings":
                System.Xml.XmlReader sub_ContainsHeaderStrings = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ContainsHeaderStrings = new System.Collections.Generic.List<string>();
                while (HasSubtreeNodes(sub_ContainsHeaderStrings)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ContainsHeaderStrings.LocalName) {
                        case "String":
                            sub_ContainsHeaderStrings.Read();
                            string value_ContainsHeaderStrings = sub_ContainsHeaderStrings.Value;
                            list_ContainsHeaderStrings.Add(value_ContainsHeaderStrings);
                            break;
                    }
                    }
                    Advance(sub_ContainsHeaderStrings);
                }
                result.ContainsHeaderStrings = list_ContainsHeaderStrings.ToArray();
                break;
            case "ContainsRecipientStrings":
                System.Xml.XmlReader sub_ContainsRecipientStrings = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ContainsRecipientStrings = new System.Collections.Generic.List<string>();
                while (HasSubtreeNodes(sub_ContainsRecipientStrings)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ContainsRecipientStrings.LocalName) {
                        case "String":
                            sub_ContainsRecipientStrings.Read();
                            string value_ContainsRecipientStrings = sub_ContainsRecipientStrings.Value;
                            list_ContainsRecipientStrings.Add(value_ContainsRecipientStrings);
                            break;
                    }
                    }
                    Advance(sub_ContainsRecipientStrings);
                }
                result.ContainsRecipientStrings = list_ContainsRecipientStrings.ToArray();
                break;
            case "ContainsSenderStrings":
                System.Xml.XmlReader sub_ContainsSenderStrings = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ContainsSenderStrings = new System.Collections.Generic.List<string>();
                while (HasSubtreeNodes(sub_ContainsSenderStrings)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ContainsSenderStrings.LocalName) {
                        case "String":
                            sub_ContainsSenderStrings.Read();
                            string value_ContainsSenderStrings = sub_ContainsSenderStrings.Value;
                            list_ContainsSenderStrings.Add(value_ContainsSenderStrings);
                            break;
                    }
                    }
                    Advance(sub_ContainsSenderStrings);
                }
                result.ContainsSenderStrings = list_ContainsSenderStrings.ToArray();
                break;
            case "ContainsSubjectOrBodyStrings":
                System.Xml.XmlReader sub_ContainsSubjectOrBodyStrings = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ContainsSubjectOrBodyStrings = new System.Collections.Generic.List<string>();
                while (HasSubtreeNodes(sub_ContainsSubjectOrBodyStrings)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ContainsSubjectOrBodyStrings.LocalName) {
                        case "String":
                            sub_ContainsSubjectOrBodyStrings.Read();
                            string value_ContainsSubjectOrBodyStrings = sub_ContainsSubjectOrBodyStrings.Value;
                            list_ContainsSubjectOrBodyStrings.Add(value_ContainsSubjectOrBodyStrings);
                            break;
                    }
                    }
                    Advance(sub_ContainsSubjectOrBodyStrings);
                }
                result.ContainsSubjectOrBodyStrings = list_ContainsSubjectOrBodyStrings.ToArray();
                break;
            case "ContainsSubjectStrings":
                System.Xml.XmlReader sub_ContainsSubjectStrings = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ContainsSubjectStrings = new System.Collections.Generic.List<string>();
                while (HasSubtreeNodes(sub_ContainsSubjectStrings)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ContainsSubjectStrings.LocalName) {
                        case "String":
                            sub_ContainsSubjectStrings.Read();
                            string value_ContainsSubjectStrings = sub_ContainsSubjectStrings.Value;
                            list_ContainsSubjectStrings.Add(value_ContainsSubjectStrings);
                            break;
                    }
                    }
                    Advance(sub_ContainsSubjectStrings);
                }
                result.ContainsSubjectStrings = list_ContainsSubjectStrings.ToArray();
                break;
            // FlaggedForActionTypeParser.Parse converts the text, and U records that the element was present.
            case "FlaggedForAction":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_FlaggedForAction = reader.Value;
                result.FlaggedForAction = FlaggedForActionTypeParser.Parse(value_FlaggedForAction);
                result.FlaggedForActionSpecified = true;
                break;
            // Each Address child is parsed by the EmailAddressTypeReader registered under "Address", into a EwsEmailAddress.
            // SentToAddresses below uses the same instance.
            case "FromAddresses":
                System.Xml.XmlReader sub_FromAddresses = reader.ReadSubtree();
                System.Collections.Generic.List<EwsEmailAddress> list_FromAddresses = new System.Collections.Generic.List<EwsEmailAddress>();
                while (HasSubtreeNodes(sub_FromAddresses)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_FromAddresses.LocalName) {
                        case "Address":
                            addressSerializer = EmailAddressTypeReader.GetReader("Address");
                            list_FromAddresses.Add(addressSerializer.Read(sub_FromAddresses.ReadSubtree()));
                            SkipToEndElement(reader, "Address");
                            break;
                    }
                    }
                    Advance(sub_FromAddresses);
                }
                result.FromAddresses = list_FromAddresses.ToArray();
                break;
            case "FromConnectedAccounts":
                System.Xml.XmlReader sub_FromConnectedAccounts = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_FromConnectedAccounts = new System.Collections.Generic.List<string>();
                while (HasSubtreeNodes(sub_FromConnectedAccounts)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_FromConnectedAccounts.LocalName) {
                        case "String":
                            sub_FromConnectedAccounts.Read();
                            string value_FromConnectedAccounts = sub_FromConnectedAccounts.Value;
                            list_FromConnectedAccounts.Add(value_FromConnectedAccounts);
                            break;
                    }
                    }
                    Advance(sub_FromConnectedAccounts);
                }
                result.FromConnectedAccounts = list_FromConnectedAccounts.ToArray();
                break;
            case "HasAttachments":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_HasAttachments = reader.Value;
                // From here to IsVoicemail, each boolean sets a value field and its presence flag
                // together. For example, <HasAttachments>false</HasAttachments> leaves V false and
                // sets Z to true.
                result.HasAttachments = System.Convert.ToBoolean(value_HasAttachments);
                result.HasAttachmentsSpecified = true;
                break;
            case "Importance":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_Importance = reader.Value;
                // ImportanceChoicesTypeTextParser.Parse converts the importance text, and B records that the element was present.
                result.Importance = ImportanceChoicesTypeTextParser.Parse(value_Importance);
                result.ImportanceSpecified = true;
                break;
            case "IsApprovalRequest":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsApprovalRequest = reader.Value;
                result.IsApprovalRequest = System.Convert.ToBoolean(value_IsApprovalRequest);
                result.IsApprovalRequestSpecified = true;
                break;
            case "IsAutomaticForward":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsAutomaticForward = reader.Value;
                result.IsAutomaticForward = System.Convert.ToBoolean(value_IsAutomaticForward);
                result.IsAutomaticForwardSpecified = true;
                break;
            case "IsAutomaticReply":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsAutomaticReply = reader.Value;
                result.IsAutomaticReply = System.Convert.ToBoolean(value_IsAutomaticReply);
                result.IsAutomaticReplySpecified = true;
                break;
            case "IsEncrypted":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsEncrypted = reader.Value;
                result.IsEncrypted = System.Convert.ToBoolean(value_IsEncrypted);
                result.IsEncryptedSpecified = true;
                break;
            case "IsMeetingRequest":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsMeetingRequest = reader.Value;
                result.IsMeetingRequest = System.Convert.ToBoolean(value_IsMeetingRequest);
                result.IsMeetingRequestSpecified = true;
                break;
            case "IsMeetingResponse":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsMeetingResponse = reader.Value;
                result.IsMeetingResponse = System.Convert.ToBoolean(value_IsMeetingResponse);
                result.IsMeetingResponseSpecified = true;
                break;
            case "IsNDR":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsNDR = reader.Value;
                result.IsNDR = System.Convert.ToBoolean(value_IsNDR);
                result.IsNDRSpecified = true;
                break;
            case "IsPermissionControlled":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsPermissionControlled = reader.Value;
                result.IsPermissionControlled = System.Convert.ToBoolean(value_IsPermissionControlled);
                result.IsPermissionControlledSpecified = true;
                break;
            case "IsReadReceipt":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsReadReceipt = reader.Value;
                result.IsReadReceipt = System.Convert.ToBoolean(value_IsReadReceipt);
                result.IsReadReceiptSpecified = true;
                break;
            case "IsSigned":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsSigned = reader.Value;
                result.IsSigned = System.Convert.ToBoolean(value_IsSigned);
                result.IsSignedSpecified = true;
                break;
            case "IsVoicemail":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsVoicemail = reader.Value;
                result.IsVoicemail = System.Convert.ToBoolean(value_IsVoicemail);
                result.IsVoicemailSpecified = true;
                break;
            // The item-class names are stored as raw text, with no checking.
            case "ItemClasses":
                System.Xml.XmlReader sub_ItemClasses = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ItemClasses = new System.Collections.Generic.List<string>();
                while (HasSubtreeNodes(sub_ItemClasses)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ItemClasses.LocalName) {
                        case "String":
                            sub_ItemClasses.Read();
                            string value_ItemClasses = sub_ItemClasses.Value;
                            list_ItemClasses.Add(value_ItemClasses);
                            break;
                    }
                    }
                    Advance(sub_ItemClasses);
                }
                result.ItemClasses = list_ItemClasses.ToArray();
                break;
            case "MessageClassifications":
                System.Xml.XmlReader sub_MessageClassifications = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_MessageClassifications = new System.Collections.Generic.List<string>();
                while (HasSubtreeNodes(sub_MessageClassifications)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_MessageClassifications.LocalName) {
                        case "String":
                            sub_MessageClassifications.Read();
                            string value_MessageClassifications = sub_MessageClassifications.Value;
                            list_MessageClassifications.Add(value_MessageClassifications);
                            break;
                    }
                    }
                    Advance(sub_MessageClassifications);
                }
                result.MessageClassifications = list_MessageClassifications.ToArray();
                break;
            case "NotSentToMe":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_NotSentToMe = reader.Value;
                result.NotSentToMe = System.Convert.ToBoolean(value_NotSentToMe);
                result.NotSentToMeSpecified = true;
                break;
            case "SentCcMe":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_SentCcMe = reader.Value;
                result.SentCcMe = System.Convert.ToBoolean(value_SentCcMe);
                result.SentCcMeSpecified = true;
                break;
            case "SentOnlyToMe":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_SentOnlyToMe = reader.Value;
                result.SentOnlyToMe = System.Convert.ToBoolean(value_SentOnlyToMe);
                // Here YW is the presence flag for SentOnlyToMe. On RulePredicates it is not the same field
                // as the YW on GetInboxRulesResponse.
                result.SentOnlyToMeSpecified = true;
                break;
            case "SentToAddresses":
                System.Xml.XmlReader sub_SentToAddresses = reader.ReadSubtree();
                System.Collections.Generic.List<EwsEmailAddress> list_SentToAddresses = new System.Collections.Generic.List<EwsEmailAddress>();
                while (HasSubtreeNodes(sub_SentToAddresses)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_SentToAddresses.LocalName) {
                        case "Address":
                            addressSerializer = EmailAddressTypeReader.GetReader("Address");
                            list_SentToAddresses.Add(addressSerializer.Read(sub_SentToAddresses.ReadSubtree()));
                            SkipToEndElement(reader, "Address");
                            break;
                    }
                    }
                    Advance(sub_SentToAddresses);
                }
                // OW on RulePredicates holds the sent-to address array, not a flag.
                result.SentToAddresses = list_SentToAddresses.ToArray();
                break;
            case "SentToMe":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_SentToMe = reader.Value;
                result.SentToMe = System.Convert.ToBoolean(value_SentToMe);
                result.SentToMeSpecified = true;
                break;
            case "SentToOrCcMe":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_SentToOrCcMe = reader.Value;
                result.SentToOrCcMe = System.Convert.ToBoolean(value_SentToOrCcMe);
                result.SentToOrCcMeSpecified = true;
                break;
            case "Sensitivity":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_Sensitivity = reader.Value;
                // SensitivityChoicesTypeTextParser.Parse converts the sensitivity text, and KW records that the element was
                // present.
                result.Sensitivity = SensitivityChoicesTypeTextParser.Parse(value_Sensitivity);
                result.SensitivitySpecified = true;
                break;
            // The date range is read by RulePredicateDateRangeReader, and the size range by RulePredicateSizeRangeReader on the next case. Each gets
            // only its own subtree.
            case "WithinDateRange":
                dateRangeSerializer = RulePredicateDateRangeReader.GetReader("WithinDateRange");
                result.WithinDateRange = dateRangeSerializer.Read(reader.ReadSubtree());
                SkipToEndElement(reader, "WithinDateRange");
                break;
            case "WithinSizeRange":
                sizeRangeSerializer = RulePredicateSizeRangeReader.GetReader("WithinSizeRange");
                result.WithinSizeRange = sizeRangeSerializer.Read(reader.ReadSubtree());
                SkipToEndElement(reader, "WithinSizeRange");
                break;
            }
    }
    if (NeedsAdvance) {
    Advance(reader);
    }
    }
    while(HasMoreNodes(reader));
    }
	}
	/// <summary>
	/// Reads a date range into a RulePredicateDateRange. Each end of the range is optional and has its own presence
	/// flag, so a range can be open on either side.
	/// </summary>
	internal class RulePredicateDateRangeReader : XmlObjectReader<RulePredicateDateRange> {
		
		public RulePredicateDateRangeReader(String name) : base(name) {
		}
		
		public static RulePredicateDateRangeReader GetReader(string name) {
			RulePredicateDateRangeReader result = XmlReaderCache.Find<RulePredicateDateRangeReader>(name);
			if (result == null) {
				result = new RulePredicateDateRangeReader(name);
				XmlReaderCache.Add(result);
			}
			return result;
		}
	
    public override void Read(System.Xml.XmlReader reader, RulePredicateDateRange result) {
    if (IsAtStart(reader)) Advance(reader);
    do {
    if (((reader.NodeType == System.Xml.XmlNodeType.Element)
                || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
    switch (reader.LocalName) {
            case "StartDateTime":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_StartDateTime = reader.Value;
                // Convert.ToDateTime parses the text using the current culture. Text it cannot
                // parse throws FormatException.
                result.StartDateTime = System.Convert.ToDateTime(value_StartDateTime);
                // C is set only after a successful parse. If parsing throws, D and C both keep
                // their earlier values.
                result.StartDateTimeSpecified = true;
                break;
            case "EndDateTime":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_EndDateTime = reader.Value;
                result.EndDateTime = System.Convert.ToDateTime(value_EndDateTime);
                result.EndDateTimeSpecified = true;
                break;
            }
    }
    if (NeedsAdvance) {
    Advance(reader);
    }
    }
    while(HasMoreNodes(reader));
    }
	}
	/// <summary>
	/// Reads a size range into a RulePredicateSizeRange. The minimum and the maximum are each optional, and each has a
	/// presence flag.
	/// </summary>
	internal class RulePredicateSizeRangeReader : XmlObjectReader<RulePredicateSizeRange> {
		
		public RulePredicateSizeRangeReader(String name) : base(name) {
		}
		
		public static RulePredicateSizeRangeReader GetReader(string name) {
			RulePredicateSizeRangeReader result = XmlReaderCache.Find<RulePredicateSizeRangeReader>(name);
			if (result == null) {
				result = new RulePredicateSizeRangeReader(name);
				XmlReaderCache.Add(result);
			}
			return result;
		}
	
    public override void Read(System.Xml.XmlReader reader, RulePredicateSizeRange result) {
    if (IsAtStart(reader)) Advance(reader);
    do {
    if (((reader.NodeType == System.Xml.XmlNodeType.Element)
                || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
    switch (reader.LocalName) {
            case "MinimumSize":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_MinimumSize = reader.Value;
                // The size is parsed as Int32, so values above 2147483647 throw OverflowException.
                // Negative text such as "-5" parses without error.
                result.MinimumSize = System.Convert.ToInt32(value_MinimumSize);
                result.MinimumSizeSpecified = true;
                break;
            case "MaximumSize":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_MaximumSize = reader.Value;
                // A is set only after O has parsed. Nothing here checks that the minimum is not
                // larger than the maximum.
                result.MaximumSize = System.Convert.ToInt32(value_MaximumSize);
                result.MaximumSizeSpecified = true;
                break;
            }
    }
    if (NeedsAdvance) {
    Advance(reader);
    }
    }
    while(HasMoreNodes(reader));
    }
	}
}
