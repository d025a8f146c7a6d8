#if !DOTNETCORE

using System;
using System.IO;
using System.Collections.Generic;
using Rebex.Security.Cryptography;

namespace Rebex.IO
{
	/// <summary>
	/// Memory stream that does not preallocate memory block for entire content.
	/// </summary>
	internal class SmartMemoryStream : StreamBase, IByteReadable
	{
	#region Constant Declarations

		/// <summary>
		/// The number of bytes in one KB.
		/// </summary>
		public const int KBYTES = 1024; // Bytes

		/// <summary>
		/// The default chunk size (in KBs).
		/// </summary>
		public const int DEFAULT_CHUNK_SIZE = 64; // KBytes

		private const int ONE_CHUNK = 1;

		#endregion

		private readonly int _chunkSizeInBytes;
		private long _position;
		private long _length;
		private readonly List<byte[]> _chunks;

		/// <summary>
		/// Initializes a new instance of the <see cref="SmartMemoryStream"/> class.
		/// </summary>
		public SmartMemoryStream() : this(DEFAULT_CHUNK_SIZE)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SmartMemoryStream"/> class.
		/// </summary>
		/// <param name="chunkSizeInKb">The size of a single chunk. Must be power of two.</param>
		public SmartMemoryStream(int chunkSizeInKb)
		{
			if (chunkSizeInKb <= 0 || !IsOfPowerOf2(chunkSizeInKb))
				throw new ArgumentException(nameof(chunkSizeInKb));

			_chunkSizeInBytes = chunkSizeInKb * KBYTES;
			_chunks = new List<byte[]>();
			_position = 0;
			_length = 0;
		}

		SmartMemoryStream(SafeSerializer sso, string label)
		{
			_chunks = (List<byte[]>)sso.GetValue(label + ".chunks", typeof(List<byte[]>));
			_chunkSizeInBytes = (int)sso.GetValue(label + ".chunkSize", typeof(int));
			_length = (long)sso.GetValue(label + ".length", typeof(long));
		}

		#region Abstract properties overriding

		/// <summary>
		/// When overridden in a derived class, gets a value indicating whether the current stream supports reading.
		/// </summary>
		/// <returns>true if the stream supports reading; otherwise, false.</returns>
		public override bool CanRead => true;

		/// <summary>
		/// When overridden in a derived class, gets a value indicating whether the current stream supports seeking.
		/// </summary>
		/// <returns>true if the stream supports seeking; otherwise, false.</returns>
		public override bool CanSeek => true;

		/// <summary>
		/// When overridden in a derived class, gets a value indicating whether the current stream supports writing.
		/// </summary>
		/// <returns>true if the stream supports writing; otherwise, false.</returns>
		public override bool CanWrite => true;

		/// <summary>
		/// Gets the total size of all allocated chunks in bytes.
		/// </summary>
		public long ChunksSize => _chunks.Count * _chunkSizeInBytes;

		/// <summary>
		/// When overridden in a derived class, gets or sets the position within the current stream.
		/// </summary>
		/// <returns>The current position within the stream.</returns>
		public override long Position
		{
			get { return _position; }
			set
			{
				if (value < 0 || value > Length)
					throw new IndexOutOfRangeException();
				_position = value;
			}
		}

		/// <summary>
		/// When overridden in a derived class, gets the length in bytes of the stream.
		/// </summary>
		/// <returns>A long value representing the length of the stream in bytes.</returns>
		public override long Length => _length;

		#endregion

		#region Abstract methods overriding

		/// <summary>
		/// Does nothing, the content is held in memory only.
		/// </summary>
		public override void Flush()
		{
		}

		/// <summary>
		/// When overridden in a derived class, sets the position within the current stream.
		/// </summary>
		/// <returns>The new position within the current stream.</returns>
		/// <param name="offset">A byte offset relative to the <paramref name="origin"/> parameter.</param>
		/// <param name="origin">A value of type <see cref="T:System.IO.SeekOrigin"/> indicating 
		/// the reference point used to obtain the new position.</param>
		public override long Seek(long offset, SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Begin:
					Position = offset;
					break;
				case SeekOrigin.Current:
					Position += offset;
					break;
				case SeekOrigin.End:
					Position = Length + offset;
					break;
			}
			return Position;
		}

