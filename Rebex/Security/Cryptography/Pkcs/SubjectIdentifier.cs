using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Identifies the certificate of a signer or recipient (RFC 5652 SignerIdentifier,
	/// RecipientIdentifier): by issuer and serial number or by subject key identifier.
	/// </summary>
	[ComVisible(false)]
	public class SubjectIdentifier
	{
		private readonly SubjectIdentifierType _type;
		private readonly byte[] _subjectKeyIdentifier;
		private DistinguishedName _issuer;
		private byte[] _serialNumber;
		private readonly OriginatorPublicKey _originatorKey;

		internal SubjectIdentifier(SubjectIdentifierType type)
		{
			_type = type;
		}

		internal SubjectIdentifier(OCTET_STRING subjectKeyIdentifier)
		{
			if (subjectKeyIdentifier == null)
				throw new ArgumentNullException("subjectKeyIdentifier");
			_type = SubjectIdentifierType.SubjectKeyIdentifier;
			_subjectKeyIdentifier = subjectKeyIdentifier.Contents;
		}

		internal SubjectIdentifier(UniqueIdentifier issuerAndSerialNumber)
		{
			_type = SubjectIdentifierType.IssuerAndSerialNumber;
			_issuer = issuerAndSerialNumber.Issuer;
			_serialNumber = issuerAndSerialNumber.SerialNumber;
		}

		internal SubjectIdentifier(OriginatorPublicKey originatorKey)
		{
			_type = SubjectIdentifierType.PublicKey;
			_originatorKey = originatorKey;
		}

		public SubjectIdentifierType Type
		{
			get { return _type; }
		}

		public byte[] SubjectKeyIdentifier
		{
			get { return _subjectKeyIdentifier; }
		}

		public DistinguishedName Issuer
		{
			get { return _issuer; }
		}

		/// <summary>
		/// The serial number as the INTEGER contents (big-endian two's complement).
		/// </summary>
		public byte[] SerialNumber
		{
			get { return _serialNumber; }
		}

		/// <summary>
		/// The IssuerAndSerialNumber node (RFC 5652 10.2.4) that reads into and writes this identifier.
		/// </summary>
		internal IAsn1Node CreateIssuerAndSerialNumberNode()
		{
			return new IssuerAndSerialNumber(this);
		}

		private class IssuerAndSerialNumber : IAsn1Node
		{
			private readonly SubjectIdentifier _owner;
			private EncodedValue _issuer;
			private INTEGER _serialNumber;

			public IssuerAndSerialNumber(SubjectIdentifier owner)
			{
				_owner = owner;
			}

			void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int length)
			{
				BerDecoder.CheckType(Asn1Type.Sequence, type, isConstructed);
			}

			IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
			{
				switch (index)
				{
					case 0:
						_issuer = new EncodedValue();
						return _issuer;
					case 1:
						_serialNumber = new INTEGER();
						return _serialNumber;
				}
				return null;
			}

			void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
			{
			}

			void IAsn1Node.EndLoading()
			{
				if (_issuer == null || _serialNumber == null)
					throw new CryptographicException("Invalid issuer and serial number.");
				_owner._issuer = new DistinguishedName(_issuer.Encoded);
				_owner._serialNumber = _serialNumber.Contents;
			}

			void IAsn1Node.EncodeTo(DerEncoder encoder)
			{
				encoder.WriteSequence(new IAsn1Node[] { new EncodedValue(_owner._issuer.ToArray()), new INTEGER(_owner._serialNumber) });
			}
		}
	}
}
