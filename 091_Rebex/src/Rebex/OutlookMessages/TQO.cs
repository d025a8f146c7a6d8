using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace Rebex.OutlookMessages
{
	/// <summary>
	/// List owned by a TKO. Every add, successful remove or clear sets IsChanged, and resetting it
	/// is left to callers.
	/// </summary>
	internal class TQO<T0> : IEnumerable<T0>, IEnumerable
	{
		private readonly TKO owner;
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
		protected internal TKO N
		{
			get
			{
				return this.owner;
			}
		}
		internal static KKO Z(TQO<KKO> D)
		{
			// A null or empty list gives null instead of throwing.
			if (D == null || D.WC == 0)
			{
				return null;
			}
			return D[0];
		}
		internal static string I(TQO<KKO> D)
		{
			KKO first = TQO<T0>.Z(D);
			if (first == null)
			{
				return null;
			}
			// Also null when PC is not a string.
			return first.PC as string;
		}
		protected internal TQO(TKO D)
		{
			this.owner = D;
			this.items = new List<T0>();
		}
		protected List<T0> V
		{
			get
			{
				return this.items;
			}
		}
		internal virtual T0 U(T0 D)
		{
			this.V.Add(D);
			this.IsChanged = true;
			return D;
		}
		internal bool B(T0 D)
		{
			// Removing an item that is not present leaves IsChanged untouched.
			bool removed = this.V.Remove(D);
			if (removed)
			{
				this.IsChanged = true;
			}
			return removed;
		}
		internal void M(int D)
		{
			this.V.RemoveAt(D);
			this.IsChanged = true;
		}
		internal void DC()
		{
			this.V.Clear();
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
				return this.V[D];
			}
		}
		public int WC
		{
			get
			{
				return this.V.Count;
			}
		}
		public IEnumerator<T0> GetEnumerator()
		{
			return V.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return V.GetEnumerator();
		}
		public override string ToString()
		{
			// For example, "[Count:2;a, b]".
			return string.Format("[Count:{0};{1}]", this.WC, string.Join<T0>(", ", this.V));
		}
	}
}
