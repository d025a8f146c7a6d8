/*
 * Collects WMI namespace paths as constants. Because they are const, their values are compiled
 * into each caller, and DiskScanDefinitionWindows spells out the same value as Cimv2.
 */
namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class SubKeys
	{
		public const string Cimv2 = "root\\cimv2";

		public const string Wmi = "root\\wmi";

		public const string SecurityCenter = "root\\securitycenter";

		public const string SecurityCenter2 = "root\\securitycenter2";

		public const string MicrosoftTPM = "root\\cimv2\\Security\\MicrosoftTPM";

		public const string MicrosoftVolumeEncryption = "root\\cimv2\\Security\\MicrosoftVolumeEncryption";

		public const string Virtualization = "root\\virtualization";
	}
}
