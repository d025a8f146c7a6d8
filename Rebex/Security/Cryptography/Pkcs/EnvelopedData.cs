using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// CMS/PKCS#7 enveloped data (RFC 5652, 6.1): content encrypted with a random key (AES-256-CBC), the key
	/// encrypted for each recipient's RSA certificate (key transport, <see cref="KeyTransRecipientInfo"/>).
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class EnvelopedData : PkcsBase, IAsn1Node
	{
		private const string EnvelopedDataOid = "1.2.840.113549.1.7.3";

		private const string Aes256CbcOid = "2.16.840.1.101.3.4.1.42";

		[NonSerialized]
		private INTEGER _version;

		[NonSerialized]
		private RecipientInfoCollection _recipients;

		[NonSerialized]
		private EnvelopedDataStruct _encryptedContent;

		[NonSerialized]
		private ContentInfo _contentInfo;

		internal EnvelopedData()
		{
			Reset();
		}

		public EnvelopedData(ContentInfo contentInfo) : this()
		{
			if (contentInfo == null)
				throw new ArgumentNullException("contentInfo");
			_contentInfo = contentInfo;
		}

		internal ICertificateFinder CertificateFinder { get; set; }

		/// <summary>
		/// When set, a recipient whose key can't be found or used is skipped without an exception.
		/// </summary>
		internal bool Silent { get; set; }

		/// <summary>
		/// The plain content: the one given, or the decrypted one (null until <see cref="Decrypt"/>).
		/// </summary>
		public ContentInfo ContentInfo
		{
			get { return _contentInfo; }
		}

		public RecipientInfoCollection RecipientInfos
		{
			get { return _recipients; }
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
			_version = new INTEGER(0);
			_recipients = new RecipientInfoCollection(this);
			_encryptedContent = null;
			_contentInfo = null;
		}

		/// <summary>
		/// Encrypts the content with a new key and the key for each recipient.
		/// </summary>
		public void Encrypt()
		{
			if (_contentInfo == null)
				throw new CryptographicException("There is no content to encrypt.");
			if (_recipients.Count == 0)
				throw new CryptographicException("No recipient was specified.");
			byte[] key = CryptoHelper.GenerateRandomBytes(32);
			AlgorithmIdentifier algorithm = new AlgorithmIdentifier(new ObjectIdentifier(Aes256CbcOid), DerEncoder.Encode(new OCTET_STRING(CryptoHelper.GenerateRandomBytes(16))));
			byte[] encrypted = algorithm.GetEncryptionAlgorithm().Transform(key, _contentInfo.ToArray(), true);
			foreach (KeyTransRecipientInfo recipient in _recipients)
				recipient.EncryptKey(key);
			_encryptedContent = new EnvelopedDataStruct(new ContentInfo(_contentInfo.ContentType, encrypted), algorithm);
		}

		/// <summary>
		/// Decrypts the content with the key of the first recipient whose certificate, with its private key,
		/// is in the store (may be null) or found by the finder.
		/// </summary>
		public void Decrypt(CertificateStore store)
		{
			if (_encryptedContent == null || _encryptedContent.GetEncryptedContentNode() == null)
				throw new CryptographicException("There is no encrypted content.");
			foreach (RecipientInfo recipient in _recipients)
			{
				recipient.FindCertificate(store, CertificateFinder);
				if (!recipient.HasPrivateKey(true))
					continue;
				byte[] key = recipient.DecryptKey(Silent);
				if (key == null)
					continue;
				byte[] content = _encryptedContent.GetEncryptionAlgorithm().Transform(key, _encryptedContent.GetEncryptedContentNode().GetData(), false);
				_contentInfo = new ContentInfo(_encryptedContent.ContentType.Oid, content);
				return;
			}
			throw new CryptographicException("No recipient's private key is available.");
		}

		public byte[] Encode()
		{
			if (_encryptedContent == null)
				throw new CryptographicException("The content has not been encrypted yet.");
			return DerEncoder.Encode(new ContentInfoNode(this, new ObjectIdentifier(EnvelopedDataOid)));
		}

		public void Save(Stream output)
		{
			if (output == null)
				throw new ArgumentNullException("output");
			byte[] data = Encode();
			output.Write(data, 0, data.Length);
		}

		internal override void SaveState(SafeSerializer serializer)
		{
			if (_encryptedContent != null)
				serializer.SetValue("data", Encode());
		}

		internal override void RestoreState(SafeSerializer serializer)
		{
			Reset();
			byte[] data = (byte[])serializer.GetValue("data", typeof(byte[]));
			if (data != null)
				BerDecoder.Decode(new ContentInfoNode(this, new ObjectIdentifier(EnvelopedDataOid)), data);
		}

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, isConstructed);
		}

		/// <summary>
		/// version, [0] originator info (not read), recipient infos, encrypted content info, [1] unprotected
		/// attributes (not read).
		/// </summary>
		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			switch (index)
			{
				case 0:
					_version = new INTEGER();
					return _version;
				case 1:
					return _recipients;
				case 2:
					_encryptedContent = new EnvelopedDataStruct();
					return _encryptedContent;
			}
			return null;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (_encryptedContent == null)
				throw new CryptographicException("Enveloped data does not contain encrypted content info.");
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			encoder.WriteSequence(new IAsn1Node[] { _version, _recipients, _encryptedContent });
		}
	}

	/// <summary>
	/// The recipients of an <see cref="EnvelopedData"/> (SET OF RecipientInfo; the key transport ones are read).
	/// </summary>
	[ComVisible(false)]
	public class RecipientInfoCollection : CryptographicCollection, IAsn1Node
	{
		private readonly EnvelopedData _owner;

		internal RecipientInfoCollection(EnvelopedData owner) : base(Asn1Type.Set)
		{
			_owner = owner;
		}

		public RecipientInfo this[int index]
		{
			get { return (RecipientInfo)base[index]; }
		}

		public void Add(KeyTransRecipientInfo recipient)
		{
			if (recipient == null)
				throw new ArgumentNullException("recipient");
			recipient.SetMessage(_owner);
			AddItem(recipient);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			// the tagged kinds (key agreement, KEK, password, other) are skipped: only key transport is read
			if (index >= 0x10000)
				return null;
			KeyTransRecipientInfo recipient = new KeyTransRecipientInfo();
			recipient.SetMessage(_owner);
			AddItem(recipient);
			return recipient;
		}
	}

	/// <summary>
	/// A key transport recipient (RFC 5652, 6.2.1): the content-encryption key encrypted with the
	/// recipient certificate's RSA key.
	/// </summary>
	[ComVisible(false)]
	public class KeyTransRecipientInfo : RecipientInfo, IAsn1Node
	{
		private const string RsaEncryptionOid = "1.2.840.113549.1.1.1";

		private INTEGER _version;
		private UniqueIdentifier _issuerAndSerialNumber;
		private OCTET_STRING _subjectKeyIdentifier;
		private SubjectIdentifier _recipientIdentifier;
		private AlgorithmIdentifier _keyEncryptionAlgorithm;
		private OCTET_STRING _encryptedKey;
		private Certificate _certificate;
		private CertificateChain _chain;

		internal KeyTransRecipientInfo()
		{
		}

		public KeyTransRecipientInfo(Certificate certificate)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");
			if (certificate.KeyAlgorithm != KeyAlgorithm.RSA)
				throw new CryptographicException("Only RSA certificates can receive an encrypted key.");
			_certificate = certificate;
			_version = new INTEGER(0);
			_issuerAndSerialNumber = new UniqueIdentifier(certificate.GetIssuer(), certificate.GetSerialNumber());
			_recipientIdentifier = new SubjectIdentifier(_issuerAndSerialNumber);
			_keyEncryptionAlgorithm = new AlgorithmIdentifier(new ObjectIdentifier(RsaEncryptionOid), DerEncoder.Encode(new NULL()));
		}

		public override SubjectIdentifier RecipientIdentifier
		{
			get { return _recipientIdentifier; }
		}

		public override AlgorithmIdentifier KeyEncryptionAlgorithm
		{
			get { return _keyEncryptionAlgorithm; }
		}

		public override byte[] EncryptedKey
		{
			get { return _encryptedKey == null ? null : _encryptedKey.Contents; }
		}

		public override Certificate Certificate
		{
			get { return _certificate; }
		}

		public override CertificateChain CertificateChain
		{
			get { return _chain; }
		}

		internal void EncryptKey(byte[] key)
		{
			_encryptedKey = new OCTET_STRING(_certificate.Encrypt(key));
		}

		/// <summary>
		/// Finds the recipient's certificate: in the store, else through the finder.
		/// </summary>
		internal override void FindCertificate(CertificateStore store, ICertificateFinder finder)
		{
			if (_certificate != null)
				return;
			if (store != null)
			{
				Certificate[] found = store.FindCertificates(_recipientIdentifier);
				if (found.Length > 0)
				{
					_certificate = found[0];
					return;
				}
			}
			if (finder != null)
			{
				_chain = finder.Find(_recipientIdentifier, store);
				if (_chain != null)
					_certificate = _chain.LeafCertificate;
			}
		}

		/// <summary>
		/// The decrypted content-encryption key; when silent, null instead of an exception.
		/// </summary>
		internal override byte[] DecryptKey(bool silent)
		{
			try
			{
				if (_keyEncryptionAlgorithm.Oid.Value != RsaEncryptionOid)
					throw new CryptographicException("Unsupported key encryption algorithm.");
				if (!HasPrivateKey(false))
					throw new CryptographicException("The recipient's private key is not available.");
				return _certificate.Decrypt(_encryptedKey.Contents);
			}
			catch (CryptographicException)
			{
				if (silent)
					return null;
				throw;
			}
		}

		/// <summary>
		/// Whether the recipient's certificate with its private key is at hand; when not silent, a missing
		/// certificate throws.
		/// </summary>
		internal override bool HasPrivateKey(bool silent)
		{
			if (_certificate == null)
			{
				if (silent)
					return false;
				throw new CryptographicException("The recipient's certificate was not found.");
			}
			return _certificate.HasPrivateKey;
		}

		/// <summary>
		/// Whether the key has been encrypted for this recipient.
		/// </summary>
		internal override bool IsKeyEncrypted
		{
			get { return _encryptedKey != null; }
		}

		/// <summary>
		/// The CMS version: 0 for an issuer and serial number, 2 for a subject key identifier.
		/// </summary>
		internal override int CmsVersion
		{
			get { return _issuerAndSerialNumber != null ? 0 : 2; }
		}

		internal override RecipientInfo Copy()
		{
			KeyTransRecipientInfo copy = new KeyTransRecipientInfo();
			copy._version = _version;
			copy._issuerAndSerialNumber = _issuerAndSerialNumber;
			copy._subjectKeyIdentifier = _subjectKeyIdentifier;
			copy._recipientIdentifier = _recipientIdentifier;
			copy._keyEncryptionAlgorithm = _keyEncryptionAlgorithm;
			copy._encryptedKey = _encryptedKey;
			copy._certificate = _certificate;
			copy._chain = _chain;
			return copy;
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
				case 0x10000:
					_subjectKeyIdentifier = new OCTET_STRING();
					return new ImplicitTaggedNode(_subjectKeyIdentifier, 0, Asn1Type.OctetString);
			}
			if (_issuerAndSerialNumber == null && _subjectKeyIdentifier == null)
			{
				_issuerAndSerialNumber = new UniqueIdentifier();
				return _issuerAndSerialNumber;
			}
			if (_keyEncryptionAlgorithm == null)
			{
				_keyEncryptionAlgorithm = new AlgorithmIdentifier();
				return _keyEncryptionAlgorithm;
			}
			if (_encryptedKey == null)
			{
				_encryptedKey = new OCTET_STRING();
				return _encryptedKey;
			}
			return null;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (_keyEncryptionAlgorithm == null || _encryptedKey == null)
				throw new CryptographicException("Invalid key transport recipient info.");
			_recipientIdentifier = _issuerAndSerialNumber != null
				? new SubjectIdentifier(_issuerAndSerialNumber)
				: new SubjectIdentifier(_subjectKeyIdentifier);
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			if (_encryptedKey == null)
				throw new CryptographicException("The key has not been encrypted for the recipient yet.");
			encoder.WriteSequence(new IAsn1Node[]
			{
				new INTEGER(CmsVersion),
				_issuerAndSerialNumber != null ? _issuerAndSerialNumber : new ImplicitTaggedNode(_subjectKeyIdentifier, 0, Asn1Type.OctetString),
				_keyEncryptionAlgorithm,
				_encryptedKey
			});
		}
	}
}
