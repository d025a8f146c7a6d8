using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// A SEQUENCE OF or SET OF ASN.1 nodes. Derived collections create their elements in IAsn1Node.GetChild.
	/// </summary>
	[ComVisible(false)]
	public abstract class CryptographicCollection : IAsn1Node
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

		internal void AddItem(IAsn1Node node)
		{
			CheckWritable();
			_items.Add(node);
		}

		internal void RemoveItem(IAsn1Node node)
		{
			CheckWritable();
			_items.Remove(node);
		}

		internal void RemoveItemAt(int index)
		{
			CheckWritable();
			_items.RemoveAt(index);
		}

		internal void ClearItems()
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

		void IAsn1Node.LoadHeader(Asn1Type type, bool isConstructed, int length)
		{
			BerDecoder.CheckType(_type, type, isConstructed);
			_items.Clear();
		}

		/// <summary>
		/// Elements of a collection that does not say what they are skipped.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool isConstructed, int index)
		{
			return null;
		}

		void IAsn1Node.LoadContents(byte[] buffer, int offset, int count)
		{
		}

		void IAsn1Node.EndLoading()
		{
		}

		void IAsn1Node.EncodeTo(DerEncoder encoder)
		{
			encoder.WriteConstructed(_type, _items);
		}
	}
}
