/*
 * Binds the generic sender to the SyncAsset client. The base class uses these overrides to create
 * the client, open the client-streaming SendStream call with its headers and
 * GrpcDeadline.Deadline, and write each EntityRequest to that call.
 */
using Grpc.Core;
using Grpc.Net.Client;
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.GrpcSender
{
    internal class AssetGrpcSender : BaseGrpcSender<SyncAsset.SyncAssetClient, EntityRequest, EntityResponse>
    {
        protected override SyncAsset.SyncAssetClient CreateSpecificClient(GrpcChannel channel)
        {
            return new SyncAsset.SyncAssetClient(channel);
        }

        protected override AsyncClientStreamingCall<EntityRequest, EntityResponse> GetSpecificStream(SyncAsset.SyncAssetClient client, Grpc.Core.Metadata headers)
        {
            return client.SendStream(headers, GrpcDeadline.Deadline);
        }

        protected override Task SendSpecificStream(AsyncClientStreamingCall<EntityRequest, EntityResponse> stream, EntityRequest request)
        {
            return stream.RequestStream.WriteAsync(request);
        }
    }
}
