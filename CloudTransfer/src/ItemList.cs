using System.Collections.Generic;
using System.Collections.ObjectModel;

internal sealed class ItemList<T> : bbw, IEnumerable<T> {
  /// <summary>
  /// Allocates a list that contains zero or more objects of the given type.
  /// </summary>
  internal ItemList()
    : this(new List<T>()) {
  }
  /// <summary>
  /// Allocates a list that wraps the given list.
  /// </summary>
  internal ItemList(IList<T> elements)
    : base(elements) {
    // The given list is wrapped, not copied, so AddItem writes through to the caller's list.
    items = elements;
  }
  /// <summary>
  /// There is one shared empty instance over a ReadOnlyCollection. AddItem on it throws
  /// NotSupportedException.
  /// </summary>
  private static readonly doy<ItemList<T>> emptyList =
    new doy<ItemList<T>>(() => { return new ItemList<T>(new ReadOnlyCollection<T>(new List<T>(0))); }, true);
  private readonly IList<T> items;
  IEnumerator<T> IEnumerable<T>.GetEnumerator() {
    return this.items.GetEnumerator();
  }
  internal static ItemList<T> GetEmpty() {
    return emptyList.alhs();
  }
  internal void AddItem(T element) {
    items.Add(element);
  }
}
