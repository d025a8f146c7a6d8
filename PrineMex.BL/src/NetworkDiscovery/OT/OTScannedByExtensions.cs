using System;
using PrineMex.Domain.OT;

namespace PrineMex.BL.NetworkDiscovery.OT;

/// <summary>
/// What DeduplicationManagerOT orders a module's scanned-by records by.
/// </summary>
public static class OTScannedByExtensions
{
	/// <summary>
	/// When this source last scanned the device.
	/// </summary>
	public static DateTime GetLatestScanDatetime(this OTScannedBy scannedBy)
	{
		return scannedBy.LastScan;
	}
}
