using System;
using System.IO;
using System.Text;

namespace Rebex.Net
{
	/// <summary>
	/// SSH message numbers (RFC 4250 section 4.1).
	/// </summary>
	internal enum PacketType : byte
	{
		Disconnect = 1,
		Ignore = 2,
		Unimplemented = 3,
		Debug = 4,
		ServiceRequest = 5,
		ServiceAccept = 6,
		ExtInfo = 7,
		KexInit = 20,
		NewKeys = 21,
		KexDhInit = 30,
		KexDhReply = 31,
		KexGroupExchangeReply = 33,
		UserauthRequest = 50,
		UserauthFailure = 51,
		UserauthSuccess = 52,
		UserauthBanner = 53,
		UserauthInfoRequest = 60,
		UserauthInfoResponse = 61,
		UserauthGssapiMic = 66,
		GlobalRequest = 80,
		RequestSuccess = 81,
		RequestFailure = 82,
		ChannelOpen = 90,
		ChannelOpenConfirmation = 91,
		ChannelOpenFailure = 92,
		ChannelWindowAdjust = 93,
		ChannelData = 94,
		ChannelExtendedData = 95,
		ChannelEof = 96,
		ChannelClose = 97,
		ChannelRequest = 98,
		ChannelSuccess = 99,
		ChannelFailure = 100,
	}

	/// <summary>
	/// Writes SSH data types (RFC 4251 section 5) into a growing buffer.
	/// </summary>
	internal class PacketWriter
	{
		private readonly MemoryStream _stream = new MemoryStream();
		private readonly Encoding _encoding;

		public PacketWriter(Encoding encoding)
		{
			_encoding = encoding ?? EncodingTools.ASCII;
		}

		public Encoding Encoding { get { return _encoding; } }

		public void WriteByte(byte value) { _stream.WriteByte(value); }

		public void WriteBoolean(bool value) { _stream.WriteByte(value ? (byte)1 : (byte)0); }

		public void WriteUInt32(uint value)
		{
			_stream.WriteByte((byte)(value >> 24));
			_stream.WriteByte((byte)(value >> 16));
			_stream.WriteByte((byte)(value >> 8));
			_stream.WriteByte((byte)value);
		}

		public void WriteRaw(byte[] data, int offset, int count) { _stream.Write(data, offset, count); }

		/// <summary>
		/// Writes a string: a 32-bit length followed by the bytes.
		/// </summary>
		public void WriteString(byte[] data, int offset, int count)
		{
			WriteUInt32((uint)count);
			_stream.Write(data, offset, count);
		}

		public void WriteString(string value)
		{
			byte[] data = _encoding.GetBytes(value ?? "");
			WriteString(data, 0, data.Length);
		}

		public void WriteNameList(string[] names)
		{
			WriteString(string.Join(",", names));
		}

		public int Length { get { return (int)_stream.Length; } }

		public byte[] ToArray() { return _stream.ToArray(); }
	}

	/// <summary>
	/// Reads SSH data types from a message.
	/// </summary>
	internal class PacketReader
	{
		private readonly byte[] _data;
		private readonly int _end;
		private readonly Encoding _encoding;
		private int _pos;

		public PacketReader(byte[] data, int offset, int count, Encoding encoding)
		{
			_data = data;
			_pos = offset;
			_end = offset + count;
			_encoding = encoding ?? EncodingTools.ASCII;
		}

		public int Remaining { get { return _end - _pos; } }

		private void Need(int count)
		{
			if (count < 0 || _pos + count > _end)
				throw new SshException(SshExceptionCode.ProtocolError, "Received invalid packet.");
		}

		public byte ReadByte()
		{
			Need(1);
			return _data[_pos++];
		}

		public bool ReadBoolean() { return ReadByte() != 0; }

		public uint ReadUInt32()
		{
			Need(4);
			uint v = (uint)(_data[_pos] << 24 | _data[_pos + 1] << 16 | _data[_pos + 2] << 8 | _data[_pos + 3]);
			_pos += 4;
			return v;
		}

		public byte[] ReadBytes(int count)
		{
			Need(count);
			byte[] v = new byte[count];
			Array.Copy(_data, _pos, v, 0, count);
			_pos += count;
			return v;
		}

