using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Object that represents any ASN.1 node in the parsed tree.
	/// </summary>
	[Serializable]
	internal abstract class DataNodeBase : IAsn1Node
	{
		/// <summary>
		/// Set by the constructor, then overwritten by LoadHeader with the type actually parsed.
		/// </summary>
		Asn1Type _type;

		/// <summary>
		/// Not serialized, so after deserialization it is null and GetChild answers as for a primitive
		/// node until LoadHeader runs again.
		/// </summary>
		[NonSerialized]
		DataManager _sink;

		public Asn1Type Type => _type;

		protected DataNodeBase(Asn1Type type)
		{
			_type = type;
		}

		/// <summary>
		/// Returns the handler for nested nodes of a constructed node, or null for a primitive one.
		/// </summary>
		public virtual IAsn1Node GetChild(Asn1Type type, bool isConstructed, int sizeOrIndeterminate)
		{
			// Null unless LoadHeader saw a constructed encoding.
			return _sink;
		}

		/// <summary>
		/// Passes data of nested primitive nodes to the owning node.
		/// </summary>
		protected class DataManager : IAsn1Node
		{
			private readonly DataNodeBase _node;

			public DataManager(DataNodeBase node)
			{
				_node = node;
			}

			public void LoadHeader(Asn1Type type, bool isConstructed, int sizeOrIndeterminate)
			{
			}

			public IAsn1Node GetChild(Asn1Type type, bool isConstructed, int sizeOrIndeterminate)
			{
				// Segments of a constructed primitive node may only be primitive, so only one
				// level of nesting is accepted.
				throw new CryptographicException("Constructed node encountered within constructed primitive node.");
			}

			public void LoadContents(byte[] buffer, int offset, int count)
			{
				// Each segment is appended to the owning node, which ends up holding the
				// concatenated value.
				_node.LoadContents(buffer, offset, count);
			}

			public void EndLoading()
			{
			}

			void IAsn1Node.EncodeTo(DerEncoder encoder)
			{
			}
		}

		public virtual void LoadHeader(Asn1Type type, bool isConstructed, int sizeOrIndeterminate)
		{
			_type = type;
			if (isConstructed)
				_sink = new DataManager(this);
		}

		/// <summary>
		/// Adds more data for value.
		/// </summary>
		/// <param name="buffer"> Buffer containing more data. </param>
		/// <param name="offset"> Offset of data in given byte buffer. </param>
		/// <param name="count"> Count of bytes to copy. </param>
		public abstract void LoadContents(byte[] buffer, int offset, int count);

		public abstract void EndLoading();

		public abstract int Length { get; }
		public abstract void EncodeTo(DerEncoder encoder);

		/// <summary>
		/// Adds one tag byte plus the length octets: one below 128, otherwise a prefix byte plus 1
		/// to 4 bytes. For example, 300 bytes of content gives 300 + 1 + 1 + 2 = 304.
		/// </summary>
		public int CountEncodedTotalSetLength()
		{
			int length = Length;

			if (length < 128)
				return length + 2;

			if (length < 256)
				return length + 3;

			if (length < 65536)
				return length + 4;

			if (length < 16777216)
				return length + 5;

			return length + 6;
		}
	}
}
