/*
 * Binds the generic sender to the SyncScanningService client. The base class calls these overrides
 * to build the client on a channel, open the client-streaming SendStream call with its prepared
 * headers and GrpcDeadline.Deadline, and write each request to that call's request stream.
 */
using Grpc.Core;
using Grpc.Net.Client;
using Ralvorix.ScanningAPI.GRPC;

namespace PrineMex.Syncer.GrpcSender
{
    internal class ScanningGrpcSender : BaseGrpcSender<SyncScanningService.SyncScanningServiceClient, SyncScanningServiceSendOneRequest, SyncScanningServiceSendOneResponse>
    {
        protected override SyncScanningService.SyncScanningServiceClient CreateSpecificClient(GrpcChannel channel)
        {
            return new SyncScanningService.SyncScanningServiceClient(channel);
        }

        protected override AsyncClientStreamingCall<SyncScanningServiceSendOneRequest, SyncScanningServiceSendOneResponse> GetSpecificStream(SyncScanningService.SyncScanningServiceClient client, Grpc.Core.Metadata headers)
        {
            return client.SendStream(headers, GrpcDeadline.Deadline);
        }

        protected override Task SendSpecificStream(AsyncClientStreamingCall<SyncScanningServiceSendOneRequest, SyncScanningServiceSendOneResponse> stream, SyncScanningServiceSendOneRequest request)
        {
            // The write task is returned unawaited, so write errors surface to whoever awaits it.
            return stream.RequestStream.WriteAsync(request);
        }
    }
}
