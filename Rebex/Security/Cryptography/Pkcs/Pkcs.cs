using System;
using System.Runtime.InteropServices;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	#region Asn1Type
	/// <summary>
	/// Positive values equal the ASN.1 universal tag numbers, so they fit in the low five bits of a
	/// DER identifier byte. For example, Sequence 16 with the constructed bit 0x20 gives 0x30.
	/// Declaration order is not numeric order, because Utf8String (12) is listed last.
	/// </summary>
	internal enum Asn1Type
	{
		/// <summary>
		/// Negative values are not tag numbers. Keeping them below zero stops them from colliding
		/// with any universal tag from 0 to 30.
		/// </summary>
		AnyString = -4,
		AnyTime = -3,
		Unknown = -2,
		Tagged = -1,
		/// <summary>
		/// From here on each value must stay equal to its universal tag number. Changing one would
		/// change the tag written or matched for that type.
		/// </summary>
		Boolean = 1,
		// DER_BOOL
		Integer = 2,
		// DER_INT
		BitString = 3,
		// DER_BIT_STR
		OctetString = 4,
		// DER_OCT_STR
		Null = 5,
		// DER_NULL
		Oid = 6,
		// DER_ID
		Enumerated = 10,
		// DER_ENUM
		Sequence = 16,
		// DER_SEQUENCE
		Set = 17,
		// DER_SET
		PrintableString = 19,
		// DER_PRINTABLE_STRING
		T61String = 20,
		// DER_T61_STRING
		IA5String = 22,
		// DER_IA5_STRING
		UtcTime = 23,
		// DER_UTC_TIME
		GeneralizedTime = 24,
		// DER_GENERALIZED_TIME
		GraphicString = 25,
		// DER_GRAPHIC_STRING
		VisibleString = 26,
		// DER_VISIBLE_STRING
		GeneralString = 27,
		// DER_GENERAL_STRING
		UniversalString = 28,
		// DER_UNIVERSAL_STRING
		BmpString = 30,
		// DER_BMP_STRING
		Utf8String = 12	// DER_UTF8_STRING
	}

	#endregion

	#region CertificateIncludeOption
	/// <summary>
	/// Specifies how much of an X.509 certificate chain should be included in an enveloped PKCS#7 or PKCS#10 signed message.
	/// </summary>
	[ComVisible(false)]
	public enum CertificateIncludeOption
	{
		// Summary:
		//     The existing value is left unchanged.
		LeaveExisting = -1,
		//
		// Summary:
		//     No certificates are included in the message.
		None = 0,
		//
		// Summary:
		//     All certificates except the root certificate are included in the message.
		ExcludeRoot = 1,
		//
		// Summary:
		//     Only the message signer's certificate is included in the message.
		EndCertificateOnly = 2,
		//
		// Summary:
		//     The certificate chain is included in the signed message.
		WholeChain = 3,
	}
	#endregion

	#region CertificateRevocationListStatus
	/// <summary>
	/// Denotes a status of checking certificate revocation.
	/// </summary>
	[ComVisible(false), Flags]
	public enum CertificateRevocationListStatus : long
	{
		// Summary:
		//     The revocation list is valid.
		Valid = 0x0L,
		//
		// Summary:
		//     The revocation list is not valid at the given time.
		TimeNotValid = 0x1L,
		//
		// Summary:
		//     The issuer of the revocation list does not match the certificate list and cannot be used to determine the validity of
		//     the certificate.
		IssuerMismatch = 0x2L,
		//
		// Summary:
		//     The certificate list contains critical extensions, which cannot be processed.
		UnknownCriticalExtension = 0x4L,
		//
		// Summary:
		//     The time of the next update field for the certificate list has expired.
		WrongCrlUpdateTime = 0x8L,
		//
		// Summary:
		//     The certificate list cannot be used to check certificate chain revocation because it is only used for a specific purpose.
		WrongIssuerUsage = 0x10L,
		//
		// Summary:
		//     The signature of the certificate revocation list is not valid.
		SignatureNotValid = 0x20L,
		//
		// Summary:
		//     The certificate list has a bad content format and the system is unable to read it, or a required value is missing.
		Malformed = 0x40L,
	}
	#endregion

	#region KeyUsageBits
	/// <summary>
	/// Bits are laid out as the X.509 KeyUsage bit string read byte by byte, with the first content
	/// byte as the low byte and the second byte as the high byte. A first byte of 0xA0 reads as
	/// DigitalSignature | KeyEncipherment = 160.
	/// </summary>
	[Flags]
	internal enum KeyUsageBits
	{
		/// <summary>
		/// Bit 0 of the bit string is the most significant bit of its first byte, hence 0x80.
		/// </summary>
		DigitalSignature = 128,
		NonRepudiation = 64,
		KeyEncipherment = 32,
		DataEncipherment = 16,
		KeyAgreement = 8,
		KeyCertSign = 4,
		CrlSign = 2,
		/// <summary>
		/// Bit 7 is the last bit of the first byte, hence 0x01.
		/// </summary>
		EncipherOnly = 1,
		/// <summary>
		/// Bit 8 is the top bit of the second byte, hence 0x8000. This is the only usage that needs
		/// the second byte.
		/// </summary>
		DecipherOnly = 32768,
	}
	#endregion

	#region ICertificateFinder
	/// <summary>
	/// Represents a method for locating a certificate that corresponds to a given identification.
	/// </summary>
	[ComVisible(false)]
	public interface ICertificateFinder
	{
		// Summary:
		//     Locates a X509 certification based on a given identification.
		//
		Rebex.Security.Certificates.CertificateChain Find(SubjectIdentifier subjectIdentifier, Rebex.Security.Certificates.CertificateStore additionalStore);
	}
	#endregion

	#region PrivateKeyFormat
	/// <summary>
	/// Specifies a private key format. Used in <see cref="T:Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo" />.
	/// </summary>
	[ComVisible(false)]
	public enum PrivateKeyFormat
	{
		// Summary:
		//     Specifies Base64 encoded PKCS #8 private key with PEM encapsulation. 
		Base64Pkcs8,
		//
		// Summary:
		//     Specifies PuTTY SSH private key.
		Putty,
		//
		// Summary:
		//     Specifies openSSH ASN.1 private key.
		OpenSsh,
		//
		// Summary:
		//     Specifies PKCS #8 private key.
		RawPkcs8,
		//
		// Summary:
		//     Specifies current openSSH private key.
		NewOpenSsh
	}
	#endregion

	#region Pkcs10AttrType
	/// <summary>
	/// Names the PKCS#9 attributes a PKCS#10 request may carry. Values 3 to 5 are unused, so do not
	/// treat the members as contiguous.
	/// </summary>
	internal enum Pkcs10AttributeType
	{
		ChallengePassword = 1,
		ExtensionRequest = 2,
		UnstructuredName = 6,
	}
	#endregion

	#region RevocationCheckStatus
	/// <summary>
	/// Denotes a status of certificate revocation check.
	/// </summary>
	[ComVisible(false)]
	public enum RevocationCheckStatus
	{
		// Summary:
		//     Issuer name mismatch.
		IssuerMismatch = 1,
		//
		// Summary:
		//     The certificate is not suitable for revocation check.
		NotSuitable = 2,
		//
		// Summary:
		//     The certificate was not revoked.
		NotRevoked = 3,
		//
		// Summary:
		//     The certificate was revoked.
		Revoked = 4,
	}
	#endregion

	#region RevocationReason
	/// <summary>
	/// Denotes a revocation reason of certificate revocation.
	/// </summary>
	[ComVisible(false)]
	public enum RevocationReason
	{
		// Summary:
		//     No reason given.
		Unspecified = 0,
		//
		// Summary:
		//     An end-entity certificate was revoked because the private keys were compromised.
		KeyCompromise = 1,
		//
		// Summary:
		//     A CA certificate has been revoked because the private signing key was compromised.
		CACompromise = 2,
		//
		// Summary:
		//     An end-entity certificate was no longer authorized.
		AffiliationChanged = 3,
		//
		// Summary:
		//     The end-entity certificate was revoked because it has been replaced by a new certificate.
		Superseded = 4,
		//
		// Summary:
		//     The end-entity certificate was revoked for unspecified maintenance or operational reasons.
		CessationOfOperation = 5,
		//
		// Summary:
		//     The end-entity certificate was put on hold and can be reinstated later.
		CertificateHold = 6,
		//
		// Summary:
		//     The certificate was removed from the revocation list.
		RemoveFromCrl = 8
	}
	#endregion

	#region SignatureValidationStatus
	/// <summary>
	/// Denotes a status of signature validation.
	/// </summary>
	[ComVisible(false), Flags()]
	public enum SignatureValidationStatus : long
	{
		// Summary:
		//     The certificate is not valid.
		CertificateNotValid = 0x1,
		//
		// Summary:
		//     The signer certificate or issuer certificate is not available.
		CertificateNotAvailable = 0x2,
		//
		// Summary:
		//     The specified digest algorithm is not supported.
		UnsupportedDigestAlgorithm = 0x4,
		//
		// Summary:
		//     The signature algorithm is not supported.
		UnsupportedSignatureAlgorithm = 0x8,
		//
		// Summary:
		//     The signature validation failed.
		InvalidSignature = 0x10,
		//
		// Summary:
		//     The signing certificate does not contain necessary key usage bits.
		InvalidKeyUsage = 0x20,
		//
		// Summary:
		//     The content type does not match.
		ContentTypeMismatch = 0x40
	}
	#endregion

	#region SubjectIdentifierType
	/// <summary>
	/// Determines the origin of recipient key material.
	/// </summary>
	[ComVisible(false)]
	public enum SubjectIdentifierType
	{
		// Summary:
		//     The type of origin is not known.
		Unknown = 0,
		//
		// Summary:
		//     Key identification is based on a key issuer and serial number.
		IssuerAndSerialNumber = 1,
		//
		// Summary:
		//     Key identification is based on a X509 extension that provides the unique identifier for the certificate public key.
		SubjectKeyIdentifier = 2,
		//
		// Summary:
		//     Key identification is based on a public key.
		PublicKey = 4
	}
	#endregion

	#region SignatureOption
	/// <summary>
	/// Provides flags identifying PKCS#7 signature options.
	/// </summary>
	/// <remarks>
	/// Flags can be combined by using the binary inclusive OR operator.
	/// </remarks>
	[ComVisible(false), Flags()]
	public enum SignatureOptions : long
	{
		// Summary:
		//     Do not include signed attributes in a PKCS #7-signed message.
		DisableSignedAttributes = 0x1,
		//
		// Summary:
		//     Do not include a Microsoft certificate chain sequence and the certificate template extension.
		DisableMicrosoftExtensions = 0x2,
		//
		// Summary:
		//     Do not include the SMIME capabilities attribute in the enveloped signed CMS/PKCS #7 message.
		DisableSMimeCapabilities = 0x4,
		//
		// Summary:
		//     A flag that specifies the system should not check for certificate usage validation.
		SkipCertificateUsageCheck = 0x8
	}
	#endregion

	#region IAsn1Writer
	/// <summary>
	/// Writes ASN.1 elements as tag, length and content.
	/// </summary>
	internal interface IAsn1Writer
	{
		/// <summary>
		/// With the constructed flag set, the DER identifier gets bit 0x20. Under DER a length
		/// below 128 takes one byte; 200 takes two (0x81 0xC8).
		/// </summary>
		void WriteTag(Asn1Type type, bool constructed, int length);

		/// <summary>
		/// Returns a writer for the content of the nested element; End is called on that writer to
		/// finish the element.
		/// </summary>
		IAsn1Writer BeginNested(Asn1Type type, bool constructed, int length);

		void WriteBytes(byte[] buffer, int offset, int count);

		void End();

		void WriteObject(DerEncoder value);
	}
	#endregion
}
