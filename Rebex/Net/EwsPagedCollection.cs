/*
 * Stores items in a private list and carries one EwsPageViewResult made in the constructor. Add,
 * AddRange, Contains and Remove throw ArgumentNullException on null items; the other members pass
 * straight to the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Rebex.Net
{
	internal class EwsPagedCollection<T> : ICollection<T>
	{
		private readonly List<T> lst;
		/// <summary>
		/// Created once and never replaced, so every PageResult read returns the same object for
		/// paging details to be set on.
		/// </summary>
		private readonly EwsPageViewResult _pageResult;

		public EwsPagedCollection()
		{
			this.lst = new List<T>();
			this._pageResult = new EwsPageViewResult();
		}
		
		public EwsPageViewResult PageResult
		{
			get { return _pageResult; }
		}

		public object SyncRoot
		{
			get { return lst; }
		}

		public T this[int index]
		{
			get
			{
				// Only 0 to Count-1 is valid; with three items, index 3 throws.
				if (index < 0 || index >= this.lst.Count)
					throw new ArgumentOutOfRangeException("index");

				return this.lst[index];
			}
		}

		public void Add(T item)
		{
			if(item == null)
				throw new ArgumentNullException("item");

			this.lst.Add(item);
		}

		public void AddRange(IEnumerable<T> collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			// Each element goes through Add, so a null midway throws after the earlier elements
			// were already added.
			foreach (T item in collection)
			{
				this.Add(item);
			}
		}

		public void Clear()
		{
			this.lst.Clear();
		}

		public bool Contains(T item)
		{
			if(item == null)
				throw new ArgumentNullException("item");

			return this.lst.Contains(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			this.lst.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return this.lst.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(T item)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			return this.lst.Remove(item);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return this.lst.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.lst.GetEnumerator();
		}
	}
}
