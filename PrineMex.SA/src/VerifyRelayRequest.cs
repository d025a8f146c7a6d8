using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace PrineMex.SA
{
	public sealed class VerifyRelayRequest : IMessage<VerifyRelayRequest>, IMessage, IEquatable<VerifyRelayRequest>, IDeepCloneable<VerifyRelayRequest>, IBufferMessage
	{
		private static readonly MessageParser<VerifyRelayRequest> _parser = new MessageParser<VerifyRelayRequest>(() => new VerifyRelayRequest());

		private UnknownFieldSet _unknownFields;

		public const int RelayKeyFieldNumber = 1;

		private string relayKey_ = string.Empty;

		public const int LicenseKeyFieldNumber = 2;

		private string licenseKey_ = string.Empty;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public static MessageParser<VerifyRelayRequest> Parser
		{
			get
			{
				return VerifyRelayRequest._parser;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public static MessageDescriptor Descriptor
		{
			get
			{
				return EchoConfigurationReflection.Descriptor.MessageTypes[10];
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		MessageDescriptor IMessage.Descriptor
		{
			get
			{
				return VerifyRelayRequest.Descriptor;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public VerifyRelayRequest()
		{
		}

		[GeneratedCode("protoc", null)]
		[DebuggerNonUserCode]
		public VerifyRelayRequest(VerifyRelayRequest other) : this()
		{
			this.relayKey_ = other.relayKey_;
			this.licenseKey_ = other.licenseKey_;
			this._unknownFields = UnknownFieldSet.Clone(other._unknownFields);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public VerifyRelayRequest Clone()
		{
			return new VerifyRelayRequest(this);
		}

		[GeneratedCode("protoc", null)]
		[DebuggerNonUserCode]
		public string RelayKey
		{
			get
			{
				return this.relayKey_;
			}
			set
			{
				this.relayKey_ = ProtoPreconditions.CheckNotNull<string>(value, bq.afy(46670214));
			}
		}

		[GeneratedCode("protoc", null)]
		[DebuggerNonUserCode]
		public string LicenseKey
		{
			get
			{
				return this.licenseKey_;
			}
			set
			{
				this.licenseKey_ = ProtoPreconditions.CheckNotNull<string>(value, bq.afy(46670214));
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public override bool Equals(object other)
		{
			return this.Equals(other as VerifyRelayRequest);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public bool Equals(VerifyRelayRequest other)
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
					bool flag3 = this.RelayKey != other.RelayKey;
					if (flag3)
					{
						result = false;
					}
					else
					{
						bool flag4 = this.LicenseKey != other.LicenseKey;
						if (flag4)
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
			return result;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public override int GetHashCode()
		{
			int num = 1;
			bool flag = this.RelayKey.Length != 0;
			if (flag)
			{
				num ^= this.RelayKey.GetHashCode();
			}
			bool flag2 = this.LicenseKey.Length != 0;
			if (flag2)
			{
				num ^= this.LicenseKey.GetHashCode();
			}
			bool flag3 = this._unknownFields != null;
			if (flag3)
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

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		void IBufferMessage.InternalWriteTo(ref WriteContext output)
		{
			bool flag = this.RelayKey.Length != 0;
			if (flag)
			{
				output.WriteRawTag(10);
				output.WriteString(this.RelayKey);
			}
			bool flag2 = this.LicenseKey.Length != 0;
			if (flag2)
			{
				output.WriteRawTag(18);
				output.WriteString(this.LicenseKey);
			}
			bool flag3 = this._unknownFields != null;
			if (flag3)
			{
				this._unknownFields.WriteTo(ref output);
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public int CalculateSize()
		{
			int num = 0;
			bool flag = this.RelayKey.Length != 0;
			if (flag)
			{
				num += 1 + CodedOutputStream.ComputeStringSize(this.RelayKey);
			}
			bool flag2 = this.LicenseKey.Length != 0;
			if (flag2)
			{
				num += 1 + CodedOutputStream.ComputeStringSize(this.LicenseKey);
			}
			bool flag3 = this._unknownFields != null;
			if (flag3)
			{
				num += this._unknownFields.CalculateSize();
			}
			return num;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void MergeFrom(VerifyRelayRequest other)
		{
			bool flag = other == null;
			if (!flag)
			{
				bool flag2 = other.RelayKey.Length != 0;
				if (flag2)
				{
					this.RelayKey = other.RelayKey;
				}
				bool flag3 = other.LicenseKey.Length != 0;
				if (flag3)
				{
					this.LicenseKey = other.LicenseKey;
				}
				this._unknownFields = UnknownFieldSet.MergeFrom(this._unknownFields, other._unknownFields);
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void MergeFrom(CodedInputStream input)
		{
			input.ReadRawMessage(this);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		void IBufferMessage.InternalMergeFrom(ref ParseContext input)
		{
			uint num;
			while ((num = input.ReadTag()) != 0u)
			{
				switch (num)
				{
				case 10:
					this.RelayKey = input.ReadString();
					break;
				case 18:
					this.LicenseKey = input.ReadString();
					break;
				default:
					this._unknownFields = UnknownFieldSet.MergeFieldFrom(this._unknownFields, ref input);
					break;
				}
			}
		}
	}
}
