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

        void PushInput(byte[] D, int C, int O, CompressionFlush A);

        int TakeOutput(byte[] D, int C, int O);

        int PendingOutput();
    }
}
