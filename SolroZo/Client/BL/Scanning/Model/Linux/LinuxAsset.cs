/*
 * Holds one asset's scan data as plain settable properties for the ILinux and IAsset interfaces.
 * The only behaviour is GetScanMethod, which returns a fixed label.
 */
using Ralvorix.Scanning;
using Ralvorix.Scanning.Linux.Model;
using Ralvorix.Scanning.Mac.Model;
using Ralvorix.Scanning.Utils;
using System.Collections.Generic;

namespace Ralvorix.Echo.Client.BL.Scanning.Model.Linux
{
	public class LinuxAsset : ILinux, IAsset
	{
		public string GetScanMethod() => "EchoClient";

		public string AssetUnique { get; set; }

		public string AssetID { get; set; }

		public string IpAddress { get; set; }

		public string ScanMethodDescription { get; set; }

		public MacScanResult MacScanResult { get; set; }

		public string Description { get; set; }

		public string AssetName { get; set; }

		public string Model { get; set; }

		public string SerialNumber { get; set; }

		public long Uptime { get; set; }

		/// <summary>
		/// There is no initializer or constructor, so MacAddresses and AssetErrors stay null until
		/// a caller assigns them. MacAsset, by contrast, creates both up front.
		/// </summary>
		public IMacAddressCollection MacAddresses { get; set; }

		public List<AssetError> AssetErrors { get; set; }

		public LinuxScanResult LinuxScanResult { get; set; }

		public bool DmidecodeNotInstalled { get; set; }

		public string Manufacturer { get; set; }

		public string Mac
		{
			get;
		}

		public string SystemSKU { get; set; }

		public bool isSolaris { get; set; }

		public string Hostname { get; set; }

		public string DalteLorVersion { get; set; }
	}
}
