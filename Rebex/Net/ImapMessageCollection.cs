using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;


namespace Rebex.Net
{
	/// <summary>
	/// Represents a collection of messages.
	/// </summary>
	[ComVisible(false)]
	[Serializable]
	public sealed class ImapMessageCollection : IList<ImapMessageInfo>, IDeserializationCallback
	{
		#region Fields

		/// <summary>
		/// Kept out of the serialized form and rebuilt from _list in OnDeserialization, so _list is
		/// the only source of truth after a round trip.
		/// </summary>
		[NonSerialized]
		private Hashtable mf_uniqueids;

		[NonSerialized]
		private Hashtable mf_seqnumbers;

		private readonly ArrayList _list;

		[NonSerialized]
		private ImapMessageInfoComparer _comparer;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="ImapMessageCollection" /> class, default constructor.
		/// </summary>
		public ImapMessageCollection()
			: this(new ArrayList(), new Hashtable(), new Hashtable())
		{
		}

		#endregion

		#region IClonable

		/// <summary>
		/// Creates a copy of the <see cref="ImapMessageCollection" />.
		/// </summary>
		public ImapMessageCollection Clone()
		{
			// The clone copies the list and lookups shallowly, so both collections share the same
			// ImapMessageInfo objects.
			return new ImapMessageCollection((ArrayList) _list.Clone(), (Hashtable) mf_uniqueids.Clone(),
				(Hashtable) mf_seqnumbers.Clone());
		}

		#endregion

