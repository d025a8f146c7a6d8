/*
 * Collects the content bytes of an ASN.1 node and of its nested children into one array, which is
 * later written out as already-encoded data. LoadHeader opens a buffer, LoadContents and the
 * shared NestedStream from GetChild append to it, and EndLoading saves it into m_data. Instances
 * order by these bytes.
 */
using System;
using System.Security.Cryptography;
using System.IO;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class WrapperMemoryStream : IAsn1Node, IComparable<WrapperMemoryStream>
	{
		private byte[] m_data;
		private System.IO.MemoryStream m_formattingStream;
		private IAsn1Node m_formattingBaseStream;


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
			// what the last EndLoading saved.
			WrapperMemoryStream z = new WrapperMemoryStream();

			if (m_data != null)
				z.m_data = (byte[])m_data.Clone();

			return z;
		}

		#region IAsn1Node implementation

		public void LoadHeader(Asn1Type type, bool constructed, int length)
		{
			// Each LoadHeader starts an empty buffer, dropping any content not yet saved by
			// EndLoading. LoadContents needs LoadHeader first.
			m_formattingStream = new MemoryStream();
		}

		public IAsn1Node GetChild(Asn1Type type, bool constructed, int length)
		{
			// One NestedStream is created on first use and reused for every child depth until
			// EndLoading clears it.
			if (m_formattingBaseStream == null)
				m_formattingBaseStream = new NestedStream(this);

			return m_formattingBaseStream;
		}

		public void LoadContents(byte[] buffer, int offset, int length)
		{
			m_formattingStream.Write(buffer, offset, length);
		}

		public virtual void EndLoading()
		{
			// Saves the buffered bytes and ends formatting. A later LoadHeader creates a new
			// NestedStream.
			m_data = m_formattingStream.ToArray();
			m_formattingStream = null;
			m_formattingBaseStream = null;
		}

		public byte[] BinaryData
		{
			get
			{
				// While a node is open, this returns a copy of the bytes loaded so far instead of
				// the last saved array; if nothing was ever loaded, the result is null.
				if (m_formattingStream != null)
					return m_formattingStream.ToArray();
			   
				return m_data;
			}
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			// Uses m_data, so bytes loaded since the last EndLoading are left out.
			encoder.WriteEncoded(m_data);
		}

		int IComparable<WrapperMemoryStream>.CompareTo(WrapperMemoryStream other)
		{
			byte[] b1 = this.BinaryData;
			byte[] b2 = other == null ? null : other.BinaryData;

			// Null data sorts before any array, and a null other counts as null data.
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

			// When one array is a prefix of the other, length decides, e.g. {1,2} sorts before
			// {1,2,0}.
			return b1.Length.CompareTo(b2.Length);
		}

		#endregion

		/// <summary>
		/// Ignores header and end events and returns itself for deeper children, so only content
		/// bytes reach the owner's buffer, in order.
		/// </summary>
		private class NestedStream : IAsn1Node
		{
			private readonly WrapperMemoryStream m_owner;

			public NestedStream(WrapperMemoryStream owner)
			{
				m_owner = owner;
			}

			public void LoadHeader(Asn1Type type, bool constructed, int length)
			{
			}

			public IAsn1Node GetChild(Asn1Type type, bool constructed, int length)
			{
				return this;
			}

			public void LoadContents(byte[] buffer, int offset, int length)
			{
				m_owner.LoadContents(buffer, offset, length);
			}

			public void EndLoading()
			{
			}

			void IAsn1Node.EncodeTo(DerEncoder encoder)
			{
			}
		}
	}
}
