using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace Rebex.OutlookMessages
{
	/// <summary>
	/// List owned by an OutlookMessage. Every add, successful remove or clear sets IsChanged, and resetting it
	/// is left to callers.
	/// </summary>
	internal class MessageItemCollection<TItem> : IEnumerable<TItem>, IEnumerable
	{
		private readonly OutlookMessage owner;
		private readonly List<TItem> items;
		private bool changed;
		internal bool IsChanged
		{
			get
			{
				return this.changed;
			}
			set
			{
				this.changed = value;
			}
		}
		protected internal OutlookMessage Owner
		{
			get
			{
				return this.owner;
			}
		}
		internal static MessageProperty GetFirst(MessageItemCollection<MessageProperty> list)
		{
			// A null or empty list gives null instead of throwing.
			if (list == null || list.Count == 0)
			{
				return null;
			}
			return list[0];
		}
		internal static string GetFirstString(MessageItemCollection<MessageProperty> list)
		{
			MessageProperty first = MessageItemCollection<TItem>.GetFirst(list);
			if (first == null)
			{
				return null;
			}
			// Also null when Value is not a string.
			return first.Value as string;
		}
		protected internal MessageItemCollection(OutlookMessage owner)
		{
			this.owner = owner;
			this.items = new List<TItem>();
		}
		protected List<TItem> Items
		{
			get
			{
				return this.items;
			}
		}
		internal virtual TItem Add(TItem item)
		{
			this.Items.Add(item);
			this.IsChanged = true;
			return item;
		}
		internal bool Remove(TItem item)
		{
			// Removing an item that is not present leaves IsChanged untouched.
			bool removed = this.Items.Remove(item);
			if (removed)
			{
				this.IsChanged = true;
			}
			return removed;
		}
		internal void RemoveAt(int index)
		{
			this.Items.RemoveAt(index);
			this.IsChanged = true;
		}
		internal void Clear()
		{
			this.Items.Clear();
			this.IsChanged = true;
		}
		/// <summary>
		/// Reflection and other languages see the indexer as "YC".
		/// </summary>
		[IndexerName("YC")]
		public TItem this[int index]
		{
			get
			{
				return this.Items[index];
			}
		}
		public int Count
		{
			get
			{
				return this.Items.Count;
			}
		}
		public IEnumerator<TItem> GetEnumerator()
		{
			return Items.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return Items.GetEnumerator();
		}
		public override string ToString()
		{
			// For example, "[Count:2;a, b]".
			return string.Format("[Count:{0};{1}]", this.Count, string.Join<TItem>(", ", this.Items));
		}
	}
}
