using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using Ralvorix.Stream.GRPC;

namespace Ralvorix.Asset.GRPC
{
	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public sealed class LinuxMemoryController : IMessage<LinuxMemoryController>, IMessage, IEquatable<LinuxMemoryController>, IDeepCloneable<LinuxMemoryController>, IBufferMessage
	{
		private static readonly MessageParser<LinuxMemoryController> _parser = new MessageParser<LinuxMemoryController>(() => new LinuxMemoryController());

		private UnknownFieldSet _unknownFields;

		public const int LinuxMemoryControllerIdFieldNumber = 1;

		private NullableString linuxMemoryControllerId_;

		public const int SupportedInterleaveFieldNumber = 2;

		private NullableString supportedInterleave_;

		public const int CurrentInterLeaveFieldNumber = 3;

		private NullableString currentInterLeave_;

		public const int MaxMemoryModuleSizeFieldNumber = 4;

		private NullableString maxMemoryModuleSize_;

		public const int MaxTotalMemorySizeFieldNumber = 5;

		private NullableString maxTotalMemorySize_;

		public const int SupportedSpeedsFieldNumber = 6;

		private NullableString supportedSpeeds_;

		public const int SupportedMemTypesFieldNumber = 7;

		private NullableString supportedMemTypes_;

		public const int MemoryModuleVoltageFieldNumber = 8;

		private NullableString memoryModuleVoltage_;

		public const int NumberOfslotsFieldNumber = 9;

		private NullableString numberOfslots_;

		public const int LastChangedFieldNumber = 10;

		private NullableString lastChanged_;

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public static MessageParser<LinuxMemoryController> Parser
		{
			get
			{
				return _parser;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public static MessageDescriptor Descriptor
		{
			get
			{
				return AssetReflection.Descriptor.MessageTypes[582];
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		MessageDescriptor IMessage.Descriptor
		{
			get
			{
				return Descriptor;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public LinuxMemoryController()
		{
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public LinuxMemoryController(LinuxMemoryController other)
			: this()
		{
			linuxMemoryControllerId_ = ((other.linuxMemoryControllerId_ != null) ? other.linuxMemoryControllerId_.Clone() : null);
			supportedInterleave_ = ((other.supportedInterleave_ != null) ? other.supportedInterleave_.Clone() : null);
			currentInterLeave_ = ((other.currentInterLeave_ != null) ? other.currentInterLeave_.Clone() : null);
			maxMemoryModuleSize_ = ((other.maxMemoryModuleSize_ != null) ? other.maxMemoryModuleSize_.Clone() : null);
			maxTotalMemorySize_ = ((other.maxTotalMemorySize_ != null) ? other.maxTotalMemorySize_.Clone() : null);
			supportedSpeeds_ = ((other.supportedSpeeds_ != null) ? other.supportedSpeeds_.Clone() : null);
			supportedMemTypes_ = ((other.supportedMemTypes_ != null) ? other.supportedMemTypes_.Clone() : null);
			memoryModuleVoltage_ = ((other.memoryModuleVoltage_ != null) ? other.memoryModuleVoltage_.Clone() : null);
			numberOfslots_ = ((other.numberOfslots_ != null) ? other.numberOfslots_.Clone() : null);
			lastChanged_ = ((other.lastChanged_ != null) ? other.lastChanged_.Clone() : null);
			_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public LinuxMemoryController Clone()
		{
			return new LinuxMemoryController(this);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public NullableString LinuxMemoryControllerId
		{
			get
			{
				return linuxMemoryControllerId_;
			}
			set
			{
				linuxMemoryControllerId_ = value;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public NullableString SupportedInterleave
		{
			get
			{
				return supportedInterleave_;
			}
			set
			{
				supportedInterleave_ = value;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public NullableString CurrentInterLeave
		{
			get
			{
				return currentInterLeave_;
			}
			set
			{
				currentInterLeave_ = value;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public NullableString MaxMemoryModuleSize
		{
			get
			{
				return maxMemoryModuleSize_;
			}
			set
			{
				maxMemoryModuleSize_ = value;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public NullableString MaxTotalMemorySize
		{
			get
			{
				return maxTotalMemorySize_;
			}
			set
			{
				maxTotalMemorySize_ = value;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public NullableString SupportedSpeeds
		{
			get
			{
				return supportedSpeeds_;
			}
			set
			{
				supportedSpeeds_ = value;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public NullableString SupportedMemTypes
		{
			get
			{
				return supportedMemTypes_;
			}
			set
			{
				supportedMemTypes_ = value;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public NullableString MemoryModuleVoltage
		{
			get
			{
				return memoryModuleVoltage_;
			}
			set
			{
				memoryModuleVoltage_ = value;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public NullableString NumberOfslots
		{
			get
			{
				return numberOfslots_;
			}
			set
			{
				numberOfslots_ = value;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public NullableString LastChanged
		{
			get
			{
				return lastChanged_;
			}
			set
			{
				lastChanged_ = value;
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public override bool Equals(object other)
		{
			return Equals(other as LinuxMemoryController);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public bool Equals(LinuxMemoryController other)
		{
			if (other == null)
			{
				return false;
			}
			if (other == this)
			{
				return true;
			}
			if (!object.Equals(LinuxMemoryControllerId, other.LinuxMemoryControllerId))
			{
				return false;
			}
			if (!object.Equals(SupportedInterleave, other.SupportedInterleave))
			{
				return false;
			}
			if (!object.Equals(CurrentInterLeave, other.CurrentInterLeave))
			{
				return false;
			}
			if (!object.Equals(MaxMemoryModuleSize, other.MaxMemoryModuleSize))
			{
				return false;
			}
			if (!object.Equals(MaxTotalMemorySize, other.MaxTotalMemorySize))
			{
				return false;
			}
			if (!object.Equals(SupportedSpeeds, other.SupportedSpeeds))
			{
				return false;
			}
			if (!object.Equals(SupportedMemTypes, other.SupportedMemTypes))
			{
				return false;
			}
			if (!object.Equals(MemoryModuleVoltage, other.MemoryModuleVoltage))
			{
				return false;
			}
			if (!object.Equals(NumberOfslots, other.NumberOfslots))
			{
				return false;
			}
			if (!object.Equals(LastChanged, other.LastChanged))
			{
				return false;
			}
			return object.Equals(_unknownFields, other._unknownFields);
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public override int GetHashCode()
		{
			int num = 1;
			if (linuxMemoryControllerId_ != null)
			{
				num ^= LinuxMemoryControllerId.GetHashCode();
			}
			if (supportedInterleave_ != null)
			{
				num ^= SupportedInterleave.GetHashCode();
			}
			if (currentInterLeave_ != null)
			{
				num ^= CurrentInterLeave.GetHashCode();
			}
			if (maxMemoryModuleSize_ != null)
			{
				num ^= MaxMemoryModuleSize.GetHashCode();
			}
			if (maxTotalMemorySize_ != null)
			{
				num ^= MaxTotalMemorySize.GetHashCode();
			}
			if (supportedSpeeds_ != null)
			{
				num ^= SupportedSpeeds.GetHashCode();
			}
			if (supportedMemTypes_ != null)
			{
				num ^= SupportedMemTypes.GetHashCode();
			}
			if (memoryModuleVoltage_ != null)
			{
				num ^= MemoryModuleVoltage.GetHashCode();
			}
			if (numberOfslots_ != null)
			{
				num ^= NumberOfslots.GetHashCode();
			}
			if (lastChanged_ != null)
			{
				num ^= LastChanged.GetHashCode();
			}
			if (_unknownFields != null)
			{
				num ^= _unknownFields.GetHashCode();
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
			if (linuxMemoryControllerId_ != null)
			{
				output.WriteRawTag(10);
				output.WriteMessage(LinuxMemoryControllerId);
			}
			if (supportedInterleave_ != null)
			{
				output.WriteRawTag(18);
				output.WriteMessage(SupportedInterleave);
			}
			if (currentInterLeave_ != null)
			{
				output.WriteRawTag(26);
				output.WriteMessage(CurrentInterLeave);
			}
			if (maxMemoryModuleSize_ != null)
			{
				output.WriteRawTag(34);
				output.WriteMessage(MaxMemoryModuleSize);
			}
			if (maxTotalMemorySize_ != null)
			{
				output.WriteRawTag(42);
				output.WriteMessage(MaxTotalMemorySize);
			}
			if (supportedSpeeds_ != null)
			{
				output.WriteRawTag(50);
				output.WriteMessage(SupportedSpeeds);
			}
			if (supportedMemTypes_ != null)
			{
				output.WriteRawTag(58);
				output.WriteMessage(SupportedMemTypes);
			}
			if (memoryModuleVoltage_ != null)
			{
				output.WriteRawTag(66);
				output.WriteMessage(MemoryModuleVoltage);
			}
			if (numberOfslots_ != null)
			{
				output.WriteRawTag(74);
				output.WriteMessage(NumberOfslots);
			}
			if (lastChanged_ != null)
			{
				output.WriteRawTag(82);
				output.WriteMessage(LastChanged);
			}
			if (_unknownFields != null)
			{
				_unknownFields.WriteTo(ref output);
			}
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public int CalculateSize()
		{
			int num = 0;
			if (linuxMemoryControllerId_ != null)
			{
				num += 1 + CodedOutputStream.ComputeMessageSize(LinuxMemoryControllerId);
			}
			if (supportedInterleave_ != null)
			{
				num += 1 + CodedOutputStream.ComputeMessageSize(SupportedInterleave);
			}
			if (currentInterLeave_ != null)
			{
				num += 1 + CodedOutputStream.ComputeMessageSize(CurrentInterLeave);
			}
			if (maxMemoryModuleSize_ != null)
			{
				num += 1 + CodedOutputStream.ComputeMessageSize(MaxMemoryModuleSize);
			}
			if (maxTotalMemorySize_ != null)
			{
				num += 1 + CodedOutputStream.ComputeMessageSize(MaxTotalMemorySize);
			}
			if (supportedSpeeds_ != null)
			{
				num += 1 + CodedOutputStream.ComputeMessageSize(SupportedSpeeds);
			}
			if (supportedMemTypes_ != null)
			{
				num += 1 + CodedOutputStream.ComputeMessageSize(SupportedMemTypes);
			}
			if (memoryModuleVoltage_ != null)
			{
				num += 1 + CodedOutputStream.ComputeMessageSize(MemoryModuleVoltage);
			}
			if (numberOfslots_ != null)
			{
				num += 1 + CodedOutputStream.ComputeMessageSize(NumberOfslots);
			}
			if (lastChanged_ != null)
			{
				num += 1 + CodedOutputStream.ComputeMessageSize(LastChanged);
			}
			if (_unknownFields != null)
			{
				num += _unknownFields.CalculateSize();
			}
			return num;
		}

		[DebuggerNonUserCode]
		[GeneratedCode("protoc", null)]
		public void MergeFrom(LinuxMemoryController other)
		{
			if (other == null)
			{
				return;
			}
			if (other.linuxMemoryControllerId_ != null)
			{
				if (linuxMemoryControllerId_ == null)
				{
					LinuxMemoryControllerId = new NullableString();
				}
				LinuxMemoryControllerId.MergeFrom(other.LinuxMemoryControllerId);
			}
			if (other.supportedInterleave_ != null)
			{
				if (supportedInterleave_ == null)
				{
					SupportedInterleave = new NullableString();
				}
				SupportedInterleave.MergeFrom(other.SupportedInterleave);
			}
			if (other.currentInterLeave_ != null)
			{
				if (currentInterLeave_ == null)
				{
					CurrentInterLeave = new NullableString();
				}
				CurrentInterLeave.MergeFrom(other.CurrentInterLeave);
			}
			if (other.maxMemoryModuleSize_ != null)
			{
				if (maxMemoryModuleSize_ == null)
				{
					MaxMemoryModuleSize = new NullableString();
				}
				MaxMemoryModuleSize.MergeFrom(other.MaxMemoryModuleSize);
			}
			if (other.maxTotalMemorySize_ != null)
			{
				if (maxTotalMemorySize_ == null)
				{
					MaxTotalMemorySize = new NullableString();
				}
				MaxTotalMemorySize.MergeFrom(other.MaxTotalMemorySize);
			}
			if (other.supportedSpeeds_ != null)
			{
				if (supportedSpeeds_ == null)
				{
					SupportedSpeeds = new NullableString();
				}
				SupportedSpeeds.MergeFrom(other.SupportedSpeeds);
			}
			if (other.supportedMemTypes_ != null)
			{
				if (supportedMemTypes_ == null)
				{
					SupportedMemTypes = new NullableString();
				}
				SupportedMemTypes.MergeFrom(other.SupportedMemTypes);
			}
			if (other.memoryModuleVoltage_ != null)
			{
				if (memoryModuleVoltage_ == null)
				{
					MemoryModuleVoltage = new NullableString();
				}
				MemoryModuleVoltage.MergeFrom(other.MemoryModuleVoltage);
			}
			if (other.numberOfslots_ != null)
			{
				if (numberOfslots_ == null)
				{
					NumberOfslots = new NullableString();
				}
				NumberOfslots.MergeFrom(other.NumberOfslots);
			}
			if (other.lastChanged_ != null)
			{
				if (lastChanged_ == null)
				{
					LastChanged = new NullableString();
				}
				LastChanged.MergeFrom(other.LastChanged);
			}
			_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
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
			while ((num = input.ReadTag()) != 0)
			{
				switch (num)
				{
				default:
					_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
					break;
				case 10u:
					if (linuxMemoryControllerId_ == null)
					{
						LinuxMemoryControllerId = new NullableString();
					}
					input.ReadMessage(LinuxMemoryControllerId);
					break;
				case 18u:
					if (supportedInterleave_ == null)
					{
						SupportedInterleave = new NullableString();
					}
					input.ReadMessage(SupportedInterleave);
					break;
				case 26u:
					if (currentInterLeave_ == null)
					{
						CurrentInterLeave = new NullableString();
					}
					input.ReadMessage(CurrentInterLeave);
					break;
				case 34u:
					if (maxMemoryModuleSize_ == null)
					{
						MaxMemoryModuleSize = new NullableString();
					}
					input.ReadMessage(MaxMemoryModuleSize);
					break;
				case 42u:
					if (maxTotalMemorySize_ == null)
					{
						MaxTotalMemorySize = new NullableString();
					}
					input.ReadMessage(MaxTotalMemorySize);
					break;
				case 50u:
					if (supportedSpeeds_ == null)
					{
						SupportedSpeeds = new NullableString();
					}
					input.ReadMessage(SupportedSpeeds);
					break;
				case 58u:
					if (supportedMemTypes_ == null)
					{
						SupportedMemTypes = new NullableString();
					}
					input.ReadMessage(SupportedMemTypes);
					break;
				case 66u:
					if (memoryModuleVoltage_ == null)
					{
						MemoryModuleVoltage = new NullableString();
					}
					input.ReadMessage(MemoryModuleVoltage);
					break;
				case 74u:
					if (numberOfslots_ == null)
					{
						NumberOfslots = new NullableString();
					}
					input.ReadMessage(NumberOfslots);
					break;
				case 82u:
					if (lastChanged_ == null)
					{
						LastChanged = new NullableString();
					}
					input.ReadMessage(LastChanged);
					break;
				}
			}
		}
	}
}
