using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Rebex.Net
{
	/// <summary>
	/// Represents collection of <see cref="EwsMessageInfo"/> messages.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EwsMessageCollection : ICollection<EwsMessageInfo>
	{
		/// <summary>
		/// All members delegate here; this class adds no checks of its own.
		/// </summary>
		private readonly EwsPagedCollection<EwsMessageInfo> base_collection;

		/// <summary>
		/// Initializes a new instance of the <see cref="EwsMessageCollection"/> class.
		/// </summary>
		public EwsMessageCollection()
		{
			// Each collection starts empty with its own page result object.
			this.base_collection = new EwsPagedCollection<EwsMessageInfo>();
		}
		
		/// <summary>
		/// Gets paged result information (when paging enabled in EwsMessageEnumerationOptions).
		/// </summary>
		public EwsPageViewResult PageResult
		{
			// The object is created with the collection and is never null, even when paging was
			// off.
			get { return base_collection.PageResult; }
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the list of messages.
		/// </summary>
		public object SyncRoot
		{
			// Returns the inner list, so locking it guards the same storage the collection uses.
			get { return base_collection.SyncRoot; }
		}
		
		/// <summary>
		/// Gets the number of messages in the collection.
		/// </summary>
		public int Count
		{
			get { return base_collection.Count; }
		}

		bool ICollection<EwsMessageInfo>.IsReadOnly
		{
			// Always false; the explicit implementation keeps it off the public surface.
			get { return base_collection.IsReadOnly; }
		}

		/// <summary>
		/// Gets the <see cref="EwsMessageInfo"/> at the specified index.
		/// </summary>
		public EwsMessageInfo this[int index]
		{
			// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
			get { return base_collection[index]; }
		}
		
		/// <summary>
		/// Adds a specified message to the end of the collection.
		/// </summary>
		/// <param name="message">The message to add.</param>
		public void Add(EwsMessageInfo message)
		{
			// A null message throws ArgumentNullException.
			base_collection.Add(message);
		}

		/// <summary>
		/// Adds several messages to the end of the collection.
		/// </summary>
		/// <param name="collection">The collection of messages to add.</param>
		public void AddRange(IEnumerable<EwsMessageInfo> collection)
		{
			// Messages are added one by one; a null stops the loop and keeps those added before
			// it.
			base_collection.AddRange(collection);
		}

		/// <summary>
		/// Removes all messages from the collection.
		/// </summary>
		public void Clear()
		{
			base_collection.Clear();
		}

		/// <summary>
		/// Copies the whole collection into the specified one-dimensional array
		/// beginning at the specified index of the array.
		/// </summary>
		/// <param name="array">The array that represents the destination of copied messages.</param>
		/// <param name="index">Array index where copying begins.</param>
		public void CopyTo(EwsMessageInfo[] array, int index)
		{
			base_collection.CopyTo(array, index);
		}
		
		/// <summary>
		/// Determines whether a specified message is in the collection.
		/// </summary>
		/// <param name="message">The message to locate in the collection.</param>
		/// <returns>
		/// 	<c>true</c> if message is found in the collection; otherwise, <c>false</c>.
		/// </returns>
		public bool Contains(EwsMessageInfo message)
		{
			// Null throws ArgumentNullException rather than returning false.
			return base_collection.Contains(message);
		}

		/// <summary>
		/// Removes the first occurrence of a specific message from the collection.
		/// </summary>
		/// <param name="message">The message to remove.</param>
		/// <returns>
		/// 	<c>true</c> if message was successfully removed from the collection; otherwise, <c>false</c>.
		/// 	This method also returns <c>false</c> if message is not found in the original collection.
		/// </returns>
		public bool Remove(EwsMessageInfo message)
		{
			// Null throws ArgumentNullException rather than returning false.
			return base_collection.Remove(message);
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
		public IEnumerator<EwsMessageInfo> GetEnumerator()
		{
			return base_collection.GetEnumerator();
		}
	}
}
