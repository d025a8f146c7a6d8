using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace PrineMex.SA
{
	public sealed class VerifyRelayResponse : IMessage<VerifyRelayResponse>, IMessage, IEquatable<VerifyRelayResponse>, IDeepCloneable<VerifyRelayResponse>, IBufferMessage
	{
		private static readonly MessageParser<VerifyRelayResponse> _parser = new MessageParser<VerifyRelayResponse>(() => new VerifyRelayResponse());

		private UnknownFieldSet _unknownFields;

		public const int IsSuccessFieldNumber = 1;

		private bool isSuccess_;

		public const int MessageFieldNumber = 2;

		private string message_ = string.Empty;

		public const int RelayAccessibilityFieldNumber = 3;

		private int relayAccessibility_;

		public const int AgentKeyFieldNumber = 4;

		private string agentKey_ = string.Empty;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public static MessageParser<VerifyRelayResponse> Parser
		{
			get
			{
				return VerifyRelayResponse._parser;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public static MessageDescriptor Descriptor
		{
			get
			{
				return EchoConfigurationReflection.Descriptor.MessageTypes[11];
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		MessageDescriptor IMessage.Descriptor
		{
			get
			{
				return VerifyRelayResponse.Descriptor;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public VerifyRelayResponse()
		{
		}

		[GeneratedCode("protoc", null)]
		[DebuggerNonUserCode]
		public VerifyRelayResponse(VerifyRelayResponse other) : this()
		{
			this.isSuccess_ = other.isSuccess_;
			this.message_ = other.message_;
			this.relayAccessibility_ = other.relayAccessibility_;
			this.agentKey_ = other.agentKey_;
			this._unknownFields = UnknownFieldSet.Clone(other._unknownFields);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public VerifyRelayResponse Clone()
		{
			return new VerifyRelayResponse(this);
		}

		[GeneratedCode("protoc", null)]
		[DebuggerNonUserCode]
		public bool IsSuccess
		{
			get
			{
				return this.isSuccess_;
			}
			set
			{
				this.isSuccess_ = value;
			}
		}

		[GeneratedCode("protoc", null)]
		[DebuggerNonUserCode]
		public string Message
		{
			get
			{
				return this.message_;
			}
			set
			{
				this.message_ = ProtoPreconditions.CheckNotNull<string>(value, bq.afy(46670214));
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public int RelayAccessibility
		{
			get
			{
				return this.relayAccessibility_;
			}
			set
			{
				this.relayAccessibility_ = value;
			}
		}

		[GeneratedCode("protoc", null)]
		[DebuggerNonUserCode]
		public string AgentKey
		{
			get
			{
				return this.agentKey_;
			}
			set
			{
				this.agentKey_ = ProtoPreconditions.CheckNotNull<string>(value, bq.afy(46670214));
			}
		}

		[GeneratedCode("protoc", null)]
		[DebuggerNonUserCode]
		public override bool Equals(object other)
		{
			return this.Equals(other as VerifyRelayResponse);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public bool Equals(VerifyRelayResponse other)
		{
			bool flag = other == null;
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				bool flag2 = other == this;
				if (flag2)
				{
					result = true;
				}
				else
				{
					bool flag3 = this.IsSuccess != other.IsSuccess;
					if (flag3)
					{
						result = false;
					}
					else
					{
						bool flag4 = this.Message != other.Message;
						if (flag4)
						{
							result = false;
						}
						else
						{
							bool flag5 = this.RelayAccessibility != other.RelayAccessibility;
							if (flag5)
							{
								result = false;
							}
							else
							{
								bool flag6 = this.AgentKey != other.AgentKey;
								if (flag6)
								{
									result = false;
								}
								else
								{
									result = object.Equals(this._unknownFields, other._unknownFields);
								}
							}
						}
					}
				}
			}
			return result;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public override int GetHashCode()
		{
			int num = 1;
			bool flag = this.IsSuccess;
			if (flag)
			{
				num ^= this.IsSuccess.GetHashCode();
			}
			bool flag2 = this.Message.Length != 0;
			if (flag2)
			{
				num ^= this.Message.GetHashCode();
			}
			bool flag3 = this.RelayAccessibility != 0;
			if (flag3)
			{
				num ^= this.RelayAccessibility.GetHashCode();
			}
			bool flag4 = this.AgentKey.Length != 0;
			if (flag4)
			{
				num ^= this.AgentKey.GetHashCode();
			}
			bool flag5 = this._unknownFields != null;
			if (flag5)
			{
				num ^= this._unknownFields.GetHashCode();
			}
			return num;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public override string ToString()
		{
			return JsonFormatter.ToDiagnosticString(this);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void WriteTo(CodedOutputStream output)
		{
			output.WriteRawMessage(this);
		}

		[GeneratedCode("protoc", null)]
		[DebuggerNonUserCode]
		void IBufferMessage.InternalWriteTo(ref WriteContext output)
		{
			bool flag = this.IsSuccess;
			if (flag)
			{
				output.WriteRawTag(8);
				output.WriteBool(this.IsSuccess);
			}
			bool flag2 = this.Message.Length != 0;
			if (flag2)
			{
				output.WriteRawTag(18);
				output.WriteString(this.Message);
			}
			bool flag3 = this.RelayAccessibility != 0;
			if (flag3)
			{
				output.WriteRawTag(24);
				output.WriteInt32(this.RelayAccessibility);
			}
			bool flag4 = this.AgentKey.Length != 0;
			if (flag4)
			{
				output.WriteRawTag(34);
				output.WriteString(this.AgentKey);
			}
			bool flag5 = this._unknownFields != null;
			if (flag5)
			{
				this._unknownFields.WriteTo(ref output);
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public int CalculateSize()
		{
			int num = 0;
			bool flag = this.IsSuccess;
			if (flag)
			{
				num += 2;
			}
			bool flag2 = this.Message.Length != 0;
			if (flag2)
			{
				num += 1 + CodedOutputStream.ComputeStringSize(this.Message);
			}
			bool flag3 = this.RelayAccessibility != 0;
			if (flag3)
			{
				num += 1 + CodedOutputStream.ComputeInt32Size(this.RelayAccessibility);
			}
			bool flag4 = this.AgentKey.Length != 0;
			if (flag4)
			{
				num += 1 + CodedOutputStream.ComputeStringSize(this.AgentKey);
			}
			bool flag5 = this._unknownFields != null;
			if (flag5)
			{
				num += this._unknownFields.CalculateSize();
			}
			return num;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void MergeFrom(VerifyRelayResponse other)
		{
			bool flag = other == null;
			if (!flag)
			{
				bool isSuccess = other.IsSuccess;
				if (isSuccess)
				{
					this.IsSuccess = other.IsSuccess;
				}
				bool flag2 = other.Message.Length != 0;
				if (flag2)
				{
					this.Message = other.Message;
				}
				bool flag3 = other.RelayAccessibility != 0;
				if (flag3)
				{
					this.RelayAccessibility = other.RelayAccessibility;
				}
				bool flag4 = other.AgentKey.Length != 0;
				if (flag4)
				{
					this.AgentKey = other.AgentKey;
				}
				this._unknownFields = UnknownFieldSet.MergeFrom(this._unknownFields, other._unknownFields);
			}
		}

		[GeneratedCode("protoc", null)]
		[DebuggerNonUserCode]
		public void MergeFrom(CodedInputStream input)
		{
			input.ReadRawMessage(this);
		}

		[GeneratedCode("protoc", null)]
		[DebuggerNonUserCode]
		void IBufferMessage.InternalMergeFrom(ref ParseContext input)
		{
			uint num;
			while ((num = input.ReadTag()) != 0u)
			{
				switch (num)
				{
				case 8u:
					this.IsSuccess = input.ReadBool();
					break;
				case 18u:
					this.Message = input.ReadString();
					break;
				case 24u:
					this.RelayAccessibility = input.ReadInt32();
					break;
				case 34u:
					this.AgentKey = input.ReadString();
					break;
				default:
					this._unknownFields = UnknownFieldSet.MergeFieldFrom(this._unknownFields, ref input);
					break;
				}
			}
		}
	}
}
