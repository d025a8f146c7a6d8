// The agent names these types as they stand in the Echo server's namespaces (usings of
// Ralvorix.Echo.Server.Domain/.Model/.Enum); here they are the service's own copies, which its Echo
// handlers read and write (PrineMex.Domain.Echo, PrineMex.Domain, PrineMex.Utilities), as
// Ralvorix.Scanning takes them.
global using DalteLorConfigItem = PrineMex.Domain.Echo.DalteLorConfigItem;
global using DataItem = PrineMex.Domain.Echo.DataItem;
global using DataItemList = PrineMex.Domain.Echo.DataItemList;
global using ConfigItemType = PrineMex.Domain.Echo.ConfigItemType;
global using VerifyRelayDto = PrineMex.Domain.Echo.VerifyRelayDto;
global using OverrideRelayAccessDto = PrineMex.Domain.Echo.OverrideRelayAccessDto;
global using EchoException = PrineMex.Domain.EchoException;
global using IComputerScanResult = PrineMex.Utilities.BaseClasses.IComputerScanResult;
global using AssetError = PrineMex.Utilities.BaseClasses.AssetError;
global using ScanType = PrineMex.Utilities.BaseClasses.ScanResultType;
global using IMacAddressCollection = PrineMex.Utilities.MacAddresses.IMacAddressCollection;
global using LogSection = PrineMex.Logging.LogSection;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    /// <summary>
    /// The inventory computers set the result's kind as ScanType; the service's ComputerScanResult
    /// holds it as ScanResultType.
    /// </summary>
    public static class ScanTypeExtension
    {
        extension(PrineMex.Utilities.BaseClasses.ComputerScanResult result)
        {
            public ScanType ScanType
            {
                get => result.ScanResultType;
                set => result.ScanResultType = value;
            }
        }
    }
}
