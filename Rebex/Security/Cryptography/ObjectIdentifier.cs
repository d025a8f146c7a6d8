using System;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// An ASN.1 object identifier in dotted form, e.g. "1.2.840.113549.1.1.1".
	/// </summary>
	[Serializable]
	public class ObjectIdentifier
	{
		private readonly string _value;

		public ObjectIdentifier(string value)
		{
			_value = value;
		}

		public ObjectIdentifier(ObjectIdentifier oid)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");
			_value = oid._value;
		}

		public string Value
		{
			get { return _value; }
		}

		/// <summary>
		/// The identifier of a DER-encoded OBJECT IDENTIFIER (tag, length and contents).
		/// </summary>
		internal static ObjectIdentifier Parse(byte[] encoded)
		{
			return Pkcs.OBJECT_IDENTIFIER.Decode(encoded).Oid;
		}

		public static explicit operator ObjectIdentifier(string value)
		{
			return new ObjectIdentifier(value);
		}

		public override string ToString()
		{
			return _value;
		}
	}
}
