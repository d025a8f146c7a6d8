/*
 * Contract for scanning Hyper-V logs from a Windows cluster node with a credential list, between
 * an optional last scan date and this scan's start.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.WindowsCluster;

namespace PrineMex.ISA.WindowsCluster
{
	public interface IWindowsClusterLogClient
	{
		WindowsClusterLogScanResult ScanWindowsClusterHyperVLogs(string target,
			List<SystemCredential> credentials, WindowsClusterNode windowsClusterNode,
			DateTime? lastWindowsClusterLogScanDate, DateTime startCurrentWindowsClusterLogsScan);
	}
}
