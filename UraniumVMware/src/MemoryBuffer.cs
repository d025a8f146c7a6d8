using System;
using System.IO;

/// <summary>
/// A growable byte stream over an array; origin, position, length and capacity are absolute indexes
/// into buffer.
/// </summary>
internal sealed class MemoryBuffer : IDisposable
{
	private byte[] buffer;

	private int origin;

	private int position;

	private int length;

	private int capacity;

	private bool expandable;

	private bool writable;

	private bool isOpen;

	private bool disposed;

	public MemoryBuffer()
		: this(0)
	{
	}

	public MemoryBuffer(int initialCapacity)
	{
		if (initialCapacity < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		buffer = new byte[initialCapacity];
		capacity = initialCapacity;
		// Only buffers the class allocates can grow, and a caller-supplied array is never
		// reallocated.
		expandable = true;
		writable = true;
		origin = 0;
		isOpen = true;
	}

	public MemoryBuffer(byte[] data)
		: this(data, true)
	{
	}

	public MemoryBuffer(byte[] data, bool canWrite)
	{
		if (data == null)
		{
			throw new ArgumentNullException();
		}
		buffer = data;
		capacity = (length = data.Length);
		writable = canWrite;
		origin = 0;
		isOpen = true;
	}

	public MemoryBuffer(byte[] data, int index, int count)
		: this(data, index, count, true)
	{
	}

	public MemoryBuffer(byte[] data, int index, int count, bool canWrite)
	{
		if (data == null)
		{
			throw new ArgumentNullException();
		}
		if (index < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (data.Length - index < count)
		{
			throw new ArgumentException();
		}
		buffer = data;
		origin = (position = index);
		// With index 2 and count 5, reading runs from 2 up to 7, and 7 is also the fixed capacity.
		length = (capacity = index + count);
		writable = canWrite;
		expandable = false;
		isOpen = true;
	}

	public bool CanRead()
	{
		return isOpen;
	}

	public bool CanSeek()
	{
		return isOpen;
	}

	public bool CanWrite()
	{
		return writable;
	}

	public void Close()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}

	public void Dispose()
	{
		Close();
	}

	/// <summary>
	/// Closing only clears flags and keeps the array, so GetBuffer still returns the data.
	/// </summary>
	private void Dispose(bool disposing)
	{
		if (!disposed)
		{
			if (disposing)
			{
				isOpen = false;
				writable = false;
				expandable = false;
			}
			disposed = true;
		}
	}

	/// <summary>
	/// Returns true only when it reallocated, because the new array is already zeroed past the old
	/// length.
	/// </summary>
	private bool EnsureCapacity(int value)
	{
		if (value < 0)
		{
			throw new IOException();
		}
		if (value > capacity)
		{
			// Grows to at least 256 bytes and at least double the old size; asking for 300 bytes
			// at capacity 200 gives 400.
			int newCapacity = value;
			if (newCapacity < 256)
			{
				newCapacity = 256;
			}
			if (newCapacity < capacity * 2)
			{
				newCapacity = capacity * 2;
			}
			SetCapacity(newCapacity);
			return true;
		}
		return false;
	}

	public void Flush()
	{
	}

	internal byte[] GetBuffer()
	{
		return buffer;
	}

	internal void GetBounds(out int start, out int end)
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		start = origin;
		end = length;
	}

