using System;


using Rebex.Security.Cryptography.Pkcs;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Distinguished name node.
	/// </summary>
	class TrDistinguishedName : EncodedValue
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
			get
			{
				// After decoding, the name is rebuilt from the raw encoded bytes of this node.
				if (this.name == null && Encoded != null)
					this.name = new DistinguishedName(Encoded);
				return this.name;
			}
		}
	}

	#region CryptographicCollection/CryptographicCollectionNode

	/// <summary>
	/// Sequence of attribute sets.
	/// </summary>
	class AttributeSetSequence : CryptographicCollection, IAsn1Node
	{
		internal AttributeSetSequence() : base(Asn1Type.Sequence)
		{
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type nodeType, bool constructed, int context)
		{
			// Every child is taken as an attribute set regardless of tag, and kept in decode
			// order.
			IAsn1Node node = new AttributeSet();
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
	class AttributeSet : CryptographicCollection, IAsn1Node
	{
		internal AttributeSet() : base(Asn1Type.Set)
		{
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type nodeType, bool constructed, int context)
		{
			// Every child is taken as an attribute regardless of tag.
			IAsn1Node node = new AttributeNode();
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

	[System.Runtime.InteropServices.ComVisible(false)]
	public class AttributeNode : IAsn1Node
	{
		private readonly OBJECT_IDENTIFIER objectIdentifier;
		/// <summary>
		/// The attribute values are kept as raw encoded bytes, not parsed.
		/// </summary>
		private readonly EncodedValue values;

		internal AttributeNode()
		{
			this.objectIdentifier = new OBJECT_IDENTIFIER();
			this.values = new EncodedValue();
		}

		internal AttributeNode(ObjectIdentifier oid, IAsn1Node item)
		{
			this.objectIdentifier = new OBJECT_IDENTIFIER(oid);
			this.values = new EncodedValue(DerEncoder.Encode(item));
		}

		/// <param name="values">The encoded values of the attribute's SET.</param>
		internal AttributeNode(ObjectIdentifier oid, byte[][] values)
		{
			CryptographicAttributeValueCollection set = new CryptographicAttributeValueCollection();
			foreach (byte[] value in values)
				set.AddItem(new EncodedValue(value));
			this.objectIdentifier = new OBJECT_IDENTIFIER(oid);
			this.values = new EncodedValue(DerEncoder.Encode(set));
		}

		public ObjectIdentifier ObjectIdentifier
		{
			get { return this.objectIdentifier.Oid; }
		}

		/// <summary>The encoded values of the attribute's SET.</summary>
		public CryptographicAttributeValueCollection Values
		{
			get
			{
				CryptographicAttributeValueCollection set = new CryptographicAttributeValueCollection();
				BerDecoder.Decode(set, this.values.Encoded);
				return set;
			}
		}

		public byte[] Value
		{
			get { return this.values.Encoded; }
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
					return this.objectIdentifier;
				case 1:
					return this.values;
			}
			return null;
		}

		void IAsn1Node.LoadContents(byte[] data, int offset, int length)
		{
		}

		void IAsn1Node.EndLoading()
		{
		}

		void IAsn1Node.EncodeTo(DerEncoder writer)
		{
			writer.WriteSequence(new IAsn1Node[] { this.objectIdentifier, this.values });
		}
	}
	#endregion

}
