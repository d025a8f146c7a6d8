/*
 * Holds a MIME entity body either in a MemoryBuffer, optionally narrowed by a BufferView, or as a
 * file read from an offset. Read and write streams are wrapped so that closing them clears the
 * owner's field; while a writer is open, no other stream can be obtained. Share marks buffer
 * content as shared instead of copying it, and GetWritable then returns a private copy, so shared
 * or viewed buffers are not written in place.
 */
using System;
using System.IO;
using Rebex.IO;
using Rebex.Mime.Headers;

namespace Rebex.Mime.Util
{
	/// <exclude/>
	internal class EntityContent : IEntityContent
	{
		private MemoryBuffer _buffer;
		private BufferView _view;
		private FileInfo _file;
		private long _fileOffset;
		/// <summary>
		/// Set once Share has returned this instance; it blocks GetWriteStream and makes
		/// GetWritable return a copy.
		/// </summary>
		private bool _shared;
		private Stream _readStream;
		private Stream _writeStream;

		private EntityContent(MemoryBuffer buffer)
		{
			this._buffer = buffer;
		}

		internal EntityContent()
		{
			this._buffer = new MemoryBuffer();
		}

		internal EntityContent(string fileName, long fileOffset)
		{
			_file = new FileInfo(fileName);
			this._fileOffset = fileOffset;

			if (!_file.Exists)
				throw new FileNotFoundException("File not found.", fileName);
		}

		internal Stream GetWriteStream()
		{
			// Only one writer, and no writer alongside a reader; the field is cleared when the
			// wrapper is closed.
			if (_writeStream != null || _readStream != null)
				throw new MimeException("Cannot access entity content stream because it is currently in use. Make sure to call the Close method on streams returned by MimeEntity.GetContentStream.", MimeExceptionStatus.OperationError);

			if (_file != null)
				throw new MimeException("File-based content is not writable.", MimeExceptionStatus.OperationError);

			// The copy that GetWritable returns has no view and is not shared, so it passes this
			// check.
			if (_view != null || _buffer == null || _shared)
				throw new InvalidOperationException("Content not writable.");

			_writeStream = new WriteStream(_buffer, this);
			_writeStream.Position = 0;
			return _writeStream;
		}

		internal bool IsFileBased
		{
			get { return _file != null; }
		}

		internal static EntityContent FromBytes(byte[] data)
		{
			EntityContent retVal = new EntityContent();
			retVal._buffer.Write(data, 0, data.Length);
			return retVal;
		}

		internal static EntityContent FromStream(Stream source)
		{
			EntityContent retVal = new EntityContent();
			StreamHelper.Copy(source, retVal._buffer);
			return retVal;
		}

		internal static EntityContent FromBuffer(MemoryBuffer buffer)
		{
			return new EntityContent(buffer);
		}

		internal MemoryBuffer GetBuffer()
		{
			return _buffer;
		}

		/// <summary>
		/// File content is copied by path and offset only. Buffer content is copied through
		/// WriteTo, so a view contributes only its viewed bytes to a fresh, unviewed buffer.
		/// </summary>
		internal EntityContent CreateCopy()
		{
			if (_file != null)
				return new EntityContent(_file.FullName, _fileOffset);

			EntityContent retVal = new EntityContent();
			WriteTo(retVal._buffer);
			return retVal;
		}

		internal EntityContent Share()
		{
			// Content backed by a file, or with an open writer, is copied rather than shared.
			if (_file != null || _writeStream != null)
				return CreateCopy();

			_shared = true;
			return this;
		}

		internal EntityContent GetWritable()
		{
			if (_writeStream != null)
				throw new MimeException("Cannot access entity content stream because it is currently in use. Make sure to call the Close method on streams returned by MimeEntity.GetContentStream.", MimeExceptionStatus.OperationError);

			if (_file != null)
				throw new MimeException("File-based content is not writable.", MimeExceptionStatus.OperationError);

			// Returns itself only when no sharer, view or open reader could see writes made in
			// place.
			if (!_shared && _view == null && _readStream == null)
				return this;

			return CreateCopy();
		}

		internal Stream GetReadStream()
		{
			if (_writeStream != null)
				throw new MimeException("Cannot access entity content stream because it is currently in use. Make sure to call the Close method on streams returned by MimeEntity.GetContentStream.", MimeExceptionStatus.OperationError);

			FileStream fileStream;
			if (_file != null)
			{
				fileStream = _file.OpenRead();

				// File streams are returned unwrapped and are not recorded in _readStream.
				if (_fileOffset != 0)
					fileStream.Seek(_fileOffset, SeekOrigin.Begin);

				return fileStream;
			}

			Stream s;
			if (_view != null)
			{
				// An empty view or buffer yields an empty MemoryStream instead of a zero-length
				// view.
				if (_view.ViewLength > 0)
					s = _buffer.CreateView(_view.StartIndex, _view.ViewLength);

				else
					s = new MemoryStream();
			}
			else if (_buffer.Length > 0)
				s = _buffer.CreateView(0L, _buffer.Length);

			else
				s = new MemoryStream();

			_readStream = new ReadStream(s, this);
			return _readStream;
		}

		public void WriteTo(Stream target)
		{
			if (_view != null)
				_view.WriteTo(target);
			else
				_buffer.WriteTo(target);
		}

		public byte GetByte(int index)
		{
			if (_view != null)
				return _view.GetByte(index);

			return _buffer.GetByte(index);
		}

		/// <summary>
		/// Offsets are relative to the current view, so views nest. For example, SetView(10,5)
		/// followed by SetView(2,3) selects buffer bytes 12 to 14.
		/// </summary>
		public void SetView(int offset, int length)
		{
			if (_view != null)
				_view = _buffer.CreateView(offset + _view.StartIndex, length);

			else
				_view = _buffer.CreateView(offset, length);
		}

		public byte[] ToArray()
		{
			if (_file != null)
				throw new MimeException("File-based content is not writable.", MimeExceptionStatus.OperationError);

			if (_view != null)
				return _view.ToArray();

			return _buffer.ToArray();
		}

		public int Length
		{
			get
			{
				long length;

				// Counts only the bytes after the offset, clamped to zero when the offset lies
				// past the end of the file.
				if (_file != null)
					length = Math.Max(0L, _file.Length - _fileOffset);

				else if (_view != null)
					length = _view.Length;

				else
					length = _buffer.Length;

				// Length is an int, so content longer than int.MaxValue throws instead of being
				// truncated.
				if (length > int.MaxValue)
					throw new NotSupportedException("Content is too long.");

				return (int) length;
			}
		}

		internal class WriteStream : WriteStreamWrapper
		{
			private EntityContent _owner;

			public WriteStream(Stream stream, EntityContent owner) : base(stream)
			{
				this._owner = owner;
			}

			protected override void OnClose()
			{
				// Clearing the owner link first makes a repeated Close do nothing and lets the
				// owner hand out new streams.
				EntityContent owner = this._owner;
				if (owner == null)
					return;

				owner._writeStream = null;
				this._owner = null;
				CloseCore();
			}
		}

		internal class ReadStream : ReadOnlyStreamWrapper
		{
			private EntityContent _owner;

			public ReadStream(Stream stream, EntityContent owner) : base(stream)
			{
				this._owner = owner;
			}

			protected override void OnClose()
			{
				EntityContent owner = this._owner;
				if (owner == null)
					return;

				owner._readStream = null;
				this._owner = null;
				base.OnClose();
			}
		}
	}
}
