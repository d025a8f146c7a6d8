using System.Collections.Generic;
using System.IO;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// An ASN.1 value of any type kept as its encoding (TLV), e.g. ANY DEFINED BY parameters or a
	/// signed structure whose exact bytes are hashed. BerDecoder hands it the bytes as they were read.
	/// </summary>
	internal class EncodedValue : IAsn1Node
	{
		private byte[] _encoded;
		private Asn1Type _type;
		private bool _constructed;
		private MemoryStream _contents;
		private List<EncodedValue> _children;

		public EncodedValue()
		{
		}

		public EncodedValue(byte[] encoded)
		{
			_encoded = encoded;
		}

		/// <summary>
		/// The encoding of the value.
		/// </summary>
		public byte[] Encoded
		{
			get { return _encoded; }
		}

		public EncodedValue Clone()
		{
			return new EncodedValue(_encoded == null ? null : (byte[])_encoded.Clone());
		}

		internal void Load(byte[] data, int offset, int count)
		{
			_encoded = new byte[count];
			System.Array.Copy(data, offset, _encoded, 0, count);
		}

		// used when a wrapper feeds the value element by element: the value is encoded anew
		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int length)
		{
			_type = type;
			_constructed = isConstructed;
			_contents = new MemoryStream();
			_children = new List<EncodedValue>();
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			EncodedValue child = new EncodedValue();
			_children.Add(child);
			return child;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
			_contents.Write(buffer, offset, count);
		}

		void IAsn1Node.EndLoading()
		{
			DerEncoder encoder = new DerEncoder();
			if (_constructed)
				encoder.WriteConstructed(_type, _children);
			else
				encoder.WritePrimitive(_type, _contents.ToArray());
			_encoded = encoder.ToArray();
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			encoder.WriteEncoded(_encoded);
		}
	}
}
