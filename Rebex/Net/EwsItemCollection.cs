using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Rebex.Net
{
	/// <summary>
	/// Represents collection of <see cref="EwsItemInfo"/> items.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EwsItemCollection : ICollection<EwsItemInfo>
	{
		/// <summary>
		/// All members delegate here; this class adds no checks of its own.
		/// </summary>
		private readonly EwsPagedCollection<EwsItemInfo> base_collection;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="EwsItemCollection"/> class.
		/// </summary>
		public EwsItemCollection()
		{
			// Each collection starts empty with its own page result object.
			this.base_collection = new EwsPagedCollection<EwsItemInfo>();
		}

		/// <summary>
		/// Gets paged result information (when paging enabled in EwsItemEnumerationOptions).
		/// </summary>
		public EwsPageViewResult PageResult
		{
			// The object is created with the collection and is never null, even when paging was
			// off.
			get { return base_collection.PageResult; }
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the list of items.
		/// </summary>
		public object SyncRoot
		{
			// Returns the inner list, so locking it guards the same storage the collection uses.
			get { return base_collection.SyncRoot; }
		}
		
		/// <summary>
		/// Gets the number of items in the collection.
		/// </summary>
		public int Count
		{
			get { return base_collection.Count; }
		}

		bool ICollection<EwsItemInfo>.IsReadOnly
		{
			// Always false; the explicit implementation keeps it off the public surface.
			get { return base_collection.IsReadOnly; }
		}

		/// <summary>
		/// Gets the <see cref="EwsItemInfo"/> at the specified index.
		/// </summary>
		public EwsItemInfo this[int index]
		{
			// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
			get { return base_collection[index]; }
		}
		
		/// <summary>
		/// Adds a specified item to the end of the collection.
		/// </summary>
		/// <param name="item">The item to add.</param>
		public void Add(EwsItemInfo item)
		{
			// A null item throws ArgumentNullException.
			base_collection.Add(item);
		}

		/// <summary>
		/// Adds several items to the end of the collection.
		/// </summary>
		/// <param name="collection">The collection of items to add.</param>
		public void AddRange(IEnumerable<EwsItemInfo> collection)
		{
			// Items are added one by one; a null item stops the loop and keeps those added before
			// it.
			base_collection.AddRange(collection);
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear()
		{
			base_collection.Clear();
		}

		/// <summary>
		/// Copies the whole collection into the specified one-dimensional array
		/// beginning at the specified index of the array.
		/// </summary>
		/// <param name="array">The array that represents the destination of copied items.</param>
		/// <param name="index">Array index where copying begins.</param>
		public void CopyTo(EwsItemInfo[] array, int index)
		{
			base_collection.CopyTo(array, index);
		}
		
		/// <summary>
		/// Determines whether a specified item is in the collection.
		/// </summary>
		/// <param name="item">The item to locate in the collection.</param>
		/// <returns>
		/// 	<c>true</c> if item is found in the collection; otherwise, <c>false</c>.
		/// </returns>
		public bool Contains(EwsItemInfo item)
		{
			// Null throws ArgumentNullException rather than returning false.
			return base_collection.Contains(item);
		}

		/// <summary>
		/// Removes the first occurrence of a specific item from the collection.
		/// </summary>
		/// <param name="item">The item to remove.</param>
		/// <returns>
		/// 	<c>true</c> if item was successfully removed from the collection; otherwise, <c>false</c>.
		/// 	This method also returns <c>false</c> if item is not found in the original collection.
		/// </returns>
		public bool Remove(EwsItemInfo item)
		{
			// Null throws ArgumentNullException rather than returning false.
			return base_collection.Remove(item);
		}
		
		IEnumerator IEnumerable.GetEnumerator()
		{
			return base_collection.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="System.Collections.Generic.IEnumerator{T}"/> object
		/// that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<EwsItemInfo> GetEnumerator()
		{
			return base_collection.GetEnumerator();
		}
	}
}
