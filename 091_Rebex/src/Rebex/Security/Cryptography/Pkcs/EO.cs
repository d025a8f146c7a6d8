using System.Collections.Generic;
using System.IO;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// An ASN.1 value of any type kept as its encoding (TLV), e.g. ANY DEFINED BY parameters or a
	/// signed structure whose exact bytes are hashed. HO hands it the bytes as they were read.
	/// </summary>
	internal class EO : WW
	{
		private byte[] _encoded;
		private Asn1Type _type;
		private bool _constructed;
		private MemoryStream _contents;
		private List<EO> _children;

		public EO()
		{
		}

		public EO(byte[] encoded)
		{
			_encoded = encoded;
		}

		/// <summary>
		/// The encoding of the value.
		/// </summary>
		public byte[] R
		{
			get { return _encoded; }
		}

		public EO RU()
		{
			return new EO(_encoded == null ? null : (byte[])_encoded.Clone());
		}

		internal void Load(byte[] data, int offset, int count)
		{
			_encoded = new byte[count];
			System.Array.Copy(data, offset, _encoded, 0, count);
		}

		// used when a wrapper feeds the value element by element: the value is encoded anew
		void WW.UK(Asn1Type type, bool isConstructed, int length)
		{
			_type = type;
			_constructed = isConstructed;
			_contents = new MemoryStream();
			_children = new List<EO>();
		}

		WW WW.GK(Asn1Type type, bool isConstructed, int index)
		{
			EO child = new EO();
			_children.Add(child);
			return child;
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
			_contents.Write(buffer, offset, count);
		}

		void WW.NK()
		{
			PO encoder = new PO();
			if (_constructed)
				encoder.L(_type, _children);
			else
				encoder.B(_type, _contents.ToArray());
			_encoded = encoder.ToArray();
		}

		void WW.EK(PO encoder)
		{
			encoder.WriteEncoded(_encoded);
		}
	}
}
