namespace Rebex.Security.Cryptography.Pkcs
{
	internal partial class OCTET_STRING
	{
		/// <summary>
		/// Holds the value, or a copy of it when copy is true.
		/// </summary>
		public OCTET_STRING(byte[] value, bool copy)
			: base(Asn1Type.OctetString, copy ? (byte[])value.Clone() : value)
		{
		}
	}
}
