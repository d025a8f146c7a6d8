using System;


using Rebex.Security.Cryptography.Pkcs;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Distinguished name node.
	/// </summary>
	class TrDistinguishedName : EO
	{
		private DistinguishedName name;

		/// <summary>
		/// Creates the name structure.
		/// </summary>
		public TrDistinguishedName()
		{
		}

		/// <summary>
		/// Creates the name structure with given <see cref="DistinguishedName"/>.
		/// </summary>
		public TrDistinguishedName(DistinguishedName name)
			: base(name.ToArray())
		{
			// The name object is stored alongside its encoded bytes, which the base node keeps.
			this.name = name;
		}

		/// <summary>
		/// Gets the instance of <see cref="DistinguishedName"/> class represented by this node.
		/// </summary>
		public DistinguishedName DistinguishedName
		{
			get { return this.name; }
		}

		/// <summary>
		/// Normalize data after decoding
		/// </summary>
		public override void EndSequence()
		{
			base.EndSequence();
			// After decoding, the name is rebuilt from the raw encoded bytes of this node.
			this.name = new DistinguishedName(Data);
		}
	}

	#region CryptographicCollection/CryptographicCollectionNode

	/// <summary>
	/// Sequence of attribute sets.
	/// </summary>
	class AttributeSetSequence : CryptographicCollection, DerNode
	{
		internal AttributeSetSequence() : base(Asn1Type.Sequence)
		{
		}

		DerNode DerNode.GetSchemaChild(Asn1Type nodeType, bool constructed, int context)
		{
			// Every child is taken as an attribute set regardless of tag, and kept in decode
			// order.
			DerNode node = new AttributeSet();
			this.AddItem(node);
			return node;
		}

		/// <summary>
		/// Gets the attribute set at a specified index.
		/// </summary>
		/// <param name="index"></param>
		/// <returns>The <see cref="AttributeSet"/> at a specified index.</returns>
		public new AttributeSet this[int index]
		{
			get { return (AttributeSet)base[index]; }
		}
	}

	/// <summary>
	/// Used for decoding ASN.1 attribute set
	/// </summary>
	class AttributeSet : CryptographicCollection, DerNode
	{
		internal AttributeSet() : base(Asn1Type.Set)
		{
		}

		DerNode DerNode.GetSchemaChild(Asn1Type nodeType, bool constructed, int context)
		{
			// Every child is taken as an attribute regardless of tag.
			DerNode node = new AttributeNode();
			this.AddItem(node);
			return node;
		}

		/// <summary>
		/// Gets the node at the specified index.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <returns></returns>
		public new AttributeNode this[int index]
		{
			get { return (AttributeNode)base[index]; }
		}
	}

	class AttributeNode : DerNode
	{
		private readonly YR objectIdentifier;
		/// <summary>
		/// The attribute values are kept as raw encoded bytes, not parsed.
		/// </summary>
		private readonly EO values;

		public AttributeNode()
		{
			this.objectIdentifier = new YR();
			this.values = new EO();
		}

		public AttributeNode(ObjectIdentifier oid, DerNode item)
		{
			this.objectIdentifier = new YR(oid);
			this.values = new EO(AsnWriter.Encode(item));
		}

		public ObjectIdentifier ObjectIdentifier
		{
			get { return this.objectIdentifier.XV; }
		}

		public byte[] Value
		{
			get { return this.values.Data; }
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
					return this.objectIdentifier;
				case 1:
					return this.values;
			}
			return null;
		}

		void DerNode.Value(byte[] data, int offset, int length)
		{
		}

		void DerNode.EndSequence()
		{
		}

		void DerNode.EncodeTo(AsnWriter writer)
		{
			writer.WriteItems(this.objectIdentifier, this.values);
		}
	}
	#endregion

}
