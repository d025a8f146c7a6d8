using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Scanning;
using PrineMex.ISA;
using Ralvorix.Scanning;
using Ralvorix.Scanning.Linux;
using Ralvorix.Scanning.Linux.Orchestrators.Common;
using Ralvorix.Scanning.Mac;
using Rebex.Net;

namespace PrineMex.SA.Linux
{
    /// <summary>Scans a host over an opened, logged-in SSH session with the orchestrator-based LinuxScanning.</summary>
    public class LinuxScanningClient : ILinuxScanningClient
    {
        private readonly LinuxScanning _linuxScanning;
        private readonly IScanLogging _logging;

        public LinuxScanningClient(LinuxScanning linuxScanning, IScanLogging logging)
        {
            _linuxScanning = linuxScanning ?? throw new ArgumentNullException(nameof(linuxScanning));
            _logging = logging;
        }

        public LinuxScanResult ScanLinux(string sudo, Ssh ssh, PrineMex.Domain.Linux.ILinux device,
            Func<PrineMex.Domain.Linux.ILinux, string, LinkedList<string>, Dictionary<int, ScannedItemInterval>> getLinuxScanIntervalWaitTimeFields = null,
            IEnumerable<string> fileScanningPaths = null, string serverName = "")
        {
            return _linuxScanning.Scan(Context(sudo, ssh, device, fileScanningPaths, serverName), getLinuxScanIntervalWaitTimeFields);
        }

        public LinuxScanResult GetDeviceIdentificationInfo(string sudo, Ssh ssh, ScanningAsset device)
        {
            return _linuxScanning.Identify(Context(sudo, ssh, device, null, string.Empty));
        }

        private LinuxScanContext Context(string sudo, Ssh ssh, PrineMex.Domain.Linux.ILinux device,
            IEnumerable<string> fileScanningPaths, string serverName)
        {
            return new LinuxScanContext(new SshDataSource(sudo, ssh.UserName, serverName, ssh), device, _logging, fileScanningPaths);
        }
    }
}
