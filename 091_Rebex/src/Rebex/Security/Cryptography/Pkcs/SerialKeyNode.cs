using System.Collections.Generic;

using Rebex.Security.Cryptography.Pkcs;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	class SerialKeyNode : DerNode
	{
		private readonly BO version;
		private readonly WA serialNumber;
		private YR algorithmOID;
		private OctetString publicKey;

		public SerialKeyNode()
		{
			this.version = new BO();
			this.serialNumber = new WA();
		}

		public SerialKeyNode(byte[] serial, byte[] key, ObjectIdentifier mdAlgorithmOID)
			: this(new WA(serial), new OctetString(key, 0), mdAlgorithmOID)
		{
		}

		public SerialKeyNode(WA serialNumber, OctetString publicKey, ObjectIdentifier mdAlgorithmOid)
		{
			// Nodes built for encoding always carry version 1.
			this.version = new BO(1);
			this.serialNumber = serialNumber;
			if (mdAlgorithmOid != null)
			{
				this.algorithmOID = new YR(mdAlgorithmOid);
			}
			if (publicKey != null)
			{
				this.publicKey = publicKey;
			}
		}

		public WA SerialNumber
		{
			get { return serialNumber; }
		}

		public YR HashingAlgorithmOID
		{
			get { return algorithmOID; }
		}

		public OctetString PublicKey
		{
			get { return publicKey; }
		}

		void DerNode.BeginSequence(Asn1Type nodeType, bool constructed, int context)
		{
			Decoder.ExpectSequence(Asn1Type.Sequence, nodeType, constructed);
		}

		DerNode DerNode.GetSchemaChild(Asn1Type nodeType, bool constructed, int context)
		{
			switch (context)
			{
				case 0:
					return this.version;
				case 1:
					return this.serialNumber;
				// The optional [0] and [1] fields are created only when present, so their
				// properties stay null otherwise.
				case 65536:
					this.algorithmOID = new YR();
					return new CollNode(this.algorithmOID, 0);
				case 65537:
					this.publicKey = new OctetString();
					return new CollNode(this.publicKey, 1);
				default:
					return null;
			}
		}

		void DerNode.Value(byte[] data, int offset, int length)
		{
		}

		void DerNode.EndSequence()
		{
		}

		public void EncodeTo(AsnWriter writer)
		{
			List<DerNode> nodes = new List<DerNode>();

			nodes.Add(this.version);
			nodes.Add(this.serialNumber);

			// Optional fields are written only when set, in the same [0], [1] order the decoder
			// expects.
			if (this.algorithmOID != null)
			{
				nodes.Add(new CollNode(this.algorithmOID, 0));
			}
			if (this.publicKey != null)
			{
				nodes.Add(new CollNode(this.publicKey, 1));
			}
			writer.WriteItems(nodes.ToArray());
		}
	}
}
