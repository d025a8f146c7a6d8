namespace Rebex.Net
{
    /// <summary>
    /// Byte-backed: HelloRequest to ServerHello take 0-2, Certificate to ClientKeyExchange take 11-16, and Finished is 20; 3-10 are unnamed.
    /// </summary>
    internal enum Handshake : byte
    {
        HelloRequest,
        ClientHello,
        ServerHello,
        Certificate = 11,
        ServerKeyExchange,
        CertificateRequest,
        ServerHelloDone,
        CertificateVerify,
        ClientKeyExchange,
        Finished = 20
    }
}
