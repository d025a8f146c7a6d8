/*
 * Keeps MAC address strings in an ordered list that can grow at either end and is enumerated front
 * to back.
 */
using Ralvorix.Scanning.Utils;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Echo.Client.BL.Scanning.Model.Mac
{
	public class MacAddressCollection : IMacAddressCollection, IEnumerable<string>, IEnumerable
	{
		private readonly List<string> _items;

		public MacAddressCollection()
		{
			_items = new List<string>();
		}

		public IEnumerator<string> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void AddLast(string obj)
		{
			_items.Add(obj);
		}

		/// <summary>
		/// Returns null when the collection is empty rather than throwing.
		/// </summary>
		public string GetFirst()
		{
			return _items.FirstOrDefault();
		}

		/// <summary>
		/// Inserting at index 0 shifts every existing entry. For example, AddLast("a") then
		/// AddFirst("b") enumerates b, a, and GetFirst returns b. Duplicates are stored as given.
		/// </summary>
		public void AddFirst(string obj)
		{
			_items.Insert(0, obj);
		}
	}
}
