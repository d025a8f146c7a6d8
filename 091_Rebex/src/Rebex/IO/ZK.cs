using System;
using System.IO;
using System.Text;

namespace Rebex.IO
{
	/// <summary>
	/// Big-endian binary buffer of the key blobs and TLS messages: written to (new ZK(), then Q()) or read from
	/// (new ZK(data)) with the SSH string and mpint forms of RFC 4251 section 5.
	/// Used by the OpenSSH key blobs, the CNG key blobs, ServerKeyExchange and SK.
	/// </summary>
	internal class ZK
	{
		private readonly MemoryStream m_output;

		private readonly byte[] m_data;

		private int m_position;

		private readonly int m_length;

		public ZK()
		{
			m_output = new MemoryStream();
		}

		public ZK(byte[] data)
			: this(data, data.Length)
		{
		}

		public ZK(byte[] data, int length)
		{
			m_data = data;
			m_length = length;
		}

		/// <summary>
		/// The read position.
		/// </summary>
		public int V
		{
			get { return m_position; }
			set { m_position = value; }
		}

		/// <summary>
		/// The end of the data read.
		/// </summary>
		public int N
		{
			get { return m_length; }
		}

		/// <summary>
		/// The bytes written.
		/// </summary>
		public byte[] Q()
		{
			return m_output.ToArray();
		}

		public void RC(byte value)
		{
			m_output.WriteByte(value);
		}

		public void RC(ushort value)
		{
			m_output.WriteByte((byte)(value >> 8));
			m_output.WriteByte((byte)value);
		}

		public void RC(int value)
		{
			m_output.WriteByte((byte)(value >> 24));
			m_output.WriteByte((byte)(value >> 16));
			m_output.WriteByte((byte)(value >> 8));
			m_output.WriteByte((byte)value);
		}

		/// <summary>
		/// Writes a string (length and UTF-8 bytes).
		/// </summary>
		public void RC(string value)
		{
			GC(Encoding.UTF8.GetBytes(value));
		}

		/// <summary>
		/// Writes a string (length and bytes).
		/// </summary>
		public void GC(byte[] value)
		{
			RC(value.Length);
			QC(value);
		}

		/// <summary>
		/// Writes an unsigned big-endian number as mpint: no leading zeros but a zero before a high first bit.
		/// </summary>
		public void LC(byte[] value)
		{
			int start = 0;
			while (start < value.Length && value[start] == 0)
			{
				start++;
			}
			int count = value.Length - start;
			bool pad = count > 0 && value[start] >= 0x80;
			RC(count + (pad ? 1 : 0));
			if (pad)
			{
				RC((byte)0);
			}
			QC(value, start, count);
		}

		public void QC(byte[] value)
		{
			QC(value, 0, value.Length);
		}

		public void QC(byte[] value, int offset, int count)
		{
			m_output.Write(value, offset, count);
		}

		/// <summary>
		/// Skips count bytes.
		/// </summary>
		public void M(int count)
		{
			Need(count);
			m_position += count;
		}

		public byte WC()
		{
			Need(1);
			return m_data[m_position++];
		}

		public int PC()
		{
			Need(2);
			int value = (m_data[m_position] << 8) | m_data[m_position + 1];
			m_position += 2;
			return value;
		}

		public int VC()
		{
			Need(4);
			int value = (m_data[m_position] << 24) | (m_data[m_position + 1] << 16) | (m_data[m_position + 2] << 8) | m_data[m_position + 3];
			m_position += 4;
			return value;
		}

		public byte[] YC(int count)
		{
			byte[] result = new byte[count];
			YC(result, 0, count);
			return result;
		}

		public void YC(byte[] buffer, int offset, int count)
		{
			Need(count);
			Array.Copy(m_data, m_position, buffer, offset, count);
			m_position += count;
		}

		/// <summary>
		/// Reads a string as bytes.
		/// </summary>
		public byte[] IC()
		{
			int count = VC();
			if (count < 0)
			{
				throw new InvalidDataException("Invalid string length.");
			}
			return YC(count);
		}

		/// <summary>
		/// Reads a string as UTF-8 text.
		/// </summary>
		public string DC()
		{
			return Encoding.UTF8.GetString(IC());
		}

		/// <summary>
		/// Reads an mpint as an unsigned big-endian number (its sign byte dropped).
		/// </summary>
		public byte[] DW()
		{
			byte[] value = IC();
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
