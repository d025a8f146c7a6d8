using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace Rebex.OutlookMessages
{
	/// <summary>
	/// List owned by an OutlookMessage. Every add, successful remove or clear sets IsChanged, and resetting it
	/// is left to callers.
	/// </summary>
	internal class MessageItemCollection<T0> : IEnumerable<T0>, IEnumerable
	{
		private readonly OutlookMessage owner;
		private readonly List<T0> items;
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
		internal static MessageProperty GetFirst(MessageItemCollection<MessageProperty> D)
		{
			// A null or empty list gives null instead of throwing.
			if (D == null || D.Count == 0)
			{
				return null;
			}
			return D[0];
		}
		internal static string GetFirstString(MessageItemCollection<MessageProperty> D)
		{
			MessageProperty first = MessageItemCollection<T0>.GetFirst(D);
			if (first == null)
			{
				return null;
			}
			// Also null when Value is not a string.
			return first.Value as string;
		}
		protected internal MessageItemCollection(OutlookMessage D)
		{
			this.owner = D;
			this.items = new List<T0>();
		}
		protected List<T0> Items
		{
			get
			{
				return this.items;
			}
		}
		internal virtual T0 Add(T0 D)
		{
			this.Items.Add(D);
			this.IsChanged = true;
			return D;
		}
		internal bool Remove(T0 D)
		{
			// Removing an item that is not present leaves IsChanged untouched.
			bool removed = this.Items.Remove(D);
			if (removed)
			{
				this.IsChanged = true;
			}
			return removed;
		}
		internal void RemoveAt(int D)
		{
			this.Items.RemoveAt(D);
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
		public T0 this[int D]
		{
			get
			{
				return this.Items[D];
			}
		}
		public int Count
		{
			get
			{
				return this.Items.Count;
			}
		}
		public IEnumerator<T0> GetEnumerator()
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
			return string.Format("[Count:{0};{1}]", this.Count, string.Join<T0>(", ", this.Items));
		}
	}
}