		#region Conversion

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <param name="index">The index in the <see cref="ImapMessageCollection" /> to begin enumerating at.</param>
		/// <param name="count">The number of elements in the range to enumerate.</param>
		/// <returns>
		/// An <see cref="IEnumerator" />, which can be used to iterate through the <see cref="ImapMessageCollection" />.
		/// </returns>
		public IEnumerator GetEnumerator(int index, int count)
		{
			return _list.GetEnumerator(index, count);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the <see cref="ImapMessageCollection" />.
		/// </summary>
		public IEnumerator<ImapMessageInfo> GetEnumerator()
		{
			// Wraps the non-generic list enumerator. Changing the collection while enumerating
			// invalidates it, as with ArrayList.
			return EnumerableCast.CastEnumerator<ImapMessageInfo>(((IEnumerable) this).GetEnumerator());
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="ImapMessageCollection" />.
		/// </summary>
		/// <value>An object that can be used to synchronize access to the <see cref="ImapMessageCollection" />.</value>
		public object SyncRoot
		{
			// Every internal lock uses _list, so external code that locks SyncRoot is serialized
			// with the collection's own writes.
			get { return _list; }
		}

		#endregion

		#region Insert, Add

		void ValidateItem(int index, ImapMessageInfo item)
		{
			// The lookup tables are filled only after both checks pass and the item is in _list,
			// so a failed add leaves no lookup entry behind.
			lock (_list)
			{
				// A null unique ID and a sequence number of 0 both mean "not set". Such items go
				// into _list but get no lookup entry, so any number of them can coexist.
				if (item == null)
					throw new ArgumentNullException("item");
				// unique ID
				if (item.UniqueId != null)
				{
					if (mf_uniqueids.Contains(item.UniqueId))
					{
						// Invariant culture keeps the exception text the same whatever the thread
						// culture is.
						NumberFormatInfo NFI = CultureInfo.InvariantCulture.NumberFormat;
						throw new ArgumentException(
							String.Format(NFI,
								"ImapMessageCollection already contains message with unique ID '{0}'.", item.UniqueId),
							"item");
					}
				}
				// sequence number
				if (item.SequenceNumber != 0)
				{
					if (mf_seqnumbers.Contains(item.SequenceNumber))
					{
						NumberFormatInfo NFI = CultureInfo.InvariantCulture.NumberFormat;
						throw new ArgumentException(
							String.Format(NFI,
								"ImapMessageCollection already contains message with sequence number '{0}'.",
								item.SequenceNumber),
							"item");
					}
				}
				// add
				if (index >= 0)
					_list.Insert(index, item);
				else
					_list.Add(item);
				if (item.UniqueId != null)
					mf_uniqueids.Add(item.UniqueId, item);
				if (item.SequenceNumber != 0)
					mf_seqnumbers.Add(item.SequenceNumber, item);
			}
		}

		/// <summary>
		/// Inserts element into the ImapMessageCollection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.</param>
		/// <param name="item">ImapMessageInfo element to insert.</param>
		public void Insert(int index, ImapMessageInfo item)
		{
			ValidateItem(index, item);
		}

		/// <summary>
		/// Adds an element to the end of the ImapMessageCollection.
		/// </summary>
		public void Add(ImapMessageInfo item)
		{
			ValidateItem(-1, item);
		}

		#endregion

		/// <summary>
		/// Bit 2 of flags decides whether messages lacking a unique ID are pulled out. Each one
		/// found is removed from _list and from the sequence-number lookup, and its sequence number
		/// is returned. The result is null when the bit is clear or nothing matched, never an empty
		/// set.
		/// </summary>
		internal ImapMessageSet GetUnknownIds(int flags)
		{
			// unknown are messages without unique id
			if ((flags & 2) != 2)
				return null;

			ImapMessageSet ret = new ImapMessageSet();

			// obtain the sequence numbers and remove them from the collection
			for (int i = 0; i < _list.Count; i++)
			{
				ImapMessageInfo item = (ImapMessageInfo) _list[i];
				if (item.UniqueId == null)
				{
					_list.RemoveAt(i);
					mf_seqnumbers.Remove(item.SequenceNumber);
					// Steps back after RemoveAt so the element that moved into slot i is examined
					// next instead of being skipped.
					i--;

					ret.Add(item.SequenceNumber);
				}
			}

			if (ret.RangesCount > 0)
				return ret;

			return null;
		}

		/// <summary>
		/// Values of type at or above 0x10000000 are not treated as ImapListFields: the new item
		/// starts with no fields, and the last SetFlag argument becomes false. Lower values are
		/// cast and passed through.
		/// </summary>
		internal void SetUidMapEntryValue(int sequenceNumber, string key, object value, int type)
		{
			// find or create the message info
			ImapMessageInfo item = Find(sequenceNumber);
			if (item == null)
			{
				if (type < 0x10000000)
					item = new ImapMessageInfo(sequenceNumber, (ImapListFields) type);
				else
					item = new ImapMessageInfo(sequenceNumber, 0);
				// Added directly, without ValidateItem or the lock, because Find just showed that
				// this sequence number is missing from the lookup.
				_list.Add(item);
				mf_seqnumbers.Add(sequenceNumber, item);
			}

			// set
			if (key == null)
				return;
			if (key == "UID") // set unique id
			{
				string uniqueId = (string) value;
				// When the unique ID is already mapped, the existing mapping is kept, even if it
				// points to a different item.
				if (!mf_uniqueids.Contains(uniqueId))
					mf_uniqueids.Add(uniqueId, item);
			}
			item.SetValue(key, value, type < 0x10000000);
		}

		#region Methods

		bool ICollection<ImapMessageInfo>.Remove(ImapMessageInfo item)
		{
			lock (_list)
			{
				if (item == null)
					throw new ArgumentNullException("item");
				// Contains and Remove on ArrayList go by Equals, while the lookups are keyed by
				// the item's own ID and number.
				if (!_list.Contains(item))
					return false;
				_list.Remove(item);
				if (item.UniqueId != null)
					mf_uniqueids.Remove(item.UniqueId);
				if (item.SequenceNumber != 0)
					mf_seqnumbers.Remove(item.SequenceNumber);
				return true;
			}
		}

		/// <summary>
		/// Removes an item from the ImapMessageCollection collection.
		/// </summary>
		/// <param name="item">The <see cref="ImapMessageInfo" /> to remove from the ImapMessageCollection.</param>
		public void Remove(ImapMessageInfo item)
		{
			// The message names ImapFolderCollection, but this method is on the message
			// collection.
			if (!((ICollection<ImapMessageInfo>) this).Remove(item))
			{
				throw new ArgumentException("ImapFolderCollection does not contain the message.", "item");
			}
		}

		/// <summary>
		/// Removes an item from the ImapMessageCollection collection and based on the specified UniqueId.
		/// </summary>
		/// <param name="uniqueId">UniqueId of the message that has to be removed from the <see cref="ImapMessageCollection" />.</param>
		/// <exception cref="ArgumentException"><paramref name="uniqueId"/> did not match any <see cref="ImapMessageInfo"/> instance that contains it.</exception>
		public void Remove(string uniqueId)
		{
			lock (_list)
			{
				ImapMessageInfo item = (ImapMessageInfo) mf_uniqueids[uniqueId];
				if (item == null)
				{
					throw new ArgumentException("ImapFolderCollection does not contain the message.", "item");
				}
				// Lock recursion on the same monitor is allowed, so calling Remove while holding
				// the lock does not deadlock.
				Remove(item);
			}
		}

		/// <summary>
		/// Removes an item from the ImapMessageCollection collection and based on the specified SequenceNumber.
		/// </summary>
		/// <param name="sequenceNumber">SequenceNumber of the message that has to be removed from the <see cref="ImapMessageCollection" />.</param>
		/// <exception cref="ArgumentException"><paramref name="sequenceNumber"/> did not match any <see cref="ImapMessageInfo"/> instance that contains it.</exception>
		public void Remove(int sequenceNumber)
		{
			lock (_list)
			{
				ImapMessageInfo item = (ImapMessageInfo) mf_seqnumbers[sequenceNumber];
				if (item == null)
				{
					throw new ArgumentException("ImapFolderCollection does not contain the message.", "item");
				}
				Remove(item);
			}
		}

		/// <summary>
		/// Removes an item from the ImapMessageCollection collection and based on the specified index.
		/// </summary>
		/// <param name="index">The index of the <see cref="ImapMessageInfo" /> to remove from the ImapMessageCollection.</param>
		public void RemoveAt(int index)
		{
			lock (_list)
			{
				if (index < 0 || index >= _list.Count) 
					throw Utils.CreateOutOfRangeException("index", index, "Index is out of the bounds of an array.");

				ImapMessageInfo item = (ImapMessageInfo)_list[index];
				_list.RemoveAt(index);
				if (item.UniqueId != null)
					mf_uniqueids.Remove(item.UniqueId);
				if (item.SequenceNumber != 0)
					mf_seqnumbers.Remove(item.SequenceNumber);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the number of elements actually contained in the ImapMessageCollect.
		/// </summary>
		/// <value>The number of elements actually contained in the ImapMessageCollect.</value>
		/// <remarks>
		/// Retrieving the value of this property is an O(1) operation.
		/// </remarks>
		public int Count
		{
			get { return _list.Count; }
		}

		/// <summary>
		/// Gets or sets the <see cref="ImapMessageInfo" /> element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to get or set.</param>
		/// <returns><see cref="ImapMessageInfo" /> at the specified index</returns>
		public ImapMessageInfo this[int index]
		{
			// Reads take no lock; callers that mix reads with writes on other threads can lock
			// SyncRoot.
			get { return (ImapMessageInfo) _list[index]; }
			set
			{
				lock (_list)
				{
					// Replacing an item with one that carries its own ID or number is allowed.
					// Only a clash with a different item is rejected, so both checks run before
					// anything is changed.
					ImapMessageInfo old = (ImapMessageInfo) _list[index];
					// value is not checked for null; a null value throws NullReferenceException
					// here.
					if (value.UniqueId != null)
					{
						ImapMessageInfo mi = (ImapMessageInfo) mf_uniqueids[value.UniqueId];
						if (mi != null && !ReferenceEquals(mi, old))
						{
							NumberFormatInfo NFI = CultureInfo.InvariantCulture.NumberFormat;
							throw new ArgumentException(
								string.Format(NFI,
									"ImapMessageCollection already contains message with unique ID '{0}'.",
									value.UniqueId),
								"item");
						}
					}
					if (value.SequenceNumber != 0)
					{
						ImapMessageInfo mi = (ImapMessageInfo) mf_seqnumbers[value.SequenceNumber];
						if (mi != null && !ReferenceEquals(mi, old))
						{
							NumberFormatInfo NFI = CultureInfo.InvariantCulture.NumberFormat;
							throw new ArgumentException(
								string.Format(NFI,
									"ImapMessageCollection already contains message with sequence number '{0}'.",
									value.SequenceNumber),
								"item");
						}
					}
					// The old entries are removed before the new ones are added. Otherwise Add
					// would throw when value keeps old's unique ID or sequence number.
					if (old.UniqueId != null)
						mf_uniqueids.Remove(old.UniqueId);
					if (old.SequenceNumber != 0)
						mf_seqnumbers.Remove(old.SequenceNumber);
					_list[index] = value;
					if (value.UniqueId != null)
						mf_uniqueids.Add(value.UniqueId, value);
					if (value.SequenceNumber != 0)
						mf_seqnumbers.Add(value.SequenceNumber, value);
				}
			}
		}

		/// <summary>
		/// Searches for the <see cref="ImapMessageInfo"/> with specified unique id.
		/// </summary>
		/// <param name="uniqueId">Unique id of the <see cref="ImapMessageInfo"/> to be found.</param>
		/// <returns>
		/// <see cref="ImapMessageInfo"/> of unique id <paramref name="uniqueId"/> or
		/// <see langword="null"/> if not present in the collection.
		/// </returns>
		public
			ImapMessageInfo Find(string uniqueId)
		{
			// Hashtable indexers return null for a missing key, which is how Find signals absence.
			// A null uniqueId makes Hashtable throw.
			return (ImapMessageInfo) mf_uniqueids[uniqueId];
		}

		/// <summary>
		/// Searches for the <see cref="ImapMessageInfo"/> with specified sequence number.
		/// </summary>
		/// <param name="sequenceNumber">Sequence number of the <see cref="ImapMessageInfo"/> to be found.</param>
		/// <returns>
		/// <see cref="ImapMessageInfo"/> of sequence number <paramref name="sequenceNumber"/> or
		/// <see langword="null"/> if not present in the collection.
		/// </returns>
		public
			ImapMessageInfo Find(int sequenceNumber)
		{
			return (ImapMessageInfo) mf_seqnumbers[sequenceNumber];
		}

		/// <summary>
		/// Converts unique IDs from the collection to <see cref="ImapMessageSet"/>
		/// of unique IDs.
		/// </summary>
		/// <returns>The <see cref="ImapMessageSet"/> instance containing
		/// the unique IDs from the collection.</returns>
		/// <exception cref="InvalidOperationException">
		/// There are no unique IDs in the collection. Use <see cref="ToSequenceNumberMessageSet"/>
		/// instead.</exception>
		public ImapMessageSet ToUniqueIdMessageSet()
		{
			return ToMessageSet(false);
		}

		/// <summary>
		/// Converts sequence numbers from the collection to <see cref="ImapMessageSet"/>
		/// of sequence numbers.
		/// </summary>
		/// <returns>The <see cref="ImapMessageSet"/> instance containing
		/// the sequence numbers from the collection.</returns>
		/// <exception cref="InvalidOperationException">
		/// There are no sequenc numbers in the collection. Use <see cref="ToUniqueIdMessageSet"/>
		/// instead.</exception>
		public ImapMessageSet ToSequenceNumberMessageSet()
		{
			return ToMessageSet(true);
		}

		/// <summary>
		/// An empty collection yields an empty set. A non-empty collection where no item has the
		/// requested key throws instead. Items missing the key are left out, for example items with
		/// sequence numbers 3, 0 and 7 give a set of 3 and 7.
		/// </summary>
		private ImapMessageSet ToMessageSet(bool useSeqNumbers)
		{
			if (_list.Count == 0)
				return new ImapMessageSet();

			// copy the items
			ArrayList numbers = new ArrayList();
			foreach (ImapMessageInfo item in _list)
			{
				if (useSeqNumbers)
				{
					if (item.SequenceNumber != 0)
						numbers.Add(item.SequenceNumber);
				}
				else
				{
					if (item.UniqueId != null)
						numbers.Add(item.UniqueId);
				}
			}
			ImapMessageSet ret;
			if (useSeqNumbers)
				ret = new ImapMessageSet((int[]) numbers.ToArray(typeof (int)));
			else
				ret = new ImapMessageSet((string[]) numbers.ToArray(typeof (string)));
			if (ret.RangesCount == 0)
			{
				if (useSeqNumbers)
				{
					throw new
						InvalidOperationException("No message info with sequence number found in the collection.");
				}
				throw new InvalidOperationException("No message info with unique IDs found in the collection.");
			}
			return ret;
		}

		/// <summary>
		/// Lookups for fields that are no longer requested are cleared. Find by that key then
		/// returns null for every item, and _list stays unchanged.
		/// </summary>
		internal void CleanFlags(ImapListFields flags)
		{
			foreach (ImapMessageInfo item in _list)
				item.CleanupInvalidFields(flags);

			// remove hashtables if not needed
			if ((flags & ImapListFields.UniqueId) != ImapListFields.UniqueId)
				mf_uniqueids.Clear();
			if ((flags & ImapListFields.SequenceNumber) != ImapListFields.SequenceNumber)
				mf_seqnumbers.Clear();
		}

		#endregion

		#region Sort

		/// <summary>
		/// Sorts array of <see cref="ImapMessageInfo"/> using the default <see cref="ImapMessageInfoComparer"/>.
		/// </summary>
		public void Sort()
		{
			lock (_list)
			{
				// The comparer is created lazily and not serialized, so after deserialization it
				// is null until the first sort.
				if (_comparer == null)
					_comparer = new ImapMessageInfoComparer();
				// Sorting reorders only _list. The lookups are keyed by value, not by index, so
				// they stay valid.
				_list.Sort(_comparer);
			}
		}

		/// <summary>
		/// Sorts array of <see cref="ImapMessageInfo"/> using the specified comparer.
		/// </summary>
		/// <param name="comparer">The IComparer compliant comparer used for sorting.</param>
		public void Sort(IComparer comparer)
		{
			// A null comparer falls back to the default. Unlike Sort(), the lazy creation here
			// happens outside the lock.
			if (comparer == null)
			{
				if (_comparer == null)
					_comparer = new ImapMessageInfoComparer();
				comparer = _comparer;
			}

			lock (_list)
			{
				_list.Sort(comparer);
			}
		}

		/// <summary>
		/// Sorts a range of elements in the ImapMessageCollection collection using the specified comparer.
		/// </summary>
		/// <param name="index">The zero-based <see cref="ImapMessageCollection" /> index of the range to sort.</param>
		/// <param name="count">The length of the range to sort.</param>
		/// <param name="comparer">An implementation of the <see cref="IComparer" /> object to use when comparing elements, or <see langword="null" /> to use the default comparer <see cref="ImapMessageInfoComparer" />.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="index" /> is less than zero.-or- <paramref name="count" /> is less than zero.</exception>
		public void Sort(int index, int count, IComparer comparer)
		{
			if (comparer == null)
			{
				if (_comparer == null)
					_comparer = new ImapMessageInfoComparer();
				comparer = _comparer;
			}

			lock (_list)
			{
				_list.Sort(index, count, comparer);
			}
		}

		#endregion

		#region ICollection methods

		bool ICollection<ImapMessageInfo>.IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Clears all entries in the collection.
		/// </summary>
		public
			void Clear()
		{
			lock (_list)
			{
				_list.Clear();
				mf_uniqueids.Clear();
				mf_seqnumbers.Clear();
			}
		}

		/// <summary>
		/// Copies the <see cref="ImapMessageCollection" /> to the given array at the specific position.
		/// </summary>
		/// <param name="array">The array, which must have the same rank as <see cref="ImapMessageCollection" />.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		public
			void CopyTo(ImapMessageInfo[] array, int arrayIndex)
		{
			lock (_list)
			{
				_list.CopyTo(array, arrayIndex);
			}
		}

		/// <summary>
		/// Returns index of the given item in the <see cref="ImapMessageCollection" />.
		/// </summary>
		/// <param name="item">The item to look for.</param>
		/// <returns>The index of the given item.</returns>
		public int IndexOf(ImapMessageInfo item)
		{
			lock (_list)
			{
				return _list.IndexOf(item);
			}
		}

		/// <summary>
		/// Determines whether the <see cref="ImapMessageCollection" /> contains a specific element.
		/// </summary>
		/// <param name="item">The <see cref="ImapMessageInfo" /> to locate in the <see cref="ImapMessageCollection" />.</param>
		/// <returns><see langword="true" /> if item is found in the <see cref="ImapMessageCollection" />; otherwise, <see langword="false" />.</returns>
		public bool Contains(ImapMessageInfo item)
		{
			lock (_list)
			{
				return _list.Contains(item);
			}
		}

		#endregion

		#region Serialization

		/// <summary>
		/// Runs after the whole graph is deserialized, so the items in _list are complete by now.
		/// Both lookups are rebuilt from scratch, and when two items share a unique ID or sequence
		/// number, the first one in list order wins instead of throwing.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			mf_uniqueids = new Hashtable();
			mf_seqnumbers = new Hashtable();
			for (int i = 0; i < _list.Count; i++)
			{
				ImapMessageInfo item = (ImapMessageInfo) _list[i];

				// unique id
				if (item.UniqueId != null)
				{
					if (!mf_uniqueids.Contains(item.UniqueId))
						mf_uniqueids.Add(item.UniqueId, item);
				}
				// sequence number
				if (item.SequenceNumber != 0)
				{
					if (!mf_seqnumbers.Contains(item.SequenceNumber))
						mf_seqnumbers.Add(item.SequenceNumber, item);
				}
			}
		}

		#endregion

		/// <summary>
		/// Takes ownership of the passed containers without copying them. Callers must supply
		/// lookups that match list.
		/// </summary>
		private ImapMessageCollection(ArrayList list, Hashtable uniqueIds, Hashtable seqNumbers)
		{
			mf_uniqueids = uniqueIds;
			mf_seqnumbers = seqNumbers;

			_list = list;
		}
	}
}
