namespace PrineMex.Roundtrip;

/// <summary>
/// What the round-trip executor needs of the installation: the keys it sends with every message and the gRPC headers.
/// </summary>
public interface IRoundtripServiceIntegrationConfiguration
{
    string GrpcAuthenticationToken { get; }
    string InstallKey { get; }
    string ClientKey { get; }
    string LSVersion { get; }
}
