using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Rebex
{
	/// <summary>
	/// Casts untyped enumerators and enumerables to their typed counterparts.
	/// </summary>
	internal class EnumerableCast
	{
		public static IEnumerator<T> CastEnumerator<T>(IEnumerator source)
		{
			return new CastingEnumerator<T>(source);
		}

		/// <summary>
		/// The cast runs lazily during enumeration, so an element of the wrong type throws
		/// InvalidCastException only when it is reached.
		/// </summary>
		public static IEnumerable<T> Cast<T>(IEnumerable source)
		{
			foreach (var obj in source)
			{
				yield return (T)obj;
			}
		}

		private class CastingEnumerator<T0> : IEnumerator<T0>
		{
			private readonly IEnumerator inner;
			public CastingEnumerator(IEnumerator inner)
			{
				this.inner = inner;
			}
			public T0 Current
			{
				get { return (T0)inner.Current; }
			}
			/// <summary>
			/// The wrapped enumerator is not disposed.
			/// </summary>
			public void Dispose()
			{
			}
			object IEnumerator.Current
			{
				get { return inner.Current; }
			}
			public bool MoveNext()
			{
				return inner.MoveNext();
			}
			public void Reset()
			{
				inner.Reset();
			}
		}
	}
}

namespace Rebex
{
	using Rebex.IO;

	internal static class EnumValidator
	{
		public static void Validate(TimeComparisonGranularity value, string paramName)
		{
			switch (value)
			{
				case TimeComparisonGranularity.None:
				case TimeComparisonGranularity.Seconds:
				case TimeComparisonGranularity.TwoSeconds:
				case TimeComparisonGranularity.Days:
					break;
				default:
					throw Tools.CreateOutOfRangeException(paramName, value, "Invalid enum value.");
			}
		}

		// TraversalMode

		public static void Validate(TraversalMode value, string paramName)
		{
			switch (value)
			{
				case TraversalMode.Recursive:
				case TraversalMode.NonRecursive:
				case TraversalMode.MatchFilesShallow:
				case TraversalMode.MatchFilesDeep:
					break;

				default:
					throw Tools.CreateOutOfRangeException(paramName, value, "Invalid enum value.");
			}
		}

		// TransferMethod

		public static void Validate(TransferMethod value, string paramName)
		{
			switch (value)
			{
				case TransferMethod.Copy:
				case TransferMethod.Move:
					break;

				default:
					throw Tools.CreateOutOfRangeException(paramName, value, "Invalid enum value.");
			}
		}

		// ActionOnExistingFiles

		public static void Validate(ActionOnExistingFiles value, string paramName, bool allowChecksum)
		{
			switch (value)
			{
				// This value is accepted only when allowChecksum is true. Otherwise it is refused
				// with a plain ArgumentException.
				case ActionOnExistingFiles.OverwriteDifferentChecksum:
					if (!allowChecksum)
					{
						throw new ArgumentException(
							string.Format(PlatformHelper.MessageCulture, "Enum value '{0}' is not supported.", value),
							paramName);
					}
					break;

				case ActionOnExistingFiles.ThrowException:
				case ActionOnExistingFiles.SkipAll:
				case ActionOnExistingFiles.OverwriteAll:
				case ActionOnExistingFiles.OverwriteOlder:
				case ActionOnExistingFiles.OverwriteDifferentSize:
				case ActionOnExistingFiles.ResumeIfPossible:
				case ActionOnExistingFiles.Rename:
					break;

				default:
					throw Tools.CreateOutOfRangeException(paramName, value, "Invalid enum value.");
			}
		}

		// LinkProcessingMode

		public static void Validate(LinkProcessingMode value, string paramName)
		{
			switch (value)
			{
				case LinkProcessingMode.FollowLinks:
				case LinkProcessingMode.SkipLinks:
				case LinkProcessingMode.ThrowExceptionOnLinks:
					break;
				default:
					throw Tools.CreateOutOfRangeException(paramName, value, "Invalid enum value.");
			}
		}

		// MoveMode

		public static void Validate(MoveMode value, string paramName)
		{
			switch (value)
			{
				case MoveMode.All:
				case MoveMode.FilesOnly:
					break;
				default:
					throw Tools.CreateOutOfRangeException(paramName, value, "Invalid enum value.");
			}
		}

