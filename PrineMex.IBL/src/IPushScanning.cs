using PrineMex.Domain.Echo;

namespace PrineMex.IBL;

/// <summary>
/// Push scan intake; fallback files are collected first, then scanned.
/// </summary>
public interface IPushScanning
{
    void GetScanFallBackFile();

    void ScanFallBack();

    /// <summary>
    /// One pass of the push scan intake (PushScanningJob, every second).
    /// </summary>
    void PushIt();

    /// <summary>
    /// Filename defaults to empty when the XML did not come from a file.
    /// </summary>
    void ProcessScanXml(string xmlString, LsScanInfo info, string filename = "");
}
