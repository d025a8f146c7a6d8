using System;
using System.Collections.Generic;

namespace Rebex.IO
{
	/// <summary>
	/// Compares directory entries by name length, then by name ignoring case.
	/// </summary>
	internal class DirectoryEntryComparer : IComparer<NJO>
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

		#region IComparer<NJO> members

		/// <summary>
		/// Both entries and their YC must be non-null. Shorter names sort first, so "B" comes
		/// before "aa", while "a" and "A" compare equal.
		/// </summary>
		public int Compare(NJO x, NJO y)
		{
			if (x.YC.Length < y.YC.Length)
			{
				return -1;
			}
			if (x.YC.Length > y.YC.Length)
			{
				return 1;
			}
			return StringComparer.OrdinalIgnoreCase.Compare(x.YC, y.YC);
		}

		#endregion
	}
}
