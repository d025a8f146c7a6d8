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
	public class CertificateCollection : WW, IEnumerable<Certificate>
	{
		private readonly List<Certificate> _certificates = new List<Certificate>();
		private List<EO> _parsed;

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

		void WW.UK(Asn1Type type, bool isConstructed, int index)
		{
			HO.IT(Asn1Type.Set, type, isConstructed);
			_certificates.Clear();
			_parsed = new List<EO>();
		}

		WW WW.GK(Asn1Type type, bool isConstructed, int index)
		{
			if (index >= 0x10000)
				return null;
			EO node = new EO();
			_parsed.Add(node);
			return node;
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
			foreach (EO node in _parsed)
				_certificates.Add(new Certificate(node.R));
			_parsed = null;
		}

		void WW.EK(PO encoder)
		{
			List<WW> items = new List<WW>();
			foreach (Certificate certificate in _certificates)
				items.Add(new EO(certificate.GetRawCertData()));
			encoder.L(Asn1Type.Set, items);
		}
	}
}
