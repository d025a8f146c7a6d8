/*
 * Converts loosely typed collections into protobuf list messages of the Ralvorix asset schema, one
 * method per entity kind. Each method creates an empty list message and takes that message's Items
 * repeated field. It then casts the dynamic input to IEnumerable<object>, maps each element
 * through the matching per-element DynamicTo method, and appends the results in input order. The
 * methods keep no state between calls. Only the last-scan variant takes an extra argument, which
 * it hands unchanged to each element's mapping.
 */
using System.Collections.Generic;
using System.Linq;
using P=Ralvorix.Asset.GRPC;
namespace PrineMex.Syncer.EntityMappers;
public static partial class AssetMapper {
    /// <summary>
    /// The runtime cast succeeds, through interface covariance, for any sequence of reference-type
    /// objects, such as a List&lt;ExpandoObject&gt; or a string array. A sequence of value types
    /// like List&lt;int&gt; is not an IEnumerable&lt;object&gt; and throws InvalidCastException.
    /// </summary>
    private static P.FilePropertyList DynamicToFilePropertyList(dynamic   entities) {
        P::FilePropertyList list = new P::FilePropertyList();
        // Items is the message's own repeated field, so appending through this reference fills the
        // list that is returned.
        Google.Protobuf.Collections.RepeatedField<P::FileProperty> items = list.Items;
        // Select runs lazily, so each element is mapped while Add enumerates it; three input
        // entities yield three items in the same order. An exception from the element mapper stops
        // the call, and the partly filled list is never returned.
        items.Add(Enumerable.Select<object, P::FileProperty>((IEnumerable<object>)entities, (object e) =>DynamicToFileProperty(e)));
        return list;
    }

    /// <summary>
    /// A null input passes the cast as null, and Enumerable.Select then throws
    /// ArgumentNullException, so callers must pass an empty sequence rather than null to get an
    /// empty DiskList.
    /// </summary>
    private static P.DiskList DynamicToDiskList(dynamic entities) {
        P::DiskList list = new P::DiskList();
        Google.Protobuf.Collections.RepeatedField<P::Disk> items = list.Items;
        // An empty input adds nothing, giving a DiskList whose Items count is zero.
        items.Add(Enumerable.Select<object, P::Disk>((IEnumerable<object>)entities, (object e) =>DynamicToDisk(e)));
        return list;
    }

    private static P.ComApplicationList DynamicToComApplicationList(dynamic entities) {
        P::ComApplicationList list = new P::ComApplicationList();
        Google.Protobuf.Collections.RepeatedField<P::ComApplication> items = list.Items;
        // RepeatedField does not accept null elements, so if the mapper returns null for any
        // entity, Add throws ArgumentNullException.
        items.Add(Enumerable.Select<object, P::ComApplication>((IEnumerable<object>)entities, (object e) =>DynamicToComApplication(e)));
        return list;
    }

    private static P.ComponentCategoryList DynamicToComponentCategoryList(dynamic entities) {
        P::ComponentCategoryList list = new P::ComponentCategoryList();
        Google.Protobuf.Collections.RepeatedField<P::ComponentCategory> items = list.Items;
        items.Add(Enumerable.Select<object, P::ComponentCategory>((IEnumerable<object>)entities, (object e) =>DynamicToComponentCategory(e)));
        return list;
    }

    /// <summary>
    /// The lambda types its parameter as object, so the call to the per-element mapper is bound at
    /// compile time rather than through the dynamic binder; only the outer cast is resolved at
    /// runtime.
    /// </summary>
    private static P.ComputerSystemProductList DynamicToComputerSystemProductList(dynamic entities) {
        P::ComputerSystemProductList list = new P::ComputerSystemProductList();
        Google.Protobuf.Collections.RepeatedField<P::ComputerSystemProduct> items = list.Items;
        items.Add(Enumerable.Select<object, P::ComputerSystemProduct>((IEnumerable<object>)entities, (object e) =>DynamicToComputerSystemProduct(e)));
        return list;
    }