		public byte[] ReadStringRaw()
		{
			uint length = ReadUInt32();
			if (length > int.MaxValue)
				Need(-1);
			return ReadBytes((int)length);
		}

		public string ReadString()
		{
			return _encoding.GetString(ReadStringRaw());
		}

		public string[] ReadNameList()
		{
			string list = ReadString();
			return list.Length == 0 ? new string[0] : list.Split(',');
		}
	}

	/// <summary>
	/// An SSH message of the connection and authentication layers.
	/// </summary>
	internal abstract class ExtendedPacket
	{
		/// <summary>
		/// Writes the message; messages that are only ever received don't override it.
		/// </summary>
		public virtual void WriteTo(PacketWriter writer)
		{
			throw new NotSupportedException("This message is only received.");
		}

		public byte[] ToArray(Encoding encoding)
		{
			var writer = new PacketWriter(encoding);
			WriteTo(writer);
			return writer.ToArray();
		}

		public static void WriteHeader(PacketWriter writer, PacketType type) { writer.WriteByte((byte)type); }

		public static void WriteValue(PacketWriter writer, uint value) { writer.WriteUInt32(value); }

		public static void WriteValue(PacketWriter writer, bool value) { writer.WriteBoolean(value); }

		public static void WriteValue(PacketWriter writer, string value) { writer.WriteString(value); }

		public static void WriteValue(PacketWriter writer, byte[] data, bool raw) { WriteValue(writer, data, 0, data.Length, raw); }

		/// <summary>
		/// Writes the bytes, as a string (length first) unless raw is set.
		/// </summary>
		public static void WriteValue(PacketWriter writer, byte[] data, int offset, int count, bool raw)
		{
			if (raw)
				writer.WriteRaw(data, offset, count);
			else
				writer.WriteString(data, offset, count);
		}

		/// <summary>
		/// Writes each value by its type: string, uint, bool or bytes; null writes nothing.
		/// </summary>
		public static void WriteValue(PacketWriter writer, object[] values)
		{
			if (values == null)
				return;
			foreach (object value in values)
			{
				if (value is string) writer.WriteString((string)value);
				else if (value is uint) writer.WriteUInt32((uint)value);
				else if (value is bool) writer.WriteBoolean((bool)value);
				else if (value is byte[]) WriteValue(writer, (byte[])value, false);
				else throw new ArgumentException("Unsupported value type.", "values");
			}
		}
	}

	/// <summary>
	/// Writer of the transport-layer messages.
	/// </summary>
	internal class TransportMessageWriter : PacketWriter
	{
		public TransportMessageWriter(Encoding encoding) : base(encoding) { }
	}

	/// <summary>
	/// Reader of the transport-layer messages.
	/// </summary>
	internal class TransportMessageReader : PacketReader
	{
		public TransportMessageReader(byte[] data, int offset, int count, Encoding encoding) : base(data, offset, count, encoding) { }
	}

	/// <summary>
	/// A transport-layer message.
	/// </summary>
	internal abstract class TransportMessage
	{
		/// <summary>
		/// Writes the message; messages that are only ever received don't override it.
		/// </summary>
		public virtual void Write(TransportMessageWriter writer)
		{
			throw new NotSupportedException("This message is only received.");
		}

		public byte[] ToArray(Encoding encoding)
		{
			var writer = new TransportMessageWriter(encoding);
			Write(writer);
			return writer.ToArray();
		}

		public static void WriteValue(TransportMessageWriter writer, byte value) { writer.WriteByte(value); }

		public static void WriteValue(TransportMessageWriter writer, uint value) { writer.WriteUInt32(value); }

		public static void WriteValue(TransportMessageWriter writer, bool value) { writer.WriteBoolean(value); }

		public static void WriteValue(TransportMessageWriter writer, string value) { writer.WriteString(value); }

		public static void WriteValue(TransportMessageWriter writer, string[] names) { writer.WriteNameList(names); }

		/// <summary>
		/// Writes the bytes, as a string (length first) unless raw is set.
		/// </summary>
		public static void WriteValue(TransportMessageWriter writer, byte[] data, bool raw)
		{
			if (raw)
				writer.WriteRaw(data, 0, data.Length);
			else
				writer.WriteString(data, 0, data.Length);
		}
	}
}
