using System.Collections;
using System.Runtime.Serialization;
using System;

namespace Rebex.Mime.Headers
{
	/// <summary>
	/// Represents an underlying collection for a list of extended header items.
	/// </summary>
	/// <threadsafety instance="false"/>
	[Serializable]
#if !NET_1_0
	[System.Runtime.InteropServices.ComVisible(false)]
#endif
	abstract public class HeaderValueCollection : ICollection, IHeader, ITrackedCollection, ISafeSerializable, IDeserializationCallback
	{
		/// <summary>
		/// serializer holding the state of the collection
		/// </summary>
		private SafeSerializer _serializer;


		/// <summary>
		/// list of the header values
		/// </summary>
		[NonSerialized]
		private ArrayList _list
				;

		/// <summary>
		/// Determines whether the specified type is the item type or derives from it.
		/// </summary>
		internal bool IsItemType(Type type)
		{
			if (type == _itemType)
				return true;

			return type.IsSubclassOf(_itemType);
		}

		[NonSerialized]
		private Type _itemType
				;

		/// <summary>
		/// Gets the type of the items.
		/// </summary>
		internal Type ItemType
		{
			get { return _itemType; }
		}

		// list proxy
		[NonSerialized]
		private HeaderValueCollection.ListProxy _listproxy
				;
		internal HeaderValueCollection.ListProxy GetListProxy()
		{
			return _listproxy;
		}

		// read-only flag
		[NonSerialized]
		private bool _lisvosProxy; 

		bool ITrackedCollection.IsReadOnly
		{
			get { return _lisvosProxy; }
			set { _lisvosProxy = value; }
		}

		[NonSerialized]
		long modificationCount
				;

		long ITrackedCollection.ModificationCount
		{
			get { return modificationCount; }
		}

		internal HeaderValueCollection(Type type)
		{
			this._serializer = new SafeSerializer(this);
			this._list = new ArrayList();
			this._itemType = type;
		}

		#region ISerializable Members

		void IDeserializationCallback.OnDeserialization(object sender)
		{
			_serializer = _serializer.Restore(this);
		}

		void ISafeSerializable.SaveState(SafeSerializer info)
		{
			this.SaveState(info);
		}



		void ISafeSerializable.RestoreState(SafeSerializer info)
		{
			this.RestoreState(info);
		}

		internal virtual void SaveState(SafeSerializer info)
		{
			info.SetValue("list", _list);
			info.SetValue("itemType", _itemType);
		}

		internal virtual void RestoreState(SafeSerializer info)
		{
			this._list = (ArrayList)info.GetValue("list", typeof(ArrayList));
			this._itemType = (Type)info.GetValue("itemType", typeof(Type));
		}

		#endregion

		#region ICollection Members

