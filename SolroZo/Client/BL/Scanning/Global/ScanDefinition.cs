/*
 * Base for scans. A subclass fixes the OS family and report section once at construction and
 * supplies Scan, while AssetInfoScanner consults CanScan first to decide whether Scan runs at all.
 */
using Ralvorix.Echo.Client.Application;
using Ralvorix.Echo.Client.BL.OsDetection;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Client.BL.Scanning.Global
{
	public abstract class ScanDefinition
	{
		public OperatingSystemFamily OperatingSystemFamily { get; }

		public Section ScanSection { get; }

		protected ScanDefinition(OperatingSystemFamily operatingSystemFamily, Section scanSection)
		{
			OperatingSystemFamily = operatingSystemFamily;
			ScanSection = scanSection;
		}

		public abstract ScanResult Scan(OperatingSystemVersion version);

		public virtual bool CanScan(OperatingSystemVersion version, Licence license)
		{
			// Both checks must pass: the version's family has to equal the one given at
			// construction, and the licence must report itself valid. Being virtual, overrides can
			// impose other conditions.
			return version.Os == OperatingSystemFamily && license.IsValid();
		}
	}
}
