/*
 * Runs the scan definitions that apply to one machine. It keeps only those whose CanScan accepts
 * the given OS version and licence, then calls Scan on each in list order and collects exactly one
 * result per kept definition.
 */
using Ralvorix.Echo.Client.Application;
using Ralvorix.Echo.Client.BL.OsDetection;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Echo.Client.BL.Scanning.Global
{
	public class AssetInfoScanner
	{
		private readonly List<ScanDefinition> _scanDefinitions;

		public AssetInfoScanner(List<ScanDefinition> scanDefinitions)
		{
			_scanDefinitions = scanDefinitions;
		}

		/// <summary>
		/// An empty list comes back when no definition passes. The licence is used only for
		/// filtering, since Scan itself receives just the OS version.
		/// </summary>
		public List<ScanResult> Scan(OperatingSystemVersion os, Licence licence)
		{
			List<ScanDefinition> list = (from x in _scanDefinitions
			where x.CanScan(os, licence)
			select x).ToList();
			List<ScanResult> list2 = new List<ScanResult>();
			foreach (ScanDefinition item in list)
			{
				list2.Add(item.Scan(os));
			}
			return list2;
		}
	}
}
