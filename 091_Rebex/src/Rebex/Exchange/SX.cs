using System.Xml;

namespace Rebex.Exchange {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	
	/// <summary>
	/// Reads one server reply into an OJY: the index of the operation the reply refers to, plus any
	/// validation errors it carries.
	/// </summary>
	internal class SX : BE<OJY> {
		VX errorSerializer;
		
		public SX(String name) : base(name) {
		}
		
		/// <summary>
		/// Returns the SX that ZE.R holds for this name. Only when ZE.R returns null is a new one
		/// built and registered through ZE.Q, so later calls with the same name reuse that one.
		/// </summary>
		public static SX UE(string name) {
			SX result = ZE.R<SX>(name);
			if (result == null) {
				result = new SX(name);
				ZE.Q(result);
			}
			return result;
		}
	
    /// <summary>
    /// Fills the given OJY from the reader. Elements are matched by LocalName alone, so a namespace
    /// prefix makes no difference. Elements with other names are passed over.
    /// </summary>
    public override void WE(System.Xml.XmlReader reader, OJY result) {
    if (OE(reader)) AE(reader);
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
                result.D = System.Convert.ToInt32(value_OperationIndex);
                break;
            // Each Error child is parsed by the VX registered under "Error". C always ends up as
            // an array, which is empty when no Error children are present. If the ValidationErrors
            // element is absent, C is not touched.
            case "ValidationErrors":
                System.Xml.XmlReader sub_ValidationErrors = reader.ReadSubtree();
                System.Collections.Generic.List<AJY> list_ValidationErrors = new System.Collections.Generic.List<AJY>();
                while (JE(sub_ValidationErrors)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ValidationErrors.LocalName) {
                        case "Error":
                            errorSerializer = VX.UE("Error");
                            list_ValidationErrors.Add(errorSerializer.WE(sub_ValidationErrors.ReadSubtree()));
                            TE(reader, "Error");
                            break;
                    }
                    }
                    AE(sub_ValidationErrors);
                }
                // ToArray gives the caller its own copy of the list, so later edits to the array
                // do not affect the list.
                result.C = list_ValidationErrors.ToArray();
                break;
            }
    }
    if (YE) {
    AE(reader);
    }    }
    while(RE(reader));
    }
	}
	/// <summary>
	/// Reads one validation error into an AJY: an error code, a message, the value of the field at
	/// fault, and the field's URI.
	/// </summary>
	internal class VX : BE<AJY> {
		
		public VX(String name) : base(name) {
		}
		
		public static VX UE(string name) {
			VX result = ZE.R<VX>(name);
			if (result == null) {
				result = new VX(name);
				ZE.Q(result);
			}
			return result;
		}
	
    /// <summary>
    /// Fills the given AJY. Any element missing from the reply leaves its field as it was.
    /// </summary>
    public override void WE(System.Xml.XmlReader reader, AJY result) {
    if (OE(reader)) AE(reader);
    do {
    if (((reader.NodeType == System.Xml.XmlNodeType.Element)
                || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
    switch (reader.LocalName) {
            case "ErrorCode":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_ErrorCode = reader.Value;
                // The code text is converted by JVC.D; any failure for unknown text comes from
                // that call.
                result.C = JVC.D(value_ErrorCode);
                break;
            case "ErrorMessage":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_ErrorMessage = reader.Value;
                // The message is stored as raw text, with no conversion.
                result.O = value_ErrorMessage;
                break;
            case "FieldValue":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_FieldValue = reader.Value;
                result.A = value_FieldValue;
                break;
            case "FieldURI":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_FieldURI = reader.Value;
                // The URI text is converted by TVC.D.
                result.D = TVC.D(value_FieldURI);
                break;
            }
    }
    if (YE) {
    AE(reader);
    }
    }
    while(RE(reader));
    }
	}
	/// <summary>
	/// Reads a reply that lists inbox rules into a TJY. Elements it does not recognise are handed
	/// to the shared CS serializer, so fields handled by that type are filled on the same object.
	/// </summary>
	internal class ZX : BE<TJY> {
		CS baseSerializer;
		HX ruleSerializer;
		
		public ZX(String name) : base(name) {
			// The base serializer is looked up with a null name, so every ZX shares whatever CS.UE
			// returns for null.
			baseSerializer = CS.UE(null);
		}
		
		public static ZX UE(string name) {
			ZX result = ZE.R<ZX>(name);
			if (result == null) {
				result = new ZX(name);
				ZE.Q(result);
			}
			return result;
		}
	
    public override void WE(System.Xml.XmlReader reader, TJY result) {
    if (OE(reader)) AE(reader);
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
                result.YW = System.Convert.ToBoolean(value_OutlookRuleBlobExists);
                result.OW = true;
                break;
            // Each Rule child is parsed by the HX registered under "Rule". AW becomes an array in
            // document order, which is empty when InboxRules has no Rule children.
            case "InboxRules":
                System.Xml.XmlReader sub_InboxRules = reader.ReadSubtree();
                System.Collections.Generic.List<JJY> list_InboxRules = new System.Collections.Generic.List<JJY>();
                while (JE(sub_InboxRules)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_InboxRules.LocalName) {
                        case "Rule":
                            ruleSerializer = HX.UE("Rule");
                            list_InboxRules.Add(ruleSerializer.WE(sub_InboxRules.ReadSubtree()));
                            TE(reader, "Rule");
                            break;
                    }
                    }
                    AE(sub_InboxRules);
                }
                result.AW = list_InboxRules.ToArray();
                break;
            // Every other element name goes to CS with the same reader and result. Because of
            // this, adding a case here takes that name away from CS.
            default:
                baseSerializer.WE(reader, result);
                break;
            }
    }
    if (YE) {
    AE(reader);
    }
    }
    while(RE(reader));
    }
	}
	/// <summary>
	/// Reads one inbox rule into a JJY: its id, display name, priority, enabled state, error
	/// states, conditions, exceptions and actions.
	/// </summary>
	internal class HX : BE<JJY> {
		PX predicatesSerializer;
		FX actionsSerializer;
		
		public HX(String name) : base(name) {
		}
		
		public static HX UE(string name) {
			HX result = ZE.R<HX>(name);
			if (result == null) {
				result = new HX(name);
				ZE.Q(result);
			}
			return result;
		}
	
    public override void WE(System.Xml.XmlReader reader, JJY result) {
    if (OE(reader)) AE(reader);
    do {
    if (((reader.NodeType == System.Xml.XmlNodeType.Element)
                || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
    switch (reader.LocalName) {
            case "RuleId":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_RuleId = reader.Value;
                result.D = value_RuleId;
                break;
            case "DisplayName":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_DisplayName = reader.Value;
                result.C = value_DisplayName;
                break;
            case "Priority":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_Priority = reader.Value;
                // Priority is parsed as Int32, with the same FormatException and OverflowException
                // limits as any Int32 text.
                result.O = System.Convert.ToInt32(value_Priority);
                break;
            case "IsEnabled":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsEnabled = reader.Value;
                // IsEnabled has no presence flag, unlike IsNotSupported and IsInError. An absent
                // element and an explicit false therefore both leave A as false, if A was false
                // before.
                result.A = System.Convert.ToBoolean(value_IsEnabled);
                break;
            case "IsNotSupported":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsNotSupported = reader.Value;
                result.T = System.Convert.ToBoolean(value_IsNotSupported);
                // J marks that IsNotSupported was present, whatever its value.
                result.J = true;
                break;
            case "IsInError":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsInError = reader.Value;
                result.R = System.Convert.ToBoolean(value_IsInError);
                // Q marks that IsInError was present, whatever its value.
                result.Q = true;
                break;
            // Conditions and Exceptions have the same shape and are both read by PX. They are
            // registered under different names, so each name gets its own cached PX.
            case "Conditions":
                predicatesSerializer = PX.UE("Conditions");
                // The nested serializer gets only this element's subtree, so it cannot read past
                // the closing tag.
                result.U = predicatesSerializer.WE(reader.ReadSubtree());
                TE(reader, "Conditions");
                break;
            case "Exceptions":
                predicatesSerializer = PX.UE("Exceptions");
                result.L = predicatesSerializer.WE(reader.ReadSubtree());
                TE(reader, "Exceptions");
                break;
            // Actions are read by the FX registered under "Actions", and the result goes into N.
            case "Actions":
                actionsSerializer = FX.UE("Actions");
                result.N = actionsSerializer.WE(reader.ReadSubtree());
                TE(reader, "Actions");
                break;
            }
    }
    if (YE) {
    AE(reader);
    }
    }
    while(RE(reader));
    }
	}
	/// <summary>
	/// Reads a set of rule predicates into an RJY. The same type serves both the conditions and the
	/// exceptions of a rule. Each boolean and enum predicate is paired with a flag that is set only
	/// when the element appears.
	/// </summary>
	internal class PX : BE<RJY> {
		JZ addressSerializer;
		IX dateRangeSerializer;
		BX sizeRangeSerializer;
		
		public PX(String name) : base(name) {
		}
		
		public static PX UE(string name) {
			PX result = ZE.R<PX>(name);
			if (result == null) {
				result = new PX(name);
				ZE.Q(result);
			}
			return result;
		}
	
    public override void WE(System.Xml.XmlReader reader, RJY result) {
    if (OE(reader)) AE(reader);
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
                while (JE(sub_Categories)) {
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
                    AE(sub_Categories);
                }
                result.D = list_Categories.ToArray();
                break;
            case "ContainsBodyStrings":
                System.Xml.XmlReader sub_ContainsBodyStrings = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ContainsBodyStrings = new System.Collections.Generic.List<string>();
                while (JE(sub_ContainsBodyStrings)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ContainsBodyStrings.LocalName) {
                        case "String":
                            sub_ContainsBodyStrings.Read();
                            string value_ContainsBodyStrings = sub_ContainsBodyStrings.Value;
                            list_ContainsBodyStrings.Add(value_ContainsBodyStrings);
                            break;
                    }
                    }
                    AE(sub_ContainsBodyStrings);
                }
                result.C = list_ContainsBodyStrings.ToArray();
                break;
            case "ContainsHeaderStrings":
                System.Xml.XmlReader sub_ContainsHeaderStrings = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ContainsHeaderStrings = new System.Collections.Generic.List<string>();
                while (JE(sub_ContainsHeaderStrings)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ContainsHeaderStrings.LocalName) {
                        case "String":
                            sub_ContainsHeaderStrings.Read();
                            string value_ContainsHeaderStrings = sub_ContainsHeaderStrings.Value;
                            list_ContainsHeaderStrings.Add(value_ContainsHeaderStrings);
                            break;
                    }
                    }
                    AE(sub_ContainsHeaderStrings);
                }
                result.O = list_ContainsHeaderStrings.ToArray();
                break;
            case "ContainsRecipientStrings":
                System.Xml.XmlReader sub_ContainsRecipientStrings = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ContainsRecipientStrings = new System.Collections.Generic.List<string>();
                while (JE(sub_ContainsRecipientStrings)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ContainsRecipientStrings.LocalName) {
                        case "String":
                            sub_ContainsRecipientStrings.Read();
                            string value_ContainsRecipientStrings = sub_ContainsRecipientStrings.Value;
                            list_ContainsRecipientStrings.Add(value_ContainsRecipientStrings);
                            break;
                    }
                    }
                    AE(sub_ContainsRecipientStrings);
                }
                result.A = list_ContainsRecipientStrings.ToArray();
                break;
            case "ContainsSenderStrings":
                System.Xml.XmlReader sub_ContainsSenderStrings = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ContainsSenderStrings = new System.Collections.Generic.List<string>();
                while (JE(sub_ContainsSenderStrings)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ContainsSenderStrings.LocalName) {
                        case "String":
                            sub_ContainsSenderStrings.Read();
                            string value_ContainsSenderStrings = sub_ContainsSenderStrings.Value;
                            list_ContainsSenderStrings.Add(value_ContainsSenderStrings);
                            break;
                    }
                    }
                    AE(sub_ContainsSenderStrings);
                }
                result.T = list_ContainsSenderStrings.ToArray();
                break;
            case "ContainsSubjectOrBodyStrings":
                System.Xml.XmlReader sub_ContainsSubjectOrBodyStrings = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ContainsSubjectOrBodyStrings = new System.Collections.Generic.List<string>();
                while (JE(sub_ContainsSubjectOrBodyStrings)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ContainsSubjectOrBodyStrings.LocalName) {
                        case "String":
                            sub_ContainsSubjectOrBodyStrings.Read();
                            string value_ContainsSubjectOrBodyStrings = sub_ContainsSubjectOrBodyStrings.Value;
                            list_ContainsSubjectOrBodyStrings.Add(value_ContainsSubjectOrBodyStrings);
                            break;
                    }
                    }
                    AE(sub_ContainsSubjectOrBodyStrings);
                }
                result.J = list_ContainsSubjectOrBodyStrings.ToArray();
                break;
            case "ContainsSubjectStrings":
                System.Xml.XmlReader sub_ContainsSubjectStrings = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ContainsSubjectStrings = new System.Collections.Generic.List<string>();
                while (JE(sub_ContainsSubjectStrings)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ContainsSubjectStrings.LocalName) {
                        case "String":
                            sub_ContainsSubjectStrings.Read();
                            string value_ContainsSubjectStrings = sub_ContainsSubjectStrings.Value;
                            list_ContainsSubjectStrings.Add(value_ContainsSubjectStrings);
                            break;
                    }
                    }
                    AE(sub_ContainsSubjectStrings);
                }
                result.R = list_ContainsSubjectStrings.ToArray();
                break;
            // RVC.D converts the text, and U records that the element was present.
            case "FlaggedForAction":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_FlaggedForAction = reader.Value;
                result.Q = RVC.D(value_FlaggedForAction);
                result.U = true;
                break;
            // Each Address child is parsed by the JZ registered under "Address", into a BDY.
            // SentToAddresses below uses the same instance.
            case "FromAddresses":
                System.Xml.XmlReader sub_FromAddresses = reader.ReadSubtree();
                System.Collections.Generic.List<BDY> list_FromAddresses = new System.Collections.Generic.List<BDY>();
                while (JE(sub_FromAddresses)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_FromAddresses.LocalName) {
                        case "Address":
                            addressSerializer = JZ.UE("Address");
                            list_FromAddresses.Add(addressSerializer.WE(sub_FromAddresses.ReadSubtree()));
                            TE(reader, "Address");
                            break;
                    }
                    }
                    AE(sub_FromAddresses);
                }
                result.L = list_FromAddresses.ToArray();
                break;
            case "FromConnectedAccounts":
                System.Xml.XmlReader sub_FromConnectedAccounts = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_FromConnectedAccounts = new System.Collections.Generic.List<string>();
                while (JE(sub_FromConnectedAccounts)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_FromConnectedAccounts.LocalName) {
                        case "String":
                            sub_FromConnectedAccounts.Read();
                            string value_FromConnectedAccounts = sub_FromConnectedAccounts.Value;
                            list_FromConnectedAccounts.Add(value_FromConnectedAccounts);
                            break;
                    }
                    }
                    AE(sub_FromConnectedAccounts);
                }
                result.N = list_FromConnectedAccounts.ToArray();
                break;
            case "HasAttachments":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_HasAttachments = reader.Value;
                // From here to IsVoicemail, each boolean sets a value field and its presence flag
                // together. For example, <HasAttachments>false</HasAttachments> leaves V false and
                // sets Z to true.
                result.V = System.Convert.ToBoolean(value_HasAttachments);
                result.Z = true;
                break;
            case "Importance":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_Importance = reader.Value;
                // ISC.D converts the importance text, and B records that the element was present.
                result.I = ISC.D(value_Importance);
                result.B = true;
                break;
            case "IsApprovalRequest":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsApprovalRequest = reader.Value;
                result.M = System.Convert.ToBoolean(value_IsApprovalRequest);
                result.DC = true;
                break;
            case "IsAutomaticForward":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsAutomaticForward = reader.Value;
                result.WC = System.Convert.ToBoolean(value_IsAutomaticForward);
                result.YC = true;
                break;
            case "IsAutomaticReply":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsAutomaticReply = reader.Value;
                result.OC = System.Convert.ToBoolean(value_IsAutomaticReply);
                result.AC = true;
                break;
            case "IsEncrypted":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsEncrypted = reader.Value;
                result.TC = System.Convert.ToBoolean(value_IsEncrypted);
                result.JC = true;
                break;
            case "IsMeetingRequest":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsMeetingRequest = reader.Value;
                result.RC = System.Convert.ToBoolean(value_IsMeetingRequest);
                result.QC = true;
                break;
            case "IsMeetingResponse":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsMeetingResponse = reader.Value;
                result.KC = System.Convert.ToBoolean(value_IsMeetingResponse);
                result.UC = true;
                break;
            case "IsNDR":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsNDR = reader.Value;
                result.GC = System.Convert.ToBoolean(value_IsNDR);
                result.LC = true;
                break;
            case "IsPermissionControlled":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsPermissionControlled = reader.Value;
                result.NC = System.Convert.ToBoolean(value_IsPermissionControlled);
                result.EC = true;
                break;
            case "IsReadReceipt":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsReadReceipt = reader.Value;
                result.SC = System.Convert.ToBoolean(value_IsReadReceipt);
                result.VC = true;
                break;
            case "IsSigned":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsSigned = reader.Value;
                result.ZC = System.Convert.ToBoolean(value_IsSigned);
                result.HC = true;
                break;
            case "IsVoicemail":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_IsVoicemail = reader.Value;
                result.PC = System.Convert.ToBoolean(value_IsVoicemail);
                result.IC = true;
                break;
            // The item-class names are stored as raw text, with no checking.
            case "ItemClasses":
                System.Xml.XmlReader sub_ItemClasses = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_ItemClasses = new System.Collections.Generic.List<string>();
                while (JE(sub_ItemClasses)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_ItemClasses.LocalName) {
                        case "String":
                            sub_ItemClasses.Read();
                            string value_ItemClasses = sub_ItemClasses.Value;
                            list_ItemClasses.Add(value_ItemClasses);
                            break;
                    }
                    }
                    AE(sub_ItemClasses);
                }
                result.BC = list_ItemClasses.ToArray();
                break;
            case "MessageClassifications":
                System.Xml.XmlReader sub_MessageClassifications = reader.ReadSubtree();
                System.Collections.Generic.List<string> list_MessageClassifications = new System.Collections.Generic.List<string>();
                while (JE(sub_MessageClassifications)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_MessageClassifications.LocalName) {
                        case "String":
                            sub_MessageClassifications.Read();
                            string value_MessageClassifications = sub_MessageClassifications.Value;
                            list_MessageClassifications.Add(value_MessageClassifications);
                            break;
                    }
                    }
                    AE(sub_MessageClassifications);
                }
                result.FC = list_MessageClassifications.ToArray();
                break;
            case "NotSentToMe":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_NotSentToMe = reader.Value;
                result.XC = System.Convert.ToBoolean(value_NotSentToMe);
                result.MC = true;
                break;
            case "SentCcMe":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_SentCcMe = reader.Value;
                result.DW = System.Convert.ToBoolean(value_SentCcMe);
                result.CW = true;
                break;
            case "SentOnlyToMe":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_SentOnlyToMe = reader.Value;
                result.WW = System.Convert.ToBoolean(value_SentOnlyToMe);
                // Here YW is the presence flag for SentOnlyToMe. On RJY it is not the same field
                // as the YW on TJY.
                result.YW = true;
                break;
            case "SentToAddresses":
                System.Xml.XmlReader sub_SentToAddresses = reader.ReadSubtree();
                System.Collections.Generic.List<BDY> list_SentToAddresses = new System.Collections.Generic.List<BDY>();
                while (JE(sub_SentToAddresses)) {
                    if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                    switch (sub_SentToAddresses.LocalName) {
                        case "Address":
                            addressSerializer = JZ.UE("Address");
                            list_SentToAddresses.Add(addressSerializer.WE(sub_SentToAddresses.ReadSubtree()));
                            TE(reader, "Address");
                            break;
                    }
                    }
                    AE(sub_SentToAddresses);
                }
                // OW on RJY holds the sent-to address array, not a flag.
                result.OW = list_SentToAddresses.ToArray();
                break;
            case "SentToMe":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_SentToMe = reader.Value;
                result.AW = System.Convert.ToBoolean(value_SentToMe);
                result.TW = true;
                break;
            case "SentToOrCcMe":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_SentToOrCcMe = reader.Value;
                result.JW = System.Convert.ToBoolean(value_SentToOrCcMe);
                result.RW = true;
                break;
            case "Sensitivity":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_Sensitivity = reader.Value;
                // MEC.D converts the sensitivity text, and KW records that the element was
                // present.
                result.QW = MEC.D(value_Sensitivity);
                result.KW = true;
                break;
            // The date range is read by IX, and the size range by BX on the next case. Each gets
            // only its own subtree.
            case "WithinDateRange":
                dateRangeSerializer = IX.UE("WithinDateRange");
                result.UW = dateRangeSerializer.WE(reader.ReadSubtree());
                TE(reader, "WithinDateRange");
                break;
            case "WithinSizeRange":
                sizeRangeSerializer = BX.UE("WithinSizeRange");
                result.GW = sizeRangeSerializer.WE(reader.ReadSubtree());
                TE(reader, "WithinSizeRange");
                break;
            }
    }
    if (YE) {
    AE(reader);
    }
    }
    while(RE(reader));
    }
	}
	/// <summary>
	/// Reads a date range into a QJY. Each end of the range is optional and has its own presence
	/// flag, so a range can be open on either side.
	/// </summary>
	internal class IX : BE<QJY> {
		
		public IX(String name) : base(name) {
		}
		
		public static IX UE(string name) {
			IX result = ZE.R<IX>(name);
			if (result == null) {
				result = new IX(name);
				ZE.Q(result);
			}
			return result;
		}
	
    public override void WE(System.Xml.XmlReader reader, QJY result) {
    if (OE(reader)) AE(reader);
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
                result.D = System.Convert.ToDateTime(value_StartDateTime);
                // C is set only after a successful parse. If parsing throws, D and C both keep
                // their earlier values.
                result.C = true;
                break;
            case "EndDateTime":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_EndDateTime = reader.Value;
                result.O = System.Convert.ToDateTime(value_EndDateTime);
                result.A = true;
                break;
            }
    }
    if (YE) {
    AE(reader);
    }
    }
    while(RE(reader));
    }
	}
	/// <summary>
	/// Reads a size range into a KJY. The minimum and the maximum are each optional, and each has a
	/// presence flag.
	/// </summary>
	internal class BX : BE<KJY> {
		
		public BX(String name) : base(name) {
		}
		
		public static BX UE(string name) {
			BX result = ZE.R<BX>(name);
			if (result == null) {
				result = new BX(name);
				ZE.Q(result);
			}
			return result;
		}
	
    public override void WE(System.Xml.XmlReader reader, KJY result) {
    if (OE(reader)) AE(reader);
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
                result.D = System.Convert.ToInt32(value_MinimumSize);
                result.C = true;
                break;
            case "MaximumSize":
                if (reader.IsEmptyElement) break;
                reader.Read();
                string value_MaximumSize = reader.Value;
                // A is set only after O has parsed. Nothing here checks that the minimum is not
                // larger than the maximum.
                result.O = System.Convert.ToInt32(value_MaximumSize);
                result.A = true;
                break;
            }
    }
    if (YE) {
    AE(reader);
    }
    }
    while(RE(reader));
    }
	}
}
