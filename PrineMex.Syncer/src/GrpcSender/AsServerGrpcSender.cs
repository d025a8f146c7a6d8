/*
 * Binds the generic sender to the SyncAsServerService client. The base class calls these overrides
 * to build the client on a channel, open the client-streaming SendStream call with its prepared
 * headers and GrpcDeadline.Deadline, and write each request to that call's request stream.
 */
using Grpc.Core;
using Grpc.Net.Client;
using Ralvorix.AsServer.GRPC;

namespace PrineMex.Syncer.GrpcSender
{
    internal class AsServerGrpcSender : BaseGrpcSender<SyncAsServerService.SyncAsServerServiceClient, SyncAsServerServiceSendOneRequest, SyncAsServerServiceSendOneResponse>
    {
        protected override SyncAsServerService.SyncAsServerServiceClient CreateSpecificClient(GrpcChannel channel)
        {
            return new SyncAsServerService.SyncAsServerServiceClient(channel);
        }

        protected override AsyncClientStreamingCall<SyncAsServerServiceSendOneRequest, SyncAsServerServiceSendOneResponse> GetSpecificStream(SyncAsServerService.SyncAsServerServiceClient client, Grpc.Core.Metadata headers)
        {
            return client.SendStream(headers, GrpcDeadline.Deadline);
        }

        protected override Task SendSpecificStream(AsyncClientStreamingCall<SyncAsServerServiceSendOneRequest, SyncAsServerServiceSendOneResponse> stream, SyncAsServerServiceSendOneRequest request)
        {
            // The write task is returned unawaited, so write errors surface to whoever awaits it.
            return stream.RequestStream.WriteAsync(request);
        }
    }
}
