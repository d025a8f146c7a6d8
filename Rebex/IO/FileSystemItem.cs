using System;
using System.Runtime.InteropServices;

namespace Rebex.IO
{
	/// <summary>
	/// An item (file, directory or link) of a local or remote file system.
	/// </summary>
	[ComVisible(false)]
	public abstract class FileSystemItem
	{
		/// <summary>The item's name.</summary>
		public abstract string Name { get; }

		/// <summary>The item's path.</summary>
		public abstract string Path { get; }

		public abstract bool IsFile { get; }

		public abstract bool IsDirectory { get; }

		public abstract bool IsLink { get; }

		/// <summary>Length in bytes.</summary>
		public abstract long Length { get; }

		/// <summary>Last write time, or null when the file system does not tell it.</summary>
		public DateTime? LastWriteTime
		{
			get { return GetLastWriteTime(); }
		}

		/// <summary>Last access time, or null when the file system does not tell it.</summary>
		public DateTime? LastAccessTime
		{
			get { return GetLastAccessTime(); }
		}

		/// <summary>Creation time, or null when the file system does not tell it.</summary>
		public DateTime? CreationTime
		{
			get { return GetCreationTime(); }
		}

		protected abstract DateTime? GetLastWriteTime();

		protected abstract DateTime? GetLastAccessTime();

		protected abstract DateTime? GetCreationTime();
	}
}