    private static P.DComApplicationList DynamicToDComApplicationList(dynamic entities) {
        P::DComApplicationList list = new P::DComApplicationList();
        Google.Protobuf.Collections.RepeatedField<P::DComApplication> items = list.Items;
        items.Add(Enumerable.Select<object, P::DComApplication>((IEnumerable<object>)entities, (object e) =>DynamicToDComApplication(e)));
        return list;
    }

    private static P.DesktopMonitorList DynamicToDesktopMonitorList(dynamic entities) {
        P::DesktopMonitorList list = new P::DesktopMonitorList();
        Google.Protobuf.Collections.RepeatedField<P::DesktopMonitor> items = list.Items;
        items.Add(Enumerable.Select<object, P::DesktopMonitor>((IEnumerable<object>)entities, (object e) =>DynamicToDesktopMonitor(e)));
        return list;
    }

    private static P.DesktopList DynamicToDesktopList(dynamic entities) {
        P::DesktopList list = new P::DesktopList();
        Google.Protobuf.Collections.RepeatedField<P::Desktop> items = list.Items;
        items.Add(Enumerable.Select<object, P::Desktop>((IEnumerable<object>)entities, (object e) =>DynamicToDesktop(e)));
        return list;
    }

    private static P.DiskDriveList DynamicToDiskDriveList(dynamic entities) {
        P::DiskDriveList list = new P::DiskDriveList();
        Google.Protobuf.Collections.RepeatedField<P::DiskDrive> items = list.Items;
        items.Add(Enumerable.Select<object, P::DiskDrive>((IEnumerable<object>)entities, (object e) =>DynamicToDiskDrive(e)));
        return list;
    }

    private static P.DiskPartitionList DynamicToDiskPartitionList(dynamic entities) {
        P::DiskPartitionList list = new P::DiskPartitionList();
        Google.Protobuf.Collections.RepeatedField<P::DiskPartition> items = list.Items;
        items.Add(Enumerable.Select<object, P::DiskPartition>((IEnumerable<object>)entities, (object e) =>DynamicToDiskPartition(e)));
        return list;
    }

    private static P.DisplayConfigurationList DynamicToDisplayConfigurationList(dynamic entities) {
        P::DisplayConfigurationList list = new P::DisplayConfigurationList();
        Google.Protobuf.Collections.RepeatedField<P::DisplayConfiguration> items = list.Items;
        items.Add(Enumerable.Select<object, P::DisplayConfiguration>((IEnumerable<object>)entities, (object e) =>DynamicToDisplayConfiguration(e)));
        return list;
    }

    private static P.DisplayControllerConfigurationList DynamicToDisplayControllerConfigurationList(dynamic entities) {
        P::DisplayControllerConfigurationList list = new P::DisplayControllerConfigurationList();
        Google.Protobuf.Collections.RepeatedField<P::DisplayControllerConfiguration> items = list.Items;
        items.Add(Enumerable.Select<object, P::DisplayControllerConfiguration>((IEnumerable<object>)entities, (object e) =>DynamicToDisplayControllerConfiguration(e)));
        return list;
    }

    private static P.EncryptableVolumeList DynamicToEncryptableVolumeList(dynamic entities) {
        P::EncryptableVolumeList list = new P::EncryptableVolumeList();
        Google.Protobuf.Collections.RepeatedField<P::EncryptableVolume> items = list.Items;
        items.Add(Enumerable.Select<object, P::EncryptableVolume>((IEnumerable<object>)entities, (object e) =>DynamicToEncryptableVolume(e)));
        return list;
    }

    /// <summary>
    /// Nothing here filters or deduplicates: two identical input entities become two Error items,
    /// one per input element.
    /// </summary>
    private static P.ErrorList DynamicToErrorList(dynamic entities) {
        P::ErrorList list = new P::ErrorList();
        Google.Protobuf.Collections.RepeatedField<P::Error> items = list.Items;
        items.Add(Enumerable.Select<object, P::Error>((IEnumerable<object>)entities, (object e) =>DynamicToError(e)));
        return list;
    }

    private static P.FeatureList DynamicToFeatureList(dynamic entities) {
        P::FeatureList list = new P::FeatureList();
        Google.Protobuf.Collections.RepeatedField<P::Feature> items = list.Items;
        items.Add(Enumerable.Select<object, P::Feature>((IEnumerable<object>)entities, (object e) =>DynamicToFeature(e)));
        return list;
    }

