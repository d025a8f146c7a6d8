namespace Rebex.Net
{
    /// <summary>
    /// Values are 10, 11, 13 and 65281; 12 is unnamed, and RenegotiationInfo needs int range.
    /// </summary>
    internal enum TlsExtensionCode
    {
        EllipticCurves = 10,
        EcPointFormats,
        SignatureAlgorithms = 13,
        RenegotiationInfo = 65281
    }
}
