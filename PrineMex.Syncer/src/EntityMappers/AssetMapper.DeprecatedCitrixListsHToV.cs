/*
 * Converts dynamic collections into the deprecated Citrix list messages from the gRPC asset
 * namespace, one method per list type. Every method follows the same steps: cast the dynamic input
 * to a sequence of objects, map each element with the matching single-item converter, and add the
 * whole mapped sequence to the new list's Items collection. Three of the methods also pass the
 * install key through to every element.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// The install key is handed unchanged to each element's converter, so every interface in the
    /// list shares the same key.
    /// </summary>
    private static CitrixHostPhysicalInterfaceList
        DynamicToDeprecatedCitrixHostPhysicalInterfaceList(dynamic entities, string installKey)
    {
        CitrixHostPhysicalInterfaceList items = new CitrixHostPhysicalInterfaceList();
        // The explicit cast is done at run time: input that is not an IEnumerable<object> throws
        // an invalid cast exception, and a null input makes Select throw. Select is lazy, so the
        // per-element conversion, and any error it raises, runs only when Items.Add walks the
        // sequence.
        items.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixHostPhysicalInterface(e, installKey)));
        return items;
    }
    
    /// <summary>
    /// Maps the elements without an install key; an empty input yields an empty list.
    /// </summary>
    private static CitrixPciList DynamicToDeprecatedCitrixPciList(dynamic entities)
    {
        CitrixPciList items = new CitrixPciList();
        items.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixPci(e)));
        return items;
    }
    
    /// <summary>
    /// Like the interface list, every storage element gets the same install key.
    /// </summary>
    private static CitrixStorageList DynamicToDeprecatedCitrixStorageList(dynamic entities, string installKey)
    {
        CitrixStorageList items = new CitrixStorageList();
        items.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixStorage(e, installKey)));
        return items;
    }
    
    private static CitrixApplianceList DynamicToDeprecatedCitrixApplianceList(dynamic entities)
    {
        CitrixApplianceList items = new CitrixApplianceList();
        items.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixAppliance(e)));
        return items;
    }
    
    /// <summary>
    /// Every network element is converted with the same install key.
    /// </summary>
    private static CitrixNetworkList DynamicToDeprecatedCitrixNetworkList(dynamic entities, string installKey)
    {
        CitrixNetworkList items = new CitrixNetworkList();
        items.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixNetwork(e, installKey)));
        return items;
    }
    
    private static CitrixPoolConfigurationList DynamicToDeprecatedCitrixPoolConfigurationList(dynamic entities)
    {
        CitrixPoolConfigurationList items = new CitrixPoolConfigurationList();
        items.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixPoolConfiguration(e)));
        return items;
    }
    
    /// <summary>
    /// Builds a new list on each call, in the input's enumeration order.
    /// </summary>
    private static CitrixPoolPatchList DynamicToDeprecatedCitrixPoolPatchList(dynamic entities)
    {
        CitrixPoolPatchList items = new CitrixPoolPatchList();
        items.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixPoolPatch(e)));
        return items;
    }
    
    private static CitrixPoolRestrictionList DynamicToDeprecatedCitrixPoolRestrictionList(dynamic entities)
    {
        CitrixPoolRestrictionList items = new CitrixPoolRestrictionList();
        items.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixPoolRestriction(e)));
        return items;
    }
    
    private static CitrixTemplateList DynamicToDeprecatedCitrixTemplateList(dynamic entities)
    {
        CitrixTemplateList items = new CitrixTemplateList();
        items.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixTemplate(e)));
        return items;
    }
    
    private static CitrixUserList DynamicToDeprecatedCitrixUserList(dynamic entities)
    {
        CitrixUserList items = new CitrixUserList();
        items.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixUser(e)));
        return items;
    }
    
    /// <summary>
    /// The last of the keyless mappers, with the same cast and lazy mapping as the others.
    /// </summary>
    private static CitrixVirtualInterfaceAddressList DynamicToDeprecatedCitrixVirtualInterfaceAddressList(dynamic entities)
    {
        CitrixVirtualInterfaceAddressList items = new CitrixVirtualInterfaceAddressList();
        items.Items.Add(((IEnumerable<object>)entities).Select(e => DynamicToDeprecatedCitrixVirtualInterfaceAddress(e)));
        return items;
    }
}
