using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using Ralvorix.Model.Asset;
using Newtonsoft.Json;
using Enum = System.Enum;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{

    /// <summary>
    /// Each record in entities is converted with DynamicToDeprecatedAirWatchApplication and added
    /// to the new list in the same order.
    /// </summary>
    private static Asset.GRPC.AirWatchApplicationList
        DynamicToDeprecatedAirWatchApplicationList(dynamic entities)
    {
        var list = new Asset.GRPC.AirWatchApplicationList();
        // The cast to IEnumerable<object> is required because Select cannot bind through a
        // dynamic receiver; a non-enumerable input throws at runtime.
        list.Items.Add(
            ((IEnumerable<object>)entities)
            .Select(e => DynamicToDeprecatedAirWatchApplication(e))
        );

        return list;
    }
}
