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
			get
			{
				// After decoding, the name is rebuilt from the raw encoded bytes of this node.
				if (this.name == null && R != null)
					this.name = new DistinguishedName(R);
				return this.name;
			}
		}
	}

	#region CryptographicCollection/CryptographicCollectionNode

	/// <summary>
	/// Sequence of attribute sets.
	/// </summary>
	class AttributeSetSequence : CryptographicCollection, WW
	{
		internal AttributeSetSequence() : base(Asn1Type.Sequence)
		{
		}

		WW WW.GK(Asn1Type nodeType, bool constructed, int context)
		{
			// Every child is taken as an attribute set regardless of tag, and kept in decode
			// order.
			WW node = new AttributeSet();
			this.ZL(node);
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
	class AttributeSet : CryptographicCollection, WW
	{
		internal AttributeSet() : base(Asn1Type.Set)
		{
		}

		WW WW.GK(Asn1Type nodeType, bool constructed, int context)
		{
			// Every child is taken as an attribute regardless of tag.
			WW node = new AttributeNode();
			this.ZL(node);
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
	public class AttributeNode : WW
	{
		private readonly YR objectIdentifier;
		/// <summary>
		/// The attribute values are kept as raw encoded bytes, not parsed.
		/// </summary>
		private readonly EO values;

		internal AttributeNode()
		{
			this.objectIdentifier = new YR();
			this.values = new EO();
		}

		internal AttributeNode(ObjectIdentifier oid, WW item)
		{
			this.objectIdentifier = new YR(oid);
			this.values = new EO(PO.M(item));
		}

		/// <param name="values">The encoded values of the attribute's SET.</param>
		internal AttributeNode(ObjectIdentifier oid, byte[][] values)
		{
			CryptographicAttributeValueCollection set = new CryptographicAttributeValueCollection();
			foreach (byte[] value in values)
				set.ZL(new EO(value));
			this.objectIdentifier = new YR(oid);
			this.values = new EO(PO.M(set));
		}

		public ObjectIdentifier ObjectIdentifier
		{
			get { return this.objectIdentifier.XV; }
		}

		/// <summary>The encoded values of the attribute's SET.</summary>
		public CryptographicAttributeValueCollection Values
		{
			get
			{
				CryptographicAttributeValueCollection set = new CryptographicAttributeValueCollection();
				HO.HT(set, this.values.R);
				return set;
			}
		}

		public byte[] Value
		{
			get { return this.values.R; }
		}

		void WW.UK(Asn1Type nodeType, bool constructed, int context)
		{
			HO.IT(Asn1Type.Sequence, nodeType, constructed);
		}

		WW WW.GK(Asn1Type nodeType, bool constructed, int context)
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

		void WW.LK(byte[] data, int offset, int length)
		{
		}

		void WW.NK()
		{
		}

		void WW.EK(PO writer)
		{
			writer.U(new WW[] { this.objectIdentifier, this.values });
		}
	}
	#endregion

}
