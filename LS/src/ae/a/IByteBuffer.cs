/*
 * Declares a disposable, cloneable byte buffer read and written by index, and a plain pair of
 * integers.
 */
namespace ae.a
{
	internal interface IByteBuffer : System.IDisposable
	{
		int Length { get; }

		void ReadByte(int index, out byte value);

		void WriteByte(int index, ref byte value);

		void Reset();

		IByteBuffer Clone();
	}

	internal struct IntPair
	{
		public int First;
		public int Second;
	}
}
