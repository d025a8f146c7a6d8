/*
 * Gathers what a Windows scan produced into one object: typed lists for each kind of finding, WMI
 * collections keyed by section, and basic machine facts. No property has an initializer, so each
 * stays null until assigned.
 */
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Scanning;
using System.Collections.Generic;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class WindowsScanResult : IComputerScanResult
	{
		public ScanType ScanType { get; set; }

		public string DalteLorVersion { get; set; }

		/// <summary>
		/// MacAddresses is a LinkedList here, unlike the IMacAddressCollection used by the Mac and
		/// Linux assets.
		/// </summary>
		public LinkedList<string> MacAddresses { get; set; }

		public List<AssetError> AssetErrors { get; set; }

		public long Uptime { get; set; }

		public string IpAddress { get; set; }

		public string AssetName { get; set; }

		public List<SoftwareInfo> SoftwareList { get; set; }

		public List<ScanFileInfo> ScanFileInfo { get; set; }

		public List<RegistryInfo> RegistryInfo { get; set; }

		public List<SerialInfo> SerialNumbers { get; set; }

		public List<Monitor> Monitors { get; set; }

		public List<MappedDrive> MappedDrives { get; set; }

		public List<ActiveXInfo> ActiveX { get; set; }

		public List<InternetExplorerExtensionInfo> IeExtensions { get; set; }

		/// <summary>
		/// The internal setter limits assigning IeBars to code in this assembly, but any caller can
		/// still change the list's contents.
		/// </summary>
		public List<InternetExplorerBarInfo> IeBars { get; internal set; }

		public List<InternetExplorerBrowserObjectInfo> IeBrowserObjectHelpers { get; set; }

		/// <summary>
		/// Keyed by Section, the same type ScanDefinition carries. Each value is a list of
		/// ScanCollection, the type DiskScanDefinitionWindows returns as Items.
		/// </summary>
		public Dictionary<Section, List<ScanCollection>> WmiData { get; set; }

		public List<UserInGroupInfo> UsersInGroup { get; set; }

		public List<UsbDevice> UsbDevices { get; set; }

		public List<SqlServerInfo> SqlServerDatabases { get; set; }

		public List<SharePermissionInfo> SharePermissions { get; set; }

		public IComputerScan BasicScan { get; set; }
	}
}
