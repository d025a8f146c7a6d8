/*
 * Holds an optional LinuxUserGroupMembershipList in a one-member oneof, so a null value (case
 * None) can be told apart from a present list, even an empty one. The kind_ and kindCase_ fields
 * always change together: the Data setter, ClearKind and parsing each update both. Cloning,
 * equality, hashing, sizing and writing all branch on kindCase_, and field 1 goes on the wire only
 * when the case is Data. Fields with other tags are kept in _unknownFields through parse, merge,
 * clone and write.
 */
#pragma warning disable 0414, 1591
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace Ralvorix.Asset.GRPC {
  public sealed class NullableLinuxUserGroupMembershipList : pb::IMessage<NullableLinuxUserGroupMembershipList>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One shared parser; its factory gives each parse a fresh, empty instance in the None case.
    /// </summary>
    private static readonly pb::MessageParser<NullableLinuxUserGroupMembershipList> _parser = new pb::MessageParser<NullableLinuxUserGroupMembershipList>(() => new NullableLinuxUserGroupMembershipList());
    /// <summary>
    /// Stays null until parsing or merging meets a field this message does not define.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<NullableLinuxUserGroupMembershipList> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by its position in the generated reflection class's message
      // type list.
      get { return global::Ralvorix.Asset.GRPC.AssetReflection.Descriptor.MessageTypes[169]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public NullableLinuxUserGroupMembershipList() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public NullableLinuxUserGroupMembershipList(NullableLinuxUserGroupMembershipList other) : this() {
      // Only the Data case needs copying; the inner message is cloned rather than shared, and a
      // None source leaves the new instance at None.
      switch (other.KindCase) {
        case KindOneofCase.Data:
          Data = other.Data.Clone();
          break;
      }

      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public NullableLinuxUserGroupMembershipList Clone() {
      return new NullableLinuxUserGroupMembershipList(this);
    }

    /// <summary>Field number for the "Data" field.</summary>
    public const int DataFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::Ralvorix.Asset.GRPC.LinuxUserGroupMembershipList Data {
      // In the None case this returns null, whatever kind_ holds.
      get { return kindCase_ == KindOneofCase.Data ? (global::Ralvorix.Asset.GRPC.LinuxUserGroupMembershipList) kind_ : null; }
      set {
        kind_ = value;
        // Setting null selects None, and any non-null list, even an empty one, selects Data, so
        // presence is carried by the case and not by the list's content.
        kindCase_ = value == null ? KindOneofCase.None : KindOneofCase.Data;
      }
    }

    private object kind_;
    /// <summary>Enum of possible cases for the "Kind" oneof.</summary>
    public enum KindOneofCase {
      None = 0,
      Data = 1,
    }
    private KindOneofCase kindCase_ = KindOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public KindOneofCase KindCase {
      get { return kindCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearKind() {
      // Resets the case and drops the reference together, so the getter returns null and nothing
      // is written for field 1.
      kindCase_ = KindOneofCase.None;
      kind_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as NullableLinuxUserGroupMembershipList);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(NullableLinuxUserGroupMembershipList other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Data reads as null in the None case, so two None instances pass this check.
      if (!object.Equals(Data, other.Data)) return false;
      // The cases are compared as well as the values.
      if (KindCase != other.KindCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Data feeds the hash only when present, and the case value is always mixed in, so None and
      // Data hash differently.
      if (kindCase_ == KindOneofCase.Data) hash ^= Data.GetHashCode();
      hash ^= (int) kindCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (kindCase_ == KindOneofCase.Data) {
        // Tag 10 is field number 1 shifted left by three, ORed with wire type 2
        // (length-delimited): (1 << 3) | 2 = 10.
        output.WriteRawTag(10);
        output.WriteMessage(Data);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (kindCase_ == KindOneofCase.Data) {
        // One byte for tag 10, plus the length prefix and body that ComputeMessageSize returns.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Data);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(NullableLinuxUserGroupMembershipList other) {
      if (other == null) {
        return;
      }
      // A source in the None case leaves this instance's Data untouched; merging never clears it.
      switch (other.KindCase) {
        case KindOneofCase.Data:
          // With no Data yet, an empty list is created first, so the merge copies in the other
          // side's content instead of sharing its object.
          if (Data == null) {
            Data = new global::Ralvorix.Asset.GRPC.LinuxUserGroupMembershipList();
          }
          Data.MergeFrom(other.Data);
          break;
      }

      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags other than 10 are kept as unknown fields, so a later write emits them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            global::Ralvorix.Asset.GRPC.LinuxUserGroupMembershipList subBuilder = new global::Ralvorix.Asset.GRPC.LinuxUserGroupMembershipList();
            // If field 1 appeared earlier, the earlier value is merged into the new builder first,
            // so repeated occurrences combine instead of the last one replacing them.
            if (kindCase_ == KindOneofCase.Data) {
              subBuilder.MergeFrom(Data);
            }
            input.ReadMessage(subBuilder);
            // Assigning through the setter also sets the case to Data.
            Data = subBuilder;
            break;
          }
        }
      }
    }
  }
}

#endregion Designer generated code