	internal int GetPosition()
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		return position;
	}

	internal int ReadInt32()
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		// Position moves before the bounds check, and an overrun leaves it at the end before
		// throwing.
		position += 4;
		int end = position;
		if (end > length)
		{
			position = length;
			throw new Exception();
		}
		// Little-endian: the bytes 01 00 00 00 read as 1.
		return buffer[end - 4] | (buffer[end - 3] << 8) | (buffer[end - 2] << 16) | (buffer[end - 1] << 24);
	}

	internal int Skip(int count)
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		int skipped = length - position;
		if (skipped > count)
		{
			skipped = count;
		}
		// Position may sit past length after a seek, which would make the count negative.
		if (skipped < 0)
		{
			skipped = 0;
		}
		position += skipped;
		return skipped;
	}

	public int GetCapacity()
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		// A window made by the sliced constructor reports capacity relative to its own start.
		return capacity - origin;
	}

	public void SetCapacity(int value)
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		if (value == capacity)
		{
			return;
		}
		// A request equal to the current capacity returns early, even on a fixed buffer.
		if (!expandable)
		{
			throw new Exception();
		}
		if (value < length)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (value > 0)
		{
			byte[] newBuffer = new byte[value];
			if (length > 0)
			{
				// Copies from index 0 up to length, so data before origin is copied as well.
				Buffer.BlockCopy(buffer, 0, newBuffer, 0, length);
			}
			buffer = newBuffer;
		}
		else
		{
			buffer = null;
		}
		capacity = value;
	}

	public long Length()
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		return length - origin;
	}

	public long Position()
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		return position - origin;
	}

	public void SetPosition(long value)
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		if (value < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (value > 2147483647L)
		{
			throw new ArgumentOutOfRangeException();
		}
		// Position can be set beyond length; nothing is read or zeroed until a write.
		position = origin + (int)value;
	}

	public int Read(byte[] target, int index, int count)
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		if (target == null)
		{
			throw new ArgumentNullException();
		}
		if (index < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (target.Length - index < count)
		{
			throw new ArgumentException();
		}
		int available = length - position;
		if (available > count)
		{
			available = count;
		}
		if (available <= 0)
		{
			return 0;
		}
		// Up to 8 bytes are copied in a loop, and larger counts use BlockCopy.
		if (available <= 8)
		{
			int offset = available;
			while (true)
			{
				offset--;
				if (offset < 0)
				{
					break;
				}
				target[index + offset] = buffer[position + offset];
			}
		}
		else
		{
			Buffer.BlockCopy(buffer, position, target, index, available);
		}
		position += available;
		return available;
	}

	public int ReadByte()
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		if (position >= length)
		{
			return -1;
		}
		return buffer[position++];
	}

	public long Seek(long offset, SeekOrigin seekOrigin)
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		// A large negative offset still passes this check, and the cast to int can wrap it.
		if (offset > 2147483647L)
		{
			throw new ArgumentOutOfRangeException();
		}
		switch (seekOrigin)
		{
		case SeekOrigin.Begin:
			if (offset < 0)
			{
				throw new IOException();
			}
			position = origin + (int)offset;
			break;
		case SeekOrigin.Current:
			if (offset + position < origin)
			{
				throw new IOException();
			}
			position += (int)offset;
			break;
		case SeekOrigin.End:
			if (length + offset < origin)
			{
				throw new IOException();
			}
			position = length + (int)offset;
			break;
		default:
			throw new ArgumentException();
		}
		return position - origin;
	}

	public void SetLength(long value)
	{
		if (!writable)
		{
			throw new Exception();
		}
		if (value > 2147483647L)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (value < 0 || value > int.MaxValue - origin)
		{
			throw new ArgumentOutOfRangeException();
		}
		int newLength = origin + (int)value;
		// A grown array is already zero, so only a reused array is cleared between the old and new
		// length.
		if (!EnsureCapacity(newLength) && newLength > length)
		{
			Array.Clear(buffer, length, newLength - length);
		}
		length = newLength;
		if (position > newLength)
		{
			position = newLength;
		}
	}

	/// <summary>
	/// Works after Close because it does not check isOpen.
	/// </summary>
	public byte[] ToArray()
	{
		byte[] array = new byte[length - origin];
		Buffer.BlockCopy(buffer, origin, array, 0, length - origin);
		return array;
	}

	public void Write(byte[] source, int index, int count)
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		if (!writable)
		{
			throw new Exception();
		}
		if (source == null)
		{
			throw new ArgumentNullException();
		}
		if (index < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (source.Length - index < count)
		{
			throw new ArgumentException();
		}
		int end = position + count;
		// A negative end means position + count overflowed past int.MaxValue.
		if (end < 0)
		{
			throw new IOException();
		}
		if (end > length)
		{
			// A gap from a seek past the end is zeroed so stale bytes never show through.
			bool mustClear = position > length;
			if (end > capacity && EnsureCapacity(end))
			{
				mustClear = false;
			}
			if (mustClear)
			{
				Array.Clear(buffer, length, end - length);
			}
			length = end;
		}
		if (count <= 8)
		{
			int offset = count;
			while (true)
			{
				offset--;
				if (offset < 0)
				{
					break;
				}
				buffer[position + offset] = source[index + offset];
			}
		}
		else
		{
			Buffer.BlockCopy(source, index, buffer, position, count);
		}
		position = end;
	}

	public void WriteByte(byte value)
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		if (!writable)
		{
			throw new Exception();
		}
		if (position >= length)
		{
			int newLength = position + 1;
			bool mustClear = position > length;
			// Unlike Write, this uses >=, so reaching exactly capacity also tries to grow;
			// EnsureCapacity still grows only beyond it.
			if (newLength >= capacity && EnsureCapacity(newLength))
			{
				mustClear = false;
			}
			if (mustClear)
			{
				Array.Clear(buffer, length, position - length);
			}
			length = newLength;
		}
		buffer[position++] = value;
	}

	public void WriteTo(Stream stream)
	{
		if (!isOpen)
		{
			throw new Exception();
		}
		if (stream == null)
		{
			throw new ArgumentNullException();
		}
		stream.Write(buffer, origin, length - origin);
	}
}
