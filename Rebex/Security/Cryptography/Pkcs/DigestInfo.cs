/*
 * Holds a PKCS #1 DigestInfo, which pairs a digest algorithm identifier with the hash bytes. It is
 * built either directly from an OID and a hash, or by BER decoding through the IAsn1Node
 * callbacks. In decoding, the header must be a SEQUENCE, child 0 becomes the algorithm and child 1
 * the digest, and EndLoading rejects a sequence lacking either. EncodeTo writes both back as a DER
 * SEQUENCE.
 */
using System;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	// RFC 3447,  Public-Key Cryptography Standards (PKCS) #1  RSA Schemes Version 2.1
	// http://www.ietf.org/rfc/rfc3447.txt
	internal class DigestInfo : IAsn1Node
	{
		//	DigestInfo ::= SEQUENCE {
		//    digestAlgorithm DigestAlgorithm,
		//    digest DigestValue
		//  }

		private AlgorithmIdentifier digestAlgorithm;
		private OCTET_STRING digest;

		public DigestInfo()
		{
		}

		public DigestInfo(ObjectIdentifier algorithm, byte[] hash)
		{
			// The algorithm parameters are a DER-encoded NULL rather than being left absent.
			this.digestAlgorithm = new AlgorithmIdentifier(algorithm, DerEncoder.Encode(new NULL()));
			this.digest = new OCTET_STRING(hash, false);
		}

		public ObjectIdentifier DigestAlgorithm
		{
			get
			{
				return this.digestAlgorithm.Oid;
			}
		}

		public byte[] Digest
		{
			get
			{
				return this.digest.Contents;
			}
		}

		#region IAsn1Serializable Members

		void IAsn1Node.LoadHeader(Asn1Type type, bool constructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, type, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int index)
		{
			switch (index)
			{
				case 0: this.digestAlgorithm = new AlgorithmIdentifier(); return this.digestAlgorithm;
				case 1: this.digest = new OCTET_STRING(); return this.digest;

				// Children past the second get no node object here.
				default: return null;
			}
		}

		void IAsn1Node.LoadContents(byte[] buf, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			// This is reached when the decoded sequence had fewer than two elements.
			if (this.digestAlgorithm == null)
			{
				throw new CryptographicException("Digest algorithm not found in DigestInfo.");
			}
			if (this.digest == null)
			{
				throw new CryptographicException("Digest not found in DigestInfo.");
			}
		}

		public void EncodeTo(DerEncoder writer)
		{
			writer.WriteSequence(new IAsn1Node[] { this.digestAlgorithm, this.digest });
		}

		#endregion
	}
}
