/*
 * Declares small internal contracts: a disposable indexed byte reader and updater, a width/height
 * pair, a reset hook, and a readiness-and-state source with its provider.
 */
using System;

internal interface IByteStream : IDisposable
{
	void ReadByte(int index, out byte value);

	void UpdateByte(int index, ref byte value);
}

internal struct GridSize
{
	public int Width;

	public int Height;
}

internal interface IResettable
{
	void Reset();
}

internal interface IStatusSource
{
	bool IsReady();

	object GetState();

	void Refresh();
}

internal interface IStatusProvider
{
	IStatusSource GetStatusSource();
}
