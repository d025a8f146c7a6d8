/*
 * Derives one status for a scan server from three facts set by a reader mapper: whether it is up,
 * how many scans are running, and how many have errored. The status and its display text are
 * computed on every read, so the three properties can be set in any order.
 */
using Ralvorix.InstallationData.GRPC;
using System;

namespace PrineMex.Status.Data.Domain
{
    class ScanServerStatusCalculator
    {
        public bool IsUp { get; set; }
        public int ScanningCount { get; set; }
        public int ErrorCount { get; set; }

        /// <summary>
        /// Precedence is down, then scanning, then errors. For example, a server that is up with 3
        /// scanning and 5 errors reports Scanning, not Errors.
        /// </summary>
        public ScanServerStatus Status => !IsUp ? ScanServerStatus.ScanServerDown :
            ScanningCount > 0 ? ScanServerStatus.Scanning :
            ErrorCount > 0 ? ScanServerStatus.Errors :
            ScanServerStatus.SuccessfulScan;

        public string StatusDescription
        {
            get
            {
                switch (Status)
                {
                    case ScanServerStatus.Errors:
                        return "Errors";
                    case ScanServerStatus.Scanning:
                        return "Scanning";
                    case ScanServerStatus.ScanServerDown:
                        return "Server down";
                    case ScanServerStatus.SuccessfulScan:
                        return "Successful scan";
                    default:
                        return String.Empty;
                }
            }

        }
    }
}