		/// <summary>
		/// When overridden in a derived class, sets the length of the current stream.
		/// </summary>
		/// <param name="value">The desired length of the current stream in bytes.</param>
		public override void SetLength(long value)
		{
			if (value < 0)
				throw new ArgumentException(nameof(value));

			if (value == 0)
				RemoveAllChunks();

			// if resize needed
			if (value > ChunksSize)
			{
				var operationDifferenceInBytes = value - ChunksSize;
				var chunksToBeAdded = operationDifferenceInBytes / _chunkSizeInBytes + 1;
				AddChunks(chunksToBeAdded);
			}

			// if truncation needed
			if (value < ChunksSize)
			{
				var operationDifferenceInBytes = ChunksSize - value;
				var chunksToBeRemoved = operationDifferenceInBytes / _chunkSizeInBytes;
				RemoveChunks(chunksToBeRemoved);
			}

			_length = value;
			if (Position > Length)
				Position = Length;
		}

		/// <summary>
		/// Gets the byte on specified position.
		/// </summary>
		/// <param name="position">The position to get byte from.</param>
		/// <returns>The byte on specified position.</returns>
		public virtual byte GetByteAt(long position)
		{
			if (position < 0 || position > (Length - 1))
				throw new ArgumentOutOfRangeException("index");

			// get the correct chunk
			byte[] chunk = GetChunkForPosition(position);

			// calculate the offset within a chunk
			int offsetWithinChunk = GetOffsetWithinChunkForPosition(position);

			// return the byte on exact offset
			return chunk[offsetWithinChunk];
		}

		/// <summary>
		/// When overridden in a derived class, reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.
		/// </summary>
		/// <returns>
		/// The total number of bytes read into the buffer. This can be less than the number of bytes requested if that number of bytes are not currently available, or zero if the end of the stream is reached.
		/// </returns>
		/// <param name="count">The number of bytes that should be read.</param>
		/// <param name="buffer">An array of bytes. When this method returns, the buffer contains the specified byte array with the values between <paramref name="offset"/> and (<paramref name="offset"/> + <paramref name="count"/> - 1) replaced by the bytes read from the current source.</param>
		/// <param name="offset">The number of bytes that should be skipped from the beginning of the <paramref name="buffer"/>.</param>
		public override int Read(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
				throw new ArgumentNullException(nameof(buffer));
			if (offset < 0)
				throw new ArgumentException(nameof(offset));
			if (count < 0)
				throw new ArgumentException(nameof(count));
			if (!IsValidParameters(buffer, offset, count))
				throw new ArgumentException(nameof(buffer));

			// byteLeft - number of bytes which has yet to be read into the buffer
			var byteLeft = count;
			// bufferOffset - offset in destination buffer for the copied byte (from chunks)
			var bufferOffset = offset;
			// totalByteRead - number of bytes read from the stream
			var totalByteRead = 0;

			if (!HasAnyChunk())
				return totalByteRead;

			// start reading from the current position
			var currentChunk = GetChunkForPosition();
			var currentOffsetWithinChunk = GetOffsetWithinChunkForPosition();

			// loop through all chunks starting from the one containing Position, but max. by the number of bytes left - byteLeft
			var bytesLeftInStream = Length - Position;
			while (currentChunk != null && byteLeft > 0 && bytesLeftInStream > 0)
			{
				// calculate the number of bytes available in chunk starting from current offset
				var bytesLeftInChunk = currentChunk.Length - currentOffsetWithinChunk;
				bytesLeftInChunk = bytesLeftInStream > int.MaxValue ? bytesLeftInChunk : Math.Min(bytesLeftInChunk, Convert.ToInt32(bytesLeftInStream));

				// copy minimum of byteLeft and bytesLeftInChunk
				var numberOfBytesToCopy = Math.Min(byteLeft, bytesLeftInChunk);
				Array.Copy(currentChunk, currentOffsetWithinChunk, buffer, bufferOffset, numberOfBytesToCopy);

				// increment total byte read
				totalByteRead += numberOfBytesToCopy;
				// decrement byteLeft
				byteLeft -= numberOfBytesToCopy;
				// move to next buffer part
				bufferOffset += numberOfBytesToCopy;
				// increment current position
				_position += numberOfBytesToCopy;
				// decrement bytes left in stream
				bytesLeftInStream -= numberOfBytesToCopy;
				// this is a hack so that the next chunk will start from an offset 0, since we are iterating over several of them
				currentOffsetWithinChunk = 0;

				// next chunk (from Position)
				currentChunk = GetChunkForPosition();
			}

			return totalByteRead;
		}


