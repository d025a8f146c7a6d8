using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// CMS/PKCS#7 signed data (RFC 5652, 5.1): the content, the signers' certificates and CRLs, and one
	/// SignerInfo per signer. <see cref="PkcsBase.Load"/> reads it; Sign, Validate and Save write and check it.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class SignedData : PkcsBase, IAsn1Node
	{
		private const string SignedDataOid = "1.2.840.113549.1.7.2";

		[NonSerialized]
		private INTEGER _version;

		[NonSerialized]
		private AlgorithmIdentifierCollection _digestAlgorithms;

		[NonSerialized]
		private ContentInfoAsn _content;

		[NonSerialized]
		private CertificateCollection _certificates;

		[NonSerialized]
		private CertificateRevocationListCollection _crls;

		[NonSerialized]
		private SignerInfoCollection _signers;

		internal SignedData()
		{
			Reset();
		}

		public SignedData(ContentInfo contentInfo) : this()
		{
			if (contentInfo == null)
				throw new ArgumentNullException("contentInfo");
			_content = new ContentInfoAsn(contentInfo, false);
		}

		internal ICertificateFinder CertificateFinder { get; set; }

		/// <summary>
		/// Kept for the finder: certificate load failures while looking up signers are not reported when set.
		/// </summary>
		internal bool Silent { get; set; }

		public ContentInfo ContentInfo
		{
			get { return new ContentInfo(_content.ContentType.Oid, _content.GetContentNode() ?? new ChunkedOctetStringNode(new byte[0])); }
		}

		public CertificateCollection Certificates
		{
			get { return _certificates; }
		}

		public CertificateRevocationListCollection CertificateRevocationLists
		{
			get { return _crls; }
		}

		public SignerInfoCollection SignerInfos
		{
			get { return _signers; }
		}

		/// <summary>
		/// Prepares the instance to be filled by the ContentInfo reader that found it.
		/// </summary>
		internal void BeginReading(ContentInfoNode reader)
		{
			Reset();
		}

		private void Reset()
		{
			_version = new INTEGER(1);
			_digestAlgorithms = new AlgorithmIdentifierCollection();
			_content = null;
			_certificates = new CertificateCollection();
			_crls = new CertificateRevocationListCollection();
			_signers = new SignerInfoCollection(this);
		}

		/// <summary>
		/// Signs the content by each signer not signed yet; adds their digest algorithms and certificates.
		/// </summary>
		public void Sign()
		{
			if (_signers.Count == 0)
				throw new CryptographicException("No signer was specified.");
			byte[] content = ContentInfo.ToArray();
			foreach (SignerInfo signer in _signers)
			{
				if (signer.Signed)
					continue;
				signer.Sign(_content.ContentType.Oid, content);
				bool found = false;
				foreach (AlgorithmIdentifier digest in _digestAlgorithms)
					found |= digest.Oid.Value == signer.DigestAlgorithm.Oid.Value;
				if (!found)
					_digestAlgorithms.Add(signer.DigestAlgorithm);
				if (signer.Certificate != null && FindCertificate(signer.SignerIdentifier) == null)
					_certificates.Add(signer.Certificate);
			}
		}

		/// <summary>
		/// Checks each signer's signature over the content with its certificate.
		/// </summary>
		public SignatureValidationResult Validate()
		{
			SignatureValidationResult result = new SignatureValidationResult();
			if (_signers.Count == 0)
			{
				result.AddStatus(SignatureValidationStatus.CertificateNotAvailable);
				return result;
			}
			byte[] content = ContentInfo.ToArray();
			foreach (SignerInfo signer in _signers)
				result.Merge(signer.Validate(_content.ContentType.Oid, content));
			return result;
		}

		public byte[] Encode()
		{
			return DerEncoder.Encode(new ContentInfoNode(this, new ObjectIdentifier(SignedDataOid)));
		}

		public void Save(Stream output)
		{
			if (output == null)
				throw new ArgumentNullException("output");
			byte[] data = Encode();
			output.Write(data, 0, data.Length);
		}

		/// <summary>
		/// The certificate a signer identifier names: from the certificates carried, else through the finder.
		/// </summary>
		internal Certificate FindCertificate(SubjectIdentifier id)
		{
			CertificateStore carried = new CertificateStore(_certificates);
			Certificate[] found = carried.FindCertificates(id);
			if (found.Length > 0)
				return found[0];
			if (CertificateFinder == null)
				return null;
			CertificateChain chain = CertificateFinder.Find(id, carried);
			return chain == null ? null : chain.LeafCertificate;
		}

		internal override void SaveState(SafeSerializer serializer)
		{
			serializer.SetValue("data", Encode());
		}

		internal override void RestoreState(SafeSerializer serializer)
		{
			Reset();
			BerDecoder.Decode(new ContentInfoNode(this, new ObjectIdentifier(SignedDataOid)), (byte[])serializer.GetValue("data", typeof(byte[])));
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, isConstructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			switch (index)
			{
				case 0:
					_version = new INTEGER();
					return _version;
				case 1:
					return _digestAlgorithms;
				case 2:
					_content = new ContentInfoAsn();
					return _content;
				case 3:
					return _signers;
				case 0x10000:
					return new ImplicitTaggedNode(_certificates, 0, Asn1Type.Set);
				case 0x10001:
					return new ImplicitTaggedNode(_crls, 1, Asn1Type.Set);
			}
			return null;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (_content == null)
				throw new CryptographicException("Signed data does not contain content info.");
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			ArrayList items = new ArrayList();
			items.Add(_version);
			items.Add(_digestAlgorithms);
			items.Add(_content);
			if (_certificates.Count > 0)
				items.Add(new ImplicitTaggedNode(_certificates, 0, Asn1Type.Set));
			if (_crls.Count > 0)
				items.Add(new ImplicitTaggedNode(_crls, 1, Asn1Type.Set));
			items.Add(_signers);
			encoder.WriteConstructed(Asn1Type.Sequence, items);
		}
	}

	/// <summary>
	/// The signers of a <see cref="SignedData"/> (SET OF SignerInfo).
	/// </summary>
	[ComVisible(false)]
	public class SignerInfoCollection : CryptographicCollection, IAsn1Node
	{
		private readonly SignedData _owner;

		internal SignerInfoCollection(SignedData owner) : base(Asn1Type.Set)
		{
			_owner = owner;
		}

		public SignerInfo this[int index]
		{
			get { return (SignerInfo)base[index]; }
		}

		public void Add(SignerInfo signer)
		{
			if (signer == null)
				throw new ArgumentNullException("signer");
			signer.Owner = _owner;
			AddItem(signer);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			SignerInfo signer = new SignerInfo();
			signer.Owner = _owner;
			AddItem(signer);
			return signer;
		}
	}

	/// <summary>
	/// One signer of signed data (RFC 5652, 5.3): who signed (issuer and serial number, or subject key
	/// identifier), the digest and signature algorithms, the signed attributes (content type and message
	/// digest) and the signature over them.
	/// </summary>
	[ComVisible(false)]
	public class SignerInfo : IAsn1Node
	{
		private INTEGER _version;
		private UniqueIdentifier _issuerAndSerialNumber;
		private OCTET_STRING _subjectKeyIdentifier;
		private SubjectIdentifier _signerIdentifier;
		private AlgorithmIdentifier _digestAlgorithm;
		private CryptographicAttributeCollection _signedAttributes;
		private AlgorithmIdentifier _signatureAlgorithm;
		private OCTET_STRING _signature;
		private CryptographicAttributeCollection _unsignedAttributes;
		private Certificate _certificate;
		private MessageSigner _signer;

		internal SignerInfo()
		{
		}

		/// <summary>
		/// A signer that signs with the certificate's private key.
		/// </summary>
		public SignerInfo(Certificate certificate, SignatureHashAlgorithm hashAlgorithm)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");
			_certificate = certificate;
			_signer = new MessageSigner(hashAlgorithm, certificate);
			_version = new INTEGER(1);
			_issuerAndSerialNumber = new UniqueIdentifier(certificate.GetIssuer(), certificate.GetSerialNumber());
			_signerIdentifier = new SubjectIdentifier(_issuerAndSerialNumber);
			_digestAlgorithm = AlgorithmIdentifier.GetAlgorithmIdentifier(hashAlgorithm);
			if (_digestAlgorithm == null)
				throw new CryptographicException("Unsupported hash algorithm.");
		}

		internal SignedData Owner { get; set; }

		internal bool Signed
		{
			get { return _signature != null; }
		}

		public SubjectIdentifier SignerIdentifier
		{
			get { return _signerIdentifier; }
		}

		public AlgorithmIdentifier DigestAlgorithm
		{
			get { return _digestAlgorithm; }
		}

		public AlgorithmIdentifier SignatureAlgorithm
		{
			get { return _signatureAlgorithm; }
		}

		public CryptographicAttributeCollection SignedAttributes
		{
			get { return _signedAttributes; }
		}

		/// <summary>
		/// The signer's certificate: the one given, else the one the signed data carries or its finder finds.
		/// </summary>
		public Certificate Certificate
		{
			get
			{
				if (_certificate == null && Owner != null && _signerIdentifier != null)
					_certificate = Owner.FindCertificate(_signerIdentifier);
				return _certificate;
			}
		}

		internal void Sign(ObjectIdentifier contentType, byte[] content)
		{
			byte[] digest = HashingAlgorithm.ComputeHash(_digestAlgorithm.GetHashingAlgorithmId(), content);
			_signedAttributes = new CryptographicAttributeCollection();
			_signedAttributes.Add(new AttributeNode(new ObjectIdentifier(OBJECT_IDENTIFIER.ContentType), SingleValue(new OBJECT_IDENTIFIER(contentType))));
			_signedAttributes.Add(new AttributeNode(new ObjectIdentifier(OBJECT_IDENTIFIER.MessageDigest), SingleValue(new OCTET_STRING(digest))));
			_signatureAlgorithm = _signer.Algorithm;
			_signature = new OCTET_STRING(_signer.Sign(DerEncoder.Encode(_signedAttributes)));
		}

		internal SignatureValidationResult Validate(ObjectIdentifier contentType, byte[] content)
		{
			SignatureValidationResult result = new SignatureValidationResult();
			if (_digestAlgorithm.GetHashingAlgorithm() == null)
			{
				result.AddStatus(SignatureValidationStatus.UnsupportedDigestAlgorithm);
				return result;
			}
			byte[] digest = HashingAlgorithm.ComputeHash(_digestAlgorithm.GetHashingAlgorithmId(), content);
			byte[] signed = content;
			if (_signedAttributes != null)
			{
				AttributeNode type = _signedAttributes[OBJECT_IDENTIFIER.ContentType];
				AttributeNode messageDigest = _signedAttributes[OBJECT_IDENTIFIER.MessageDigest];
				if (type == null || ReadValue(type, new OBJECT_IDENTIFIER()).Oid.Value != contentType.Value)
					result.AddStatus(SignatureValidationStatus.ContentTypeMismatch);
				if (messageDigest == null || !INTEGER.Compare(ReadValue(messageDigest, new OCTET_STRING()).Contents, digest))
					result.AddStatus(SignatureValidationStatus.InvalidSignature);
				signed = DerEncoder.Encode(_signedAttributes);
			}

			Certificate certificate = Certificate;
			if (certificate == null)
			{
				result.AddStatus(SignatureValidationStatus.CertificateNotAvailable);
				return result;
			}
			string algorithm = _signatureAlgorithm.Oid.Value;
			SignatureHashAlgorithm hashAlgorithm = _digestAlgorithm.GetHashAlgorithmType();
			if (algorithm != OBJECT_IDENTIFIER.RsaEncryption && algorithm != OBJECT_IDENTIFIER.Dsa && _signatureAlgorithm.GetHashAlgorithmType() != hashAlgorithm)
			{
				result.AddStatus(SignatureValidationStatus.UnsupportedSignatureAlgorithm);
				return result;
			}
			byte[] hash = HashingAlgorithm.ComputeHash(_digestAlgorithm.GetHashingAlgorithmId(), signed);
			if (!certificate.VerifyHash(hash, hashAlgorithm, _signature.Contents))
				result.AddStatus(SignatureValidationStatus.InvalidSignature);
			return result;
		}

		/// <summary>
		/// An attribute value set holding one value.
		/// </summary>
		private static IAsn1Node SingleValue(IAsn1Node value)
		{
			CryptographicAttributeValueCollection values = new CryptographicAttributeValueCollection();
			values.AddItem(value);
			return values;
		}

		private static T ReadValue<T>(AttributeNode attribute, T node) where T : IAsn1Node
		{
			CryptographicAttributeValueCollection values = new CryptographicAttributeValueCollection();
			BerDecoder.Decode(values, attribute.Value);
			if (values.Count != 1)
				throw new CryptographicException("Signed attribute must have a single value.");
			BerDecoder.Decode(node, values[0]);
			return node;
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, isConstructed);
		}

		/// <summary>
		/// The untagged elements come by position: version, issuer and serial number (unless the identifier
		/// is the [0] subject key identifier), digest algorithm, signature algorithm, signature; [0] after the
		/// digest algorithm is the signed attributes, [1] the unsigned ones.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			if (index == 0x10000 && _digestAlgorithm == null)
			{
				_subjectKeyIdentifier = new OCTET_STRING();
				return new ImplicitTaggedNode(_subjectKeyIdentifier, 0, Asn1Type.OctetString);
			}
			if (index == 0x10000)
			{
				_signedAttributes = new CryptographicAttributeCollection();
				return new ImplicitTaggedNode(_signedAttributes, 0, Asn1Type.Set);
			}
			if (index == 0x10001)
			{
				_unsignedAttributes = new CryptographicAttributeCollection();
				return new ImplicitTaggedNode(_unsignedAttributes, 1, Asn1Type.Set);
			}
			if (index == 0)
			{
				_version = new INTEGER();
				return _version;
			}
			if (_issuerAndSerialNumber == null && _subjectKeyIdentifier == null)
			{
				_issuerAndSerialNumber = new UniqueIdentifier();
				return _issuerAndSerialNumber;
			}
			if (_digestAlgorithm == null)
			{
				_digestAlgorithm = new AlgorithmIdentifier();
				return _digestAlgorithm;
			}
			if (_signatureAlgorithm == null)
			{
				_signatureAlgorithm = new AlgorithmIdentifier();
				return _signatureAlgorithm;
			}
			if (_signature == null)
			{
				_signature = new OCTET_STRING();
				return _signature;
			}
			return null;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (_digestAlgorithm == null || _signatureAlgorithm == null || _signature == null)
				throw new CryptographicException("Invalid signer info.");
			_signerIdentifier = _issuerAndSerialNumber != null
				? new SubjectIdentifier(_issuerAndSerialNumber)
				: new SubjectIdentifier(_subjectKeyIdentifier);
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			if (_signature == null)
				throw new CryptographicException("The signer has not signed yet.");
			ArrayList items = new ArrayList();
			items.Add(_version);
			items.Add(_issuerAndSerialNumber != null ? (IAsn1Node)_issuerAndSerialNumber : new ImplicitTaggedNode(_subjectKeyIdentifier, 0, Asn1Type.OctetString));
			items.Add(_digestAlgorithm);
			if (_signedAttributes != null)
				items.Add(new ImplicitTaggedNode(_signedAttributes, 0, Asn1Type.Set));
			items.Add(_signatureAlgorithm);
			items.Add(_signature);
			if (_unsignedAttributes != null)
				items.Add(new ImplicitTaggedNode(_unsignedAttributes, 1, Asn1Type.Set));
			encoder.WriteConstructed(Asn1Type.Sequence, items);
		}
	}
}
