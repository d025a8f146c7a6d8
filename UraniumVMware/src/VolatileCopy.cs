using System;
using System.Threading;

internal static class VolatileCopy
{
	private static int source;

	private static int sink;

	static VolatileCopy()
	{
	}

	/// <summary>
	/// Each overload reads one shared static field and writes the read value into another, so
	/// callers all see the same source.
	/// </summary>
	public static void CopyVolatile(ref byte value)
	{
		value = (byte)Volatile.Read(ref source);
		Volatile.Write(ref sink, value);
	}

	public static void CopyVolatile(ref int value)
	{
		value = Volatile.Read(ref source);
		Volatile.Write(ref sink, value);
	}

	public static void CopyVolatile(ref long value)
	{
		value = Volatile.Read(ref source);
		// The long is cut to int before it is written, so the sink only ever holds 32 bits.
		Volatile.Write(ref sink, (int)value);
	}

	public static void CopyVolatile(ref char value)
	{
		value = (char)Volatile.Read(ref source);
		Volatile.Write(ref sink, value);
	}

	public static void ClearArray(Array array, int index, int count)
	{
		Array.Clear(array, index, count);
	}

	public static void ClearArray(Array array)
	{
		// Clears the whole first dimension from index 0.
		ClearArray(array, 0, array.GetLength(0));
	}
}