		// ItemDateTimes

		public static void Validate(ItemDateTimes value, string paramName)
		{
			// ItemDateTimes is checked as flags. Any combination of the lowest three bits passes,
			// and any higher bit is rejected.
			if (((int)value & ~7) != 0)
				throw Tools.CreateOutOfRangeException(paramName, value, "Invalid enum value.");
		}
	}
}

namespace Rebex.IO
{
	/// <summary>
	/// CyclicBuffer.
	/// </summary>
	internal class CyclicBuffer
	{
		private readonly byte[] buffer;
		private readonly int capacity;
		private int readPosition;
		private int count;
		private readonly object syncRoot = new object();

		public CyclicBuffer(int capacity)
		{
			buffer = new byte[capacity];
			this.capacity = capacity;
		}

		public void Clear()
		{
			readPosition = count = 0;
		}

		public int Capacity { get { return capacity; } }

		public int FreeSpace { get { return capacity - count; } }

		public int Count { get { return count; } }

		public int Read(byte[] data, int offset, int length)
		{
			PlatformHelper.CheckBufferArguments(data, offset, length);

			if (length == 0)
				return 0;

			lock (syncRoot)
			{
				// Returns fewer bytes than requested when the buffer holds less, and 0 when it is
				// empty.
				int read = length = Math.Min(length, count);

				while (length > 0)
				{
					int chunk = Math.Min(length, capacity - readPosition);
					Array.Copy(buffer, readPosition, data, offset, chunk);
					offset += chunk;
					length -= chunk;
					readPosition = (readPosition + chunk) % capacity;
					count -= chunk;
				}

				return read;
			}
		}

		public void Write(byte[] data, int offset, int length)
		{
			PlatformHelper.CheckBufferArguments(data, offset, length);

			if (length == 0)
				return;

			lock (syncRoot)
			{
				// A write that does not fit is rejected whole, so existing data is never
				// overwritten.
				if (length > FreeSpace)
					throw new InvalidOperationException("Not enough space in the buffer.");

				// The write position is derived, not stored. With capacity 8, readPosition 6 and
				// count 1 it is 7, and a 3-byte write copies 1 byte to index 7 and 2 bytes to
				// indices 0 and 1. Because free space is checked first, the loop runs at most
				// twice.
				int writePosition = (readPosition + count) % buffer.Length;

				while (length > 0)
				{
					int chunk = Math.Min(length, capacity - writePosition);
					Array.Copy(data, offset, buffer, writePosition, chunk);
					offset += chunk;
					length -= chunk;
					writePosition = (writePosition + chunk) % capacity;
					count += chunk;
				}
			}
		}

		public int ReadByte()
		{
			lock (syncRoot)
			{
				if (count == 0)
				{
					// -1 signals an empty buffer, as Stream.ReadByte does. Stored bytes come back
					// as 0 to 255.
					return -1;
				}

				byte value = buffer[readPosition];
				readPosition = (readPosition + 1) % capacity;
				count--;
				return value;
			}
		}
	}
}

namespace Rebex.Mime.Util
{
	internal abstract class LineSplittingStream : StreamBase
	{
		private const int MinLineLength = 74;
		private const int MaxAllowedLineLength = 262144;
		private const int DefaultLineLength = 65536;
		private const byte CR = 13;
		private const byte LF = 10;

		private readonly int maxLineLength;
		private byte lastByte;
		private bool rawLineBreaks;

		private readonly MemoryStream line = new MemoryStream();

		public LineSplittingStream(int maxLineLength)
		{
			// The accepted range is 74 to 262144 bytes. The parameterless constructor uses 65536.
			if (maxLineLength < MinLineLength || maxLineLength > MaxAllowedLineLength)
				throw new ArgumentOutOfRangeException("maxLineLength");

			this.maxLineLength = maxLineLength;
		}

		public LineSplittingStream() : this(DefaultLineLength)
		{
		}

