using System;
using System.IO;
using System.Text;

namespace Rebex.IO
{
	/// <summary>
	/// Big-endian binary buffer of the key blobs and TLS messages: written to (new SshDataBuffer(), then ToArray()) or read from
	/// (new SshDataBuffer(data)) with the SSH string and mpint forms of RFC 4251 section 5.
	/// Used by the OpenSSH key blobs, the CNG key blobs, ServerKeyExchange and ISshDataWritable.
	/// </summary>
	internal class SshDataBuffer
	{
		private readonly MemoryStream m_output;

		private readonly byte[] m_data;

		private int m_position;

		private readonly int m_length;

		public SshDataBuffer()
		{
			m_output = new MemoryStream();
		}

		public SshDataBuffer(byte[] data)
			: this(data, data.Length)
		{
		}

		public SshDataBuffer(byte[] data, int length)
		{
			m_data = data;
			m_length = length;
		}

		/// <summary>
		/// The read position.
		/// </summary>
		public int Position
		{
			get { return m_position; }
			set { m_position = value; }
		}

		/// <summary>
		/// The end of the data read.
		/// </summary>
		public int Length
		{
			get { return m_length; }
		}

		/// <summary>
		/// The bytes written.
		/// </summary>
		public byte[] ToArray()
		{
			return m_output.ToArray();
		}

		public void WriteByte(byte value)
		{
			m_output.WriteByte(value);
		}

		public void WriteUInt16(ushort value)
		{
			m_output.WriteByte((byte)(value >> 8));
			m_output.WriteByte((byte)value);
		}

		public void WriteInt32(int value)
		{
			m_output.WriteByte((byte)(value >> 24));
			m_output.WriteByte((byte)(value >> 16));
			m_output.WriteByte((byte)(value >> 8));
			m_output.WriteByte((byte)value);
		}

		/// <summary>
		/// Writes a string (length and UTF-8 bytes).
		/// </summary>
		public void WriteString(string value)
		{
			WriteString(Encoding.UTF8.GetBytes(value));
		}

		/// <summary>
		/// Writes a string (length and bytes).
		/// </summary>
		public void WriteString(byte[] value)
		{
			WriteInt32(value.Length);
			WriteBytes(value);
		}

		/// <summary>
		/// Writes an unsigned big-endian number as mpint: no leading zeros but a zero before a high first bit.
		/// </summary>
		public void WriteMpint(byte[] value)
		{
			int start = 0;
			while (start < value.Length && value[start] == 0)
			{
				start++;
			}
			int count = value.Length - start;
			bool pad = count > 0 && value[start] >= 0x80;
			WriteInt32(count + (pad ? 1 : 0));
			if (pad)
			{
				WriteByte(0);
			}
			WriteBytes(value, start, count);
		}

		public void WriteBytes(byte[] value)
		{
			WriteBytes(value, 0, value.Length);
		}

		public void WriteBytes(byte[] value, int offset, int count)
		{
			m_output.Write(value, offset, count);
		}

		/// <summary>
		/// Skips count bytes.
		/// </summary>
		public void Skip(int count)
		{
			Need(count);
			m_position += count;
		}

		public byte ReadByte()
		{
			Need(1);
			return m_data[m_position++];
		}

		public int ReadUInt16()
		{
			Need(2);
			int value = (m_data[m_position] << 8) | m_data[m_position + 1];
			m_position += 2;
			return value;
		}

		public int ReadInt32()
		{
			Need(4);
			int value = (m_data[m_position] << 24) | (m_data[m_position + 1] << 16) | (m_data[m_position + 2] << 8) | m_data[m_position + 3];
			m_position += 4;
			return value;
		}

		public byte[] ReadBytes(int count)
		{
			byte[] result = new byte[count];
			ReadBytes(result, 0, count);
			return result;
		}

		public void ReadBytes(byte[] buffer, int offset, int count)
		{
			Need(count);
			Array.Copy(m_data, m_position, buffer, offset, count);
			m_position += count;
		}

		/// <summary>
		/// Reads a string as bytes.
		/// </summary>
		public byte[] ReadBinaryString()
		{
			int count = ReadInt32();
			if (count < 0)
			{
				throw new InvalidDataException("Invalid string length.");
			}
			return ReadBytes(count);
		}

		/// <summary>
		/// Reads a string as UTF-8 text.
		/// </summary>
		public string ReadString()
		{
			return Encoding.UTF8.GetString(ReadBinaryString());
		}

		/// <summary>
		/// Reads an mpint as an unsigned big-endian number (its sign byte dropped).
		/// </summary>
		public byte[] ReadMpint()
		{
			byte[] value = ReadBinaryString();
			if (value.Length > 1 && value[0] == 0)
			{
				byte[] unsigned = new byte[value.Length - 1];
				Array.Copy(value, 1, unsigned, 0, unsigned.Length);
				return unsigned;
			}
			return value;
		}

		private void Need(int count)
		{
			if (count < 0 || m_position + count > m_length)
			{
				throw new InvalidDataException("Unexpected end of data.");
			}
		}
	}
}
