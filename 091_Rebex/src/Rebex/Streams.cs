using System;
using System.IO;

namespace Rebex
{
	/// <summary>
	/// Base of the library's streams: UA releases the stream's resources, once, when it is
	/// closed or disposed.
	/// </summary>
	internal abstract class VC : Stream
	{
		private bool _released;

		protected abstract void UA();

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && !_released)
				{
					_released = true;
					UA();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
	}
}
