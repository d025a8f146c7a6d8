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
		private bool _locked;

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
			set { CheckWritable(); _items[index] = value; }
		}

		internal void ZL(WW node)
		{
			CheckWritable();
			_items.Add(node);
		}

		internal void HL(WW node)
		{
			CheckWritable();
			_items.Remove(node);
		}

		internal void PL(int index)
		{
			CheckWritable();
			_items.RemoveAt(index);
		}

		internal void IL()
		{
			CheckWritable();
			_items.Clear();
		}

		/// <summary>
		/// Makes the collection read-only: a decoded, signed structure locks its parts once read,
		/// so they keep reporting what was signed.
		/// </summary>
		internal void LockProperties()
		{
			_locked = true;
		}

		private void CheckWritable()
		{
			if (_locked)
				throw new InvalidOperationException("The collection is read-only.");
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