    private static P.IdeControllerList DynamicToIdeControllerList(dynamic entities) {
        P::IdeControllerList list = new P::IdeControllerList();
        Google.Protobuf.Collections.RepeatedField<P::IdeController> items = list.Items;
        items.Add(Enumerable.Select<object, P::IdeController>((IEnumerable<object>)entities, (object e) =>DynamicToIdeController(e)));
        return list;
    }

    private static P.IeActiveXList DynamicToIeActiveXList(dynamic entities) {
        P::IeActiveXList list = new P::IeActiveXList();
        Google.Protobuf.Collections.RepeatedField<P::IeActiveX> items = list.Items;
        items.Add(Enumerable.Select<object, P::IeActiveX>((IEnumerable<object>)entities, (object e) =>DynamicToIeActiveX(e)));
        return list;
    }

    private static P.IeBarList DynamicToIeBarList(dynamic entities) {
        P::IeBarList list = new P::IeBarList();
        Google.Protobuf.Collections.RepeatedField<P::IeBar> items = list.Items;
        items.Add(Enumerable.Select<object, P::IeBar>((IEnumerable<object>)entities, (object e) =>DynamicToIeBar(e)));
        return list;
    }

    private static P.IebHoList DynamicToIebHoList(dynamic entities) {
        P::IebHoList list = new P::IebHoList();
        Google.Protobuf.Collections.RepeatedField<P::IebHo> items = list.Items;
        items.Add(Enumerable.Select<object, P::IebHo>((IEnumerable<object>)entities, (object e) =>DynamicToIebHo(e)));
        return list;
    }

    private static P.IeExtensionList DynamicToIeExtensionList(dynamic entities) {
        P::IeExtensionList list = new P::IeExtensionList();
        Google.Protobuf.Collections.RepeatedField<P::IeExtension> items = list.Items;
        items.Add(Enumerable.Select<object, P::IeExtension>((IEnumerable<object>)entities, (object e) =>DynamicToIeExtension(e)));
        return list;
    }

    /// <summary>
    /// Element order is kept, so the first entity in the input becomes Items[0] of the
    /// ComputerSystemList.
    /// </summary>
    private static P.ComputerSystemList DynamicToComputerSystemList(dynamic entities) {
        P::ComputerSystemList list = new P::ComputerSystemList();
        Google.Protobuf.Collections.RepeatedField<P::ComputerSystem> items = list.Items;
        items.Add(Enumerable.Select<object, P::ComputerSystem>((IEnumerable<object>)entities, (object e) =>DynamicToComputerSystem(e)));
        return list;
    }

    private static P.InfraredDeviceList DynamicToInfraredDeviceList(dynamic entities) {
        P::InfraredDeviceList list = new P::InfraredDeviceList();
        Google.Protobuf.Collections.RepeatedField<P::InfraredDevice> items = list.Items;
        items.Add(Enumerable.Select<object, P::InfraredDevice>((IEnumerable<object>)entities, (object e) =>DynamicToInfraredDevice(e)));
        return list;
    }

    private static P.KeyboardList DynamicToKeyboardList(dynamic entities) {
        P::KeyboardList list = new P::KeyboardList();
        Google.Protobuf.Collections.RepeatedField<P::Keyboard> items = list.Items;
        items.Add(Enumerable.Select<object, P::Keyboard>((IEnumerable<object>)entities, (object e) =>DynamicToKeyboard(e)));
        return list;
    }

    /// <summary>
    /// The same installKey value is passed to every DynamicToLastScan call, and a null or empty key
    /// is forwarded as is, with no check in this method.
    /// </summary>
    private static P.LastScanList DynamicToLastScanList(dynamic entities,string installKey) {
        P::LastScanList list = new P::LastScanList();
        Google.Protobuf.Collections.RepeatedField<P::LastScan> items = list.Items;
        // Two scan entities with key k give two LastScan items, each mapped with k.
        items.Add(Enumerable.Select<object, P::LastScan>((IEnumerable<object>)entities, (object e) =>DynamicToLastScan(e,installKey)));
        return list;
    }
}
