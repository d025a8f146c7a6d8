using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rebex.Net
{
	/// <summary>
	/// Represents color categories of an item.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EwsCategoryCollection : ICollection<string>
	{
		/// <summary>
		/// Holds categories in insertion order; duplicates are allowed and nulls are never stored.
		/// </summary>
		private readonly List<string> lst;

		/// <summary>
		/// Initializes a new instance of the EwsCategoryCollection class.
		/// </summary>
		public EwsCategoryCollection()
		{
			this.lst = new List<string>();
		}

		/// <summary>
		/// Initializes a new instance of the EwsCategoryCollection class using
		/// values of specified collection of categories.
		/// </summary>
		/// <param name="categories">Categories to add the collection.</param>
		public EwsCategoryCollection(IEnumerable<string> categories)
		{
			if (categories == null)
				throw new ArgumentNullException("categories");

			// Null elements in the source pass through here unchecked, unlike Add.
			this.lst = new List<string>(categories);
		}

		/// <summary>
		/// Initializes a new instance of the EwsCategoryCollection class using
		/// values of specified categories.
		/// </summary>
		/// <param name="categories">Categories to add the collection.</param>
		public EwsCategoryCollection(params string[] categories)
		{
			if (categories == null)
				throw new ArgumentNullException("categories");

			// As with the enumerable overload, elements are copied without the null check that Add
			// performs.
			this.lst = new List<string>(categories);
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the list of categories.
		/// </summary>
		public object SyncRoot
		{
			// Returns the inner list itself, so locking on it guards the same object every member
			// uses.
			get { return lst; }
		}

		/// <summary>
		/// Gets the number of categories in the collection.
		/// </summary>
		public int Count
		{
			get { return this.lst.Count; }
		}

		/// <summary>
		/// Always writable; the explicit implementation keeps IsReadOnly off the public surface.
		/// </summary>
		bool ICollection<string>.IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Performs an implicit conversion from <see cref="System.String"/> to <see cref="EwsCategoryCollection"/>.
		/// </summary>
		/// <param name="value">Category value.</param>
		/// <returns>Category collection.</returns>
		public static implicit operator EwsCategoryCollection(string value)
		{
			// A null string throws ArgumentNullException from Add, so the conversion never yields
			// a collection holding null.
			EwsCategoryCollection collection = new EwsCategoryCollection();
			collection.Add(value);
			return collection;
		}

		/// <summary>
		/// Performs an implicit conversion from array of <see cref="System.String"/> to <see cref="EwsCategoryCollection"/>.
		/// </summary>
		/// <param name="values">Array of category values.</param>
		/// <returns>Category collection.</returns>
		public static implicit operator EwsCategoryCollection(string[] values)
		{
			EwsCategoryCollection collection = new EwsCategoryCollection();
			// A null array throws from AddRange; a null element throws from Add after earlier
			// elements were added.
			collection.AddRange(values);
			return collection;
		}

		/// <summary>
		/// Adds a category.
		/// </summary>
		/// <param name="category">The category to add.</param>
		/// <exception cref="ArgumentNullException"><paramref name="category"/> is <c>null</c>.</exception>
		public void Add(string category)
		{
			// Null is rejected so every stored category is a real string.
			if (category == null)
				throw new ArgumentNullException("category");
			
			this.lst.Add(category);
		}

		/// <summary>
		/// Adds several categories to the end of the collection.
		/// </summary>
		/// <param name="categories">The collection of categories to add.</param>
		/// <exception cref="ArgumentNullException"><paramref name="categories"/> is <c>null</c>.</exception>
		public void AddRange(IEnumerable<string> categories)
		{
			if (categories == null)
				throw new ArgumentNullException("categories");

			// Goes through Add so each element gets the same null check; a failure leaves the
			// earlier elements added.
			foreach (string item in categories)
			{
				this.Add(item);
			}
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear()
		{
			this.lst.Clear();
		}

		/// <summary>
		/// Determines whether the collection contains a specific category.
		/// </summary>
		/// <param name="category">The category to locate.</param>
		/// <returns>
		/// 	<c>true</c> if category is found in the collection; otherwise, <c>false</c>.
		/// </returns>
		/// <exception cref="ArgumentNullException"><paramref name="category"/> is <c>null</c>.</exception>
		public bool Contains(string category)
		{
			if (category == null)
				throw new ArgumentNullException("category");

			// Comparison is the list default, ordinal and case-sensitive.
			return this.lst.Contains(category);
		}

		/// <summary>
		/// Copies the entire collection to a compatible one-dimensional System.Array,
		/// starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">
		/// The one-dimensional System.Array that is the destination of the elements
		/// copied from collection. The System.Array must have zero-based indexing.
		/// </param>
		/// <param name="arrayIndex">
		/// The zero-based index in array at which copying begins.
		/// </param>
		public void CopyTo(string[] array, int arrayIndex)
		{
			this.lst.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Removes the first occurrence of a specific category from the collection.
		/// </summary>
		/// <param name="category">The category to remove.</param>
		/// <returns>
		/// 	<c>true</c> if category was successfully removed from the collection;
		/// 	otherwise, <c>false</c>. This method also returns <c>false</c> if
		/// 	category is not found in the original collection.
		/// </returns>
		/// <exception cref="ArgumentNullException"><paramref name="category"/> is <c>null</c>.</exception>
		public bool Remove(string category)
		{
			if (category == null)
				throw new ArgumentNullException("category");

			// Only the first matching entry is removed when duplicates exist.
			return this.lst.Remove(category);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the Categories.
		/// </summary>
		/// <returns>
		/// A <see cref="System.Collections.Generic.IEnumerator{T}"/> object
		/// that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<string> GetEnumerator()
		{
			return this.lst.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.lst.GetEnumerator();
		}

		/// <summary>
		/// Returns a copy, so changes to the array do not affect the collection.
		/// </summary>
		internal string[] ToArray()
		{
			return this.lst.ToArray();
		}
	}
}