		private void Append(byte[] data, int offset, int length)
		{
			while (length > 0)
			{
				// Lines are capped at maxLineLength. With 74, a line holding 70 bytes that gets 10
				// new bytes takes 4 of them and is flushed with lineEnded false, and the other 6
				// start the next line.
				int available = maxLineLength - (int)line.Length;
				if (length < available)
				{
					line.Write(data, offset, length);
					offset += length;
					// lastByte is set only here, so it holds the final byte kept in the line.
					// Flushing a line resets it to zero.
					lastByte = data[offset - 1];
					return;
				}

				line.Write(data, offset, available);
				FlushLine(false);
				offset += available;
				length -= available;
			}
		}

		private void FlushLine(bool lineEnded)
		{
			// GetBuffer exposes the stream's internal array. ProcessLine may use only the first
			// length bytes, because the line is truncated and reused right after.
			ProcessLine(line.GetBuffer(), 0, (int)line.Length, lineEnded);
			line.SetLength(0L);
			lastByte = 0;
		}

		public override void Write(byte[] buffer, int index, int count)
		{
			if (count <= 0)
				return;

			// A CR that ended the previous write is still held at the end of the line. If this
			// write starts with LF, the pair is a line break split across two calls, so the CR is
			// removed and the line is flushed as ended.
			if (lastByte == CR && buffer[index] == LF)
			{
				line.SetLength(line.Length - 1L);
				FlushLine(true);
				index++;
				count--;
			}

			int end = index + count;
			int start = index;
			while (start < end)
			{
				int pos = start;
				while (buffer[pos] != CR)
				{
					if (buffer[pos] == LF)
					{
						// By default the LF is dropped and the line is reported as ended. With raw
						// line breaks the LF stays in the data and the line is reported as not
						// ended.
						if (!rawLineBreaks)
						{
							Append(buffer, start, pos - start);
							FlushLine(true);
						}
						else
						{
							Append(buffer, start, pos - start + 1);
							FlushLine(false);
						}
						start = pos + 1;
					}
					pos++;
					if (pos >= end)
					{
						Append(buffer, start, end - start);
						return;
					}
				}
				// pos now follows a CR. If the CR was the last byte of this write, it stays in the
				// line so the next write can pair it with a leading LF.
				pos++;
				if (pos == end)
				{
					Append(buffer, start, end - start);
					return;
				}

				if (buffer[pos] == LF)
				{
					// For CRLF, the line is flushed without either byte and reported as ended.
					Append(buffer, start, pos - start - 1);
					FlushLine(true);
				}
				else if (buffer[pos] == CR && !rawLineBreaks)
				{
					// Without raw line breaks, a doubled CR drops the first CR and rescans from
					// the second, which may still begin a CRLF.
					Append(buffer, start, pos - start - 1);
					start = pos;
					continue;
				}
				else
				{
					// A CR followed by any other byte is not a line break. Both bytes stay in the
					// line and scanning resumes after them.
					Append(buffer, start, pos - start + 1);
				}
				start = pos + 1;
			}
		}

		public override void Flush()
		{
		}

		protected override void ReleaseResources()
		{
			// A line holding only a lone CR is discarded here instead of being emitted. Any other
			// pending data is flushed as an unterminated line.
			if (line.Length == 1L)
			{
				if (line.GetBuffer()[0] == CR)
				{
					return;
				}
			}

			if (line.Length > 0L)
			{
				FlushLine(false);
			}
		}

		public bool RawLineBreaks { get { return rawLineBreaks; } set { rawLineBreaks = value; } }

		public int MaxLineLength { get { return maxLineLength; } }

		protected abstract void ProcessLine(byte[] data, int offset, int length, bool lineEnded);

		// Stream overrides.

		public override bool CanRead { get { return false; } }

		public override bool CanSeek { get { return false; } }

		public override bool CanWrite { get { return true; } }

		public override long Length { get { throw new NotSupportedException(); } }

		public override long Position
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long v)
		{
			throw new NotSupportedException();
		}
	}
}

namespace Rebex
{
	/// <summary>
	/// Lock that guards against starting an operation while another one is pending.
	/// </summary>
	internal class OperationLock
	{
		private readonly object syncRoot;
		private int lockCount;

		/// <summary>
		/// Initializes a new instance of the <see cref="OperationLock"/> class.
		/// </summary>
		public OperationLock()
		{
			syncRoot = new object();
		}

