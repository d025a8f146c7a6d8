/*
 * BufferedReadStream serves reads first from a buffer held by its base class. When that buffer
 * yields no bytes, it refills the buffer from Source, starting at ReadPosition, and reads again.
 * Read does this synchronously, and BeginRead/EndRead do it asynchronously. A failed read is kept
 * in LastReadException and reported on later reads. NullableLengthAdapter exposes a max length
 * from its sized primitive type, and TreeNodeBase gives curve trees equality that falls back to
 * comparing children.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

sealed class BufferedReadStream : StreamBufferBase
{
	/// <summary>
	/// Set by BeginRead and cleared by EndRead or by a throw inside BeginRead, so a second
	/// BeginRead before EndRead throws; volatile so other threads see the change.
	/// </summary>
	volatile bool IsBeginReadInProgress;

	internal BufferedReadStream (StreamHost Host, CacheKey Key, StreamLogger Logger, EntitySetBase EntitySet) : base (Host, Key, Logger, EntitySet)
	{
	}
	public override int Read (byte[] Array, int Offset, int Count)
	{
		ArgumentChecks.NotNull ("Array", Array);
		ArgumentChecks.InRange<int> ("Offset", Offset, 0, Array.Length);
		ArgumentChecks.InRange<int> ("Count", Count, 0, Array.Length - Offset);

		// A stored failure is rethrown, so the stream stays failed instead of asking the source
		// again.
		if (LastReadException != null)
			throw LastReadException;

		// At end of stream or for a zero count, 0 is returned without touching the buffer or
		// source.
		if (ReadPosition == Length || Count == 0)
			return 0;

		// Buffered bytes are used first; the source is read only when the buffer gives 0 bytes.
		int bytesRead = ReadFromBufferPool (Array, Offset, Count);
		if (bytesRead > 0)
			return bytesRead;

		return ReadFromDevice (Array, Offset, Count);
	}
	public override IAsyncResult BeginRead (byte[] Array, int Offset, int Count, AsyncCallback Callback, object State)
	{
		ArgumentChecks.NotNull ("Array", Array);
		ArgumentChecks.InRange<int> ("Offset", Offset, 0, Array.Length);
		ArgumentChecks.InRange<int> ("Count", Count, 0, Array.Length - Offset);

		if (IsBeginReadInProgress)
			throw new InvalidOperationException ("Cannot run multiple BeginRead operations on a single FileStream instance.");

		AsyncReadResult<int> asyncResult;

		try
		{
			IsBeginReadInProgress = true;

			asyncResult = new AsyncReadResult<int> (Callback, State);

			if (LastReadException != null)
			{
				asyncResult.SetAsCompleted (LastReadException);
				return asyncResult;
			}

			if (ReadPosition == Length || Count == 0)
			{
				asyncResult.SetAsyncResult (0);
				asyncResult.CompleteSynchronously();
				return asyncResult;
			}

			int bytesRead = ReadFromBufferPool (Array, Offset, Count);
			if (bytesRead > 0)
			{
				asyncResult.SetAsyncResult (bytesRead);
				asyncResult.CompleteSynchronously();
				return asyncResult;
			}

			// The fill completes asyncResult later in its callback, and the in-progress flag stays
			// set until EndRead.
			BeginReadFromDevice (asyncResult, Array, Offset, Count);
		}
		catch (Exception)
		{
			IsBeginReadInProgress = false;
			throw;
		}

		return asyncResult;
	}
	public override int EndRead (IAsyncResult AsyncResult)
	{
		AsyncReadResult<int> asyncResult = (AsyncReadResult<int>) AsyncResult;
		IsBeginReadInProgress = false;

		asyncResult.WaitForCompletion();
		return asyncResult.EndInvoke();
	}

	void BeginReadFromDevice (AsyncReadResult<int> AsyncResult, byte[] Array, int Offset, int Count)
	{
		// The caller's target range is stored on the result so the callback can copy into it after
		// the fill.
		AsyncResult.SetAsyncState (new ArraySegment<byte> (Array, Offset, Count));

		try
		{
			// The buffer is emptied so it holds only the new chunk read from ReadPosition; it is
			// rewound to 0 after the fill so reading starts at that chunk's first byte.
			BufferStream.SetLength (0);

			Source.BeginFill (BufferStream, ReadPosition, (long) GetBufferSize(), Host, Key, Logger, delegate (IAsyncResult SourceAsyncResult)
			{
				AsyncReadResult<int> asyncState = (AsyncReadResult<int>) SourceAsyncResult.AsyncState;

				asyncState.SetCompletedSynchronously (SourceAsyncResult.CompletedSynchronously);

				try
				{
					Source.EndFill (SourceAsyncResult);

					ArraySegment<byte> arraySegment = (ArraySegment<byte>) asyncState.GetAsyncState();

					BufferStream.Seek (0, SeekOrigin.Begin);
					asyncState.SetAsyncResult (ReadFromBufferPool (arraySegment.Array, arraySegment.Offset, arraySegment.Count));
				}
				catch (Exception ex)
				{
					// The error is stored so the completion below carries it and later reads fail
					// with it.
					LastReadException = ex;
				}

				asyncState.SetAsCompleted (LastReadException);
			}, AsyncResult);
		}
		catch (Exception ex)
		{
			LastReadException = ex;
			throw;
		}
	}
	int ReadFromDevice (byte[] Array, int Offset, int Count)
	{
		try
		{
			BufferStream.SetLength (0);

			Source.Fill (BufferStream, ReadPosition, (long) GetBufferSize(), Host, Key, Logger);

			BufferStream.Seek (0, SeekOrigin.Begin);
			return ReadFromBufferPool (Array, Offset, Count);
		}
		catch (Exception ex)
		{
			LastReadException = ex;
			throw;
		}
	}
}
sealed class NullableLengthAdapter : CacheNode, INullableIntSource, ValueSource2, IEntryProvider, IEntryOwner
{
	public NullableLengthAdapter (ImportScope Scope, SizedPrimitiveType Type) : base (Scope, Type)
	{
	}

	public Nullable<Int32> MaxLength
	{
		get { return ((SizedPrimitiveType) PrimitiveType).GetMaxLength(); }
	}
}
abstract class TreeNodeBase : CurveBase
{
	public abstract ReadOnlyCollection<CurveBase> Children { get; }

	protected TreeNodeBase (GeometryInfo Geometry, ComponentBase Component) : base (Geometry, Component)
	{
	}
	public bool ContentEquals (TreeNodeBase Other)
	{
		// QuickEquals gives null when it cannot decide; then children are compared in order with
		// their own Equals.
		bool? equalTypes = QuickEquals (Other);
		if (!equalTypes.HasValue)
			return Children.SequenceEqual (Other.Children);

		return equalTypes.GetValueOrDefault();
	}
	public override bool Equals (object Obj)
	{
		// Any object that is not a TreeNodeBase reaches ContentEquals as null.
		return ContentEquals (Obj as TreeNodeBase);
	}
	public override int GetHashCode()
	{
		// The hash combines BaseHashCode with the children.
		return CurveBase.CombineHashCodes<CurveBase> (BaseHashCode, Children);
	}
}
