using System;
using System.Collections.Generic;

namespace Rebex.IO
{
	/// <summary>
	/// Compares directory entries by name length, then by name ignoring case.
	/// </summary>
	internal class DirectoryEntryComparer : IComparer<CompoundFileEntry>
	{
		private static DirectoryEntryComparer SharedInstance;

		#region Static constructor

		static DirectoryEntryComparer()
		{
			SharedInstance = new DirectoryEntryComparer();
		}

		#endregion

		public DirectoryEntryComparer()
		{
		}

		#region Instance

		/// <summary>
		/// Gets instance of this comparer.
		/// </summary>
		public static DirectoryEntryComparer Instance
		{
			get { return SharedInstance; }
		}

		#endregion

		#region IComparer<CompoundFileEntry> members

		/// <summary>
		/// Both entries and their Name must be non-null. Shorter names sort first, so "B" comes
		/// before "aa", while "a" and "A" compare equal.
		/// </summary>
		public int Compare(CompoundFileEntry x, CompoundFileEntry y)
		{
			if (x.Name.Length < y.Name.Length)
			{
				return -1;
			}
			if (x.Name.Length > y.Name.Length)
			{
				return 1;
			}
			return StringComparer.OrdinalIgnoreCase.Compare(x.Name, y.Name);
		}

		#endregion
	}
}
