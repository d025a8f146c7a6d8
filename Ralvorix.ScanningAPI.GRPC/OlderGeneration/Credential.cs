/*
 * Defines the Credential protobuf message for the scanning gRPC API: a credential record with an
 * id, a name, a type, scalar flags and several optional NullableString and NullableBoolean
 * submessages, numbered 1 to 16. Values enter through property setters, the copy constructor,
 * MergeFrom(Credential), or InternalMergeFrom reading wire bytes. They leave through
 * InternalWriteTo, whose byte count CalculateSize must match exactly. Scalar fields at their
 * default (0, false, empty) and null submessages are left off the wire. Unrecognised fields are
 * kept in _unknownFields and written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Ralvorix.ScanningAPI.GRPC {

  /// <summary>
  /// Credential message
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed partial class Credential : pb::IMessage<Credential>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory builds a fresh empty Credential for each parse, so parsing
    /// through Parser starts from a new instance rather than adding to an existing one.
    /// </summary>
    private static readonly pb::MessageParser<Credential> _parser = new pb::MessageParser<Credential>(() => new Credential());
    /// <summary>
    /// Holds fields whose tags this class does not recognise. It stays null until one is read or
    /// merged, which lets hashing, writing and sizing skip it cheaply.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Credential> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 21 selects this message's entry in the MessageTypes list of the descriptor held by
      // ScanningReflection. It must stay in step with the order in which that descriptor lists its
      // messages.
      get { return global::Ralvorix.ScanningAPI.GRPC.ScanningReflection.Descriptor.MessageTypes[21]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Returns the same static descriptor, so reflection through the IMessage interface and
      // direct static access see one object.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Credential() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Credential(Credential other) : this() {
      credentialId_ = other.credentialId_;
      // Submessages are cloned rather than shared, so later edits to either copy, including
      // MergeFrom calls, do not reach the other. Ints, bools and immutable strings can be copied
      // directly.
      sccmServer_ = other.sccmServer_ != null ? other.sccmServer_.Clone() : null;
      credentialName_ = other.credentialName_;
      userName_ = other.userName_ != null ? other.userName_.Clone() : null;
      credentialTypeId_ = other.credentialTypeId_;
      blank_ = other.blank_;
      flag_ = other.flag_;
      globalKey_ = other.globalKey_;
      apiUrl_ = other.apiUrl_ != null ? other.apiUrl_.Clone() : null;
      azureApplicationId_ = other.azureApplicationId_ != null ? other.azureApplicationId_.Clone() : null;
      intuneApplicationId_ = other.intuneApplicationId_ != null ? other.intuneApplicationId_.Clone() : null;
      context_ = other.context_ != null ? other.context_.Clone() : null;
      cloudId_ = other.cloudId_ != null ? other.cloudId_.Clone() : null;
      keyHashValid_ = other.keyHashValid_ != null ? other.keyHashValid_.Clone() : null;
      credComplete_ = other.credComplete_ != null ? other.credComplete_.Clone() : null;
      sshSubType_ = other.sshSubType_;
      // Unknown fields are copied too, so a clone re-serializes to the same fields as the
      // original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Credential Clone() {
      // Deep copy via the copy constructor; nested NullableString and NullableBoolean values are
      // cloned, not aliased.
      return new Credential(this);
    }

    /// <summary>
    /// Field number for the "credentialId" field.
    /// </summary>
    public const int CredentialIdFieldNumber = 1;
    private int credentialId_;
    /// <summary>
    /// ID identifying the credential
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CredentialId {
      get { return credentialId_; }
      set {
        credentialId_ = value;
      }
    }

    /// <summary>
    /// Field number for the "sccmServer" field.
    /// </summary>
    public const int SccmServerFieldNumber = 2;
    /// <summary>
    /// A null submessage means absent. It is skipped when writing and sizing, contributes nothing
    /// to the hash, and compares equal only to another null.
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableString sccmServer_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString SccmServer {
      get { return sccmServer_; }
      set {
        sccmServer_ = value;
      }
    }

    /// <summary>
    /// Field number for the "credentialName" field.
    /// </summary>
    public const int CredentialNameFieldNumber = 3;
    /// <summary>
    /// Starts as empty rather than null, and the setter's CheckNotNull throws ArgumentNullException
    /// on null. The Length checks in hashing, writing, sizing and merging can therefore assume a
    /// non-null string. An empty name counts as unset and is not written.
    /// </summary>
    private string credentialName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string CredentialName {
      get { return credentialName_; }
      set {
        credentialName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Field number for the "userName" field.
    /// </summary>
    public const int UserNameFieldNumber = 4;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString userName_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString UserName {
      get { return userName_; }
      set {
        userName_ = value;
      }
    }

    /// <summary>
    /// Field number for the "credentialTypeId" field.
    /// </summary>
    public const int CredentialTypeIdFieldNumber = 5;
    private int credentialTypeId_;
    /// <summary>
    /// Type associated with credential
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CredentialTypeId {
      get { return credentialTypeId_; }
      set {
        credentialTypeId_ = value;
      }
    }

    /// <summary>
    /// Field number for the "blank" field.
    /// </summary>
    public const int BlankFieldNumber = 6;
    /// <summary>
    /// Plain bool: false is the default and is not written, so after a round trip an unset value
    /// and an explicit false look the same.
    /// </summary>
    private bool blank_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Blank {
      get { return blank_; }
      set {
        blank_ = value;
      }
    }

    /// <summary>
    /// Field number for the "flag" field.
    /// </summary>
    public const int FlagFieldNumber = 7;
    /// <summary>
    /// Written as an int32 varint only when nonzero. A negative value is sign-extended and takes
    /// ten bytes on the wire.
    /// </summary>
    private int flag_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Flag {
      get { return flag_; }
      set {
        flag_ = value;
      }
    }

    /// <summary>
    /// Field number for the "globalKey" field.
    /// </summary>
    public const int GlobalKeyFieldNumber = 8;
    private bool globalKey_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool GlobalKey {
      get { return globalKey_; }
      set {
        globalKey_ = value;
      }
    }

    /// <summary>
    /// Field number for the "apiUrl" field.
    /// </summary>
    public const int ApiUrlFieldNumber = 9;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString apiUrl_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString ApiUrl {
      get { return apiUrl_; }
      set {
        apiUrl_ = value;
      }
    }

    /// <summary>
    /// Field number for the "azureApplicationId" field.
    /// </summary>
    public const int AzureApplicationIdFieldNumber = 10;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString azureApplicationId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString AzureApplicationId {
      get { return azureApplicationId_; }
      set {
        azureApplicationId_ = value;
      }
    }

    /// <summary>
    /// Field number for the "intuneApplicationId" field.
    /// </summary>
    public const int IntuneApplicationIdFieldNumber = 11;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString intuneApplicationId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString IntuneApplicationId {
      get { return intuneApplicationId_; }
      set {
        intuneApplicationId_ = value;
      }
    }

    /// <summary>
    /// Field number for the "context" field.
    /// </summary>
    public const int ContextFieldNumber = 12;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString context_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString Context {
      get { return context_; }
      set {
        context_ = value;
      }
    }

    /// <summary>
    /// Field number for the "cloudId" field.
    /// </summary>
    public const int CloudIdFieldNumber = 13;
    private global::Ralvorix.ScanningAPI.GRPC.NullableString cloudId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableString CloudId {
      get { return cloudId_; }
      set {
        cloudId_ = value;
      }
    }

    /// <summary>
    /// Field number for the "keyHashValid" field.
    /// </summary>
    public const int KeyHashValidFieldNumber = 14;
    /// <summary>
    /// Unlike the plain bool fields, presence here is carried by the submessage reference itself,
    /// so a present value stays distinguishable from an absent one across serialization.
    /// </summary>
    private global::Ralvorix.ScanningAPI.GRPC.NullableBoolean keyHashValid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableBoolean KeyHashValid {
      get { return keyHashValid_; }
      set {
        keyHashValid_ = value;
      }
    }

    /// <summary>
    /// Field number for the "credComplete" field.
    /// </summary>
    public const int CredCompleteFieldNumber = 15;
    private global::Ralvorix.ScanningAPI.GRPC.NullableBoolean credComplete_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Ralvorix.ScanningAPI.GRPC.NullableBoolean CredComplete {
      get { return credComplete_; }
      set {
        credComplete_ = value;
      }
    }

    /// <summary>
    /// Field number for the "sshSubType" field.
    /// </summary>
    public const int SshSubTypeFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first number here whose tag no longer fits in one byte, which is why its
    /// write and size code differ from the others.
    /// </summary>
    private int sshSubType_;
    /// <summary>
    /// SSH subtype
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SshSubType {
      get { return sshSubType_; }
      set {
        sshSubType_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns any non-Credential argument into null, which the typed overload answers
      // with false.
      return Equals(other as Credential);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Credential other) {
      // Null check first, so comparing against null returns false without touching other's fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same reference short-circuits to true without comparing fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (CredentialId != other.CredentialId) return false;
      // Static object.Equals treats two nulls as equal and a null against a present value as
      // unequal, then defers to the submessage's own Equals.
      if (!object.Equals(SccmServer, other.SccmServer)) return false;
      // String == compares by value, ordinally, so names differing only in case are unequal.
      if (CredentialName != other.CredentialName) return false;
      if (!object.Equals(UserName, other.UserName)) return false;
      if (CredentialTypeId != other.CredentialTypeId) return false;
      if (Blank != other.Blank) return false;
      if (Flag != other.Flag) return false;
      if (GlobalKey != other.GlobalKey) return false;
      if (!object.Equals(ApiUrl, other.ApiUrl)) return false;
      if (!object.Equals(AzureApplicationId, other.AzureApplicationId)) return false;
      if (!object.Equals(IntuneApplicationId, other.IntuneApplicationId)) return false;
      if (!object.Equals(Context, other.Context)) return false;
      if (!object.Equals(CloudId, other.CloudId)) return false;
      if (!object.Equals(KeyHashValid, other.KeyHashValid)) return false;
      if (!object.Equals(CredComplete, other.CredComplete)) return false;
      if (SshSubType != other.SshSubType) return false;
      // Unknown fields count too, so two messages that differ only in unrecognised data are
      // unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. Skipping defaults keeps this
      // consistent with Equals, since a default field adds nothing. For example, a message with
      // only CredentialId 5 hashes to 1 ^ 5 = 4.
      int hash = 1;
      if (CredentialId != 0) hash ^= CredentialId.GetHashCode();
      if (sccmServer_ != null) hash ^= SccmServer.GetHashCode();
      if (CredentialName.Length != 0) hash ^= CredentialName.GetHashCode();
      if (userName_ != null) hash ^= UserName.GetHashCode();
      if (CredentialTypeId != 0) hash ^= CredentialTypeId.GetHashCode();
      if (Blank != false) hash ^= Blank.GetHashCode();
      if (Flag != 0) hash ^= Flag.GetHashCode();
      if (GlobalKey != false) hash ^= GlobalKey.GetHashCode();
      if (apiUrl_ != null) hash ^= ApiUrl.GetHashCode();
      if (azureApplicationId_ != null) hash ^= AzureApplicationId.GetHashCode();
      if (intuneApplicationId_ != null) hash ^= IntuneApplicationId.GetHashCode();
      if (context_ != null) hash ^= Context.GetHashCode();
      if (cloudId_ != null) hash ^= CloudId.GetHashCode();
      if (keyHashValid_ != null) hash ^= KeyHashValid.GetHashCode();
      if (credComplete_ != null) hash ^= CredComplete.GetHashCode();
      if (SshSubType != 0) hash ^= SshSubType.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON for logs and debugging, not for exchanging data.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage routes back to InternalWriteTo below through the IBufferMessage interface.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each tag is the field number shifted left by three, OR'd with the wire type. Here 8 = 1 <<
      // 3 | 0 marks field 1 as a varint.
      if (CredentialId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CredentialId);
      }
      if (sccmServer_ != null) {
        // 18 = 2 << 3 | 2 marks a length-delimited field. WriteMessage first writes the
        // submessage's size, from its CalculateSize, then its bytes.
        output.WriteRawTag(18);
        output.WriteMessage(SccmServer);
      }
      if (CredentialName.Length != 0) {
        // 26 = 3 << 3 | 2; strings are written as a length prefix followed by UTF-8 bytes.
        output.WriteRawTag(26);
        output.WriteString(CredentialName);
      }
      if (userName_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(UserName);
      }
      if (CredentialTypeId != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(CredentialTypeId);
      }
      if (Blank != false) {
        // 48 = 6 << 3 | 0; a true bool is written as the single varint byte 1.
        output.WriteRawTag(48);
        output.WriteBool(Blank);
      }
      if (Flag != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(Flag);
      }
      if (GlobalKey != false) {
        output.WriteRawTag(64);
        output.WriteBool(GlobalKey);
      }
      if (apiUrl_ != null) {
        // 74 = 9 << 3 | 2; fields 9 to 15 follow the same pattern with tags rising by 8 each, up
        // to 122 for field 15.
        output.WriteRawTag(74);
        output.WriteMessage(ApiUrl);
      }
      if (azureApplicationId_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(AzureApplicationId);
      }
      if (intuneApplicationId_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(IntuneApplicationId);
      }
      if (context_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(Context);
      }
      if (cloudId_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(CloudId);
      }
      if (keyHashValid_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(KeyHashValid);
      }
      if (credComplete_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(CredComplete);
      }
      if (SshSubType != 0) {
        // 16 << 3 | 0 = 128 needs more than seven bits, so the varint tag takes two bytes, 0x80
        // then 0x01.
        output.WriteRawTag(128, 1);
        output.WriteInt32(SshSubType);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after all known ones. Their position relative to known fields
        // is therefore not kept from the input.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must add up to exactly the bytes InternalWriteTo emits, because WriteMessage uses this
      // value as the length prefix when Credential is nested in another message.
      int size = 0;
      if (CredentialId != 0) {
        // One byte for the tag plus the varint length of the value. For example, CredentialId 300
        // needs two varint bytes, giving 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CredentialId);
      }
      if (sccmServer_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SccmServer);
      }
      if (CredentialName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CredentialName);
      }
      if (userName_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UserName);
      }
      if (CredentialTypeId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CredentialTypeId);
      }
      if (Blank != false) {
        // One tag byte plus one byte for the value true.
        size += 1 + 1;
      }
      if (Flag != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Flag);
      }
      if (GlobalKey != false) {
        size += 1 + 1;
      }
      if (apiUrl_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ApiUrl);
      }
      if (azureApplicationId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AzureApplicationId);
      }
      if (intuneApplicationId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IntuneApplicationId);
      }
      if (context_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Context);
      }
      if (cloudId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CloudId);
      }
      if (keyHashValid_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(KeyHashValid);
      }
      if (credComplete_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CredComplete);
      }
      if (SshSubType != 0) {
        // Two tag bytes here instead of one, matching the two-byte tag written for field 16.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(SshSubType);
      }
      if (_unknownFields != null) {
        // Adds the exact size of the retained unknown fields, since they are written back
        // verbatim.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Credential other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      // A scalar is copied only when other's value is non-default, so merging cannot reset a field
      // to 0, false or empty. For example, this.Flag 3 merged with other.Flag 0 stays 3.
      if (other.CredentialId != 0) {
        CredentialId = other.CredentialId;
      }
      if (other.sccmServer_ != null) {
        // Creates an empty submessage if needed, then merges into it. Subfields already set here
        // are combined with other's rather than replaced wholesale.
        if (sccmServer_ == null) {
          SccmServer = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        SccmServer.MergeFrom(other.SccmServer);
      }
      if (other.CredentialName.Length != 0) {
        CredentialName = other.CredentialName;
      }
      if (other.userName_ != null) {
        if (userName_ == null) {
          UserName = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        UserName.MergeFrom(other.UserName);
      }
      if (other.CredentialTypeId != 0) {
        CredentialTypeId = other.CredentialTypeId;
      }
      if (other.Blank != false) {
        Blank = other.Blank;
      }
      if (other.Flag != 0) {
        Flag = other.Flag;
      }
      if (other.GlobalKey != false) {
        GlobalKey = other.GlobalKey;
      }
      if (other.apiUrl_ != null) {
        if (apiUrl_ == null) {
          ApiUrl = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        ApiUrl.MergeFrom(other.ApiUrl);
      }
      if (other.azureApplicationId_ != null) {
        if (azureApplicationId_ == null) {
          AzureApplicationId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        AzureApplicationId.MergeFrom(other.AzureApplicationId);
      }
      if (other.intuneApplicationId_ != null) {
        if (intuneApplicationId_ == null) {
          IntuneApplicationId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        IntuneApplicationId.MergeFrom(other.IntuneApplicationId);
      }
      if (other.context_ != null) {
        if (context_ == null) {
          Context = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        Context.MergeFrom(other.Context);
      }
      if (other.cloudId_ != null) {
        if (cloudId_ == null) {
          CloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
        }
        CloudId.MergeFrom(other.CloudId);
      }
      if (other.keyHashValid_ != null) {
        if (keyHashValid_ == null) {
          KeyHashValid = new global::Ralvorix.ScanningAPI.GRPC.NullableBoolean();
        }
        KeyHashValid.MergeFrom(other.KeyHashValid);
      }
      if (other.credComplete_ != null) {
        if (credComplete_ == null) {
          CredComplete = new global::Ralvorix.ScanningAPI.GRPC.NullableBoolean();
        }
        CredComplete.MergeFrom(other.CredComplete);
      }
      if (other.SshSubType != 0) {
        SshSubType = other.SshSubType;
      }
      // Unknown fields from other are added to this message's set instead of replacing it.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads into the current instance without clearing it first, so parsed values are layered
      // over any existing state.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below goes here, including a known field number arriving with an
            // unexpected wire type, such as field 1 sent as fixed64. Such data is preserved, not
            // rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // If a scalar field appears more than once in the input, the last occurrence wins.
            CredentialId = input.ReadInt32();
            break;
          }
          case 18: {
            // A repeated occurrence of a submessage field merges into the existing instance
            // instead of replacing it.
            if (sccmServer_ == null) {
              SccmServer = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(SccmServer);
            break;
          }
          case 26: {
            // Goes through the CredentialName setter, so the value passes the same null check as
            // direct assignment.
            CredentialName = input.ReadString();
            break;
          }
          case 34: {
            if (userName_ == null) {
              UserName = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(UserName);
            break;
          }
          case 40: {
            CredentialTypeId = input.ReadInt32();
            break;
          }
          case 48: {
            // ReadBool treats any nonzero varint as true.
            Blank = input.ReadBool();
            break;
          }
          case 56: {
            Flag = input.ReadInt32();
            break;
          }
          case 64: {
            GlobalKey = input.ReadBool();
            break;
          }
          case 74: {
            if (apiUrl_ == null) {
              ApiUrl = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(ApiUrl);
            break;
          }
          case 82: {
            if (azureApplicationId_ == null) {
              AzureApplicationId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(AzureApplicationId);
            break;
          }
          case 90: {
            if (intuneApplicationId_ == null) {
              IntuneApplicationId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(IntuneApplicationId);
            break;
          }
          case 98: {
            if (context_ == null) {
              Context = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(Context);
            break;
          }
          case 106: {
            if (cloudId_ == null) {
              CloudId = new global::Ralvorix.ScanningAPI.GRPC.NullableString();
            }
            input.ReadMessage(CloudId);
            break;
          }
          case 114: {
            if (keyHashValid_ == null) {
              KeyHashValid = new global::Ralvorix.ScanningAPI.GRPC.NullableBoolean();
            }
            input.ReadMessage(KeyHashValid);
            break;
          }
          case 122: {
            if (credComplete_ == null) {
              CredComplete = new global::Ralvorix.ScanningAPI.GRPC.NullableBoolean();
            }
            input.ReadMessage(CredComplete);
            break;
          }
          // 128 is the decoded tag value for field 16 as a varint, not the first byte on the wire.
          case 128: {
            SshSubType = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
