using System;
using System.IO;

namespace Rebex.IO
{
	/// <summary>
	/// An item of the local file system, over FileInfo/DirectoryInfo, shown under the path it was
	/// given by.
	/// </summary>
	internal class LocalFileSystemItem : FileSystemItem
	{
		private readonly FileSystemInfo _info;
		private readonly string _path;

		protected LocalFileSystemItem(FileSystemInfo info, string path)
		{
			_info = info;
			_path = path;
		}

		/// <summary>
		/// The item at fullPath (a directory when one stands there, else a file), shown as path.
		/// </summary>
		public static LocalFileSystemItem Create(string fullPath, string path)
		{
			FileSystemInfo info = Directory.Exists(fullPath) ? new DirectoryInfo(fullPath) : new FileInfo(fullPath);
			return new LocalFileSystemItem(info, path);
		}

		internal FileSystemInfo Info
		{
			get { return _info; }
		}

		public override string Name
		{
			get { return _info.Name; }
		}

		public override string Path
		{
			get { return _path; }
		}

		public override bool IsFile
		{
			get { return _info is FileInfo && _info.Exists; }
		}

		public override bool IsDirectory
		{
			get { return _info is DirectoryInfo && _info.Exists; }
		}

		public override bool IsLink
		{
			get { return _info.Exists && _info.LinkTarget != null; }
		}

		public override long Length
		{
			get { return IsFile ? ((FileInfo)_info).Length : 0; }
		}

		protected override DateTime? GetLastWriteTime()
		{
			return _info.Exists ? _info.LastWriteTime : null;
		}

		protected override DateTime? GetLastAccessTime()
		{
			return _info.Exists ? _info.LastAccessTime : null;
		}

		protected override DateTime? GetCreationTime()
		{
			return _info.Exists ? _info.CreationTime : null;
		}
	}

	/// <summary>
	/// A local item known by its full path.
	/// </summary>
	internal class LocalItem : LocalFileSystemItem
	{
		public LocalItem(FileSystemInfo info) : base(info, info.FullName)
		{
		}

		public string FullPath
		{
			get { return Info.FullName; }
		}
	}
}
