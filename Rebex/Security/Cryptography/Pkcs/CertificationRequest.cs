using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// An object representing a request for a certificate.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class CertificationRequest : IAsn1Node
	{

		private EncodedValue info;
		private AlgorithmIdentifier signatureAlgorithm;
		private BIT_STRING signature;
		private CertificationRequestInfoData infoData;

		private DistinguishedName subject;
		private CertificateExtensionCollection certificateExtensions;

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificationRequest"/> class.
		/// </summary>
		/// <param name="subject">The subject.</param>
		/// <param name="publicKey">The public key.</param>
		public CertificationRequest(DistinguishedName subject, PublicKeyInfo publicKey)
		{
			if (subject == null)
				throw new ArgumentNullException("subject");
			if (publicKey == null)
				throw new ArgumentNullException("publicKey");

			this.infoData = new CertificationRequestInfoData();
			this.infoData.subject = subject;
			this.infoData.publicKey = publicKey;

			this.subject = subject;
			this.certificateExtensions = new CertificateExtensionCollection();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificationRequest"/> class
		/// from an existing certificate request.
		/// </summary>
		/// <param name="request">The certificate request (PKCS#10).</param>
		public CertificationRequest(byte[] request)
		{
			if (request == null)
				throw new ArgumentNullException("request");
			if (request.Length == 0)
				throw new ArgumentException("No data.", "request");

			// A DER-encoded request always starts with the SEQUENCE tag 0x30, so any other first
			// byte is taken to be the text form with header and footer lines.
			if (request[0] != 0x30)
				request = ReadFromBase64(request);

			BerDecoder.Decode(this, request);
		}

		private static byte[] ReadFromBase64(byte[] data)
		{
			// be sure that input data contains no binary data (base-64 that is used by PKCS#10 contains only subset of text encoding)
			// this prevents us from passing invalid binary input
			for (int i = 0; i < data.Length; i++)
			{
				// Base-64 text is pure ASCII, so any byte of 127 or above marks binary input that
				// failed the 0x30 check rather than a text request.
				if (data[i] >= 127)
					throw new CryptographicException("Invalid certification request format.");
			}

			// get string form

			string s = EncodingTools.ASCII.GetString(data, 0, data.Length);

			// remove trailing zero characters and surrounding whitespace, and create full header/footer
			s = s.TrimEnd(new char[1]).Trim();
			// Both header spellings are accepted; rewriting the "NEW" form lets the single
			// header/footer check below handle either one.
			s = s.Replace("NEW CERTIFICATE REQUEST", "CERTIFICATE REQUEST");

			string header = "-----BEGIN CERTIFICATE REQUEST-----";
			string footer = "-----END CERTIFICATE REQUEST-----";

			// Ordinal comparison keeps the header match independent of the current culture.
			if (!s.StartsWith(header, StringComparison.Ordinal))
				throw new CryptographicException("Invalid certification request format.");
			if (!s.EndsWith(footer, StringComparison.Ordinal))
				throw new CryptographicException("Invalid certification request format.");

			// remove header/footer, so there remains pure base-64 string to convert
			s = s.Substring(header.Length, s.Length - header.Length - footer.Length);

			// convert raw PKCS#10 data from base-64

			try
			{
				// Line breaks left between header and footer are ignored by
				// Convert.FromBase64String, so multi-line text decodes without further cleanup.
				return Convert.FromBase64String(s);
			}
			catch (FormatException e)
			{
				// Callers only have to catch CryptographicException for every kind of malformed
				// input.
				throw new CryptographicException("Invalid Base-64 encoding of a certification request.", e);
			}
		}

		/// <summary>
		/// Validates the request signature.
		/// </summary>
		/// <returns>
		/// A <see cref="Boolean"/> value specifying whether the request is consistent.
		/// </returns>
		public bool Validate()
		{
			return Validate(null);
		}

		/// <summary>
		/// Validates the request consistency against a specified subject.
		/// </summary>
		/// <returns>
		/// A <see cref="Boolean"/> value specifying whether the request is consistent.
		/// </returns>
		public bool Validate(DistinguishedName subject)
		{
			// Verification needs the signature, its algorithm and the encoded info, which exist
			// only after signing or decoding.
			if (this.signature == null)
				throw new InvalidOperationException("The request has not been signed yet.");

			SignatureHashAlgorithm signatureAlgorithm;

			HashingAlgorithm hashingAlgorithm = this.GetHashingAlgorithm(out signatureAlgorithm);
			// The hash covers the exact encoded info bytes as received, not a re-encoding, so any
			// change to them fails verification.
			byte[] hash = hashingAlgorithm.ComputeHash(this.info.Encoded);
			using (AsymmetricKeyAlgorithm algorithm = new AsymmetricKeyAlgorithm())
			{
				algorithm.ImportKey(this.infoData.publicKey);
				if (!algorithm.VerifyHash(hash, signatureAlgorithm, this.signature.Contents))
					return false;
			}

			// A null subject skips the name check, so only the signature is verified.
			if (subject != null)
			{
				string x = this.infoData.subject.ToString();
				string y = subject.ToString();
				// Names are compared by their string forms, so two encodings that print the same
				// text count as equal.
				if (x != y)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Signs the request with a specified private key and specified hash algorithm.
		/// </summary>
		/// <param name="privateKey"></param>
		/// <param name="signatureHashAlgorithm"></param>
		public void Sign(PrivateKeyInfo privateKey, SignatureHashAlgorithm signatureHashAlgorithm)
		{
			if (privateKey == null)
				throw new ArgumentNullException("privateKey");
			// Signing fixes the encoded info and locks the collections, so a request can be signed
			// only once.
			if (this.signature != null)
				throw new InvalidOperationException("The request has already been signed.");

			// The signature algorithm identifier pairs the requested hash with the key type of the
			// public key in the request, not of the signing key.
			this.signatureAlgorithm = AlgorithmIdentifier.CreateSignatureAlgorithmIdentifier(signatureHashAlgorithm, this.infoData.publicKey.GetKeyAlgorithm());

			using (AsymmetricKeyAlgorithm algorithm = new AsymmetricKeyAlgorithm())
			{
				algorithm.ImportKey(privateKey);
				this.SignReal(algorithm);
			}
		}

		/// <summary>
		/// Signs the request with a specified private key and specified hash algorithm.
		/// </summary>
		/// <param name="algorithm"></param>
		/// <param name="signatureHashAlgorithm"></param>
		public void Sign(AsymmetricKeyAlgorithm algorithm, SignatureHashAlgorithm signatureHashAlgorithm)
		{
			if (algorithm == null)
				throw new ArgumentNullException("algorithm");
			if (this.signature != null)
				throw new InvalidOperationException("The request has already been signed.");

			this.signatureAlgorithm = AlgorithmIdentifier.CreateSignatureAlgorithmIdentifier(signatureHashAlgorithm, this.infoData.publicKey.GetKeyAlgorithm());

			this.SignReal(algorithm);
		}

		/// <summary>
		/// Signs the request with a specified private key.
		/// </summary>
		/// <param name="algorithm"></param>
		/// <param name="signatureHashAlgorithm"></param>
		public void Sign(AsymmetricAlgorithm algorithm, SignatureHashAlgorithm signatureHashAlgorithm)
		{
			if (algorithm == null)
				throw new ArgumentNullException("algorithm");
			if (this.signature != null)
				throw new InvalidOperationException("The request has already been signed.");

			this.signatureAlgorithm = AlgorithmIdentifier.CreateSignatureAlgorithmIdentifier(signatureHashAlgorithm, this.infoData.publicKey.GetKeyAlgorithm());

			// The wrapper is disposed here; the passed AsymmetricAlgorithm stays owned by the
			// caller.
			using (AsymmetricKeyAlgorithm asymmetricAlgorithm = AsymmetricKeyAlgorithm.CreateFrom(algorithm, false))
			{
				this.SignReal(asymmetricAlgorithm);
			}
		}

		/// <summary>
		/// Signs the request with the specified private key.
		/// </summary>
		/// <param name="algorithm"></param>
		private void SignReal(AsymmetricKeyAlgorithm algorithm)
		{
			SignatureHashAlgorithm signatureHashAlgorithm;
			HashingAlgorithm hashingAlgorithm = this.GetHashingAlgorithm(out signatureHashAlgorithm);

			// get to-be-signed data

			byte[] attributes;

			// The extensions attribute is added only when there are extensions, so a request with
			// none carries no empty attribute.
			if (this.certificateExtensions.Count > 0)
			{
				// add X509 extensions attribute to the request

				attributes = DerEncoder.Encode(this.certificateExtensions);
				byte[][] items = new byte[][] { attributes };
				// This OID is the PKCS#9 extensionRequest attribute.
				AttributeNode extensionsAttribute = new AttributeNode(new ObjectIdentifier("1.2.840.113549.1.9.14"), items);
				this.infoData.attributes.Add(extensionsAttribute);
			}

			// Locking after the attribute is built keeps the signed bytes consistent with what the
			// collections report afterwards.
			this.certificateExtensions.LockProperties();
			this.infoData.attributes.LockProperties();

			// The info is encoded once and the same bytes are both stored and hashed, so Encode
			// later emits exactly what was signed.
			byte[] infoData = DerEncoder.Encode(this.infoData);
			info = new EncodedValue(
				infoData
				);

			// sign the data

			byte[] data = hashingAlgorithm.ComputeHash(infoData);
			byte[] signature = algorithm.SignHash(data, signatureHashAlgorithm);
			this.signature = new BIT_STRING(signature, 0);
		}

		private HashingAlgorithm GetHashingAlgorithm(out SignatureHashAlgorithm algorithmType)
		{
			// Fails with NullReferenceException if called before the signature algorithm is set by
			// Sign or decoding.
			algorithmType = this.signatureAlgorithm.GetHashAlgorithmType();
			AlgorithmIdentifier identifier = AlgorithmIdentifier.GetAlgorithmIdentifier(algorithmType);
			HashingAlgorithm hashAlgorithm = identifier.GetHashingAlgorithm();

			// have we unknown hash function?

			if (hashAlgorithm == null)
				throw new CryptographicException("Unsupported hash algorithm.");

			return hashAlgorithm;
		}

		/// <summary>
		/// Gets the public key (in the form of <see cref="PublicKeyInfo"/> object).
		/// </summary>
		public PublicKeyInfo PublicKey
		{
			get { return this.infoData.publicKey; }
		}

		/// <summary>
		/// Gets the public key (in the form of <see cref="SubjectPublicKeyInfo"/> object).
		/// </summary>
		[Obsolete("This property is deprecated. Use PublicKey property instead.")]
		public SubjectPublicKeyInfo PublicKeyInfo
		{
			get { return this.infoData.publicKey.Export(); }
		}

		/// <summary>
		/// Gets the requested certificate subject.
		/// </summary>
		public DistinguishedName Subject
		{
			get { return this.subject; }
		}

		/// <summary>
		/// Gets the list of X509 alternative hostnames from certificate extensions.
		/// </summary>
		/// <returns>
		/// The list of alternative hostnames from <b>SubjectAlternativeNames</b> extension.
		/// Null reference if the certificate has no hostnames in extensions.
		/// </returns>
		public string[] GetAlternativeHostnames()
		{
			// A request decoded without the extensionRequest attribute has no extension
			// collection, so this is null rather than empty.
			if (certificateExtensions == null)
				return null;

			CertificateExtension ext = null;
			for (int i = 0; i < certificateExtensions.Count; i++)
			{
				// This OID is the X.509 subjectAltName extension; only the first such extension is
				// read.
				if (certificateExtensions[i].Oid.Value == "2.5.29.17")
				{
					ext = certificateExtensions[i];
					break;
				}
			}

			if (ext == null)
				return null;

			// does the entry contain something interesting?

			AttributeTypeCollection dc = new AttributeTypeCollection();
			BerDecoder.Decode(dc, ext.Value);
			ArrayList names = new ArrayList();
			foreach (string name in dc.ToStringArray(AttributeType.DnsName))
			{
				names.Add(name);
			}

			// Null, never an empty array, means no DNS names were found.
			if (names.Count == 0)
				return null;

			return (string[])names.ToArray(typeof(string));
		}

		/// <summary>
		/// Gets the request attributes (in the form of <see cref="CryptographicAttributeCollection"/>).
		/// </summary>
		public CryptographicAttributeCollection Attributes
		{
			get { return this.infoData.attributes; }
		}


		/// <summary>
		/// Gets the collection of certificate extensions.
		/// </summary>
		public CertificateExtensionCollection CertificateExtensions
		{
			get { return this.certificateExtensions; }
		}

		internal SignatureHashAlgorithm SignatureHashAlgorithm
		{
			get { return this.signatureAlgorithm.GetHashAlgorithmType(); }
		}

		/// <summary>
		/// Encodes the object.
		/// </summary>
		public byte[] Encode()
		{
			// Encoding before signing would write null info, algorithm and signature fields.
			if (this.signature == null)
				throw new InvalidOperationException("The request has not been signed yet.");

			return DerEncoder.Encode(this);
		}

		#region IAsn1Node methods

		void IAsn1Node.LoadHeader(Asn1Type nodeType, bool constructed, int context)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, nodeType, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type nodeType, bool constructed, int context)
		{
			// Context is the position of the element within the outer SEQUENCE: info, algorithm,
			// signature.
			switch (context)
			{
				case 0:
					this.info = new EncodedValue();
					return this.info;
				case 1:
					this.signatureAlgorithm = new AlgorithmIdentifier();
					return this.signatureAlgorithm;
				case 2:
					this.signature = new BIT_STRING();
					return this.signature;
				default:
					return null;
			}
		}

		void IAsn1Node.LoadContents(byte[] data, int offset, int length)
		{
		}

		void IAsn1Node.EndLoading()
		{
			// All three top-level elements are required; a shorter sequence is rejected here.
			if (this.info == null)
				throw new CryptographicException("Certificate request info not found in certification request.");
			if (this.signatureAlgorithm == null)
				throw new CryptographicException("Signature algorithm not found in certification request.");
			if (this.signature == null)
				throw new CryptographicException("Signature not found in certification request.");

			// now parse the request data

			this.infoData = new CertificationRequestInfoData();
			// The info bytes are kept as received in this.info for hashing and parsed separately
			// here.
			BerDecoder.Decode(this.infoData, this.info.Encoded);

			// Subject keeps the simplified form while Validate compares against the parsed,
			// unsimplified subject.
			this.subject = this.infoData.subject.Simplify();

			foreach (AttributeNode attribute in this.infoData.attributes)
			{
				// Only the PKCS#9 extensionRequest attribute supplies extensions; others stay in
				// Attributes only.
				if (attribute.ObjectIdentifier.Value != "1.2.840.113549.1.9.14")
					continue;

				if (attribute.Values.Count == 0)
					continue;

				byte[] extensionData = attribute.Values[0];
				// If the attribute repeats, the last one with a value wins; extensions from a
				// decoded request are locked read-only.
				this.certificateExtensions = new CertificateExtensionCollection(extensionData);
				this.certificateExtensions.LockProperties();
			}
		}

		void IAsn1Node.EncodeTo(DerEncoder writer)
		{
			writer.WriteSequence(new IAsn1Node[] { this.info, this.signatureAlgorithm, this.signature });
		}
		#endregion
	}
}
