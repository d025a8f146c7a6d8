/*
 * Binds the generic sender to the SyncConfigurationClient. The base class uses these overrides to
 * create the client, open the client-streaming SendStream call with its headers and
 * GrpcDeadline.Deadline, and write each Request to the call.
 */
using Grpc.Core;
using Grpc.Net.Client;
using Ralvorix.Configuration.GRPC;

namespace PrineMex.Syncer.GrpcSender
{
    /// <summary>
    /// SyncConfiguration here is the gRPC service type from Ralvorix.Configuration.GRPC, not the
    /// syncer's own configuration class.
    /// </summary>
    internal class ConfigurationGrpcSender : BaseGrpcSender<SyncConfiguration.SyncConfigurationClient, Request, Response>
    {
        protected override SyncConfiguration.SyncConfigurationClient CreateSpecificClient(GrpcChannel channel)
        {
            return new SyncConfiguration.SyncConfigurationClient(channel);
        }

        protected override AsyncClientStreamingCall<Request, Response> GetSpecificStream(SyncConfiguration.SyncConfigurationClient client, Grpc.Core.Metadata headers)
        {
            return client.SendStream(headers, GrpcDeadline.Deadline);
        }

        protected override Task SendSpecificStream(AsyncClientStreamingCall<Request, Response> stream, Request request)
        {
            return stream.RequestStream.WriteAsync(request);
        }
    }
}
