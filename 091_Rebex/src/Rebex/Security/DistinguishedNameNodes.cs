using System.Collections.Generic;
using System.Security.Cryptography;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;

namespace Rebex.Security
{
	/// <summary>
	/// A SEQUENCE OF or SET OF nodes of one type.
	/// </summary>
	internal abstract class NodeList<T> : WW where T : WW, new()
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

		void WW.UK(Asn1Type asnType, bool isConstructed, int index)
		{
			HO.IT(type, asnType, isConstructed);
		}

		WW WW.GK(Asn1Type asnType, bool isConstructed, int index)
		{
			T item = new T();
			items.Add(item);
			return item;
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
		}

		void WW.EK(PO encoder)
		{
			encoder.L(type, items.ToArray());
		}
	}

	/// <summary>
	/// A distinguished name as VT reads it (RFC 5280 4.1.2.4): SEQUENCE OF relative distinguished names KJ.
	/// </summary>
	internal class QJ : NodeList<KJ>
	{
		public QJ() : base(Asn1Type.Sequence)
		{
		}
	}

	/// <summary>
	/// A relative distinguished name: SET OF attribute type and value UJ.
	/// </summary>
	internal class KJ : NodeList<UJ>
	{
		public KJ() : base(Asn1Type.Set)
		{
		}
	}

	/// <summary>
	/// An attribute type and value: SEQUENCE { type OBJECT IDENTIFIER (JS), value ANY (R, its encoding) }.
	/// </summary>
	internal class UJ : WW
	{
		private YR type;

		private EO value;

		public ObjectIdentifier JS
		{
			get { return type.XV; }
		}

		public byte[] R
		{
			get { return value.R; }
		}

		void WW.UK(Asn1Type asnType, bool isConstructed, int index)
		{
			HO.IT(Asn1Type.Sequence, asnType, isConstructed);
		}

		WW WW.GK(Asn1Type asnType, bool isConstructed, int index)
		{
			switch (index)
			{
				case 0: type = new YR(); return type;
				case 1: value = new EO(); return value;
				default: return null;
			}
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
			if (type == null || value == null)
				throw new CryptographicException("Invalid attribute type and value.");
		}

		void WW.EK(PO encoder)
		{
			encoder.U(new WW[] { type, value });
		}
	}

	/// <summary>
	/// The name of an attribute type in a distinguished name string: the RFC 4514 3 short names (with E for the
	/// e-mail address), else "OID." and the dotted number.
	/// </summary>
	internal class AO
	{
		private static readonly Dictionary<string, string> Names = new Dictionary<string, string>
		{
			{ "2.5.4.3", "CN" }, { "2.5.4.7", "L" }, { "2.5.4.8", "ST" }, { "2.5.4.10", "O" }, { "2.5.4.11", "OU" },
			{ "2.5.4.6", "C" }, { "2.5.4.9", "STREET" }, { "0.9.2342.19200300.100.1.25", "DC" },
			{ "0.9.2342.19200300.100.1.1", "UID" }, { "1.2.840.113549.1.9.1", "E" },
		};

		private readonly string friendlyName;

		private AO(string friendlyName)
		{
			this.friendlyName = friendlyName;
		}

		public string FriendlyName
		{
			get { return friendlyName; }
		}

		public static AO L(string oid)
		{
			string name;
			return new AO(Names.TryGetValue(oid, out name) ? name : "OID." + oid);
		}
	}
}
