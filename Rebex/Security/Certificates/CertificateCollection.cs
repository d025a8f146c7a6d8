using System.Collections.Generic;
using System.Runtime.InteropServices;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// X.509 certificates, as the SET OF CertificateChoices of a CMS message holds them (RFC 5652
	/// 10.2.3). Of the choices only the plain certificate is read; the tagged older forms are skipped.
	/// </summary>
	[ComVisible(false)]
	public class CertificateCollection : IAsn1Node, IEnumerable<Certificate>
	{
		private readonly List<Certificate> _certificates = new List<Certificate>();
		private List<EncodedValue> _parsed;

		public int Count
		{
			get { return _certificates.Count; }
		}

		public Certificate this[int index]
		{
			get { return _certificates[index]; }
		}

		public void Add(Certificate certificate)
		{
			if (certificate == null)
				throw new System.ArgumentNullException("certificate");
			_certificates.Add(certificate);
		}

		public IEnumerator<Certificate> GetEnumerator()
		{
			return _certificates.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Set, type, isConstructed);
			_certificates.Clear();
			_parsed = new List<EncodedValue>();
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			if (index >= 0x10000)
				return null;
			EncodedValue node = new EncodedValue();
			_parsed.Add(node);
			return node;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			foreach (EncodedValue node in _parsed)
				_certificates.Add(new Certificate(node.Encoded));
			_parsed = null;
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			List<IAsn1Node> items = new List<IAsn1Node>();
			foreach (Certificate certificate in _certificates)
				items.Add(new EncodedValue(certificate.GetRawCertData()));
			encoder.WriteConstructed(Asn1Type.Set, items);
		}
	}
}
