using System.Collections.Generic;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security
{
	/// <summary>
	/// A SEQUENCE OF or SET OF nodes of one type.
	/// </summary>
	internal abstract class NodeList<T> : IAsn1Node where T : IAsn1Node, new()
	{
		private readonly Asn1Type type;

		private readonly List<T> items = new List<T>();

		protected NodeList(Asn1Type type)
		{
			this.type = type;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public T this[int index]
		{
			get { return items[index]; }
		}

		void IAsn1Node.LoadHeader(Asn1Type asnType, bool isConstructed, int index)
		{
			BerDecoder.CheckType(type, asnType, isConstructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type asnType, bool isConstructed, int index)
		{
			T item = new T();
			items.Add(item);
			return item;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			encoder.WriteConstructed(type, items.ToArray());
		}
	}

	/// <summary>
	/// A distinguished name as DistinguishedNameFormatter reads it (RFC 5280 4.1.2.4): SEQUENCE OF relative distinguished names RelativeDistinguishedName.
	/// </summary>
	internal class RdnSequence : NodeList<RelativeDistinguishedName>
	{
		public RdnSequence() : base(Asn1Type.Sequence)
		{
		}
	}

	/// <summary>
	/// A relative distinguished name: SET OF attribute type and value AttributeTypeAndValue.
	/// </summary>
	internal class RelativeDistinguishedName : NodeList<AttributeTypeAndValue>
	{
		public RelativeDistinguishedName() : base(Asn1Type.Set)
		{
		}
	}

	/// <summary>
	/// An attribute type and value: SEQUENCE { type OBJECT IDENTIFIER (Type), value ANY (Value, its encoding) }.
	/// </summary>
	internal class AttributeTypeAndValue : IAsn1Node
	{
		private OBJECT_IDENTIFIER type;

		private EncodedValue value;

		public ObjectIdentifier Type
		{
			get { return type.Oid; }
		}

		public byte[] Value
		{
			get { return value.Encoded; }
		}

		void IAsn1Node.LoadHeader(Asn1Type asnType, bool isConstructed, int index)
		{
			BerDecoder.CheckType(Asn1Type.Sequence, asnType, isConstructed);
		}

		IAsn1Node IAsn1Node.GetChild(Asn1Type asnType, bool isConstructed, int index)
		{
			switch (index)
			{
				case 0: type = new OBJECT_IDENTIFIER(); return type;
				case 1: value = new EncodedValue(); return value;
				default: return null;
			}
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
			if (type == null || value == null)
				throw new CryptographicException("Invalid attribute type and value.");
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			encoder.WriteSequence(new IAsn1Node[] { type, value });
		}
	}

	/// <summary>
	/// The name of an attribute type in a distinguished name string: the RFC 4514 3 short names (with E for the
	/// e-mail address), else "OID." and the dotted number.
	/// </summary>
	internal class AttributeTypeName
	{
		private static readonly Dictionary<string, string> Names = new Dictionary<string, string>
		{
			{ "2.5.4.3", "CN" }, { "2.5.4.7", "L" }, { "2.5.4.8", "ST" }, { "2.5.4.10", "O" }, { "2.5.4.11", "OU" },
			{ "2.5.4.6", "C" }, { "2.5.4.9", "STREET" }, { "0.9.2342.19200300.100.1.25", "DC" },
			{ "0.9.2342.19200300.100.1.1", "UID" }, { "1.2.840.113549.1.9.1", "E" },
		};

		private readonly string friendlyName;

		private AttributeTypeName(string friendlyName)
		{
			this.friendlyName = friendlyName;
		}

		public string FriendlyName
		{
			get { return friendlyName; }
		}

		public static AttributeTypeName FromOid(string oid)
		{
			string name;
			return new AttributeTypeName(Names.TryGetValue(oid, out name) ? name : "OID." + oid);
		}
	}
}
