/*
 * Carries one raw listing line and its parsed item to a handler, whose calls to Ignore or Abort
 * set flags that only derived classes can read.
 */
using System;
using System.Runtime.InteropServices;
using Rebex.IO;

namespace Rebex.Net
{
	[Serializable]
	[ComVisible(false)]
	public class ListItemReceivedEventArgs : EventArgs
	{
		private readonly String rawLine;
		private readonly FileSystemItem item;
		/// <summary>
		/// Both flags start false, and once set they cannot be cleared.
		/// </summary>
		private Boolean aborted;
		private Boolean ignored;

		public ListItemReceivedEventArgs(String rawLine, FileSystemItem item)
		{
			this.rawLine = rawLine;
			this.item = item;
		}

		public String RawLine
		{
			get { return rawLine; }
		}

		public FileSystemItem Item
		{
			get { return item; }
		}

		public void Ignore()
		{
			ignored = true;
		}

		public void Abort()
		{
			aborted = true;
		}

		protected Boolean Ignored
		{
			get { return ignored; }
		}

		protected Boolean Aborted
		{
			get { return aborted; }
		}
	}
}
