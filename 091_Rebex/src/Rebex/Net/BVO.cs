namespace Rebex.Net
{
    /// <summary>
    /// Byte-backed: D to O take 0-2, A to U take 11-16, and L is 20; 3-10 are unnamed.
    /// </summary>
    internal enum BVO : byte
    {
        D,
        C,
        O,
        A = 11,
        T,
        J,
        R,
        Q,
        U,
        L = 20
    }
}
