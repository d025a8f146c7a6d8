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
	public class CertificateExtension : IAsn1Node
	{
		private OBJECT_IDENTIFIER _oid;
		private BOOLEAN _critical;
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
			_oid = new OBJECT_IDENTIFIER(oid);
			_critical = new BOOLEAN(critical);
			_value = new OCTET_STRING(value);
		}

		public CertificateExtension(string oid, bool critical, byte[] value)
			: this(new ObjectIdentifier(oid), critical, value)
		{
		}

		public ObjectIdentifier Oid
		{
			get { return _oid.Oid; }
		}

		public bool Critical
		{
			get { return _critical != null && _critical.IsTrue(); }
		}

		public byte[] Value
		{
			get { return _value.Contents; }
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int length)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, isConstructed);
			_oid = null;
			_critical = null;
			_value = null;
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			if (index == 0)
				return _oid = new OBJECT_IDENTIFIER();
			if (type == Asn1Type.Boolean && _critical == null && _value == null)
				return _critical = new BOOLEAN();
			if (_value == null)
				return _value = new OCTET_STRING();
			return null;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (_oid == null || _value == null)
				throw new CryptographicException("Invalid certificate extension.");
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			// critical is DEFAULT FALSE, so only a true value is written (DER).
			encoder.WriteSequence(new IAsn1Node[] { _oid, Critical ? _critical : null, _value });
		}
	}

	/// <summary>
	/// The Extensions of a certificate, a CRL or a CRL entry: SEQUENCE OF Extension.
	/// </summary>
	[ComVisible(false)]
	public class CertificateExtensionCollection : CryptographicCollection, IAsn1Node
	{
		public CertificateExtensionCollection()
			: base(Asn1Type.Sequence)
		{
		}

		/// <param name="extensions">The encoded SEQUENCE OF Extension (RFC 5280 4.1).</param>
		internal CertificateExtensionCollection(byte[] extensions)
			: this()
		{
			BerDecoder.Decode(this, extensions);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			CertificateExtension extension = new CertificateExtension();
			AddItem(extension);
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
			AddItem(extension);
		}
	}
}
