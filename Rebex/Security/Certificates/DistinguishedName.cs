using System;
using System.Security.Cryptography.X509Certificates;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// An X.500 name (RFC 5280 4.1.2.4) held in its DER encoding.
	/// </summary>
	[Serializable]
	public class DistinguishedName
	{
		private readonly byte[] _encoded;

		public DistinguishedName(byte[] encoded)
		{
			if (encoded == null)
				throw new ArgumentNullException("encoded");
			_encoded = (byte[])encoded.Clone();
		}

		/// <summary>
		/// The DER encoding of the name.
		/// </summary>
		public byte[] ToArray()
		{
			return (byte[])_encoded.Clone();
		}

		/// <summary>
		/// The name as text, e.g. "CN=Test CA, O=Example".
		/// </summary>
		/// <summary>
		/// The same name encoded anew from its string form (each attribute in the string type .NET encodes it with).
		/// </summary>
		public DistinguishedName Simplify()
		{
			return new DistinguishedName(new X500DistinguishedName(ToString()).RawData);
		}

		public override string ToString()
		{
			return new X500DistinguishedName(_encoded).Name;
		}
	}
}
