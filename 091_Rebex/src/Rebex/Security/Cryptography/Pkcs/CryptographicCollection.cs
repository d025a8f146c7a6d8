using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// A SEQUENCE OF or SET OF ASN.1 nodes. Derived collections create their elements in WW.GK.
	/// </summary>
	[ComVisible(false)]
	public abstract class CryptographicCollection : WW
	{
		private readonly Asn1Type _type;
		private readonly ArrayList _items = new ArrayList();

		internal CryptographicCollection(Asn1Type type)
		{
			_type = type;
		}

		public int Count
		{
			get { return _items.Count; }
		}

		internal object this[int index]
		{
			get { return _items[index]; }
			set { _items[index] = value; }
		}

		internal void ZL(WW node)
		{
			_items.Add(node);
		}

		internal void HL(WW node)
		{
			_items.Remove(node);
		}

		internal void PL(int index)
		{
			_items.RemoveAt(index);
		}

		internal void IL()
		{
			_items.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		public void CopyTo(Array array, int index)
		{
			_items.CopyTo(array, index);
		}

		void WW.UK(Asn1Type type, bool isConstructed, int length)
		{
			HO.IT(_type, type, isConstructed);
			_items.Clear();
		}

		/// <summary>
		/// Elements of a collection that does not say what they are skipped.
		/// </summary>
		WW WW.GK(Asn1Type type, bool isConstructed, int index)
		{
			return null;
		}

		void WW.LK(byte[] buffer, int offset, int count)
		{
		}

		void WW.NK()
		{
		}

		void WW.EK(PO encoder)
		{
			encoder.L(_type, _items);
		}
	}
}
