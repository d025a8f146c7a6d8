/*
 * Defines the logical-disk scan for Windows. The base class restricts it to the Windows family,
 * and Scan runs one WQL query against Win32_LogicalDisk, then wraps the returned collections in a
 * ScanResult tagged with this definition's section.
 */
using Ralvorix.Echo.Client.Application;
using Ralvorix.Echo.Client.BL.OsDetection;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Echo.Server.Domain.Enum;
using System.Collections.Generic;

namespace Ralvorix.Echo.Client.BL.Scanning.Global
{
	public class DiskScanDefinitionWindows : ScanDefinition
	{
		public DiskScanDefinitionWindows(Section scanSection)
			: base(OperatingSystemFamily.Windows, scanSection)
		{
		}

		public override ScanResult Scan(OperatingSystemVersion version)
		{
			// The namespace literal has the same value as SubKeys.Cimv2.
			List<ScanCollection> items = WMI.GetWMI(null, base.ScanSection, "root\\cimv2", "select Caption,Compressed,Description,DeviceID,DriveType,FileSystem,Freespace,Size,Volumename,Volumeserialnumber FROM Win32_LogicalDisk");
			return new ScanResult
			{
				ScanSection = base.ScanSection,
				Items = items
			};
		}
	}
}
