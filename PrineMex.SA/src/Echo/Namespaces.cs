namespace PrineMex.SA.Echo;

/// <summary>
/// XML namespaces of the relay configuration service's contracts.
/// </summary>
internal static class Namespaces
{
    internal const string Ralvorix = "http://schemas.datacontract.org/2004/07/Ralvorix.Echo.Server.IService";
}
