using System;
using System.Security.Cryptography;
using System.IO;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Collects a node's content bytes in memory, and orders instances by those bytes.
	/// </summary>
	internal class WrapperMemoryStream : WW, IComparable<WrapperMemoryStream>
	{
		private byte[] m_data;
		private System.IO.MemoryStream m_formattingStream;
		private WW m_formattingBaseStream;


		public WrapperMemoryStream(byte[] data)
		{
			if (data == null) throw new ArgumentNullException("data");

			m_data = data;
		}

		internal WrapperMemoryStream()
		{
		}

		public WrapperMemoryStream Clone()
		{
			// Only the stored bytes are copied. An open node's buffer is not, so the clone holds
			// what the last NK saved.
			WrapperMemoryStream z = new WrapperMemoryStream();

			if (m_data != null)
				z.m_data = (byte[])m_data.Clone();

			return z;
		}

		#region WW implementation

		public void UK(Asn1Type type, bool constructed, int length)
		{
			// Each UK starts an empty buffer, dropping any content not yet saved by
			// NK. LK needs UK first.
			m_formattingStream = new MemoryStream();
		}

		public WW GK(Asn1Type type, bool constructed, int length)
		{
			// All descendants share one NestedStream, which writes only their content bytes into
			// this buffer. Their own type and length are not kept.
			if (m_formattingBaseStream == null)
				m_formattingBaseStream = new NestedStream(this);

			return m_formattingBaseStream;
		}

		public void LK(byte[] buffer, int offset, int length)
		{
			m_formattingStream.Write(buffer, offset, length);
		}

		public virtual void NK()
		{
			// Saves the buffered bytes and ends formatting. A later UK creates a new
			// NestedStream.
			m_data = m_formattingStream.ToArray();
			m_formattingStream = null;
			m_formattingBaseStream = null;
		}

		public byte[] BinaryData
		{
			get
			{
				// While a node is open, this returns the bytes written so far rather than the last
				// saved data.
				if (m_formattingStream != null)
					return m_formattingStream.ToArray();
			   
				return m_data;
			}
		}

		void WW.EK(PO encoder)
		{
			encoder.WriteEncoded(m_data);
		}

		int IComparable<WrapperMemoryStream>.CompareTo(WrapperMemoryStream other)
		{
			byte[] b1 = this.BinaryData;
			byte[] b2 = other == null ? null : other.BinaryData;

			// Nulls sort first. Otherwise bytes compare unsigned one by one, then shorter first:
			// {1,2} < {1,2,0} < {1,3}.
			if (b1 == null)
			{
				if (b2 == null)
					return 0;

				return -1;
			}

			if (b2 == null)
				return 1;

			int len = Math.Min(b1.Length, b2.Length);

			for (int i = 0; i < len; i++)
			{
				int r = b1[i].CompareTo(b2[i]);

				if (r != 0)
					return r;
			}

			return b1.Length.CompareTo(b2.Length);
		}

		#endregion

		private class NestedStream : WW
		{
			private readonly WrapperMemoryStream m_owner;

			public NestedStream(WrapperMemoryStream owner)
			{
				m_owner = owner;
			}

			public void UK(Asn1Type type, bool constructed, int length)
			{
			}

			public WW GK(Asn1Type type, bool constructed, int length)
			{
				return this;
			}

			public void LK(byte[] buffer, int offset, int length)
			{
				m_owner.LK(buffer, offset, length);
			}

			public void NK()
			{
			}

			void WW.EK(PO encoder)
			{
			}
		}
	}
}
