/*
 * Mutable result of scanning one computer, implementing IComputerScanResult: the scan outcome
 * type, version string, uptime, IP address, asset name, MAC addresses and asset errors.
 */
using System;
using System.Collections.Generic;

namespace PrineMex.Utilities.BaseClasses
{
    public class ComputerScanResult : IComputerScanResult
    {
        public ScanResultType ScanResultType { get; set; }
        public string DalteLorVersion { get; set; }
        public long Uptime { get; set; }
        public string IpAddress { get; set; }
        public List<AssetError> AssetErrors { get; set; }
        public String AssetName { get; set; }
        public LinkedList<string> MacAddresses { get; set; }

        /// <summary>
        /// Creates both collections up front so callers can append MAC addresses and errors without
        /// null checks; the other properties keep their defaults.
        /// </summary>
        public ComputerScanResult()
        {
            MacAddresses = new LinkedList<string>();
            AssetErrors = new List<AssetError>();
        }
    }
}
