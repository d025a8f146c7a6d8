/*
 * Contract for scanning Linux devices over a Rebex Ssh session with a sudo string, either in full
 * or only to identify a scanning asset.
 */
using Rebex.Net;
using PrineMex.Domain.Linux;
using System.Collections.Generic;
using PrineMex.Domain.Scanning;
using PrineMex.Domain;
using System;

namespace PrineMex.ISA
{
    public interface ILinuxScanningClient
    {
        /// <summary>
        /// Apart from sudo, session and device, the interval callback, file paths and server name
        /// all have defaults and may be omitted.
        /// </summary>
        LinuxScanResult ScanLinux(string sudo, Ssh ssh, ILinux device, Func<ILinux, string, LinkedList<string>, Dictionary<int, ScannedItemInterval>> getLinuxScanIntervalWaitTimeFields = null, IEnumerable<string> fileScanningPaths = null, string serverName = "");
        LinuxScanResult GetDeviceIdentificationInfo(string sudo, Ssh ssh, ScanningAsset device);
    }
}
