/*
 * Converts dynamic collections of ChromeOS asset data into gRPC list messages, one method per list
 * type, each handing every element to its matching single-item mapper.
 */
using System.Dynamic;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Asset.GRPC;
using Ralvorix.Model.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    private static ChromeOsActiveTimeRangeList DynamicToChromeOsActiveTimeRangeList(dynamic entities)
    {
        // The cast below needs a sequence of reference-type elements, because IEnumerable<object>
        // covariance does not cover value types; an empty sequence gives an empty Items list.
        var grpcObject = new ChromeOsActiveTimeRangeList();
        grpcObject.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToChromeOsActiveTimeRange(e)));
        return grpcObject;
    }

    private static ChromeOsRecentUserList DynamicToChromeOsRecentUserList(dynamic entities)
    {
        // Same cast, map and bulk-add steps as the time-range list.
        var grpcObject = new ChromeOsRecentUserList();
        grpcObject.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToChromeOsRecentUser(e)));
        return grpcObject;
    }

    private static ChromeOsTpmList DynamicToChromeOsTpmList(dynamic entities)
    {
        var grpcObject = new ChromeOsTpmList();
        grpcObject.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToChromeOsTpm(e)));
        return grpcObject;
    }

    private static ChromeOsVolumeList DynamicToChromeOsVolumeList(dynamic entities)
    {
        var grpcObject = new ChromeOsVolumeList();
        grpcObject.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToChromeOsVolume(e)));
        return grpcObject;
    }
}
