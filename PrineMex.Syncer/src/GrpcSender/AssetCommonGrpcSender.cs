/*
 * Binds the generic sender to the SyncAssetCommon client. The base class calls these overrides to
 * create the client, open the client-streaming SendStream call with its headers and
 * GrpcDeadline.Deadline, and write each SendOneRequest to the call's request stream.
 */
using Grpc.Core;
using Grpc.Net.Client;
using Ralvorix.AssetCommon.GRPC;

namespace PrineMex.Syncer.GrpcSender
{
    internal class AssetCommonGrpcSender : BaseGrpcSender<SyncAssetCommon.SyncAssetCommonClient, SendOneRequest, SendOneResponse>
    {
        protected override SyncAssetCommon.SyncAssetCommonClient CreateSpecificClient(GrpcChannel channel)
        {
            return new SyncAssetCommon.SyncAssetCommonClient(channel);
        }

        protected override AsyncClientStreamingCall<SendOneRequest, SendOneResponse> GetSpecificStream(SyncAssetCommon.SyncAssetCommonClient client, Grpc.Core.Metadata headers)
        {
            return client.SendStream(headers, GrpcDeadline.Deadline);
        }

        protected override Task SendSpecificStream(AsyncClientStreamingCall<SendOneRequest, SendOneResponse> stream, SendOneRequest request)
        {
            return stream.RequestStream.WriteAsync(request);
        }
    }
}
