/*
 * Defines ExchangeUser, a Google.Protobuf message with 74 optional fields, numbered 1 to 75
 * without 49, each held as a NullableString or NullableBool wrapper where a null reference means
 * the field is absent. Bytes come in through Parser or MergeFrom(CodedInputStream), which hand
 * control to InternalMergeFrom. That method switches on each decoded tag, creates a wrapper the
 * first time its field appears, reads into it, and stores any other tag in _unknownFields. On the
 * way out, WriteTo reaches InternalWriteTo, which emits the present fields in ascending number and
 * then the unknown tags; CalculateSize must add up exactly those bytes. The copy constructor,
 * Equals, GetHashCode and MergeFrom(ExchangeUser) walk the same field list, so a field changed in
 * one of these paths has to be changed in all of them.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.Asset.GRPC {
#region Messages
public sealed partial class ExchangeUser : pb::IMessage<ExchangeUser>
    , pb::IBufferMessage
    , pb::IDeepCloneable<ExchangeUser>
{
    /// <summary>
    /// Single shared parser whose factory builds a fresh, empty ExchangeUser for every parse, so a
    /// decoded message never shares its wrappers with an earlier result.
    /// </summary>
    private static readonly pb::MessageParser<ExchangeUser> _parser = new pb::MessageParser<ExchangeUser>(() => new ExchangeUser());
    /// <summary>
    /// Holds every tag this class has no case for, such as a field 49 or a known field number sent
    /// with a wire type other than length-delimited. It stays null until the first such tag
    /// arrives. It is then cloned, compared, hashed, sized and written again together with the
    /// known fields, so it survives a parse-and-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Entry point for decoding; each Parser.ParseFrom call returns a new ExchangeUser filled
    /// through InternalMergeFrom.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<ExchangeUser> Parser { get { return _parser; } }

    /// <summary>
    /// Finds this message's reflection descriptor by position 560 in AssetReflection's message type
    /// list, so the result is right only while that list keeps its order.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[560]; }
    }

    /// <summary>
    /// Explicit IMessage implementation that forwards to the static Descriptor, so code holding
    /// only an IMessage reaches the same descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves all 74 fields and _unknownFields null, so a new instance writes no bytes,
    /// CalculateSize returns 0 and GetHashCode returns 1.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ExchangeUser() {
    }

    /// <summary>
    /// Deep copy: each non-null wrapper is replaced by its own Clone and each null stays null, so
    /// later edits to one message's sub-messages do not reach the other. The list of assignments
    /// has to match the field declarations one for one, because a field left out here would always
    /// come back null from Clone.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ExchangeUser(ExchangeUser other) : this() {
      // The null test keeps Clone from being called on a null wrapper and keeps an absent field
      // absent, instead of turning it into an empty wrapper that InternalWriteTo would then emit.
      exchangeUserId_ = other.exchangeUserId_ != null ? other.exchangeUserId_.Clone() : null;
      exchangeServerId_ = other.exchangeServerId_ != null ? other.exchangeServerId_.Clone() : null;
      name_ = other.name_ != null ? other.name_.Clone() : null;
      samAccountName_ = other.samAccountName_ != null ? other.samAccountName_.Clone() : null;
      isSecurityPrincipal_ = other.isSecurityPrincipal_ != null ? other.isSecurityPrincipal_.Clone() : null;
      sid_ = other.sid_ != null ? other.sid_.Clone() : null;
      sidHistory_ = other.sidHistory_ != null ? other.sidHistory_.Clone() : null;
      userPrincipalName_ = other.userPrincipalName_ != null ? other.userPrincipalName_.Clone() : null;
      resetPasswordOnNextLogon_ = other.resetPasswordOnNextLogon_ != null ? other.resetPasswordOnNextLogon_.Clone() : null;
      certificateSubject_ = other.certificateSubject_ != null ? other.certificateSubject_.Clone() : null;
      remotePowerShellEnabled_ = other.remotePowerShellEnabled_ != null ? other.remotePowerShellEnabled_.Clone() : null;
      microsoftOnlineServicesId_ = other.microsoftOnlineServicesId_ != null ? other.microsoftOnlineServicesId_.Clone() : null;
      userAccountControl_ = other.userAccountControl_ != null ? other.userAccountControl_.Clone() : null;
      organizationalUnit_ = other.organizationalUnit_ != null ? other.organizationalUnit_.Clone() : null;
      isLinked_ = other.isLinked_ != null ? other.isLinked_.Clone() : null;
      linkedMasterAccount_ = other.linkedMasterAccount_ != null ? other.linkedMasterAccount_.Clone() : null;
      isSoftDeletedByRemove_ = other.isSoftDeletedByRemove_ != null ? other.isSoftDeletedByRemove_.Clone() : null;
      isSoftDeletedByDisable_ = other.isSoftDeletedByDisable_ != null ? other.isSoftDeletedByDisable_.Clone() : null;
      whenSoftDeleted_ = other.whenSoftDeleted_ != null ? other.whenSoftDeleted_.Clone() : null;
      legacyExchangeDN_ = other.legacyExchangeDN_ != null ? other.legacyExchangeDN_.Clone() : null;
      accountDisabled_ = other.accountDisabled_ != null ? other.accountDisabled_.Clone() : null;
      authenticationPolicy_ = other.authenticationPolicy_ != null ? other.authenticationPolicy_.Clone() : null;
      mailboxLocations_ = other.mailboxLocations_ != null ? other.mailboxLocations_.Clone() : null;
      administrativeUnits_ = other.administrativeUnits_ != null ? other.administrativeUnits_.Clone() : null;
      assistantName_ = other.assistantName_ != null ? other.assistantName_.Clone() : null;
      city_ = other.city_ != null ? other.city_.Clone() : null;
      company_ = other.company_ != null ? other.company_.Clone() : null;
      countryOrRegion_ = other.countryOrRegion_ != null ? other.countryOrRegion_.Clone() : null;
      department_ = other.department_ != null ? other.department_.Clone() : null;
      directReports_ = other.directReports_ != null ? other.directReports_.Clone() : null;
      displayName_ = other.displayName_ != null ? other.displayName_.Clone() : null;
      fax_ = other.fax_ != null ? other.fax_.Clone() : null;
      firstName_ = other.firstName_ != null ? other.firstName_.Clone() : null;
      lastName_ = other.lastName_ != null ? other.lastName_.Clone() : null;
      geoCoordinates_ = other.geoCoordinates_ != null ? other.geoCoordinates_.Clone() : null;
      homePhone_ = other.homePhone_ != null ? other.homePhone_.Clone() : null;
      initials_ = other.initials_ != null ? other.initials_.Clone() : null;
      isDirSynced_ = other.isDirSynced_ != null ? other.isDirSynced_.Clone() : null;
      manager_ = other.manager_ != null ? other.manager_.Clone() : null;
      mobilePhone_ = other.mobilePhone_ != null ? other.mobilePhone_.Clone() : null;
      notes_ = other.notes_ != null ? other.notes_.Clone() : null;
      office_ = other.office_ != null ? other.office_.Clone() : null;
      otherFax_ = other.otherFax_ != null ? other.otherFax_.Clone() : null;
      otherHomePhone_ = other.otherHomePhone_ != null ? other.otherHomePhone_.Clone() : null;
      otherTelephone_ = other.otherTelephone_ != null ? other.otherTelephone_.Clone() : null;
      pager_ = other.pager_ != null ? other.pager_.Clone() : null;
      phone_ = other.phone_ != null ? other.phone_.Clone() : null;
      phoneticDisplayName_ = other.phoneticDisplayName_ != null ? other.phoneticDisplayName_.Clone() : null;
      postOfficeBox_ = other.postOfficeBox_ != null ? other.postOfficeBox_.Clone() : null;
      recipientType_ = other.recipientType_ != null ? other.recipientType_.Clone() : null;
      recipientTypeDetails_ = other.recipientTypeDetails_ != null ? other.recipientTypeDetails_.Clone() : null;
      simpleDisplayName_ = other.simpleDisplayName_ != null ? other.simpleDisplayName_.Clone() : null;
      stateOrProvince_ = other.stateOrProvince_ != null ? other.stateOrProvince_.Clone() : null;
      streetAddress_ = other.streetAddress_ != null ? other.streetAddress_.Clone() : null;
      title_ = other.title_ != null ? other.title_.Clone() : null;
      uMDialPlan_ = other.uMDialPlan_ != null ? other.uMDialPlan_.Clone() : null;
      uMDtmfMap_ = other.uMDtmfMap_ != null ? other.uMDtmfMap_.Clone() : null;
      allowUMCallsFromNonUsers_ = other.allowUMCallsFromNonUsers_ != null ? other.allowUMCallsFromNonUsers_.Clone() : null;
      webPage_ = other.webPage_ != null ? other.webPage_.Clone() : null;
      telephoneAssistant_ = other.telephoneAssistant_ != null ? other.telephoneAssistant_.Clone() : null;
      windowsEmailAddress_ = other.windowsEmailAddress_ != null ? other.windowsEmailAddress_.Clone() : null;
      uMCallingLineIds_ = other.uMCallingLineIds_ != null ? other.uMCallingLineIds_.Clone() : null;
      seniorityIndex_ = other.seniorityIndex_ != null ? other.seniorityIndex_.Clone() : null;
      voiceMailSettings_ = other.voiceMailSettings_ != null ? other.voiceMailSettings_.Clone() : null;
      identity_ = other.identity_ != null ? other.identity_.Clone() : null;
      isValid_ = other.isValid_ != null ? other.isValid_.Clone() : null;
      exchangeVersion_ = other.exchangeVersion_ != null ? other.exchangeVersion_.Clone() : null;
      distinguishedName_ = other.distinguishedName_ != null ? other.distinguishedName_.Clone() : null;
      guid_ = other.guid_ != null ? other.guid_.Clone() : null;
      whenChangedUTC_ = other.whenChangedUTC_ != null ? other.whenChangedUTC_.Clone() : null;
      whenCreatedUTC_ = other.whenCreatedUTC_ != null ? other.whenCreatedUTC_.Clone() : null;
      exchangeUserKey_ = other.exchangeUserKey_ != null ? other.exchangeUserKey_.Clone() : null;
      exchangeServerKey_ = other.exchangeServerKey_ != null ? other.exchangeServerKey_.Clone() : null;
      postalCode_ = other.postalCode_ != null ? other.postalCode_.Clone() : null;
      // UnknownFieldSet.Clone is a static call, so a source with no unknown tags leaves the copy's
      // set null as well.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Returns a deep copy made by the copy constructor; the copy compares Equal to this instance
    /// until either one is changed.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ExchangeUser Clone() {
      return new ExchangeUser(this);
    }

    /// <summary>Field number for the "ExchangeUserId" field.</summary>
    public const int ExchangeUserIdFieldNumber = 1;
    /// <summary>
    /// Field 1. A null reference is how absence is expressed: InternalWriteTo and CalculateSize
    /// skip the field, and Equals counts two nulls as equal. When set, the field is written under
    /// tag 10, that is 1 × 8 + 2 for a length-delimited message, and that tag fits in a single
    /// byte.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString exchangeUserId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ExchangeUserId {
      get { return exchangeUserId_; }
      set {
        // Stores the caller's instance itself, with no copy and no null check; assigning null
        // clears the field. Because the reference is shared, a later MergeFrom or parse into this
        // message changes that same object wherever else it is held.
        exchangeUserId_ = value;
      }
    }

    /// <summary>Field number for the "ExchangeServerId" field.</summary>
    public const int ExchangeServerIdFieldNumber = 2;
    /// <summary>
    /// Field 2, tag 18 (2 × 8 + 2), one tag byte on the wire; it follows the same null-means-absent
    /// rule as field 1.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString exchangeServerId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ExchangeServerId {
      get { return exchangeServerId_; }
      set {
        exchangeServerId_ = value;
      }
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 3;
    /// <summary>
    /// Field 3, tag 26. Like every field here it is a wrapper message, not a bare string, so an
    /// empty but non-null wrapper is still written and still counts as different from null in
    /// Equals.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString name_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Name {
      get { return name_; }
      set {
        name_ = value;
      }
    }

    /// <summary>Field number for the "SamAccountName" field.</summary>
    public const int SamAccountNameFieldNumber = 4;
    /// <summary>
    /// Field 4, tag 34, one tag byte; CalculateSize charges 1 plus the wrapper's length-prefixed
    /// size for it.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString samAccountName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString SamAccountName {
      get { return samAccountName_; }
      set {
        samAccountName_ = value;
      }
    }

    /// <summary>Field number for the "IsSecurityPrincipal" field.</summary>
    public const int IsSecurityPrincipalFieldNumber = 5;
    /// <summary>
    /// Field 5, tag 42, the first of nine NullableBool fields; the other 65 fields are
    /// NullableString. Null here means no value was given at all, which is not the same as a
    /// non-null wrapper: only the wrapper is written, and Equals tells the two apart.
    /// </summary>
    private NullableBool isSecurityPrincipal_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool IsSecurityPrincipal {
      get { return isSecurityPrincipal_; }
      set {
        isSecurityPrincipal_ = value;
      }
    }

    /// <summary>Field number for the "Sid" field.</summary>
    public const int SidFieldNumber = 6;
    /// <summary>
    /// Field 6, tag 50, one tag byte; case 50 in InternalMergeFrom reads it back.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString sid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Sid {
      get { return sid_; }
      set {
        sid_ = value;
      }
    }

    /// <summary>Field number for the "SidHistory" field.</summary>
    public const int SidHistoryFieldNumber = 7;
    /// <summary>
    /// Field 7, tag 58. It is a single wrapper, not a repeated field, so a second tag 58 in the
    /// input is merged into the same wrapper rather than appended.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString sidHistory_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString SidHistory {
      get { return sidHistory_; }
      set {
        sidHistory_ = value;
      }
    }

    /// <summary>Field number for the "UserPrincipalName" field.</summary>
    public const int UserPrincipalNameFieldNumber = 8;
    /// <summary>
    /// Field 8, tag 66, one tag byte.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString userPrincipalName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UserPrincipalName {
      get { return userPrincipalName_; }
      set {
        userPrincipalName_ = value;
      }
    }

    /// <summary>Field number for the "ResetPasswordOnNextLogon" field.</summary>
    public const int ResetPasswordOnNextLogonFieldNumber = 9;
    /// <summary>
    /// Field 9, tag 74, a NullableBool, so InternalMergeFrom and MergeFrom create it with new
    /// NullableBool() rather than a NullableString.
    /// </summary>
    private NullableBool resetPasswordOnNextLogon_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool ResetPasswordOnNextLogon {
      get { return resetPasswordOnNextLogon_; }
      set {
        resetPasswordOnNextLogon_ = value;
      }
    }

    /// <summary>Field number for the "CertificateSubject" field.</summary>
    public const int CertificateSubjectFieldNumber = 10;
    /// <summary>
    /// Field 10, tag 82, one tag byte.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString certificateSubject_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CertificateSubject {
      get { return certificateSubject_; }
      set {
        certificateSubject_ = value;
      }
    }

    /// <summary>Field number for the "RemotePowerShellEnabled" field.</summary>
    public const int RemotePowerShellEnabledFieldNumber = 11;
    /// <summary>
    /// Field 11, tag 90, a NullableBool.
    /// </summary>
    private NullableBool remotePowerShellEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool RemotePowerShellEnabled {
      get { return remotePowerShellEnabled_; }
      set {
        remotePowerShellEnabled_ = value;
      }
    }

    /// <summary>Field number for the "MicrosoftOnlineServicesId" field.</summary>
    public const int MicrosoftOnlineServicesIdFieldNumber = 12;
    /// <summary>
    /// Field 12, tag 98, one tag byte.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString microsoftOnlineServicesId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString MicrosoftOnlineServicesId {
      get { return microsoftOnlineServicesId_; }
      set {
        microsoftOnlineServicesId_ = value;
      }
    }

    /// <summary>Field number for the "UserAccountControl" field.</summary>
    public const int UserAccountControlFieldNumber = 13;
    /// <summary>
    /// Field 13, tag 106, held in a NullableString wrapper like most fields of this message.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString userAccountControl_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UserAccountControl {
      get { return userAccountControl_; }
      set {
        userAccountControl_ = value;
      }
    }

    /// <summary>Field number for the "OrganizationalUnit" field.</summary>
    public const int OrganizationalUnitFieldNumber = 14;
    /// <summary>
    /// Field 14, tag 114, one tag byte.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString organizationalUnit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString OrganizationalUnit {
      get { return organizationalUnit_; }
      set {
        organizationalUnit_ = value;
      }
    }

    /// <summary>Field number for the "IsLinked" field.</summary>
    public const int IsLinkedFieldNumber = 15;
    /// <summary>
    /// Field 15, tag 122, a NullableBool, and the last field whose tag fits in one varint byte: 15
    /// × 8 + 2 = 122 is below 128, while field 16 gives 130.
    /// </summary>
    private NullableBool isLinked_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool IsLinked {
      get { return isLinked_; }
      set {
        isLinked_ = value;
      }
    }

    /// <summary>Field number for the "LinkedMasterAccount" field.</summary>
    public const int LinkedMasterAccountFieldNumber = 16;
    /// <summary>
    /// Field 16, tag 130, which needs two varint bytes, 130 and 1. The low seven bits of 130 are 2,
    /// written with the continuation bit as 2 + 128 = 130, and the remaining 128 becomes a second
    /// byte of 1. From this field on, CalculateSize charges two tag bytes per field.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString linkedMasterAccount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LinkedMasterAccount {
      get { return linkedMasterAccount_; }
      set {
        linkedMasterAccount_ = value;
      }
    }

    /// <summary>Field number for the "IsSoftDeletedByRemove" field.</summary>
    public const int IsSoftDeletedByRemoveFieldNumber = 17;
    /// <summary>
    /// Field 17, tag 138, written as bytes 138, 1; a NullableBool.
    /// </summary>
    private NullableBool isSoftDeletedByRemove_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool IsSoftDeletedByRemove {
      get { return isSoftDeletedByRemove_; }
      set {
        isSoftDeletedByRemove_ = value;
      }
    }

    /// <summary>Field number for the "IsSoftDeletedByDisable" field.</summary>
    public const int IsSoftDeletedByDisableFieldNumber = 18;
    /// <summary>
    /// Field 18, tag 146, written as 146, 1; a NullableBool.
    /// </summary>
    private NullableBool isSoftDeletedByDisable_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool IsSoftDeletedByDisable {
      get { return isSoftDeletedByDisable_; }
      set {
        isSoftDeletedByDisable_ = value;
      }
    }

    /// <summary>Field number for the "WhenSoftDeleted" field.</summary>
    public const int WhenSoftDeletedFieldNumber = 19;
    /// <summary>
    /// Field 19, tag 154, written as 154, 1, and held in a NullableString wrapper.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString whenSoftDeleted_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString WhenSoftDeleted {
      get { return whenSoftDeleted_; }
      set {
        whenSoftDeleted_ = value;
      }
    }

    /// <summary>Field number for the "LegacyExchangeDN" field.</summary>
    public const int LegacyExchangeDNFieldNumber = 20;
    /// <summary>
    /// Field 20, tag 162, written as 162, 1.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString legacyExchangeDN_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LegacyExchangeDN {
      get { return legacyExchangeDN_; }
      set {
        legacyExchangeDN_ = value;
      }
    }

    /// <summary>Field number for the "AccountDisabled" field.</summary>
    public const int AccountDisabledFieldNumber = 21;
    /// <summary>
    /// Field 21, tag 170, written as 170, 1; a NullableBool whose null state Equals distinguishes
    /// from any set wrapper.
    /// </summary>
    private NullableBool accountDisabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool AccountDisabled {
      get { return accountDisabled_; }
      set {
        accountDisabled_ = value;
      }
    }

    /// <summary>Field number for the "AuthenticationPolicy" field.</summary>
    public const int AuthenticationPolicyFieldNumber = 22;
    /// <summary>
    /// Field 22, tag 178, written as 178, 1.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString authenticationPolicy_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AuthenticationPolicy {
      get { return authenticationPolicy_; }
      set {
        authenticationPolicy_ = value;
      }
    }

    /// <summary>Field number for the "MailboxLocations" field.</summary>
    public const int MailboxLocationsFieldNumber = 23;
    /// <summary>
    /// Field 23, tag 186, written as 186, 1; a single wrapper rather than a list, so repeated
    /// occurrences in the input merge into it.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString mailboxLocations_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString MailboxLocations {
      get { return mailboxLocations_; }
      set {
        mailboxLocations_ = value;
      }
    }

    /// <summary>Field number for the "AdministrativeUnits" field.</summary>
    public const int AdministrativeUnitsFieldNumber = 24;
    /// <summary>
    /// Field 24, tag 194, written as 194, 1; also a single wrapper.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString administrativeUnits_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AdministrativeUnits {
      get { return administrativeUnits_; }
      set {
        administrativeUnits_ = value;
      }
    }

    /// <summary>Field number for the "AssistantName" field.</summary>
    public const int AssistantNameFieldNumber = 25;
    /// <summary>
    /// Field 25, tag 202, written as 202, 1.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString assistantName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AssistantName {
      get { return assistantName_; }
      set {
        assistantName_ = value;
      }
    }

    /// <summary>Field number for the "City" field.</summary>
    public const int CityFieldNumber = 26;
    /// <summary>
    /// Field 26, tag 210, written as 210, 1.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString city_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString City {
      get { return city_; }
      set {
        city_ = value;
      }
    }

    /// <summary>Field number for the "Company" field.</summary>
    public const int CompanyFieldNumber = 27;
    /// <summary>
    /// Field 27, tag 218, written as 218, 1.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString company_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Company {
      get { return company_; }
      set {
        company_ = value;
      }
    }

    /// <summary>Field number for the "CountryOrRegion" field.</summary>
    public const int CountryOrRegionFieldNumber = 28;
    /// <summary>
    /// Field 28, tag 226, written as 226, 1.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString countryOrRegion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString CountryOrRegion {
      get { return countryOrRegion_; }
      set {
        countryOrRegion_ = value;
      }
    }

    /// <summary>Field number for the "Department" field.</summary>
    public const int DepartmentFieldNumber = 29;
    /// <summary>
    /// Field 29, tag 234, written as 234, 1.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString department_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Department {
      get { return department_; }
      set {
        department_ = value;
      }
    }

    /// <summary>Field number for the "DirectReports" field.</summary>
    public const int DirectReportsFieldNumber = 30;
    /// <summary>
    /// Field 30, tag 242, written as 242, 1; a single wrapper, so repeated tags in the input merge
    /// into it.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString directReports_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DirectReports {
      get { return directReports_; }
      set {
        directReports_ = value;
      }
    }

    /// <summary>Field number for the "DisplayName" field.</summary>
    public const int DisplayNameFieldNumber = 31;
    /// <summary>
    /// Field 31, tag 250, written as 250, 1; it is the last field whose second tag byte is 1,
    /// because 250 = 1 × 128 + 122.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString displayName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DisplayName {
      get { return displayName_; }
      set {
        displayName_ = value;
      }
    }

    /// <summary>Field number for the "Fax" field.</summary>
    public const int FaxFieldNumber = 32;
    /// <summary>
    /// Field 32, tag 258, written as 130, 2 because 258 = 2 × 128 + 2; still two tag bytes, which
    /// matches the cost in CalculateSize.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString fax_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Fax {
      get { return fax_; }
      set {
        fax_ = value;
      }
    }

    /// <summary>Field number for the "FirstName" field.</summary>
    public const int FirstNameFieldNumber = 33;
    /// <summary>
    /// Field 33, tag 266, written as 138, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString firstName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString FirstName {
      get { return firstName_; }
      set {
        firstName_ = value;
      }
    }

    /// <summary>Field number for the "LastName" field.</summary>
    public const int LastNameFieldNumber = 34;
    /// <summary>
    /// Field 34, tag 274, written as 146, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString lastName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString LastName {
      get { return lastName_; }
      set {
        lastName_ = value;
      }
    }

    /// <summary>Field number for the "GeoCoordinates" field.</summary>
    public const int GeoCoordinatesFieldNumber = 35;
    /// <summary>
    /// Field 35, tag 282, written as 154, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString geoCoordinates_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString GeoCoordinates {
      get { return geoCoordinates_; }
      set {
        geoCoordinates_ = value;
      }
    }

    /// <summary>Field number for the "HomePhone" field.</summary>
    public const int HomePhoneFieldNumber = 36;
    /// <summary>
    /// Field 36, tag 290, written as 162, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString homePhone_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString HomePhone {
      get { return homePhone_; }
      set {
        homePhone_ = value;
      }
    }

    /// <summary>Field number for the "Initials" field.</summary>
    public const int InitialsFieldNumber = 37;
    /// <summary>
    /// Field 37, tag 298, written as 170, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString initials_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Initials {
      get { return initials_; }
      set {
        initials_ = value;
      }
    }

    /// <summary>Field number for the "IsDirSynced" field.</summary>
    public const int IsDirSyncedFieldNumber = 38;
    /// <summary>
    /// Field 38, tag 306, written as 178, 2; a NullableBool.
    /// </summary>
    private NullableBool isDirSynced_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool IsDirSynced {
      get { return isDirSynced_; }
      set {
        isDirSynced_ = value;
      }
    }

    /// <summary>Field number for the "Manager" field.</summary>
    public const int ManagerFieldNumber = 39;
    /// <summary>
    /// Field 39, tag 314, written as 186, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString manager_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Manager {
      get { return manager_; }
      set {
        manager_ = value;
      }
    }

    /// <summary>Field number for the "MobilePhone" field.</summary>
    public const int MobilePhoneFieldNumber = 40;
    /// <summary>
    /// Field 40, tag 322, written as 194, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString mobilePhone_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString MobilePhone {
      get { return mobilePhone_; }
      set {
        mobilePhone_ = value;
      }
    }

    /// <summary>Field number for the "Notes" field.</summary>
    public const int NotesFieldNumber = 41;
    /// <summary>
    /// Field 41, tag 330, written as 202, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString notes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Notes {
      get { return notes_; }
      set {
        notes_ = value;
      }
    }

    /// <summary>Field number for the "Office" field.</summary>
    public const int OfficeFieldNumber = 42;
    /// <summary>
    /// Field 42, tag 338, written as 210, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString office_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Office {
      get { return office_; }
      set {
        office_ = value;
      }
    }

    /// <summary>Field number for the "OtherFax" field.</summary>
    public const int OtherFaxFieldNumber = 43;
    /// <summary>
    /// Field 43, tag 346, written as 218, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString otherFax_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString OtherFax {
      get { return otherFax_; }
      set {
        otherFax_ = value;
      }
    }

    /// <summary>Field number for the "OtherHomePhone" field.</summary>
    public const int OtherHomePhoneFieldNumber = 44;
    /// <summary>
    /// Field 44, tag 354, written as 226, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString otherHomePhone_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString OtherHomePhone {
      get { return otherHomePhone_; }
      set {
        otherHomePhone_ = value;
      }
    }

    /// <summary>Field number for the "OtherTelephone" field.</summary>
    public const int OtherTelephoneFieldNumber = 45;
    /// <summary>
    /// Field 45, tag 362, written as 234, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString otherTelephone_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString OtherTelephone {
      get { return otherTelephone_; }
      set {
        otherTelephone_ = value;
      }
    }

    /// <summary>Field number for the "Pager" field.</summary>
    public const int PagerFieldNumber = 46;
    /// <summary>
    /// Field 46, tag 370, written as 242, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString pager_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Pager {
      get { return pager_; }
      set {
        pager_ = value;
      }
    }

    /// <summary>Field number for the "Phone" field.</summary>
    public const int PhoneFieldNumber = 47;
    /// <summary>
    /// Field 47, tag 378, written as 250, 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString phone_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Phone {
      get { return phone_; }
      set {
        phone_ = value;
      }
    }

    /// <summary>Field number for the "PhoneticDisplayName" field.</summary>
    public const int PhoneticDisplayNameFieldNumber = 48;
    /// <summary>
    /// Field 48, tag 386, written as 130, 3 because 386 = 3 × 128 + 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString phoneticDisplayName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString PhoneticDisplayName {
      get { return phoneticDisplayName_; }
      set {
        phoneticDisplayName_ = value;
      }
    }

    /// <summary>Field number for the "PostOfficeBox" field.</summary>
    public const int PostOfficeBoxFieldNumber = 50;
    /// <summary>
    /// Field 50, tag 402, written as 146, 3. Numbering jumps from 48 to 50, so an incoming field 49
    /// (tag 394) matches no case in InternalMergeFrom and ends up in _unknownFields.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString postOfficeBox_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString PostOfficeBox {
      get { return postOfficeBox_; }
      set {
        postOfficeBox_ = value;
      }
    }

    /// <summary>Field number for the "RecipientType" field.</summary>
    public const int RecipientTypeFieldNumber = 51;
    /// <summary>
    /// Field 51, tag 410, written as 154, 3.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString recipientType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString RecipientType {
      get { return recipientType_; }
      set {
        recipientType_ = value;
      }
    }

    /// <summary>Field number for the "RecipientTypeDetails" field.</summary>
    public const int RecipientTypeDetailsFieldNumber = 52;
    /// <summary>
    /// Field 52, tag 418, written as 162, 3.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString recipientTypeDetails_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString RecipientTypeDetails {
      get { return recipientTypeDetails_; }
      set {
        recipientTypeDetails_ = value;
      }
    }

    /// <summary>Field number for the "SimpleDisplayName" field.</summary>
    public const int SimpleDisplayNameFieldNumber = 53;
    /// <summary>
    /// Field 53, tag 426, written as 170, 3.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString simpleDisplayName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString SimpleDisplayName {
      get { return simpleDisplayName_; }
      set {
        simpleDisplayName_ = value;
      }
    }

    /// <summary>Field number for the "StateOrProvince" field.</summary>
    public const int StateOrProvinceFieldNumber = 54;
    /// <summary>
    /// Field 54, tag 434, written as 178, 3.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString stateOrProvince_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString StateOrProvince {
      get { return stateOrProvince_; }
      set {
        stateOrProvince_ = value;
      }
    }

    /// <summary>Field number for the "StreetAddress" field.</summary>
    public const int StreetAddressFieldNumber = 55;
    /// <summary>
    /// Field 55, tag 442, written as 186, 3.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString streetAddress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString StreetAddress {
      get { return streetAddress_; }
      set {
        streetAddress_ = value;
      }
    }

    /// <summary>Field number for the "Title" field.</summary>
    public const int TitleFieldNumber = 56;
    /// <summary>
    /// Field 56, tag 450, written as 194, 3.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString title_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Title {
      get { return title_; }
      set {
        title_ = value;
      }
    }

    /// <summary>Field number for the "UMDialPlan" field.</summary>
    public const int UMDialPlanFieldNumber = 57;
    /// <summary>
    /// Field 57, tag 458, written as 202, 3.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString uMDialPlan_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UMDialPlan {
      get { return uMDialPlan_; }
      set {
        uMDialPlan_ = value;
      }
    }

    /// <summary>Field number for the "UMDtmfMap" field.</summary>
    public const int UMDtmfMapFieldNumber = 58;
    /// <summary>
    /// Field 58, tag 466, written as 210, 3.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString uMDtmfMap_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UMDtmfMap {
      get { return uMDtmfMap_; }
      set {
        uMDtmfMap_ = value;
      }
    }

    /// <summary>Field number for the "AllowUMCallsFromNonUsers" field.</summary>
    public const int AllowUMCallsFromNonUsersFieldNumber = 59;
    /// <summary>
    /// Field 59, tag 474, written as 218, 3. It is typed NullableString, not NullableBool, so
    /// MergeFrom and parsing build it with new NullableString().
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString allowUMCallsFromNonUsers_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString AllowUMCallsFromNonUsers {
      get { return allowUMCallsFromNonUsers_; }
      set {
        allowUMCallsFromNonUsers_ = value;
      }
    }

    /// <summary>Field number for the "WebPage" field.</summary>
    public const int WebPageFieldNumber = 60;
    /// <summary>
    /// Field 60, tag 482, written as 226, 3.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString webPage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString WebPage {
      get { return webPage_; }
      set {
        webPage_ = value;
      }
    }

    /// <summary>Field number for the "TelephoneAssistant" field.</summary>
    public const int TelephoneAssistantFieldNumber = 61;
    /// <summary>
    /// Field 61, tag 490, written as 234, 3.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString telephoneAssistant_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString TelephoneAssistant {
      get { return telephoneAssistant_; }
      set {
        telephoneAssistant_ = value;
      }
    }

    /// <summary>Field number for the "WindowsEmailAddress" field.</summary>
    public const int WindowsEmailAddressFieldNumber = 62;
    /// <summary>
    /// Field 62, tag 498, written as 242, 3.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString windowsEmailAddress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString WindowsEmailAddress {
      get { return windowsEmailAddress_; }
      set {
        windowsEmailAddress_ = value;
      }
    }

    /// <summary>Field number for the "UMCallingLineIds" field.</summary>
    public const int UMCallingLineIdsFieldNumber = 63;
    /// <summary>
    /// Field 63, tag 506, written as 250, 3; a single wrapper.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString uMCallingLineIds_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString UMCallingLineIds {
      get { return uMCallingLineIds_; }
      set {
        uMCallingLineIds_ = value;
      }
    }

    /// <summary>Field number for the "SeniorityIndex" field.</summary>
    public const int SeniorityIndexFieldNumber = 64;
    /// <summary>
    /// Field 64, tag 514, written as 130, 4 because 514 = 4 × 128 + 2.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString seniorityIndex_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString SeniorityIndex {
      get { return seniorityIndex_; }
      set {
        seniorityIndex_ = value;
      }
    }

    /// <summary>Field number for the "VoiceMailSettings" field.</summary>
    public const int VoiceMailSettingsFieldNumber = 65;
    /// <summary>
    /// Field 65, tag 522, written as 138, 4.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString voiceMailSettings_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString VoiceMailSettings {
      get { return voiceMailSettings_; }
      set {
        voiceMailSettings_ = value;
      }
    }

    /// <summary>Field number for the "Identity" field.</summary>
    public const int IdentityFieldNumber = 66;
    /// <summary>
    /// Field 66, tag 530, written as 146, 4.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString identity_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Identity {
      get { return identity_; }
      set {
        identity_ = value;
      }
    }

    /// <summary>Field number for the "IsValid" field.</summary>
    public const int IsValidFieldNumber = 67;
    /// <summary>
    /// Field 67, tag 538, written as 154, 4; the last of the nine NullableBool fields.
    /// </summary>
    private NullableBool isValid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public NullableBool IsValid {
      get { return isValid_; }
      set {
        isValid_ = value;
      }
    }

    /// <summary>Field number for the "ExchangeVersion" field.</summary>
    public const int ExchangeVersionFieldNumber = 68;
    /// <summary>
    /// Field 68, tag 546, written as 162, 4.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString exchangeVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ExchangeVersion {
      get { return exchangeVersion_; }
      set {
        exchangeVersion_ = value;
      }
    }

    /// <summary>Field number for the "DistinguishedName" field.</summary>
    public const int DistinguishedNameFieldNumber = 69;
    /// <summary>
    /// Field 69, tag 554, written as 170, 4.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString distinguishedName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString DistinguishedName {
      get { return distinguishedName_; }
      set {
        distinguishedName_ = value;
      }
    }

    /// <summary>Field number for the "Guid" field.</summary>
    public const int GuidFieldNumber = 70;
    /// <summary>
    /// Field 70, tag 562, written as 178, 4. Inside this class the simple name Guid means this
    /// property, so any code added here that needs the System type has to spell it
    /// global::System.Guid.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString guid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString Guid {
      get { return guid_; }
      set {
        guid_ = value;
      }
    }

    /// <summary>Field number for the "WhenChangedUTC" field.</summary>
    public const int WhenChangedUTCFieldNumber = 71;
    /// <summary>
    /// Field 71, tag 570, written as 186, 4.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString whenChangedUTC_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString WhenChangedUTC {
      get { return whenChangedUTC_; }
      set {
        whenChangedUTC_ = value;
      }
    }

    /// <summary>Field number for the "WhenCreatedUTC" field.</summary>
    public const int WhenCreatedUTCFieldNumber = 72;
    /// <summary>
    /// Field 72, tag 578, written as 194, 4.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString whenCreatedUTC_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString WhenCreatedUTC {
      get { return whenCreatedUTC_; }
      set {
        whenCreatedUTC_ = value;
      }
    }

    /// <summary>Field number for the "ExchangeUserKey" field.</summary>
    public const int ExchangeUserKeyFieldNumber = 73;
    /// <summary>
    /// Field 73, tag 586, written as 202, 4.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString exchangeUserKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ExchangeUserKey {
      get { return exchangeUserKey_; }
      set {
        exchangeUserKey_ = value;
      }
    }

    /// <summary>Field number for the "ExchangeServerKey" field.</summary>
    public const int ExchangeServerKeyFieldNumber = 74;
    /// <summary>
    /// Field 74, tag 594, written as 210, 4.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString exchangeServerKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString ExchangeServerKey {
      get { return exchangeServerKey_; }
      set {
        exchangeServerKey_ = value;
      }
    }

    /// <summary>Field number for the "PostalCode" field.</summary>
    public const int PostalCodeFieldNumber = 75;
    /// <summary>
    /// Field 75, the highest number here, tag 602, written as 218, 4 because 602 = 4 × 128 + 90 and
    /// 90 + 128 = 218.
    /// </summary>
    private global::Ralvorix.Stream.GRPC.NullableString postalCode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Ralvorix.Stream.GRPC.NullableString PostalCode {
      get { return postalCode_; }
      set {
        postalCode_ = value;
      }
    }

    /// <summary>
    /// Sends object comparisons to the typed overload; the as cast turns null or any object that is
    /// not an ExchangeUser into null, which that overload answers with false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as ExchangeUser);
    }

    /// <summary>
    /// Value equality: true only when all 74 fields and the unknown-field set match. The fields are
    /// checked in field-number order, and the method stops at the first difference.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(ExchangeUser other) {
      // A null argument is never equal, even to an empty message.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same instance short-circuits to true without the 75 comparisons below.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The static object.Equals handles nulls: two nulls are equal, a null and a wrapper are not,
      // and two wrappers are compared by the wrapper's own Equals. So an absent field and an empty
      // but present wrapper compare as unequal.
      if (!object.Equals(ExchangeUserId, other.ExchangeUserId)) return false;
      if (!object.Equals(ExchangeServerId, other.ExchangeServerId)) return false;
      if (!object.Equals(Name, other.Name)) return false;
      if (!object.Equals(SamAccountName, other.SamAccountName)) return false;
      // NullableBool fields are compared the same way, so two messages that both lack this flag
      // match on it.
      if (!object.Equals(IsSecurityPrincipal, other.IsSecurityPrincipal)) return false;
      if (!object.Equals(Sid, other.Sid)) return false;
      if (!object.Equals(SidHistory, other.SidHistory)) return false;
      if (!object.Equals(UserPrincipalName, other.UserPrincipalName)) return false;
      if (!object.Equals(ResetPasswordOnNextLogon, other.ResetPasswordOnNextLogon)) return false;
      if (!object.Equals(CertificateSubject, other.CertificateSubject)) return false;
      if (!object.Equals(RemotePowerShellEnabled, other.RemotePowerShellEnabled)) return false;
      if (!object.Equals(MicrosoftOnlineServicesId, other.MicrosoftOnlineServicesId)) return false;
      if (!object.Equals(UserAccountControl, other.UserAccountControl)) return false;
      if (!object.Equals(OrganizationalUnit, other.OrganizationalUnit)) return false;
      if (!object.Equals(IsLinked, other.IsLinked)) return false;
      if (!object.Equals(LinkedMasterAccount, other.LinkedMasterAccount)) return false;
      if (!object.Equals(IsSoftDeletedByRemove, other.IsSoftDeletedByRemove)) return false;
      if (!object.Equals(IsSoftDeletedByDisable, other.IsSoftDeletedByDisable)) return false;
      if (!object.Equals(WhenSoftDeleted, other.WhenSoftDeleted)) return false;
      if (!object.Equals(LegacyExchangeDN, other.LegacyExchangeDN)) return false;
      if (!object.Equals(AccountDisabled, other.AccountDisabled)) return false;
      if (!object.Equals(AuthenticationPolicy, other.AuthenticationPolicy)) return false;
      if (!object.Equals(MailboxLocations, other.MailboxLocations)) return false;
      if (!object.Equals(AdministrativeUnits, other.AdministrativeUnits)) return false;
      if (!object.Equals(AssistantName, other.AssistantName)) return false;
      if (!object.Equals(City, other.City)) return false;
      if (!object.Equals(Company, other.Company)) return false;
      if (!object.Equals(CountryOrRegion, other.CountryOrRegion)) return false;
      if (!object.Equals(Department, other.Department)) return false;
      if (!object.Equals(DirectReports, other.DirectReports)) return false;
      if (!object.Equals(DisplayName, other.DisplayName)) return false;
      if (!object.Equals(Fax, other.Fax)) return false;
      if (!object.Equals(FirstName, other.FirstName)) return false;
      if (!object.Equals(LastName, other.LastName)) return false;
      if (!object.Equals(GeoCoordinates, other.GeoCoordinates)) return false;
      if (!object.Equals(HomePhone, other.HomePhone)) return false;
      if (!object.Equals(Initials, other.Initials)) return false;
      if (!object.Equals(IsDirSynced, other.IsDirSynced)) return false;
      if (!object.Equals(Manager, other.Manager)) return false;
      if (!object.Equals(MobilePhone, other.MobilePhone)) return false;
      if (!object.Equals(Notes, other.Notes)) return false;
      if (!object.Equals(Office, other.Office)) return false;
      if (!object.Equals(OtherFax, other.OtherFax)) return false;
      if (!object.Equals(OtherHomePhone, other.OtherHomePhone)) return false;
      if (!object.Equals(OtherTelephone, other.OtherTelephone)) return false;
      if (!object.Equals(Pager, other.Pager)) return false;
      if (!object.Equals(Phone, other.Phone)) return false;
      if (!object.Equals(PhoneticDisplayName, other.PhoneticDisplayName)) return false;
      if (!object.Equals(PostOfficeBox, other.PostOfficeBox)) return false;
      if (!object.Equals(RecipientType, other.RecipientType)) return false;
      if (!object.Equals(RecipientTypeDetails, other.RecipientTypeDetails)) return false;
      if (!object.Equals(SimpleDisplayName, other.SimpleDisplayName)) return false;
      if (!object.Equals(StateOrProvince, other.StateOrProvince)) return false;
      if (!object.Equals(StreetAddress, other.StreetAddress)) return false;
      if (!object.Equals(Title, other.Title)) return false;
      if (!object.Equals(UMDialPlan, other.UMDialPlan)) return false;
      if (!object.Equals(UMDtmfMap, other.UMDtmfMap)) return false;
      if (!object.Equals(AllowUMCallsFromNonUsers, other.AllowUMCallsFromNonUsers)) return false;
      if (!object.Equals(WebPage, other.WebPage)) return false;
      if (!object.Equals(TelephoneAssistant, other.TelephoneAssistant)) return false;
      if (!object.Equals(WindowsEmailAddress, other.WindowsEmailAddress)) return false;
      if (!object.Equals(UMCallingLineIds, other.UMCallingLineIds)) return false;
      if (!object.Equals(SeniorityIndex, other.SeniorityIndex)) return false;
      if (!object.Equals(VoiceMailSettings, other.VoiceMailSettings)) return false;
      if (!object.Equals(Identity, other.Identity)) return false;
      if (!object.Equals(IsValid, other.IsValid)) return false;
      if (!object.Equals(ExchangeVersion, other.ExchangeVersion)) return false;
      if (!object.Equals(DistinguishedName, other.DistinguishedName)) return false;
      if (!object.Equals(Guid, other.Guid)) return false;
      if (!object.Equals(WhenChangedUTC, other.WhenChangedUTC)) return false;
      if (!object.Equals(WhenCreatedUTC, other.WhenCreatedUTC)) return false;
      if (!object.Equals(ExchangeUserKey, other.ExchangeUserKey)) return false;
      if (!object.Equals(ExchangeServerKey, other.ExchangeServerKey)) return false;
      if (!object.Equals(PostalCode, other.PostalCode)) return false;
      // With two arguments, the unqualified Equals binds to the static object.Equals, so a null
      // set only matches another null set. Two messages with identical known fields but one extra
      // unknown tag are therefore unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Combines the hashes of the present fields with XOR, starting from 1, so equal messages
    /// always get equal hashes, as Equals requires. XOR ignores order, and two present fields whose
    /// hashes are equal cancel out: with hash h twice the result is 1 ^ h ^ h = 1.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Seed 1 is the result for a message with no fields and no unknown tags.
      int hash = 1;
      // Tests the backing field but hashes through the property, which returns the same reference,
      // so an absent field contributes nothing.
      if (exchangeUserId_ != null) hash ^= ExchangeUserId.GetHashCode();
      if (exchangeServerId_ != null) hash ^= ExchangeServerId.GetHashCode();
      if (name_ != null) hash ^= Name.GetHashCode();
      if (samAccountName_ != null) hash ^= SamAccountName.GetHashCode();
      if (isSecurityPrincipal_ != null) hash ^= IsSecurityPrincipal.GetHashCode();
      if (sid_ != null) hash ^= Sid.GetHashCode();
      if (sidHistory_ != null) hash ^= SidHistory.GetHashCode();
      if (userPrincipalName_ != null) hash ^= UserPrincipalName.GetHashCode();
      if (resetPasswordOnNextLogon_ != null) hash ^= ResetPasswordOnNextLogon.GetHashCode();
      if (certificateSubject_ != null) hash ^= CertificateSubject.GetHashCode();
      if (remotePowerShellEnabled_ != null) hash ^= RemotePowerShellEnabled.GetHashCode();
      if (microsoftOnlineServicesId_ != null) hash ^= MicrosoftOnlineServicesId.GetHashCode();
      if (userAccountControl_ != null) hash ^= UserAccountControl.GetHashCode();
      if (organizationalUnit_ != null) hash ^= OrganizationalUnit.GetHashCode();
      if (isLinked_ != null) hash ^= IsLinked.GetHashCode();
      if (linkedMasterAccount_ != null) hash ^= LinkedMasterAccount.GetHashCode();
      if (isSoftDeletedByRemove_ != null) hash ^= IsSoftDeletedByRemove.GetHashCode();
      if (isSoftDeletedByDisable_ != null) hash ^= IsSoftDeletedByDisable.GetHashCode();
      if (whenSoftDeleted_ != null) hash ^= WhenSoftDeleted.GetHashCode();
      if (legacyExchangeDN_ != null) hash ^= LegacyExchangeDN.GetHashCode();
      if (accountDisabled_ != null) hash ^= AccountDisabled.GetHashCode();
      if (authenticationPolicy_ != null) hash ^= AuthenticationPolicy.GetHashCode();
      if (mailboxLocations_ != null) hash ^= MailboxLocations.GetHashCode();
      if (administrativeUnits_ != null) hash ^= AdministrativeUnits.GetHashCode();
      if (assistantName_ != null) hash ^= AssistantName.GetHashCode();
      if (city_ != null) hash ^= City.GetHashCode();
      if (company_ != null) hash ^= Company.GetHashCode();
      if (countryOrRegion_ != null) hash ^= CountryOrRegion.GetHashCode();
      if (department_ != null) hash ^= Department.GetHashCode();
      if (directReports_ != null) hash ^= DirectReports.GetHashCode();
      if (displayName_ != null) hash ^= DisplayName.GetHashCode();
      if (fax_ != null) hash ^= Fax.GetHashCode();
      if (firstName_ != null) hash ^= FirstName.GetHashCode();
      if (lastName_ != null) hash ^= LastName.GetHashCode();
      if (geoCoordinates_ != null) hash ^= GeoCoordinates.GetHashCode();
      if (homePhone_ != null) hash ^= HomePhone.GetHashCode();
      if (initials_ != null) hash ^= Initials.GetHashCode();
      if (isDirSynced_ != null) hash ^= IsDirSynced.GetHashCode();
      if (manager_ != null) hash ^= Manager.GetHashCode();
      if (mobilePhone_ != null) hash ^= MobilePhone.GetHashCode();
      if (notes_ != null) hash ^= Notes.GetHashCode();
      if (office_ != null) hash ^= Office.GetHashCode();
      if (otherFax_ != null) hash ^= OtherFax.GetHashCode();
      if (otherHomePhone_ != null) hash ^= OtherHomePhone.GetHashCode();
      if (otherTelephone_ != null) hash ^= OtherTelephone.GetHashCode();
      if (pager_ != null) hash ^= Pager.GetHashCode();
      if (phone_ != null) hash ^= Phone.GetHashCode();
      if (phoneticDisplayName_ != null) hash ^= PhoneticDisplayName.GetHashCode();
      if (postOfficeBox_ != null) hash ^= PostOfficeBox.GetHashCode();
      if (recipientType_ != null) hash ^= RecipientType.GetHashCode();
      if (recipientTypeDetails_ != null) hash ^= RecipientTypeDetails.GetHashCode();
      if (simpleDisplayName_ != null) hash ^= SimpleDisplayName.GetHashCode();
      if (stateOrProvince_ != null) hash ^= StateOrProvince.GetHashCode();
      if (streetAddress_ != null) hash ^= StreetAddress.GetHashCode();
      if (title_ != null) hash ^= Title.GetHashCode();
      if (uMDialPlan_ != null) hash ^= UMDialPlan.GetHashCode();
      if (uMDtmfMap_ != null) hash ^= UMDtmfMap.GetHashCode();
      if (allowUMCallsFromNonUsers_ != null) hash ^= AllowUMCallsFromNonUsers.GetHashCode();
      if (webPage_ != null) hash ^= WebPage.GetHashCode();
      if (telephoneAssistant_ != null) hash ^= TelephoneAssistant.GetHashCode();
      if (windowsEmailAddress_ != null) hash ^= WindowsEmailAddress.GetHashCode();
      if (uMCallingLineIds_ != null) hash ^= UMCallingLineIds.GetHashCode();
      if (seniorityIndex_ != null) hash ^= SeniorityIndex.GetHashCode();
      if (voiceMailSettings_ != null) hash ^= VoiceMailSettings.GetHashCode();
      if (identity_ != null) hash ^= Identity.GetHashCode();
      if (isValid_ != null) hash ^= IsValid.GetHashCode();
      if (exchangeVersion_ != null) hash ^= ExchangeVersion.GetHashCode();
      if (distinguishedName_ != null) hash ^= DistinguishedName.GetHashCode();
      if (guid_ != null) hash ^= Guid.GetHashCode();
      if (whenChangedUTC_ != null) hash ^= WhenChangedUTC.GetHashCode();
      if (whenCreatedUTC_ != null) hash ^= WhenCreatedUTC.GetHashCode();
      if (exchangeUserKey_ != null) hash ^= ExchangeUserKey.GetHashCode();
      if (exchangeServerKey_ != null) hash ^= ExchangeServerKey.GetHashCode();
      if (postalCode_ != null) hash ^= PostalCode.GetHashCode();
      // Unknown tags take part in the hash just as they do in Equals.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Renders the message as JSON text through JsonFormatter.ToDiagnosticString for logs and
    /// debugging; this text is not the binary wire form.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Public serialisation entry point: WriteRawMessage hands control to InternalWriteTo below
    /// through the IBufferMessage interface.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    /// <summary>
    /// Emits each present field in ascending field number as a raw tag followed by the
    /// length-prefixed wrapper, skips null fields entirely, and ends with the unknown tags. Every
    /// tag written here has to match the case label InternalMergeFrom uses for the same field, and
    /// every byte has to be counted in CalculateSize.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (exchangeUserId_ != null) {
        // 10 is field 1 with wire type 2 (1 × 8 + 2); WriteMessage then writes the wrapper's
        // length followed by its body.
        output.WriteRawTag(10);
        output.WriteMessage(ExchangeUserId);
      }
      if (exchangeServerId_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ExchangeServerId);
      }
      if (name_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Name);
      }
      if (samAccountName_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(SamAccountName);
      }
      if (isSecurityPrincipal_ != null) {
        // A NullableBool goes out exactly like a NullableString: tag, length, body.
        output.WriteRawTag(42);
        output.WriteMessage(IsSecurityPrincipal);
      }
      if (sid_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Sid);
      }
      if (sidHistory_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(SidHistory);
      }
      if (userPrincipalName_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(UserPrincipalName);
      }
      if (resetPasswordOnNextLogon_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(ResetPasswordOnNextLogon);
      }
      if (certificateSubject_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(CertificateSubject);
      }
      if (remotePowerShellEnabled_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(RemotePowerShellEnabled);
      }
      if (microsoftOnlineServicesId_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(MicrosoftOnlineServicesId);
      }
      if (userAccountControl_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(UserAccountControl);
      }
      if (organizationalUnit_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(OrganizationalUnit);
      }
      if (isLinked_ != null) {
        // Tag 122, field 15, is the last tag that fits in one byte.
        output.WriteRawTag(122);
        output.WriteMessage(IsLinked);
      }
      if (linkedMasterAccount_ != null) {
        // Bytes 130, 1 are the varint form of tag 130 (field 16): 2 plus the continuation bit
        // gives 130, then 1 stands for the remaining 128. WriteRawTag emits the bytes as given, so
        // each pair has to match the decoded case value used when reading.
        output.WriteRawTag(130, 1);
        output.WriteMessage(LinkedMasterAccount);
      }
      if (isSoftDeletedByRemove_ != null) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(IsSoftDeletedByRemove);
      }
      if (isSoftDeletedByDisable_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(IsSoftDeletedByDisable);
      }
      if (whenSoftDeleted_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(WhenSoftDeleted);
      }
      if (legacyExchangeDN_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(LegacyExchangeDN);
      }
      if (accountDisabled_ != null) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(AccountDisabled);
      }
      if (authenticationPolicy_ != null) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(AuthenticationPolicy);
      }
      if (mailboxLocations_ != null) {
        output.WriteRawTag(186, 1);
        output.WriteMessage(MailboxLocations);
      }
      if (administrativeUnits_ != null) {
        output.WriteRawTag(194, 1);
        output.WriteMessage(AdministrativeUnits);
      }
      if (assistantName_ != null) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(AssistantName);
      }
      if (city_ != null) {
        output.WriteRawTag(210, 1);
        output.WriteMessage(City);
      }
      if (company_ != null) {
        output.WriteRawTag(218, 1);
        output.WriteMessage(Company);
      }
      if (countryOrRegion_ != null) {
        output.WriteRawTag(226, 1);
        output.WriteMessage(CountryOrRegion);
      }
      if (department_ != null) {
        output.WriteRawTag(234, 1);
        output.WriteMessage(Department);
      }
      if (directReports_ != null) {
        output.WriteRawTag(242, 1);
        output.WriteMessage(DirectReports);
      }
      if (displayName_ != null) {
        output.WriteRawTag(250, 1);
        output.WriteMessage(DisplayName);
      }
      if (fax_ != null) {
        // From field 32 on, the second byte becomes 2: tag 258 is 2 × 128 + 2.
        output.WriteRawTag(130, 2);
        output.WriteMessage(Fax);
      }
      if (firstName_ != null) {
        output.WriteRawTag(138, 2);
        output.WriteMessage(FirstName);
      }
      if (lastName_ != null) {
        output.WriteRawTag(146, 2);
        output.WriteMessage(LastName);
      }
      if (geoCoordinates_ != null) {
        output.WriteRawTag(154, 2);
        output.WriteMessage(GeoCoordinates);
      }
      if (homePhone_ != null) {
        output.WriteRawTag(162, 2);
        output.WriteMessage(HomePhone);
      }
      if (initials_ != null) {
        output.WriteRawTag(170, 2);
        output.WriteMessage(Initials);
      }
      if (isDirSynced_ != null) {
        output.WriteRawTag(178, 2);
        output.WriteMessage(IsDirSynced);
      }
      if (manager_ != null) {
        output.WriteRawTag(186, 2);
        output.WriteMessage(Manager);
      }
      if (mobilePhone_ != null) {
        output.WriteRawTag(194, 2);
        output.WriteMessage(MobilePhone);
      }
      if (notes_ != null) {
        output.WriteRawTag(202, 2);
        output.WriteMessage(Notes);
      }
      if (office_ != null) {
        output.WriteRawTag(210, 2);
        output.WriteMessage(Office);
      }
      if (otherFax_ != null) {
        output.WriteRawTag(218, 2);
        output.WriteMessage(OtherFax);
      }
      if (otherHomePhone_ != null) {
        output.WriteRawTag(226, 2);
        output.WriteMessage(OtherHomePhone);
      }
      if (otherTelephone_ != null) {
        output.WriteRawTag(234, 2);
        output.WriteMessage(OtherTelephone);
      }
      if (pager_ != null) {
        output.WriteRawTag(242, 2);
        output.WriteMessage(Pager);
      }
      if (phone_ != null) {
        output.WriteRawTag(250, 2);
        output.WriteMessage(Phone);
      }
      if (phoneticDisplayName_ != null) {
        // Field 48, tag 386 = 3 × 128 + 2, where the second byte becomes 3.
        output.WriteRawTag(130, 3);
        output.WriteMessage(PhoneticDisplayName);
      }
      if (postOfficeBox_ != null) {
        // Field 50 comes straight after field 48; tag 402 = 3 × 128 + 18, so the bytes are 18 +
        // 128 = 146 and then 3.
        output.WriteRawTag(146, 3);
        output.WriteMessage(PostOfficeBox);
      }
      if (recipientType_ != null) {
        output.WriteRawTag(154, 3);
        output.WriteMessage(RecipientType);
      }
      if (recipientTypeDetails_ != null) {
        output.WriteRawTag(162, 3);
        output.WriteMessage(RecipientTypeDetails);
      }
      if (simpleDisplayName_ != null) {
        output.WriteRawTag(170, 3);
        output.WriteMessage(SimpleDisplayName);
      }
      if (stateOrProvince_ != null) {
        output.WriteRawTag(178, 3);
        output.WriteMessage(StateOrProvince);
      }
      if (streetAddress_ != null) {
        output.WriteRawTag(186, 3);
        output.WriteMessage(StreetAddress);
      }
      if (title_ != null) {
        output.WriteRawTag(194, 3);
        output.WriteMessage(Title);
      }
      if (uMDialPlan_ != null) {
        output.WriteRawTag(202, 3);
        output.WriteMessage(UMDialPlan);
      }
      if (uMDtmfMap_ != null) {
        output.WriteRawTag(210, 3);
        output.WriteMessage(UMDtmfMap);
      }
      if (allowUMCallsFromNonUsers_ != null) {
        output.WriteRawTag(218, 3);
        output.WriteMessage(AllowUMCallsFromNonUsers);
      }
      if (webPage_ != null) {
        output.WriteRawTag(226, 3);
        output.WriteMessage(WebPage);
      }
      if (telephoneAssistant_ != null) {
        output.WriteRawTag(234, 3);
        output.WriteMessage(TelephoneAssistant);
      }
      if (windowsEmailAddress_ != null) {
        output.WriteRawTag(242, 3);
        output.WriteMessage(WindowsEmailAddress);
      }
      if (uMCallingLineIds_ != null) {
        output.WriteRawTag(250, 3);
        output.WriteMessage(UMCallingLineIds);
      }
      if (seniorityIndex_ != null) {
        // Field 64, tag 514 = 4 × 128 + 2, where the second byte becomes 4.
        output.WriteRawTag(130, 4);
        output.WriteMessage(SeniorityIndex);
      }
      if (voiceMailSettings_ != null) {
        output.WriteRawTag(138, 4);
        output.WriteMessage(VoiceMailSettings);
      }
      if (identity_ != null) {
        output.WriteRawTag(146, 4);
        output.WriteMessage(Identity);
      }
      if (isValid_ != null) {
        output.WriteRawTag(154, 4);
        output.WriteMessage(IsValid);
      }
      if (exchangeVersion_ != null) {
        output.WriteRawTag(162, 4);
        output.WriteMessage(ExchangeVersion);
      }
      if (distinguishedName_ != null) {
        output.WriteRawTag(170, 4);
        output.WriteMessage(DistinguishedName);
      }
      if (guid_ != null) {
        output.WriteRawTag(178, 4);
        output.WriteMessage(Guid);
      }
      if (whenChangedUTC_ != null) {
        output.WriteRawTag(186, 4);
        output.WriteMessage(WhenChangedUTC);
      }
      if (whenCreatedUTC_ != null) {
        output.WriteRawTag(194, 4);
        output.WriteMessage(WhenCreatedUTC);
      }
      if (exchangeUserKey_ != null) {
        output.WriteRawTag(202, 4);
        output.WriteMessage(ExchangeUserKey);
      }
      if (exchangeServerKey_ != null) {
        output.WriteRawTag(210, 4);
        output.WriteMessage(ExchangeServerKey);
      }
      if (postalCode_ != null) {
        // Field 75, the last known field, tag 602 = 4 × 128 + 90.
        output.WriteRawTag(218, 4);
        output.WriteMessage(PostalCode);
      }
      // Unknown tags are written last in their stored form, so data read under numbers with no
      // case here, such as 49, goes out again; its original position among the known fields is not
      // kept.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Returns the exact number of bytes InternalWriteTo will produce. For each present field it
    /// adds the tag length plus ComputeMessageSize, which covers the varint length prefix and the
    /// wrapper's body. An empty message gives 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (exchangeUserId_ != null) {
        // Tag 10 takes 1 byte. If the wrapper's own size is 5, ComputeMessageSize gives 1 + 5 = 6
        // (length prefix plus body), so this field adds 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExchangeUserId);
      }
      if (exchangeServerId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExchangeServerId);
      }
      if (name_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Name);
      }
      if (samAccountName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SamAccountName);
      }
      if (isSecurityPrincipal_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsSecurityPrincipal);
      }
      if (sid_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Sid);
      }
      if (sidHistory_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SidHistory);
      }
      if (userPrincipalName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserPrincipalName);
      }
      if (resetPasswordOnNextLogon_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ResetPasswordOnNextLogon);
      }
      if (certificateSubject_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CertificateSubject);
      }
      if (remotePowerShellEnabled_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RemotePowerShellEnabled);
      }
      if (microsoftOnlineServicesId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MicrosoftOnlineServicesId);
      }
      if (userAccountControl_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserAccountControl);
      }
      if (organizationalUnit_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OrganizationalUnit);
      }
      if (isLinked_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsLinked);
      }
      if (linkedMasterAccount_ != null) {
        // From field 16 on, the tag takes two bytes (130, 1), hence 2 instead of 1; a wrapper with
        // a 5-byte body now adds 2 + 1 + 5 = 8.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LinkedMasterAccount);
      }
      if (isSoftDeletedByRemove_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IsSoftDeletedByRemove);
      }
      if (isSoftDeletedByDisable_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IsSoftDeletedByDisable);
      }
      if (whenSoftDeleted_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(WhenSoftDeleted);
      }
      if (legacyExchangeDN_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LegacyExchangeDN);
      }
      if (accountDisabled_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AccountDisabled);
      }
      if (authenticationPolicy_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AuthenticationPolicy);
      }
      if (mailboxLocations_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MailboxLocations);
      }
      if (administrativeUnits_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AdministrativeUnits);
      }
      if (assistantName_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssistantName);
      }
      if (city_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(City);
      }
      if (company_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Company);
      }
      if (countryOrRegion_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CountryOrRegion);
      }
      if (department_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Department);
      }
      if (directReports_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DirectReports);
      }
      if (displayName_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DisplayName);
      }
      if (fax_ != null) {
        // Field 32's tag bytes 130, 2 are still two bytes, so the charge stays 2.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Fax);
      }
      if (firstName_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(FirstName);
      }
      if (lastName_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastName);
      }
      if (geoCoordinates_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(GeoCoordinates);
      }
      if (homePhone_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(HomePhone);
      }
      if (initials_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Initials);
      }
      if (isDirSynced_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IsDirSynced);
      }
      if (manager_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Manager);
      }
      if (mobilePhone_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MobilePhone);
      }
      if (notes_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Notes);
      }
      if (office_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Office);
      }
      if (otherFax_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(OtherFax);
      }
      if (otherHomePhone_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(OtherHomePhone);
      }
      if (otherTelephone_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(OtherTelephone);
      }
      if (pager_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Pager);
      }
      if (phone_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Phone);
      }
      if (phoneticDisplayName_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PhoneticDisplayName);
      }
      if (postOfficeBox_ != null) {
        // Field 50's tag 402 also takes two bytes, because any tag below 16384 fits in two.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PostOfficeBox);
      }
      if (recipientType_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(RecipientType);
      }
      if (recipientTypeDetails_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(RecipientTypeDetails);
      }
      if (simpleDisplayName_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SimpleDisplayName);
      }
      if (stateOrProvince_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StateOrProvince);
      }
      if (streetAddress_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(StreetAddress);
      }
      if (title_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Title);
      }
      if (uMDialPlan_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UMDialPlan);
      }
      if (uMDtmfMap_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UMDtmfMap);
      }
      if (allowUMCallsFromNonUsers_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AllowUMCallsFromNonUsers);
      }
      if (webPage_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(WebPage);
      }
      if (telephoneAssistant_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TelephoneAssistant);
      }
      if (windowsEmailAddress_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(WindowsEmailAddress);
      }
      if (uMCallingLineIds_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UMCallingLineIds);
      }
      if (seniorityIndex_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SeniorityIndex);
      }
      if (voiceMailSettings_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VoiceMailSettings);
      }
      if (identity_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Identity);
      }
      if (isValid_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(IsValid);
      }
      if (exchangeVersion_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeVersion);
      }
      if (distinguishedName_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DistinguishedName);
      }
      if (guid_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Guid);
      }
      if (whenChangedUTC_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(WhenChangedUTC);
      }
      if (whenCreatedUTC_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(WhenCreatedUTC);
      }
      if (exchangeUserKey_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeUserKey);
      }
      if (exchangeServerKey_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExchangeServerKey);
      }
      if (postalCode_ != null) {
        // Field 75 costs 2 tag bytes as well; no field here needs three.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PostalCode);
      }
      // Unknown tags add their own encoded size, keeping the total equal to what InternalWriteTo
      // writes after the known fields.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      // Example: with only fields 1 and 75 set and each wrapper 3 bytes long, the result is (1 + 1
      // + 3) + (2 + 1 + 3) = 11.
      return size;
    }

    /// <summary>
    /// Merges another message into this one field by field. Fields absent from other are left
    /// alone; present ones are merged into this message's wrapper, and an empty wrapper is created
    /// first when needed. Nothing is ever cleared, so merging an empty message changes nothing, and
    /// a field can only be unset by assigning null to its property.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ExchangeUser other) {
      // A null source is ignored rather than rejected.
      if (other == null) {
        return;
      }
      // Work is done only for a field present in other; a null there keeps this message's value,
      // whatever it is.
      if (other.exchangeUserId_ != null) {
        if (exchangeUserId_ == null) {
          // Creating a fresh wrapper before merging keeps this message from taking other's
          // instance, so later edits to other do not show up here. If this message already holds a
          // wrapper, that instance is merged into in place, which also changes it for anyone else
          // holding the same reference.
          ExchangeUserId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        // How two present wrappers combine is decided by the wrapper's own MergeFrom.
        ExchangeUserId.MergeFrom(other.ExchangeUserId);
      }
      if (other.exchangeServerId_ != null) {
        if (exchangeServerId_ == null) {
          ExchangeServerId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ExchangeServerId.MergeFrom(other.ExchangeServerId);
      }
      if (other.name_ != null) {
        if (name_ == null) {
          Name = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Name.MergeFrom(other.Name);
      }
      if (other.samAccountName_ != null) {
        if (samAccountName_ == null) {
          SamAccountName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SamAccountName.MergeFrom(other.SamAccountName);
      }
      if (other.isSecurityPrincipal_ != null) {
        if (isSecurityPrincipal_ == null) {
          // NullableBool fields need a new NullableBool here; building a NullableString would not
          // compile against this property.
          IsSecurityPrincipal = new NullableBool();
        }
        IsSecurityPrincipal.MergeFrom(other.IsSecurityPrincipal);
      }
      if (other.sid_ != null) {
        if (sid_ == null) {
          Sid = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Sid.MergeFrom(other.Sid);
      }
      if (other.sidHistory_ != null) {
        if (sidHistory_ == null) {
          SidHistory = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SidHistory.MergeFrom(other.SidHistory);
      }
      if (other.userPrincipalName_ != null) {
        if (userPrincipalName_ == null) {
          UserPrincipalName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UserPrincipalName.MergeFrom(other.UserPrincipalName);
      }
      if (other.resetPasswordOnNextLogon_ != null) {
        if (resetPasswordOnNextLogon_ == null) {
          ResetPasswordOnNextLogon = new NullableBool();
        }
        ResetPasswordOnNextLogon.MergeFrom(other.ResetPasswordOnNextLogon);
      }
      if (other.certificateSubject_ != null) {
        if (certificateSubject_ == null) {
          CertificateSubject = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CertificateSubject.MergeFrom(other.CertificateSubject);
      }
      if (other.remotePowerShellEnabled_ != null) {
        if (remotePowerShellEnabled_ == null) {
          RemotePowerShellEnabled = new NullableBool();
        }
        RemotePowerShellEnabled.MergeFrom(other.RemotePowerShellEnabled);
      }
      if (other.microsoftOnlineServicesId_ != null) {
        if (microsoftOnlineServicesId_ == null) {
          MicrosoftOnlineServicesId = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        MicrosoftOnlineServicesId.MergeFrom(other.MicrosoftOnlineServicesId);
      }
      if (other.userAccountControl_ != null) {
        if (userAccountControl_ == null) {
          UserAccountControl = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UserAccountControl.MergeFrom(other.UserAccountControl);
      }
      if (other.organizationalUnit_ != null) {
        if (organizationalUnit_ == null) {
          OrganizationalUnit = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        OrganizationalUnit.MergeFrom(other.OrganizationalUnit);
      }
      if (other.isLinked_ != null) {
        if (isLinked_ == null) {
          IsLinked = new NullableBool();
        }
        IsLinked.MergeFrom(other.IsLinked);
      }
      if (other.linkedMasterAccount_ != null) {
        if (linkedMasterAccount_ == null) {
          LinkedMasterAccount = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LinkedMasterAccount.MergeFrom(other.LinkedMasterAccount);
      }
      if (other.isSoftDeletedByRemove_ != null) {
        if (isSoftDeletedByRemove_ == null) {
          IsSoftDeletedByRemove = new NullableBool();
        }
        IsSoftDeletedByRemove.MergeFrom(other.IsSoftDeletedByRemove);
      }
      if (other.isSoftDeletedByDisable_ != null) {
        if (isSoftDeletedByDisable_ == null) {
          IsSoftDeletedByDisable = new NullableBool();
        }
        IsSoftDeletedByDisable.MergeFrom(other.IsSoftDeletedByDisable);
      }
      if (other.whenSoftDeleted_ != null) {
        if (whenSoftDeleted_ == null) {
          WhenSoftDeleted = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        WhenSoftDeleted.MergeFrom(other.WhenSoftDeleted);
      }
      if (other.legacyExchangeDN_ != null) {
        if (legacyExchangeDN_ == null) {
          LegacyExchangeDN = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LegacyExchangeDN.MergeFrom(other.LegacyExchangeDN);
      }
      if (other.accountDisabled_ != null) {
        if (accountDisabled_ == null) {
          AccountDisabled = new NullableBool();
        }
        AccountDisabled.MergeFrom(other.AccountDisabled);
      }
      if (other.authenticationPolicy_ != null) {
        if (authenticationPolicy_ == null) {
          AuthenticationPolicy = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AuthenticationPolicy.MergeFrom(other.AuthenticationPolicy);
      }
      if (other.mailboxLocations_ != null) {
        if (mailboxLocations_ == null) {
          MailboxLocations = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        MailboxLocations.MergeFrom(other.MailboxLocations);
      }
      if (other.administrativeUnits_ != null) {
        if (administrativeUnits_ == null) {
          AdministrativeUnits = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AdministrativeUnits.MergeFrom(other.AdministrativeUnits);
      }
      if (other.assistantName_ != null) {
        if (assistantName_ == null) {
          AssistantName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AssistantName.MergeFrom(other.AssistantName);
      }
      if (other.city_ != null) {
        if (city_ == null) {
          City = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        City.MergeFrom(other.City);
      }
      if (other.company_ != null) {
        if (company_ == null) {
          Company = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Company.MergeFrom(other.Company);
      }
      if (other.countryOrRegion_ != null) {
        if (countryOrRegion_ == null) {
          CountryOrRegion = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        CountryOrRegion.MergeFrom(other.CountryOrRegion);
      }
      if (other.department_ != null) {
        if (department_ == null) {
          Department = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Department.MergeFrom(other.Department);
      }
      if (other.directReports_ != null) {
        if (directReports_ == null) {
          DirectReports = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DirectReports.MergeFrom(other.DirectReports);
      }
      if (other.displayName_ != null) {
        if (displayName_ == null) {
          DisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DisplayName.MergeFrom(other.DisplayName);
      }
      if (other.fax_ != null) {
        if (fax_ == null) {
          Fax = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Fax.MergeFrom(other.Fax);
      }
      if (other.firstName_ != null) {
        if (firstName_ == null) {
          FirstName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        FirstName.MergeFrom(other.FirstName);
      }
      if (other.lastName_ != null) {
        if (lastName_ == null) {
          LastName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        LastName.MergeFrom(other.LastName);
      }
      if (other.geoCoordinates_ != null) {
        if (geoCoordinates_ == null) {
          GeoCoordinates = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        GeoCoordinates.MergeFrom(other.GeoCoordinates);
      }
      if (other.homePhone_ != null) {
        if (homePhone_ == null) {
          HomePhone = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        HomePhone.MergeFrom(other.HomePhone);
      }
      if (other.initials_ != null) {
        if (initials_ == null) {
          Initials = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Initials.MergeFrom(other.Initials);
      }
      if (other.isDirSynced_ != null) {
        if (isDirSynced_ == null) {
          IsDirSynced = new NullableBool();
        }
        IsDirSynced.MergeFrom(other.IsDirSynced);
      }
      if (other.manager_ != null) {
        if (manager_ == null) {
          Manager = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Manager.MergeFrom(other.Manager);
      }
      if (other.mobilePhone_ != null) {
        if (mobilePhone_ == null) {
          MobilePhone = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        MobilePhone.MergeFrom(other.MobilePhone);
      }
      if (other.notes_ != null) {
        if (notes_ == null) {
          Notes = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Notes.MergeFrom(other.Notes);
      }
      if (other.office_ != null) {
        if (office_ == null) {
          Office = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Office.MergeFrom(other.Office);
      }
      if (other.otherFax_ != null) {
        if (otherFax_ == null) {
          OtherFax = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        OtherFax.MergeFrom(other.OtherFax);
      }
      if (other.otherHomePhone_ != null) {
        if (otherHomePhone_ == null) {
          OtherHomePhone = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        OtherHomePhone.MergeFrom(other.OtherHomePhone);
      }
      if (other.otherTelephone_ != null) {
        if (otherTelephone_ == null) {
          OtherTelephone = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        OtherTelephone.MergeFrom(other.OtherTelephone);
      }
      if (other.pager_ != null) {
        if (pager_ == null) {
          Pager = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Pager.MergeFrom(other.Pager);
      }
      if (other.phone_ != null) {
        if (phone_ == null) {
          Phone = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Phone.MergeFrom(other.Phone);
      }
      if (other.phoneticDisplayName_ != null) {
        if (phoneticDisplayName_ == null) {
          PhoneticDisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        PhoneticDisplayName.MergeFrom(other.PhoneticDisplayName);
      }
      if (other.postOfficeBox_ != null) {
        if (postOfficeBox_ == null) {
          PostOfficeBox = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        PostOfficeBox.MergeFrom(other.PostOfficeBox);
      }
      if (other.recipientType_ != null) {
        if (recipientType_ == null) {
          RecipientType = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        RecipientType.MergeFrom(other.RecipientType);
      }
      if (other.recipientTypeDetails_ != null) {
        if (recipientTypeDetails_ == null) {
          RecipientTypeDetails = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        RecipientTypeDetails.MergeFrom(other.RecipientTypeDetails);
      }
      if (other.simpleDisplayName_ != null) {
        if (simpleDisplayName_ == null) {
          SimpleDisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SimpleDisplayName.MergeFrom(other.SimpleDisplayName);
      }
      if (other.stateOrProvince_ != null) {
        if (stateOrProvince_ == null) {
          StateOrProvince = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        StateOrProvince.MergeFrom(other.StateOrProvince);
      }
      if (other.streetAddress_ != null) {
        if (streetAddress_ == null) {
          StreetAddress = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        StreetAddress.MergeFrom(other.StreetAddress);
      }
      if (other.title_ != null) {
        if (title_ == null) {
          Title = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Title.MergeFrom(other.Title);
      }
      if (other.uMDialPlan_ != null) {
        if (uMDialPlan_ == null) {
          UMDialPlan = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UMDialPlan.MergeFrom(other.UMDialPlan);
      }
      if (other.uMDtmfMap_ != null) {
        if (uMDtmfMap_ == null) {
          UMDtmfMap = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UMDtmfMap.MergeFrom(other.UMDtmfMap);
      }
      if (other.allowUMCallsFromNonUsers_ != null) {
        if (allowUMCallsFromNonUsers_ == null) {
          // Field 59 gets a NullableString here, matching its declared type.
          AllowUMCallsFromNonUsers = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        AllowUMCallsFromNonUsers.MergeFrom(other.AllowUMCallsFromNonUsers);
      }
      if (other.webPage_ != null) {
        if (webPage_ == null) {
          WebPage = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        WebPage.MergeFrom(other.WebPage);
      }
      if (other.telephoneAssistant_ != null) {
        if (telephoneAssistant_ == null) {
          TelephoneAssistant = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        TelephoneAssistant.MergeFrom(other.TelephoneAssistant);
      }
      if (other.windowsEmailAddress_ != null) {
        if (windowsEmailAddress_ == null) {
          WindowsEmailAddress = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        WindowsEmailAddress.MergeFrom(other.WindowsEmailAddress);
      }
      if (other.uMCallingLineIds_ != null) {
        if (uMCallingLineIds_ == null) {
          UMCallingLineIds = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        UMCallingLineIds.MergeFrom(other.UMCallingLineIds);
      }
      if (other.seniorityIndex_ != null) {
        if (seniorityIndex_ == null) {
          SeniorityIndex = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        SeniorityIndex.MergeFrom(other.SeniorityIndex);
      }
      if (other.voiceMailSettings_ != null) {
        if (voiceMailSettings_ == null) {
          VoiceMailSettings = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        VoiceMailSettings.MergeFrom(other.VoiceMailSettings);
      }
      if (other.identity_ != null) {
        if (identity_ == null) {
          Identity = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Identity.MergeFrom(other.Identity);
      }
      if (other.isValid_ != null) {
        if (isValid_ == null) {
          IsValid = new NullableBool();
        }
        // Field 67 is the last NullableBool merged.
        IsValid.MergeFrom(other.IsValid);
      }
      if (other.exchangeVersion_ != null) {
        if (exchangeVersion_ == null) {
          ExchangeVersion = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ExchangeVersion.MergeFrom(other.ExchangeVersion);
      }
      if (other.distinguishedName_ != null) {
        if (distinguishedName_ == null) {
          DistinguishedName = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        DistinguishedName.MergeFrom(other.DistinguishedName);
      }
      if (other.guid_ != null) {
        if (guid_ == null) {
          Guid = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        Guid.MergeFrom(other.Guid);
      }
      if (other.whenChangedUTC_ != null) {
        if (whenChangedUTC_ == null) {
          WhenChangedUTC = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        WhenChangedUTC.MergeFrom(other.WhenChangedUTC);
      }
      if (other.whenCreatedUTC_ != null) {
        if (whenCreatedUTC_ == null) {
          WhenCreatedUTC = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        WhenCreatedUTC.MergeFrom(other.WhenCreatedUTC);
      }
      if (other.exchangeUserKey_ != null) {
        if (exchangeUserKey_ == null) {
          ExchangeUserKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ExchangeUserKey.MergeFrom(other.ExchangeUserKey);
      }
      if (other.exchangeServerKey_ != null) {
        if (exchangeServerKey_ == null) {
          ExchangeServerKey = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        ExchangeServerKey.MergeFrom(other.ExchangeServerKey);
      }
      if (other.postalCode_ != null) {
        if (postalCode_ == null) {
          PostalCode = new global::Ralvorix.Stream.GRPC.NullableString();
        }
        PostalCode.MergeFrom(other.PostalCode);
      }
      // Unknown tags from other are added to this message's set; UnknownFieldSet.MergeFrom returns
      // the set to keep, which can be a new one when this message had none.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    /// <summary>
    /// Decoding loop: reads tags until ReadTag returns 0, which marks the end of the input or of
    /// the enclosing length limit, and dispatches on the whole tag, field number and wire type
    /// together. A known tag reads a length-prefixed wrapper into its field; any other tag is kept
    /// as is in _unknownFields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // A tag of 0 is never a real field, since field numbers start at 1, so it serves as the stop
      // signal.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Reached for any tag without a case: a number with no field, such as 49 (tag 394), or a
          // known number with the wrong wire type, such as field 1 sent as a varint (tag 8). The
          // field's data is consumed and stored, not dropped, so InternalWriteTo writes it out
          // again.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Tag 10 is field 1, length-delimited.
          case 10: {
            // A wrapper is created only the first time its field appears; when the tag repeats,
            // the next ReadMessage merges into the same instance instead of replacing it.
            if (exchangeUserId_ == null) {
              ExchangeUserId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            // ReadMessage reads the length prefix and then fills the wrapper from exactly that
            // many bytes.
            input.ReadMessage(ExchangeUserId);
            break;
          }
          case 18: {
            if (exchangeServerId_ == null) {
              ExchangeServerId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ExchangeServerId);
            break;
          }
          case 26: {
            if (name_ == null) {
              Name = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Name);
            break;
          }
          case 34: {
            if (samAccountName_ == null) {
              SamAccountName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(SamAccountName);
            break;
          }
          case 42: {
            // Field 5's case builds a NullableBool; the case labels and wrapper types here have to
            // match those in InternalWriteTo and MergeFrom.
            if (isSecurityPrincipal_ == null) {
              IsSecurityPrincipal = new NullableBool();
            }
            input.ReadMessage(IsSecurityPrincipal);
            break;
          }
          case 50: {
            if (sid_ == null) {
              Sid = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Sid);
            break;
          }
          case 58: {
            if (sidHistory_ == null) {
              SidHistory = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(SidHistory);
            break;
          }
          case 66: {
            if (userPrincipalName_ == null) {
              UserPrincipalName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(UserPrincipalName);
            break;
          }
          case 74: {
            if (resetPasswordOnNextLogon_ == null) {
              ResetPasswordOnNextLogon = new NullableBool();
            }
            input.ReadMessage(ResetPasswordOnNextLogon);
            break;
          }
          case 82: {
            if (certificateSubject_ == null) {
              CertificateSubject = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CertificateSubject);
            break;
          }
          case 90: {
            if (remotePowerShellEnabled_ == null) {
              RemotePowerShellEnabled = new NullableBool();
            }
            input.ReadMessage(RemotePowerShellEnabled);
            break;
          }
          case 98: {
            if (microsoftOnlineServicesId_ == null) {
              MicrosoftOnlineServicesId = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MicrosoftOnlineServicesId);
            break;
          }
          case 106: {
            if (userAccountControl_ == null) {
              UserAccountControl = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(UserAccountControl);
            break;
          }
          case 114: {
            if (organizationalUnit_ == null) {
              OrganizationalUnit = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(OrganizationalUnit);
            break;
          }
          // Tag 122, field 15, is the last one that arrives as a single byte.
          case 122: {
            if (isLinked_ == null) {
              IsLinked = new NullableBool();
            }
            input.ReadMessage(IsLinked);
            break;
          }
          // Tag 130 is field 16. ReadTag has already decoded the two bytes 130, 1 into one number,
          // so the label is the full value 16 × 8 + 2 and not the first byte alone.
          case 130: {
            if (linkedMasterAccount_ == null) {
              LinkedMasterAccount = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LinkedMasterAccount);
            break;
          }
          case 138: {
            if (isSoftDeletedByRemove_ == null) {
              IsSoftDeletedByRemove = new NullableBool();
            }
            input.ReadMessage(IsSoftDeletedByRemove);
            break;
          }
          case 146: {
            if (isSoftDeletedByDisable_ == null) {
              IsSoftDeletedByDisable = new NullableBool();
            }
            input.ReadMessage(IsSoftDeletedByDisable);
            break;
          }
          case 154: {
            if (whenSoftDeleted_ == null) {
              WhenSoftDeleted = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(WhenSoftDeleted);
            break;
          }
          case 162: {
            if (legacyExchangeDN_ == null) {
              LegacyExchangeDN = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LegacyExchangeDN);
            break;
          }
          case 170: {
            if (accountDisabled_ == null) {
              AccountDisabled = new NullableBool();
            }
            input.ReadMessage(AccountDisabled);
            break;
          }
          case 178: {
            if (authenticationPolicy_ == null) {
              AuthenticationPolicy = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AuthenticationPolicy);
            break;
          }
          case 186: {
            if (mailboxLocations_ == null) {
              MailboxLocations = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MailboxLocations);
            break;
          }
          case 194: {
            if (administrativeUnits_ == null) {
              AdministrativeUnits = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AdministrativeUnits);
            break;
          }
          case 202: {
            if (assistantName_ == null) {
              AssistantName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AssistantName);
            break;
          }
          case 210: {
            if (city_ == null) {
              City = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(City);
            break;
          }
          case 218: {
            if (company_ == null) {
              Company = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Company);
            break;
          }
          case 226: {
            if (countryOrRegion_ == null) {
              CountryOrRegion = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(CountryOrRegion);
            break;
          }
          case 234: {
            if (department_ == null) {
              Department = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Department);
            break;
          }
          case 242: {
            if (directReports_ == null) {
              DirectReports = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DirectReports);
            break;
          }
          case 250: {
            if (displayName_ == null) {
              DisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DisplayName);
            break;
          }
          // 258 is field 32, the value behind the bytes 130, 2 written by InternalWriteTo.
          case 258: {
            if (fax_ == null) {
              Fax = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Fax);
            break;
          }
          case 266: {
            if (firstName_ == null) {
              FirstName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(FirstName);
            break;
          }
          case 274: {
            if (lastName_ == null) {
              LastName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(LastName);
            break;
          }
          case 282: {
            if (geoCoordinates_ == null) {
              GeoCoordinates = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(GeoCoordinates);
            break;
          }
          case 290: {
            if (homePhone_ == null) {
              HomePhone = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(HomePhone);
            break;
          }
          case 298: {
            if (initials_ == null) {
              Initials = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Initials);
            break;
          }
          case 306: {
            if (isDirSynced_ == null) {
              IsDirSynced = new NullableBool();
            }
            input.ReadMessage(IsDirSynced);
            break;
          }
          case 314: {
            if (manager_ == null) {
              Manager = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Manager);
            break;
          }
          case 322: {
            if (mobilePhone_ == null) {
              MobilePhone = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(MobilePhone);
            break;
          }
          case 330: {
            if (notes_ == null) {
              Notes = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Notes);
            break;
          }
          case 338: {
            if (office_ == null) {
              Office = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Office);
            break;
          }
          case 346: {
            if (otherFax_ == null) {
              OtherFax = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(OtherFax);
            break;
          }
          case 354: {
            if (otherHomePhone_ == null) {
              OtherHomePhone = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(OtherHomePhone);
            break;
          }
          case 362: {
            if (otherTelephone_ == null) {
              OtherTelephone = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(OtherTelephone);
            break;
          }
          case 370: {
            if (pager_ == null) {
              Pager = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Pager);
            break;
          }
          case 378: {
            if (phone_ == null) {
              Phone = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Phone);
            break;
          }
          // 386 is field 48, from bytes 130, 3.
          case 386: {
            if (phoneticDisplayName_ == null) {
              PhoneticDisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(PhoneticDisplayName);
            break;
          }
          // 402 is field 50; there is no case between 386 and 402, so tag 394 goes to the default
          // branch.
          case 402: {
            if (postOfficeBox_ == null) {
              PostOfficeBox = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(PostOfficeBox);
            break;
          }
          case 410: {
            if (recipientType_ == null) {
              RecipientType = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(RecipientType);
            break;
          }
          case 418: {
            if (recipientTypeDetails_ == null) {
              RecipientTypeDetails = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(RecipientTypeDetails);
            break;
          }
          case 426: {
            if (simpleDisplayName_ == null) {
              SimpleDisplayName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(SimpleDisplayName);
            break;
          }
          case 434: {
            if (stateOrProvince_ == null) {
              StateOrProvince = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(StateOrProvince);
            break;
          }
          case 442: {
            if (streetAddress_ == null) {
              StreetAddress = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(StreetAddress);
            break;
          }
          case 450: {
            if (title_ == null) {
              Title = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Title);
            break;
          }
          case 458: {
            if (uMDialPlan_ == null) {
              UMDialPlan = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(UMDialPlan);
            break;
          }
          case 466: {
            if (uMDtmfMap_ == null) {
              UMDtmfMap = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(UMDtmfMap);
            break;
          }
          // Field 59 is a NullableString, so this case creates a NullableString.
          case 474: {
            if (allowUMCallsFromNonUsers_ == null) {
              AllowUMCallsFromNonUsers = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(AllowUMCallsFromNonUsers);
            break;
          }
          case 482: {
            if (webPage_ == null) {
              WebPage = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(WebPage);
            break;
          }
          case 490: {
            if (telephoneAssistant_ == null) {
              TelephoneAssistant = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(TelephoneAssistant);
            break;
          }
          case 498: {
            if (windowsEmailAddress_ == null) {
              WindowsEmailAddress = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(WindowsEmailAddress);
            break;
          }
          case 506: {
            if (uMCallingLineIds_ == null) {
              UMCallingLineIds = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(UMCallingLineIds);
            break;
          }
          // 514 is field 64, from bytes 130, 4.
          case 514: {
            if (seniorityIndex_ == null) {
              SeniorityIndex = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(SeniorityIndex);
            break;
          }
          case 522: {
            if (voiceMailSettings_ == null) {
              VoiceMailSettings = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(VoiceMailSettings);
            break;
          }
          case 530: {
            if (identity_ == null) {
              Identity = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Identity);
            break;
          }
          // Field 67, the last NullableBool case.
          case 538: {
            if (isValid_ == null) {
              IsValid = new NullableBool();
            }
            input.ReadMessage(IsValid);
            break;
          }
          case 546: {
            if (exchangeVersion_ == null) {
              ExchangeVersion = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ExchangeVersion);
            break;
          }
          case 554: {
            if (distinguishedName_ == null) {
              DistinguishedName = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(DistinguishedName);
            break;
          }
          case 562: {
            if (guid_ == null) {
              Guid = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(Guid);
            break;
          }
          case 570: {
            if (whenChangedUTC_ == null) {
              WhenChangedUTC = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(WhenChangedUTC);
            break;
          }
          case 578: {
            if (whenCreatedUTC_ == null) {
              WhenCreatedUTC = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(WhenCreatedUTC);
            break;
          }
          case 586: {
            if (exchangeUserKey_ == null) {
              ExchangeUserKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ExchangeUserKey);
            break;
          }
          case 594: {
            if (exchangeServerKey_ == null) {
              ExchangeServerKey = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(ExchangeServerKey);
            break;
          }
          // 602 is field 75, the highest tag handled; any larger tag goes to the default branch.
          case 602: {
            if (postalCode_ == null) {
              PostalCode = new global::Ralvorix.Stream.GRPC.NullableString();
            }
            input.ReadMessage(PostalCode);
            break;
          }
        }
      }
    }
  }

#endregion

}

#endregion Designer generated code