		/// <summary>
		/// When overridden in a derived class, writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.
		/// </summary>
		/// <param name="count">The number of bytes to be written to the current stream.</param>
		/// <param name="buffer">An array of bytes. This method copies <paramref name="count"/> bytes from <paramref name="buffer"/> to the current stream.</param>
		/// <param name="offset">The zero-based byte offset in <paramref name="buffer"/> at which to begin copying bytes to the current stream.</param>
		public override void Write(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
				throw new ArgumentNullException(nameof(buffer));
			if (offset < 0)
				throw new ArgumentException(nameof(offset));
			if (count < 0)
				throw new ArgumentException(nameof(count));

			var bufferOffset = offset;
			var byteLeft = count;
			var currentOffsetInChunk = GetOffsetWithinChunkForPosition();
			while (byteLeft > 0)
			{
				// get available chunk - create new one if neccessary
				var currentChunk = GetChunkForWriting();
				// calculate how many bytes can be written to available chunk
				var availableChunkSpaceInBytes = currentChunk.Length - currentOffsetInChunk;
				// copy max. number of bytes possible
				var bytesToBeCopied = Math.Min(byteLeft, availableChunkSpaceInBytes);
				Array.Copy(buffer, bufferOffset, currentChunk, currentOffsetInChunk, bytesToBeCopied);
				// shift buffer and decrement left bytes by the counts copied
				byteLeft -= bytesToBeCopied;
				bufferOffset += bytesToBeCopied;

				// calc the new position
				var positionAfterWrite = _position + bytesToBeCopied;

				// if position is heigher than length -> update length
				if (_length < positionAfterWrite)
					_length = positionAfterWrite;

				_position = positionAfterWrite;
				// next one will start at the beginning
				currentOffsetInChunk = 0;
			}
		}

		/// <summary>
		/// Writes the whole content of this stream to the given stream, chunk by chunk.
		/// </summary>
		/// <param name="targetStream">Stream to write chunks read from the source stream to.</param>
		public void WriteTo(Stream targetStream)
		{
			if (targetStream == null)
				throw new ArgumentNullException("stream");
			ReadAllChunks((arr, currLength) => targetStream.Write(arr, 0, currLength));
		}

		/// <summary>
		/// Reads the contents of the current MemoryStream in chunks,
		/// passing it to the given delegate.
		/// </summary>
		/// <param name="action">An action to perform over contents of a MemoryStream.</param>
		public virtual void ReadAllChunks(Action<byte[], int> action)
		{
			if (action == null)
				throw new ArgumentNullException(nameof(action));

			var savedPosition = _position;
			ResetPosition();
			// get local var as it can be changed with each write operation done by the delegate
			var streamLen = Length;
			// get local var as it will be used in a loop and needs to stay the same
			long chunkSize = _chunkSizeInBytes;
			foreach (var chunk in _chunks)
			{
				// calculate how much content has yet to be passed to the delegate
				var lenLeft = Convert.ToInt32(Math.Min(streamLen, chunkSize));
				// invoke the delegate with the chunk as parameter
				action(chunk, lenLeft);
				// decrement processed content
				streamLen -= lenLeft;
			}
			_position = savedPosition;
		}

		/// <summary>
		/// Copies the content of this stream to a new byte array.
		/// </summary>
		/// <returns>The content of this stream.</returns>
		public virtual byte[] ToArray()
		{
			if (!HasAnyChunk())
				return new byte[0];
			ResetPosition();

			var streamLength = Length;
			var outputStream = new byte[streamLength];
			var offset = 0;
			while (streamLength > 0)
			{
				var len = streamLength > int.MaxValue ? int.MaxValue : Convert.ToInt32(streamLength);
				var read = Read(outputStream, offset, len);
				offset += read;
				streamLength -= read;
			}
			return outputStream;
		}

		/// <summary>
		/// Creates a new reading stream over a part of this stream.
		/// </summary>
		/// <param name="from">The inclusive start index of parts to be copied.</param>
		/// <param name="to">The exclusive end index of parts to be copied.</param>
		/// <returns>Streem from desired offset to desired length.</returns>
		public MemoryWindowStream CreateReadingStream(long from, long to)
		{
			return new MemoryWindowStream(this, from, to, MemoryWindowStream.WindowMode.Read);
		}

