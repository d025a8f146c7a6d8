namespace Rebex.IO.Compression
{
    /// <summary>
    /// Starts at 1 (NeedsInput); HasOutput and O are 2 and 3, and 0 is unnamed.
    /// </summary>
    internal enum CompressionState
    {
        NeedsInput = 1,
        HasOutput,
        O
    }
}
