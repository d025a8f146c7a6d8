/*
 * Implements IScanProgress without doing anything: no scan is stored, queued or removed, and each
 * member returns a fixed empty or false result.
 */
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL;

namespace Ralvorix.TestTools.App.Scanning;

internal class ScanProgressWithoutImplementation : IScanProgress
{
    /// <summary>
    /// Each read builds a new empty list, so anything a caller adds to it is lost on the next read.
    /// </summary>
    public List<string> IpProcessList { get => new List<string>(); }

    public void DeleteScan(string scanReference, string target)
    {
    }

    public string NewScan(string target, bool priority, ScanProgressType scanType, string ipAddress)
    {
        return "";
    }

    public void ProcessScanQueue(out bool interrupted)
    {
        // The out parameter must be assigned before returning; false reports no interruption.
        interrupted = false;
    }

    public void ProcessScanQueueDbOnly(ScanProgressType scanType, ScannedBy scanningType, string ipAddress, string scanReference, DbAction dbAction)
    {
    }

    public void UpdateScan(string target, string scanReference, ScanProgressType scanType)
    {
    }

    public bool IsScanTypeBusy(ScannedBy scanningType, PrineMex.Logging.LogSection logSection)
    {
        // Like the queue above: no scan is ever tracked, so none is busy.
        return false;
    }
}
