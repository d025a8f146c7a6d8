using System;
using System.Runtime.InteropServices;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>Represents a collection of <see cref="T:Rebex.Security.Cryptography.Pkcs.CertificateRevocationList" /> objects.</summary>
	[ComVisible(false)]
	public class CertificateRevocationListCollection : CryptographicCollection, IAsn1Node
	{
		/// <summary>
		/// Unlike revoked entries, the lists are encoded as a SET.
		/// </summary>
		internal CertificateRevocationListCollection() : base(Asn1Type.Set)
		{
		}

		/// <summary>Adds a <see cref="T:Rebex.Security.Cryptography.Pkcs.CertificateRevocationList" /> to the collection.</summary>
		/// <param name="crl">The crl to add to the <see cref="T:Rebex.Security.Cryptography.Pkcs.CertificateRevocationListCollection" />.</param>
		public void Add(CertificateRevocationList crl)
		{
			this.AddItem(crl);
		}

		/// <summary>Removes a certificate listed in a <see cref="T:Rebex.Security.Cryptography.Pkcs.CertificateRevocationList" /> from <see cref="T:Rebex.Security.Cryptography.Pkcs.CertificateRevocationListCollection" />.</summary>
		/// <param name="list">A crl to remove from the <see cref="T:Rebex.Security.Cryptography.Pkcs.CertificateRevocationListCollection" />.</param>
		public void Remove(CertificateRevocationList list)
		{
			if (list == null)
			{
				throw new ArgumentNullException("list");
			}
			this.RemoveItem(list);
		}

		/// <summary>Removes all crls from the collection.</summary>
		public void Clear()
		{
			this.ClearItems();
		}

		/// <summary>
		/// Each parsed element becomes a new list appended in parse order.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int index)
		{
			IAsn1Node ww = new CertificateRevocationList();
			this.AddItem(ww);
			return ww;
		}

		/// <summary>Gets the crl located in the collection at the specified index <see cref="T:System.Int32" />.</summary>
		/// <param name="index">An <see cref="T:System.Int32" /> that represents the zero-based index position in the <see cref="T:Rebex.Security.Cryptography.Pkcs.CertificateRevocationListCollection" />.</param>
		/// <returns>A <see cref="T:Rebex.Security.Cryptography.Pkcs.CertificateRevocationList" /> structure that represents the requested crl.</returns>
		public CertificateRevocationList this[int index]
		{
			get
			{
				return (CertificateRevocationList)base[index];
			}
		}

		/// <summary>
		/// New collection with the same entries in the same order; adding or removing in the copy
		/// leaves this one unchanged.
		/// </summary>
		internal CertificateRevocationListCollection Copy()
		{
			CertificateRevocationListCollection copy = new CertificateRevocationListCollection();
			for (int i = 0; i < this.Count; i++)
			{
				copy.Add(this[i]);
			}
			return copy;
		}

		/// <summary>
		/// Runs after the whole set has been read, calling LockProperties on each list in order.
		/// </summary>
		void IAsn1Node.EndLoading()
		{
			for (int i = 0; i < this.Count; i++)
			{
				CertificateRevocationList certificateRevocationList = this[i];
				certificateRevocationList.LockProperties();
			}
		}
	}
}
