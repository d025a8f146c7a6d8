/*
 * Maps an ASN.1 SEQUENCE of a version INTEGER, a serial OCTET STRING, an optional explicitly
 * tagged [0] hash-algorithm OID and an optional explicitly tagged [1] public-key OCTET STRING. The
 * same fields serve both directions: BerDecoder fills them through GetChild, and DerEncoder writes
 * them back through EncodeTo.
 */
using System.Collections.Generic;

using Rebex.Security.Cryptography.Pkcs;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	class SerialKeyNode : IAsn1Node
	{
		private readonly INTEGER version;
		private readonly OCTET_STRING serialNumber;
		private OBJECT_IDENTIFIER algorithmOID;
		private OCTET_STRING publicKey;

		/// <summary>
		/// Used for decoding. The decoder fills version and serialNumber in place. algorithmOID and
		/// publicKey stay null unless their tagged elements are present.
		/// </summary>
		public SerialKeyNode()
		{
			this.version = new INTEGER();
			this.serialNumber = new OCTET_STRING();
		}

		public SerialKeyNode(byte[] serial, byte[] key, ObjectIdentifier mdAlgorithmOID)
			: this(new OCTET_STRING(serial), new OCTET_STRING(key), mdAlgorithmOID)
		{
		}

		public SerialKeyNode(OCTET_STRING serialNumber, OCTET_STRING publicKey, ObjectIdentifier mdAlgorithmOid)
		{
			// Nodes built from values always carry version 1, whatever version a decoded node
			// held.
			this.version = new INTEGER(1);
			this.serialNumber = serialNumber;
			if (mdAlgorithmOid != null)
			{
				this.algorithmOID = new OBJECT_IDENTIFIER(mdAlgorithmOid);
			}
			if (publicKey != null)
			{
				this.publicKey = publicKey;
			}
		}

		public OCTET_STRING SerialNumber
		{
			get { return serialNumber; }
		}

		public OBJECT_IDENTIFIER HashingAlgorithmOID
		{
			get { return algorithmOID; }
		}

		public OCTET_STRING PublicKey
		{
			get { return publicKey; }
		}

		void IAsn1Node.LoadHeader(Asn1Type nodeType, bool constructed, int context)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, nodeType, constructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type nodeType, bool constructed, int context)
		{
			switch (context)
			{
				case 0:
					return this.version;
				case 1:
					return this.serialNumber;
				// Contexts 65536 and 65537 are answered with explicit tag 0 and 1 wrappers, the
				// same tags EncodeTo writes. A field is created only when its element actually
				// appears.
				case 65536:
					this.algorithmOID = new OBJECT_IDENTIFIER();
					return new ExplicitTaggedNode(this.algorithmOID, 0);
				case 65537:
					this.publicKey = new OCTET_STRING();
					return new ExplicitTaggedNode(this.publicKey, 1);
				default:
					return null;
			}
		}

		void IAsn1Node.LoadContents(byte[] data, int offset, int length)
		{
		}

		void IAsn1Node.EndLoading()
		{
		}

		void IAsn1Node.EncodeTo(DerEncoder writer)
		{
			List<IAsn1Node> nodes = new List<IAsn1Node>();

			nodes.Add(this.version);
			nodes.Add(this.serialNumber);

			// Null optional fields are left out, so a node with neither encodes only version and
			// serial.
			if (this.algorithmOID != null)
			{
				nodes.Add(new ExplicitTaggedNode(this.algorithmOID, 0));
			}
			if (this.publicKey != null)
			{
				nodes.Add(new ExplicitTaggedNode(this.publicKey, 1));
			}
			writer.WriteSequence(nodes.ToArray());
		}
	}
}