		/// <summary>
		/// Gets a value indicating whether this lock is currently locked.
		/// </summary>
		public bool IsLocked { get { return lockCount > 0; } }

		/// <summary>
		/// Locks this lock and returns <see cref="IDisposable"/> that will unlock it.
		/// </summary>
		/// <returns>Object that will unlock this lock upon <see cref="IDisposable.Dispose"/>.</returns>
		/// <exception cref="InvalidOperationException">This lock is already locked.</exception>
		public IDisposable Lock()
		{
			IDisposable d;
			if (!TryLock(out d))
			{
				throw new InvalidOperationException("Another operation is pending.");
			}
			return d;
		}

		/// <summary>
		/// Tries to lock this lock and returns <see cref="IDisposable"/> that will unlock it.
		/// </summary>
		/// <returns>True if the lock was acquired; otherwise false.</returns>
		public bool TryLock(out IDisposable unlocker)
		{
			// Monitor.TryEnter here does not wait and is reentrant. Another thread fails at once,
			// while the thread already holding the lock succeeds again and lockCount counts the
			// nesting. Each unlocker must be disposed on the thread that took it, because
			// Monitor.Exit throws otherwise.
			if (!Monitor.TryEnter(syncRoot))
			{
				unlocker = null;
				return false;
			}

			lockCount++;

			unlocker = new Unlocker(this);
			return true;
		}

		private void Unlock()
		{
			lockCount--;
			Monitor.Exit(syncRoot);
		}

		/// <summary>
		/// Unlocks a lock upon disposal.
		/// </summary>
		private class Unlocker : IDisposable
		{
			private OperationLock owner;

			public Unlocker(OperationLock owner)
			{
				this.owner = owner;
			}

			public void Dispose()
			{
				// owner is cleared after the first Dispose, so a second Dispose throws instead of
				// releasing the monitor again.
				if (owner == null)
				{
					throw new InvalidOperationException("Lock unlocked twice.");
				}

				owner.Unlock();
				owner = null;
				GC.SuppressFinalize(this);
			}
		}
	}
}

namespace Rebex
{
	/// <summary>
	/// Logging wrapper that dynamically obtains current log.
	/// </summary>
	internal class ForwardingLogWriter : ILogWriter
	{
		ILogWriter logger;

		/// <summary>
		/// Initializes a new instance of the <see cref="ForwardingLogWriter"/> class.
		/// </summary>
		public ForwardingLogWriter()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ForwardingLogWriter"/> class.</summary>
		/// <param name="logger">Underlying logger.</param>
		public ForwardingLogWriter(ILogWriter logger)
		{
			Logger = logger;
		}

		/// <summary>
		/// Gets or sets the underlying logger.
		/// </summary>
		/// <value>Gets or sets underlying implementor of <see cref="ILogWriter"/>.</value>
		public ILogWriter Logger
		{
			get { return logger; }
			set { logger = value; }
		}

		LogLevel ILogWriter.Level
		{
			get
			{
				// Logger is read into a local once, so a concurrent change between the null check
				// and the call cannot cause a null dereference.
				var logger = Logger;
				// With no logger, the level reads as Off and setting it has no effect.
				return logger == null ? LogLevel.Off : logger.Level;
			}
			set
			{
				var logger = Logger;
				if (logger == null) return;
				logger.Level = value;
			}
		}

		void ILogWriter.Write(LogLevel level, Type objectType, int objectId, string area, string message)
		{
			var logger = Logger;
			if (logger == null) return;
			logger.Write(level, objectType, objectId, area, message);
		}

		void ILogWriter.Write(LogLevel level, Type objectType, int objectId, string area, string message, byte[] buffer, int offset, int length)
		{
			var logger = Logger;
			if (logger == null) return;
			logger.Write(level, objectType, objectId, area, message, buffer, offset, length);
		}
	}
}

namespace Rebex
{
	/// <summary>
	/// This class wraps another <see cref="ILogWriter"/>, replaces the reported object
	/// and optionally reports informational messages as debug messages.
	/// </summary>
	internal class RedirectingLogWriter : ILogWriter
	{
		private readonly ILogWriter inner;
		private readonly Type objectType;
		private readonly int objectId;
		private readonly bool infoAsDebug;

