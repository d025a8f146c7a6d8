namespace Rebex.Net
{
    /// <summary>
    /// Values are 10, 11, 13 and 65281; 12 is unnamed, and A needs int range.
    /// </summary>
    internal enum TlsExtensionCode
    {
        D = 10,
        C,
        O = 13,
        A = 65281
    }
}
