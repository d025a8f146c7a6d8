/*
 * Declares getting a gRPC channel, and the URL may be omitted.
 */
namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using Grpc.Net.Client;

public interface IGrpcChannelFactory
{
    GrpcChannel GetChannel(string? url = null);
}
