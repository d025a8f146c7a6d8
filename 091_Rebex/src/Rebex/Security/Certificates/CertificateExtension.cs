using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// An X.509 extension (RFC 5280 4.1): SEQUENCE { extnID OBJECT IDENTIFIER, critical BOOLEAN
	/// DEFAULT FALSE, extnValue OCTET STRING }; Value is the contents of extnValue.
	/// </summary>
	[ComVisible(false)]
	public class CertificateExtension : WW
	{
		private YR _oid;
		private AA _critical;
		private OCTET_STRING _value;

		internal CertificateExtension()
		{
		}

		public CertificateExtension(ObjectIdentifier oid, bool critical, byte[] value)
		{
			if (oid == null)
				throw new ArgumentNullException("oid");
			if (value == null)
				throw new ArgumentNullException("value");
			_oid = new YR(oid);
			_critical = new AA(critical);
			_value = new OCTET_STRING(value);
		}

		public CertificateExtension(string oid, bool critical, byte[] value)
			: this(new ObjectIdentifier(oid), critical, value)
		{
		}

		public ObjectIdentifier Oid
		{
			get { return _oid.XV; }
		}

		public bool Critical
		{
			get { return _critical != null && _critical.RG(); }
		}

		public byte[] Value
		{
			get { return _value.R; }
		}

		void WW.UK(Asn1Type type, bool isConstructed, int length)
		{
			HO.IT(Asn1Type.Sequence, type, isConstructed);
			_oid = null;
			_critical = null;
			_value = null;
		}

		WW WW.GK(Asn1Type type, bool isConstructed, int index)
		{
			if (index == 0)
				return _oid = new YR();
			if (type == Asn1Type.Boolean && _critical == null && _value == null)
				return _critical = new AA();
			if (_value == null)
				return _value = new OCTET_STRING();
			return null;
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
			if (_oid == null || _value == null)
				throw new CryptographicException("Invalid certificate extension.");
		}

		void WW.EK(PO encoder)
		{
			// critical is DEFAULT FALSE, so only a true value is written (DER).
			encoder.U(new WW[] { _oid, Critical ? _critical : null, _value });
		}
	}

	/// <summary>
	/// The Extensions of a certificate, a CRL or a CRL entry: SEQUENCE OF Extension.
	/// </summary>
	[ComVisible(false)]
	public class CertificateExtensionCollection : CryptographicCollection, WW
	{
		public CertificateExtensionCollection()
			: base(Asn1Type.Sequence)
		{
		}

		/// <param name="extensions">The encoded SEQUENCE OF Extension (RFC 5280 4.1).</param>
		internal CertificateExtensionCollection(byte[] extensions)
			: this()
		{
			HO.HT(this, extensions);
		}

		WW WW.GK(Asn1Type type, bool isConstructed, int index)
		{
			CertificateExtension extension = new CertificateExtension();
			ZL(extension);
			return extension;
		}

		public CertificateExtension this[int index]
		{
			get { return (CertificateExtension)base[index]; }
		}

		/// <summary>
		/// The first extension of the given OID, or null.
		/// </summary>
		public CertificateExtension this[string oid]
		{
			get
			{
				if (oid == null)
					throw new ArgumentNullException("oid");
				for (int i = 0; i < Count; i++)
				{
					if (this[i].Oid.Value == oid)
						return this[i];
				}
				return null;
			}
		}

		public void Add(CertificateExtension extension)
		{
			if (extension == null)
				throw new ArgumentNullException("extension");
			ZL(extension);
		}
	}
}
