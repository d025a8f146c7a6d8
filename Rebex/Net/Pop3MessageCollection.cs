/*
 * Holds an ordered list of Pop3MessageInfo items plus two hashtable indexes, one by unique ID and
 * one by sequence number. A null unique ID or a sequence number of 0 keeps an item out of the
 * matching index. Every mutating member locks the list object, which SyncRoot also exposes. Public
 * adds and replacements reject duplicate keys with ArgumentException, while AddFromServer reports
 * duplicates as a server protocol violation and can tolerate repeated unique IDs. The indexes are
 * not serialized and are rebuilt after deserialization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;

namespace Rebex.Net
{
	[ComVisible(false)]
	[Serializable]
	public sealed class Pop3MessageCollection : IList<Pop3MessageInfo>, ICollection<Pop3MessageInfo>, IEnumerable<Pop3MessageInfo>, IEnumerable, IDeserializationCallback
	{
		/// <summary>
		/// Maps each non-null UniqueId to its item; it is rebuilt by OnDeserialization because it
		/// is not serialized.
		/// </summary>
		[NonSerialized]
		private Hashtable _byUniqueId;

		/// <summary>
		/// Maps each non-zero SequenceNumber to its item, with the same rebuild rule as the
		/// unique-ID index.
		/// </summary>
		[NonSerialized]
		private Hashtable _bySequenceNumber;

		/// <summary>
		/// Holds item order and serves as the lock object for all synchronized members and
		/// SyncRoot.
		/// </summary>
		private readonly ArrayList _list;

		/// <summary>
		/// Default comparer, created on first use by the Sort overloads and never serialized.
		/// </summary>
		[NonSerialized]
		private Pop3MessageInfoComparer _comparer;

		public Pop3MessageInfo this[int index]
		{
			get
			{
				return (Pop3MessageInfo)_list[index];
			}
			// Replaces an item while keeping both indexes consistent. A key clash is only an error
			// when it belongs to a different item, so writing back the same item, or one that
			// shares the replaced item's keys, passes. For example, slot 0 holds sequence number 5
			// and the new value also has 5: the lookup finds the old item, so no exception is
			// thrown.
			set
			{
				bool lockTaken = false;
				object obj = default(object);
				try
				{
					Monitor.Enter(obj = _list, ref lockTaken);
					// The old item is fetched before anything changes, so an out-of-range index
					// throws from ArrayList and leaves the collection untouched.
					Pop3MessageInfo pop3MessageInfo = (Pop3MessageInfo)_list[index];
					if (value.UniqueId != null)
					{
						Pop3MessageInfo pop3MessageInfo2 = (Pop3MessageInfo)_byUniqueId[value.UniqueId];
						if (pop3MessageInfo2 != null && pop3MessageInfo2 != pop3MessageInfo)
						{
							throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Pop3MessageCollection already contains message with unique ID '{0}'.", value.UniqueId), "item");
						}
					}
					if (value.SequenceNumber != 0)
					{
						Pop3MessageInfo pop3MessageInfo3 = (Pop3MessageInfo)_bySequenceNumber[value.SequenceNumber];
						if (pop3MessageInfo3 != null && pop3MessageInfo3 != pop3MessageInfo)
						{
							throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Pop3MessageCollection already contains message with sequence number '{0}'.", value.SequenceNumber), "item");
						}
					}
					// The old keys are removed before the new ones are added, so Hashtable.Add
					// does not throw when the new value reuses a key of the item it replaces.
					if (pop3MessageInfo.UniqueId != null)
					{
						_byUniqueId.Remove(pop3MessageInfo.UniqueId);
					}
					if (pop3MessageInfo.SequenceNumber != 0)
					{
						_bySequenceNumber.Remove(pop3MessageInfo.SequenceNumber);
					}
					_list[index] = value;
					if (value.UniqueId != null)
					{
						_byUniqueId.Add(value.UniqueId, value);
					}
					if (value.SequenceNumber != 0)
					{
						_bySequenceNumber.Add(value.SequenceNumber, value);
					}
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(obj);
					}
				}
			}
		}

		public int Count => _list.Count;

		bool ICollection<Pop3MessageInfo>.IsReadOnly => false;

		public Pop3MessageCollection()
			: this(new ArrayList(), new Hashtable(), new Hashtable())
		{
		}

		private Pop3MessageCollection(ArrayList list, Hashtable uniqueIdIndex, Hashtable sequenceNumberIndex)
		{
			_byUniqueId = uniqueIdIndex;
			_bySequenceNumber = sequenceNumberIndex;
			_list = list;
		}

		/// <summary>
		/// Both ArrayList.Clone and Hashtable.Clone are shallow, so the clone shares the same
		/// Pop3MessageInfo objects but can be added to or removed from independently. The comparer
		/// is recreated lazily in the clone.
		/// </summary>
		public Pop3MessageCollection Clone()
		{
			return new Pop3MessageCollection((ArrayList)_list.Clone(), (Hashtable)_byUniqueId.Clone(), (Hashtable)_bySequenceNumber.Clone());
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		/// <summary>
		/// Enumerates count items from index; like any ArrayList enumerator, it throws if the list
		/// changes during enumeration, and it takes no lock.
		/// </summary>
		public IEnumerator GetEnumerator(int index, int count)
		{
			return _list.GetEnumerator(index, count);
		}

		/// <summary>
		/// Wraps the non-generic list enumerator in a typed one through EnumeratorHelper.
		/// </summary>
		public IEnumerator<Pop3MessageInfo> GetEnumerator()
		{
			return EnumeratorHelper.CastEnumerator<Pop3MessageInfo>(((IEnumerable)this).GetEnumerator());
		}

		/// <summary>
		/// Returns the same object the mutating members lock, so a caller can hold it to keep the
		/// list stable while enumerating.
		/// </summary>
		public object SyncRoot => _list;

		/// <summary>
		/// Used for items parsed from a server listing. With ignoreDuplicateUniqueId true, a
		/// repeated unique ID still lets the item into the list and the sequence index, but the
		/// unique-ID index keeps pointing at the first item. A repeated sequence number always
		/// throws a Pop3Exception with ServerProtocolViolation, with an error code and the
		/// offending keys added to Data.
		/// </summary>
		internal void AddFromServer(Pop3MessageInfo item, bool ignoreDuplicateUniqueId)
		{
			bool lockTaken = false;
			object obj = default(object);
			try
			{
				Monitor.Enter(obj = _list, ref lockTaken);
				if (item.UniqueId != null)
				{
					if (_byUniqueId.Contains(item.UniqueId))
					{
						if (!ignoreDuplicateUniqueId)
						{
							Exception ex = new Pop3Exception(string.Format(CultureInfo.InvariantCulture, "POP3 message list contains more than one message with an identical unique ID '{0}'.", item.UniqueId), Pop3ExceptionStatus.ServerProtocolViolation);
							ex.Data.Add("errorCode", 30011);
							ex.Data.Add("uniqueId", item.UniqueId);
							ex.Data.Add("sequenceNumber", item.SequenceNumber);
							throw ex;
						}
					}
					else
					{
						_byUniqueId.Add(item.UniqueId, item);
					}
				}
				if (item.SequenceNumber != 0)
				{
					if (_bySequenceNumber.Contains(item.SequenceNumber))
					{
						Exception ex2 = new Pop3Exception(string.Format(CultureInfo.InvariantCulture, "POP3 message list contains more than one message with an identical sequence number '{0}'.", item.SequenceNumber), Pop3ExceptionStatus.ServerProtocolViolation);
						ex2.Data.Add("errorCode", 30010);
						ex2.Data.Add("uniqueId", item.UniqueId);
						ex2.Data.Add("sequenceNumber", item.SequenceNumber);
						throw ex2;
					}
					_bySequenceNumber.Add(item.SequenceNumber, item);
				}
				_list.Add(item);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// Shared by Insert and Add. Null and duplicate keys are checked before anything is
		/// modified.
		/// </summary>
		private void InsertItem(int index, Pop3MessageInfo item)
		{
			bool lockTaken = false;
			object obj = default(object);
			try
			{
				Monitor.Enter(obj = _list, ref lockTaken);
				if (item == null)
				{
					throw new ArgumentNullException("item");
				}
				if (item.UniqueId != null)
				{
					if (_byUniqueId.Contains(item.UniqueId))
					{
						throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Pop3MessageCollection already contains message with unique ID '{0}'.", item.UniqueId), "item");
					}
				}
				if (item.SequenceNumber != 0)
				{
					if (_bySequenceNumber.Contains(item.SequenceNumber))
					{
						throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Pop3MessageCollection already contains message with sequence number '{0}'.", item.SequenceNumber), "item");
					}
				}
				// Any negative index appends, so Insert with a negative index behaves like Add
				// instead of throwing; an index above Count throws from ArrayList.Insert before
				// the indexes are touched.
				if (index >= 0)
				{
					_list.Insert(index, item);
				}
				else
				{
					_list.Add(item);
				}
				// The indexes are filled only once the item is in the list, so a rejected item
				// leaves no entry behind.
				if (item.UniqueId != null)
				{
					_byUniqueId.Add(item.UniqueId, item);
				}
				if (item.SequenceNumber != 0)
				{
					_bySequenceNumber.Add(item.SequenceNumber, item);
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		public void Insert(int index, Pop3MessageInfo item)
		{
			InsertItem(index, item);
		}

		public void Add(Pop3MessageInfo item)
		{
			InsertItem(-1, item);
		}

		/// <summary>
		/// Returns false when the item is absent instead of throwing. Presence is tested with
		/// ArrayList.Contains, which relies on Equals, and the index entries are then removed by
		/// the item's keys.
		/// </summary>
		bool ICollection<Pop3MessageInfo>.Remove(Pop3MessageInfo item)
		{
			bool lockTaken = false;
			object obj = default(object);
			try
			{
				Monitor.Enter(obj = _list, ref lockTaken);
				if (item == null)
				{
					throw new ArgumentNullException("item");
				}
				
				if (!_list.Contains(item))
				{
					return false;
				}
				
				_list.Remove(item);
				
				if (item.UniqueId != null)
				{
					_byUniqueId.Remove(item.UniqueId);
				}
				if (item.SequenceNumber != 0)
				{
					_bySequenceNumber.Remove(item.SequenceNumber);
				}
				return true;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// Throwing variant of the ICollection Remove, used by the key-based Remove overloads.
		/// </summary>
		public void Remove(Pop3MessageInfo item)
		{
			if (!((ICollection<Pop3MessageInfo>)this).Remove(item))
			{
				throw new ArgumentException("Pop3MessageCollection does not contain the message.", "item");
			}
		}

		/// <summary>
		/// Finds the item through the index and removes it. The nested Remove takes the same lock
		/// again, which Monitor allows on the owning thread. A null uniqueId makes the Hashtable
		/// lookup throw ArgumentNullException.
		/// </summary>
		public void Remove(string uniqueId)
		{
			bool lockTaken = false;
			object obj = default(object);
			try
			{
				Monitor.Enter(obj = _list, ref lockTaken);
				Pop3MessageInfo pop3MessageInfo = (Pop3MessageInfo)_byUniqueId[uniqueId];
				if (pop3MessageInfo == null)
				{
					throw new ArgumentException("Pop3MessageCollection does not contain the message.", "item");
				}
				Remove(pop3MessageInfo);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// Sequence number 0 is never indexed, so Remove(0) always throws.
		/// </summary>
		public void Remove(int sequenceNumber)
		{
			bool lockTaken = false;
			object obj = default(object);
			try
			{
				Monitor.Enter(obj = _list, ref lockTaken);
				Pop3MessageInfo pop3MessageInfo = (Pop3MessageInfo)_bySequenceNumber[sequenceNumber];
				if (pop3MessageInfo == null)
				{
					throw new ArgumentException("Pop3MessageCollection does not contain the message.", "item");
				}
				Remove(pop3MessageInfo);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// The bounds check raises a library out-of-range exception before the list or indexes are
		/// touched.
		/// </summary>
		public void RemoveAt(int index)
		{
			bool lockTaken = false;
			object obj = default(object);
			try
			{
				Monitor.Enter(obj = _list, ref lockTaken);
				if (index < 0 || index >= _list.Count)
				{
					throw ArgumentExceptionHelper.CreateOutOfRange("index", index, "Index is out of the bounds of an array.");
				}
				Pop3MessageInfo pop3MessageInfo = (Pop3MessageInfo)_list[index];
				_list.RemoveAt(index);
				if (pop3MessageInfo.UniqueId != null)
				{
					_byUniqueId.Remove(pop3MessageInfo.UniqueId);
				}
				if (pop3MessageInfo.SequenceNumber != 0)
				{
					_bySequenceNumber.Remove(pop3MessageInfo.SequenceNumber);
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// Returns null when no item has that key; the lookup takes no lock.
		/// </summary>
		public Pop3MessageInfo Find(string uniqueId)
		{
			return (Pop3MessageInfo)_byUniqueId[uniqueId];
		}

		public Pop3MessageInfo Find(int sequenceNumber)
		{
			return (Pop3MessageInfo)_bySequenceNumber[sequenceNumber];
		}

		/// <summary>
		/// Sorting reorders only the list; the indexes map keys to items, not positions, so they
		/// stay valid.
		/// </summary>
		public void Sort()
		{
			bool lockTaken = false;
			object obj = default(object);
			try
			{
				Monitor.Enter(obj = _list, ref lockTaken);
				if (_comparer == null)
				{
					_comparer = new Pop3MessageInfoComparer();
				}
				_list.Sort(_comparer);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// A null comparer falls back to the shared default one, which is created outside the lock.
		/// </summary>
		public void Sort(IComparer comparer)
		{
			if (comparer == null)
			{
				if (_comparer == null)
				{
					_comparer = new Pop3MessageInfoComparer();
				}
				comparer = _comparer;
			}
			bool lockTaken = false;
			object obj = default(object);
			try
			{
				Monitor.Enter(obj = _list, ref lockTaken);
				_list.Sort(comparer);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// Sorts count items starting at index, with the same null-comparer fallback.
		/// </summary>
		public void Sort(int index, int count, IComparer comparer)
		{
			if (comparer == null)
			{
				if (_comparer == null)
				{
					_comparer = new Pop3MessageInfoComparer();
				}
				comparer = _comparer;
			}
			bool lockTaken = false;
			object obj = default(object);
			try
			{
				Monitor.Enter(obj = _list, ref lockTaken);
				_list.Sort(index, count, comparer);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// Empties the list and both indexes under one lock, so no reader holding SyncRoot sees
		/// them out of step.
		/// </summary>
		public void Clear()
		{
			bool lockTaken = false;
			object obj = default(object);
			try
			{
				Monitor.Enter(obj = _list, ref lockTaken);
				_list.Clear();
				_byUniqueId.Clear();
				_bySequenceNumber.Clear();
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		public void CopyTo(Pop3MessageInfo[] array, int arrayIndex)
		{
			bool lockTaken = false;
			object obj = default(object);
			try
			{
				Monitor.Enter(obj = _list, ref lockTaken);
				_list.CopyTo(array, arrayIndex);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		public int IndexOf(Pop3MessageInfo item)
		{
			bool lockTaken = false;
			object obj = default(object);
			try
			{
				Monitor.Enter(obj = _list, ref lockTaken);
				return _list.IndexOf(item);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		public bool Contains(Pop3MessageInfo item)
		{
			bool lockTaken = false;
			object obj = default(object);
			try
			{
				Monitor.Enter(obj = _list, ref lockTaken);
				return _list.Contains(item);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// Rebuilds both indexes from the serialized list. When a key repeats, the first item keeps
		/// the entry and later ones are skipped instead of throwing.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			_byUniqueId = new Hashtable();
			_bySequenceNumber = new Hashtable();
			for (int i = 0; i < _list.Count; i++)
			{
				Pop3MessageInfo pop3MessageInfo = (Pop3MessageInfo)_list[i];
				if (pop3MessageInfo.UniqueId != null && !_byUniqueId.Contains(pop3MessageInfo.UniqueId))
				{
					_byUniqueId.Add(pop3MessageInfo.UniqueId, pop3MessageInfo);
				}
				if (pop3MessageInfo.SequenceNumber != 0 && !_bySequenceNumber.Contains(pop3MessageInfo.SequenceNumber))
				{
					_bySequenceNumber.Add(pop3MessageInfo.SequenceNumber, pop3MessageInfo);
				}
			}
		}
	}
}
