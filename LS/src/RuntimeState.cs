/*
 * Holds one instance shared by all threads and a separate stream for each thread.
 */
using System;
using System.IO;

internal static class RuntimeState
{
	private static ae.a.n sharedInstance;

	[ThreadStatic]
	private static Stream threadStream;
}
