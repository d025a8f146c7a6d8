/*
 * Ordered collection of ImapFolder objects with a name index that keeps folder names unique,
 * case-sensitively, under Hashtable's default comparer. The list holds every folder, and the
 * hashtable maps each non-null name to its folder, so every add and remove updates both. The
 * public Add and RemoveAt lock on the list, which SyncRoot also exposes. Serialization writes only
 * the list and rebuilds the index when read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

namespace Rebex.Net
{
	[Serializable]
	[ComVisible(false)]
	public sealed class ImapFolderCollection : IEnumerable<ImapFolder>, ISerializable
	{
		private readonly Hashtable _nameTable;

		private readonly ArrayList _list;

		public ImapFolderCollection()
			: this(new ArrayList(), new Hashtable())
		{
		}

		/// <summary>
		/// Shares the given containers without copying; used by the public constructor and Clone.
		/// </summary>
		private ImapFolderCollection(ArrayList list, Hashtable nameHash)
		{
			_nameTable = nameHash;
			_list = list;
		}

		private ImapFolderCollection(SerializationInfo info, StreamingContext context)
		{
			_nameTable = new Hashtable();
			_list = (ArrayList)info.GetValue("folderList", typeof(ArrayList));
			for (int i = 0; i < _list.Count; i++)
			{
				ImapFolder imapFolder = (ImapFolder)_list[i];
				// The index is rebuilt from the list; if a stored list repeats a name, the first
				// folder with it is indexed.
				if (imapFolder.Name != null && !_nameTable.Contains(imapFolder.Name))
				{
					_nameTable.Add(imapFolder.Name, imapFolder);
				}
			}
		}

		[SecurityCritical]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("folderList", _list);
		}

		public ImapFolderCollection Clone()
		{
			// Both containers are copied, but the folder objects themselves are shared with the
			// original.
			ArrayList list = (ArrayList)_list.Clone();
			Hashtable nameHash = (Hashtable)_nameTable.Clone();
			return new ImapFolderCollection(list, nameHash);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		public IEnumerator<ImapFolder> GetEnumerator()
		{
			return EnumerableCast.CastEnumerator<ImapFolder>(((IEnumerable)this).GetEnumerator());
		}

		public object SyncRoot
		{
			get
			{
				return _list;
			}
		}

		public void Add(ImapFolder item)
		{
			lock (_list)
			{
				// Checked inside the lock, before any change, so a rejected folder leaves both
				// containers untouched.
				if (item == null)
				{
					throw new ArgumentNullException("item");
				}
				// Folders with a null name are listed but not indexed, so several of them can
				// coexist.
				if (item.Name != null)
				{
					if (_nameTable.Contains(item.Name))
					{
						throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "ImapFolderCollection already contains folder '{0}'.", item.Name), "item");
					}
					_nameTable.Add(item.Name, item);
				}
				_list.Add(item);
			}
		}

		/// <summary>
		/// Unlike Add, this takes no lock and silently ignores a folder whose name is already
		/// present instead of throwing.
		/// </summary>
		internal void Register(ImapFolder folder)
		{
			if (folder.Name != null)
			{
				if (_nameTable.Contains(folder.Name))
				{
					return;
				}
				_nameTable.Add(folder.Name, folder);
			}
			_list.Add(folder);
		}

		public void RemoveAt(int index)
		{
			lock (_list)
			{
				if (index < 0 || index >= _list.Count)
				{
					throw Utils.CreateOutOfRangeException("index", index, "Index is out of the bounds of an array.");
				}
				ImapFolder imapFolder = (ImapFolder)_list[index];
				_list.RemoveAt(index);
				// The index entry is removed by name, keeping list and index in step.
				if (imapFolder.Name != null)
				{
					_nameTable.Remove(imapFolder.Name);
				}
			}
		}

		public int Count
		{
			get
			{
				return _list.Count;
			}
		}

		public ImapFolder this[int index]
		{
			get
			{
				// Indexing goes straight to the list, so an invalid index throws the list's own
				// exception instead of the custom one used by RemoveAt.
				return (ImapFolder)_list[index];
			}
		}
	}
}
