/*
 * Converts a dynamic collection into a gRPC list message for Citrix pool restrictions, templates
 * or virtual interface addresses, mapping each element through the matching single-item converter.
 */
using System.Collections.Generic;
using System.Linq;
using Asset = Ralvorix.Asset;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper {
    
    private static Asset.GRPC.CitrixPoolRestrictionList DynamicToCitrixPoolRestrictionList(dynamic entities) {
        Asset.GRPC.CitrixPoolRestrictionList response = new Asset.GRPC.CitrixPoolRestrictionList();
        // The dynamic input must be an IEnumerable<object> at run time or the cast throws; Select
        // is lazy, so elements convert while Items.Add enumerates them, and empty input gives an
        // empty list.
        response.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixPoolRestriction(e)));
        return response;
    }
    
    private static Asset.GRPC.CitrixTemplateList DynamicToCitrixTemplateList(dynamic entities) {
        Asset.GRPC.CitrixTemplateList response = new Asset.GRPC.CitrixTemplateList();
        response.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixTemplate(e)));
        return response;
    }
    
    private static Asset.GRPC.CitrixVirtualInterfaceAddressList DynamicToCitrixVirtualInterfaceAddressList(dynamic entities) {
        Asset.GRPC.CitrixVirtualInterfaceAddressList response = new Asset.GRPC.CitrixVirtualInterfaceAddressList();
        response.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToCitrixVirtualInterfaceAddress(e)));
        return response;
    }

}
