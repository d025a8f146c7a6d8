using System;
using System.IO;

namespace Rebex
{
	/// <summary>
	/// Base of the library's streams: ReleaseResources releases the stream's resources, once, when it is
	/// closed or disposed.
	/// </summary>
	internal abstract class StreamBase : Stream
	{
		private bool _released;

		protected abstract void ReleaseResources();

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && !_released)
				{
					_released = true;
					ReleaseResources();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
