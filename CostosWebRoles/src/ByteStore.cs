/*
 * Keeps bytes in a list, storing each through Encode and reading it back through Decode, both
 * keyed by the byte's index.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ByteStore : CloneableBase, IDisposable
{
	private List<byte> bytes = new List<byte>();

	public int Count => bytes.Count;

	public void Clear()
	{
		bytes.Clear();
	}

	public CloneableBase CreateNew()
	{
		return new ByteStore();
	}

	public void Dispose()
	{
		Clear();
		bytes = null;
	}

	public void ReadAt(int index, out byte value)
	{
		value = Decode(bytes[index], index);
	}

	/// <summary>
	/// Writing past the end fills the gap with encoded zeros first: with 2 stored bytes and index
	/// 4, slots 2 and 3 each get an encoded 0 before the value is appended at 4.
	/// </summary>
	public void WriteAt(int index, ref byte value)
	{
		int count = bytes.Count;
		while (true)
		{
			if (count > index)
			{
				bytes[index] = Encode(value, index);
				return;
			}
			if (count == index)
			{
				bytes.Add(Encode(value, count));
				return;
			}
			bytes.Add(Encode(0, count));
			count++;
		}
	}
}