		/// <summary>
		/// Gets the number of elements actually contained in the IList.
		/// </summary>
		/// <value>The count.</value>
		public int Count
		{
			get
			{
				// proxy
				if (_listproxy != null)
					return _listproxy.Count;

				return _list.Count;
			}
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void Clear()
		{
			if (_lisvosProxy)
				throw new MimeException("Cannot change read-only message.", MimeExceptionStatus.OperationError);

			// proxy
			if (_listproxy != null)
				_listproxy.Clear();
			else
				_list.Clear();

			this.modificationCount++;
		}

		/// <summary>
		/// Removes the value from this mail message.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <exception cref="MimeException">The message is read-only.</exception>
		public void RemoveAt(int index)
		{
			if (this._lisvosProxy)
				throw new MimeException("Cannot change read-only message.", MimeExceptionStatus.OperationError);

			// proxy
			if (_listproxy != null)
				_listproxy.RemoveAt(index);
			else
				_list.RemoveAt(index);

			this.modificationCount++;
		}

		/// <summary>
		/// Adds the value to the end of this mail message.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The index in the PropertyCollectionBase.</returns>
		internal int AddValue(object value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			if (!_itemType.IsInstanceOfType(value))
				throw new ArgumentException("Invalid argument type.", nameof(value));
			if (_lisvosProxy)
				throw new MimeException("Cannot change read-only message.", MimeExceptionStatus.OperationError);

			int res;

			// proxy
			if (_listproxy != null) {
				res = _listproxy.Add(value);
			}
			else
				res = _list.Add(value);


			this.modificationCount++;
			return res;
		}

		/// <summary>
		/// Gets or sets the value at the specified index.
		/// </summary>
		/// <value>The value.</value>
		internal object this[int index]
		{
			get
			{
				// proxy
				if (_listproxy != null)
					return _listproxy[index];

				return _list[index];
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException(nameof(value));
				if (!_itemType.IsInstanceOfType(value))
					throw new ArgumentException("Invalid argument type.", nameof(value));
				if (_lisvosProxy)
					throw new MimeException("Cannot change read-only message.", MimeExceptionStatus.OperationError);

				// proxy
				if (_listproxy != null)
					_listproxy[index] = value;
				else
					_list[index] = value;

				this.modificationCount++;
			}
		}

		/// <summary>
		/// Adds the range.
		/// </summary>
		/// <param name="collection">The collection.</param>
		public virtual void AddRange(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException(nameof(collection));

			foreach (var o in collection) {
				if (o == null)
					throw new ArgumentException("Null item is present in the collection.", nameof(collection));
				if (!_itemType.IsInstanceOfType(o))
					throw new ArgumentException("Invalid item type in the collection.", nameof(collection));
			}

			if (_lisvosProxy)
				throw new MimeException("Cannot change read-only message.", MimeExceptionStatus.OperationError);

			this.modificationCount++;

			// proxy
			if (_listproxy != null) {
				ArrayList list2 = new ArrayList();

				foreach (object o in collection)
					list2.Add(o);

				foreach (object o in list2)
					AddValue(o);

				return;
			}

			// nonproxy
			_list.AddRange(collection);
		}

		internal int AddItem(object value) => AddValue(value);

		internal void SetReadOnly() => _lisvosProxy = true;

		// for initialization only!!!
		internal void ResetModificationCount() => modificationCount = 0;

		#endregion

		#region Proxy

		internal void SetListProxy(HeaderValueCollection.ListProxy p)
		{
			// proxy is nullable
			_listproxy = p;
		}

		internal bool IsProxied
		{
			get
			{
				return !(this._listproxy == null);
			}
		}

		// internal only!
		internal abstract class ListProxy : IEnumerable
		{
			[System.Runtime.CompilerServices.IndexerName("N")]
			abstract public object this[int index]
			{
				get;
				set;
			}

			abstract public int Count
			{
				get;
			}

			abstract public int Add(object value);
			abstract public void RemoveAt(int index);
			abstract public void Clear();

			abstract public IEnumerator GetEnumerator();
		}



		#endregion

		#region IEnumerable Members

		public virtual IEnumerator GetEnumerator()
		{
			if (_listproxy != null)
				return _listproxy.GetEnumerator();

			return _list.GetEnumerator();
		}

		#endregion

		/// <summary>
		/// Gets a value indicating whether the <see cref="HeaderValueCollection"/> is synchronized (thread-safe).
		/// </summary>
		/// <value>
		/// true if the <see cref="IList"/> is synchronized; otherwise, false.
		/// </value>
		public bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Copies the elements of the <see cref="HeaderValueCollection"/> to an array, starting at a particular array index.
		/// </summary>
		/// <param name="array">The one-dimensional array that is the destination of the elements copied from <see cref="HeaderValueCollection"/>. The array must have zero-based indexing.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		public void CopyTo(System.Array array, int index)
		{
			if (array == null)
				throw new ArgumentNullException(nameof(array));

			if (_listproxy != null) {
				var size = Count;
				for (int i = 0; i < size; i++)
					array.SetValue(this[i], index + i);

				return;
			}

			_list.CopyTo(array, index);
		}

		/// <summary>
		/// Returns a copy of this header collection.
		/// </summary>
		public IHeader Clone()
		{
			var coll = (HeaderValueCollection)Activator.CreateInstance(GetType());

			var size = Count;
			for (int i = 0; i < size; i++)
				coll.AddValue(((IHeader)this[i]).Clone());

			coll.modificationCount = modificationCount;

			return coll;
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="HeaderValueCollection"/>.
		/// </summary>
		/// <value>An object that can be used to synchronize access to the <see cref="HeaderValueCollection"/>.</value>
		public object SyncRoot
		{
			get { return _list.SyncRoot; }
		}

		/// <summary>
		/// Encodes header collection.
		/// </summary>
		/// <param name="writer">The writer.</param>
		public abstract void Encode(System.IO.TextWriter writer);
	}
}
