/*
 * Marks a slice of a byte array, stamped with its UTC creation time.
 */
using System;

internal sealed class ByteBuffer
{
	public byte[] Data;

	public int Offset;

	public int Length;

	public DateTime CreatedAt = DateTime.UtcNow.AddTicks(1L);
}