		/// <summary>
		/// Initializes a new instance of the <see cref="RedirectingLogWriter"/> class.
		/// It forwards all messages to a specified logger, replacing its object.
		/// </summary>
		/// <param name="logger">Logger to forward messages to.</param>
		/// <param name="type">New object type to report.</param>
		/// <param name="id">New object identification to report.</param>
		/// <param name="replaceInfoWithDebug">Whether informational messages are reported as debug messages.</param>
		private RedirectingLogWriter(ILogWriter logger, Type type, int id, bool replaceInfoWithDebug)
		{
			inner = logger;
			objectType = type;
			objectId = id;
			infoAsDebug = replaceInfoWithDebug;
		}

		LogLevel ILogWriter.Level
		{
			get { return inner.Level; }
			set { inner.Level = value; }
		}

		void ILogWriter.Write(LogLevel level, Type type, int id, string area, string message, byte[] buffer, int offset, int length)
		{
			if (level == LogLevel.Info)
			{
				if (infoAsDebug)
				{
					level = LogLevel.Debug;
				}
			}
			// The caller's type and id are ignored. The ones given at construction are always
			// reported.
			inner.Write(level, objectType, objectId, area, message, buffer, offset, length);
		}

		void ILogWriter.Write(LogLevel level, Type type, int id, string area, string message)
		{
			if (level == LogLevel.Info)
			{
				if (infoAsDebug)
				{
					level = LogLevel.Debug;
				}
			}
			inner.Write(level, objectType, objectId, area, message);
		}

		public static ILogWriter Create(ILogWriter logger, Type type, int id)
		{
			return Create(logger, type, id, false);
		}

		public static ILogWriter Create(ILogWriter logger, Type type, int id, bool replaceInfoWithDebug)
		{
			// A null logger yields null instead of a wrapper.
			if (logger == null) return null;
			return new RedirectingLogWriter(logger, type, id, replaceInfoWithDebug);
		}
	}
}

namespace Rebex
{
	/// <summary>
	/// This class wraps another <see cref="ILogWriter"/>, replaces the reported object
	/// and prefixes each message.
	/// </summary>
	internal class PrefixingLogWriter : ILogWriter
	{
		private readonly ILogWriter inner;
		private readonly string prefix;
		private readonly Type type;
		private readonly int id;

		public PrefixingLogWriter(ILogWriter logger, Type type, int id, string prefix)
		{
			this.type = type;
			this.id = id;
			inner = logger;
			this.prefix = prefix;
		}

		public LogLevel Level
		{
			get { return inner.Level; }

			set { inner.Level = value; }
		}

		public void Write(LogLevel level, Type objectType, int objectId, string area, string message)
		{
			if (inner != null)
			{
				// A null prefix leaves the message unchanged. The caller's objectType and objectId
				// are always replaced.
				if (prefix != null)
				{
					inner.Write(level, type, id, area, prefix + message);
				}
				else
				{
					inner.Write(level, type, id, area, message);
				}
			}
		}

		public void Write(LogLevel level, Type objectType, int objectId, string area, string message, byte[] buffer, int offset, int length)
		{
			if (inner != null)
			{
				if (prefix != null)
				{
					inner.Write(level, type, id, area, prefix + message, buffer, offset, length);
				}
				else
				{
					inner.Write(level, type, id, area, message, buffer, offset, length);
				}
			}
		}
	}
}

namespace Rebex
{
	/// <summary>
	/// Native methods.
	/// </summary>
	internal sealed class NativeMethods
	{
		/// Return Type: DWORD->unsigned int 
		///pFixedInfo: PFIXED_INFO->FIXED_INFO*
		///pOutBufLen: PULONG->ULONG*
		[System.Runtime.InteropServices.DllImportAttribute("iphlpapi.dll", EntryPoint = "GetNetworkParams", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int GetNetworkParams(
			System.IntPtr fixedInfo,
			ref int bufferLength);

		/// <summary>
		/// The class only holds static P/Invoke declarations, and the private constructor prevents
		/// instances.
		/// </summary>
		private NativeMethods()
		{
		}
	}
}
