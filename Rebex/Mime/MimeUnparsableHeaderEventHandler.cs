/*
 * Delegate for handlers that receive the sender object and a MimeUnparsableHeaderEventArgs.
 */
using System;
using System.Runtime.InteropServices;

namespace Rebex.Mime
{
	[ComVisible(false)]
	public delegate void MimeUnparsableHeaderEventHandler(
		Object sender,
		MimeUnparsableHeaderEventArgs e
	);
}
