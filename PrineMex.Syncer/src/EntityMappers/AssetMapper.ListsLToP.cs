/*
 * Converts dynamically typed collections of inventory records into the strongly typed list
 * messages of the Ralvorix.Asset.GRPC namespace, with one converter per list type from
 * LocalUserGroup through Process. Every method follows the same steps: it casts the dynamic input
 * to a sequence of objects, runs each element through the matching single-record DynamicTo
 * converter, and adds the results to the Items of a new list. The methods share no state, so they
 * can be called in any order.
 */
using System.Linq.Expressions;
using Ralvorix.Asset.GRPC;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// Returns a new list whose Items hold one mapped entry per input element, in input order, so
    /// three incoming groups give three Items. An empty sequence yields an empty list rather than
    /// null.
    /// </summary>
    private static LocalUserGroupList DynamicToLocalUserGroupList(dynamic entities)
    {
        var list = new LocalUserGroupList();
        // The explicit cast gives the dynamic value a static type, so the Select extension method
        // and its lambda bind at compile time; extension methods are not found through dynamic
        // dispatch. If entities is null, the cast yields null and Select throws
        // ArgumentNullException. If entities does not implement IEnumerable<object>, the cast
        // throws InvalidCastException; a List<int> is one such case, because covariance skips
        // value types. Add enumerates the lazy Select once, so a failure in the element converter
        // propagates out and the partly filled list is never returned.
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToLocalUserGroup(e)));
        return list;
    }

    private static LogonInfoList DynamicToLogonInfoList(dynamic entities)
    {
        var list = new LogonInfoList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToLogonInfo(e)));
        return list;
    }

    private static MappedDriveList DynamicToMappedDriveList(dynamic entities)
    {
        var list = new MappedDriveList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToMappedDrive(e)));
        return list;
    }

    private static MonitorList DynamicToMonitorList(dynamic entities)
    {
        var list = new MonitorList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToMonitor(e)));
        return list;
    }

    private static NetworkAdapterList DynamicToNetworkAdapterList(dynamic entities)
    {
        var list = new NetworkAdapterList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToNetworkAdapter(e)));
        return list;
    }

    private static NetworkClientList DynamicToNetworkClientList(dynamic entities)
    {
        var list = new NetworkClientList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToNetworkClient(e)));
        return list;
    }

    private static NetworkList DynamicToNetworkList(dynamic entities)
    {
        var list = new NetworkList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToNetwork(e)));
        return list;
    }

    private static OidDataList DynamicToOidDataList(dynamic entities)
    {
        var list = new OidDataList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToOidData(e)));
        return list;
    }

    private static OnBoardDeviceList DynamicToOnBoardDeviceList(dynamic entities)
    {
        var list = new OnBoardDeviceList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToOnBoardDevice(e)));
        return list;
    }

    private static OperatingSystemRecoveryConfigurationList DynamicToOperatingSystemRecoveryConfigurationList(
        dynamic entities)
    {
        var list = new OperatingSystemRecoveryConfigurationList();
        // The call is wrapped over two lines only because of its length. It casts, maps in order
        // and fails exactly as the shorter converters do.
        list.Items.Add(
            ((IEnumerable<object>)entities).Select((object e) => DynamicToOperatingSystemRecoveryConfiguration(e)));
        return list;
    }

    private static OperatingSystemList DynamicToOperatingSystemList(dynamic entities)
    {
        var list = new OperatingSystemList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToOperatingSystem(e)));
        return list;
    }

    private static PageFileList DynamicToPageFileList(dynamic entities)
    {
        var list = new PageFileList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToPageFile(e)));
        return list;
    }

    private static ParallelPortList DynamicToParallelPortList(dynamic entities)
    {
        var list = new ParallelPortList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToParallelPort(e)));
        return list;
    }

    private static PcmciaControllerList DynamicToPcmciaControllerList(dynamic entities)
    {
        var list = new PcmciaControllerList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToPcmciaController(e)));
        return list;
    }

    private static PhysicalMemoryList DynamicToPhysicalMemoryList(dynamic entities)
    {
        var list = new PhysicalMemoryList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToPhysicalMemory(e)));
        return list;
    }

    /// <summary>
    /// PhysicalMemory and PhysicalMemoryArray each have their own single-record converter. Each
    /// list therefore receives only elements mapped by its own converter, even though the input
    /// shapes may look alike.
    /// </summary>
    private static PhysicalMemoryArrayList DynamicToPhysicalMemoryArrayList(dynamic entities)
    {
        var list = new PhysicalMemoryArrayList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToPhysicalMemoryArray(e)));
        return list;
    }

    private static PnpSignedDriverList DynamicToPnpSignedDriverList(dynamic entities)
    {
        var list = new PnpSignedDriverList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToPnpSignedDriver(e)));
        return list;
    }

    private static PointingDeviceList DynamicToPointingDeviceList(dynamic entities)
    {
        var list = new PointingDeviceList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToPointingDevice(e)));
        return list;
    }

    private static PortableBatteryList DynamicToPortableBatteryList(dynamic entities)
    {
        var list = new PortableBatteryList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToPortableBattery(e)));
        return list;
    }

    private static PortConnectorList DynamicToPortConnectorList(dynamic entities)
    {
        var list = new PortConnectorList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToPortConnector(e)));
        return list;
    }

    private static PotsModemList DynamicToPotsModemList(dynamic entities)
    {
        var list = new PotsModemList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToPotsModem(e)));
        return list;
    }

    private static PrinterDriverList DynamicToPrinterDriverList(dynamic entities)
    {
        var list = new PrinterDriverList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToPrinterDriver(e)));
        return list;
    }

    private static PrinterList DynamicToPrinterList(dynamic entities)
    {
        var list = new PrinterList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToPrinter(e)));
        return list;
    }

    /// <summary>
    /// Follows the same pattern as the rest of the file. The output Items keep the input order, and
    /// a null entities argument fails inside Select instead of producing an empty ProcessList.
    /// </summary>
    private static ProcessList DynamicToProcessList(dynamic entities)
    {
        var list = new ProcessList();
        list.Items.Add(((IEnumerable<object>)entities).Select((object e) => DynamicToProcess(e)));
        return list;
    }
}
