namespace Rebex.IO.Compression
{
    /// <summary>
    /// Starts at 1; C and O are 2 and 3, and 0 is unnamed.
    /// </summary>
    internal enum CompressionState
    {
        D = 1,
        C,
        O
    }
}
