/*
 * Contract for scanning a Hyper-V host's logs with a list of credentials, between an optional
 * previous scan date and this scan's start.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;

namespace PrineMex.ISA.HyperV
{
	public interface IHyperVLogClient
	{
		HyperVLogScanResult ScanHyperVLogs(string target,
			List<SystemCredential> credentials, Asset hyperVHostAsset,
			DateTime? lastHyperVLogScanDate, DateTime startCurrentHyperVLogsScan);
	}
}
