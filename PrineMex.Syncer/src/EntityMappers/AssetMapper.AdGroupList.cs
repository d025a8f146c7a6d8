/*
 * Converts a dynamically typed sequence of entities into a gRPC AdGroupList, mapping each element
 * with DynamicToAdGroup using the shared headers and model flag.
 */
using Ralvorix.AsServer.GRPC;
using Ralvorix.Asset.GRPC;
using Ralvorix.AssetCommon.GRPC;
using Ralvorix.Configuration.GRPC;
using Ralvorix.Model.Asset;
using Ralvorix.Model.Configuration;
using Ralvorix.Model.Scanning;
using PrineMex.Syncer.GrpcSender;
using Ralvorix.Sync.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static AdGroupList DynamicToAdGroupList(
        dynamic entities,
        GrpcHeadersData headersData,
        bool newModel = false
    )
    {
        var grpcAdGroups = new AdGroupList();

        // The cast throws at runtime unless entities is a sequence of objects; an empty sequence
        // gives an empty list.
        grpcAdGroups.Items.Add(
            ((IEnumerable<object>)entities).Select((object e) =>
                DynamicToAdGroup(e, headersData, newModel)
            )
        );

        return grpcAdGroups;
    }
}
