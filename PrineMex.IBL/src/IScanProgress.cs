using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Logging;

namespace PrineMex.IBL
{
    /// <summary>
    /// Tracks queued and running scans in memory and in the ScanProgress tables; NewScan,
    /// UpdateScan and DeleteScan share the same scan reference.
    /// </summary>
    public interface IScanProgress
    {
        // Represents currently processed ips
        List<string> IpProcessList { get; }

        /// <summary>
        /// Adds item to ScanProgress table and returns generated ScanReference.
        /// </summary>
        /// <param name="target">IP or any other type of scan target</param>
        /// <param name="priority">Is scan high priority or not</param>
        /// <param name="scanType"><see cref="ScanProgressType"/> - Scan mode. AD, ADSI etc.</param>
        /// <param name="ipAddress">If <paramref name="target"/> is not an IP address, <paramref name="ipAddress"/> is used for db entry</param>
        /// <returns>unique scanReference string</returns>
        string NewScan(string target, bool priority, ScanProgressType scanType, string ipAddress);

        /// <summary>
        /// Update scan time with current DateTime.
        /// </summary>
        /// <param name="target">IP or any other type of scan target</param>
        /// <param name="scanReference">unique scan Reference string</param>
        /// <param name="scanType"><see cref="ScanProgressType"/> - Scan mode. AD, ADSI etc.</param>
        void UpdateScan(string target, string scanReference, ScanProgressType scanType);

        /// <summary>
        /// Removes item from the ScanProgress table based on scanReference.
        /// </summary>
        /// <param name="scanReference">unique scan Reference string</param>
        /// <param name="target">IP or any other type of scan target</param>
        void DeleteScan(string scanReference, string target);

        /// <summary>
        /// Called in ActiveScanning and ADSISchedule classes.
        /// Checks if number of current scans is lesser than maxscans and number of maxscans per scanserver, and if there is at least one ip in queue.
        /// (protected by lock so that asscanning and adsischeduler cannot start at the same time)
        /// IP with the highest priority AND the longest waiting time is then chosen from the queue,
        /// added to this and the other ScanProgress table in database.
        /// starts scanning on a new thread.
        /// </summary>
        void ProcessScanQueue(out bool interrupted);

        /// <summary>
        /// Add an entry to the two Scan Progress tables only, used to support stopping machine based threads from the scan queue
        /// </summary>
        /// <param name="scanType">scan progress type</param>
        /// <param name="scanningType">scanned by type</param>
        /// <param name="ipAddress">ip address, in some cases such as registry scan the device name is scanned for this value</param>
        /// <param name="scanReference">GUID on ScanProgress</param>
        /// <param name="dbAction">action to perform database add or delete</param>
        void ProcessScanQueueDbOnly(ScanProgressType scanType, ScannedBy scanningType, string ipAddress, string scanReference, DbAction dbAction = DbAction.Insert);

        /// <summary>
        /// Checks if the console scan type is busy with scanning
        /// </summary>
        /// <param name="scanningType">the scan type to check</param>
        /// <param name="logSection">The logsection used in the messages</param>
        /// <returns>
        /// true if this scan type is busy
        /// </returns>
        bool IsScanTypeBusy(ScannedBy scanningType, LogSection logSection);
    }
}
