using System;
using System.Runtime.InteropServices;
using Rebex.Security.Cryptography;
using Rebex.Security.Cryptography.Pkcs;


namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Represents a collection of distribution points for a certificate revocation list.
	/// </summary>
	[ComVisible(false)]
	public class CrlDistributionPointCollection : CryptographicCollection, IAsn1Node
	{
		/// <overloads>
		/// Initializes a new instance of the <b>CrlDistributionPointCollection</b>
		///  class.
		/// </overloads>
		/// <summary>
		/// Initializes a new instance of the <b>CrlDistributionPointCollection</b>
		///  class.
		/// </summary>
		public CrlDistributionPointCollection() : base(Asn1Type.Sequence)
		{
		}

		/// <summary>
		/// Called for each element while decoding. A new point is added to the collection before it
		/// is filled and then returned, so the decoder fills it in place.
		/// </summary>
		IAsn1Node IAsn1Node.GetChild(Asn1Type type, bool constructed, int context)
		{
			IAsn1Node ew = new CrlDistributionPoint();
			this.AddItem(ew);
			return ew;
		}

		/// <summary>
		/// Adds specified distribution point to this collection.
		/// </summary>
		/// <param name="distributionPoint">The distribution point to be added to this collection.</param>
		public void Add(CrlDistributionPoint distributionPoint)
		{
			// Null is rejected, so Add never inserts a null item.
			if (distributionPoint == null)
			{
				throw new ArgumentNullException("distributionPoint");
			}
			this.AddItem(distributionPoint);
		}

		/// <summary>
		/// Removes specified distribution point from this collection.
		/// </summary>
		/// <param name="distributionPoint">The distribution point to be removed from this collection.</param>
		public void Remove(CrlDistributionPoint distributionPoint)
		{
			if (distributionPoint == null)
			{
				throw new ArgumentNullException("distributionPoint");
			}
			// Null is rejected here as well, as it is in Add.
			this.RemoveItem(distributionPoint);
		}

		/// <summary>
		/// Removes all distribution points from this collection.
		/// </summary>
		public void Clear()
		{
			this.ClearItems();
		}

		/// <summary>
		/// Copies all distribution points from this collection to the specified array.
		/// </summary>
		/// <param name="array">An <b>Array</b> to receive the distribution points.</param>
		/// <param name="index">An <b>Int32</b> that represents the index in array where copying begins.</param>
		public void CopyTo(CrlDistributionPoint[] array, int index)
		{
			// Typed overload, so callers receive CrlDistributionPoint items directly.
			base.CopyTo(array, index);
		}

		/// <summary>
		/// Gets the item at the specified index.
		/// </summary>
		/// <param name="index">The index to look at.</param>
		/// <returns>Requested item.</returns>
		public CrlDistributionPoint this[int index]
		{
			get
			{
				// Add and GetChild insert only CrlDistributionPoint instances, so the cast holds for
				// items added through them.
				CrlDistributionPoint distributionPoint = (CrlDistributionPoint)base[index];
				return distributionPoint;
			}
		}

		/// <summary>
		/// Nothing is left to finish after decoding, because elements are added as they are
		/// created.
		/// </summary>
		void IAsn1Node.EndLoading()
		{
		}
	}

}