		/// <summary>
		/// Creates a new writing stream over a part of this stream.
		/// </summary>
		/// <param name="from">The inclusive start index of parts to be copied.</param>
		/// <param name="to">The exclusive end index of parts to be copied.</param>
		/// <returns>Streem from desired offset to desired length.</returns>
		public MemoryWindowStream CreateWritingStream(long from, long to)
		{
			return new MemoryWindowStream(this, from, to, MemoryWindowStream.WindowMode.Write);
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Resets position to the beginning of the stream.
		/// </summary>
		void ResetPosition() { _position = 0; }

		/// <summary>
		/// Removes the count of specific chunks.
		/// </summary>
		/// <param name="chunksCount">The number of chunks to remove.</param>
		void RemoveChunks(long chunksCount)
		{
			for (var i = 0; i < chunksCount; i++)
			{
				_chunks.RemoveAt(_chunks.Count - 1);
			}
		}

		/// <summary>
		/// Removes all chunks.
		/// </summary>
		void RemoveAllChunks() { _chunks.Clear(); }

		protected override void ReleaseResources()
		{
			RemoveAllChunks();
			_length = 0;
			ResetPosition();
		}

		/// <summary>
		/// Instructs stream to create chunks of given count.
		/// </summary>
		/// <param name="chunksCount">The number of chunks to be added.</param>
		void AddChunks(long chunksCount)
		{
			for (var i = 0; i < chunksCount; i++)
			{
                _chunks.Add(new byte[_chunkSizeInBytes]);
			}
		}

		/// <summary>
		/// Gets the next available chunk.
		/// </summary>
		/// <returns>The next available chunk.</returns>
		byte[] GetChunkForWriting()
		{
			var availableChunk = GetChunkForPosition();
			if (availableChunk != null)
				return availableChunk;

			// what is left from the existing chunks? - create one
			AddChunks(ONE_CHUNK);
			return _chunks[_chunks.Count - 1];
		}

		/// <summary>
		/// Determines whether the specified number is of power of two.
		/// </summary>
		/// <param name="number">The number to be checked.</param>
		/// <returns>
		/// 	<c>true</c> if the specified number is of power of two; otherwise, <c>false</c>.
		/// </returns>
		bool IsOfPowerOf2(int number) { return (number & (number - 1)) == 0; }

		/// <summary>
		/// Gets the offset within the chunk for Position.
		/// </summary>
		/// <returns>The offset within the chunk for Position.</returns>
		int GetOffsetWithinChunkForPosition()
		{
			return GetOffsetWithinChunkForPosition(_position);
		}

		/// <summary>
		/// Gets the offset within the chunk for given position.
		/// </summary>
		/// <param name="position">The position in a stream.</param>
		/// <returns>Offset within the chunk for given position.</returns>
		int GetOffsetWithinChunkForPosition(long position)
		{
			return Convert.ToInt32(position % _chunkSizeInBytes);
		}

		/// <summary>
		/// Gets the chunk for Position.
		/// </summary>
		/// <returns>The chunk for Position.</returns>
		byte[] GetChunkForPosition()
		{
			return GetChunkForPosition(_position);
		}

		/// <summary>
		/// Gets the chunk for the given position.
		/// </summary>
		/// <returns>The chunk for the given position.</returns>
		byte[] GetChunkForPosition(long position)
		{
			if (!HasAnyChunk())
				return null;

			var theChunk = position / _chunkSizeInBytes;
			return theChunk >= _chunks.Count ? null : _chunks[Convert.ToInt32(theChunk)];
		}

		/// <summary>
		/// Determines whether this instance has any chunk.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance has any chunk; otherwise, <c>false</c>.
		/// </returns>
		bool HasAnyChunk() { return _chunks.Count > 0; }

		/// <summary>
		/// Determines whether given parameters are valid against the given buffer.
		/// </summary>
		/// <param name="buffer">The buffer.</param>
		/// <param name="offset">The own offset within the buffer.</param>
		/// <param name="count">The count of bytes to be read/written.</param>
		/// <returns>
		/// 	<c>true</c> if parameters are valid for the given buffer; otherwise, <c>false</c>.
		/// </returns>
		bool IsValidParameters(byte[] buffer, int offset, int count)
		{
			return buffer.Length >= offset + count;
		}

#region ISerializable Members

		int IByteReadable.Length => (int)_length;

		byte IByteReadable.GetByteAt(int position) => GetByteAt(position);

		public void Serialize(SafeSerializer sso, string label)
		{
			sso.SetValue(label + ".chunks", _chunks);
			sso.SetValue(label + ".chunkSize", _chunkSizeInBytes);
			sso.SetValue(label + ".length", _length);
		}

		public static SmartMemoryStream Deserialize(SafeSerializer sso, string label)
		{
			return new SmartMemoryStream(sso, label);
		}
#endregion

#endregion
	}
}
#endif
