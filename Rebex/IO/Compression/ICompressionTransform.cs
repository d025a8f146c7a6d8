namespace Rebex.IO.Compression
{
    /// <summary>
    /// The last PushInput parameter is typed CompressionFlush, a [Flags] enum, so combined values are accepted.
    /// </summary>
    internal interface ICompressionTransform
    {
        CompressionState State
        {
            get;
        }

        void PushInput(byte[] data, int offset, int count, CompressionFlush flush);

        int TakeOutput(byte[] buffer, int offset, int count);

        int PendingOutput();
    }
}
